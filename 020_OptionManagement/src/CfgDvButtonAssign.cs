/*
 * Holds one button assignment entry: its id, shift and ctrl attribute values, a feature name, and
 * the list of commands attached to the button.
 */
using System.Collections;

namespace OptionManagement
{
    /// <summary>
    /// ダイレクトレコーディングのボタン割り当て（ButtonList/Button の1件）
    /// </summary>
    public class CfgDvButtonAssign
    {
        /// <summary>
        /// id 属性
        /// </summary>
        private uint _uiId;
        public uint uiId
        {
            get { return _uiId; }
            set { _uiId = value; }
        }

        /// <summary>
        /// shift 属性
        /// </summary>
        private uint _uiShift;
        public uint uiShift
        {
            get { return _uiShift; }
            set { _uiShift = value; }
        }

        /// <summary>
        /// ctrl 属性
        /// </summary>
        private uint _uiCtrl;
        public uint uiCtrl
        {
            get { return _uiCtrl; }
            set { _uiCtrl = value; }
        }

        /// <summary>
        /// FeatureName
        /// </summary>
        private string _strFeatureName = string.Empty;
        public string strFeatureName
        {
            get { return _strFeatureName; }
            set { _strFeatureName = value; }
        }

        /// <summary>
        /// Command の一覧（CfgDvDRCommand）
        /// </summary>
        private ArrayList _arrCommand = new ArrayList();
        /// <summary>
        /// The list is an untyped ArrayList, so items of any type can be added. Each instance
        /// starts with its own empty list, but the setter accepts null, after which enumerating
        /// arrCommand throws.
        /// </summary>
        public ArrayList arrCommand
        {
            get { return _arrCommand; }
            set { _arrCommand = value; }
        }
    }
}

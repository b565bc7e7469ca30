/*
 * Holds one command entry for a button assignment: the numeric value of its type attribute and the
 * command text, which starts as an empty string instead of null.
 */
using System.Collections;

namespace OptionManagement
{
    /// <summary>
    /// ダイレクトレコーディングのコマンド（Command の1件）
    /// </summary>
    public class CfgDvDRCommand
    {
        /// <summary>
        /// type 属性
        /// </summary>
        private uint _uiType;
        public uint uiType
        {
            get { return _uiType; }
            set { _uiType = value; }
        }

        /// <summary>
        /// コマンド文字列
        /// </summary>
        private string _strCommand = string.Empty;
        public string strCommand
        {
            get { return _strCommand; }
            set { _strCommand = value; }
        }
    }
}

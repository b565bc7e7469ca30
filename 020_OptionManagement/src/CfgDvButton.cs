using System.Collections;

namespace OptionManagement
{
    /// <summary>
    /// ボタン割り当て（Customize の ButtonList/Button の1件）
    /// </summary>
    public class CfgDvButton
    {
        /// <summary>
        /// id 属性（ボタン）
        /// </summary>
        private uint _uiButton;
        public uint uiButton
        {
            get { return _uiButton; }
            set { _uiButton = value; }
        }

        /// <summary>
        /// function 属性（機能）
        /// </summary>
        private uint _uiFunction;
        public uint uiFunction
        {
            get { return _uiFunction; }
            set { _uiFunction = value; }
        }
    }
}

/*
 * Maps the button assignment settings of an option element's XML to typed properties for two
 * windows, the main window and the direct recording window, each with its own ButtonList node.
 * Every property reads and writes through getValue, getUintValue and setValue, which come from the
 * CfgDvElement base chain, using a fixed absolute XPath. The class has no instance fields, so each
 * access goes to the XmlDocument handed to the constructor and nothing is cached. The group and
 * fixed attributes pass through as raw strings, while the F1 to F3 children are bundled into a
 * CfgDvBtnCommand.
 */
using System.Xml;


namespace OptionManagement
{
    public class CfgDvElmtButtonFunction : CfgDvElement 
    {

        #region 変数宣言

        /// <summary>メインウィンドウボタン割当（グループのXPath）</summary>
        private const string strMainWindowGroupXPath = "/Element/MainWindow/ButtonList/@group";
        /// <summary>メインウィンドウボタン割当（使用者毎のXPath）</summary>
        private const string strMainWindowUserXPath = "/Element/MainWindow/ButtonList/@fixed";
        /// <summary>メインウィンドウボタン割当：F1ボタン</summary>
        private const string strMainWindowF1XPath = "/Element/MainWindow/ButtonList/F1";
        /// <summary>メインウィンドウボタン割当：F2ボタン</summary>
        private const string strMainWindowF2XPath = "/Element/MainWindow/ButtonList/F2";
        /// <summary>メインウィンドウボタン割当：F3ボタン</summary>
        private const string strMainWindowF3XPath = "/Element/MainWindow/ButtonList/F3";
        /// <summary>メインウィンドウボタン割当：MENUボタン</summary>
        private const string strMainWindowMenuXPath = "/Element/MainWindow/ButtonList/MENU";
        /// <summary>ダイレクトレコーディングウィンドウボタン割当（グループのXPath）</summary>
        private const string strDirectRecordingWindowGroupXPath = "/Element/DirectRecordingWindow/ButtonList/@group";
        /// <summary>ダイレクトレコーディングウィンドウボタン割当（使用者毎のXPath）</summary>
        private const string strDirectRecordingWindowUserXPath = "/Element/DirectRecordingWindow/ButtonList/@fixed";
        /// <summary>ダイレクトレコーディングウィンドウボタン割当：F1ボタン</summary>
        private const string strDirectRecordingWindowF1XPath = "/Element/DirectRecordingWindow/ButtonList/F1";
        /// <summary>ダイレクトレコーディングウィンドウボタン割当：F2ボタン</summary>
        private const string strDirectRecordingWindowF2XPath = "/Element/DirectRecordingWindow/ButtonList/F2";
        /// <summary>ダイレクトレコーディングウィンドウボタン割当：F3ボタン</summary>
        private const string strDirectRecordingWindowF3XPath = "/Element/DirectRecordingWindow/ButtonList/F3";
        /// <summary>ダイレクトレコーディングウィンドウボタン割当：MENUボタン</summary>
        private const string strDirectRecordingWindowMenuXPath = "/Element/DirectRecordingWindow/ButtonList/MENU";

        #endregion

        #region プロパティ

        /// <summary>
        /// メインウィンドウボタン割当（グループ）（ダイレクトレコのMENU以外）
        /// </summary>
        public string strMainWindowGroup
        {
            // Targets the group attribute of ButtonList, not an element, and passes its text
            // through unchanged with no parsing or checking.
            get { return getValue(strMainWindowGroupXPath); }
            set { setValue(strMainWindowGroupXPath, value); }
        }

        /// <summary>
        /// メインウィンドウボタン割当（使用者毎）（ダイレクトレコのMENU以外）
        /// </summary>
        public string strMainWindowUser
        {
            get { return getValue(strMainWindowUserXPath); }
            set { setValue(strMainWindowUserXPath, value); }
        }

        /// <summary>
        /// メインウィンドウボタン割当
        /// </summary>
        public CfgDvBtnCommand clsMainWindow
        {
            // Builds a new CfgDvBtnCommand on every read. Changing a field of the returned object
            // writes nothing back; a caller has to assign the whole object to the property to
            // store it. Only F1, F2 and F3 are filled here; the MENU path is not read by this
            // property.
            get
            {
                CfgDvBtnCommand oResult = new CfgDvBtnCommand();
                oResult.uiF1 = getUintValue(strMainWindowF1XPath); 
                oResult.uiF2 = getUintValue(strMainWindowF2XPath); 
                oResult.uiF3 = getUintValue(strMainWindowF3XPath); 
                return oResult;
            }
            // Writes each of the three numbers as its decimal text. For example, uiF2 = 12 stores
            // "12" at .../ButtonList/F2. The MENU node is left as it is.
            set
            {
                CfgDvBtnCommand oValue = value;
                setValue(strMainWindowF1XPath, oValue.uiF1.ToString()); 
                setValue(strMainWindowF2XPath, oValue.uiF2.ToString());
                setValue(strMainWindowF3XPath, oValue.uiF3.ToString());
            }
        }

        /// <summary>
        /// ダイレクトレコーディングウィンドウボタン割当（グループ）（ダイレクトレコのMENU以外）
        /// </summary>
        public string strDirectRecodingWindowGroup
        {
            get { return getValue(strDirectRecordingWindowGroupXPath); }
            set { setValue(strDirectRecordingWindowGroupXPath, value); }
        }

        /// <summary>
        /// ダイレクトレコーディングウィンドウボタン割当（使用者毎）（ダイレクトレコのMENU以外）
        /// </summary>
        public string strDirectRecodingWindowUser
        {
            get { return getValue(strDirectRecordingWindowUserXPath); }
            set { setValue(strDirectRecordingWindowUserXPath, value); }
        }

        /// <summary>
        /// ダイレクトレコーディングウィンドウボタン割当
        /// </summary>
        public CfgDvBtnCommand clsDirectRecordingWindow
        {
            // Works the same way as clsMainWindow but under DirectRecordingWindow. A fresh object
            // is returned each time, and the MENU child is not read.
            get
            {
                CfgDvBtnCommand oResult = new CfgDvBtnCommand();
                oResult.uiF1 = getUintValue(strDirectRecordingWindowF1XPath);
                oResult.uiF2 = getUintValue(strDirectRecordingWindowF2XPath); 
                oResult.uiF3 = getUintValue(strDirectRecordingWindowF3XPath); 
                return oResult;
            }
            set
            {
                CfgDvBtnCommand oValue = value;
                setValue(strDirectRecordingWindowF1XPath, oValue.uiF1.ToString()); 
                setValue(strDirectRecordingWindowF2XPath, oValue.uiF2.ToString()); 
                setValue(strDirectRecordingWindowF3XPath, oValue.uiF3.ToString()); 
            }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// All properties act on the document given here. The base constructor receives it before
        /// any property can be used.
        /// </summary>
        public CfgDvElmtButtonFunction(XmlDocument xmlDoc)
            : base(xmlDoc)
        {
        }

        #endregion
    }
}

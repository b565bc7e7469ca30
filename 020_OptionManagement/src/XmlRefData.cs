/*
 * Wraps one XmlNode and reads or writes values under it by XPath. Lookups are evaluated against
 * that node, but absolute paths starting with / still resolve from the document root. getValue
 * returns an empty string when no node matches, and getUintValue builds on it. setValue and
 * setXmlNode change only nodes that already exist; otherwise they log an error and return false.
 */
using System;
using System.Xml;
using System.Xml.XPath;

namespace OptionManagement
{
    using DSS.DSSLogger;

    /// <summary>
    /// リファレンスデータ格納クラス
    /// </summary>
    public class XmlRefData : OptionData
    {
        /// <summary>
        /// クラス名
        /// </summary>
        private const string cstrClassNameXmlData = "XmlData";

        /// <summary>
        /// メソッド名
        /// </summary>
        private const string cstrMethodNamesetValue = "setValue";
        private const string cstrMethodNamesetXmlNode = "setXmlNode";
        private const string cstrMethodNamereplaceXmlNode = "replaceXmlNode";
        private const string cstrMethodNameremoveChild = "removeChild";
        private const string cstrMethodNameremoveXmlNode = "removeXmlNode";

        /// <summary>
        /// ロギングオブジェクト
        /// </summary>
        private IDssLog logging = LogManager.GetFileLogger(ComponentType.OptionManager);

        /// <summary>
        /// XML ノード
        /// </summary>
        protected XmlNode _xml = null;

        /// <summary>
        /// 情報ログフォーマット（メソッド開始）
        /// </summary>
        private const string cstrInfoMethodStart = "Method_Start";

        /// <summary>
        /// 情報ログフォーマット（メソッド終了）
        /// </summary>
        private const string cstrInfoMethodEnd = "Method_End";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public XmlRefData(XmlNode xmlNode)
        {
            // The node is kept by reference, so every write below changes the caller's document in
            // place.
            _xml = xmlNode;
        }

        /// <summary>
        /// 指定したXPath のノードの文字列を取得します。
        /// </summary>
        /// <param name="strTarget">XPath</param>
        /// <returns>ノードの値</returns>
        public string getValue(string strTarget)
        {
            XmlNode _getTarget;

            _getTarget = _xml.SelectSingleNode(strTarget);

            //見つからない場合は、空文字を返す
            if (_getTarget == null)
            {
                return string.Empty;
            }

            return _getTarget.InnerText;
        }

        /// <summary>
        /// 指定したXPath のノードの値を取得します。
        /// </summary>
        /// <param name="strTarget">XPath</param>
        /// <returns>ノードの値</returns>
        public uint getUintValue(string strTarget)
        {
            uint tmp = 0;

            // Missing, empty, negative or non-numeric text all return int.MaxValue (2147483647). A
            // stored 2147483647 therefore cannot be told apart from a failed read.
            if (!uint.TryParse(this.getValue(strTarget), out tmp))
            {
                return int.MaxValue;
            }
            return tmp;
        }

        /// <summary>
        /// 指定したXPath のノードに指定した文字列を設定します。
        /// </summary>
        /// <param name="strTarget">XPath</param>
        /// <param name="strValue">設定値</param>
        /// <returns>成否</returns>
        public bool setValue(string strTarget, string strValue)
        {
            XmlNode _setTarget;

            _setTarget = _xml.SelectSingleNode(strTarget);

            if (_setTarget == null)
            {
                logging.Error(cstrClassNameXmlData, cstrMethodNamesetValue, "{0}:{1}", strTarget, strValue);
                return false;
            }

            // Setting InnerText replaces all content of the matched node; for an attribute, this
            // is its value.
            _setTarget.InnerText = strValue;

            return true;
        }

        /// <summary>
        /// 指定したXPath のノードを取得します。
        /// </summary>
        /// <param name="strTarget">XPath</param>
        /// <returns>XPath が見つからない場合は null</returns>
        public XmlNode getXmlNode(string strTarget)
        {
            try
            {
                // A malformed XPath gives null here, whereas getValue and setValue let the
                // XPathException propagate.
                return _xml.SelectSingleNode(strTarget);
            }
            catch (XPathException)
            {
                return null;
            }
        }

        /// <summary>
        /// 指定したXPath のノードに、指定したXmlNode を設定します。
        /// </summary>
        /// <param name="strTarget">XPath</param>
        /// <param name="xmlNode">設定値</param>
        /// <returns>成否</returns>
        public bool setXmlNode(string strTarget, XmlNode xmlNode)
        {
            if (_xml == null)
            {
                return false;
            }

            XmlNode _setTarget;

            _setTarget = _xml.SelectSingleNode(strTarget);

            if (_setTarget == null)
            {
                logging.Error(cstrClassNameXmlData, cstrMethodNamesetXmlNode, "{0}:{1}", strTarget, xmlNode.Name);
                return false;
            }

            // Swaps the found node for xmlNode in its parent. xmlNode must belong to the same
            // document, because ReplaceChild rejects a node from another document.
            _setTarget.ParentNode.ReplaceChild(xmlNode, _setTarget);

            return true;
        }

        /// <summary>
        /// アトリビュートから
        /// </summary>
        protected string getAttValue(XmlNode xNode, string strKey)
        {
            XmlNamedNodeMap _nodemap = xNode.Attributes;

            foreach (XmlNode value in _nodemap)
            {
                // The two-argument string.Compare is case- and culture-sensitive. The first
                // matching attribute wins, and no match gives an empty string.
                if (string.Compare(value.Name, strKey) == 0)
                {
                    return value.Value;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// 指定したノードの子ノードを削除します。
        /// </summary>
        protected void removeChild(ref XmlNode xNode)
        {
            logging.Info(cstrClassNameXmlData, cstrMethodNameremoveChild, cstrInfoMethodStart);

            XmlNodeList xNodeLst = xNode.ChildNodes;

            // ChildNodes is a live list, so Count drops as each first child is removed, and the
            // loop ends once the node is empty. Attributes are not child nodes and stay in place.
            while (0 != xNodeLst.Count)
            {
                xNode.RemoveChild(xNode.FirstChild);
            }
            logging.Info(cstrClassNameXmlData, cstrMethodNameremoveChild, "{0}:xNode:{1}", cstrInfoMethodEnd, xNode.Name);
        }
    }
}

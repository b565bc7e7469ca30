/*
 * Keeps one XmlDocument in the inherited _xml field and edits it in place. It can read node lists
 * by XPath, replace or remove a single node found through the inherited getXmlNode, and append a
 * mail or FTP address element to a list element. Bad input is reported as null or false, and a
 * missing target is also logged, instead of throwing.
 */
using System;
using System.Xml;
using System.Xml.XPath;

namespace OptionManagement
{
    using DSS.DSSLogger;

    /// <summary>
    /// XML データ格納クラス
    /// XmlRefData と同じ操作を、自分の XmlDocument に対して行う
    /// </summary>
    public class XmlData : XmlRefData
    {
        /// <summary>
        /// クラス名
        /// </summary>
        private const string cstrClassNameXmlData = "XmlData";

        /// <summary>
        /// メソッド名
        /// </summary>
        private const string cstrMethodNamereplaceXmlNode = "replaceXmlNode";
        private const string cstrMethodNameremoveXmlNode = "removeXmlNode";

        /// <summary>
        /// ロギングオブジェクト
        /// </summary>
        private IDssLog logging = LogManager.GetFileLogger(ComponentType.OptionManager);

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public XmlData(XmlDocument xmlDoc)
            : base(xmlDoc)
        {
        }

        /// <summary>
        /// 保持している XML ドキュメント
        /// </summary>
        public XmlDocument XML
        {
            // The cast assumes _xml holds an XmlDocument, and setting the property changes the
            // document that every later call reads and edits.
            get { return (XmlDocument)_xml; }
            set { _xml = value; }
        }

        /// <summary>
        /// 指定したXPath のノード一覧を取得します。
        /// </summary>
        /// <param name="strTarget">XPath</param>
        /// <returns>XPath が不正な場合は null</returns>
        public XmlNodeList getXmlNodes(string strTarget)
        {
            try
            {
                return _xml.SelectNodes(strTarget);
            }
            catch (XPathException)
            {
                // A malformed XPath gives null, while a valid XPath with no match gives an empty
                // list, so callers can tell the two apart.
                return null;
            }
        }

        /// <summary>
        /// 指定したXPath のノードを、指定したノードで置き換えます。
        /// 別ドキュメントのノードは取り込んでから置き換えます。
        /// </summary>
        /// <param name="strTarget">XPath</param>
        /// <param name="xmlNode">新しいノード</param>
        /// <returns>成否</returns>
        public bool replaceXmlNode(string strTarget, XmlNode xmlNode)
        {
            if (_xml == null || xmlNode == null)
            {
                return false;
            }

            XmlNode _target = getXmlNode(strTarget);
            // A node with no parent, such as the document element's owner or a detached node,
            // cannot go through ReplaceChild, so it is handled like a missing target.
            if (_target == null || _target.ParentNode == null)
            {
                logging.Error(cstrClassNameXmlData, cstrMethodNamereplaceXmlNode, "{0}:{1}", strTarget, xmlNode.Name);
                return false;
            }

            XmlNode _newNode = xmlNode;
            // ReplaceChild takes only nodes of the same document, so a foreign node is
            // deep-imported. The copy is inserted, and later changes to the caller's node do not
            // reach the document.
            if (_newNode.OwnerDocument != _target.OwnerDocument)
            {
                _newNode = _target.OwnerDocument.ImportNode(xmlNode, true);
            }
            _target.ParentNode.ReplaceChild(_newNode, _target);

            return true;
        }

        /// <summary>
        /// 指定したXPath のノードを削除します。
        /// </summary>
        /// <param name="strTarget">XPath</param>
        /// <returns>成否（見つからない場合は false）</returns>
        public bool removeXmlNode(string strTarget)
        {
            XmlNode _target = getXmlNode(strTarget);
            if (_target == null || _target.ParentNode == null)
            {
                // Only the XPath is logged, since there is no node name to add.
                logging.Error(cstrClassNameXmlData, cstrMethodNameremoveXmlNode, strTarget);
                return false;
            }

            _target.ParentNode.RemoveChild(_target);

            return true;
        }

        /// <summary>
        /// 指定したXPath のリスト要素に、アドレス情報ノードを追加します。
        /// メールは MailAddressInfo、FTP は FTPInfo 要素になります。
        /// </summary>
        /// <param name="strTarget">リスト要素の XPath</param>
        /// <param name="isMail">true:メール false:FTP</param>
        /// <param name="info">CfgWfMailAddressInfo または CfgWfFTPInfo</param>
        protected void CreateAddressInfoNode(string strTarget, bool isMail, object info)
        {
            XmlNode _list = getXmlNode(strTarget);
            // A missing list element ends the call silently, with no log and no result, so the
            // caller cannot see that nothing was added.
            if (_list == null)
            {
                return;
            }

            XmlElement _element;
            if (isMail)
            {
                // The cast throws InvalidCastException if info does not match isMail.
                CfgWfMailAddressInfo mail = (CfgWfMailAddressInfo)info;
                // The element is created by the held document, so AppendChild can take it without
                // an import when _list comes from that document.
                _element = XML.CreateElement("MailAddressInfo");
                _element.SetAttribute("name", mail.strName);
                _element.SetAttribute("emailAddress", mail.strEmailAddress);
                _element.SetAttribute("entryId", mail.strEntryId);
                _element.SetAttribute("notesId", mail.strNotesId);
                _element.SetAttribute("notesAddressBook", mail.strNotesAddressBook);
                _element.SetAttribute("type", mail.strType);
                // The number is written with ToString, so a uiProfile of 3 is stored as the text
                // "3".
                _element.SetAttribute("profile", mail.uiProfile.ToString());
            }
            else
            {
                CfgWfFTPInfo ftp = (CfgWfFTPInfo)info;
                _element = XML.CreateElement("FTPInfo");
                _element.SetAttribute("name", ftp.strName);
                _element.SetAttribute("address", ftp.strAddress);
                _element.SetAttribute("profile", ftp.uiProfile.ToString());
            }
            // Each call appends at the end, so repeated calls with the same info add duplicate
            // elements in call order.
            _list.AppendChild(_element);
        }
    }
}

/*
 * Wraps the XML of one device and turns each of its Element entries into a typed settings object.
 * hstElementList picks a class from the names of an element's children, loads a private copy of
 * the element into a new document, and constructs that class by reflection. Assigning the table
 * back replaces elements in this document by id. Encrypt and Decrypt rewrite every PINcode text in
 * place with Cryptogram, so the stored PINs are in whichever form the last call produced.
 */
using System;
using System.Collections;
using System.Xml;

namespace OptionManagement
{
    /// <summary>
    /// デバイス設定クラス
    /// &lt;Device name=".."&gt;&lt;ElementList&gt;&lt;Element type=".." id=".."&gt;... を保持する
    /// </summary>
    public class CfgDvDevice : XmlData
    {
        private const string strNameXPath = "/Device/@name";
        private const string strElementXPath = "/Device/ElementList/Element";
        private const string strElementByIdXPath = "/Device/ElementList/Element[@id='{0}']";
        private const string strPINcodeXPath = "/Device/ElementList/Element/PINcode";

        /// <summary>
        /// 要素の子ノード名と要素クラスの対応（最初に一致した子ノードで決める）
        /// </summary>
        private static readonly string[,] elementClassTable = new string[,]
        {
            { "SlideSwitch", "CfgDvElmtAdmButton" },
            { "DSSMode", "CfgDvElmtAdmDictation" },
            { "AuthorList", "CfgDvElmtAdmAuthorList" },
            { "DisplayAuthorList", "CfgDvElmtAdmAuthorList" },
            { "UpperArea", "CfgDvElmtAdmDisplay" },
            { "Permission", "CfgDvElmtAdmGeneral" },
            { "PINcode", "CfgDvElmtAdmSecurity" },
            { "Authentication", "CfgDvElmtAdmSecurity" },
            { "WorktypeList", "CfgDvElmtAdmWorktypeList" },
            { "FolderDesign", "CfgDvElmtAdmFolder" },
            { "HandsFreeSetting", "CfgDvElmtAdmHandsFree" },
            { "AlarmSettingList", "CfgDvElmtAlarmPlayback" },
            { "AuthorID", "CfgDvElmtBasic" },
            { "AuthorIDList", "CfgDvElmtTmpJobData" },
            { "MainWindow", "CfgDvElmtButtonFunction" },
            { "Backlight", "CfgDvElmtCmnDisplay" },
            { "BeepSound", "CfgDvElmtCmnGeneral" },
            { "DSSRecordingMode", "CfgDvElmtCmnRecording" },
            { "ApplicationControl", "CfgDvElmtDRAppCtrl" },
            { "ButtonList", "CfgDvElmtDRCustomize" },
            { "TemplateApplicationList", "CfgDvElmtDRTemplateApp" },
            { "DisplayItemStopPlay", "CfgDvElmtDisplay" },
            { "PlayMode", "CfgDvElmtPlayback" },
            { "PedalCustomize", "CfgDvElmtPedalCustom" },
            { "CommentList", "CfgDvElmtTemplate" },
            { "TimerRecordingSettingList", "CfgDvElmtTimerRecording" },
            { "Guidance", "CfgDvElmtVoiceGuidance" },
        };

        public CfgDvDevice(XmlDocument xmlDoc)
            : base(xmlDoc)
        {
        }

        /// <summary>
        /// デバイス名（name 属性）
        /// </summary>
        public string strName
        {
            get { return this.getValue(strNameXPath); }
            set { this.setValue(strNameXPath, value); }
        }

        /// <summary>
        /// 要素一覧（キー：Element の id 属性、値：CfgDvElement）
        /// 取得するたびに XML から作り直す。設定すると各要素の XML を書き戻す。
        /// </summary>
        public Hashtable hstElementList
        {
            get
            {
                // A new table is built on every read, so changes to the returned objects stay out
                // of this document until the table is assigned back.
                Hashtable table = new Hashtable();
                XmlNodeList nodes = this.getXmlNodes(strElementXPath);
                if (nodes == null)
                {
                    return table;
                }
                foreach (XmlNode node in nodes)
                {
                    string strId = getAttValue(node, "id");
                    Type type = GetElementClass(node);
                    // Elements with no recognized child are dropped. When two elements share an
                    // id, only the first in document order is kept.
                    if (type == null || table.ContainsKey(strId))
                    {
                        continue;
                    }
                    // Each element gets its own document, so the object works on a standalone
                    // fragment. The chosen class needs a public constructor taking an XmlDocument,
                    // or Activator throws.
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(node.OuterXml);
                    table.Add(strId, Activator.CreateInstance(type, new object[] { doc }));
                }
                return table;
            }
            set
            {
                if (value == null)
                {
                    return;
                }
                foreach (DictionaryEntry entry in value)
                {
                    CfgDvElement element = entry.Value as CfgDvElement;
                    if (element == null || element.XML == null || element.XML.DocumentElement == null)
                    {
                        continue;
                    }
                    // Each key is formatted into the id XPath, and the matching Element is
                    // replaced by the object's root element. Entries that are not a CfgDvElement
                    // or have no XML are skipped without error.
                    this.replaceXmlNode(string.Format(strElementByIdXPath, entry.Key), element.XML.DocumentElement);
                }
            }
        }

        /// <summary>
        /// 暗号化された PIN コードを復号する
        /// </summary>
        public bool Decrypt()
        {
            return Convert(false);
        }

        /// <summary>
        /// PIN コードを暗号化する
        /// </summary>
        public bool Encrypt()
        {
            return Convert(true);
        }

        private bool Convert(bool blnEncrypt)
        {
            XmlNodeList nodes = this.getXmlNodes(strPINcodeXPath);
            if (nodes == null)
            {
                return true;
            }
            Cryptogram clsCrypt = new Cryptogram();
            foreach (XmlNode node in nodes)
            {
                if (string.IsNullOrEmpty(node.InnerText))
                {
                    continue;
                }
                string strResult;
                bool blnRet = blnEncrypt
                    ? clsCrypt.ExecEncrypt(node.InnerText, out strResult)
                    : clsCrypt.ExecDecrypt(node.InnerText, out strResult);
                // The first failure returns false at once; PINcode nodes converted before it stay
                // converted and the rest stay untouched. Empty PIN text is skipped, and a missing
                // node list counts as success.
                if (!blnRet)
                {
                    return false;
                }
                node.InnerText = strResult;
            }
            return true;
        }

        /// <summary>
        /// elementClassTable pairs a child element name with a class name. The element's children
        /// are walked in document order, and all rows are scanned for each child, so the first
        /// child that matches any row decides. For example, an Element whose children are PINcode
        /// then Permission becomes CfgDvElmtAdmSecurity, whatever the row order.
        /// </summary>
        private static Type GetElementClass(XmlNode element)
        {
            foreach (XmlNode child in element.ChildNodes)
            {
                if (child.NodeType != XmlNodeType.Element)
                {
                    continue;
                }
                for (int i = 0; i < elementClassTable.GetLength(0); i++)
                {
                    if (elementClassTable[i, 0] == child.Name)
                    {
                        // The class is looked up by full name in this assembly. If no such type
                        // exists, GetType returns null and the element counts as unrecognized.
                        return typeof(CfgDvDevice).Assembly.GetType("OptionManagement." + elementClassTable[i, 1]);
                    }
                }
            }
            return null;
        }
    }
}

/*
 * Reads and rewrites the list of direct recording template applications in an option element's
 * XML. Each TemplateApplication becomes a CfgDvTemplateApplication holding an ApplicationPath
 * string and its own list of CfgDvButtonAssign. The buttons are parsed with the same rules as the
 * global button list: unsigned id, shift and ctrl attributes, one FeatureName, and Command
 * children with a numeric type. The setter discards the current children and rebuilds the list
 * node from the supplied objects, then hands it to setXmlNode. Both accessors share the
 * _arrTemplateApplicationList field.
 */
using System.Collections;
using System.Xml;

namespace OptionManagement
{
    public class CfgDvElmtDRTemplateApp : CfgDvElement 
    {

        #region 変数宣言

        /// <summary>ダイレクトレコーディング雛型登録設定（XPath）</summary>
        private const string strTempAppListXPath = "/Element/TemplateApplicationList";
        /// <summary>ダイレクトレコーディング雛型登録設定（TemplateApplicationノード）</summary>
        private const string strTempAppXPath = "/Element/TemplateApplicationList/TemplateApplication";

        /// <summary>ダイレクトレコーディング雛型登録設定（TemplateApplicationタグ）</summary>
        private const string strTagTempApp = "TemplateApplication";

        /// <summary>ダイレクトレコーディング雛型登録設定（ApplicationPathタグ）</summary>
        private const string strTagApplicationPath = "ApplicationPath";
        /// <summary>ダイレクトレコーディング雛型登録設定（ButtonListタグ）</summary>
        private const string strTagButtonList = "ButtonList";

        /// <summary>ダイレクトレコーディングボタンマージ（Buttonタグ）</summary>
        private const string strTagButton = "Button";

        /// <summary>ダイレクトレコーディングボタンマージ（Buttonタグ id属性）</summary>
        private const string strxAttributeId = "id";
        /// <summary>ダイレクトレコーディングボタンマージ（Buttonタグ shift属性）</summary>
        private const string strxAttributeShift = "shift";
        /// <summary>ダイレクトレコーディングボタンマージ（Buttonタグ ctrl属性）</summary>
        private const string strxAttributeCtrl = "ctrl";

        /// <summary>ダイレクトレコーディングボタンマージ（FeatureNameタグ）</summary>
        private const string strTagFeatureName = "FeatureName";
        /// <summary>ダイレクトレコーディングボタンマージ（Commandタグ）</summary>
        private const string strTagCommand = "Command";
        /// <summary>ダイレクトレコーディングボタンマージ（Commandタグ type属性）</summary>
        private const string strxAttributeType = "type";

        /// <summary>
        /// Reused by every get, which clears and refills it. Each set replaces it with the caller's
        /// list.
        /// </summary>
        private ArrayList _arrTemplateApplicationList = new ArrayList();

        #endregion

        #region プロパティ
        /// <summary>
        /// ダイレクトレコーディング雛型登録設定
        /// </summary>
        public ArrayList arrTemplateApplicationList
        {
            get 
            {
                // Clearing the shared instance empties any list returned by an earlier get. If a
                // set has run, it also empties the list the caller passed in.
                _arrTemplateApplicationList.Clear();
                XmlNodeList oTempAppList = this.getXmlNodes(strTempAppXPath);
                // One CfgDvTemplateApplication is produced for each matched node, even if that
                // node has no ApplicationPath or ButtonList child. In that case those members keep
                // the defaults of a new CfgDvTemplateApplication.
                foreach (XmlNode oNode in oTempAppList)
                {
                    CfgDvTemplateApplication oTemp = new CfgDvTemplateApplication();
                    XmlNodeList oChildNodeList = oNode.ChildNodes;
                    foreach (XmlNode oChild in oChildNodeList)
                    {
                        /// ApplicationPathタグ
                        if (string.Compare(oChild.Name, strTagApplicationPath) == 0)
                        {
                            // If ApplicationPath appears more than once, the last one wins. The
                            // tag comparison is case-sensitive.
                            oTemp.strApplicationPath = oChild.InnerText;
                        }
                            /// ButtonListタグ
                        else if(string.Compare(oChild.Name, strTagButtonList) == 0)
                        {
                            // A new list is built for each ButtonList child. If a
                            // TemplateApplication holds two ButtonList elements, the later one
                            // replaces the earlier in oTemp.arrButtonList.
                            ArrayList oBtnList = new ArrayList();
                            XmlNodeList oBtnListChildList = oChild.ChildNodes;
                            foreach (XmlNode oBtn in oBtnListChildList)
                            {
                                CfgDvButtonAssign oBtnAssign = new CfgDvButtonAssign();
                                // Any child element of ButtonList is treated as a button. Its name
                                // is not checked against Button.
                                XmlAttributeCollection attrCollect = oBtn.Attributes;
                                // This loop needs a non-null Attributes collection. A text or
                                // comment node inside ButtonList returns null here and is skipped.
                                if (null == attrCollect)
                                {
                                    continue;
                                }
                                foreach (XmlAttribute attr in attrCollect)
                                {
                                    /// shift属性
                                    if (string.Compare(attr.Name, strxAttributeShift) == 0)
                                    {
                                        uint uiShift = 0;
                                        if (!uint.TryParse(attr.Value, out uiShift))
                                        {
                                            // When uint parsing fails, the value becomes
                                            // int.MaxValue, which is 2147483647 as a uint. For
                                            // example, shift="-1" or an empty value gives
                                            // 2147483647, while shift="3" gives 3. The id and ctrl
                                            // attributes below use the same fallback.
                                            uiShift = int.MaxValue;
                                        }
                                        oBtnAssign.uiShift = uiShift;
                                        continue;
                                    }
                                    /// id属性
                                    if (string.Compare(attr.Name, strxAttributeId) == 0)
                                    {
                                        uint uiId = 0;
                                        if (!uint.TryParse(attr.Value, out uiId))
                                        {
                                            uiId = int.MaxValue;
                                        }
                                        oBtnAssign.uiId = uiId;
                                        continue;
                                    }
                                    /// ctrl属性
                                    if (string.Compare(attr.Name, strxAttributeCtrl) == 0)
                                    {
                                        uint uiCtrl = 0;
                                        if (!uint.TryParse(attr.Value, out uiCtrl))
                                        {
                                            uiCtrl = int.MaxValue;
                                        }
                                        oBtnAssign.uiCtrl = uiCtrl;
                                        continue;
                                    }
                                }
                                
                                // The commands of each button are collected in document order.
                                // FeatureName takes the last matching child.
                                XmlNodeList oBtnChildList = oBtn.ChildNodes;
                                if (null != oBtnChildList)
                                {
                                    ArrayList arrCmd = new ArrayList();
                                    foreach (XmlNode oNode2 in oBtnChildList)
                                    {
                                        ///// FeatureNameタグ
                                        if (string.Compare(oNode2.Name, strTagFeatureName) == 0)
                                        {
                                            oBtnAssign.strFeatureName = oNode2.InnerText;
                                        }
                                        ///// Commmandタグ
                                        else if (string.Compare(oNode2.Name, strTagCommand) == 0)
                                        {
                                            CfgDvDRCommand oCmd = new CfgDvDRCommand();
                                            oCmd.strCommand = oNode2.InnerText;
                                            XmlAttributeCollection oCmdAttributeCollect = oNode2.Attributes;
                                            if (null != oCmdAttributeCollect)
                                            {
                                                // A missing type attribute leaves the uiType that a
                                                // new CfgDvDRCommand starts with. An unparsable type
                                                // gives 2147483647. Only the first type attribute is
                                                // used.
                                                foreach (XmlAttribute attr in oCmdAttributeCollect)
                                                {
                                                    /// type属性
                                                    if (string.Compare(attr.Name, strxAttributeType) == 0)
                                                    {
                                                        uint uiType = 0;
                                                        if (!uint.TryParse(attr.Value, out uiType))
                                                        {
                                                            uiType = int.MaxValue;
                                                        }
                                                        oCmd.uiType = uiType;
                                                        break;
                                                    }
                                                }
                                                arrCmd.Add(oCmd);
                                            }
                                        }
                                    }
                                    oBtnAssign.arrCommand = arrCmd;
                                    // Buttons keep their document order inside each template
                                    // application.
                                    oBtnList.Add(oBtnAssign);
                                }
                            }
                            oTemp.arrButtonList = oBtnList;
                        }
                    }
                    // Template applications are added in document order, and the result is the
                    // shared field itself.
                    _arrTemplateApplicationList.Add(oTemp);
                }
                return _arrTemplateApplicationList;
            }
            set
            {
                // The value, every arrButtonList in it and every arrCommand inside those must be
                // non-null, because each is walked with foreach. The list is stored without
                // copying.
                _arrTemplateApplicationList = value;
                XmlElement elmtTempApp;
                XmlElement elmtPath;
                XmlElement elmtBtnList;
                XmlElement elmtBtn;
                XmlElement elmt;
                XmlElement elmtCmd;
                XmlAttribute attributeId;
                XmlAttribute attributeShift;
                XmlAttribute attributeCtrl;
                XmlAttribute attrType;
                // The document is taken from the node before removeChild, which gets the node by
                // reference. All new elements come from that document and are appended to the node
                // the reference holds afterwards.
                XmlNode oTempListNode = this.getXmlNode(strTempAppListXPath);
                XmlDocument oXmlDoc = oTempListNode.OwnerDocument;
                this.removeChild(ref oTempListNode);
                foreach (CfgDvTemplateApplication oTemp in _arrTemplateApplicationList)
                {
                    // ---------- TemplateApplicationタグ ----------
                    elmtTempApp = oXmlDoc.CreateElement(strTagTempApp);
                    // Each template application is written as ApplicationPath, then ButtonList,
                    // then the buttons inside ButtonList. This matches the paths the getter reads.
                    oTempListNode.AppendChild(elmtTempApp);
                    // ApplicationPathタグ
                    elmtPath = oXmlDoc.CreateElement(strTagApplicationPath);
                    elmtPath.InnerText = oTemp.strApplicationPath;
                    elmtTempApp.AppendChild(elmtPath);
                    // ButtonListタグ
                    elmtBtnList = oXmlDoc.CreateElement(strTagButtonList);
                    elmtTempApp.AppendChild(elmtBtnList);
                    // The button layout is identical to the global button list: id, shift and ctrl
                    // attributes, then FeatureName, then the Command elements, each with its type
                    // attribute.
                    foreach (CfgDvButtonAssign oAssign in oTemp.arrButtonList)
                    {
                        // ---------- Buttonタグ ----------
                        elmtBtn = oXmlDoc.CreateElement(strTagButton);
                        elmtBtnList.AppendChild(elmtBtn);
                        // id属性
                        attributeId = oXmlDoc.CreateAttribute(strxAttributeId);
                        attributeId.InnerText = oAssign.uiId.ToString();
                        elmtBtn.SetAttributeNode(attributeId);
                        // shift属性
                        attributeShift = oXmlDoc.CreateAttribute(strxAttributeShift);
                        attributeShift.InnerText = oAssign.uiShift.ToString();
                        elmtBtn.SetAttributeNode(attributeShift);
                        // ctrl属性
                        attributeCtrl = oXmlDoc.CreateAttribute(strxAttributeCtrl);
                        attributeCtrl.InnerText = oAssign.uiCtrl.ToString();
                        elmtBtn.SetAttributeNode(attributeCtrl);
                        // FeatureNameタグ
                        elmt = oXmlDoc.CreateElement(strTagFeatureName);
                        elmt.InnerText = oAssign.strFeatureName;
                        elmtBtn.AppendChild(elmt);
                        // ---------- Commandタグ ----------
                        foreach (CfgDvDRCommand oCmd in oAssign.arrCommand)
                        {
                            // A null strCommand or strFeatureName produces an empty element. The
                            // getter then reads it back as an empty string through InnerText.
                            elmtCmd = oXmlDoc.CreateElement(strTagCommand);
                            elmtCmd.InnerText = oCmd.strCommand;
                            elmtBtn.AppendChild(elmtCmd);
                            attrType = oXmlDoc.CreateAttribute(strxAttributeType);
                            attrType.InnerText = oCmd.uiType.ToString();
                            elmtCmd.SetAttributeNode(attrType);
                        }
                    }
                }
                // Writes the rebuilt node back at the list XPath. Until this call, the changes are
                // held only in oTempListNode.
                this.setXmlNode(strTempAppListXPath, oTempListNode);
            }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// The document given here is the one both accessors read and rewrite.
        /// </summary>
        public CfgDvElmtDRTemplateApp(XmlDocument xmlDoc)
            : base(xmlDoc)
        {
        }

        #endregion
    }
}

/*
 * Reads and rewrites the direct recording button list in an option element's XML, converting each
 * Button node into a CfgDvButtonAssign and back. The getter walks every /Element/ButtonList/Button
 * node and parses the id, shift and ctrl attributes as unsigned numbers. It also collects one
 * FeatureName text and any number of Command children, each with a numeric type attribute. The
 * setter rebuilds the whole ButtonList from a list of CfgDvButtonAssign objects and writes it back
 * with setXmlNode. Both accessors share the single _arrButtonList field, so reads and writes go
 * through the same list object.
 */
using System.Collections;
using System.Xml;

namespace OptionManagement
{
    public class CfgDvElmtDRGlobal : CfgDvElement 
    {
        #region 変数宣言

        /// <summary>ダイレクトレコーディングボタンマージ（XPath）</summary>
        private const string strButtonListXPath = "/Element/ButtonList";
        /// <summary>ダイレクトレコーディングボタンマージ（Buttonノード）</summary>
        private const string strButtonXPath = "/Element/ButtonList/Button";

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
        /// Shared by both accessors. The getter clears and refills it, and the setter replaces it
        /// with the caller's list.
        /// </summary>
        private ArrayList _arrButtonList = new ArrayList();
        #endregion

        #region プロパティ

        /// <summary>
        /// ダイレクトレコーディングボタンマージ
        /// </summary>
        public ArrayList arrButtonList
        {
            get 
            {
                // Clearing this instance, rather than creating a new list, means that any list
                // returned by an earlier get is emptied and refilled as well. After a set it is
                // the caller's own list that gets cleared here.
                _arrButtonList.Clear();
                // Only element nodes named Button directly under ButtonList are matched. Other
                // children of ButtonList are never visited.
                XmlNodeList oBtnList = this.getXmlNodes(strButtonXPath);
                foreach (XmlNode oBtn in oBtnList)
                {
                    CfgDvButtonAssign oBtnAssign = new CfgDvButtonAssign();
                    XmlAttributeCollection attrCollect = oBtn.Attributes;
                    foreach (XmlAttribute attr in attrCollect)
                    {
                        /// shift属性
                        if (string.Compare(attr.Name, strxAttributeShift) == 0)
                        {
                            uint uiShift = 0;
                            if (!uint.TryParse(attr.Value, out uiShift))
                            {
                                // When uint parsing fails, the value becomes int.MaxValue,
                                // 2147483647, once it is converted to uint. For example,
                                // shift="-1", shift="" and shift="x" all give 2147483647, while
                                // shift="2" gives 2. The id and ctrl attributes below follow the
                                // same rule. Attribute names are compared case-sensitively, and
                                // any other attributes are ignored.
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
                    
                    // The Command list is built fresh for each button. If FeatureName appears more
                    // than once, the last one wins because each match overwrites the earlier
                    // value.
                    XmlNodeList oBtnChildList = oBtn.ChildNodes;
                    if (null != oBtnChildList)
                    {
                        ArrayList arrCmd = new ArrayList();
                        foreach (XmlNode oNode in oBtnChildList)
                        {
                            /// FeatureNameタグ
                            if (string.Compare(oNode.Name, strTagFeatureName) == 0)
                            {
                                oBtnAssign.strFeatureName = oNode.InnerText;
                            }
                            /// Commmandタグ
                            else if (string.Compare(oNode.Name, strTagCommand) == 0)
                            {
                                CfgDvDRCommand oCmd = new CfgDvDRCommand();
                                oCmd.strCommand = oNode.InnerText;
                                // A Command without a type attribute keeps whatever uiType the new
                                // CfgDvDRCommand starts with. If a type attribute is present, it
                                // uses the same 2147483647 fallback when parsing fails.
                                XmlAttributeCollection oCmdAttributeCollect = oNode.Attributes;
                                if (null != oCmdAttributeCollect)
                                {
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
                                            // Stops at the first type attribute, so the other
                                            // attributes on Command are not examined.
                                            break;
                                        }
                                    }
                                    arrCmd.Add(oCmd);
                                }
                            }
                        }
                        oBtnAssign.arrCommand = arrCmd;
                        // Buttons are added in document order, and each button's commands keep
                        // their document order as well.
                        _arrButtonList.Add(oBtnAssign);
                    }
                }

                return _arrButtonList;
            }
            set
            {
                // The value must not be null, and neither may any arrCommand in it, because
                // foreach over null throws. The list is stored as is, not copied.
                _arrButtonList = value;
                XmlElement elmtBtn;
                XmlElement elmt;
                XmlElement elmtCmd;
                XmlAttribute attributeId;
                XmlAttribute attributeShift;
                XmlAttribute attributeCtrl;
                XmlAttribute attrType;
                // The owner document is taken before removeChild, which receives the node by
                // reference. New elements are created from that document and appended to whatever
                // node the reference holds afterwards.
                XmlNode oButtonListNode = this.getXmlNode(strButtonListXPath);
                XmlDocument oXmlDoc = oButtonListNode.OwnerDocument;
                this.removeChild(ref oButtonListNode);
                // Each button is written with id, shift and ctrl in that order, followed by one
                // FeatureName and then its commands. That is the same layout the getter reads, so
                // a get after a set returns equal values. Numbers that fell back to 2147483647 are
                // written back as that number.
                foreach (CfgDvButtonAssign oAssign in _arrButtonList)
                {
                    // ---------- Buttonタグ ----------
                    elmtBtn = oXmlDoc.CreateElement(strTagButton);
                    oButtonListNode.AppendChild(elmtBtn);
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
                        elmtCmd = oXmlDoc.CreateElement(strTagCommand);
                        elmtCmd.InnerText = oCmd.strCommand;
                        elmtBtn.AppendChild(elmtCmd);
                        attrType = oXmlDoc.CreateAttribute(strxAttributeType);
                        attrType.InnerText = oCmd.uiType.ToString();
                        elmtCmd.SetAttributeNode(attrType);
                    }
                }
                // Writes the rebuilt node back at the same XPath. Until this call, the changes
                // exist only in oButtonListNode.
                this.setXmlNode(strButtonListXPath, oButtonListNode);
            }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// Both accessors work on this document through the base class helpers.
        /// </summary>
        public CfgDvElmtDRGlobal(XmlDocument xmlDoc)
            : base(xmlDoc)
        {
        }

        #endregion
    }
}

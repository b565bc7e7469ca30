/*
 * Maps the provisional job data of an option document: an author ID list, a work type ID list and
 * a priority level. Each ID list is read from the ID elements under its IDList node into CfgDvId
 * objects holding the ID text and a parsed enable attribute, and written back by rebuilding the
 * IDList children. The transferValue attributes sit on AuthorIDList, WorkTypeIDList and
 * PriorityLevel, one level above the IDList nodes. GetApplyItems groups the transfer values and
 * the priority, and ApplyMerge runs OptionMergeList.ExecDeviceJobData before the base merge.
 */
using System;
using System.Xml;
using System.Collections;

namespace OptionManagement
{
    /// <summary>
    /// [仮登録データ]オプションクラス<br/>
    /// [更新日付] 2009/5/21
    /// </summary>
    public class CfgDvElmtTmpJobData : CfgDvElement
    {


        #region Define

        //--------------------------------------------------
        // ノードのXPath
        //--------------------------------------------------
        /// <summary>[著者IDリスト]ノード</summary>
        private const string strAuthorIdListXPath = @"/Element/AuthorIDList/IDList";
        /// <summary>[著者ID]ノード</summary>
        private const string strAuthorIdXPath = @"/Element/AuthorIDList/IDList/ID";
        /// <summary>[作業タイプIDリスト]ノード</summary>
        private const string strWorkTypeIdListXPath = @"/Element/WorkTypeIDList/IDList";
        /// <summary>[作業タイプID]ノード</summary>
        private const string strWorkTypeIdXPath = @"/Element/WorkTypeIDList/IDList/ID";
        /// <summary>[優先度]ノード</summary>
        private const string strPriorityLevelXPath = @"/Element/PriorityLevel";

        //--------------------------------------------------
        // ノードのXPath
        //--------------------------------------------------
        /// <summary>[著者IDリスト]ノード</summary>
        private const string strAuthorIDListTransferValueXPath = @"/Element/AuthorIDList/@transferValue";
        /// <summary>[作業タイプIDリスト]ノード</summary>
        private const string strWorkTypeIDListValueXPath = @"/Element/WorkTypeIDList/@transferValue";
        /// <summary>[優先度]ノード</summary>
        private const string strPriorityLevelTransferValueXPath = @"/Element/PriorityLevel/@transferValue";

        //--------------------------------------------------
        // ノードの属性ToXPath
        //--------------------------------------------------
        private const string strTagID = "ID";
        /// <summary>[有効]属性</summary>
        private const string strxAttributeEnable = "enable";

        #endregion

        #region Property

        /// <summary>
        /// The getter clears and refills one cached ArrayList, so the reference it returns changes
        /// contents on the next read.
        /// </summary>
        public ArrayList arrAuthorIdList
        {
            get
            {
                this._arrAuthorIdList.Clear(); // ゼロリセット
                XmlNodeList nl = getXmlNodes(strAuthorIdXPath);
                foreach (XmlNode n in nl)
                {
                    CfgDvId Item = new CfgDvId();
                    // An ID element with empty text is skipped even if it carries an enable
                    // attribute.
                    if (!String.IsNullOrEmpty(n.InnerText))
                    {
                        Item.strId = n.InnerText;

                        XmlAttributeCollection ac = n.Attributes;
                        foreach (XmlAttribute a in ac)
                        {
                            // Only the enable attribute is parsed, and any others are ignored. A
                            // missing enable leaves uiIdEnable at whatever a new CfgDvId starts
                            // with, and text such as "yes" becomes 2147483647.
                            if (String.Compare(a.Name, strxAttributeEnable) == 0)
                            {
                                uint tryUint;
                                if (!UInt32.TryParse(a.Value, out tryUint))
                                    tryUint = 2147483647u;

                                Item.uiIdEnable = tryUint;
                            }
                        }


                        this._arrAuthorIdList.Add(Item);
                    }
                }
                return this._arrAuthorIdList;
            }
            set
            {
                // The caller's list becomes the cache, so the next get clears and refills that
                // same object.
                this._arrAuthorIdList = value;

                XmlElement xeItem;
                XmlAttribute xeAttrEnable;

                XmlNode newDoc = getXmlNode(strAuthorIdListXPath);
                XmlDocument ownerDoc = newDoc.OwnerDocument;
                // OwnerDocument is taken before removeChild, which gets the node by ref and may
                // reassign the variable.
                removeChild(ref newDoc);
                // Every entry must be a CfgDvId, or the foreach cast throws. An item with strId
                // "A1" and uiIdEnable 1 becomes an ID element with text A1 and enable="1".
                foreach (CfgDvId Item in this._arrAuthorIdList)
                {
                    xeItem = ownerDoc.CreateElement(strTagID);
                    xeItem.InnerText = Item.strId;
                    newDoc.AppendChild(xeItem);

                    xeAttrEnable = ownerDoc.CreateAttribute(strxAttributeEnable);
                    xeAttrEnable.InnerText = Item.uiIdEnable.ToString();
                    xeItem.SetAttributeNode(xeAttrEnable);
                }
                setXmlNode(strAuthorIdListXPath, newDoc);
            }
        }

        /// <summary>
        /// Addresses the transferValue attribute on AuthorIDList, the parent of the IDList node
        /// that arrAuthorIdList rewrites.
        /// </summary>
        public uint uiAuthorIdListTransferValue
        {
            get { return this.getUintValue(strAuthorIDListTransferValueXPath); }
            set { this.setValue(strAuthorIDListTransferValueXPath, value.ToString()); }
        }

        /// <summary>
        /// Follows the same read and write rules as arrAuthorIdList, applied to
        /// WorkTypeIDList/IDList.
        /// </summary>
        public ArrayList arrWorkTypeIdList
        {
            get
            {
                this._arrWorkTypeIdList.Clear(); // ゼロリセット
                XmlNodeList nl = getXmlNodes(strWorkTypeIdXPath);
                foreach (XmlNode n in nl)
                {
                    CfgDvId Item = new CfgDvId();
                    if (!String.IsNullOrEmpty(n.InnerText))
                    {
                        Item.strId = n.InnerText;

                        XmlAttributeCollection ac = n.Attributes;
                        foreach (XmlAttribute a in ac)
                        {
                            if (String.Compare(a.Name, strxAttributeEnable) == 0)
                            {
                                uint tryUint;
                                if (!UInt32.TryParse(a.Value, out tryUint))
                                    tryUint = 2147483647u;

                                Item.uiIdEnable = tryUint;
                            }
                        }


                        this._arrWorkTypeIdList.Add(Item);
                    }
                }
                return this._arrWorkTypeIdList;
            }
            set
            {
                this._arrWorkTypeIdList = value;

                XmlElement xeItem;
                XmlAttribute xeAttrEnable;

                XmlNode newDoc = getXmlNode(strWorkTypeIdListXPath);
                XmlDocument ownerDoc = newDoc.OwnerDocument;
                removeChild(ref newDoc);
                foreach (CfgDvId Item in this._arrWorkTypeIdList)
                {
                    xeItem = ownerDoc.CreateElement(strTagID);
                    xeItem.InnerText = Item.strId;
                    newDoc.AppendChild(xeItem);

                    xeAttrEnable = ownerDoc.CreateAttribute(strxAttributeEnable);
                    xeAttrEnable.InnerText = Item.uiIdEnable.ToString();
                    xeItem.SetAttributeNode(xeAttrEnable);
                }

                setXmlNode(strWorkTypeIdListXPath, newDoc);
            }
        }

        /// <summary>
        /// The constant is named without Transfer, but it still selects the transferValue attribute
        /// on WorkTypeIDList.
        /// </summary>
        public uint uiWorkTypeIdListTransferValue
        {
            get { return this.getUintValue(strWorkTypeIDListValueXPath); }
            set { this.setValue(strWorkTypeIDListValueXPath, value.ToString()); }
        }

        /// <summary>
        /// Priority is not a list: its value is the PriorityLevel element text, and its transfer
        /// value is an attribute on the same element.
        /// </summary>
        public uint uiPriorityLevel
        {
            get { return this.getUintValue(strPriorityLevelXPath); }
            set { this.setValue(strPriorityLevelXPath, value.ToString()); }
        }

        public uint uiPriorityLevelTransferValue
        {
            get { return this.getUintValue(strPriorityLevelTransferValueXPath); }
            set { this.setValue(strPriorityLevelTransferValueXPath, value.ToString()); }
        }

        #endregion
        #region Member

        /// <summary>
        /// These fields are declared after the properties but initialized before any constructor
        /// body runs, so a getter finds a list to clear unless a setter stored null.
        /// </summary>
        private ArrayList _arrAuthorIdList = new ArrayList();
        private ArrayList _arrWorkTypeIdList = new ArrayList();

        #endregion
        #region Constructor/Destructor

        public CfgDvElmtTmpJobData(XmlDocument xmlDoc)
            : base(xmlDoc)
        {
        }

        #endregion

        // Hashtableの中身を追加
        protected override Hashtable GetApplyItems()
        {
            // A new table is built on every call.
            Hashtable SetList = new Hashtable();

            // The two ID lists appear only through their transfer value properties;
            // arrAuthorIdList and arrWorkTypeIdList are not listed. The priority contributes both
            // its value and its transfer value under updwnPriorityLevel.
            SetList.Add("uiAuthorIdListTransferValue", "dgrdAuthorID");
            SetList.Add("uiWorkTypeIdListTransferValue", "dgrdWorktype");
            SetList.Add("uiPriorityLevel", "updwnPriorityLevel");
            SetList.Add("uiPriorityLevelTransferValue", "updwnPriorityLevel");

            return SetList;
        }

        public override bool ApplyMerge(CfgElementBase oSrc, Hashtable masterKey)
        {

            // The job-data merge step runs first with this object, the source and the master key.
            // The base merge runs afterwards, and its result is what the caller receives.
            OptionMergeList.ExecDeviceJobData(this, oSrc, masterKey);
            return base.ApplyMerge(oSrc, masterKey);
        }
    }
}

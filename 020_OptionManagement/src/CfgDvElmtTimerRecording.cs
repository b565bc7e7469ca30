/*
 * Maps the timer recording schedule of an option document to and from a list of
 * CfgDvTimerRecordingSetting objects. The getter walks every TimerRecordingSetting element, parses
 * its attributes and child elements into one object each, and collects them in a single ArrayList
 * that is cleared on each read. The setter stores the given list, rebuilds the
 * TimerRecordingSettingList children in a fixed order, and passes the node to setXmlNode. Numeric
 * fields that fail to parse in the getter become 2147483647 instead of throwing.
 */
using System;
using System.Xml;
using System.Collections;

namespace OptionManagement
{
    /// <summary>
    /// [予約録音]オプションクラス<br/>
    /// [更新日付] 2009/5/21
    /// </summary>
    public class CfgDvElmtTimerRecording : CfgDvElement
    {
        #region Define

        //--------------------------------------------------
        // ノードのXPath
        //--------------------------------------------------
        /// <summary>[予約録音一覧]ノード</summary>
        private const string strTimerRecordingSettingListXPath = @"/Element/TimerRecordingSettingList";
        /// <summary>[予約録音]ノード</summary>
        private const string strTimerRecordingSettingXPath = @"/Element/TimerRecordingSettingList/TimerRecordingSetting";

        //--------------------------------------------------
        // ノードの属性ToXPath
        //--------------------------------------------------
        /// <summary>[予約録音一覧]親属性</summary>
        private const string strTagTimerRecordingSetting = @"TimerRecordingSetting";
        /// <summary>[予約録音No]属性</summary>
        private const string strxAttributeNo = "no";

        //--------------------------------------------------
        // ノードのXPath
        //--------------------------------------------------
        /// <summary>[予約録音動作]ノード</summary>
        private const string strTagTimerRecordingOnOff = @"TimerRecordingOnOff";
        /// <summary>[予約録音設定]ノード</summary>
        private const string strTagSchedule = @"Schedule";
        /// <summary>[日付]ノード</summary>
        private const string strTagDate = "Date";
        /// <summary>[開始時刻]ノード</summary>
        private const string strTagStartTime = "StartTime";
        /// <summary>[停止時刻]ノード</summary>
        private const string strTagStopTime = "StopTime";
        /// <summary>[保存フォルダ]ノード</summary>
        private const string strTagSaveFolder = "SaveFolder";
        /// <summary>[DSS録音モード]ノード</summary>
        private const string strTagDSSRecordingMode = "DSSRecordingMode";
        /// <summary>[WMA録音モード]ノード</summary>
        private const string strTagWMARecordingMode = "WMARecordingMode";
        /// <summary>[マイク感度]ノード</summary>
        private const string strTagMicrophoneSensitivity = "MicrophoneSensitivity";

        #endregion
        #region Member

        /// <summary>
        /// The shared result list. Every get clears and refills this same instance, and a set
        /// replaces it with the caller's list.
        /// </summary>
        private ArrayList _arrTimerRecordingSettingList = new ArrayList();

        #endregion
        #region Property

        public ArrayList arrTimerRecordingSettingList
        {
            get
            {
                this._arrTimerRecordingSettingList.Clear(); // ゼロリセット
                // Each matching element yields one object unless its text is empty.
                XmlNodeList nl = getXmlNodes(strTimerRecordingSettingXPath);
                foreach (XmlNode n in nl)
                {
                    CfgDvTimerRecordingSetting Item = new CfgDvTimerRecordingSetting();
                    // InnerText joins the text of all descendants, so a setting is dropped only
                    // when all of its children hold empty text; one non-empty child is enough to
                    // keep it.
                    if (!String.IsNullOrEmpty(n.InnerText))
                    {
                        XmlAttributeCollection ac = n.Attributes;
                        // Every attribute is parsed into uiNo without its name being checked. With
                        // only the no attribute present, uiNo gets that value; with several
                        // attributes, the last one parsed wins.
                        foreach (XmlAttribute a in ac)
                        {
                            uint tryUint;
                            // UInt32.TryParse rejects negatives, fractions and values above
                            // 4294967295, and each of these gives 2147483647. For example, no="3"
                            // yields 3, while no="-1" yields 2147483647.
                            if (!UInt32.TryParse(a.Value, out tryUint))
                                tryUint = 2147483647u;

                            Item.uiNo = tryUint;
                        }

                        XmlNodeList crl = n.ChildNodes;
                        // Children are told apart by name with a case-sensitive String.Compare.
                        // Unrecognized children are ignored, and a field whose child is missing
                        // keeps the value the new object started with.
                        foreach (XmlNode cr in crl)
                        {
                            uint tryUint;
                            if (String.Compare(cr.Name, strTagTimerRecordingOnOff) == 0)
                            {
                                // The same parse-or-2147483647 rule applies to every numeric child
                                // below.
                                if (!UInt32.TryParse(cr.InnerText, out tryUint))
                                    tryUint = 2147483647u;

                                Item.uiTimerRecordingOnOff = tryUint;
                            }
                            else if (String.Compare(cr.Name, strTagSchedule) == 0)
                            {
                                if (!UInt32.TryParse(cr.InnerText, out tryUint))
                                    tryUint = 2147483647u;

                                Item.uiSchedule = tryUint;
                            }
                            else if (String.Compare(cr.Name, strTagDate) == 0)
                            {
                                // The date and the start and stop times are copied as raw text,
                                // with no parsing or format check.
                                Item.strDate = cr.InnerText;
                            }
                            else if (String.Compare(cr.Name, strTagStartTime) == 0)
                            {
                                Item.strStartTime = cr.InnerText;
                            }
                            else if (String.Compare(cr.Name, strTagStopTime) == 0)
                            {
                                Item.strStopTime = cr.InnerText;
                            }
                            else if (String.Compare(cr.Name, strTagSaveFolder) == 0)
                            {
                                if (!UInt32.TryParse(cr.InnerText, out tryUint))
                                    tryUint = 2147483647u;

                                Item.uiSaveFolder = tryUint;
                            }
                            else if (String.Compare(cr.Name, strTagDSSRecordingMode) == 0)
                            {
                                if (!UInt32.TryParse(cr.InnerText, out tryUint))
                                    tryUint = 2147483647u;

                                Item.uiDSSRecordingMode = tryUint;
                            }
                            else if (String.Compare(cr.Name, strTagWMARecordingMode) == 0)
                            {
                                if (!UInt32.TryParse(cr.InnerText, out tryUint))
                                    tryUint = 2147483647u;

                                Item.uiWMARecordingMode = tryUint;
                            }
                            else if (String.Compare(cr.Name, strTagMicrophoneSensitivity) == 0)
                            {
                                if (!UInt32.TryParse(cr.InnerText, out tryUint))
                                    tryUint = 2147483647u;

                                Item.uiMicrophoneSensitivity = tryUint;
                            }
                        }

                        // An object is added only when its node had text, so the list can be
                        // shorter than the number of TimerRecordingSetting elements.
                        this._arrTimerRecordingSettingList.Add(Item);
                    }
                }

                return this._arrTimerRecordingSettingList;
            }
            set
            {
                // The caller's list object itself becomes the cache, so the next get calls Clear
                // on that same object and refills it from the XML.
                this._arrTimerRecordingSettingList = value;

                XmlElement xeItem;
                XmlElement xeItemSub;
                XmlAttribute xeAttrNo;

                // OwnerDocument is read before removeChild, which receives the node by ref and may
                // reassign the variable.
                XmlNode newDoc = getXmlNode(strTimerRecordingSettingListXPath);
                XmlDocument ownerDoc = newDoc.OwnerDocument;
                removeChild(ref newDoc);
                // Every entry must be a CfgDvTimerRecordingSetting, or the foreach cast throws
                // InvalidCastException.
                foreach (CfgDvTimerRecordingSetting Item in this._arrTimerRecordingSettingList)
                {
                    // The element is appended first and filled in afterwards; the document is
                    // changed as each child is added.
                    xeItem = ownerDoc.CreateElement(strTagTimerRecordingSetting);
                    newDoc.AppendChild(xeItem);
                    
                    // For uiNo = 3, this writes no="3", which the getter parses back into uiNo.
                    xeAttrNo = ownerDoc.CreateAttribute(strxAttributeNo);
                    xeAttrNo.InnerText = Item.uiNo.ToString();
                    xeItem.SetAttributeNode(xeAttrNo);


                    // Children are written in a fixed order, from TimerRecordingOnOff to
                    // MicrophoneSensitivity. The getter matches them by name, so the order shapes
                    // the XML but not what is read back.
                    xeItemSub = ownerDoc.CreateElement(strTagTimerRecordingOnOff);
                    xeItemSub.InnerText = Item.uiTimerRecordingOnOff.ToString();
                    xeItem.AppendChild(xeItemSub);

                    xeItemSub = ownerDoc.CreateElement(strTagSchedule);
                    xeItemSub.InnerText = Item.uiSchedule.ToString();
                    xeItem.AppendChild(xeItemSub);

                    // strDate is assigned as it is, while the two time strings go through
                    // ToString, which returns the same text for a string.
                    xeItemSub = ownerDoc.CreateElement(strTagDate);
                    xeItemSub.InnerText = Item.strDate;
                    xeItem.AppendChild(xeItemSub);

                    xeItemSub = ownerDoc.CreateElement(strTagStartTime);
                    xeItemSub.InnerText = Item.strStartTime.ToString();
                    xeItem.AppendChild(xeItemSub);
                    
                    xeItemSub = ownerDoc.CreateElement(strTagStopTime);
                    xeItemSub.InnerText = Item.strStopTime.ToString();
                    xeItem.AppendChild(xeItemSub);

                    // The save folder is written as a number, matching the uint parse in the
                    // getter.
                    xeItemSub = ownerDoc.CreateElement(strTagSaveFolder);
                    xeItemSub.InnerText = Item.uiSaveFolder.ToString();
                    xeItem.AppendChild(xeItemSub);

                    xeItemSub = ownerDoc.CreateElement(strTagDSSRecordingMode);
                    xeItemSub.InnerText = Item.uiDSSRecordingMode.ToString();
                    xeItem.AppendChild(xeItemSub);
                    
                    xeItemSub = ownerDoc.CreateElement(strTagWMARecordingMode);
                    xeItemSub.InnerText = Item.uiWMARecordingMode.ToString();
                    xeItem.AppendChild(xeItemSub);
                    
                    xeItemSub = ownerDoc.CreateElement(strTagMicrophoneSensitivity);
                    xeItemSub.InnerText = Item.uiMicrophoneSensitivity.ToString();
                    xeItem.AppendChild(xeItemSub);
                }

                // The rebuilt node is handed back through setXmlNode only after all items have
                // been appended.
                setXmlNode(strTimerRecordingSettingListXPath, newDoc);
            }
        }

        #endregion
        #region Constructor/Destructor

        public CfgDvElmtTimerRecording(XmlDocument xmlDoc)
            : base(xmlDoc)
        {
        }

        #endregion
    }
}

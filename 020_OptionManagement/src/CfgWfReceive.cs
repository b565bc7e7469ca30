/*
 * Wraps the Receive section of an option XML document in typed properties. Scalar values go
 * through getValue and setValue at fixed XPaths, and unsigned fields are parsed with
 * uint.TryParse, falling back to Int32.MaxValue. The extension list and the rename format list are
 * rebuilt as ArrayLists of CfgWfExtension and CfgWfRenameFormat on each read, and written back by
 * refilling their list element. The constructor picks the ReceivedDocument or ReceivedDictation
 * branch from the ModuleType and fixes the XPaths that the received-item properties use.
 * GetApplyItems pairs property names with item names, and ApplyMerge runs the clstReceive list
 * merge, folds this object's extensions into the source's list, then defers to the base merge.
 */
using System;
using System.Xml;
using System.Collections;

namespace OptionManagement
{
	/// <summary>
	/// CfgWfReceive の概要の説明です。
	/// </summary>
    public class CfgWfReceive : CfgElementBase
    {
        /// <summary>
        /// Cache used by the extension list getter: each get clears and refills this same instance,
        /// and the setter replaces it with the caller's list.
        /// </summary>
        private System.Collections.ArrayList _cntReceivedDocumentExtensionList = new System.Collections.ArrayList();
        private ModuleType _emType = new ModuleType();
        /// <summary>
        /// Cache for the rename format list, handled the same way: cleared and refilled on each
        /// get, and replaced by the assigned list on set.
        /// </summary>
        private System.Collections.ArrayList _arrRenameFormat = new System.Collections.ArrayList();

        // Notification
        private const string strNotificationXPath = "/Receive/Notification/Enable";
        private const string strNotificationGroupXPath = "/Receive/Notification/@group";
        private const string strNotificationUserXPath = "/Receive/Notification/@fixed";
        private const string strNotificationSoundXPath = "/Receive/Notification/Sound";
        private const string strNotificationSoundFileXPath = "/Receive/Notification/SoundFile";
        private const string strNotificationPopupXPath = "/Receive/Notification/Popup";
        // OverdueTaranscription
        private const string strOverdueTranscriptionXPath = "/Receive/OverdueTranscription/ChangeColor";
        private const string strOverdueTranscriptionGroupXPath = "/Receive/OverdueTranscription/@group";
        private const string strOverdueTranscriptionUserXPath = "/Receive/OverdueTranscription/@fixed";
        private const string strOverdueTranscriptionHoursXPath = "/Receive/OverdueTranscription/Hours";
        // Rename
        private const string strRenameXPath = "/Receive/Rename/Enable";
        private const string strRenameGroupXPath = "/Receive/Rename/@group";
        private const string strRenameUserXPath = "/Receive/Rename/@fixed";
        /// <summary>
        /// Format selects every entry for reading, while FormatList below is the parent node that
        /// the setter empties and refills.
        /// </summary>
        private const string strRenameFormatXPath = "/Receive/Rename/FormatList/Format";
        private const string strRenameFormatListXPath = "/Receive/Rename/FormatList";
        private const string strRenameFormatSeparatorXPath = "/Receive/Rename/Separator";
        // /Receive
        private const string strTagReceive = "/Receive/";
        // Rename/FormatList
        private const string strTagRenameFormat = "Format";
        /// <summary>
        /// Attribute names shared by the rename format reader and writer; the extension reader also
        /// matches its enable attribute through strxAttributeEnable.
        /// </summary>
        private const string strxAttributeEnable = "enable";
        private const string strxAttributeType = "type";
        private const string strxAttributeOrder = "order";
        // */Extension
        private string strReceivedDocumentGroupXPath = "";
        private string strReceivedDocumentUserXPath = "";
        private string strReceivedDocumentEmailXPath = "";
        private string strReceivedDocumentFTPXPath = "";
        private string strReceivedDocumentExtensionListXPath = "";
        private string strReceivedDocumentExtensionXPath = "";
        private const string strTagExtensionListName = "Extension";
        /// <summary>
        /// Same text as strxAttributeEnable, so the attribute the extension setter writes is the
        /// one the getter reads back.
        /// </summary>
        private const string strxAttributeExtensionListEnable = "enable";

        public string strReceivedDocumentGroup
        {
            get
            {
                return getValue(this.strReceivedDocumentGroupXPath);
            }
            set
            {
                setValue(this.strReceivedDocumentGroupXPath, value);
            }
        }
        public string strReceivedDocumentUser
        {
            get
            {
                return getValue(this.strReceivedDocumentUserXPath);
            }
            set
            {
                setValue(this.strReceivedDocumentUserXPath, value);
            }
        }
        public uint uiReceivedDocumentEmail
        {
            get
            {
                uint uiDefVal;
                // Text that uint.TryParse rejects, such as an empty string, "-1" or "abc", becomes
                // Int32.MaxValue, 2147483647; a stored "2147483647" reads back identically, so the
                // two cannot be told apart.
                if (!uint.TryParse(getValue(this.strReceivedDocumentEmailXPath), out uiDefVal))
                {
                    uiDefVal = System.Int32.MaxValue;
                }
                return uiDefVal;
            }
            set
            {
                // Writes the decimal form, e.g. 3 becomes "3", which the getter parses back
                // unchanged.
                setValue(this.strReceivedDocumentEmailXPath, value.ToString());
            }
        }
        public uint uiReceivedDocumentFTP
        {
            get
            {
                uint uiDefVal;
                // FTP is read and written like Email, with the same 2147483647 fallback.
                if (!uint.TryParse(getValue(this.strReceivedDocumentFTPXPath), out uiDefVal))
                {
                    uiDefVal = System.Int32.MaxValue;
                }
                return uiDefVal;
            }
            set
            {
                setValue(this.strReceivedDocumentFTPXPath, value.ToString());
            }
        }
        public System.Collections.ArrayList cntReceivedDocumentExtensionList
        {
            get
            {
                // Clearing the cached list means a list returned by an earlier get is emptied and
                // refilled here as well.
                this._cntReceivedDocumentExtensionList.Clear();
                XmlNodeList xnlNodel = this.getXmlNodes(this.strReceivedDocumentExtensionXPath);

                foreach (XmlNode xnNode in xnlNodel)
                {
                    CfgWfExtension cfgWfExtension = new CfgWfExtension();

                    // Always true for nodes the Extension XPath selects; a node that did not match
                    // would still be added as an empty CfgWfExtension.
                    if (String.Compare(xnNode.Name, strTagExtensionListName) == 0)
                    {
                        // The extension name is the element text and the enable flag comes from
                        // its enable attribute; other attributes are ignored, and an unparsable
                        // enable value becomes 2147483647.
                        cfgWfExtension.strName = xnNode.InnerText;
                        XmlAttributeCollection xacAttributeCol = xnNode.Attributes;
                        foreach (XmlAttribute xaAttribute in xacAttributeCol)
                        {
                            if (String.Compare(xaAttribute.Name, strxAttributeEnable) == 0)
                            {
                                uint uiDefVal;
                                if (!uint.TryParse(xaAttribute.Value, out uiDefVal))
                                {
                                    uiDefVal = System.Int32.MaxValue;
                                }
                                cfgWfExtension.uiEnable = uiDefVal;
                            }
                        }
                    }
                    _cntReceivedDocumentExtensionList.Add(cfgWfExtension);
                }
                return this._cntReceivedDocumentExtensionList;
            }
            set
            {
                // The assigned list becomes the cache, so the next get clears and refills the
                // caller's own list object.
                this._cntReceivedDocumentExtensionList = value;

                XmlElement xeExtension;
                XmlAttribute xaAttribute;
                XmlNode xnExtensionList = this.getXmlNode(this.strReceivedDocumentExtensionListXPath);
                // New elements must be created by the XmlDocument that owns the list node, or
                // AppendChild rejects them.
                XmlDocument xdoc = xnExtensionList.OwnerDocument;

                // <ExtensionList> 要素を一旦削除
                this.removeChild(ref xnExtensionList);
        
                // Each entry yields one Extension element, in list order, with its name as text
                // and an enable attribute; an empty list leaves no Extension children.
                foreach (CfgWfExtension cfgWfExtension in _cntReceivedDocumentExtensionList)
                {
                    xeExtension = xdoc.CreateElement(strTagExtensionListName);
                    xeExtension.InnerText = cfgWfExtension.strName;
                    xnExtensionList.AppendChild(xeExtension);

                    xaAttribute = xdoc.CreateAttribute(strxAttributeExtensionListEnable);
                    xaAttribute.InnerText = cfgWfExtension.uiEnable.ToString();
                    xeExtension.SetAttributeNode(xaAttribute);
                }

                // The rebuilt node is passed back to setXmlNode at the same path it was read from.
                this.setXmlNode(this.strReceivedDocumentExtensionListXPath, xnExtensionList);
            }
        }

        // Notification
        public uint uiNotification
        {
            get
            {
                uint uiDefVal;
                if (!uint.TryParse(getValue(strNotificationXPath), out uiDefVal))
                {
                    uiDefVal = System.Int32.MaxValue;
                }
                return uiDefVal;
            }
            set
            {
                setValue(strNotificationXPath, value.ToString());
            }
        }
        public string strNotificationGroup
        {
            get
            {
                // Group and user values are plain strings with no parsing or default, returned as
                // getValue yields them.
                return getValue(strNotificationGroupXPath);
            }
            set
            {
                setValue(strNotificationGroupXPath, value);
            }
        }
        public string strNotificationUser
        {
            get
            {
                return getValue(strNotificationUserXPath);
            }
            set
            {
                setValue(strNotificationUserXPath, value);
            }
        }
        public uint uiNotificationSound
        {
            get
            {
                uint uiDefVal;
                if (!uint.TryParse(getValue(strNotificationSoundXPath), out uiDefVal))
                {
                    uiDefVal = System.Int32.MaxValue;
                }
                return uiDefVal;
            }
            set
            {
                setValue(strNotificationSoundXPath, value.ToString());
            }
        }
        public string strNotificationSoundFile
        {
            get
            {
                return getValue(strNotificationSoundFileXPath);
            }
            set
            {
                setValue(strNotificationSoundFileXPath, value);
            }
        }
        public uint uiNotificationPopup
        {
            get
            {
                uint uiDefVal;
                if (!uint.TryParse(getValue(strNotificationPopupXPath), out uiDefVal))
                {
                    uiDefVal = System.Int32.MaxValue;
                }
                return uiDefVal;
            }
            set
            {
                setValue(strNotificationPopupXPath, value.ToString());
            }
        }
        public uint uiOverdueTranscription
        {
            get
            {
                uint uiDefVal;
                // The ChangeColor flag under OverdueTranscription is parsed like the other flags.
                if (!uint.TryParse(getValue(strOverdueTranscriptionXPath), out uiDefVal))
                {
                    uiDefVal = System.Int32.MaxValue;
                }
                return uiDefVal;
            }
            set
            {
                setValue(strOverdueTranscriptionXPath, value.ToString());
            }
        }
        public string strOverdueTranscriptionGroup
        {
            get
            {
                return getValue(strOverdueTranscriptionGroupXPath);
            }
            set
            {
                setValue(strOverdueTranscriptionGroupXPath, value);
            }
        }
        public string strOverdueTranscriptionUser
        {
            get
            {
                return getValue(strOverdueTranscriptionUserXPath);
            }
            set
            {
                setValue(strOverdueTranscriptionUserXPath, value);
            }
        }
        public uint uiOverdueTranscriptionHours
        {
            get
            {
                uint uiDefVal;
                // Hours is parsed like the flags, so an unparsable entry reads as 2147483647 hours
                // rather than failing.
                if (!uint.TryParse(getValue(strOverdueTranscriptionHoursXPath), out uiDefVal))
                {
                    uiDefVal = System.Int32.MaxValue;
                }
                return uiDefVal;
            }
            set
            {
                setValue(strOverdueTranscriptionHoursXPath, value.ToString());
            }
        }
        public uint uiRename
        {
            get
            {
                uint uiDefVal;
                if (!uint.TryParse(getValue(strRenameXPath), out uiDefVal))
                {
                    uiDefVal = System.Int32.MaxValue;
                }
                return uiDefVal;
            }
            set
            {
                setValue(strRenameXPath, value.ToString());
            }
        }
        public string strRenameGroup
        {
            get
            {
                return getValue(strRenameGroupXPath);
            }
            set
            {
                setValue(strRenameGroupXPath, value);
            }
        }
        public string strRenameUser
        {
            get
            {
                return getValue(strRenameUserXPath);
            }
            set
            {
                setValue(strRenameUserXPath, value);
            }
        }
        public System.Collections.ArrayList arrRenameFormat
        {
            get
            {
                // Same cache pattern as the extension list: results from an earlier call of this
                // getter are emptied here.
                this._arrRenameFormat.Clear();
                XmlNodeList xnlNodel = this.getXmlNodes(strRenameFormatXPath);

                foreach (XmlNode xnNode in xnlNodel)
                {
                    CfgWfRenameFormat cfgWfRenameFormat = new CfgWfRenameFormat();

                    // AttributeList取得
                    XmlAttributeCollection xacAttributeCol = xnNode.Attributes;
                    // Attributes are matched by name in document order. Any attribute that is
                    // neither enable nor type, not only order, is parsed into uiOrder, and when
                    // there are several such attributes the last one wins.
                    foreach (XmlAttribute xaAttribute in xacAttributeCol)
                    {
                        // enable属性値
                        if (String.Compare(xaAttribute.Name, strxAttributeEnable) == 0)
                        {
                            uint uiDefVal;
                            if (!uint.TryParse(xaAttribute.Value, out uiDefVal))
                            {
                                uiDefVal = System.Int32.MaxValue;
                            }
                            cfgWfRenameFormat.uiEnable = uiDefVal;
                        }
                            // type属性値
                        else if (String.Compare(xaAttribute.Name, strxAttributeType) == 0)
                        {
                            uint uiDefVal;
                            if (!uint.TryParse(xaAttribute.Value, out uiDefVal))
                            {
                                uiDefVal = System.Int32.MaxValue;
                            }
                            cfgWfRenameFormat.uiType = uiDefVal;
                        }
                            // order属性値
                        else
                        {
                            uint uiDefVal;
                            if (!uint.TryParse(xaAttribute.Value, out uiDefVal))
                            {
                                uiDefVal = System.Int32.MaxValue;
                            }
                            cfgWfRenameFormat.uiOrder = uiDefVal;
                        }
                    }
                    // Every Format node yields an entry; an attribute it lacks leaves that field
                    // at the uint default of 0.
                    _arrRenameFormat.Add(cfgWfRenameFormat);
                }
                return this._arrRenameFormat;
            }
            set
            {
                // Format要素を全て削除
                this._arrRenameFormat = value;

                XmlElement xeFormat;
                XmlAttribute xaEnable, xaType, xaOrder;
                XmlNode xnFormat = this.getXmlNode(strRenameFormatListXPath);
                XmlDocument xdoc = xnFormat.OwnerDocument;

                // The FormatList node is handed to removeChild by ref before the loop appends one
                // Format per entry, in list order.
                this.removeChild(ref xnFormat);
                foreach (CfgWfRenameFormat cfgWfRenameFormat in this._arrRenameFormat)
                {
                    // Format要素再生
                    xeFormat = xdoc.CreateElement(strTagRenameFormat);
                    xnFormat.AppendChild(xeFormat);
                    // Format要素作成
                    xaEnable = xdoc.CreateAttribute(strxAttributeEnable);
                    xaEnable.InnerText = cfgWfRenameFormat.uiEnable.ToString();
                    xeFormat.SetAttributeNode(xaEnable);
                    xaType = xdoc.CreateAttribute(strxAttributeType);
                    xaType.InnerText = cfgWfRenameFormat.uiType.ToString();
                    xeFormat.SetAttributeNode(xaType);
                    // order is written last; the fields are uints and cannot be null, so every
                    // Format gets all three attributes.
                    xaOrder = xdoc.CreateAttribute(strxAttributeOrder);
                    xaOrder.InnerText = cfgWfRenameFormat.uiOrder.ToString();
                    xeFormat.SetAttributeNode(xaOrder);
                }
                // As with the extension list, the refilled node goes back through setXmlNode at
                // the path it came from.
                this.setXmlNode(strRenameFormatListXPath, xnFormat);
            }
        }
        /// <summary>
        /// The separator is stored as a number, not a character, and unparsable text reads as
        /// 2147483647.
        /// </summary>
        public uint uiRenameFormatSeparator
        {
            get
            {
                uint uiDefVal;
                if (!uint.TryParse(getValue(strRenameFormatSeparatorXPath), out uiDefVal))
                {
                    uiDefVal = System.Int32.MaxValue;
                }
                return uiDefVal;
            }
            set
            {
                setValue(strRenameFormatSeparatorXPath, value.ToString());
            }
        }

        /// <summary>
        /// base(xmlDoc) runs first; the body then derives the received-item XPaths from the module
        /// type.
        /// </summary>
        public CfgWfReceive(XmlDocument xmlDoc, ModuleType emType) : base(xmlDoc)
        {
            this._emType = emType;

            // ModuleType
            string strNode = "";
            // typeDM selects ReceivedDocument and typeTM selects ReceivedDictation; e.g. typeTM
            // gives /Receive/ReceivedDictation/Email. Any other value leaves strNode empty, and
            // the paths become /Receive//Email and the like.
            if (this._emType == ModuleType.typeDM)
            {
                // Document Mode
                strNode = "ReceivedDocument";
            }
            else if (this._emType == ModuleType.typeTM)
            {
                // Transcription Mode
                strNode = "ReceivedDictation";
            }
            
            // ReceivedDocument/Extension
            this.strReceivedDocumentGroupXPath = strTagReceive + strNode + "/@group";
            this.strReceivedDocumentUserXPath = strTagReceive + strNode + "/@fixed";
            this.strReceivedDocumentEmailXPath = strTagReceive + strNode + "/Email";
            this.strReceivedDocumentFTPXPath = strTagReceive + strNode + "/FTP";
            this.strReceivedDocumentExtensionListXPath = strTagReceive + strNode + "/ExtensionList";
            this.strReceivedDocumentExtensionXPath = strTagReceive + strNode + "/ExtensionList/Extension";
        }

        /// <summary>
        /// 子クラスがオーバーライドするメソッド
        /// オーバーライド先ではこのXMLが管理可能な Item と XmlPath の対応
        /// Hashtable へのキーは項目側の名称
        /// </summary>
        override protected Hashtable GetApplyItems()
        {
            // Keys are this class's property names. arrRenameFormat and uiRenameFormatSeparator
            // both map to btnFormat, and the properties absent here, such as the @fixed user
            // values, Email and FTP, get no entry. Hashtable.Add throws on a repeated key, so each
            // property may appear only once.
            Hashtable htItemPath = new Hashtable();
            htItemPath.Add("cntReceivedDocumentExtensionList", "clstReceive@Lock");
            htItemPath.Add("strReceivedDocumentGroup", "chkReceiveDocumentLock");
            htItemPath.Add("uiNotification", "chkNotification");
            htItemPath.Add("uiNotificationSound", "chkSound");
            htItemPath.Add("strNotificationSoundFile", "btnNotification");
            htItemPath.Add("uiNotificationPopup", "chkPopup");
            htItemPath.Add("strNotificationGroup", "chkNotificationLock");
            htItemPath.Add("uiOverdueTranscription", "chkDictationChangeColor");
            htItemPath.Add("uiOverdueTranscriptionHours", "updwnHours");
            htItemPath.Add("strOverdueTranscriptionGroup", "chkOverdueTranscriptionLock");
            htItemPath.Add("uiRename", "chkRename");
            htItemPath.Add("arrRenameFormat", "btnFormat");
            htItemPath.Add("uiRenameFormatSeparator", "btnFormat");
            htItemPath.Add("strRenameGroup", "chkRenameLock");

            return htItemPath;
        }
        /// <summary>
        /// 継承先のクラスでオーバーライドするメソッド
        /// 特殊な儀式を行いたい場合のみ、使用します。
        /// 
        /// とんでくるのは、自分自身のXMLDocumentと、なんの関連もないXMLDocumentなので、
        /// masterKeyを使って、かたっぱしからチェックすることになります。
        /// </summary>
        override public bool ApplyMerge(CfgElementBase oSrc, Hashtable masterKey)
        {
            //Extensionマージリストに登録
            //ReceivedDocument / ReceivedDictation
            OptionMergeList.ExecList("clstReceive", this, oSrc, masterKey);
            // oSrc must be a CfgWfReceive; otherwise the as-cast yields null and the next line
            // throws a NullReferenceException.
            CfgWfReceive cfgSrc = oSrc as CfgWfReceive;

            // Each getter call rebuilds the list from its own object's XML, and the Add below
            // changes cfgSrc's cached list directly.
            ArrayList cntThisReceivedDocumentExtensionList = this.cntReceivedDocumentExtensionList;
            ArrayList cntSrcReceivedDocumentExtensionList = cfgSrc.cntReceivedDocumentExtensionList;

            // Only when this side lists more extensions are its missing ones appended to the
            // source, matched case-insensitively by name. E.g. this side [wav, MP3, dss] against
            // source [mp3]: 3 > 1 and MP3 matches mp3, so wav and dss are added, giving [mp3, wav,
            // dss]. This side [wav] against source [mp3] adds nothing.
            if ( cntThisReceivedDocumentExtensionList.Count > cntSrcReceivedDocumentExtensionList.Count )
            {
                // ロックする拡張子の数が大きいとき
                foreach(CfgWfExtension cfgExtension in cntThisReceivedDocumentExtensionList)
                {
                    bool blInFlg = false;
                    foreach(CfgWfExtension cfgSrcExtension in cntSrcReceivedDocumentExtensionList)
                    {
                        if ( String.Compare(cfgExtension.strName, cfgSrcExtension.strName, true) == 0)
                        {
                            blInFlg = true;
                            break;
                        }
                    }
                    // The appended CfgWfExtension objects are the same instances held in this
                    // side's list, enable value included.
                    if (!blInFlg)
                    {
                        // オプションファイルの拡張子リストを追加
                        cntSrcReceivedDocumentExtensionList.Add(cfgExtension);
                    }
                }
            }
            // This runs in every case, so the source's Extension elements are rewritten from its
            // list even when nothing was added.
            cfgSrc.cntReceivedDocumentExtensionList = cntSrcReceivedDocumentExtensionList;

            // The extension merge finishes before base.ApplyMerge, whose result is returned.
            return base.ApplyMerge(oSrc, masterKey);
        }
    }
}

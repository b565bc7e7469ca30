/*
 * Maps the Routing/AuthorRule section of an option XML document to and from objects. Six string
 * properties read and write the group and fixed attributes of the Modify, Add and Remove elements.
 * cntAuthorRuleList turns each Rule under RuleList into a CfgWfAuthorRuleDetail, walking every
 * child by element name, with GetMailAddrInfoList and GetFTPInfoList parsing the mail and FTP
 * receiver lists. Writing clears RuleList and rebuilds one Rule element per detail in a fixed
 * child order, using CreateInfoXmlElement and CreateInfoListXmlElement to emit MailAddressInfo and
 * FTPInfo elements. Getter and setter share the _cntAuthorRuleList field, which every read clears
 * and refills.
 */
using System;
using System.Xml;
using System.Collections;

namespace OptionManagement
{
    /// <summary>
    /// output option xml 're 문서配信ルートリスト'를 지원하는 클래스
    /// </summary>
    public class CfgWfAuthorRule : XmlData
    {
        #region define定数
        /// <summary>再'文書配信ルート'XML文字列</summary>
        private const string strAuthorRuleListXPath = "/Routing/AuthorRule/RuleList";
        /// <summary>'文書配信ルート'XML文字列</summary>
        private const string strAuthorRuleXPath = "/Routing/AuthorRule/RuleList/Rule";

        /// <summary>'再文書配信変更'XML文字列</summary>
        private const string strAuthorRuleModifyGroupXPath = "/Routing/AuthorRule/Modify/@group";
        /// <summary>'個'再文書配信変更'XML文字列</summary>
        private const string strAuthorRuleModifyUserXPath = "/Routing/AuthorRule/Modify/@fixed";

        /// <summary>再'文書配信追加'XML文字列</summary>
        private const string strAuthorRuleAddGroupXPath = "/Routing/AuthorRule/Add/@group";
        /// <summary>'再文書配信追加'XML文字列</summary>
        private const string strAuthorRuleAddUserXPath = "/Routing/AuthorRule/Add/@fixed";

        /// <summary>'再文書配信削除'XML文字列</summary>
        private const string strAuthorRuleRemoveGroupXPath = "/Routing/AuthorRule/Remove/@group";
        /// <summary>'再文書配信削除'XML文字列</summary>
        private const string strAuthorRuleRemoveUserXPath = "/Routing/AuthorRule/Remove/@fixed";

        /// <summary>再'文書配信ルート'ノード名</summary>
        private const string strTagRule = "Rule";
        /// <summary>'送信タイプ'ノード名</summary>
        private const string strTagSenderType = "SenderType";
        /// <summary>'送信代理者'ノード名</summary>
        private const string strTagSender = "Sender";
        /// <summary>'受信者リスト'ノード名</summary>
        private const string strTagReceiverList = "ReceiverList";
        /// <summary>'配信フォルダ'ノード名</summary>
        private const string strTagDestinationFolder = "DestinationFolder";
        /// <summary>'自動配信'ノード名</summary>
        private const string strTagAutomatic = "Automatic";
        /// <summary>'テンプレート'ノード名</summary>
        private const string strTagTemplate = "Template"; 
        /// <summary>'配信先'ノード名</summary>
        private const string strTagSendDestination = "SendDestination";
        /// <summary>'配信方法'ノード名</summary>
        private const string strTagSendType = "SendType";
        /// <summary>'受信者'ノード名</summary>
        private const string strTagReceiver = "Receiver";

        /// <summary>'反映名'属性名</summary>
        private const string strAtrName = "name";
        /// <summary>'メールアドレス'属性名</summary>
        private const string strAtrEmailAddress = "emailAddress";
        /// <summary>'報告書ID'属性名</summary>
        private const string strAtrNotesID = "notesId";
        /// <summary>'報告書アドレス帳'属性名</summary>
        private const string strAtrNotesAddress = "notesAddressBook";
        /// <summary>'アドレス種類'属性名</summary>
        private const string strAtrAddressType = "addressType";
        /// <summary>'メールユーザプロファイル'属性名</summary>
        private const string strAtrProfile = "profile";
        /// <summary>'送信ユーザプロファイル'属性名</summary>
        private const string strAtrProfileType = "profileType";
        #endregion define定数

        #region define定数
        /// <summary>'メール送信先情報'要素名</summary>
        private const string STR_TAG_MAIL_RECV = "MailReceiver";
        /// <summary>'To'要素名</summary>
        private const string STR_TAG_TOLIST = "ToList";
        /// <summary>'Cc'要素名</summary>
        private const string STR_TAG_CCLIST = "CcList";
        /// <summary>'Bcc'要素名</summary>
        private const string STR_TAG_BCCLIST = "BccList";
        /// <summary>'件名'要素名</summary>
        private const string STR_TAG_SUB = "Subject";
        /// <summary>'本文'要素名</summary>
        private const string STR_TAG_BODY = "Body";
        /// <summary>'FTP送信先情報'要素名</summary>
        private const string STR_TAG_FTP_RECV = "FTPReceiver";
        /// <summary>'FTPリスト'要素名</summary>
        private const string STR_TAG_FTP_LIST = "FTPList";

        /// <summary>'メールアドレス情報'要素名</summary>
        private const string STR_TAG_MAIL_INFO = "MailAddressInfo";
        /// <summary>'FTP接続要素'要素名</summary>
        private const string STR_TAG_FTP_INFO = "FTPInfo";

        /// <summary>'Entry ID'属性名</summary>
        private const string STR_ATR_ENTRY_ID = "entryId";
        /// <summary>'タイプ'属性名</summary>
        private const string STR_ATR_TYPE = "type";
        /// <summary>'アドレス'属性名</summary>
        private const string STR_ATR_ADDR = "address";
        #endregion define定数

        /// <summary>'送信者'列挙child.SENDER_TYPE_MAILの値</summary>
        private const uint SNDR_TYPE_MAIL = 1;
        /// <summary>'送信者'列挙child.SENDER_TYPE_FTPの値</summary>
        private const uint SNDR_TYPE_FTP = 2;

        #region プロパティ
        /// <summary>'再文書配信変更'XML文字列を取得/設定する</summary>
        public string strAuthorRuleModifyGroup
        {
            // Each of the six string properties goes straight to the document through the base
            // getValue and setValue with its own XPath, so nothing is cached here, unlike the rule
            // list below; the group and fixed variants differ only in which attribute of Modify,
            // Add or Remove they address.
            get
            {
                return this.getValue(strAuthorRuleModifyGroupXPath);
            }
            set
            {
                this.setValue(strAuthorRuleModifyGroupXPath, value);
            }
        }

        /// <summary>'個'再文書配信変更'XML文字列を取得/設定する</summary>
        public string strAuthorRuleModifyUser
        {
            get
            {
                return this.getValue(strAuthorRuleModifyUserXPath);
            }
            set
            {
                this.setValue(strAuthorRuleModifyUserXPath, value);
            }
        }

        /// <summary>'再文書配信追加'XML文字列を取得/設定する</summary>
        public string strAuthorRuleAddGroup
        {
            get
            {
                return this.getValue(strAuthorRuleAddGroupXPath);
            }
            set
            {
                this.setValue(strAuthorRuleAddGroupXPath, value);
            }
        }

        /// <summary>'個再文書配信追加'XML文字列を取得/設定する</summary>
        public string strAuthorRuleAddUser
        {
            get
            {
                return this.getValue(strAuthorRuleAddUserXPath);
            }
            set
            {
                this.setValue(strAuthorRuleAddUserXPath, value);
            }
        }

        /// <summary>'再文書配信削除'XML文字列を取得/設定する</summary>
        public string strAuthorRuleRemoveGroup
        {
            // The Remove pair works like the Modify and Add pairs: group and fixed are two
            // attributes of the same Remove element, read and written independently.
            get
            {
                return this.getValue(strAuthorRuleRemoveGroupXPath);
            }
            set
            {
                this.setValue(strAuthorRuleRemoveGroupXPath, value);
            }
        }

        /// <summary>'個再文書配信削除'XML文字列を取得/設定する</summary>
        public string strAuthorRuleRemoveUser
        {
            get
            {
                return this.getValue(strAuthorRuleRemoveUserXPath);
            }
            set
            {
                this.setValue(strAuthorRuleRemoveUserXPath, value);
            }
        }

        /// <summary>'再文書配信ルート'XML文字列を取得/設定する</summary>
        public ArrayList cntAuthorRuleList
        {
            // Every read rebuilds the list from the XML and returns the shared _cntAuthorRuleList
            // field, not a copy, so a list returned by an earlier read is emptied and refilled by
            // the next one.
            get
            {
                this._cntAuthorRuleList.Clear();

                // uProfile is shared by the MailAddressInfo and FTPInfo branches of all rules, but
                // each branch overwrites it through TryParse before any use, so no value carries
                // over from one rule to the next.
                uint uProfile = (uint)0;

                // One CfgWfAuthorRuleDetail is added per Rule element even when the Rule has no
                // recognized children, so such a Rule still appears in the list holding only the
                // detail's defaults.
                XmlNodeList xmlnodesAuthor = getXmlNodes(strAuthorRuleXPath);
                foreach (XmlNode oxn in xmlnodesAuthor)
                {
                    CfgWfAuthorRuleDetail clsDetail = new CfgWfAuthorRuleDetail();

                    XmlNodeList Xnodes = oxn.ChildNodes;
                    
                    // Children are matched by exact, case-sensitive element name, so their order
                    // inside a Rule does not matter; unrecognized names, text and comment nodes
                    // are passed over, and when a name repeats, the later element overwrites what
                    // the earlier one set.
                    foreach(XmlNode nodeChild in Xnodes) 
                    {
                        if (string.Compare(nodeChild.Name, strTagSenderType) == 0) 
                        {
                            uint uiTemp;
                            // A SenderType that is not an unsigned integer becomes Int32.MaxValue,
                            // 2147483647, which matches neither SNDR_TYPE_MAIL nor SNDR_TYPE_FTP
                            // when the rule is written back; for example the text "mail", "-1" or
                            // an empty element all yield 2147483647.
                            if (!uint.TryParse(nodeChild.InnerText, out uiTemp))
                            {
                                uiTemp = System.Int32.MaxValue;
                            }

                            clsDetail.uiSenderType = uiTemp;
                        }
                        else if (string.Compare(nodeChild.Name, strTagSender) == 0) 
                        {
                            // String attributes are copied only when present, so absent ones leave
                            // the CfgWfAuthorRuleSender defaults in place.
                            CfgWfAuthorRuleSender clsSender = new CfgWfAuthorRuleSender();

                            // 反映名
                            XmlAttribute atrName = nodeChild.Attributes[strAtrName];
                            if (atrName != null) 
                            {
                                clsSender.strName = atrName.Value;
                            }

                            // メールアドレス
                            atrName = nodeChild.Attributes[strAtrEmailAddress];
                            if (atrName != null) 
                            {
                                clsSender.strEmailAddress = atrName.Value;
                            }

                            // 報告書アドレス
                            atrName = nodeChild.Attributes[strAtrNotesAddress];
                            if (atrName != null) 
                            {
                                clsSender.strNotseAddressBook = atrName.Value;
                            }

                            // For the four numeric attributes, a value that fails to parse runs
                            // continue, which jumps to the next child of the Rule: the remaining
                            // attributes are not read and clsDetail.clsSender is never assigned,
                            // so notesId="x" leaves the detail with whatever sender it held
                            // before, even though name and emailAddress were already copied.
                            atrName = nodeChild.Attributes[strAtrNotesID];
                            if (atrName != null) 
                            {
                                uint uiTemp;
                                if (!uint.TryParse(atrName.Value, out uiTemp))
                                {
                                    continue;
                                }

                                clsSender.uiNotseID = uiTemp;
                            }

                            atrName = nodeChild.Attributes[strAtrAddressType];
                            if (atrName != null) 
                            {
                                uint uiTemp;
                                if (!uint.TryParse(atrName.Value, out uiTemp))
                                {
                                    continue;
                                }

                                clsSender.uiAddressType = uiTemp;
                            }

                            atrName = nodeChild.Attributes[strAtrProfile];
                            if (atrName != null) 
                            {
                                uint uiTemp;
                                if (!uint.TryParse(atrName.Value, out uiTemp))
                                {
                                    continue;
                                }

                                clsSender.uiProfile = uiTemp;
                            }

                            atrName = nodeChild.Attributes[strAtrProfileType];
                            if (atrName != null) 
                            {
                                uint uiTemp;
                                if (!uint.TryParse(atrName.Value, out uiTemp))
                                {
                                    continue;
                                }

                                clsSender.uiProfileType = uiTemp;
                            }

                            // Reached only when every numeric attribute that is present parsed;
                            // only then does the rule get this sender object.
                            clsDetail.clsSender = clsSender;

                        }
                        else if (string.Compare(nodeChild.Name, STR_TAG_MAIL_INFO) == 0) 
                        {
                            // Unlike Sender, MailAddressInfo keeps every attribute except profile
                            // as a string, and a bad value never causes the element to be dropped.
                            CfgWfMailAddressInfo clsMailAddresInfo = new CfgWfMailAddressInfo();
                            // 反映名
                            XmlAttribute atrName = nodeChild.Attributes[strAtrName];
                            if (atrName != null) 
                            {
                                clsMailAddresInfo.strName = atrName.Value;
                            }

                            // メールアドレス
                            atrName = nodeChild.Attributes[strAtrEmailAddress];
                            if (atrName != null) 
                            {
                                clsMailAddresInfo.strEmailAddress = atrName.Value;
                            }

                            atrName = nodeChild.Attributes[STR_ATR_ENTRY_ID];
                            if (atrName != null) 
                            {
                                clsMailAddresInfo.strEntryId = atrName.Value;
                            }

                            atrName = nodeChild.Attributes[strAtrNotesID];
                            if (atrName != null) 
                            {
                                clsMailAddresInfo.strNotesId = atrName.Value;
                            }

                            atrName = nodeChild.Attributes[strAtrNotesAddress];
                            if (atrName != null) 
                            {
                                clsMailAddresInfo.strNotesAddressBook = atrName.Value;
                            }

                            atrName = nodeChild.Attributes[STR_ATR_TYPE];
                            if (atrName != null) 
                            {
                                clsMailAddresInfo.strType = atrName.Value;
                            }

                            atrName = nodeChild.Attributes[strAtrProfile];
                            if (atrName != null) 
                            {
                                // TryParse sets uProfile to 0 when it fails and the result is
                                // assigned regardless, so profile="abc" stores 0 rather than
                                // leaving the default.
                                uint.TryParse(atrName.Value, out uProfile);
                                clsMailAddresInfo.uiProfile = uProfile;
                            }

                            clsDetail.clsMailSender = clsMailAddresInfo;

                        }
                        else if (string.Compare(nodeChild.Name, STR_TAG_FTP_INFO) == 0) 
                        {
                            CfgWfFTPInfo clsFTPSenderInfo = new CfgWfFTPInfo();

                            // 名前
                            XmlAttribute atrName = nodeChild.Attributes[strAtrName];
                            if (atrName != null) 
                            {
                                clsFTPSenderInfo.strName = atrName.Value;
                            }

                            // アドレス
                            atrName = nodeChild.Attributes[STR_ATR_ADDR];
                            if (atrName != null) 
                            {
                                clsFTPSenderInfo.strAddress = atrName.Value;
                            }

                            atrName = nodeChild.Attributes[strAtrProfile];
                            if (atrName != null) 
                            {
                                // Here the profile is stored only when it parses; on failure
                                // uiProfile keeps the CfgWfFTPInfo default, which differs from the
                                // MailAddressInfo branch above.
                                if (uint.TryParse(atrName.Value, out uProfile))
                                {
                                    clsFTPSenderInfo.uiProfile = uProfile;
                                }
                            }

                            clsDetail.clsFTPSender = clsFTPSenderInfo;
                            
                        }
                        else if (string.Compare(nodeChild.Name, strTagDestinationFolder) == 0)
                        {
                            // DestinationFolder, Template and Receiver are copied verbatim through
                            // InnerText, including any whitespace inside the element.
                            clsDetail.strDestinationFolder = nodeChild.InnerText;
                        }
			            else if (string.Compare(nodeChild.Name, strTagAutomatic) == 0)
                        {
                            uint uiTemp;
                            // Automatic, SendDestination and SendType use the same fallback as
                            // SenderType: empty, negative or non-numeric text becomes 2147483647,
                            // and that number is what the setter later writes out.
                            if (!uint.TryParse(nodeChild.InnerText, out uiTemp))
                            {
                                uiTemp = System.Int32.MaxValue;
                            }

                            clsDetail.uiAutomatic = uiTemp;
			            }
                        else if (string.Compare(nodeChild.Name, strTagTemplate) == 0)
                        {
                            clsDetail.strTemplate = nodeChild.InnerText;
			            }
                        else if (string.Compare(nodeChild.Name, strTagSendDestination) == 0)
                        {
                            uint uiTemp;
                            if (!uint.TryParse(nodeChild.InnerText, out uiTemp))
                            {
                                uiTemp = System.Int32.MaxValue;
                            }
                            clsDetail.uiSendDestination = uiTemp;
			            }
                        else if (string.Compare(nodeChild.Name, strTagSendType) == 0)
                        {
                            uint uiTemp;
                            if (!uint.TryParse(nodeChild.InnerText, out uiTemp))
                            {
                                uiTemp = System.Int32.MaxValue;
                            }
                            clsDetail.uiSendType = uiTemp;
			            }
                        else if (string.Compare(nodeChild.Name, strTagReceiver) == 0)
                        {
                            clsDetail.strReceiver = nodeChild.InnerText;
			            }
                        else if (string.Compare(nodeChild.Name, strTagReceiverList) == 0)
                        {
                            // ReceiverList is parsed into a fresh list of CfgWfAuthorRuleSender;
                            // only children named Sender are taken, and any other element inside
                            // it is ignored.
                            XmlNodeList XnodesList = nodeChild.ChildNodes;
                            ArrayList arrListReceiver = new ArrayList();

                            foreach(XmlNode nodeChildFTP in XnodesList) 
                            {
                                if (string.Compare(nodeChildFTP.Name, strTagSender) == 0) 
                                {
                                    CfgWfAuthorRuleSender clsSender = new CfgWfAuthorRuleSender();

                                    // 反映名
                                    XmlAttribute atrName = nodeChildFTP.Attributes[strAtrName];
                                    if (atrName != null) 
                                    {
                                        clsSender.strName = atrName.Value;
                                    }

                                    // メールアドレス
                                    atrName = nodeChildFTP.Attributes[strAtrEmailAddress];
                                    if (atrName != null) 
                                    {
                                        clsSender.strEmailAddress = atrName.Value;
                                    }

                                    // 報告書アドレス
                                    atrName = nodeChildFTP.Attributes[strAtrNotesAddress];
                                    if (atrName != null) 
                                    {
                                        clsSender.strNotseAddressBook = atrName.Value;
                                    }

                                    atrName = nodeChildFTP.Attributes[strAtrNotesID];
                                    if (atrName != null) 
                                    {
                                        uint uiTemp;
                                        // Here continue moves on to the next child of
                                        // ReceiverList, so a receiver whose notesId, addressType,
                                        // profile or profileType fails to parse is left out of
                                        // arrReceiver while the others are kept; two Senders where
                                        // the first has addressType="x" give a list of one.
                                        if (!uint.TryParse(atrName.Value, out uiTemp))
                                        {
                                            continue;
                                        }

                                        clsSender.uiNotseID = uiTemp;
                                    }

                                    atrName = nodeChildFTP.Attributes[strAtrAddressType];
                                    if (atrName != null) 
                                    {
                                        uint uiTemp;
                                        if (!uint.TryParse(atrName.Value, out uiTemp))
                                        {
                                            continue;
                                        }

                                        clsSender.uiAddressType = uiTemp;
                                    }

                                    atrName = nodeChildFTP.Attributes[strAtrProfile];
                                    if (atrName != null) 
                                    {
                                        uint uiTemp;
                                        if (!uint.TryParse(atrName.Value, out uiTemp))
                                        {
                                            continue;
                                        }

                                        clsSender.uiProfile = uiTemp;
                                    }
                                    atrName = nodeChildFTP.Attributes[strAtrProfileType];
                                    if (atrName != null) 
                                    {
                                        uint uiTemp;
                                        if (!uint.TryParse(atrName.Value, out uiTemp))
                                        {
                                            continue;
                                        }

                                        clsSender.uiProfileType = uiTemp;
                                    }

                                    arrListReceiver.Add(clsSender);
                                }
                            }
                            // The list is assigned even when empty, so an empty ReceiverList
                            // element gives an empty arrReceiver rather than the detail default.
                            clsDetail.arrReceiver = arrListReceiver;
                            
                        } 
                        else if (string.Compare(nodeChild.Name, STR_TAG_MAIL_RECV) == 0)
                        {
                            // To, Cc and Bcc start as empty lists and Subject and Body as empty
                            // strings, so a MailReceiver missing any of those children still sets
                            // all five fields of the detail.
                            ArrayList recvMailAddresPersonalInfoList = new ArrayList();
                            ArrayList ccMailAddresPersonalInfoList = new ArrayList();
                            ArrayList bccMailAddresPersonalInfoList = new ArrayList();

                            string sSubject = String.Empty;
                            string sBody = String.Empty;

                            XmlNodeList XnodesMail = nodeChild.ChildNodes;

                            foreach(XmlNode nodeChild2 in XnodesMail) 
                            {
                                if (string.Compare(nodeChild2.Name, STR_TAG_TOLIST) == 0)
                                {
                                    // GetMailAddrInfoList takes every element child of ToList as
                                    // an address entry, whatever its name; if ToList occurs twice,
                                    // the second replaces the first.
                                    recvMailAddresPersonalInfoList = GetMailAddrInfoList(nodeChild2.ChildNodes);
                                }
                                else if (string.Compare(nodeChild2.Name, STR_TAG_CCLIST) == 0)
                                {
                                    ccMailAddresPersonalInfoList = GetMailAddrInfoList(nodeChild2.ChildNodes);
                                }
                                else if (string.Compare(nodeChild2.Name, STR_TAG_BCCLIST) == 0)
                                {
                                    bccMailAddresPersonalInfoList = GetMailAddrInfoList(nodeChild2.ChildNodes);
                                }
                                else if (string.Compare(nodeChild2.Name, STR_TAG_SUB) == 0)
                                {
                                    sSubject = nodeChild2.InnerText;
                                }
                                else if (string.Compare(nodeChild2.Name, STR_TAG_BODY) == 0)
                                {
                                    sBody = nodeChild2.InnerText;
                                }
                            }

                            clsDetail.arrMailToReceiver = recvMailAddresPersonalInfoList;
                            clsDetail.arrMailCcReceiver = ccMailAddresPersonalInfoList;
                            clsDetail.arrMailBccReceiver = bccMailAddresPersonalInfoList;
                            clsDetail.strSubject = sSubject;
                            clsDetail.strBody = sBody;
                        }
                        else if (string.Compare(nodeChild.Name, STR_TAG_FTP_RECV) == 0)
                        {
                            // Only FTPList children of FTPReceiver are read: with no FTPList the
                            // detail gets an empty list, and with several FTPList elements the
                            // last one wins.
                            ArrayList ftpRecverList = new ArrayList();
                           
                            XmlNodeList XnodesFTP = nodeChild.ChildNodes;

                            foreach(XmlNode nodeChild2 in XnodesFTP) 
                            {
                                if (string.Compare(nodeChild2.Name, STR_TAG_FTP_LIST) == 0)
                                {
                                    ftpRecverList = GetFTPInfoList(nodeChild2.ChildNodes);
                                }
                            }

                            clsDetail.arrFTPReceiver = ftpRecverList;
                        }
                    }
                    _cntAuthorRuleList.Add(clsDetail);
                }
                return this._cntAuthorRuleList;
            }
            set
            {
                // A null list is rejected before anything is touched, so both the XML and the
                // cached list stay as they were.
                if (value == null)
                {
                    throw new ArgumentNullException("exception:ArgumentNullException");
                }

                // After this assignment the caller's ArrayList is the cache, so the next get
                // clears that same object and refills it from the XML written here, replacing the
                // caller's entries with new detail objects.
                _cntAuthorRuleList = value;

                // Root要素の取得
                XmlNode oxnParRoot = getXmlNode(strAuthorRuleListXPath);
                // The RuleList node must already exist, because its OwnerDocument is read without
                // a null check; every new element is created from that document so that it can be
                // appended under this root.
                XmlDocument oxdOptionDoc = oxnParRoot.OwnerDocument;
                
                //'文書配信ルート'XML文字列を一度削除する
                removeChild(ref oxnParRoot);

                // Every entry must be a CfgWfAuthorRuleDetail because the foreach casts each one,
                // and within it clsSender, arrReceiver, the three mail lists and arrFTPReceiver
                // are dereferenced without checks, so they must be non-null.
                foreach (CfgWfAuthorRuleDetail clsDetail in _cntAuthorRuleList)
                {
                    // 再文書配信ルート要素の作成
                    XmlElement xelconnection = null;
                    // Children of each Rule are written in a fixed order: SenderType, Sender,
                    // MailAddressInfo, FTPInfo, DestinationFolder, Automatic, Template,
                    // SendDestination, SendType, Receiver, ReceiverList, MailReceiver,
                    // FTPReceiver; the getter matches by name and does not depend on this order.
                    xelconnection = oxdOptionDoc.CreateElement(strTagRule);
                    // 再文書配信ルート要素を追加
                    oxnParRoot.AppendChild(xelconnection);

                    // 送信タイプ要素の作成
                    XmlElement xelSenderType = null;
                    xelSenderType = oxdOptionDoc.CreateElement(strTagSenderType);
                    xelSenderType.InnerText = clsDetail.uiSenderType.ToString();
                    xelconnection.AppendChild(xelSenderType);

                    // 送信代理者要素の作成
                    XmlElement xelSender = null;
                    xelSender = oxdOptionDoc.CreateElement(strTagSender);

                    // Every Sender is written with all seven attributes, the numeric ones as
                    // decimal text, so fields that were absent on read come back as explicit
                    // default values.
                    xelSender.SetAttribute(strAtrName, clsDetail.clsSender.strName);
                    xelSender.SetAttribute(strAtrEmailAddress, clsDetail.clsSender.strEmailAddress);
                    xelSender.SetAttribute(strAtrNotesID, clsDetail.clsSender.uiNotseID.ToString());
                    xelSender.SetAttribute(strAtrNotesAddress, clsDetail.clsSender.strNotseAddressBook);
                    xelSender.SetAttribute(strAtrAddressType, clsDetail.clsSender.uiAddressType.ToString());
                    xelSender.SetAttribute(strAtrProfile, clsDetail.clsSender.uiProfile.ToString());
                    xelSender.SetAttribute(strAtrProfileType, clsDetail.clsSender.uiProfileType.ToString());
                    xelconnection.AppendChild(xelSender);

                    // メール送信情報要素の作成
                    bool bV_M = false;
                    bool bV_F = false;
                    
                    // Only the info object that matches the sender type gets its real values. With
                    // SenderType 1, MailAddressInfo is filled and FTPInfo is written with empty
                    // name and address and profile 0; with 2 it is the reverse; any other value,
                    // such as 2147483647 from a bad read, blanks both.
                    if (clsDetail.uiSenderType == SNDR_TYPE_MAIL)
                    {
                        bV_M = true;
                    }

                    if (clsDetail.uiSenderType == SNDR_TYPE_FTP)
                    {
                        bV_F = true;
                    }

                    // CreateInfoXmlElement returns null when clsMailSender is null or not a
                    // CfgWfMailAddressInfo, and then no MailAddressInfo element is written for
                    // this rule; FTPInfo below follows the same rule.
                    XmlElement XmlmaddInfo = CreateInfoXmlElement(oxdOptionDoc, clsDetail.clsMailSender, bV_M);
                    if (XmlmaddInfo != null)
                    {
                        xelconnection.AppendChild(XmlmaddInfo);
                    }

                    // FTP要素の作成
                    XmlElement XmlftpInfo = CreateInfoXmlElement(oxdOptionDoc, clsDetail.clsFTPSender, bV_F);
                    if (XmlftpInfo != null)
                    {
                        xelconnection.AppendChild(XmlftpInfo);
                    }

                    // 配信フォルダ要素の作成
                    XmlElement xeldestinationFolder = null;
                    xeldestinationFolder = oxdOptionDoc.CreateElement(strTagDestinationFolder);
                    xeldestinationFolder.InnerText = clsDetail.strDestinationFolder;
                    xelconnection.AppendChild(xeldestinationFolder);

                    // 自動配信要素の作成
                    XmlElement xelAutomatic = null;
                    xelAutomatic = oxdOptionDoc.CreateElement(strTagAutomatic);
                    xelAutomatic.InnerText = clsDetail.uiAutomatic.ToString();
                    xelconnection.AppendChild(xelAutomatic);

                    // テンプレート要素の作成
                    XmlElement xelTemplate = null;
                    xelTemplate = oxdOptionDoc.CreateElement(strTagTemplate);
                    xelTemplate.InnerText = clsDetail.strTemplate;
                    xelconnection.AppendChild(xelTemplate);

                    // 配信先要素の作成
                    XmlElement xelSendDest = null;
                    xelSendDest = oxdOptionDoc.CreateElement(strTagSendDestination);
                    xelSendDest.InnerText = clsDetail.uiSendDestination.ToString();
                    xelconnection.AppendChild(xelSendDest);

                    // 配信方法要素の作成
                    XmlElement xelSendType = null;
                    xelSendType = oxdOptionDoc.CreateElement(strTagSendType);
                    xelSendType.InnerText = clsDetail.uiSendType.ToString();
                    xelconnection.AppendChild(xelSendType);

                    // 受信者要素の作成
                    XmlElement xelReceiver = null;
                    xelReceiver = oxdOptionDoc.CreateElement(strTagReceiver);
                    xelReceiver.InnerText = clsDetail.strReceiver;
                    xelconnection.AppendChild(xelReceiver);

                    // 受信者リスト要素の作成
                    XmlElement xelReceiverList = null;
                    xelReceiverList = oxdOptionDoc.CreateElement(strTagReceiverList);
                    xelconnection.AppendChild(xelReceiverList);

                    // 受信者リスト要素の作成
                    ArrayList arrListReceiver = clsDetail.arrReceiver;
                    // Receivers are written with the same seven attributes as the Sender above,
                    // and any entry that is not a CfgWfAuthorRuleSender fails the foreach cast.
                    foreach(CfgWfAuthorRuleSender clsAuthorSender in arrListReceiver)
                    {
                        // 送信代理者要素の作成
                        XmlElement xelReceiverSender = null;
                        xelReceiverSender = oxdOptionDoc.CreateElement(strTagSender);

                        xelReceiverSender.SetAttribute(strAtrName, clsAuthorSender.strName);
                        xelReceiverSender.SetAttribute(strAtrEmailAddress, clsAuthorSender.strEmailAddress);
                        xelReceiverSender.SetAttribute(strAtrNotesID, clsAuthorSender.uiNotseID.ToString());
                        xelReceiverSender.SetAttribute(strAtrNotesAddress, clsAuthorSender.strNotseAddressBook);
                        xelReceiverSender.SetAttribute(strAtrAddressType, clsAuthorSender.uiAddressType.ToString());
                        xelReceiverSender.SetAttribute(strAtrProfile, clsAuthorSender.uiProfile.ToString());
                        xelReceiverSender.SetAttribute(strAtrProfileType, clsAuthorSender.uiProfileType.ToString());

                        xelReceiverList.AppendChild(xelReceiverSender);
                    }

                    // メール送信先情報要素の作成
                    XmlElement xelMailReceiver = null;
                    xelMailReceiver = oxdOptionDoc.CreateElement(STR_TAG_MAIL_RECV);

                    // removeChild is applied to the node that AppendChild returned, which is the
                    // new, still empty MailReceiver element, before ToList, CcList, BccList,
                    // Subject and Body are added to it.
                    XmlNode xnMailRecverList = xelconnection.AppendChild(xelMailReceiver);
                    removeChild(ref xnMailRecverList);

                    XmlElement xelMailToRecverList = null;
                    xelMailToRecverList = oxdOptionDoc.CreateElement(STR_TAG_TOLIST);
                    xelMailReceiver.AppendChild(xelMailToRecverList);
                    // Each of ToList, CcList and BccList is appended before it is filled, and its
                    // entries are written with their own values because CreateInfoListXmlElement
                    // always passes true.
                    CreateInfoListXmlElement(oxdOptionDoc, clsDetail.arrMailToReceiver, xelMailToRecverList);

                    XmlElement xelMailCcRecverList = null;
                    xelMailCcRecverList = oxdOptionDoc.CreateElement(STR_TAG_CCLIST);
                    xelMailReceiver.AppendChild(xelMailCcRecverList);
                    CreateInfoListXmlElement(oxdOptionDoc, clsDetail.arrMailCcReceiver, xelMailCcRecverList);

                    XmlElement xelMailBccRecverList = null;
                    xelMailBccRecverList = oxdOptionDoc.CreateElement(STR_TAG_BCCLIST);
                    xelMailReceiver.AppendChild(xelMailBccRecverList);
                    CreateInfoListXmlElement(oxdOptionDoc, clsDetail.arrMailBccReceiver, xelMailBccRecverList);

                    XmlElement xelSubject = null;
                    xelSubject = oxdOptionDoc.CreateElement(STR_TAG_SUB);
                    if (xelSubject != null)
                    {
                        xelSubject.InnerText = clsDetail.strSubject;
                        xelMailReceiver.AppendChild(xelSubject);
                    }

                    XmlElement xelBody = null;
                    xelBody = oxdOptionDoc.CreateElement(STR_TAG_BODY);
                    if (xelBody != null)
                    {
                        xelBody.InnerText = clsDetail.strBody;
                        xelMailReceiver.AppendChild(xelBody);
                    }

                    // FTPReceiverの作成
                    XmlElement xelftpRecv = null;
                    xelftpRecv = oxdOptionDoc.CreateElement(STR_TAG_FTP_RECV);
                    // FTPList is appended through xnftpRecverList, the reference that AppendChild
                    // returned and that was passed to removeChild by ref, rather than through
                    // xelftpRecv.
                    XmlNode xnftpRecverList = xelconnection.AppendChild(xelftpRecv);
                    removeChild(ref xnftpRecverList);

                    // FTPListの作成
                    XmlElement xelftpList = null;
                    xelftpList = oxdOptionDoc.CreateElement(STR_TAG_FTP_LIST);
                    xnftpRecverList.AppendChild(xelftpList);
                    // Reading this back, GetFTPInfoList turns each child of FTPList into a
                    // CfgWfFTPInfo, so FTP receivers round-trip; a mail entry placed in
                    // arrFTPReceiver would be written as MailAddressInfo under FTPList and read
                    // back as a CfgWfFTPInfo holding only its name and profile.
                    CreateInfoListXmlElement(oxdOptionDoc, clsDetail.arrFTPReceiver, xelftpList);
                }
                
                // The rebuilt root is handed back to the base class under the RuleList XPath once
                // all rules have been appended.
                setXmlNode(strAuthorRuleListXPath, oxnParRoot);
            }
        }
        #endregion プロパティ

        /// <summary>'再文書配信ルート'XML文字列</summary>
        private ArrayList _cntAuthorRuleList = new ArrayList();

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="xmlDoc">反映XML</param>
        public CfgWfAuthorRule(XmlDocument xmlDoc) : base(xmlDoc) {}
        #endregion コンストラクタ

        /// <summary>
        /// Builds one CfgWfMailAddressInfo per element in the given node list, whatever the element
        /// is called; a null list gives an empty ArrayList, and attributes with unknown names are
        /// ignored.
        /// </summary>
        private ArrayList GetMailAddrInfoList(XmlNodeList xMailAddrInfoNodes)
        {
            ArrayList arrListReceiver = new ArrayList();

            uint uProfile = (uint)0;
     
            if (xMailAddrInfoNodes != null)
            {
                foreach(XmlNode node in xMailAddrInfoNodes) 
                {
                    // Whitespace or comment nodes have no attributes, so Attributes is null for
                    // them and they are skipped.
                    if (node.Attributes == null)
                    {
                        continue;
                    }
                    CfgWfMailAddressInfo clsMailAddresInfo = new CfgWfMailAddressInfo();
                    // Attributes are walked in document order and dispatched by name, where the
                    // Rule-level MailAddressInfo branch looks each one up; both fill the same
                    // fields the same way.
                    foreach (XmlAttribute atr in node.Attributes)
                    {
                        // 反映名
                        if (string.Compare(atr.Name, strAtrName) == 0) 
                        {
                            clsMailAddresInfo.strName = atr.Value;
                        }
                        // メールアドレス
                        else if (string.Compare(atr.Name, strAtrEmailAddress) == 0) 
                        {
                            clsMailAddresInfo.strEmailAddress = atr.Value;
                        }
                        else if (string.Compare(atr.Name, STR_ATR_ENTRY_ID) == 0) 
                        {
                            clsMailAddresInfo.strEntryId = atr.Value;
                        }
                        else if (string.Compare(atr.Name, strAtrNotesID) == 0) 
                        {
                            clsMailAddresInfo.strNotesId = atr.Value;
                        }
                        else if (string.Compare(atr.Name, strAtrNotesAddress) == 0) 
                        {
                            clsMailAddresInfo.strNotesAddressBook = atr.Value;
                        }
                        else if (string.Compare(atr.Name, STR_ATR_TYPE) == 0) 
                        {
                            clsMailAddresInfo.strType = atr.Value;
                        }
                        else if (string.Compare(atr.Name, strAtrProfile) == 0) 
                        {
                            // A failed parse leaves uProfile at 0 and that 0 is stored, so
                            // profile="" gives uiProfile 0; uProfile is reused across entries but
                            // reset by every TryParse.
                            uint.TryParse(atr.Value, out uProfile);
                            clsMailAddresInfo.uiProfile = uProfile;
                        }
                    }
                    arrListReceiver.Add(clsMailAddresInfo);
                }
            }
            return arrListReceiver;
        }

        /// <summary>
        /// Works like GetMailAddrInfoList but for FTP entries: every element becomes a CfgWfFTPInfo
        /// carrying name, address and profile, other attributes are dropped, and a null input
        /// returns an empty list.
        /// </summary>
        private ArrayList GetFTPInfoList(XmlNodeList xFTPInfoNodes)
        {
            ArrayList arrListReceiver = new ArrayList();

            uint uProfile = (uint)0;
     
            if (xFTPInfoNodes != null)
            {
                foreach(XmlNode node in xFTPInfoNodes) 
                {
                    if (node.Attributes == null)
                    {
                        continue;
                    }
                    CfgWfFTPInfo clsFTPInfo = new CfgWfFTPInfo();
                    foreach (XmlAttribute atr in node.Attributes)
                    {
                        // 名前
                        if (string.Compare(atr.Name, strAtrName) == 0) 
                        {
                            clsFTPInfo.strName = atr.Value;
                        }
                        // アドレス
                        else if (string.Compare(atr.Name, STR_ATR_ADDR) == 0) 
                        {
                            clsFTPInfo.strAddress = atr.Value;
                        }
                        else if (string.Compare(atr.Name, strAtrProfile) == 0) 
                        {
                            // Unlike the FTPInfo branch in the getter, a profile that fails to
                            // parse is stored here as 0 instead of being left at the default.
                            uint.TryParse(atr.Value, out uProfile);
                            clsFTPInfo.uiProfile = uProfile;
                        }
                    }
                    arrListReceiver.Add(clsFTPInfo);
                }
            }
            return arrListReceiver;
        }

        /// <summary>
        /// Appends one element per entry of receiverList under xelInfoList, always with the entry's
        /// own values. Entries of any other type produce null from CreateInfoXmlElement and are
        /// skipped, a null xelInfoList means nothing is appended, and a null receiverList makes the
        /// foreach throw.
        /// </summary>
        private void CreateInfoListXmlElement(XmlDocument xmlDoc, ArrayList receiverList, XmlElement xelInfoList)
        {
            XmlElement xelInfo = null;

            foreach (object recver in receiverList)
            {
                xelInfo = CreateInfoXmlElement(xmlDoc, recver, true);
                if ((xelInfoList != null) && (xelInfo != null))
                {
                    xelInfoList.AppendChild(xelInfo);
                }
            }
        }

        /// <summary>
        /// メールアドレス情報またはFTP情報を要素にして返す
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="info"></param>
        /// <param name="bAttrValueWrite"></param>
        /// <returns></returns>
        private XmlElement CreateInfoXmlElement(System.Xml.XmlDocument xmlDoc, object info, bool bAttrValueWrite)
        {
            // Returns null unless info is a CfgWfMailAddressInfo or a CfgWfFTPInfo, which lets
            // callers skip absent info objects.
            XmlElement xelInfo = null;

            // The as casts yield null for a null info or one of another type, so at most the
            // matching branch below runs for a given object.
            CfgWfMailAddressInfo cma = info as CfgWfMailAddressInfo;
            CfgWfFTPInfo cfi = info as CfgWfFTPInfo;

            if (cma != null)
            {
                // メールアドレス情報属性'名前'の値
                string strName = "";
                string strEmailAddress = "";
                string strEntryId = "";
                string strNotesId = "";
                string strNotesAddressBook = "";
                // メールアドレス情報属性タイプの値
                string strType = "";
                // メールアドレス情報属性'ユーザプロファイル'の値
                string strProfile = "0";

                //【メールアドレス情報要素'MailAddressInfo'】の作成
                xelInfo = xmlDoc.CreateElement(STR_TAG_MAIL_INFO);

                // With bAttrValueWrite false, the element still gets every attribute, but with
                // empty strings and profile "0", so the unused sender kind keeps the same element
                // shape in the document.
                if (bAttrValueWrite)
                {
                    strName = cma.strName;
                    strEmailAddress = cma.strEmailAddress;
                    strEntryId = cma.strEntryId;
                    strNotesId = cma.strNotesId;
                    strNotesAddressBook = cma.strNotesAddressBook;
                    strType = cma.strType;
                    strProfile = cma.uiProfile.ToString();
                }

                if (xelInfo != null)
                {
                    xelInfo.SetAttribute(strAtrName, strName);
                    xelInfo.SetAttribute(strAtrEmailAddress, strEmailAddress);

                    xelInfo.SetAttribute(STR_ATR_ENTRY_ID, strEntryId);
                    xelInfo.SetAttribute(strAtrNotesID, strNotesId);
                    xelInfo.SetAttribute(strAtrNotesAddress, strNotesAddressBook);
                    xelInfo.SetAttribute(STR_ATR_TYPE, strType);
                    xelInfo.SetAttribute(strAtrProfile, strProfile);
                }
            }

            // The FTPInfo element carries only name, address and profile, and each is written even
            // when empty.
            if (cfi != null)
            {
                string strName = "";
                string strAddress = "";
                string strProfile = "0";

                xelInfo = xmlDoc.CreateElement(STR_TAG_FTP_INFO);

                if (bAttrValueWrite)
                {
                    strName = cfi.strName;
                    strAddress = cfi.strAddress;
                    strProfile = cfi.uiProfile.ToString();
                }
                if (xelInfo != null)
                {
                    xelInfo.SetAttribute(strAtrName, strName);
                    xelInfo.SetAttribute(STR_ATR_ADDR, strAddress);
                    xelInfo.SetAttribute(strAtrProfile, strProfile);
                }
            }

            return xelInfo;
        }
    }
}

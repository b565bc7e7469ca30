/*
 * Holds one send rule's settings and keeps two derived values in step with their sources.
 * SetSender rebuilds clsSender whenever uiSenderType, clsMailSender or clsFTPSender is assigned,
 * and SetReceiver rebuilds arrReceiver whenever uiSendType or any of the To, Cc, Bcc or FTP
 * receiver lists is assigned. Both rebuilds read the current fields, so the last assignment
 * decides the result whatever the order of earlier ones. Conversion turns CfgWfMailAddressInfo and
 * CfgWfFTPInfo objects into CfgWfAuthorRuleSender entries tagged with profile and address types.
 * Changing a list's contents in place, or assigning clsSender or arrReceiver directly, triggers no
 * rebuild, and the next rebuild overwrites such a direct value.
 */
using System.Collections.Generic;
using System.Collections;
using DSS.DSSLogger;

namespace OptionManagement
{
    /// <summary>
    /// 送信機能 ルール詳細情報を扱うクラス
    /// </summary>
    public class CfgWfAuthorRuleDetail
    {
        #region 内部変数
        /// <summary>
        /// 送信先アドレス属性：ＴＯ
        /// </summary>
        private const uint SNDR_ATTR_ADDR_TYPE_TO = 1;
        /// <summary>
        /// 送信先アドレス属性：ＣＣ
        /// </summary>
        private const uint SNDR_ATTR_ADDR_TYPE_CC = 2;
        /// <summary>
        /// 送信先アドレス属性：ＢＣＣ
        /// </summary>
        private const uint SNDR_ATTR_ADDR_TYPE_BCC = 3;
        /// <summary>
        /// 送信先アドレス属性：デフォルト（ノーツアドレス帳用）
        /// </summary>
        private const uint SNDR_ATTR_ADDR_TYPE_DEFAULT = 0;

        /// <summary>
        /// 送信方法：メール
        /// </summary>
        private const uint SENDTYPE_MAIL = 1;
        /// <summary>
        /// 送信方法：FTP
        /// </summary>
        private const uint SENDTYPE_FTP = 2;

        /// <summary>
        /// 定型プロファイルのタイプ：メール
        /// </summary>
        private const uint SNDR_ATTR_PROF_TYPE_MAIL = 1;
        /// <summary>
        /// 定型プロファイルのタイプ：FTP
        /// </summary>
        private const uint SNDR_ATTR_PROF_TYPE_FTP = 2;

        /// <summary>
        /// Compared against the SENDTYPE_ values, not the profile-type ones, to choose which source
        /// SetSender converts; any value other than 1 or 2 leaves clsSender as an empty sender.
        /// </summary>
        private uint _uiSenderType;
        /// <summary>
        /// Display text that starts as an empty string and is never updated by SetSender.
        /// </summary>
        private string _strSender = string.Empty;
        /// <summary>
        /// Derived by SetSender, which replaces the object on every rebuild instead of changing it.
        /// </summary>
        private CfgWfAuthorRuleSender _clsSender= new CfgWfAuthorRuleSender();
        private string _strDestinationFolder;
        private uint _uiAutomatic;
        private string _strTemplate;
        private uint _uiSendDestination;
        private uint _uiSendType;
        private string _strReceiver;
        /// <summary>
        /// The one list that SetReceiver clears and refills in place; if the arrReceiver setter
        /// swapped in another list, that list is the one cleared.
        /// </summary>
        private ArrayList _arrReceiver = new ArrayList();

        /// <summary>
        /// Both start non-null and their setters ignore null, so SetSender always hands
        /// ConvertInfoToSender an object.
        /// </summary>
        private CfgWfMailAddressInfo _clsMailSender = new CfgWfMailAddressInfo();
        private CfgWfFTPInfo _clsFTPSender = new CfgWfFTPInfo();

        private string _strSubject;
        private string _strBody;

        /// <summary>
        /// Sources for arrReceiver; their setters accept null, and a null list selected by the
        /// current send type throws NullReferenceException inside the rebuild, after the field has
        /// been assigned.
        /// </summary>
        private ArrayList _arrMailToReceiver = new ArrayList();
        private ArrayList _arrMailCcReceiver = new ArrayList();
        private ArrayList _arrMailBccReceiver = new ArrayList();
        private ArrayList _arrFTPReceiver = new ArrayList();
        #endregion

        #region プロパティ
        /// <summary>
        /// 送信先属性
        /// </summary>
        public uint uiSenderType
        {
            get { return this._uiSenderType; }
            set {
                this._uiSenderType = value;
                // Rebuilds clsSender at once; assigning the type before or after clsMailSender or
                // clsFTPSender gives the same result because those setters rebuild too.
                this.SetSender();
            }
        }

        /// <summary>
        /// 送信元（表示用）
        /// 内部的に使用するのみ
        /// </summary>
        public string strSender
        {
            get { return this._strSender; }
            set { this._strSender = value; }
        }

        /// <summary>
        /// 送信元
        /// </summary>
        public CfgWfAuthorRuleSender clsSender
        {
            get { return this._clsSender; }
            set { this._clsSender = value; }
        }

        /// <summary>
        /// 書き出し先フォルダ
        /// </summary>
        public string strDestinationFolder
        {
            get { return this._strDestinationFolder; }
            set { this._strDestinationFolder = value; }
        }

        /// <summary>
        /// 自動実行
        /// </summary>
        public uint uiAutomatic
        {
            get { return this._uiAutomatic; }
            set { this._uiAutomatic = value; }
        }

        /// <summary>
        /// 定型文
        /// </summary>
        public string strTemplate
        {
            get { return this._strTemplate; }
            set { this._strTemplate = value; }
        }

        /// <summary>
        /// 送信先
        /// </summary>
        public uint uiSendDestination
        {
            get { return this._uiSendDestination; }
            set { this._uiSendDestination =  value; }
        }

        /// <summary>
        /// 送信方法
        /// </summary>
        public uint uiSendType
        {
            get { return this._uiSendType; }
            set {
                this._uiSendType = value;
                // Rebuilds arrReceiver from the lists the new type selects; for example changing
                // from 1 to 2 replaces the mail entries with the FTP list's entries.
                this.SetReceiver();
            }
        }

        /// <summary>
        /// 送信先（表示用）
        /// 内部的に使用するのみ
        /// </summary>
        public string strReceiver
        {
            get { return this._strReceiver; }
            set { this._strReceiver = value; }
        }

        /// <summary>
        /// 送信先（表示用）
        /// 内部的に使用するのみ
        /// </summary>
        public ArrayList arrReceiver
        {
            get { return this._arrReceiver; }
            set { this._arrReceiver = value; }
        }

        /// <summary>
        /// 送信先
        /// </summary>
        public CfgWfMailAddressInfo clsMailSender
        {
            get { return this._clsMailSender; }
            set
            {
                // A null assignment is dropped without a rebuild, so the previous info and
                // clsSender stay as they were.
                if (value != null)
                {
                    this._clsMailSender = value;
                    this.SetSender();
                }
            }
        }

        /// <summary>
        /// 送信先
        /// </summary>
        public CfgWfFTPInfo clsFTPSender
        {
            get { return this._clsFTPSender; }
            set
            {
                if (value != null)
                {
                    this._clsFTPSender = value;
                    this.SetSender();
                }
            }
        }

        /// <summary>
        /// 件名
        /// </summary>
        public string strSubject
        {
            get { return this._strSubject; }
            set { this._strSubject = value; }
        }

        /// <summary>
        /// 本文
        /// </summary>
        public string strBody
        {
            get { return this._strBody; }
            set { this._strBody = value; }
        }

        /// <summary>
        /// 送信先（To）
        /// </summary>
        public ArrayList arrMailToReceiver
        {
            get { return this._arrMailToReceiver; }
            set
            {
                this._arrMailToReceiver = value;
                // The mail list setters rebuild even when the send type is FTP; that rebuild
                // simply reads the FTP list again.
                this.SetReceiver();
            }
        }

        /// <summary>
        /// 送信先（Cc）
        /// </summary>
        public ArrayList arrMailCcReceiver
        {
            get { return this._arrMailCcReceiver; }
            set
            {
                this._arrMailCcReceiver = value;
                this.SetReceiver();
            }
        }

        /// <summary>
        /// 送信先（Bcc）
        /// </summary>
        public ArrayList arrMailBccReceiver
        {
            get { return this._arrMailBccReceiver; }
            set {
                this._arrMailBccReceiver = value;
                this.SetReceiver();
            }
        }

        /// <summary>
        /// 送信先（FTP）
        /// </summary>
        public ArrayList arrFTPReceiver
        {
            get { return this._arrFTPReceiver; }
            set {
                this._arrFTPReceiver = value;
                this.SetReceiver();
            }
        }

        #endregion

        #region 内部メソッド
        /// <summary>
        /// clsSenderをセットする
        /// </summary>
        private void SetSender()
        {
            // Reset first so that an unmatched sender type leaves a fresh empty sender instead of
            // the previous one; the default branch returns with that reset in place.
            this._clsSender = new CfgWfAuthorRuleSender();
            switch(this._uiSenderType)
            {
                case SENDTYPE_MAIL:
                    this._clsSender = this.ConvertInfoToSender(_clsMailSender);
                    break;
                case SENDTYPE_FTP:
                    this._clsSender = this.ConvertInfoToSender(_clsFTPSender);
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Builds a new sender from one info object: null or an unrecognised type gives a sender
        /// with default fields; mail info copies address, name, strNotesAddressBook and profile
        /// with profile type 1 and address type 1 (TO); FTP info keeps only name and profile, with
        /// profile type 2, address type 0 and empty or zero mail-only fields.
        /// </summary>
        private CfgWfAuthorRuleSender ConvertInfoToSender(object objInfo)
        {
            CfgWfAuthorRuleSender clsReturn = new CfgWfAuthorRuleSender();
            if (objInfo != null)
            {
                CfgWfMailAddressInfo mailInfo = objInfo as CfgWfMailAddressInfo;
                CfgWfFTPInfo ftpInfo = objInfo as CfgWfFTPInfo;
                if (mailInfo!=null)
                {
                    clsReturn.strEmailAddress = mailInfo.strEmailAddress;
                    clsReturn.strName = mailInfo.strName;
                    clsReturn.strNotseAddressBook = mailInfo.strNotesAddressBook;
                    uint uiNotesId = 0;
                    // TryParse sets uiNotesId to 0 when strNotesId is null, empty or not a
                    // non-negative integer, so "123" gives 123 and "abc" gives 0; the return value
                    // is not checked.
                    uint.TryParse(mailInfo.strNotesId, out uiNotesId);
                    clsReturn.uiNotseID = uiNotesId;
                    clsReturn.uiProfile = mailInfo.uiProfile;
                    clsReturn.uiProfileType = SNDR_ATTR_PROF_TYPE_MAIL;
                    clsReturn.uiAddressType = SNDR_ATTR_ADDR_TYPE_TO;
                }
                if (ftpInfo!=null)
                {
                    clsReturn.strEmailAddress = string.Empty;
                    clsReturn.strName = ftpInfo.strName;
                    clsReturn.strNotseAddressBook = string.Empty;
                    clsReturn.uiNotseID = 0;
                    clsReturn.uiProfile = ftpInfo.uiProfile;
                    clsReturn.uiProfileType = SNDR_ATTR_PROF_TYPE_FTP;
                    clsReturn.uiAddressType = SNDR_ATTR_ADDR_TYPE_DEFAULT;
                }
            }
            return clsReturn;
        }

        /// <summary>
        /// arrReceiverをセットする
        /// </summary>
        private void SetReceiver()
        {
            // Cleared for every send type, so an unknown type ends with an empty receiver list.
            this._arrReceiver.Clear();
            switch( this._uiSendType)
            {
                case SENDTYPE_MAIL:
                    // Example: two To entries, one Cc and no Bcc give three receivers in that
                    // order, with address types 1, 1 and 2; the To, Cc, Bcc order comes from the
                    // AddRange sequence.
                    ArrayList arrToReceiverList= this.ConvertReceiverListToSenderList(this._arrMailToReceiver, SNDR_ATTR_ADDR_TYPE_TO);
                    ArrayList arrCcReceiverList= this.ConvertReceiverListToSenderList(this._arrMailCcReceiver, SNDR_ATTR_ADDR_TYPE_CC);
                    ArrayList arrBccReceiverList= this.ConvertReceiverListToSenderList(this._arrMailBccReceiver, SNDR_ATTR_ADDR_TYPE_BCC);
                    this._arrReceiver.AddRange(arrToReceiverList);
                    this._arrReceiver.AddRange(arrCcReceiverList);
                    this._arrReceiver.AddRange(arrBccReceiverList);
                    break;
                case SENDTYPE_FTP:
                    ArrayList arrFTPReceiverList = ConvertReceiverListToSenderList(this._arrFTPReceiver, SNDR_ATTR_ADDR_TYPE_DEFAULT);
                    this._arrReceiver.AddRange(arrFTPReceiverList);
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Converts each element of receiverList into a new sender: null elements and objects of
        /// neither info type are skipped, mail entries take the given addressType, and FTP entries
        /// always get address type 0 whatever was passed. A null receiverList throws at the
        /// foreach.
        /// </summary>
        private ArrayList ConvertReceiverListToSenderList(ArrayList receiverList, uint addressType)
        {
            ArrayList arrReturn = new ArrayList();
            foreach (object objInfo in receiverList)
            {
                CfgWfAuthorRuleSender clsInfo = new CfgWfAuthorRuleSender();
                CfgWfMailAddressInfo mailInfo = objInfo as CfgWfMailAddressInfo;
                CfgWfFTPInfo ftpInfo = objInfo as CfgWfFTPInfo;
                uint uiNotesId = 0;
                if (mailInfo != null)
                {
                    clsInfo.strEmailAddress = mailInfo.strEmailAddress;
                    clsInfo.strName = mailInfo.strName;
                    clsInfo.strNotseAddressBook = mailInfo.strNotesAddressBook;
                    uint.TryParse(mailInfo.strNotesId, out uiNotesId);
                    clsInfo.uiNotseID = uiNotesId;
                    clsInfo.uiProfile = mailInfo.uiProfile;
                    clsInfo.uiProfileType = SNDR_ATTR_PROF_TYPE_MAIL;
                    clsInfo.uiAddressType = addressType;
                    arrReturn.Add(clsInfo);
                }
                if (ftpInfo != null)
                {
                    clsInfo.strEmailAddress = string.Empty;
                    clsInfo.strName = ftpInfo.strName;
                    clsInfo.strNotseAddressBook = string.Empty;
                    clsInfo.uiNotseID = 0;
                    clsInfo.uiProfile = ftpInfo.uiProfile;
                    clsInfo.uiProfileType = SNDR_ATTR_PROF_TYPE_FTP;
                    clsInfo.uiAddressType = SNDR_ATTR_ADDR_TYPE_DEFAULT;
                    arrReturn.Add(clsInfo);
                }
            }
            return arrReturn;
        }
        #endregion
    }
}

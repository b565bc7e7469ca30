/*
 * Plain property bag for one sender or receiver entry, with no logic of its own;
 * CfgWfAuthorRuleDetail fills it from mail or FTP info objects. Its strings start as null and its
 * numbers as zero until set.
 */
namespace OptionManagement
{
    /// <summary>
    /// 送信機能のメールアドレスのプロファイル群
    /// </summary>
    public class CfgWfAuthorRuleSender
    {
        private string _strName;
        private string _strEmailAddress;
        /// <summary>
        /// Filled from the mail info's strNotesId text parsed to uint; it is 0 for FTP entries and
        /// for unparsable text.
        /// </summary>
        private uint _uiNotseID;
        private string _strNotseAddressBook;
        /// <summary>
        /// The detail class sets 1, 2 or 3 for To, Cc or Bcc mail entries and 0 for every FTP
        /// entry.
        /// </summary>
        private uint _uiAddressType;
        private uint _uiProfile;
        /// <summary>
        /// 1 for entries built from mail info and 2 for those built from FTP info.
        /// </summary>
        private uint _uiProfileType;

        /// <summary>
        /// 表示名
        /// </summary>
        public string strName
        {
            get { return this._strName; }
            set { this._strName = value; }
        }

        /// <summary>
        /// メールアドレス
        /// </summary>
        public string strEmailAddress
        {
            get { return this._strEmailAddress; }
            set { this._strEmailAddress = value; }
        }

        /// <summary>
        /// ノーツアドレス帳プロファイルID
        /// </summary>
        public uint uiNotseID
        {
            get { return this._uiNotseID; }
            set { this._uiNotseID = value; }
        }

        /// <summary>
        /// ノーツアドレス帳プロファイル表示名
        /// </summary>
        public string strNotseAddressBook
        {
            get { return this._strNotseAddressBook; }
            set { this._strNotseAddressBook = value; }
        }

        /// <summary>
        /// アドレスタイプ
        /// </summary>
        public uint uiAddressType
        {
            get { return this._uiAddressType; }
            set { this._uiAddressType = value; }
        }

        /// <summary>
        /// プロファイル番号
        /// </summary>
        public uint uiProfile
        {
            get { return this._uiProfile; }
            set { this._uiProfile = value; }
        }

        /// <summary>
        /// プロファイルタイプ
        /// </summary>
        public uint uiProfileType
        {
            get { return this._uiProfileType; }
            set { this._uiProfileType = value; }
        }
    }
}

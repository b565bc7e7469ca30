/*
 * Wraps one folder-definition XML document and exposes its settings as typed properties. The
 * properties read and write the document directly through the XmlData base's getValue,
 * getUintValue and setValue, using fixed XPaths under the root Folder element. The four sending
 * sections work differently: auto mail, alternative mail, auto FTP and alternative FTP. For each
 * of these that has an Enabled element, the constructor copies its values into an in-memory
 * CfgFdFolderMail or CfgFdFolderFtp object. Callers edit those objects, and ApplyMail and ApplyFTP
 * write them back, rebuilding the address and profile list elements as they go. InitCustomData
 * resets the plain properties to defaults and then, depending on the module type, blanks the
 * sending objects or sets the notification setting.
 */
using System;
using System.Collections;
using System.Xml;

namespace OptionManagement {

	/// <summary>保存先フォルダパス情報を操作するためのクラス</summary>
	public class CfgFdFolder : XmlData {
        #region 定数定義
        /// <summary>親のフォルダ連番</summary>
		private const string strParentXPath = "/Folder/@parent";
		/// <summary>フォルダのタイプ</summary>
		private const string strTypeXPath = "/Folder/@type";
		/// <summary>振り分け処理 変換元フォルダ</summary>
		private const string strAutoDownloadXPath = "/Folder/Actions/AutoDownload";

        #region AutoDownload 属性用XPath
        /// <summary>振り分け処理 変換元フォルダ group属性</summary>
        private const string strAutoDownloadGroupXPath = "/Folder/Actions/AutoDownload/@group";
        /// <summary>振り分け処理 変換元フォルダ user属性</summary>
        private const string strAutoDownloadUserXPath = "/Folder/Actions/AutoDownload/@fixed";
        #endregion

        /// <summary>フォーマット変換・変換後の保存先フォルダ</summary>
		private const string strFormatConversionXPath = "/Folder/Actions/FormatConversion/Enabled";

        #region FormatConversion 属性用XPath
        /// <summary>フォーマット変換・変換後の保存先フォルダ group属性</summary>
        private const string strFormatConversionGroupXPath = "/Folder/Actions/FormatConversion/@group";
        /// <summary>フォーマット変換・変換後の保存先フォルダ user属性</summary>
        private const string strFormatConversionUserXPath = "/Folder/Actions/FormatConversion/@fixed";
        #endregion

		/// <summary>フォーマット変換後のエンコード形式</summary>
		private const string strFormatConversionAudioFormatXPath = "/Folder/Actions/FormatConversion/AudioFormat";
		/// <summary>変換後の元ファイル削除フラグ</summary>
		private const string strFormatConversionOriginalDeletionXPath = "/Folder/Actions/FormatConversion/OriginalDeletion";
		/// <summary>転送後自動メール送信</summary>
		private const string strAutoSubmitForMailXPath = "/Folder/Actions/AutoSendViaEmail/Enabled";
        
        #region AutoSendViaEmail 属性用XPath
        /// <summary>転送後自動メール送信 group属性</summary>
        private const string strAutoSubmitForMailGroupXPath = "/Folder/Actions/AutoSendViaEmail/@group";
        /// <summary>転送後自動メール送信 user属性</summary>
        private const string strAutoSubmitForMailUserXPath = "/Folder/Actions/AutoSendViaEmail/@fixed";
        #endregion

		/// <summary>プロファイル</summary>
		private const string strMailProfileXPath = "/Folder/Actions/AutoSendViaEmail/Profile";
		/// <summary>To</summary>
		private const string strMailToXPath = "/Folder/Actions/AutoSendViaEmail/To";
		/// <summary>ToList</summary>
		private const string STR_AUTOMAIL_TOLIST_XPATH = "/Folder/Actions/AutoSendViaEmail/ToList";
		/// <summary>CcList</summary>
		private const string STR_AUTOMAIL_CCLIST_XPATH = "/Folder/Actions/AutoSendViaEmail/CcList";
		/// <summary>BccList</summary>
		private const string STR_AUTOMAIL_BCCLIST_XPATH = "/Folder/Actions/AutoSendViaEmail/BccList";
		/// <summary>ToList (代替)</summary>
		private const string STR_ALTMAIL_TOLIST_XPATH = "/Folder/Actions/AlternativeAutoMail/ToList";
		/// <summary>CcList (代替)</summary>
		private const string STR_ALTMAIL_CCLIST_XPATH = "/Folder/Actions/AlternativeAutoMail/CcList";
		/// <summary>BccList (代替)</summary>
		private const string STR_ALTMAIL_BCCLIST_XPATH = "/Folder/Actions/AlternativeAutoMail/BccList";
		/// <summary>ProfileList</summary>
		private const string STR_AUTOFTP_PROFILELIST_XPATH = "/Folder/Actions/AutoSendViaFTP/ProfileList";
		/// <summary>ProfileList (代替)</summary>
		private const string STR_ALTFTP_PROFILELIST_XPATH = "/Folder/Actions/AlternativeAutoFTP/ProfileList";
		/// <summary>ToList MailAddressInfo</summary>
		private const string STR_AUTO_TOLIST_MAILADDRESSINFO_XPATH = "/Folder/Actions/AutoSendViaEmail/ToList/MailAddressInfo";
		/// <summary>CcList MailAddressInfo</summary>
		private const string STR_AUTO_CCLIST_MAILADDRESSINFO_XPATH = "/Folder/Actions/AutoSendViaEmail/CcList/MailAddressInfo";
		/// <summary>BccList MailAddressInfo</summary>
		private const string STR_AUTO_BCCLIST_MAILADDRESSINFO_XPATH = "/Folder/Actions/AutoSendViaEmail/BccList/MailAddressInfo";
		/// <summary>ToList MailAddressInfo (代替)</summary>
		private const string STR_ALT_TOLIST_MAILADDRESSINFO_XPATH = "/Folder/Actions/AlternativeAutoMail/ToList/MailAddressInfo";
		/// <summary>CcList MailAddressInfo (代替)</summary>
		private const string STR_ALT_CCLIST_MAILADDRESSINFO_XPATH = "/Folder/Actions/AlternativeAutoMail/CcList/MailAddressInfo";
		/// <summary>BccList MailAddressInfo (代替)</summary>
		private const string STR_ALT_BCCLIST_MAILADDRESSINFO_XPATH = "/Folder/Actions/AlternativeAutoMail/BccList/MailAddressInfo";
		/// <summary>ProfileList FTPInfo</summary>
		private const string STR_AUTO_PROFILELIST_FTPINFO_XPATH = "/Folder/Actions/AutoSendViaFTP/ProfileList/FTPInfo";
		/// <summary>ProfileList FTPInfo (代替)</summary>
		private const string STR_ALT_PROFILELIST_FTPINFO_XPATH = "/Folder/Actions/AlternativeAutoFTP/ProfileList/FTPInfo";
		/// <summary>To 氏名</summary>
		private const string strMailToNameXPath = "/Folder/Actions/AutoSendViaEmail/ToList/MailAddressInfo/@name";
		/// <summary>To Address</summary>
		private const string strMailToAddressXPath = "/Folder/Actions/AutoSendViaEmail/ToList/MailAddressInfo/@emailAddress";
		/// <summary>To EntryID</summary>
		private const string strMailToEntryidXPath = "/Folder/Actions/AutoSendViaEmail/ToList/MailAddressInfo/@entryId";
		/// <summary>To NotesID</summary>
		private const string strMailToNotesidXPath = "/Folder/Actions/AutoSendViaEmail/ToList/MailAddressInfo/@notesId";
		/// <summary>To Notes アドレス帳</summary>
		private const string strMailToNotesaddressXPath = "/Folder/Actions/AutoSendViaEmail/ToList/MailAddressInfo/@notesAddressBook";
		/// <summary>To タイプ</summary>
		private const string strMailToTypeXPath = "/Folder/Actions/AutoSendViaEmail/ToList/MailAddressInfo/@type";
		/// <summary>Cc 氏名</summary>
		private const string strMailCCNameXPath = "/Folder/Actions/AutoSendViaEmail/CcList/MailAddressInfo/@name";
		/// <summary>Cc Address</summary>
		private const string strMailCCAddressXPath = "/Folder/Actions/AutoSendViaEmail/CcList/MailAddressInfo/@emailAddress";
		/// <summary>Cc EntryID</summary>
		private const string strMailCCEntryidXPath = "/Folder/Actions/AutoSendViaEmail/CcList/MailAddressInfo/@entryId";
		/// <summary>Cc NotesID</summary>
		private const string strMailCCNotesidXPath = "/Folder/Actions/AutoSendViaEmail/CcList/MailAddressInfo/@notesId";
		/// <summary>Cc Notes アドレス帳</summary>
		private const string strMailCCNotesaddressXPath = "/Folder/Actions/AutoSendViaEmail/CcList/MailAddressInfo/@notesAddressBook";
		/// <summary>Cc タイプ</summary>
		private const string strMailCCTypeXPath = "/Folder/Actions/AutoSendViaEmail/CcList/MailAddressInfo/@type";
		/// <summary>Bcc 氏名</summary>
		private const string strMailBCCNameXPath = "/Folder/Actions/AutoSendViaEmail/BccList/MailAddressInfo/@name";
		/// <summary>Bcc Address</summary>
		private const string strMailBCCAddressXPath = "/Folder/Actions/AutoSendViaEmail/BccList/MailAddressInfo/@emailAddress";
		/// <summary>Bcc EntryID</summary>
		private const string strMailBCCEntryidXPath = "/Folder/Actions/AutoSendViaEmail/BccList/MailAddressInfo/@entryId";
		/// <summary>Bcc NotesID</summary>
		private const string strMailBCCNotesidXPath = "/Folder/Actions/AutoSendViaEmail/BccList/MailAddressInfo/@notesId";
		/// <summary>Bcc Notes アドレス帳</summary>
		private const string strMailBCCNotesaddressXPath = "/Folder/Actions/AutoSendViaEmail/BccList/MailAddressInfo/@notesAddressBook";
		/// <summary>Bcc タイプ</summary>
		private const string strMailBCCTypeXPath = "/Folder/Actions/AutoSendViaEmail/BccList/MailAddressInfo/@type";
		/// <summary>To 氏名 (未使用)</summary>
		private const string strMailToNameXPath2 = "/Folder/Actions/AlternativeAutoMail/ToList/MailAddressInfo/@name";
		/// <summary>To Address (未使用)</summary>
		private const string strMailToAddressXPath2 = "/Folder/Actions/AlternativeAutoMail/ToList/MailAddressInfo/@emailAddress";
		/// <summary>To EntryID (未使用)</summary>
		private const string strMailToEntryidXPath2 = "/Folder/Actions/AlternativeAutoMail/ToList/MailAddressInfo/@entryId";
		/// <summary>To NotesID (未使用)</summary>
		private const string strMailToNotesidXPath2 = "/Folder/Actions/AlternativeAutoMail/ToList/MailAddressInfo/@notesId";
		/// <summary>To Notes アドレス帳 (未使用)</summary>
		private const string strMailToNotesaddressXPath2 = "/Folder/Actions/AlternativeAutoMail/ToList/MailAddressInfo/@notesAddressBook";
		/// <summary>To タイプ (未使用)</summary>
		private const string strMailToTypeXPath2 = "/Folder/Actions/AlternativeAutoMail/ToList/MailAddressInfo/@type";
		/// <summary>Cc 氏名 (未使用)</summary>
		private const string strMailCCNameXPath2 = "/Folder/Actions/AlternativeAutoMail/CcList/MailAddressInfo/@name";
		/// <summary>Cc Address (未使用)</summary>
		private const string strMailCCAddressXPath2 = "/Folder/Actions/AlternativeAutoMail/CcList/MailAddressInfo/@emailAddress";
		/// <summary>Cc EntryID (未使用)</summary>
		private const string strMailCCEntryidXPath2 = "/Folder/Actions/AlternativeAutoMail/CcList/MailAddressInfo/@entryId";
		/// <summary>Cc NotesID (未使用)</summary>
		private const string strMailCCNotesidXPath2 = "/Folder/Actions/AlternativeAutoMail/CcList/MailAddressInfo/@notesId";
		/// <summary>Cc Notes アドレス帳 (未使用)</summary>
		private const string strMailCCNotesaddressXPath2 = "/Folder/Actions/AlternativeAutoMail/CcList/MailAddressInfo/@notesAddressBook";
		/// <summary>Cc タイプ (未使用)</summary>
		private const string strMailCCTypeXPath2 = "/Folder/Actions/AlternativeAutoMail/CcList/MailAddressInfo/@type";
		/// <summary>Bcc 氏名 (未使用)</summary>
		private const string strMailBCCNameXPath2 = "/Folder/Actions/AlternativeAutoMail/BccList/MailAddressInfo/@name";
		/// <summary>Bcc Address (未使用)</summary>
		private const string strMailBCCAddressXPath2 = "/Folder/Actions/AlternativeAutoMail/BccList/MailAddressInfo/@emailAddress";
		/// <summary>Bcc EntryID (未使用)</summary>
		private const string strMailBCCEntryidXPath2 = "/Folder/Actions/AlternativeAutoMail/BccList/MailAddressInfo/@entryId";
		/// <summary>Bcc NotesID (未使用)</summary>
		private const string strMailBCCNotesidXPath2 = "/Folder/Actions/AlternativeAutoMail/BccList/MailAddressInfo/@notesId";
		/// <summary>Bcc Notes アドレス帳 (未使用)</summary>
		private const string strMailBCCNotesaddressXPath2 = "/Folder/Actions/AlternativeAutoMail/BccList/MailAddressInfo/@notesAddressBook";
		/// <summary>Bcc タイプ (未使用)</summary>
		private const string strMailBCCTypeXPath2 = "/Folder/Actions/AlternativeAutoMail/BccList/MailAddressInfo/@type";
		/// <summary>ProfileList 保存名</summary>
		private const string strFTPProfileNameXPath = "/Folder/Actions/AutoSendViaFTP/ProfileList/FTPInfo/@name";
		/// <summary>ProfileList URL</summary>
		private const string strFTPProfileAddressXPath = "/Folder/Actions/AutoSendViaFTP/ProfileList/FTPInfo/@address";
		/// <summary>ProfileList プロファイル</summary>
		private const string strFTPProfileProfileXPath = "/Folder/Actions/AutoSendViaFTP/ProfileList/FTPInfo/@profile";
		/// <summary>ProfileList 保存名 (未使用)</summary>
		private const string strFTPProfileNameXPath2 = "/Folder/Actions/AlternativeAutoFTP/ProfileList/FTPInfo/@name";
		/// <summary>ProfileList URL (未使用)</summary>
		private const string strFTPProfileAddressXPath2 = "/Folder/Actions/AlternativeAutoFTP/ProfileList/FTPInfo/@address";
		/// <summary>ProfileList プロファイル (未使用)</summary>
		private const string strFTPProfileProfileXPath2 = "/Folder/Actions/AlternativeAutoFTP/ProfileList/FTPInfo/@profile";
		/// <summary>属性名</summary>
		private const string STR_LIMITED_ATTR_NAME = "name";
		/// <summary>属性名</summary>
		private const string STR_LIMITED_ATTR_EMAILADDRESS = "emailAddress";
		/// <summary>属性名</summary>
		private const string STR_LIMITED_ATTR_ENTRYID = "entryId";
		/// <summary>属性名</summary>
		private const string STR_LIMITED_ATTR_NOTESID = "notesId";
		/// <summary>属性名</summary>
		private const string STR_LIMITED_ATTR_NOTESADDRESS = "notesAddressBook";
		/// <summary>属性名</summary>
		private const string STR_LIMITED_ATTR_TYPE = "type";
		/// <summary>属性名</summary>
		private const string STR_LIMITED_ATTR_ADDRESS = "address";
		/// <summary>属性名</summary>
		private const string STR_LIMITED_ATTR_PROFILE = "profile";
		/// <summary>転送後自動メール送信：To</summary>
		private const uint AUTO_MAIL_TO_LIST = 0;
		/// <summary>転送後自動メール送信：Cc</summary>
		private const uint AUTO_MAIL_CC_LIST = 1;
		/// <summary>転送後自動メール送信：Bcc</summary>
		private const uint AUTO_MAIL_BCC_LIST = 2;
		/// <summary>代替自動メール送信：To</summary>
		private const uint ALT_MAIL_TO_LIST = 3;
		/// <summary>代替自動メール送信：Cc</summary>
		private const uint ALT_MAIL_CC_LIST = 4;
		/// <summary>代替自動メール送信：Bcc</summary>
		private const uint ALT_MAIL_BCC_LIST = 5;
		/// <summary>転送後自動FTP送信：プロファイルリスト</summary>
		private const uint AUTO_FTP_PROFILE_LIST = 6;
		/// <summary>代替自動FTP送信：プロファイルリスト</summary>
		private const uint ALT_FTP_PROFILE_LIST = 7;
		/// <summary>転送後自動メール送信時の、送信先（CC）</summary>
		private const string strMailCcXPath = "/Folder/Actions/AutoSendViaEmail/Cc";
		/// <summary>転送後自動メール送信時の、送信先（BCC）</summary>
		private const string strMailBccXPath = "/Folder/Actions/AutoSendViaEmail/Bcc";
		/// <summary>転送後自動メール送信時の、メールのタイトル</summary>
		private const string strMailSubjectXPath = "/Folder/Actions/AutoSendViaEmail/Subject";
		/// <summary>転送後自動メール送信時の、メールの本文</summary>
		private const string strMailBodyXPath = "/Folder/Actions/AutoSendViaEmail/Body";
		/// <summary>メール送信開始プロンプト表示選択時の通信ウインド表示ステータス</summary>
		private const string strMailPromptXPath = "/Folder/Actions/AutoSendViaEmail/Prompt";
		/// <summary>ファイル転送失敗時の代替送信手段の有効設定</summary>
		private const string strAlternativeAutoSubmitForMailXPath = "/Folder/Actions/AlternativeAutoMail/Enabled";

        #region AlternativeAutoMail 属性用XPath
        /// <summary>ファイル転送失敗時の代替送信手段の有効設定 group属性</summary>
        private const string strAlternativeAutoSubmitForMailGroupXPath = "/Folder/Actions/AlternativeAutoMail/@group";
        /// <summary>ファイル転送失敗時の代替送信手段の有効設定 user属性</summary>
        private const string strAlternativeAutoSubmitForMailUserXPath = "/Folder/Actions/AlternativeAutoMail/@fixed";
        #endregion

        /// <summary>ファイル転送失敗時の代替送信手段をメール送信にした時の送信メールアドレスのプロファイル</summary>
		private const string strAlternativeMailProfileXPath = "/Folder/Actions/AlternativeAutoMail/Profile";
		/// <summary>ファイル転送失敗時の代替送信手段の送信先（TO）</summary>
		private const string strAlternativeMailToXPath = "/Folder/Actions/AlternativeAutoMail/To";
		/// <summary>ファイル転送失敗時の代替送信手段の送信先（CC）</summary>
		private const string strAlternativeMailCcXPath = "/Folder/Actions/AlternativeAutoMail/Cc";
		/// <summary>ファイル転送失敗時の代替送信手段の送信先（BCC）</summary>
		private const string strAlternativeMailBccXPath = "/Folder/Actions/AlternativeAutoMail/Bcc";
		/// <summary>ファイル転送失敗時の代替送信手段のメールのタイトル</summary>
		private const string strAlternativeMailSubjectXPath = "/Folder/Actions/AlternativeAutoMail/Subject";
		/// <summary>ファイル転送失敗時の代替送信手段のメールの本文</summary>
		private const string strAlternativeMailBodyXPath = "/Folder/Actions/AlternativeAutoMail/Body";
		/// <summary>ファイル転送失敗時の代替送信手段メール送信開始プロンプト表示選択時の通信ウインド表示ステータス</summary>
		private const string strAlternativeMailPromptXPath = "/Folder/Actions/AlternativeAutoMail/Prompt";
		/// <summary>転送後自動FTP送信の有効設定</summary>
		private const string strAutoSubmitForFTPXPath = "/Folder/Actions/AutoSendViaFTP/Enabled";

        #region AutoSendViaFTP 属性用XPath
        /// <summary>転送後自動FTP送信の有効設定 group属性</summary>
        private const string strAutoSubmitForFTPGroupXPath = "/Folder/Actions/AutoSendViaFTP/@group";
        /// <summary>転送後自動FTP送信の有効設定 user属性</summary>
        private const string strAutoSubmitForFTPUserXPath = "/Folder/Actions/AutoSendViaFTP/@fixed";
        #endregion
        
        /// <summary>転送後自動FTP送信の送信プロファイル</summary>
		private const string strFTPProfileXPath = "/Folder/Actions/AutoSendViaFTP/Profile";
		/// <summary>転送後自動FTP送信を行う際の転送手段プロンプトの通信ウインド表示ステータス</summary>
		private const string strFTPPromptXPath = "/Folder/Actions/AutoSendViaFTP/Prompt";
		/// <summary>代替自動FTP送信の有効設定</summary>
		private const string strAlternativeAutoSubmitForFTPXPath = "/Folder/Actions/AlternativeAutoFTP/Enabled";

        #region AlternativeAutoFTP 属性用XPath
        /// <summary>代替自動FTP送信の有効設定 group属性</summary>
        private const string strAlternativeAutoSubmitForFTPGroupXPath = "/Folder/Actions/AlternativeAutoFTP/@group";
        /// <summary>代替自動FTP送信の有効設定 user属性</summary>
        private const string strAlternativeAutoSubmitForFTPUserXPath = "/Folder/Actions/AlternativeAutoFTP/@fixed";
        #endregion

        /// <summary>ファイル転送失敗時の代替送信手段をFTPにした時の送信プロファイル</summary>
		private const string strAlternativeFTPProfileXPath = "/Folder/Actions/AlternativeAutoFTP/Profile";
		/// <summary>代替自動FTP送信を行う際の転送手段プロンプトの通信ウインド表示ステータス</summary>
		private const string strAlternativeFTPPromptXPath = "/Folder/Actions/AlternativeAutoFTP/Prompt";
		/// <summary>バックアップフラグ</summary>
		private const string strBuckupXPath = "/Folder/Actions/Buckup";

        #region Buckup 属性用XPath
        /// <summary>バックアップフラグ group属性</summary>
        private const string strBuckupGroupXPath = "/Folder/Actions/Buckup/@group";
        /// <summary>バックアップフラグ user属性</summary>
        private const string strBuckupUserXPath = "/Folder/Actions/Buckup/@fixed";
        #endregion

		/// <summary>自動削除フラグ</summary>
		private const string strCleaningXPath = "/Folder/Actions/Cleaning/Enabled";

        #region Cleaning 属性用XPath
        /// <summary>自動削除フラグ group属性</summary>
        private const string strCleaningGroupXPath = "/Folder/Actions/Cleaning/@group";
        /// <summary>自動削除フラグ user属性</summary>
        private const string strCleaningUserXPath = "/Folder/Actions/Cleaning/@fixed";

        /// <summary>自動削除の経過期間</summary>
		private const string strCleaningPeriodXPath = "/Folder/Actions/Cleaning/Period";
		/// <summary>自動削除の経過期間単位</summary>
		private const string strCleaningUnitXPath = "/Folder/Actions/Cleaning/Unit";
		/// <summary>自動削除時の削除対象</summary>
		private const string strCleaningOptionXPath = "/Folder/Actions/Cleaning/Option";
        #endregion

		/// <summary>自動パージフラグ</summary>
		private const string strPurgeXPath = "/Folder/Actions/Purge/Enabled";

        #region Purge 属性用XPath
        /// <summary>自動パージフラグ group属性</summary>
        private const string strPurgeGroupXPath = "/Folder/Actions/Purge/@group";
        /// <summary>自動パージフラグ user属性</summary>
        private const string strPurgeUserXPath = "/Folder/Actions/Purge/@fixed";
        #endregion

		/// <summary>自動パージの経過期間</summary>
		private const string strPurgePeriodXPath = "/Folder/Actions/Purge/Period";
		/// <summary>自動パージの経過期間単位</summary>
		private const string strPurgeUnitXPath = "/Folder/Actions/Purge/Unit";
		/// <summary>
		/// XPath of the folder-level Enabled element under Attribultes; uiEnabled reads and writes
		/// it as a uint, and InitCustomData resets it to 1.
		/// </summary>
		private const string strEnabledXPath = "/Folder/Attribultes/Enabled";

        #region　Enable 属性用XPath
        /// <summary>
        /// XPath of the group attribute on the Attribultes/Enabled element, exposed as
        /// strEnabledGroup.
        /// </summary>
        private const string strEnabledGroupXPath = "/Folder/Attribultes/Enabled/@group";
        private const string strEnabledUserXPath = "/Folder/Attribultes/Enabled/@fixed";
        #endregion

        /// <summary>表示名</summary>
        private const string strNameXPath = "/Folder/Attribultes/Name";

        #region Name 属性用XPath
        /// <summary>表示名 group属性</summary>
        private const string strNameGroupXPath = "/Folder/Attribultes/Name/@group";
        /// <summary>表示名 user属性</summary>
        private const string strNameUserXPath = "/Folder/Attribultes/Name/@fixed";
        #endregion

        /// <summary>保存先フォルダパス</summary>
		private const string strPathXPath = "/Folder/Attribultes/Path";

        #region Path 属性用XPath
        /// <summary>保存先フォルダパス group属性</summary>
	    private const string strPathGroupXPath = "/Folder/Attribultes/Path/@group";
        /// <summary>保存先フォルダパス user属性</summary>
	    private const string strPathUserXPath = "/Folder/Attribultes/Path/@fixed";
        #endregion

		/// <summary>暗号化設定</summary>
		private const string strEncryptionXPath = "/Folder/Attribultes/Encryption";
        #region Encryption 属性用XPath
        /// <summary>暗号化設定 group属性</summary>
        private const string strEncryptionGroupXPath = "/Folder/Attribultes/Encryption/@group";
        /// <summary>暗号化設定 user属性</summary>
        private const string strEncryptionUserXPath = "/Folder/Attribultes/Encryption/@fixed";
        #endregion

		/// <summary>暗号化パスワード</summary>
		private const string strPasswordXPath = "/Folder/Attribultes/Password";
        #region Password 属性用XPath
        /// <summary>暗号化パスワード group属性</summary>
        private const string strPasswordGroupXPath = "/Folder/Attribultes/Password/@group";
        /// <summary>暗号化パスワード user属性</summary>
        private const string strPasswordUserXPath = "/Folder/Attribultes/Password/@fixed";
        #endregion

		/// <summary>暗号化形式</summary>
		private const string strEncryptionFormatXPath = "/Folder/Attribultes/EncryptionFormat";
        #region EncryptionFormat 属性用XPath
        /// <summary>暗号化形式 group属性</summary>
        private const string strEncryptionFormatGroupXPath = "/Folder/Attribultes/EncryptionFormat/@group";
        /// <summary>暗号化形式 user属性</summary>
        private const string strEncryptionFormatUserXPath = "/Folder/Attribultes/EncryptionFormat/@fixed";
        #endregion

		/// <summary>認証／復号方法</summary>
		private const string strOwnershipXPath = "/Folder/Attribultes/Ownership";
        #region Ownership 属性用XPath
        /// <summary>認証／復号方法 group属性</summary>
        private const string strOwnershipGroupXPath = "/Folder/Attribultes/Ownership/@group";
        /// <summary>認証／復号方法 user属性</summary>
        private const string strOwnershipUserXPath = "/Folder/Attribultes/Ownership/@fixed";
        #endregion

		/// <summary>利用機能</summary>
		private const string strSupprotDocumentTypeXPath = "/Folder/Attribultes/SupprotDocumentType";
        #region SupprotDocumentType 属性用XPath
        /// <summary>利用機能 group属性</summary>
        private const string strSupprotDocumentGroupXPath = "/Folder/Attribultes/SupprotDocumentType/@group";
        /// <summary>利用機能 user属性</summary>
        private const string strSupprotDocumentUserXPath = "/Folder/Attribultes/SupprotDocumentType/@fixed";
        #endregion

        /// <summary>ローカルモードパス</summary>
		private const string strOfflinePathXPath = "/Folder/Attribultes/LocalModePath";
		/// <summary>通知先</summary>
		private const string strNotifiacationXPath = "/Folder/Actions/Notifiacation";
        #region Notifiacation 属性用XPath
        /// <summary>
        /// XPath of the group attribute on the Notifiacation element, exposed as
        /// strNotifiacationGroup and blanked by InitCustomData for typeTM.
        /// </summary>
        private const string strNotifiacationGroupXPath = "/Folder/Actions/Notifiacation/@group";
        /// <summary>
        /// XPath of the fixed attribute on the Notifiacation element, exposed as
        /// strNotifiacationUser and blanked by InitCustomData for typeTM.
        /// </summary>
        private const string strNotifiacationUserXPath = "/Folder/Actions/Notifiacation/@fixed";
        #endregion

        /// <summary>しきい値フォルダ作成対象</summary>
	    private const string strApplytothemembersXPath = "/Folder/GroupConfiguration/Applytothemembers";

        /// <summary>同期可能時に実際のファイルフォルダ名を使用する設定</summary>
        private const string strSyncFolderNameXPath = "/Folder/Attribultes/SyncFolderName";
        #region SyncFolderName 属性用XPath
        /// <summary>同期可能時に実際のファイルフォルダ名を使用する設定 group属性</summary>
        private const string strSyncFolderNameGroupXPath = "/Folder/Attribultes/SyncFolderName/@group";
        /// <summary>同期可能時に実際のファイルフォルダ名を使用する設定 user属性</summary>
        private const string strSyncFolderNameUserXPath = "/Folder/Attribultes/SyncFolderName/@fixed";
        #endregion
        #endregion

        #region メンバ変数定義
        /// <summary>転送後自動メール送信</summary>
		private CfgFdFolderMail _clsAutoMail;
		/// <summary>代替自動メール送信</summary>
		private CfgFdFolderMail _clsAlternativeAutoMail;
		/// <summary>転送後自動FTP送信</summary>
		private CfgFdFolderFtp _clsAutoFTP;
		/// <summary>代替自動FTP送信</summary>
		private CfgFdFolderFtp _clsAlternativeAutoFTP;
        #endregion

        #region プロパティ定義
        /// <summary>親のフォルダ連番</summary>
	    public uint uiParent
        {
            // Reads the parent attribute of the root Folder element through the base class's
            // getUintValue; that method decides what a missing or non-numeric attribute yields.
            get { return getUintValue(strParentXPath); }
            // Stores the number as decimal text, so 12 becomes "12"; InitCustomData resets it to
            // 0.
            set { this.setValue(strParentXPath, value.ToString()); }
        }
        /// <summary>フォルダのタイプ</summary>
	    public uint uiType
        {
            // The folder type is held as the type attribute of the root element and is read the
            // same way as uiParent.
            get { return getUintValue(strTypeXPath); }
            // Written back as decimal text; InitCustomData does not set this value, so a reset
            // keeps the existing type.
            set { this.setValue(strTypeXPath, value.ToString()); }
        }
        /// <summary>振り分け処理 変換元フォルダ</summary>
	    public uint uiAutoDownload
        {
            // Reads the text of the AutoDownload element itself, not an Enabled child as most
            // other Actions sections use.
            get { return getUintValue(strAutoDownloadXPath); }
            // Written as decimal text; InitCustomData resets it to 0.
            set { this.setValue(strAutoDownloadXPath, value.ToString()); }
        }

        /// <summary>振り分け処理 変換元フォルダ group属性</summary>
        public string strAutoDownloadGroup
        {
            // The group and fixed attributes sit on the AutoDownload element, the same node whose
            // text uiAutoDownload holds.
            get { return this.getValue(strAutoDownloadGroupXPath); }
            // The string is passed to setValue as given; InitCustomData stores an empty string
            // here.
            set { this.setValue(strAutoDownloadGroupXPath, value); }
        }

        /// <summary>振り分け処理 変換元フォルダ user属性</summary>
        public string strAutoDownloadUser
        {
            // Reads the fixed attribute of AutoDownload; the User name of the property maps to
            // @fixed.
            get { return this.getValue(strAutoDownloadUserXPath); }
            set { this.setValue(strAutoDownloadUserXPath, value); }
        }

        /// <summary>フォーマット変換・変換後の保存先フォルダ</summary>
	    public uint uiFormatConversion
        {
            // Reads FormatConversion/Enabled, while the group and fixed attributes below sit one
            // level up on the FormatConversion element.
            get { return getUintValue(strFormatConversionXPath); }
            // Written as decimal text; InitCustomData resets it to 0.
            set { this.setValue(strFormatConversionXPath, value.ToString()); }
        }

        /// <summary>フォーマット変換・変換後の保存先フォルダ group属性</summary>
        public string strFormatConversionGroup
        {
            // Group attribute on the FormatConversion element, not on its Enabled child.
            get { return this.getValue(strFormatConversionGroupXPath); }
            set { this.setValue(strFormatConversionGroupXPath, value); }
        }

        /// <summary>フォーマット変換・変換後の保存先フォルダ user属性</summary>
        public string strFormatConversionUser
        {
            // Fixed attribute on the FormatConversion element; blanked by InitCustomData.
            get { return this.getValue(strFormatConversionUserXPath); }
            set { this.setValue(strFormatConversionUserXPath, value); }
        }

        /// <summary>フォーマット変換後のエンコード形式</summary>
	    public uint uiFormatConversionAudioFormat
        {
            // The encoding format code is stored under FormatConversion/AudioFormat;
            // InitCustomData defaults it to 1.
            get { return getUintValue(strFormatConversionAudioFormatXPath); }
            set { this.setValue(strFormatConversionAudioFormatXPath, value.ToString()); }
        }
        /// <summary>変換後の元ファイル削除フラグ</summary>
	    public uint uiFormatConversionOriginalDeletion
        {
            // The deletion flag is stored under FormatConversion/OriginalDeletion; InitCustomData
            // defaults it to 0.
            get { return getUintValue(strFormatConversionOriginalDeletionXPath); }
            set { this.setValue(strFormatConversionOriginalDeletionXPath, value.ToString()); }
        }
        /// <summary>バックアップフラグ</summary>
	    public uint uiBuckup
        {
            // Like AutoDownload, the backup flag is the Buckup element's own text, and its group
            // and fixed attributes share that element; InitCustomData defaults it to 1.
            get { return getUintValue(strBuckupXPath); }
            set { this.setValue(strBuckupXPath, value.ToString()); }
        }

        /// <summary>バックアップフラグ group属性</summary>
        public string strBuckupGroup
        {
            // Group attribute on the Buckup element.
            get { return this.getValue(strBuckupGroupXPath); }
            set { this.setValue(strBuckupGroupXPath, value); }
        }

        /// <summary>バックアップフラグ user属性</summary>
        public string strBuckupUser
        {
            // Fixed attribute on the Buckup element.
            get { return this.getValue(strBuckupUserXPath); }
            set { this.setValue(strBuckupUserXPath, value); }
        }

        /// <summary>自動削除フラグ</summary>
	    public uint uiCleaning
        {
            // The cleaning flag is read from Cleaning/Enabled. InitCustomData sets it to 0 but
            // gives period, unit and option the value 1, so the schedule fields have values even
            // while cleaning is off.
            get { return getUintValue(strCleaningXPath); }
            set { this.setValue(strCleaningXPath, value.ToString()); }
        }

        /// <summary>自動削除フラグ group属性</summary>
        public string strCleaningGroup
        {
            // Group attribute on the Cleaning element, one level above the Enabled child that
            // uiCleaning reads.
            get { return this.getValue(strCleaningGroupXPath); }
            set { this.setValue(strCleaningGroupXPath, value); }
        }

        /// <summary>自動削除フラグ user属性</summary>
        public string strCleaningUser
        {
            // Fixed attribute on the Cleaning element.
            get { return this.getValue(strCleaningUserXPath); }
            set { this.setValue(strCleaningUserXPath, value); }
        }

        /// <summary>自動削除の経過期間</summary>
	    public uint uiCleaningPeriod
        {
            // Stored independently of uiCleaningUnit; this class applies no range check to either
            // value before writing it.
            get { return getUintValue(strCleaningPeriodXPath); }
            set { this.setValue(strCleaningPeriodXPath, value.ToString()); }
        }

        /// <summary>自動削除の経過期間単位</summary>
	    public uint uiCleaningUnit
        {
            // The unit code sits under Cleaning/Unit; its meaning is left to the callers that
            // interpret it.
            get { return getUintValue(strCleaningUnitXPath); }
            set { this.setValue(strCleaningUnitXPath, value.ToString()); }
        }

        /// <summary>自動削除時の削除対象</summary>
	    public uint uiCleaningOption
        {
            // The deletion target code sits under Cleaning/Option; InitCustomData defaults it to
            // 1.
            get { return getUintValue(strCleaningOptionXPath); }
            set { this.setValue(strCleaningOptionXPath, value.ToString()); }
        }

        /// <summary>自動パージフラグ</summary>
	    public uint uiPurge
        {
            // Purge mirrors Cleaning: the flag is under Purge/Enabled and the attributes are on
            // Purge; InitCustomData defaults the flag to 0 and the period and unit to 1.
            get { return getUintValue(strPurgeXPath); }
            set { this.setValue(strPurgeXPath, value.ToString()); }
        }

        /// <summary>自動パージフラグ group属性</summary>
        public string strPurgeGroup
        {
            // Group attribute on the Purge element.
            get { return this.getValue(strPurgeGroupXPath); }
            set { this.setValue(strPurgeGroupXPath, value); }
        }

        /// <summary>自動パージフラグ user属性</summary>
        public string strPurgeUser
        {
            // Fixed attribute on the Purge element.
            get { return this.getValue(strPurgeUserXPath); }
            set { this.setValue(strPurgeUserXPath, value); }
        }

        /// <summary>自動パージの経過期間</summary>
	    public uint uiPurgePeriod
        {
            // The purge period is stored as decimal text under Purge/Period.
            get { return getUintValue(strPurgePeriodXPath); }
            set { this.setValue(strPurgePeriodXPath, value.ToString()); }
        }

        /// <summary>自動パージの経過期間単位</summary>
	    public uint uiPurgeUnit
        {
            // The purge unit is stored as decimal text under Purge/Unit.
            get { return getUintValue(strPurgeUnitXPath); }
            set { this.setValue(strPurgeUnitXPath, value.ToString()); }
        }
        
	    /// <summary>
	    /// Folder-level enabled flag stored under Attribultes/Enabled; InitCustomData turns it on
	    /// with 1.
	    /// </summary>
	    public uint uiEnabled
        {
            // Read through getUintValue like the other flags.
            get { return getUintValue(strEnabledXPath); }
            // Written as decimal text, so 0 is stored as "0" rather than removing the element.
            set { this.setValue(strEnabledXPath, value.ToString()); }
        }

        /// <summary>
        /// Group attribute on the Attribultes/Enabled element.
        /// </summary>
        public string strEnabledGroup
        {
            // Plain string pass-through to getValue.
            get { return this.getValue(strEnabledGroupXPath); }
            set { this.setValue(strEnabledGroupXPath, value); }
        }

        /// <summary>
        /// Fixed attribute on the Attribultes/Enabled element.
        /// </summary>
        public string strEnabledUser
        {
            // Plain string pass-through to getValue.
            get { return this.getValue(strEnabledUserXPath); }
            set { this.setValue(strEnabledUserXPath, value); }
        }

        /// <summary>表示名</summary>
	    public string strName
        {
            // The display name is read as raw element text with getValue, with no numeric
            // conversion.
            get { return getValue(strNameXPath); }
            // InitCustomData stores an empty string here.
            set { this.setValue(strNameXPath, value); }
        }

        /// <summary>表示名 group属性</summary>
        public string strNameGroup
        {
            // Group attribute on the Name element.
            get { return this.getValue(strNameGroupXPath); }
            set { this.setValue(strNameGroupXPath, value); }
        }

        /// <summary>表示名 user属性</summary>
        public string strNameUser
        {
            // Fixed attribute on the Name element.
            get { return this.getValue(strNameUserXPath); }
            set { this.setValue(strNameUserXPath, value); }
        }

        /// <summary>保存先フォルダパス</summary>
	    public string strPath
        {
            // The destination path is kept as text; InitCustomData blanks it along with the name.
            get { return getValue(strPathXPath); }
            set { this.setValue(strPathXPath, value); }
        }

        /// <summary>保存先フォルダパス group属性</summary>
        public string strPathGroup
        {
            // Group attribute on the Path element.
            get { return this.getValue(strPathGroupXPath); }
            set { this.setValue(strPathGroupXPath, value); }
        }

        /// <summary>保存先フォルダパス user属性</summary>
        public string strPathUser
        {
            // Fixed attribute on the Path element.
            get { return this.getValue(strPathUserXPath); }
            set { this.setValue(strPathUserXPath, value); }
        }

        /// <summary>暗号化設定</summary>
	    public uint uiEncryption
        {
            // Encryption flag; strPassword, uiEncryptionFormat and uiOwnership are related
            // settings, each with its own group and fixed attributes.
            get { return getUintValue(strEncryptionXPath); }
            set { this.setValue(strEncryptionXPath, value.ToString()); }
        }

        /// <summary>暗号化設定 group属性</summary>
        public string strEncryptionGroup
        {
            // Group attribute on the Encryption element.
            get { return this.getValue(strEncryptionGroupXPath); }
            set { this.setValue(strEncryptionGroupXPath, value); }
        }

        /// <summary>暗号化設定 user属性</summary>
        public string strEncryptionUser
        {
            // Fixed attribute on the Encryption element.
            get { return this.getValue(strEncryptionUserXPath); }
            set { this.setValue(strEncryptionUserXPath, value); }
        }

        /// <summary>暗号化パスワード</summary>
	    public string strPassword
        {
            // This class passes the password text to and from getValue and setValue without
            // changing it.
            get { return getValue(strPasswordXPath); }
            set { this.setValue(strPasswordXPath, value); }
        }
        /// <summary>暗号化パスワード group属性</summary>
        public string strPasswordGroup
        {
            // Group attribute on the Password element.
            get { return this.getValue(strPasswordGroupXPath); }
            set { this.setValue(strPasswordGroupXPath, value); }
        }
        /// <summary>暗号化パスワード user属性</summary>
        public string strPasswordUser
        {
            // Fixed attribute on the Password element.
            get { return this.getValue(strPasswordUserXPath); }
            set { this.setValue(strPasswordUserXPath, value); }
        }

        /// <summary>暗号化形式</summary>
	    public uint uiEncryptionFormat
        {
            // The format code sits under Attribultes/EncryptionFormat; InitCustomData defaults it
            // to 0.
            get { return getUintValue(strEncryptionFormatXPath); }
            set { this.setValue(strEncryptionFormatXPath, value.ToString()); }
        }

        /// <summary>暗号化形式 group属性</summary>
        public string strEncryptionFormatGroup
        {
            // Group attribute on the EncryptionFormat element.
            get { return this.getValue(strEncryptionFormatGroupXPath); }
            set { this.setValue(strEncryptionFormatGroupXPath, value); }
        }
        /// <summary>暗号化形式 user属性</summary>
        public string strEncryptionFormatUser
        {
            // Fixed attribute on the EncryptionFormat element.
            get { return this.getValue(strEncryptionFormatUserXPath); }
            set { this.setValue(strEncryptionFormatUserXPath, value); }
        }

        /// <summary>認証／復号方法</summary>
	    public uint uiOwnership
        {
            // The ownership code sits under Attribultes/Ownership; InitCustomData defaults it to
            // 0.
            get { return getUintValue(strOwnershipXPath); }
            set { this.setValue(strOwnershipXPath, value.ToString()); }
        }

        /// <summary>認証／復号方法 group属性</summary>
        public string strOwnershipGroup
        {
            // Group attribute on the Ownership element.
            get { return this.getValue(strOwnershipGroupXPath); }
            set { this.setValue(strOwnershipGroupXPath, value); }
        }

        /// <summary>認証／復号方法 user属性</summary>
        public string strOwnershipUser
        {
            // Fixed attribute on the Ownership element.
            get { return this.getValue(strOwnershipUserXPath); }
            set { this.setValue(strOwnershipUserXPath, value); }
        }

        /// <summary>利用機能</summary>
        public string strSupprotDocumentType
        {
            // Unlike the other Attribultes settings with numeric meaning, this one is handled as
            // text; InitCustomData blanks it.
            get { return getValue(strSupprotDocumentTypeXPath); }
            set { this.setValue(strSupprotDocumentTypeXPath, value); }
        }

        /// <summary>利用機能 group属性</summary>
        public string strSupprotDocumentTypeGroup
        {
            // Group attribute on the SupprotDocumentType element, reached through the
            // strSupprotDocumentGroupXPath constant.
            get { return this.getValue(strSupprotDocumentGroupXPath); }
            set { this.setValue(strSupprotDocumentGroupXPath, value); }
        }

        /// <summary>利用機能 user属性</summary>
        public string strSupprotDocumentTypeUser
        {
            // Fixed attribute on the SupprotDocumentType element.
            get { return this.getValue(strSupprotDocumentUserXPath); }
            set { this.setValue(strSupprotDocumentUserXPath, value); }
        }

        /// <summary>ローカルモードパス</summary>
        public string strOfflinePath
        {
            // LocalModePath text; InitCustomData blanks it only for ModuleType.typeDM.
            get { return getValue(strOfflinePathXPath); }
            set { this.setValue(strOfflinePathXPath, value); }
        }
        /// <summary>通知先</summary>
	    public uint uiNotifiacation
        {
            // The notification setting is the Notifiacation element's own text; InitCustomData
            // sets it to 1 only for ModuleType.typeTM.
            get { return getUintValue(strNotifiacationXPath); }
            set { this.setValue(strNotifiacationXPath, value.ToString()); }
        }
        /// <summary>通知先 group属性</summary>
        public string strNotifiacationGroup
        {
            // Group attribute on the Notifiacation element.
            get { return this.getValue(strNotifiacationGroupXPath); }
            set { this.setValue(strNotifiacationGroupXPath, value); }
        }

        /// <summary>通知先 user属性</summary>
        public string strNotifiacationUser
        {
            // Fixed attribute on the Notifiacation element.
            get { return this.getValue(strNotifiacationUserXPath); }
            set { this.setValue(strNotifiacationUserXPath, value); }
        }

        /// <summary>転送後自動メール送信</summary>
        public CfgFdFolderMail clsAutoMail
        {
            // Null when the document had no AutoSendViaEmail/Enabled element at construction. Only
            // the constructor creates this object, so adding that element later does not make the
            // property non-null.
            get { return _clsAutoMail; }
        }
        /// <summary>代替自動メール送信</summary>
        public CfgFdFolderMail clsAlternativeAutoMail
        {
            // Null unless AlternativeAutoMail/Enabled existed when the constructor ran; ApplyMail
            // writes edits back.
            get { return _clsAlternativeAutoMail; }
        }

        /// <summary>転送後自動FTP送信</summary>
        public CfgFdFolderFtp clsAutoFTP
        {
            // Null unless AutoSendViaFTP/Enabled existed at construction; edits to the returned
            // object stay in memory until ApplyFTP runs.
            get { return _clsAutoFTP; }
        }

        /// <summary>代替自動FTP送信</summary>
        public CfgFdFolderFtp clsAlternativeAutoFTP
        {
            // Null unless AlternativeAutoFTP/Enabled existed at construction; ApplyFTP writes it
            // back together with clsAutoFTP.
            get { return _clsAlternativeAutoFTP; }
        }
        /// <summary>しきい値フォルダ作成対象</summary>
        public uint uiApplytothemembers
        {
            // The getter clamps the stored value so callers only ever see 0 or 1.
            get
            {
                uint iFlg;
                // Read through getUintValue from GroupConfiguration/Applytothemembers.
                iFlg = getUintValue(strApplytothemembersXPath);
                // Any value other than 1 is reported as 0, so a stored 2 comes back as 0 while a
                // stored 1 stays 1.
                if (iFlg != 1) {
                    iFlg = 0;
                }
                return iFlg;

            }

            // The setter either updates the existing element or, for the value 1 only, builds the
            // element path by hand.
            set
            {
                try {
                    // When the element is absent, setValue is not used; the GroupConfiguration and
                    // Applytothemembers pair is created here instead.
                    if (getXmlNode(strApplytothemembersXPath) == null)
                    {
                        // With the element missing and a value other than 1, nothing is written.
                        if (value == 1)
                        {
                            // Builds GroupConfiguration with a single Applytothemembers child
                            // whose text is "1".
                            XmlElement objGroupConfigurationElement = XML.CreateElement("GroupConfiguration");
                            XmlElement objApplytomembersElement = XML.CreateElement("Applytothemembers");
                            objApplytomembersElement.InnerText = value.ToString();
                            // A clone of the child is appended, so objApplytomembersElement itself
                            // stays detached.
                            objGroupConfigurationElement.AppendChild(objApplytomembersElement.Clone());

                            // Selects the document's Folder root element, the parent under which
                            // strApplytothemembersXPath expects GroupConfiguration.
                            XmlNode objFoldertNode = XML.SelectSingleNode("Folder");
                            // A clone of the built element is attached. If no Folder root exists,
                            // the null node makes AppendChild throw, and the catch below swallows
                            // the exception before anything has been added.
                            objFoldertNode.AppendChild(objGroupConfigurationElement.Clone());
                        }
                    }
                    else
                    {
                        // When the element exists, any value, including 0, is written as decimal
                        // text.
                        setValue(strApplytothemembersXPath, value.ToString());
                    }
                }
                catch (Exception) {
                    // プロパティセット処理でこけると面倒はいので何もしない
                }
            }
        }
        /// <summary>同期可能時に実際のファイルフォルダ名を使用する設定</summary>
	    public uint uiSyncFolderName
        {
            // The setting is stored under Attribultes/SyncFolderName; InitCustomData resets it to
            // 0.
            get { return getUintValue(strSyncFolderNameXPath); }
            set { this.setValue(strSyncFolderNameXPath, value.ToString()); }
        }

        /// <summary>同期可能時に実際のファイルフォルダ名を使用する設定 group属性</summary>
        public string strSyncFolderNameGroup
        {
            // Group attribute on the SyncFolderName element.
            get { return this.getValue(strSyncFolderNameGroupXPath); }
            set { this.setValue(strSyncFolderNameGroupXPath, value); }
        }

        /// <summary>同期可能時に実際のファイルフォルダ名を使用する設定 user属性</summary>
        public string strSyncFolderNameUser
        {
            // Fixed attribute on the SyncFolderName element.
            get { return this.getValue(strSyncFolderNameUserXPath); }
            set { this.setValue(strSyncFolderNameUserXPath, value); }
        }
        #endregion

        #region コンストラクタ定義
        /// <summary>
        /// コンストラクタ
        /// </summary>
		public CfgFdFolder(XmlDocument xmlDoc)
			: base(xmlDoc)
		{
			// Holds each section's Enabled value; the three locals are shared by all four sections
			// and are refilled before each use.
			uint	uiValue;	//有効無効のステータス
			// Holds each section's Prompt value, refilled per section.
			uint	uiPrompt;	//プロンプト
			// Holds each section's Profile value, refilled per section.
			uint	uiProfile;	//プロファイル

            // 転送後自動メール送信
			XmlNode objNode = xmlDoc.SelectSingleNode(strAutoSubmitForMailXPath);
			//存在チェック
			if (objNode != null)
			{
				// The mail object exists only when the Enabled element is present; otherwise
				// _clsAutoMail stays null, and ApplyMail and InitCustomData skip it.
				_clsAutoMail = new CfgFdFolderMail();
				//値チェック
				if (!uint.TryParse(this.getValue(strAutoSubmitForMailXPath), out uiValue)) {
					// When the Enabled text does not parse as a uint, for example "abc" or "-1",
					// the value becomes int.MaxValue, which is 2147483647 as a uint; a text of "1"
					// yields 1.
					uiValue = int.MaxValue;
				}
				// The prompt value uses the same fallback of 2147483647.
				if (!uint.TryParse(this.getValue(strMailPromptXPath), out uiPrompt)) {
					uiPrompt = int.MaxValue;
				}
				// The profile value uses the same fallback of 2147483647.
				if (!uint.TryParse(this.getValue(strMailProfileXPath), out uiProfile)) {
					uiProfile = int.MaxValue;
				}
				// The enabled, group and fixed values go into the uiEnable, strGroup and strUser
				// fields, which CfgFdFolderMail and CfgFdFolderFtp both have by name.
				_clsAutoMail.uiEnable = uiValue;
                _clsAutoMail.strGroup = this.getValue(strAutoSubmitForMailGroupXPath);
                _clsAutoMail.strUser = this.getValue(strAutoSubmitForMailUserXPath);
				_clsAutoMail.uiMailProfile = uiProfile;
                // Both the single To text and the ToList entries are kept, and ApplyMail writes
                // both back.
                _clsAutoMail.strMailTo = this.getValue(strMailToXPath);
				// Each MailAddressInfo child of ToList becomes one CfgWfMailAddressInfo; when
				// there are none, the list is empty.
				_clsAutoMail.arrToList = this.GetMailAddressInfoList(STR_AUTO_TOLIST_MAILADDRESSINFO_XPATH);
                _clsAutoMail.strMailCc = this.getValue(strMailCcXPath);
				// Cc entries are read from CcList/MailAddressInfo in document order.
				_clsAutoMail.arrCcList = this.GetMailAddressInfoList(STR_AUTO_CCLIST_MAILADDRESSINFO_XPATH);
                _clsAutoMail.strMailBcc = this.getValue(strMailBccXPath);
				// Bcc entries are read from BccList/MailAddressInfo in document order.
				_clsAutoMail.arrBccList = this.GetMailAddressInfoList(STR_AUTO_BCCLIST_MAILADDRESSINFO_XPATH);
                _clsAutoMail.strMailSubject = this.getValue(strMailSubjectXPath);
                _clsAutoMail.strMailBody = this.getValue(strMailBodyXPath);
				_clsAutoMail.uiMailPrompt = uiPrompt;
			}

            // 代替自動メール送信
			objNode = xmlDoc.SelectSingleNode(strAlternativeAutoSubmitForMailXPath);
			//存在チェック
			if (objNode != null)
			{
				// Same construction as the auto mail block, but from the AlternativeAutoMail
				// element and its children.
				_clsAlternativeAutoMail = new CfgFdFolderMail();
				//値チェック
				if (!uint.TryParse(this.getValue(strAlternativeAutoSubmitForMailXPath), out uiValue)) {
					// Falls back to 2147483647 as in the auto mail block.
					uiValue = int.MaxValue;
				}
				if (!uint.TryParse(this.getValue(strAlternativeMailPromptXPath), out uiPrompt)) {
					uiPrompt = int.MaxValue;
				}
				if (!uint.TryParse(this.getValue(strAlternativeMailProfileXPath), out uiProfile)) {
					uiProfile = int.MaxValue;
				}

				_clsAlternativeAutoMail.uiEnable = uiValue;
                _clsAlternativeAutoMail.strGroup = this.getValue(strAlternativeAutoSubmitForMailGroupXPath);
                _clsAlternativeAutoMail.strUser = this.getValue(strAlternativeAutoSubmitForMailUserXPath);
				_clsAlternativeAutoMail.uiMailProfile = uiProfile;
                _clsAlternativeAutoMail.strMailTo = this.getValue(strAlternativeMailToXPath);
				// Address lists come from the ToList, CcList and BccList children of
				// AlternativeAutoMail.
				_clsAlternativeAutoMail.arrToList = this.GetMailAddressInfoList(STR_ALT_TOLIST_MAILADDRESSINFO_XPATH);
                _clsAlternativeAutoMail.strMailCc = this.getValue(strAlternativeMailCcXPath);
				_clsAlternativeAutoMail.arrCcList = this.GetMailAddressInfoList(STR_ALT_CCLIST_MAILADDRESSINFO_XPATH);
                _clsAlternativeAutoMail.strMailBcc = this.getValue(strAlternativeMailBccXPath);
				_clsAlternativeAutoMail.arrBccList = this.GetMailAddressInfoList(STR_ALT_BCCLIST_MAILADDRESSINFO_XPATH);
				_clsAlternativeAutoMail.strMailSubject = this.getValue(strAlternativeMailSubjectXPath);
				_clsAlternativeAutoMail.strMailBody = this.getValue(strAlternativeMailBodyXPath); 
				_clsAlternativeAutoMail.uiMailPrompt = uiPrompt;
			}

            // 転送後自動FTP送信
			objNode = xmlDoc.SelectSingleNode(strAutoSubmitForFTPXPath);
			//存在チェック
			if (objNode != null)
			{
				// The FTP object exists only when AutoSendViaFTP/Enabled is present.
				_clsAutoFTP = new CfgFdFolderFtp();
				//値チェック
				if (!uint.TryParse(this.getValue(strAutoSubmitForFTPXPath), out uiValue)) {
					// A non-numeric Enabled text becomes 2147483647, as for mail.
					uiValue = int.MaxValue;
				}
				if (!uint.TryParse(this.getValue(strFTPPromptXPath), out uiPrompt)) {
					uiPrompt = int.MaxValue;
				}
				if (!uint.TryParse(this.getValue(strFTPProfileXPath), out uiProfile)) {
					uiProfile = int.MaxValue;
				}

				_clsAutoFTP.uiEnable = uiValue;
                _clsAutoFTP.strGroup = this.getValue(strAutoSubmitForFTPGroupXPath);
                _clsAutoFTP.strUser = this.getValue(strAutoSubmitForFTPUserXPath);
				_clsAutoFTP.uiFTPProfile = uiProfile;
				// Each FTPInfo child of ProfileList becomes one CfgWfFTPInfo; the single Profile
				// number is kept alongside the list.
				_clsAutoFTP.arrFTPProfileList = this.GetFTPInfoList(STR_AUTO_PROFILELIST_FTPINFO_XPATH);
				_clsAutoFTP.uiFTPPrompt = uiPrompt;
			}

            // 代替自動FTP送信
			objNode = xmlDoc.SelectSingleNode(strAlternativeAutoSubmitForFTPXPath);
			//存在チェック
			if (objNode != null)
			{
				// Alternative FTP is read from AlternativeAutoFTP in the same order as the auto
				// FTP block.
				_clsAlternativeAutoFTP = new CfgFdFolderFtp();
				//値チェック
				if (!uint.TryParse(this.getValue(strAlternativeAutoSubmitForFTPXPath), out uiValue)) {
					uiValue = int.MaxValue;
				}
				if (!uint.TryParse(this.getValue(strAlternativeFTPPromptXPath), out uiPrompt)) {
					uiPrompt = int.MaxValue;
				}
				if (!uint.TryParse(this.getValue(strAlternativeFTPProfileXPath), out uiProfile)) {
					uiProfile = int.MaxValue;
				}

				_clsAlternativeAutoFTP.uiEnable = uiValue;
                _clsAlternativeAutoFTP.strGroup = this.getValue(strAlternativeAutoSubmitForFTPGroupXPath);
                _clsAlternativeAutoFTP.strUser = this.getValue(strAlternativeAutoSubmitForFTPUserXPath);
				_clsAlternativeAutoFTP.uiFTPProfile = uiProfile;
				// Profile entries come from AlternativeAutoFTP/ProfileList/FTPInfo.
				_clsAlternativeAutoFTP.arrFTPProfileList = this.GetFTPInfoList(STR_ALT_PROFILELIST_FTPINFO_XPATH);
				_clsAlternativeAutoFTP.uiFTPPrompt = uiPrompt;
			}
		}
        #endregion
		/// <summary>
        /// 転送後自動メール送信、代替自動メール送信系の設定値をメンバ変数から取得しXMLに上書きする
        /// </summary>
        //********************************************************************
        internal void ApplyMail()
        {
            // Only sections found at construction are written; a null object leaves that part of
            // the XML as it is.
            if (this._clsAutoMail != null)
            {
                // Numbers are written as decimal text, so a value that fell back at load time is
                // saved as "2147483647".
                this.setValue(strAutoSubmitForMailXPath, this._clsAutoMail.uiEnable.ToString());
                this.setValue(strAutoSubmitForMailGroupXPath, this._clsAutoMail.strGroup);
                this.setValue(strAutoSubmitForMailUserXPath, this._clsAutoMail.strUser);
                this.setValue(strMailProfileXPath, this._clsAutoMail.uiMailProfile.ToString());
                this.setValue(strMailToXPath, this._clsAutoMail.strMailTo);
                this.setValue(strMailCcXPath, this._clsAutoMail.strMailCc);
                this.setValue(strMailBccXPath, this._clsAutoMail.strMailBcc);
                this.setValue(strMailSubjectXPath, this._clsAutoMail.strMailSubject);
                this.setValue(strMailBodyXPath, this._clsAutoMail.strMailBody);
                this.setValue(strMailPromptXPath, this._clsAutoMail.uiMailPrompt.ToString());
                // The three lists are rewritten after the scalar values; each SetToList call
                // removes the list element's children and recreates one child per entry.
                this.SetToList(this._clsAutoMail.arrToList, AUTO_MAIL_TO_LIST);
                this.SetToList(this._clsAutoMail.arrCcList, AUTO_MAIL_CC_LIST);
                this.SetToList(this._clsAutoMail.arrBccList, AUTO_MAIL_BCC_LIST);
            }

            // Alternative mail is written the same way to the AlternativeAutoMail paths.
            if (this._clsAlternativeAutoMail != null)
            {
                this.setValue(strAlternativeAutoSubmitForMailXPath, this._clsAlternativeAutoMail.uiEnable.ToString());
                this.setValue(strAlternativeAutoSubmitForMailGroupXPath, this._clsAlternativeAutoMail.strGroup);
                this.setValue(strAlternativeAutoSubmitForMailUserXPath, this._clsAlternativeAutoMail.strUser);
                this.setValue(strAlternativeMailProfileXPath, this._clsAlternativeAutoMail.uiMailProfile.ToString());
                this.setValue(strAlternativeMailToXPath, this._clsAlternativeAutoMail.strMailTo);
                this.setValue(strAlternativeMailCcXPath, this._clsAlternativeAutoMail.strMailCc);
                this.setValue(strAlternativeMailBccXPath, this._clsAlternativeAutoMail.strMailBcc);
                this.setValue(strAlternativeMailSubjectXPath, this._clsAlternativeAutoMail.strMailSubject);
                this.setValue(strAlternativeMailBodyXPath, this._clsAlternativeAutoMail.strMailBody);
                this.setValue(strAlternativeMailPromptXPath, this._clsAlternativeAutoMail.uiMailPrompt.ToString());
                // The ALT_MAIL codes 3 to 5 select the AlternativeAutoMail list elements in
                // SetToList.
                this.SetToList(this._clsAlternativeAutoMail.arrToList, ALT_MAIL_TO_LIST);
                this.SetToList(this._clsAlternativeAutoMail.arrCcList, ALT_MAIL_CC_LIST);
                this.SetToList(this._clsAlternativeAutoMail.arrBccList, ALT_MAIL_BCC_LIST);
            }
        }
        //********************************************************************
        /// <summary>
        /// 転送後自動FTP送信系の設定値をメンバ変数から取得しXMLに上書きする
        /// </summary>
        //********************************************************************
        internal void ApplyFTP()
        {
            // Skipped when no AutoSendViaFTP/Enabled element was present at construction.
            if (this._clsAutoFTP != null)
            {
                this.setValue(strAutoSubmitForFTPXPath, this._clsAutoFTP.uiEnable.ToString());
                this.setValue(strAutoSubmitForFTPGroupXPath, this._clsAutoFTP.strGroup);
                this.setValue(strAutoSubmitForFTPUserXPath, this._clsAutoFTP.strUser);
                this.setValue(strFTPProfileXPath, this._clsAutoFTP.uiFTPProfile.ToString());
                this.setValue(strFTPPromptXPath, this._clsAutoFTP.uiFTPPrompt.ToString());
                // List code 6 selects AutoSendViaFTP/ProfileList in SetProfileList.
                this.SetProfileList(this._clsAutoFTP.arrFTPProfileList, AUTO_FTP_PROFILE_LIST);
            }

            // Alternative FTP is written the same way, with list code 7.
            if (this._clsAlternativeAutoFTP != null)
            {
                this.setValue(strAlternativeAutoSubmitForFTPXPath, this._clsAlternativeAutoFTP.uiEnable.ToString());
                this.setValue(strAlternativeAutoSubmitForFTPGroupXPath, this._clsAlternativeAutoFTP.strGroup);
                this.setValue(strAlternativeAutoSubmitForFTPUserXPath, this._clsAlternativeAutoFTP.strUser);
                this.setValue(strAlternativeFTPProfileXPath, this._clsAlternativeAutoFTP.uiFTPProfile.ToString());
                this.setValue(strAlternativeFTPPromptXPath, this._clsAlternativeAutoFTP.uiFTPPrompt.ToString());
                this.SetProfileList(this._clsAlternativeAutoFTP.arrFTPProfileList, ALT_FTP_PROFILE_LIST);
            }
        }
        //********************************************************************
        /// <summary>
        /// 保存先フォルダ編集画面Default
        /// </summary>
        /// <param name="emModuleType"></param>
        //********************************************************************
        internal void InitCustomData(ModuleType emModuleType) {
            
            // Each plain property assignment below writes straight to the XML through its setter,
            // unlike the sending objects further down.
            uiParent = 0;
            uiAutoDownload = 0;
            uiFormatConversion = 0;
            // Defaults of 1 are used here and for backup, cleaning option, period and unit, purge
            // period and unit, and enabled; the other numbers start at 0 and the texts at "".
            uiFormatConversionAudioFormat = 1;
            uiFormatConversionOriginalDeletion = 0;
            uiBuckup = 1;
            uiCleaning = 0;
            uiCleaningOption = 1;
            uiCleaningPeriod = 1;
            uiCleaningUnit = 1;
            uiPurge = 0;
            uiPurgePeriod = 1;
            uiPurgeUnit = 1;
            // The folder is switched on by default.
            uiEnabled = 1;
            strName = "";
            uiSyncFolderName = 0;
            strPath = "";
            uiEncryption = 0;
            strPassword = "";
            uiEncryptionFormat = 0;
            uiOwnership = 0;
            strSupprotDocumentType = "";
            strAutoDownloadGroup = "";
            strAutoDownloadUser = "";
            strBuckupGroup = "";
            strBuckupUser = "";
            strCleaningGroup = "";
            strCleaningUser = "";
            strEnabledGroup = "";
            strEnabledUser = "";
            strEncryptionGroup = "";
            strEncryptionUser = "";
            strFormatConversionGroup = "";
            strFormatConversionUser = "";
            strNameGroup = "";
            strNameUser = "";
            strSyncFolderNameGroup = "";
            strSyncFolderNameUser = "";
            strOwnershipGroup = "";
            strOwnershipUser = "";
            strPasswordGroup = "";
            strPasswordUser = "";
            strEncryptionFormatGroup = "";
            strEncryptionFormatUser = "";
            strPathGroup = "";
            strPathUser = "";
            strPurgeGroup = "";
            strPurgeUser = "";
            strSupprotDocumentTypeGroup = "";
            strSupprotDocumentTypeUser = "";

            // For typeDM the sending objects are blanked in memory only, so ApplyMail and ApplyFTP
            // must run afterwards for the XML to reflect it; null objects are skipped.
            if (emModuleType == ModuleType.typeDM)
            {
                // typeDM also blanks the LocalModePath text, which goes straight to the XML.
                this.strOfflinePath = "";
                if (this.clsAutoMail != null)
                {
                    this.clsAutoMail.strGroup = "";
                    this.clsAutoMail.strUser = "";
                    this.clsAutoMail.uiEnable = 0;
                    this.clsAutoMail.uiMailProfile = 0;
                    this.clsAutoMail.strMailTo = "";
                    this.clsAutoMail.strMailCc = "";
                    this.clsAutoMail.strMailBcc = "";
                    this.clsAutoMail.strMailSubject = "";
                    this.clsAutoMail.strMailBody = "";
                    this.clsAutoMail.uiMailPrompt = 0;
                    // Clear relies on the lists being non-null; the constructor fills them from
                    // GetMailAddressInfoList, which returns a new list even when nothing matches.
                    this.clsAutoMail.arrToList.Clear();
                    this.clsAutoMail.arrCcList.Clear();
                    this.clsAutoMail.arrBccList.Clear();
                }
                if (this.clsAlternativeAutoMail != null)
                {
                    this.clsAlternativeAutoMail.strGroup = "";
                    this.clsAlternativeAutoMail.strUser = "";
                    this.clsAlternativeAutoMail.uiEnable = 0;
                    this.clsAlternativeAutoMail.uiMailProfile = 0;
                    this.clsAlternativeAutoMail.strMailTo = "";
                    this.clsAlternativeAutoMail.strMailCc = "";
                    this.clsAlternativeAutoMail.strMailBcc = "";
                    this.clsAlternativeAutoMail.strMailSubject = "";
                    this.clsAlternativeAutoMail.strMailBody = "";
                    this.clsAlternativeAutoMail.uiMailPrompt = 0;
                    this.clsAlternativeAutoMail.arrToList.Clear();
                    this.clsAlternativeAutoMail.arrCcList.Clear();
                    this.clsAlternativeAutoMail.arrBccList.Clear();
                }
                if (this.clsAutoFTP != null)
                {
                    this.clsAutoFTP.strGroup = "";
                    this.clsAutoFTP.strUser = "";
                    this.clsAutoFTP.uiEnable = 0;
                    this.clsAutoFTP.uiFTPProfile = 0;
                    this.clsAutoFTP.uiFTPPrompt = 0;
                    // Empties the FTP profile entries; the profile element itself is rebuilt empty
                    // only on the next ApplyFTP.
                    this.clsAutoFTP.arrFTPProfileList.Clear();
                }
                if (this.clsAlternativeAutoFTP != null)
                {
                    this.clsAlternativeAutoFTP.strGroup = "";
                    this.clsAlternativeAutoFTP.strUser = "";
                    this.clsAlternativeAutoFTP.uiEnable = 0;
                    this.clsAlternativeAutoFTP.uiFTPProfile = 0;
                    this.clsAlternativeAutoFTP.uiFTPPrompt = 0;
                    this.clsAlternativeAutoFTP.arrFTPProfileList.Clear();
                }
            }
            else if (emModuleType == ModuleType.typeTM)
            {
                // typeTM sets notification to 1 with blank group and fixed attributes; other
                // module types get only the common defaults above.
                this.uiNotifiacation = 1;
                this.strNotifiacationGroup = "";
                this.strNotifiacationUser = "";
            }
        }
        //********************************************************************
        /// <summary>
        /// アドレス情報を取得
        /// </summary>
        /// <param name="mailAddressInfoXPath">xpath</param>
        /// <returns>アドレスリスト</returns>
        //********************************************************************
        private ArrayList GetMailAddressInfoList(string mailAddressInfoXPath)
        {
            // The list is returned even when empty, so callers receive an empty list rather than
            // null.
            ArrayList listMailAddressInfo = new ArrayList();

            // getXmlNodes finds every MailAddressInfo under the given list path; a null result is
            // treated as no entries.
            XmlNodeList xmlSelectNodes = this.getXmlNodes(mailAddressInfoXPath);
            // Declared once but overwritten by TryParse on every entry, which yields 0 when the
            // profile text fails to parse, so no value carries over from the previous entry.
            uint iProfile = 0;
            if (xmlSelectNodes != null) {
                foreach (XmlNode xmlNode in xmlSelectNodes)
                {
                    CfgWfMailAddressInfo mailAddressInfo = new CfgWfMailAddressInfo();

                    // Each attribute must be present: for a missing one the indexer returns null,
                    // and reading .Value throws a NullReferenceException.
                    mailAddressInfo.strName = xmlNode.Attributes[STR_LIMITED_ATTR_NAME].Value;
                    mailAddressInfo.strEmailAddress = xmlNode.Attributes[STR_LIMITED_ATTR_EMAILADDRESS].Value;
                    mailAddressInfo.strEntryId = xmlNode.Attributes[STR_LIMITED_ATTR_ENTRYID].Value;
                    mailAddressInfo.strNotesId = xmlNode.Attributes[STR_LIMITED_ATTR_NOTESID].Value;
                    mailAddressInfo.strNotesAddressBook = xmlNode.Attributes[STR_LIMITED_ATTR_NOTESADDRESS].Value;
                    mailAddressInfo.strType = xmlNode.Attributes[STR_LIMITED_ATTR_TYPE].Value;
                    // For example, profile="3" gives 3 and profile="x" gives 0.
                    UInt32.TryParse(xmlNode.Attributes[STR_LIMITED_ATTR_PROFILE].Value, out iProfile);
                    mailAddressInfo.uiProfile = iProfile;
                    

                    // Entries keep document order.
                    listMailAddressInfo.Add(mailAddressInfo);
                }
            }        
            return listMailAddressInfo;
        }

        //********************************************************************
        /// <summary>
        /// FTP情報を取得
        /// </summary>
        /// <param name="ftpInfoXPath">xpath</param>
        /// <returns>FTP情報リスト</returns>
        //********************************************************************
        private ArrayList GetFTPInfoList(string ftpInfoXPath)
        {
            // A new list is returned, empty rather than null, when nothing matches.
            ArrayList listFTPInfo = new ArrayList();
            string _value = string.Empty;
            uint _intValue = 0;

            XmlNodeList xmlSelectNodes = this.getXmlNodes(ftpInfoXPath);
            if (xmlSelectNodes != null) {
                foreach (XmlNode xmlNode in xmlSelectNodes)
                {
                    CfgWfFTPInfo ftpInfo = new CfgWfFTPInfo();
                    // The name, address and profile attributes must all exist, or reading .Value
                    // on a null attribute throws.
                    ftpInfo.strName = xmlNode.Attributes[STR_LIMITED_ATTR_NAME].Value;
                    ftpInfo.strAddress = xmlNode.Attributes[STR_LIMITED_ATTR_ADDRESS].Value;
                    _value = xmlNode.Attributes[STR_LIMITED_ATTR_PROFILE].Value;
                    // Unlike the mail reader, a failed parse does not force 0; uiProfile keeps
                    // whatever the new CfgWfFTPInfo starts with.
                    if (UInt32.TryParse(_value, out _intValue)) {
                        ftpInfo.uiProfile = _intValue;
                    }

                    // Entries keep document order.
                    listFTPInfo.Add(ftpInfo);
                }
            }
            return listFTPInfo;
        }
		//********************************************************************
		/// <summary>
		/// ToListを最新情報に上書き更新
		/// </summary>
		/// <param name="uiListType">送信タイプ</param>
		//********************************************************************
		private void SetToList(ArrayList arrToList, uint uiListType)
		{
			string	xPath = string.Empty;

			// Codes 0 to 2 pick the auto mail To, Cc and Bcc list elements, and codes 3 to 5 pick
			// the alternative ones.
			switch (uiListType) {
				// 転送後自動メール
				case AUTO_MAIL_TO_LIST: xPath = STR_AUTOMAIL_TOLIST_XPATH; break;
			    case AUTO_MAIL_CC_LIST: xPath = STR_AUTOMAIL_CCLIST_XPATH; break;
			    case AUTO_MAIL_BCC_LIST: xPath = STR_AUTOMAIL_BCCLIST_XPATH; break;
			    // 代替自動メール
				case ALT_MAIL_TO_LIST: xPath = STR_ALTMAIL_TOLIST_XPATH; break;
			    case ALT_MAIL_CC_LIST: xPath = STR_ALTMAIL_CCLIST_XPATH; break;
			    case ALT_MAIL_BCC_LIST: xPath = STR_ALTMAIL_BCCLIST_XPATH; break;
			}

			// If the list element itself is missing, nothing is written, so this method does not
			// create ToList, CcList or BccList.
			XmlNode xNode = this.getXmlNode(xPath);
			if (xNode != null) {
				this.removeChild(ref xNode);							//ToList子要素削除
				// One child is added per entry in list order, so the saved order matches the
				// in-memory list; arrToList must be non-null for Count.
				for (int i = 0; i < arrToList.Count; i++) {				//ToList子要素作成
					// Passes true here, while SetProfileList passes false for the FTP lists, so
					// the flag separates the two uses of CreateAddressInfoNode.
					this.CreateAddressInfoNode(xPath, true, arrToList[i]);
				}
			}
		}

		/// <summary>
		/// Rebuilds the ProfileList of the auto or alternative FTP section from the given entries,
		/// in the same remove-then-recreate way as SetToList.
		/// </summary>
		private void SetProfileList(ArrayList arrProfileList, uint uiListType)
		{
			string	xPath = string.Empty;

		    // Code 6 picks AutoSendViaFTP/ProfileList and code 7 picks
		    // AlternativeAutoFTP/ProfileList.
		    switch (uiListType) {
			    // 転送後自動FTP
                case AUTO_FTP_PROFILE_LIST: xPath = STR_AUTOFTP_PROFILELIST_XPATH; break;
                // 代替自動FTP
                case ALT_FTP_PROFILE_LIST: xPath = STR_ALTFTP_PROFILELIST_XPATH; break;
            }

            // A missing ProfileList element means the list is not saved.
            XmlNode xNode = this.getXmlNode(xPath);
			if (xNode != null) {
				// Children are removed before new ones are added, so repeated ApplyFTP calls do
				// not duplicate entries.
				this.removeChild(ref xNode);							//ProfileList子要素削除
				for (int i = 0; i < arrProfileList.Count; i++) {		//ProfileList子要素作成
					// Each entry is added in list order, with the flag set to false.
					this.CreateAddressInfoNode(xPath, false, arrProfileList[i]);
				}
			}
		}
	}
}

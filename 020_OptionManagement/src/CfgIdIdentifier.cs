/*
 * Gives property access to user and group identity values in an identity XML document, plus two
 * application status values held in a separate root document. The constructor builds every
 * identity XPath by prefixing a fixed suffix with strType. That lets one class serve both the
 * Author and Transcriptionist subclasses, which pass /Author or /Transcriptionist and then set
 * userType. Identity properties go through the inherited getValue and setValue. ApplicationStatus
 * values are read from a private copy of the root document's section, and written to both that
 * copy and the root. Setting strGroupName also calls OptionLock.ReplaceGourpLock on the root
 * document with userType, so userType must be set before that setter runs.
 */
using System;
using System.Xml;

namespace OptionManagement
{
    /// <summary>
    /// Identifierのクライアント用
    /// </summary>
    public class CfgIdIdentifier : XmlData
	{
		// プロキシを利用して内容を取得する.
		// User情報
		private const string strFirstNameXPath_suffix		= "/UserIdentifier/FirstName";			// /UserIdentifier/FirstName
		/// <summary>
		/// These are suffixes only and address nothing on their own. The constructor joins each to
		/// strType, so /Author plus /UserIdentifier/LastName gives /Author/UserIdentifier/LastName.
		/// </summary>
		private const string strLastNameXPath_suffix		= "/UserIdentifier/LastName";			// /UserIdentifier/LastName
		private const string strFullNameXPath_suffix		= "/UserIdentifier/FullName";			// /UserIdentifier/FullName
		private const string strNetworkEnvironmentXPath_suffix	= "/UserIdentifier/NetworkEnvironment";	// /UserIdentifier/NetworkEnvironment
		private const string strLoginIDXPath_suffix			= "/UserIdentifier/LoginID";			// /UserIdentifier/LoginID
		private const string strEmailAddressXPath_suffix	= "/UserIdentifier/EmailAddress";		// /UserIdentifier/EmailAddress
		private const string strPhoneNumberXPath_suffix		= "/UserIdentifier/PhoneNumber";		// /UserIdentifier/PhoneNumber
		private const string strDepartmentXPath_suffix		= "/UserIdentifier/Department";			// /UserIdentifier/Department
		private const string strUserNotesXPath_suffix		= "/UserIdentifier/Notes";				// /UserIdentifier/Notes
		private const string strGroupXPath_suffix			= "/UserIdentifier/Group";				// /UserIdentifier/Group

		// グループ情報
		private const string strGroupNameXPath_suffix		= "/GroupIdentifier/Name";				// /GroupIdentifier/Name
		/// <summary>
		/// Group values live under GroupIdentifier beside UserIdentifier, both below the same
		/// strType prefix.
		/// </summary>
		private const string strGroupNotesXPath_suffix		= "/GroupIdentifier/Notes";				// /GroupIdentifier/Notes

        // アプリケーション情報
		private const string strModuleVersionXPath			= "/ApplicationStatus/ModuleVersion";			// アプリケーションバージョン
		/// <summary>
		/// These two are evaluated against xmlApplicationStatus, whose root is the
		/// ApplicationStatus element, so they start at /ApplicationStatus and take no strType
		/// prefix.
		/// </summary>
		private const string strLastStartedDateTimeXPath	= "/ApplicationStatus/LastStartedDateTime";		// アプリケーション最終起動日時
		/// <summary>
		/// {0} is filled with strInformationType, so AuthorInformation gives
		/// /Profile/AuthorInformation/ApplicationStatus, which is looked up in the root document.
		/// </summary>
		private const string cstrApplicationStatusXPath		= "/Profile/{0}/ApplicationStatus";				// アプリケーション情報セクション

		// 共通
		private const string uiTypeXPath_suffix				= "/@type";								// /Author[@type]/@type ※type属性はcfgPOデータ再設定時に使用する。
		private const string uiEnableXPath_suffix			= "/@enable";							// /Author[@enable]/@enable 

		// 連結後のパス
		private string strFirstNameXPath;
		/// <summary>
		/// Filled once by the constructor and not changed afterwards; every identity property takes
		/// its path from these.
		/// </summary>
		private string strLastNameXPath;
		private string strFullNameXPath;
		private string strNetworkEnvironmentXPath;
		private string strLoginIDXPath;
		private string strEmailAddressXPath;
		private string strPhoneNumberXPath;
		private string strDepartmentXPath;
		private string strUserNotesXPath;
		private string strGroupXPath;
		private string strGroupNameXPath;
		private string strGroupNotesXPath;
		private string uiTypeXPath;
		private string uiEnableXPath;

		// ルートドキュメント
		private XmlDocument xmlRoot;
		// ユーザ種別
		protected UserType userType;
		// アプリケーション情報
		private XmlDocument xmlApplicationStatus;
		// ルートドキュメント内のアプリケーション情報セクションの親ノード
		private XmlNode xmlApplicationStatusParent;

        /// <summary>
        /// 取得：名前
        /// 設定：名前
        /// </summary>
        /// <value>名前</value>
        public string strFirstName
        {
            get
            {
                return this.getValue(strFirstNameXPath);
            }
            set
            {
                this.setValue(strFirstNameXPath, value);
            }
        }
        /// <summary>
        /// 取得：姓
        /// 設定：姓
        /// </summary>
        /// <value>姓</value>
        public string strLastName
        {
            get
            {
                return this.getValue(strLastNameXPath);
            }
            set
            {
                this.setValue(strLastNameXPath, value);
            }
        }
        /// <summary>
        /// 取得：名前（姓＋名前を表示）
        /// 設定：名前（姓＋名前を表示）
        /// </summary>
        /// <value>名前（姓＋名前を表示）</value>
        public string strFullName
        {
            get
            {
                return this.getValue(strFullNameXPath);
            }
            set
            {
                this.setValue(strFullNameXPath, value);
            }
        }

        /// <summary>
        /// 取得：ログインID
        /// 設定：ログインID
        /// </summary>
        /// <value>ログインID</value>
        public string strLoginID
        {
            get
            {
                return this.getValue(strLoginIDXPath);
            }
            set
            {
                this.setValue(strLoginIDXPath, value);
            }
        }
        /// <summary>
        /// 取得：Eメールアドレス
        /// 設定：Eメールアドレス
        /// </summary>
        /// <value>Eメールアドレス</value>
        public string strEmailAddress
        {
            get
            {
                return this.getValue(strEmailAddressXPath);
            }
            set
            {
                this.setValue(strEmailAddressXPath, value);
            }
        }
        /// <summary>
        /// 取得：電話番号
        /// 設定：電話番号
        /// </summary>
        /// <value>電話番号</value>
        public string strPhoneNumber
        {
            get
            {
                return this.getValue(strPhoneNumberXPath);
            }
            set
            {
                this.setValue(strPhoneNumberXPath, value);
            }
        }
        /// <summary>
        /// 取得：部署
        /// 設定：部署
        /// </summary>
        /// <value>部署</value>
        public string strDepartment
        {
            get
            {
                return this.getValue(strDepartmentXPath);
            }
            set
            {
                this.setValue(strDepartmentXPath, value);
            }
        }
        /// <summary>
        /// 取得：ネットワーク環境
        /// 設定：ネットワーク環境
        /// </summary>
        /// <value>ネットワーク環境</value>
        public string strNetworkEnvironment
        {
            get
            {
                return this.getValue(strNetworkEnvironmentXPath);
            }
            set
            {
                this.setValue(strNetworkEnvironmentXPath, value);
            }
        }
        /// <summary>
        /// 取得：ユーザーノート
        /// 設定：ユーザーノート
        /// </summary>
        /// <value>ユーザーノート</value>
		public string strUserNotes
		{
			get
			{
				return this.getValue(strUserNotesXPath);
			}
			set
			{
				this.setValue(strUserNotesXPath, value);
			}
		}
        /// <summary>
        /// 取得：グループ
        /// 設定：グループ
        /// </summary>
        /// <value>グループ</value>
        public string strGroup
        {
            get
            {
                return this.getValue(strGroupXPath);
            }
            set
            {
                this.setValue(strGroupXPath, value);
            }
        }

        /// <summary>
        /// 取得：アプリケーションバージョン
        /// 設定：アプリケーションバージョン
        /// </summary>
        /// <value>アプリケーションバージョン</value>
        public string strModuleVersion
        {
            get
            {
                // Returns an empty string when the section or the ModuleVersion node is missing.
                return this.getApplicationStatusValue(strModuleVersionXPath);
            }
            set
            {
                // The success flag of setApplicationStatusValue is dropped, so setting this when
                // the section or node is missing changes nothing and raises no error.
                this.setApplicationStatusValue(strModuleVersionXPath, value);
            }
        }

        /// <summary>
        /// 取得：アプリケーション最終起動日時
        /// </summary>
        public DateTime dtLastStartedDateTime
        {
            get
            {
                string strValue = this.getApplicationStatusValue(strLastStartedDateTimeXPath);
                // Read-only: there is no setter. The text comes from the ApplicationStatus copy
                // and is empty when the section was missing at construction;
                // DateTimeString.GetValue turns that text into the returned DateTime.
                return DateTimeString.GetValue(strValue);
            }
        }

        /// <summary>
        /// 取得：グループ名
        /// 設定：グループ名
        /// </summary>
        /// <value>グループ名</value>
        public string strGroupName
        {
            get
            {
                return this.getValue(strGroupNameXPath);
            }
            set
            {
                // The name is stored before the lock call, and that call receives xmlRoot rather
                // than the identity document.
                this.setValue(strGroupNameXPath, value);

                // リプレース実施.
                string strUser = value;
                // A null or empty group name falls back to the name of userType, so an Author
                // instance given an empty value passes Author.
                if (string.IsNullOrEmpty(strUser))
                {
                    strUser = userType.ToString();
                }
                OptionLock.ReplaceGourpLock(this.userType, this.xmlRoot, strUser);
            }
        }

        /// <summary>
        /// 取得：グループノート
        /// 設定：グループノート
        /// </summary>
        /// <value>グループノート</value>
		public string strGroupNotes
		{
			get
			{
				return this.getValue(strGroupNotesXPath);
			}
			set
			{
				this.setValue(strGroupNotesXPath, value);
			}
		}
        /// <summary>
        /// 取得：Author情報のタイプ.
        /// 設定：Author情報のタイプ.
        /// 0 : ローカル設定値
        /// 1 :5500プロキシ設定値
        /// 2 :7000プロキシ設定値
        /// </summary>
        /// <value>Author情報のタイプ.</value>
		public uint uiType
		{
			get
			{
                uint result;
                // TryParse fails on missing, empty, non-numeric, negative or too-large text. In
                // that case the getter returns int.MaxValue, 2147483647, which lies outside the
                // documented 0, 1 and 2.
                if (!uint.TryParse(this.getValue(uiTypeXPath), out result))
                {
                    result = int.MaxValue;
                }
                return result;
			}
			set
			{
                // Stored as decimal text, so a value written here reads back the same through the
                // getter.
                this.setValue(uiTypeXPath, value.ToString());
			}
		}
        /// <summary>
        /// 取得：有効か無効化を取得
        /// 設定：有効か無効化を設定
        /// </summary>
        /// <value></value>
		public uint uiEnable
		{
			get
			{
				uint result;
				// Same rule as uiType: a missing or unparsable enable attribute reads as
				// 2147483647 rather than 0.
				if (!uint.TryParse(this.getValue(this.uiEnableXPath), out result))
				{
					result = int.MaxValue;
				}
				return result;
			}
			set
			{
				this.setValue(this.uiEnableXPath, value.ToString());
			}
		}

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="xmlDoc">設定値を持ったXmlDocument</param>
        /// <param name="strType">Author or Transcription</param>
        /// <param name="strInformationType">AuthorInformation or TranscriptionInformation</param>
        /// <param name="xmlRootDoc">ルートドキュメントの情報</param>
        public CfgIdIdentifier(XmlDocument xmlDoc, string strType, string strInformationType, XmlDocument xmlRootDoc)
			: base(xmlDoc)
		{
			// パス連結.
			this.strFirstNameXPath			= strType + strFirstNameXPath_suffix;
			// Every path is strType followed by its suffix; with strType /Transcriptionist,
			// strGroupNameXPath becomes /Transcriptionist/GroupIdentifier/Name.
			this.strLastNameXPath			= strType + strLastNameXPath_suffix;
			this.strFullNameXPath			= strType + strFullNameXPath_suffix;
			this.strLoginIDXPath			= strType + strLoginIDXPath_suffix;
			this.strEmailAddressXPath		= strType + strEmailAddressXPath_suffix;
			this.strPhoneNumberXPath		= strType + strPhoneNumberXPath_suffix;
			this.strDepartmentXPath			= strType + strDepartmentXPath_suffix;
			this.strNetworkEnvironmentXPath	= strType + strNetworkEnvironmentXPath_suffix;
			this.strUserNotesXPath			= strType + strUserNotesXPath_suffix;
			this.strGroupXPath				= strType + strGroupXPath_suffix;

			this.strGroupNameXPath			= strType + strGroupNameXPath_suffix;
			this.strGroupNotesXPath			= strType + strGroupNotesXPath_suffix;
			
			this.uiTypeXPath				= strType + uiTypeXPath_suffix;
			this.uiEnableXPath				= strType + uiEnableXPath_suffix;

            // マスタースキーマLOCK情報操作用にルートドキュメントも受け取っておく
            this.xmlRoot = xmlRootDoc;

            // アプリケーション情報用にセクションを抽出しておく
            string appStatusXPath = string.Format(cstrApplicationStatusXPath, strInformationType);
            // SelectSingleNode is called on xmlRootDoc directly, so a null root document throws
            // NullReferenceException here.
            XmlNode appStatus = xmlRootDoc.SelectSingleNode(appStatusXPath);
            if (appStatus == null)
            {
                // With no ApplicationStatus section, the constructor stops here and leaves
                // xmlApplicationStatus and its parent null. The identity properties and xmlRoot
                // still work, while ApplicationStatus reads give empty strings and writes return
                // false.
                return;
            }
            // The section is loaded into a separate document for reading; setApplicationStatusValue
            // writes to both the copy and xmlRootDoc.
            this.xmlApplicationStatus = new XmlDocument();
            this.xmlApplicationStatus.LoadXml(appStatus.OuterXml);
            // The parent is kept so that writes can find the same node again in the root document
            // by a relative path.
            this.xmlApplicationStatusParent = appStatus.ParentNode;
        }

        /// <summary>
        /// ApplicationStatus項目の値を取得する
        /// </summary>
        /// <param name="strTarget">取得したいタグのXPath情報</param>
        /// <returns>取得結果</returns>
        private string getApplicationStatusValue(string strTarget)
        {
            if (this.xmlApplicationStatus == null)
            {
                return String.Empty;
            }

            XmlNode oTmpNode = this.xmlApplicationStatus.SelectSingleNode(strTarget);
            if (oTmpNode == null)
            {
                return String.Empty;
            }

            return oTmpNode.InnerText;
        }

        /// <summary>
        /// ApplicationStatus項目に値を設定する
        /// </summary>
        /// <param name="strTarget">設定したいタグのXPath情報</param>
        /// <param name="strValue">設定値</param>
        /// <returns>取得結果</returns>
        private bool setApplicationStatusValue(string strTarget, string strValue)
        {
            if (this.xmlApplicationStatus == null)
            {
                return false;
            }

            // A false return means the node is missing from the copy, and nothing is written to
            // the root document in that case.
            XmlNode oTmpNode = this.xmlApplicationStatus.SelectSingleNode(strTarget);
            if (oTmpNode == null)
            {
                return false;
            }

            oTmpNode.InnerText = strValue;
            // The copy is written first. A leading dot then makes the path relative to the parent,
            // so /ApplicationStatus/ModuleVersion becomes ./ApplicationStatus/ModuleVersion and
            // finds the matching node in xmlRoot. If that node is absent there, only the copy
            // holds the new value and true is still returned.
            XmlNode oRootNode = this.xmlApplicationStatusParent.SelectSingleNode("." + strTarget);
            if (oRootNode != null)
            {
                oRootNode.InnerText = strValue;
            }
            return true;
        }
    }

    /// <summary>
    /// CfgIdAuthorIdentifier 
    /// </summary>
    public class CfgIdAuthorIdentifier : CfgIdIdentifier
	{
		private const string strAuthorInfo = "AuthorInformation";

        ///  <summary>
        /// Constructor
        /// </summary>
        /// <param name="xmlDoc">設定値が格納されたDoc値</param>
        /// <param name="xmlRootDoc">設定値が格納されたルートDoc値</param>
        public CfgIdAuthorIdentifier(XmlDocument xmlDoc, XmlDocument xmlRootDoc)
        : base(xmlDoc, "/Author", strAuthorInfo, xmlRootDoc)
        {
            // Set after the base constructor has run, so userType is not yet Author inside that
            // constructor; only later calls such as the strGroupName setter see it.
            this.userType = UserType.Author;
        }
    }
    /// <summary>
    /// TranscriptionistのIdentifier情報
    /// </summary>
    public class CfgIdTranscriptionistIdentifier : CfgIdIdentifier
	{
		private const string strTranscInfo = "TranscriptionInformation";

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xmlDoc">読み込んだIdentifierファイルのデータ</param>
        /// <param name="xmlRootDoc">読み込んだIdentifierファイルのルートデータ</param>
        public CfgIdTranscriptionistIdentifier(XmlDocument xmlDoc, XmlDocument xmlRootDoc)
        : base(xmlDoc, "/Transcriptionist", strTranscInfo, xmlRootDoc)
        {
            // Same order as the Author subclass: the base constructor runs with /Transcriptionist
            // and TranscriptionInformation, then userType is set.
            this.userType = UserType.Transcriptionist;
        }
    }
}

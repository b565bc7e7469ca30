/*
 * Reads and writes one FTP profile held in an XML document whose paths start at /Profile, with
 * each property mapped to one element or attribute through the inherited getValue and setValue.
 * Numeric settings (id, useReceive, port, SSL, passive mode, delete file) are written as decimal
 * text and parsed back with UInt32.TryParse, returning 2147483647 when the stored text does not
 * parse. Text settings pass through unchanged. The protocol setter is the only member here that
 * builds XML structure itself. After writing, it reads the value back and, if that gives an empty
 * string, appends a Protocol element under ServerInformation and writes again.
 */
using System;
using System.Xml;
using OptionXML;

namespace OptionManagement
{
	/// <summary>
	/// FTPプロファイルオプションの情報を管理するクラス
	/// </summary>
	public class CfgMfFTPProfile : XmlData
	{
		#region 定数定義
			#region プロファイル情報
			/// <summary>
			/// プロファイル・ID属性取得XPath
			/// </summary>
			private const	String	strProfileIdXPath = @"/Profile/@id";
			/// <summary>
			/// プロファイル・受信利用属性取得XPath
			/// </summary>
			private const	String	strProfileUseReceiveXPath = @"/Profile/@useReceive";
			/// <summary>
			/// プロファイル名XPath
			/// </summary>
			private const	String	strProfileNameXPath = @"/Profile/ProfileName";
			/// <summary>
			/// プロファイル名グループ属性取得XPath
			/// </summary>
			private const	String	strProfileNameGroupXPath = @"/Profile/ProfileName/@group";
			/// <summary>
			/// プロファイル名個人属性取得XPath
			/// </summary>
			private const	String	strProfileNameUserXPath = @"/Profile/ProfileName/@fixed";
			/// <summary>
			/// ログインIDXPath
			/// </summary>
			private const	String	strLoginIDXPath = @"/Profile/LoginID";
			/// <summary>
			/// ログインIDグループ属性取得XPath
			/// </summary>
			private const	String	strLoginIDGroupXPath = @"/Profile/LoginID/@group";
			/// <summary>
			/// ログインID個人属性取得XPath
			/// </summary>
			private const	String	strLoginIDUserXPath = @"/Profile/LoginID/@fixed";
			/// <summary>
			/// パスワードXPath
			/// </summary>
			private const	String	strPasswordXPath = @"/Profile/Password";
			/// <summary>
			/// パスワードグループ属性取得XPath
			/// </summary>
			private const	String	strPasswordGroupXPath = @"/Profile/Password/@group";
			/// <summary>
			/// パスワード個人属性取得XPath
			/// </summary>
			private const	String	strPasswordUserXPath = @"/Profile/Password/@fixed";
		
			/// <summary>
			/// サーバ情報グループ属性取得XPath
			/// </summary>
			private const	String	strServerInformationGroupXPath = @"/Profile/ServerInformation/@group";
			/// <summary>
			/// サーバ情報XPath
			/// </summary>
			private const	String	strServerInformationXPath = @"/Profile/ServerInformation";
			/// <summary>
			/// サーバ情報個人属性取得XPath
			/// </summary>
			private const	String	strServerInformationUserXPath = @"/Profile/ServerInformation/@fixed";
			/// <summary>
			/// サーバ情報プロトコル取得XPath
			/// </summary>
			private const	String	strServerInformationProtocolXPath = @"/Profile/ServerInformation/Protocol";
			/// <summary>
			/// サーバ情報アドレスXPath
			/// </summary>
			private const	String	strServerInformationAddressXPath = @"/Profile/ServerInformation/Address";
			/// <summary>
			/// サーバ情報ポート取得XPath
			/// </summary>
			private const	String	strServerInformationPortXPath = @"/Profile/ServerInformation/Port";
			/// <summary>
			/// サーバ情報SSL取得XPath
			/// </summary>
			private const	String	strServerInformationSSLXPath = @"/Profile/ServerInformation/SSL";

			/// <summary>
			/// ディレクトリグループ属性取得XPath
			/// </summary>
			private const	String	strDirectryGroupXPath = @"/Profile/Directry/@group";
			/// <summary>
			/// ディレクトリ個人属性取得XPath
			/// </summary>
			private const	String	strDirectryUserXPath = @"/Profile/Directry/@fixed";
			/// <summary>
			/// ディレクトリ／ディクテーション取得XPath
			/// </summary>
			private const	String	strDirectryForDictationXPath = @"/Profile/Directry/ForDictation";
			/// <summary>
			/// ディレクトリ／社内取得XPath
			/// </summary>
			private const	String	strDirectryForDocumentXPath = @"/Profile/Directry/ForDocument";

			/// <summary>
			/// 詳細グループ属性取得XPath
			/// </summary>
			private const	String	strDetailGroupXPath = @"/Profile/Detail/@group";
			/// <summary>
			/// 詳細個人属性取得XPath
			/// </summary>
			private const	String	strDetailUserXPath = @"/Profile/Detail/@fixed";
			/// <summary>
			/// 詳細／パッシブモード取得XPath
			/// </summary>
			private const	String	strDetailPassiveModeXPath = @"/Profile/Detail/PassiveMode";
			/// <summary>
			/// 詳細／ダウンロード後ファイルを削除取得XPath
			/// </summary>
			private const	String	strDetailDeleteFileXPath = @"/Profile/Detail/DeleteFile";

			/// <summary>
			/// 最終更新日XPath
			/// </summary>
			private const	String	strProfileLastDateTimeXPath = @"/Profile/LastDateTime";
		#endregion
		#endregion

		#region public変数
		#region プロファイル情報
		/// <summary>
		/// 属性：プロファイルID
		/// 入力チェック：なし
		/// </summary>
		public UInt32 uiProfileId
		{
			// Parses the id attribute as an unsigned decimal. For example "12" gives 12, while "",
			// "-3" or "abc" fail and give the fallback below.
			get
			{
				UInt32	uiValue;
				if(UInt32.TryParse( getValue(strProfileIdXPath),out uiValue) == false){
					// With this fallback, a result of 2147483647 cannot tell a stored value of
					// that size apart from text that did not parse.
					uiValue = 2147483647;
				}
				return uiValue;
			}
			// Writes the number as plain decimal digits, which the getter parses back to the same
			// value.
			set
			{
				setValue(strProfileIdXPath, value.ToString());
			}
		}
		/// <summary>
		/// 属性：プロファイル・受信利用
		/// 入力チェック：なし
		/// </summary>
		public UInt32 uiProfileUseReceive
		{
			// The useReceive attribute is a number, not a boolean, so text such as "true" fails to
			// parse and yields 2147483647.
			get
			{
				UInt32	uiValue;
				if(UInt32.TryParse( getValue(strProfileUseReceiveXPath),out uiValue) == false){
					uiValue = 2147483647;
				}
				return uiValue;
			}
			// Any UInt32 is accepted; no check limits it to a particular set of flag values.
			set
			{
				setValue(strProfileUseReceiveXPath, value.ToString());
			}
		}
		#endregion
		#region プロファイル基本情報
		/// <summary>
		/// 要素：プロファイル名を取得/設定する
		/// </summary>
		public String strProfileName
		{
			// Text settings come back exactly as getValue gives them, with no trimming, parsing or
			// defaulting in this class.
			get
			{
				return getValue(strProfileNameXPath);
			}
			set
			{
				setValue(strProfileNameXPath, value);
			}
		}
		/// <summary>
		/// 属性：プロファイル名のグループ属性を取得/設定する
		/// </summary>
		public String strProfileNameGroup
		{
			get
			{
				return getValue(strProfileNameGroupXPath);
			}
			set
			{
				setValue(strProfileNameGroupXPath, value);
			}
		}
		/// <summary>
		/// 属性：プロファイル名の個人属性を取得/設定する
		/// </summary>
		public String strProfileNameUser
		{
			get
			{
				return getValue(strProfileNameUserXPath);
			}
			set
			{
				setValue(strProfileNameUserXPath, value);
			}
		}

		/// <summary>
		/// 要素：ログインIDを取得/設定する
		/// </summary>
		public String strLoginID
		{
			// The login ID is kept as free text with no format check here.
			get
			{
				return getValue(strLoginIDXPath);
			}
			set
			{
				setValue(strLoginIDXPath, value);
			}
		}
		/// <summary>
		/// 属性：ログインIDのグループ属性を取得/設定する
		/// </summary>
		public String strLoginIDGroup
		{
			get
			{
				return getValue(strLoginIDGroupXPath);
			}
			set
			{
				setValue(strLoginIDGroupXPath, value);
			}
		}
		/// <summary>
		/// 属性：ログインIDの個人属性を取得/設定する
		/// </summary>
		public String strLoginIDUser
		{
			get
			{
				return getValue(strLoginIDUserXPath);
			}
			set
			{
				setValue(strLoginIDUserXPath, value);
			}
		}
		/// <summary>
		/// 要素：パスワードを取得/設定する
		/// </summary>
		public String strPassword
		{
			// The password goes through the same getValue and setValue calls as any other text,
			// and this class applies no conversion to it.
			get
			{
				return getValue(strPasswordXPath);
			}
			set
			{
				setValue(strPasswordXPath, value);
			}
		}
		/// <summary>
		/// 属性：パスワードのグループ属性を取得/設定する
		/// </summary>
		public String strPasswordGroup
		{
			get
			{
				return getValue(strPasswordGroupXPath);
			}
			set
			{
				setValue(strPasswordGroupXPath, value);
			}
		}
		/// <summary>
		/// 属性：パスワードの個人属性を取得/設定する
		/// </summary>
		public String strPasswordUser
		{
			get
			{
				return getValue(strPasswordUserXPath);
			}
			set
			{
				setValue(strPasswordUserXPath, value);
			}
		}

		/// <summary>
		/// 属性：サーバ情報のグループ属性を取得/設定する
		/// </summary>
		public String strServerInformationGroup
		{
			get
			{
				return getValue(strServerInformationGroupXPath);
			}
			set
			{
				setValue(strServerInformationGroupXPath, value);
			}
		}
		/// <summary>
		/// 属性：サーバ情報の個人属性を取得/設定する
		/// </summary>
		public String strServerInformationUser
		{
			get
			{
				return getValue(strServerInformationUserXPath);
			}
			set
			{
				setValue(strServerInformationUserXPath, value);
			}
		}
		/// <summary>
		/// 要素：プロトコルを取得/設定する
		/// </summary>
		public String strServerInformationProtocol
		{
			// The protocol is text here, unlike the numeric protocol of the mail profile, so no
			// parse fallback applies.
			get
			{
				return getValue(strServerInformationProtocolXPath);
			}
			// Writes first, then reads back through the getter to see whether the write produced a
			// non-empty value.
			set
			{
				setValue(strServerInformationProtocolXPath, value);
				//中身が空の場合は、作ってやる。
				if(strServerInformationProtocol == String.Empty){
					// Finds the ServerInformation element that will receive the new Protocol
					// child; the branch relies on that element being present in the document.
					XmlNode xmlNode1 = XML.SelectSingleNode(strServerInformationXPath);
					// The element is created from the same XmlDocument that XML refers to, so it
					// can be appended to that document's nodes.
					XmlNode xmlNode2 = XML.CreateElement("Protocol");
					// The new Protocol becomes the last child of ServerInformation.
					xmlNode1.AppendChild(xmlNode2);
					// The same value is written again now that a Protocol element exists under
					// ServerInformation.
					setValue(strServerInformationProtocolXPath, value);
				}
			}
		}
		/// <summary>
		/// 要素：アドレスを取得/設定する
		/// </summary>
		public String strServerInformationAddress
		{
			get
			{
				return getValue(strServerInformationAddressXPath);
			}
			set
			{
				setValue(strServerInformationAddressXPath, value);
			}
		}
		/// <summary>
		/// 要素：ポートを取得/設定する
		/// </summary>
		public UInt32 uiServerInformationPort
		{
			// Ports are parsed without a range check: "21" gives 21, "70000" gives 70000, and ""
			// gives 2147483647.
			get
			{
				UInt32	uiValue;
				if(UInt32.TryParse( getValue(strServerInformationPortXPath),out uiValue) == false){
					uiValue = 2147483647;
				}
				return uiValue;
			}
			// Any UInt32 is written, including values outside the usual port range.
			set
			{
				setValue(strServerInformationPortXPath, value.ToString());
			}
		}
		/// <summary>
		/// 要素：SSLを取得/設定する
		/// </summary>
		public UInt32 uiServerInformationSSL
		{
			// SSL is stored as a number; text that does not parse as an unsigned decimal yields
			// 2147483647.
			get
			{
				UInt32	uiValue;
				if(UInt32.TryParse( getValue(strServerInformationSSLXPath),out uiValue) == false){
					uiValue = 2147483647;
				}
				return uiValue;
			}
			set
			{
				setValue(strServerInformationSSLXPath, value.ToString());
			}
		}

		/// <summary>
		/// 属性：ディレクトリのグループ属性を取得/設定する
		/// </summary>
		public String strDirectryGroup
		{
			// Directry keeps the spelling of the element name in its XPath, and the path matches
			// only an element spelled exactly that way.
			get
			{
				return getValue(strDirectryGroupXPath);
			}
			set
			{
				setValue(strDirectryGroupXPath, value);
			}
		}
		/// <summary>
		/// 属性：ディレクトリの個人属性を取得/設定する
		/// </summary>
		public String strDirectryUser
		{
			get
			{
				return getValue(strDirectryUserXPath);
			}
			set
			{
				setValue(strDirectryUserXPath, value);
			}
		}
		/// <summary>
		/// 要素：ディクテーションを取得/設定する
		/// </summary>
		public String strDirectryForDictation
		{
			get
			{
				return getValue(strDirectryForDictationXPath);
			}
			set
			{
				setValue(strDirectryForDictationXPath, value);
			}
		}
		/// <summary>
		/// 要素：社内を取得/設定する
		/// </summary>
		public String strDirectryForDocument
		{
			get
			{
				return getValue(strDirectryForDocumentXPath);
			}
			set
			{
				setValue(strDirectryForDocumentXPath, value);
			}
		}

		/// <summary>
		/// 属性：詳細のグループ属性を取得/設定する
		/// </summary>
		public String strDetailGroup
		{
			get
			{
				return getValue(strDetailGroupXPath);
			}
			set
			{
				setValue(strDetailGroupXPath, value);
			}
		}
		/// <summary>
		/// 属性：詳細の個人属性を取得/設定する
		/// </summary>
		public String strDetailUser
		{
			get
			{
				return getValue(strDetailUserXPath);
			}
			set
			{
				setValue(strDetailUserXPath, value);
			}
		}
		/// <summary>
		/// 要素：パッシブモードを取得/設定する
		/// </summary>
		public UInt32 uiDetailPassiveMode
		{
			// Passive mode is numeric with the same fallback, so a result of 2147483647 means the
			// text did not parse.
			get
			{
				UInt32	uiValue;
				if(UInt32.TryParse( getValue(strDetailPassiveModeXPath),out uiValue) == false){
					uiValue = 2147483647;
				}
				return uiValue;
			}
			set
			{
				setValue(strDetailPassiveModeXPath, value.ToString());
			}
		}
		/// <summary>
		/// 要素：ダウンロード後ファイルを削除を取得/設定する
		/// </summary>
		public UInt32 uiDetailDeleteFile
		{
			// Delete file follows the same rule: "0" gives 0, and unparsable text gives
			// 2147483647.
			get
			{
				UInt32	uiValue;
				if(UInt32.TryParse( getValue(strDetailDeleteFileXPath),out uiValue) == false){
					uiValue = 2147483647;
				}
				return uiValue;
			}
			set
			{
				setValue(strDetailDeleteFileXPath, value.ToString());
			}
		}
		#endregion
		#region 付加項目
		/// <summary>
		/// 要素：最終更新日
		/// </summary>
		public String strLastDateTime
		{
			// The last update time is stored and returned as text, and no setter here updates it.
			get
			{
				return getValue(strProfileLastDateTimeXPath);
			}
			set
			{
				setValue(strProfileLastDateTimeXPath, value);
			}
		}
		#endregion
		#endregion

		#region コンストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="xmlDoc">XML文書</param>
		public CfgMfFTPProfile(XmlDocument xmlDoc) : base(xmlDoc)
        {}
		#endregion
    }

}

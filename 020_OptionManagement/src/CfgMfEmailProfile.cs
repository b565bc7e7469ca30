/*
 * Reads and writes one mail profile held in an XML document whose paths start at /Profile, passing
 * XPath constants to the getValue and setValue members inherited from XmlData. Each property goes
 * to the document on every get and set. Numeric settings are written as decimal text and parsed
 * back with UInt32.TryParse, which yields 2147483647 whenever the text does not parse. The Detail
 * settings are handed out as a CfgMfEmailProfileDetail built fresh from the document on each read.
 * They are written back field by field only when an object is assigned to clsDetail, so edits
 * follow a read, change, assign order. Many settings carry a group and a fixed attribute beside
 * their value, each reached through its own XPath.
 */
using System;
using System.Xml;
using OptionXML;

namespace OptionManagement
{
	/// <summary>
	/// メールプロファイルオプションの情報を管理するクラス
	/// </summary>
	public class CfgMfEmailProfile : XmlData
	{
		#region 定数定義

			/// <summary>
			/// プロファイル・デフォルト属性取得XPath
			/// </summary>
			private const	String	strProfileDefaultXPath = @"/Profile/@default";
			/// <summary>
			/// プロファイル・ID属性取得XPath
			/// </summary>
			private const	String	strProfileIdXPath = @"/Profile/@id";

			/// <summary>
			/// プロトコルXPath
			/// </summary>
			private const	String	strProtocolXPath = @"/Profile/Protocol";

			/// <summary>
			/// プロファイル名XPath
			/// </summary>
			private const	String	strProfileNameXPath = @"/Profile/ProfileName";
			/// <summary>
			/// プロファイル名グループ属性XPath
			/// </summary>
			private const	String	strProfileNameGroupXPath = @"/Profile/ProfileName/@group";
			/// <summary>
			/// プロファイル名個人属性XPath
			/// </summary>
			private const	String	strProfileNameUserXPath = @"/Profile/ProfileName/@fixed";

			/// <summary>
			/// ユーザ名XPath
			/// </summary>
			private const	String	strUserNameXPath = @"/Profile/UserName";
			/// <summary>
			/// ユーザ名グループ属性XPath
			/// </summary>
			private const	String	strUserNameGroupXPath = @"/Profile/UserName/@group";
			/// <summary>
			/// ユーザ名個人属性XPath
			/// </summary>
			private const	String	strUserNameUserXPath = @"/Profile/UserName/@fixed";

			/// <summary>
			/// アドレスXPath
			/// </summary>
			private const	String	strAddressXPath = @"/Profile/Address";
			/// <summary>
			/// アドレスグループ属性XPath
			/// </summary>
			private const	String	strAddressGroupXPath = @"/Profile/Address/@group";
			/// <summary>
			/// アドレス個人属性XPath
			/// </summary>
			private const	String	strAddressUserXPath = @"/Profile/Address/@fixed";

			/// <summary>
			/// サーバ情報グループ属性XPaht
			/// </summary>
			private const	String	strServerInformationGroupXPath = @"/Profile/ServerInformation/@group";
			/// <summary>
			/// サーバ情報個人属性XPaht
			/// </summary>
			private const	String	strServerInformationUserXPath = @"/Profile/ServerInformation/@fixed";
			/// <summary>
			/// サーバ情報入力XPath
			/// </summary>
			private const	String	strServerInformationIncommingXPath = @"/Profile/ServerInformation/Incomming";
			/// <summary>
			/// サーバ情報出力XPath
			/// </summary>
			private const	String	strServerInformationOutgoingXPath = @"/Profile/ServerInformation/Outgoing";

			/// <summary>
			/// アカウント名XPath
			/// </summary>
			private const	String	strAccountNameXPath = @"/Profile/AccountName";
			/// <summary>
			/// アカウント名グループ属性XPath
			/// </summary>
			private const	String	strAccountNameGroupXPath = @"/Profile/AccountName/@group";
			/// <summary>
			/// アカウント名個人属性XPath
			/// </summary>
			private const	String	strAccountNameUserXPath = @"/Profile/AccountName/@fixed";

			/// <summary>
			/// パスワードXPath
			/// </summary>
			private const	String	strPasswordXPath = @"/Profile/Password";
			/// <summary>
			/// パスワードグループ属性XPath
			/// </summary>
			private const	String	strPasswordGroupXPath = @"/Profile/Password/@group";
			/// <summary>
			/// パスワード個人属性XPath
			/// </summary>
			private const	String	strPasswordUserXPath = @"/Profile/Password/@fixed";

			/// <summary>
			/// サービスプロパイダXPath
			/// </summary>
			private const	String	strServiceProviderXPath = @"/Profile/ServiceProvider";
			/// <summary>
			/// サービスプロパイダグループ属性XPath
			/// </summary>
			private const	String	strServiceProviderGroupXPath = @"/Profile/ServiceProvider/@group";
			/// <summary>
			/// サービスプロパイダ個人属性XPath
			/// </summary>
			private const	String	strServiceProviderUserXPath = @"/Profile/ServiceProvider/@fixed";
			
			/// <summary>
			/// 詳細XPath
			/// </summary>
			private const	String	strDetailXPath = @"/Profile/Detail";
			/// <summary>
			/// 詳細／接続認証XPath
			/// </summary>
			private const	String	strDetailConnectionUseDialupXPath = @"/Profile/Detail/Connection/UseDialup";
			/// <summary>
			/// 詳細／接続認証グループ属性XPath
			/// </summary>
			private const	String	strDetailConnectionGroupXPath = @"/Profile/Detail/Connection/@group";
			/// <summary>
			/// 詳細／接続認証個人属性XPath
			/// </summary>
			private const	String	strDetailConnectionUserXPath = @"/Profile/Detail/Connection/@fixed";
			/// <summary>
			/// 詳細／ダイアルアップ接続XPath
			/// </summary>
			private const	String	strDetailConnectionDialupXPath = @"/Profile/Detail/Connection/Dialup";

			/// <summary>
			/// 詳細／送信サーバ認証XPath
			/// </summary>
			private const	String	strDetailOutgoingServerAuthenticationXPath = @"/Profile/Detail/OutgoingServer/Authentication";
			/// <summary>
			/// 詳細／送信サーバ認証グループ属性XPath
			/// </summary>
			private const	String	strDetailOutgoingServerGroupXPath = @"/Profile/Detail/OutgoingServer/@group";
			/// <summary>
			/// 詳細／送信サーバ認証個人属性XPath
			/// </summary>
			private const	String	strDetailOutgoingServerUserXPath = @"/Profile/Detail/OutgoingServer/@fixed";
			/// <summary>
			/// 詳細／送信サーバ認証種類XPath
			/// </summary>
			private const	String	strDetailOutgoingServerValueXPath = @"/Profile/Detail/OutgoingServer/Value";
			/// <summary>
			/// 詳細／送信サーバ認証Name
			/// </summary>
			private const	String	strDetailOutgoingServerNameXPath = @"/Profile/Detail/OutgoingServer/Name";
			/// <summary>
			/// 詳細／送信サーバ認証Nameグループ属性XPath
			/// </summary>
			private const	String	strDetailOutgoingServerNameGroupXPath = @"/Profile/Detail/OutgoingServer/Name/@group";
			/// <summary>
			/// 詳細／送信サーバ認証Name個人属性XPath
			/// </summary>
			private const	String	strDetailOutgoingServerNameUserXPath = @"/Profile/Detail/OutgoingServer/Name/@fixed";
			/// <summary>
			/// 詳細／送信サーバ認証Pass
			/// </summary>
			private const	String	strDetailOutgoingServerPassXPath = @"/Profile/Detail/OutgoingServer/Pass";
			/// <summary>
			/// 詳細／送信サーバ認証パス名グループ属性XPath
			/// </summary>
			private const	String	strDetailOutgoingServerPassGroupXPath = @"/Profile/Detail/OutgoingServer/Pass/@group";
			/// <summary>
			/// 詳細／送信サーバ認証パス名個人属性XPath
			/// </summary>
			private const	String	strDetailOutgoingServerPassUserXPath = @"/Profile/Detail/OutgoingServer/Pass/@fixed";
			
			/// <summary>
			/// 詳細／受信サーバ保存XPath
			/// </summary>
			private const	String	strDetailDeliveryServerSaveXPath = @"/Profile/Detail/Delivery/ServerSave";
			/// <summary>
			/// 詳細／受信サーバ保存グループ属性XPath
			/// </summary>
			private const	String	strDetailDeliveryGroupXPath = @"/Profile/Detail/Delivery/@group";
			/// <summary>
			/// 詳細／受信サーバ保存個人属性XPath
			/// </summary>
			private const	String	strDetailDeliveryUserXPath = @"/Profile/Detail/Delivery/@fixed";
			
			/// <summary>
			/// 詳細／ポート設定グループ属性XPath
			/// </summary>
			private const	String	strDetailPortSettingGroupXPath = @"/Profile/Detail/PortSetting/@group";
			/// <summary>
			/// 詳細／ポート設定個人属性XPath
			/// </summary>
			private const	String	strDetailPortSettingUserXPath = @"/Profile/Detail/PortSetting/@fixed";
			/// <summary>
			/// 詳細／ポート設定SMTPポート番号XPath
			/// </summary>
			private const	String	strDetailPortSettingSMTPPortXPath = @"/Profile/Detail/PortSetting/SMTPPort";
			/// <summary>
			/// 詳細／ポート設定SMTPSSL接続有無XPath
			/// </summary>
			private const	String	strDetailPortSettingSMTPSSLXPath = @"/Profile/Detail/PortSetting/SMTPSSL";
			/// <summary>
			/// 詳細／ポート設定POPポート番号XPath
			/// </summary>
			private const	String	strDetailPortSettingPOPPortXPath = @"/Profile/Detail/PortSetting/POPPort";
			/// <summary>
			/// 詳細／ポート設定POPSSL接続有無XPath
			/// </summary>
			private const	String	strDetailPortSettingPOPSSLXPath = @"/Profile/Detail/PortSetting/POPSSL";

			/// <summary>
			/// 最終更新日XPath
			/// </summary>
			private const	String	strProfileLastDateTimeXPath = @"/Profile/LastDateTime";
		#endregion

		#region private変数

			/// <summary>
			/// Holds the CfgMfEmailProfileDetail most recently built by the clsDetail getter. Each
			/// get replaces it with a new instance, and the setter neither reads nor updates it, so
			/// it does not track what was last written.
			/// </summary>
			private	CfgMfEmailProfileDetail		_clsDetail;

		#endregion

		#region public変数
		#region プロファイル情報
		/// <summary>
		/// 属性：デフォルトプロファイルフラグ
		/// 入力チェック：なし
		/// </summary>
		public UInt32 uiProfileDefault
		{
			// Reads the default attribute of Profile and parses it as an unsigned decimal. For
			// example "1" gives 1, and " 1 " also gives 1 because surrounding white space is
			// accepted. "-1", "yes", empty text or "4294967296" (too large for UInt32) fail and
			// fall through to the fallback below.
			get
			{
				UInt32	uiValue;
				if(UInt32.TryParse( getValue(strProfileDefaultXPath),out uiValue) == false){
					// With this fallback, a result of 2147483647 cannot tell a stored value of
					// that size apart from text that did not parse.
					uiValue = 2147483647;
				}
				return uiValue;
			}
			// Writes the number as plain decimal digits, because uint.ToString adds no group
			// separators, so the getter parses it back to the same value.
			set
			{
				setValue(strProfileDefaultXPath, value.ToString());
			}
		}
		/// <summary>
		/// 属性：プロファイルID
		/// 入力チェック：なし
		/// </summary>
		public UInt32 uiProfileId
		{
			// Applies the same parse-or-fallback rule as uiProfileDefault to the id attribute of
			// Profile; the id is not checked for range or uniqueness here.
			get
			{
				UInt32	uiValue;
				if(UInt32.TryParse( getValue(strProfileIdXPath),out uiValue) == false){
					uiValue = 2147483647;
				}
				return uiValue;
			}
			// Any UInt32 is accepted and written, including values above 2147483647 such as
			// 4000000000, which still fit UInt32 and read back unchanged.
			set
			{
				setValue(strProfileIdXPath, value.ToString());
			}
		}
		#endregion
		#region プロファイル基本情報
		/// <summary>
		/// 要素：プロトコルを取得/設定する
		/// </summary>
		public UInt32 uiProtocol
		{
			// Protocol is a child element rather than an attribute but uses the same fallback;
			// this class does not interpret which number means which protocol.
			get
			{
				UInt32	uiValue;
				if(UInt32.TryParse( getValue(strProtocolXPath),out uiValue) == false){
					uiValue = 2147483647;
				}
				return uiValue;
			}
			set
			{
				setValue(strProtocolXPath, value.ToString());
			}
		}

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
			// The value goes to setValue unchanged; this class checks neither length, format nor
			// null.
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
			// The group and fixed properties use their own XPaths to the attributes of the
			// ProfileName element, separate from the element text handled by strProfileName.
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
		/// 要素：ユーザ名を取得/設定する
		/// </summary>
		public String strUserName
		{
			get
			{
				return getValue(strUserNameXPath);
			}
			set
			{
				setValue(strUserNameXPath, value);
			}
		}
		/// <summary>
		/// 属性：ユーザ名のグループ属性を取得/設定する
		/// </summary>
		public String strUserNameGroup
		{
			get
			{
				return getValue(strUserNameGroupXPath);
			}
			set
			{
				setValue(strUserNameGroupXPath, value);
			}
		}
		/// <summary>
		/// 属性：ユーザ名の個人属性を取得/設定する
		/// </summary>
		public String strUserNameUser
		{
			get
			{
				return getValue(strUserNameUserXPath);
			}
			set
			{
				setValue(strUserNameUserXPath, value);
			}
		}

		/// <summary>
		/// 要素：メールアドレスを取得/設定する
		/// </summary>
		public String strAddress
		{
			// The address is kept as free text; nothing here checks that it is a well-formed mail
			// address.
			get
			{
				return getValue(strAddressXPath);
			}
			set
			{
				setValue(strAddressXPath, value);
			}
		}
		/// <summary>
		/// 属性：メールアドレスのグループ属性を取得/設定する
		/// </summary>
		public String strAddressGroup
		{
			get
			{
				return getValue(strAddressGroupXPath);
			}
			set
			{
				setValue(strAddressGroupXPath, value);
			}
		}
		/// <summary>
		/// 属性：メールアドレスの個人属性を取得/設定する
		/// </summary>
		public String strAddressUser
		{
			get
			{
				return getValue(strAddressUserXPath);
			}
			set
			{
				setValue(strAddressUserXPath, value);
			}
		}
		/// <summary>
		/// 属性：サーバ情報のグループ属性を取得/設定する
		/// </summary>
		public String strServerInformationGroup
		{
			// The group and fixed attributes sit on the ServerInformation container. They are the
			// only such pair for server settings, since the Incomming and Outgoing children have
			// no attribute properties of their own.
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
		/// 要素：受信サーバ情報を取得/設定する
		/// </summary>
		public String strServerInformationIncomming
		{
			// Incomming keeps the spelling of the element name in its XPath, and the path matches
			// only an element spelled exactly that way.
			get
			{
				return getValue(strServerInformationIncommingXPath);
			}
			set
			{
				setValue(strServerInformationIncommingXPath, value);
			}
		}
		/// <summary>
		/// 要素：送信サーバ情報を取得/設定する
		/// </summary>
		public String strServerInformationOutgoing
		{
			get
			{
				return getValue(strServerInformationOutgoingXPath);
			}
			set
			{
				setValue(strServerInformationOutgoingXPath, value);
			}
		}
		/// <summary>
		/// 要素：アカウント名を取得/設定する
		/// </summary>
		public String strAccountName
		{
			get
			{
				return getValue(strAccountNameXPath);
			}
			set
			{
				setValue(strAccountNameXPath, value);
			}
		}
		/// <summary>
		/// 属性：アカウント名のグループ属性を取得/設定する
		/// </summary>
		public String strAccountNameGroup
		{
			get
			{
				return getValue(strAccountNameGroupXPath);
			}
			set
			{
				setValue(strAccountNameGroupXPath, value);
			}
		}
		/// <summary>
		/// 属性：アカウント名の個人属性を取得/設定する
		/// </summary>
		public String strAccountNameUser
		{
			get
			{
				return getValue(strAccountNameUserXPath);
			}
			set
			{
				setValue(strAccountNameUserXPath, value);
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
		/// 要素：サービスプロパイダを取得/設定する
		/// </summary>
		public String strServiceProvider
		{
			get
			{
				return getValue(strServiceProviderXPath);
			}
			set
			{
				setValue(strServiceProviderXPath, value);
			}
		}
		/// <summary>
		/// 属性：サービスプロパイダのグループ属性を取得/設定する
		/// </summary>
		public String strServiceProviderGroup
		{
			get
			{
				return getValue(strServiceProviderGroupXPath);
			}
			set
			{
				setValue(strServiceProviderGroupXPath, value);
			}
		}
		/// <summary>
		/// 属性：サービスプロパイダの個人属性を取得/設定する
		/// </summary>
		public String strServiceProviderUser
		{
			get
			{
				return getValue(strServiceProviderUserXPath);
			}
			set
			{
				setValue(strServiceProviderUserXPath, value);
			}
		}
		#endregion
		#region プロファイル詳細情報
		/// <summary>
		/// 詳細情報のクラスを取得する
		/// </summary>
		public CfgMfEmailProfileDetail clsDetail
		{
			// Builds a new detail object on every read by pulling each Detail setting from the
			// document. Two reads therefore give two separate objects, and changes to either one
			// reach the document only when an object is assigned back through the setter below.
			get
			{
				// The new instance is also stored in _clsDetail, replacing whatever an earlier
				// read left there.
				_clsDetail = new CfgMfEmailProfileDetail();

				// One parse target is reused for every numeric field. Each TryParse overwrites it,
				// setting it to 0 on failure, before the fallback check, so no value carries over
				// from one field to the next.
				UInt32	uiValue;

				//詳細／接続認証
				if(UInt32.TryParse( getValue(strDetailConnectionUseDialupXPath),out uiValue) == false){
					// UseDialup falls back to 2147483647 like the top-level numeric properties;
					// empty text, for example, ends up here.
					uiValue = 2147483647;
				}
				_clsDetail.uiConnectionUseDialup = uiValue;
				//詳細／接続認証グループ属性
				_clsDetail.strConnectionGroup = getValue(strDetailConnectionGroupXPath);
				//詳細／接続認証個人属性
				_clsDetail.strConnectionUser = getValue(strDetailConnectionUserXPath);

				//詳細／ダイアルアップ接続
				_clsDetail.strConnectionDialup = getValue(strDetailConnectionDialupXPath);

				//詳細／送信サーバ認証
				if(UInt32.TryParse( getValue(strDetailOutgoingServerAuthenticationXPath),out uiValue) == false){
					uiValue = 2147483647;
				}
				// Authentication and Value under OutgoingServer are parsed separately, each
				// falling back on its own failure, so one bad value leaves the other intact.
				_clsDetail.uiOutgoingServerAuthentication = uiValue;
				//詳細／送信サーバ認証グループ属性
				_clsDetail.strOutgoingServerGroup = getValue(strDetailOutgoingServerGroupXPath);
				//詳細／送信サーバ認証個人属性
				_clsDetail.strOutgoingServerUser = getValue(strDetailOutgoingServerUserXPath);
				//詳細／送信サーバ認証種類
				if(UInt32.TryParse( getValue(strDetailOutgoingServerValueXPath),out uiValue) == false){
					uiValue = 2147483647;
				}
				_clsDetail.uiOutgoingServerValue = uiValue;
				//詳細／送信サーバ認証Name
				_clsDetail.strOutgoingServerName = getValue(strDetailOutgoingServerNameXPath);
				//詳細／送信サーバ認証Nameグループ属性
				_clsDetail.strOutgoingServerNameGroup = getValue(strDetailOutgoingServerNameGroupXPath);
				//詳細／送信サーバ認証Name個人属性
				_clsDetail.strOutgoingServerNameUser = getValue(strDetailOutgoingServerNameUserXPath);
				//詳細／送信サーバ認証Pass
				_clsDetail.strOutgoingServerPass = getValue(strDetailOutgoingServerPassXPath);
				//詳細／送信サーバ認証パス名グループ属性
				_clsDetail.strOutgoingServerPassGroup = getValue(strDetailOutgoingServerPassGroupXPath);
				//詳細／送信サーバ認証パス個人属性
				_clsDetail.strOutgoingServerPassUser = getValue(strDetailOutgoingServerPassUserXPath);
				
				//詳細／受信サーバ保存
				if(UInt32.TryParse( getValue(strDetailDeliveryServerSaveXPath),out uiValue) == false){
					uiValue = 2147483647;
				}
				// ServerSave follows the same rule; "0" gives 0, which stays distinct from the
				// fallback.
				_clsDetail.uiDeliveryServerSave = uiValue;
				//詳細／受信サーバ保存グループ属性
				_clsDetail.strDeliveryGroup = getValue(strDetailDeliveryGroupXPath);
				//詳細／受信サーバ保存個人属性
				_clsDetail.strDeliveryUser = getValue(strDetailDeliveryUserXPath);
			
				//詳細／ポート設定グループ属性
				_clsDetail.strPortSettingGroup = getValue(strDetailPortSettingGroupXPath);
				//詳細／ポート設定個人属性
				_clsDetail.strPortSettingUser = getValue(strDetailPortSettingUserXPath);
				//詳細／ポート設定SMTPポート番号
				if(UInt32.TryParse( getValue(strDetailPortSettingSMTPPortXPath),out uiValue) == false){
					// Ports are parsed without a range check: "587" gives 587, "70000" gives
					// 70000, and "" gives 2147483647.
					uiValue = 2147483647;
				}
				_clsDetail.uiPortSettingSMTPPort = uiValue;
				//詳細／ポート設定SMTPSSL接続有無XPath
				if(UInt32.TryParse( getValue(strDetailPortSettingSMTPSSLXPath),out uiValue) == false){
					// The SSL flags are numbers, not booleans, so text such as "true" fails to
					// parse and yields 2147483647.
					uiValue = 2147483647;
				}
				_clsDetail.uiPortSettingSMTPSSL = uiValue;
				//詳細／ポート設定POPポート番号
				if(UInt32.TryParse( getValue(strDetailPortSettingPOPPortXPath),out uiValue) == false){
					uiValue = 2147483647;
				}
				_clsDetail.uiPortSettingPOPPort = uiValue;
				//詳細／ポート設定POPSSL接続有無XPath
				if(UInt32.TryParse( getValue(strDetailPortSettingPOPSSLXPath),out uiValue) == false){
					uiValue = 2147483647;
				}
				_clsDetail.uiPortSettingPOPSSL = uiValue;

				// The caller receives the same instance that _clsDetail now refers to; changing
				// its properties alters that object but not the XML.
				return _clsDetail;
			}
			// Writes every field of the given detail object back to its XPath, numbers as decimal
			// text and strings as they are, in the order the getter reads them. The value must not
			// be null, because its first field is read at once. A freshly constructed
			// CfgMfEmailProfileDetail writes "0" for every numeric field, since uint fields start
			// at 0. To change one setting while keeping the others, start from an object returned
			// by the getter.
			set
			{
				//詳細／接続認証
				setValue(strDetailConnectionUseDialupXPath,value.uiConnectionUseDialup.ToString());
				//詳細／接続認証グループ属性
				setValue(strDetailConnectionGroupXPath,value.strConnectionGroup);
				//詳細／接続認証個人属性
				setValue(strDetailConnectionUserXPath,value.strConnectionUser);

				//詳細／ダイアルアップ接続
				setValue(strDetailConnectionDialupXPath,value.strConnectionDialup);

				//詳細／送信サーバ認証
				setValue(strDetailOutgoingServerAuthenticationXPath,value.uiOutgoingServerAuthentication.ToString());
				//詳細／送信サーバ認証グループ属性
				setValue(strDetailOutgoingServerGroupXPath,value.strOutgoingServerGroup);
				//詳細／送信サーバ認証個人属性
				setValue(strDetailOutgoingServerUserXPath,value.strOutgoingServerUser);
				//詳細／送信サーバ認証種類
				setValue(strDetailOutgoingServerValueXPath,value.uiOutgoingServerValue.ToString());
				//詳細／送信サーバ認証Name
				setValue(strDetailOutgoingServerNameXPath,value.strOutgoingServerName);
				//詳細／送信サーバ認証Nameグループ属性
				setValue(strDetailOutgoingServerNameGroupXPath,value.strOutgoingServerNameGroup);
				//詳細／送信サーバ認証Name個人属性
				setValue(strDetailOutgoingServerNameUserXPath,value.strOutgoingServerNameUser);
				//詳細／送信サーバ認証パス
				setValue(strDetailOutgoingServerPassXPath,value.strOutgoingServerPass);
				//詳細／送信サーバ認証パグループ属性
				setValue(strDetailOutgoingServerPassGroupXPath,value.strOutgoingServerPassGroup);
				//詳細／送信サーバ認証パス個人属性
				setValue(strDetailOutgoingServerPassUserXPath,value.strOutgoingServerPassUser);
				
				//詳細／受信サーバ保存
				setValue(strDetailDeliveryServerSaveXPath,value.uiDeliveryServerSave.ToString());
				//詳細／受信サーバ保存グループ属性
				setValue(strDetailDeliveryGroupXPath,value.strDeliveryGroup);
				//詳細／受信サーバ保存個人属性
				setValue(strDetailDeliveryUserXPath,value.strDeliveryUser);
			
				//詳細／ポート設定グループ属性
				setValue(strDetailPortSettingGroupXPath,value.strPortSettingGroup);
				//詳細／ポート設定個人属性
				setValue(strDetailPortSettingUserXPath,value.strPortSettingUser);
				//詳細／ポート設定SMTPポート番号
				setValue(strDetailPortSettingSMTPPortXPath,value.uiPortSettingSMTPPort.ToString());
				//詳細／ポート設定SMTPSSL接続有無XPath
				setValue(strDetailPortSettingSMTPSSLXPath,value.uiPortSettingSMTPSSL.ToString());
				//詳細／ポート設定POPポート番号
				setValue(strDetailPortSettingPOPPortXPath,value.uiPortSettingPOPPort.ToString());
				//詳細／ポート設定POPSSL接続有無XPath
				setValue(strDetailPortSettingPOPSSLXPath,value.uiPortSettingPOPSSL.ToString());
			}
		}
		#endregion
		#region 付加項目
		/// <summary>
		/// 要素：最終更新日
		/// </summary>
		public String strLastDateTime
		{
			// The last update time is stored and returned as text. This class neither formats nor
			// parses it, and no other setter here updates it.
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
		public CfgMfEmailProfile(XmlDocument xmlDoc) : base(xmlDoc)
        {}
		#endregion
    }
    /// <summary>
    /// メールプロファイルオプションの詳細情報を管理するクラス
    /// </summary>
    public class CfgMfEmailProfileDetail
	{
		#region private変数
		/// <summary>
		/// Plain storage for the Detail settings with no link to an XML document. A new instance
		/// starts with every uint field at 0 and every string field null until set.
		/// </summary>
		private	uint			_uiConnectionUseDialup;
		private	string			_strConnectionGroup;
		private	string			_strConnectionUser;
		private	string			_strConnectionDialup;
		private	uint			_uiOutgoingServerAuthentication;
		private	string			_strOutgoingServerGroup;
		private	string			_strOutgoingServerUser;
		private	uint			_uiOutgoingServerValue;
		private	string			_strOutgoingServerName;
		private	string			_strOutgoingServerNameGroup;
		private	string			_strOutgoingServerNameUser;
		private	string			_strOutgoingServerPass;
		private	string			_strOutgoingServerPassGroup;
		private	string			_strOutgoingServerPassUser;
		private	uint			_uiDeliveryServerSave;
		private	string			_strDeliveryGroup;
		private	string			_strDeliveryUser;
		private	string			_strPortSettingGroup;
		private	string			_strPortSettingUser;
		/// <summary>
		/// The port and SSL fields are uint like the other numeric settings, so they hold whatever
		/// the profile getter parsed, including the fallback 2147483647.
		/// </summary>
		private	uint			_uiPortSettingSMTPPort;
		private	uint			_uiPortSettingSMTPSSL;
		private	uint			_uiPortSettingPOPPort;
		private	uint			_uiPortSettingPOPSSL;
		#endregion

		#region public変数

		#region 詳細設定情報
		#region 詳細／接続認証
		/// <summary>
		/// 詳細／接続認証情報を取得/設定する
		/// </summary>
		public uint uiConnectionUseDialup
		{
			// Like every property in this class, this passes straight through to its backing
			// field, with no validation or change tracking.
			get
			{
				return _uiConnectionUseDialup;
			}
			set
			{
				_uiConnectionUseDialup = value;
			}
		}
		/// <summary>
		/// 詳細／接続認証のグループ属性を取得/設定する
		/// </summary>
		public string strConnectionGroup
		{
			get
			{
				return _strConnectionGroup;
			}
			set
			{
				_strConnectionGroup = value;
			}
		}
		/// <summary>
		/// 詳細／接続認証の個人属性を取得/設定する
		/// </summary>
		public string strConnectionUser
		{
			get
			{
				return _strConnectionUser;
			}
			set
			{
				_strConnectionUser = value;
			}
		}
		#endregion
		#region 詳細／ダイアルアップ接続
		/// <summary>
		/// 詳細／ダイアルアップ接続を取得/設定する
		/// </summary>
		public string strConnectionDialup
		{
			// The dialup setting is held as text, while UseDialup is a number; the two are stored
			// and written independently.
			get
			{
				return _strConnectionDialup;
			}
			set
			{
				_strConnectionDialup = value;
			}
		}
		#endregion
		#region 詳細／送信サーバ認証
		/// <summary>
		/// 詳細／送信サーバ認証を取得/設定する
		/// </summary>
		public uint uiOutgoingServerAuthentication
		{
			get
			{
				return _uiOutgoingServerAuthentication;
			}
			set
			{
				_uiOutgoingServerAuthentication = value;
			}
		}
		/// <summary>
		/// 詳細／送信サーバ認証のグループ属性を取得/設定する
		/// </summary>
		public string strOutgoingServerGroup
		{
			get
			{
				return _strOutgoingServerGroup;
			}
			set
			{
				_strOutgoingServerGroup = value;
			}
		}
		/// <summary>
		/// 詳細／送信サーバ認証の個人属性を取得/設定する
		/// </summary>
		public string strOutgoingServerUser
		{
			get
			{
				return _strOutgoingServerUser;
			}
			set
			{
				_strOutgoingServerUser = value;
			}
		}
		/// <summary>
		/// 詳細／送信サーバ認証種類を取得/設定する
		/// </summary>
		public uint uiOutgoingServerValue
		{
			get
			{
				return _uiOutgoingServerValue;
			}
			set
			{
				_uiOutgoingServerValue = value;
			}
		}
		/// <summary>
		/// 詳細／送信サーバ認証Nameを取得/設定する
		/// </summary>
		public string strOutgoingServerName
		{
			get
			{
				return _strOutgoingServerName;
			}
			set
			{
				_strOutgoingServerName = value;
			}
		}
		/// <summary>
		/// 詳細／送信サーバ認証Nameのグループ属性を取得/設定する
		/// </summary>
		public string strOutgoingServerNameGroup
		{
			get
			{
				return _strOutgoingServerNameGroup;
			}
			set
			{
				_strOutgoingServerNameGroup = value;
			}
		}
		/// <summary>
		/// 詳細／送信サーバ認証Nameの個人属性を取得/設定する
		/// </summary>
		public string strOutgoingServerNameUser
		{
			get
			{
				return _strOutgoingServerNameUser;
			}
			set
			{
				_strOutgoingServerNameUser = value;
			}
		}
		/// <summary>
		/// 詳細／送信サーバ認証Passを取得/設定する
		/// </summary>
		public string strOutgoingServerPass
		{
			get
			{
				return _strOutgoingServerPass;
			}
			set
			{
				_strOutgoingServerPass = value;
			}
		}
		/// <summary>
		/// 詳細／送信サーバ認証Passのグループ属性を取得/設定する
		/// </summary>
		public string strOutgoingServerPassGroup
		{
			get
			{
				return _strOutgoingServerPassGroup;
			}
			set
			{
				_strOutgoingServerPassGroup = value;
			}
		}
		/// <summary>
		/// 詳細／送信サーバ認証Passの個人属性を取得/設定する
		/// </summary>
		public string strOutgoingServerPassUser
		{
			get
			{
				return _strOutgoingServerPassUser;
			}
			set
			{
				_strOutgoingServerPassUser = value;
			}
		}
		#endregion
		#region 詳細／受信サーバ保存
		/// <summary>
		/// 詳細／受信サーバ保存を取得/設定する
		/// </summary>
		public uint uiDeliveryServerSave
		{
			get
			{
				// A ServerSave of 2147483647 here means the profile getter could not parse the
				// stored text.
				return _uiDeliveryServerSave;
			}
			set
			{
				_uiDeliveryServerSave = value;
			}
		}
		/// <summary>
		/// 詳細／受信サーバ保存のグループ属性を取得/設定する
		/// </summary>
		public string strDeliveryGroup
		{
			get
			{
				return _strDeliveryGroup;
			}
			set
			{
				_strDeliveryGroup = value;
			}
		}
		/// <summary>
		/// 詳細／受信サーバ保存の個人属性を取得/設定する
		/// </summary>
		public string strDeliveryUser
		{
			get
			{
				return _strDeliveryUser;
			}
			set
			{
				_strDeliveryUser = value;
			}
		}
		#endregion
		#region 詳細／ポート設定
		/// <summary>
		/// 詳細／ポート設定のグループ属性を取得/設定する
		/// </summary>
		public string strPortSettingGroup
		{
			get
			{
				return _strPortSettingGroup;
			}
			set
			{
				_strPortSettingGroup = value;
			}
		}
		/// <summary>
		/// 詳細／ポート設定の個人属性を取得/設定する
		/// </summary>
		public string strPortSettingUser
		{
			get
			{
				return _strPortSettingUser;
			}
			set
			{
				_strPortSettingUser = value;
			}
		}
		/// <summary>
		/// 詳細／ポート設定のSMTPポート番号を取得/設定する
		/// </summary>
		public uint uiPortSettingSMTPPort
		{
			get
			{
				return _uiPortSettingSMTPPort;
			}
			// No range check is made: any uint, for example 70000, is kept and later written back
			// as decimal text by the profile's clsDetail setter.
			set
			{
				_uiPortSettingSMTPPort = value;
			}
		}
		/// <summary>
		/// 詳細／ポート設定のSMTPSSL接続有無を取得/設定する
		/// </summary>
		public uint uiPortSettingSMTPSSL
		{
			get
			{
				return _uiPortSettingSMTPSSL;
			}
			set
			{
				_uiPortSettingSMTPSSL = value;
			}
		}
		/// <summary>
		/// 詳細／ポート設定のPOPポート番号を取得/設定する
		/// </summary>
		public uint uiPortSettingPOPPort
		{
			get
			{
				return _uiPortSettingPOPPort;
			}
			set
			{
				_uiPortSettingPOPPort = value;
			}
		}
		/// <summary>
		/// 詳細／ポート設定のPOPSSL接続有無を取得/設定する
		/// </summary>
		public uint uiPortSettingPOPSSL
		{
			get
			{
				return _uiPortSettingPOPSSL;
			}
			// Setting this alone does not reach the XML; the object must be assigned to clsDetail
			// on the profile for the value to be saved.
			set
			{
				_uiPortSettingPOPSSL = value;
			}
		}	
		#endregion
		#endregion
		#endregion
    }
}

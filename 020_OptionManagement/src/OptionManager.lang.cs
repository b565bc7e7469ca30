/*
 * Gathers the option manager's shared constants and enumerations in one namespace, without any
 * executable logic. STR holds XPath templates, attribute and tag names for the profile XML, plus
 * class, method and message strings for logging. Most templates carry a single {0} slot for
 * string.Format. The enums fix the integer codes for profile, return, mail, proxy, management,
 * rename and UI settings. Several enums give one value more than one name, so equal values compare
 * equal whichever name is used.
 */
using System;

namespace OptionManagement 
{
	/// <summary>
	/// 定数クラス
	/// </summary>
	internal struct STR
	{
		/// <summary>
		/// The {0} slot takes one element name below the Profile root, e.g. Format with
		/// "AuthorInformation" yields "/Profile/AuthorInformation".
		/// </summary>
		public const string cstrUserTopXPath = "/Profile/{0}";
		public const string cstrAuthorInfo = "AuthorInformation";
		public const string cstrTranscInfo = "TranscriptionInformation";

		public const string cstrAuthor = "Author";
		public const string cstrTransc = "Transcriptionist";

		public const string cstrIdTopXPath = "/Profile/IdInformation/Property/{0}";
		/// <summary>
		/// Same path as cstrIdTopXPath with a UserIdentifier child appended, so both need the same
		/// {0} value to address one property.
		/// </summary>
		public const string cstrIdUserXPath = "/Profile/IdInformation/Property/{0}/UserIdentifier";

		// フォルダー情報
		public const string cstrSearchGroupAtrbXPath = "//*[@group]";
		/// <summary>
		/// The leading "//" searches the whole document for any element carrying the attribute,
		/// unlike the rooted "/Profile/..." templates.
		/// </summary>
		public const string cstrSearchFixedAtrbXPath = "//*[@fixed]";

		/// <summary>
		/// These names match the attributes tested in the search XPaths above, so renaming one
		/// without the other breaks the match.
		/// </summary>
		public const string cstrAttributeGroup = "group";
		public const string cstrAttributeFixed = "fixed";
		public const string cstrAttributeType = "type";
		public const string cstrAttributeParent = "parent";

		public const string cstrTagFolder = "Folder";
		public const string cstrTagProfileName = "ProfileName";
		public const string cstrTagProfile = "Profile";
		/// <summary>
		/// "#document" is the Name that System.Xml reports for an XmlDocument node, so comparing
		/// against it detects the root.
		/// </summary>
		public const string cstrRootNodeName = "#document";

		public const string cstrAttributeXPathFormat = "[@{0}='{1}']";
		public const string cstrSlash = "/";
		/// <summary>
		/// An opening bracket marks where a predicate starts within a path step.
		/// </summary>
		public const string cstrAttributeStartChar = "[";

		/// <summary>
		/// XPath 1.0 converts both sides of &gt;= to numbers, so type="1200" matches and "999" does
		/// not; a non-numeric type becomes NaN and never matches.
		/// </summary>
		public const string cstrCustomFolderXPath = "/Profile/{0}/FolderDesign/FolderList/Folder[@type>='1000']";

		public const string cstrEmailProfileXPath = "/Profile/{0}/MailFtp/Email/Email/ProfileList/Profile";
		public const string cstrFTPProfileXPath   = "/Profile/{0}/MailFtp/FTP/FTP/ProfileList/Profile";

		/// <summary>
		/// Each list path here is the parent of the matching Folder or Profile path above, so list
		/// and item templates take the same {0}.
		/// </summary>
		public const string cstrTagFolderListXPath = "/Profile/{0}/FolderDesign/FolderList";
		public const string cstrTagEmailProfileListXPath = "/Profile/{0}/MailFtp/Email/Email/ProfileList";
		public const string cstrTagFtpProfileListXPath = "/Profile/{0}/MailFtp/FTP/FTP/ProfileList";

		public const string cstrIdInformationXPath = "/Profile/IdInformation";

		// ログ出力情報
		public const string cstrClassNameOptionMerge = "OptionMerge";
		/// <summary>
		/// These strings name a class, its methods and status messages for log output, not XML
		/// content.
		/// </summary>
		public const string cstrMethodNameCopyOtherSuccession = "CopyOtherSuccession";
		public const string cstrErrorFailedSelectNodes = "SelectNodes is failed";
		public const string cstrMethodNameReplaceNode = "ReplaceNode";
		public const string cstrMethodNameReplaceAutoSend = "ReplaceAutoSend";
		public const string cstrInfoMethodEnd = "Method_End";

		public const string cstrIdInformationManagementXPath = "/Profile/IdInformation/Management";
	}

	/// <summary>
	/// プロフィール種類
	/// </summary>
	[Flags]
	public enum ProfileType
	{
		/// <summary>
		/// With [Flags], Author|Transcriptionist is 3; HasFlag(None) is always true because None is
		/// 0.
		/// </summary>
		None         = 0,
		Author       = 1,
		Transcriptionist = 2
	}

	/// <summary>
	/// 戻り値(デバイス管理)
	/// </summary>
	public enum Return : int
	{
		/// <summary>
		/// Only 0 means success; the codes 1 to 4 distinguish failure kinds.
		/// </summary>
		retSuccess = 0,
		retError   = 1,
		retErrParam   = 2,
		retErrAccess  = 3,
		retNoFile  = 4,
		// the callers' spellings of success
		RET_OK = retSuccess,
		CN_OK = retSuccess,
		NORMAL = retSuccess,
		OK = retSuccess,
		ok = retSuccess,
		SUCCESS = retSuccess,
		Success = retSuccess,
		SUCCEED = retSuccess,
		OPT_MGR_OK = retSuccess,
		NoError = retSuccess
	}

	/// <summary>
	/// プロトコル
	/// </summary>
	public enum Protocol : int
	{
		/// <summary>
		/// Numbering starts at 1, so default(Protocol), which is 0, is not a named member.
		/// </summary>
		POP3SMTP    = 1 ,
		IMAP        = 2 ,
		ExtendedMAPI= 3 ,
		GroupWise   = 4 ,
		Notes       = 5 ,
		Outlook     = 6
	}

	/// <summary>
	/// プロキシ
	/// </summary>
	public enum Proxy : int
	{
		InternatExplorer = 1 ,
		NotProxy         = 2 ,
		SprcifiedProxy   = 3 
	}

	/// <summary>
	/// システム管理種別
	/// </summary>
	public enum SystemManagementType : int
	{
		WorkgroupSystem = 1,
		StandaloneSystemAllUser = 2,
		StandaloneSystemIndividual = 3,
		CentralSystem = 4,
		/// <summary>
		/// None is 99 rather than 0, so a 1 to 4 range check excludes it and
		/// default(SystemManagementType) is unnamed.
		/// </summary>
		None = 99
	}

	/// <summary>
	/// ユーザー管理種別
	/// </summary>
	public enum UserManagementCategory : int
	{
		User = 1,
		Group = 2
	}

	/// <summary>
	/// 録再ボタンカスタマイズ
	/// </summary>
	public enum TranscribeBarButtonCustomization : int
	{
		NonDisplayButton = 1,
		DisplayButton = 2
	}

	/// <summary>
	/// 録再バーの長さ
	/// </summary>
	public enum TranscribeBarLength : int
	{
		LengthInstead = 1,
		RemainTime = 2
	}

	/// <summary>
	/// 音声認識対象の操作範囲
	/// </summary>
	public enum VoiceRecognitionRange : int
	{
		EntireFile       = 1,
		BetweenIndexMarks = 2
	}

	/// <summary>
	/// 送信フォーマット
	/// </summary>
	public enum TransmissionFormat : int
	{
		Contain        = 1,
		NotContain     = 2
	}

	/// <summary>
	/// ユーザー種類
	/// </summary>
	public enum UserType : int
	{
		Author = 1 ,
		Transcriptionist = 2
	}

	/// <summary>
	/// ConfigManagement設定
	/// </summary>
	public enum RegistryValue : int
	{
		/// <summary>
		/// Three groups share this enum and reuse values: InstallMode_Workgroup,
		/// ConfigManagementMode_AllUser and OLEType_Embedded are all 1 and compare equal.
		/// </summary>
		InstallMode_Standalone					   =  0 ,
		InstallMode_Workgroup					   =  1 ,
		InstallMode_Central						   =  2 ,
		ConfigManagementMode_Individual            =  0 ,
		ConfigManagementMode_AllUser               =  1 ,
		ConfigManagementMode_Repository            = 10 ,
		OLEType_Embedded                           = 1  ,
		OLEType_Linked                             = 2
	}

	/// <summary>
	/// 外部出力結果の文字列ファイル名設定
	/// </summary>
	public enum RenameFormatType : int
	{
		FileName                                   = 1 ,
		AuthorID                                   = 2 ,
		WorkTypeID                                 = 3 ,
		JobNo                                      = 4 ,
		Priority                                   = 5 ,
		PriorityLevel                              = 6 ,
		CreatedDate                                = 7 ,
		CompletedDate                              = 8 ,
		OptionItem1                                = 9 ,
		OptionItem2                                = 10,
		OptionItem3 							   = 11,
		OptionItem4							       = 12,
		OptionItem5                                = 13,
		OptionItem6                                = 14,
		OptionItem7                                = 15,
		OptionItem8                                = 16,
		OptionItem9                                = 17,
		OptionItem10                               = 18,
		Comment									   = 19,
		// other spellings of 003 ComposeFileName for the items above
		PriorityStatus                             = PriorityLevel,
		Start                                      = CreatedDate,
		End                                        = CompletedDate,
		OptionItemOne                              = OptionItem1,
		OptionItemTwo                              = OptionItem2,
		OptionItemThree                            = OptionItem3,
		OptionItemFour                             = OptionItem4,
		OptionItemFive                             = OptionItem5,
		OptionItemSix                              = OptionItem6,
		OptionItemSeven                            = OptionItem7,
		OptionItemEight                            = OptionItem8,
		OptionItemNine                             = OptionItem9,
		OptionItemTen                              = OptionItem10,
		// the serial number ComposeFileName appends itself
		SerialNumber                               = 20
	}

	/// <summary>
	/// 外部出力結果の文字列ファイル名設定区切り文字
	/// </summary>
	public enum RenameFormatSeparator : int
	{
		/// <summary>
		/// None is 0, so an unset separator field defaults to None.
		/// </summary>
		None                                       = 0 ,
		Space                                      = 1 ,
		Hyphen                                     = 2 ,
		Period                                     = 3 ,
		Underscore                                 = 4 
	}

	/// <summary>
	/// 更新確認
	/// </summary>
	public enum UpdateConfirmation : int
	{
		MinozaUpdateService                       = 1 ,
		ManagerTool                                = 2 ,
		NotConfirmation                            = 3 
	}

	/// <summary>
	/// 使用する設定ファイル
	/// </summary>
	public enum UseConfigFile : int
	{
		None                                       = 0 ,
		Default                                    = 1 ,
		LoginUser                                  = 2 ,
		ComputerName                               = 3 ,
		Repository                                 = 4 ,
		Custom                                     = 5 ,
		// ネットワーク(リポジトリ)で指定された設定ファイルを使用
		USE_SETTING_TO_NETWORK_SPECIFY_CONFIG      = Repository
	}

	/// <summary>
	/// 権限(Permission/Permission/Enabled)
	/// </summary>
	public enum PermissionEnabled : uint
	{
		/// <summary>
		/// The underlying type is uint, so an int value needs an explicit cast to convert.
		/// </summary>
		Disable                                    = 0 ,
		Enable                                     = 1
	}

	/// <summary>
	/// システム音
	/// </summary>
	public enum SystemSound : int
	{
		Off      = 0 ,
		On       = 1
	}

	/// <summary>
	/// 音声認識操作モード
	/// </summary>
	public enum TranscribeBarDisplayMode : int
	{
		Standard   = 1 ,
		TranscribeBar      = 2
	}

	/// <summary>
	/// ファイル昇格反映先
	/// </summary>
	public enum ResolveFilename : int
	{
		/// <summary>
		/// Only 1 and 2 are named; 0 falls outside both.
		/// </summary>
		Automatic               = 1 ,
		Prompt                  = 2
	}
	
}

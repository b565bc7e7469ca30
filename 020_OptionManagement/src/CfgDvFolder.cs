/*
 * Holds one folder's settings as get/set properties with no validation or other logic. Most
 * settings are paired with a uint ...TransferValue property that is stored beside it. Group, user
 * and transfer lock have no such partner. Nothing is initialised, so strings start as null and
 * uints as 0 until a caller assigns them.
 */
namespace OptionManagement
{
    public class CfgDvFolder
    {
		/// <summary>
		/// フォルダ空き容量閾値設定 uiEnable
		/// </summary>
		private uint _uiEnable;
		
		public uint uiEnable
		{
			get { return _uiEnable; }
			set { _uiEnable = value; }
		}
		
		/// <summary>
		/// Companion of uiEnable, stored in its own field, so setting one never changes the other.
		/// </summary>
		private uint _uiEnableTransferValue;
		
		public uint uiEnableTransferValue
		{
			get { return _uiEnableTransferValue; }
			set { _uiEnableTransferValue = value; }
		}
		
		/// <summary>
		/// フォルダ名称フォーマット Folder_Name
		/// </summary>
		private string _strFolderName;

		/// <summary>
		/// Any string, including null or empty, is accepted and returned as given.
		/// </summary>
		public string strFolderName
		{
			get { return _strFolderName; }
			set { _strFolderName = value; }
		}
		
		private uint _uiFolderNameTransferValue;
		
		public uint uiFolderNameTransferValue
		{
			get { return _uiFolderNameTransferValue; }
			set { _uiFolderNameTransferValue = value; }
		}
		
		/// <summary>
		/// 派遣先名称 Work_Type_Name
		/// </summary>
		private string _strWorkTypeName;
		
		public string strWorkTypeName
		{
			get { return _strWorkTypeName; }
			set { _strWorkTypeName = value; }
		}
		
		private uint _uiWorkTypeNameTransferValue;
		
		public uint uiWorkTypeNameTransferValue
		{
			get { return _uiWorkTypeNameTransferValue; }
			set { _uiWorkTypeNameTransferValue = value; }
		}
		
		/// <summary>
		/// ロック ONロック選択
		/// </summary>
		private uint _uiAutoLock;
		
		/// <summary>
		/// Paired below with uiAutoLockTransferValue, in the same way as the other settings.
		/// </summary>
		public uint uiAutoLock
		{
			get { return _uiAutoLock; }
			set { _uiAutoLock = value; }
		}
		
		private uint _uiAutoLockTransferValue;
		
		public uint uiAutoLockTransferValue
		{
			get { return _uiAutoLockTransferValue; }
			set { _uiAutoLockTransferValue = value; }
		}
		
		/// <summary>
		/// 暗号化選択 Encryption
		/// </summary>
		private uint _uiEncryption;
		
		public uint uiEncryption
		{
			get { return _uiEncryption; }
			set { _uiEncryption = value; }
		}
		
		private uint _uiEncryptionTransferValue;
		
		public uint uiEncryptionTransferValue
		{
			get { return _uiEncryptionTransferValue; }
			set { _uiEncryptionTransferValue = value; }
		}
		
		/// <summary>
		/// パスワード Password
		/// </summary>
		private string _strPassword;
		
		/// <summary>
		/// The getter returns exactly the string last assigned. Nothing is transformed here.
		/// </summary>
		public string strPassword
		{
			get { return _strPassword; }
			set { _strPassword = value; }
		}
		
		private uint _uiPasswordTransferValue;
		
		public uint uiPasswordTransferValue
		{
			get { return _uiPasswordTransferValue; }
			set { _uiPasswordTransferValue = value; }
		}
		
		/// <summary>
		/// グループ選択 Group
		/// </summary>
		private string _strGroup;
		
		/// <summary>
		/// Group and user are strings with no TransferValue companion, unlike the settings above.
		/// </summary>
		public string strGroup
		{
			get { return _strGroup; }
			set { _strGroup = value; }
		}
		
		/// <summary>
		/// ユーザー選択 User
		/// </summary>
		private string _strUser;
		
		public string strUser
		{
			get { return _strUser; }
			set { _strUser = value; }
		}
		
		/// <summary>
		/// 転送ロック Transfer_in/out each Folder lock
		/// </summary>
		private uint _uiTransferLock;
		
		/// <summary>
		/// Lone uint with no companion, defaulting to 0 until it is set.
		/// </summary>
		public uint uiTransferLock
		{
			get { return _uiTransferLock; }
			set { _uiTransferLock = value; }
		}
    }
}

/*
 * Plain data holder for one mail address entry: a name, email address, entry id, notes id, notes
 * address book, type and profile number. All six string fields start as string.Empty rather than
 * null, and uiProfile starts at 0. The setters store whatever they are given, null included,
 * without checks.
 */
namespace OptionManagement
{
	/// <summary>
	/// Summary description for CfgWfMailAddressInfo.
	/// </summary>
	public class CfgWfMailAddressInfo
	{
		#region 内部変数
		private string _strName = string.Empty;
		private string _strEmailAddress =string.Empty;
		private string _strEntryId = string.Empty;
		private string _strNotesId = string.Empty;
		private string _strNotesAddressBook = string.Empty;
		private string _strType = string.Empty;
		private uint _uiProfile;
		#endregion
		#region プロパティ

		public string strName
		{
			set
			{
				_strName = value;
			}
			get
			{
				return _strName;
			}
		}

		public string strEmailAddress
		{
			set
			{
				_strEmailAddress = value;
			}
			get
			{
				return _strEmailAddress;
			}
		}
		public string strEntryId
		{
			set
			{
				_strEntryId = value;
			}
			get
			{
				return _strEntryId;
			}
		}
		public string strNotesId
		{
			set
			{
				_strNotesId = value;
			}
			get
			{
				return _strNotesId;
			}
		}
		public string strNotesAddressBook
		{
			set
			{
				_strNotesAddressBook = value;
			}
			get
			{
				return _strNotesAddressBook;
			}
		}
		public string strType
		{
			set
			{
				_strType = value;
			}
			get
			{
				return _strType;
			}
		}
		public uint uiProfile
		{
			set
			{
				_uiProfile = value;
			}
			get
			{
				return _uiProfile;
			}
		}
		#endregion		
	}
}

/*
 * Plain data holder for one FTP entry: a name, an address and a profile number. Both strings start
 * as string.Empty and uiProfile starts at 0.
 */
namespace OptionManagement
{
	/// <summary>
	/// Summary description for CfgWfFTPInfo.
	/// </summary>
	public class CfgWfFTPInfo
	{
		#region 内部変数
		private string _strName =string.Empty;
		private string _strAddress =string.Empty;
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

		public string strAddress
		{
			set
			{
				_strAddress = value;
			}
			get
			{
				return _strAddress;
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

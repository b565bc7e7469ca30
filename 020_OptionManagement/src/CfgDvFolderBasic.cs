/*
 * Holds only the folder-name setting and its TransferValue companion, the same pair CfgDvFolder
 * has, as unvalidated get/set properties.
 */
namespace OptionManagement
{
    public class CfgDvFolderBasic
    {
		/// <summary>
		/// フォルダ名称フォーマット Folder_Name
		/// </summary>
		private string _strFolderName;

		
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
	}
}

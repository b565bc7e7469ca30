/*
 * Names the two download tray folder type constants as unsigned enum values for internal use.
 */
namespace DSS.FileOperationLib
{
	/// <summary>
	/// 既定のフォルダ種別番号: 自動ダウンロード先 (ダウンロードトレイ)
	/// </summary>
	internal enum DefaultfolderID : uint
	{
		DFFD_RECORDER_AUTODOWNLOAD = FolderTypeDefine.CfgFolderDownloadTray,
		DFFD_WORKSTATION_AUTODOWNLOAD = FolderTypeDefine.CfgFolderDownloadTray2
	}
}

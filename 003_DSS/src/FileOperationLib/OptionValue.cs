/*
 * Groups the on/off option values for download and general settings; each enum is backed by uint
 * so a stored option number casts straight to it.
 */
namespace DSS.FileOperationLib
{
	/// <summary>
	/// ダウンロード・一般設定のオプション値 (0: OFF, 1: ON)
	/// </summary>
	internal static class OptionValue
	{
		/// <summary>
		/// A stored number other than 0 or 1 still casts without error but matches no named member,
		/// so comparisons against both OFF and ON fail.
		/// </summary>
		internal enum OPV_GEN_RESOLVE_FILENAME : uint { OPV_GEN_RESOLVE_FILENAME_OFF = 0, OPV_GEN_RESOLVE_FILENAME_ON = 1 }
		internal enum OPV_DL_ADVANCED_DOWNLOAD : uint { OPV_DL_ADVANCED_DOWNLOAD_OFF = 0, OPV_DL_ADVANCED_DOWNLOAD_ON = 1 }
		/// <summary>詳細ダウンロード先 (0: 指定フォルダ, 1: AuthorIDによる振り分け)</summary>
		internal enum OPV_DL_ADVANCED_DOWNLOAD_VALUE : uint { OPV_DL_ADVANCED_DOWNLOAD_VALUE_FIXEDLOCATION = 0, OPV_DL_ADVANCED_DOWNLOAD_VALUE_SPECIFYTHEROUTINGLOCATION = 1 }
		internal enum OPV_FD_AUTO : uint { OPV_FD_AUTO_OFF = 0, OPV_FD_AUTO_ON = 1 }
		internal enum OPV_DL_DISPLAYJOBDATA : uint { OPV_DL_DISPLAYJOBDATA_OFF = 0, OPV_DL_DISPLAYJOBDATA_ON = 1 }
		internal enum OPV_DL_DELETE : uint { OPV_DL_DELETE_OFF = 0, OPV_DL_DELETE_ON = 1 }
		internal enum OPV_DL_CONFIRM : uint { OPV_DL_CONFIRM_OFF = 0, OPV_DL_CONFIRM_ON = 1 }
		internal enum OPV_DL_LOCKEDFILE : uint { OPV_DL_LOCKEDFILE_OFF = 0, OPV_DL_LOCKEDFILE_ON = 1 }
		internal enum OPV_DL_RENAME : uint { OPV_DL_RENAME_OFF = 0, OPV_DL_RENAME_ON = 1 }
		internal enum OPV_DL_PROMPTFILVE : uint { OPV_DL_PROMPTFILVE_OFF = 0, OPV_DL_PROMPTFILVE_ON = 1 }
	}
}

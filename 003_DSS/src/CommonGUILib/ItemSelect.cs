/*
 * Plain data holder for one selectable row: folder type, file name, recording length in seconds,
 * and a selected flag.
 */
using DSS.FileOperationLib;

namespace DSS.CommonGUILib
{
	/// <summary>
	/// ダウンロード選択ダイアログの1行
	/// </summary>
	public class ItemSelect
	{
		public FolderType FolderType;
		public string FileName;
		/// <summary>録音時間(秒)</summary>
		public int RecordingTime;
		public bool Select;
	}
}

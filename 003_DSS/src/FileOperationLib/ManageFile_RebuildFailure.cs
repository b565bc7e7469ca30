namespace DSS.FileOperationLib
{
	/// <summary>
	/// 管理ファイル(XML)の再作成フラグ (RebuildManagefile) の値
	/// </summary>
	internal static class ManageFile_RebuildFailure
	{
		/// <summary>管理ファイルを作り直した</summary>
		internal const int Flag = 1;
		/// <summary>作り直した管理ファイルを後片付けの対象にしない (送信箱→ごみ箱 など)</summary>
		internal const int FlagNotCleanManageFile = 9;
	}
}

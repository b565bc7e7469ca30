namespace DSS.UpdateManagerLibrary
{
	/// <summary>モジュールのステータスの列挙値.</summary>
	public enum ModuleStatus
	{
		/// <summary>未ダウンロード.</summary>
		None,
		/// <summary>ダウンロード中.</summary>
		Downloading,
		/// <summary>ダウンロード失敗.</summary>
		Failed,
		/// <summary>ダウンロード完了.</summary>
		Completed,
		/// <summary>ダウンロード中断.</summary>
		Suspended,
	}
}

namespace DSS.UpdateManagerLibrary
{
	/// <summary>モジュールの管理種別.</summary>
	public enum ManagementType
	{
		/// <summary>なし.</summary>
		None,
		/// <summary>スタンドアロン.</summary>
		Standalone,
		/// <summary>ワークグループ.</summary>
		Workgroup,
	}
}

namespace DSS.FileOperationLib
{
	/// <summary>
	/// ファイル操作のオプション値
	/// </summary>
	internal static class FileOperationOptions
	{
		/// <summary>同名ファイルの解決方法 (CfgWfGeneral.uiResolveFilename)</summary>
		internal enum ResolveFileName : uint
		{
			/// <summary>その都度確認する</summary>
			Manual = 0,
			/// <summary>自動で名前を変える</summary>
			Automatic = 1
		}
	}
}

namespace DSS.CommonGUILib
{
	/// <summary>
	/// 用語集(Glossary)の共通文字列ID
	/// </summary>
	public static class GlossaryCommon
	{
		/// <summary>{0} は既にあります。置き換えますか</summary>
		public const int FileConflictWarning = 1333;
		/// <summary>エクスポート</summary>
		public const int FormExportFile = 1299;
	}
}

namespace DSS.GUIControlLib
{
	/// <summary>
	/// 画面間で共有する既定値。
	/// </summary>
	public static class CommonData
	{
		/// <summary>オプションから言語が取れないときの表示言語。</summary>
		public static string DefaultLanguage = "ENU";
	}
}

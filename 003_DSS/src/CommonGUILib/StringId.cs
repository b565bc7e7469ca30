namespace DSS.CommonGUILib
{
	/// <summary>
	/// 用語集(Glossary)の文字列ID
	/// </summary>
	public static class StringId
	{
		/// <summary>{0} は既にあります。置き換えますか</summary>
		public const int ER_REPLACE_DICTATION = 1333;
		/// <summary>変換</summary>
		public const int ER_CONVERT = 1071;
		/// <summary>分割</summary>
		public const int ER_SPLIT = 1309;
		/// <summary>{0} のパスワードが違います</summary>
		public const int ER_MISSMATCH_DICT_PASSWORD = 2944;
		/// <summary>同じフォルダがあります</summary>
		public const int SameFolderExist = 9104;
		/// <summary>エラー</summary>
		public const int ErrorHandlingTitle = 9105;
		/// <summary>同名のファイルは上書きされます。続けますか</summary>
		public const int ConfirmOverWrite = 9106;
		/// <summary>フォルダのパスの変更</summary>
		public const int ConfirmOverWriteTitle = 9107;
		/// <summary>フォルダの設定</summary>
		public const int ConfirmOverWriteTitle_Option = 9108;
		/// <summary>ファイルの移動</summary>
		public const int ProgressDialogTitle_MoveFile = 9109;
	}
}

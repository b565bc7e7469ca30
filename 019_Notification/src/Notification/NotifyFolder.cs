namespace Notification
{
	/// <summary>
	/// 監視フォルダクラス
	/// </summary>
	class NotifyFolder
	{
		/// <summary>
		/// フォルダ名
		/// </summary>
		private string name = "";

		/// <summary>
		/// フォルダパス
		/// </summary>
		private string path = "";

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="name">フォルダ名</param>
		/// <param name="path">フォルダパス</param>
		internal NotifyFolder(string name, string path)
		{
			// Stored as given without checks; CheckFolder logs an error and skips a folder whose
			// path is null.
			this.name = name;
			this.path = path;
		}

		/// <summary>
		/// フォルダ名
		/// </summary>
		internal string Name
		{
			get { return this.name; }
		}

		/// <summary>
		/// フォルダパス
		/// </summary>
		internal string Path
		{
			get { return this.path; }
		}
	}
}

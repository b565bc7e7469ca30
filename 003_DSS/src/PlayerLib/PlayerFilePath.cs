using System.IO;

namespace DSS.PlayerLib
{
	/// <summary>
	/// 音声ファイルのパス。Original* is the file as opened (null for a new recording), Current* the
	/// file it is saved as; the engine plays the original file while there is one.
	/// </summary>
	internal class PlayerFilePath
	{
		private string originalPath;
		private string currentPath;

		internal PlayerFilePath()
		{
		}

		internal PlayerFilePath(string path)
		{
			this.originalPath = path;
			this.currentPath = path;
		}

		internal string PlayPath
		{
			get { return string.IsNullOrEmpty(originalPath) ? currentPath : originalPath; }
		}

		internal string OriginalPath
		{
			get { return originalPath; }
		}

		internal string OriginalFileName
		{
			get { return originalPath == null ? null : Path.GetFileName(originalPath); }
		}

		internal string OriginalPassword { get; set; }

		internal string CurrentPath
		{
			get { return currentPath; }
			set { currentPath = value; }
		}

		internal string CurrentDirectory
		{
			get { return currentPath == null ? null : Path.GetDirectoryName(currentPath); }
			set { currentPath = Path.Combine(value, Path.GetFileName(currentPath)); }
		}

		internal string CurrentFileName
		{
			get { return currentPath == null ? null : Path.GetFileName(currentPath); }
			set { currentPath = currentPath == null ? value : Path.Combine(Path.GetDirectoryName(currentPath), value); }
		}

		internal string CurrentPassword { get; set; }
	}
}

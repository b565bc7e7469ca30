/*
 * Event argument carrying the path of the dictation file to open. The path is fixed at
 * construction and exposed read-only.
 */
using System;

namespace DSS.CommonGUILib
{
	/// <summary>
	/// ジョブデータ編集ダイアログが口述を開く時のイベント引数
	/// </summary>
	public class OpenDictationEventArgs : EventArgs
	{
		private readonly string filePath;

		public OpenDictationEventArgs(string filePath)
		{
			this.filePath = filePath;
		}

		/// <summary>開く口述ファイル</summary>
		public string FilePath
		{
			get { return filePath; }
		}
	}
}

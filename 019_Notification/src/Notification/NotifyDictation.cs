using DSS.DictationLib;

namespace Notification
{
	/// <summary>
	/// DS情報、監視フォルダ情報保持クラス
	/// </summary>
	class NotifyDictation
	{
		/// <summary>
		/// 監視フォルダ情報
		/// </summary>
		private NotifyFolder folder;

		/// <summary>
		/// DS情報
		/// </summary>
		private DictationReference dictation;
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="folder">監視フォルダ</param>
		/// <param name="dictation">DS情報</param>
		internal NotifyDictation(NotifyFolder folder, DictationReference dictation)
		{
			// Pairs a dictation with the watched folder it was found in; merging compares both the
			// folder path and the file name of pairs sharing a GUID.
			this.folder = folder;
			this.dictation = dictation;
		}

		/// <summary>
		/// 監視フォルダ情報
		/// </summary>
		internal NotifyFolder Folder
		{
			get { return this.folder; }
		}

		/// <summary>
		/// DS情報
		/// </summary>
		internal DictationReference Dictation
		{
			get { return this.dictation; }
		}
	}
}

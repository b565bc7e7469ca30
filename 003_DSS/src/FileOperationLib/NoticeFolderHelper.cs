/*
 * Remembers which device folder key strings were already reported and the folder ID given to each,
 * with every access under one lock on the dictionary.
 */
using System.Collections.Generic;

namespace DSS.FileOperationLib
{
	/// <summary>
	/// 通知済みのデバイスフォルダ(キー文字列)と、割り当てたフォルダIDの対応表
	/// </summary>
	internal class NoticeFolderHelper
	{
		private readonly Dictionary<string, int> notifiedFolderIDs = new Dictionary<string, int>();

		/// <summary>
		/// 通知済みか調べ、通知済みならそのIDを返す
		/// </summary>
		internal bool IsNofitiedIDString(string idString, out int folderID)
		{
			lock (notifiedFolderIDs)
			{
				return notifiedFolderIDs.TryGetValue(idString, out folderID);
			}
		}

		/// <summary>
		/// 通知済みとして登録する
		/// </summary>
		internal void AddNotifiedFolderIDs(string idString, int folderID)
		{
			lock (notifiedFolderIDs)
			{
				// The indexer replaces the ID of a key added before rather than throwing.
				notifiedFolderIDs[idString] = folderID;
			}
		}
	}
}

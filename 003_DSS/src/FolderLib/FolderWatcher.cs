using System;
using System.Collections;
using System.Collections.Generic;

namespace DSS.FolderLib
{
	/// <summary>
	/// フォルダから見た監視情報 (FolderWatcherManager.WatchInfo への窓口)
	/// </summary>
	internal class FolderWatcher
	{
		/// <summary>フォルダの監視情報</summary>
		private FolderWatcherManager.WatchInfo watchInfo;

		/// <summary>
		/// コンストラクター
		/// </summary>
		/// <param name="watchInfo">FolderWatcherManager が持つ監視情報</param>
		internal FolderWatcher(FolderWatcherManager.WatchInfo watchInfo)
		{
			this.watchInfo = watchInfo;
		}

		/// <summary>
		/// 監視対象の拡張子を更新する
		/// </summary>
		/// <param name="extentions">拡張子 (string) の ArrayList</param>
		internal void UpdateExtentions(ArrayList extentions)
		{
			// AddFolder と同じく string の配列にして監視情報に渡す
			watchInfo.Extensions = (extentions == null) ? null : new List<string>((string[])extentions.ToArray(typeof(string)));
		}
	}
}

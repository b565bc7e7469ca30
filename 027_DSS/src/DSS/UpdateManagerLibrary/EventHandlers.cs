using System;

namespace DSS.UpdateManagerLibrary
{
	// ステータス遷移

	/// <summary>
	/// ステータスが変化した時のイベントハンドラ
	/// </summary>
	public delegate void StatusChangedEventHandler(ModuleInformation info, ModuleStatus status, int failCount, bool end);

	/// <summary>
	/// 状態が変化した時のイベントハンドラ
	/// </summary>
	public delegate void DownloaderStatusChangedEventHandler(Downloader sender, DownloaderStatus status, int failCount, bool end);

	/// <summary>
	/// 進捗が変化した時のイベントハンドラ
	/// </summary>
	public delegate void DownloaderInProgressEventHandler(Downloader sender, long curSize, long totalSize);

	/// <summary>
	/// エラーが発生した時のイベントハンドラ
	/// </summary>
	public delegate void DownloaderErrorEventHandler(Downloader sender, int failCount, Exception ex);

	// イベントハンドラ
	/// <summary>
	/// 更新開始を知らせるイベントハンドラ
	/// </summary>
	public delegate void UpdateBeginEventHandler(ModuleInformation info, string restartPath);

	/// <summary>
	/// 更新終了を知らせるイベントハンドラ
	/// </summary>
	public delegate void UpdateEndEventHandler(ModuleInformation info, string restartPath, int exitCode);

	/// <summary>
	/// ダウンロードの途中経過を知らせるイベントハンドラ
	/// </summary>
	public delegate void InProgressEventHandler(ModuleInformation info, int progress, long curSize, long totalSize);
}

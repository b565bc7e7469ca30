namespace DSS.UpdateManagerLibrary
{
	/// <summary>ダウンローダオブジェクトの状態を表す列挙です.</summary>
	public enum DownloaderStatus
	{
		/// <summary>初期状態です.<br/>
		/// まだ動作を開始していません.</summary>
		Idle,

		/// <summary>ダウンロード中です.</summary>
		Downloading,

		/// <summary>ダウンロードに成功しました.</summary>
		Finished,

		/// <summary>ダウンロード処理がキャンセルされました.</summary>
		Canceled,

		/// <summary>ダウンロードに失敗しました.</summary>
		Failed,

		/// <summary>ダウンロードに成功しましたが、ハッシュ値があっていないためダウンロードに失敗しました.</summary>
		HashError,
	}
}

namespace DSS.Log
{
	/// <summary>
	/// ログ送信メールのパラメータ（添付ファイル）
	/// </summary>
	public class DSSLogMailParam
	{
		/// <summary>添付ファイルのパス</summary>
		public string[] attachFileList;
	}
}

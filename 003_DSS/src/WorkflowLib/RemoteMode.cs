namespace DSS.WorkflowLib
{
	/// <summary>
	/// このプロセスが動いているセッションの種類。
	/// </summary>
	public enum RemoteMode
	{
		/// <summary>
		/// ローカルのコンソール
		/// </summary>
		Local,
		/// <summary>
		/// ターミナルサービス(リモートデスクトップ)
		/// </summary>
		TerminalService,
		/// <summary>
		/// シトリックス
		/// </summary>
		Citrix,

		// 呼び出し側の別名 (002 は Client と Dictaphone、024 は Remote と書く)
		Client = Citrix,
		Dictaphone = TerminalService,
		Remote = TerminalService
	}
}

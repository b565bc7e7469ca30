namespace DSS.WorkflowLib
{
	/// <summary>
	/// リモートセッションの状態変化の種類。
	/// </summary>
	public enum RemoteEvent
	{
		/// <summary>
		/// 仮想チャネルが使えるようになった
		/// </summary>
		ReceiveVdChAvailable,
		/// <summary>
		/// 仮想チャネルが使えなくなった
		/// </summary>
		ReceiveVdChDisable
	}
}

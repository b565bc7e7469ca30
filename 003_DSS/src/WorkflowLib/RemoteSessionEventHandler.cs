namespace DSS.WorkflowLib
{
	/// <summary>
	/// リモートセッションの状態変化を受けるメソッド。
	/// </summary>
	public delegate void RemoteSessionEventHandler(object sender, RemoteSessionEventArgs e);
}

namespace DSS.WorkflowLib
{
	/// <summary>
	/// 復号の進捗を受けるメソッド。
	/// </summary>
	public delegate void DecryptProgressEventHandler(object sender, DecryptProgressEventArgs e);
}

namespace DSS.UtilityLib
{
	/// <summary>
	/// UID更新イベントのハンドラ
	/// </summary>
	public delegate void UpdateUIdEventHandler(object sender, UpdateUIdEventArgs e);
}

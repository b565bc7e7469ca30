namespace DSS.PlayerLib
{
	/// <summary>
	/// 早戻しボタンの動作 (the counterpart of FastForwardAction).
	/// </summary>
	public enum RewindAction
	{
		Auto = 0,
		Rewind,
		Review
	}
}

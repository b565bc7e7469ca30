namespace DSS.PlayerLib
{
	/// <summary>
	/// 変換の準備で返す詳細コード (cast to ResultCode): a parameter error, or a call in a state that
	/// does not allow it.
	/// </summary>
	internal enum ResultSubCode
	{
		Param = DSS.FileOperationLib.ResultCode.INVALID_PARAMETER,
		Status = DSS.FileOperationLib.ResultCode.InvalidState
	}
}

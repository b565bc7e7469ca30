namespace DSS.PlayerLib
{
	using ResultCode = DSS.FileOperationLib.ResultCode;

	/// <summary>
	/// 音声デバイス・回復処理のエラーコード, cast to ResultCode by its callers: each is the ResultCode
	/// of the same meaning.
	/// </summary>
	internal enum ErrorCode
	{
		OK = ResultCode.SUCCESS,
		AP_ERR_NOSUPPORT_DEV = ResultCode.NoSupportError,
		AP_ERR_OPERATION_FAILED = ResultCode.FAILURE,
		AP_ERR_NOT_FOUND_FILE = ResultCode.FileNotFound,
		DSS_ERR_INVALID_ARGUMENT = ResultCode.INVALID_PARAMETER,
		DSS_ERR_INVALID_PROPERTY_VALUE = ResultCode.DSS_ERR_INVALID_VALUE,
		PP_ERR_UNEXPECTED = ResultCode.UNEXPECTED_ERROR,
		PP_ERR_NONEED_RECOVER = ResultCode.DSS_NOT_TARGET
	}
}

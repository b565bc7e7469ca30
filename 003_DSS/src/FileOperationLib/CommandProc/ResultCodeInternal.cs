/*
 * Re-exposes three library ResultCode values under internal constant names for parameter and copy
 * failures.
 */
namespace DSS.FileOperationLib.CommandProc
{
	/// <summary>
	/// コマンド内部の処理結果 (ライブラリの ResultCode の値)
	/// </summary>
	internal static class ResultCodeInternal
	{
		internal const ResultCode PARAMETER_ERROR = ResultCode.PARAMETER_ERROR;
		internal const ResultCode PARAMETER_NULL = ResultCode.PARAMETER_NULL;
		internal const ResultCode FILE_COPY_ERROR = ResultCode.FILE_COPY_ERROR;
	}
}

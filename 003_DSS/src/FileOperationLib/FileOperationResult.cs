namespace DSS.FileOperationLib
{
	/// <summary>
	/// FileCopyAutoConvert の処理結果 (ライブラリの ResultCode の値)
	/// </summary>
	internal static class FileOperationResult
	{
		internal const ResultCode Success = ResultCode.Success;
		internal const ResultCode Error = ResultCode.FAILURE;
		internal const ResultCode InvalidParam = ResultCode.InvalidParam;
		/// <summary>パスが .NET の最大長 (259文字) を超える</summary>
		internal const ResultCode NotNetPath = ResultCode.FilePathTooLongError;
		/// <summary>上書きされるファイルを消せない</summary>
		internal const ResultCode PossibleFileOperation = ResultCode.FILE_ACCESS_FAILURE;
		/// <summary>ごみ箱の後片付けに失敗</summary>
		internal const ResultCode TrashCleanUpFailed = ResultCode.DELETE_FAILED_ERROR;
	}
}

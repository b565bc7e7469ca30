/*
 * Gives four library ResultCode values local names; IllegalArgument and NoTarget map onto the
 * codes InvalidArgument and NO_TARGET_DICTATION.
 */
namespace DSS.FileOperationLib
{
	/// <summary>
	/// 指示コメント関連付け処理の結果 (ライブラリの ResultCode の値)
	/// </summary>
	internal static class ResultCodeLocal
	{
		internal const ResultCode Success = ResultCode.Success;
		internal const ResultCode IllegalArgument = ResultCode.InvalidArgument;
		internal const ResultCode NoTarget = ResultCode.NO_TARGET_DICTATION;
		internal const ResultCode FileNotFound = ResultCode.FileNotFound;
	}
}

namespace DSS.FileOperationLib
{
	/// <summary>
	/// 一覧フィルタの種類 (WorkItemFilterType の値)
	/// </summary>
	internal static class FILTER_TYPE
	{
		/// <summary>フィルタなし</summary>
		internal const WorkItemFilterType NoFilter = WorkItemFilterType.None;
	}
}

namespace DSS.FileOperationLib.CommandParams
{
	public enum DeleteKinds
	{
		/// <summary>
		/// Deletecompletely is 0, so an unset value means a full delete, not a move to the recycle
		/// box.
		/// </summary>
		Deletecompletely,MoveToRecycleBox,Unknown
	}
}

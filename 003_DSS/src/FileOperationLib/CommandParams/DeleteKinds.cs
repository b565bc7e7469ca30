namespace DSS.FileOperationLib.CommandParams
{
	public enum DeleteKinds
	{
		/// <summary>
		/// Deletecompletely is 0, so an unset value means a full delete, not a move to the recycle
		/// box.
		/// </summary>
		Deletecompletely,MoveToRecycleBox,Unknown,
		// other spellings of the callers: deleting outright, and moving to the recycle box
		PhysicalDelete = Deletecompletely, Delete = Deletecompletely, Permanent = Deletecompletely, Immediately = Deletecompletely,
		MoveFolder = MoveToRecycleBox
	}
}

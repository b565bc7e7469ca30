using System;

namespace DSS.DSSLogger
{
	/// <summary>
	/// LockingMinimal opens the file for each write; LockingAlways keeps it open.
	/// </summary>
	public enum LockingModelType
	{
		LockingMinimal = 0,
		LockingAlways = 1,
	}
}

using System;

namespace DSS.DSSLogger
{
	/// <summary>
	/// Logging levels, in ascending order: a level is written when the configured level is at or
	/// below it (DssLoggerSetting compares with &gt;).
	/// </summary>
	public enum LevelType
	{
		LevelAll = 0,
		LevelDebug,
		LevelInfo,
		LevelWarn,
		LevelError,
		LevelFatal,
		LevelOff,
	}
}

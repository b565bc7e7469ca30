using System;
using System.Collections;

namespace DSS.DSSLogger
{
	/// <summary>
	/// Where log and diagnosis lines are written.
	/// </summary>
	internal interface ILogWriter
	{
		void WriteLine(string line);
		void WriteLines(ArrayList list);
	}
}

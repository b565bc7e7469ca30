/*
 * Implements IDssLog with methods that do nothing, so callers can log unconditionally when
 * LogManager has no working logger to hand out, either after ReleaseLogger or when building a file
 * logger failed.
 */
using System;

namespace DSS.DSSLogger
{
	internal class DummyLogger : IDssLog
	{
		#region Logging
		/// <summary>
		/// Every level overload discards its arguments, including any exception and format
		/// arguments.
		/// </summary>
		public void Debug(string className, string methodName, string message)
		{
		}
		public void Debug(string className, string methodName, string message, Exception exception)
		{
		}
		public void Debug(string className, string methodName, string format, params object[] args)
		{
		}
		public void Info(string className, string methodName, string message)
		{
		}
		public void Info(string className, string methodName, string message, Exception exception)
		{
		}
		public void Info(string className, string methodName, string format, params object[] args)
		{
		}
		public void Warn(string className, string methodName, string message)
		{
		}
		public void Warn(string className, string methodName, string message, Exception exception)
		{
		}
		public void Warn(string className, string methodName, string format, params object[] args)
		{
		}
		public void Error(string className, string methodName, string message)
		{
		}
		public void Error(string className, string methodName, string message, Exception exception)
		{
		}
		public void Error(string className, string methodName, string format, params object[] args)
		{
		}
		public void Fatal(string className, string methodName, string message)
		{
		}
		public void Fatal(string className, string methodName, string message, Exception exception)
		{
		}
		public void Fatal(string className, string methodName, string format, params object[] args)
		{
		}
		#endregion

		#region Log Setting
		/// <summary>
		/// Always false, so LogManager.IsEnableLogging reports logging off for components served by
		/// this class.
		/// </summary>
		public bool IsEnableLogging
		{
			get
			{
				return false;
			}
		}
		#endregion

		#region Log release
		/// <summary>
		/// Nothing to release; it exists so that ReleaseLogger can dispose cached dummies the same
		/// way as real loggers.
		/// </summary>
		public void Dispose()
		{
		}
		#endregion
	}
}

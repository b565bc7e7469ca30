/*
 * Writes trace lines at debug level through Log: a call with enable false writes nothing, and a
 * non-null value is appended to the message after one space.
 */
using System;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// 単体試験用のトレース。呼び出し経路をデバッグログへ残す。
	/// </summary>
	public static class UnitDebug
	{
		public static void Write(string className, string methodName, string message)
		{
			Write(className, methodName, message, true, null);
		}

		public static void Write(string className, string methodName, string message, bool enable)
		{
			Write(className, methodName, message, enable, null);
		}

		public static void Write(string className, string methodName, string message, bool enable, object value)
		{
			if (!enable)
			{
				return;
			}
			Log.Output(Log.LogType.DEBUG, className, methodName, value == null ? message : message + " " + value);
		}
	}
}

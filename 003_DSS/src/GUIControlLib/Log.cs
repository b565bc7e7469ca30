/*
 * Routes GUI log calls to one file logger created from a ComponentType. The many LogType names are
 * aliases of five numeric levels, and Output maps a value to a logger method by threshold. Calls
 * made before CreateInstance are silently dropped.
 */
using System;
using DSS.DSSLogger;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// 画面系のログ出力。006 のファイルロガーへ、ログ種別をレベルに振り分けて書く
	/// (DSS.FileOperationLib.Log.Logging と同じ置き方)。
	/// </summary>
	public static class Log
	{
		/// <summary>ログ種別。呼び出し側の綴りは、同じ値の別名として並べる。</summary>
		public enum LogType
		{
			/// <summary>
			/// Aliases share values, so only the number decides the level.
			/// </summary>
			DEBUG = 0, DBG = DEBUG, FOR_DEBUG1 = DEBUG, Trace = DEBUG, trace = DEBUG, VERB = DEBUG, VERBOSE = DEBUG, METHOD = DEBUG, BTN = DEBUG, FLOW = DEBUG, Idling = DEBUG,
			INFO = 10, INF = INFO, Info = INFO, INFORMATION = INFO, Information = INFO, MSG = INFO, IMPORTANT = INFO, ALWAYS = INFO, STATISTICS = INFO, kINFO = INFO,
			WARNING = 20, WRN = WARNING, warn = WARNING,
			ERROR = 30, ERR = ERROR, Error = ERROR, error = ERROR, EXP = ERROR, kERR = ERROR,
			FATAL = 40, Fatal = FATAL,
		}

		private static IDssLog dsslog;

		/// <summary>コンポーネントのロガーを用意する(何度呼んでも最初の一つを使う)。</summary>
		public static void CreateInstance(ComponentType component)
		{
			// Later calls with a different component keep the first logger.
			if (dsslog == null)
			{
				dsslog = LogManager.GetFileLogger(component);
			}
		}

		public static void Output(LogType type, string className, string methodName, string message)
		{
			// The cast to Exception picks the exception overload instead of the params one.
			Output(type, className, methodName, message, (Exception)null);
		}

		public static void Output(LogType type, string className, string methodName, string message, Exception exception)
		{
			if (dsslog == null)
			{
				return;
			}
			// Thresholds are checked from the highest down: WRN is 20 and goes to Warn, and any
			// value below 10 goes to Debug.
			if (type >= LogType.FATAL) dsslog.Fatal(className, methodName, message, exception);
			else if (type >= LogType.ERROR) dsslog.Error(className, methodName, message, exception);
			else if (type >= LogType.WARNING) dsslog.Warn(className, methodName, message, exception);
			else if (type >= LogType.INFO) dsslog.Info(className, methodName, message, exception);
			else dsslog.Debug(className, methodName, message, exception);
		}

		public static void Output(LogType type, string className, string methodName, string format, params object[] args)
		{
			string message = format;
			try
			{
				message = string.Format(format, args);
			}
			catch (FormatException)
			{
			}
			Output(type, className, methodName, message, (Exception)null);
		}
	}
}

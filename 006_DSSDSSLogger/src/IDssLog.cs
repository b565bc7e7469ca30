/*
 * Defines the logging calls a component uses. Each of five levels has three forms: a plain
 * message, a message with an exception, and a format with arguments. Every call is tagged with
 * class and method names.
 */
using System;

namespace DSS.DSSLogger
{
	/// <summary>
	/// The logger of one component, handed out by LogManager.GetFileLogger.
	/// </summary>
	public interface IDssLog : IDisposable
	{
		void Debug(string className, string methodName, string message);
		void Debug(string className, string methodName, string message, Exception exception);
		/// <summary>
		/// A call with just a message string picks the plain overload. A single Exception argument
		/// picks the exception overload rather than counting as a format argument.
		/// </summary>
		void Debug(string className, string methodName, string format, params object[] args);
		void Info(string className, string methodName, string message);
		void Info(string className, string methodName, string message, Exception exception);
		void Info(string className, string methodName, string format, params object[] args);
		void Warn(string className, string methodName, string message);
		void Warn(string className, string methodName, string message, Exception exception);
		void Warn(string className, string methodName, string format, params object[] args);
		void Error(string className, string methodName, string message);
		void Error(string className, string methodName, string message, Exception exception);
		void Error(string className, string methodName, string format, params object[] args);
		void Fatal(string className, string methodName, string message);
		void Fatal(string className, string methodName, string message, Exception exception);
		void Fatal(string className, string methodName, string format, params object[] args);

		/// <summary>
		/// True when the component's EnableLogging registry value is 1.
		/// </summary>
		bool IsEnableLogging { get; }
	}
}

/*
 * Writes each component's log messages to its own file, to the Trace listeners, or to both, driven
 * by registry settings read through DssLoggerSetting. The constructor reads the settings, writes a
 * banner and diagnosis block when file logging is on, and subscribes to setting changes. Later,
 * setting_settingChange creates or reconfigures the FileWriter under lockObj. Each level method
 * sends a message to WriteMessage (file, plus Trace when tracing is on) when logging and that
 * level are both enabled, otherwise to TraceMessage when tracing is on, otherwise nowhere. TRACE
 * is defined so that the Trace.WriteLine calls, which are conditional on that symbol, are compiled
 * in.
 */
#define TRACE

using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.Win32;
using RegistryUtils;

namespace DSS.DSSLogger
{
	internal class DssFileLoggerImpl : IDssLog
	{
		/// <summary>
		/// The settings class.
		/// </summary>
		protected DssLoggerSetting		setting;
		/// <summary>
		/// The file writer object.
		/// </summary>
		protected FileWriter			fileWriter;
		/// <summary>
		/// The component type.
		/// </summary>
		protected ComponentType	component;
		/// <summary>
		/// The Lock object.
		/// </summary>
		private Object				lockObj = new Object();
		/// <summary>
		/// Framing line written before and after the header block and after the diagnosis output,
		/// so each logger start stands out in an appended file.
		/// </summary>
		private string				logSeparator = "################################################################################";
		/// <summary>
		/// Prefix of the first header line; the constructor appends the component name, while
		/// setting_settingChange writes it bare.
		/// </summary>
		private string				logHeader1 = "#Software: Minoza DSS Player Pro - ";
		private string				logHeader2 = "#Copyright (C) 1997-2013 MINOZA IMAGING CORP.";

		/// <summary>
		/// 	Constructor  
		/// </summary>
		/// <param name="component">The Component Type.</param>
		internal DssFileLoggerImpl(ComponentType component, RegistryMonitor monitor)
		{
			this.component		= component;
			// Registry values are read here once; later values arrive only through the
			// settingChange event.
			this.setting		= new DssLoggerSetting(component, monitor);
			// With logging off the writer stays null, so WriteMessage skips the file until a
			// registry change turns logging on.
			if( this.setting.EnableLogging == true )
			{
				// In always-locking mode this opens the file and holds it; otherwise nothing is
				// opened until the first write.
				this.fileWriter		= new FileWriter(setting.OutputFileName, setting.FileLockingModel);
				this.fileWriter.WriteLine(logSeparator);
				this.fileWriter.WriteLine(logHeader1 + component.ToString());
				this.fileWriter.WriteLine(logHeader2);
				this.fileWriter.WriteLine(logSeparator);
				// The diagnosis routine receives the same writer, so its output lands between the
				// separators of this banner.
				Diagnosis.DSSDiagnosis.Diagnosis(component, fileWriter);
				this.fileWriter.WriteLine(logSeparator);
			}
			// Registry changes reloaded by the settings object call back here to create or
			// retarget the writer.
			this.setting.settingChange += new SettingChange(setting_settingChange);
		}

		/// <summary>
		/// Dispose
		/// </summary>
		public void Dispose()
		{
			if(setting != null)
			{
				// Disposing the settings detaches its LogRegistry from the shared registry
				// monitor, so no further change callbacks reach this logger.
				setting.Dispose();
			}
			if(fileWriter != null)
			{
				// Closes the writer's stream, if it ever opened one.
				fileWriter.Dispose();
			}
		}


		/// <summary>
		/// process a registy change
		/// </summary>
		private void setting_settingChange()
		{
			// The same lock guards the writes in WriteMessage, so a writer is never created or
			// retargeted in the middle of a write.
			lock(lockObj)
			{
				//enalbe a logging, when does not create file writer
				if(fileWriter == null && setting.EnableLogging)
				{
					// Logging was off at construction and is now on: the writer is built here and
					// gets only the two header lines, without the component name, separators or
					// diagnosis block.
					fileWriter	= new FileWriter(setting.OutputFileName, setting.FileLockingModel);
					this.fileWriter.WriteLine(logHeader1);
					this.fileWriter.WriteLine(logHeader2);
				}
				//change setting
				else if(fileWriter != null)
				{
					// Turning logging off leaves the writer in place; the level methods then stop
					// reaching WriteMessage because they test EnableLogging.
					fileWriter.ChangeSetting(setting.OutputFileName, setting.FileLockingModel);
				}
			}
		}

		#region Logging
		/// <summary>
		/// Routing shared by every level method: file plus optional Trace when logging and the
		/// level flag are both on, Trace only when either is off but tracing is on, dropped
		/// otherwise. So with logging on, IsDebugEnabled false and tracing on, a debug message
		/// still reaches Trace.
		/// </summary>
		public virtual void Debug(string className, string methodName, string message)
		{
			if(setting.IsDebugEnabled && setting.EnableLogging)
			{
				WriteMessage("DEBUG", className, methodName, message);
			}
			else if(setting.EnableTrace)
			{
				TraceMessage("DEBUG", className, methodName, message);
			}
		}

		/// <summary>
		/// MessageFormatter applies the format to args; a null format joins the args with spaces
		/// instead.
		/// </summary>
		public virtual void Debug(string className, string methodName, string format, params object[] args)
		{
			if(setting.IsDebugEnabled && setting.EnableLogging)
			{
				WriteMessage("DEBUG", className, methodName, format, args);
			}
			else if(setting.EnableTrace)
			{
				TraceMessage("DEBUG", className, methodName, format, args);
			}
		}

		/// <summary>
		/// The exception variant produces several lines: one for the message, the rest for the
		/// exception chain.
		/// </summary>
		public virtual void Debug(string className, string methodName, string message, Exception exception)
		{
			if(setting.IsDebugEnabled && setting.EnableLogging)
			{
				WriteMessage("DEBUG", className, methodName, message, exception);
			}
			else if(setting.EnableTrace)
			{
				TraceMessage("DEBUG", className, methodName, message, exception);
			}
		}

		/// <summary>
		/// Same routing as Debug, gated by IsInfoEnabled.
		/// </summary>
		public virtual void Info(string className, string methodName, string message)
		{
			if(setting.EnableLogging && setting.IsInfoEnabled)
			{
				WriteMessage("INFO", className, methodName, message);
			}
			else if(setting.EnableTrace)
			{
				TraceMessage("INFO", className, methodName, message);
			}
		}

		public virtual void Info(string className, string methodName, string format, params object[] args)
		{
			if(setting.EnableLogging && setting.IsInfoEnabled)
			{
				WriteMessage("INFO", className, methodName, format, args);
			}
			else if(setting.EnableTrace)
			{
				TraceMessage("INFO", className, methodName, format, args);
			}
		}

		public virtual void Info(string className, string methodName, string message, Exception exception)
		{
			if(setting.EnableLogging && setting.IsInfoEnabled)
			{
				WriteMessage("INFO", className, methodName, message, exception);
			}
			else if(setting.EnableTrace)
			{
				TraceMessage("INFO", className, methodName, message, exception);
			}
		}

		public virtual void Warn(string className, string methodName, string message)
		{
			if(setting.EnableLogging && setting.IsWarnEnabled)
			{
				WriteMessage("WARN", className, methodName, message);
			}
			else if(setting.EnableTrace)
			{
				TraceMessage("WARN", className, methodName, message);
			}
		}

		public virtual void Warn(string className, string methodName, string format, params object[] args)
		{
			if(setting.EnableLogging && setting.IsWarnEnabled)
			{
				WriteMessage("WARN", className, methodName, format, args);
			}
			else if(setting.EnableTrace)
			{
				TraceMessage("WARN", className, methodName, format, args);
			}
		}

		public virtual void Warn(string className, string methodName, string message, Exception exception)
		{
			if(setting.EnableLogging && setting.IsWarnEnabled)
			{
				WriteMessage("WARN", className, methodName, message, exception);
			}
			else if(setting.EnableTrace)
			{
				TraceMessage("WARN", className, methodName, message, exception);
			}
		}

		public virtual void Error(string className, string methodName, string message)
		{
			if(setting.EnableLogging && setting.IsErrorEnabled)
			{
				WriteMessage("ERROR", className, methodName, message);
			}
			else if(setting.EnableTrace)
			{
				TraceMessage("ERROR", className, methodName, message);
			}
		}

		public virtual void Error(string className, string methodName, string format, params object[] args)
		{
			if(setting.EnableLogging && setting.IsErrorEnabled)
			{
				WriteMessage("ERROR", className, methodName, format, args);
			}
			else if(setting.EnableTrace)
			{
				TraceMessage("ERROR", className, methodName, format, args);
			}
		}

		public virtual void Error(string className, string methodName, string message, Exception exception)
		{
			if(setting.EnableLogging && setting.IsErrorEnabled)
			{
				WriteMessage("ERROR", className, methodName, message, exception);
			}
			else if(setting.EnableTrace)
			{
				TraceMessage("ERROR", className, methodName, message, exception);
			}
		}

		/// <summary>
		/// Same routing, gated by IsFatalEnabled.
		/// </summary>
		public virtual void Fatal(string className, string methodName, string message)
		{
			if(setting.EnableLogging && setting.IsFatalEnabled)
			{
				WriteMessage("FATAL", className, methodName, message);
			}
			else if(setting.EnableTrace)
			{
				TraceMessage("FATAL", className, methodName, message);
			}
		}

		public virtual void Fatal(string className, string methodName, string format, params object[] args)
		{
			if(setting.EnableLogging && setting.IsFatalEnabled)
			{
				WriteMessage("FATAL", className, methodName, format, args);
			}
			else if(setting.EnableTrace)
			{
				TraceMessage("FATAL", className, methodName, format, args);
			}
		}

		public virtual void Fatal(string className, string methodName, string message, Exception exception)
		{
			if(setting.EnableLogging && setting.IsFatalEnabled)
			{
				WriteMessage("FATAL", className, methodName, message, exception);
			}
			else if(setting.EnableTrace)
			{
				TraceMessage("FATAL", className, methodName, message, exception);
			}
		}
		#endregion

		#region writemessage
		/// <summary>
		/// The line is built before taking the lock so formatting does not hold up other threads;
		/// only the null check and the write are locked, because setting_settingChange may replace
		/// fileWriter from another thread.
		/// </summary>
		private void WriteMessage(string level, string className, string methodName, 
			string message)
		{
			string writeMessage = MessageFormatter.MessageFormat(
				level, className, methodName, message);

			lock(lockObj)
			{
				if(fileWriter != null)
				{
					fileWriter.WriteLine(writeMessage);
				}
			}
			// Tracing runs outside the lock and does not depend on whether a file writer exists.
			if(setting.EnableTrace)
			{
				Trace.WriteLine(writeMessage);
			}
		}

		private void WriteMessage(string level, string className, string methodName, 
			string format, params object[] args)
		{
			string writeMessage = MessageFormatter.MessageFormat(
				level, className, methodName, format, args);

			lock(lockObj)
			{
				if(fileWriter != null)
				{
					fileWriter.WriteLine(writeMessage);
				}
			}
			if(setting.EnableTrace)
			{
				Trace.WriteLine(writeMessage);
			}
		}

		private void WriteMessage(string level, string className, string methodName, 
			string message, Exception exception)
		{
			// All exception lines go to WriteLines in one call, so they stay contiguous in the
			// file and, in minimal-locking mode, share one file open.
			ArrayList writeMessages = MessageFormatter.MessageFormat(
				level, className, methodName, message, exception);

			lock(lockObj)
			{
				if(fileWriter != null)
				{
					fileWriter.WriteLines(writeMessages);
				}
			}

			if(setting.EnableTrace)
			{
				foreach(string writeMessage in writeMessages)
				{
					Trace.WriteLine(writeMessage);
				}
			}
		}
						
		#endregion

		#region tracemessage
		/// <summary>
		/// Trace-only path used when file logging is off for this level; it never touches
		/// fileWriter, so it needs no lock.
		/// </summary>
		private void TraceMessage(string level, string className, string methodName, 
			string message)
		{
			string writeMessage = MessageFormatter.MessageFormat(
				level, className, methodName, message);
			Trace.WriteLine(writeMessage);
		}

		private void TraceMessage(string level, string className, string methodName, 
			string format, params object[] args)
		{
			string writeMessage = MessageFormatter.MessageFormat(
				level, className, methodName, format, args);
			Trace.WriteLine(writeMessage);
		}

		private void TraceMessage(string level, string className, string methodName, 
			string message, Exception exception)
		{
			ArrayList writeMessages = MessageFormatter.MessageFormat(
				level, className, methodName, message, exception);
			foreach(string writeMessage in writeMessages)
			{
				Trace.WriteLine(writeMessage);
			}
		}
		
		#endregion

		#region Log setting
		/// <summary>
		/// Reports the current registry flag, not whether a file writer exists.
		/// </summary>
		public bool IsEnableLogging
		{
			get
			{
				return setting.EnableLogging;
			}
		}
		#endregion

	}
}

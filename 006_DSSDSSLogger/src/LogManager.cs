/*
 * Static entry point that hands out one logger per ComponentType, cached in loggerHash, with all
 * loggers sharing a single RegistryMonitor on the logging key.
 */
using System;
using System.Collections;
using RegistryUtils;
using Microsoft.Win32;

namespace DSS.DSSLogger
{
	public class LogManager
	{
		private static Hashtable	loggerHash			= new Hashtable();
		private static bool			releaseLogger		= false;
		private static RegistryMonitor	monitor			= null;


		/// <summary>
		/// Gets the logger of a component.
		/// </summary>
		public static IDssLog GetFileLogger(ComponentType component)
		{
			// After ReleaseLogger, every call returns a fresh DummyLogger that is not cached.
			if(releaseLogger == true)
			{
				return new DummyLogger();
			}
			if(loggerHash.ContainsKey(component))
			{
				return (IDssLog)loggerHash[component];
			}

			// The key is created first (CreateSubKey opens it if it already exists), so the
			// monitor has a key to watch.
			if(monitor == null)
			{
				RegistryKey	RegMonitoringSetting;
				RegMonitoringSetting = Registry.CurrentUser.CreateSubKey(@"Software\Minoza\DSSPlayerPro\Logging");
				RegMonitoringSetting.Close();

				monitor = new RegistryMonitor(RegistryHive.CurrentUser, @"Software\Minoza\DSSPlayerPro\Logging");
			}


			DssFileLoggerImpl	logger = null;
            try
            {
                logger = new DssFileLoggerImpl(component, monitor);
                loggerHash.Add(component, logger);
            }
            catch
            {
                // Any failure while building the file logger caches a DummyLogger, so later calls
                // for this component do not retry.
                DummyLogger	d = new DummyLogger();
                loggerHash.Add(component, d);
                return d;
            }
			return logger;
		}

		public static bool IsEnableLogging(ComponentType component)
		{
			IDssLog log = GetFileLogger(component);
			return log.IsEnableLogging;
		}

		/// <summary>
		/// The flag is set before disposal, so calls made afterwards get dummies instead of
		/// recreating loggers on a stopped monitor.
		/// </summary>
		public static void ReleaseLogger()
		{
			LogManager.releaseLogger = true;
			if(loggerHash != null)
			{
				foreach(IDisposable logger in loggerHash.Values)
				{
					logger.Dispose();
				}
				loggerHash.Clear();
			}
			if(monitor != null)
			{
				monitor.Stop();
				monitor.Dispose();
			}
		}
	}
}

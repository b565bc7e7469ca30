using System;
using RegistryUtils;

namespace DSS.DSSLogger
{
	/// <summary>
	/// Keeps the per-level flags in step with the registry and raises settingChange after every
	/// reload.
	/// </summary>
	internal class DssLoggerSetting : IDisposable
	{
		/// <summary>
		/// The logging setting.
		/// </summary>
		protected LogRegistry	registry;
		/// <summary>
		/// The registry setting changed event.
		/// </summary>
		public event SettingChange settingChange;

		#region local 
		/// <summary>
		/// Debug Logging enabled flag
		/// </summary>
		public bool		IsDebugEnabled	= false;
		/// <summary>
		/// Info Logging enabled flag
		/// </summary>
		public bool		IsInfoEnabled	= true;
		/// <summary>
		/// Warn Logging enabled flag
		/// </summary>
		public bool		IsWarnEnabled	= true;
		/// <summary>
		/// Error Logging enabled flag
		/// </summary>
		public bool		IsErrorEnabled	= true;
		/// <summary>
		/// Fatal Logging enabled flag
		/// </summary>
		public bool		IsFatalEnabled	= true;
		#endregion

		internal DssLoggerSetting(ComponentType component, RegistryMonitor monitor)
		{
			// LogRegistry loads its values in its constructor, so they can be read straight away
			// below.
			registry	= new LogRegistry(component, monitor);
			this.SetRegistryInfo(this.registry);
			this.registry.regChange += new RegistryChange(registry_regChange);
		}

		/// <summary>
		/// Dispose
		/// </summary>
		public void Dispose()
		{
			if(registry != null)
			{
				registry.Dispose();
			}
		}


		/// <summary>
		/// process a registy change
		/// </summary>
		private void registry_regChange()
		{
			SetRegistryInfo(registry);
			if(settingChange != null)
			{
				// Fires only after the flags are recomputed, so handlers see the new level.
				settingChange();
			}
		}

		internal void SetRegistryInfo(LogRegistry logReg)
		{
			registry		= logReg;

			// A level is on when the configured level is at or below it, so the enum order
			// matters; for example, with Warn, Debug and Info are off and Warn, Error and Fatal
			// are on.
			IsDebugEnabled	= ((LoggingLevel > LevelType.LevelDebug) ? false : true);
			IsInfoEnabled	= ((LoggingLevel > LevelType.LevelInfo) ? false : true);
			IsWarnEnabled	= ((LoggingLevel > LevelType.LevelWarn) ? false : true);
			IsErrorEnabled	= ((LoggingLevel > LevelType.LevelError) ? false : true);
			IsFatalEnabled	= ((LoggingLevel > LevelType.LevelFatal) ? false : true);
		}

		#region local setting
		/// <summary>
		/// These pass through to the registry values, so they change as soon as a reload happens,
		/// before settingChange is raised.
		/// </summary>
		public string	OutputFileName
		{
			get
			{
				return registry.OutputFileName;
			}
		}
		public bool		EnableLogging
		{
			get
			{
				return registry.LoggingEnabled;
			}
		}
		public LevelType LoggingLevel
		{
			get
			{
				return registry.LoggingLevel;
			}
		}
		public bool		EnableTrace
		{
			get
			{
				return registry.TraceEnabled;
			}
		}
		public LockingModelType	FileLockingModel
		{
			get
			{
				return registry.LockingModel;
			}
		}
		#endregion
	}
}

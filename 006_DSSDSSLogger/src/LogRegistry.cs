/*
 * Holds one component's logging settings read from the current user's registry. The output folder
 * comes from the base key; the enable, level, locking and trace values come from a subkey named
 * after the component. Values are cached in fields and reloaded together when the shared
 * RegistryMonitor reports a change, after which regChange tells DssLoggerSetting to recompute its
 * flags. Each reader falls back to a default when the key or value is missing or has the wrong
 * type.
 */
using System;
using System.IO;
using Microsoft.Win32;
using RegistryUtils;

namespace DSS.DSSLogger
{
	internal class LogRegistry : IDisposable
	{
		/// <summary>
		/// Shared base key: OutputPath is read here, and per-component values from this key plus a
		/// backslash and the component name.
		/// </summary>
		internal const string  BaseRegistryKey					= @"Software\Minoza\DSSPlayerPro\Logging";
		private  const string OutputPahtValueName			= @"OutputPath";
		private  const string EnableLoggingValueName			= @"EnableLogging";
		private  const string LevleValueName					= @"Level";
		private  const string EnableTraceValueName			= @"EnableTrace";
		private  const string LockingModelValueName			= @"LockingModel";

		private	ComponentType		component;
		private	bool			loggingEnabled;
		private	string			outputFile					= "";
		/// <summary>
		/// Default level when the subkey or the Level value is absent.
		/// </summary>
		private	LevelType		level						= LevelType.LevelInfo;
		private	LockingModelType		lockingModel;
		private	bool			traceEnabled;

		private RegistryMonitor monitor;


		/// <summary>
		/// If monitor is null, StartRegistryMonitor returns at once, so the settings are loaded
		/// once and never refreshed.
		/// </summary>
		internal LogRegistry(ComponentType component, RegistryMonitor monitor)
		{
			this.component	= component;
			LoadSettings();
			this.monitor		= monitor;
			StartRegistryMonitor();
		}

		/// <summary>
		/// Finalizer
		/// </summary>
		~LogRegistry()
		{
			Dispose();
		}

		/// <summary>
		/// Only unsubscribes this instance; LogManager.ReleaseLogger stops and disposes the shared
		/// monitor itself.
		/// </summary>
		public void Dispose()
		{
			StopRegistryMonitor();
			monitor = null;
		}


		internal bool LoggingEnabled
		{
			get
			{
				return loggingEnabled;
			}
		}
		internal string OutputFileName
		{
			get
			{
				return outputFile;
			}
		}
		internal LevelType LoggingLevel
		{
			get
			{
				return level;
			}
		}
		internal LockingModelType LockingModel
		{
			get
			{
				return lockingModel;
			}
		}
		internal bool TraceEnabled
		{
			get
			{
				return traceEnabled;
			}
		}


		/// <summary>
		/// Called from the constructor and from OnRegChanged; every value is re-read, so a change
		/// to any one of them refreshes all.
		/// </summary>
		private void LoadSettings()
		{
			//registray information
			this.outputFile		= GetOutputFileName();
			this.loggingEnabled	= GetEnabledSetting();
			this.level			= GetLevelSetting();
			this.lockingModel	= GetLockingModelSetting();
			this.traceEnabled	= GetTraceSetting();
		}


		private string GetOutputFileName()
		{
			string	file = "";

			try
			{
				//set default output path
				string	Path = "";

				//read from the registry
				RegistryKey	RegistryLocalMachine;
				RegistryLocalMachine = Registry.CurrentUser.OpenSubKey(BaseRegistryKey);
				if(RegistryLocalMachine != null)
				{
					Path = (string)RegistryLocalMachine.GetValue(OutputPahtValueName);
					RegistryLocalMachine.Close();
				}

				// A missing or empty OutputPath selects a fixed log folder under the user's
				// Personal (Documents) folder, and the base key is created if absent.
				if(Path == null || Path.Equals(""))
				{
					RegistryKey	RegMonitoringSetting;
					RegMonitoringSetting = Registry.CurrentUser.CreateSubKey(@"Software\Minoza\DSSPlayerPro\Logging");
					RegMonitoringSetting.Close();
					string	myDoc = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
					Path = System.IO.Path.Combine(myDoc, @"DSSPlayer\Log");
				}
                if (Directory.Exists(Path) == false)
                {
                    Directory.CreateDirectory(Path);
                }

				// The file name is the component name plus .log; with OutputPath D:\Logs the
				// result is D:\Logs\<component name>.log.
				file = System.IO.Path.Combine( Path, GenerateLogFileName());
			}
			catch
			{
				//set default output path
				string	myDoc = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				// Any failure above, including a non-string OutputPath, falls back to the default
				// folder; an exception thrown in this fallback is not caught in this class.
				string	Path = System.IO.Path.Combine(myDoc, @"DSSPlayer\Log");
					

				Directory.CreateDirectory(Path);

				file = System.IO.Path.Combine( Path, GenerateLogFileName());
			}

			return file;
		}

		/// <summary>
		/// Maps the Level DWORD: 0 off, 1 fatal, 2 error, 3 warn, 4 info, 5 debug, above 5 all. A
		/// missing value reads as 4. A negative value matches no branch, and a non-integer value
		/// fails the cast; both leave LevelInfo.
		/// </summary>
		private LevelType GetLevelSetting()
		{
			LevelType	output			= LevelType.LevelInfo;
			
			try
			{
				//read from the registry
				RegistryKey	RegistryLocalMachine;
				RegistryLocalMachine = Registry.CurrentUser.OpenSubKey(BaseRegistryKey + @"\" + GetComponentName());
				if(RegistryLocalMachine != null)
				{
					try
					{
						int read = (int)RegistryLocalMachine.GetValue(LevleValueName, 4);
						if(read == 1)
						{
							output = LevelType.LevelFatal;
						}
						else if(read == 2)
						{
							output = LevelType.LevelError;
						}
						else if(read == 3)
						{
							output = LevelType.LevelWarn;
						}
						else if(read == 4)
						{
							output = LevelType.LevelInfo;
						}
						else if(read == 5)
						{
							output = LevelType.LevelDebug;
						}
						else if(read == 0)
						{
							output = LevelType.LevelOff;
						}
						else if(read > 5)
						{
							output = LevelType.LevelAll;
						}
					}
					catch
					{
						output = LevelType.LevelInfo;
					}
					RegistryLocalMachine.Close();
				}
			}
			catch
			{
				output = LevelType.LevelInfo;
			}

			return output;
		}

		/// <summary>
		/// Only a DWORD equal to 1 enables logging; a missing subkey or value, any other number, or
		/// a non-integer value gives false.
		/// </summary>
		private bool GetEnabledSetting()
		{
			bool	enable		= false;
			try
			{
				//read from the registry
				RegistryKey	RegistryLocalMachine;
				RegistryLocalMachine = Registry.CurrentUser.OpenSubKey(BaseRegistryKey + @"\" + GetComponentName());
				if(RegistryLocalMachine != null)
				{
					try
					{
						int read = (int)RegistryLocalMachine.GetValue(EnableLoggingValueName, 0);
						if(read == 1)
						{
							enable = true;
						}
						else
						{
							enable = false;
						}
					}
					catch
					{
						enable = false;
					}
					RegistryLocalMachine.Close();
				}
				else
				{
					enable = false;
				}
			}
			catch
			{
				enable = false;
			}

			return enable;
		}

		/// <summary>
		/// A value of 1 selects LockingAlways; anything else, including a missing value, selects
		/// LockingMinimal.
		/// </summary>
		private LockingModelType GetLockingModelSetting()
		{
			LockingModelType output		= LockingModelType.LockingMinimal;
			try
			{
				//read from the registry
				RegistryKey	RegistryLocalMachine;
				RegistryLocalMachine = Registry.CurrentUser.OpenSubKey(BaseRegistryKey + @"\" + GetComponentName());
				if(RegistryLocalMachine != null)
				{
					try
					{
						int read = (int)RegistryLocalMachine.GetValue(LockingModelValueName, 0);
						if(read == 1)
						{
							output = LockingModelType.LockingAlways;
						}
						else
						{
							output = LockingModelType.LockingMinimal;
						}
					}
					catch
					{
						output	= LockingModelType.LockingMinimal;
					}
					RegistryLocalMachine.Close();
				}
			}
			catch
			{
				output	= LockingModelType.LockingMinimal;
			}
			return output;
		}

		/// <summary>
		/// Same rule as GetEnabledSetting: only a DWORD of 1 turns tracing on.
		/// </summary>
		private	bool GetTraceSetting()
		{
			bool	enable		= false;
			try
			{
				//read from the registry
				RegistryKey	RegistryLocalMachine;
				RegistryLocalMachine = Registry.CurrentUser.OpenSubKey(BaseRegistryKey + @"\" + GetComponentName());
				if(RegistryLocalMachine != null)
				{
					try
					{
						int read = (int)RegistryLocalMachine.GetValue(EnableTraceValueName, 0);
						if(read == 1)
						{
							enable = true;
						}
						else
						{
							enable = false;
						}
					}
					catch
					{
						enable = false;
					}
					RegistryLocalMachine.Close();
				}
			}
			catch
			{
				enable = false;
			}

			return enable;
		}
						
		private string GetComponentName()
		{
			return component.ToString();
		}

		private string GenerateLogFileName()
		{
			return GetComponentName() + ".log";
		}


		/// <summary>
		/// start monitoring registry changes
		/// </summary>
		private void StartRegistryMonitor()
		{
			if(monitor == null)
			{
				return;
			}
			monitor.RegChanged += new EventHandler(OnRegChanged);
			monitor.Start();
		}

		/// <summary>
		/// stop listening to registry changes
		/// </summary>
		private void StopRegistryMonitor()
		{
			if(monitor == null)
			{
				return;
			}
			// A new delegate over the same instance and method compares equal, so this removes the
			// handler added in StartRegistryMonitor.
			monitor.RegChanged -= new EventHandler(OnRegChanged);
		}

		/// <summary>
		/// registry change event
		/// </summary>
		public event RegistryChange regChange;

		/// <summary>
		/// process a registy change
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnRegChanged(object sender, EventArgs e)
		{
			// Reloads every value, whichever one changed, then notifies DssLoggerSetting through
			// regChange.
			LoadSettings();
			if(regChange != null)
			{
				regChange();
			}
		}
	}
}

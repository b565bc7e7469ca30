/*
 * Drives the logger from a separate AppDomain through LogRunner, so its static loggers and release
 * state start fresh for each test and are dropped on unload. LogRunner writes OutputPath and the
 * per-component EnableLogging and Level values under the current user's Logging key, then writes
 * lines through LogManager.GetFileLogger. It records every component it switched so Restore can
 * remove those keys. The tests read component.log from the temporary OutputPath folder.
 */
using System;
using System.IO;
using System.Threading;
using DSS.DSSLogger;
using Microsoft.Win32;
using Xunit;

namespace DSSSuite.Tests.Logger
{
	/// <summary>
	/// 006 DSSLogger in an AppDomain of its own (LogManager keeps its loggers and its release flag in static fields),
	/// switched per component under HKCU Software\Minoza\DSSPlayerPro\Logging as LogTool switches it; the log folder
	/// (OutputPath) is a temporary one, and the test's keys are removed afterwards.
	/// </summary>
	public class LoggerTests : IDisposable
	{
		readonly string dir = Path.Combine(Path.GetTempPath(), "dss-logger-" + Guid.NewGuid().ToString("N"));
		readonly AppDomain domain;
		readonly LogRunner run;

		public LoggerTests()
		{
			Directory.CreateDirectory(dir);
			// Reuses this domain's setup, so the test assemblies resolve in the new domain.
			domain = AppDomain.CreateDomain("Logger", null, AppDomain.CurrentDomain.SetupInformation);
			// The runner lives in the new domain; every call on run crosses by proxy.
			run = (LogRunner)domain.CreateInstanceAndUnwrap(typeof(LogRunner).Assembly.FullName, typeof(LogRunner).FullName);
			// Set before any line is written, so the log files land in dir.
			run.SetOutputPath(dir);
		}

		public void Dispose()
		{
			// Releases the loggers and puts the registry back before the domain is unloaded and
			// the folder is deleted.
			run.Restore();
			AppDomain.Unload(domain);
			Directory.Delete(dir, true);
		}

		string Log(string component)
		{
			string file = Path.Combine(dir, component + ".log");
			// Null when the component never wrote a file.
			return File.Exists(file) ? File.ReadAllText(file) : null;
		}

		[Fact]
		public void LineReachesTheFile_OnlyWhenTheSwitchIsOn_UntilRelease()
		{
			// Arguments are EnableLogging (1 on, 0 off) and Level.
			run.Switch("TranscribeBar", 1, 4);
			run.Switch("DirectRecordingWindow", 0, 4);
			run.Write("TranscribeBar", "Info", "first line");
			run.Write("DirectRecordingWindow", "Info", "not written");
			// After ReleaseLogger, a later Write must not reach the file.
			run.Release();
			run.Write("TranscribeBar", "Info", "after release");

			string log = Log("TranscribeBar");
			Assert.Contains("#Software: Minoza DSS Player Pro - TranscribeBar", log);
			Assert.Contains("===== System Information =====", log);
			// Line layout: date yyyy/MM/dd, a tab, the time with milliseconds, the bracketed
			// level, then class, method and message, all tab-separated.
			Assert.Matches(@"\d{4}/\d\d/\d\d\t\d\d:\d\d:\d\d\.\d{3}\t\[INFO\]\tTest\tWrite\tfirst line", log);
			Assert.DoesNotContain("after release", log);
			Assert.Null(Log("DirectRecordingWindow"));
		}

		[Fact]
		public void Level_KeepsOutLowerLevels()
		{
			// Level 2 lets Error and Fatal through but keeps out Info and Warn.
			run.Switch("EmailFTP", 1, 2);
			run.Write("EmailFTP", "Info", "info line");
			run.Write("EmailFTP", "Warn", "warn line");
			run.Write("EmailFTP", "Error", "error line");
			run.Write("EmailFTP", "Fatal", "fatal line");

			string log = Log("EmailFTP");
			Assert.DoesNotContain("info line", log);
			Assert.DoesNotContain("warn line", log);
			Assert.Contains("[ERROR]\tTest\tWrite\terror line", log);
			Assert.Contains("[FATAL]\tTest\tWrite\tfatal line", log);
		}

		[Fact]
		public void SwitchTurnedOnWhileRunning_StartsTheFile()
		{
			run.Switch("NotificationManager", 0, 4);
			run.Write("NotificationManager", "Info", "while off");
			run.Switch("NotificationManager", 1, 4);
			// The running logger picks up the changed switch by itself, so the test polls for up
			// to 5 s before writing.
			Assert.True(run.WaitEnabled("NotificationManager", 5000));
			run.Write("NotificationManager", "Info", "while on");

			string log = Log("NotificationManager");
			Assert.Contains("\tTest\tWrite\twhile on", log);
			Assert.DoesNotContain("while off", log);
		}
	}

	/// <summary>Runs inside the test's AppDomain.</summary>
	public class LogRunner : MarshalByRefObject
	{
		const string Logging = @"Software\Minoza\DSSPlayerPro\Logging";
		object oldOutputPath;
		readonly System.Collections.Generic.List<string> switched = new System.Collections.Generic.List<string>();

		public void SetOutputPath(string dir)
		{
			using (RegistryKey k = Registry.CurrentUser.CreateSubKey(Logging))
			{
				// Null when absent; Restore then deletes OutputPath instead of restoring it.
				oldOutputPath = k.GetValue("OutputPath");
				k.SetValue("OutputPath", dir);
			}
		}

		public void Switch(string component, int enable, int level)
		{
			using (RegistryKey k = Registry.CurrentUser.CreateSubKey(Logging + @"\" + component))
			{
				k.SetValue("EnableLogging", enable);
				k.SetValue("Level", level);
			}
			// Each component is kept once, so Restore deletes its subkey a single time.
			if (!switched.Contains(component))
				switched.Add(component);
		}

		static IDssLog Logger(string component)
		{
			// The name must match a ComponentType member, or Enum.Parse throws.
			return LogManager.GetFileLogger((ComponentType)Enum.Parse(typeof(ComponentType), component));
		}

		public void Write(string component, string level, string message)
		{
			IDssLog log = Logger(component);
			switch (level)
			{
				case "Info": log.Info("Test", "Write", message); break;
				case "Warn": log.Warn("Test", "Write", message); break;
				case "Error": log.Error("Test", "Write", message); break;
				// Any level other than Info, Warn or Error is written as Fatal.
				default: log.Fatal("Test", "Write", message); break;
			}
		}

		public bool WaitEnabled(string component, int milliseconds)
		{
			// Checks every 100 ms, so 5000 allows up to 50 checks.
			for (int waited = 0; waited < milliseconds; waited += 100)
			{
				if (Logger(component).IsEnableLogging)
					return true;
				Thread.Sleep(100);
			}
			return false;
		}

		public void Release()
		{
			LogManager.ReleaseLogger();
		}

		public void Restore()
		{
			LogManager.ReleaseLogger();
			using (RegistryKey k = Registry.CurrentUser.CreateSubKey(Logging))
			{
				if (oldOutputPath != null)
					k.SetValue("OutputPath", oldOutputPath);
				else
					k.DeleteValue("OutputPath", false);
				// False: a subkey that is already gone is not an error.
				foreach (string c in switched)
					k.DeleteSubKeyTree(c, false);
			}
		}
	}
}

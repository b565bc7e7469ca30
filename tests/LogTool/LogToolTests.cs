using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DSSSuite.Tests.Logger;
using Microsoft.Win32;
using Xunit;

namespace DSSSuite.Tests.LogTool
{
	/// <summary>
	/// 011 LogTool.exe run from its own Main in an AppDomain of its own, its buttons pressed and its message boxes answered
	/// (Yes, else OK); a machine registry of its own (no module installed: 9 rows), the log folder (OutputPath) and the
	/// mail stand-in's store temporary, the user's Logging keys put back afterwards.
	/// </summary>
	public class LogToolTests : IDisposable
	{
		readonly string root = Path.Combine(Path.GetTempPath(), "dss-logtool-" + Guid.NewGuid().ToString("N"));
		readonly string logs;
		readonly AppDomain domain;
		readonly LogToolRunner tool;

		public LogToolTests()
		{
			logs = Path.Combine(root, "logs");
			Directory.CreateDirectory(logs);
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(root, "registry"));
			Environment.SetEnvironmentVariable("DSS_MAIL_STORE", Path.Combine(root, "mail"));
			domain = AppDomain.CreateDomain("LogTool", null, AppDomain.CurrentDomain.SetupInformation);
			tool = (LogToolRunner)domain.CreateInstanceAndUnwrap(typeof(LogToolRunner).Assembly.FullName, typeof(LogToolRunner).FullName);
			tool.Save(logs);
		}

		public void Dispose()
		{
			tool.Restore();
			AppDomain.Unload(domain);
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", null);
			Environment.SetEnvironmentVariable("DSS_MAIL_STORE", null);
			Directory.Delete(root, true);
		}

		string Run(params string[] steps)
		{
			return tool.Run(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LogTool.exe"), steps);
		}

		[Fact]
		public void Open_ListsTheComponentsWithTheirSwitches()
		{
			tool.SetEnable("Licensing", 1);
			tool.SetEnable("UpdateManager", 0);
			string grid = Run();
			Assert.StartsWith("Device Detector 4=False;Playback Control Window=", grid);
			Assert.EndsWith("Licensing=True;Update Manager=False", grid);
			Assert.Equal(9, grid.Split(';').Length);
		}

		[Fact]
		public void Set_SwitchesOneOn_DeletesItsOldLog_AndItsNextLineReachesTheFile()
		{
			tool.SetEnable("OptionManager", 0);
			tool.SetEnable("DeviceManager", 0);
			File.WriteAllText(Path.Combine(logs, "OptionManager.log"), "old run");
			string grid = Run("check:Option Manager", "btnSet");
			Assert.Contains("Option Manager=True", grid);
			// the title comes from the glossary that the start loads; the text tells to start the module, or, while a module
			// runs on this machine (another run's), that the output starts now
			Assert.Contains(grid.Split('\n')[1], new[] { "DSS Player Pro|Start the application and continue to operate until a problem occurs.",
				"DSS Player Pro|Log output will start. Please continue to operate until a problem occurs." });
			Assert.Equal(1, tool.GetEnable("OptionManager"));
			Assert.Equal(0, tool.GetEnable("DeviceManager"));
			string optionLog = Path.Combine(logs, "OptionManager.log");
			Assert.False(File.Exists(optionLog) && File.ReadAllText(optionLog).Contains("old run"));

			AppDomain component = AppDomain.CreateDomain("Component", null, AppDomain.CurrentDomain.SetupInformation);
			try
			{
				var log = (LogRunner)component.CreateInstanceAndUnwrap(typeof(LogRunner).Assembly.FullName, typeof(LogRunner).FullName);
				log.Write("OptionManager", "Error", "first line after Set");
				log.Write("DeviceManager", "Error", "not switched on");
				log.Release();
			}
			finally { AppDomain.Unload(component); }
			Assert.Contains("\t[ERROR]\tTest\tWrite\tfirst line after Set", File.ReadAllText(optionLog));
			string deviceLog = Path.Combine(logs, "DeviceManager.log");
			Assert.False(File.Exists(deviceLog) && File.ReadAllText(deviceLog).Contains("not switched on"));
		}

		/// <summary>The Update Manager switch turns on UpdateManager.exe's log (it logged under a name that no switch sets).</summary>
		[Fact]
		public void UpdateManagerSwitch_MakesUpdateManagerWriteItsLog()
		{
			tool.SetEnable("UpdateManager", 0);
			Assert.Contains("Update Manager=True", Run("check:Update Manager", "btnSet"));
			// the program, started without a module, ends by itself; named objects of its own
			var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UpdateManager.exe") + "\"") { UseShellExecute = false };
			psi.EnvironmentVariables["NAMED_OBJECT_DIR"] = Directory.CreateDirectory(Path.Combine(root, "objects")).FullName;
			psi.EnvironmentVariables["NAMED_PIPE_DIR"] = Path.Combine(root, "pipes");
			using (Process manager = Process.Start(psi))
				if (!manager.WaitForExit(60000)) { manager.Kill(); manager.WaitForExit(); }
			Assert.Contains("\t[INFO]\tUpdateManagerModel\t", File.ReadAllText(Path.Combine(logs, "UpdateManager.log")));
		}

		[Fact]
		public void ResetAll_TurnsEverySwitchOff()
		{
			tool.SetEnable("OptionManager", 1);
			tool.SetEnable("EMailFTP", 1);
			string grid = Run("btnResetAll");
			Assert.DoesNotContain("True", grid.Split('\n')[0]);
			Assert.Equal(0, tool.GetEnable("OptionManager"));
			Assert.Equal(0, tool.GetEnable("EMailFTP"));
		}

		[Fact]
		public void SendLogFiles_ZipsLogsAndProfiles_AndOpensAMailWithTheZip()
		{
			File.WriteAllText(Path.Combine(logs, "OptionManager.log"), "option log");
			File.WriteAllText(Path.Combine(logs, "Licensing.log"), "licensing log");
			File.WriteAllText(Path.Combine(logs, "notes.txt"), "not a log");
			Directory.CreateDirectory(Path.Combine(logs, "Profiles"));
			File.WriteAllText(Path.Combine(logs, "Profiles", "user.xml"), "<profile/>");
			string grid = Run("btnSendLog");
			Assert.Single(grid.Split('\n'));   // no message: the mail was opened

			string zip = Path.Combine(logs, "DSSProLog.ZIP");
			using (ZipArchive a = ZipFile.OpenRead(zip))
				// every *.log of the folder (other components may have logged there too) and the profiles, nothing else
				Assert.Equal(Directory.GetFiles(logs, "*.log").Concat(new[] { "user.xml" }).Select(Path.GetFileName).OrderBy(n => n),
					a.Entries.Select(e => e.FullName).OrderBy(n => n));
			string[] drafts = Directory.GetDirectories(Path.Combine(root, "mail", "mapi-drafts", "default"));
			Assert.Single(drafts);
			Assert.Equal(File.ReadAllBytes(zip), File.ReadAllBytes(Path.Combine(drafts[0], "files", "DSSProLog.ZIP")));
		}

		[Fact]
		public void CopyProfiles_CopiesTheUserProfileAndPreferences_IntoProfiles()
		{
			tool.SetMachine(@"SOFTWARE\Minoza\DSSPlayerPro\Install", "ConfigManagementMode", 0);
			string minoza = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Minoza"), src = Path.Combine(minoza, "DSSPlayerProR5");
			string profile = Path.Combine(src, Environment.UserName + ".xml"), preference = Path.Combine(src, "Preference.xml");
			bool madeDir = !Directory.Exists(minoza), madeProfile = !File.Exists(profile), madePreference = !File.Exists(preference);
			Directory.CreateDirectory(src);
			if (madeProfile) File.WriteAllText(profile, "<user/>");
			if (madePreference) File.WriteAllText(preference, "<preference/>");
			try
			{
				Assert.Equal("|The user profile was successfully copied.", Run("btnCopyProfiles").Split('\n')[1]);
				Assert.Equal(File.ReadAllText(profile), File.ReadAllText(Path.Combine(logs, "Profiles", Environment.UserName + ".xml")));
				Assert.Equal(File.ReadAllText(preference), File.ReadAllText(Path.Combine(logs, "Profiles", "Preference.xml")));
			}
			finally
			{
				if (madeProfile) File.Delete(profile);
				if (madePreference) File.Delete(preference);
				if (madeDir) Directory.Delete(minoza, true);
			}
		}

		[Fact]
		public void Close_WhileTheDictationModuleRuns_OffersResetAll()
		{
			tool.SetEnable("DeviceManager", 1);
			// the module itself, run by Mono (the process is named mono-sgen), installed in the test's machine registry
			string outDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
			tool.SetMachine(@"SOFTWARE\Minoza\DSSPlayerPro\Install", "InstallMode", 0);
			tool.SetMachine(@"SOFTWARE\Minoza\DSSPlayerPro\Install", "ConfigManagementMode", 0);
			tool.SetMachine(@"SOFTWARE\Minoza\DSSPlayerPro\Dictation Module\Install", "Path", outDir);
			var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(outDir, "DictationModule.exe") + "\"") { UseShellExecute = false, WorkingDirectory = outDir };
			foreach (string v in new[] { "HOME", "TMPDIR", "XDG_CONFIG_HOME", "NAMED_OBJECT_DIR" })
				psi.EnvironmentVariables[v] = Directory.CreateDirectory(Path.Combine(root, v)).FullName;
			psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(root, "registry");
			using (Process module = Process.Start(psi))
			{
				try { Assert.Equal("DSS Player Pro|Are you sure you want to stop outputting all of the component logs?", Run("close").Split('\n')[1]); }
				finally { module.Kill(); module.WaitForExit(); }
			}
			Assert.Equal(0, tool.GetEnable("DeviceManager"));
		}
	}

	/// <summary>Lives in LogTool's AppDomain: the user's Logging keys there, and the run of LogTool's Main.</summary>
	public class LogToolRunner : MarshalByRefObject
	{
		const string Logging = @"Software\Minoza\DSSPlayerPro\Logging";
		readonly Dictionary<string, object> saved = new Dictionary<string, object>();
		object oldOutputPath;

		/// <summary>Keeps the user's switches and log folder, then points the log folder at dir.</summary>
		public void Save(string dir)
		{
			using (RegistryKey k = Registry.CurrentUser.CreateSubKey(Logging))
			{
				oldOutputPath = k.GetValue("OutputPath");
				foreach (string c in k.GetSubKeyNames())
					using (RegistryKey s = k.OpenSubKey(c))
						saved[c] = s.GetValue("EnableLogging");
				k.SetValue("OutputPath", dir);
			}
		}

		public void Restore()
		{
			using (RegistryKey k = Registry.CurrentUser.CreateSubKey(Logging))
			{
				if (oldOutputPath != null) k.SetValue("OutputPath", oldOutputPath); else k.DeleteValue("OutputPath", false);
				foreach (string c in k.GetSubKeyNames())
				{
					if (!saved.ContainsKey(c)) { k.DeleteSubKeyTree(c, false); continue; }
					using (RegistryKey s = k.OpenSubKey(c, true))
						if (saved[c] != null) s.SetValue("EnableLogging", saved[c]); else s.DeleteValue("EnableLogging", false);
				}
			}
		}

		public void SetEnable(string component, int value)
		{
			using (RegistryKey k = Registry.CurrentUser.CreateSubKey(Logging + @"\" + component)) k.SetValue("EnableLogging", value);
		}

		public void SetMachine(string key, string name, object value)
		{
			using (RegistryKey k = Registry.LocalMachine.CreateSubKey(key)) k.SetValue(name, value);
		}

		public int GetEnable(string component)
		{
			using (RegistryKey k = Registry.CurrentUser.OpenSubKey(Logging + @"\" + component)) return (int)k.GetValue("EnableLogging");
		}

		/// <summary>
		/// Runs the steps on the open form ("check:&lt;row&gt;" ticks a row, otherwise the named button is pressed), then closes it.
		/// Returns the rows as "name=ticked;..." and then one line "caption|text" per message box shown.
		/// </summary>
		public string Run(string exe, string[] steps)
		{
			var messages = new List<string>();
			var queue = new Queue<string>(steps);
			string rows = null;
			// two timers: a timer does not tick again while its own handler waits in a message box
			var answer = new Timer { Interval = 100 };
			answer.Tick += (s, e) =>
			{
				foreach (Form f in Application.OpenForms)
				{
					FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
					if (text == null) continue;
					messages.Add(f.Text + "|" + text.GetValue(f));
					(Buttons(f).FirstOrDefault(b => b.Text == "Yes") ?? Buttons(f).First(b => b.Text == "OK")).PerformClick();
					return;
				}
			};
			var step = new Timer { Interval = 200 };
			step.Tick += (s, e) =>
			{
				if (Application.OpenForms.Count == 0) return;
				Form form = Application.OpenForms[0];
				var grid = (DataGridView)Field(form, "grdComponent");
				if (queue.Count == 0)
				{
					step.Stop();
					rows = string.Join(";", grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Component"].Value + "=" + r.Cells["Trace"].Value));
					form.Close();
					return;
				}
				string next = queue.Dequeue();
				if (next.StartsWith("check:"))
					grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["Component"].Value == next.Substring(6)).Cells["Trace"].Value = true;
				else
					((Button)Field(form, next)).PerformClick();
			};
			answer.Start();
			step.Start();
			AppDomain.CurrentDomain.ExecuteAssembly(exe);
			answer.Dispose();
			step.Dispose();
			messages.Insert(0, rows);
			return string.Join("\n", messages);
		}

		static object Field(Form form, string name)
		{
			return form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		static IEnumerable<Button> Buttons(Control c)
		{
			foreach (Control child in c.Controls)
			{
				if (child is Button) yield return (Button)child;
				foreach (Button b in Buttons(child)) yield return b;
			}
		}
	}
}

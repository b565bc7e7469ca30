using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using DSS.UpdateManagerLibrary;
using Xunit;

namespace DSSSuite.Tests.Update
{
	/// <summary>DictationModule.exe started as a user starts it, with automatic software update on: it asks UpdateManager, which fetches the update from the loopback server.</summary>
	[Collection("Glossary")]
	public class AutoUpdateTests : IDisposable
	{
		readonly string root = Path.Combine(Path.GetTempPath(), "dss-autoupdate-" + Guid.NewGuid().ToString("N"));

		public AutoUpdateTests()
		{
			// this test's own named objects and pipes, which the module and the UpdateManager it starts inherit
			Environment.SetEnvironmentVariable("NAMED_OBJECT_DIR", Directory.CreateDirectory(Path.Combine(root, "objects")).FullName);
			Environment.SetEnvironmentVariable("NAMED_PIPE_DIR", Path.Combine(root, "pipes"));
		}

		public void Dispose()
		{
			UpdateManagerProgramTests.RequestExit();
			UpdateManagerProgramTests.WaitFor(() => !UpdateManagerCommon.WaitForReady("100", 0), 15000);
			// the UpdateManager the module started ends with the test: its tray icon on the same display disturbs the next tests' forms
			UpdateManagers(true);
			Environment.SetEnvironmentVariable("NAMED_OBJECT_DIR", null);
			Environment.SetEnvironmentVariable("NAMED_PIPE_DIR", null);
			Directory.Delete(root, true);
		}

		/// <summary>Whether an UpdateManager of this build runs; kill: ends them.</summary>
		internal static bool UpdateManagers(bool kill)
		{
			bool found = false;
			foreach (string proc in Directory.GetDirectories("/proc"))
			{
				try { if (File.ReadAllText(proc + "/cmdline").Contains(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UpdateManager.exe"))) using (Process p = Process.GetProcessById(int.Parse(Path.GetFileName(proc)))) { found = true; if (kill) { p.Kill(); p.WaitForExit(); } } }
				catch (Exception) { }
			}
			return found;
		}

		static string WindowSize(string preference) { return Regex.Match(File.ReadAllText(preference), "<size [^>]*>").Value; }

		/// <summary>With nothing newer the module stays open and UpdateManager ends; a newer update closes the module without saving the window it never showed.</summary>
		[Fact]
		public void ModuleWithAutomaticUpdateOn_StaysOpenWithNothingNewer_AndClosesForANewerUpdateWithoutSavingItsWindow()
		{
			string outDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
			var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(outDir, "DictationModule.exe") + "\"") { UseShellExecute = false, WorkingDirectory = outDir };
			foreach (string v in new[] { "HOME", "TMPDIR", "XDG_CONFIG_HOME" })
				psi.EnvironmentVariables[v] = Directory.CreateDirectory(Path.Combine(root, v)).FullName;
			psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(root, "registry");
			// the installer's values in the module's registry, and the user's profile (the shipped one) with automatic software update on
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", psi.EnvironmentVariables["MONO_REGISTRY_PATH"]);
			AppDomain domain = AppDomain.CreateDomain("install", null, AppDomain.CurrentDomain.SetupInformation);
			try { ((ModuleInstall)domain.CreateInstanceAndUnwrap(typeof(ModuleInstall).Assembly.FullName, typeof(ModuleInstall).FullName)).Install(outDir); }
			finally
			{
				AppDomain.Unload(domain);
				Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", null);
			}
			string profile = Path.Combine(Directory.CreateDirectory(Path.Combine(root, "XDG_CONFIG_HOME", "Minoza", "DSSPlayerProR5")).FullName, Environment.UserName + ".xml");
			File.WriteAllText(profile, Regex.Replace(File.ReadAllText(Path.Combine(outDir, "DefaultConfig.xml")), @"(<SoftwareUpdate>\s*<UpdateConfirmation[^>]*>\s*<ConfirmationType>)0", "${1}1"));
			using (var server = new UpdateServer())
			{
				server.AddModule("1.0.0.0", UpdateServer.Payload());
				psi.EnvironmentVariables["DSS_UPDATE_INFO_URI"] = server.InfoUri;
				using (Process module = Process.Start(psi))
				{
					try
					{
						Assert.True(UpdateManagerProgramTests.WaitFor(() => server.Requests.Contains("UpdateInfo.xml") && !UpdateManagers(false), 60000), "UpdateManager was not asked or did not end");
						Assert.False(module.WaitForExit(3000), "the module closed with nothing newer");
					}
					finally { if (!module.HasExited) { module.Kill(); module.WaitForExit(); } }
				}
				byte[] body = UpdateServer.Payload();
				string hash = server.AddModule("2.1.0.0", body);
				string dir = UpdateManagerFormTests.Dir(hash);
				try
				{
					using (Process module = Process.Start(psi))
					{
						try { Assert.True(module.WaitForExit(60000), "the module did not close for the update"); }
						finally { if (!module.HasExited) { module.Kill(); module.WaitForExit(); } }
					}
					Assert.True(UpdateManagerProgramTests.WaitFor(() => File.Exists(Path.Combine(dir, "fin")), 30000));
					Assert.Equal(body, File.ReadAllBytes(Path.Combine(dir, "setup.exe")));
					Assert.Equal(WindowSize(Path.Combine(outDir, "DefaultPreference.xml")), WindowSize(Path.Combine(Path.GetDirectoryName(profile), "Preference.xml")));
				}
				finally
				{
					if (Directory.Exists(dir)) Directory.Delete(dir, true);
				}
			}
		}
	}

	/// <summary>In an AppDomain that reads the module's machine registry afresh: what the installer sets.</summary>
	public class ModuleInstall : MarshalByRefObject
	{
		public void Install(string outDir)
		{
			const string Pro = @"SOFTWARE\Minoza\DSSPlayerPro\";
			using (var k = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(Pro + "Install")) { k.SetValue("InstallMode", 0); k.SetValue("ConfigManagementMode", 0); }
			using (var k = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(Pro + @"Dictation Module\Install")) { k.SetValue("Path", outDir); k.SetValue("Version", "1.0.0.0"); }
			using (var k = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion")) k.SetValue("MediaPathUnexpanded", "/usr/share/sounds");
			System.Threading.Thread.Sleep(1000);  // the registry's timer is scheduled before the domain goes (see UAService IsolatedRegistry.Set)
		}
	}
}

using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using DSSSuite.Tests.DictationModule;
using Xunit;

namespace DSSSuite.Tests.UAService
{
	/// <summary>
	/// The dictation module's window (001) started and closed in an AppDomain of its own, licensed through a License Manager
	/// (the refusing stand-in on 127.0.0.1): its start starts UAService (mono-service) and logs in through it, its end logs out.
	/// </summary>
	public class ModuleLoginTests : IDisposable
	{
		readonly string root = Path.Combine(Path.GetTempPath(), "dss-login-" + Guid.NewGuid().ToString("N"));
		readonly string lockFile = Path.Combine(Path.GetTempPath(), "UAService.lock");
		readonly bool running = File.Exists(Path.Combine(Path.GetTempPath(), "UAService.lock"));

		public void Dispose()
		{
			// the service the module started: mono-service keeps its process id in the lock file
			if (!running && File.Exists(lockFile))
			{
				int pid = int.Parse(File.ReadAllText(lockFile).Trim());
				Process.Start("kill", "-TERM " + pid).WaitForExit();
				for (int i = 0; i < 150 && File.Exists(lockFile); i++) Thread.Sleep(100);
			}
			Environment.SetEnvironmentVariable("NAMED_PIPE_DIR", null);
			try { Directory.Delete(root, true); } catch (IOException) { }
		}

		[Fact]
		public void ModuleStartLogsInThroughTheService_WhichTheLicenceManagerRefuses_AndItsEndLogsOut()
		{
			int port = ServiceFixture.FreePort();
			Directory.CreateDirectory(Path.Combine(root, "config"));
			Environment.SetEnvironmentVariable("NAMED_PIPE_DIR", Path.Combine(root, "pipes"));
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(root, "registry"));
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(root, "config"));
			var lmLines = new System.Collections.Generic.List<string>();
			var psi = new ProcessStartInfo("mono", "LicenseManager.exe " + port + " 300") { UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory };
			AppDomain domain = null;
			using (Process lm = Process.Start(psi))
			{
				lm.OutputDataReceived += (s, e) => { if (e.Data != null) lock (lmLines) lmLines.Add(e.Data); };
				lm.BeginOutputReadLine();
				Func<string, bool> saw = start => { for (int i = 0; i < 150; i++, Thread.Sleep(100)) lock (lmLines) if (lmLines.Any(l => l.StartsWith(start))) return true; return false; };
				try
				{
					domain = AppDomain.CreateDomain("DictationModule", null, AppDomain.CurrentDomain.SetupInformation);
					var module = (LicensedModule)domain.CreateInstanceAndUnwrap(typeof(LicensedModule).Assembly.FullName, typeof(LicensedModule).FullName);
					module.Install(port);
					var run = (WindowRunner)domain.CreateInstanceAndUnwrap(typeof(WindowRunner).Assembly.FullName, typeof(WindowRunner).FullName);
					run.Start(AppDomain.CurrentDomain.BaseDirectory, root);
					string account = "send_reg_account " + Environment.UserName + " Dictation_Module ";
					Assert.True(saw(account + "01"));
					Assert.Equal("30", module.LoginResult());
					run.Stop();
					Assert.True(saw(account + "10"));
				}
				finally
				{
					if (domain != null) AppDomain.Unload(domain);
					Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", null);
					Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
					lm.Kill();
					lm.WaitForExit();
				}
			}
		}
	}

	/// <summary>In the module's AppDomain: the installer's License Manager key and the module's licence wrapper.</summary>
	public class LicensedModule : MarshalByRefObject
	{
		public void Install(int port)
		{
			using (var k = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(ServiceFixture.LmKey)) { k.SetValue("Address", "127.0.0.1"); k.SetValue("Port", port.ToString()); }
		}

		/// <summary>The answer UAService gave the module's login (GUIControlLib LMwrapper).</summary>
		public string LoginResult() { return DSS.GUIControlLib.CommonMethods.GetLMWrapper().LastResult; }
	}
}

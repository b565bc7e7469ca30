using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using Xunit;

namespace DSSSuite.Tests.DictWnd
{
	/// <summary>
	/// DictWnd.exe (002) started as a program from a folder of its own: the suite's files linked beside it, a
	/// DictationModule.exe there that notes whether the dictation lock was free when it started, and a machine
	/// registry, profile folder and temp folder of its own.
	/// </summary>
	public sealed class DictWndFolderFixture : IDisposable
	{
		public readonly string Root = Path.Combine(Path.GetTempPath(), "dss-dw-" + Guid.NewGuid().ToString("N"));
		public string Bin { get { return Path.Combine(Root, "bin"); } }
		public string Temp { get { return Path.Combine(Root, "tmp"); } }
		public string Started { get { return Path.Combine(Temp, "module-started"); } }

		public DictWndFolderFixture()
		{
			Directory.CreateDirectory(Bin);
			Directory.CreateDirectory(Temp);
			Directory.CreateDirectory(Path.Combine(Root, "config"));
			string outDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
			Run("sh", "-c \"for f in '" + outDir + "'/*; do ln -s \\\"$f\\\" .; done; rm -f DictationModule.exe\"", Bin);
			string module = Path.Combine(Bin, "DictationModule.exe");
			File.WriteAllText(module, "#!/bin/sh\nif flock -n \"$TMPDIR/DSS-$(id -un)-MINOZA-DICTATION.lock\" true; then echo free; else echo held; fi > \"$TMPDIR/module-started\"\n");
			Run("chmod", "+x DictationModule.exe", Bin);

			string registry = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH");
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
			AppDomain seed = AppDomain.CreateDomain("DictWndRegistry", null, AppDomain.CurrentDomain.SetupInformation);
			try
			{
				var seeder = (RegistrySeeder)seed.CreateInstanceAndUnwrap(typeof(RegistrySeeder).Assembly.FullName, typeof(RegistrySeeder).FullName);
				seeder.Seed(Bin);
			}
			finally
			{
				AppDomain.Unload(seed);
				Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
			}
		}

		static void Run(string file, string args, string dir)
		{
			var info = new ProcessStartInfo(file, args) { WorkingDirectory = dir, UseShellExecute = false };
			using (Process p = Process.Start(info)) p.WaitForExit();
		}

		/// <summary>Runs DictWnd.exe with the given arguments; its exit code, or null if it is still running after a minute.</summary>
		public int? Start(string args)
		{
			var info = new ProcessStartInfo("mono", "DictWnd.exe " + args) { WorkingDirectory = Bin, UseShellExecute = false };
			info.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(Root, "registry");
			info.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(Root, "config");
			info.EnvironmentVariables["TMPDIR"] = Temp;
			info.EnvironmentVariables["MONO_IOMAP"] = "all";
			using (Process p = Process.Start(info))
			{
				if (p.WaitForExit(60000)) return p.ExitCode;
				p.Kill();
				return null;
			}
		}

		public void Dispose()
		{
			try { Directory.Delete(Root, true); } catch (IOException) { }
		}
	}

	/// <summary>Writes the installer's machine values into the registry of the AppDomain it runs in.</summary>
	public class RegistrySeeder : MarshalByRefObject
	{
		const string Pro = @"SOFTWARE\Minoza\DSSPlayerPro\";

		public void Seed(string installDir)
		{
			Set(Pro + "Install", "InstallMode", 0);
			Set(Pro + "Install", "ConfigManagementMode", 0);
			Set(Pro + @"Dictation Module\Install", "Path", installDir);
			Set(Pro + @"Transcription Module\Install", "Path", installDir);
			Set(@"SOFTWARE\Microsoft\Windows\CurrentVersion", "MediaPathUnexpanded", "/usr/share/sounds");
			Thread.Sleep(1000);  // the registry's timer is scheduled before the domain goes (see UAService IsolatedRegistry.Set)
		}

		static void Set(string key, string name, object value)
		{
			using (RegistryKey k = Registry.LocalMachine.CreateSubKey(key)) k.SetValue(name, value);
		}
	}

	public class DictWndProgramTests : IClassFixture<DictWndFolderFixture>
	{
		readonly DictWndFolderFixture folder;

		public DictWndProgramTests(DictWndFolderFixture folder)
		{
			this.folder = folder;
			File.Delete(folder.Started);
		}

		static bool Wait(Func<bool> done)
		{
			var watch = Stopwatch.StartNew();
			while (!done())
			{
				if (watch.ElapsedMilliseconds > 15000) return false;
				Thread.Sleep(100);
			}
			return true;
		}

		/// <summary>With no argument DictWnd starts the dictation module beside it and has let the dictation lock go first.</summary>
		[Fact]
		public void NoArgument_StartsTheDictationModule_WithTheDictationLockFree()
		{
			Assert.Equal(0, folder.Start(""));
			Assert.True(Wait(() => File.Exists(folder.Started) && new FileInfo(folder.Started).Length > 0), "the module was not started");
			Assert.Equal("free", File.ReadAllText(folder.Started).Trim());
		}

		/// <summary>Any first argument other than -DNSTraining ends the program at once: no window, no module.</summary>
		[Fact]
		public void OtherArgument_ExitsWithoutStartingAnything()
		{
			Assert.Equal(0, folder.Start("-Other"));
			Thread.Sleep(1000);
			Assert.False(File.Exists(folder.Started));
		}
	}
}

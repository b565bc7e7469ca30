/*
 * Runs the launcher programs under mono against a temporary install folder and checks which
 * program each one starts. The constructor saves and blanks the Path value of all four edition and
 * module Install keys, so every test begins with no install, and SetInstallPath then points one
 * key at the folder. The folder holds shell scripts under each name a launcher may start; each
 * script writes its own name and arguments to a marker file. Run reads that file back, or gives
 * null when nothing was started, and Dispose restores the saved values and deletes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace DSSSuite.Tests.Launchers
{
	/// <summary>The launchers (023 TpstWnd.exe, 002 DictWndLauncher.exe) run as a user starts them, against an install folder set in the registry.</summary>
	public class LauncherTests : IDisposable
	{
		const string Pro = @"SOFTWARE\Minoza\DSSPlayerPro\";
		const string Standard = @"SOFTWARE\Minoza\DSSPlayerStandard\";
		/// <summary>
		/// Unique per test instance, since xUnit builds one instance per test, so runs never share
		/// scripts or a marker.
		/// </summary>
		readonly string install = Path.Combine(Path.GetTempPath(), "dss-launcher-" + Guid.NewGuid().ToString("N"));
		readonly string marker;
		/// <summary>
		/// Every Install key is blanked, so a test decides alone which one names a folder.
		/// </summary>
		static readonly string[] Keys = { Pro + @"Dictation Module\Install", Pro + @"Transcription Module\Install", Standard + @"Dictation Module\Install", Standard + @"Transcription Module\Install" };
		readonly System.Collections.Generic.Dictionary<string, object> saved = new System.Collections.Generic.Dictionary<string, object>();

		public LauncherTests()
		{
			Directory.CreateDirectory(install);
			// An install already set on this machine is put aside: an empty Path counts as none.
			foreach (var key in Keys)
				using (var k = Registry.LocalMachine.CreateSubKey(key))
				{
					// GetValue gives null when Path is absent; Dispose then deletes the value
					// instead of writing one back.
					saved[key] = k.GetValue("Path");
					k.SetValue("Path", "");
				}
			marker = Path.Combine(install, "started.txt");
			// Each program the launchers may start is a script that writes its name and arguments.
			foreach (var name in new[] { "TranscriptionModule.exe", "TpstWnd.exe", "DictationModule.exe", "DictWnd.exe" })
			{
				string path = Path.Combine(install, name);
				// The echo writes the name plus all arguments into the marker, replacing it.
				// DictWnd.exe run with -DNSTraining leaves "DictWnd.exe -DNSTraining"; run without
				// arguments it leaves a trailing space that Run trims.
				File.WriteAllText(path, "#!/bin/sh\necho \"" + name + " $*\" > '" + marker + "'\n");
				// Without the execute bit the launchers could not start the script.
				Process.Start("chmod", "+x '" + path + "'").WaitForExit();
			}
		}

		public void Dispose()
		{
			foreach (var key in Keys)
				using (var k = Registry.LocalMachine.CreateSubKey(key))
				{
					// False: a value that is already missing is not an error.
					if (saved[key] == null) k.DeleteValue("Path", false);
					else k.SetValue("Path", saved[key]);
				}
			Directory.Delete(install, true);
		}

		void SetInstallPath(string key)
		{
			// CreateSubKey opens the key or creates it.
			using (var k = Registry.LocalMachine.CreateSubKey(key + @"\Install"))
				k.SetValue("Path", install);
		}

		string Run(string exe, string args = "")
		{
			// The launcher is taken from the test output folder; the wait is capped at 30 seconds.
			using (var p = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe) + "\" " + args) { UseShellExecute = false }))
				p.WaitForExit(30000);
			// The started program may finish after the launcher exits, so this polls for the
			// marker up to 20 × 100 ms = 2 s.
			for (int i = 0; i < 20 && !File.Exists(marker); i++)
				System.Threading.Thread.Sleep(100);
			// Null means nothing was started; Trim drops the trailing space and newline.
			return File.Exists(marker) ? File.ReadAllText(marker).Trim() : null;
		}

		[Fact]
		public void TpstWndStartsTheTranscriptionModuleOfTheInstall()
		{
			SetInstallPath(Pro + "Transcription Module");
			Assert.Equal("TranscriptionModule.exe", Run("TpstWnd.exe"));
		}

		[Fact]
		public void TpstWndStartsTrainingWithTheSwitchFromTheStandardEdition()
		{
			SetInstallPath(Standard + "Transcription Module");
			Assert.Equal("DictWnd.exe -DNSTraining", Run("TpstWnd.exe", "-DNSTraining"));
		}

		[Fact]
		public void TpstWndStartsNothingForAnotherArgumentOrWithoutInstall()
		{
			// No key is set yet, because the constructor left every Path empty.
			Assert.Null(Run("TpstWnd.exe"));
			SetInstallPath(Pro + "Transcription Module");
			// With an install present, an argument other than -DNSTraining still starts nothing.
			Assert.Null(Run("TpstWnd.exe", "-other"));
		}

		[Fact]
		public void DictWndLauncherStartsTheDictationModule()
		{
			SetInstallPath(Pro + "Dictation Module");
			Assert.Equal("DictationModule.exe", Run("DictWndLauncher.exe"));
		}

		[Fact]
		public void DictWndLauncherFallsBackToTheTranscriptionInstallForTraining()
		{
			SetInstallPath(Pro + "Transcription Module");
			// Only the transcription key names the folder, yet the dictation launcher finds
			// DictWnd.exe there.
			Assert.Equal("DictWnd.exe -DNSTraining", Run("DictWndLauncher.exe", "-DNSTraining"));
		}

		[Fact]
		public void DictWndLauncherStartsNothingWithoutInstallOrForAnotherArgument()
		{
			Assert.Null(Run("DictWndLauncher.exe"));
			SetInstallPath(Standard + "Dictation Module");
			Assert.Null(Run("DictWndLauncher.exe", "/x"));
		}
	}
}

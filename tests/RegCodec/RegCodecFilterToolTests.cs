/*
 * Runs the codec and filter registration tool's Main inside a separate AppDomain and checks the
 * outcome three ways: the text of its message box, what it appended to its log, and the registry
 * values it left. Each test gets a temporary root holding one small DLL file per filter name, plus
 * its own registry folder through MONO_REGISTRY_PATH. Tests write the install keys through
 * ToolRunner, a proxy into that domain, and then call Run. ToolRunner reads the message box by
 * reflection and closes it so that Main can return.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace DSSSuite.Tests.RegCodec
{
	/// <summary>
	/// 022 RegCodecFilterTool.exe run from its own entry point in an AppDomain of its own, against a machine registry of
	/// its own (MONO_REGISTRY_PATH, inherited by the reglicid/regsvr32 stand-ins it starts); its message box is read and closed.
	/// </summary>
	public class RegCodecFilterToolTests : IDisposable
	{
		const string Pro = @"Software\Minoza\DSSPlayerPro\";
		/// <summary>
		/// The sixteen filters the tool must register; the success test expects one log line for
		/// each.
		/// </summary>
		static readonly string[] Filters = { "ChannelSeparator", "DssDecoder", "DssEncoder", "DssParser", "DssRawWriter", "DssWriter", "NoiseCanceller", "OlyFileSource", "OlyStreamCut", "SeRsm", "SpeedController", "ToneController", "TSInsSrc", "TSSink", "VCVA", "WaveDest" };
		readonly string root = Path.Combine(Path.GetTempPath(), "dss-regcodec-" + Guid.NewGuid().ToString("N"));
		readonly string filters;
		/// <summary>
		/// The log sits in the user's documents folder and survives across runs, so Run reads only
		/// what a run appended.
		/// </summary>
		readonly string log = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "DSSPlayer", "Log", "RegCodecFilterTool.log");
		readonly AppDomain domain;
		readonly ToolRunner tool;

		public RegCodecFilterToolTests()
		{
			filters = Path.Combine(root, "filters");
			Directory.CreateDirectory(filters);
			foreach (string f in Filters)
				File.WriteAllBytes(Path.Combine(filters, f + ".dll"), new byte[] { (byte)'M', (byte)'Z', 0x90, 0 });
			// Set before the domain exists, so that everything run from it uses the test's
			// registry folder.
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(root, "registry"));
			domain = AppDomain.CreateDomain("RegCodecFilterTool", null, AppDomain.CurrentDomain.SetupInformation);
			tool = (ToolRunner)domain.CreateInstanceAndUnwrap(typeof(ToolRunner).Assembly.FullName, typeof(ToolRunner).FullName);
		}

		public void Dispose()
		{
			// Clearing the variable after the unload puts later tests back on the default
			// registry.
			AppDomain.Unload(domain);
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", null);
			Directory.Delete(root, true);
		}

		/// <summary>Runs the tool; returns its message box text, and in newLog what it appended to its log.</summary>
		string Run(out string newLog)
		{
			// The log length before the run, or 0 when there is no log yet, so everything written
			// counts as new.
			long before = File.Exists(log) ? new FileInfo(log).Length : 0;
			string message = tool.RunMain(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RegCodecFilterTool.exe"));
			newLog = "";
			if (File.Exists(log))
				using (var s = new FileStream(log, FileMode.Open, FileAccess.Read)) { s.Position = before; newLog = new StreamReader(s).ReadToEnd(); }
			return message;
		}

		void Install(string module, bool withVersion = true)
		{
			tool.Set(Pro + module + @"\Install", "Path", root);
			if (withVersion) tool.Set(Pro + module + @"\Install", "Version", "1.0.0");
			// The codec's install Path points the tool at the test's filter folder.
			tool.Set(@"Software\Minoza\DSSCodec\Install", "Path", filters);
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]  // a Path without a Version does not count as installed
		public void NotInstalled_SaysSoAndRegistersNothing(bool pathOnly)
		{
			if (pathOnly) Install("Dictation Module", false);
			string newLog;
			Assert.Equal("DSS Player Pro R5 is not installed.", Run(out newLog));
			Assert.Equal("", newLog);
			// No licence value may exist, and regsvr32 must have recorded no filter paths as value
			// names under the Stubs key.
			Assert.Null(tool.Get(Pro + "Codec", "LIC100"));
			Assert.Empty(tool.Names(@"SOFTWARE\Stubs\regsvr32"));
		}

		[Theory]
		[InlineData("Dictation Module")]
		[InlineData("Transcription Module")]
		public void Installed_RegistersCodecAndEveryFilter(string module)
		{
			Install(module);
			// A stale per-user VirtualStore copy of the licence, which the tool must remove.
			tool.SetUser(@"Software\Classes\VirtualStore\MACHINE\SOFTWARE\Minoza\DSSPlayerPro\Codec", "LIC100", "stale");
			string newLog;
			Assert.Equal("Minoza Codec/Filter registration was successful.", Run(out newLog));
			Assert.False(tool.UserKeyExists(@"Software\Classes\VirtualStore\MACHINE\SOFTWARE\Minoza\DSSPlayerPro\Codec"));
			// Removes the parent tree left in the user hive, so the next test starts clean.
			tool.DeleteUserTree(@"Software\Classes\VirtualStore\MACHINE\SOFTWARE\Minoza");
			// The licence must be written as binary data.
			Assert.IsType<byte[]>(tool.Get(Pro + "Codec", "LIC100"));
			// Every filter path was registered, in any order.
			Assert.Equal(Filters.Select(f => Path.Combine(filters, f + ".dll")).OrderBy(p => p), tool.Names(@"SOFTWARE\Stubs\regsvr32").OrderBy(p => p));
			Assert.Contains("VirtualStore Codec licence is deleted.", newLog);
			Assert.Contains("Codec license registration : registration OK. Codec license exists.", newLog);
			Assert.Equal(16, newLog.Split('\n').Count(l => l.Contains("Filter registration : registration OK.")));
		}

		/// <summary>From what seed-registry.sh writes (it wrote no Version, no codec folder) and the stand-in filters the build puts in out/Filter.</summary>
		[Fact]
		public void Seeded_RegistersCodecAndTheShippedFilters()
		{
			string outDir = AppDomain.CurrentDomain.BaseDirectory;
			// Runs the seeding script with bash on the output folder and requires it to finish
			// within 60 s with exit code 0.
			using (var seed = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("bash", "\"" + Path.Combine(outDir, "..", "020_OptionManagement", "seed-registry.sh") + "\" \"" + outDir + "\"") { UseShellExecute = false }))
				Assert.True(seed.WaitForExit(60000) && seed.ExitCode == 0);
			string newLog;
			Assert.Equal("Minoza Codec/Filter registration was successful.", Run(out newLog));
			Assert.Equal(Filters.Select(f => Path.Combine(outDir, "Filter", f + ".dll")).OrderBy(p => p), tool.Names(@"SOFTWARE\Stubs\regsvr32").OrderBy(p => p));
		}

		[Fact]
		public void FailingFilter_ReportsFailureAfterTryingTheRest()
		{
			Install("Dictation Module");
			// One filter file is made unloadable and another is removed; the tool must still try
			// the rest and then report failure.
			File.WriteAllText(Path.Combine(filters, "DssDecoder.dll"), "not a library");
			File.Delete(Path.Combine(filters, "VCVA.dll"));
			string newLog;
			Assert.Equal("Minoza Codec/Filter registration was failed.", Run(out newLog));
			Assert.Contains("registration error. filter = " + Path.Combine(filters, "DssDecoder.dll") + ", exitCode = 3", newLog);
			Assert.Contains("filter is not exist." + Path.Combine(filters, "VCVA.dll"), newLog);
			// 16 filters minus the two broken ones.
			Assert.Equal(14, tool.Names(@"SOFTWARE\Stubs\regsvr32").Length);
		}
	}

	/// <summary>Lives in the tool's AppDomain: registry access there, and the run of the tool's Main with its message box read.</summary>
	public class ToolRunner : MarshalByRefObject
	{
		public void Set(string key, string name, string value) { using (var k = Registry.LocalMachine.CreateSubKey(key)) k.SetValue(name, value); }
		public void SetUser(string key, string name, string value) { using (var k = Registry.CurrentUser.CreateSubKey(key)) k.SetValue(name, value); }
		public void DeleteUserTree(string key) { Registry.CurrentUser.DeleteSubKeyTree(key, false); }
		public bool UserKeyExists(string key) { using (var k = Registry.CurrentUser.OpenSubKey(key)) return k != null; }
		/// <summary>
		/// Get returns null, and Names an empty array, when the key is absent.
		/// </summary>
		public object Get(string key, string name) { using (var k = Registry.LocalMachine.OpenSubKey(key)) return k == null ? null : k.GetValue(name); }
		public string[] Names(string key) { using (var k = Registry.LocalMachine.OpenSubKey(key)) return k == null ? new string[0] : k.GetValueNames(); }

		public string RunMain(string exe)
		{
			string message = null;
			// A Windows Forms timer ticks only while a message loop runs on this thread, which is
			// the case while the tool's message box is up.
			var timer = new Timer { Interval = 100 };
			timer.Tick += (s, e) =>
			{
				foreach (Form f in Application.OpenForms)
				{
					// A form counts as the message box when its type has a private msgbox_text
					// field; its text is read before the form is closed.
					var text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
					if (text == null) continue;
					message = (string)text.GetValue(f);
					timer.Stop();
					// Closing the box lets the tool's Main go on and return.
					f.Close();
					return;
				}
			};
			timer.Start();
			// Runs the tool's entry point synchronously in this domain and returns when Main ends.
			AppDomain.CurrentDomain.ExecuteAssembly(exe);
			timer.Dispose();
			// Null when no such form ever appeared.
			return message;
		}
	}
}

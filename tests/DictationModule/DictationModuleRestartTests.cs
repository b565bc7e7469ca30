using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace DSSSuite.Tests.DictationModule
{
	/// <summary>
	/// The dictation module started as a new user starts it: the shipped profile, its folders under a home folder of
	/// its own; each start in an AppDomain of its own, ended by File > Exit.
	/// </summary>
	public sealed class FreshProfileFixture : IDisposable
	{
		// not under the temporary folder, which has an alias of its own
		public readonly string Root = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "dss-dmf-" + Guid.NewGuid().ToString("N"));
		readonly string home = Environment.GetEnvironmentVariable("HOME");
		AppDomain domain;
		public WindowRunner Run;
		/// <summary>The toolbars as the very first start shows them.</summary>
		public readonly string FirstStartToolbars;

		public FreshProfileFixture()
		{
			Directory.CreateDirectory(Path.Combine(Root, "config"));
			Directory.CreateDirectory(Path.Combine(Root, "home"));
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
			Environment.SetEnvironmentVariable("HOME", Path.Combine(Root, "home"));
			Start();
			FirstStartToolbars = Run.Toolbars();
		}

		void Start()
		{
			domain = AppDomain.CreateDomain("DictationModuleFresh", null, AppDomain.CurrentDomain.SetupInformation);
			Run = (WindowRunner)domain.CreateInstanceAndUnwrap(typeof(WindowRunner).Assembly.FullName, typeof(WindowRunner).FullName);
			Run.Start(AppDomain.CurrentDomain.BaseDirectory, Root, false);
		}

		void Stop()
		{
			try { Run.Exit(); } catch (Exception) { }
			AppDomain.Unload(domain);
		}

		/// <summary>File > Exit, what is to be done while the module is closed, and the next start.</summary>
		public void Restart(Action whileClosed = null)
		{
			Stop();
			if (whileClosed != null) whileClosed();
			Start();
		}

		public void Dispose()
		{
			Stop();
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", null);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
			Environment.SetEnvironmentVariable("HOME", home);
			try { Directory.Delete(Root, true); } catch (IOException) { }
		}
	}

	public class DictationModuleRestartTests : IClassFixture<FreshProfileFixture>
	{
		readonly FreshProfileFixture fixture;

		public DictationModuleRestartTests(FreshProfileFixture fixture) { this.fixture = fixture; }

		static bool Wait(Func<bool> done) { return DictationModuleTests.Wait(done); }

		/// <summary>Files put into Folders A, B and C while the module is closed are listed at its start (the scan ended after Folder A).</summary>
		[Fact]
		public void Start_ListsTheFilesPutIntoFoldersAToCWhileClosed()
		{
			string a = fixture.Run.FolderPath("FolderA"), b = fixture.Run.FolderPath("FolderB"), c = fixture.Run.FolderPath("FolderC");
			fixture.Restart(() =>
			{
				foreach (string path in new[] { Path.Combine(a, "kilo.wav"), Path.Combine(a, "lima.wav"), Path.Combine(b, "mike.wav"), Path.Combine(c, "november.wav") })
					DSSSuite.Tests.Transfer.TransferRunner.WriteWave(Path.GetDirectoryName(path), Path.GetFileName(path));
			});
			WindowRunner run = fixture.Run;
			Assert.True(Wait(() => run.Listed("FolderA").Length == 2 && run.Listed("FolderB").Contains("mike.wav") && run.Listed("FolderC").Contains("november.wav")),
				string.Join(",", run.Listed("FolderA").Concat(run.Listed("FolderB")).Concat(run.Listed("FolderC"))));
		}

		/// <summary>Folder Settings > OK with the path unchanged keeps the stored path (it became "[PersonalFolder]/...", a "//" path at the next start).</summary>
		[Fact]
		public void FolderSettingsOk_KeepsTheFoldersStoredPath()
		{
			WindowRunner run = fixture.Run;
			string path = run.FolderPath("FolderB"), stored = run.OptionFolderPath("DM_FolderB");
			run.SelectFolder("FolderB");
			run.Click("folderSettingsMenuItem_Click");
			Assert.Equal("OK", run.AnswerDialog(path));
			Assert.Equal(stored, run.OptionFolderPath("DM_FolderB"));
			fixture.Restart();
			Assert.Equal(path, fixture.Run.FolderPath("FolderB"));
		}

		/// <summary>Folder Settings (titled without '&') moves Folder B to another folder; after a restart B is there and lists its dictation (the move was never saved).</summary>
		[Fact]
		public void FolderSettingsMove_IsKeptAtTheNextStart()
		{
			WindowRunner run = fixture.Run;
			string moved = Path.Combine(fixture.Root, "movedB");
			Directory.CreateDirectory(moved);
			DSSSuite.Tests.Transfer.TransferRunner.WriteWave(run.FolderPath("FolderB"), "oscar.wav");
			Assert.True(Wait(() => run.Listed("FolderB").Contains("oscar.wav")));
			run.Click("folderSettingsMenuItem_Click");
			Assert.Equal("OK", run.AnswerDialog(moved));
			Assert.True(Wait(() => run.FolderPath("FolderB") == moved), run.FolderPath("FolderB"));
			fixture.Restart();
			run = fixture.Run;
			Assert.Equal(moved, run.FolderPath("FolderB"));
			Assert.True(Wait(() => run.Listed("FolderB").Contains("oscar.wav")), string.Join(",", run.Listed("FolderB")));
			run.Click("folderSettingsMenuItem_Click");
			Assert.StartsWith("Folder Settings|", run.CloseDialog());
		}

		/// <summary>View > Information Window, left shown, is shown again at the next start (it was saved, never restored).</summary>
		[Fact]
		public void InformationWindow_IsShownAgainAtTheNextStart()
		{
			fixture.Run.Click("informationWindowMenuItem_Click");
			Assert.True(Wait(() => fixture.Run.Value("informationWindowMenuItem.Checked") == "True"));
			fixture.Restart();
			Assert.Equal("False", fixture.Run.Value("wkaDataField.DisplayInformationPane"));
			Assert.Equal("True", fixture.Run.Value("informationWindowMenuItem.Checked"));
		}

		/// <summary>
		/// A wave dictation imported into Folder D (which makes .wav a received document's extension) and a mail profile for
		/// tester entered in Options; Receive takes a mailed .txt (byte for byte as it was sent) and .wav
		/// into My Document, which lists both with a date (it listed no documents); Open Document is offered for the .txt and
		/// opens it without an error; Delete takes the .wav and its .xml away; the next start lists what was left.
		/// </summary>
		[Fact]
		public void ReceivedDocuments_AreListedOpenedAndDeleted_AndListedAfterARestart()
		{
			DSSSuite.Tests.Mail.MailServers.EnsureUp();
			WindowRunner run = fixture.Run;
			string stem = "RCV" + Guid.NewGuid().ToString("N").Substring(0, 8), text = stem + ".txt", wav = stem + ".wav";
			string wave = DSSSuite.Tests.Transfer.TransferRunner.WriteWave(fixture.Root, wav);
			run.SelectFolder("FolderD");
			// Mono's file dialog opens in the folder it showed last, or on the desktop where that is gone; without either it shows a box and waits
			Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
			run.Click("importDictationMenuItem_Click");
			Assert.Equal("OK", run.AnswerDialog("", wave));
			Assert.True(Wait(() => run.Listed("FolderD").Contains(wav)) && run.NoDialog(), string.Join(",", run.Listed("FolderD")));
			run.Click("optionsMenuItem_Click");
			Assert.Equal("OK", run.EditOptions("CfgMfEmailProfile#-1.strProfileName=tester", "CfgMfEmailProfile#-1.uiProtocol=2",
				"CfgMfEmailProfile#-1.uiProfileDefault=1", "CfgMfEmailProfile#-1.strAddress=tester@localhost",
				"CfgMfEmailProfile#-1.strServerInformationIncomming=127.0.0.1", "CfgMfEmailProfile#-1.strAccountName=tester",
				"CfgMfEmailProfile#-1.strPassword=tester-pw", "CfgMfEmailProfileDetail#-1.uiPortSettingPOPPort=10143"));
			File.WriteAllText(Path.Combine(fixture.Root, text), "received " + text);
			foreach (string file in new[] { Path.Combine(fixture.Root, text), wave })
			{
				DSSSuite.Tests.TranscriptionModule.TranscriptionModuleReceiveTests.MailTo("tester", file);
			}
			run.Click("sendAndReceiveCheck_Click", "receiveStripMenuItem");
			Assert.True(Wait(() => new[] { text, wav }.All(run.Listed("MyDocument").Contains)), string.Join(",", run.Listed("MyDocument")));
			Assert.DoesNotContain("", run.Listed("MyDocument", DSS.GUIControlLib.DSSDataGridView.ColumnType.CreatedDate));
			run.Select("MyDocument", text);
			run.Click("fileMenuItem_Click");
			Assert.Equal("True", run.Value("openDocumentMenuItem.Enabled"));
			run.Click("openDocumentMenuItem_Click");
			Assert.True(run.NoDialog());
			run.Select("MyDocument", wav);
			run.Click("deleteMenuItem_Click");
			string folder = run.FolderPath("MyDocument");
			Assert.Equal("received " + text, File.ReadAllText(Path.Combine(folder, text)));
			Assert.True(Wait(() => !run.Listed("MyDocument").Contains(wav) && !File.Exists(Path.Combine(folder, wav + ".xml"))),
				string.Join(",", Directory.GetFiles(folder)));
			string[] kept = run.Listed("MyDocument");
			Assert.Contains(text, kept);
			fixture.Restart();
			Assert.True(Wait(() => fixture.Run.Listed("MyDocument").SequenceEqual(kept)), string.Join(",", fixture.Run.Listed("MyDocument")));
		}

		/// <summary>The very first start shows the E-mail/FTP toolbar beside the Standard one (it lay under it).</summary>
		[Fact]
		public void FirstStart_ShowsTheMailToolbarBesideTheStandardOne()
		{
			Assert.Equal("standard=True mail=True overStandard=False", fixture.FirstStartToolbars);
		}
	}

	public partial class WindowRunner
	{
		/// <summary>File > Exit; waits until the window's thread has ended.</summary>
		public void Exit()
		{
			Click("exitMenuItem_Click");
			ui.Join(30000);
		}

		/// <summary>Whether the Standard and E-mail/FTP toolbars are shown, and whether the latter lies over the former.</summary>
		public string Toolbars()
		{
			return Ui(() =>
			{
				Control standard = (Control)Field("StandardToolbar"), mail = (Control)Field("MailToolbar");
				return "standard=" + standard.Visible + " mail=" + mail.Visible + " overStandard=" + mail.Bounds.IntersectsWith(standard.Bounds);
			});
		}
	}
}

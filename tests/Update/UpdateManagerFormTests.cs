/*
 * Runs the update manager inside the test process, the way its Program joins the parts. Session
 * writes the install paths, puts its own model and hidden form into Program's static fields by
 * reflection, initializes the model and shows the form so that its Load runs. Tests add modules to
 * the local UpdateServer, start checks through the form, answer modal dialogs with WhenShown
 * timers set up beforehand, and pump messages until the model reports an end. Session.Dispose
 * closes the form, disposes the model, then removes the download folders and registry keys and
 * stops the server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DSS.UpdateManagerLibrary;
using Microsoft.Win32;
using UpdateManager;
using Xunit;

namespace DSSSuite.Tests.Update
{
	/// <summary>UpdateManager's model and forms as Program.Main joins them (model, hidden tray form, Load), driven through the tray menu and dialogs, against the local update server.</summary>
	[Collection("Glossary")]
	public class UpdateManagerFormTests
	{
		const string Pro = @"SOFTWARE\Minoza\DSSPlayerPro\";

		public UpdateManagerFormTests() { UpdateManagerProgramTests.OwnNamedObjects(); }

		/// <summary>One program run in this process: the install (for the style sheet), the model and the hidden form after its Load.</summary>
		sealed class Session : IDisposable
		{
			public readonly UpdateServer Server = new UpdateServer();
			public readonly UpdateManagerModel Model = new UpdateManagerModel();
			public readonly HiddenForm Form;
			/// <summary>
			/// The download folders, by hash, that Dispose removes.
			/// </summary>
			public readonly List<string> Hashes = new List<string>();
			/// <summary>Set once a download has ended and the form has been told (its handler comes first).</summary>
			public volatile bool Ended;
			static readonly Type Program = typeof(HiddenForm).Assembly.GetType("UpdateManager.Program");

			public Session()
			{
				// The model takes the install of the module that runs or is installed (the Transcription Module first).
				foreach (string module in new[] { "Transcription Module", "Dictation Module" })
					using (RegistryKey k = Registry.LocalMachine.CreateSubKey(Pro + module + @"\Install"))
						k.SetValue("Path", AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/'));
				// Program's static _model and _form point at this session's objects, so any code
				// that reaches them through Program uses these.
				Program.GetField("_model").SetValue(null, Model);
				Form = new HiddenForm();
				Program.GetField("_form").SetValue(null, Form);
				Model.Initialize();
				// Without -t the idle program closes itself after 10 ms: each test sends its first check before pumping messages.
				Form.Show();
				Model.StatusChanged += (info, status, failCount, end) => { if (end) Ended = true; };
			}

			public bool Check(string currentVersion, bool showConfirm, bool autoCheck)
			{
				// Starts a check from currentVersion against the server's info URI; the tests
				// expect true when a download starts, and false after a cancel or when nothing is
				// newer.
				return Form.Stub_CheckUpdate(UpdateServer.Package, UpdateServer.Module, "Standalone", currentVersion, Server.InfoUri, showConfirm, autoCheck);
			}

			/// <summary>A check without confirmation that downloads a module (2.1.0.0) to its end; returns its hash.</summary>
			public string Download(string hash = null)
			{
				hash = Server.AddModule("2.1.0.0", UpdateServer.Payload(), hash: hash);
				Hashes.Add(hash);
				Assert.True(Check("1.0.0.0", false, true));
				Assert.True(Pump(() => Ended));
				return hash;
			}

			public void Menu(string item)
			{
				((ToolStripMenuItem)typeof(HiddenForm).GetField(item, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form)).PerformClick();
				Application.DoEvents();
			}

			public ModuleStatus? Status(string hash)
			{
				ModuleInformation info = Model.GetModuleInformation(hash);
				// Null when the model knows no module for the hash, for example after a cancelled
				// confirm.
				return info == null ? (ModuleStatus?)null : info.Status;
			}

			public void Dispose()
			{
				// The idle program may already have closed the form itself.
				if (!Form.IsDisposed) Form.Close();
				Form.Dispose();
				Application.DoEvents();
				// Mono finalizes the disposed tray icon again and fails there once the test domain is going: it has been disposed.
				GC.SuppressFinalize(typeof(HiddenForm).GetField("notifyIcon", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form));
				Model.Dispose();
				// Only folders listed in Hashes are removed; a test clears the list to keep a
				// download for the next session.
				foreach (string hash in Hashes) if (Directory.Exists(Dir(hash))) Directory.Delete(Dir(hash), true);
				foreach (string module in new[] { "Transcription Module", "Dictation Module" })
					Registry.LocalMachine.DeleteSubKeyTree(Pro + module, false);
				Server.Dispose();
			}
		}

		internal static string Dir(string hash) { return Path.Combine(UpdateManagerCommon.SoftwareUpdataBasePath, hash); }

		static bool Pump(Func<bool> done, int ms = 30000)
		{
			// Checks done before each wait, so it returns true at once when already done, and
			// false once ms have passed.
			for (DateTime end = DateTime.Now.AddMilliseconds(ms); !done(); Thread.Sleep(20))
			{
				if (DateTime.Now > end) return false;
				Application.DoEvents();
			}
			return true;
		}

		/// <summary>Acts on a modal dialog once it is up (from a timer of the dialog's own message loop); act returns false to be called again.</summary>
		static void WhenShown<T>(Func<T, bool> act) where T : Form
		{
			// Must be set up before the call that opens the dialog, because ShowDialog blocks; the
			// ticks arrive through the dialog's own message loop.
			var timer = new System.Windows.Forms.Timer { Interval = 100 };
			timer.Tick += (s, e) =>
			{
				// Only a visible instance counts.
				T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
				if (dialog != null && act(dialog)) timer.Dispose();
			};
			timer.Start();
		}

		/// <summary>
		/// Single throws unless exactly one button has that result; returning true lets this end a
		/// WhenShown action.
		/// </summary>
		static bool Click(Form form, DialogResult result) { form.Controls.OfType<Button>().Single(b => b.DialogResult == result).PerformClick(); return true; }

		/// <summary>
		/// The search includes nested controls.
		/// </summary>
		static T Find<T>(Form form, string name) where T : Control { return (T)form.Controls.Find(name, true).Single(); }

		[Fact]
		public void ConfirmedCheckDownloadsTheNewestModuleAndTheListShowsIt()
		{
			using (var s = new Session())
			{
				s.Server.AddModule("1.5.0.0", UpdateServer.Payload(), "old.exe");
				byte[] body = UpdateServer.Payload();
				string hash = s.Server.AddModule("2.1.0.0", body);
				s.Hashes.Add(hash);
				string page = null;
				WhenShown<DownloadConfirmDialog>(d =>
				{
					string html = Path.GetDirectoryName(d.DescriptionFilePath) + "\\Description.html";
					// The description page may not be written yet; returning false tries again on
					// the next tick.
					if (!File.Exists(html)) return false;
					page = File.ReadAllText(html);
					return Click(d, DialogResult.Yes);
				});

				Assert.True(s.Check("1.0.0.0", true, false));
				Assert.Contains("New recorder support.", page);
				Assert.True(Pump(() => s.Ended && s.Status(hash) == ModuleStatus.Completed));
				// The downloaded setup.exe must match the payload byte for byte.
				Assert.Equal(body, File.ReadAllBytes(Path.Combine(Dir(hash), "setup.exe")));

				s.Menu("showToolStripMenuItem");
				ModuleListForm list = Application.OpenForms.OfType<ModuleListForm>().Single();
				DataGridViewRow row = Find<DataGridView>(list, "gdvModuleList").Rows.Cast<DataGridViewRow>().Single(r => (string)r.Tag == hash);
				// A completed download shows 100 as its progress.
				Assert.Equal(new object[] { UpdateServer.Package, "2.1.0.0", 100 }, new[] { row.Cells["ModuleName"].Value, row.Cells["Version"].Value, row.Cells["Progress"].Value });
				Assert.True(Find<Button>(list, "btnExecute").Enabled);
				// 027 finds the same module from the UpdateInfo file the check left behind.
				Assert.EndsWith(hash, UpdateManagerCommon.GetDownloadFilePath(UpdateServer.Package, UpdateServer.Module, "Standalone", "1.0.0.0", s.Server.InfoUri));
			}
		}

		[Fact]
		public void CancelledConfirmDownloadsNothingAndTheIdleProgramCloses()
		{
			using (var s = new Session())
			{
				string hash = s.Server.AddModule("2.1.0.0", UpdateServer.Payload());
				WhenShown<DownloadConfirmDialog>(d => Click(d, DialogResult.Cancel));

				// After Cancel the check returns false, no module is known and the setup file is
				// never requested.
				Assert.False(s.Check("1.0.0.0", true, false));
				Assert.Null(s.Status(hash));
				Assert.DoesNotContain("files/setup.exe", s.Server.Requests);
				// With nothing to do, the program disposes its form on its own.
				Assert.True(Pump(() => s.Form.IsDisposed));
			}
		}

		[Fact]
		public void NothingNewerTellsTheUserTheSoftwareIsUpToDate()
		{
			using (var s = new Session())
			{
				s.Server.AddModule("2.1.0.0", UpdateServer.Payload());
				string told = null;
				// The dialog has a single label, whose text is kept before OK is clicked.
				WhenShown<DownloadNothingDialog>(d => { told = d.Controls.OfType<Label>().Single().Text; return Click(d, DialogResult.OK); });

				Assert.False(s.Check("2.1.0.0", true, false));
				Assert.Equal("The software is up to date.", told);
			}
		}

		[Fact]
		public void WrongHashFailsTheDownloadAndTheListOffersRetry()
		{
			using (var s = new Session())
			{
				// The server lists the module under the given hash; the download must then end as
				// Failed and leave no setup.exe.
				string hash = s.Download("0123456789ABCDEF0123456789ABCDEF");
				Assert.Equal(ModuleStatus.Failed, s.Status(hash));
				s.Menu("showToolStripMenuItem");
				ModuleListForm list = Application.OpenForms.OfType<ModuleListForm>().Single();
				Assert.True(Find<Button>(list, "btnRetry").Visible);
				Assert.False(Find<Button>(list, "btnExecute").Enabled);
				Assert.False(File.Exists(Path.Combine(Dir(hash), "setup.exe")));
			}
		}

		[Fact]
		public void AModuleDownloadedBeforeARestartIsListedAgain()
		{
			string hash;
			using (var s = new Session())
			{
				hash = s.Download();
				Assert.Equal(ModuleStatus.Completed, s.Status(hash));
				// Cleared so that Dispose keeps the folder for the second session.
				s.Hashes.Clear();
			}
			using (var s = new Session())
			{
				// Added back so that this session's Dispose removes the folder.
				s.Hashes.Add(hash);
				s.Menu("showToolStripMenuItem");
				DataGridView grid = Find<DataGridView>(Application.OpenForms.OfType<ModuleListForm>().Single(), "gdvModuleList");
				Assert.Equal(100, grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Tag == hash).Cells["Progress"].Value);
				// The program must still be open while it lists the download.
				Assert.False(s.Form.IsDisposed);
			}
		}

		[Fact]
		public void VersionMenuShowsTheVersionDialog()
		{
			using (var s = new Session())
			{
				s.Download();
				s.Menu("versionToolStripMenuItem");
				VersionDialog dialog = Application.OpenForms.OfType<VersionDialog>().Single();
				Assert.Equal("Update Manager", dialog.Text);
				Assert.Contains(dialog.Controls.OfType<Label>(), l => l.Text == "Version " + typeof(HiddenForm).Assembly.GetName().Version);
			}
		}

		[Fact]
		public void OptionsSetInTheModuleListHoldForTheNextStart()
		{
			string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Minoza\\UpdateManager\\settings.xml");
			// The shared settings file is saved here and restored in finally, or deleted when none
			// existed.
			string saved = File.Exists(file) ? File.ReadAllText(file) : null;
			try
			{
				using (var s = new Session())
				{
					s.Download();
					s.Menu("showToolStripMenuItem");
					// Set up before btnOptions is clicked, because the dialog is modal.
					WhenShown<OptionDialog>(d => { d.MaximumRetries = 7; d.RetryDelay = 4; d.RequestTimeout = 30; return Click(d, DialogResult.OK); });
					Find<Button>(Application.OpenForms.OfType<ModuleListForm>().Single(), "btnOptions").PerformClick();
				}
				// A new model reads the saved settings, as the program would at its next start.
				var next = new UpdateManagerModel();
				next.Initialize();
				Assert.Equal(new[] { 7, 4, 30 }, new[] { next.MaximumResties, next.RetryDelay, next.RequestTimeout });
			}
			finally
			{
				if (saved == null) File.Delete(file); else File.WriteAllText(file, saved);
			}
		}

		[Fact]
		public void RunningCheckFreesTheModulesMutexesAgain()
		{
			var model = new UpdateManagerModel();
			using (var dictation = new Mutex(false, "MINOZA-DICTATION"))
			using (var transcriptionHeld = new ManualResetEvent(false))
			using (var done = new ManualResetEvent(false))
			{
				// The transcription mutex is held on another thread until done is set;
				// transcriptionHeld makes sure it is owned before the check.
				var tm = new Thread(() => { using (var m = new Mutex(true, "TRANSCRIPTION_MUTEX")) { transcriptionHeld.Set(); done.WaitOne(); m.ReleaseMutex(); } });
				tm.Start();
				transcriptionHeld.WaitOne();
				Assert.True(model.IsAppRunning);
				done.Set();
				tm.Join();
				Assert.False(model.IsAppRunning);

				bool free = false;
				// Tested from a new thread because a mutex is thread-affine and a thread that owns
				// it could take it again; WaitOne(0) succeeding here shows that the check left it
				// unowned.
				var dm = new Thread(() => { free = dictation.WaitOne(0); if (free) dictation.ReleaseMutex(); });
				dm.Start();
				dm.Join();
				Assert.True(free);
			}
		}
	}
}

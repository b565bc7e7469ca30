/*
 * Drives the dictation application's training window from xUnit. A class fixture prepares a
 * temporary root with a config folder and a recorder folder holding two generated wav files,
 * points the Mono registry and XDG config paths there, and starts a runner in a separate
 * AppDomain. The runner is a MarshalByRefObject: it seeds machine registry keys and creates the
 * main form by type name on its own STA thread. It then marshals every query and click onto that
 * thread through Invoke or BeginInvoke, reading private fields of the form by reflection. All
 * tests share this one window, so each test first selects what it needs on the recorder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace DSSSuite.Tests.DictWnd
{
	/// <summary>
	/// The training window of DictWnd.exe (002) in an AppDomain of its own, with a machine registry and profile folder
	/// of its own, and a recorder (the recorder stand-in's folder) holding one dictation.
	/// </summary>
	public sealed class TrainingWindowFixture : IDisposable
	{
		/// <summary>
		/// Unique per fixture. The redirected registry and config paths both point below this
		/// folder, and Dispose removes it.
		/// </summary>
		public readonly string Root = Path.Combine(Path.GetTempPath(), "dss-dwt-" + Guid.NewGuid().ToString("N"));
		public string Recorder { get { return Path.Combine(Root, "recorder"); } }
		readonly AppDomain domain;
		public readonly TrainingWindowRunner Run;

		public TrainingWindowFixture()
		{
			Directory.CreateDirectory(Path.Combine(Root, "config"));
			// The two files written here are what the refresh test expects the window's list to
			// show.
			Directory.CreateDirectory(Path.Combine(Recorder, "DSS_FLDA"));
			WriteWav(Path.Combine(Recorder, "DSS_FLDA", "TRAIN01.wav"));
			WriteWav(Path.Combine(Recorder, "DSS_FLDA", "TRAIN02.wav"));
			// These variables are set before the second domain is created. Environment variables
			// belong to the whole process, so the window's domain reads the same temporary
			// registry and profile paths.
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
			// Reusing the current setup gives the new domain the same base directory, so the
			// runner's assembly can load there.
			domain = AppDomain.CreateDomain("DictWnd", null, AppDomain.CurrentDomain.SetupInformation);
			// This returns a proxy, so every call on Run executes inside the new domain.
			Run = (TrainingWindowRunner)domain.CreateInstanceAndUnwrap(typeof(TrainingWindowRunner).Assembly.FullName, typeof(TrainingWindowRunner).FullName);
			// The test output folder becomes the install path that Start writes into the registry.
			Run.Start(AppDomain.CurrentDomain.BaseDirectory);
		}

		/// <summary>A two-second 8 kHz 16-bit PCM wav.</summary>
		static void WriteWav(string path)
		{
			using (var w = new BinaryWriter(File.Create(path)))
			{
				int samples = 16000;
				// The RIFF size counts everything after its own field: 36 bytes of header plus
				// data, here 36 + 16000*2 = 32036.
				w.Write("RIFF".ToCharArray()); w.Write(36 + samples * 2); w.Write("WAVEfmt ".ToCharArray());
				// The fmt chunk: 16 bytes long, PCM (1), mono (1), 8000 Hz, 16000 bytes per second
				// (8000 × 2), block align 2, 16 bits per sample.
				w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(16000); w.Write((short)2); w.Write((short)16);
				w.Write("data".ToCharArray()); w.Write(samples * 2);
				// A sine wave of amplitude 3000, with a period of about 63 samples (2π × 10);
				// 16000 samples at 8000 Hz last two seconds.
				for (int i = 0; i < samples; i++) w.Write((short)(3000 * Math.Sin(i / 10.0)));
			}
			DSSSuite.Tests.Core.MakerRecording.MarkMakerId(path);
		}

		public void Dispose()
		{
			// Errors while closing the window are swallowed so that the domain unload, the
			// variable reset and the folder removal still run.
			try { Run.Stop(); } catch (Exception) { }
			AppDomain.Unload(domain);
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", null);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
			// An IOException during deletion leaves the folder in place instead of failing the
			// run.
			try { Directory.Delete(Root, true); } catch (IOException) { }
		}
	}

	public partial class DictWndWindowTests : IClassFixture<TrainingWindowFixture>
	{
		readonly TrainingWindowFixture fixture;
		readonly TrainingWindowRunner run;

		/// <summary>
		/// xUnit hands every test of this class the same fixture instance, so the tests act on one
		/// window in turn.
		/// </summary>
		public DictWndWindowTests(TrainingWindowFixture fixture)
		{
			this.fixture = fixture;
			run = fixture.Run;
		}

		[Fact]
		public void Startup_ShowsTheTrainingMenusItsFiveButtonsAndAllPanes()
		{
			string shown = run.Describe();
			// The trailing space ties the menu list's end to the " buttons=" that Describe appends
			// next, so an extra visible menu breaks the match.
			Assert.Contains("menus=File,View,Play,Tools,Help ", shown);
			// Describe writes visible and panes next to each other, so both window visibility and
			// the two panes are checked at once.
			Assert.Contains("visible=True panes=True,True", shown);
			foreach (string button in new[] { "StartVoiceRecognitionButton", "ViewAllIndexButton", "introscanButton", "RefreshButton", "SelectSperkerButton" })
			{
				Assert.Contains(button, shown);
			}
		}

		[Fact]
		public void StartVoiceRecognition_GivesTheSelectedDictationToTheRecognizer()
		{
			string record = Path.Combine(fixture.Root, "recognized");
			// The window's domain sees these variables because they are process-wide. The record
			// variable names the file whose appearance the loop below waits for.
			Environment.SetEnvironmentVariable("DSS_DRAGON_PROGRAM", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Dragon.exe"));
			Environment.SetEnvironmentVariable("DSS_DRAGON_RECORD", record);
			run.SelectOnRecorder(fixture.Recorder, "TRAIN02.wav");
			run.Click("StartVoiceRecognitionMenuItem_Click");
			var watch = Stopwatch.StartNew();
			while (!File.Exists(record) && watch.ElapsedMilliseconds < 30000) Thread.Sleep(200);
			Assert.True(File.Exists(record), "the recognizer was not given Training.wav");
			// Handing the dictation over must not move it out of the recorder folder.
			Assert.True(File.Exists(Path.Combine(fixture.Recorder, "DSS_FLDA", "TRAIN02.wav")), "the dictation left the recorder");
		}

		[Fact]
		public void PlayStop_PlaysTheSelectedDictation_AndStopsIt()
		{
			run.SelectOnRecorder(fixture.Recorder, "TRAIN02.wav");
			run.Click("playStopMenuItem_Click");
			// WaitFor polls the player state for up to 15 seconds, since the click returns before
			// the handler has run.
			Assert.True(run.WaitFor(DSS.PlayerLib.PlayerState.Play));
			run.Click("playStopMenuItem_Click");
			Assert.True(run.WaitFor(DSS.PlayerLib.PlayerState.Stop));
		}

		[Fact]
		public void IndexMarks_InsertedWhilePlaying_ListedByViewAll_AndDeletedOnTheStoppedDictation()
		{
			run.SelectOnRecorder(fixture.Recorder, "TRAIN02.wav");
			run.Click("playStopMenuItem_Click");
			Assert.True(run.WaitFor(DSS.PlayerLib.PlayerState.Play));
			run.Click("insertIndexMarkMenuItem_Click");
			run.Click("Stop_Click");
			Assert.True(run.WaitFor(DSS.PlayerLib.PlayerState.Stop));
			// One mark was inserted while playing; once playback stops, the delete button must be
			// enabled.
			Assert.Equal("marks=1 delete=True", run.IndexMarks());
			run.Click("viewAllIndexMarkMenuItem_Click");
			// CloseDialog returns "caption|text"; the text must hold mark 1 at a position under
			// ten seconds.
			Assert.Contains("1: 00:00:0", run.CloseDialog());
			run.Click("previousIndexMarkMenuItem_Click");
			run.Click("deleteIndexMarkMenuItem_Click");
			// The delete follows a step back to the mark; afterwards no marks remain and the
			// button is disabled.
			Assert.Equal("marks=0 delete=False", run.IndexMarks());
		}

		[Fact]
		public void IntroScan_PlaysEachDictationFromItsStartAsTheSelectionMoves()
		{
			run.SelectOnRecorder(fixture.Recorder, "TRAIN01.wav");
			run.Click("introScanMenuItem_Click");
			try
			{
				Assert.True(run.WaitFor(DSS.PlayerLib.PlayerState.Play));
				Assert.EndsWith("TRAIN01.wav", run.Opened());
				// Only the selection changes here, with no click: intro scan must open the next
				// file on its own.
				run.SelectOnRecorder(fixture.Recorder, "TRAIN02.wav");
				Assert.True(run.WaitFor(DSS.PlayerLib.PlayerState.Play));
				Assert.EndsWith("TRAIN02.wav", run.Opened());
			}
			finally
			{
				// Toggles intro scan off and stops playback, so the later tests that share the
				// window start from a stopped player.
				run.Click("introScanMenuItem_Click");
				run.Click("Stop_Click");
			}
		}

		/// <summary>The recorder's folder is read when the recorder connects; Refresh lists it again from there.</summary>
		[Fact]
		public void Refresh_ListsTheRecorderFolderAgain()
		{
			run.SelectOnRecorder(fixture.Recorder, "TRAIN02.wav");
			run.Click("refreshMenuItem_Click");
			// ListedFiles sorts the names, so the order is fixed whatever order the rows were
			// listed in.
			Assert.Equal("TRAIN01.wav,TRAIN02.wav", run.ListedFiles());
		}

		[Fact]
		public void SelectSpeaker_ButtonAndMenuItem_SetThePlayerOnThePCSpeaker_AndTheMenuMarksIt()
		{
			run.Click("SelectSpeakerButton_Click");
			Assert.Equal("Speakers (AudioProc) pc=True device=False", run.Speaker());
			// The second argument passes the pCSpeakerMenuItem field as sender, the way a click on
			// that item would.
			run.Click("selectSpeakerMenuItem_Click", "pCSpeakerMenuItem");
			Assert.Equal("Speakers (AudioProc) pc=True device=False", run.Speaker());
		}

		[Fact]
		public void ContentsHelp_StartsTheHelpViewerOnTheShippedHelpFile()
		{
			string viewer = Path.Combine(fixture.Root, "viewer"), record = Path.Combine(fixture.Root, "viewed");
			// A shell script stands in as the help viewer and writes its first argument to the
			// "viewed" file; chmod makes it executable.
			File.WriteAllText(viewer, "#!/bin/sh\necho \"$1\" > '" + record + "'\n");
			Process.Start("chmod", "+x " + viewer).WaitForExit();
			// The window has to start the viewer named by this variable for the record file to
			// appear.
			Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
			// the help file ships (a blank placeholder in the glossary's i18n/ENU)
			string help = run.HelpFile();
			Assert.True(File.Exists(help), help);
			run.Click("contentsMenuItem_Click");
			var watch = Stopwatch.StartNew();
			while (!File.Exists(record) && watch.ElapsedMilliseconds < 15000) Thread.Sleep(200);
			// Trim drops the newline that echo adds.
			Assert.Equal(help, File.ReadAllText(record).Trim());
		}

		[Fact]
		public void About_ShowsTheModuleAndItsVersion()
		{
			run.Click("aboutDictationModuleMenuItem_Click");
			// CloseDialog joins the caption and the text, so Contains matches the expected phrase
			// in either one.
			Assert.Contains("Dictation Module " + System.Windows.Forms.Application.ProductVersion, run.CloseDialog());
		}
	}

	/// <summary>Runs inside the test's AppDomain: the window on a UI thread of its own; every call goes through that thread.</summary>
	public class TrainingWindowRunner : MarshalByRefObject
	{
		/// <summary>
		/// Key prefix under HKLM. Start writes the install mode, the config mode, and the module's
		/// install path and version below it.
		/// </summary>
		const string Pro = @"SOFTWARE\Minoza\DSSPlayerPro\";
		Form window;
		Thread ui;
		readonly ManualResetEvent ready = new ManualResetEvent(false);
		/// <summary>
		/// Set on the UI thread when creating or running the form fails, and read by Start once
		/// ready is signalled.
		/// </summary>
		Exception startError;

		/// <summary>
		/// A null lease never expires, so the proxy is not disconnected while long tests run.
		/// </summary>
		public override object InitializeLifetimeService() { return null; }

		public void Start(string outDir)
		{
			Set(Pro + "Install", "InstallMode", 0);
			Set(Pro + "Install", "ConfigManagementMode", 0);
			// TrimEnd removes a trailing '/' from the base directory before it is stored as the
			// install path.
			Set(Pro + @"Dictation Module\Install", "Path", outDir.TrimEnd('/'));
			Set(Pro + @"Dictation Module\Install", "Version", "1.0.0");
			Set(@"SOFTWARE\Microsoft\Windows\CurrentVersion", "MediaPathUnexpanded", "/usr/share/sounds");
			// The current directory belongs to the whole process, not just this domain.
			Directory.SetCurrentDirectory(outDir);
			ui = new Thread(() =>
			{
				try
				{
					// With throwOnError set to true, a missing type or assembly throws here
					// instead of giving null.
					window = (Form)Activator.CreateInstance(Type.GetType("DSS.App.DictWnd.MainWindow, DictWnd", true));
					// A form that disposed itself while being constructed cannot be run, so this
					// counts as a start failure.
					if (window.IsDisposed) throw new InvalidOperationException("the window closed itself while starting");
					// Shown fires after the form is first displayed, so Start does not return
					// before the window is on screen.
					window.Shown += (s, e) => ready.Set();
					Application.Run(window);
				}
				catch (Exception ex)
				{
					startError = ex;
					ready.Set();
				}
			});
			// The form runs on an STA thread. IsBackground lets the process end even if the window
			// never closes.
			ui.SetApartmentState(ApartmentState.STA);
			ui.IsBackground = true;
			ui.Start();
			// Waits up to 90 s. Both Shown and a caught failure release the wait, and startError
			// tells the two apart.
			if (!ready.WaitOne(90000)) throw new TimeoutException("the window did not open");
			// Only the failure's text is carried into the new exception.
			if (startError != null) throw new InvalidOperationException(startError.ToString());
			Thread.Sleep(1000);
		}

		public void Stop()
		{
			// Close is queued onto the UI thread, and Join then gives Application.Run up to 10 s
			// to return.
			if (window != null && !window.IsDisposed) window.BeginInvoke((MethodInvoker)window.Close);
			ui.Join(10000);
		}

		static void Set(string key, string name, object value)
		{
			// CreateSubKey opens the key if it exists or creates the path, so a repeated start
			// overwrites the values.
			using (RegistryKey k = Registry.LocalMachine.CreateSubKey(key)) k.SetValue(name, value);
		}

		/// <summary>
		/// Invoke runs the delegate on the window's thread and blocks until it finishes; every read
		/// of controls goes through these two helpers.
		/// </summary>
		T Ui<T>(Func<T> f) { return (T)window.Invoke(f); }
		void Ui(Action a) { window.Invoke(a); }
		/// <summary>
		/// Reads a private instance field of the form by name. A wrong name makes GetField return
		/// null, and the GetValue call then throws.
		/// </summary>
		object Field(string name) { return window.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window); }
		DSS.GUIControlLib.WorkArea Work { get { return (DSS.GUIControlLib.WorkArea)Field("wkaDataField"); } }

		/// <summary>Clicks a menu handler of the window (queued, so a dialog it opens does not block the test).</summary>
		public void Click(string handler, string senderField = null)
		{
			// Finds the private handler with the (object, EventArgs) signature.
			MethodInfo m = window.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(object), typeof(EventArgs) }, null);
			object sender = senderField == null ? null : Field(senderField);
			// BeginInvoke returns immediately, and any exception from the handler is raised on the
			// UI thread, not in the test.
			window.BeginInvoke((MethodInvoker)(() => m.Invoke(window, new object[] { sender, EventArgs.Empty })));
		}

		/// <summary>Waits for the dialog the window opened, and closes it; its caption and text.</summary>
		public string CloseDialog()
		{
			var watch = Stopwatch.StartNew();
			while (watch.ElapsedMilliseconds < 15000)
			{
				string text = Ui(() =>
				{
					// Any other visible modal form counts as the dialog.
					Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != window && f.Visible && f.Modal);
					if (dialog == null) return null;
					// If the dialog has no msgbox_text field, only the caption is returned,
					// followed by an empty part after "|".
					FieldInfo message = dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
					string shown = dialog.Text + "|" + (message == null ? "" : message.GetValue(dialog));
					dialog.Close();
					return shown;
				});
				if (text != null) return text;
				Thread.Sleep(200);
			}
			// Returns null when no dialog appears within 15 s.
			return null;
		}

		/// <summary>The open dictation's index marks, and whether the delete button may be pressed.</summary>
		public string IndexMarks()
		{
			// Reads as "marks=N delete=B", the exact form the index-mark test compares against.
			return Ui(() => "marks=" + Work.PlayEvent.Player.IndexMarks.Length + " delete=" + ((ToolStripItem)Field("DeleteIndexButton")).Enabled);
		}

		public string Opened() { return Ui(() => Work.PlayEvent.OpenedPath); }

		/// <summary>The player's speaker, and which speaker the Tools menu marks.</summary>
		public string Speaker()
		{
			return Ui(() => Work.PlayEvent.Player.SpeakerDevice + " pc=" + ((ToolStripMenuItem)Field("pCSpeakerMenuItem")).Checked + " device=" + ((ToolStripMenuItem)Field("minozaDeviceSpeakerMenuItem")).Checked);
		}

		public string HelpFile() { return Ui(() => Work.HelpEvent.GetHelpTextPath()); }

		public string ListedFiles()
		{
			// Each row's Tag holds a DictationReference. The names are sorted and comma-joined,
			// for example TRAIN01.wav,TRAIN02.wav.
			return Ui(() => string.Join(",", Work.GetCurrentContentListPaneView().Rows.Cast<DataGridViewRow>().Select(r => ((DSS.DictationLib.DictationReference)r.Tag).FileName).OrderBy(n => n)));
		}

		/// <summary>Connects the recorder (the recorder stand-in's folder), selects its folder A in the device tree and the file in the list.</summary>
		public void SelectOnRecorder(string recorder, string file)
		{
			// This method runs in the window's domain, so the static is set where the window reads
			// it.
			DSS.DeviceOperation.DeviceController.RecorderFolder = recorder;
			var watch = Stopwatch.StartNew();
			// Retries every 300 ms for up to 15 s, refreshing the view between tries, until both
			// the folder A node and the file's row are selected. On timeout it returns quietly,
			// and the caller's later asserts catch the failed selection.
			while (watch.ElapsedMilliseconds < 15000 && !Ui(() => SelectRecorderFolder() && SelectRow(file)))
			{
				Ui(() => Work.ViewEvent.Refresh());
				Thread.Sleep(300);
			}
		}

		bool SelectRecorderFolder()
		{
			TreeView tree = Work.DeviceTreeObj.Tree;
			// Only the second level of the tree is searched, that is, the children of each root
			// node.
			foreach (TreeNode root in tree.Nodes)
			{
				foreach (TreeNode node in root.Nodes)
				{
					var folder = node.Tag as DSS.FolderLib.FolderReference;
					if (folder != null && folder.FolderType == DSS.FileOperationLib.FolderType.FolderA)
					{
						// The node is assigned only when it differs, so an already selected node
						// is not set again.
						if (tree.SelectedNode != node) tree.SelectedNode = node;
						return true;
					}
				}
			}
			return false;
		}

		bool SelectRow(string file)
		{
			DSS.GUIControlLib.DSSDataGridView list = Work.GetCurrentContentListPaneView();
			// The selection is cleared first, so at most the matching row ends up selected.
			list.ClearSelection();
			foreach (DataGridViewRow row in list.Rows)
			{
				var d = row.Tag as DSS.DictationLib.DictationReference;
				if (d != null && d.FileName == file) { row.Selected = true; return true; }
			}
			return false;
		}

		public bool WaitFor(DSS.PlayerLib.PlayerState state)
		{
			var watch = Stopwatch.StartNew();
			while (watch.ElapsedMilliseconds < 15000)
			{
				// A null player counts as not yet in the requested state.
				if (Ui(() => Work.PlayEvent.Player != null && Work.PlayEvent.Player.State == state)) return true;
				Thread.Sleep(100);
			}
			return false;
		}

		/// <summary>What the window shows: its menus and the visible buttons of the standard toolbar.</summary>
		public string Describe()
		{
			return Ui(() =>
			{
				var menu = (MenuStrip)Field("menuStrip1");
				var bar = (ToolStrip)Field("StandardToolbar");
				// The ampersands that mark access keys are removed from menu texts. Buttons are
				// listed by Name, and only visible ToolStripButtons count.
				return "menus=" + string.Join(",", menu.Items.Cast<ToolStripItem>().Where(i => i.Visible).Select(i => i.Text.Replace("&", "")))
					+ " buttons=" + string.Join(",", bar.Items.Cast<ToolStripItem>().Where(i => i.Visible && i is ToolStripButton).Select(i => i.Name))
					+ " visible=" + window.Visible + " panes=" + Work.DeviceTreeObj.Visible + "," + Work.InformationGridlines.Visible;
			});
		}
	}
}

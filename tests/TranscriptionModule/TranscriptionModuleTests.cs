using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace DSSSuite.Tests.TranscriptionModule
{
	/// <summary>
	/// The transcription module's main window (024) in an AppDomain of its own, with a machine registry, profile folder
	/// and home folder of its own; each test calls the window's own menu handlers.
	/// </summary>
	public sealed class TranscriptionWindowFixture : IDisposable
	{
		public readonly string Root = Path.Combine(Path.GetTempPath(), "dss-tm-" + Guid.NewGuid().ToString("N"));
		AppDomain domain;
		readonly string home = Environment.GetEnvironmentVariable("HOME");
		public TranscriptionRunner Run;

		public TranscriptionWindowFixture()
		{
			Directory.CreateDirectory(Path.Combine(Root, "config"));
			Directory.CreateDirectory(Path.Combine(Root, "home"));
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
			Environment.SetEnvironmentVariable("HOME", Path.Combine(Root, "home"));
			Start();
		}

		void Start()
		{
			domain = AppDomain.CreateDomain("TranscriptionModule", null, AppDomain.CurrentDomain.SetupInformation);
			Run = (TranscriptionRunner)domain.CreateInstanceAndUnwrap(typeof(TranscriptionRunner).Assembly.FullName, typeof(TranscriptionRunner).FullName);
			Run.Start(AppDomain.CurrentDomain.BaseDirectory, Root);
		}

		/// <summary>File > Exit, then the next start with the same profile.</summary>
		public TranscriptionRunner Restart()
		{
			Run.Exit();
			AppDomain.Unload(domain);
			Start();
			return Run;
		}

		public void Dispose()
		{
			try { Run.Stop(); } catch (Exception) { }
			AppDomain.Unload(domain);
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", null);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
			Environment.SetEnvironmentVariable("HOME", home);
			try { Directory.Delete(Root, true); } catch (IOException) { }
		}
	}

	[Collection("TranscriptionWindow")]
	public class TranscriptionModuleTests
	{
		readonly TranscriptionRunner run;

		public TranscriptionModuleTests(TranscriptionWindowFixture fixture)
		{
			run = fixture.Run;
		}

		/// <summary>A dictation from the author's recorder (a WAV with the recorder maker's licence mark) arrives in Folder A and is selected.</summary>
		string Arrive()
		{
			string name = run.Arrive();
			Assert.True(run.Select(name), name + " not in " + run.Rows());
			return name;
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

		[Fact]
		public void Startup_OpensTheMainWindowWithListPanesMenusAndToolbars()
		{
			string shown = run.Describe();
			Assert.Contains("menus=File,Folder,Edit,View,Play,Tools,Device,Help ", shown);
			Assert.Contains("toolbars=StandardToolbar,editToolbar,MailToolbar,playbackControlPanel", shown);
			Assert.Contains("title=", shown);
			Assert.Contains("Transcription Module", shown);
			Assert.Contains("list=True", shown);
		}

		/// <summary>The first start with the shipped options shows the playback bar beside the toolbars (it lay hidden under the panes).</summary>
		[Fact]
		public void FirstStart_ShowsThePlaybackBar()
		{
			Assert.Contains("playbackBar=shown", run.Describe());
		}

		[Fact]
		public void StartAudioCapture_RecordsIntoTheFolder_AndASecondClickSaves()
		{
			var before = run.Files();
			run.Click("startAudioCapture_Click");
			Assert.True(run.WaitFor("Recording"), run.State());
			Thread.Sleep(1500);
			run.Click("startAudioCapture_Click");
			Assert.True(run.WaitFor("NotRecording"), run.State());
			Assert.True(Wait(() => run.Files().Except(before).Any()), run.State());
		}

		/// <summary>Closing the playback control window shows the main window again (it stayed hidden, and the module ran on with no window).</summary>
		[Fact]
		public void PlaybackControlWindow_Closed_ShowsTheMainWindow()
		{
			run.Click("switchToPlaybackControlWindowMenuItem_Click");
			Assert.True(run.ClosePlaybackControlWindow(), "the main window did not come back");
		}

		/// <summary>The playback control window of a playing dictation shows the buttons of the main window's bar and no others (it showed all, the recording ones too).</summary>
		[Fact]
		public void PlaybackControlWindow_ShowsTheButtonsOfTheMainBar()
		{
			Arrive();
			run.Click("playStopMenuItem_Click");
			Assert.True(run.WaitFor("Play"), run.State());
			string main = run.PanelButtons();
			run.Click("switchToPlaybackControlWindowMenuItem_Click");
			string window = run.PanelButtons();
			Assert.True(run.ClosePlaybackControlWindow(), "the main window did not come back");
			run.Click("Stop_Click");
			Assert.True(run.WaitFor("NotPlay"), run.State());
			Assert.Equal(main, window);
		}

		[Fact]
		public void PlayStop_PlaysTheSelectedDictation_AndStopsIt()
		{
			Arrive();
			run.Click("playStopMenuItem_Click");
			Assert.True(run.WaitFor("Play"), run.State());
			run.Click("playStopMenuItem_Click");
			Assert.True(run.WaitFor("NotPlay"), run.State());
		}

		/// <summary>
		/// Change Status sets the chosen process and status, and Edit Job Data is saved after it (the dialog offered only
		/// processes that every command refused); the dialog opens again at the dictation's process and status.
		/// </summary>
		[Fact]
		public void ChangeStatus_SetsTheChosenStatus_AndEditJobDataIsSavedAfterIt()
		{
			string name = Arrive();
			run.Click("changeStatusMenuItem_Click");
			Assert.Equal("OK", run.AnswerDialog("None", "None"));
			Assert.True(Wait(() => run.StatusCell(name) == "None"), run.StatusCell(name));
			run.Click("editJobData_Click");
			Assert.Equal("OK", run.AnswerDialog(null, "LETTER"));
			Assert.True(Wait(() => run.WorkType(name) == "LETTER"), run.WorkType(name));
			run.Click("changeStatusMenuItem_Click");
			Assert.EndsWith("| *None,Recording,Transcription,Voice Recognition,Sending,Delete | Ready,InspectionOK,InspectionPause,*None", run.Dialog());
		}

		/// <summary>Play > Channels > Mono on a playing dictation is checked and the player plays mono; Stereo returns (the entries did nothing).</summary>
		[Fact]
		public void Channels_MonoAndStereo_SetThePlayersChannel()
		{
			Arrive();
			run.Click("playStopMenuItem_Click");
			Assert.True(run.WaitFor("Play"), run.State());
			run.Click("channelMenuItem_Click", "monoralMenuItem");
			Assert.True(Wait(() => run.Channel() == "monoralMenuItem Mono"), run.Channel());
			run.Click("channelMenuItem_Click", "stereoMenuItem");
			Assert.True(Wait(() => run.Channel() == "stereoMenuItem LR"), run.Channel());
			run.Click("playStopMenuItem_Click");
			Assert.True(run.WaitFor("NotPlay"), run.State());
		}

		[Fact]
		public void StartTranscription_MakesAWordDocumentFromTheTemplate_AndPlays()
		{
			string name = Arrive();
			run.Click("startTranscriptionMenuItem_Click");
			Assert.True(Wait(() => run.Document(name).EndsWith(".docx") && File.Exists(run.Document(name))), run.Document(name) + " " + run.State());
			Assert.Equal("template", File.ReadAllText(run.Document(name)));
			Assert.True(run.WaitFor("Play"), run.State());
			run.Click("playStopMenuItem_Click");
			Assert.True(run.WaitFor("NotPlay"), run.State());
		}

		[Fact]
		public void SubmitForEmail_SendsTheDictationBackThroughTheOutbox()
		{
			string name = Arrive();
			Assert.NotEqual("no profile", run.SubmitWithFirstProfile());
			Assert.True(Wait(() => run.OutboxFiles().Contains(name)), string.Join(",", run.OutboxFiles()));
		}

		[Fact]
		public void ToolItemEnable_EnablesTheDictationButtonsOnlyWithASelection()
		{
			string name = Arrive();
			Assert.Equal("ChangeStatusButton=True StartTranscriptionButton=True", run.Buttons(name, "ChangeStatusButton", "StartTranscriptionButton"));
			Assert.Equal("ChangeStatusButton=False StartTranscriptionButton=False", run.Buttons(null, "ChangeStatusButton", "StartTranscriptionButton"));
		}

		/// <summary>A document put into My Document is listed there (the document folders listed no documents).</summary>
		[Fact]
		public void MyDocument_ListsTheDocumentPutIntoIt()
		{
			string name = run.ArriveDocument();
			Assert.True(Wait(() => run.Rows().StartsWith("MyDocument: ") && run.Rows().Contains(name)), run.Rows());
		}

		/// <summary>Open Document and Delete are enabled for a chosen document of My Document, and not with nothing chosen.</summary>
		[Fact]
		public void ToolItemEnable_EnablesOpenDocumentAndDeleteOnlyWithADocumentChosen()
		{
			string name = run.ArriveDocument();
			Assert.True(Wait(() => run.Rows().Contains(name)), run.Rows());
			Assert.Equal("OpenDocumentButton=True DeleteButton=True", run.Buttons(name, "OpenDocumentButton", "DeleteButton"));
			Assert.Equal("OpenDocumentButton=False DeleteButton=False", run.Buttons(null, "OpenDocumentButton", "DeleteButton"));
		}

		/// <summary>Submit by E-mail of a chosen document of My Document puts it into the Document Tray's E-mail box, whence Send takes documents (it stayed disabled).</summary>
		[Fact]
		public void SubmitForEmail_PutsTheChosenDocumentIntoTheDocumentTraysEmailBox()
		{
			string name = run.ArriveDocument();
			Assert.True(Wait(() => run.Rows().Contains(name)), run.Rows());
			Assert.Equal("SubmitEMailSplitButton=True", run.Buttons(name, "SubmitEMailSplitButton"));
			Assert.NotEqual("no profile", run.SubmitWithFirstProfile());
			Assert.True(Wait(() => run.FilesOf(DSS.FileOperationLib.FolderType.DocumentEMail).Contains(name)), run.Rows());
		}

		[Fact]
		public void ToolItemEnable_KeepsTheInlineEditSetting()
		{
			string[] states = run.InlineEditAcrossRefreshes().Split(' ');
			Assert.All(states, s => Assert.Equal(states[0], s));
		}

		[Fact]
		public void SecondStart_IsRefusedWhileTheDictationModuleRuns()
		{
			using (DSS.WorkflowLib.ExecuteAuthorize dictation = DSS.WorkflowLib.ExecuteAuthorize.GetAuthorize("MINOZA-DICTATION"))
			{
				Assert.NotNull(dictation);
				var start = new ProcessStartInfo("mono", "TranscriptionModule.exe") { WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory, UseShellExecute = false };
				using (Process p = Process.Start(start))
				{
					bool ended = p.WaitForExit(30000);
					if (!ended) p.Kill();
					Assert.True(ended, "the transcription module kept running beside the dictation module");
				}
			}
		}
	}

	/// <summary>Runs inside the test's AppDomain: the window on a UI thread of its own; every call goes through that thread.</summary>
	public partial class TranscriptionRunner : MarshalByRefObject
	{
		const string Pro = @"SOFTWARE\Minoza\DSSPlayerPro\";
		Form window;
		Thread ui;
		readonly ManualResetEvent ready = new ManualResetEvent(false);
		Exception startError;

		public override object InitializeLifetimeService() { return null; }

		public void Start(string outDir, string root)
		{
			Set(Pro + "Install", "InstallMode", 0);
			Set(Pro + "Install", "ConfigManagementMode", 0);
			Set(Pro + @"Transcription Module\Install", "Path", outDir.TrimEnd('/'));
			Set(Pro + @"Transcription Module\Install", "Version", "1.0.0");
			Set(@"SOFTWARE\Microsoft\Windows\CurrentVersion", "MediaPathUnexpanded", "/usr/share/sounds");
			Directory.SetCurrentDirectory(outDir);
			string template = Path.Combine(root, "Letter.dotx");
			File.WriteAllText(template, "template");
			SeedSettings(template);
			ui = new Thread(() =>
			{
				try
				{
					Type type = Type.GetType("DSS.App.TranscriptionModule.MainWindow, TranscriptionModule", true);
					window = (Form)Activator.CreateInstance(type, new DSS.WorkflowLib.ConnectionPlaybackControl());
					if (window.IsDisposed) throw new InvalidOperationException("the window closed itself while starting");
					window.Shown += (s, e) => ready.Set();
					Application.Run(window);
				}
				catch (Exception ex)
				{
					startError = ex;
					ready.Set();
				}
			});
			ui.SetApartmentState(ApartmentState.STA);
			ui.IsBackground = true;
			ui.Start();
			if (!ready.WaitOne(90000)) throw new TimeoutException("the window did not open");
			if (startError != null) throw new InvalidOperationException(startError.ToString());
			Thread.Sleep(1000);
			Ui(() => Work.DictationTreeObj.SelectFolder(DSS.FileOperationLib.FolderType.FolderA));
		}

		public void Stop()
		{
			if (window != null && !window.IsDisposed) window.BeginInvoke((MethodInvoker)window.Close);
			ui.Join(10000);
		}

		/// <summary>
		/// A returning user's window (the shipped profile has a 0 x 0 window and no bars), captures as PCM, and
		/// transcription opening a document made from a Word template.
		/// </summary>
		static void SeedSettings(string template)
		{
			var options = DSS.GUIControlLib.UtilDataManager.CreateInstance(OptionManagement.ModuleType.TranscriptionModule, true);
			OptionManagement.UsrWcMainWindow main = options.UserMainWindow;
			main.uiSizeWidth = 1100;
			main.uiSizeHeight = 750;
			main.uiStatusBar = 1;
			main.uiPlaybackControlBar = 1;
			main.clsTbStandard.uiEnabled = 1;
			main.clsTbEdit.uiEnabled = 1;
			main.clsTbEmailFtp.uiEnabled = 1;
			main.clsTbStandard.uiStartTranscription = 1;
			main.clsTbStandard.uiChangeStatus = 1;
			OptionManagement.CfgWfTransctiption transcription;
			options.OptionManager.GetCfgWfTransctiption(out transcription);
			transcription.uiOpenWordProcessor = (uint)OptionManagement.CfgWfOpenWordProcessor.OPEN;
			transcription.uiOpenWordProcessorValue = (uint)OptionManagement.CfgWfOpenWordProcessorValue.TEMPLATE;
			transcription.strOpenWordProcessorDefaultTemplate = template;
			options.OptionManager.SetCfgWfTransctiption(transcription);
			// system sounds left on: the window then leaves the user's sound scheme alone
			OptionManagement.CfgUsGeneral general = options.CfgGeneral;
			general.uiSystemSound = (uint)OptionManagement.SystemSound.On;
			options.OptionManager.SetCfgUsGeneral(general);
			// the author's address the transcriptionist sends back to
			OptionManagement.CfgMfEmailProfile profile;
			options.OptionManager.CreateCfgMfEmailProfile(out profile);
			profile.strProfileName = "Author";
			options.OptionManager.AddCfgMfEmailProfile(profile);
			options.WriteOptionData();
			DSS.GUIControlLib.UtilDataManager.DestoryInstance();
		}

		static void Set(string key, string name, object value)
		{
			using (RegistryKey k = Registry.LocalMachine.CreateSubKey(key)) k.SetValue(name, value);
		}

		T Ui<T>(Func<T> f) { return (T)window.Invoke(f); }
		void Ui(Action a) { window.Invoke(a); }
		object Field(string name) { return window.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window); }
		DSS.GUIControlLib.WorkArea Work { get { return (DSS.GUIControlLib.WorkArea)Field("wkaDataField"); } }

		/// <summary>Clicks a handler of the window (queued, so a dialog it opens does not block the test), from the named item.</summary>
		public void Click(string handler, string sender = null)
		{
			MethodInfo m = window.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(object), typeof(EventArgs) }, null);
			window.BeginInvoke((MethodInvoker)(() => m.Invoke(window, new object[] { sender == null ? null : Field(sender), EventArgs.Empty })));
		}

		/// <summary>The Channels entries the Play menu checks as it opens, and the player's channel.</summary>
		public string Channel()
		{
			return Ui(() =>
			{
				window.GetType().GetMethod("playMenuitem_DropDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, new object[] { null, EventArgs.Empty });
				DSS.PlayerLib.CSParam channel = Work.PlayEvent.PlayButtonEventOperation.Channel;
				return string.Join(",", ((ToolStripMenuItem)Field("channelMenuItem")).DropDownItems.OfType<ToolStripMenuItem>().Where(i => i.Checked).Select(i => i.Name))
					+ " " + (channel == DSS.PlayerLib.CSParam.Mono ? "Mono" : channel == DSS.PlayerLib.CSParam.LR ? "LR" : channel.ToString());
			});
		}

		/// <summary>Submit by E-mail with the first mail profile of the Tools menu, as a click on that entry; the addressee is entered and OK pressed.</summary>
		public string SubmitWithFirstProfile(string to = "tester@localhost")
		{
			var menu = (ToolStripMenuItem)Field("submitForEmailMenuItem");
			string text = Ui(() => menu.DropDownItems.Count == 0 ? "no profile" : menu.DropDownItems[0].Text);
			if (text == "no profile") return text;
			window.BeginInvoke((MethodInvoker)(() => window.GetType().GetMethod("submitForEmailMenuItem_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, new object[] { menu.DropDownItems[0], EventArgs.Empty })));
			var watch = Stopwatch.StartNew();
			while (watch.ElapsedMilliseconds < 15000)
			{
				bool answered = Ui(() =>
				{
					Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != window && f.Modal);
					if (dialog == null) return false;
					dialog.Controls.OfType<TextBox>().First().Text = to;
					((Button)dialog.AcceptButton).PerformClick();
					return true;
				});
				if (answered) return text;
				Thread.Sleep(200);
			}
			return "no dialog";
		}

		string PathOf(DSS.FileOperationLib.FolderType type)
		{
			return Ui(() => Work.DictationTreeObj.AllFolders.First(f => f.FolderType == type).TargetPath.PathIs);
		}

		static string[] FilesIn(string path)
		{
			return Directory.Exists(path) ? Directory.GetFiles(path).Select(Path.GetFileName).Where(f => !f.StartsWith(".") && !f.EndsWith(".xml", StringComparison.OrdinalIgnoreCase)).ToArray() : new string[0];
		}

		/// <summary>A 2 s 16 kHz mono PCM WAV carrying the recorder maker's licence mark, written into Folder A.</summary>
		public string Arrive()
		{
			string name = "rec" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".wav";
			string path = Path.Combine(PathOf(DSS.FileOperationLib.FolderType.FolderA), name);
			int rate = 16000, bytes = rate * 2 * 2;
			using (BinaryWriter w = new BinaryWriter(File.Create(path)))
			{
				w.Write(new[] { 'R', 'I', 'F', 'F' }); w.Write(36 + bytes); w.Write(new[] { 'W', 'A', 'V', 'E' });
				w.Write(new[] { 'f', 'm', 't', ' ' }); w.Write(16); w.Write((short)1); w.Write((short)1);
				w.Write(rate); w.Write(rate * 2); w.Write((short)2); w.Write((short)16);
				w.Write(new[] { 'd', 'a', 't', 'a' }); w.Write(bytes);
				for (int i = 0; i < bytes / 2; i++) w.Write((short)(8000 * Math.Sin(i * 0.05)));
			}
			DSSSuite.Tests.Core.MakerRecording.MarkMakerId(path);
			Ui(() => DSS.GUIControlLib.AppCoreModule.GetFileOperation().RefreshFolder(Work.CurrentFolder));
			return name;
		}

		public string[] Files() { return FilesIn(PathOf(DSS.FileOperationLib.FolderType.FolderA)); }

		public string[] FilesOf(DSS.FileOperationLib.FolderType type) { return FilesIn(PathOf(type)); }

		/// <summary>A text document written into My Document, which is then chosen in the tree.</summary>
		public string ArriveDocument()
		{
			string name = "doc" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".txt";
			File.WriteAllText(Path.Combine(PathOf(DSS.FileOperationLib.FolderType.MyDocument), name), "typed");
			Ui(() => Work.DictationTreeObj.SelectFolder(DSS.FileOperationLib.FolderType.MyDocument));
			return name;
		}

		public string[] OutboxFiles()
		{
			return Ui(() => Work.DictationTreeObj.AllFolders.Where(f => f.FolderType == DSS.FileOperationLib.FolderType.DictationEmail || f.FolderType == DSS.FileOperationLib.FolderType.DictationOutBox).SelectMany(f => FilesIn(f.TargetPath.PathIs)).ToArray());
		}

		/// <summary>Selects the file in the list of Folder A.</summary>
		public bool Select(string file)
		{
			Ui(() => Work.DictationTreeObj.SelectFolder(DSS.FileOperationLib.FolderType.FolderA));
			var watch = Stopwatch.StartNew();
			while (watch.ElapsedMilliseconds < 10000)
			{
				if (Ui(() => SelectRow(file))) return true;
				Ui(() => Work.ViewEvent.Refresh());
				Thread.Sleep(200);
			}
			return false;
		}

		public string Rows()
		{
			return Ui(() => (Work.CurrentFolder == null ? "no folder" : Work.CurrentFolder.FolderType.ToString()) + ": "
				+ string.Join(",", Work.GetCurrentContentListPaneView().Rows.Cast<DataGridViewRow>().Select(r => r.Tag == null ? "?" : ((DSS.DictationLib.WorkItemProperties)r.Tag).FileName)));
		}

		bool SelectRow(string file)
		{
			DSS.GUIControlLib.DSSDataGridView list = Work.GetCurrentContentListPaneView();
			list.ClearSelection();
			foreach (DataGridViewRow row in list.Rows)
			{
				var d = row.Tag as DSS.DictationLib.WorkItemProperties;
				if (d != null && d.FileName == file) { row.Selected = true; return true; }
			}
			return false;
		}

		DSS.DictationLib.DictationReference Dictation(string file)
		{
			Ui(() => Work.ViewEvent.Refresh());
			Select(file);
			return Ui(() => Work.SelectedDictation);
		}

		public string Status(string file)
		{
			var d = Dictation(file);
			return d == null ? "not listed" : d.DictationStatus.ToString();
		}

		public string WorkType(string file)
		{
			var d = Dictation(file);
			return d == null ? "not listed" : d.WorkTypeID;
		}

		public string Document(string file)
		{
			var d = Dictation(file);
			return d == null || d.LinkFilePath == null ? "" : d.LinkFilePath;
		}

		/// <summary>The enabled state ToolItem_Enable gives the toolbar buttons with the file (or nothing) selected.</summary>
		public string Buttons(string file, params string[] buttons)
		{
			return Ui(() =>
			{
				if (file == null) Work.GetCurrentContentListPaneView().ClearSelection(); else SelectRow(file);
				window.GetType().GetMethod("ToolItem_Enable", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, null);
				return string.Join(" ", buttons.Select(b => b + "=" + ((ToolStripItem)Field(b)).Enabled));
			});
		}

		/// <summary>The inline edit setting of the list before and after each of two toolbar refreshes (ToolItem_Enable).</summary>
		public string InlineEditAcrossRefreshes()
		{
			return Ui(() =>
			{
				MethodInfo refresh = window.GetType().GetMethod("ToolItem_Enable", BindingFlags.Instance | BindingFlags.NonPublic);
				string states = Work.ViewEvent.ContentList.InlineEditEnable.ToString();
				for (int i = 0; i < 2; i++)
				{
					refresh.Invoke(window, null);
					states += " " + Work.ViewEvent.ContentList.InlineEditEnable;
				}
				return states;
			});
		}

		public string State()
		{
			return Ui(() =>
			{
				var p = Work.PlayEvent.Player;
				return "player=" + (p == null ? "none" : p.State.ToString()) + " title=" + window.Text;
			});
		}

		public bool WaitFor(string what)
		{
			var watch = Stopwatch.StartNew();
			while (watch.ElapsedMilliseconds < 15000)
			{
				bool done = Ui(() =>
				{
					var p = Work.PlayEvent.Player;
					var s = p == null ? DSS.PlayerLib.PlayerState.None : p.State;
					switch (what)
					{
						case "Recording": return s == DSS.PlayerLib.PlayerState.Rec;
						case "NotRecording": return s != DSS.PlayerLib.PlayerState.Rec;
						case "Play": return s == DSS.PlayerLib.PlayerState.Play;
						case "NotPlay": return s != DSS.PlayerLib.PlayerState.Play;
					}
					return false;
				});
				if (done) return true;
				Thread.Sleep(100);
			}
			return false;
		}

		/// <summary>Waits for a dialog over the window, picks the given item in each combo box in turn and presses OK.</summary>
		public string AnswerDialog(params string[] texts)
		{
			var watch = Stopwatch.StartNew();
			while (watch.ElapsedMilliseconds < 15000)
			{
				string answer = Ui(() =>
				{
					Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != window && f.Modal);
					if (dialog == null) return null;
					ComboBox[] boxes = All(dialog).OfType<ComboBox>().ToArray();
					// a box given null is left as it is; a box one may type into takes the text
					for (int b = 0; b < boxes.Length && b < texts.Length; b++)
					{
						if (texts[b] == null) continue;
						int i = boxes[b].FindStringExact(texts[b]);
						if (i < 0 && boxes[b].DropDownStyle != ComboBoxStyle.DropDownList) { boxes[b].Text = texts[b]; continue; }
						if (i < 0) { dialog.Close(); return "no " + texts[b] + " in " + string.Join(",", boxes[b].Items.Cast<object>()); }
						boxes[b].SelectedIndex = i;
					}
					var ok = dialog.AcceptButton as Button;
					if (ok == null) return "no OK button on " + dialog.GetType().Name;
					ok.PerformClick();
					return "OK";
				});
				if (answer != null) return answer;
				Thread.Sleep(200);
			}
			return "no dialog";
		}

		static IEnumerable<Control> All(Control parent)
		{
			foreach (Control c in parent.Controls)
			{
				yield return c;
				foreach (Control d in All(c)) yield return d;
			}
		}

		/// <summary>What the window shows: its menus, toolbars, title and list.</summary>
		public string Describe()
		{
			return Ui(() =>
			{
				var menu = (MenuStrip)Field("menuStrip1");
				var bars = (ToolStripPanel)Field("toolStripPanel1");
				var bar = (ToolStrip)Field("playbackControlPanel");
				return "menus=" + string.Join(",", menu.Items.Cast<ToolStripItem>().Select(i => i.Text.Replace("&", "")))
					+ " toolbars=" + string.Join(",", bars.Controls.Cast<Control>().Select(c => c.Name))
					// shown: visible within the toolbar area and over no other toolbar
					+ " playbackBar=" + (bar.Visible && bar.Bottom <= bars.Height && !bars.Controls.Cast<Control>().Any(c => c != bar && c.Visible && c.Bounds.IntersectsWith(bar.Bounds)) ? "shown" : "hidden")
					+ " title=" + window.Text
					+ " list=" + (Work.GetCurrentContentListPaneView() != null && Work.GetCurrentContentListPaneView().Visible);
			});
		}
	}
	/// <summary>The transcription module's toolbars at its first start and at the next, after File > Exit.</summary>
	[Collection("TranscriptionWindow")]
	public class TranscriptionToolbarTests
	{
		readonly TranscriptionWindowFixture fixture;

		public TranscriptionToolbarTests(TranscriptionWindowFixture fixture) { this.fixture = fixture; }

		/// <summary>
		/// Each toolbar shows whole and over no other, and the playback bar holds its buttons whole, at the first start and
		/// after File > Exit (the e-mail toolbar lay over the standard toolbar, which came back with its hidden buttons;
		/// the bar's buttons were cut to 19 px).
		/// </summary>
		[Fact]
		public void Toolbars_AreWholeAtTheFirstAndTheNextStart()
		{
			Assert.Equal("whole", fixture.Run.Toolbars());
			Assert.Equal("whole", fixture.Restart().Toolbars());
		}
	}

	public partial class TranscriptionRunner
	{
		/// <summary>File > Exit; waits until the window's thread has ended.</summary>
		public void Exit()
		{
			Click("exitMenuItem_Click");
			ui.Join(30000);
		}

		/// <summary>Closes the playback control window, as its close box does: whether the main window then shows.</summary>
		public bool ClosePlaybackControlWindow()
		{
			return Ui(() => { Application.OpenForms.Cast<Form>().First(f => f.Name == "PlaybackControlWindow").Close(); return window.Visible; });
		}

		/// <summary>The buttons that the playback bar in use shows, with their text.</summary>
		public string PanelButtons()
		{
			return Ui(() => string.Join(",", typeof(DSS.GUIControlLib.ControlPanel).GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
				.Where(f => f.FieldType == typeof(Button) && ((Button)f.GetValue(Work.PlayEvent.ControlPanel)).Visible).Select(f => f.Name + " " + ((Button)f.GetValue(Work.PlayEvent.ControlPanel)).Text)));
		}

		/// <summary>"whole", or the toolbars that lie over another and the playback bar's controls that are cut.</summary>
		public string Toolbars()
		{
			return Ui(() =>
			{
				var bars = ((ToolStripPanel)Field("toolStripPanel1")).Controls.Cast<Control>().Where(c => c.Visible).ToList();
				Control panel = ((ToolStripControlHost)((ToolStrip)Field("playbackControlPanel")).Items[0]).Control;
				var faults = bars.Where(a => bars.Any(b => b != a && b.Bounds.IntersectsWith(a.Bounds))).Select(c => c.Name)
					.Concat(All(panel).Where(c => c.Visible && c.Bottom > c.Parent.Height).Select(c => "cut " + c.Name)).ToList();
				return faults.Count == 0 ? "whole" : string.Join(",", faults);
			});
		}
	}
}

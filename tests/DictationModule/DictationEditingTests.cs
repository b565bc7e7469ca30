using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DSS.DssFormat;
using Xunit;

namespace DSSSuite.Tests.DictationModule
{
	/// <summary>Editing a dictation from the dictation module's window: record into it, verbal comments, index marks, cueing, split and convert.</summary>
	public class DictationEditingTests : IClassFixture<DictationWindowFixture>
	{
		readonly WindowRunner run;
		readonly DictationModuleTests module;

		public DictationEditingTests(DictationWindowFixture fixture)
		{
			run = fixture.Run;
			module = new DictationModuleTests(fixture);
		}

		static bool Wait(Func<bool> done) { return DictationModuleTests.Wait(done); }

		string PathOf(string name) { return Path.Combine(run.FolderPath("FolderA"), name); }

		/// <summary>A dictation of the maker's recorder in folder A, its name upper-case as some recorders write it.</summary>
		string UpperCaseWave(string prefix)
		{
			string name = prefix + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant() + ".WAV";
			DSSSuite.Tests.Transfer.TransferRunner.WriteWave(run.FolderPath("FolderA"), name);
			return name;
		}

		static DssHeaderInfo Header(string path)
		{
			using (DssHeaderControl header = DssHeaderControl.GetHeaderControl(path, false))
			{
				DssHeaderInfo info;
				header.GetHeaderInfo(out info);
				return info;
			}
		}

		/// <summary>
		/// Edit Dictation opens the .WAV dictation for editing; Rec with INS on inserts into it and Stop saves it (a new file was
		/// made instead; then a .wav beside it); a new playback control window shows INS on (it showed it off).
		/// </summary>
		[Fact]
		public void EditDictation_InsertRecording_IsSavedIntoTheDictation()
		{
			string name = UpperCaseWave("ED");
			long before = new FileInfo(PathOf(name)).Length;
			run.Select("FolderA", name);
			string[] files = run.Files("FolderA");
			DictationModuleTests.EditInPlaybackControlWindow(run);
			run.PressPanel("insertOverButton");
			Assert.True(run.CloseForm("PlaybackControlWindow"));
			Assert.True(Wait(() => run.Value("Visible") == "True"), "the main window did not come back");
			run.Click("switchToPlaybackControlWindowMenuItem_Click");
			Assert.True(Wait(() => run.Value("Visible") == "False"), "no playback control window");
			Assert.True(run.InsertShown());
			DictationModuleTests.RecordOnPanel(run, "recButton", "stopButton", 1000);
			// a second of 8 kHz 16-bit audio is 16000 bytes
			Assert.True(Wait(() => new FileInfo(PathOf(name)).Length > before + 8000), new FileInfo(PathOf(name)).Length + " <= " + before);
			Assert.Equal(files.OrderBy(f => f), run.Files("FolderA").OrderBy(f => f));
			Assert.True(run.CloseForm("PlaybackControlWindow"));
		}

		/// <summary>VC in an edited .WAV dictation records a verbal comment; the second press ends it and it is saved into its header (the button did nothing; then into a .wav beside it).</summary>
		[Fact]
		public void VerbalCommentButton_RecordsACommentThatIsSaved()
		{
			string name = UpperCaseWave("VC");
			run.Select("FolderA", name);
			string[] files = run.Files("FolderA");
			DictationModuleTests.EditInPlaybackControlWindow(run);
			DictationModuleTests.RecordOnPanel(run, "recVerbalButton", "recVerbalButton", 800);
			Assert.True(run.CloseForm("PlaybackControlWindow"));
			Assert.True(Wait(() => VerbalComments(PathOf(name)) == 1), "no verbal comment in the header");
			Assert.Equal(files.OrderBy(f => f), run.Files("FolderA").OrderBy(f => f));
		}

		/// <summary>A verbal comment stays in the header when more is recorded into the dictation before it is closed (the save wrote back the header read at the open).</summary>
		[Fact]
		public void VerbalComment_StaysInTheHeader_WhenMoreIsRecordedInTheSameEdit()
		{
			string name = UpperCaseWave("VK");
			run.Select("FolderA", name);
			DictationModuleTests.EditInPlaybackControlWindow(run);
			DictationModuleTests.RecordOnPanel(run, "recVerbalButton", "recVerbalButton", 800);
			Assert.True(Wait(() => VerbalComments(PathOf(name)) == 1), "no verbal comment in the header");
			long before = new FileInfo(PathOf(name)).Length;
			DictationModuleTests.RecordOnPanel(run, "recButton", "stopButton", 1000);
			Assert.True(Wait(() => new FileInfo(PathOf(name)).Length > before), "the recording was not saved");
			Assert.True(run.CloseForm("PlaybackControlWindow"));
			Assert.Equal(1, VerbalComments(PathOf(name)));
		}

		static int VerbalComments(string path)
		{
			using (DssHeaderControl header = DssHeaderControl.GetHeaderControl(path, false))
			{
				DssOptionalInfo optional;
				header.GetOptionalHeaderInfo(out optional);
				return optional.VerbalComments == null ? 0 : optional.VerbalComments.Length;
			}
		}

		/// <summary>An index mark inserted while playing is in the dictation's header once playing stops (the header write was skipped).</summary>
		[Fact]
		public void InsertIndexMark_IsSavedIntoTheHeader()
		{
			string name = module.Record();
			run.Select("FolderA", name);
			run.Click("playStopMenuItem_Click");
			Assert.True(run.WaitFor("Play"), run.State());
			Thread.Sleep(500);
			run.Click("insertIndexMarkMenuItem_Click");
			run.Click("playStopMenuItem_Click");
			Assert.True(run.WaitFor("NotPlay"), run.State());
			Assert.True(Wait(() => Header(PathOf(name)).IndexMarks.Length == 1), "no index mark in the header");
		}

		/// <summary>New dictations are recorded in the shipped format, PCM 8 kHz, or in the one entered in Tools > Options (none was shipped, and Options had no such setting).</summary>
		[Fact]
		public void NewDictation_TakesTheRecordingFormatOfTheOptions()
		{
			Assert.Equal(8000, SampleRate(module.Record()));
			WithOptionsFormat16k(() => Assert.Equal(16000, SampleRate(module.Record())));
		}

		/// <summary>The sample rate in the WAV header of a file of Folder A.</summary>
		int SampleRate(string name) { return BitConverter.ToInt32(File.ReadAllBytes(PathOf(name)), 24); }

		/// <summary>Runs the test with PCM 16 kHz entered in Tools > Options, then enters the shipped PCM 8 kHz again.</summary>
		void WithOptionsFormat16k(Action test)
		{
			run.Click("optionsMenuItem_Click");
			Assert.Equal("OK", run.EditSetting("uiAudioFormat", (uint)OptionManagement.AudioFormat.PCM1600kHz16bitMono));
			try
			{
				test();
			}
			finally
			{
				run.Click("optionsMenuItem_Click");
				run.EditSetting("uiAudioFormat", (uint)OptionManagement.AudioFormat.PCM800kHz16bitMono);
			}
		}

		/// <summary>Split writes and Convert offers the format entered in Tools > Options after a recording (they kept the one of the player's last recording).</summary>
		[Fact]
		public void SplitAndConvert_AfterARecording_TakeTheFormatOfTheOptions()
		{
			string name = module.Record();
			string stem = Path.GetFileNameWithoutExtension(name);
			WithOptionsFormat16k(() =>
			{
				run.Select("FolderA", name);
				run.SplitAt(500);
				run.Click("splitMenuItem_Click");
				Assert.True(Wait(() => run.Files("FolderA").Count(f => f.StartsWith(stem + "_")) == 2), string.Join(",", run.Files("FolderA")));
				Assert.All(run.Files("FolderA").Where(f => f.StartsWith(stem + "_")), f => Assert.Equal(16000, SampleRate(f)));
				string[] before = run.Files("FolderA");
				run.Select("FolderA", name);
				run.Click("ConvertDictationMenuItem_Click");
				Assert.Equal("OK", run.AnswerDialog());
				string made = null;
				Assert.True(Wait(() => (made = run.Files("FolderA").Except(before).FirstOrDefault()) != null), string.Join(",", run.Files("FolderA")));
				Assert.True(Wait(() => SampleRate(made) == 16000), made);
			});
		}

		/// <summary>Split with the player at the dictation's end asks the position: both parts have a length, together the dictation's (the end was taken, and the second part was empty).</summary>
		[Fact]
		public void Split_WithThePlayerAtTheEnd_AsksThePosition()
		{
			string name = module.Record();
			string stem = Path.GetFileNameWithoutExtension(name);
			run.Select("FolderA", name);
			run.Click("playStopMenuItem_Click");
			Assert.True(run.WaitFor("Play") && run.WaitFor("NotPlay"), run.State());
			run.SplitAt(500);
			run.Click("splitMenuItem_Click");
			Assert.True(Wait(() => run.Files("FolderA").Count(f => f.StartsWith(stem + "_")) == 2), string.Join(",", run.Files("FolderA")));
			int[] lengths = run.Files("FolderA").Where(f => f.StartsWith(stem + "_")).Select(f => run.Length("FolderA", f)).ToArray();
			Assert.All(lengths, l => Assert.True(l > 0));
			Assert.Equal(run.Length("FolderA", name), lengths.Sum());
		}

		/// <summary>The playback control window of an edited dictation shows its whole time text (it took the main bar's width and cut the time).</summary>
		[Fact]
		public void PlaybackControlWindow_ShowsTheWholeTime()
		{
			run.Select("FolderA", UpperCaseWave("PT"));
			DictationModuleTests.EditInPlaybackControlWindow(run);
			Assert.True(run.TimeShown(), "the time is cut");
			Assert.True(run.CloseForm("PlaybackControlWindow"));
		}

		/// <summary>Convert's dialog is titled without the menu text's & (it read "Co&nvert").</summary>
		[Fact]
		public void ConvertDictation_TitleHasNoAmpersand()
		{
			run.Select("FolderA", UpperCaseWave("CT"));
			run.Click("ConvertDictationMenuItem_Click");
			Assert.StartsWith("Convert|", run.CloseDialog());
		}

		/// <summary>A new recording is listed with its length and creation date (the engine wrote neither).</summary>
		[Fact]
		public void NewDictation_IsListedWithItsLengthAndDate()
		{
			string name = module.Record();
			Assert.Equal("recent=True long=True", run.DateAndLength("FolderA", name));
		}

		/// <summary>Split writes the recording option's format when the window has recorded nothing yet (it wrote nothing).</summary>
		[Fact]
		public void Split_WithAFreshPlayer_TakesTheRecordingFormat()
		{
			string name = module.Record();
			string stem = Path.GetFileNameWithoutExtension(name);
			run.ClosePlayer();
			run.Select("FolderA", name);
			run.SplitAt(500);
			run.Click("splitMenuItem_Click");
			Assert.True(Wait(() => run.Files("FolderA").Count(f => f.StartsWith(stem + "_")) == 2), string.Join(",", run.Files("FolderA")));
		}

		/// <summary>Dictation/Instruction Comment Mode switches the edited dictation to its instruction comment and back (it never switched back).</summary>
		[Fact]
		public void InstructionCommentMode_SwitchesToTheCommentAndBack()
		{
			string stem = "IC" + Guid.NewGuid().ToString("N").Substring(0, 8);
			DSSSuite.Tests.Transfer.TransferRunner.WriteWave(run.FolderPath("FolderA"), stem + ".wav");
			DSSSuite.Tests.Transfer.TransferRunner.WriteWave(run.FolderPath("FolderA"), stem + "_i.wav");
			run.Select("FolderA", stem + ".wav");
			run.Click("EditDictationMenuItem_Click");
			Assert.True(Wait(() => run.State().StartsWith("player=Stop")), run.State());
			run.Click("dictationInstructionCommentModeMenuItem_Click");
			Assert.True(Wait(() => run.InstructionCommentPlay()), "not switched to the comment");
			run.Click("dictationInstructionCommentModeMenuItem_Click");
			Assert.True(Wait(() => !run.InstructionCommentPlay()), "not switched back to the dictation");
		}

		/// <summary>Fast forward while playing cues; a second click ends cueing and playing goes on.</summary>
		[Fact]
		public void FastForward_SecondClickEndsCueing()
		{
			string name = module.Record();
			run.Select("FolderA", name);
			run.Click("playStopMenuItem_Click");
			Assert.True(run.WaitFor("Play"), run.State());
			run.Click("fastForwardMenuItem_Click");
			Assert.True(Wait(() => run.State().StartsWith("player=CUE")), run.State());
			run.Click("fastForwardMenuItem_Click");
			Assert.True(Wait(() => !run.State().StartsWith("player=CUE")), run.State());
			Assert.StartsWith("player=Play", run.State());
			run.Click("playStopMenuItem_Click");
			Assert.True(run.WaitFor("NotPlay"), run.State());
		}

		/// <summary>Convert asks the format: a WAV target is written with the source's header and listed (it was refused, and the program died); a DSS target ends in the engine's error.</summary>
		[Fact]
		public void ConvertDictation_AsksTheFormat()
		{
			string name = module.Record();
			string stem = Path.GetFileNameWithoutExtension(name);
			string[] before = run.Files("FolderA");
			run.Select("FolderA", name);
			run.Click("ConvertDictationMenuItem_Click");
			Assert.Equal("OK", run.AnswerDialog("PCM1600kHz16bitMono"));
			string made = null;
			Assert.True(Wait(() => (made = run.Files("FolderA").Except(before).FirstOrDefault(f => f.StartsWith(stem))) != null), string.Join(",", run.Files("FolderA")));
			Assert.True(Wait(() => run.Author("FolderA", made) != null), made + " is not listed");
			Assert.Equal(DssLicenseID.MINOZA, Header(PathOf(made)).LicenseID);

			// the engine makes no DSS: its error ends the conversion and is shown; the window and the source stay, nothing is written
			run.Select("FolderA", made);
			run.Click("ConvertDictationMenuItem_Click");
			Assert.Equal("OK", run.AnswerDialog("DSS63kbps8kHzMonoLP"));
			Assert.Contains("ERROR_CONTINUE", run.CloseDialog());
			Assert.StartsWith("player=", run.State());
			Assert.Contains(made, run.Files("FolderA"));
			Assert.DoesNotContain(run.Files("FolderA"), f => f.EndsWith(".dss", StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>With the recorder on a volume of its own (a tmpfs, as the README sets it up), Move to folder and Delete of a dictation whose job data was edited take its .xml along (with the recorder on the profile's volume every PC folder was a recorder folder, and the .xml stayed).</summary>
		[Fact]
		public void MoveAndDelete_WithTheRecorderOnItsOwnVolume_LeaveNoXml()
		{
			string recorder = Path.Combine("/dev/shm", "dss-dm-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(recorder, "DSS_FLDA"));
			run.ConnectRecorder(recorder);
			Assert.True(run.WaitFor("Recorder"), run.State());
			string name = module.Record(), xml = name + ".xml";
			run.Select("FolderA", name);
			run.Click("editJobDataMenuItem_Click");
			Assert.Equal("OK", run.AnswerDialog("AUTHOR9"));
			Assert.True(Wait(() => File.Exists(PathOf(xml))), "no .xml");
			run.ChooseFolder("FolderF");
			run.Click("moveToFolderMenuItem_Click");
			Assert.True(Wait(() => File.Exists(Path.Combine(run.FolderPath("FolderF"), xml)) && !File.Exists(PathOf(xml))), string.Join(",", run.Files("FolderA")));
			run.Select("FolderF", name);
			run.Click("deleteMenuItem_Click");
			Assert.True(Wait(() => !Directory.GetFiles(run.FolderPath("FolderF")).Any(f => Path.GetFileName(f).StartsWith(name))), string.Join(",", Directory.GetFiles(run.FolderPath("FolderF"))));
			run.ConnectRecorder(null);
			Directory.Delete(recorder, true);
		}
	}

	public partial class WindowRunner
	{
		/// <summary>Clicks a button of the window's playback bar.</summary>
		public void PressPanel(string button)
		{
			window.BeginInvoke((MethodInvoker)(() =>
				((Button)typeof(DSS.GUIControlLib.ControlPanel).GetField(button, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Work.PlayEvent.ControlPanel)).PerformClick()));
		}

		/// <summary>Whether the playback bar's time text lies whole within its window.</summary>
		public bool TimeShown()
		{
			return Ui(() =>
			{
				var time = (Label)typeof(DSS.GUIControlLib.ControlPanel).GetField("time", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Work.PlayEvent.ControlPanel);
				return time.Right <= time.FindForm().ClientSize.Width;
			});
		}

		/// <summary>Whether the playback bar shows INS on.</summary>
		public bool InsertShown()
		{
			return Ui(() => ((Button)typeof(DSS.GUIControlLib.ControlPanel).GetField("insertOverButton", BindingFlags.Instance | BindingFlags.NonPublic)
				.GetValue(Work.PlayEvent.ControlPanel)).BackColor == System.Drawing.SystemColors.Highlight);
		}

		public bool InstructionCommentPlay()
		{
			return Ui(() => Work.PlayEvent.Player.IsInstructionCommentPlay());
		}

		/// <summary>The listed length (ms) of the dictation.</summary>
		public int Length(string type, string file)
		{
			return Ui(() =>
			{
				Work.ViewEvent.Refresh();
				Select(type, file);
				return (int)Work.SelectedDictation.RecordingTime;
			});
		}

		/// <summary>Closes and lets go of the window's player, as closing the window does; the next command makes a new one.</summary>
		public void ClosePlayer()
		{
			Ui(() => typeof(DSS.GUIControlLib.PlayEventOperation).GetMethod("Close", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Work.PlayEvent, null));
		}

		/// <summary>Whether the listed dictation was created within a day and is a second long or more.</summary>
		public string DateAndLength(string type, string file)
		{
			return Ui(() =>
			{
				Work.ViewEvent.Refresh();
				Select(type, file);
				var d = Work.SelectedDictation;
				return d == null ? null : "recent=" + ((DateTime.Now - d.CreatedDate).Duration() < TimeSpan.FromDays(1)) + " long=" + (d.RecordingTime >= 1000);
			});
		}
	}

	/// <summary>The dictation module's end and next start, in a window of its own.</summary>
	public class DictationRestartTests : IClassFixture<DictationWindowFixture>
	{
		readonly DictationWindowFixture fixture;

		public DictationRestartTests(DictationWindowFixture fixture)
		{
			this.fixture = fixture;
		}

		/// <summary>The parts Split adds are in the folder cache saved at the end and listed at the next start (the cache was not saved: the folder showed empty until Refresh).</summary>
		[Fact]
		public void Split_PartsAreListedAtTheNextStart()
		{
			WindowRunner run = fixture.Run;
			string name = new DictationModuleTests(fixture).Record();
			string stem = Path.GetFileNameWithoutExtension(name);
			run.Select("FolderA", name);
			run.SplitAt(500);
			run.Click("splitMenuItem_Click");
			Assert.True(DictationModuleTests.Wait(() => run.Files("FolderA").Count(f => f.StartsWith(stem + "_")) == 2), string.Join(",", run.Files("FolderA")));
			run = fixture.Restart();
			Assert.Equal(2, run.Listed("FolderA").Count(f => f.StartsWith(stem + "_")));
		}

		/// <summary>An edited and saved dictation's instruction comment stays out of the list, then and at the next start (it was listed as a dictation of its own).</summary>
		[Fact]
		public void EditDictation_Saved_ItsInstructionCommentIsNotListed()
		{
			WindowRunner run = fixture.Run;
			string stem = "ICE" + Guid.NewGuid().ToString("N").Substring(0, 8);
			DSSSuite.Tests.Transfer.TransferRunner.WriteWave(run.FolderPath("FolderA"), stem + ".wav");
			DSSSuite.Tests.Transfer.TransferRunner.WriteWave(run.FolderPath("FolderA"), stem + "_i.wav");
			run.Select("FolderA", stem + ".wav");
			DictationModuleTests.EditInPlaybackControlWindow(run);
			DictationModuleTests.RecordOnPanel(run, "recButton", "stopButton", 1000);
			Assert.True(run.CloseForm("PlaybackControlWindow"));
			run.Click("refreshMenuItem_Click");
			Thread.Sleep(2000);
			Assert.DoesNotContain(stem + "_i.wav", run.Listed("FolderA"));
			run = fixture.Restart();
			Assert.DoesNotContain(stem + "_i.wav", run.Listed("FolderA"));
		}
	}

	public partial class WindowRunner
	{
		/// <summary>The files the list shows for the folder (or that column of their rows), as the window holds them (not read again).</summary>
		public string[] Listed(string type, DSS.GUIControlLib.DSSDataGridView.ColumnType column = DSS.GUIControlLib.DSSDataGridView.ColumnType.FileName)
		{
			// in one call on the window's thread: nothing queued runs between the choice and the reading
			return Ui(() => { SelectFolder(type); return Rows(column); });
		}

		/// <summary>The files the list shows for the recorder's folder (0: its first), as the window holds them.</summary>
		public string[] ListedOnRecorder(int folder)
		{
			return Ui(() => { Work.DeviceTreeObj.Tree.SelectedNode = Work.DeviceTreeObj.Tree.TopNode.Nodes[folder]; return Rows(); });
		}

		string[] Rows(DSS.GUIControlLib.DSSDataGridView.ColumnType column = DSS.GUIControlLib.DSSDataGridView.ColumnType.FileName)
		{
			return Ui(() => Work.GetCurrentContentListPaneView().Rows.Cast<DataGridViewRow>().Where(r => r.Tag is DSS.DictationLib.WorkItemProperties)
				.Select(r => (string)r.Cells[(int)column].Value).ToArray());
		}
	}
}

using System;
using Xunit;

namespace DSSSuite.Tests.DictationModule
{
	public class InstructionCommentRecordingTests : IClassFixture<DictationWindowFixture>
	{
		readonly DictationWindowFixture fixture;

		public InstructionCommentRecordingTests(DictationWindowFixture fixture)
		{
			this.fixture = fixture;
		}

		static bool Wait(Func<bool> done) { return DictationModuleTests.Wait(done); }

		/// <summary>
		/// A dictation without an instruction comment, opened for editing, switches to comment mode (IC) and records one; after the save
		/// and a restart the dictation plays at its length with the 2 s comment, which is not listed (IC did nothing: the mode asked for a comment).
		/// </summary>
		[Fact]
		public void EditDictation_WithoutAComment_RecordsOneInCommentMode()
		{
			WindowRunner run = fixture.Run;
			string stem = "NC" + Guid.NewGuid().ToString("N").Substring(0, 8);
			DSSSuite.Tests.Transfer.TransferRunner.WriteWave(run.FolderPath("FolderA"), stem + ".wav");
			run.Select("FolderA", stem + ".wav");
			DictationModuleTests.EditInPlaybackControlWindow(run);
			run.PressPanel("instructionCommentButton");
			Assert.True(Wait(() => run.InstructionCommentPlay()), "not switched to the comment");
			DictationModuleTests.RecordOnPanel(run, "recButton", "stopButton", 2000);
			Assert.True(run.CloseForm("PlaybackControlWindow"));
			run = fixture.Restart();
			Assert.DoesNotContain(stem + "_i.wav", run.Listed("FolderA"));
			run.Select("FolderA", stem + ".wav");
			run.Click("playStopMenuItem_Click");
			Assert.True(run.WaitFor("Play"), run.State());
			// the written dictation is half a second long
			Assert.Equal("500", run.Value("wkaDataField.PlayEvent.Player.DurationOfMain"));
			Assert.InRange(int.Parse(run.Value("wkaDataField.PlayEvent.Player.DurationOfInstructionComment")), 1500, 2999);
		}
	}
}

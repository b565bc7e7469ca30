using System.Linq;
using System.Threading;
using Xunit;

namespace DSSSuite.Tests.TranscriptionModule
{
	[Collection("TranscriptionWindow")]
	public class TranscriptionAudioCaptureTests
	{
		readonly TranscriptionRunner run;

		public TranscriptionAudioCaptureTests(TranscriptionWindowFixture fixture)
		{
			run = fixture.Run;
		}

		/// <summary>Start Audio Capture twice with the Dictation Tray chosen (the folder at start) saves into Folder A, as New Dictation would (the tray has no disk path: the second click ended the module).</summary>
		[Fact]
		public void StartAudioCapture_OnTheDictationTray_SavesIntoFolderA()
		{
			var before = run.Files();
			run.SelectDictationTray();
			run.Click("startAudioCapture_Click");
			Assert.True(run.WaitFor("Recording"), run.State());
			Thread.Sleep(1000);
			run.Click("startAudioCapture_Click");
			Assert.True(run.WaitFor("NotRecording"), run.State());
			Assert.NotEmpty(run.Files().Except(before));
			run.SelectFolderA();
		}
	}

	public partial class TranscriptionRunner
	{
		public void SelectDictationTray() { Ui(() => Work.DictationTreeObj.SelectFolder(DSS.FileOperationLib.FolderType.DictationTray)); }
	}
}

using System.IO;
using Xunit;

namespace DSSSuite.Tests.DictWnd
{
	/// <summary>The training window against the recorder stand-in's folder: what Refresh reads from the recorder.</summary>
	public class DictWndRecorderTests : IClassFixture<TrainingWindowFixture>
	{
		readonly TrainingWindowFixture fixture;

		public DictWndRecorderTests(TrainingWindowFixture fixture)
		{
			this.fixture = fixture;
		}

		/// <summary>A file put on the recorder while its folder is listed appears when Refresh is clicked.</summary>
		[Fact]
		public void Refresh_ListsAFileAddedOnTheRecorder()
		{
			fixture.Run.SelectOnRecorder(fixture.Recorder, "TRAIN01.wav");
			File.Copy(Path.Combine(fixture.Recorder, "DSS_FLDA", "TRAIN01.wav"), Path.Combine(fixture.Recorder, "DSS_FLDA", "TRAIN03.wav"));
			fixture.Run.Click("refreshMenuItem_Click");
			Assert.Equal("TRAIN01.wav,TRAIN02.wav,TRAIN03.wav", fixture.Run.ListedFiles());
		}
	}
}

using System.IO;
using Xunit;

namespace DSSSuite.Tests.DictWnd
{
	/// <summary>The training window against the recorder stand-in's folder: what Refresh reads from the recorder (in the window's own class: one window a runner).</summary>
	public partial class DictWndWindowTests
	{
		/// <summary>A file put on the recorder while its folder is listed appears when Refresh is clicked (and goes again when it is taken off).</summary>
		[Fact]
		public void Refresh_ListsAFileAddedOnTheRecorder()
		{
			string added = Path.Combine(fixture.Recorder, "DSS_FLDA", "TRAIN03.wav");
			run.SelectOnRecorder(fixture.Recorder, "TRAIN01.wav");
			File.Copy(Path.Combine(fixture.Recorder, "DSS_FLDA", "TRAIN01.wav"), added);
			try
			{
				run.Click("refreshMenuItem_Click");
				Assert.Equal("TRAIN01.wav,TRAIN02.wav,TRAIN03.wav", run.ListedFiles());
			}
			finally
			{
				File.Delete(added);
				run.Click("refreshMenuItem_Click");
			}
			Assert.Equal("TRAIN01.wav,TRAIN02.wav", run.ListedFiles());
		}
	}
}

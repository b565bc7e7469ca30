/*
 * Checks, in the shared transfer engine, that a wave file written into the watched folder A is
 * reported by the file library's ItemAdded event.
 */
using Xunit;

namespace DSSSuite.Tests.Transfer
{
	/// <summary>Folder watching over FileOperation, in the transfer engine's AppDomain.</summary>
	[Collection("Transfer")]
	public class TransferFileTests
	{
		readonly TransferRunner run;

		public TransferFileTests(TransferEngine engine)
		{
			run = engine.Run;
			// InitFiles answers SUCCESS at once when the file library already exists, so each test
			// class may call it.
			string init = run.InitFiles();
			Assert.Equal("SUCCESS", init);
		}

		[Fact]
		public void FileWrittenIntoAWatchedFolderRaisesItemAdded()
		{
			// WatchAdds waits up to 30 seconds (seconds times 1000 milliseconds) for ItemAdded to
			// name the new file.
			Assert.True(run.WatchAdds(30));
		}
	}
}

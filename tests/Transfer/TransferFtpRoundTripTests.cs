using System;
using System.IO;
using DSS.TransferOperationLib;
using Xunit;

namespace DSSSuite.Tests.Transfer
{
	/// <summary>A dictation sent from the FTP outbox to the FTP server and received back into the inbox through TransferOperation.</summary>
	[Collection("Transfer")]
	public class TransferFtpRoundTripTests
	{
		readonly TransferRunner run;

		public TransferFtpRoundTripTests(TransferEngine engine)
		{
			run = engine.Run;
			Assert.Equal("SUCCESS", run.InitFiles());
		}

		[Fact]
		public void DictationGoesOutByFtpAndComesBackIntoTheInboxWithItsHistoryEntry()
		{
			string directory = "/r" + Guid.NewGuid().ToString("N").Substring(0, 8);
			string serverFolder = "/tmp/dss-mail-ftp/ftp/tester" + directory;
			Directory.CreateDirectory(serverFolder);
			run.SetFtpProfile("tester-pw", directory);
			run.AcceptOnReceive("WAV");
			run.ReceiveBy(false, true);
			string name = "ftp" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".wav";
			Assert.NotEmpty(run.Reserve(name, false));

			Assert.DoesNotContain(run.Transfer(TransferMode.Send), e => e.Status == TransferStatusId.SEND_FAILED);
			// the shipped options send without the management file, so the dictation keeps its name on the server
			string onServer = Path.Combine(serverFolder, name);
			Assert.True(File.Exists(onServer));

			Assert.DoesNotContain(run.Transfer(TransferMode.Recv), e => e.Status == TransferStatusId.SEND_FAILED);
			string file = Assert.Single(run.FindReceived(name));
			Assert.Equal(new FileInfo(onServer).Length, new FileInfo(file).Length);
			// delete after receive is off: the file stays on the server and goes into the received-file history
			Assert.Contains(name, run.HistoryNames());
		}
	}
}

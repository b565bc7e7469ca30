using System;
using System.IO;
using System.Linq;
using DSS.TransferOperationLib;
using Xunit;

namespace DSSSuite.Tests.Transfer
{
	/// <summary>Sending from the outbox and receiving into the inbox through TransferOperation, and folder watching, over FileOperation.</summary>
	[Collection("Transfer")]
	public class TransferFileTests
	{
		readonly TransferRunner run;

		public TransferFileTests(TransferEngine engine)
		{
			run = engine.Run;
			string init = run.InitFiles();
			Assert.Equal("SUCCESS", init);
		}

		static string NewName(string prefix)
		{
			return prefix + Guid.NewGuid().ToString("N").Substring(0, 8) + ".wav";
		}

		[Fact]
		public void DictationGoesOutByMailAndComesBackIntoTheInbox()
		{
			run.AcceptOnReceive("WAV");
			string name = NewName("mail");
			Assert.NotEmpty(run.Reserve(name, true));

			StatusEvent[] sent = run.Transfer(TransferMode.Send);
			Assert.DoesNotContain(sent, e => e.Status == TransferStatusId.SEND_FAILED);
			Assert.Contains(sent, e => e.Status == TransferStatusId.SEND_FINISHED && e.IsMail && e.Progress == 100);

			StatusEvent[] received = run.Transfer(TransferMode.Recv);
			Assert.DoesNotContain(received, e => e.Status == TransferStatusId.SEND_FAILED);
			string file = Assert.Single(run.FindReceived(name));
			Assert.Equal(8044, new FileInfo(file).Length);
		}

		[Fact]
		public void DictationGoesOutByFtpAndComesBackAndAPlainServerFileGetsItsHistoryEntry()
		{
			string directory = "/r" + Guid.NewGuid().ToString("N").Substring(0, 8);
			string serverFolder = "/tmp/dss-mail-ftp/ftp/tester" + directory;
			Directory.CreateDirectory(serverFolder);
			run.SetFtpProfile("tester-pw", directory);
			run.AcceptOnReceive("WAV");
			string name = NewName("ftp");
			Assert.NotEmpty(run.Reserve(name, false));

			Assert.DoesNotContain(run.Transfer(TransferMode.Send), e => e.Status == TransferStatusId.SEND_FAILED);
			Assert.Single(Directory.GetFiles(serverFolder, "*_C_" + name));
			string plain = Path.GetFileName(TransferRunner.WriteWave(serverFolder, NewName("plain")));

			Assert.DoesNotContain(run.Transfer(TransferMode.Recv), e => e.Status == TransferStatusId.SEND_FAILED);
			Assert.Single(run.FindReceived(name));
			Assert.Single(run.FindReceived(plain));
			// delete after receive is off: the sent file is marked received on the server, the plain one goes into the history
			Assert.Single(Directory.GetFiles(serverFolder, "*_D_" + name));
			Assert.Contains(plain, run.HistoryNames());
		}

		[Fact]
		public void FileWrittenIntoAWatchedFolderRaisesItemAdded()
		{
			Assert.True(run.WatchAdds(30));
		}
	}
}

using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DSS.TransferOperationLib;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Security;
using Xunit;

namespace DSSSuite.Tests.Transfer
{
	/// <summary>A dictation sent from the outbox by e-mail and received back into the inbox through TransferOperation.</summary>
	[Collection("Transfer")]
	public class TransferMailRoundTripTests
	{
		readonly TransferRunner run;

		public TransferMailRoundTripTests(TransferEngine engine)
		{
			run = engine.Run;
			Assert.Equal("SUCCESS", run.InitFiles());
		}

		/// <summary>Mails left in the inbox of "other" (the mailbox no other test reads or empties).</summary>
		static int MailsOnServer()
		{
			using (var client = new ImapClient())
			{
				client.Connect("127.0.0.1", 10143, SecureSocketOptions.None);
				client.Authenticate("other", "other-pw");
				client.Inbox.Open(FolderAccess.ReadOnly);
				return client.Inbox.Count;
			}
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void DictationGoesOutBySmtpAndComesBackIntoTheInboxWithItsHistoryAndLeavesTheServer(bool imap)
		{
			run.SetMailProfile("other-pw", true, "other", imap);
			try
			{
				run.AcceptOnReceive("WAV");
				run.ReceiveBy(true, false);
				string name = "mail" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".wav";
				long size = new FileInfo(run.Reserve(name, true, "other@localhost").Single(f => f.EndsWith(name))).Length;

				StatusEvent[] sent = run.Transfer(TransferMode.Send);
				Assert.DoesNotContain(sent, e => e.Status == TransferStatusId.SEND_FAILED);
				Assert.Contains(sent, e => e.Status == TransferStatusId.SEND_FINISHED && e.IsMail && e.Progress == 100);
				Assert.NotEqual(0, MailsOnServer());

				StatusEvent[] received = run.Transfer(TransferMode.Recv);
				Assert.DoesNotContain(received, e => e.Status == TransferStatusId.SEND_FAILED);
				string file = Assert.Single(run.FindReceived(name));
				Assert.Equal(size, new FileInfo(file).Length);
				// its management file records the receipt (DictationWasReceived) and the mail it came with
				XElement item = XDocument.Load(file + ".xml").Root.Elements().First(e => e.Element("edit_history") != null);
				Assert.Contains(item.Element("edit_history").Elements(), op => (int)op.Element("process") == (int)DSS.EditJobHistory.JobKind.MailReceive);
				Assert.Contains("dictation " + name, item.Element("delivery_receive").ToString());
				// the profile keeps no mail on the server: the received mail is deleted there
				Assert.Equal(0, MailsOnServer());
			}
			finally
			{
				run.SetMailProfile("tester-pw", true);
			}
		}
	}
}

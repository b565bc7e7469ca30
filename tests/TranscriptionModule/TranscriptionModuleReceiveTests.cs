using System;
using System.IO;
using System.Linq;
using MailKit.Net.Smtp;
using MailKit.Security;
using MimeKit;
using Xunit;

namespace DSSSuite.Tests.TranscriptionModule
{
	/// <summary>
	/// Dictations that the dictation module sent (DictationModuleTransferTests: by e-mail to the account "other", by FTP
	/// into the profile's dictation folder) come in at the transcription module by its own Tools > Receive, with the
	/// profiles entered through Options.
	/// </summary>
	[Collection("TranscriptionWindow")]
	public class TranscriptionModuleReceiveTests
	{
		readonly TranscriptionRunner run;

		public TranscriptionModuleReceiveTests(TranscriptionWindowFixture fixture)
		{
			DSSSuite.Tests.Mail.MailServers.EnsureUp();
			run = fixture.Run;
		}

		static string NewName(string prefix)
		{
			return prefix + Guid.NewGuid().ToString("N").Substring(0, 8) + ".wav";
		}

		/// <summary>The account's profile (POP3 or IMAP) made the default one in Options; Receive takes the mailed dictation into the Inbox.</summary>
		[Theory]
		[InlineData(1, 10110)]
		[InlineData(2, 10143)]
		public void ReceiveByMail_TakesTheDictationIntoTheInbox(int protocol, int port)
		{
			string p = "CfgMfEmailProfile#" + run.MailProfileIndex("other"), d = "CfgMfEmailProfileDetail#" + run.MailProfileIndex("other");
			run.Click("optionsMenuItem_Click");
			Assert.Equal("OK", run.EditOptions(new[] {
				p + ".strProfileName=other", p + ".uiProtocol=" + protocol, p + ".uiProfileDefault=1", p + ".strAddress=other@localhost",
				p + ".strServerInformationIncomming=127.0.0.1", p + ".strAccountName=other", p + ".strPassword=other-pw", p + ".strLastDateTime=",
				d + ".uiPortSettingPOPPort=" + port }));
			string name = NewName("tmmail");
			MailToOther(name);
			run.ClickSend("receiveStripMenuItem");
			Assert.True(DSSSuite.Tests.DictationModule.DictationModuleTests.Wait(() => run.InboxFiles().Contains(name)), name + " not received; " + run.Status());
		}

		/// <summary>An FTP profile entered in Options; Receive takes the dictation in its dictation folder on the server into the Inbox.</summary>
		[Fact]
		public void ReceiveByFtp_TakesTheDictationIntoTheInbox()
		{
			string directory = "/tm" + Guid.NewGuid().ToString("N").Substring(0, 8);
			Directory.CreateDirectory("/tmp/dss-mail-ftp/ftp/tester" + directory);
			run.Click("optionsMenuItem_Click");
			Assert.Equal("OK", run.EditOptions(new[] {
				"CfgMfFTPProfile#-1.strProfileName=ftp", "CfgMfFTPProfile#-1.strServerInformationAddress=127.0.0.1",
				"CfgMfFTPProfile#-1.uiServerInformationPort=10021", "CfgMfFTPProfile#-1.strLoginID=tester", "CfgMfFTPProfile#-1.strPassword=tester-pw",
				"CfgMfFTPProfile#-1.strDirectryForDictation=" + directory, "CfgMfFTPProfile#-1.uiDetailPassiveMode=1" }));
			string name = NewName("tmftp");
			DSSSuite.Tests.Transfer.TransferRunner.WriteWave("/tmp/dss-mail-ftp/ftp/tester" + directory, name);
			run.ClickSend("receiveStripMenuItem");
			Assert.True(DSSSuite.Tests.DictationModule.DictationModuleTests.Wait(() => run.InboxFiles().Contains(name)), name + " not received; " + run.Status());
		}

		/// <summary>A wave dictation mailed to the account "other".</summary>
		static void MailToOther(string name)
		{
			string folder = Path.Combine(Path.GetTempPath(), "dss-tmr-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			MailTo("other", DSSSuite.Tests.Transfer.TransferRunner.WriteWave(folder, name));
			Directory.Delete(folder, true);
		}

		/// <summary>The mail the dictation module's Send makes of a file (subject, text, the file attached), to the account.</summary>
		internal static void MailTo(string account, string file)
		{
			string name = Path.GetFileName(file);
			var body = new BodyBuilder { TextBody = "(See attached file: " + name + ")" };
			body.Attachments.Add(file);
			var message = new MimeMessage { Subject = name, Body = body.ToMessageBody() };
			message.From.Add(MailboxAddress.Parse("tester@localhost"));
			message.To.Add(MailboxAddress.Parse(account + "@localhost"));
			using (var client = new SmtpClient())
			{
				client.Connect("127.0.0.1", 10025, SecureSocketOptions.None);
				client.Authenticate("tester", "tester-pw");
				client.Send(message);
				client.Disconnect(true);
			}
		}
	}

	/// <summary>The runner's mail profiles and Inbox.</summary>
	public partial class TranscriptionRunner
	{
		/// <summary>The place of the named mail profile among the Options dialog's profile tabs; -1 (the new profile) when there is none.</summary>
		public int MailProfileIndex(string name)
		{
			return Ui(() =>
			{
				System.Collections.ArrayList list;
				DSS.GUIControlLib.UtilDataManager.GetInstance().OptionManager.GetCfgMfEmailProfileList(out list);
				return (list ?? new System.Collections.ArrayList()).Cast<OptionManagement.CfgMfEmailProfile>().ToList().FindIndex(p => p.strProfileName == name);
			});
		}

		public string[] InboxFiles() { return FilesIn(PathOf(DSS.FileOperationLib.FolderType.DictationInbox)); }
	}
}

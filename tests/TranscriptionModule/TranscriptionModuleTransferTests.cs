using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace DSSSuite.Tests.TranscriptionModule
{
	[Collection("TranscriptionWindow")]
	public class TranscriptionModuleTransferTests
	{
		readonly TranscriptionRunner run;
		readonly string root;

		public TranscriptionModuleTransferTests(TranscriptionWindowFixture fixture)
		{
			DSSSuite.Tests.Mail.MailServers.EnsureUp();
			run = fixture.Run;
			root = fixture.Root;
		}

		/// <summary>
		/// Options sets the Author profile's servers (its SMTP port through the profile's detail) and the Word template;
		/// Tools > Submit by E-mail > Author, the addressee entered, then Send: the mail reaches the SMTP server.
		/// </summary>
		[Fact]
		public void OptionsThenSubmitByEmailToTheAuthorAndSend_ReachesTheSmtpServer()
		{
			string template = Path.Combine(root, "Memo.dotx");
			File.WriteAllText(template, "memo");
			run.Click("optionsMenuItem_Click");
			Assert.Equal("OK", run.EditOptions(new[] {
				"CfgMfEmailProfile#0.uiProtocol=1", "CfgMfEmailProfile#0.strAddress=tester@localhost",
				"CfgMfEmailProfile#0.strServerInformationIncomming=127.0.0.1", "CfgMfEmailProfile#0.strServerInformationOutgoing=127.0.0.1",
				"CfgMfEmailProfile#0.strAccountName=tester", "CfgMfEmailProfile#0.strPassword=tester-pw", "CfgMfEmailProfile#0.strLastDateTime=",
				"CfgMfEmailProfileDetail#0.uiPortSettingSMTPPort=10025", "CfgMfEmailProfileDetail#0.uiOutgoingServerAuthentication=1",
				"CfgWfTransctiption#0.strOpenWordProcessorDefaultTemplate=" + template }));
			Assert.Equal("10025 " + template, run.SavedOptions());

			string name = run.Arrive();
			Assert.True(run.Select(name), name + " not listed");
			Assert.Equal("Author", run.SubmitWithFirstProfile("other@localhost"));
			Assert.True(DSSSuite.Tests.DictationModule.DictationModuleTests.Wait(() => run.OutboxFiles().Contains(name)), string.Join(",", run.OutboxFiles()));
			run.ClickSend();
			Assert.True(DSSSuite.Tests.DictationModule.DictationModuleTests.Wait(() => Delivered(name)), "no mail for " + name + " at the SMTP server; " + run.Status());
		}

		/// <summary>Whether the loopback SMTP server delivered a mail naming the file (its subject) into the mailbox "other".</summary>
		internal static bool Delivered(string name)
		{
			return new[] { "new", "cur" }.Select(d => Path.Combine("/tmp/dss-mail-ftp/mail/other", d)).Where(Directory.Exists)
				.SelectMany(Directory.GetFiles).Any(f => { try { return File.ReadAllText(f).Contains(name); } catch (IOException) { return false; } });
		}
	}

	/// <summary>The runner's saved options and Tools > Send.</summary>
	public partial class TranscriptionRunner
	{
		Form Window { get { return window; } }

		public string EditOptions(string[] edits)
		{
			return DSSSuite.Tests.DictationModule.TransferWindowRunner.EditOptionsOf(Window, edits);
		}

		/// <summary>The Author profile's SMTP port and the default Word template, as the option store now holds them.</summary>
		public string SavedOptions()
		{
			return (string)Window.Invoke(new Func<string>(() =>
			{
				OptionManagement.OptionManager options = DSS.GUIControlLib.UtilDataManager.GetInstance().OptionManager;
				OptionManagement.CfgMfEmailProfile profile;
				options.GetCfgMfEmailProfile(options.GetCfgMfEmailProfileNameToId("Author"), out profile);
				OptionManagement.CfgWfTransctiption transcription;
				options.GetCfgWfTransctiption(out transcription);
				return profile.clsDetail.uiPortSettingSMTPPort + " " + transcription.strOpenWordProcessorDefaultTemplate;
			}));
		}

		/// <summary>Tools > Send/Receive > Send (or the given item of that menu).</summary>
		public void ClickSend(string menuItem = "sendMenuItem")
		{
			Window.BeginInvoke((MethodInvoker)(() =>
			{
				object item = Window.GetType().GetField(menuItem, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Window);
				Window.GetType().GetMethod("sendAndReceiveCheck_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Window, new[] { item, EventArgs.Empty });
			}));
		}

		/// <summary>The transfer status the status bar shows.</summary>
		public string Status()
		{
			return (string)Window.Invoke(new Func<string>(() => ((ToolStripItem)typeof(DSS.GUIControlLib.DSSStatusStrip).GetField("transferLabel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(
				((DSS.GUIControlLib.WorkArea)Window.GetType().GetField("wkaDataField", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Window)).StatusStripBar)).Text));
		}
	}
}

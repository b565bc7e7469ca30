using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace DSSSuite.Tests.DictationModule
{
	/// <summary>The dictation module's window (as in DictationWindowFixture) in an AppDomain of its own, with a folder of its own on the loopback FTP server.</summary>
	public abstract class TransferFixtureBase : IDisposable
	{
		public readonly string Root;
		public readonly string FtpDirectory;
		readonly AppDomain domain;
		public readonly TransferWindowRunner Run;

		/// <param name="automatic">whether the window starts with the settings for automatic receive and submission (SeedAutoTransfer)</param>
		protected TransferFixtureBase(string name, string domainName, bool automatic)
		{
			Root = Path.Combine(Path.GetTempPath(), "dss-" + name + "-" + Guid.NewGuid().ToString("N"));
			FtpDirectory = "/" + name + Guid.NewGuid().ToString("N").Substring(0, 8);
			DSSSuite.Tests.Mail.MailServers.EnsureUp();
			Directory.CreateDirectory("/tmp/dss-mail-ftp/ftp/tester" + FtpDirectory);
			Directory.CreateDirectory(Path.Combine(Root, "config"));
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
			domain = AppDomain.CreateDomain(domainName, null, AppDomain.CurrentDomain.SetupInformation);
			Run = (TransferWindowRunner)domain.CreateInstanceAndUnwrap(typeof(TransferWindowRunner).Assembly.FullName, typeof(TransferWindowRunner).FullName);
			if (automatic) Run.SeedAutoTransfer(AppDomain.CurrentDomain.BaseDirectory, FtpDirectory);
			Run.Start(AppDomain.CurrentDomain.BaseDirectory, Root);
		}

		public void Dispose()
		{
			try { Run.Stop(); } catch (Exception) { }
			AppDomain.Unload(domain);
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", null);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
			try { Directory.Delete(Root, true); } catch (IOException) { }
		}
	}

	/// <summary>The window whose mail and FTP profiles for the loopback servers (tests/servers) are entered through Tools > Options, as a new user does.</summary>
	public sealed class TransferWindowFixture : TransferFixtureBase
	{
		public TransferWindowFixture() : base("dmt", "DictationModuleTransfer", false)
		{
			// Tools > Options: a POP3 profile (the default) and the FTP profile, then an IMAP profile, for the account "other"
			Run.Click("optionsMenuItem_Click");
			Assert.Equal("OK", Run.EditOptions(
				"CfgMfEmailProfile#-1.strProfileName=pop", "CfgMfEmailProfile#-1.uiProtocol=1", "CfgMfEmailProfile#-1.uiProfileDefault=1",
				"CfgMfEmailProfile#-1.strAddress=other@localhost", "CfgMfEmailProfile#-1.strServerInformationIncomming=127.0.0.1",
				"CfgMfEmailProfile#-1.strServerInformationOutgoing=127.0.0.1", "CfgMfEmailProfile#-1.strAccountName=other",
				"CfgMfEmailProfile#-1.strPassword=other-pw", "CfgMfEmailProfile#-1.strLastDateTime=",
				"CfgMfEmailProfileDetail#-1.uiPortSettingSMTPPort=10025", "CfgMfEmailProfileDetail#-1.uiPortSettingPOPPort=10110",
				"CfgMfEmailProfileDetail#-1.uiOutgoingServerAuthentication=1",
				"CfgMfFTPProfile#-1.strProfileName=ftp", "CfgMfFTPProfile#-1.strServerInformationAddress=127.0.0.1",
				"CfgMfFTPProfile#-1.uiServerInformationPort=10021", "CfgMfFTPProfile#-1.strLoginID=tester",
				"CfgMfFTPProfile#-1.strPassword=tester-pw", "CfgMfFTPProfile#-1.strDirectryForDictation=" + FtpDirectory,
				"CfgMfFTPProfile#-1.strDirectryForDocument=" + FtpDirectory, "CfgMfFTPProfile#-1.uiDetailPassiveMode=1"));
			Run.Click("optionsMenuItem_Click");
			Assert.Equal("OK", Run.EditOptions(
				"CfgMfEmailProfile#-1.strProfileName=imap", "CfgMfEmailProfile#-1.uiProtocol=2",
				"CfgMfEmailProfile#-1.strAddress=other@localhost", "CfgMfEmailProfile#-1.strServerInformationIncomming=127.0.0.1",
				"CfgMfEmailProfile#-1.strServerInformationOutgoing=127.0.0.1", "CfgMfEmailProfile#-1.strAccountName=other",
				"CfgMfEmailProfile#-1.strPassword=other-pw", "CfgMfEmailProfile#-1.strLastDateTime=",
				"CfgMfEmailProfileDetail#-1.uiPortSettingSMTPPort=10025", "CfgMfEmailProfileDetail#-1.uiPortSettingPOPPort=10143",
				"CfgMfEmailProfileDetail#-1.uiOutgoingServerAuthentication=1"));
		}
	}

	/// <summary>Sending and receiving from the dictation module's own menus and dialogs.</summary>
	public class DictationModuleTransferTests : IClassFixture<TransferWindowFixture>
	{
		readonly TransferWindowRunner run;
		readonly string ftpDirectory;

		public DictationModuleTransferTests(TransferWindowFixture fixture)
		{
			run = fixture.Run;
			ftpDirectory = fixture.FtpDirectory;
		}

		string Dictation(string prefix)
		{
			return Dictation(run, prefix);
		}

		string Transfer(string item)
		{
			return Transfer(run, item);
		}

		/// <summary>A wave dictation in folder A, selected in the list.</summary>
		internal static string Dictation(TransferWindowRunner run, string prefix)
		{
			string name = prefix + Guid.NewGuid().ToString("N").Substring(0, 8) + ".wav";
			DSSSuite.Tests.Transfer.TransferRunner.WriteWave(run.FolderPath("FolderA"), name);
			run.Select("FolderA", name);
			return name;
		}

		/// <summary>Tools > Send (or Receive); waits until the engine has ended and its status in the status bar tells the end.</summary>
		internal static string Transfer(TransferWindowRunner run, string item)
		{
			run.ClearTransferStatus();
			run.Click("sendAndReceiveCheck_Click", item);
			string busy = run.Text(3073), connecting = run.Text(1334);
			Assert.True(DictationModuleTests.Wait(() =>
			{
				string shown = run.TransferStatus();
				return shown != "" && shown != connecting && !shown.StartsWith(busy) && !run.Transferring();
			}), "the transfer did not end: " + run.TransferStatus());
			return run.TransferStatus();
		}

		/// <summary>The mail profile's detail (its ports) entered through Options is saved with the profile.</summary>
		[Fact]
		public void Options_SavesTheMailProfileWithItsDetailAndTheFtpProfile()
		{
			Assert.Equal("pop 1 10025 10110", run.MailProfile("pop"));
			Assert.Equal("imap 2 10025 10143", run.MailProfile("imap"));
			Assert.Equal("ftp tester 10021", run.FtpProfile("ftp"));
		}

		/// <summary>
		/// Submit by E-mail > profile, the addressee entered, Send: the dictation leaves the outbox and its mail reaches the
		/// account "other" (whose transcription module takes it in: TranscriptionModuleReceiveTests).
		/// </summary>
		[Fact]
		public void SubmitByEmail_Send_BringsTheDictationToTheOtherAccount()
		{
			string name = Dictation("dmmail");
			run.ClickProfile("pop");
			Assert.Equal("OK", run.AnswerDialog("other@localhost"));
			Assert.True(DictationModuleTests.Wait(() => run.Files("DictationEmail").Contains(name)), string.Join(",", run.Files("DictationEmail")));
			Assert.Equal(run.Text(1158), Transfer("sendMenuItem"));
			Assert.DoesNotContain(name, run.Files("DictationEmail"));
			Assert.True(DictationModuleTests.Wait(() => DSSSuite.Tests.TranscriptionModule.TranscriptionModuleTransferTests.Delivered(name)), "no mail for " + name);
		}

		/// <summary>Submit by FTP > profile, Send: the dictation leaves the outbox and reaches the profile's dictation folder on the server.</summary>
		[Fact]
		public void SubmitByFtp_Send_PutsTheDictationIntoTheServersFolder()
		{
			string name = Dictation("dmftp");
			run.Click("submitForFTPMenuItem_Click");
			Assert.Equal("OK", run.AnswerDialog("ftp"));
			Assert.True(DictationModuleTests.Wait(() => run.Files("DictationFTP").Contains(name)), string.Join(",", run.Files("DictationFTP")));
			Assert.Equal(run.Text(1158), Transfer("sendMenuItem"));
			Assert.DoesNotContain(name, run.Files("DictationFTP"));
			Assert.True(File.Exists("/tmp/dss-mail-ftp/ftp/tester" + ftpDirectory + "/" + name));
		}

		/// <summary>A refused login shows the engine's failure text in the status bar.</summary>
		[Fact]
		public void WrongPassword_ShowsTheFailureInTheStatusBar()
		{
			run.SetDefaultMailProfile("pop", "wrong-pw");
			try
			{
				Assert.Contains("pop Send/Receive error: failed in manual receive mode. (E3003040)", Transfer("receiveStripMenuItem"));
			}
			finally
			{
				run.SetDefaultMailProfile("pop", "other-pw");
			}
			// a refused FTP login: its failure stays after the mail stage of the send
			Dictation("dmftpfail");
			run.Click("submitForFTPMenuItem_Click");
			Assert.Equal("OK", run.AnswerDialog("ftp"));
			Dictation("dmftpfailmail");
			run.ClickProfile("pop");
			Assert.Equal("OK", run.AnswerDialog("other@localhost"));
			run.Click("optionsMenuItem_Click");
			Assert.Equal("OK", run.EditOptions("CfgMfFTPProfile#0.strPassword=wrong-pw"));
			try
			{
				Assert.Contains("ftp Send/Receive error: failed in manual send mode. (E2000020)", Transfer("sendMenuItem"));
			}
			finally
			{
				run.Click("optionsMenuItem_Click");
				Assert.Equal("OK", run.EditOptions("CfgMfFTPProfile#0.strPassword=tester-pw"));
			}
		}
	}

	public partial class WindowRunner
	{
		/// <summary>
		/// In the open settings dialog, sets each "Type#i.setting=value" (the i-th tab of that settings type, counted from
		/// the end when negative) from its text as the grid does, and presses OK.
		/// </summary>
		public string EditOptions(params string[] edits)
		{
			return TransferWindowRunner.EditOptionsOf(window, edits);
		}
	}

	/// <summary>The window runner with the Options dialog's tabs and the mail options read back.</summary>
	public class TransferWindowRunner : WindowRunner
	{
		Form Window { get { return (Form)typeof(WindowRunner).GetField("window", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this); } }

		T Ui<T>(Func<T> f) { return (T)Window.Invoke(f); }

		static OptionManagement.OptionManager Options { get { return DSS.GUIControlLib.UtilDataManager.GetInstance().OptionManager; } }

		/// <summary>
		/// EditOptions on the settings dialog over the given window (the transcription module's tests use it too); again
		/// while the dialog stays open (an OK pressed before its modal loop runs is lost).
		/// </summary>
		public static string EditOptionsOf(Form window, string[] edits)
		{
			var watch = Stopwatch.StartNew();
			Form dialog = null;
			string answer = null;
			while (watch.ElapsedMilliseconds < 15000)
			{
				answer = (string)window.Invoke(new Func<string>(() =>
				{
					Form open = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != window && f.Modal);
					// the dialog answered last time may close only now
					if (open == null) return answer;
					dialog = open;
					var grids = dialog.Controls.OfType<TabControl>().Single().TabPages.Cast<TabPage>().Select(p => p.Controls.OfType<PropertyGrid>().Single().SelectedObject).ToList();
					foreach (string edit in edits)
					{
						string type = edit.Substring(0, edit.IndexOf('#'));
						string rest = edit.Substring(edit.IndexOf('#') + 1);
						int index = int.Parse(rest.Substring(0, rest.IndexOf('.')));
						string name = rest.Substring(rest.IndexOf('.') + 1, rest.IndexOf('=') - rest.IndexOf('.') - 1);
						var ofType = grids.Where(g => g.GetType().Name == type).ToList();
						object target = ofType[index < 0 ? ofType.Count + index : index];
						PropertyDescriptor setting = TypeDescriptor.GetProperties(target)[name];
						setting.SetValue(target, setting.Converter.ConvertFromString(rest.Substring(rest.IndexOf('=') + 1)));
					}
					((Button)dialog.AcceptButton).PerformClick();
					return "OK";
				}));
				Thread.Sleep(200);
				if (answer != null && (bool)window.Invoke(new Func<bool>(() => dialog.IsDisposed || !dialog.Visible))) return answer;
			}
			return "no dialog";
		}

		OptionManagement.CfgMfEmailProfile Mail(string name)
		{
			System.Collections.ArrayList list;
			Options.GetCfgMfEmailProfileList(out list);
			var found = list.Cast<OptionManagement.CfgMfEmailProfile>().FirstOrDefault(p => p.strProfileName == name);
			if (found == null) throw new InvalidOperationException(string.Join(",", list.Cast<OptionManagement.CfgMfEmailProfile>().Select(p => p.uiProfileId + ":" + p.strProfileName)));
			return found;
		}

		public string MailProfile(string name)
		{
			return Ui(() =>
			{
				var p = Mail(name);
				return p.strProfileName + " " + p.uiProtocol + " " + p.clsDetail.uiPortSettingSMTPPort + " " + p.clsDetail.uiPortSettingPOPPort;
			});
		}

		public string FtpProfile(string name)
		{
			return Ui(() =>
			{
				System.Collections.ArrayList list;
				Options.GetCfgMfFTPProfileList(out list);
				var p = list.Cast<OptionManagement.CfgMfFTPProfile>().First(f => f.strProfileName == name);
				return p.strProfileName + " " + p.strLoginID + " " + p.uiServerInformationPort;
			});
		}

		/// <summary>
		/// Before the window starts: the default mail profile of the account "other", an FTP profile and automatic receive every
		/// minute (written through the module's option holder).
		/// </summary>
		public void SeedAutoTransfer(string outDir, string ftpDirectory)
		{
			const string pro = @"SOFTWARE\Minoza\DSSPlayerPro\";
			Microsoft.Win32.Registry.LocalMachine.CreateSubKey(pro + "Install").SetValue("InstallMode", 0);
			Microsoft.Win32.Registry.LocalMachine.CreateSubKey(pro + "Install").SetValue("ConfigManagementMode", 0);
			Microsoft.Win32.Registry.LocalMachine.CreateSubKey(pro + @"Dictation Module\Install").SetValue("Path", outDir.TrimEnd('/'));
			Microsoft.Win32.Registry.LocalMachine.CreateSubKey(pro + @"Dictation Module\Install").SetValue("Version", "1.0.0");
			Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion").SetValue("MediaPathUnexpanded", "/usr/share/sounds");
			OptionManagement.OptionManager options = DSS.GUIControlLib.UtilDataManager.CreateInstance(OptionManagement.ModuleType.DictationModule, true).OptionManager;
			OptionManagement.CfgMfEmailProfile mail;
			options.CreateCfgMfEmailProfile(out mail);
			mail.strProfileName = "pop";
			mail.uiProfileDefault = 1;
			mail.uiProtocol = 1;
			mail.strAddress = "other@localhost";
			mail.strServerInformationIncomming = mail.strServerInformationOutgoing = "127.0.0.1";
			mail.strAccountName = "other";
			mail.strPassword = "other-pw";
			OptionManagement.CfgMfEmailProfileDetail detail = mail.clsDetail;
			detail.uiPortSettingSMTPPort = 10025;
			detail.uiPortSettingPOPPort = 10110;
			mail.clsDetail = detail;
			options.AddCfgMfEmailProfile(mail);
			OptionManagement.CfgMfFTPProfile ftp;
			options.CreateCfgMfFTPProfile(out ftp);
			ftp.strProfileName = "ftp";
			ftp.strServerInformationAddress = "127.0.0.1";
			ftp.uiServerInformationPort = 10021;
			ftp.strLoginID = "tester";
			ftp.strPassword = "tester-pw";
			ftp.strDirectryForDictation = ftp.strDirectryForDocument = ftpDirectory;
			ftp.uiDetailPassiveMode = 1;
			options.AddCfgMfFTPProfile(ftp);
			OptionManagement.CfgMfSendReceive sendReceive;
			options.GetCfgMfSendReceive(out sendReceive);
			sendReceive.uiReceiveIntervalAutomaticallyReceive = 1;
			sendReceive.uiReceiveIntervalInterval = 1;
			options.SetCfgMfSendReceive(sendReceive);
		}

		/// <summary>The interval (minutes) of the transfer engine's receive thread, 0 without one.</summary>
		public uint ReceiveInterval()
		{
			var exec = DSS.TransferOperationLib.TransferOperationExec.myInstance;
			return exec == null || exec.ReceiveThread == null ? 0 : exec.ReceiveThread.ReceivingIntervalTime;
		}

		/// <summary>Makes the profile the only default one, with the given password (what the receive reads).</summary>
		public void SetDefaultMailProfile(string name, string password = "other-pw")
		{
			Ui(() =>
			{
				System.Collections.ArrayList list;
				Options.GetCfgMfEmailProfileList(out list);
				foreach (OptionManagement.CfgMfEmailProfile p in list)
				{
					p.uiProfileDefault = p.strProfileName == name ? 1u : 0u;
					if (p.strProfileName == name) p.strPassword = password;
					Options.SetCfgMfEmailProfile(p);
				}
				return 0;
			});
		}

		/// <summary>The glossary text as the window shows it.</summary>
		public string Text(int id)
		{
			return DSS.GUIResourceLib.Glossary.GetString(id);
		}

		public void ClearTransferStatus()
		{
			Ui(() => { Work.StatusStripBar.SetTransferStatus(""); return 0; });
		}

		DSS.GUIControlLib.WorkArea Work { get { return (DSS.GUIControlLib.WorkArea)Window.GetType().GetField("wkaDataField", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Window); } }

		/// <summary>Whether the transfer engine is sending or receiving.</summary>
		public bool Transferring()
		{
			var exec = DSS.TransferOperationLib.TransferOperationExec.myInstance;
			return exec != null && (exec.IsSendStatus || exec.IsReceiveStatus);
		}

		public string TransferStatus()
		{
			return Value("wkaDataField.StatusStripBar.transferLabel.Text");
		}
	}

	/// <summary>
	/// The dictation module's window started with the settings a user left: automatic receive every minute from the
	/// default mail profile, and an FTP profile.
	/// </summary>
	public sealed class AutoTransferWindowFixture : TransferFixtureBase
	{
		public AutoTransferWindowFixture() : base("dma", "DictationModuleAutoTransfer", true) { }
	}

	/// <summary>The transfer engine works from the window's start: automatic receive and automatic submission.</summary>
	public class DictationModuleAutoTransferTests : IClassFixture<AutoTransferWindowFixture>
	{
		readonly TransferWindowRunner run;
		readonly string ftpDirectory;

		public DictationModuleAutoTransferTests(AutoTransferWindowFixture fixture)
		{
			run = fixture.Run;
			ftpDirectory = fixture.FtpDirectory;
		}

		/// <summary>The receive thread runs on the set interval from the start, and its first receive shows its status.</summary>
		[Fact]
		public void AutomaticReceive_RunsOnItsIntervalFromTheStart()
		{
			Assert.Equal(1u, run.ReceiveInterval());
			Assert.True(DictationModuleTests.Wait(() => run.TransferStatus() == run.Text(1158)), "no receive ran: " + run.TransferStatus());
		}

		/// <summary>
		/// Tools > Options: folder B submits by FTP with the profile "ftp", folder C by e-mail with "pop" to tester, and the
		/// send function sends at once. A copy into each, with no Send clicked, reaches the FTP server and tester's mailbox.
		/// </summary>
		[Fact]
		public void CopyIntoFoldersSetToSubmit_SendsAtOnceWithTheFoldersProfiles()
		{
			run.Click("optionsMenuItem_Click");
			Assert.Equal("OK", run.EditOptions("FolderAutoSubmit#1.uiAutoSubmit=1", "FolderAutoSubmit#1.strProfileName=ftp",
				"FolderAutoSubmit#2.uiAutoSubmit=2", "FolderAutoSubmit#2.strProfileName=pop", "FolderAutoSubmit#2.strMailTo=tester@localhost",
				"CfgMfSendReceive#0.uiSendIntervalAutomaticallySend=1", "CfgMfSendReceive#0.uiSendIntervalSendFunction=1"));
			string name = DictationModuleTransferTests.Dictation(run, "dmauto");
			run.ChooseFolder("FolderB");
			run.Click("copyToFolderMenuItem_Click");
			Assert.True(DictationModuleTests.Wait(() => File.Exists("/tmp/dss-mail-ftp/ftp/tester" + ftpDirectory + "/" + name)), run.TransferStatus());
			string mailed = DictationModuleTransferTests.Dictation(run, "dmautomail");
			run.ChooseFolder("FolderC");
			run.Click("copyToFolderMenuItem_Click");
			Assert.True(DictationModuleTests.Wait(() => new[] { "new", "cur" }.Select(d => "/tmp/dss-mail-ftp/mail/tester/" + d).Where(Directory.Exists)
				.SelectMany(Directory.GetFiles).Any(f => File.ReadAllText(f).Contains(mailed))), run.TransferStatus());
		}
	}
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DSS.DictationLib;
using DSS.FileOperationLib;
using DSS.FolderLib;
using DSS.TransferOperationLib;
using Microsoft.Win32;
using OptionManagement;
using Xunit;
using FolderType = DSS.FileOperationLib.FolderType;

namespace DSSSuite.Tests.Transfer
{
	// inside the namespace, so that it wins over the test namespace DSSSuite.Tests.FileOperation
	using FileOperation = DSS.FileOperationLib.FileOperation;

	/// <summary>
	/// The transfer engine in an AppDomain of its own (the engine, the file library and the options keep static state),
	/// against a machine registry (MONO_REGISTRY_PATH) and a profile folder (XDG_CONFIG_HOME) of its own,
	/// with its settings pointing at the loopback servers of tests/servers/start-mail-ftp.sh.
	/// </summary>
	public class TransferEngine : IDisposable
	{
		readonly string root = Path.Combine(Path.GetTempPath(), "dss-transfer-" + Guid.NewGuid().ToString("N"));
		readonly string oldConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
		readonly AppDomain domain;
		public readonly TransferRunner Run;

		public TransferEngine()
		{
			DSSSuite.Tests.Mail.MailServers.EnsureUp();
			Directory.CreateDirectory(Path.Combine(root, "config"));
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(root, "registry"));
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(root, "config"));
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(root, "data"));
			domain = AppDomain.CreateDomain("Transfer", null, AppDomain.CurrentDomain.SetupInformation);
			Run = (TransferRunner)domain.CreateInstanceAndUnwrap(typeof(TransferRunner).Assembly.FullName, typeof(TransferRunner).FullName);
			Assert.Equal("Success", Run.Start(AppDomain.CurrentDomain.BaseDirectory, root));
		}

		public void Dispose()
		{
			Run.Stop();
			AppDomain.Unload(domain);
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", null);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfigHome);
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
			Thread.Sleep(1000);
			try { Directory.Delete(root, true); } catch (IOException) { }
		}
	}

	[CollectionDefinition("Transfer")]
	public class TransferCollection : ICollectionFixture<TransferEngine>
	{
	}

	/// <summary>One status event of the engine, as the GUI receives it.</summary>
	[Serializable]
	public class StatusEvent
	{
		public TransferStatusId Status;
		public bool IsMail, IsAllSuccess;
		public TransferMode Mode;
		public uint Code;
		public int Progress;
		public string Message;
	}

	/// <summary>Runs inside the engine's AppDomain: options, one TransferOperation made on a thread that pumps messages
	/// (status events reach the GUI through Control.Invoke), and the file library on the same thread.</summary>
	public class TransferRunner : MarshalByRefObject
	{
		public const string MailProfile = "TransferTest";
		public const string FtpProfile = "TransferTestFtp";
		const string Pro = @"SOFTWARE\Minoza\DSSPlayerPro\";

		OptionManager options;
		TransferOperation operation;
		TransferOperationExec exec;
		FileOperation files;
		Control ui;
		Thread uiThread;
		readonly List<StatusEvent> events = new List<StatusEvent>();

		public override object InitializeLifetimeService()
		{
			return null;
		}

		public string Start(string outDir, string root)
		{
			Set(Pro + "Install", "InstallMode", 0);
			Set(Pro + "Install", "ConfigManagementMode", 0);
			Set(Pro + @"Dictation Module\Install", "Path", outDir.TrimEnd('/'));
			Set(Pro + @"Dictation Module\Install", "Version", "1.0.0");
			Set(@"SOFTWARE\Microsoft\Windows\CurrentVersion", "MediaPathUnexpanded", "/usr/share/sounds");
			DSS.GUIResourceLib.Glossary.Initialize("app", "ENU");

			options = new OptionManager();
			Return init = options.Initialize(OptionManagement.ModuleType.typeDM);
			if (init != Return.retSuccess)
				return "options " + init;
			// The dictation module's folders are moved under the test folder (as in the FileOperation tests).
			ArrayList folders;
			options.GetCfgFdFolderList(out folders);
			foreach (CfgFdFolder folder in folders)
			{
				if (string.IsNullOrEmpty(folder.strPath))
					continue;
				folder.strPath = Path.Combine(root, "folders", folder.uiType.ToString());
				folder.uiFormatConversion = 0;
				Directory.CreateDirectory(folder.strPath);
				options.SetCfgFdFolder(folder);
			}
			SetMailProfile("tester-pw", true);
			ReceiveBy(true, false);
			SetAutoReceive(0, 0);

			string result = null;
			var ready = new ManualResetEvent(false);
			uiThread = new Thread(() =>
			{
				ui = new Control();
				ui.CreateControl();
				operation = new TransferOperation(options);
				result = Name(operation.Initialize(OptionManagement.ModuleType.typeDM, SystemType.StandaloneSystem, options, out exec));
				exec.ChangeStatusbarSetting += (s, e) =>
				{
					lock (events)
					{
						events.Add(new StatusEvent { Status = e.changeStatus, IsMail = e.IsMail, IsAllSuccess = e.IsAllSuccess, Mode = e.eSendAndRecv, Code = e.extendstatus, Progress = e.changeProgress, Message = e.changeDialogMessage });
						Monitor.PulseAll(events);
					}
				};
				ready.Set();
				Application.Run();
			});
			uiThread.SetApartmentState(ApartmentState.STA);
			uiThread.IsBackground = true;
			uiThread.Start();
			ready.WaitOne(30000);
			return result;
		}

		public void Stop()
		{
			if (ui != null)
				ui.Invoke(new MethodInvoker(() => { operation.Terminate(TransferMode.All); Application.ExitThread(); }));
			uiThread.Join(10000);
		}

		/// <summary>The result's name (Success also answers to Successful).</summary>
		static string Name(TransferResult r)
		{
			return r == TransferResult.Success ? "Success" : r.ToString();
		}

		static void Set(string key, string name, object value)
		{
			using (RegistryKey k = Registry.LocalMachine.CreateSubKey(key))
				k.SetValue(name, value);
		}

		/// <summary>The mail profile: POP3 (or IMAP)/SMTP on the loopback servers with the given password (and mailbox user).</summary>
		public void SetMailProfile(string password, bool isDefault, string user = "tester", bool imap = false)
		{
			ArrayList list;
			options.GetCfgMfEmailProfileList(out list);
			CfgMfEmailProfile profile = list.Cast<CfgMfEmailProfile>().FirstOrDefault(p => p.strProfileName == MailProfile);
			bool isNew = profile == null;
			if (isNew)
				options.CreateCfgMfEmailProfile(out profile);
			profile.strProfileName = MailProfile;
			profile.uiProfileDefault = isDefault ? 1u : 0u;
			profile.uiProtocol = imap ? 2u : 1u;
			profile.strAddress = user + "@localhost";
			profile.strServerInformationIncomming = "127.0.0.1";
			profile.strServerInformationOutgoing = "127.0.0.1";
			profile.strAccountName = user;
			profile.strPassword = password;
			profile.strLastDateTime = string.Empty;
			CfgMfEmailProfileDetail detail = profile.clsDetail;
			detail.uiPortSettingSMTPPort = 10025;
			detail.uiPortSettingSMTPSSL = 0;
			detail.uiPortSettingPOPPort = imap ? 10143u : 10110u;
			detail.uiPortSettingPOPSSL = 0;
			detail.uiOutgoingServerAuthentication = 1;
			detail.uiOutgoingServerValue = 1;
			detail.uiDeliveryServerSave = 0;
			profile.clsDetail = detail;
			Return r = isNew ? options.AddCfgMfEmailProfile(profile) : options.SetCfgMfEmailProfile(profile);
			if (r != Return.retSuccess)
				throw new InvalidOperationException("mail profile: " + r);
		}

		CfgMfEmailProfile Profile(string name)
		{
			ArrayList list;
			options.GetCfgMfEmailProfileList(out list);
			return list.Cast<CfgMfEmailProfile>().First(p => p.strProfileName == name);
		}

		uint FtpProfileId()
		{
			ArrayList list;
			options.GetCfgMfFTPProfileList(out list);
			return list.Cast<CfgMfFTPProfile>().First(p => p.strProfileName == FtpProfile).uiProfileId;
		}

		/// <summary>The FTP profile on the loopback server, sending and receiving in the given directory.</summary>
		public void SetFtpProfile(string password, string directory)
		{
			ArrayList list;
			options.GetCfgMfFTPProfileList(out list);
			CfgMfFTPProfile profile = list.Cast<CfgMfFTPProfile>().FirstOrDefault(p => p.strProfileName == FtpProfile);
			bool isNew = profile == null;
			if (isNew)
				options.CreateCfgMfFTPProfile(out profile);
			profile.strProfileName = FtpProfile;
			profile.uiProfileUseReceive = 1u;
			profile.strServerInformationAddress = "127.0.0.1";
			profile.uiServerInformationPort = 10021;
			profile.uiServerInformationSSL = 0;
			profile.strLoginID = "tester";
			profile.strPassword = password;
			profile.strDirectryForDictation = directory;
			profile.strDirectryForDocument = directory;
			profile.uiDetailPassiveMode = 1;
			profile.uiDetailDeleteFile = 0;
			Return r = isNew ? options.AddCfgMfFTPProfile(profile) : options.SetCfgMfFTPProfile(profile);
			if (r != Return.retSuccess)
				throw new InvalidOperationException("FTP profile: " + r);
		}

		/// <summary>Which ways a receive fetches files.</summary>
		public void ReceiveBy(bool mail, bool ftp)
		{
			CfgWfReceive receive;
			options.GetCfgWfReceive(out receive);
			receive.uiReceivedDocumentEmail = mail ? 1u : 0u;
			receive.uiReceivedDocumentFTP = ftp ? 1u : 0u;
			options.SetCfgWfReceive(receive);
		}

		/// <summary>Receives files of the given extension (as the receive settings name them, e.g. "RTF") by mail and FTP.</summary>
		public void AcceptOnReceive(string extension)
		{
			CfgWfReceive receive;
			options.GetCfgWfReceive(out receive);
			ArrayList exts = receive.cntReceivedDocumentExtensionList;
			if (!exts.Cast<CfgWfExtension>().Any(x => x.strName.Trim('*', '.').Equals(extension, StringComparison.OrdinalIgnoreCase) && x.uiEnable == 1))
			{
				exts.Insert(0, new CfgWfExtension { strName = extension, uiEnable = 1 });
				receive.cntReceivedDocumentExtensionList = exts;
			}
			receive.uiReceivedDocumentEmail = 1;
			receive.uiReceivedDocumentFTP = 1;
			options.SetCfgWfReceive(receive);
		}

		/// <summary>Starts a transfer as the GUI does and returns the status events up to its end.</summary>
		public StatusEvent[] Transfer(TransferMode mode)
		{
			lock (events) events.Clear();
			TransferResult started = operation.StartTransferOperation(mode);
			if (started != TransferResult.Success)
				throw new InvalidOperationException("start: " + started);
			DateTime end = DateTime.Now.AddSeconds(90);
			lock (events)
			{
				while (!events.Exists(e => e.Status == TransferStatusId.SEND_END))
				{
					TimeSpan left = end - DateTime.Now;
					if (left <= TimeSpan.Zero)
						throw new TimeoutException("no SEND_END: " + string.Join(",", events.Select(e => e.Status)));
					Monitor.Wait(events, left);
				}
				return events.ToArray();
			}
		}

		public string StopTransfer(TransferMode mode)
		{
			return Name(operation.StopTransferOperation(mode)) + " " + exec.SendCancelFlag + " " + exec.ReceiveCancelFlag;
		}

		public string Connect(string profile)
		{
			return Name(profile == null ? exec.Connect() : exec.Connect(profile));
		}

		public string ConnectFtp(string profile)
		{
			return Name(exec.ConnectFTP(profile));
		}

		/// <summary>Writes the POP3/SMTP address book of the options and reads the address list back through AddressListAccess.</summary>
		public string[] AddressList(string[] names, string[] addresses)
		{
			CfgMfPopSmtpAddress book;
			((IOptionManager)options).GetCfgMfPopSmtpAddress(out book);
			var list = new ArrayList();
			for (int i = 0; i < names.Length; i++)
				list.Add(new CfgMfMailAddress { strName = names[i], strAddress = addresses[i] });
			book.arrMailAddress = list;
			((IOptionManager)options).SetCfgMfPopSmtpAddress(book);
			AddressList result;
			AddressBookResult r = new AddressListAccess(options).GetAddressList(OptionManagement.ModuleType.typeDM, out result);
			return new[] { r.ToString() }.Concat(result == null ? new string[0] : result.Cast<AddressData>().Select(a => a.Name + " " + a.Address)).ToArray();
		}

		public void SetAutoReceive(uint on, uint minutes)
		{
			CfgMfSendReceive sr;
			options.GetCfgMfSendReceive(out sr);
			sr.uiSendIntervalAutomaticallySend = 0;
			sr.uiReceiveIntervalAutomaticallyReceive = on;
			sr.uiReceiveIntervalInterval = minutes;
			options.SetCfgMfSendReceive(sr);
		}

		/// <summary>The interval of the engine's receive thread (0 without one) and whether a receive runs.</summary>
		public uint ReceiveThreadInterval { get { return exec.ReceiveThread == null ? 0 : exec.ReceiveThread.ReceivingIntervalTime; } }
		public bool Receiving { get { return exec.IsReceiveStatus; } }

		// ---- the file library ----

		public string InitFiles()
		{
			return (string)ui.Invoke(new Func<string>(() =>
			{
				if (files != null)
					return "SUCCESS";
				FileOperation fo;
				// with the main window shown, as the module runs (this starts the folder watching notices)
				ResultCode r = FileOperation.Initialize(DSS.FileOperationLib.ModuleType.DictationModule, SystemType.Standalone, options, false, true, out fo);
				files = FileOperation.Instance;
				return r == ResultCode.SUCCESS ? "SUCCESS" : r.ToString();
			}));
		}

		string FolderPath(FolderType type)
		{
			FolderReference folder;
			files.GetFolder(out folder, type);
			return folder.TargetPath.PathIs;
		}

		/// <summary>A new wave dictation in folder A (the dictation tray itself is a folder without a path) put into the e-mail or FTP outbox; returns the outbox files.</summary>
		public string[] Reserve(string name, bool mail, string to = "tester@localhost")
		{
			FolderReference tray;
			files.GetFolder(out tray, FolderType.FolderA);
			WriteWave(tray.TargetPath.PathIs, name);
			ui.Invoke(new MethodInvoker(() =>
			{
				// the dictation as the module lists it (a path lookup is refused while FileOperation runs)
				List<DictationReference> list;
				files.RefreshFolder(tray);
				files.GetAllDictations(tray, null, out list);
				DictationReference dictation = list.Find(d => d.FileName == name);
				// the addressee or FTP profile, as the send dialog sets them before the reservation
				dictation.SendReservationInfo = mail
					? new DSS.Delivery(new DSS.EMailData(Profile(MailProfile).uiProfileId, MailProfile, new List<string> { to }, new List<string>(), new List<string>(), Profile(MailProfile).strAddress, "dictation " + name, "", Guid.NewGuid()), null, DateTime.Now, tray.TargetPath.PathIs)
					: new DSS.Delivery(null, new DSS.FTPData(FtpProfileId(), FtpProfile), DateTime.Now, tray.TargetPath.PathIs);
				CommandSpecification spec;
				if (mail)
					files.ReservationOfEMail(tray, new List<DictationReference> { dictation }, MailProfile, out spec);
				else
					files.ReservationOfFTP(tray, new List<DictationReference> { dictation }, out spec);
			}));
			string outbox = FolderPath(mail ? FolderType.DictationEmail : FolderType.DictationFTP);
			SpinWait.SpinUntil(() => Directory.GetFiles(outbox, "*" + name + "*").Length > 0, 30000);
			return Directory.GetFiles(outbox, "*" + name + "*");
		}

		/// <summary>A short PCM wave file (what the module records and sends as a dictation).</summary>
		public static string WriteWave(string folder, string name)
		{
			string path = Path.Combine(folder, name);
			using (var w = new BinaryWriter(File.Create(path)))
			{
				byte[] data = new byte[8000];
				w.Write("RIFF".ToCharArray()); w.Write(36 + data.Length); w.Write("WAVEfmt ".ToCharArray());
				w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(16000); w.Write((short)2); w.Write((short)16);
				w.Write("data".ToCharArray()); w.Write(data.Length); w.Write(data);
			}
			DSSSuite.Tests.Core.MakerRecording.MarkMakerId(path);
			return path;
		}

		/// <summary>Where a received file went: the module's folders holding it, outboxes and sent items left out.</summary>
		public string[] FindReceived(string name)
		{
			List<FolderReference> folders;
			files.GetAllFolders(out folders);
			string emailOut = FolderPath(FolderType.DictationEmail), ftpOut = FolderPath(FolderType.DictationFTP), sent = FolderPath(FolderType.SentItem);
			for (int i = 0; i < folders.Count; i++)
				if (folders[i].SubFolders != null)
					folders.AddRange(folders[i].SubFolders);
			return folders.Where(f => f.TargetPath != null && Directory.Exists(f.TargetPath.PathIs))
				.SelectMany(f => Directory.GetFiles(f.TargetPath.PathIs, "*" + name))
				.Where(p => !p.StartsWith(emailOut) && !p.StartsWith(ftpOut) && !p.StartsWith(sent)).Distinct().ToArray();
		}

		public string[] HistoryNames()
		{
			return ReceivedFileHistory.GetFileInformation().Select(f => f.name).ToArray();
		}

		/// <summary>Writes a wave file into the watched folder A and tells whether ItemAdded named it within the time.</summary>
		public bool WatchAdds(int seconds)
		{
			var added = new List<string>();
			ItemStatusChangedEventHandler handler = (s, e) => { lock (added) if (e.DictationList != null) added.AddRange(e.DictationList.Select(d => d.FileName)); };
			ui.Invoke(new MethodInvoker(() => { files.ItemAdded += handler; files.StartAutoRefresh(); }));
			try
			{
				string name = Path.GetFileName(WriteWave(FolderPath(FolderType.FolderA), "watch" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".wav"));
				return SpinWait.SpinUntil(() => { lock (added) return added.Contains(name); }, seconds * 1000);
			}
			finally
			{
				ui.Invoke(new MethodInvoker(() => files.ItemAdded -= handler));
			}
		}
	}
}

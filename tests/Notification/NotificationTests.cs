using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DSS.DictationLib;
using DSS.DictationXMLLib;
using DSS.DssFormat;
using Microsoft.Win32;
using Notification;
using OptionManagement;
using Xunit;

namespace DSSSuite.Tests.Notification
{
	/// <summary>
	/// 019 Notification: the program started as a user starts it, and its check of the watched folders run in an
	/// AppDomain of its own (OptionManager and the notification classes keep static state), against a machine registry
	/// and a profile folder of their own; the watched folder is Folder A of the transcription profile, put in a temporary folder.
	/// </summary>
	public class NotificationTests : IDisposable
	{
		readonly string root = Path.Combine(Path.GetTempPath(), "dss-notify-" + Guid.NewGuid().ToString("N"));
		readonly string oldConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
		readonly string watched;
		readonly AppDomain domain;
		readonly NotificationRunner run;

		public NotificationTests()
		{
			watched = Path.Combine(root, "FolderA");
			Directory.CreateDirectory(watched);
			Directory.CreateDirectory(Path.Combine(root, "config"));
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(root, "registry"));
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(root, "config"));
			domain = AppDomain.CreateDomain("Notification", null, AppDomain.CurrentDomain.SetupInformation);
			run = (NotificationRunner)domain.CreateInstanceAndUnwrap(typeof(NotificationRunner).Assembly.FullName, typeof(NotificationRunner).FullName);
			Assert.Equal("0 0 0", run.Install(AppDomain.CurrentDomain.BaseDirectory, watched, Path.Combine(root, "logs")));
		}

		public void Dispose()
		{
			run.Restore();
			AppDomain.Unload(domain);
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", null);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfigHome);
			try
			{
				Directory.Delete(root, true);
			}
			catch (IOException)
			{
				// Mono writes the registry of the unloaded domain out a moment later
				Thread.Sleep(1000);
				Directory.Delete(root, true);
			}
		}

		/// <summary>A dictation as the modules leave it: rec.dss with its management file rec.dss.xml.</summary>
		static void Dictation(string dir, string name, DssPriorityStatus priority, DSS.DictationStatus status = DSS.DictationStatus.Finished)
		{
			string path = Path.Combine(dir, name);
			File.WriteAllBytes(path, new byte[16]);
			var item = new WorkItemProperties(WorkItemKind.Dictation);
			item.FolderPath = dir;
			item.FileName = name;
			item.GUID = Guid.NewGuid();
			item.AuthorID = "JOHN";
			item.PriorityLevel = priority == DssPriorityStatus.High ? 15 : 0;
			item.PriorityStatus = priority;
			item.DictationProcess = DSS.DictationProcess.Recording;
			item.DictationStatus = status;
			Assert.True(new DictationXML(path, WorkItemKind.Dictation).SaveAll(item));
		}

		static Process Start()
		{
			var info = new ProcessStartInfo("mono", "Notification.exe") { UseShellExecute = false, WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory };
			return Process.Start(info);
		}

		[Fact]
		public void Start_ASecondStartExits_AndTheExitRequestEndsTheFirst()
		{
			// exit windows that passes of the other tests left in this process are below the program's
			IntPtr before = ExitReceiver.FindWindow(null, "DSSNotification_R5");
			using (Process first = Start())
			{
				bool found = false;
				for (int i = 0; i < 100 && !found && !first.HasExited; i++)
				{
					Thread.Sleep(200);
					IntPtr now = ExitReceiver.FindWindow(null, "DSSNotification_R5");
					found = now != IntPtr.Zero && now != before;
				}
				Assert.True(found, "exit window of the first");
				using (Process second = Start())
				{
					Assert.True(second.WaitForExit(20000), "second exits");
				}
				Assert.False(first.HasExited);

				Assert.True(ExitReceiver.RequestExit(), "request sent");
				Assert.True(first.WaitForExit(20000), "first exits");
			}
		}

		[Fact]
		public void NewDictationInAWatchedFolder_IsShownInTheWindowOnce_WithTheChosenColumns()
		{
			Dictation(watched, "rec0001.dss", DssPriorityStatus.Normal);
			Assert.Equal("DSS Player Pro|file name,Author ID,folder name,Priority|rec0001.dss,JOHN,Folder A,0", run.Check(false));
			// already announced: the next pass shows nothing
			Assert.Equal("", run.Check(false));
			Assert.Contains("[INFO]\tNotificationMain\tCheckFolder\t" + Path.Combine(watched, "rec0001.dss"), run.Log());
		}

		[Fact]
		public void HighPriorityComesFirst_AndTheHighOnlyOptionLeavesNormalOut()
		{
			Dictation(watched, "a-normal.dss", DssPriorityStatus.Normal);
			Dictation(watched, "b-high.dss", DssPriorityStatus.High);
			Dictation(Path.Combine(watched, ".."), "outside.dss", DssPriorityStatus.High);
			Assert.EndsWith("|b-high.dss,JOHN,Folder A,15;a-normal.dss,JOHN,Folder A,0", run.Check(false));

			Dictation(watched, "c-normal.dss", DssPriorityStatus.Normal);
			Dictation(watched, "d-high.dss", DssPriorityStatus.High);
			Assert.EndsWith("|d-high.dss,JOHN,Folder A,15", run.Check(true));
		}

		[Fact]
		public void WithEveryTimeOn_ADictationStillBeingRecordedIsShownAgain()
		{
			Dictation(watched, "a-done.dss", DssPriorityStatus.Normal);
			Dictation(watched, "b-recording.dss", DssPriorityStatus.High, DSS.DictationStatus.Inprogress);
			Assert.EndsWith("|b-recording.dss,JOHN,Folder A,15;a-done.dss,JOHN,Folder A,0", run.Check(false, true));
			Assert.EndsWith("|b-recording.dss,JOHN,Folder A,15", run.Check(false, true));
		}

		[Fact]
		public void AnnouncedRecord_ATruncatedFileIsRejected()
		{
			Assert.Equal("True True|False True", run.NotifiedDataRoundTrip());
		}
	}

	/// <summary>Runs inside the test's AppDomain.</summary>
	public class NotificationRunner : MarshalByRefObject
	{
		const string Pro = @"SOFTWARE\Minoza\DSSPlayerPro\";
		string logs;
		object oldOutputPath;

		static void Set(RegistryKey hive, string key, string name, object value)
		{
			using (RegistryKey k = hive.CreateSubKey(key))
				k.SetValue(name, value);
		}

		/// <summary>The install keys, notification on (1 min, window, also without the transcription module), four columns, Folder A watched; logging switched on as LogTool does.</summary>
		public string Install(string outDir, string watched, string logDir)
		{
			logs = logDir;
			Set(Registry.LocalMachine, Pro + "Install", "InstallMode", 0);
			Set(Registry.LocalMachine, Pro + "Install", "ConfigManagementMode", 0);
			Set(Registry.LocalMachine, Pro + @"Transcription Module\Install", "Path", outDir.TrimEnd('/'));
			Set(Registry.LocalMachine, Pro + @"Transcription Module\Install", "Version", "1.0.0");
			Set(Registry.LocalMachine, Pro + @"Dictation Module\Install", "Path", outDir.TrimEnd('/'));
			Set(Registry.LocalMachine, Pro + @"Dictation Module\Install", "Version", "1.0.0");
			Set(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion", "MediaPathUnexpanded", "/usr/share/sounds");
			using (RegistryKey k = Registry.CurrentUser.CreateSubKey(Pro + "Logging"))
				oldOutputPath = k.GetValue("OutputPath");
			Set(Registry.CurrentUser, Pro + "Logging", "OutputPath", logDir);
			Set(Registry.CurrentUser, Pro + @"Logging\NotificationManager", "EnableLogging", 1);

			var manager = new OptionManager();
			Return init = manager.Initialize(ModuleType.TranscriptionModule);
			CfgWfNotification n;
			((IOptionManager)manager).GetCfgWfNotification(out n);
			n.uiNotificationNotifyNewDictation = 1;
			n.uiNotificationInterval = 1;
			n.uiNotificationDialogNotification = 1;
			n.uiNotificationClosing = 1;
			n.uiNotificationFileName = 1; n.uiNotificationFileNameOrder = 1;
			n.uiNotificationPriorityLevel = 1; n.uiNotificationPriorityLevelOrder = 4;
			n.uiNotificationFolder = 1; n.uiNotificationFolderOrder = 3;
			n.uiNotificationAuthorID = 1; n.uiNotificationAuthorIDOrder = 2;
			Return notification = manager.SetCfgWfNotification(n);
			ArrayList folders;
			((IOptionManager)manager).GetCfgFdFolderList(out folders);
			CfgFdFolder folderA = folders.Cast<CfgFdFolder>().First(f => f.strName == "Folder A");
			folderA.strPath = watched;
			folderA.uiNotifiacation = 1;
			Return folder = manager.SetCfgFdFolder(folderA, true);
			manager.Terminate();
			return (int)init + " " + (int)notification + " " + (int)folder;
		}

		/// <summary>
		/// One pass of NotificationMain's check with the high-priority and every-time options as given; returns what the window showed
		/// ("title|headers|row;row"), read while it is open, or "" when no window came up.
		/// </summary>
		public string Check(bool highPriorityOnly, bool everyTime = false)
		{
			var manager = new OptionManager();
			manager.Initialize(ModuleType.TranscriptionModule);
			CfgWfNotification n;
			((IOptionManager)manager).GetCfgWfNotification(out n);
			n.uiNotificationHighPriorityDictation = highPriorityOnly ? 1u : 0u;
			n.uiNotificationRemaindDictation = everyTime ? 1u : 0u;
			manager.SetCfgWfNotification(n);
			manager.Terminate();

			string shown = "";
			var main = new NotificationMain();
			var timer = new System.Windows.Forms.Timer { Interval = 200 };
			timer.Tick += (s, e) =>
			{
				foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
				{
					if (form is NotificationWindow)
					{
						ListView list = form.Controls.OfType<ListView>().First();
						shown = form.Text + "|" + string.Join(",", list.Columns.Cast<ColumnHeader>().Select(c => c.Text)) + "|"
							+ string.Join(";", list.Items.Cast<ListViewItem>().Select(i => string.Join(",", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(x => x.Text))));
						form.Close();
					}
				}
			};
			timer.Start();
			typeof(NotificationMain).GetMethod("CheckNewlyArrivingDictation", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, null);
			timer.Dispose();
			main.Dispose();
			return shown;
		}

		/// <summary>The user's Logging keys as they were (the user registry is not the test's own).</summary>
		public void Restore()
		{
			using (RegistryKey k = Registry.CurrentUser.CreateSubKey(Pro + "Logging"))
			{
				if (oldOutputPath != null)
					k.SetValue("OutputPath", oldOutputPath);
				else
					k.DeleteValue("OutputPath", false);
				// Mono's registry may still hold the key that a run before deleted ("marked for deletion"): it is gone either way
				try { k.DeleteSubKeyTree("NotificationManager", false); } catch (IOException) { }
			}
		}

		public string Log()
		{
			string file = Path.Combine(logs, "NotificationManager.log");
			return File.Exists(file) ? File.ReadAllText(file) : "";
		}

		/// <summary>Two GUIDs saved and loaded back; then the file cut short and loaded again (the list in memory stays).</summary>
		public string NotifiedDataRoundTrip()
		{
			Guid a = Guid.NewGuid(), b = Guid.NewGuid();
			var data = new NotifiedData();
			data.Add(new[] { a, b });
			data.Save();
			var read = new NotifiedData();
			string result = read.Load() + " " + (read.IsNotified(a) && read.IsNotified(b));
			string file = Path.Combine(OptionManager.GetMinozaProfileBasePath("DSSPlayerProR5"), "Notification.dat");
			byte[] bytes = File.ReadAllBytes(file);
			File.WriteAllBytes(file, bytes.Take(bytes.Length - 8).ToArray());
			return result + "|" + read.Load() + " " + (read.IsNotified(a) && read.IsNotified(b));
		}
	}
}

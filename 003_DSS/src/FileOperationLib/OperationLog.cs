/*
 * Records user operations on dictation and document files as tab-separated lines in monthly log
 * files, and can also append file name and password pairs to a separate encryption log. The
 * constructor builds one LogSetting per logging configuration read from the option manager,
 * resolves aliases through PathFromOption, and turns off any setting whose folder cannot be
 * created. Each Item method returns early unless at least one setting is enabled and its inputs
 * are non-null, picks a message template by the item's kind, turns folders into display paths
 * through GetFolderPath, and passes the result to Write. Write works out each setting's monthly
 * file name lazily, writes header lines when the file is new, and skips paths it has already
 * written in the same call. File and folder errors are swallowed, so logging never throws to the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DSS.DeviceOperation;
using DSS.DictationLib;
using DSS.DictationXMLLib;
using DSS.FolderLib;
using DSS.UtilityLib;
using OptionManagement;
using DSSModuleTypes = DSS.FileOperationLib.ModuleType;

namespace DSS.FileOperationLib
{
	/// <summary>
	/// Each setting keeps its current month in LogSetting.LogDate, so the file a setting writes to
	/// changes when calls cross a month boundary.
	/// </summary>
	internal class OperationLog
	{
		#region (クラス用)内部クラス
		/// <summary>
		/// One logging destination: whether operation logging is on, the folder and file name parts
		/// of the monthly log, and the separate encryption log file. Write caches LogPath and
		/// LogDate here and recomputes them when the month changes.
		/// </summary>
		private class LogSetting
		{
			#region プロパティ
			public bool Enable
			{
				get { return this.enable; }
				set { this.enable = value; }
			}

			public string FolderPath
			{
				get { return this.folderPath; }
				// The string setters trim and map null to empty, so later IsNullOrEmpty checks and
				// Path.Combine never receive null.
				set { this.folderPath = (value != null ? value.Trim() : (string.Empty)); }
			}

			/// <summary>
			/// Full path of the current monthly log file; it stays empty until the first Write
			/// builds it.
			/// </summary>
			public string LogPath
			{
				get { return this.logPath; }
				set { this.logPath = (value != null ? value.Trim() : (string.Empty)); }
			}

			public string Prefix
			{
				get { return this.prefix; }
				set { this.prefix = (value != null ? value.Trim() : (string.Empty)); }
			}

			public string Suffix
			{
				get { return this.suffix; }
				set { this.suffix = (value != null ? value.Trim() : (string.Empty)); }
			}

			public bool EncryptLogEnable
			{
				get { return this.encEnable; }
				set { this.encEnable = value; }
			}

			/// <summary>
			/// A full file path, not a folder; CheckLogSetting creates its parent directory.
			/// </summary>
			public string EncryptLogPath
			{
				get { return this.encLogPath; }
				set { this.encLogPath = (value != null ? value.Trim() : (string.Empty)); }
			}

			public DateTime LogDate
			{
				get { return this.logDate; }
				set { this.logDate = value; }
			}
			#endregion

			private bool enable = false;
			private string folderPath = string.Empty;
			private string logPath = string.Empty;
			private string prefix = string.Empty;
			private string suffix = string.Empty;

			private bool encEnable = false;
			private string encLogPath = string.Empty;

			/// <summary>
			/// DateTime.MinValue has year 1, so the first Write always sees a different year and
			/// builds LogPath.
			/// </summary>
			private DateTime logDate = DateTime.MinValue;
		}
		#endregion

		#region フィールド
		/// <summary>
		/// Holds at most two entries, workflow first and manual second; Write and the IsEnable
		/// properties visit them in this order.
		/// </summary>
		private List<LogSetting> logSettings;

		/// <summary>
		/// Captured once at construction: the user name goes into every log line, and the computer
		/// name into every monthly log file name.
		/// </summary>
		private string userName;
		private string computerName;

		/// <summary>
		/// The first two header lines start both kinds of log file; the third, the column names, is
		/// written only to operation logs.
		/// </summary>
		private static string msgFileHeader1 = "#Software: Minoza DSS Player Pro";
		private static string msgFileHeader2 = "#Copyright: 1997-2013 MINOZA IMAGING CORP.";
		/// <summary>
		/// Column names match the five tab-separated fields that Write builds for each entry.
		/// </summary>
		private static string msgFileHeader3 = "Date\tTime\tUser\tFile\tDescription";

		/// <summary>
		/// Templates with {0} and {1} placeholders are filled by string.Format in Write with the
		/// arguments the Item methods pass; templates without placeholders are written unchanged.
		/// </summary>
		private static string msgDictationStart = "Dictation Module (Ver {0}) was started.";
		private static string msgDictationEnd = "Dictation Module (Ver {0}) was closed.";
		private static string msgTranscriptionStart = "Transcription Module (Ver {0}) was started.";
		private static string msgTranscriptionEnd = "Transcription Module (Ver {0}) was closed.";
		private static string msgDictationCreated = "Dictation was created -> [{0}].";
		private static string msgDictationEdited = "Dictation was edited.";
		private static string msgDictationDownloaded = "Dictation was downloaded: [{0}] -> [{1}].";
		private static string msgDictationImported = "Dictation was imported -> [{0}].";
		private static string msgDictationExported = "Dictation was exported.";
		private static string msgDictationBackuped = "Dictation was backuped: [{0}] -> [{1}].";
		private static string msgDictationRestored = "Dictation was restored: [{0}] -> [{1}].";
		private static string msgDictationConverted = "Dictation was converted ==> [{0}].";
		private static string msgDictationSplitted = "Dictation was splitted ==> [{0}], [{1}].";
		private static string msgDictationJoined = "Dictation was joined ==> [{0}].";
		private static string msgDictationEncrypted = "Dictation was encrypted.";
		private static string msgDictationDecrypted = "Dictation was decrypted.";
		private static string msgDictationMoved = "Dictation was moved: [{0}] -> [{1}].";
		private static string msgDictationRenamed = "Dictation was renamed ==> [{0}].";
		private static string msgDictationDeleted = "Dictation was deleted.";
		private static string msgDictationLocked = "Dictation was locked.";
		private static string msgDictationUnlocked = "Dictation was unlocked.";
		private static string msgDictationSent = "Dictation was sent. Receiver: [{0}].";
		private static string msgDictationTransferred = "Dictation was transferred. Receiver: [{0}].";
		private static string msgDictationReceived = "Dictation was received -> [{0}]. Sender: [{1}].";

		private static string msgDocumentCreated = "Document was created -> [{0}].";
		private static string msgDocumentImported = "Document was imported -> [{0}].";
		private static string msgDocumentExported = "Document was exported.";
		private static string msgDocumentEncrypted = "Document was encrypted.";
		private static string msgDocumentDecrypted = "Document was decrypted.";
		private static string msgDocumentMoved = "Document was moved: [{0}] -> [{1}].";
		private static string msgDocumentRenamed = "Document was renamed ==> [{0}].";
		private static string msgDocumentDeleted = "Document was deleted.";
		private static string msgDocumentLocked = "Document was locked.";
		private static string msgDocumentUnlocked = "Document was unlocked.";
		private static string msgDocumentSent = "Document was sent. Receiver: [{0}].";
		private static string msgDocumentReceived = "Document was received -> [{0}]. Sender: [{1}].";

		/// <summary>
		/// Used in the file column for application start and end entries, because Write drops any
		/// line whose file name is empty.
		/// </summary>
		private static string msgNoneFile        = "-";
		/// <summary>
		/// Display names that GetPcFolderPath and GetDeviceFolderPath join with msgFolderSeparator
		/// to build readable folder paths.
		/// </summary>
		private static string msgDownloadTray    = "Download Tray";
		private static string msgFolderA         = "Folder A";
		private static string msgFolderB         = "Folder B";
		private static string msgFolderC         = "Folder C";
		private static string msgFolderD         = "Folder D";
		private static string msgFolderE         = "Folder E";
		private static string msgFolderF         = "Folder F";
		private static string msgFolderG         = "Folder G";
		private static string msgRecordingTary   = "Recording Tary";
		private static string msgOutBox          = "Outbox";
		private static string msgInBox           = "Inbox";
		private static string msgEMail           = "E-mail";
		private static string msgFTP             = "FTP";
		private static string msgSentItem        = "Sent Item";
		private static string msgForwarded       = "Forwarded";
		private static string msgFinished        = "Finished";
		private static string msgBackup          = "Backup";
		private static string msgRecycleBox      = "Recycle Box";
		private static string msgDocumentTray    = "Document Tray";
		private static string msgMyDocument      = "My Document";
		private static string msgFolderSeparator = @"\";

		/// <summary>
		/// All device folder names have the same length, so the code uses deviceFolderA.Length as
		/// the length of whichever device folder name starts a path.
		/// </summary>
		private const string deviceFolderA = "DSS_FLDA";
		private const string deviceFolderB = "DSS_FLDB";
		private const string deviceFolderC = "DSS_FLDC";
		private const string deviceFolderD = "DSS_FLDD";
		private const string deviceFolderE = "DSS_FLDE";
		private const string deviceFolderF = "DSS_FLDF";
		private const string deviceFolderG = "DSS_FLDG";
		#endregion

		#region コンストラクタ
		/// <summary>
		/// With a null option manager no settings are added, so IsEnableLog and IsEnableEncryptLog
		/// are false and every public method returns at once.
		/// </summary>
		internal OperationLog(OptionManager option)
		{
			this.logSettings = new List<LogSetting>();

			this.userName     = System.Environment.UserName;
			this.computerName = System.Environment.MachineName;

			if (option != null)
			{
				CfgWfLogging wfLog;
				((IOptionManager)option).GetCfgWfLogging(out wfLog);
				if (wfLog != null)
				{
					LogSetting setting1 = new LogSetting();
					// Only OnOff.On enables operation logging; any other value leaves it off.
					setting1.Enable       = (wfLog.uiUserOperation == (uint)OnOff.On) ? true : false;
					setting1.FolderPath   = PathFromOption(option, wfLog.strLocation);
					setting1.Prefix       = wfLog.strFileNamePrefix;
					setting1.Suffix       = wfLog.strFileNameSuffix;

					// CheckLogSetting may switch Enable off; the setting is added either way, so
					// the list order stays workflow then manual.
					CheckLogSetting(setting1);
					this.logSettings.Add(setting1);
				}

				CfgMnLogging mnLog = null;
				((IOptionManager)option).GetCfgMnLogging(out mnLog);
				if (mnLog != null)
				{
					LogSetting setting2 = new LogSetting();
					setting2.Enable           = (mnLog.uiUserOperation == (uint)OnOff.On) ? true : false;
					// Only the manual configuration carries an encryption log; the workflow
					// setting keeps EncryptLogEnable false.
					setting2.EncryptLogEnable = (mnLog.uiEncryption    == (uint)OnOff.On) ? true : false;
					setting2.FolderPath       = PathFromOption(option, mnLog.strLocation);
					setting2.Prefix           = mnLog.strFileNamePrefix;
					setting2.Suffix           = mnLog.strFileNameSuffix;
					// strLogFile names a file, unlike strLocation, which names a folder.
					setting2.EncryptLogPath   = PathFromOption(option, mnLog.strLogFile);

					CheckLogSetting(setting2);
					this.logSettings.Add(setting2);
				}
			}
		}

		#endregion
		#region パッケージ公開メソッド
		/// <summary>
		/// Writes a start line with "-" in the file column and the application version; component
		/// types other than the dictation and transcription modules write nothing.
		/// </summary>
		internal void ApplicationStarted()
		{
			// Returning here when every setting is off also skips the environment and version
			// queries.
			if (this.IsEnableLog == false)
				return;

			ComponentType mode = AppEnvironment.GetComponentType();
			if (mode == ComponentType.DictationModule)
			{
				string verStr = AppEnvironment.GetApplicationVersion();
				this.Write(msgNoneFile, msgDictationStart, verStr);
			}
			else if (mode == ComponentType.TranscriptionModule)
			{
				string verStr = AppEnvironment.GetApplicationVersion();
				this.Write(msgNoneFile, msgTranscriptionStart, verStr);
			}
		}

		/// <summary>
		/// Writes the matching close line for the same component types as ApplicationStarted.
		/// </summary>
		internal void ApplicationEnd()
		{
			if (this.IsEnableLog == false)
				return;

			ComponentType mode = AppEnvironment.GetComponentType();
			if (mode == ComponentType.DictationModule)
			{
				string verStr = AppEnvironment.GetApplicationVersion();
				this.Write(msgNoneFile, msgDictationEnd, verStr);
			}
			else if (mode == ComponentType.TranscriptionModule)
			{
				string verStr = AppEnvironment.GetApplicationVersion();
				this.Write(msgNoneFile, msgTranscriptionEnd, verStr);
			}
		}

		/// <summary>
		/// Item kinds other than Dictation and Document are ignored here and in the other Item
		/// methods.
		/// </summary>
		internal void ItemCreated(WorkItemProperties item, Folder folder)
		{
			if (this.IsEnableLog == false || item == null || folder == null)
				return;

			if (item.ObjectKind == WorkItemKind.Dictation)
				this.Write(item.FileName, msgDictationCreated, this.GetFolderPath(folder));
			else if (item.ObjectKind == WorkItemKind.Document)
				this.Write(item.FileName, msgDocumentCreated, this.GetFolderPath(folder));
		}

		/// <summary>
		/// Only dictations are logged when edited; documents are passed over.
		/// </summary>
		internal void ItemEdited(WorkItemProperties item)
		{
			if (this.IsEnableLog == false || item == null)
				return;

			if (item.ObjectKind == WorkItemKind.Dictation)
				this.Write(item.FileName, msgDictationEdited);
		}

		/// <summary>
		/// The item's FolderPath lies on the device, so CreateDeviceFolder rebuilds a Folder typed
		/// from the device folder name to display the source. When that returns null because the
		/// path is too short, GetFolderPath yields an empty string and the source shows as "[]".
		/// </summary>
		internal void ItemDownloaded(WorkItemProperties item, Folder destFolder)
		{
			if (this.IsEnableLog == false || item == null || destFolder == null)
				return;

			// For example, an item under "E:\DSS_FLDB\..." becomes a FolderB folder, which
			// GetFolderPath shows under the device's model name.
			Folder srcFolder = this.CreateDeviceFolder(item.FolderPath);
			if (item.ObjectKind == WorkItemKind.Dictation)
				this.Write(item.FileName, msgDictationDownloaded, this.GetFolderPath(srcFolder), this.GetFolderPath(destFolder));
		}
		
		/// <summary>
		/// Imports reuse the same folder display as creation, naming only the destination folder.
		/// </summary>
		internal void ItemImported(WorkItemProperties item, Folder folder)
		{
			if (this.IsEnableLog == false || item == null || folder == null)
				return;

			if (item.ObjectKind == WorkItemKind.Dictation)
				this.Write(item.FileName, msgDictationImported, this.GetFolderPath(folder));
			else if (item.ObjectKind == WorkItemKind.Document)
				this.Write(item.FileName, msgDocumentImported, this.GetFolderPath(folder));
		}

		internal void ItemExported(WorkItemProperties item)
		{
			if (this.IsEnableLog == false || item == null)
				return;

			if (item.ObjectKind == WorkItemKind.Dictation)
				this.Write(item.FileName, msgDictationExported);
			else if (item.ObjectKind == WorkItemKind.Document)
				this.Write(item.FileName, msgDocumentExported);
		}

		/// <summary>
		/// Backup and restore are logged only for dictations, with both source and destination
		/// folders shown.
		/// </summary>
		internal void ItemBackuped(WorkItemProperties item, Folder srcFolder, Folder destFolder)
		{
			if (this.IsEnableLog == false || item == null || srcFolder == null || destFolder == null)
				return;

			if (item.ObjectKind == WorkItemKind.Dictation)
				this.Write(item.FileName, msgDictationBackuped, this.GetFolderPath(srcFolder), this.GetFolderPath(destFolder));
		}

		internal void ItemRestored(WorkItemProperties item, Folder srcFolder, Folder destFolder)
		{
			if (this.IsEnableLog == false || item == null || srcFolder == null || destFolder == null)
				return;

			if (item.ObjectKind == WorkItemKind.Dictation)
				this.Write(item.FileName, msgDictationRestored, this.GetFolderPath(srcFolder), this.GetFolderPath(destFolder));
		}

		/// <summary>
		/// The new file name is written exactly as given, not turned into a folder path.
		/// </summary>
		internal void ItemConverted(WorkItemProperties item, string destFilename)
		{
			if (this.IsEnableLog == false || item == null || destFilename == null)
				return;

			if (item.ObjectKind == WorkItemKind.Dictation)
				this.Write(item.FileName, msgDictationConverted, destFilename);
		}

		/// <summary>
		/// A split logs both resulting file names after the original one.
		/// </summary>
		internal void ItemSplitted(WorkItemProperties item, string destFilename1, string destFilename2)
		{
			if (this.IsEnableLog == false || item == null || destFilename1 == null || destFilename2 == null)
				return;

			if (item.ObjectKind == WorkItemKind.Dictation)
				this.Write(item.FileName, msgDictationSplitted, destFilename1, destFilename2);
		}

		/// <summary>
		/// A join logs the original file name and the name of the joined result.
		/// </summary>
		internal void ItemJoined(WorkItemProperties item, string destFilename)
		{
			if (this.IsEnableLog == false || item == null || destFilename == null)
				return;

			if (item.ObjectKind == WorkItemKind.Dictation)
				this.Write(item.FileName, msgDictationJoined, destFilename);
		}

		/// <summary>
		/// Encryption and decryption entries carry no arguments, so Write uses these messages as
		/// they stand.
		/// </summary>
		internal void ItemEncrypted(WorkItemProperties item)
		{
			if (this.IsEnableLog == false || item == null)
				return;

			if (item.ObjectKind == WorkItemKind.Dictation)
				this.Write(item.FileName, msgDictationEncrypted);
			else if (item.ObjectKind == WorkItemKind.Document)
				this.Write(item.FileName, msgDocumentEncrypted);
		}

		internal void ItemDecrypted(WorkItemProperties item)
		{
			if (this.IsEnableLog == false || item == null)
				return;

			if (item.ObjectKind == WorkItemKind.Dictation)
				this.Write(item.FileName, msgDictationDecrypted);
			else if (item.ObjectKind == WorkItemKind.Document)
				this.Write(item.FileName, msgDocumentDecrypted);
		}

		internal void ItemMoved(WorkItemProperties item, Folder srcFolder, Folder destFolder)
		{
			if (this.IsEnableLog == false || item == null || srcFolder == null || destFolder == null)
				return;

			if (item.ObjectKind == WorkItemKind.Dictation)
				this.Write(item.FileName, msgDictationMoved, this.GetFolderPath(srcFolder), this.GetFolderPath(destFolder));
			else if (item.ObjectKind == WorkItemKind.Document)
				this.Write(item.FileName, msgDocumentMoved, this.GetFolderPath(srcFolder), this.GetFolderPath(destFolder));
		}

		/// <summary>
		/// The log line keeps the old name in the file column and puts the new name in the
		/// description.
		/// </summary>
		internal void ItemRenamed(WorkItemProperties item, string newFilename)
		{
			if (this.IsEnableLog == false || item == null || newFilename == null)
				return;

			if (item.ObjectKind == WorkItemKind.Dictation)
				this.Write(item.FileName, msgDictationRenamed, newFilename);
			else if (item.ObjectKind == WorkItemKind.Document)
				this.Write(item.FileName, msgDocumentRenamed, newFilename);
		}

		internal void ItemDeleted(WorkItemProperties item)
		{
			if (this.IsEnableLog == false || item == null)
				return;

			if (item.ObjectKind == WorkItemKind.Dictation)
				this.Write(item.FileName, msgDictationDeleted);
			else if (item.ObjectKind == WorkItemKind.Document)
				this.Write(item.FileName, msgDocumentDeleted);
		}

		internal void ItemLocked(WorkItemProperties item)
		{
			if (this.IsEnableLog == false || item == null)
				return;

			if (item.ObjectKind == WorkItemKind.Dictation)
				this.Write(item.FileName, msgDictationLocked);
			else if (item.ObjectKind == WorkItemKind.Document)
				this.Write(item.FileName, msgDocumentLocked);
		}

		internal void ItemUnlocked(WorkItemProperties item)
		{
			if (this.IsEnableLog == false || item == null)
				return;

			if (item.ObjectKind == WorkItemKind.Dictation)
				this.Write(item.FileName, msgDictationUnlocked);
			else if (item.ObjectKind == WorkItemKind.Document)
				this.Write(item.FileName, msgDocumentUnlocked);
		}

		/// <summary>
		/// The receiver comes from GetReceiverName and is empty when the delivery has neither
		/// e-mail nor an FTP profile.
		/// </summary>
		internal void ItemSent(WorkItemProperties item, Delivery receiver)
		{
			if (this.IsEnableLog == false || item == null || receiver == null)
				return;

			if (item.ObjectKind == WorkItemKind.Dictation)
				this.Write(item.FileName, msgDictationSent, this.GetReceiverName(receiver));
			else if (item.ObjectKind == WorkItemKind.Document)
				this.Write(item.FileName, msgDocumentSent, this.GetReceiverName(receiver));
		}

		/// <summary>
		/// Transfers are logged only for dictations.
		/// </summary>
		internal void ItemTransferred(WorkItemProperties item, Delivery receiver)
		{
			if (this.IsEnableLog == false || item == null || receiver == null)
				return;

			if (item.ObjectKind == WorkItemKind.Dictation)
				this.Write(item.FileName, msgDictationTransferred, this.GetReceiverName(receiver));
		}

		/// <summary>
		/// The folder is not null-checked here; GetFolderPath returns an empty string for null, so
		/// the destination then shows as "[]".
		/// </summary>
		internal void ItemReceived(WorkItemProperties item, Folder folder, Delivery receiver)
		{
			if (this.IsEnableLog == false || item == null || receiver == null)
				return;

			if (item.ObjectKind == WorkItemKind.Dictation)
				this.Write(item.FileName, msgDictationReceived, this.GetFolderPath(folder), this.GetSenderName(receiver));
			else if (item.ObjectKind == WorkItemKind.Document)
				this.Write(item.FileName, msgDocumentReceived, this.GetFolderPath(folder), this.GetSenderName(receiver));
		}

		/// <summary>
		/// This is gated by IsEnableEncryptLog rather than IsEnableLog, so it still writes when
		/// operation logging is off.
		/// </summary>
		internal void ManualEncrypted(string filename, string password)
		{
			if (this.IsEnableEncryptLog == false || filename == null || password == null)
				return;
		
			this.WriteEncrypted(filename, password);
		}
		#endregion

		#region プライベートメソッド
		/// <summary>
		/// Builds one line of date, time, user, file and description, separated by tabs. For
		/// example, fileName "rec1", msgDictationRenamed and argument "rec2" produce
		/// "&lt;date&gt;\t&lt;time&gt;\t&lt;user&gt;\trec1\tDictation was renamed ==&gt; [rec2].".
		/// </summary>
		private void Write(string fileName, string message, params object[] args)
		{
			// An empty file name or message drops the entry entirely.
			if (string.IsNullOrEmpty(fileName) || string.IsNullOrEmpty(message))
				return;

			string logMessage = string.Empty;

			// The clock is read once, so the date, the time and the choice of monthly file all
			// agree.
			DateTime logDate = System.DateTime.Now;
			// Without arguments the message is not passed through string.Format, so braces in a
			// plain message are not parsed as placeholders.
			if (args.Length > 0)
				logMessage = string.Format("{0}\t{1}\t{2}\t{3}\t{4}", logDate.ToString("yyyy/MM/dd"), logDate.ToString("HH:mm:ss"), this.userName, fileName, string.Format(message, args));
			else
				logMessage = string.Format("{0}\t{1}\t{2}\t{3}\t{4}", logDate.ToString("yyyy/MM/dd"), logDate.ToString("HH:mm:ss"), this.userName, fileName, message);
			
			// Lower-cased paths already written in this call; when both settings point at the same
			// file, ignoring case, the line is written only once.
			List<string> writeList = new List<string>();
			foreach (LogSetting setting in this.logSettings)
			{
				if (setting.Enable == true)
				{
					// Month rollover: the cached year and month are compared with now. If the
					// cache holds March and the call comes in April, the path is rebuilt; this is
					// the only place LogPath is set.
					if (setting.LogDate.Year != logDate.Year || setting.LogDate.Month != logDate.Month)
					{
						setting.LogDate = logDate.Date;
						// The name is Prefix + computer name + "_" + yyyy + "-" + MM + Suffix +
						// ".log"; for prefix "op_", machine "PC1" and an empty suffix, the July
						// file is "op_PC1_<year>-07.log".
						string logFileName = string.Format("{0}{1}_{2}-{3}{4}.log", setting.Prefix, this.computerName, setting.LogDate.ToString("yyyy"), setting.LogDate.ToString("MM"), setting.Suffix);
						setting.LogPath = Path.Combine(setting.FolderPath, logFileName);
					}

					// The path is recorded even when the write below fails, so a failing file is
					// not tried again for the other setting in this call.
					if (writeList.Contains(setting.LogPath.ToLower()) == false)
					{
						// I/O errors such as a locked file or missing permission are swallowed,
						// and the entry is lost for that file only.
						try
						{
							// A new file gets the three header lines before its first entry; an
							// existing file is only appended to.
							if (File.Exists(setting.LogPath) == false)
							{
								using (StreamWriter sw = File.CreateText(setting.LogPath))
								{
									sw.WriteLine(msgFileHeader1);
									sw.WriteLine(msgFileHeader2);
									sw.WriteLine(msgFileHeader3);
									sw.WriteLine(logMessage);
									sw.Close();
								}
							}
							else
							{
								using (StreamWriter sw = File.AppendText(setting.LogPath))
								{
									sw.WriteLine(logMessage);
									sw.Close();
								}
							}
						}
						catch(Exception)
						{
						}

						writeList.Add(setting.LogPath.ToLower());
					}
				}
			}
		}

		/// <summary>
		/// Writes the file name, a tab and the password, with no timestamp or user; a new file gets
		/// only the first two header lines. Only settings with EncryptLogEnable take part, which
		/// means only the manual setting.
		/// </summary>
		private void WriteEncrypted(string fileName, string password)
		{
			if (string.IsNullOrEmpty(fileName) || string.IsNullOrEmpty(password))
				return;

			string logMessage = fileName + "\t" + password;

			List<string> writeList = new List<string>();
			foreach (LogSetting setting in this.logSettings)
			{
				if (setting.EncryptLogEnable == true)
				{
					// Uses the same duplicate-path check as Write, keyed by the lower-cased
					// encryption log path.
					if (writeList.Contains(setting.EncryptLogPath.ToLower()) == false)
					{
						try
						{
							if (File.Exists(setting.EncryptLogPath) == false)
							{
								using (StreamWriter sw = File.CreateText(setting.EncryptLogPath))
								{
									sw.WriteLine(msgFileHeader1);
									sw.WriteLine(msgFileHeader2);
									sw.WriteLine(logMessage);
									sw.Close();
								}
							}
							else
							{
								using (StreamWriter sw = File.AppendText(setting.EncryptLogPath))
								{
									sw.WriteLine(logMessage);
									sw.Close();
								}
							}
						}
						catch (Exception)
						{
						}

						writeList.Add(setting.EncryptLogPath.ToLower());
					}
				}
			}
		}

		/// <summary>
		/// True when any setting has Enable set; false when there are no settings. It is evaluated
		/// on every call, so it reflects what CheckLogSetting left in place.
		/// </summary>
		private bool IsEnableLog
		{
			get 
			{
				bool ret = false;
				foreach(LogSetting setting in this.logSettings)
				{
					if (setting.Enable == true)
					{
						ret = true;
						break;
					}
				}

				return ret;
			}
		}

		/// <summary>
		/// The same scan as IsEnableLog, but over EncryptLogEnable.
		/// </summary>
		private bool IsEnableEncryptLog
		{
			get
			{
				bool ret = false;
				foreach(LogSetting setting in this.logSettings)
				{
					if(setting.EncryptLogEnable == true)
					{
						ret = true;
						break;
					}
				}

				return ret;
			}
		}

		/// <summary>
		/// Enable survives only if the folder path is non-empty and Directory.CreateDirectory
		/// succeeds; that call creates missing parents and does nothing when the folder exists. For
		/// the encryption log, the parent of the file is created. A bare file name has an empty
		/// directory part, which makes CreateDirectory throw and turns encryption logging off.
		/// </summary>
		private void CheckLogSetting(LogSetting setting)
		{
			if (setting.Enable == true && string.IsNullOrEmpty(setting.FolderPath) == false)
			{
				try
				{
					Directory.CreateDirectory(setting.FolderPath);
				}
				catch(Exception)
				{
					setting.Enable = false;
				}
			}
			else
				setting.Enable = false;

			if (setting.EncryptLogEnable == true && string.IsNullOrEmpty(setting.EncryptLogPath) == false)
			{
				try
				{ 
					Directory.CreateDirectory(Path.GetDirectoryName(setting.EncryptLogPath));
				}
				catch(Exception)
				{
					setting.EncryptLogEnable = false;
				}
			}
			else
				setting.EncryptLogEnable = false;
		}

		/// <summary>
		/// Uses the drive root to decide whether the folder lies on a connected device: device
		/// folders go through GetDeviceFolderPath, all others through GetPcFolderPath. A null
		/// folder or TargetPath gives an empty string.
		/// </summary>
		private string GetFolderPath(Folder folder)
		{
			if (folder == null)
				return string.Empty;

			string path = folder.TargetPath;
			if (path == null)
				return string.Empty;

			string ret = string.Empty;
			// Path.GetPathRoot gives the drive part, such as "E:\", which identifies the device.
			Device device = FileOperation.Instance.Processor.GetDeviceFromDrive(Path.GetPathRoot(path));
			if (device != null)
			{
				ret = this.GetDeviceFolderPath(folder, device);
			}
			else
			{
				ret = this.GetPcFolderPath(folder);
			}

			return ret;
		}

		/// <summary>
		/// Climbs through custom and sub folders, prepending each one's last path segment, until
		/// the first other ancestor, whose type selects a fixed prefix. Example: SubFolder "Work"
		/// under CustomFolder "Clients" under DictationInbox gives "\Work", then "\Clients\Work",
		/// then stops at the inbox and returns "Inbox\Clients\Work".
		/// </summary>
		private string GetPcFolderPath(Folder folder)
		{
			if (folder == null)
				return string.Empty;

			string ret = string.Empty;
			// The processor's PC folder root lock is held while ParentFolder links are walked.
			lock (FileOperation.Instance.Processor.PCFolderRootSync)
			{
				// Any exception returns whatever part of the path was built before it.
				try
				{
					FolderType type = folder.MyFolderType;
					if (type == FolderType.CustomFolder || type == FolderType.SubFolder)
					{
						Folder parentFolder     = folder.ParentFolder;						
						ret = ret.Insert(0, msgFolderSeparator + Path.GetFileName(folder.TargetPath));
						// If the chain reaches a null parent while still in custom or sub folders,
						// type stays custom or sub, no case matches below, and the result starts
						// with a separator and no prefix.
						while (parentFolder != null)
						{
							type = parentFolder.MyFolderType;
							if (type != FolderType.CustomFolder && type != FolderType.SubFolder)
								break;

							ret = ret.Insert(0, msgFolderSeparator + Path.GetFileName(parentFolder.TargetPath));
							parentFolder = parentFolder.ParentFolder;
						}
					}
								
					// Types not listed here, such as Unknown, leave ret as it is.
					switch (type)
					{
						case FolderType.DownloadTray:		ret = ret.Insert(0, msgDownloadTray);																		break;
						case FolderType.FolderA:			ret = ret.Insert(0, msgDownloadTray + msgFolderSeparator + msgFolderA);										break;
						case FolderType.FolderB:			ret = ret.Insert(0, msgDownloadTray + msgFolderSeparator + msgFolderB);										break;
						case FolderType.FolderC:			ret = ret.Insert(0, msgDownloadTray + msgFolderSeparator + msgFolderC);										break;
						case FolderType.FolderD:			ret = ret.Insert(0, msgDownloadTray + msgFolderSeparator + msgFolderD);										break;
						case FolderType.FolderE:			ret = ret.Insert(0, msgDownloadTray + msgFolderSeparator + msgFolderE);										break;
						case FolderType.FolderF:			ret = ret.Insert(0, msgDownloadTray + msgFolderSeparator + msgFolderF);										break;
						case FolderType.FolderG:			ret = ret.Insert(0, msgDownloadTray + msgFolderSeparator + msgFolderG);										break;
						case FolderType.RecordingTray:		ret = ret.Insert(0, msgRecordingTary);																		break;
						case FolderType.DictationInbox:		ret = ret.Insert(0, msgInBox);																				break;
						case FolderType.DictationOutBox:	ret = ret.Insert(0, msgOutBox);																				break;
						case FolderType.DictationEmail:		ret = ret.Insert(0, msgOutBox + msgFolderSeparator + msgEMail);												break;
						case FolderType.DictationFTP:		ret = ret.Insert(0, msgOutBox + msgFolderSeparator + msgFTP);												break;
						// Sent items show as "Sent Item" in the dictation module and under
						// "Document Tray" otherwise.
						case FolderType.SentItem:			if (FileOperation.Instance.Processor.MyModuleType == DSSModuleTypes.DictationModule)
																ret = ret.Insert(0, msgSentItem);
															else
																ret = ret.Insert(0, msgDocumentTray + msgFolderSeparator + msgSentItem);								break; 
						case FolderType.Forwarded:			ret = ret.Insert(0, msgForwarded);																			break;
						case FolderType.Finished:			ret = ret.Insert(0, msgFinished);																			break;
						case FolderType.Backup:				ret = ret.Insert(0, msgBackup);																				break;
						case FolderType.RecycleBox:			ret = ret.Insert(0, msgRecycleBox);																			break;			
						case FolderType.DocumentTray:		ret = ret.Insert(0, msgDocumentTray);																		break;
						case FolderType.MyDocument:			ret = ret.Insert(0, msgDocumentTray + msgFolderSeparator + msgMyDocument);									break;
						case FolderType.DocumentOutBox:		ret = ret.Insert(0, msgDocumentTray + msgFolderSeparator + msgOutBox);										break;
						case FolderType.DocumentEMail:		ret = ret.Insert(0, msgDocumentTray + msgFolderSeparator + msgOutBox + msgFolderSeparator + msgEMail);		break;
						case FolderType.DocumentFTP:		ret = ret.Insert(0, msgDocumentTray + msgFolderSeparator + msgOutBox + msgFolderSeparator + msgFTP);			break;		
					}
				}
				catch (Exception)
				{
				}
			}

			return ret;
		}

		/// <summary>
		/// Produces the model name, the device folder's display name and the rest of the path.
		/// Example: TargetPath "E:\DSS_FLDA\sub", model "M1", FolderA: strip "E:\" to get
		/// "DSS_FLDA\sub", drop 8 characters to get "\sub", prepend "\Folder A", then prepend "M1"
		/// to give "M1\Folder A\sub".
		/// </summary>
		private string GetDeviceFolderPath(Folder folder, Device device)
		{
			if (folder == null || device == null)
				return string.Empty;

			string ret = string.Empty;
			try
			{
				string path = folder.TargetPath;
				string deviceName = string.Empty;
				// The model name is read inside the device's critical section; if that cannot be
				// entered, an empty string is returned at once.
				using (AutoCriticalSection autoCS = new AutoCriticalSection(device))
				{
					if (autoCS.IsEnable() == false)
						return string.Empty;				

					device.GetModelName(out deviceName);
				}

				ret = path.Remove(0, Path.GetPathRoot(path).Length);		//ドライブ部分を除く
				ret = ret.TrimStart(new char[] {'\\', '/'});				//先頭のスラッシュを除く
				// A remainder shorter than a device folder name is kept as it is rather than cut.
				if (ret.Length >= OperationLog.deviceFolderA.Length)
					ret = ret.Remove(0, OperationLog.deviceFolderA.Length);		//デバイスフォルダ名を除く

				// Other folder types get no folder display name, leaving only the model name and
				// the remaining path.
				switch (folder.MyFolderType)
				{
					case FolderType.FolderA: ret = ret.Insert(0, msgFolderSeparator + msgFolderA); break;
					case FolderType.FolderB: ret = ret.Insert(0, msgFolderSeparator + msgFolderB); break;
					case FolderType.FolderC: ret = ret.Insert(0, msgFolderSeparator + msgFolderC); break;
					case FolderType.FolderD: ret = ret.Insert(0, msgFolderSeparator + msgFolderD); break;
					case FolderType.FolderE: ret = ret.Insert(0, msgFolderSeparator + msgFolderE); break;
					case FolderType.FolderF: ret = ret.Insert(0, msgFolderSeparator + msgFolderF); break;
					case FolderType.FolderG: ret = ret.Insert(0, msgFolderSeparator + msgFolderG); break;
				}

				ret = ret.Insert(0, deviceName);				//デバイス名挿入
			}
			catch (Exception)
			{
			}

			return ret;
		}

		/// <summary>
		/// Maps the first eight characters after the root and leading slashes to a FolderType,
		/// comparing case-sensitively. An unrecognised name still yields a Folder of type Unknown;
		/// a path too short to hold a device folder name yields null.
		/// </summary>
		private Folder CreateDeviceFolder(string folderPath)
		{		
			if (folderPath == null)
				return null;

			Folder ret = null;
			string str = folderPath.Remove(0, Path.GetPathRoot(folderPath).Length);		//ドライブ部分を除く
			str = str.TrimStart(new char[] {'\\', '/'});								//先頭のスラッシュを除く
			if (str.Length >= OperationLog.deviceFolderA.Length)
			{
				FolderType folderType = FolderType.Unknown;
				str = str.Substring(0, OperationLog.deviceFolderA.Length);
				switch (str)
				{
					case OperationLog.deviceFolderA: folderType = FolderType.FolderA; break;
					case OperationLog.deviceFolderB: folderType = FolderType.FolderB; break;
					case OperationLog.deviceFolderC: folderType = FolderType.FolderC; break;
					case OperationLog.deviceFolderD: folderType = FolderType.FolderD; break;
					case OperationLog.deviceFolderE: folderType = FolderType.FolderE; break;
					case OperationLog.deviceFolderF: folderType = FolderType.FolderF; break;
					case OperationLog.deviceFolderG: folderType = FolderType.FolderG; break;			
				}

				// Built with a null parent and a Dictation target; the code here uses only its
				// path and type.
				ret = new Folder(null, folderPath, FoldersTargetFile.Dictation, folderType);
			}

			return ret;
		}

		/// <summary>
		/// E-mail takes precedence over FTP, and FTP is named by its profile. The delivery must be
		/// non-null, which every caller checks.
		/// </summary>
		private string GetReceiverName(Delivery delivery)
		{
			string ret = string.Empty;
			if (delivery.EMail != null)
				ret = delivery.EMail.GetReceiverName();
			else if (delivery.FTP != null && delivery.FTP.Profile != null)
				ret = delivery.FTP.Profile;

			return ret;
		}

		/// <summary>
		/// Uses the e-mail From address when set; if EMail exists but From is null, it falls
		/// through to the FTP profile.
		/// </summary>
		private string GetSenderName(Delivery delivery)
		{
			string ret = string.Empty;
			if (delivery.EMail != null && delivery.EMail.From != null)
				ret += delivery.EMail.From;
			else if (delivery.FTP != null && delivery.FTP.Profile != null)
				ret = delivery.FTP.Profile;

			return ret;
		}

		/// <summary>
		/// Alias2Dir expands an alias to a directory; if it fails, the original path is kept. A
		/// null path returns null, which the LogSetting setters turn into an empty string.
		/// </summary>
		private string PathFromOption(OptionManager option, string path)
		{
			if (path == null)
				return null;

			if (option == null)
				return path;

			string outPath = path;
			if (option.Alias2Dir(path, out outPath) == false)
				outPath = path;

			return outPath;
		}
		#endregion
	}
}

/*
 * Runs two timer-driven background jobs over the PC folder tree and provides helpers that read and
 * write per-item settings. The auto-clean/purge job deletes aged work items or moves them to the
 * recycle box. The overdue job flags sent dictations whose transcription is late. Each timer
 * handler uses its own wait handle as a one-pass-at-a-time gate: WaitOne(0) drops the tick if a
 * pass is running, Reset marks the pass busy, and a finally block Sets it again. The
 * Stop/Terminate methods disable the timer and then wait on the same handle, so a running pass
 * ends before the timer is disposed. Folder lookups are made under PCFolderRootSync and item lists
 * are read under each folder's workItemSync, always taking the root lock first, while folders
 * being edited have watching suspended.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Threading;

namespace DSS.FileOperationLib
{
	internal partial class FileOperationProcessor
	{
		internal const string DictationModuleOfflineBasePath = "[PersonalFolder]DSSPlayer\\DictationModule\\Off-line";
		internal const int SizeDssOptionItem = 3;		// オプションアイテム（サイズ指定に使用）
		private const string DEVICE_FOLDER_NAMEA = "DSS_FLDA";
		private const string DEVICE_FOLDER_NAMEB = "DSS_FLDB";
		private const string DEVICE_FOLDER_NAMEC = "DSS_FLDC";
		private const string DEVICE_FOLDER_NAMED = "DSS_FLDD";
		private const string DEVICE_FOLDER_NAMEE = "DSS_FLDE";
		private const string DEVICE_FOLDER_NAMEF = "DSS_FLDF";
		private const string DEVICE_FOLDER_NAMEG = "DSS_FLDG";
		/// <summary>
		/// Flag bits for the dwFlags argument of WNetUseConnection, combined with OR; the names
		/// match the Win32 CONNECT_* constants.
		/// </summary>
		private const int CONNECT_UPDATE_PROFILE = 0x00000001;
		private const int CONNECT_INTERACTIVE = 0x00000008;
		private const int CONNECT_PROMPT = 0x00000010;
		//ネットワークパ接続時の返り値
		private const int NO_ERROR = 0x0000;
		/// <summary>
		/// Win32 error codes that a network connection call can return; they are compared against
		/// the int result of WNetUseConnection.
		/// </summary>
		private const int ERROR_BAD_NET_NAME = 67;
		private const int ERROR_INVALID_PASSWORD = 86;
		private const int ERROR_CANCELLED = 1223;
		private const int ERROR_ACCESS_DENIED = 5;

		/// <summary>
		/// Option-manager folder type codes: root is zero, custom is a fixed code, and invalid uses
		/// all bits set, the largest uint.
		/// </summary>
		private const uint OPTIONMNG_FOLDER_TYPE_ROOT = 0x00000000;
		private const uint OPTIONMNG_FOLDER_TYPE_CUSTOM = 0x000003E8;
		private const uint OPTIONMNG_FOLDER_TYPE_INVALID = 0xFFFFFFFF;
		private const int NO_ERROR_MESSAGE = -1;

		/// <summary>ディスクスペースリストのフラグ：無視</summary>
		private const uint SPDSL_IGNORE_DISK = 0x00000001;
		/// <summary>ファイルコピー操作：は論理演算OR(|)で指定</summary>
		private const uint FILEOP_COPY = 0x00000000;

		/// <summary>フォルダ名の禁則文字</summary>
		private const string INVALID_FOLDER_PATTERN = @"[\\/:*?""<>|]";
		private const string msgAsyncCommandStartError = "AsyncCommand Start Error";
		private const string msgWorking = "Working";
		private const string msgVirtualFolder = "VirtualFolder";

		/// <summary>ファイルの属性</summary>
		private const uint FILE_ATTRIBUTE_READONLY = 0x00000001;
		/// <summary>
		/// Win32 file attribute bits; test them with a bitwise AND against an attribute value, not
		/// with equality.
		/// </summary>
		private const uint FILE_ATTRIBUTE_DIRECTORY = 0x00000010;

		//Add LogMessage ExceptStackTrace変更場所の識別用
		private const string CLASSNAME = "FileOperationProcessor";
		/// <summary>
		/// Fixed texts passed to the logger so that entries from this class can be filtered by tag.
		/// </summary>
		private const string INFO_METHOD_START = "Method_Start";
		private const string INFO_METHOD_END = "Method_End";
		private const string ERROR_INVALID_ARGUMENT = "invalid argument";
		private const string ERROR_FILE_MOVE = "file moved error";



		//Word起動ファイル判定に使用します
		private const string OFFICE_TEMP_FILE_HEAD = "~$";

		/// <summary>
		/// The three uint values below are distinct single bits, so they can be ORed into one mask
		/// and tested one by one.
		/// </summary>
		private const bool NonVPN = false;
		private const uint NEWDICTATIONITEM = 0x00000001;
		private const uint NEWDOCFOLDERMARKED = 0x00000002;
		private const uint DICTATIONCHANGED = 0x00000004;

		//Add for Auto Clean and Purge
		private System.Timers.Timer autoCleanTimer;

		/// <summary>
		/// Readonly, so it can only be assigned in a constructor or initializer and cannot be
		/// replaced later.
		/// </summary>
		private readonly OptionManagement.OptionManager myOptionmanager;
		private readonly ModuleType myModuleType;
		private readonly SystemType mySystemType;
		private OperationLog opearionLog;
		internal DSS.WorkflowLib.ComposeFileName fleNameGenerator;
		private bool isR4Compatible;
		private SubFolderCommandRequest subFolderRequest;
		private System.Threading.Thread folderWatchingNoticeThread;
		private System.Threading.Thread autoRefreshThread;
		/// <summary>
		/// The logger is fetched once, when the instance is created, and is then shared by every
		/// call on this instance.
		/// </summary>
		private DSS.DSSLogger.IDssLog logEmailFTP = DSS.DSSLogger.LogManager.GetFileLogger(DSS.DSSLogger.ComponentType.EmailFTP);
		private bool isFileMove;

		// ネットワークファイルの操作に必要なAPI
		// http://pinvoke.net/default.aspx/mpr/WNetUseConnection.html
		[System.Runtime.InteropServices.DllImport(@"mpr.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		public static extern int WNetUseConnection(
			IntPtr hwndOwner,
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]ref NETRESOURCE lpNetResource,
			string lpUserID,
			string lpPassword,
			uint dwFlags,
			System.Text.StringBuilder lpAccessName,
			ref int lpBufferSize,
			out uint lpResult
			);



		//上書きコピーチェック参照DLL
		// http://pinvoke.net/default.aspx/setupapi.SetupCreateDiskSpaceList
		[System.Runtime.InteropServices.DllImport(@"setupapi.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		private static extern IntPtr SetupCreateDiskSpaceList(
			IntPtr Reserved1,
			uint Reserved2,
			uint Flags
			);

		// http://pinvoke.net/default.aspx/setupapi.SetupAddToDiskSpaceList
		// 構造体ではなくO/Sのドライブ管理情報を経由して管理情報を作成する
		[System.Runtime.InteropServices.DllImport(@"setupapi.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		private static extern bool SetupAddToDiskSpaceList(
			IntPtr DiskSpace,
			string TargetFilespec,
			ulong FileSize,
			uint Operation,
			IntPtr Reserved1,
			uint Reserved2
			);

		//ドライブに必要な空きサイズを確認する API
		// http://pinvoke.net/default.aspx/setupapi.SetupQuerySpaceRequiredOnDrive
		[System.Runtime.InteropServices.DllImport(@"setupapi.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		private static extern bool SetupQuerySpaceRequiredOnDrive(
			IntPtr DiskSpace,
			string DriveSpec,
			out ulong SpaceRequired,
			IntPtr Reserved1,
			uint Reserved2
			);

		// 開いた管理情報を解放する API
		// http://pinvoke.net/default.aspx/setupapi.SetupDestroyDiskSpaceList
		[System.Runtime.InteropServices.DllImport(@"setupapi.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		private static extern bool SetupDestroyDiskSpaceList(
			IntPtr DiskSpace
			);

		// ネットワークファイルの判定にに必要なAPI
		// http://pinvoke.net/default.aspx/shlwapi.PathIsNetworkPath
		[System.Runtime.InteropServices.DllImport(@"shlwapi.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
		public static extern bool PathIsNetworkPath(
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPTStr)] string pszPath
			);

		// ローカルパスからネットワークパスを取得
		[System.Runtime.InteropServices.DllImportAttribute(@"mpr.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		private static extern int WNetGetConnection(
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPTStr)] string localName,
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPTStr)] System.Text.StringBuilder remoteName,
			ref int length
			);

		//wordが使用中作成するファイルパス判定に使用するAPI
		[System.Runtime.InteropServices.DllImport("kernel32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		private static extern IntPtr FindFirstFile(string lpFileName, out WIN32_FIND_DATA lpFindFileData);

		/// <summary>
		/// FindNextFile continues a search from the handle that FindFirstFile returns, and
		/// FindClose releases that handle once the search is done.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("kernel32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		private static extern bool FindNextFile(IntPtr hFindFile, out WIN32_FIND_DATA lpFindFileData);

		[System.Runtime.InteropServices.DllImport("kernel32.dll")]
		public static extern bool FindClose(IntPtr hFindFile);

		//wordファイルの認証ファイルコピー作成に使用するAPI
		[System.Runtime.InteropServices.DllImport("WordWrap.dll", EntryPoint = "#1", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		private static extern bool CreateNewWordFile(
			[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPTStr)] string templateFilePath,
			[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPTStr)] string newFilePath);


		/// <summary>
		/// AutoClean&Purge起動
		/// </summary>
		/// <returns></returns>
		internal ResultCode StartAutoCleanAndPurge()
		{
			// Calling this again while the timer exists returns at once, so the Elapsed handler is
			// never attached twice.
			if (autoCleanTimer != null)
			{
				return ResultCode.SUCCESS;
			}
			ResultCode ret = ResultCode.SUCCESS;
			try
			{
				// The first pass fires after one minute, and the handler then raises the interval
				// to one hour. AutoReset keeps the timer firing until StopAutoCleanAndPurge
				// disables it.
				autoCleanTimer = new System.Timers.Timer();
				autoCleanTimer.AutoReset = true;
				autoCleanTimer.Interval = 60000.0;//interval = 1000mSec * 60 = 1 Minute
				autoCleanTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.autoCleanTimer_Elapsed);
				autoCleanTimer.Enabled = true;
			}
			catch (System.Exception exp)
			{
				DSS.FileOperationLib.Log.Logging.Error(CLASSNAME, "StartAutoCleanAndPurge", string.Empty, exp);
				ret = ResultCode.FAILED;
			}
			return ret;
		}

		/// <summary>
		/// AutoClean&Purge終了
		/// </summary>
		/// <returns></returns>
		internal ResultCode StopAutoCleanAndPurge()
		{
			// Stopping a job that was never started, or was already stopped, counts as success.
			if (autoCleanTimer == null)
			{
				return ResultCode.SUCCESS;
			}
			DSS.FileOperationLib.Log.Logging.Warn(CLASSNAME, "StopAutoCleanAndPurge", "コマンドを停止させます");
			ResultCode ret = ResultCode.SUCCESS;
			// Requirement 2.1.4 Auto Clean&Purgeイベントを無効化し、自動整理＆自動削除イベント処理が終了するまで終了待ち
			try
			{
				// The order matters. Disabling first makes the running pass's Enabled checks stop
				// its loops early. WaitOne then blocks until that pass Sets the event. Only after
				// that is the timer disposed and nulled, so Start can build a new one. This relies
				// on the event being signaled whenever no pass is running.
				autoCleanTimer.Enabled = false;
				autoCleanProcEvent.WaitOne(Timeout.Infinite, false);
				autoCleanTimer.Dispose();
				autoCleanTimer = null;
			}
			catch (System.Exception exp)
			{
				DSS.FileOperationLib.Log.Logging.Warn(CLASSNAME, "StopAutoCleanAndPurge", string.Empty, exp);
				ret = ResultCode.FAILED;
			}
			DSS.FileOperationLib.Log.Logging.Info(CLASSNAME, "StopAutoCleanAndPurge", "コマンドを停止しました");
			return ret;
		}

		/// <summary>
		/// AutoClean&Purge Timerイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void autoCleanTimer_Elapsed(Object sender, System.Timers.ElapsedEventArgs e)
		{
			// 自動整理＆自動削除フォルダ管理情報の処理中なら終了
			if (!autoCleanProcEvent.WaitOne(0, false))
			{
				return;
			}
			// Marks a pass as running. A tick that arrives while this stays reset returns at the
			// zero-timeout WaitOne above and is dropped rather than queued.
			autoCleanProcEvent.Reset();
			try
			{
			// Every tick after the first reschedules the timer one hour ahead, so from then on
			// passes run hourly. Setting Interval also restarts the countdown.
			autoCleanTimer.Interval = 3600000.0;//interval = 1000mSec * 60 * 60 = 1 Hour

			// 自動整理＆自動削除通知を行うフォルダ情報をPCフォルダ情報より作成
			List<string> FolderListAutocleanAndPurge = new List<string>();
			// Phase one: under the root lock, collect only the target paths of non-device folders
			// whose reference has cleaning or purge enabled. Heavy per-item work then runs with
			// the lock released between folders.
			DSS.FolderLib.Folder[] foldersPC;
			DSS.FolderLib.FolderReference folderRef;

			object syncobj;
			Monitor.Enter(syncobj = PCFolderRootSync);
			try
			{
				foldersPC = GetFolders();//PCFolderList
				foreach (DSS.FolderLib.Folder folderInfo in foldersPC)
				{
					if (IsDeviceFolder(folderInfo))
					{
						continue;
					}
					folderRef = null;
					if (ResultCode.SUCCESS == CreateFolderReference(out folderRef, folderInfo))
					{
						if ((folderRef.AutoCleaning != null && folderRef.AutoCleaning.Enabled) ||
							(folderRef.AutoPurge != null && folderRef.AutoPurge.Enabled))
						{
							FolderListAutocleanAndPurge.Add(folderInfo.TargetPath);
						}
					}
				}
			}
			finally
			{
				Monitor.Exit(syncobj);
			}
			//既存フォルダ情報の取得 = GetFolder(string folderPath)

			foreach (string targetPath in FolderListAutocleanAndPurge)
			{
				// StopAutoCleanAndPurge sets Enabled to false, so the pass leaves between folders
				// rather than finishing the whole list.
				if (!autoCleanTimer.Enabled)
				{
					break;
				}
				//Requirement 2.1.2
				List<DSS.DictationLib.WorkItemProperties> wips = new List<DSS.DictationLib.WorkItemProperties>();
				// Per-folder defaults. Items are deleted completely unless the cleaning option
				// says MoveToRecycleBox. checkperiod holds months, weeks and days at index 0, 1
				// and 2.
				FolderType folderKind = FolderType.Unknown;
				DSS.FileOperationLib.CommandParams.DeleteKinds aDeleteKind = CommandParams.DeleteKinds.Deletecompletely;
				int[] checkperiod = new int[3];
				DSS.FolderLib.Folder folder = null;

				object syncobj2;
				Monitor.Enter(syncobj2 = PCFolderRootSync);
				try
				{
					// The folder and its reference are read again because settings or online state
					// may have changed since phase one. Missing, offline or no-longer-enabled
					// folders are skipped.
					folder = GetFolder(targetPath);//「shared_fn[aa].ini」からフォルダ情報取得
					if (folder == null)
					{
						continue;
					}
					if (!DSS.FolderLib.Folder.IsOnline(folder.TargetPath))
					{
						continue;
					}
					DSS.FolderLib.FolderReference refF = null;
					CreateFolderReference(out refF, targetPath);//「FolderXX.ini」からフォルダ情報取得
					if (refF == null || ((refF.AutoCleaning == null || !refF.AutoCleaning.Enabled) && (refF.AutoPurge == null || !refF.AutoPurge.Enabled)))
					{
						continue;
					}

					// Backup and recycle box folders use only the purge setting. aDeleteKind is
					// never changed on this path, so purged items are always deleted completely.
					folderKind = folderDesignFacade.GetBaseInnerType(targetPath, true);
					if ((folderKind == FolderType.Backup) || (folderKind == FolderType.RecycleBox))//Requirement 2.2.1(5)
					{
						if (!(refF.AutoPurge != null && refF.AutoPurge.Enabled && refF.AutoPurge.Condition.Period > 0))
						{
							continue;
						}

						// Only one slot is set, because a condition has a single unit. For
						// example, Unit Week with Period 2 gives checkperiod {0,2,0}.
						switch (refF.AutoPurge.Condition.Unit)
						{
							case FileOperationLib.FolderAttributes.Conditions.Units.Month:
								checkperiod[0] = (int)refF.AutoPurge.Condition.Period;
								break;
							case FileOperationLib.FolderAttributes.Conditions.Units.Week:
								checkperiod[1] = (int)refF.AutoPurge.Condition.Period;
								break;
							case FileOperationLib.FolderAttributes.Conditions.Units.Day:
								checkperiod[2] = (int)refF.AutoPurge.Condition.Period;
								break;
						}
					}
					else
					{
						// Other folders use the cleaning setting, and its option decides between a
						// move to the recycle box and a full delete.
						if (refF.AutoCleaning != null && refF.AutoCleaning.Enabled && refF.AutoCleaning.Condition.Period > 0)
						{
							switch (refF.AutoCleaning.Condition.Unit)
							{
								case FileOperationLib.FolderAttributes.Conditions.Units.Month:
									checkperiod[0] = (int)refF.AutoCleaning.Condition.Period;
									break;
								case FileOperationLib.FolderAttributes.Conditions.Units.Week:
									checkperiod[1] = (int)refF.AutoCleaning.Condition.Period;
									break;
								case FileOperationLib.FolderAttributes.Conditions.Units.Day:
									checkperiod[2] = (int)refF.AutoCleaning.Condition.Period;
									break;
							}
							aDeleteKind = (refF.AutoCleaning.Option == FileOperationLib.FolderAttributes.AutoCleaning.Options.MoveToRecycleBox) ? CommandParams.DeleteKinds.MoveToRecycleBox : CommandParams.DeleteKinds.Deletecompletely;
						}
					}
					// A zero sum means the unit was none of month, week or day, so there is no
					// period to test against.
					if ((checkperiod[0] + checkperiod[1] + checkperiod[2]) <= 0)
					{
						continue;
					}
					// A folder with no item table has nothing to age.
					if (folder.WorkItems == null)
					{
						continue;
					}

					// have to copy to list, as items are removed when being processed
					object syncobj3;
					// The items are copied into wips under the folder's item lock, because
					// DeleteWorkItemProperties removes entries from folder.WorkItems and would
					// break a live enumeration.
					Monitor.Enter(syncobj3 = folder.workItemSync);
					try
					{
						wips.AddRange(folder.WorkItems.Values);
					}
					finally
					{
						Monitor.Exit(syncobj3);
					}
				}
				finally
				{
					Monitor.Exit(syncobj2);
				}

				// 対象フォルダ名を設定
				// Requirement 2.1.1
				foreach (DSS.DictationLib.WorkItemProperties wip in wips)
				{
					try
					{
						// Interval中に変更された場合
						if (!autoCleanTimer.Enabled)
						{
							break;
						}
						// MinValue means no date applies, and such items are skipped.
						DateTime checkdate = DateTime.MinValue;
						// Requirement 2.2.1(1),(2)
						if (folderKind == FolderType.FolderA ||
							folderKind == FolderType.FolderB ||
							folderKind == FolderType.FolderC ||
							folderKind == FolderType.FolderD ||
							folderKind == FolderType.FolderE ||
							folderKind == FolderType.FolderF ||
							folderKind == FolderType.FolderG ||
							folderKind == FolderType.CustomFolder)
						{
							// In folders A to G and custom folders, only items whose status and
							// process are both Transfered are aged, by their
							// transcription-completed date. All other items keep MinValue.
							if (wip.DictationStatus == DictationStatus.Transfered && wip.DictationProcess == DictationProcess.Transfered)
							{
								checkdate = wip.TranscriptionCompletedDate;
							}
						}
						// Requirement 2.2.1(3),(4),(5)
						else
						{
							// Backup, recycle box and any other folder kinds age items by the date
							// they were last moved.
							checkdate = wip.LastMovedDate;
						}
						if (checkdate == DateTime.MinValue)
						{
							continue;
						}
						// Requirement 2.2.1(5)
						DateTime checktime = checkdate;
						// The due time is the check date plus months, weeks times seven and days.
						// An item moved on the 10th with {0,2,0} is due on the 24th and goes on
						// the first hourly pass after that. AddMonths clamps to month end, so the
						// 31st plus one month can land on the 30th.
						checktime = checktime.AddMonths(checkperiod[0]);
						checktime = checktime.AddDays(checkperiod[1] * 7);
						checktime = checktime.AddDays(checkperiod[2]);
						if (checktime < DateTime.Now)
						{
							// Each item takes the root and item locks again inside this call. An
							// exception is caught per item, so one failure does not stop the rest.
							DeleteWorkItemProperties(folder, wip, aDeleteKind);
						}
					}
					catch (Exception exp)
					{
						// exception logged
						DSS.FileOperationLib.Log.Logging.Error(CLASSNAME, "autoCleanTimer_Elapsed", string.Empty, exp);
					}
				}
			}
			}
			finally
			{
				// Set runs however the pass ends, so later ticks and StopAutoCleanAndPurge are
				// not held up by a pass that threw.
				autoCleanProcEvent.Set();
			}
		}



		// Requirement 2.1.2
		/// <summary>Requirement 2.1.2</summary>
		/// <param name="wip"></param>
		/// <returns></returns>
		private ResultCode DeleteWorkItemProperties(DSS.FolderLib.Folder folder, DSS.DictationLib.WorkItemProperties deleteItem, DSS.FileOperationLib.CommandParams.DeleteKinds deleteKinds)
		{
			// Both arguments are required; a null returns InvalidArgument without taking any lock.
			if (folder == null || deleteItem == null)
			{
				DSS.FileOperationLib.Log.Logging.Error(CLASSNAME, "DeleteWorkItemProperties", ResultCode.InvalidArgument.ToString());
				return ResultCode.InvalidArgument;
			}
			DSS.FileOperationLib.Log.Logging.Debug(CLASSNAME, "DeleteWorkItemProperties", DSS.FileOperationLib.Log.Logging.Args(deleteItem.FilePath, deleteKinds));
			ResultCode ret = ResultCode.FAILED;
			//Requirement 2.2.2 : Move to Recycle Box
			object syncobj;
			// Locks are taken in the same order as the timer pass, root first and then the
			// folder's item lock, and watching is suspended between the two.
			Monitor.Enter(syncobj = PCFolderRootSync);
			try
			{
				DSS.FolderLib.Folder folderSrc = null;
				DSS.FolderLib.Folder folderDst = null;
				// The folder is looked up again by path through the shared processor, so the live
				// instance is edited rather than the caller's copy.
				folderSrc = FileOperation.Instance.Processor.GetFolder(folder.TargetPath);
				if (folderSrc == null || folderSrc.WorkItems == null)
				{
					DSS.FileOperationLib.Log.Logging.Error(CLASSNAME, "DeleteWorkItemProperties", "Get folder:" + DSS.FileOperationLib.Log.Logging.Str(deleteItem.FolderPath));
					return ResultCode.FolderGetFailed;
				}
				// Watching on the source stays suspended for the whole operation and is resumed by
				// the finally block below on every exit path.
				folderSrc.SuspendWatch();
				try
				{
				if (deleteKinds == CommandParams.DeleteKinds.MoveToRecycleBox)
				{
					// The destination is found by type, and its watching is also suspended, but
					// only for a move.
					folderDst = FileOperation.Instance.Processor.GetFolderFromType(FolderType.RecycleBox);
					if (folderDst == null || folderDst.WorkItems == null)
					{
						DSS.FileOperationLib.Log.Logging.Error(CLASSNAME, "DeleteWorkItemProperties", "Get folder:" + FolderType.RecycleBox.ToString());
						folderSrc.ResumeWatch();
						return ResultCode.FolderGetFailed;
					}
					folderDst.SuspendWatch();
				}
				object syncobj2;
				Monitor.Enter(syncobj2 = folderSrc.workItemSync);
				try
				{
					DSS.DictationLib.WorkItemProperties fdelItem = null;
					// The item is matched by hash key in the current table. If it has already
					// gone, ret stays FAILED and nothing is changed.
					if (folderSrc.WorkItems.TryGetValue(deleteItem.GetHashKey(), out fdelItem))
					{
						//WakeUp classify delete file or move to recycle
						DSS.DictationLib.WorkItemProperties dstItem = null;
						if (deleteKinds == CommandParams.DeleteKinds.Deletecompletely)
						{
							// A full delete leaves dstItem null, which later selects the
							// deleted-item journal branch.
							ret = FileOperationUtilities.DeleteItemFileSet(fdelItem);
						}
						else
						{
							// A move copies the file set into the recycle box. AutoRename lets a
							// name clash produce a new name instead of failing, and dstItem
							// receives the new item's properties.
							DSS.FolderLib.FolderReference refDstF = new DSS.FolderLib.FolderReference(folderDst.TargetPath, folderDst.MyFolderType);
							DSS.DictationLib.WorkItemProperties ditem = null;
							FileCopyAutoConvert fileCopyAutoconv = new FileCopyAutoConvert(refDstF, fdelItem);
							fileCopyAutoconv.AutoRename = true;
							ret = fileCopyAutoconv.Execute(false, out dstItem, out ditem);
						}
						// The source entry is removed from the folder only after the delete or
						// copy has succeeded.
						if (ret == ResultCode.SUCCESS)
						{
							//Requirement 2.2.4
							folderSrc.DeleteItem(fdelItem, DSS.FolderLib.Folder.EventType.Innner);
							// Journal Log
							if (dstItem != null)
							{
								//Requirement 2.2.4
								FileOperation.Instance.Processor.OperationLog.ItemMoved(fdelItem, folderSrc, folderDst);
								// A history entry records an over-time move to trash, made by this
								// machine and user at editTime.
								EditJobHistory history = new EditJobHistory();
								DateTime editTime = System.DateTime.Now;
								history.Category = EditJobHistory.HistoryKind.AutoDictation;
								history.Kind = EditJobHistory.JobKind.MoveToTrash_OverTime;
								history.EditDate = editTime;
								history.Editor = new UserInfo(System.Environment.MachineName, System.Environment.UserName);
								history.AdditionalValue = "";
								if (dstItem.EditHistory == null) dstItem.EditHistory = new Queue<EditJobHistory>();
								dstItem.EditHistory.Enqueue(history);
								//Set WorkItemProperties By autoCleanCheckmove to RecycleInfo
								dstItem.FolderPath = folderDst.TargetPath;
								dstItem.OriginalLocation = deleteItem.FilePath;
								dstItem.DeletedDate = editTime;
								FileOperationUtilities.ChangeDictationProcessStatus(dstItem, DictationProcess.RecycleBoxSaved, DictationStatus.Transfered, true, false);
								//Update fl0000xxxx.xml
								DSS.DictationXMLLib.DictationXML fl0000XML = new DSS.DictationXMLLib.DictationXML(dstItem.FilePath, dstItem.ObjectKind);
								fl0000XML.Lock();
								try
								{
								if (fl0000XML.LoadFromManageFile())
								{
									fl0000XML.FolderPath = dstItem.FolderPath;
									fl0000XML.OriginalLocation = dstItem.OriginalLocation;
									fl0000XML.DeletedDate = dstItem.DeletedDate;
									fl0000XML.DictationProcess = dstItem.DictationProcess;
									fl0000XML.DictationStatus = dstItem.DictationStatus;
									fl0000XML.EditHistory = dstItem.EditHistory;
									fl0000XML.ValidateDictationXML(@"DeleteWorkItemProperties");
									fl0000XML.Save(dstItem);
									SetVoiceFolderItem(dstItem);
								}
								}
								finally
								{
								fl0000XML.Unlock();
								}
								//Requirement 2.2.3 Event
								if (folderDst != null)
								{
									object syncobj3;
									Monitor.Enter(syncobj3 = folderDst.workItemSync);
									try
									{
										// The new item is added to the destination's table under
										// that folder's own item lock.
										folderDst.AddItem(dstItem, DSS.FolderLib.Folder.EventType.Innner); //処理は発生している
									}
									finally
									{
										Monitor.Exit(syncobj3);
									}
								}
								//L0.67.9 move Trash fl0000.ini of rel DictationLinking
								bool src_Overdue;
								// Linked items are pointed at the new file path, or given an empty
								// string when the item was deleted.
								UpdateLinkedItemTargetFile(fdelItem, dstItem.FilePath, out src_Overdue);
							}
							else
							{
								//Journal Log
								FileOperation.Instance.Processor.OperationLog.ItemDeleted(fdelItem);
								//L0.67.9 move Trash fl0000.ini of rel DictationLinking
								bool src_Overdue;
								UpdateLinkedItemTargetFile(fdelItem, "", out src_Overdue);
							}
						}
						DSS.FileOperationLib.Log.Logging.FailedError(ret, CLASSNAME, "DeleteWorkItemProperties", ret.ToString());
					}
				}
				finally
				{
					Monitor.Exit(syncobj2);
				}
				}
				finally
				{
				// Both folders resume watching whether the operation succeeded, failed or threw.
				folderSrc.ResumeWatch();
				if (folderDst != null)
				{
					folderDst.ResumeWatch();
				}
				}
			}
			finally
			{
				Monitor.Exit(syncobj);
			}
			return ret;
		}

		/// <summary>
		/// 暗号化転送の際に使用する適用フォルダパスファイルを登録します
		/// </summary>
		/// <param name="workItem"></param>
		/// <param name="set">1段階指定における処理</param>
		/// <returns></returns>
		internal ResultCode SetEncryptedLocation(DSS.DictationLib.WorkItemProperties workItem, bool set)
		{
			if (workItem == null || workItem.FilePath == null)
			{
				return ResultCode.InvalidArgument;
			}
			ResultCode ret = ResultCode.FAILED;
			try
			{
				// The field is cleared first, so set=false stores an empty location both on the
				// item and in the XML.
				workItem.EncryptedLocation = string.Empty;
				if (set)
				{
					workItem.EncryptedLocation = GetSelectFolderPath(workItem.FolderPath);
				}
				DSS.DictationXMLLib.DictationXML xml = new DSS.DictationXMLLib.DictationXML(workItem.FilePath, workItem.ObjectKind);
				xml.Lock();
				try
				{
				// If the management file cannot be loaded, ret stays FAILED even though
				// workItem.EncryptedLocation has already been changed.
				if (xml.LoadFromManageFile())
				{
					xml.EncryptedLocation = workItem.EncryptedLocation;
					xml.ValidateDictationXML(@"SetEncryptedLocation");
					ret = xml.Save(workItem) ? ResultCode.SUCCESS : ResultCode.FileSaveError;
				}
				}
				finally
				{
				xml.Unlock();
				}
			}
			catch (Exception exp)
			{
				// Exceptions are logged and FAILED is returned.
				DSS.FileOperationLib.Log.Logging.Error(CLASSNAME, "SetEncryptedLocation", string.Empty, exp);
			}
			return ret;
		}

		/// <summary>
		/// 暗号化転送の際に使用する暗号パスワードファイルを登録します
		/// </summary>
		/// <param name="workItem"></param>
		/// <param name="decryptPassword"></param>
		/// <returns></returns>
		internal ResultCode SaveRoutingPassword(DSS.DictationLib.WorkItemProperties workItem, string decryptPassword)
		{
			if (workItem == null || workItem.FilePath == null)
			{
				return ResultCode.InvalidArgument;
			}

			if (String.IsNullOrEmpty(decryptPassword))
			{
				return ResultCode.InvalidArgument;
			}


			ResultCode ret = ResultCode.FAILED;
			try
			{
				// A password is written only for items whose reply encryption targets WordFile.
				// For any other item the method returns FAILED without touching the XML.
				if (workItem.ReplyEncryption != null && workItem.ReplyEncryption.EncryptionType == ReplyEncryption.EncryptionPlace.WordFile)
				{
					DSS.DictationXMLLib.DictationXML xml = new DSS.DictationXMLLib.DictationXML(workItem.FilePath, workItem.ObjectKind);
					xml.Lock();
					try
					{
					if (xml.LoadFromManageFile())
					{
						// An existing password is never overwritten. In that case nothing is saved
						// and ret stays FAILED.
						if (String.IsNullOrEmpty(workItem.ReplyEncryption.Password))
						{
							workItem.ReplyEncryption.Password = decryptPassword;
							xml.RoutingAttribute = workItem.ReplyEncryption;
							xml.ValidateDictationXML(@"SaveRoutingPassword");
							ret = xml.Save(workItem) ? ResultCode.SUCCESS : ResultCode.FileSaveError;
						}
					}
					}
					finally
					{
					xml.Unlock();
					}
				}

			}
			catch (Exception exp)
			{
				DSS.FileOperationLib.Log.Logging.Error(CLASSNAME, "SetRoutingPassword", string.Empty, exp);
			}
			return ret;
		}

		/// <summary>
		/// 文書パスワードをフォルダ設定から取得する
		/// </summary>
		/// <param name="workItem"></param>
		/// <param name="password"></param>
		/// <returns></returns>
		internal ResultCode GetDefaultDecryptPassword(DSS.DictationLib.WorkItemProperties workItem, out string password)
		{
			password = null;
			if (workItem == null || workItem.FilePath == null)
			{
				return ResultCode.InvalidArgument;
			}
			ResultCode ret = ResultCode.FAILED;
			try
			{
				if (string.IsNullOrEmpty(password))
				{
					// The result code is ignored; success is decided only by whether a non-empty
					// password came back.
					GetDecryptPasswordFromFolder(workItem.FolderPath, out password);
				}
			}
			catch (Exception)
			{
			}
			// Empty is turned into null, so callers see either null with FAILED or a non-empty
			// password with SUCCESS. Exceptions are swallowed and end the same way.
			if (string.IsNullOrEmpty(password))
			{
				password = null;
			}
			else
			{
				ret = ResultCode.SUCCESS;
			}
			return ret;
		}

		/// <summary>
		/// 文書パスワードをフォルダを取得する
		/// </summary>
		/// <param name="folderPath"></param>
		/// <param name="password"></param>
		/// <returns></returns>
		internal ResultCode GetDecryptPasswordFromFolder(string folderPath, out string password)
		{
			password = null;
			if (string.IsNullOrEmpty(folderPath))
			{
				return ResultCode.InvalidArgument;
			}
			ResultCode ret = ResultCode.FAILED;
			try
			{
				DSS.FolderLib.FolderReference refF = null;
				CreateFolderReference(out refF, folderPath);
				// A password is returned only if the folder's password setting is enabled. Outside
				// the transcription module it is also held back when AutoEncryption exists but is
				// disabled.
				if (refF != null && refF.Password != null && refF.Password.Enabled)
				{
					if (MyModuleType == ModuleType.TranscriptionModule || refF.AutoEncryption == null || (refF.AutoEncryption != null && refF.AutoEncryption.Enabled))
					{
						password = refF.Password.PasswordIs;
					}
				}
			}
			catch (Exception)
			{
			}
			if (string.IsNullOrEmpty(password))
			{
				password = null;
			}
			else
			{
				ret = ResultCode.SUCCESS;
			}
			return ret;
		}


		#region Expire Check For Trancriptionist Border 20

		private System.Timers.Timer monitorTimer;
		/// <summary>
		/// Counts timer ticks between overdue checks.
		/// </summary>
		private uint _OverdueCount;

		/// <summary>
		/// 期限切れチェックタイマー起動
		/// </summary>
		/// <returns></returns>
		internal ResultCode InitializeMonitor()
		{
			// Only the transcription module runs the overdue check. Other modules return success
			// without creating a timer.
			if (MyModuleType == ModuleType.TranscriptionModule)
			{
				DSS.FileOperationLib.Log.Logging.Info(CLASSNAME, "InitializeMonitor", "「送信済みDictaionのTranscription期限切れチェック」の対象モジュールです");
			}
			else
			{
				DSS.FileOperationLib.Log.Logging.Info(CLASSNAME, "InitializeMonitor", "「送信済みDictaionのTranscription期限切れチェック」の対象外モジュールです");
				return ResultCode.SUCCESS;
			}

			if (monitorTimer != null)
			{
				return ResultCode.SUCCESS;
			}
			ResultCode ret = ResultCode.SUCCESS;
			// Starting at 5 makes the first tick, after one minute, run the check. The handler
			// then sets the count to 0 and increments it to 1. Ticks 2 to 5 raise it back to 5, so
			// the check runs on ticks 1, 6, 11 and so on, every five minutes.
			_OverdueCount = 5;
			try
			{
				monitorTimer = new System.Timers.Timer();
				monitorTimer.AutoReset = true;
				monitorTimer.Interval = 60000.0;//interval = 1000mSec * 60 = 1 Minute
				monitorTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.monitorTimer_Elapsed);
				monitorTimer.Enabled = true;
			}
			catch (System.Exception exp)
			{
				DSS.FileOperationLib.Log.Logging.Error(CLASSNAME, "InitializeMonitor", string.Empty, exp);
				ret = ResultCode.FAILED;
			}
			return ret;
		}

		/// <summary>
		/// 期限切れチェック終了
		/// </summary>
		/// <returns></returns>
		internal ResultCode TerminateMonitor()
		{
			if (monitorTimer == null)
			{
				return ResultCode.SUCCESS;
			}
			DSS.FileOperationLib.Log.Logging.Warn(CLASSNAME, "TerminateMonitor", "コマンドを停止させます");
			ResultCode ret = ResultCode.SUCCESS;
			// 送信済みDictationのTranscription期限切れチェック処理が終了するまで終了待ち
			try
			{
				monitorTimer.Enabled = false;
				// Waits for a running check to finish before the timer is disposed, the same gate
				// pattern as StopAutoCleanAndPurge.
				monitorProcEvent.WaitOne(Timeout.Infinite, false);
				monitorTimer.Dispose();
				monitorTimer = null;
			}
			catch (System.Exception exp)
			{
				DSS.FileOperationLib.Log.Logging.Warn(CLASSNAME, "TerminateMonitor", string.Empty, exp);
				ret = ResultCode.FAILED;
			}
			DSS.FileOperationLib.Log.Logging.Info(CLASSNAME, "TerminateMonitor", "コマンドを停止しました");
			return ret;
		}

		/// <summary>
		/// 期限切れチェックタイマーイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void monitorTimer_Elapsed(Object sender, System.Timers.ElapsedEventArgs e)
		{
			if (!monitorProcEvent.WaitOne(0, false))
			{
				return;
			}
			// Marks the check busy; a tick that arrives meanwhile is dropped by the zero-timeout
			// wait.
			monitorProcEvent.Reset();
			try
			{
				if (_OverdueCount == 5)
				{
					NoticeOverdueDictation();
					_OverdueCount = 0;
				}
				_OverdueCount++;
			}
			finally
			{
				monitorProcEvent.Set();
			}
		}

		/// <summary>
		/// 期限切れチェック
		/// </summary>
		/// <returns></returns>
		private void NoticeOverdueDictation()
		{
			DSS.FileOperationLib.Log.Logging.Info(CLASSNAME, "NoticeOverdueDictation", "送信済みDictaionのTranscription期限切れチェックを行います");
			DSS.FolderLib.Folder folderSentItem;
			object syncobj;
			Monitor.Enter(syncobj = PCFolderRootSync);
			try
			{
				// Only the folder lookup runs under the root lock; the check itself runs after
				// that lock is released.
				folderSentItem = GetFolderFromType(FolderType.SentItem);
				if (folderSentItem == null)
				{
					return;
				}
			}
			finally
			{
				Monitor.Exit(syncobj);
			}
			// The timer path passes true, so each flagged item is also reported through
			// ChangeItem.
			CheckOverdueDictation(folderSentItem, true);
			DSS.FileOperationLib.Log.Logging.Info(CLASSNAME, "NoticeOverdueDictation", "送信済みDictaionのTranscription期限切れチェックを終了します");
		}

		/// <summary>
		/// 期限切れチェック （外部から呼ばれる）
		/// </summary>
		/// <param name="folderSentItem"></param>
		/// <returns></returns>
		internal void CheckOverdueDictation(DSS.FolderLib.Folder folderSentItem)
		{
			if (MyModuleType == ModuleType.TranscriptionModule)
			{
				DSS.FileOperationLib.Log.Logging.Info(CLASSNAME, "CheckOverdueDictation", "「送信済みDictaionのTranscription期限切れチェック」の対象モジュールです");
			}
			else
			{
				DSS.FileOperationLib.Log.Logging.Info(CLASSNAME, "CheckOverdueDictation", "「送信済みDictaionのTranscription期限切れチェック」の対象外モジュールです");
				return;
			}
			DSS.FileOperationLib.Log.Logging.Info(CLASSNAME, "CheckOverdueDictation", "送信済みDictaionのTranscription期限切れチェックを行います");
			// The external path flags items without raising ChangeItem notices.
			CheckOverdueDictation(folderSentItem, false);
			DSS.FileOperationLib.Log.Logging.Info(CLASSNAME, "CheckOverdueDictation", "送信済みDictaionのTranscription期限切れチェックを終了します");
		}

		/// <summary>
		/// 期限切れチェック
		/// </summary>
		/// <param name="folderSentItem"></param>
		/// <returns></returns>
		private void CheckOverdueDictation(DSS.FolderLib.Folder folderSentItem, Boolean isNotice)
		{
			if (folderSentItem == null)
			{
				DSS.FileOperationLib.Log.Logging.Error(CLASSNAME, "CheckOverdueDictation", "Folderにnullが指定されています");
				return;
			}
			// Only the sent items folder is checked; any other type is logged and ignored.
			if (folderSentItem.MyFolderType != FolderType.SentItem)
			{
				DSS.FileOperationLib.Log.Logging.Warn(CLASSNAME, "CheckOverdueDictation", string.Format("FolderTypeがSentItemではありません。FolderType : {0}", folderSentItem.MyFolderType));
				return;
			}

			uint dueHours;
			// When the setting is off or cannot be read, no check runs.
			if (false == GetOverdueSetting(out dueHours))
			{
				return;
			}

			folderSentItem.SuspendWatch();
			try
			{
			object syncobj;
			Monitor.Enter(syncobj = folderSentItem.workItemSync);
			try
			{
				ArrayList overdueItems;
				// The list of overdue items is built and marked under the folder's item lock, with
				// watching suspended until the finally block.
				GetOverdueDictations(folderSentItem, dueHours, out overdueItems);
				for (int idx = 0; idx < overdueItems.Count; idx++)
				{
					DSS.DictationLib.WorkItemProperties itemProp = (DSS.DictationLib.WorkItemProperties)overdueItems[idx];
					// Overdue is only ever set to true here; this code never clears it.
					itemProp.Overdue = true;
					if (isNotice)
					{
						folderSentItem.ChangeItem(itemProp, DSS.FolderLib.Folder.EventType.Innner);
					}
				}
			}
			finally
			{
				Monitor.Exit(syncobj);
			}
			}
			finally
			{
			folderSentItem.ResumeWatch();
			}
		}

		/// <summary>
		/// 期限切れ 通知時間の取得
		/// </summary>
		/// <param name="dueHours"></param>
		/// <returns></returns>
		internal bool GetOverdueSetting(out uint dueHours)
		{
			// dueHours stays 0 whenever false is returned. The on/off switch and the hour count
			// come from two separate fields of the receive settings.
			dueHours = 0;
			OptionManagement.CfgWfReceive cfgWfReceive;
			OptionManagement.Return ret = ((OptionManagement.IOptionManager)MyOptionmanager).GetCfgWfReceive(out cfgWfReceive);
			if (ret != OptionManagement.Return.SUCCESS || cfgWfReceive == null)
			{
				DSS.FileOperationLib.Log.Logging.Error(CLASSNAME, "GetOverdueSetting", "「送信済みDictaionのTranscription期限切れチェック」の設定を正常に取得できません");
				return false;
			}
			if (cfgWfReceive.uiOverdueTranscription == 0)
			{
				DSS.FileOperationLib.Log.Logging.Info(CLASSNAME, "GetOverdueSetting", "「送信済みDictaionのTranscription期限切れチェック」が設定されていません");
				return false;
			}
			dueHours = cfgWfReceive.uiOverdueTranscriptionHours;
			return true;
		}

		/// <summary>
		/// 期限切れチェックを行う対象か判別する
		/// </summary>
		/// <param name="workItem"></param>
		/// <returns></returns>
		internal bool IsValidSentDictation(DSS.DictationLib.WorkItemProperties workItem)
		{
			// workItem must not be null. An item qualifies only if it is a Dictation with no link
			// path and its last send did not fail and has a delivery date. Each failing test
			// returns false.
			if (workItem.ObjectKind != DSS.DictationXMLLib.WorkItemKind.Dictation)
			{
				return false;
			}
			if (!String.IsNullOrEmpty(workItem.LinkFilePath))
			{
				return false;
			}
			if (workItem.LastSentInfo == null)
			{
				return false;
			}
			if (workItem.LastSentInfo.Failed == true)
			{
				return false;
			}
			if (workItem.LastSentInfo.DelivDate == DateTime.MinValue)
			{
				return false;
			}
			return true;
		}
		#endregion
	}
}

/*
 * Keeps the set of work items seen in one folder, keyed by each item's hash key, and turns file
 * events into queued add, change and delete notices that callers drain through the Get*Notice
 * methods. Initialize must run first: it registers the path with the shared FolderWatcherManager
 * (subfolders excepted) and creates the NotifyEventControler, without which every notice call does
 * nothing or yields null. AddItem, ChangeItem and DeleteItem update the dictionary under
 * workItemSync and queue notices after releasing the lock. Last-write times of the file and its
 * management file, read through FindFirstFile, decide whether a watcher event is a real change.
 * DeviceFolder checks only that the directory exists and never starts a watcher.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using DSS;
using DSS.CFAWrapperLib;
using DSS.DictationLib;
using DSS.DictationXMLLib;
using DSS.FileOperationLib;
using DSS.FileOperationLib.Log;
using DSS.UtilityLib;
using DSS.WorkflowLib;

namespace DSS.FolderLib
{
	using ResultCode = DSS.FileOperationLib.ResultCode;
	/// <summary>
	/// The watcher, notice controller and suspend counter are NonSerialized, so a deserialized
	/// instance has none of them until Initialize runs again.
	/// </summary>
	[Serializable]
	class Folder
	{
		#region Class variable

		private const String className = "Folder";
		/// <summary>
		/// Only FolderWatcher makes AddItem and ChangeItem skip items whose timestamps are
		/// unchanged; the other values always store and notify.
		/// </summary>
		internal enum EventType
		{
			FolderWatcher = 0,
			RefreshAllItem,
            Innner,
		}
		internal readonly Folder parentFolder;
		protected readonly FoldersTargetFile targetType;
		protected readonly String version;
		/// <summary>
		/// Can stay null when the four-argument constructor is used; the Extentions setter replaces
		/// null with an empty list.
		/// </summary>
		protected ArrayList extentions;
		protected readonly String targetPath;

		protected readonly DSS.FileOperationLib.FolderType myFolderType;
		/// <summary>
		/// FindFirstFile returns this handle value when no file matches or the call fails.
		/// </summary>
		private static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);

		/// <summary>
		/// Keyed by WorkItemProperties.GetHashKey(); the item methods read and write it only while
		/// holding workItemSync.
		/// </summary>
		protected Dictionary<string, WorkItemProperties> workItems = new Dictionary<string, WorkItemProperties>();
		/// <summary>
		/// Internal so that other code can lock the same object while reading WorkItems.
		/// </summary>
		internal object workItemSync = new object();

		/// <summary>
		/// These three totals are only stored here; nothing in this class computes them.
		/// </summary>
		protected long contents;
		protected long size;
		protected long sizeOnDisk;

        /// <summary>
        /// The setter stores a trimmed value or null, and the getter maps null back to an empty
        /// string.
        /// </summary>
        protected String offlinePath = String.Empty;

		protected bool onlineStatus = true;

		protected DateTime created = DateTime.MinValue;

		[NonSerialized]
		protected FolderWatcher folderWatcher;
		[NonSerialized]
		protected NotifyEventControler myNotifyEventControler;
		/// <summary>
		/// Counts nested SuspendWatch calls; only the first call actually pauses the watcher.
		/// </summary>
		[NonSerialized]
		protected int suspendCount;

		#endregion

		#region Constructor

		/// <summary>
		/// Sets extentions directly after the chained constructor, so no watcher update happens
		/// here.
		/// </summary>
		internal Folder(Folder parentFolder, String folderPath, FoldersTargetFile targetType, FolderType myFolderType, ArrayList extentions) : this(parentFolder, folderPath, targetType, myFolderType)
		{
			this.extentions = extentions;
		}

		internal Folder(Folder parentFolder, String folderPath, FoldersTargetFile targetType, FolderType myFolderType)
		{
			this.parentFolder = parentFolder;
			// A null path becomes empty, which Initialize then rejects.
			this.targetPath = (folderPath != null) ? folderPath : String.Empty;
			this.targetType = targetType;
			this.myFolderType = myFolderType;
			this.version = Application.ProductVersion;
		}

		#endregion

		#region プロパティ

		/// <summary>
		/// The setter swaps the whole dictionary without taking workItemSync.
		/// </summary>
		internal Dictionary<string, WorkItemProperties> WorkItems
		{
			get { return this.workItems; }
			set { this.workItems = value; }
		}

		internal FoldersTargetFile TargetType
		{
			get	{ return targetType; }
		}

		internal String Version
		{
			get	{ return version;}
		}

		internal ArrayList Extentions
		{
			get	{ return extentions; }
			set
			{
				// Null becomes an empty list so later code and the watcher never receive null.
				extentions = (value != null) ? value : new ArrayList();

				// ファイルフィルタが変更されたら、監視スレッドにデータを更新する
				if (folderWatcher != null)
				{
					// Pushes the new filter to a running watcher so it applies without restarting.
					folderWatcher.UpdateExtentions(extentions);
				}
			}
		}

		internal String TargetPath
		{
			get	{ return this.targetPath; }
		}

		internal String OfflinePath
		{
			get
			{
				String result = offlinePath;
				if (String.IsNullOrEmpty(result))
				{
					result = String.Empty;
				}
				return result;
			}
			set
			{
				try
				{
					// A whitespace value such as "  " is neither null nor empty, so it is trimmed
					// to "" and stored; EffectivePath then still falls back to targetPath.
					if (!String.IsNullOrEmpty(value))
					{
						offlinePath = value.Trim();
					}
					else
					{
						offlinePath = null;
					}
				}
				catch (Exception ex)
				{
					// On failure the previous offlinePath is kept.
					Logging.Error(Folder.className, "OfflinePath", ((value != null) ? value : "(null)"), ex);
				}
			}
		}

		/// <summary>
		/// Example: with onlineStatus false and offlinePath "D:\\cache", this yields "D:\\cache";
		/// if either condition fails it yields targetPath.
		/// </summary>
		internal String EffectivePath
		{
			get
			{
				String path = this.targetPath;

				if ((onlineStatus == false) && (String.IsNullOrEmpty(offlinePath) == false))
				{
					path = offlinePath;
				}

				return path;
			}
		}

		internal FolderType MyFolderType
		{
			get	{ return myFolderType; }
		}

		internal bool OnlineStatus
		{
			get	{ return this.onlineStatus; }
			set	{ this.onlineStatus = value; }
		}

		internal Folder ParentFolder
		{
			get	{ return this.parentFolder; }
		}

		internal long Contents
		{
			get	{ return this.contents; }
			set	{ this.contents = value;}
		}

		internal long Size
		{
			get	{ return this.size; }
			set	{ this.size = value; }
		}

		internal long SizeOnDisk
		{
			get	{ return this.sizeOnDisk; }
			set	{ this.sizeOnDisk = value; }
		}

		/// <summary>
		/// Defaults to DateTime.MinValue until something assigns a creation date.
		/// </summary>
		internal DateTime CratedDate
		{
			get	{ return this.created; }
			set	{ this.created = value; }
		}

		#endregion

		#region Windows API

		/// <summary>
		/// Used only to read a file's last-write time from its find data without opening the file.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint="FindFirstFile", CharSet=System.Runtime.InteropServices.CharSet.Auto)] 
		private static extern IntPtr FindFirstFile(String lpFileName, out WIN32_FIND_DATA lpFindFileData); 

		[DllImport("kernel32.dll", EntryPoint="FindClose")]
		public static extern Boolean FindClose(IntPtr hFindFile); 

		/// <summary>
		/// The field order and fixed string sizes must match the native structure, or the
		/// marshalled timestamps would be read from the wrong offsets.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Auto)] 
		private struct WIN32_FIND_DATA 
		{ 
			public UInt32 dwFileAttributes; 
			public System.Runtime.InteropServices.ComTypes.FILETIME ftCreationTime; 
			public System.Runtime.InteropServices.ComTypes.FILETIME ftLastAccessTime; 
			public System.Runtime.InteropServices.ComTypes.FILETIME ftLastWriteTime; 
			public UInt32 nFileSizeHigh; 
			public UInt32 nFileSizeLow; 
			public UInt32 dwReserved0; 
			public UInt32 dwReserved1; 
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=260)]
			public string cFileName; 
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=14)] 
			public string cAlternateFileName; 
		}

		#endregion

		#region Public, Internal method

		/// <summary>
		/// ネットワークドライブかどうか判定します。
		/// </summary>
		/// <param name="path">パス</param>
		/// <returns>ネットワークドライブのとき true を返します。</returns>
		internal static bool IsNetworkFolder(String path)
		{
			// An empty or null path returns false without consulting FolderAccessChecker.
			Boolean result = false;

			if (String.IsNullOrEmpty(path) == false)
			{
				result = FolderAccessChecker.GetInstance().IsNetwork(path);
			}

			return result;
		}

		/// <summary>
		/// キャッシュされた情報を使用してネットワークフォルダのオンラインチェックを実行します。
		/// </summary>
		/// <param name="path">パス</param>
		/// <returns>オンラインの場合は true を返します。</returns>
		internal static bool IsOnline(String path)
		{
			// Passes false so the checker may answer from its cache instead of probing the path.
			return IsOnline(path, false);
		}

		/// <summary>
		/// ネットワークフォルダのオンラインチェックを実行します。
		/// </summary>
		/// <param name="path">パス</param>
		/// <param name="check">キャッシュされた情報を使用しない場合は true を指定します。</param>
		/// <returns>オンラインの場合は true を返します。</returns>
		internal static bool IsOnline(String path, Boolean check)
		{
			Boolean result = false;

			if (String.IsNullOrEmpty(path) == false)
			{
				result = FolderAccessChecker.GetInstance().IsOnline(path, check);
			}

			return result;
		}

		/// <summary>
		/// 監視スレッドを開始してイベント通知を開始します。
		/// </summary>
		/// <param name="extentions">監視対象にする拡張子を格納した ArrayList</param>
		internal virtual Boolean Initialize(ArrayList extentions)
		{
			// 拡張子が null の場合は空の配列とする
			if (Extentions == null)
			{
				Extentions = new ArrayList();
			}

			Extentions = extentions;

			// An empty path or one over 250 characters fails before any watcher or controller is
			// created, so all notice methods stay inert.
			if ((String.IsNullOrEmpty(targetPath) == true) || (targetPath.Length > 250))
			{
				return false;
			}

			// Subfolders get no watcher of their own, and an existing watcher prevents registering
			// the same path twice.
			if ((this.myFolderType != FolderType.SubFolder) && (folderWatcher == null))
			{
				FolderWatcherManager manager = FolderWatcherManager.GetInstance();
				manager.AddFolder(this.targetPath, extentions);

				// The watcher is fetched back from the manager, which owns it; Terminate releases
				// it through the manager.
				folderWatcher = manager.GetFolderWatcher(this.targetPath);
			}

			// イベント通知クラスを取得する
			myNotifyEventControler = new NotifyEventControler();

			Logging.Info(className, "Initialize", this.targetPath);

			return true;
		}

		/// <summary>
		/// 監視スレッドを中止してイベント通知を中止します。
		/// </summary>
		internal virtual void Terminate()
		{
			// Only the watcher is released; the notice controller stays, so queued notices can
			// still be read after Terminate.
			if (folderWatcher != null)
			{
				FolderWatcherManager.GetInstance().RemoveFolder(this.targetPath);
				folderWatcher = null;
			}
		}

		/// <summary>
		/// イベント通知を一時停止します。
		/// </summary>
		/// <returns>成功した場合は true</returns>
		internal virtual Boolean SuspendWatch()
		{
			Boolean result = true;

			// Example: two SuspendWatch calls pause once and leave the count at 2; if the first
			// pause fails, the count stays 0 and false is returned.
			if (suspendCount == 0)
			{
				FolderWatcherManager manager = FolderWatcherManager.GetInstance();
				if (manager.PauseWatch(this.targetPath, true) == ResultCode.SUCCESS)
				{
					suspendCount++;
				}
				else
				{
					result = false;
				}
			}
			else
			{
				suspendCount++;
			}

			return result;
		}

		/// <summary>
		/// 一時停止中のイベント通知を再開します。
		/// </summary>
		/// <returns>成功した場合は true</returns>
		internal virtual Boolean ResumeWatch()
		{
			Boolean result = true;

			// A single ResumeWatch resets the count to 0 however many suspends preceded it; with
			// the count already 0 it returns true and calls nothing.
			if (suspendCount > 0)
			{
				FolderWatcherManager manager = FolderWatcherManager.GetInstance();
				if (manager.PauseWatch(this.targetPath, false) == ResultCode.SUCCESS)
				{
					suspendCount = 0;
				}
				else
				{
					result = false;
				}
			}

			return result;
		}

		/// <summary>
		/// 新規のファイルがあったときに通知する情報を取得します。
		/// </summary>
		/// <param name="remove">取得した通知情報を削除する場合は true</param>
		/// <param name="itemList">追加されたファイルの情報を格納した List</param>
		internal virtual void GetAddNotice(bool remove, out List<WorkItemProperties> itemList)
		{
			// Callers get null, not an empty list, when Initialize has not created a controller.
			itemList = null;
			if (myNotifyEventControler != null)
			{
				myNotifyEventControler.GetAddNotice(remove, out itemList);
			}
			return;
		}

		/// <summary>
		/// ファイルが変更されたときに通知する情報を取得します。
		/// </summary>
		/// <param name="remove">取得した通知情報を削除する場合は true</param>
		/// <param name="itemList">変更されたファイルの情報を格納した List</param>
		internal virtual void GetChangeNotice(bool remove, out List<WorkItemProperties> itemList)
		{
			itemList = null;

			if (myNotifyEventControler != null)
			{
				myNotifyEventControler.GetChangeNotice(remove, out itemList);
			}

			return;
		}

		/// <summary>
		/// ファイルを削除したことを通知する情報を取得します。
		/// </summary>
		/// <param name="remove">取得した通知情報を削除する場合は true</param>
		/// <param name="itemList">削除したファイルの情報を格納した List</param>
		internal virtual void GetDeleteNotice(bool remove, out List<WorkItemProperties> itemList)
		{
			itemList = null;

			if (myNotifyEventControler != null)
			{
				myNotifyEventControler.GetDeleteNotice(remove, out itemList);
			}

			return;
		}

		/// <summary>
		/// その他の通知情報を取得します。
		/// </summary>
		/// <param name="remove">取得した通知情報を削除する場合は true</param>
		/// <param name="itemList">その他のイベント情報を格納した List</param>
		internal virtual void GetOtherNotice(bool remove, out List<string> itemList)
		{
			itemList = null;

			if (myNotifyEventControler != null)
			{
				myNotifyEventControler.GetOtherNotice(remove, out itemList);
			}

			return;
		}

		/// <summary>
		/// その他の通知情報を登録します。
		/// </summary>
		/// <param name="filePath">イベントが発生したファイルのパス</param>
		internal virtual void RegisterOtherNotice(String filePath)
		{
			if (myNotifyEventControler != null)
			{
				myNotifyEventControler.RegisterOtherNotice(filePath);
			}

			return;
		}

		#endregion Public, Internal method

		/// <summary>
		/// Timestamps are read before the lock so file system calls do not hold up other threads
		/// waiting on workItemSync.
		/// </summary>
		internal virtual Boolean AddItem(WorkItemProperties targetItem, EventType eventType)
		{
			if ((WorkItems == null) || (targetItem == null))
			{
				return false;
			}

			String methodName = String.Format("AddItem ({0})", eventType);
			Logging.Info(className, methodName, Logging.Args(targetItem.FilePath));

            SetLastWriteTime(targetItem);

			WorkItemProperties item = null;

			lock (workItemSync)
			{
				try
				{
					// Items with the same hash key replace one another in the dictionary.
					String key = targetItem.GetHashKey();

					WorkItems.TryGetValue(key, out item);

					bool checkResult = true;
					// For watcher events, an already known item with identical file and
					// management-file timestamps is ignored, filtering out repeated notifications
					// for the same write.
					if (eventType == EventType.FolderWatcher)
					{
						checkResult = false;
						if (item == null)
						{
							// ファイルが見つからないので追加する
							checkResult = true;
						}
                        else if (IsDiffer(targetItem, item))
						{
							// 最終更新日時が違うので変更扱いにして通知する
							checkResult = true;
						}
					}
					if (!checkResult)
					{
						// Returning true here queues no notice; the lock is released on leaving
						// the block.
						return true;
					}

					this.WorkItems[key] = targetItem;
				}
				catch (Exception ex)
				{
					// If storing fails the exception is only logged and notices below are still
					// queued, based on whatever TryGetValue found.
					Logging.Error(className, methodName, String.Empty, ex);
				}
			}

			// Notices are queued outside the lock, so the controller is never called while
			// workItemSync is held.
			if (myNotifyEventControler != null)
			{
				// A previously known key becomes a change notice; a new key becomes an add notice
				// and cancels any pending change or delete for the same item so only the add is
				// reported.
				if (item != null)
				{
					myNotifyEventControler.RegisterChangeNotice(targetItem);
				}
				else
				{
					myNotifyEventControler.RegisterAddNotice(targetItem);
					myNotifyEventControler.RemoveChangeNotice(targetItem);
					myNotifyEventControler.RemoveDeleteNotice(targetItem);
				}
			}

			return true;
		}

		/// <summary>
		/// Follows exactly the same rules as AddItem, so a change for an unknown item is reported
		/// as an add.
		/// </summary>
		internal virtual Boolean ChangeItem(WorkItemProperties targetItem, EventType eventType)
		{
			if ((WorkItems == null) || (targetItem == null))
			{
				return false;
			}

			String methodName = String.Format("ChangeItem ({0})", eventType);
			Logging.Info(className, methodName, Logging.Args(targetItem.FilePath));

            SetLastWriteTime(targetItem);

			WorkItemProperties item = null;
			lock (workItemSync)
			{
				try
				{
					String key = targetItem.GetHashKey();

					WorkItems.TryGetValue(key, out item);
					bool checkResult = true;
					if (eventType == EventType.FolderWatcher)
					{
						checkResult = false;
						if (item == null)
						{
							// ファイルが見つからないので追加する
							checkResult = true;
						}
						else if (IsDiffer(targetItem, item))
						{
							// 最終更新日時が違うので変更扱いにして通知する
							checkResult = true;
						}
					}
					if (!checkResult)
					{
						return true;
					}

					this.WorkItems[key] = targetItem;
				}
				catch (Exception ex)
				{
					Logging.Error(className, methodName, String.Empty, ex);
				}
			}

			if (myNotifyEventControler != null)
			{
				if (item != null)
				{
					myNotifyEventControler.RegisterChangeNotice(targetItem);
				}
				else
				{
					myNotifyEventControler.RegisterAddNotice(targetItem);
					myNotifyEventControler.RemoveChangeNotice(targetItem);
					myNotifyEventControler.RemoveDeleteNotice(targetItem);
				}
			}

			return true;
		}

		/// <summary>
		/// Removes the key whether or not it was present and always returns true for non-null
		/// input.
		/// </summary>
		internal virtual Boolean DeleteItem(WorkItemProperties targetItem, EventType eventType)
		{
			if ((WorkItems == null) || (targetItem == null))
			{
				return false;
			}

			String methodName = String.Format("DeleteItem ({0})", eventType);
			Logging.Info(className, methodName, Logging.Args(targetItem.FilePath));

			lock (workItemSync)
			{
				try
				{
					WorkItems.Remove(targetItem.GetHashKey());
				}
				catch (Exception ex)
				{
					Logging.Error(className, methodName, String.Empty, ex);
				}
			}


			// Pending add and change notices for the item are dropped first, so a consumer sees
			// only the delete.
			if (myNotifyEventControler != null)
			{
				myNotifyEventControler.RemoveAddNotice(targetItem);
				myNotifyEventControler.RemoveChangeNotice(targetItem);
				myNotifyEventControler.RegisterDeleteNotice(targetItem);
			}

			return true;
		}

        /// <summary>
        /// Fills both timestamps that IsDiffer compares: the work file's and its management file's.
        /// If FindFirstFile finds nothing, the fields keep their earlier values; only an exception
        /// resets them to zero.
        /// </summary>
        internal void SetLastWriteTime(WorkItemProperties workItem)
        {
            if (workItem == null)
            {
                Logging.Error(className, "SetLastWriteTime", "workItem is null.");
                return;
            }
            String path = workItem.FilePath;
            if (String.IsNullOrEmpty(path))
            {
                Logging.Error(className, "SetLastWriteTime", "path is null or empty.");
                return;
            }

            try
            {
                IntPtr hFind;
                WIN32_FIND_DATA fd;
                hFind = FindFirstFile(path, out fd);
                if (hFind != INVALID_HANDLE_VALUE)
                {
                    // The handle is closed at once because only the find data from the first match
                    // is needed.
                    FindClose(hFind);
                    WorkItemProperties.DSS_FILETIME ft;
                    ft.dwHighDateTime = fd.ftLastWriteTime.dwHighDateTime;
                    ft.dwLowDateTime = fd.ftLastWriteTime.dwLowDateTime;
                    workItem.LastWriteTimeOfFile = ft;
                }
            }
            catch (Exception ex)
            {
                Logging.Error(className, "SetLastWriteTime", String.Empty, ex);
                WorkItemProperties.DSS_FILETIME ft;
                ft.dwHighDateTime = 0;
                ft.dwLowDateTime = 0;
                workItem.LastWriteTimeOfFile = ft;
            }

            try
            {
                // The management file name is derived from the work file path by DictationXML, so
                // both timestamps track one work item.
                String managedPath = DictationXML.GetManagementFileName(path);
                IntPtr hFind;
                WIN32_FIND_DATA fd;
                hFind = FindFirstFile(managedPath, out fd);
                if (hFind != INVALID_HANDLE_VALUE)
                {
                    FindClose(hFind);
                    WorkItemProperties.DSS_FILETIME ft;
                    ft.dwHighDateTime = fd.ftLastWriteTime.dwHighDateTime;
                    ft.dwLowDateTime = fd.ftLastWriteTime.dwLowDateTime;
                    workItem.LastWriteTimeOfManagedFile = ft;
                }
            }
            catch (Exception ex)
            {
                Logging.Error(className, "SetLastWriteTime", String.Empty, ex);
                WorkItemProperties.DSS_FILETIME ft;
                ft.dwHighDateTime = 0;
                ft.dwLowDateTime = 0;
                workItem.LastWriteTimeOfManagedFile = ft;
            }
        }

        /// <summary>
        /// Compares both 32-bit halves of each FILETIME; any mismatch, or an exception such as a
        /// null item, counts as a difference so the event is not lost.
        /// </summary>
        internal bool IsDiffer(WorkItemProperties itemA, WorkItemProperties ItemB)
        {
            try
            {
                if ((itemA.LastWriteTimeOfFile.dwHighDateTime != ItemB.LastWriteTimeOfFile.dwHighDateTime)
                    || (itemA.LastWriteTimeOfFile.dwLowDateTime != ItemB.LastWriteTimeOfFile.dwLowDateTime))
                {
                    return true;
                }

                if ((itemA.LastWriteTimeOfManagedFile.dwHighDateTime != ItemB.LastWriteTimeOfManagedFile.dwHighDateTime)
                    || (itemA.LastWriteTimeOfManagedFile.dwLowDateTime != ItemB.LastWriteTimeOfManagedFile.dwLowDateTime))
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logging.Error(className, "IsDiffer", String.Empty, ex);
                return true;
            }
            return false;
        }
    }

	/// <summary>
	/// A folder variant that never starts a FolderWatcher, so its items change only through
	/// explicit AddItem, ChangeItem and DeleteItem calls.
	/// </summary>
	[Serializable]
	class DeviceFolder : Folder
	{
		#region Class variable

		private const String className = "DeviceFolder";

		#endregion

		#region プロパティ

		/// <summary>
		/// 初期化実行時に監視スレッドを開始しません。
		/// </summary>
		/// <param name="extentions">拡張子</param>
		/// <returns>成功した場合は true</returns>
		internal override Boolean Initialize(ArrayList extentions)
		{
            Boolean isSuccess = false;
            // In VPN mode the directory is checked through ClientDeviceDirectory instead of the
            // local file system.
            if (RemoteSession.IsVpnMode)
            {
                isSuccess = ClientDeviceDirectory.Exists(targetPath);
            }
            else
            {
                isSuccess = Directory.Exists(targetPath);
            }
            // A missing directory is logged as a warning, and no controller is created, so notice
            // calls yield null.
            if (!isSuccess)
            {
                Logging.Warn(className, "Initialize", targetPath);
                return false;
            }

			// 拡張子が null の場合は空の配列とする
			if (Extentions == null)
			{
				Extentions = new ArrayList();
			}

			Extentions = extentions;

			// Created only after the directory check passes, unlike the base class, which creates
			// it regardless of whether a watcher was started.
			myNotifyEventControler = new NotifyEventControler();

			Logging.Info(className, "Initialize", targetPath);

			return true;
		}

		/// <summary>
		/// 監視スレッドを一時停止します。
		/// </summary>
		/// <returns>常に false</returns>
		internal override Boolean SuspendWatch()
		{
			// Returns false because there is no watcher to pause; suspendCount is never touched.
			return false;
		}

		/// <summary>
		/// 一時停止中の監視スレッドを再開します。
		/// </summary>
		/// <returns>常に false</returns>
		internal override Boolean ResumeWatch()
		{
			return false;
		}

		#endregion プロパティ

		#region Constructor

		/// <summary>
		/// The extentions argument is not stored here; the list is set only when Initialize runs.
		/// </summary>
		internal DeviceFolder(Folder parentFolder, String folderPath, FoldersTargetFile targetType, FolderType myFolderType, ArrayList extentions)
			: base(parentFolder, folderPath, targetType, myFolderType)
		{
		}

		internal DeviceFolder(Folder parentFolder, String folderPath, FoldersTargetFile targetType, FolderType myFolderType)
			: base(parentFolder, folderPath, targetType, myFolderType)
		{
		}

		#endregion
	}
}

/*
 * Adds a folder under a parent folder through the processor. It then registers subfolders from
 * disk on a below-normal background thread, raising an add-folder event after each batch.
 * RegistFolderCommand.Start registers the folder itself synchronously and starts the thread only
 * if that succeeds. RegistSubFoldersCommand skips that step and scans the parent's existing target
 * path. The scan works level by level. It checks stopEvent before each directory, and Cancel sets
 * that event, waits up to 3 s, and then aborts the thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using DSS.FileOperationLib.Log;
using DSS.FolderLib;

namespace DSS.FileOperationLib
{
    /// <summary>
    /// フォルダの追加コマンドクラス
    /// </summary>
    class RegistFolderCommand : IFoCommand
    {
        /// <summary>
        /// Base-class methods, including the thread body, log with this name even when run by
        /// RegistSubFoldersCommand.
        /// </summary>
        protected const string className = "RegistFolderCommand";

        protected FolderReference parentFolder;
        protected string displayName = string.Empty;
        protected string folderPath = string.Empty;
        /// <summary>
        /// When true, the children of each newly registered folder are queued for the next pass;
        /// when false, only one level is scanned.
        /// </summary>
        protected bool registAllSubFolders;

        protected FoCommandStatus status;

        protected Thread procThread;
        protected AutoResetEvent stopEvent = new AutoResetEvent(false);

        protected RegistFolderCommand()
        {
        }

        /// <summary>
        /// フォルダの追加コマンドクラスのコンストラクタ
        /// </summary>
        /// <param name="parent">親フォルダ参照</param>
        /// <param name="displayName">表示名</param>
        /// <param name="path">パス</param>
        internal RegistFolderCommand(FolderReference parent, string displayName, string path)
        {
            parentFolder = parent;
            // Null arguments become empty strings, which Start then rejects as InvalidParam.
            this.displayName = displayName != null ? displayName : string.Empty;
            this.folderPath = path != null ? path : string.Empty;
        }

        /// <summary>
        /// 処理開始
        /// </summary>
        /// <returns>処理結果</returns>
        public virtual ResultCode Start()
        {
            if (parentFolder == null || string.IsNullOrEmpty(displayName) || string.IsNullOrEmpty(folderPath))
            {
                return ResultCode.InvalidParam;
            }
            // Start is one-shot once it succeeds, because status then moves to Processing.
            if (status != FoCommandStatus.Created)
            {
                return ResultCode.Failure;
            }

            FolderType type = FolderType.SubFolder;
            // Under a virtual parent the new folder is registered as CustomFolder; otherwise it is
            // a SubFolder.
            if (FileOperation.Instance.Processor.IsVirtualFolder(parentFolder.FolderType))
            {
                type = FolderType.CustomFolder;
            }

            // Runs on the caller's thread. If it fails, status stays as it was, no thread starts,
            // and the processor's result is returned.
            ResultCode rc = FileOperation.Instance.Processor.RegisterNewFolder(parentFolder, type, displayName, folderPath, true, false);
            if (rc == ResultCode.Success)
            {
                FileOperation.Instance.Processor.UpdateAccessCheckFolder();

                SyncNotify notify = new SyncNotify();
                notify.AddFolderNotice();

                status = FoCommandStatus.Processing;

                if (procThread == null)
                {
                    stopEvent.Reset();
                    try
                    {
                        procThread = new Thread(new ThreadStart(RegistSubFolderThread));
                        procThread.Name = "RegistFolderCommand - RegistSubFolderThread";
                        procThread.IsBackground = true;
                        procThread.Priority = ThreadPriority.BelowNormal;
                        procThread.Start();
                    }
                    catch (Exception ex)
                    {
                        Logging.Error(className, "Start", "Thread.Start()", ex);
                        procThread = null;
                    }
                }
            }
            // Returns the registration result, even if the scan thread failed to start.
            return rc;
        }

        /// <summary>
        /// キャンセル
        /// </summary>
        /// <returns>処理結果</returns>
        public ResultCode Cancel()
        {
            if (procThread != null)
            {
                stopEvent.Set();
                try
                {
                    // Polls 30 times at 100 ms, up to about 3 s, before aborting the thread and
                    // marking it Canceled.
                    for (int cnt = 0; cnt < 30; cnt++)
                    {
                        if (status != FoCommandStatus.Processing)
                        {
                            break;
                        }
                        Thread.Sleep(100);
                    }
                    if (status == FoCommandStatus.Processing)
                    {
                        procThread.Abort();
                        status = FoCommandStatus.Canceled;
                    }
                }
                catch (Exception ex)
                {
                    Logging.Error(className, "Cancel", string.Empty, ex);
                }
            }
            return ResultCode.Success;
        }

        /// <summary>
        /// 状態
        /// </summary>
        public FoCommandStatus Status { get { return status; } }

        /// <summary>
        /// サブフォルダ登録実行処理
        /// </summary>
        protected void RegistSubFolderThread()
        {
            // Holds the current level of directories to visit; nextPaths collects the level below.
            List<string> subFolderPaths = new List<string>();
            List<string> nextPaths = new List<string>();

            bool notified = false;
            try
            {
                // Throws if folderPath cannot be listed; the catch below logs the error and status
                // then becomes Completed.
                subFolderPaths = new List<string>(Directory.GetDirectories(folderPath));
                FolderType subFolderType = FolderType.SubFolder;
                // Only the first level takes CustomFolder under a virtual parent; the type is
                // reset to SubFolder after each pass.
                if (FileOperation.Instance.Processor.IsVirtualFolder(parentFolder.FolderType))
                {
                    subFolderType = FolderType.CustomFolder;
                }
                while (subFolderPaths.Count > 0)
                {
                    // A parent reference is built from the directory holding the first path, and
                    // rebuilt whenever the containing directory changes.
                    string currentDirname = Path.GetDirectoryName(subFolderPaths[0]);
                    FolderReference currentParent = new FolderReference(currentDirname, subFolderType);
                    foreach (string path in subFolderPaths)
                    {
                        // The event is checked without waiting. Canceled status ends this pass and
                        // stops the end of the method from marking Completed.
                        if (stopEvent.WaitOne(0, false))
                        {
                            status = FoCommandStatus.Canceled;
                            break;
                        }
                        if (Directory.Exists(path))
                        {
                            if (currentDirname != Path.GetDirectoryName(path))
                            {
                                currentDirname = Path.GetDirectoryName(path);
                                currentParent = new FolderReference(currentDirname, subFolderType);

                                // Paths are grouped by parent, because each folder's children are
                                // appended together. A notice is raised when the scan moves to
                                // another parent after a registration.
                                if (notified)
                                {
                                    AddFolderNotice();
                                    notified = false;
                                }
                            }

                            string subFolderName = Path.GetFileName(path);
                            // Folders the processor already knows are skipped, and their children
                            // are not queued.
                            Folder subFolder = FileOperation.Instance.Processor.GetFolder(path);
                            if (subFolder == null &&
                                FileOperation.Instance.Processor.RegisterNewFolder(currentParent, FolderType.SubFolder, subFolderName, path, true, false) == ResultCode.Success)
                            {
                                if (registAllSubFolders)
                                {
                                    nextPaths.AddRange(Directory.GetDirectories(path));
                                }
                                notified = true;
                            }
                        }
                    }
                    // One notice per pass covers any registrations since the last notice.
                    if (notified)
                    {
                        AddFolderNotice();
                        notified = false;
                    }
                    // The collected children become the next level; when none were collected, the
                    // loop ends.
                    subFolderPaths = new List<string>(nextPaths.ToArray());
                    nextPaths = new List<string>();
                    subFolderType = FolderType.SubFolder;
                }
            }
            catch (Exception ex)
            {
                Logging.Error(className, "RegistSubFolderThread", string.Empty, ex);
            }

            if (status == FoCommandStatus.Processing)
            {
                status = FoCommandStatus.Completed;
            }
        }

        /// <summary>
        /// SyncNotice.AddFolderNotice呼出
        /// </summary>
        protected void AddFolderNotice()
        {
            // Reports all PC folder references, not just the new one, as an AddFolder change. The
            // event fires only when enabled, and errors raised by it are logged.
            List<FolderReference> parents = null;
            FileOperation.Instance.Processor.GetAllPCFolderReferences(out parents);

            FolderStatusChangedEventArgs args = new FolderStatusChangedEventArgs();
            args.targetFolders = parents;
            args.changeType = FolderStatusChangedType.AddFolder;

            try
            {
                if (FileOperation.Instance.IsEnablePCFolderAddedEvent())
                {
                    FileOperation.Instance.PCFolderAddedInvoke(args);
                }
            }
            catch (Exception ex)
            {
                Logging.Error(className, "AddFolderNotice", string.Empty, ex);
            }
        }
    }

    class RegistSubFoldersCommand : RegistFolderCommand
    {
        /// <summary>
        /// Hides the base constant only for code in this class, such as the logging in Start.
        /// </summary>
        protected new const string className = "RegistSubFoldersCommand";

        internal RegistSubFoldersCommand(FolderReference parent)
        {
            parentFolder = parent;
            // Without a target path, folderPath stays empty and Start returns InvalidParam.
            if (parent != null && parent.TargetPath != null && !string.IsNullOrEmpty(parent.TargetPath.PathIs))
            {
                folderPath = parent.TargetPath.PathIs;
            }
        }

        public override ResultCode Start()
        {
            // Virtual parents are rejected here, unlike in the base Start, which maps them to
            // CustomFolder.
            if (parentFolder == null || string.IsNullOrEmpty(folderPath) || FileOperation.Instance.Processor.IsVirtualFolder(parentFolder.FolderType))
            {
                return ResultCode.InvalidParam;
            }
            if (status != FoCommandStatus.Created)
            {
                return ResultCode.Failure;
            }

            // Unlike the base class, no folder is registered and no sync notice is sent before the
            // scan starts.
            status = FoCommandStatus.Processing;

            if (procThread == null)
            {
                stopEvent.Reset();
                try
                {
                    procThread = new Thread(new ThreadStart(RegistSubFolderThread));
                    procThread.Name = "RegistSubFoldersCommand - RegistSubFolderThread";
                    procThread.IsBackground = true;
                    procThread.Priority = ThreadPriority.BelowNormal;
                    procThread.Start();
                }
                catch (Exception ex)
                {
                    Logging.Error(className, "Start", "Thread.Start()", ex);
                    procThread = null;
                }
            }

            // Returns Success even when the thread failed to start.
            return ResultCode.Success;
        }
    }
}

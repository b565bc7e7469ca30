/*
 * Brings back work items that were saved only locally while a network folder was offline.
 * ThreadFunc takes a folder path and first reloads online items into any node of that folder tree
 * that has none (AddNetworkItems). It then collects the items still marked Local
 * (GetAllLocalItems). Outside the transcription module, each such item is finished in place,
 * deleted as a duplicate, or copied back into its folder and re-added as Online, with failures
 * collected for the completion notice. Progress goes to the upload-to-server display, whose event
 * can cancel the run.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Log = DSS.FileOperationLib.Log;
using DSS.DictationLib;
using DSS.FolderLib;
using OptionManagement;

namespace DSS.FileOperationLib.CommandProc
{
    /// <summary>
    /// オフライン時にローカルにしか保存しなかったときに復旧させるためのコマンド
    /// </summary>
    internal sealed class RestorationNetwokStatusCommand
        : CommandBase
    {
        private const string className = "RestorationNetwokStatusCommand";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="started">開始日時</param>
        internal RestorationNetwokStatusCommand(DateTime started)
            : base(AsyncCommand.RestorationNetwokStatus, started, new TimeSpan(0, 0, 0, 1))
        {
            string className = RestorationNetwokStatusCommand.className;
            string methodName = "Constructor";
            Log.Logging.Debug(className, methodName, Log.Logging.Args(started));
        }

        /// <summary>
        /// Overrides the base check to report true in every case.
        /// </summary>
        internal override bool IsEndProgress()
        {
            return true;
        }
        /// <summary>
        /// プログレス更新通知
        /// </summary>
        public sealed override void UpdateProgressNotify()
        {
            // Here progresMax is the number of local items and progresCurrent the number handled,
            // so 1 of 4 gives 25.
            long progress = 0;
            long max = Interlocked.Read(ref this.progresMax);
            long current = Interlocked.Read(ref this.progresCurrent);
            if (0 < max)
            {
                progress = (long)(((double)current) / ((double)max) * 100);
            }

            // Progress is published through an event object whose Cancel flag is read back after
            // the handler returns.
            UpdateProgressEventArgs e = new UpdateProgressEventArgs();
            e.Message.Enqueue(fileName);
            e.progress = progress;
            e.waitTimeout = IsProgressWaitTimeout();
            //プログレスバーの更新
            FileOperation.Instance.UpdateProgressUploadToServerInvoke(e);  

            //キャンセルの場合
            if(e.Cancel==true)
            {
                // A cancel from the display closes the progress and marks the command canceled;
                // ThreadFunc sees it at its next IsCanceled check.
                EndProgress();
                Cancele();
            }
        }

        public sealed override void ThreadFunc(object param)
        {
            if (System.Threading.Thread.CurrentThread.Name == null)
            {
                System.Threading.Thread.CurrentThread.Name = "RestorationNetworkStatusCommand";
            }
            // Clears recorded trash files before anything else, including before the parameter
            // check.
            FileOperationTrashCleaner.CleanRecordedTrashFiles();

            // The parameter must be the folder path as a string. Otherwise it logs an error,
            // closes the progress and returns without a completion notice.
            if (param == null || !(param is string))
            {
                Log.Logging.Error(RestorationNetwokStatusCommand.className, "ThreadFunc", ((ResultCode)(-99998)).ToString());
                EndProgress();
                AfterProcess(this);
                return;
            }
            string path = param as string;
            string className = RestorationNetwokStatusCommand.className;
            string methodName = "ThreadFunc";
            Log.Logging.Info(className, methodName, Log.Logging.Args(path));

            bool is_aborted = false;
            bool is_canceled = false;
            ResultCode ret = (ResultCode)0;
            List<ERROR_WORKITEM> errItemList = null;

            // Closes any progress before announcing the start; the display is refreshed again only
            // once there are items to restore.
            EndProgress();
            FileOperation.Instance.Processor.NotifyAsyncCommandStarted(CommandType);

            List<LocalItem> localItems = new List<LocalItem>();
            FolderReference folderRef = null;
            // A non-zero result or null reference leaves localItems empty, which outside the
            // transcription module ends in a zero-result completion notice.
            ResultCode ret1 = FileOperation.Instance.GetFolderReferenceFromPath(out folderRef, path, true);
            if (ret1 == (ResultCode)0 && folderRef != null)
            {
                // The two passes take the root lock separately, with NotifyAllWorkItems between
                // them outside the lock, so reloaded items are announced before local ones are
                // gathered.
                lock (FileOperation.Instance.Processor.PCFolderRootSync)
                {
                    AddNetworkItems(folderRef);
                }
                FileOperation.Instance.Processor.NotifyAllWorkItems();
                lock (FileOperation.Instance.Processor.PCFolderRootSync)
                {
                    GetAllLocalItems(ref localItems, folderRef);
                }
            }

            // In the transcription module nothing is restored. Only the count and at most the
            // first 30 items are logged as warnings, and the run completes with a zero result.
            if (FileOperation.Instance.Processor.MyModuleType == ModuleType.TranscriptionModule)
            {
                int count = localItems.Count;
                Log.Logging.Warn(className, "RestorationNetworkStatusCommand", string.Format("不正なLocation情報(Local)のWorkItemが、{0}個あります", count));
                for (int i = 0; i < count && i < 30; i++)
                {
                    LocalItem locItem = localItems[i];
                    Log.Logging.Warn(className, "RestorationNetworkStatusCommand", string.Format("No.{0}, フォルダパス:{1}, WorkItem:{2}",
                        i + 1, locItem.FolderPath, locItem.Item.FilePath));
                }
            }
            else if (localItems.Count != 0)
            {
                // One progress unit per item.
                Interlocked.Exchange(ref this.progresMax, localItems.Count);
                // プログレスを表示する
                UpdateProgressNotify();

                foreach (LocalItem item in localItems)
                {
                    is_aborted = IsAborted();
                    is_canceled = IsCanceled();
                    if (is_aborted || is_canceled)
                    {
                        break;
                    }
                    fileName = item.Item.FileName;

                    // プログレスを表示する
                    UpdateProgressNotify();

                    // The root lock is taken per item rather than for the whole loop.
                    lock (FileOperation.Instance.Processor.PCFolderRootSync)
                    {

                        // item.FolderPath is the destination taken from the reference tree, not
                        // the item's own FolderPath.
                        Folder folder = FileOperation.Instance.Processor.GetFolder(item.FolderPath);
                        if (folder == null || folder.WorkItems == null)
                        {
                            Log.Logging.Error(className, "ThreadFunc", "Get folder:" + Log.Logging.Str(item.Item.FolderPath));
                            continue;
                        }

                        folder.SuspendWatch();
                        try
                        {
                        // If MoveDictationOnFinished returns zero for the item, nothing more is
                        // done for it and it is not counted as an error.
                        if (FileOperation.Instance.Processor.MoveDictationOnFinished(item.Item.FolderPath, item.Item, item.FolderPath, false) == (ResultCode)0)
                        {
                            folder.ResumeWatch();
                            continue;
                        }

                        // Plans a copy from the item's local location into its online folder;
                        // OutputPath is read before any copy runs.
                        FileCopyAutoConvert fileCopy = new FileCopyAutoConvert(new FolderReference(folder.TargetPath, folder.MyFolderType), item.Item);
                        bool isDone = false;

                        string filePath = item.Item.FilePath;
                        string newFilePath = fileCopy.OutputPath;

                        // isSame compares the local file with the would-be output; isDone is not
                        // used afterwards.
                        bool isSame = FileOperation.Instance.Processor.IsSameFile(filePath, newFilePath, null, out isDone);
                        bool isOnline = Folder.IsOnline(item.FolderPath, true);

                        // An offline folder skips the item with a warning but no error entry.
                        if (isOnline == false)
                        {
                            Log.Logging.Warn(className, "RestorationNetworkStatusCommand", string.Format("フォルダパス:{0}がオフラインになっている", item.FolderPath));
                            folder.ResumeWatch();
                            continue;
                        }

                        WorkItemProperties exec_item = null;
                        WorkItemProperties next_item = null;
                        ERROR_WORKITEM err_item;

                        // A matching file already at a different path means only the local file
                        // set is deleted. exec_item stays null, so a success below just removes
                        // the local item from the folder.
                        if (isSame == true && string.Compare(item.Item.FilePath, fileCopy.OutputPath, StringComparison.OrdinalIgnoreCase) != 0)
                        {
                            ret = FileOperationUtilities.DeleteItemFileSet(item.Item);
                            err_item.code = ret;
                            err_item.item = item.Item;
                            err_item.strFolderName = "";
                        }
                        else
                        {
                            // Otherwise the item is copied with AutoRename, and TrashInfo records
                            // trash produced during the copy so it can be cleaned if the copy
                            // fails.
                            fileCopy.AutoRename = true;
                            fileCopy.TrashInfo = new TrashDictationInfo();
                            ret = fileCopy.Execute(false, out exec_item, out next_item);
                            // 失敗したらごみ箱のファイルを片付ける
                            if (ret != ResultCode.Success)
                            {
                                // A failed clean-up overrides the copy's code. A successful
                                // clean-up turns OwnWorkItem and DictationXMLRenameTrashCauseLocal
                                // into DictationXMLRenameTrashCauseLocalCleanTrash, and other
                                // codes pass through.
                                if (FileOperationTrashCleaner.CleanTrash(fileCopy.TrashInfo) == false)
                                {
                                    ret = ResultCode.DictationXMLRenameTrashCause;
                                }
                                else if (ret == ResultCode.OwnWorkItem ||
                                    ret == ResultCode.DictationXMLRenameTrashCauseLocal)
                                {
                                    ret = ResultCode.DictationXMLRenameTrashCauseLocalCleanTrash;
                                }
                            }
                            //----------
                            err_item.code = ret;
                            // The error entry prefers the copied properties and names the top
                            // folder of the restored tree.
                            err_item.item = exec_item == null ? item.Item : exec_item;
                            err_item.strFolderName = folderRef == null ? "" : folderRef.TargetName.NameIs;
                        }

                        if (ret == (ResultCode)0)
                        {
                            if (exec_item != null)
                            {
                                // Location表記はオフラインからオンラインになったので変更しておかないといけない
                                exec_item.Location = LocationStatus.Online;
                                // Links follow the new path, and the local entry is swapped for
                                // the copied one under the item lock.
                                FileOperation.Instance.Processor.UpdateLinkedItemTargetFile(item.Item, exec_item.FilePath, out _);

                                // 成功した場合ワークアイテムリストから一度削除したものを再び追加しておく
                                lock (folder.workItemSync)
                                {
                                    folder.DeleteItem(item.Item, Folder.EventType.Innner);
                                    folder.AddItem(exec_item, Folder.EventType.Innner);
                                }
                            }
                            else
                            {
                                // Without copied properties, links get an empty path and the local
                                // entry is only removed.
                                FileOperation.Instance.Processor.UpdateLinkedItemTargetFile(item.Item, string.Empty, out _);

                                lock (folder.workItemSync)
                                {
                                    folder.DeleteItem(item.Item, Folder.EventType.Innner);
                                }
                            }
                        }
                        else if (ret != ResultCode.ValidateMySelf)
                        {
                            // エラーがあった
                            if (errItemList == null)
                            {
                                errItemList = new List<ERROR_WORKITEM>();
                            }
                            errItemList.Add(err_item);
                        }

                        }
                        finally
                        {
                        folder.ResumeWatch();
                        }
                    }

                    // Items skipped with continue above never reach this point, so they are
                    // neither logged here nor counted in progresCurrent.
                    Log.Logging.FailedError(ret, className, "ThreadFunc", ((ResultCode)ret).ToString());
                    // 次のアイテム
                    Interlocked.Increment(ref this.progresCurrent);
                    // プログレスを表示する
                    UpdateProgressNotify();
                    // Checked after each item as well as at the top of the loop.
                    is_aborted = IsAborted();
                    if (is_aborted == true)
                    {
                        break;
                    }
                    is_canceled = IsCanceled();
                    if (is_canceled == true)
                    {
                        break;
                    }
                }
            }
            // With errors, AfterProcess runs before the CauseOverflow notice and the method
            // returns. Otherwise the zero-result notice comes first and AfterProcess follows. On
            // abort, only AfterProcess runs.
            if (is_aborted == false)
            {
                FileOperation.Instance.Processor.NotifyAllWorkItems();
                EndProgress();
                if ((errItemList != null) &&
                    (0 < errItemList.Count))
                {
                    AfterProcess(this);
                    // 一部オーバーフロー
                    FileOperation.Instance.Processor.NotifyAsyncCommandCompleted(CommandType, ResultCode.CauseOverflow, errItemList);
                    return;
                }
                else
                {
                    FileOperation.Instance.Processor.NotifyAsyncCommandCompleted(CommandType, (ResultCode)0, errItemList);
                }
            }
            AfterProcess(this);
        }

        /// <summary>
        /// ローカルファイルの一覧を取得する
        /// </summary>
        /// <param name="localItems">オフライン時、ローカルに保存したアイテム</param>
        /// <param name="folderRef">フォルダ参照用</param>
        /// <returns>成功したかどうか</returns>
        private bool GetAllLocalItems(ref List<LocalItem> localItems, FolderReference folderRef)
        {
            // Walks the reference tree depth first; a null reference logs and returns false, a
            // result the recursive calls ignore.
            if (folderRef == null)
            {
                Log.Logging.Error(className, "GetAllLocalItems", ((ResultCode)(-99997)).ToString());
                return false;
            }
            DSS.UtilityLib.FolderAccessChecker.GetInstance();
            // Only online nodes with an ID are searched; other nodes are skipped, but their
            // subfolders are still visited.
            if (!string.IsNullOrEmpty(folderRef.IDString) && folderRef.IsOnline)
            {
                Folder folder = FileOperation.Instance.Processor.GetFolder(folderRef.IDString);
                if (folder != null && folder.WorkItems != null)
                {
                    lock (folder.workItemSync)
                    {
                        foreach (KeyValuePair<string, DSS.DictationLib.WorkItemProperties> item in folder.WorkItems)
                        {
                            // Picks items marked Local whose own FolderPath differs from the
                            // folder's target, pairing each with this node's path as its restore
                            // destination.
                            if (item.Value.Location == LocationStatus.Local &&
                                item.Value.FolderPath != folder.TargetPath)
                            {
                                LocalItem local;
                                local.FolderPath = folderRef.TargetPath.PathIs;
                                local.Item = item.Value;
                                localItems.Add(local);
                            }
                        }
                    }
                }
            }
            if (folderRef.SubFolders != null)
            {
                foreach (FolderReference item in folderRef.SubFolders)
                {
                    GetAllLocalItems(ref localItems, item);
                }
            }

            return true;
        }


        /// <summary>
        /// オンラインのアイテムが無いフォルダにネットワーク上のアイテムを読み込む
        /// </summary>
        /// <param name="folderRef">フォルダ参照用</param>
        /// <returns>成功したかどうか</returns>
        private bool AddNetworkItems(FolderReference folderRef)
        {
            // Same tree walk as GetAllLocalItems; the return value is false only for a null
            // reference.
            if (folderRef == null)
            {
                Log.Logging.Error(className, "GetAllLocalItems", ((ResultCode)(-99997)).ToString());
                return false;
            }
            DSS.UtilityLib.FolderAccessChecker.GetInstance();
            if (!string.IsNullOrEmpty(folderRef.IDString) && folderRef.IsOnline)
            {
                DSS.FolderLib.Folder folder = FileOperation.Instance.Processor.GetFolder(folderRef.IDString);
                if (folder != null && folder.WorkItems != null)
                {
                    // A folder that already holds any Online item is left as it is.
                    bool has_netitem = false;
                    lock (folder.workItemSync)
                    {
                        foreach (KeyValuePair<string, DSS.DictationLib.WorkItemProperties> item in folder.WorkItems)
                        {
                            if (item.Value.Location == LocationStatus.Online)
                            {
                                has_netitem = true;
                                break;
                            }
                        }
                    }
                    if (!has_netitem)
                    {
                        // Builds a fresh folder object with the same settings and loads its online
                        // items into it.
                        DSS.FolderLib.Folder parentFolder = null;
                        // マージ
                        if (FileOperationProcessor.MakePCFolderObject(
                            folder.TargetPath,
                            folder.TargetType,
                            folder.MyFolderType,
                            folder.ParentFolder,
                            folder.Extentions,
                            false,
                            out parentFolder))
                        {
                            FileOperation.Instance.Processor.LoadAllWorkItems(
                                parentFolder,
                                parentFolder.ParentFolder,
                                parentFolder.TargetType,
                                parentFolder.Extentions,
                                LoadItemTarget.Online,
                                null);

                            // The old folder is terminated and the new one initialized. They then
                            // swap item sets: the new folder takes the old dictionary, and the
                            // just-loaded online items are added to it one by one with watching
                            // suspended.
                            folder.Terminate();

                            parentFolder.Initialize(folder.Extentions);

                            Dictionary<string, DSS.DictationLib.WorkItemProperties> current_items
                                = parentFolder.WorkItems;
                            parentFolder.WorkItems = folder.WorkItems;
                            if (current_items != null)
                            {
                                if (current_items.Count > 0)
                                {
                                    parentFolder.SuspendWatch();
                                    try
                                    {
                                    foreach (KeyValuePair<string, DSS.DictationLib.WorkItemProperties> item in current_items)
                                    {
                                        parentFolder.AddItem(item.Value, DSS.FolderLib.Folder.EventType.Innner);
                                    }
                                    }
                                    finally
                                    {
                                    parentFolder.ResumeWatch();
                                    }
                                }
                            }
                            // The merged folder is registered with the processor through
                            // SetManagedFolder.
                            FileOperation.Instance.Processor.SetManagedFolder(parentFolder);
                        }
                    }
                }
            }
            if (folderRef.SubFolders != null)
            {
                foreach (FolderReference item in folderRef.SubFolders)
                {
                    AddNetworkItems(item);
                }
            }

            return true;
        }


        /// <summary>
        /// Pairs a local work item with the folder path it should be restored into.
        /// </summary>
        private struct LocalItem
        {
            public string FolderPath;
            public DSS.DictationLib.WorkItemProperties Item;
        }
        /// <summary>
        /// Progress counters read and written with Interlocked; fileName is the label shown in the
        /// progress display.
        /// </summary>
        private long progresMax = 0;
        private long progresCurrent = 0;
        private string fileName = "";
    }   // class RestorationNetwokStatusCommand
}    // namespace DSS.FileOperationLib.CommandProc

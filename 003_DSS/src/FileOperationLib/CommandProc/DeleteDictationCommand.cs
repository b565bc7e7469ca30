/*
 * Deletes a list of dictations on a worker thread, either moving each one into the recycle box or
 * deleting it outright, and reports progress and a final result. ThreadFunc checks the parameter,
 * then walks the list in order. For each item it stops on abort or cancel, asks the user before
 * touching a locked item, refreshes the item's properties and closes it in every player. It then
 * hands the item to one of three helpers, chosen by whether its folder is a device folder and
 * whether VPN mode is on. The helpers update the shared fileName and progresCurrent fields, which
 * UpdateProgressNotify turns into a percentage, and the PC helper adds failures to the caller's
 * errorItems list. If the run was not aborted, that list decides whether completion is reported as
 * SUCCESS or DELETE_FAILED_ERROR, and AfterProcess is called on each normal exit.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;

using DSS.FileOperationLib.Log;
using DSS.FileOperationLib.CommandParams;
using DSS.PlayerLib;
using DSS.GUIResourceLib;
using DSS.DictationLib;
using DSS.FolderLib;
using DSS.DictationXMLLib;
using DSS.WorkflowLib;

namespace DSS.FileOperationLib.CommandProc
{
    /// <summary>
    /// Runs as the DeleteDictation async command; the base class receives the creation time and a
    /// one-second TimeSpan.
    /// </summary>
    sealed class DeleteDictationCommand : CommandBase
    {
        /// <summary>
        /// Used as the class name in every log call and as the worker thread's name.
        /// </summary>
        const string className = "DeleteDictationCommand";

        /// <summary>処理順番計算用：分母
        long progresMax = 0;
        /// <summary>処理順番計算用：分子
        long progresCurrent = 0;

        /// <summary>プロキシへの通知で使用するファイル名
        string fileName = "";


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="started">コマンドオブジェクトの作成時刻</param>
        internal DeleteDictationCommand(DateTime started)
            : base(AsyncCommand.DeleteDictation, started, new TimeSpan(0, 0, 0, 1))
        {
            Logging.Debug(className, "Constructor", Logging.Args(started));
        }

        /// <summary>
        /// 現在の処理順番をイベント発行する。
        /// </summary>
        public sealed override void UpdateProgressNotify()
        {
            // Stays 0 when no denominator has been set yet, so the bar shows 0% before ThreadFunc
            // stores the item count.
            long progress = 0;

            // Interlocked.Read keeps each 64-bit read atomic, because the worker thread writes
            // these counters with Interlocked while this method may run elsewhere.
            long max = Interlocked.Read(ref progresMax);
            long current = Interlocked.Read(ref progresCurrent);

            // ゼロの場合、除算の結果は、+Infinity, -Infinity, or NaN となり、例外にならない。
            if (0 < max)
            {
                // Percentage truncated toward zero, e.g. 3 of 8 items gives 0.375 * 100 = 37.5,
                // reported as 37; 8 of 8 gives 100.
                progress = (long)(((double)current / (double)max) * 100);
            }
            // fileName is whatever item the helpers last stored, so the notice names the dictation
            // currently being handled.
            SetProgress((int)progress, this.fileName, null, 0);
        }

        /// <summary>
        /// スレッド関数
        /// </summary>
        /// <param name="param">コマンド固有のパラメータ</param>
        public sealed override void ThreadFunc(Object param)
        {
            // For Debug
            if (Thread.CurrentThread.Name == null)
            {
                // Names the thread only once, leaving a name set by the pool or another command
                // unchanged.
                Thread.CurrentThread.Name = className;
            }

            Logging.Info(className, "ThreadFunc", Logging.Args(param));

            // A parameter of any other type becomes null here and is rejected by the check below.
            DeleteDictationParam deleteParam = param as DeleteDictationParam;

            bool isCanceled = false, isAborted = false;
            string recycleBoxPath = null;
            List<ERROR_WORKITEM> errorItems = null;
            ModuleType execModuleType = FileOperation.Instance.Processor.MyModuleType;

            // A missing parent folder or an empty list ends the command at once: progress is
            // closed and AfterProcess runs, but no completion result is sent.
            if (deleteParam == null || deleteParam.ParentFolder == null || deleteParam.DictationList == null || deleteParam.DictationList.Count == 0)
            {
                Logging.Warn(className, "ThreadFunc", ResultCode.COMMAND_PARAM_ERROR.ToString());
                EndProgress();
                AfterProcess(this);
                return;
            }
            // The denominator is the full list length, so items skipped by the user or by
            // validation never advance the numerator and the bar can finish below 100.
            Interlocked.Exchange(ref this.progresMax, deleteParam.DictationList.Count);

            // Indexed loop because entries are replaced in place with refreshed properties further
            // down.
            for (int i = 0; i < deleteParam.DictationList.Count; i++)
            {
                // Abort and cancel are checked before each item, so a break leaves the remaining
                // items untouched and already deleted ones stay deleted.
                isAborted = IsAborted();
                isCanceled = IsCanceled();
                if (isAborted || isCanceled)
                {
                    break;
                }

                // A locked item needs the user's consent; answering No skips it without adding an
                // error entry.
                if (deleteParam.DictationList[i].IsLocked == true)
                {
                    this.fileName = deleteParam.DictationList[i].FileName;
                    UpdateProgressNotify();

                    string strMsg = String.Format(Glossary.GetString((int)Glossary.ID.CanDeleteUnsaved), deleteParam.DictationList[i].FileName);
                    DialogResult answer = showProgress.ShowMessageBox(strMsg, Glossary.GetStringReplace((int)Glossary.ID.ApplicationName),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (answer == DialogResult.No)
                    {
                        continue;
                    }
                }

                // FilePath などファイルを特定する情報がセットされていること
                // 最新のファイルの状態を元に戻す用に更新する
                WorkItemProperties wi = null;
                // Reloads the item's current state before deleting it;
                // SUCCESS_WITHIN_THE_VALIDITY_PERIOD skips the item silently, and any other
                // non-success code is collected as an error.
                ResultCode result = IsValidateExecuteWorkItemProperties(deleteParam.DictationList[i], out wi, deleteParam.ParentFolder, MainCommand.PASTE, execModuleType);
                if (result == ResultCode.SUCCESS_WITHIN_THE_VALIDITY_PERIOD)
                {
                    continue;
                }
                if (result != ResultCode.SUCCESS)
                {
                    ERROR_WORKITEM errItem;

                    // The error list is created only on the first failure, so a null list at the
                    // end means nothing failed.
                    if (errorItems == null)
                    {
                        errorItems = new List<ERROR_WORKITEM>();
                    }
                    errItem.code = result;
                    errItem.item = deleteParam.DictationList[i];
                    errItem.strFolderName = "";
                    errorItems.Add(errItem);

                    continue;
                }
                // Stores the refreshed properties back into the list so the player close and the
                // helpers act on the current path and folder.
                deleteParam.DictationList[i] = wi as DictationReference;


                // 開いている個所が残るとファイルが消えないので閉じる
                Player.CloseDictationWithAllPlayer(deleteParam.DictationList[i].FilePath);


                // 削除命令なので、endDateTime は不要

                // 移動元
                if (FileOperation.Instance.Processor.IsDeviceFolder(deleteParam.DictationList[i].FolderPath) == true)
                {
                    // Device folders are handled by path-only helpers (plain or VPN); every other
                    // folder goes through the cache-aware PC helper.
                    if (RemoteSession.IsVpnMode)
                    {
                        DeleteDictationFileFromDevice_VPN(deleteParam, deleteParam.DictationList[i], ref errorItems);
                    }
                    else
                    {
                        DeleteDictationFileFromDevice(deleteParam, deleteParam.DictationList[i], ref errorItems);
                    }
                }
                else
                {
                    // recycleBoxPath is still null here; the PC helper resolves its own copy when
                    // moving to the recycle box, and the return values of all three helpers are
                    // not used, so only entries in errorItems change the final result.
                    DeleteDictationFileFromPC(deleteParam, deleteParam.DictationList[i], recycleBoxPath, ref errorItems);
                }

            } // ～for

            // Abort is read again after the loop, because it can be set during the last item,
            // after that item's check at the top.
            isAborted = IsAborted();
            if (isAborted == false)
            {
                isCanceled = IsCanceled();
            }

            // An aborted run sends no work-item refresh, no progress end and no completion notice;
            // a canceled run still reports its outcome.
            if (isAborted == false)
            {
                FileOperation.Instance.Processor.NotifyAllWorkItems();
                EndProgress();
                // Any collected error makes the whole command report DELETE_FAILED_ERROR, with the
                // list passed along for display.
                if (errorItems != null && 0 < errorItems.Count)
                {
                    FileOperation.Instance.Processor.NotifyAsyncCommandCompleted(AsyncCommand.DeleteDictation, ResultCode.DELETE_FAILED_ERROR, errorItems);
                }
                else
                {
                    FileOperation.Instance.Processor.NotifyAsyncCommandCompleted(AsyncCommand.DeleteDictation, ResultCode.SUCCESS, errorItems);
                }
            }

            // Runs on aborted, canceled and completed runs alike.
            AfterProcess(this);

        } // ～ThreadFunc

        #region ディクテーション削除(private)

        /// <summary>
        /// ディクテーションファイルを削除する。ローカルパスまたはネットワークパスのファイル。
        /// </summary>
        /// <param name="deleteParam">削除パラメータ</param>
        /// <param name="dictation">削除対象のディクテーション</param>
        /// <param name="recycleBoxPath">ごみ箱のパス</param>
        /// <param name="errorItems">エラーの対象データ格納用</param>
        bool DeleteDictationFileFromPC(DeleteDictationParam deleteParam, DictationReference dictation, string recycleBoxPath, ref List<ERROR_WORKITEM> errorItems)
        {
            // Handles one item by either deleting its file set or copying it to the recycle box,
            // then updates the folder cache, the job history and the managed XML to match. Returns
            // false only when a folder cannot be resolved; a missing cache entry or a failed
            // delete still returns true, and failures go into errorItems.
            Logging.Debug(className, "DeleteDictationFileFromPC", Logging.Args(deleteParam, dictation.FileName, recycleBoxPath, errorItems));


            // EndDate再取得の排他
            lock (FileOperation.Instance.Processor.PCFolderRootSync)
            {

                // 移動元の親
                Folder folder = null;

                // ごみ箱ならごみ箱を親とする
                Folder recycleBoxFolder = null;


                // 移動元
                folder = FileOperation.Instance.Processor.GetFolderAutoJudge(deleteParam.ParentFolder, dictation.FilePath);
                // Returns before the watch is suspended and before progress is incremented, so
                // this item never counts toward the percentage.
                if (folder == null || folder.WorkItems == null)
                {
                    Logging.Error(className, "DeleteDictationFileFromPC", "Get folder:" + Logging.Str(deleteParam.ParentFolder.TargetPath));
                    return false;
                }

                // 排他して一括処理
                // ロックしないと、変更を加える時にNotifyする Folder の親フォルダと、変更検知を受け取って変更する時の親フォルダがずれる
                folder.SuspendWatch();
                // The finally below resumes the watch of every folder suspended here, whichever
                // way the block is left.
                try
                {


                // 移動先(ごみ箱を削除対象とした場合はnull)
                if (deleteParam.DeleteKind == DeleteKinds.MoveToRecycleBox)
                {
                    // Resolved only for MoveToRecycleBox; for PhysicalDelete recycleBoxFolder
                    // stays null and destWi stays null.
                    recycleBoxPath = FileOperation.Instance.Processor.GetFolderPathFromType(FolderType.RecycleBox);
                    recycleBoxFolder = FileOperation.Instance.Processor.GetFolderFromPath(recycleBoxPath);
                    if (recycleBoxFolder == null || recycleBoxFolder.WorkItems == null)
                    {
                        Logging.Error(className, "DeleteDictationFileFromPC", "Get folder:" + Logging.Str(recycleBoxPath));
                        // This return resumes the source folder's watch on the way out.
                        return false;
                    }

                    // 排他して一括処理
                    recycleBoxFolder.SuspendWatch();
                }


                // ディクテーション削除
                this.fileName = dictation.FileName;
                // Shows the file name before the lengthy work starts.
                UpdateProgressNotify();

                // Lock order is PCFolderRootSync, then the folder's workItemSync, the same nesting
                // the device helpers use after DeviceFileSync.
                lock (folder.workItemSync)
                {
                    WorkItemProperties srcWi = null;

                    // The cache is keyed by GetHashKey; if the item is no longer cached, nothing
                    // is deleted and no error is recorded, but progress still advances.
                    if (folder.WorkItems.TryGetValue(dictation.GetHashKey(), out srcWi) == true)
                    {
                        //  ダビング

                        // 移動先
                        WorkItemProperties destWi = null;

                        // 結果
                        ResultCode result = ResultCode.SUCCESS;
                        // Items already in the recycle box are always deleted for real, whatever
                        // DeleteKind says; otherwise only PhysicalDelete deletes, and every other
                        // kind copies into the recycle box.
                        if (folder.MyFolderType == FolderType.RecycleBox ||
                            deleteParam.DeleteKind == DeleteKinds.PhysicalDelete)
                        {
                            // Linked voice-folder data is touched only after the file set is
                            // deleted successfully.
                            result = FileOperationUtilities.DeleteItemFileSet(srcWi);
                            if (result == ResultCode.SUCCESS)
                            {
                                FileOperation.Instance.Processor.CopyVoiceFolderItem(srcWi, null, false);
                            }
                        }
                        else
                        {
                            WorkItemProperties subWi = null;
                            // The copy targets the recycle box resolved above and fills destWi
                            // with the new item's properties; a non-null destWi is what later
                            // marks this as a move rather than a delete.
                            FileCopyAutoConvert copyCmd = new FileCopyAutoConvert(new FolderReference(recycleBoxPath, recycleBoxFolder.MyFolderType), srcWi);
                            copyCmd.AutoRename = true;
                            result = copyCmd.Execute(false, out destWi, out subWi);
                        }

                        // 削除
                        if (result == ResultCode.SUCCESS)
                        {
                            // The source entry leaves the cache only after the delete or the copy
                            // succeeded, so a failed copy leaves the original listed.
                            folder.DeleteItem(srcWi, Folder.EventType.Innner);
                            // destWi is null after a physical delete, so this test separates the
                            // recycle-box path from the outright delete.
                            if (destWi != null)
                            {
                                // ログ
                                FileOperation.Instance.Processor.OperationLog.ItemMoved(srcWi, folder, recycleBoxFolder);

                                // [ゴミ箱へ移動]した場合はディクテーションに削除日時を追加する
                                // ディクテーションのジョブ履歴に出力

                                EditJobHistory history = new EditJobHistory();

                                // A single timestamp is used for both the history entry and
                                // DeletedDate so the two always match.
                                DateTime now = DateTime.Now;
                                history.Category = EditJobHistory.HistoryKind.System;
                                history.Kind = EditJobHistory.JobKind.Deleted;
                                history.EditDate = now;
                                history.Editor = new UserInfo(Environment.MachineName, Environment.UserName);
                                history.AdditionalValue = "";

                                // Items without a history get an empty queue first, so the Deleted
                                // entry is never lost.
                                if (destWi.EditHistory == null)
                                {
                                    destWi.EditHistory = new Queue<EditJobHistory>();
                                }
                                destWi.EditHistory.Enqueue(history);


                                // destWi.FolderPath は移動先のパスになっていないので更新しておく
                                destWi.FolderPath = recycleBoxPath;

                                // ゴミ箱への移動時のみ
                                destWi.OriginalLocation = dictation.FilePath;
                                // OriginalLocation and DeletedDate are set only on this move path.
                                destWi.DeletedDate = now;


                                // X履歴のファイルの有無は見ていないので、ここで履歴を更新しておく
                                this.ChangeDictationProcessStatus(destWi, DictationProcess.Deleted, DictationStatus.Deleted, true, false);


                                // ファイルに書く
                                DictationXML deletedDictationXML = new DictationXML(Path2.Combine(recycleBoxPath, destWi.FileName), destWi.ObjectKind);
                                // Unlock sits in a finally so the XML lock is released even if
                                // loading, validating or saving throws.
                                deletedDictationXML.Lock();
                                try
                                {
                                // If the managed file cannot be loaded, nothing is written, but
                                // the cache below still receives the updated destWi.
                                if (deletedDictationXML.LoadFromManageFile() == true)
                                {
                                    deletedDictationXML.FolderPath = destWi.FolderPath;
                                    deletedDictationXML.OriginalLocation = destWi.OriginalLocation;
                                    deletedDictationXML.DeletedDate = destWi.DeletedDate;

                                    deletedDictationXML.DictationProcess = destWi.DictationProcess;
                                    deletedDictationXML.DictationStatus = destWi.DictationStatus;

                                    deletedDictationXML.EditHistory = destWi.EditHistory;

                                    // Validation runs on the assembled values just before they are
                                    // saved.
                                    deletedDictationXML.ValidateDictationXML("DeleteDictationFileFromPC");
                                    // ファイルが移動してできた直後に上書きしているので watcher は検知できていないはず
                                    deletedDictationXML.Save(destWi);
                                }
                                }
                                finally
                                {
                                deletedDictationXML.Unlock();
                                }


                                // Adds the moved item to the recycle box cache, then repoints any
                                // item linked to the source at the new file path.
                                if (recycleBoxFolder != null)
                                {
                                    recycleBoxFolder.AddItem(destWi, Folder.EventType.Innner);

                                    // ディクテーションが音声データを含んでいる事とファイル名の一致が条件
                                    FileOperation.Instance.Processor.UpdateLinkedItemTargetFile(srcWi, destWi.FilePath, out bool isChanged);
                                }
                            }
                            else
                            {
                                // The physical delete path logs a deletion instead of a move and
                                // clears the link target with an empty string.
                                FileOperation.Instance.Processor.OperationLog.ItemDeleted(srcWi);

                                // 物理削除時は完全削除
                                FileOperation.Instance.Processor.UpdateLinkedItemTargetFile(srcWi, String.Empty, out bool isChanged);
                            }

                        }
                        else
                        {
                            // Failures are reported with the cached source properties, not the
                            // list entry passed in.
                            if (errorItems == null)
                            {
                                errorItems = new List<ERROR_WORKITEM>();
                            }

                            ERROR_WORKITEM errItem;
                            errItem.code = result;
                            errItem.item = srcWi;
                            errItem.strFolderName = "";
                            errorItems.Add(errItem);
                        }

                        // Called for both outcomes with the result code.
                        Logging.FailedError(result, className, "DeleteDictationFileFromPC", result.ToString());
                    }
                }

                }
                finally
                {
                // The source watch resumes even on the early recycle-box return; the recycle box
                // watch resumes only if it was suspended.
                folder.ResumeWatch();
                if (recycleBoxFolder != null)
                {
                    recycleBoxFolder.ResumeWatch();
                }
                }

                // Counted after the watches resume and still under the root lock, covering both
                // success and failure.
                Interlocked.Increment(ref this.progresCurrent);
                UpdateProgressNotify();

            } // ～lock

            // True means only that both folders were found; the outcome of the delete itself is
            // carried by errorItems.
            return true;

        } // ～DeleteDictationFileFromPC


        /// <summary>
        /// ディクテーションファイルを削除する。XMLファイルのみ、ローカルパスのファイルの場合。
        /// </summary>
        /// <param name="deleteParam">削除パラメータ</param>
        /// <param name="dictation">削除対象のディクテーション</param>
        /// <param name="errorItems">エラーの対象データ格納用</param>
        bool DeleteDictationFileFromDevice(DeleteDictationParam deleteParam, DictationReference dictation, ref List<ERROR_WORKITEM> errorItems)
        {
            // Deletes a single dictation file on a local device path and removes its cache entry.
            // False means the pre-check or the delete failed; neither case adds to errorItems.
            Logging.Debug(className, "DeleteDictationFileFromDevice", Logging.Args(dictation.FileName));

            bool isDelete = false;

            // ディクテーションフォルダーのフォルダ階層メニューは特にキャンセル禁止でないので、処理を中断して問題ない
            lock (FileOperation.Instance.Processor.DeviceFileSync)
            {
                this.fileName = dictation.FileName;
                UpdateProgressNotify();

                // ディクテーション削除前のチェック
                System.IO.FileInfo info = null;
                // A failed pre-check returns without advancing progress, so the item is never
                // counted.
                ResultCode result = FileOperationUtilities.FilePreCheckDelete(dictation.FilePath, out info);
                if (result != ResultCode.SUCCESS)
                {
                    return false;
                }
                // The cache is touched only after the file is really gone; a failed delete still
                // advances progress but leaves isDelete false.
                if (FileOperationUtilities.DeleteFile(info) == ResultCode.SUCCESS)
                {
                    // ログ
                    FileOperation.Instance.Processor.OperationLog.ItemDeleted(dictation);

                    lock (FileOperation.Instance.Processor.PCFolderRootSync)
                    {
                        Folder parentFolder = null;

                        // 移動先
                        parentFolder = FileOperation.Instance.Processor.GetFolderAutoJudge(deleteParam.ParentFolder, dictation.FilePath);
                        if (parentFolder != null && parentFolder.WorkItems != null)
                        {
                            lock (parentFolder.workItemSync)
                            {
                                // Looks the entry up by file path, and it may already be null
                                // because the watcher can remove it first.
                                WorkItemProperties wi = FileOperationProcessor.GetWorkItemPropertiesFromCache(parentFolder, dictation.FilePath);
                                // ファイル監視で削除されているかもしれない
                                parentFolder.DeleteItem(wi, Folder.EventType.Innner);
                            }
                        }

                    } // ～lock(FileOperation.Instance.Processor.PCFolderRootSync)

                    // Set only after the file delete succeeded, whether or not the folder cache
                    // was found.
                    isDelete = true;
                }
                // Advanced for both a successful and a failed delete, but not after a failed
                // pre-check.
                Interlocked.Increment(ref this.progresCurrent);
                UpdateProgressNotify();

            } // ～lock(FileOperation.Instance.Processor.DeviceFileSync)

            return isDelete;

        } // ～DeleteDictationFileFromDevice


        /// <summary>
        /// ディクテーションファイルを削除する。XMLファイルのみ、ネットワークパスのファイルの場合。
        /// </summary>
        /// <param name="deleteParam">削除パラメータ</param>
        /// <param name="dictation">削除対象のディクテーション</param>
        /// <param name="errorItems">エラーの対象データ格納用</param>
        bool DeleteDictationFileFromDevice_VPN(DeleteDictationParam deleteParam, DictationReference dictation, ref List<ERROR_WORKITEM> errorItems)
        {
            // VPN form of the device helper, with the same locking, progress and return rules but
            // using path-based pre-check and delete calls instead of a FileInfo.
            Logging.Debug(className, "DeleteDictationFileFromDevice_VPN", Logging.Args(dictation.FileName));

            bool isDelete = false;

            // ディクテーションフォルダーのフォルダ階層メニューは特にキャンセル禁止でないので、処理を中断して問題ない
            lock (FileOperation.Instance.Processor.DeviceFileSync)
            {
                this.fileName = dictation.FileName;
                UpdateProgressNotify();

                // ディクテーション削除前のチェック
                ResultCode result = FileOperationUtilities.FilePreCheckDelete_DeviceVPN(dictation.FilePath);
                if (result != ResultCode.SUCCESS)
                {
                    return false;
                }

                if (FileOperationUtilities.DeleteFile_DeviceVPN(dictation.FilePath) == ResultCode.SUCCESS)
                {
                    // ログ
                    FileOperation.Instance.Processor.OperationLog.ItemDeleted(dictation);

                    lock (FileOperation.Instance.Processor.PCFolderRootSync)
                    {
                        Folder parentFolder = null;

                        // 移動先
                        parentFolder = FileOperation.Instance.Processor.GetFolderAutoJudge(deleteParam.ParentFolder, dictation.FilePath);
                        if (parentFolder != null && parentFolder.WorkItems != null)
                        {
                            lock (parentFolder.workItemSync)
                            {
                                // Same cache cleanup as the local device path, keyed by file path
                                // under the folder's workItemSync.
                                WorkItemProperties wi = FileOperationProcessor.GetWorkItemPropertiesFromCache(parentFolder, dictation.FilePath);
                                // ファイル監視で削除されているかもしれない
                                parentFolder.DeleteItem(wi, Folder.EventType.Innner);
                            }
                        }

                    } // ～lock(FileOperation.Instance.Processor.PCFolderRootSync)

                    isDelete = true;
                }
                // As in the local helper, a failed delete counts toward progress, but a failed
                // pre-check does not.
                Interlocked.Increment(ref this.progresCurrent);
                UpdateProgressNotify();

            } // ～lock(FileOperation.Instance.Processor.DeviceFileSync)

            return isDelete;

        } // ～DeleteDictationFileFromDevice_VPN


        #endregion ～ディクテーション削除(private)

    } // ～class DeleteDictationCommand

} // ～namespace DSS.FileOperationLib.CommandProc

/*
 * Copies a chosen set of dictation and document work items from a source folder to a destination
 * folder on a worker thread, reporting progress and collecting per-item failures. ThreadFunc first
 * resolves each reference to cached WorkItemProperties and validates dictations for export. It
 * then copies each item through FileCopyAutoConvert and asks the user before overwriting an
 * existing output file. After a successful copy, the source is deleted outright, moved into the
 * recycle box with deletion history, or, if kept on a non-device folder, given a history entry
 * with its export path. FileCopyProgress feeds per-file progress into shared counters that
 * UpdateProgressNotify turns into a percentage, and the whole run holds the processor's
 * PCFolderRootSync lock.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

using Log = DSS.FileOperationLib.Log;
using DeleteKind = DSS.FileOperationLib.CommandParams.DeleteKinds;
using DSS.CommonGUILib;

namespace DSS.FileOperationLib.CommandProc
{
    /// <summary>
    /// ディクテーションファイルをエクスポートするコマンド
    /// </summary>
    internal sealed class ExportFileCommand
        : CommandBase
    {
        /// <summary>
        /// Used as the logging class name and as the worker thread's name in ThreadFunc.
        /// </summary>
        private const string className = "ExportFileCommand";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="started">開始日時</param>
        internal ExportFileCommand(DateTime started)
            : base(AsyncCommand.ExportDictationFile, started, new TimeSpan(0, 0, 0, 1))
        {
            // Logs the start time; the base receives the export command kind and a one-second
            // TimeSpan.
            string className = ExportFileCommand.className;
            string methodName = "Constructor";
            Log.Logging.Debug(className, methodName, Log.Logging.Args(started));
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="started">開始日時</param>
        /// <param name="command">コマンド種別</param>
        internal ExportFileCommand(DateTime started, AsyncCommand command)
            : base(command, started, new TimeSpan(0, 0, 0, 1))
        {
            // Lets the caller pass any AsyncCommand kind to the base while keeping this export
            // flow; the command kind is logged with the start time.
            string className = ExportFileCommand.className;
            string methodName = "Constructor";
            Log.Logging.Debug(className, methodName, Log.Logging.Args(started, command));
        }

        /// <summary>
        /// プログレス更新通知
        /// </summary>
        public sealed override void UpdateProgressNotify()
        {
            // Converts the shared counters into a whole percent. progresMax is items × 100 and
            // progresCurrent is finished items × 100 plus the current file's percent. With 3 items
            // and the second file at 40%, that is 140 / 300 × 100 = 46.67, truncated to 46. A max
            // of zero, as before ThreadFunc sets it, leaves 0.
            long progress = 0;
            long max = Interlocked.Read(ref this.progresMax);
            long current = Interlocked.Read(ref this.progresCurrent);
            if (0 < max)
            {
                progress = (long)(((double)current) / ((double)max) * 100);
            }
            // Passes the percent and the current file name to the base's progress display; the
            // last two arguments are null and 0 here.
            SetProgress((int)progress, this.fileName, null, 0);
        }

        /// <summary>
        /// スレッド実行コード
        /// </summary>
        /// <param name="param">ExportFileParamクラス</param>
        public sealed override void ThreadFunc(object param)
        {
            // Names the worker thread after the class unless it already has a name.
            if (System.Threading.Thread.CurrentThread.Name == null)
            {
                System.Threading.Thread.CurrentThread.Name = ExportFileCommand.className;
            }
            string className = ExportFileCommand.className;
            string methodName = "ThreadFunc";
            Log.Logging.Info(className, methodName, Log.Logging.Args(param));

            // Any parameter that is not an ExportFileParam becomes null through as and is rejected
            // by the check below.
            CommandParams.ExportFileParam args = param as CommandParams.ExportFileParam;
            bool is_canceled = false;
            bool is_aborted = false;
            // Compared against a zero ResultCode throughout; it carries the latest copy, delete or
            // move result into the per-item log call.
            ResultCode ret = (ResultCode)0;
            // Stays null until the first failure, so null here means no item failed.
            List<ERROR_WORKITEM> errItemList = null;

            // Needs a source folder, a destination folder and at least one of the two reference
            // lists. Otherwise it logs a warning, closes the progress and returns without sending
            // a completion notice.
            if ((args == null) ||
                (args.SourceFolder == null) ||
                ((args.SourceDictationList == null) && (args.SourceDocumentList == null)) ||
                (args.DestFolder == null))
            {
                Log.Logging.Warn(className, "ThreadFunc", ((ResultCode)(-99998)).ToString());
                EndProgress();
                AfterProcess(this);
                return;
            }
            // The root lock covers both building the list and the whole copy loop. Other users of
            // PCFolderRootSync therefore wait until every item is done, including while the
            // overwrite question is on screen.
            lock (FileOperation.Instance.Processor.PCFolderRootSync)
            {
                // Receives the resolved properties that will actually be exported; a reference
                // whose folder or cached properties cannot be found is dropped with no error
                // entry.
                List<DSS.DictationLib.WorkItemProperties> sourceList = new List<DSS.DictationLib.WorkItemProperties>();
                ModuleType module_type = FileOperation.Instance.Processor.MyModuleType;
                if (args.SourceDictationList != null)
                {
                    foreach (DSS.DictationLib.DictationReference item in args.SourceDictationList)
                    {
                        DSS.FolderLib.Folder source_folder = FileOperation.Instance.Processor.GetFolderAutoJudge(args.SourceFolder, item.FilePath);
                        if (source_folder != null && source_folder.WorkItems != null)
                        {
                            DSS.DictationLib.WorkItemProperties source_item = FileOperationProcessor.GetWorkItemPropertiesFromCache(source_folder, item.FilePath);
                            if (source_item != null)
                            {
                                DSS.DictationLib.WorkItemProperties next_item = null;
                                // Checks a dictation against the export rules for this module
                                // type; on success next_item holds the properties with the process
                                // and status the item should move to.
                                ResultCode r_code = IsValidateExecuteWorkItemProperties(source_item, out next_item, args.SourceFolder, MainCommand.Export, module_type);
                                // ValidateMySelf drops the item silently; any other non-zero code
                                // records an error entry and the item is not exported.
                                if (r_code != ResultCode.ValidateMySelf)
                                {
                                    if (r_code != (ResultCode)0)
                                    {
                                        if (errItemList == null)
                                        {
                                            errItemList = new List<ERROR_WORKITEM>();
                                        }
                                        ERROR_WORKITEM err_item;
                                        err_item.code = r_code;
                                        err_item.item = source_item;
                                        err_item.strFolderName = "";
                                        errItemList.Add(err_item);
                                    }
                                    else
                                    {
                                        // DictationProcessを更新する
                                        // ストレージ上からは最新のDictationProcessが取得できるが
                                        // メモリ上には古いDictationProcessが取得できるように
                                        // なっているため
                                        if ((item != null) && (next_item != null))
                                        {
                                            // Pushes next_item's process and status into the
                                            // in-memory reference; the returned error info is
                                            // discarded.
                                            FileOperation.Instance.Processor.ChangeDictationProcessStatus(
                                                item,
                                                next_item.DictationProcess,
                                                next_item.DictationStatus,
                                                out CommandSpecification erinfo);
                                        }
                                        // From here on the export uses next_item rather than the
                                        // cached properties.
                                        source_item = next_item;

                                        sourceList.Add(source_item);
                                    }
                                }
                            }
                        }
                    }
                }
                // Documents skip the validation that dictations go through and are added as soon
                // as their cached properties are found.
                if (args.SourceDocumentList != null)
                {
                    foreach (DSS.DictationLib.DocumentReference item in args.SourceDocumentList)
                    {
                        DSS.FolderLib.Folder source_folder = FileOperation.Instance.Processor.GetFolderAutoJudge(args.SourceFolder, item.FilePath);
                        if (source_folder != null && source_folder.WorkItems != null)
                        {
                            DSS.DictationLib.WorkItemProperties source_item = FileOperationProcessor.GetWorkItemPropertiesFromCache(source_folder, item.FilePath);
                            if (source_item != null)
                            {
                                sourceList.Add(source_item);
                            }
                        }
                    }
                }
                // When nothing survives, only an error is logged. The run still completes: with
                // CauseOverflow if validation errors were recorded, and with a zero code
                // otherwise.
                if (sourceList.Count == 0)
                {
                    Log.Logging.Error(className, "ThreadFunc", ((ResultCode)(-99996)).ToString());
                }
                else
                {
                    // Each item is worth 100 progress units, so FileCopyProgress can add the
                    // current file's percent on top of the finished-item count.
                    Interlocked.Exchange(ref this.progresMax, sourceList.Count * 100);
                    foreach (DSS.DictationLib.WorkItemProperties item in sourceList)
                    {
                        // Polled before each item; a copy already running learns of a request only
                        // through FileCopyProgress.
                        is_aborted = IsAborted();
                        is_canceled = IsCanceled();
                        if (is_aborted || is_canceled)
                        {
                            break;
                        }
                        // The folder is resolved again for each item; a missing folder skips the
                        // item with a logged error but no errItemList entry and no progress
                        // increment.
                        DSS.FolderLib.Folder source_folder = FileOperation.Instance.Processor.GetFolderAutoJudge(args.SourceFolder, item.FilePath);
                        if (source_folder == null || source_folder.WorkItems == null)
                        {
                            Log.Logging.Error(className, "ThreadFunc", "Get source folder:" + Log.Logging.Str(args.SourceFolder.TargetPath));
                            continue;
                        }

                        // Device folders are excluded below from the export-location history
                        // entry.
                        bool isDeviceOperation = FileOperation.Instance.Processor.IsDeviceFolder(source_folder);

                        // フォルダ監視を抑制する
                        source_folder.SuspendWatch();
                        // Watching stays suspended while files in the source folder are copied,
                        // deleted or rewritten, and the finally block resumes it even if something
                        // throws.
                        try
                        {

                        // Copies into the destination without encryption or format conversion and
                        // marks the copy as an import/export; progress comes back through
                        // FileCopyProgress.
                        FileCopyAutoConvert fileCopy = new FileCopyAutoConvert(new DSS.FolderLib.FolderReference(args.DestFolder, FolderType.Unknown), item);
                        fileCopy.UpdateProgress = FileCopyProgress;
                        fileCopy.EncryptPassword = null;
                        fileCopy.ConvertFormat = OptionManagement.AudioFormat.None;
                        fileCopy.IsImportExportProcess = true;

                        //----------------------------------------------
                        string outputPath = fileCopy.OutputPath;
                        // Sets the name shown by the progress display before the copy starts.
                        fileName = item.FileName;
                        UpdateProgressNotify();

                        // An existing file at the output path triggers a Yes/No question.
                        // Answering No skips the item with no error entry and no log call, and ret
                        // keeps its previous value.
                        bool doexec = true;
                        if (System.IO.File.Exists(outputPath) == true)
                        {
                            DialogResult dret = ProgressWindow.ShowMessageBox(
                                string.Format(DSS.GUIResourceLib.Glossary.GetString(GlossaryCommon.FileConflictWarning),
                                        System.IO.Path.GetFileName(outputPath)),
                                    DSS.GUIResourceLib.Glossary.GetString(GlossaryCommon.FormExportFile),
                                        System.Windows.Forms.MessageBoxButtons.YesNo,
                                        System.Windows.Forms.MessageBoxIcon.Question);

                            if (dret == DialogResult.No)
                            {
                                doexec = false;
                            }
                        }
                        if (doexec == true)
                        {
                            DSS.DictationLib.WorkItemProperties new_export_props = null;
                            DSS.DictationLib.WorkItemProperties new_export_original_props = null;
                            // Passes true, unlike the false used for the recycle-box move below;
                            // the two out values are not used after an export.
                            ret = fileCopy.Execute(true, out new_export_props, out new_export_original_props);

                            is_aborted = IsAborted();
                            is_canceled = IsCanceled();
                            if (ret == (ResultCode)0)
                            {
                                //----------------------------------------------
                                // メッセージ公開
                                FileOperation.Instance.Processor.OperationLog.ItemExported(item);

                                // The source is removed only when the caller asked for it and the
                                // item is not locked; locked items stay in place with no error.
                                if (args.OriginalDelete && !item.IsLocked)
                                {
                                    // Holding the folder's item lock keeps the file deletion and
                                    // the in-memory removal together.
                                    lock (source_folder.workItemSync)
                                    {
                                        // Deletes outright when DeleteKind is Immediately or the
                                        // source is itself the recycle box; every other case moves
                                        // the item into the recycle box.
                                        if ((args.DeleteKind == DeleteKind.Immediately) ||
                                            (source_folder.MyFolderType == FolderType.RecycleBox))
                                        {
                                            //----------------------------------------------
                                            ret = FileOperationUtilities.DeleteItemFileSet(item);
                                            // The in-memory item is removed, logged and unlinked
                                            // only if the files were deleted. A failure here
                                            // leaves ret non-zero for the log call below but adds
                                            // nothing to errItemList.
                                            if (ret == (ResultCode)0)
                                            {
                                                source_folder.DeleteItem(item, DSS.FolderLib.Folder.EventType.Innner);

                                                // メッセージ公開
                                                FileOperation.Instance.Processor.OperationLog.ItemDeleted(item);

                                                // Linked items get an empty target path because the
                                                // file no longer exists.
                                                FileOperation.Instance.Processor.UpdateLinkedItemTargetFile(item, string.Empty, out _);
                                            }
                                        }
                                        else
                                        {
                                            // Resolves the recycle box by folder type. If it
                                            // cannot be found, break ends the whole export loop
                                            // and leaves the remaining items unprocessed.
                                            string recyclePath = FileOperation.Instance.Processor.GetFolderPathFromType(FolderType.RecycleBox);
                                            DSS.FolderLib.Folder recycleFolder = FileOperation.Instance.Processor.GetFolderFromPath(recyclePath);
                                            if (recycleFolder == null || recycleFolder.WorkItems == null)
                                            {
                                                Log.Logging.Error(className, "ThreadFunc", "Get folder:" + Log.Logging.Str(recyclePath));
                                                break;
                                            }

                                            // フォルダ監視を抑制する
                                            recycleFolder.SuspendWatch();
                                            // The recycle box's watch is suspended while the item
                                            // is written into it and resumed in finally.
                                            try
                                            {

                                            DSS.FolderLib.FolderReference folder_ref = new DSS.FolderLib.FolderReference(recyclePath, recycleFolder.MyFolderType);
                                            DSS.DictationLib.WorkItemProperties src_props = null;
                                            DSS.DictationLib.WorkItemProperties del_props = null;

                                            // AutoRename is set on this copy, unlike the export
                                            // copy; src_props is then treated as the item now in
                                            // the recycle box.
                                            FileCopyAutoConvert fileCopy2 = new FileCopyAutoConvert(
                                                folder_ref,
                                                item);
                                            fileCopy2.AutoRename = true;

                                            ret = fileCopy2.Execute(false, out src_props, out del_props);
                                            if (ret == (ResultCode)0)
                                            {
                                                source_folder.DeleteItem(item, DSS.FolderLib.Folder.EventType.Innner);

                                                //削除履歴を追加
                                                FileOperation.Instance.Processor.OperationLog.ItemMoved(item, source_folder, recycleFolder);

                                                //----------
                                                // 履歴の追加
                                                EditJobHistory new_history = new EditJobHistory();
                                                // One timestamp is shared by the history entry and
                                                // DeletedDate, so the two match.
                                                DateTime datetime = DateTime.Now;
                                                new_history.Category = EditJobHistory.HistoryKind.ACTION;
                                                new_history.Kind = EditJobHistory.JobKind.DICTATION_DELETED;
                                                new_history.EditDate = datetime;
                                                new_history.Editor = new UserInfo(Environment.MachineName, Environment.UserName);
                                                new_history.AdditionalValue = "";
                                                // EditHistory may be null, so a queue is created
                                                // before the entry is appended.
                                                if (src_props.EditHistory == null)
                                                {
                                                    src_props.EditHistory = new Queue<EditJobHistory>();
                                                }
                                                src_props.EditHistory.Enqueue(new_history);

                                                // 削除時刻の設定
                                                src_props.FolderPath = recyclePath;
                                                // OriginalLocation keeps the item's old path
                                                // alongside the new recycle-box FolderPath.
                                                src_props.OriginalLocation = item.FilePath;
                                                src_props.DeletedDate = datetime;

                                                // 削除処理に状態を変更
                                                // ストレージの履歴情報は保存するが
                                                // 削除前のステータスへの復元処理は行わない
                                                ChangeDictationProcessStatus(src_props,
                                                    DictationProcess.Delete,
                                                    DictationStatus.Waiting,
                                                    true,
                                                    false);

                                                // Reloads the management file at the recycle-box
                                                // path and writes into it the location, deletion
                                                // date, process, status and history just set on
                                                // src_props. If the file does not load, nothing is
                                                // written, but the item is still added to the
                                                // recycle folder.
                                                DSS.DictationXMLLib.DictationXML file_xml = new DSS.DictationXMLLib.DictationXML(
                                                    Path2.Combine(recyclePath, src_props.FileName),
                                                    src_props.ObjectKind);
                                                // Unlock sits in finally, so it runs even if loading
                                                // or saving throws.
                                                file_xml.Lock();
                                                try
                                                {
                                                if (file_xml.LoadFromManageFile())
                                                {
                                                    // ファイルリストから削除された時の情報
                                                    file_xml.FolderPath = src_props.FolderPath;
                                                    file_xml.OriginalLocation = src_props.OriginalLocation;
                                                    file_xml.DeletedDate = src_props.DeletedDate;
                                                    //----------
                                                    file_xml.DictationProcess = src_props.DictationProcess;
                                                    file_xml.DictationStatus = src_props.DictationStatus;
                                                    file_xml.EditHistory = src_props.EditHistory;

                                                    file_xml.ValidateDictationXML("ExportFileCommand - ThreadFunc -1");
                                                    file_xml.Save(src_props);
                                                }
                                                }
                                                finally
                                                {
                                                file_xml.Unlock();
                                                }
                                                //----------------------------------------------
                                                recycleFolder.AddItem(src_props, DSS.FolderLib.Folder.EventType.Innner);
                                                // Linked items are pointed at the new recycle-box
                                                // path.
                                                FileOperation.Instance.Processor.UpdateLinkedItemTargetFile(item, src_props.FilePath, out _);
                                            }

                                            }
                                            finally
                                            {
                                            recycleFolder.ResumeWatch();
                                            }

                                        }
                                    }
                                }
                                else if (!isDeviceOperation)
                                {
                                    // リネームがあるため結果のパスを登録しておく
                                    EditJobHistory new_history = new EditJobHistory();
                                    // The entry's AdditionalValue is the output path that fileCopy
                                    // reported before the copy ran.
                                    new_history.Category = EditJobHistory.HistoryKind.LINKED;
                                    new_history.Kind = EditJobHistory.JobKind.DICTATION_LOCATION;
                                    new_history.EditDate = DateTime.Now;
                                    new_history.Editor = new UserInfo(Environment.MachineName, Environment.UserName);
                                    new_history.AdditionalValue = outputPath;
                                    if (item.EditHistory == null)
                                    {
                                        item.EditHistory = new Queue<EditJobHistory>();
                                    }
                                    item.EditHistory.Enqueue(new_history);

                                    // Writes the history into the item's own management file,
                                    // using the same lock, load, save and unlock pattern as the
                                    // recycle-box branch.
                                    DSS.DictationXMLLib.DictationXML file_xml = new DSS.DictationXMLLib.DictationXML(
                                        item.FilePath,
                                        item.ObjectKind);
                                    file_xml.Lock();
                                    try
                                    {
                                    if (file_xml.LoadFromManageFile())
                                    {
                                        file_xml.EditHistory = item.EditHistory;

                                        file_xml.ValidateDictationXML("ExportFileCommand - ThreadFunc -2");
                                        file_xml.Save(item);
                                    }
                                    }
                                    finally
                                    {
                                    file_xml.Unlock();
                                    }
                                }
                            }
                            else
                            {
                                // A failed copy records the item with the copy's result code;
                                // strFolderName is left empty.
                                if (errItemList == null)
                                {
                                    errItemList = new List<ERROR_WORKITEM>();
                                }
                                ERROR_WORKITEM err_item;
                                err_item.code = ret;
                                err_item.item = item;
                                err_item.strFolderName = "";
                                errItemList.Add(err_item);
                            }

                            // Runs for every item that reached the copy. After a deletion or move,
                            // ret holds that step's result rather than the copy's.
                            Log.Logging.FailedError(
                                ret,
                                className,
                                "ThreadFunc",
                                ret.ToString());
                        }
                        }
                        finally
                        {
                        // フォルダ監視抑制を解除する
                        source_folder.ResumeWatch();
                        }

                        // Counts handled items, including declined and failed ones but not those
                        // whose folder was missing; FileCopyProgress multiplies this count by 100.
                        Interlocked.Increment(ref this.currentItem);
                        UpdateProgressNotify();
                    }
                    // Rechecked after the loop, so a request that arrives during the last item
                    // still suppresses the completion notice.
                    is_aborted = IsAborted();
                    if (is_aborted == false)
                    {
                        is_canceled = IsCanceled();
                    }
                }
            }

            // On abort, nothing is notified and only AfterProcess runs; a cancel still sends the
            // completion notice with whatever errors were collected.
            if (is_aborted == false)
            {
                // NotifyAllWorkItems runs before EndProgress and the completion notice.
                FileOperation.Instance.Processor.NotifyAllWorkItems();
                EndProgress();
                // Any recorded failure, from validation or copying, turns the overall result into
                // CauseOverflow, and the list goes with it.
                if ((errItemList != null) &&
                    (0 < errItemList.Count))
                {
                    // 一部オーバーフロー
                    FileOperation.Instance.Processor.NotifyAsyncCommandCompleted(CommandType, ResultCode.CauseOverflow, errItemList);
                }
                else
                {
                    FileOperation.Instance.Processor.NotifyAsyncCommandCompleted(CommandType, (ResultCode)0, errItemList);
                }
            }
            // AfterProcess runs on both ways out of ThreadFunc: the early return and this end.
            AfterProcess(this);
        }

        /// <summary>
        /// Progress callback for FileCopyAutoConvert, where progress is the current file's percent.
        /// It stores finished items × 100 plus that percent, so currentItem 2 at 75% gives 275. It
        /// refreshes the display only when the value changed, and returns true once abort or cancel
        /// has been requested.
        /// </summary>
        internal bool FileCopyProgress(int progress)
        {
            long current = Interlocked.Read(ref this.currentItem);
            long progress_current = Interlocked.Read(ref this.progresCurrent);
            long lastProgress = current * 100 + progress;
            if (progress_current != lastProgress)
            {
                Interlocked.Exchange(ref this.progresCurrent, lastProgress);
                UpdateProgressNotify();
            }
            if (IsAborted() == true || IsCanceled() == true)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Items handled so far; like the two progress counters, it is read and written with
        /// Interlocked.
        /// </summary>
        private long currentItem = 0;
        private long progresMax = 0;
        private long progresCurrent = 0;
        /// <summary>
        /// File name passed to the progress display; set at the start of each item.
        /// </summary>
        private string fileName = "";

    }   // class ExportFileCommand
}   // namespace DSS.FileOperationLib.CommandProc

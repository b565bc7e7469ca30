/*
 * Converts a list of dictation files to another audio format on a worker thread, one item at a
 * time, while holding the processor's PC folder root lock. ThreadFunc resolves each item's source
 * and destination folders, validates the item, picks a destination name and calls ConvertProc.
 * ConvertProc obtains a working decryption password, drives the format converter while polling for
 * cancel, and finishes the new item's metadata. A successful result replaces any overwritten item
 * in the destination folder model and can also delete or recycle the original. Both methods write
 * progress fields that UpdateProgressNotify reads, and item failures are collected into one list
 * that is reported when the loop ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using OptionManagement;

using DSS.CommonGUILib;
using DSS.DictationLib;
using DSS.DictationXMLLib;
using DSS.DssFormat;
using DSS.FileOperationLib.CommandParams;
using DeleteKind = DSS.FileOperationLib.CommandParams.DeleteKinds;
using DSS.FileOperationLib.Log;
using DSS.FolderLib;
using DSS.GUIResourceLib;
using DSS.PlayerLib;
using DSS.UtilityLib;

namespace DSS.FileOperationLib.CommandProc
{
    #region ConvertDictationCommand

    /// <summary>
    /// 変換の標準処理定義
    /// </summary>
    internal sealed class ConvertDictationCommand : CommandBase
    {
        /// <summary>
        /// Used as the log source and as the worker thread's name.
        /// </summary>
        private const string className = "ConvertDictationCommand";
        private const bool NonVPN = false;

        /// <summary>
        /// Progress scale and position. The worker thread writes them with Interlocked.Exchange and
        /// UpdateProgressNotify reads them with Interlocked.Read, so the 64-bit values are never
        /// read half-written. The scale is set to 100 for each item, and the position follows the
        /// converter's percentage.
        /// </summary>
        private long progresMax;
        private long progresCurrent;

        /// <summary>
        /// Names of the file being converted and of its output, shown beside the progress rate.
        /// toFileName changes again if the user chooses a new name instead of replacing an existing
        /// file.
        /// </summary>
        private string fromFileName = "";
        private string toFileName = "";

        #region 公開メソッド

        /// <summary>
        /// Passes the command kind, the start time and a one-second span to the base class. Only
        /// logging happens here; all of the work starts in ThreadFunc.
        /// </summary>
        internal ConvertDictationCommand(DateTime started)
            : base(AsyncCommand.ConvertDictation, started,
                new TimeSpan(0, 0, 0, 1, 0))
        {
            Logging.Debug(
                className, "Constructor",
                Logging.Args(started));
        }

        /// <summary>
        /// 進捗状況のWindow更新処理
        /// </summary>
        public sealed override void UpdateProgressNotify()
        {
            long progressRate = 0;

            long max = Interlocked.Read(ref progresMax);
            long value = Interlocked.Read(ref progresCurrent);

            // A zero scale means no item has started yet, so the rate stays 0 rather than dividing
            // by zero. Example: scale 100 and position 49 give 49 / 100 * 100 = 49 percent, which
            // is truncated when cast back to long.
            if (0 < max)
            {
                progressRate = (long)((double)value / (double)max * 100);
            }

            SetProgress((int)progressRate, fromFileName, toFileName, 0);
        }

        /// <summary>
        /// スレッドによる変換処理
        /// </summary>
        /// <param name="param">ConvertDictationParam</param>
        public sealed override void ThreadFunc(object param)
        {
            #region 初期化

            // Only a thread with no name gets one, because a thread's name can be set just once.
            if (Thread.CurrentThread.Name == null)
            {
                Thread.CurrentThread.Name = className;
            }

            Logging.Info(className, "ThreadFunc", Logging.Args(param));

            // A param of any other type becomes null here, and the argument check below catches
            // it.
            ConvertDictationParam args = param as ConvertDictationParam;

            WorkItemProperties sourceItem = null;

            // isErrorCancel records an abort and isCanceled records a user cancel. After an abort
            // no completion notification is sent, while after a cancel the items gathered so far
            // are still reported.
            bool isErrorCancel = false;
            bool isCanceled = false;

            ResultCode res = ResultCode.SUCCESS;
            // The list is created only when the first failure occurs, so null means no item
            // failed.
            List<ERROR_WORKITEM> listError = null;

            #endregion

            #region 引数異常

            // A missing or empty list ends the command at once. Progress is closed and
            // AfterProcess runs, but no completion result is sent to the processor.
            if (args == null ||
                args.ParentFolder == null ||
                args.DictationList == null ||
                args.DictationList.Count == 0)
            {
                Logging.Warn(className, "ThreadFunc", ResultCode.INVALID_PARAMETER.ToString());
                EndProgress();
                AfterProcess(this);
                return;
            }
            #endregion

            Folder destFolder = null;
            Folder srcFolder = null;

            // The running module type is read once and passed to each item's validity check.
            ModuleType myType = FileOperation.Instance.Processor.MyModuleType;

            #region 変換の準備

            foreach (DictationReference dictationRef in args.DictationList)
            {
                // Checked before each item, so an abort or cancel raised during the previous item
                // stops the loop before the lock is taken again.
                isErrorCancel = IsAborted();
                isCanceled = IsCanceled();
                if (isErrorCancel || isCanceled)
                {
                    break;
                }

                // Lock. 同じ音声を変換した場合に、衝突を防ぐ
                lock (FileOperation.Instance.Processor.PCFolderRootSync)
                {
                    // Get source folder
                    srcFolder = FileOperation.Instance.Processor.GetFolderAutoJudge(args.ParentFolder, dictationRef.FilePath);

                    // Without the source folder or its work item list nothing later can be
                    // updated, so this ends the loop for all remaining items, not only this one.
                    if (srcFolder == null || srcFolder.WorkItems == null)
                    {
                        Logging.Error(className, "ThreadFunc", "Get source folder:" + Logging.Str(args.ParentFolder.TargetPath));
                        break;
                    }

                    // Each item restarts progress on a scale of 100, which matches the 0 to 99
                    // values ConvertProc stores.
                    Interlocked.Exchange(ref progresMax, 100);
                    UpdateProgressNotify();

                    #region dest

                    // Check dest path
                    FolderReference destPC = null;
                    // The destination counts as a separate folder only when DestPath is given and
                    // differs from the parent folder's path ignoring case; a path that differs
                    // only in letter case puts the output beside the source. An unknown DestPath
                    // still gets a reference typed Unknown, but destFolder stays null, so no
                    // folder model receives the new file.
                    if (args.ParentFolder.TargetPath != null && args.DestPath != null &&
                        args.ParentFolder.TargetPath.PathIs.ToUpper() != args.DestPath.ToUpper())
                    {
                        destFolder = FileOperation.Instance.Processor.GetFolder(args.DestPath);
                        if (destFolder != null)
                        {
                            destPC = new FolderReference(args.DestPath, destFolder.MyFolderType);
                        }
                        else
                        {
                            destPC = new FolderReference(args.DestPath, FolderType.Unknown);
                        }
                    }
                    else
                    {
                        // With no parent path, the reference is built from the source folder
                        // itself; otherwise the parent reference is reused as given.
                        if (args.ParentFolder.TargetPath == null)
                        {
                            destFolder = srcFolder;
                            FileOperation.Instance.Processor.GetPCFolderReference(out destPC, destFolder, NonVPN);
                        }
                        else
                        {
                            destFolder = srcFolder;
                            destPC = args.ParentFolder;
                        }
                    }

                    // An inaccessible destination skips this item without adding an error entry.
                    if (!CheckFolderAccess(destPC.TargetPath.PathIs))
                    {
                        continue;
                    }

                    string destFolderPath = destPC.TargetPath.PathIs;

                    // An offline folder is written through its offline path. If no such path is
                    // found, the item is skipped, again without an error entry.
                    if (!Folder.IsOnline(destFolderPath))
                    {
                        destFolderPath = FileOperation.Instance.Processor.GetOfflinePath(destFolder);
                    }

                    if (String.IsNullOrEmpty(destFolderPath))
                    {
                        continue;
                    }
                    #endregion

                    #region Change source status

                    WorkItemProperties orgItem = null;
                    // The check also returns the item's current properties in orgItem, whose
                    // process and status are applied again below. UPLOADING skips the item
                    // silently; any other failure is listed with the reference and an empty folder
                    // name.
                    ResultCode validRes = IsValidateExecuteWorkItemProperties(dictationRef, out orgItem, destPC, MainCommand.CONVERT, myType);
                    if (validRes == ResultCode.UPLOADING)
                    {
                        continue;
                    }
                    else if (validRes != ResultCode.SUCCESS)
                    {
                        if (listError == null)
                        {
                            listError = new List<ERROR_WORKITEM>();
                        }
                        // ERROR_WORKITEM is filled field by field, which C# allows for a struct
                        // once every field is assigned.
                        ERROR_WORKITEM ew_;
                        ew_.code = validRes;
                        ew_.item = dictationRef;
                        ew_.strFolderName = "";

                        listError.Add(ew_);
                        continue;
                    }

                    CommandSpecification cmd;
                    // Reapplies the source item's own process and status through the processor.
                    // The command specification it outputs is not used here.
                    FileOperation.Instance.Processor.ChangeDictationProcessStatus(dictationRef, orgItem.DictationProcess, orgItem.DictationStatus, out cmd);
                    #endregion

                    #region Suspend watch

                    // File watching is paused so the new file and the deletions are not picked up
                    // as outside changes; the model is updated directly further down. Every path
                    // that reaches this point resumes the watch after the convert region, also
                    // the recycle-box break below and an exception thrown in between.
                    srcFolder.SuspendWatch();
                    // destFolder is null when DestPath named no known folder, so its watch is only
                    // paused when the folder exists.
                    if (destFolder != null)
                    {
                        destFolder.SuspendWatch();
                    }
                    try
                    {

                    #endregion

                    #region convert
                    // The source comes from the folder's cache. If it is not there, nothing is
                    // converted and no error is listed, but the watches are still resumed.
                    sourceItem = FileOperationProcessor.GetWorkItemPropertiesFromCache(srcFolder, dictationRef.FilePath);

                    if (sourceItem != null)
                    {
                        // The extension depends on both the target format and whether the source
                        // is encrypted; the source's base name is kept.
                        string ext = AudioUtilities.GetAudioFormatExtension(args.AudioFormat, sourceItem.IsEncrypted);

                        string destFileName = Path.GetFileNameWithoutExtension(sourceItem.FileName) + ext;

                        string destPath = Path2.Combine(destFolderPath, destFileName);

                        // If the new path equals the source path ignoring case, for example when
                        // the target extension matches the source's in the same folder, a
                        // sequential name is generated so the source is not overwritten.
                        if (destPath.ToLower() == dictationRef.FilePath.ToLower())
                        {
                            FilenameGenerater.GetSequentialName(out destPath, destPath);
                        }

                        fromFileName = sourceItem.FileName;
                        toFileName = Path.GetFileName(destPath);
                        // Progress restarts at zero for this file before the converter reports.
                        Interlocked.Exchange(ref progresCurrent, 0);
                        UpdateProgressNotify();

                        #region Check dest

                        WorkItemProperties destItem = null;
                        DialogResult result = DialogResult.Yes;
                        // An existing destination file triggers a Yes/No prompt. Yes keeps the
                        // path and fetches the cached item so it can be removed from the folder
                        // model after conversion. No asks for a sequential name and shows it in
                        // the progress window.
                        if (File.Exists(destPath))
                        {
                            result = ProgressWindow.ShowMessageBox(
                                    string.Format(Glossary.GetString(StringId.ER_REPLACE_DICTATION), Path.GetFileName(destPath)),
                                    Glossary.GetStringReplace(StringId.ER_CONVERT),
                                    MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Question);

                            if (result == DialogResult.Yes)
                            {
                                // Get dest item
                                if (destFolder != null)
                                {
                                    destItem = FileOperationProcessor.GetWorkItemPropertiesFromCache(destFolder, destPath);
                                }
                            }
                            else
                            {
                                FilenameGenerater.GetSequentialName(out destPath, destPath);

                                // The displayed name only changes when a non-empty path comes
                                // back.
                                if (!String.IsNullOrEmpty(destPath))
                                {
                                    toFileName = Path.GetFileName(destPath);
                                    UpdateProgressNotify();
                                }
                            }
                        }
                        #endregion

                        #region Do convert
                        WorkItemProperties destFormat = null;
                        // destFormat receives the new item's properties only when the converter
                        // completes.
                        res = ConvertProc(sourceItem, destPath, args.AudioFormat, out destFormat);

                        // Read again after conversion, so a failure caused by a cancel or abort is
                        // not recorded as an item error below.
                        isErrorCancel = IsAborted();
                        isCanceled = IsCanceled();
                        #endregion

                        #region 成功処理

                        if (res == ResultCode.SUCCESS)
                        {
                            FileOperation.Instance.Processor.OperationLog.ItemConverted(sourceItem, destFormat.FileName);

                            // An output in a network folder is marked with a network location
                            // before it enters the folder model.
                            if (Folder.IsNetworkFolder(destFormat.FolderPath))
                            {
                                destFormat.Location = LocationStatus.Network;
                            }

                            if (destFolder != null)
                            {
                                // Under the folder's item lock, a replaced entry for the same path
                                // is removed before the new one is added.
                                lock (destFolder.workItemSync)
                                {
                                    if (destItem != null)
                                    {
                                        destFolder.DeleteItem(destItem, Folder.EventType.Innner);
                                    }

                                    destFolder.AddItem(destFormat, Folder.EventType.Innner);
                                }
                            }

                            // The original is removed only when requested and only after the
                            // conversion succeeded.
                            if (args.OriginalDelete)
                            {
                                if (args.DeleteKind == DeleteKind.Permanent)
                                {
                                    // A permanent delete removes the source file set only when the
                                    // output did not take the source's path, since an equal path
                                    // would mean deleting the new file.
                                    if (dictationRef.FilePath.ToUpper() != destPath.ToUpper())
                                    {
                                        FileOperationUtilities.DeleteItemFileSet(sourceItem);

                                        FileOperation.Instance.Processor.OperationLog.ItemDeleted(sourceItem);
                                    }
                                }
                                else
                                {
                                    // Any other delete kind moves the source into the recycle box
                                    // folder, found through its folder type.
                                    string recicleBoxPath = FileOperation.Instance.Processor.GetFolderPathFromType(FolderType.RecycleBox);

                                    Folder recicleBoxFolder = FileOperation.Instance.Processor.GetFolderFromPath(recicleBoxPath);

                                    if (recicleBoxFolder == null || recicleBoxFolder.WorkItems == null)
                                    {
                                        Logging.Error(className, "ThreadFunc", "Get folder:" + Logging.Str(recicleBoxPath));
                                        // A missing recycle box ends the whole loop, and this
                                        // item's folder watches are resumed on the way out.
                                        break;
                                    }

                                    // The recycle box watch is paused for the copy and resumed in
                                    // the finally block whatever the copy returns.
                                    recicleBoxFolder.SuspendWatch();
                                    try
                                    {

                                    FolderReference recicleBox = new FolderReference(recicleBoxPath, recicleBoxFolder.MyFolderType);

                                    WorkItemProperties newItem = null;

                                    // AutoRename lets the copy take a free name if the recycle box
                                    // already holds one. The copy overwrites destFormat with the
                                    // recycled item's properties, and res now holds the copy's
                                    // result, which decides whether the source is dropped below.
                                    FileCopyAutoConvert copyProc = new FileCopyAutoConvert(recicleBox, sourceItem);
                                    copyProc.AutoRename = true;

                                    res = copyProc.Execute(false, out destFormat, out newItem);

                                    if (res == ResultCode.SUCCESS)
                                    {
                                        srcFolder.DeleteItem(sourceItem, Folder.EventType.Innner);

                                        FileOperation.Instance.Processor.OperationLog.ItemMoved(sourceItem, srcFolder, recicleBoxFolder);

                                        // A DELETE history entry stamped with the machine and user
                                        // names is appended to the copy's history, which is
                                        // created first if absent.
                                        EditJobHistory editJobHistory = new EditJobHistory();
                                        DateTime now = DateTime.Now;
                                        editJobHistory.Category = EditJobHistory.HistoryKind.Operation;
                                        editJobHistory.Kind = EditJobHistory.JobKind.DELETE;
                                        editJobHistory.EditDate = now;
                                        editJobHistory.Editor = new UserInfo(Environment.MachineName, Environment.UserName);
                                        editJobHistory.AdditionalValue = "";

                                        if (destFormat.EditHistory == null)
                                        {
                                            destFormat.EditHistory = new Queue<EditJobHistory>();
                                        }
                                        destFormat.EditHistory.Enqueue(editJobHistory);

                                        // The recycled copy records its new folder, its original
                                        // path and its deletion time, the same moment as the
                                        // history entry.
                                        destFormat.FolderPath = recicleBoxPath;
                                        destFormat.OriginalLocation = sourceItem.FilePath;
                                        destFormat.DeletedDate = now;

                                        // Delete処理。処理状態を変更する
                                        ChangeDictationProcessStatus(destFormat, DictationProcess.RECYCLE, DictationStatus.RUNABLE, true, false);

                                        // process phase:lock
                                        DictationXML xml = new DictationXML(Path2.Combine(recicleBoxPath, destFormat.FileName), destFormat.ObjectKind);
                                        // The manage file is rewritten between Lock and Unlock,
                                        // with Unlock in a finally block so a failing load or save
                                        // still releases it. When loading fails, nothing is
                                        // rewritten.
                                        xml.Lock();
                                        try
                                        {
                                        if (xml.LoadFromManageFile())
                                        {
                                            // Rewrite
                                            xml.FolderPath = destFormat.FolderPath;
                                            xml.OriginalLocation = destFormat.OriginalLocation;
                                            xml.DeletedDate = destFormat.DeletedDate;
                                            xml.DictationProcess = destFormat.DictationProcess;
                                            xml.DictationStatus = destFormat.DictationStatus;
                                            xml.EditHistory = destFormat.EditHistory;

                                            xml.ValidateDictationXML("ConvertDictationCommand - ThreadFunc");

                                            xml.Save(destFormat);
                                        }
                                        }
                                        finally
                                        {
                                        xml.Unlock();
                                        }
                                        // process phase:unlock

                                        recicleBoxFolder.AddItem(destFormat, Folder.EventType.Innner);
                                    }

                                    }
                                    finally
                                    {
                                    recicleBoxFolder.ResumeWatch();
                                    }
                                }

                                // The source leaves the folder list whichever delete kind was
                                // chosen, once it has been deleted or recycled. Linked items are
                                // cleared for a permanent delete and pointed at the recycled copy
                                // otherwise.
                                if (res == ResultCode.SUCCESS)
                                lock (srcFolder.workItemSync)
                                {
                                    srcFolder.DeleteItem(sourceItem, Folder.EventType.Innner);

                                    // The cancel flag returned by the linked-item update is not
                                    // acted on here.
                                    bool isCancelToWrite;
                                    if (args.DeleteKind == DeleteKind.Permanent)
                                    {
                                        FileOperation.Instance.Processor.UpdateLinkedItemTargetFile(sourceItem, string.Empty, out isCancelToWrite);
                                    }
                                    else
                                    {
                                        FileOperation.Instance.Processor.UpdateLinkedItemTargetFile(sourceItem, destFormat.FilePath, out isCancelToWrite);
                                    }
                                }
                            }
                        }
                        else if (res != ResultCode.CANCELLED_PASSWORD &&
                                            !isErrorCancel && !isCanceled)
                        {
                            // A failed conversion is listed unless the password dialog was
                            // cancelled or the command was aborted or cancelled. The entry holds
                            // the source properties, not the original reference.
                            if (listError == null)
                            {
                                listError = new List<ERROR_WORKITEM>();
                            }
                            ERROR_WORKITEM errItem_;
                            errItem_.code = res;
                            errItem_.item = sourceItem;
                            errItem_.strFolderName = "";

                            listError.Add(errItem_);
                        }
                        #endregion

                        // Called for every item that reached conversion, passing its result code.
                        Logging.FailedError(res, className, "ThreadFunc", res.ToString());

                    }
                    #endregion convert

                    #region Resume watch

                    }
                    finally
                    {
                    srcFolder.ResumeWatch();
                    if (destFolder != null)
                    {
                        destFolder.ResumeWatch();
                    }
                    }

                    #endregion

                }   // lock(FileOperation.Instance.Processor.PCFolderRootSync)

                // Checked again after the lock is released; an abort is tested before a cancel.
                isErrorCancel = IsAborted();
                if (isErrorCancel)
                {
                    break;
                }

                isCanceled = IsCanceled();
                if (isCanceled)
                {
                    break;
                }
            }
            #endregion

            #region ファイルのエラー時のキャンセル処理の後
            // After an abort nothing is notified. Otherwise every module is told to refresh,
            // progress ends, and the result is ERROR_CONTINUE with the list when any item failed,
            // or SUCCESS when none did.
            if (!isErrorCancel)
            {
                // notify dictaion item status all modules
                FileOperation.Instance.Processor.NotifyAllWorkItems();

                // end progress
                EndProgress();

                if (listError != null && 0 < listError.Count)
                {
                    FileOperation.Instance.Processor.NotifyAsyncCommandCompleted(
                        CommandType, ResultCode.ERROR_CONTINUE, listError);
                }
                else
                {
                    FileOperation.Instance.Processor.NotifyAsyncCommandCompleted(CommandType, ResultCode.SUCCESS, listError);
                }
            }

            // Reached on the normal exit; the invalid-argument exit calls AfterProcess itself.
            AfterProcess(this);
            #endregion
        }
        #endregion

        #region Private Method

        /// <summary>
        /// Converts one item to destPath in the given format and returns a result code, setting
        /// newItem only when the converter completes. It returns INVALID_ARGUMENT for a null item
        /// or path, CANCELLED_PASSWORD when the password dialog is cancelled, CANCELLED on
        /// interruption, and otherwise the code from preparation.
        /// </summary>
        private ResultCode ConvertProc(WorkItemProperties workItem, string destPath, AudioFormat format, out WorkItemProperties newItem)
        {
            newItem = null;
            if (workItem == null || destPath == null)
            {
                return ResultCode.INVALID_ARGUMENT;
            }

            ResultCode res = ResultCode.UNDEFINE;
            string filePath = workItem.FilePath;

            #region パスコードチェック
            string password = null;
            bool cancelChangeKeyDialog = false;
            bool isErrorCancel = false;
            bool isCanceled = false;

            // The default password is tried first; for an unencrypted item it is only passed on to
            // Preparation.
            FileOperation.Instance.Processor.GetDefaultDecryptPassword(workItem, out password);

            if (workItem.IsEncrypted)
            {
                // Repeats until DecryptTest succeeds. Each pass shows the password dialog, tests
                // the entered password and shows a mismatch message on failure, so the user can
                // retry or cancel.
                DssHeaderResult headerResult = DssCryptMulti.DecryptTest(filePath, password, false);
                while (headerResult != DssHeaderResult.Success)
                {
                    DecryptDialog pass = new DecryptDialog();
                    pass.FileName = workItem.FileName;

                    if (ProgressWindow.ShowForm(pass) == DialogResult.Cancel)
                    {
                        cancelChangeKeyDialog = true;
                        break;
                    }

                    password = pass.inputPassword;
                    headerResult = DssCryptMulti.DecryptTest(filePath, password, false);
                    if (headerResult != DssHeaderResult.Success)
                    {
                        ProgressWindow.ShowMessageBox(
                            string.Format(Glossary.GetString(StringId.ER_MISSMATCH_DICT_PASSWORD), workItem.FileName),
                            Glossary.GetStringReplace(StringId.ER_CONVERT),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Exclamation);
                    }
                }
            }
            if (cancelChangeKeyDialog)
            {
                return ResultCode.CANCELLED_PASSWORD;
            }
            #endregion

            #region 変換の準備

            // tmp describes only the output location. The reference built from it is passed first
            // to Preparation, and the reference to the source item second.
            WorkItemProperties tmp = new WorkItemProperties();
            tmp.FolderPath = Path.GetDirectoryName(destPath);
            tmp.FileName = Path.GetFileName(destPath);

            DictationReference destDict = new DictationReference(workItem);
            DictationReference srcDict = new DictationReference(tmp);

            FormatConverter formatConvert = new FormatConverter();
            res = formatConvert.Preparation(srcDict, destDict, password, format);

            if (res == ResultCode.SUCCESS)
            {
                // The password goes to EncryptPassword only for an encrypted source; otherwise
                // EncryptPassword is null.
                formatConvert.EncryptPassword = workItem.IsEncrypted ? password : null;
                formatConvert.Start();

                ConverterStatus status = ConverterStatus.Unprocessing;
                // Polls the converter until it reports Interruption or Complete, sleeping 100 ms
                // between polls. On Complete, the first assumed destination becomes the new item.
                while (true)
                {
                    formatConvert.GetStatus(out status);
                    if (status == ConverterStatus.Interruption)
                    {
                        break;
                    }
                    else if (status == ConverterStatus.Complete)
                    {
                        newItem = formatConvert.assumedDestDictations[0];
                        break;
                    }

                    // A cancel or abort stops the converter and forces Interruption, so the result
                    // below becomes CANCELLED.
                    isErrorCancel = IsAborted();
                    isCanceled = IsCanceled();
                    if (isErrorCancel || isCanceled)
                    {
                        status = ConverterStatus.Interruption;
                        formatConvert.Stop();
                        break;
                    }

                    // update progress.
                    int progress = 0;
                    formatConvert.GetProgress(out progress);

                    // progress normally adjust. 100% -- 99%
                    progress = progress * 99 / 100;

                    // The converter's percentage is scaled to 0 to 99 so the bar never reaches
                    // full during conversion. For example, 100 gives 99, and 50 gives 4950 / 100 =
                    // 49 in integer division.
                    Interlocked.Exchange(ref progresCurrent, progress);
                    UpdateProgressNotify();

                    Thread.Sleep(100);
                }

                if (status == DSS.PlayerLib.ConverterStatus.Interruption)
                {
                    res = ResultCode.CANCELLED;
                }
            }

            // Disposed on every path after creation, including a failed preparation.
            formatConvert.Dispose();
            formatConvert = null;
            #endregion

            #region 変換終了時の処理

            #region 同情報化時の RecNo 更新処理

            // Only a completed conversion gets its metadata finished. Link and VR work document
            // references are cleared, the XML is saved, a new job number is assigned, and the
            // source's voice folder item is copied to the new item.
            if (newItem != null)
            {
                // リンク設定対策
                newItem.LinkFilePath = string.Empty;
                newItem.VRWorkDoc = string.Empty;

                // material.
                DictationXML xml = new DictationXML(newItem.FilePath, newItem.ObjectKind);
                xml.SaveAllLocked(newItem);

                // Jobnumber set.
                FileOperationUtilities.SetNewJobNumber(newItem, true, true);

                FileOperation.Instance.Processor.CopyVoiceFolderItem(workItem, newItem, true);
            }
            #endregion

            #endregion

            return res;
        }
        #endregion

    }
    #endregion
}

/*
 * Encrypts a batch of unencrypted dictation and document work items on a worker thread and
 * replaces each one in its folder with the encrypted copy. ThreadFunc checks the parameter and
 * gathers the unencrypted items under the PC folder root lock. For each item it resolves and
 * validates the folder, takes the folder's password or asks for one in a dialog, and runs
 * FileCopyAutoConvert with that encryption password. Progress uses 100 units per item, shared
 * between FileCopyProgress and UpdateProgressNotify through Interlocked fields. Per-item failures
 * go into an error list handed to the completion notice, and AfterProcess is called both on the
 * early return and at the normal end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using Logging = DSS.FileOperationLib.Log.Logging;


using EncryptFileParam = DSS.FileOperationLib.CommandParams.EncryptFileParam;

namespace DSS.FileOperationLib.CommandProc
{
    class EncryptFileCommand : CommandBase
    {
        private const string className = "EncryptFileCommand";

        /// <summary>
        /// Items that reached the end of the loop body; items left with continue or break do not
        /// advance it.
        /// </summary>
        long currentItem = 0;
        /// <summary>
        /// Current progress position, 100 units per item, written only by FileCopyProgress.
        /// </summary>
        long progresCurrent = 0;

        string fromFileName = "";
        string toFileName = "";
        /// <summary>
        /// Starts at -1 so UpdateProgressNotify sends nothing until the batch size is set; after
        /// that it holds 100 units per gathered item.
        /// </summary>
        long progresMax = -1;

        internal EncryptFileCommand(DateTime started)
            : base(AsyncCommand.DoEncryptDictationFile, started, new TimeSpan(0, 0, 0, 1))
        {
            Logging.Debug(className, "Constructor", Logging.Args(started));
        }

        internal EncryptFileCommand(DateTime started, AsyncCommand command)
            : base(command, started, new TimeSpan(0, 0, 0, 1))
        {
            Logging.Debug(className, "Constructor", Logging.Args(started, command));
        }

        /// <summary>
        /// Sends nothing while progresMax is negative. Otherwise it sends the truncated percentage;
        /// for example, 150 of 200 gives 75.
        /// </summary>
        public override void UpdateProgressNotify()
        {
            long pos = 0;
            long max = Interlocked.Read(ref progresMax);
            long cur = Interlocked.Read(ref progresCurrent);

            if (max < 0)
            {
                return;
            }

            if (0 < max)
            {
                pos = (long)(((double)cur / (double)max) * 100);
            }

            SetProgress((int)pos, fromFileName, toFileName, 0);
        }

        public override void ThreadFunc(object param)
        {
            if (Thread.CurrentThread.Name == null)
            {
                Thread.CurrentThread.Name = className;
            }

            EncryptFileParam p = param as EncryptFileParam;

            // An unusable parameter ends the progress and calls AfterProcess without a completion
            // notice.
            if (p == null ||
                p.Folder == null ||
                (p.DictationList == null && p.DocumentList == null))
            {
                Logging.Warn(className, "ThreadFunc", ResultCode.SUBSTANCE_ERROR.ToString());
                EndProgress();
                AfterProcess(this);
                return;
            }

            bool canceled = false;
            bool aborted = false;
            ResultCode ret = ResultCode.NORMAL;

            List<ERROR_WORKITEM> errorList = null;

            // The root lock covers the whole batch, including the time dialogs wait for input.
            lock (FileOperation.Instance.Processor.PCFolderRootSync)
            {
                List<DSS.DictationLib.WorkItemProperties> list
                    = new List<DSS.DictationLib.WorkItemProperties>();

                // Only items not marked encrypted are gathered. An unresolved folder stops
                // gathering the rest of that list, but the other list is still gathered.
                if (p.DictationList != null)
                {
                    foreach (var item in p.DictationList)
                    {
                        DSS.FolderLib.Folder folder
                            = FileOperation.Instance.Processor.GetFolderAutoJudge(p.Folder, item.FilePath);
                        if (folder == null || folder.WorkItems == null)
                        {
                            break;
                        }

                        DSS.DictationLib.WorkItemProperties wip
                            = FileOperationProcessor.GetWorkItemPropertiesFromCache(folder, item.FilePath);

                        if (wip != null && wip.IsEncrypted == false)
                        {
                            list.Add(wip);
                        }
                    }
                }

                if (p.DocumentList != null)
                {
                    foreach (var doc in p.DocumentList)
                    {
                        DSS.FolderLib.Folder folder
                            = FileOperation.Instance.Processor.GetFolderAutoJudge(p.Folder, doc.FilePath);
                        if (folder == null || folder.WorkItems == null)
                        {
                            break;
                        }

                        DSS.DictationLib.WorkItemProperties wip
                            = FileOperationProcessor.GetWorkItemPropertiesFromCache(folder, doc.FilePath);

                        if (wip != null && wip.IsEncrypted == false)
                        {
                            list.Add(wip);
                        }
                    }
                }

                // With nothing to encrypt only a warning is logged, and NORMAL is still sent
                // below.
                if (list.Count == 0)
                {
                    Logging.Warn(className, "ThreadFunc", ResultCode.NO_TARGET_DICTATION.ToString());
                }
                else
                {
                    // No progress is sent here; the first notice comes when an item starts
                    // converting or finishes.
                    Interlocked.Exchange(ref progresMax, (list.Count * 100));

                    ModuleType myType = FileOperation.Instance.Processor.MyModuleType;

                    for (int i = 0; i < list.Count; i++)
                    {
                        // Abort and cancel are checked before every item.
                        aborted = IsAborted();
                        canceled = IsCanceled();

                        if (aborted || canceled)
                        {
                            break;
                        }

                        // The folder is always resolved from the item's own path. A failure logs
                        // the parameter folder's TargetPath and ends the whole batch.
                        DSS.FolderLib.Folder oprFolder
                                = FileOperation.Instance.Processor.GetFolderAutoJudge(
                                    p.Folder, list[i].FilePath);
                        if (oprFolder == null || oprFolder.WorkItems == null)
                        {
                            Logging.Error(className, "ThreadFunc",
                                "Get dest folder:" + Logging.Str(p.Folder.TargetPath));
                            break;
                        }

                        DSS.FolderLib.FolderReference oprFolderRef = null;
                        FileOperation.Instance.Processor.GetPCFolderReference(
                            out oprFolderRef, oprFolder, false);
                        // A missing folder reference also ends the batch, while an inaccessible
                        // target folder skips only the item, without an error entry.
                        if (oprFolderRef == null)
                        {
                            break;
                        }

                        string targetPath = oprFolderRef.TargetPath.PathIs;

                        if (CheckFolderAccess(targetPath) == false)
                        {
                            continue;
                        }

                        DSS.DictationLib.WorkItemProperties target = null;
                        // DELETE_ITEM skips the item silently; other non-NORMAL codes are recorded
                        // and the item is skipped. On NORMAL, target replaces list[i] for the
                        // remaining steps.
                        ResultCode retCheck = IsValidateExecuteWorkItemProperties(list[i], out target,
                            p.Folder, MainCommand.Encrypt, myType);
                        if (retCheck == DELETE_ITEM)
                        {
                            continue;
                        }

                        if (retCheck != ResultCode.NORMAL)
                        {
                            if (errorList == null)
                            {
                                errorList = new List<ERROR_WORKITEM>();
                            }
                            ERROR_WORKITEM item;
                            item.code = retCheck;
                            item.item = list[i];
                            item.strFolderName = "";
                            errorList.Add(item);
                            continue;
                        }

                        list[i] = target;

                        //パスワード決定（フォルダのパスワード、ダイアログ入力）
                        string password = null;

                        // Standard is used unless the folder's format or the dialog's format
                        // replaces it.
                        OptionManagement.EncryptionFormatType encryptFormat
                            = OptionManagement.EncryptionFormatType.Standard;

                        bool disposeDialog = false;
                        // True when the folder's password is used; this also decides the flag
                        // passed to SetEncryptedLocation.
                        bool folderPassword = false;

                        // The folder password is considered for the transcription module, when the
                        // folder has no AutoEncryption settings, or when AutoEncryption is
                        // enabled. It is taken only if it is enabled and non-empty, together with
                        // the folder's encryption format.
                        if (myType == ModuleType.TranscriptionModule ||
                            p.Folder.AutoEncryption == null ||
                            (p.Folder.AutoEncryption != null && p.Folder.AutoEncryption.Enabled == true))
                        {
                            //暗号化対象フォルダの場合、フォルダパスワードを優先する
                            if (p.Folder.Password != null &&
                                p.Folder.Password.Enabled == true &&
                                p.Folder.Password.PasswordIs != null &&
                                p.Folder.Password.PasswordIs.Length > 0)
                            {
                                password = p.Folder.Password.PasswordIs;
                                encryptFormat = p.Folder.EncryptionFormat.EncryptionFormatIs;
                                folderPassword = true;
                            }
                        }

                        if (folderPassword == false)
                        {
                            CommonGUILib.EncryptionPasswordDialog dlg = null;
                            // Pro format files get the Pro variant of the password dialog.
                            if (list[i].FileFormat == DSS.DssFormat.DssFileFormat.Pro)
                            {
                                dlg = new CommonGUILib.EncryptionProPasswordDialog();
                            }
                            else
                            {
                                dlg = new CommonGUILib.EncryptionPasswordDialog();
                            }

                            dlg.FileName = list[i].FileName;
                            DialogResult result = ProgressWindow.ShowForm(dlg);
                            // A confirmed dialog supplies the password and the format, and sets
                            // disposeDialog.
                            if (result == DialogResult.OK)
                            {
                                password = dlg.Password;
                                disposeDialog = true;
                                encryptFormat = (OptionManagement.EncryptionFormatType)dlg.EncryptionFormat;

                                Logging.Info(className, "ThreadFunc", "input password");
                            }
                            else if (i + 1 < list.Count)
                            {
                                // Cancelling the dialog while more items remain asks whether to go
                                // on. No ends the batch without marking it aborted or canceled, so
                                // the completion notice is still sent; Yes skips only this item.
                                // Cancelling on the last item simply skips it.
                                if (ProgressWindow.ShowMessageBox(
                                    String.Format(GUIResourceLib.Glossary.GetString(3020)),
                                    GUIResourceLib.Glossary.GetString(3019),
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                {
                                    //確認画面でNoを押されたら、処理をキャンセルする
                                    dlg.Dispose();
                                    break;
                                }
                            }
                            //最後の1件はSkipであれば無視して終了させる

                            dlg.Dispose();
                        }

                        //パスワードが設定された場合は、他の変換を行って保存する
                        if (string.IsNullOrEmpty(password) == false)
                        {
                            // Watching is paused during the conversion and resumed in finally even
                            // if an exception escapes.
                            oprFolder.SuspendWatch();
                            try
                            {

                            //共通変換処理
                            FileCopyAutoConvert convert
                                = new FileCopyAutoConvert(oprFolderRef, list[i]);
                            // FileCopyProgress returns true once the command is aborted or
                            // canceled.
                            convert.UpdateProgress
                                = new FileCopyAutoConvert.ProgressCallback(FileCopyProgress);

                            convert.EncryptPassword = password;

                            convert.ConvertFormat = OptionManagement.AudioFormat.None;

                            // The chosen format is handed to the converter only for a dialog
                            // password; for a folder password, encryptFormat is not passed on.
                            if (disposeDialog)
                            {
                                convert.EncryptionFormat = encryptFormat;
                            }

                            //進捗処理向け
                            string fromPath = list[i].FilePath;
                            string toPath = convert.OutputPath;

                            fromFileName = list[i].FileName;
                            toFileName = Path.GetFileName(toPath);

                            UpdateProgressNotify();

                            DialogResult result2 = DialogResult.Yes;

                            // The overwrite confirmation is shown only when the output goes to a
                            // different, already existing path (compared case-insensitively).
                            // Answering No skips the item without an error.
                            if ((fromPath.ToUpper() != toPath.ToUpper() && File.Exists(toPath)) == true)
                            {
                                result2 = ProgressWindow.ShowMessageBox(
                                    String.Format(GUIResourceLib.Glossary.GetString(1333), Path.GetFileName(toPath)),
                                    GUIResourceLib.Glossary.GetString(1300),
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            }

                            if (result2 == DialogResult.Yes)
                            {
                                DSS.DictationLib.WorkItemProperties newitem = null;
                                DSS.DictationLib.WorkItemProperties oldItem = null;
                                // Encryption runs once, with no retry.
                                ret = convert.Execute(false, out newitem, out oldItem);

                                // The stop state is read after the conversion, so failures caused
                                // by stopping are not recorded.
                                aborted = IsAborted();
                                canceled = IsCanceled();

                                if (ret == ResultCode.NORMAL)
                                {
                                    // The second argument is true only when the folder's password
                                    // was used.
                                    FileOperation.Instance.Processor.SetEncryptedLocation(newitem,
                                        disposeDialog == false);

                                    //操作履歴
                                    FileOperation.Instance.Processor.OperationLog.ItemEncrypted(list[i]);
                                    // A manually entered password is also passed to the operation
                                    // log, together with the new file name.
                                    if (disposeDialog)
                                    {
                                        FileOperation.Instance.Processor.OperationLog.ManualEncrypted(
                                            newitem.FileName, password);
                                    }

                                    // Under the item lock, the overwritten entry (if any) and the
                                    // source entry are removed and the encrypted item is added.
                                    // Links to the source are then moved to the new path.
                                    lock (oprFolder.workItemSync)
                                    {
                                        if (oldItem != null)
                                        {
                                            //上書き保存の場合、上書きしたデータを先に削除しておく
                                            oprFolder.DeleteItem(oldItem,
                                                DSS.FolderLib.Folder.EventType.Innner);
                                        }

                                        oprFolder.DeleteItem(list[i],
                                            DSS.FolderLib.Folder.EventType.Innner);
                                        oprFolder.AddItem(newitem,
                                            DSS.FolderLib.Folder.EventType.Innner);

                                        bool isChanged;
                                        FileOperation.Instance.Processor.UpdateLinkedItemTargetFile(
                                            list[i], newitem.FilePath, out isChanged);
                                    }
                                }
                                else
                                {
                                    // Every failed result is recorded unless the run was aborted
                                    // or canceled.
                                    if (aborted == false && canceled == false)
                                    {
                                        if (errorList == null)
                                        {
                                            errorList = new List<ERROR_WORKITEM>();
                                        }
                                        ERROR_WORKITEM item;
                                        item.code = ret;
                                        item.item = list[i];
                                        item.strFolderName = "";
                                        errorList.Add(item);
                                    }
                                }

                                Logging.FailedError(ret, className, "ThreadFunc", ret.ToString());
                            }

                            }
                            finally
                            {
                            oprFolder.ResumeWatch();
                            }
                        }

                        // Items with no password also count, so progress still moves past them.
                        // After an abort or cancel during a conversion, the loop ends at the next
                        // item's check, after this count.
                        Interlocked.Increment(ref currentItem);

                        UpdateProgressNotify();
                    }

                    // Cancel is read only when the run was not aborted.
                    aborted = IsAborted();
                    if (aborted == false)
                    {
                        canceled = IsCanceled();
                    }
                }
            }

            // An aborted run skips the refresh, EndProgress and the completion notice; only
            // AfterProcess runs.
            if (aborted == false)
            {
                //対象フォルダを処理する
                FileOperation.Instance.Processor.NotifyAllWorkItems();
            }

            if (aborted == false)
            {
                //更新処理
                EndProgress();

                // PROCESS_EXEC_ERR is sent when any item failed, otherwise NORMAL; errorList may
                // be null.
                if (errorList != null && 0 < errorList.Count)
                {
                    FileOperation.Instance.Processor.NotifyAsyncCommandCompleted(
                        this.CommandType, ResultCode.PROCESS_EXEC_ERR, errorList);
                }
                else
                {
                    FileOperation.Instance.Processor.NotifyAsyncCommandCompleted(
                        this.CommandType, ResultCode.NORMAL, errorList);
                }
            }

            AfterProcess(this);
        }

        /// <summary>
        /// Called by the converter with the current file's percent. The position is currentItem *
        /// 100 + progress, so the second item at 50 gives 150, or 75 percent of 200. A notice is
        /// sent only when the position changes, and returning true asks the converter to stop.
        /// </summary>
        internal bool FileCopyProgress(int progress)
        {
            long count = Interlocked.Read(ref currentItem);
            long cur = Interlocked.Read(ref progresCurrent);

            long pos = (count * 100) + progress;

            if (cur != pos)
            {
                Interlocked.Exchange(ref progresCurrent, pos);
                UpdateProgressNotify();
            }

            //中断の場合はtrue
            if (IsAborted() || IsCanceled())
            {
                return true;
            }

            return false;
        }
    }
}

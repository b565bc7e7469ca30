/*
 * Decrypts a batch of encrypted dictation and document work items on a worker thread and replaces
 * each one in its folder with the decrypted copy. ThreadFunc checks the parameter and gathers the
 * encrypted items under the PC folder root lock. For each item it resolves and validates the
 * folder, then looks for a password in the item's settings, in a document's linked original, or
 * from a dialog. It then runs FileCopyAutoConvert with no encryption password. Progress uses 100
 * units per item; FileCopyProgress writes the position through Interlocked fields and
 * UpdateProgressNotify turns it into a percentage. Per-item failures go into an error list handed
 * to the completion notice, and AfterProcess is called both on the early return and at the normal
 * end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using Logging = DSS.FileOperationLib.Log.Logging;


using DecryptFileParam = DSS.FileOperationLib.CommandParams.DecryptFileParam;

namespace DSS.FileOperationLib.CommandProc
{
    class DecryptFileCommand : CommandBase
    {
        private const string className = "DecryptFileCommand";

        /// <summary>
        /// Suffix removed from the output name on decryption. The match is made on the upper-cased
        /// base name, must end that name, and must have at least one character before it. For
        /// "memo_olmenc.dss" the base "MEMO_OLMENC" has the suffix at position 4, and 4 + 7 = 11
        /// equals its length, so NewName becomes "memo.dss". A base name that is only "_OLMENC" is
        /// left unchanged because the position is 0.
        /// </summary>
        const string olmencName = "_OLMENC";

        /// <summary>
        /// Number of items that reached the end of the loop body, including items skipped for lack
        /// of a password or a declined overwrite. Items left with continue or break do not advance
        /// it. FileCopyProgress uses it as the whole-item part of the position.
        /// </summary>
        long currentItem = 0;
        /// <summary>
        /// Total progress units, 100 per gathered item. It stays 0 until the batch size is known,
        /// which makes UpdateProgressNotify report 0 percent.
        /// </summary>
        long progresMax = 0;
        /// <summary>
        /// Current progress position in the same units, written only by FileCopyProgress.
        /// </summary>
        long progresCurrent = 0;

        /// <summary>
        /// Source and output names sent with each progress update; they are set per item just
        /// before its conversion starts.
        /// </summary>
        string fromFileName = "";
        string toFileName = "";

        internal DecryptFileCommand(DateTime started)
            : base(AsyncCommand.DoDecryptDictationFile, started, new TimeSpan(0, 0, 0, 1))
        {
            Logging.Debug(className, "Constructor", Logging.Args(started));
        }

        internal DecryptFileCommand(DateTime started, AsyncCommand command)
            : base(command, started, new TimeSpan(0, 0, 0, 1))
        {
            Logging.Debug(className, "Constructor", Logging.Args(started, command));
        }

        /// <summary>
        /// Turns the shared counters into a truncated percentage. With 3 items progresMax is 300,
        /// and a position of 150 gives 50. While progresMax is still 0 it reports 0 with whatever
        /// names are set.
        /// </summary>
        public override void UpdateProgressNotify()
        {
            long pos = 0;
            long max = Interlocked.Read(ref progresMax);
            long cur = Interlocked.Read(ref progresCurrent);

            if (0 < max)
            {
                pos = (long)(((double)cur / (double)max) * 100);
            }

            SetProgress((int)pos, fromFileName, toFileName, 0);
        }

        /// <summary>
        /// Expects a DecryptFileParam with a Folder and at least one of DictationList and
        /// DocumentList. The thread is named only if it has no name yet.
        /// </summary>
        public override void ThreadFunc(object param)
        {
            if (Thread.CurrentThread.Name == null)
            {
                Thread.CurrentThread.Name = className;
            }

            Logging.Info(className, "ThreadFunc", Logging.Args(param));

            DecryptFileParam p = param as DecryptFileParam;

            bool canceled = false;
            bool aborted = false;
            ResultCode ret = ResultCode.NORMAL;

            List<ERROR_WORKITEM> errorList = null;

            // An unusable parameter ends the progress and calls AfterProcess without sending any
            // completion notice.
            if (p == null || p.Folder == null ||
                (p.DictationList == null && p.DocumentList == null))
            {
                Logging.Warn(className, "ThreadFunc", ResultCode.SUBSTANCE_ERROR.ToString());
                EndProgress();
                AfterProcess(this);
                return;
            }

            // The root lock is held for the whole batch, including while the password and
            // overwrite dialogs wait for the user.
            lock (FileOperation.Instance.Processor.PCFolderRootSync)
            {
                List<DSS.DictationLib.WorkItemProperties> list
                    = new List<DSS.DictationLib.WorkItemProperties>();

                // Only items whose cached properties are marked encrypted are gathered. When an
                // item's folder cannot be resolved, the rest of that list is not gathered, but the
                // other list still is.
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

                        if (wip != null && wip.IsEncrypted == true)
                        {
                            list.Add(wip);
                        }
                    }
                }

                // Documents are gathered after dictations, so they are processed in that order.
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

                        if (wip != null && wip.IsEncrypted == true)
                        {
                            list.Add(wip);
                        }
                    }
                }

                // With nothing to decrypt only a warning is logged; the completion notice is still
                // sent below with NORMAL.
                if (list.Count == 0)
                {
                    Logging.Warn(className, "ThreadFunc", ResultCode.NO_TARGET_DICTATION.ToString());
                }
                else
                {
                    // Each item owns 100 units, so FileCopyProgress can add the per-file percent
                    // to the item's index.
                    Interlocked.Exchange(ref progresMax, (list.Count * 100));

                    // Reports 0 percent before the first item starts, since progresCurrent is
                    // still 0.
                    UpdateProgressNotify();

                    ModuleType myType = FileOperation.Instance.Processor.MyModuleType;

                    for (int i = 0; i < list.Count; i++)
                    {
                        // Abort and cancel are checked before every item; stopping here leaves the
                        // remaining items untouched.
                        aborted = IsAborted();
                        canceled = IsCanceled();

                        if (aborted || canceled)
                        {
                            break;
                        }

                        DSS.FolderLib.Folder oprFolder = null;

                        // If the parameter folder has no TargetPath or IDString, the folder is
                        // found from each item's own path and an unresolved one skips only that
                        // item. Otherwise the folder is looked up by IDString.
                        if (p.Folder.TargetPath == null || p.Folder.IDString == null)
                        {
                            oprFolder = FileOperation.Instance.Processor.GetFolderAutoJudge(
                                    p.Folder, list[i].FilePath);
                            if (oprFolder == null)
                            {
                                continue;
                            }
                            if (oprFolder.WorkItems == null)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            oprFolder
                                = FileOperation.Instance.Processor.GetFolder(p.Folder.IDString);
                        }
                        // Only reached when the IDString lookup fails, and this ends the whole
                        // batch rather than skipping the item.
                        if (oprFolder == null || oprFolder.WorkItems == null)
                        {
                            Logging.Error(className, "ThreadFunc",
                                "Get dest folder:" + Logging.Str(p.Folder.IDString));
                            break;
                        }

                        DSS.FolderLib.FolderReference oprFolderRef = null;
                        // A missing folder reference also ends the batch.
                        FileOperation.Instance.Processor.GetPCFolderReference(
                            out oprFolderRef, oprFolder, false);
                        if (oprFolderRef == null)
                        {
                            break;
                        }

                        string targetPath = oprFolderRef.TargetPath.PathIs;

                        // An inaccessible target folder skips the item without adding an error
                        // entry.
                        if (CheckFolderAccess(targetPath) == false)
                        {
                            continue;
                        }

                        DSS.DictationLib.WorkItemProperties target = null;
                        // Validation may hand back different properties in target. DELETE_ITEM
                        // skips the item silently; any other non-NORMAL code is recorded in
                        // errorList and the item is skipped.
                        ResultCode retCheck = IsValidateExecuteWorkItemProperties(list[i], out target,
                            p.Folder, MainCommand.Decrypt, myType);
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

                        // Later steps work on the validated properties, and list[i] is the entry
                        // deleted from the folder after conversion.
                        list[i] = target;

                        string oriPassword = null;

                        //ワーククラス自体のパスワード
                        if (list[i].ObjectKind == DSS.DictationXMLLib.WorkItemKind.Document)
                        {
                            // A document may link to an original item through LinkFilePath. That
                            // item's folder is found from the directory of the path, and its entry
                            // is read from WorkItems. If either lookup fails an error is logged
                            // and oriPassword stays null.
                            DSS.DictationLib.WorkItemProperties depItem = null;
                            if (string.IsNullOrEmpty(list[i].LinkFilePath) == false)
                            {
                                string depFolderName = Path.GetDirectoryName(list[i].LinkFilePath);
                                DSS.FolderLib.Folder depFolder
                                    = FileOperation.Instance.Processor.GetFolder(depFolderName);
                                if (depFolder == null)
                                {
                                    Logging.Error(className, "ThreadFunc",
                                        "Get source folder:" + Logging.Str(list[i].LinkFilePath));
                                }
                                else
                                {
                                    // WorkItems is read under the folder's item lock.
                                    lock (depFolder.workItemSync)
                                    {
                                        if (depFolder.WorkItems.TryGetValue(
                                            list[i].LinkFilePath, out depItem) == false || depItem == null)
                                        {
                                            Logging.Error(className, "ThreadFunc",
                                                "Get item:" + Logging.Str(list[i].LinkFilePath));
                                        }
                                    }
                                }
                            }

                            if (depItem != null)
                            {
                                FileOperation.Instance.Processor.GetDefaultDecryptPassword(depItem, out oriPassword);
                            }
                        }

                        string password = null;

                        // The item's own stored password, if any; it is the fallback when the
                        // original's password fails.
                        FileOperation.Instance.Processor.GetDefaultDecryptPassword(list[i], out password);

                        // Set when a password came from a dialog, so that a later failure tells
                        // the user the entered password was wrong.
                        bool disposeDialog = false;
                        
                        // The dialog is shown only when neither password is available. Cancelling
                        // it leaves both empty, so the item is skipped with no error but still
                        // counted for progress.
                        if (string.IsNullOrEmpty(password) && string.IsNullOrEmpty(oriPassword))
                        {
                            //設定になければダイアログに問い合わせる

                            CommonGUILib.DecryptDialog dlg = new CommonGUILib.DecryptDialog();

                            dlg.FileName = list[i].FileName;
        
                            DialogResult result = ProgressWindow.ShowForm( dlg);
                            if (result == DialogResult.OK)
                            {
                                password = dlg.inputPassword;
                                disposeDialog = true;
                            }
                        }

                        //パスワードが設定された場合は、他の変換を行って保存する
                        if (string.IsNullOrEmpty(password) == false || string.IsNullOrEmpty(oriPassword) == false)
                        {
                            // Folder watching is paused during the conversion, and the finally
                            // block resumes it even when an exception escapes.
                            oprFolder.SuspendWatch();
                            try
                            {

                            //共通変換処理
                            FileCopyAutoConvert convert
                                = new FileCopyAutoConvert(oprFolderRef, list[i]);
                            // The converter reports per-file progress through FileCopyProgress,
                            // which returns true once the command is aborted or canceled.
                            convert.UpdateProgress
                                = new FileCopyAutoConvert.ProgressCallback(FileCopyProgress);

                            // The original's password is tried first, and the retry loop falls
                            // back to the item's own password.
                            if (string.IsNullOrEmpty(oriPassword) == false)
                            {
                                convert.DecryptPassword = oriPassword;
                            }
                            else
                            {
                                convert.DecryptPassword = password;
                            }

                            // There is no encryption password and no audio format change, so only
                            // the decryption is applied.
                            convert.EncryptPassword = null;

                            convert.ConvertFormat = OptionManagement.AudioFormat.None;


                            //解除時に_OLMENCがついていたら削除する
                            string basename
                                = Path.GetFileNameWithoutExtension(list[i].FileName);
                            int position = basename.ToUpper().LastIndexOf(olmencName);
                            if (0 < position && (position + olmencName.Length) == basename.Length)
                            {
                                convert.NewName = basename.Remove(position) +
                                    Path.GetExtension(list[i].FileName);
                            }

                            //進捗処理向け
                            string fromPath = list[i].FilePath;
                            string toPath = convert.OutputPath;

                            fromFileName = list[i].FileName;
                            toFileName = Path.GetFileName(toPath);

                            // Sends the new names at the current position before the copy starts.
                            UpdateProgressNotify();

                            DialogResult result = DialogResult.Yes;

                            // Confirmation is asked only when the output goes to a different path
                            // (compared case-insensitively) that already exists. Answering No
                            // skips the item without an error.
                            if ((fromPath.ToUpper() != toPath.ToUpper() && File.Exists(toPath)) == true)
                            {
                                result = ProgressWindow.ShowMessageBox(
                                    String.Format(GUIResourceLib.Glossary.GetString(1333), Path.GetFileName(toPath)),
                                    GUIResourceLib.Glossary.GetString(1296),
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            }

                            if (result == DialogResult.Yes)
                            {
                                DSS.DictationLib.WorkItemProperties newItem = null;
                                DSS.DictationLib.WorkItemProperties oldItem = null;
                                
                                //もしかしたら暗号化データが破損しているかもしれないので
                                //ここで処理を止めない
                                do
                                {
                                    // Each pass runs the conversion with the current
                                    // DecryptPassword. On a wrong password with both passwords
                                    // still set, the original's password is dropped and the item's
                                    // own is tried. Otherwise the dialog asks again, after a
                                    // wrong-password message if the last try came from a dialog. A
                                    // continue jumps to the while test, which still sees
                                    // INVALID_DEC_PASSWORD, so Execute runs again. Cancelling the
                                    // dialog leaves the loop with that code, and any other result
                                    // ends the loop at once.
                                    ret = convert.Execute(false, out newItem, out oldItem);
                                    if (ret == ResultCode.INVALID_DEC_PASSWORD)
                                    {
                                        // For example, with a wrong original password and a
                                        // correct stored one, the second pass succeeds without any
                                        // dialog.
                                        if (string.IsNullOrEmpty(oriPassword) == false &&
                                            string.IsNullOrEmpty(password) == false)
                                        {
                                            //もし原本パスワードと普通のパスワードが
                                            //異なっていたなら、片方で試したあと、反対も試す
                                            oriPassword = null;
                                            convert.DecryptPassword = password;
                                            continue;
                                        }

                                        if (disposeDialog)
                                        {
                                            ProgressWindow.ShowMessageBox(
                                                String.Format(GUIResourceLib.Glossary.GetString(2944),
                                                list[i].FileName),
                                                GUIResourceLib.Glossary.GetString(1296),
                                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                        }

                                        CommonGUILib.DecryptDialog dlg =new CommonGUILib.DecryptDialog();
                                        dlg.FileName = list[i].FileName;
                                        DialogResult result2 = ProgressWindow.ShowForm( dlg);
                                        if (result2 == DialogResult.OK)
                                        {
                                            convert.DecryptPassword = dlg.inputPassword;
                                            disposeDialog = true;
                                            continue;
                                        }
                                        else
                                        {
                                            ret = ResultCode.INVALID_DEC_PASSWORD;
                                            break;
                                        }
                                    }
                                } while (ret == ResultCode.INVALID_DEC_PASSWORD);

                                // The stop state is read after the conversion, so a failure caused
                                // by aborting or cancelling is not recorded as an error.
                                aborted = IsAborted();
                                canceled = IsCanceled();

                                if (ret == ResultCode.NORMAL)
                                {
                                    FileOperation.Instance.Processor.SetEncryptedLocation(newItem, false);

                                    // convert.DecryptPassword holds the password that succeeded,
                                    // which may differ from the one tried first.
                                    if (newItem.ReplyEncryption != null &&
                                        newItem.ReplyEncryption.EncryptionType == ReplyEncryption.EncryptionPlace.SAVE)
                                    {
                                        //返信暗号の場合かつ、ファイル保存をしている場合は、
                                        //返信の解除も必要
                                        FileOperation.Instance.Processor.SaveRoutingPassword(
                                            newItem, convert.DecryptPassword);
                                    }

                                    //操作履歴
                                    FileOperation.Instance.Processor.OperationLog.ItemDecrypted(list[i]);

                                    // Under the folder's item lock, the overwritten entry (if
                                    // Execute returned one) and the source entry are removed and
                                    // the decrypted item is added. Links that pointed at the
                                    // source are then given the new file path.
                                    lock (oprFolder.workItemSync)
                                    {
                                        if (oldItem != null)
                                        {
                                            //上書き保存の場合、新規に足した上書きデータを削除しておく
                                            oprFolder.DeleteItem(oldItem,
                                                DSS.FolderLib.Folder.EventType.Innner);
                                        }

                                        oprFolder.DeleteItem(list[i],
                                            DSS.FolderLib.Folder.EventType.Innner);
                                        oprFolder.AddItem(newItem,
                                            DSS.FolderLib.Folder.EventType.Innner);

                                        bool isChanged;
                                        FileOperation.Instance.Processor.UpdateLinkedItemTargetFile(
                                            list[i], newItem.FilePath, out isChanged);
                                    }
                                }
                                else
                                {
                                    // A wrong-password result only remains when the user cancelled
                                    // the dialog, so it is not recorded. Failures after an abort
                                    // or cancel are not recorded either.
                                    if (ret != ResultCode.INVALID_DEC_PASSWORD && aborted == false && canceled == false)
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

                                // Called with every result, including NORMAL.
                                Logging.FailedError(ret, className, "ThreadFunc", ret.ToString());
                            }

                            }
                            finally
                            {
                            oprFolder.ResumeWatch();
                            }

                            // Stopping here leaves currentItem unadvanced for this item.
                            if (aborted || canceled)
                            {
                                break;
                            }
                        }

                        Interlocked.Increment(ref currentItem);

                        UpdateProgressNotify();
                    }

                    // Cancel is read only when the run was not aborted, so an aborted run never
                    // counts as canceled.
                    aborted = IsAborted();
                    if (aborted == false)
                    {
                        canceled = IsCanceled();
                    }
                }
            }

            // An aborted run skips the folder refresh, EndProgress and the completion notice, and
            // only calls AfterProcess. A canceled run still gets all of them.
            if (aborted == false)
            {
                //対象フォルダを処理する
                FileOperation.Instance.Processor.NotifyAllWorkItems();
            }

            if (aborted == false)
            {
                //更新処理
                EndProgress();

                // Any collected error turns the result into PROCESS_EXEC_ERR. Otherwise NORMAL is
                // sent with errorList, which may be null.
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
        /// Called by the converter with the percent done of the current file. The position is
        /// currentItem * 100 + progress: the third item (currentItem 2) at 40 gives 240, shown as
        /// 80 percent of 300. A notice is sent only when the position changes, and the return value
        /// asks the converter to stop.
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

/*
 * Splits one dictation into two new files in the same folder on a worker thread, holding the
 * processor's PC folder root lock for the whole operation. ThreadFunc resolves the folder, obtains
 * a working decryption password and settles the two output names with the user. It then drives the
 * split controller, polling for cancel and updating the progress fields that UpdateProgressNotify
 * reads. On success, any replaced items are removed and both outputs are saved, numbered and added
 * to the folder model; a failure is listed and reported when the command ends.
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
using DSS.FileOperationLib.Log;
using DSS.FolderLib;
using DSS.GUIResourceLib;
using DSS.PlayerLib;
using DSS.UtilityLib;

namespace DSS.FileOperationLib.CommandProc
{
    #region SplitDictationCommand

    /// <summary>
    /// 分割の標準処理定義
    /// </summary>
    internal sealed class SplitDictationCommand : CommandBase
    {
        private const string className = "SplitDictationCommand";
        private const bool NonVPN = false;

        /// <summary>
        /// Progress scale and position, written with Interlocked.Exchange and read with
        /// Interlocked.Read. The scale is 100, and the position runs 0 to 99 while splitting and is
        /// then set to 100.
        /// </summary>
        private long progresMax;
        private long progresCurrent;

        /// <summary>
        /// Folder and source names shown in the progress window; they are set once the folder
        /// checks pass.
        /// </summary>
        private string folderName = "";
        private string orgFileName = "";

        #region 公開メソッド

        /// <summary>
        /// Passes the command kind, the start time and a one-second span to the base class; the
        /// work itself is in ThreadFunc.
        /// </summary>
        internal SplitDictationCommand(DateTime started)
            : base(AsyncCommand.SplitDictation, started,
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

            // With scale 100 and position 100 after the split the rate is 100 percent; a zero
            // scale keeps it at 0.
            if (0 < max)
            {
                progressRate = (long)((double)value / (double)max * 100);
            }

            SetProgress((int)progressRate, folderName, orgFileName, 0);
        }

        /// <summary>
        /// スレッドによる分割処理
        /// </summary>
        /// <param name="param">SplitDictationParam</param>
        public sealed override void ThreadFunc(object param)
        {
            #region 初期化

            // Only a thread with no name gets one, because a thread's name can be set just once.
            if (Thread.CurrentThread.Name == null)
            {
                Thread.CurrentThread.Name = className;
            }

            Logging.Info(className, "ThreadFunc", Logging.Args(param));

            // A param of any other type becomes null and is caught by the check below.
            SplitDictationParam args = param as SplitDictationParam;

            bool isErrorCancel = false;
            bool isCanceled = false;

            ResultCode res = ResultCode.SUCCESS;
            List<ERROR_WORKITEM> listError = null;

            #endregion

            #region 引数異常

            // Missing parameters end the command with no completion result; only progress is
            // closed and AfterProcess runs.
            if (args == null ||
                args.Folder == null ||
                args.Dictation == null ||
                args.FileNames == null)
            {
                Logging.Warn(className, "ThreadFunc", ResultCode.INVALID_PARAMETER.ToString());
                EndProgress();
                AfterProcess(this);
                return;
            }
            #endregion

            #region 分割の準備

            // The do/while(false) block runs once and uses break as an early exit. Every break
            // lands after the block, still inside the lock, and the completion is then reported
            // unless an abort was seen.
            lock (FileOperation.Instance.Processor.PCFolderRootSync)
            {
                do
                {
                    Folder folder = FileOperation.Instance.Processor.GetFolderAutoJudge(args.Folder, args.Dictation.FilePath);

                    #region folder

                    // A missing folder or work item list ends the block before anything is
                    // written.
                    if (folder == null || folder.WorkItems == null)
                    {
                        Logging.Error(className, "ThreadFunc", "Get folder:" + Logging.Str(args.Folder.TargetPath));
                        break;
                    }

                    // An inaccessible or unresolvable folder ends the block with no error entry,
                    // so the completion is reported as SUCCESS.
                    if (!CheckFolderAccess(folder.TargetPath))
                    {
                        break;
                    }

                    string destFolderPath = folder.TargetPath;

                    if (!Folder.IsOnline(destFolderPath))
                    {
                        destFolderPath = FileOperation.Instance.Processor.GetOfflinePath(folder);
                    }

                    if (String.IsNullOrEmpty(destFolderPath))
                    {
                        break;
                    }

                    #endregion

                    #region prepare

                    // The extension comes from the target format and the source's encryption, and
                    // both outputs use it.
                    string ext = AudioUtilities.GetAudioFormatExtension(args.AudioFormat, args.Dictation.IsEncrypted);

                    folderName = args.Folder.TargetName.NameIs;
                    orgFileName = args.Dictation.FileName;

                    // The scale is fixed at 100 before any progress is shown, so the rate equals
                    // the stored position.
                    Interlocked.Exchange(ref progresMax, 100);
                    UpdateProgressNotify();

                    #endregion

                    #region dictation check

                    string password = null;
                    // The default password is tried first. The loop below repeats the dialog and
                    // DecryptTest until one succeeds, and a cancel leaves the block with no error
                    // entry.
                    FileOperation.Instance.Processor.GetDefaultDecryptPassword(args.Dictation, out password);

                    if (args.Dictation.IsEncrypted)
                    {
                        bool cancelChangeKeyDialog = false;

                        DssHeaderResult headerResult = DssCryptMulti.DecryptTest(args.Dictation.FilePath, password, false);

                        while (headerResult != DssHeaderResult.Success)
                        {
                            DecryptDialog pass = new DecryptDialog();
                            pass.FileName = orgFileName;

                            if (ProgressWindow.ShowForm(pass) == DialogResult.Cancel)
                            {
                                cancelChangeKeyDialog = true;
                                break;
                            }

                            password = pass.inputPassword;
                            headerResult = DssCryptMulti.DecryptTest(args.Dictation.FilePath, password, false);
                            if (headerResult != DssHeaderResult.Success)
                            {
                                ProgressWindow.ShowMessageBox(
                                    string.Format(Glossary.GetString(StringId.ER_MISSMATCH_DICT_PASSWORD), args.Dictation.FileName),
                                    Glossary.GetString(StringId.ER_SPLIT),
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Exclamation);
                            }
                        }

                        if (cancelChangeKeyDialog)
                        {
                            break;
                        }
                    }
                    #endregion

                    #region Suspend watch

                    // Paused before writing so the new files are not seen as outside changes; the
                    // finally block below resumes it.
                    folder.SuspendWatch();

                    #endregion

                    #region split
                    {
                        try
                        {
                        // Indexes 0 and 1 are read, so the list needs at least two names. oldItem
                        // holds the cached items the user agreed to replace. alreadyAssumedFiles
                        // passes each generated name to the generator when the next output is
                        // named.
                        string[] fileNames = args.FileNames.ToArray();
                        WorkItemProperties[] oldItem = new WorkItemProperties[2];
                        List<string> alreadyAssumedFiles = new List<string>();

                        for (int i = 0; i < 2; i++)
                        {
                            // Each output path is the folder path plus the requested base name
                            // with the new extension; for example, a requested name A.x with
                            // extension .y becomes A.y in the folder.
                            string destDictPath = Path2.Combine(destFolderPath, Path.GetFileNameWithoutExtension(fileNames[i]) + ext);
                            oldItem[i] = null;

                            if (File.Exists(destDictPath))
                            {
                                DialogResult result = ProgressWindow.ShowMessageBox(
                                    string.Format(Glossary.GetString(StringId.ER_REPLACE_DICTATION), Path.GetFileName(destDictPath)),
                                    Glossary.GetStringReplace(StringId.ER_SPLIT),
                                    MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Question);

                                // Yes keeps the path and fetches the cached item for removal after
                                // the split. No generates a sequential name and stores it back
                                // into fileNames, which later names the output and the log entry.
                                if (result == DialogResult.Yes)
                                {
                                    // Get dest item
                                    if (folder != null)
                                    {
                                        oldItem[i] = FileOperationProcessor.GetWorkItemPropertiesFromCache(folder, destDictPath);
                                    }
                                }
                                else
                                {
                                    FilenameGenerater.GetSequentialName(out destDictPath, destDictPath, alreadyAssumedFiles);
                                    alreadyAssumedFiles.Add(destDictPath);

                                    fileNames[i] = Path.GetFileName(destDictPath);
                                }
                            }
                        }

                        // Both outputs are described by folder and file name only, then wrapped as
                        // references for the controller.
                        WorkItemProperties[] destFormat = new WorkItemProperties[2] { new WorkItemProperties(), new WorkItemProperties() };
                        destFormat[0].FolderPath = destFolderPath;
                        destFormat[0].FileName = Path.GetFileNameWithoutExtension(fileNames[0]) + ext;
                        destFormat[1].FolderPath = destFolderPath;
                        destFormat[1].FileName = Path.GetFileNameWithoutExtension(fileNames[1]) + ext;

                        DictationReference[] destDict = new DictationReference[2] { new DictationReference(destFormat[0]), new DictationReference(destFormat[1]) };

                        SplitControler splitControler = new SplitControler();
                        // Any failure code from preparation skips the split and is listed below as
                        // an error.
                        res = splitControler.Preparation(destDict[0], destDict[1], args.Dictation, password,
                                                                            args.SplitPosition, args.AudioFormat);

                        if (res == ResultCode.SUCCESS)
                        {
                            ConverterStatus status = ConverterStatus.Unprocessing;
                            // The password goes to EncryptPassword only for an encrypted source;
                            // otherwise EncryptPassword is null.
                            splitControler.EncryptPassword = args.Dictation.IsEncrypted ? password : null;
                            splitControler.Start();

                            while (true)
                            {
                                splitControler.GetStatus(out status);
                                if (status == ConverterStatus.Interruption)
                                {
                                    break;
                                }
                                else if (status == ConverterStatus.Complete)
                                {
                                    // On completion, the references are replaced by the
                                    // controller's assumed outputs, which the success branch
                                    // saves.
                                    destDict = splitControler.assumedDestDictations;

                                    break;
                                }

                                // A cancel or abort stops the controller without changing status.
                                // The recheck after Dispose then leaves the block before the
                                // result is used.
                                isErrorCancel = IsAborted();
                                isCanceled = IsCanceled();
                                if (isErrorCancel || isCanceled)
                                {
                                    splitControler.Stop();
                                    break;
                                }

                                // update progress.
                                int progress = 0;
                                splitControler.GetProgress(out progress);

                                // progress normally adjust. 100% -- 99%
                                progress = progress * 99 / 100;

                                // Scaled to 0 to 99 as in conversion; for example, 50 gives 4950 /
                                // 100 = 49 in integer division.
                                Interlocked.Exchange(ref progresCurrent, progress);
                                UpdateProgressNotify();

                                Thread.Sleep(100);
                            }

                            if (status == DSS.PlayerLib.ConverterStatus.Interruption)
                            {
                                res = ResultCode.CANCELLED;
                            }
                        }

                        // Disposed whether or not preparation succeeded.
                        splitControler.Dispose();
                        splitControler = null;

                        // A cancel or abort here leaves the block without touching the folder
                        // model or listing an error.
                        isErrorCancel = IsAborted();
                        isCanceled = IsCanceled();
                        if (isErrorCancel || isCanceled)
                        {
                            // Resume watch
                            folder.ResumeWatch();
                            break;
                        }

                        #region 成功処理

                        if (res == ResultCode.SUCCESS)
                        {
                            FileOperation.Instance.Processor.OperationLog.ItemSplitted(
                                args.Dictation, fileNames[0], fileNames[1]);

                            // Under the folder's item lock, replaced items are removed first. Each
                            // output is then marked as network when applicable, saved to XML,
                            // given a new job number, given a copy of the source's voice folder
                            // item, and added to the model.
                            lock (folder.workItemSync)
                            {
                                folder.DeleteItem(oldItem[0], Folder.EventType.Innner);
                                folder.DeleteItem(oldItem[1], Folder.EventType.Innner);

                                foreach (DictationReference destReference in destDict)
                                {
                                    WorkItemProperties destItem = destReference;

                                    if (Folder.IsNetworkFolder(destItem.FolderPath))
                                    {
                                        destItem.Location = LocationStatus.Network;
                                    }

                                    DictationXML xml = new DictationXML(destReference.FilePath, destItem.ObjectKind);
                                    xml.SaveAllLocked(destItem);

                                    // Jobnumber set.
                                    FileOperationUtilities.SetNewJobNumber(destItem, true, true);

                                    FileOperation.Instance.Processor.CopyVoiceFolderItem(args.Dictation, destItem, true);

                                    folder.AddItem(destItem, Folder.EventType.Innner);
                                }
                            }
                        }
                        else
                        {
                            if (listError == null)
                            {
                                listError = new List<ERROR_WORKITEM>();
                            }

                            ERROR_WORKITEM err;
                            err.code = res;
                            // The error entry holds the source's properties as found in the folder
                            // cache.
                            err.item = FileOperationProcessor.GetWorkItemPropertiesFromCache(folder, args.Dictation.FilePath);
                            err.strFolderName = "";

                            listError.Add(err);
                        }
                        #endregion

                        Logging.FailedError(res, className, "ThreadFunc", res.ToString());

                        // progress to full.
                        Interlocked.Exchange(ref progresCurrent, 100);
                        // Progress is set to full after either outcome, before the watch resumes.
                        UpdateProgressNotify();

                        #region Resume watch

                        }
                        finally
                        {
                        folder.ResumeWatch();
                        }

                        #endregion

                        // Rechecked after the watch resumes; the block ends after this point in
                        // every case.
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
                } while (false);
            }
            #endregion

            #region ファイルのエラー時のキャンセル処理の後

            // After an abort nothing is notified. Otherwise every module is told to refresh,
            // progress ends, and the result is ERROR_CONTINUE with the list when the split failed,
            // or SUCCESS when it did not.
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

    }
    #endregion
}

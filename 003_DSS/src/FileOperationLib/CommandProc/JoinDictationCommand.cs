/*
 * Joins several dictation files from one folder into a single audio file on a worker thread and
 * shows percentage progress in a progress window. ThreadFunc checks the parameter and then,
 * holding the processor's folder-root lock, resolves the folder and picks its online or offline
 * path. It collects a decryption password for each encrypted source through dialogs, settles a
 * name clash with the output file, polls a JoinControler until the join ends, and registers the
 * result as a new work item. The progress fields are written with Interlocked and read back by
 * UpdateProgressNotify. Folder watching is suspended around the join, and after the parameter
 * check every path ends at the Finalize label.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using DSS;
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
using System.IO;
using Path2 = System.IO.Path;
using System.Windows.Forms;

namespace DSS.FileOperationLib.CommandProc
{
    /// <summary>
    /// 非同期コマンド処理用クラス
    /// </summary>
    internal sealed class JoinDictationCommand : CommandBase
    {
        #region function

        /// <summary>
        /// Used as the log source name and as the worker thread's name.
        /// </summary>
        private const string className = "JoinDictationCommand";

        //CVar対応無し
        private const bool NonVPN = false;

        /// <summary>
        /// Progress denominator, written with Interlocked.Exchange and read with Interlocked.Read
        /// so the UI-side read sees a whole 64-bit value. ThreadFunc sets it to 100, so
        /// progresCurrent holds a percentage directly.
        /// </summary>
        private long progresMax;
        /// <summary>
        /// Progress numerator, from 0 to 99 during the join and set to 100 once the result is
        /// registered.
        /// </summary>
        private long progresCurrent;
        private string folderName = "";
        /// <summary>
        /// Output file name shown in the progress window; it changes if the user picks a sequential
        /// name instead of overwriting.
        /// </summary>
        private string joinFileName = "";

        /// <summary>
        /// 非同期コマンド処理用オブジェクトコンストラクタ
        /// </summary>
        internal JoinDictationCommand(DateTime started)
            : base(AsyncCommand.JoinDictation, started, new TimeSpan(0, 0, 0, 1, 0))
        {

            Log.Logging.Debug(className, "Constructor", Log.Logging.Args(started));
        }

        public override sealed void UpdateProgressNotify()
        {
            long progress = 0;
            long max = Interlocked.Read(ref this.progresMax);
            long current = Interlocked.Read(ref this.progresCurrent);
            // Before ThreadFunc sets the maximum it is 0, and this guard keeps progress at 0
            // instead of dividing by zero.
            if (0 < max)
            {
                // Computed in double and truncated, e.g. current 49 of max 100 gives 49.
                progress = (long)((double)current / (double)max * 100.0);
            }
            SetProgress((int)progress, this.folderName, this.joinFileName, 0);
        }

        /// <summary>
        /// 非同期コマンド処理スレッド関数
        /// </summary>
        public override sealed void ThreadFunc(object param)
        {
            // The name is set only when the thread has none, because a thread's Name can be
            // assigned only once.
            if (System.Threading.Thread.CurrentThread.Name == null)
            {
                System.Threading.Thread.CurrentThread.Name = className;
            }

            Log.Logging.Info(className, "ThreadFunc", Log.Logging.Args(param));

            // A parameter of any other type becomes null here and is rejected by the check below.
            JoinDictationParam parameter = param as JoinDictationParam;
            bool IsCanceled = false;
            bool isAborted = false;
            ResultCode result = ResultCode.SUCCESS;
            List<ERROR_WORKITEM> hErrorList = null;

            // On invalid input the progress window is closed and AfterProcess runs, but no
            // completion is sent through NotifyAsyncCommandCompleted.
            if ((parameter == null) || (parameter.Folder == null) || (parameter.DictationList == null) || (parameter.FileName == null))
            {
                Log.Logging.Warn(className, "ThreadFunc",(ResultCode.PARAMERTER_ERROR).ToString());
                EndProgress();
                this.AfterProcess(this);
                return;
            }

            // The whole join, including password dialogs and the polling loop, runs while this
            // lock is held.
            lock (FileOperation.Instance.Processor.PCFolderRootSync)
            {
                // The folder is resolved from the requested folder together with the path of the
                // first dictation in the list.
                Folder folder = FileOperation.Instance.Processor.GetFolderAutoJudge(parameter.Folder, parameter.DictationList[0].FilePath);
                if ((folder == null) || (folder.WorkItems == null))
                {
                    // Nothing is added to the error list here, so Finalize reports SUCCESS for
                    // this path.
                    Log.Logging.Error(className, "ThreadFunc", "Get source folder:" + Log.Logging.Str(parameter.Folder.TargetPath));
                }
                else
                {
                    // When the access check fails nothing is done and control goes on to Finalize.
                    if (!this.CheckFolderAccess(folder.TargetPath))
                    {
                    }
                    else
                    {

                        //オフライン対応変更
                        string sourceFolderPath = folder.TargetPath;
                        if (Folder.IsOnline(sourceFolderPath) == false)
                        {
                            // An offline folder is worked on through its offline path, which the
                            // join reads and writes.
                            sourceFolderPath = FileOperation.Instance.Processor.GetOfflinePath(folder);
                        }

                        //オンライン・オフラインいずれのパスも取得できない場合は、処理を中断する
                        if (string.IsNullOrEmpty(sourceFolderPath) == true)
                        {
                            goto Finalize;
                        }


                        // The output extension depends on the requested audio format and on
                        // whether the first dictation is encrypted.
                        string sourceExt = AudioUtilities.GetAudioFormatExtension(parameter.AudioFormat, parameter.DictationList[0].IsEncrypted);

                        folderName = parameter.Folder.TargetName.NameIs;
                        joinFileName = parameter.FileName;

                        // Setting the maximum to 100 makes later progresCurrent values
                        // percentages.
                        Interlocked.Exchange(ref progresMax, 100);
                        UpdateProgressNotify();

                        //ファイルを解析してパスワードの確認
                        string tempPassword = null;
                        // Parallel to DictationList: an entry stays null for an unencrypted file
                        // and holds the accepted password for an encrypted one.
                        string[] passwordList = new string[parameter.DictationList.Count];
                        for (int i = 0; i < parameter.DictationList.Count; i++)
                        {
                            passwordList[i] = null;
                            if (parameter.DictationList[i].IsEncrypted)
                            {
                                //暗号化の場合は、password取得用ダイアログ
                                string password = null; 
                                FileOperation.Instance.Processor.GetDefaultDecryptPassword(parameter.DictationList[i], out password);
                                // With no default password, the last password accepted for an
                                // earlier file is tried, so files sharing one password prompt only
                                // once.
                                if (String.IsNullOrEmpty(password)) { password = tempPassword; }
                                DssHeaderResult ret = DssCryptMulti.DecryptTest(parameter.DictationList[i].FilePath, password, NonVPN);
                                // Repeats until DecryptTest accepts the password or the user
                                // cancels the dialog.
                                while (ret != DssHeaderResult.OK)
                                {
                                    DecryptDialog form = new DecryptDialog();
                                    // The dialog shows the output file name, while the error
                                    // message below names the source file that failed.
                                    form.FileName = joinFileName;
                                    if (ProgressWindow.ShowForm(form) == DialogResult.Cancel)
                                    {
                                        IsCanceled = true;
                                        break;
                                    }
                                    else
                                    {
                                        password = form.inputPassword;
                                        ret = DssCryptMulti.DecryptTest(parameter.DictationList[i].FilePath, password, NonVPN);
                                        if ((ret != DssHeaderResult.OK))
                                        {
                                            ProgressWindow.ShowMessageBox(string.Format(Glossary.GetString(2944), parameter.DictationList[i].FileName), Glossary.GetString(1306), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                        }
                                    }
                                }
                                // Cancelling at any file stops the password checks and abandons
                                // the whole join.
                                if (IsCanceled)
                                {
                                    //パスワード入力キャンセル
                                    break;
                                }
                                else
                                {
                                    //正常
                                    passwordList[i] = password;
                                    tempPassword = password;
                                }
                            }
                        }
                        if (IsCanceled == true)
                        {
                            goto Finalize;
                        }

                        // Watching is paused so the folder's watcher does not handle the files
                        // written during the join; the finally block resumes it.
                        folder.SuspendWatch();
                        try
                        {

                        WorkItemProperties oldItem = null;
                        // The output keeps the base name of the requested file but takes the
                        // format's extension, e.g. a FileName of memo.x becomes memo plus
                        // sourceExt.
                        string destFilePath = Path2.Combine(sourceFolderPath, Path2.GetFileNameWithoutExtension(parameter.FileName) + sourceExt);
                        if (File.Exists(destFilePath) == true)
                        {
                            DialogResult res = ProgressWindow.ShowMessageBox(string.Format(Glossary.GetString(1333), Path2.GetFileName(destFilePath)), Glossary.GetString(1306), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            // Yes means overwrite: the cached item for the existing file is kept
                            // in oldItem and removed from the folder before the new item is added.
                            if (res == DialogResult.Yes)
                            {
                                if (folder != null)
                                {
                                    oldItem = FileOperationProcessor.GetWorkItemPropertiesFromCache(folder, destFilePath);
                                }
                            }
                            else
                            {
                                // No means a sequential variant of the name is used; the displayed
                                // name changes only when one is produced.
                                FilenameGenerater.GetSequentialName(out destFilePath, destFilePath);
                                if (!string.IsNullOrEmpty(destFilePath))
                                {
                                    joinFileName = Path2.GetFileName(destFilePath);
                                    UpdateProgressNotify();
                                }
                            }
                        }

                        WorkItemProperties destProps = new WorkItemProperties();
                        destProps.FolderPath = sourceFolderPath;
                        destProps.FileName = Path2.GetFileNameWithoutExtension(destFilePath) + sourceExt;

                        DictationReference destDictation = new DictationReference(destProps);
                        JoinControler converter = new JoinControler();
                        // Sources and passwordList are passed in the same order; a failure here
                        // skips the polling loop and goes straight to the error list.
                        result = converter.Preparation(destDictation, parameter.DictationList.ToArray(), passwordList, parameter.AudioFormat);
                        
                        if (result == ResultCode.SUCCESS)
                        {
                            ConverterStatus oStatus = ConverterStatus.Unprocessing;
                            // The output is encrypted with the first file's password, which is
                            // null when the first file is not encrypted.
                            converter.EncryptPassword = passwordList[0];
                            converter.Start();
                            // Polls every 100 ms and leaves on Interruption, on Complete, or on
                            // abort or cancel after stopping the converter.
                            while (true)
                            {
                                converter.GetStatus(out oStatus);
                                if (oStatus == ConverterStatus.Interruption)
                                {
                                    break;
                                }
                                else if (oStatus == ConverterStatus.Complete)
                                {
                                    //成果物の パスを取り出しておく
                                    destDictation = converter.assumedDestDictations[0];
                                    break;
                                }

                                isAborted = IsAborted(); //キャンセル判定
                                IsCanceled = this.IsCanceled();  //中止判定(タイムアウト経過判定）
                                if (isAborted || IsCanceled)
                                {
                                    converter.Stop();
                                    break;
                                }

                                int progress = 0;
                                converter.GetProgress(out progress);
                                // Scaled to 99 so the bar shows 100 only after registration, e.g.
                                // 50 becomes 49 and 100 becomes 99.
                                progress = (progress * 99) / 100;
                                Interlocked.Exchange(ref progresCurrent, progress);
                                UpdateProgressNotify();
                                Thread.Sleep(100);
                            }

                            if (oStatus == ConverterStatus.Interruption)
                            {
                                // An interruption is recorded as THREAD_INTERRUPT and ends up in
                                // the error list below.
                                result = ResultCode.THREAD_INTERRUPT;
                            }

                        }

                        converter.Dispose();
                        converter = null;

                        isAborted = IsAborted(); //キャンセル判定
                        IsCanceled = this.IsCanceled();  //中止判定(タイムアウト経過判定）
                        // After an abort or cancel nothing is registered and no error item is
                        // added; the goto leaves the try, so the finally block runs as well.
                        if (isAborted || IsCanceled)
                        {
                            folder.ResumeWatch();
                            goto Finalize;
                        }

                        if (result == ResultCode.SUCCESS)
                        {
                            //ログ出力
                            foreach (DictationReference d in parameter.DictationList)
                            {
                                // One join entry is written to the operation log for each source
                                // file.
                                FileOperation.Instance.Processor.OperationLog.ItemJoined(d, parameter.FileName);
                            }

                            // The folder's item list is changed only under its work-item lock.
                            lock (folder.workItemSync)
                            {
                                //オブジェクトの追加
                                WorkItemProperties destItem = destDictation;

                                //ネットワーク上に置かれた音声データ関連ファイルを作成した場合は、オフライン予約状態にする
                                if (Folder.IsNetworkFolder(destItem.FolderPath) == true)
                                {
                                    // An item created on a network folder is marked for offline
                                    // reservation.
                                    destItem.Location = LocationStatus.ReservationOffline;
                                }

                                // The steps run in this order: save the XML, assign a job number,
                                // copy the voice-folder item from the first source, remove any
                                // overwritten item, then add the new one.
                                DictationXML xml = new DictationXML(destDictation.FilePath, destItem.ObjectKind);
                                xml.SaveAllLocked(destItem);
                                FileOperationUtilities.SetNewJobNumber(destItem, true, true);
                                FileOperation.Instance.Processor.CopyVoiceFolderItem(parameter.DictationList[0], destItem, true);
                                folder.DeleteItem(oldItem, Folder.EventType.Innner);
                                folder.AddItem(destItem, Folder.EventType.Innner);

                            }

                        }
                        
                        // The error item carries the first source file's cached properties and an
                        // empty folder name.
                        if (result != ResultCode.SUCCESS)
                        {
                            if (hErrorList == null)
                            {
                                hErrorList = new List<ERROR_WORKITEM>();
                            }
                            ERROR_WORKITEM hErrorItem;

                            hErrorItem.code = result;
                            hErrorItem.item = FileOperationProcessor.GetWorkItemPropertiesFromCache(folder, parameter.DictationList[0].FilePath);
                            hErrorItem.strFolderName = "";
                            hErrorList.Add(hErrorItem);

                        }
                        Logging.FailedError(result, className, "ThreadFunc", (result).ToString());
                        // Reaching 100 marks the end of the job whether it succeeded or failed.
                        Interlocked.Exchange(ref progresCurrent, 100);
                        UpdateProgressNotify();
                        

                        }
                        finally
                        {
                        folder.ResumeWatch();
                        }

                        // The isAborted value set here decides at Finalize whether completion is
                        // notified.
                        isAborted = IsAborted(); //キャンセル判定
                        if (isAborted)
                        {
                            goto Finalize;
                        }

                        IsCanceled = this.IsCanceled();  //中止判定(タイムアウト経過判定）
                        if (IsCanceled)
                        {
                            goto Finalize;
                        }
                    }
                }
            }

        Finalize:

            if (!isAborted)
            {
                // Unless aborted, listeners are refreshed, the progress window is closed, and the
                // command reports JOIN_FAILED if any error item was recorded, otherwise SUCCESS; a
                // cancel also reports SUCCESS.
                FileOperation.Instance.Processor.NotifyAllWorkItems();
                EndProgress();
                if (hErrorList != null && 0 < hErrorList.Count)
                {
                    FileOperation.Instance.Processor.NotifyAsyncCommandCompleted(this.CommandType, ResultCode.JOIN_FAILED, hErrorList);
                }
                else
                {
                    FileOperation.Instance.Processor.NotifyAsyncCommandCompleted(this.CommandType, ResultCode.SUCCESS, hErrorList);
                }
            }
            // Runs on every path that reaches Finalize, aborted or not.
            this.AfterProcess(this);
        }

        //----- END OF METHOD -----

        #endregion function

    }
}

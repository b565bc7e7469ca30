/*
 * Runs one asynchronous file command on a worker thread and, after a configurable delay, shows a
 * progress window for it. Start creates the abort and cancel events, the ShowProgress window, a
 * polling thread that makes the window visible once the delay has passed, and the worker thread
 * that runs the subclass's ThreadFunc. The worker reports progress through SetProgress, which
 * first raises the event for the command type and then updates the window; a cancel request from
 * either one sets the cancel event. SafeAbort sets the abort event and can wait for both threads,
 * and AfterProcess removes the command from the processor's working list and disposes the window.
 * Shared helpers validate work items, edit job data, convert and rename files and change status,
 * each returning a ResultCode and asking the user through dialogs owned by the progress window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using DSS.DictationLib;
using DSS.FileOperationLib.Log;
using DSS.FolderLib;
using DSS.GUIResourceLib;

namespace DSS.FileOperationLib.CommandProc
{
    /// <summary>
    /// Subclasses supply ThreadFunc and UpdateProgressNotify; an instance runs one command at a
    /// time, because Start refuses to begin while myCommandThread is still set.
    /// </summary>
    internal abstract class CommandBase
    {
        /// <summary>
        /// Passed as the source name in every Logging call of this class.
        /// </summary>
        protected const string className = "CommandBase";
        private const bool NonVPN = false;
        //検証中に対象アイテムが無くなった(削除された)
        protected const ResultCode DELETE_ITEM = ResultCode.WorkItemNotFound;
        //処理中断フラグ
        protected ManualResetEvent[] waitHandles;
        //処理スレッド
        protected Thread myCommandThread;
        //プログレスコールバックスレッド
        protected Thread myProgressWaitThread;
        //コマンド種別
        private readonly AsyncCommand myCommandType;
        //処理開始時間
        private readonly DateTime startedTime;
        //ProgressDisplayTimeの時間が経過してからプログレスウインドウを表示する
        internal readonly TimeSpan progressWait = new TimeSpan();
        //ウェイト表示
        protected ShowProgress showProgress;
        //スレッドAbort同期
        protected object waitSync = new object();
        //終了フラグ
        internal bool endProgress;

        //
        //パブリック関数
        //

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="myCommandType"></param>
        /// <param name="startedTime"></param>
        /// <param name="progressWait"></param>
        internal CommandBase(AsyncCommand myCommandType, DateTime startedTime, TimeSpan progressWait)
            : this(myCommandType)
        {
            this.myCommandType = myCommandType;
            // Only this constructor sets startedTime and progressWait, so an instance built with
            // the single-argument constructor keeps a zero delay and never uses delayed progress
            // display.
            this.startedTime = startedTime;
            this.progressWait = progressWait;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="myCommandType"></param>
        internal CommandBase(AsyncCommand myCommandType)
        {
            this.myCommandType = myCommandType;
        }

        /// <summary>
        /// Runs on the worker thread created in Start and receives the object passed to Start as
        /// its parameter.
        /// </summary>
        public abstract void ThreadFunc(object param);

        public abstract void UpdateProgressNotify();

        /// <summary>
        /// Null before Start and after AfterProcess, so the dialog helpers below are meant to be
        /// called while the command is running.
        /// </summary>
        protected ShowProgress ProgressWindow
        {
            get { return showProgress; }
        }

        /// <summary>
        /// プロパティ：コマンド種別
        /// </summary>
        internal AsyncCommand CommandType
        {
            get { return myCommandType; }
        }

        /// <summary>
        /// プロパティ：処理開始時間
        /// </summary>
        internal DateTime StartedTime
        {
            get { return startedTime; }
        }

        /// <summary>
        /// プロパティ：プログレスウインドウを遅延して表示時間
        /// </summary>
        internal TimeSpan ProgressWait
        {
            get { return progressWait; }
        }

        /// <summary>
        /// プログレスウインドウの遅延表示機能の有無
        /// </summary>
        /// <returns>true：有り、false：無し</returns>
        internal bool IsProgressDisplayCommand()
        {
            // A zero delay turns delayed display off; any non-zero delay, even a very short one,
            // turns it on.
            if (ProgressWait.CompareTo(new TimeSpan(0)) == 0)
                return false;
            return true;
        }

        /// <summary>
        /// プログレスウインドウの終了要求があったか
        /// </summary>
        /// <returns>true:終了する、false:終了しない</returns>
        internal virtual bool IsEndProgress()
        {
            return endProgress;
        }
        /// <summary>
        /// プログレスウインドウの表示タイミングかどうか
        /// </summary>
        /// <returns>true:表示、false:非表示</returns>
        internal virtual bool IsProgressWaitTimeout()
        {
            if (IsProgressDisplayCommand() == false)
                return false;
            // The check is strictly greater: with a 2 s delay it returns false at exactly 2 s
            // elapsed and true at 2.5 s, measured from StartedTime.
            if (ProgressWait < DateTime.Now - StartedTime)
                return true;
            else
                return false;
        }


        /// <summary>
        /// プログレスウインドウ表示スレッド
        /// </summary>
        public void ProgressWaitThread()
        {
            // Polls every 100 ms until the command is aborted, cancelled or ended, or until the
            // display delay has passed.
            while (true)
            {
                //処理中断フラグが通知ある場合または終了要求された場合はスレッドを抜ける
                if (IsAborted() == true || IsCanceled() == true || IsEndProgress() == true)
                    break;
                //プログレスウインドウ表示タイミングの場合はプログレスウインドウを表示しスレッドを抜ける
                if (IsProgressWaitTimeout() == true)
                {
                    //プログレスウインドウが表示される前にコマンド終了で呼び出し元でShowProgress.Dispose()で
                    //ShowProgressをNULLにされる箇所があるためNULLチェックを行う
                    if (showProgress != null)
                        showProgress.Visible = true;
                    // The window is shown at most once per run of this thread; EndProgress or
                    // AfterProcess hides it later.
                    break;
                }
                Thread.Sleep(100);
            }
            // Clearing the field lets RestartProgress see that no poll thread is running and start
            // a new one.
            myProgressWaitThread = null;
        }


        /// <summary>
        /// 処理開始
        /// </summary>
        /// <param name="parem">パラメータ</param>
        /// <returns>開始結果 trueの場合：処理開始 falseの場合：開始失敗</returns>
        public bool Start(object parem, bool isBackground)
        {
            //処理スレッド実行中の場合は失敗を通知
            if (myCommandThread != null)
            {
                // A second Start while a worker exists returns false and changes nothing, not even
                // the wait handles.
                return false;
            }
            Logging.Debug(className, "Start", Logging.Args(parem, isBackground));
            //待ちハンドルを生成
            waitHandles = new ManualResetEvent[(int)WaitHandleKind.WaitHandleNum];
            for (int i = 0; i < (int)CommandBase.WaitHandleKind.WaitHandleNum; i++)
                waitHandles[i] = new ManualResetEvent(false);
            //処理スレッドを生成
            myCommandThread = new Thread(ThreadFunc);
            // Only the worker thread takes the caller's background setting; the progress poll
            // thread keeps the default.
            myCommandThread.IsBackground = isBackground;
            myProgressWaitThread = new Thread(ProgressWaitThread);
            myProgressWaitThread.Name = "CommandBase - ProgressWaitThread";
            try
            {
                // The window is created before either thread starts, so the poll thread and the
                // worker find it already set.
                showProgress = new ShowProgress(CommandType);
                //プログレスウインドウ表示スレッドを開始
                myProgressWaitThread.Start();
                //処理スレッドを開始
                myCommandThread.Start(parem);
            }
            catch (Exception ex)
            {
                // If the window or a thread cannot be created, the error is logged and Terminate
                // drops the thread references so that a later Start is not refused.
                Logging.Error(className, "Start", string.Empty, ex);
                Terminate();
                return false;
            }
            return true;
        }


        /// <summary>
        /// 処理終了
        /// </summary>
        internal void Terminate()
        {
            Logging.Debug(className, "Terminate", Logging.Args());
            // Terminate does not stop the threads; it only drops the references and empties the
            // handle slots, after which IsAborted and IsCanceled catch the failed lookup and
            // report false.
            myCommandThread = null;
            myProgressWaitThread = null;
            for (int i = 0; i < waitHandles.Length; i++)
                waitHandles[i] = null;
        }


        /// <summary>
        /// 処理終了（処理スレッド及びプログレスウインドウ表示スレッド）
        /// </summary>
        /// <param name="join"></param>
        /// <returns>trueの場合：処理完了、falseの場合：処理失敗</returns>
        internal bool SafeAbort(bool join)
        {
            Logging.Debug(className, "SafeAbort", Logging.Args(join));
            // The lock matches the one in IsAborted and IsCanceled, so setting a handle and
            // testing it do not overlap; unlike Cancele, no exception is caught here.
            lock (this.waitSync)
            {
                //処理中断の通知
                waitHandles[(int)WaitHandleKind.Abort].Set();
            }
            if (join == true)
            {
                //プログレスウインドウ表示スレッドが終了するまで待機
                Thread progressThread = myProgressWaitThread;
                if (progressThread != null)
                {
                    Logging.Warn(className, "SafeAbort", string.Format("myProgressWaitThread(Name:{0}) を終了待機します", progressThread.Name));
                    // The poll thread sees the abort event on its next 100 ms poll and exits, so
                    // this wait is short.
                    progressThread.Join();
                    Logging.Warn(className, "SafeAbort", "myProgressWaitThread が終了しました");
                }

                //処理スレッドが終了するまで待機
                Thread commandThread = myCommandThread;
                if (commandThread != null)
                {
                    Logging.Warn(className, "SafeAbort", string.Format("myCommandThread(Name:{0}) を終了待機します", commandThread.Name));
                    // Join has no timeout and blocks until ThreadFunc returns.
                    commandThread.Join();
                    Logging.Warn(className, "SafeAbort", "myCommandThread が終了しました");
                }
            }
            // Returns true in every case, whether or not it waited.
            return true;
        }

        /// <summary>
        /// キャンセル通知
        /// </summary>
        internal void Cancele()
        {
            Logging.Debug(className, "Cancele", Logging.Args());
            // Any exception is swallowed, for example when Terminate has already emptied the
            // handle slots.
            lock (this.waitSync)
            {
                try
                {
                    waitHandles[(int)WaitHandleKind.Cancel].Set();
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// 中断状態か
        /// </summary>
        /// <returns>true:中断状態、false:中断ではない</returns>
        internal bool IsAborted()
        {
            bool isSet = false;
            lock (this.waitSync)
            {
                try
                {
                    //中断状態取得
                    isSet = waitHandles[(int)CommandBase.WaitHandleKind.Abort].WaitOne(0, false);
                }
                catch (Exception)
                {
                }
            }
            return isSet;
        }
        /// <summary>
        /// キャンセル状態か
        /// </summary>
        /// <returns>ture:キャンセル状態、false:キャンセルではない</returns>
        internal bool IsCanceled()
        {
            bool isSet = false;
            lock (this.waitSync)
            {
                try
                {
                    //キャンセル状態取得
                    isSet = waitHandles[(int)CommandBase.WaitHandleKind.Cancel].WaitOne(0, false);
                }
                catch (Exception)
                {
                }
            }
            return isSet;
        }


        /// <summary>
        /// フォルダアクセスチェック
        /// </summary>
        /// <param name="folderPath"></param>
        /// <returns></returns>
        protected bool CheckFolderAccess(string folderPath)
        {
            // A null or empty path returns false without querying the folder checker.
            if (folderPath == null || folderPath == string.Empty)
                return false;
            bool ret = false;
            // A folder counts as accessible when it is online, or else when the processor has a
            // non-empty offline path for it.
            if (UtilityLib.FolderAccessChecker.GetInstance().IsOnline(folderPath, true))
                ret = true;
            else
            {
                FolderLib.Folder f = FileOperation.Instance.Processor.GetFolder(folderPath);
                if (!string.IsNullOrEmpty(FileOperation.Instance.Processor.GetOfflinePath(f)))
                    ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Returns the first failing ResultCode, UserCancel if the user answers No to either
        /// confirmation, or Success; newTargetWorkItem may carry new process and status values for
        /// the caller.
        /// </summary>
        protected ResultCode IsValidateExecuteWorkItemProperties(WorkItemProperties targetWorkItem, out WorkItemProperties newTargetWorkItem, FolderReference targetFolder, MainCommand command, ModuleType myModuleType)
        {
            WorkItemProperties cachedTargetWorkItem = targetWorkItem;
            newTargetWorkItem = targetWorkItem;

            // Validation and the dialog text use this refreshed item, while any status change
            // below goes to newTargetWorkItem, which starts as the caller's item.
            FileOperation.Instance.Processor.GetLatestWorkitem(ref cachedTargetWorkItem, false);

            // The instruction-comment check runs only when the basic check passes, so the first
            // failure is the one returned.
            ResultCode resultCode = ValidateExecuteCommand.ValidateCommnad(cachedTargetWorkItem, targetFolder, command, myModuleType);
            //基本の実行可否チェック
            if (resultCode == ResultCode.Success)
                resultCode = FileOperation.Instance.Processor.ValidateCommandFromInstructionComment(cachedTargetWorkItem, targetFolder, command);
            if (resultCode != ResultCode.Success)
            {
                return resultCode;
            }

            //ユーザー選択が必要な実行可否チェック
            if (ValidateExecuteCommand.IsShowDialogOfUnacceptableStatus(cachedTargetWorkItem, targetFolder, command, myModuleType))
            {
                // The message combines a glossary format filled with the file name and current
                // status, a newline and a second glossary line.
                string confirm = Glossary.GetString(3057);
                string msg = string.Format(confirm, cachedTargetWorkItem.FileName, cachedTargetWorkItem.DictationStatus);
                StringBuilder strMsg = new StringBuilder();
                strMsg.Append(msg);
                strMsg.Append("\n");
                strMsg.Append(Glossary.GetString(3058));
                // The dialog is shown through the progress window, so showProgress must exist,
                // which it does only between Start and AfterProcess.
                DialogResult showResult = showProgress.ShowMessageBox(
                    strMsg.ToString(),
                    Glossary.GetString(2784),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Exclamation);
                if (showResult == DialogResult.No)
                {
                    // Only No cancels; any other answer goes on with the process and status
                    // changes below.
                    return ResultCode.UserCancel;
                }

                // After the user accepts, each listed command sets a fixed process and status, for
                // example EditStart gives Edit and Processing; commands not listed leave the item
                // as it is.
                switch (command)
                {
                    case MainCommand.PlaybackVolume:
                    case MainCommand.PlaybackMarker:
                    case MainCommand.PlaybackAddMarker:
                    case MainCommand.PlaybackClearMarker:
                    case MainCommand.PlaybackInstruction:
                    case MainCommand.PlaybackInfoGet:
                    case MainCommand.PlaybackAddUndifinedToSet:
                    case MainCommand.PlaybackCommandPanel:
                    case MainCommand.PlaybackStartFastForward:
                    case MainCommand.PlaybackStopFastForward:
                    case MainCommand.PlaybackStartRewind:
                    case MainCommand.PlaybackStopRewind:
                    case MainCommand.AddPlaybackFileToMarkerSetFolder:
                        newTargetWorkItem.DictationProcess = DictationProcess.Undefined;
                        newTargetWorkItem.DictationStatus = DictationStatus.New;
                        break;
                    case MainCommand.EditStart:
                        newTargetWorkItem.DictationProcess = DictationProcess.Edit;
                        newTargetWorkItem.DictationStatus = DictationStatus.Processing;
                        break;
                    case MainCommand.PlaybackSetCheckedOut:
                        newTargetWorkItem.DictationProcess = DictationProcess.Recognition;
                        newTargetWorkItem.DictationStatus = DictationStatus.Processing;
                        break;
                    case MainCommand.RecognitionSetToRedictation:
                        newTargetWorkItem.DictationProcess = DictationProcess.Transcription;
                        newTargetWorkItem.DictationStatus = DictationStatus.New;
                        break;
                    case MainCommand.TranscriptionSetCheckedOut:
                        newTargetWorkItem.DictationProcess = DictationProcess.Check;
                        newTargetWorkItem.DictationStatus = DictationStatus.CheckedOut;
                        break;
                }
            }

            //ユーザー選択が必要な実行可否チェック
            if (ValidateExecuteCommand.IsShowDialogOfOthersTranscription(cachedTargetWorkItem, targetFolder, command, myModuleType))
            {
                string confirm = Glossary.GetString(3056);
                // This message is filled with the file name and the TypistID of the refreshed
                // item.
                string msg = string.Format(confirm, cachedTargetWorkItem.FileName, cachedTargetWorkItem.TypistID);
                DialogResult showResult = showProgress.ShowMessageBox(
                    msg,
                    Glossary.GetString(2784),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Exclamation);
                if (showResult == DialogResult.No)
                {
                    return ResultCode.UserCancel; ;
                }
            }

            // Reached only when every check passed and the user accepted each dialog that was
            // shown.
            return ResultCode.Success;
        }

        /// <summary>
        /// Shows the job data editor modally, copies the edited values into workItem on OK, and
        /// when save is true writes the item's values to its dictation XML.
        /// </summary>
        protected ResultCode JobDataEdit(WorkItemProperties workItem, CommonGUILib.EditJobDataCommonDialog.StyleType styleType,
          string deviceDrive, string password, bool save)
        {
            // A null item returns InitializeError before any dialog is shown.
            if (workItem == null)
            {
                return ResultCode.InitializeError;
            }

            ResultCode resultCode = ResultCode.GeneralError;

            try
            {
                Logging.Info(className, "JobDataEdit", "ShowEditJob");

                ShowEditJob editor = new ShowEditJob();
                editor.Dictation = new DictationReference(workItem);
                editor.Password = password;
                editor.StyleType = styleType;
                editor.DeviceDrive = deviceDrive;
                // ShowDialog is passed as a method so that the progress window runs it, and the
                // edits are applied only when it returns OK.
                if (ProgressWindow.ShowForm(editor.ShowDialog) == DialogResult.OK)
                {
                    // The changes to workItem are made under the processor's PC folder root lock.
                    lock (FileOperation.Instance.Processor.PCFolderRootSync)
                    {
                        Logging.Info(className, "ImportDictation", "ShowEditJob : DialogResult OK");

                        workItem.AuthorID = editor.AuthorID;
                        // CompareTo returns 0 for equal IDs, so the flag is true only when the
                        // editor changed the work type.
                        bool isWorkTypeIDChanged = workItem.WorkTypeID.CompareTo(editor.WorkTypeID) != 0 ? true : false;
                        if (isWorkTypeIDChanged)
                        {
                            workItem.WorkTypeID = editor.WorkTypeID;
                        }
                        // The slot-by-slot update below runs only when the option item data
                        // differ.
                        bool isCurOptionItemChanged = FileOperationUtilities.IsOptionItemChanged(workItem.OptionItemData, editor.OptionItemData);
                        if (isCurOptionItemChanged)
                        {
                            try
                            {
                                // Both sides are copied into 16-slot arrays so they can be
                                // compared index by index.
                                DSS.DssFormat.DssOptionItem[] workItemOptionItemArray = new DSS.DssFormat.DssOptionItem[16];
                                DSS.DssFormat.DssOptionItem[] editorOptionItemArray = new DSS.DssFormat.DssOptionItem[16];

                                if (workItem.OptionItemData != null)
                                {
                                    workItem.OptionItemData.CopyTo(workItemOptionItemArray, 0);
                                }
                                if (editor.OptionItemData != null)
                                {
                                    editor.OptionItemData.CopyTo(editorOptionItemArray, 0);
                                }

                                for (int i = 0; i < workItemOptionItemArray.Length; i++)
                                {
                                    // With an unchanged work type, a slot whose ID changed is
                                    // recorded as the last input through UpdateLastInputOptionItem
                                    // with the editor's name and ID.
                                    if (!string.IsNullOrEmpty(workItemOptionItemArray[i].Id) || !string.IsNullOrEmpty(editorOptionItemArray[i].Id))
                                    {
                                        if ((workItemOptionItemArray[i].Id != editorOptionItemArray[i].Id) && !isWorkTypeIDChanged)
                                        {
                                            FileOperation.Instance.Processor.UpdateLastInputOptionItem(editor.WorkTypeID, editorOptionItemArray[i].Name, editorOptionItemArray[i].Id, false, true);
                                        }
                                    }

                                    // With a changed work type, every one of the 16 slots is
                                    // recorded, with the first flag set to true.
                                    if (isWorkTypeIDChanged)
                                    {
                                        FileOperation.Instance.Processor.UpdateLastInputOptionItem(editor.WorkTypeID, editorOptionItemArray[i].Name, editorOptionItemArray[i].Id, true, true);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Errors from this update are logged and do not stop the edit; the
                                // new option data are still assigned below.
                                Logging.Error(className, "JobDataEdit", string.Empty, ex);
                            }

                            workItem.OptionItemData = editor.OptionItemData;
                        }

                        workItem.Notes = editor.Notes;
                    }
                }

                lock (FileOperation.Instance.Processor.PCFolderRootSync)
                {
                    // The save runs whether or not the dialog returned OK, writing the item's
                    // current values.
                    if (save)
                    {
                        DictationXMLLib.DictationXML dictationXML = new DictationXMLLib.DictationXML(workItem.FilePath, workItem.ObjectKind);
                        // The XML file is locked before loading and unlocked after saving; it is
                        // still unlocked if an exception is thrown in between.
                        dictationXML.Lock();
                        try
                        {
                        // The fields are written only when the manage file loads; otherwise
                        // nothing is saved and the result is still Success.
                        if (dictationXML.LoadFromManageFile())
                        {
                            dictationXML.AuthorID = workItem.AuthorID;
                            dictationXML.WorkTypeID = workItem.WorkTypeID;
                            dictationXML.OptionItemData = workItem.OptionItemData;
                            dictationXML.Notes = workItem.Notes;
                            // The XML is validated, with the method name passed as the label,
                            // before Save writes it for the item.
                            dictationXML.ValidateDictationXML("JobDataEdit");
                            dictationXML.Save(workItem);
                        }
                        }
                        finally
                        {
                        dictationXML.Unlock();
                        }
                    }
                }

                // Success also covers a cancelled dialog and a skipped save; only an exception
                // leaves GeneralError.
                resultCode = ResultCode.Success;
            }
            catch (Exception ex)
            {
                Logging.Error(className, "JobDataEdit", string.Empty, ex);
            }

            return resultCode;
        }
        /// <summary>
        /// Applies origItem's dictation information to workItem's dictation XML through
        /// UpdateDictationInfo while the XML is locked.
        /// </summary>
        protected ResultCode CopyJobData(WorkItemProperties workItem, WorkItemProperties origItem,
          CommonGUILib.EditJobDataCommonDialog.StyleType styleType, string deviceDrive)
        {
            if (workItem == null)
            {
                return ResultCode.InitializeError;
            }

            // Stays GeneralError when an exception occurs before UpdateDictationInfo returns.
            ResultCode resultCode = ResultCode.GeneralError;
            DSS.DssFormat.DssHeaderResult headerUpdateResult = DSS.DssFormat.DssHeaderResult.Success;

            try
            {
                DictationXMLLib.DictationXML dictationXML = new DictationXMLLib.DictationXML(workItem.FilePath, workItem.ObjectKind);
                dictationXML.Lock();
                try
                {
                dictationXML.LoadFromManageFile();

                bool saveDictatinXMLResult = false;
                bool saveManageXMLResult = false;

                // Only the ResultCode leaves this method; the save flags and the header result are
                // kept locally.
                resultCode = FileOperation.Instance.Processor.UpdateDictationInfo(origItem, workItem, dictationXML,
                  out saveDictatinXMLResult, out saveManageXMLResult, true, out headerUpdateResult);

                }
                finally
                {
                // The unlock runs even when loading or updating throws, and the outer catch then
                // logs the error.
                dictationXML.Unlock();
                }
            }
            catch (Exception ex)
            {
                Logging.Error(className, "CopyJobData", string.Empty, ex);
            }

            return resultCode;
        }
        /// <summary>
        /// Converts workItem into the folder's auto-conversion format and adds the new item to the
        /// folder, asking for a password and for overwrite confirmation when needed.
        /// </summary>
        protected ResultCode ConvertItem(out WorkItemProperties newItem, FolderLib.Folder folder, WorkItemProperties workItem,
                    string password, bool autoRename, bool deleteOrigin, FileCopyAutoConvert.ProgressCallback callback, bool bUseTempFolder)
        {
            newItem = null;

            // Both a folder and an item are needed; newItem is set to null first so it is null on
            // every early return.
            if (folder == null || workItem == null)
            {
                return ResultCode.InitializeError;
            }

            FolderReference folderReference = null;

            ResultCode resultCode = ResultCode.GeneralError;

            FileOperation.Instance.Processor.GetPCFolderReference(out folderReference, folder, false);

            //自動録再未設定
            if (folderReference == null ||
                folderReference.AutoConversion == null || folderReference.AutoConversion.Enabled == false ||
                folderReference.AutoConversion.Format == AUDIO_FORMAT_TYPE.AFMT_UNKNOWN)
            {
                return ResultCode.NotSetupAutoConvertFolderOption;
            }

            new PlayerLib.AUDIOFORMAT((byte)workItem.FileFormat, (byte)workItem.QualityDetail.Quality, 0, (ushort)workItem.QualityDetail.Channels,
              (uint)workItem.QualityDetail.SamplesPerSec, (uint)workItem.QualityDetail.BitsPerSec, (ushort)workItem.QualityDetail.BitsPerSample);
            try
            {
                if (workItem.IsEncrypted)
                {
                    //PWが指定されていない場合はデフォルトで再生してみて確認する
                    if (string.IsNullOrEmpty(password))
                    {
                        // With no password given, the processor's default decryption password is
                        // tried first.
                        FileOperation.Instance.Processor.GetDefaultDecryptPassword(workItem, out password);
                    }

                    bool isUserCancel = false;
                    DSS.DssFormat.DssHeaderResult result = DSS.DssFormat.DssCryptMulti.DecryptTest(workItem.FilePath, password, false);
                    // Repeats until the password works or the user cancels; the first prompt has
                    // no message, and each later wrong password shows a warning before the next
                    // prompt.
                    while (result != DSS.DssFormat.DssHeaderResult.Success)
                    {
                        var decryptDlg = new CommonGUILib.DecryptDialog();
                        decryptDlg.FileName = workItem.FileName;
                        if (ProgressWindow.ShowForm(decryptDlg) == DialogResult.Cancel)
                        {
                            isUserCancel = true;
                            break;
                        }
                        password = decryptDlg.inputPassword;
                        result = DSS.DssFormat.DssCryptMulti.DecryptTest(workItem.FilePath, password, false);
                        // 認証ダイアログ
                        if (result != DSS.DssFormat.DssHeaderResult.Success)
                        {
                            ProgressWindow.ShowMessageBox(
                              string.Format(Glossary.GetString(2944), workItem.FileName),
                              Glossary.GetStringReplace(1071),
                              MessageBoxButtons.OK,
                              MessageBoxIcon.Exclamation
                            );
                        }
                    }

                    if (isUserCancel)
                    {
                        // Cancelling the password dialog returns UserCancel and nothing is
                        // converted.
                        return ResultCode.UserCancel;
                    }
                }

                FileCopyAutoConvert autoConvert = new FileCopyAutoConvert(folderReference, workItem);
                autoConvert.UpdateProgress = callback;
                autoConvert.AutoRename = autoRename;
                // The same password decrypts the source and encrypts the output; unencrypted items
                // use empty strings for both.
                autoConvert.DecryptPassword = workItem.IsEncrypted ? password : string.Empty;
                autoConvert.EncryptPassword = workItem.IsEncrypted ? password : string.Empty;
                if (bUseTempFolder)
                {
                    // In temp-folder mode, when the target format equals the source format, the
                    // output name may clash, so ForceRename is set.
                    if ((byte)PlayerLib.AudioFormatTable.IdToType(folderReference.AutoConversion.Format) == (byte)workItem.FileFormat)
                    {
                        //同じFormatの場合はファイル名が重複しているかもしれない
                        autoConvert.ForceRename = true;
                    }
                }

                string outputPath = autoConvert.OutputPath;
                bool isValidateOutput = true;
                // The overwrite question is asked when the output file exists, or when a rename is
                // forced but automatic renaming is off.
                if (System.IO.File.Exists(outputPath) || (autoConvert.ForceRename == true && autoRename == false))
                {
                    //ファイルが存在する場合は上書き確認を出す
                    string caption = string.Empty;
                    // The caption depends on the command type; other command types use an empty
                    // caption.
                    switch (CommandType)
                    {
                        case AsyncCommand.PasteFile:
                        case AsyncCommand.FileDrop:
                            caption = Glossary.GetString(1302);
                            break;
                        case AsyncCommand.ImportFile:
                            caption = Glossary.GetString(1304);
                            break;
                        case AsyncCommand.DownloadFromDevice:
                        case AsyncCommand.DownloadFilesFromDevice:
                        case AsyncCommand.AutoDownloadFromDevice:
                            caption = Glossary.GetString(1298);
                            break;
                    }

                    DialogResult rslt = ProgressWindow.ShowMessageBox(
                      string.Format(Glossary.GetString(1333), System.IO.Path.GetFileName(outputPath)),
                      caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    //「上書きしない」場合は自動で別ファイル名へリネームするモードを使用する
                    //ファイル競合時は拡張子はそのまま、ファイル名末尾にの[n]にする
                    if (rslt == DialogResult.No)
                    {
                        //自動リネームで名前を再設定
                        autoConvert.AutoRename = true;
                        // OutputPath is read again because turning on AutoRename changes the name
                        // it returns; answering Yes keeps the existing path and overwrites it.
                        outputPath = autoConvert.OutputPath;
                    }
                    else if (rslt == DialogResult.Cancel)
                    {
                        isValidateOutput = false;
                    }
                }

                if (isValidateOutput)
                {
                    WorkItemProperties newItem2 = null;

                    // Passing true to Execute yields the converted item in newItem and, possibly,
                    // a second item in newItem2.
                    resultCode = autoConvert.Execute(true, out newItem, out newItem2);

                    if (resultCode == ResultCode.Success)
                    {
                        FileOperation.Instance.Processor.OperationLog.ItemConverted(workItem, newItem.FileName);

                        lock (folder.workItemSync)
                        {
                            // Under the folder's item lock, newItem2, when present, is removed
                            // from the folder list before newItem is added.
                            if (newItem2 != null)
                            {
                                folder.DeleteItem(newItem2, FolderLib.Folder.EventType.Innner);
                            }

                            folder.AddItem(newItem, FolderLib.Folder.EventType.Innner);
                        }

                        // The original is removed only after a successful conversion and only if
                        // deleting its file set succeeds; the log and the folder list are then
                        // updated.
                        if (deleteOrigin && FileOperationUtilities.DeleteItemFileSet(workItem) == ResultCode.Success)
                        {
                            FileOperation.Instance.Processor.OperationLog.ItemDeleted(workItem);

                            lock (folder.workItemSync)
                            {
                                folder.DeleteItem(workItem, FolderLib.Folder.EventType.Innner);
                            }
                        }
                    }
                }
                else
                {
                    // Skipping the conversion counts as Success with newItem left null, so callers
                    // must check newItem before using it.
                    resultCode = ResultCode.Success;
                }
            }
            catch (Exception ex)
            {
                Logging.Error(className, "ConvertItem", string.Empty, ex);
            }

            return resultCode;
        }
        /// <summary>
        /// Renames targetItem by applying renameFormat to orgItem's file name, resolves name
        /// clashes, and on success replaces targetItem with the renamed item.
        /// </summary>
        protected ResultCode CustomRenameItem(ref WorkItemProperties targetItem, WorkItemProperties orgItem, bool autoRename, ArrayList renameFormat, uint renameFormatSeparator)
        {
            if (targetItem == null || orgItem == null || renameFormat == null)
            {
                return ResultCode.InitializeError;
            }

            ResultCode resultCode = ResultCode.GeneralError;

            try
            {
                FolderReference folderReference = new FolderReference(targetItem.FolderPath, FolderType.SubFolder);
                // A copy of the target carrying the original file name is used only to compute the
                // formatted output name; the real rename below uses targetItem.
                WorkItemProperties workItem = new WorkItemProperties(targetItem);
                workItem.FileName = orgItem.FileName;
                FileCopyAutoConvert autoConvert = new FileCopyAutoConvert(folderReference, workItem);
                autoConvert.RenameFormat = renameFormat;
                autoConvert.RenameFormatSeparator = renameFormatSeparator;

                string outputPath = autoConvert.OutputPath;
                bool isValidateOutput = true;

                // If the formatted name matches the current name, ignoring case, no rename is
                // needed and the result is Success.
                if (System.IO.Path.GetFileName(outputPath).ToLower() == targetItem.FileName.ToLower())
                {
                    isValidateOutput = false;
                }
                else if (System.IO.File.Exists(outputPath))
                {
                    bool showRename = false;
                    // An existing file is handled by automatic numbering when autoRename is set;
                    // otherwise the dialog decides: Rename numbers the name, Overwrite keeps the
                    // path, and any other choice skips the rename.
                    if (autoRename)
                    {
                        //プロパティで既に「常に別のファイル名で保存する」にチェックが入っているときは
                        //ダイアログを表示しないで自動リネームする
                        showRename = true;
                    }
                    else
                    {
                        CommonGUILib.PromptFileRenameOverwite dialog = new CommonGUILib.PromptFileRenameOverwite(System.IO.Path.GetFileName(outputPath));
                        ProgressWindow.ShowForm(dialog);
                        if (dialog.SelectedAction == CommonGUILib.PromptFileRenameOverwite.SelectAction.Rename)
                        {
                            showRename = true;
                        }
                        else if (dialog.SelectedAction != CommonGUILib.PromptFileRenameOverwite.SelectAction.Overwrite)
                        {
                            isValidateOutput = false;
                        }
                    }

                    if (showRename)
                    {
                        try
                        {
                            //ベースとなったファイル名 BBB.wav
                            string orgPlaybackFileName = System.IO.Path.GetFileName(outputPath);//"BBB.wav"

                            // Tries indexes 1 to 9998 and uses the first numbered name whose path
                            // does not exist; if all exist, outputPath stays the existing file's
                            // path.
                            for (int newIndex = 1; newIndex < 9999; newIndex++)
                            {
                                string newRefName = UtilityLib.FilenameGenerater.CreateSequentialFormatName(orgPlaybackFileName, newIndex);
                                string newPaybackFileName = System.IO.Path.Combine(targetItem.FolderPath, newRefName);
                                // A candidate equal to the target's own path ignoring case means
                                // the item already has that name: an exact match skips the rename,
                                // and a case-only difference renames to the new case.
                                if (newPaybackFileName.ToLower() == targetItem.FilePath.ToLower())
                                {
                                    //既にリネーム項目だった場合
                                    if (newPaybackFileName == targetItem.FilePath)
                                    {
                                        //同じファイル名
                                        isValidateOutput = false;
                                        break;
                                    }
                                    else
                                    {
                                        //大文字・小文字の違い
                                        autoConvert.RenameFormat = null;
                                        autoConvert.NewName = newRefName;
                                        outputPath = autoConvert.OutputPath;
                                        break;
                                    }
                                }

                                if (System.IO.File.Exists(newPaybackFileName) == false)
                                {
                                    autoConvert.RenameFormat = null;
                                    autoConvert.NewName = newRefName;
                                    outputPath = autoConvert.OutputPath;
                                    break;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Logging.Error(className, "CustomRenameItem", string.Empty, ex);
                        }
                    }
                }

                if (isValidateOutput)
                {
                    WorkItemProperties oldItem = null;
                    WorkItemProperties workItem2 = null;
                    // A new converter built on the real item does the rename; Execute with false
                    // returns the renamed item first and, possibly, a second item to remove.
                    autoConvert = new FileCopyAutoConvert(folderReference, targetItem);
                    autoConvert.NewName = System.IO.Path.GetFileName(outputPath);
                    resultCode = autoConvert.Execute(false, out oldItem, out workItem2);

                    if (resultCode == ResultCode.Success)
                    {
                        FileOperation.Instance.Processor.OperationLog.ItemRenamed(targetItem, oldItem.FileName);

                        // The second item is removed from the folder's list only if the folder is
                        // found, under its item lock.
                        if (workItem2 != null)
                        {
                            FolderLib.Folder folder = FileOperation.Instance.Processor.GetFolder(targetItem.FolderPath);
                            if (folder != null)
                            {
                                lock (folder.workItemSync)
                                {
                                    folder.DeleteItem(workItem2, FolderLib.Folder.EventType.Innner);
                                }
                            }
                        }

                        // The caller's reference now points at the renamed item returned by
                        // Execute.
                        targetItem = oldItem;
                    }
                }
                else
                {
                    // A skipped rename reports Success and leaves targetItem unchanged.
                    resultCode = ResultCode.Success;
                }
            }
            catch (Exception ex)
            {
                Logging.Error(className, "CustomRenameItem", string.Empty, ex);
            }

            return resultCode;
        }

        /// <summary>
        /// Changes the item's process and status through the utilities and, on success, updates the
        /// voice folder entry for the item.
        /// </summary>
        protected ResultCode ChangeDictationProcessStatus(WorkItemProperties targetItem, DictationProcess process, DictationStatus status, bool history, bool saveManageInfo)
        {
            ResultCode result = FileOperationUtilities.ChangeDictationProcessStatus(targetItem, process, status, history, saveManageInfo);

            if (result == ResultCode.Success)
            {
                FileOperationProcessor.SetVoiceFolderItem(targetItem);
            }

            return result;
        }

        /// <summary>
        /// Picks the Pro password dialog for the Pro file format and the standard one otherwise;
        /// returns true only on OK, else empty password and Standard format.
        /// </summary>
        protected bool FileCopyAutoConvert_DisplayEncryptDialog(out string passward, out OptionManagement.EncryptionFormatType encryptFormat,
          string name, DssFormat.DssFileFormat fileFormat)
        {
            passward = string.Empty;
            encryptFormat = OptionManagement.EncryptionFormatType.Standard;
            bool isSuccess = false;

            CommonGUILib.EncryptionPasswordDialog dialog = null;
            if (fileFormat == DssFormat.DssFileFormat.Pro)
            {
                dialog = new CommonGUILib.EncryptionProPasswordDialog();
            }
            else
            {
                dialog = new CommonGUILib.EncryptionPasswordDialog();
            }

            dialog.FileName = name;
            if (ProgressWindow.ShowForm(dialog) == DialogResult.OK)
            {
                isSuccess = true;
                passward = dialog.Password;
                encryptFormat = (OptionManagement.EncryptionFormatType)dialog.EncryptionFormat;
            }

            return isSuccess;
        }

        /// <summary>
        /// プログレス表示
        /// </summary>
        /// <param name="progress"></param>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <param name="remain"></param>
        protected void SetProgress(int progress, string from, string to, long remain)
        {
            // 進捗はイベントでも通知する。購読者がキャンセルを求めたら中止する
            UpdateProgressEventArgs args = new UpdateProgressEventArgs();
            args.progress = progress;
            args.remainingValue = remain;
            // Tells subscribers whether the display delay has passed, using the same rule as the
            // poll thread.
            args.waitTimeout = IsProgressWaitTimeout();
            // Null texts are not queued, so the message queue holds zero, one or two entries in
            // from-then-to order.
            if (from != null)
            {
                args.Message.Enqueue(from);
            }
            if (to != null)
            {
                args.Message.Enqueue(to);
            }
            // A subscriber's cancel ends progress and cancels the command at once, and the window
            // is then not updated.
            if (UpdateProgressInvoke(args) && args.Cancel)
            {
                endProgress = true;
                Cancele();
                return;
            }

            if (showProgress != null)
            {
                // The window's own Cancel flag also cancels the command; progress values are
                // pushed to the window only when it has not been cancelled.
                if (showProgress.Cancel)
                {
                    endProgress = true;
                    Cancele();
                }
                else
                {
                    showProgress.Progress = progress;
                    showProgress.From = from;
                    showProgress.To = to;
                    showProgress.Remain = remain;
                    showProgress.UpdateWindow();
                }
            }
        }

        /// <summary>
        /// コマンド種別ごとの進捗イベントを発行する (購読者がいれば true)
        /// </summary>
        private bool UpdateProgressInvoke(UpdateProgressEventArgs args)
        {
            // Without a FileOperation instance no event is raised and progress goes only to the
            // window.
            FileOperation fileOperation = FileOperation.Instance;
            if (fileOperation == null)
            {
                return false;
            }
            // Each command type raises its own event; both device downloads share one, both DNS
            // starts share one, and any other type raises nothing and returns false.
            switch (CommandType)
            {
                case AsyncCommand.DeleteDictation: return fileOperation.UpdateProgressDeleteDictationInvoke(args);
                case AsyncCommand.DeleteFolder: return fileOperation.UpdateProgressDeleteFolderInvoke(args);
                case AsyncCommand.ImportFile: return fileOperation.UpdateProgressImportFileInvoke(args);
                case AsyncCommand.ExportDictationFile: return fileOperation.UpdateProgressExportDictationFileInvoke(args);
                case AsyncCommand.ExportDocumentFile: return fileOperation.UpdateProgressExportDocumentFileInvoke(args);
                case AsyncCommand.PasteFile: return fileOperation.UpdateProgressPasteFileInvoke(args);
                case AsyncCommand.FileDrop: return fileOperation.UpdateProgressFileDropInvoke(args);
                case AsyncCommand.UploadToDevice: return fileOperation.UpdateProgressUploadToDeviceInvoke(args);
                case AsyncCommand.DownloadFromDevice:
                case AsyncCommand.AutoDownloadFromDevice: return fileOperation.UpdateProgressDownloadFromDeviceInvoke(args);
                case AsyncCommand.DownloadFilesFromDevice: return fileOperation.UpdateProgressDownloadFilesFromDeviceInvoke(args);
                case AsyncCommand.DoEncryptDictationFile: return fileOperation.UpdateProgressEncryptDictationFileInvoke(args);
                case AsyncCommand.DoEncryptDocumentFile: return fileOperation.UpdateProgressEncryptDocumentFileInvoke(args);
                case AsyncCommand.DoDecryptDictationFile: return fileOperation.UpdateProgressDecryptDictationFileInvoke(args);
                case AsyncCommand.DoDecryptDocumentFile: return fileOperation.UpdateProgressDecryptDocumentFileInvoke(args);
                case AsyncCommand.JoinDictation: return fileOperation.UpdateProgressJoinDictationInvoke(args);
                case AsyncCommand.SplitDictation: return fileOperation.UpdateProgressSplitDictationInvoke(args);
                case AsyncCommand.ConvertDictation: return fileOperation.UpdateProgressConvertDictationInvoke(args);
                case AsyncCommand.StartDNS:
                case AsyncCommand.StartDNSforTraining: return fileOperation.UpdateProgressStartDNSInvoke(args);
                default: return false;
            }
        }

        /// <summary>
        /// プログレス表示
        /// </summary>
        protected void EndProgress()
        {
            // Setting the flag first makes the poll thread stop on its next check, so it does not
            // show the window after it is hidden here.
            endProgress = true;
            if (showProgress != null)
            {
                // Only a visible window gets a final repaint and a 100 ms pause before it is
                // hidden.
                if (showProgress.Visible)
                {
                    showProgress.UpdateWindow();
                    Thread.Sleep(100);
                }
                showProgress.Visible = false;
            }
        }

        /// <summary>
        /// プログレス表示の再開
        /// </summary>
        protected void RestartProgress()
        {
            // Acts only after progress has ended and while the window exists; it clears the
            // window's Cancel flag and progress so that the next SetProgress does not cancel again
            // at once.
            if (endProgress && showProgress != null)
            {
                showProgress.Cancel = false;
                showProgress.Progress = 0;
                endProgress = false;
                // A new poll thread is started only when the previous one has exited and cleared
                // the field.
                if (myProgressWaitThread == null)
                {
                    myProgressWaitThread = new Thread(ProgressWaitThread);
                    myProgressWaitThread.Name = "CommandProc - ProgressWaitThread";
                    myProgressWaitThread.Start();
                }
            }
        }

        /// <summary>
        /// 処理終了後の処理
        /// </summary>
        /// <param name="commandObject"></param>
        protected void AfterProcess(object commandObject)
        {
            Logging.Debug(className, "AfterProcess", Logging.Args(commandObject));
            // Under the working-command lock, the command is removed from the processor's list and
            // the worker reference is cleared, so Start could run again.
            lock (FileOperation.Instance.Processor.workingCommandSync)
            {
                try
                {
                    //処理中リストから削除
                    FileOperation.Instance.Processor.workingCommand.Remove(commandObject);

                    //処理スレッドをクリア
                    myCommandThread = null;
                }
                catch (Exception ex)
                {
                    Logging.Error(className, "AfterProcess", ex.Message);
                }
            }

            //ウェイトウインドウを非表示
            if (showProgress != null)
            {
                //Show → Closeのイベントがスレッド間で処理されビジー状態の場合
                //ShowDialogでエラーになるため、このタイミングでClose処理を行わない
                showProgress.Visible = false;
                // The window is hidden, disposed and cleared; ProgressWaitThread checks for null
                // because this can happen before it shows the window.
                showProgress.Dispose();
                showProgress = null;
            }
        }

        /// <summary>
        /// 待ちハンドル種別
        /// </summary>
        protected enum WaitHandleKind : int
        {
            /// <summary>
            /// The values index waitHandles, and WaitHandleNum must stay last because it gives the
            /// array length, which is 2.
            /// </summary>
            Abort,
            Cancel,
            WaitHandleNum
        }
    }
}

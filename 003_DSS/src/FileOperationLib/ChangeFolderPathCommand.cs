/*
 * Changes the stored paths of a set of folders on a background worker thread. A second background
 * thread keeps the progress dialog in step with the worker. Start is one-shot: it moves status out
 * of Created and starts the worker, then the progress thread. Every 50 ms or so, the progress
 * thread copies the current file name and overall percent from CopyCallback into the dialog
 * through Invoke. When the worker finishes, it holds progressMutex while it gives the dialog a
 * final update, closes it and sets progressDialog to null. That null is the progress thread's
 * signal to exit. Cancel sets stopEvent, waits up to 3 s for status to leave Processing, and then
 * aborts the worker.
 */
using System;
using System.Threading;
using System.IO;
using System.Windows.Forms;
using DSS.FileOperationLib.Log;
using DSS.FolderLib;
using DSS.CommonGUILib;

namespace DSS.FileOperationLib
{
    /// <summary>
    /// パス変更コマンドクラス
    /// </summary>
    class ChangeFolderPathCommand : IFoCommand
    {
        /// <summary>
        /// Passed as the first argument of each Logging.Error call in this class and in the nested
        /// CopyCallback.
        /// </summary>
        protected const string className = "ChangeFolderPathCommand";

        /// <summary>
        /// Each entry is handed to the processor in turn by the worker; an empty array makes the
        /// worker finish at once.
        /// </summary>
        protected FolderReference[] targetFolders = new FolderReference[] { };
        /// <summary>
        /// Chooses between the option and property variants of the processor call, and is also
        /// passed through to it.
        /// </summary>
        protected bool afterOptionSetting;
        /// <summary>
        /// Passed unchanged to the processor as its move-files flag.
        /// </summary>
        protected bool movetFiles;

        /// <summary>
        /// Total number of files, used by CopyCallback as the divisor for the overall percent.
        /// </summary>
        protected int allFileCount;
        /// <summary>
        /// Shared by the UI caller, the worker and the progress thread under progressMutex; the
        /// worker sets it to null when it finishes, which stops the progress thread.
        /// </summary>
        protected ProgressDialog progressDialog;

        /// <summary>
        /// Overwritten by the out parameter of each processor call, so after a run it holds the
        /// value from the last folder processed.
        /// </summary>
        protected CommandSpecification commandSpecific = new CommandSpecification(true, AsyncCommand.Unknown);
        /// <summary>
        /// Stays Failure until the worker starts; the worker sets it to Success and lowers it on a
        /// failing property change or an exception.
        /// </summary>
        protected ResultCode commandResult = ResultCode.Failure;

        protected FoCommandStatus status;

        protected Thread procThread;
        /// <summary>
        /// Set by Cancel; Start resets it before the worker starts.
        /// </summary>
        protected AutoResetEvent stopEvent = new AutoResetEvent(false);

        protected Thread progressThread;
        /// <summary>
        /// Serializes access to progressDialog and waitShown, so the worker's close sequence cannot
        /// interleave with an update from the progress thread or with WaitShowProgressDialog.
        /// </summary>
        protected Mutex progressMutex = new Mutex(false);

        protected bool progressLock;
        /// <summary>
        /// Set on the UI thread by the dialog's Shown event; both threads call Invoke on the dialog
        /// only after it is true.
        /// </summary>
        protected bool progressShown;
        /// <summary>
        /// Set by WaitShowProgressDialog; makes the worker wait up to 3 s for the dialog to appear
        /// before closing it.
        /// </summary>
        protected bool waitShown;

        /// <summary>
        /// Created by the worker when it starts, and read on the UI thread by
        /// UpdateProgressInvoker.
        /// </summary>
        protected CopyCallback copyCallback;

        /// <summary>
        /// Leaves the defaults: no folders, no dialog, count zero.
        /// </summary>
        protected ChangeFolderPathCommand()
        {
        }

        /// <summary>
        /// パス変更コマンドクラスのコンストラクタ
        /// </summary>
        /// <param name="folders">対象フォルダ参照群</param>
        /// <param name="afterOptionSetting">オプション変更後パス作成か</param>
        /// <param name="moveFiles">ファイル移動を行なうか</param>
        /// <param name="count">ファイル総数</param>
        /// <param name="dlg">進捗ダイアログ</param>
        internal ChangeFolderPathCommand(FolderReference[] folders, bool afterOptionSetting, bool moveFiles, int count, ProgressDialog dlg)
        {
            // A null folder array becomes an empty one.
            targetFolders = folders != null ? folders : new FolderReference[] { };
            this.afterOptionSetting = afterOptionSetting;
            this.movetFiles = moveFiles;
            this.allFileCount = count;
            this.progressDialog = dlg;
            if (progressDialog != null)
            {
                // The handler is removed again by the worker at the end of its run, or by the
                // finalizer.
                progressDialog.Shown += new EventHandler(progressDialog_Shown);
            }
        }

        /// <summary>
        /// Removing a new delegate works because delegates with the same target and method compare
        /// equal; this covers a command whose worker never ran.
        /// </summary>
        ~ChangeFolderPathCommand()
        {
            if (progressDialog != null)
            {
                progressDialog.Shown -= new EventHandler(progressDialog_Shown);
            }
        }

        private void progressDialog_Shown(object sender, EventArgs e)
        {
            progressShown = true;
        }

        /// <summary>
        /// 処理開始
        /// </summary>
        /// <returns>処理結果</returns>
        public virtual ResultCode Start()
        {
            if (targetFolders == null)
            {
                return ResultCode.InvalidParam;
            }
            // A second call returns Failure, because the first call has already moved status to
            // Processing.
            if (status != FoCommandStatus.Created)
            {
                return ResultCode.Failure;
            }

            // Set before the threads start, so Cancel and the worker's final Completed check both
            // see Processing.
            status = FoCommandStatus.Processing;

            if (procThread == null)
            {
                stopEvent.Reset();
                try
                {
                    procThread = new Thread(new ThreadStart(ChangeFolderPathProc));
                    procThread.Name = "ChangeFolderPathCommand - ChangeFolderPathProc";
                    procThread.IsBackground = true;
                    procThread.Priority = ThreadPriority.Normal;
                    // The worker starts before the progress thread; the progress thread reads
                    // copyCallback only after the dialog is shown, and UpdateProgressInvoker
                    // checks it for null.
                    procThread.Start();

                    progressThread = new Thread(new ThreadStart(UpdateProgressProc));
                    progressThread.Name = "ChangeFolderPathCommand - UpdateProgressProc";
                    progressThread.IsBackground = true;
                    progressThread.Priority = ThreadPriority.Normal;
                    progressThread.Start();
                }
                catch (Exception ex)
                {
                    // The error is logged and procThread cleared, so Cancel does nothing
                    // afterwards; Start still returns Success.
                    Logging.Error(className, "Start", "Thread.Start()", ex);
                    procThread = null;
                }
            }

            return ResultCode.Success;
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
                    // Polls 30 times at 100 ms, so it waits at most about 3 s.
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
                        // The abort surfaces in the worker as a ThreadAbortException, which it
                        // catches so that it still closes the dialog. Status is set to Canceled
                        // here, so the worker's Completed step is skipped.
                        procThread.Abort();
                        status = FoCommandStatus.Canceled;
                    }
                }
                catch (Exception ex)
                {
                    Logging.Error(className, "Cancel", string.Empty, ex);
                }
            }
            // Returns Success whether or not a worker existed or had to be aborted.
            return ResultCode.Success;
        }

        /// <summary>
        /// 状態
        /// </summary>
        public FoCommandStatus Status { get { return status; } }

        /// <summary>
        /// Reflects the out value from the most recent processor call.
        /// </summary>
        public CommandSpecification CommandSpecific { get { return commandSpecific; } }

        public ResultCode CommandResult { get { return commandResult; } }

        /// <summary>
        /// Taking the mutex means the flag is set either before the worker's close sequence or not
        /// at all. Failure means there is no dialog, or the worker has already finished and cleared
        /// it.
        /// </summary>
        public ResultCode WaitShowProgressDialog()
        {
            ResultCode rc = ResultCode.Success;
            progressMutex.WaitOne();
            if (progressDialog != null)
            {
                waitShown = true;
            }
            else
            {
                rc = ResultCode.Failure;
            }
            progressMutex.ReleaseMutex();
            return rc;
        }
        #region Process

        /// <summary>
        /// パス変更実行処理
        /// </summary>
        protected void ChangeFolderPathProc()
        {
            try
            {
                // A null notify function means CopyCallback only stores its values; the progress
                // thread reads them.
                copyCallback = new CopyCallback(allFileCount, null);
                commandResult = ResultCode.Success;
                foreach (FolderReference target in targetFolders)
                {
                    if (afterOptionSetting)
                    {
                        // The return value is not read on this path, so commandResult changes only
                        // if an exception occurs.
                        FileOperation.Instance.Processor.ChangeFolderPathForOption(target, afterOptionSetting, movetFiles, copyCallback, out commandSpecific);
                    }
                    else
                    {
                        // A failed result is kept, so the window's Done reports it.
                        ResultCode result = FileOperation.Instance.Processor.ChangeFolderPathForProperty(target, afterOptionSetting, movetFiles, copyCallback, out commandSpecific, false);
                        // When several folders fail, the result of the last failing one is the one
                        // kept.
                        if (result != ResultCode.Success) commandResult = result;
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Error(className, "ChangeFolderPathProc", string.Empty, ex);
                commandResult = ResultCode.Failure;
                // An abort from Cancel ends the work here; the dialog is still closed below.
                if (ex is ThreadAbortException)
                {
                    // Without ResetAbort, the exception would be rethrown at the end of the catch
                    // block and the dialog-closing code below would not run.
                    Thread.ResetAbort();
                }
            }

            // Only a run still marked Processing becomes Completed; a Cancel that timed out has
            // already set Canceled.
            if (status == FoCommandStatus.Processing)
            {
                status = FoCommandStatus.Completed;
            }

            // Held for the whole close, so the progress thread cannot Invoke on a dialog that is
            // being closed or has been cleared.
            progressMutex.WaitOne();
            {
                try
                {
                    if (waitShown)
                    {
                        // Waits up to 3000 ms in 50 ms steps, that is at most 60 polls, for the
                        // Shown event.
                        for (int wait = 0; wait < 3 * 1000; wait += 50)
                        {
                            if (progressShown)
                            {
                                break;
                            }
                            Thread.Sleep(50);
                        }
                    }
                    // Invoke needs the window handle. If the dialog never appeared, it is not
                    // touched here; only its reference is dropped.
                    if (progressShown && progressDialog != null && progressDialog.IsHandleCreated)
                    {
                        // A final update shows the closing percent, and the 100 ms pause keeps it
                        // visible before Close.
                        progressDialog.Invoke(new MethodInvoker(UpdateProgressInvoker));
                        Thread.Sleep(100);
                        progressDialog.Invoke(new MethodInvoker(CloseInvoker));
                    }
                }
                catch (Exception ex)
                {
                    Logging.Error(className, "ChangeFolderPathProc", string.Empty, ex);
                }

                // Clearing progressDialog ends UpdateProgressProc and makes later
                // WaitShowProgressDialog calls return Failure.
                if (progressDialog != null)
                {
                    progressDialog.Shown -= new EventHandler(progressDialog_Shown);
                    progressDialog = null;
                }

                progressMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// 進捗更新処理
        /// </summary>
        protected void UpdateProgressProc()
        {
            // Each cycle updates the dialog once if the mutex can be had within 10 ms, then sleeps
            // about 50 ms in 10 ms slices. It returns as soon as progressDialog is null.
            while (true)
            {
                // The short timeout keeps this thread from blocking behind the worker, which may
                // hold the mutex for up to about 3 s while closing.
                if (progressMutex.WaitOne(10, false))
                {
                    if (progressDialog == null)
                    {
                        progressMutex.ReleaseMutex();
                        return;
                    }
                    try
                    {
                        if (progressShown && progressDialog != null && progressDialog.IsHandleCreated)
                        {
                            progressDialog.Invoke(new MethodInvoker(UpdateProgressInvoker));
                        }
                    }
                    catch (Exception ex)
                    {
                        Logging.Error(className, "UpdateProgressProc", string.Empty, ex);
                    }
                    progressMutex.ReleaseMutex();
                }

                // Five 10 ms sleeps, with a null check before each, so the thread exits within
                // about 10 ms of the worker clearing the dialog.
                for (int wait = 0; wait < 50; wait += 10)
                {
                    if (progressDialog == null)
                    {
                        return;
                    }
                    Thread.Sleep(10);
                }
            }
        }

        /// <summary>
        /// ダイアログクローズ用デリゲート
        /// </summary>
        protected void CloseInvoker()
        {
            if (progressDialog != null)
            {
                progressDialog.Close();
            }
        }

        /// <summary>
        /// 進捗更新用デリゲート
        /// </summary>
        protected void UpdateProgressInvoker()
        {
            // Runs on the UI thread through Invoke; it copies whatever the callback last stored.
            if (progressDialog != null && copyCallback != null)
            {
                progressDialog.ToLabelProperty = copyCallback.DisplayFileName;
                progressDialog.ProgressBarProperty = copyCallback.DisplayProgress;
            }
        }

        /// <summary>
        /// Turns per-file progress reports into one overall percent from 0 to 100, plus the name of
        /// the file being processed.
        /// </summary>
        protected class CopyCallback : IFileCopyCallback
        {
            string fromPath = string.Empty;
            string toPath = string.Empty;
            int allFiles;
            /// <summary>
            /// Count of finished files, inferred from changes of From between calls.
            /// </summary>
            int procFiles;

            string displayFilename = string.Empty;
            int progressAll;
            /// <summary>
            /// Last per-file percent seen; a repeated value is ignored.
            /// </summary>
            int progress;
            string prevPath = string.Empty;

            MethodInvoker notifyFunc;

            public CopyCallback(int allCount, MethodInvoker notifyFunc)
            {
                allFiles = allCount;
                this.notifyFunc = notifyFunc;
            }

            public string From { get { return fromPath; } set { fromPath = value != null ? value : string.Empty; } }
            public string To { get { return toPath; } set { toPath = value != null ? value : string.Empty; } }
            public string DisplayFileName { get { return displayFilename; } }
            public int DisplayProgress { get { return progressAll; } }

            #region IFileCopyCallback メンバ

            /// <summary>
            /// Converts bytes into a percent for this file, using long arithmetic before the cast.
            /// For example, 512 of 2048 gives 25; a zero total counts as 100.
            /// </summary>
            public bool CallbackSize(long copySize, long totalSize)
            {
                if (totalSize == 0)
                {
                    return CallbackPercentage(100);
                }
                return CallbackPercentage((int)(copySize * 100 / totalSize));
            }

            /// <summary>
            /// Each path returns false.
            /// </summary>
            public bool CallbackPercentage(int progress)
            {
                // With no files, the overall percent is fixed at 100 and no division by zero can
                // happen.
                if (allFiles == 0)
                {
                    progressAll = 100;
                    return false;
                }

                // An unchanged percent is ignored even if From has changed, so a new file is
                // counted only once a different percent arrives.
                if (this.progress == progress)
                {
                    return false;
                }

                try
                {
                    // The first file never adds to the count, since prevPath is still empty; each
                    // later change of From counts one finished file.
                    if (fromPath != prevPath && prevPath != string.Empty)
                    {
                        procFiles++;
                    }
                    prevPath = fromPath;

                    this.progress = progress;
                    // Uses integer division. For example, allFiles 4, procFiles 1 and progress 50
                    // give 100/4 = 25 plus 50/4 = 12, so 37.
                    int all = procFiles * 100 / allFiles + progress / allFiles;
                    all = global::System.Math.Min(100, global::System.Math.Max(0, all));
                    // The display name is refreshed, and the notify function called, only when the
                    // overall percent actually changes.
                    if (all != progressAll)
                    {
                        progressAll = all;
                        displayFilename = Path.GetFileName(fromPath);
                        if (notifyFunc != null)
                        {
                            notifyFunc();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logging.Error(className, "CallcackPercentage", string.Empty, ex);
                }
                return false;
            }

            #endregion
        }
        #endregion
    }
}

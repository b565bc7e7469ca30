/*
 * Shows a modal progress dialog on its own STA thread while another thread does the work and reads
 * back whether the user cancelled. The worker sets label, progress and remaining-time values,
 * which only change fields, then calls UpdateWindow to marshal them onto the dialog through
 * Control.Invoke. Setting Visible to true starts the window thread and blocks until the dialog's
 * Shown handler signals showEvent, or up to 3 seconds. Setting Visible to false or calling Dispose
 * closes the dialog, then waits on hideEvent, which the window thread sets once the dialog is
 * closed and disposed. lockObject guards the progressDialog reference shared by both threads.
 */
using System;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;

using DSS.CommonGUILib;
using DSS.FileOperationLib.Log;
using DSS.GUIResourceLib;
using System.Drawing;

namespace DSS.FileOperationLib.CommandProc
{
    /// <summary>
    /// Every public call that touches the dialog runs on the caller's thread and reaches the window
    /// thread through Invoke. Only the dialog's own event handlers run directly on the window
    /// thread.
    /// </summary>
    internal class ShowProgress : IDisposable
    {
        #region Class Values

        /// <summary>
        /// Class name passed to every Logging call so log entries can be traced to this class.
        /// </summary>
        private const string className = "ShowProgress";

        /// <summary>
        /// Created and disposed only by WindowThread, and read from the caller's thread under
        /// lockObject. It is null before the window thread has built the dialog and again after the
        /// dialog closes.
        /// </summary>
        private ProgressDialog progressDialog;
        private string caption = string.Empty;
        private ProgressBarStyle style;
        /// <summary>
        /// The label* fields hold the formatted text pushed to the dialog, while the value* fields
        /// keep the raw strings callers set. The From, To and Remain setters derive the former from
        /// the latter.
        /// </summary>
        private string labelFrom = string.Empty;
        private string labelTo = string.Empty;
        private string labelRemain = string.Empty;
        /// <summary>
        /// Remaining time in milliseconds, or -1 when the caller passed a negative value.
        /// </summary>
        private long valueRemain;
        private string valueFrom = string.Empty;
        private string valueTo = string.Empty;
        /// <summary>
        /// Progress percentage, always kept within 0 to 100 by the Progress setter.
        /// </summary>
        private int valueProgress;

        /// <summary>
        /// Fixed at construction. It selects the label formatting, the caption and the animation
        /// the window thread applies.
        /// </summary>
        private AsyncCommand commandType;

        /// <summary>
        /// Taken by the caller's thread around every access to progressDialog and by the window
        /// thread when it disposes the dialog. Monitor locks are reentrant, so methods that already
        /// hold it can still set Visible, which locks it again.
        /// </summary>
        private object lockObject = new object();
        /// <summary>
        /// Set by progressDialog_Shown, or at once by the Visible setter when the thread already
        /// exists or fails to start. It releases the wait in the Visible setter.
        /// </summary>
        private AutoResetEvent showEvent = new AutoResetEvent(false);
        /// <summary>
        /// Set by WindowThread after the dialog is disposed, or by CallClose when no dialog is
        /// shown. It releases the wait in CallClose.
        /// </summary>
        private AutoResetEvent hideEvent = new AutoResetEvent(false);
        /// <summary>
        /// True between the dialog's Shown and FormClosing events. Invoke calls are only made while
        /// it is true, because Invoke needs a live handle on the window thread.
        /// </summary>
        private bool showForm;
        /// <summary>
        /// Read by the worker through Cancel. It becomes true on a Cancel button click and whenever
        /// the window thread ends, so a worker polling it also stops after the dialog closes for
        /// any reason.
        /// </summary>
        private bool cancelFlag;

        /// <summary>
        /// Non-null while a window thread is running. The Visible setter uses it to avoid starting
        /// a second thread.
        /// </summary>
        private Thread windowThread;


        #endregion

        #region Functions

        // ========================================================================
        // ファンクション名: ShowProgress
        // 引数: commandType
        // ========================================================================
        public ShowProgress(AsyncCommand commandType)
        {
            // Only stores the command. No thread or dialog exists until Visible is set to true.
            this.commandType = commandType;
        }
        // ========================================================================
        // ファンクション名: ~ShowProgress
        // 説明: ファイナライザ
        // ========================================================================
        ~ShowProgress()
        {
            // The finalizer runs the same close-and-wait path as an explicit Dispose, so it can
            // block its thread for up to 3 seconds.
            Dispose();
        }
        // ========================================================================
        // ファンクション名: Dispose
        // 説明: Disposable
        //
        // 引数: void
        // 戻り値: void
        // ========================================================================
        public void Dispose()
        {
            // CallClose takes lockObject itself and waits outside it, so that the window thread
            // can take the lock to dispose the dialog.
            CallClose();

            // Covers a dialog still referenced after the wait, for example when the 3-second wait
            // in CallClose timed out before WindowThread disposed the dialog.
            lock (lockObject)
            {
                if (progressDialog != null)
                {
                    progressDialog.Dispose();
                    progressDialog = null;
                }
            }

            // After an explicit Dispose the finalizer will not run the close sequence a second
            // time.
            GC.SuppressFinalize(this);
        }

        #region Method

        // ========================================================================
        // ファンクション名: UpdateWindow()
        // 説明: プログレスバーと残り時間の更新
        //
        // 引数: void
        // 戻り値: void
        // ========================================================================
        public void UpdateWindow()
        {
            // Only pushes values already stored by the property setters. Setters alone do not
            // change the dialog, so this call must follow them.
            CallUpdateProgress();
        }

        /// <summary>
        /// プログレスダイアログの表示状態
        /// </summary>
        public bool Visible
        {
            get
            {
                bool flag = false;
                lock (lockObject)
                {
                    // IsHandleCreated is false before the dialog is shown and after it is
                    // disposed. In those cases Visible reports false even though a dialog object
                    // may exist.
                    if (progressDialog != null && progressDialog.IsHandleCreated)
                    {
                        flag = true;
                    }
                }
                return flag;
            }
            set
            {
                Logging.Debug(className, "Visible", value.ToString());

                if (value)
                {
                    lock (lockObject)
                    {
                        // Clears any signal left over from an earlier show, so the wait below only
                        // returns on this call's signal or on the timeout.
                        showEvent.Reset();

                        // A thread is started only when neither a dialog nor a thread exists.
                        // Otherwise the dialog is already up or on its way up, and the event is
                        // set so the wait returns at once.
                        if (progressDialog == null && windowThread == null)
                        {
                            try
                            {
                                windowThread = new Thread(new ThreadStart(WindowThread));
                                windowThread.Name = "ShowProgress - WindowThread";
                                // A foreground thread keeps the process alive until the dialog
                                // closes, even if the thread that created this object has ended.
                                windowThread.IsBackground = false;
                                // Windows Forms dialogs need a single-threaded apartment thread
                                // with its own message loop, which ShowDialog provides on this
                                // thread.
                                windowThread.SetApartmentState(ApartmentState.STA);
                                windowThread.Start();
                            }
                            catch (Exception ex)
                            {
                                Logging.Error(className, "Visible", string.Empty, ex);
                                // Setting the event here keeps the wait below from running for the
                                // full 3 seconds after a failed start.
                                showEvent.Set();
                            }
                        }
                        else
                        {
                            showEvent.Set();
                        }
                        // Held under lockObject, so other callers that need the lock wait until
                        // the dialog is shown or 3 seconds pass. If WindowThread fails before
                        // Shown, this wait ends by timeout and Visible stays false.
                        showEvent.WaitOne(3000, false);
                        // Adds a fixed 100 ms pause after every show request, including when the
                        // dialog was already visible.
                        System.Threading.Thread.Sleep(100);
                    }
                }
                else
                {
                    // Hiding goes through the same close-and-wait path as Dispose. The window
                    // thread then ends and sets windowThread to null, so a later Visible = true
                    // starts a fresh thread and dialog.
                    CallClose();
                }
            }
        }

        /// <summary>
        /// キャンセル
        /// </summary>
        public bool Cancel
        {
            get
            {
                // A plain field read without lockObject. It is written by the worker, by the
                // Cancel button handler and by WindowThread when it ends.
                return cancelFlag;
            }
            set
            {
                cancelFlag = value;
            }
        }

        /// <summary>
        /// キャプションを書き換える場合に指定する
        /// </summary>
        public string CustomCaption
        {
            get
            {
                return caption;
            }
            set
            {
                // Null is stored as an empty string, which WindowThread treats as "no custom
                // caption". The caption is read only when the window thread starts, so it must be
                // set before Visible = true.
                caption = value == null ? string.Empty : value;
            }
        }

        /// <summary>
        /// プログレスバースタイル
        /// </summary>
        public ProgressBarStyle Style
        {
            get
            {
                return style;
            }
            set
            {
                // Applied when the dialog is created and again on every UpdateWindow call, so a
                // change takes effect on the next update.
                style = value;
            }
        }

        /// <summary>
        /// プログレスバーの値
        /// </summary>
        public int Progress
        {
            get
            {
                return valueProgress;
            }
            set
            {
                // Values outside 0 to 100 are ignored rather than clamped. For example, setting
                // 150 after 40 leaves the value at 40.
                if (value >= 0 && value <= 100)
                {
                    valueProgress = value;
                }
            }
        }

        /// <summary>
        /// FROMラベル
        /// </summary>
        public string From
        {
            get
            {
                return valueFrom;
            }
            set
            {
                valueFrom = value == null ? string.Empty : value;

                // The command decides which label the value feeds. Delete, import, export, paste
                // and drop commands put the raw From value into the To label, and commands not
                // listed leave both labels unchanged.
                switch (commandType)
                {
                    case AsyncCommand.DoEncryptDictationFile:
                    case AsyncCommand.DoEncryptDocumentFile:
                    case AsyncCommand.DoDecryptDictationFile:
                    case AsyncCommand.DoDecryptDocumentFile:
                    case AsyncCommand.ConvertDictation:
                    case AsyncCommand.StartDNSforTraining:
                        labelFrom = string.Format(Glossary.GetString(1303), valueFrom);
                        break;
                    case AsyncCommand.DeleteDictation:
                    case AsyncCommand.DeleteDocument:
                    case AsyncCommand.DeleteFolder:
                    case AsyncCommand.ImportFile:
                    case AsyncCommand.ExportDictationFile:
                    case AsyncCommand.ExportDocumentFile:
                    case AsyncCommand.PasteFile:
                    case AsyncCommand.FileDrop:
                        labelTo = valueFrom;
                        break;
                    case AsyncCommand.DownloadFromDevice:
                    case AsyncCommand.DownloadFilesFromDevice:
                    case AsyncCommand.AutoDownloadFromDevice:
                        // An empty source leaves the From label blank for device downloads instead
                        // of formatting an empty name into the text.
                        labelFrom = string.IsNullOrEmpty(valueFrom) ? string.Empty : string.Format(Glossary.GetString(1234), valueFrom);
                        break;
                    case AsyncCommand.UploadToDevice:
                    case AsyncCommand.JoinDictation:
                    case AsyncCommand.SplitDictation:
                    case AsyncCommand.StartDNS:
                        labelFrom = valueFrom;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// TOラベル
        /// </summary>
        public string To
        {
            get
            {
                return valueTo;
            }
            set
            {
                valueTo = value == null ? string.Empty : value;

                switch (commandType)
                {
                    case AsyncCommand.DoEncryptDictationFile:
                    case AsyncCommand.DoEncryptDocumentFile:
                    case AsyncCommand.DoDecryptDictationFile:
                    case AsyncCommand.DoDecryptDocumentFile:
                    case AsyncCommand.ConvertDictation:
                    case AsyncCommand.StartDNSforTraining:
                        labelTo = string.Format(Glossary.GetString(1233), valueTo);
                        break;
                    case AsyncCommand.DownloadFromDevice:
                    case AsyncCommand.DownloadFilesFromDevice:
                    case AsyncCommand.AutoDownloadFromDevice:
                        // With no target, device downloads show a fixed Glossary string instead of
                        // a formatted name.
                        labelTo = string.IsNullOrEmpty(valueTo) ? Glossary.GetString(3097) : string.Format(Glossary.GetString(1301), valueTo);
                        break;
                    case AsyncCommand.JoinDictation:
                        labelTo = string.Format(Glossary.GetString(1307), valueTo);
                        break;
                    case AsyncCommand.SplitDictation:
                        labelTo = string.Format(Glossary.GetString(1308), valueTo);
                        break;
                    // StartDNS stores the value but leaves the To label unchanged, the same as the
                    // commands not listed.
                    case AsyncCommand.StartDNS:
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 残り時間(msec)
        /// </summary>
        public long Remain
        {
            get
            {
                return valueRemain;
            }
            set
            {
                // Any negative input is stored as -1, which marks the remaining time as unknown.
                valueRemain = (value >= 0 ? value : -1);

                // Converts milliseconds to whole seconds by integer division. For example, 65432
                // ms gives 65, and -1 gives 0, which the checks below hide.
                long remain = valueRemain / 1000;

                switch (commandType)
                {
                    case AsyncCommand.DownloadFromDevice:
                    case AsyncCommand.DownloadFilesFromDevice:
                    case AsyncCommand.AutoDownloadFromDevice:
                        // Downloads show the remaining time only when a target is set and the time
                        // is known. Otherwise the label is cleared.
                        labelRemain = (valueTo.Length > 0 && valueRemain >= 0) ? remain.ToString() : string.Empty;
                        break;
                    case AsyncCommand.UploadToDevice:
                        // Uploads test the source name instead of the target. Commands other than
                        // downloads and uploads never show a remaining time.
                        labelRemain = (valueFrom.Length > 0 && valueRemain >= 0) ? remain.ToString() : string.Empty;
                        break;
                    default:
                        break;
                }
            }
        }



        // ========================================================================
        // ファンクション名: ShowMessageBox
        // 説明: スレッドセーフなMessageBox
        //
        // 引数: text, caption, buttons, icon
        // 戻り値: DialogResult
        // 備考: MessageBox
        // ========================================================================
        private delegate DialogResult ShowMessageBoxMethod(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon);
        /// <summary>
        /// Invoke is synchronous, so the caller blocks, still holding lockObject, until the user
        /// dismisses the box on the window thread.
        /// </summary>
        public DialogResult ShowMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            if (text == null || caption == null)
            {
                // A null text or caption shows nothing and returns Cancel.
                return DialogResult.Cancel;
            }

            DialogResult dr = DialogResult.Cancel;
            try
            {
                lock (lockObject)
                {
                    // Makes sure the dialog exists to own the message box. If it already shows,
                    // this returns after the short pause in the Visible setter.
                    Visible = true;

                    // ダイアログを出しているとき
                    if (showForm && progressDialog != null && progressDialog.IsHandleCreated)
                    {
                        // Runs ShowMessageBoxInvoke on the window thread so the box has the
                        // progress dialog as its owner.
                        dr = (DialogResult)progressDialog.Invoke(new ShowMessageBoxMethod(ShowMessageBoxInvoke),
                            new object[] { text, caption, buttons, icon });
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Error(className, "ShowMessageBox", string.Empty, ex);
            }

            // Cancel is returned when the dialog could not be shown or the call threw.
            return dr;
        }

        // ========================================================================
        // ファンクション名: ShowForm
        // 説明: プログレスダイアログを親としてダイアログを表示する
        //
        // 引数: method
        // 戻り値: DialogResult
        // ========================================================================
        public DialogResult ShowForm(ShowDialogMethod method)
        {
            // Like ShowMessageBox, the caller blocks under lockObject until the delegate returns
            // on the window thread.
            if (method == null)
            {
                return DialogResult.Cancel;
            }
            DialogResult dr = DialogResult.Cancel;
            try
            {
                lock (lockObject)
                {
                    Visible = true;

                    if (showForm && progressDialog != null && progressDialog.IsHandleCreated)
                    {
                        // The delegate runs on the window thread and receives the progress dialog
                        // as its argument, so a dialog it opens can use it as owner.
                        dr = (DialogResult)progressDialog.Invoke(method, progressDialog);
                    }
                    else
                    {
                        Logging.Warn(className,"ShowForm","progressDialog is none");
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Error(className, "ShowForm", string.Empty, ex);
            }

            return dr;
        }

        /// <summary>
        /// フォーム直接表示用 (引数：Form)
        /// </summary>
        /// <param name="form"></param>
        /// <returns></returns>
        public DialogResult ShowForm(Form form)
        {
            if (form == null)
            {
                return DialogResult.Cancel;
            }

            DialogResult dr = DialogResult.Cancel;
            try
            {
                lock (lockObject)
                {
                    Visible = true;

                    if (showForm && progressDialog != null && progressDialog.IsHandleCreated)
                    {
                        // The form is placed with the same centring rule as the progress dialog
                        // before it opens.
                        form.StartPosition = FormStartPosition.Manual;
                        form.Location = ShowProgress.GetStartPosition(form.Size);
                        // Binds the form's own ShowDialog to a delegate so it opens modally on the
                        // window thread, owned by the progress dialog. Whatever the form returns
                        // is passed back to the caller.
                        dr = (DialogResult)progressDialog.Invoke(new ShowDialogMethod(form.ShowDialog), progressDialog);
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Error(className, "ShowForm", string.Empty, ex);
            }

            return dr;
        }

        /// <summary>
        /// プログレスダイアログのInvokeメソッド
        /// </summary>
        /// <param name="method"></param>
        /// <returns></returns>
        public object Invoke(Delegate method)
        {
            // Returns null without invoking when no delegate is given or when the dialog cannot be
            // shown.
            if (method == null)
            {
                return null;
            }

            object dr = null;
            try
            {
                lock (lockObject)
                {
                    Visible = true;

                    if (showForm && progressDialog != null && progressDialog.IsHandleCreated)
                    {
                        // Runs the delegate synchronously on the window thread and casts its
                        // return value to DialogResult.
                        dr = (DialogResult)progressDialog.Invoke(method);
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Error(className, "Invoke", string.Empty, ex);
            }

            return dr;
        }

        /// <summary>
        /// プログレスダイアログのInvokeメソッド
        /// </summary>
        /// <param name="method"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public object Invoke(Delegate method, params object[] args)
        {
            if (method == null)
            {
                return null;
            }

            object dr = null;
            try
            {
                lock (lockObject)
                {
                    Visible = true;

                    if (showForm && progressDialog != null && progressDialog.IsHandleCreated)
                    {
                        // The args array is passed unchanged to the delegate on the window thread.
                        dr = (DialogResult)progressDialog.Invoke(method, args);
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Error(className, "Invoke", string.Empty, ex);
            }

            return dr;
        }

        #endregion

        #region Invoke Method

        // ========================================================================
        // ファンクション名: CallUpdateProgress
        // 説明: プログレスバーの更新用メソッドの呼出し
        //
        // 引数: void
        // 戻り値: void
        // ========================================================================
        private void CallUpdateProgress()
        {
            try
            {
                lock (lockObject)
                {
                    // Before Shown or after FormClosing the update is dropped. The stored values
                    // still reach the dialog through progressDialog_Shown when it first appears.
                    if (showForm && progressDialog != null && progressDialog.IsHandleCreated)
                    {
                        // Runs synchronously, so the caller continues only after the dialog has
                        // repainted with the new values.
                        progressDialog.Invoke(new MethodInvoker(UpdateProgressInvoke));
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Error(className, "CallUpdateProgress", string.Empty, ex);
            }
        }
        // ========================================================================
        // ファンクション名: CallClose
        // 説明: プログレスダイアログのクローズ用メソッドの呼出し
        //
        // 引数: void
        // 戻り値: void
        // ========================================================================
        private void CallClose()
        {
            try
            {
                // Reset outside the lock so a signal from an earlier close cannot satisfy this
                // call's wait.
                hideEvent.Reset();
                lock (lockObject)
                {
                    if (showForm && progressDialog != null && progressDialog.IsHandleCreated)
                    {
                        // CloseInvoke runs on the window thread. Closing makes ShowDialog return
                        // there, after which WindowThread disposes the dialog and sets hideEvent.
                        progressDialog.Invoke(new MethodInvoker(CloseInvoke));
                    }
                    else
                    {
                        // With no shown dialog there is nothing to wait for, so the event is set
                        // and the wait below returns at once.
                        hideEvent.Set();
                    }
                }
                // Waiting outside the lock lets WindowThread take lockObject to dispose the
                // dialog. If that does not happen within 3 seconds, the method returns anyway.
                hideEvent.WaitOne(3000, false);
            }
            catch (Exception ex)
            {
                Logging.Error(className, "CallClose", string.Empty, ex);
            }
        }
        /// <summary>
        /// ウィンドウ表示位置の計算
        /// </summary>
        /// <param name="windowSize"></param>
        /// <returns></returns>
        internal static Point GetStartPosition(Size windowSize)
        {
            // ウィンドウ表示位置の計算
            Point location = new Point(0, 0);

            // 自プロセスのメインウィンドウのタイトルを取得する
            Process currentProcess = Process.GetCurrentProcess();
            // The main window title is the key used to find the application's main form among the
            // open forms.
            String title = currentProcess.MainWindowTitle;
            // Only the title is needed, so the Process object is released at once.
            currentProcess.Dispose();

            bool appFlag = false;

            // OpenForms lists the forms open in this process across all threads.
            FormCollection collection = Application.OpenForms;
            // メインウィンドウと同じタイトルの表示中フォームの中央にあわせる
            foreach (Form form in collection)
            {
                // Every visible form whose title matches is checked, and the last match decides
                // the position. For example, a form at (100, 50) sized 800x600 and a window of
                // 400x200 give (100 + 400 - 200, 50 + 300 - 100) = (300, 250).
                if (form.Text == title && form.Visible == true)
                {
                    int x = form.Location.X + (form.Width / 2 - windowSize.Width / 2);
                    int y = form.Location.Y + (form.Height / 2 - windowSize.Height / 2);
                    location = new Point(x, y);
                    appFlag = true;
                }
            }

            // フォームが見つからないなら、画面の中央にする
            if (appFlag == false)
            {
                // Fallback to the centre of the primary screen's working area. For example, a
                // 1920x1040 area and a 400x200 window give (960 - 200, 520 - 100) = (760, 420).
                int height = Screen.PrimaryScreen.WorkingArea.Height;
                int width = Screen.PrimaryScreen.WorkingArea.Width;
                int x = width / 2 - windowSize.Width / 2;
                int y = height / 2 - windowSize.Height / 2;
                location = new Point(x, y);
            }

            return location;
        }
        // ========================================================================
        // ファンクション名: WindowThread
        // 説明:
        // スレッドメソッド
        // ウィンドウ表示を行う
        //
        // 引数: void
        // 戻り値: void
        // ========================================================================
        private void WindowThread()
        {
            try
            {
                // キャプション設定
                String captionString = "";
                // The caption is chosen by command. Commands not listed keep an empty caption
                // unless a custom caption is set.
                switch (commandType)
                {
                    case AsyncCommand.ConvertDictation:
                    case AsyncCommand.StartDNS:
                    case AsyncCommand.StartDNSforTraining:
                        captionString = Glossary.GetStringReplace(1071);
                        break;

                    case AsyncCommand.DeleteDictation:
                    case AsyncCommand.DeleteDocument:
                    case AsyncCommand.DeleteFolder:
                        captionString = Glossary.GetString(1297);
                        break;

                    case AsyncCommand.DoDecryptDictationFile:
                    case AsyncCommand.DoDecryptDocumentFile:
                        captionString = Glossary.GetString(1296);
                        break;

                    case AsyncCommand.DoEncryptDictationFile:
                    case AsyncCommand.DoEncryptDocumentFile:
                        captionString = Glossary.GetString(1300);
                        break;

                    case AsyncCommand.DownloadFromDevice:
                    case AsyncCommand.DownloadFilesFromDevice:
                    case AsyncCommand.AutoDownloadFromDevice:
                        captionString = Glossary.GetString(1298);
                        break;

                    case AsyncCommand.ExportDictationFile:
                    case AsyncCommand.ExportDocumentFile:
                        captionString = Glossary.GetString(1299);
                        break;

                    case AsyncCommand.PasteFile:
                    case AsyncCommand.FileDrop:
                        captionString = Glossary.GetString(1302);
                        break;

                    case AsyncCommand.ImportFile:
                        captionString = Glossary.GetString(1304);
                        break;

                    case AsyncCommand.JoinDictation:
                        captionString = Glossary.GetString(1306);
                        break;

                    case AsyncCommand.SplitDictation:
                        captionString = Glossary.GetString(1309);
                        break;

                    case AsyncCommand.UploadToDevice:
                        captionString = Glossary.GetString(1310);
                        break;
                }

                // アニメーション設定
                String animationString = null;
                // Commands not listed get no animation, which the null check below preserves.
                switch (commandType)
                {
                    case AsyncCommand.DeleteDictation:
                    case AsyncCommand.DeleteDocument:
                    case AsyncCommand.DeleteFolder:
                        animationString = "Animation_FileDelete";
                        break;

                    case AsyncCommand.ImportFile:
                    case AsyncCommand.ExportDictationFile:
                    case AsyncCommand.ExportDocumentFile:
                    case AsyncCommand.PasteFile:
                    case AsyncCommand.FileDrop:
                    case AsyncCommand.UploadToDevice:
                    case AsyncCommand.DownloadFromDevice:
                    case AsyncCommand.DownloadFilesFromDevice:
                    case AsyncCommand.AutoDownloadFromDevice:
                    case AsyncCommand.DoEncryptDictationFile:
                    case AsyncCommand.DoEncryptDocumentFile:
                    case AsyncCommand.DoDecryptDictationFile:
                    case AsyncCommand.DoDecryptDocumentFile:
                    case AsyncCommand.ConvertDictation:
                    case AsyncCommand.StartDNS:
                    case AsyncCommand.StartDNSforTraining:
                        animationString = "Animation_FileCopy";
                        break;

                    case AsyncCommand.JoinDictation:
                        animationString = "Animation_Join";
                        break;

                    case AsyncCommand.SplitDictation:
                        animationString = "Animation_Split";
                        break;
                }

                // CustomCaption never stores null, so any non-empty custom caption replaces the
                // one chosen by command.
                if (caption != string.Empty)
                {
                    captionString = caption;
                }

                // ダイアログ作成
                progressDialog = new ProgressDialog();
                // Caption, style and animation are set only here, from the values current when the
                // thread started.
                progressDialog.Text = captionString;
                progressDialog.Style = style;
                progressDialog.CancelButtonClicked += new EventHandler(progressDialog_CancelButtonClicked);
                if (animationString != null)
                {
                    progressDialog.Animation = Accessor.GetImage(animationString);
                }
                progressDialog.StartPosition = FormStartPosition.Manual;
                // Centred over the main form, or the screen, using the dialog's designed size.
                progressDialog.Location = GetStartPosition(progressDialog.Size);
                // 一番手前に表示させる
                progressDialog.TopMost = true;

                Logging.Debug(className, "WindowThread", "ShowDialog()");
                // Shown and FormClosing drive the showForm flag that every cross-thread call
                // checks before using Invoke.
                progressDialog.Shown += new EventHandler(progressDialog_Shown);
                progressDialog.FormClosing += new FormClosingEventHandler(progressDialog_FormClosing);

                // プログレスダイアログのキャンセルボタンを
                // 表示完了後にfalseにした場合は
                // そのままダウンロードが完了するまでダイアログを閉じない。
                if (commandType == AsyncCommand.DownloadFromDevice)
                {
                    // Only DownloadFromDevice gets this mode. The other download commands keep the
                    // default Cancel button behaviour.
                    progressDialog.CancelButtonManualCloseMode();
                }

                // ==============================
                // ダイアログ表示
                // ==============================
                progressDialog.ShowDialog();

                // Disposal is done under lockObject so a caller checking progressDialog sees
                // either a live dialog or null.
                lock (lockObject)
                {
                    progressDialog.Dispose();
                    progressDialog = null;
                }
            }
            catch (Exception ex)
            {
                Logging.Error(className, "WindowThread", string.Empty, ex);
            }

            // WaitOneで待っているメソッドを開放させる
            hideEvent.Set();
            // Marks the operation cancelled whenever the window goes away, even if the user never
            // pressed Cancel.
            cancelFlag = true;

            // Clearing the reference lets a later Visible = true start a new window thread.
            windowThread = null;
        }

        // ========================================================================
        // ファンクション名: progressDialog_Shown
        // 説明: プログレスバーのイベント
        //
        // 備考: プログレスバーが表示されたときに表示内容を設定してフラグを立て
        // showEventをSetする
        // ========================================================================
        private void progressDialog_Shown(object sender, EventArgs e)
        {
            try
            {
                // Values set before the dialog appeared are applied here on the window thread,
                // because UpdateWindow skips the dialog until showForm is true.
                progressDialog.ProgressBarProperty = valueProgress;
                progressDialog.FromLabelproperty = labelFrom;
                progressDialog.ToLabelProperty = labelTo;
                progressDialog.RemainingLabelProperty = labelRemain;
            }
            catch (Exception ex)
            {
                Logging.Error(className, "progressDialog_Shown", string.Empty, ex);
            }

            // From here on, cross-thread Invoke calls are allowed and the waiting Visible setter
            // is released.
            showForm = true;
            showEvent.Set();
        }

        // ========================================================================
        // ファンクション名: progressDialog_FormClosing
        // 説明: プログレスバーのイベント
        //
        // 備考: プログレスバーがクローズされるときにフラグをおろす
        // ========================================================================
        private void progressDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cleared as closing begins, so Invoke calls arriving after this point are skipped
            // instead of reaching a dialog being torn down.
            showForm = false;
        }

        // ========================================================================
        // ファンクション名: progressDialog_CancelButtonClicked
        // 説明: キャンセルボタンが押されたときにフラグを立てる
        // ========================================================================
        private void progressDialog_CancelButtonClicked(object sender, EventArgs e)
        {
            // Runs on the window thread. The worker observes the flag through Cancel on its own
            // next poll.
            cancelFlag = true;
            Logging.Info(className, "progressDialog_CancelButtonClicked", "Cancel...");
        }

        // ========================================================================
        // ファンクション名: UpdateProgressInvoke
        // 説明: プログレスバーの更新
        //
        // 引数: void
        // 戻り値: void
        // ========================================================================
        private void UpdateProgressInvoke()
        {
            try
            {
                // Style is reapplied on every update, so it can change while the dialog is shown.
                progressDialog.Style = style;
                progressDialog.ProgressBarProperty = valueProgress;
                progressDialog.FromLabelproperty = labelFrom;
                progressDialog.ToLabelProperty = labelTo;
                progressDialog.RemainingLabelProperty = labelRemain;
                // Forces an immediate repaint, because the window thread may not process paint
                // messages before the next update.
                progressDialog.Update();
                progressDialog.TopMost = true;
            }
            catch (Exception ex)
            {
                Logging.Error(className, "UpdateProgressInvoke", string.Empty, ex);
            }
        }

        // ========================================================================
        // ファンクション名: CloseInvoke
        // 説明: プログレスダイアログを閉じる
        //
        // 引数: void
        // 戻り値: void
        // ========================================================================
        private void CloseInvoke()
        {
            try
            {
                // Triggers FormClosing and ends ShowDialog in WindowThread, which then disposes
                // the dialog and sets hideEvent.
                progressDialog.Close();
            }
            catch (Exception ex)
            {
                Logging.Error(className, "CloseInvoke", string.Empty, ex);
            }
        }

        // ========================================================================
        // ファンクション名: ShowMessageBoxInvoke
        // 説明: プログレスダイアログを親としてMessageBoxを表示する
        //
        // 引数: text, caption, buttons, icon
        // 戻り値: DialogResult
        // ========================================================================
        private DialogResult ShowMessageBoxInvoke(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            DialogResult dr = DialogResult.Cancel;
            try
            {
                // Passing the progress dialog as owner keeps the message box in front of the
                // always-on-top progress window.
                dr = MessageBox.Show(progressDialog, text, caption, buttons, icon);
            }
            catch (Exception ex)
            {
                Logging.Error(className, "ShowMessageBoxInvoke", string.Empty, ex);
            }

            // Cancel is returned if showing the box threw.
            return dr;
        }
        #endregion

        #endregion
    }
}

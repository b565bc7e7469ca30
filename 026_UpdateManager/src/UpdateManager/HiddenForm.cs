/*
 * Runs the update manager as a tray icon with no visible window. Callers reach it through a stub
 * registered with UpdateManagerCommon, and each call is moved onto the UI thread with Invoke so
 * that it can return a result. Events from the Model update the tray icon, its tooltip and
 * balloons, and the module list form. A counter of open modal dialogs blocks new commands,
 * auto-close and exit requests while any dialog is open. The form closes itself when the Model has
 * no update data, either after a timeout or right after a command that changed nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DSS.GUIResourceLib;
using DSS.UpdateManagerLibrary;

namespace UpdateManager
{
    public class HiddenForm : UpdateManagerForm
    {
        /// <summary>
        /// These delegates match the Stub_ methods' signatures so that Invoke can re-run those
        /// methods on the UI thread.
        /// </summary>
        private delegate bool CheckUpdateCommand(string packageName, string moduleName, string managementType, string currentVersion, string updateInfoUri, bool showConfirm, bool autoCheck);
        private delegate bool ExecuteCommand(string updataPath, string requestAppPath, string sollatraRestartSwitch);

        /// <summary>
        /// The stub is what InitializeServer registers and UninitializeServer removes. Deriving
        /// from MarshalByRefObject means it is passed by reference across an application-domain
        /// boundary. Each call is forwarded to the owning form.
        /// </summary>
        private class UpdateManagerStub : MarshalByRefObject, IUpdateManager
        {
            private HiddenForm _form;

            public UpdateManagerStub(HiddenForm form)
            {
                _form = form;
            }

            public bool CheckUpdate(string packageName, string moduleName, string managementType, string currentVersion, string updateInfoUri, bool showConfirm, bool autoCheck)
            {
                return _form.Stub_CheckUpdate(packageName, moduleName, managementType, currentVersion, updateInfoUri, showConfirm, autoCheck);
            }

            public bool Execute(string updataPath, string requestAppPath, string sollatraRestartSwitch)
            {
                return _form.Stub_Execute(updataPath, requestAppPath, sollatraRestartSwitch);
            }
        }

        /// <summary>
        /// This counts modal dialogs that are open right now. It is changed only through
        /// Interlocked, and any nonzero value blocks commands, auto-close and exit requests.
        /// </summary>
        private int _cliticalScreen = 0;
        /// <summary>
        /// Index of the next animation frame. animTimer_Tick wraps it back to 0 when it runs past
        /// the frame list.
        /// </summary>
        private int _animIconIndex = 0;
        /// <summary>
        /// The status last applied to the icon. It starts at None, so a first call to
        /// SetIconStatus(None) does nothing.
        /// </summary>
        private ModuleStatus _iconStatus = ModuleStatus.None;
        private UpdateManagerStub _stub;
        private VersionDialog _versionDialog = null;
        private ModuleListForm _moduleListForm = null;
        private ExitReceiver exitReceiver;

        /// <summary>
        /// Commands are accepted only when no modal dialog is open and no download is running.
        /// </summary>
        private bool CanAcceptCommand
        {
            get
            {
                return (_cliticalScreen == 0 && !Model.IsDownloading);
            }
        }

        /// <summary>
        /// Auto-close also requires that the Model holds no pending update data.
        /// </summary>
        private bool CanAutoClose
        {
            get
            {
                return (_cliticalScreen == 0 && !Model.HasUpdata);
            }
        }

        private IconCollection _iconCollection = new IconCollection();
        public IconCollection Icons
        {
            get { return _iconCollection; }
        }

        public HiddenForm()
        {
            InitializeComponent();
            _stub = new UpdateManagerStub(this);

            // The exit window is created here, before Load, so that another process can find it
            // for the whole lifetime of the form.
            exitReceiver = new ExitReceiver();
            exitReceiver.ReceiveExit += new EventHandler(exitReceiver_ReceiveExit);
        }

        private void HiddenForm_Load(object sender, EventArgs e)
        {
            _versionDialog = new VersionDialog();
            _moduleListForm = new ModuleListForm();

            versionToolStripMenuItem.Text = Glossary.GetString(20007);
            showToolStripMenuItem.Text = Glossary.GetString(20006);
            exitToolStripMenuItem.Text = Glossary.GetString(20005);

            Model.DownloadConfim += new DownloadConfimEventHandler(Model_DownloadConfirm);
            Model.DownloadNothing += new DownloadNothingEventHandler(Model_DownloadNoting);
            Model.ModuleDeleted += new ModuleDeletedEventHandler(Model_ModuleDeleted);
            Model.StatusChanged += new StatusChangedEventHandler(Model_StatusChanged);
            Model.InProgress += new InProgressEventHandler(Model_InProgress);
            Model.UpdateBegin += new UpdateBeginEventHandler(Model_UpdateBegin);
            Model.UpdateEnd += new UpdateEndEventHandler(Model_UpdateEnd);

            // If the server cannot be registered, the form closes before Restore runs and before
            // the tray icon is shown.
            if (!UpdateManagerCommon.InitializeServer(_stub, "100"))
            {
                Close();
                return;
            }
            Model.Restore();
            notifyIcon.Visible = true;
            // In test mode, ShowDialog blocks Load until the test form is closed. The self-close
            // check only runs after that.
            if (Model.IsTestMode)
            {
                Form testForm = new TestForm();
                testForm.ShowDialog(this);
            }

            if (CanAutoClose)
            {
                SetSelfCloseTimeout(Model.SelfCloseTimeout);
            }
        }

        private void HiddenForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Removes the stub registration so that callers are not routed to a form that is
            // closing.
            UpdateManagerCommon.UninitializeServer(_stub);
        }

        private void EnterCliticalScreen()
        {
            System.Threading.Interlocked.Increment(ref _cliticalScreen);
        }

        private void LeaveCriticalScreen()
        {
            System.Threading.Interlocked.Decrement(ref _cliticalScreen);
        }

        /// <summary>
        /// Returns true only when the user answers Yes. The counter goes up inside the try, so the
        /// finally always takes it back down, even if the dialog throws.
        /// </summary>
        private bool Model_DownloadConfirm(ModuleInformation info, string language, string descriptionFilePath, string styleSheetFilePath)
        {
            var dr = false;
            try
            {
                EnterCliticalScreen();
                var dialog = new DownloadConfirmDialog();
                dialog.Language = language;
                dialog.DescriptionFilePath = descriptionFilePath;
                dialog.StyleSheetFilePath = styleSheetFilePath;
                dialog.StartPosition = FormStartPosition.CenterScreen;
                dr = ((dialog.ShowDialog()) == DialogResult.Yes);
            }
            finally
            {
                LeaveCriticalScreen();
            }
            return dr;
        }

        /// <summary>
        /// The counter is raised even when autoCheck is set and no dialog is shown, so the same
        /// rules hold in both cases.
        /// </summary>
        private void Model_DownloadNoting(bool isSoftware, bool autoCheck)
        {
            try
            {
                EnterCliticalScreen();
                if (!autoCheck)
                {
                    var dlgNoting = new DownloadNothingDialog(isSoftware);
                    dlgNoting.ShowDialog();
                }
            }
            finally
            {
                LeaveCriticalScreen();
            }
        }

        /// <summary>
        /// After a module is removed, the form closes if no dialog is open and no update data
        /// remains.
        /// </summary>
        private void Model_ModuleDeleted(string hash)
        {
            if ((_moduleListForm != null) && (!_moduleListForm.IsDisposed))
            {
                _moduleListForm.Model_ModuleDeleted(hash);
            }

            if (CanAutoClose)
            {
                Close();
            }
        }

        /// <summary>
        /// BeginInvoke requeues the call on the UI thread without blocking the thread that raised
        /// the event. For example, end with Completed shows an info balloon and end with Failed
        /// shows an error balloon. Other statuses show no balloon.
        /// </summary>
        private void Model_StatusChanged(ModuleInformation info, ModuleStatus status, int failCount, bool end)
        {
            if (InvokeRequired)
            {
                StatusChangedEventHandler dgt = Model_StatusChanged;
                BeginInvoke(dgt, info, status, failCount, end);
                return;
            }

            SetIconStatus(status);
            UpdateToolTipText(status, info.Progress);

            if ((_moduleListForm != null) && (!_moduleListForm.IsDisposed))
            {
                _moduleListForm.Model_StatusChanged(info, status, failCount, end);
            }
            if (end)
            {
                try
                {
                    switch (status)
                    {
                        case ModuleStatus.Completed:
                            notifyIcon.ShowBalloonTip(30, Glossary.GetString(20008), Glossary.GetString(20018), ToolTipIcon.Info); 
                            break;
                        case ModuleStatus.Failed:
                            notifyIcon.ShowBalloonTip(30, Glossary.GetString(20008), Glossary.GetString(20017), ToolTipIcon.Error);
                            break;
                    }
                }
                catch (System.Exception ex)
                {
                    // ShowBalloonTip有可能异常, 目前发现异常的原因不明.
                }
            }

        }

        /// <summary>
        /// The tooltip takes its status from info.Status but its percentage from the progress
        /// argument of this event.
        /// </summary>
        private void Model_InProgress(ModuleInformation info, int progress, long curSize, long totalSize)
        {
            if (InvokeRequired)
            {
                InProgressEventHandler dgt = Model_InProgress;
                BeginInvoke(dgt, info, progress, curSize, totalSize);
                return;
            }
            UpdateToolTipText(info.Status, progress);
            if ((_moduleListForm != null) && (!_moduleListForm.IsDisposed))
            {
                _moduleListForm.Model_InProgress(info, progress, curSize, totalSize);
            }
        }

        /// <summary>
        /// This tells the module list form to refresh its buttons and shows a balloon that the
        /// update has begun.
        /// </summary>
        private void Model_UpdateBegin(ModuleInformation info, string restartPath)
        {
            if (InvokeRequired)
            {
                UpdateBeginEventHandler dgt = Model_UpdateBegin;
                BeginInvoke(dgt, info, restartPath);
                return;
            }
            if (_moduleListForm != null)
            {
                _moduleListForm.UpdateButtons();
            }

            try
            {
                notifyIcon.ShowBalloonTip(30, Glossary.GetString(20008), Glossary.GetString(20041), ToolTipIcon.Info);
            }
            catch (System.Exception ex)
            {
                // ShowBalloonTip有可能异常, 目前发现异常的原因不明.
            }
        }

        /// <summary>
        /// WaitForEndOfExecute(-1) waits with no time limit, and it does so on the UI thread. A
        /// software-update package closes MainForm. Any other package is deleted from the Model on
        /// exit code 0. On any other code it shows an error box and brings the module list forward.
        /// </summary>
        private void Model_UpdateEnd(ModuleInformation info, string restartPath, int exitCode)
        {
            if (InvokeRequired)
            {
                UpdateEndEventHandler dgt = Model_UpdateEnd;
                BeginInvoke(dgt, info, restartPath, exitCode);
                return;
            }
            // 等待退出
            info.WaitForEndOfExecute(-1);
            // 判断是否是自我更新包
            if (info.IsSoftwareUpdata)
            {
                // 直接退出
                MainForm.Close();
                return;
            }
            else
            {
                // 判断是否成功
                if (IsFirmUpSucceeded(exitCode))
                {
                    Model.Delete(info.Hash);
                    return;
                }
                // 不成功, 提示一下.
                MessageBox.Show(Glossary.GetString(20045), Glossary.GetString(20008), MessageBoxButtons.OK, MessageBoxIcon.Error);
                if ((_moduleListForm != null) && (!_moduleListForm.IsDisposed))
                {
                    if (!_moduleListForm.Visible)
                    {
                        _moduleListForm.Show();
                    }
                    _moduleListForm.BringToFront();
                    _moduleListForm.Activate();
                    _moduleListForm.UpdateButtons();
                }
            }
        }

        /// <summary>
        /// Only 0 counts as success. For example, 1 or -1 leads to the error box in
        /// Model_UpdateEnd.
        /// </summary>
        private bool IsFirmUpSucceeded(int exitCode)
        {
            if (exitCode == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// An unchanged status returns early, so the animation is not restarted on every status
        /// event. None also clears the tooltip text.
        /// </summary>
        public void SetIconStatus(ModuleStatus status)
        {
            if (_iconStatus == status)
            {
                return;
            }
            // The new status is stored before the switch, so a status without an icon also
            // becomes current while leaving the icon unchanged.
            _iconStatus = status;

            switch (status)
            {
                case ModuleStatus.None:
                    animTimer.Stop();
                    notifyIcon.Icon = null;
                    notifyIcon.Text = string.Empty;
                    return;
                case ModuleStatus.Suspended:
                    animTimer.Stop();
                    notifyIcon.Icon = _iconCollection.PauseIcon;
                    return;
                case ModuleStatus.Completed:
                    animTimer.Stop();
                    notifyIcon.Icon = _iconCollection.SuccessIcon;
                    return;
                case ModuleStatus.Failed:
                    animTimer.Stop();
                    notifyIcon.Icon = _iconCollection.ErrorIcon;
                    return;
                case ModuleStatus.Downloading:
                    animTimer.Start();
                    _animIconIndex = 0;
                    // “动画计时器”需要启动后才触发事件。
                    animTimer_Tick(animTimer, EventArgs.Empty);
                    return;
                default:
                    return;
            }
        }

        /// <summary>
        /// With 16 frames, index 16 wraps to 0. The second check leaves the icon unchanged when the
        /// frame list is empty.
        /// </summary>
        private void animTimer_Tick(object sender, EventArgs e)
        {
            if (_animIconIndex >= _iconCollection.AnimIcon.Count)
            {
                _animIconIndex = 0;
            }
            if(_animIconIndex < _iconCollection.AnimIcon.Count)
            {
                notifyIcon.Icon = _iconCollection.AnimIcon[_animIconIndex++];
            }
        }

        /// <summary>
        /// A timeout of 0 queues the close check for the UI thread's next message pass. A positive
        /// value sets the timer interval in milliseconds. A negative value never schedules a
        /// self-close.
        /// </summary>
        private void SetSelfCloseTimeout(int timeout)
        {
            if (timeout == 0)
            {
                EventHandler dgt = selfCloseTimer_Tick;
                BeginInvoke(dgt, selfCloseTimer, EventArgs.Empty);
                return;
            }
            if (timeout > 0)
            {
                selfCloseTimer.Interval = timeout;
                selfCloseTimer.Start();
            }
        }

        /// <summary>
        /// Stopping the timer first makes each tick fire only once. The close is skipped if update
        /// data arrived in the meantime.
        /// </summary>
        private void selfCloseTimer_Tick(object sender, EventArgs e)
        {
            selfCloseTimer.Stop();
            if (!Model.HasUpdata)
            {
                Close();
            }
        }

        private void iconMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            
        }

        /// <summary>
        /// The list form is created once in Load and reused. Here it is only shown and activated,
        /// never recreated.
        /// </summary>
        private void showToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if ((_moduleListForm != null) && (!_moduleListForm.IsDisposed))
            {
                if (!_moduleListForm.Visible)
                {
                    _moduleListForm.Show();
                }
                _moduleListForm.BringToFront();
                _moduleListForm.Activate(); 
            }
        }

        private void versionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if ((_versionDialog != null) && (!_versionDialog.IsDisposed))
            {
                if (!_versionDialog.Visible)
                {
                    _versionDialog.Show();
                }
                _versionDialog.BringToFront();
                _versionDialog.Activate(); 
            }
        }

        /// <summary>
        /// Exit and the software-update path in Model_UpdateEnd both close MainForm rather than
        /// this form directly.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MainForm.Close();
        }

        // “通知图标”双击事件
        private void notifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            showToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// A call from another thread runs on the UI thread and reports the check's result; the
        /// self-close is queued, as closing waits for the pipe's thread that waits here.
        /// </summary>
        public bool Stub_CheckUpdate(string packageName, string moduleName, string managementType, string currentVersion, string updateInfoUri, bool showConfirm, bool autoCheck)
        {
            if (InvokeRequired)
            {
                CheckUpdateCommand cuc = Stub_CheckUpdate;
                // Invoke is synchronous, so the caller's thread waits for the UI thread's result.
                return (bool)Invoke(cuc, packageName, moduleName, managementType, currentVersion, updateInfoUri, showConfirm, autoCheck);
            }

            // Stops a pending self-close so that the form does not close while this command runs.
            selfCloseTimer.Stop();
            // Checking IsDownloading before CanAcceptCommand lets a busy download show a balloon.
            // An open dialog, in contrast, rejects the call silently.
            if (Model.IsDownloading)
            {
                notifyIcon.ShowBalloonTip(30, Glossary.GetString(20008), Glossary.GetString(20020), ToolTipIcon.Info);
                return false;
            }
            if (!CanAcceptCommand)
            {
                return false;
            }
            bool isDataChange = Model.CheckUpdate(packageName, moduleName, managementType, currentVersion, updateInfoUri, showConfirm, autoCheck);
            if (!isDataChange && CanAutoClose)
            {
                // Close is queued instead of called, so this call returns its result first.
                BeginInvoke(new MethodInvoker(Close));
            }

            return isDataChange;
        }

        /// <summary>
        /// Like CheckUpdate, a cross-thread call reports the outcome and the self-close is queued.
        /// </summary>
        private bool Stub_Execute(string updataPath, string requestAppPath, string sollatraRestartSwitch)
        {
            if (InvokeRequired)
            {
                ExecuteCommand exc = Stub_Execute;
                // Invoke blocks the calling thread until the UI thread returns the result.
                return (bool)Invoke(exc, updataPath, requestAppPath, sollatraRestartSwitch);
            }

            selfCloseTimer.Stop();
            // After this check the dialog count is 0, so CanAutoClose is false only when the Model
            // has update data. Execution runs only in that case.
            if (!CanAcceptCommand)
            {
                return false;
            }

            if (CanAutoClose)
            {
                BeginInvoke(new MethodInvoker(Close));
                return false;
            }
            else
            {
                Model.ExecutePath(updataPath, requestAppPath, sollatraRestartSwitch);
                return true;
            }
        }

        /// <summary>
        /// Statuses other than the four below produce empty text. The Text property is assigned
        /// only when it changes. For example, Downloading at 42 formats string 20014 with 42.
        /// </summary>
        private void UpdateToolTipText(ModuleStatus status, int progress)
        {
            string tipText = string.Empty;
            switch(status)
            {
                case ModuleStatus.Downloading:
                    tipText = String.Format(Glossary.GetString(20014), progress);
                    break;
                case ModuleStatus.Completed:
                    tipText = Glossary.GetString(20016);
                    break;
                case ModuleStatus.Failed:
                    tipText = Glossary.GetString(20015);
                    break;
                case ModuleStatus.Suspended:
                    tipText = Glossary.GetString(20034);
                    break;
            }
            if(notifyIcon.Text != tipText)
            {
                notifyIcon.Text = tipText;
            }
        }

        /// <summary>
        /// An exit request that arrives while a dialog is open is dropped, not deferred.
        /// </summary>
        private void exitReceiver_ReceiveExit(object sender, System.EventArgs e)
        {
            if(_cliticalScreen == 0)
            {
                Close();
            }
        }

        /// <summary>
        /// The owned forms and the icon collection are released here whatever the disposing flag
        /// is. Setting _iconCollection to null makes a second call skip it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if ((_moduleListForm != null) && (!_moduleListForm.IsDisposed))
            {
                _moduleListForm.Dispose();
            }
            if ((_versionDialog != null) && (!_versionDialog.IsDisposed))
            {
                _versionDialog.Dispose();
            }
            if (_iconCollection != null)
            {
                _iconCollection.Dispose();
                _iconCollection = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The menu texts set here are replaced in Load by Glossary strings. The selfCloseTimer
        /// interval is replaced by SetSelfCloseTimeout when a positive timeout is used.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.iconMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.showToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.versionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.animTimer = new System.Windows.Forms.Timer(this.components);
            this.selfCloseTimer = new System.Windows.Forms.Timer(this.components);
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.iconMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // notifyIcon
            // 
            this.notifyIcon.ContextMenuStrip = this.iconMenuStrip;
            this.notifyIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseDoubleClick);
            // 
            // iconMenuStrip
            // 
            this.iconMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showToolStripMenuItem,
            this.versionToolStripMenuItem,
            this.toolStripSeparator1,
            this.exitToolStripMenuItem});
            this.iconMenuStrip.Name = "iconMenuStrip";
            this.iconMenuStrip.Size = new System.Drawing.Size(110, 76);
            this.iconMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.iconMenuStrip_Opening);
            // 
            // showToolStripMenuItem
            // 
            this.showToolStripMenuItem.Name = "showToolStripMenuItem";
            this.showToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.showToolStripMenuItem.Text = "Show";
            this.showToolStripMenuItem.Click += new System.EventHandler(this.showToolStripMenuItem_Click);
            // 
            // versionToolStripMenuItem
            // 
            this.versionToolStripMenuItem.Name = "versionToolStripMenuItem";
            this.versionToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.versionToolStripMenuItem.Text = "Version";
            this.versionToolStripMenuItem.Click += new System.EventHandler(this.versionToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // animTimer
            // 
            this.animTimer.Tick += new System.EventHandler(this.animTimer_Tick);
            // 
            // selfCloseTimer
            // 
            this.selfCloseTimer.Interval = 10;
            this.selfCloseTimer.Tick += new System.EventHandler(this.selfCloseTimer_Tick);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(106, 6);
            // 
            // HiddenForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(228, 89);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HiddenForm";
            this.ShowInTaskbar = false;
            this.Text = "HiddenForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HiddenForm_FormClosing);
            this.Load += new System.EventHandler(this.HiddenForm_Load);
            this.iconMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// Holds the notify icon, timers and menu created in InitializeComponent, and Dispose
        /// disposes it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.NotifyIcon notifyIcon;
        private System.Windows.Forms.Timer animTimer;
        private System.Windows.Forms.Timer selfCloseTimer;
        private System.Windows.Forms.ContextMenuStrip iconMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem versionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        #endregion

    }

    /// <summary>
    /// Loads the status bitmaps and 16 animation frames from resources, converts each one to an
    /// Icon, and frees their native handles in Dispose. After Dispose the Icon objects remain, but
    /// their handles are destroyed, so they must not be shown again.
    /// </summary>
    public class IconCollection : IDisposable
    {
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern bool DestroyIcon(IntPtr handle);

        public Icon SuccessIcon
        {
            get { return _successIcon; }
        }
        private Icon _successIcon;

        public Icon ErrorIcon
        {
            get { return _errorIcon; }
        }
        private Icon _errorIcon;

        public Icon PauseIcon
        {
            get { return _pauseIcon; }
        }
        private Icon _pauseIcon;

        public List<Icon> AnimIcon
        {
            get { return _animIcon; }
        }
        private List<Icon> _animIcon = new List<Icon>();

        public IconCollection()
        {
            _successIcon = LoadIconFromResource("DownloadCompleted");
            _errorIcon = LoadIconFromResource("DownloadError");
            _pauseIcon = LoadIconFromResource("DownloadPause");
            string[] rcNames = new string[] {
                "Ani_01", "Ani_02",
                "Ani_03", "Ani_04",
                "Ani_05", "Ani_06",
                "Ani_07", "Ani_08",
                "Ani_09", "Ani_10",
                "Ani_11", "Ani_12",
                "Ani_13", "Ani_14",
                "Ani_15", "Ani_16"
            };
            foreach (string rcName in rcNames)
            {
                _animIcon.Add(LoadIconFromResource(rcName));
            }
        }

        public void Dispose()
        {
            SafeDestroyIcon(_successIcon);
            SafeDestroyIcon(_errorIcon);
            SafeDestroyIcon(_pauseIcon);
            foreach (Icon icon in _animIcon)
            {
                SafeDestroyIcon(icon);
            }
        }

        /// <summary>
        /// GetHicon creates a new native icon handle. Icon.FromHandle does not take ownership of
        /// that handle, so SafeDestroyIcon must release it.
        /// </summary>
        private Icon LoadIconFromResource(string name)
        {
            object obj = UpdateManager.Properties.Resources.ResourceManager.GetObject(name, UpdateManager.Properties.Resources.Culture);

            Bitmap bmp = (Bitmap)obj;
            // 直接使用系统的“HICON”会导致无法析构。因为系统返回的可能是同一张的引用。
            Icon icon = Icon.FromHandle(bmp.GetHicon());
            return icon;
        }

        /// <summary>
        /// MakeTransparent changes the bitmap returned by the resource manager before it is
        /// converted, turning pixels of clr transparent.
        /// </summary>
        private Icon LoadIconFromResource(string name, Color clr)
        {
            object obj = UpdateManager.Properties.Resources.ResourceManager.GetObject(name, UpdateManager.Properties.Resources.Culture);
            Bitmap bmp = (Bitmap)obj;
            bmp.MakeTransparent(clr);
            // 直接使用系统的“HICON”会导致无法析构。因为系统返回的可能是同一张的引用。
            Icon icon = Icon.FromHandle(bmp.GetHicon());
            return icon;
        }

        /// <summary>
        /// Skips null icons and zero handles, so an icon that was never loaded is not passed to
        /// DestroyIcon.
        /// </summary>
        private void SafeDestroyIcon(Icon icon)
        {
            if ((icon != null) && (icon.Handle != IntPtr.Zero))
            {
                DestroyIcon(icon.Handle);
            }
        }
    }
}

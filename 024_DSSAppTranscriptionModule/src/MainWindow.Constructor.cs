/*
 * Builds the transcription main window in one long constructor that runs startup in a fixed order.
 * It checks a special folder, places and shows a splash screen, creates the shared UtilDataManager
 * instance, loads the glossary, and checks the license and option state. It then runs the
 * auto-update check, builds the designer controls and wires menus, toolbars and the work area's
 * events. Several early failures show a glossary message where one can be shown, then call Close
 * and return, leaving the rest unconfigured. Each phase is timed, logged with a rising checkpoint
 * number and followed by a splash progress update, while CommonMethods statics such as
 * LicenseType, ShowMainWindow and CanWriteProfile carry decisions from early steps to later ones.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;

using DSS.GUIControlLib;
using DSS.GUIResourceLib;
using DSS.DeviceOperation;
using DSS.UtilityLib;
using DSS.WorkflowLib;
using DSS.FileOperationLib;
using OptionManagement;
using ModuleType = OptionManagement.ModuleType;

namespace DSS.App.TranscriptionModule
{
    using Log = DSS.GUIControlLib.Log;
    /// <summary>
    /// MainWindow
    /// </summary>
    public partial class MainWindow : System.Windows.Forms.Form
    {
        /// <summary>
        /// Takes the playback connection, which is stored at once and, when not null, subscribed to
        /// for show, hide and restore demands near the end of the constructor. A null connection
        /// simply skips that wiring.
        /// </summary>
        public MainWindow(WorkflowLib.ConnectionPlaybackControl connection)
        {
            // One stopwatch is reused for every phase: Reset and Start before a phase, Stop and
            // log after it. Each logged elapsed time therefore covers only that phase, not the
            // time since the constructor began.
            Stopwatch sw_ = new Stopwatch();

            // Checkpoint counter embedded in each phase's timing log line and post-incremented
            // there, so the phases log as 1, 2, 3 and so on in the order they run.
            int ctCheckPoint = 1;

            sw_.Reset();
            sw_.Start();
            //
            string sFolderPath;
            // The out parameter carries the folder path even when the check fails, and it is
            // appended to the error text after a line break so the message names the folder
            // concerned.
            if (!IsSpecialFolderAvailable(out sFolderPath))
            {
                // The message box is shown only if InitGlossay succeeds, because its text and
                // caption come from Glossary. If the glossary cannot be loaded, the window still
                // closes, just without a message.
                if (InitGlossay())
                {
                    MessageBox.Show(
                                Glossary.GetString(3407) + "\r\n"
                                + sFolderPath, Glossary.GetString(1038),
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // Close followed by return abandons the constructor, so nothing after this point
                // runs, including InitializeComponent and every event subscription.
                Close();
                return;
            }

            // Kept in a field here, but its events are subscribed only much later, after the work
            // area has been initialized.
            connectionPlayBack = connection;

            // SPORT-1198 対応
            splush = new Splush(ModuleType.Transcription);
            Point point = Point.Empty;
            // GetPointForMainWindow fills point and returns a value that is cast to int. Exactly
            // -100000 is treated as failure to obtain the main window information and stops
            // startup; any other value lets the splash be placed at point.
            if ((int)CommonMethods.GetPointForMainWindow(ModuleType.Transcription, out point) == -100000)
            {
                Log.Output(Log.LogType.kERR, "Transcription.MainWindow", "MainWindow", "MainWindow情報を取得できない。アプリを起動しない");

                if (InitGlossay())
                {
                    MessageBox.Show(Glossary.GetString(3406), Glossary.GetString(1038),
                           MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                Close();
                return;
            }
            // The splash is positioned before Show, so it first appears at the computed point
            // instead of moving after it becomes visible.
            splush.SetSplashPosition(point);
            splush.Show();

            sw_.Stop();
            Log.Output(Log.LogType.kINFO, "Transcription.MainWindow", "MainWindow", $"起動時間計測:{ctCheckPoint++} = {sw_.Elapsed}");
            // splush is passed by ref, so SetProgressPos may reassign the reference. Across the
            // constructor the progress values are 1, 3, 5, 10, 45, 50, 60, 80, 90 and 100, always
            // rising.
            SetProgressPos(ref splush, 1);

            sw_.Reset();
            sw_.Start();
            try
            {
                // CreateInstance must succeed before any GetInstance call below. Any exception is
                // caught, reported with the same glossary entry as the position failure, and ends
                // startup.
                UtilDataManager.CreateInstance(ModuleType.Transcription, true);
            }
            catch (Exception)
            {
                //TM-00274 ResourceExeptionとしてアプリ起動時のみcatchするように追記
                if (InitGlossay())
                {
                    MessageBox.Show(Glossary.GetString(3406), Glossary.GetString(1038),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                Close();
                return;
            }

            // The running product version and the start time are written into the application
            // status and saved with SetApplicationStatus only when that status object exists. A
            // null status skips all three steps without a message.
            if (UtilDataManager.GetInstance().CfgApplicationStatus != null)
            {
                UtilDataManager.GetInstance().CfgApplicationStatus.strModuleVersion = Application.ProductVersion;
                UtilDataManager.GetInstance().CfgApplicationStatus.dtLastStartedDateTime = DateTime.Now;
                UtilDataManager.GetInstance().SetApplicationStatus();
            }
            
            DSSSystemSoundControl.GetDSSSystemSoundControl().StartControlSystemSound();
                       
            // Unlike the earlier calls, which ran only on failure paths, this one is mandatory. On
            // failure there is no text to show, so the failure is only logged before closing.
            // Every later Glossary.GetString call relies on this check having passed.
            if (!InitGlossay())
            {
                Log.Output(Log.LogType.kERR, "Transcription.MainWindow", "MainWindow", "取得した文字列が空文字。アプリを起動しない");
                Close();
                return;
            }

            // The license type is determined once and cached in CommonMethods.LicenseType. Every
            // later license decision in this constructor reads the cached value, including the
            // service start, LMStart and the workgroup menu removal.
            CommonMethods.LicenseType = CommonMethods.LicenseCheck();

            if(CommonMethods.LicenseType == CommonMethods.LicenseCheckType.LicenseManager)
            {
                // For the license-manager type, a helper for the named service is created, asked
                // to start it and disposed right after. This happens before the server information
                // is merged and before LMStart is called further down.
                ServiceHelper helper = new ServiceHelper("UAService");
                helper.StartService();
                helper.Dispose();
            }

            if (CommonMethods.LicenseType == CommonMethods.LicenseCheckType.LicenseManager)
            {
                MergeLicenseServerInfo();
            }

            UtilDataManager.GetInstance().ShowInfIfThereis();
            UtilDataManager.GetInstance().UpdateFolderDefaultName();

            toolBarInfo = new ToolBarInfo();

            // Both option objects are required. OptionOtherData later supplies the icon size and
            // is handed to the auto-updater by ref. If either object is null, startup stops with
            // an error message.
            OptionOtherData = UtilDataManager.GetInstance().UserOtherSettings;
            optionMainData = UtilDataManager.GetInstance().UserMainWindow;

            if (OptionOtherData == null || optionMainData == null)
            {
                Log.Output(Log.LogType.kERR, "Transcription.MainWindow", "MainWindow", "OptionDataが取得できない。アプリを起動しない");
                // The glossary is known to be loaded here because of the earlier mandatory check,
                // so no InitGlossay guard precedes this message.
                MessageBox.Show(Glossary.GetString(3406), Glossary.GetString(1038),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                return;
            }

            // The option manager's flags are tested in a fixed priority: folder existence,
            // repository write permission, repository assignment, then open-file writing. Only the
            // first failing condition produces a warning, and startup continues in every case. A
            // null manager skips all of these checks.
            OptionManager optionManager = UtilDataManager.GetInstance().OptionManager;
            if (optionManager != null)
            {
                if (optionManager.FolderExist == false)
                {
                    //フォルダ作成失敗の場合
                    string strMsg = Glossary.GetString(3345);

                    MessageBox.Show(strMsg, Glossary.GetString(2804),
                                       MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (optionManager.RepositoryWriteEnabled == false)
                {
                    //ディレクトリ書き込み権限なしの場合
                    string strMsg = Glossary.GetString(3346);

                    MessageBox.Show(strMsg, Glossary.GetString(2804),
                                       MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (!optionManager.RepositorySuccess)
                {
                    //設定先のレポジトリの振り分けが出来ない場合
                    string strMsg = Glossary.GetString(3344);
                    // When repository assignment failed and the path change also failed, a
                    // different glossary entry replaces the default message text.
                    if (!optionManager.RepositoryPathChangeSuccess)
                    {
                        strMsg = Glossary.GetString(3108);
                    }

                    MessageBox.Show(strMsg, Glossary.GetString(2804),
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (!optionManager.WriteOpenFileSuccess)
                {
                    //Open設定物書き込み失敗の場合は、profile保存させない。
                    string strMsg = Glossary.GetString(3347);
                    MessageBox.Show(strMsg, Glossary.GetString(2804),
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // Only this failure has a lasting effect: CanWriteProfile is cleared so that
                    // profiles are not saved later. The other branches only warn.
                    CommonMethods.CanWriteProfile = false;
                }
            }

            CfgWfDownload cfgDl = UtilDataManager.GetInstance().CfgDownload;
            CommonMethods.CallingModule callModule = CommonMethods.GetCallingModule();
            // The window is kept hidden only when all three conditions hold: the job-handling
            // caller launched the module, the auto-download option is exactly 1, and the storage
            // check passes. Because of short-circuit evaluation, cfgDl is read only for the
            // job-handling caller. An option value of 0, for example, leaves ShowMainWindow
            // unchanged.
            if (callModule == CommonMethods.CallingModule.JobhandlingCall &&
                cfgDl.uiAutoDownloadOptionDoNotDisplayTheMainWindow == 1 &&
                CommonMethods.StorageExistenceCheck())
            {
                CommonMethods.ShowMainWindow = false;
            }

            // This test reads the static flag whatever set it, not just the branch above. A hidden
            // start means the window is minimized and left out of the taskbar.
            if (!CommonMethods.ShowMainWindow)
            {
                this.WindowState = FormWindowState.Minimized;
                this.ShowInTaskbar = false;
            }

            sw_.Stop();
            Log.Output(Log.LogType.kINFO, "Transcription.MainWindow", "MainWindow", $"起動時間計測:{ctCheckPoint++} = {sw_.Elapsed}");
            SetProgressPos(ref splush, 3);

            sw_.Reset();
            sw_.Start();

            if (CommonMethods.LicenseType == CommonMethods.LicenseCheckType.UltraAdmin)
            {
                // LicenseInit runs only while the UDP wrapper reports that it is not yet
                // initialized, so it is not repeated once InitCheck is set.
                if (!UDPWrapper.InitCheck)
                {
                    Log.Output(Log.LogType.kINFO, "Transcription.MainWindow", "MainWindow", "LicenseCheckのタイプがUDP");
                    UDPWrapper WrapperInstance = CommonMethods.GetUDPWrapper();
                    WrapperInstance.LicenseInit(UDPWrapper.ModuleType.Transcription);
                }
            }
            else if (CommonMethods.LicenseType == CommonMethods.LicenseCheckType.LicenseManager)
            {
                Log.Output(Log.LogType.kINFO, "Transcription.MainWindow", "MainWindow", "LicenseCheckのタイプがLicenseManager");
                LMwrapper WrapperInstance = CommonMethods.GetLMWrapper();
                // LMStart runs after the service start and server-info merge performed earlier for
                // the same license type.
                WrapperInstance.LMStart();
            }
            else
            {
                // Any other license type is only logged, and startup continues without starting a
                // license wrapper.
                Log.Output(Log.LogType.kINFO, "Transcription.MainWindow", "MainWindow", "LicenseCheckのタイプがUnKnown");
            }

            sw_.Stop();
            Log.Output(Log.LogType.kINFO, "Transcription.MainWindow", "MainWindow", $"起動時間計測:{ctCheckPoint++} = {sw_.Elapsed}");
            SetProgressPos(ref splush, 5);
            
            sw_.Reset();
            sw_.Start();

            Log.Output(Log.LogType.kINFO, "Transcription.MainWindow", "MainWindow", "自動アップデートチェック");
            // A true result means the application must exit for the update. OptionOtherData is
            // passed by ref, so the updater can change or replace the option object the form
            // holds.
            if (AutoUpdater.ExecuteAutoSoftwareUpdate(ModuleType.Transcription, ref OptionOtherData))
            {
                Log.Output(Log.LogType.kINFO, "Transcription.MainWindow", "MainWindow", "自動アップデートのためアプリケーション終了");
                // 表示していない画面の位置・大きさは保存しない(Init で復元する前の値になる)
                CommonMethods.ShowMainWindow = false;
                Close();
                return;
            }

            // The remote session mode decides whether a warning appears. Local only logs. Each
            // remote mode warns, with its own glossary entry, when neither the client driver nor
            // the server VD is enabled, and either one being enabled suppresses the warning.
            // Startup continues in all modes.
            if (RemoteSession.Session == RemoteMode.Local)
            {
                Log.Output(Log.LogType.kINFO, "Transcription.MainWindow", "MainWindow", "RemoteSession=Local");
            }
            else if (RemoteSession.Session == RemoteMode.Citrix)
            {
                Log.Output(Log.LogType.kINFO, "Transcription.MainWindow", "MainWindow", "RemoteSession=Citrix");
                if (!RemoteSession.EnableClientDriver && !RemoteSession.EnableServerVD)
                {
                    MessageBox.Show(Glossary.GetString(2994), Glossary.GetString(1038),
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else if (RemoteSession.Session == RemoteMode.Remote)
            {
                Log.Output(Log.LogType.kINFO, "Transcription.MainWindow", "MainWindow", "RemoteSession=TerminalService");
                if (!RemoteSession.EnableClientDriver && !RemoteSession.EnableServerVD)
                {
                    MessageBox.Show(Glossary.GetString(2995), Glossary.GetString(1038),
                                   MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            sw_.Stop();
            Log.Output(Log.LogType.kINFO, "Transcription.MainWindow", "MainWindow", $"起動時間計測:{ctCheckPoint++} = {sw_.Elapsed}");
            SetProgressPos(ref splush, 10);

            // A second stopwatch times three sub-steps individually: the device controller, the
            // codec check and InitializeComponent. Meanwhile sw_ keeps timing the whole phase, and
            // the sub timings are logged without a checkpoint number.
            Stopwatch sub_sw_ = new Stopwatch();
            sw_.Reset();
            sw_.Start();

            sub_sw_.Reset();
            sub_sw_.Start();
            // SPORT-1000 対応
            DeviceController devCtl = DeviceController.GetInstance();
            // A null device controller only produces a warning. Startup goes on, so the rest of
            // the window is built without a device controller.
            if (devCtl == null)
            {
                MessageBox.Show(Glossary.GetString(3112), Glossary.GetString(2784),
                              MessageBoxButtons.OK,
                              MessageBoxIcon.Warning);
            }
            sub_sw_.Stop();
            Log.Output(Log.LogType.kINFO, "Transcription.MainWindow", "MainWindow", $"起動時間計測(Sub):{sub_sw_.Elapsed}");

            sub_sw_.Reset();
            sub_sw_.Start();
            CodecFilterChecker.CheckCodecAndFilterRegistered();
            sub_sw_.Stop();
            Log.Output(Log.LogType.kINFO, "Transcription.MainWindow", "MainWindow", $"起動時間計測(Sub):{sub_sw_.Elapsed}");

            sub_sw_.Reset();
            sub_sw_.Start();
            // InitializeComponent has to come before every reference below to menus, toolbars,
            // wkaDataField and the other designer controls.
            InitializeComponent();
            sub_sw_.Stop();
            Log.Output(Log.LogType.kINFO, "Transcription.MainWindow", "MainWindow", $"起動時間計測(Sub):{sub_sw_.Elapsed}");

            // コンポーネント名を設定
            this.Name = "MainWindow";

            // GetCommandLineArgs always puts the program's file name first, so the array is never
            // empty. Indexing its last element is therefore valid even with no extra arguments.
            string[] cmds = Environment.GetCommandLineArgs();
            var paYA_name_ = cmds[cmds.Length - 1];

            wkaDataField.StatusStripBar = this.tmStatusbar;
            this.Icon = Accessor.GetIcon("Icon_TM");

            sw_.Stop();
            Log.Output(Log.LogType.kINFO, "Transcription.MainWindow", "MainWindow", $"起動時間計測:{ctCheckPoint++} = {sw_.Elapsed}");            
            SetProgressPos(ref splush, 45);

            sw_.Reset();
            sw_.Start();

            this.isDebugMode = IsDebugMode();
            this.Text = GetTitleBaseString();

            CommonMethods.CreateErrorMessages();

            // メニュー文字列初期化
            InitializeMenuText();

            //アカウントマネージャー
            if (CommonMethods.LicenseType != CommonMethods.LicenseCheckType.LicenseManager)
            {
                // The workgroup menu is removed for every license type except the license manager,
                // using the cached type. It stays only where the license manager path above was
                // taken.
                this.menuStrip1.Items.Remove(workgroupMenuItem);
            }

            SetMenuIcon();

            // SetMailProfile is also subscribed later to the tools ProfileRefresh event. This call
            // sets the initial state, and the event keeps it current.
            SetMailProfile();

            // ツールバー文字列初期化
            InitializeToolBarText();
                      
            // Icon size mapping: null options or a value of 0 give small icons, and 1 gives large
            // ones. Any other value never calls ChangeIconSize, leaving the current size in place.
            if (OptionOtherData == null)
            {
                ChangeIconSize(CommonMethods.IconSize.Small);
            }
            else if (OptionOtherData.uiIconSize == 0)
            {
                ChangeIconSize(CommonMethods.IconSize.Small);
            }
            else if (OptionOtherData.uiIconSize == 1)
            {
                ChangeIconSize(CommonMethods.IconSize.Large);
            }

            // Sets the initial enabled state of tool items. The same method is attached below to
            // the toolbar refresh, tool item refresh, folder change and reset check events, so it
            // must tolerate repeated calls.
            ToolItem_Enable();

            Create_ContextMenu();
            this.fileMenuItem.DropDown.Items[0].ImageTransparentColor = Color.FromArgb(0, 255, 255);
            StandardToolbar.Items[0].ImageTransparentColor = Color.FromArgb(0, 255, 255);

            // Each item of these nine menu drop-downs and the three toolbars gets silver (192,
            // 192, 192) as its image transparent color, so pixels of that color are drawn as
            // transparent.
            for (int i = 0; i < this.fileMenuItem.DropDown.Items.Count; i++)
            {
                this.fileMenuItem.DropDown.Items[i].ImageTransparentColor = Color.FromArgb(192, 192, 192);
            }
            for (int i = 0; i < this.editMenuItem.DropDown.Items.Count; i++)
            {
                this.editMenuItem.DropDown.Items[i].ImageTransparentColor = Color.FromArgb(192, 192, 192);
            }
            for (int i = 0; i < this.viewMenuItem.DropDown.Items.Count; i++)
            {
                this.viewMenuItem.DropDown.Items[i].ImageTransparentColor = Color.FromArgb(192, 192, 192);
            }
            for (int i = 0; i < this.playMenuItem.DropDown.Items.Count; i++)
            {
                this.playMenuItem.DropDown.Items[i].ImageTransparentColor = Color.FromArgb(192, 192, 192);
            }
            for (int i = 0; i < this.toolsMenuItem.DropDown.Items.Count; i++)
            {
                this.toolsMenuItem.DropDown.Items[i].ImageTransparentColor = Color.FromArgb(192, 192, 192);
            }
            for (int i = 0; i < this.deviceMenuItem.DropDown.Items.Count; i++)
            {
                this.deviceMenuItem.DropDown.Items[i].ImageTransparentColor = Color.FromArgb(192, 192, 192);
            }
            for (int i = 0; i < this.helpMenuItem.DropDown.Items.Count; i++)
            {
                this.helpMenuItem.DropDown.Items[i].ImageTransparentColor = Color.FromArgb(192, 192, 192);
            }
            for (int i = 0; i < this.selectSpeakerMenuItem.DropDown.Items.Count; i++)
            {
                this.selectSpeakerMenuItem.DropDown.Items[i].ImageTransparentColor = Color.FromArgb(192, 192, 192);
            }
            for (int i = 0; i < this.folderMenuItem.DropDown.Items.Count; i++)
            {
                this.folderMenuItem.DropDown.Items[i].ImageTransparentColor = Color.FromArgb(192, 192, 192);
            }
            for (int i = 0; i < this.StandardToolbar.Items.Count; i++)
            {
                this.StandardToolbar.Items[i].ImageTransparentColor = Color.FromArgb(192, 192, 192);
            }
            for (int i = 0; i < this.editToolbar.Items.Count; i++)
            {
                this.editToolbar.Items[i].ImageTransparentColor = Color.FromArgb(192, 192, 192);
            }
            for (int i = 0; i < this.MailToolbar.Items.Count; i++)
            {
                this.MailToolbar.Items[i].ImageTransparentColor = Color.FromArgb(192, 192, 192);
            }

            sw_.Stop();
            Log.Output(Log.LogType.kINFO, "Transcription.MainWindow", "MainWindow", $"起動時間計測:{ctCheckPoint++} = {sw_.Elapsed}");            
            SetProgressPos(ref splush, 50);

            sw_.Reset();
            sw_.Start();

            this.standardToolbarMenuItem.Checked = true;
            this.editToolbarMenuItem.Checked = true;
            this.emailFTPToolbarMenuItem.Checked = true;
            this.statusBarMenuItem.Checked = true;

            // SPORT-462 Manage the check status of a subwindow(sendAndReceive).
            this.stereoMenuItem.Checked = true;
            // The send-and-receive check mark is set on both the menu item and the toolbar
            // drop-down item, so the two entries start in agreement.
            this.dropDownsendAndReceiveMenuItem.Checked = true;
            this.tsbSendAndReceiveToolStripMenuItem.Checked = true;
            this.embeddedMenuItem.Checked = true;          

            // Only the first entry of the email submit menu is checked, together with the first
            // entry of the split button. The guard counts only the menu, so the split button must
            // have a first entry whenever the menu does, and both entries must be
            // ToolStripMenuItem for the casts.
            if (submitForEmailMenuItem.DropDownItems.Count >= 1)
            {
                ToolStripMenuItem item1 = (ToolStripMenuItem)submitForEmailMenuItem.DropDownItems[0];
                item1.Checked = true;
                ToolStripMenuItem item2 = (ToolStripMenuItem)SubmitEMailSplitButton.DropDownItems[0];
                item2.Checked = true;
            }

            // Filter and inline clicks use normal event subscription, while starting transcription
            // is assigned as a single handler property. Assigning that property again would
            // replace the handler rather than add a second one.
            wkaDataField.ContentsListsGridlines.ContentsFilter.Click += new System.EventHandler(this.ContentsFilter_Click);
            wkaDataField.ContentsListsGridlines.ContentsInline.Click += new System.EventHandler(this.ContentsInline_Click);
            wkaDataField.ContentsListsGridlines.StartTranscriptionHandler = new System.EventHandler(this.startTranscriptionMenuItem_Click);

            // ProcessCmdKeyメソッドのフックを登録する
            controlPanel = _tspiControlPanel.ControlPanelControl;
            controlPanel.ShowInsertOverButton = false;
            controlPanel.ShowMicButton = false;
            controlPanel.ShowToolButton = false;
            controlPanel.ShowStatusButton = false;
            controlPanel.ShowFinifshedButton = false;
            controlPanel.ShowPendingButton = false;
            controlPanel.ShowInstructionCommentButton = false;
            controlPanel.ShowStopButton = false;
            controlPanel.ShowRecodeButton = false;
            controlPanel.ShowRecodeVerbalButton = false;
            controlPanel.ShowTransciribeBarButton = false;
            controlPanel.ShowUserCustomizeButton = false;

            // Keys reaching the control panel are handed to this form's ProcessCmdKey, so the
            // form's command handling applies to them too.
            controlPanel.ProcessCmdKeyToDivert =
                new DSS.GUIControlLib.ControlPanel.ProcessCmdKeyToDivertDelegate(this.ProcessCmdKey);

            // Saved option data is restored only for a visible start. It is skipped when the
            // window starts hidden.
            if (CommonMethods.ShowMainWindow)
            {
                RestoreOptionManagerData();
            }

            // The play, file and view event objects all share the single control panel taken from
            // the tool strip item.
            wkaDataField.PlayEvent.ControlPanel = controlPanel;
            wkaDataField.FileEvent.ControlPanel = controlPanel;
            wkaDataField.ViewEvent.ControlPanel = controlPanel;

            // These three are plain delegate assignments, unlike the += subscriptions below, so
            // each replaces any handler set before.
            wkaDataField.CellClickEvent = this.MainWindow_CellClick;
            wkaDataField.SelectionChangedEvent = this.MainWindow_SelectionChanged;
            wkaDataField.AfterSelectEvent = this.DSSTreeView_AfterSelect;
            wkaDataField.ToolBarCustomized += new EventHandler(wkaDataField_ToolBarCustomized);

            wkaDataField.ToolbarRefresh += new DSS.GUIControlLib.PaneBase.ToolbarRefreshEvent(ToolItem_Enable);
            wkaDataField.ToolsEvent.ProfileRefresh += new ToolsEventOperation.MailEvent(SetMailProfile);

            RestoreToolBar();

            // コンテキストメニューのイベント登録
            SetContextMenuHandler();

            sw_.Stop();
            Log.Output(Log.LogType.kINFO, "Transcription.MainWindow", "MainWindow", $"起動時間計測:{ctCheckPoint++} = {sw_.Elapsed}");
            SetProgressPos(ref splush, 60);

            sw_.Reset();
            sw_.Start();
            // Work area initialization is its own timed phase, between progress 60 and 80. The
            // handlers assigned above are already in place when it runs, and the remaining
            // subscriptions follow it.
            this.wkaDataField.Initialize();
            sw_.Stop();
            Log.Output(Log.LogType.kINFO, "Transcription.MainWindow", "MainWindow", $"起動時間計測:{ctCheckPoint++} = {sw_.Elapsed}");
            SetProgressPos(ref splush, 80);

            sw_.Reset();
            sw_.Start();
            // The demand handlers are attached before RequestCloseWindow is called, so any show,
            // hide or restore demand raised from then on reaches this form.
            if (connectionPlayBack != null)
            {
                connectionPlayBack.DemandedShowWindow  += new System.EventHandler(this.connectionPlayBack_DemandedShowWindow);
                connectionPlayBack.DemandedHideWindow += new System.EventHandler(connectionPlayBack_DemandedHideWindow);
                connectionPlayBack.DemandedRestoreWindow += new System.EventHandler(connectionPlayBack_DemandedRestoreWindow);

                // 起動時間短縮対応
                connectionPlayBack.RequestCloseWindow();
            }

            wkaDataField.ToolsEvent.HotkeyRefresh += new EventOperation.HotkeyRefreshEvent(ShortcutRefreshEvent);
            wkaDataField.ToolsEvent.toolItemRefreshEvent += new ToolsEventOperation.ToolItemEvent(ToolItem_Enable);
            wkaDataField.ContentsListsGridlines.selectionChangedEvent += new EventHandler(ToolItemDummy);
            wkaDataField.InformationGridlines.selectionChangedEvent += new EventHandler(ToolItemDummy);
            wkaDataField.ViewEvent.toolbarRefresh += new ViewEventOperation.ToolbarRefresh(ChangeIconSize);

            wkaDataField.AddDevice += new EventHandler(MainWindow_AddDevice);
            wkaDataField.DeleteDevice += new EventHandler(MainWindow_DeleteDevice);

            // NetworkAvailabilityChanged is a static framework event. This subscription therefore
            // lives as long as the process unless it is removed, and it routes availability
            // changes to the tools event object.
            System.Net.NetworkInformation.NetworkChange.NetworkAvailabilityChanged += new System.Net.NetworkInformation.NetworkAvailabilityChangedEventHandler(wkaDataField.ToolsEvent.ChangeNetWork);

            // 初期化時にメニューコマンドなどでfileOperationを確実に使用できるようにしておく
            this.fileOperation = DSS.GUIControlLib.AppCoreModule.GetFileOperation();
            // When no file operation object is available, none of these handlers are attached.
            // Otherwise each of the seven event operation objects receives every asynchronous
            // command completion, while synchronous command errors go only to the file event
            // object.
            if (this.fileOperation != null)
            {
                // 非同期系処理終了制御用イベントハンドラをセット
                fileOperation.AsyncCommandConmpleted += new AsyncCommandCompletedEventHandler(wkaDataField.FileEvent.ComandSpecEvent);
                fileOperation.AsyncCommandConmpleted += new AsyncCommandCompletedEventHandler(wkaDataField.EditEvent.ComandSpecEvent);
                fileOperation.AsyncCommandConmpleted += new AsyncCommandCompletedEventHandler(wkaDataField.ViewEvent.ComandSpecEvent);
                fileOperation.AsyncCommandConmpleted += new AsyncCommandCompletedEventHandler(wkaDataField.ToolsEvent.ComandSpecEvent);
                fileOperation.AsyncCommandConmpleted += new AsyncCommandCompletedEventHandler(wkaDataField.DeviceEvent.ComandSpecEvent);
                fileOperation.AsyncCommandConmpleted += new AsyncCommandCompletedEventHandler(wkaDataField.FolderEvent.ComandSpecEvent);
                fileOperation.AsyncCommandConmpleted += new AsyncCommandCompletedEventHandler(wkaDataField.HelpEvent.ComandSpecEvent);

                // SPORT-1057 本体からtp2のトランスフォーム処理中に文字列の抜けが発生する不具合修正 start
                fileOperation.SyncCommandError += new SyncCommandErrorEventHandler(wkaDataField.FileEvent.SyncComandErrorEvent);
                // SPORT-1057 本体からtp2のトランスフォーム処理中に文字列の抜けが発生する不具合修正 end
            }
            wkaDataField.ChangeFolder += new DSS.GUIControlLib.WorkArea.ChangeFolderEvent(ToolItem_Enable);
            wkaDataField.ParentFormMain = this;

            CustomToolList = new List<DSS.GUIControlLib.CustomToolStlipMenuItem>();

            wkaDataField.ViewEvent.dictationTreeView.ChangeFolder += new DSS.GUIControlLib.WorkArea.ChangeFolderEvent(dictationTreeView_ChangeFolder);

            // The device tree's add and delete events are both routed to DropDownCancell.
            wkaDataField.ViewEvent.deviceTreeView.DeleteDeviceEvent +=new DSS.GUIControlLib.DeviceTreeView.DeleteDeviceEventHandler(DropDownCancell);
            wkaDataField.ViewEvent.deviceTreeView.AddDeviceEvent += new DSS.GUIControlLib.DeviceTreeView.AddDeviceEventHandler(DropDownCancell);

            wkaDataField.ToolsEvent.MailStart += new ToolsEventOperation.MailEvent(MailStartControl);
            wkaDataField.ToolsEvent.MailEnd += new ToolsEventOperation.MailEvent(MailEndControl);

            wkaDataField.mainHide += new EventHandler(wkaDataField_MainHide);

            StandardToolbar.AllowItemReorder = true;
            editToolbar.AllowItemReorder = true;
            MailToolbar.AllowItemReorder = true;

            sw_.Stop();
            Log.Output(Log.LogType.kINFO, "Transcription.MainWindow", "MainWindow", $"起動時間計測:{ctCheckPoint++} = {sw_.Elapsed}");
            SetProgressPos(ref splush, 90);

            sw_.Reset();
            sw_.Start();
            wkaDataField.HelpEvent.GetHelpTextPath();

            CreateDefaultTemplate();
      
            // FormClosing is attached only here, so the early Close calls above happen before
            // MainWindow_FormClosing is subscribed.
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainWindow_FormClosing);
            wkaDataField.PlayEvent.resetCheck += new PlayEventOperation.resetCommandCheck(ToolItem_Enable);
            wkaDataField.PlayEvent.PlayButtonEventOperation.ParentControl = this.playbackControlPanel;
            wkaDataField.StatusBarChange += new ItemStatusChangedEventHandler(wkaDataField_StatusBarChange);
            wkaDataField.PlayEvent.PlayButtonEventOperation.InformationWindow_Closed += new EventHandler(PlayButtonEventOperation_InformationWindowClosed);
            wkaDataField.ToolsEvent.toolItemRefreshEvent += new ToolsEventOperation.ToolItemEvent(ToolItem_Enable);
            wkaDataField.PlayEvent.PlayButtonEventOperation.UpdateStateWrapper += new EventHandler(MainWindow_SelectSpeakerDisplaySwitch);
            wkaDataField.PlayEvent.PlayButtonEventOperation.UpdateInstructionCommentPlay += new EventHandler(playButtonEvent_UpdateInstructionCommentPlay);

            // The OLE settings handler is invoked directly with a null sender and null event
            // arguments, so it must not rely on either.
            this.oleSettings_Click(null, null);

            // SPORT-917 対応 一括転記処理中は録音ボタンを押せない問題
            wkaDataField.ToolsEvent.SelectProfileChange += new ToolsEventOperation.ToolItemEvent(ToolsEvent_SelectProfileChange);

            wkaDataField.ToolsEvent.SendAndreceiveCompEvent += new ToolsEventOperation.ToolItemEvent(SendAndReceiveCheckOn);
            
            wkaDataField.ViewEvent.PropertyViewEvent += new EventHandler(propertyWindowMenuItem_Click);
            wkaDataField.UpdateDevcieEvent += new WorkArea.UpdateDevice(SelectSpeakerButtonEnable);

            // Both handlers are called once right after being subscribed, so the initial state is
            // set now and later events keep it updated.
            SendAndReceiveCheckOn();
            ToolsEvent_SelectProfileChange(); // SPORT-917 対応 一括転記処理中は録音ボタンを押せない問題

            sw_.Stop();
            Log.Output(Log.LogType.kINFO, "Transcription.MainWindow", "MainWindow", $"起動時間計測:{ctCheckPoint++} = {sw_.Elapsed}");
            SetProgressPos(ref splush, 100);

            sw_.Reset();
            sw_.Start();

            wkaDataField.ToolsEvent.SetStartHotkey();

            // Cut, copy and paste start disabled until later code enables them.
            this.cutMenuItem.Enabled = false;
            this.copyMenuItem.Enabled = false;
            this.pasteMenuItem.Enabled = false;

            // Init runs after the option data and toolbars are restored. The three
            // visibility-change handlers below are attached only afterwards, so visibility changes
            // made during Init do not reach them.
            Init();

            wkaDataField.FolderNavigationVisibleChange += new DSS.GUIControlLib.WorkArea.VisibleChangeEventHandler(WorkArea_FolderNavigationVisibleChange);
            wkaDataField.PropertyWindowVisibleChange += new DSS.GUIControlLib.WorkArea.VisibleChangeEventHandler(WorkArea_PropertyWindowVisibleChange);
            wkaDataField.InformationWindowVisibleChange += new DSS.GUIControlLib.WorkArea.VisibleChangeEventHandler(WorkArea_InformationWindowVisibleChange);

            // Captured before the SizeChanged handler is attached, so it records the window state
            // as Init left it, for example Minimized for a hidden start unless Init changed it.
            preMinimizeState = this.WindowState;
            this.SizeChanged += new System.EventHandler(this.MainWindow_Size);

            sw_.Stop();
            // This last phase has no splash update, since progress already reached 100 in the
            // previous phase.
            Log.Output(Log.LogType.kINFO, "Transcription.MainWindow", "MainWindow", $"起動時間計測:{ctCheckPoint++} = {sw_.Elapsed}");

            Log.Output(Log.LogType.kINFO, "Transcription.MainWindow", "MainWindow", "コンストラクタ終了");
        }        
    }
}

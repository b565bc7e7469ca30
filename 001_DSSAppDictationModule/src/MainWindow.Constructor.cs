/*
 * Builds the dictation module's main window in one long constructor that runs its startup checks
 * in a fixed order and only then builds and wires up the interface. Each check that cannot be
 * passed calls Close and returns, and every such return happens before InitializeComponent, so an
 * aborted instance never gets its controls. The later part localizes menus and toolbar buttons
 * from the glossary and hides control-panel buttons. It then subscribes this form to events of the
 * work area, the playback connection, the file operation and the control panel. A stopwatch logs
 * each stage with a running number, and the splash progress bar moves 1, 3, 5, 10, 45, 65, 70, 90,
 * 100 as stages finish.
 */
using DSS.GUIControlLib;
using OptionManagement;
using System;

namespace DSS.App.DictationModule
{
	// DSS.Log (a namespace of DSS.dll) would hide the GUIControlLib Log class for this namespace.
	using Log = DSS.GUIControlLib.Log;

    /// <summary>
    /// ÉÅÉCÉìï“é∏âÊñ ÇÃ
    /// </summary>
    public partial class MainWindow : System.Windows.Forms.Form
    {
        #region ÉRÉìÉXÉgÉâÉNÉ^

        /// <summary>
        /// ÉRÉìÉXÉgÉâÉNÉ^
        /// </summary>
        /// <param name="connection">playback connectionÉNÉâÉX</param>
        public MainWindow(DSS.WorkflowLib.ConnectionPlaybackControl connection)
            : base()
        {
            // Begins with no pending wait process; other members of the partial class read
            // nowProcess.
            nowProcess = WaitProcess.NonProcess;
            // swatch times one startup stage at a time: after each stage it is stopped, its
            // elapsed time is logged under the running number No (1 through 10), and it is reset
            // and restarted for the next stage.
            System.Diagnostics.Stopwatch swatch = new System.Diagnostics.Stopwatch();
            int No = 1;
            swatch.Reset();
            swatch.Start();
            string errorFolder = null;
            // When a required special folder is unavailable, errorFolder holds the folder that
            // failed and is shown on its own line under the error text; startup stops here before
            // anything else is created.
            if (!IsSpecialFolderAvailable(out errorFolder))
            {
                // The glossary must be loaded before any localized message can be shown, so each
                // early failure only shows its message box when InitGlossay succeeds and otherwise
                // closes without a message.
                if (InitGlossay())

                    System.Windows.Forms.MessageBox.Show(DSS.GUIResourceLib.Glossary.GetString(3407) +
                                                    "\r\n" + errorFolder, DSS.GUIResourceLib.Glossary.GetString(1038),
                                                    System.Windows.Forms.MessageBoxButtons.OK,
                                                    System.Windows.Forms.MessageBoxIcon.Error);
                // Close and return end the constructor, so the connection, splash and all later
                // fields stay unset for this instance.
                this.Close();
                return;

            }

            // Kept in a field so the playback connection's show, hide and restore requests can be
            // subscribed later and RequestCloseWindow can be called on it.
            this.connectionPlayBack = connection;

            // The splash is created before the long work below so the user sees progress; it
            // receives its position from the window-placement lookup that follows.
            splush = new Splush(OptionManagement.ModuleType.DictationModule);
            System.Drawing.Point position = System.Drawing.Point.Empty;


            // The returned value is only checked against -100000, which aborts startup; in every
            // other case the out parameter position is where the splash is placed.
            Int32 temp = (Int32)CommonMethods.GetPointForMainWindow(OptionManagement.ModuleType.DictationModule, out position);
            if (temp == -100000)
            {
                Log.Output(Log.LogType.Error, "DictationModule.MainWindow", "MainWindow", "MainWindow情報を取得できない。アプリを起動しない");
                if (InitGlossay())
                    System.Windows.Forms.MessageBox.Show(DSS.GUIResourceLib.Glossary.GetString(3406), DSS.GUIResourceLib.Glossary.GetString(1038),
                         System.Windows.Forms.MessageBoxButtons.OK,
                         System.Windows.Forms.MessageBoxIcon.Error);

                this.Close();
                return;
            }
            // Must precede Show so the splash appears at the stored main-window position instead
            // of moving after it is displayed.
            this.splush.SetSplashPosition(position);

            this.splush.Show();

            swatch.Stop();
            // Logs stage 1 (folder check, splash setup), then moves the splash progress to 1.
            DSS.GUIControlLib.Log.Output(DSS.GUIControlLib.Log.LogType.Information, "DictationModule.MainWindow", "MainWindow", string.Format("起動時間計測:{0} = {1}", No++, swatch.Elapsed));
            SetProgressPos(ref this.splush, 1);
            swatch.Reset();
            swatch.Start();

            try
            {
                // UtilDataManager is a shared instance that every later GetInstance call depends
                // on; if creating it throws for any reason, startup stops because no settings
                // could be read.
                DSS.GUIControlLib.UtilDataManager.CreateInstance(OptionManagement.ModuleType.DictationModule, true);
            }
            catch (Exception)
            {
                if (InitGlossay())
                    System.Windows.Forms.MessageBox.Show(DSS.GUIResourceLib.Glossary.GetString(3406), DSS.GUIResourceLib.Glossary.GetString(1038),
                         System.Windows.Forms.MessageBoxButtons.OK,
                         System.Windows.Forms.MessageBoxIcon.Error);
                this.Close();
                return;
            }

            // When application status data is present, the module version and the current start
            // time are written into it and persisted with SetApplicationStatus; without that data
            // this step is skipped and startup goes on.
            if (UtilDataManager.GetInstance().CfgApplicationStatus != null)
            {
                UtilDataManager.GetInstance().CfgApplicationStatus.strModuleVersion = System.Windows.Forms.Application.ProductVersion;
                UtilDataManager.GetInstance().CfgApplicationStatus.dtLastStartedDateTime = DateTime.Now;
                UtilDataManager.GetInstance().SetApplicationStatus();
            }

            // This call is the hard requirement: a failed glossary load is logged and the window
            // closes silently, because no localized text would be available for the menus set
            // later.
            if (!InitGlossay())
            {
                Log.Output(Log.LogType.Error, "DictationModule.MainWindow", "MainWindow", "取得した文字列が空文字。アプリを起動しない");

                this.Close();
                return;
            }


            // The license type is stored in the shared CommonMethods.LicenseType, which this
            // constructor reads again for the service start, the license initialization and
            // whether the workgroup menu is kept.
            CommonMethods.LicenseType = CommonMethods.LicenseCheck();
            if (CommonMethods.LicenseType == CommonMethods.LicenseCheckType.LicenseManager)
            {
                // Only under the LicenseManager type is the service named by the string started;
                // the helper is disposed right after the start request.
                UtilityLib.ServiceHelper helper = new UtilityLib.ServiceHelper("UAService");
                helper.StartService();
                helper.Dispose();
            }

            if (CommonMethods.LicenseType == CommonMethods.LicenseCheckType.LicenseManager)
            {
                // Runs after the service start above, again only for the LicenseManager type.
                MergeLicenseServerInfo();
            }

            DSS.GUIControlLib.UtilDataManager.GetInstance().ShowInfIfThereis();
            DSS.GUIControlLib.UtilDataManager.GetInstance().UpdateFolderDefaultName();

            // toolBarInfo is created here so the toolbar restore later in the constructor has
            // somewhere to read from and write to.
            toolBarInfo = new ToolBarInfo();

            this.optionMainData = DSS.GUIControlLib.UtilDataManager.GetInstance().UserMainWindow;
            this.OptionOtherData = DSS.GUIControlLib.UtilDataManager.GetInstance().UserOtherSettings;
            // Both option objects are required; the message box is shown without an InitGlossay
            // guard because the glossary was already loaded successfully above.
            if (this.optionMainData == null || this.OptionOtherData == null)
            {
                Log.Output(Log.LogType.Error, "DictationModule.MainWindow", "MainWindow", "OptionManager情報を取得できない。アプリを起動しない");
                System.Windows.Forms.MessageBox.Show(DSS.GUIResourceLib.Glossary.GetString(3406), DSS.GUIResourceLib.Glossary.GetString(1038),
                           System.Windows.Forms.MessageBoxButtons.OK,
                           System.Windows.Forms.MessageBoxIcon.Error);
                this.Close();
                return;
            }

            OptionManager opManager = DSS.GUIControlLib.UtilDataManager.GetInstance().OptionManager;
            // RestoreOptionManagerData reads the optionManager field before SetMailProfile would set it.
            this.optionManager = opManager;

            // The chain is else-if, so at most one warning is shown: the first failing check among
            // folder existence, repository write permission, repository success and open-file
            // write success. All of these only warn, and startup continues.
            if (opManager != null)
            {
                if (!opManager.FolderExist)
                {
                    String LoadFailedMessage = DSS.GUIResourceLib.Glossary.GetString(3345);
                    System.Windows.Forms.MessageBox.Show(LoadFailedMessage, DSS.GUIResourceLib.Glossary.GetString(2804), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                }
                else if (!opManager.RepositoryWriteEnabled)
                {
                    String LoadFailedMessage = DSS.GUIResourceLib.Glossary.GetString(3346);
                    System.Windows.Forms.MessageBox.Show(LoadFailedMessage, DSS.GUIResourceLib.Glossary.GetString(2804), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                }
                else if (!opManager.RepositorySuccess)
                {
                    String LoadFailedMessage;
                    // A failed repository load picks between two messages depending on whether the
                    // repository path change itself succeeded.
                    if (opManager.RepositoryPathChangeSuccess)
                    {
                        LoadFailedMessage = DSS.GUIResourceLib.Glossary.GetString(3344);
                    }
                    else
                    {
                        LoadFailedMessage = DSS.GUIResourceLib.Glossary.GetString(3108);
                    }
                    System.Windows.Forms.MessageBox.Show(LoadFailedMessage, DSS.GUIResourceLib.Glossary.GetString(2804), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                }
                else if (!opManager.WriteOpenFileSuccess)
                {
                    String LoadFailedMessage = DSS.GUIResourceLib.Glossary.GetString(3347);
                    System.Windows.Forms.MessageBox.Show(LoadFailedMessage, DSS.GUIResourceLib.Glossary.GetString(2804), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

                    // Only the open-file write failure also turns off profile writing, through the
                    // shared CommonMethods.CanWriteProfile flag.
                    CommonMethods.CanWriteProfile = false;
                }
            }



            CfgWfDownload dlSetting = UtilDataManager.GetInstance().CfgDownload;

            // The window starts hidden only when the caller is the WorkFlow module, the
            // auto-download option's value is exactly 1, and the storage check passes; any other
            // case leaves ShowMainWindow as it was.
            CommonMethods.CallingModule callingModule = CommonMethods.GetCallingModule();
            if (CommonMethods.CallingModule.WorkFlow == callingModule)
            {
                if (dlSetting.uiAutoDownloadOptionDoNotDisplayTheMainWindow == 1
                    && DSS.GUIControlLib.CommonMethods.StorageExistenceCheck())
                {
                    CommonMethods.ShowMainWindow = false;
                }
            }

            // A hidden start is done by minimizing and removing the taskbar entry; ShowMainWindow
            // is read again later to skip restoring the option-manager window layout.
            if (!CommonMethods.ShowMainWindow)
            {
                this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
                this.ShowInTaskbar = false;
            }


            swatch.Stop();
            // Logs stage 2 (data manager, license type, option data, hidden-start decision) and
            // moves progress to 3.
            DSS.GUIControlLib.Log.Output(DSS.GUIControlLib.Log.LogType.Information, "DictationModule.MainWindow", "MainWindow", string.Format("起動時間計測:{0} = {1}", No++, swatch.Elapsed));
            SetProgressPos(ref this.splush, 3);
            swatch.Reset();
            swatch.Start();


            if (CommonMethods.LicenseType == CommonMethods.LicenseCheckType.UDP)
            {
                DSS.GUIControlLib.Log.Output(DSS.GUIControlLib.Log.LogType.Information, "DictationModule.MainWindow", "MainWindow", "LicenseCheckのタイプがUDP");

                // UDP license initialization runs only when it has not already been initialized,
                // so a second start in the same process does not repeat LicenseInit.
                if (!UDPWrapper.InitCheck)
                {
                    UDPWrapper udpWrapper = CommonMethods.GetUDPWrapper();
                    udpWrapper.LicenseInit(DSS.GUIControlLib.UDPWrapper.ModuleType.Player);
                }
            }

            else if (CommonMethods.LicenseType == CommonMethods.LicenseCheckType.LicenseManager)
            {
                DSS.GUIControlLib.Log.Output(DSS.GUIControlLib.Log.LogType.Information, "DictationModule.MainWindow", "MainWindow", "LicenseCheckのタイプがLicenseManager");

                // For the LicenseManager type the wrapper is started here, after the service was
                // started and the server info merged earlier in the constructor.
                LMwrapper lmWrapper = CommonMethods.GetLMWrapper();
                lmWrapper.LMStart();
            }
            else
            {
                // An unknown license type is only logged as an error; startup does not stop for
                // it.
                DSS.GUIControlLib.Log.Output(DSS.GUIControlLib.Log.LogType.Error, "DictationModule.MainWindow", "MainWindow", "LicenseCheckのタイプがUnKnown");
            }

            swatch.Stop();
            DSS.GUIControlLib.Log.Output(DSS.GUIControlLib.Log.LogType.Information, "DictationModule.MainWindow", "MainWindow", string.Format("起動時間計測:{0} = {1}", No++, swatch.Elapsed));
            SetProgressPos(ref this.splush, 5);
            swatch.Reset();
            swatch.Start();

            DSS.GUIControlLib.Log.Output(DSS.GUIControlLib.Log.LogType.Information, "DictationModule.MainWindow", "MainWindow", "自動アップデートチェック");
            // OptionOtherData is passed by reference, so the updater can replace the object this
            // form holds; a true result means an update is taking over and the window closes.
            if (DSS.GUIControlLib.AutoUpdater.ExecuteAutoSoftwareUpdate(OptionManagement.ModuleType.DictationModule, ref this.OptionOtherData))
            {
                DSS.GUIControlLib.Log.Output(DSS.GUIControlLib.Log.LogType.Information, "DictationModule.MainWindow", "MainWindow", "自動アップデートのためアプリケーション終了");
                // 表示していない画面の位置・大きさは保存しない(Init で復元する前の値になる)
                CommonMethods.ShowMainWindow = false;
                this.Close();
                return;
            }

            // Local sessions are only logged; for the two other remote modes a warning appears
            // only when neither the client driver nor the server virtual driver is enabled, and
            // startup continues either way.
            if (DSS.WorkflowLib.RemoteSession.Session == DSS.WorkflowLib.RemoteMode.Local)
            {
                DSS.GUIControlLib.Log.Output(DSS.GUIControlLib.Log.LogType.Information, "DictationModule.MainWindow", "MainWindow", "RemoteSession=Local");
            }
            else if (DSS.WorkflowLib.RemoteSession.Session == DSS.WorkflowLib.RemoteMode.Citrix)
            {
                DSS.GUIControlLib.Log.Output(DSS.GUIControlLib.Log.LogType.Information, "DictationModule.MainWindow", "MainWindow", "RemoteSession=Citrix");
                if (!DSS.WorkflowLib.RemoteSession.EnableClientDriver && !DSS.WorkflowLib.RemoteSession.EnableServerVD)
                {
                    System.Windows.Forms.MessageBox.Show(DSS.GUIResourceLib.Glossary.GetString(2994), DSS.GUIResourceLib.Glossary.GetString(1038), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                }
            }
            else if (DSS.WorkflowLib.RemoteSession.Session == DSS.WorkflowLib.RemoteMode.TerminalService)
            {
                DSS.GUIControlLib.Log.Output(DSS.GUIControlLib.Log.LogType.Information, "DictationModule.MainWindow", "MainWindow", "RemoteSession=TerminalService");
                if (!DSS.WorkflowLib.RemoteSession.EnableClientDriver && !DSS.WorkflowLib.RemoteSession.EnableServerVD)
                {
                    System.Windows.Forms.MessageBox.Show(DSS.GUIResourceLib.Glossary.GetString(2995), DSS.GUIResourceLib.Glossary.GetString(1038), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                }
            }

            // RegisterWindowMessage returns the same message id to every process that registers
            // the same string, so the id stored here identifies that message system-wide.
            _uintRegisterUpdateMessage = DSS.GUIControlLib.OptionDialog.Win32Api.RegisterWindowMessage(cREGISTER_WINDOW_MESSAGE);




            swatch.Stop();
            // Logs stage 4 (license start, update check, remote-session check) and moves progress
            // to 10.
            DSS.GUIControlLib.Log.Output(DSS.GUIControlLib.Log.LogType.Information, "DictationModule.MainWindow", "MainWindow", string.Format("起動時間計測:{0} = {1}", No++, swatch.Elapsed));
            SetProgressPos(ref this.splush, 10);


            // The current method is captured once and passed to OutputLog with the numbered
            // markers below, so the log shows how far the device and codec steps got.
            System.Reflection.MethodBase nowMethodTrace = System.Reflection.MethodBase.GetCurrentMethod();

            OutputLog(DSS.GUIControlLib.Log.LogType.Information, nowMethodTrace, "##### 1");



            // swatch2 times sub-steps inside stage 5: the device controller lookup, the codec and
            // filter check, and InitializeComponent, each logged without a stage number.
            System.Diagnostics.Stopwatch swatch2 = new System.Diagnostics.Stopwatch();
            swatch.Reset();
            swatch.Start();
            swatch2.Reset();
            swatch2.Start();
            OutputLog(DSS.GUIControlLib.Log.LogType.Information, nowMethodTrace, "##### 2");
            DSS.DeviceOperation.DeviceController deviceController = DSS.DeviceOperation.DeviceController.GetInstance();
            // A missing device controller only brings up a warning; the window still starts
            // without it.
            if (deviceController == null)
            {
                OutputLog(DSS.GUIControlLib.Log.LogType.Information, nowMethodTrace, "##### 2-1");
                System.Windows.Forms.MessageBox.Show(DSS.GUIResourceLib.Glossary.GetString(3112), DSS.GUIResourceLib.Glossary.GetString(2784), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }

            OutputLog(DSS.GUIControlLib.Log.LogType.Information, nowMethodTrace, "##### 3");
            swatch2.Stop();
            DSS.GUIControlLib.Log.Output(DSS.GUIControlLib.Log.LogType.Information, "DictationModule.MainWindow", "MainWindow", string.Format("起動時間計測(Sub):{0}", swatch2.Elapsed));
            swatch2.Reset();
            swatch2.Start();

            DSS.GUIControlLib.CodecFilterChecker.CheckCodecAndFilterRegistered();
            swatch2.Stop();
            DSS.GUIControlLib.Log.Output(DSS.GUIControlLib.Log.LogType.Information, "DictationModule.MainWindow", "MainWindow", string.Format("起動時間計測(Sub):{0}", swatch2.Elapsed));
            swatch2.Reset();
            swatch2.Start();

            // CustomToolList must exist before InitializeComponent runs.
            CustomToolList = new System.Collections.Generic.List<DSS.GUIControlLib.CustomToolStlipMenuItem>();

            UnitDebug.Write("DictationModule.MainWindow", "MainWindow", "コンストラクタコールチェック", true);
            // The first line after which the designer controls exist; every menu item, toolbar and
            // the work area used below depend on this call, which is why all early exits happen
            // before it.
            InitializeComponent();
            swatch2.Stop();
            DSS.GUIControlLib.Log.Output(DSS.GUIControlLib.Log.LogType.Information, "DictationModule.MainWindow", "MainWindow", string.Format("起動時間計測(Sub):{0}", swatch2.Elapsed));
            // Setting Name after InitializeComponent overrides whatever name the designer code
            // assigned.
            this.Name = "MainWindow";
            swatch.Stop();
            // Logs stage 5 (device, codecs, component creation) and moves progress to 45.
            DSS.GUIControlLib.Log.Output(DSS.GUIControlLib.Log.LogType.Information, "DictationModule.MainWindow", "MainWindow", string.Format("起動時間計測:{0} = {1}", No++, swatch.Elapsed));
            SetProgressPos(ref this.splush, 45);


            swatch.Reset();
            swatch.Start();

            isDebugMode = IsDebugMode();

            this.Text = GetTitleBaseString();

            // Error message texts are created here, after the glossary has been loaded.
            DSS.GUIControlLib.CommonMethods.CreateErrorMessages();

            fileMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1610);


            // Items that open a dialog get "..." appended to the glossary text;
            // ImageTransparentColor makes pixels of that gray render as transparent.
            newDictationMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1211) + "...";
            newDictationMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("DM_TM_Icon_TB_NewDictation_22");
            newDictationMenuItem.ImageTransparentColor = System.Drawing.Color.FromArgb(192, 192, 192);
            editDictationMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1043) + "...";
            editDictationMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("DM_TM_Icon_TB_EditDictation_22");
            convertDictationMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1071) + "...";
            convertDictationMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("DM_TM_Icon_TB_ConvertFileFormat_22");
            startVoiceRecognitionMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1101);
            startVoiceRecognitionMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("DM_TM_Icon_TB_StartVoiceRecognition_22");
            importDictationMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1086) + "...";
            importDictationMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("DM_TM_Icon_TB_Import_22");
            exportDictationMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1082);
            exportDictationMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("DM_TM_Icon_TB_Export_22");
            splitMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1098) + "...";
            splitMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("DM_TM_Icon_TB_Split_22");
            joinMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1089) + "...";
            joinMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("DM_TM_Icon_TB_Join_22");
            encryptMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1081);
            encryptMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("DM_TM_Icon_TB_Encrypt_22");
            decryptMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1075);
            decryptMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("DM_TM_Icon_TB_Decrypt_22");
            openDocumentMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1627) + "...";
            openDocumentMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("DM_TM_Icon_TB_OpenDocumet_22");
            associateWithDocumentMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1589) + "...";
            associateWithDocumentMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("DM_TM_Icon_TB_AssociateDocument_22");
            removeAssociationWithDocumentMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1636);
            removeAssociationWithDocumentMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("DM_TM_Icon_TB_RemoveAssosiation_22");
            editJobDataMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1034);
            editJobDataMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("DM_TM_Icon_TB_EditJobData_22");
            changeStatusMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1069) + "...";
            changeStatusMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("DM_TM_Icon_TB_ChangeStatus_22");

            exitMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1608);


            folderMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1563);

            newFolderMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1621) + "...";
            newFolderMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("DM_TM_Icon_TB_NewFolder_22");
            addFolderMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1588) + "...";
            addFolderMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("DM_TM_Icon_TB_AddFolder_22");
            removeFolderMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1637);
            removeFolderMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("DM_TM_Icon_TB_RemoveFolder_22");

            renameFolderMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1639);
            renameFolderMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("DM_TM_Icon_TB_RenameFolder_22");

            folderSettingsMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1083) + "...";
            folderSettingsMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("DM_TM_Icon_TB_FolderSettings_22");


            editMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1079);
            cutMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1074);
            cutMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("DM_TM_Icon_TB_Cut_22");
            copyMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1072);
            copyMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("DM_TM_Icon_TB_Copy_22");
            pasteMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1093);
            pasteMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("DM_TM_Icon_TB_Paste_22");
            deleteMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1076);
            deleteMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("DM_TM_Icon_TB_Delete_22");
            selectAllMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1642);

            copyToFolderMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1073) + "...";
            copyToFolderMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("DM_TM_Icon_TB_CopyToFolder_22"); ;
            moveToFolderMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1091) + "...";
            moveToFolderMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("DM_TM_Icon_TB_MoveToFolder_22"); ;

            viewMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1652);
            switchToPlaybackControlWindowMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1168);
            switchToPlaybackControlWindowMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("DM_TM_Icon_TB_ViewPlaybackWindow_22");
            folderNavigationMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1612);
            propertyWindowMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1634);
            informationWindowMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1615);
            toolBarMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1648);

            statusBarMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1645);
            playbackControlBarMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1631);
            gridlinesMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1613);
            columnToDisplayMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1070) + "...";
            sortByMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1643);
            filterOnOffMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1611);
            filterOnOffMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("FilterOnOff");
            inlineEditMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1616);
            inlineEditMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("DM_TM_Icon_InlineEditOn_22");


            refreshMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1094);
            refreshMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("DM_TM_Icon_TB_Refresh_22");

            standardMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1099);
            editToolbarMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1079);
            emailFTPMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1080);
            toolBarCustomizeMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1593) + "...";


            playMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1629);
            playStopMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1630);
            fastForwardMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1609);
            rewindMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1640);
            nextIndexMarkMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1622);
            previousIndexMarkMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1632);
            volumeMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1653);
            speedMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1644);
            toneMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1647);
            noiseCancellationMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1624);


            insertIndexMarkMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1087);
            insertIndexMarkMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("DM_TM_Icon_TB_AddIndex_22");
            deleteIndexMarkMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1077);
            deleteIndexMarkMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("DM_TM_Icon_TB_DeleteIndex_22");
            viewAllIndexMarkMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1103);
            viewAllIndexMarkMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("View_All_Index_Mark");
            nextVerbalCommentMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1623);
            previousVerbalCommentMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1633);
            dictationInstructionCommentModeMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1596);
            introScanMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1088);
            introScanMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("DM_TM_Icon_TB_IntroScan_22");

            volumeupMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1213);
            volumedownMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1078);

            speedupMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1213);
            speeddownMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1078);

            toneupMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1213);
            tonedownMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1078);

            noiseOffMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1734);
            noiseOneMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1735);
            noiseTwoMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1736);
            noiseThreeMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1737);


            toolsMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1649);
            selectSpeakerMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1095);
            submitForEmailMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1102);
            submitForEmailMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("DM_TM_Icon_TB_SubmitEmail_22");
            submitForFTPMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1212);
            submitForFTPMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("DM_TM_Icon_TB_SubmitFTP_22");
            sendAndReceiveMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1097);
            sendAndReceiveMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("DM_TM_Icon_TB_SendReceive_22");
            hotkeyOnOffMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1085);
            hotkeyOnOffMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("HotkeysOnOFF");
            keyboardSettingMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1090) + "...";
            keyboardSettingMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("KeyboardSettings");
            oleSettingsMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1625);
            optionsMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1092) + "...";
            optionsMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("DM_TM_Icon_TB_OptionSettings_22");
            pCSpeakerMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1628);
            pCSpeakerMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("DM_TM_Icon_TB_PCSpeaker_22");
            minozaDeviceSpeakerMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1626);
            minozaDeviceSpeakerMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("DM_TM_Icon_TB_DeviceSpeaker_22");


            dropDownsendAndReceiveMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1692);
            sendMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1096);
            receiveStripMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1635);
            linkedMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1618);
            embeddedMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1607);


            deviceToolStripMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1594);

            downloadFolderAMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1599);
            downloadFolderBMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1600);
            downloadFolderCMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1601);
            downloadFolderDMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1602);
            downloadFolderEMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1603);
            downloadFolderFMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1604);
            downloadFolderGMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1605);
            downloadSelectedFilesMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1606);
            downloadSelectedFilesMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("Download_Selected_Files");
            downloadAllMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1598);
            downloadAllMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("DM_TM_Icon_TB_DownladAll_22");
            uploadSelectedFilesMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1651);
            uploadSelectedFilesMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("DM_TM_Icon_TB_Upload_22");
            changeDeviceModeMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1460);
            changeDeviceModeMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("Change_Device_Mode");
            changeStorageMedia.Text = DSS.GUIResourceLib.Glossary.GetString(1729);
            changeStorageMedia.Image = DSS.GUIResourceLib.Accessor.GetImage("DM_TM_Icon_TB_ChangeMedia_22");

            syncronizeDateTimeMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1689) + "...";
            syncronizeDateTimeMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("DM_TM_Icon_TB_SyncDateTime_22");
            deviceSettingsMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1546) + "...";
            deviceSettingsMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("DM_TM_Icon_TB_DeviceSettings_22");

            workgroupMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(3457);
            changeRepositoryMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(3458);
            changeLicenseServerMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(3459);
            // The workgroup menu, whose items were just labelled, is removed from the menu strip
            // for every license type other than LicenseManager.
            if (CommonMethods.LicenseType != CommonMethods.LicenseCheckType.LicenseManager)
            {
                this.menuStrip1.Items.Remove(this.workgroupMenuItem);
            }


            helpMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1614);

            contentsMenuItem.Image = DSS.GUIResourceLib.Accessor.GetImage("Contents");
            contentsMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(1592);
            aboutDictationModuleMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(2691);
            helpCheckUpdate.Text = DSS.GUIResourceLib.Glossary.GetString(1591);
            helpCheckUpdate.Image = DSS.GUIResourceLib.Accessor.GetImage("DM_TM_Icon_Updates_22");
            helpDeviceFirmware.Text = DSS.GUIResourceLib.Glossary.GetString(1595);
            helpDictationModule.Text = DSS.GUIResourceLib.Glossary.GetString(1597);
            legalNoticeMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(3503);
            trademarksMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(3504);
            thirdPartySoftwareMenuItem.Text = DSS.GUIResourceLib.Glossary.GetString(3505);


            NewDictationButton.Text = DSS.GUIResourceLib.Glossary.GetString(1211) + "...";
            EditDictationButton.Text = DSS.GUIResourceLib.Glossary.GetString(1043) + "...";
            // Some buttons use GetStringReplace while their matching menu items use GetString with
            // "..." added; the two lookups are kept as they stand.
            ConvertDictationButton.Text = DSS.GUIResourceLib.Glossary.GetStringReplace(1071);
            StartVoiceRecognitionButton.Text = DSS.GUIResourceLib.Glossary.GetString(1101);
            ImportDictationButton.Text = DSS.GUIResourceLib.Glossary.GetStringReplace(1086);
            ExportDictationButton.Text = DSS.GUIResourceLib.Glossary.GetString(1082);
            SpritButton.Text = DSS.GUIResourceLib.Glossary.GetStringReplace(1098);
            JoinButton.Text = DSS.GUIResourceLib.Glossary.GetStringReplace(1089);
            EncryptButton.Text = DSS.GUIResourceLib.Glossary.GetStringReplace(1081);
            DecryptButton.Text = DSS.GUIResourceLib.Glossary.GetStringReplace(1075);
            InsertIndexButton.Text = DSS.GUIResourceLib.Glossary.GetStringReplace(1087);
            DeleteIndexButton.Text = DSS.GUIResourceLib.Glossary.GetStringReplace(1077);
            ViewAllIndexButton.Text = DSS.GUIResourceLib.Glossary.GetString(1103);
            introscanButton.Text = DSS.GUIResourceLib.Glossary.GetString(1088);
            editJobDataButton.Text = DSS.GUIResourceLib.Glossary.GetStringReplace(1034);
            ChangeStatusButton.Text = DSS.GUIResourceLib.Glossary.GetStringReplace(1069);
            RefreshButton.Text = DSS.GUIResourceLib.Glossary.GetStringReplace(1094);
            SwichPlaybackButton.Text = DSS.GUIResourceLib.Glossary.GetString(1168);
            HotKeyButton.Text = DSS.GUIResourceLib.Glossary.GetStringReplace(1085);
            SelectSperkerButton.Text = DSS.GUIResourceLib.Glossary.GetString(1095);
            openDocumentButton.Text = DSS.GUIResourceLib.Glossary.GetString(1627) + "..."; ;
            associateDocumentButton.Text = DSS.GUIResourceLib.Glossary.GetString(1589) + "..."; ;
            removeAssociateDocumentButton.Text = DSS.GUIResourceLib.Glossary.GetString(1636);
            CutButton.Text = DSS.GUIResourceLib.Glossary.GetString(1074);
            CopyButton.Text = DSS.GUIResourceLib.Glossary.GetString(1072);
            PasteButton.Text = DSS.GUIResourceLib.Glossary.GetString(1093);
            DeleteButton.Text = DSS.GUIResourceLib.Glossary.GetStringReplace(1076);
            CopyToFolderButton.Text = DSS.GUIResourceLib.Glossary.GetString(1073);
            MoveToFolderButton.Text = DSS.GUIResourceLib.Glossary.GetString(1091);
            SubmitEMailSplitButton.Text = DSS.GUIResourceLib.Glossary.GetString(1102);
            SubmitFTPButton.Text = DSS.GUIResourceLib.Glossary.GetString(1212);
            SendRecerveSplitButton.Text = DSS.GUIResourceLib.Glossary.GetString(1097);
            // The three dropdown entries share one click handler, so the handler has to tell them
            // apart by the clicked item; entry 0, the first added, starts checked.
            SendRecerveSplitButton.DropDownItems.Add(DSS.GUIResourceLib.Glossary.GetString(1692), null, sendAndReceiveCheck_Click);
            SendRecerveSplitButton.DropDownItems.Add(DSS.GUIResourceLib.Glossary.GetString(1096), null, sendAndReceiveCheck_Click);
            SendRecerveSplitButton.DropDownItems.Add(DSS.GUIResourceLib.Glossary.GetString(1635), null, sendAndReceiveCheck_Click);

            ((System.Windows.Forms.ToolStripMenuItem)SendRecerveSplitButton.DropDownItems[0]).Checked = true;

            // The work area asks for toolbar refreshes through these events, and toolbar icon size
            // changes go to ChangeIconSize.
            wkaDataField.ToolbarRefresh += new DSS.GUIControlLib.PaneBase.ToolbarRefreshEvent(ToolItem_Enable);
            wkaDataField.ViewEvent.toolbarRefresh += new DSS.GUIControlLib.ViewEventOperation.ToolbarRefresh(ChangeIconSize);
            wkaDataField.ContentsListsGridlines.ContentsFilter.Click += ContentsFilter_Click;
            wkaDataField.ContentsListsGridlines.ContentsInline.Click += ContentsInline_Click;
            // The dropdown-opening handler is called once by hand so the sort menu is filled
            // before the user first opens it.
            this.sortByMenuItem_DropDownOpening(this, new EventArgs());
            wkaDataField.ContentsListsGridlines.EditDictationHandler = new EventHandler(this.EditDictationMenuItem_Click);


            // Called here so mail profile state is set once the menus exist; the same method is
            // later subscribed to profile-refresh and XML-change events.
            SetMailProfile();


            // Each loop sets the same gray transparency key on every item of a menu dropdown or
            // toolbar, including items with no image set above.
            for (int index = 0; index < folderMenuItem.DropDown.Items.Count; index++)
            {
                folderMenuItem.DropDown.Items[index].ImageTransparentColor = System.Drawing.Color.FromArgb(192, 192, 192);
            }
            for (int index = 0; index <fileMenuItem.DropDown.Items.Count; index++)
            {
                fileMenuItem.DropDown.Items[index].ImageTransparentColor = System.Drawing.Color.FromArgb(192, 192, 192);
            }
            for (int index = 0; index < editMenuItem.DropDown.Items.Count; index++)
            {
                editMenuItem.DropDown.Items[index].ImageTransparentColor = System.Drawing.Color.FromArgb(192, 192, 192);
            }
            for (int index = 0; index < viewMenuItem.DropDown.Items.Count; index++)
            {
                viewMenuItem.DropDown.Items[index].ImageTransparentColor = System.Drawing.Color.FromArgb(192, 192, 192);
            }
            for (int index = 0; index < playMenuItem.DropDown.Items.Count; index++)
            {
                playMenuItem.DropDown.Items[index].ImageTransparentColor = System.Drawing.Color.FromArgb(192, 192, 192);
            }
            for (int index = 0; index < toolsMenuItem.DropDown.Items.Count; index++)
            {
                toolsMenuItem.DropDown.Items[index].ImageTransparentColor = System.Drawing.Color.FromArgb(192, 192, 192);
            }
            for (int index = 0; index < deviceToolStripMenuItem.DropDown.Items.Count; index++)
            {
                deviceToolStripMenuItem.DropDown.Items[index].ImageTransparentColor = System.Drawing.Color.FromArgb(192, 192, 192);
            }
            for (int index = 0; index < helpMenuItem.DropDown.Items.Count; index++)
            {
                helpMenuItem.DropDown.Items[index].ImageTransparentColor = System.Drawing.Color.FromArgb(192, 192, 192);
            }
            for (int index = 0; index < selectSpeakerMenuItem.DropDown.Items.Count; index++)
            {
                selectSpeakerMenuItem.DropDown.Items[index].ImageTransparentColor = System.Drawing.Color.FromArgb(192, 192, 192);
            }
            for (int index = 0; index < StandardToolbar.Items.Count; index++)
            {
                StandardToolbar.Items[index].ImageTransparentColor = System.Drawing.Color.FromArgb(192, 192, 192);
            }
            for (int index = 0; index < editToolbar.Items.Count; index++)
            {
                editToolbar.Items[index].ImageTransparentColor = System.Drawing.Color.FromArgb(192, 192, 192);
            }
            for (int index = 0; index < MailToolbar.Items.Count; index++)
            {
                MailToolbar.Items[index].ImageTransparentColor = System.Drawing.Color.FromArgb(192, 192, 192);
            }


            // uiIconSize 0 selects small icons; any other value, such as 1 or 2, selects large
            // ones.
            if (OptionOtherData.uiIconSize == 0)
            {
                this.IconSize = DSS.GUIControlLib.CommonMethods.IconSize.Small;
            }
            else
            {
                this.IconSize = DSS.GUIControlLib.CommonMethods.IconSize.Large;
            }

            // Context menus are created here; their handlers are attached later by
            // SetContextMenuHandler, which depends on this having run first.
            Create_Context();


            // The control panel comes from the hosting tool strip item; the buttons turned off
            // here stay hidden and the rest remain on the panel.
            controlPanel = _tspiControlPanel.ControlPanelControl;
            controlPanel.ShowInsertOverButton = false;
            controlPanel.ShowMicButton = false;
            controlPanel.ShowToolButton = false;
            controlPanel.ShowStatusButton = false;
            controlPanel.ShowRecodeButton = false;
            controlPanel.ShowRecodeVerbalButton = false;
            controlPanel.ShowFinifshedButton = false;
            controlPanel.ShowPendingButton = false;
            controlPanel.ShowUserCustomizeButton = false;

            controlPanel.ShowTransciribeBarButton = false;
            controlPanel.ShowInstructionCommentButton = false;
            controlPanel.ShowStopButton = false;

            // Key commands the control panel receives are passed on to this form's ProcessCmdKey,
            // so shortcuts work the same whichever control has focus.
            controlPanel.ProcessCmdKeyToDivert = new ControlPanel.ProcessCmdKeyToDivertDelegate(this.ProcessCmdKey);

            this.Icon = DSS.GUIResourceLib.Accessor.GetIcon("Icon_DM");


            // The play, file and view event objects all share this one control panel.
            wkaDataField.PlayEvent.ControlPanel = controlPanel;
            wkaDataField.FileEvent.ControlPanel = controlPanel;
            wkaDataField.ViewEvent.ControlPanel = controlPanel;


            swatch.Stop();
            // Logs stage 6 (menu localization, icons, control panel) and moves progress to 65.
            DSS.GUIControlLib.Log.Output(DSS.GUIControlLib.Log.LogType.Information, "DictationModule.MainWindow", "MainWindow", string.Format("起動時間計測:{0} = {1}", No++, swatch.Elapsed));
            SetProgressPos(ref this.splush, 65);
            swatch.Reset();
            swatch.Start();


            // AfterSelectEvent is assigned rather than added to, so this is the work area's only
            // handler for it.
            wkaDataField.AfterSelectEvent = new System.Windows.Forms.TreeViewEventHandler(DSSTreeView_AfterSelect);

            // Subscribed before RestoreToolBar so a customization raised while the toolbar is
            // restored reaches this form.
            wkaDataField.ToolBarCustomized += new EventHandler(wkaDataField_ToolBarCustomized);
            RestoreToolBar();

            SetContextMenuHandler();

            // The stored window layout is restored only when the main window is to be shown; a
            // hidden start skips it.
            if (CommonMethods.ShowMainWindow)
            {
                RestoreOptionManagerData();
            }

            wkaDataField.FileEvent.SelectSpeaekerEvent += new EventHandler(this.selectSpeakerEvent);
            wkaDataField.FileEvent.DragonNaturaly += new FileEventOperation.EnableCheck(this.dragonNatularyEvent);

            wkaDataField.StatusStripBar = dmStatusbar;
            wkaDataField.NewDictationEvent += new EventHandler(this.newDictationMenuItem_Click);
            wkaDataField.EditDictationEvent += new EventHandler(this.EditDictationMenuItem_Click);
            wkaDataField.ContentsListsGridlines.selectionChangedEvent += new EventHandler(ToolItemDummy);
            wkaDataField.InformationGridlines.selectionChangedEvent += new EventHandler(ToolItemDummy);

            // A zero-sized control named DictationModule is created and kept in invokeControl; it
            // is not added to the form's controls here.
            this.invokeControl = new System.Windows.Forms.Control("DictationModule", 0, 0, 0, 0);

            // The playback connection is optional; when null, no show, hide or restore requests
            // can arrive.
            if (this.connectionPlayBack != null)
            {
                this.connectionPlayBack.DemandedShowWindow += new EventHandler(connectionPlayBack_DemandedShowWindow);
                this.connectionPlayBack.DemandedHideWindow += new EventHandler(connectionPlayBack_DemandedHideWindow);
                this.connectionPlayBack.DemandedRestoreWindow += new EventHandler(connectionPlayBack_DemandedRestoreWindow);
            }


            // The work area raises these events to run the same handlers as the matching menu
            // items, so both routes share one code path.
            wkaDataField.StartVoiceRecognition += new EventHandler(StartVoiceRecognitionMenuItem_Click);
            wkaDataField.HotkeysOnOffEvent += new EventHandler(hotkeyOnOffMenuItem_Click);
            wkaDataField.DownloadAllEvent += new EventHandler(downloadAllMenuItem_Click);
            wkaDataField.GetPCTimeEvent += new EventHandler(syncronizeDateTimeMenuItem_Click);
            wkaDataField.DirectRecordingEvent += new EventHandler(newDictationMenuItem_Click);

            wkaDataField.PlayBackFormClose += new EventHandler(playback_FormClose);


            wkaDataField.ToolsEvent.toolItemRefreshEvent += new ToolsEventOperation.ToolItemEvent(ToolItem_Enable);


            wkaDataField.AddDevice += new EventHandler(MainWindow_AddDevice);
            wkaDataField.DeleteDevice += new EventHandler(MainWindow_DeleteDevice);


            swatch.Stop();
            // Logs stage 7 (event wiring) and moves progress to 70.
            DSS.GUIControlLib.Log.Output(DSS.GUIControlLib.Log.LogType.Information, "DictationModule.MainWindow", "MainWindow", string.Format("起動時間計測:{0} = {1}", No++, swatch.Elapsed));
            SetProgressPos(ref this.splush, 70);
            swatch.Reset();
            swatch.Start();

            // With a playback connection present, it is asked to close its window now that this
            // window is taking over.
            if (connectionPlayBack != null)
            {
                connectionPlayBack.RequestCloseWindow();
            }


            wkaDataField.ParentFormMain = this;
            // NetworkAvailabilityChanged is a static event, so ChangeNetWork is called on network
            // availability changes for as long as it stays subscribed.
            System.Net.NetworkInformation.NetworkChange.NetworkAvailabilityChanged += wkaDataField.ToolsEvent.ChangeNetWork;
            wkaDataField.ToolsEvent.MailStart += new DSS.GUIControlLib.ToolsEventOperation.MailEvent(this.MailStartControl);
            wkaDataField.ToolsEvent.MailEnd += new DSS.GUIControlLib.ToolsEventOperation.MailEvent(this.MailEndControl);


            // Every completed async command goes to all seven event operation objects, and only
            // the file events receive synchronous command errors; without a file operation, none
            // of these subscriptions are made.
            fileOperation = DSS.GUIControlLib.AppCoreModule.GetFileOperation();
            if (fileOperation != null)
            {
                fileOperation.AsyncCommandConmpleted += wkaDataField.FileEvent.ComandSpecEvent;
                fileOperation.AsyncCommandConmpleted += wkaDataField.EditEvent.ComandSpecEvent;
                fileOperation.AsyncCommandConmpleted += wkaDataField.ViewEvent.ComandSpecEvent;
                fileOperation.AsyncCommandConmpleted += wkaDataField.ToolsEvent.ComandSpecEvent;
                fileOperation.AsyncCommandConmpleted += wkaDataField.DeviceEvent.ComandSpecEvent;
                fileOperation.AsyncCommandConmpleted += wkaDataField.FolderEvent.ComandSpecEvent;
                fileOperation.AsyncCommandConmpleted += wkaDataField.HelpEvent.ComandSpecEvent;
                fileOperation.SyncCommandError += wkaDataField.FileEvent.SyncComandErrorEvent;
            }



            wkaDataField.ChangeFolder += ToolItem_Enable;

            wkaDataField.ToolsEvent.ProfileRefresh += new DSS.GUIControlLib.ToolsEventOperation.MailEvent(this.SetMailProfile);

            // Initialize runs after the handlers above are attached; the tree-view handlers that
            // follow are attached after it.
            wkaDataField.Initialize();
            wkaDataField.ViewEvent.dictationTreeView.ChangeFolder += dictationTreeView_ChangeFolder;
            wkaDataField.ViewEvent.deviceTreeView.DeleteDeviceEvent += DropDownCancell;
            wkaDataField.ViewEvent.deviceTreeView.AddDeviceEvent += DropDownCancell;
            wkaDataField.mainHide += new EventHandler(wkaDataField_MainHide);


            // Toolbar items can be dragged into a new order; the layout was restored above by
            // RestoreToolBar.
            this.StandardToolbar.AllowItemReorder = true;
            this.editToolbar.AllowItemReorder = true;
            this.MailToolbar.AllowItemReorder = true;


            swatch.Stop();
            // Logs stage 8 (file operation and work area initialization) and moves progress to 90.
            DSS.GUIControlLib.Log.Output(DSS.GUIControlLib.Log.LogType.Information, "DictationModule.MainWindow", "MainWindow", string.Format("起動時間計測:{0} = {1}", No++, swatch.Elapsed));
            SetProgressPos(ref this.splush, 90);



            swatch.Reset();
            swatch.Start();

            wkaDataField.HelpEvent.GetHelpTextPath();

            // FormClosing is subscribed this late, so a Close from any of the early-exit paths
            // above never runs MainWindow_FormClosing.
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(MainWindow_FormClosing);

            wkaDataField.PlayEvent.resetCheck += ToolItem_Enable;

            wkaDataField.PlayEvent.PlayButtonEventOperation.ParentControl = this.playbackControlPanel;
            wkaDataField.StatusBarChange += new DSS.FileOperationLib.ItemStatusChangedEventHandler(wkaDataField_StatusBarChange);
            wkaDataField.PlayEvent.PlayButtonEventOperation.InformationWindow_Closed += new EventHandler(PlayButtonEventOperation_InformationWindowClosed);
            wkaDataField.ToolsEvent.toolItemRefreshEvent += new DSS.GUIControlLib.ToolsEventOperation.ToolItemEvent(ToolItem_Enable);
            dmStatusbar.IDWrite();
            // Reading Handle makes WinForms create the window handle if it does not exist yet; the
            // data manager then stores it.
            DSS.GUIControlLib.UtilDataManager.GetInstance().WriteMainWindowHandle(this.Handle);
            wkaDataField.PlayEvent.PlayButtonEventOperation.UpdateStateWrapper += new EventHandler(this.MainWindow_SelectSpeakerDisplaySwitch);
            wkaDataField.PlayEvent.PlayButtonEventOperation.UpdateInstructionCommentPlay += new EventHandler(playButtonEvent_UpdateInstructionCommentPlay);
            wkaDataField.XMLChange += new WorkArea.xmlChange(SetMailProfile);
            wkaDataField.ToolsEvent.SelectProfileChange += new ToolsEventOperation.ToolItemEvent(ToolsEvent_SelectProfileChange);
            wkaDataField.ToolsEvent.SendAndreceiveCompEvent += new ToolsEventOperation.ToolItemEvent(SendAndReceiveCheckOn);
            wkaDataField.ViewEvent.PropertyViewEvent += new EventHandler(this.propertyWindowMenuItem_Click);
            wkaDataField.UpdateDevcieEvent += new WorkArea.UpdateDevice(SelectSpeakerButtonEnable);

            // The handlers are called directly once so the OLE setting, send-and-receive check and
            // profile selection match the stored settings before the user acts.
            OLE_Setting_ItemClick(null, null);
            SendAndReceiveCheckOn();
            ToolsEvent_SelectProfileChange();

            // Cut, copy and paste start disabled; ToolItem_Enable, raised by the many events wired
            // above, decides their state later.
            this.cutMenuItem.Enabled = false;
            this.copyMenuItem.Enabled = false;
            this.pasteMenuItem.Enabled = false;

            swatch.Stop();
            // Logs stage 9 (remaining wiring and initial tool state) and moves progress to 100.
            DSS.GUIControlLib.Log.Output(DSS.GUIControlLib.Log.LogType.Information, "DictationModule.MainWindow", "MainWindow", string.Format("起動時間計測:{0} = {1}", No++, swatch.Elapsed));
            SetProgressPos(ref this.splush, 100);
            swatch.Reset();
            swatch.Start();

            wkaDataField.ToolsEvent.SetStartHotkey();


            // Init runs after the hotkey setup and before the visibility and size handlers are
            // attached, so changes Init makes do not reach those handlers.
            Init();

            wkaDataField.FolderNavigationVisibleChange += new WorkArea.VisibleChangeEventHandler(WorkArea_FolderNavigationVisibleChange);
            wkaDataField.PropertyWindowVisibleChange += new WorkArea.VisibleChangeEventHandler(WorkArea_PropertyWindowVisibleChange);
            wkaDataField.InformationWindowVisibleChange += new WorkArea.VisibleChangeEventHandler(WorkArea_InformationWindowVisibleChange);

            // Both states record the window state as it stands after Init, a minimized state
            // included when the hidden start was chosen.
            initWindowState = this.WindowState;
            preMinimizeState = this.WindowState;
            this.startRecordingWindow = false;
            // SizeChanged is subscribed last, so no resize during construction reaches
            // MainWindow_Size.
            this.SizeChanged += MainWindow_Size;


            swatch.Stop();
            // Logs stage 10, the final numbered timing; no progress update follows because the bar
            // already reached 100.
            DSS.GUIControlLib.Log.Output(DSS.GUIControlLib.Log.LogType.Information, "DictationModule.MainWindow", "MainWindow", string.Format("起動時間計測:{0} = {1}", No++, swatch.Elapsed));

            DSS.GUIControlLib.Log.Output(DSS.GUIControlLib.Log.LogType.Information, "DictationModule.MainWindow", "MainWindow", "メインコンストラクタ終了");
        }
        #endregion
    }
}

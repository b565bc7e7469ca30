using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DSS.WorkflowLib;
using DSS.FileOperationLib;
using DSS.CommonGUILib;
using Microsoft.Win32;
using System.Runtime.InteropServices;

using OptionManagement;
using DSS.GUIControlLib;
using DSS.GUIResourceLib;

using DSS;


namespace DSS.App.DictationModule
{
	// DSS.Log (a namespace of DSS.dll) would hide the GUIControlLib Log class for this namespace.
	using Log = DSS.GUIControlLib.Log;

    /// <summary>
    ///データ表示画面
    /// </summary>
    public partial class MainWindow : Form
    {

        /// <summary>
        /// A window message name registered at run time; its id is kept in
        /// _uintRegisterUpdateMessage so this window and the configuration tool resolve the same
        /// message number.
        /// </summary>
        private const string cREGISTER_WINDOW_MESSAGE =
            "MINOZA_DIRECTREC_CONFIG_TOOL_UPDATE";

        // the playbackcontrol relative coordinate of the main window, is fixed
        private const int cPLAYBACK_DEFAULT_X = 3;      // the X location of playback control, relative to the window 
    
        private const int cPLAYBACK_DEFAULT_Y = 29;     // the Y location of playback control, relative to the window

        private const int WM_USER = 0x0400;
        /// <summary>
        /// A private message id above WM_USER (0x0400), posted to this window so the work runs only
        /// once the window has become visible.
        /// </summary>
        private const int WM_EXCUTE_AFTER_VISIBLE_ACTION = 0x4400;


        ControlPanel controlPanel;                      // playback control
        OptionManagement.UsrOtherSettings OptionOtherData;
        OptionManagement.UsrWcMainWindow optionMainData;
        List<CustomToolStlipMenuItem> CustomToolList;   // Custom Toolbar
        Splush splush;                                  // 起動時のプロセスバー
        Control invokeControl;                          // メニュー構築等のマルチスレッド対応制御用
        ConnectionPlaybackControl connectionPlayBack;   // device playback
        OptionManager optionManager;
        CommonMethods.IconSize iconSize;                // Icon Size

        // ウィンドウ移動時のコントロール移動用のフィールド
        ToolBarInfo toolBarInfo;

        #region EmailFTP Send/Receive Feature


        /// <summary>
        /// Zero until the message is registered; incoming messages are matched against this value.
        /// </summary>
        private uint _uintRegisterUpdateMessage;

        /// <summary>
        /// The size and location of the window in its normal state, stored so they can be saved or
        /// restored while the window is minimized or maximized.
        /// </summary>
        Size windowNormalSize;
        Point windowNormalLocation;
        FileOperation fileOperation;

        // 起動時のウィンドウ状態
        FormWindowState initWindowState;

        // StartRecorindWindow
        bool startRecordingWindow = false;

        /// <summary>
        /// The window state before minimizing, so restoring goes back to maximized or normal as it
        /// was.
        /// </summary>
        FormWindowState preMinimizeState;

        //送信/受信に利用
        private PopupProcess waitProcessDialog;               //方向どちらの待ち画面か利用
        private Timer _closeWaitTimer;                          //タイマを利用
        private bool sendReceiveFlg = false;
        private bool uploadFlg = false;
        private bool fileOperationEndFlg;
        /// <summary>
        /// Tells which direction, send or receive, the wait dialog currently reflects.
        /// </summary>
        private MainWindow.WaitProcess nowProcess;

        // 「転送先へ送信」クリック時にWorkAreaで選択しているものが;フォルダ->行ごとに
        private bool uploadCheck;
        #endregion

        private bool isDebugMode;

        #region Designer fields

        private IContainer components;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileMenuItem;
        private ToolStripMenuItem editMenuItem;
        private ToolStripMenuItem viewMenuItem;
        private ToolStripMenuItem playMenuItem;
        private ToolStripMenuItem toolsMenuItem;
        private ToolStripMenuItem deviceToolStripMenuItem;
        private ToolStripMenuItem newDictationMenuItem;
        private ToolStripMenuItem helpMenuItem;
        private ToolStripMenuItem editDictationMenuItem;
        private ToolStripMenuItem convertDictationMenuItem;
        private ToolStripMenuItem startVoiceRecognitionMenuItem;
        private ToolStripMenuItem importDictationMenuItem;
        private ToolStripMenuItem exportDictationMenuItem;
        private ToolStripMenuItem splitMenuItem;
        private ToolStripMenuItem joinMenuItem;
        private ToolStripMenuItem encryptMenuItem;
        private ToolStripMenuItem decryptMenuItem;
        private ToolStripMenuItem openDocumentMenuItem;
        private ToolStripMenuItem removeAssociationWithDocumentMenuItem;
        private ToolStripMenuItem changeStatusMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem associateWithDocumentMenuItem;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem exitMenuItem;
        private ToolStripMenuItem cutMenuItem;
        private ToolStripMenuItem copyMenuItem;
        private ToolStripMenuItem pasteMenuItem;
        private ToolStripMenuItem deleteMenuItem;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem selectAllMenuItem;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripMenuItem copyToFolderMenuItem;
        private ToolStripMenuItem moveToFolderMenuItem;
        private ToolStripMenuItem switchToPlaybackControlWindowMenuItem;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem folderNavigationMenuItem;
        private ToolStripMenuItem propertyWindowMenuItem;
        private ToolStripMenuItem informationWindowMenuItem;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripMenuItem toolBarMenuItem;
        private ToolStripMenuItem statusBarMenuItem;
        private ToolStripMenuItem playbackControlBarMenuItem;
        private ToolStripMenuItem gridlinesMenuItem;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem columnToDisplayMenuItem;
        private ToolStripMenuItem sortByMenuItem;
        private ToolStripMenuItem filterOnOffMenuItem;
        private ToolStripMenuItem inlineEditMenuItem;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripMenuItem refreshMenuItem;
        private ToolStripMenuItem standardMenuItem;
        private ToolStripMenuItem editToolbarMenuItem;
        private ToolStripMenuItem emailFTPMenuItem;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripMenuItem toolBarCustomizeMenuItem;
        private ToolStripMenuItem playStopMenuItem;
        private ToolStripMenuItem fastForwardMenuItem;
        private ToolStripMenuItem rewindMenuItem;
        private ToolStripMenuItem nextIndexMarkMenuItem;
        private ToolStripMenuItem previousIndexMarkMenuItem;
        private ToolStripMenuItem volumeMenuItem;
        private ToolStripMenuItem speedMenuItem;
        private ToolStripMenuItem toneMenuItem;
        private ToolStripMenuItem noiseCancellationMenuItem;
        private ToolStripMenuItem insertIndexMarkMenuItem;
        private ToolStripMenuItem deleteIndexMarkMenuItem;
        private ToolStripSeparator toolStripSeparator15;
        private ToolStripMenuItem volumeupMenuItem;
        private ToolStripMenuItem volumedownMenuItem;
        private ToolStripMenuItem speedupMenuItem;
        private ToolStripMenuItem speeddownMenuItem;
        private ToolStripMenuItem toneupMenuItem;
        private ToolStripMenuItem tonedownMenuItem;
        private ToolStripMenuItem noiseOffMenuItem;
        private ToolStripMenuItem noiseOneMenuItem;
        private ToolStripMenuItem noiseTwoMenuItem;
        private ToolStripMenuItem noiseThreeMenuItem;
        private ToolStripSeparator toolStripSeparator16;
        private ToolStripMenuItem viewAllIndexMarkMenuItem;
        private ToolStripSeparator toolStripSeparator17;
        private ToolStripMenuItem nextVerbalCommentMenuItem;
        private ToolStripMenuItem previousVerbalCommentMenuItem;
        private ToolStripMenuItem dictationInstructionCommentModeMenuItem;
        private ToolStripSeparator toolStripSeparator18;
        private ToolStripMenuItem introScanMenuItem;
        private ToolStripMenuItem selectSpeakerMenuItem;
        private ToolStripMenuItem pCSpeakerMenuItem;
        private ToolStripMenuItem minozaDeviceSpeakerMenuItem;
        private ToolStripSeparator toolStripSeparator19;
        private ToolStripMenuItem submitForEmailMenuItem;
        private ToolStripMenuItem submitForFTPMenuItem;
        private ToolStripMenuItem sendAndReceiveMenuItem;
        private ToolStripMenuItem dropDownsendAndReceiveMenuItem;
        private ToolStripMenuItem sendMenuItem;
        private ToolStripMenuItem receiveStripMenuItem;
        private ToolStripSeparator toolStripSeparator20;
        private ToolStripMenuItem hotkeyOnOffMenuItem;
        private ToolStripMenuItem keyboardSettingMenuItem;
        private ToolStripSeparator toolStripSeparator21;
        private ToolStripMenuItem oleSettingsMenuItem;
        private ToolStripMenuItem linkedMenuItem;
        private ToolStripSeparator toolStripSeparator22;
        private ToolStripMenuItem optionsMenuItem;
        private ToolStripMenuItem embeddedMenuItem;
        private ToolStripMenuItem downloadFolderAMenuItem;
        private ToolStripMenuItem downloadFolderBMenuItem;
        private ToolStripMenuItem downloadFolderCMenuItem;
        private ToolStripMenuItem downloadFolderDMenuItem;
        private ToolStripMenuItem downloadFolderEMenuItem;
        private ToolStripMenuItem downloadFolderFMenuItem;
        private ToolStripMenuItem downloadFolderGMenuItem;
        private ToolStripMenuItem downloadSelectedFilesMenuItem;
        private ToolStripMenuItem downloadAllMenuItem;
        private ToolStripMenuItem uploadSelectedFilesMenuItem;
        private ToolStripMenuItem changeDeviceModeMenuItem;
        private ToolStripMenuItem syncronizeDateTimeMenuItem;
        private ToolStripMenuItem deviceSettingsMenuItem;
        private ToolStripSeparator toolStripSeparator23;
        private ToolStripSeparator toolStripSeparator24;
        private ToolStripMenuItem contentsMenuItem;
        private ToolStripMenuItem aboutDictationModuleMenuItem;
        private ToolStripMenuItem legalNoticeMenuItem;
        private ToolStripMenuItem trademarksMenuItem;
        private ToolStripMenuItem thirdPartySoftwareMenuItem;
        private ToolStrip StandardToolbar;
        private ToolStripButton NewDictationButton;
        private ToolStripButton EditDictationButton;
        private ToolStripButton ConvertDictationButton;
        private ToolStripButton StartVoiceRecognitionButton;
        private ToolStripButton ImportDictationButton;
        private ToolStripButton ExportDictationButton;
        private ToolStripButton SpritButton;
        private ToolStripButton JoinButton;
        private ToolStripButton EncryptButton;
        private ToolStripButton DecryptButton;
        private ToolStripButton InsertIndexButton;
        private ToolStripButton DeleteIndexButton;
        private ToolStripButton ViewAllIndexButton;
        private ToolStripButton ChangeStatusButton;
        private ToolStripButton RefreshButton;
        private ToolStripButton SwichPlaybackButton;
        private ToolStripButton HotKeyButton;
        private ToolStripButton SelectSperkerButton;
        private ToolStripSeparator toolStripSeparator25;
        private ToolStripSeparator toolStripSeparator26;
        private ToolStripSeparator toolStripSeparator27;
        private ToolStripSeparator toolStripSeparator28;
        private ToolStripSeparator toolStripSeparator30;
        private ToolStripSeparator toolStripSeparator31;
        private ToolStrip editToolbar;
        private ToolStripButton CutButton;
        private ToolStripButton CopyButton;
        private ToolStripButton PasteButton;
        private ToolStripButton DeleteButton;
        private ToolStripSeparator toolStripSeparator32;
        private ToolStripButton CopyToFolderButton;
        private ToolStripButton MoveToFolderButton;
        private ToolStrip MailToolbar;
        private ToolStripSplitButton SubmitEMailSplitButton;
        private ToolStripButton SubmitFTPButton;
        private ToolStripSplitButton SendRecerveSplitButton;
        private ToolStripContainer toolStripContainer1;
        private OpenFileDialog openFileDialog1;
        private SaveFileDialog saveFileDialog1;
        private WorkArea wkaDataField;
        private ContextMenuStrip StandardContext;
        private ToolStripSeparator toolStripSeparator29;
        private ContextMenuStrip Editcontext;
        private ContextMenuStrip Mailcontext;
        private FolderBrowserDialog folderBrowserDialog1;
        private ToolStripSeparator toolStripSeparator33;
        private ToolStripMenuItem helpCheckUpdate;
        private ToolStripMenuItem helpDictationModule;
        private ToolStripMenuItem helpDeviceFirmware;
        private ToolStrip playbackControlPanel;
        private ToolStripControlPanel _tspiControlPanel;
        private HelpProvider ContentsHelp;
        private ToolStripMenuItem folderMenuItem;
        private ToolStripMenuItem newFolderMenuItem;
        private ToolStripMenuItem addFolderMenuItem;
        private ToolStripMenuItem removeFolderMenuItem;
        private ToolStripMenuItem renameFolderMenuItem;
        private ToolStripMenuItem folderSettingsMenuItem;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripStatusLabel firstStatusLabel;
        private DSSStatusStrip dmStatusbar;
        private ToolStripMenuItem editJobDataMenuItem;
        private ToolStripButton introscanButton;
        private ToolStripButton editJobDataButton;
        private ToolStripMenuItem changeStorageMedia;
        private ToolStripButton openDocumentButton;
        private ToolStripSeparator toolStripSeparator50;
        private ToolStripMenuItem JumpToEndMenuItem;
        private ToolStripMenuItem JumpToTopMenuItem;
        private ToolStripMenuItem NoiseCancellationLevelMenuItem;
        private ToolStripMenuItem StopMenuItem;
        private ToolStripButton associateDocumentButton;
        private ToolStripButton removeAssociateDocumentButton;
        private ToolStripSeparator seperretor53;
        private ToolStripMenuItem workgroupMenuItem;
        private ToolStripMenuItem changeRepositoryMenuItem;
        private ToolStripSeparator toolStripSeparator34;
        private ToolStripMenuItem changeLicenseServerMenuItem;

        #endregion

        /// <summary>
        /// Posts asynchronously without waiting for the message to be handled, so it can be used to
        /// queue work such as WM_EXCUTE_AFTER_VISIBLE_ACTION for after the current message returns.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "PostMessage", CharSet = CharSet.Unicode)]
        public static extern int PostMessage(
            [In] IntPtr hWnd,
            [In][MarshalAs(UnmanagedType.U4)] uint Msg,
            [In][MarshalAs(UnmanagedType.U4)] uint wParam,
            [In][MarshalAs(UnmanagedType.U4)] uint lParam);

        #region 多言語化対応の初期化

        /// <summary>
        /// 多言語対応の初期化
        /// </summary>
        private bool InitGlossay()
        {
            // まずは言語取得

            string language = CommonData.DefaultLanguage;
            // Either a missing UtilDataManager instance or a missing CfgGeneral leaves
            // CommonData.DefaultLanguage unchanged, and that value is then used for the glossary.
            UtilDataManager dataMg = UtilDataManager.GetInstance();
            if (dataMg != null)
            {
                OptionManagement.CfgUsGeneral general = dataMg.CfgGeneral;
                if (general != null)
                {
                    language = general.strLanguageSelectionLanguage;
                    // The chosen language is written back to CommonData so later lookups agree
                    // with the glossary loaded below.
                    CommonData.DefaultLanguage = language;
                }
            }
            
            Log.Output(Log.LogType.INFORMATION, "DictationModule.MainWindow", "MainWindow", "言語取得（{0}）", language);


            // 多言語対応
            Glossary.GlossaryResult gr = Glossary.Initialize("app", language);            
            // Returns false when the glossary could not be loaded for this language; callers
            // should not build the localized menus then.
            return CommonMethods.GlossaryInitializeResult(gr);
        }

        #endregion
        #region Progress bar
        /// <summary>
        /// Moves the startup splash progress by pos and logs each step, so a hang at startup can be
        /// traced to the last step reached.
        /// </summary>
        private void SetProgressPos(ref Splush sp, int pos)
        {
            sp.StepUpProgress(pos);

            Log.Output(Log.LogType.INFORMATION, "DictationModule.MainWindow", "MainWindow", "プログレス更新 " + pos.ToString());
        }
        #endregion

        #region 特殊パスの取得
        /// <summary>
        /// Checks every shell folder the program relies on and collects the name of each one that
        /// resolves to an empty path. errcode stays null when all resolve, and otherwise holds one
        /// "\r\nName" line per missing folder, ready to append to a message.
        /// </summary>
        bool IsSpecialFolderAvailable(out string errcode)
        {
            errcode = null;

            string dir = Environment.GetFolderPath(System.Environment.SpecialFolder.Templates);
            if (string.IsNullOrEmpty(dir))
            {
                // Concatenating onto null gives the suffix alone, so the first failure needs no
                // special case.
                errcode += "\r\nTemplates";
            }

            dir = Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
            if (string.IsNullOrEmpty(dir))
            {
                errcode += "\r\nLocalApplicationData";
            }

            dir = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            if (string.IsNullOrEmpty(dir))
            {
                errcode += "\r\nMyDocuments";
            }

            dir = Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
            if (string.IsNullOrEmpty(dir))
            {
                errcode += "\r\nCommonApplicationData";
            }

            dir = Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory);
            if (string.IsNullOrEmpty(dir))
            {
                errcode += "\r\nDesktopDirectory";
            }
            // SpecialFolder.Personal is the same folder as MyDocuments, so when it is missing both
            // "MyDocuments" and "Personal" are listed.
            dir = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            if (string.IsNullOrEmpty(dir))
            {
                errcode += "\r\nPersonal";
            }
            dir = Environment.GetFolderPath(System.Environment.SpecialFolder.System);
            // Mono on Linux has no System folder and returns "" for it.
            if (string.IsNullOrEmpty(dir) && Environment.OSVersion.Platform != PlatformID.Unix)
            {
                errcode += "\r\nSystem";
            }
            dir = Environment.GetFolderPath(System.Environment.SpecialFolder.Startup);
            // Mono on Linux has no Startup folder and returns "" for it.
            if (string.IsNullOrEmpty(dir) && Environment.OSVersion.Platform != PlatformID.Unix)
            {
                errcode += "\r\nStartup";
            }
            if (!string.IsNullOrEmpty(errcode))
                return false;
            else
                return true;
        }
        #endregion

        #region Wizard
        /// <summary>
        /// ウィザード
        /// </summary>
        private bool Wizard()
        {
            // A separate OptionManager instance is used here instead of the optionManager field,
            // so settings written below go through this instance only.
            OptionManager _opManager = new OptionManager();
            OptionManagement.Return resulut = _opManager.Initialize(OptionManagement.ModuleType.DictationModule);
            if (resulut != OptionManagement.Return.CN_OK)
            {
                Log.Output(Log.LogType.ERROR, "DictationModule.MainWindow", "Wizard", "OptionManager初期化失敗");
                return false;
            }
            // まずは言語取得
            string language = CommonData.DefaultLanguage;
            OptionManagement.CfgUsGeneral general;
            ((IOptionManager)_opManager).GetCfgUsGeneral(out general);

            // A missing general config is only logged; startup goes on with the current
            // CommonData.DefaultLanguage instead of failing.
            if (general == null)
            {
                Log.Output(Log.LogType.ERROR, "DictationModule.MainWindow", "Wizard", "generalがnull");
            }
            else
            {
                language = general.strLanguageSelectionLanguage;
                CommonData.DefaultLanguage = language;
            }

            Log.Output(Log.LogType.INFORMATION, "DictationModule.MainWindow", "Wizard", "言語取得（{0}）", language);


            // 多言語対応            
            DSS.GUIResourceLib.Glossary.GlossaryResult gr = DSS.GUIResourceLib.Glossary.Initialize("app", language);
            bool resutl = CommonMethods.GlossaryInitializeResult(gr);
            // A false result means the glossary strings came back empty, and the window could not
            // show any text, so startup is abandoned.
            if (!resutl)
            {
                Log.Output(Log.LogType.ERROR, "DictationModule.MainWindow", "Wizard", "取得した文字列が空文字。アプリを起動しない");
                return false;
            }

            // 初期起動時や、何らかの理由でDictationフォルダが退避している場合に、
            // 最低限Dictationを1つ以上保持するフォルダが設定されているか確認し、
            // 無ければ作成し、既存フォルダの指定もできるようにするコードを追加

            Log.Output(Log.LogType.INFORMATION, "DictationModule.MainWindow", "Wizard", "Dictation Root Folder設定処理 - 開始");

            bool _isDicRootFolderSttingNeeded = false;
            bool _isDicRootFolderRequired = false;
            string dicRootFolderPath = string.Empty;
            CfgFdRootFolder dicRootFolderObj = null;
            ((IOptionManager)_opManager).GetCfgFdRootFolder(out dicRootFolderObj);
            if (dicRootFolderObj == null)
            {
                Log.Output(Log.LogType.ERROR, "DictationModule.MainWindow", "Wizard", "CfgRootFolderがnull");
            }
            else
            {
                dicRootFolderPath = dicRootFolderObj.strDictation;

                // An empty path means the root was never chosen (state A); a non-empty one is
                // still checked below because the folder may have been moved or deleted since.
                if (string.IsNullOrEmpty(dicRootFolderPath))
                {
                    //未設定 = 状態A
                    Log.Output(Log.LogType.INFORMATION, "DictationModule.MainWindow", "Wizard", "Dictation Root Folderは未設定");
                    _isDicRootFolderSttingNeeded = true;

                }
                else //設定されている
                {
                    Log.Output(Log.LogType.INFORMATION, "DictationModule.MainWindow", "Wizard", String.Format("Dictation Root Folderは設定済み:{0}", dicRootFolderPath));
                    _isDicRootFolderSttingNeeded = false;

                    //Dictation Root Folderエラー判定
                    if (dicRootFolderPath == "[PersonalFolder]")
                    {
                        dicRootFolderPath = ((IOptionManager)_opManager).GetPersonalFolderPath();
                        dicRootFolderObj.strDictation = dicRootFolderPath;
                        _opManager.SetCfgFdRootFolder(dicRootFolderObj);
                        // Called after SetCfgFdRootFolder so the other folder settings are
                        // rewritten against the newly saved root.
                        _opManager.ReplacePersonalFolder2RootFolder_All(false);
                    }

                    DictationRootFolderDialog diag = new DictationRootFolderDialog(false);
                    diag.SelectedPath = dicRootFolderPath;
                    if (!diag.IsValidPath(false))
                    {
                        //Dictation Root Folderは存在しないエラー = 状態B
                        _isDicRootFolderRequired = true;
                    }
                }
            }


            //Dictation Root Folderが設定されていない 状態A時 or IsValidPath()エラー時 状態B時の処理
            if (_isDicRootFolderSttingNeeded || _isDicRootFolderRequired)
            {
                String defDicRootFolderPath = ((IOptionManager)_opManager).GetPersonalFolderPath();
                var dicRootFolderDiag = new DictationRootFolderDialog(_isDicRootFolderRequired);
                dicRootFolderDiag.DefaultPath = defDicRootFolderPath;
                // In state B dicRootFolderPath already holds the resolved stored path, including
                // any "[PersonalFolder]" substitution made above, so the dialog opens on what was
                // actually checked.
                dicRootFolderDiag.SelectedPath = _isDicRootFolderRequired? dicRootFolderPath : defDicRootFolderPath;

                // The dialog result is not inspected; whatever SelectedPath holds after it closes
                // is saved, so the dialog itself must keep SelectedPath valid even when closed
                // without confirming.
                dicRootFolderDiag.ShowDialog();

                string newDicRootFolderPath = dicRootFolderDiag.SelectedPath;
                Log.Output(Log.LogType.INFORMATION, "DictationModule.MainWindow", "MainWindow", String.Format("Dictation Root Folderが選択された:{0}", newDicRootFolderPath));
                // dicRootFolderObj cannot be null here, because both flags are set only inside the
                // branch where GetCfgFdRootFolder returned an object.
                dicRootFolderObj.strDictation = newDicRootFolderPath;
                _opManager.SetCfgFdRootFolder(dicRootFolderObj);
                Log.Output(Log.LogType.INFORMATION, "DictationModule.MainWindow", "MainWindow", "Dictation Root Folderを設定した");
            }


            // Only in state A, where no root existed before, are the per-folder personal-folder
            // placeholders rewritten to the new root; in state B they were already rewritten when
            // a root was first set.
            if (_isDicRootFolderSttingNeeded)
            {
                _opManager.ReplacePersonalFolder2RootFolder_All(false);
            }
            Log.Output(Log.LogType.INFORMATION, "DictationModule.MainWindow", "MainWindow", "Dictation Root Folder設定処理 - 終了");

            return true;
        }
        #endregion 
    }
}

/*
 * Holds the main transcription window's control fields and the startup helpers that run before the
 * window is used. InitGlossay and Wizard both work out the UI language from the general settings,
 * write it back to the shared static CommonData.DefaultLanguage, and load the "app" glossary for
 * that language; either one returns false when the glossary cannot be loaded.
 * IsSpecialFolderAvailable checks a fixed set of system folders and gathers the names of those
 * that are missing. Wizard also uses its own OptionManager to check the Dictation Root Folder
 * setting, shows a selection dialog when it is unset or invalid, and saves the choice.
 * SetProgressPos moves the splash screen's progress bar forward and logs each step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DSS.CommonGUILib;
using DSS.FileOperationLib;
using DSS.GUIControlLib;
using DSS.WorkflowLib;

namespace DSS.App.TranscriptionModule
{
  using Log = DSS.GUIControlLib.Log;
  public partial class MainWindow : Form
  {
    #region
    /// <summary>Control Panelのデフォルト位置X座標</summary>
    private const int cPLAYBACK_DEFAULT_X = 3;

    /// <summary>Control Panelのデフォルト位置Y座標</summary>
    private const int cPLAYBACK_DEFAULT_Y = 29;

    /// <summary>メッセージ ID の最小値</summary>
    private const int WM_USER = 0x0400; // 1024

    /// <summary>keydownメッセージ定義</summary>
    private const int WM_KEYDOWN = 0x0100; // 256

    /// <summary>B-051</summary>
    private const int WM_EXCUTE_AFTER_VISIBLE_ACTION = 0x4400; // 17408

    #endregion

    #region
    /// <summary>PostMessage</summary>
    /// <param name="hWnd">Windowハンドル</param>
    /// <param name="msg">メッセージID</param>
    /// <param name="wParam">パラメータ1</param>
    /// <param name="lParam">パラメータ2</param>
    [DllImport("User32.dll", CharSet = CharSet.Unicode)]
    public static extern int
        PostMessage([In] IntPtr hWnd, [In][MarshalAs(UnmanagedType.U4)] uint Msg,
                    [In][MarshalAs(UnmanagedType.U4)] uint wParam,
                    [In][MarshalAs(UnmanagedType.U4)] uint lParam);
    #endregion


    #region COMPONENT MANAGEMENT  =======================================================

    /// <summary>ウィンドウ</summary>
    private DSS.GUIControlLib.ControlPanel controlPanel;

    /// <summary>スプラッシュ</summary>
    private DSS.GUIControlLib.Splush splush;

    /// <summary>C2再生ウィンドウ</summary>
    private ConnectionPlaybackControl connectionPlayBack;

    /// <summary>アイコンサイズ</summary>
    private CommonMethods.IconSize iconSize;

    /// <summary>その他項目の設定データ保存クラスのインスタンス</summary>
    private OptionManagement.UsrOtherSettings OptionOtherData;

    /// <summary>セッティングのUI保存クラスのインスタンス</summary>
    private OptionManagement.UsrWcMainWindow optionMainData;

    /// <summary>OptionMannagerのインスタンス</summary>
    private OptionManagement.OptionManager optionManager;

    /// <summary>カスタムツールストリップリスト</summary>
    private List<CustomToolStlipMenuItem> CustomToolList;

    /// <summary>ツールバー情報</summary>
    private ToolBarInfo toolBarInfo;

    /// <summary>保存用ウィンドウサイズ</summary>
    private Size windowNormalSize;

    /// <summary>保存用ウィンドウ位置</summary>
    private Point windowNormalLocation;

    /// <summary>ファイル操作モジュールクラス</summary>
    private FileOperation fileOperation;

    /// <summary>最小化する前のウィンドウ状態</summary>
    private FormWindowState preMinimizeState;

    /// <summary>待ち受けウィンドウクラス</summary>
    private PopupProcess waitProcessDialog;

    /// <summary> FileOperation終了待ちタイマー</summary>
    private Timer _closeWaitTimer;
    /// <summary>Send/Receive flg</summary>
    private bool sendReceiveFlg;

    /// <summary>Fileオペレーション 終了フラグ</summary>
    private bool fileOperationEndFlg;
    /// <summary>File アップロード確認用の変数</summary>
    private bool uploadCheck;
    /// <summary>デバックフラグ</summary>
    private bool isDebugMode;
    #endregion

    /// <summary>C2の再生ウィンドウtoolstrip</summary>
    private WorkArea wkaDataField;

    /// <summary>
    /// Container for the window's components; the fields after it hold the menu items, toolbar
    /// buttons, separators, tool strip panels and context menus that make up the window's menus and
    /// toolbars.
    /// </summary>
    private IContainer components;
    private MenuStrip menuStrip1;
    private ToolStripMenuItem fileMenuItem;
    private ToolStripMenuItem editMenuItem;
    private ToolStripMenuItem viewMenuItem;
    private ToolStripMenuItem playMenuItem;
    private ToolStripMenuItem toolsMenuItem;
    private ToolStripMenuItem deviceMenuItem;
    private ToolStripMenuItem helpMenuItem;
    private ToolStripMenuItem startTranscriptionMenuItem;
    private ToolStripMenuItem convertDictationMenuItem;
    private ToolStripMenuItem startVoiceRecognitionMenuItem;
    private ToolStripMenuItem importDictationMenuItem;
    private ToolStripMenuItem exportDictationMenuItem;
    private ToolStripMenuItem splitMenuItem;
    private ToolStripMenuItem joinMenuItem;
    private ToolStripMenuItem decryptMenuItem;
    private ToolStripMenuItem openDocumentMenuItem;
    private ToolStripMenuItem associateWithDocumentMenuItem;
    private ToolStripMenuItem removeAssociationWithDocumentMenuItem;
    private ToolStripMenuItem changeStatusMenuItem;
    private ToolStripMenuItem exitMenuItem;
    private ToolStripMenuItem cutMenuItem;
    private ToolStripMenuItem copyMenuItem;
    private ToolStripMenuItem pasteMenuItem;
    private ToolStripMenuItem deleteMenuItem;
    private ToolStripMenuItem selectAllMenuItem;
    private ToolStripMenuItem copyToFolderMenuItem;
    private ToolStripMenuItem moveToFolderMenuItem;
    private ToolStripMenuItem folderNavigationMenuItem;
    private ToolStripMenuItem propertyWindowMenuItem;
    private ToolStripMenuItem informationWindowMenuItem;
    private ToolStripMenuItem toolBarMenuItem;
    private ToolStripMenuItem statusBarMenuItem;
    private ToolStripMenuItem playbackControlBarMenuItem;
    private ToolStripMenuItem gridlinesMenuItem;
    private ToolStripMenuItem columnToDisplayMenuItem;
    private ToolStripMenuItem sortByMenuItem;
    private ToolStripMenuItem filterOnOffMenuItem;
    private ToolStripMenuItem inlineEditMenuItem;
    private ToolStripMenuItem refreshMenuItem;
    private ToolStripMenuItem playStopMenuItem;
    private ToolStripMenuItem fastForwardMenuItem;
    private ToolStripMenuItem rewindMenuItem;
    private ToolStripMenuItem nextIndexMarkMenuItem;
    private ToolStripMenuItem previousIndexMarkMenuItem;
    private ToolStripMenuItem volumeMenuItem;
    private ToolStripMenuItem speedMenuItem;
    private ToolStripMenuItem toneMenuItem;
    private ToolStripMenuItem noiseCancellationMenuItem;
    private ToolStripMenuItem channelMenuItem;
    private ToolStripMenuItem insertIndexMarkMenuItem;
    private ToolStripMenuItem deleteIndexMarkMenuItem;
    private ToolStripMenuItem viewAllIndexMarkMenuItem;
    private ToolStripMenuItem nextVerbalCommentMenuItem;
    private ToolStripMenuItem previousVerbalCommentMenuItem;
    private ToolStripMenuItem dictationInstructionCommentModeMenuItem;
    private ToolStripMenuItem introScanMenuItem;
    private ToolStripMenuItem selectSpeakerMenuItem;
    private ToolStripMenuItem submitForEmailMenuItem;
    private ToolStripMenuItem submitForFTPMenuItem;
    private ToolStripMenuItem sendAndReceiveMenuItem;
    private ToolStripMenuItem hotkeyOnOffMenuItem;
    private ToolStripMenuItem keyboardSettingMenuItem;
    private ToolStripMenuItem oleSettingsMenuItem;
    private ToolStripMenuItem optionsMenuItem;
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
    private ToolStripMenuItem syncronizeDateTimeMenuItem;
    private ToolStripMenuItem footSwitchMenuItem;
    private ToolStripMenuItem contentsMenuItem;
    private ToolStripMenuItem aboutTranscriptionModuleMenuItem;
    private ToolStripMenuItem legalNoticeMenuItem;
    private ToolStripMenuItem trademarksMenuItem;
    private ToolStripMenuItem thirdPartySoftwareMenuItem;
    private ToolStripMenuItem standardToolbarMenuItem;
    private ToolStripMenuItem editToolbarMenuItem;
    private ToolStripMenuItem emailFTPToolbarMenuItem;
    private ToolStripMenuItem toolBarCustomizeMenuItem;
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
    private ToolStripMenuItem stereoMenuItem;
    private ToolStripMenuItem monoralMenuItem;
    private ToolStripMenuItem leftMenuItem;
    private ToolStripMenuItem rightMenuItem;
    private ToolStripMenuItem pCSpeakerMenuItem;
    private ToolStripMenuItem minozaDeviceSpeakerMenuItem;
    private ToolStripMenuItem dropDownsendAndReceiveMenuItem;
    private ToolStripMenuItem sendMenuItem;
    private ToolStripMenuItem receiveStripMenuItem;
    private ToolStripMenuItem linkedMenuItem;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripSeparator toolStripSeparator3;
    private ToolStripSeparator toolStripSeparator4;
    private ToolStripSeparator toolStripSeparator5;
    private ToolStripSeparator toolStripSeparator6;
    private ToolStripSeparator toolStripSeparator8;
    private ToolStripSeparator toolStripSeparator9;
    private ToolStripSeparator toolStripSeparator10;
    private ToolStripSeparator toolStripSeparator23;
    private ToolStripSeparator toolStripSeparator11;
    private ToolStripSeparator toolStripSeparator12;
    private ToolStripSeparator toolStripSeparator13;
    private ToolStripSeparator toolStripSeparator14;
    private ToolStripSeparator toolStripSeparator15;
    private ToolStripSeparator toolStripSeparator16;
    private ToolStripSeparator toolStripSeparator17;
    private ToolStripSeparator toolStripSeparator18;
    private ToolStripSeparator toolStripSeparator19;
    private ToolStripMenuItem embeddedMenuItem;
    private ToolStripSeparator toolStripSeparator20;
    private ToolStripSeparator toolStripSeparator21;
    private ToolStripSeparator toolStripSeparator22;
    private ToolStripMenuItem fileNameMenuItem;
    private ToolStripMenuItem authorMenuItem;
    private ToolStripMenuItem workTypeMenuItem;
    private ToolStripMenuItem createdMenuItem;
    private ToolStripMenuItem completedMenuItem;
    private ToolStripMenuItem downloadedMenuItem;
    private ToolStripMenuItem transcriptionistMenuItem;
    private ToolStripMenuItem statusMenuItem;
    private ToolStripMenuItem commentMenuItem;
    private ToolStripMenuItem lengthMenuItem;
    private ToolStripMenuItem fileSizeMenuItem;
    private ToolStripMenuItem fileFormatMenuItem;
    private ToolStripMenuItem recordingLengthMenuItem;
    private ToolStripMenuItem receiverMenuItem;
    private ToolStripMenuItem sentDateMenuItem;
    private ToolStripMenuItem dictationSourceMenuItem;
    private ToolStripMenuItem documentMenuItem;
    private ToolStripMenuItem lastModifiedMenuItem;
    /// <summary>
    /// Status bar of the window, using the library's DSSStatusStrip type rather than a plain
    /// StatusStrip.
    /// </summary>
    private DSSStatusStrip tmStatusbar;
    private OpenFileDialog ofdAddFoler;
    private ToolStripPanel BottomToolStripPanel;
    private ToolStripPanel TopToolStripPanel;
    private ToolStripPanel RightToolStripPanel;
    private ToolStripPanel LeftToolStripPanel;
    private ToolStripContentPanel ContentPanel;
    private ToolStrip StandardToolbar;
    private ToolStripButton StartTranscriptionButton;
    private ToolStripButton ConvertDictationButton;
    private ToolStripButton StartVoiceRecognitionButton;
    private ToolStripSeparator toolStripSeparator24;
    private ToolStripButton ImportDictationButton;
    private ToolStripButton ExportDictationButton;
    private ToolStripSeparator toolStripSeparator25;
    private ToolStripButton SpritButton;
    private ToolStripButton JoinButton;
    private ToolStripSeparator toolStripSeparator26;
    private ToolStripButton DecryptButton;
    private ToolStripSeparator toolStripSeparator27;
    private ToolStripButton ChangeStatusButton;
    private ToolStripSeparator toolStripSeparator28;
    private ToolStripButton RefreshButton;
    private ToolStripSeparator toolStripSeparator29;
    private ToolStripButton HotKeyButton;
    private ToolStripButton SelectSperkerButton;
    private ToolStripButton FootSettingsButton;
    private ToolStripButton OpenDocumentButton;
    private ToolStrip MailToolbar;
    private ToolStripSplitButton SubmitEMailSplitButton;
    private ToolStripButton SubmitFTPButton;
    private ToolStripSplitButton SendRecerveSplitButton;
    private ToolStrip editToolbar;
    private ToolStripButton CutButton;
    private ToolStripButton CopyButton;
    private ToolStripButton PasteButton;
    private ToolStripButton DeleteButton;
    private ToolStripSeparator toolStripSeparator30;
    private ToolStripButton CopyToFolderButton;
    private ToolStripButton MoveToFolderButton;
    /// <summary>
    /// Tool strip that hosts the playback control panel through the ToolStripControlPanel item
    /// below.
    /// </summary>
    private ToolStrip playbackControlPanel;
    private ToolStripControlPanel _tspiControlPanel;
    private ToolStripPanel toolStripPanel1;
    private ToolStripMenuItem tsbSendAndReceiveToolStripMenuItem;
    private ToolStripMenuItem tsbSendToolStripMenuItem;
    private ToolStripMenuItem tsbReceiveToolStripMenuItem;
    private ContextMenuStrip standardContextMenuStrip;
    private ContextMenuStrip editContextMenuStrip;
    private ContextMenuStrip emailFtpContextMenuStrip;
    private ToolStripSeparator toolStripSeparator31;
    private ToolStripMenuItem helpCheckUpdate;
    private ToolStripMenuItem folderMenuItem;
    private ToolStripMenuItem newFolderMenuItem;
    private ToolStripMenuItem addFolderMenuItem;
    private ToolStripMenuItem removeFolderMenuItem;
    private ToolStripMenuItem renameFolderMenuItem;
    private ToolStripSeparator toolStripSeparator7;
    private ToolStripMenuItem folderSettingsMenuItem;
    private HelpProvider ContentsHelp;
    private ToolStripMenuItem startAudioCaptureToolStripMenuItem;
    private ToolStripMenuItem editJobDataToolStripMenuItem;
    private ToolStripButton startAudioCaptureButton;
    private ToolStripSeparator toolStripSeparator32;
    private ToolStripButton insertIndexMarkButton;
    private ToolStripButton deleteIndexMarkButon;
    private ToolStripButton viewAllIndexMarkButton;
    private ToolStripButton introScanButton;
    private ToolStripButton editJobDataButton;
    private ToolStripButton switchToPlaybackControlWindowButton;
    private ToolStripMenuItem switchToPlaybackControlWindowMenuItem;
    private ToolStripSeparator toolStripSeparator33;
    private ToolStripSeparator toolStripSeparator34;
    private ToolStripMenuItem changeStorageMenuItem;
    private ToolStripButton associateDocumentButton;
    private ToolStripButton removeAssociateDocumentButton;
    private ToolStripMenuItem JumpToEndMenuItem;
    private ToolStripMenuItem JumpToTopMenuItem;
    private ToolStripMenuItem NoiseCancellationLevelMenuItem;
    private ToolStripMenuItem StopMenuItem;
    private ToolStripMenuItem switchRemainLength;
    private ToolStripMenuItem backToMain;
    private ToolStripMenuItem workgroupMenuItem;
    private ToolStripMenuItem changeRepositoryMenuItem;
    private ToolStripSeparator toolStripSeparator35;
    private ToolStripMenuItem changeLicenseServerMenuItem;


    #region InitializeComponent  ========================================================
    /// <summary>多言語对験</summary>
    private bool InitGlossay()
    {
      //言語を取得
      string defaultLanguage = DSS.GUIControlLib.CommonData.DefaultLanguage;
      // GetInstance may return null; in that case the language stays at whatever
      // CommonData.DefaultLanguage already holds.
      UtilDataManager utilData = DSS.GUIControlLib.UtilDataManager.GetInstance();
      if (utilData != null)
      {
        // A missing general config is the second fallback: the CommonData default is kept and only
        // the log records which language was used.
        OptionManagement.CfgUsGeneral cfgUsGeneral = utilData.CfgGeneral;
        if (cfgUsGeneral != null)
        {
          defaultLanguage = cfgUsGeneral.strLanguageSelectionLanguage;
          // The value is written back to the shared static, so later code that reads
          // CommonData.DefaultLanguage sees the configured language rather than the built-in
          // default.
          DSS.GUIControlLib.CommonData.DefaultLanguage = defaultLanguage;
        }
      }
      // The language is logged before the glossary load, so a failure that follows can be matched
      // to the language that was requested.
      Log.Output(Log.LogType.STATISTICS, "TranscriptionModule.MainWindow", "MainWindow"
        , "言語取得（{0}）"
        , defaultLanguage);

      // Loads the "app" string set for the chosen language; GlossaryInitializeResult turns this
      // result into the bool that is returned and shows the message box on failure.
      DSS.GUIResourceLib.Glossary.GlossaryResult Result =
        DSS.GUIResourceLib.Glossary.Initialize("app", defaultLanguage);

      //多言語化ダイアログBOX表示を行う
      return CommonMethods.GlossaryInitializeResult(Result);
    }

    /// <summary>プログレス値の設定</summary>
    private void SetProgressPos(ref DSS.GUIControlLib.Splush sp, int pos)
    {
      // pos is passed straight to the splash screen; the caller chooses the step value.
      sp.StepUpProgress(pos);
      // Each progress step is written to the statistics log, so the log can show how far startup
      // got.
      Log.Output(Log.LogType.STATISTICS, "Transcription.MainWindow", "MainWindow", "プログレス更新 " + pos.ToString());
    }
    /// <summary>
    /// 確認特殊フォルダー可否
    /// </summary>
    /// <param name="errcode">err message which is missing folder name</param>
    /// <returns>Process is Successed or not</returns>
    private bool IsSpecialFolderAvailable(out string errcode)
    {
      // errcode starts as null; appending to a null string in C# treats it as empty, so the first
      // missing folder gives "\r\nTemplates" with no null text in front.
      errcode = null;
      // Environment.GetFolderPath returns an empty string when the folder is not defined or does
      // not exist, which is why each check tests IsNullOrEmpty.
      string folderName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Templates);
      if (string.IsNullOrEmpty(folderName))
      {
        // Each missing folder adds a line break and its label, so the caller can show the result
        // as a list, one folder per line.
        errcode += "\r\nTemplates";
      }
      folderName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
      if (string.IsNullOrEmpty(folderName))
      {
        errcode += "\r\nLocalApplicationData";
      }
      // SpecialFolder.Personal is the current user's documents folder; it is reported here under
      // the label "MyDocuments".
      folderName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
      if (string.IsNullOrEmpty(folderName))
      {
        errcode += "\r\nMyDocuments";
      }
      folderName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
      if (string.IsNullOrEmpty(folderName))
      {
        errcode += "\r\nCommonApplicationData";
      }
      folderName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory);
      if (string.IsNullOrEmpty(folderName))
      {
        errcode += "\r\nDesktopDirectory";
      }
      // Personal has the same enum value as MyDocuments, so a missing documents folder adds both
      // "\r\nMyDocuments" and "\r\nPersonal" to errcode.
      folderName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
      if (string.IsNullOrEmpty(folderName))
      {
        errcode += "\r\nPersonal";
      }
      // Unlike the checks above, the System and Startup checks are skipped when the platform is
      // Unix, so a missing folder there never fails the check.
      folderName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.System);
      // Mono on Linux has no System folder and returns "" for it.
      if (string.IsNullOrEmpty(folderName) && System.Environment.OSVersion.Platform != System.PlatformID.Unix)
      {
        errcode += "\r\nSystem";
      }
      folderName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Startup);
      // Mono on Linux has no Startup folder and returns "" for it.
      if (string.IsNullOrEmpty(folderName) && System.Environment.OSVersion.Platform != System.PlatformID.Unix)
      {
        errcode += "\r\nStartup";
      }

      // errcode stays null only when every check passed. Example: on Windows with Templates and
      // Startup missing, errcode is "\r\nTemplates\r\nStartup" and the method returns false.
      if (string.IsNullOrEmpty(errcode))
        return true;

      return false;
    }
    /// <summary>
    /// 初回起動時にウィザードを呼出し、Dictation Root Folderの設定をさせる。
    /// Dictation Root Folderに設定が不正なファイルパスがある場合、即、ウィザードを呼出し、Dictation Root Folderの設定をさせる。
    /// 設定した場合、変更したパスを設定に記録する。
    /// </summary>
    private bool Wizard()
    {
      //OptionMngEx.dllはこの関数内でのみ使う
      OptionManagement.OptionManager optionMngEx = new OptionManagement.OptionManager();
      // The manager is set up for the TRANSCRIPTION module; any return other than NORMAL ends the
      // wizard with false before any language or folder work.
      var ret = optionMngEx.Initialize(OptionManagement.ModuleType.TRANSCRIPTION);
      if (ret != OptionManagement.Return.NORMAL)
      {
        Log.Output(Log.LogType.ERROR, "TranscriptionModule.MainWindow", "Wizard", "OptionManager初期化失敗");
        //初期化失敗 起動しない。
        return false;
      }

      //言語を取得
      string defaultLanguage = DSS.GUIControlLib.CommonData.DefaultLanguage;
      // The general config is read through the IOptionManager interface; a null result is only
      // logged, and the current CommonData language is used instead.
      OptionManagement.CfgUsGeneral cfgUsGeneral = null;
      ((OptionManagement.IOptionManager)optionMngEx).GetCfgUsGeneral(out cfgUsGeneral);
      if (cfgUsGeneral == null)
      {
        Log.Output(Log.LogType.ERROR, "TranscriptionModule.MainWindow", "Wizard", "generalがnull");
      }
      else
      {
        defaultLanguage = cfgUsGeneral.strLanguageSelectionLanguage;
        // As in InitGlossay, the shared static language is updated so code that runs later uses
        // the same language as this wizard.
        DSS.GUIControlLib.CommonData.DefaultLanguage = defaultLanguage;
      }
      Log.Output(Log.LogType.STATISTICS, "TranscriptionModule.MainWindow", "Wizard"
        , "言語取得（{0}）"
        , defaultLanguage);

      // The glossary is loaded here, before the root folder dialog is built.
      DSS.GUIResourceLib.Glossary.GlossaryResult Result =
        DSS.GUIResourceLib.Glossary.Initialize("app", defaultLanguage);

      // GlossaryInitializeResult decides whether the loaded strings can be used; on false the
      // wizard returns false, and the log says the app is not started.
      var res = CommonMethods.GlossaryInitializeResult(Result);
      if (!res)
      {
        Log.Output(Log.LogType.ERROR, "TranscriptionModule.MainWindow", "Wizard", "取得した文字列が空文字。アプリを起動しない");
        return false;
      }

      // From here on, two flags decide whether the folder dialog is shown: one for an unset value
      // and one for a value that fails validation.
      Log.Output(Log.LogType.STATISTICS, "TranscriptionModule.MainWindow", "Wizard", "Dictation Root Folder設定処理 - 開始");

      //Dictation Root Folderの設定
      var isNeedResetRootFolder = false;
      // Set only when a stored, non-empty path fails IsValidPath; it stays false when the value is
      // unset.
      var isCfgInvalidPath = false;
      // Stays empty when the folder config is null or unset; an invalid stored path is kept here
      // so the dialog can show it again.
      var rootFolders = string.Empty;

      // If the root folder config is null, it is only logged and both flags stay false, so no
      // dialog is shown, no setting is saved, and the wizard still returns true.
      OptionManagement.CfgFdRootFolder cfgRootFolder = null;
      ((OptionManagement.IOptionManager)optionMngEx).GetCfgFdRootFolder(out cfgRootFolder);
      if (cfgRootFolder == null)
      {
        Log.Output(Log.LogType.ERROR, "TranscriptionModule.MainWindow", "Wizard", "CfgRootFolderがnull");
      }
      else
      {
        rootFolders = cfgRootFolder.strDictation;
        // An empty or null strDictation counts as a first run and forces the dialog, which then
        // starts at the personal folder.
        if (string.IsNullOrEmpty(rootFolders))
        {
          Log.Output(Log.LogType.STATISTICS, "TranscriptionModule.MainWindow", "Wizard", "Dictation Root Folderは未設定");
          isNeedResetRootFolder = true;
        }
        else
        {
          Log.Output(Log.LogType.STATISTICS, "TranscriptionModule.MainWindow", "Wizard"
            , string.Format("Dictation Root Folderは設定済み:{0}", rootFolders));
          // A stored value turns the reset flag off; the dialog can still appear through the
          // validation check below.
          isNeedResetRootFolder = false;

          //RootFolder設定値に"[PersonalFolder]"を設定していた場合マイドキュメントのパスに置き換え再登録
          if (rootFolders == "[PersonalFolder]")
          {
            // The "[PersonalFolder]" placeholder is replaced with the real documents path, and the
            // new value is saved before the path is validated.
            rootFolders = ((OptionManagement.IOptionManager)optionMngEx).GetPersonalFolderPath();
            cfgRootFolder.strDictation = rootFolders;
            optionMngEx.SetCfgFdRootFolder(cfgRootFolder);
            // After the root itself is saved, ReplacePersonalFolder2RootFolder_All(false) is
            // called on the manager so the placeholder is handled beyond the root folder entry as
            // well.
            optionMngEx.ReplacePersonalFolder2RootFolder_All(false);
          }

          //起動時点で、パスが不正の時は、ウィザードを即、表示する。
          var checkDialog = new DictationRootFolderDialog(false);
          // This dialog object is only used to check the path with IsValidPath(false); it is never
          // shown.
          checkDialog.SelectedPath = rootFolders;
          if (!checkDialog.IsValidPath(false))
          {
            isCfgInvalidPath = true;
          }
        }
      }

      // The dialog is shown in two cases: the value is unset (first run) or the stored path is
      // invalid; a valid stored path skips it.
      if (isNeedResetRootFolder || isCfgInvalidPath)
      {
        // The user's documents path is used as the dialog's default path in both cases.
        var dfd = ((OptionManagement.IOptionManager)optionMngEx).GetPersonalFolderPath();
        // The constructor flag tells the dialog whether it was opened because the stored path was
        // invalid.
        var dlg = new DictationRootFolderDialog(isCfgInvalidPath);
        dlg.DefaultPath = dfd;
        // For an invalid path, the bad stored value is preselected so the user sees what failed;
        // for an unset value, the documents path is preselected.
        dlg.SelectedPath = isCfgInvalidPath ? rootFolders : dfd;
        // The dialog's result is not checked; whatever SelectedPath holds after it closes is
        // stored as the new root.
        dlg.ShowDialog();
        var newValue = dlg.SelectedPath;

        // The chosen path is logged, so the log shows what the user selected.
        Log.Output(Log.LogType.STATISTICS, "TranscriptionModule.MainWindow", "MainWindow"
          , string.Format("Dictation Root Folderが選択された:{0}", newValue));

        // The new root overwrites strDictation in the same config object that was read above, and
        // is saved through the local manager.
        cfgRootFolder.strDictation = newValue;
        optionMngEx.SetCfgFdRootFolder(cfgRootFolder);
        Log.Output(Log.LogType.STATISTICS, "TranscriptionModule.MainWindow", "MainWindow"
          , "Dictation Root Folderを設定した");
      }

      // The replacement pass runs again only in the first-run case; when an invalid stored path
      // was corrected, it is not run here.
      if (isNeedResetRootFolder)
      {
        // This runs after the new root has been saved with SetCfgFdRootFolder.
        optionMngEx.ReplacePersonalFolder2RootFolder_All(false);
      }

      Log.Output(Log.LogType.STATISTICS, "TranscriptionModule.MainWindow", "MainWindow", "Dictation Root Folder設定処理 - 終了");

      // True is reached whenever the manager and glossary set up correctly, whether or not the
      // dialog was shown or the folder config was present.
      return true;
    }
    #endregion
  }
}

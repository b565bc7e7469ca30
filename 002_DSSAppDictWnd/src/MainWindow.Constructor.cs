/*
 * Builds the dictation module's main window in one long constructor and moves a splash progress
 * bar forward as each stage finishes. It first positions and shows the splash, loads the shared
 * user settings and language, and initializes the glossary. It then checks the option manager's
 * state, starts license checking and checks the remote session and the device controller. After
 * InitializeComponent it fills menu items and toolbar buttons with glossary text and images, and
 * attaches handlers to the work area, the playback connection and the file operation's completion
 * events. It ends by initializing the work area and calling Init and TrainingInit. The order
 * matters: the glossary must be ready before any GetString call, the designer controls must exist
 * before they are touched, and most handlers are attached before the work area is initialized.
 * Three early failures close the form and return, which skips every later step.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DSS.FileOperationLib;
using DSS.GUIControlLib.OptionDialog;
using OptionManagement;
using DSS.GUIControlLib;
using DSS.GUIResourceLib;
using DSS.DeviceOperation;
using DSS.WorkflowLib;
using ModuleType = OptionManagement.ModuleType;

#endregion

namespace DSS.App.DictWnd {
  // DSS.Log (a namespace of DSS.dll) would hide the GUIControlLib Log class for this namespace.
  using Log = DSS.GUIControlLib.Log;

  /// <summary>
  /// メインウィンドウ
  /// </summary>
  public partial class MainWindow : Form {
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public MainWindow() {
      // Set before any step that can fail, so the process state already has a value when the
      // constructor returns early.
      this.nowProcess = MainWindow.WaitProcess.NonProcess;
      // スプラッシュの作成
      this.splush = new Splush(ModuleType.Dictation);
      // The out argument overwrites this value. It is only given a value so the variable is
      // definitely assigned.
      Point splushpoint = Point.Empty;
      // Only the ERROR_POINT_SPLUSH return value stops startup. Any other result goes on, using
      // the point the call returned for the splash.
      if( CommonMethods.GetPointForMainWindow( ModuleType.Dictation,out splushpoint ) ==CommonMethods.ERROR_POINT_SPLUSH ) {
        Log.Output( Log.LogType.Error, "DictWnd.MainWindow", "MainWindow", "MainWindow情報を取得できない。アプリを起動しない" );
        // Closing here, inside the constructor and before the form is shown, plus the return
        // below, skips all later setup. No controls are filled in, no handlers are attached and no
        // license check starts.
        this.Close( );
        return;
      }
      // スプラッシュに初期表示位置を設定
      this.splush.SetSplashPosition( splushpoint );
      // The splash is shown before the slow steps so progress is visible. Across the constructor
      // the values passed to StepUpProgress rise from 1 to 100.
      this.splush.Show( );
      this.splush.StepUpProgress( 1 );

      // UntilDataのインスタンス化
      UtilDataManager.CreateInstance( ModuleType.Dictation );
      // 言語情報を取得する
      String language = CommonData.DefaultLanguage;

      // This relies on UtilDataManager.CreateInstance having run just above. The general settings
      // come from that shared instance.
      CfgUsGeneral cfgGeneral = UtilDataManager.GetInstance().CfgGeneral;

      // When no general settings exist, language keeps CommonData.DefaultLanguage and the shared
      // default is left unchanged.
      if( cfgGeneral != null ) {
        // This trace is written before language is reassigned from the settings, so it records the
        // value held at this point.
        Log.Output( Log.LogType.Trace,
                    "DictationModule.MainWindow",
                    "MainWindow",
                    "言語取得（{0}）",
                    language );
        // 選択された言語を取得する
        language = cfgGeneral.strLanguageSelectionLanguage;
        // The chosen language is written back to the shared default so later readers of
        // CommonData.DefaultLanguage get the user's choice.
        CommonData.DefaultLanguage = language;
      }
      //Glossaryの初期化　初期化できなかった場合、処理終了
      Glossary.GlossaryResult initGlossaryResult = Glossary.Initialize( "app", language );
      // GlossaryInitializeResult turns the initialize result into a bool. A false result aborts
      // before any Glossary.GetString call can run against a glossary that failed to load.
      if( CommonMethods.GlossaryInitializeResult( initGlossaryResult ) == false ) {
        // This failure is logged under the text for an empty string and the window does not start.
        Log.Output( Log.LogType.Error, "DictationModule.MainWindow", "MainWindow", "取得した文字列が空文字。アプリを起動しない" );
        this.Close( );
        return;
      }
      // tollbar親,子Itemの配列の初期化
      toolBarInfo = new ToolBarInfo();
      // ウィンドウの位置、スプリッタ値、ビュー切り替えを管理する
      optionMainData = UtilDataManager.GetInstance().UserMainWindow;
      // フォルダビュイー以外
      OptionOtherData = UtilDataManager.GetInstance().UserOtherSettings;
      // Both the main-window settings and the other settings must exist. If either is null,
      // startup stops, because later code reads them (for example in RestoreOptionManagerData).
      if( optionMainData == null || OptionOtherData == null ) {
        Log.Output( Log.LogType.Error, "DictationModule.MainWindow", "MainWindow", "OptionManager情報を取得できない。アプリを起動しない" );
        this.Close( );
        return;
      }

      // Dictation
      CommonMethods.IsTrainingMode = true;

      // The option manager may be null. In that case none of the warnings below appear and startup
      // goes on.
      optionManager = UtilDataManager.GetInstance( ).OptionManager;
      // オプション管理情報の状態に応じてメッセージを表示する。
      if( optionManager != null ) {
        // This is an else-if chain, so at most one warning appears, the first failing check in
        // this order: folder exists, repository writable, repository success, open-file write. For
        // example, a missing folder plus a non-writable repository shows only the message for
        // string 3345.
        if( !optionManager.FolderExist ) {
          String message = Glossary.GetString( 3345 );
          MessageBox.Show( message, Glossary.GetString( 2804 ), MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
        }
        else if( !optionManager.RepositoryWriteEnabled ) {
          // Reached only when the folder exists but the repository cannot be written.
          String message = Glossary.GetString( 3346 );
          MessageBox.Show( message, Glossary.GetString( 2804 ), MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
        }
        else if( !optionManager.RepositorySuccess ) {
          // A repository failure shows string 3344 by default.
          String message = Glossary.GetString( 3344 );
          // When the repository path change also failed, the more specific string 3108 replaces
          // the default message before it is shown.
          if( !optionManager.RepositoryPathChangeSuccess ) {
            //Dragon統合プロファイル作成に失敗したのでその旨を伝えるメッセージを表示
            message = Glossary.GetString( 3108 );
          }
          // Every warning in this chain uses string 2804 as its caption and an exclamation icon,
          // and startup continues after OK.
          MessageBox.Show( message, Glossary.GetString( 2804 ), MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
        }
        else if( !optionManager.WriteOpenFileSuccess )
        {
            // Reached only when every earlier repository check passed but the open-file write did
            // not.
            String message = Glossary.GetString( 3347 ); 
            // Of the four branches, only this one also changes CommonMethods.CanWriteProfile. The
            // other warnings leave it as it was.
            MessageBox.Show( message, Glossary.GetString( 2804 ), MessageBoxButtons.OK, MessageBoxIcon.Exclamation ); 
            //プロファイルの作成ができなかったときは、プロファイルの操作をさせない。
            CommonMethods.CanWriteProfile = false;
        }
      }
      // Option and repository checks are done.
      this.splush.StepUpProgress( 3 );

      //////////////////////////////////////////////////////////////////////////////////////
      //// ライセンスマネージャ（UDPを含む）
      //////////////////////////////////////////////////////////////////////////////////////
      // ライセンスのチェックタイプを取得
      CommonMethods.LicenseType = CommonMethods.LicenseCheck( );
      // The license type is kept in the static CommonMethods.LicenseType so other code can read
      // which path was chosen here.
      if( CommonMethods.LicenseType == CommonMethods.LicenseCheckType.UDP ) {
        Log.Output( Log.LogType.Trace, "DictationModule.MainWindow", "MainWindow", "LicenseCheckのタイプがUDP" );
        // UDPWrapper.InitCheck guards against initializing the UDP license a second time.
        // LicenseInit runs only while it is false.
        if( !UDPWrapper.InitCheck ) {
          // The wrapper is obtained from CommonMethods, not created here.
          UDPWrapper udp = CommonMethods.GetUDPWrapper( );
          udp.LicenseInit( UDPWrapper.ModuleType.Dictation );
        }
      }
      else if( CommonMethods.LicenseType == CommonMethods.LicenseCheckType.LicenseManager ) {
        Log.Output( Log.LogType.Trace, "DictationModule.MainWindow", "MainWindow", "LicenseCheckのタイプがLicenseManager" );
        // For the license manager path, the wrapper comes from CommonMethods and LMStart is called
        // with no condition.
        LMwrapper lmWrapper = CommonMethods.GetLMWrapper( );
        lmWrapper.LMStart( );
      }
      else {
        // An unknown license type is only logged. No license check is started and startup
        // continues.
        Log.Output( Log.LogType.Error, "DictationModule.MainWindow", "MainWindow", "LicenseCheckのタイプがUnKnown" );
      }
      this.splush.StepUpProgress( 5 );

      // A remote client session without the client driver gets a warning only. The window still
      // starts.
      if( RemoteSession.Session == RemoteMode.Client && RemoteSession.EnableClientDriver == false ) {
        MessageBox.Show( Glossary.GetString( 2994 ), Glossary.GetString( 1038 ),
          MessageBoxButtons.OK, MessageBoxIcon.Warning );
      }

      // The same warning rule applies to the Dictaphone remote mode, using a different message
      // string but the same caption.
      if( RemoteSession.Session == RemoteMode.Dictaphone && RemoteSession.EnableClientDriver == false ) {
        MessageBox.Show( Glossary.GetString( 2995 ), Glossary.GetString( 1038 ),
     MessageBoxButtons.OK, MessageBoxIcon.Warning );
      }

      // RegisterWindowMessage returns the same message number to every process that registers the
      // same string. The number is kept so a message carrying it can be recognized later.
      this._uintRegisterUpdateMessage = Win32Api.RegisterWindowMessage( cREGISTER_WINDOW_MESSAGE );

      this.splush.StepUpProgress( 10 );
      // A null device controller produces a warning, but startup goes on without stopping.
      DeviceController deviceControl = DeviceController.GetInstance( );
      if( deviceControl == null ) {
        MessageBox.Show( Glossary.GetString( 3112 ), Glossary.GetString( 2784 ),
         MessageBoxButtons.OK, MessageBoxIcon.Warning );
      }
      // CodecFilterチェック
      CodecFilterChecker.CheckCodecAndFilterRegistered();

      // Created before InitializeComponent, so the list exists before any designer-created control
      // could reach it.
      this.CustomToolList = new List<CustomToolStlipMenuItem>( );
      // This debug write marks that the constructor was reached.
      UnitDebug.Write( "MainWindow", "MainWindow", "コンストラクタコールチェック" );
      // Creates the designer controls. Every menu item, toolbar button and work-area member used
      // below depends on this call.
      InitializeComponent();
      // Assigned after InitializeComponent, so it replaces whatever name the designer set.
      this.Name = "MainWindow";
      this.splush.StepUpProgress( 45 );
      // Evaluated once during construction and kept in a field.
      this.isDebugMode = IsDebugMode( );
      // タイトルの設定
      Text = GetTitleBaseString( );

      // エラーメッセージを一括作成
      CommonMethods.CreateErrorMessages( );

      // ファイルメニュー
      fileMenuItem.Text = Glossary.GetString( 1610 );
      // 新規ディクテーション
      newDictationMenuItem.Text = Glossary.GetString( 1211 ) + "...";
      // Images are looked up by resource key through Accessor. This first item also gets its
      // transparent color set explicitly here.
      newDictationMenuItem.Image = Accessor.GetImage( "DM_TM_Icon_TB_NewDictation_22" );
      // Pixels of RGB 192,192,192 are drawn as transparent. The loops further down apply the same
      // color to every item in several menus.
      newDictationMenuItem.ImageTransparentColor = Color.FromArgb( 192, 192, 192 );
      // ディクテーション編集
      editDictationMenuItem.Text = Glossary.GetString( 1043 ) + "...";
      // From here on each menu item pairs a glossary string with an Accessor image key in the same
      // way.
      editDictationMenuItem.Image = Accessor.GetImage( "DM_TM_Icon_TB_EditDictation_22" );
      // ファイルの変換
      convertDictationMenuItem.Text = Glossary.GetString( 1071 ) + "...";
      convertDictationMenuItem.Image = Accessor.GetImage( "DM_TM_Icon_TB_ConvertFileFormat_22" );
      // ボイス認識開始
      startVoiceRecognitionMenuItem.Text = Glossary.GetString( 1101 );
      startVoiceRecognitionMenuItem.Image = Accessor.GetImage( "DM_TM_Icon_TB_StartVoiceRecognition_22" );
      // インポート
      importDictationMenuItem.Text = Glossary.GetString( 1086 ) + "...";
      importDictationMenuItem.Image = Accessor.GetImage( "DM_TM_Icon_TB_Import_22" );
      // エクスポート
      exportDictationMenuItem.Text = Glossary.GetString( 1082 );
      exportDictationMenuItem.Image = Accessor.GetImage( "DM_TM_Icon_TB_Export_22" );
      // 分割
      splitMenuItem.Text = Glossary.GetString( 1098 ) + "...";
      splitMenuItem.Image = Accessor.GetImage( "DM_TM_Icon_TB_Split_22" );
      // 結合
      joinMenuItem.Text = Glossary.GetString( 1089 ) + "...";
      joinMenuItem.Image = Accessor.GetImage( "DM_TM_Icon_TB_Join_22" );
      // 暗号化
      encryptMenuItem.Text = Glossary.GetString( 1081 );
      encryptMenuItem.Image = Accessor.GetImage( "DM_TM_Icon_TB_Encrypt_22" );
      // 暗号解除
      decryptMenuItem.Text = Glossary.GetString( 1075 );
      decryptMenuItem.Image = Accessor.GetImage( "DM_TM_Icon_TB_Decrypt_22" );
      // 関連文書を開く
      openDocumentMenuItem.Text = Glossary.GetString( 1627 ) + "...";
      openDocumentMenuItem.Image = Accessor.GetImage( "DM_TM_Icon_TB_OpenDocumet_22" );
      // 関連文書を関連づける
      associateWithDocumentMenuItem.Text = Glossary.GetString( 1589 ) + "...";
      associateWithDocumentMenuItem.Image = Accessor.GetImage( "DM_TM_Icon_TB_AssociateDocument_22" );
      // 関連文書の解除
      removeAssociationWithDocumentMenuItem.Text = Glossary.GetString( 1636 );
      removeAssociationWithDocumentMenuItem.Image = Accessor.GetImage( "DM_TM_Icon_TB_RemoveAssosiation_22" );
      // ジョブデータの編集
      editJobDataMenuItem.Text = Glossary.GetString( 1034 );
      editJobDataMenuItem.Image = Accessor.GetImage( "DM_TM_Icon_TB_EditJobData_22" );
      // ステータスの変更
      changeStatusMenuItem.Text = Glossary.GetString( 1069 ) + "...";
      changeStatusMenuItem.Image = Accessor.GetImage( "DM_TM_Icon_TB_ChangeStatus_22" );
      // 終了
      exitMenuItem.Text = Glossary.GetString( 1608 );
      // フォルダーメニュー
      folderMenuItem.Text = Glossary.GetString( 1563 );
      // 新規フォルダ...
      newFolderMenuItem.Text = Glossary.GetString( 1621 ) + "...";
      newFolderMenuItem.Image = Accessor.GetImage( "DM_TM_Icon_TB_NewFolder_22" );
      // フォルダの追加...
      addFolderMenuItem.Text = Glossary.GetString( 1588 ) + "...";
      addFolderMenuItem.Image = Accessor.GetImage( "DM_TM_Icon_TB_AddFolder_22" );
      // フォルダの削除
      removeFolderMenuItem.Text = Glossary.GetString( 1637 );
      removeFolderMenuItem.Image = Accessor.GetImage( "DM_TM_Icon_TB_RemoveFolder_22" );
      // フォルダ名の変更
      renameFolderMenuItem.Text = Glossary.GetString( 1639 );
      renameFolderMenuItem.Image = Accessor.GetImage( "DM_TM_Icon_TB_RenameFolder_22" );
      // フォルダ設定...
      folderSettingsMenuItem.Text = Glossary.GetString( 1083 ) + "...";
      folderSettingsMenuItem.Image = Accessor.GetImage( "DM_TM_Icon_TB_FolderSettings_22" );
      // 編集
      editMenuItem.Text = Glossary.GetString( 1079 );
      // 切り取り
      cutMenuItem.Text = Glossary.GetString( 1074 );
      cutMenuItem.Image = Accessor.GetImage( "DM_TM_Icon_TB_Cut_22" );
      // コピー
      copyMenuItem.Text = Glossary.GetString( 1072 );
      copyMenuItem.Image = Accessor.GetImage( "DM_TM_Icon_TB_Copy_22" );
      // 貼り付け
      pasteMenuItem.Text = Glossary.GetString( 1093 );
      pasteMenuItem.Image = Accessor.GetImage( "DM_TM_Icon_TB_Paste_22" );
      // 削除
      deleteMenuItem.Text = Glossary.GetString( 1076 );
      deleteMenuItem.Image = Accessor.GetImage( "DM_TM_Icon_TB_Delete_22" );
      // すべて選択
      selectAllMenuItem.Text = Glossary.GetString( 1642 );
      // フォルダにコピー
      copyToFolderMenuItem.Text = Glossary.GetString( 1073 ) + "...";
      copyToFolderMenuItem.Image = Accessor.GetImage( "DM_TM_Icon_TB_CopyToFolder_22" );
      // フォルダに移動
      moveToFolderMenuItem.Text = Glossary.GetString( 1091 ) + "...";
      moveToFolderMenuItem.Image = Accessor.GetImage( "DM_TM_Icon_TB_MoveToFolder_22" );
      // 表示(&V)
      viewMenuItem.Text = Glossary.GetString( 1652 );
      // 再生コントロールウィンドウに切り替え
      switchToPlaybackControlWindowMenuItem.Text = Glossary.GetString( 1168 );
      switchToPlaybackControlWindowMenuItem.Image = Accessor.GetImage( "DM_TM_Icon_TB_ViewPlaybackWindow_22" );
      // フォルダのナビゲーション
      folderNavigationMenuItem.Text = Glossary.GetString( 1612 );
      // プロパティウィンドウ
      propertyWindowMenuItem.Text = Glossary.GetString( 1634 );
      // 情報ウィンドウ
      informationWindowMenuItem.Text = Glossary.GetString( 1615 );
      // ツールバー
      toolBarMenuItem.Text = Glossary.GetString( 1648 );
      // ステータスバー
      statusBarMenuItem.Text = Glossary.GetString( 1645 );
      // 再生コントロールバー
      playbackControlBarMenuItem.Text = Glossary.GetString( 1631 );
      // グリッド線
      gridlinesMenuItem.Text = Glossary.GetString( 1613 );
      // 表示する項目...
      columnToDisplayMenuItem.Text = Glossary.GetString( 1070 ) + "...";
      // ソート条件
      sortByMenuItem.Text = Glossary.GetString( 1643 );
      // フィルタをオン/オフにする
      filterOnOffMenuItem.Text = Glossary.GetString( 1611 );
      // Unlike most items, this one's image key does not follow the DM_TM_Icon_ pattern.
      filterOnOffMenuItem.Image = Accessor.GetImage( "FilterOnOff" );
      // インライン編集
      inlineEditMenuItem.Text = Glossary.GetString( 1616 );
      inlineEditMenuItem.Image = Accessor.GetImage( "DM_TM_Icon_InlineEditOn_22" );
      // 最新の情報に更新
      refreshMenuItem.Text = Glossary.GetString( 1094 );
      refreshMenuItem.Image = Accessor.GetImage( "DM_TM_Icon_TB_Refresh_22" );
      // 標準
      standardMenuItem.Text = Glossary.GetString( 1099 );
      // 編集
      editToolbarMenuItem.Text = Glossary.GetString( 1079 );
      // メールＦＴＰ(&S)
      emailFTPMenuItem.Text = Glossary.GetString( 1080 );
      // ツールバーのカスタマイズ...
      toolBarCustomizeMenuItem.Text = Glossary.GetString( 1593 ) + "...";
      // 再生
      playMenuItem.Text = Glossary.GetString( 1629 );
      // playstop
      playStopMenuItem.Text = Glossary.GetString( 1630 );
      // 早送り
      fastForwardMenuItem.Text = Glossary.GetString( 1609 );
      // 巻き戻し
      rewindMenuItem.Text = Glossary.GetString( 1640 );
      // 次のインデックスマーク
      nextIndexMarkMenuItem.Text = Glossary.GetString( 1622 );
      // 前のインデックスマーク
      previousIndexMarkMenuItem.Text = Glossary.GetString( 1632 );
      // ボリューム
      volumeMenuItem.Text = Glossary.GetString( 1653 );
      // スピード
      speedMenuItem.Text = Glossary.GetString( 1644 );
      // トーン
      toneMenuItem.Text = Glossary.GetString( 1647 );
      // ノイズキャンセレーション
      noiseCancellationMenuItem.Text = Glossary.GetString( 1624 );
      // インデックスマークを挿入
      insertIndexMarkMenuItem.Text = Glossary.GetString( 1087 );
      // Index-mark menu items use the same glossary ids as the matching toolbar buttons set
      // further down.
      insertIndexMarkMenuItem.Image = Accessor.GetImage( "DM_TM_Icon_TB_AddIndex_22" );
      // インデックスマークを削除
      deleteIndexMarkMenuItem.Text = Glossary.GetString( 1077 );
      deleteIndexMarkMenuItem.Image = Accessor.GetImage( "DM_TM_Icon_TB_DeleteIndex_22" );
      // 全てのインデックスマークを表示
      viewAllIndexMarkMenuItem.Text = Glossary.GetString( 1103 );
      viewAllIndexMarkMenuItem.Image = Accessor.GetImage( "View_All_Index_Mark" );
      // 次の口述インデックスへ
      nextVerbalCommentMenuItem.Text = Glossary.GetString( 1623 );
      // 前の口述インデックスへ
      previousVerbalCommentMenuItem.Text = Glossary.GetString( 1633 );
      // 口述の指示コメント
      dictationInstructionCommentModeMenuItem.Text = Glossary.GetString( 1596 );
      // Intro Scan
      introScanMenuItem.Text = Glossary.GetString( 1088 );
      introScanMenuItem.Image = Accessor.GetImage( "DM_TM_Icon_TB_IntroScan_22" );
      // The volume, speed and tone submenus reuse one pair of strings: 1213 for the up item and
      // 1078 for the down item.
      volumeupMenuItem.Text = Glossary.GetString( 1213 );
      volumedownMenuItem.Text = Glossary.GetString( 1078 );
      speedupMenuItem.Text = Glossary.GetString( 1213 );
      speeddownMenuItem.Text = Glossary.GetString( 1078 );
      toneupMenuItem.Text = Glossary.GetString( 1213 );
      tonedownMenuItem.Text = Glossary.GetString( 1078 );
      // The four noise-cancellation choices each get their own string, 1734 to 1737 in order.
      noiseOffMenuItem.Text = Glossary.GetString( 1734 );
      noiseOneMenuItem.Text = Glossary.GetString( 1735 );
      noiseTwoMenuItem.Text = Glossary.GetString( 1736 );
      noiseThreeMenuItem.Text = Glossary.GetString( 1737 );
      // ツール
      toolsMenuItem.Text = Glossary.GetString( 1649 );
      // スピーカー装置の選択
      selectSpeakerMenuItem.Text = Glossary.GetString( 1095 );
      // The e-mail and FTP submit items share string ids with the mail toolbar buttons set further
      // down.
      submitForEmailMenuItem.Text = Glossary.GetString( 1102 );
      submitForEmailMenuItem.Image = Accessor.GetImage( "DM_TM_Icon_TB_SubmitEmail_22" );
      submitForFTPMenuItem.Text = Glossary.GetString( 1212 );
      submitForFTPMenuItem.Image = Accessor.GetImage( "DM_TM_Icon_TB_SubmitFTP_22" );
      sendAndReceiveMenuItem.Text = Glossary.GetString( 1097 );
      sendAndReceiveMenuItem.Image = Accessor.GetImage( "DM_TM_Icon_TB_SendReceive_22" );
      hotkeyOnOffMenuItem.Text = Glossary.GetString( 1085 );
      hotkeyOnOffMenuItem.Image = Accessor.GetImage( "HotkeysOnOFF" );
      keyboardSettingMenuItem.Text = Glossary.GetString( 1090 ) + "...";
      keyboardSettingMenuItem.Image = Accessor.GetImage( "KeyboardSettings" );
      // This item gets text only and no image.
      oleSettingsMenuItem.Text = Glossary.GetString( 1625 );
      //ｵﾌﾟｼｮﾝ...
      optionsMenuItem.Text = Glossary.GetString( 1092 ) + "...";
      optionsMenuItem.Image = Accessor.GetImage( "DM_TM_Icon_TB_OptionSettings_22" );
      // ﾃﾞﾊﾞｲｽｽﾋﾟｰｶ
      minozaDeviceSpeakerMenuItem.Text = Glossary.GetString( 1626 );
      minozaDeviceSpeakerMenuItem.Image = Accessor.GetImage( "DM_TM_Icon_TB_DeviceSpeaker_22" );
      pCSpeakerMenuItem.Text = Glossary.GetString( 1628 );
      pCSpeakerMenuItem.Image = Accessor.GetImage( "DM_TM_Icon_TB_PCSpeaker_22" );
      // 送受信
      dropDownsendAndReceiveMenuItem.Text = Glossary.GetString( 1692 );
      // The send and receive items reuse strings 1096 and 1635. The same ids label the split
      // button's drop-down entries below.
      sendMenuItem.Text = Glossary.GetString( 1096 );
      receiveStripMenuItem.Text = Glossary.GetString( 1635 );

      // リンクされているジョブ
      linkedMenuItem.Text = Glossary.GetString( 1618 );
      embeddedMenuItem.Text = Glossary.GetString( 1607 );
      // 録音機器
      deviceToolStripMenuItem.Text = Glossary.GetString( 1594 );

      // Download folders A through G use consecutive strings 1599 to 1605.
      downloadFolderAMenuItem.Text = Glossary.GetString( 1599 );
      downloadFolderBMenuItem.Text = Glossary.GetString( 1600 );
      downloadFolderCMenuItem.Text = Glossary.GetString( 1601 );
      downloadFolderDMenuItem.Text = Glossary.GetString( 1602 );
      downloadFolderEMenuItem.Text = Glossary.GetString( 1603 );
      downloadFolderFMenuItem.Text = Glossary.GetString( 1604 );
      downloadFolderGMenuItem.Text = Glossary.GetString( 1605 );
      downloadSelectedFilesMenuItem.Text = Glossary.GetString( 1606 );
      // The download and upload items below each get both text and an image.
      downloadSelectedFilesMenuItem.Image = Accessor.GetImage( "Download_Selected_Files" );
      downloadAllMenuItem.Text = Glossary.GetString( 1598 );
      downloadAllMenuItem.Image = Accessor.GetImage( "DM_TM_Icon_TB_DownladAll_22" );
      uploadSelectedFilesMenuItem.Text = Glossary.GetString( 1651 );
      uploadSelectedFilesMenuItem.Image = Accessor.GetImage( "DM_TM_Icon_TB_Upload_22" );
      // 録音機器のモード変更
      changeDeviceModeMenuItem.Text = Glossary.GetString( 1460 );
      changeDeviceModeMenuItem.Image = Accessor.GetImage( "Change_Device_Mode" );
      //　データの記録メディアの切り替え
      changeStorageMedia.Text = Glossary.GetString( 1729 );
      changeStorageMedia.Image = Accessor.GetImage( "DM_TM_Icon_TB_ChangeMedia_22" );
      syncronizeDateTimeMenuItem.Text = Glossary.GetString( 1689 ) + "...";
      syncronizeDateTimeMenuItem.Image = Accessor.GetImage( "DM_TM_Icon_TB_SyncDateTime_22" );
      // 機器設定...
      deviceSettingsMenuItem.Text = Glossary.GetString( 1546 ) + "...";
      deviceSettingsMenuItem.Image = Accessor.GetImage( "DM_TM_Icon_TB_DeviceSettings_22" );
      // ヘルプ
      helpMenuItem.Text = Glossary.GetString( 1614 );
      // ヘルプ
      contentsMenuItem.Image = Accessor.GetImage( "Contents" );
      // The help contents item gets its image before its text. Nothing depends on that order.
      contentsMenuItem.Text = Glossary.GetString( 1592 );

      // The remaining help items get text only, except the update check, which also gets an image.
      aboutDictationModuleMenuItem.Text = Glossary.GetString( 2691 );
      helpCheckUpdate.Text = Glossary.GetString( 1591 );
      helpCheckUpdate.Image = Accessor.GetImage( "DM_TM_Icon_Updates_22" );
      helpDeviceFirmware.Text = Glossary.GetString( 1595 );
      helpDictationModule.Text = Glossary.GetString( 1597 );

      // 新規ディクテーション
      NewDictationButton.Text = Glossary.GetString( 1211 ) + "...";
      // 編集
      EditDictationButton.Text = Glossary.GetString( 1043 ) + "...";
      // 変換
      ConvertDictationButton.Text = Glossary.GetStringReplace( 1071 );
      // ボイス認識開始
      StartVoiceRecognitionButton.Text = Glossary.GetString( 1101 );
      // インポート
      ImportDictationButton.Text = Glossary.GetStringReplace( 1086 );
      // エクスポート
      ExportDictationButton.Text = Glossary.GetString( 1082 );
      // 分割
      SpritButton.Text = Glossary.GetStringReplace( 1098 );
      // 結合
      JoinButton.Text = Glossary.GetStringReplace( 1089 );
      // 暗号化
      EncryptButton.Text = Glossary.GetStringReplace( 1081 );
      // 暗号解除
      DecryptButton.Text = Glossary.GetStringReplace( 1075 );
      // インデックスマーク挿入
      InsertIndexButton.Text = Glossary.GetStringReplace( 1087 );
      // インデックスマーク削除
      DeleteIndexButton.Text = Glossary.GetStringReplace( 1077 );
      // 全てのインデックスマークを表示
      ViewAllIndexButton.Text = Glossary.GetString( 1103 );
      // イントロスキャン
      introscanButton.Text = Glossary.GetString( 1088 );
      // ジョブデータ編集
      editJobDataButton.Text = Glossary.GetStringReplace( 1034 );
      // ステータス変更
      ChangeStatusButton.Text = Glossary.GetStringReplace( 1069 );
      // 更新
      RefreshButton.Text = Glossary.GetStringReplace( 1094 );
      // 再生コントロールウィンドウ
      SwichPlaybackButton.Text = Glossary.GetString( 1168 );
      // 表示ホットキー
      HotKeyButton.Text = Glossary.GetStringReplace( 1085 );
      // スピーカー装置の選択
      SelectSperkerButton.Text = Glossary.GetString( 1095 );
      // 関連文書を開く
      openDocumentButton.Text = Glossary.GetString( 1627 ) + "...";
      // 関連文書を関連付ける
      associateDocumentButton.Text = Glossary.GetString( 1589 ) + "...";
      // 関連文書の解除
      removeAssociateDocumentButton.Text = Glossary.GetString( 1636 );
      // 切り取り
      CutButton.Text = Glossary.GetString( 1074 );
      // コピー
      CopyButton.Text = Glossary.GetString( 1072 );
      // 貼り付け
      PasteButton.Text = Glossary.GetString( 1093 );
      // 削除
      DeleteButton.Text = Glossary.GetStringReplace( 1076 );
      // フォルダにコピー
      CopyToFolderButton.Text = Glossary.GetString( 1073 );
      // フォルダに移動
      MoveToFolderButton.Text = Glossary.GetString( 1091 );

      // E-Mail送信...
      SubmitEMailSplitButton.Text = Glossary.GetString( 1102 );
      // FTP送信...
      SubmitFTPButton.Text = Glossary.GetString( 1212 );
      // 送受信..
      SendRecerveSplitButton.Text = Glossary.GetString( 1097 );
      // All three drop-down entries share the handler sendAndReceiveCheck_Click, so that handler
      // must tell them apart by sender. They sit at indices 0, 1 and 2 in the order added.
      SendRecerveSplitButton.DropDownItems.Add( Glossary.GetString( 1692 ), null, this.sendAndReceiveCheck_Click );
      SendRecerveSplitButton.DropDownItems.Add( Glossary.GetString( 1096 ), null, this.sendAndReceiveCheck_Click );
      SendRecerveSplitButton.DropDownItems.Add( Glossary.GetString( 1635 ), null, this.sendAndReceiveCheck_Click );
      // Items added to this drop-down are menu items, so the cast holds. The first entry (string
      // 1692) is checked as the startup default.
      ToolStripMenuItem defauldItem = ( ToolStripMenuItem )this.SendRecerveSplitButton.DropDownItems[0];
      defauldItem.Checked = true;
      // ジョブデータエリアの変更通知用定義
      this.wkaDataField.ToolbarRefresh += new PaneBase.ToolbarRefreshEvent( ToolItem_Enable );
      // Toolbar refresh requests from the view operations resize the icons through ChangeIconSize.
      this.wkaDataField.ViewEvent.toolbarRefresh += new ViewEventOperation.ToolbarRefresh( ChangeIconSize );

      this.wkaDataField.ContentsListsGridlines.ContentsFilter.Click += new EventHandler( ContentsFilter_Click );//フィルタ解除時のフィルタボタン強調表示解除のため
      this.wkaDataField.ContentsListsGridlines.ContentsInline.Click += new EventHandler( ContentsInline_Click ); //インライン編集解除時のインライン編集強調表示解除のため

      // The sort submenu's opening handler is called directly once so its contents are built
      // before the user first opens it.
      this.sortByMenuItem_DropDownOpening( this, new EventArgs( ) );

      // This is a plain assignment, not +=, so it replaces any edit handler the grid already had.
      this.wkaDataField.ContentsListsGridlines.EditDictationHandler = new EventHandler( EditDictationMenuItem_Click );

      // The same transparent color is applied to every item of the file, view, play, tools, help
      // and select-speaker drop-downs and of the standard toolbar. Items in other menus keep
      // whatever they were given elsewhere.
      for( int i = 0; i < this.fileMenuItem.DropDown.Items.Count; i++ ) {
        this.fileMenuItem.DropDown.Items[i].ImageTransparentColor = Color.FromArgb( 192, 192, 192 );
      }
      for( int i = 0; i < this.viewMenuItem.DropDown.Items.Count; i++ ) {
        this.viewMenuItem.DropDown.Items[i].ImageTransparentColor = Color.FromArgb( 192, 192, 192 );
      }
      for( int i = 0; i < this.playMenuItem.DropDown.Items.Count; i++ ) {
        this.playMenuItem.DropDown.Items[i].ImageTransparentColor = Color.FromArgb( 192, 192, 192 );
      }
      for( int i = 0; i < this.toolsMenuItem.DropDown.Items.Count; i++ ) {
        this.toolsMenuItem.DropDown.Items[i].ImageTransparentColor = Color.FromArgb( 192, 192, 192 );
      }
      for( int i = 0; i < this.helpMenuItem.DropDown.Items.Count; i++ ) {
        this.helpMenuItem.DropDown.Items[i].ImageTransparentColor = Color.FromArgb( 192, 192, 192 );
      }
      for( int i = 0; i < this.selectSpeakerMenuItem.DropDown.Items.Count; i++ ) {
        this.selectSpeakerMenuItem.DropDown.Items[i].ImageTransparentColor = Color.FromArgb( 192, 192, 192 );
      }
      for( int i = 0; i < this.StandardToolbar.Items.Count; i++ ) {
        this.StandardToolbar.Items[i].ImageTransparentColor = Color.FromArgb( 192, 192, 192 );
      }
      // The small icon size is set after the toolbar items are configured.
      this.IconSize = CommonMethods.IconSize.smallSize;

      //コンテキストメニューの作成
      this.Create_Context( );
      // The control panel comes from the hosted control and is kept in a field. The lines below
      // hide its insert/over, mic, tool, status, record, verbal, finished, pending, user,
      // transcribe-bar and instruction-comment buttons.
      this.controlPanel = this._tspiControlPanel.ControlPanelControl;
      // インサート・オーバー
      this.controlPanel.ShowInsertOverButton = false;
      // マイク
      this.controlPanel.ShowMicButton = false;
      // ツール
      this.controlPanel.ShowToolButton = false;
      // ステート
      this.controlPanel.ShowStatusButton = false;
      // R
      this.controlPanel.ShowRecodeButton = false;
      // V
      this.controlPanel.ShowRecodeVerbalButton = false;
      // F
      this.controlPanel.ShowFinifshedButton = false;
      // P
      this.controlPanel.ShowPendingButton = false;
      // User
      this.controlPanel.ShowUserCustomizeButton = false;
      // Transcribeバー
      this.controlPanel.ShowTransciribeBarButton = false;
      // 口述メッセージ
      this.controlPanel.ShowInstructionCommentButton = false;

      // The stop button is also hidden, so all of the control panel's optional buttons listed here
      // start hidden.
      this.controlPanel.ShowStopButton = false;

      // Key presses in the control panel are passed to this form's ProcessCmdKey, so main-window
      // shortcuts work while the panel has focus.
      this.controlPanel.ProcessCmdKeyToDivert = new ControlPanel.ProcessCmdKeyToDivertDelegate( ProcessCmdKey );
      // メインウィンドウアイコンの設定
      this.Icon = Accessor.GetIcon( "Icon_DM" );

      // 各イベント操作にコントロールパネルを設定する
      this.wkaDataField.PlayEvent.ControlPanel = this.controlPanel;
      // The play, file and view operations all receive the same control panel instance.
      this.wkaDataField.FileEvent.ControlPanel = this.controlPanel;
      this.wkaDataField.ViewEvent.ControlPanel = this.controlPanel;
      // Two progress steps follow each other with no work between them.
      this.splush.StepUpProgress( 60 );

      this.splush.StepUpProgress( 65 );

      // 選択アイテムが変化したときのイベントを設定
      this.wkaDataField.AfterSelectEvent = new TreeViewEventHandler( DSSTreeView_AfterSelect );
      // Toolbar customization done in the work area is reported back to this form.
      this.wkaDataField.ToolBarCustomized += new EventHandler( wkaDataField_ToolBarCustomized );
      // Called after the context menus were created just above, so it has items to attach handlers
      // to.
      this.SetContextMenuHandler( );

      // オプション情報を復元する
      RestoreOptionManagerData( );

      // Speaker selection and the enable check for speech recognition from the file operations are
      // routed to this form.
      this.wkaDataField.FileEvent.SelectSpeaekerEvent += new EventHandler( selectSpeakerEvent );
      this.wkaDataField.FileEvent.DragonNaturaly += new FileEventOperation.EnableCheck( dragonNatularyEvent );

      // The work area gets this form's status strip so it can update it directly.
      this.wkaDataField.StatusStripBar = this.dmStatusbar;

      // New and edit requests from the work area go to the same handlers as the menu items, so
      // both paths behave the same.
      this.wkaDataField.NewDictationEvent += new EventHandler( newDictationMenuItem_Click );
      this.wkaDataField.EditDictationEvent += new EventHandler( EditDictationMenuItem_Click );
      // Selection changes in the contents grid and the information grid both go to ToolItemDummy.
      this.wkaDataField.ContentsListsGridlines.selectionChangedEvent += new EventHandler( ToolItemDummy );
      this.wkaDataField.InformationGridlines.selectionChangedEvent += new EventHandler( ToolItemDummy );

      // Control to invoke events from different threads

      this.invokeControl = new System.Windows.Forms.Control( "DictationModule", 0, 0, 0, 0 );

      // ワークフローライブラリ初期化
      this.connectionPlayBack = new ConnectionPlaybackControl( );

      // Show and hide requests from the playback connection are handled here.
      this.connectionPlayBack.DemandedShowWindow += new EventHandler( connectionPlayBack_DemandedShowWindow );
      this.connectionPlayBack.DemandedHideWindow += new EventHandler( connectionPlayBack_DemandedHideWindow );

      // 新たに作成したジョブデータ、ボイス認識開始
      this.wkaDataField.StartVoiceRecognition += new EventHandler( StartVoiceRecognitionMenuItem_Click );
      // Hotkey toggling and download-all from the work area reuse the menu handlers.
      this.wkaDataField.HotkeysOnOffEvent += new EventHandler( hotkeyOnOffMenuItem_Click );
      this.wkaDataField.DownloadAllEvent += new EventHandler( downloadAllMenuItem_Click );

      // Direct recording also runs newDictationMenuItem_Click, just like the new-dictation path.
      this.wkaDataField.GetPCTimeEvent += new EventHandler( syncronizeDateTimeMenuItem_Click );
      this.wkaDataField.DirectRecordingEvent += new EventHandler( newDictationMenuItem_Click );
      this.wkaDataField.PlayBackFormClose += new EventHandler( playback_FormClose );
      // Tool-item refresh requests go to ToolItem_Enable. The same event gets a second
      // subscription to this handler further down, so each raise runs it twice.
      this.wkaDataField.ToolsEvent.toolItemRefreshEvent += new ToolsEventOperation.ToolItemEvent( ToolItem_Enable );

      // Device added and removed notifications from the work area are handled here.
      this.wkaDataField.AddDevice += new EventHandler( MainWindow_AddDevice );
      this.wkaDataField.DeleteDevice += new EventHandler( MainWindow_DeleteDevice );

      // Work-area event wiring is done at this point.
      this.splush.StepUpProgress( 70 );

      // Called after the show and hide handlers above are attached.
      this.connectionPlayBack.RequestCloseWindow( );

      // Gives the work area a reference back to this form.
      this.wkaDataField.ParentFormMain = this;

      // ネットワークイベント処理追加
      System.Net.NetworkInformation.NetworkChange.NetworkAvailabilityChanged += new System.Net.NetworkInformation.NetworkAvailabilityChangedEventHandler( wkaDataField.ToolsEvent.ChangeNetWork );

      // メール送信開始終了イベント設定
      this.wkaDataField.ToolsEvent.MailStart += new ToolsEventOperation.MailEvent( MailStartControl );
      // Mail start and end notifications let this form react while a mail send is running.
      this.wkaDataField.ToolsEvent.MailEnd += new ToolsEventOperation.MailEvent( MailEndControl );

      // The file operation may be null. In that case no completion or error handlers are attached
      // and the work area gets no async notifications from it.
      this.fileOperation = AppCoreModule.GetFileOperation( );
      if( this.fileOperation != null ) {
        // 非同期処理の完了通知受け取り
        this.fileOperation.AsyncCommandConmpleted += new AsyncCommandCompletedEventHandler( this.wkaDataField.FileEvent.ComandSpecEvent );
        // 非同期処理の完了通知受け取り
        this.fileOperation.AsyncCommandConmpleted += new AsyncCommandCompletedEventHandler( this.wkaDataField.EditEvent.ComandSpecEvent );
        // 非同期処理の完了通知受け取り
        this.fileOperation.AsyncCommandConmpleted += new AsyncCommandCompletedEventHandler( this.wkaDataField.ViewEvent.ComandSpecEvent );
        // 非同期処理の完了通知受け取り
        this.fileOperation.AsyncCommandConmpleted += new AsyncCommandCompletedEventHandler( this.wkaDataField.ToolsEvent.ComandSpecEvent );
        // 非同期処理の完了通知受け取り
        this.fileOperation.AsyncCommandConmpleted += new AsyncCommandCompletedEventHandler( this.wkaDataField.DeviceEvent.ComandSpecEvent );
        // 非同期処理の完了通知受け取り
        this.fileOperation.AsyncCommandConmpleted += new AsyncCommandCompletedEventHandler( this.wkaDataField.FolderEvent.ComandSpecEvent );
        // 非同期処理の完了通知受け取り
        this.fileOperation.AsyncCommandConmpleted += new AsyncCommandCompletedEventHandler( this.wkaDataField.HelpEvent.ComandSpecEvent );
        // 同期処理エラー通知受け取り
        this.fileOperation.SyncCommandError += new SyncCommandErrorEventHandler( this.wkaDataField.FileEvent.SyncComandErrorEvent );
      }
      // Attached before wkaDataField.Initialize, like most handlers here, so folder changes raised
      // during initialization reach ToolItem_Enable.
      this.wkaDataField.ChangeFolder += new WorkArea.ChangeFolderEvent( ToolItem_Enable );

      // ワークエリアの初期化
      this.wkaDataField.Initialize( );

      // ワークノードデータ変更通知用定義
      this.wkaDataField.ViewEvent.dictationTreeView.ChangeFolder += new WorkArea.ChangeFolderEvent( dictationTreeView_ChangeFolder );
      // Removing and adding a device in the device tree both call DropDownCancell.
      this.wkaDataField.ViewEvent.deviceTreeView.DeleteDeviceEvent += new DeviceTreeView.DeleteDeviceEventHandler( DropDownCancell );
      this.wkaDataField.ViewEvent.deviceTreeView.AddDeviceEvent += new DeviceTreeView.AddDeviceEventHandler( DropDownCancell );
      // The work area can ask this form to hide through wkaDataField_MainHide.
      this.wkaDataField.mainHide += new EventHandler( wkaDataField_MainHide );

      // AllowItemReorder lets the user drag items inside these three toolbars while holding the
      // Alt key.
      StandardToolbar.AllowItemReorder = true;
      editToolbar.AllowItemReorder = true;
      MailToolbar.AllowItemReorder = true;

      // Heavy setup is finished.
      this.splush.StepUpProgress( 90 );

      // HelpFilePath取得
      this.wkaDataField.HelpEvent.GetHelpTextPath( );

      // ネットワークの状態に応じてフォルダのネットワークチェックを行う。
      if( System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable( ) ) {
        // The folder network check uses the network state at startup. Later changes arrive through
        // the NetworkAvailabilityChanged subscription made earlier.
        wkaDataField.ToolsEvent.FolderNetWorkCheck( true );
      }
      else {
        wkaDataField.ToolsEvent.FolderNetWorkCheck( false );
      }
      // メインウィンドウがクローズした際の処理を追加
      FormClosing += new FormClosingEventHandler( MainWindow_FormClosing );

      // Reset checks from the play operations also refresh the tool items.
      wkaDataField.PlayEvent.resetCheck += new PlayEventOperation.resetCommandCheck( this.ToolItem_Enable );

      // The play button operations are parented to the playback control panel.
      wkaDataField.PlayEvent.PlayButtonEventOperation.ParentControl = this.playbackControlPanel;

      // ステータスバーの内容の変更通知イベント
      this.wkaDataField.StatusBarChange += new ItemStatusChangedEventHandler( wkaDataField_StatusBarChange );

      // 情報ウィンドウ非表示処理
      this.wkaDataField.PlayEvent.PlayButtonEventOperation.InformationWindow_Closed += new EventHandler( PlayButtonEventOperation_InformationWindowClosed );

      //画面遷移後のToolItemのリンクされているジョブの設定
      this.wkaDataField.ToolsEvent.toolItemRefreshEvent +=
        new ToolsEventOperation.ToolItemEvent( ToolItem_Enable );

      //IDWriteクラスのインスタンスを作成開始
      this.dmStatusbar.IDWrite( );

      // プロセスが終了した場合に枯渇しているリソースを復旧させるためにメインウィンドウのハンドルを渡す
      UtilDataManager.GetInstance( ).WriteMainWindowHandle( this.Handle );
      // State updates from the play button operations switch how the speaker selection is shown,
      // and instruction-comment playback updates are forwarded to their own handler.
      this.wkaDataField.PlayEvent.PlayButtonEventOperation.UpdateStateWrapper += new EventHandler( this.MainWindow_SelectSpeakerDisplaySwitch );
      this.wkaDataField.PlayEvent.PlayButtonEventOperation.UpdateInstructionCommentPlay += new EventHandler( playButtonEvent_UpdateInstructionCommentPlay ); 

      // プロファイル変更時イベントの通知
      wkaDataField.ToolsEvent.SelectProfileChange += new ToolsEventOperation.ToolItemEvent( ToolsEvent_SelectProfileChange );

      // 大量画面遷移対応
      this.wkaDataField.ToolsEvent.SendAndreceiveCompEvent += new ToolsEventOperation.ToolItemEvent( SendAndReceiveCheckOn );

      // Property view requests reuse the property window menu handler. Device updates change
      // whether the speaker button is enabled.
      this.wkaDataField.ViewEvent.PropertyViewEvent += new EventHandler( this.propertyWindowMenuItem_Click );
      this.wkaDataField.UpdateDevcieEvent += new WorkArea.UpdateDevice( this.SelectSpeakerButtonEnable );

      // A close request from the file operations runs CloseCommand on this form.
      this.wkaDataField.FileEvent.CloseEvent += new FileEventOperation.closeDelegate( this.CloseCommand );

      // The OLE settings handler is run once at startup with null sender and arguments.
      this.OLE_Setting_ItemClick( null, null );

      //起動時デフォルト
      this.SendAndReceiveCheckOn( );

      // ToolsEvent_SelectProfileChange is subscribed above and also called directly here, so its
      // effect applies before any profile change happens.
      this.ToolsEvent_SelectProfileChange( );

      // Cut, copy and paste start disabled.
      cutMenuItem.Enabled = false;
      copyMenuItem.Enabled = false;
      pasteMenuItem.Enabled = false;

      // The splash reaches its final value before Init runs.
      this.splush.StepUpProgress( 100 );

      // Init runs after all the handlers and settings above are in place.
      Init( );

      // ジョブデータ側からマウス操作を判定するための対応
      this.wkaDataField.FolderNavigationVisibleChange += new WorkArea.VisibleChangeEventHandler( WorkArea_FolderNavigationVisibleChange );
      // Visibility changes of the folder navigation, property and information windows are reported
      // back to this form.
      this.wkaDataField.PropertyWindowVisibleChange += new WorkArea.VisibleChangeEventHandler( WorkArea_PropertyWindowVisibleChange );
      this.wkaDataField.InformationWindowVisibleChange += new WorkArea.VisibleChangeEventHandler( WorkArea_InformationWindowVisibleChange );

      // トレーニングモードで起動する場合
      TrainingInit( );
      // Logged only when the constructor gets through every step without an early return.
      Log.Output( Log.LogType.Trace, "DictationModule.MainWindow", "MainWindow", "メインコンストラクタ終了" );
    }
  }
}

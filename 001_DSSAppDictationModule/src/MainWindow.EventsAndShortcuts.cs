/*
 * Wires up the main window's events and keyboard input for the dictation module. It covers toolbar
 * customization from context menus, title and status updates when the file list changes,
 * direct-recording startup, showing and hiding around playback, and the shutdown wait loop. Stored
 * shortcut codes reach the menus through ShortcutRefreshEvent, ConvertKeyData and ShortCutSet.
 * Keys delivered to WndProc as a custom message are matched against that same menu tree by
 * ExcuteShortCutKeys. Handlers share window state: MainWindow_Size keeps preMinimizeState for the
 * restore handlers, and startRecordingWindow set in MainWindow_Load is consumed by
 * MainWindow_Shown and playback_FormClose. On shutdown, a one-second timer polls background work
 * and closes the form once nothing is left running.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;

using DSS.CommonGUILib;
using DSS.GUIResourceLib;
using DSS.GUIControlLib;
using OptionManagement;
using DSS.DeviceOperation;
using DSS.PlayerLib;
using DSS;
using DSS.TransferOperationLib;

using System.ComponentModel;
using System.Drawing;

namespace DSS.App.DictationModule
{
	// DSS.Log (a namespace of DSS.dll) would hide the GUIControlLib Log class for this namespace.
	using Log = DSS.GUIControlLib.Log;

    /// <summary>
    /// メインウィンドウクラス
    /// </summary>
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Adds or removes one edit-toolbar button chosen by its position in Editcontext. When
        /// check is true it removes the matching toolbar button and rebuilds the toolbar. Otherwise
        /// it switches the button's option flag on, gives it an order, and rebuilds.
        /// </summary>
        private void MuchTBEdit(int index, bool check)
        {
            // The new button's order is the current item count, so it lands after everything
            // already shown. For example, with 4 items on the toolbar, enabling Copy sets
            // uiCopyOrder to 4.
            uint nextGroup = (uint)editToolbar.Items.Count;
            uint checkOn = 0;

            // Checkが付いている場合は削除
            if (check)
            {
                // Only ToolStripButton items are compared, so separators and other item kinds are
                // skipped. The first button whose text equals the context menu item's text is
                // removed.
                for (int i = 0, n = editToolbar.Items.Count; i < n; i++)
                {
                    ToolStripButton btn = editToolbar.Items[i] as ToolStripButton;
                    if (btn != null)
                    {
                        if (Editcontext.Items[index].Text == btn.Text)
                        {
                            editToolbar.Items.Remove(btn);
                            break;
                        }
                    }
                }
                // ポップアップボタンとのマージ
                ReadEditToolbarInfo();

                // ツールバー再読込
                RestoreToolBar();
                // The removal path returns here without writing optionMainData. Updating the
                // toolbar is left to ReadEditToolbarInfo and RestoreToolBar above.
                return;
            }

            checkOn = 1;
            // Indices 0 to 5 map to Cut, Copy, Paste, Delete, CopyToFolder and MoveToFolder, in
            // Editcontext order. Any other index changes no option, but the toolbar is still
            // rebuilt below.
            switch (index)
            {
                case 0:
                    optionMainData.clsTbEdit.uiCut = checkOn;
                    optionMainData.clsTbEdit.uiCutOrder = nextGroup;
                    break;
                case 1:
                    optionMainData.clsTbEdit.uiCopy = checkOn;
                    optionMainData.clsTbEdit.uiCopyOrder = nextGroup;
                    break;
                case 2:
                    optionMainData.clsTbEdit.uiPaste = checkOn;
                    optionMainData.clsTbEdit.uiPasteOrder = nextGroup;
                    break;
                case 3:
                    optionMainData.clsTbEdit.uiDelete = checkOn;
                    optionMainData.clsTbEdit.uiDeleteOrder = nextGroup;
                    break;
                case 4:
                    optionMainData.clsTbEdit.uiCopyToFolder = checkOn;
                    optionMainData.clsTbEdit.uiCopyToFolderOrder = nextGroup;
                    break;
                case 5:
                    optionMainData.clsTbEdit.uiMoveToFolder = checkOn;
                    optionMainData.clsTbEdit.uiMoveToFolderOrder = nextGroup;
                    break;
            }
            // ツールバー再読込
            RestoreToolBar(); 
        }
        /// <summary>
        /// 他装置への送受信コンテキストメニューのクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MailcontextIvent(object sender, EventArgs e)
        {
            UnitDebug.Write("DMMainWindow", "MailcontextIvent", "コールされた", true);
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            if (menuItem == null)
            {
                return;
            }

            // クリックされたメニューのインデックスを探す
            int index = 0;
            // The clicked item is located by text, so the first item with that text wins. If
            // nothing matches, index ends equal to Mailcontext.Items.Count.
            for (; index < Mailcontext.Items.Count; index++)
            {
                if (Mailcontext.Items[index].Text == menuItem.Text)
                {
                    break;
                }
            }
            // The item's current Checked state picks the path in MuchTBMail: true removes the
            // button, false adds it.
            MuchTBMail(index, menuItem.Checked);
        }
        /// <summary>
        /// 他装置への送受信ツールボタンのボタン表示を切り替える
        /// </summary>
        /// <param name="index">変更するボタンのインデックス</param>
        /// <param name="check">true:ボタンを非表示にする, false:ボタンを表示</param>
        private void MuchTBMail(int index, bool check)
        {
            // As in MuchTBEdit, the order given to a newly enabled button is the current toolbar
            // item count, which places it at the end.
            uint nextGroup = (uint)MailToolbar.Items.Count;
            uint checkOn = 0;

            // Checkが付いている場合は削除
            if (check)
            {
                // Unlike the edit toolbar, every item kind is compared here, not only
                // ToolStripButton. The first item whose text matches is removed.
                for (int i = 0, n = MailToolbar.Items.Count; i < n; i++)
                {
                    if (Mailcontext.Items[index].Text == MailToolbar.Items[i].Text)
                    {
                        MailToolbar.Items.Remove(MailToolbar.Items[i]);
                        break;
                    }
                }
                // ポップアップボタンとのマージ
                ReadMailToolbarInfo();

                // ツールバー再読込
                RestoreToolBar();
                return;
            }

            checkOn = 1;
            // Indices 0 to 2 map to email submission, FTP submission and send/receive. Other
            // values change no option before the rebuild.
            switch (index)
            {
                case 0:
                    optionMainData.clsTbEmailFtp.uiSubmitForEmail = checkOn;
                    optionMainData.clsTbEmailFtp.uiSubmitForEmailOrder = nextGroup;
                    break;
                case 1:
                    optionMainData.clsTbEmailFtp.uiSubmitFtp = checkOn;
                    optionMainData.clsTbEmailFtp.uiSubmitFtpOrder = nextGroup;
                    break;
                case 2:
                    optionMainData.clsTbEmailFtp.uiSendAndReceive = checkOn;
                    optionMainData.clsTbEmailFtp.uiSendAndReceiveOrder = nextGroup;
                    break;
            }
            // ツールバー再読込
            RestoreToolBar();
        }

        /// <summary>Control Panelメニュー</summary>
        private void _tspiControlPanel_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// ファイルリスト表示のセルクリック設定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainWindow_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            UnitDebug.Write("DMMainWindow", "MainWindow_CellClick", "コールされた", true);
            DSSDataGridView list = sender as DSSDataGridView;
            // Skips the title update when the click came from a DSSDataGridView that is the
            // current view while the information pane does not have focus.
            if (list != null &&
                wkaDataField.InformationGridlines.FocusedPane == false &&
                wkaDataField.InformationGridlines.CurrentView == list)
                // フォーカスないパネルではタイトル更新禁止
            {
                return;
            }
            // フォーカスあるパネルでプロパティ表示でなければタイトル更新禁止
            if (wkaDataField.InformationGridlines.FocusedPane == true &&
                wkaDataField.InformationGridlines.CurrentVisibleInformationView != InformationPane.InformaionViewType.Property)
            {
                return;
            }
            // The title is rebuilt from the base string, " - " and the selected item's path. For
            // example, in debug mode it reads "[DEBUG] <base> - <path>".
            string filePath = wkaDataField.GetVirtualSelectedItmPath(sender, e);
            StringBuilder title = new StringBuilder();
            title.Append(GetTitleBaseString());
            title.Append(" - ");
            title.Append(filePath);
            Text = title.ToString();

            Log.Output(
                Log.LogType.METHOD,
                "DictationModule.MainWindow",
                "MainWindow_CellClick",
                "リストビューが切り替わったのでテキストを変更する");
        }
        /// <summary>
        /// ファイルリスト表示の選択項目変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainWindow_SelectionChanged(object sender, EventArgs e)
        {
            UnitDebug.Write("DMMainWindow", "MainWindow_SelectionChanged", "コールされた", true);
            DSSDataGridView list = sender as DSSDataGridView;
            // Status-bar text is left alone while an intro scan is running, and for senders that
            // are not a DSSDataGridView.
            if (list == null || wkaDataField.PlayEvent.IntroScanFlag == true)
            {
                return;
            }
            dmStatusbar.SetDefaultStatus(list);
        }
        /// <summary>
        /// ツールバー再構築発行時（WorkAreaからのイベント）
        /// </summary>
        private void wkaDataField_ToolBarCustomized(object sender, EventArgs args)
        {
            UnitDebug.Write("DMMainWindow", "wkaDataField_ToolBarCustomized", "コールされた", true);
            // ツールバー再読込
            RestoreToolBar();
        }

        /// <summary>
        /// ドラゴンナチュラリー(R)ミドルウェアの起動確認イベント
        /// </summary>
        /// <param name="boo">ドラゴンナチュラリー(R)ミドルウェアの起動イベント</param>
        private void dragonNatularyEvent(bool boo)
        {
            Log.Output(
                Log.LogType.METHOD,
                "DictationModule.MainWindow",
                "DownloadFolderAMenuitem_Click",
                "StartVoiceEnable変更イベント({0})",
                boo);
            // The start-voice-recognition menu item is enabled or disabled to match the flag this
            // event delivers.
            startVoiceRecognitionMenuItem.Enabled = boo;
        }

        /// <summary>
        /// MainWindowのLoadイベント
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント</param>
        private void MainWindow_Load(object sender, EventArgs e)
        {
            // The splash form is disposed first, whatever kind of start this is.
            if (splush != null)
            {
                splush.Dispose();
            }
            // Hotkey data is read before the ShowMainWindow check, so it is loaded even when the
            // window is not really being shown.
            wkaDataField.ToolsEvent.HotkeyReadXMLData();

            //実起動でなければ、ここで終了
            if (CommonMethods.ShowMainWindow == false)
            {
                return;
            }

            // Without the direct-recording configuration or a FileEvent, startup stops here after
            // logging an error. Direct recording is then never armed.
            CfgWfDirectRecording cfgDirectReceing = UtilDataManager.GetInstance().CfgDirectRecording;
            if ((cfgDirectReceing == null) || (wkaDataField.FileEvent == null))
            {
                Log.Output(
                    Log.LogType.ERROR,
                    "DictationModule.MainWindow",
                    "MainWindow_Load",
                    "XMLデータが取得できない。あるいはFileイベントが作成できていない");
                return;
            }

            Device device = null;
            // Direct recording is armed only when the start option is CliRec and NewDictationCheck
            // succeeds. The window is then minimized, and MainWindow_Shown starts the recording.
            if ((cfgDirectReceing.uiStartOption == (uint)DSS.FileOperationLib.FileOperation.StartOptionType.CliRec)
                && wkaDataField.FileEvent.NewDictationCheck(true, out device))
            {
                // 起動オプションが直接録音OPだったら口述直接に録音待機画面を開かせる
                startRecordingWindow = true;
                //新規直接録音するときは、一応ウィンドウを最小化する
                WindowState = FormWindowState.Minimized;
            }
        }

        /// <summary>
        /// Mainウインドウが表示された時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainWindow_Shown(object sender, EventArgs e)
        {
            // Message 0x4400 is queued (BeginInvoke: Mono has no PostMessage) so it is handled after Shown returns, once the window is
            // visible.
            this.BeginInvoke((MethodInvoker)delegate { System.Windows.Forms.Message m = System.Windows.Forms.Message.Create(this.Handle, 0x4400, IntPtr.Zero, IntPtr.Zero); this.WndProc(ref m); });

            //実起動でなければ、ここで終了
            if (CommonMethods.ShowMainWindow == false)
            {
                return;
            }

            #region ダミー直接録音から起動された場合、録音開始する
            // Consumes the flag set in MainWindow_Load. A new direct dictation starts only after
            // the window has been shown.
            if (startRecordingWindow)
            {
                // 新規直接録音
                bool result = wkaDataField.FileEvent.NewDictation(true);

                if (result == false)
                {
                    // If the new dictation fails, the window returns to initWindowState and the
                    // flag is cleared. playback_FormClose then does not restore the window a
                    // second time.
                    WindowState = initWindowState;
                    startRecordingWindow = false;
                }
            }
            #endregion

            #region FileOperationの自動更新を有効化する
            //FileOperationの自動更新を有効化する
            if (fileOperation != null)
            {
                // Auto refresh of the file operation starts only after the direct-recording step
                // has run.
                fileOperation.StartAutoRefresh();
            }
            #endregion
        }

        #region イベントの流れを作る
        #region イベントの登録
        /// <summary>
        /// PlayBackからのメインウィンドウ表示イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void connectionPlayBack_DemandedShowWindow(object sender, EventArgs e)
        {
            Log.Output(
                Log.LogType.METHOD,
                "DictationModule.MainWindow",
                "connectionPlayBack_DemandedShowWindow",
                "Mainウィンドウ表示");

            //PlayBackを実行するにあたって必要なMainウィンドウを表示する
            wkaDataField.ShowAll();
        }
        /// <summary>
        /// PlayBackからのメインウィンドウ非表示イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void connectionPlayBack_DemandedHideWindow(object sender, EventArgs e)
        {
            Log.Output(
                Log.LogType.METHOD,
                "DictationModule.MainWindow",
                "connectionPlayBack_DemandedHideWindow",
                "Mainウィンドウ非表示");
            //PlayBackを実行するにあたって不要なMainウィンドウを非表示にする
            wkaDataField.HideAll();
        }
        /// <summary>
        /// PlayBackからのメインウィンドウ復帰イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void connectionPlayBack_DemandedRestoreWindow(object sender, EventArgs e)
        {
            //最小化中だったら戻す
            if (WindowState == FormWindowState.Minimized)
            {
                // preMinimizeState is the last non-minimized state recorded by MainWindow_Size, so
                // the window comes back maximized or normal as it was before.
                WindowState = preMinimizeState;
            }
        }

        /// <summary>
        /// プレイバックウィンドウのクローズイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void playback_FormClose(object sender, EventArgs e)
        {
            Log.Output(
                Log.LogType.METHOD,
                "DictationModule.MainWindow",
                "Playback_FormClose",
                "Mainウィンドウ表示");
            // The main window is shown again when playback closes. A window minimized for direct
            // recording is then returned to its initial state.
            Show();
            if (startRecordingWindow)
            {
                WindowState = initWindowState;
                startRecordingWindow = false;
            }
            // Queues the MainWindowActiveID message instead of activating directly. WndProc
            // handles it after this handler returns and brings the window to the front.
            this.BeginInvoke((MethodInvoker)delegate { System.Windows.Forms.Message m = System.Windows.Forms.Message.Create(this.Handle, wkaDataField.FileEvent.MainWindowActiveID, IntPtr.Zero, IntPtr.Zero); this.WndProc(ref m); });
        }

        /// <summary>
        /// フォルダビューの表示変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WorkArea_FolderNavigationVisibleChange(object sender, VisibleChangeEventArgs e)
        {
            // The menu check mirrors the pane's visibility reported by the work area, keeping the
            // menu and the pane in step.
            folderNavigationMenuItem.Checked = e.Visible;
        }

        /// <summary>
        /// プロパティウィンドウの表示変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WorkArea_PropertyWindowVisibleChange(object sender, VisibleChangeEventArgs e)
        {
            propertyWindowMenuItem.Checked = e.Visible;
        }

        /// <summary>
        /// インフォメーションペインの表示変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WorkArea_InformationWindowVisibleChange(object sender, VisibleChangeEventArgs e)
        {
            informationWindowMenuItem.Checked = e.Visible;
        }
        #endregion
        #endregion

        #region ショートカットキー変更関係メソッド
        /// <summary>
        /// ショートカットキー値・表示文字列変更用イベント
        /// </summary>
        public void ShortcutRefreshEvent(uint name, uint stroke)
        {
            // Splits the stored stroke into keys and a display name. For example, 0x20000 combined
            // with Keys.D gives the list [Control, D] and the name "Ctrl+D".
            KeyAndString keyString = ConvertKeyData(stroke);
            List<Keys> keys = keyString.KeysList;
            String strKeyData = keyString.KeyName;

            // name is cast to HotkeyCommandType. A value with no case below leaves every menu item
            // unchanged.
            switch ((CommonMethods.HotkeyCommandType)name)
            {
                case CommonMethods.HotkeyCommandType.MENU_INDEXDELETE:              //インデックス削除
                    ShortCutSet(deleteIndexMarkMenuItem, keys, strKeyData);
                    break;
                case CommonMethods.HotkeyCommandType.MENU_DICTATIONMEMO:            //編集口述メモモード
                    ShortCutSet(dictationInstructionCommentModeMenuItem, keys, strKeyData);
                    break;
                case CommonMethods.HotkeyCommandType.MENU_SELECTALL:                //ファイルかフォルダを一括ダウンロード
                    ShortCutSet(downloadAllMenuItem, keys, strKeyData);
                    break;
                case CommonMethods.HotkeyCommandType.MENU_EDITDICTATION:            //編集口述モード
                    ShortCutSet(editDictationMenuItem, keys, strKeyData);
                    break;
                case CommonMethods.HotkeyCommandType.MENU_FF:                       //早送り
                    ShortCutSet(fastForwardMenuItem, keys, strKeyData);
                    break;
                case CommonMethods.HotkeyCommandType.MENU_HOTKEYCHANGE:             //ショートカットキーの切替
                    ShortCutSet(hotkeyOnOffMenuItem, keys, strKeyData);
                    break;
                case CommonMethods.HotkeyCommandType.MENU_INDEXINSERT:              //インデックス挿入
                    ShortCutSet(insertIndexMarkMenuItem, keys, strKeyData);
                    break;
                case CommonMethods.HotkeyCommandType.MENU_CHANGINGTOTHERECORDER:    //録音末尾へ移動
                    ShortCutSet(JumpToEndMenuItem, keys, strKeyData);
                    break;
                case CommonMethods.HotkeyCommandType.MENU_CHANGINGTOTHERECORDER2:   //録音先頭へ移動
                    ShortCutSet(JumpToTopMenuItem, keys, strKeyData);
                    break;
                case CommonMethods.HotkeyCommandType.MENU_NEWDICTATION:             //新規口述
                    ShortCutSet(newDictationMenuItem, keys, strKeyData);
                    break;
                case CommonMethods.HotkeyCommandType.MENU_NEXTINDEX:                //次のインデックスへ
                    ShortCutSet(nextIndexMarkMenuItem, keys, strKeyData);
                    break;
                case CommonMethods.HotkeyCommandType.MENU_NEXTCOMMENT:              //次の口述コメントへ
                    ShortCutSet(nextVerbalCommentMenuItem, keys, strKeyData);
                    break;
                case CommonMethods.HotkeyCommandType.MENU_NC:                       //ノイズキャンセルレベルをOFFへ
                    ShortCutSet(NoiseCancellationLevelMenuItem, keys, strKeyData);
                    break;
                case CommonMethods.HotkeyCommandType.MENU_PLAYSTOP:                 //一時停止・再生
                    ShortCutSet(playStopMenuItem, keys, strKeyData);
                    break;
                case CommonMethods.HotkeyCommandType.MENU_PREVIOUSINDEX:            //前のインデックスへ
                    ShortCutSet(previousIndexMarkMenuItem, keys, strKeyData);
                    break;
                case CommonMethods.HotkeyCommandType.MENU_PREVIOUSCOMMENT:          //前の口述コメントへ
                    ShortCutSet(previousVerbalCommentMenuItem, keys, strKeyData);
                    break;
                case CommonMethods.HotkeyCommandType.MENU_PROPERTY:                 //プロパティ
                    ShortCutSet(propertyWindowMenuItem, keys, strKeyData);
                    break;
                case CommonMethods.HotkeyCommandType.MENU_REW:                      //巻き戻し
                    ShortCutSet(rewindMenuItem, keys, strKeyData);
                    break;
                case CommonMethods.HotkeyCommandType.MENU_SLOWSPEED:                //速さを下げる
                    ShortCutSet(speeddownMenuItem, keys, strKeyData);
                    break;
                case CommonMethods.HotkeyCommandType.MENU_BIGSPEED:                 //速さを上げる
                    ShortCutSet(speedupMenuItem, keys, strKeyData);
                    break;
                case CommonMethods.HotkeyCommandType.MENU_DRAGONSTART:              //ドラゴンナチュラリーの起動
                    ShortCutSet(startVoiceRecognitionMenuItem, keys, strKeyData);
                    break;
                case CommonMethods.HotkeyCommandType.MENU_STOP:                     //停止
                    ShortCutSet(StopMenuItem, keys, strKeyData);
                    break;
                case CommonMethods.HotkeyCommandType.MENU_TONEDOWN:                 //トーンを下げる
                    ShortCutSet(tonedownMenuItem, keys, strKeyData);
                    break;
                case CommonMethods.HotkeyCommandType.MENU_TONEUP:                   //トーンを上げる
                    ShortCutSet(toneupMenuItem, keys, strKeyData);
                    break;
                case CommonMethods.HotkeyCommandType.MENU_VOLUMEDOWN:               //音量小
                    ShortCutSet(volumedownMenuItem, keys, strKeyData);
                    break;
                case CommonMethods.HotkeyCommandType.MENU_VOLUMEUP:                 //音量大
                    ShortCutSet(volumeupMenuItem, keys, strKeyData);
                    break;
            }
        }

        /// <summary>
        /// ショートカットキーを再登録するメソッド
        /// </summary>
        /// <param name="item">対象オブジェクト</param>
        /// <param name="keys">変更するキー</param>
        /// <param name="keyName">ユーザーが見るキー名</param>
        private void ShortCutSet(Object item, List<Keys> keysList, String keyName)
        {
            // item is expected to be a ToolStripMenuItem; every call in this file passes one.
            ToolStripMenuItem tsItem = item as ToolStripMenuItem;
            int temp = 0;
            for (int i = 0; i < keysList.Count; i++)
            {
                // The key list is ORed into a single Keys value. For example, [Control, D] becomes
                // Control | D, and an empty list gives Keys.None, which clears the shortcut.
                temp |= (int)keysList[i];
            }
            try
            {
                // If the ShortcutKeys setter rejects the combination, it throws
                // InvalidEnumArgumentException before any assignment. The item then keeps both its
                // old shortcut and its old display string, and the error is only logged.
                tsItem.ShortcutKeys = (Keys)temp;
                tsItem.ShortcutKeyDisplayString = keyName;
            }
            catch (InvalidEnumArgumentException ex)
            {
                Log.Output
                    (Log.LogType.ERROR,
                    "DictationModule.MainWindow",
                    "ShortCutSet",
                    "ショートカットキーとして登録できないキーのため、登録しませんでした。",
                    ex);
            }
        }

        /// <summary>
        /// 説明が厳しいのでソース見てください
        /// </summary>
        private KeyAndString ConvertKeyData(uint code)
        {
            // Decodes a stroke whose high bits are 0x20000 for Ctrl, 0x10000 for Shift and 0x40000
            // for Alt, the same values as the WinForms Keys modifiers. The display name is always
            // ordered Ctrl, Shift, Alt, then the key.
            KeyAndString resultKey = new KeyAndString();
            List<Keys> keyList = new List<Keys>();
            List<String> stringList = new List<String>();
            String plus = "+";
            // Control キーが押されているか
            if ((code & 0x20000) == 0x20000)
            {
                keyList.Add(Keys.Control);
                stringList.Add("Ctrl");
                // Each modifier bit found is subtracted, so only the plain key code remains for
                // the KeyEventArgs step below.
                code -= 0x20000;
            }
            // Shift キーが押されているか
            if ((code & 0x10000) == 0x10000)
            {
                keyList.Add(Keys.Shift);
                stringList.Add("Shift");
                code -= 0x10000;
            }
            // Alt キーが押されているか
            if ((code & 0x40000) == 0x40000)
            {
                keyList.Add(Keys.Alt);
                stringList.Add("Alt");
                code -= 0x40000;
            }
            // その他のキー
            KeyEventArgs e = new KeyEventArgs((Keys)code);
            // KeyCode drops any remaining modifier bits. If only modifiers were set, no key is
            // added, and a code with just 0x20000 yields the name "Ctrl".
            if (e.KeyCode != Keys.None)
            {
                keyList.Add(e.KeyCode);
                stringList.Add(e.KeyCode.ToString());
            }
            string[] s = stringList.ToArray();
            // The names are joined with "+". For example, 0x30041 yields "Ctrl+Shift+A", and 0
            // yields an empty name and an empty key list.
            string str = String.Join(plus, s);
            resultKey.KeyName = str;
            resultKey.KeysList = keyList;
            return resultKey;
        }
        #endregion

        #region ショートカットキー(メニューアイテム以外のキーボードイベントなど)
        /// <summary>
        /// Formでのキー処理
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        private void ExcuteShortCutKeys(Keys keys)
        {
            // Keys are ignored when neither the form nor any of its child controls has focus.
            if (this.ContainsFocus == false)
            {
                return;
            }

            //=====================================
            //コンテキストメニューの各メニューアイテムからショートカットキーを検索
            //=====================================
            foreach (ToolStripItem item in menuStrip1.Items)
            {
                // Menu items are searched in order, top level first and then each submenu. The
                // first item whose ShortcutKeys equals the keys is clicked, and the search stops
                // there.
                ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                if (menuItem == null)
                {
                    continue;
                }
                if (menuItem.ShortcutKeys == keys)
                {
                    menuItem.PerformClick();
                    return;
                }
                foreach (ToolStripItem preItem in menuItem.DropDownItems)
                {
                    ToolStripMenuItem testMenuItem = preItem as ToolStripMenuItem;
                    if (testMenuItem == null)
                    {
                        continue;
                    }
                    if (testMenuItem.ShortcutKeys == keys)
                    {
                        testMenuItem.PerformClick();
                        return;
                    }

                    // The search goes at most three levels deep. Shortcuts on items nested further
                    // are never found here.
                    foreach (ToolStripItem itdd in testMenuItem.DropDownItems)
                    {
                        ToolStripMenuItem itdm = itdd as ToolStripMenuItem;
                        if (itdm == null)
                        {
                            continue;
                        }
                        if (itdm.ShortcutKeys == keys)
                        {
                            itdm.PerformClick();
                            return;
                        }
                    }
                }
            }
            //=====================================
            //=====================================

            //==========================
            // Deleteキーが押された時
            //==========================
            if (ProcessDeleteKey(keys))
            {
                return;
            }

            // 名前の編集
            switch (keys)
            {
                // Keys with no matching menu shortcut and not handled as a delete fall through to
                // here: F2 starts name editing, and F6 moves focus between panes.
                case Keys.F2:
                    wkaDataField.BeginEdit();
                    return;
                // フォーカスの切り替え    
                case Keys.F6:
                    wkaDataField.ChangePaneFocus();
                    return;
                // F1, F3, F4, F5 and Shift+F10 end here without any action.
                case Keys.F1:
                case Keys.F3:
                case Keys.F4:
                case Keys.F5:
                case Keys.F10 | Keys.Shift:
                    return;
            }
        }
        #endregion

        #region デバイス追加・ソフト起動時のイベント
        /// <summary>
        /// デバイス追加時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainWindow_AddDevice(object sender, EventArgs e)
        {
            // 最小化するだけではデバイスに対応しない
            if (WindowState == FormWindowState.Minimized && CommonMethods.ShowMainWindow)
            {
                // The window is restored from minimized only on a real start, using the state kept
                // by MainWindow_Size. Toolbar enablement is then recomputed for the new device.
                WindowState = preMinimizeState;
            }
            // ツールバーを更新する
            ToolItem_Enable();
        }
        private void MainWindow_Size(object sender, EventArgs e)
        {
            //最小化されていなかったら、サイズを記録する（最小化時のサイズとして）
            if (WindowState != FormWindowState.Minimized)
            {
                // Only non-minimized states are recorded, so the value always names the state to
                // return to after a minimize.
                this.preMinimizeState = WindowState;
            }
        }

        /// <summary>
        ///  デバイス削除時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainWindow_DeleteDevice(object sender, EventArgs e)
        {
            // ツールバーを更新する
            ToolItem_Enable();
        }

        /// <summary>
        /// デバイスチェンジイベントを受けて、SelectSpeakerメニューを有効／無効にするイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainWindow_SelectSpeakerDisplaySwitch(object sender, EventArgs e)
        {

            // Speaker selection is allowed only while the player state is NONE. The menu, each of
            // its entries and the toolbar button are all enabled or disabled together.
            if (wkaDataField.PlayEvent.PlayButtonEventOperation.State == PlayerState.NONE)
            {
                selectSpeakerMenuItem.Enabled = true;
                for (int i = 0; i < selectSpeakerMenuItem.DropDownItems.Count; i++)
                {
                    selectSpeakerMenuItem.DropDown.Items[i].Enabled = true;
                }
                SelectSperkerButton.Enabled = true;
            }
            else
            {
                selectSpeakerMenuItem.Enabled = false;
                for (int i = 0; i < selectSpeakerMenuItem.DropDownItems.Count; i++)
                {
                    selectSpeakerMenuItem.DropDown.Items[i].Enabled = false;
                }
                SelectSperkerButton.Enabled = false;
            }
        }

        #endregion

        #region ソフト終了のイベント
        /// <summary>
        /// ソフト間フォーム終了時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainWindow_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Passes the close on to the work area.
            wkaDataField.MainClosed();
        }
        /// <summary>
        /// フォームのサイズを記録
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainWindow_ResizeEnd(object sender, EventArgs e)
        {
            // Records the window's size and location when the user finishes resizing. WinForms
            // also raises ResizeEnd when a move ends, so moves are recorded too.
            this.windowNormalSize = this.Size;
            this.windowNormalLocation = this.Location;
        }

        #endregion

        /// <summary>
        /// 現在のフォーカス位置及びDictationの状態を確認し、
        /// 全てのIndexMark操作ボタンを各状態に処理する。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void playButtonEvent_UpdateInstructionCommentPlay(object sender, EventArgs e)
        {
            ToolItem_Enable();
        }

        /// <summary>
        /// 自分用のコンポーネント以外はすべて下回りに送る
        /// </summary>
        /// <param name="m">Formから流れてくるメッセージ</param>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // Until the work area exists, every message goes straight to the base handler.
            if (wkaDataField == null)
            {
                base.WndProc(ref m);
                return;
            }
            // Each message ID below is checked on its own, and none of the checks stops the
            // message. Every message still reaches base.WndProc at the end. The shortcut message
            // carries the key code in WParam, which is passed to ExcuteShortCutKeys.
            if (wkaDataField.DeviceEvent != null)
            {
                //メインウィンドウを閉じる
                if (m.Msg == wkaDataField.DeviceEvent.MainWindowCloseID)
                {
                    Close();
                }
                if (m.Msg == wkaDataField.DeviceEvent.ExecuteAutoDownLoadID)
                {
                    wkaDataField.DeviceEvent.ExecuteAutoDownload();
                }
            }
            //メインウィンドウ起動
            if (m.Msg == wkaDataField.FileEvent.MainWindowActiveID)
            {
                // このTopMostアクションは、MSDNにある
                // ウィンドウを前面表示させる方法とは完全に反しているが、
                // 以下の現象を防ぐには仕方がない
                // ・再生ウィンドウが最前面になっているので退避しようとしたが、
                //「メイン」ウィンドウが最前面になった

                //一時的に前面に
                TopMost = true;
                // Setting TopMost on and straight back off lifts the window above others without
                // leaving it pinned on top. Activate then gives it focus.
                TopMost = false;
                Activate();
            }

            //表示後アクション実行用メッセージ
            if (m.Msg == WM_EXCUTE_AFTER_VISIBLE_ACTION)
            {
                // The recovery message is shown only on a real start, after the work area's
                // after-visible action has run.
                wkaDataField.ExcuteAfterVisibleAction();
                if (CommonMethods.ShowMainWindow)
                {
                    wkaDataField.ShowRecoveryMessage();
                }
            }
            //IME更新用メッセージ
            if (m.Msg == (long)_uintRegisterUpdateMessage)
            {
                // The message ID is compared as a number against _uintRegisterUpdateMessage. When
                // it matches, the direct-recording tool settings are merged again.
                UtilDataManager.GetInstance().MargeDirectrecConfigToolSetting();
            }

            // The email and FTP message IDs come from the tree object, so both the tree and
            // ToolsEvent must exist before they are compared.
            if (wkaDataField.ToolsEvent != null
                && wkaDataField.DictationTreeObj != null && wkaDataField.DictationTreeObj.Tree != null)
            {
                if (m.Msg == wkaDataField.DictationTreeObj.Tree.EMailMessage)
                {
                    wkaDataField.ToolsEvent.SubmitForEmail();
                }
                else if (m.Msg == wkaDataField.DictationTreeObj.Tree.FTPMessage)
                {
                    wkaDataField.ToolsEvent.SubmitForFTP();
                }
            }

            //口述実行中にフォームでキーが押された
            if (m.Msg == wkaDataField.PlayEvent.PlayButtonEventOperation.ExcuteShortCutMessage)
            {
                //記述されたキーのキーストローク情報を可能なら実行
                ExcuteShortCutKeys((Keys)(int)m.WParam);
            }
            //下回りに渡す
            base.WndProc(ref m);
        }

        #region ドキュメント単位に共通する操作群
        /// <summary>
        /// ドキュメント単位に共通する操作群 - Deleteキー押下
        /// </summary>
        /// <param name="keyData">入力キー</param>
        /// <returns>処理済みの場合は、true　未処理の場合は、falseを返却</returns>
        private Boolean ProcessDeleteKey(Keys keyData)
        {
            // Besides Ctrl+D and Delete, the last mask equals Shift | Delete, because Space | Back
            // | MButton | RButton is 0x2E, the value of Keys.Delete.
            if (keyData == (Keys.Control | Keys.D) || keyData == Keys.Delete
                || keyData == (Keys.Shift | Keys.Space | Keys.Back | Keys.MButton | Keys.RButton))
            {
                // Deletion from the contents list runs only while that pane has focus and Isupdate
                // is false.
                if (wkaDataField.ContentsListsGridlines.FocusedPane && !wkaDataField.ContentsListsGridlines.Isupdate)
                {
                    // 口述のみ
                    deleteMenuItem_Click();
                    return true;
                }
            }

            // In the folder tree, Delete removes the folder only when no label is being edited.
            // During a rename the key then reaches the edit box.
            if (keyData == Keys.Delete && wkaDataField.DictationTreeObj.FocusedPane)
            {
                if (wkaDataField.DictationTreeObj.Tree == null || !wkaDataField.DictationTreeObj.Tree.LabelEdit)
                {
                    // 表示中のフォルダ・口述の削除
                    wkaDataField.FolderEvent.RemoveFolder();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// ドキュメント単位に共通する操作群 - Paste押下
        /// </summary>
        /// <param name="keyData">入力キー</param>
        /// <returns>処理済みの場合は、true　未処理の場合は、falseを返却</returns>
        private Boolean ProcessPasteKey(Keys keyData)
        {
            // Ctrl+V pastes only while the contents list has focus and is not updating. Otherwise
            // false lets normal key processing go on.
            if (keyData == (Keys.Control | Keys.V))
            {
                if (wkaDataField.ContentsListsGridlines.FocusedPane && !wkaDataField.ContentsListsGridlines.Isupdate)
                {
                    // 口述のみ
                    pasteMenuItem_Click(this, new EventArgs());
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// ドキュメント単位に共通する操作群 - Copyメニュー押下
        /// </summary>
        /// <param name="keyData">入力キー</param>
        /// <returns>処理済みの場合は、true　未処理の場合は、falseを返却</returns>
        private Boolean ProcessCopyKey(Keys keyData)
        {
            // Ctrl+C follows the same focus and Isupdate rule as paste.
            if (keyData == (Keys.Control | Keys.C))
            {
                if (wkaDataField.ContentsListsGridlines.FocusedPane && !wkaDataField.ContentsListsGridlines.Isupdate)
                {
                    // 口述のみ
                    copyMenuItem_Click(this, new EventArgs());
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// ドキュメント単位に共通する操作群 - Cutメニュー押下
        /// </summary>
        /// <param name="keyData">入力キー</param>
        /// <returns>処理済みの場合は、true　未処理の場合は、falseを返却</returns>
        private Boolean ProcessCutKey(Keys keyData)
        {
            // Ctrl+X follows the same focus and Isupdate rule as paste and copy.
            if (keyData == (Keys.Control | Keys.X))
            {
                if (wkaDataField.ContentsListsGridlines.FocusedPane && !wkaDataField.ContentsListsGridlines.Isupdate)
                {
                    // 口述のみ
                    cutMenuItem_Click(this, new EventArgs());
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// ウインドウメッセージを処理する
        /// </summary>
        /// <param name="msg">ウインドウメッセージ</param>
        /// <param name="keyData">入力キー</param>
        /// <returns>処理済みの場合は、true　未処理の場合は、falseを返却</returns>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
        {
            // All four handlers are called for each key, not just until one succeeds. Their key
            // sets do not overlap, so at most one of them acts.
            Boolean isDeleteKey = ProcessDeleteKey(keyData);
            Boolean isCutKey = ProcessCutKey(keyData);
            Boolean isCopyKey = ProcessCopyKey(keyData);
            Boolean isPasteKey = ProcessPasteKey(keyData);

            // Returning true stops the key from reaching the focused control. Any other key goes
            // on to base.ProcessCmdKey.
            if (isDeleteKey || isCutKey || isCopyKey || isPasteKey)
            {
                // Delete・Cut・Copy・Pasteキー処理済み
                return true;
            }

            // いかなるキー操作の場合でも、 base.ProcessCmdKey(ref msg, keyData) に処理すること。
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        /// <summary>
        /// 待機処理ダイアログ終了確認用タイマー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloseWaitTimer_Tick(object sender, EventArgs e)
        {
            // Called every 1000 ms. It refreshes the three shared flags and shows the first job
            // still running, with send/receive first, then upload, then the file-operation end.
            sendReceiveFlg = this.wkaDataField.ToolsEvent.IsProcessing;
            uploadFlg = fileOperation.IsUploadingToServer();
            fileOperationEndFlg = this.wkaDataField.GetIsFileOperationEndProcess();

            if (sendReceiveFlg)
            {
                SendReceiveProcess();
            }
            else if (uploadFlg)
            {
                UploadProcess();
            }
            else if (!fileOperationEndFlg)
            {
                FileOperationEndProcess();
            }
            else
            {
                // Once nothing is left running, the dialog is closed, the timer is stopped and the
                // form is closed.
                Log.Output(Log.LogType.METHOD, "MainWindow", "StartWaitingProcess", "終了待機処理終了");
                waitProcessDialog.Close();
                _closeWaitTimer.Stop();
                Close();
            }
        }

        /// <summary>
        /// バックグラウンド処理待機ダイアログの表示
        /// </summary>
        private void StartWaitingProcess()
        {
            Log.Output(Log.LogType.METHOD, "MainWindow", "StartWaitingProcess", "終了待機処理開始");

            // StartWaitingProcess uses the flags as they stand when it is called. The timer
            // refreshes them from the second tick onward.
            waitProcessDialog = new PopupProcess();

            if (CommonMethods.ShowMainWindow)
            {
                waitProcessDialog.Location = CommonMethods.CalculateShowPoint(this, this.waitProcessDialog);
                Log.Output(Log.LogType.METHOD, "DictationModule", "StartWaitingProcess", "メイン非表示、StartPosition設定");
            }
            else
            {
                waitProcessDialog.StartPosition = FormStartPosition.CenterScreen;
                Log.Output(Log.LogType.METHOD, "DictationModule", "StartWaitingProcess", "メイン非表示、StartPosition設定");
            }
            //表示するダイアログの種類を選ぶ
            if (sendReceiveFlg)
            {
                SendReceiveProcess();
            }
            else if (uploadFlg)
            {
                UploadProcess();
            }
            else if (!fileOperationEndFlg)
            {
                FileOperationEndProcess();
            }

            // A new timer with a one-second interval is created for each call. The dialog is shown
            // without blocking, so the timer can keep polling.
            _closeWaitTimer = new Timer();
            _closeWaitTimer.Interval = 1000;
            _closeWaitTimer.Tick += CloseWaitTimer_Tick;

            waitProcessDialog.Show();
            _closeWaitTimer.Start();

            //送受信・アップロード処理実行中だったら、送信処理をキャンセル
            if (sendReceiveFlg || uploadFlg)
            {
                // Only a running send/receive is stopped, and only on a real start.
                if (sendReceiveFlg)
                {
                    if (CommonMethods.ShowMainWindow)
                    {
                        wkaDataField.ToolsEvent.StopTransferOperation(TransferMode.Send);
                    }
                }
            }
        }

        /// <summary>
        /// PopupProcessダイアログの表示を、Send&Recevingに変更する
        /// </summary>
        private void SendReceiveProcess()
        {
            // nowProcess keeps the dialog from being rewritten on every tick while the same job is
            // still running.
            if (nowProcess != WaitProcess.SendAndReceiving)
            {
                nowProcess = WaitProcess.SendAndReceiving;
                if (waitProcessDialog == null)
                {
                    return;
                }
                waitProcessDialog.ProcessMessage = Glossary.GetString(3073);
                waitProcessDialog.PictureBoxImage = true;
            }
        }

        /// <summary>
        /// PopupProcessダイアログの表示を、Finishingに変更する
        /// </summary>
        private void UploadProcess()
        {
            if (nowProcess != WaitProcess.Uploading)
            {
                nowProcess = WaitProcess.Uploading;
                if (waitProcessDialog == null)
                {
                    return;
                }

                waitProcessDialog.PictureBoxImage = true;
                waitProcessDialog.ProcessMessage = Glossary.GetString(3074);
            }
        }

        /// <summary>
        /// 口述処理終了待機
        /// </summary>
        private void FileOperationEndProcess()
        {
            // This step has no nowProcess guard. The message and picture flag are rewritten on
            // every tick while the file operation is still finishing.
            if (waitProcessDialog == null)
            {
                return;
            }

            waitProcessDialog.PictureBoxImage = false;
            waitProcessDialog.ProcessMessage = Glossary.GetString(3425);
        }
        private bool IsDebugMode()
        {
            bool needsDebugOutput = false;
            // Debug mode is on when logging is enabled for at least one value of
            // DSSLogger.ComponentType. The loop stops at the first one found.
            foreach (DSSLogger.ComponentType type in Enum.GetValues(typeof(DSSLogger.ComponentType)))
            {
                //デバッグ文字列がちゃんと入ってたら、表示させちゃう
                if (IsEnabledLog(type.ToString()))
                {
                    needsDebugOutput = true;
                    break;
                }
            }
            return needsDebugOutput;
        }

        private const string regPath = "Software\\Minoza\\DSSPlayerPro\\Logging";
        private const string regKey = "EnableLogging";
        /// <summary>
        /// 指定したコンポーネントのロギング設定がイネーブルになっているかどうか
        /// </summary>
        /// <param name="componentName"></param>
        /// <returns></returns>
        private bool IsEnabledLog(string componentName)
        {
            bool enabled = false;

            try
            {
                // Looks under HKEY_CURRENT_USER at regPath followed by the component name. A
                // missing key means logging is off.
                RegistryKey key = Registry.CurrentUser.OpenSubKey(regPath + @"\" + componentName);
                if (key != null)
                {
                    try
                    {
                        // Only an integer value equal to 1 enables logging. A missing value
                        // defaults to 0. A value of another type fails the cast and the catch
                        // treats it as disabled. The key is closed in every case.
                        int reg = (int)key.GetValue(regKey, 0);
                        if (reg == 1)
                        {
                            enabled = true;
                        }
                        else
                        {
                            enabled = false;
                        }
                    }
                    catch (Exception)
                    {
                        //例外が出たらログ出力無効
                        enabled = false;
                    }
                    finally
                    {
                        key.Close();
                    }
                }
                else
                {
                    enabled = false;
                }
            }
            catch (Exception)
            {
                enabled = false;
            }

            return enabled;
        }
        private string GetTitleBaseString()
        {
            // isDebugMode adds the "[DEBUG] " prefix in front of the glossary title, and
            // MainWindow_CellClick builds on this string.
            if (isDebugMode)
            {
                return "[DEBUG] " + Glossary.GetString(3179);
            }
            else
            {
                return Glossary.GetString(3179);
            }
        }
    }
}

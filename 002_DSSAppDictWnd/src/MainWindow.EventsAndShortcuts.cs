/*
 * Handles the main window's form events, pane and device notifications, keyboard shortcuts, custom
 * window messages, toolbar layout data and the wait before exit. ShortcutRefreshEvent unpacks a
 * stored key stroke with ConvertKeyData into Keys flags and a display name, and ShortCutSet
 * applies them to one menu item. When a key arrives as a custom message, WndProc hands it to
 * ExcuteShortCutKeys. That method searches the menu strip three levels deep, then tries
 * ProcessDeleteKey, then a few function keys. StartWaitingProcess opens a PopupProcess dialog and
 * starts a one-second timer, and CloseWaitTimer_Tick polls the pending work on each tick, shares
 * its flags, nowProcess and the dialog with the stage methods, and closes the window once nothing
 * is pending. The Read*ToolbarInfo methods rebuild the on/off and order values in optionMainData
 * by matching each toolbar item's text against its context menu.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;

using DSS.GUIControlLib;
using DSS.GUIResourceLib;
using DSS.PlayerLib;
using DSS.TransferOperationLib;

namespace DSS.App.DictWnd
{
    // DSS.Log (a namespace of DSS.dll) would hide the GUIControlLib Log class for this namespace.
    using Log = DSS.GUIControlLib.Log;

    /// <summary>
    /// メインウィンドウクラス: 口述モジュール (DictationModule の MainWindow) と共通の、フォームイベント・
    /// ツールバー情報・ショートカットキー・ウィンドウメッセージ・終了待機の処理
    /// </summary>
    public partial class MainWindow : Form
    {
        /// <summary>
        /// MainWindowのLoadイベント
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント</param>
        private void MainWindow_Load(object sender, EventArgs e)
        {
            // The splash screen is disposed first, so it never outlives the load.
            if (splush != null)
            {
                splush.Dispose();
            }
            // ホットキー情報の読み込み (トレーニング画面は直接録音では起動しない)
            wkaDataField.ToolsEvent.HotkeyReadXMLData();
        }

        /// <summary>
        /// Mainウインドウが表示された時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainWindow_Shown(object sender, EventArgs e)
        {
            // Posting the message, instead of calling directly, defers ExcuteAfterVisibleAction
            // and the recovery message until the message loop handles it in WndProc. That happens
            // after this Shown handler has returned.
            PostMessage(this.Handle, WM_EXCUTE_AFTER_VISIBLE_ACTION, 0, 0);

            //FileOperationの自動更新を有効化する
            if (fileOperation != null)
            {
                // Auto refresh starts only once the window is shown. The null check skips it when
                // no file operation object exists.
                fileOperation.StartAutoRefresh();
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
            // Brings back the main window, which stays hidden while the playback window is open.
            Show();
            // The posted MainWindowActiveID comes back through WndProc. There the TopMost toggle
            // and Activate bring this window in front of whatever the closing playback form leaves
            // behind.
            PostMessage(this.Handle, (uint)wkaDataField.FileEvent.MainWindowActiveID, 0, 0);
        }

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
                // A minimized window is restored to Normal only when CommonMethods.ShowMainWindow
                // is set. With the main window not shown, a device arrival leaves it minimized and
                // only refreshes the toolbar.
                WindowState = FormWindowState.Normal;
            }
            // ツールバーを更新する
            ToolItem_Enable();
        }

        /// <summary>
        /// ファイルイベントからの終了要求: メインウィンドウを閉じる (別スレッドからの要求は UI スレッドで実行)
        /// </summary>
        private void CloseCommand()
        {
            // InvokeRequired is true when the close request comes from a thread other than the one
            // that created the window handle.
            if (this.InvokeRequired)
            {
                // Invoke blocks until the UI thread has run CloseCommand again. In that nested
                // call InvokeRequired is false, so execution goes on to the disposal check and
                // Close.
                this.Invoke(new closeDelg(CloseCommand));
                // Returns so the calling thread does not go on to touch the form itself after the
                // marshalled call has already closed it.
                return;
            }
            // Exit raises this request and the Exit menu closes the window right after it, so the
            // window may already be closed here.
            if (this.IsDisposed || this.Disposing)
            {
                return;
            }
            // Logged only when a real close is about to happen, so a request that finds the window
            // already gone leaves no entry.
            Log.Output(Log.LogType.METHOD, "DictationModule.MainWindow", "CloseCommand", "Mainウィンドウ終了要求");
            // Closing the form raises FormClosed, which reaches MainWindow_FormClosed and so
            // wkaDataField.MainClosed.
            this.Close();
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
            // The as-cast yields null for any sender that is not a DSSDataGridView. In that case
            // the first check below is skipped and only the focused-pane check applies.
            DSSDataGridView list = sender as DSSDataGridView;
            // A click on the grid that is the current view, while its pane has no focus, leaves
            // the title unchanged.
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
            // Path of the item under the clicked cell, taken from the sender and the cell event
            // arguments.
            string filePath = wkaDataField.GetVirtualSelectedItmPath(sender, e);
            StringBuilder title = new StringBuilder();
            // The title is built as base text, " - ", then the path. In debug mode it reads
            // "[DEBUG] <base> - <path>", because GetTitleBaseString adds the prefix.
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
            // The status bar is left alone while intro scan is running, and when the sender is not
            // a DSSDataGridView.
            if (list == null || wkaDataField.PlayEvent.IntroScanFlag == true)
            {
                return;
            }
            // Resets the status bar text to the default for the grid whose selection changed.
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
            // The voice recognition menu item's enabled state follows the flag passed in, so it is
            // disabled whenever the event reports false.
            startVoiceRecognitionMenuItem.Enabled = boo;
        }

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
        /// フォルダビューの表示変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WorkArea_FolderNavigationVisibleChange(object sender, VisibleChangeEventArgs e)
        {
            // Keeps the menu check mark in step with the folder pane's real visibility, including
            // when the pane is closed without using this menu.
            folderNavigationMenuItem.Checked = e.Visible;
        }

        /// <summary>
        /// プロパティウィンドウの表示変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WorkArea_PropertyWindowVisibleChange(object sender, VisibleChangeEventArgs e)
        {
            // Same sync as the folder pane, here for the property window's menu check mark.
            propertyWindowMenuItem.Checked = e.Visible;
        }

        /// <summary>
        /// インフォメーションペインの表示変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WorkArea_InformationWindowVisibleChange(object sender, VisibleChangeEventArgs e)
        {
            // Same sync for the information pane's menu check mark.
            informationWindowMenuItem.Checked = e.Visible;
        }

        /// <summary>
        /// ショートカットキー値・表示文字列変更用イベント
        /// </summary>
        public void ShortcutRefreshEvent(uint name, uint stroke)
        {
            // Splits the packed stroke into a Keys list and a display string. For example, stroke
            // 0x20044 (Control bit plus Keys.D) gives the list [Control, D] and the name "Ctrl+D".
            KeyAndString keyString = ConvertKeyData(stroke);
            List<Keys> keys = keyString.KeysList;
            String strKeyData = keyString.KeyName;

            // The command number is cast to HotkeyCommandType. A value that matches no case leaves
            // every menu item's shortcut unchanged.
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
            // Every caller in this switch passes a ToolStripMenuItem, so the cast is expected to
            // succeed.
            ToolStripMenuItem tsItem = item as ToolStripMenuItem;
            // The keys are combined with bitwise OR, so [Control, D] becomes Keys.Control |
            // Keys.D. An empty list gives 0, which is Keys.None and clears the item's shortcut.
            int temp = 0;
            for (int i = 0; i < keysList.Count; i++)
            {
                temp |= (int)keysList[i];
            }
            try
            {
                // The ShortcutKeys setter throws InvalidEnumArgumentException when the combination
                // is not a valid shortcut, such as a bare modifier. The display string on the next
                // line is then never assigned, so the item keeps its earlier text.
                tsItem.ShortcutKeys = (Keys)temp;
                tsItem.ShortcutKeyDisplayString = keyName;
            }
            catch (InvalidEnumArgumentException ex)
            {
                // The rejected key is logged as an error and the method returns normally. The
                // shortcut refresh loop therefore goes on with the other commands.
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
            // Decodes a stroke in which the modifier bits match Keys.Control (0x20000), Keys.Shift
            // (0x10000) and Keys.Alt (0x40000), with the key code in the low bits.
            KeyAndString resultKey = new KeyAndString();
            List<Keys> keyList = new List<Keys>();
            List<String> stringList = new List<String>();
            String plus = "+";
            // Control キーが押されているか
            if ((code & 0x20000) == 0x20000)
            {
                keyList.Add(Keys.Control);
                stringList.Add("Ctrl");
                // Each modifier bit found is subtracted, so only the key code and any unrecognized
                // bits are left for KeyEventArgs.
                code -= 0x20000;
            }
            // Shift キーが押されているか
            if ((code & 0x10000) == 0x10000)
            {
                keyList.Add(Keys.Shift);
                // The names are always added in the order Ctrl, Shift, Alt, whatever order the
                // bits were set in. For example, 0x50041 becomes "Shift+Alt+A".
                stringList.Add("Shift");
                code -= 0x10000;
            }
            // Alt キーが押されているか
            if ((code & 0x40000) == 0x40000)
            {
                keyList.Add(Keys.Alt);
                stringList.Add("Alt");
                // After the three checks, code holds no modifier bits that this method recognizes.
                code -= 0x40000;
            }
            // その他のキー
            KeyEventArgs e = new KeyEventArgs((Keys)code);
            // KeyEventArgs.KeyCode masks out the modifier bits. A stroke made only of modifiers,
            // such as 0x30000, gives Keys.None, so the name is just "Ctrl+Shift" with no key part.
            if (e.KeyCode != Keys.None)
            {
                keyList.Add(e.KeyCode);
                // The key part uses the enum name, so the displayed text is for example "F5",
                // "Delete" or "D1" for the digit 1.
                stringList.Add(e.KeyCode.ToString());
            }
            string[] s = stringList.ToArray();
            // Joins the parts with "+". With no modifiers and Keys.None this gives an empty name
            // and an empty key list.
            string str = String.Join(plus, s);
            resultKey.KeyName = str;
            resultKey.KeysList = keyList;
            return resultKey;
        }

        /// <summary>
        /// Formでのキー処理
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        private void ExcuteShortCutKeys(Keys keys)
        {
            // Shortcuts run only while focus is inside this form. Keys forwarded while another
            // window has focus are ignored.
            if (this.ContainsFocus == false)
            {
                return;
            }

            //=====================================
            //コンテキストメニューの各メニューアイテムからショートカットキーを検索
            //=====================================
            foreach (ToolStripItem item in menuStrip1.Items)
            {
                // Separators and other item types are not menu items and are skipped.
                ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                if (menuItem == null)
                {
                    continue;
                }
                // The comparison is exact, so Ctrl+Shift+X does not trigger an item whose shortcut
                // is Ctrl+X. The first match in menu order wins and ends the search.
                if (menuItem.ShortcutKeys == keys)
                {
                    menuItem.PerformClick();
                    return;
                }
                // Second level: the items in each top-level menu's dropdown.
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

                    // Third level: submenus inside a dropdown. Items nested any deeper are not
                    // searched.
                    foreach (ToolStripItem itdd in testMenuItem.DropDownItems)
                    {
                        ToolStripMenuItem itdm = itdd as ToolStripMenuItem;
                        if (itdm == null)
                        {
                            continue;
                        }
                        if (itdm.ShortcutKeys == keys)
                        {
                            // PerformClick raises the item's Click handler just as a mouse click
                            // would. The key is then treated as handled, and the Delete and
                            // function key handling below is skipped.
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
                // A true result means a delete was carried out for the focused pane, so the
                // function key switch is not reached.
                return;
            }

            // 名前の編集
            switch (keys)
            {
                // F2 starts in-place editing of the selected item's name through the work area.
                case Keys.F2:
                    wkaDataField.BeginEdit();
                    return;
                // フォーカスの切り替え    
                case Keys.F6:
                    // F6 moves the focus to the next pane.
                    wkaDataField.ChangePaneFocus();
                    return;
                // These keys, and Shift+F10, end the method without any action.
                case Keys.F1:
                case Keys.F3:
                case Keys.F4:
                case Keys.F5:
                case Keys.F10 | Keys.Shift:
                    return;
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

            // Speaker selection is allowed only while the player state is NONE. Any other state
            // disables the menu, each of its submenu items and the toolbar button together.
            if (wkaDataField.PlayEvent.PlayButtonEventOperation.State == PlayerState.NONE)
            {
                selectSpeakerMenuItem.Enabled = true;
                for (int i = 0; i < selectSpeakerMenuItem.DropDownItems.Count; i++)
                {
                    // DropDownItems and DropDown.Items refer to the same collection, so each
                    // submenu item is enabled one by one, next to its parent.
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

        /// <summary>
        /// ソフト間フォーム終了時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainWindow_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Tells the work area that the main form has closed once the closing sequence is
            // complete.
            wkaDataField.MainClosed();
        }

        /// <summary>
        /// フォームのサイズを記録
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainWindow_ResizeEnd(object sender, EventArgs e)
        {
            // ResizeEnd fires after the user finishes moving or resizing the form. Both size and
            // location are stored, so a plain drag also updates the saved location.
            this.windowNormalSize = this.Size;
            this.windowNormalLocation = this.Location;
        }

        /// <summary>
        /// 現在のフォーカス位置及びDictationの状態を確認し、
        /// 全てのIndexMark操作ボタンを各状態に処理する。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void playButtonEvent_UpdateInstructionCommentPlay(object sender, EventArgs e)
        {
            // Recomputes the enabled state of every toolbar item, including the index mark
            // buttons, when comment playback changes.
            ToolItem_Enable();
        }

        /// <summary>
        /// 自分用のコンポーネント以外はすべて下回りに送る
        /// </summary>
        /// <param name="m">Formから流れてくるメッセージ</param>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // Messages that arrive before wkaDataField exists, such as those during handle
            // creation, go straight to the base procedure.
            if (wkaDataField == null)
            {
                base.WndProc(ref m);
                return;
            }
            // The device-related message IDs are compared only when the device event object
            // exists.
            if (wkaDataField.DeviceEvent != null)
            {
                //メインウィンドウを閉じる
                if (m.Msg == wkaDataField.DeviceEvent.MainWindowCloseID)
                {
                    // Close runs inside message handling. The message still goes on to the later
                    // checks and to base.WndProc afterwards.
                    Close();
                }
                if (m.Msg == wkaDataField.DeviceEvent.ExecuteAutoDownLoadID)
                {
                    // Starts the automatic download when the device event's own message ID
                    // arrives.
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
                // Setting TopMost to true and straight back to false lifts the window to the top
                // of the z-order without leaving it always on top.
                TopMost = false;
                // Activate then gives the raised window the input focus.
                Activate();
            }

            //表示後アクション実行用メッセージ
            if (m.Msg == WM_EXCUTE_AFTER_VISIBLE_ACTION)
            {
                // Runs the deferred actions that MainWindow_Shown posted. The recovery message
                // follows only when the main window is meant to be shown.
                wkaDataField.ExcuteAfterVisibleAction();
                if (CommonMethods.ShowMainWindow)
                {
                    wkaDataField.ShowRecoveryMessage();
                }
            }
            //IME更新用メッセージ
            if (m.Msg == (long)_uintRegisterUpdateMessage)
            {
                // The registered message ID is compared as a long because Msg is an int and the
                // stored ID is unsigned. A match merges the tool settings into the data manager.
                UtilDataManager.GetInstance().MargeDirectrecConfigToolSetting();
            }

            // The tree's message IDs are read only after the tools event, the tree object and its
            // Tree are all known to be non-null.
            if (wkaDataField.ToolsEvent != null
                && wkaDataField.DictationTreeObj != null && wkaDataField.DictationTreeObj.Tree != null)
            {
                if (m.Msg == wkaDataField.DictationTreeObj.Tree.EMailMessage)
                {
                    // E-mail and FTP submission are chosen by two distinct message IDs owned by
                    // the tree control, so at most one of them runs per message.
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

        /// <summary>
        /// ドキュメント単位に共通する操作群 - Deleteキー押下
        /// </summary>
        /// <param name="keyData">入力キー</param>
        /// <returns>処理済みの場合は、true　未処理の場合は、falseを返却</returns>
        private Boolean ProcessDeleteKey(Keys keyData)
        {
            // Three key values lead to deleting the selected dictations. Each is compared as a
            // whole value, so a key with extra modifiers does not match.
            if (keyData == (Keys.Control | Keys.D) || keyData == Keys.Delete
                || keyData == (Keys.Shift | Keys.Space | Keys.Back | Keys.MButton | Keys.RButton))
            {
                // The contents list must have the focus and must not be in its Isupdate state.
                // Otherwise the key drops to the tree check below.
                if (wkaDataField.ContentsListsGridlines.FocusedPane && !wkaDataField.ContentsListsGridlines.Isupdate)
                {
                    // 口述のみ
                    deleteMenuItem_Click();
                    // Returning true tells ExcuteShortCutKeys the key was consumed.
                    return true;
                }
            }

            // Only the plain Delete key acts on the tree pane. Ctrl+D is handled solely by the
            // contents list branch above.
            if (keyData == Keys.Delete && wkaDataField.DictationTreeObj.FocusedPane)
            {
                // When the tree is editing a label, Delete is left to the text editor instead of
                // removing a folder. A null Tree also allows the removal.
                if (wkaDataField.DictationTreeObj.Tree == null || !wkaDataField.DictationTreeObj.Tree.LabelEdit)
                {
                    // 表示中のフォルダ・口述の削除
                    wkaDataField.FolderEvent.RemoveFolder();
                    return true;
                }
            }

            // False lets the caller go on to its function key handling.
            return false;
        }

        /// <summary>
        /// 待機処理ダイアログ終了確認用タイマー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloseWaitTimer_Tick(object sender, EventArgs e)
        {
            // All three flags are read again on every one-second tick, so the dialog and the exit
            // decision follow the current state of the background work.
            sendReceiveFlg = this.wkaDataField.ToolsEvent.IsProcessing;
            uploadFlg = fileOperation.IsUploadingToServer();
            fileOperationEndFlg = this.wkaDataField.GetIsFileOperationEndProcess();

            // Fixed priority order: send/receive first, then upload, then the file operation end
            // process. The dialog shows the first stage that is still pending.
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
                // Runs only when nothing is sending, uploading or unfinished. The dialog is closed
                // and the timer stopped before the form itself is closed.
                Log.Output(Log.LogType.METHOD, "MainWindow", "StartWaitingProcess", "終了待機処理終了");
                waitProcessDialog.Close();
                _closeWaitTimer.Stop();
                // Closing again now that the background work has ended lets the form close
                // normally.
                Close();
            }
        }

        /// <summary>
        /// バックグラウンド処理待機ダイアログの表示
        /// </summary>
        private void StartWaitingProcess()
        {
            // A second close request (Exit raises one before the Exit menu closes) joins the wait
            // already running instead of opening a second dialog.
            if (_closeWaitTimer != null && _closeWaitTimer.Enabled)
            {
                // Returning here keeps a single dialog and a single timer while a wait is already
                // running.
                return;
            }
            Log.Output(Log.LogType.METHOD, "MainWindow", "StartWaitingProcess", "終了待機処理開始");

            // A new dialog instance is created for each wait. The stage methods below write to
            // this field before it is shown.
            waitProcessDialog = new PopupProcess();

            if (CommonMethods.ShowMainWindow)
            {
                // With the main window shown, the dialog is placed at a point that CommonMethods
                // calculates from this form and the dialog. Otherwise it is centered on the
                // screen.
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
                // The flags are used as they stand when this method is called; it does not refresh
                // them. The same priority order as the timer tick picks the first message.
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

            // A one-second timer whose ticks run CloseWaitTimer_Tick. The field also serves as the
            // guard checked at the start of this method.
            _closeWaitTimer = new Timer();
            _closeWaitTimer.Interval = 1000;
            _closeWaitTimer.Tick += CloseWaitTimer_Tick;

            // The dialog is shown modeless, so the message loop keeps running and the timer ticks
            // keep arriving.
            waitProcessDialog.Show();
            _closeWaitTimer.Start();

            //送受信・アップロード処理実行中だったら、送信処理をキャンセル
            if (sendReceiveFlg || uploadFlg)
            {
                // Only send/receive is cancelled, and only while the main window is shown. A
                // pending upload is left to finish while the timer waits for it.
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
            // The stage is compared with nowProcess, so the dialog text and image are set once
            // when the stage changes, not on every tick.
            if (nowProcess != WaitProcess.SendAndReceiving)
            {
                nowProcess = WaitProcess.SendAndReceiving;
                // nowProcess has already changed before this null check. A later call for the same
                // stage therefore skips the update even once the dialog exists.
                if (waitProcessDialog == null)
                {
                    return;
                }
                // The message text is looked up in the glossary by its numeric ID, and the picture
                // box image is switched on for this stage.
                waitProcessDialog.ProcessMessage = Glossary.GetString(3073);
                waitProcessDialog.PictureBoxImage = true;
            }
        }

        /// <summary>
        /// PopupProcessダイアログの表示を、Finishingに変更する
        /// </summary>
        private void UploadProcess()
        {
            // Same once-per-stage guard as SendReceiveProcess, here for the upload stage.
            if (nowProcess != WaitProcess.Uploading)
            {
                nowProcess = WaitProcess.Uploading;
                if (waitProcessDialog == null)
                {
                    return;
                }

                // Shows the picture box and sets the upload message from the glossary.
                waitProcessDialog.PictureBoxImage = true;
                waitProcessDialog.ProcessMessage = Glossary.GetString(3074);
            }
        }

        /// <summary>
        /// 口述処理終了待機
        /// </summary>
        private void FileOperationEndProcess()
        {
            // This stage has no nowProcess guard, so each tick spent in it sets the same text and
            // hidden image again.
            if (waitProcessDialog == null)
            {
                return;
            }

            // The picture box image is turned off for this stage, unlike the send/receive and
            // upload stages.
            waitProcessDialog.PictureBoxImage = false;
            waitProcessDialog.ProcessMessage = Glossary.GetString(3425);
        }

        /// <summary>
        /// Returns true as soon as any DSSLogger component has logging enabled in the registry. If
        /// none has, or if the enum has no values, it returns false.
        /// </summary>
        private bool IsDebugMode()
        {
            bool needsDebugOutput = false;
            // Each enum value's name is used as the name of its own registry subkey.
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

        /// <summary>
        /// Base path under HKEY_CURRENT_USER. Each logging component has its own subkey below it.
        /// </summary>
        private const string regPath = "Software\\Minoza\\DSSPlayerPro\\Logging";
        /// <summary>
        /// Name of the value that marks a component's logging as on when it holds 1.
        /// </summary>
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
                // OpenSubKey opens the key read-only and returns null when the subkey does not
                // exist.
                RegistryKey key = Registry.CurrentUser.OpenSubKey(regPath + @"\" + componentName);
                if (key != null)
                {
                    try
                    {
                        // GetValue returns the default 0 when the value is missing. A value stored
                        // as a string fails the int cast, and the inner catch then turns that into
                        // false.
                        int reg = (int)key.GetValue(regKey, 0);
                        // Only exactly 1 enables logging. Any other number, such as 2 or -1,
                        // counts as disabled.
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
                        // The key is closed whether reading the value succeeded or threw.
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
                // Failures while opening the key, such as a permission error, also give false.
                enabled = false;
            }

            return enabled;
        }

        private string GetTitleBaseString()
        {
            // The isDebugMode field decides whether the window title gets the "[DEBUG] " prefix.
            // The base text itself comes from the glossary.
            if (isDebugMode)
            {
                return "[DEBUG] " + Glossary.GetString(3179);
            }
            else
            {
                return Glossary.GetString(3179);
            }
        }

        /// <summary>
        /// Adds or removes one standard toolbar button chosen by its position in StandardContext.
        /// When check is true, the button whose text matches that context item is removed.
        /// Otherwise that button's option is switched on and appended at the end.
        /// </summary>
        private void MuchTBStandard(int index, bool check)
        {
            int i;
            // The order is the item count before any change, so an added button goes last. For
            // example, with 11 items its order becomes 11.
            uint OrderNo = (uint)StandardToolbar.Items.Count;
            uint OnOff = 0;
            int n;
            ToolStripButton toolBarButton;

            if (check == true)
            {
                // The loop stops after removing the first button whose text matches. Items that
                // are not ToolStripButtons are skipped.
                for (n = StandardToolbar.Items.Count, i = 0; i < n; i++)
                {
                    toolBarButton = StandardToolbar.Items[i] as ToolStripButton;
                    if (toolBarButton == null)
                    {
                        continue;
                    }

                    if (StandardContext.Items[index].Text == toolBarButton.Text)
                    {
                        StandardToolbar.Items.Remove(toolBarButton);
                        break;
                    }
                }
                // The option data is read back from the toolbar after the removal, before the
                // rebuild, so the removed button's flag is already 0 when RestoreToolBar runs.
                ReadStandardToolbarInfo();
                RestoreToolBar();
                return;
            }

            // Reached only for an add; each case sets one button's flag to ON and its order.
            OnOff = 1;
            // Indexes 0 to 22 match positions in StandardContext. Any other index changes no
            // option data, but the toolbar is still rebuilt.
            switch (index)
            {
                case 0:
                    {
                        optionMainData.clsTbStandard.uiNewDictasion = OnOff;
                        optionMainData.clsTbStandard.uiNewDictasionOrder = OrderNo;
                        break;
                    }
                case 1:
                    {
                        optionMainData.clsTbStandard.uiEditDictasion = OnOff;
                        optionMainData.clsTbStandard.uiEditDictasionOrder = OrderNo;
                        break;
                    }
                case 2:
                    {
                        optionMainData.clsTbStandard.uiConvertDictasion = OnOff;
                        optionMainData.clsTbStandard.uiConvertDictasionOrder = OrderNo;
                        break;
                    }
                case 3:
                    {
                        optionMainData.clsTbStandard.uiStartVoiceRecognition = OnOff;
                        optionMainData.clsTbStandard.uiStartVoiceRecognitionOrder = OrderNo;
                        break;
                    }
                case 4:
                    {
                        optionMainData.clsTbStandard.uiImportDictasion = OnOff;
                        optionMainData.clsTbStandard.uiImportDictasionOrder = OrderNo;
                        break;
                    }
                case 5:
                    {
                        optionMainData.clsTbStandard.uiExportDictasion = OnOff;
                        optionMainData.clsTbStandard.uiExportDictasionOrder = OrderNo;
                        break;
                    }
                case 6:
                    {
                        optionMainData.clsTbStandard.uiSplit = OnOff;
                        optionMainData.clsTbStandard.uiSplitOrder = OrderNo;
                        break;
                    }
                case 7:
                    {
                        optionMainData.clsTbStandard.uiJoin = OnOff;
                        optionMainData.clsTbStandard.uiJoinOrder = OrderNo;
                        break;
                    }
                case 8:
                    {
                        optionMainData.clsTbStandard.uiEncrypt = OnOff;
                        optionMainData.clsTbStandard.uiEncryptOrder = OrderNo;
                        break;
                    }
                case 9:
                    {
                        optionMainData.clsTbStandard.uiDecrypt = OnOff;
                        optionMainData.clsTbStandard.uiDecryptOrder = OrderNo;
                        break;
                    }
                case 10:
                    {
                        optionMainData.clsTbStandard.uiOpenDocument = OnOff;
                        optionMainData.clsTbStandard.uiOpenDocumentOrder = OrderNo;
                        break;
                    }
                case 11:
                    {
                        optionMainData.clsTbStandard.uiAssociateWithDocument = OnOff;
                        optionMainData.clsTbStandard.uiAssociateWithDocumentOrder = OrderNo;
                        break;
                    }
                case 12:
                    {
                        optionMainData.clsTbStandard.uiRemoveAssociationWithDocument = OnOff;
                        optionMainData.clsTbStandard.uiRemoveAssociationWithDocumentOrder = OrderNo;
                        break;
                    }
                case 13:
                    {
                        optionMainData.clsTbStandard.uiInsertIndexMark = OnOff;
                        optionMainData.clsTbStandard.uiInsertIndexMarkOrder = OrderNo;
                        break;
                    }
                case 14:
                    {
                        optionMainData.clsTbStandard.uiDeleteIndexMark = OnOff;
                        optionMainData.clsTbStandard.uiDeleteIndexMarkOrder = OrderNo;
                        break;
                    }
                case 15:
                    {
                        optionMainData.clsTbStandard.uiViewAllIndexMark = OnOff;
                        optionMainData.clsTbStandard.uiViewAllIndexMarkOrder = OrderNo;
                        break;
                    }
                case 16:
                    {
                        optionMainData.clsTbStandard.uiIntroScan = OnOff;
                        optionMainData.clsTbStandard.uiIntroScanOrder = OrderNo;
                        break;
                    }
                case 17:
                    {
                        optionMainData.clsTbStandard.uiEditJobData = OnOff;
                        optionMainData.clsTbStandard.uiEditJobDataOrder = OrderNo;
                        break;
                    }
                case 18:
                    {
                        optionMainData.clsTbStandard.uiChangeStatus = OnOff;
                        optionMainData.clsTbStandard.uiChangeStatusOrder = OrderNo;
                        break;
                    }
                case 19:
                    {
                        optionMainData.clsTbStandard.uiRefresh = OnOff;
                        optionMainData.clsTbStandard.uiRefreshOrder = OrderNo;
                        break;
                    }
                case 20:
                    {
                        optionMainData.clsTbStandard.uiSwitchToPlaybackControlWindow = OnOff;
                        optionMainData.clsTbStandard.uiSwitchToPlaybackControlWindowOrder = OrderNo;
                        break;
                    }
                case 21:
                    {
                        optionMainData.clsTbStandard.uiHotKeys = OnOff;
                        optionMainData.clsTbStandard.uiHotKeysOrder = OrderNo;
                        break;
                    }
                case 22:
                    {
                        optionMainData.clsTbStandard.uiSelectSpeaker = OnOff;
                        optionMainData.clsTbStandard.uiSelectSpeakerOrder = OrderNo;
                        break;
                    }
            }
            // Rebuilds the toolbar from optionMainData so the newly enabled button appears at its
            // order position.
            RestoreToolBar();
        }

        /// <summary>
        /// Rebuilds the standard toolbar's on/off flags and order values from the buttons now on
        /// StandardToolbar. Each button is matched to a StandardContext position by its text.
        /// </summary>
        private void ReadStandardToolbarInfo()
        {
            // The value written as ON for every button found on the toolbar.
            uint check = 1;

            // Every flag is cleared first, so any button not on the toolbar ends as OFF. The order
            // values are not cleared, so OFF buttons keep their old order.
            optionMainData.clsTbStandard.uiNewDictasion = 0;
            optionMainData.clsTbStandard.uiEditDictasion = 0;
            optionMainData.clsTbStandard.uiConvertDictasion = 0;
            optionMainData.clsTbStandard.uiStartVoiceRecognition = 0;
            optionMainData.clsTbStandard.uiImportDictasion = 0;
            optionMainData.clsTbStandard.uiExportDictasion = 0;
            optionMainData.clsTbStandard.uiSplit = 0;
            optionMainData.clsTbStandard.uiJoin = 0;
            optionMainData.clsTbStandard.uiEncrypt = 0;
            optionMainData.clsTbStandard.uiDecrypt = 0;
            optionMainData.clsTbStandard.uiInsertIndexMark = 0;
            optionMainData.clsTbStandard.uiDeleteIndexMark = 0;
            optionMainData.clsTbStandard.uiViewAllIndexMark = 0;
            optionMainData.clsTbStandard.uiIntroScan = 0;
            optionMainData.clsTbStandard.uiEditJobData = 0;
            optionMainData.clsTbStandard.uiChangeStatus = 0;
            optionMainData.clsTbStandard.uiRefresh = 0;
            optionMainData.clsTbStandard.uiSwitchToPlaybackControlWindow = 0;
            optionMainData.clsTbStandard.uiHotKeys = 0;
            optionMainData.clsTbStandard.uiSelectSpeaker = 0;
            optionMainData.clsTbStandard.uiOpenDocument = 0;
            optionMainData.clsTbStandard.uiAssociateWithDocument = 0;
            optionMainData.clsTbStandard.uiRemoveAssociationWithDocument = 0;
            // index counts every toolbar item, separators included. So with [New, separator,
            // Edit], Edit gets order 2.
            for (uint index = 0; index < StandardToolbar.Items.Count; index++)
            {
                ToolStripButton toolBarButton = StandardToolbar.Items[(int)index] as ToolStripButton;
                if (toolBarButton == null)
                {
                    continue;
                }
                int i = 0;
                // Linear search by text. The first context item with the same text decides the
                // case, so two items with equal text map to the first one.
                for (i = 0; i < StandardContext.Items.Count; i++)
                {
                    if (StandardContext.Items[i].Text == toolBarButton.Text)
                    {
                        break;
                    }
                }
                // i is the matched context position. With no match, the loop ends with i equal to
                // StandardContext.Items.Count.
                switch (i)
                {
                    case 0:
                        {
                            optionMainData.clsTbStandard.uiNewDictasion = check;
                            optionMainData.clsTbStandard.uiNewDictasionOrder = index;
                            break;
                        }
                    case 1:
                        {
                            optionMainData.clsTbStandard.uiEditDictasion = check;
                            optionMainData.clsTbStandard.uiEditDictasionOrder = index;
                            break;
                        }
                    case 2:
                        {
                            optionMainData.clsTbStandard.uiConvertDictasion = check;
                            optionMainData.clsTbStandard.uiConvertDictasionOrder = index;
                            break;
                        }
                    case 3:
                        {
                            optionMainData.clsTbStandard.uiStartVoiceRecognition = check;
                            optionMainData.clsTbStandard.uiStartVoiceRecognitionOrder = index;
                            break;
                        }
                    case 4:
                        {
                            optionMainData.clsTbStandard.uiImportDictasion = check;
                            optionMainData.clsTbStandard.uiImportDictasionOrder = index;
                            break;
                        }
                    case 5:
                        {
                            optionMainData.clsTbStandard.uiExportDictasion = check;
                            optionMainData.clsTbStandard.uiExportDictasionOrder = index;
                            break;
                        }
                    case 6:
                        {
                            optionMainData.clsTbStandard.uiSplit = check;
                            optionMainData.clsTbStandard.uiSplitOrder = index;
                            break;
                        }
                    case 7:
                        {
                            optionMainData.clsTbStandard.uiJoin = check;
                            optionMainData.clsTbStandard.uiJoinOrder = index;
                            break;
                        }
                    case 8:
                        {
                            optionMainData.clsTbStandard.uiEncrypt = check;
                            optionMainData.clsTbStandard.uiEncryptOrder = index;
                            break;
                        }
                    case 9:
                        {
                            optionMainData.clsTbStandard.uiDecrypt = check;
                            optionMainData.clsTbStandard.uiDecryptOrder = index;
                            break;
                        }
                    case 10:
                        {
                            optionMainData.clsTbStandard.uiOpenDocument = check;
                            optionMainData.clsTbStandard.uiOpenDocumentOrder = index;
                            break;
                        }
                    case 11:
                        {
                            optionMainData.clsTbStandard.uiAssociateWithDocument = check;
                            optionMainData.clsTbStandard.uiAssociateWithDocumentOrder = index;
                            break;
                        }
                    case 12:
                        {
                            optionMainData.clsTbStandard.uiRemoveAssociationWithDocument = check;
                            optionMainData.clsTbStandard.uiRemoveAssociationWithDocumentOrder = index;
                            break;
                        }
                    case 13:
                        {
                            optionMainData.clsTbStandard.uiInsertIndexMark = check;
                            optionMainData.clsTbStandard.uiInsertIndexMarkOrder = index;
                            break;
                        }
                    case 14:
                        {
                            optionMainData.clsTbStandard.uiDeleteIndexMark = check;
                            optionMainData.clsTbStandard.uiDeleteIndexMarkOrder = index;
                            break;
                        }
                    case 15:
                        {
                            optionMainData.clsTbStandard.uiViewAllIndexMark = check;
                            optionMainData.clsTbStandard.uiViewAllIndexMarkOrder = index;
                            break;
                        }
                    case 16:
                        {
                            optionMainData.clsTbStandard.uiIntroScan = check;
                            optionMainData.clsTbStandard.uiIntroScanOrder = index;
                            break;
                        }
                    case 17:
                        {
                            optionMainData.clsTbStandard.uiEditJobData = check;
                            optionMainData.clsTbStandard.uiEditJobDataOrder = index;
                            break;
                        }
                    case 18:
                        {
                            optionMainData.clsTbStandard.uiChangeStatus = check;
                            optionMainData.clsTbStandard.uiChangeStatusOrder = index;
                            break;
                        }
                    case 19:
                        {
                            optionMainData.clsTbStandard.uiRefresh = check;
                            optionMainData.clsTbStandard.uiRefreshOrder = index;
                            break;
                        }
                    case 20:
                        {
                            optionMainData.clsTbStandard.uiSwitchToPlaybackControlWindow = check;
                            optionMainData.clsTbStandard.uiSwitchToPlaybackControlWindowOrder = index;
                            break;
                        }
                    case 21:
                        {
                            optionMainData.clsTbStandard.uiHotKeys = check;
                            optionMainData.clsTbStandard.uiHotKeysOrder = index;
                            break;
                        }
                    case 22:
                        {
                            optionMainData.clsTbStandard.uiSelectSpeaker = check;
                            optionMainData.clsTbStandard.uiSelectSpeakerOrder = index;
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Same text-matching rebuild as ReadStandardToolbarInfo, for the six edit toolbar options
        /// against Editcontext.
        /// </summary>
        private void ReadEditToolbarInfo()
        {
            uint check = 1;

            // Clears only the six on/off flags; the order values stay as they were.
            optionMainData.clsTbEdit.uiCut = 0;
            optionMainData.clsTbEdit.uiCopy = 0;
            optionMainData.clsTbEdit.uiPaste = 0;
            optionMainData.clsTbEdit.uiDelete = 0;
            optionMainData.clsTbEdit.uiCopyToFolder = 0;
            optionMainData.clsTbEdit.uiMoveToFolder = 0;
            // Non-button items are skipped, but they still count in index, so orders are toolbar
            // positions.
            for (uint index = 0; index < editToolbar.Items.Count; index++)
            {
                ToolStripButton toolBarButton = editToolbar.Items[(int)index] as ToolStripButton;
                if (toolBarButton == null)
                {
                    continue;
                }
                int i = 0;
                for (i = 0; i < Editcontext.Items.Count; i++)
                {
                    if (Editcontext.Items[i].Text == toolBarButton.Text)
                    {
                        break;
                    }
                }
                // Cases 0 to 5 follow the item order in Editcontext.
                switch (i)
                {
                    case 0:
                        {
                            optionMainData.clsTbEdit.uiCut = check;
                            optionMainData.clsTbEdit.uiCutOrder = index;
                            break;
                        }
                    case 1:
                        {
                            optionMainData.clsTbEdit.uiCopy = check;
                            optionMainData.clsTbEdit.uiCopyOrder = index;
                            break;
                        }
                    case 2:
                        {
                            optionMainData.clsTbEdit.uiPaste = check;
                            optionMainData.clsTbEdit.uiPasteOrder = index;
                            break;
                        }
                    case 3:
                        {
                            optionMainData.clsTbEdit.uiDelete = check;
                            optionMainData.clsTbEdit.uiDeleteOrder = index;
                            break;
                        }
                    case 4:
                        {
                            optionMainData.clsTbEdit.uiCopyToFolder = check;
                            optionMainData.clsTbEdit.uiCopyToFolderOrder = index;
                            break;
                        }
                    case 5:
                        {
                            optionMainData.clsTbEdit.uiMoveToFolder = check;
                            optionMainData.clsTbEdit.uiMoveToFolderOrder = index;
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Same rebuild for the three e-mail/FTP options against Mailcontext. Here every toolbar
        /// item is compared by text, without the ToolStripButton filter.
        /// </summary>
        private void ReadMailToolbarInfo()
        {
            uint check = 1;

            // Clears the three flags before the scan; the order values are kept.
            optionMainData.clsTbEmailFtp.uiSubmitForEmail = 0;
            optionMainData.clsTbEmailFtp.uiSubmitFtp = 0;
            optionMainData.clsTbEmailFtp.uiSendAndReceive = 0;

            for (uint index = 0; index < MailToolbar.Items.Count; index++)
            {
                int i = 0;
                // Finds the Mailcontext position whose text matches the toolbar item at this
                // index.
                for (i = 0; i < Mailcontext.Items.Count; i++)
                {
                    if (Mailcontext.Items[i].Text == MailToolbar.Items[(int)index].Text)
                    {
                        break;
                    }
                }
                // Positions 0, 1 and 2 map to e-mail submit, FTP submit and send/receive.
                switch (i)
                {
                    case 0:
                        {
                            optionMainData.clsTbEmailFtp.uiSubmitForEmail = check;
                            optionMainData.clsTbEmailFtp.uiSubmitForEmailOrder = index;
                            break;
                        }
                    case 1:
                        {
                            optionMainData.clsTbEmailFtp.uiSubmitFtp = check;
                            optionMainData.clsTbEmailFtp.uiSubmitFtpOrder = index;
                            break;
                        }
                    case 2:
                        {
                            optionMainData.clsTbEmailFtp.uiSendAndReceive = check;
                            optionMainData.clsTbEmailFtp.uiSendAndReceiveOrder = index;
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Restores the default standard toolbar layout. It sets the flags and orders, rebuilds the
        /// toolbar, then reads the layout back.
        /// </summary>
        private void StandardContextReset(object sender, System.EventArgs e)
        {
            optionMainData.clsTbStandard.uiNewDictasion = 1;
            // The default orders have gaps: 0 to 3, 5 to 7, 9, 10 and 12. The read-back after
            // RestoreToolBar replaces them with the buttons' real item positions.
            optionMainData.clsTbStandard.uiNewDictasionOrder = 0;
            optionMainData.clsTbStandard.uiEditDictasion = 1;
            optionMainData.clsTbStandard.uiEditDictasionOrder = 1;
            optionMainData.clsTbStandard.uiConvertDictasion = 1;
            optionMainData.clsTbStandard.uiConvertDictasionOrder = 2;
            optionMainData.clsTbStandard.uiStartVoiceRecognition = 1;
            optionMainData.clsTbStandard.uiStartVoiceRecognitionOrder = 3;
            // Options set to 0 here keep whatever order value they had before.
            optionMainData.clsTbStandard.uiImportDictasion = 0;
            optionMainData.clsTbStandard.uiExportDictasion = 0;
            optionMainData.clsTbStandard.uiSplit = 0;
            optionMainData.clsTbStandard.uiJoin = 0;
            optionMainData.clsTbStandard.uiEncrypt = 0;
            optionMainData.clsTbStandard.uiDecrypt = 0;
            optionMainData.clsTbStandard.uiOpenDocument = 0;
            optionMainData.clsTbStandard.uiAssociateWithDocument = 0;
            optionMainData.clsTbStandard.uiRemoveAssociationWithDocument = 0;
            optionMainData.clsTbStandard.uiInsertIndexMark = 1;
            optionMainData.clsTbStandard.uiInsertIndexMarkOrder = 5;
            optionMainData.clsTbStandard.uiDeleteIndexMark = 1;
            optionMainData.clsTbStandard.uiDeleteIndexMarkOrder = 6;
            optionMainData.clsTbStandard.uiViewAllIndexMark = 1;
            optionMainData.clsTbStandard.uiViewAllIndexMarkOrder = 7;
            optionMainData.clsTbStandard.uiIntroScan = 0;
            optionMainData.clsTbStandard.uiEditJobData = 0;
            optionMainData.clsTbStandard.uiChangeStatus = 0;
            optionMainData.clsTbStandard.uiRefresh = 1;
            optionMainData.clsTbStandard.uiRefreshOrder = 9;
            optionMainData.clsTbStandard.uiSwitchToPlaybackControlWindow = 1;
            optionMainData.clsTbStandard.uiSwitchToPlaybackControlWindowOrder = 10;
            optionMainData.clsTbStandard.uiHotKeys = 0;
            optionMainData.clsTbStandard.uiSelectSpeaker = 1;
            optionMainData.clsTbStandard.uiSelectSpeakerOrder = 12;
            // The foot switch flag is reset here. ReadStandardToolbarInfo does not read or clear
            // it.
            optionMainData.clsTbStandard.uiFootSwitchSettings = 0;
            // The toolbar is rebuilt from the default values first.
            RestoreToolBar();
            // Reading back after the rebuild makes the stored order values match the positions the
            // rebuilt toolbar actually has.
            ReadStandardToolbarInfo();
        }
    }
}

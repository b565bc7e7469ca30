/*
 * Sets up and tears down the main form's window layout, and keeps its toolbar buttons and its
 * File, Folder, Edit and View menu items in step with check methods on wkaDataField's event
 * objects. Init writes default ON states into optionMainData and OptionOtherData and shows the
 * matching controls. Terminate reads the live window, toolbar and pane state back into
 * optionMainData and hands it to UtilDataManager. Each menu-opening handler recomputes its items'
 * Enabled or Checked state from those checks every time it runs, and each item handler logs and
 * then calls the matching FileEvent, FolderEvent or EditEvent method. The navigation, information
 * and property pane properties on wkaDataField are read with inverted sense throughout: true is
 * treated as the pane being off.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Media;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using DSS.GUIControlLib;
using DSS.PlayerLib;
using DSS.FileOperationLib;
using DSS.UtilityLib;

namespace DSS.App.DictWnd
{
    // DSS.Log (a namespace of DSS.dll) would hide the GUIControlLib Log class for this namespace.
    using Log = DSS.GUIControlLib.Log;

    /// <summary>
    /// 【クラス名】
    /// MainWindow
    /// 
    /// 【処理概要】
    /// メインウィンドウを制御するクラス。
    /// </summary>
    public partial class MainWindow : Form
    {

        /// <summary>
        /// Runs when the tree selection changes. It puts the selected item's path into the window
        /// title, refreshes the status bar from the current list view, and re-runs the sort menu's
        /// opening handler so that menu matches the newly shown list. If the path is null or empty,
        /// the title keeps its previous text. If there is no current view, the method stops after
        /// the title step, so the status bar, the sort menu and the log line are all left
        /// untouched.
        /// </summary>
        private void DSSTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            UnitDebug.Write("DMMainWindow", "DSSTreeView_AfterSelect", "コールされた", true, null);

            string strTreeItmName = wkaDataField.GetVirtualSelectedItmPath(sender, e);

            if (!string.IsNullOrEmpty(strTreeItmName))
            {
                // The title is built as base title, " - ", then the path. For example, a base of
                // "Base" and a path of "Folder A" gives "Base - Folder A".
                StringBuilder sbTreeName = new StringBuilder();
                sbTreeName.Append(GetTitleBaseString());
                sbTreeName.Append(" - ");
                sbTreeName.Append(strTreeItmName.ToString());

                this.Text = sbTreeName.ToString();
            }

            // リストビュー取得
            DSSDataGridView usrView = wkaDataField.GetCurrentView();
            // A null view means there is no list to describe. Returning here keeps
            // SetDefaultStatus from being called without a view.
            if (usrView == null)
            {
                return;
            }

            // ステータスバーの表示を更新
            dmStatusbar.SetDefaultStatus(usrView);

            // The sort menu's opening handler is called directly, with this form as sender and
            // empty event arguments. Whatever it sets up for the sort menu is therefore recomputed
            // for the new view before the user opens that menu.
            sortByMenuItem_DropDownOpening(this, new EventArgs());

            // The logged path is this.Text, which is the whole title. When the selected path was
            // empty, this is the title left over from before.
            Log.Output(Log.LogType.INF, "DictationModule.MainWindow", "DSSTreeView_AfterSelect",
                "ツリービューの選択変更。Path({0})", this.Text.ToString());
        }

        /// <summary>
        /// ステータス情報が変更された際のイベントハンドラ（リストビューがクリックされた時だけ呼ばれる）
        /// </summary>
        private void wkaDataField_StatusBarChange(object sender, ItemStatusChangedEventArgs e)
        {
            // リストビュー取得
            DSSDataGridView usrView = wkaDataField.GetCurrentView();
            // Only the status bar is refreshed here, and only when a current view exists;
            // otherwise the event is ignored.
            if (usrView == null)
            {
                return;
            }

            // ステータスバーの表示を更新
            dmStatusbar.SetDefaultStatus(usrView);
        }

        /// <summary>
        /// DMメインウィンドウクラスの初期化メソッド
        /// </summary>
        private void Init()
        {
            // そのほかメニュー状態設定
            if (optionMainData == null || OptionOtherData == null)
            {
                // Both option objects are required because the steps below write defaults into
                // each of them. If either is missing, nothing is changed and the form and menus
                // keep whatever state they had.
                Log.Output(Log.LogType.INF,
                    "DictationModule.MainWindow", "Init", "UsrWcMainWindowオブジェクトがNULL。リターン");
                return;
            }

            // ウィンドウサイズの格納
            this.StartPosition = FormStartPosition.CenterScreen;
            // The window starts centred at its minimum size. The same size is recorded as
            // windowNormalSize, which Terminate saves when the window is in neither Normal nor
            // Maximized state at shutdown.
            this.Size = this.MinimumSize;
            windowNormalSize = this.MinimumSize;

            // ステータスバー
            optionMainData.uiStatusBar = (uint)CommonCheckBoxStatus.ON;
            // For each bar or pane, the option flag, the control's visibility and the menu tick
            // are set together so the three agree from the start.
            dmStatusbar.Visible = true;
            statusBarMenuItem.Checked = true;

            // 再生コントロールバー
            optionMainData.uiPlaybackControlBar = (uint)CommonCheckBoxStatus.ON;
            playbackControlPanel.Visible = true;
            playbackControlBarMenuItem.Checked = true;

            // 左側枠領域
            optionMainData.uiFolderNavigationPane = (uint)CommonCheckBoxStatus.ON;
            // DisplayNavigationPane is set to false while the option flag and the menu tick are
            // ON. This code treats false on the wkaDataField pane properties as the pane being
            // shown. Terminate and WindowStatusCatch_DropDown read these properties with the same
            // inverted sense, so changing only one of these places would flip either the saved
            // option or the menu tick.
            wkaDataField.DisplayNavigationPane = false;
            folderNavigationMenuItem.Checked = true;

            // 右側枠領域
            optionMainData.uiPropertyPane = (uint)CommonCheckBoxStatus.ON;
            // The property pane follows the same inverted rule: false on DisplayPropertyPane goes
            // with the ON flag and a ticked menu item.
            wkaDataField.DisplayPropertyPane = false;
            propertyWindowMenuItem.Checked = true;

            // スタンダードツールバー
            optionMainData.clsTbStandard.uiEnabled = (uint)CommonCheckBoxStatus.ON;
            StandardToolbar.Visible = true;
            standardMenuItem.Checked = true;

            // 一覧の枠線
            OptionOtherData.uiGridlines = (uint)CommonCheckBoxStatus.ON;
            gridlinesMenuItem.Checked = true;
            // Gridlines are not inverted: GridLines set to true matches the ON flag in
            // OptionOtherData and the ticked menu item.
            wkaDataField.ContentsListsGridlines.GridLines = true;

            return;
        }

        /// <summary>
        /// ツールパネルにツールバーを追加するメソッド
        /// </summary>
        /// <param name="controls">追加する対象</param>
        private void SetControlPanel(Control[] controls)
        {
            // The array is copied into a list so it can be sorted with the CompareLocationY
            // comparer without reordering the caller's array.
            List<Control> conList = new List<Control>();

            foreach (Control control in controls)
            {
                conList.Add(control);
            }
            CompareLocationY compare = new CompareLocationY();
            conList.Sort(compare);

            // Controls are added one at a time in sorted order. Each control after the first is
            // repositioned against the controls already in the top panel, including those added
            // earlier in this loop. The first control is added at its own Location even if the
            // panel already holds other controls.
            for (int i = 0; i < conList.Count; i++)
            {
                Control resultControl = conList[i];
                if (i != 0)
                {
                    //２つ目以降は座標修正
                    ReviceControl(ref resultControl);

                }
                // The control is added with the Location that ReviceControl may have just changed.
                toolStripContainer1.TopToolStripPanel.Controls.Add(resultControl);
            }

            return;
        }

        /// <summary>
        /// ツールバー位置修正メソッド
        /// </summary>
        /// <param name="targetObj">位置対象</param>
        private void ReviceControl(ref Control targetObj)
        {
            // isAddPos records whether any control on the same row forced a move during this pass.
            // Because the only test is target.X <= ct.X + ct.Width, the target is also moved when
            // it lies wholly to the left of a control.
            bool isAddPos = false;
            foreach (Control ct in toolStripContainer1.TopToolStripPanel.Controls)
            {
                // A control counts as being on the same row only if its Y is exactly equal to the
                // target's; a control one pixel higher or lower is never compared.
                if (targetObj.Location.Y == ct.Location.Y)
                {
                    if (targetObj.Location.X <= ct.Location.X + ct.Size.Width)
                    {
                        // The new X is one pixel past the other control's right edge. A control at
                        // X=0 with width 100 moves a target at X=50 to X=101. A target at X=0 next
                        // to a control at X=200 with width 100 also moves, to X=301, because only
                        // the right edge is compared.
                        targetObj.Location = new Point(ct.Location.X + ct.Size.Width + 1,
                            targetObj.Location.Y);

                        isAddPos = true;
                    }
                }
            }

            if (isAddPos)
            {
                // After any move the whole row is scanned again, since the new position may
                // overlap a control already passed. Example: the row has controls at X=0 (width
                // 100) and X=101 (width 50), and the target is at X=50. The first pass moves it to
                // 101 and then to 152, and the second pass moves nothing. Each move strictly
                // increases X past some right edge, so the recursion ends once the target lies
                // beyond every control on its row.
                ReviceControl(ref targetObj);
            }
        }



        /// <summary>
        /// DMメインウィンドウクラスの後始末メソッド
        /// </summary>
        private void Terminate()
        {
            // メインウィンドウ位置情報書き込み
            Rectangle area;
            // area is the visible screen rectangle reported by ScreenInformation. Its top-left
            // corner is the origin that saved window positions are measured from.
            ScreenInformation.GetVisibleShowRectangle(out area);
            int x = 0;
            int y = 0;

            // In Normal or Maximized state the live location and size are saved, so a window
            // closed while maximized records its maximized bounds. In any other state (minimized),
            // windowNormalLocation and windowNormalSize are used, because a minimized form's own
            // Location is not its on-screen position.
            if (WindowState == FormWindowState.Normal || WindowState == FormWindowState.Maximized)
            {
                // Normalの場合、直接情報をとる
                x = Location.X;
                y = Location.Y;
                optionMainData.uiSizeWidth = (uint)this.Width;
                optionMainData.uiSizeHeight = (uint)this.Height;
            }
            else
            {
                // Normal以外の場合、保存した値を利用する(ウィンドウサイズはNormal状態のサイズ)
                x = windowNormalLocation.X;
                y = windowNormalLocation.Y;
                optionMainData.uiSizeWidth = (uint)windowNormalSize.Width;
                optionMainData.uiSizeHeight = (uint)windowNormalSize.Height;
            }

            // 画面外に行ってしまっていたら表示領域の左上を格納
            if (x < area.Location.X) x = area.Location.X;
            if (y < area.Location.Y) y = area.Location.Y;

            // ウィンドウのポジションを格納
            optionMainData.uiPositionX = (uint)(x - area.Location.X);
            optionMainData.uiPositionY = (uint)(y - area.Location.Y);

            // スタンダードツールボックス
            optionMainData.clsTbStandard.uiPositionX = (uint)StandardToolbar.Location.X;
            optionMainData.clsTbStandard.uiPositionY = (uint)StandardToolbar.Location.Y;
            // Each toolbar's saved flag is ON when it is Visible and OFF otherwise. It is stored
            // with the toolbar's Location, which is relative to its parent tool strip panel.
            optionMainData.clsTbStandard.uiEnabled = StandardToolbar.Visible ? (uint)CommonCheckBoxStatus.ON : (uint)CommonCheckBoxStatus.OFF;

            // 編集ツールボックス
            optionMainData.clsTbEdit.uiPositionX = (uint)editToolbar.Location.X;
            optionMainData.clsTbEdit.uiPositionY = (uint)editToolbar.Location.Y;
            // The edit toolbar is saved the same way as the standard one, with its own option
            // object.
            optionMainData.clsTbEdit.uiEnabled = editToolbar.Visible ? (uint)CommonCheckBoxStatus.ON : (uint)CommonCheckBoxStatus.OFF;

            // メールツールボックス
            optionMainData.clsTbEmailFtp.uiPositionX = (uint)MailToolbar.Location.X;
            optionMainData.clsTbEmailFtp.uiPositionY = (uint)MailToolbar.Location.Y;
            // The mail toolbar state is stored in clsTbEmailFtp, following the same
            // Visible-to-flag rule.
            optionMainData.clsTbEmailFtp.uiEnabled = MailToolbar.Visible ? (uint)CommonCheckBoxStatus.ON : (uint)CommonCheckBoxStatus.OFF;

            // プレイバックコントロールのオプションも格納
            OptionManagement.UsrWcPlaybackControlWindow usrWcPlaybackControlWindow = UtilDataManager.GetInstance().UsrPlaybackControlWindow;
            // The value first read from UtilDataManager is replaced at once by
            // GetUsrWcPlaybackControlWindow's out argument. The object that is updated and stored
            // back is therefore the one optionManager returns, and only its position fields are
            // overwritten here.
            optionManager.GetUsrWcPlaybackControlWindow(out usrWcPlaybackControlWindow);
            usrWcPlaybackControlWindow.uiPositionX = (uint)playbackControlPanel.Location.X;
            usrWcPlaybackControlWindow.uiPositionY = (uint)playbackControlPanel.Location.Y;
            // The updated playback window options are written back through the
            // UsrPlaybackControlWindow setter, separately from optionMainData.
            UtilDataManager.GetInstance().UsrPlaybackControlWindow = usrWcPlaybackControlWindow;

            // ステータスバー
            optionMainData.uiStatusBar =
                dmStatusbar.Visible ? (uint)CommonCheckBoxStatus.ON : (uint)CommonCheckBoxStatus.OFF;

            // プレイバックコントローラ
            optionMainData.uiPlaybackControlBar =
                playbackControlPanel.Visible ? (uint)CommonCheckBoxStatus.ON : (uint)CommonCheckBoxStatus.OFF;

            // ナビゲーションペイン
            optionMainData.uiFolderNavigationPane =
                wkaDataField.DisplayNavigationPane ? (uint)CommonCheckBoxStatus.OFF : (uint)CommonCheckBoxStatus.ON;
            // インフォメーションペイン
            optionMainData.uiInformationPane =
                wkaDataField.DisplayInformationPane ? (uint)CommonCheckBoxStatus.OFF : (uint)CommonCheckBoxStatus.ON;
            // プロパティペイン 
            optionMainData.uiPropertyPane =
                wkaDataField.DisplayPropertyPane ? (uint)CommonCheckBoxStatus.OFF : (uint)CommonCheckBoxStatus.ON;

            // The hotkey object is disposed as part of shutdown, so ToolsEvent.GuiHotkey must not
            // be used after Terminate has run.
            wkaDataField.ToolsEvent.GuiHotkey.Dispose();
            // プロパティにメインウィンドウ上の情報をセット
            UtilDataManager.GetInstance().UserMainWindow = optionMainData;
            Log.Output(Log.LogType.INF,
                "DictationModule.MainWindow", "Terminate", "オプションマネージャにウィンドウ情報書き込み");
        }

        #region ツールボタンの可変性制御

        /// <summary>
        /// This is a public handler-shaped entry point, so it can be attached to any EventHandler
        /// event. It ignores its arguments and re-evaluates the button states through
        /// ToolItem_Enable.
        /// </summary>
        public void ToolItemDummy(object sender, EventArgs e)
        {
            ToolItem_Enable();
        }
        /// <summary>
        /// ツールアイテムの有効無効チェック
        /// </summary>
        private void ToolItem_Enable()
        {

            // ツールボタンの可変性コントロール
            if (StartVoiceRecognitionButton.Enabled != wkaDataField.FileEvent.StartVoiceRecognitionCheck())
            {
                // 音声認識開始
                StartVoiceRecognitionButton.Enabled = wkaDataField.FileEvent.StartVoiceRecognitionCheck();
            }

            // Each button's Enabled is written only when it differs from the check result, so an
            // unchanged state causes no assignment. When it does differ, the check method is
            // called a second time to get the value that is written.
            if (ViewAllIndexButton.Enabled != wkaDataField.PlayEvent.ViewAllIndexMarkCheck())
            {
                // インデックス表示のトグル切替
                ViewAllIndexButton.Enabled = wkaDataField.PlayEvent.ViewAllIndexMarkCheck();
            }
            // The intro-scan button follows the same compare-then-assign pattern with
            // IntroScanCheck.
            if (introscanButton.Enabled != wkaDataField.PlayEvent.IntroScanCheck())
            {
                // イントロスキャン
                introscanButton.Enabled = wkaDataField.PlayEvent.IntroScanCheck();
            }

            // The three buttons above are updated even without OptionOtherData. Only the speaker
            // button and its menu ticks depend on that object being present.
            if (OptionOtherData == null)
            {
                // クラスオプション無いなら帰る
                return;
            }
            
            // スピーカー切替ボタンの設定
            if (IconSize == CommonMethods.IconSize.IconSmall)
            {
                // The speaker button shows the image for the other choice. When
                // SelectSpearkerCheck reports DeviceType.Company, the button gets the PC speaker
                // image and the device menu item is ticked. For DeviceType.Other it gets the
                // device speaker image and the PC speaker item is ticked. Any other result leaves
                // both unchanged.
                if (wkaDataField.ToolsEvent.SelectSpearkerCheck() == DeviceType.Company)
                {
                    // オリンパスデバイスに切り替えるためのボタン表示
                    if (SelectSperkerButton.Image != toolBarInfo.GetImage(ToolBarInfo.ToolBarType.SelectPCSpeakerToolBar, ToolBarInfo.IconSize.IconSmall))
                    {
                        // ボタンのイメージをＰＣスピーカー用に変更
                        ChangeToolStripButtonImage(this.SelectSperkerButton,
                            this.toolBarInfo.GetImage(
                            ToolBarInfo.ToolBarType.SelectPCSpeakerToolBar,
                            ToolBarInfo.IconSize.IconSmall));
                        // 各メニューのチェックを更新（オリンパスデバイス）
                        pCSpeakerMenuItem.Checked = false;
                        // The != test on Image compares object references. The image and both menu
                        // ticks are reassigned only when the button does not already hold the
                        // object that GetImage returns; otherwise the ticks are left as they are.
                        minozaDeviceSpeakerMenuItem.Checked = true;
                    }
                }
                else if (wkaDataField.ToolsEvent.SelectSpearkerCheck() == DeviceType.Other)
                {
                    // ＰＣスピーカーに切り替えるためのボタン表示
                    if (SelectSperkerButton.Image != toolBarInfo.GetImage(ToolBarInfo.ToolBarType.SelectMinozaDeviceSpeakerToolBar, ToolBarInfo.IconSize.IconSmall))
                    {
                        // ボタンのイメージをＯＬＹＭＰＵＳデバイス用に変更
                        ChangeToolStripButtonImage(this.SelectSperkerButton,
                            this.toolBarInfo.GetImage(
                            ToolBarInfo.ToolBarType.SelectMinozaDeviceSpeakerToolBar,
                            ToolBarInfo.IconSize.IconSmall));
                        // 各メニューのチェックを更新（ＰＣスピーカー）
                        pCSpeakerMenuItem.Checked = true;
                        minozaDeviceSpeakerMenuItem.Checked = false;
                    }
                }
            }
            else if (IconSize == CommonMethods.IconSize.IconLarge)
            {
                // The large-icon branch applies the same rules using the IconLarge images. If
                // IconSize is neither small nor large, the button and ticks are not touched.
                if (wkaDataField.ToolsEvent.SelectSpearkerCheck() == DeviceType.Company)
                {
                    // オリンパスデバイスに切り替えるためのボタン表示
                    if (SelectSperkerButton.Image != toolBarInfo.GetImage(ToolBarInfo.ToolBarType.SelectPCSpeakerToolBar, ToolBarInfo.IconSize.IconLarge))
                    {
                        // ボタンのイメージをＰＣスピーカー用に変更
                        ChangeToolStripButtonImage(this.SelectSperkerButton,
                            this.toolBarInfo.GetImage(
                            ToolBarInfo.ToolBarType.SelectPCSpeakerToolBar,
                            ToolBarInfo.IconSize.IconLarge));
                        // 各メニューのチェックを更新（オリンパスデバイス）
                        pCSpeakerMenuItem.Checked = false;
                        minozaDeviceSpeakerMenuItem.Checked = true;
                    }
                }
                else if (wkaDataField.ToolsEvent.SelectSpearkerCheck() == DeviceType.Other)
                {
                    // ＰＣスピーカーに切り替えるためのボタン表示
                    if (SelectSperkerButton.Image != toolBarInfo.GetImage(ToolBarInfo.ToolBarType.SelectMinozaDeviceSpeakerToolBar, ToolBarInfo.IconSize.IconLarge))
                    {
                        // ボタンのイメージをＯＬＹＭＰＵＳデバイス用に変更
                        ChangeToolStripButtonImage(this.SelectSperkerButton,
                            this.toolBarInfo.GetImage(
                            ToolBarInfo.ToolBarType.SelectMinozaDeviceSpeakerToolBar,
                            ToolBarInfo.IconSize.IconLarge));
                        // 各メニューのチェックを更新（ＰＣスピーカー）
                        pCSpeakerMenuItem.Checked = true;
                        // The two speaker menu ticks are always set as a pair, so exactly one of
                        // them is checked after any change made here.
                        minozaDeviceSpeakerMenuItem.Checked = false;
                    }
                }
            }
        }

        /// <summary>
        ///  スピーカー切替ボタンの可変性チェック
        /// </summary>
        private void SelectSpeakerButtonEnable()
        {
        }

        /// <summary>
        /// ツールバーボタンの画像変更メソッド
        /// </summary>
        /// <param name="toolStripButton">変更対象</param>
        /// <param name="image">変更する画像</param>
        private void ChangeToolStripButtonImage(ToolStripButton toolStripButton, Image image)
        {
            // AutoSize is turned off while the image is swapped and back on afterwards, so the
            // button's automatic sizing is applied again with the new image in place.
            toolStripButton.AutoSize = false;
            toolStripButton.Image = image;
            toolStripButton.AutoSize = true;
        }

        #endregion

        #region イベント処理

        #region ファイルメニュー
        /// <summary>
        /// ファイルメニューが開かれた直後発生するイベント処理メソッド
        /// </summary>
        ///<param name="sender">メニューアイテムファイル</param>
        ///<param name="e">イベント引数</param>
        private void fileMenuItem_Click(object sender, EventArgs e)
        {
            // Runs each time the File menu is opened. It recomputes every item's Enabled from the
            // FileEvent checks so the menu reflects the selection and state at that moment.
            UnitDebug.Write("DMMainWindow", "fileMenuItem_Click", "コールされた", true, null);

            // 処理中でなく、且つ、個別イベント有効条件を満たしている場合、
            // 該当メニューを有効化

            newDictationMenuItem.Enabled = wkaDataField.FileEvent.NewDictationCheck();
            editDictationMenuItem.Enabled = wkaDataField.FileEvent.EditDictationCheck();
            convertDictationMenuItem.Enabled = wkaDataField.FileEvent.ConvertDictationCheck();
            // This item copies StartVoiceRecognitionButton.Enabled instead of calling the check,
            // so it is only as current as the last ToolItem_Enable run.
            startVoiceRecognitionMenuItem.Enabled = StartVoiceRecognitionButton.Enabled;
            importDictationMenuItem.Enabled = wkaDataField.FileEvent.ImportDictationCheck();
            exportDictationMenuItem.Enabled = wkaDataField.FileEvent.ExportDictationCheck();
            splitMenuItem.Enabled = wkaDataField.FileEvent.SplitCheck();
            joinMenuItem.Enabled = wkaDataField.FileEvent.joinCheck();
            encryptMenuItem.Enabled = wkaDataField.FileEvent.EncryptCheck();
            decryptMenuItem.Enabled = wkaDataField.FileEvent.DecryptCheck();
            openDocumentMenuItem.Enabled = wkaDataField.FileEvent.OpenDocumentCheck();
            associateWithDocumentMenuItem.Enabled = wkaDataField.FileEvent.AssociateWithDocumentCheck(true);
            removeAssociationWithDocumentMenuItem.Enabled = wkaDataField.FileEvent.RemoveAssociationWithDocumentCheck(true);
            changeStatusMenuItem.Enabled = wkaDataField.FileEvent.ChangeStatusCheck();
            editJobDataMenuItem.Enabled = wkaDataField.FileEvent.EditJobDataCheck();
            exitMenuItem.Enabled = wkaDataField.FileEvent.ExitCheck();
        }

        /// <summary>
        /// ファイルメニュー 新規ディクテーション選択時のイベント処理メソッド
        /// </summary>
        ///<param name="sender">新規ディクテーションメニューアイテム</param>
        ///<param name="e">イベント引数</param>
        private void newDictationMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.INF,
                "DictationModule.MainWindow", "newDictationMenuItem_Click", "NewDictation処理開始");
            UnitDebug.Write("DMMainWindow", "newDictationMenuItem_Click", "コールされた", true, null);

            // This handler, like the others in this region, writes an INF log entry and a debug
            // trace and then calls the matching FileEvent method. The menu item itself only
            // triggers the action.
            wkaDataField.FileEvent.NewDictation();
        }

        /// <summary>
        /// ファイルメニュー 編集選択時のイベント処理メソッド
        /// </summary>
        ///<param name="sender">編集メニューアイテム</param>
        ///<param name="e">イベント引数</param>
        private void EditDictationMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.INF,
                "DictationModule.MainWindow", "EdutDictationMenuItem_Click", "EditDictation処理開始");
            UnitDebug.Write("DMMainWindow", "EditDictationMenuItem_Click", "コールされた", true, null);

            // Edit is handed to FileEvent.EditDictation after logging, as with the other file
            // actions.
            wkaDataField.FileEvent.EditDictation();
        }

        /// <summary>
        /// ファイルメニュー 変換選択時のイベント処理メソッド
        /// </summary>
        ///<param name="sender">変換メニューアイテム</param>
        ///<param name="e">イベント引数</param>
        private void ConvertDictationMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.INF,
                "DictationModule.MainWindow", "ConvertDictationMenuItem_Click", "ConvertDictation処理開始");
            UnitDebug.Write("DMMainWindow", "ConvertDictationMenuItem_Click", "コールされた", true, null);

            wkaDataField.FileEvent.ConvertDictation();
        }

        /// <summary>
        /// ファイルメニュー 音声認識開始選択時のイベント処理メソッド
        /// </summary>
        ///<param name="sender">音声認識開始メニューアイテム</param>
        ///<param name="e">イベント引数</param>
        private void StartVoiceRecognitionMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.INF,
                "DictationModule.MainWindow", "StartVoiceRecognitionMenuItem_Click", "StartVoiceRecognition処理開始");
            UnitDebug.Write("DMMainWindow", "StartVoiceRecognitionMenuItem_Click", "コールされた", true, null);

            // Voice recognition is started through FileEvent, which is the same method the toolbar
            // button's enablement is checked against.
            wkaDataField.FileEvent.StartVoiceRecognition();
        }

        /// <summary>
        /// ファイルメニュー ファイルインポート選択時のイベント処理メソッド
        /// </summary>
        ///<param name="sender">ファイルインポートメニューアイテム</param>
        ///<param name="e">イベント引数</param>
        private void importDictationMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.INF,
                "DictationModule.MainWindow", "importDictationMenuItem_Click", "ImportDictation処理開始");
            UnitDebug.Write("DMMainWindow", "importDictationMenuItem_Click", "コールされた", true, null);

            // ImportDictation is the only File action here that receives this form's window
            // handle.
            wkaDataField.FileEvent.ImportDictation(this.Handle);
        }

        /// <summary>
        /// ファイルメニュー ファイルエクスポート選択時のイベント処理メソッド
        /// </summary>
        ///<param name="sender">ファイルエクスポートメニューアイテム</param>
        ///<param name="e">イベント引数</param>
        private void exportDictationMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.INF,
                "DictationModule.MainWindow", "exportDictationMenuItem_Click", "ExportDictation処理開始");
            UnitDebug.Write("DMMainWindow", "exportDictationMenuItem_Click", "コールされた", true, null);

            wkaDataField.FileEvent.ExportDictation();
        }

        /// <summary>
        /// ファイルメニュー 分割選択時のイベント処理メソッド
        /// </summary>
        ///<param name="sender">分割メニューアイテム</param>
        ///<param name="e">イベント引数</param>
        private void splitMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.INF,
                "DictationModule.MainWindow", "splitMenuItem_Click", "Split処理開始");
            UnitDebug.Write("DMMainWindow", "splitMenuItem_Click", "コールされた", true, null);

            // Split is carried out by FileEvent.Split; whether it may run is decided by SplitCheck
            // when the menu opens.
            wkaDataField.FileEvent.Split();
        }

        /// <summary>
        /// ファイルメニュー 結合選択時のイベント処理メソッド
        /// </summary>
        ///<param name="sender">結合メニューアイテム</param>
        ///<param name="e">イベント引数</param>
        private void joinMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.INF,
                "DictationModule.MainWindow", "joinMenuItem_Click", "Join処理開始");
            UnitDebug.Write("DMMainWindow", "joinMenuItem_Click", "コールされた", true, null);

            wkaDataField.FileEvent.Join();
        }

        /// <summary>
        /// ファイルメニュー 暗号化選択時のイベント処理メソッド
        /// </summary>
        ///<param name="sender">暗号化メニューアイテム</param>
        ///<param name="e">イベント引数</param>
        private void encryptMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.INF,
                "DictationModule.MainWindow", "encryptMenuItem_Click", "Encrypt処理開始");
            UnitDebug.Write("DMMainWindow", "encryptMenuItem_Click", "コールされた", true, null);

            // Encrypt and decrypt are delegated unchanged to FileEvent; their availability comes
            // from EncryptCheck and DecryptCheck.
            wkaDataField.FileEvent.Encrypt();
        }

        /// <summary>
        /// ファイルメニュー 暗号化解除選択時のイベント処理メソッド
        /// </summary>
        ///<param name="sender">暗号化解除メニューアイテム</param>
        ///<param name="e">イベント引数</param>
        private void decryptMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.INF,
                "DictationModule.MainWindow", "decryptMenuItem_Click", "Decrypt処理開始");
            UnitDebug.Write("DMMainWindow", "decryptMenuItem_Click", "コールされた", true, null);

            wkaDataField.FileEvent.Decrypt();
        }

        /// <summary>
        /// ファイルメニュー 関連付けされているドキュメントを開く選択時のイベント処理メソッド
        /// </summary>
        ///<param name="sender">関連付けされているドキュメントを開くメニューアイテム</param>
        ///<param name="e">イベント引数</param>
        private void openDocumentMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.INF,
                "DictationModule.MainWindow", "openDocumentMenuItem_Click", "OpenDocument処理開始");
            UnitDebug.Write("DMMainWindow", "openDocumentMenuItem_Click", "コールされた", true, null);

            wkaDataField.FileEvent.OpenDocument();
        }

        /// <summary>
        /// ファイルメニュー ドキュメント関連付け選択時のイベント処理メソッド
        /// </summary>
        ///<param name="sender">ドキュメント関連付けメニューアイテム</param>
        ///<param name="e">イベント引数</param>
        private void associateWithDocumentMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.INF,
                "DictationModule.MainWindow", "assoicateWithDocumentMenuItem_Click", "AssociateWithDocument処理開始");
            UnitDebug.Write("DMMainWindow", "associateWithDocumentMenuItem_Click", "コールされた", true, null);

            wkaDataField.FileEvent.AssociateWithDocument();
        }

        /// <summary>
        /// ファイルメニュー ドキュメント関連付け解除選択時のイベント処理メソッド
        /// </summary>
        ///<param name="sender">ドキュメント関連付け解除メニューアイテム</param>
        ///<param name="e">イベント引数</param>
        private void removeAssociationWithDocumentMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.INF,
                "DictationModule.MainWindow", "removeAssociationWithDocumentMenuItem_Click", "RemoveAssociationWithDocument処理開始");
            UnitDebug.Write("DMMainWindow", "removeAssociationWithDocumentMenuItem_Click", "コールされた", true, null);

            wkaDataField.FileEvent.RemoveAssociationWithDocument();
        }

        /// <summary>
        /// ファイルメニュー ジョブ情報編集選択時のイベント処理メソッド
        /// </summary>
        ///<param name="sender">ジョブ情報編集メニューアイテム</param>
        ///<param name="e">イベント引数</param>
        private void editJobDataMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.INF,
                "DictationModule.MainWindow", "EditJobDataMenuItem_Click", "EditJobData処理開始");
            UnitDebug.Write("DMMainWindow", "editJobDataMenuItem_Click", "コールされた", true, null);

            wkaDataField.FileEvent.EditJobData();
        }

        /// <summary>
        /// ファイルメニュー ステータス変更選択時のイベント処理メソッド
        /// </summary>
        ///<param name="sender">ステータス変更メニューアイテム</param>
        ///<param name="e">イベント引数</param>
        private void changeStatusMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.INF,
                "DictationModule.MainWindow", "changeStatusMenuItem_Click", "ChangeStatus処理開始");
            UnitDebug.Write("DMMainWindow", "changeStatusMenuItem_Click", "コールされた", true, null);

            wkaDataField.FileEvent.ChangeStatus();
        }

        /// <summary>
        /// ファイルメニュー 終了選択時のイベント処理メソッド
        /// </summary>
        ///<param name="sender">終了メニューアイテム</param>
        ///<param name="e">イベント引数</param>
        private void exitMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.INF,
                "DictationModule.MainWindow", "exitMenuItem_Click", "Exit処理開始");
            UnitDebug.Write("DMMainWindow", "exitMenuItem_Click", "コールされた", true, null);

            // Exit runs on FileEvent first, and the form is closed only afterwards. If Exit
            // throws, Close is not reached.
            wkaDataField.FileEvent.Exit();

            // メインウィンドウクローズ
            this.Close();
        }


        #endregion ファイルメニュー

        #region フォルダメニュー
        /// <summary>
        /// フォルダメニューが開かれた直後発生するイベント処理メソッド
        /// </summary>
        ///<param name="sender">フォルダメニュー</param>
        ///<param name="e">イベント引数</param>
        private void folderMenuItem_Click(object sender, EventArgs e)
        {
            // Like the File menu, the Folder items are re-enabled from FolderEvent checks each
            // time the menu opens. The new, add, remove and rename checks take true as their
            // argument; FolderSettingsCheck takes none.
            Log.Output(Log.LogType.INF,
                "DictationModule.MainWindow", "folderMenuItem_Click", "folderMenu有効無効チェック開始");
            UnitDebug.Write("DMMainWindow", "folderMenuItem_Click", "コールされた", true, null);

            // 処理中でなく、且つ、個別イベント有効条件を満たしている場合、
            // 該当メニューを有効化
            newFolderMenuItem.Enabled = wkaDataField.FolderEvent.NewFolderCheck(true);
            addFolderMenuItem.Enabled = wkaDataField.FolderEvent.AddFolderCheck(true);
            removeFolderMenuItem.Enabled = wkaDataField.FolderEvent.RemoveFolderCheck(true);
            renameFolderMenuItem.Enabled = wkaDataField.FolderEvent.RenameFolderCheck(true);
            folderSettingsMenuItem.Enabled = wkaDataField.FolderEvent.FolderSettingsCheck();
        }

        /// <summary>
        /// フォルダメニュー 新規フォルダ作成 選択時のイベント処理メソッド
        /// </summary>
        ///<param name="sender">NewFolder (フォルダ作成)メニューアイテム</param>
        ///<param name="e">イベント引数</param>
        private void newFolderMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.INF,
                "DictationModule.MainWindow", "newFolderMenuItem_Click", "NewFolder処理開始");
            UnitDebug.Write("DMMainWindow", "newFolderMenuItem_Click", "コールされた", true, null);

            // Folder creation is done by FolderEvent.NewFolder; this handler only logs and
            // forwards the call.
            wkaDataField.FolderEvent.NewFolder();
        }

        /// <summary>
        /// フォルダメニュー フォルダを登録 選択時のイベント処理メソッド
        /// </summary>
        ///<param name="sender">AddFolder (フォルダ登録)メニューアイテム</param>
        ///<param name="e">イベント引数</param>
        private void addFolderMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.INF,
                "DictationModule.MainWindow", "addFolderMenuItem_Click", "AddFolder処理開始");
            UnitDebug.Write("DMMainWindow", "addFolderMenuItem_Click", "コールされた", true, null);

            wkaDataField.FolderEvent.AddFolder();
        }

        /// <summary>
        /// フォルダメニュー フォルダを削除 選択時のイベント処理メソッド
        /// </summary>
        ///<param name="sender">RemoveFolder (フォルダ削除)メニューアイテム</param>
        ///<param name="e">イベント引数</param>
        private void removeFolderMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.INF,
                "DictationModule.MainWindow", "removeFolderMenuItem_Click", "RemoveFolder処理開始");
            UnitDebug.Write("DMMainWindow", "removeFolderMenuItem_Click", "コールされた", true, null);

            // Removal is delegated to FolderEvent.RemoveFolder, following the same
            // log-then-forward pattern.
            wkaDataField.FolderEvent.RemoveFolder();
        }

        /// <summary>
        /// フォルダメニュー フォルダの名前を変更 選択時のイベント処理メソッド
        /// </summary>
        ///<param name="sender">RenameFolder (フォルダの名前を変更)メニューアイテム</param>
        ///<param name="e">イベント引数</param>
        private void renameFolderMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.INF,
                "DictationModule.MainWindow", "renameFolderMenuItem_Click", "RenameFolder処理開始");
            UnitDebug.Write("DMMainWindow", "renameFolderMenuItem_Click", "コールされた", true, null);

            wkaDataField.FolderEvent.RenameFolder();
        }

        /// <summary>
        /// フォルダメニュー フォルダの設定 選択時のイベント処理メソッド
        /// </summary>
        ///<param name="sender">FolderSettings (フォルダ設定)メニューアイテム</param>
        ///<param name="e">イベント引数</param>
        private void folderSettingsMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.INF,
                "DictationModule.MainWindow", "folderSettingMenuItem_Click", "FolderSetting処理開始");
            UnitDebug.Write("DMMainWindow", "folderSettingsMenuItem_Click", "コールされた", true, null);
            // Unlike the other handlers, no blank line separates the trace from the call; the
            // behaviour is the same log-then-forward pattern.
            wkaDataField.FolderEvent.FolderSettings();
        }

       #endregion フォルダメニュー

        #region 編集メニュー
        /// <summary>
        /// 編集メニューが開かれた直後発生するイベント処理メソッド
        /// </summary>
        ///<param name="sender">編集メニュー</param>
        ///<param name="e">イベント引数</param>
        private void editMenuItem_Click(object sender, EventArgs e)
        {
            // Sets the seven Edit items from the EditEvent checks when the menu opens.
            // editMenuItem_DropDownClosed changes part of this state again when the menu closes.
            Log.Output(Log.LogType.INF,
                    "DictationModule.MainWindow", "editMenuItem_Click", "EdtMenu有効無効チェック開始");
            UnitDebug.Write("DMMainWindow", "editMenuItem_Click", "コールされた", true, null);

            // 処理中でなく、且つ、個別イベント有効条件を満たしている場合、
            // 該当メニューを有効化
            cutMenuItem.Enabled = wkaDataField.EditEvent.CutCheck();
            copyMenuItem.Enabled = wkaDataField.EditEvent.CopyCheck();
            pasteMenuItem.Enabled = wkaDataField.EditEvent.PasteCheck();
            deleteMenuItem.Enabled = wkaDataField.EditEvent.DeleteCheck();
            selectAllMenuItem.Enabled = wkaDataField.EditEvent.SelectAllCheck();
            copyToFolderMenuItem.Enabled = wkaDataField.EditEvent.CopyToFolderCheck();
            moveToFolderMenuItem.Enabled = wkaDataField.EditEvent.MoveToFolderCheck();
        }
        /// <summary>
        /// 編集メニューが閉じられた直後発生するイベント処理メソッド
        /// </summary>
        ///<param name="sender">編集メニュー</param>
        ///<param name="e">イベント引数</param>
        private void editMenuItem_DropDownClosed(object sender, EventArgs e)
        {
            //編集メニューを押下前に更新しても、ポップアップされた後で有効となるため、
            //閉じられたタイミングで実行し、押下後に反映させるようにする。
            AllItemEnable(editMenuItem.DropDownItems);
            // After AllItemEnable has run over all drop-down items, cut, copy, paste and delete
            // are disabled again while the menu is closed. Until the next opening recomputes them,
            // these four cannot be invoked through their menu items, while the other items keep
            // whatever AllItemEnable left them with.
            cutMenuItem.Enabled = false;
            copyMenuItem.Enabled = false;
            pasteMenuItem.Enabled = false;
            deleteMenuItem.Enabled = false;
        }

        /// <summary>
        /// 編集メニュー 切り取り 選択時のイベント処理メソッド
        /// </summary>
        ///<param name="sender">Cut (切り取り)メニューアイテム</param>
        ///<param name="e">イベント引数</param>
        private void cutMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.INF,
                "DictationModule.MainWindow", "cutMenuItem_Click", "Cut処理開始");
            UnitDebug.Write("DMMainWindow", "cutMenuItem_Click", "コールされた", true, null);

            // Cut, copy and paste are forwarded to EditEvent. Their enablement on the next opening
            // comes from the matching Check methods.
            wkaDataField.EditEvent.Cut();
        }

        /// <summary>
        /// 編集メニュー コピー 選択時のイベント処理メソッド
        /// </summary>
        ///<param name="sender">Copy (コピー)メニューアイテム</param>
        ///<param name="e">イベント引数</param>
        private void copyMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.INF,
                "DictationModule.MainWindow", "copyMenuItem_Click", "copy処理開始");
            UnitDebug.Write("DMMainWindow", "copyMenuItem_Click", "コールされた", true, null);

            wkaDataField.EditEvent.Copy();
        }

        /// <summary>
        /// 編集メニュー 貼り付け 選択時のイベント処理メソッド
        /// </summary>
        ///<param name="sender">Paste (貼り付け)メニューアイテム</param>
        ///<param name="e">イベント引数</param>
        private void pasteMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.INF,
                "DictationModule.MainWindow", "pasteMenuItem_Click", "paste処理開始");
            UnitDebug.Write("DMMainWindow", "pasteMenuItem_Click", "コールされた", true, null);

            wkaDataField.EditEvent.Paste();
        }

        /// <summary>
        /// 編集メニュー 削除 選択時の処理メソッド
        /// </summary>
        private void deleteMenuItem_Click()
        {
            Log.Output(Log.LogType.INF,
                "DictationModule.MainWindow", "deleteMenuItem_Click", "Delete処理開始");
            UnitDebug.Write("DMMainWindow", "deleteMenuItem_Click", "コールされた", true, null);

            // The parameterless overload holds the actual delete steps.
            wkaDataField.EditEvent.Delete();
        }
        /// <summary>
        /// The event-handler overload forwards to the parameterless deleteMenuItem_Click, which can
        /// also be called from code that has no event arguments to pass.
        /// </summary>
        private void deleteMenuItem_Click(object sender, EventArgs e)
        {
            deleteMenuItem_Click();
        }

        /// <summary>
        /// 編集メニュー 全て選択 選択時のイベント処理メソッド
        /// </summary>
        ///<param name="sender">SelectAll (全て選択)メニューアイテム</param>
        ///<param name="e">イベント引数</param>
        private void selectAllMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.INF,
                "DictationModule.MainWindow", "SelectAllMenuItem_Click", "SlectAll処理開始");
            UnitDebug.Write("DMMainWindow", "selectAllMenuItem_Click", "コールされた", true, null);

            // Select-all is forwarded to EditEvent.SelectAll after logging.
            wkaDataField.EditEvent.SelectAll();
        }

        /// <summary>
        /// 編集メニュー フォルダヘコピー 選択時のイベント処理メソッド
        /// </summary>
        ///<param name="sender">CopyToFolder (フォルダヘコピー)メニューアイテム</param>
        ///<param name="e">イベント引数</param>
        private void copyToFolderMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.INF,
                "DictationModule.MainWindow", "CopyToFolderMenuItem_Click", "CopyToFolder処理開始");
            UnitDebug.Write("DMMainWindow", "copyToFolderMenuItem_Click", "コールされた", true, null);

            wkaDataField.EditEvent.CopyToFolder();
        }

        /// <summary>
        /// 編集メニュー フォルダへ移動 選択時のイベント処理メソッド
        /// </summary>
        ///<param name="sender">MoveToFolder (フォルダヘ移動)メニューアイテム</param>
        ///<param name="e">イベント引数</param>
        private void moveToFolderMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.INF,
                "DictationModule.MainWindow", "moveToFolderMenuItem_Click", "MoveToFolder処理開始");
            UnitDebug.Write("DMMainWindow", "moveToFolderMenuItem_Click", "コールされた", true, null);

            // Moving to a folder is forwarded to EditEvent.MoveToFolder, mirroring CopyToFolder
            // above.
            wkaDataField.EditEvent.MoveToFolder();
        }
 
        #endregion 編集

        #region ビューメニュー
        /// <summary>
        /// WindowStatusCatch_DropDown が開かれた直後発生するイベント処理メソッド
        /// </summary>
        ///<param name="sender">WindowStatusCatch_DropDown</param>
        ///<param name="e">イベント引数</param>
        private void WindowStatusCatch_DropDown(object sender, EventArgs e)
        {
            // Each time the View menu drops down, its ticks are re-read from the live controls
            // rather than from the option objects, so they match the panes, gridlines and playback
            // panel as they are now.
            Log.Output(Log.LogType.INF,
                 "DictationModule.MainWindow", "WindowStatusCatch_DropDownMenuItem_Click", "Viewメニュー有効無効チェック開始");
            UnitDebug.Write("DMMainWindow", "WindowStatusCatch_DropDown", "コールされた", true, null);

            //Windowの枠表示ステータスチェック、設定
            bool navigationPane = wkaDataField.DisplayNavigationPane;
            bool informationPane = wkaDataField.DisplayInformationPane;
            bool propertyPane = wkaDataField.DisplayPropertyPane;
            bool gridlines = wkaDataField.ContentsListsGridlines.GridLines;
            bool playbackControlBoxPane = playbackControlPanel.Visible;

            // The navigation, information and property panes use the inverted sense: a true
            // Display...Pane property clears the tick.
            if (navigationPane)
            {
                folderNavigationMenuItem.Checked = false;
            }
            else
            {
                folderNavigationMenuItem.Checked = true;
            }

            if (informationPane)
            {
                informationWindowMenuItem.Checked = false;
            }
            else
            {
                informationWindowMenuItem.Checked = true;
            }

            if (propertyPane)
            {
                propertyWindowMenuItem.Checked = false;
            }
            else
            {
                propertyWindowMenuItem.Checked = true;
            }

            // Gridlines and the playback panel are not inverted: true sets the tick. After these,
            // the sort and switch-to-playback items are enabled from the ViewEvent checks.
            if (gridlines)
            {
                gridlinesMenuItem.Checked = true;
            }
            else
            {
                gridlinesMenuItem.Checked = false;
            }

            // The playback bar tick follows playbackControlPanel.Visible, which is also what
            // Terminate saves as uiPlaybackControlBar.
            if (playbackControlBoxPane)
            {
                playbackControlBarMenuItem.Checked = true;
            }
            else
            {
                playbackControlBarMenuItem.Checked = false;
            }

            //リストの表示ステータスチェック
            // ソート
            sortByMenuItem.Enabled = wkaDataField.ViewEvent.SortCheck();
            // プレイバックコントロールウィンドウへ切替
            switchToPlaybackControlWindowMenuItem.Enabled = wkaDataField.ViewEvent.SwitchToPlaybackControlWindowCheck();
        }
        #endregion ビューメニュー

        #endregion イベント処理


    }

}

/*
 * Handles the main window's View and Play menus by passing each click or drop-down opening to
 * wkaDataField, whose ViewEvent and PlayEvent objects carry out the action and report state. View
 * handlers read a state from ViewEvent and copy it onto menu check marks, toolbars, the status bar
 * and panes, which keeps each pair in step. The Sort By submenu is rebuilt every time it opens,
 * from the selected folder's column settings. A chosen sort item saves its column key and then
 * sorts the content list. Play menu items get their Enabled state just before the menu opens, and
 * changes to index marks refresh the matching toolbar buttons through SetIndexButtonStatus.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using DSS.GUIControlLib;
using DSS.PlayerLib;
using DSS.FolderLib;
using OptionManagement;
using DSS.GUIResourceLib;

namespace DSS.App.DictWnd
{
    // DSS.Log (a namespace of DSS.dll) would hide the GUIControlLib Log class for this namespace.
    using Log = DSS.GUIControlLib.Log;

    public partial class MainWindow : Form
    {
        /// <summary>
        /// switchToPlaybackControlWindowMenuItem_Click関数
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void switchToPlaybackControlWindowMenuItem_Click(object sender, System.EventArgs e)
        {
            // Each handler in this file starts with a Log.Output entry of type Idling that names
            // the handler, and most also write a UnitDebug.Write trace before doing their work;
            // here the work is one call to ViewEvent.
            Log.Output(Log.LogType.Idling, "DictationModule.MainWindow", "SwitchToPlayBackControlWindowMenuItem_Click",
                "SwitchToPlaybackControlWindow処理開始"); //DEBUGLOG
            UnitDebug.Write("DMMainWindow", "switchToPlaybackControlWindowMenuItem_Click", "コールされた", true);
            // Switching to the playback control window is left entirely to ViewEvent, and this
            // form changes none of its own controls here.
            wkaDataField.ViewEvent.SwitchToPlaybackControlWindow();
        }

        /// <summary>
        /// foldrNavigationMenuItem関数
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void folderNavigationMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.Idling, "DictationModule.MainWindow", "folderNavigationMenuItem_Click",
                "FolderNavigation表示切替処理開始"); //DEBUGLOG
            UnitDebug.Write("DMMainWindow", "folderNavigationMenuItem_Click", "コールされた", true);
            // The navigation pane flag is taken from the value ViewEvent.FolderNavigation reports,
            // cast to bool, so the pane follows the view event's state rather than a value toggled
            // in this handler.
            this.wkaDataField.DisplayNavigationPane =
                (bool)this.wkaDataField.ViewEvent.FolderNavigation;
        }

        /// <summary>
        /// propertyWindowMenuItem関数
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void propertyWindowMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.Idling, "DictationModule.MainWindow", "propertyWindowMenuItem_Click",
                "propertyWindow表示切替処理開始"); //DEBUGLOG
            UnitDebug.Write("DMMainWindow", "propertyWindowMenuItem_Click", "コールされた", true);
            // Uses the same pattern as the navigation pane: DisplayPropertyPane on wkaDataField is
            // set from the state that ViewEvent.PropertyWindow reports.
            this.wkaDataField.DisplayPropertyPane =
                (bool)this.wkaDataField.ViewEvent.PropertyWindow;
        }

        /// <summary>
        /// informationWindowMenuItem関数
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void informationWindowMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.Idling, "DictationModule.MainWindow", "informationWindowMenuItem_Click",
                "informationWindow表示切替処理開始"); //DEBUGLOG
            UnitDebug.Write("DMMainWindow", "informationWindowMenuItem_Click", "コールされた", true);
            // DisplayInformationPane is likewise set from the state reported by
            // ViewEvent.InformationWindow.
            this.wkaDataField.DisplayInformationPane =
                (bool)this.wkaDataField.ViewEvent.InformationWindow;
        }

        /// <summary>
        /// standardToolbarMenuItem関数
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void standardToolbarMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.Idling, "DictationModule.MainWindow", "standardToolbarMenuItem_Click",
                "StandartToolBar表示切替処理開始"); //DEBUGLOG
            UnitDebug.Write("DMMainWindow", "standardToolbarMenuItem_Click", "コールされた", true);
            // The toolbar state is read once into a local and written to both the menu check mark
            // and the toolbar's visibility, so the two cannot disagree; for example, a false from
            // ToolBarStandard both unchecks standardMenuItem and hides StandardToolbar.
            bool standardVisible = wkaDataField.ViewEvent.ToolBarStandard;
            standardMenuItem.Checked = standardVisible;
            StandardToolbar.Visible = standardVisible;
        }

        /// <summary>
        /// editToolbarMenuItem関数
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void editToolbarMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.Idling, "DictationModule.MainWindow", "editToolbarMenuItem_Click",
                "editToolbar表示切替処理開始"); //DEBUGLOG
            UnitDebug.Write("DMMainWindow", "editToolbarMenuItem_Click", "コールされた", true);
            // As with the standard toolbar, one value from ToolBarEdit drives both
            // editToolbarMenuItem.Checked and editToolbar.Visible.
            bool editVisible = wkaDataField.ViewEvent.ToolBarEdit;
            editToolbarMenuItem.Checked = editVisible;
            editToolbar.Visible = editVisible;
        }

        /// <summary>
        /// emailFTPToolbarMenuItem関数
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void emailFTPToolbarMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.Idling, "DictationModule.MainWindow", "emailFTPToolbarMenuItem_Click",
                "MailToolBar表示切替処理開始"); //DEBUGLOG
            UnitDebug.Write("DMMainWindow", "emailFTPToolbarMenuItem_Click", "コールされた", true);
            // ToolBarEMailFTP supplies one value that sets both emailFTPMenuItem's check mark and
            // MailToolbar's visibility.
            bool mailVisible = wkaDataField.ViewEvent.ToolBarEMailFTP;
            emailFTPMenuItem.Checked = mailVisible;
            MailToolbar.Visible = mailVisible;
        }

        /// <summary>
        /// toolbarCustomizeMenuItem関数
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void toolBarCustomizeMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.Idling, "DictationModule.MainWindow", "toolBarCustomizeMenuItem_Click",
                "ToolBarCustomize処理開始"); //DEBUGLOG
            UnitDebug.Write("DMMainWindow", "toolBarCustomizeMenuItem_Click", "コールされた", true);

            // カスタマイズダイアログへ渡すツールバーの情報を作成するためのデータを生成して渡す
            ReadEditToolbarInfo();
            ReadStandardToolbarInfo();
            ReadMailToolbarInfo();
            // Keep this call after the three Read...ToolbarInfo calls, which gather the edit,
            // standard and mail toolbar data that the comment above says is handed to the
            // customize dialog.
            wkaDataField.ViewEvent.ToolBarCustomize();
        }

        /// <summary>
        /// statusBarMenuItem関数
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void statusBarMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.Idling, "DictationModule.MainWindow", "statusBarMenuItem_Click",
                "StatusBar表示切替処理開始"); //DEBUGLOG
            UnitDebug.Write("DMMainWindow", "statusBarMenuItem_Click", "コールされた", true);
            // The status bar follows the same single-read pattern: the StatusBar value sets
            // statusBarMenuItem's check mark and dmStatusbar's visibility together.
            bool statusVisible = wkaDataField.ViewEvent.StatusBar;
            statusBarMenuItem.Checked = statusVisible;
            dmStatusbar.Visible = statusVisible;
        }

        /// <summary>
        /// playbackControlBarMenuItem関数
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void playbackControlBarMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.Idling, "DictationModule.MainWindow", "playbackControlBarMenuItem_Click",
                "PlaybackControl表示切替処理開始"); //DEBUGLOG
            UnitDebug.Write("DMMainWindow", "playbackControlBarMenuItem_Click", "コールされた", true);
            // Unlike the toolbar handlers, this one sets only the panel's visibility from
            // PlaybackControlBar; it touches no menu check mark.
            bool status = wkaDataField.ViewEvent.PlaybackControlBar;
            playbackControlPanel.Visible = status;
        }

        /// <summary>
        /// gridlinesMenuItem関数
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void gridlinesMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.Idling, "DictationModule.MainWindow", "gridlinesMenuItem_Click",
                "gridlines表示切替処理開始"); //DEBUGLOG
            UnitDebug.Write("DMMainWindow", "gridlinesMenuItem_Click", "コールされた", true);
            // The contents list pane and the information pane are both fetched from wkaDataField
            // so that one grid-line flag can be applied to each of them.
            ContentsListPane list = wkaDataField.ContentsListsGridlines;
            InformationPane info = wkaDataField.InformationGridlines;
            // A single Gridlines value drives the menu check mark and the GridLines property of
            // both panes, so true turns grid lines on in both lists at once and keeps them
            // matching the menu.
            bool status = wkaDataField.ViewEvent.Gridlines;
            gridlinesMenuItem.Checked = status;
            list.GridLines = status;
            info.GridLines = status;
        }

        /// <summary>
        /// columnsToDisplayMenuItem関数
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void columnstToDisplayMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.Idling, "DictationModule.MainWindow", "columnstToDisplayMenuItem_Click",
                "columnsCustomize処理開始"); //DEBUGLOG
            UnitDebug.Write("DMMainWindow", "columnstToDisplayMenuItem_Click", "コールされた", true);
            // Choosing which columns to display is handled entirely by ViewEvent.ColumnsToDisplay.
            wkaDataField.ViewEvent.ColumnsToDisplay();
        }

        /// <summary>
        /// FilterOnOffMenuItem関数
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void filterOnOffMenuItem_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// InlineEditMenuItem関数
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void inlineEditMenuItem_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Contents_Inline_Click関数
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void ContentsInline_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Contents_Filter_Click関数
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void ContentsFilter_Click(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// sortByMenuItem_DropDownOpening関数
        /// DropDown(ドロップダウン)が開けられる前に処理する(ただしdesignerで設定が必要)
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void sortByMenuItem_DropDownOpening(object sender, System.EventArgs e)
        {
            // Rebuilds the Sort By submenu each time it is about to open, so it lists the sortable
            // columns of whichever folder is selected at that moment.
            Log.Output(Log.LogType.Idling, "DictationModule.MainWindow", "sortByMenuItem_DropDownOpening",
                "ソートする再配置する");//Debug用  

            //一旦クリア処理をする
            sortByMenuItem.DropDownItems.Clear();
            // Both the visible drop-down items and the backing CustomToolList are emptied first,
            // so items from an earlier opening never pile up and their Click subscriptions go with
            // them; because this runs before any early return, a missing folder or missing
            // settings leaves the submenu empty rather than stale.
            CustomToolList.Clear();

            // 選択しているフォルダのフォルダの種類を取得し、リストを転記します。音声ファイル数も取得して転記します。
            FolderReference folder = this.wkaDataField.ViewEvent.dictationTreeView.SelectedFolder;

            // 再生トレーニングモードなら デバイス再生フォルダから情報を取る
            if (CommonMethods.IsTrainingMode)
            {
                // In training mode the folder comes from the device tree instead of the dictation
                // tree. sortByDropDownItem_Click makes the same choice, so the menu is built from,
                // and the sort acts on, the same selection.
                folder = this.wkaDataField.ViewEvent.deviceTreeView.SelectedFolder;
            }

            // With no selected folder there is nothing to list, and the submenu stays empty after
            // the clear above.
            if (folder == null)
            {
                Log.Output(Log.LogType.Idling, "DictationModule.MainWindow", "sortByMenuItem_DropDownOpening",
                    "選択しているフォルダがない。リターン");//Debug用
                return;
            }

            // folderSetting holds the list view items for this folder type; GetMatchListItem looks
            // each column up in it by its column key further down.
            Hashtable folderSetting = UtilDataManager.GetInstance().GetListViewItems(folder.FolderType);

            // If this folder type has no settings, the handler logs an error and leaves the
            // submenu empty.
            if (folderSetting == null)
            {
                Log.Output(Log.LogType.Error, "DictationModule.MainWindow", "sortByMenuItem_DropDownOpening",
                    "フォルダに対して一致するリストがない。リターン");//Debug用
                return;
            }

            // データフィールドの特定の階層（列）
            DSSDataGridView.VisibleType[] DispTable = DSSDataGridView.GetVisibleTable(folder.FolderType);

            // Walks every column index from 0 up to ColumnKeyLength. The same loop value indexes
            // DispTable, selects the resource ID and column key, and is cast to ColumnType, so all
            // of these must follow one column order.
            for (int loopValue = 0; loopValue < DSSDataGridView.ColumnKeyLength; loopValue++)
            {

                // リストのデータが「Invisible」であるカラムは、追加しない
                if (DispTable[loopValue] == DSSDataGridView.VisibleType.Invisible)
                {
                    // Columns marked Invisible for this folder type are never offered for sorting.
                    continue;
                }

                // The item's label is the resource string for this column index, and the column
                // key identifies the column both in the folder's settings and as the saved sort
                // target.
                int res_id = DSSDataGridView.GetResourceID(loopValue);
                string lcdString = Glossary.GetString(res_id);
                string columnKey = DSSDataGridView.GetColumnKey(loopValue);

                // 列情報を取得
                UsrWcMainWindowListItem item = DSSDataGridView.GetMatchListItem(folderSetting, columnKey);

                // A column with no settings entry, or with uiEnabled equal to 0, is skipped. For
                // example, with five columns where index 1 is Invisible and index 4 has uiEnabled
                // 0, items are built only for indexes 0, 2 and 3.
                if (item == null || item.uiEnabled == 0)
                {
                    continue;
                }

                // Each item carries what the click handler needs: ColumnType for the sort and
                // ColumnKey to save as the sort target. Every item is new and the old ones were
                // cleared, so Click handlers do not stack up across openings.
                CustomToolStlipMenuItem menuItem = new CustomToolStlipMenuItem();
                menuItem.Text = lcdString;
                menuItem.ColumnType = (DSSDataGridView.ColumnType)loopValue;
                menuItem.Click += new System.EventHandler(this.sortByDropDownItem_Click);
                // Order stores the column's uiOrder setting as an int.
                menuItem.Order = (int)item.uiOrder;
                menuItem.ColumnKey = columnKey;

                // リスト要素に項目追加
                CustomToolList.Add(menuItem);
            }

            // ソート処理
            ColumnOrderSort sortObj = new ColumnOrderSort();
            // The collected items are sorted with the ColumnOrderSort comparer before they are
            // added, so the menu follows that comparer's order rather than column index order.
            CustomToolList.Sort(sortObj);

            // The list view settings for this folder type hold strSortInfoTarget, the column key
            // that sortByDropDownItem_Click saves.
            UsrWcMainWindowListView wsListView = UtilDataManager.GetInstance().GetUsrMainWindowListViews(folder.FolderType);
            for (int i = 0; i < CustomToolList.Count; i++)
            {
                // Because DropDownItems was cleared above, the item just added sits at index i, so
                // reading DropDownItems[i] returns CustomToolList[i].
                sortByMenuItem.DropDownItems.Add(CustomToolList[i]);
                CustomToolStlipMenuItem item = sortByMenuItem.DropDownItems[i] as CustomToolStlipMenuItem;

                if (item != null)
                {
                    // The item whose ColumnKey equals the saved sort target gets a check mark that
                    // shows the current sort column; if no key matches, no item is checked.
                    if (item.ColumnKey == wsListView.strSortInfoTarget)
                    {
                        item.Checked = true;
                    }
                }
            }
        }

        /// <summary>
        /// sortByDropDownItem_Click
        /// 降順・昇順に関わらず、項目(ボタンコンポーネント)がクリックされたら発火。
        /// UI表示の情報も更新するように改修
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void sortByDropDownItem_Click(object sender, System.EventArgs e)
        {
            // This handler is attached only to the items built in sortByMenuItem_DropDownOpening,
            // so sender is expected to be a CustomToolStlipMenuItem, and both casts below rely on
            // that.
            Log.Output(Log.LogType.Idling, "DictationModule.MainWindow", "sortByDropDownItem_Click",
                "ソート処理実行");//Debug用

            // The folder is resolved exactly as in sortByMenuItem_DropDownOpening, including the
            // switch to the device tree in training mode, so the sort target is saved for the same
            // folder type the menu was built from.
            FolderReference folder = this.wkaDataField.ViewEvent.dictationTreeView.SelectedFolder;

            // 再生トレーニングモードなら デバイス再生フォルダから情報を取る
            if (CommonMethods.IsTrainingMode)
            {
                folder = this.wkaDataField.ViewEvent.deviceTreeView.SelectedFolder;
            }

            // Without a selected folder, neither the saved sort target nor the content list is
            // changed.
            if (folder == null)
            {
                Log.Output(Log.LogType.Idling, "DictationModule.MainWindow", "sortByDropDownItem_Click",
                    "選択しているフォルダがない。リターン");//Debug用
                return;
            }

            // シートの情報を取る
            UsrWcMainWindowListView wsListView = UtilDataManager.GetInstance().GetUsrMainWindowListViews(folder.FolderType);
            // The clicked column's key is stored before the sort, so the next time the Sort By
            // menu opens this item is checked; the content list is then sorted by the item's
            // ColumnType.
            wsListView.strSortInfoTarget = ((CustomToolStlipMenuItem)sender).ColumnKey;

            // ソート処理を実行
            this.wkaDataField.ViewEvent.ContentList.Sort(((CustomToolStlipMenuItem)sender).ColumnType);
        }

        /// <summary>
        /// refreshMenuItem関数
        /// 画面をリフレッシュ
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void refreshMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.Idling, "DictationModule.MainWindow", "refreshMenuItem",
                "リフレッシュ処理実行");//Debug用
            UnitDebug.Write("DMMainWindow", "refreshMenuItem_Click", "コールされた", true);
            // Refreshing the view is delegated to ViewEvent.
            this.wkaDataField.ViewEvent.Refresh();
        }

        #region 再生メニュー関係

        /// <summary>
        /// 再生メニュー有効無効関数
        /// PlayMenuItemが開かれる前に処理する(ただしdesignerで設定が必要)
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void playMenuItem_DropDownOpened(object sender, System.EventArgs e)
        {
            // Most Play menu items get their Enabled state from a matching PlayEvent check each
            // time the menu opens, so what is available follows the current playback state rather
            // than a value saved earlier.
            Log.Output(Log.LogType.Idling, "DictationModule.MainWindow", "playMenuItem_DropDownOpened",
                "PlayMenu有効無効チェック");//Debug用  
            
            // For example, if PlayStopCheck returns false, the play/stop item is greyed out for
            // this opening of the menu and cannot be chosen from it until a later opening finds
            // the check true.
            this.playStopMenuItem.Enabled =
                this.wkaDataField.PlayEvent.PlayStopCheck();

            this.fastForwardMenuItem.Enabled =
                this.wkaDataField.PlayEvent.FastForwardCheck();
            
            this.rewindMenuItem.Enabled =
                this.wkaDataField.PlayEvent.RewindCheck();
            
            this.nextIndexMarkMenuItem.Enabled =
                this.wkaDataField.PlayEvent.NextIndexMarkCheck();
            
            this.previousIndexMarkMenuItem.Enabled =
                this.wkaDataField.PlayEvent.PreviousIndexMarkCheck();

            this.volumedownMenuItem.Enabled = 
                this.wkaDataField.PlayEvent.VolumeDownCheck(); 
                
            this.volumeupMenuItem.Enabled = 
                this.wkaDataField.PlayEvent.VolumeUpCheck(); 
         
            this.speedupMenuItem.Enabled = 
                this.wkaDataField.PlayEvent.SpeedUpCheck(); 
          
            this.speeddownMenuItem.Enabled = 
                this.wkaDataField.PlayEvent.SpeedDownCheck(); 
           
            this.toneupMenuItem.Enabled =
                this.wkaDataField.PlayEvent.ToneUpCheck();

            this.tonedownMenuItem.Enabled = 
                this.wkaDataField.PlayEvent.ToneDownCheck(); 
                
            // noiseOffMenuItem is enabled by NoiseUpCheck and noiseOneMenuItem by NoiseDownCheck;
            // this handler does not change the Enabled state of noiseTwoMenuItem or
            // noiseThreeMenuItem.
            this.noiseOffMenuItem.Enabled = 
                this.wkaDataField.PlayEvent.NoiseUpCheck(); 
                
            this.noiseOneMenuItem.Enabled = 
                this.wkaDataField.PlayEvent.NoiseDownCheck();
            
            // The three index-mark items here are set from PlayEvent checks. The toolbar buttons
            // for insert and delete are set instead in SetIndexButtonStatus, from
            // PlayButtonEventOperation checks.
            this.insertIndexMarkMenuItem.Enabled =
                this.wkaDataField.PlayEvent.InsertIndexMarkCheck();

            this.deleteIndexMarkMenuItem.Enabled =
                this.wkaDataField.PlayEvent.DeleteIndexMarkCheck();

            this.viewAllIndexMarkMenuItem.Enabled =
                this.wkaDataField.PlayEvent.ViewAllIndexMarkCheck();

            this.nextVerbalCommentMenuItem.Enabled =
                this.wkaDataField.PlayEvent.NextVerbalCommentCheck();

            this.previousVerbalCommentMenuItem.Enabled =
                this.wkaDataField.PlayEvent.PreviousVerbalCommentCheck();

            this.dictationInstructionCommentModeMenuItem.Enabled =
                this.wkaDataField.PlayEvent.DictationInstructionCheck();

            this.introScanMenuItem.Enabled =
                this.wkaDataField.PlayEvent.IntroScanCheck();

            // All four noise check marks are cleared first, so exactly one is set by the branches
            // below to reflect the NoiseValue held by the button interface.
            noiseOffMenuItem.Checked = false;
            noiseOneMenuItem.Checked = false;
            noiseTwoMenuItem.Checked = false;
            noiseThreeMenuItem.Checked = false;
            // NoiseValue is compared with the NCParam levels in turn; any value other than Level1,
            // Level2 or Level3 falls through to the else branch and checks the Off item.
            if (this.wkaDataField.PlayEvent.PlayButtonEventOperation.ButtonInterface.NoiseValue
                == (int)NCParam.Level1)
            {
                noiseOneMenuItem.Checked = true;
            }
            else if (this.wkaDataField.PlayEvent.PlayButtonEventOperation.ButtonInterface.NoiseValue
                     == (int)NCParam.Level2)
            {
                noiseTwoMenuItem.Checked = true;
            }
            else if (this.wkaDataField.PlayEvent.PlayButtonEventOperation.ButtonInterface.NoiseValue
                     == (int)NCParam.Level3)
            {
                noiseThreeMenuItem.Checked = true;
            }
            else
            {
                noiseOffMenuItem.Checked = true;
            }
        }

        /// <summary>
        /// playStopMenuItem関数
        /// PlayStopボタンにて実行される処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void playStopMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.Idling, "DictationModule.MainWindow", "playStopMenuItem_Click",
                "PlayStop処理開始"); //DEBUGLOG
            UnitDebug.Write("DMMainWindow", "playStopMenuItem_Click", "コールされた", true);
            // Play/stop is passed to PlayEvent.PlayStop in a single call, and this handler changes
            // no controls of its own.
            this.wkaDataField.PlayEvent.PlayStop();
        }

        /// <summary>
        /// fastForwardMenuItem関数
        /// FastForwardボタンにて実行される処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void fastForwardMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.Idling, "DictationModule.MainWindow", "fastForwardMenuItem_Click",
                "早送り処理開始"); //DEBUGLOG
            UnitDebug.Write("DMMainWindow", "fastForwardMenuItem_Click", "コールされた", true);
            // Fast forward, rewind and the index-mark navigation handlers below each make one
            // PlayEvent call and update no UI afterwards.
            this.wkaDataField.PlayEvent.FastForward();
        }

        /// <summary>
        /// rewindMenuItem関数
        /// Rewindボタンにて実行される処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void rewindMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.Idling, "DictationModule.MainWindow", "rewindMenuItem_Click",
                "巻き戻し処理開始"); //DEBUGLOG
            UnitDebug.Write("DMMainWindow", "rewindMenuItem_Click", "コールされた", true);
            // Rewind is one delegation to PlayEvent, like fast forward.
            this.wkaDataField.PlayEvent.Rewind();
        }

        /// <summary>
        /// nextIndexMarkMenuItem関数
        /// NextIndexMarkボタンにて実行される処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void nextIndexMarkMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.Idling, "DictationModule.MainWindow", "nextIndexMarkMenuItem_Click",
                "NextIndexMark処理開始"); //DEBUGLOG
            UnitDebug.Write("DMMainWindow", "nextIndexMarkMenuItem_Click", "コールされた", true);
            this.wkaDataField.PlayEvent.NextIndexMark();
        }

        /// <summary>
        /// previousIndexMarkMenuItem関数
        /// PreviousIndexMarkボタンにて実行される処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void previousIndexMarkMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.Idling, "DictationModule.MainWindow", "previousIndexMarkMenuItem_Click",
                "PreviousIndexMark処理開始"); //DEBUGLOG
            UnitDebug.Write("DMMainWindow", "previousIndexMarkMenuItem_Click", "コールされた", true);
            this.wkaDataField.PlayEvent.PreviousIndexMark();
        }
        /// <summary>
        /// インデックスボタンの有効/無効設定
        /// </summary>
        private void SetIndexButtonStatus()
        {
            // insert
            bool flag = this.wkaDataField.PlayEvent.PlayButtonEventOperation.IsExecuteAddIndexMark();
            // IsExecuteAddIndexMark on the button operation decides whether the insert button can
            // be used; the result is logged either way and then written to
            // InsertIndexButton.Enabled.
            if (flag)
            {
                Log.Output(Log.LogType.Idling, "PlaybackControlWindow", "SetIndexButtonStatus",
                     "インデックスマークの追加が可能です。"); //DEBUGLOG
                this.InsertIndexButton.Enabled = true;
            }
            else
            {
                Log.Output(Log.LogType.Idling, "PlaybackControlWindow", "SetIndexButtonStatus",
                     "インデックスマークの追加が不可能です。"); //DEBUGLOG
                this.InsertIndexButton.Enabled = false;
            }
            // delete
            flag = this.wkaDataField.PlayEvent.PlayButtonEventOperation.IsExecuteRemoveIndexMark();
            // The delete button follows IsExecuteRemoveIndexMark in the same way, so after an
            // insert or a delete both buttons reflect the current marks.
            if (flag)
            {
                Log.Output(Log.LogType.Idling, "PlaybackControlWindow", "SetIndexButtonStatus",
                    "インデックスマークの削除が可能です。"); //DEBUGLOG
                this.DeleteIndexButton.Enabled = true;
            }
            else
            {
                Log.Output(Log.LogType.Idling, "PlaybackControlWindow", "SetIndexButtonStatus",
                    "インデックスマークの削除が不可能です。"); //DEBUGLOG
                this.DeleteIndexButton.Enabled = false;
            }

            // view
            flag = wkaDataField.PlayEvent.ViewAllIndexMarkCheck();
            // The view-all button uses PlayEvent.ViewAllIndexMarkCheck, the same check that
            // enables viewAllIndexMarkMenuItem in the Play menu, and Enabled is assigned only when
            // the value would change.
            if (this.ViewAllIndexButton.Enabled != flag)
            {
                this.ViewAllIndexButton.Enabled = flag;
            }
        }

        /// <summary>
        /// insetIndexMarkMenuItem関数
        /// InsertIndexMarkボタンにて実行される処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void insertIndexMarkMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.Idling, "DictationModule.MainWindow", "insertIndexMarkMenuItem_Click",
                "InsertIndexMark処理開始"); //DEBUGLOG
            UnitDebug.Write("DMMainWindow", "insertIndexMarkMenuItem_Click", "コールされた", true);
            this.wkaDataField.PlayEvent.InsertIndexMark();
            // Called after the insert so that the insert, delete and view-all buttons match the
            // marks now present; the Play menu items instead get their state the next time the
            // menu opens.
            this.SetIndexButtonStatus();
        }

        /// <summary>
        /// deleteIndexMarkMenuItem関数
        /// DeleteIndexMarkボタンにて実行される処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void deleteIndexMarkMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.Idling, "DictationModule.MainWindow", "deleteIndexMarkMenuItem_Click",
                "deleteIndexMark処理開始"); //DEBUGLOG
            UnitDebug.Write("DMMainWindow", "deleteIndexMarkMenuItem_Click", "コールされた", true);
            this.wkaDataField.PlayEvent.DeleteIndexMark();
            // Runs the same button refresh after a deletion, so the button states follow the
            // changed set of marks.
            this.SetIndexButtonStatus();
        }


        /// <summary>
        /// nextVerbalCommentMenuItem_Click関数    
        /// nextVerbalCommentボタンにて実行される処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void nextVerbalCommentMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.Idling, "DictationModule.MainWindow", "nextVerbalCommentMenuItem",
                "nextVerbalComment処理開始"); //DEBUGLOG
            UnitDebug.Write("DMMainWindow", "nextVerbalCommentMenuItem_Click", "コールされた", true);
            // Moving between verbal comments is delegated to PlayEvent, and no button state is
            // refreshed afterwards.
            this.wkaDataField.PlayEvent.NextVerbalComment();
        }

        /// <summary>
        /// previousVerbalCommentMenuItem_Click関数
        /// previousVerbalCommentボタンにて実行される処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void previousVerbalCommentMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.Idling, "DictationModule.MainWindow", "previousVerbalCommentMenuItem",
                "previousVerbalComment処理開始"); //DEBUGLOG
            UnitDebug.Write("DMMainWindow", "previousVerbalCommentMenuItem_Click", "コールされた", true);
            this.wkaDataField.PlayEvent.PreviousVerbalComment();
        }

        /// <summary>
        /// introScanMenuItem_Click関数
        /// IntroScanボタンにて実行される処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void introScanMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.Idling, "DictationModule.MainWindow", "introScanMenuItem",
                "introScan処理開始"); //DEBUGLOG
            UnitDebug.Write("DMMainWindow", "introScanMenuItem_Click", "コールされた", true);
            // The intro scan is delegated to PlayEvent.IntroScan in one call.
            this.wkaDataField.PlayEvent.IntroScan();
        }

        /// <summary>
        /// viewAllIndexMarkMenuItem_Click関数
        /// ViewAllIndexMarkボタンにて実行される処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void viewAllIndexMarkMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.Idling, "DictationModule.MainWindow", "viewAllIndexMarkMenuItem_Click",
                "viewAllIndexmark処理開始"); //DEBUGLOG
            UnitDebug.Write("DMMainWindow", "viewAllIndexMarkMenuItem_Click", "コールされた", true);
            this.wkaDataField.PlayEvent.ViewAllIndexMark();
            // Viewing all marks is the only navigation-style action here that also refreshes the
            // index buttons through SetIndexButtonStatus.
            this.SetIndexButtonStatus();
        }

        /// <summary>
        /// dictationInstructionCommentModeMenuItem_Click関数
        /// DictationInstructionCommentModeボタンにて実行される処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void dictationInstructionCommentModeMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.Idling, "DictationModule.MainWindow", "nextVerbalCommentMenuItem",
                "nextVerbalComment処理開始"); //DEBUGLOG
            UnitDebug.Write("DMMainWindow", "dictationInstructionCommentModeMenuItem_Click", "コールされた", true);
            // Switching the dictation/instruction comment mode is delegated to PlayEvent.
            this.wkaDataField.PlayEvent.DictationInstructionCommentMode();
        }

        /// <summary>
        /// volumeupMenuItem_Click関数
        /// VolumeUpボタンにて実行される処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void volumeupMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.Idling, "DictationModule.MainWindow", "volumeupMenuItem_Click",
                "volumeup処理開始"); //DEBUGLOG
            UnitDebug.Write("DMMainWindow", "volumeupMenuItem_Click", "コールされた", true);
            // The volume, speed and tone handlers below each make a single PlayEvent call; their
            // menu items' Enabled states are recomputed only when the Play menu next opens.
            this.wkaDataField.PlayEvent.VolumeUp();
        }

        /// <summary>
        /// volumedownMenuItem_Click関数
        /// VolumeDownボタンにて実行される処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void volumedownMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.Idling, "DictationModule.MainWindow", "volumeDownMenuItem",
                "volumeDown処理開始"); //DEBUGLOG
            UnitDebug.Write("DMMainWindow", "volumedownMenuItem_Click", "コールされた", true);
            this.wkaDataField.PlayEvent.VolumeDown();
        }

        /// <summary>
        /// speedupMenuItem_Click関数
        /// SpeedUpボタンにて実行される処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void speedupMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.Idling, "DictationModule.MainWindow", "speedupMenuItem_Click",
                "Speedup処理開始"); //DEBUGLOG
            UnitDebug.Write("DMMainWindow", "speedupMenuItem_Click", "コールされた", true);
            this.wkaDataField.PlayEvent.SpeedUp();
        }

        /// <summary>
        /// speeddownMenuItem_Click関数
        /// SpeedDownボタンにて実行される処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void speeddownMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.Idling, "DictationModule.MainWindow", "speedDownMenuItem_click",
                "speedDown処理開始"); //DEBUGLOG
            UnitDebug.Write("DMMainWindow", "speeddownMenuItem_Click", "コールされた", true);
            this.wkaDataField.PlayEvent.SpeedDown();
        }

        /// <summary>
        /// toneupMenuItem_Click関数
        /// ToneUpボタンにて実行される処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void toneupMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.Idling, "DictationModule.MainWindow", "toneupMenuItem_Click",
                "ToneUp処理開始"); //DEBUGLOG
            UnitDebug.Write("DMMainWindow", "toneupMenuItem_Click", "コールされた", true);
            this.wkaDataField.PlayEvent.ToneUp();
        }

        /// <summary>
        /// tonedownMenuItem_Click関数
        /// ToneDownボタンにて実行される処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void tonedownMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.Idling, "DictationModule.MainWindow", "ToneDownMenuItem_Click",
                "ToneDown処理開始"); //DEBUGLOG
            UnitDebug.Write("DMMainWindow", "tonedownMenuItem_Click", "コールされた", true);
            this.wkaDataField.PlayEvent.ToneDown();
        }

        /// <summary>
        /// noiseOffMenuItem_Click関数
        /// NoiseOffボタンにて実行される処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void noiseOffMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.Idling, "DictationModule.MainWindow", "noiseOffMenuItem_click",
                "noiseOff処理開始"); //DEBUGLOG
            UnitDebug.Write("DMMainWindow", "noiseupMenuItem_Click", "コールされた", true);
            // Sets the level through PlayButtonEventOperation.NoiseCancellation, then sets the
            // four check marks directly instead of rereading NoiseValue; the next opening of the
            // Play menu rebuilds them from NoiseValue anyway.
            this.wkaDataField.PlayEvent.PlayButtonEventOperation.NoiseCancellation(NCParam.Off);
            noiseOffMenuItem.Checked = true;
            noiseOneMenuItem.Checked = false;
            noiseTwoMenuItem.Checked = false;
            noiseThreeMenuItem.Checked = false;
        }
        /// <summary>
        /// noiseOneMenuItem_Click関数
        /// NoiseDownボタンにて実行される処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void noiseOneMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.Idling, "DictationModule.MainWindow", "noiseOneMenuItem_Click",
                "noiseを１にする処理開始"); //DEBUGLOG
            UnitDebug.Write("DMMainWindow", "noisedownMenuItem_Click", "コールされた", true);
            // Level 1 works like the Off handler: it applies NCParam.Level1 and then checks only
            // noiseOneMenuItem.
            this.wkaDataField.PlayEvent.PlayButtonEventOperation.NoiseCancellation(NCParam.Level1);
            noiseOffMenuItem.Checked = false;
            noiseOneMenuItem.Checked = true;
            noiseTwoMenuItem.Checked = false;
            noiseThreeMenuItem.Checked = false;
        }

        /// <summary>
        /// noiseTwoMenuItem_Click関数
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void noiseTwoMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.Idling, "DictationModule.MainWindow", "noiseTwoMenuItem_Click",
                "noiseを2にする処理開始"); //DEBUGLOG
            // Level 2 follows the same pattern, leaving noiseTwoMenuItem as the only checked noise
            // item.
            this.wkaDataField.PlayEvent.PlayButtonEventOperation.NoiseCancellation(NCParam.Level2);
            noiseOffMenuItem.Checked = false;
            noiseOneMenuItem.Checked = false;
            noiseTwoMenuItem.Checked = true;
            noiseThreeMenuItem.Checked = false;
        }

        /// <summary>
        /// noiseThreeMenuItem_Click関数
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void noiseThreeMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.Idling, "DictationModule.MainWindow", "noiseThreeMenuItem",
                "noiseを3にする処理開始"); //DEBUGLOG
            // Level 3 follows the same pattern, leaving noiseThreeMenuItem as the only checked
            // noise item.
            this.wkaDataField.PlayEvent.PlayButtonEventOperation.NoiseCancellation(NCParam.Level3);
            noiseOffMenuItem.Checked = false;
            noiseOneMenuItem.Checked = false;
            noiseTwoMenuItem.Checked = false;
            noiseThreeMenuItem.Checked = true;
        }             

        /// <summary>
        /// JumpToEnd_Click関数
        /// 音声ファイルの最後へジャンプ
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void JumpToEnd_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.Idling, "DictationModule.MainWindow", "JumpToEnd_Click",
                "音声ファイルの最後へジャンプ処理開始"); //DEBUGLOG

            // Jumps go straight to PlayButtonEventOperation rather than through the PlayEvent
            // methods the menu handlers above use.
            this.wkaDataField.PlayEvent.PlayButtonEventOperation.JumpToEnd();
        }

        /// <summary>
        /// JumpToTop_Click関数
        /// 音声ファイルの最初へジャンプ
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void JumpToTop_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.Idling, "DictationModule.MainWindow", "JumpToTop_Click",
                "音声ファイルの最初へジャンプ処理開始"); //DEBUGLOG

            // The jump to the start also goes straight to PlayButtonEventOperation.
            this.wkaDataField.PlayEvent.PlayButtonEventOperation.JumpToTop();
        }

        /// <summary>
        /// NoiseCancellationLevel_Click関数
        /// ノイズレベルをトグル
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void NoiseCancellationLevel_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.Idling, "DictationModule.MainWindow", "NoiseCansellationLevel_Click",
                "ノイズレベルをトグルする処理開始"); //DEBUGLOG
            // The hotkey toggle changes the noise level without touching the noise check marks
            // here; playMenuItem_DropDownOpened sets them from NoiseValue the next time the Play
            // menu opens.
            this.wkaDataField.PlayEvent.PlayButtonEventOperation.HotkeyNoiseCancellation();
        }

        /// <summary>
        /// Stop_Click関数
        /// 音声ファイルの再生を止める
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void Stop_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.Idling, "DictationModule.MainWindow", "Stop_Click",
                "Stop処理開始"); //DEBUGLOG
            // Stop goes to PlayButtonEventOperation.Stop, a separate path from the
            // PlayEvent.PlayStop call used by playStopMenuItem_Click.
            this.wkaDataField.PlayEvent.PlayButtonEventOperation.Stop();
        }
        #endregion
    }
}

/*
 * Handles the Edit, View and Play menus of the main window, mostly by logging each click and
 * handing it to the edit, view, play or file event objects held by wkaDataField. Drop-down
 * handlers run before a menu is shown and refresh each item's Enabled or Checked state from those
 * objects, so the menu reflects the current panes, toolbars and player settings. The Sort By
 * submenu is rebuilt from the per-folder-type column settings each time it opens, and its click
 * handler writes the chosen column back to those settings before sorting. Filter and inline-edit
 * toggles update shared option values and then call ToolItem_Enable to refresh the tool items.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using DSS.FolderLib;
using DSS.FileOperationLib;
using DSS.GUIControlLib;
using DSS.GUIResourceLib;
using DSS.CommonGUILib;

namespace DSS.App.TranscriptionModule
{
	using Log = DSS.GUIControlLib.Log;
	public partial class MainWindow : System.Windows.Forms.Form
	{

		/// <summary>
		/// copyメニュー押下時の処理。
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		private void copyMenuItem_Click(object sender, System.EventArgs e)
		{
			// Each handler writes a debug entry through Log.Output, which is the GUIControlLib Log
			// chosen by the alias at the top of the namespace, plus a UnitDebug trace, before
			// doing its work.
			Log.Output(Log.LogType.FOR_DEBUG1, "Transcription.MainWindow",
				"copyMenuItem_Click", "copy処理開始");
			UnitDebug.Write("TMMainWindow",
				"copyMenuItem_Click", "コールされた");
			// Copy, paste, delete and the folder copy and move handlers below add no logic of
			// their own; what is copied, pasted or changed is decided by EditEvent.
			this.wkaDataField.EditEvent.Copy();
		}

		/// <summary>
		/// pasteメニュー押下時の処理。
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		private void pasteMenuItem_Click(object sender, System.EventArgs e)
		{
			Log.Output(Log.LogType.FOR_DEBUG1, "Transcription.MainWindow",
				"pasteMenuItem_Click", "paste処理開始");
			UnitDebug.Write("TMMainWindow",
				"pasteMenuItem_Click", "コールされた");
			this.wkaDataField.EditEvent.Paste();
		}

		/// <summary>
		/// deleteメニュー押下時の処理。
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		private void deleteMenuItem_Click(object sender, System.EventArgs e)
		{
			// Forwards to the parameterless overload, so the same delete path can be called where
			// there is no sender or event argument.
			deleteMenuItem_Click();
		}

		/// <summary>
		/// editToolBarのdeleteメニュー押下時の処理。
		/// </summary>
		private void deleteMenuItem_Click()
		{
			Log.Output(Log.LogType.FOR_DEBUG1, "Transcription.MainWindow",
				"deleteMenuItem_Click", "delete処理開始");
			UnitDebug.Write("TMMainWindow",
				"deleteMenuItem_Click", "コールされた");
			this.wkaDataField.EditEvent.Delete();
		}

		/// <summary>
		/// ContentListsの全選択処理。
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		private void selectAllMenuItem_Click(object sender, System.EventArgs e)
		{
			Log.Output(Log.LogType.FOR_DEBUG1, "Transcription.MainWindow",
				"SelectAllMenuItem_Click", "SelectAll処理開始");
			UnitDebug.Write("TMMainWindow",
				"selectAllMenuItem_Click", "コールされた");
			// EditEvent.SelectAll runs first; the row loops below then also mark every row
			// selected in whichever grid holds the keyboard focus.
			this.wkaDataField.EditEvent.SelectAll();
			ContentsListPane contentsListPane =
				this.wkaDataField.ContentsListsGridlines;
			InformationPane informationPane = this.wkaDataField.InformationGridlines;
			DSSDataGridView contenstListView = contentsListPane.CurrentView;
			DSSDataGridView infomationView = informationPane.InformationList;
			int maxRows = 0;
			//ContenstListViewにフォーカスがあるとき
			if (contenstListView.Focused == true)
			{
				// The contents list is tested before the information list, so when it has focus
				// only its rows are selected. For example, with 5 rows, indices 0 to 4 are set.
				// When neither grid is focused, no rows are touched here and only
				// EditEvent.SelectAll has acted.
				maxRows = contenstListView.RowCount;
				//selectをtrueにしていく
				for (int i = 0; i < maxRows; i++)
				{
					contenstListView.Rows[i].Selected = true;
				}
				//InformationListViewにフォーカスがあるとき
			}
			else if (infomationView.Focused == true)
			{
				// Reached only when the contents list lacks focus; RowCount bounds the loop, so an
				// empty grid selects nothing.
				maxRows = infomationView.RowCount;
				//selectをtrueにしていく
				for (int i = 0; i < maxRows; i++)
				{
					infomationView.Rows[i].Selected = true;
				}
			}
		}

		/// <summary>
		/// コピー(フォルダ)処理
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		private void copyToFolderMenuItem_Click(object sender, System.EventArgs e)
		{
			Log.Output(Log.LogType.FOR_DEBUG1, "Transcription.MainWindow",
				"copyToFolderMenuItem_Click", "CopyToFolder処理開始");
			UnitDebug.Write("TMMainWindow",
				"copyToFolderMenuItem_Click", "コールされた");
			this.wkaDataField.EditEvent.CopyToFolder();
		}

		/// <summary>
		/// 移動(フォルダ)処理
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		private void moveToFolderMenuItem_Click(object sender, System.EventArgs e)
		{
			Log.Output(Log.LogType.FOR_DEBUG1, "Transcription.MainWindow",
				"moveToFolderMenuItem_Click", "moveToFolder処理開始");
			UnitDebug.Write("TMMainWindow",
				"moveToFolderMenuItem_Click", "コールされた");
			this.wkaDataField.EditEvent.MoveToFolder();
		}

		/// <summary>
		/// viewメニューがクリックされました。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ViewMenuItem_DropDown(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Refreshes the View menu items just before the menu drops down, setting pane and bar
		/// check marks and whether the playback-window switch and inline edit can be used.
		/// </summary>
		private void WindowStatusCatch_DropDown(object sender, System.EventArgs e)
		{
			UnitDebug.Write("TMMainWindow",
				"WindowStatusCatch_DropDown", "コールされた");
			Boolean navi = this.wkaDataField.DisplayNavigationPane;
			Boolean info = this.wkaDataField.DisplayInformationPane;
			Boolean prop = this.wkaDataField.DisplayPropertyPane;
			Boolean gridl = this.wkaDataField.ContentsListsGridlines.GridLines;
			Boolean playb = this.playbackControlPanel.Visible;
			// Each pane menu item's Checked is set to the opposite of its Display flag. For
			// example, DisplayNavigationPane true leaves folderNavigationMenuItem unchecked, and
			// false checks it.
			if (navi == true)
			{
				this.folderNavigationMenuItem.Checked = false;
			}
			else
			{
				this.folderNavigationMenuItem.Checked = true;
			}
			if (info == true)
			{
				this.informationWindowMenuItem.Checked = false;
			}
			else
			{
				this.informationWindowMenuItem.Checked = true;
			}
			if (prop == true)
			{
				this.propertyWindowMenuItem.Checked = false;
			}
			else
			{
				this.propertyWindowMenuItem.Checked = true;
			}
			// Unlike the three pane items, the playback bar item copies
			// playbackControlPanel.Visible as it is.
			if (playb == true)
			{
				this.playbackControlBarMenuItem.Checked = true;
			}
			else
			{
				this.playbackControlBarMenuItem.Checked = false;
			}
			// One check result drives both the toolbar button and the menu item, so this method
			// enables or disables the two ways into the playback window together.
			bool switchToPBC = this.wkaDataField.ViewEvent.
				SwitchToPlaybackControlWindowCheck();
			switchToPlaybackControlWindowButton.Enabled = switchToPBC;
			this.switchToPlaybackControlWindowMenuItem.Enabled = switchToPBC;
			//インライン編集
			this.inlineEditMenuItem.Enabled =
				this.wkaDataField.ViewEvent.InlineEditCheck();
			Log.Output(Log.LogType.FOR_DEBUG1, "Transcription.MainWindow",
				"WindowStatusCatch_DropDown", "ViewMenu有効無効チェック");
		}

		/// <summary>
		/// ﾌﾟﾚｲﾊﾞｯｸｺﾝﾄﾛｰﾙﾊﾟﾈﾙに切り替えます。
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		private void switchToPlaybackControlWindowMenuItem_Click(object sender,
			System.EventArgs e)
		{
			Log.Output(Log.LogType.FOR_DEBUG1,"DictationModule.MainWindow",
				"SwitchToPlayBackControlWindowMenuItem_Click",
				"SwitchToPlaybackControlWindow処理開始");
			UnitDebug.Write("DMMainWindow",
				"switchToPlaybackControlWindowMenuItem_Click", "コールされた");
			// The switch itself is done by ViewEvent; whether this menu item can be used was set
			// from SwitchToPlaybackControlWindowCheck in WindowStatusCatch_DropDown.
			this.wkaDataField.ViewEvent.SwitchToPlaybackControlWindow();
		}

		/// <summary>
		/// FolderNavigation処理概要
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		private void folderNavigationMenuItem_Click(object sender, System.EventArgs e)
		{
			Log.Output(Log.LogType.FOR_DEBUG1, "Transcription.MainWindow",
				"folderNavigationMenuItem_Click", "folderNavigation表示切替処理開始");
			UnitDebug.Write("TMMainWindow",
				"folderNavigationMenuItem_Click", "コールされた");
			// The new display state comes from ViewEvent.FolderNavigation, not from the menu
			// item's check mark, so ViewEvent decides whether the pane ends up shown.
			this.wkaDataField.DisplayNavigationPane =
				this.wkaDataField.ViewEvent.FolderNavigation;
		}

		/// <summary>
		/// PropertyWindow処理概要
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		private void propertyWindowMenuItem_Click(object sender, System.EventArgs e)
		{
			Log.Output(Log.LogType.FOR_DEBUG1, "Transcription.MainWindow",
				"propertyWindowMenuItem_Click", "propertyWindow表示切替処理開始");
			UnitDebug.Write("TMMainWindow",
				"propertyWindowMenuItem_Click", "コールされた");
			// Same pattern as the folder navigation handler: the property pane's visibility is
			// taken from ViewEvent.PropertyWindow.
			this.wkaDataField.DisplayPropertyPane =
				this.wkaDataField.ViewEvent.PropertyWindow;
			return;
		}

		/// <summary>
		/// InformationWindow処理概要
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		private void informationWindowMenuItem_Click(object sender, System.EventArgs e)
		{
			Log.Output(Log.LogType.FOR_DEBUG1, "Transcription.MainWindow",
				"informationWindowMenuItem_Click", "informatinoWindow表示切替処理開始");
			UnitDebug.Write("TMMainWindow",
				"informationWindowMenuItem_Click", "コールされた");
			// Same pattern again, with the information pane's visibility taken from
			// ViewEvent.InformationWindow.
			this.wkaDataField.DisplayInformationPane =
				this.wkaDataField.ViewEvent.InformationWindow;
			return;
		}

		/// <summary>
		/// スタンダードツールバー表示
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		private void standardToolbarMenuItem_Click(object sender, System.EventArgs e)
		{
			Log.Output(Log.LogType.FOR_DEBUG1, "Transcription.MainWindow",
				"cutMenuItem_Click", "StandardToolBar表示切替");
			UnitDebug.Write("TMMainWindow",
				"standardToolbarMenuItem_Click", "コールされた");
			// The value is read from ViewEvent once and applied to both the check mark and the
			// toolbar, so the two agree. The edit toolbar, mail toolbar and status bar handlers
			// below follow the same read-once pattern.
			bool onoff = this.wkaDataField.ViewEvent.ToolBarStandard;
			standardToolbarMenuItem.Checked = onoff;
			StandardToolbar.Visible = onoff;
			return;
		}

		/// <summary>
		/// 編集ツールバー表示
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		private void editToolbarMenuItem_Click(object sender, System.EventArgs e)
		{
			Log.Output(Log.LogType.FOR_DEBUG1, "Transcription.MainWindow",
				"editToolBarMenuItem_Click", "EditToolBar表示切替");
			UnitDebug.Write("TMMainWindow",
				"editToolbarMenuItem_Click", "コールされた");
			bool onoff = this.wkaDataField.ViewEvent.ToolBarEdit;
			editToolbarMenuItem.Checked = onoff;
			editToolbar.Visible = onoff;
			return;
		}

		/// <summary>
		/// メール送付ツールバー
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		private void emailFTPToolbarMenuItem_Click
			(object sender, System.EventArgs e)
		{
			Log.Output(Log.LogType.FOR_DEBUG1, "Transcription.MainWindow",
				"emailFTPToolbarMenuItem_Click", "MailToolBar表示切替");
			UnitDebug.Write("TMMainWindow",
				"emailFTPToolbarMenuItem_Click", "コールされた");
			// The value from ToolBarEMailFTP goes to both emailFTPToolbarMenuItem and the toolbar
			// field named MailToolbar.
			bool onoff = this.wkaDataField.ViewEvent.ToolBarEMailFTP;
			emailFTPToolbarMenuItem.Checked = onoff;
			MailToolbar.Visible = onoff;
			return;
		}

		/// <summary>
		/// ツールバーカスタマイズ
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		private void toolBarCustomizeMenuItem_Click(object sender, System.EventArgs e)
		{
			Log.Output(Log.LogType.FOR_DEBUG1, "Transcription.MainWindow",
				"toolBarCustomizeMenuItem_Click", "ToolBarCustomize表示切替");
			UnitDebug.Write("TMMainWindow",
				"toolBarCustomizeMenuItem_Click", "コールされた");
			// The standard, edit and mail toolbar reads all run before ViewEvent.ToolBarCustomize
			// is called, in that order.
			ReadStandardToolbarInfo();
			ReadEditToolbarInfo();
			ReadMailToolbarInfo();
			this.wkaDataField.ViewEvent.ToolBarCustomize();
		}

		/// <summary>
		/// ステータスバー表示
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		private void statusBarMenuItem_Click(object sender, System.EventArgs e)
		{
			Log.Output(Log.LogType.FOR_DEBUG1, "Transcription.MainWindow",
				"statusBarMenuItem_Click", "statusBar表示切替");
			UnitDebug.Write("TMMainWindow",
				"statusBarMenuItem_Click", "コールされた");
			bool onoff = this.wkaDataField.ViewEvent.StatusBar;
			statusBarMenuItem.Checked = onoff;
			// Here the status bar is the tmStatusbar control, which gets the same value as the
			// check mark.
			this.tmStatusbar.Visible = onoff;
			return;
		}

		/// <summary>
		/// PlaybackControlBar処理概要
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		private void playbackControlBarMenuItem_Click(object sender, System.EventArgs e)
		{
			Log.Output(Log.LogType.FOR_DEBUG1, "Transcription.MainWindow",
				"playbackControlBarMenuItem_Click", "PlayBackControlBar表示切替");
			UnitDebug.Write("TMMainWindow",
				"playbackControlBarMenuItem_Click", "コールされた");
			// Only the panel's visibility is set here; its menu check mark is refreshed from
			// Visible the next time WindowStatusCatch_DropDown runs.
			this.playbackControlPanel.Visible =
				this.wkaDataField.ViewEvent.PlaybackControlBar;
			return;
		}

		/// <summary>
		/// GridLine処理
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		private void gridlinesMenuItem_Click(object sender, System.EventArgs e)
		{
			Log.Output(Log.LogType.FOR_DEBUG1, "Transcription.MainWindow",
				"gridlinesMenuItem_Click", "GridLines表示切替");
			UnitDebug.Write("TMMainWindow",
				"gridlinesMenuItem_Click", "コールされた");
			ContentsListPane contentsListPane =
				this.wkaDataField.ContentsListsGridlines;
			InformationPane informationPane = this.wkaDataField.InformationGridlines;
			// One Gridlines value from ViewEvent goes to the menu check mark and to both the
			// contents list and information panes, so both grids show or hide lines together.
			Boolean onoff = this.wkaDataField.ViewEvent.Gridlines;
			gridlinesMenuItem.Checked = onoff;
			contentsListPane.GridLines = onoff;
			informationPane.GridLines = onoff;
			return;
		}

		/// <summary>
		/// 表示する列の設定処理。
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		private void columnstToDisplayMenuItem_Click(object sender, System.EventArgs e)
		{
			Log.Output(Log.LogType.FOR_DEBUG1, "Transcription.MainWindow",
				"columnstToDisplayMenuItem_Click", "ColumnCustomizeDialog処理開始");
			UnitDebug.Write("TMMainWindow",
				"columnstToDisplayMenuItem_Click", "コールされた");
			// The column choice is left to ViewEvent.ColumnsToDisplay; nothing on this form is
			// changed here.
			this.wkaDataField.ViewEvent.ColumnsToDisplay();
		}

		/// <summary>
		/// sortByMenuの再構成
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void sortByMenuItem_DropDownOpening(object sender, System.EventArgs e)
		{
			Log.Output(Log.LogType.FOR_DEBUG1, "Transcription.MainWindow",
				"sortByMenuItem_DropDownOpening", "SortByMenu再配置");

			//再配置の前にメニューの中身をクリアし、配置物もクリアする
			this.sortByMenuItem.DropDownItems.Clear();
			// Both the visible submenu and CustomToolList are emptied before rebuilding, so no
			// items stay behind from an earlier opening or another folder type. Because every item
			// is newly created, each Click handler is attached exactly once.
			this.CustomToolList.Clear();

			//選択しているフォルダの種類に合わせたListを配置
			FolderReference folder = this.wkaDataField.ViewEvent.dictationTreeView.
				SelectedFolder;
			// When no folder is selected, or below when its type has no column table, the method
			// returns with the submenu left empty.
			if (folder == null)
			{
				Log.Output(Log.LogType.FOR_DEBUG1, "Transcription.MainWindow",
					"sortByMenuItem_DropDownOpening", "選択しているフォルダが無い。リターン");
				return;
			}
			Hashtable table = UtilDataManager.GetInstance().GetListViewItems
				(folder.FolderType);
			if (table == null)
			{
				Log.Output(Log.LogType.WARNING, "Transcription.MainWindow",
					"sortByMenuItem_DropDownOpening",
					"選択しているフォルダに一致するListがない");
				return;
			}
			// visibleType, GetResourceID, GetColumnKey and the ColumnType cast all use the same
			// column index i, so one index names the same column everywhere in the loop.
			DSSDataGridView.VisibleType[] visibleType =
				DSSDataGridView.GetVisibleTable(folder.FolderType);
			for (int i = 0; i < DSSDataGridView.ColumnKeyLength; i++)
			{
				// 非表示は配置しない
				if (visibleType[i] == DSSDataGridView.VisibleType.NONE)
				{
					continue;
				}
				//各フォルダ表示設定が無効なら配置しない
				int openResource = DSSDataGridView.GetResourceID(i);
				// The caption and key are computed before the enabled test below, so they are
				// fetched even for columns that end up skipped.
				string openString = Glossary.GetString(openResource);
				string columnKey = DSSDataGridView.GetColumnKey(i);
				OptionManagement.UsrWcMainWindowListItem targetUsrWcItem =
					DSSDataGridView.GetMatchListItem(table, columnKey);
				// A column is left out when the table has no entry for its key, when it is column
				// 0, or when its uiEnabled is 0. For example, with four columns where column 1 has
				// uiEnabled 0 and columns 2 and 3 are enabled, only columns 2 and 3 become items.
				if (targetUsrWcItem == null || i == 0 ||
					targetUsrWcItem.uiEnabled == 0)
				{
					continue;
				}
				CustomToolStlipMenuItem item = new CustomToolStlipMenuItem();
				item.Text = openString;
				// The column index is cast directly to ColumnType; sortByDropDownItem_Click later
				// passes this value to ContentList.Sort.
				item.ColumnType = (DSSDataGridView.ColumnType)i;
                item.Click += new System.EventHandler(sortByDropDownItem_Click);
				// Order comes from the stored uiOrder and only affects where the item sits in the
				// submenu, through the sort after the loop.
				item.Order = (int)targetUsrWcItem.uiOrder;
				item.ColumnKey = columnKey;
				this.CustomToolList.Add(item);
			}
			//プルダウンメニュー内の並び順 Order順で昇順ソート
			ColumnOrderSort orderOrderSort = new ColumnOrderSort();
			// Sorts the collected items with ColumnOrderSort, which the comment above describes as
			// ascending by Order. For example, column 3 with Order 0 would be listed above column
			// 2 with Order 1.
			this.CustomToolList.Sort(orderOrderSort);

			// Holds the column key recorded by the last sort for this folder type.
			OptionManagement.UsrWcMainWindowListView usrMWListView =
				UtilDataManager.GetInstance().GetUsrMainWindowListViews
					(folder.FolderType);
			// Because the submenu was cleared at the start, the item added on pass i sits at
			// DropDownItems[i], so reading it back by the same index finds that same item.
			for(int i = 0; i < this.CustomToolList.Count; i++)
			{
				//一旦ドロップダウンについかする
				this.sortByMenuItem.DropDownItems.
					Add((ToolStripItem)this.CustomToolList[i]);
				//追加したドロップダウンを変換する
				CustomToolStlipMenuItem item = this.sortByMenuItem.DropDownItems[i]
					as CustomToolStlipMenuItem;
				if(item == null)
				{
					continue;
				}
				//前回ソート欄と項目が一時すれば、チェックを入れる
				if(item.ColumnKey == usrMWListView.strSortInfoTarget)
				{
					// Only items whose ColumnKey equals the stored strSortInfoTarget get a check
					// mark; if no item matches, none is checked.
					item.Checked = true;
				}
			}
		}

		/// <summary>
		/// ソート処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void sortByDropDownItem_Click(object sender, System.EventArgs e)
		{
			Log.Output(Log.LogType.FOR_DEBUG1, "Transcription.MainWindow",
				"sortByDropDownItem_Click", "Sort処理開始");
			// Without a selected folder, nothing is stored and no sort is done.
			FolderReference folder = this.wkaDataField.ViewEvent.
				dictationTreeView.SelectedFolder;
			if (folder == null)
			{
				Log.Output(Log.LogType.FOR_DEBUG1, "Transcription.MainWindow",
					"sortByDropDownItem_Click", "選択しているフォルダがない。リターン");
				return;
			}
			// フォルダタイプ
			FolderType folderType = folder.FolderType;
			// The settings object is looked up by the selected folder's type, so the remembered
			// sort column is kept per folder type rather than per folder.
			OptionManagement.UsrWcMainWindowListView wkUsrMainWndListView =
				UtilDataManager.GetInstance().GetUsrMainWindowListViews(folderType);
			// The chosen column key is stored before sorting, and the next
			// sortByMenuItem_DropDownOpening compares against it to place the check mark. sender
			// is cast directly to CustomToolStlipMenuItem, the type of the items that
			// sortByMenuItem_DropDownOpening attaches this handler to.
			wkUsrMainWndListView.strSortInfoTarget = ((CustomToolStlipMenuItem)sender).
				ColumnKey;
			this.wkaDataField.ViewEvent.ContentList.Sort(((CustomToolStlipMenuItem)
				sender).ColumnType);
		}

		/// <summary>
		/// filter有効無効
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		private void filterOnOffMenuItem_Click(object sender, System.EventArgs e)
		{
			UnitDebug.Write("TMMainWindow",
				"filterOnOffMenuItem_Click", "コールされた");

			// The new filter state is taken from ViewEvent.FilterOnOff and stored in
			// OptionOtherData.uiFilter, as 1 for on and 0 for off.
			bool onoff = this.wkaDataField.ViewEvent.FilterOnOff;
			if (onoff == true)
			{
				Log.Output(Log.LogType.FOR_DEBUG1, "Transcription.MainWindow",
					"filterOnOffMenuItem_Click", "filterOn表示切替");
				OptionOtherData.uiFilter = 1;
			}
			else
			{
				Log.Output(Log.LogType.FOR_DEBUG1, "Transcription.MainWindow",
					"filterOnOffMenuItem_Click", "filterOff表示切替");
				OptionOtherData.uiFilter = 0;
			}
			// ToolItem_Enable runs after uiFilter is updated and before the content list's filter
			// handler is called with this window as sender.
			ToolItem_Enable();
			this.wkaDataField.FileEvent.ContentList.filterOnOffButton_Click(this, new EventArgs());
		}

		/// <summary>
		/// ContentsListのコンテキストメニューからのFilterのOn/Off切り替え
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		private void ContentsFilter_Click(object sender, EventArgs e)
		{
			UnitDebug.Write("TMMainWindow",
				"ContentsFilter_Click", "コールされた");
			// Unlike the menu handler, this one flips uiFilter based on its current value: 0
			// becomes 1 and 1 becomes 0. Any other value is left unchanged, but the tool items and
			// the content list filter are still refreshed.
			if (OptionOtherData.uiFilter == 0)
			{
				Log.Output(Log.LogType.FOR_DEBUG1, "Transcription.MainWindow",
					"ContetntsFilter_Click", "ContentsListからのfilterOn表示切替");
				OptionOtherData.uiFilter = 1;
			}
			else if (OptionOtherData.uiFilter == 1)
			{
				Log.Output(Log.LogType.FOR_DEBUG1, "Transcription.MainWindow",
					"ContetntsFilter_Click", "ContentsListからのfilterOff表示切替");
				OptionOtherData.uiFilter = 0;
			}
			ToolItem_Enable();
			this.wkaDataField.FileEvent.ContentList.filterOnOffButton_Click(this, new EventArgs());
		}

		/// <summary>
		/// インライン編集有効無効
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		private void inlineEditMenuItem_Click(object sender, System.EventArgs e)
		{
			UnitDebug.Write("TMMainWindow",
				"inlineEditMenuItem_Click", "コールされた");
			// ViewEvent.InlineEdit supplies the new state, which is written to
			// ContentList.InlineEditEnable as 1 or 0. Only ToolItem_Enable follows; there is no
			// further content list call as there is for the filter.
			bool onoff = this.wkaDataField.ViewEvent.InlineEdit;
			if (onoff == true)
			{
				Log.Output(Log.LogType.FOR_DEBUG1, "Transcription.MainWindow",
					"inlineEditMenuItem_Click", "InlineOn表示切替");
				this.wkaDataField.ViewEvent.ContentList.InlineEditEnable = 1;
			}
			else
			{
				Log.Output(Log.LogType.FOR_DEBUG1, "Transcription.MainWindow",
					"inlineEditMenuItem_Click", "InlineOff表示切替");
				this.wkaDataField.ViewEvent.ContentList.InlineEditEnable = 0;
			}
			ToolItem_Enable();
		}

		/// <summary>
		/// ContentsListのコンテキストメニューからのInlineEditのOn/Off切り替え
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		private void ContentsInline_Click(object sender, EventArgs e)
		{
			UnitDebug.Write("TMMainWindow",
				"ContentsInline_Click", "コールされた");
			// Flips InlineEditEnable between 0 and 1 from its current value. Any other value is
			// left as it is, and ToolItem_Enable still runs.
			if (this.wkaDataField.ViewEvent.ContentList.InlineEditEnable == 0)
			{
				Log.Output(Log.LogType.FOR_DEBUG1, "Transcription.MainWindow",
					"inlineEditMenuItem_Click", "ContentsListからのInlineOn表示切替");
				this.wkaDataField.ViewEvent.ContentList.InlineEditEnable = 1;
			}
			else if (this.wkaDataField.ViewEvent.ContentList.InlineEditEnable == 1)
			{
				Log.Output(Log.LogType.FOR_DEBUG1, "Transcription.MainWindow",
					"inlineEditMenuItem_Click", "ContentsListからのInlineOff表示切替");
				this.wkaDataField.ViewEvent.ContentList.InlineEditEnable = 0;
			}
			ToolItem_Enable();
		}

		/// <summary>
		/// リフレッシュ処理
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		private void refreshMenuItem_Click(object sender, System.EventArgs e)
		{
			Log.Output(Log.LogType.FOR_DEBUG1, "Transcription.MainWindow",
				"refreshMenuItem_Click", "リフレッシュ処理開始");
			UnitDebug.Write("TMMainWindow",
				"refreshMenuItem_Click", "コールされた");
			// The refresh itself is carried out by ViewEvent.Refresh.
			this.wkaDataField.ViewEvent.Refresh();
		}

		/// <summary>
		/// playメニュー押下時の処理。
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		private void playMenuitem_DropDown(object sender, System.EventArgs e)
		{
			Log.Output(Log.LogType.FOR_DEBUG1, "Transcription.MainWindow",
				"playMenuitem_DropDown", "PlayMenu有効無効チェック");
			// Runs as the Play menu opens. Each item's Enabled comes from the matching PlayEvent
			// check, evaluated afresh on every opening so it reflects the player's state at that
			// moment.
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
			this.speeddownMenuItem.Enabled =
				this.wkaDataField.PlayEvent.SpeedDownCheck();
			this.speedupMenuItem.Enabled =
				this.wkaDataField.PlayEvent.SpeedUpCheck();
			this.tonedownMenuItem.Enabled =
				this.wkaDataField.PlayEvent.ToneDownCheck();
			this.toneupMenuItem.Enabled =
				this.wkaDataField.PlayEvent.ToneUpCheck();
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
			
			//ノイズチェック
			this.noiseOffMenuItem.Checked = false;
			// All four noise items are cleared first, so exactly one ends up checked. NoiseValue
			// 1, 2 and 3 select the matching item; any other value, such as 0 or 4, checks the Off
			// item.
			this.noiseOneMenuItem.Checked = false;
			this.noiseTwoMenuItem.Checked = false;
			this.noiseThreeMenuItem.Checked = false;
			if(this.wkaDataField.PlayEvent.PlayButtonEventOperation.ButtonInterface.
				NoiseValue == 1)
			{
				this.noiseOneMenuItem.Checked = true;
			}
			else if(this.wkaDataField.PlayEvent.PlayButtonEventOperation.ButtonInterface.
				NoiseValue == 2)
			{
				this.noiseTwoMenuItem.Checked = true;
			}
			else if(this.wkaDataField.PlayEvent.PlayButtonEventOperation.ButtonInterface.
				NoiseValue == 3)
			{
				this.noiseThreeMenuItem.Checked = true;
			}
			else
			{
				this.noiseOffMenuItem.Checked = true;
			}
			
			//チャンネルチェック
			this.stereoMenuItem.Checked = false;
			// The same clear-then-check pattern is used for channels. Channel is cast to CSParam;
			// Mono, Lch and Rch check the monaural, left and right items, while Off and any
			// unlisted value fall to the default branch and check stereo.
			this.monoralMenuItem.Checked = false;
			this.leftMenuItem.Checked = false;
			this.rightMenuItem.Checked = false;
			switch((DSS.PlayerLib.CSParam)this.wkaDataField.PlayEvent.PlayButtonEventOperation.Channel)
			{
				case DSS.PlayerLib.CSParam.Off:
				default:
					this.stereoMenuItem.Checked = true;
					break;
				case DSS.PlayerLib.CSParam.Mono:
					this.monoralMenuItem.Checked = true;
					break;
				case DSS.PlayerLib.CSParam.Lch:
					this.leftMenuItem.Checked = true;
					break;
				case DSS.PlayerLib.CSParam.Rch:
					this.rightMenuItem.Checked = true;
					break;
			}
		}

		/// <summary>
		/// playメニュー押下時の処理。
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		private void playStopMenuItem_Click(object sender, System.EventArgs e)
		{
			Log.Output(Log.LogType.FOR_DEBUG1, "Transcription.MainWindow",
				"playStopMenuitem_Click", "PlayStop処理開始");
			UnitDebug.Write("TMMainWindow",
				"playStopMenuItem_Click", "コールされた");
			// This and the player command handlers below only log and call the matching PlayEvent
			// method. Whether their menu items are enabled was set in playMenuitem_DropDown.
			this.wkaDataField.PlayEvent.PlayStop();
		}

		/// <summary>
		/// fastForwardメニュー押下時の処理。
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		private void fastForwardMenuItem_Click(object sender, System.EventArgs e)
		{
			Log.Output(Log.LogType.FOR_DEBUG1, "Transcription.MainWindow",
				"fastForwardMenuitem_Click", "早送り処理開始");
			UnitDebug.Write("TMMainWindow",
				"fastForwardMenuItem_Click", "コールされた");
			// Fast forward and rewind go straight to PlayEvent; their availability comes from
			// FastForwardCheck and RewindCheck when the Play menu opens.
			this.wkaDataField.PlayEvent.FastForward();
		}

		/// <summary>
		/// rewindメニュー押下時の処理。
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		private void rewindMenuItem_Click(object sender, System.EventArgs e)
		{
			Log.Output(Log.LogType.FOR_DEBUG1, "Transcription.MainWindow",
				"rewindMenuitem_Click", "巻き戻し処理開始");
			UnitDebug.Write("TMMainWindow",
				"rewindMenuItem_Click", "コールされた");
			this.wkaDataField.PlayEvent.Rewind();
		}

		/// <summary>
		/// nextIndexMarkメニュー押下時の処理。
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		private void nextIndexMarkMenuItem_Click(object sender, System.EventArgs e)
		{
			Log.Output(Log.LogType.FOR_DEBUG1, "Transcription.MainWindow",
				"nextIndexMarkMenuitem_Click", "NextIndexMark処理開始");
			UnitDebug.Write("TMMainWindow",
				"nextIndexMarkMenuItem_Click", "コールされた");
			// Index mark navigation is done by PlayEvent; NextIndexMarkCheck and
			// PreviousIndexMarkCheck set whether these items are enabled.
			this.wkaDataField.PlayEvent.NextIndexMark();
		}

		/// <summary>
		/// toolBarPreviousIndexMarkメニュー押下時の処理。
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		private void previousIndexMarkMenuItem_Click(object sender,
			System.EventArgs e)
		{
			Log.Output(Log.LogType.FOR_DEBUG1, "Transcription.MainWindow",
				"previousIndexMarkMenuitem_Click", "PreviousIndexMark処理開始");
			UnitDebug.Write("TMMainWindow",
				"previousIndexMarkMenuItem_Click", "コールされた");
			this.wkaDataField.PlayEvent.PreviousIndexMark();
		}

		/// <summary>
		/// volumeupメニュー押下時の処理。
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		private void VolumeupToolStripMenuItem_Click(object sender,
			System.EventArgs e)
		{
			Log.Output(Log.LogType.FOR_DEBUG1, "Transcription.MainWindow",
				"VolumeUpMenuitem_Click", "VolumeUp処理開始");
			UnitDebug.Write("TMMainWindow",
				"VolumeupToolStripMenuItem_Click", "コールされた");
			// Volume steps are applied by PlayEvent; VolumeUpCheck and VolumeDownCheck in
			// playMenuitem_DropDown decide whether the matching Play menu items are enabled.
			this.wkaDataField.PlayEvent.VolumeUp();
		}

		/// <summary>
		/// volumedownメニュー押下時の処理。
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		private void volumedownMenuItem_Click(object sender, System.EventArgs e)
		{
			Log.Output(Log.LogType.FOR_DEBUG1, "Transcription.MainWindow",
				"VolumeDownMenuitem_Click", "VoluemeDown処理開始");
			UnitDebug.Write("TMMainWindow",
				"volumedownMenuItem_Click", "コールされた");
			this.wkaDataField.PlayEvent.VolumeDown();
		}

		/// <summary>
		/// speedupメニュー押下時の処理。
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		private void speedupMenuItem_Click(object sender, System.EventArgs e)
		{
			Log.Output(Log.LogType.FOR_DEBUG1, "Transcription.MainWindow",
				"SpeedupMenuitem_Click", "Speedup処理開始");
			UnitDebug.Write("TMMainWindow",
				"speedupMenuItem_Click", "コールされた");
			// Speed and tone each have separate up and down calls on PlayEvent; their availability
			// is read from SpeedUpCheck, SpeedDownCheck, ToneUpCheck and ToneDownCheck in
			// playMenuitem_DropDown.
			this.wkaDataField.PlayEvent.SpeedUp();
		}

		/// <summary>
		/// speeddownメニュー押下時の処理。
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		private void speeddownMenuItem_Click(object sender, System.EventArgs e)
		{
			Log.Output(Log.LogType.FOR_DEBUG1, "Transcription.MainWindow",
				"speeddownMenuitem_Click", "speedDown処理開始");
			UnitDebug.Write("TMMainWindow",
				"speeddownMenuItem_Click", "コールされた");
			this.wkaDataField.PlayEvent.SpeedDown();
		}

		/// <summary>
		/// toneupメニュー押下時の処理。
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		private void toneupMenuItem_Click(object sender, System.EventArgs e)
		{
			Log.Output(Log.LogType.FOR_DEBUG1, "Transcription.MainWindow",
				"toneupMenuitem_Click", "toneup処理開始");
			UnitDebug.Write("TMMainWindow",
				"toneupMenuItem_Click", "コールされた");
			this.wkaDataField.PlayEvent.ToneUp();
		}

		/// <summary>
		/// tonedownメニュー押下時の処理。
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">EventArgs</param>
		private void tonedownMenuItem_Click(object sender, System.EventArgs e)
		{
			Log.Output(Log.LogType.FOR_DEBUG1, "Transcription.MainWindow",
				"toneDownMenuitem_Click", "toneDown処理開始");
			UnitDebug.Write("TMMainWindow",
				"tonedownMenuItem_Click", "コールされた");
			this.wkaDataField.PlayEvent.ToneDown();
		}
	}
}

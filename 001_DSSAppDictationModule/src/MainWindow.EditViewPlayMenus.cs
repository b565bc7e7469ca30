/*
 * Handles the Edit, View and Play menus of the main dictation window. Each click handler writes
 * two log lines and then hands the action to the work area's EditEvent, ViewEvent or PlayEvent
 * object. Where the action has a visible result, the handler writes it back to menu checks,
 * toolbars or panes. The drop-down handlers recompute the enabled and checked states from the work
 * area each time a menu opens. The sort menu is rebuilt from per-folder-type column settings held
 * by UtilDataManager, and the chosen column key is written back into those settings so the next
 * opening marks it. The filter and inline edit states are 0/1 flags that can be switched from the
 * menu or from the work area, and every switch is followed by ToolItem_Enable.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using DSS.GUIResourceLib;
using DSS.GUIControlLib;
using DSS.FileOperationLib;

using DSS.DeviceOperation;
using DSS.FolderLib;

using DialogResult = System.Windows.Forms.DialogResult;
using OptionManagement;
using FolderType = DSS.FileOperationLib.FolderType;

namespace DSS.App.DictationModule
{
	// DSS.Log (a namespace of DSS.dll) would hide the GUIControlLib Log class for this namespace.
	using Log = DSS.GUIControlLib.Log;

	/// <summary>
	/// DictationModuleのMainのWindowクラスです。
	/// </summary>
	public partial class MainWindow : System.Windows.Forms.Form
	{
		// ログ出力のクラス名 (Log / UnitDebug)
		private const string LOGMYNAME = "DictationModule.MainWindow";
		/// <summary>
		/// There are two log names: LOGMYNAME goes to Log.Output and LOGNAME goes to
		/// UnitDebug.Write. Every handler below passes its own method name string to both.
		/// </summary>
		private const string LOGNAME = "DMMainWindow";

		#region メニュー処理

		#region Editメニュー

		/*---------------------------------------------------------*/
		/*                        Editメニュー                     */
		/*---------------------------------------------------------*/

		/// <summary>
		/// 切り取りメニューアイテムをクリックさせたとき実行されます。
		/// </summary>
		/// <param name="sender">イベント発生者</param>
		/// <param name="e">イベント情報</param>
		private void cutMenuItem_Click(object sender, System.EventArgs e)
		{
			// 切り取り
			Log.Output( Log.LogType.INFO , LOGMYNAME , "cutMenuItem_Click" , "Cut処理開始");
			UnitDebug.Write(LOGNAME, "cutMenuItem_Click", "コールされた");
			
			// The Edit handlers only relay the click, so the rules for an empty selection or a
			// failed cut are in EditEvent and not here.
			this.wkaDataField.EditEvent.Cut();
		}

		/// <summary>
		/// 貼り付けメニューアイテムをクリックさせたとき実行されます。
		/// </summary>
		/// <param name="sender">イベント発生者</param>
		/// <param name="e">イベント情報</param>
		private void pasteMenuItem_Click(object sender, System.EventArgs e)
		{
			// 貼り付け
			Log.Output( Log.LogType.INFO , LOGMYNAME , "pasteMenuItem_Click" , "paste処理開始");
			UnitDebug.Write(LOGNAME, "pasteMenuItem_Click", "コールされた");

			// Paste is passed on in the same way; what is pasted and where it goes is decided by
			// EditEvent.
			this.wkaDataField.EditEvent.Paste();
		}

		/// <summary>
		/// 削除メニューアイテムをクリックさせたとき実行されます。
		/// </summary>
		private void deleteMenuItem_Click()
		{
			// 削除
			Log.Output( Log.LogType.INFO , LOGMYNAME , "deleteMenuItem_Click" , "Delete処理開始");
			UnitDebug.Write(LOGNAME, "deleteMenuItem_Click", "コールされた");

			// The parameterless overload holds both the logging and the delete call.
			this.wkaDataField.EditEvent.Delete();
		}
		/// <summary>
		/// 削除メニューアイテムをクリックさせたとき実行されます。
		/// </summary>
		/// <param name="sender">イベント発生者</param>
		/// <param name="e">イベント情報</param>
		private void deleteMenuItem_Click(object sender, System.EventArgs e)
		{
			// The event handler forwards to the parameterless overload, so a delete can also be
			// started from code that has no sender or event arguments to give.
			deleteMenuItem_Click();
		}

		/// <summary>
		/// コピーメニューアイテムをクリックさせたとき実行されます。
		/// </summary>
		/// <param name="sender">イベント発生者</param>
		/// <param name="e">イベント情報</param>
		private void copyMenuItem_Click(object sender, System.EventArgs e)
		{
			// コピー
			Log.Output( Log.LogType.INFO , LOGMYNAME , "copyMenuItem_Click" , "copy処理開始");
			UnitDebug.Write(LOGNAME, "copyMenuItem_Click", "コールされた");
			
			// Copy, like cut and paste, works on whatever EditEvent treats as the current
			// selection.
			this.wkaDataField.EditEvent.Copy();
		}

		/// <summary>
		/// すべて選択メニューアイテムをクリックさせたとき実行されます。
		/// </summary>
		/// <param name="sender">イベント発生者</param>
		/// <param name="e">イベント情報</param>
		private void selectAllMenuItem_Click(object sender, System.EventArgs e)
		{
			// すべて選択
			Log.Output( Log.LogType.INFO , LOGMYNAME , "SelectAllMenuItem_Click" , "SlectAll処理開始");
			UnitDebug.Write(LOGNAME, "selectAllMenuItem_Click", "コールされた");

			// Select all gets no result back; the content list changes its own selection.
			this.wkaDataField.EditEvent.SelectAll();
		}

		/// <summary>
		/// フォルダにコピーメニューアイテムをクリックさせたとき実行されます。
		/// </summary>
		/// <param name="sender">イベント発生者</param>
		/// <param name="e">イベント情報</param>
		private void copyToFolderMenuItem_Click(object sender, System.EventArgs e)
		{
			// フォルダにコピー
			Log.Output( Log.LogType.INFO , LOGMYNAME , "CopyToFolderMenuItem_Click" , "CopyToFolder処理開始");
			UnitDebug.Write(LOGNAME, "copyToFolderMenuItem_Click", "コールされた");
			
			// Copying to a folder, and moving to a folder in the next handler, are carried out
			// entirely inside EditEvent.
			this.wkaDataField.EditEvent.CopyToFolder();
		}

		/// <summary>
		/// フォルダに移動メニューアイテムをクリックさせたとき実行されます。
		/// </summary>
		/// <param name="sender">イベント発生者</param>
		/// <param name="e">イベント情報</param>
		private void moveToFolderMenuItem_Click(object sender, System.EventArgs e)
		{
			// フォルダに移動
			Log.Output( Log.LogType.INFO , LOGMYNAME , "moveToFolderMenuItem_Click" , "MoveToFolder処理開始");
			UnitDebug.Write(LOGNAME, "moveToFolderMenuItem_Click", "コールされた");
			
			this.wkaDataField.EditEvent.MoveToFolder();
		}

		#endregion
		#region Viewメニュー

		/*---------------------------------------------------------*/
		/*                        Viewメニュー                     */
		/*---------------------------------------------------------*/

		/// <summary>
		/// Windowドロップダウンメニューが開く場合実行されます。
		/// </summary>
		/// <param name="sender">イベント発生者</param>
		/// <param name="e">イベント情報</param>
		private void WindowStatusCatch_DropDown(object sender, System.EventArgs e)
		{
			// メニューの状態取得
			Log.Output( Log.LogType.INFO , LOGMYNAME , "WindowStatusCatch_DropDownMenuItem_Click" , "Viewメニュー有効無効チェック開始");
			UnitDebug.Write(LOGNAME, "WindowStatusCatch_DropDown", "コールされた");

			// All five states are read before any menu item changes, so the checks below show the
			// state at the moment the drop-down opens.
			bool folderPaneVisible = this.wkaDataField.DisplayNavigationPane;
			bool infoPaneVisible = this.wkaDataField.DisplayInformationPane;
			bool propertyPaneVisible = this.wkaDataField.DisplayPropertyPane;
			bool gridLineVisible = this.wkaDataField.ContentsListsGridlines.GridLines;
			bool playerPanelVisible = this.playbackControlPanel.Visible;

			// For the folder navigation, information and property panes, the check is set to the
			// opposite of the pane's display flag. A shown pane gives an unchecked item and a
			// hidden pane gives a checked one.
			if ( folderPaneVisible == true )
			{
				this.folderNavigationMenuItem.Checked = false;
			}
			else
			{
				this.folderNavigationMenuItem.Checked = true;
			}

			if ( infoPaneVisible == true )
			{
				this.informationWindowMenuItem.Checked = false;
			}
			else
			{
				this.informationWindowMenuItem.Checked = true;
			}

			if ( propertyPaneVisible == true )
			{
				this.propertyWindowMenuItem.Checked = false;
			}
			else
			{
				this.propertyWindowMenuItem.Checked = true;
			}

			// Grid lines and the playback panel follow the other rule, where the check mirrors the
			// current state directly. Only the content list's GridLines is read here, although
			// gridlinesMenuItem_Click sets the information pane as well.
			if( gridLineVisible == true)
			{
				gridlinesMenuItem.Checked = true;
			}
			else
			{
				gridlinesMenuItem.Checked = false;
			}

			if ( playerPanelVisible == true)
			{
				playbackControlBarMenuItem.Checked = true;
			}
			else
			{
				playbackControlBarMenuItem.Checked = false;
			}
			
			// These three Enabled flags are computed by ViewEvent on every opening, so they follow
			// the current selection and folder rather than a stored value.
			sortByMenuItem.Enabled = this.wkaDataField.ViewEvent.SortCheck();
			this.switchToPlaybackControlWindowMenuItem.Enabled = this.wkaDataField.ViewEvent.SwitchToPlaybackControlWindowCheck();
			this.inlineEditMenuItem.Enabled = this.wkaDataField.ViewEvent.InlineEditCheck();
		}

		/// <summary>
		/// 再生コントロールウィンドウに切替メニューアイテムをクリックさせたとき実行されます。
		/// </summary>
		/// <param name="sender">イベント発生者</param>
		/// <param name="e">イベント情報</param>
		private void switchToPlaybackControlWindowMenuItem_Click(object sender, System.EventArgs e)
		{
			// 再生コントロールウィンドウに切替
			Log.Output( Log.LogType.INFO , LOGMYNAME , "SwitchToPlayBackControlWindowMenuItem_Click" ,"SwitchToPlaybackControlWindow処理開始");
			UnitDebug.Write(LOGNAME, "switchToPlaybackControlWindowMenuItem_Click", "コールされた");
			
			// The switch to the playback control window is done wholly by ViewEvent; it can only
			// be clicked when SwitchToPlaybackControlWindowCheck enabled it on the last opening.
			this.wkaDataField.ViewEvent.SwitchToPlaybackControlWindow();
		}

		/// <summary>
		/// フォルダナビゲーションメニューアイテムをクリックさせたとき実行されます。
		/// </summary>
		/// <param name="sender">イベント発生者</param>
		/// <param name="e">イベント情報</param>
		private void folderNavigationMenuItem_Click(object sender, System.EventArgs e)
		{
			// フォルダナビゲーション表示切替
			Log.Output( Log.LogType.INFO , LOGMYNAME , "folderNavigationMenuItem_Click" , "FolderNavigation表示切替処理開始");
			UnitDebug.Write(LOGNAME, "folderNavigationMenuItem_Click", "コールされた");
			
			// The pane's display flag is taken from ViewEvent.FolderNavigation. The menu check is
			// not set here; WindowStatusCatch_DropDown sets it when the View menu next opens.
			this.wkaDataField.DisplayNavigationPane = this.wkaDataField.ViewEvent.FolderNavigation;
		}
	
		/// <summary>
		/// プロパティウィンドウメニューアイテムをクリックさせたとき実行されます。
		/// </summary>
		/// <param name="sender">イベント発生者</param>
		/// <param name="e">イベント情報</param>
		private void propertyWindowMenuItem_Click(object sender, System.EventArgs e)
		{
			// プロパティウィンドウ表示切替
			Log.Output( Log.LogType.INFO , LOGMYNAME , "propertyWindowMenuItem_Click" , "propertyWindow表示切替処理開始");
			UnitDebug.Write(LOGNAME, "propertyWindowMenuItem_Click", "コールされた");
			
			// As with the navigation pane, ViewEvent.PropertyWindow supplies the new display flag
			// and the check follows on the next opening.
			this.wkaDataField.DisplayPropertyPane = this.wkaDataField.ViewEvent.PropertyWindow;
		}

		/// <summary>
		/// 情報ウィンドウメニューアイテムをクリックさせたとき実行されます。
		/// </summary>
		/// <param name="sender">イベント発生者</param>
		/// <param name="e">イベント情報</param>
		private void informationWindowMenuItem_Click(object sender, System.EventArgs e)
		{
			// 情報ウィンドウ表示切替
			Log.Output( Log.LogType.INFO , LOGMYNAME , "informationWindowMenuItem_Click" , "informationWindow表示切替処理開始");
			UnitDebug.Write(LOGNAME, "informationWindowMenuItem_Click", "コールされた");
			
			// ViewEvent.InformationWindow supplies the information pane's display flag in the same
			// way.
			this.wkaDataField.DisplayInformationPane = this.wkaDataField.ViewEvent.InformationWindow;
		}

		/// <summary>
		/// 標準メニューアイテムをクリックさせたとき実行されます。
		/// </summary>
		/// <param name="sender">イベント発生者</param>
		/// <param name="e">イベント情報</param>
		private void standardToolbarMenuItem_Click(object sender, System.EventArgs e)
		{
			// 標準ツールバー表示切替
			Log.Output( Log.LogType.INFO , LOGMYNAME , "standardToolbarMenuItem_Click" , "StandartToolBar表示切替処理開始");
			UnitDebug.Write(LOGNAME, "standardToolbarMenuItem_Click", "コールされた");
			
			// 有効無効判定
			bool val = this.wkaDataField.ViewEvent.ToolBarStandard;
			// One value sets both the check mark and the toolbar's visibility, so the two cannot
			// differ after this click.
			this.standardMenuItem.Checked = val;
			this.StandardToolbar.Visible = val;
		}

		/// <summary>
		/// 編集メニューアイテムをクリックさせたとき実行されます。
		/// </summary>
		/// <param name="sender">イベント発生者</param>
		/// <param name="e">イベント情報</param>
		private void editToolbarMenuItem_Click(object sender, System.EventArgs e)
		{
			// 編集ツールバー表示切替
			Log.Output( Log.LogType.INFO , LOGMYNAME , "editToolbarMenuItem_Click" , "editToolbar表示切替処理開始");
			UnitDebug.Write(LOGNAME, "editToolbarMenuItem_Click", "コールされた");
			
			// 有効無効判定
			bool val = this.wkaDataField.ViewEvent.ToolBarEdit;
			// The edit toolbar uses the same pattern, with ToolBarEdit driving both the item's
			// check and the toolbar's Visible.
			this.editToolbarMenuItem.Checked = val;
			this.editToolbar.Visible = val;
		}

		/// <summary>
		/// メールFTPメニューアイテムをクリックさせたとき実行されます。
		/// </summary>
		/// <param name="sender">イベント発生者</param>
		/// <param name="e">イベント情報</param>
		private void emailFTPToolbarMenuItem_Click(object sender, System.EventArgs e)
		{
			// メールFTPツールバー表示切替
			Log.Output( Log.LogType.INFO , LOGMYNAME , "emailFTPToolbarMenuItem_Click" , "MailToolBar表示切替処理開始");
			UnitDebug.Write(LOGNAME, "emailFTPToolbarMenuItem_Click", "コールされた");
			
			// 有効無効判定
			bool val = this.wkaDataField.ViewEvent.ToolBarEMailFTP;
			// ToolBarEMailFTP drives the email/FTP check and MailToolbar's visibility together.
			this.emailFTPMenuItem.Checked = val;
			this.MailToolbar.Visible = val;
		}

		/// <summary>
		/// ツールバーのカスタムメニューアイテムをクリックさせたとき実行されます。
		/// </summary>
		/// <param name="sender">イベント発生者</param>
		/// <param name="e">イベント情報</param>
		private void toolBarCustomizeMenuItem_Click(object sender, System.EventArgs e)
		{
			// ツールバーカスタマイズ
			Log.Output( Log.LogType.INFO , LOGMYNAME , "toolBarCustomizeMenuItem_Click" , "ToolBarCustomize処理開始");
			UnitDebug.Write(LOGNAME, "toolBarCustomizeMenuItem_Click", "コールされた");
			
			// ドラッグアンドドロップに必要なツールバー情報の読み込み
			this.ReadEditToolbarInfo();
			// The three toolbar reads come before ToolBarCustomize, so the customize step starts
			// with current information for all three toolbars.
			this.ReadStandardToolbarInfo();
			this.ReadMailToolbarInfo();

			// ユーザー定義ツールバー処理
			this.wkaDataField.ViewEvent.ToolBarCustomize();
		}

		/// <summary>
		/// ステータスバーメニューアイテムをクリックさせたとき実行されます。
		/// </summary>
		/// <param name="sender">イベント発生者</param>
		/// <param name="e">イベント情報</param>
		private void statusBarMenuItem_Click(object sender, System.EventArgs e)
		{
			// ステータスバー表示切替
			Log.Output( Log.LogType.INFO , LOGMYNAME , "statusBarMenuItem_Click" , "StatusBar表示切替処理開始");
			UnitDebug.Write(LOGNAME, "statusBarMenuItem_Click", "コールされた");
			
			// 有効無効判定
			bool val = this.wkaDataField.ViewEvent.StatusBar;
			// The status bar check and dmStatusbar's visibility come from the same StatusBar
			// value.
			this.statusBarMenuItem.Checked = val;
			this.dmStatusbar.Visible = val;
		}

		/// <summary>
		/// 再生コントロールバーメニューアイテムをクリックさせたとき実行されます。
		/// </summary>
		/// <param name="sender">イベント発生者</param>
		/// <param name="e">イベント情報</param>
		private void playbackControlBarMenuItem_Click(object sender, System.EventArgs e)
		{
			// プレーヤーパネル表示切替
			Log.Output( Log.LogType.INFO , LOGMYNAME , "playbackControlBarMenuItem_Click" , "PlaybackControl表示切替処理開始");
			UnitDebug.Write(LOGNAME, "playbackControlBarMenuItem_Click", "コールされた");
			
			// Only the panel's visibility is set here. playbackControlBarMenuItem's check is
			// refreshed from playbackControlPanel.Visible when the View menu next opens.
			this.playbackControlPanel.Visible = this.wkaDataField.ViewEvent.PlaybackControlBar;
		}

		/// <summary>
		/// グリッドラインメニューアイテムをクリックさせたとき実行されます。
		/// </summary>
		/// <param name="sender">イベント発生者</param>
		/// <param name="e">イベント情報</param>
		private void gridlinesMenuItem_Click(object sender, System.EventArgs e)
		{
			// グリッド線表示切替
			Log.Output( Log.LogType.INFO , LOGMYNAME , "gridlinesMenuItem_Click" , "gridlines表示切替処理開始");
			UnitDebug.Write(LOGNAME, "gridlinesMenuItem_Click", "コールされた");
			
			// The same value goes to the menu check, the content list and the information pane, so
			// the grid lines of both lists stay in step.
			ContentsListPane contList = this.wkaDataField.ContentsListsGridlines;
			InformationPane infoPane = this.wkaDataField.InformationGridlines;
			bool val = this.wkaDataField.ViewEvent.Gridlines;
			this.gridlinesMenuItem.Checked = val;
			contList.GridLines = val;
			infoPane.GridLines = val;
		}

		/// <summary>
		/// 表示項目の設定メニューアイテムをクリックさせたとき実行されます。
		/// </summary>
		/// <param name="sender">イベント発生者</param>
		/// <param name="e">イベント情報</param>
		private void columnstToDisplayMenuItem_Click(object sender, System.EventArgs e)
		{
			// カラム表示切り替え処理
			Log.Output( Log.LogType.INFO , LOGMYNAME , "columnstToDisplayMenuItem_Click" , "columnsCustomize処理開始");
			UnitDebug.Write(LOGNAME, "columnstToDisplayMenuItem_Click", "コールされた");
			
			// The column display settings are edited inside ViewEvent; the sort menu picks up any
			// change because it is rebuilt from the settings on each opening.
			this.wkaDataField.ViewEvent.ColumnsToDisplay();
		}

		/// <summary>
		/// フィルターメニューアイテムをクリックさせたとき実行されます。
		/// </summary>
		/// <param name="sender">イベント発生者</param>
		/// <param name="e">イベント情報</param>
		private void filterOnOffMenuItem_Click(object sender, System.EventArgs e)
		{
			// フィルター切替
			Log.Output( Log.LogType.INFO , LOGMYNAME , "filterOnOffMenuItem_Click" , "filterOnOff切り替え処理開始");
			UnitDebug.Write(LOGNAME, "filterOnOffMenuItem_Click", "コールされた");
			
			// FilterOnOff becomes the 0/1 flag kept in OptionOtherData.uiFilter: true stores 1 and
			// false stores 0.
			bool val = this.wkaDataField.ViewEvent.FilterOnOff;

			if ( val == true )
			{
				OptionOtherData.uiFilter = 1;
			}
			else
			{
				OptionOtherData.uiFilter = 0;				
			}
			// ToolItem_Enable runs after the flag is written. The content list's filter button
			// handler is then called with this form as sender and empty event arguments, so the
			// list takes the same path as a click on its own filter button.
			ToolItem_Enable();
			this.wkaDataField.FileEvent.ContentList.filterOnOffButton_Click(this, new System.EventArgs());
		}

		/// <summary>
		/// インラインモードメニューアイテムをクリックさせたとき実行されます。
		/// </summary>
		/// <param name="sender">イベント発生者</param>
		/// <param name="e">イベント情報</param>
		private void inlineEditMenuItem_Click(object sender, System.EventArgs e)
		{
			// インラインエディット切替
			Log.Output( Log.LogType.INFO , LOGMYNAME , "inlineEditMenuItem_Click" , "InlineEditOn/Off切り替え処理開始");
			UnitDebug.Write(LOGNAME, "inlineEditMenuItem_Click", "コールされた");
			
			// InlineEdit becomes ContentList.InlineEditEnable, with 1 for true and 0 for false,
			// and then ToolItem_Enable runs.
			bool val = this.wkaDataField.ViewEvent.InlineEdit;

			if ( val == true )
			{
				this.wkaDataField.ViewEvent.ContentList.InlineEditEnable = 1;
			}
			else
			{
				this.wkaDataField.ViewEvent.ContentList.InlineEditEnable = 0;				
			}
			ToolItem_Enable();
		}

		/// <summary>
		/// WorkAreaからインラインモードが切り替えられたとき実行されます。
		/// </summary>
		/// <param name="sender">イベント発生者</param>
		/// <param name="e">イベント情報</param>
		private void ContentsInline_Click(object sender, System.EventArgs e)
		{
			// インラインエディット切替
			UnitDebug.Write(LOGNAME, "ContentsInline_Click", "コールされた");

			// This toggles the 0/1 flag, so 0 becomes 1 and 1 becomes 0. Any other value matches
			// neither branch and is left as it is, but ToolItem_Enable still runs.
			if ( this.wkaDataField.ViewEvent.ContentList.InlineEditEnable == 0 )
			{
				Log.Output( Log.LogType.INFO , LOGMYNAME , "ContentsInline_Click" , "WorkAreaから発生したInlineEditOn切り替え処理開始");
				this.wkaDataField.ViewEvent.ContentList.InlineEditEnable = 1;
			}
			else if ( this.wkaDataField.ViewEvent.ContentList.InlineEditEnable == 1 )
			{
				Log.Output( Log.LogType.INFO , LOGMYNAME , "ContentsInline_Click" , "WorkAreaから発生したInlineEditOff切り替え処理開始");
				this.wkaDataField.ViewEvent.ContentList.InlineEditEnable = 0;
			}
			ToolItem_Enable();
		}

		/// <summary>
		/// WorkAreaからフィルターが切り替えられたとき実行されます。
		/// </summary>
		/// <param name="sender">イベント発生者</param>
		/// <param name="e">イベント情報</param>
		private void ContentsFilter_Click(object sender, System.EventArgs e)
		{
			// フィルター切替
			UnitDebug.Write(LOGNAME, "ContentsFilter_Click", "コールされた");

			// This is the same toggle on OptionOtherData.uiFilter: 0 becomes 1, 1 becomes 0, and
			// other values are left unchanged. The log lines here carry the method name
			// filterOnOffMenuItem_Click.
			if ( OptionOtherData.uiFilter == 0 )
			{
				Log.Output( Log.LogType.INFO , LOGMYNAME , "filterOnOffMenuItem_Click" , "WorkAreaから発生したfilterOn切り替え処理開始");
				OptionOtherData.uiFilter = 1;
			}
			else if ( OptionOtherData.uiFilter == 1 )
			{
				Log.Output( Log.LogType.INFO , LOGMYNAME , "filterOnOffMenuItem_Click" , "WorkAreaから発生したfilterOff切り替え処理開始");
				OptionOtherData.uiFilter = 0;
			}
			ToolItem_Enable();
			// As in filterOnOffMenuItem_Click, the content list's filter button handler is called
			// next, so a switch from the work area and one from the menu end in the same call.
			this.wkaDataField.FileEvent.ContentList.filterOnOffButton_Click(this, new System.EventArgs());
		}

		/// <summary>
		/// 並び替えメニューのドロップダウンが開かれる場合に実行されます。
		/// 表示対象のカラムを順番に並べてメニュー項目に設定します。
		/// </summary>
		/// <param name="sender">イベント発生者</param>
		/// <param name="e">イベント情報</param>
		private void sortByMenuItem_DropDownOpening(object sender, System.EventArgs e)
		{
			// The drop-down and CustomToolList are both emptied first, so each opening rebuilds
			// the menu instead of adding a second copy of each column. After either early return
			// below, the menu stays empty.
			Log.Output( Log.LogType.INFO , LOGMYNAME , "sortByMenuItem_DropDownOpening" , "ソートする再配置する");

			//sortByMenuItemのを削除する
			this.sortByMenuItem.DropDownItems.Clear();
			//CustomToolListのクリアー
			this.CustomToolList.Clear();

			//選択しているフォルダの取得
			FolderReference folder = this.wkaDataField.ViewEvent.dictationTreeView.SelectedFolder;
			// Without a selected folder there is no folder type to look up column settings for.
			if( folder == null)
			{
				Log.Output( Log.LogType.INFO , LOGMYNAME , "sortByMenuItem_DropDownOpening" , "選択しているフォルダがない。リターン");
				return;
			}
			// Column settings are kept per folder type; GetMatchListItem searches this Hashtable
			// by column key.
			Hashtable items = UtilDataManager.GetInstance().GetListViewItems( folder.FolderType );

			if( items == null)
			{
				Log.Output( Log.LogType.ERROR , LOGMYNAME , "sortByMenuItem_DropDownOpening" , "フォルダに対して一致するリストがない。リターン");
				return;
			}
			//ビジュアルをすべて取得
			//これは、DSSDataGridView.colXXXXに対応しています。
			DSSDataGridView.VisibleType[] fullList = DSSDataGridView.GetVisibleTable( folder.FolderType );

			//
			//表示対象のカラムからメニュー項目を作成する。
			//
			for(int i = 0 ; i < DSSDataGridView.ColumnKeyLength ; i++)
			{
				// fullList, the resource IDs and the column keys share the position i. A NONE
				// entry means the column is not shown for this folder type, so no menu item is
				// made for it.
				if( fullList[i] == DSSDataGridView.VisibleType.NONE)
					continue;

				int resourceID		= DSSDataGridView.GetResourceID(i);
				string resourceStr	= Glossary.GetString( resourceID );
				string key			= DSSDataGridView.GetColumnKey( i );
				// A column that has no matching settings item is skipped.
				OptionManagement.UsrWcMainWindowListItem item = DSSDataGridView.GetMatchListItem(items , key);
				if( item == null)
					continue;

				// Column 0 is shown only for network folders and the folders of a connected device
				// (recorder or external storage). For every other folder it is left out, whatever its
				// uiEnabled value.
				if( i == 0)
				{
					// TargetPath is checked for null before its PathIs goes to
					// FileOperation.IsDeviceFolder, and for a network folder the device check is
					// not evaluated at all. uiEnabled is consulted only for columns other than 0.
					if(	
						folder.IsNetworkFolder					|| 
						(folder.TargetPath != null && FileOperation.IsDeviceFolder(folder.TargetPath.PathIs))	)
					{
						//これらのフォルダでは先頭カラムを表示する
					}
					else
					{
						continue;
					}
				}
				else
				{
					//使用OFFのカラムは表示をしない。
					if(item.uiEnabled == 0)
					{
						continue;
					}
				}
				// Each item keeps its position as ColumnType, its key and its stored uiOrder.
				// sortByDropDownItem_Click later sorts by ColumnType and records ColumnKey.
				CustomToolStlipMenuItem newItem			= new CustomToolStlipMenuItem();
				newItem.Text							= resourceStr;
				newItem.ColumnType						= (DSSDataGridView.ColumnType)i;
				newItem.Click							+= new EventHandler(sortByDropDownItem_Click);
				newItem.Order							= (int)item.uiOrder;
				newItem.ColumnKey						= key;
				CustomToolList.Add(newItem);
			}
			//順番に再配置する
			ColumnOrderSort comparer = new ColumnOrderSort();
			// The ColumnOrderSort comparer orders CustomToolList before any item is added, so
			// drop-down position i holds CustomToolList[i] and the read-back below finds the same
			// item.
			CustomToolList.Sort(comparer);
			// The folder type's list view settings hold, in strSortInfoTarget, the key of the
			// column the list was last sorted by.
			OptionManagement.UsrWcMainWindowListView view = UtilDataManager.GetInstance().GetUsrMainWindowListViews(folder.FolderType);
			//
			for(int i = 0 ; i < CustomToolList.Count ; i++)
			{
				this.sortByMenuItem.DropDownItems.Add( CustomToolList[i] );
				CustomToolStlipMenuItem subTasukuamenu = (this.sortByMenuItem.DropDownItems[i] as CustomToolStlipMenuItem);
				// Only the item whose ColumnKey equals strSortInfoTarget is checked here. For
				// example, if the stored key belongs to the third added item, that item alone gets
				// a check from this loop.
				if( subTasukuamenu != null && subTasukuamenu.ColumnKey == view.strSortInfoTarget)
				{
					subTasukuamenu.Checked			= true;

				}

			}


		}

		/// <summary>
		/// ソートメニューアイテムドロップダウン項目をクリックさせたとき実行されます。
		/// </summary>
		/// <param name="sender">イベント発生者</param>
		/// <param name="e">イベント情報</param>
		private void sortByDropDownItem_Click(object sender, System.EventArgs e)
		{
			// The click is ignored when no folder is selected, because the sort setting to update
			// belongs to that folder's type.
			Log.Output( Log.LogType.INFO , LOGMYNAME , "sortByDropDownItem_Click" , "ソート処理実行");
			//選択しているフォルダの取得
			FolderReference folder = this.wkaDataField.ViewEvent.dictationTreeView.SelectedFolder;
			if( folder == null )
			{
				Log.Output( Log.LogType.INFO , LOGMYNAME , "sortByDropDownItem_Click" , "選択しているフォルダがない。リターン");
				return;
			}
			OptionManagement.UsrWcMainWindowListView view = UtilDataManager.GetInstance().GetUsrMainWindowListViews(folder.FolderType);
			// Writing the clicked item's ColumnKey into the settings is what makes
			// sortByMenuItem_DropDownOpening check this item on the next opening.
			view.strSortInfoTarget = ((CustomToolStlipMenuItem)(sender)).ColumnKey;
			// The cast of sender relies on this handler being attached to the
			// CustomToolStlipMenuItem items built in sortByMenuItem_DropDownOpening. The list is
			// sorted by the ColumnType set there from the column's position.
			this.wkaDataField.ViewEvent.ContentList.Sort( ((CustomToolStlipMenuItem)(sender)).ColumnType );
		}

		/// <summary>
		/// リフレッシュメニューアイテムをクリックさせたとき実行されます。
		/// </summary>
		/// <param name="sender">イベント発生者</param>
		/// <param name="e">イベント情報</param>
		private void refreshMenuItem_Click(object sender, System.EventArgs e)
		{
			// ファイルリフレッシュ
			Log.Output( Log.LogType.INFO , LOGMYNAME , "refreshMenuItem" , "リフレッシュ処理実行");
			UnitDebug.Write(LOGNAME, "refreshMenuItem_Click", "コールされた");

			// Refresh reloads the content through ViewEvent; this form updates none of its own
			// controls.
			this.wkaDataField.ViewEvent.Refresh();
		}
		#endregion
		#region Playメニュー

		/*---------------------------------------------------------*/
		/*                        Playメニュー                     */
		/*---------------------------------------------------------*/

		/// <summary>
		/// Playメニューのドロップダウンが開かれた場合に実行されます。
		/// </summary>
		/// <param name="sender">イベント発生者</param>
		/// <param name="e">イベント情報</param>
		private void playMenuItem_DropDownOpened(object sender, System.EventArgs e)
		{
			// プレイメニューの状態取得
			Log.Output( Log.LogType.INFO , LOGMYNAME , "playMenuItem_DropDownOpened" , "PlayMenu有効無効チェック");

			// 有効無効判定
			this.playStopMenuItem.Enabled = this.wkaDataField.PlayEvent.PlayStopCheck();
			// Every Enabled flag is recomputed from PlayEvent each time the menu opens, so the
			// items follow the current playback state.
			this.fastForwardMenuItem.Enabled = this.wkaDataField.PlayEvent.FastForwardCheck();
			this.rewindMenuItem.Enabled = this.wkaDataField.PlayEvent.RewindCheck();
			this.nextIndexMarkMenuItem.Enabled = this.wkaDataField.PlayEvent.NextIndexMarkCheck();
			this.previousIndexMarkMenuItem.Enabled = this.wkaDataField.PlayEvent.PreviousIndexMarkCheck();
			this.volumedownMenuItem.Enabled = this.wkaDataField.PlayEvent.VolumeDownCheck();
			this.volumeupMenuItem.Enabled = this.wkaDataField.PlayEvent.VolumeUpCheck();
			this.speedupMenuItem.Enabled = this.wkaDataField.PlayEvent.SpeedUpCheck();
			this.speeddownMenuItem.Enabled = this.wkaDataField.PlayEvent.SpeedDownCheck();
			this.toneupMenuItem.Enabled = this.wkaDataField.PlayEvent.ToneUpCheck();
			this.tonedownMenuItem.Enabled = this.wkaDataField.PlayEvent.ToneDownCheck();
			this.noiseOffMenuItem.Enabled = this.wkaDataField.PlayEvent.NoiseUpCheck();
			this.noiseOneMenuItem.Enabled = this.wkaDataField.PlayEvent.NoiseDownCheck();
			this.insertIndexMarkMenuItem.Enabled = this.wkaDataField.PlayEvent.InsertIndexMarkCheck();
			this.deleteIndexMarkMenuItem.Enabled = this.wkaDataField.PlayEvent.DeleteIndexMarkCheck();
			this.viewAllIndexMarkMenuItem.Enabled = this.wkaDataField.PlayEvent.ViewAllIndexMarkCheck();
			this.nextVerbalCommentMenuItem.Enabled = this.wkaDataField.PlayEvent.NextVerbalCommentCheck();
			this.previousVerbalCommentMenuItem.Enabled = this.wkaDataField.PlayEvent.PreviousVerbalCommentCheck();
			this.dictationInstructionCommentModeMenuItem.Enabled = this.wkaDataField.PlayEvent.DictationInstructionCheck();
			this.introScanMenuItem.Enabled = this.wkaDataField.PlayEvent.IntroScanCheck();

			//通常をナシにして、それ
			//以外を見つけたら、チェック版に開放する
			this.noiseOffMenuItem.Checked = false;
			this.noiseOneMenuItem.Checked = false;
			this.noiseTwoMenuItem.Checked = false;
			this.noiseThreeMenuItem.Checked = false;
			// All four noise items are cleared first so that exactly one ends up checked.
			// NoiseValue 1, 2 and 3 check the items One, Two and Three, and any other value, for
			// example 0 or 4, checks noiseOffMenuItem.
			if( this.wkaDataField.PlayEvent.PlayButtonEventOperation.ButtonInterface.NoiseValue == 1)
			{
				this.noiseOneMenuItem.Checked = true;
			}
			else if( this.wkaDataField.PlayEvent.PlayButtonEventOperation.ButtonInterface.NoiseValue == 2 )
			{
				this.noiseTwoMenuItem.Checked = true;
			}
			else if( this.wkaDataField.PlayEvent.PlayButtonEventOperation.ButtonInterface.NoiseValue == 3 )
			{
				this.noiseThreeMenuItem.Checked = true;
			}
			else
			{
				this.noiseOffMenuItem.Checked = true;
			}


		}

		/// <summary>
		/// プレイストップメニューアイテムをクリックさせたとき実行されます。
		/// </summary>
		/// <param name="sender">イベント発生者</param>
		/// <param name="e">イベント情報</param>
		private void playStopMenuItem_Click(object sender, System.EventArgs e)
		{
			// プレイストップ
			Log.Output( Log.LogType.INFO , LOGMYNAME , "playStopMenuItem_Click" , "PlayStop処理開始");
			UnitDebug.Write(LOGNAME, "playStopMenuItem_Click", "コールされた");
			
			// No availability check is made here. Whether the item could be clicked was decided by
			// the Enabled flags set in playMenuItem_DropDownOpened.
			this.wkaDataField.PlayEvent.PlayStop();
		}

		/// <summary>
		/// 早送りメニューアイテムをクリックさせたとき実行されます。
		/// </summary>
		/// <param name="sender">イベント発生者</param>
		/// <param name="e">イベント情報</param>
		private void fastForwardMenuItem_Click(object sender, System.EventArgs e)
		{
			// FastForward
			// 早送り
			Log.Output( Log.LogType.INFO , LOGMYNAME , "fastForwardMenuItem_Click" , "早送り処理開始");
			UnitDebug.Write(LOGNAME, "fastForwardMenuItem_Click", "コールされた");
			
			// Fast forward is relayed to PlayEvent just as play/stop is, with availability taken
			// from FastForwardCheck when the menu opened.
			this.wkaDataField.PlayEvent.FastForward();
		}

		/// <summary>
		/// 巻き戻しメニューアイテムをクリックさせたとき実行されます。
		/// </summary>
		/// <param name="sender">イベント発生者</param>
		/// <param name="e">イベント情報</param>
		private void rewindMenuItem_Click(object sender, System.EventArgs e)
		{
			// Rewind
			// 巻き戻し
			Log.Output( Log.LogType.INFO , LOGMYNAME , "rewindMenuItem_Click" , "巻き戻し処理開始");
			UnitDebug.Write(LOGNAME, "rewindMenuItem_Click", "コールされた");
			
			// Rewind follows the same pattern, with availability taken from RewindCheck.
			this.wkaDataField.PlayEvent.Rewind();
		}

		/// <summary>
		/// 次のインデックスメニューアイテムをクリックさせたとき実行されます。
		/// </summary>
		/// <param name="sender">イベント発生者</param>
		/// <param name="e">イベント情報</param>
		private void nextIndexMarkMenuItem_Click(object sender, System.EventArgs e)
		{
			// NextIndexMark
			// 次のインデックスマーク
			Log.Output( Log.LogType.INFO , LOGMYNAME , "nextIndexMarkMenuItem_Click" , "NextIndexMark処理開始");
			UnitDebug.Write(LOGNAME, "nextIndexMarkMenuItem_Click", "コールされた");
			
			// Moving between index marks is done inside PlayEvent; unlike insert and delete, the
			// index buttons are not refreshed afterwards.
			this.wkaDataField.PlayEvent.NextIndexMark();
		}

		/// <summary>
		/// 前のインデックスメニューアイテムをクリックさせたとき実行されます。
		/// </summary>
		/// <param name="sender">イベント発生者</param>
		/// <param name="e">イベント情報</param>
		private void previousIndexMarkMenuItem_Click(object sender, System.EventArgs e)
		{
			// PreviousIndexMark
			// 前のインデックスマーク
			Log.Output( Log.LogType.INFO , LOGMYNAME , "previousIndexMarkMenuItem_Click" , "PreviousIndexMark処理開始");
			UnitDebug.Write(LOGNAME, "previousIndexMarkMenuItem_Click", "コールされた");
			
			this.wkaDataField.PlayEvent.PreviousIndexMark();
		}

		/// <summary>
		/// Refreshes the insert, delete and view-all index buttons after a mark is added or
		/// removed, each from a query on the playback objects. Its log calls use the class name
		/// PlaybackControlWindow rather than LOGMYNAME.
		/// </summary>
		private void SetIndexButtonStatus()
		{
			bool index_flag = false;

			//インデックスマーク操作処理フラグ取得
			index_flag = this.wkaDataField.PlayEvent.PlayButtonEventOperation.IsExecuteAddIndexMark();
			if (index_flag)
			{
				Log.Output( Log.LogType.INFO , "PlaybackControlWindow" , "SetIndexButtonStatus" , "インデックスマークの追加が可能です。" );
				this.InsertIndexButton.Enabled = true;
			}
			else
			{
				Log.Output( Log.LogType.INFO , "PlaybackControlWindow" , "SetIndexButtonStatus" , "インデックスマークの追加が不可能です。" );
				this.InsertIndexButton.Enabled = false;
			}

			//インデックスマーク操作処理フラグ取得
			index_flag = this.wkaDataField.PlayEvent.PlayButtonEventOperation.IsExecuteRemoveIndexMark();
			// The delete button follows the same rule as the insert button, using
			// IsExecuteRemoveIndexMark.
			if (index_flag)
			{
				Log.Output( Log.LogType.INFO , "PlaybackControlWindow" , "SetIndexButtonStatus" , "インデックスマークの削除が可能です。" );
				this.DeleteIndexButton.Enabled = true;
			}
			else
			{
				Log.Output( Log.LogType.INFO , "PlaybackControlWindow" , "SetIndexButtonStatus" , "インデックスマークの削除が不可能です。" );
				this.DeleteIndexButton.Enabled = false;
			}

			//全インデックスマークを表示する　機能チェック
			bool bl = this.wkaDataField.PlayEvent.ViewAllIndexMarkCheck();
			// ViewAllIndexButton is assigned only when its state differs, while the insert and
			// delete buttons are assigned on every call.
			if ( bl != this.ViewAllIndexButton.Enabled)
			{
				this.ViewAllIndexButton.Enabled = bl;
			}
		}
		/// <summary>
		/// インデックスマーク挿入メニューアイテムをクリックさせたとき実行されます。
		/// </summary>
		/// <param name="sender">イベント発生者</param>
		/// <param name="e">イベント情報</param>
		private void insertIndexMarkMenuItem_Click(object sender, System.EventArgs e)
		{
			// InsertIndexMark
			// インデックスマークを挿入する
			Log.Output( Log.LogType.INFO , LOGMYNAME , "insertIndexMarkMenuItem_Click" , "InsertIndexMark処理開始");
			UnitDebug.Write(LOGNAME, "insertIndexMarkMenuItem_Click", "コールされた");
			
			this.wkaDataField.PlayEvent.InsertIndexMark();
			// The buttons are refreshed after the mark is inserted, so they reflect the set of
			// marks after the change.
			SetIndexButtonStatus();
		}
		/// <summary>
		/// インデックスマーク削除メニューアイテムをクリックさせたとき実行されます。
		/// </summary>
		/// <param name="sender">イベント発生者</param>
		/// <param name="e">イベント情報</param>
		private void deleteIndexMarkMenuItem_Click(object sender, System.EventArgs e)
		{
			Log.Output( Log.LogType.INFO , LOGMYNAME , "deleteIndexMarkMenuItem_Click" , "deleteIndexMark処理開始");
			UnitDebug.Write(LOGNAME, "deleteIndexMarkMenuItem_Click", "コールされた");
			
			this.wkaDataField.PlayEvent.DeleteIndexMark();
			// The buttons are refreshed after the deletion in the same way, so a removed last mark
			// can disable the delete button.
			SetIndexButtonStatus();
		}
		#endregion
		#endregion
	}
}

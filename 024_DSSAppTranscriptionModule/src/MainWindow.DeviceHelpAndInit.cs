/*
 * Connects the main window's menus, grids, tree and playback-connection events to the shared
 * wkaDataField object, and loads and saves the window layout. Most menu handlers log a trace line
 * and then pass the request to one of wkaDataField's event helpers (DeviceEvent, WorkGroupEvent,
 * HelpEvent). The Workgroup and Help menus decide which of their items are enabled each time they
 * open, and MenuItem_DropDownClosed turns every item back on when a menu closes. Init applies the
 * saved optionMainData to the window position, toolbars and panes. Terminate writes the live state
 * back into the same object, so the two methods must use the same encodings.
 * MergeLicenseServerInfo reconciles the workgroup license-server settings with the registry.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.Reflection;
using System.Drawing;

using DSS.GUIResourceLib;
using DSS.FileOperationLib;
using DSS.DeviceOperation;
using DSS.GUIControlLib;
using DSS.UtilityLib;

using Microsoft.Win32;

using OptionManagement;
using FolderType = DSS.FileOperationLib.FolderType;

namespace DSS.App.TranscriptionModule
{
	using Log = DSS.GUIControlLib.Log;
	/// <summary>
	/// アプリケーションのメインフォームクラスです。
	/// </summary>
	public partial class MainWindow : Form
	{
		#region フォルダ選択メニュー関連の処理

		/// <summary>
		/// downloadFolderBMenuItemのClickイベントです。
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">付属のイベント引数</param>
		private void downloadFolderBMenuItem_Click( object sender, EventArgs e )
		{
			Log.Output( Log.LogType.trace, "Transcription.MainWindow", "downloadFolderBMenuItem_Click", "DownloadFolderB 処理開始" );
			UnitDebug.Write( "TMMainWindow", "downloadFolderBMenuItem_Click", "コールされた", true, null  );
			// Each folder-download handler differs only in the FolderType it passes; all of them
			// pass null as the second argument to DownloadFolder.
			wkaDataField.DeviceEvent.DownloadFolder( FolderType.FolderB, null );
		}

		/// <summary>
		/// downloadFolderCMenuItemのClickイベントです。
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">付属のイベント引数</param>
		private void downloadFolderCMenuItem_Click( object sender, EventArgs e )
		{
			Log.Output( Log.LogType.trace, "Transcription.MainWindow", "downloadFolderCMenuItem_Click", "DownloadFolderC 処理開始" );
			UnitDebug.Write( "TMMainWindow", "downloadFolderCMenuItem_Click", "コールされた", true, null  );
			wkaDataField.DeviceEvent.DownloadFolder( FolderType.FolderC, null );
		}

		/// <summary>
		/// downloadFolderDMenuItemのClickイベントです。
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">付属のイベント引数</param>
		private void downloadFolderDMenuItem_Click( object sender, EventArgs e )
		{
			Log.Output( Log.LogType.trace, "Transcription.MainWindow", "downloadFolderDMenuItem_Click", "DownloadFolderD 処理開始" );
			UnitDebug.Write( "TMMainWindow", "downloadFolderDMenuItem_Click", "コールされた", true, null  );
			wkaDataField.DeviceEvent.DownloadFolder( FolderType.FolderD, null );
		}

		/// <summary>
		/// downloadFolderEMenuItemのClickイベントです。
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">付属のイベント引数</param>
		private void downloadFolderEMenuItem_Click( object sender, EventArgs e )
		{
			Log.Output( Log.LogType.trace, "Transcription.MainWindow", "downloadFolderEMenuItem_Click", "DownloadFolderE 処理開始" );
			UnitDebug.Write( "TMMainWindow", "downloadFolderEMenuItem_Click", "コールされた", true, null  );
			wkaDataField.DeviceEvent.DownloadFolder( FolderType.FolderE, null );
		}

		/// <summary>
		/// downloadFolderFMenuItemのClickイベントです。
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">付属のイベント引数</param>
		private void downloadFolderFMenuItem_Click( object sender, EventArgs e )
		{
			Log.Output( Log.LogType.trace, "Transcription.MainWindow", "downloadFolderFMenuItem_Click", "DownloadFolderF 処理開始" );
			UnitDebug.Write( "TMMainWindow", "downloadFolderFMenuItem_Click", "コールされた", true, null  );
			wkaDataField.DeviceEvent.DownloadFolder( FolderType.FolderF, null );
		}

		/// <summary>
		/// downloadFolderGMenuItemのClickイベントです。
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">付属のイベント引数</param>
		private void downloadFolderGMenuItem_Click( object sender, EventArgs e )
		{
			Log.Output( Log.LogType.trace, "Transcription.MainWindow", "downloadFolderGMenuItem_Click", "DownloadFolderG 処理開始" );
			UnitDebug.Write( "TMMainWindow", "downloadFolderGMenuItem_Click", "コールされた", true, null  );
			wkaDataField.DeviceEvent.DownloadFolder( FolderType.FolderG, null );
		}
		#endregion

		/// <summary>
		/// downloadAllMenuItemのClickイベントです。
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">付属のイベント引数</param>
		private void downloadAllMenuItem_Click( object sender, EventArgs e )
		{
			Log.Output( Log.LogType.trace, "Transcription.MainWindow", "downloadAllMenuItem_Click", "DownloadAll 処理開始" );
			UnitDebug.Write( "TMMainWindow", "downloadAllMenuItem_Click", "コールされた", true, null  );
			// Like the per-folder handlers, DownloadAll is called with null; selection-based
			// downloads and uploads take no argument and use whatever DeviceEvent considers
			// selected.
			wkaDataField.DeviceEvent.DownloadAll( null );
		}

		/// <summary>
		/// downloadSelectedFilesMenuItemのClickイベントです。
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">付属のイベント引数</param>
		private void downloadSelectedFilesMenuItem_Click( object sender, EventArgs e )
		{
			Log.Output( Log.LogType.trace, "Transcription.MainWindow", "downloadSelectedFilesMenuItem_Click", "DownloadSelectedFiles 処理開始" );
			UnitDebug.Write( "TMMainWindow", "downloadSelectedFilesMenuItem_Click", "コールされた", true, null  );
			wkaDataField.DeviceEvent.DownloadSelectedFiles();
		}

		/// <summary>
		/// UploadSelectedFilesMenuItemのClickイベントです。
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">付属のイベント引数</param>
		private void uploadSelectedFilesMenuItem_Click( object sender, EventArgs e )
		{
			Log.Output( Log.LogType.trace, "Transcription.MainWindow", "uploadSelectedFilesMenuItem_Click", "uploadSelectedFiles 処理開始" );
			UnitDebug.Write( "TMMainWindow", "uploadSelectedFilesMenuItem_Click", "コールされた", true, null  );
			wkaDataField.DeviceEvent.UploadFiles();
		}

		/// <summary>
		/// syncronizeDateTimeMenuItemのClickイベントです。
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">付属のイベント引数</param>
		private void syncronizeDateTimeMenuItem_Click( object sender, EventArgs e )
		{
			Log.Output( Log.LogType.trace, "Transcription.MainWindow", "syncronizeDateTimeMenuItem_Click", "syncronizeDateTime 処理開始" );
			UnitDebug.Write( "TMMainWindow", "syncronizeDateTimeMenuItem_Click", "コールされた", true, null  );
			wkaDataField.DeviceEvent.Synchronize();
		}

		/// <summary>
		/// changeStorageMediaMenuItemのClickイベントです。
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">付属のイベント引数</param>
		private void changeStorageMediaMenuItem_Click( object sender, EventArgs e )
		{
			Log.Output( Log.LogType.trace, "Transcription.MainWindow", "changeStorageMediaMenuItem_Click", "ChangeStorageMedia 処理開始" );
			wkaDataField.DeviceEvent.ChangeStorage();
		}

		/// <summary>
		/// footSwitchMenuItemのClickイベントです。
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">付属のイベント引数</param>
		private void footSwitchMenuItem_Click( object sender, EventArgs e )
		{
			Log.Output( Log.LogType.trace, "Transcription.MainWindow", "footSwitchMenuItem_Click", "footSwitch(Option) 処理開始" );
			UnitDebug.Write( "TMMainWindow", "footSwitchMenuItem_Click", "コールされた", true, null  );
			wkaDataField.DeviceEvent.Deviceset();
		}

		/// <summary>
		/// workgroupMenuItemのDropDownOpenedイベントです。
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">付属のイベント引数</param>
		private void workgroupMenuItem_DropDownOpened( object sender, EventArgs e )
		{
			Log.Output( Log.LogType.trace, "DictationModule.MainWindow", "workgroupMenuItem_Click", "WorkgroupMenu有効無効チェック開始" );

			// These checks run every time the drop-down opens, so the enabled state follows the
			// current workgroup conditions. MenuItem_DropDownClosed re-enables everything when the
			// menu closes, and the next opening computes the state again.
			changeRepositoryMenuItem.Enabled = wkaDataField.WorkGroupEvent.ChangeRepositoryCheck();
			changeLicenseServerMenuItem.Enabled = wkaDataField.WorkGroupEvent.ChangeLicenseServerCheck();
		}

		/// <summary>
		/// changeRepositoryMenuItemのClickイベントです。
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">付属のイベント引数</param>
		private void changeRepositoryMenuItem_Click( object sender, EventArgs e )
		{
			Log.Output( Log.LogType.trace, "DictationModule.MainWindow", "changeRepositoryMenuItem_Click", "ChangeRepository処理開始" );
			wkaDataField.WorkGroupEvent.ChangeRepository();
		}

		/// <summary>
		/// changeLicenseServerMenuItemのClickイベントです。
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">付属のイベント引数</param>
		private void changeLicenseServerMenuItem_Click( object sender, EventArgs e )
		{
			Log.Output( Log.LogType.trace, "DictationModule.MainWindow", "changeRepositoryMenuItem_Click", "ChangeLicenseServer処理開始" );
			wkaDataField.WorkGroupEvent.ChangeLicenseServer();
		}

		/// <summary>
		/// helpMenuItemのdropdownOpend変更
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">付属のイベント引数</param>
		private void helpMenuItem_DropDownOpened( object sender, EventArgs e )
		{
			// The update item is enabled or disabled on each opening of the Help menu, following
			// the same open-check and close-reset pattern as the Workgroup menu.
			bool ret = wkaDataField.HelpEvent.UpdatesDictationModuleCheck();
			helpCheckUpdate.Enabled = ret;
		}
		/// <summary>
		/// contentsMenuItemのClickイベントです。
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">付属のイベント引数</param>
		private void contentsMenuItem_Click( object sender, EventArgs e )
		{
			Log.Output( Log.LogType.trace, "Transcription.MainWindow", "contentsMenuItem_Click", "Contents 処理開始" );
			UnitDebug.Write( "TMMainWindow", "contentsMenuItem_Click", "コールされた", true, null  );
			wkaDataField.ContentsHelp();
		}

		/// <summary>
		/// trademarksMenuItemのClickイベントです。
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">付属のイベント引数</param>
		private void trademarksMenuItem_Click( object sender, EventArgs e )
		{
			try
			{
				Log.Output( Log.LogType.trace, "Transcription.MainWindow", "trademarksMenuItem_Click", "Trademarks情報表示処理開始" );
				UnitDebug.Write( "TMMainWindow", "trademarksMenuItem_Click", "コールされた", true, null  );
				// Any exception from opening the document is logged here, not thrown, so a missing
				// file or viewer does not stop the window.
				ShowTrademarks();
			}
			catch ( Exception ex )
			{
				Log.Output( Log.LogType.error, "Transcription.MainWindow", "trademarksMenuItem_Click", ex.Message, ex );
			}
		}

		/// <summary>
		/// thirdPartySoftwareMenuItemのClickイベントです。
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">付属のイベント引数</param>
		private void thirdPartySoftwareMenuItem_Click( object sender, EventArgs e )
		{
			try
			{
				Log.Output( Log.LogType.trace, "Transcription.MainWindow", "thirdPartySoftwareMenuItem_Click", "Third Party Software情報表示処理開始" );
				UnitDebug.Write( "TMMainWindow", "thirdPartySoftwareMenuItem_Click", "コールされた", true, null  );
				// The same catch-and-log handling as the trademarks handler applies to the
				// third-party notice.
				ShowThirdPartySoftware();
			}
			catch ( Exception ex )
			{
				Log.Output( Log.LogType.error, "Transcription.MainWindow", "thirdPartySoftwareMenuItem_Click", ex.Message, ex );
			}
		}
		/// <summary>
		/// バージョン情報を表示することを処理してます。
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">付属のイベント引数</param>
		private void aboutTranscriptionModuleMenuItem_Click( object sender, EventArgs e )
		{
			Log.Output( Log.LogType.trace, "Transcription.MainWindow", "aboutTranscriptionModuleMenuItem_Click", "バージョン情報を表示する処理開始" );
			UnitDebug.Write( "TMMainWindow", "aboutTranscriptionModuleMenuItem_Click", "コールされた", true, null  );
			wkaDataField.HelpEvent.AboutTranscriptionModule();
		}

		/// <summary>
		/// helpCheckUpdateのClickイベントです。
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">付属のイベント引数</param>
		private void helpCheckUpdate_Click( Object sender, EventArgs e )
		{
			Log.Output( Log.LogType.trace, "Transcription.MainWindow", "helpCheckUpdate_Click", "アプリケーションアップデート処理開始" );
			wkaDataField.HelpEvent.UpdatesDictationModule();
		}

		/// <summary>
		/// トップメニュー配下の項目をすべて選択可能にする
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">付属のイベント引数</param>
		private void MenuItem_DropDownClosed( object sender, EventArgs e )
		{
			// Only a ToolStripMenuItem sender is handled; any other sender type is ignored.
			ToolStripMenuItem topMenuItem = sender as ToolStripMenuItem;
			if ( topMenuItem == null )
			{
				return;
			}
			// Re-enabling on close undoes the per-opening checks made in the DropDownOpened
			// handlers, so no item stays disabled between openings.
			AllItemEnable( topMenuItem.DropDownItems );
		}

		/// <summary>
		/// DropDownItemにある全項目をEnableにするメソッド
		/// </summary>
		/// <param name="collection">有効にするItemの集合</param>
		/// <remarks>再帰的に実行されます。</remarks>
		private void AllItemEnable( ToolStripItemCollection collection )
		{
			// A null collection ends the recursion.
			if ( collection == null )
			{
				return;
			}

			ToolStripMenuItem item;
			// Item全部
			foreach ( object obj in collection )
			{
				// Separator
				if ( obj is ToolStripSeparator )
				{
					// Separators have no enabled state that matters for the menu and are skipped.
					continue;
				}

				// Items that are neither separators nor ToolStripMenuItem (other ToolStripItem
				// kinds) are left unchanged.
				item = obj as ToolStripMenuItem;
				if ( item != null )
				{
					item.Enabled = true;

					// 子要素があるなら子要素も処理
					if ( item.DropDownItems != null && item.DropDownItems.Count > 0 )
					{
						// Recursion descends into each submenu that has items, so nested menus of
						// any depth are re-enabled.
						AllItemEnable( item.DropDownItems );
					}
				}
			}

		}

		/// <summary>
		/// dataGridView1_CellClickのClickイベントです。
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">付属のイベント引数</param>
		/// <remarks>フォルダ内にある一覧セル単位にクリックした時に呼ばれる</remarks>
		private void MainWindow_CellClick( object sender, DataGridViewCellEventArgs e )
		{
			UnitDebug.Write( "TMMainWindow", "MainWindow_CellClick", "コールされた", true, null  );
			DSSDataGridView dataGridView = sender as DSSDataGridView;

			// A click on the grid that is already the current view is ignored while the
			// information pane does not have focus, so the title is not rebuilt for the view
			// already shown.
			if ( dataGridView != null && !wkaDataField.InformationGridlines.FocusedPane && wkaDataField.InformationGridlines.CurrentView == dataGridView )
			{
				return;
			}

			// When the information pane has focus, the title is updated only if it is showing its
			// List view; other information views leave the title alone.
			if ( wkaDataField.InformationGridlines.FocusedPane && wkaDataField.InformationGridlines.CurrentVisibleInformationView != InformationPane.InformaionViewType.List )
			{
				return;
			}

			// Unlike DSSTreeView_AfterSelect, there is no empty check on the path here, so an
			// empty path leaves a title that ends in " - ".
			string path = wkaDataField.GetVirtualSelectedItmPath( sender, e );

			StringBuilder sb = new StringBuilder();
			sb.Append( GetTitleBaseString() );
			sb.Append( " - " );
			sb.Append( path );

			// The title is built as the base title, " - " and the path; for example a base of
			// "App" and a path of "Folder A" gives "App - Folder A".
			this.Text = sb.ToString();
			Log.Output( Log.LogType.trace, "TranscriptionModule.MainWindow", "MainWindow_CellClick", "リストビューが切り替わったのでテキストを変更する.path({0})", sb.ToString() );
		}

		/// <summary>
		/// dataGridView1_SelectionChanged
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">付属のイベント引数</param>
		/// <remarks>リストの選択が変わったら呼ばれる</remarks>
		private void MainWindow_SelectionChanged( object sender, EventArgs e )
		{
			UnitDebug.Write( "DMMainWindow", "MainWindow_SelectionChanged", "コールされた", true, null  );
			DSSDataGridView dataGridView = sender as DSSDataGridView;
			if ( dataGridView == null )
			{
				return;
			}
			// The status bar is not reset while an intro scan is running, so the scan's own status
			// display is not overwritten by selection changes.
			if ( !this.wkaDataField.PlayEvent.IntroScanFlag )
			{
				this.tmStatusbar.SetDefaultStatus( dataGridView );
			}
		}

		private void wkaDataField_StatusBarChange( object sender, ItemStatusChangedEventArgs e )
		{
			// The status bar is refreshed from whichever view wkaDataField reports as current, not
			// from the sender; with no current view nothing changes.
			DSSDataGridView currentView = wkaDataField.GetCurrentView();

			if ( currentView == null )
			{
				return;
			}
			tmStatusbar.SetDefaultStatus( currentView );
		}

		/// <summary>
		/// DSSTreeView_AfterSelect
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">付属のイベント引数</param>
		/// <remarks>ツリービューのノードが選択されると発生</remarks>
		private void DSSTreeView_AfterSelect( object sender, TreeViewEventArgs e )
		{
			UnitDebug.Write( "TMMainWindow", "DSSTreeView_AfterSelect", "コールされた", true, null  );
			string path = wkaDataField.GetVirtualSelectedItmPath( sender, e );
			StringBuilder sb;

			// The title changes only for a non-empty path; otherwise the previous title stays.
			if ( !String.IsNullOrEmpty( path ) )
			{
				sb = new StringBuilder();
				sb.Append( GetTitleBaseString() );
				sb.Append( " - " );
				sb.Append( path );
				this.Text = sb.ToString();
			}

			// The status bar follows the current view after the tree selection changes; with no
			// current view the method returns before the trace log.
			DSSDataGridView dataGridView = wkaDataField.GetCurrentView();
			if ( dataGridView == null )
			{
				return;
			}
			tmStatusbar.SetDefaultStatus( dataGridView );
			Log.Output( Log.LogType.trace, "Transcription.MainWindow", "DSSTreeView_AfterSelect", "ツリービューの選択変更。Path({0})", this.Text.ToString() );
		}

		#region 起動終了処理

		/// <summary>
		/// 初期化します。
		/// </summary>
		private void Init()
		{
			// If either option object is missing, nothing is applied and the window keeps its
			// designer defaults for position, toolbars and panes.
			if ( optionMainData == null || OptionOtherData == null )
			{
				Log.Output( Log.LogType.trace, "Transcription.MainWindow", "Init", "Window関連XML情報がNULL。リターン" );
			}
			else
			{
				#region window初期化
				Rectangle mapRect;
				// The saved window position is relative to the visible screen rectangle, so its
				// left and top are added back here; Terminate subtracts them when saving.
				ScreenInformation.GetVisibleShowRectangle( out mapRect );

				// Example: with mapRect at (-1920, 0) and a saved position of (100, 50), the
				// requested location is (-1820, 50) before it is adjusted to stay visible.
				Point initWindowPos = new Point( mapRect.Left + (int)optionMainData.uiPositionX, mapRect.Top + (int)optionMainData.uiPositionY );
				Size initWindowSize = new Size( (int)optionMainData.uiSizeWidth, (int)optionMainData.uiSizeHeight );

				Point visiblePosition;
				Size visibleSize;
				// AjustVisibleShowPosition may move or shrink the requested rectangle; the
				// adjusted values are used from here on.
				ScreenInformation.AjustVisibleShowPosition( initWindowPos, initWindowSize, out visiblePosition, out visibleSize );

				// A manual start position is needed, or the form would ignore the Location set
				// next.
				this.StartPosition = FormStartPosition.Manual;
				this.Location = visiblePosition;
				// The normal-state location and size are recorded as well, because Terminate saves
				// them when the window is not in Normal or Maximized state.
				this.windowNormalLocation = visiblePosition;
				this.Size = visibleSize;
				this.windowNormalSize = visibleSize;
				#endregion

				// ツールバー初期化(XMLデータでウィンドウポジション設定データが1つでも有れば)
				if ( optionMainData.clsTbStandard.uiPositionX != 0 || optionMainData.clsTbEmailFtp.uiPositionX != 0 || optionMainData.clsTbEdit.uiPositionX != 0
					|| optionMainData.clsTbStandard.uiPositionY != 0 || optionMainData.clsTbEmailFtp.uiPositionY != 0 || optionMainData.clsTbEdit.uiPositionY != 0 )
				{
					// The four bars are taken off the panel so they can be placed again in sorted
					// order at their saved coordinates. This runs only when at least one toolbar
					// coordinate is nonzero; otherwise the designer layout is kept.
					this.toolStripPanel1.Controls.Remove( StandardToolbar );
					this.toolStripPanel1.Controls.Remove( editToolbar );
					this.toolStripPanel1.Controls.Remove( MailToolbar );
					this.toolStripPanel1.Controls.Remove( playbackControlPanel );

					MailToolbar.Location = new Point( (int)optionMainData.clsTbEmailFtp.uiPositionX, (int)optionMainData.clsTbEmailFtp.uiPositionY );
					editToolbar.Location = new Point( (int)optionMainData.clsTbEdit.uiPositionX, (int)optionMainData.clsTbEdit.uiPositionY );
					StandardToolbar.Location = new Point( (int)optionMainData.clsTbStandard.uiPositionX, (int)optionMainData.clsTbStandard.uiPositionY );

					// 再生ツールバーの座標が未設定の場合は既定値を使う
					int playbackToolbarX = (int)( optionMainData.clsPlaybackControl.uiPositionX == Int32.MaxValue ? 3 : optionMainData.clsPlaybackControl.uiPositionX );
					// A coordinate equal to Int32.MaxValue means no saved position, and the fixed
					// fallback coordinates 3 and 29 are used instead.
					int playbackToolbarY = (int)( optionMainData.clsPlaybackControl.uiPositionY == Int32.MaxValue ? 29 : optionMainData.clsPlaybackControl.uiPositionY );
					playbackControlPanel.Location = new Point( playbackToolbarX, playbackToolbarY );

					// SetControlPanel puts the bars back and shifts any that would overlap on the
					// same row.
					this.SetControlPanel( new Control[] { StandardToolbar, editToolbar, MailToolbar, playbackControlPanel } );
				}

				// 下部ステータスバー表示 1ならオン
				if ( optionMainData.uiStatusBar == 0 )
				{
					// A value of 0 hides the status bar and 1 shows it; any other value leaves the
					// visibility and menu check unchanged.
					this.tmStatusbar.Visible = false;
					this.statusBarMenuItem.Checked = false;
				}
				else if ( optionMainData.uiStatusBar == 1 )
				{
					this.tmStatusbar.Visible = true;
					this.statusBarMenuItem.Checked = true;
				}
				// 下部操作パネル表示 1ならオン
				if ( optionMainData.uiPlaybackControlBar == 0 )
				{
					// Only 0 hides the playback control panel; every other value shows it.
					this.playbackControlPanel.Visible = false;
					this.playbackControlBarMenuItem.Checked = false;
				}
				else
				{
					this.playbackControlPanel.Visible = true;
					this.playbackControlBarMenuItem.Checked = true;
				}
				// フォルダナビゲーションパネル 0でオン
				if ( optionMainData.uiFolderNavigationPane == 0 )
				{
                    // For the folder navigation pane the encoding is reversed: 0 means the pane is
                    // displayed. Terminate writes 0 back when DisplayNavigationPane is true, so
                    // the value survives a save and load.
                    this.wkaDataField.DisplayNavigationPane = true;
					this.folderNavigationMenuItem.Checked = false;
				}
				else
				{
                    this.wkaDataField.DisplayNavigationPane = false;
					this.folderNavigationMenuItem.Checked = true;
				}
				// プロパティパネル 0でオン
				if ( optionMainData.uiPropertyPane == 0 )
				{
                    this.wkaDataField.DisplayPropertyPane = true;
					this.propertyWindowMenuItem.Checked = false;
				}
				else
				{
                    this.wkaDataField.DisplayPropertyPane = false;
					this.propertyWindowMenuItem.Checked = true;
				}
				// 情報パネル 1ならON
				if ( optionMainData.uiInformationPane == 0 )
				{
                    // As with the navigation and property panes, 0 here means the information pane
                    // is displayed, and Terminate saves it the same way.
                    this.wkaDataField.DisplayInformationPane = true;
					this.informationWindowMenuItem.Checked = false;
				}
				else
				{
                    this.wkaDataField.DisplayInformationPane = false;
					this.informationWindowMenuItem.Checked = true;
				}
				// 標準ツールパネル 1ならON
				if ( optionMainData.clsTbStandard.uiEnabled == 0 )
				{
					// For the three toolbars, uiEnabled 0 hides the bar and any other value shows
					// it; Terminate saves visibility as 1 or 0.
					this.StandardToolbar.Visible = false;
					this.standardToolbarMenuItem.Checked = false;
				}
				else
				{
					this.StandardToolbar.Visible = true;
					this.standardToolbarMenuItem.Checked = true;
				}
				// 編集ツールパネル 1ならON
				if ( optionMainData.clsTbEdit.uiEnabled == 0 )
				{
					this.editToolbar.Visible = false;
					this.editToolbarMenuItem.Checked = false;
				}
				else
				{
					this.editToolbar.Visible = true;
					this.editToolbarMenuItem.Checked = true;
				}
				// E-Mail/FTPツールパネル 1ならON
				if ( optionMainData.clsTbEmailFtp.uiEnabled == 0 )
				{
					this.MailToolbar.Visible = false;
					this.emailFTPToolbarMenuItem.Checked = false;
				}
				else
				{
					this.MailToolbar.Visible = true;
					this.emailFTPToolbarMenuItem.Checked = true;
				}
				// 罫線表示 1ならON
				if ( OptionOtherData.uiGridlines == 1 )
				{
					// Only the menu check is set here from the gridlines option; Terminate does
					// not write this option back.
					this.gridlinesMenuItem.Checked = true;
				}
				else
				{
					this.gridlinesMenuItem.Checked = false;
				}
			}
		}

		/// <summary>
		/// COntrol型配列を引数で渡してそれをツールバーに配置するのに使ってます。
		/// </summary>
		/// <param name="controls">配置するコントロール</param>
		private void SetControlPanel( Control[] controls )
		{
			// The array is copied into a list so it can be sorted without changing the caller's
			// array.
			List<Control> list = new List<Control>();
			foreach ( Control control in controls )
			{
				list.Add( control );
			}

			// The controls are ordered with CompareLocationY before placement, because each later
			// control is adjusted against those already added.
			CompareLocationY comp = new CompareLocationY();
			list.Sort( comp );

			for ( int i = 0; i < list.Count; i++ )
			{
				Control controlObj = list[ i ];
				// The first control is added at its own location; each later one goes through
				// ReviceControl so it is moved right past any control on its row.
				if ( i != 0 )
				{
					this.ReviceControl( ref controlObj );
				}
				// The control is added right after its adjustment, so later controls are checked
				// against it too.
				this.toolStripPanel1.Controls.Add( controlObj );
			}
		}

		/// <summary>
		/// Controlオブジェクトを渡すとX・Y軸の来るべきものを調べて、必要ならそこの座標に動かすメソッドです。
		/// </summary>
		/// <param name="targetObj">位置を調整するコントロール</param>
		private void ReviceControl( ref Control targetObj )
		{
			// isHit records whether any move happened in this pass; if one did, another pass
			// checks the new position against all controls again.
			bool isHit = false;

			foreach ( Control tpcControl in this.toolStripPanel1.Controls )
			{
				// A hit needs the same Y exactly and a target X at or left of the other control's
				// right edge (X + Width). Controls further right on the same row therefore also
				// count, so the target ends up right of all of them.
				if ( targetObj.Location.Y == tpcControl.Location.Y && targetObj.Location.X <= tpcControl.Location.X + tpcControl.Size.Width )
				{
					// Example: a panel control at X=0 with Width=100 on the target's row moves a
					// target at X=50 to X=101; the next pass finds 101 > 100 and stops.
					targetObj.Location = new Point( tpcControl.Location.X + tpcControl.Size.Width + 1, targetObj.Location.Y );
					isHit = true;
				}
			}

			// Each hit moves X past that control's right edge and X never decreases, so after a
			// finite number of passes no control matches and the recursion ends.
			if ( isHit )
			{
				ReviceControl( ref targetObj );
			}
		}

		/// <summary>
		/// 終了処理。
		/// </summary>
		private void Terminate()
		{
			// Terminate fills optionMainData from the live window and hands it to UtilDataManager;
			// it assumes optionMainData is not null.
			Log.Output( Log.LogType.trace, "Transcription.MainWindow", "Terminate", "Window情報をXMLに書き込む" );

			Rectangle mapRect;
			ScreenInformation.GetVisibleShowRectangle( out mapRect );

			int savePosX = 0;
			int savePosY = 0;

			// For a Normal or Maximized window the current bounds are saved; in any other state
			// (minimized) the stored normal location and size are used, so the minimized bounds
			// are not saved.
			if ( this.WindowState == FormWindowState.Normal || this.WindowState == FormWindowState.Maximized )
			{
				savePosX = this.Location.X;
				savePosY = this.Location.Y;

				optionMainData.uiSizeWidth = (uint)this.Width;
				optionMainData.uiSizeHeight = (uint)this.Height;
			}
			else
			{
				savePosX = windowNormalLocation.X;
				savePosY = windowNormalLocation.Y;

				optionMainData.uiSizeWidth = (uint)windowNormalSize.Width;
				optionMainData.uiSizeHeight = (uint)windowNormalSize.Height;
			}

			// The position is clamped to the visible rectangle's origin so the relative offset
			// below is never negative before the cast to uint.
			if ( savePosX < mapRect.Location.X )
			{
				savePosX = mapRect.Location.X;
			}

			if ( savePosY < mapRect.Location.Y )
			{
				savePosY = mapRect.Location.Y;
			}

			// The saved position is relative to mapRect. Example: mapRect at (-1920, 0) and the
			// window at (-2000, 50) clamp to (-1920, 50) and save as (0, 50). Init adds the origin
			// back.
			optionMainData.uiPositionX = (uint)( savePosX - mapRect.Location.X );
			optionMainData.uiPositionY = (uint)( savePosY - mapRect.Location.Y );

			// Toolbar positions are saved in panel coordinates together with visibility as 1 or 0,
			// matching what Init reads back.
			optionMainData.clsTbStandard.uiPositionX = (uint)this.StandardToolbar.Location.X;
			optionMainData.clsTbStandard.uiPositionY = (uint)this.StandardToolbar.Location.Y;
			optionMainData.clsTbStandard.uiEnabled = (uint)( this.StandardToolbar.Visible ? 1 : 0 );
			optionMainData.clsTbEdit.uiPositionX = (uint)this.editToolbar.Location.X;
			optionMainData.clsTbEdit.uiPositionY = (uint)this.editToolbar.Location.Y;
			optionMainData.clsTbEdit.uiEnabled = (uint)( this.editToolbar.Visible ? 1 : 0 );
			optionMainData.clsTbEmailFtp.uiPositionX = (uint)this.MailToolbar.Location.X;
			optionMainData.clsTbEmailFtp.uiPositionY = (uint)this.MailToolbar.Location.Y;
			optionMainData.clsTbEmailFtp.uiEnabled = (uint)( this.MailToolbar.Visible ? 1 : 0 );
			// The playback panel's position is saved as it is, so a real coordinate replaces the
			// Int32.MaxValue fallback on the next start.
			optionMainData.clsPlaybackControl.uiPositionX = (uint)this.playbackControlPanel.Location.X;
			optionMainData.clsPlaybackControl.uiPositionY = (uint)this.playbackControlPanel.Location.Y;
			optionMainData.uiStatusBar = (uint)( this.tmStatusbar.Visible ? 1 : 0 );
			optionMainData.uiPlaybackControlBar = (uint)( this.playbackControlPanel.Visible ? 1 : 0 );
            // The pane flags use the reversed encoding (0 means displayed) that Init expects.
            optionMainData.uiFolderNavigationPane = (uint)(this.wkaDataField.DisplayNavigationPane ? 0 : 1);
			optionMainData.uiInformationPane = (uint)( this.wkaDataField.DisplayInformationPane ? 0 : 1 );
			optionMainData.uiPropertyPane = (uint)( this.wkaDataField.DisplayPropertyPane ? 0 : 1 );

			// The hotkey object is disposed here, before the settings are handed over, so
			// Terminate is meant to run once, at shutdown.
			wkaDataField.ToolsEvent.GuiHotkey.Dispose();
			// The filled settings object is passed to the shared UtilDataManager instance; this
			// method does not write any file itself.
			UtilDataManager.GetInstance().UserMainWindow = optionMainData;
		}

		/// <summary>
		/// LicenseServer情報をマージ
		/// </summary>
		private void MergeLicenseServerInfo()
		{
			Log.Output( Log.LogType.trace, "DictationModule.MainWindow", "MergeLicenseServerInfo", "処理開始" );

			// Registry key under HKEY_LOCAL_MACHINE that holds the license manager's Address, Port
			// and UpdateTime values.
			string registryPath = @"SOFTWARE\Minoza\DSSPlayerPro\Install\LicenseManager";

			bool isUpdateLicenseManager = false;
			try
			{
				OptionManager optionManager = UtilDataManager.GetInstance().OptionManager;

				CfgMnWorkgroup cfgWorkgroup = null;
				// The workgroup configuration comes from the shared OptionManager; if it cannot be
				// read, the method returns without any change.
				Return ret = optionManager.GetCfgMnWorkgroup( out cfgWorkgroup );

				// Returns inside the try skip the closing trace log below; it is written only when
				// the method runs through or after a caught exception.
				if ( ret != Return.ok || cfgWorkgroup == null )
				{
					return;
				}

				// All three registry values are read before any comparison; the time is kept as a
				// string and parsed only when it is needed.
				string serverName = CommonMethods.GetRegistryString( RegistryHive.LocalMachine, registryPath, "Address" );
				uint serverPort = CommonMethods.GetRegistryUint( RegistryHive.LocalMachine, registryPath, "Port" );
				string utcString = CommonMethods.GetRegistryString( RegistryHive.LocalMachine, registryPath, "UpdateTime" );

				string cfgUtcString = OptionManagement.DateTimeString.GetString( cfgWorkgroup.dtLicenseServerTime );

				// When the configuration has neither an address nor a time string, it is treated
				// as never set: the registry address and port are copied into it and saved, and
				// nothing is written to the registry.
				if ( String.IsNullOrEmpty( cfgWorkgroup.strLicenseServerAddress ) && String.IsNullOrEmpty( cfgUtcString ) )
				{ // 初期状態
					cfgWorkgroup.strLicenseServerAddress = serverName;
					cfgWorkgroup.uiLicenseServerPort = serverPort;

					optionManager.SetCfgMnWorkgroup( cfgWorkgroup );
					return;
				}

				// A case-sensitive string comparison; any difference in address or port marks the
				// two sources as out of sync.
				if ( String.Compare( serverName, cfgWorkgroup.strLicenseServerAddress ) != 0 )
				{
					isUpdateLicenseManager = true;
				}

				if ( serverPort != cfgWorkgroup.uiLicenseServerPort )
				{
					isUpdateLicenseManager = true;
				}

				if ( isUpdateLicenseManager )
				{
					// マルチユーザ情報が更新されていたら、LicenseManagerに反映する。
					if ( optionManager.emUseConfigFile == UseConfigFile.ComputerName )
					{ // マルチユーザでログインしている場合のみ
						DateTime cfgMnWorkgroupDT = cfgWorkgroup.dtLicenseServerTime;
						DateTime registryDT = OptionManagement.DateTimeString.GetValue( utcString );

						// The configuration wins only when its license-server time is strictly
						// later than the registry's UpdateTime; otherwise the registry values are
						// kept.
						if ( cfgMnWorkgroupDT.CompareTo( registryDT ) > 0 )
						{
							// LMwrapper.SetRegistry writes the configured address and port into
							// the license manager's registry values. The port is cast from uint to
							// int.
							LMwrapper lmw = CommonMethods.GetLMWrapper();
							lmw.SetRegistry( cfgWorkgroup.strLicenseServerAddress, (int)cfgWorkgroup.uiLicenseServerPort );
						}
					}
				}
			}
			catch ( Exception ex )
			{
				// Any failure from reading, parsing or writing is logged as an error, and startup
				// continues.
				Log.Output( Log.LogType.error, "DictationModule.MainWindow", "MergeLicenseServerInfo", ex.Message );
			}

			Log.Output( Log.LogType.trace, "DictationModule.MainWindow", "MergeLicenseServerInfo", "処理終了" );
		}

		#endregion

		#region Trademarks,ThirdPartySoftware メニュー処理
		private void ShowTrademarks()
		{
			// An empty path means the install key was missing; nothing is opened.
			string filePath = GetLegalNoticeFilePath( "Trademarks.pdf" );

			if ( string.IsNullOrEmpty( filePath ) )
			{
				return;
			}

			// The path is not checked for existence; the file is opened with the shell's default
			// handler, and the menu handler catches any exception.
			System.Diagnostics.Process.Start( filePath );
		}

		private void ShowThirdPartySoftware()
		{
			string filePath = GetLegalNoticeFilePath( "ThirdPartySoftware.pdf" );
			if ( string.IsNullOrEmpty( filePath ) )
			{
				return;
			}

			System.Diagnostics.Process.Start( filePath );
		}

		/// <summary>
		/// LegalNoticeファイルのフルパスを返却する
		/// </summary>
		/// <param name="legalNoticeFileName">LegalNoticeファイル名</param>
		/// <returns>LegalNoticeファイルのフルパス</returns>
		public string GetLegalNoticeFilePath( string legalNoticeFileName )
		{
			// The current method's metadata is used only to label log lines with the declaring
			// type and method name.
			MethodBase thisMethod = MethodBase.GetCurrentMethod();
			string dirPath;
			// The install directory is read from HKEY_LOCAL_MACHINE read-only; the key is disposed
			// when the using block ends.
			using ( RegistryKey regKey = Registry.LocalMachine.OpenSubKey( @"SOFTWARE\Minoza\DSSPlayerPro\Transcription Module\Install", false ) )
			{
				if ( regKey == null )
				{
					Log.Output( Log.LogType.error, thisMethod.DeclaringType.FullName, thisMethod.Name, "Registry.LocalMachine.OpenSubKey() is null" );
					// A missing key gives an empty string, which ShowTrademarks and
					// ShowThirdPartySoftware treat as "do nothing".
					return string.Empty;
				}
				dirPath = (string)regKey.GetValue( "Path" );
			}
			// Notice files sit under an i18n folder with one subfolder per language, for example
			// <install>\i18n\ENU\Trademarks.pdf.
			dirPath = Path.Combine( dirPath, "i18n" );

			CfgUsGeneral usrGeneral = UtilDataManager.GetInstance().CfgGeneral;
			// Without general settings the ENU folder is used as the fallback.
			if ( usrGeneral == null )
			{
				Log.Output( Log.LogType.warn, thisMethod.DeclaringType.FullName, thisMethod.Name, "UtilDataManager.GetInstance().CfgGeneral is null" );

				dirPath = Path.Combine( dirPath, "ENU" );
				dirPath = Path.Combine( dirPath, legalNoticeFileName );
				return dirPath;
			}
			// Only an exactly empty language string falls back to ENU; a null value does not match
			// here and goes on to Glossary.
			if ( usrGeneral.strLanguageSelectionLanguage == String.Empty )
			{
				Log.Output( Log.LogType.trace, thisMethod.DeclaringType.FullName, thisMethod.Name, "general.strLanguageSelectionLanguage is Empty" );

				dirPath = Path.Combine( dirPath, "ENU" );
				dirPath = Path.Combine( dirPath, legalNoticeFileName );
				return dirPath;
			}

			// The folder name comes from Glossary.GetInitLanguage, not directly from the stored
			// language string.
			string language = Glossary.GetInitLanguage();

			dirPath = Path.Combine( dirPath, language );
			dirPath = Path.Combine( dirPath, legalNoticeFileName );
			return dirPath;
		}
		#endregion

		/// <summary>
		/// ツールバーを元のセッティングに戻す
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="args">付属のイベント引数</param>
		private void wkaDataField_ToolBarCustomized( object sender, EventArgs args )
		{
			UnitDebug.Write( "TMMainWindow", "wkaDataField_ToolBarCustomized", "コールされた", true, null  );
			// When wkaDataField reports a toolbar customization, RestoreToolBar is called to put
			// the toolbars back to their original settings.
			RestoreToolBar();
		}

		/// <summary>
		/// MainWindow_Load
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">付属のイベント引数</param>
		/// <remarks>MainWindow表示時の初期化を行う</remarks>
		void MainWindow_Load( object sender, EventArgs e )
		{
            // The splash object is disposed once the main window loads, if there is one.
            if (splush != null)
            {
                splush.Dispose();
            }

			// Hotkey settings are read at load time, after construction; Terminate disposes the
			// same GuiHotkey object at shutdown.
			this.wkaDataField.ToolsEvent.HotkeyReadXMLData();
		}

		/// <summary>
		/// ウィンドウを表示
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">付属のイベント引数</param>
		private void connectionPlayBack_DemandedShowWindow( object sender, EventArgs e )
		{
			Log.Output( Log.LogType.trace, "Transcription.MainWindow", "connectionPlayBack_DemandedShowWindow", "MainWindow表示" );
			// Show and hide requests from the playback connection go to wkaDataField.ShowAll and
			// HideAll, not to the form's own Show and Hide.
			this.wkaDataField.ShowAll();
		}

		/// <summary>
		/// ウィンドウを非表示
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">付属のイベント引数</param>
		private void connectionPlayBack_DemandedHideWindow( object sender, EventArgs e )
		{
			Log.Output( Log.LogType.trace, "Transcription.MainWindow", "connectionPlayBack_DemandedHideWindow", "MainWindow非表示" );
			this.wkaDataField.HideAll();
		}

		/// <summary>
		/// 最小化されたウィンドウを最小化前の状態に戻す
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">付属のイベント引数</param>
		private void connectionPlayBack_DemandedRestoreWindow( object sender, EventArgs e )
		{
			// Restoring happens only from the minimized state, back to preMinimizeState (for
			// example Maximized); in any other state the request is ignored.
			if ( this.WindowState == FormWindowState.Minimized )
			{
				this.WindowState = this.preMinimizeState;
			}
		}
	}
}

/*
 * Restores the main window's layout from stored option data at startup and writes it back at
 * shutdown. It also handles tree selection, license server settings and legal notice documents.
 * Init turns stored offsets, measured from the visible screen area, into screen coordinates for
 * the window and toolbars, and Terminate turns the current layout back into the same offsets
 * before handing optionMainData to UtilDataManager. SetControlPanel and ReviceControl re-add
 * toolbars row by row, shifting each one right until it no longer overlaps its neighbours. Pane
 * flags mean 0 for shown and 1 for hidden in both directions, so the settings round-trip.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using OptionManagement;
using Log = DSS.GUIControlLib.Log;

using DSS.GUIControlLib;
using DSS.UtilityLib;
using DSS.FileOperationLib;

using System.Reflection;
using Microsoft.Win32;
using System.IO;

namespace DSS.App.DictationModule
{
	// DSS.Log (a namespace of DSS.dll) would hide the GUIControlLib Log class for this namespace.
	using Log = DSS.GUIControlLib.Log;

	partial class MainWindow
    {
		/// <summary>
		/// Applies the window and grid settings held by UtilDataManager, then the device-settings
		/// permission, then delegates to wkaDataField and wires its click and selection callbacks.
		/// Either settings object may be null, in which case its block is skipped and the controls
		/// keep their current state. Unlike Init, the stored position is used directly as a screen
		/// location, with no visible-area offset added.
		/// </summary>
		private void RestoreOptionManagerData()
		{
			UnitDebug.Write("MainWindow", "RestoreOptionManagerData", "呼ばれた。", true);
			UsrWcMainWindow mainWindow = null;
			mainWindow = UtilDataManager.GetInstance().UserMainWindow;
			UsrOtherSettings otherSettings = null;
			otherSettings = UtilDataManager.GetInstance().UserOtherSettings;

			if (mainWindow != null)
			{
                Location = new Point(
					(int)mainWindow.uiPositionX,
					(int)mainWindow.uiPositionY
				);

                Size = new Size(
                    (int)mainWindow.uiSizeWidth,
                    (int)mainWindow.uiSizeHeight
                );

                // Only exactly 0 hides the status bar; any other value shows it and checks the
                // menu item.
                if (mainWindow.uiStatusBar == 0)
				{
					statusBarMenuItem.Checked = false;
					dmStatusbar.Visible = false;
				}
				else
				{
					statusBarMenuItem.Checked = true;
					dmStatusbar.Visible = true;
				}
				if (mainWindow.uiPlaybackControlBar == 0)
				{
					playbackControlPanel.Visible = false;
				}
				else
				{
					playbackControlPanel.Visible = true;
				}
            }

			if(otherSettings != null)
			{
                // Grid lines and the menu check follow uiGridlines: 0 turns them off and any other
                // value turns them on.
                if (otherSettings.uiGridlines == 0)
                {
                    wkaDataField.ContentsListsGridlines.GridLines = false;
                    // メニューのチェックボックス外す
                    gridlinesMenuItem.Checked = false;
                }
                else
                {
                    wkaDataField.ContentsListsGridlines.GridLines = true;
                    // メニューのチェックボックス入れる
                    gridlinesMenuItem.Checked = true;
                }
            }
			
			CfgMnPermission cfgMnPermission;
			// Device settings are disabled when either the option-wide disable flag or the stored
			// permission says so. The menu item and the device tree entry are switched together so
			// they stay in step.
			bool bDisable = CommonMethods.IsOptionDisable();
			optionManager.GetCfgMnPermission(out cfgMnPermission);
			if(cfgMnPermission.uiPermissionEnabled == (uint)PermissionEnabled.Disable || bDisable)
			{
				deviceSettingsMenuItem.Enabled = false;
				wkaDataField.DeviceTreeObj.DeviceSettingsEnable=false;
			}
			else
			{
				deviceSettingsMenuItem.Enabled = true;
				wkaDataField.DeviceTreeObj.DeviceSettingsEnable=true;
			}

			wkaDataField.RestoreOptionManagerData();

			// These are plain assignments, so any callback set earlier is replaced rather than
			// added to.
			wkaDataField.CellClickEvent = this.MainWindow_CellClick;
			wkaDataField.SelectionChangedEvent = this.MainWindow_SelectionChanged;
			Log.Output(Log.LogType.MSG, "DictationModule.MainWindow", "RestoreOptionManagerData", "OptionManager情報の読み出し終了");
		}

		#region イベント
		/// <summary>
		/// ツリービュー内でNodeがクリックされた際に発生するイベント
		/// ステータスバーの表示情報の更新を行います。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DSSTreeView_AfterSelect(Object sender, TreeViewEventArgs e)
		{
			UnitDebug.Write("DMMainWindow", "DSSTreeView_AfterSelect", "コールされた", true);

			// When no path is returned, the title keeps its previous text, but the status bar is
			// still refreshed below.
			string findPath = wkaDataField.GetVirtualSelectedItmPath(sender, e);
			// アドレスバーPathTextBox設定
			if (!string.IsNullOrEmpty(findPath))
			{
				StringBuilder tmpTitleDispStr= new StringBuilder();
				tmpTitleDispStr.Append(GetTitleBaseString());
				tmpTitleDispStr.Append(" - ");
				tmpTitleDispStr.Append(findPath);
				this.Text = tmpTitleDispStr.ToString();
			}

			DSSDataGridView currentView = wkaDataField.GetCurrentView();
			// With no current grid view there is nothing to summarise, and returning here also
			// skips the log line.
			if (currentView == null)
			{
				return;
			}
			dmStatusbar.SetDefaultStatus(currentView);
			Log.Output(Log.LogType.MSG, "DictationModule.MainWindow", "DSSTreeView_AfterSelect", "ツリービューの選択変更。Path({0})", this.Text.ToString());
		}

        private void wkaDataField_StatusBarChange(object sender, ItemStatusChangedEventArgs e)
		{
			// Refreshes the status bar whenever an item's status changes, and does nothing when no
			// grid view is active.
			DSSDataGridView currentView = wkaDataField.GetCurrentView();
			if (currentView == null)
			{
				return;
			}
			dmStatusbar.SetDefaultStatus(currentView);
		}
		#endregion

		/// <summary>
		/// optionMainData and OptionOtherData must be loaded before this runs, because it returns
		/// without changing anything if either is null.
		/// </summary>
		private void Init()
		{
			// オプションマネージャー情報が存在しない場合は終了
			if (optionMainData == null || OptionOtherData == null)
			{
				Log.Output(Log.LogType.MSG,"DictationModule.MainWindow", "Init","UsrWcMainWindowオブジェクトがNULL。リターン");
				return;
			}

			#region 画面位置、サイズ設定
			Rectangle visible_show_rectangle;
			// The stored position is an offset from the top-left of the visible screen area, so it
			// is added to that area's origin. For example, an area left of -1920 and a stored X of
			// 20 give a screen X of -1900. AjustVisibleShowPosition then corrects the position and
			// size to fit.
			ScreenInformation.GetVisibleShowRectangle(out visible_show_rectangle);

			Point checkPosition=new Point(
				visible_show_rectangle.Left + (int)optionMainData.uiPositionX,
				visible_show_rectangle.Top + (int)optionMainData.uiPositionY);
			Size checkSize = new Size((int)optionMainData.uiSizeWidth, (int)optionMainData.uiSizeHeight);
			Point setPosition;
			Size setSize;

			ScreenInformation.AjustVisibleShowPosition(checkPosition, checkSize, out setPosition, out setSize);
			// Manual is needed so the form uses the Location assigned here when it is first shown.
			this.StartPosition = FormStartPosition.Manual;
			Location = setPosition;
			// Terminate saves windowNormalLocation and windowNormalSize instead of the live bounds
			// when the window is minimized.
			windowNormalLocation = setPosition;
			Size = setSize;
			windowNormalSize = setSize;
			#endregion

			UsrWcPlaybackControlWindow playbackControl = UtilDataManager.GetInstance().UsrPlaybackControlWindow;

			// Toolbars are repositioned only when at least one saved X or Y of the standard,
			// email/FTP or edit toolbar is nonzero; if all are zero, the designer layout stays.
			// The playback panel's position is not part of this test.
			if (optionMainData.clsTbStandard.uiPositionX != 0 ||
				optionMainData.clsTbEmailFtp.uiPositionX != 0 ||
				optionMainData.clsTbEdit.uiPositionX != 0 ||
				optionMainData.clsTbStandard.uiPositionY != 0 ||
				optionMainData.clsTbEmailFtp.uiPositionY != 0 ||
				optionMainData.clsTbEdit.uiPositionY != 0)
			{
				// The controls are taken out of the panel so their saved locations can be set,
				// then re-added in row order by SetControlPanel.
				toolStripContainer1.TopToolStripPanel.Controls.Remove(StandardToolbar);
				toolStripContainer1.TopToolStripPanel.Controls.Remove(editToolbar);
				toolStripContainer1.TopToolStripPanel.Controls.Remove(MailToolbar);
				toolStripContainer1.TopToolStripPanel.Controls.Remove(playbackControlPanel);
				
				StandardToolbar.Location = new Point((int)optionMainData.clsTbStandard.uiPositionX, (int)optionMainData.clsTbStandard.uiPositionY);
                MailToolbar.Location = new Point((int)optionMainData.clsTbEmailFtp.uiPositionX, (int)optionMainData.clsTbEmailFtp.uiPositionY);
                editToolbar.Location = new Point((int)optionMainData.clsTbEdit.uiPositionX, (int)optionMainData.clsTbEdit.uiPositionY);
				// A stored coordinate equal to int.MaxValue is treated as unset and replaced by
				// the fixed fallback of 3 for X and 29 for Y.
				int playbackControlPosX = (int)(optionMainData.clsPlaybackControl.uiPositionX == int.MaxValue ? 3 : optionMainData.clsPlaybackControl.uiPositionX);
                int playbackControlPosY = (int)(optionMainData.clsPlaybackControl.uiPositionY == int.MaxValue ? 29 : optionMainData.clsPlaybackControl.uiPositionY);
                playbackControlPanel.Location = new Point(playbackControlPosX, playbackControlPosY);
                SetControlPanel(new Control[] {
					StandardToolbar,
					editToolbar,
					MailToolbar,
					playbackControlPanel
				});
            }

			// Only 0 and 1 are handled; any other value leaves the status bar and its menu item as
			// they were.
			if (optionMainData.uiStatusBar == 0)
			{
				dmStatusbar.Visible = false;
				statusBarMenuItem.Checked = false;
			}
			else if ( optionMainData.uiStatusBar == 1 )
			{
				dmStatusbar.Visible = true;
                statusBarMenuItem.Checked = true;
			}

			if(optionMainData.uiPlaybackControlBar == 0)
			{
				playbackControlPanel.Visible = false;
                playbackControlBarMenuItem.Checked = false;
            }
            else
            {
				playbackControlPanel.Visible = true;
                playbackControlBarMenuItem.Checked = true;
            }

			// Pane flags are inverted: 0 shows the pane and unchecks its menu item, while any
			// other value hides it and checks the item. Terminate writes them back the same way.
			if (optionMainData.uiFolderNavigationPane == 0)
			{
				this.wkaDataField.DisplayNavigationPane = true;
				folderNavigationMenuItem.Checked = false;
			}
			else
			{
				this.wkaDataField.DisplayNavigationPane = false;
				folderNavigationMenuItem.Checked = true;
			}

			if (optionMainData.uiPropertyPane == 0)
			{
				this.wkaDataField.DisplayPropertyPane = true;
				propertyWindowMenuItem.Checked = false;
			}
			else
			{
				this.wkaDataField.DisplayPropertyPane = false;
				propertyWindowMenuItem.Checked = true;
			}

			if (optionMainData.uiInformationPane == 0)
			{
				this.wkaDataField.DisplayInformationPane = true;
				informationWindowMenuItem.Checked = false;
			}
			else
			{
				this.wkaDataField.DisplayInformationPane = false;
				informationWindowMenuItem.Checked = true;
			}

			if (optionMainData.clsTbStandard.uiEnabled == 0)
			{
				StandardToolbar.Visible = false;
				standardMenuItem.Checked = false;
			}
			else
			{
				StandardToolbar.Visible = true;
				standardMenuItem.Checked = true;
			}
			if (optionMainData.clsTbEdit.uiEnabled == 0)
			{
				editToolbar.Visible = false;
				editToolbarMenuItem.Checked = false;
			}
			else
			{
				editToolbar.Visible = true;
				editToolbarMenuItem.Checked = true;
			}
			if (optionMainData.clsTbEmailFtp.uiEnabled == 0)
			{
				MailToolbar.Visible = false;
				emailFTPMenuItem.Checked = false;
			}
			else
			{
				MailToolbar.Visible = true;
				emailFTPMenuItem.Checked = true;
			}
            // Only the menu check follows uiGridlines here; the grid's GridLines property is not
            // touched in this method.
            if (OptionOtherData.uiGridlines == 1)
            {
                gridlinesMenuItem.Checked = true;
            }
            else
            {
                gridlinesMenuItem.Checked = false;
            }
			return;
		}
		
		/// <summary>
		/// Adds the controls to the top tool strip panel in ascending Y order, using
		/// CompareLocationY. The first keeps its saved location, and each later one is shifted by
		/// ReviceControl against the controls already added, so a control placed on an occupied row
		/// slides to the right.
		/// </summary>
		private void SetControlPanel(Control[] controls)
		{
			var list = new List<Control>();
			foreach(var c in controls)
			{
				list.Add(c);
			}
			var comparer = new CompareLocationY();
			list.Sort(comparer);

			
			for(var number = 0; number < list.Count; number++)
			{
				var c = list[number];
				if(number != 0)
				{
					ReviceControl(ref c);
				}
				toolStripContainer1.TopToolStripPanel.Controls.Add(c);
			}
			
		}

		/// <summary>
		/// Moves targetObj right until it overlaps no control in the top panel that has exactly the
		/// same Y. Any such control whose right edge is at or beyond targetObj's X pushes it to one
		/// pixel past that edge. For example, a neighbour at X 10 with width 100 moves a target at
		/// X 50 to X 111. After any move the whole scan repeats, because the new position may
		/// collide with a control already checked.
		/// </summary>
		private void ReviceControl(ref Control targetObj)
		{
			var contain = false;
			foreach(Control c in toolStripContainer1.TopToolStripPanel.Controls)
			{
				// 同じ法で配置されているもの
				if(targetObj.Location.Y == c.Location.Y)
				{
					// 現在注目しているコントロールの位置が、比較対象の左隣にかぶっていないか
					if(targetObj.Location.X <= c.Location.X + c.Size.Width)
					{
						targetObj.Location = new Point((c.Location.X + c.Size.Width + 1), targetObj.Location.Y);
						contain = true;
					}
				}
			}
			if(contain)
			{
				ReviceControl(ref targetObj);
			}
		}

		/// <summary>
		/// Writes the current window, toolbar, panel and pane state into optionMainData, which must
		/// be non-null here, and then stores it in UtilDataManager.
		/// </summary>
		private void Terminate()
		{
			Rectangle visible_show_rectangle; // メイン画面あるべき位置
			ScreenInformation.GetVisibleShowRectangle(out visible_show_rectangle);

			// 最小化以外でAppキー終了
			int setWindowLocationX=0;
			int setWindowLocationY=0;
			// For Normal and Maximized the live location and size are saved. For Minimized the
			// values kept in windowNormalLocation and windowNormalSize are used instead, because a
			// minimized form's bounds do not describe its restored layout.
			if(this.WindowState == System.Windows.Forms.FormWindowState.Normal ||
				this.WindowState == System.Windows.Forms.FormWindowState.Maximized)
			{
				//通常、最大化の場合はそのまま位置を保存
				setWindowLocationX = this.Location.X;
				setWindowLocationY = this.Location.Y;
				optionMainData.uiSizeWidth = (uint)this.Width;
				optionMainData.uiSizeHeight = (uint)this.Height;
			}
			else
			{
				// 最小化の場合は、通常時の位置を保存
				setWindowLocationX = windowNormalLocation.X;
				setWindowLocationY = windowNormalLocation.Y;
				optionMainData.uiSizeWidth = (uint)windowNormalSize.Width;
				optionMainData.uiSizeHeight = (uint)windowNormalSize.Height;
			}

			// メイン画面を左上に待避していた場合に-の値が入るのでその保険
			// メイン画面の論理位置が-3362, -15818となる場合あり
			if(setWindowLocationX < visible_show_rectangle.Location.X)
			{
				setWindowLocationX = visible_show_rectangle.Location.X;
			}
			if(setWindowLocationY < visible_show_rectangle.Location.Y)
			{
				setWindowLocationY = visible_show_rectangle.Location.Y;
			}

			// Saved as an offset from the visible area's origin, the inverse of the addition in
			// Init. For example, an area left of -1920 and a window X of -1900 store 20.
			optionMainData.uiPositionX =
				(uint)(setWindowLocationX  - visible_show_rectangle.Location.X);
			optionMainData.uiPositionY =
				(uint)(setWindowLocationY - visible_show_rectangle.Location.Y);

            // Enabled flags are stored as 1 for visible and 0 for hidden, matching Init's check
            // against 0.
            optionMainData.clsTbStandard.uiPositionX = (uint)StandardToolbar.Location.X;
			optionMainData.clsTbStandard.uiPositionY = (uint)StandardToolbar.Location.Y;
			optionMainData.clsTbStandard.uiEnabled = (uint)(StandardToolbar.Visible == true ? 1 : 0);
            
			optionMainData.clsTbEdit.uiPositionX = (uint)editToolbar.Location.X;
			optionMainData.clsTbEdit.uiPositionY = (uint)editToolbar.Location.Y;
			optionMainData.clsTbEdit.uiEnabled = (uint)(editToolbar.Visible == true ? 1 : 0);

			optionMainData.clsTbEmailFtp.uiPositionX = (uint)MailToolbar.Location.X;
			optionMainData.clsTbEmailFtp.uiPositionY = (uint)MailToolbar.Location.Y;
			optionMainData.clsTbEmailFtp.uiEnabled = (uint)(MailToolbar.Visible == true ? 1 : 0);
			
			optionMainData.clsPlaybackControl.uiPositionX = (uint)playbackControlPanel.Location.X;
			optionMainData.clsPlaybackControl.uiPositionY = (uint)playbackControlPanel.Location.Y;

			optionMainData.uiStatusBar = (uint)(dmStatusbar.Visible == false ? 0 : 1);

			optionMainData.uiPlaybackControlBar = (uint)(playbackControlPanel.Visible == false ? 0 : 1);

			// Inverted as in Init: a displayed pane is stored as 0.
			optionMainData.uiFolderNavigationPane = (uint)(this.wkaDataField.DisplayNavigationPane ? 0 : 1);
			optionMainData.uiInformationPane = (uint)(this.wkaDataField.DisplayInformationPane ? 0 : 1);
			optionMainData.uiPropertyPane = (uint)(this.wkaDataField.DisplayPropertyPane ? 0 : 1);

			this.wkaDataField.ToolsEvent.GuiHotkey.Dispose();
			
			// オプションマネージャへ設定項目を書き込む
			UtilDataManager.GetInstance().UserMainWindow = optionMainData;

			Log.Output(Log.LogType.MSG, "DictationModule.MainWindow", "Terminate", "オプションマネージャにウィンドウ情報書き込み");
		}
		#region ライセンス関連
		/// <summary>
		/// ローカル上のレジストリにライセンスサーバの情報が記録されていれば
		/// 現在のオプションにマージする
		/// </summary>
		private void MergeLicenseServerInfo()
		{
			Log.Output(Log.LogType.MSG, "DictationModule.MainWindow", "MergeLicenseServerInfo", "処理開始");

			// ローカルマシン上の記録データ
			string keyName = @"SOFTWARE\Minoza\DSSPlayerPro\Install\LicenseManager";
			// 取得したいデータのハイブ
			RegistryHive hive = RegistryHive.LocalMachine; 

			// Any exception in the try block is logged and swallowed. The early returns inside it
			// also skip the closing log line.
			bool isChanged = false;
			try
			{
				OptionManager optionManager = UtilDataManager.GetInstance().OptionManager;
				Return ret;
				CfgMnWorkgroup cfgMnWorkgroup;

				// オプションマネージャ情報の取得
				ret = optionManager.GetCfgMnWorkgroup(out cfgMnWorkgroup);

				// With no workgroup configuration there is nothing to merge into.
				if (ret != Return.NORMAL || cfgMnWorkgroup == null)
				{
					// オプションマネージャ情報が取得できない
					return;
				}

				// パラメータ取得
				string address = CommonMethods.GetRegistryString(hive, keyName, "Address");
				// Address, port and update time come from the registry. optTimeStr is only used to
				// tell whether the options ever recorded a license server time.
				uint port = CommonMethods.GetRegistryUint(hive, keyName, "Port");
				string LpTimeStr = CommonMethods.GetRegistryString(hive, keyName, "UpdateTime");
				string optTimeStr = DateTimeString.GetString(cfgMnWorkgroup.dtLicenseServerTime);
				
				// Both the address and the time must be empty. The registry values are then copied
				// even if they are themselves empty, and the stored time is left unchanged.
				if (string.IsNullOrEmpty(cfgMnWorkgroup.strLicenseServerAddress) && string.IsNullOrEmpty(optTimeStr))
				{
					// オプション情報がなければ、そのままマージ
					cfgMnWorkgroup.strLicenseServerAddress = address;
					cfgMnWorkgroup.uiLicenseServerPort = port;
					optionManager.SetCfgMnWorkgroup(cfgMnWorkgroup);
					return;
				}
				// string.Compare is case-sensitive, so an address that differs only in letter case
				// counts as changed.
				if (string.Compare(address, cfgMnWorkgroup.strLicenseServerAddress) != 0)
				{
					isChanged = true;
				}
				if (port != cfgMnWorkgroup.uiLicenseServerPort)
				{
					isChanged = true;
				}

				// ライセンスサーバ情報変更時の処理
				if (isChanged && optionManager.emUseConfigFile == UseConfigFile.USE_SETTING_TO_NETWORK_SPECIFY_CONFIG)
				{
					// 保存されたライセンスサーバ情報の更新時刻を取得
					DateTime cfgTime = cfgMnWorkgroup.dtLicenseServerTime;
					DateTime lpTime  = DateTimeString.GetValue(LpTimeStr);
						
					// When the stored option time is later than the registry time, the option
					// values are written to the registry through the LMwrapper. When the registry
					// time is the same or newer, nothing is changed here.
					if(cfgTime.CompareTo(lpTime) > 0)
					{
					    // LPの方が古い場合は、LPの方を変更
					    LMwrapper lmWrapper = CommonMethods.GetLMWrapper();
						lmWrapper.SetRegistry(cfgMnWorkgroup.strLicenseServerAddress, (int)cfgMnWorkgroup.uiLicenseServerPort);
					}
				}
			}
			catch (Exception ex)
			{
				Log.Output(Log.LogType.ERR, "DictationModule.MainWindow", "MergeLicenseServerInfo", ex.Message);
			}

			Log.Output(Log.LogType.MSG, "DictationModule.MainWindow", "MergeLicenseServerInfo", "処理終了");
		}
		#endregion

		#region Help機能

		/// <summary>
		/// 商標の確認表示
		/// </summary>
		private void ShowTrademarks()
		{
			// A missing install registry key gives an empty path and nothing is opened. The file
			// itself is not checked for existence before Process.Start is called with it.
			string fileName = GetLegalNoticeFilePath("Trademarks.pdf");
			if (string.IsNullOrEmpty(fileName))
			{
				// ファイルがないため処理を行わない。
				return;
			}
			Process.Start(fileName);
		}

		/// <summary>
		/// サードパーティソフトウエア契約に関する情報の確認表示
		/// </summary>
		private void ShowThirdPartySoftware()
		{
			// Behaves like ShowTrademarks: an empty path means nothing is opened.
			string fileName = GetLegalNoticeFilePath("ThirdPartySoftware.pdf");
			if (string.IsNullOrEmpty(fileName))
			{
				return;
			}
			Process.Start(fileName);
		}

		/// <summary>
		/// 法的告知ファイル格納へのフルパス取得メソッド
		/// </summary>
		/// <param name="legalNoticeFileName">法的告知ファイル名
		/// ("Trademarks.pdf" or "ThirdPartySoftware.pdf")</param>
		/// <returns>法的告知ファイル格納へのフルパス</returns>
		public string GetLegalNoticeFilePath(string legalNoticeFileName)
		{
			var method = MethodBase.GetCurrentMethod();
			string legalNoticeFilePath;
			using (var key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Minoza\\DSSPlayerPro\\Dictation Module\\Install", false))
			{
				if (key == null)
				{
					Log.Output(Log.LogType.ERR, method.DeclaringType.FullName, method.Name, "Registry.LocalMachine.OpenSubKey() is null");
					return string.Empty;
				}
				legalNoticeFilePath = (string)key.GetValue("Path");
			}
			legalNoticeFilePath = Path.Combine(legalNoticeFilePath, "i18n");
			var general = UtilDataManager.GetInstance().CfgGeneral;
			if (general == null)
			{
				Log.Output(Log.LogType.WRN, method.DeclaringType.FullName, method.Name, "UtilDataManager.GetInstance().CfgGeneral is null");
				legalNoticeFilePath = Path.Combine(legalNoticeFilePath, "ENU");
				legalNoticeFilePath = Path.Combine(legalNoticeFilePath, legalNoticeFileName);
				return legalNoticeFilePath;
			}
			// ENU is used when the general settings are missing or the selected language is empty.
			// Otherwise the folder name comes from Glossary.GetInitLanguage, not from
			// strLanguageSelectionLanguage itself.
			if (general.strLanguageSelectionLanguage == string.Empty)
			{
				Log.Output(Log.LogType.MSG, method.DeclaringType.FullName, method.Name, "general.strLanguageSelectionLanguage is Empty");
				legalNoticeFilePath = Path.Combine(legalNoticeFilePath, "ENU");
				legalNoticeFilePath = Path.Combine(legalNoticeFilePath, legalNoticeFileName);
				return legalNoticeFilePath;
			}
			string initLanguages = DSS.GUIResourceLib.Glossary.GetInitLanguage();
			legalNoticeFilePath = Path.Combine(legalNoticeFilePath, initLanguages);
			legalNoticeFilePath = Path.Combine(legalNoticeFilePath, legalNoticeFileName);
			return legalNoticeFilePath;
		}

		/// <summary>
		/// ツールアイコンダミーメソッド
		/// </summary>
		public void ToolItemDummy(object sender, EventArgs e)
		{
			// Forwards to ToolItem_Enable; the sender and EventArgs parameters let it be attached
			// to tool item events.
			ToolItem_Enable();
		}
		#endregion
	}
}

/*
 * Handles the Play, Tools and Device menus and the related toolbar buttons of the dictation main
 * window, as part of the MainWindow form class. Most click handlers write a log entry and then
 * pass the request to one of the event objects held by wkaDataField: PlayEvent, its
 * PlayButtonEventOperation, ToolsEvent or DeviceEvent. The handlers that run when a menu is
 * clicked, toolsMenuItem_Click and deviceMenuItem_Click, recompute each item's Enabled state from
 * matching check methods before the drop-down appears. Check marks are kept in step between the
 * Tools menu and the toolbar split buttons: the noise items act as a single-choice group,
 * send/receive items are matched by position in the split button's drop-down, and e-mail profile
 * items are matched by profile name. The send mode and e-mail profile shown are read from
 * OptionOtherData, and the resolved e-mail profile id is written back there.
 */
using System;
using System.Collections;
using System.Text;
using System.Security;
using System.Windows.Forms;
using System.Linq;

using DSS.GUIControlLib;
using DSS.UtilityLib;
using DSS.FileOperationLib;
using DSS.DeviceOperation;
using DSS.PlayerLib;
using DSS.GUIResourceLib;

namespace DSS.App.DictationModule
{
	// DSS.Log (a namespace of DSS.dll) would hide the GUIControlLib Log class for this namespace.
	using Log = DSS.GUIControlLib.Log;

	/// <summary>
	/// ディクテーションモジュールのメインウィンドウです。
	/// </summary>
	public partial class MainWindow : System.Windows.Forms.Form
	{
		///<summary>
		///		nextVerbalCommentMenuItemのClickイベントハンドラです。
		///</summary>
		///<param name="sender">sender</param>
		///<param name="e">e</param>
		private void nextVerbalCommentMenuItem_Click(object sender, System.EventArgs e)
		{
            // The Play menu handlers from here through tonedownMenuItem_Click follow one pattern:
            // they record the call with Log.Output and UnitDebug.Write, then forward the action to
            // wkaDataField.PlayEvent with no arguments, so all player logic and limits live in
            // PlayEvent.
            Log.Output(Log.LogType.METHOD, @"DictationModule.MainWindow", @"nextVerbalCommentMenuItem", @"nextVerbalComment処理開始");
            UnitDebug.Write("DMMainWindow", "nextVerbalCommentMenuItem_Click", "コールされた", true, null);

            // No position is passed; PlayEvent works out which verbal comment counts as next from
            // the player's own state.
            wkaDataField.PlayEvent.NextVerbalComment();
		}

		///<summary>
		///		previousVerbalCommentMenuItemのClickイベントハンドラです。
		///</summary>
		///<param name="sender">sender</param>
		///<param name="e">e</param>
		private void previousVerbalCommentMenuItem_Click(object sender, System.EventArgs e)
		{
            Log.Output(Log.LogType.METHOD, @"DictationModule.MainWindow", @"previousVerbalCommentMenuItem", @"previousVerbalComment処理開始");
            UnitDebug.Write("DMMainWindow", "previousVerbalCommentMenuItem_Click", "コールされた", true, null);

			wkaDataField.PlayEvent.PreviousVerbalComment();
		}

		///<summary>
		///		introScanMenuItemのClickイベントハンドラです。
		///</summary>
		///<param name="sender">sender</param>
		///<param name="e">e</param>
		private void introScanMenuItem_Click(object sender, System.EventArgs e)
		{
            Log.Output(Log.LogType.METHOD, @"DictationModule.MainWindow", @"introScanMenuItem", @"introScan処理開始");
            UnitDebug.Write("DMMainWindow", "introScanMenuItem_Click", "コールされた", true, null);

			// Starting the intro scan is entirely delegated; this handler changes no menu or
			// button state itself.
			wkaDataField.PlayEvent.IntroScan();
		}

		///<summary>
		///		viewAllIndexMarkMenuItemのClickイベントハンドラです。
		///</summary>
		///<param name="sender">sender</param>
		///<param name="e">e</param>
		private void viewAllIndexMarkMenuItem_Click(object sender, System.EventArgs e)
		{
            Log.Output(Log.LogType.METHOD, @"DictationModule.MainWindow", @"viewAllIndexMarkMenuItem_Click", @"viewAllIndexmark処理開始");
            UnitDebug.Write("DMMainWindow", "viewAllIndexMarkMenuItem_Click", "コールされた", true, null);

			// ViewAllIndexMark runs first and SetIndexButtonStatus second, so the index buttons
			// are set from the index-mark state that the call leaves behind; reversing the two
			// lines would show the earlier state.
			wkaDataField.PlayEvent.ViewAllIndexMark();
			SetIndexButtonStatus();
		}

        ///<summary>
        ///		dictationInstructionCommentModeMenuItemのClickイベントハンドラです。
        ///</summary>
        ///<param name="sender">sender</param>
        ///<param name="e">e</param>
        private void dictationInstructionCommentModeMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.METHOD, @"DictationModule.MainWindow", @"nextVerbalCommentMenuItem", @"nextVerbalComment処理開始");
            UnitDebug.Write("DMMainWindow", "dictationInstructionCommentModeMenuItem_Click", "コールされた", true, null);

            // Switches the player into the instruction-comment mode through PlayEvent; no check
            // mark in this menu is changed here.
            wkaDataField.PlayEvent.DictationInstructionCommentMode();
        }

		///<summary>
		///		volumeupMenuItemのClickイベントハンドラです。
		///</summary>
		///<param name="sender">sender</param>
		///<param name="e">e</param>
		private void volumeupMenuItem_Click(object sender, System.EventArgs e)
		{
            Log.Output(Log.LogType.METHOD, @"DictationModule.MainWindow", @"volumeupMenuItem_Click", @"volumeup処理開始");
            UnitDebug.Write("DMMainWindow", "volumeupMenuItem_Click", "コールされた", true, null);

			// The size of each volume, speed or tone step and any upper or lower bound are handled
			// inside PlayEvent, not by these handlers.
			wkaDataField.PlayEvent.VolumeUp();
		}

		///<summary>
		///		volumedownMenuItemのClickイベントハンドラです。
		///</summary>
		///<param name="sender">sender</param>
		///<param name="e">e</param>
		private void volumedownMenuItem_Click(object sender, System.EventArgs e)
		{
            Log.Output(Log.LogType.METHOD, @"DictationModule.MainWindow", @"volumeDownMenuItem", @"volumeDown処理開始");
            UnitDebug.Write("DMMainWindow", "volumedownMenuItem_Click", "コールされた", true, null);

			wkaDataField.PlayEvent.VolumeDown();
		}

		///<summary>
		///		speedupMenuItemのClickイベントハンドラです。
		///</summary>
		///<param name="sender">sender</param>
		///<param name="e">e</param>
		private void speedupMenuItem_Click(object sender, System.EventArgs e)
		{
            Log.Output(Log.LogType.METHOD, @"DictationModule.MainWindow", @"speedupMenuItem_Click", @"Speedup処理開始");
            UnitDebug.Write("DMMainWindow", "speedupMenuItem_Click", "コールされた", true, null);

			wkaDataField.PlayEvent.SpeedUp();
		}

		///<summary>
		///		speeddownMenuItemのClickイベントハンドラです。
		///</summary>
		///<param name="sender">sender</param>
		///<param name="e">e</param>
		private void speeddownMenuItem_Click(object sender, System.EventArgs e)
		{
            Log.Output(Log.LogType.METHOD, @"DictationModule.MainWindow", @"speedDownMenuItem_click", @"speedDown処理開始");
            UnitDebug.Write("DMMainWindow", "speeddownMenuItem_Click", "コールされた", true, null);

			wkaDataField.PlayEvent.SpeedDown();
		}

		///<summary>
		///		toneupMenuItemのClickイベントハンドラです。
		///</summary>
		///<param name="sender">sender</param>
		///<param name="e">e</param>
		private void toneupMenuItem_Click(object sender, System.EventArgs e)
		{
            Log.Output(Log.LogType.METHOD, @"DictationModule.MainWindow", @"toneupMenuItem_Click", @"ToneUp処理開始");
            UnitDebug.Write("DMMainWindow", "toneupMenuItem_Click", "コールされた", true, null);
			wkaDataField.PlayEvent.ToneUp();
		}

		///<summary>
		///		tonedownMenuItemのClickイベントハンドラです。
		///</summary>
		///<param name="sender">sender</param>
		///<param name="e">e</param>
		private void tonedownMenuItem_Click(object sender, System.EventArgs e)
		{
            Log.Output(Log.LogType.METHOD, @"DictationModule.MainWindow", @"ToneDownMenuItem_Click", @"ToneDown処理開始");
            UnitDebug.Write("DMMainWindow", "tonedownMenuItem_Click", "コールされた", true, null);

			wkaDataField.PlayEvent.ToneDown();
		}

        ///<summary>
        ///		noiseOffMenuItemのClickイベントハンドラ。
        ///</summary>
        ///<param name="sender">sender</param>
        ///<param name="e">e</param>
        private void noiseOffMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.METHOD, @"DictationModule.MainWindow", @"noiseOffMenuItem_click", @"noiseOff処理開始");
            UnitDebug.Write("DMMainWindow", "noiseupMenuItem_Click", "コールされた", true, null);

            // Noise cancellation goes through PlayButtonEventOperation with an NCParam level,
            // bypassing PlayEvent; the four noise items then behave as one single-choice group.
            wkaDataField.PlayEvent.PlayButtonEventOperation.NoiseCancellation(DSS.PlayerLib.NCParam.NCPARAM_OFF);

            // All four Checked values are written explicitly, so exactly one noise item is checked
            // afterwards whatever the previous selection was.
            noiseOffMenuItem.Checked = true;
            noiseOneMenuItem.Checked = false;
            noiseTwoMenuItem.Checked = false;
            noiseThreeMenuItem.Checked = false;
        }

        ///<summary>
        ///		noiseOneMenuItemのClickイベントハンドラ。
        ///</summary>
        ///<param name="sender">sender</param>
        ///<param name="e">e</param>
        private void noiseOneMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.METHOD, @"DictationModule.MainWindow", @"noiseOneMenuItem_Click", @"noiseを１にする処理開始");
            UnitDebug.Write("DMMainWindow", "noisedownMenuItem_Click", "コールされた", true, null);

            // Same pattern as the Off handler, with level NCPARAM_LV1 and only the first-level
            // item left checked.
            wkaDataField.PlayEvent.PlayButtonEventOperation.NoiseCancellation(DSS.PlayerLib.NCParam.NCPARAM_LV1);

            noiseOffMenuItem.Checked = false;
            noiseOneMenuItem.Checked = true;
            noiseTwoMenuItem.Checked = false;
            noiseThreeMenuItem.Checked = false;
        }

        ///<summary>
        ///		noiseTwoMenuItemのClickイベントハンドラ。
        ///</summary>
        ///<param name="sender">sender</param>
        ///<param name="e">e</param>
        private void noiseTwoMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.METHOD, @"DictationModule.MainWindow", @"noiseTwoMenuItem_Click", @"noiseを2にする処理開始");

            // Same pattern with NCPARAM_LV2; this handler and the next log only through
            // Log.Output, with no UnitDebug trace.
            wkaDataField.PlayEvent.PlayButtonEventOperation.NoiseCancellation(DSS.PlayerLib.NCParam.NCPARAM_LV2);

            noiseOffMenuItem.Checked = false;
            noiseOneMenuItem.Checked = false;
            noiseTwoMenuItem.Checked = true;
            noiseThreeMenuItem.Checked = false;
        }

        ///<summary>
        ///		noiseThreeMenuItemのClickイベントハンドラ。
        ///</summary>
        ///<param name="sender">sender</param>
        ///<param name="e">e</param>
        private void noiseThreeMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.METHOD, @"DictationModule.MainWindow", @"noiseThreeMenuItem", @"noiseを3にする処理開始");

            // Same pattern with NCPARAM_LV3, checking only noiseThreeMenuItem.
            wkaDataField.PlayEvent.PlayButtonEventOperation.NoiseCancellation(DSS.PlayerLib.NCParam.NCPARAM_LV3);

            noiseOffMenuItem.Checked = false;
            noiseOneMenuItem.Checked = false;
            noiseTwoMenuItem.Checked = false;
            noiseThreeMenuItem.Checked = true;
        }

		/// <summary>
		/// The jump and stop handlers call PlayButtonEventOperation directly rather than going
		/// through PlayEvent.
		/// </summary>
		private void JumpToEnd_Click(object sender, System.EventArgs e)
		{
            Log.Output(Log.LogType.METHOD, @"DictationModule.MainWindow", @"JumpToEnd_Click", @"音声ファイルの最後へジャンプ処理開始");
			wkaDataField.PlayEvent.PlayButtonEventOperation.JumpToEnd();
		}

		/// <summary>
		/// Moves playback to the beginning of the audio file; menu and button states are not
		/// touched here.
		/// </summary>
		private void JumpToTop_Click(object sender, System.EventArgs e)
		{
            Log.Output(Log.LogType.METHOD, @"DictationModule.MainWindow", @"JumpToTop_Click", @"音声ファイルの最初へジャンプ処理開始");

			wkaDataField.PlayEvent.PlayButtonEventOperation.JumpToTop();
		}

		///<summary>
		///		NoiseCancellationLevel_Click。
		///</summary>
		///<param name="sender">sender</param>
		///<param name="e">e</param>
		private void NoiseCancellationLevel_Click(object sender, System.EventArgs e)
		{
            // Unlike the four noise items, this handler leaves the choice of the next level to
            // HotkeyNoiseCancellation and changes none of the noise menu check marks.
            Log.Output(Log.LogType.METHOD, @"DictationModule.MainWindow", @"NoiseCansellationLevel_Click", @"ノイズレベルをトグルする処理開始");

			wkaDataField.PlayEvent.PlayButtonEventOperation.HotkeyNoiseCancellation();
		}

		private void Stop_Click(object sender, System.EventArgs e)
		{
            Log.Output(Log.LogType.METHOD, @"DictationModule.MainWindow", @"Stop_Click", @"Stop処理開始");

			// Stop is requested directly from PlayButtonEventOperation; no menu state is updated
			// in this handler.
			wkaDataField.PlayEvent.PlayButtonEventOperation.Stop();
		}
		
		///<summary>
		///		toolsMenuItem_Clickイベントハンドラです。
		///</summary>
		///<param name="sender"></param>
		///<param name="e"></param>
		private void toolsMenuItem_Click(object sender, System.EventArgs e)
		{
			// Runs when the Tools menu is clicked, so every item's Enabled state below is
			// recomputed from the current ToolsEvent checks each time, just before the drop-down
			// is shown.
			bool blCanSecOpe = false;
            UnitDebug.Write("DMMainWindow", "toolsMenuItem_Click", "コールされた", true, null);
			// When the player is in any state other than Playing, speaker selection and every one
			// of its sub-items are disabled; this method itself never sets them back to enabled.
			if (wkaDataField.PlayEvent.PlayButtonEventOperation.State != PlayerState.PlayerState_Playing)
			{
				this.selectSpeakerMenuItem.Enabled = false;
				for (int i=0; i<selectSpeakerMenuItem.DropDownItems.Count; i++)
				{
					this.selectSpeakerMenuItem.DropDown.Items[i].Enabled = false;
				}
			}

			//SubmitForEMailの事前チェック
			blCanSecOpe = wkaDataField.ToolsEvent.SubmitForEmailCheck();
			// One check result governs the parent item and all of its profile sub-items, so when
			// e-mail submission is not allowed no single profile can be picked either.
			this.submitForEmailMenuItem.Enabled = blCanSecOpe;
			foreach (ToolStripMenuItem item in this.submitForEmailMenuItem.DropDownItems)
			{
				item.Enabled = blCanSecOpe;
			}

			//SubmitForFTP事前チェック
			this.submitForFTPMenuItem.Enabled = wkaDataField.ToolsEvent.SubmitForFTPCheck();

			//SendとReceive事前チェック
			blCanSecOpe = wkaDataField.ToolsEvent.SendAndReceiveCheck();
			// The send/receive parent and each of its sub-items share one result from
			// SendAndReceiveCheck, as with the e-mail items above.
			this.sendAndReceiveMenuItem.Enabled = blCanSecOpe;
            for (int i = 0; i < this.sendAndReceiveMenuItem.DropDown.Items.Count; i++)
            {
                this.sendAndReceiveMenuItem.DropDown.Items[i].Enabled = blCanSecOpe;
            }

			//HotKeyのON・OFF事前チェック
			this.hotkeyOnOffMenuItem.Enabled = wkaDataField.ToolsEvent.hotKeysOnOffCheck();

			//KeyboardSetting事前チェック
			this.keyboardSettingMenuItem.Enabled = wkaDataField.ToolsEvent.KeyboardSettingsCheck();

			//OleSetting事前チェック
			this.oleSettingsMenuItem.Enabled = wkaDataField.ToolsEvent.OLEsettinsCheck();

			// Options depends on ToolsEvent.OptionCheck alone; the Device menu's settings item
			// uses a separate rule in IsDeviceSettingMenuEnable.
			this.optionsMenuItem.Enabled = wkaDataField.ToolsEvent.OptionCheck();

            // Written after all checks, so this entry marks the end of the enable and disable
            // pass.
            Log.Output(Log.LogType.METHOD, @"DictationModule.MainWindow", @"ToolsMenuItem_Click", @"ToolsMenuItem有効無効チェック");
        }

        /// <summary>
        /// SubmitEMailSplitButtonのButtonClickイベントハンドラ
        /// DropDownItemsで選択されているものがあればそのプロファイルでメール送信、
        /// 無ければ規定のプロファイル送信する
        /// </summary>
        /// <param name="sender">SplitButton</param>
        /// <param name="e">規定値</param>
        private void SubmitEMailSplitButton_ButtonClick(object sender, EventArgs e)
        {
            // DropDownItemsがnullの場合は何もしない
            if (SubmitEMailSplitButton.DropDown.Items == null || SubmitEMailSplitButton.DropDown.Items.Count == 0)
            { return; }

            // DropDownItemsに選択されているものがあればそれを採用
            foreach (ToolStripMenuItem menuItem in SubmitEMailSplitButton.DropDown.Items)
            {
                // Choice order is: a checked drop-down item first, then the default profile, then
                // the first drop-down item; a checked item's Text is taken as the profile name and
                // the method stops at the first one found.
                if (menuItem.Checked)
                {
                    wkaDataField.ToolsEvent.SubmitForEmail(menuItem.Text);
                    return;
                }
            }

            // 規定のプロファイルを探す
            ArrayList cfgMfEmailProfileInfo = null;

            // With nothing checked, the profile list kept by UtilDataManager is searched for the
            // profile marked as default.
            cfgMfEmailProfileInfo = UtilDataManager.GetInstance().CfgMfEmailProfileList;

            // A null profile list ends the method without sending, even though the drop-down is
            // known to hold items.
            if (cfgMfEmailProfileInfo == null)
            {
                Log.Output(Log.LogType.METHOD, @"TranscriptionModule.MainWindow", @"MainWindow", @"Profile情報がNULL。リターン");
                return;
            }

            foreach (OptionManagement.CfgMfEmailProfile EmailProfile in cfgMfEmailProfileInfo)
            {
                // Null entries are skipped; the first profile whose uiProfileDefault equals 1 is
                // sent by its strProfileName.
                if ((EmailProfile != null) && (EmailProfile.uiProfileDefault == 1))
                {
                    wkaDataField.ToolsEvent.SubmitForEmail(EmailProfile.strProfileName);
                    return;
                }
            }

            // Last resort when no profile is marked default; the Count test at the top guarantees
            // index 0 exists. Example: items "Work" and "Home", none checked, no default in the
            // list, so "Work" is passed to SubmitForEmail.
            wkaDataField.ToolsEvent.SubmitForEmail(SubmitEMailSplitButton.DropDown.Items[0].Text);
        }

        /// <summary>
        /// 規定のメールプロファイル確認
        /// </summary>
        void ToolsEvent_SelectProfileChange()
        {
            // Resolves the stored profile id to a profile, falls back to a default when needed,
            // writes the resolved id back, and moves the check marks in both e-mail drop-downs and
            // the split-button tooltip to that profile.
            uint select = OptionOtherData.uiSendViaEmailProfile;

            //idからプロファイル取得
            OptionManagement.CfgMfEmailProfile selectProfile = null;

            // selectProfile stays null when no profile has the stored id, and that null is what
            // starts the fallback search below.
            this.optionManager.GetCfgMfEmailProfile(select, out selectProfile);

            // allOff becomes true only when the option manager returns no list or an empty one; a
            // non-empty list with no default leaves it false, so the drop-down fallback is skipped
            // and the method returns at the null test without changing anything.
            bool allOff = false;
            if (null == selectProfile)
            {
                ArrayList list = null;
                this.optionManager.GetCfgMfEmailProfileList(out list);

                if (null == list || 1 > list.Count)
                {
                    allOff = true;
                }

                //規定のプロファイルが取れなかったときはDefaultを探す
                foreach (OptionManagement.CfgMfEmailProfile item in (list ?? new ArrayList()))
                {
                    // The first non-null profile with uiProfileDefault equal to 1 is taken, and
                    // finding one clears allOff.
                    if ((item != null) && (item.uiProfileDefault == 1))
                    {
                        selectProfile = item;
                        allOff = false;
                        break;
                    }
                }

                //規定のプロファイルが取れなかったとき
                if (allOff && (0 < submitForEmailMenuItem.DropDown.Items.Count))
                {
                    // Fallback for an empty or missing list: the first Tools e-mail item's text is
                    // turned back into an id and that profile is looked up; it runs only when the
                    // drop-down has at least one item.
                    uint id = optionManager.GetCfgMfEmailProfileNameToId(submitForEmailMenuItem.DropDown.Items[0].Text);
                    optionManager.GetCfgMfEmailProfile(id, out selectProfile);
                }
            }

            // If every route failed, neither the stored option nor any check mark is touched.
            if (null == selectProfile)
            {
                return;
            }
            // The stored id is replaced with the resolved profile's id. Example: stored id 7
            // matches no profile, the list holds A (default 0) and B (default 1), so
            // uiSendViaEmailProfile becomes B's uiProfileId and B is checked.
            OptionOtherData.uiSendViaEmailProfile = selectProfile.uiProfileId;

            // Matching is by name: each item is first unchecked, then checked again only if its
            // Text equals strProfileName, so an item for a different profile never stays checked.
            foreach (ToolStripMenuItem item in submitForEmailMenuItem.DropDown.Items)
            {
                if (item != null)
                {
                    item.Checked = false;

                    if (item.Text == selectProfile.strProfileName)
                    {
                        item.Checked = true;
                    }
                }
            }

            foreach (ToolStripMenuItem item in SubmitEMailSplitButton.DropDown.Items)
            {
                if (item != null)
                {
                    item.Checked = false;

                    if (item.Text == selectProfile.strProfileName)
                    {
                        // The split button's tooltip is built from glossary entry 1102 followed by
                        // the profile name in parentheses, for example the glossary text plus
                        // "(B)".
                        SubmitEMailSplitButton.ToolTipText = Glossary.GetStringReplace(1102) + "(" + selectProfile.strProfileName + ")";
                        item.Checked = true;
                    }
                }
            }

            // ドロップダウンアイテムから選択されているものがあれば終了
            foreach (ToolStripMenuItem item in SubmitEMailSplitButton.DropDown.Items)
            {
                if (item.Checked)
                {
                    return;
                }
            }
        }

		///<summary>
		///		submitForEmail_Clickです。
		///</summary>
		///<param name="sender">sender</param>
		///<param name="e">e</param>
		private void submitForEmailMenuItem_Click(object sender, System.EventArgs e)
		{
            Log.Output(Log.LogType.METHOD, @"DictationModule.MainWindow", @"submitForEmailMenuItem_Click", @"SendViaEmail処理開始");
            UnitDebug.Write("DMMainWindow", "submitForEmailMenuItem_Click", "コールされた", true, null);

            // The clicked item's Text is passed as the profile name, so this one handler serves
            // any profile item it is attached to; a sender that is not a ToolStripMenuItem is
            // logged as an error and ignored.
            ToolStripMenuItem toolStrip = sender as ToolStripMenuItem;
            
            if (toolStrip == null)
            {
                Log.Output(Log.LogType.ERROR, @"DictationModule.MainWindow", @"submitForEmailMenuItem_Click", @"ToolStripMenuItem以外のオブジェクトのイベントでこのメソッドに入った");
                return;
            }

            wkaDataField.ToolsEvent.SubmitForEmail(toolStrip.Text);
        }

		///<summary>
		///		ツールバーの送受信ボタン・ツールメニューの送受信処理に共通する有効無効を設定
		///</summary>
		private void SendAndReceiveCheckOn()
		{
			// Without loaded option data there is no mode to show, so every check mark is left as
			// it was.
			if (this.OptionOtherData == null)
				return;

			// Both drop-downs are cleared first, so after the switch at most one mode is checked
			// in each.
			foreach (ToolStripMenuItem menuItem in this.SendRecerveSplitButton.DropDown.Items)
			{
				menuItem.Checked = false;
			}

			foreach (ToolStripMenuItem menuItem in this.sendAndReceiveMenuItem.DropDown.Items)
			{
				menuItem.Checked = false;
			}

			// uiSendReceive selects the mode: 0 send and receive, 1 send, 2 receive, matching
			// indexes 0, 1 and 2 of the split button's drop-down; any other value leaves
			// everything unchecked. Example: 1 checks sendMenuItem and split-button item 1.
			switch (OptionOtherData.uiSendReceive)
			{
				case 0:
					// 送受信
					this.dropDownsendAndReceiveMenuItem.Checked = true;
					// The as cast with a null test leaves the mark unset, instead of throwing,
					// when the item at that index is not a menu item.
					ToolStripMenuItem item0 = this.SendRecerveSplitButton.DropDown.Items[0] as ToolStripMenuItem;
					if (item0 != null)
					{
						item0.Checked = true;
					}

					break;
				case 1:
					// 送信
					this.sendMenuItem.Checked = true;
					ToolStripMenuItem item1 = this.SendRecerveSplitButton.DropDown.Items[1] as ToolStripMenuItem;
					if (item1 != null)
					{
						item1.Checked = true;
					}

					break;
				case 2:
					// 受信
					this.receiveStripMenuItem.Checked = true;
					ToolStripMenuItem item2 = this.SendRecerveSplitButton.DropDown.Items[2] as ToolStripMenuItem;
					if (item2 != null)
					{
						item2.Checked = true;
					}

					break;
				default:
					break;
			}
		}

		/// <summary>
		/// ツールバーの送受信ボタンのドロップダウンアイテムのClickイベントハンドラ
		/// </summary>
		/// <param name="sender">ToolStripMenuItem</param>
		/// <param name="e">規定値</param>
		private void sendAndReceiveCheck_Click(object sender, EventArgs e)
		{
            UnitDebug.Write("DMMainWindow", "sendAndReceiveCheck_Click", "コールされた", true, null);
            // The direct cast means this handler must be attached only to ToolStripMenuItem
            // senders.
            ToolStripMenuItem senderItem = (ToolStripMenuItem)sender;

			 // All three Tools items and every split-button item are cleared before the clicked
			 // item is matched, so a single mode ends up checked, as in SendAndReceiveCheckOn.
			 this.dropDownsendAndReceiveMenuItem.Checked = false;
			 this.sendMenuItem.Checked = false;
			 this.receiveStripMenuItem.Checked = false;

			// The clicked item is identified by comparing its Text with these three glossary
			// strings, so menu texts must come from the same entries; text that matches none
			// leaves every item unchecked and starts no operation.
			string menuText1 = Glossary.GetString(1692);
			string menuText2 = Glossary.GetString(1096);
			string menuText3 = Glossary.GetString(1635);

			for (int i=0; i<SendRecerveSplitButton.DropDown.Items.Count; i++)
			{
				((ToolStripMenuItem)this.SendRecerveSplitButton.DropDown.Items[i]).Checked = false;
			}

			// A match checks the Tools item and the split-button item at the index
			// SendAndReceiveCheckOn uses for the same mode, then starts the operation through
			// ToolsEvent.
			if (senderItem.Text == menuText1)
			{
				Log.Output(Log.LogType.METHOD, @"DictationModule.MainWindow", @"SendAndReceiveCheck_Click", @"SendAndReceive選択");
                this.dropDownsendAndReceiveMenuItem.Checked = true;
				((ToolStripMenuItem)this.SendRecerveSplitButton.DropDown.Items[0]).Checked = true;
				wkaDataField.ToolsEvent.SendAndReceive();
			}

			// Same steps for sending only, using index 1.
			if (senderItem.Text == menuText2)
			{
				Log.Output(Log.LogType.METHOD, @"DictationModule.MainWindow", @"SendAndReceiveCheck_Click", @"Send選択");
                this.sendMenuItem.Checked = true;
				((ToolStripMenuItem)this.SendRecerveSplitButton.DropDown.Items[1]).Checked = true;
				wkaDataField.ToolsEvent.Send();
			}

			// Same steps for receiving only, using index 2.
			if (senderItem.Text == menuText3)
			{
				Log.Output(Log.LogType.METHOD, @"DictationModule.MainWindow", @"SendAndReceiveCheck_Click", @"Receive選択");
                this.receiveStripMenuItem.Checked = true;
				((ToolStripMenuItem)this.SendRecerveSplitButton.DropDown.Items[2]).Checked = true;
				wkaDataField.ToolsEvent.Receive();
			}
		}

		private void SendRecerveSplitButton_Click(object sender, EventArgs e)
		{
			Log.Output(Log.LogType.METHOD, @"DictationModule.MainWindow", @"SendReceiveSplitButton_Click", @"送受信操作実行開始");

			// A click on the split button's main area does not pick one of the three operations
			// itself; it calls ToolsEvent.SetSendMode.
			wkaDataField.ToolsEvent.SetSendMode();
		}

		///<summary>
		///		submitForFTPMenuItem_Clickです。
		///</summary>
		///<param name="sender">sender</param>
		///<param name="e">e</param>
		private void submitForFTPMenuItem_Click(object sender, System.EventArgs e)
		{
            Log.Output(Log.LogType.METHOD, @"DictationModule.MainWindow", @"submitForFTPMenuItem_Click", @"submitForFTP処理実行");
            UnitDebug.Write("DMMainWindow", "submitForFTPMenuItem_Click", "コールされた", true, null);

			// FTP submission is delegated with no argument; whether it is allowed is decided
			// earlier by SubmitForFTPCheck when the Tools menu opens.
			wkaDataField.ToolsEvent.SubmitForFTP();
		}

		///<summary>
		///		OLE_Setting_ItemClickイベントハンドラです。
		///</summary>
		///<param name="sender"></param>
		///<param name="e"></param>
		private void OLE_Setting_ItemClick(object sender, System.EventArgs e)
		{
            UnitDebug.Write("DMMainWindow", "OLE_Setting_ItemClick", "コールされた", true, null);

            // A null sender marks a call made from code to refresh the marks; a click on an item
            // that is already checked returns at once so the current choice is not applied again,
            // and a non-menu sender is ignored.
            if (sender != null)
            {
                ToolStripMenuItem item = sender as ToolStripMenuItem;
                if (item == null || item.Checked)
                {
                    return;
                }
            }
			if (sender == null)
			{
				// On refresh the linked mark is taken from OLESetting.Value, where OLELINK_ON
				// means linked.
				if (OLESetting.Value == OLELinkParam.OLELINK_ON)
				{
					this.linkedMenuItem.Checked = true;
				}
				else
				{
					this.linkedMenuItem.Checked = false;
				}
			}
			else
			{
				// On a real click, ToolsEvent.OLESettings makes the change and its return value
				// becomes the new linked state.
				this.linkedMenuItem.Checked = wkaDataField.ToolsEvent.OLESettings();
			}

			// embeddedMenuItem is set to the opposite of linkedMenuItem in both branches, so the
			// pair behaves as a two-way choice.
			if (this.linkedMenuItem.Checked)
			{
				Log.Output(Log.LogType.METHOD, @"DictationModule.MainWindow", @"SendAndReceive", @"OLE(linked)処理");
				this.embeddedMenuItem.Checked = false;
			}
			else
			{
				Log.Output(Log.LogType.METHOD, @"DictationModule.MainWindow", @"SendAndReceive", @"OLE(embedded)処理");
				this.embeddedMenuItem.Checked = true;
			}
		}

		///<summary>
		///		hotkeyOnOffMenuItem_Clickです。
		///</summary>
		///<param name="sender">sender</param>
		///<param name="e">e</param>
		private void hotkeyOnOffMenuItem_Click(object sender, System.EventArgs e)
		{
            Log.Output(Log.LogType.METHOD, @"DictationModule.MainWindow", @"hotkeyOnOffMenuItem_click", @"HotkeyOnOff切り替え処理実行");
            UnitDebug.Write("DMMainWindow", "hotkeyOnOffMenuItem_Click", "コールされた", true, null);

            // HotkeysOnOff runs first so that ToolItem_Enable works from the state the toggle
            // leaves behind.
            wkaDataField.ToolsEvent.HotkeysOnOff();

            ToolItem_Enable();
        }

		///<summary>
		///		selectSpeakerMenuItem_DropDownOpenedです。
		///</summary>
		///<param name="sender">sender</param>
		///<param name="e">e</param>
		private void selectSpeakerMenuItem_DropDownOpened(object sender, System.EventArgs e)
		{
            Log.Output(Log.LogType.METHOD, @"DictationModule.MainWindow", @"selectSpeakerMenuItem_DropDownOpened", @"SelectSpeakerドロップダウン");
            UnitDebug.Write("DMMainWindow", "selectSpeakerMenuItem_DropDownOpened", "コールされた", true, null);

			// Outside the Playing state the handler returns at once, leaving the sub-items
			// disabled as toolsMenuItem_Click sets them.
			if (wkaDataField.PlayEvent.PlayButtonEventOperation.State != PlayerState.PlayerState_Playing)
			{
				return;
			}

			string[] deviceNameList = null;
			string[] deviceIdList = null;     
			// Two device queries: PC speakers into deviceNameList and USB speakers into
			// deviceIdList; only the length of each array is used, to enable the matching menu
			// item.
			wkaDataField.PlayEvent.PlayButtonEventOperation.GetSpeakerDevices(out deviceNameList,DeviceType.DeviceType_PCSpeaker);
			wkaDataField.PlayEvent.PlayButtonEventOperation.GetSpeakerDevices(out deviceIdList, DeviceType.DeviceType_USBSpeaker);

			// Example: one PC speaker and no USB speaker enables pCSpeakerMenuItem and disables
			// minozaDeviceSpeakerMenuItem.
			if (deviceNameList.Length > 0)
			{
				this.pCSpeakerMenuItem.Enabled = true;
			}
			else
			{
				this.pCSpeakerMenuItem.Enabled = false;
			}

			if(deviceIdList.Length > 0)
			{
				this.minozaDeviceSpeakerMenuItem.Enabled = true;
			}
			else
			{
				this.minozaDeviceSpeakerMenuItem.Enabled = false;
			}
		}

		///<summary>
		///		selectSpeakerMenuItem_Clickです。
		///</summary>
		///<param name="sender">sender</param>
		///<param name="e">e</param>
		private void selectSpeakerMenuItem_Click(object sender, System.EventArgs e)
		{
            Log.Output(Log.LogType.METHOD, @"DictationModule.MainWindow", @"selectSpeakerMenuitem_Click", @"SelectSpeaker切り替え開始");
            UnitDebug.Write("DMMainWindow", "selectSpeakerMenuItem_Click", "コールされた", true, null);

			// The sender is compared by reference with the two speaker items; any other sender
			// selects nothing but still reaches ToolItem_Enable.
			ToolStripMenuItem sendMenu = ( ToolStripMenuItem )sender;
			if (sendMenu == this.pCSpeakerMenuItem)
			{
				wkaDataField.ToolsEvent.SelectSpeaker(DeviceType.DeviceType_PCSpeaker);
			}
			else if (sendMenu == this.minozaDeviceSpeakerMenuItem)
			{
				wkaDataField.ToolsEvent.SelectSpeaker(DeviceType.DeviceType_USBSpeaker);
			}

            ToolItem_Enable();
        }

        ///<summary>
        ///		SelectSpeakerButton_Clickです。
        ///</summary>
        ///<param name="sender">sender</param>
        ///<param name="e">e</param>
        private void SelectSpeakerButton_Click(object sender, System.EventArgs e)
		{
            Log.Output(Log.LogType.METHOD, @"DictationModule.MainWindow", @"SelectSpeakerButton", @"SelectSpearker(ボタン)切り替え処理");
            UnitDebug.Write("DMMainWindow", "SelectSpeakerButton_Click", "コールされた", true, null);

			// DeviceType_NONE names no particular device, so the choice is left to
			// ToolsEvent.SelectSpeaker; ToolItem_Enable then runs on the result.
			wkaDataField.ToolsEvent.SelectSpeaker(DeviceType.DeviceType_NONE);

            ToolItem_Enable();
        }
		
		private void selectSpeakerEvent(object sender, EventArgs e)
		{ 
		}

		///<summary>
		///		keyboardSettingMenuItem_Clickです。
		///</summary>
		///<param name="sender">sender</param>
		///<param name="e">e</param>
		private void keyboardSettingMenuItem_Click(object sender, System.EventArgs e)
		{
            Log.Output(Log.LogType.METHOD, @"DictationModule.MainWindow", @"keyboardSettingMenuItem_Click", @"KeyboardSettings処理開始");
            UnitDebug.Write("DMMainWindow", "keyboardSettingMenuItem_Click", "コールされた", true, null);

			// Keyboard settings are delegated to ToolsEvent; availability is decided earlier by
			// KeyboardSettingsCheck.
			wkaDataField.ToolsEvent.KeyboardSettings();
		}

		///<summary>
		///		optionsMenuItem_Clickです。
		///</summary>
		///<param name="sender">sender</param>
		///<param name="e">e</param>
		private void optionsMenuItem_Click(object sender, System.EventArgs e)
		{
            Log.Output(Log.LogType.METHOD, @"DictationModule.MainWindow", @"optionsMenuItem_Click", @"Option処理開始");
            UnitDebug.Write("DMMainWindow", "optionsMenuItem_Click", "コールされた", true, null);

			// The options action is delegated to ToolsEvent; OptionCheck decides beforehand
			// whether this item can be clicked.
			wkaDataField.ToolsEvent.Options();
		}

		///<summary>
		///		deviceMenuItem_Clickです。
		///</summary>
		///<param name="sender">sender</param>
		///<param name="e">e</param>
		private void deviceMenuItem_Click(object sender, System.EventArgs e)
		{
            // Like the Tools menu, every Device item's Enabled state is recomputed on each click:
            // one DeviceEvent check per download folder A to G, then selected files, all files,
            // upload, device mode, storage media and date-time, while device settings alone is
            // decided locally by IsDeviceSettingMenuEnable.
            Log.Output(Log.LogType.METHOD, @"DictationModule.MainWindow", @"DeviceMenuItem_Click", @"DeviceMenu有効無効チェック開始");
            UnitDebug.Write("DMMainWindow", "deviceMenuItem_Click", "コールされた", true, null);

			//DownloadFolderA有効無効チェック
			this.downloadFolderAMenuItem.Enabled = wkaDataField.DeviceEvent.DownloadFolderCheck(FolderType.FolderA);

			//DownloadFolderB有効無効チェック
			this.downloadFolderBMenuItem.Enabled = wkaDataField.DeviceEvent.DownloadFolderCheck(FolderType.FolderB);

			//DownloadFolderC有効無効チェック
			this.downloadFolderCMenuItem.Enabled = wkaDataField.DeviceEvent.DownloadFolderCheck(FolderType.FolderC);

			//DownloadFolderD有効無効チェック
			this.downloadFolderDMenuItem.Enabled = wkaDataField.DeviceEvent.DownloadFolderCheck(FolderType.FolderD);

			//DownloadFolderE有効無効チェック
			this.downloadFolderEMenuItem.Enabled = wkaDataField.DeviceEvent.DownloadFolderCheck(FolderType.FolderE);

			//DownloadFolderF有効無効チェック
			this.downloadFolderFMenuItem.Enabled = wkaDataField.DeviceEvent.DownloadFolderCheck(FolderType.FolderF);

			//DownloadFolderG有効無効チェック
			this.downloadFolderGMenuItem.Enabled = wkaDataField.DeviceEvent.DownloadFolderCheck(FolderType.FolderG);

			//DownloadSelectedFiles有効無効チェック
			this.downloadSelectedFilesMenuItem.Enabled = wkaDataField.DeviceEvent.DownloadSelectedFilesCheck();

			//DownloadAll有効無効チェック
			this.downloadAllMenuItem.Enabled = this.wkaDataField.DeviceEvent.DownloadAllCheck();

			//UploadSelectedFiles有効無効チェック
			this.uploadSelectedFilesMenuItem.Enabled = wkaDataField.DeviceEvent.UploadSelectedFilesCheck(null);

			//ChangeDeviceMode有効チェック
			this.changeDeviceModeMenuItem.Enabled = wkaDataField.DeviceEvent.ChangeDeviceModeCheck();
            
			//ChangeStorageMedia有効無効チェック
			this.changeStorageMedia.Enabled = wkaDataField.DeviceEvent.ChangeStorageMediaCheck();

			//SynchronizeDateTime有効無効チェック
			this.syncronizeDateTimeMenuItem.Enabled = wkaDataField.DeviceEvent.SynchronizeDateTimeCheck();

			//DeviceSettings有効無効チェック
			this.deviceSettingsMenuItem.Enabled = IsDeviceSettingMenuEnable();

            Log.Output(Log.LogType.METHOD, @"DictationModule.MainWindow", @"DeviceMenuItem_Click", @"DeviceMenu有効無効チェック終了");
        }
		
		/// <summary>
		/// DeviceSettingsMenuを有効にするかどうか
		/// </summary>
		/// <returns>有効にするなら true</returns>
		private bool IsDeviceSettingMenuEnable()
		{
			// Returns true only when CommonMethods.IsOptionDisable reports false and the
			// permission record's uiPermissionEnabled is not zero; any exception yields false.
			try
			{
                // オプションが使用禁止なら無効
                bool disable = CommonMethods.IsOptionDisable();

                // 権限が無効なら無効
				//権限の取得
				OptionManagement.CfgMnPermission cfgMfPermission = null;
                // If GetCfgMnPermission leaves the record null, the next line throws, and the
                // catch below turns that into false.
                optionManager.GetCfgMnPermission(out cfgMfPermission);
                // The uint flag is cast to int and compared with zero. Example:
                // uiPermissionEnabled 1 with options allowed returns true; 0 returns false
                // whatever IsOptionDisable says.
                int iCfgPerRecorder = (int)cfgMfPermission.uiPermissionEnabled;

                if (iCfgPerRecorder == 0 || disable)
                {
                    return false;
                }

                // 有効なら true
				return true;
			}
            catch (Exception)
            {
            }

			// Reached only after an exception, so a failed permission lookup keeps the settings
			// item disabled.
			return false;
		}

		///<summary>
		///		downloadFolderBMenuItem_Clickです。
		///</summary>
		///<param name="sender">sender</param>
		///<param name="e">e</param>
		private void downloadFolderBMenuItem_Click(object sender, System.EventArgs e)
		{
            Log.Output(Log.LogType.METHOD, @"DictationModule.MainWindow", @"DownloadFolderBmenuItem_Click", @"DownloadFolderB処理開始");
            UnitDebug.Write("DMMainWindow", "downloadFolderBMenuItem_Click", "コールされた", true, null);

			// The folder is chosen by FolderType alone and null is passed as the second argument,
			// the same as in the A and C handlers.
			wkaDataField.DeviceEvent.DownloadFolder(FolderType.FolderB, null);
		}

		///<summary>
		///		downloadFolderAMenuItem_Clickです。
		///</summary>
		///<param name="sender">sender</param>
		///<param name="e">e</param>
		private void downloadFolderAMenuItem_Click(object sender, System.EventArgs e)
		{
            Log.Output(Log.LogType.METHOD, @"DictationModule.MainWindow", @"DownloadFolderAMenuitem_Click", @"DownloadFolderA処理開始");
            UnitDebug.Write("DMMainWindow", "downloadFolderAMenuItem_Click", "コールされた", true, null);

			// Same call as the B handler, for FolderType.FolderA.
			wkaDataField.DeviceEvent.DownloadFolder(FolderType.FolderA, null);
		}

		///<summary>
		///		downloadFolderCMenuItem_Clickです。
		///</summary>
		///<param name="sender">sender</param>
		///<param name="e">e</param>
		private void downloadFolderCMenuItem_Click(object sender, System.EventArgs e)
		{
            Log.Output(Log.LogType.METHOD, @"DictationModule.MainWindow", @"DownloadFolderCMenuitem_Click", @"DownloadFolderC処理開始");
            UnitDebug.Write("DMMainWindow", "downloadFolderCMenuItem_Click", "コールされた", true, null);

			// Same call for FolderType.FolderC; each handler relies on deviceMenuItem_Click having
			// disabled the item when DownloadFolderCheck fails.
			wkaDataField.DeviceEvent.DownloadFolder(FolderType.FolderC, null);
		}
	}
}

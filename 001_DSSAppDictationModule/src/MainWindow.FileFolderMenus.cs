/*
 * Keeps the main window's toolbar buttons and menu items in step with state checks exposed by the
 * event objects held in wkaDataField (FileEvent, PlayEvent, ViewEvent, ToolsEvent, EditEvent and
 * FolderEvent), and forwards menu clicks to the matching operations on those objects.
 * ToolItem_Enable refreshes toolbar Enabled flags, writing only where a value differs. It then
 * picks hotkey, filter, inline-edit and speaker icons from OptionOtherData and the current
 * IconSize. The file, folder and edit menu handlers set their items' Enabled flags from the same
 * checks, so menus and toolbar agree. Each click handler logs, writes a debug trace, and hands the
 * work to wkaDataField without checking state itself.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DSS.PlayerLib;
using DSS.GUIControlLib;
using static DSS.GUIControlLib.ToolBarInfo;
using DSS.GUIResourceLib;

namespace DSS.App.DictationModule
{
	// DSS.Log (a namespace of DSS.dll) would hide the GUIControlLib Log class for this namespace.
	using Log = DSS.GUIControlLib.Log;

	public partial class MainWindow : System.Windows.Forms.Form
	{
        /// <summary>
		/// ツールバー（メニューバーも含む）上のボタンの有効・無効を切り替える
		/// </summary>
		private void ToolItem_Enable()
		{
            //メニューバー
            //ToolStripMenuItem
            //ファイルメニュー
            if (this.NewDictationButton.Enabled != wkaDataField.FileEvent.NewDictationCheck())
            {
                // Every block in this method follows one pattern: the check is called once to
                // compare and, only on a mismatch, again to assign, so a button whose state
                // already matches is not written to.
                this.NewDictationButton.Enabled = wkaDataField.FileEvent.NewDictationCheck();
            }
            if (this.EditDictationButton.Enabled != wkaDataField.FileEvent.EditDictationCheck())
            {
                this.EditDictationButton.Enabled = wkaDataField.FileEvent.EditDictationCheck();
            }
            if (this.ConvertDictationButton.Enabled != wkaDataField.FileEvent.ConvertDictationCheck())
            {
                this.ConvertDictationButton.Enabled = wkaDataField.FileEvent.ConvertDictationCheck();
            }
            if (this.StartVoiceRecognitionButton.Enabled != wkaDataField.FileEvent.StartVoiceRecognitionCheck())
            {
                this.StartVoiceRecognitionButton.Enabled = wkaDataField.FileEvent.StartVoiceRecognitionCheck();
            }
            if (this.ImportDictationButton.Enabled != wkaDataField.FileEvent.ImportDictationCheck())
            {
                this.ImportDictationButton.Enabled = wkaDataField.FileEvent.ImportDictationCheck();
            }
            if (this.ExportDictationButton.Enabled != wkaDataField.FileEvent.ExportDictationCheck())
            {
                this.ExportDictationButton.Enabled = wkaDataField.FileEvent.ExportDictationCheck();
            }
            if (this.SpritButton.Enabled != wkaDataField.FileEvent.SplitCheck())
            {
                this.SpritButton.Enabled = wkaDataField.FileEvent.SplitCheck();
            }
            // JoinButton and the join menu item both read joinCheck, so the toolbar and the File
            // menu give the same answer for the same state.
            if (this.JoinButton.Enabled != wkaDataField.FileEvent.joinCheck())
            {
                this.JoinButton.Enabled = wkaDataField.FileEvent.joinCheck();
            }
            if (this.EncryptButton.Enabled != wkaDataField.FileEvent.EncryptCheck())
            {
                this.EncryptButton.Enabled = wkaDataField.FileEvent.EncryptCheck();
            }
            if (this.DecryptButton.Enabled != wkaDataField.FileEvent.DecryptCheck())
            {
                this.DecryptButton.Enabled = wkaDataField.FileEvent.DecryptCheck();
            }

            //再生メニュー
            if (this.InsertIndexButton.Enabled != wkaDataField.PlayEvent.InsertIndexMarkCheck())
            {
                // The index mark and intro scan buttons take their state from PlayEvent rather
                // than FileEvent.
                this.InsertIndexButton.Enabled = wkaDataField.PlayEvent.InsertIndexMarkCheck();
            }
            if (this.DeleteIndexButton.Enabled != wkaDataField.PlayEvent.DeleteIndexMarkCheck())
            {
                this.DeleteIndexButton.Enabled = wkaDataField.PlayEvent.DeleteIndexMarkCheck();
            }
            if (this.ViewAllIndexButton.Enabled != wkaDataField.PlayEvent.ViewAllIndexMarkCheck())
            {
                this.ViewAllIndexButton.Enabled = wkaDataField.PlayEvent.ViewAllIndexMarkCheck();
            }
            if (this.introscanButton.Enabled != wkaDataField.PlayEvent.IntroScanCheck())
            {
                this.introscanButton.Enabled = wkaDataField.PlayEvent.IntroScanCheck();
            }

            //editJobData_Source_20070516
            if (this.editJobDataButton.Enabled != wkaDataField.FileEvent.EditJobDataCheck())
            {
                // Although grouped after the play buttons, the job data and status buttons are
                // driven by FileEvent checks, the same ones fileMenuItem_Click uses for
                // editJobDataMenuItem and changeStatusMenuItem.
                this.editJobDataButton.Enabled = wkaDataField.FileEvent.EditJobDataCheck();
            }
            if (this.ChangeStatusButton.Enabled != wkaDataField.FileEvent.ChangeStatusCheck())
            {
                this.ChangeStatusButton.Enabled = wkaDataField.FileEvent.ChangeStatusCheck();
            }

            //表示メニュー
            //プレイバックコントロールウィンドウへ切り替え
            if (this.SwichPlaybackButton.Enabled != wkaDataField.ViewEvent.SwitchToPlaybackControlWindowCheck())
            {
                // The only button driven by ViewEvent; its check is not re-evaluated by any menu
                // handler in this file.
                this.SwichPlaybackButton.Enabled = wkaDataField.ViewEvent.SwitchToPlaybackControlWindowCheck();
            }

			//ホットキーオン／オフ
            if (this.HotKeyButton.Enabled != wkaDataField.ToolsEvent.hotKeysOnOffCheck())
            {
			    // This sets only whether the hotkey button can be pressed; its on or off image is
			    // chosen further down from OptionOtherData.uiHotKey.
			    this.HotKeyButton.Enabled =  wkaDataField.ToolsEvent.hotKeysOnOffCheck();
            }

            //編集メニュー
            if (this.CutButton.Enabled != wkaDataField.EditEvent.CutCheck())
            {
                // The four edit buttons mirror the first four checks in editMenuItem_Click;
                // select-all has no toolbar counterpart here.
                this.CutButton.Enabled = wkaDataField.EditEvent.CutCheck();
            }
            if (this.CopyButton.Enabled != wkaDataField.EditEvent.CopyCheck())
            {
                this.CopyButton.Enabled = wkaDataField.EditEvent.CopyCheck();
            }
            if (this.PasteButton.Enabled != wkaDataField.EditEvent.PasteCheck())
            {
                this.PasteButton.Enabled = wkaDataField.EditEvent.PasteCheck();
            }
            if (this.DeleteButton.Enabled != wkaDataField.EditEvent.DeleteCheck())
            {
                this.DeleteButton.Enabled = wkaDataField.EditEvent.DeleteCheck();
            }
            //フォルダへコピー
            if (this.CopyToFolderButton.Enabled != wkaDataField.EditEvent.CopyToFolderCheck())
            {
                this.CopyToFolderButton.Enabled = wkaDataField.EditEvent.CopyToFolderCheck();
            }
            //フォルダへ移動
            if (this.MoveToFolderButton.Enabled != wkaDataField.EditEvent.MoveToFolderCheck())
            {
                this.MoveToFolderButton.Enabled = wkaDataField.EditEvent.MoveToFolderCheck();
            }
           
            //ツールメニュー  
            //E-Mailにより音声データを提出
			if(this.SubmitEMailSplitButton.Enabled != wkaDataField.ToolsEvent.SubmitForEmailCheck())
            {
                // Submission by e-mail and by FTP are gated by two separate ToolsEvent checks, so
                // either can be enabled without the other.
                this.SubmitEMailSplitButton.Enabled = wkaDataField.ToolsEvent.SubmitForEmailCheck();
            }
			//FTPにより音声データを提出		
			if(this.SubmitFTPButton.Enabled != wkaDataField.ToolsEvent.SubmitForFTPCheck())
            {
                this.SubmitFTPButton.Enabled = wkaDataField.ToolsEvent.SubmitForFTPCheck();
            }
			//原稿で開く
			if(this.openDocumentButton.Enabled != wkaDataField.FileEvent.OpenDocumentCheck())
            {
                this.openDocumentButton.Enabled = wkaDataField.FileEvent.OpenDocumentCheck();
            }
			//原稿関連付け
			if(this.associateDocumentButton.Enabled != wkaDataField.FileEvent.AssociateWithDocumentCheck(true))
            {
                // The argument true is also passed by fileMenuItem_Click, so the toolbar button
                // and the File menu item are enabled under the same condition.
                this.associateDocumentButton.Enabled = wkaDataField.FileEvent.AssociateWithDocumentCheck(true);
            }
			//原稿関連付け解
			if(this.removeAssociateDocumentButton.Enabled != wkaDataField.FileEvent.RemoveAssociationWithDocumentCheck(true))
            {
                // Removing the association uses its own check with the same true argument, paired
                // with associateWithDocumentMenuItem in the File menu.
                this.removeAssociateDocumentButton.Enabled = wkaDataField.FileEvent.RemoveAssociationWithDocumentCheck(true);
            }
			//送受信
			if(this.SendRecerveSplitButton.Enabled != wkaDataField.ToolsEvent.SendAndReceiveCheck())
            {
				// Send and receive is gated here as a whole split button; its drop-down items are
				// only resized, in the Large branch below.
				this.SendRecerveSplitButton.Enabled = wkaDataField.ToolsEvent.SendAndReceiveCheck();
            }

            //フィルタ
            uint hotKey = 0;
            uint filter = 0;
            uint inlineEdit = 0;
			// Without OptionOtherData there is nothing to choose icons from, so the method stops
			// after the Enabled updates above.
			if(this.OptionOtherData!=null)
			{
				// uiHotKey and uiFilter are treated as flags: 0 selects the off icon and any other
				// value selects the on icon.
				hotKey = this.OptionOtherData.uiHotKey;
				filter = this.OptionOtherData.uiFilter;
				// The cast requires FileEvent to be an EventOperation at run time; any other type
				// throws InvalidCastException before any icon is touched.
				inlineEdit = ((EventOperation)wkaDataField.FileEvent).ContentList.InlineEditEnable;//AddUpdate by 20070821 for inlineEdit
			}
			else
			{
				// This early return also skips the inlineEditButton_Click call at the end of the
				// method, so on this path only Enabled states change.
				return;
			}
			// Only Small and Large are handled; any other IconSize value skips both icon branches
			// but still reaches the inlineEditButton_Click call below.
			if(IconSize == CommonMethods.IconSize.Small)
			{
				//ホットキーオン／オフ
				if(hotKey == 0)
				{
					// The images are compared with != on reference type Image, which checks
					// reference identity, so the assignment is skipped only when GetImage returns
					// the very object already shown.
					if(this.hotkeyOnOffMenuItem.Image != toolBarInfo.GetImage(ToolBarType.HotkeysOff, ToolBarInfo.IconSize.Small))
					{
						this.hotkeyOnOffMenuItem.Image = toolBarInfo.GetImage(ToolBarType.HotkeysOff, ToolBarInfo.IconSize.Small);
						// The menu item gets a plain Image assignment, while the toolbar button
						// goes through ChangeToolStripButtonImage so it is resized for the new
						// picture.
						this.ChangeToolStripButtonImage(this.HotKeyButton, toolBarInfo.GetImage(ToolBarType.HotkeysOff, ToolBarInfo.IconSize.Small));

					}
				}
				else // hotKey != 0
				{
					if(this.hotkeyOnOffMenuItem.Image != toolBarInfo.GetImage(ToolBarType.HotkeysOn, ToolBarInfo.IconSize.Small))
					{
						this.hotkeyOnOffMenuItem.Image = toolBarInfo.GetImage(ToolBarType.HotkeysOn, ToolBarInfo.IconSize.Small);
						this.ChangeToolStripButtonImage(this.HotKeyButton, toolBarInfo.GetImage(ToolBarType.HotkeysOn, ToolBarInfo.IconSize.Small));
					}
				}

				// The filter icons are the same _22 resources in both size branches; only the
				// hotkey and speaker icons come in Small and Large variants.
				if(filter == 0)
				{
					if(this.filterOnOffMenuItem.Image != Accessor.GetImage("DM_TM_Icon_FilterOff1_22"))
					{
						this.filterOnOffMenuItem.Image = Accessor.GetImage("DM_TM_Icon_FilterOff1_22");
						// The filter button of the contents list grid gets the same image as the
						// menu item, but only inside this guard, so it is refreshed only when the
						// menu item's image is replaced.
						wkaDataField.ContentsListsGridlines.ContentsFilter.Image = Accessor.GetImage("DM_TM_Icon_FilterOff1_22");
					}
				}
				else
				{
					if(this.filterOnOffMenuItem.Image != Accessor.GetImage("DM_TM_Icon_FilterOn1_22"))
					{
						this.filterOnOffMenuItem.Image = Accessor.GetImage("DM_TM_Icon_FilterOn1_22");
						wkaDataField.ContentsListsGridlines.ContentsFilter.Image = Accessor.GetImage("DM_TM_Icon_FilterOn1_22");
					}	
				}
                //AddUpdate by 20070821 for inlineEdit >>>
                if (inlineEdit == 0)
                {
                    // inlineEdit comes from ContentList.InlineEditEnable; 0 shows the off icon on
                    // both the menu item and the grid's inline button.
                    if (this.inlineEditMenuItem.Image != Accessor.GetImage("DM_TM_Icon_InlineEditOff_22"))
                    {
                        this.inlineEditMenuItem.Image = Accessor.GetImage("DM_TM_Icon_InlineEditOff_22");
                        wkaDataField.ContentsListsGridlines.ContentsInline.Image = Accessor.GetImage("DM_TM_Icon_InlineEditOff_22");
                    }
                }
                else
                {
                    if (this.inlineEditMenuItem.Image != Accessor.GetImage("DM_TM_Icon_InlineEditOn_22"))
                    {
                        this.inlineEditMenuItem.Image = Accessor.GetImage("DM_TM_Icon_InlineEditOn_22");
                        wkaDataField.ContentsListsGridlines.ContentsInline.Image = Accessor.GetImage("DM_TM_Icon_InlineEditOn_22");
                    }
                }
                //AddUpdate by 20070821 for inlineEdit <<<

                // スピーカーの切り替え //
                if (wkaDataField.ToolsEvent.SelectSpearkerCheck() == DeviceType.PC)
                {
                    // SelectSpearkerCheck can be called twice, once per comparison; a result other
                    // than PC or HandHeld leaves the speaker image and both check marks as they
                    // were.
                    if(this.SelectSperkerButton.Image != toolBarInfo.GetImage(ToolBarInfo.ToolBarType.PCSpeaker, ToolBarInfo.IconSize.Small))
					{
                        // For PC the check mark goes on minozaDeviceSpeakerMenuItem, not
                        // pCSpeakerMenuItem, and the HandHeld branch reverses this. The check
                        // marks change only when the button image changes, so they stay in step
                        // with it.
                        ChangeToolStripButtonImage(this.SelectSperkerButton, toolBarInfo.GetImage(ToolBarInfo.ToolBarType.PCSpeaker, ToolBarInfo.IconSize.Small));
					    // For PC the check mark goes on minozaDeviceSpeakerMenuItem, not
					    // pCSpeakerMenuItem. The HandHeld branch reverses this. The check marks
					    // change only when the button image changes, so they stay in step with it.
					    this.pCSpeakerMenuItem.Checked = false;
					    this.minozaDeviceSpeakerMenuItem.Checked = true;
                    }
                }
                else if (wkaDataField.ToolsEvent.SelectSpearkerCheck() ==  DeviceType.HandHeld)
                {
                    if(this.SelectSperkerButton.Image != toolBarInfo.GetImage(ToolBarType.HandyRecorderSpeaker, ToolBarInfo.IconSize.Small))
					{
                        ChangeToolStripButtonImage(this.SelectSperkerButton, toolBarInfo.GetImage(ToolBarType.HandyRecorderSpeaker, ToolBarInfo.IconSize.Small));
					    // HandHeld shows the handy recorder speaker image and checks
					    // pCSpeakerMenuItem, the reverse of the PC branch above.
					    this.pCSpeakerMenuItem.Checked = true;
					    this.minozaDeviceSpeakerMenuItem.Checked = false;
					}
				}
			}
			else if(IconSize == CommonMethods.IconSize.Large)
			{
				//ホットキーオン／オフ
				if(hotKey == 0)
				{
					// The Large branch repeats the Small logic for hotkeys, passing
					// ToolBarInfo.IconSize.Large to GetImage instead.
					if(this.hotkeyOnOffMenuItem.Image != toolBarInfo.GetImage(ToolBarType.HotkeysOff, ToolBarInfo.IconSize.Large))
					{
						this.hotkeyOnOffMenuItem.Image = toolBarInfo.GetImage(ToolBarType.HotkeysOff, ToolBarInfo.IconSize.Large);
						this.ChangeToolStripButtonImage(this.HotKeyButton, toolBarInfo.GetImage(ToolBarType.HotkeysOff, ToolBarInfo.IconSize.Large));
					}
				}
				else // hotKey != 0
				{
					if(this.hotkeyOnOffMenuItem.Image != toolBarInfo.GetImage(ToolBarType.HotkeysOn, ToolBarInfo.IconSize.Large))
					{
						this.hotkeyOnOffMenuItem.Image = toolBarInfo.GetImage(ToolBarType.HotkeysOn, ToolBarInfo.IconSize.Large);
						this.ChangeToolStripButtonImage(this.HotKeyButton, toolBarInfo.GetImage(ToolBarType.HotkeysOn, ToolBarInfo.IconSize.Large));
					}
				}
				
				if(filter == 0)
				{
					// Same _22 filter resources as the Small branch, so switching icon size alone
					// never replaces the filter image.
					if(this.filterOnOffMenuItem.Image != Accessor.GetImage("DM_TM_Icon_FilterOff1_22"))
					{
						this.filterOnOffMenuItem.Image = Accessor.GetImage("DM_TM_Icon_FilterOff1_22");
						wkaDataField.ContentsListsGridlines.ContentsFilter.Image = Accessor.GetImage("DM_TM_Icon_FilterOff1_22");
					}
				}
				else
				{
					if(this.filterOnOffMenuItem.Image != Accessor.GetImage("DM_TM_Icon_FilterOn1_22"))
					{
						this.filterOnOffMenuItem.Image = Accessor.GetImage("DM_TM_Icon_FilterOn1_22");
						wkaDataField.ContentsListsGridlines.ContentsFilter.Image = Accessor.GetImage("DM_TM_Icon_FilterOn1_22");
					}	
				}
                //AddUpdate by 20070821 for inlineEdit >>>
                if (inlineEdit == 0)
                {
                    // Inline-edit icons also use the same _22 resources for both sizes.
                    if (this.inlineEditMenuItem.Image != Accessor.GetImage("DM_TM_Icon_InlineEditOff_22"))
                    {
                        this.inlineEditMenuItem.Image = Accessor.GetImage("DM_TM_Icon_InlineEditOff_22");
                        wkaDataField.ContentsListsGridlines.ContentsInline.Image = Accessor.GetImage("DM_TM_Icon_InlineEditOff_22");
                    }
                }
                else
                {
                    if (this.inlineEditMenuItem.Image != Accessor.GetImage("DM_TM_Icon_InlineEditOn_22"))
                    {
                        this.inlineEditMenuItem.Image = Accessor.GetImage("DM_TM_Icon_InlineEditOn_22");
                        wkaDataField.ContentsListsGridlines.ContentsInline.Image = Accessor.GetImage("DM_TM_Icon_InlineEditOn_22");
                    }
                }
                //AddUpdate by 20070821 for inlineEdit <<<

                // スピーカーの切り替え //
			    if(wkaDataField.ToolsEvent.SelectSpearkerCheck() == DeviceType.PC)
			    {
                    // Same PC handling as in the Small branch, with Large speaker images; the
                    // check marks again change only together with the button image.
                    if(this.SelectSperkerButton.Image != toolBarInfo.GetImage(ToolBarInfo.ToolBarType.PCSpeaker, ToolBarInfo.IconSize.Large))
					{
					    ChangeToolStripButtonImage(this.SelectSperkerButton, toolBarInfo.GetImage(ToolBarInfo.ToolBarType.PCSpeaker, ToolBarInfo.IconSize.Large));
					    this.pCSpeakerMenuItem.Checked = false;
					    this.minozaDeviceSpeakerMenuItem.Checked = true;
					}
				}
                else if(wkaDataField.ToolsEvent.SelectSpearkerCheck() ==  DeviceType.HandHeld)
				{
                    // HandHeld with Large icons: handy recorder image, pCSpeakerMenuItem checked,
                    // minozaDeviceSpeakerMenuItem unchecked.
                    if(this.SelectSperkerButton.Image != toolBarInfo.GetImage(ToolBarInfo.ToolBarType.HandyRecorderSpeaker, ToolBarInfo.IconSize.Large))
					{
					    ChangeToolStripButtonImage(this.SelectSperkerButton, toolBarInfo.GetImage(ToolBarType.HandyRecorderSpeaker, ToolBarInfo.IconSize.Large));
					    this.pCSpeakerMenuItem.Checked = true;
					    this.minozaDeviceSpeakerMenuItem.Checked = false;
					}
				}
				// set size by 20080416
				foreach(System.Windows.Forms.ToolStripItem tsi in SendRecerveSplitButton.DropDownItems)
				{
					// Only the Large branch resizes the send and receive drop-down items, and
					// nothing in the Small branch sets them back. Null entries in DropDownItems
					// are skipped.
					if(tsi!=null)
					{
						// Each item gets a fixed 32 by 32 size, matching the large icon set.
						tsi.Size = new Size(32, 32);
					}
				}
			}
			// AddUpdate by 20070821 for inlineEditテスト用
			((EventOperation)wkaDataField.FileEvent).ContentList.inlineEditButton_Click(this, new EventArgs());
		}

		private void SelectSpeakerButtonEnable()
        {
        }

        /// <summary>
        /// AutoSize is turned off while the image is replaced and turned back on afterwards, so the
        /// button's size is worked out again once the new image is in place. Used for the hotkey
        /// and speaker toolbar buttons.
        /// </summary>
        private void ChangeToolStripButtonImage(ToolStripButton toolStripButton, Image image)
        {
            toolStripButton.AutoSize = false;
            toolStripButton.Image = image;
            toolStripButton.AutoSize = true;
        }

		/// <summary>
		///メニューが開く時の処理
		/// </summary>
		private void fileMenuItem_Click(object sender, System.EventArgs e)
		{
            // Unlike the other handlers in this file, this one writes only the debug trace and no
            // Log.Output entry.
            UnitDebug.Write("DMMainWindow", "fileMenuItem_Click", "コールされた", true, null);

            // Enabled is assigned here without a comparison, from the same FileEvent checks that
            // ToolItem_Enable uses for the toolbar, so each drop-down item matches its toolbar
            // button.
            this.newDictationMenuItem.Enabled = wkaDataField.FileEvent.NewDictationCheck();
            this.editDictationMenuItem.Enabled = wkaDataField.FileEvent.EditDictationCheck();
            this.convertDictationMenuItem.Enabled = wkaDataField.FileEvent.ConvertDictationCheck();
            this.startVoiceRecognitionMenuItem.Enabled = wkaDataField.FileEvent.StartVoiceRecognitionCheck();
            this.importDictationMenuItem.Enabled = wkaDataField.FileEvent.ImportDictationCheck();
            this.exportDictationMenuItem.Enabled = wkaDataField.FileEvent.ExportDictationCheck();
            this.splitMenuItem.Enabled = wkaDataField.FileEvent.SplitCheck();
            this.joinMenuItem.Enabled = wkaDataField.FileEvent.joinCheck();
            this.encryptMenuItem.Enabled = wkaDataField.FileEvent.EncryptCheck();
            this.decryptMenuItem.Enabled = wkaDataField.FileEvent.DecryptCheck();
            this.openDocumentMenuItem.Enabled = wkaDataField.FileEvent.OpenDocumentCheck();
            this.associateWithDocumentMenuItem.Enabled = wkaDataField.FileEvent.AssociateWithDocumentCheck(true);
            this.removeAssociationWithDocumentMenuItem.Enabled = wkaDataField.FileEvent.RemoveAssociationWithDocumentCheck(true);
            //editJobData_Source_20070516
            this.changeStatusMenuItem.Enabled = wkaDataField.FileEvent.ChangeStatusCheck();
            this.editJobDataMenuItem.Enabled = wkaDataField.FileEvent.EditJobDataCheck();
            // Exit has a check of its own but no matching toolbar button in ToolItem_Enable.
            this.exitMenuItem.Enabled = wkaDataField.FileEvent.ExitCheck();
        }

        /// <summary>
        /// 新規ップメニューがクリックされたとき
        /// </summary>
        /// <param name="sender">呼び出し元</param>
        /// <param name="e">イベント</param>
        private void newDictationMenuItem_Click(object sender, System.EventArgs e)
        {
            // Every click handler below follows this order: a BTN log entry, a debug trace, then
            // one call into wkaDataField. The handler does no state check; it relies on the item
            // having been disabled when the matching check failed.
            Log.Output(Log.LogType.BTN,
                      "DictationModule.MainWindow",
                      "newDictationMenuItem_Click",
                      "NewDictation処理開始");
            UnitDebug.Write("DMMainWindow", "newDictationMenuItem_Click", "コールされた", true, null);

            
            // The new dictation is entirely handled by FileEvent; the window does nothing
            // afterwards.
            wkaDataField.FileEvent.NewDictation();
        }

        /// <summary>
		///ディクテーションの編集がクリックされたとき
		/// </summary>
		private void EditDictationMenuItem_Click(object sender, System.EventArgs e)
		{
			Log.Output(Log.LogType.BTN, 
				      "DictationModule.MainWindow", 
				      "EdutDictationMenuItem_Click", 
				      "EditDictation処理開始");
			UnitDebug.Write("DMMainWindow", "EditDictationMenuItem_Click", "コールされた", true, null);
			//ファイルの編集
			wkaDataField.FileEvent.EditDictation();
		}

		/// <summary>
		///フォーマット設定がクリックされたとき
		/// </summary>
		private void ConvertDictationMenuItem_Click(object sender, System.EventArgs e)
		{
			Log.Output(Log.LogType.BTN, 
				      "DictationModule.MainWindow", 
				      "ConvertDictationMenuItem_Click", 
				      "ConvertDictation処理開始");
			UnitDebug.Write("DMMainWindow", "ConvertDictationMenuItem_Click", "コールされた", true, null);
			//フォーマットの設定
			wkaDataField.FileEvent.ConvertDictation();
		}

		/// <summary>
		///音声認識の起動がクリックされたとき
		/// </summary>
		private void StartVoiceRecognitionMenuItem_Click(object sender, System.EventArgs e)
		{
			Log.Output(Log.LogType.BTN, 
				      "DictationModule.MainWindow", 
				      "StartVoiceRecognitionMenuItem_Click", 
				      "StartVoiceRecognition処理開始");
			UnitDebug.Write("DMMainWindow", "StartVoiceRecognitionMenuItem_Click", "コールされた", true, null);
			//音声認識の起動
			wkaDataField.FileEvent.StartVoiceRecognition();
		}

        /// <summary>
        ///音声ファイルのインポートがクリックされたとき
        /// </summary>
		private void importDictationMenuItem_Click(object sender, System.EventArgs e)
		{
			// Unlike the other file operations, the import call below is given this form's Handle.
			Log.Output(Log.LogType.BTN, 
				      "DictationModule.MainWindow", 
				      "importDictationMenuItem_Click", 
				      "ImportDictation処理開始");
			UnitDebug.Write("DMMainWindow", "importDictationMenuItem_Click", "コールされた", true, null);
			//音声ファイルのインポート
            wkaDataField.FileEvent.ImportDictation(this.Handle);
		}
		
		/// <summary>
		///音声ファイルのエクスポートがクリックされたとき
		/// </summary>
		private void exportDictationMenuItem_Click(object sender, System.EventArgs e)
		{
			// Export, split, join, encrypt and decrypt each map one-to-one onto the FileEvent
			// method of the same name.
			Log.Output(Log.LogType.BTN,
				      "DictationModule.MainWindow",
				      "exportDictationMenuItem_Click", 
				      "ExportDictation処理開始");
			UnitDebug.Write("DMMainWindow", "exportDictationMenuItem_Click", "コールされた", true, null);
			//音声ファイルのエクスポート
			wkaDataField.FileEvent.ExportDictation();
		}

		/// <summary>
		///分割がクリックされたとき
		/// </summary>
		private void splitMenuItem_Click(object sender, System.EventArgs e)
		{
			Log.Output(Log.LogType.BTN, 
				      "DictationModule.MainWindow", 
				      "splitMenuItem_Click", 
				      "Split処理開始");
			UnitDebug.Write("DMMainWindow", "splitMenuItem_Click", "コールされた", true, null);
			//ファイルの分割
			wkaDataField.FileEvent.Split();
		}

		/// <summary>
		///結合がクリックされたとき
		/// </summary>
		private void joinMenuItem_Click(object sender, System.EventArgs e)
		{
			Log.Output(Log.LogType.BTN,
				      "DictationModule.MainWindow",
				      "joinMenuItem_Click",
				      "Join処理開始");
			UnitDebug.Write("DMMainWindow", "joinMenuItem_Click", "コールされた", true, null);
			//ファイルの結合
			wkaDataField.FileEvent.Join();
		}

		/// <summary>
		///暗号化がクリックされたとき
		/// </summary>
		private void encryptMenuItem_Click(object sender, System.EventArgs e)
		{
			Log.Output(Log.LogType.BTN, 
				      "DictationModule.MainWindow", 
				      "encryptMenuItem_Click", 
				      "Encrypt処理開始");
			UnitDebug.Write("DMMainWindow", "encryptMenuItem_Click", "コールされた", true, null);
			//暗号化
			wkaDataField.FileEvent.Encrypt();
		}

		/// <summary>
		///暗号化解除がクリックされたとき
		/// </summary>
		private void decryptMenuItem_Click(object sender, System.EventArgs e)
		{
			Log.Output(Log.LogType.BTN, 
				      "DictationModule.MainWindow", 
				      "decryptMenuItem_Click", 
				      "Decrypt処理開始");
			UnitDebug.Write("DMMainWindow", "decryptMenuItem_Click", "コールされた", true, null);
			//暗号化の解除
			wkaDataField.FileEvent.Decrypt();
		}

		/// <summary>
		///関連付け文書を開くがクリックされたとき
		/// </summary>
		private void openDocumentMenuItem_Click(object sender, System.EventArgs e)
		{
			// Opening the associated document is gated by OpenDocumentCheck in both
			// fileMenuItem_Click and ToolItem_Enable.
			Log.Output(Log.LogType.BTN, 
				      "DictationModule.MainWindow", 
				      "openDocumentMenuItem_Click", 
				      "OpenDocument処理開始");
			UnitDebug.Write("DMMainWindow", "openDocumentMenuItem_Click", "コールされた", true, null);
			//関連付けドキュメントを開く
			wkaDataField.FileEvent.OpenDocument();
		}

		/// <summary>
		///原稿と関連付けがクリックされたとき
		/// </summary>
		private void associateWithDocumentMenuItem_Click(object sender, System.EventArgs e)
		{
			// The call below takes no argument, unlike the check that gates it,
			// AssociateWithDocumentCheck(true).
			Log.Output(Log.LogType.BTN, 
				      "DictationModule.MainWindow", 
				      "assoicateWithDocumentMenuItem_Click", 
				      "AssociateWithDocument処理開始");
			UnitDebug.Write("DMMainWindow", "associateWithDocumentMenuItem_Click", "コールされた", true, null);
			//ディクテーションを別途修理した原稿と関連づける
			wkaDataField.FileEvent.AssociateWithDocument();
		}

		/// <summary>
		///原稿と関連付け解除がクリックされたとき
		/// </summary>
		private void removeAssociationWithDocumentMenuItem_Click(object sender, System.EventArgs e)
		{
			Log.Output(Log.LogType.BTN, 
				      "DictationModule.MainWindow", 
				      "removeAssociationWithDocumentMenuItem_Click", 
				      "RemoveAssociationWithDocument処理開始");
			UnitDebug.Write("DMMainWindow", "removeAssociationWithDocumentMenuItem_Click", "コールされた", true, null);
			//原稿との関連付け解除
			wkaDataField.FileEvent.RemoveAssociationWithDocument();
		}

		/// <summary>
		///その他のファイルデータを編集がクリックされたとき
		/// </summary>
		private void editJobDataMenuItem_Click(object sender, System.EventArgs e)
		{
			// Editing job data and changing status both go through FileEvent.
			Log.Output(Log.LogType.BTN, 
				      "DictationModule.MainWindow", 
				      "EditJobDataMenuItem_Click", 
				      "EditJobData処理開始");
			UnitDebug.Write("DMMainWindow", "editJobDataMenuItem_Click", "コールされた", true, null);
            
            wkaDataField.FileEvent.EditJobData();
		}

		/// <summary>
		///ステータスを変更するがクリックされたとき
		/// </summary>
		private void changeStatusMenuItem_Click(object sender, System.EventArgs e)
		{
			Log.Output(Log.LogType.BTN, 
				      "DictationModule.MainWindow", 
				      "changeStatusMenuItem_Click", 
				      "ChangeStatus処理開始");
			UnitDebug.Write("DMMainWindow", "changeStatusMenuItem_Click", "コールされた", true, null);
			//ステータスの変更
			wkaDataField.FileEvent.ChangeStatus();
		}
		
		/// <summary>
		///終了がクリックされたとき
		/// </summary>
		private void exitMenuItem_Click(object sender, System.EventArgs e)
		{
			// Exit asks FileEvent to finish its work first and then closes the form; if
			// FileEvent.Exit throws, Close is never reached.
			Log.Output(Log.LogType.BTN,
				      "DictationModule.MainWindow",
				      "exitMenuItem_Click", 
				      "Exit処理開始");
			UnitDebug.Write("DMMainWindow", "exitMenuItem_Click", "コールされた", true, null);
			//スキャン状態を解除しアプリケーションの終了
			wkaDataField.FileEvent.Exit();
            this.Close();
		}

		/// <summary>
		///メニューが開く時の処理
		/// </summary>
		private void folderMenuItem_Click(object sender, System.EventArgs e)
		{
			// Unlike fileMenuItem_Click, the folder menu handler writes a BTN log entry as well as
			// the debug trace.
			Log.Output(Log.LogType.BTN, 
				      "DictationModule.MainWindow", 
				      "folderMenuItem_Click", 
				      "folderMenu有効無効チェック開始");
			// The right-clicked folder information is refreshed before the checks run, because the
			// folder checks below are evaluated against that refreshed folder.
			UnitDebug.Write("DMMainWindow", "folderMenuItem_Click", "コールされた", true, null);
				
			//フォルダツリーの右クリックされたフォルダ情報を更新
			wkaDataField.DictationTreeObj.RightClickedFolderRefresh();
			//新規作成
			this.newFolderMenuItem.Enabled = wkaDataField.FolderEvent.NewFolderCheck(true);
			//フォルダ追加
			this.addFolderMenuItem.Enabled = wkaDataField.FolderEvent.AddFolderCheck(true);
			//削除
			this.removeFolderMenuItem.Enabled = wkaDataField.FolderEvent.RemoveFolderCheck(true);
			//名前を変更
			this.renameFolderMenuItem.Enabled = wkaDataField.FolderEvent.RenameFolderCheck(true);
            //SettingFileMaintenance_Source_20070802 for
			this.folderSettingsMenuItem.Enabled = wkaDataField.FolderEvent.FolderSettingsCheck();
		}

		/// <summary>
		///新規がクリックされたとき
		/// </summary>
		private void newFolderMenuItem_Click(object sender, System.EventArgs e)
		{
			// New, add, remove and rename are each gated by a FolderEvent check called with true
			// in folderMenuItem_Click; folder settings uses a check without an argument.
			Log.Output(Log.LogType.BTN, 
				      "DictationModule.MainWindow", 
				      "newFolderMenuItem_Click", 
				      "NewFolder処理開始");
			UnitDebug.Write("DMMainWindow", "newFolderMenuItem_Click", "コールされた", true, null);
			//新規フォルダの作成
			wkaDataField.FolderEvent.NewFolder();
		}

		/// <summary>
		///フォルダの追加がクリックされたとき
		/// </summary>
		private void addFolderMenuItem_Click(object sender, System.EventArgs e)
		{
			Log.Output(Log.LogType.BTN, 
				      "DictationModule.MainWindow", 
				      "addFolderMenuItem_Click", 
				      "AddFolder処理開始");
			UnitDebug.Write("DMMainWindow", "addFolderMenuItem_Click", "コールされた", true, null);
			//フォルダの追加
			wkaDataField.FolderEvent.AddFolder();
		}

		/// <summary>
		///フォルダの削除がクリックされたとき
		/// </summary>
		private void removeFolderMenuItem_Click(object sender, System.EventArgs e)
		{
			Log.Output(Log.LogType.BTN, 
				      "DictationModule.MainWindow", 
				      "removeFolderMenuItem_Click", 
				      "RemoveFolder処理開始");
			UnitDebug.Write("DMMainWindow", "removeFolderMenuItem_Click", "コールされた", true, null);
			//フォルダの削除
			wkaDataField.FolderEvent.RemoveFolder();
		}

		/// <summary>
		///フォルダの名称変更がクリックされたとき
		/// </summary>
		private void renameFolderMenuItem_Click(object sender, System.EventArgs e)
		{
			Log.Output(Log.LogType.BTN, 
				      "DictationModule.MainWindow", 
				      "renameFolderMenuItem_Click", 
				      "RenameFolder処理開始");
			UnitDebug.Write("DMMainWindow", "renameFolderMenuItem_Click", "コールされた", true, null);
			//フォルダの名称変更
			wkaDataField.FolderEvent.RenameFolder();
		}

		/// <summary>
		///フォルダ設定がクリックされたとき
		/// </summary>
		private void folderSettingsMenuItem_Click(object sender, System.EventArgs e)
		{
			// The logged name here differs from the handler name (folderSettingMenuItem_Click
			// versus folderSettingsMenuItem_Click), so searches in the log must use the logged
			// form.
			Log.Output(Log.LogType.BTN, 
				      "DictationModule.MainWindow", 
				      "folderSettingMenuItem_Click", 
				      "FolderSetting処理開始");
			UnitDebug.Write("DMMainWindow", "folderSettingsMenuItem_Click", "コールされた", true, null);
			//フォルダ設定の変更
			wkaDataField.FolderEvent.FolderSettings();
		}

		/// <summary>
		///メニューが開く時の処理
		/// </summary>
		private void editMenuItem_Click(object sender, System.EventArgs e)
		{
			// Seven edit items are re-evaluated each time this handler runs, overriding whatever
			// editMenuItem_DropDownClosed left behind.
			Log.Output(Log.LogType.BTN, 
				      "DictationModule.MainWindow", 
				      "editMenuItem_Click", 
				      "EdtMenu有効無効チェック開始");
			UnitDebug.Write("DMMainWindow", "editMenuItem_Click", "コールされた", true, null);
			
			//切り取り
			this.cutMenuItem.Enabled = wkaDataField.EditEvent.CutCheck();
			//コピー
			this.copyMenuItem.Enabled = wkaDataField.EditEvent.CopyCheck();
			//貼り付け
			this.pasteMenuItem.Enabled = wkaDataField.EditEvent.PasteCheck();
			//削除
			this.deleteMenuItem.Enabled = wkaDataField.EditEvent.DeleteCheck();
			//すべて選択
			this.selectAllMenuItem.Enabled = wkaDataField.EditEvent.SelectAllCheck();
			//フォルダへコピー
			this.copyToFolderMenuItem.Enabled = wkaDataField.EditEvent.CopyToFolderCheck();
			//フォルダへ移動
			this.moveToFolderMenuItem.Enabled = wkaDataField.EditEvent.MoveToFolderCheck();
		}

		/// <summary>
		///メニューが閉じる時の処理
		/// </summary>
		private void editMenuItem_DropDownClosed(object sender, System.EventArgs e)
		{
			// AllItemEnable receives every item of the drop-down. The four lines after it then
			// switch cut, copy, paste and delete off, so those four always end up disabled once
			// the menu closes, whatever AllItemEnable did to them. Swapping this order would let
			// that call override the four assignments.
			AllItemEnable(this.editMenuItem.DropDownItems);//コンテキストメニューの有効化
			// Cut, copy, paste and delete stay off until editMenuItem_Click evaluates their checks
			// again.
			this.cutMenuItem.Enabled = false;
			this.copyMenuItem.Enabled = false;
			this.pasteMenuItem.Enabled = false;
			this.deleteMenuItem.Enabled = false;
		}
    }
}

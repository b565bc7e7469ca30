/*
 * Keeps the main window's toolbar buttons, menu items and toggle icons in step with the
 * application state, and routes File, Folder and Edit menu commands to the handler objects held by
 * wkaDataField. Availability comes from check methods on FileEvent, PlayEvent, ViewEvent,
 * ToolsEvent, EditEvent and FolderEvent. ToolItem_Enable writes those results onto the toolbar,
 * while each drop-down handler writes them onto its menu items at the moment the menu opens. The
 * hot key, filter and inline edit settings are first forced to 0 or 1, and then the matching on or
 * off images are picked for the current IconSize. Command handlers write a log entry and a debug
 * line, then make a single call into the matching handler object.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DSS.GUIControlLib;
using DSS.GUIResourceLib;
using DSS.CommonGUILib;
using DSS.PlayerLib;

namespace DSS.App.TranscriptionModule
{
    using Log = DSS.GUIControlLib.Log;
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Brings every toolbar button, the hot key, filter and inline edit icons, and the speaker
        /// choice into line with the current state. It runs right after the main window starts and
        /// just before a file is opened.
        /// </summary>
        private void ToolItem_Enable()                // メインウィンドウ起動直後・ファイル開く直前に現れるツールバー用Enable処理
        {
            // Each button is assigned only when its Enabled value differs from the check result,
            // so unchanged buttons are not touched. The check runs twice per button, so it must
            // return the same value both times and have no side effects.
            if (StartTranscriptionButton.Enabled != wkaDataField.FileEvent.StartTranscriptionCheck())
            {
                StartTranscriptionButton.Enabled = wkaDataField.FileEvent.StartTranscriptionCheck();
            }
            // Audio capture, like transcription before it and the conversion, import, export,
            // split, join and decrypt buttons after it, is judged by FileEvent. The
            // compare-then-assign pattern ends with the same Enabled value a plain assignment
            // would give; it only skips writing a value that is already there.
            if (startAudioCaptureButton.Enabled != wkaDataField.FileEvent.StartAudioCaptureCheck())
            {
                startAudioCaptureButton.Enabled = wkaDataField.FileEvent.StartAudioCaptureCheck();
            }
            if (ConvertDictationButton.Enabled != wkaDataField.FileEvent.ConvertDictationCheck())
            {
                ConvertDictationButton.Enabled = wkaDataField.FileEvent.ConvertDictationCheck();
            }
            if (StartVoiceRecognitionButton.Enabled != wkaDataField.FileEvent.StartVoiceRecognitionCheck())
            {
                StartVoiceRecognitionButton.Enabled = wkaDataField.FileEvent.StartVoiceRecognitionCheck();
            }
            if (ImportDictationButton.Enabled != wkaDataField.FileEvent.ImportDictationCheck())
            {
                ImportDictationButton.Enabled = wkaDataField.FileEvent.ImportDictationCheck();
            }
            if (ExportDictationButton.Enabled != wkaDataField.FileEvent.ExportDictationCheck())
            {
                ExportDictationButton.Enabled = wkaDataField.FileEvent.ExportDictationCheck();
            }
            // SpritButton and JoinButton are checked independently of each other. Nothing here
            // couples them, so both can be enabled or disabled at the same time.
            if (SpritButton.Enabled != wkaDataField.FileEvent.SplitCheck())
            {
                SpritButton.Enabled = wkaDataField.FileEvent.SplitCheck();
            }
            if (JoinButton.Enabled != wkaDataField.FileEvent.joinCheck())
            {
                JoinButton.Enabled = wkaDataField.FileEvent.joinCheck();
            }
            if (DecryptButton.Enabled != wkaDataField.FileEvent.DecryptCheck())
            {
                DecryptButton.Enabled = wkaDataField.FileEvent.DecryptCheck();
            }
            // The three index mark buttons and the intro scan button take their state from
            // PlayEvent's checks rather than FileEvent's. A change in the playback handler's state
            // therefore moves these four buttons without touching the file buttons above.
            if (insertIndexMarkButton.Enabled != wkaDataField.PlayEvent.InsertIndexMarkCheck())
            {
                insertIndexMarkButton.Enabled = wkaDataField.PlayEvent.InsertIndexMarkCheck();
            }
            if (deleteIndexMarkButon.Enabled != wkaDataField.PlayEvent.DeleteIndexMarkCheck())
            {
                deleteIndexMarkButon.Enabled = wkaDataField.PlayEvent.DeleteIndexMarkCheck();
            }
            if (viewAllIndexMarkButton.Enabled != wkaDataField.PlayEvent.ViewAllIndexMarkCheck())
            {
                viewAllIndexMarkButton.Enabled = wkaDataField.PlayEvent.ViewAllIndexMarkCheck();
            }
            if (introScanButton.Enabled != wkaDataField.PlayEvent.IntroScanCheck())
            {
                introScanButton.Enabled = wkaDataField.PlayEvent.IntroScanCheck();
            }
            // Job data editing and status change go back to FileEvent checks, so they follow the
            // same handler as the transcription and dictation buttons.
            if (editJobDataButton.Enabled != wkaDataField.FileEvent.EditJobDataCheck())
            {
                editJobDataButton.Enabled = wkaDataField.FileEvent.EditJobDataCheck();
            }
            if (ChangeStatusButton.Enabled != wkaDataField.FileEvent.ChangeStatusCheck())
            {
                ChangeStatusButton.Enabled = wkaDataField.FileEvent.ChangeStatusCheck();
            }

            // The playback control window switch is the only button here decided by ViewEvent.
            if (switchToPlaybackControlWindowButton.Enabled != wkaDataField.ViewEvent.SwitchToPlaybackControlWindowCheck())
            {
                switchToPlaybackControlWindowButton.Enabled = wkaDataField.ViewEvent.SwitchToPlaybackControlWindowCheck();
            }
            // The hot key button's Enabled state comes from ToolsEvent.hotKeysOnOffCheck, but its
            // on or off image is chosen further down from OptionOtherData.uiHotKey. The two come
            // from different sources and are set independently.
            if (HotKeyButton.Enabled != wkaDataField.ToolsEvent.hotKeysOnOffCheck())
            {
                HotKeyButton.Enabled = wkaDataField.ToolsEvent.hotKeysOnOffCheck();
            }

            // Cut, copy, paste, delete and the two folder transfer buttons use the same EditEvent
            // checks that editMenuItem_DropDown later applies to the Edit menu. Toolbar and menu
            // agree only as of the moment each was last evaluated.
            if (CutButton.Enabled != wkaDataField.EditEvent.CutCheck())
            {
                CutButton.Enabled = wkaDataField.EditEvent.CutCheck();
            }
            if (CopyButton.Enabled != wkaDataField.EditEvent.CopyCheck())
            {
                CopyButton.Enabled = wkaDataField.EditEvent.CopyCheck();
            }
            if (PasteButton.Enabled != wkaDataField.EditEvent.PasteCheck())
            {
                PasteButton.Enabled = wkaDataField.EditEvent.PasteCheck();
            }
            if (DeleteButton.Enabled != wkaDataField.EditEvent.DeleteCheck())
            {
                DeleteButton.Enabled = wkaDataField.EditEvent.DeleteCheck();
            }
            if (CopyToFolderButton.Enabled != wkaDataField.EditEvent.CopyToFolderCheck())
            {
                CopyToFolderButton.Enabled = wkaDataField.EditEvent.CopyToFolderCheck();
            }
            if (MoveToFolderButton.Enabled != wkaDataField.EditEvent.MoveToFolderCheck())
            {
                MoveToFolderButton.Enabled = wkaDataField.EditEvent.MoveToFolderCheck();
            }
            // Both submit buttons and the send and receive button below are decided by ToolsEvent,
            // not by the file handler.
            if (SubmitEMailSplitButton.Enabled != wkaDataField.ToolsEvent.SubmitForEmailCheck())
            {
                SubmitEMailSplitButton.Enabled = wkaDataField.ToolsEvent.SubmitForEmailCheck();
            }
            if (SubmitFTPButton.Enabled != wkaDataField.ToolsEvent.SubmitForFTPCheck())
            {
                SubmitFTPButton.Enabled = wkaDataField.ToolsEvent.SubmitForFTPCheck();
            }
            if (OpenDocumentButton.Enabled != wkaDataField.FileEvent.OpenDocumentCheck())
            {
                OpenDocumentButton.Enabled = wkaDataField.FileEvent.OpenDocumentCheck();
            }
            // Both document association checks are called with true, the same argument the File
            // menu drop-down passes, so the toolbar and the menu ask the same question of
            // FileEvent.
            if (associateDocumentButton.Enabled != wkaDataField.FileEvent.AssociateWithDocumentCheck(true))
            {
                associateDocumentButton.Enabled = wkaDataField.FileEvent.AssociateWithDocumentCheck(true);
            }
            if (removeAssociateDocumentButton.Enabled != wkaDataField.FileEvent.RemoveAssociationWithDocumentCheck(true))
            {
                removeAssociateDocumentButton.Enabled = wkaDataField.FileEvent.RemoveAssociationWithDocumentCheck(true);
            }
            if (SendRecerveSplitButton.Enabled != wkaDataField.ToolsEvent.SendAndReceiveCheck())
            {
                SendRecerveSplitButton.Enabled = wkaDataField.ToolsEvent.SendAndReceiveCheck();
            }
            // Only 0 and 1 are kept for the hot key option. Any other stored value, for example 2,
            // is reset to 0 (off), so the on/off icon choice below always lands on a known state.
            if (OptionOtherData.uiHotKey != 1u && OptionOtherData.uiHotKey != 0u)
            {
                // Writing 0 here changes the stored option itself, not only the icon choice, so
                // any later reader of uiHotKey also sees 0 after this method has run once.
                OptionOtherData.uiHotKey = 0u;       //HOTKEY
            }
            // Any value other than 0 or 1 for the filter option is reset to 0 (off) before the
            // filter icons are picked.
            if (OptionOtherData.uiFilter != 1u && OptionOtherData.uiFilter != 0u)
            {
                // As with the hot key, the reset is stored back into OptionOtherData.uiFilter and
                // persists past this call.
                OptionOtherData.uiFilter = 0u;       //FILTER
            }
            // The inline edit flag is normalized the same way before the inline edit icons are
            // chosen. A value such as 5 is treated as off from here on.
            if (((EventOperation)wkaDataField.ViewEvent).ContentList.InlineEditEnable != 1u && ((EventOperation)wkaDataField.ViewEvent).ContentList.InlineEditEnable != 0u)
            {
                ((EventOperation)wkaDataField.ViewEvent).ContentList.InlineEditEnable = 0u;    //INLINEEDIT
            }
            // Icons are refreshed only for the Small and Large sizes. Any other IconSize value
            // leaves every icon and the speaker menu checks unchanged.
            if (IconSize == CommonMethods.IconSize.Small)
            {
                // After the reset above, uiHotKey can only be 0 or 1 here, so the else branch
                // always means 1 and picks the HOTKEY_ON images.
                if (OptionOtherData.uiHotKey == 0u)
                {
                    // The menu item image is the only guard here. The toolbar button image is
                    // changed only when the menu image differs, so both must always be set
                    // together or they drift apart.
                    if (hotkeyOnOffMenuItem.Image != toolBarInfo.GetImage(ToolBarInfo.ToolBarType.HOTKEY_OFF, ToolBarInfo.IconSize.Small))
                    {
                        hotkeyOnOffMenuItem.Image = toolBarInfo.GetImage(ToolBarInfo.ToolBarType.HOTKEY_OFF, ToolBarInfo.IconSize.Small);
                        ChangeToolStripButtonImage(HotKeyButton, toolBarInfo.GetImage(ToolBarInfo.ToolBarType.HOTKEY_OFF, ToolBarInfo.IconSize.Small));
                    }
                }
                else
                {
                    if (hotkeyOnOffMenuItem.Image != toolBarInfo.GetImage(ToolBarInfo.ToolBarType.HOTKEY_ON, ToolBarInfo.IconSize.Small))
                    {
                        hotkeyOnOffMenuItem.Image = toolBarInfo.GetImage(ToolBarInfo.ToolBarType.HOTKEY_ON, ToolBarInfo.IconSize.Small);
                        ChangeToolStripButtonImage(HotKeyButton, toolBarInfo.GetImage(ToolBarInfo.ToolBarType.HOTKEY_ON, ToolBarInfo.IconSize.Small));
                    }
                }
                // The filter and inline edit images are assigned on every call, with no
                // compare-first guard, both on the menu item and on the matching control in the
                // contents list.
                if (OptionOtherData.uiFilter == 0u)
                {
                    // Accessor.GetImage is called separately for the menu item and for the
                    // contents list filter control, so each receives its own lookup of the same
                    // resource name.
                    filterOnOffMenuItem.Image = Accessor.GetImage("DM_TM_Icon_FilterOff1_22");
                    wkaDataField.ContentsListsGridlines.ContentsFilter.Image = Accessor.GetImage("DM_TM_Icon_FilterOff1_22");
                }
                else
                {
                    filterOnOffMenuItem.Image = Accessor.GetImage("DM_TM_Icon_FilterOn1_22");
                    wkaDataField.ContentsListsGridlines.ContentsFilter.Image = Accessor.GetImage("DM_TM_Icon_FilterOn1_22");
                }
                // After normalization InlineEditEnable is 0 or 1 at this point, so the else branch
                // always means 1 and shows the On icons.
                if (((EventOperation)wkaDataField.ViewEvent).ContentList.InlineEditEnable == 0u)
                {
                    inlineEditMenuItem.Image = Accessor.GetImage("DM_TM_Icon_InlineEditOff_22");
                    wkaDataField.ContentsListsGridlines.ContentsInline.Image = Accessor.GetImage("DM_TM_Icon_InlineEditOff_22");
                }
                else
                {
                    inlineEditMenuItem.Image = Accessor.GetImage("DM_TM_Icon_InlineEditOn_22");
                    wkaDataField.ContentsListsGridlines.ContentsInline.Image = Accessor.GetImage("DM_TM_Icon_InlineEditOn_22");
                }
                // Only PCSpeaker and Other change anything. For any other DeviceType the speaker
                // button image and both menu checks stay as they were.
                if (wkaDataField.ToolsEvent.SelectSpearkerCheck() == DeviceType.Company)
                {
                    // Example: the check returns Company and the button still shows another image.
                    // The button switches to the Small PCSPEAKER image, pCSpeakerMenuItem is
                    // cleared and minozaDeviceSpeakerMenuItem is checked. A second call with
                    // Company finds the image equal and changes nothing, including the menu
                    // checks.
                    if (SelectSperkerButton.Image != toolBarInfo.GetImage(ToolBarInfo.ToolBarType.PCSPEAKER, ToolBarInfo.IconSize.Small))
                    {
                        // The two speaker menu checks change only inside the image guard. They are
                        // updated only when the button image actually changes, not on every call.
                        ChangeToolStripButtonImage(SelectSperkerButton, toolBarInfo.GetImage(ToolBarInfo.ToolBarType.PCSPEAKER, ToolBarInfo.IconSize.Small));
                        pCSpeakerMenuItem.Checked = false;
                        minozaDeviceSpeakerMenuItem.Checked = true;
                    }
                }
                else if (wkaDataField.ToolsEvent.SelectSpearkerCheck() == DeviceType.Other)
                {
                    // This branch mirrors the one above. With Other, the button gets the Small
                    // MINOZADEVICE image, pCSpeakerMenuItem is checked and
                    // minozaDeviceSpeakerMenuItem is cleared, again only when the image differs.
                    if (SelectSperkerButton.Image != toolBarInfo.GetImage(ToolBarInfo.ToolBarType.MINOZADEVICE, ToolBarInfo.IconSize.Small))
                    {
                        ChangeToolStripButtonImage(SelectSperkerButton, toolBarInfo.GetImage(ToolBarInfo.ToolBarType.MINOZADEVICE, ToolBarInfo.IconSize.Small));
                        pCSpeakerMenuItem.Checked = true;
                        minozaDeviceSpeakerMenuItem.Checked = false;
                    }
                }
            }
            else if (IconSize == CommonMethods.IconSize.Large)
            {
                // This Large branch repeats the Small branch step for step, with Large toolbar
                // images for the hot key and speaker icons. Any change to one branch has to be
                // made in the other too.
                if (OptionOtherData.uiHotKey == 0u)
                {
                    if (hotkeyOnOffMenuItem.Image != toolBarInfo.GetImage(ToolBarInfo.ToolBarType.HOTKEY_OFF, ToolBarInfo.IconSize.Large))
                    {
                        hotkeyOnOffMenuItem.Image = toolBarInfo.GetImage(ToolBarInfo.ToolBarType.HOTKEY_OFF, ToolBarInfo.IconSize.Large);
                        ChangeToolStripButtonImage(HotKeyButton, toolBarInfo.GetImage(ToolBarInfo.ToolBarType.HOTKEY_OFF, ToolBarInfo.IconSize.Large));
                    }
                }
                else
                {
                    if (hotkeyOnOffMenuItem.Image != toolBarInfo.GetImage(ToolBarInfo.ToolBarType.HOTKEY_ON, ToolBarInfo.IconSize.Large))
                    {
                        hotkeyOnOffMenuItem.Image = toolBarInfo.GetImage(ToolBarInfo.ToolBarType.HOTKEY_ON, ToolBarInfo.IconSize.Large);
                        ChangeToolStripButtonImage(HotKeyButton, toolBarInfo.GetImage(ToolBarInfo.ToolBarType.HOTKEY_ON, ToolBarInfo.IconSize.Large));
                    }
                }
                // The filter and inline edit resource names are the same as in the Small branch,
                // so of all the icons here, only the hot key and speaker icons depend on IconSize.
                if (OptionOtherData.uiFilter == 0u)
                {
                    filterOnOffMenuItem.Image = Accessor.GetImage("DM_TM_Icon_FilterOff1_22");
                    wkaDataField.ContentsListsGridlines.ContentsFilter.Image = Accessor.GetImage("DM_TM_Icon_FilterOff1_22");
                }
                else
                {
                    filterOnOffMenuItem.Image = Accessor.GetImage("DM_TM_Icon_FilterOn1_22");
                    wkaDataField.ContentsListsGridlines.ContentsFilter.Image = Accessor.GetImage("DM_TM_Icon_FilterOn1_22");
                }
                if (((EventOperation)wkaDataField.ViewEvent).ContentList.InlineEditEnable == 0u)
                {
                    inlineEditMenuItem.Image = Accessor.GetImage("DM_TM_Icon_InlineEditOff_22");
                    wkaDataField.ContentsListsGridlines.ContentsInline.Image = Accessor.GetImage("DM_TM_Icon_InlineEditOff_22");
                }
                else
                {
                    inlineEditMenuItem.Image = Accessor.GetImage("DM_TM_Icon_InlineEditOn_22");
                    wkaDataField.ContentsListsGridlines.ContentsInline.Image = Accessor.GetImage("DM_TM_Icon_InlineEditOn_22");
                }
                // This compares against the Large images. When IconSize changes from Small to
                // Large, the guard compares a Small image with a Large lookup, so the image and
                // both menu checks are rewritten unless GetImage returns the same object for both
                // sizes.
                if (wkaDataField.ToolsEvent.SelectSpearkerCheck() == DeviceType.Company)
                {
                    if (SelectSperkerButton.Image != toolBarInfo.GetImage(ToolBarInfo.ToolBarType.PCSPEAKER, ToolBarInfo.IconSize.Large))
                    {
                        ChangeToolStripButtonImage(SelectSperkerButton, toolBarInfo.GetImage(ToolBarInfo.ToolBarType.PCSPEAKER, ToolBarInfo.IconSize.Large));
                        pCSpeakerMenuItem.Checked = false;
                        minozaDeviceSpeakerMenuItem.Checked = true;
                    }
                }
                else if (wkaDataField.ToolsEvent.SelectSpearkerCheck() == DeviceType.Other)
                {
                    if (SelectSperkerButton.Image != toolBarInfo.GetImage(ToolBarInfo.ToolBarType.MINOZADEVICE, ToolBarInfo.IconSize.Large))
                    {
                        ChangeToolStripButtonImage(SelectSperkerButton, toolBarInfo.GetImage(ToolBarInfo.ToolBarType.MINOZADEVICE, ToolBarInfo.IconSize.Large));
                        pCSpeakerMenuItem.Checked = true;
                        minozaDeviceSpeakerMenuItem.Checked = false;
                    }
                }
            }
            ((EventOperation)wkaDataField.FileEvent).ContentList.inlineEditButton_Click(this, new EventArgs());
        }

        private void SelectSpeakerButtonEnable()
        {
        }

        /// <summary>
        /// AutoSize is switched off and back on around the image change. This makes the button
        /// recompute its size for the new image instead of keeping its old bounds.
        /// </summary>
        private void ChangeToolStripButtonImage(ToolStripButton toolStripButton, Image image)
        {
            // The helper is used for the hot key and speaker buttons. The menu item images set
            // next to them are assigned directly, without this AutoSize toggle.
            toolStripButton.AutoSize = false;
            toolStripButton.Image = image;
            toolStripButton.AutoSize = true;
        }

        //**********EventMenu*********************************************************
        private void fileEventMenuItem_DropDownOpen(object sender, EventArgs e)
        {
            // Menu item states are computed each time the File menu opens, so they reflect the
            // selection at that moment rather than the toolbar's last refresh.
            startTranscriptionMenuItem.Enabled = wkaDataField.FileEvent.StartTranscriptionCheck();
            // Unlike ToolItem_Enable, these are plain assignments with no compare-first guard, so
            // every opening writes all fourteen Enabled values.
            startAudioCaptureToolStripMenuItem.Enabled = wkaDataField.FileEvent.StartAudioCaptureCheck();
            convertDictationMenuItem.Enabled = wkaDataField.FileEvent.ConvertDictationCheck();
            startVoiceRecognitionMenuItem.Enabled = wkaDataField.FileEvent.StartVoiceRecognitionCheck();
            importDictationMenuItem.Enabled = wkaDataField.FileEvent.ImportDictationCheck();
            exportDictationMenuItem.Enabled = wkaDataField.FileEvent.ExportDictationCheck();
            splitMenuItem.Enabled = wkaDataField.FileEvent.SplitCheck();
            joinMenuItem.Enabled = wkaDataField.FileEvent.joinCheck();
            decryptMenuItem.Enabled = wkaDataField.FileEvent.DecryptCheck();
            openDocumentMenuItem.Enabled = wkaDataField.FileEvent.OpenDocumentCheck();
            // The association checks again take true, which matches the toolbar calls, so a button
            // and its menu item cannot disagree for the same FileEvent state.
            associateWithDocumentMenuItem.Enabled = wkaDataField.FileEvent.AssociateWithDocumentCheck(true);
            removeAssociationWithDocumentMenuItem.Enabled = wkaDataField.FileEvent.RemoveAssociationWithDocumentCheck(true);
            editJobDataToolStripMenuItem.Enabled = wkaDataField.FileEvent.EditJobDataCheck();
            changeStatusMenuItem.Enabled = wkaDataField.FileEvent.ChangeStatusCheck();

            // The log line is written only after every check has returned. If any check throws,
            // this opening leaves no log entry.
            Log.Output(Log.LogType.METHOD, "Transcription.MainWindow", "FileEventMenuItem_DropDownOpen",
                                    "FileMenu有効無効チェック");
        }

        /// <summary>
        /// Picks a boolean from the selected speaker type and passes it to
        /// FileEvent.StartTranscription. Unlike the other File commands, this handler writes its
        /// Log.Output line only inside the speaker branches.
        /// </summary>
        private void startTranscriptionMenuItem_Click(object sender, EventArgs e)   // 親から子へ
        {
            // The debug line is written before the speaker check. A speaker result that is neither
            // Company nor Other therefore produces this UnitDebug entry but no Log.Output entry.
            UnitDebug.Write("TMMainWindow", "startTranscriptionMenuItem_Click", "コールされた", true);
            // Starts as false, so a speaker check result other than PCSpeaker or Other starts
            // transcription with false.
            bool wkSpeakerOPCompany = false;
            // SelectSpearkerCheck may be called twice, once for each comparison. Example: a result
            // of Company sets the flag to true on the first test, and the second call is never
            // made.
            if (wkaDataField.ToolsEvent.SelectSpearkerCheck() == DeviceType.Company)
            {
                Log.Output(Log.LogType.METHOD, "Transcription.MainWindow", "startTranscriptionMenuItem_Click",
                                    "StartTranscription(Spearker Company)処理開始");
                wkSpeakerOPCompany = true;
            }
            else if (wkaDataField.ToolsEvent.SelectSpearkerCheck() == DeviceType.Other)
            {
                Log.Output(Log.LogType.METHOD, "Transcription.MainWindow", "startTranscriptionMenuItem_Click",
                                    "StartTranscription(Spearker Other)処理開始");
                // Other sets false, which the flag already holds, so this branch changes only what
                // gets logged and not what StartTranscription receives.
                wkSpeakerOPCompany = false;
            }
            // The flag is true only when the selected speaker is PCSpeaker.
            wkaDataField.FileEvent.StartTranscription(wkSpeakerOPCompany);
        }
        /// <summary>
        /// Each handler from here on writes Log.Output and UnitDebug.Write, then makes one call
        /// into its handler object. None of them re-runs its check first, so the Enabled state set
        /// by the toolbar or a drop-down is the only gate in this code.
        /// </summary>
        private void startAudioCapture_Click(object sender, EventArgs e)   // 親から子へ(優先A-9)
        {
            Log.Output(Log.LogType.METHOD, "Transcription.MainWindow", "StartAudioCapture_Click",
                                    "StartAudioCapture処理開始");
            UnitDebug.Write("TMMainWindow", "startAudioCapture_Click", "コールされた", true);
            // StartAudioCapture takes no arguments. Unlike transcription, no speaker choice is
            // passed.
            wkaDataField.FileEvent.StartAudioCapture();
        }
        private void ConvertDictationMenuItem_Click(object sender, EventArgs e)   // 親から子へ(優先A-10)
        {
            Log.Output(Log.LogType.METHOD, "Transcription.MainWindow", "ConvertDictationMenuItem_Click",
                                        "ConvertDictation処理開始");
            UnitDebug.Write("TMMainWindow", "ConvertDictationMenuItem_Click", "コールされた", true);
            // ConvertDictation is gated by ConvertDictationCheck on both ConvertDictationButton
            // and convertDictationMenuItem.
            wkaDataField.FileEvent.ConvertDictation();
        }
        private void StartVoiceRecognitionMenuItem_Click(object sender, EventArgs e) // 親から子へ(優先A-10)
        {
            Log.Output(Log.LogType.METHOD, "Transcription.MainWindow", "StartVOiceRecognitionMenuItem_Click",
                                                    "StartVoiceRecognition処理開始");
            UnitDebug.Write("TMMainWindow", "StartVoiceRecognitionMenuItem_Click", "コールされた", true);
            // StartVoiceRecognition takes no arguments. It is gated by StartVoiceRecognitionCheck
            // on both the toolbar button and the menu item.
            wkaDataField.FileEvent.StartVoiceRecognition();
        }
        private void importDictationMenuItem_Click(object sender, EventArgs e)   // 親から子へ
        {
            Log.Output(Log.LogType.METHOD, "Transcription.MainWindow", "ImportDictationMenuItem",
                                    "ImportDictation処理開始");
            // Import is the only File command here that hands this form's Handle to the file
            // handler.
            UnitDebug.Write("TMMainWindow", "importDictationMenuItem_Click", "コールされた", true);
            // The window handle of this form is passed along with the import request.
            wkaDataField.FileEvent.ImportDictation(Handle);
        }
        private void exportDictationMenuItem_Click(object sender, EventArgs e)   // 親から子へ
        {
            Log.Output(Log.LogType.METHOD, "Transcription.MainWindow", "exportDictationMenuItem_Click",
                                                    "ExportDictation処理開始");
            UnitDebug.Write("TMMainWindow", "exportDictationMenuItem_Click", "コールされた", true);
            // Export, unlike import, is called without the window handle.
            wkaDataField.FileEvent.ExportDictation();
        }
        private void splitMenuItem_Click(object sender, EventArgs e)        //親から子へ（優先A-12）
        {
            Log.Output(Log.LogType.METHOD, "Transcription.MainWindow", "SplitMenuItem_click",
                    "Split処理開始");
            UnitDebug.Write("TMMainWindow", "splitMenuItem_Click", "コールされた", true);
            // Split acts on whatever FileEvent considers selected when it runs. SplitCheck governs
            // both SpritButton and splitMenuItem.
            wkaDataField.FileEvent.Split();
        }
        private void joinMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.METHOD, "Transcription.MainWindow", "joinMenuitem_Click",
                                    "Join処理開始");
            UnitDebug.Write("TMMainWindow", "joinMenuItem_Click", "コールされた", true);
            // Join is gated by joinCheck on both JoinButton and joinMenuItem.
            wkaDataField.FileEvent.Join();
        }
        /// <summary>
        /// Unlike the other File menu commands, this one has no matching enable check in the File
        /// menu drop-down.
        /// </summary>
        private void encryptMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.METHOD, "Transcription.MainWindow", "encryptMenuItem_Click", "encrypt処理開始");
            UnitDebug.Write("TMMainWindow", "encryptMenuItem_Click", "コールされた", true);
            // Encrypt has no matching button in ToolItem_Enable either, so nothing here ever
            // disables the command.
            wkaDataField.FileEvent.Encrypt();
        }
        private void decryptMenuItem_Click(object sender, EventArgs e)        //親から子へ（優先A-12）
        {
            Log.Output(Log.LogType.METHOD, "Transcription.MainWindow", "decryptMenuItem_Click",
                    "Decrypt処理開始");
            UnitDebug.Write("TMMainWindow", "decryptMenuItem_Click", "コールされた", true);
            // DecryptCheck gates both DecryptButton and decryptMenuItem, and the call here does
            // not repeat that check.
            wkaDataField.FileEvent.Decrypt();
        }

        private void openDocumentMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.METHOD, "Transcription.MainWindow", "OpenDocumentMenuItem_Click",
                                "OpenDocument処理開始");
            UnitDebug.Write("TMMainWindow", "openDocumentMenuItem_Click", "コールされた", true);
            // OpenDocumentCheck decides availability for both OpenDocumentButton and
            // openDocumentMenuItem.
            wkaDataField.FileEvent.OpenDocument();
        }

        private void associateWithDocumentMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.METHOD, "Transcription.MainWindow", "associateWithDocumentMenuItem_Click",
                                    "associateWithDocument処理開始");
            UnitDebug.Write("TMMainWindow", "associateWithDocumentMenuItem_Click", "コールされた", true);
            // The action is called with no argument, although its enable check is called with true
            // in both the toolbar and the menu.
            wkaDataField.FileEvent.AssociateWithDocument();
        }

        private void removeAssociationWithDocumentMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.METHOD, "Transcription.MainWindow", "removeAssociationiWithDocumentMenuItem_Click",
                        "removeAssociationWithDocument処理開始");
            UnitDebug.Write("TMMainWindow", "removeAssociationWithDocumentMenuItem_Click", "コールされた", true);
            // As with association, the removal runs without the true argument that its check
            // receives.
            wkaDataField.FileEvent.RemoveAssociationWithDocument();
        }

        private void editJobData_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.METHOD, "Transcription.MainWindow", "editJobData", "editJobData処理開始");
            UnitDebug.Write("TMMainWindow", "editJobData_Click", "コールされた", true);
            // editJobDataButton and editJobDataToolStripMenuItem share EditJobDataCheck. This
            // handler serves the menu item by name.
            wkaDataField.FileEvent.EditJobData();
        }

        private void changeStatusMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.METHOD, "Transcription.MainWindow", "changeStatusmenuItem_Click",
                                    "changeStatus処理開始");
            UnitDebug.Write("TMMainWindow", "changeStatusMenuItem_Click", "コールされた", true);
            // The status change goes to FileEvent.ChangeStatus and is gated by ChangeStatusCheck
            // on both the button and the menu item.
            wkaDataField.FileEvent.ChangeStatus();
        }

        private void exitMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.METHOD, "Transcription.MainWindow", "exitMenuitem_Click", "exit処理開始");
            UnitDebug.Write("TMMainWindow", "exitMenuItem_Click", "コールされた", true);

            // The file handler's exit step runs first, while the form is still open, and only then
            // is the window closed.
            wkaDataField.FileEvent.Exit();
            // Form.Close raises FormClosing, and a handler there can cancel the close. In that
            // case the window stays open even though FileEvent.Exit has already run.
            this.Close();
        }

        //**********FolderMenu*********************************************************

        private void folderMenuItem_DropDown(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.METHOD, "Transcription.MainWindow", "FolderMenuItem_DropDown",
                        "FolderMenu有効無効チェック");
            UnitDebug.Write("TMMainWindow", "folderMenuItem_DropDown", "コールされた", true);

            // The right-clicked folder is refreshed before the checks below run, so they evaluate
            // the current folder rather than an earlier one.
            wkaDataField.DictationTreeObj.RightClickedFolderRefresh();

            // Folder item states are recomputed each time the Folder menu drops down.
            newFolderMenuItem.Enabled = wkaDataField.FolderEvent.NewFolderCheck(true);
            // New, add, remove and rename folder checks are all passed true, while
            // FolderSettingsCheck takes no argument.
            addFolderMenuItem.Enabled = wkaDataField.FolderEvent.AddFolderCheck(true);
            removeFolderMenuItem.Enabled = wkaDataField.FolderEvent.RemoveFolderCheck(true);
            renameFolderMenuItem.Enabled = wkaDataField.FolderEvent.RenameFolderCheck(true);
            folderSettingsMenuItem.Enabled = wkaDataField.FolderEvent.FolderSettingsCheck();
        }
        private void newFolderMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.METHOD, "Transcription.MainWindow", "newFolderMenuitem_Click",
            "newFolder処理開始");
            UnitDebug.Write("TMMainWindow", "newFolderMenuItem_Click", "コールされた", true);

            // The click handlers do not call RightClickedFolderRefresh themselves. Only the
            // drop-down refreshes it before the checks run.
            wkaDataField.FolderEvent.NewFolder();
        }
        private void addFolderMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.METHOD, "Transcription.MainWindow", "addFolderMenuItem_Click",
           "AddFolder処理開始");
            UnitDebug.Write("TMMainWindow", "addFolderMenuItem_Click", "コールされた", true);

            // AddFolder is called without arguments. It is enabled only through
            // AddFolderCheck(true) in the drop-down.
            wkaDataField.FolderEvent.AddFolder();
        }
        private void removeFolderMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.METHOD, "Transcription.MainWindow", "RemoveFolderMenuitem_Click",
            "RemoveFolder処理開始");
            UnitDebug.Write("TMMainWindow", "removeFolderMenuItem_Click", "コールされた", true);

            // RemoveFolder runs with no confirmation step in this handler. Any confirmation would
            // have to happen inside FolderEvent.
            wkaDataField.FolderEvent.RemoveFolder();
        }
        private void renameFolderMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.METHOD, "Transcription.MainWindow", "RenameFolderMenuitem_Click",
            "RenameFolder処理開始");
            UnitDebug.Write("TMMainWindow", "renameFolderMenuItem_Click", "コールされた", true);

            // RenameFolder takes no name argument here, so how the new name is obtained is left to
            // FolderEvent.
            wkaDataField.FolderEvent.RenameFolder();
        }
        private void folderSettingsMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.METHOD, "Transcription.MainWindow", "folderSettingsMenuitem_Click",
                                    "folderSettings処理開始");
            UnitDebug.Write("TMMainWindow", "folderSettingsMenuItem_Click", "コールされた", true);
            // Folder settings is the only Folder command whose check takes no boolean argument.
            wkaDataField.FolderEvent.FolderSettings();
        }

        //**********EditMenu***********

        #region EditMenu
        private void editMenuItem_DropDown(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.METHOD, "Transcription.MainWindow", "editMenuItem_DropDown",
                                "editMenu有効無効チェック");
            // Edit item states are computed when the menu opens, from the current selection.
            cutMenuItem.Enabled = wkaDataField.EditEvent.CutCheck();
            // Copy, paste and delete follow CutCheck in being evaluated fresh on each opening,
            // which later lets the closed handler disable them safely.
            copyMenuItem.Enabled = wkaDataField.EditEvent.CopyCheck();
            pasteMenuItem.Enabled = wkaDataField.EditEvent.PasteCheck();
            deleteMenuItem.Enabled = wkaDataField.EditEvent.DeleteCheck();
            // Select all has a menu check but no toolbar counterpart in ToolItem_Enable.
            selectAllMenuItem.Enabled = wkaDataField.EditEvent.SelectAllCheck();
            copyToFolderMenuItem.Enabled = wkaDataField.EditEvent.CopyToFolderCheck();
            moveToFolderMenuItem.Enabled = wkaDataField.EditEvent.MoveToFolderCheck();

        }
        private void editMenuItem_DropDownClosed(object sender, EventArgs e)
        {
            // All items in the drop-down are enabled again first. Then cut, copy, paste and delete
            // are disabled until the next open evaluates them afresh. While the menu is closed,
            // their shortcut keys do not fire through these items.
            AllItemEnable(editMenuItem.DropDownItems);
            // The order matters: if AllItemEnable ran after these four assignments, it would turn
            // them back on. Example: after a close, selectAllMenuItem, copyToFolderMenuItem and
            // moveToFolderMenuItem remain enabled even if their checks had returned false, while
            // the four clipboard items are off.
            cutMenuItem.Enabled = false;
            copyMenuItem.Enabled = false;
            pasteMenuItem.Enabled = false;
            deleteMenuItem.Enabled = false;
        }
        private void cutMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.METHOD, "Transcription.MainWindow", "cutMenuItem_Click",
                        "cut処理開始");
            UnitDebug.Write("TMMainWindow", "cutMenuItem_Click", "コールされた", true);
            // Cut is called without re-running CutCheck. Between openings, cutMenuItem is disabled
            // by the closed handler, so the menu item cannot trigger this call then.
            wkaDataField.EditEvent.Cut();
        }

        #endregion
    }
}

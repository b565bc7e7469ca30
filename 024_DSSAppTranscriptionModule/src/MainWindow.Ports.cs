/*
 * Supplies the main window's menu and toolbar captions and icons, the Tools, Play, Device and
 * work-area event handlers, the shortcut-key handling and the window-message hooks. Almost every
 * handler forwards to an event object on wkaDataField (ToolsEvent, PlayEvent, DeviceEvent,
 * FileEvent) and then calls ToolItem_Enable so that menu and button states follow the new state.
 * The email and send/receive choices exist twice, once in the Tools menu and once in a toolbar
 * split button, and the handlers here keep the Checked marks of both copies in step with
 * OptionOtherData. Captions come from Glossary by number and images from Accessor by name.
 * Shortcut keys arrive as packed codes, which ConvertKeyData splits into modifier and key parts
 * before ShortcutRefreshEvent assigns them to the matching menu item.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DSS.GUIControlLib;
using DSS.GUIResourceLib;
using DSS.PlayerLib;
using DSS.UtilityLib;

namespace DSS.App.TranscriptionModule
{
    using Log = DSS.GUIControlLib.Log;

    /// <summary>
    /// The main-window members the other MainWindow files call but do not define: menu and toolbar
    /// texts and icons, the window message and command key handling, and the tools, play and
    /// device menu handlers. Ported from the dictation module's MainWindow counterparts.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>メニュー文字列初期化</summary>
        private void InitializeMenuText()
        {
            // Each caption is looked up from Glossary by number on every call, so calling this
            // method again after the glossary changes relabels the whole menu bar in place.
            fileMenuItem.Text = Glossary.GetString(1610);
            startTranscriptionMenuItem.Text = Glossary.GetString(1104);
            startAudioCaptureToolStripMenuItem.Text = Glossary.GetString(1105);
            // The ellipsis is appended here rather than stored in the glossary text, so the same
            // number can also label the matching toolbar button without it.
            convertDictationMenuItem.Text = Glossary.GetString(1071) + "...";
            startVoiceRecognitionMenuItem.Text = Glossary.GetString(1101);
            importDictationMenuItem.Text = Glossary.GetString(1086) + "...";
            exportDictationMenuItem.Text = Glossary.GetString(1082);
            splitMenuItem.Text = Glossary.GetString(1098) + "...";
            joinMenuItem.Text = Glossary.GetString(1089) + "...";
            decryptMenuItem.Text = Glossary.GetString(1075);
            openDocumentMenuItem.Text = Glossary.GetString(1627) + "...";
            associateWithDocumentMenuItem.Text = Glossary.GetString(1589) + "...";
            removeAssociationWithDocumentMenuItem.Text = Glossary.GetString(1636);
            editJobDataToolStripMenuItem.Text = Glossary.GetString(1034);
            changeStatusMenuItem.Text = Glossary.GetString(1069) + "...";
            exitMenuItem.Text = Glossary.GetString(1608);

            folderMenuItem.Text = Glossary.GetString(1563);
            newFolderMenuItem.Text = Glossary.GetString(1621) + "...";
            addFolderMenuItem.Text = Glossary.GetString(1588) + "...";
            removeFolderMenuItem.Text = Glossary.GetString(1637);
            renameFolderMenuItem.Text = Glossary.GetString(1639);
            folderSettingsMenuItem.Text = Glossary.GetString(1083) + "...";

            editMenuItem.Text = Glossary.GetString(1079);
            cutMenuItem.Text = Glossary.GetString(1074);
            copyMenuItem.Text = Glossary.GetString(1072);
            pasteMenuItem.Text = Glossary.GetString(1093);
            deleteMenuItem.Text = Glossary.GetString(1076);
            selectAllMenuItem.Text = Glossary.GetString(1642);
            copyToFolderMenuItem.Text = Glossary.GetString(1073) + "...";
            moveToFolderMenuItem.Text = Glossary.GetString(1091) + "...";

            viewMenuItem.Text = Glossary.GetString(1652);
            switchToPlaybackControlWindowMenuItem.Text = Glossary.GetString(1168);
            folderNavigationMenuItem.Text = Glossary.GetString(1612);
            propertyWindowMenuItem.Text = Glossary.GetString(1634);
            informationWindowMenuItem.Text = Glossary.GetString(1615);
            toolBarMenuItem.Text = Glossary.GetString(1648);
            standardToolbarMenuItem.Text = Glossary.GetString(1099);
            editToolbarMenuItem.Text = Glossary.GetString(1079);
            emailFTPToolbarMenuItem.Text = Glossary.GetString(1080);
            toolBarCustomizeMenuItem.Text = Glossary.GetString(1593) + "...";
            statusBarMenuItem.Text = Glossary.GetString(1645);
            playbackControlBarMenuItem.Text = Glossary.GetString(1631);
            gridlinesMenuItem.Text = Glossary.GetString(1613);
            columnToDisplayMenuItem.Text = Glossary.GetString(1070) + "...";
            sortByMenuItem.Text = Glossary.GetString(1643);
            filterOnOffMenuItem.Text = Glossary.GetString(1611);
            inlineEditMenuItem.Text = Glossary.GetString(1616);
            refreshMenuItem.Text = Glossary.GetString(1094);

            playMenuItem.Text = Glossary.GetString(1629);
            playStopMenuItem.Text = Glossary.GetString(1630);
            fastForwardMenuItem.Text = Glossary.GetString(1609);
            rewindMenuItem.Text = Glossary.GetString(1640);
            nextIndexMarkMenuItem.Text = Glossary.GetString(1622);
            previousIndexMarkMenuItem.Text = Glossary.GetString(1632);
            volumeMenuItem.Text = Glossary.GetString(1653);
            speedMenuItem.Text = Glossary.GetString(1644);
            toneMenuItem.Text = Glossary.GetString(1647);
            noiseCancellationMenuItem.Text = Glossary.GetString(1624);
            // The channel items share one handler that depends on their order, so only their
            // captions are set here; the left and right items get no caption in this method.
            channelMenuItem.Text = Glossary.GetString(2939);
            stereoMenuItem.Text = Glossary.GetString(1156);
            monoralMenuItem.Text = Glossary.GetString(1707);
            insertIndexMarkMenuItem.Text = Glossary.GetString(1087);
            deleteIndexMarkMenuItem.Text = Glossary.GetString(1077);
            viewAllIndexMarkMenuItem.Text = Glossary.GetString(1103);
            nextVerbalCommentMenuItem.Text = Glossary.GetString(1623);
            previousVerbalCommentMenuItem.Text = Glossary.GetString(1633);
            dictationInstructionCommentModeMenuItem.Text = Glossary.GetString(1596);
            introScanMenuItem.Text = Glossary.GetString(1088);
            volumeupMenuItem.Text = Glossary.GetString(1213);
            volumedownMenuItem.Text = Glossary.GetString(1078);
            speedupMenuItem.Text = Glossary.GetString(1213);
            speeddownMenuItem.Text = Glossary.GetString(1078);
            toneupMenuItem.Text = Glossary.GetString(1213);
            tonedownMenuItem.Text = Glossary.GetString(1078);
            noiseOffMenuItem.Text = Glossary.GetString(1734);
            noiseOneMenuItem.Text = Glossary.GetString(1735);
            noiseTwoMenuItem.Text = Glossary.GetString(1736);
            noiseThreeMenuItem.Text = Glossary.GetString(1737);

            toolsMenuItem.Text = Glossary.GetString(1649);
            selectSpeakerMenuItem.Text = Glossary.GetString(1095);
            pCSpeakerMenuItem.Text = Glossary.GetString(1628);
            minozaDeviceSpeakerMenuItem.Text = Glossary.GetString(1626);
            submitForEmailMenuItem.Text = Glossary.GetString(1102);
            submitForFTPMenuItem.Text = Glossary.GetString(1212);
            sendAndReceiveMenuItem.Text = Glossary.GetString(1097);
            dropDownsendAndReceiveMenuItem.Text = Glossary.GetString(1692);
            sendMenuItem.Text = Glossary.GetString(1096);
            receiveStripMenuItem.Text = Glossary.GetString(1635);
            hotkeyOnOffMenuItem.Text = Glossary.GetString(1085);
            keyboardSettingMenuItem.Text = Glossary.GetString(1090) + "...";
            oleSettingsMenuItem.Text = Glossary.GetString(1625);
            linkedMenuItem.Text = Glossary.GetString(1618);
            embeddedMenuItem.Text = Glossary.GetString(1607);
            optionsMenuItem.Text = Glossary.GetString(1092) + "...";

            deviceMenuItem.Text = Glossary.GetString(1594);
            downloadFolderAMenuItem.Text = Glossary.GetString(1599);
            downloadFolderBMenuItem.Text = Glossary.GetString(1600);
            downloadFolderCMenuItem.Text = Glossary.GetString(1601);
            downloadFolderDMenuItem.Text = Glossary.GetString(1602);
            downloadFolderEMenuItem.Text = Glossary.GetString(1603);
            downloadFolderFMenuItem.Text = Glossary.GetString(1604);
            downloadFolderGMenuItem.Text = Glossary.GetString(1605);
            downloadSelectedFilesMenuItem.Text = Glossary.GetString(1606);
            downloadAllMenuItem.Text = Glossary.GetString(1598);
            uploadSelectedFilesMenuItem.Text = Glossary.GetString(1651);
            changeStorageMenuItem.Text = Glossary.GetString(1729);
            syncronizeDateTimeMenuItem.Text = Glossary.GetString(1689) + "...";
            footSwitchMenuItem.Text = Glossary.GetString(1546) + "...";

            // Workgroup entries are captioned like the others, but no handler for them is defined
            // in this file.
            workgroupMenuItem.Text = Glossary.GetString(3457);
            changeRepositoryMenuItem.Text = Glossary.GetString(3458);
            changeLicenseServerMenuItem.Text = Glossary.GetString(3459);

            helpMenuItem.Text = Glossary.GetString(1614);
            contentsMenuItem.Text = Glossary.GetString(1592);
            helpCheckUpdate.Text = Glossary.GetString(1591);
            legalNoticeMenuItem.Text = Glossary.GetString(3503);
            trademarksMenuItem.Text = Glossary.GetString(3504);
            thirdPartySoftwareMenuItem.Text = Glossary.GetString(3505);
            aboutTranscriptionModuleMenuItem.Text = Glossary.GetString(1106);
        }

        /// <summary>ツールバー文字列初期化 (the text also names each button's context menu entry)</summary>
        private void InitializeToolBarText()
        {
            // Some buttons use GetStringReplace and the rest plain GetString, each with the same
            // number as the matching menu item, so a caption change in the glossary reaches both.
            StartTranscriptionButton.Text = Glossary.GetStringReplace(1104);
            startAudioCaptureButton.Text = Glossary.GetStringReplace(1105);
            ConvertDictationButton.Text = Glossary.GetStringReplace(1071);
            StartVoiceRecognitionButton.Text = Glossary.GetString(1101);
            ImportDictationButton.Text = Glossary.GetStringReplace(1086);
            ExportDictationButton.Text = Glossary.GetString(1082);
            SpritButton.Text = Glossary.GetStringReplace(1098);
            JoinButton.Text = Glossary.GetStringReplace(1089);
            DecryptButton.Text = Glossary.GetStringReplace(1075);
            // These three buttons keep the ellipsis that the menu adds, so they read the same as
            // their menu items.
            OpenDocumentButton.Text = Glossary.GetString(1627) + "...";
            associateDocumentButton.Text = Glossary.GetString(1589) + "...";
            removeAssociateDocumentButton.Text = Glossary.GetString(1636);
            insertIndexMarkButton.Text = Glossary.GetStringReplace(1087);
            deleteIndexMarkButon.Text = Glossary.GetStringReplace(1077);
            viewAllIndexMarkButton.Text = Glossary.GetString(1103);
            introScanButton.Text = Glossary.GetString(1088);
            editJobDataButton.Text = Glossary.GetStringReplace(1034);
            ChangeStatusButton.Text = Glossary.GetStringReplace(1069);
            RefreshButton.Text = Glossary.GetStringReplace(1094);
            switchToPlaybackControlWindowButton.Text = Glossary.GetString(1168);
            HotKeyButton.Text = Glossary.GetStringReplace(1085);
            SelectSperkerButton.Text = Glossary.GetString(1095);
            FootSettingsButton.Text = Glossary.GetStringReplace(1546);
            CutButton.Text = Glossary.GetString(1074);
            CopyButton.Text = Glossary.GetString(1072);
            PasteButton.Text = Glossary.GetString(1093);
            DeleteButton.Text = Glossary.GetStringReplace(1076);
            CopyToFolderButton.Text = Glossary.GetString(1073);
            MoveToFolderButton.Text = Glossary.GetString(1091);
            SubmitEMailSplitButton.Text = Glossary.GetString(1102);
            SubmitFTPButton.Text = Glossary.GetString(1212);
            SendRecerveSplitButton.Text = Glossary.GetString(1097);
            // The split button's drop-down entries carry exactly the captions that
            // sendAndReceiveCheck_Click compares against, so the two methods must keep using the
            // same glossary numbers.
            tsbSendAndReceiveToolStripMenuItem.Text = Glossary.GetString(1692);
            tsbSendToolStripMenuItem.Text = Glossary.GetString(1096);
            tsbReceiveToolStripMenuItem.Text = Glossary.GetString(1635);
        }

        /// <summary>メニューのアイコン</summary>
        private void SetMenuIcon()
        {
            // Menu icons are always the 22 pixel images, whatever toolbar icon size is chosen.
            startTranscriptionMenuItem.Image = Accessor.GetImage("DM_TM_Icon_TB_StartTranscription_22");
            convertDictationMenuItem.Image = Accessor.GetImage("DM_TM_Icon_TB_ConvertFileFormat_22");
            startVoiceRecognitionMenuItem.Image = Accessor.GetImage("DM_TM_Icon_TB_StartVoiceRecognition_22");
            importDictationMenuItem.Image = Accessor.GetImage("DM_TM_Icon_TB_Import_22");
            exportDictationMenuItem.Image = Accessor.GetImage("DM_TM_Icon_TB_Export_22");
            splitMenuItem.Image = Accessor.GetImage("DM_TM_Icon_TB_Split_22");
            joinMenuItem.Image = Accessor.GetImage("DM_TM_Icon_TB_Join_22");
            decryptMenuItem.Image = Accessor.GetImage("DM_TM_Icon_TB_Decrypt_22");
            openDocumentMenuItem.Image = Accessor.GetImage("DM_TM_Icon_TB_OpenDocumet_22");
            associateWithDocumentMenuItem.Image = Accessor.GetImage("DM_TM_Icon_TB_AssociateDocument_22");
            removeAssociationWithDocumentMenuItem.Image = Accessor.GetImage("DM_TM_Icon_TB_RemoveAssosiation_22");
            editJobDataToolStripMenuItem.Image = Accessor.GetImage("DM_TM_Icon_TB_EditJobData_22");
            changeStatusMenuItem.Image = Accessor.GetImage("DM_TM_Icon_TB_ChangeStatus_22");
            cutMenuItem.Image = Accessor.GetImage("DM_TM_Icon_TB_Cut_22");
            copyMenuItem.Image = Accessor.GetImage("DM_TM_Icon_TB_Copy_22");
            pasteMenuItem.Image = Accessor.GetImage("DM_TM_Icon_TB_Paste_22");
            deleteMenuItem.Image = Accessor.GetImage("DM_TM_Icon_TB_Delete_22");
            refreshMenuItem.Image = Accessor.GetImage("DM_TM_Icon_TB_Refresh_22");
            submitForEmailMenuItem.Image = Accessor.GetImage("DM_TM_Icon_TB_SubmitEmail_22");
            submitForFTPMenuItem.Image = Accessor.GetImage("DM_TM_Icon_TB_SubmitFTP_22");
            sendAndReceiveMenuItem.Image = Accessor.GetImage("DM_TM_Icon_TB_SendReceive_22");
            // Only the update check in the Help menu gets an icon; the other Help entries stay
            // plain.
            helpCheckUpdate.Image = Accessor.GetImage("DM_TM_Icon_Updates_22");
        }

        /// <summary>アイコンサイズを変更する</summary>
        public void ChangeIconSize(CommonMethods.IconSize size)
        {
            // The IconSize setter swaps the icons and refreshes the tool items itself.
            this.IconSize = size;
        }

        /// <summary>
        /// Picks the 22 pixel image set; the suffix and the scaling size passed must agree.
        /// </summary>
        private void SetSmallIcon()
        {
            SetToolbarIcons("_22", 22);
        }

        /// <summary>
        /// Picks the 32 pixel image set; with suffix "_32" and size 32, StartTranscriptionButton
        /// loads "DM_TM_Icon_TB_StartTranscription_32" and each strip scales its images to 32 by
        /// 32.
        /// </summary>
        private void SetLargeIcon()
        {
            SetToolbarIcons("_32", 32);
        }

        /// <summary>Toolbar images by name with the size suffix; the strips scale to the image size.</summary>
        private void SetToolbarIcons(string suffix, int size)
        {
            // The image name is the base name plus the suffix, so a resource that lacks one of the
            // size variants only affects the size that uses it.
            StartTranscriptionButton.Image = Accessor.GetImage("DM_TM_Icon_TB_StartTranscription" + suffix);
            ConvertDictationButton.Image = Accessor.GetImage("DM_TM_Icon_TB_ConvertFileFormat" + suffix);
            StartVoiceRecognitionButton.Image = Accessor.GetImage("DM_TM_Icon_TB_StartVoiceRecognition" + suffix);
            ImportDictationButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Import" + suffix);
            ExportDictationButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Export" + suffix);
            SpritButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Split" + suffix);
            JoinButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Join" + suffix);
            DecryptButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Decrypt" + suffix);
            OpenDocumentButton.Image = Accessor.GetImage("DM_TM_Icon_TB_OpenDocumet" + suffix);
            associateDocumentButton.Image = Accessor.GetImage("DM_TM_Icon_TB_AssociateDocument" + suffix);
            removeAssociateDocumentButton.Image = Accessor.GetImage("DM_TM_Icon_TB_RemoveAssosiation" + suffix);
            insertIndexMarkButton.Image = Accessor.GetImage("DM_TM_Icon_TB_AddIndex" + suffix);
            deleteIndexMarkButon.Image = Accessor.GetImage("DM_TM_Icon_TB_DeleteIndex" + suffix);
            viewAllIndexMarkButton.Image = Accessor.GetImage("DM_TM_Icon_TB_ViewIndex" + suffix);
            introScanButton.Image = Accessor.GetImage("DM_TM_Icon_TB_IntroScan" + suffix);
            editJobDataButton.Image = Accessor.GetImage("DM_TM_Icon_TB_EditJobData" + suffix);
            ChangeStatusButton.Image = Accessor.GetImage("DM_TM_Icon_TB_ChangeStatus" + suffix);
            RefreshButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Refresh" + suffix);
            switchToPlaybackControlWindowButton.Image = Accessor.GetImage("DM_TM_Icon_TB_ViewPlaybackWindow" + suffix);
            CutButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Cut" + suffix);
            CopyButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Copy" + suffix);
            PasteButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Paste" + suffix);
            DeleteButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Delete" + suffix);
            CopyToFolderButton.Image = Accessor.GetImage("DM_TM_Icon_TB_CopyToFolder" + suffix);
            MoveToFolderButton.Image = Accessor.GetImage("DM_TM_Icon_TB_MoveToFolder" + suffix);
            SubmitEMailSplitButton.Image = Accessor.GetImage("DM_TM_Icon_TB_SubmitEmail" + suffix);
            SubmitFTPButton.Image = Accessor.GetImage("DM_TM_Icon_TB_SubmitFTP" + suffix);
            SendRecerveSplitButton.Image = Accessor.GetImage("DM_TM_Icon_TB_SendReceive" + suffix);
            // Without this, a strip would scale the new images to its previous size, so the larger
            // images would show at the old size.
            StandardToolbar.ImageScalingSize = new System.Drawing.Size(size, size);
            editToolbar.ImageScalingSize = new System.Drawing.Size(size, size);
            MailToolbar.ImageScalingSize = new System.Drawing.Size(size, size);
            // Repaints the form so the new sizes show at once.
            this.Invalidate();
        }

        /// <summary>フォルダ切り替えでメニューを搭載しなおす</summary>
        private void dictationTreeView_ChangeFolder()
        {
            // Reuses the sort menu's opening handler, with this form as the sender, to rebuild the
            // sort entries for the newly selected folder.
            this.sortByMenuItem_DropDownOpening(this, new EventArgs());
        }

        #region Tools menu

        /// <summary>
        /// Runs each time the Tools menu opens, so the enabled states always follow the current
        /// selection and settings rather than any earlier state.
        /// </summary>
        private void toolsMenuItem_DropDownOpened(object sender, EventArgs e)
        {
            // A parent item and its sub-items are enabled together, so a sub-item can never be
            // clicked while its parent is disabled.
            bool blCanSecOpe = wkaDataField.ToolsEvent.SubmitForEmailCheck();
            this.submitForEmailMenuItem.Enabled = blCanSecOpe;
            foreach (ToolStripItem item in this.submitForEmailMenuItem.DropDownItems)
            {
                item.Enabled = blCanSecOpe;
            }
            // FTP has no sub-items, so only the item itself is switched.
            this.submitForFTPMenuItem.Enabled = wkaDataField.ToolsEvent.SubmitForFTPCheck();
            blCanSecOpe = wkaDataField.ToolsEvent.SendAndReceiveCheck();
            this.sendAndReceiveMenuItem.Enabled = blCanSecOpe;
            foreach (ToolStripItem item in this.sendAndReceiveMenuItem.DropDownItems)
            {
                item.Enabled = blCanSecOpe;
            }
            // These four checks take no selection into account on this side; each simply asks
            // ToolsEvent whether the item may be used now.
            this.hotkeyOnOffMenuItem.Enabled = wkaDataField.ToolsEvent.hotKeysOnOffCheck();
            this.keyboardSettingMenuItem.Enabled = wkaDataField.ToolsEvent.KeyboardSettingsCheck();
            this.oleSettingsMenuItem.Enabled = wkaDataField.ToolsEvent.OLEsettinsCheck();
            this.optionsMenuItem.Enabled = wkaDataField.ToolsEvent.OptionCheck();
        }

        /// <summary>
        /// SubmitEMailSplitButton: the checked profile, else the default profile, else the first entry.
        /// </summary>
        private void SubmitEMailSplitButton_ButtonClick(object sender, EventArgs e)
        {
            // With no profiles in the drop-down there is nothing to submit with, so the click does
            // nothing.
            if (SubmitEMailSplitButton.DropDown.Items.Count == 0)
            { return; }

            // First choice is the checked drop-down entry, which ToolsEvent_SelectProfileChange
            // keeps in line with the stored profile.
            foreach (ToolStripMenuItem menuItem in SubmitEMailSplitButton.DropDown.Items)
            {
                if (menuItem.Checked)
                {
                    wkaDataField.ToolsEvent.SubmitForEmail(menuItem.Text);
                    return;
                }
            }

            // Second choice is the profile marked default (uiProfileDefault == 1) in the shared
            // utility data.
            ArrayList cfgMfEmailProfileInfo = UtilDataManager.GetInstance().CfgMfEmailProfileList;
            // A missing profile list ends the click without sending, even though drop-down entries
            // exist.
            if (cfgMfEmailProfileInfo == null)
            {
                Log.Output(Log.LogType.METHOD, "TranscriptionModule.MainWindow", "SubmitEMailSplitButton_ButtonClick", "Profile情報がNULL。リターン");
                return;
            }
            foreach (OptionManagement.CfgMfEmailProfile EmailProfile in cfgMfEmailProfileInfo)
            {
                if ((EmailProfile != null) && (EmailProfile.uiProfileDefault == 1))
                {
                    wkaDataField.ToolsEvent.SubmitForEmail(EmailProfile.strProfileName);
                    return;
                }
            }
            // Last choice is the first drop-down entry; the count check at the top guarantees it
            // exists.
            wkaDataField.ToolsEvent.SubmitForEmail(SubmitEMailSplitButton.DropDown.Items[0].Text);
        }

        /// <summary>規定のメールプロファイル確認</summary>
        void ToolsEvent_SelectProfileChange()
        {
            // Both the option manager and the other-options data are needed to resolve and store
            // the profile, so without them nothing is changed.
            if (this.optionManager == null || this.OptionOtherData == null)
            {
                return;
            }
            // The stored profile id is tried first; the out value stays null when no profile has
            // that id.
            uint select = OptionOtherData.uiSendViaEmailProfile;
            OptionManagement.CfgMfEmailProfile selectProfile = null;
            this.optionManager.GetCfgMfEmailProfile(select, out selectProfile);

            bool allOff = false;
            // Only when the stored id did not resolve are the fallbacks tried.
            if (null == selectProfile)
            {
                ArrayList list = null;
                this.optionManager.GetCfgMfEmailProfileList(out list);
                // A null or empty profile list means no profile can be found by default, so the
                // fallback to the menu's first entry is marked.
                if (null == list || 1 > list.Count)
                {
                    allOff = true;
                }
                else
                {
                    // The first profile flagged as default wins; if the list has profiles but none
                    // is flagged default, allOff stays false and the method returns below without
                    // changing anything.
                    foreach (OptionManagement.CfgMfEmailProfile item in list)
                    {
                        if ((item != null) && (item.uiProfileDefault == 1))
                        {
                            selectProfile = item;
                            break;
                        }
                    }
                }
                // The first Submit for Email sub-item is mapped back to a profile through its
                // name, which works only while that menu text equals a profile name.
                if (allOff && (0 < submitForEmailMenuItem.DropDown.Items.Count))
                {
                    uint id = optionManager.GetCfgMfEmailProfileNameToId(submitForEmailMenuItem.DropDown.Items[0].Text);
                    optionManager.GetCfgMfEmailProfile(id, out selectProfile);
                }
            }
            // When no profile could be resolved, the stored setting and the check marks are left
            // as they were.
            if (null == selectProfile)
            {
                return;
            }
            // Writes the resolved id back, so the next call finds it on the first lookup.
            OptionOtherData.uiSendViaEmailProfile = selectProfile.uiProfileId;

            // Exactly one menu entry ends up checked, the one whose text equals the profile name;
            // none is checked if no entry has that name.
            foreach (ToolStripMenuItem item in submitForEmailMenuItem.DropDown.Items)
            {
                item.Checked = (item.Text == selectProfile.strProfileName);
            }
            // The split button gets the same marks, and its tooltip names the profile so the user
            // can see what a plain click on the button will use.
            foreach (ToolStripMenuItem item in SubmitEMailSplitButton.DropDown.Items)
            {
                item.Checked = false;
                if (item.Text == selectProfile.strProfileName)
                {
                    // The tooltip is only updated when a matching entry exists; otherwise it keeps
                    // its previous text.
                    SubmitEMailSplitButton.ToolTipText = Glossary.GetStringReplace(1102) + "(" + selectProfile.strProfileName + ")";
                    item.Checked = true;
                }
            }
        }

        /// <summary>
        /// Shared by all profile entries under Submit for Email; the clicked entry's text is the
        /// profile name handed on.
        /// </summary>
        private void submitForEmailMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.METHOD, "Transcription.MainWindow", "submitForEmailMenuItem_Click", "SendViaEmail処理開始");
            // The handler can be wired to other senders, so anything that is not a menu item is
            // logged and ignored.
            ToolStripMenuItem toolStrip = sender as ToolStripMenuItem;
            if (toolStrip == null)
            {
                Log.Output(Log.LogType.ERROR, "Transcription.MainWindow", "submitForEmailMenuItem_Click", "ToolStripMenuItem以外のオブジェクトのイベントでこのメソッドに入った");
                return;
            }
            wkaDataField.ToolsEvent.SubmitForEmail(toolStrip.Text);
        }

        /// <summary>
        /// FTP has a single target, so no profile is passed.
        /// </summary>
        private void submitForFTPMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.METHOD, "Transcription.MainWindow", "submitForFTPMenuItem_Click", "submitForFTP処理実行");
            wkaDataField.ToolsEvent.SubmitForFTP();
        }

        /// <summary>ツールバーの送受信ボタン・ツールメニューの送受信処理に共通するチェック (0 both, 1 send, 2 receive)</summary>
        private void SendAndReceiveCheckOn()
        {
            // The stored mode decides the marks, so without option data the marks are left
            // untouched.
            if (this.OptionOtherData == null)
                return;
            // All marks in both drop-downs are cleared first so that at most one mode shows as
            // checked in each.
            foreach (ToolStripMenuItem menuItem in this.SendRecerveSplitButton.DropDown.Items)
            {
                menuItem.Checked = false;
            }
            foreach (ToolStripMenuItem menuItem in this.sendAndReceiveMenuItem.DropDown.Items)
            {
                menuItem.Checked = false;
            }
            // Each stored mode checks its menu entry and its toolbar entry together; for example a
            // stored 1 checks sendMenuItem and tsbSendToolStripMenuItem.
            switch (OptionOtherData.uiSendReceive)
            {
                case 0:
                    this.dropDownsendAndReceiveMenuItem.Checked = true;
                    this.tsbSendAndReceiveToolStripMenuItem.Checked = true;
                    break;
                case 1:
                    this.sendMenuItem.Checked = true;
                    this.tsbSendToolStripMenuItem.Checked = true;
                    break;
                case 2:
                    this.receiveStripMenuItem.Checked = true;
                    this.tsbReceiveToolStripMenuItem.Checked = true;
                    break;
                // Any other stored value leaves every entry unchecked.
                default:
                    break;
            }
        }

        /// <summary>送受信: the menu or drop-down entry picks the mode by its text and starts the transfer.</summary>
        private void sendAndReceiveCheck_Click(object sender, EventArgs e)
        {
            // Shared by the Tools menu entries and the split button's entries; the direct cast
            // means only menu items may be wired to this handler.
            ToolStripMenuItem senderItem = (ToolStripMenuItem)sender;
            this.dropDownsendAndReceiveMenuItem.Checked = false;
            this.sendMenuItem.Checked = false;
            this.receiveStripMenuItem.Checked = false;
            // The split button's items are cleared by looping over the drop-down, which covers the
            // three tsb entries set below.
            for (int i = 0; i < SendRecerveSplitButton.DropDown.Items.Count; i++)
            {
                ((ToolStripMenuItem)this.SendRecerveSplitButton.DropDown.Items[i]).Checked = false;
            }
            // The mode is chosen by comparing the localized caption, so these numbers must match
            // those used in InitializeMenuText and InitializeToolBarText; a caption that matches
            // none leaves every entry unchecked and starts nothing.
            if (senderItem.Text == Glossary.GetString(1692))
            {
                Log.Output(Log.LogType.METHOD, "Transcription.MainWindow", "sendAndReceiveCheck_Click", "SendAndReceive選択");
                this.dropDownsendAndReceiveMenuItem.Checked = true;
                this.tsbSendAndReceiveToolStripMenuItem.Checked = true;
                wkaDataField.ToolsEvent.SendAndReceive();
            }
            if (senderItem.Text == Glossary.GetString(1096))
            {
                Log.Output(Log.LogType.METHOD, "Transcription.MainWindow", "sendAndReceiveCheck_Click", "Send選択");
                this.sendMenuItem.Checked = true;
                this.tsbSendToolStripMenuItem.Checked = true;
                wkaDataField.ToolsEvent.Send();
            }
            if (senderItem.Text == Glossary.GetString(1635))
            {
                Log.Output(Log.LogType.METHOD, "Transcription.MainWindow", "sendAndReceiveCheck_Click", "Receive選択");
                this.receiveStripMenuItem.Checked = true;
                this.tsbReceiveToolStripMenuItem.Checked = true;
                wkaDataField.ToolsEvent.Receive();
            }
        }

        /// <summary>
        /// A plain click on the split button does not read the check marks here;
        /// ToolsEvent.SetSendMode decides what to run.
        /// </summary>
        private void SendRecerveSplitButton_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.METHOD, "Transcription.MainWindow", "SendRecerveSplitButton_Click", "送受信操作実行開始");
            wkaDataField.ToolsEvent.SetSendMode();
        }

        /// <summary>OLE linked/embedded; a null sender syncs the menu to the stored setting.</summary>
        private void oleSettings_Click(object sender, System.EventArgs e)
        {
            // A real click changes the setting; a null sender is used to show the stored setting
            // in the menu.
            if (sender != null)
            {
                ToolStripMenuItem item = sender as ToolStripMenuItem;
                // Clicking the entry that is already checked does nothing, so the setting is not
                // toggled back.
                if (item == null || item.Checked)
                {
                    return;
                }
                // ToolsEvent.OLESettings returns whether linking is now on, and the linked mark
                // follows that result.
                this.linkedMenuItem.Checked = wkaDataField.ToolsEvent.OLESettings();
            }
            else
            {
                // Reads the stored value; only OLELINK_ON counts as linked, anything else shows as
                // embedded.
                this.linkedMenuItem.Checked = OLESetting.Value == OLELinkParam.OLELINK_ON;
            }
            // The two entries are always opposite, so exactly one of them is checked.
            this.embeddedMenuItem.Checked = !this.linkedMenuItem.Checked;
        }

        /// <summary>
        /// Toggling hotkeys can change which items are usable, so the tool states are refreshed
        /// afterwards.
        /// </summary>
        private void hotkeyOnOffMenuItem_Click(object sender, System.EventArgs e)
        {
            wkaDataField.ToolsEvent.HotkeysOnOff();
            ToolItem_Enable();
        }

        private void keyboardSettingMenuItem_Click(object sender, System.EventArgs e)
        {
            wkaDataField.ToolsEvent.KeyboardSettings();
        }

        private void optionsMenuItem_Click(object sender, System.EventArgs e)
        {
            wkaDataField.ToolsEvent.Options();
        }

        /// <summary>
        /// Shared by the speaker entries; each one is matched by reference to pick the device type.
        /// </summary>
        private void selectSpeakerMenuItem_Click(object sender, System.EventArgs e)
        {
            if (sender == this.pCSpeakerMenuItem)
            {
                wkaDataField.ToolsEvent.SelectSpeaker(DeviceType.Other);
            }
            else if (sender == this.minozaDeviceSpeakerMenuItem)
            {
                wkaDataField.ToolsEvent.SelectSpeaker(DeviceType.Company);
            }
            // States are refreshed even when the sender matched neither entry and no speaker was
            // chosen.
            ToolItem_Enable();
        }

        /// <summary>
        /// The toolbar button passes DeviceType.All instead of a fixed device, unlike the menu
        /// entries.
        /// </summary>
        private void SelectSpeakerButton_Click(object sender, System.EventArgs e)
        {
            wkaDataField.ToolsEvent.SelectSpeaker(DeviceType.All);
            ToolItem_Enable();
        }

        #endregion

        #region Play menu

        /// <summary>
        /// Adding, deleting or listing index marks changes what may be done next, so these three
        /// refresh the tool states; the comment-navigation handlers after them do not.
        /// </summary>
        private void insertIndexMarkMenuItem_Click(object sender, System.EventArgs e) { this.wkaDataField.PlayEvent.InsertIndexMark(); ToolItem_Enable(); }
        private void deleteIndexMarkMenuItem_Click(object sender, System.EventArgs e) { this.wkaDataField.PlayEvent.DeleteIndexMark(); ToolItem_Enable(); }
        private void viewAllIndexMarkMenuItem_Click(object sender, System.EventArgs e) { wkaDataField.PlayEvent.ViewAllIndexMark(); ToolItem_Enable(); }
        private void nextVerbalCommentMenuItem_Click(object sender, System.EventArgs e) { wkaDataField.PlayEvent.NextVerbalComment(); }
        private void previousVerbalCommentMenuItem_Click(object sender, System.EventArgs e) { wkaDataField.PlayEvent.PreviousVerbalComment(); }
        private void dictationInstructionCommentModeMenuItem_Click(object sender, System.EventArgs e) { wkaDataField.PlayEvent.DictationInstructionCommentMode(); }
        private void introScanMenuItem_Click(object sender, System.EventArgs e) { wkaDataField.PlayEvent.IntroScan(); }
        /// <summary>
        /// These four go straight to the player's button operations instead of through PlayEvent's
        /// own methods.
        /// </summary>
        private void JumpToEnd_Click(object sender, System.EventArgs e) { wkaDataField.PlayEvent.PlayButtonEventOperation.JumpToEnd(); }
        private void JumpToTop_Click(object sender, System.EventArgs e) { wkaDataField.PlayEvent.PlayButtonEventOperation.JumpToTop(); }
        private void NoiseCancellationLevel_Click(object sender, System.EventArgs e) { wkaDataField.PlayEvent.PlayButtonEventOperation.HotkeyNoiseCancellation(); }
        private void Stop_Click(object sender, System.EventArgs e) { wkaDataField.PlayEvent.PlayButtonEventOperation.Stop(); }

        /// <summary>Noise cancellation off / level 1-3, one handler for the four items.</summary>
        private void noiseMenuItem_Click(object sender, System.EventArgs e)
        {
            // The array order gives the level: off is 0 and the three levels are 1 to 3, matching
            // the NCParam values it is cast to.
            ToolStripMenuItem[] items = { noiseOffMenuItem, noiseOneMenuItem, noiseTwoMenuItem, noiseThreeMenuItem };
            // A sender that is not one of the four gives -1 and is ignored; for example
            // noiseTwoMenuItem gives 2 and sets (NCParam)2.
            int level = Array.IndexOf(items, sender as ToolStripMenuItem);
            if (level < 0)
            {
                return;
            }
            wkaDataField.PlayEvent.PlayButtonEventOperation.NoiseCancellation((NCParam)level);
            // Marks work like radio buttons, so only the chosen level is checked afterwards.
            for (int i = 0; i < items.Length; i++)
            {
                items[i].Checked = (i == level);
            }
        }

        /// <summary>Stereo / Left / Right / Mono (the player's channel separator), one handler for the four items.</summary>
        private void channelMenuItem_Click(object sender, System.EventArgs e)
        {
            // The index is cast to CSParam, so stereo, left, right and mono must stay in this
            // order; unlike the noise entries, no check marks are set here.
            ToolStripMenuItem[] items = { stereoMenuItem, leftMenuItem, rightMenuItem, monoralMenuItem };
            int channel = Array.IndexOf(items, sender as ToolStripMenuItem);
            if (channel < 0)
            {
                return;
            }
            wkaDataField.PlayEvent.PlayButtonEventOperation.Channel = (CSParam)channel;
        }

        #endregion

        /// <summary>
        /// Only folder A has a handler here; null is passed as the second argument.
        /// </summary>
        private void downloadFolderAMenuItem_Click(object sender, System.EventArgs e)
        {
            wkaDataField.DeviceEvent.DownloadFolder(DSS.FileOperationLib.FolderType.FolderA, null);
        }

        #region WorkArea events

        /// <summary>
        /// The View menu checks mirror what the work area reports, so hiding a pane in the work
        /// area also clears its menu check.
        /// </summary>
        private void WorkArea_FolderNavigationVisibleChange(object sender, VisibleChangeEventArgs e)
        {
            folderNavigationMenuItem.Checked = e.Visible;
        }

        private void WorkArea_PropertyWindowVisibleChange(object sender, VisibleChangeEventArgs e)
        {
            propertyWindowMenuItem.Checked = e.Visible;
        }

        private void WorkArea_InformationWindowVisibleChange(object sender, VisibleChangeEventArgs e)
        {
            informationWindowMenuItem.Checked = e.Visible;
        }

        /// <summary>
        /// Comes before the minimized check: a minimized window is restored to the state recorded
        /// by MainWindow_Size, but only when the main window is meant to be shown.
        /// </summary>
        private void MainWindow_AddDevice(object sender, EventArgs e)
        {
            // 最小化するだけではデバイスに対応しない
            if (WindowState == FormWindowState.Minimized && CommonMethods.ShowMainWindow)
            {
                WindowState = preMinimizeState;
            }
            // A connected or removed device changes which device entries are usable, so the tool
            // states are refreshed.
            ToolItem_Enable();
        }

        private void MainWindow_DeleteDevice(object sender, EventArgs e)
        {
            ToolItem_Enable();
        }

        /// <summary>
        /// Keeps preMinimizeState at the last non-minimized state, normal or maximized, which
        /// MainWindow_AddDevice restores.
        /// </summary>
        private void MainWindow_Size(object sender, EventArgs e)
        {
            //最小化されていなかったら、状態を記録する（最小化から戻す時の状態として）
            if (WindowState != FormWindowState.Minimized)
            {
                this.preMinimizeState = WindowState;
            }
        }

        /// <summary>Speaker selection only while the player is idle.</summary>
        private void MainWindow_SelectSpeakerDisplaySwitch(object sender, EventArgs e)
        {
            // Speaker selection is allowed only while the player state is NONE; during playback
            // the menu, its sub-items and the toolbar button are all disabled together.
            bool idle = wkaDataField.PlayEvent.PlayButtonEventOperation.State == PlayerState.NONE;
            selectSpeakerMenuItem.Enabled = idle;
            foreach (ToolStripItem item in selectSpeakerMenuItem.DropDownItems)
            {
                item.Enabled = idle;
            }
            SelectSperkerButton.Enabled = idle;
        }

        private void playButtonEvent_UpdateInstructionCommentPlay(object sender, EventArgs e)
        {
            ToolItem_Enable();
        }

        /// <summary>
        /// Hides rather than closes the window, so the form and its state remain.
        /// </summary>
        public void wkaDataField_MainHide(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.INFORMATION, "Transcription.MainWindow", "wkaDataField_MainHide", "Window非表示処理開始");
            Hide();
        }

        /// <summary>
        /// Handles the event by doing nothing.
        /// </summary>
        private void PlayButtonEventOperation_InformationWindowClosed(object sender, System.EventArgs e)
        {
        }

        /// <summary>ツールアイコンダミーメソッド</summary>
        public void ToolItemDummy(object sender, EventArgs e)
        {
            // A general handler that only refreshes the tool states, for events that need nothing
            // more.
            ToolItem_Enable();
        }

        #endregion

        #region ショートカットキー

        /// <summary>ショートカットキー値・表示文字列変更用イベント</summary>
        public void ShortcutRefreshEvent(uint name, uint stroke)
        {
            // The packed key code is split first so the Keys value and the display string come
            // from one parse.
            KeyAndString keyString = ConvertKeyData(stroke);
            ToolStripMenuItem item = null;
            // The command number selects which menu item gets the shortcut; a number not listed
            // leaves item null.
            switch ((CommonMethods.HotkeyCommandType)name)
            {
                case CommonMethods.HotkeyCommandType.MENU_INDEXDELETE: item = deleteIndexMarkMenuItem; break;
                case CommonMethods.HotkeyCommandType.MENU_DICTATIONMEMO: item = dictationInstructionCommentModeMenuItem; break;
                case CommonMethods.HotkeyCommandType.MENU_SELECTALL: item = downloadAllMenuItem; break;
                case CommonMethods.HotkeyCommandType.MENU_FF: item = fastForwardMenuItem; break;
                case CommonMethods.HotkeyCommandType.MENU_HOTKEYCHANGE: item = hotkeyOnOffMenuItem; break;
                case CommonMethods.HotkeyCommandType.MENU_INDEXINSERT: item = insertIndexMarkMenuItem; break;
                case CommonMethods.HotkeyCommandType.MENU_CHANGINGTOTHERECORDER: item = JumpToEndMenuItem; break;
                case CommonMethods.HotkeyCommandType.MENU_CHANGINGTOTHERECORDER2: item = JumpToTopMenuItem; break;
                case CommonMethods.HotkeyCommandType.MENU_NEXTINDEX: item = nextIndexMarkMenuItem; break;
                case CommonMethods.HotkeyCommandType.MENU_NEXTCOMMENT: item = nextVerbalCommentMenuItem; break;
                case CommonMethods.HotkeyCommandType.MENU_NC: item = NoiseCancellationLevelMenuItem; break;
                case CommonMethods.HotkeyCommandType.MENU_PLAYSTOP: item = playStopMenuItem; break;
                case CommonMethods.HotkeyCommandType.MENU_PREVIOUSINDEX: item = previousIndexMarkMenuItem; break;
                case CommonMethods.HotkeyCommandType.MENU_PREVIOUSCOMMENT: item = previousVerbalCommentMenuItem; break;
                case CommonMethods.HotkeyCommandType.MENU_PROPERTY: item = propertyWindowMenuItem; break;
                case CommonMethods.HotkeyCommandType.MENU_REW: item = rewindMenuItem; break;
                case CommonMethods.HotkeyCommandType.MENU_SLOWSPEED: item = speeddownMenuItem; break;
                case CommonMethods.HotkeyCommandType.MENU_BIGSPEED: item = speedupMenuItem; break;
                case CommonMethods.HotkeyCommandType.MENU_DRAGONSTART: item = startVoiceRecognitionMenuItem; break;
                case CommonMethods.HotkeyCommandType.MENU_STOP: item = StopMenuItem; break;
                case CommonMethods.HotkeyCommandType.MENU_TONEDOWN: item = tonedownMenuItem; break;
                case CommonMethods.HotkeyCommandType.MENU_TONEUP: item = toneupMenuItem; break;
                case CommonMethods.HotkeyCommandType.MENU_VOLUMEDOWN: item = volumedownMenuItem; break;
                case CommonMethods.HotkeyCommandType.MENU_VOLUMEUP: item = volumeupMenuItem; break;
            }
            // Commands without a menu item in this window are ignored.
            if (item == null)
            {
                return;
            }
            // The modifiers and the key are combined with OR, which gives back one Keys value; for
            // example Control and A give Keys.Control | Keys.A.
            int temp = 0;
            foreach (Keys k in keyString.KeysList)
            {
                temp |= (int)k;
            }
            // ShortcutKeys rejects combinations that are not valid shortcuts by throwing
            // InvalidEnumArgumentException; then the item keeps its earlier shortcut and only a
            // log entry is written.
            try
            {
                item.ShortcutKeys = (Keys)temp;
                item.ShortcutKeyDisplayString = keyString.KeyName;
            }
            catch (InvalidEnumArgumentException ex)
            {
                Log.Output(Log.LogType.ERROR, "Transcription.MainWindow", "ShortcutRefreshEvent", "ショートカットキーとして登録できないキーのため、登録しませんでした。", ex);
            }
        }

        /// <summary>Ctrl 0x20000, Shift 0x10000, Alt 0x40000 and the key code in the low bits.</summary>
        private KeyAndString ConvertKeyData(uint code)
        {
            // Example: 0x20041 has the Ctrl bit, so Control and "Ctrl" are added and 0x41 is left,
            // which is Keys.A, giving the name "Ctrl+A".
            KeyAndString resultKey = new KeyAndString();
            List<string> stringList = new List<string>();
            // Each found flag is subtracted, so that only the key code is left for the
            // KeyEventArgs below; the name lists modifiers as Ctrl, Shift, Alt in that order,
            // whatever order they were pressed in.
            if ((code & 0x20000) == 0x20000) { resultKey.KeysList.Add(Keys.Control); stringList.Add("Ctrl"); code -= 0x20000; }
            if ((code & 0x10000) == 0x10000) { resultKey.KeysList.Add(Keys.Shift); stringList.Add("Shift"); code -= 0x10000; }
            if ((code & 0x40000) == 0x40000) { resultKey.KeysList.Add(Keys.Alt); stringList.Add("Alt"); code -= 0x40000; }
            // KeyEventArgs.KeyCode keeps only the key-code bits of the value passed in.
            KeyEventArgs e = new KeyEventArgs((Keys)code);
            // A code with modifiers only adds no key, giving a name such as "Ctrl+Shift".
            if (e.KeyCode != Keys.None)
            {
                resultKey.KeysList.Add(e.KeyCode);
                stringList.Add(e.KeyCode.ToString());
            }
            // An input of 0 gives an empty KeysList and an empty name.
            resultKey.KeyName = string.Join("+", stringList.ToArray());
            return resultKey;
        }

        /// <summary>Copy, cut and delete keys of the lists before the focused control sees them.</summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
        {
            // All three checks run for every key, since they are evaluated before being combined.
            bool isDeleteKey = ProcessDeleteKey(keyData);
            bool isCutKey = ProcessCutKey(keyData);
            bool isCopyKey = ProcessCopyKey(keyData);
            // Returning true marks the key as handled, so the focused control never receives it.
            if (isDeleteKey || isCutKey || isCopyKey)
            {
                return true;
            }
            // Any other key goes through the normal command-key handling.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion

        /// <summary>
        /// The message posted from MainWindow_Shown runs the work area's after-visible actions
        /// (mail profile, recovery message); the registered messages of the work area are
        /// handled as in the dictation module.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // Before the work area exists there is nothing to dispatch to, so messages only reach
            // the base handler.
            if (wkaDataField == null)
            {
                base.WndProc(ref m);
                return;
            }
            // The message ids are taken from the work area's event objects, so they can only be
            // matched once those objects exist.
            if (wkaDataField.DeviceEvent != null)
            {
                // Close is called, and the message still goes on to the base handler at the end.
                if (m.Msg == wkaDataField.DeviceEvent.MainWindowCloseID)
                {
                    Close();
                }
                if (m.Msg == wkaDataField.DeviceEvent.ExecuteAutoDownLoadID)
                {
                    wkaDataField.DeviceEvent.ExecuteAutoDownload();
                }
            }
            // Setting TopMost on and straight off again brings the window to the front without
            // leaving it topmost; Activate then gives it focus.
            if (wkaDataField.FileEvent != null && m.Msg == wkaDataField.FileEvent.MainWindowActiveID)
            {
                TopMost = true;
                TopMost = false;
                Activate();
            }
            // The work area's after-visible actions run on this posted message rather than
            // directly in the Shown handler.
            if (m.Msg == WM_EXCUTE_AFTER_VISIBLE_ACTION)
            {
                wkaDataField.ExcuteAfterVisibleAction();
                // The recovery message is shown only when the main window is meant to be visible.
                if (CommonMethods.ShowMainWindow)
                {
                    wkaDataField.ShowRecoveryMessage();
                }
            }
            // Every message, matched or not, still reaches the base window procedure.
            base.WndProc(ref m);
        }
    }
}

/*
 * Drives the main window's Tools, Device and Help menus, several toolbar split buttons and a
 * standard context menu. Some handlers recompute the Enabled or Checked state of menu items from
 * query methods on wkaDataField's ToolsEvent, DeviceEvent, HelpEvent and PlayEvent objects. The
 * others pass the chosen action to those same objects. Two pieces of option state tie handlers
 * together. OptionOtherData.uiSendViaEmailProfile holds the current email profile id:
 * ToolsEvent_SelectProfileChange resolves it and checks the matching menu entries, and
 * SubmitEMailSplitButton_ButtonClick then submits the checked entry. OptionOtherData.uiSendReceive
 * selects which send/receive mode SendAndReceiveCheckOn marks.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using System.Security.Principal;
using DSS.GUIControlLib;
using DSS.PlayerLib;
using DSS.UtilityLib;
using DSS.FileOperationLib;
using DSS.DeviceOperation;
using OptionManagement;
using FolderType = DSS.FileOperationLib.FolderType;
using DSS.GUIResourceLib;

namespace DSS.App.DictWnd
{
    // DSS.Log (a namespace of DSS.dll) would hide the GUIControlLib Log class for this namespace.
    using Log = DSS.GUIControlLib.Log;

    public partial class MainWindow : Form
    {
        #region Toolsメニューアイテムハンドル

        /// <summary>
        /// Toolsメニュー有効状態チェック
        /// </summary>
        private void toolsMenuItem_Click(object sender, EventArgs e)
        {
            // boolCheck is reused for two results, first the email check and then the send/receive
            // check. Each result goes to a parent item and to every one of its sub-items, so a
            // parent and its children always share one state.
            bool boolCheck = false;

            UnitDebug.Write("DMMainWindow", "toolsMenuItem_Click", "コールされた");

            // Outside playback the speaker item and all its sub-items are disabled. This branch
            // never re-enables them, so while playing they keep their last state until
            // selectSpeakerMenuItem_DropDownOpened sets the two speaker entries from the devices
            // it finds.
            if (this.wkaDataField.PlayEvent.PlayButtonEventOperation.State != PlayerState.Playing)
            {
                this.selectSpeakerMenuItem.Enabled = false;
                for (int i = 0; i < selectSpeakerMenuItem.DropDownItems.Count; i++)
                {
                    this.selectSpeakerMenuItem.DropDown.Items[i].Enabled = false;
                }

            }

            //リモート送信有無チェック
            boolCheck = this.wkaDataField.ToolsEvent.SubmitForEmailCheck();
            // The same check result enables or disables both the parent and every entry in its
            // drop-down.
            this.submitForEmailMenuItem.Enabled = boolCheck;
            foreach (ToolStripMenuItem smi in this.submitForEmailMenuItem.DropDownItems)
            {
                smi.Enabled = boolCheck;
            }

            //リモート送信有無チェック
            this.submitForFTPMenuItem.Enabled = wkaDataField.ToolsEvent.SubmitForFTPCheck();

            //送受信操作有効か無効かチェック
            boolCheck = wkaDataField.ToolsEvent.SendAndReceiveCheck();

            // The send/receive check result is applied by index to each drop-down entry, as with
            // the email items.
            this.sendAndReceiveMenuItem.Enabled = boolCheck;
            for (int i = 0; i < sendAndReceiveMenuItem.DropDown.Items.Count; i++)
                this.sendAndReceiveMenuItem.DropDown.Items[i].Enabled = boolCheck;

            //ホットキー操作状態チェック
            this.hotkeyOnOffMenuItem.Enabled = this.wkaDataField.ToolsEvent.hotKeysOnOffCheck();

            //キーボード操作状態チェック
            this.keyboardSettingMenuItem.Enabled = this.wkaDataField.ToolsEvent.KeyboardSettingsCheck();

            //OLE操作状態チェック
            this.oleSettingsMenuItem.Enabled = this.wkaDataField.ToolsEvent.OLEsettinsCheck();

            //オプション表示状態チェック
            this.optionsMenuItem.Enabled = wkaDataField.ToolsEvent.OptionCheck();

            // This is logged at ERROR level, like the other trace messages in this file, after
            // every Tools item has been evaluated.
            Log.Output(Log.LogType.ERROR, "DictationModule.MainWindow", "ToolsMenuItem_Click", "ToolsMenuItem有効無効チェック");
        }

        /// <summary>
        /// SubmitForEmail(スプリットボタンの)ボタンクリック処理
        /// </summary>
        private void SubmitEMailSplitButton_ButtonClick(object sender, EventArgs e)
        {
            // With no profile entries in the split button there is nothing to submit, and the
            // method returns before any profile lookup.
            if (SubmitEMailSplitButton.DropDown.Items == null || SubmitEMailSplitButton.DropDown.Items.Count == 0)
            {
                return;
            }

            // A profile is chosen in three steps: a checked drop-down entry wins, then the first
            // configured profile with uiProfileDefault equal to 1, then the first drop-down entry.
            // Example: entries "A" and "B", none checked, and profile "B" flagged as default gives
            // SubmitForEmail("B"). With no profile flagged, it gives SubmitForEmail("A").
            foreach (ToolStripMenuItem tsmi in SubmitEMailSplitButton.DropDown.Items)
            {
                if (tsmi.Checked)
                {
                    wkaDataField.ToolsEvent.SubmitForEmail(tsmi.Text);
                    return;
                }
            }

            ArrayList ar = null;
            ar = UtilDataManager.GetInstance().CfgMfEmailProfileList;
            // A missing profile list stops the method without submitting anything. The first-entry
            // fallback is therefore reached only when the list exists but has no default-flagged
            // entry.
            if (ar == null)
            {
                Log.Output(Log.LogType.ERROR, "TranscriptionModule.MainWindow", "MainWindow", "Profile情報がNULL。リターン");
                return;
            }

            // Null list entries are skipped. If several profiles are flagged as default, the first
            // one in list order is used.
            foreach (CfgMfEmailProfile cMfEmailProf in ar)
            {
                if (cMfEmailProf != null && cMfEmailProf.uiProfileDefault == 1)
                {
                    wkaDataField.ToolsEvent.SubmitForEmail(cMfEmailProf.strProfileName);
                    return;
                }
            }

            // Index 0 is valid here because the empty drop-down case already returned at the top.
            wkaDataField.ToolsEvent.SubmitForEmail(SubmitEMailSplitButton.DropDown.Items[0].Text);
        }

        /// <summary>
        /// プロファイルが変更される度にメニュー項目のチェックをつけなおす
        /// </summary>
        private void ToolsEvent_SelectProfileChange()
        {
            // The current email profile is resolved in order: the id stored in
            // uiSendViaEmailProfile, then the first list profile flagged as default, and finally,
            // only when the option list is null or empty, the profile named by the first
            // Send-via-Email menu entry.
            uint uiCurrPro = OptionOtherData.uiSendViaEmailProfile;
            OptionManagement.CfgMfEmailProfile cMfEmailPro = null;
            this.optionManager.GetCfgMfEmailProfile(uiCurrPro, out cMfEmailPro);

            // noDefault becomes true only when the profile list is null or has no entries. A
            // non-empty list with no flagged profile leaves noDefault false and cMfEmailPro null,
            // so the method returns below without changing any menu.
            bool noDefault = false;
            if (cMfEmailPro == null)
            {
                ArrayList ar = null;
                this.optionManager.GetCfgMfEmailProfileList(out ar);
                if (ar == null || ar.Count < 1)
                {
                    noDefault = true;
                }
                if (ar != null)
                {
                    foreach (CfgMfEmailProfile cMfEmailProf in ar)
                    {
                        if (cMfEmailProf != null && cMfEmailProf.uiProfileDefault == 1)
                        {
                            cMfEmailPro = cMfEmailProf;
                            noDefault = false;
                            break;
                        }
                    }
                }
                // Example: the stored id is not found, the option list is empty, and the menu
                // still lists "Office" first. The name "Office" is turned back into an id with
                // GetCfgMfEmailProfileNameToId and that profile is loaded. If this lookup also
                // gives null, the check below still returns early.
                if (noDefault && this.submitForEmailMenuItem.DropDown.Items.Count > 0)
                {
                    uint id = this.optionManager.GetCfgMfEmailProfileNameToId(this.submitForEmailMenuItem.DropDown.Items[0].Text);
                    this.optionManager.GetCfgMfEmailProfile(id, out cMfEmailPro);
                }
            }


            // Without a resolved profile, neither the stored id nor any check mark changes.
            if (cMfEmailPro == null)
            {
                return;
            }

            // The resolved id is written back, so after a fallback the stored id points at the
            // profile actually shown. The next call then finds it directly by id.
            OptionOtherData.uiSendViaEmailProfile = cMfEmailPro.uiProfileId;

            // Each entry is unchecked first, so the previously selected profile loses its mark.
            // Entries are matched by their displayed text against strProfileName, so every entry
            // with that exact text ends up checked.
            foreach (ToolStripMenuItem tsmi in this.submitForEmailMenuItem.DropDown.Items)
            {
                if (tsmi == null)
                {
                    continue;
                }
                tsmi.Checked = false;

                if (tsmi.Text == cMfEmailPro.strProfileName)
                {
                    tsmi.Checked = true;
                }
            }

            // The split button's drop-down is synced the same way. Its checked entry is what
            // SubmitEMailSplitButton_ButtonClick submits first. If no text matches, all entries
            // stay unchecked, and that handler falls back to the default-flagged profile.
            foreach (ToolStripMenuItem tsmi in this.SubmitEMailSplitButton.DropDown.Items)
            {
                if (tsmi == null)
                {
                    continue;
                }
                tsmi.Checked = false;
                if (tsmi.Text == cMfEmailPro.strProfileName)
                {
                    // The tooltip is glossary string 1102 with the profile name appended in
                    // parentheses. It changes only when a matching entry exists; otherwise it
                    // keeps the previous profile name.
                    this.SubmitEMailSplitButton.ToolTipText = Glossary.GetStringReplace(1102) + "(" + cMfEmailPro.strProfileName + ")";
                    tsmi.Checked = true;
                }

            }

            foreach (ToolStripMenuItem tsmi in this.SubmitEMailSplitButton.DropDown.Items)
            {
                if (tsmi.Checked)
                {
                    return;
                }
            }

        }

        /// <summary>
        /// サブメニューSubmitForEmail押下時処理
        /// </summary>
        private void submitForEmailMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.ERROR, "DictationModule.MainWindow", "submitForEmailMenuItem_Click", "SendViaEmail処理開始");
            UnitDebug.Write("DMMainWindow", "submitForEmailMenuItem_Click", "コールされた");

            ToolStripMenuItem toolMenuItem = sender as ToolStripMenuItem;

            if (toolMenuItem == null)
            {
                Log.Output(Log.LogType.IMPORTANT, "DictationModule.MainWindow", "submitForEmailMenuItem_Click", "ToolStripMenuItem以外のオブジェクトのイベントでこのメソッドに入った");
                return;
            }

            wkaDataField.ToolsEvent.SubmitForEmail(toolMenuItem.Text);

        }

        /// <summary>
        /// SendReceiveメニューの表示切り替え処理
        /// </summary>
        private void SendAndReceiveCheckOn()
        {
            // Without option data there is no mode to show, so the existing check marks are left
            // as they are.
            if (OptionOtherData == null)
            {
                return;
            }

            // Both menus are cleared first. After the switch exactly one mode is checked in each,
            // or none when uiSendReceive is outside 0 to 2.
            foreach (ToolStripMenuItem tsmi in SendRecerveSplitButton.DropDown.Items)
            {
                tsmi.Checked = false;
            }

            foreach (ToolStripMenuItem tsmi in sendAndReceiveMenuItem.DropDown.Items)
            {
                tsmi.Checked = false;
            }
            switch (OptionOtherData.uiSendReceive)
            {
                // Mode values map to positions: 0 checks dropDownsendAndReceiveMenuItem, 1 checks
                // sendMenuItem and 2 checks receiveStripMenuItem. Each also checks the
                // split-button entry at the same index, but only when that position holds a
                // ToolStripMenuItem.
                case 0:
                    this.dropDownsendAndReceiveMenuItem.Checked = true;
                    ToolStripMenuItem tsm1 = SendRecerveSplitButton.DropDown.Items[0] as ToolStripMenuItem;
                    if (tsm1 != null)
                    {
                        tsm1.Checked = true;
                    }
                    break;
                case 1:
                    this.sendMenuItem.Checked = true;
                    ToolStripMenuItem tsm2 = SendRecerveSplitButton.DropDown.Items[1] as ToolStripMenuItem;
                    if (tsm2 != null)
                    {
                        tsm2.Checked = true;
                    }
                    break;
                case 2:
                    this.receiveStripMenuItem.Checked = true;
                    ToolStripMenuItem tsm3 = SendRecerveSplitButton.DropDown.Items[2] as ToolStripMenuItem;
                    if (tsm3 != null)
                    {
                        tsm3.Checked = true;
                    }
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// 送受信メニュー押下時の処理　スプリットボタン表示切り替え
        /// </summary>
        private void sendAndReceiveCheck_Click(object sender, EventArgs e)
        {
            UnitDebug.Write("DMMainWindow", "sendAndReceiveCheck_Click", "コールされた");

            // The direct cast means this handler expects only menu items as senders. The clicked
            // item is identified by its text, not by reference.
            ToolStripMenuItem toolMenu = (ToolStripMenuItem)sender;

            //1メニュー名名称が押下されたのかを判別しチェックをつける
            this.dropDownsendAndReceiveMenuItem.Checked = false;
            this.sendMenuItem.Checked = false;
            this.receiveStripMenuItem.Checked = false;

            // The three labels are read from the glossary on every click, so the comparison
            // follows the current UI language. A sender whose text matches none of them leaves
            // every item unchecked and starts no operation.
            string sendAndReceiveMenu = Glossary.GetString(1692);
            string sendMenu = Glossary.GetString(1096);
            string receiveMenu = Glossary.GetString(1635);
            // Split-button entries 0, 1 and 2 must stay in the order send-and-receive, send,
            // receive, because the branches below check them by index. This is the same mapping
            // SendAndReceiveCheckOn uses.
            for (int i = 0; i < SendRecerveSplitButton.DropDown.Items.Count; i++)
            {
                ((ToolStripMenuItem)SendRecerveSplitButton.DropDown.Items[i]).Checked = false;
            }

            // Each branch checks the menu item and the split-button entry at the matching index,
            // then starts its operation. The branches are separate if statements, so two glossary
            // labels with identical text would both run.
            if (toolMenu.Text == sendAndReceiveMenu)
            {
                Log.Output(Log.LogType.ERROR, "DictationModule.MainWindow", "SendAndReceiveCheck_Click", "SendAndReceive選択");
                this.dropDownsendAndReceiveMenuItem.Checked = true;
                ((ToolStripMenuItem)SendRecerveSplitButton.DropDown.Items[0]).Checked = true;
                wkaDataField.ToolsEvent.SendAndReceive();
            }
            if (toolMenu.Text == sendMenu)
            {
                Log.Output(Log.LogType.ERROR, "DictationModule.MainWindow", "SendAndReceiveCheck_Click", "Send選択");
                this.sendMenuItem.Checked = true;
                ((ToolStripMenuItem)SendRecerveSplitButton.DropDown.Items[1]).Checked = true;
                wkaDataField.ToolsEvent.Send();
            }
            if (toolMenu.Text == receiveMenu)
            {
                Log.Output(Log.LogType.ERROR, "DictationModule.MainWindow", "SendAndReceiveCheck_Click", "Receive選択");
                this.receiveStripMenuItem.Checked = true;
                ((ToolStripMenuItem)SendRecerveSplitButton.DropDown.Items[2]).Checked = true;
                wkaDataField.ToolsEvent.Receive();
            }
        }

        /// <summary>
        /// 送受信スプリットボタンクリック処理
        /// </summary>
        private void SendRecerveSplitButton_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.ERROR, "DictationModule.MainWindow", "SendReceiveSplitButton_Click", "送受信操作実行開始");
            // The split button's own click does not look at which entry is checked in this
            // handler; the decision is left to SetSendMode.
            wkaDataField.ToolsEvent.SetSendMode();
        }


        /// <summary>
        /// SubmitForFTPMenuItem呼び出し処理
        /// </summary>
        private void submitForFTPMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.ERROR, "DictationModule.MainWindow", "submitForFTPMenuItem_Click", "submitForFTP処理実行");
            UnitDebug.Write("DMMainWindow", "submitForFTPMenuItem_Click", "コールされた");

            this.wkaDataField.ToolsEvent.SubmitForFTP();

        }

        /// <summary>
        /// OLEスプリットボタン操作処理実行
        /// </summary>
        private void OLE_Setting_ItemClick(object sender, EventArgs e)
        {
            UnitDebug.Write("DMMainWindow", "OLE_Setting_ItemClick", "コールされた");

            // A null sender is treated as a refresh: nothing is toggled, and the check marks
            // simply reflect the current OLESetting value. A non-null sender that is not a menu
            // item, or an entry that is already checked, is ignored, so clicking the active option
            // again does nothing.
            if (sender != null)
            {
                ToolStripMenuItem tsm = sender as ToolStripMenuItem;
                if (tsm == null || tsm.Checked)
                {
                    return;
                }
            }

            if (sender == null)
            {
                if (OLESetting.Value == OLELinkParam.Linked)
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
                // OLESettings performs the change, and its boolean result sets the linked mark:
                // true means linked.
                this.linkedMenuItem.Checked = this.wkaDataField.ToolsEvent.OLESettings();
            }

            // Linked and embedded are kept mutually exclusive, so embeddedMenuItem always ends up
            // the opposite of linkedMenuItem.
            if (this.linkedMenuItem.Checked)
            {
                Log.Output(Log.LogType.ERROR, "DictationModule.MainWindow", "SendAndReceive", "OLE(linked)処理");
                this.embeddedMenuItem.Checked = false;
            }
            else
            {
                Log.Output(Log.LogType.ERROR, "DictationModule.MainWindow", "SendAndReceive", "OLE(embedded)処理");
                this.embeddedMenuItem.Checked = true;
            }
        }

        /// <summary>
        /// ホットキーメニューアイテム呼び出し処理
        /// </summary>
        private void hotkeyOnOffMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.ERROR, "DictationModule.MainWindow", "hotkeyOnOffMenuItem_click", "HotkeyOnOff切り替え処理実行");
            UnitDebug.Write("DMMainWindow", "hotkeyOnOffMenuItem_Click", "コールされた");

            // ToolItem_Enable runs after the toggle so the toolbar reflects the new hotkey state.
            this.wkaDataField.ToolsEvent.HotkeysOnOff();
            ToolItem_Enable();
        }

        /// <summary>
        /// SelectSpeakerメニューアイテム(ドロップダウン)押下時処理
        /// </summary>
        private void selectSpeakerMenuItem_DropDownOpened(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.ERROR, "DictationModule.MainWindow", "selectSpeakerMenuItem_DropDownOpened", "SelectSpeakerドロップダウン");
            UnitDebug.Write("DMMainWindow", "selectSpeakerMenuItem_DropDownOpened", "コールされた");

            // Outside playback the speaker entries keep the disabled state that
            // toolsMenuItem_Click gave them.
            if (this.wkaDataField.PlayEvent.PlayButtonEventOperation.State != PlayerState.Playing)
            {
                return;
            }

            string[] pcSpeakerDevices = null;
            string[] minozaSpeakers = null;

            // There is one enumeration per DeviceType: Other feeds pCSpeakerMenuItem and Company
            // feeds minozaDeviceSpeakerMenuItem. Example: zero Company devices disables
            // minozaDeviceSpeakerMenuItem while PC speakers stay selectable. Both arrays are read
            // without a null check, so GetSpeakerDevices must return an array.
            this.wkaDataField.PlayEvent.PlayButtonEventOperation.GetSpeakerDevices(out pcSpeakerDevices, PlayerLib.DeviceType.Other);
            this.wkaDataField.PlayEvent.PlayButtonEventOperation.GetSpeakerDevices(out minozaSpeakers, PlayerLib.DeviceType.Company);

            if (pcSpeakerDevices.Length > 0)
            {
                this.pCSpeakerMenuItem.Enabled = true;
            }
            else
            {
                this.pCSpeakerMenuItem.Enabled = false;
            }

            if (minozaSpeakers.Length > 0)
            {
                this.minozaDeviceSpeakerMenuItem.Enabled = true;
            }
            else
            {
                this.minozaDeviceSpeakerMenuItem.Enabled = false;
            }
        }

        /// <summary>
        /// SelectSpeakerメニューアイテム(ドロップダウンメニュー)押下時処理
        /// </summary>
        private void selectSpeakerMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.ERROR, "DictationModule.MainWindow", "selectSpeakerMenuitem_Click", "SelectSpeaker切り替え開始");
            UnitDebug.Write("DMMainWindow", "selectSpeakerMenuItem_Click", "コールされた");

            // The sender is compared by reference with the two speaker items. Any other item
            // selects nothing but still refreshes the toolbar.
            ToolStripMenuItem toolItem = (ToolStripMenuItem)sender;

            if (toolItem == this.pCSpeakerMenuItem)
            {
                this.wkaDataField.ToolsEvent.SelectSpeaker(PlayerLib.DeviceType.Other);
            }
            else if (toolItem == this.minozaDeviceSpeakerMenuItem)
            {
                this.wkaDataField.ToolsEvent.SelectSpeaker(PlayerLib.DeviceType.Company);
            }

            // The toolbar is refreshed after the switch so its speaker-related state matches the
            // new selection.
            ToolItem_Enable();
        }

        /// <summary>
        /// SelectSpeakertボタン押下時処理
        /// </summary>
        private void SelectSpeakerButton_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.ERROR, "DictationModule.MainWindow", "SelectSpeakerButton", "SelectSpearker(ボタン)切り替え処理");
            UnitDebug.Write("DMMainWindow", "SelectSpeakerButton_Click", "コールされた");

            // DeviceType.All is passed instead of a specific device. Which speaker results is
            // decided inside SelectSpeaker.
            this.wkaDataField.ToolsEvent.SelectSpeaker(PlayerLib.DeviceType.All);
            // The toolbar is refreshed after the switch, the same as for the menu-driven
            // selection.
            ToolItem_Enable();
        }

        private void selectSpeakerEvent(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// KeyboardSettingメニュー呼び出し処理
        /// </summary>
        private void keyboardSettingMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.ERROR, "DictationModule.MainWindow", "keyboardSettingMenuItem_Click", "KeyboardSettings処理開始");
            UnitDebug.Write("DMMainWindow", "keyboardSettingMenuItem_Click", "コールされた");

            this.wkaDataField.ToolsEvent.KeyboardSettings();
        }

        /// <summary>
        /// Optionメニュー呼び出し処理
        /// </summary>
        private void optionsMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.ERROR, "DictationModule.MainWindow", "optionsMenuItem_Click", "Option処理開始");
            UnitDebug.Write("DMMainWindow", "optionsMenuItem_Click", "コールされた");

            this.wkaDataField.ToolsEvent.Options();
        }

        #endregion

        #region Deviceメニューアイテムハンドル

        /// <summary>
        /// Deviceメニュー有効状態チェック
        /// </summary>
        private void deviceMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.ERROR, "DictationModule.MainWindow", "DeviceMenuItem_Click", "DeviceMenu有効無効チェック開始");
            UnitDebug.Write("DMMainWindow", "deviceMenuItem_Click", "コールされた");

            //DownloadフォルダA有無チェック
            this.downloadFolderAMenuItem.Enabled = this.wkaDataField.DeviceEvent.DownloadFolderCheck(FolderType.FolderA);

            //DownloadフォルダB有無チェック
            this.downloadFolderBMenuItem.Enabled = this.wkaDataField.DeviceEvent.DownloadFolderCheck(FolderType.FolderB);

            //DownloadフォルダC有無チェック
            this.downloadFolderCMenuItem.Enabled = this.wkaDataField.DeviceEvent.DownloadFolderCheck(FolderType.FolderC);

            //DownloadフォルダD有無チェック
            this.downloadFolderDMenuItem.Enabled = this.wkaDataField.DeviceEvent.DownloadFolderCheck(FolderType.FolderD);

            //DownloadフォルダE有無チェック
            this.downloadFolderEMenuItem.Enabled = this.wkaDataField.DeviceEvent.DownloadFolderCheck(FolderType.FolderE);

            //DownloadフォルダF有無チェック
            this.downloadFolderFMenuItem.Enabled = this.wkaDataField.DeviceEvent.DownloadFolderCheck(FolderType.FolderF);

            //DownloadフォルダG有無チェック
            this.downloadFolderGMenuItem.Enabled = this.wkaDataField.DeviceEvent.DownloadFolderCheck(FolderType.FolderG);

            //デバイスとPC両方に同時存在するファイルが存在するかチェック
            this.downloadSelectedFilesMenuItem.Enabled = this.wkaDataField.DeviceEvent.DownloadSelectedFilesCheck();

            //デバイスにファイルが存在するかチェック
            this.downloadAllMenuItem.Enabled = this.wkaDataField.DeviceEvent.DownloadAllCheck();

            //アップロード有効か無効かチェック
            this.uploadSelectedFilesMenuItem.Enabled = this.wkaDataField.DeviceEvent.UploadSelectedFilesCheck(null);

            //ChangeDevice状態（切り替え可不可）チェック
            this.changeDeviceModeMenuItem.Enabled = this.wkaDataField.DeviceEvent.ChangeDeviceModeCheck();

            //ストレージメディア切り替え状態チェック
            this.changeStorageMedia.Enabled = this.wkaDataField.DeviceEvent.ChangeStorageMediaCheck();

            //SyncronizeDateTimeチェック
            this.syncronizeDateTimeMenuItem.Enabled = this.wkaDataField.DeviceEvent.SynchronizeDateTimeCheck();

            Log.Output(Log.LogType.ERROR, "DictationModule.MainWindow", "DeviceMenuItem_Click", "DeviceMenu有効無効チェック終了");
        }

        /// <summary>
        /// DownloadFolderBメニューアイテム呼び出し処理
        /// </summary>
        private void downloadFolderBMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.ERROR, "DictationModule.MainWindow", "DownloadFolderBmenuItem_Click", "DownloadFolderB処理開始");
            UnitDebug.Write("DMMainWindow", "downloadFolderBMenuItem_Click", "コールされた");

            // Each folder handler passes its own FolderType and null as the second argument.
            // Handlers A to G differ only in the folder value.
            this.wkaDataField.DeviceEvent.DownloadFolder(FolderType.FolderB, null);
        }

        /// <summary>
        /// DownloadFolderAメニューアイテム呼び出し処理
        /// </summary>
        private void downloadFolderAMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.ERROR, "DictationModule.MainWindow", "DownloadFolderAMenuitem_Click", "DownloadFolderA処理開始");
            UnitDebug.Write("DMMainWindow", "downloadFolderAMenuItem_Click", "コールされた");
            this.wkaDataField.DeviceEvent.DownloadFolder(FolderType.FolderA, null);
        }

        /// <summary>
        /// DownloadFolderCメニューアイテム呼び出し処理
        /// </summary>
        private void downloadFolderCMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.ERROR, "DictationModule.MainWindow", "DownloadFolderCMenuitem_Click", "DownloadFolderC処理開始");
            UnitDebug.Write("DMMainWindow", "downloadFolderCMenuItem_Click", "コールされた");

            this.wkaDataField.DeviceEvent.DownloadFolder(FolderType.FolderC, null);
        }

        /// <summary>
        /// DownloadFolderDメニューアイテム呼び出し処理
        /// </summary>
        private void downloadFolderDMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.ERROR, "DictationModule.MainWindow", "DownloadFolderDMenuitem_Click", "DownloadFolderD処理開始");
            UnitDebug.Write("DMMainWindow", "downloadFolderDMenuItem_Click", "コールされた");

            this.wkaDataField.DeviceEvent.DownloadFolder(FolderType.FolderD, null);
        }

        /// <summary>
        /// DownloadFolderEメニューアイテム呼び出し処理
        /// </summary>
        private void downloadFolderEMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.ERROR, "DictationModule.MainWindow", "DownloadFolderEMenuitem_Click", "DownloadFolderE処理開始");
            UnitDebug.Write("DMMainWindow", "downloadFolderEMenuItem_Click", "コールされた");
            this.wkaDataField.DeviceEvent.DownloadFolder(FolderType.FolderE, null);
        }

        /// <summary>
        /// DownloadFolderFメニューアイテム呼び出し処理
        /// </summary>
        private void downloadFolderFMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.ERROR, "DictationModule.MainWindow", "DownloadFolderFMenuitem_Click", "DownloadFolderF処理開始");
            UnitDebug.Write("DMMainWindow", "downloadFolderFMenuItem_Click", "コールされた");
            this.wkaDataField.DeviceEvent.DownloadFolder(FolderType.FolderF, null);
        }

        /// <summary>
        /// DownloadFolderGメニューアイテム呼び出し処理
        /// </summary>
        private void downloadFolderGMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.ERROR, "DictationModule.MainWindow", "DownloadFolderGMenuitem_Click", "DownloadFolderG処理開始");
            UnitDebug.Write("DMMainWindow", "downloadFolderGMenuItem_Click", "コールされた");

            this.wkaDataField.DeviceEvent.DownloadFolder(FolderType.FolderG, null);
        }

        /// <summary>
        /// UploadSelectedFilesメニューアイテム呼び出し処理
        /// </summary>
        private void uploadSelectedFilesMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.ERROR, "DictationModule.MainWindow", "uploadSelectedFilesMenuItem_Click", "UploadSelectedFiles処理開始");
            UnitDebug.Write("DMMainWindow", "uploadSelectedFilesMenuItem_Click", "コールされた");

            // The upload itself takes no selection argument; which files are sent is decided
            // inside DeviceEvent.
            this.wkaDataField.DeviceEvent.UploadFiles();

        }

        /// <summary>
        /// DownloadAllメニューアイテム呼び出し処理
        /// </summary>
        private void downloadAllMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.ERROR, "DictationModule.MainWindow", "DownloadAllMenuItem_Click", "DownloadALL処理開始");
            UnitDebug.Write("DMMainWindow", "downloadAllMenuItem_Click", "コールされた");

            // DownloadAll receives null, the same as the folder downloads.
            this.wkaDataField.DeviceEvent.DownloadAll(null);
        }

        /// <summary>
        /// SyncronizeDateTimeメニューアイテム呼び出し処理
        /// </summary>
        private void syncronizeDateTimeMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.ERROR, "DictationModule.MainWindow", "SyncronizeDateTimeMenuItem_Click", "SyncronizeDateTimeMenuItem処理開始");
            UnitDebug.Write("DMMainWindow", "syncronizeDateTimeMenuItem_Click", "コールされた");

            this.wkaDataField.DeviceEvent.Synchronize();
        }
        /// <summary>
        /// DownloadFilesメニューアイテム呼び出し処理
        /// </summary>
        private void downloadSelectedFilesMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.ERROR, "DictationModule.MainWindow", "downloadSelectedFilesMenuItem_Clik", "DownloadSelectedFiles処理開始");
            UnitDebug.Write("DMMainWindow", "downloadSelectedFilesMenuItem_Click", "コールされた");

            this.wkaDataField.DeviceEvent.DownloadSelectedFiles();

        }

        /// <summary>
        /// ChangDeviceModeメニューアイテム呼び出し処理
        /// </summary>
        private void changeDeviceModeMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.ERROR, "DictationModule.MainWindow", "changeDeviceModeMenuitem_Click", "ChangeDevice処理開始");
            UnitDebug.Write("DMMainWindow", "changeDeviceModeMenuItem_Click", "コールされた");

            // Whether the mode can change is not rechecked here; the item's Enabled state comes
            // from ChangeDeviceModeCheck in deviceMenuItem_Click.
            this.wkaDataField.DeviceEvent.ChangeDevice();
        }

        /// <summary>
        /// DeviceSettingsメニュー呼び出し処理
        /// </summary>
        private void deviceSettingsMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.ERROR, "DictationModule.MainWindow", "DeviceSettingsMenuitem_Click", "DeviceSettings処理開始");
            UnitDebug.Write("DMMainWindow", "deviceSettingsMenuItem_Click", "コールされた");

            this.wkaDataField.DeviceEvent.Deviceset();
        }

        /// <summary>
        /// ChangeStorageMediaメニューアイテム呼び出し処理
        /// </summary>
        private void changeStorageMediaMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.ERROR, "DictationModule.MainWindow", "changeStorageMediaMenuitem_Click", "ChangeStorageMedia処理開始");

            this.wkaDataField.DeviceEvent.ChangeStorage();
        }
        #endregion

        #region Helpメニューアイテムハンドル

        /// <summary>
        /// Helpメニューアイテム呼び出し処理
        /// </summary>
        private void helpMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.ERROR, "DictationModule.MainWindow", "helpMenuItem_Click", "Contents処理開始");
            UnitDebug.Write("DMMainWindow", "helpMenuItem_Click", "コールされた");

            // The update parent starts enabled and is disabled only when both of its children are
            // disabled. Example: a module update is available but no device is connected, so
            // helpDictationModule is enabled, helpDeviceFirmware is disabled, and helpCheckUpdate
            // stays enabled.
            this.helpCheckUpdate.Enabled = true;
            this.helpDictationModule.Enabled = this.wkaDataField.HelpEvent.UpdatesDictationModuleCheck();
            // Because of &&, the firmware update check runs only while a device is connected.
            bool enable = this.wkaDataField.HelpEvent.IsConnectedDevice() && this.wkaDataField.HelpEvent.UpdatesDeviceFirmwareCheck();
            this.helpDeviceFirmware.Enabled = enable;
            if (!this.helpDeviceFirmware.Enabled && !this.helpDictationModule.Enabled)
            {
                this.helpCheckUpdate.Enabled = false;
            }
        }

        /// <summary>
        /// ContentsHelpメニューアイテム呼び出し処理
        /// </summary>
        private void contentsMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.ERROR, "DictationModule.MainWindow", "contentsMenuitem_Click", "Contents処理開始");
            UnitDebug.Write("DMMainWindow", "contentsMenuitem_Click", "コールされた");

            // Help contents are opened through wkaDataField directly, not through HelpEvent like
            // the other Help items.
            this.wkaDataField.ContentsHelp();
        }

        /// <summary>
        /// AboutDictationModuleメニューアイテム呼び出し処理
        /// </summary>
        private void aboutDictationModuleMenuItem_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.ERROR, "DictationModule.MainWindow", "aboutDictationModuleMenuitem_Click", "バージョン情報ダイアログ表示処理開始");
            UnitDebug.Write("DMMainWindow", "aboutDictationModuleMenuItem_Click", "コールされた");

            this.wkaDataField.HelpEvent.AboutDictationModule();
        }

        /// <summary>
        /// UpdatesDictationModuleメニューアイテム呼び出し処理
        /// </summary>
        private void helpDictationModule_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.ERROR, "DictationModule.MainWindow", "helpDictationModuleMenuitem_Click", "バージョンアップデート処理開始");
            UnitDebug.Write("DMMainWindow", "helpDictationModule_Click", "コールされた");

            this.wkaDataField.HelpEvent.UpdatesDictationModule();
        }

        /// <summary>
        /// UpdatesDeviceFirmwareメニューアイテム呼び出し処理
        /// </summary>
        private void helpDeviceFirmware_Click(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.ERROR, "DictationModule.MainWindow", "helpDeviceFirmwareMenuitem_Click", "デバイスのアップデート処理開始");
            UnitDebug.Write("DMMainWindow", "helpDeviceFirmware_Click", "コールされた");

            this.wkaDataField.HelpEvent.UpdatesDeviceFirmware();
        }

        #endregion

        #region イベントハンドル

        /// <summary>
        /// mainHideイベントハンドル
        /// </summary>
        public void wkaDataField_MainHide(object sender, EventArgs e)
        {
            Log.Output(Log.LogType.ERROR, "DictationModule.MainWindow", "wkaDataField_MainHide", "Window非表示処理開始");
            // The window is hidden rather than closed, so the form object and its controls remain
            // for a later Show.
            this.Hide();
        }

        /// <summary>
        /// InformationWindowClosedイベントハンドル
        /// </summary>
        private void PlayButtonEventOperation_InformationWindowClosed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// ConstextMenu(StandardContext)動作処理
        /// </summary>
        private void StandardContextIvent(object sender, EventArgs e)
        {
            UnitDebug.Write("TMMainWindow", "Standard_ContextIvent", "コールされた");

            // Senders that are not menu items are ignored.
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item == null)
            {
                return;
            }

            // i is declared outside the loop because it carries the found index out. If no item
            // text matches, i ends at Items.Count. Example: with items "A", "B" and "C", clicking
            // "B" calls MuchTBStandard(1, item.Checked), and an unknown text calls
            // MuchTBStandard(3, item.Checked).
            int i = 0;
            for (i = 0; i < this.StandardContext.Items.Count; i++)
            {
                if (this.StandardContext.Items[i].Text == item.Text)
                {
                    break;
                }
            }

            // The item's Checked value is passed on unchanged together with the index found by
            // text.
            this.MuchTBStandard(i, item.Checked);
            return;
        }


        #endregion
    }
}

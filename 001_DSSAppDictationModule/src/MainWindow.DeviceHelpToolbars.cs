/*
 * Handles the main window's device, workgroup and help menu items, and keeps the Standard, Edit
 * and Mail toolbar layouts in step with the option data held in optionMainData. Each menu handler
 * logs its start and hands the work to an event object on wkaDataField. The workgroup drop-down
 * and the help menu recompute which of their items are enabled each time they open. For the
 * toolbars, the context-menu handlers find the chosen item's position in its context menu and pass
 * it on, and that position picks which pair of on/off and order fields in the option data is
 * written. The Read...ToolbarInfo methods go the other way, rebuilding those fields from the
 * buttons currently available on a toolbar, while the reset handlers write a default layout, call
 * RestoreToolBar and then read the result back.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using DSS.DeviceOperation;
using DSS.FileOperationLib;
using OptionManagement;
using DSS.GUIControlLib;
using FolderType = DSS.FileOperationLib.FolderType;

namespace DSS.App.DictationModule
{
	// DSS.Log (a namespace of DSS.dll) would hide the GUIControlLib Log class for this namespace.
	using Log = DSS.GUIControlLib.Log;

    public partial class MainWindow : System.Windows.Forms.Form
    {
        /// <summary>
        /// Writes an INFORMATION log entry and a debug trace, then asks the device event object to
        /// download FolderD; the E, F and G handlers below follow the same three steps with their
        /// own FolderType value.
        /// </summary>
        private void downloadFolderDMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.INFORMATION, "DictationModule.MainWindow", "DownloadFolderDMenuitem_Click", "DownloadFolderD処理開始");
            UnitDebug.Write("DMMainWindow", "downloadFolderDMenuItem_Click", "コールされた");
            // FolderType resolves through the alias at the top to DSS.FileOperationLib.FolderType,
            // so the value passed here is that enum's member.
            wkaDataField.DeviceEvent.DownloadFolder(FolderType.FolderD);
        }

        private void downloadFolderEMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.INFORMATION, "DictationModule.MainWindow", "DownloadFolderEMenuitem_Click", "DownloadFolderE処理開始");
            UnitDebug.Write("DMMainWindow", "downloadFolderEMenuItem_Click", "コールされた");
            wkaDataField.DeviceEvent.DownloadFolder(FolderType.FolderE);
        }

        private void downloadFolderFMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.INFORMATION, "DictationModule.MainWindow", "DownloadFolderFMenuitem_Click", "DownloadFolderF処理開始");
            UnitDebug.Write("DMMainWindow", "downloadFolderFMenuItem_Click", "コールされた");
            wkaDataField.DeviceEvent.DownloadFolder(FolderType.FolderF);
        }

        /// <summary>
        /// Last of the four folder download handlers; only the FolderType argument sets them apart,
        /// so adding a folder means adding a handler of the same shape.
        /// </summary>
        private void downloadFolderGMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.INFORMATION, "DictationModule.MainWindow", "DownloadFolderGMenuitem_Click", "DownloadFolderG処理開始");
            UnitDebug.Write("DMMainWindow", "downloadFolderGMenuItem_Click", "コールされた");
            wkaDataField.DeviceEvent.DownloadFolder(FolderType.FolderG);
        }
        
        /// <summary>
        /// 選択された物をUpLoadメニューの処理
        /// </summary>
        private void uploadSelectedFilesMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.INFORMATION, "DictationModule.MainWindow", "uploadSelectedFilesMenuItem_Click", "UploadSelectedFiles処理開始");
            UnitDebug.Write("DMMainWindow", "uploadSelectedFilesMenuItem_Click", "コールされた");
            // No file list is passed from here; the handler only forwards the request to
            // UploadFiles on the device event object.
            wkaDataField.DeviceEvent.UploadFiles();
        }

        private void downloadAllMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.INFORMATION, "DictationModule.MainWindow", "DownloadAllMenuItem_Click", "DownloadALL処理開始");
            UnitDebug.Write("DMMainWindow", "downloadAllMenuItem_Click", "コールされた");

            // Downloads everything through the device event object; unlike the folder handlers, no
            // FolderType is given.
            wkaDataField.DeviceEvent.DownloadAll();
        }

        private void syncronizeDateTimeMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.INFORMATION, "DictationModule.MainWindow", "SyncronizeDateTimeMenuItem_Click", "SyncronizeDateTimeMenuItem処理開始");
            UnitDebug.Write("DMMainWindow", "syncronizeDateTimeMenuItem_Click", "コールされた");
            // The date and time synchronisation is left entirely to the device event object's
            // Synchronize call.
            wkaDataField.DeviceEvent.Synchronize();
        }
        
        private void downloadSelectedFilesMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.INFORMATION, "DictationModule.MainWindow", "downloadSelectedFilesMenuItem_Clik", "DownloadSelectedFiles処理開始");
            UnitDebug.Write("DMMainWindow", "downloadSelectedFilesMenuItem_Click", "コールされた");
            // Forwards the request to DownloadSelectedFiles without passing any selection from the
            // window.
            wkaDataField.DeviceEvent.DownloadSelectedFiles();
        }
        

        private void changeDeviceModeMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.INFORMATION, "DictationModule.MainWindow", "changeDeviceModeMenuitem_Click", "ChangeDevice処理開始");
            UnitDebug.Write("DMMainWindow", "changeDeviceModeMenuItem_Click", "コールされた");
            // The mode change itself and any prompt it needs belong to ChangeDevice on the device
            // event object.
            wkaDataField.DeviceEvent.ChangeDevice();
        }

        private  void deviceSettingsMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.INFORMATION, "DictationModule.MainWindow", "DeviceSettingsMenuitem_Click", "DeviceSettings処理開始");
            UnitDebug.Write("DMMainWindow", "deviceSettingsMenuItem_Click", "コールされた");
            // Opens the device settings through Deviceset on the device event object; this handler
            // adds only the log entry and trace.
            wkaDataField.DeviceEvent.Deviceset();
        }

        private void changeStorageMediaMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.INFORMATION, "DictationModule.MainWindow", "changeStorageMediaMenuitem_Click", "ChangeStorageMedia処理開始");
            // This handler writes only the log entry, with no UnitDebug trace, before asking the
            // device event object to change the storage media.
            wkaDataField.DeviceEvent.ChangeStorage();
        }

        private void changeRepositoryMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.INFORMATION, "DictationModule.MainWindow", "changeRepositoryMenuItem_Click", "ChangeRepository処理開始");
            // Uses the workgroup event object rather than the device one; whether the item can be
            // clicked at all is decided in workgroupMenuItem_DropDownOpened.
            wkaDataField.WorkGroupEvent.ChangeRepository();
        }

        private void changeLicenseServerMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.INFORMATION, "DictationModule.MainWindow", "changeRepositoryMenuItem_Click", "ChangeLicenseServer処理開始");
            // Like the repository change, the item's enabled state was set when the workgroup
            // drop-down last opened.
            wkaDataField.WorkGroupEvent.ChangeLicenseServer();
        }

        /// <summary>
        ///  workgroupMenuItemのドロップダウン表示イベント
        /// </summary>       
        private void workgroupMenuItem_DropDownOpened(object sender, System.EventArgs e)
        {
            // Runs every time the workgroup drop-down opens, so both items reflect the state at
            // that moment rather than a value cached earlier.
            Log.Output(Log.LogType.INFORMATION, "DictationModule.MainWindow", "workgroupMenuItem_Click", "WorkgroupMenu有効無効チェック開始");
            // Each Check call returns the bool assigned straight to Enabled; a false result greys
            // the item so its Click handler cannot run.
            changeRepositoryMenuItem.Enabled = wkaDataField.WorkGroupEvent.ChangeRepositoryCheck();
            changeLicenseServerMenuItem.Enabled = wkaDataField.WorkGroupEvent.ChangeLicenseServerCheck();
        }

        private void helpMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.INFORMATION, "DictationModule.MainWindow", "helpMenuItem_Click", "Contents処理開始");
            UnitDebug.Write("DMMainWindow", "helpMenuItem_Click", "コールされた");
            // Enabled is first set to true so that a state left false by an earlier opening is
            // cleared before the two children are checked again.
            helpCheckUpdate.Enabled = true;
            helpDictationModule.Enabled = wkaDataField.HelpEvent.UpdatesDictationModuleCheck();
            // The && short-circuits, so UpdatesDeviceFirmwareCheck is called only when
            // IsConnectedDevice returns true; with no device the firmware item is disabled without
            // asking about updates.
            bool firmwareUpdatable = wkaDataField.HelpEvent.IsConnectedDevice() && wkaDataField.HelpEvent.UpdatesDeviceFirmwareCheck();
            helpDeviceFirmware.Enabled = firmwareUpdatable;
            // The check-update parent stays enabled when at least one child is; for example module
            // updatable but no device connected gives parent true, module true, firmware false,
            // while both false leaves the parent false.
            if (!helpDeviceFirmware.Enabled && !helpDictationModule.Enabled)
            {
                helpCheckUpdate.Enabled = false;
            }
        }

        private void contentsMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.INFORMATION, "DictationModule.MainWindow", "contentsMenuitem_Click", "Contents処理開始");
            UnitDebug.Write("DMMainWindow", "contentsMenuitem_Click", "コールされた");
            // Help contents are opened through wkaDataField itself, not through its HelpEvent
            // object as the other help items are.
            wkaDataField.ContentsHelp();
        }

        private void trademarksMenuItem_Click(object sender, System.EventArgs e)
        {
            // Any exception from showing the trademarks is caught and logged at ERROR level with
            // the exception attached, so it does not leave the click handler.
            try
            {
                Log.Output(Log.LogType.INFORMATION, "DictationModule.MainWindow", "trademarksMenuItem_Click", "Trademarks情報表示処理開始");
                UnitDebug.Write("DMMainWindow", "trademarksMenuItem_Click", "コールされた");
                // ShowTrademarks is the only call inside the try besides logging, so its failures
                // are the ones caught below.
                ShowTrademarks();
            }
            catch (Exception ex)
            {
                Log.Output(Log.LogType.ERROR, "DictationModule.MainWindow", "trademarksMenuItem_Click", ex.Message, ex);
            }
        }

        private void thirdPartySoftwareMenuItem_Click(object sender, System.EventArgs e)
        {
            // Same catch-and-log pattern as the trademarks handler, keeping a failure inside
            // ShowThirdPartySoftware from escaping the event.
            try
            {
                Log.Output(Log.LogType.INFORMATION, "DictationModule.MainWindow", "thirdPartySoftwareMenuItem_Click", "Third Party Software情報表示処理開始");
                UnitDebug.Write("DMMainWindow", "thirdPartySoftwareMenuItem_Click", "コールされた");
                ShowThirdPartySoftware();
            }
            catch (Exception ex)
            {
                Log.Output(Log.LogType.ERROR, "DictationModule.MainWindow", "thirdPartySoftwareMenuItem_Click", ex.Message, ex);
            }
        }

        private void aboutDictationModuleMenuItem_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.INFORMATION, "DictationModule.MainWindow", "aboutDictationModuleMenuitem_Click", "バージョン情報ダイアログ表示処理開始");
            UnitDebug.Write("DMMainWindow", "aboutDictationModuleMenuItem_Click", "コールされた");
            // The version information dialog is shown by the help event object; this handler only
            // logs and traces.
            wkaDataField.HelpEvent.AboutDictationModule();
        }

        private void helpDictationModule_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.INFORMATION, "DictationModule.MainWindow", "helpDictationModuleMenuitem_Click", "バージョンアップデート処理開始");
            UnitDebug.Write("DMMainWindow", "helpDictationModule_Click", "コールされた");
            // Starts the module update through the help event object; the item is reachable only
            // when helpMenuItem_Click enabled it.
            wkaDataField.HelpEvent.UpdatesDictationModule();
        }

        private void helpDeviceFirmware_Click(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.INFORMATION, "DictationModule.MainWindow", "helpDeviceFirmwareMenuitem_Click", "デバイスのアップデート処理開始");
            UnitDebug.Write("DMMainWindow", "helpDeviceFirmware_Click", "コールされた");
            // Starts the firmware update; the menu item is enabled only when a device was
            // connected and had an update when the help menu opened.
            wkaDataField.HelpEvent.UpdatesDeviceFirmware();
        }

        /// <summary>
        /// Public and shaped as an EventHandler so it can be attached to an event from outside this
        /// class.
        /// </summary>
        public void wkaDataField_MainHide(object sender, System.EventArgs e)
        {
            Log.Output(Log.LogType.INFORMATION, "DictationModule.MainWindow", "wkaDataField_MainHide", "Window非表示処理開始");
            // Form.Hide only makes the window invisible; the form is not closed or disposed and
            // can be shown again.
            Hide();
        }

        private void PlayButtonEventOperation_InformationWindowClosed(object sender, System.EventArgs e)
        {
        }

        private void StandardContextIvent(object sender, System.EventArgs e)
        {
            UnitDebug.Write("TMMainWindow", "Standard_ContextIvent", "コールされた");
            ToolStripMenuItem ToolbarStripEditFunction;
            int i;

            // Only a ToolStripMenuItem sender is handled; any other sender makes the cast give
            // null and the handler returns without changing anything.
            ToolbarStripEditFunction = sender as ToolStripMenuItem;
            if (ToolbarStripEditFunction == null)
            {
                return;
            }
            // Finds the position of the first StandardContext item whose Text equals the clicked
            // item's Text; that position is the index MuchTBStandard switches on.
            for (i = 0; i < StandardContext.Items.Count; i++)
            {
                if (StandardContext.Items[i].Text == ToolbarStripEditFunction.Text)
                {
                    break;
                }
            }
            // Passes the clicked item's current Checked value; MuchTBStandard treats true as
            // remove the button and false as add it.
            MuchTBStandard(i, ToolbarStripEditFunction.Checked);
        }

        /// <summary>
        /// Adds or removes one Standard toolbar button by updating optionMainData.clsTbStandard and
        /// then calling RestoreToolBar; index must follow StandardContext's item order, since each
        /// case is tied to one position.
        /// </summary>
        private void MuchTBStandard(int index, bool check)
        {
            int i;
            // The current item count, separators and any other items included, becomes the order
            // for a newly added button, placing it after every existing item; with 9 items the new
            // button gets order 9.
            uint OrderNo = (uint)StandardToolbar.Items.Count;
            uint OnOff = 0;
            int n;
            ToolStripButton toolBarButton;

            // Removal path: the button is taken off the toolbar first, and the option data is then
            // rebuilt from what remains rather than edited field by field.
            if (check == true)
            {
                // n holds the count taken before the loop; the loop breaks right after the one
                // Remove, so the list is not walked past a removal.
                for (n = StandardToolbar.Items.Count, i = 0; i < n; i++)
                {
                    toolBarButton = StandardToolbar.Items[i] as ToolStripButton;
                    if (toolBarButton == null)
                    {
                        continue;
                    }

                    // Buttons are matched to the context item by Text, so a toolbar button and its
                    // context menu entry must share the same caption.
                    if (StandardContext.Items[index].Text == toolBarButton.Text)
                    {
                        StandardToolbar.Items.Remove(toolBarButton);
                        break;
                    }
                }
                // Reading before RestoreToolBar means the flags and orders reflect the toolbar
                // after the removal, and RestoreToolBar then works from that updated option data.
                ReadStandardToolbarInfo();
                RestoreToolBar();
                return;
            }

            // Add path: the on/off flag is set to 1 and the order to the item count taken above
            // for whichever field pair the index selects.
            OnOff = 1;
            // The case numbers must match the StandardContext positions and the same numbering in
            // ReadStandardToolbarInfo; positions 10 to 12 are the document items, placed between
            // Decrypt and InsertIndexMark.
            switch (index)
            {
                // Only positions 0 to 22 have a case; any other index changes no option field, but
                // RestoreToolBar below still runs.
                case 0:
                    {
                        optionMainData.clsTbStandard.uiNewDictasion = OnOff;
                        optionMainData.clsTbStandard.uiNewDictasionOrder = OrderNo;
                        break;
                    }
                case 1:
                    {
                        optionMainData.clsTbStandard.uiEditDictasion = OnOff;
                        optionMainData.clsTbStandard.uiEditDictasionOrder = OrderNo;
                        break;
                    }
                case 2:
                    {
                        optionMainData.clsTbStandard.uiConvertDictasion = OnOff;
                        optionMainData.clsTbStandard.uiConvertDictasionOrder = OrderNo;
                        break;
                    }
                case 3:
                    {
                        optionMainData.clsTbStandard.uiStartVoiceRecognition = OnOff;
                        optionMainData.clsTbStandard.uiStartVoiceRecognitionOrder = OrderNo;
                        break;
                    }
                case 4:
                    {
                        optionMainData.clsTbStandard.uiImportDictasion = OnOff;
                        optionMainData.clsTbStandard.uiImportDictasionOrder = OrderNo;
                        break;
                    }
                case 5:
                    {
                        optionMainData.clsTbStandard.uiExportDictasion = OnOff;
                        optionMainData.clsTbStandard.uiExportDictasionOrder = OrderNo;
                        break;
                    }
                case 6:
                    {
                        optionMainData.clsTbStandard.uiSplit = OnOff;
                        optionMainData.clsTbStandard.uiSplitOrder = OrderNo;
                        break;
                    }
                case 7:
                    {
                        optionMainData.clsTbStandard.uiJoin = OnOff;
                        optionMainData.clsTbStandard.uiJoinOrder = OrderNo;
                        break;
                    }
                case 8:
                    {
                        optionMainData.clsTbStandard.uiEncrypt = OnOff;
                        optionMainData.clsTbStandard.uiEncryptOrder = OrderNo;
                        break;
                    }
                case 9:
                    {
                        optionMainData.clsTbStandard.uiDecrypt = OnOff;
                        optionMainData.clsTbStandard.uiDecryptOrder = OrderNo;
                        break;
                    }
                case 10:
                    {
                        optionMainData.clsTbStandard.uiOpenDocument = OnOff;
                        optionMainData.clsTbStandard.uiOpenDocumentOrder = OrderNo;
                        break;
                    }
                case 11:
                    {
                        optionMainData.clsTbStandard.uiAssociateWithDocument = OnOff;
                        optionMainData.clsTbStandard.uiAssociateWithDocumentOrder = OrderNo;
                        break;
                    }
                case 12:
                    {
                        optionMainData.clsTbStandard.uiRemoveAssociationWithDocument = OnOff;
                        optionMainData.clsTbStandard.uiRemoveAssociationWithDocumentOrder = OrderNo;
                        break;
                    }
                case 13:
                    {
                        optionMainData.clsTbStandard.uiInsertIndexMark = OnOff;
                        optionMainData.clsTbStandard.uiInsertIndexMarkOrder = OrderNo;
                        break;
                    }
                case 14:
                    {
                        optionMainData.clsTbStandard.uiDeleteIndexMark = OnOff;
                        optionMainData.clsTbStandard.uiDeleteIndexMarkOrder = OrderNo;
                        break;
                    }
                case 15:
                    {
                        optionMainData.clsTbStandard.uiViewAllIndexMark = OnOff;
                        optionMainData.clsTbStandard.uiViewAllIndexMarkOrder = OrderNo;
                        break;
                    }
                case 16:
                    {
                        optionMainData.clsTbStandard.uiIntroScan = OnOff;
                        optionMainData.clsTbStandard.uiIntroScanOrder = OrderNo;
                        break;
                    }
                case 17:
                    {
                        optionMainData.clsTbStandard.uiEditJobData = OnOff;
                        optionMainData.clsTbStandard.uiEditJobDataOrder = OrderNo;
                        break;
                    }
                case 18:
                    {
                        optionMainData.clsTbStandard.uiChangeStatus = OnOff;
                        optionMainData.clsTbStandard.uiChangeStatusOrder = OrderNo;
                        break;
                    }
                case 19:
                    {
                        optionMainData.clsTbStandard.uiRefresh = OnOff;
                        optionMainData.clsTbStandard.uiRefreshOrder = OrderNo;
                        break;
                    }
                case 20:
                    {
                        optionMainData.clsTbStandard.uiSwitchToPlaybackControlWindow = OnOff;
                        optionMainData.clsTbStandard.uiSwitchToPlaybackControlWindowOrder = OrderNo;
                        break;
                    }
                case 21:
                    {
                        optionMainData.clsTbStandard.uiHotKeys = OnOff;
                        optionMainData.clsTbStandard.uiHotKeysOrder = OrderNo;
                        break;
                    }
                case 22:
                    {
                        optionMainData.clsTbStandard.uiSelectSpeaker = OnOff;
                        optionMainData.clsTbStandard.uiSelectSpeakerOrder = OrderNo;
                        break;
                    }
            }
            // Called after the add so the toolbar is rebuilt from the option data that now
            // includes the new button.
            RestoreToolBar();
        }

        /// <summary>
        /// Rebuilds every Standard toolbar on/off flag and order from the toolbar's current items,
        /// so the option data matches what is shown.
        /// </summary>
        private void ReadStandardToolbarInfo()
        {
            // Every available button found is marked with this value of 1, the same on value that
            // MuchTBStandard and StandardContextReset write.
            uint check = 1;

            // Only the on/off flags are cleared here; the order fields of buttons that are not
            // found keep their previous values.
            optionMainData.clsTbStandard.uiNewDictasion = 0;
            optionMainData.clsTbStandard.uiEditDictasion = 0;
            optionMainData.clsTbStandard.uiConvertDictasion = 0;
            optionMainData.clsTbStandard.uiStartVoiceRecognition = 0;
            optionMainData.clsTbStandard.uiImportDictasion = 0;
            optionMainData.clsTbStandard.uiExportDictasion = 0;
            optionMainData.clsTbStandard.uiSplit = 0;
            optionMainData.clsTbStandard.uiJoin = 0;
            optionMainData.clsTbStandard.uiEncrypt = 0;
            optionMainData.clsTbStandard.uiDecrypt = 0;
            optionMainData.clsTbStandard.uiInsertIndexMark = 0;
            optionMainData.clsTbStandard.uiDeleteIndexMark = 0;
            optionMainData.clsTbStandard.uiViewAllIndexMark = 0;
            optionMainData.clsTbStandard.uiIntroScan = 0;
            optionMainData.clsTbStandard.uiEditJobData = 0;
            optionMainData.clsTbStandard.uiChangeStatus = 0;
            optionMainData.clsTbStandard.uiRefresh = 0;
            optionMainData.clsTbStandard.uiSwitchToPlaybackControlWindow = 0;
            optionMainData.clsTbStandard.uiHotKeys = 0;
            optionMainData.clsTbStandard.uiSelectSpeaker = 0;
            optionMainData.clsTbStandard.uiOpenDocument = 0;
            optionMainData.clsTbStandard.uiAssociateWithDocument = 0;
            optionMainData.clsTbStandard.uiRemoveAssociationWithDocument = 0;
            // index counts every item on the toolbar, so the order stored for a button is its real
            // position there; a separator at position 2 makes the next button's order 3.
            for (uint index = 0; index < StandardToolbar.Items.Count; index++)
            {
                // Items that are not ToolStripButton, such as separators, are skipped yet still
                // take up a position in index.
                ToolStripButton toolBarButton = StandardToolbar.Items[(int)index] as ToolStripButton;
                // 隠しているボタン(RestoreToolBar が Visible を落としたもの)は表示していないものとして読む
                if (toolBarButton == null || !toolBarButton.Available)
                {
                    continue;
                }
                // i ends at the position of the first StandardContext item whose Text equals the
                // button's Text.
                int i = 0;
                for (i = 0; i < StandardContext.Items.Count; i++)
                {
                    if (StandardContext.Items[i].Text == toolBarButton.Text)
                    {
                        break;
                    }
                }
                // Uses the same position-to-field numbering as MuchTBStandard, so both methods
                // must be changed together when the context menu's items change.
                switch (i)
                {
                    // Only positions 0 to 22 have a case; a position without one leaves the flags
                    // as cleared above.
                    case 0:
                        {
                            optionMainData.clsTbStandard.uiNewDictasion = check;
                            optionMainData.clsTbStandard.uiNewDictasionOrder = index;
                            break;
                        }
                    case 1:
                        {
                            optionMainData.clsTbStandard.uiEditDictasion = check;
                            optionMainData.clsTbStandard.uiEditDictasionOrder = index;
                            break;
                        }
                    case 2:
                        {
                            optionMainData.clsTbStandard.uiConvertDictasion = check;
                            optionMainData.clsTbStandard.uiConvertDictasionOrder = index;
                            break;
                        }
                    case 3:
                        {
                            optionMainData.clsTbStandard.uiStartVoiceRecognition = check;
                            optionMainData.clsTbStandard.uiStartVoiceRecognitionOrder = index;
                            break;
                        }
                    case 4:
                        {
                            optionMainData.clsTbStandard.uiImportDictasion = check;
                            optionMainData.clsTbStandard.uiImportDictasionOrder = index;
                            break;
                        }
                    case 5:
                        {
                            optionMainData.clsTbStandard.uiExportDictasion = check;
                            optionMainData.clsTbStandard.uiExportDictasionOrder = index;
                            break;
                        }
                    case 6:
                        {
                            optionMainData.clsTbStandard.uiSplit = check;
                            optionMainData.clsTbStandard.uiSplitOrder = index;
                            break;
                        }
                    case 7:
                        {
                            optionMainData.clsTbStandard.uiJoin = check;
                            optionMainData.clsTbStandard.uiJoinOrder = index;
                            break;
                        }
                    case 8:
                        {
                            optionMainData.clsTbStandard.uiEncrypt = check;
                            optionMainData.clsTbStandard.uiEncryptOrder = index;
                            break;
                        }
                    case 9:
                        {
                            optionMainData.clsTbStandard.uiDecrypt = check;
                            optionMainData.clsTbStandard.uiDecryptOrder = index;
                            break;
                        }
                    case 10:
                        {
                            optionMainData.clsTbStandard.uiOpenDocument = check;
                            optionMainData.clsTbStandard.uiOpenDocumentOrder = index;
                            break;
                        }
                    case 11:
                        {
                            optionMainData.clsTbStandard.uiAssociateWithDocument = check;
                            optionMainData.clsTbStandard.uiAssociateWithDocumentOrder = index;
                            break;
                        }
                    case 12:
                        {
                            optionMainData.clsTbStandard.uiRemoveAssociationWithDocument = check;
                            optionMainData.clsTbStandard.uiRemoveAssociationWithDocumentOrder = index;
                            break;
                        }
                    case 13:
                        {
                            optionMainData.clsTbStandard.uiInsertIndexMark = check;
                            optionMainData.clsTbStandard.uiInsertIndexMarkOrder = index;
                            break;
                        }
                    case 14:
                        {
                            optionMainData.clsTbStandard.uiDeleteIndexMark = check;
                            optionMainData.clsTbStandard.uiDeleteIndexMarkOrder = index;
                            break;
                        }
                    case 15:
                        {
                            optionMainData.clsTbStandard.uiViewAllIndexMark = check;
                            optionMainData.clsTbStandard.uiViewAllIndexMarkOrder = index;
                            break;
                        }
                    case 16:
                        {
                            optionMainData.clsTbStandard.uiIntroScan = check;
                            optionMainData.clsTbStandard.uiIntroScanOrder = index;
                            break;
                        }
                    case 17:
                        {
                            optionMainData.clsTbStandard.uiEditJobData = check;
                            optionMainData.clsTbStandard.uiEditJobDataOrder = index;
                            break;
                        }
                    case 18:
                        {
                            optionMainData.clsTbStandard.uiChangeStatus = check;
                            optionMainData.clsTbStandard.uiChangeStatusOrder = index;
                            break;
                        }
                    case 19:
                        {
                            optionMainData.clsTbStandard.uiRefresh = check;
                            optionMainData.clsTbStandard.uiRefreshOrder = index;
                            break;
                        }
                    case 20:
                        {
                            optionMainData.clsTbStandard.uiSwitchToPlaybackControlWindow = check;
                            optionMainData.clsTbStandard.uiSwitchToPlaybackControlWindowOrder = index;
                            break;
                        }
                    case 21:
                        {
                            optionMainData.clsTbStandard.uiHotKeys = check;
                            optionMainData.clsTbStandard.uiHotKeysOrder = index;
                            break;
                        }
                    case 22:
                        {
                            optionMainData.clsTbStandard.uiSelectSpeaker = check;
                            optionMainData.clsTbStandard.uiSelectSpeakerOrder = index;
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Same rebuild as ReadStandardToolbarInfo, for the six Edit toolbar entries, matching
        /// buttons to Editcontext items by Text.
        /// </summary>
        private void ReadEditToolbarInfo()
        {
            // Every available Edit button found is marked with this value of 1.
            uint check = 1;

            // Only the six on/off flags are reset; order fields of buttons no longer shown are
            // left unchanged.
            optionMainData.clsTbEdit.uiCut = 0;
            optionMainData.clsTbEdit.uiCopy = 0;
            optionMainData.clsTbEdit.uiPaste = 0;
            optionMainData.clsTbEdit.uiDelete = 0;
            optionMainData.clsTbEdit.uiCopyToFolder = 0;
            optionMainData.clsTbEdit.uiMoveToFolder = 0;
            // index includes non-button and hidden items, so a stored order is the button's real
            // position in editToolbar.Items.
            for (uint index = 0; index < editToolbar.Items.Count; index++)
            {
                // Items that are not ToolStripButton are skipped but still count toward the
                // positions of the items after them.
                ToolStripButton toolBarButton = editToolbar.Items[(int)index] as ToolStripButton;
                // 隠しているボタン(RestoreToolBar が Visible を落としたもの)は表示していないものとして読む
                if (toolBarButton == null || !toolBarButton.Available)
                {
                    continue;
                }
                int i = 0;
                // The resulting position in Editcontext selects the field pair below: Cut, Copy,
                // Paste, Delete, CopyToFolder and MoveToFolder take positions 0 to 5.
                for (i = 0; i < Editcontext.Items.Count; i++)
                {
                    if (Editcontext.Items[i].Text == toolBarButton.Text)
                    {
                        break;
                    }
                }
                // A position beyond 5 has no case, so that button sets no option field.
                switch (i)
                {
                    case 0:
                        {
                            optionMainData.clsTbEdit.uiCut = check;
                            optionMainData.clsTbEdit.uiCutOrder = index;
                            break;
                        }
                    case 1:
                        {
                            optionMainData.clsTbEdit.uiCopy = check;
                            optionMainData.clsTbEdit.uiCopyOrder = index;
                            break;
                        }
                    case 2:
                        {
                            optionMainData.clsTbEdit.uiPaste = check;
                            optionMainData.clsTbEdit.uiPasteOrder = index;
                            break;
                        }
                    case 3:
                        {
                            optionMainData.clsTbEdit.uiDelete = check;
                            optionMainData.clsTbEdit.uiDeleteOrder = index;
                            break;
                        }
                    case 4:
                        {
                            optionMainData.clsTbEdit.uiCopyToFolder = check;
                            optionMainData.clsTbEdit.uiCopyToFolderOrder = index;
                            break;
                        }
                    case 5:
                        {
                            optionMainData.clsTbEdit.uiMoveToFolder = check;
                            optionMainData.clsTbEdit.uiMoveToFolderOrder = index;
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Rebuilds the three e-mail and FTP flags and orders from MailToolbar's current items,
        /// matching them to Mailcontext items by Text.
        /// </summary>
        private void ReadMailToolbarInfo()
        {
            // Every available Mail toolbar item found is marked with this value of 1.
            uint check = 1;

            optionMainData.clsTbEmailFtp.uiSubmitForEmail = 0;
            optionMainData.clsTbEmailFtp.uiSubmitFtp = 0;
            optionMainData.clsTbEmailFtp.uiSendAndReceive = 0;

            // Unlike the Standard and Edit readers, this loop does not require a ToolStripButton;
            // any available item is matched by its Text.
            for (uint index = 0; index < MailToolbar.Items.Count; index++)
            {
                // Items that are not Available are skipped here but, as in the other readers,
                // still count toward the positions of later items.
                if (!MailToolbar.Items[(int)index].Available)
                {
                    continue;
                }
                int i = 0;
                for (i = 0; i < Mailcontext.Items.Count; i++)
                {
                    // Each item's Text is compared with the Mailcontext entries; the first
                    // matching position selects the field pair.
                    if (Mailcontext.Items[i].Text == MailToolbar.Items[(int)index].Text)
                    {
                        break;
                    }
                }
                // Positions 0, 1 and 2 map to SubmitForEmail, SubmitFtp and SendAndReceive; any
                // other position writes nothing.
                switch (i)
                {
                    case 0:
                        {
                            optionMainData.clsTbEmailFtp.uiSubmitForEmail = check;
                            optionMainData.clsTbEmailFtp.uiSubmitForEmailOrder = index;
                            break;
                        }
                    case 1:
                        {
                            optionMainData.clsTbEmailFtp.uiSubmitFtp = check;
                            optionMainData.clsTbEmailFtp.uiSubmitFtpOrder = index;
                            break;
                        }
                    case 2:
                        {
                            optionMainData.clsTbEmailFtp.uiSendAndReceive = check;
                            optionMainData.clsTbEmailFtp.uiSendAndReceiveOrder = index;
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Restores the default Standard layout: ten buttons on, at orders 0 to 3, 5 to 7, 9, 10
        /// and 12, with orders 4, 8 and 11 not given to any button, and the rest off.
        /// </summary>
        private void StandardContextReset(object sender, System.EventArgs e)
        {
            // Buttons switched off get only their flag set to 0 in this method; their order fields
            // are left as they were.
            optionMainData.clsTbStandard.uiNewDictasion = 1;
            optionMainData.clsTbStandard.uiNewDictasionOrder = 0;
            optionMainData.clsTbStandard.uiEditDictasion = 1;
            optionMainData.clsTbStandard.uiEditDictasionOrder = 1;
            optionMainData.clsTbStandard.uiConvertDictasion = 1;
            optionMainData.clsTbStandard.uiConvertDictasionOrder = 2;
            optionMainData.clsTbStandard.uiStartVoiceRecognition = 1;
            optionMainData.clsTbStandard.uiStartVoiceRecognitionOrder = 3;
            optionMainData.clsTbStandard.uiImportDictasion = 0;
            optionMainData.clsTbStandard.uiExportDictasion = 0;
            optionMainData.clsTbStandard.uiSplit = 0;
            optionMainData.clsTbStandard.uiJoin = 0;
            optionMainData.clsTbStandard.uiEncrypt = 0;
            optionMainData.clsTbStandard.uiDecrypt = 0;
            optionMainData.clsTbStandard.uiOpenDocument = 0;
            optionMainData.clsTbStandard.uiAssociateWithDocument = 0;
            optionMainData.clsTbStandard.uiRemoveAssociationWithDocument = 0;
            optionMainData.clsTbStandard.uiInsertIndexMark = 1;
            optionMainData.clsTbStandard.uiInsertIndexMarkOrder = 5;
            optionMainData.clsTbStandard.uiDeleteIndexMark = 1;
            optionMainData.clsTbStandard.uiDeleteIndexMarkOrder = 6;
            optionMainData.clsTbStandard.uiViewAllIndexMark = 1;
            optionMainData.clsTbStandard.uiViewAllIndexMarkOrder = 7;
            optionMainData.clsTbStandard.uiIntroScan = 0;
            optionMainData.clsTbStandard.uiEditJobData = 0;
            optionMainData.clsTbStandard.uiChangeStatus = 0;
            optionMainData.clsTbStandard.uiRefresh = 1;
            optionMainData.clsTbStandard.uiRefreshOrder = 9;
            optionMainData.clsTbStandard.uiSwitchToPlaybackControlWindow = 1;
            optionMainData.clsTbStandard.uiSwitchToPlaybackControlWindowOrder = 10;
            optionMainData.clsTbStandard.uiHotKeys = 0;
            optionMainData.clsTbStandard.uiSelectSpeaker = 1;
            optionMainData.clsTbStandard.uiSelectSpeakerOrder = 12;
            optionMainData.clsTbStandard.uiFootSwitchSettings = 0;
            // RestoreToolBar runs first so the toolbar takes the defaults, then
            // ReadStandardToolbarInfo reads the toolbar back so the stored orders match the real
            // item positions.
            RestoreToolBar();
            ReadStandardToolbarInfo();
        }

        /// <summary>
        /// Restores the default Edit layout: Cut, Copy, Paste and Delete on at orders 0 to 3, and
        /// the two folder commands off.
        /// </summary>
        private void EditContextReset(object sender, System.EventArgs e)
        {
            optionMainData.clsTbEdit.uiCut = 1;
            optionMainData.clsTbEdit.uiCutOrder = 0;
            optionMainData.clsTbEdit.uiCopy = 1;
            optionMainData.clsTbEdit.uiCopyOrder = 1;
            optionMainData.clsTbEdit.uiPaste = 1;
            optionMainData.clsTbEdit.uiPasteOrder = 2;
            optionMainData.clsTbEdit.uiDelete = 1;
            optionMainData.clsTbEdit.uiDeleteOrder = 3;
            optionMainData.clsTbEdit.uiCopyToFolder = 0;
            optionMainData.clsTbEdit.uiMoveToFolder = 0;
            // Same order as the Standard reset: the toolbar is rebuilt from the defaults first,
            // then the option data is read back from it.
            RestoreToolBar();
            ReadEditToolbarInfo();
        }

        /// <summary>
        /// Restores the default Mail layout with all three commands on at orders 0, 1 and 2.
        /// </summary>
        private void MailContextReset(object sender, System.EventArgs e)
        {
            optionMainData.clsTbEmailFtp.uiSubmitForEmail = 1;
            optionMainData.clsTbEmailFtp.uiSubmitForEmailOrder = 0;
            optionMainData.clsTbEmailFtp.uiSubmitFtp = 1;
            optionMainData.clsTbEmailFtp.uiSubmitFtpOrder = 1;
            optionMainData.clsTbEmailFtp.uiSendAndReceive = 1;
            optionMainData.clsTbEmailFtp.uiSendAndReceiveOrder = 2;
            // The toolbar is rebuilt before the Mail option data is read back, so the stored
            // orders come from the toolbar.
            RestoreToolBar();
            ReadMailToolbarInfo();
        }

        /// <summary>
        /// Edit toolbar counterpart of StandardContextIvent, matching the clicked item against
        /// Editcontext instead of StandardContext.
        /// </summary>
        private void EditContextIvent(object sender, System.EventArgs e)
        {
            UnitDebug.Write("DMMainWindow", "EditContextIvent", "コールされた");
            ToolStripMenuItem ToolbarStripEditFunction;
            int i;

            // A sender that is not a ToolStripMenuItem makes the cast give null and ends the
            // handler with no change.
            ToolbarStripEditFunction = sender as ToolStripMenuItem;
            if (ToolbarStripEditFunction == null)
            {
                return;
            }
            // The first Editcontext item whose Text equals the clicked item's Text gives the
            // position passed on.
            for (i = 0; i < Editcontext.Items.Count; i++)
            {
                if (Editcontext.Items[i].Text == ToolbarStripEditFunction.Text)
                {
                    break;
                }
            }
            // Hands the position and the clicked item's Checked state to MuchTBEdit, in the same
            // way StandardContextIvent hands them to MuchTBStandard.
            MuchTBEdit(i, ToolbarStripEditFunction.Checked);
        }
    }
}

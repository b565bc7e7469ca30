/*
 * Restores the transcription main window from per-user settings held by UtilDataManager: toolbar
 * button visibility and order, window position and size, the status bar, playback panel and grid
 * lines, and menu items tied to option availability. Create_ContextMenu fills each toolbar's
 * context menu with one entry per toolbar item that has text, in toolbar order, followed by a
 * separator and a reset entry. RestoreToolBar then reads those menu entries by fixed position to
 * set their check marks, so the menus must already be filled in matching order when it runs.
 * StartWaitingProcess shows a wait dialog and starts a one-second timer whose tick rereads the
 * shared sendReceiveFlg and fileOperationEndFlg fields, and closes the dialog and then the form
 * once transfers and file operations are both done. Standard_ContextIvent maps a clicked
 * standard-menu entry back to its position and passes that position, with the entry's Checked
 * value, to MuchTBStandard.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Resources;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using DSS.CommonGUILib;
using DSS.FileOperationLib;
using DSS.GUIControlLib;
using DSS.GUIResourceLib;
using DSS.GUIResourceLib.TranscriptionModule;
using DSS.TransferOperationLib;
using OptionManagement;

namespace DSS.App.TranscriptionModule
{
    using Log = DSS.GUIControlLib.Log;
    /// <summary>
    /// 文字起こし画面
    /// </summary>
    public partial class MainWindow : Form
    {
        #region//メソッド

        /// <summary>
        /// ツールバー表示状態取得
        /// </summary>
        private void RestoreToolBar()
        {
            UnitDebug.Write("TMMainWindow", "RestoreToolBar", "コールされた", true);

            // Every toolbar and menu setting below is read from this one settings object, so it is
            // fetched once up front.
            UsrWcMainWindow userMainWindow = null;
            userMainWindow = UtilDataManager.GetInstance().UserMainWindow;

            // With no settings object the method returns at once, before touching any button or
            // menu entry, so the toolbars keep whatever visibility, order and check state they
            // already had.
            if (userMainWindow == null)
            {
                Log.Output(Log.LogType.ERROR, "Transcription.MainWindow", "RestoreToolBar", "メインウィンドウ情報(XML)が取得できない");
                return;
            }

            Log.Output(Log.LogType.VERBOSE, "Transcription.MainWindow", "RestoreToolBar", "ツールバー情報書き換え");

            //ツールバーインデックスを保存するリスト
            List<ToolStripItem> itemList = new List<ToolStripItem>();

            //標準ツールバーの値を入れておく

            if (userMainWindow.clsTbStandard.uiStartTranscription == 1)
            {
                // Every button in this method follows the same pattern. A flag of exactly 1 shows
                // the button, queues it in itemList at its stored order through
                // SetToolButtonIndex, and checks the menu entry at a fixed index. Any other value,
                // 0 included, hides the button and unchecks that entry. The fixed index (0 here)
                // only reaches this button's entry because Create_ContextMenu added entries in
                // toolbar order, so moving a button in the toolbar, or giving one empty text,
                // shifts which entry each index reaches.
                StartTranscriptionButton.Visible = true;
                //ツールイベントにインデックスリスト追加
                CommonMethods.SetToolButtonIndex(itemList, StartTranscriptionButton, userMainWindow.clsTbStandard.uiStartTranscriptionOrder);
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[0]).Checked = true;       //コンテキストメニューにオプションインスタンスのデータ反映
            }
            else
            {
                // A hidden button is never added to itemList, so RealizeToolButton below receives
                // only the buttons that are switched on, each with its stored order.
                StartTranscriptionButton.Visible = false;
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[0]).Checked = false;

            }

            if (userMainWindow.clsTbStandard.uiStartAudioCapture == 1)
            {

                startAudioCaptureButton.Visible = true;
                // Same pattern as the first button, using standard menu entry 1. Each order value
                // comes from the same settings group as its on/off flag.
                CommonMethods.SetToolButtonIndex(itemList, startAudioCaptureButton, userMainWindow.clsTbStandard.uiStartAudioCaptureOrder);
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[1]).Checked = true;       //コンテキストメニューにオプションインスタンスのデータ反映
            }
            else
            {
                startAudioCaptureButton.Visible = false;
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[1]).Checked = false;
            }

            if (userMainWindow.clsTbStandard.uiConvertDictasion == 1)
            {

                ConvertDictationButton.Visible = true;
                CommonMethods.SetToolButtonIndex(itemList, ConvertDictationButton, userMainWindow.clsTbStandard.uiConvertDictasionOrder);
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[2]).Checked = true;       //コンテキストメニューにオプションインスタンスのデータ反映
            }
            else
            {
                ConvertDictationButton.Visible = false;
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[2]).Checked = false;
            }

            if (userMainWindow.clsTbStandard.uiStartVoiceRecognition == 1)
            {

                StartVoiceRecognitionButton.Visible = true;
                CommonMethods.SetToolButtonIndex(itemList, StartVoiceRecognitionButton, userMainWindow.clsTbStandard.uiStartVoiceRecognitionOrder);
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[3]).Checked = true;       //コンテキストメニューにオプションインスタンスのデータ反映
            }
            else
            {
                StartVoiceRecognitionButton.Visible = false;
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[3]).Checked = false;
            }

            if (userMainWindow.clsTbStandard.uiImportDictasion == 1)
            {

                ImportDictationButton.Visible = true;
                CommonMethods.SetToolButtonIndex(itemList, ImportDictationButton, userMainWindow.clsTbStandard.uiImportDictasionOrder);
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[4]).Checked = true;       //コンテキストメニューにオプションインスタンスのデータ反映
            }
            else
            {
                ImportDictationButton.Visible = false;
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[4]).Checked = false;
            }

            if (userMainWindow.clsTbStandard.uiExportDictasion == 1)
            {

                ExportDictationButton.Visible = true;
                CommonMethods.SetToolButtonIndex(itemList, ExportDictationButton, userMainWindow.clsTbStandard.uiExportDictasionOrder);
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[5]).Checked = true;       //コンテキストメニューにオプションインスタンスのデータ反映
            }
            else
            {
                ExportDictationButton.Visible = false;
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[5]).Checked = false;
            }

            if (userMainWindow.clsTbStandard.uiSplit == 1)
            {

                // The split button uses menu entry 6. The menu position follows the toolbar order,
                // not the button's field name.
                SpritButton.Visible = true;
                CommonMethods.SetToolButtonIndex(itemList, SpritButton, userMainWindow.clsTbStandard.uiSplitOrder);
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[6]).Checked = true;       //コンテキストメニューにオプションインスタンスのデータ反映
            }
            else
            {
                SpritButton.Visible = false;
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[6]).Checked = false;
            }

            if (userMainWindow.clsTbStandard.uiJoin == 1)
            {

                JoinButton.Visible = true;
                CommonMethods.SetToolButtonIndex(itemList, JoinButton, userMainWindow.clsTbStandard.uiJoinOrder);
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[7]).Checked = true;       //コンテキストメニューにオプションインスタンスのデータ反映
            }
            else
            {
                JoinButton.Visible = false;
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[7]).Checked = false;
            }

            if (userMainWindow.clsTbStandard.uiDecrypt == 1)
            {

                DecryptButton.Visible = true;
                CommonMethods.SetToolButtonIndex(itemList, DecryptButton, userMainWindow.clsTbStandard.uiDecryptOrder);
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[8]).Checked = true;       //コンテキストメニューにオプションインスタンスのデータ反映
            }
            else
            {
                DecryptButton.Visible = false;
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[8]).Checked = false;
            }

            if (userMainWindow.clsTbStandard.uiOpenDocument == 1)
            {

                OpenDocumentButton.Visible = true;
                CommonMethods.SetToolButtonIndex(itemList, OpenDocumentButton, userMainWindow.clsTbStandard.uiOpenDocumentOrder);
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[9]).Checked = true;       //コンテキストメニューにオプションインスタンスのデータ反映
            }
            else
            {
                OpenDocumentButton.Visible = false;
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[9]).Checked = false;
            }

            if (userMainWindow.clsTbStandard.uiAssociateWithDocument == 1)
            {

                associateDocumentButton.Visible = true;
                CommonMethods.SetToolButtonIndex(itemList, associateDocumentButton, userMainWindow.clsTbStandard.uiAssociateWithDocumentOrder);
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[10]).Checked = true;       //コンテキストメニューにオプションインスタンスのデータ反映
            }
            else
            {
                associateDocumentButton.Visible = false;
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[10]).Checked = false;
            }

            if (userMainWindow.clsTbStandard.uiRemoveAssociationWithDocument == 1)
            {

                removeAssociateDocumentButton.Visible = true;
                CommonMethods.SetToolButtonIndex(itemList, removeAssociateDocumentButton, userMainWindow.clsTbStandard.uiRemoveAssociationWithDocumentOrder);
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[11]).Checked = true;       //コンテキストメニューにオプションインスタンスのデータ反映
            }
            else
            {
                removeAssociateDocumentButton.Visible = false;
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[11]).Checked = false;
            }

            if (userMainWindow.clsTbStandard.uiInsertIndexMark == 1)
            {

                insertIndexMarkButton.Visible = true;
                CommonMethods.SetToolButtonIndex(itemList, insertIndexMarkButton, userMainWindow.clsTbStandard.uiInsertIndexMarkOrder); ((ToolStripMenuItem)this.standardContextMenuStrip.Items[12]).Checked = true;       //コンテキストメニューにオプションインスタンスのデータ反映
            }
            else
            {
                insertIndexMarkButton.Visible = false;
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[12]).Checked = false;
            }

            if (userMainWindow.clsTbStandard.uiDeleteIndexMark == 1)
            {

                // The button field's spelling deleteIndexMarkButon is used here as it stands. It
                // uses menu entry 13.
                deleteIndexMarkButon.Visible = true;
                CommonMethods.SetToolButtonIndex(itemList, deleteIndexMarkButon, userMainWindow.clsTbStandard.uiDeleteIndexMarkOrder);
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[13]).Checked = true;      //コンテキストメニューにオプションインスタンスのデータ反映
            }
            else
            {
                deleteIndexMarkButon.Visible = false;
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[13]).Checked = false;
            }

            if (userMainWindow.clsTbStandard.uiViewAllIndexMark == 1)
            {

                viewAllIndexMarkButton.Visible = true;
                CommonMethods.SetToolButtonIndex(itemList, viewAllIndexMarkButton, userMainWindow.clsTbStandard.uiViewAllIndexMarkOrder);
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[14]).Checked = true;       //コンテキストメニューにオプションインスタンスのデータ反映
            }
            else
            {
                viewAllIndexMarkButton.Visible = false;
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[14]).Checked = false;
            }

            if (userMainWindow.clsTbStandard.uiIntroScan == 1)
            {

                introScanButton.Visible = true;
                CommonMethods.SetToolButtonIndex(itemList, introScanButton, userMainWindow.clsTbStandard.uiIntroScanOrder);
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[15]).Checked = true;       //コンテキストメニューにオプションインスタンスのデータ反映
            }
            else
            {
                introScanButton.Visible = false;
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[15]).Checked = false;
            }

            if (userMainWindow.clsTbStandard.uiEditJobData == 1)
            {

                editJobDataButton.Visible = true;
                CommonMethods.SetToolButtonIndex(itemList, editJobDataButton, userMainWindow.clsTbStandard.uiEditJobDataOrder);
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[16]).Checked = true;       //コンテキストメニューにオプションインスタンスのデータ反映
            }
            else
            {
                editJobDataButton.Visible = false;
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[16]).Checked = false;
            }

            if (userMainWindow.clsTbStandard.uiChangeStatus == 1)
            {

                ChangeStatusButton.Visible = true;
                CommonMethods.SetToolButtonIndex(itemList, ChangeStatusButton, userMainWindow.clsTbStandard.uiChangeStatusOrder);
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[17]).Checked = true;       //コンテキストメニューにオプションインスタンスのデータ反映
            }
            else
            {
                ChangeStatusButton.Visible = false;
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[17]).Checked = false;
            }

            if (userMainWindow.clsTbStandard.uiRefresh == 1)
            {

                RefreshButton.Visible = true;
                CommonMethods.SetToolButtonIndex(itemList, RefreshButton, userMainWindow.clsTbStandard.uiRefreshOrder);
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[18]).Checked = true;       //コンテキストメニューにオプションインスタンスのデータ反映
            }
            else
            {
                RefreshButton.Visible = false;
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[18]).Checked = false;
            }

            if (userMainWindow.clsTbStandard.uiSwitchToPlaybackControlWindow == 1)
            {

                switchToPlaybackControlWindowButton.Visible = true;
                CommonMethods.SetToolButtonIndex(itemList, switchToPlaybackControlWindowButton, userMainWindow.clsTbStandard.uiSwitchToPlaybackControlWindowOrder);
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[19]).Checked = true;       //コンテキストメニューにオプションインスタンスのデータ反映
            }
            else
            {
                switchToPlaybackControlWindowButton.Visible = false;
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[19]).Checked = false;
            }

            if (userMainWindow.clsTbStandard.uiHotKeys == 1)
            {

                HotKeyButton.Visible = true;
                CommonMethods.SetToolButtonIndex(itemList, HotKeyButton, userMainWindow.clsTbStandard.uiHotKeysOrder);
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[20]).Checked = true;       //コンテキストメニューにオプションインスタンスのデータ反映
            }
            else
            {
                HotKeyButton.Visible = false;
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[20]).Checked = false;
            }

            if (userMainWindow.clsTbStandard.uiSelectSpeaker == 1)
            {

                SelectSperkerButton.Visible = true;
                CommonMethods.SetToolButtonIndex(itemList, SelectSperkerButton, userMainWindow.clsTbStandard.uiSelectSpeakerOrder);
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[21]).Checked = true;       //コンテキストメニューにオプションインスタンスのデータ反映
            }
            else
            {
                SelectSperkerButton.Visible = false;
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[21]).Checked = false;
            }

            if (userMainWindow.clsTbStandard.uiFootSwitchSettings == 1)
            {

                FootSettingsButton.Visible = true;
                // Entry 22 is the last button entry in the standard menu. Create_ContextMenu puts
                // the separator and the reset entry after the button entries, so the strip must
                // hold at least 23 ToolStripMenuItem entries ahead of them. Otherwise these casts
                // reach the separator or an index that does not exist.
                CommonMethods.SetToolButtonIndex(itemList, FootSettingsButton, userMainWindow.clsTbStandard.uiFootSwitchSettingsOrder);
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[22]).Checked = true;       //コンテキストメニューにオプションインスタンスのデータ反映
            }
            else
            {
                FootSettingsButton.Visible = false;
                ((ToolStripMenuItem)this.standardContextMenuStrip.Items[22]).Checked = false;
            }

            // Applies every visible standard button at its stored order to StandardToolbar in one
            // call.
            CommonMethods.RealizeToolButton(itemList, StandardToolbar);  //設定した値をツールバーに反映
            // The list is cleared before it is reused, so standard buttons are not carried into
            // MailToolbar.
            itemList.Clear();

            //メール・FTPのコンテキストメニューの初期化
            if (userMainWindow.clsTbEmailFtp.uiSubmitForEmail == 1)
            {

                // The email/FTP group uses its own settings group and emailFtpContextMenuStrip,
                // with indices 0 to 2 counted from the start of that menu.
                SubmitEMailSplitButton.Visible = true;
                CommonMethods.SetToolButtonIndex(itemList, SubmitEMailSplitButton, userMainWindow.clsTbEmailFtp.uiSubmitForEmailOrder);
                ((ToolStripMenuItem)this.emailFtpContextMenuStrip.Items[0]).Checked = true;       //コンテキストメニューにオプションインスタンスのデータ反映
            }
            else
            {
                SubmitEMailSplitButton.Visible = false;
                ((ToolStripMenuItem)this.emailFtpContextMenuStrip.Items[0]).Checked = false;
            }

            if (userMainWindow.clsTbEmailFtp.uiSubmitFtp == 1)
            {

                SubmitFTPButton.Visible = true;
                CommonMethods.SetToolButtonIndex(itemList, SubmitFTPButton, userMainWindow.clsTbEmailFtp.uiSubmitFtpOrder);
                ((ToolStripMenuItem)this.emailFtpContextMenuStrip.Items[1]).Checked = true;       //コンテキストメニューにオプションインスタンスのデータ反映
            }
            else
            {
                SubmitFTPButton.Visible = false;
                ((ToolStripMenuItem)this.emailFtpContextMenuStrip.Items[1]).Checked = false;
            }

            if (userMainWindow.clsTbEmailFtp.uiSendAndReceive == 1)
            {

                SendRecerveSplitButton.Visible = true;
                CommonMethods.SetToolButtonIndex(itemList, SendRecerveSplitButton, userMainWindow.clsTbEmailFtp.uiSendAndReceiveOrder);
                ((ToolStripMenuItem)this.emailFtpContextMenuStrip.Items[2]).Checked = true;       //コンテキストメニューにオプションインスタンスのデータ反映
            }
            else
            {
                SendRecerveSplitButton.Visible = false;
                ((ToolStripMenuItem)this.emailFtpContextMenuStrip.Items[2]).Checked = false;
            }

            // Applies the email/FTP selection to MailToolbar. Clearing afterwards leaves the list
            // empty for the edit group.
            CommonMethods.RealizeToolButton(itemList, MailToolbar);  //設定した値をツールバーに反映
            itemList.Clear();

            //エディットツールバーの初期化
            if (userMainWindow.clsTbEdit.uiCut == 1)
            {

                // The edit group uses clsTbEdit and editContextMenuStrip indices 0 to 5, following
                // the same show-or-hide pattern.
                CutButton.Visible = true;
                CommonMethods.SetToolButtonIndex(itemList, CutButton, userMainWindow.clsTbEdit.uiCutOrder);
                ((ToolStripMenuItem)this.editContextMenuStrip.Items[0]).Checked = true;       //コンテキストメニューにオプションインスタンスのデータ反映
            }
            else
            {
                CutButton.Visible = false;
                ((ToolStripMenuItem)this.editContextMenuStrip.Items[0]).Checked = false;
            }

            if (userMainWindow.clsTbEdit.uiCopy == 1)
            {

                CopyButton.Visible = true;
                CommonMethods.SetToolButtonIndex(itemList, CopyButton, userMainWindow.clsTbEdit.uiCopyOrder);
                ((ToolStripMenuItem)this.editContextMenuStrip.Items[1]).Checked = true;       //コンテキストメニューにオプションインスタンスのデータ反映
            }
            else
            {
                CopyButton.Visible = false;
                ((ToolStripMenuItem)this.editContextMenuStrip.Items[1]).Checked = false;
            }

            if (userMainWindow.clsTbEdit.uiPaste == 1)
            {

                PasteButton.Visible = true;
                CommonMethods.SetToolButtonIndex(itemList, PasteButton, userMainWindow.clsTbEdit.uiPasteOrder);
                ((ToolStripMenuItem)this.editContextMenuStrip.Items[2]).Checked = true;       //コンテキストメニューにオプションインスタンスのデータ反映
            }
            else
            {
                PasteButton.Visible = false;
                ((ToolStripMenuItem)this.editContextMenuStrip.Items[2]).Checked = false;
            }

            if (userMainWindow.clsTbEdit.uiDelete == 1)
            {

                DeleteButton.Visible = true;
                CommonMethods.SetToolButtonIndex(itemList, DeleteButton, userMainWindow.clsTbEdit.uiDeleteOrder);
                ((ToolStripMenuItem)this.editContextMenuStrip.Items[3]).Checked = true;       //コンテキストメニューにオプションインスタンスのデータ反映
            }
            else
            {
                DeleteButton.Visible = false;
                ((ToolStripMenuItem)this.editContextMenuStrip.Items[3]).Checked = false;
            }

            if (userMainWindow.clsTbEdit.uiCopyToFolder == 1)
            {

                CopyToFolderButton.Visible = true;
                CommonMethods.SetToolButtonIndex(itemList, CopyToFolderButton, userMainWindow.clsTbEdit.uiCopyToFolderOrder);
                ((ToolStripMenuItem)this.editContextMenuStrip.Items[4]).Checked = true;       //コンテキストメニューにオプションインスタンスのデータ反映
            }
            else
            {
                CopyToFolderButton.Visible = false;
                ((ToolStripMenuItem)this.editContextMenuStrip.Items[4]).Checked = false;
            }

            if (userMainWindow.clsTbEdit.uiMoveToFolder == 1)
            {

                MoveToFolderButton.Visible = true;
                CommonMethods.SetToolButtonIndex(itemList, MoveToFolderButton, userMainWindow.clsTbEdit.uiMoveToFolderOrder);
                ((ToolStripMenuItem)this.editContextMenuStrip.Items[5]).Checked = true;       //コンテキストメニューにオプションインスタンスのデータ反映
            }
            else
            {
                MoveToFolderButton.Visible = false;
                ((ToolStripMenuItem)this.editContextMenuStrip.Items[5]).Checked = false;
            }

            // The list is not cleared after this last group because it is not used again in this
            // method.
            CommonMethods.RealizeToolButton(itemList, editToolbar);  //設定した値をツールバーに反映


            // bttonMergin is the height given to a toolbar that ends up with no items: 25 when
            // iconSize is Small, 35 for any other size.
            int bttonMergin = 0;

            if (iconSize == CommonMethods.IconSize.Small)
            {

                bttonMergin = 25;
            }
            else
            {
                bttonMergin = 35;
            }


            //あとでツールバー自動設定サイズで元に戻す
            if (StandardToolbar.Items.Count < 1)
            {
                // A toolbar with no items gets AutoSize turned off and a fixed 5 by bttonMergin
                // size, for example 5 x 25 with small icons. This keeps it at button height rather
                // than letting it size to its empty content.
                StandardToolbar.AutoSize = false;
                StandardToolbar.Size = new Size(5, bttonMergin);
            }
            else
            {
                // Once the toolbar has items, AutoSize is turned back on so it fits its buttons.
                // This undoes any fixed size set on an earlier call.
                StandardToolbar.AutoSize = true;
            }

            if (editToolbar.Items.Count < 1)
            {
                // Same empty-or-autosize rule as the standard toolbar, applied to editToolbar.
                editToolbar.AutoSize = false;
                editToolbar.Size = new Size(5, bttonMergin);
            }
            else
            {
                editToolbar.AutoSize = true;
            }

            if (MailToolbar.Items.Count < 1)
            {
                // Same rule applied to MailToolbar.
                MailToolbar.AutoSize = false;
                MailToolbar.Size = new Size(5, bttonMergin);
            }
            else
            {
                MailToolbar.AutoSize = true;
            }
        }

        /// <summary>
        /// OptionManager情報取得
        /// </summary>
        private void RestoreOptionManagerData()
        {
            UnitDebug.Write("MainWindow", "RestoreOptionManagerData", "呼ばれた。", true);

            UsrWcMainWindow userMainWindow = null;
            UsrOtherSettings userOtherSettings = null;

            // The two settings objects are checked separately, so a missing one skips only its own
            // block.
            userMainWindow = UtilDataManager.GetInstance().UserMainWindow;
            userOtherSettings = UtilDataManager.GetInstance().UserOtherSettings;

            if (userMainWindow != null)
            {
                // Position and size are cast to int and applied exactly as stored.
                Location = new Point((int)userMainWindow.uiPositionX, (int)userMainWindow.uiPositionY);
                Size = new Size((int)userMainWindow.uiSizeWidth, (int)userMainWindow.uiSizeHeight);
                // A status bar flag of 0 hides the status bar and unchecks its menu item. Any
                // other value shows and checks both, so the menu and the bar stay in step.
                if (userMainWindow.uiStatusBar == 0)
                {
                    statusBarMenuItem.Checked = false;
                    this.tmStatusbar.Visible = false;
                }
                else
                {
                    statusBarMenuItem.Checked = true;
                    this.tmStatusbar.Visible = true;
                }

                // Only the panel's visibility is set here. No menu check is updated for the
                // playback control bar.
                if (userMainWindow.uiPlaybackControlBar == 0)
                {
                    playbackControlPanel.Visible = false;
                }
                else
                {
                    playbackControlPanel.Visible = true;
                }


            }

            if (userOtherSettings != null)
            {
                // Grid lines follow the same 0-off, anything-else-on rule, and are applied to both
                // the contents list and gridlinesMenuItem.
                if (userOtherSettings.uiGridlines == 0)
                {
                    wkaDataField.ContentsListsGridlines.GridLines = false;
                    gridlinesMenuItem.Checked = false;
                }
                else
                {
                    wkaDataField.ContentsListsGridlines.GridLines = true;
                    gridlinesMenuItem.Checked = true;
                }
            }

            // When IsOptionDisable returns true, both the foot switch menu item and the device
            // tree's device settings are disabled. Otherwise both are enabled, so the two always
            // match.
            bool osDisable = CommonMethods.IsOptionDisable();
            if (osDisable)
            {
                footSwitchMenuItem.Enabled = false;
                wkaDataField.DeviceTreeObj.DeviceSettingsEnable = false;
            }
            else
            {
                footSwitchMenuItem.Enabled = true;
                wkaDataField.DeviceTreeObj.DeviceSettingsEnable = true;
            }


            // The data field restores its own settings last. This step runs even when both
            // settings objects above were null.
            wkaDataField.RestoreOptionManagerData();

            Log.Output(Log.LogType.VERBOSE, "Transcription.MainWindow", "RestoreOptionManagerData", "OptionManager情報の読み出し終了");

        }

        /// <summary>
        /// ツールバーのコンテキストメニュー作成
        /// </summary>
        private void Create_ContextMenu()
        {
            // Must run before RestoreToolBar, which reads these menus by index to set their check
            // marks.
            Log.Output(Log.LogType.VERBOSE, "Transcription.MainWindow", "Create_ContextMenu", "ツールバーコンテキストメニュー作成");
            UnitDebug.Write("TMMainWindow", "Create_ContextMenu", "コールされた", true);

            //コンテキストメニュー作成
            //文字列が1文字以上の場合ツールバーにあるアイテムをコンテキストメニューに設定
            int index = 0;

            // Walks the toolbar in item order and adds an entry only for items whose Text is not
            // empty. The entry shows the item's image, and clicking it calls
            // Standard_ContextIvent.
            for (int s = 0; s < StandardToolbar.Items.Count; s++)
            {
                if (StandardToolbar.Items[s].Text != "")
                {
                    this.standardContextMenuStrip.Items.Add(StandardToolbar.Items[s].Text, StandardToolbar.Items[s].Image, Standard_ContextIvent);
                    // index counts only the entries added so far, so Items[index] is the entry
                    // just added only when the strip started empty. The button's Name is copied so
                    // the entry carries the same Name as its button.
                    this.standardContextMenuStrip.Items[index].Name = StandardToolbar.Items[s].Name;
                    index++;
                }
            }

            //セパレータ追加
            ToolStripSeparator ses = new ToolStripSeparator();
            // The separator and reset entry come after all button entries. Index-based access in
            // RestoreToolBar must therefore stay below the number of button entries.
            this.standardContextMenuStrip.Items.Add(ses);

            //リセットしかない
            this.standardContextMenuStrip.Items.Add(Glossary.GetString(1144), null, this.StandardContextReset);


            //コンテキストメニュー作成
            //文字列が1文字以上の場合ツールバーにあるアイテムをコンテキストメニューに設定
            index = 0;

            // The edit menu is built the same way from editToolbar, with clicks going to
            // Edit_ContextIvent. index is reset so naming starts again at entry 0 of this menu.
            for (int s = 0; s < editToolbar.Items.Count; s++)
            {
                if (editToolbar.Items[s].Text != "")
                {
                    this.editContextMenuStrip.Items.Add(editToolbar.Items[s].Text, editToolbar.Items[s].Image, Edit_ContextIvent);
                    this.editContextMenuStrip.Items[index].Name = editToolbar.Items[s].Name;
                    index++;
                }
            }

            //セパレータ追加
            ToolStripSeparator edt = new ToolStripSeparator();
            // The reset entry's text comes from Glossary, and clicking it calls EditContextReset.
            this.editContextMenuStrip.Items.Add(edt);

            //リセットしかない
            this.editContextMenuStrip.Items.Add(Glossary.GetString(1144), null, this.EditContextReset);


            //コンテキストメニュー作成
            //文字列が1文字以上の場合ツールバーにあるアイテムをコンテキストメニューに設定
            index = 0;

            // The email/FTP menu is built the same way from MailToolbar, with clicks going to
            // EMail_FTP_ContextIvent.
            for (int s = 0; s < MailToolbar.Items.Count; s++)
            {
                if (MailToolbar.Items[s].Text != "")
                {
                    this.emailFtpContextMenuStrip.Items.Add(MailToolbar.Items[s].Text, MailToolbar.Items[s].Image, EMail_FTP_ContextIvent);
                    this.emailFtpContextMenuStrip.Items[index].Name = MailToolbar.Items[s].Name;
                    index++;
                }
            }

            //セパレータ追加
            ToolStripSeparator ems = new ToolStripSeparator();
            this.emailFtpContextMenuStrip.Items.Add(ems);
            // Unlike the other two menus, this reset entry uses literal text rather than a
            // Glossary string. Clicking it calls MailContextReset.
            this.emailFtpContextMenuStrip.Items.Add("Reset", null, this.MailContextReset);

        }

        /// <summary>
        /// テンプレートのの作成
        /// </summary>
        private void CreateDefaultTemplate()
        {

            // The template path stays null when the user's Templates folder path comes back empty,
            // and in that case nothing below runs.
            string directasionData = null;
            StringBuilder sb = new StringBuilder(Environment.GetFolderPath(Environment.SpecialFolder.Templates));
            if (sb != null && sb.Length > 0)
            {
                // A directory separator is appended only if the folder path does not already end
                // with one, so the file name is never glued to the last folder name or doubled.
                if (sb[sb.Length - 1] != Path.DirectorySeparatorChar)
                    sb.Append(Path.DirectorySeparatorChar);

                sb.Append("DefaultTemplate.txt");
                directasionData = sb.ToString();
            }

            if (!string.IsNullOrEmpty(directasionData))
            {
                FileStream fs = null;
                // The file is created only when it does not exist, so an existing template and its
                // contents are never overwritten.
                if (!File.Exists(directasionData))
                {
                    try
                    {
                        // FileMode.Create makes a zero-length file. Any exception, such as a
                        // missing or read-only folder, is swallowed, so the method returns with no
                        // template and no error.
                        fs = new FileStream(directasionData, FileMode.Create);
                    }
                    catch (Exception) { }
                    finally
                    {
                        // The stream is closed in finally so the new empty file is not left open
                        // whether or not creation succeeded.
                        if (fs != null)
                        {
                            fs.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 待機ダイアログ　閉じる　処理監視　メソッド
        /// </summary>
        private void CloseWaitTimer_Tick(object sender, EventArgs e)
        {
            // Rereads the shared flags on every tick so the dialog tracks the current state rather
            // than the state when StartWaitingProcess ran.
            sendReceiveFlg = wkaDataField.ToolsEvent.IsProcessing;
            fileOperationEndFlg = wkaDataField.GetIsFileOperationEndProcess();

            // 送受信中
            if (sendReceiveFlg == true)
            {
                // Transfer is checked first, so while a transfer runs the dialog shows the
                // transfer message with the image on, even if file operations are also pending.
                waitProcessDialog.PictureBoxImage = true;
                waitProcessDialog.ProcessMessage = Glossary.GetString(3073);
            }
            // ファイル操作中
            else if (fileOperationEndFlg == false)
            {
                // Shown only when no transfer is running but file operations have not finished.
                // The image is turned off for this case.
                waitProcessDialog.PictureBoxImage = false;
                waitProcessDialog.ProcessMessage = Glossary.GetString(3426);
            }
            else
            {
                // Reached only when no transfer is running and file operations have ended. The
                // timer is stopped before the form closes so no later tick calls Close again.
                waitProcessDialog.Close();
                _closeWaitTimer.Stop();
                this.Close();
            }
        }

        /// <summary>
        /// 待機ダイアログの表示と処理監視開始
        /// ＜備考＞
        /// 送受信を中断させる。予約されたタイマーを停止し、処理が終了したらメインウィンドウを閉じ、OMDBをコミットします。
        /// </summary>
        private void StartWaitingProcess()
        {
            // A new dialog is created on each call and stored in the field that the tick handler
            // updates and closes.
            waitProcessDialog = new PopupProcess();
            // When the main window is shown, the dialog is placed relative to it with
            // CalculateShowPoint. Otherwise it is centered on the screen.
            if (CommonMethods.ShowMainWindow == true)
            {
                waitProcessDialog.Location = CommonMethods.CalculateShowPoint(this, waitProcessDialog);
                Log.Output(Log.LogType.VERBOSE, "DictationModule", "StartWaitingProcess", "メイン非表示、StartPosition設定");
            }
            else
            {
                waitProcessDialog.StartPosition = FormStartPosition.CenterScreen;
                Log.Output(Log.LogType.VERBOSE, "DictationModule", "StartWaitingProcess", "メイン非表示、StartPosition設定");
            }

            // 送受信中
            if (sendReceiveFlg == true)
            {
                // The first message comes from the flags as they stand when this method is called.
                // If neither transfer nor file operation is busy, the dialog keeps its default
                // text and the first tick closes everything.
                waitProcessDialog.PictureBoxImage = true;
                waitProcessDialog.ProcessMessage = Glossary.GetString(3073);
            }
            // ファイル操作中
            else if (fileOperationEndFlg == false)
            {
                waitProcessDialog.PictureBoxImage = false;
                waitProcessDialog.ProcessMessage = Glossary.GetString(3426);
            }

            // A Windows Forms timer raises Tick on the UI thread, which lets the handler touch the
            // dialog and the form directly. The interval of 1000 ms means the flags are rechecked
            // about once a second.
            _closeWaitTimer = new System.Windows.Forms.Timer();
            _closeWaitTimer.Interval = 1000;
            _closeWaitTimer.Tick += CloseWaitTimer_Tick;
            // Show does not block, so the message loop keeps running and the timer can tick while
            // the dialog is up.
            waitProcessDialog.Show();
            // After polling starts, a stop of all transfers is requested, but only when a transfer
            // was running and the main window is shown. The tick handler then waits for
            // IsProcessing to turn false before closing.
            _closeWaitTimer.Start();


            // 送受信中
            if ((sendReceiveFlg == true) && (CommonMethods.ShowMainWindow == true))
                wkaDataField.ToolsEvent.StopTransferOperation(TransferMode.All);
        }

        /// <summary>
        /// 標準ツールバーのコンテキストメニュー選択
        /// </summary>
        private void Standard_ContextIvent(object sender, EventArgs e)
        {
            UnitDebug.Write("TMMainWindow", "Standard_ContextIvent", "コールされた", true);

            // Clicks from anything other than a ToolStripMenuItem are ignored.
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            if (menuItem == null)
            {
                return;
            }

            // Finds the clicked entry's position by matching Text, and the first match wins if
            // texts repeat. If nothing matches, index ends up equal to Items.Count, and that value
            // is still passed on.
            int index = 0;
            for (; index < this.standardContextMenuStrip.Items.Count; index++)
            {
                if (this.standardContextMenuStrip.Items[index].Text == menuItem.Text)
                {
                    break;
                }
            }

            // Passes the entry's position and its current Checked value. That position matches the
            // fixed indices RestoreToolBar uses for the same buttons.
            MuchTBStandard(index, menuItem.Checked);
        }
        #endregion
    }
}

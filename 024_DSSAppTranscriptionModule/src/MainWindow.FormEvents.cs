/*
 * Handles the main window's life cycle and sets up its menus: closing, first showing, icon size
 * changes, mail profile menus and context menu handlers. On closing, the form may cancel the
 * close, hide itself and start a waiting process while send/receive work or the file operation is
 * still running. It then saves the toolbar layouts and stops system sounds. On first showing, it
 * posts a message to its own window and starts the file operation's auto refresh. SetMailProfile
 * rebuilds two mail menus from one shared profile list and marks the preferred profile in both.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Media;

using DSS.GUIControlLib;
using DSS.FileOperationLib;
using OptionManagement;

namespace DSS.App.TranscriptionModule
{
    using Log = DSS.GUIControlLib.Log;
    public partial class MainWindow : Form
    {
        //-------------------------------
        //大まかな流れ
        // Form Load
        // Form Show時にファイルオペレーション生成(MainWindow)
        // ファイルオペレーション生成(MainWindow内で生成)
        // ファイルオペレーションは、裏で画面更新を行っている(FileOperation)
        //-------------------------------

        #region mainmethond

        /// <summary>
        /// 終了処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Reads both busy states at the moment of closing; the close is held back if either
            // send/receive is running or the file operation has not finished its end process.
            sendReceiveFlg = wkaDataField.ToolsEvent.IsProcessing;
            fileOperationEndFlg = wkaDataField.GetIsFileOperationEndProcess();          //ファイルオペレーション終了待ちをする。
            if ((sendReceiveFlg == true) || (fileOperationEndFlg == false))
            {
                // Cancelling the close and hiding the window keeps the form alive while
                // StartWaitingProcess runs. There is no return here, so the logging, toolbar
                // saving and sound stop below still run on a cancelled close.
                Terminate();
                uploadCheck = true;
                e.Cancel = true;
                this.Hide();
                StartWaitingProcess();
            }
            // From here on, every close attempt reaches this point, whether cancelled or not.
            Log.Output(Log.LogType.ALWAYS, "Transcription.MainWindow", "MainWindow_FormClosing", "フォームが閉じるイベント発生");
            //ツールバー情報の保持
            ReadStandardToolbarInfo();
            // Standard, edit and mail toolbar information are each read here, so their state is
            // captured before the form goes away.
            ReadEditToolbarInfo();
            ReadMailToolbarInfo();

            //サウンド再生停止
            DSSSystemSoundControl dssSessionSoundControl = DSSSystemSoundControl.GetDSSSystemSoundControl();
            // Stops any system sound still playing through the shared sound control, so sound does
            // not outlive the window.
            dssSessionSoundControl.StopControlSystemSound();
        }

        /// <summary>
        /// ファイルオペレーション生成後に起動する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainWindow_Shown(object sender, EventArgs e)
        {
            //メールProfileを決定する　:  [メール送信でのproFile情報決定のために追記　2011/06/15]
            PostMessage(this.Handle,
            (uint)0x4400,           // Message
           (uint)0,                              // Send Empty Message
         (uint)0);

            // The message above is posted before this check, so the mail profile step is queued
            // even for a command-line start. The log and the auto refresh below are skipped in
            // that case.
            if (CommonMethods.ShowMainWindow == false) return; //コマンドラインからの起動の場合は、何も表示しない

            Log.Output(Log.LogType.ALWAYS, "Transcription.MainWindow", "MainWindow_Shown", "フォーム表示イベント発生");
            
            // フォーム表示後のイベントを処理
            if (fileOperation != null)
            {
                // Auto refresh starts only after the form is shown and only if the file operation
                // already exists; otherwise nothing is refreshed from here.
                fileOperation.StartAutoRefresh();
            }

        }

        /// <summary>
        /// Setting the icon size updates the stored option, swaps the toolbar icons, refreshes item
        /// enablement and resizes empty toolbars. The getter returns the last value set, even one
        /// that is neither Small nor Large.
        /// </summary>
        public CommonMethods.IconSize IconSize
        {
            set
            {
                iconSize = value;
                // Only Small and Large update OptionOtherData.uiIconSize and swap icons; any other
                // value is stored in iconSize alone.
                if (value == CommonMethods.IconSize.Small)
                {
                    OptionOtherData.uiIconSize = (uint)CommonMethods.IconSize.Small;
                    SetSmallIcon();
                }
                else if (value == CommonMethods.IconSize.Large)
                {
                    OptionOtherData.uiIconSize = (uint)CommonMethods.IconSize.Large;
                    SetLargeIcon();
                }
                ToolItem_Enable();
                // Height for an empty toolbar: Small gives 25, and every other value, Large
                // included, gives 35.
                int iSize = 0;
                if (iconSize == CommonMethods.IconSize.Small)
                {
                    iSize = 25;
                }
                else
                {
                    iSize = 35;
                }

                // An empty toolbar with AutoSize on would collapse, so it is fixed at 5 wide and
                // iSize high (for example 5×25 for Small). A toolbar with items goes back to
                // AutoSize and sizes to its buttons.
                if (StandardToolbar.Items.Count < 1)
                {
                    StandardToolbar.AutoSize = false;
                    StandardToolbar.Size = new System.Drawing.Size(5, iSize);
                }
                else
                {
                    StandardToolbar.AutoSize = true;
                }
                if (editToolbar.Items.Count < 1)
                {
                    editToolbar.AutoSize = false;
                    editToolbar.Size = new System.Drawing.Size(5, iSize);
                }
                else
                {
                    editToolbar.AutoSize = true;
                }
                if (MailToolbar.Items.Count < 1)
                {
                    MailToolbar.AutoSize = false;
                    MailToolbar.Size = new System.Drawing.Size(5, iSize);
                }
                else
                {
                    MailToolbar.AutoSize = true;
                }
            }
            get
            {
                return iconSize;
            }
        }

        /// <summary>
        /// メール送信メニューが押下された時に呼ばれるイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void submitForEmailMenuItem_DropDownOpened(Object sender, EventArgs e)
        {

        }

        #endregion


        #region Private Methods

        //メールメニューにプロフィールを設定する;
        public void SetMailProfile()
        {
            // Fills both email menus (the context menu item and the edit toolbar split button)
            // with one entry per profile, in list order. Each entry calls
            // submitForEmailMenuItem_Click, and the entry whose profile id equals
            // OptionOtherData.uiSendViaEmailProfile is checked.
            ArrayList cfgMfEmailProfileList = null;
            List<CfgMfEmailProfile> managerProfileData = new List<CfgMfEmailProfile>();
            this.optionManager = UtilDataManager.GetInstance().OptionManager;
            //メールプロフィール情報取得
            cfgMfEmailProfileList = UtilDataManager.GetInstance().CfgMfEmailProfileList;
            // With no profile list, the method returns before clearing the menus, so existing
            // entries stay and the profile change step is not called.
            if (cfgMfEmailProfileList == null)
            {
                Log.Output(Log.LogType.ALWAYS, "TranscriptionModule.MainWindow", "MainWindow", "Profile情報がNULL。リターン");
                return;
            }

            // Copies the untyped ArrayList into a typed list; every element is cast to
            // CfgMfEmailProfile.
            foreach (CfgMfEmailProfile tempCfgMfEmailProfile in cfgMfEmailProfileList)
            {
                managerProfileData.Add(tempCfgMfEmailProfile);
            }

            //ContextPane用メールメニュー設定
            this.submitForEmailMenuItem.DropDownItems.Clear();
          
            //EditToolbar用メールメニュー設定.
            this.SubmitEMailSplitButton.DropDownItems.Clear();

            // Both menus are cleared first and receive one entry per profile in the same order, so
            // index i addresses the same profile in either menu. For example, a preferred profile
            // at position 2 is checked at DropDownItems[2] in both. An empty list leaves both
            // menus empty and nothing checked.
            for (int i = 0; i < managerProfileData.Count; i++)
            {
                this.submitForEmailMenuItem.DropDownItems.Add((String)(managerProfileData[i].strProfileName.Clone()), null, this.submitForEmailMenuItem_Click);
                this.SubmitEMailSplitButton.DropDownItems.Add((String)(managerProfileData[i].strProfileName.Clone()), null, this.submitForEmailMenuItem_Click);

                //優先選択Profileを強調表示
                if (managerProfileData[i].uiProfileId == this.OptionOtherData.uiSendViaEmailProfile)
                {
                    ToolStripMenuItem item1 = (this.submitForEmailMenuItem.DropDownItems[i] as ToolStripMenuItem);
                    ToolStripMenuItem item2 = (this.SubmitEMailSplitButton.DropDownItems[i] as ToolStripMenuItem);

                    // If either entry at index i is not a ToolStripMenuItem, the method returns at
                    // once: later profiles are not added and ToolsEvent_SelectProfileChange is not
                    // called.
                    if (item1 == null || item2 == null)
                    {
                        return;
                    }

                    item1.Checked = true;
                    item2.Checked = true;
                }
            }

            // Runs after both menus are built and checked, so it sees the final menu state.
            ToolsEvent_SelectProfileChange();

        }
        
        //各種コンテキストメニューのイベントハンドラを登録する。;
        private void SetContextMenuHandler()
        {

            // 各コンテキストメニュー部品に、メニュー実行時のイベントハンドラを登録
            wkaDataField.ContentsListsGridlines.PlayHandler
                                                = new System.EventHandler(playStopMenuItem_Click);
            // Both grids share the same click handlers as the main menu items, so a context-menu
            // action runs the same code as the menu command. EditDictation, Restore and PlayCheck
            // are left null here.
            wkaDataField.ContentsListsGridlines.EditDictationHandler
                                                = null;
            wkaDataField.ContentsListsGridlines.ConvertDictationHandler
                                                = new System.EventHandler(ConvertDictationMenuItem_Click);
            wkaDataField.ContentsListsGridlines.StartVoiceRecognitionHandler
                                                = new System.EventHandler(StartVoiceRecognitionMenuItem_Click);
            wkaDataField.ContentsListsGridlines.EncryptHandler
                                                 = new System.EventHandler(encryptMenuItem_Click);
            wkaDataField.ContentsListsGridlines.DecryptHandler
                                                = new System.EventHandler(decryptMenuItem_Click);
            wkaDataField.ContentsListsGridlines.EditJobDataHandler
                                                = new System.EventHandler(editJobData_Click);
            wkaDataField.ContentsListsGridlines.SubmitForEmailHandler
                                                = new System.EventHandler(submitForEmailMenuItem_Click);
            wkaDataField.ContentsListsGridlines.SubmitForFTPHandler
                                                = new System.EventHandler(submitForFTPMenuItem_Click);
            wkaDataField.ContentsListsGridlines.OpenDocumentHandler
                                                = new System.EventHandler(openDocumentMenuItem_Click);
            wkaDataField.ContentsListsGridlines.AssociateWithDocumenttHandler
                                                = new System.EventHandler(associateWithDocumentMenuItem_Click);
            wkaDataField.ContentsListsGridlines.RemoveAssociateWithDocumenttHandler
                                                = new System.EventHandler(removeAssociationWithDocumentMenuItem_Click);
            wkaDataField.ContentsListsGridlines.CopyToFolderHandler
                                                = new System.EventHandler(copyToFolderMenuItem_Click);
            wkaDataField.ContentsListsGridlines.MoveToFolderHandler
                                                = new System.EventHandler(moveToFolderMenuItem_Click);
            wkaDataField.ContentsListsGridlines.DeleteHandler
                                                = new System.EventHandler(deleteMenuItem_Click);
            wkaDataField.ContentsListsGridlines.RestoreHandler
                                                = null;
            wkaDataField.ContentsListsGridlines.StartTranscriptionHandler
                                                = new System.EventHandler(startTranscriptionMenuItem_Click);
            wkaDataField.ContentsListsGridlines.ChangeStatusHandler
                                                = new System.EventHandler(changeStatusMenuItem_Click);
            wkaDataField.ContentsListsGridlines.PlayCheckHandler
                                                = null;
            // Same wiring for the information grid, except that EditJobDataHandler is also left
            // null, while the contents grid gets editJobData_Click.
            wkaDataField.InformationGridlines.PlayHandler
                                                = new System.EventHandler(playStopMenuItem_Click);

            wkaDataField.InformationGridlines.EditDictationHandler
                                                = null;
            wkaDataField.InformationGridlines.ConvertDictationHandler
                                                = new System.EventHandler(ConvertDictationMenuItem_Click);
            wkaDataField.InformationGridlines.StartVoiceRecognitionHandler
                                                = new System.EventHandler(StartVoiceRecognitionMenuItem_Click);
            wkaDataField.InformationGridlines.EncryptHandler
                                                = new System.EventHandler(encryptMenuItem_Click);
            wkaDataField.InformationGridlines.DecryptHandler
                                                = new System.EventHandler(decryptMenuItem_Click);
            wkaDataField.InformationGridlines.EditJobDataHandler
                                                = null;
            wkaDataField.InformationGridlines.SubmitForEmailHandler
                                                = new System.EventHandler(submitForEmailMenuItem_Click);
            wkaDataField.InformationGridlines.SubmitForFTPHandler
                                                = new System.EventHandler(submitForFTPMenuItem_Click);
            wkaDataField.InformationGridlines.OpenDocumentHandler
                                                = new System.EventHandler(openDocumentMenuItem_Click);
            wkaDataField.InformationGridlines.AssociateWithDocumenttHandler
                                                = new System.EventHandler(associateWithDocumentMenuItem_Click);
            wkaDataField.InformationGridlines.RemoveAssociateWithDocumenttHandler
                                                = new System.EventHandler(removeAssociationWithDocumentMenuItem_Click);
            wkaDataField.InformationGridlines.CopyToFolderHandler
                                                = new System.EventHandler(copyToFolderMenuItem_Click);
            wkaDataField.InformationGridlines.MoveToFolderHandler
                                                = new System.EventHandler(moveToFolderMenuItem_Click);
            wkaDataField.InformationGridlines.DeleteHandler
                                                = new System.EventHandler(deleteMenuItem_Click);
            wkaDataField.InformationGridlines.RestoreHandler
                                                = null;
            wkaDataField.InformationGridlines.StartTranscriptionHandler
                                                = new System.EventHandler(startTranscriptionMenuItem_Click);
            wkaDataField.InformationGridlines.ChangeStatusHandler
                                                = new System.EventHandler(changeStatusMenuItem_Click);
            wkaDataField.InformationGridlines.PlayCheckHandler
                                                = null;

            Log.Output(Log.LogType.ALWAYS, "Transcription.MainWindow", "SetContextMenuHandler", "InfomationPane,ContextPaneのイベントハンドラ登録終了");
        }

        /// <summary>
        /// Disables the send/receive split button while a mail send is in progress; MailEndControl
        /// turns it back on.
        /// </summary>
        private void MailStartControl()
        {
            Log.Output(Log.LogType.ALWAYS, "Transcription.MainWindow", "MailStartControl", "メール送信後)メール送信不可イベント発生");
            SendRecerveSplitButton.Enabled = false;
        }
        private void MailEndControl()
        {
            Log.Output(Log.LogType.ALWAYS, "Transcription.MainWindow", "MailEndControl", "メール送信後)メール送信可イベント発生");
            SendRecerveSplitButton.Enabled = true;
        }

        /// <summary>
        /// Closes the drop-down of every top-level menu (file, folder, edit, view, play, tools,
        /// device, help), one after another.
        /// </summary>
        private void DropDownCancell(Object sender, EventArgs e)
        {
            Log.Output(Log.LogType.ALWAYS, "Transcription.MainWindow", "MailStartControl", "開いているDropDownメニューを閉じるイベント発生");
            //すべてのトップレベルメニューを閉じる
            this.fileMenuItem.DropDown.Close();
            this.folderMenuItem.DropDown.Close();
            this.editMenuItem.DropDown.Close();
            this.viewMenuItem.DropDown.Close();
            this.playMenuItem.DropDown.Close();
            this.toolsMenuItem.DropDown.Close();
            this.deviceMenuItem.DropDown.Close();
            this.helpMenuItem.DropDown.Close();

        }


        #endregion

    }
}

/*
 * Manages the main window's toolbar, menu and context-menu state. TrainingInit shows the
 * voice-recognition buttons and ticks the first five toolbar context entries, and it subscribes a
 * callback that keeps that button and its menu item enabled together. Closing is deferred and the
 * window hidden while send/receive, upload or file work is still running. Dropdowns are closed or
 * re-enabled, and the send/receive button is toggled around mail sending. IconSize and
 * ChangeIconSize switch every toolbar between 22-pixel and 32-pixel image sets, and both handler
 * tables of the content and information grids inside wkaDataField are wired to this form's click
 * methods.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DSS.GUIControlLib;
using static DSS.GUIControlLib.CommonMethods;
using DSS.GUIResourceLib;

using LogType = DSS.GUIControlLib.Log.LogType;

namespace DSS.App.DictWnd
{
    // DSS.Log (a namespace of DSS.dll) would hide the GUIControlLib Log class for this namespace.
    using Log = DSS.GUIControlLib.Log;

    /// <summary>
    /// メインウィンドウクラス
    /// </summary>
    public partial class MainWindow : Form
    {
        #region メソッド

        /// <summary>
        /// 新版による項目有効化
        /// </summary>
        private void TrainingInit()
        {
            // Makes five toolbar buttons visible. The five context entries ticked below are cast
            // to ToolStripMenuItem by index, so Create_Context must already have added at least
            // five entries to StandardContext.
            StartVoiceRecognitionButton.Visible = true;
            ViewAllIndexButton.Visible = true;
            introscanButton.Visible = true;
            RefreshButton.Visible = true;
            SelectSperkerButton.Visible = true;

            ((System.Windows.Forms.ToolStripMenuItem)StandardContext.Items[0]).Checked = true;
            ((System.Windows.Forms.ToolStripMenuItem)StandardContext.Items[1]).Checked = true;
            ((System.Windows.Forms.ToolStripMenuItem)StandardContext.Items[2]).Checked = true;
            ((System.Windows.Forms.ToolStripMenuItem)StandardContext.Items[3]).Checked = true;
            ((System.Windows.Forms.ToolStripMenuItem)StandardContext.Items[4]).Checked = true;
            // Hides the filter and inline controls of the contents grid held by wkaDataField.
            wkaDataField.ContentsListsGridlines.ContentsFilter.Visible = false;
            wkaDataField.ContentsListsGridlines.ContentsInline.Visible = false;

            // Uses += on every call, so each call to TrainingInit adds one more subscription and
            // the handler then runs once per subscription.
            wkaDataField.FileEvent.DragonNaturalyForTraining += new FileEventOperation.EnableCheck(FileEvent_DragonNaturalyForTraining);
        }

        /// <summary>
        /// 操作有効チェック
        /// </summary>
        /// <param name="boo">判定値</param>
        private void FileEvent_DragonNaturalyForTraining(bool boo)
        {
            // Both the toolbar button and the menu item take the same value, so the two ways of
            // starting voice recognition are always enabled or disabled together.
            StartVoiceRecognitionButton.Enabled = boo;
            startVoiceRecognitionMenuItem.Enabled = boo;
        }

        /// <summary>
        /// 終了イベント
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void MainWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stores three states in fields before deciding: whether send/receive is processing,
            // whether an upload to the server is running, and whether the file operation has
            // finished.
            sendReceiveFlg = wkaDataField.ToolsEvent.IsProcessing;
            uploadFlg = fileOperation.IsUploadingToServer();
            fileOperationEndFlg = wkaDataField.GetIsFileOperationEndProcess();

            // Closing is deferred if any transfer is still busy or the file operation has not
            // ended. Example: upload running, others idle gives true || … and enters the block.
            // With all idle and file operation ended the close goes ahead.
            if (sendReceiveFlg || uploadFlg || !fileOperationEndFlg)
            {
                Log.Output(LogType.DBG, "DictationModule.MainWindow", "MainWindow_FormClosing", "待機処理開始");

                // uploadCheck is set before Terminate runs, and Terminate runs before the close is
                // cancelled and the window hidden.
                uploadCheck = true;
                Terminate();
                // Cancelling keeps the form object alive. Hide only removes it from view, so
                // StartWaitingProcess can carry on with the form still present.
                e.Cancel = true;
                this.Hide();
                // Begins waiting for the busy work found above. Any later close is handled by that
                // waiting process, not by this handler.
                StartWaitingProcess();
            }

            // This log line is written on both paths, including when the close was just cancelled
            // above.
            Log.Output(LogType.DBG, "DictationModule.MainWindow", "MainWindow_FormClosing", "フォームが閉じるイベント実行");
        }

        /// <summary>
        /// ドロップダウンメニューを表示されていたら、閉じるイベント
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">引数</param>
        private void DropDownCancell(object sender, EventArgs e)
        {
            // Handler for any event that should dismiss the menus. It does not check which
            // dropdown is open.
            Log.Output(LogType.DBG, "DictationModule.MainWindow", "DropDownCancell", "開かれているドロップダウンメニューを閉じるイベント発生");

            // Closes the dropdown of each of the eight top-level menus in turn, from File through
            // Help.
            fileMenuItem.DropDown.Close();
            folderMenuItem.DropDown.Close();
            editMenuItem.DropDown.Close();
            viewMenuItem.DropDown.Close();
            playMenuItem.DropDown.Close();
            toolsMenuItem.DropDown.Close();
            deviceToolStripMenuItem.DropDown.Close();
            helpMenuItem.DropDown.Close();
        }

        /// <summary>
        /// 親メニューが閉じられたとき、子メニューを有効にする。
        /// </summary>
        /// <param name="sender">送信者</param>
        /// <param name="e">シグネチャに合わせてます</param>
        private void MenuItem_DropDownClosed(object sender, System.EventArgs e)
        {
            // The handler can be attached to any menu item. A sender that is not a
            // ToolStripMenuItem is ignored.
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            if (menuItem == null)
            {
                return;
            }
            // Re-enables every menu item below the closed parent, at every nesting level. Items
            // disabled while the menu was open become usable again for the next opening.
            AllItemEnable(menuItem.DropDownItems);
        }

        /// <summary>
        /// メニューコレクションを有効にする。
        /// </summary>
        /// <param name="collection">メニューコレクション</param>
        private void AllItemEnable(ToolStripItemCollection collection)
        {
            // A null collection ends this branch of the recursion without doing anything.
            if (collection == null)
            {
                return;
            }

            ToolStripMenuItem item;

            // Walks the direct children only. Deeper levels are reached through the recursive call
            // at the end of the loop.
            foreach (var obj in collection)
            {
                // Separators carry no enabled state that matters here and are skipped.
                if (obj is ToolStripSeparator)
                {
                    continue;
                }

                // Other item types, such as combo boxes or text boxes hosted in a menu, are
                // neither enabled nor descended into.
                item = obj as ToolStripMenuItem;
                if (item == null)
                {
                    continue;
                }
                item.Enabled = true;
                // A leaf item has no children to visit, so the loop moves on after enabling it.
                if (item.DropDownItems == null ||
                    item.DropDownItems.Count <= 0)
                {
                    continue;
                }
                // Recursion depth equals the menu nesting depth. Example: File with Export holding
                // A and B gives File's children enabled first, then Export's A and B.
                AllItemEnable(item.DropDownItems);
            }
        }
        #endregion

        #region メソッド

        /// <summary>
        /// 状態フォルダコンテキストメニュー変更UIハンドラ
        /// </summary>
        private void dictationTreeView_ChangeFolder()
        {
            // Calls the sort menu's opening handler directly, with the form as sender and empty
            // event args. The same refresh code then runs when the folder changes as when the menu
            // opens.
            sortByMenuItem_DropDownOpening(this, new EventArgs());
        }

        #endregion

        #region メソッド

        /// <summary>
        /// メール起動マスク
        /// </summary>
        private void MailStartControl()
        {
            // Called before mail sending begins. It is paired with MailEndControl, which turns the
            // same button back on.
            Log.Output(LogType.DBG, "DictationModule.MainWindow", "MailStartControl", "メール送信後）メール送信不可イベント発生");
            // Only the send/receive split button is disabled. Other mail buttons keep their state.
            SendRecerveSplitButton.Enabled = false;
        }

        /// <summary>
        /// メール起動有効
        /// </summary>
        private void MailEndControl()
        {
            Log.Output(LogType.DBG, "DictationModule.MainWindow", "MailEndControl", "メール送信後）メール送信有効イベント発生");
            // Restores the button that MailStartControl disabled. Without this call it would stay
            // disabled after the mail is sent.
            SendRecerveSplitButton.Enabled = true;
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// アイコンサイズプロパティ
        /// </summary>
        public IconSize IconSize
        {
            // Returns the stored value as last set. It is not read back from the toolbar images.
            get
            {
                return iconSize;
            }

            set
            {
                // The value is stored before the icons are applied, so ToolItem_Enable and later
                // reads already see the new size.
                iconSize = value;

                // Always applies the small set, whatever the value. ChangeIconSize follows the
                // assignment with SetLargeIcon when the size is Large.
                SetSmallIcon();
                ToolItem_Enable();

                // Height given to an empty toolbar so it keeps a row the same height as a filled
                // one.
                int tbHeight = 0;

                // Small gives 25, matching the small separators' height. Large, or any other
                // value, gives 35, matching the large HotKeyButton height.
                if (iconSize == IconSize.Small)
                {
                    tbHeight = 25;
                }
                else
                {
                    tbHeight = 35;
                }
                // An empty toolbar with AutoSize on would shrink to nothing. AutoSize is therefore
                // turned off and a fixed 5-pixel-wide strip at tbHeight is kept. Example: Large
                // with no items gives 5×35.
                if (StandardToolbar.Items.Count < 1)
                {
                    StandardToolbar.AutoSize = false;
                    StandardToolbar.Size = new System.Drawing.Size(5, tbHeight);
                }
                else
                {
                    // With at least one item the toolbar sizes itself around its buttons again.
                    StandardToolbar.AutoSize = true;
                }
                // Same rule as the standard toolbar, applied to the edit toolbar.
                if (editToolbar.Items.Count < 1)
                {
                    editToolbar.AutoSize = false;
                    editToolbar.Size = new System.Drawing.Size(5, tbHeight);
                }
                else
                {
                    editToolbar.AutoSize = true;
                }
                // Same rule again for the mail toolbar, so all three toolbars share the same
                // empty-height behaviour.
                if (MailToolbar.Items.Count < 1)
                {
                    MailToolbar.AutoSize = false;
                    MailToolbar.Size = new System.Drawing.Size(5, tbHeight);
                }
                else
                {
                    MailToolbar.AutoSize = true;
                }
            }
        }
        #endregion

        #region メソッド

        /// <summary>
        /// ツールバーのコンテキスト作成処理
        /// </summary>
        private void Create_Context()
        {
            // Mirrors the standard toolbar as a context menu. Each labelled button gets an entry,
            // followed by a separator and a reset entry.
            Log.Output(LogType.DBG, "DictationModule.MainWindow", "Create_Context", "ツールバーコンテキストメニュー作成");

            // cnt indexes the entry just added, so it matches only if StandardContext starts
            // empty. Calling this twice would rename the wrong entries. TrainingInit later relies
            // on entries 0–4 being these mirrored buttons.
            int cnt = 0;
            int i;
            // Visits toolbar items in order, so context entries keep the toolbar's order.
            for (i = 0; i < StandardToolbar.Items.Count; i++)
            {
                // ツールバーのボタンコントロールの場合
                if (StandardToolbar.Items[i].Text != "")
                {
                    UnitDebug.Write("MainWindow", "MainWindow", "セパレータ以外だった場合", true, null);
                    // Only items with non-empty Text are copied, which leaves out separators and
                    // unlabelled items. Each new entry takes the button's text and image, and all
                    // of them share StandardContextIvent as their click handler.
                    StandardContext.Items.Add(StandardToolbar.Items[i].Text, StandardToolbar.Items[i].Image, StandardContextIvent);
                    // The entry gets the toolbar button's Name, so the two can be matched by name.
                    StandardContext.Items[cnt].Name = StandardToolbar.Items[i].Name;
                    ToolStripMenuItem tempmenu = (System.Windows.Forms.ToolStripMenuItem)StandardContext.Items[cnt];
                    // Advances only when an entry was added. Example: with toolbar items Button,
                    // Separator, Button, the two buttons become entries 0 and 1.
                    cnt++;
                }

            }
            // Separates the mirrored buttons from the reset entry that follows.
            ToolStripSeparator list = new ToolStripSeparator();
            StandardContext.Items.Add(list);
            // Appends the reset entry last. Its text comes from Glossary by id, and
            // StandardContextReset handles it.
            StandardContext.Items.Add(Glossary.GetString(1144), null, StandardContextReset);
        }


        /// <summary>
        /// メール呼び出し前に設定ファイルからメール設定を行う。
        /// </summary>
        public void SetMailProfile()
        {
        }
        /// <summary>
        /// プロパティを使用してアイコンサイズを変更する
        /// </summary>
        /// <param name="size">アイコンサイズ</param>
        public void ChangeIconSize(IconSize size)
        {
            // The assignment runs the property setter, which applies the small set, refreshes
            // enabled states and fixes empty toolbar heights.
            IconSize = size;
            // Small applies the small set again. Large replaces it with the large set. Any other
            // value leaves the small set from the setter in place.
            switch (size)
            {
                case IconSize.Small:
                    SetSmallIcon();
                    break;
                case IconSize.Large:
                    SetLargeIcon();
                    break;
            }
            // Re-evaluates enabled states after the final image set is in place.
            ToolItem_Enable();
        }
        /// <summary>
        /// 小アイコンをセットする
        /// </summary>
        private void SetSmallIcon()
        {
            //アイコンをセットする
            //ツールバー
            NewDictationButton.Image = Accessor.GetImage("DM_TM_Icon_TB_NewDictation_22");
            // Each image is loaded from Accessor by resource name with the _22 suffix.
            // SetLargeIcon holds the same list with _32 names, so a button added to one list needs
            // the matching entry in the other.
            EditDictationButton.Image = Accessor.GetImage("DM_TM_Icon_TB_EditDictation_22");
            ConvertDictationButton.Image = Accessor.GetImage("DM_TM_Icon_TB_ConvertFileFormat_22");
            StartVoiceRecognitionButton.Image = Accessor.GetImage("DM_TM_Icon_TB_StartVoiceRecognition_22");
            ImportDictationButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Import_22");
            ExportDictationButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Export_22");
            SpritButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Split_22");
            JoinButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Join_22");
            EncryptButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Encrypt_22");
            DecryptButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Decrypt_22");
            openDocumentButton.Image = Accessor.GetImage("DM_TM_Icon_TB_OpenDocumet_22");
            associateDocumentButton.Image = Accessor.GetImage("DM_TM_Icon_TB_AssociateDocument_22");
            removeAssociateDocumentButton.Image = Accessor.GetImage("DM_TM_Icon_TB_RemoveAssosiation_22");
            InsertIndexButton.Image = Accessor.GetImage("DM_TM_Icon_TB_AddIndex_22");
            DeleteIndexButton.Image = Accessor.GetImage("DM_TM_Icon_TB_DeleteIndex_22");
            ViewAllIndexButton.Image = Accessor.GetImage("DM_TM_Icon_TB_ViewIndex_22");
            introscanButton.Image = Accessor.GetImage("DM_TM_Icon_TB_IntroScan_22");
            editJobDataButton.Image = Accessor.GetImage("DM_TM_Icon_TB_EditJobData_22");
            ChangeStatusButton.Image = Accessor.GetImage("DM_TM_Icon_TB_ChangeStatus_22");
            RefreshButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Refresh_22");
            SwichPlaybackButton.Image = Accessor.GetImage("DM_TM_Icon_TB_ViewPlaybackWindow_22");
            //メールツールバー
            CutButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Cut_22");
            // Images for the edit and mail buttons, which are sized below after editToolbar's
            // scaling is set.
            CopyButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Copy_22");
            PasteButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Paste_22");
            DeleteButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Delete_22");
            CopyToFolderButton.Image = Accessor.GetImage("DM_TM_Icon_TB_CopyToFolder_22");
            MoveToFolderButton.Image = Accessor.GetImage("DM_TM_Icon_TB_MoveToFolder_22");
            SubmitEMailSplitButton.Image = Accessor.GetImage("DM_TM_Icon_TB_SubmitEmail_22");
            SubmitFTPButton.Image = Accessor.GetImage("DM_TM_Icon_TB_SubmitFTP_22");
            SendRecerveSplitButton.Image = Accessor.GetImage("DM_TM_Icon_TB_SendReceive_22");

            //20090821 追加
            StandardToolbar.ImageScalingSize = new System.Drawing.Size(22, 22);
            //アイコンサイズ指定
            //ツールバー
            openDocumentButton.Size = new System.Drawing.Size(22, 22);
            // Buttons are sized 23×22 and separators 6×25. The 25 matches the height the IconSize
            // setter gives an empty toolbar in small mode.
            associateDocumentButton.Size = new System.Drawing.Size(22, 22);
            removeAssociateDocumentButton.Size = new System.Drawing.Size(22, 22);
            NewDictationButton.Size = new System.Drawing.Size(23, 22);
            EditDictationButton.Size = new System.Drawing.Size(23, 22);
            ConvertDictationButton.Size = new System.Drawing.Size(23, 22);
            StartVoiceRecognitionButton.Size = new System.Drawing.Size(23, 22);
            toolStripSeparator25.Size = new System.Drawing.Size(6, 25);
            ImportDictationButton.Size = new System.Drawing.Size(23, 22);
            ExportDictationButton.Size = new System.Drawing.Size(23, 22);
            toolStripSeparator26.Size = new System.Drawing.Size(6, 25);
            SpritButton.Size = new System.Drawing.Size(23, 22);
            JoinButton.Size = new System.Drawing.Size(23, 22);
            toolStripSeparator27.Size = new System.Drawing.Size(6, 25);
            EncryptButton.Size = new System.Drawing.Size(23, 22);
            DecryptButton.Size = new System.Drawing.Size(23, 22);
            toolStripSeparator28.Size = new System.Drawing.Size(6, 25);
            openDocumentButton.Size = new System.Drawing.Size(23, 22);
            associateDocumentButton.Size = new System.Drawing.Size(23, 22);
            removeAssociateDocumentButton.Size = new System.Drawing.Size(23, 22);
            toolStripSeparator50.Size = new System.Drawing.Size(6, 25);
            InsertIndexButton.Size = new System.Drawing.Size(23, 22);
            DeleteIndexButton.Size = new System.Drawing.Size(23, 22);
            ViewAllIndexButton.Size = new System.Drawing.Size(23, 22);
            toolStripSeparator30.Size = new System.Drawing.Size(6, 25);
            ChangeStatusButton.Size = new System.Drawing.Size(23, 22);
            toolStripSeparator29.Size = new System.Drawing.Size(6, 25);
            RefreshButton.Size = new System.Drawing.Size(23, 22);
            SwichPlaybackButton.Size = new System.Drawing.Size(23, 22);
            toolStripSeparator31.Size = new System.Drawing.Size(6, 25);
            HotKeyButton.Size = new System.Drawing.Size(23, 22);
            SelectSperkerButton.Size = new System.Drawing.Size(23, 22);

            //20090821 追加
            editToolbar.ImageScalingSize = new System.Drawing.Size(22, 22);
            //メールツールバー
            CopyButton.Size = new System.Drawing.Size(23, 22);
            CutButton.Size = new System.Drawing.Size(23, 22);
            PasteButton.Size = new System.Drawing.Size(23, 22);
            DeleteButton.Size = new System.Drawing.Size(23, 22);
            toolStripSeparator32.Size = new System.Drawing.Size(6, 25);
            CopyToFolderButton.Size = new System.Drawing.Size(23, 22);
            MoveToFolderButton.Size = new System.Drawing.Size(23, 22);
            // The two split buttons are set to 22×22, unlike the 23-wide plain buttons around
            // them.
            SubmitEMailSplitButton.Size = new System.Drawing.Size(22, 22);
            SubmitFTPButton.Size = new System.Drawing.Size(23, 22);
            SendRecerveSplitButton.Size = new System.Drawing.Size(22, 22);

            if (this.SendRecerveSplitButton.DropDownItems != null)
            {
                foreach (var item in this.SendRecerveSplitButton.DropDownItems)
                {
                    ToolStripMenuItem temp = (System.Windows.Forms.ToolStripMenuItem)item;
                }
            }
            //ツールバーボタンのイネーブル管理処理呼び出し
            ToolItem_Enable();

            //変更後の状態でツールバーを再描画させる
            Invalidate();

            // Written after ToolItem_Enable and the repaint request, so the log marks the end of
            // the switch.
            Log.Output(LogType.DBG, "DictationModule.MainWindow", "SetSmallIcon", "アイコンサイズをスモールサイズに変更");
        }
        /// <summary>
        /// 大アイコンをセットする
        /// </summary>
        private void SetLargeIcon()
        {
            //アイコンをセットする
            //ツールバー
            NewDictationButton.Image = Accessor.GetImage("DM_TM_Icon_TB_NewDictation_32");
            // Same button list as SetSmallIcon, loading the _32 resource names instead.
            EditDictationButton.Image = Accessor.GetImage("DM_TM_Icon_TB_EditDictation_32");
            ConvertDictationButton.Image = Accessor.GetImage("DM_TM_Icon_TB_ConvertFileFormat_32");
            StartVoiceRecognitionButton.Image = Accessor.GetImage("DM_TM_Icon_TB_StartVoiceRecognition_32");
            ImportDictationButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Import_32");
            ExportDictationButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Export_32");
            SpritButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Split_32");
            JoinButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Join_32");
            EncryptButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Encrypt_32");
            DecryptButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Decrypt_32");
            openDocumentButton.Image = Accessor.GetImage("DM_TM_Icon_TB_OpenDocumet_32");
            associateDocumentButton.Image = Accessor.GetImage("DM_TM_Icon_TB_AssociateDocument_32");
            removeAssociateDocumentButton.Image = Accessor.GetImage("DM_TM_Icon_TB_RemoveAssosiation_32");
            InsertIndexButton.Image = Accessor.GetImage("DM_TM_Icon_TB_AddIndex_32");
            DeleteIndexButton.Image = Accessor.GetImage("DM_TM_Icon_TB_DeleteIndex_32");
            ViewAllIndexButton.Image = Accessor.GetImage("DM_TM_Icon_TB_ViewIndex_32");
            introscanButton.Image = Accessor.GetImage("DM_TM_Icon_TB_IntroScan_32");
            editJobDataButton.Image = Accessor.GetImage("DM_TM_Icon_TB_EditJobData_32");
            ChangeStatusButton.Image = Accessor.GetImage("DM_TM_Icon_TB_ChangeStatus_32");
            RefreshButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Refresh_32");
            SwichPlaybackButton.Image = Accessor.GetImage("DM_TM_Icon_TB_ViewPlaybackWindow_32");
            //メールツールバー
            CutButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Cut_32");
            // Large images for the edit and mail buttons, matching the small list in order.
            CopyButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Copy_32");
            PasteButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Paste_32");
            DeleteButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Delete_32");
            CopyToFolderButton.Image = Accessor.GetImage("DM_TM_Icon_TB_CopyToFolder_32");
            MoveToFolderButton.Image = Accessor.GetImage("DM_TM_Icon_TB_MoveToFolder_32");
            SubmitEMailSplitButton.Image = Accessor.GetImage("DM_TM_Icon_TB_SubmitEmail_32");
            SubmitFTPButton.Image = Accessor.GetImage("DM_TM_Icon_TB_SubmitFTP_32");
            SendRecerveSplitButton.Image = Accessor.GetImage("DM_TM_Icon_TB_SendReceive_32");

            //20090821 追加
            StandardToolbar.ImageScalingSize = new System.Drawing.Size(32, 32);
            //アイコンサイズ指定
            //ツールバー
            NewDictationButton.Size = new System.Drawing.Size(32, 32);
            // Buttons are sized 32×32 and separators mostly 6×32, matching the 32×32
            // ImageScalingSize set just before.
            EditDictationButton.Size = new System.Drawing.Size(32, 32);
            ConvertDictationButton.Size = new System.Drawing.Size(32, 32);
            StartVoiceRecognitionButton.Size = new System.Drawing.Size(32, 32);
            toolStripSeparator25.Size = new System.Drawing.Size(6, 32);
            ImportDictationButton.Size = new System.Drawing.Size(32, 32);
            ExportDictationButton.Size = new System.Drawing.Size(32, 32);
            toolStripSeparator26.Size = new System.Drawing.Size(6, 32);
            SpritButton.Size = new System.Drawing.Size(32, 32);
            JoinButton.Size = new System.Drawing.Size(32, 32);
            toolStripSeparator27.Size = new System.Drawing.Size(6, 32);
            EncryptButton.Size = new System.Drawing.Size(32, 32);
            DecryptButton.Size = new System.Drawing.Size(32, 32);
            toolStripSeparator28.Size = new System.Drawing.Size(6, 25);
            openDocumentButton.Size = new System.Drawing.Size(32, 32);
            associateDocumentButton.Size = new System.Drawing.Size(32, 32);
            removeAssociateDocumentButton.Size = new System.Drawing.Size(32, 32);
            openDocumentButton.Size = new System.Drawing.Size(32, 32);
            toolStripSeparator50.Size = new System.Drawing.Size(6, 32);
            toolStripSeparator28.Size = new System.Drawing.Size(6, 32);
            InsertIndexButton.Size = new System.Drawing.Size(32, 32);
            DeleteIndexButton.Size = new System.Drawing.Size(32, 32);
            ViewAllIndexButton.Size = new System.Drawing.Size(32, 32);
            toolStripSeparator30.Size = new System.Drawing.Size(6, 32);
            ChangeStatusButton.Size = new System.Drawing.Size(32, 32);
            toolStripSeparator29.Size = new System.Drawing.Size(6, 32);
            RefreshButton.Size = new System.Drawing.Size(32, 32);
            SwichPlaybackButton.Size = new System.Drawing.Size(32, 32);
            toolStripSeparator31.Size = new System.Drawing.Size(6, 32);
            // HotKeyButton is 35 high, which matches the 35 the IconSize setter gives an empty
            // toolbar in large mode.
            HotKeyButton.Size = new System.Drawing.Size(32, 35);
            SelectSperkerButton.Size = new System.Drawing.Size(32, 32);

            //20090821 追加
            editToolbar.ImageScalingSize = new System.Drawing.Size(32, 32);
            //メールツールバー
            CopyButton.Size = new System.Drawing.Size(32, 32);
            // Edit and mail buttons are sized 32×32, including both split buttons.
            CutButton.Size = new System.Drawing.Size(32, 32);
            PasteButton.Size = new System.Drawing.Size(32, 32);
            DeleteButton.Size = new System.Drawing.Size(32, 32);
            toolStripSeparator32.Size = new System.Drawing.Size(6, 32);
            CopyToFolderButton.Size = new System.Drawing.Size(32, 32);
            MoveToFolderButton.Size = new System.Drawing.Size(32, 32);
            SubmitEMailSplitButton.Size = new System.Drawing.Size(32, 32);
            SubmitFTPButton.Size = new System.Drawing.Size(32, 32);
            SendRecerveSplitButton.Size = new System.Drawing.Size(32, 32);

            if (this.SendRecerveSplitButton.DropDownItems != null)
            {
                foreach (var item in this.SendRecerveSplitButton.DropDownItems)
                {
                    ToolStripMenuItem temp = (System.Windows.Forms.ToolStripMenuItem)item;
                }
            }
            //ツールバーボタンのイネーブル管理処理呼び出し
            ToolItem_Enable();

            //変更後の状態でツールバーを再描画させる
            Invalidate();

            // Logs the end of the switch to the large set.
            Log.Output(LogType.DBG, "DictationModule.MainWindow", "SetLargeIcon", "アイコンサイズをラージサイズに変更");
        }
        /// <summary>
        /// コンテキストメニューのイベントハンドラ設定メソッド
        /// </summary>
        private void SetContextMenuHandler()
        {
            // Handlers are stored with plain assignment, not +=, so calling this method again
            // replaces them rather than adding duplicates.
            wkaDataField.ContentsListsGridlines.PlayHandler = new EventHandler(playStopMenuItem_Click);						// 再生/停止
            wkaDataField.ContentsListsGridlines.EditDictationHandler = new EventHandler(EditDictationMenuItem_Click);         // ディクテーション編集
            wkaDataField.ContentsListsGridlines.ConvertDictationHandler = new EventHandler(ConvertDictationMenuItem_Click);       // ファイルコンバート
            wkaDataField.ContentsListsGridlines.StartVoiceRecognitionHandler = new EventHandler(StartVoiceRecognitionMenuItem_Click);       //音声認識開始
            wkaDataField.ContentsListsGridlines.EncryptHandler = new EventHandler(encryptMenuItem_Click);                   // 暗号化
            wkaDataField.ContentsListsGridlines.DecryptHandler = new EventHandler(decryptMenuItem_Click);                   // 暗号解除
            wkaDataField.ContentsListsGridlines.EditJobDataHandler = new EventHandler(editJobDataMenuItem_Click);               // ジョブ情報編集
            wkaDataField.ContentsListsGridlines.SubmitForEmailHandler = new EventHandler(submitForEmailMenuItem_Click);             // メール送信
            wkaDataField.ContentsListsGridlines.SubmitForFTPHandler = new EventHandler(submitForFTPMenuItem_Click);               // サーバに送信
            wkaDataField.ContentsListsGridlines.OpenDocumentHandler = new EventHandler(openDocumentMenuItem_Click);                     // ドキュメントを開く
            wkaDataField.ContentsListsGridlines.AssociateWithDocumenttHandler = new EventHandler(associateWithDocumentMenuItem_Click);           // ドキュメントに関連付ける
            wkaDataField.ContentsListsGridlines.RemoveAssociateWithDocumenttHandler = new EventHandler(removeAssociationWithDocumentMenuItem_Click);       // ドキュメントへの関連解除
            wkaDataField.ContentsListsGridlines.CopyToFolderHandler = new EventHandler(copyToFolderMenuItem_Click);                  // フォルダヘコピー
            wkaDataField.ContentsListsGridlines.MoveToFolderHandler = new EventHandler(moveToFolderMenuItem_Click);                  // フォルダヘ移動
            wkaDataField.ContentsListsGridlines.DeleteHandler = new EventHandler(deleteMenuItem_Click);                     // 削除
            // Restore, StartTranscription and PlayCheck are set to null for both grids, clearing
            // any handler assigned earlier.
            wkaDataField.ContentsListsGridlines.RestoreHandler = null; // 元に戻す
            wkaDataField.ContentsListsGridlines.StartTranscriptionHandler = null; // 文字起こし開始
            wkaDataField.ContentsListsGridlines.ChangeStatusHandler = new EventHandler(changeStatusMenuItem_Click);                 // 状態の変更
            wkaDataField.ContentsListsGridlines.PlayCheckHandler = null;                // 再生メニュヘッドの文字変更
            // The information grid gets the same click methods as the contents grid, so an action
            // chosen from either grid's context menu runs the same code.
            wkaDataField.InformationGridlines.PlayHandler = new EventHandler(playStopMenuItem_Click);                // 再生/停止
            wkaDataField.InformationGridlines.EditDictationHandler = new EventHandler(EditDictationMenuItem_Click);            // ディクテーション編集
            wkaDataField.InformationGridlines.ConvertDictationHandler = new EventHandler(ConvertDictationMenuItem_Click);          // ファイルコンバート
            wkaDataField.InformationGridlines.StartVoiceRecognitionHandler = new EventHandler(StartVoiceRecognitionMenuItem_Click);          //音声認識開始
            wkaDataField.InformationGridlines.EncryptHandler = new EventHandler(encryptMenuItem_Click);                      // 暗号化
            wkaDataField.InformationGridlines.DecryptHandler = new EventHandler(decryptMenuItem_Click);                      // 暗号解除
            wkaDataField.InformationGridlines.EditJobDataHandler = new EventHandler(editJobDataMenuItem_Click);                  // ジョブ情報編集
            wkaDataField.InformationGridlines.SubmitForEmailHandler = new EventHandler(submitForEmailMenuItem_Click);                // メール送信
            wkaDataField.InformationGridlines.SubmitForFTPHandler = new EventHandler(submitForFTPMenuItem_Click);                  // サーバに送信
            wkaDataField.InformationGridlines.OpenDocumentHandler = new EventHandler(openDocumentMenuItem_Click);                        // ドキュメントを開く
            wkaDataField.InformationGridlines.AssociateWithDocumenttHandler = new EventHandler(associateWithDocumentMenuItem_Click);              // ドキュメントに関連付ける
            wkaDataField.InformationGridlines.RemoveAssociateWithDocumenttHandler = new EventHandler(removeAssociationWithDocumentMenuItem_Click);          // ドキュメントへの関連解除
            wkaDataField.InformationGridlines.CopyToFolderHandler = new EventHandler(copyToFolderMenuItem_Click);                     // フォルダヘコピー
            wkaDataField.InformationGridlines.MoveToFolderHandler = new EventHandler(moveToFolderMenuItem_Click);                     // フォルダヘ移動
            wkaDataField.InformationGridlines.DeleteHandler = new EventHandler(deleteMenuItem_Click);                        // 削除
            wkaDataField.InformationGridlines.RestoreHandler = null; // 元に戻す
            wkaDataField.InformationGridlines.StartTranscriptionHandler = null; // 文字起こし開始
            wkaDataField.InformationGridlines.ChangeStatusHandler = new EventHandler(changeStatusMenuItem_Click);                    // 状態の変更
            wkaDataField.InformationGridlines.PlayCheckHandler = null;                // 再生メニュヘッドの文字変更

            // Uses +=, so unlike the grid handlers above, each call to this method adds one more
            // ShortcutRefreshEvent subscription.
            wkaDataField.ToolsEvent.HotkeyRefresh += new EventOperation.HotkeyRefreshEvent(ShortcutRefreshEvent);

            // Logs that both panes' handler tables have been filled.
            Log.Output(LogType.DBG, "DictationModule.MainWindow", "SetContextMenuHandler", "InfomationPane,ContextPaneのイベントハンドラ登録終了");
        }

        private void RestoreToolBar()
        {
        }

        /// <summary>
        /// 前回ウィンドウを閉じた時に保存したOptionManager情報読出し
        /// </summary>
        private void RestoreOptionManagerData()
        {
            // Debug trace marking entry into this method.
            UnitDebug.Write("MainWindow", "RestoreOptionManagerData", "呼ばれた。", true, null);
            // The cell-click and selection-changed callbacks are set by plain assignment, each
            // replacing any earlier callback.
            wkaDataField.CellClickEvent = MainWindow_CellClick;
            wkaDataField.SelectionChangedEvent = MainWindow_SelectionChanged;

            // Calls wkaDataField's own TrainingInit, not this form's method of the same name. It
            // runs after the two callbacks above have been assigned.
            wkaDataField.TrainingInit();
            // Logs that the stored OptionManager information has been read and applied.
            Log.Output(LogType.DBG, "DictationModule.MainWindow", "RestoreOptionManagerData", "OptionManager情報の読み出し終了");
        }
        #endregion
    }
}

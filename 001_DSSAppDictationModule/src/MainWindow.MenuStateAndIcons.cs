/*
 * Switches the main window's toolbars between 22- and 32-pixel icon sets, keeps menu and toolbar
 * state in step, and holds back closing while background work is still running. The IconSize
 * property records the choice in OptionOtherData, reloads images and sizes through SetSmallIcon or
 * SetLargeIcon, and fixes the height of any toolbar left with no items. Create_Context builds the
 * three toolbar context menus from whichever toolbar items have text. SetMailProfile refills the
 * e-mail submit menu and split button from the stored profile list and checks the selected
 * profile. Closing a drop-down re-enables every item in it, nested submenus included.
 */
using System;
using System.Text;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Resources;
using System.Reflection;

using DSS.GUIResourceLib;
using DSS.GUIControlLib;
using DSS.FileOperationLib;

using OptionManagement;

namespace DSS.App.DictationModule
{
	// DSS.Log (a namespace of DSS.dll) would hide the GUIControlLib Log class for this namespace.
	using Log = DSS.GUIControlLib.Log;

	public partial class MainWindow : Form
	{
		/// <summary>
		/// Logs a plain message under the declaring type's name and the method's name, both taken
		/// from the given MethodBase, so the method must have a declaring type.
		/// </summary>
		private void OutputLog(Log.LogType type, System.Reflection.MethodBase method, string message)
		{
			Log.Output(type, method.DeclaringType.Name, method.Name, message);

		}

		/// <summary>
		/// Same as the overload above, but hands a format string and its arguments on to Log.Output
		/// for formatting.
		/// </summary>
		private void OutputLog(Log.LogType type, System.Reflection.MethodBase method, string format, params object[] args)
		{
			Log.Output(type, method.DeclaringType.Name, method.Name, format, args);
		}

		/// <summary>
		/// Same as the first overload, but also passes the exception to Log.Output with the
		/// message.
		/// </summary>
		private void OutputLog(Log.LogType type, System.Reflection.MethodBase method, string message, Exception ex)
		{
			Log.Output(type, method.DeclaringType.Name, method.Name, message, ex);
		}

		#region フォームイベント
		/// <summary>
		/// フォーム閉じイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MainWindow_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Three closing conditions are read and kept in fields: a tools operation is in
			// progress, an upload to the server is running, or the file operation end process has
			// not finished.
			this.sendReceiveFlg = this.wkaDataField.ToolsEvent.IsProcessing;
			this.uploadFlg = this.fileOperation.IsUploadingToServer();
			this.fileOperationEndFlg = this.wkaDataField.GetIsFileOperationEndProcess();

			// Any one of the three is enough to stop the close, for example an idle tools event
			// with an upload still running.
			if (this.sendReceiveFlg == true || this.uploadFlg == true || this.fileOperationEndFlg == false)
			{
				Log.Output(Log.LogType.DEBUG, "DictationModule.MainWindow", "MainWindow_FormClosing", "待機処理開始");

				this.uploadCheck = true;
				
				// Terminate runs first, then e.Cancel keeps the form alive so the waiting process
				// below still has a window to work with.
				this.Terminate();
				e.Cancel = true;
				//アプリが残っているように見えるからhide

				this.Hide();

				// The hidden window is then left to StartWaitingProcess, which is entered only on
				// this cancelled path.
				StartWaitingProcess();
			}

			// Reached whether or not the close was cancelled, so the three toolbar Read calls run
			// on both paths.
			Log.Output(Log.LogType.DEBUG, "DictationModule.MainWindow", "MainWindow_FormClosing", "フォームが閉じるイベント実行");
			ReadStandardToolbarInfo();
			ReadEditToolbarInfo();
			ReadMailToolbarInfo();

		}

		#endregion

		#region ドロップダウンメニュー管理
		/// <summary>
		/// すべてドロップ項目を閉じる。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void DropDownCancell(object sender, System.EventArgs e)
		{
			// Closes all eight top-level drop-downs unconditionally, whichever one is actually
			// open; closing one that is already shut is harmless.
			Log.Output(Log.LogType.DEBUG, "DictationModule.MainWindow", "DropDownCancell", "開かれているドロップダウンメニューを閉じるイベント発生");

			this.fileMenuItem.DropDown.Close();
			this.folderMenuItem.DropDown.Close();
			this.editMenuItem.DropDown.Close();
			this.viewMenuItem.DropDown.Close();
			this.playMenuItem.DropDown.Close();
			this.toolsMenuItem.DropDown.Close();
			this.deviceToolStripMenuItem.DropDown.Close();
			this.helpMenuItem.DropDown.Close();
		}

		/// <summary>
		/// ドロップダウンが閉じられた際に項目を有効化する。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MenuItem_DropDownClosed(object sender, EventArgs e)
		{
			// Only menu items carry DropDownItems, so a sender of any other type leaves the menu
			// as it is.
			ToolStripMenuItem item = sender as ToolStripMenuItem;
			if (item == null) return;
			this.AllItemEnable(item.DropDownItems);
		}

		/// <summary>
		/// すべてのドロップダウンアイテムの有効化する。
		/// （メニューの状態を元に戻す）
		/// </summary>
		/// <param name="collection"></param>
		private void AllItemEnable(ToolStripItemCollection collection)
		{
			// A null collection ends the recursion at once, and an empty one makes the loop below
			// do nothing.
			if (collection == null)
			{
				return;
			}
			// Each entry is checked by type, because a drop-down can hold separators and other
			// ToolStrip items beside menu items.
			foreach (object item in collection)
			{
				if (item is ToolStripSeparator)
				{
					continue;
				}
				// Non-menu items such as text boxes or combo boxes are skipped and keep their
				// current Enabled state.
				ToolStripMenuItem child = item as ToolStripMenuItem;
				if (child == null)
				{
					continue;
				}
				// The item is enabled before its children, then the method recurses, so submenus
				// of any depth are restored; for File > Export > Format, all three levels end up
				// enabled.
				child.Enabled = true;
				if (child.DropDownItems != null && child.DropDownItems.Count > 0)
				{
					AllItemEnable(child.DropDownItems);
				}
			}
		}
		#endregion

		#region DictationTreeView イベント
		/// <summary>
		/// フォルダ切り替えでメニューを搭載しなおす
		/// </summary>
		private void dictationTreeView_ChangeFolder()
		{
			// Reuses the sort menu's opening handler, with the form as sender and empty arguments,
			// so the sort entries are rebuilt for the newly selected folder.
			this.sortByMenuItem_DropDownOpening(this, new EventArgs());
		}
		#endregion

		#region MailControl イベント
		/// <summary>
		/// 【メール送信後）メール送信不可イベント】
		/// </summary>
		private void MailStartControl()
		{
			Log.Output(Log.LogType.DEBUG, "DictationModule.MainWindow", "MailStartControl", "メール送信後）メール送信不可イベント発生");
			// Disables the send/receive split button; MailEndControl below is the matching call
			// that enables it again.
			this.SendRecerveSplitButton.Enabled = false;
		}

		/// <summary>
		/// 【メール送信後）メール送信有効イベント】
		/// </summary>
		private void MailEndControl()
		{
			Log.Output(Log.LogType.DEBUG, "DictationModule.MainWindow", "MailEndControl", "メール送信後）メール送信有効イベント発生");

			// Re-enables the button that MailStartControl disabled.
			this.SendRecerveSplitButton.Enabled = true;
		}
		#endregion

		#region SelectMenu イベント
		/// <summary>
		/// アイコンサイズのチェンジ
		/// </summary>
		public CommonMethods.IconSize IconSize
		{
			get
			{
				return this.iconSize;
			}
			set
			{
				// The backing field is set before any other step, so the getter returns the new
				// value even when OptionOtherData is null and the icons are left unchanged.
				this.iconSize = value;

				// Small is stored as 0 and large as 1 in OptionOtherData.uiIconSize; any other
				// value stores nothing and reloads no images.
				if (value == CommonMethods.IconSize.SMALL)
				{
					if (this.OptionOtherData != null)
					{
						this.OptionOtherData.uiIconSize = 0;
						this.SetSmallIcon();
					}
				}
				else if (value == CommonMethods.IconSize.LARGE)
				{
					if (this.OptionOtherData != null)
					{
						this.OptionOtherData.uiIconSize = 1;
						this.SetLargeIcon();
					}
				}
				// Enabled states are reapplied after the images change, whichever branch ran.
				this.ToolItem_Enable();

				// Any value other than SMALL gets the large height of 35 pixels; SMALL gets 25.
				int toolbarSizeHeight = 0;
				if (this.iconSize == CommonMethods.IconSize.SMALL)
				{
					toolbarSizeHeight = 25;
				}
				else
				{
					toolbarSizeHeight = 35;
				}
				// A toolbar with no items would auto-size to nothing, so it is fixed at 5 pixels
				// wide with the chosen height instead; a toolbar with items goes back to
				// auto-sizing.
				if (this.StandardToolbar.Items.Count < 1)
				{
					this.StandardToolbar.AutoSize = false;
					this.StandardToolbar.Size = new System.Drawing.Size(5, toolbarSizeHeight);
				}
				else
				{
					this.StandardToolbar.AutoSize = true;
				}

				// Same rule for the edit toolbar: with no items and small icons it becomes a 5 by
				// 25 strip.
				if (this.editToolbar.Items.Count < 1)
				{
					this.editToolbar.AutoSize = false;
					this.editToolbar.Size = new System.Drawing.Size(5, toolbarSizeHeight);
				}
				else
				{
					this.editToolbar.AutoSize = true;
				}

				// Same rule for the mail toolbar.
				if (this.MailToolbar.Items.Count < 1)
				{
					this.MailToolbar.AutoSize = false;
					this.MailToolbar.Size = new System.Drawing.Size(5, toolbarSizeHeight);
				}
				else
				{
					this.MailToolbar.AutoSize = true;
				}
			}
		}
		#endregion


		private void Create_Context()
		{
			Log.Output(Log.LogType.DEBUG, "DictationModule.MainWindow", "Create_Context", "ツールバーコンテキストメニュー作成");
			// The index i counts only the context entries added so far, while j walks every
			// toolbar item, because items with empty text are skipped.
			int i = 0;

			for (int j = 0; j < this.StandardToolbar.Items.Count; j++)
			{
				// Items whose Text is empty are not copied. For toolbar items [A, separator, B],
				// j=0 adds A at i=0, j=1 is skipped, and j=2 adds B at i=1.
				if (StandardToolbar.Items[j].Text != "")
				{
					UnitDebug.Write("MainWindow", "MainWindow", "セパレータ以外だった場合", true, null);
					this.StandardContext.Items.Add(this.StandardToolbar.Items[j].Text, this.StandardToolbar.Items[j].Image, StandardContextIvent);
					// The context entry takes the toolbar item's Name, so the shared click handler
					// can tell which toolbar item the entry stands for.
					this.StandardContext.Items[i].Name = this.StandardToolbar.Items[j].Name;
					ToolStripMenuItem item = (ToolStripMenuItem)this.StandardContext.Items[i];
					i++;
				}
			}
			// Items are only appended and never cleared, so each call adds another full set to
			// these menus.
			ToolStripSeparator sparator = new ToolStripSeparator();
			this.StandardContext.Items.Add(sparator);
			// The last entry, with text from Glossary entry 1144, goes to its own reset handler
			// and not to StandardContextIvent.
			this.StandardContext.Items.Add(Glossary.GetString(1144), null, StandardContextReset);

			// The counter restarts at zero because each context menu's entries are indexed from
			// the start of that menu.
			i = 0;

			for (int j = 0; j < this.editToolbar.Items.Count; j++)
			{
				if (editToolbar.Items[j].Text != "")
				{
					UnitDebug.Write("MainWindow", "MainWindow", "セパレータ以外だった場合", true, null);
					this.Editcontext.Items.Add(this.editToolbar.Items[j].Text, this.editToolbar.Items[j].Image, EditContextIvent);
					this.Editcontext.Items[i].Name = this.editToolbar.Items[j].Name;
					ToolStripMenuItem item = (ToolStripMenuItem)this.Editcontext.Items[i];
					i++;
				}
			}
			ToolStripSeparator sparator2 = new ToolStripSeparator();
			this.Editcontext.Items.Add(sparator2);
			this.Editcontext.Items.Add(Glossary.GetString(1144), null, EditContextReset);

			i = 0;
			// Builds the mail toolbar's context menu the same way, with MailcontextIvent for the
			// copied items.
			for (int j = 0; j < this.MailToolbar.Items.Count; j++)
			{
				if (this.MailToolbar.Items[j].Text != "")
				{
					UnitDebug.Write("MainWindow", "MainWindow", "セパレータ以外だった場合", true, null);
					this.Mailcontext.Items.Add(this.MailToolbar.Items[j].Text, this.MailToolbar.Items[j].Image, MailcontextIvent);
					this.Mailcontext.Items[i].Name = this.MailToolbar.Items[j].Name;
					ToolStripMenuItem item = (ToolStripMenuItem)this.Mailcontext.Items[i];
					i++;
				}

			}
			// As with the other two menus, a separator and the Glossary 1144 reset entry close the
			// mail context menu.
			ToolStripSeparator sparator3 = new ToolStripSeparator();
			this.Mailcontext.Items.Add(sparator3);
			this.Mailcontext.Items.Add(Glossary.GetString(1144), null, MailContextReset);
		}

		#region プロファイル
		/// <summary>
		/// プロファイルをセットする
		/// </summary>
		public void SetMailProfile()
		{
			// The profile list is an untyped ArrayList, so its entries are copied into a typed
			// list before the menu is built.
			ArrayList list = null;
			List<CfgMfEmailProfile> cfgMfEmailProfileList = new List<CfgMfEmailProfile>();

			//宛先オプション取得
			this.optionManager = UtilDataManager.GetInstance().OptionManager;
			// The option manager and the profile list both come from the UtilDataManager
			// singleton.
			list = UtilDataManager.GetInstance().CfgMfEmailProfileList;

			// With no list, the method returns before clearing, so the menu and split button keep
			// whatever entries they already had.
			if (list == null)
			{

				Log.Output(Log.LogType.DEBUG, "DictationModule.MainWindow", "SetMailProfile", "OptionManagerに登録されているプロファイルがない");
				return;
			}

			// Each element is cast to CfgMfEmailProfile here, so an element of any other type
			// throws.
			foreach (CfgMfEmailProfile profile in list)
			{
				cfgMfEmailProfileList.Add(profile);
			}
			// Both drop-downs are cleared together so that entry i of each stands for the same
			// profile.
			this.submitForEmailMenuItem.DropDownItems.Clear();
			this.SubmitEMailSplitButton.DropDownItems.Clear();

			// Every profile adds one entry to the menu and one to the split button, each with
			// submitForEmailMenuItem_Click as its handler, so the two stay index-aligned.
			for (int i = 0; i < cfgMfEmailProfileList.Count; i++)
			{
				//メニュー項目、メールツールバーの項目を設定

				this.submitForEmailMenuItem.DropDownItems.Add((string)cfgMfEmailProfileList[i].strProfileName.Clone(), null, submitForEmailMenuItem_Click);
				this.SubmitEMailSplitButton.DropDownItems.Add((string)cfgMfEmailProfileList[i].strProfileName.Clone(), null, submitForEmailMenuItem_Click);

				// The profile whose id matches OptionOtherData.uiSendViaEmailProfile is checked in
				// both places. Several matching profiles would all be checked, and no match leaves
				// every entry unchecked.
				if (cfgMfEmailProfileList[i].uiProfileId == this.OptionOtherData.uiSendViaEmailProfile)
				{
					ToolStripMenuItem itemfile = this.submitForEmailMenuItem.DropDownItems[i] as ToolStripMenuItem;
					ToolStripMenuItem itemEmail = this.SubmitEMailSplitButton.DropDownItems[i] as ToolStripMenuItem;
					// If either entry at index i is not a menu item, the method returns here,
					// which skips the remaining profiles and the profile-change notification
					// below.
					if (itemfile == null || itemEmail == null)
					{
						return;
					}
					itemfile.Checked = true;
					itemEmail.Checked = true;
				}
			}

			// Runs only after the loop has finished without an early return.
			ToolsEvent_SelectProfileChange();
		}
		#endregion

		/// <summary>
		/// アイコンサイズを変更する
		/// </summary>
		/// <param name="size"></param>
		public void ChangeIconSize(CommonMethods.IconSize size)
		{
			// The setter stores the size, updates OptionOtherData and toolbar heights, and loads
			// icons only when OptionOtherData exists.
			this.IconSize = size;
			// This switch loads the icon set again without the OptionOtherData check, so images
			// change even when the setter skipped them; values other than SMALL or LARGE leave the
			// images unchanged.
			switch (size)
			{
				case CommonMethods.IconSize.SMALL:
					this.SetSmallIcon();
					break;
				case CommonMethods.IconSize.LARGE:
					this.SetLargeIcon();
					break;
			}
			this.ToolItem_Enable();
		}

		/// <summary>
		/// Loads the _22 image set and sizes most buttons at 23 by 22 and separators at 6 by 25.
		/// Both toolbars scale images to 22 by 22, so each resource is drawn at its native size.
		/// </summary>
		private void SetSmallIcon()
		{
			//メインメニューのアイコン
			this.NewDictationButton.Image = Accessor.GetImage("DM_TM_Icon_TB_NewDictation_22");
			this.EditDictationButton.Image = Accessor.GetImage("DM_TM_Icon_TB_EditDictation_22");
			this.ConvertDictationButton.Image = Accessor.GetImage("DM_TM_Icon_TB_ConvertFileFormat_22");
			this.StartVoiceRecognitionButton.Image = Accessor.GetImage("DM_TM_Icon_TB_StartVoiceRecognition_22");
			this.ImportDictationButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Import_22");
			this.ExportDictationButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Export_22");
			this.SpritButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Split_22");
			this.JoinButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Join_22");
			this.EncryptButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Encrypt_22");
			this.DecryptButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Decrypt_22");
            //資料表示
            this.openDocumentButton.Image = Accessor.GetImage("DM_TM_Icon_TB_OpenDocumet_22");
            //資料関連づけ
            this.associateDocumentButton.Image = Accessor.GetImage("DM_TM_Icon_TB_AssociateDocument_22");
            //資料関連づけ解除
            this.removeAssociateDocumentButton.Image = Accessor.GetImage("DM_TM_Icon_TB_RemoveAssosiation_22");
			this.InsertIndexButton.Image = Accessor.GetImage("DM_TM_Icon_TB_AddIndex_22");
			this.DeleteIndexButton.Image = Accessor.GetImage("DM_TM_Icon_TB_DeleteIndex_22");
			this.ViewAllIndexButton.Image = Accessor.GetImage("DM_TM_Icon_TB_ViewIndex_22");
			this.introscanButton.Image = Accessor.GetImage("DM_TM_Icon_TB_IntroScan_22");
			this.editJobDataButton.Image = Accessor.GetImage("DM_TM_Icon_TB_EditJobData_22");
			//ステータス変更
			this.ChangeStatusButton.Image = Accessor.GetImage("DM_TM_Icon_TB_ChangeStatus_22");
			this.RefreshButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Refresh_22");
			this.SwichPlaybackButton.Image = Accessor.GetImage("DM_TM_Icon_TB_ViewPlaybackWindow_22");
			//編集メニューのアイコン
			this.CutButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Cut_22");
			this.CopyButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Copy_22");
			this.PasteButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Paste_22");
			this.DeleteButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Delete_22");
			this.CopyToFolderButton.Image = Accessor.GetImage("DM_TM_Icon_TB_CopyToFolder_22");
			this.MoveToFolderButton.Image = Accessor.GetImage("DM_TM_Icon_TB_MoveToFolder_22");
			//メールメニュー
			this.SubmitEMailSplitButton.Image = Accessor.GetImage("DM_TM_Icon_TB_SubmitEmail_22");
			this.SubmitFTPButton.Image = Accessor.GetImage("DM_TM_Icon_TB_SubmitFTP_22");
			this.SendRecerveSplitButton.Image = Accessor.GetImage("DM_TM_Icon_TB_SendReceive_22");

			// ImageScalingSize sets the size each item's image is drawn at, so it has to match the
			// _22 resources loaded above.
			this.StandardToolbar.ImageScalingSize = new System.Drawing.Size(22, 22);
			this.openDocumentButton.Size = new System.Drawing.Size(22, 22);
            this.associateDocumentButton.Size = new System.Drawing.Size(22, 22);
            this.removeAssociateDocumentButton.Size = new System.Drawing.Size(22, 22);
			this.NewDictationButton.Size = new System.Drawing.Size(23, 22);
			this.EditDictationButton.Size = new System.Drawing.Size(23, 22);
			this.ConvertDictationButton.Size = new System.Drawing.Size(23, 22);
			this.StartVoiceRecognitionButton.Size = new System.Drawing.Size(23, 22);
			// Separators are 6 wide and 25 tall, the same height the IconSize setter gives an
			// empty toolbar with small icons.
			this.toolStripSeparator25.Size = new System.Drawing.Size(6, 25);
			this.ImportDictationButton.Size = new System.Drawing.Size(23, 22);
			this.ExportDictationButton.Size = new System.Drawing.Size(23, 22);
			this.toolStripSeparator26.Size = new System.Drawing.Size(6, 25);
			this.SpritButton.Size = new System.Drawing.Size(23, 22);
			this.JoinButton.Size = new System.Drawing.Size(23, 22);
			this.toolStripSeparator27.Size = new System.Drawing.Size(6, 25);
			this.EncryptButton.Size = new System.Drawing.Size(23, 22);
			this.DecryptButton.Size = new System.Drawing.Size(23, 22);
			this.toolStripSeparator28.Size = new System.Drawing.Size(6, 25);

			this.openDocumentButton.Size = new System.Drawing.Size(23, 22);
            this.associateDocumentButton.Size = new System.Drawing.Size(23, 22);
            this.removeAssociateDocumentButton.Size = new System.Drawing.Size(23, 22);
			this.toolStripSeparator50.Size = new System.Drawing.Size(6, 25);
			this.InsertIndexButton.Size = new System.Drawing.Size(23, 22);
			this.DeleteIndexButton.Size = new System.Drawing.Size(23, 22);
			this.ViewAllIndexButton.Size = new System.Drawing.Size(23, 22);
			this.toolStripSeparator30.Size = new System.Drawing.Size(6, 25);
			this.ChangeStatusButton.Size = new System.Drawing.Size(23, 22);
			this.toolStripSeparator29.Size = new System.Drawing.Size(6, 25);
			this.RefreshButton.Size = new System.Drawing.Size(23, 22);
			this.SwichPlaybackButton.Size = new System.Drawing.Size(23, 22);
			this.toolStripSeparator31.Size = new System.Drawing.Size(6, 25);
			this.HotKeyButton.Size = new System.Drawing.Size(23, 22);
			this.SelectSperkerButton.Size = new System.Drawing.Size(23, 22);

			this.editToolbar.ImageScalingSize = new System.Drawing.Size(22, 22);
			this.CopyButton.Size = new System.Drawing.Size(23, 22);
			this.CutButton.Size = new System.Drawing.Size(23, 22);
			this.PasteButton.Size = new System.Drawing.Size(23, 22);
			this.DeleteButton.Size = new System.Drawing.Size(23, 22);
			this.toolStripSeparator32.Size = new System.Drawing.Size(6, 25);
			this.CopyToFolderButton.Size = new System.Drawing.Size(23, 22);
			this.MoveToFolderButton.Size = new System.Drawing.Size(23, 22);

			this.SubmitEMailSplitButton.Size = new System.Drawing.Size(22, 22);
			this.SubmitFTPButton.Size = new System.Drawing.Size(23, 22);
			this.SendRecerveSplitButton.Size = new System.Drawing.Size(22, 22);
			if (this.SendRecerveSplitButton.DropDownItems != null)
			{
				foreach (Object item in this.SendRecerveSplitButton.DropDownItems)
				{
					ToolStripMenuItem child = (ToolStripMenuItem)item;
				}
			}
			// Enabled states are reapplied after the images and sizes change, and Invalidate asks
			// for a repaint of the form.
			this.ToolItem_Enable();
			this.Invalidate();

			Log.Output(Log.LogType.DEBUG, "DictationModule.MainWindow", "SetSmallIcon", "アイコンサイズをスモールサイズに変更");

		}

		/// <summary>
		/// Loads the _32 image set and sizes most buttons and the two toolbars' image scaling at 32
		/// by 32, with separators 6 by 32.
		/// </summary>
		private void SetLargeIcon()
		{
			//メインメニュー
			this.NewDictationButton.Image = Accessor.GetImage("DM_TM_Icon_TB_NewDictation_32");
			this.EditDictationButton.Image = Accessor.GetImage("DM_TM_Icon_TB_EditDictation_32");
			this.ConvertDictationButton.Image = Accessor.GetImage("DM_TM_Icon_TB_ConvertFileFormat_32");
			this.StartVoiceRecognitionButton.Image = Accessor.GetImage("DM_TM_Icon_TB_StartVoiceRecognition_32");
			this.ImportDictationButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Import_32");
			this.ExportDictationButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Export_32");
			this.SpritButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Split_32");
			this.JoinButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Join_32");
			this.EncryptButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Encrypt_32");
			this.DecryptButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Decrypt_32");
            //資料表示
            this.openDocumentButton.Image = Accessor.GetImage("DM_TM_Icon_TB_OpenDocumet_32");
            //資料関連づけ
            this.associateDocumentButton.Image = Accessor.GetImage("DM_TM_Icon_TB_AssociateDocument_32");
            //資料関連づけ解除
            this.removeAssociateDocumentButton.Image = Accessor.GetImage("DM_TM_Icon_TB_RemoveAssosiation_32");
			this.InsertIndexButton.Image = Accessor.GetImage("DM_TM_Icon_TB_AddIndex_32");
			this.DeleteIndexButton.Image = Accessor.GetImage("DM_TM_Icon_TB_DeleteIndex_32");
			this.ViewAllIndexButton.Image = Accessor.GetImage("DM_TM_Icon_TB_ViewIndex_32");
			this.introscanButton.Image = Accessor.GetImage("DM_TM_Icon_TB_IntroScan_32");
			this.editJobDataButton.Image = Accessor.GetImage("DM_TM_Icon_TB_EditJobData_32");
			//ステータス変更
			this.ChangeStatusButton.Image = Accessor.GetImage("DM_TM_Icon_TB_ChangeStatus_32");
			this.RefreshButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Refresh_32");
			this.SwichPlaybackButton.Image = Accessor.GetImage("DM_TM_Icon_TB_ViewPlaybackWindow_32");
			//編集メニュー
			this.CutButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Cut_32");
			this.CopyButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Copy_32");
			this.PasteButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Paste_32");
			this.DeleteButton.Image = Accessor.GetImage("DM_TM_Icon_TB_Delete_32");
			this.CopyToFolderButton.Image = Accessor.GetImage("DM_TM_Icon_TB_CopyToFolder_32");
			this.MoveToFolderButton.Image = Accessor.GetImage("DM_TM_Icon_TB_MoveToFolder_32");
			//電子メールメニュー
			this.SubmitEMailSplitButton.Image = Accessor.GetImage("DM_TM_Icon_TB_SubmitEmail_32");
			this.SubmitFTPButton.Image = Accessor.GetImage("DM_TM_Icon_TB_SubmitFTP_32");
			this.SendRecerveSplitButton.Image = Accessor.GetImage("DM_TM_Icon_TB_SendReceive_32");

			// ImageScalingSize is 32 by 32 here so the _32 resources are drawn at full size and
			// not scaled down to the small size.
			this.StandardToolbar.ImageScalingSize = new System.Drawing.Size(32, 32);
			this.NewDictationButton.Size = new System.Drawing.Size(32, 32);
			this.EditDictationButton.Size = new System.Drawing.Size(32, 32);
			this.ConvertDictationButton.Size = new System.Drawing.Size(32, 32);
			this.StartVoiceRecognitionButton.Size = new System.Drawing.Size(32, 32);
			this.toolStripSeparator25.Size = new System.Drawing.Size(6, 32);
			this.ImportDictationButton.Size = new System.Drawing.Size(32, 32);
			this.ExportDictationButton.Size = new System.Drawing.Size(32, 32);
			this.toolStripSeparator26.Size = new System.Drawing.Size(6, 32);
			this.SpritButton.Size = new System.Drawing.Size(32, 32);
			this.JoinButton.Size = new System.Drawing.Size(32, 32);
			this.toolStripSeparator27.Size = new System.Drawing.Size(6, 32);
			this.EncryptButton.Size = new System.Drawing.Size(32, 32);
			this.DecryptButton.Size = new System.Drawing.Size(32, 32);
			this.toolStripSeparator28.Size = new System.Drawing.Size(6, 25);

			this.openDocumentButton.Size = new System.Drawing.Size(32, 32);
            this.associateDocumentButton.Size = new System.Drawing.Size(32, 32);
            this.removeAssociateDocumentButton.Size = new System.Drawing.Size(32, 32);
			this.openDocumentButton.Size = new System.Drawing.Size(32, 32);
			this.toolStripSeparator50.Size = new System.Drawing.Size(6, 32);
			// toolStripSeparator28 is first set to 6 by 25 above and then to 6 by 32 here, and the
			// later assignment is the one that stays.
			this.toolStripSeparator28.Size = new System.Drawing.Size(6, 32);
			this.InsertIndexButton.Size = new System.Drawing.Size(32, 32);
			this.DeleteIndexButton.Size = new System.Drawing.Size(32, 32);
			this.ViewAllIndexButton.Size = new System.Drawing.Size(32, 32);
			this.toolStripSeparator30.Size = new System.Drawing.Size(6, 32);
			this.ChangeStatusButton.Size = new System.Drawing.Size(32, 32);
			this.toolStripSeparator29.Size = new System.Drawing.Size(6, 32);
			this.RefreshButton.Size = new System.Drawing.Size(32, 32);
			this.SwichPlaybackButton.Size = new System.Drawing.Size(32, 32);
			this.toolStripSeparator31.Size = new System.Drawing.Size(6, 32);
			this.HotKeyButton.Size = new System.Drawing.Size(32, 35);
			this.SelectSperkerButton.Size = new System.Drawing.Size(32, 32);

			this.editToolbar.ImageScalingSize = new System.Drawing.Size(32, 32);
			this.CopyButton.Size = new System.Drawing.Size(32, 32);
			this.CutButton.Size = new System.Drawing.Size(32, 32);
			this.PasteButton.Size = new System.Drawing.Size(32, 32);
			this.DeleteButton.Size = new System.Drawing.Size(32, 32);
			this.toolStripSeparator32.Size = new System.Drawing.Size(6, 32);
			this.CopyToFolderButton.Size = new System.Drawing.Size(32, 32);
			this.MoveToFolderButton.Size = new System.Drawing.Size(32, 32);

			this.SubmitEMailSplitButton.Size = new System.Drawing.Size(32, 32);
			this.SubmitFTPButton.Size = new System.Drawing.Size(32, 32);
			this.SendRecerveSplitButton.Size = new System.Drawing.Size(32, 32);
			if (this.SendRecerveSplitButton.DropDownItems != null)
			{
				foreach (Object item in this.SendRecerveSplitButton.DropDownItems)
				{
					ToolStripMenuItem child = (ToolStripMenuItem)item;
				}
			}
			// As in SetSmallIcon, enabled states are reapplied after the images and sizes change,
			// before the repaint.
			this.ToolItem_Enable();

			this.Invalidate();

			Log.Output(Log.LogType.DEBUG, "DictationModule.MainWindow", "SetLargeIcon", "アイコンサイズをラージサイズに変更");
		}
	}
}

/*
 * Rebuilds the dictation main window's three toolbars (standard, e-mail/FTP and edit) from the
 * user's saved main-window settings. For each button, a flag in the settings decides two things:
 * whether the button is visible, and whether its entry in that toolbar's context menu is checked.
 * Each visible button is added, with its stored order value, to one shared list. That list is
 * handed to CommonMethods.RealizeToolButton once per toolbar and then cleared for the next
 * toolbar. Finally each toolbar's sizing is set from the icon size and from whether it ended up
 * with any items, and any exception is logged rather than rethrown.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Security.Permissions;

using OptionManagement;
using DSS.GUIControlLib;


namespace DSS.App.DictationModule
{
	// DSS.Log (a namespace of DSS.dll) would hide the GUIControlLib Log class for this namespace.
	using Log = DSS.GUIControlLib.Log;

	public partial class MainWindow : System.Windows.Forms.Form
	{
		/// <summary>
		/// Applies the saved toolbar layout to this form's buttons and context menus. The settings
		/// come from the UtilDataManager singleton, not from parameters, so they must be loaded
		/// before this runs. The method returns nothing and reports problems only through the log.
		/// </summary>
		private void RestoreToolBar()
		{
			// The settings lookup, every button change and every context-menu cast sit inside this
			// try block. An exception at any step therefore skips all remaining steps but never
			// reaches the caller.
			try
			{
				// The UnitDebug.Write calls throughout only trace entry and which branch was
				// taken. Nothing below reads their results.
				UnitDebug.Write("DMMainWindow", "RestoreToolBar", "コールされた", true, null);

				UsrWcMainWindow MW = null;
				// UserMainWindow carries the three setting groups used below, one per toolbar:
				// clsTbStandard, clsTbEmailFtp and clsTbEdit. Each button has a visibility flag
				// and a matching Order value in its group.
				MW = DSS.GUIControlLib.UtilDataManager.GetInstance().UserMainWindow;

				// A null result means no main-window settings are available. Returning here leaves
				// every button's visibility, every menu check and every toolbar size exactly as it
				// was before the call.
				if (MW == null)
				{
					Log.Output(Log.LogType.ERROR, "DictationModule.MainWindow", "RestoreToolBar", "メインウィンドウ情報(XML)が取得できない");
					return;
				}
				// This FLOW entry is written only once the settings were found, marking the start
				// of the rewrite.
				Log.Output(Log.LogType.FLOW, "DictationModule.MainWindow", "RestoreToolBar", "ツールバー情報書き換え");

				// One list serves all three toolbars. It gathers the visible buttons of one
				// toolbar, is passed with that toolbar to RealizeToolButton, and is then cleared
				// before the next group starts. A button whose flag is not 1 is never added, so
				// RealizeToolButton never receives it.
				System.Collections.Generic.List<System.Windows.Forms.ToolStripItem> theArrayList = new System.Collections.Generic.List<System.Windows.Forms.ToolStripItem>();

				//-----------NewDictation---------------------------------
				if (MW.clsTbStandard.uiNewDictasion == 1)
				{
					// Only the exact value 1 counts as shown; 0, 2 or any other value takes the
					// else branch. For example, uiNewDictasion = 1 makes NewDictationButton
					// visible, queues it with uiNewDictasionOrder and checks StandardContext item
					// 0. uiNewDictasion = 0 hides the button, unchecks item 0 and leaves the list
					// untouched.
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのNewDIctationの状態が表示状態の場合　条件分岐チェック", true, null);

					// StandardContext items are addressed by position. Item 0 belongs to New
					// Dictation, item 1 to Edit Dictation, and so on in the order of these blocks,
					// up to item 22 for Select Speaker. Inserting or reordering menu items without
					// changing these indices would tie a flag to the wrong menu entry.
					NewDictationButton.Visible = true;
					// The order value is not checked or adjusted here. It is passed unchanged to
					// SetToolButtonIndex together with the shared list and the button.
					CommonMethods.SetToolButtonIndex(theArrayList, NewDictationButton, MW.clsTbStandard.uiNewDictasionOrder);
					((ToolStripMenuItem)StandardContext.Items[0]).Checked = true;
				}
				else
				{
					// A hidden button is only made invisible and unchecked. Because it is not
					// queued, it takes no place in the order handed to RealizeToolButton for this
					// toolbar.
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのNewDIctationの状態が非表示状態の場合　条件分岐チェック", true, null);

					// Each context-menu item is cast to ToolStripMenuItem. If the item at that
					// position is another kind of ToolStripItem, the cast throws
					// InvalidCastException. If the menu has fewer items than the index, the
					// collection throws ArgumentOutOfRangeException. Either way the catch logs it,
					// and every later button and toolbar keeps its previous state.
					NewDictationButton.Visible = false;
					((ToolStripMenuItem)StandardContext.Items[0]).Checked = false;
				}

				//----------EditDictasion---------------------
				if (MW.clsTbStandard.uiEditDictasion == 1)
				{
					// This and every later block repeat the New Dictation pattern with the next
					// context-menu index: flag 1 shows, checks and queues; any other value hides
					// and unchecks.
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのEditDictasionの状態が表示状態の場合　条件分岐チェック", true, null);
					EditDictationButton.Visible = true;
					CommonMethods.SetToolButtonIndex(theArrayList, EditDictationButton, MW.clsTbStandard.uiEditDictasionOrder);
					((ToolStripMenuItem)StandardContext.Items[1]).Checked = true;

				}
				else
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのEditDictasionの状態が非表示状態の場合　条件分岐チェック", true, null);
					EditDictationButton.Visible = false;
					((ToolStripMenuItem)StandardContext.Items[1]).Checked = false;
				}


				//---------ConvertDictasion-----------------
				if (MW.clsTbStandard.uiConvertDictasion == 1)
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのConvertDictasionの状態が表示状態の場合　条件分岐チェック", true, null);
					ConvertDictationButton.Visible = true;
					CommonMethods.SetToolButtonIndex(theArrayList, ConvertDictationButton, MW.clsTbStandard.uiConvertDictasionOrder);
					((ToolStripMenuItem)StandardContext.Items[2]).Checked = true;
				}
				else
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのConvertDictasionの状態が非表示状態の場合　条件分岐チェック", true, null);
					ConvertDictationButton.Visible = false;
					((ToolStripMenuItem)StandardContext.Items[2]).Checked = false;
				}


				//---------StartVoiceRecognition---------
				if (MW.clsTbStandard.uiStartVoiceRecognition == 1)
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのStartVoiceRecognitionの状態が表示状態の場合　条件分岐チェック", true, null);

					StartVoiceRecognitionButton.Visible = true;
					CommonMethods.SetToolButtonIndex(theArrayList, StartVoiceRecognitionButton, MW.clsTbStandard.uiStartVoiceRecognitionOrder);
					((ToolStripMenuItem)StandardContext.Items[3]).Checked = true;
				}
				else
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのStartVoiceRecognitionの状態が非表示状態の場合　条件分岐チェック", true, null);

					StartVoiceRecognitionButton.Visible = false;
					((ToolStripMenuItem)StandardContext.Items[3]).Checked = false;
				}


				//-----------ImportDictasion------------
				if (MW.clsTbStandard.uiImportDictasion == 1)
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのImportDictasionの状態が表示状態の場合　条件分岐チェック", true, null);

					ImportDictationButton.Visible = true;
					((ToolStripMenuItem)StandardContext.Items[4]).Checked = true;
					// Here the menu item is checked before the button is queued, the reverse of
					// the earlier blocks. Both steps still happen only when the flag is 1.
					CommonMethods.SetToolButtonIndex(theArrayList, ImportDictationButton, MW.clsTbStandard.uiImportDictasionOrder);
				}
				else
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのImportDictasionの状態が非表示状態の場合　条件分岐チェック", true, null);

					ImportDictationButton.Visible = false;
					((ToolStripMenuItem)StandardContext.Items[4]).Checked = false;
				}


				//-------------ExportDictasion---------------
				if (MW.clsTbStandard.uiExportDictasion == 1)
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのExportDictasion の状態が表示状態の場合　条件分岐チェック", true, null);
					ExportDictationButton.Visible = true;
					((ToolStripMenuItem)StandardContext.Items[5]).Checked = true;
					CommonMethods.SetToolButtonIndex(theArrayList, ExportDictationButton, MW.clsTbStandard.uiExportDictasionOrder);
				}
				else
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのExportDictasion の状態が非表示状態の場合　条件分岐チェック", true, null);
					((ToolStripMenuItem)StandardContext.Items[5]).Checked = false;
					ExportDictationButton.Visible = false;
				}


				//-------------Split--------------------
				if (MW.clsTbStandard.uiSplit == 1)
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのSplitの状態が表示状態の場合　条件分岐チェック", true, null);
					SpritButton.Visible = true;
					((ToolStripMenuItem)StandardContext.Items[6]).Checked = true;
					CommonMethods.SetToolButtonIndex(theArrayList, SpritButton, MW.clsTbStandard.uiSplitOrder);
				}
				else
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのSplitの状態が非表示状態の場合　条件分岐チェック", true, null);
					((ToolStripMenuItem)StandardContext.Items[6]).Checked = false;
					SpritButton.Visible = false;
				}


				//-----------------Join---------------
				if (MW.clsTbStandard.uiJoin == 1)
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのJoinの状態が表示状態の場合　条件分岐チェック", true, null);
					JoinButton.Visible = true;
					((ToolStripMenuItem)StandardContext.Items[7]).Checked = true;
					CommonMethods.SetToolButtonIndex(theArrayList, JoinButton, MW.clsTbStandard.uiJoinOrder);
				}
				else
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのJoinの状態が非表示状態の場合　条件分岐チェック", true, null);
					((ToolStripMenuItem)StandardContext.Items[7]).Checked = false;
					JoinButton.Visible = false;
				}


				//-------------------Encrypt-------------
				if (MW.clsTbStandard.uiEncrypt == 1)
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのEncryptの状態が表示状態の場合　条件分岐チェック", true, null);
					EncryptButton.Visible = true;
					((ToolStripMenuItem)StandardContext.Items[8]).Checked = true;
					CommonMethods.SetToolButtonIndex(theArrayList, EncryptButton, MW.clsTbStandard.uiEncryptOrder);
				}
				else
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのEncryptの状態が非表示状態の場合　条件分岐チェック", true, null);
					((ToolStripMenuItem)StandardContext.Items[8]).Checked = false;
					EncryptButton.Visible = false;
				}


				//-------------Decrypt----------------
				if (MW.clsTbStandard.uiDecrypt == 1)
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのDecryptの状態が表示状態の場合　条件分岐チェック", true, null);
					DecryptButton.Visible = true;
					((ToolStripMenuItem)StandardContext.Items[9]).Checked = true;
					CommonMethods.SetToolButtonIndex(theArrayList, DecryptButton, MW.clsTbStandard.uiDecryptOrder);
				}
				else
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのDecryptの状態が非表示状態の場合　条件分岐チェック", true, null);
					((ToolStripMenuItem)StandardContext.Items[9]).Checked = false;
					DecryptButton.Visible = false;
				}


				//-----OpenDocument--------------------------
				if (MW.clsTbStandard.uiOpenDocument == 1)
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのDecryptの状態が表示状態の場合　条件分岐チェック", true, null);
					openDocumentButton.Visible = true;
					((ToolStripMenuItem)StandardContext.Items[10]).Checked = true;
					CommonMethods.SetToolButtonIndex(theArrayList, openDocumentButton, MW.clsTbStandard.uiOpenDocumentOrder);
				}
				else
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのDecryptの状態が非表示状態の場合　条件分岐チェック", true, null);
					((ToolStripMenuItem)StandardContext.Items[10]).Checked = false;
					openDocumentButton.Visible = false;
				}


				//---------------AssociateDocument--------------
				if (MW.clsTbStandard.uiAssociateWithDocument == 1)
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのDecryptの状態が表示状態の場合　条件分岐チェック", true, null);
					associateDocumentButton.Visible = true;
					((ToolStripMenuItem)StandardContext.Items[11]).Checked = true;
					CommonMethods.SetToolButtonIndex(theArrayList, associateDocumentButton, MW.clsTbStandard.uiAssociateWithDocumentOrder);
				}
				else
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのDecryptの状態が非表示状態の場合　条件分岐チェック", true, null);
					((ToolStripMenuItem)StandardContext.Items[11]).Checked = false;
					associateDocumentButton.Visible = false;
				}


				//-------RemoveAssociationWithDocument-------
				if (MW.clsTbStandard.uiRemoveAssociationWithDocument == 1)
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのDecryptの状態が表示状態の場合　条件分岐チェック", true, null);
					removeAssociateDocumentButton.Visible = true;
					((ToolStripMenuItem)StandardContext.Items[12]).Checked = true;
					CommonMethods.SetToolButtonIndex(theArrayList, removeAssociateDocumentButton, MW.clsTbStandard.uiRemoveAssociationWithDocumentOrder);
				}
				else
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのDecryptの状態が非表示状態の場合　条件分岐チェック", true, null);
					((ToolStripMenuItem)StandardContext.Items[12]).Checked = false;
					removeAssociateDocumentButton.Visible = false;
				}


				//--------InsertIndexMark------------------
				if (MW.clsTbStandard.uiInsertIndexMark == 1)
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのInsertIndexMarkの状態が表示状態の場合　条件分岐チェック", true, null);
					InsertIndexButton.Visible = true;
					((ToolStripMenuItem)StandardContext.Items[13]).Checked = true;
					CommonMethods.SetToolButtonIndex(theArrayList, InsertIndexButton, MW.clsTbStandard.uiInsertIndexMarkOrder);
				}
				else
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのInsertIndexMarkの状態が非表示状態の場合　条件分岐チェック", true, null);
					((ToolStripMenuItem)StandardContext.Items[13]).Checked = false;
					InsertIndexButton.Visible = false;
				}


				//---------deleteIndexMark-----------------
				if (MW.clsTbStandard.uiDeleteIndexMark == 1)
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのDeleteIndexMarkの状態が表示状態の場合　条件分岐チェック", true, null);
					DeleteIndexButton.Visible = true;
					((ToolStripMenuItem)StandardContext.Items[14]).Checked = true;
					CommonMethods.SetToolButtonIndex(theArrayList, DeleteIndexButton, MW.clsTbStandard.uiDeleteIndexMarkOrder);
				}
				else
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのDeleteIndexMarkの状態が表示状態の場合　条件分岐チェック", true, null);

					((ToolStripMenuItem)StandardContext.Items[14]).Checked = false;
					DeleteIndexButton.Visible = false;
				}


				//----------ViewAllIndexMarker-------------
				if (MW.clsTbStandard.uiViewAllIndexMark == 1)
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのView_allIndexMarkの状態が表示状態の場合　条件分岐チェック", true, null);
					ViewAllIndexButton.Visible = true;
					((ToolStripMenuItem)StandardContext.Items[15]).Checked = true;
					CommonMethods.SetToolButtonIndex(theArrayList, ViewAllIndexButton, MW.clsTbStandard.uiViewAllIndexMarkOrder);
				}
				else
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのView_allIndexMarkの状態が非表示状態の場合　条件分岐チェック", true, null);
					((ToolStripMenuItem)StandardContext.Items[15]).Checked = false;
					ViewAllIndexButton.Visible = false;
				}

				// The Intro Scan block and the Edit Job Data block below write no debug trace, but
				// otherwise follow the same rule. They use StandardContext items 16 and 17.
				if (MW.clsTbStandard.uiIntroScan == 1)
				{
					introscanButton.Visible = true;
					((ToolStripMenuItem)StandardContext.Items[16]).Checked = true;
					CommonMethods.SetToolButtonIndex(theArrayList, introscanButton, MW.clsTbStandard.uiIntroScanOrder);
				}
				else
				{
					((ToolStripMenuItem)StandardContext.Items[16]).Checked = false;
					introscanButton.Visible = false;
				}

				if (MW.clsTbStandard.uiEditJobData == 1)
				{
					editJobDataButton.Visible = true;
					((ToolStripMenuItem)StandardContext.Items[17]).Checked = true;
					CommonMethods.SetToolButtonIndex(theArrayList, editJobDataButton, MW.clsTbStandard.uiEditJobDataOrder);
				}
				else
				{
					((ToolStripMenuItem)StandardContext.Items[17]).Checked = false;
					editJobDataButton.Visible = false;
				}

				//uiChangeStatus
				if (MW.clsTbStandard.uiChangeStatus == 1)
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのChangeStatusの状態が表示状態の場合　条件分岐チェック", true, null);
					((ToolStripMenuItem)StandardContext.Items[18]).Checked = true;
					ChangeStatusButton.Visible = true;
					CommonMethods.SetToolButtonIndex(theArrayList, ChangeStatusButton, MW.clsTbStandard.uiChangeStatusOrder);
				}
				else
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのChangeStatusの状態が非表示状態の場合　条件分岐チェック", true, null);
					((ToolStripMenuItem)StandardContext.Items[18]).Checked = false;
					ChangeStatusButton.Visible = false;
				}

				//uiRefresh
				if (MW.clsTbStandard.uiRefresh == 1)
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのuiRefreshの状態が表示状態の場合　条件分岐チェック", true, null);
					RefreshButton.Visible = true;
					((ToolStripMenuItem)StandardContext.Items[19]).Checked = true;
					CommonMethods.SetToolButtonIndex(theArrayList, RefreshButton, MW.clsTbStandard.uiRefreshOrder);
				}
				else
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのuiRefreshの状態が非表示状態の場合　条件分岐チェック", true, null);
					((ToolStripMenuItem)StandardContext.Items[19]).Checked = false;
					RefreshButton.Visible = false;
				}

				//uiSwitchToPlaybackControlWindow
				if (MW.clsTbStandard.uiSwitchToPlaybackControlWindow == 1)
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのSwitchToPlaybackControlWindowの状態が表示状態の場合　条件分岐チェック", true, null);
					SwichPlaybackButton.Visible = true;
					((ToolStripMenuItem)StandardContext.Items[20]).Checked = true;
					CommonMethods.SetToolButtonIndex(theArrayList, SwichPlaybackButton, MW.clsTbStandard.uiSwitchToPlaybackControlWindowOrder);
				}
				else
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのSwitchToPlaybackControlWindowの状態が非表示状態の場合　条件分岐チェック", true, null);
					((ToolStripMenuItem)StandardContext.Items[20]).Checked = false;
					SwichPlaybackButton.Visible = false;
				}

				//uiHotKeys
				if (MW.clsTbStandard.uiHotKeys == 1)
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのHotKeysの状態が表示状態の場合　条件分岐チェック", true, null);
					HotKeyButton.Visible = true;
					((ToolStripMenuItem)StandardContext.Items[21]).Checked = true;
					CommonMethods.SetToolButtonIndex(theArrayList, HotKeyButton, MW.clsTbStandard.uiHotKeysOrder);
				}
				else
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのHotKeysの状態が非表示状態の場合　条件分岐チェック", true, null);
					((ToolStripMenuItem)StandardContext.Items[21]).Checked = false;
					HotKeyButton.Visible = false;
				}

				//uiSelectSpeaker
				if (MW.clsTbStandard.uiSelectSpeaker == 1)
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのSelectSpeakerの状態が表示状態の場合　条件分岐チェック", true, null);
					SelectSperkerButton.Visible = true;
					((ToolStripMenuItem)StandardContext.Items[22]).Checked = true;
					CommonMethods.SetToolButtonIndex(theArrayList, SelectSperkerButton, MW.clsTbStandard.uiSelectSpeakerOrder);
				}
				else
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのSelectSpeakerの非状態が表示状態の場合　条件分岐チェック", true, null);
					((ToolStripMenuItem)StandardContext.Items[22]).Checked = false;
					SelectSperkerButton.Visible = false;
				}


				//StanderdToolButton
				CommonMethods.RealizeToolButton(theArrayList, StandardToolbar);
				// Clearing is required because the list is reused. Without it, the standard
				// buttons would be handed a second time to RealizeToolButton together with the
				// mail toolbar.
				theArrayList.Clear();

				//----------------------------------------------------
				//--------------submitForEmail----------------------
				if (MW.clsTbEmailFtp.uiSubmitForEmail == 1)
				{
					// The e-mail/FTP group reads clsTbEmailFtp instead of clsTbStandard. It
					// addresses Mailcontext items 0 to 2 for Submit E-Mail, Submit FTP and
					// Send/Receive, so Mailcontext needs at least three menu items for this
					// section to complete.
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのSubmitForEmailの状態が表示状態の場合　条件分岐チェック", true, null);
					SubmitEMailSplitButton.Visible = true;
					CommonMethods.SetToolButtonIndex(theArrayList, SubmitEMailSplitButton, MW.clsTbEmailFtp.uiSubmitForEmailOrder);
					((ToolStripMenuItem)Mailcontext.Items[0]).Checked = true;
				}
				else
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのSubmitForEmailの非状態が表示状態の場合　条件分岐チェック", true, null);
					SubmitEMailSplitButton.Visible = false;
					((ToolStripMenuItem)Mailcontext.Items[0]).Checked = false;
				}

				//--------------submitFtp-----------------------
				if (MW.clsTbEmailFtp.uiSubmitFtp == 1)
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのSubmitFtpの状態が表示状態の場合　条件分岐チェック", true, null);
					SubmitFTPButton.Visible = true;
					((ToolStripMenuItem)Mailcontext.Items[1]).Checked = true;
					CommonMethods.SetToolButtonIndex(theArrayList, SubmitFTPButton, MW.clsTbEmailFtp.uiSubmitFtpOrder);
				}
				else
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのSubmitFtpの状態が非表示状態の場合　条件分岐チェック", true, null);
					((ToolStripMenuItem)Mailcontext.Items[1]).Checked = false;
					SubmitFTPButton.Visible = false;
				}


				//-----------SendAndReceive---------------------
				if (MW.clsTbEmailFtp.uiSendAndReceive == 1)
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのSendAndReceiveの状態が表示状態の場合　条件分岐チェック", true, null);
					SendRecerveSplitButton.Visible = true;
					((ToolStripMenuItem)Mailcontext.Items[2]).Checked = true;
					CommonMethods.SetToolButtonIndex(theArrayList, SendRecerveSplitButton, MW.clsTbEmailFtp.uiSendAndReceiveOrder);
				}
				else
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのSendAndReceiveの状態が非表示状態の場合　条件分岐チェック", true, null);
					((ToolStripMenuItem)Mailcontext.Items[2]).Checked = false;
					SendRecerveSplitButton.Visible = false;
				}

				// Only the e-mail/FTP buttons queued since the previous Clear reach MailToolbar
				// here, in the list order built by SetToolButtonIndex.
				CommonMethods.RealizeToolButton(theArrayList, MailToolbar);
				// Emptied again so that the edit group starts from an empty list.
				theArrayList.Clear();

				//--EditToolButton---------------------------------
				//----------------------------------------------------
				//---------Cut-------------------------
				if (MW.clsTbEdit.uiCut == 1)
				{
					// The edit group reads clsTbEdit and pairs its six buttons with Editcontext
					// items 0 to 5, in the same order as these blocks.
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのCutの状態が表示状態の場合　条件分岐チェック", true, null);
					CutButton.Visible = true;
					((ToolStripMenuItem)Editcontext.Items[0]).Checked = true;
					CommonMethods.SetToolButtonIndex(theArrayList, CutButton, MW.clsTbEdit.uiCutOrder);
				}
				else
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのCutの状態が非表示状態の場合　条件分岐チェック", true, null);
					((ToolStripMenuItem)Editcontext.Items[0]).Checked = false;
					CutButton.Visible = false;
				}
				//-----------Copy--------------
				if (MW.clsTbEdit.uiCopy == 1)
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのCopyの状態が表示状態の場合　条件分岐チェック", true, null);
					CopyButton.Visible = true;
					((ToolStripMenuItem)Editcontext.Items[1]).Checked = true;
					CommonMethods.SetToolButtonIndex(theArrayList, CopyButton, MW.clsTbEdit.uiCopyOrder);
				}
				else
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのCopyの状態が表示状態の場合　条件分岐チェック", true, null);
					((ToolStripMenuItem)Editcontext.Items[1]).Checked = false;
					CopyButton.Visible = false;
				}
				//------------Paste-------------------
				if (MW.clsTbEdit.uiPaste == 1)
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのPasteの状態が表示状態の場合　条件分岐チェック", true, null);
					PasteButton.Visible = true;
					((ToolStripMenuItem)Editcontext.Items[2]).Checked = true;
					CommonMethods.SetToolButtonIndex(theArrayList, PasteButton, MW.clsTbEdit.uiPasteOrder);
				}
				else
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのPasteの状態が非表示状態の場合　条件分岐チェック", true, null);
					((ToolStripMenuItem)Editcontext.Items[2]).Checked = false;
					PasteButton.Visible = false;
				}
				//------------Delete---------
				if (MW.clsTbEdit.uiDelete == 1)
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのDeleteIndexMarkの状態が表示状態の場合　条件分岐チェック", true, null);
					DeleteButton.Visible = true;
					((ToolStripMenuItem)Editcontext.Items[3]).Checked = true;
					CommonMethods.SetToolButtonIndex(theArrayList, DeleteButton, MW.clsTbEdit.uiDeleteOrder);
				}
				else
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのDeleteIndexMarkの状態が非表示状態の場合　条件分岐チェック", true, null);
					DeleteButton.Visible = false;
					((ToolStripMenuItem)Editcontext.Items[3]).Checked = false;
				}
				//----------CopyToFolder---------------
				if (MW.clsTbEdit.uiCopyToFolder == 1)
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのCopyToFolderの状態が表示状態の場合　条件分岐チェック", true, null);
					CopyToFolderButton.Visible = true;
					CommonMethods.SetToolButtonIndex(theArrayList, CopyToFolderButton, MW.clsTbEdit.uiCopyToFolderOrder);
					((ToolStripMenuItem)Editcontext.Items[4]).Checked = true;
				}
				else
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのCopyToFolderの状態が非表示状態の場合　条件分岐チェック", true, null);
					((ToolStripMenuItem)Editcontext.Items[4]).Checked = false;
					CopyToFolderButton.Visible = false;
				}

				//--------------MoveToFolder---------------
				if (MW.clsTbEdit.uiMoveToFolder == 1)
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのMoveToFolderの状態が表示状態の場合　条件分岐チェック", true, null);
					MoveToFolderButton.Visible = true;
					((ToolStripMenuItem)Editcontext.Items[5]).Checked = true;
					CommonMethods.SetToolButtonIndex(theArrayList, MoveToFolderButton, MW.clsTbEdit.uiMoveToFolderOrder);
				}
				else
				{
					UnitDebug.Write("DMMainWindow", "RestoreToolBar", "OptionManagerのMoveToFolderの状態が非表示状態の場合　条件分岐チェック", true, null);
					((ToolStripMenuItem)Editcontext.Items[5]).Checked = false;
					MoveToFolderButton.Visible = false;
				}

				// The list is not cleared after this last call. It is a local variable, so it is
				// discarded when the method ends.
				CommonMethods.RealizeToolButton(theArrayList, editToolbar);

				//20071016 ツール見えない問題 アイコンサイズに合わせてツールバーのSIZEを設定

				int size = 0;
				// The empty-toolbar height depends on the icon size: 25 pixels for
				// CommonMethods.IconSize.SMALL and 35 for every other iconSize value.
				if (iconSize == CommonMethods.IconSize.SMALL)
				{
					size = 25;
				}
				else
				{
					size = 35;
				}

				// Item counts are read after RealizeToolButton has run, so they reflect each
				// toolbar as that call left it. A toolbar with no items gets AutoSize off and a
				// fixed size, for example 5 by 35 with large icons. A toolbar with at least one
				// item is switched back to AutoSize.
				if (StandardToolbar.Items.Count < 1)
				{
					StandardToolbar.AutoSize = false;
					StandardToolbar.Size = new System.Drawing.Size(5, size);
				}
				else
				{
					// Turning AutoSize back on undoes the fixed 5-pixel width that an earlier run
					// of this method may have set while this toolbar was empty. Without it, the
					// toolbar would keep that width after buttons are shown again.
					StandardToolbar.AutoSize = true;
				}

				// Same empty-or-not rule as for the standard toolbar, applied to the edit toolbar
				// with the same size value.
				if (editToolbar.Items.Count < 1)
				{
					editToolbar.AutoSize = false;
					editToolbar.Size = new System.Drawing.Size(5, size);
				}
				else
				{
					editToolbar.AutoSize = true;
				}

				// Same rule again for the e-mail/FTP toolbar. The three checks are independent, so
				// any mix of empty and filled toolbars is handled.
				if (MailToolbar.Items.Count < 1)
				{
					MailToolbar.AutoSize = false;
					MailToolbar.Size = new System.Drawing.Size(5, size);
				}
				else
				{
					MailToolbar.AutoSize = true;
				}
			}
			catch (Exception theEx)
			{
				// Logged with type EXP together with the exception object. The method then returns
				// normally, and any controls changed before the exception keep their new state.
				Log.Output(Log.LogType.EXP, "DictationModule.MainWindow", "RestoreToolBar", "例外発生", theEx);
			}
		}
	}
}

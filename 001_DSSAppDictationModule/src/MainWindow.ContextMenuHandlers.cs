/*
 * Routes the context-menu commands of the dictation window's two list panes to the form's own
 * click handlers, so a command acts the same whichever pane raised it. SetContextMenuHandler fills
 * each pane's handler properties with delegates to the same methods and leaves three of them null.
 * It then subscribes to the hotkey refresh event and writes an info log entry. Because the hotkey
 * hook uses +=, each repeat call adds another subscription.
 */
using System;
using System.Windows.Forms;

namespace DSS.App.DictationModule
{
	// DSS.Log (a namespace of DSS.dll) would hide the GUIControlLib Log class for this namespace.
	using Log = DSS.GUIControlLib.Log;

    /// <summary>
    /// MainWindow 
    /// フォーム画面の起動、画面アクションのコントロールを行う
    /// </summary>
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Needs wkaDataField and both gridline members to exist already, since every statement
        /// dereferences them; a null member throws NullReferenceException and leaves the later
        /// bindings unset.
        /// </summary>
        private void SetContextMenuHandler()
        {
            // Plain assignment replaces whatever handler the pane held, so calling this again
            // rebinds rather than stacks; play and stop share one handler, playStopMenuItem_Click.
            this.wkaDataField.ContentsListsGridlines.PlayHandler = new EventHandler(this.playStopMenuItem_Click);
            this.wkaDataField.ContentsListsGridlines.EditDictationHandler = new EventHandler(this.EditDictationMenuItem_Click);
            this.wkaDataField.ContentsListsGridlines.ConvertDictationHandler = new EventHandler(this.ConvertDictationMenuItem_Click);
            this.wkaDataField.ContentsListsGridlines.StartVoiceRecognitionHandler = new EventHandler(this.StartVoiceRecognitionMenuItem_Click);
            this.wkaDataField.ContentsListsGridlines.EncryptHandler = new EventHandler(this.encryptMenuItem_Click);
            this.wkaDataField.ContentsListsGridlines.DecryptHandler = new EventHandler(this.decryptMenuItem_Click);
            this.wkaDataField.ContentsListsGridlines.EditJobDataHandler = new EventHandler(this.editJobDataMenuItem_Click);
            this.wkaDataField.ContentsListsGridlines.SubmitForEmailHandler = new EventHandler(this.submitForEmailMenuItem_Click);
            this.wkaDataField.ContentsListsGridlines.SubmitForFTPHandler = new EventHandler(this.submitForFTPMenuItem_Click);
            this.wkaDataField.ContentsListsGridlines.OpenDocumentHandler = new EventHandler(this.openDocumentMenuItem_Click);
            this.wkaDataField.ContentsListsGridlines.AssociateWithDocumenttHandler = new EventHandler(this.associateWithDocumentMenuItem_Click);
            this.wkaDataField.ContentsListsGridlines.RemoveAssociateWithDocumenttHandler = new EventHandler(this.removeAssociationWithDocumentMenuItem_Click);
            this.wkaDataField.ContentsListsGridlines.CopyToFolderHandler = new EventHandler(this.copyToFolderMenuItem_Click);
            this.wkaDataField.ContentsListsGridlines.MoveToFolderHandler = new EventHandler(this.moveToFolderMenuItem_Click);
            this.wkaDataField.ContentsListsGridlines.DeleteHandler = new EventHandler(this.deleteMenuItem_Click);
            // Restore, StartTranscription and PlayCheck are set to null rather than left
            // untouched, so any handler assigned earlier is cleared and this form supplies none
            // for them.
            this.wkaDataField.ContentsListsGridlines.RestoreHandler = null;
            this.wkaDataField.ContentsListsGridlines.StartTranscriptionHandler = null;
            this.wkaDataField.ContentsListsGridlines.ChangeStatusHandler = new EventHandler(this.changeStatusMenuItem_Click);
            this.wkaDataField.ContentsListsGridlines.PlayCheckHandler = null;

            // Mirrors the contents-list bindings entry for entry; a handler added to one pane
            // needs the same line here, or the two menus will act differently.
            this.wkaDataField.InformationGridlines.PlayHandler = new EventHandler(this.playStopMenuItem_Click);
            this.wkaDataField.InformationGridlines.EditDictationHandler = new EventHandler(this.EditDictationMenuItem_Click);
            this.wkaDataField.InformationGridlines.ConvertDictationHandler = new EventHandler(this.ConvertDictationMenuItem_Click);
            this.wkaDataField.InformationGridlines.StartVoiceRecognitionHandler = new EventHandler(this.StartVoiceRecognitionMenuItem_Click);
            this.wkaDataField.InformationGridlines.EncryptHandler = new EventHandler(this.encryptMenuItem_Click);
            this.wkaDataField.InformationGridlines.DecryptHandler = new EventHandler(this.decryptMenuItem_Click);
            this.wkaDataField.InformationGridlines.EditJobDataHandler = new EventHandler(this.editJobDataMenuItem_Click);
            this.wkaDataField.InformationGridlines.SubmitForEmailHandler = new EventHandler(this.submitForEmailMenuItem_Click);
            this.wkaDataField.InformationGridlines.SubmitForFTPHandler = new EventHandler(this.submitForFTPMenuItem_Click);
            this.wkaDataField.InformationGridlines.OpenDocumentHandler = new EventHandler(this.openDocumentMenuItem_Click);
            this.wkaDataField.InformationGridlines.AssociateWithDocumenttHandler = new EventHandler(this.associateWithDocumentMenuItem_Click);
            this.wkaDataField.InformationGridlines.RemoveAssociateWithDocumenttHandler = new EventHandler(this.removeAssociationWithDocumentMenuItem_Click);
            this.wkaDataField.InformationGridlines.CopyToFolderHandler = new EventHandler(this.copyToFolderMenuItem_Click);
            this.wkaDataField.InformationGridlines.MoveToFolderHandler = new EventHandler(this.moveToFolderMenuItem_Click);
            this.wkaDataField.InformationGridlines.DeleteHandler = new EventHandler(this.deleteMenuItem_Click);
            // The same three entries are cleared here, keeping both panes in step.
            this.wkaDataField.InformationGridlines.RestoreHandler = null;
            this.wkaDataField.InformationGridlines.StartTranscriptionHandler = null;
            this.wkaDataField.InformationGridlines.ChangeStatusHandler = new EventHandler(this.changeStatusMenuItem_Click);
            this.wkaDataField.InformationGridlines.PlayCheckHandler = null;

            // Unlike the property assignments, this adds to the event's invocation list, so each
            // extra call of this method makes ShortcutRefreshEvent run once more per hotkey
            // refresh.
            this.wkaDataField.ToolsEvent.HotkeyRefresh += new GUIControlLib.EventOperation.HotkeyRefreshEvent(this.ShortcutRefreshEvent);

            // Reached only after every binding above succeeded, so this entry in the log shows
            // both panes and the hotkey hook were wired.
            GUIControlLib.Log.Output(GUIControlLib.Log.LogType.Info, "DictationModule.MainWindow", "SetContextMenuHandler", "InfomationPane,ContextPaneのイベントハンドラ登録終了");
        }
    }
}

/*
 * Runs the folder menu against the folder selected in the dictation tree. Each command checks
 * FileOp and the selection, asks for a name or path where needed, calls the matching FileOperation
 * method, gives its result to Done, then refreshes the tree. New, add and settings work on any
 * selected folder except the PC root. Remove and rename are limited to custom folders and their
 * subfolders. The *Check methods mirror these guards, so a menu item is enabled only when its
 * command would not return early.
 */
using System;
using System.Windows.Forms;
using DSS.FileOperationLib;
using DSS.FolderLib;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// フォルダメニュー: 新規・追加・削除・名前の変更・フォルダ設定(ツリーで選んだ PC フォルダ)。
	/// </summary>
	public class FolderEventOperation : EventOperation
	{
		public FolderEventOperation(WorkArea workArea)
			: base(workArea)
		{
		}

		/// <summary>
		/// Read on every use, so each command acts on the tree's current selection.
		/// </summary>
		private FolderReference TreeFolder
		{
			get { return this.workArea.DictationTreeObj.SelectedFolder; }
		}

		private bool IsUserFolder
		{
			get
			{
				FolderReference folder = this.TreeFolder;
				// Only CustomFolder and SubFolder pass; no selection gives false.
				return folder != null && (folder.FolderType == FolderType.CustomFolder || folder.FolderType == FolderType.SubFolder);
			}
		}

		/// <summary>選んだフォルダの下に新しいフォルダを作る(名前を尋ねる)。</summary>
		public void NewFolder()
		{
			if (this.FileOp == null || this.TreeFolder == null) return;
			string name = Ask(DSS.GUIResourceLib.Glossary.GetString(1621), string.Empty);
			// Cancel gives null and an empty entry gives empty; both stop before anything is
			// created.
			if (string.IsNullOrEmpty(name)) return;
			CommandSpecification spec;
			// A folder without TargetPath passes an empty parent path.
			Done(this.FileOp.NewFolder(this.TreeFolder, name, this.TreeFolder.TargetPath == null ? string.Empty : this.TreeFolder.TargetPath.PathIs, out spec), "NewFolder");
			this.workArea.RefreshFolders();
		}

		/// <summary>ディスク上の既存フォルダをツリーへ加える。</summary>
		public void AddFolder()
		{
			if (this.FileOp == null || this.TreeFolder == null) return;
			using (FolderBrowserDialog dialog = new FolderBrowserDialog())
			{
				// Cancelling returns before any change or refresh; the using block disposes the
				// dialog either way.
				if (dialog.ShowDialog(this.Owner) != DialogResult.OK) return;
				CommandSpecification spec;
				Done(this.FileOp.AddFolder(this.TreeFolder, dialog.SelectedPath, out spec), "AddFolder");
			}
			this.workArea.RefreshFolders();
		}

		public void RemoveFolder()
		{
			if (this.FileOp == null || !this.IsUserFolder) return;
			CommandSpecification spec;
			Done(this.FileOp.RemoveFolder(this.TreeFolder, out spec), "RemoveFolder");
			this.workArea.RefreshFolders();
		}

		public void RenameFolder()
		{
			if (this.FileOp == null || !this.IsUserFolder) return;
			string name = Ask(DSS.GUIResourceLib.Glossary.GetString(1639), this.TreeFolder.TargetName.NameIs);
			if (string.IsNullOrEmpty(name)) return;
			// RenameFolder takes the new name from the folder reference, so the name is written
			// there first.
			this.TreeFolder.TargetName.NameIs = name;
			CommandSpecification spec;
			Done(this.FileOp.RenameFolder(this.TreeFolder, out spec), "RenameFolder");
			// Only the right-clicked node is refreshed here, not the whole folder tree.
			this.workArea.DictationTreeObj.RightClickedFolderRefresh();
		}

		/// <summary>
		/// フォルダの場所を変える(フォルダ設定): 新しい場所を尋ね、FileOperation へ渡す。
		/// 通知に対応するフォルダでは通知の有無も尋ね、変わったら UpdateFolderAttributes で保存する。
		/// </summary>
		public void FolderSettings()
		{
			if (this.FileOp == null || this.TreeFolder == null) return;
			// Null when the folder has no Notification; otherwise the box starts at the current
			// setting.
			CheckBox notification = NotificationBox(this.TreeFolder);
			// A folder without TargetPath skips the prompt. The checkbox is then never shown and
			// keeps its starting value, so the notification update below is skipped as well.
			if (this.TreeFolder.TargetPath != null)
			{
				string path = Ask(DSS.GUIResourceLib.Glossary.GetStringReplace(1083), this.TreeFolder.TargetPath.PathIs, notification);
				// Cancel returns before the path or the notification setting is touched.
				if (path == null) return;
				this.TreeFolder.TargetPath.PathIs = path;
			}
			CommandSpecification spec;
			// ChangeFolderPath runs even when no path was asked for, using the folder's existing
			// values.
			Done(this.FileOp.ChangeFolderPath(this.TreeFolder, true, out spec), "FolderSettings", DictationTreeView.NameOf(this.TreeFolder));
			// The attribute update is sent only when the user actually changed the checkbox.
			if (notification != null && notification.Checked != this.TreeFolder.Notification.Enabled)
			{
				this.TreeFolder.Notification.Enabled = notification.Checked;
				Done(this.FileOp.UpdateFolderAttributes(this.TreeFolder), "FolderSettings", DictationTreeView.NameOf(this.TreeFolder));
			}
			this.workArea.RefreshFolders();
		}

		/// <summary>通知の有無の欄(IsSupported.Notification が許すフォルダだけ Notification がある。ほかは null)。</summary>
		private static CheckBox NotificationBox(FolderReference folder)
		{
			if (folder.Notification == null) return null;
			CheckBox box = new CheckBox();
			box.Text = DSS.GUIResourceLib.Glossary.GetString(8016);
			box.Dock = DockStyle.Top;
			box.Checked = folder.Notification.Enabled;
			// The box can't be changed while the folder or its notification setting is locked.
			box.Enabled = !folder.Locked && !folder.Notification.Locked;
			return box;
		}

		/// <summary>フォルダの名前・場所を尋ねる画面(OK なら入力、取り消しなら null)。below はその下に出す欄。</summary>
		private string Ask(string title, string current, Control below = null)
		{
			TextBox text = new TextBox();
			text.Dock = DockStyle.Top;
			text.Text = current;
			// The dialog is 420 wide and 110 high, or 140 when an extra control is shown. OK
			// returns the text as typed, which may be empty.
			return AskOk(title, 420, below == null ? 110 : 140, below == null ? new Control[] { text } : new Control[] { below, text }) ? text.Text : null;
		}

		public bool NewFolderCheck(bool menu) { return this.FileOp != null && this.TreeFolder != null && this.TreeFolder.FolderType != FolderType.PCRoot; }
		public bool AddFolderCheck(bool menu) { return NewFolderCheck(menu); }
		public bool RemoveFolderCheck(bool menu) { return this.FileOp != null && this.IsUserFolder; }
		public bool RenameFolderCheck(bool menu) { return RemoveFolderCheck(menu); }
		public bool FolderSettingsCheck() { return this.FileOp != null && this.TreeFolder != null && this.TreeFolder.FolderType != FolderType.PCRoot; }
	}
}

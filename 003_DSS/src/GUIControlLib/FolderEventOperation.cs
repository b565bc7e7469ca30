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

		private FolderReference TreeFolder
		{
			get { return this.workArea.DictationTreeObj.SelectedFolder; }
		}

		private bool IsUserFolder
		{
			get
			{
				FolderReference folder = this.TreeFolder;
				return folder != null && (folder.FolderType == FolderType.CustomFolder || folder.FolderType == FolderType.SubFolder);
			}
		}

		/// <summary>選んだフォルダの下に新しいフォルダを作る(名前は FileOperation が尋ねる)。</summary>
		public void NewFolder()
		{
			if (this.FileOp == null || this.TreeFolder == null) return;
			CommandSpecification spec;
			Done(this.FileOp.NewFolder(this.TreeFolder, null, null, out spec), "NewFolder");
			this.workArea.RefreshFolders();
		}

		/// <summary>ディスク上の既存フォルダをツリーへ加える。</summary>
		public void AddFolder()
		{
			if (this.FileOp == null || this.TreeFolder == null) return;
			using (FolderBrowserDialog dialog = new FolderBrowserDialog())
			{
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
			CommandSpecification spec;
			Done(this.FileOp.RenameFolder(this.TreeFolder, out spec), "RenameFolder");
			this.workArea.DictationTreeObj.RightClickedFolderRefresh();
		}

		/// <summary>フォルダの場所を変える(フォルダ設定)。</summary>
		public void FolderSettings()
		{
			if (this.FileOp == null || this.TreeFolder == null) return;
			CommandSpecification spec;
			Done(this.FileOp.ChangeFolderPath(this.TreeFolder, true, out spec), "FolderSettings");
			this.workArea.RefreshFolders();
		}

		public bool NewFolderCheck(bool menu) { return this.FileOp != null && this.TreeFolder != null && this.TreeFolder.FolderType != FolderType.PCRoot; }
		public bool AddFolderCheck(bool menu) { return NewFolderCheck(menu); }
		public bool RemoveFolderCheck(bool menu) { return this.FileOp != null && this.IsUserFolder; }
		public bool RenameFolderCheck(bool menu) { return RemoveFolderCheck(menu); }
		public bool FolderSettingsCheck() { return this.FileOp != null && this.TreeFolder != null && this.TreeFolder.FolderType != FolderType.PCRoot; }
	}
}

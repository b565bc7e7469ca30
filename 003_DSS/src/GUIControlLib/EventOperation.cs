/*
 * Gives every menu operation group the same view of the work area: the current folder, the
 * selected dictations and documents, the shared FileOperation and an owner window for dialogs.
 * Groups call Done after each FileOperation command to log it, show any failure once and reload
 * the list. ComandSpecEvent does the same for commands that finish asynchronously. A static
 * errorShown flag links these paths, so a failure already reported from an error event is not
 * shown again by the Done of the same operation. SelectFolder and AskOk build small modal dialogs
 * when no other selector is set.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DSS.DictationLib;
using DSS.FileOperationLib;
using DSS.FolderLib;
using DSS.GUIResourceLib;

namespace DSS.GUIControlLib
{
	using ResultCode = DSS.FileOperationLib.ResultCode;

	/// <summary>
	/// 操作グループの共通部分: 作業領域の選択(フォルダ・ディクテーション)と FileOperation、非同期完了の受け口。
	/// </summary>
	public class EventOperation
	{
		public delegate void HotkeyRefreshEvent(uint name, uint stroke);

		protected readonly WorkArea workArea;
		private ControlPanel controlPanel;

		public EventOperation(WorkArea workArea)
		{
			this.workArea = workArea;
		}

		public ContentsListPane ContentList
		{
			get { return this.workArea.ContentsListsGridlines; }
		}

		public ControlPanel ControlPanel
		{
			get { return this.controlPanel; }
			set { this.controlPanel = value; }
		}

		protected FileOperation FileOp
		{
			get { return AppCoreModule.GetFileOperation(); }
		}

		protected FolderReference Folder
		{
			get { return this.workArea.CurrentFolder; }
		}

		protected List<DictationReference> Selected
		{
			get { return this.workArea.SelectedDictations; }
		}

		protected bool HasSelection
		{
			// This is false when there is no FileOperation or no current folder, even if rows are
			// selected.
			get { return this.FileOp != null && this.Folder != null && this.Selected.Count > 0; }
		}

		protected bool HasOneSelection
		{
			get { return this.FileOp != null && this.Folder != null && this.Selected.Count == 1; }
		}

		/// <summary>文書フォルダで選んでいる文書。</summary>
		protected List<DocumentReference> SelectedDocuments
		{
			get { return this.workArea.SelectedDocuments; }
		}

		protected IWin32Window Owner
		{
			// The main form is used as the dialog owner when it is set; otherwise the work area
			// itself owns the dialog.
			get { return this.workArea.ParentFormMain ?? (IWin32Window)this.workArea; }
		}

		/// <summary>非同期のファイル操作が終わったら、失敗したファイルがあれば知らせ(どの操作グループにも繋がるので、ファイルの操作から一度だけ)、一覧を読み直す。</summary>
		public void ComandSpecEvent(object sender, AsyncCommandCompletedEventArgs e)
		{
			// Completion events can arrive on another thread; the call is then re-queued onto the
			// UI thread and runs again there.
			if (this.workArea.IsHandleCreated && this.workArea.InvokeRequired)
			{
				this.workArea.BeginInvoke(new AsyncCommandCompletedEventHandler(this.ComandSpecEvent), sender, e);
			}
			else
			{
				// Every group subscribes to this event, so only the FileEvent instance reports
				// failures, keeping it to one message box per completion; all instances reload the
				// list.
				if (e != null && this == this.workArea.FileEvent && (e.ErrorDictaions != null || e.ErrorDocuments != null))
				{
					ShowErrors(e.ResultCode, e.ErrorDictaions, e.ErrorDocuments);
				}
				this.workArea.RefreshList();
			}
		}

		/// <summary>いまの操作の失敗をもう知らせたか(同期エラーの通知から、その操作が終わるまで)。</summary>
		private static bool errorShown;

		/// <summary>
		/// 失敗した結果を記録し、一覧を読み直す。成功なら true。失敗は、同期エラーの通知で知らせていなければ
		/// 結果を target(失敗したファイル・フォルダの名前)と共に知らせる(利用者の取り消しは失敗ではない)。
		/// </summary>
		protected bool Done(ResultCode result, string operation, string target = null)
		{
			Log.Output(result == ResultCode.Sucess ? Log.LogType.INFO : Log.LogType.WARNING, GetType().Name, operation, result.ToString());
			// A cancellation is not reported as a failure, but it is still logged as a warning and
			// Done still returns false.
			if (result != ResultCode.Sucess && result != ResultCode.CANCELED && !errorShown)
			{
				ShowError(target == null ? result.ToString() : target + ": " + result);
			}
			this.workArea.RefreshList();
			return result == ResultCode.Sucess;
		}

		/// <summary>失敗したファイルごとに理由を一行で知らせる(状態で断られたなら用語集 3057、ほかは結果。利用者の取り消しは知らせない)。</summary>
		protected void ShowErrors(ResultCode result, List<ERROR_DICTATION> dictations, List<ERROR_DOCUMENT> documents)
		{
			List<string> lines = new List<string>();
			foreach (ERROR_DICTATION d in dictations ?? new List<ERROR_DICTATION>()) if (d.code != ResultCode.CANCELED) lines.Add(Reason(d.code, d.dictation));
			foreach (ERROR_DOCUMENT d in documents ?? new List<ERROR_DOCUMENT>()) if (d.code != ResultCode.CANCELED) lines.Add(Reason(d.code, d.document));
			// Nothing is shown when every failed item was a cancellation and the overall result is
			// success or cancel; if there are no item lines otherwise, the overall result alone is
			// shown.
			if (lines.Count == 0 && (result == ResultCode.Sucess || result == ResultCode.CANCELED)) return;
			ShowError(lines.Count == 0 ? result.ToString() : string.Join("\n", lines.ToArray()));
		}

		private static string Reason(ResultCode code, WorkItemProperties item)
		{
			// Refusals caused by another user's work on the dictation use glossary string 3057
			// with the item's current status text; any other code is shown as "file: code".
			return IsStatusRefusal(code)
				? string.Format(Glossary.GetString(3057), item.FileName, DSS.CommonGUILib.ChangeStatusCommonDialog.GetStatusText(item.DictationStatus))
				: item.FileName + ": " + code;
		}

		private static bool IsStatusRefusal(ResultCode code)
		{
			switch (code)
			{
				case ResultCode.AlreadyUsedFailure:
				case ResultCode.TranscriptionProcessByOtherUserFailure:
				case ResultCode.TranscriptionResumableByOtherUserFailure:
				case ResultCode.TranscriptionFinishedByOtherUserFailure:
				case ResultCode.RecognitionProcessByOtherUserFailure:
				case ResultCode.RecognitionResumableByOtherUserFailure:
				case ResultCode.RecognitionFinishedByOtherUserFailure:
				case ResultCode.RecognitionResultReceiveUndoneByOtherUserFailure:
					return true;
			}
			return false;
		}

		/// <summary>失敗を一度知らせる。この操作の Done は重ねて知らせない(操作の後で知らせた印を消す)。</summary>
		private void ShowError(string text)
		{
			MessageBox.Show(this.Owner, text, Glossary.GetString(9105), MessageBoxButtons.OK, MessageBoxIcon.Error);
			// errorShown is static, so it is shared by every operation group: an error shown by
			// one group also suppresses Done in another.
			errorShown = true;
			if (this.workArea.IsHandleCreated)
			{
				// The reset is posted rather than run at once, so it happens only after the
				// current message, and with it the running operation, has finished.
				this.workArea.BeginInvoke(new MethodInvoker(delegate { errorShown = false; }));
			}
		}

		/// <summary>PC のフォルダ(folders を渡せばその中)を一つ選ばせる(取り消しなら null)。</summary>
		protected FolderReference SelectFolder(string title, List<FolderReference> folders = null)
		{
			// When no folders are passed, every folder in the tree is offered.
			folders = folders ?? this.workArea.DictationTreeObj.AllFolders;
			FolderSelectorDelegate selector = this.workArea.FolderSelector;
			// A delegate set on the work area answers in place of the list dialog.
			if (selector != null)
			{
				return selector(title, folders);
			}
			ListBox list = new ListBox();
			list.Dock = DockStyle.Fill;
			foreach (FolderReference folder in folders)
			{
				// The PC root itself is never offered as a target.
				if (folder.FolderType != FolderType.PCRoot)
				{
					list.Items.Add(new FolderItem(folder));
				}
			}
			// A double-click confirms the choice just as OK does.
			list.DoubleClick += delegate { list.FindForm().DialogResult = DialogResult.OK; };
			if (list.Items.Count > 0)
			{
				list.SelectedIndex = 0;
			}
			// Cancelling, or pressing OK with nothing selected (for example on an empty list),
			// returns null.
			if (!AskOk(title, 320, 360, list) || list.SelectedItem == null)
			{
				return null;
			}
			return ((FolderItem)list.SelectedItem).Folder;
		}

		/// <summary>入力欄(上から順)と OK・キャンセルボタンの固定枠の画面を出す(OK で閉じたら true。キャンセル・Esc なら false)。</summary>
		protected bool AskOk(string title, int width, int height, params Control[] fields)
		{
			using (Form dialog = new Form())
			{
				dialog.Text = title;
				dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
				dialog.StartPosition = FormStartPosition.CenterParent;
				dialog.Size = new System.Drawing.Size(width, height);
				Button ok = new Button();
				ok.Text = "OK";
				ok.Dock = DockStyle.Bottom;
				ok.DialogResult = DialogResult.OK;
				Button cancel = new Button();
				cancel.Text = "Cancel";
				cancel.Dock = DockStyle.Bottom;
				cancel.DialogResult = DialogResult.Cancel;
				dialog.Height += cancel.Height;
				dialog.Controls.AddRange(fields);
				dialog.Controls.Add(ok);
				dialog.Controls.Add(cancel);
				// Enter and Esc map to OK and Cancel through AcceptButton and CancelButton.
				dialog.AcceptButton = ok;
				dialog.CancelButton = cancel;
				return dialog.ShowDialog(this.Owner) == DialogResult.OK;
			}
		}

		/// <summary>フォルダ選択を画面の代わりに答える(試験や自動操作から)。</summary>
		public delegate FolderReference FolderSelectorDelegate(string title, List<FolderReference> folders);

		private sealed class FolderItem
		{
			public readonly FolderReference Folder;

			public FolderItem(FolderReference folder)
			{
				this.Folder = folder;
			}

			public override string ToString()
			{
				// Folders are listed under the same name the tree shows.
				return DictationTreeView.NameOf(this.Folder);
			}
		}

		protected FolderReference GetFolder(FolderType type)
		{
			FolderReference folder = null;
			if (this.FileOp != null)
			{
				// The result stays null when there is no FileOperation or when it gives no folder
				// for the type.
				this.FileOp.GetFolder(out folder, type);
			}
			return folder;
		}

		protected static List<string> Paths(List<DictationReference> dictations)
		{
			List<string> paths = new List<string>();
			foreach (DictationReference d in dictations)
			{
				paths.Add(d.FilePath);
			}
			return paths;
		}
	}
}

/*
 * Carries out the Edit menu on the work area's current folder and selected dictations. Cut and
 * Copy put the selected file paths on the clipboard as a file drop list, together with the Windows
 * shell "Preferred DropEffect" value. Paste reads that value back to choose between moving and
 * copying through FileOperation.PasteFile. Every action passes its result through Done, so it is
 * logged, any failure is reported and the list is reloaded. Each ...Check method gives the enabled
 * state of its menu item.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;
using DSS.DictationLib;
using DSS.FileOperationLib;
using DSS.FolderLib;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// 編集メニュー: 切り取り・コピー・貼り付け(クリップボードのファイル一覧)、削除、すべて選択、フォルダへコピー/移動。
	/// </summary>
	public class EditEventOperation : EventOperation
	{
		/// <summary>
		/// This is the clipboard format name the Windows shell uses to say whether dropped files
		/// were cut or copied.
		/// </summary>
		private const string cDROP_EFFECT = "Preferred DropEffect";

		public EditEventOperation(WorkArea workArea)
			: base(workArea)
		{
		}

		public void Cut() { SetClipboard(DragDropEffects.Move); }
		public void Copy() { SetClipboard(DragDropEffects.Copy); }

		private void SetClipboard(DragDropEffects effect)
		{
			if (!HasSelection) return;
			StringCollection files = new StringCollection();
			files.AddRange(Paths(this.Selected).ToArray());
			DataObject data = new DataObject();
			data.SetFileDropList(files);
			// The effect is stored as the four bytes of a 32-bit integer inside a MemoryStream,
			// which is the layout Paste reads back.
			data.SetData(cDROP_EFFECT, new System.IO.MemoryStream(BitConverter.GetBytes((int)effect)));
			// Passing true keeps the data on the clipboard after the application exits.
			Clipboard.SetDataObject(data, true);
		}

		/// <summary>クリップボードのファイルを、選んだフォルダへ(切り取りなら移動で)貼り付ける。</summary>
		public void Paste()
		{
			if (this.FileOp == null || this.Folder == null || !Clipboard.ContainsFileDropList()) return;
			List<string> files = new List<string>();
			foreach (string file in Clipboard.GetFileDropList())
			{
				files.Add(file);
			}
			CopyEffect effect = CopyEffect.EFFECT_COPY;
			System.IO.MemoryStream stream = Clipboard.GetData(cDROP_EFFECT) as System.IO.MemoryStream;
			// Only a stream of at least four bytes whose first integer equals Move counts as a
			// cut; a missing or different value leaves a plain copy.
			if (stream != null && stream.Length >= 4 && BitConverter.ToInt32(stream.ToArray(), 0) == (int)DragDropEffects.Move)
			{
				effect = CopyEffect.EFFECT_MOVE;
			}
			CommandSpecification spec;
			Done(this.FileOp.PasteFile(this.Folder, files, effect, out spec), "Paste");
		}

		/// <summary>選んだディクテーション(文書フォルダなら文書)を削除する。</summary>
		public void Delete()
		{
			List<DocumentReference> documents = this.SelectedDocuments;
			// Selected documents take precedence over selected dictations, so each call deletes
			// only one kind.
			if (!HasSelection && documents.Count == 0) return;
			CommandSpecification spec;
			// Whether Shift is held is passed on to FileOperation as a flag for both delete calls.
			bool shift = (Control.ModifierKeys & Keys.Shift) != 0;
			Done(documents.Count > 0 ? this.FileOp.DeleteDocument(this.Folder, documents, shift, out spec)
				: this.FileOp.DeleteDictation(this.Folder, this.Selected, shift, out spec), "Delete");
		}

		public void SelectAll()
		{
			this.workArea.GetCurrentView().SelectAll();
		}

		/// <summary>選んだディクテーションを、選ばせた PC のフォルダへコピーする。</summary>
		public void CopyToFolder() { ToFolder(CopyEffect.EFFECT_COPY, 1073); }

		public void MoveToFolder() { ToFolder(CopyEffect.EFFECT_MOVE, 1091); }

		private void ToFolder(CopyEffect effect, int titleID)
		{
			if (!HasSelection) return;
			// The glossary ID chooses the prompt title; cancelling the folder choice ends the
			// action without calling Done.
			FolderReference target = SelectFolder(DSS.GUIResourceLib.Glossary.GetStringReplace(titleID));
			if (target == null) return;
			CommandSpecification spec;
			Done(this.FileOp.PasteFile(target, Paths(this.Selected), effect, out spec), effect == CopyEffect.EFFECT_COPY ? "CopyToFolder" : "MoveToFolder");
		}

		public bool CutCheck() { return HasSelection; }
		public bool CopyCheck() { return HasSelection; }
		public bool PasteCheck() { return this.FileOp != null && this.Folder != null && Clipboard.ContainsFileDropList(); }
		public bool DeleteCheck() { return HasSelection || this.SelectedDocuments.Count > 0; }
		public bool SelectAllCheck() { return this.workArea.GetCurrentView().Rows.Count > 0; }
		public bool CopyToFolderCheck() { return HasSelection; }
		public bool MoveToFolderCheck() { return HasSelection; }
	}
}

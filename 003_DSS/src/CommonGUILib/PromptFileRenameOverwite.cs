/*
 * Builds a fixed modal form that names a conflicting file and offers Rename, Overwrite or Cancel.
 * Every button goes through Select, which stores the action and sets DialogResult: Cancel for
 * Cancel, OK otherwise. Setting DialogResult closes the modal form. selectedAction starts as
 * Cancel, so closing the window without pressing a button also reads as Cancel. The one-argument
 * constructor allows cancelling; passing false for allowCancel disables only the Cancel button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DSS.CommonGUILib
{
	/// <summary>
	/// 同名ファイルがある時に、名前を変えるか上書きするかを選ぶダイアログ
	/// </summary>
	public class PromptFileRenameOverwite : Form
	{
		/// <summary>選ばれた操作 (呼び出し側の各綴りは同じ値の別名)</summary>
		public enum SelectAction
		{
			/// <summary>
			/// Because several names share one value, ToString on a selected action may return any
			/// name with that value, so callers should compare values, not names.
			/// </summary>
			Cancel = 0,
			Rename = 1,
			RENAME = Rename,
			Renamed = Rename,
			RenameFile = Rename,
			renameFile = Rename,
			AUTOMATIC_RENAME = Rename,
			Overwrite = 2,
			OVERWRITE = Overwrite,
			Overwitten = Overwrite,
			overWriteFile = Overwrite,
			REPLACE = Overwrite,
			ReplaceFile = Overwrite
		}

		private readonly Label labelMessage = new Label();
		private readonly Button buttonRename = new Button();
		private readonly Button buttonOverwrite = new Button();
		private readonly Button buttonCancel = new Button();
		private SelectAction selectedAction = SelectAction.Cancel;

		public PromptFileRenameOverwite(string fileName)
			: this(fileName, true)
		{
		}

		/// <param name="fileName">同名のファイル名</param>
		/// <param name="allowCancel">キャンセルを選べるか</param>
		public PromptFileRenameOverwite(string fileName, bool allowCancel)
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(380, 110);
			Text = fileName;
			labelMessage.SetBounds(10, 10, 360, 50);
			labelMessage.Text = fileName;
			buttonRename.SetBounds(10, 75, 110, 25);
			buttonRename.Text = "Rename";
			buttonRename.Click += delegate { Select(SelectAction.Rename); };
			buttonOverwrite.SetBounds(130, 75, 110, 25);
			buttonOverwrite.Text = "Overwrite";
			buttonOverwrite.Click += delegate { Select(SelectAction.Overwrite); };
			buttonCancel.SetBounds(250, 75, 110, 25);
			buttonCancel.Text = "Cancel";
			// With the button disabled, the window's close box still ends the dialog, and
			// SelectedAction then stays at Cancel.
			buttonCancel.Enabled = allowCancel;
			buttonCancel.Click += delegate { Select(SelectAction.Cancel); };
			Controls.AddRange(new Control[] { labelMessage, buttonRename, buttonOverwrite, buttonCancel });
		}

		public SelectAction SelectedAction
		{
			get { return selectedAction; }
		}

		private void Select(SelectAction action)
		{
			selectedAction = action;
			// Example: Overwrite stores 2 and gives DialogResult.OK, while Cancel stores 0 and
			// gives DialogResult.Cancel.
			DialogResult = action == SelectAction.Cancel ? DialogResult.Cancel : DialogResult.OK;
		}
	}
}

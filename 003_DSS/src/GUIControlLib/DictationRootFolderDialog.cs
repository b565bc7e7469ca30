/*
 * Asks for a dictation root folder, either typed in or picked with the folder browser, and closes
 * with OK only when the path passes IsValidPath. Callers then read SelectedPath. DefaultPath fills
 * the box only while it is empty, so a path already set through SelectedPath is kept.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// ディクテーションのルートフォルダを選ばせる画面(初回起動のウィザード)。
	/// </summary>
	public class DictationRootFolderDialog : Form
	{
		private readonly TextBox path;
		private readonly bool mustExist;
		private string defaultPath;

		public DictationRootFolderDialog(bool mustExist)
		{
			this.mustExist = mustExist;
			this.Text = DSS.GUIResourceLib.Glossary.GetString(2804);
			this.StartPosition = FormStartPosition.CenterScreen;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Size = new System.Drawing.Size(460, 130);
			this.path = new TextBox();
			this.path.Dock = DockStyle.Top;
			Button browse = new Button();
			browse.Text = "...";
			browse.Dock = DockStyle.Top;
			// The browser opens at the path typed so far, and writes back only when the user
			// confirms.
			browse.Click += delegate
			{
				using (FolderBrowserDialog dialog = new FolderBrowserDialog())
				{
					dialog.SelectedPath = this.path.Text;
					if (dialog.ShowDialog(this) == DialogResult.OK) this.path.Text = dialog.SelectedPath;
				}
			};
			Button ok = new Button();
			ok.Text = "OK";
			ok.Dock = DockStyle.Bottom;
			ok.Click += delegate
			{
				// An invalid path leaves DialogResult unset, so the dialog stays open until the
				// path is corrected or the window is closed.
				if (IsValidPath(this.mustExist)) this.DialogResult = DialogResult.OK;
			};
			this.Controls.Add(browse);
			this.Controls.Add(this.path);
			this.Controls.Add(ok);
		}

		public string SelectedPath
		{
			get { return this.path.Text; }
			set { this.path.Text = value; }
		}

		public string DefaultPath
		{
			get { return this.defaultPath; }
			set
			{
				this.defaultPath = value;
				// The value is always stored, but only an empty box takes it as its text.
				if (string.IsNullOrEmpty(this.path.Text)) this.path.Text = value;
			}
		}

		/// <summary>選んだパスが使えるか(存在を求めるときは既にあること)。</summary>
		public bool IsValidPath(bool mustExist)
		{
			string selected = this.path.Text;
			// Rejects empty text, any character from Path.GetInvalidPathChars, and relative paths
			// such as dict\root; a path like C:\dict passes this step.
			if (string.IsNullOrEmpty(selected) || selected.IndexOfAny(Path.GetInvalidPathChars()) >= 0 || !Path.IsPathRooted(selected))
			{
				return false;
			}
			// When mustExist is false, any rooted path is accepted, even one that does not exist
			// yet.
			return !mustExist || Directory.Exists(selected);
		}
	}
}

/*
 * Collects a new encryption password twice, plus an encryption format, for one file. The dialog
 * closes with OK only when both entries match and are not empty, and the caller then reads
 * Password and EncryptionFormat.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using OptionManagement;

namespace DSS.CommonGUILib
{
	/// <summary>
	/// 暗号化パスワード入力ダイアログ (確認入力と暗号化方式)
	/// </summary>
	public class EncryptionPasswordDialog : Form
	{
		private readonly Label labelFile = new Label();
		private readonly TextBox textPassword = new TextBox();
		private readonly TextBox textConfirm = new TextBox();
		/// <summary>
		/// Protected, so derived dialogs can reach the format list.
		/// </summary>
		protected readonly ComboBox comboFormat = new ComboBox();
		private readonly Button buttonOK = new Button();
		private readonly Button buttonCancel = new Button();

		public EncryptionPasswordDialog()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(340, 160);
			Text = "Encryption";
			labelFile.SetBounds(10, 10, 320, 18);
			textPassword.SetBounds(10, 35, 320, 20);
			textPassword.UseSystemPasswordChar = true;
			textConfirm.SetBounds(10, 62, 320, 20);
			textConfirm.UseSystemPasswordChar = true;
			comboFormat.SetBounds(10, 90, 320, 20);
			comboFormat.DropDownStyle = ComboBoxStyle.DropDownList;
			comboFormat.Items.Add(EncryptionFormatType.Standard);
			comboFormat.Items.Add(EncryptionFormatType.High);
			// Standard is preselected, so EncryptionFormat returns Standard unless the user
			// changes it.
			comboFormat.SelectedIndex = 0;
			buttonOK.SetBounds(160, 125, 80, 25);
			buttonOK.Text = "OK";
			// OK has no DialogResult of its own, so the click handler decides whether to close;
			// Enter runs the same check because OK is the AcceptButton.
			buttonOK.Click += new EventHandler(buttonOK_Click);
			buttonCancel.SetBounds(250, 125, 80, 25);
			buttonCancel.Text = "Cancel";
			buttonCancel.DialogResult = DialogResult.Cancel;
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
			Controls.AddRange(new Control[] { labelFile, textPassword, textConfirm, comboFormat, buttonOK, buttonCancel });
		}

		/// <summary>対象ファイル名</summary>
		public string FileName
		{
			get { return labelFile.Text; }
			set { labelFile.Text = value; }
		}

		/// <summary>入力されたパスワード</summary>
		public string Password
		{
			get { return textPassword.Text; }
		}

		/// <summary>選ばれた暗号化方式</summary>
		public EncryptionFormatType EncryptionFormat
		{
			// Falls back to Standard when nothing is selected.
			get { return comboFormat.SelectedItem == null ? EncryptionFormatType.Standard : (EncryptionFormatType)comboFormat.SelectedItem; }
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// パスワードは空でなく、確認入力と一致すること(でなければパスワードが違うと知らせる)
			if (textPassword.Text.Length == 0 || textPassword.Text != textConfirm.Text)
			{
				MessageBox.Show(string.Format(DSS.GUIResourceLib.Glossary.GetString(StringId.ER_MISSMATCH_DICT_PASSWORD), FileName),
					DSS.GUIResourceLib.Glossary.GetString(3019), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				// Returning without setting DialogResult keeps the dialog open, with the
				// confirmation box focused and its text selected for retyping.
				textConfirm.Focus();
				textConfirm.SelectAll();
				return;
			}
			DialogResult = DialogResult.OK;
		}
	}
}

/*
 * Asks for the password to decrypt one file: the caller sets FileName for the label, shows the
 * dialog, and reads inputPassword after it closes with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DSS.CommonGUILib
{
	/// <summary>
	/// 復号パスワード入力ダイアログ
	/// </summary>
	public class DecryptDialog : Form
	{
		private readonly Label labelFile = new Label();
		private readonly TextBox textPassword = new TextBox();
		private readonly Button buttonOK = new Button();
		private readonly Button buttonCancel = new Button();

		public DecryptDialog()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(340, 110);
			Text = "Password";
			labelFile.SetBounds(10, 10, 320, 18);
			textPassword.SetBounds(10, 35, 320, 20);
			// Masks typed characters with the system password character.
			textPassword.UseSystemPasswordChar = true;
			buttonOK.SetBounds(160, 75, 80, 25);
			buttonOK.Text = "OK";
			// Buttons with a DialogResult close the modal dialog themselves, so no click handlers
			// are needed, and the password is not checked here.
			buttonOK.DialogResult = DialogResult.OK;
			buttonCancel.SetBounds(250, 75, 80, 25);
			buttonCancel.Text = "Cancel";
			buttonCancel.DialogResult = DialogResult.Cancel;
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
			Controls.AddRange(new Control[] { labelFile, textPassword, buttonOK, buttonCancel });
		}

		/// <summary>対象ファイル名</summary>
		public string FileName
		{
			get { return labelFile.Text; }
			set { labelFile.Text = value; }
		}

		/// <summary>入力されたパスワード</summary>
		public string inputPassword
		{
			get { return textPassword.Text; }
			set { textPassword.Text = value; }
		}
	}
}

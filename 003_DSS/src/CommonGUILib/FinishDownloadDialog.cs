/*
 * Shows a fixed message that the download has finished, with a single OK button that closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DSS.CommonGUILib
{
	/// <summary>
	/// ダウンロード終了ダイアログ
	/// </summary>
	public class FinishDownloadDialog : Form
	{
		private readonly Label labelMessage = new Label();
		private readonly Button buttonOK = new Button();

		public FinishDownloadDialog()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(320, 100);
			labelMessage.SetBounds(10, 15, 300, 40);
			labelMessage.Text = "Download finished.";
			buttonOK.SetBounds(120, 65, 80, 25);
			buttonOK.Text = "OK";
			buttonOK.DialogResult = DialogResult.OK;
			// Enter closes the dialog with OK, and no CancelButton is set.
			AcceptButton = buttonOK;
			Controls.AddRange(new Control[] { labelMessage, buttonOK });
		}
	}
}

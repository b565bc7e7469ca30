/*
 * Shows a fixed-size modal prompt saying the linked document is in use, and closes with
 * DialogResult.Retry or DialogResult.Cancel from its two buttons.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DSS.CommonGUILib
{
	/// <summary>
	/// 関連文書が保存できない時に、閉じてから再試行するか確認するダイアログ (Retry / Cancel)
	/// </summary>
	public class ConfirmSaveLinkDocument : Form
	{
		public enum DialogType
		{
			/// <summary>関連文書の書き換え</summary>
			LinkRewrite
		}

		private readonly Label labelMessage = new Label();
		private readonly Button buttonRetry = new Button();
		private readonly Button buttonCancel = new Button();

		public ConfirmSaveLinkDocument(DialogType type)
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(340, 100);
			labelMessage.SetBounds(10, 10, 320, 45);
			labelMessage.Text = "The linked document is in use. Close it and retry.";
			buttonRetry.SetBounds(160, 65, 80, 25);
			buttonRetry.Text = "Retry";
			buttonRetry.DialogResult = DialogResult.Retry;
			buttonCancel.SetBounds(250, 65, 80, 25);
			buttonCancel.Text = "Cancel";
			buttonCancel.DialogResult = DialogResult.Cancel;
			// Enter gives Retry and Esc gives Cancel, the two results a caller checks after
			// ShowDialog.
			AcceptButton = buttonRetry;
			CancelButton = buttonCancel;
			Controls.AddRange(new Control[] { labelMessage, buttonRetry, buttonCancel });
		}
	}
}

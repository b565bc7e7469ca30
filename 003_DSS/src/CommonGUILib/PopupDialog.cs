/*
 * Builds a small notification form with an icon, a text label and an OK button, which is also the
 * Enter key action. Its timer fires after CLOSE_INTERVAL milliseconds, 5000 ms or five seconds;
 * the tick handler stops the timer and closes the form, so it fires at most once. Setting
 * TimerEnable to false keeps the form open until OK is pressed. SetText keeps the label's font
 * family and replaces only the size and the bold or regular style.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DSS.CommonGUILib
{
	/// <summary>
	/// アイコンと文言の通知ダイアログ (タイマーが有効なら一定時間で閉じる)
	/// </summary>
	public class PopupDialog : Form
	{
		private const int CLOSE_INTERVAL = 5000;

		private readonly PictureBox pictureIcon = new PictureBox();
		private readonly Label labelText = new Label();
		private readonly Button buttonOK = new Button();
		private readonly Timer closeTimer = new Timer();

		public PopupDialog()
		{
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			ShowInTaskbar = false;
			ClientSize = new Size(320, 100);
			pictureIcon.SetBounds(10, 10, 32, 32);
			pictureIcon.SizeMode = PictureBoxSizeMode.Zoom;
			labelText.SetBounds(50, 10, 260, 50);
			buttonOK.SetBounds(230, 68, 80, 25);
			buttonOK.Text = "OK";
			buttonOK.DialogResult = DialogResult.OK;
			AcceptButton = buttonOK;
			Controls.AddRange(new Control[] { pictureIcon, labelText, buttonOK });
			closeTimer.Interval = CLOSE_INTERVAL;
			// The timer is enabled in the constructor, so the five seconds count from
			// construction, not from when the form is first shown.
			closeTimer.Enabled = true;
			closeTimer.Tick += delegate { closeTimer.Stop(); Close(); };
		}

		public Image ImageIcon
		{
			get { return pictureIcon.Image; }
			set { pictureIcon.Image = value; }
		}

		/// <summary>一定時間で閉じるか</summary>
		public bool TimerEnable
		{
			get { return closeTimer.Enabled; }
			set { closeTimer.Enabled = value; }
		}

		/// <summary>
		/// 文言を設定する
		/// </summary>
		public void SetText(string text, float fontSize, bool bold)
		{
			labelText.Text = text;
			labelText.Font = new Font(labelText.Font.FontFamily, fontSize, bold ? FontStyle.Bold : FontStyle.Regular);
		}
	}
}

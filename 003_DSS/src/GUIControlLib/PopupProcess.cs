/*
 * Shows a small always-on-top dialog without a close box, while a task runs. It has a centred
 * message above an animated marquee bar. Callers set the text through ProcessMessage and show or
 * hide the bar through PictureBoxImage.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// 終了待ちなど、処理中であることを知らせる小さな画面。
	/// </summary>
	public class PopupProcess : Form
	{
		private readonly Label message;
		private readonly ProgressBar marquee;

		public PopupProcess()
		{
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.ControlBox = false;
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.Size = new Size(360, 110);
			this.message = new Label();
			this.message.Dock = DockStyle.Fill;
			this.message.TextAlign = ContentAlignment.MiddleCenter;
			this.marquee = new ProgressBar();
			this.marquee.Dock = DockStyle.Bottom;
			this.marquee.Style = ProgressBarStyle.Marquee;
			// The Fill label is added before the bottom-docked bar, so the bar is docked first and
			// the label takes the space left above it.
			this.Controls.Add(this.message);
			this.Controls.Add(this.marquee);
		}

		public string ProcessMessage
		{
			get { return this.message.Text; }
			set { this.message.Text = value; }
		}

		/// <summary>処理中の動き(進捗表示)を出すか。</summary>
		public bool PictureBoxImage
		{
			get { return this.marquee.Visible; }
			set { this.marquee.Visible = value; }
		}
	}
}

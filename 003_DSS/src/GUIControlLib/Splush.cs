/*
 * Shows the startup splash: a borderless white window with the module's name over a 0–100 progress
 * bar. The caller places it with SetSplashPosition and advances it with StepUpProgress while
 * loading runs on the UI thread.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// 起動時のスプラッシュ(製品名と進捗バー)。
	/// </summary>
	public class Splush : Form
	{
		private readonly ProgressBar progress;
		private readonly Label title;

		public Splush(OptionManagement.ModuleType module)
		{
			this.FormBorderStyle = FormBorderStyle.None;
			this.StartPosition = FormStartPosition.Manual;
			this.ShowInTaskbar = false;
			this.Size = new Size(400, 120);
			this.BackColor = Color.White;
			this.title = new Label();
			this.title.Dock = DockStyle.Fill;
			this.title.TextAlign = ContentAlignment.MiddleCenter;
			this.title.Font = new Font(FontFamily.GenericSansSerif, 14f, FontStyle.Bold);
			// typeTM shows the transcription title, and every other module type shows the
			// dictation title.
			this.title.Text = module == OptionManagement.ModuleType.typeTM ? "Transcription Module" : "Dictation Module";
			this.progress = new ProgressBar();
			this.progress.Dock = DockStyle.Bottom;
			this.progress.Minimum = 0;
			this.progress.Maximum = 100;
			this.Controls.Add(this.title);
			this.Controls.Add(this.progress);
		}

		/// <summary>中心の位置を受け取り、そこへスプラッシュを置く。</summary>
		public void SetSplashPosition(Point center)
		{
			// Point.Empty (0,0) means no center was given, so the window falls back to
			// CenterScreen; a real center at the screen origin is treated the same way.
			if (center == Point.Empty)
			{
				this.StartPosition = FormStartPosition.CenterScreen;
				return;
			}
			// Example: center (800,450) with the 400x120 size gives location (600,390).
			this.Location = new Point(center.X - this.Width / 2, center.Y - this.Height / 2);
		}

		public void StepUpProgress(int position)
		{
			// Clamped into 0–100 so an out-of-range step such as 150 (becomes 100) or -5 (becomes
			// 0) never throws.
			this.progress.Value = System.Math.Max(this.progress.Minimum, System.Math.Min(this.progress.Maximum, position));
			this.progress.Refresh();
			// Lets the splash repaint while startup work keeps the message loop busy.
			Application.DoEvents();
		}
	}
}

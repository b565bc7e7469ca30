/*
 * Builds a fixed progress form with an animation box, source, destination and remaining-text
 * labels, a 0 to 100 progress bar and a Cancel button. The properties pass straight through to
 * those controls. Pressing Cancel disables the button and raises CancelButtonClicked. After that,
 * the form sets DialogResult.Cancel and closes itself, unless CancelButtonManualCloseMode was
 * called first; in that mode only the event is raised, and the caller must close the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DSS.CommonGUILib
{
	/// <summary>
	/// 進捗ダイアログ (アニメーション、元/先ファイル名、残り、プログレスバー、キャンセル)
	/// </summary>
	public class ProgressDialog : Form
	{
		private readonly PictureBox pictureAnimation = new PictureBox();
		private readonly Label labelFrom = new Label();
		private readonly Label labelTo = new Label();
		private readonly Label labelRemaining = new Label();
		private readonly ProgressBar progressBar = new ProgressBar();
		private readonly Button buttonCancel = new Button();
		/// <summary>
		/// Set once by CancelButtonManualCloseMode; nothing here clears it, so the mode lasts for
		/// the life of the form.
		/// </summary>
		private bool manualCloseMode;

		/// <summary>キャンセルボタンが押された</summary>
		public event EventHandler CancelButtonClicked;

		public ProgressDialog()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(420, 170);

			pictureAnimation.SetBounds(10, 10, 400, 40);
			pictureAnimation.SizeMode = PictureBoxSizeMode.CenterImage;
			labelFrom.SetBounds(10, 55, 400, 18);
			labelTo.SetBounds(10, 75, 400, 18);
			labelRemaining.SetBounds(10, 95, 400, 18);
			progressBar.SetBounds(10, 115, 400, 18);
			progressBar.Minimum = 0;
			progressBar.Maximum = 100;
			buttonCancel.SetBounds(330, 138, 80, 25);
			buttonCancel.Text = "Cancel";
			buttonCancel.Click += new EventHandler(buttonCancel_Click);
			Controls.AddRange(new Control[] { pictureAnimation, labelFrom, labelTo, labelRemaining, progressBar, buttonCancel });
		}

		public Image Animation
		{
			get { return pictureAnimation.Image; }
			set { pictureAnimation.Image = value; }
		}

		public ProgressBarStyle Style
		{
			get { return progressBar.Style; }
			set { progressBar.Style = value; }
		}

		/// <summary>進捗 (0～100)</summary>
		public int ProgressBarProperty
		{
			get { return progressBar.Value; }
			// Out-of-range values are clamped instead of throwing: 150 becomes 100 and -5 becomes
			// 0.
			set { progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, value)); }
		}

		public string FromLabelproperty
		{
			get { return labelFrom.Text; }
			set { labelFrom.Text = value; }
		}

		public string ToLabelProperty
		{
			get { return labelTo.Text; }
			set { labelTo.Text = value; }
		}

		public string RemainingLabelProperty
		{
			get { return labelRemaining.Text; }
			set { labelRemaining.Text = value; }
		}

		public bool EnableCancelButton
		{
			get { return buttonCancel.Enabled; }
			set { buttonCancel.Enabled = value; }
		}

		/// <summary>
		/// キャンセルボタンで閉じず、通知だけ行う (閉じるのは呼び出し側)
		/// </summary>
		public void CancelButtonManualCloseMode()
		{
			manualCloseMode = true;
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			// Disabling the button first stops a second click from raising the event again while
			// the handler runs; EnableCancelButton can turn it back on.
			buttonCancel.Enabled = false;
			// The delegate is copied to a local so the null test and the call use the same
			// subscriber list.
			EventHandler handler = CancelButtonClicked;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
			// In manual mode the form stays open with no DialogResult set by this handler.
			if (!manualCloseMode)
			{
				DialogResult = DialogResult.Cancel;
				Close();
			}
		}
	}
}

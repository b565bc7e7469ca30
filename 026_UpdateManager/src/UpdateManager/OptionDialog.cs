/*
 * Lets the user edit three downloader settings in spin boxes. The caller sets the properties
 * before ShowDialog. Load only fills the localized captions, so values set earlier survive the
 * showing. Each setter clamps into its box's range, so an out-of-range stored value never throws.
 * Cancel is also the form's CancelButton, so Escape returns Cancel as well.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DSS.GUIResourceLib;

namespace UpdateManager
{
    /// <summary>
    /// Edits the downloader options: maximum retries, retry delay and request timeout (seconds).
    /// The caller reads the values back when ShowDialog returns OK.
    /// </summary>
    public class OptionDialog : UpdateManagerForm
    {
        private Label lblMaximumRetries;
        private Label lblRetryDelay;
        private Label lblRequestTimeout;
        private Label lblRetryDelayUnit;
        private Label lblRequestTimeoutUnit;
        private NumericUpDown numMaximumRetries;
        private NumericUpDown numRetryDelay;
        private NumericUpDown numRequestTimeout;
        private Button btnOK;
        private Button btnCancel;

        public OptionDialog()
        {
            InitializeComponent();
        }

        public int MaximumRetries
        {
            get { return (int)numMaximumRetries.Value; }
            set { numMaximumRetries.Value = Clamp(numMaximumRetries, value); }
        }

        public int RetryDelay
        {
            get { return (int)numRetryDelay.Value; }
            set { numRetryDelay.Value = Clamp(numRetryDelay, value); }
        }

        public int RequestTimeout
        {
            get { return (int)numRequestTimeout.Value; }
            set { numRequestTimeout.Value = Clamp(numRequestTimeout, value); }
        }

        /// <summary>
        /// Pulls an int into the box's Minimum..Maximum range, because assigning
        /// NumericUpDown.Value outside that range throws ArgumentOutOfRangeException. For example,
        /// RequestTimeout = 0 gives 1, MaximumRetries = 1500 gives 999 and RetryDelay = -5 gives 0.
        /// </summary>
        private static decimal Clamp(NumericUpDown num, int value)
        {
            return Math.Max(num.Minimum, Math.Min(num.Maximum, value));
        }

        private void OptionDialog_Load(object sender, EventArgs e)
        {
            this.Text = Glossary.GetString(updmgr.IDS_SETTINGS);
            lblMaximumRetries.Text = Glossary.GetString(updmgr.IDS_MAXIMUM_RETRIES);
            lblRetryDelay.Text = Glossary.GetString(updmgr.IDS_RETRY_DELAY);
            lblRequestTimeout.Text = Glossary.GetString(updmgr.IDS_REQUEST_TIMEOUT);
            lblRetryDelayUnit.Text = Glossary.GetString(updmgr.IDS_SECONDS);
            lblRequestTimeoutUnit.Text = Glossary.GetString(updmgr.IDS_SECONDS);
            btnOK.Text = Glossary.GetString(updmgr.IDS_OK);
            btnCancel.Text = Glossary.GetString(updmgr.IDS_CANCEL);
        }

        private Label AddLabel(string name, int x, int y)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Location = new Point(x, y);
            label.Name = name;
            this.Controls.Add(label);
            return label;
        }

        /// <summary>
        /// Builds a spin box in the value column at x 140 with the same upper limit of 999 for
        /// every field. Only the lower limit differs: it is 1 for the timeout, so the timeout can
        /// never be zero, and 0 for the other two.
        /// </summary>
        private NumericUpDown AddNumber(string name, int y, int minimum)
        {
            NumericUpDown num = new NumericUpDown();
            num.Location = new Point(140, y);
            num.Size = new Size(64, 20);
            num.Minimum = minimum;
            num.Maximum = 999;
            num.Name = name;
            this.Controls.Add(num);
            return num;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.lblMaximumRetries = AddLabel("lblMaximumRetries", 12, 16);
            this.lblRetryDelay = AddLabel("lblRetryDelay", 12, 46);
            this.lblRequestTimeout = AddLabel("lblRequestTimeout", 12, 76);
            this.lblRetryDelayUnit = AddLabel("lblRetryDelayUnit", 212, 46);
            this.lblRequestTimeoutUnit = AddLabel("lblRequestTimeoutUnit", 212, 76);
            this.numMaximumRetries = AddNumber("numMaximumRetries", 12, 0);
            this.numRetryDelay = AddNumber("numRetryDelay", 42, 0);
            this.numRequestTimeout = AddNumber("numRequestTimeout", 72, 1);
            this.btnOK = new Button();
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(104, 112);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnCancel = new Button();
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(188, 112);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(276, 148);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionDialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.OptionDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

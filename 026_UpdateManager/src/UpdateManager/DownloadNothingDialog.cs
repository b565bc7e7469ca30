/*
 * Shows a fixed-size, centred message, localized through Glossary on Load, saying that either the
 * software or the firmware is already the latest version, depending on the constructor flag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DSS.GUIResourceLib;

namespace UpdateManager
{
    /// <summary>
    /// Tells the user that a check found nothing newer: the software or the recorder firmware is up to date.
    /// </summary>
    public class DownloadNothingDialog : UpdateManagerForm
    {
        /// <summary>
        /// Read only in Load, so it has to be set before the dialog is first shown; the constructor
        /// does this before building the controls.
        /// </summary>
        private bool _isSoftware;
        private Label lblMessage;
        private Button btnOK;

        public DownloadNothingDialog(bool isSoftware)
        {
            _isSoftware = isSoftware;
            InitializeComponent();
        }

        private void DownloadNothingDialog_Load(object sender, EventArgs e)
        {
            this.Text = Glossary.GetString(updmgr.IDS_UPDATE_MANAGER);
            lblMessage.Text = Glossary.GetString(_isSoftware ? updmgr.IDS_SOFTWARE_ALREADY_LATEST_VERSION : updmgr.IDS_FIRMWARE_ALREADY_LATEST_VERSION);
            btnOK.Text = Glossary.GetString(updmgr.IDS_OK);
        }

        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.btnOK = new Button();
            this.SuspendLayout();
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new Point(16, 20);
            this.lblMessage.Name = "lblMessage";
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(216, 56);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.AcceptButton = this.btnOK;
            this.ClientSize = new Size(304, 92);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DownloadNothingDialog";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(this.DownloadNothingDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

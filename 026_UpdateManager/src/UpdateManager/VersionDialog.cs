/*
 * Shows the localized program name and the running assembly's version. Both the OK button and the
 * title-bar close only hide the form, so one instance can be shown again and again.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DSS.GUIResourceLib;

namespace UpdateManager
{
    /// <summary>
    /// Shows the program's name and version. Kept by the hidden form and shown again from the tray menu,
    /// so closing it only hides it.
    /// </summary>
    public class VersionDialog : UpdateManagerForm
    {
        private Label lblName;
        private Label lblVersion;
        private Button btnOK;

        public VersionDialog()
        {
            InitializeComponent();
        }

        private void VersionDialog_Load(object sender, EventArgs e)
        {
            this.Text = Glossary.GetString(updmgr.IDS_UPDATE_MANAGER);
            lblName.Text = Glossary.GetString(updmgr.IDS_UPDATE_MANAGER);
            // The version comes from the executing assembly and is printed in its four-part
            // major.minor.build.revision form.
            lblVersion.Text = string.Format("{0} {1}", Glossary.GetString(updmgr.IDS_VERSION), Assembly.GetExecutingAssembly().GetName().Version);
            btnOK.Text = Glossary.GetString(updmgr.IDS_OK);
        }

        private void VersionDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A user close hides the dialog so that the tray menu can show it again.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Other close reasons, such as application exit or Windows shutdown, are not
                // cancelled, so the form still closes along with the program.
                e.Cancel = true;
                Hide();
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Hide();
        }

        private void InitializeComponent()
        {
            this.lblName = new Label();
            this.lblVersion = new Label();
            this.btnOK = new Button();
            this.SuspendLayout();
            this.lblName.AutoSize = true;
            this.lblName.Location = new Point(16, 16);
            this.lblName.Name = "lblName";
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new Point(16, 40);
            this.lblVersion.Name = "lblVersion";
            this.btnOK.Location = new Point(176, 72);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.AcceptButton = this.btnOK;
            this.ClientSize = new Size(264, 108);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VersionDialog";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(this.VersionDialog_Load);
            this.FormClosing += new FormClosingEventHandler(this.VersionDialog_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

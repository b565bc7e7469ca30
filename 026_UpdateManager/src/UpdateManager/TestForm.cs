/*
 * Builds a debug form whose five text boxes and two check boxes feed one call to
 * MainForm.Stub_CheckUpdate. The returned bool is shown next to the button. Captions are fixed
 * English text, not Glossary strings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace UpdateManager
{
    /// <summary>
    /// Test mode (-test): sends a CheckUpdate with the entered arguments to the hidden form, as a client would.
    /// </summary>
    public class TestForm : UpdateManagerForm
    {
        private TextBox txtPackageName;
        private TextBox txtModuleName;
        private TextBox txtManagementType;
        private TextBox txtCurrentVersion;
        private TextBox txtUpdateInfoUri;
        private CheckBox chkShowConfirm;
        private CheckBox chkAutoCheck;
        private Button btnCheckUpdate;
        private Label lblResult;

        public TestForm()
        {
            InitializeComponent();
        }

        private void btnCheckUpdate_Click(object sender, EventArgs e)
        {
            // Text is passed exactly as typed, with no trimming or validation, so empty boxes send
            // empty strings; the result label then shows True or False.
            bool ret = MainForm.Stub_CheckUpdate(txtPackageName.Text, txtModuleName.Text, txtManagementType.Text, txtCurrentVersion.Text, txtUpdateInfoUri.Text, chkShowConfirm.Checked, chkAutoCheck.Checked);
            lblResult.Text = ret.ToString();
        }

        private TextBox AddField(string caption, string name, int y)
        {
            Label label = new Label();
            label.AutoSize = true;
            // The label sits 3 pixels lower than its box so that the caption lines up with the
            // text inside the box.
            label.Location = new Point(12, y + 3);
            label.Text = caption;
            TextBox box = new TextBox();
            box.Location = new Point(130, y);
            box.Size = new Size(300, 20);
            box.Name = name;
            this.Controls.Add(label);
            this.Controls.Add(box);
            return box;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.txtPackageName = AddField("Package name", "txtPackageName", 12);
            this.txtModuleName = AddField("Module name", "txtModuleName", 38);
            this.txtManagementType = AddField("Management type", "txtManagementType", 64);
            this.txtCurrentVersion = AddField("Current version", "txtCurrentVersion", 90);
            this.txtUpdateInfoUri = AddField("UpdateInfo URI", "txtUpdateInfoUri", 116);
            this.chkShowConfirm = new CheckBox();
            this.chkShowConfirm.Text = "Show confirm";
            this.chkShowConfirm.Location = new Point(130, 142);
            this.chkAutoCheck = new CheckBox();
            this.chkAutoCheck.Text = "Auto check";
            this.chkAutoCheck.Location = new Point(250, 142);
            this.btnCheckUpdate = new Button();
            this.btnCheckUpdate.Text = "CheckUpdate";
            this.btnCheckUpdate.Name = "btnCheckUpdate";
            this.btnCheckUpdate.Location = new Point(130, 172);
            this.btnCheckUpdate.Size = new Size(100, 23);
            this.btnCheckUpdate.Click += new EventHandler(this.btnCheckUpdate_Click);
            this.lblResult = new Label();
            this.lblResult.AutoSize = true;
            this.lblResult.Location = new Point(250, 177);
            this.lblResult.Name = "lblResult";
            this.Controls.Add(this.chkShowConfirm);
            this.Controls.Add(this.chkAutoCheck);
            this.Controls.Add(this.btnCheckUpdate);
            this.Controls.Add(this.lblResult);
            this.ClientSize = new Size(444, 208);
            this.Name = "TestForm";
            this.Text = "TestForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

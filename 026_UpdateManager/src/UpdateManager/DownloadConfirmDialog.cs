/*
 * A confirmation form that shows a module's description, rendered to HTML, with Yes and Cancel
 * buttons. The caller sets DescriptionFilePath, StyleSheetFilePath and Language before the form
 * loads. On Load, the language code is written into the description XML, the XML is transformed
 * with the style sheet into Description.html beside it, and the browser control shows that file.
 * If either input file is missing, the XML lacks the expected node, or no HTML is produced, the
 * form closes itself during Load. Dispose deletes the generated HTML again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using DSS.GUIResourceLib;
using DSS.UpdateManagerLibrary;

namespace UpdateManager
{
    public class DownloadConfirmDialog : UpdateManagerForm
    {
        #region Private

        private string _strDescriptionFilePath;
        private string _strStyleSheetFilePath;
        /// <summary>
        /// Set only in the Load handler, so it stays null if the form closes early. File.Exists
        /// then returns false, and Dispose deletes nothing.
        /// </summary>
        private string _strViewFilePath;
        /// <summary>
        /// Written verbatim as the text of the def_code node before the transform.
        /// </summary>
        private string _strLanguage;

        private IContainer components;
        private Button btnYes;
        private Button btnCancel;
        private Label lblInformation;
        private WebBrowser webBrowser;

        #endregion

        #region Public

        /// <summary>
        /// Path of the description XML file
        /// </summary>
        public string DescriptionFilePath
        {
            get
            {
                return _strDescriptionFilePath;
            }

            set
            {
                _strDescriptionFilePath = value;
            }
        }

        /// <summary>
        /// Path of the style sheet file
        /// </summary>
        public string StyleSheetFilePath
        {
            get
            {
                return _strStyleSheetFilePath;
            }

            set
            {
                _strStyleSheetFilePath = value;
            }
        }

        /// <summary>
        /// Language code
        /// </summary>
        public string Language
        {
            get
            {
                return _strLanguage;
            }

            set
            {
                _strLanguage = value;
            }
        }

        #endregion

        #region Constructor

        public DownloadConfirmDialog()
        {
            InitializeComponent();
            // The texts come from Glossary, so Glossary must be initialized before the dialog is
            // built; otherwise every text is empty.
            InitializeUpdateServiceConfiremdDialog();
        }

        /// <summary>
        /// Sets the localized texts of the dialog
        /// </summary>
        public void InitializeUpdateServiceConfiremdDialog()
        {
            // Description
            lblInformation.Text = Glossary.GetStringReplaceLF((int)updmgr.IDS_DOWNLOAD_CONFIRMATION);
            // Yes
            btnYes.Text = Glossary.GetString((int)updmgr.IDS_YES);
            // Cancel
            btnCancel.Text = Glossary.GetString((int)updmgr.IDS_CANCEL);
            // Title
            this.Text = Glossary.GetString(((int)updmgr.IDS_UPDATE_MANAGER));
        }

        #endregion

        #region Method

        /// <summary>
        /// Writes the language code into the def_code node of the description XML
        /// </summary>
        /// <returns></returns>
        public bool UpdateLanguage()
        {
            XmlDocument xmlDoc = new XmlDocument();

            // Load throws if the file is missing or is not well-formed XML. The Load handler
            // checks that the file exists before calling this method.
            xmlDoc.Load(_strDescriptionFilePath);

            // The path is relative to the document, so the root element must be minoza-rss-top
            // with a direct child def_code.
            XmlNode defCodeNode = xmlDoc.SelectSingleNode("minoza-rss-top/def_code");

            if (defCodeNode == null)
            {
                return false;
            }

            defCodeNode.InnerText = _strLanguage;
            // Saving back to the same path is needed because the XSL transform in the Load handler
            // reads the file from disk, not this in-memory document.
            xmlDoc.Save(_strDescriptionFilePath);

            return true;
        }

        #endregion

        #region Event

        private void DownloadConfirmDialog_Load(object sender, EventArgs e)
        {
            if (!File.Exists(_strDescriptionFilePath) || !File.Exists(_strStyleSheetFilePath))
            {
                Close();
                return;
            }

            if (!UpdateLanguage())
            {
                Close();
                return;
            }

            // GetDirectoryName returns no trailing separator, so one is added. For example, a
            // description at data\info.xml gives data\Description.html.
            _strViewFilePath = Path.GetDirectoryName(_strDescriptionFilePath) + "\\Description.html";

            // Transform the XML with the style sheet into the HTML shown in the browser
            com.pelnotia.Update.Utility.DoXslTransform(_strDescriptionFilePath, _strStyleSheetFilePath, _strViewFilePath);

            if (!File.Exists(_strViewFilePath))
            {
                Close();
                return;
            }

            // new Uri needs an absolute path here, so DescriptionFilePath must be absolute or this
            // line throws.
            webBrowser.Url = new Uri(_strViewFilePath);
        }

        /// <summary>
        /// Draws the information icon
        /// </summary>
        private void DownloadConfirmDialog_Paint(object sender, PaintEventArgs e)
        {
            // Drawn to the left of the information label, which starts at x 55.
            e.Graphics.DrawIcon(SystemIcons.Asterisk, 15, 9);
        }

        /// <summary>
        /// Deletes the generated description HTML
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Errors from deleting the HTML are ignored so that the components below are still
            // disposed.
            try
            {
                if (File.Exists(_strViewFilePath))
                {
                    File.Delete(_strViewFilePath);
                }
            }
            catch (Exception)
            {
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Designer

        /// <summary>
        /// btnYes and btnCancel carry DialogResult values, so clicking either sets the form's
        /// result to Yes or Cancel. CancelButton ties the Esc key to btnCancel, and with ControlBox
        /// off the title bar has no close box.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnYes = new Button();
            this.btnCancel = new Button();
            this.lblInformation = new Label();
            this.webBrowser = new WebBrowser();
            this.SuspendLayout();
            // 
            // btnYes
            // 
            this.btnYes.DialogResult = DialogResult.Yes;
            this.btnYes.Location = new Point(210, 377);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new Size(115, 23);
            this.btnYes.TabIndex = 0;
            this.btnYes.Text = "btnYes";
            this.btnYes.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(331, 377);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(115, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // lblInformation
            // 
            this.lblInformation.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblInformation.Location = new Point(55, 9);
            this.lblInformation.Name = "lblInformation";
            this.lblInformation.Size = new Size(391, 70);
            this.lblInformation.TabIndex = 2;
            this.lblInformation.Text = "label1";
            // 
            // webBrowser
            // 
            this.webBrowser.Location = new Point(12, 83);
            this.webBrowser.MinimumSize = new Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.Size = new Size(434, 287);
            this.webBrowser.TabIndex = 3;
            // 
            // DownloadConfirmDialog
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(450, 404);
            this.ControlBox = false;
            this.Controls.Add(this.webBrowser);
            this.Controls.Add(this.lblInformation);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnYes);
            this.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DownloadConfirmDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "UmdateManager";
            this.TopMost = true;
            this.Paint += new PaintEventHandler(this.DownloadConfirmDialog_Paint);
            this.Load += new EventHandler(this.DownloadConfirmDialog_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}

namespace DSS.FileOperationLib.FolderAttributes
{
    /// <summary>
    /// Summary description for AutoEMail.
    /// </summary>
    public class AutoSubmitForEMail : AttrbuteStatus
    {
        /// <summary>
        /// Defines the email data property of DownloadTray, the document tray and the custom. 
        /// </summary>
        private EMailData emailData;

        /// <summary>
        /// Defines the prompt property of DownloadTray, the document tray and the custom. 
        /// </summary>
        private bool prompt;

        /// <summary>
        /// Gets the email data.
        /// </summary>
        public EMailData EMailData
        {
            // The default constructor leaves this null until a value is assigned.
            get { return this.emailData; }
            set { this.emailData = value; }
        }

        /// <summary>
        /// Gets the prompt.
        /// </summary>
        public bool Prompt
        {
            get { return this.prompt; }
            set { this.prompt = value; }
        }
    
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public AutoSubmitForEMail() { }

        /// <summary>
        /// Initializes a new instance copied from the source.
        /// </summary>
        /// <param name="src">The source.</param>
        public AutoSubmitForEMail(AutoSubmitForEMail src) : base(src)
        {
            // A new EMailData is built from the source, so the copy and the source hold different
            // EMailData objects. What happens when the source's EMailData is null depends on the
            // EMailData constructor.
            this.EMailData = new EMailData(src.EMailData);
            this.Prompt = src.Prompt;
        }
    }
}

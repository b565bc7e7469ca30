namespace DSS.FileOperationLib.FolderAttributes
{
    /// <summary>
    /// Summary description for AutoFTP.
    /// </summary>
    public class AutoSubmitForFTP : AttrbuteStatus
    {
        /// <summary>
        /// Defines the FTP data property of DownloadTray, the document tray and the custom. 
        /// </summary>
        private FTPData ftpData;
        /// <summary>
        /// Defines the prompt property of DownloadTray, the document tray and the custom. 
        /// </summary>

        private bool prompt;

        /// <summary>
        /// Gets the FTP data.
        /// </summary>
        public FTPData FTPData
        {
            // The default constructor leaves this null until a value is assigned.
            get { return this.ftpData; }
            set { this.ftpData = value; }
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
        public AutoSubmitForFTP() { }
    
        /// <summary>
        /// Initializes a new instance copied from the source.
        /// </summary>
        /// <param name="src">The source.</param>
        public AutoSubmitForFTP(AutoSubmitForFTP src) : base(src)
        {
            // A new FTPData is built from the source, so the copy and the source hold different
            // FTPData objects. What happens when the source's FTPData is null depends on the
            // FTPData constructor.
            this.FTPData = new FTPData(src.FTPData);
            this.Prompt = src.Prompt;
        }
    }
}

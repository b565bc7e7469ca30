namespace DSS.FileOperationLib.FolderAttributes
{
    using OptionManagement;

    /// <summary>
    /// Defines the encryption format of DownloadTray, the document tray
    /// and the custom folder. 
    /// </summary>
    public class EncryptionFormat : AttrbuteStatus
    {
        /// <summary>
        /// The encryption format.
        /// </summary>
        private EncryptionFormatType encryptionFormat;

        /// <summary>
        /// Gets or sets the encryption format.
        /// </summary>
        public EncryptionFormatType EncryptionFormatIs
        {
            // This value is kept apart from the Locked and Enabled flags, so a format can be set
            // while the attribute is disabled.
            get { return encryptionFormat; }
            set { encryptionFormat = value; }
        }

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public EncryptionFormat() { }

        /// <summary>
        /// Initializes a new instance copied from the source.
        /// </summary>
        /// <param name="src">The source.</param>
        public EncryptionFormat(EncryptionFormat src) : base(src)
        {
            // The base constructor has already copied Locked and Enabled when this line runs.
            this.EncryptionFormatIs = src.EncryptionFormatIs;
        }
    }
}

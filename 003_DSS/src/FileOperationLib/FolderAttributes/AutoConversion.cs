namespace DSS.FileOperationLib.FolderAttributes
{
    using OptionManagement;

    /// <summary>
    /// Defines the conversion property of DownloadTray, the document tray and the custom. 
    /// </summary>
    public class AutoConversion : AttrbuteStatus
    {
        /// <summary>
        /// The format.
        /// </summary>
        private AudioFormat format;

        /// <summary>
        /// The flag for original deletion.
        /// </summary>
        private bool originalDeletion;

        /// <summary>
        /// Gets or sets the format.
        /// </summary>
        public AudioFormat Format
        {
            // The copy constructor assigns this format to the copy as it is, without building a
            // new object.
            get { return format; }
            set { format = value; }
        }

        /// <summary>
        /// Gets or sets the flag for original deletion.
        /// </summary>
        public bool OriginalDeletion
        {
            // This flag is only stored here; the conversion that acts on it is done outside this
            // class.
            get { return originalDeletion; }
            set { originalDeletion = value; }
        }

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public AutoConversion() { }

        /// <summary>
        /// Initializes a new instance copied from the source.
        /// </summary>
        /// <param name="src">The source.</param>
        public AutoConversion(AutoConversion src) : base(src)
        {
            // The base constructor has already copied Locked and Enabled by the time these lines
            // run.
            this.Format = src.Format;
            this.OriginalDeletion = src.OriginalDeletion;
        }
    }
}

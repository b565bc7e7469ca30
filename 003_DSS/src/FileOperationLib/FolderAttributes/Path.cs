namespace DSS.FileOperationLib.FolderAttributes
{
    /// <summary>
    /// Defines the path property of DownloadTray, the document tray and the custom. 
    /// </summary>
    public class Path : AttrbuteStatus
    {
        /// <summary>
        /// The path.
        /// </summary>
        private string path;

        /// <summary>
        /// Gets or sets the path.
        /// </summary>
        public string PathIs
        {
            // The default constructor leaves this null. The path is not checked for format or for
            // existence.
            get { return path; }
            set { path = value; }
        }

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public Path() { }

        /// <summary>
        /// Initializes a new instance copied from the source.
        /// </summary>
        /// <param name="src">The source.</param>
        public Path(Path src) : base(src)
        {
            // Strings cannot be changed in place, so copying the reference gives an independent
            // value.
            this.PathIs = src.PathIs;
        }
    }
}

namespace DSS.FileOperationLib.FolderAttributes
{
    /// <summary>
    /// Defines the name property of DownloadTray, the document tray and
    /// the custom. 
    /// </summary>
    public class Name : AttrbuteStatus
    {
        /// <summary>
        /// The name.
        /// </summary>
        private string name;

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string NameIs
        {
            // The default constructor leaves this null. No check is made for an empty or invalid
            // name.
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public Name() { }

        /// <summary>
        /// Initializes a new instance copied from the source.
        /// </summary>
        /// <param name="src">The source.</param>
        public Name(Name src) : base(src)
        {
            // Strings cannot be changed in place, so the copy's name stays independent of the
            // source.
            this.NameIs = src.NameIs;
        }
    }
}

namespace DSS.FileOperationLib.FolderAttributes
{
    /// <summary>
    /// Defines the ownership of DownloadTray and the custom folder.
    /// </summary>
    public class Ownership : AttrbuteStatus
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public Ownership() { }

        /// <summary>
        /// Initializes a new instance copied from the source.
        /// </summary>
        /// <param name="src">The source.</param>
        public Ownership(Ownership src) : base(src) { }
    }
}

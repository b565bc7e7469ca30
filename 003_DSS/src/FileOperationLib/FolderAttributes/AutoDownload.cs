namespace DSS.FileOperationLib.FolderAttributes
{
    /// <summary>
    /// Defines the auto-save property of DownloadTray, the document tray and the custom. 
    /// </summary>
    public class AutoDownload : AttrbuteStatus
    {
        /// <summary>
        /// Initializes a new instance copied from the source.
        /// </summary>
        /// <param name="src">The source.</param>
        public AutoDownload(AutoDownload src) : base(src) { }

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public AutoDownload() : base() { }
    }
}

namespace DSS.FileOperationLib.FolderAttributes
{
    /// <summary>
    /// Defines the auto encryption status property of DownloadTray, the document tray and the custom. 
    /// </summary>
    public class AutoEncryption : AttrbuteStatus
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public AutoEncryption() { }

        /// <summary>
        /// Initializes a new instance copied from the source.
        /// </summary>
        /// <param name="src">The source.</param>
        public AutoEncryption(AutoEncryption src) : base(src) { }
    }
}

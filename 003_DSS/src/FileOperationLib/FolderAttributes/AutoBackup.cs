namespace DSS.FileOperationLib.FolderAttributes
{
    /// <summary>
    /// Defines the backup status property of DownloadTray, the document tray and the custom. 
    /// </summary>
    public class AutoBackup : AttrbuteStatus
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public AutoBackup() { }
        /// <summary>
        /// Initializes a new instance copied from the source.
        /// </summary>
        /// <param name="src">The source.</param>
        public AutoBackup(AutoBackup src) : base(src) { }
    }
}

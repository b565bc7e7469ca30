namespace DSS.FileOperationLib.FolderAttributes
{
    /// <summary>
    /// The SyncFolderName class.
    /// </summary>
    public class SyncFolderName : AttrbuteStatus
    {
        /// <summary>
        /// Creates a new class instance and returns its reference.
        /// </summary>
        public SyncFolderName() { }

        /// <summary>
        /// The copy constructor.
        /// </summary>
        /// <param name="src">The source.</param>
        public SyncFolderName(SyncFolderName src) : base(src) { }
    }
}

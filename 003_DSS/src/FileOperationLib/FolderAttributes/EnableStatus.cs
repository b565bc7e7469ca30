namespace DSS.FileOperationLib.FolderAttributes
{
    /// <summary>
    /// The Enable status.
    /// </summary>
    public class EnableStatus : AttrbuteStatus
    {
        /// <summary>
        /// Initializes a new instance copied from the source.
        /// </summary>
        public EnableStatus(EnableStatus src)
            : base(src) { }

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public EnableStatus()
            : base() { }
    }
}

namespace DSS.FileOperationLib.FolderAttributes
{
    /// <summary>
    /// Defines the notification property of a folder.
    /// </summary>
    public class Notification : AttrbuteStatus
    {
        /// <summary>
        /// Only the Locked and Enabled flags are carried. The default constructor leaves both
        /// false.
        /// </summary>
        public Notification() { }
        /// <summary>
        /// Initializes a new instance copied from the source.
        /// </summary>
        /// <param name="src">The source.</param>
        public Notification (Notification src) : base(src) { }
    }
}

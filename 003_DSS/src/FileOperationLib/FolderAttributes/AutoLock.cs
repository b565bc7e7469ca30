namespace DSS.FileOperationLib.FolderAttributes
{
    /// <summary>
    /// Defines the auto-lock property of a folder.
    /// </summary>
    public class AutoLock : AttrbuteStatus
    {
        /// <summary>
        /// Only the Locked and Enabled flags are carried, and both start false.
        /// </summary>
        public AutoLock() { }
    }
}

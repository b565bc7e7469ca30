namespace DSS.FileOperationLib.FolderAttributes
{
    /// <summary>
    /// Defines the password property of DownloadTray, My document and the custom
    /// folder.
    /// </summary>
    public class Password : AttrbuteStatus
    {
        /// <summary>
        /// The password.
        /// </summary>
        private string password;

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        public string PasswordIs
        {
            // The default constructor leaves this null. The value is stored and returned exactly
            // as it was set.
            get { return password; }
            set { password = value; }
        }

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public Password() { }

        /// <summary>
        /// Initializes a new instance copied from the source.
        /// </summary>
        /// <param name="src">The source.</param>
        public Password(Password src) : base(src)
        {
            // Strings cannot be changed in place, so the copy keeps its own password even if the
            // source is later set to another one.
            this.PasswordIs = src.PasswordIs;
        }
    }
}

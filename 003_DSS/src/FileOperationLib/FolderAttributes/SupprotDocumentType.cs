namespace DSS.FileOperationLib.FolderAttributes
{
    /// <summary>
    /// Defines the supported document type of a folder.
    /// </summary>
    public class SupprotDocumentType : AttrbuteStatus
    {
        /// <summary>
        /// The supported document type.
        /// </summary>
        private string supprotDocumentType;

        /// <summary>
        /// Gets or sets the supported document type.
        /// </summary>
        public string SupprotDocumentTypeIs
        {
            // The default constructor leaves this null. The string is not checked against any list
            // of known types.
            get { return supprotDocumentType; }
            set { supprotDocumentType = value; }
        }

        /// <summary>
        /// With the default constructor the type string is null and both flags are false.
        /// </summary>
        public SupprotDocumentType() { }

        /// <summary>
        /// Initializes a new instance copied from the source.
        /// </summary>
        /// <param name="src">The source.</param>
        public SupprotDocumentType(SupprotDocumentType src) : base(src)
        {
            this.SupprotDocumentTypeIs = src.SupprotDocumentTypeIs;
        }
    }
}

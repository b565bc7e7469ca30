namespace DSS.FileOperationLib.FolderAttributes
{
    /// <summary>
    /// Defines the work type ID property of a folder.
    /// </summary>
    public class WorkTypeID : AttrbuteStatus
    {
        /// <summary>
        /// The work type ID.
        /// </summary>
        private string workTypeID;

        /// <summary>
        /// Gets or sets the work type ID.
        /// </summary>
        public string WorkTypeIDIs
        {
            // The default constructor leaves this null. This class has no copy constructor, unlike
            // the other attributes.
            get { return workTypeID; }
            set { workTypeID = value; }
        }

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public WorkTypeID()
        {
        }
    }
}

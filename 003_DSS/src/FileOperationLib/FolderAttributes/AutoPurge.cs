namespace DSS.FileOperationLib.FolderAttributes
{
    /// <summary>
    /// The auto-purge attribute.
    /// </summary>
    public class AutoPurge : AttrbuteStatus
    {
        /// <summary>
        /// The auto-purge conditions.
        /// </summary>
        Conditions condition;

        /// <summary>
        /// Gets or sets the conditions.
        /// </summary>
        public Conditions Condition
        {
            // The default constructor leaves this null until a value is assigned.
            get { return condition; }
            set { condition = value; }
        }

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public AutoPurge() { }

        /// <summary>
        /// Initializes a new instance copied from the source.
        /// </summary>
        /// <param name="src">The source.</param>
        public AutoPurge(AutoPurge src) : base(src)
        {
            // Only the reference is copied, so a change to Period or Unit through the copy also
            // shows in the source.
            Condition = src.Condition;
        }
    }
}

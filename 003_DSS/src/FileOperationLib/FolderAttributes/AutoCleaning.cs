namespace DSS.FileOperationLib.FolderAttributes
{
    /// <summary>
    /// The auto-cleaning attribute.
    /// </summary>
    public class AutoCleaning : AttrbuteStatus
    {
        /// <summary>
        /// The Auto cleaning option.
        /// </summary>
        public enum Options
        {
            /// <summary>
            /// Unknown.
            /// </summary>
            Unknown = 0,
            /// <summary>
            /// The Move to recycle box.
            /// </summary>
            MoveToRecycleBox,
            /// <summary>
            /// The Complete deletion.
            /// </summary>
            Completedeletion,
            // other spellings of the callers
            Move = MoveToRecycleBox,
            Delete = Completedeletion
        }

        /// <summary>
        /// The auto-cleaning conditions.
        /// </summary>
        Conditions condition;

        /// <summary>
        /// The auto-cleaning option.
        /// </summary>
        Options option = Options.Unknown;

        /// <summary>
        /// Gets or sets the auto-cleaning conditions.
        /// </summary>
        public Conditions Condition
        {
            // The default constructor leaves this null. The copy constructor shares this object
            // with its source.
            get { return condition; }
            set { condition = value; }
        }

        /// <summary>
        /// Gets or sets the auto-cleaning option.
        /// </summary>
        public Options Option
        {
            // The default option is Unknown. Callers must handle it, because it says neither to
            // move files to the recycle box nor to delete them completely.
            get { return option; }
            set { option = value; }
        }

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public AutoCleaning() { }

        /// <summary>
        /// Initializes a new instance copied from the source.
        /// </summary>
        /// <param name="src">The source.</param>
        public AutoCleaning(AutoCleaning src) : base(src)
        {
            // Only the reference is copied, so the copy and the source share one Conditions
            // object. Setting Period or Unit through either one changes both.
            Condition = src.Condition;
            Option = src.Option;
        }
    }
}

namespace DSS.FileOperationLib.FolderAttributes
{
    /// <summary>
    /// The Conditions class.
    /// </summary>
    public class Conditions
    {
        /// <summary>
        /// The Unit enum.
        /// </summary>
        public enum Units
        {
            /// <summary>
            /// The Month.
            /// </summary>
            Month = 0,

            /// <summary>
            /// The Week.
            /// </summary>
            Week,

            /// <summary>
            /// The Day.
            /// </summary>
            Day,

            /// <summary>
            /// The unkown.
            /// </summary>
            Unkown
        }

        /// <summary>
        /// The period.
        /// </summary>
        private uint period = 0;

        /// <summary>
        /// The unit.
        /// </summary>
        private Units unit;

        /// <summary>
        /// Gets or sets the period.
        /// </summary>
        public uint Period
        {
            // The default period is 0. A period of 0 is stored as is and is not read as "no limit"
            // or "now" anywhere in this class.
            get { return period; }
            set { period = value; }
        }

        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        public Units Unit
        {
            // The default unit is Month, the zero value of Units, so a new Conditions means 0
            // months until it is set. Unkown is a value the caller has to handle.
            get { return unit; }
            set { unit = value; }
        }
    }
}

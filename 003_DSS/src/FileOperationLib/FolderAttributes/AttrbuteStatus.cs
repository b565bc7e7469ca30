namespace DSS.FileOperationLib.FolderAttributes
{
    /// <summary>
    /// Defines the property of DownloadTray, the document tray and the custom. 
    /// </summary>
    public class AttrbuteStatus
    {
        /// <summary>
        /// The locked flag.
        /// </summary>
        protected bool locked;

        /// <summary>
        /// The enabled flag.
        /// </summary>
        protected bool enabled;

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        protected AttrbuteStatus() 
		{
		}

        /// <summary>
        /// Initializes a new instance with the given flags.
        /// </summary>
        /// <param name="locked">The Locked.</param>
        /// <param name="enabled">The Enabled.</param>
        protected AttrbuteStatus(bool locked, bool enabled)
		{
			// Both flags are stored as given, and nothing ties them together: an attribute can be
			// locked and enabled at the same time.
			this.locked = locked;
			this.enabled = enabled;
		}

        /// <summary>
        /// Initializes a new instance copied from the source.
        /// </summary>
        /// <param name="src">The source.</param>
        protected AttrbuteStatus(AttrbuteStatus src)
		{
			// The copy goes through the public properties, so a subclass copy constructor that
			// calls this base gets both flags. A subclass constructor that skips it leaves both
			// flags false.
			this.Locked = src.Locked;
			this.Enabled = src.Enabled;
		}

        /// <summary>
        /// Gets or sets a flag indicating whether the folder settings are locked.
        /// </summary>
        public bool Locked
		{
			get { return locked; }
			set { locked = value; }
		}

        /// <summary>
        /// Gets or sets a flag indicating whether the folder feature is enabled.
        /// </summary>
        public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; }
		}
	}
}

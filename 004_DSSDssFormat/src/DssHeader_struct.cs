using System;

namespace DSS.DssFormat
{
    /// <summary>
    /// Information of quality
    /// </summary>
    [Serializable]
    public struct DssQualityDetail
    {
        /// <summary>
        /// Leave Quality as Unknown to ask for the details of the current audio rather than to set
        /// them.
        /// </summary>
        public DssQuality Quality;          // set to Unknown for query
        /// <summary>
        /// Channels is 1 for mono and 2 for stereo.
        /// </summary>
        public int Channels;                // monoral 1, stereo 2
        public int SamplesPerSec;           // sampling rate
        public int BitsPerSec;              // bit rate
        public int BitsPerSample;           // bits of per sample
    }

    /// <summary>
    /// Information of required header
    /// </summary>
    [Serializable]
    public struct DssHeaderInfo
    {
        public DssLicenseID LicenseID;
        public string AuthorID;
        public string TypistID;
        public int JobNumber;
        public DssObjectWord ObjectWord;
        public DssProcessWord ProcessWord;
        public DssStatusWord StatusWord;
        public int PriorityLevel;
        public DateTime RecStartDateTime;
        public DateTime RecEndDateTime;
        public int RecTimeLength;
        /// <summary>
        /// IndexMarkCapacity is the maximum number of marks; IndexMarks holds only the marks in
        /// use, so its length can be smaller.
        /// </summary>
        public int IndexMarkCapacity;
        public int[] IndexMarks;
        public DssAttributeFlag AttributeFlag;
    }

    /// <summary>
    /// Information of optional header
    /// </summary>
    [Serializable]
    public struct DssOptionalInfo
    {
        public string WorkTypeID;
        public DssQuality Quality;
        public DssStatus DssStatus;
        public DssPriorityStatus PriorityStatus;
        public int PlaybackPosition;
        public string Notes;
        /// <summary>
        /// The capacity fields give the upper bound for the matching arrays; an array longer than
        /// the capacity may be rejected by the native side.
        /// </summary>
        public int OptionItemCapacitiy;
        public DssOptionItem[] OptionItems;
        public int VerbalCommentCapacitiy;
        public DssVerbalComment[] VerbalComments;
    }
}

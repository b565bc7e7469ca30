using System;

namespace DSS.DssFormat
{
    /// <summary>
    /// Holds a verbal comment in .DSS format
    /// </summary>
    [Serializable]
    public struct DssVerbalComment
    {
        public int StartTime;
        public int EndTime;
        /// <summary>
        /// Stores start and end unchecked, so end may precede start; units are whatever the caller
        /// uses.
        /// </summary>
        public DssVerbalComment(int start, int end)
        {
            StartTime = start;
            EndTime = end;
        }
    }
}

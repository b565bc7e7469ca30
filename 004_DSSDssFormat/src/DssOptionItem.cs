/*
 * Serializable value pairing a name string with an id string, both copied in unchanged.
 */
using System;

namespace DSS.DssFormat
{
    [Serializable]
    public struct DssOptionItem
    {
        public string Name;
        public string Id;

        /// <summary>
        /// Neither argument is validated, so null or empty values are stored as passed.
        /// </summary>
        public DssOptionItem(string name, string id)
        {
            this.Name = name;
            this.Id = id;
        }
    }
}

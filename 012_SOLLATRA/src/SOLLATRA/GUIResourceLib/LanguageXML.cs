/*
 * Mutable holder for one language entry (ID, display name and sort position), filled by
 * Glossary.GetLanguageList from the glossary library's language records.
 */
using System.Xml.Serialization;

namespace DSS.GUIResourceLib
{
    /// <summary>
    /// 言語情報
    /// </summary>
    public class LanguageXML
    {
        private string id;
        private string name;
        private int sortOrder;

        /// <summary>
        /// ID
        /// </summary>
        public string ID
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// 言語名
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// ソート順
        /// </summary>
        public int SortOder
        {
            // SortOder reads and writes sortOrder, which stays 0 until it is set.
            get { return sortOrder; }
            set { sortOrder = value; }
        }

        public LanguageXML() { }
    }
}

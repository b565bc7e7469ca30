/*
 * Carries the column index, a column type code and the header name of a filter button click as an
 * EventArgs payload. The constructor fills all three values and each one can be replaced later
 * through its property.
 */
namespace SelsaTro.FilterButtonEvent
{
    using System;

    public class FilterButtonMouseClickEventArgs : EventArgs
    {
        private int intColumnIndex;
        private int intColumnType;
        private string strHeaderName = string.Empty;


        public FilterButtonMouseClickEventArgs(int columnIndex, int columnType, string headerName)
        {
            this.intColumnIndex = columnIndex;
            this.intColumnType = columnType;
            // A null header becomes an empty string here only; the HeaderName setter stores
            // whatever it is given, including null.
            this.strHeaderName = headerName ?? string.Empty;
        }

        /// <summary>
        /// Gets or sets the column index.
        /// </summary>
        public int ColumnIndex
        {
            get
            {
                return this.intColumnIndex;
            }

            set
            {
                this.intColumnIndex = value;
            }
        }

        /// <summary>
        /// Gets or sets the column type.
        /// </summary>
        public int ColumnType
        {
            get
            {
                return this.intColumnType;
            }

            set
            {
                this.intColumnType = value;
            }
        }

        /// <summary>
        /// Gets or sets the header name.
        /// </summary>
        public string HeaderName
        {
            get
            {
                return this.strHeaderName;
            }

            set
            {
                this.strHeaderName = value;
            }
        }
    }
}

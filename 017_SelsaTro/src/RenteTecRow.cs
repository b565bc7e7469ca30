/*
 * Gives a grid row ForeColor and BackColor properties that keep a cached copy of each color and
 * write it through to the row's DefaultCellStyle.
 */
namespace SelsaTro
{
    using System.Drawing;
    using System.Windows.Forms;

    public class RenteTecRow : DataGridViewRow
    {
        private Color foreColor;
        private Color backColor;

        /// <summary>
        /// Seeds the cached colors from the style so the getters match the row before any setter
        /// runs.
        /// </summary>
        public RenteTecRow()
        {
            this.foreColor = this.DefaultCellStyle.ForeColor;
            this.backColor = this.DefaultCellStyle.BackColor;
        }

        public Color ForeColor
        {
            get
            {
                return this.foreColor;
            }
            set
            {
                this.foreColor = value;
                // The style is assigned only when it differs; later direct changes to
                // DefaultCellStyle are not reflected by the getter.
                if (this.DefaultCellStyle.ForeColor != this.foreColor)
                {
                    this.DefaultCellStyle.ForeColor = this.foreColor;
                }
            }
        }

        public Color BackColor
        {
            get { return this.backColor; }
            set
            {
                this.backColor = value;
                if (this.DefaultCellStyle.BackColor != this.backColor)
                {
                    this.DefaultCellStyle.BackColor = this.backColor;
                }
            }
        }
    }
}

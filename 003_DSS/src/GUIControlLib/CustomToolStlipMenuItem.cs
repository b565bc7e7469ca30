/*
 * Menu item that carries a list column's type, its key string and an order number, so a handler
 * can tell which column was picked. All three are plain stored values that the creator must fill
 * in.
 */
using System.Windows.Forms;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// 列(並べ替え・表示列)を表すメニュー項目。
	/// </summary>
	public class CustomToolStlipMenuItem : ToolStripMenuItem
	{
		private DSSDataGridView.ColumnType columnType;
		private int order;
		private string columnKey;

		public DSSDataGridView.ColumnType ColumnType
		{
			get { return this.columnType; }
			set { this.columnType = value; }
		}

		public int Order
		{
			get { return this.order; }
			set { this.order = value; }
		}

		public string ColumnKey
		{
			get { return this.columnKey; }
			set { this.columnKey = value; }
		}
	}
}

/*
 * Builds a SelsaTro grid in a shown form, adds a typed text column, an image column and two rows,
 * then checks the column types, an ascending sort and select-all.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace DSSSuite.Tests.Launchers
{
	/// <summary>017's grid control in a shown form: columns with their types, rows, sorting and selection.</summary>
	public class SelsaTroTests
	{
		[Fact]
		public void GridTakesColumnsAndRowsSortsAndSelects()
		{
			using (var form = new Form())
			{
				var grid = new SelsaTro.SelsaTro();
				form.Controls.Add(grid);
				form.Show();
				grid.AddColumn("Author", 80, true, 3, true, true, true);
				grid.AddColumn(new Bitmap(16, 16), 40);
				grid.Rows.Add("B", null);
				grid.Rows.Add("A", null);
				// Lets pending window messages run before the grid is queried.
				Application.DoEvents();
				Assert.Equal(3, grid.GetColumnType(0));
				// There is no column at index 5, so GetColumnType gives 0.
				Assert.Equal(0, grid.GetColumnType(5));
				grid.Sort(grid.Columns[0], ListSortDirection.Ascending);
				// After the ascending sort, "A" moves ahead of "B".
				Assert.Equal("A", grid.Rows[0].Cells[0].Value);
				grid.SelectAll();
				Assert.Equal(2, grid.SelectedRows.Count);
			}
		}
	}
}

/*
 * Compares column menu items by ascending Order so lists of them can be sorted.
 */
using System.Collections.Generic;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// 列メニュー項目を表示順(Order)で並べる。
	/// </summary>
	public class ColumnOrderSort : IComparer<CustomToolStlipMenuItem>
	{
		public int Compare(CustomToolStlipMenuItem x, CustomToolStlipMenuItem y)
		{
			return x.Order.CompareTo(y.Order);
		}
	}
}

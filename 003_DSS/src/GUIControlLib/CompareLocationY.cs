/*
 * Orders controls from top to bottom by comparing their Location.Y values, for any sort that takes
 * an IComparer<Control>.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// コントロールを上から(Location.Y の小さい順に)並べる。
	/// </summary>
	public class CompareLocationY : IComparer<Control>
	{
		public int Compare(Control x, Control y)
		{
			return x.Location.Y.CompareTo(y.Location.Y);
		}
	}
}

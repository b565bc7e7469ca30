/*
 * Carries the new visible state of a pane to its handlers; the value is fixed at construction.
 */
using System;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// ペインの表示/非表示が変わったことを知らせる。
	/// </summary>
	public class VisibleChangeEventArgs : EventArgs
	{
		private bool visible;

		public VisibleChangeEventArgs(bool visible)
		{
			this.visible = visible;
		}

		public bool Visible
		{
			get { return this.visible; }
		}
	}
}

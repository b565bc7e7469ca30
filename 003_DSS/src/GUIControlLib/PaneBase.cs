/*
 * Base for the work area's panes. It only records whether the pane last had focus, which derived
 * panes set from their controls' Enter and Leave.
 */
using System;
using System.Windows.Forms;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// WorkArea のペイン(フォルダツリー・一覧・情報)の共通部分。
	/// </summary>
	public class PaneBase : UserControl
	{
		/// <summary>ツールバーの有効/無効を見直してほしいとき。</summary>
		public delegate void ToolbarRefreshEvent();

		private bool focusedPane;

		/// <summary>このペインが最後にフォーカスを持ったペインか。</summary>
		public bool FocusedPane
		{
			get { return this.focusedPane; }
			set { this.focusedPane = value; }
		}
	}
}

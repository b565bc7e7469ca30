/*
 * Hosts the dictation list under a top toolbar that holds the Filter and Inline edit toggle
 * buttons. The filter click handler flips a private flag, shows it as the button's checked state
 * and raises FilterChanged so a listener can reload the list. The inline setting is a number where
 * only 1 allows cell editing, and setting it keeps the button check and the view's read-only state
 * in step. The click handlers are public and are not attached to the buttons here, so the owner
 * must hook them up.
 */
using System;
using System.Windows.Forms;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// 選んだフォルダのディクテーション一覧。上にフィルタとインライン編集の切り替えボタン。
	/// </summary>
	public class ContentsListPane : GridPane
	{
		private readonly ToolStrip buttons;
		private readonly ToolStripButton contentsFilter;
		private readonly ToolStripButton contentsInline;
		private bool isupdate;
		private bool filterOn;
		/// <summary>
		/// Only the value 1 turns editing on; 0 and any other value leave the view read-only.
		/// </summary>
		private uint inlineEditEnable;

		public ContentsListPane()
		{
			this.buttons = new ToolStrip();
			this.buttons.Dock = DockStyle.Top;
			this.buttons.GripStyle = ToolStripGripStyle.Hidden;
			this.contentsFilter = new ToolStripButton();
			this.contentsFilter.ToolTipText = "Filter";
			this.contentsInline = new ToolStripButton();
			this.contentsInline.ToolTipText = "Inline edit";
			this.buttons.Items.Add(this.contentsFilter);
			this.buttons.Items.Add(this.contentsInline);
			this.Controls.Add(this.buttons);
		}

		public ToolStripButton ContentsFilter
		{
			get { return this.contentsFilter; }
		}

		public ToolStripButton ContentsInline
		{
			get { return this.contentsInline; }
		}

		/// <summary>一覧を作り直している最中か。</summary>
		public bool Isupdate
		{
			get { return this.isupdate; }
			set { this.isupdate = value; }
		}

		public bool FilterOn
		{
			get { return this.filterOn; }
		}

		/// <summary>一覧のセルをその場で編集できるか(1 = する、0 = しない)。</summary>
		public uint InlineEditEnable
		{
			get { return this.inlineEditEnable; }
			set
			{
				this.inlineEditEnable = value;
				this.contentsInline.Checked = value == 1;
				// This assumes the view already exists when the setting is applied.
				this.CurrentView.ReadOnly = value != 1;
			}
		}

		/// <summary>フィルタの ON/OFF を切り替え、一覧を読み直させる。</summary>
		public void filterOnOffButton_Click(object sender, EventArgs e)
		{
			this.filterOn = !this.filterOn;
			this.contentsFilter.Checked = this.filterOn;
			// The handler is copied to a local first so that an unsubscribe between the null check
			// and the call cannot leave a null delegate to invoke.
			EventHandler handler = this.FilterChanged;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		/// <summary>いまのインライン編集の設定をボタンと一覧に当て直す(切り替えは画面の ContentsInline_Click)。</summary>
		public void inlineEditButton_Click(object sender, EventArgs e)
		{
			// This does not toggle anything. It pushes the stored value back through the setter so
			// the button check and the read-only state match it again.
			this.InlineEditEnable = this.inlineEditEnable;
		}

		/// <summary>フィルタが切り替わったとき(WorkArea が一覧を読み直す)。</summary>
		public event EventHandler FilterChanged;

		public void Sort(DSSDataGridView.ColumnType column)
		{
			// Repeating the same column reverses the direction, because the view keeps the sort
			// state.
			this.CurrentView.Sort(column);
		}
	}
}

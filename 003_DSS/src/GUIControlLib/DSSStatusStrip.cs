/*
 * Status bar with three labels: the item and selection counts of a list grid, the transfer status,
 * and the Windows user name. The counts label springs to take the spare width, which pushes the
 * other two to the right.
 */
using System.Windows.Forms;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// ステータスバー: 一覧の件数と選択数、送受信の状態、利用者 ID。
	/// </summary>
	public class DSSStatusStrip : StatusStrip
	{
		private readonly ToolStripStatusLabel itemsLabel;
		private readonly ToolStripStatusLabel idLabel;
		private readonly ToolStripStatusLabel transferLabel;
		private DSSDataGridView contentList;

		public DSSStatusStrip()
		{
			this.itemsLabel = new ToolStripStatusLabel();
			this.itemsLabel.Spring = true;
			this.itemsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.idLabel = new ToolStripStatusLabel();
			this.transferLabel = new ToolStripStatusLabel();
			this.Items.Add(this.itemsLabel);
			this.Items.Add(this.transferLabel);
			this.Items.Add(this.idLabel);
		}

		/// <summary>件数を出す一覧。</summary>
		public DSSDataGridView ContentList
		{
			get { return this.contentList; }
			set { this.contentList = value; }
		}

		/// <summary>一覧の件数と選択数を出す。</summary>
		public void SetDefaultStatus(DSSDataGridView list)
		{
			if (list == null)
			{
				// A null list clears only the counts text and keeps the list that was remembered
				// before.
				this.itemsLabel.Text = string.Empty;
				return;
			}
			this.contentList = list;
			// The counts are read at call time, so this must be called again after rows or the
			// selection change.
			this.itemsLabel.Text = string.Format("{0} item(s), {1} selected", list.Rows.Count, list.SelectedRows.Count);
		}

		public string StatusText
		{
			get { return this.itemsLabel.Text; }
		}

		/// <summary>送受信の状態(失敗ならその文)を出す。</summary>
		public void SetTransferStatus(string text)
		{
			// Line breaks are flattened so the text fits on one line, while the tooltip keeps it
			// whole. For example, "Failed\r\nRetry" shows as "Failed Retry".
			this.transferLabel.Text = text.Replace("\r", string.Empty).Replace("\n", " ");
			this.transferLabel.ToolTipText = text;
		}

		/// <summary>利用者(作成者) ID を出す。</summary>
		public void IDWrite()
		{
			// This shows the Windows logon name of the current process.
			this.idLabel.Text = System.Environment.UserName;
		}
	}
}

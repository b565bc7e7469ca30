/*
 * A pane hosting one DSSDataGridView whose right-click menu is built from the public handler
 * fields the owning screen has filled. The menu is rebuilt every time it opens, so assigning or
 * clearing a handler takes effect at the next opening. Each item's Click calls its handler
 * directly. Grid selection changes are passed on through selectionChangedEvent, and Enter and
 * Leave keep FocusedPane in step with the grid's focus.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// 一覧を持つペイン(ContentsListPane / InformationPane)。右クリックメニューの各項目は、
	/// 画面が渡したハンドラ(*Handler)をそのまま呼ぶ。null のハンドラの項目は出さない。
	/// </summary>
	public class GridPane : PaneBase
	{
		private readonly DSSDataGridView list;
		private readonly ContextMenuStrip context;
		/// <summary>
		/// Starts true to match the grid's default single cell borders, since the setter is not run
		/// at construction.
		/// </summary>
		private bool gridLines = true;

		public EventHandler PlayHandler;
		public EventHandler EditDictationHandler;
		public EventHandler ConvertDictationHandler;
		public EventHandler StartVoiceRecognitionHandler;
		public EventHandler EncryptHandler;
		public EventHandler DecryptHandler;
		public EventHandler EditJobDataHandler;
		public EventHandler SubmitForEmailHandler;
		public EventHandler SubmitForFTPHandler;
		public EventHandler OpenDocumentHandler;
		public EventHandler AssociateWithDocumenttHandler;
		public EventHandler RemoveAssociateWithDocumenttHandler;
		public EventHandler CopyToFolderHandler;
		public EventHandler MoveToFolderHandler;
		public EventHandler DeleteHandler;
		public EventHandler RestoreHandler;
		public EventHandler StartTranscriptionHandler;
		public EventHandler ChangeStatusHandler;
		public EventHandler PlayCheckHandler;

		/// <summary>一覧の選択が変わったとき。</summary>
		public event EventHandler selectionChangedEvent;

		public GridPane()
		{
			this.list = new DSSDataGridView();
			this.list.Dock = DockStyle.Fill;
			this.context = new ContextMenuStrip();
			this.context.Opening += new System.ComponentModel.CancelEventHandler(this.context_Opening);
			this.list.ContextMenuStrip = this.context;
			this.list.SelectionChanged += delegate(object sender, EventArgs e)
			{
				// Copying the delegate first means a handler removed between the null test and the
				// call can't cause a null reference.
				EventHandler handler = this.selectionChangedEvent;
				if (handler != null)
				{
					// The sender is the grid, not the pane.
					handler(this.list, e);
				}
			};
			this.list.Enter += delegate { this.FocusedPane = true; };
			this.list.Leave += delegate { this.FocusedPane = false; };
			this.Controls.Add(this.list);
		}

		/// <summary>このペインの一覧。</summary>
		public DSSDataGridView CurrentView
		{
			get { return this.list; }
		}

		public bool GridLines
		{
			get { return this.gridLines; }
			set
			{
				this.gridLines = value;
				this.list.CellBorderStyle = value ? DataGridViewCellBorderStyle.Single : DataGridViewCellBorderStyle.None;
			}
		}

		private void context_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Items from the last opening are discarded so the menu matches the current handlers;
			// the order of the calls below is the menu order.
			this.context.Items.Clear();
			Add(1630, PlayHandler);
			Add(1043, EditDictationHandler);
			Add(1071, ConvertDictationHandler);
			Add(1101, StartVoiceRecognitionHandler);
			Add(1081, EncryptHandler);
			Add(1075, DecryptHandler);
			Add(1627, OpenDocumentHandler);
			Add(1589, AssociateWithDocumenttHandler);
			Add(1636, RemoveAssociateWithDocumenttHandler);
			Add(1034, EditJobDataHandler);
			Add(1069, ChangeStatusHandler);
			Add(1073, CopyToFolderHandler);
			Add(1091, MoveToFolderHandler);
			Add(1076, DeleteHandler);
			// With id 0, these two items take their label from the literal text instead of the
			// Glossary.
			Add(0, SubmitForEmailHandler, "E-mail");
			Add(0, SubmitForFTPHandler, "FTP");
			// Cancelling keeps the menu hidden when no handler is set or no row is selected.
			e.Cancel = this.context.Items.Count == 0 || this.list.SelectedRows.Count == 0;
		}

		private void Add(int id, EventHandler handler)
		{
			Add(id, handler, null);
		}

		private void Add(int id, EventHandler handler, string text)
		{
			// A null handler means the command is not offered, so no item is added.
			if (handler == null)
			{
				return;
			}
			ToolStripMenuItem item = new ToolStripMenuItem(text ?? DSS.GUIResourceLib.Glossary.GetString(id));
			item.Click += handler;
			this.context.Items.Add(item);
		}
	}
}

/*
 * Shows a topmost window that lists notified dictations in a details ListView, with one column per
 * DisplayColumn entry and one row per NotifyDictation, and takes headings from GlossaryWrapper.
 * Callers set DisplayColumn and DictationList, then call SetDisplayInformation, which rebuilds
 * columns and rows from both. Only a DictationList set while visible rebuilds on its own. The
 * Shown event starts the close timer, and an AutoCloseTime set while visible restarts it; the
 * first tick closes the form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DSS.DictationLib;

namespace Notification
{
	/// <summary>
	/// 新着DSの通知ウィンドウ（一覧は DisplayColumn の列順、DictationList の行順で表示する）
	/// </summary>
	internal class NotificationWindow : Form
	{
		/// <summary>辞書ID: アプリケーション名</summary>
		private const int ID_TITLE = 1038;
		/// <summary>辞書ID: 新着メッセージ</summary>
		private const int ID_MESSAGE = 1111;
		/// <summary>辞書ID: 閉じるボタン</summary>
		private const int ID_CLOSE = 9301;
		/// <summary>辞書ID: 送信者</summary>
		private const int ID_SENDER = 9302;
		/// <summary>辞書ID: オプション項目 ({0}: 項目番号)</summary>
		private const int ID_OPTION_ITEM = 9303;

		private Label labelMessage;
		private ListView listDictation;
		private Button buttonClose;
		private Timer timerClose;

		/// <summary>表示項目（出力順）</summary>
		private List<ColumnItem> displayColumn = new List<ColumnItem>();

		/// <summary>表示するDS</summary>
		private List<NotifyDictation> dictationList = new List<NotifyDictation>();

		/// <summary>自動で閉じるまでの時間（ミリ秒、0以下なら閉じない）</summary>
		private int autoCloseTime;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		internal NotificationWindow()
		{
			// Must come first, because it creates the controls whose Text is set next.
			InitializeComponent();
			this.Text = GlossaryWrapper.GetString(ID_TITLE);
			this.labelMessage.Text = GlossaryWrapper.GetString(ID_MESSAGE);
			this.buttonClose.Text = GlossaryWrapper.GetString(ID_CLOSE);
		}

		/// <summary>
		/// 自動で閉じるまでの時間（ミリ秒）。表示中に設定すると、その時点から数え直す。
		/// </summary>
		internal int AutoCloseTime
		{
			get { return this.autoCloseTime; }
			set
			{
				this.autoCloseTime = value;
				// Before the form is shown, only the value is stored and Shown starts the timer
				// later.
				if (this.Visible)
				{
					StartAutoClose();
				}
			}
		}

		/// <summary>
		/// 表示項目（出力順）
		/// </summary>
		internal List<ColumnItem> DisplayColumn
		{
			get { return this.displayColumn; }
			// Null becomes an empty list, so the loops never see null; no rebuild happens here.
			set { this.displayColumn = value != null ? value : new List<ColumnItem>(); }
		}

		/// <summary>
		/// 表示するDS。表示中に設定すると一覧を作り直す。
		/// </summary>
		internal List<NotifyDictation> DictationList
		{
			get { return this.dictationList; }
			set
			{
				// Null becomes an empty list, which empties the list on rebuild.
				this.dictationList = value != null ? value : new List<NotifyDictation>();
				if (this.Visible)
				{
					SetDisplayInformation();
				}
			}
		}

		/// <summary>
		/// 表示項目と表示するDSから一覧を作る
		/// </summary>
		internal void SetDisplayInformation()
		{
			this.listDictation.BeginUpdate();
			this.listDictation.Items.Clear();
			// Columns are cleared too, so a changed DisplayColumn takes effect on the next
			// rebuild.
			this.listDictation.Columns.Clear();

			foreach (ColumnItem column in this.displayColumn)
			{
				this.listDictation.Columns.Add(GetColumnText(column), 120);
			}

			foreach (NotifyDictation notify in this.dictationList)
			{
				ListViewItem item = null;
				foreach (ColumnItem column in this.displayColumn)
				{
					string text = GetItemText(column, notify);
					// The first column's text becomes the item text and the rest become sub-items,
					// which keeps each sub-item under its matching column.
					if (item == null)
					{
						item = new ListViewItem(text);
					}
					else
					{
						item.SubItems.Add(text);
					}
				}
				// With no display columns the item stays null, so no rows are added.
				if (item != null)
				{
					// Tag keeps the NotifyDictation behind each row.
					item.Tag = notify;
					this.listDictation.Items.Add(item);
				}
			}

			this.listDictation.EndUpdate();
		}

		/// <summary>
		/// 列見出し
		/// </summary>
		private static string GetColumnText(ColumnItem column)
		{
			switch (column)
			{
				case ColumnItem.PriorityLevel: return GlossaryWrapper.GetString(1153);
				case ColumnItem.FileName: return GlossaryWrapper.GetString(1041);
				case ColumnItem.AuthorID: return GlossaryWrapper.GetString(8002);
				case ColumnItem.WorkTypeID: return GlossaryWrapper.GetString(8003);
				case ColumnItem.Folder: return GlossaryWrapper.GetString(1055);
				case ColumnItem.Received: return GlossaryWrapper.GetString(1139);
				case ColumnItem.Sender: return GlossaryWrapper.GetString(ID_SENDER);
				default:
					// Covers the option items: OptionItem03 gives 3 - 1 + 1 = 3, which is
					// formatted into the ID_OPTION_ITEM text.
					return string.Format(GlossaryWrapper.GetString(ID_OPTION_ITEM), column - ColumnItem.OptionItem01 + 1);
			}
		}

		/// <summary>
		/// 一覧の各欄の文字列
		/// </summary>
		private static string GetItemText(ColumnItem column, NotifyDictation notify)
		{
			DictationReference dictation = notify.Dictation;
			switch (column)
			{
				case ColumnItem.PriorityLevel: return dictation.PriorityLevel.ToString();
				case ColumnItem.FileName: return dictation.FileName;
				case ColumnItem.AuthorID: return dictation.AuthorID;
				case ColumnItem.WorkTypeID: return dictation.WorkTypeID;
				case ColumnItem.Folder: return notify.Folder.Name;
				// DateTime.MinValue counts as no delivery date.
				case ColumnItem.Received:
					// 受信していないDSは空欄
					if (dictation.ReceiveInfo == null || dictation.ReceiveInfo.DelivDate == DateTime.MinValue)
					{
						return string.Empty;
					}
					return dictation.ReceiveInfo.DelivDate.ToString();
				case ColumnItem.Sender:
					// メールは送信元アドレス、FTPはプロファイル名
					if (dictation.ReceiveInfo != null && dictation.ReceiveInfo.EMail != null)
					{
						// E-mail is checked before FTP, so if both are set the e-mail sender is
						// shown.
						return dictation.ReceiveInfo.EMail.From;
					}
					if (dictation.ReceiveInfo != null && dictation.ReceiveInfo.FTP != null)
					{
						return dictation.ReceiveInfo.FTP.Profile;
					}
					return string.Empty;
				default:
					// オプション項目はDSに記録された値（項目が無ければ空欄）
					int index = column - ColumnItem.OptionItem01;
					if (dictation.OptionItemData == null || dictation.OptionItemData.Count <= index)
					{
						return string.Empty;
					}
					// Shows the Id of the entry at that position, taken in the collection's
					// enumeration order.
					return dictation.OptionItemData.ToArray()[index].Id;
			}
		}

		/// <summary>
		/// 自動で閉じるタイマを(再)開始する
		/// </summary>
		private void StartAutoClose()
		{
			// Stopping first makes a new value count from now, and a value of 0 or less leaves the
			// window open.
			this.timerClose.Stop();
			if (this.autoCloseTime > 0)
			{
				// The check above also keeps Timer.Interval from receiving a value that is not
				// positive, which it rejects.
				this.timerClose.Interval = this.autoCloseTime;
				this.timerClose.Start();
			}
		}

		private void NotificationWindow_Shown(object sender, EventArgs e)
		{
			// Counting starts only once the window is first displayed.
			StartAutoClose();
		}

		private void timerClose_Tick(object sender, EventArgs e)
		{
			// Stopping before closing keeps a second tick from reaching Close.
			this.timerClose.Stop();
			this.Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The timer is not registered with any container, so it is disposed here.
				this.timerClose.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// デザイナ用メソッド
		/// </summary>
		private void InitializeComponent()
		{
			this.labelMessage = new Label();
			this.listDictation = new ListView();
			this.buttonClose = new Button();
			this.timerClose = new Timer();
			this.SuspendLayout();

			this.labelMessage.AutoSize = true;
			this.labelMessage.Location = new Point(12, 12);

			this.listDictation.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.listDictation.Location = new Point(12, 36);
			this.listDictation.Size = new Size(560, 180);
			this.listDictation.View = View.Details;
			this.listDictation.FullRowSelect = true;
			this.listDictation.GridLines = true;
			this.listDictation.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			this.listDictation.MultiSelect = false;

			this.buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buttonClose.DialogResult = DialogResult.OK;
			this.buttonClose.Location = new Point(497, 226);
			this.buttonClose.Size = new Size(75, 23);

			this.timerClose.Tick += new EventHandler(this.timerClose_Tick);

			this.AcceptButton = this.buttonClose;
			this.CancelButton = this.buttonClose;
			this.ClientSize = new Size(584, 261);
			this.Controls.Add(this.labelMessage);
			this.Controls.Add(this.listDictation);
			this.Controls.Add(this.buttonClose);
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.ShowInTaskbar = true;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.TopMost = true;
			this.Shown += new EventHandler(this.NotificationWindow_Shown);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}

/*
 * Carries out the View menu for the main work area. The toggle properties return the state a click
 * should switch to. Pane and bar properties invert what the WorkArea shows now. Toolbar properties
 * keep their own flag, which starts from the saved options and flips on every read. The column and
 * toolbar dialogs edit the option objects cached in the UtilDataManager singleton and save them
 * with WriteOptionData. They then have the WorkArea rebuild the list or the toolbars. Refresh
 * reloads the current folder through the file operation layer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using DSS.FileOperationLib;
using DSS.FolderLib;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// 表示メニュー: ペイン・ツールバー・ステータスバーの表示の切り替え(読むたびに反転した値を返す)、
	/// 列、並べ替え、フィルタ、インライン編集、最新の情報に更新。
	/// </summary>
	public class ViewEventOperation : EventOperation
	{
		/// <summary>
		/// Receives the icon size taken from UserOtherSettings.uiIconSize after the toolbar has
		/// been customized.
		/// </summary>
		public delegate void ToolbarRefresh(CommonMethods.IconSize size);

		// ツールバーは画面が持つので、最初の切り替えはオプション(起動時の表示)から始める
		private bool? toolBarStandard;
		private bool? toolBarEdit;
		private bool? toolBarEMailFTP;

		public event EventHandler PropertyViewEvent;
		public event ToolbarRefresh toolbarRefresh;

		public ViewEventOperation(WorkArea workArea)
			: base(workArea)
		{
		}

		public DictationTreeView dictationTreeView
		{
			get { return this.workArea.DictationTreeObj; }
		}

		public DeviceTreeView deviceTreeView
		{
			get { return this.workArea.DeviceTreeObj; }
		}

		/// <summary>
		/// Display*Pane is true while hidden, so these return true while the pane is shown.
		/// Assigning the value back to the same Display*Pane property therefore toggles the pane.
		/// </summary>
		public bool FolderNavigation { get { return !this.workArea.DisplayNavigationPane; } }
		public bool PropertyWindow { get { return !this.workArea.DisplayPropertyPane; } }
		public bool InformationWindow { get { return !this.workArea.DisplayInformationPane; } }
		/// <summary>
		/// Reading flips and stores the flag, so the getter has a side effect. With a saved
		/// uiEnabled of 1, the first read returns false and the second returns true.
		/// </summary>
		public bool ToolBarStandard { get { return Flip(ref this.toolBarStandard, delegate(OptionManagement.UsrWcMainWindow w) { return w.clsTbStandard.uiEnabled; }); } }
		public bool ToolBarEdit { get { return Flip(ref this.toolBarEdit, delegate(OptionManagement.UsrWcMainWindow w) { return w.clsTbEdit.uiEnabled; }); } }
		public bool ToolBarEMailFTP { get { return Flip(ref this.toolBarEMailFTP, delegate(OptionManagement.UsrWcMainWindow w) { return w.clsTbEmailFtp.uiEnabled; }); } }
		// 以下は今の表示の逆を返す(起動時にオプションから表示を決めたものも、そのまま切り替わる)
		public bool StatusBar { get { return this.workArea.StatusStripBar == null || !this.workArea.StatusStripBar.Visible; } }
		/// <summary>
		/// A missing panel or a panel without a parent counts as hidden, so the result is true.
		/// </summary>
		public bool PlaybackControlBar { get { return this.ControlPanel == null || this.ControlPanel.Parent == null || !this.ControlPanel.Parent.Visible; } }
		public bool Gridlines { get { return !this.workArea.ContentsListsGridlines.GridLines; } }
		public bool FilterOnOff { get { return !this.workArea.ContentsListsGridlines.FilterOn; } }
		/// <summary>
		/// Only an InlineEditEnable of exactly 1 counts as on; any other value makes this return
		/// true.
		/// </summary>
		public bool InlineEdit { get { return this.workArea.ContentsListsGridlines.InlineEditEnable != 1; } }

		/// <summary>
		/// On the first read the flag starts from the saved option. With no manager or saved main
		/// window it starts as true, so that first read returns false.
		/// </summary>
		private static bool Flip(ref bool? state, Func<OptionManagement.UsrWcMainWindow, uint> enabledAtStart)
		{
			if (state == null)
			{
				UtilDataManager manager = UtilDataManager.GetInstance();
				state = manager == null || manager.UserMainWindow == null || enabledAtStart(manager.UserMainWindow) != 0;
			}
			state = !state.Value;
			return state.Value;
		}

		/// <summary>メイン画面を隠し、再生バーだけの小さな再生コントロールウィンドウにする。閉じるとメイン画面へ戻る。</summary>
		public void SwitchToPlaybackControlWindow()
		{
			PlayEventOperation play = this.workArea.PlayEvent;
			// The main bar's panel is kept through the base-class property so the closing handler
			// can put it back.
			ControlPanel mainPanel = ((EventOperation)play).ControlPanel;
			// 窓の題名(メイン画面の、選んだディクテーション)とボタンが働くディクテーションをそろえる
			play.OpenSelected();
			Form window = new Form();
			window.Name = "PlaybackControlWindow";
			window.Text = this.workArea.ParentFormMain == null ? string.Empty : this.workArea.ParentFormMain.Text;
			window.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			window.StartPosition = FormStartPosition.CenterScreen;
			window.TopMost = true;
			ControlPanel panel = new ControlPanel();
			// メインの再生バーと同じボタンにする(編集で開いたディクテーションには録音のボタンも残す)
			panel.HideButtonsHiddenIn(mainPanel, play.Player != null && play.Player.OpenMode == DSS.PlayerLib.OpenMode.Edit);
			// 見えるボタン・スライダ・時間が一列に全部入る幅にする
			window.ClientSize = new System.Drawing.Size(panel.Controls[0].PreferredSize.Width, panel.Height);
			panel.Dock = DockStyle.Fill;
			window.Controls.Add(panel);
			// From here the play operation drives the small window's panel until the closing
			// handler restores the main one.
			play.ControlPanel = panel;
			window.FormClosed += delegate
			{
				// メインの再生バーのボタンはつないであるので、基底の設定で戻すだけにする(二重につながない)
				((EventOperation)play).ControlPanel = mainPanel;
				play.UpdatePanel();
				this.workArea.ShowAll();
				this.workArea.RaisePlayBackFormClose();
			};
			// The main form is hidden before the small window is shown. ShowAll in the closing
			// handler shows it again and restores it from minimized.
			this.workArea.HideAll();
			window.Show();
			// Brings the new panel's buttons in line with the player state once the window is up.
			play.UpdatePanel();
		}

		/// <summary>
		/// The switch is offered only while a player exists.
		/// </summary>
		public bool SwitchToPlaybackControlWindowCheck() { return this.workArea.PlayEvent.Player != null; }

		public bool SortCheck() { return this.workArea.CurrentFolder != null; }
		public bool InlineEditCheck() { return this.workArea.CurrentFolder != null; }

		/// <summary>
		/// 表示する列と、列ごとのフィルタ条件(一致させる値、複数は ; で区切る。空ならその列は絞らない)を選ばせ、
		/// 選んだフォルダの一覧の設定(起動時と一覧の作り直しで読む)へ書いて保存する。
		/// </summary>
		public void ColumnsToDisplay()
		{
			// Always the content list pane's grid, even when the information pane's list has
			// focus.
			DSSDataGridView view = this.workArea.GetCurrentContentListPaneView();
			UtilDataManager manager = UtilDataManager.GetInstance();
			FolderReference folder = this.workArea.CurrentFolder;
			// With no manager or no current folder there are no saved items. The dialog then only
			// changes column visibility in the grid.
			OptionManagement.UsrWcMainWindowListView listView = manager == null || folder == null ? null : manager.GetUsrMainWindowListViews(folder.FolderType);
			Hashtable items = listView == null ? null : listView.cntItems;
			CheckedListBox list = new CheckedListBox();
			list.Dock = DockStyle.Fill;
			list.CheckOnClick = true;
			// Filter texts by column index. A column gets its saved text only when its saved
			// filter flag is nonzero, otherwise an empty string.
			string[] specify = new string[view.Columns.Count];
			foreach (DataGridViewColumn column in view.Columns)
			{
				// Columns are added in collection order, so list item i is column index i, which
				// the save loop below relies on.
				list.Items.Add(column.HeaderText, column.Visible);
				OptionManagement.UsrWcMainWindowListItem item = DSSDataGridView.GetMatchListItem(items, column.Name);
				specify[column.Index] = item != null && item.uiFilter != 0 ? item.strSpecify : string.Empty;
			}
			Label label = new Label();
			label.Text = "Filter";
			label.Dock = DockStyle.Bottom;
			TextBox filter = new TextBox();
			filter.Dock = DockStyle.Bottom;
			// Index of the column whose text the box shows now; -1 before the first selection.
			int shown = -1;
			list.SelectedIndexChanged += delegate
			{
				// Stores the edited text of the column shown before, then loads the new one, so
				// switching columns keeps the edits.
				if (shown >= 0) specify[shown] = filter.Text;
				shown = list.SelectedIndex;
				filter.Text = shown >= 0 ? specify[shown] : string.Empty;
			};
			// This selection fires the handler above, so shown and the box are set before the
			// dialog opens.
			list.SelectedIndex = (int)DSSDataGridView.ColumnType.FileName;
			// When AskOk returns false, nothing in the grid or the options changes.
			if (!AskOk(DSS.GUIResourceLib.Glossary.GetString(1070), 260, 380, list, label, filter))
			{
				return;
			}
			// The text still in the box belongs to the last shown column and has not passed
			// through the selection handler.
			specify[shown] = filter.Text;
			for (int i = 0; i < list.Items.Count; i++)
			{
				// The file name column stays visible even when unchecked.
				view.Columns[i].Visible = list.GetItemChecked(i) || i == (int)DSSDataGridView.ColumnType.FileName;
				OptionManagement.UsrWcMainWindowListItem item = DSSDataGridView.GetMatchListItem(items, view.Columns[i].Name);
				if (item == null) continue;
				// 先頭の列(ロック)の表示はフォルダで決まるので、設定の表示は書き換えない
				if (i != (int)DSSDataGridView.ColumnType.Lock) item.uiEnabled = view.Columns[i].Visible ? 1u : 0u;
				// A non-empty text turns the column filter on. "A;B" sets uiFilter to 1 and
				// strSpecify to "A;B", while an empty text sets uiFilter to 0.
				item.uiFilter = specify[i].Length > 0 ? 1u : 0u;
				item.strKind = "specified";
				item.strSpecify = specify[i];
			}
			// Saved only when settings existed for the folder; otherwise only the grid columns
			// changed.
			if (items != null)
			{
				listView.cntItems = items;
				manager.WriteOptionData();
			}
			// RefreshList reapplies the column settings and, while the filter is on, passes them
			// as the filter.
			this.workArea.RefreshList();
		}

		/// <summary>
		/// ツールバーのボタンの表示と順序を選ばせてツールバーの設定(ui名 と ui名Order)へ書き、保存してから
		/// 画面へ知らせてツールバーを作り直させる。画面は開く前に今のボタンを設定へ読み込んでいる。
		/// </summary>
		public void ToolBarCustomize()
		{
			UtilDataManager manager = UtilDataManager.GetInstance();
			OptionManagement.UsrWcMainWindow mw = manager == null ? null : manager.UserMainWindow;
			if (mw != null)
			{
				List<KeyValuePair<object, PropertyInfo>> entries = new List<KeyValuePair<object, PropertyInfo>>();
				CheckedListBox list = new CheckedListBox();
				list.Dock = DockStyle.Fill;
				list.CheckOnClick = true;
				// The three toolbar objects are visited in a fixed order, so the list shows every
				// button of the first bar, then the second, then the third.
				foreach (object bar in new object[] { mw.clsTbStandard, mw.clsTbEdit, mw.clsTbEmailFtp })
				{
					List<PropertyInfo> buttons = new List<PropertyInfo>();
					foreach (PropertyInfo p in bar.GetType().GetProperties())
					{
						// A button is any uint property with a partner named by appending "Order".
						// The property holds the shown flag and the partner holds the position.
						if (p.PropertyType == typeof(uint) && bar.GetType().GetProperty(p.Name + "Order") != null) buttons.Add(p);
					}
					// 表示しているものを順序どおりに先へ、隠しているものはそのあと
					buttons.Sort(delegate(PropertyInfo a, PropertyInfo b)
					{
						// Comparing b with a puts shown buttons before hidden ones, and ties are
						// ordered by ascending saved Order.
						int shown = Shown(bar, b).CompareTo(Shown(bar, a));
						return shown != 0 ? shown : Order(bar, a).CompareTo(Order(bar, b));
					});
					string barName = bar.GetType().Name.Replace("UsrWcMainWindow", string.Empty).Replace("ToolBar", string.Empty);
					foreach (PropertyInfo p in buttons)
					{
						// Substring(2) drops the first two characters of the property name for
						// display.
						list.Items.Add(barName + " - " + p.Name.Substring(2), Shown(bar, p));
						// entries stays parallel to the list items, because MoveEntry moves both
						// together, so index i always names the same button.
						entries.Add(new KeyValuePair<object, PropertyInfo>(bar, p));
					}
				}
				Button up = new Button();
				up.Text = DSS.GUIResourceLib.Glossary.GetString(1213);
				up.Dock = DockStyle.Bottom;
				up.Click += delegate { MoveEntry(list, entries, -1); };
				Button down = new Button();
				down.Text = DSS.GUIResourceLib.Glossary.GetString(1078);
				down.Dock = DockStyle.Bottom;
				down.Click += delegate { MoveEntry(list, entries, 1); };
				if (!AskOk(DSS.GUIResourceLib.Glossary.GetString(1593).Replace("&", string.Empty), 320, 460, list, up, down))
				{
					return;
				}
				// Next order number per toolbar object; a missing key reads as 0 through
				// TryGetValue.
				Dictionary<object, uint> next = new Dictionary<object, uint>();
				for (int i = 0; i < entries.Count; i++)
				{
					object bar = entries[i].Key;
					uint order;
					next.TryGetValue(bar, out order);
					// The check box gives the shown flag 1 or 0. The order is the button's
					// position among entries of the same bar in the final list: bar entries at
					// list positions 5, 6 and 9 get orders 0, 1 and 2.
					entries[i].Value.SetValue(bar, list.GetItemChecked(i) ? 1u : 0u, null);
					bar.GetType().GetProperty(entries[i].Value.Name + "Order").SetValue(bar, order, null);
					next[bar] = order + 1;
				}
				manager.WriteOptionData();
			}
			// Raised even when there was no manager or saved main window to edit.
			this.workArea.RaiseToolBarCustomized();
			if (this.toolbarRefresh != null && manager != null && manager.UserOtherSettings != null)
			{
				// A uiIconSize of 0 means small icons; any other value means large.
				this.toolbarRefresh(manager.UserOtherSettings.uiIconSize == 0 ? CommonMethods.IconSize.Small : CommonMethods.IconSize.Large);
			}
		}

		/// <summary>
		/// Nonzero means the button is shown; Order reads the matching "Order" partner property.
		/// </summary>
		private static bool Shown(object bar, PropertyInfo button) { return (uint)button.GetValue(bar, null) != 0; }

		private static uint Order(object bar, PropertyInfo button) { return (uint)bar.GetType().GetProperty(button.Name + "Order").GetValue(bar, null); }

		/// <summary>選んだ項目を一つ上(-1)か下(+1)へ動かす(チェックも一緒に)。</summary>
		private static void MoveEntry(CheckedListBox list, List<KeyValuePair<object, PropertyInfo>> entries, int step)
		{
			int from = list.SelectedIndex;
			int to = from + step;
			// No selection, or a move past either end, does nothing: moving the first item up (0
			// to -1) is ignored.
			if (from < 0 || to < 0 || to >= list.Items.Count) return;
			object text = list.Items[from];
			bool check = list.GetItemChecked(from);
			KeyValuePair<object, PropertyInfo> entry = entries[from];
			list.Items.RemoveAt(from);
			entries.RemoveAt(from);
			list.Items.Insert(to, text);
			list.SetItemChecked(to, check);
			entries.Insert(to, entry);
			// Reselecting the moved item lets repeated clicks keep moving it.
			list.SelectedIndex = to;
		}

		/// <summary>選んだフォルダを読み直す。</summary>
		public void Refresh()
		{
			if (this.FileOp != null && this.workArea.CurrentFolder != null)
			{
				// With a file operation and a current folder, the result of RefreshFolder goes to
				// Done. Otherwise only the list is rebuilt from what is already loaded.
				Done(this.FileOp.RefreshFolder(this.workArea.CurrentFolder), "Refresh");
				return;
			}
			this.workArea.RefreshList();
		}

		internal void RaisePropertyView()
		{
			if (this.PropertyViewEvent != null) this.PropertyViewEvent(this, EventArgs.Empty);
		}
	}
}

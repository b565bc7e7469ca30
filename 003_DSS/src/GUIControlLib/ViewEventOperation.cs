using System;
using System.Windows.Forms;
using DSS.FileOperationLib;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// 表示メニュー: ペイン・ツールバー・ステータスバーの表示の切り替え(読むたびに反転した値を返す)、
	/// 列、並べ替え、フィルタ、インライン編集、最新の情報に更新。
	/// </summary>
	public class ViewEventOperation : EventOperation
	{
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

		public bool FolderNavigation { get { return !this.workArea.DisplayNavigationPane; } }
		public bool PropertyWindow { get { return !this.workArea.DisplayPropertyPane; } }
		public bool InformationWindow { get { return !this.workArea.DisplayInformationPane; } }
		public bool ToolBarStandard { get { return Flip(ref this.toolBarStandard, delegate(OptionManagement.UsrWcMainWindow w) { return w.clsTbStandard.uiEnabled; }); } }
		public bool ToolBarEdit { get { return Flip(ref this.toolBarEdit, delegate(OptionManagement.UsrWcMainWindow w) { return w.clsTbEdit.uiEnabled; }); } }
		public bool ToolBarEMailFTP { get { return Flip(ref this.toolBarEMailFTP, delegate(OptionManagement.UsrWcMainWindow w) { return w.clsTbEmailFtp.uiEnabled; }); } }
		// 以下は今の表示の逆を返す(起動時にオプションから表示を決めたものも、そのまま切り替わる)
		public bool StatusBar { get { return this.workArea.StatusStripBar == null || !this.workArea.StatusStripBar.Visible; } }
		public bool PlaybackControlBar { get { return this.ControlPanel == null || this.ControlPanel.Parent == null || !this.ControlPanel.Parent.Visible; } }
		public bool Gridlines { get { return !this.workArea.ContentsListsGridlines.GridLines; } }
		public bool FilterOnOff { get { return !this.workArea.ContentsListsGridlines.FilterOn; } }
		public bool InlineEdit { get { return this.workArea.ContentsListsGridlines.InlineEditEnable != 1; } }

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
			ControlPanel mainPanel = ((EventOperation)play).ControlPanel;
			Form window = new Form();
			window.Name = "PlaybackControlWindow";
			window.Text = this.workArea.ParentFormMain == null ? string.Empty : this.workArea.ParentFormMain.Text;
			window.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			window.StartPosition = FormStartPosition.CenterScreen;
			window.TopMost = true;
			ControlPanel panel = new ControlPanel();
			window.ClientSize = panel.Size;
			panel.Dock = DockStyle.Fill;
			window.Controls.Add(panel);
			play.ControlPanel = panel;
			window.FormClosed += delegate
			{
				// メインの再生バーのボタンはつないであるので、基底の設定で戻すだけにする(二重につながない)
				((EventOperation)play).ControlPanel = mainPanel;
				play.UpdatePanel();
				this.workArea.RaisePlayBackFormClose();
			};
			this.workArea.HideAll();
			window.Show();
			play.UpdatePanel();
		}

		public bool SwitchToPlaybackControlWindowCheck() { return this.workArea.PlayEvent.Player != null; }

		public bool SortCheck() { return this.workArea.CurrentFolder != null; }
		public bool InlineEditCheck() { return this.workArea.CurrentFolder != null; }

		/// <summary>表示する列を選ばせる。</summary>
		public void ColumnsToDisplay()
		{
			DSSDataGridView view = this.workArea.GetCurrentContentListPaneView();
			using (Form dialog = new Form())
			{
				dialog.Text = DSS.GUIResourceLib.Glossary.GetString(1070);
				dialog.StartPosition = FormStartPosition.CenterParent;
				dialog.Size = new System.Drawing.Size(260, 340);
				CheckedListBox list = new CheckedListBox();
				list.Dock = DockStyle.Fill;
				list.CheckOnClick = true;
				foreach (DataGridViewColumn column in view.Columns)
				{
					list.Items.Add(column.HeaderText, column.Visible);
				}
				Button ok = new Button();
				ok.Text = "OK";
				ok.Dock = DockStyle.Bottom;
				ok.DialogResult = DialogResult.OK;
				dialog.Controls.Add(list);
				dialog.Controls.Add(ok);
				if (dialog.ShowDialog(this.Owner) == DialogResult.OK)
				{
					for (int i = 0; i < list.Items.Count; i++)
					{
						view.Columns[i].Visible = list.GetItemChecked(i) || i == (int)DSSDataGridView.ColumnType.FileName;
					}
				}
			}
		}

		/// <summary>ツールバーの設定が変わったことを画面へ知らせ、アイコンの大きさを合わせさせる。</summary>
		public void ToolBarCustomize()
		{
			this.workArea.RaiseToolBarCustomized();
			UtilDataManager manager = UtilDataManager.GetInstance();
			if (this.toolbarRefresh != null && manager != null && manager.UserOtherSettings != null)
			{
				this.toolbarRefresh(manager.UserOtherSettings.uiIconSize == 0 ? CommonMethods.IconSize.Small : CommonMethods.IconSize.Large);
			}
		}

		/// <summary>選んだフォルダを読み直す。</summary>
		public void Refresh()
		{
			if (this.FileOp != null && this.workArea.CurrentFolder != null)
			{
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

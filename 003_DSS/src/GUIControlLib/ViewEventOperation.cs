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

		private bool toolBarStandard = true;
		private bool toolBarEdit = true;
		private bool toolBarEMailFTP = true;
		private bool statusBar = true;
		private bool playbackControlBar = true;
		private bool gridlines = true;
		private bool filterOnOff;
		private bool inlineEdit;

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
		public bool ToolBarStandard { get { return this.toolBarStandard = !this.toolBarStandard; } }
		public bool ToolBarEdit { get { return this.toolBarEdit = !this.toolBarEdit; } }
		public bool ToolBarEMailFTP { get { return this.toolBarEMailFTP = !this.toolBarEMailFTP; } }
		public bool StatusBar { get { return this.statusBar = !this.statusBar; } }
		public bool PlaybackControlBar { get { return this.playbackControlBar = !this.playbackControlBar; } }
		public bool Gridlines { get { return this.gridlines = !this.gridlines; } }
		public bool FilterOnOff { get { return this.filterOnOff = !this.filterOnOff; } }
		public bool InlineEdit { get { return this.inlineEdit = !this.inlineEdit; } }

		public void SwitchToPlaybackControlWindow()
		{
			this.workArea.RaisePlayBackFormClose();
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
				this.FileOp.RefreshFolder(this.workArea.CurrentFolder);
			}
			this.workArea.RefreshList();
		}

		internal void RaisePropertyView()
		{
			if (this.PropertyViewEvent != null) this.PropertyViewEvent(this, EventArgs.Empty);
		}
	}
}

/*
 * Builds the main work area from three nested split containers and routes events between the
 * panes, the operation groups and the file operation layer. The constructor creates the panes and
 * one of each operation group, all sharing this control, and wires the tree and list events.
 * Initialize, called once, subscribes to FileOperation notifications and loads the folders. The
 * deviceTreeSelected flag decides which tree's selection is the current folder, and every path
 * that changes it ends in RefreshList. RefreshList rebuilds the list and the information pane.
 * File operation notifications go through InvokeOnUI so the controls are touched on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DSS.DictationLib;
using DSS.FileOperationLib;
using DSS.FolderLib;

namespace DSS.GUIControlLib
{
	using ResultCode = DSS.FileOperationLib.ResultCode;

	/// <summary>
	/// メイン画面の作業領域: 左にフォルダツリー(PC と録音機)、右に一覧、下に情報ペイン。
	/// 画面のメニューとボタンは各 *Event(操作グループ)を呼び、操作グループが FileOperation・Player・
	/// TransferOperation・オプションを呼ぶ。
	/// </summary>
	public partial class WorkArea : UserControl
	{
		public delegate void VisibleChangeEventHandler(object sender, VisibleChangeEventArgs e);
		public delegate void ChangeFolderEvent();
		public delegate void UpdateDevice();
		public delegate void xmlChange();

		/// <summary>
		/// mainSplit holds the two trees on the left and the list and information pane on the
		/// right; collapsing Panel1 hides navigation.
		/// </summary>
		private readonly SplitContainer mainSplit;
		private readonly SplitContainer treeSplit;
		/// <summary>
		/// The lower panel of listSplit is shared by the property view and the list view of the
		/// information pane.
		/// </summary>
		private readonly SplitContainer listSplit;
		private readonly DictationTreeView dictationTree;
		private readonly DeviceTreeView deviceTree;
		private readonly ContentsListPane contentsList;
		private readonly InformationPane information;

		private readonly FileEventOperation fileEvent;
		private readonly PlayEventOperation playEvent;
		private readonly ToolsEventOperation toolsEvent;
		private readonly ViewEventOperation viewEvent;
		private readonly EditEventOperation editEvent;
		private readonly FolderEventOperation folderEvent;
		private readonly DeviceEventOperation deviceEvent;
		private readonly HelpEventOperation helpEvent;
		private readonly WorkGroupEventOperation workGroupEvent;

		private Form parentFormMain;
		private DSSStatusStrip statusStripBar;
		/// <summary>
		/// Handlers set by the host form and called from the tree and grid events wired in the
		/// constructor; null means nothing is forwarded.
		/// </summary>
		private TreeViewEventHandler afterSelectEvent;
		private DataGridViewCellEventHandler cellClickEvent;
		private EventHandler selectionChangedEvent;
		private bool initialized;
		/// <summary>
		/// True while the device tree's selection is the current folder. Device-tree selection sets
		/// it, and a PC-tree folder change clears it.
		/// </summary>
		private bool deviceTreeSelected;
		/// <summary>
		/// Device folders grouped per device, keyed by the target device, or by this control when
		/// the event names none. The device tree is always built from all groups together.
		/// </summary>
		private readonly Dictionary<object, List<FolderReference>> deviceFolders = new Dictionary<object, List<FolderReference>>();
		private EventOperation.FolderSelectorDelegate folderSelector;
		private Func<DictationReference, int> splitPositionProvider;

		public event EventHandler AddDevice;
		public event EventHandler DeleteDevice;
		public event EventHandler NewDictationEvent;
		public event EventHandler EditDictationEvent;
		public event EventHandler DirectRecordingEvent;
		public event EventHandler DownloadAllEvent;
		public event EventHandler GetPCTimeEvent;
		public event EventHandler HotkeysOnOffEvent;
		public event EventHandler StartVoiceRecognition;
		public event EventHandler PlayBackFormClose;
		public event EventHandler ToolBarCustomized;
		public event EventHandler mainHide;
		public event ChangeFolderEvent ChangeFolder;
		public event ItemStatusChangedEventHandler StatusBarChange;
		public event PaneBase.ToolbarRefreshEvent ToolbarRefresh;
		public event UpdateDevice UpdateDevcieEvent;
		public event xmlChange XMLChange;
		public event VisibleChangeEventHandler FolderNavigationVisibleChange;
		public event VisibleChangeEventHandler PropertyWindowVisibleChange;
		public event VisibleChangeEventHandler InformationWindowVisibleChange;

		public WorkArea()
		{
			this.dictationTree = new DictationTreeView();
			this.dictationTree.Dock = DockStyle.Fill;
			this.deviceTree = new DeviceTreeView();
			this.deviceTree.Dock = DockStyle.Fill;
			this.contentsList = new ContentsListPane();
			this.contentsList.Dock = DockStyle.Fill;
			this.information = new InformationPane();
			this.information.Dock = DockStyle.Fill;

			this.treeSplit = new SplitContainer();
			this.treeSplit.Dock = DockStyle.Fill;
			this.treeSplit.Orientation = Orientation.Horizontal;
			this.treeSplit.Panel1.Controls.Add(this.dictationTree);
			this.treeSplit.Panel2.Controls.Add(this.deviceTree);

			this.listSplit = new SplitContainer();
			this.listSplit.Dock = DockStyle.Fill;
			this.listSplit.Orientation = Orientation.Horizontal;
			this.listSplit.Panel1.Controls.Add(this.contentsList);
			this.listSplit.Panel2.Controls.Add(this.information);

			this.mainSplit = new SplitContainer();
			this.mainSplit.Dock = DockStyle.Fill;
			this.mainSplit.Panel1.Controls.Add(this.treeSplit);
			this.mainSplit.Panel2.Controls.Add(this.listSplit);
			this.Controls.Add(this.mainSplit);
			this.Size = new Size(800, 500);

			// Every operation group gets this control as its work area.
			this.fileEvent = new FileEventOperation(this);
			this.playEvent = new PlayEventOperation(this);
			this.toolsEvent = new ToolsEventOperation(this);
			this.viewEvent = new ViewEventOperation(this);
			this.editEvent = new EditEventOperation(this);
			this.folderEvent = new FolderEventOperation(this);
			this.deviceEvent = new DeviceEventOperation(this);
			this.helpEvent = new HelpEventOperation(this);
			this.workGroupEvent = new WorkGroupEventOperation(this);

			// PC のツリーで選んだら、一覧を読む前に録音機のツリーの選択をやめる(ChangeFolder は下の AfterSelect より先に来る)
			this.dictationTree.ChangeFolder += delegate
			{
				this.deviceTreeSelected = false;
				this.dictationTree_ChangeFolder();
			};
			// A click on the node already selected raises no AfterSelect, so ListChosenNode
			// handles switching back to this tree's list.
			this.dictationTree.Tree.NodeMouseClick += delegate(object sender, TreeNodeMouseClickEventArgs e) { ListChosenNode(e, this.dictationTree.Tree, false); };
			this.dictationTree.Tree.AfterSelect += delegate(object sender, TreeViewEventArgs e)
			{
				if (this.afterSelectEvent != null)
				{
					this.afterSelectEvent(sender, e);
				}
			};
			// Selecting in the device tree makes it the current source and rebuilds the list.
			this.deviceTree.Tree.AfterSelect += delegate(object sender, TreeViewEventArgs e)
			{
				this.deviceTreeSelected = true;
				this.dictationTree_ChangeFolder();
			};
			this.deviceTree.Tree.NodeMouseClick += delegate(object sender, TreeNodeMouseClickEventArgs e) { ListChosenNode(e, this.deviceTree.Tree, true); };
			this.contentsList.CurrentView.CellClick += delegate(object sender, DataGridViewCellEventArgs e)
			{
				if (this.cellClickEvent != null)
				{
					this.cellClickEvent(sender, e);
				}
			};
			// Header clicks have RowIndex -1 and are ignored; a double click on a data row calls
			// PlayStop.
			this.contentsList.CurrentView.CellDoubleClick += delegate(object sender, DataGridViewCellEventArgs e)
			{
				if (e.RowIndex >= 0)
				{
					this.playEvent.PlayStop();
				}
			};
			// インライン編集: ジョブデータの列だけを編集させ、終わったら書き込む(一覧の作り直しは編集の終わったあと)
			this.contentsList.CurrentView.CellBeginEdit += delegate(object sender, DataGridViewCellCancelEventArgs e)
			{
				// Editing is cancelled for every column except author ID, work type ID and notes.
				e.Cancel = e.ColumnIndex != (int)DSSDataGridView.ColumnType.AuthorID && e.ColumnIndex != (int)DSSDataGridView.ColumnType.WorkTypeID
					&& e.ColumnIndex != (int)DSSDataGridView.ColumnType.Notes;
			};
			this.contentsList.CurrentView.CellEndEdit += delegate(object sender, DataGridViewCellEventArgs e)
			{
				// Row, value and dictation are taken now, but EditCell runs later through
				// BeginInvoke. A null cell value is passed as null, any other as its string.
				DataGridViewRow row = this.contentsList.CurrentView.Rows[e.RowIndex];
				object value = row.Cells[e.ColumnIndex].Value;
				DictationReference dictation = row.Tag as DictationReference;
				this.BeginInvoke(new MethodInvoker(delegate { this.fileEvent.EditCell(dictation, (DSSDataGridView.ColumnType)e.ColumnIndex, value == null ? null : value.ToString()); }));
			};
			this.contentsList.selectionChangedEvent += delegate(object sender, EventArgs e)
			{
				// Order is information pane, intro scan, host handler, toolbar refresh.
				ShowInformation();
				this.playEvent.IntroScanSelected();
				if (this.selectionChangedEvent != null)
				{
					this.selectionChangedEvent(sender, e);
				}
				RaiseToolbarRefresh();
			};
			// A filter change rebuilds the list so the new filter applies.
			this.contentsList.FilterChanged += delegate { RefreshList(); };
			// Adding or deleting a device raises the matching event first, then UpdateDevcieEvent.
			this.deviceTree.AddDeviceEvent += delegate(object sender, EventArgs e) { Raise(this.AddDevice); if (this.UpdateDevcieEvent != null) this.UpdateDevcieEvent(); };
			this.deviceTree.DeleteDeviceEvent += delegate(object sender, EventArgs e) { Raise(this.DeleteDevice); if (this.UpdateDevcieEvent != null) this.UpdateDevcieEvent(); };
		}

		#region 操作グループ
		public FileEventOperation FileEvent { get { return this.fileEvent; } }
		public PlayEventOperation PlayEvent { get { return this.playEvent; } }
		public ToolsEventOperation ToolsEvent { get { return this.toolsEvent; } }
		public ViewEventOperation ViewEvent { get { return this.viewEvent; } }
		public EditEventOperation EditEvent { get { return this.editEvent; } }
		public FolderEventOperation FolderEvent { get { return this.folderEvent; } }
		public DeviceEventOperation DeviceEvent { get { return this.deviceEvent; } }
		public HelpEventOperation HelpEvent { get { return this.helpEvent; } }
		public WorkGroupEventOperation WorkGroupEvent { get { return this.workGroupEvent; } }
		#endregion

		#region ペイン
		public ContentsListPane ContentsListsGridlines { get { return this.contentsList; } }
		public InformationPane InformationGridlines { get { return this.information; } }
		public DictationTreeView DictationTreeObj { get { return this.dictationTree; } }
		public DeviceTreeView DeviceTreeObj { get { return this.deviceTree; } }

		public TreeViewEventHandler AfterSelectEvent
		{
			get { return this.afterSelectEvent; }
			set { this.afterSelectEvent = value; }
		}

		public DataGridViewCellEventHandler CellClickEvent
		{
			get { return this.cellClickEvent; }
			set { this.cellClickEvent = value; }
		}

		public EventHandler SelectionChangedEvent
		{
			get { return this.selectionChangedEvent; }
			set { this.selectionChangedEvent = value; }
		}

		/// <summary>フォルダ選択の画面の代わりに答えるもの(null なら画面を出す)。</summary>
		public EventOperation.FolderSelectorDelegate FolderSelector
		{
			get { return this.folderSelector; }
			set { this.folderSelector = value; }
		}

		/// <summary>分割位置(ミリ秒)を尋ねる画面の代わりに答えるもの(null なら画面を出す)。</summary>
		public Func<DictationReference, int> SplitPositionProvider
		{
			get { return this.splitPositionProvider; }
			set { this.splitPositionProvider = value; }
		}

		public Form ParentFormMain
		{
			get { return this.parentFormMain; }
			set { this.parentFormMain = value; }
		}

		public DSSStatusStrip StatusStripBar
		{
			get { return this.statusStripBar; }
			set
			{
				this.statusStripBar = value;
				if (value != null)
				{
					// The status strip is bound to the content list grid so it can report on that
					// grid.
					value.ContentList = this.contentsList.CurrentView;
				}
			}
		}

		// Display*Pane は呼出し側(001・002・024)に合わせ、true で隠す・false で表示(オプションの ON と対)。
		public bool DisplayNavigationPane
		{
			get { return this.mainSplit.Panel1Collapsed; }
			set
			{
				if (this.mainSplit.Panel1Collapsed != value)
				{
					// The event is raised only on a real change, and handlers get the visible
					// state, the opposite of the collapsed value.
					this.mainSplit.Panel1Collapsed = value;
					RaiseVisible(this.FolderNavigationVisibleChange, !value);
				}
			}
		}

		public bool DisplayPropertyPane
		{
			// The pane counts as shown only when the lower panel is expanded and showing the
			// property view. While the list view shows, this reads true (hidden).
			get { return !(!this.listSplit.Panel2Collapsed && this.information.CurrentVisibleInformationView == InformationPane.InformaionViewType.Property); }
			set
			{
				if (DisplayPropertyPane != value)
				{
					if (!value)
					{
						// The lower panel is switched to the property view before it is expanded,
						// so showing it never reveals the list view.
						this.information.CurrentVisibleInformationView = InformationPane.InformaionViewType.Property;
					}
					this.listSplit.Panel2Collapsed = value;
					RaiseVisible(this.PropertyWindowVisibleChange, !value);
				}
			}
		}

		public bool DisplayInformationPane
		{
			// The same rule for the list view, so showing either view makes the other read as
			// hidden.
			get { return !(!this.listSplit.Panel2Collapsed && this.information.CurrentVisibleInformationView == InformationPane.InformaionViewType.List); }
			set
			{
				if (DisplayInformationPane != value)
				{
					if (!value)
					{
						this.information.CurrentVisibleInformationView = InformationPane.InformaionViewType.List;
					}
					this.listSplit.Panel2Collapsed = value;
					RaiseVisible(this.InformationWindowVisibleChange, !value);
				}
			}
		}
		#endregion

		/// <summary>
		/// FileOperation のフォルダを読み、変化の通知を受けるようにする。画面のハンドラをつないだあとに一度呼ぶ。
		/// </summary>
		public void Initialize()
		{
			FileOperation fileOperation = AppCoreModule.GetFileOperation();
			// While no FileOperation exists, initialized stays false and a later call can still
			// run. After a successful run, later calls return at once, so handlers are never
			// attached twice.
			if (fileOperation == null || this.initialized)
			{
				return;
			}
			this.initialized = true;
			// Item changes rebuild the list and forward the event to StatusBarChange, both on the
			// UI thread.
			ItemStatusChangedEventHandler itemChanged = delegate(object sender, ItemStatusChangedEventArgs e)
			{
				InvokeOnUI(delegate
				{
					RefreshList();
					if (this.StatusBarChange != null)
					{
						this.StatusBarChange(sender, e);
					}
				});
			};
			fileOperation.ItemAdded += itemChanged;
			fileOperation.ItemDeleted += itemChanged;
			fileOperation.ItemChanged += itemChanged;
			// Any PC folder change reloads the folders and rebuilds the PC tree.
			FolderStatusChangedEventHandler folderChanged = delegate { InvokeOnUI(RefreshFolders); };
			fileOperation.PCFolderAdded += folderChanged;
			fileOperation.PCFolderDeleted += folderChanged;
			fileOperation.PCFolderChanged += folderChanged;
			// Add and change replace that device's folder group; delete removes it.
			fileOperation.DeviceFolderAdded += delegate(object sender, DeviceFolderStatusChangedEventArgs e) { InvokeOnUI(delegate { SetDeviceFolders(e, true); }); };
			fileOperation.DeviceFolderChanged += delegate(object sender, DeviceFolderStatusChangedEventArgs e) { InvokeOnUI(delegate { SetDeviceFolders(e, true); }); };
			fileOperation.DeviceFolderDeleted += delegate(object sender, DeviceFolderStatusChangedEventArgs e) { InvokeOnUI(delegate { SetDeviceFolders(e, false); }); };
			RefreshFolderEventHandler refreshed = delegate { InvokeOnUI(RefreshList); };
			fileOperation.ManualRefreshFolderNotice += refreshed;
			fileOperation.AutoRefreshFolderNotice += refreshed;
			// The first load runs after subscribing, then the saved pane width is applied, then
			// transfers are set up.
			RefreshFolders();
			RestoreOptionManagerData();
			this.toolsEvent.InitializeTransfer();
		}

		/// <summary>オプションのペイン表示設定を戻す。</summary>
		public void RestoreOptionManagerData()
		{
			UtilDataManager manager = UtilDataManager.GetInstance();
			OptionManagement.UsrWcMainWindow mw = manager == null ? null : manager.UserMainWindow;
			if (mw == null)
			{
				return;
			}
			// The saved width is used only when positive and smaller than this control. 250 on an
			// 800-wide control is applied, while 900 is ignored.
			if (mw.uiFolderNavigationPaneWidth > 0 && mw.uiFolderNavigationPaneWidth < this.Width)
			{
				this.mainSplit.SplitterDistance = (int)mw.uiFolderNavigationPaneWidth;
			}
		}

		/// <summary>002 の教育モード: 一覧とツリーだけ。</summary>
		public void TrainingInit()
		{
			// Both calls ask for shown. Because both views share the lower panel, the second call
			// leaves the property view there.
			this.DisplayNavigationPane = false;
			this.DisplayPropertyPane = false;
		}

		private void InvokeOnUI(MethodInvoker action)
		{
			// Without a window handle the action runs directly on the calling thread. With one,
			// BeginInvoke queues it on the UI thread without waiting.
			if (this.IsHandleCreated && this.InvokeRequired)
			{
				this.BeginInvoke(action);
			}
			else
			{
				action();
			}
		}

		/// <summary>フォルダ一覧を読み直して二つのツリーを作り直す。</summary>
		public void RefreshFolders()
		{
			FileOperation fileOperation = AppCoreModule.GetFileOperation();
			List<FolderReference> folders;
			// A failed or empty read leaves the trees and the list as they are.
			if (fileOperation == null || fileOperation.GetAllFolders(out folders) != ResultCode.Sucess || folders == null)
			{
				return;
			}
			// Only the PC tree is built from this list; the device tree is built from device
			// events.
			this.dictationTree.SetFolders(folders);
			RefreshList();
		}

		/// <summary>録音機のフォルダ(録音機ごとのルートとその下)を覚え直し、録音機ツリーを作り直す。</summary>
		private void SetDeviceFolders(DeviceFolderStatusChangedEventArgs e, bool connected)
		{
			// Events with no target device all share this control as their key.
			object key = (object)e.TargetDevice ?? this;
			// 中身が変わったフォルダだけの通知(アップロードなど): ツリーはそのまま、一覧だけ読み直す
			if (e.statusChangeType == FolderStatusChangedType.SizeChagne)
			{
				RefreshList();
				return;
			}
			// A disconnect, or a connect that brings no folder list, removes the device's group.
			if (connected && e.TargetFolders != null)
			{
				this.deviceFolders[key] = new List<FolderReference>(e.TargetFolders);
			}
			else
			{
				this.deviceFolders.Remove(key);
			}
			List<FolderReference> all = new List<FolderReference>();
			foreach (List<FolderReference> list in this.deviceFolders.Values)
			{
				all.AddRange(list);
			}
			this.deviceTree.SetFolders(all);
			// The device tree stays the source only while it still has a selection. Otherwise the
			// current folder falls back to the PC tree before the list is rebuilt.
			if (this.deviceTreeSelected)
			{
				this.deviceTreeSelected = this.deviceTree.SelectedFolder != null;
				RefreshList();
			}
		}

		/// <summary>選んだフォルダのディクテーション(文書フォルダなら文書)で一覧を作り直す。</summary>
		public void RefreshList()
		{
			FileOperation fileOperation = AppCoreModule.GetFileOperation();
			FolderReference folder = CurrentFolder;
			List<DictationReference> dictations = null;
			List<DocumentReference> documents = null;
			// Isupdate is set for the rebuild and cleared in finally, even when loading throws.
			this.contentsList.Isupdate = true;
			try
			{
				if (fileOperation != null && folder != null)
				{
					OptionManagement.UsrWcMainWindowListView filter = null;
					if (UtilDataManager.GetInstance() != null)
					{
						filter = UtilDataManager.GetInstance().GetUsrMainWindowListViews(folder.FolderType);
						// Column settings for the folder type are always applied, but they are
						// passed as a filter only while FilterOn is set.
						this.contentsList.CurrentView.ApplyColumnSettings(filter == null ? null : filter.cntItems);
						if (!this.contentsList.FilterOn)
						{
							filter = null;
						}
					}
					// Folders whose target file type is Document load documents; all others load
					// dictations.
					if (fileOperation.Processor.GetFoldersTargetFileType(folder.FolderType) == FoldersTargetFile.Document)
					{
						fileOperation.GetAllDocuments(folder, filter, out documents);
					}
					else
					{
						fileOperation.GetAllDictations(folder, filter, out dictations);
					}
				}
				// Passes whichever list was loaded; with no folder or file operation both are
				// null, so null is passed.
				this.contentsList.CurrentView.SetDictations(documents ?? (IEnumerable<WorkItemProperties>)dictations);
			}
			finally
			{
				this.contentsList.Isupdate = false;
			}
			ShowInformation();
			if (this.statusStripBar != null)
			{
				this.statusStripBar.SetDefaultStatus(this.contentsList.CurrentView);
			}
			RaiseToolbarRefresh();
		}

		/// <summary>情報ペインに選択を出す(プロパティ表示は最初の一つ、一覧表示は選んだもの全部)。</summary>
		private void ShowInformation()
		{
			// The property view gets the first selected dictation, and the list view gets all of
			// them.
			this.information.ShowDictation(SelectedDictation);
			this.information.InformationList.SetDictations(SelectedDictations);
		}

		/// <summary>選んだままのフォルダをクリックしたとき(AfterSelect は来ない)も、もう一方のツリーのあとならその一覧に戻す。</summary>
		private void ListChosenNode(TreeNodeMouseClickEventArgs e, TreeView tree, bool device)
		{
			// Acts only on a left click on the node already selected, and only when the other tree
			// is the current source.
			if (e.Button == MouseButtons.Left && this.deviceTreeSelected != device && e.Node == tree.SelectedNode)
			{
				this.deviceTreeSelected = device;
				this.dictationTree_ChangeFolder();
			}
		}

		private void dictationTree_ChangeFolder()
		{
			RefreshList();
			if (this.ChangeFolder != null)
			{
				this.ChangeFolder();
			}
		}

		/// <summary>いま一覧しているフォルダ(最後に選んだツリーの選択)。</summary>
		public FolderReference CurrentFolder
		{
			get
			{
				// The device tree wins only while flagged and holding a selection. Otherwise the
				// PC tree's selection is used, which may be null.
				if (this.deviceTreeSelected && this.deviceTree.SelectedFolder != null)
				{
					return this.deviceTree.SelectedFolder;
				}
				return this.dictationTree.SelectedFolder;
			}
		}

		/// <summary>一覧で選んでいる最初のディクテーション(なければ null)。</summary>
		public DictationReference SelectedDictation
		{
			get
			{
				List<DictationReference> list = this.contentsList.CurrentView.SelectedDictations;
				return list.Count > 0 ? list[0] : null;
			}
		}

		public List<DictationReference> SelectedDictations
		{
			get { return this.contentsList.CurrentView.SelectedDictations; }
		}

		public List<DocumentReference> SelectedDocuments
		{
			get { return this.contentsList.CurrentView.SelectedDocuments; }
		}

		public DSSDataGridView GetCurrentView()
		{
			// The information pane's grid is used only while that pane has focus and shows the
			// list view.
			return this.information.FocusedPane && this.information.CurrentVisibleInformationView == InformationPane.InformaionViewType.List
				? this.information.CurrentView : this.contentsList.CurrentView;
		}

		public DSSDataGridView GetCurrentContentListPaneView()
		{
			return this.contentsList.CurrentView;
		}

		public DSSDataGridView GetCurrentInformationPaneView()
		{
			return this.information.CurrentView;
		}

		/// <summary>選んだフォルダ(ツリー)または項目(一覧)の、ツリー上の名前でつないだパス。</summary>
		public string GetVirtualSelectedItmPath(object sender, TreeViewEventArgs e)
		{
			return e == null || e.Node == null ? string.Empty : e.Node.FullPath;
		}

		public string GetVirtualSelectedItmPath(object sender, DataGridViewCellEventArgs e)
		{
			// The path always starts at the PC tree's selected node, even while the device tree is
			// current. The row's file name is appended after a backslash, so node path "A\B" and
			// file "f1" give "A\B\f1".
			TreeNode node = this.dictationTree.Tree.SelectedNode;
			string path = node == null ? string.Empty : node.FullPath;
			DSSDataGridView list = sender as DSSDataGridView;
			if (list != null && e != null && e.RowIndex >= 0 && e.RowIndex < list.Rows.Count)
			{
				DictationReference d = list.Rows[e.RowIndex].Tag as DictationReference;
				if (d != null)
				{
					path += "\\" + d.FileName;
				}
			}
			return path;
		}

		/// <summary>ファイル操作が全部終わっているか(終了してよいか)。</summary>
		public bool GetIsFileOperationEndProcess()
		{
			FileOperation fileOperation = AppCoreModule.GetFileOperation();
			// With no file operation there is nothing running, so this returns true.
			return fileOperation == null || fileOperation.IsEndProcess();
		}

		public void ShowAll()
		{
			if (this.parentFormMain != null)
			{
				this.parentFormMain.Show();
				if (this.parentFormMain.WindowState == FormWindowState.Minimized)
				{
					this.parentFormMain.WindowState = FormWindowState.Normal;
				}
			}
		}

		public void HideAll()
		{
			if (this.parentFormMain != null)
			{
				this.parentFormMain.Hide();
			}
			// mainHide is raised even when no parent form is set.
			Raise(this.mainHide);
		}

		/// <summary>メイン画面が閉じた: プレーヤを閉じ、ファイル操作を終わらせる。</summary>
		public void MainClosed()
		{
			this.playEvent.Close();
		}

		/// <summary>画面が見えるようになったあとの処理: 接続済みの録音機を読み、自動更新を始める。</summary>
		public void ExcuteAfterVisibleAction()
		{
			// Devices are connected before the folders are reloaded.
			this.deviceEvent.ConnectDevices();
			RefreshFolders();
		}

		/// <summary>録音中に落ちたファイルがあれば復元する。</summary>
		public void ShowRecoveryMessage()
		{
			FileOperation fileOperation = AppCoreModule.GetFileOperation();
			CommandSpecification spec;
			if (fileOperation != null)
			{
				fileOperation.RecoveryDictation(out spec);
			}
		}

		/// <summary>F2: フォルダ名の変更を始める。</summary>
		public void BeginEdit()
		{
			// Renaming starts only while the PC tree has focus and a node selected.
			if (this.dictationTree.FocusedPane && this.dictationTree.Tree.SelectedNode != null)
			{
				this.folderEvent.RenameFolder();
			}
		}

		/// <summary>F6: ツリー → 一覧 → 情報 の順にフォーカスを移す。</summary>
		public void ChangePaneFocus()
		{
			// The information pane is skipped while the lower panel is collapsed. Focus anywhere
			// else, including the information pane, returns to the PC tree.
			if (this.dictationTree.FocusedPane)
			{
				this.contentsList.CurrentView.Focus();
			}
			else if (this.contentsList.FocusedPane && !this.listSplit.Panel2Collapsed)
			{
				this.information.Focus();
			}
			else
			{
				this.dictationTree.Tree.Focus();
			}
		}

		/// <summary>ヘルプの目次を開く。</summary>
		public void ContentsHelp()
		{
			string path = this.helpEvent.GetHelpTextPath();
			// Opens help only when the path is non-empty and the file exists.
			if (!string.IsNullOrEmpty(path) && System.IO.File.Exists(path))
			{
				Help.ShowHelp(this, path);
			}
		}

		internal void RaiseToolbarRefresh()
		{
			if (this.ToolbarRefresh != null)
			{
				this.ToolbarRefresh();
			}
		}

		internal void RaiseNewDictation() { Raise(this.NewDictationEvent); }
		internal void RaiseToolBarCustomized() { Raise(this.ToolBarCustomized); }
		internal void RaisePlayBackFormClose() { Raise(this.PlayBackFormClose); }
		internal void RaiseXMLChange() { if (this.XMLChange != null) this.XMLChange(); }

		private void Raise(EventHandler handler)
		{
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		private void RaiseVisible(VisibleChangeEventHandler handler, bool visible)
		{
			if (handler != null)
			{
				handler(this, new VisibleChangeEventArgs(visible));
			}
		}
	}
}

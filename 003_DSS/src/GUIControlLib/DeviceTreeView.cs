/*
 * Pane that shows the folders of connected recorders in a DSSTreeView: one root node per top-level
 * folder, with its subfolders one level below, and each node tagged with its FolderReference.
 * SetFolders rebuilds the whole tree and compares the root count before and after to raise
 * AddDeviceEvent or DeleteDeviceEvent. Focus entering and leaving the tree updates FocusedPane,
 * and DeviceFolders flattens the tree into the folders used by the device commands.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DSS.FileOperationLib;
using DSS.FolderLib;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// 接続中の録音機のフォルダツリー。
	/// </summary>
	public class DeviceTreeView : PaneBase
	{
		public delegate void AddDeviceEventHandler(object sender, EventArgs e);
		public delegate void DeleteDeviceEventHandler(object sender, EventArgs e);

		private readonly DSSTreeView tree;
		private bool deviceSettingsEnable = true;

		public event AddDeviceEventHandler AddDeviceEvent;
		public event DeleteDeviceEventHandler DeleteDeviceEvent;

		public DeviceTreeView()
		{
			this.tree = new DSSTreeView();
			this.tree.Dock = DockStyle.Fill;
			// Entering and leaving the tree marks this pane as focused or not focused.
			this.tree.Enter += delegate { this.FocusedPane = true; };
			this.tree.Leave += delegate { this.FocusedPane = false; };
			this.Controls.Add(this.tree);
		}

		public DSSTreeView Tree
		{
			get { return this.tree; }
		}

		/// <summary>録音機の設定を開けるか。</summary>
		public bool DeviceSettingsEnable
		{
			get { return this.deviceSettingsEnable; }
			set { this.deviceSettingsEnable = value; }
		}

		public FolderReference SelectedFolder
		{
			get { return this.tree.SelectedNode == null ? null : this.tree.SelectedNode.Tag as FolderReference; }
		}

		/// <summary>録音機のフォルダでツリーを作り直し、録音機が増えた/減ったら知らせる。</summary>
		public void SetFolders(IList<FolderReference> folders)
		{
			int before = this.tree.Nodes.Count;
			// Updates are suspended so the tree is not repainted once per added node.
			this.tree.BeginUpdate();
			this.tree.Nodes.Clear();
			foreach (FolderReference folder in folders)
			{
				TreeNode node = this.tree.Nodes.Add(DictationTreeView.NameOf(folder));
				node.Tag = folder;
				if (folder.SubFolders != null)
				{
					foreach (FolderReference sub in folder.SubFolders)
					{
						// Only one level of subfolders is shown; deeper folders get no nodes.
						node.Nodes.Add(DictationTreeView.NameOf(sub)).Tag = sub;
					}
				}
				node.Expand();
			}
			this.tree.EndUpdate();
			// Only root counts are compared and at most one event fires. Going from 2 roots to 3
			// raises AddDeviceEvent, but swapping one device for another with the same count
			// raises nothing.
			if (this.tree.Nodes.Count > before && this.AddDeviceEvent != null)
			{
				this.AddDeviceEvent(this, EventArgs.Empty);
			}
			else if (this.tree.Nodes.Count < before && this.DeleteDeviceEvent != null)
			{
				this.DeleteDeviceEvent(this, EventArgs.Empty);
			}
		}

		/// <summary>録音機のフォルダ(ルートの下のもの)。</summary>
		public List<FolderReference> DeviceFolders
		{
			get
			{
				List<FolderReference> list = new List<FolderReference>();
				foreach (TreeNode node in DictationTreeView.AllNodes(this.tree.Nodes))
				{
					FolderReference folder = node.Tag as FolderReference;
					// Every tagged folder is kept except a DeviceRoot that sits at the top level;
					// a DeviceRoot nested under another node is kept.
					if (folder != null && (node.Parent != null || folder.FolderType != FolderType.DeviceRoot))
					{
						list.Add(folder);
					}
				}
				return list;
			}
		}

		public bool HasDevice
		{
			// True as soon as any root node exists.
			get { return this.tree.Nodes.Count > 0; }
		}
	}
}

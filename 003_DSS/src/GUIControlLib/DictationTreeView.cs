/*
 * Shows the PC folder hierarchy as a tree whose nodes carry FolderReference objects in Tag, and
 * raises ChangeFolder whenever the selection changes. SetFolders either rebuilds the nodes from a
 * folder list or, when the shown paths and names are unchanged, only swaps the Tag objects in
 * place. The other members read those Tags back by walking AllNodes. A right-click records the
 * clicked folder so that RightClickedFolderRefresh can rename that node later, and Enter and Leave
 * keep FocusedPane in step with keyboard focus.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using DSS.FileOperationLib;
using DSS.FolderLib;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// PC 側のフォルダツリー(FileOperation のフォルダ一覧)。
	/// </summary>
	public class DictationTreeView : PaneBase
	{
		private readonly DSSTreeView tree;
		private FolderReference rightClickedFolder;
		/// <summary>
		/// Holds the key that AppendKey built for the folders last shown; SetFolders compares
		/// against it to choose between rebuilding and retagging.
		/// </summary>
		private string shownFolders;

		/// <summary>選択フォルダが変わったとき。</summary>
		public event WorkArea.ChangeFolderEvent ChangeFolder;

		public DictationTreeView()
		{
			this.tree = new DSSTreeView();
			this.tree.Dock = DockStyle.Fill;
			this.tree.AfterSelect += delegate(object sender, TreeViewEventArgs e)
			{
				WorkArea.ChangeFolderEvent handler = this.ChangeFolder;
				if (handler != null)
				{
					handler();
				}
			};
			this.tree.NodeMouseClick += delegate(object sender, TreeNodeMouseClickEventArgs e)
			{
				if (e.Button == MouseButtons.Right)
				{
					// The clicked folder is only remembered here, not selected;
					// RightClickedFolderRefresh uses it and then clears it.
					this.rightClickedFolder = e.Node.Tag as FolderReference;
				}
			};
			this.tree.Enter += delegate { this.FocusedPane = true; };
			this.tree.Leave += delegate { this.FocusedPane = false; };
			this.Controls.Add(this.tree);
		}

		public DSSTreeView Tree
		{
			get { return this.tree; }
		}

		/// <summary>選んでいるフォルダ(なければ null)。</summary>
		public FolderReference SelectedFolder
		{
			get { return this.tree.SelectedNode == null ? null : this.tree.SelectedNode.Tag as FolderReference; }
		}

		/// <summary>
		/// フォルダ一覧でツリーを作り直す。選択は同じパスのフォルダへ戻す(なければ先頭)。
		/// 出すフォルダ(パスと名前)が同じなら、作り直さずにノードのフォルダだけを置き換える
		/// (フォルダの大きさの通知はファイル操作の進捗画面が出ている間にも来る。そこで作り直すと画面が止まる)。
		/// </summary>
		public void SetFolders(IList<FolderReference> folders)
		{
			StringBuilder key = new StringBuilder();
			foreach (FolderReference folder in folders)
			{
				AppendKey(key, folder);
			}
			// An equal key means the new list has the same shape and order as the existing nodes,
			// which ReplaceTags relies on when it indexes folders by node position. The
			// Nodes.Count check forces a full build the first time.
			if (this.tree.Nodes.Count > 0 && key.ToString() == this.shownFolders)
			{
				ReplaceTags(this.tree.Nodes, folders);
				return;
			}
			this.shownFolders = key.ToString();
			// The old path is captured before Clear so that the same folder can be reselected
			// among the new nodes.
			string selectedPath = this.SelectedFolder == null ? null : PathOf(this.SelectedFolder);
			this.tree.BeginUpdate();
			this.tree.Nodes.Clear();
			TreeNode select = null;
			foreach (FolderReference folder in folders)
			{
				TreeNode node = AddNode(this.tree.Nodes, folder, selectedPath, ref select);
				node.Expand();
			}
			this.tree.EndUpdate();
			// When no node matches the old path, selection falls back to the first root, or to
			// that root's first child when the root is the PC root.
			if (select == null && this.tree.Nodes.Count > 0)
			{
				select = this.tree.Nodes[0];
				if (select.Nodes.Count > 0 && select.Tag is FolderReference && ((FolderReference)select.Tag).FolderType == FolderType.PCRoot)
				{
					select = select.Nodes[0];
				}
			}
			this.tree.SelectedNode = select;
		}

		private static void AppendKey(StringBuilder key, FolderReference folder)
		{
			// Each folder writes "path|name" and a newline, then its subfolders, then one closing
			// newline, so nesting shows in the key. A containing B gives "pA|A\npB|B\n\n\n", while
			// A and B as siblings give "pA|A\n\npB|B\n\n", so the two shapes never share a key.
			key.Append(PathOf(folder)).Append('|').Append(NameOf(folder)).Append('\n');
			if (folder.SubFolders != null)
			{
				foreach (FolderReference sub in folder.SubFolders)
				{
					AppendKey(key, sub);
				}
			}
			key.Append('\n');
		}

		private static void ReplaceTags(TreeNodeCollection nodes, IList<FolderReference> folders)
		{
			// Walks nodes and folders in parallel by index, so at every level the folder list must
			// have at least as many entries as there are nodes; the matching key in SetFolders
			// ensures this.
			for (int i = 0; i < nodes.Count; i++)
			{
				nodes[i].Tag = folders[i];
				if (folders[i].SubFolders != null)
				{
					ReplaceTags(nodes[i].Nodes, folders[i].SubFolders);
				}
			}
		}

		private static TreeNode AddNode(TreeNodeCollection nodes, FolderReference folder, string selectedPath, ref TreeNode select)
		{
			TreeNode node = nodes.Add(NameOf(folder));
			node.Tag = folder;
			// Paths are compared ignoring case; when several nodes match, the last one visited
			// wins because select is overwritten.
			if (selectedPath != null && string.Equals(PathOf(folder), selectedPath, StringComparison.OrdinalIgnoreCase))
			{
				select = node;
			}
			if (folder.SubFolders != null)
			{
				foreach (FolderReference sub in folder.SubFolders)
				{
					AddNode(node.Nodes, sub, selectedPath, ref select);
				}
			}
			return node;
		}

		internal static string NameOf(FolderReference folder)
		{
			string name = folder.TargetName == null ? null : folder.TargetName.NameIs;
			// When the folder has no display name, the FolderType name is used instead.
			return string.IsNullOrEmpty(name) ? folder.FolderType.ToString() : name;
		}

		internal static string PathOf(FolderReference folder)
		{
			return folder.TargetPath == null ? null : folder.TargetPath.PathIs;
		}

		/// <summary>右クリックしたフォルダ(なければ選択フォルダ)のノード名を付け直す。</summary>
		public void RightClickedFolderRefresh()
		{
			// Tags are compared by reference, so only a node holding this exact object is renamed;
			// the remembered right-click is cleared in every case.
			FolderReference folder = this.rightClickedFolder ?? this.SelectedFolder;
			foreach (TreeNode node in AllNodes(this.tree.Nodes))
			{
				if (node.Tag == folder)
				{
					node.Text = NameOf(folder);
				}
			}
			this.rightClickedFolder = null;
		}

		/// <summary>フォルダ種別のノードを選ぶ。</summary>
		public bool SelectFolder(FolderType type)
		{
			// Selects the first node in pre-order whose folder has the given type; when none does,
			// it returns false and leaves the selection unchanged.
			foreach (TreeNode node in AllNodes(this.tree.Nodes))
			{
				FolderReference folder = node.Tag as FolderReference;
				if (folder != null && folder.FolderType == type)
				{
					this.tree.SelectedNode = node;
					return true;
				}
			}
			return false;
		}

		/// <summary>ツリーの全フォルダ。</summary>
		public List<FolderReference> AllFolders
		{
			get
			{
				List<FolderReference> list = new List<FolderReference>();
				foreach (TreeNode node in AllNodes(this.tree.Nodes))
				{
					if (node.Tag is FolderReference)
					{
						list.Add((FolderReference)node.Tag);
					}
				}
				return list;
			}
		}

		/// <summary>
		/// Walks the tree depth-first in pre-order: each node is yielded before its children, e.g.
		/// root A, then A's children, then the next root B.
		/// </summary>
		internal static IEnumerable<TreeNode> AllNodes(TreeNodeCollection nodes)
		{
			foreach (TreeNode node in nodes)
			{
				yield return node;
				foreach (TreeNode child in AllNodes(node.Nodes))
				{
					yield return child;
				}
			}
		}
	}
}

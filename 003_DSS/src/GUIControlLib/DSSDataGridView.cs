/*
 * Shows work items (dictations and documents) in a read-only, full-row, multi-select grid. Its
 * eleven text columns come from parallel key and resource-ID tables that are indexed by
 * ColumnType. SetDictations rebuilds the rows, keeps each item in its row's Tag, restores the
 * selection by file path and then reapplies the remembered sort. Header clicks and Sort share the
 * same column and direction state. Typed selections and lists are read back from the row Tags, and
 * static helpers expose the column tables and a visibility table for each folder type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using DSS.DictationLib;
using DSS.FileOperationLib;
using DSS.GUIResourceLib;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// ディクテーション一覧(一行一ディクテーション)。列は ColumnType の順で、各行の Tag にディクテーションを持つ。
	/// </summary>
	public class DSSDataGridView : DataGridView
	{
		/// <summary>列の表示種別。</summary>
		public enum VisibleType
		{
			NONE = 0,
			/// <summary>
			/// Invisible is an alias with the same value as NONE, so the two compare equal.
			/// </summary>
			Invisible = NONE,
			Visible,
			Fixed,
		}

		/// <summary>列(列番号と同じ値)。</summary>
		public enum ColumnType
		{
			/// <summary>
			/// Each value must equal its column index: header clicks cast ColumnIndex straight to
			/// this type, and the key tables are indexed by (int) of it.
			/// </summary>
			Lock = 0,
			FileName,
			AuthorID,
			WorkTypeID,
			Status,
			Priority,
			Length,
			CreatedDate,
			FileSize,
			JobNumber,
			Notes,
		}

		/// <summary>
		/// columnKeys and resourceIDs are parallel to each other and to ColumnType; the key becomes
		/// the column Name and the ID is looked up in Glossary for the header text.
		/// </summary>
		private static readonly string[] columnKeys = { "locked", "file_name", "author", "work_type", "process_status", "priority", "length", "created", "file_size", "job_number", "comment" };
		private static readonly int[] resourceIDs = { 8001, 1041, 8002, 8003, 8004, 1153, 8005, 8006, 8007, 8008, 8009 };

		/// <summary>
		/// With nothing chosen yet, rows sort by file name in ascending order.
		/// </summary>
		private int sortColumn = (int)ColumnType.FileName;
		private bool sortAscending = true;

		public DSSDataGridView()
		{
			this.AllowUserToAddRows = false;
			this.AllowUserToDeleteRows = false;
			this.AllowUserToResizeRows = false;
			this.ReadOnly = true;
			this.RowHeadersVisible = false;
			this.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.MultiSelect = true;
			this.BackgroundColor = System.Drawing.SystemColors.Window;
			this.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			for (int i = 0; i < columnKeys.Length; i++)
			{
				DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
				column.Name = columnKeys[i];
				column.HeaderText = Glossary.GetString(resourceIDs[i]);
				column.SortMode = DataGridViewColumnSortMode.Programmatic;
				// The Lock column starts hidden; all the others start visible.
				column.Visible = i != (int)ColumnType.Lock;
				this.Columns.Add(column);
			}
			this.ColumnHeaderMouseClick += delegate(object sender, DataGridViewCellMouseEventArgs e)
			{
				// A second click on the same header reverses the order, as Sort does.
				Sort((ColumnType)e.ColumnIndex);
			};
		}

		public static int ColumnKeyLength
		{
			get { return columnKeys.Length; }
		}

		/// <summary>フォルダ種別ごとの列の表示種別。先頭の列はデバイスとネットワークのフォルダだけ。</summary>
		public static VisibleType[] GetVisibleTable(FolderType folderType)
		{
			// Every column starts Visible, FileName is Fixed, and only DocumentTray sets Length to
			// NONE.
			VisibleType[] table = new VisibleType[columnKeys.Length];
			for (int i = 0; i < table.Length; i++)
			{
				table[i] = VisibleType.Visible;
			}
			table[(int)ColumnType.FileName] = VisibleType.Fixed;
			if (folderType == FolderType.DocumentTray)
			{
				table[(int)ColumnType.Length] = VisibleType.NONE;
			}
			return table;
		}

		public static int GetResourceID(int index)
		{
			return resourceIDs[index];
		}

		public static string GetColumnKey(int index)
		{
			return columnKeys[index];
		}

		/// <summary>列設定(列キー → UsrWcMainWindowListItem)から列キーの項目を取る。</summary>
		public static OptionManagement.UsrWcMainWindowListItem GetMatchListItem(Hashtable items, string key)
		{
			// A null table or key yields null, the same as a missing key.
			if (items == null || key == null)
			{
				return null;
			}
			return items[key] as OptionManagement.UsrWcMainWindowListItem;
		}

		/// <summary>一覧の設定の表示(uiEnabled)を列に当てる。ファイル名は常に、先頭の列(ロック)はフォルダで決まるので触らない。</summary>
		public void ApplyColumnSettings(Hashtable items)
		{
			// The loop starts after FileName, so Lock and FileName are never touched here. Keys
			// missing from the table leave their column unchanged.
			for (int i = (int)ColumnType.FileName + 1; i < this.Columns.Count; i++)
			{
				OptionManagement.UsrWcMainWindowListItem item = GetMatchListItem(items, columnKeys[i]);
				if (item != null)
				{
					this.Columns[i].Visible = item.uiEnabled != 0;
				}
			}
		}

		/// <summary>一覧の行を、ディクテーション(文書フォルダなら文書)の並びで置き直す(選択は同じファイルに戻す)。</summary>
		public void SetDictations(IEnumerable<WorkItemProperties> dictations)
		{
			// The selection must be read before Rows.Clear, and it is matched by FilePath because
			// the new rows hold new objects.
			List<string> selected = new List<string>();
			foreach (WorkItemProperties d in SelectedItems<WorkItemProperties>())
			{
				selected.Add(d.FilePath);
			}
			this.Rows.Clear();
			if (dictations == null)
			{
				// A null sequence leaves the grid empty.
				return;
			}
			foreach (WorkItemProperties dictation in dictations)
			{
				int index = this.Rows.Add(RowValues(dictation));
				this.Rows[index].Tag = dictation;
				// Selection is set on every row, so a row whose path was not selected before ends
				// up deselected.
				this.Rows[index].Selected = selected.Contains(dictation.FilePath);
			}
			// The sort runs once after all rows are in; the rows carry their selection with them
			// when they move.
			ApplySort();
		}

		private static object[] RowValues(WorkItemProperties d)
		{
			// This order must match ColumnType. Lock shows "*" or empty, and Length uses hh:mm:ss,
			// so it drops whole days in the same way as the control bar.
			return new object[]
			{
				d.IsLocked ? "*" : string.Empty,
				d.FileName,
				d.AuthorID,
				d.WorkTypeID,
				DSS.CommonGUILib.ChangeStatusCommonDialog.GetStatusText(d.DictationStatus),
				d.PriorityStatus.ToString(),
				TimeSpan.FromMilliseconds(Math.Max(0, d.RecordingTime)).ToString(@"hh\:mm\:ss"),
				DateText(d),
				d.FileSize.ToString(),
				d.JobNumber.ToString(),
				d.Notes,
			};
		}

		/// <summary>作成日時。作成日時を持たない文書(受け取った文書など)は、フォルダに入った日時。</summary>
		private static string DateText(WorkItemProperties d)
		{
			// A DocumentReference with no CreatedDate falls back to LastMovedDate. Any item still
			// at DateTime.MinValue shows an empty cell.
			DateTime date = d.CreatedDate == DateTime.MinValue && d is DocumentReference ? d.LastMovedDate : d.CreatedDate;
			return date == DateTime.MinValue ? string.Empty : date.ToString("yyyy/MM/dd HH:mm:ss");
		}

		/// <summary>選択しているディクテーション(上から順)。</summary>
		public List<DictationReference> SelectedDictations
		{
			get { return SelectedItems<DictationReference>(); }
		}

		/// <summary>選択している文書(上から順)。</summary>
		public List<DocumentReference> SelectedDocuments
		{
			get { return SelectedItems<DocumentReference>(); }
		}

		private List<T> SelectedItems<T>() where T : WorkItemProperties
		{
			// Rows are walked in their current display order, so the list follows the active sort
			// from top to bottom. Rows whose Tag is a different subtype are skipped.
			List<T> list = new List<T>();
			foreach (DataGridViewRow row in this.Rows)
			{
				if (row.Selected && row.Tag is T)
				{
					list.Add((T)row.Tag);
				}
			}
			return list;
		}

		/// <summary>全行のディクテーション。</summary>
		public List<DictationReference> AllDictations
		{
			get
			{
				List<DictationReference> list = new List<DictationReference>();
				foreach (DataGridViewRow row in this.Rows)
				{
					// Document rows are left out of this list.
					if (row.Tag is DictationReference)
					{
						list.Add((DictationReference)row.Tag);
					}
				}
				return list;
			}
		}

		/// <summary>列で並べ替える。同じ列なら昇順と降順を入れ替える。</summary>
		public void Sort(ColumnType column)
		{
			// The same column flips the direction; a new column starts ascending.
			if ((int)column == this.sortColumn)
			{
				this.sortAscending = !this.sortAscending;
			}
			else
			{
				this.sortColumn = (int)column;
				this.sortAscending = true;
			}
			ApplySort();
		}

		private void ApplySort()
		{
			// The sort is skipped on an empty grid or when the stored index has no column.
			if (this.Rows.Count > 0 && this.sortColumn < this.Columns.Count)
			{
				this.Sort(this.Columns[this.sortColumn], this.sortAscending ? System.ComponentModel.ListSortDirection.Ascending : System.ComponentModel.ListSortDirection.Descending);
			}
		}

		/// <summary>ウィンドウが動いたあとに一覧を描き直す。</summary>
		public void InvalidateDataGridView()
		{
			// Passing true also repaints the child controls.
			this.Invalidate(true);
		}
	}
}

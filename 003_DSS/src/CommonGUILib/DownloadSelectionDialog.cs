/*
 * Lists files with checkboxes so the user can pick which to download: the caller assigns Items,
 * shows the dialog, and after OK reads each row's Checked state through ListViewItems.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DSS.CommonGUILib
{
	/// <summary>
	/// ダウンロードするファイルを選ぶダイアログ (チェックした行をダウンロード)
	/// </summary>
	public class DownloadSelectionDialog : Form
	{
		private readonly ListView listView = new ListView();
		private readonly Button buttonOK = new Button();
		private readonly Button buttonCancel = new Button();

		public DownloadSelectionDialog()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ClientSize = new Size(460, 300);
			listView.SetBounds(10, 10, 440, 245);
			listView.View = View.Details;
			listView.CheckBoxes = true;
			listView.FullRowSelect = true;
			listView.Columns.Add("File", 220);
			listView.Columns.Add("Folder", 100);
			listView.Columns.Add("Length", 100);
			buttonOK.SetBounds(280, 265, 80, 25);
			buttonOK.Text = "OK";
			buttonOK.DialogResult = DialogResult.OK;
			buttonCancel.SetBounds(370, 265, 80, 25);
			buttonCancel.Text = "Cancel";
			buttonCancel.DialogResult = DialogResult.Cancel;
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
			Controls.AddRange(new Control[] { listView, buttonOK, buttonCancel });
		}

		/// <summary>表示する項目 (行の順に並ぶ)</summary>
		public List<ItemSelect> Items
		{
			set
			{
				// Assigning replaces all rows, and null leaves the list empty.
				listView.Items.Clear();
				if (value == null)
				{
					return;
				}
				foreach (ItemSelect item in value)
				{
					ListViewItem row = new ListViewItem(item.FileName);
					row.SubItems.Add(item.FolderType.ToString());
					// RecordingTime is taken as seconds, so 125 shows as 00:02:05.
					row.SubItems.Add(TimeSpan.FromSeconds(item.RecordingTime).ToString());
					// Each row starts checked according to the item's Select flag.
					row.Checked = item.Select;
					listView.Items.Add(row);
				}
			}
		}

		/// <summary>行 (Checked が選択)</summary>
		public ListView.ListViewItemCollection ListViewItems
		{
			// Rows are added in the order of the assigned list, so a row's index matches its
			// item's index there.
			get { return listView.Items; }
		}
	}
}

/*
 * Shows the selected dictation either as a two-column property list or as the grid inherited from
 * GridPane. The ListView is placed on top of the grid and the grid is hidden, so the property view
 * appears first. CurrentVisibleInformationView switches which one is visible, and ShowDictation
 * refills the property rows from a DictationReference.
 */
using System;
using System.Windows.Forms;
using DSS.DictationLib;
using DSS.GUIResourceLib;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// 選んだディクテーションの情報。プロパティ表示(項目と値)と一覧表示を切り替える。
	/// </summary>
	public class InformationPane : GridPane
	{
		public enum InformaionViewType
		{
			Property = 0,
			List,
		}

		private readonly ListView property;
		private InformaionViewType view = InformaionViewType.Property;

		public InformationPane()
		{
			this.property = new ListView();
			this.property.Dock = DockStyle.Fill;
			this.property.View = View.Details;
			this.property.FullRowSelect = true;
			this.property.Columns.Add(Glossary.GetString(8012), 140);
			this.property.Columns.Add(Glossary.GetString(8013), 300);
			this.property.Enter += delegate { this.FocusedPane = true; };
			this.property.Leave += delegate { this.FocusedPane = false; };
			this.Controls.Add(this.property);
			// Both controls fill the pane, so the list view is brought to front and the grid
			// hidden, to match the Property default of view.
			this.property.BringToFront();
			this.CurrentView.Visible = false;
		}

		public InformaionViewType CurrentVisibleInformationView
		{
			get { return this.view; }
			set
			{
				this.view = value;
				// Exactly one of the two views is visible after each set.
				this.property.Visible = value == InformaionViewType.Property;
				this.CurrentView.Visible = value == InformaionViewType.List;
			}
		}

		public DSSDataGridView InformationList
		{
			get { return this.CurrentView; }
		}

		/// <summary>プロパティ表示に並ぶ行(項目名, 値)。</summary>
		public ListView PropertyView
		{
			get { return this.property; }
		}

		/// <summary>ディクテーションのプロパティを表示する(null なら消す)。</summary>
		public void ShowDictation(DictationReference d)
		{
			// Old rows are always cleared, so a null dictation leaves an empty list.
			this.property.Items.Clear();
			if (d == null)
			{
				return;
			}
			AddRow(1041, d.FileName);
			AddRow(8002, d.AuthorID);
			AddRow(8003, d.WorkTypeID);
			AddRow(8004, DSS.CommonGUILib.ChangeStatusCommonDialog.GetStatusText(d.DictationStatus));
			AddRow(1153, d.PriorityStatus.ToString());
			// Negative times are shown as zero; 125000 ms shows as 00:02:05.
			AddRow(8005, TimeSpan.FromMilliseconds(Math.Max(0, d.RecordingTime)).ToString(@"hh\:mm\:ss"));
			// In this custom format "/" is replaced by the current culture's date separator.
			AddRow(8006, d.CreatedDate.ToString("yyyy/MM/dd HH:mm:ss"));
			AddRow(8009, d.Notes);
			AddRow(1055, d.FolderPath);
		}

		private void AddRow(int id, string value)
		{
			ListViewItem item = new ListViewItem(Glossary.GetString(id));
			// Null values show as empty cells.
			item.SubItems.Add(value ?? string.Empty);
			this.property.Items.Add(item);
		}
	}
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace DSSSuite.Tests.TranscriptionModule
{
	/// <summary>The transcription tests share one window: Mono's WinForms starts in one application domain of a process only.</summary>
	[CollectionDefinition("TranscriptionWindow")]
	public class TranscriptionWindowCollection : ICollectionFixture<TranscriptionWindowFixture> { }

	/// <summary>The texts the transcription module's window shows: folder tree, Status column, dialog labels and Play menu.</summary>
	[Collection("TranscriptionWindow")]
	public class TranscriptionTextsTests
	{
		readonly TranscriptionRunner run;

		public TranscriptionTextsTests(TranscriptionWindowFixture fixture)
		{
			run = fixture.Run;
		}

		[Fact]
		public void FolderTree_ShowsEachTrayUnderItsOwnName()
		{
			Assert.Equal("Dictation Tray,Download Tray(Folder A,Folder B,Folder C,Folder D,Folder E,Folder F,Folder G),Inbox,Outbox Of Dictation Tray,"
				+ "Email As Dictation Tray,FTP As Dictation Tray,Forwarded,Finished,Backup,Recycle Box,Transcriptionist Tray,Document Tray,My Document,"
				+ "Outbox Of Document Tray,Email Of Document Tray,FTP Of Document Tray,Sent Items", run.Trays());
		}

		[Fact]
		public void StatusColumnAndChangeStatus_ShowTheGlossaryTexts()
		{
			string name = run.Arrive();
			Assert.True(run.Select(name), run.Rows());
			Assert.Equal("Ready", run.StatusCell(name));
			run.Click("changeStatusMenuItem_Click");
			Assert.Equal("Process,Status | *None,Recording,Transcription,Voice Recognition,Sending,Delete | *Ready,InspectionOK,InspectionPause,None", run.Dialog());
		}

		[Fact]
		public void EditJobData_LabelsItsFields()
		{
			string name = run.Arrive();
			Assert.True(run.Select(name), run.Rows());
			run.Click("editJobData_Click");
			Assert.StartsWith(name + ",Author ID,Worktype ID,Notes |", run.Dialog());
		}

		[Fact]
		public void PlayMenu_HasNoEntryWithoutText()
		{
			Assert.Equal("", run.BlankPlayEntries());
			Assert.Equal("Channels(Stereo,Mono)", run.PlayEntry("channelMenuItem"));
		}
	}

	public partial class TranscriptionRunner
	{
		/// <summary>The tray names under the tree's root, with the sub-folders of a tray in brackets.</summary>
		public string Trays()
		{
			return Ui(() => string.Join(",", Work.DictationTreeObj.Tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n =>
				n.Text + (n.Nodes.Count == 0 ? "" : "(" + string.Join(",", n.Nodes.Cast<TreeNode>().Select(c => c.Text)) + ")"))));
		}

		public string StatusCell(string file)
		{
			return Ui(() =>
			{
				var row = Work.GetCurrentContentListPaneView().Rows.Cast<DataGridViewRow>().FirstOrDefault(r => r.Tag is DSS.DictationLib.DictationReference && ((DSS.DictationLib.DictationReference)r.Tag).FileName == file);
				return row == null ? "not listed" : (string)row.Cells[(int)DSS.GUIControlLib.DSSDataGridView.ColumnType.Status].Value;
			});
		}

		/// <summary>Waits for a dialog over the window, tells its labels and each combo box's items (the selected one marked *), and cancels it.</summary>
		public string Dialog()
		{
			var watch = Stopwatch.StartNew();
			while (watch.ElapsedMilliseconds < 15000)
			{
				string seen = Ui(() =>
				{
					Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != window && f.Modal);
					if (dialog == null) return null;
					ComboBox[] boxes = All(dialog).OfType<ComboBox>().ToArray();
					string text = string.Join(",", All(dialog).OfType<Label>().Select(l => l.Text)) + " | "
						+ string.Join(" | ", boxes.Select(b => string.Join(",", b.Items.Cast<object>().Select(i => (i == b.SelectedItem ? "*" : "") + i))));
					dialog.Close();
					return text;
				});
				if (seen != null) return seen;
				Thread.Sleep(200);
			}
			return "no dialog";
		}

		/// <summary>The Play menu entries a user sees that have no text, at any level of the menu.</summary>
		public string BlankPlayEntries()
		{
			return Ui(() => string.Join(",", Entries((ToolStripMenuItem)Field("playMenuItem"))
				.Where(i => i.Available && string.IsNullOrEmpty(i.Text)).Select(i => i.Name)));
		}

		static IEnumerable<ToolStripMenuItem> Entries(ToolStripMenuItem menu)
		{
			foreach (ToolStripMenuItem item in menu.DropDownItems.OfType<ToolStripMenuItem>())
			{
				yield return item;
				foreach (ToolStripMenuItem sub in Entries(item)) yield return sub;
			}
		}

		/// <summary>The entry's text and the entries a user sees under it.</summary>
		public string PlayEntry(string field)
		{
			return Ui(() =>
			{
				var item = (ToolStripMenuItem)Field(field);
				return item.Text.Replace("&", "") + "(" + string.Join(",", item.DropDownItems.Cast<ToolStripItem>().Where(i => i.Available).Select(i => i.Text)) + ")";
			});
		}
	}
}

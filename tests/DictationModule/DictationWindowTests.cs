using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace DSSSuite.Tests.DictationModule
{
	/// <summary>The dictation module's window of DictationWindowFixture, with steps of this file run in its AppDomain.</summary>
	public sealed class DictationStepsFixture : IDisposable
	{
		public readonly DictationWindowFixture Window = new DictationWindowFixture();
		public readonly WindowSteps Steps;

		public DictationStepsFixture()
		{
			var domain = (AppDomain)typeof(DictationWindowFixture).GetField("domain", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Window);
			Steps = (WindowSteps)domain.CreateInstanceAndUnwrap(typeof(WindowSteps).Assembly.FullName, typeof(WindowSteps).FullName);
		}

		public void Dispose() { Window.Dispose(); }
	}

	/// <summary>The window's first start, list, panes, toolbar, encryption and help commands, from their menu handlers.</summary>
	public class DictationWindowTests : IClassFixture<DictationStepsFixture>
	{
		readonly WindowRunner run;
		readonly WindowSteps steps;
		readonly string root;

		public DictationWindowTests(DictationStepsFixture fixture)
		{
			run = fixture.Window.Run;
			steps = fixture.Steps;
			root = fixture.Window.Root;
		}

		static bool Wait(Func<bool> done) { return DictationModuleTests.Wait(done); }

		/// <summary>New dictation, stopped after a second, with the author given through Edit Job Data.</summary>
		string Record(string author)
		{
			var before = run.Files("FolderA");
			run.SelectFolder("FolderA");
			run.Click("newDictationMenuItem_Click");
			Assert.True(run.WaitFor("Recording"), run.State());
			Thread.Sleep(1000);
			run.Click("playStopMenuItem_Click");
			Assert.True(run.WaitFor("NotRecording"), run.State());
			string added = null;
			Assert.True(Wait(() => (added = run.Files("FolderA").Except(before).FirstOrDefault()) != null), run.State());
			DSSSuite.Tests.Core.MakerRecording.MarkMakerId(Path.Combine(run.FolderPath("FolderA"), added));
			run.Select("FolderA", added);
			run.Click("editJobDataMenuItem_Click");
			Assert.Equal("OK", run.AnswerDialog(author));
			Assert.True(Wait(() => run.Author("FolderA", added) == author), run.Author("FolderA", added));
			return added;
		}

		/// <summary>The shipped defaults of the dictation module show the folder pane (all panes and bars were off: only menus and list).</summary>
		[Fact]
		public void FirstStart_ShowsTheFolderNavigationPane()
		{
			Assert.Equal("False", run.Value("wkaDataField.DisplayNavigationPane"));
			Assert.Equal("True", run.Value("folderNavigationMenuItem.Checked"));
		}

		/// <summary>Inline edit: a typed author is written to the dictation (it showed in the cell and was gone after Refresh).</summary>
		[Fact]
		public void InlineEdit_WritesTheTypedAuthor()
		{
			string name = Record("FIRST");
			run.Click("inlineEditMenuItem_Click");
			Assert.True(Wait(() => run.Value("wkaDataField.ContentsListsGridlines.InlineEditEnable") == "1"));
			try
			{
				steps.EditCell(name, (int)DSS.GUIControlLib.DSSDataGridView.ColumnType.AuthorID, "INLINE");
				Assert.True(Wait(() => run.Author("FolderA", name) == "INLINE"), run.Author("FolderA", name));
			}
			finally
			{
				run.Click("inlineEditMenuItem_Click");
				Wait(() => run.Value("wkaDataField.ContentsListsGridlines.InlineEditEnable") == "0");
			}
		}

		/// <summary>The information pane lists the selected dictation (it stayed empty).</summary>
		[Fact]
		public void InformationPane_ListsTheSelection()
		{
			string name = Record("INFO");
			run.Select("FolderA", name);
			Assert.True(Wait(() => steps.InformationList().SequenceEqual(new[] { name })), string.Join(",", steps.InformationList()));
		}

		/// <summary>Columns to Display writes the column's flag into the saved list-view preference, which the list applies when it is read again.</summary>
		[Fact]
		public void ColumnsToDisplay_IsSavedAndApplied()
		{
			run.SelectFolder("FolderA");
			run.Click("columnstToDisplayMenuItem_Click");
			Assert.Equal("OK", steps.AnswerColumns((int)DSS.GUIControlLib.DSSDataGridView.ColumnType.WorkTypeID, -1, null));
			try
			{
				Assert.True(Wait(() => steps.SavedPreference(root).Contains("<work_type enabled=\"0\"")), "not saved");
				Assert.Equal("False", steps.ColumnVisibleAfterRefresh((int)DSS.GUIControlLib.DSSDataGridView.ColumnType.WorkTypeID));
			}
			finally
			{
				run.Click("columnstToDisplayMenuItem_Click");
				steps.AnswerColumns((int)DSS.GUIControlLib.DSSDataGridView.ColumnType.WorkTypeID, -1, null);
			}
		}

		/// <summary>A filter value given in Columns to Display makes Filter On list only the matching dictations (no condition could be set).</summary>
		[Fact]
		public void Filter_ShowsOnlyTheMatchingAuthor()
		{
			string abe = Record("ABE");
			string zed = Record("ZED");
			run.SelectFolder("FolderA");
			run.Click("columnstToDisplayMenuItem_Click");
			Assert.Equal("OK", steps.AnswerColumns(-1, (int)DSS.GUIControlLib.DSSDataGridView.ColumnType.AuthorID, "ABE"));
			run.Click("filterOnOffMenuItem_Click");
			try
			{
				Assert.True(Wait(() => { var rows = steps.Rows(); return rows.Contains(abe) && !rows.Contains(zed); }), string.Join(",", steps.Rows()));
			}
			finally
			{
				run.Click("filterOnOffMenuItem_Click");
				Wait(() => steps.Rows().Contains(zed));
			}
		}

		/// <summary>Customize Toolbar: a button unchecked is hidden, a button moved up comes first; both are saved (nothing opened).</summary>
		[Fact]
		public void ToolbarCustomize_HidesAndReordersButtons()
		{
			run.Click("toolBarCustomizeMenuItem_Click");
			Assert.Equal("OK", steps.AnswerToolbar("Standard - ChangeStatus", "Standard - Refresh"));
			Assert.True(Wait(() => run.Value("ChangeStatusButton.Visible") == "False"), "still shown");
			Assert.Equal("RefreshButton", steps.FirstStandardButton());
			// a button the toolbar hides stays hidden (every button of the toolbar was read as shown)
			Assert.Equal("False", run.Value("NewDictationButton.Available"));
			Assert.True(Wait(() => steps.SavedPreference(root).Contains("<change_status enabled=\"0\"")), "not saved");
		}

		/// <summary>Copy to Folder and Move to Folder ask with their own texts (Move had Copy's title), without the menu's '&amp;'.</summary>
		[Fact]
		public void CopyAndMoveToFolder_AreTitledWithTheirTexts()
		{
			string name = Record("MOVE");
			run.Select("FolderA", name);
			Assert.Equal(steps.Text(1073).Replace("&", ""), steps.FolderDialogTitle("copyToFolderMenuItem_Click"));
			Assert.Equal(steps.Text(1091).Replace("&", ""), steps.FolderDialogTitle("moveToFolderMenuItem_Click"));
		}

		/// <summary>
		/// Encrypt: mismatched passwords get the password message; the encryption ends with the window answering and
		/// each folder once in the tree (it hung). Decrypt: the window answers while the password box is open (it froze);
		/// a wrong password gets its message; the right one decrypts.
		/// </summary>
		[Fact]
		public void EncryptAndDecrypt_KeepTheWindowAnswering()
		{
			string name = Record("SECRET");
			string stem = Path.GetFileNameWithoutExtension(name);
			run.Select("FolderA", name);
			run.Click("encryptMenuItem_Click");
			Assert.Contains(string.Format(steps.Text(2944), name), steps.AnswerPassword("pw", "other"));
			Assert.Equal("OK", steps.AnswerPassword("pw", "pw"));
			string encrypted = null;
			Assert.True(Wait(() => (encrypted = run.Files("FolderA").FirstOrDefault(f => f.StartsWith(stem) && steps.IsEncrypted(f))) != null), string.Join(",", run.Files("FolderA")));
			Assert.True(Wait(() => steps.IdleAndTreeOnce()), steps.TreeText());

			run.Select("FolderA", encrypted);
			run.Click("decryptMenuItem_Click");
			Assert.True(steps.WindowAnswersWhileDialogOpen(), "the main window froze");
			Assert.Contains(string.Format(steps.Text(2944), encrypted), steps.AnswerPassword("wrong", null));
			Assert.Equal("OK", steps.AnswerPassword("pw", null));
			Assert.True(Wait(() => run.Files("FolderA").Any(f => f.StartsWith(stem) && !steps.IsEncrypted(f))), string.Join(",", run.Files("FolderA")));
			Assert.True(Wait(() => steps.IdleAndTreeOnce()), steps.TreeText());
		}

		/// <summary>Help contents, Trademarks and Third-party software find their files where the code looks (none were shipped).</summary>
		[Fact]
		public void HelpFiles_AreWhereTheCommandsLook()
		{
			foreach (string path in steps.HelpPaths())
			{
				Assert.True(File.Exists(path), path);
			}
		}
	}

	/// <summary>Steps run inside the window's AppDomain, each through the window's UI thread.</summary>
	public class WindowSteps : MarshalByRefObject
	{
		public override object InitializeLifetimeService() { return null; }

		static Form Window { get { return OpenForms().First(f => f.GetType().FullName == "DSS.App.DictationModule.MainWindow"); } }

		/// <summary>The open forms (the progress window's thread opens and closes its own forms meanwhile: read again then).</summary>
		static Form[] OpenForms()
		{
			while (true)
			{
				try { return Application.OpenForms.Cast<Form>().ToArray(); }
				catch (InvalidOperationException) { Thread.Sleep(10); }
			}
		}
		static T Ui<T>(Func<T> f) { return (T)Window.Invoke(f); }
		static object Field(string name) { return Window.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Window); }
		static DSS.GUIControlLib.WorkArea Work { get { return (DSS.GUIControlLib.WorkArea)Field("wkaDataField"); } }

		static IEnumerable<Control> All(Control parent)
		{
			foreach (Control c in parent.Controls)
			{
				yield return c;
				foreach (Control d in All(c)) yield return d;
			}
		}

		/// <summary>Waits for a modal dialog other than the window and runs the answer on it (null while there is none).</summary>
		static string Answer(Func<Form, string> answer)
		{
			string result = null;
			DictationModuleTests.Wait(() => (result = Ui(() =>
			{
				Form dialog = OpenForms().FirstOrDefault(f => f != Window && f.Modal && f.Visible && !(f is DSS.CommonGUILib.ProgressDialog));
				return dialog == null ? null : answer(dialog);
			})) != null);
			return result ?? "no dialog";
		}

		/// <summary>Edits the cell of the dictation's row as a user does: begins the edit, types, ends it.</summary>
		public void EditCell(string file, int column, string text)
		{
			Ui(() =>
			{
				DSS.GUIControlLib.DSSDataGridView list = Work.GetCurrentContentListPaneView();
				DataGridViewRow row = list.Rows.Cast<DataGridViewRow>().First(r => ((DSS.DictationLib.DictationReference)r.Tag).FileName == file);
				list.CurrentCell = row.Cells[column];
				list.BeginEdit(true);
				list.EditingControl.Text = text;
				return list.EndEdit();
			});
		}

		public string Text(int id) { return DSS.GUIResourceLib.Glossary.GetString(id); }

		public string[] InformationList()
		{
			return Ui(() => Work.InformationGridlines.InformationList.AllDictations.Select(d => d.FileName).ToArray());
		}

		public string[] Rows()
		{
			return Ui(() => Work.GetCurrentContentListPaneView().AllDictations.Select(d => d.FileName).ToArray());
		}

		/// <summary>In the columns dialog: switches the column's check (unless -1), types the filter of the other column (unless -1), presses OK.</summary>
		public string AnswerColumns(int toggle, int filterColumn, string filter)
		{
			return Answer(dialog =>
			{
				CheckedListBox list = All(dialog).OfType<CheckedListBox>().First();
				if (toggle >= 0) list.SetItemChecked(toggle, !list.GetItemChecked(toggle));
				if (filterColumn >= 0)
				{
					list.SelectedIndex = filterColumn;
					All(dialog).OfType<TextBox>().First().Text = filter;
				}
				((Button)dialog.AcceptButton).PerformClick();
				return "OK";
			});
		}

		/// <summary>The saved preference files of the module's profile under the test's root ("" while the module is writing one).</summary>
		public string SavedPreference(string root)
		{
			try { return string.Concat(Directory.GetFiles(root, "*Preference.xml", SearchOption.AllDirectories).Select(File.ReadAllText)); }
			catch (IOException) { return ""; }
		}

		public string ColumnVisibleAfterRefresh(int column)
		{
			return Ui(() =>
			{
				Work.ViewEvent.Refresh();
				return Work.GetCurrentContentListPaneView().Columns[column].Visible.ToString();
			});
		}

		/// <summary>In the toolbar dialog: unchecks one entry, moves the other to the top with Up, presses OK.</summary>
		public string AnswerToolbar(string uncheck, string moveUp)
		{
			return Answer(dialog =>
			{
				CheckedListBox list = All(dialog).OfType<CheckedListBox>().First();
				list.SetItemChecked(list.Items.IndexOf(uncheck), false);
				list.SelectedIndex = list.Items.IndexOf(moveUp);
				Button up = All(dialog).OfType<Button>().First(b => b.Text == DSS.GUIResourceLib.Glossary.GetString(1213));
				while (list.SelectedIndex > 0) up.PerformClick();
				((Button)dialog.AcceptButton).PerformClick();
				return "OK";
			});
		}

		public string FirstStandardButton()
		{
			return Ui(() => ((ToolStrip)Field("StandardToolbar")).Items.Cast<ToolStripItem>().First(i => i.Visible && i is ToolStripButton).Name);
		}

		/// <summary>Clicks the handler with a folder selector that notes the title it is asked with and chooses nothing.</summary>
		public string FolderDialogTitle(string handler)
		{
			string title = null;
			Ui(() =>
			{
				Work.FolderSelector = (t, folders) => { title = t; return null; };
				Window.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Window, new object[] { null, EventArgs.Empty });
				Work.FolderSelector = null;
				return title;
			});
			return title;
		}

		/// <summary>
		/// Answers the password box (a confirmation is typed where one is given) and presses OK; a message box shown
		/// before the file operation ends is read and closed, and its text returned.
		/// </summary>
		public string AnswerPassword(string password, string confirm)
		{
			string answer = Answer(dialog =>
			{
				TextBox[] boxes = All(dialog).OfType<TextBox>().ToArray();
				boxes[0].Text = password;
				if (confirm != null) boxes[1].Text = confirm;
				dialog.BeginInvoke((MethodInvoker)(() => ((Button)dialog.AcceptButton).PerformClick()));
				return "OK";
			});
			// a message box (on top of the password box or after it) is read and closed
			string message = null;
			DictationModuleTests.Wait(() => (message = Ui(() =>
			{
				Form box = OpenForms().FirstOrDefault(f => f.Visible && f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic) != null);
				if (box == null) return null;
				string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
				box.BeginInvoke((MethodInvoker)(() => box.DialogResult = DialogResult.OK));
				return text;
			})) != null || Ui(() => Work.GetIsFileOperationEndProcess()));
			// the message box has gone before the next answer looks for the password box
			DictationModuleTests.Wait(() => Ui(() => !OpenForms().Any(f => f.Visible && f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic) != null)));
			return message ?? answer;
		}

		public bool IsEncrypted(string file)
		{
			return Ui(() => Work.GetCurrentContentListPaneView().AllDictations.Any(d => d.FileName == file && d.IsEncrypted));
		}

		/// <summary>The window answers, no file operation runs and each folder is once in the tree.</summary>
		public bool IdleAndTreeOnce()
		{
			var call = Window.BeginInvoke((Func<bool>)(() =>
			{
				var folders = Work.DictationTreeObj.AllFolders.Where(f => f.TargetPath != null).Select(f => f.TargetPath.PathIs).ToList();
				return Work.GetIsFileOperationEndProcess() && folders.Distinct().Count() == folders.Count;
			}));
			return call.AsyncWaitHandle.WaitOne(3000) && (bool)Window.EndInvoke(call);
		}

		public string TreeText()
		{
			var call = Window.BeginInvoke((Func<string>)(() => string.Join(",", Work.DictationTreeObj.AllFolders.Select(f => f.FolderType.ToString()))));
			return call.AsyncWaitHandle.WaitOne(3000) ? (string)Window.EndInvoke(call) : "the window does not answer";
		}

		/// <summary>Once a modal dialog is open, the main window answers a call within three seconds.</summary>
		public bool WindowAnswersWhileDialogOpen()
		{
			DictationModuleTests.Wait(() => OpenForms().Any(f => f.Visible && f is DSS.CommonGUILib.DecryptDialog));
			var call = Window.BeginInvoke((Func<int>)(() => Work.GetCurrentContentListPaneView().Rows.Count));
			return call.AsyncWaitHandle.WaitOne(3000);
		}

		/// <summary>The files Help > Contents, Trademarks and Third-party software open.</summary>
		public string[] HelpPaths()
		{
			return Ui(() => new[]
			{
				Work.HelpEvent.GetHelpTextPath(),
				(string)Window.GetType().GetMethod("GetLegalNoticeFilePath").Invoke(Window, new object[] { "Trademarks.pdf" }),
				(string)Window.GetType().GetMethod("GetLegalNoticeFilePath").Invoke(Window, new object[] { "ThirdPartySoftware.pdf" }),
			});
		}
	}
}

using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace DSSSuite.Tests.TranscriptionModule
{
	[Collection("TranscriptionWindow")]
	public class TranscriptionNotificationTests
	{
		readonly TranscriptionRunner run;
		readonly string profile;

		public TranscriptionNotificationTests(TranscriptionWindowFixture fixture)
		{
			run = fixture.Run;
			profile = Path.Combine(fixture.Root, "config", "Minoza", "DSSPlayerProR5", Environment.UserName + ".xml");
		}

		/// <summary>
		/// Tools > Options turns notification on, Folder > Folder Settings ticks Folder A's notification: both reach the
		/// profile file that Notification.exe reads (no dialog offered either).
		/// </summary>
		[Fact]
		public void OptionsAndFolderSettings_TurnNotificationOnForTheFolder()
		{
			run.Click("optionsMenuItem_Click");
			Assert.Equal("OK", run.EditOptions(new[] { "CfgWfNotification#0.uiNotificationNotifyNewDictation=1", "CfgWfNotification#0.uiNotificationInterval=1" }));
			run.SelectFolderA();
			run.Click("folderSettingsMenuItem_Click");
			Assert.Equal("OK", run.TickAndAnswer());
			string saved = "";
			Func<string[]> notified = () => Regex.Matches(saved, @"<Notifiacation[^>]*>1</Notifiacation>\s*</Actions>\s*<Attribultes>[\s\S]*?<Name[^>]*>([^<]*)</Name>").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
			// the module may be writing the profile just then
			DSSSuite.Tests.DictationModule.DictationModuleTests.Wait(() => { try { saved = File.ReadAllText(profile); return notified().Length > 0; } catch (IOException) { return false; } });
			Assert.Equal(new[] { "Folder A" }, notified());
			Assert.Contains("<NotifyNewDictation>1<", saved);
			Assert.Contains("<Interval>1<", saved);
		}
	}

	/// <summary>Folder A chosen in the tree, and a dialog's check boxes ticked.</summary>
	public partial class TranscriptionRunner
	{
		public void SelectFolderA() { Ui(() => Work.DictationTreeObj.SelectFolder(DSS.FileOperationLib.FolderType.FolderA)); }

		/// <summary>Waits for a dialog with check boxes over the window, ticks them, then answers it as AnswerDialog does.</summary>
		public string TickAndAnswer()
		{
			var watch = Stopwatch.StartNew();
			while (watch.ElapsedMilliseconds < 15000)
			{
				bool ticked = Ui(() =>
				{
					Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != window && f.Modal);
					CheckBox[] boxes = dialog == null ? new CheckBox[0] : All(dialog).OfType<CheckBox>().ToArray();
					foreach (CheckBox box in boxes) box.Checked = true;
					return boxes.Length > 0;
				});
				if (ticked) return AnswerDialog();
				Thread.Sleep(200);
			}
			return "no dialog with check boxes";
		}
	}
}

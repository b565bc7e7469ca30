using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

namespace DSSSuite.Tests.DictationModule
{
	/// <summary>The Device menu's recorder jobs against the recorder stand-in's folder: what each leaves on the recorder (in the window's own class: one window a runner).</summary>
	public partial class DictationModuleTests
	{
		const string FirstRecorderFolder = "wkaDataField.DeviceTreeObj.Tree.TopNode.FirstNode.Tag.TargetPath.PathIs";

		string Recorder { get { return Path.Combine(root, "recorder"); } }

		void ConnectTheRecorder()
		{
			run.ConnectRecorder(Recorder);
			Assert.True(run.WaitFor("Recorder"), run.State());
		}

		string RecorderSetting(string name)
		{
			string file = Path.Combine(Recorder, "SETTINGS.TXT");
			string line = File.Exists(file) ? File.ReadAllLines(file).LastOrDefault(l => l.StartsWith(name + "=")) : null;
			return line == null ? null : line.Substring(name.Length + 1);
		}

		/// <summary>Device Settings can be opened with the shipped options (they greyed it out) and writes the recorder's settings.</summary>
		[Fact]
		public void DeviceSettings_ShowsAndWritesTheRecorderSettings()
		{
			File.AppendAllText(Path.Combine(Recorder, "SETTINGS.TXT"), "AuthorID=JOHN\n");
			ConnectTheRecorder();
			run.Click("deviceMenuItem_Click");
			Assert.True(Wait(() => run.Value("deviceSettingsMenuItem.Enabled") == "True"), "Device Settings is greyed out");
			run.Click("deviceSettingsMenuItem_Click");
			Assert.Equal("OK", run.AnswerDialog("LETTER,MEMO"));
			Assert.True(Wait(() => RecorderSetting("WorkTypes") == "LETTER,MEMO"), RecorderSetting("WorkTypes"));
			Assert.Equal("JOHN", RecorderSetting("AuthorID"));
		}

		/// <summary>Upload of two dictations and Delete of one on a recorder that Device Settings gave work types (the module ended: the recorder reported no folder properties).</summary>
		[Fact]
		public void UploadTwoAndDeleteOne_OnARecorderWithWorkTypes()
		{
			string[] names = { "UPL0001.DSS", "UPL0002.DSS" };
			foreach (string name in names) File.Copy(Path.Combine(run.FolderPath("FolderA"), Record()), Path.Combine(run.FolderPath("FolderA"), name));
			ConnectTheRecorder();
			run.Click("deviceSettingsMenuItem_Click");
			Assert.Equal("OK", run.AnswerDialog("LETTER,MEMO"));
			Assert.True(Wait(() => RecorderSetting("WorkTypes") == "LETTER,MEMO"), RecorderSetting("WorkTypes"));
			// out of storage mode and back: the module reads the recorder's folders and work types again
			run.Click("changeDeviceModeMenuItem_Click");
			Assert.True(Wait(() => RecorderSetting("Mode") == "0"), RecorderSetting("Mode"));
			run.Click("changeDeviceModeMenuItem_Click");
			Assert.True(Wait(() => RecorderSetting("Mode") == "1"), RecorderSetting("Mode"));
			run.Select("FolderA", names);
			run.ChooseFolder("FolderA");
			run.Click("uploadSelectedFilesMenuItem_Click");
			string onRecorder = Path.Combine(Recorder, "DSS_FLDA");
			Assert.True(Wait(() => names.All(n => File.Exists(Path.Combine(onRecorder, n)))), string.Join(",", Directory.GetFiles(onRecorder)));
			run.SelectOnRecorder(names[0]);
			run.Click("deleteMenuItem_Click");
			Assert.True(Wait(() => !File.Exists(Path.Combine(onRecorder, names[0]))), string.Join(",", Directory.GetFiles(onRecorder)));
			Assert.True(File.Exists(Path.Combine(onRecorder, names[1])));
			Assert.Contains("recorder=True", run.State());
			// the next tests find a PC folder chosen anew (choosing the one still chosen leaves the recorder's list) and no copy on the recorder for their download
			run.SelectFolder("FolderB");
			File.Delete(Path.Combine(onRecorder, names[1]));
		}

		/// <summary>A PC folder clicked right after a recorder folder is listed, and Delete there deletes the PC file (the recorder's list stayed).</summary>
		[Fact]
		public void PcFolderAfterRecorderFolder_IsListedAndDeleteDeletesThePcFile()
		{
			string name = Record();
			ConnectTheRecorder();
			run.SelectFolder("FolderB");
			run.ListedOnRecorder(1);
			Assert.Contains(name, run.Listed("FolderA"));
			run.Select("FolderA", name);
			run.Click("deleteMenuItem_Click");
			Assert.True(Wait(() => !run.Files("FolderA").Contains(name)), string.Join(",", run.Files("FolderA")));
		}

		/// <summary>Upload of two into a recorder folder not listed before lists all its files (only the two uploaded were listed).</summary>
		[Fact]
		public void UploadTwo_IntoAnUnlistedRecorderFolder_ListsAllItsFiles()
		{
			string[] names = { "UPB0001.DSS", "UPB0002.DSS" };
			string recorded = Path.Combine(run.FolderPath("FolderA"), Record()), onRecorder = Path.Combine(Recorder, "DSS_FLDB");
			foreach (string name in names) File.Copy(recorded, Path.Combine(run.FolderPath("FolderA"), name));
			File.Copy(recorded, Path.Combine(onRecorder, "OLD0001.DSS"));
			ConnectTheRecorder();
			run.Select("FolderA", names);
			run.ChooseFolder("FolderB");
			run.Click("uploadSelectedFilesMenuItem_Click");
			Assert.True(Wait(() => names.All(n => File.Exists(Path.Combine(onRecorder, n)))), string.Join(",", Directory.GetFiles(onRecorder)));
			Assert.True(Wait(() => names.Concat(new[] { "OLD0001.DSS" }).All(run.ListedOnRecorder(1).Contains)), string.Join(",", run.ListedOnRecorder(1)));
			// the next tests find a PC folder chosen anew
			run.SelectFolder("FolderB");
		}

		/// <summary>Upload asks for the recorder's folder (it took the first) and puts the file into the one chosen.</summary>
		[Fact]
		public void Upload_AsksForTheRecorderFolder()
		{
			string name = "UPC0001.DSS";
			File.Copy(Path.Combine(run.FolderPath("FolderA"), Record()), Path.Combine(run.FolderPath("FolderA"), name));
			ConnectTheRecorder();
			run.Select("FolderA", name);
			run.ChooseFolder(null);
			run.Click("uploadSelectedFilesMenuItem_Click");
			Assert.Equal("OK", run.AnswerDialog("DSS_FLDB"));
			Assert.True(Wait(() => File.Exists(Path.Combine(Recorder, "DSS_FLDB", name))), string.Join(",", Directory.GetFiles(Path.Combine(Recorder, "DSS_FLDB"))));
		}

		[Fact]
		public void ChangeDeviceMode_SwitchesTheRecorderOutOfStorageModeAndBack()
		{
			ConnectTheRecorder();
			run.Click("changeDeviceModeMenuItem_Click");
			Assert.True(Wait(() => RecorderSetting("Mode") == "0"), RecorderSetting("Mode"));
			run.Click("changeDeviceModeMenuItem_Click");
			Assert.True(Wait(() => RecorderSetting("Mode") == "1"), RecorderSetting("Mode"));
		}

		[Fact]
		public void ChangeStorageMedia_ListsTheSdCardsFoldersAndBack()
		{
			string own = Path.Combine(Recorder, "DSS_FLDA"), card = Path.Combine(Recorder, "SD", "DSS_FLDA");
			Directory.CreateDirectory(card);
			ConnectTheRecorder();
			Assert.StartsWith(own, run.Value(FirstRecorderFolder));
			run.Click("changeStorageMediaMenuItem_Click");
			Assert.True(Wait(() => run.Value(FirstRecorderFolder).StartsWith(card)), run.Value(FirstRecorderFolder));
			Assert.Equal("SD", RecorderSetting("Media"));
			run.Click("changeStorageMediaMenuItem_Click");
			Assert.True(Wait(() => run.Value(FirstRecorderFolder).StartsWith(own)), run.Value(FirstRecorderFolder));
		}

		[Fact]
		public void SynchronizeDateTime_SetsTheRecorderClockToThePcs()
		{
			ConnectTheRecorder();
			run.Click("syncronizeDateTimeMenuItem_Click");
			Assert.True(Wait(() => RecorderSetting("DateTime") != null), "the clock was not set");
			DateTime clock = DateTime.ParseExact(RecorderSetting("DateTime"), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
			Assert.InRange((DateTime.Now - clock).TotalSeconds, -1, 30);
		}
	}
}

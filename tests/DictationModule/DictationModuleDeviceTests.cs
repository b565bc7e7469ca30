using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

namespace DSSSuite.Tests.DictationModule
{
	/// <summary>The Device menu's recorder jobs against the recorder stand-in's folder: what each leaves on the recorder.</summary>
	public class DictationModuleDeviceTests : IClassFixture<DictationWindowFixture>
	{
		const string FirstRecorderFolder = "wkaDataField.DeviceTreeObj.Tree.TopNode.FirstNode.Tag.TargetPath.PathIs";
		readonly WindowRunner run;
		readonly string recorder;

		public DictationModuleDeviceTests(DictationWindowFixture fixture)
		{
			run = fixture.Run;
			recorder = Path.Combine(fixture.Root, "recorder");
		}

		void Connect()
		{
			run.ConnectRecorder(recorder);
			Assert.True(run.WaitFor("Recorder"), run.State());
		}

		string Setting(string name)
		{
			string file = Path.Combine(recorder, "SETTINGS.TXT");
			string line = File.Exists(file) ? File.ReadAllLines(file).FirstOrDefault(l => l.StartsWith(name + "=")) : null;
			return line == null ? null : line.Substring(name.Length + 1);
		}

		[Fact]
		public void DeviceSettings_ShowsAndWritesTheRecorderSettings()
		{
			File.WriteAllText(Path.Combine(recorder, "SETTINGS.TXT"), "AuthorID=JOHN\n");
			Connect();
			run.Click("deviceSettingsMenuItem_Click");
			Assert.Equal("OK", run.AnswerDialog("LETTER,MEMO"));
			Assert.True(DictationModuleTests.Wait(() => Setting("WorkTypes") == "LETTER,MEMO"), Setting("WorkTypes"));
			Assert.Equal("JOHN", Setting("AuthorID"));
		}

		[Fact]
		public void ChangeDeviceMode_SwitchesTheRecorderOutOfStorageMode()
		{
			Connect();
			run.Click("changeDeviceModeMenuItem_Click");
			Assert.True(DictationModuleTests.Wait(() => Setting("Mode") == "0"), Setting("Mode"));
		}

		[Fact]
		public void ChangeStorageMedia_ListsTheSdCardsFolders()
		{
			Directory.CreateDirectory(Path.Combine(recorder, "SD", "DSS_FLDA"));
			Connect();
			Assert.StartsWith(Path.Combine(recorder, "DSS_FLDA"), run.Value(FirstRecorderFolder));
			run.Click("changeStorageMediaMenuItem_Click");
			Assert.True(DictationModuleTests.Wait(() => run.Value(FirstRecorderFolder).StartsWith(Path.Combine(recorder, "SD", "DSS_FLDA"))), run.Value(FirstRecorderFolder));
			Assert.Equal("SD", Setting("Media"));
		}

		[Fact]
		public void SynchronizeDateTime_SetsTheRecorderClockToThePcs()
		{
			Connect();
			run.Click("syncronizeDateTimeMenuItem_Click");
			Assert.True(DictationModuleTests.Wait(() => Setting("DateTime") != null), "the clock was not set");
			DateTime clock = DateTime.ParseExact(Setting("DateTime"), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
			Assert.InRange((DateTime.Now - clock).TotalSeconds, -1, 30);
		}
	}
}

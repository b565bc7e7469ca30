using System;
using System.IO;
using System.Text.RegularExpressions;
using DSSSuite.Tests.Update;
using Xunit;

namespace DSSSuite.Tests.DictationModule
{
	public partial class DictationModuleTests
	{
		/// <summary>With automatic update off (the shipped setting), Help > Check for Updates asks UpdateManager with its confirmation; Tools > Options turns automatic update on.</summary>
		[Fact]
		public void CheckForUpdates_AsksUpdateManagerWithItsConfirmation_AndOptionsTurnsAutomaticUpdateOn()
		{
			UpdateManagerProgramTests.OwnNamedObjects();
			using (var server = new UpdateServer())
			{
				server.AddModule("2.1.0.0", UpdateServer.Payload());
				Environment.SetEnvironmentVariable("DSS_UPDATE_INFO_URI", server.InfoUri);
				try
				{
					run.Click("helpDictationModule_Click");
					// UpdateManager fetches the description its confirmation shows, and downloads nothing before the user's yes
					Assert.True(UpdateManagerProgramTests.WaitFor(() => server.Requests.Contains("files/desc.xml"), 60000), string.Join(",", server.Requests));
					Assert.DoesNotContain("files/setup.exe", server.Requests);
				}
				finally
				{
					// UpdateManager ends with its confirmation open; the window, which waits for its answer, goes on
					AutoUpdateTests.UpdateManagers(true);
					foreach (string v in new[] { "DSS_UPDATE_INFO_URI", "NAMED_OBJECT_DIR", "NAMED_PIPE_DIR" }) Environment.SetEnvironmentVariable(v, null);
				}
			}
			run.Click("optionsMenuItem_Click");
			Assert.Equal("OK", run.EditSetting("uiValue", 1u));
			string profile = Path.Combine(root, "config", "Minoza", "DSSPlayerProR5", Environment.UserName + ".xml");
			// the module may be writing the profile just then
			Assert.True(Wait(() => { try { return Regex.IsMatch(File.ReadAllText(profile), @"<SoftwareUpdate>\s*<UpdateConfirmation[^>]*>\s*<ConfirmationType>1<"); } catch (IOException) { return false; } }));
		}
	}
}

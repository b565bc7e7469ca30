/*
 * Writes header fields of a dictation file and reads them back from disk. The constructor creates
 * a four-byte file with a .ds2 name and initialises the header library once per test instance. The
 * first test sets fields through one header control, sets the start time through the hidden
 * wrapper's handle calls, and then reopens the file with a new control to check every value. The
 * second test covers the missing-file case.
 */
using System;
using System.IO;
using DSS.DssFormat;
using Xunit;

namespace DSSSuite.Tests.Core
{
	/// <summary>Header fields of a dictation file set through 004 DssHeaderControl (and 003's hidden start-time call) and read back from the file.</summary>
	public class DssHeaderTests : IDisposable
	{
		readonly string path = Path.Combine(Path.GetTempPath(), "dss-core-" + Guid.NewGuid().ToString("N") + ".ds2");

		public DssHeaderTests()
		{
			File.WriteAllBytes(path, new byte[] { 1, 2, 3, 4 });
			// Must run before any GetHeaderControl call; xUnit runs it once per test because each
			// test gets a new instance.
			DssHeaderControl.DssHeaderInitialize();
		}

		public void Dispose()
		{
			File.Delete(path);
		}

		[Fact]
		public void FieldsSetAreReadBackFromTheFile()
		{
			// The values are checked only after this control is disposed and a new one is opened,
			// so the test covers what reached the file, not an in-memory copy.
			using (DssHeaderControl header = DssHeaderControl.GetHeaderControl(path, false))
			{
				// According to this assertion, a bare four-byte file named .ds2 opens as DssPro
				// format.
				Assert.Equal(DssFileFormat.DssPro, header.FileFormat);
				header.AuthorID = "JOHN";
				header.WorkTypeID = "LETTER";
				header.JobNumber = 1234;
				header.PriorityLevel = 7;
				header.PriorityStatus = DssPriorityStatus.High;
				header.Notes = "urgent";
				header.RecEndDateTime = new DateTime(2024, 5, 6, 7, 8, 9);
				// OptionItems is assigned as a whole array; the read-back expects the same name
				// and id at index 0.
				header.OptionItems = new[] { new DssOptionItem { Name = "Patient", Id = "42" } };
			}

			// the hidden entry sets the recording start time, which 004 can only read
			var start = new DSS.DssFormat.DssFormatHiddenWrapper.DSSTIME { Year = 2024, Month = 5, Day = 6, Hour = 7, Minute = 0, Second = 1 };
			uint handle = 0;
			// The hidden wrapper works by handle: open, set, close. The handle must be closed
			// before the second GetHeaderControl reopens the file.
			Assert.Equal(DssHeaderResult.Success, DSS.DssFormat.DssFormatHiddenWrapper.OpenFileW(out handle, path, false));
			Assert.Equal(DssHeaderResult.Success, DSS.DssFormat.DssFormatHiddenWrapper.SetRecStartDateTime(handle, ref start, false));
			DSS.DssFormat.DssFormatHiddenWrapper.CloseFile(handle, false);

			using (DssHeaderControl header = DssHeaderControl.GetHeaderControl(path, false))
			{
				Assert.Equal("JOHN", header.AuthorID);
				Assert.Equal("LETTER", header.WorkTypeID);
				Assert.Equal(1234, header.JobNumber);
				Assert.Equal(7, header.PriorityLevel);
				Assert.Equal(DssPriorityStatus.High, header.PriorityStatus);
				Assert.Equal("urgent", header.Notes);
				Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9), header.RecEndDateTime);
				// The start time comes from the hidden call, down to the second (7:00:01), while
				// the end time comes from the first control.
				Assert.Equal(new DateTime(2024, 5, 6, 7, 0, 1), header.RecStartDateTime);
				Assert.Equal("Patient", header.OptionItems[0].Name);
				Assert.Equal("42", header.OptionItems[0].Id);
			}
			// the audio in front of the header block is untouched
			byte[] bytes = File.ReadAllBytes(path);
			Assert.Equal(new byte[] { 1, 2, 3, 4 }, new[] { bytes[0], bytes[1], bytes[2], bytes[3] });
		}

		[Fact]
		public void AMissingFileGivesNoHeaderControl()
		{
			// A nonexistent path gives null rather than an exception.
			Assert.Null(DssHeaderControl.GetHeaderControl(path + ".missing", false));
		}
	}
}

/*
 * Round-trips work-item data through the per-dictation management file. Each test writes a
 * dictation path inside its own temporary folder and saves a WorkItemProperties through one
 * DictationXML. It then loads the data through a second instance built from the path alone and
 * compares field by field. The last test hand-writes an .xml with a foreign system name and
 * expects the loader to refuse it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DSS;
using DSS.DictationLib;
using DSS.DictationXMLLib;
using DSS.DssFormat;
using Xunit;

namespace DSSSuite.Tests.Core
{
	/// <summary>The per-dictation management file (rec.dss.xml) written by DictationXML and read back.</summary>
	public class DictationXMLTests : IDisposable
	{
		readonly string dir = Path.Combine(Path.GetTempPath(), "dss-core-" + Guid.NewGuid().ToString("N"));

		public DictationXMLTests()
		{
			Directory.CreateDirectory(dir);
		}

		public void Dispose()
		{
			Directory.Delete(dir, true);
		}

		[Fact]
		public void WorkItemPropertiesRoundTripThroughTheManagementFile()
		{
			string path = Path.Combine(dir, "rec0001.dss");
			File.WriteAllBytes(path, new byte[16]);

			var item = new WorkItemProperties(WorkItemKind.Dictation);
			item.FolderPath = dir;
			item.FileName = "rec0001.dss";
			item.AuthorID = "JOHN";
			item.WorkTypeID = "LETTER";
			item.JobNumber = 42;
			item.PriorityLevel = 9;
			item.PriorityStatus = DssPriorityStatus.High;
			item.Notes = "call back";
			item.DictationProcess = DictationProcess.Transcription;
			item.DictationStatus = DictationStatus.Pending;
			item.IndexMark = new List<int> { 1200, 4800 };

			Assert.True(new DictationXML(path, WorkItemKind.Dictation).SaveAll(item));
			// The management file is the dictation's full path with ".xml" appended, in the same
			// folder.
			Assert.True(File.Exists(path + ".xml"));

			WorkItemProperties read;
			// Reading goes through a fresh instance made with the one-argument constructor, so
			// nothing can carry over from the writer object.
			Assert.True(new DictationXML(path).LoadFromManageFile(out read));
			Assert.Equal("JOHN", read.AuthorID);
			Assert.Equal("LETTER", read.WorkTypeID);
			Assert.Equal(42, read.JobNumber);
			Assert.Equal(9, read.PriorityLevel);
			Assert.Equal(DssPriorityStatus.High, read.PriorityStatus);
			Assert.Equal("call back", read.Notes);
			Assert.Equal(DictationProcess.Transcription, read.DictationProcess);
			Assert.Equal(DictationStatus.Pending, read.DictationStatus);
			// IndexMark is a list, so it is turned into an array for an element-by-element
			// comparison with 1200 and 4800.
			Assert.Equal(new[] { 1200, 4800 }, read.IndexMark.ToArray());
		}

		[Fact]
		public void DeliveryHistoryWithToAndCcReadsBackTheSameAddresses()
		{
			string path = Path.Combine(dir, "rec0002.dss");
			File.WriteAllBytes(path, new byte[16]);

			var mail = new EMailData();
			mail.To = new EMailAddressList(new[] { "ann@example.com", "bob@example.com" });
			mail.Cc = new EMailAddressList(new[] { "cat@example.com" });
			var history = new EditJobHistory();
			history.Category = EditJobHistory.HistoryKind.Edit;
			history.Kind = EditJobHistory.JobKind.To;
			history.Editor = new UserInfo("HOST", "USER");
			history.EditDate = new DateTime(2026, 1, 2, 9, 0, 0);
			history.AdditionalValue = new Delivery { EMail = mail };
			var item = new WorkItemProperties(WorkItemKind.Dictation);
			item.FolderPath = dir;
			item.FileName = "rec0002.dss";
			// The history is a one-entry queue whose AdditionalValue holds a Delivery with two To
			// addresses and one Cc address.
			item.EditHistory = new Queue<EditJobHistory>(new[] { history });

			Assert.True(new DictationXML(path, WorkItemKind.Dictation).SaveAll(item));
			WorkItemProperties read;
			Assert.True(new DictationXML(path).LoadFromManageFile(out read));
			// Peek returns the first queued entry, the only one saved. The cast throws unless
			// AdditionalValue comes back as a Delivery.
			Delivery delivery = (Delivery)read.EditHistory.Peek().AdditionalValue;
			// Order matters here: the To list must come back in the order it was given.
			Assert.Equal(new[] { "ann@example.com", "bob@example.com" }, delivery.EMail.To.Address().ToArray());
			Assert.Equal(new[] { "cat@example.com" }, delivery.EMail.Cc.Address().ToArray());
		}

		[Fact]
		public void AManagementFileOfAnotherSystemIsNotRead()
		{
			string path = Path.Combine(dir, "other.dss");
			// Only the .xml is written; no dictation file exists at path, and the system_name
			// differs from the suite's own.
			File.WriteAllText(path + ".xml", "<?xml version=\"1.0\"?><root><system_name>OtherSystem</system_name></root>");

			WorkItemProperties read;
			Assert.False(new DictationXML(path).LoadFromManageFile(out read));
			// On refusal the out parameter is null, not a partly filled object.
			Assert.Null(read);
		}
	}
}

/*
 * Checks WordCommand.CreateNewXmlDocWordFile: a .dotx template and a .docx target give true and a
 * new file holding exactly the template's text, while a .txt template or a .dotx target give
 * false.
 */
using System;
using System.IO;
using Xunit;

namespace DSSSuite.Tests.Launchers
{
	/// <summary>028 WordController making a document from a template, through the Word stand-in.</summary>
	public class WordControllerTests
	{
		[Fact]
		public void CreatesTheNewDocumentFromTheTemplate()
		{
			// A unique temp folder, so the created file never meets one left by another run.
			string dir = Path.Combine(Path.GetTempPath(), "dss-word-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string template = Path.Combine(dir, "Letter.dotx"), created = Path.Combine(dir, "Job0001.docx");
			File.WriteAllText(template, "template body");
			Assert.True(WordController.WordCommand.CreateNewXmlDocWordFile(template, created));
			Assert.Equal("template body", File.ReadAllText(created));
			Directory.Delete(dir, true);
		}

		[Theory]
		[InlineData("Letter.txt", "Job0001.docx")]
		[InlineData("Letter.dotx", "Job0001.dotx")]
		public void RefusesATemplateOrTargetThatIsNotAWordDocument(string template, string created)
		{
			// These relative paths are never created, and both pairs must give false.
			Assert.False(WordController.WordCommand.CreateNewXmlDocWordFile(template, created));
		}
	}
}

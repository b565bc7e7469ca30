// Stand-in for Microsoft Word's automation object (a host program): opens a document and saves a copy of it.
using System.IO;
using System.Runtime.InteropServices;

namespace Stubs.Word
{
	[ProgId("WORD.Application")]
	public class WordApplication
	{
		public WordDocuments Documents { get; } = new WordDocuments();

		public void Quit() { }
	}

	public class WordDocuments
	{
		public WordDocument Open(string fileName)
		{
			return new WordDocument(File.ReadAllBytes(fileName));
		}
	}

	public class WordDocument
	{
		private readonly byte[] content;

		public WordDocument(byte[] content) { this.content = content; }

		public void SaveAs(string fileName, int fileFormat)
		{
			File.WriteAllBytes(fileName, content);
		}

		public void Close() { }
	}
}

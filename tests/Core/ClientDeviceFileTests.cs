/*
 * Checks the client-device file wrappers against a throwaway folder. Each test instance builds a
 * fresh temporary directory holding two small text files and an empty subfolder. The tests list
 * and copy inside it, and Dispose deletes the whole tree.
 */
using System;
using System.IO;
using System.Linq;
using DSS.CFAWrapperLib;
using Xunit;

namespace DSSSuite.Tests.Core
{
	/// <summary>File access on the user's machine (CFAWrapperLib over olycfasv): listing, copy with and without overwrite.</summary>
	public class ClientDeviceFileTests : IDisposable
	{
		/// <summary>
		/// xUnit makes a new instance for every test, and each instance gets a new GUID here, so no
		/// two tests share files.
		/// </summary>
		readonly string dir = Path.Combine(Path.GetTempPath(), "dss-core-" + Guid.NewGuid().ToString("N"));

		public ClientDeviceFileTests()
		{
			Directory.CreateDirectory(Path.Combine(dir, "sub"));
			File.WriteAllText(Path.Combine(dir, "a.dss"), "first");
			File.WriteAllText(Path.Combine(dir, "b.dss"), "second");
		}

		public void Dispose()
		{
			Directory.Delete(dir, true);
		}

		[Fact]
		public void ListsFilesAndFoldersApart()
		{
			Assert.Equal(new[] { "a.dss", "b.dss" }, ClientDeviceDirectory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n).ToArray());
			Assert.Equal(new[] { "sub" }, ClientDeviceDirectory.GetDirectories(dir).Select(Path.GetFileName).ToArray());
		}

		[Fact]
		public void CopyKeepsAnExistingTargetUnlessOverwriteIsAsked()
		{
			string a = Path.Combine(dir, "a.dss"), b = Path.Combine(dir, "b.dss");
			// Copying onto an existing file without overwrite must throw, and b keeps its own
			// text. xUnit's Assert.Throws<Exception> passes only for exactly System.Exception, not
			// a subclass.
			Assert.Throws<Exception>(() => ClientDeviceFile.Copy(a, b, false, null, 0));
			Assert.Equal("second", File.ReadAllText(b));

			Assert.True(ClientDeviceFile.Copy(a, b, true, null, 0));
			Assert.Equal("first", File.ReadAllText(b));
		}
	}
}

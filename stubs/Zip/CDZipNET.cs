// Stand-in for the CDZipNET zip component: setting ActionDZ runs the action on ZIPFile, the work handed on to System.IO.Compression.
using System;
using System.IO;
using System.IO.Compression;

public class CDZipNET
{
	public enum DZACTION
	{
		dzADD_ADD
	}

	public string ZIPFile { get; set; }

	/// <summary>Kept for the callers; System.IO.Compression manages its own buffers.</summary>
	public int MemoryBlockSize { get; set; }

	public int MemoryBlockSizeH { get; set; }

	/// <summary>The file of the next action, its path may be wrapped in double quotes.</summary>
	public string ItemList { get; set; }

	/// <summary>dzADD_ADD: adds the ItemList file under its file name to ZIPFile (made if missing, a same-named entry replaced).</summary>
	public DZACTION ActionDZ
	{
		get { return m_action; }
		set
		{
			m_action = value;
			using (ZipArchive zip = ZipFile.Open(ZIPFile, ZipArchiveMode.Update))
			{
				string item = (ItemList ?? "").Trim().Trim('"');
				string name = Path.GetFileName(item);
				ZipArchiveEntry old = zip.GetEntry(name);
				if (old != null) old.Delete();
				// a log file may still be open for writing by its component
				using (FileStream src = new FileStream(item, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
				using (Stream dst = zip.CreateEntry(name).Open())
					src.CopyTo(dst);
			}
		}
	}

	DZACTION m_action;
}

// Stand-in for the MAPI profile admin lookup: the service of a profile is read from <store>/profiles/<name>.txt (first line: MSEMS, MSPST MS, NOTES, GWMS ...), empty for an unknown profile.
using System;
using System.IO;

namespace DSS.Mail.Mapi
{
	public static class MapiServiceNameIFWrapper
	{
		public static string GetServiceString(string profileName)
		{
			string root = Environment.GetEnvironmentVariable("DSS_MAIL_STORE");
			if (string.IsNullOrEmpty(root))
				root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MailStandIn");
			string file = Path.Combine(root, "profiles", (profileName ?? "") + ".txt");
			if (!File.Exists(file)) return string.Empty;
			string[] lines = File.ReadAllLines(file);
			return lines.Length > 0 ? lines[0].Trim() : string.Empty;
		}
	}
}

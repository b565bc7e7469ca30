// Stand-in for the recorder library DSS.DeviceOperation: the recorder's settings, kept in SETTINGS.TXT in its storage folder.
using System;
using System.Collections.Generic;
using System.IO;

namespace DSS.DeviceOperation
{
	/// <summary>
	/// The settings of the folder recorder: lines "Name=Value" in SETTINGS.TXT in its storage
	/// folder (AuthorID, WorkTypes, Mode, Media, DateTime). A name that is not there is not set.
	/// </summary>
	internal static class RecorderSettings
	{
		internal const string FileName = "SETTINGS.TXT";

		internal static string Get(string folder, string name)
		{
			string value;
			return Read(folder).TryGetValue(name, out value) && value.Length > 0 ? value : null;
		}

		internal static void Set(string folder, string name, string value)
		{
			Dictionary<string, string> settings = Read(folder);
			settings[name] = value ?? string.Empty;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> setting in settings)
			{
				lines.Add(setting.Key + "=" + setting.Value);
			}
			File.WriteAllLines(Path.Combine(folder, FileName), lines.ToArray());
		}

		private static Dictionary<string, string> Read(string folder)
		{
			Dictionary<string, string> settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			string file = Path.Combine(folder, FileName);
			if (File.Exists(file))
			{
				foreach (string line in File.ReadAllLines(file))
				{
					int equal = line.IndexOf('=');
					if (equal > 0)
					{
						settings[line.Substring(0, equal).Trim()] = line.Substring(equal + 1).Trim();
					}
				}
			}
			return settings;
		}
	}
}

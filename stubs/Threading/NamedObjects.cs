// Stand-in support: where the shared named events and mutexes of this folder live, and which holders are still alive.
using System;
using System.IO;

namespace Stubs.Threading
{
	internal static class NamedObjects
	{
		/// <summary>The file for a named object: &lt;dir&gt;/&lt;name&gt; with path separators replaced, in $NAMED_OBJECT_DIR or /tmp/named-objects.</summary>
		internal static string PathOf(string name)
		{
			string dir = Environment.GetEnvironmentVariable("NAMED_OBJECT_DIR");
			if (string.IsNullOrEmpty(dir)) dir = "/tmp/named-objects";
			Directory.CreateDirectory(dir);
			return Path.Combine(dir, name.Replace('/', '_').Replace('\\', '_'));
		}

		/// <summary>True when a handle file "&lt;pid&gt;-&lt;n&gt;" of a running process is left in the folder; those of ended processes are removed.</summary>
		internal static bool HasLiveHolders(string dir)
		{
			bool live = false;
			foreach (string file in Directory.GetFiles(dir, "*-*"))
			{
				string pid = Path.GetFileName(file).Split('-')[0];
				if (Directory.Exists("/proc/" + pid)) live = true;
				else File.Delete(file);
			}
			return live;
		}
	}
}

// Stand-in for regsvr32.exe: checks that the file is a loadable PE image and records it as registered in the registry.
using System;
using System.IO;
using Microsoft.Win32;

namespace Stubs.RegSvr32
{
	static class Program
	{
		// Where this stand-in keeps the servers it registered: value name = full path, value = time.
		const string cRegisteredKey = "SOFTWARE\\Stubs\\regsvr32";

		// Exit codes as regsvr32 gives them: 0 ok, 1 bad arguments, 3 the file does not load.
		static int Main(string[] args)
		{
			bool silent = false;
			string file = null;
			foreach (string a in args)
			{
				// A switch is one letter after / or - (a Unix path also begins with /).
				if (a.Length == 2 && (a[0] == '/' || a[0] == '-'))
				{
					if (!string.Equals(a.Substring(1), "s", StringComparison.OrdinalIgnoreCase)) { return Fail(silent, 1, "unknown option " + a); }
					silent = true;
				}
				else if (file == null) { file = a; }
				else { return Fail(silent, 1, "more than one file given"); }
			}
			if (file == null) { return Fail(silent, 1, "no file given"); }

			string path = Path.GetFullPath(file.Replace('\\', '/'));
			if (!IsPeImage(path)) { return Fail(silent, 3, "LoadLibrary(\"" + file + "\") failed"); }

			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(cRegisteredKey))
			{
				key.SetValue(path, DateTime.Now.ToString("s"));
			}
			if (!silent) { Console.WriteLine("DllRegisterServer in " + file + " succeeded."); }
			return 0;
		}

		static bool IsPeImage(string path)
		{
			try
			{
				byte[] head = new byte[2];
				using (FileStream fs = File.OpenRead(path))
				{
					return fs.Read(head, 0, 2) == 2 && head[0] == 'M' && head[1] == 'Z';
				}
			}
			catch (IOException) { return false; }
			catch (UnauthorizedAccessException) { return false; }
		}

		static int Fail(bool silent, int code, string message)
		{
			if (!silent) { Console.Error.WriteLine("regsvr32: " + message); }
			return code;
		}
	}
}

/*
 * Holds the loopback host, ports and account of the test mail and FTP servers. It starts the
 * servers once per process when any port is closed, and it makes uniquely named test files.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;

namespace DSSSuite.Tests.Mail
{
	/// <summary>The loopback servers of tests/servers/start-mail-ftp.sh (started by .ci/run; started here when not up).</summary>
	static class MailServers
	{
		public const string Host = "127.0.0.1";
		public const uint Smtp = 10025, Pop3 = 10110, Imap = 10143, Ftp = 10021;
		public const string User = "tester", Password = "tester-pw", Address = "tester@localhost";
		public const string UnknownHost = "no-such-host.invalid";

		/// <summary>
		/// Set after the first check or start attempt, so later calls return at once even if
		/// starting failed.
		/// </summary>
		static bool s_started;

		public static void EnsureUp()
		{
			// && binds tighter than ||, so a set flag skips the port probes.
			if (s_started || Listening(Smtp) && Listening(Pop3) && Listening(Imap) && Listening(Ftp)) { s_started = true; return; }
			// Walks up from the output folder to the first folder holding the start script; if
			// none has it, nothing is started.
			for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
			{
				string script = Path.Combine(dir.FullName, "tests", "servers", "start-mail-ftp.sh");
				if (!File.Exists(script)) continue;
				using (var p = Process.Start(new ProcessStartInfo("bash", "\"" + script + "\"") { UseShellExecute = false }))
					p.WaitForExit(60000);
				break;
			}
			s_started = true;
		}

		static bool Listening(uint port)
		{
			// A refused connection throws SocketException, which counts as not listening.
			try { using (var c = new TcpClient()) { c.Connect(Host, (int)port); return true; } }
			catch (SocketException) { return false; }
		}

		/// <summary>A file with unique name and content in a fresh temp folder.</summary>
		public static string NewFile(string dir, string ext)
		{
			Directory.CreateDirectory(dir);
			string path = Path.Combine(dir, Guid.NewGuid().ToString("N") + ext);
			// The GUID in the content gives each file its own text, so a received copy can be
			// compared with its source.
			File.WriteAllText(path, "dictation " + Guid.NewGuid());
			return path;
		}
	}
}

using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using DSS.UpdateManagerLibrary;
using UpdateManager;
using Xunit;

namespace DSSSuite.Tests.Update
{
	/// <summary>UpdateManager.exe run as its own process, as a module starts it: single instance, exit request, and a client asking through 027 over the named pipe.</summary>
	[Collection("Glossary")]
	public class UpdateManagerProgramTests
	{
		const string Id = "100";
		static readonly string Exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UpdateManager.exe");

		public UpdateManagerProgramTests() { OwnNamedObjects(); }

		/// <summary>This test process's own named objects and pipes: the stand-ins' default folders are shared by every run on this machine (another run's UpdateManager holds the mutex or answers the pipe).</summary>
		internal static void OwnNamedObjects()
		{
			string dir = Path.Combine(Path.GetTempPath(), "dss-update-" + Process.GetCurrentProcess().Id);
			Environment.SetEnvironmentVariable("NAMED_OBJECT_DIR", Directory.CreateDirectory(Path.Combine(dir, "objects")).FullName);
			Environment.SetEnvironmentVariable("NAMED_PIPE_DIR", Path.Combine(dir, "pipes"));
		}

		static Process Start()
		{
			return Process.Start(new ProcessStartInfo("mono", "\"" + Exe + "\" -t -1") { UseShellExecute = false });
		}

		/// <summary>ExitReceiver.RequestExit: what another program calls to end the running UpdateManager.</summary>
		internal static bool RequestExit()
		{
			return (bool)typeof(HiddenForm).Assembly.GetType("UpdateManager.ExitReceiver").GetMethod("RequestExit", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
		}

		internal static bool WaitFor(Func<bool> done, int ms)
		{
			for (DateTime end = DateTime.Now.AddMilliseconds(ms); !done(); Thread.Sleep(100))
				if (DateTime.Now > end) return false;
			return true;
		}

		[Fact]
		public void ASecondStartEndsAndTheFirstEndsOnAnExitRequest()
		{
			using (Process first = Start())
			{
				try
				{
					Assert.True(UpdateManagerCommon.WaitForReady(Id, 30000));
					using (Process second = Start())
						Assert.True(second.WaitForExit(30000));
					Assert.False(first.HasExited);
					Assert.True(RequestExit());
					Assert.True(first.WaitForExit(15000));
				}
				finally
				{
					if (!first.HasExited) first.Kill();
				}
			}
		}

		[Fact]
		public void ModuleAskingThroughThePipeStartsTheProgramWhichDownloads()
		{
			using (var server = new UpdateServer())
			{
				byte[] body = UpdateServer.Payload();
				string hash = server.AddModule("2.1.0.0", body);
				string dir = UpdateManagerFormTests.Dir(hash);
				try
				{
					using (var client = new UpdateManagerWrapper())
					{
						Assert.True(client.Initialize(Exe, Id, 30000));
						Assert.True(client.CheckUpdate(UpdateServer.Package, UpdateServer.Module, "Standalone", "1.0.0.0", server.InfoUri, false, true));
					}
					Assert.True(WaitFor(() => File.Exists(Path.Combine(dir, "fin")), 30000));
					Assert.Equal(body, File.ReadAllBytes(Path.Combine(dir, "setup.exe")));
				}
				finally
				{
					RequestExit();
					// the program has ended (its ready notice is withdrawn for a moment after each command)
					WaitFor(() => !AutoUpdateTests.UpdateManagers(false), 15000);
					if (Directory.Exists(dir)) Directory.Delete(dir, true);
				}
			}
		}
	}
}

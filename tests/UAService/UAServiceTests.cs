using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Xunit;

namespace DSSSuite.Tests.UAService
{
	/// <summary>
	/// UAService.exe run by mono-service, with a registry and a pipe folder of its own, against the refusing License Manager
	/// stand-in on 127.0.0.1. Requests go over \\.\pipe\UAService through the service's own NamedPipeMethod (kernel32 stand-in).
	/// </summary>
	public class ServiceFixture : IDisposable
	{
		public const string LmKey = @"SOFTWARE\MINOZA\DSSPlayerPro\Install\LicenseManager";
		public static readonly Assembly Service = typeof(global::UAService.ServiceMain).Assembly;
		public readonly string Root = Path.Combine(Path.GetTempPath(), "dss-uaservice-" + Guid.NewGuid().ToString("N"));
		public readonly int LmPort = FreePort();
		public readonly List<string> LmLines = new List<string>();
		public readonly Process Lm;
		public readonly Process Svc;

		public ServiceFixture()
		{
			Directory.CreateDirectory(Root);
			// The installer's LicenseManager key, pointed at the stand-in.
			Registry(r => r.Set(LmKey, "Address", "127.0.0.1", "Port", LmPort.ToString()));
			// The test's own pipe calls look in the same folder as the service's.
			Environment.SetEnvironmentVariable("NAMED_PIPE_DIR", Path.Combine(Root, "pipes"));

			Lm = Start("mono", "LicenseManager.exe " + LmPort + " 300", true);
			Lm.OutputDataReceived += (s, e) => { if (e.Data != null) lock (LmLines) LmLines.Add(e.Data); };
			Lm.BeginOutputReadLine();
			// timeout bounds the run should the tests end without stopping it; it hands the stop signal on to the service.
			Svc = Start("timeout", "300 mono-service --no-daemon -l:" + Path.Combine(Root, "svc.lock") + " UAService.exe", false);
			for (int i = 0; i < 100 && !File.Exists(Path.Combine(Root, "pipes", "UAService")); i++) Thread.Sleep(100);
			Thread.Sleep(1000);  // its HTTP listener comes up on a thread of its own
		}

		public void Dispose()
		{
			Stop(Svc);
			if (!Lm.HasExited) Lm.Kill();
			Environment.SetEnvironmentVariable("NAMED_PIPE_DIR", null);
			Directory.Delete(Root, true);
		}

		/// <summary>Runs a registry call against the service's registry, in an AppDomain that reads it afresh.</summary>
		public object Registry(Func<IsolatedRegistry, object> use)
		{
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
			var domain = AppDomain.CreateDomain("registry", null, AppDomain.CurrentDomain.SetupInformation);
			try { return use((IsolatedRegistry)domain.CreateInstanceAndUnwrap(typeof(IsolatedRegistry).Assembly.FullName, typeof(IsolatedRegistry).FullName)); }
			finally { AppDomain.Unload(domain); Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", null); }
		}

		Process Start(string file, string args, bool readOutput)
		{
			var psi = new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = readOutput, WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory };
			psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(Root, "registry");
			psi.EnvironmentVariables["NAMED_PIPE_DIR"] = Path.Combine(Root, "pipes");
			return Process.Start(psi);
		}

		/// <summary>Stops as the service manager does (SIGTERM to mono-service); true when it ended by itself with 0.</summary>
		public static bool Stop(Process p)
		{
			if (p.HasExited) return p.ExitCode == 0;
			Process.Start("kill", "-TERM " + p.Id).WaitForExit();
			if (p.WaitForExit(15000)) return p.ExitCode == 0;
			p.Kill();
			return false;
		}

		public static int FreePort()
		{
			var l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		/// <summary>One request over the service's pipe, as a module sends it; null when nothing comes back.</summary>
		public static string Ask(string pipeName, string xml)
		{
			object pipe = Activator.CreateInstance(Service.GetType("UAService.NamedPipeMethod"), true);
			Func<string, object[], object> call = (m, a) => pipe.GetType().GetMethod(m).Invoke(pipe, a);
			try
			{
				// The service makes its pipe anew for each client, so a client may come between two of them.
				for (int i = 0; i < 50 && !(bool)call("ConnectTo", new object[] { pipeName }); i++) Thread.Sleep(100);
				return (bool)call("Write", new object[] { xml }) ? (string)call("Read", new object[0]) : null;
			}
			finally { call("Close", new object[0]); }
		}

		public static string Request(string name, string data)
		{
			return "<?xml version=\"1.0\" encoding=\"UTF-8\" ?><ua_service revision=\"0001\"><request name=\"" + name + "\"/><data>" + data + "</data></ua_service>";
		}

		public static string Acc(string account) { return "<acc><name>" + account + "</name><module>Dictation Module</module></acc>"; }

		public static string LmData(string address, int port) { return "<lm><address>" + address + "</address><port>" + port + "</port></lm>"; }

		public static string Result(string answer)
		{
			int i = answer.IndexOf("<result>");
			return answer.Substring(i + 8, answer.IndexOf("</result>") - i - 8);
		}

		/// <summary>Waits for the License Manager stand-in to have been sent a line that starts so.</summary>
		public string[] LmSaw(string start, int count = 1)
		{
			for (int i = 0; i < 100; i++)
			{
				string[] seen;
				lock (LmLines) seen = LmLines.Where(l => l.StartsWith(start)).ToArray();
				if (seen.Length >= count) return seen;
				Thread.Sleep(100);
			}
			lock (LmLines) return LmLines.Where(l => l.StartsWith(start)).ToArray();
		}
	}

	public class IsolatedRegistry : MarshalByRefObject
	{
		/// <summary>
		/// Writes name and value pairs. Mono's registry schedules a timer in this domain for each change; a domain unloaded while
		/// its timer scheduler sorts aborts that thread inside the sort, which takes the whole runner down, so the domain waits first.
		/// </summary>
		public object Set(string key, params string[] namesAndValues)
		{
			using (var k = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(key))
				for (int i = 0; i < namesAndValues.Length; i += 2) k.SetValue(namesAndValues[i], namesAndValues[i + 1]);
			Thread.Sleep(1000);
			return null;
		}
		public object Get(string key, string name) { using (var k = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(key)) return k == null ? null : k.GetValue(name); }
	}

	public class UAServiceTests : IClassFixture<ServiceFixture>
	{
		readonly ServiceFixture f;
		public UAServiceTests(ServiceFixture fixture) { f = fixture; }

		[Fact]
		public void Login_IsRefusedByTheLicenceManager()
		{
			string answer = ServiceFixture.Ask("UAService", ServiceFixture.Request("dssp_msg_login", ServiceFixture.Acc("login-user")));
			Assert.Contains("<response name=\"dssp_msg_login\"/>", answer);
			// The stand-in holds no licence and answers 1205, which the service passes on as 30.
			Assert.Equal("30", ServiceFixture.Result(answer));
			Assert.Single(f.LmSaw("send_reg_account login-user Dictation_Module 01"));
		}

		[Fact]
		public void Logout_IsAnsweredAndAnUnchangedStatusIsNotSentAgain()
		{
			for (int i = 0; i < 2; i++)
				Assert.Equal("00", ServiceFixture.Result(ServiceFixture.Ask("UAService", ServiceFixture.Request("dssp_msg_logout", ServiceFixture.Acc("logout-user")))));
			Thread.Sleep(1000);
			Assert.Single(f.LmSaw("send_reg_account logout-user Dictation_Module 10"));
		}

		[Fact]
		public void StatusCheck_TellsWhetherTheLicenceManagerAnswers()
		{
			Assert.Equal("00", ServiceFixture.Result(ServiceFixture.Ask("UAService", ServiceFixture.Request("dssp_msg_chk_lm", ServiceFixture.LmData("127.0.0.1", f.LmPort)))));
			Assert.Equal("20", ServiceFixture.Result(ServiceFixture.Ask("UAService", ServiceFixture.Request("dssp_msg_chk_lm", ServiceFixture.LmData("127.0.0.1", ServiceFixture.FreePort())))));
		}

		[Fact]
		public void RegLm_WritesTheLicenceManagerToTheRegistry()
		{
			string answer = ServiceFixture.Ask("UAService", ServiceFixture.Request("dssp_msg_reg_lm", ServiceFixture.LmData("127.0.0.1", f.LmPort)));
			Assert.Equal("00", ServiceFixture.Result(answer));
			Assert.Equal(f.LmPort, f.Registry(r => r.Get(ServiceFixture.LmKey, "Port")));
			Assert.StartsWith(DateTime.Now.ToString("yyyy-MM-dd"), (string)f.Registry(r => r.Get(ServiceFixture.LmKey, "UpdateTime")));
		}

		[Fact]
		public void HttpListener_AnswersAccountQueries()
		{
			ServiceFixture.Ask("UAService", ServiceFixture.Request("dssp_msg_logout", ServiceFixture.Acc("query-user")));
			// The service gives the License Manager its listener's address and port with each account it sends.
			string[] sent = f.LmSaw("send_reg_account query-user")[0].Split(' ');
			Func<string, string> query = account =>
			{
				string body = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?><dss_service revision=\"0001\"><request name=\"query_reg_account\"/><data><acc><name>" + account + "</name><module>Dictation Module</module><status>01</status></acc></data></dss_service>";
				using (var c = new TcpClient(sent[4], int.Parse(sent[5])))
				{
					byte[] b = Encoding.UTF8.GetBytes("POST / HTTP/1.1\r\nContent-Length: " + Encoding.UTF8.GetByteCount(body) + "\r\n\r\n" + body);
					c.GetStream().Write(b, 0, b.Length);
					c.ReceiveTimeout = 10000;
					return new StreamReader(c.GetStream()).ReadToEnd();
				}
			};
			Assert.Contains("<status>10</status>", query("query-user"));
			Assert.Contains("<name>nobody</name>", query("nobody"));  // an unknown account reads as logged out
			Assert.Contains("<status>10</status>", query("nobody"));
		}

		[Theory]
		[InlineData(true, "01")]
		[InlineData(false, "00")]
		public void DiagnosisTimer_AsksEachLiveAccountOverItsPipe(bool answers, string status)
		{
			string account = "diag-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			Assembly s = ServiceFixture.Service;
			var table = (ArrayList)Activator.CreateInstance(s.GetType("UAService.AccountTable"), true);
			var queue = (Queue)Activator.CreateInstance(s.GetType("UAService.AccountQueue"), true);
			var info = new global::UAService.AccountInfoStruct("01") { AccountName = account, ModuleName = "Dictation Module" };
			table.Add(info);
			Thread module = null;
			if (answers)
			{
				// The module's side: its own pipe, answering the service's get_info.
				object pipe = Activator.CreateInstance(s.GetType("UAService.NamedPipeMethod"), true);
				Func<string, object[], object> call = (m, a) => pipe.GetType().GetMethod(m).Invoke(pipe, a);
				call("CreatePipe", new object[] { account });
				module = new Thread(() => { if ((bool)call("ConnectOpen", new object[0]) && call("Read", new object[0]) != null) call("Write", new object[] { "<ok/>" }); call("Close", new object[0]); }) { IsBackground = true };
				module.Start();
			}
			object timer = Activator.CreateInstance(s.GetType("UAService.DiagnosisTimer"), BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new object[] { table, queue }, null);
			timer.GetType().GetMethod("TimerMain", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(timer, new object[] { null, null });
			for (int i = 0; i < 150 && queue.Count == 0; i++) Thread.Sleep(100);
			var queued = (global::UAService.AccountQueueStruct)queue.Dequeue();
			Assert.Equal(account, queued.AccInfo.AccountName);
			Assert.Equal(status, queued.AccInfo.Status);
			if (module != null) module.Join(5000);
		}
	}

	public class UAServiceStopTests
	{
		[Fact]
		public void Service_StopsCleanlyWhenStopped()
		{
			using (var f = new ServiceFixture())
			{
				Assert.Equal("00", ServiceFixture.Result(ServiceFixture.Ask("UAService", ServiceFixture.Request("dssp_msg_logout", ServiceFixture.Acc("stop-user")))));
				Assert.True(ServiceFixture.Stop(f.Svc));
				Assert.False(File.Exists(Path.Combine(f.Root, "svc.lock")));
			}
		}
	}
}

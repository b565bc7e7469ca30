// Stand-in for the License Manager (a licence server): answers get_lm_state, refuses every send_reg_account (no licence held).
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace Stubs.LicenseManager
{
	static class Program
	{
		// The refusal code the service maps to "30": no licence is registered on this server.
		const int cNonRegisteredLicense = 1205;

		// Usage: LicenseManager.exe <port> [seconds]. Listens on 127.0.0.1 only and stops by itself (default 300 s).
		// Prints one line per request: "<request name> <name> <module> <status> <ip_address> <port>".
		static int Main(string[] args)
		{
			int port, seconds = 300;
			if (args.Length < 1 || !int.TryParse(args[0], out port) || (args.Length > 1 && !int.TryParse(args[1], out seconds)))
			{
				Console.Error.WriteLine("usage: LicenseManager.exe <port> [seconds]");
				return 1;
			}
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			new Timer(_ => Environment.Exit(0), null, seconds * 1000, Timeout.Infinite);
			Console.WriteLine("listening 127.0.0.1:" + port);
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				string reply = Answer(new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd());
				context.Response.StatusCode = reply == null ? 400 : 200;
				byte[] body = Encoding.UTF8.GetBytes(reply ?? "");
				context.Response.ContentType = "text/xml";
				context.Response.ContentLength64 = body.Length;
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		}

		static string Answer(string request)
		{
			XmlDocument doc = new XmlDocument();
			try { doc.LoadXml(request); }
			catch (XmlException) { Console.WriteLine("bad-request"); return null; }
			XmlAttribute name = doc.SelectSingleNode("/dss_service/request") == null ? null : doc.SelectSingleNode("/dss_service/request").Attributes["name"];
			XmlNode acc = doc.SelectSingleNode("/dss_service/data/acc");
			string head = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?><dss_service revision=\"0001\">";
			switch (name == null ? null : name.Value)
			{
				case "get_lm_state":
					Console.WriteLine("get_lm_state");
					return head + "<response name=\"get_lm_state\"/><data/></dss_service>";
				case "send_reg_account":
					string[] fields = { "name", "module", "status", "ip_address", "port" };
					Console.WriteLine("send_reg_account " + string.Join(" ", Array.ConvertAll(fields, f => acc == null || acc[f] == null ? "-" : acc[f].InnerText.Replace(' ', '_'))));
					return head + "<response name=\"send_reg_account\"/><data>" + (acc == null ? "" : acc.OuterXml) + "</data><result>" + cNonRegisteredLicense + "</result></dss_service>";
				default:
					Console.WriteLine("bad-request");
					return null;
			}
		}
	}
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace DSSSuite.Tests.Update
{
	/// <summary>The update server the settings point at: HTTP on 127.0.0.1 serving UpdateInfo.xml, a description and module files. Stops on Dispose, or by itself after two minutes.</summary>
	sealed class UpdateServer : IDisposable
	{
		public const string Package = "DSSPlayer";
		readonly HttpListener listener = new HttpListener();
		readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
		readonly Timer stopper;
		readonly StringBuilder modules = new StringBuilder();
		public readonly string Url;
		public readonly List<string> Requests = new List<string>();

		public UpdateServer()
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			Url = "http://127.0.0.1:" + port + "/";
			listener.Prefixes.Add(Url);
			listener.Start();
			stopper = new Timer(_ => Dispose(), null, 120000, Timeout.Infinite);
			new Thread(Serve) { IsBackground = true }.Start();
			Put("files/desc.xml", Encoding.UTF8.GetBytes("<minoza-rss-top><def_code/><title>DM 2.1</title><text>New recorder support.</text></minoza-rss-top>"));
		}

		public string InfoUri { get { return Url + "UpdateInfo.xml"; } }

		public void Put(string path, byte[] body) { lock (files) files[path] = body; }

		/// <summary>Adds a software module served as files/&lt;file&gt;; returns the hash that names its folder.</summary>
		public string AddModule(string version, byte[] body, string file = "setup.exe", string hash = null)
		{
			Put("files/" + file, body);
			hash = hash ?? BitConverter.ToString(MD5.Create().ComputeHash(body)).Replace("-", "");
			modules.AppendFormat("<module name=\"DM\" version=\"{0}\" type=\"full\" pubuser=\"all\"><regtime>20260101T120000</regtime><description>desc.xml</description><filename>{1}</filename><extname>exe</extname><hash>{2}</hash></module>", version, file, hash);
			Put("UpdateInfo.xml", Encoding.UTF8.GetBytes("<software_update><package name=\"" + Package + "\" base_url=\"" + Url + "files/\">" + modules + "</package></software_update>"));
			return hash;
		}

		/// <summary>Bytes unique to one test, so that its module folder is its own.</summary>
		public static byte[] Payload() { return Encoding.ASCII.GetBytes("installer " + Guid.NewGuid()); }

		void Serve()
		{
			try
			{
				while (listener.IsListening)
				{
					HttpListenerContext c = listener.GetContext();
					string path = c.Request.Url.AbsolutePath.TrimStart('/');
					byte[] body;
					lock (files) { Requests.Add(path); files.TryGetValue(path, out body); }
					if (body == null) c.Response.StatusCode = 404;
					else { c.Response.ContentLength64 = body.Length; c.Response.OutputStream.Write(body, 0, body.Length); }
					c.Response.Close();
				}
			}
			catch (Exception) { }
		}

		public void Dispose()
		{
			stopper.Dispose();
			try { listener.Close(); } catch (Exception) { }
		}
	}
}

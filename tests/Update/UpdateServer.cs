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
	/// <summary>The update server the settings point at: HTTP/1.1 on 127.0.0.1 (one request a connection) serving UpdateInfo.xml, a description and module files. Stops on Dispose, or by itself after two minutes.</summary>
	sealed class UpdateServer : IDisposable
	{
		// the names a module asks under (GUIControlLib AutoUpdater)
		public const string Package = "DSSPlayerPro", Module = "Dictation Module";
		readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
		readonly Timer stopper;
		readonly StringBuilder modules = new StringBuilder();
		public readonly string Url;
		public readonly List<string> Requests = new List<string>();

		public UpdateServer()
		{
			listener.Start();
			Url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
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
			modules.AppendFormat("<module name=\"" + Module + "\" version=\"{0}\" type=\"full\" pubuser=\"all\"><regtime>20260101T120000</regtime><description>desc.xml</description><filename>{1}</filename><extname>exe</extname><hash>{2}</hash></module>", version, file, hash);
			Put("UpdateInfo.xml", Encoding.UTF8.GetBytes("<software_update><package name=\"" + Package + "\" base_url=\"" + Url + "files/\">" + modules + "</package></software_update>"));
			return hash;
		}

		/// <summary>Bytes unique to one test, so that its module folder is its own.</summary>
		public static byte[] Payload() { return Encoding.ASCII.GetBytes("installer " + Guid.NewGuid()); }

		void Serve()
		{
			try
			{
				while (true)
				{
					using (TcpClient client = listener.AcceptTcpClient())
					{
						try { Answer(client.GetStream()); } catch (IOException) { }
					}
				}
			}
			catch (Exception) { }
		}

		/// <summary>GET &lt;path&gt;: 200 with the whole file (a Range from 0 is the whole file), else 404.</summary>
		void Answer(NetworkStream stream)
		{
			var reader = new StreamReader(stream, Encoding.ASCII);
			string[] request = (reader.ReadLine() ?? "").Split(' ');
			while (!string.IsNullOrEmpty(reader.ReadLine())) { }
			string path = request.Length > 1 ? Uri.UnescapeDataString(request[1].TrimStart('/')) : "";
			byte[] body;
			lock (files) { Requests.Add(path); files.TryGetValue(path, out body); }
			byte[] head = Encoding.ASCII.GetBytes((body == null ? "HTTP/1.1 404 Not Found" : "HTTP/1.1 200 OK") + "\r\nContent-Length: " + (body == null ? 0 : body.Length) + "\r\nConnection: close\r\n\r\n");
			stream.Write(head, 0, head.Length);
			if (body != null) stream.Write(body, 0, body.Length);
		}

		public void Dispose()
		{
			stopper.Dispose();
			listener.Stop();
		}
	}
}

// Stand-in for the mail store of the MAPI, Notes and GroupWise host programs: messages kept as folders on the local disk.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using DSS.Mail;

namespace Stubs.MailStore
{
	/// <summary>
	/// One mailbox per address under &lt;root&gt;/&lt;kind&gt;/&lt;address&gt;/; one message per folder
	/// (header.txt: From/To/Cc/Date/Subject lines, body.txt, attachments in files/).
	/// Root: environment variable DSS_MAIL_STORE, else LocalApplicationData/MailStandIn.
	/// </summary>
	public class LocalMailbox
	{
		readonly string m_kindDir;
		readonly string m_owner;

		public LocalMailbox(string kind, string owner)
		{
			string root = Environment.GetEnvironmentVariable("DSS_MAIL_STORE");
			if (string.IsNullOrEmpty(root))
				root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MailStandIn");
			m_kindDir = Path.Combine(root, kind);
			m_owner = string.IsNullOrEmpty(owner) ? "default" : owner;
			// without an owner (address book or probe only) no box is made
			Directory.CreateDirectory(string.IsNullOrEmpty(owner) ? m_kindDir : BoxDir(m_owner));
		}

		public string Owner { get { return m_owner; } }

		string BoxDir(string address)
		{
			foreach (char c in Path.GetInvalidFileNameChars()) address = address.Replace(c, '_');
			return Path.Combine(m_kindDir, address.ToLowerInvariant());
		}

		/// <summary>Delivers the message to the box of every To/Cc/Bcc address; missing attachment throws.</summary>
		public void Send(SendMailParams p)
		{
			var all = new MailAddresses();
			all.Add(p.to); all.Add(p.cc); all.Add(p.bcc);
			if (all.Count == 0) throw new ArgumentException("no recipient");
			foreach (string f in p.Files)
				if (!File.Exists(f)) throw new FileNotFoundException(f);
			string from = string.IsNullOrEmpty(p.From) ? m_owner : p.From;
			foreach (MailAddress a in all)
			{
				string dir = Path.Combine(BoxDir(a.Address), DateTime.Now.ToString("yyyyMMddHHmmssfff") + "_" + Guid.NewGuid().ToString("N").Substring(0, 8));
				Directory.CreateDirectory(Path.Combine(dir, "files"));
				File.WriteAllLines(Path.Combine(dir, "header.txt"), new[] {
					"From: " + from, "To: " + p.to.AddrsCSV(), "Cc: " + p.cc.AddrsCSV(),
					"Date: " + DateTime.Now.ToString("o", CultureInfo.InvariantCulture), "Subject: " + (p.subject ?? "") });
				File.WriteAllText(Path.Combine(dir, "body.txt"), p.text ?? "");
				foreach (string f in p.Files)
					File.Copy(f, Path.Combine(dir, "files", Path.GetFileName(f)));
			}
		}

		/// <summary>Messages of the owner's box dated after lastDate (UID = message folder name).</summary>
		public List<RecvMailParams> List(DateTime lastDate)
		{
			var list = new List<RecvMailParams>();
			if (!Directory.Exists(BoxDir(m_owner))) return list;
			string[] dirs = Directory.GetDirectories(BoxDir(m_owner));
			Array.Sort(dirs, StringComparer.Ordinal);
			int n = 0;
			foreach (string dir in dirs)
			{
				n++;
				var p = new RecvMailParams();
				foreach (string line in File.ReadAllLines(Path.Combine(dir, "header.txt")))
				{
					int i = line.IndexOf(": ", StringComparison.Ordinal);
					if (i < 0) continue;
					string v = line.Substring(i + 2);
					switch (line.Substring(0, i))
					{
						case "From": p.From = new MailAddress(v); break;
						case "To": foreach (string a in v.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)) p.to.Add(a); break;
						case "Cc": foreach (string a in v.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)) p.cc.Add(a); break;
						case "Date": p.date = DateTime.Parse(v, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind); break;
						case "Subject": p.subject = v; break;
					}
				}
				if (p.date <= lastDate) continue;
				p.text = File.ReadAllText(Path.Combine(dir, "body.txt"));
				foreach (string f in Directory.GetFiles(Path.Combine(dir, "files")))
					p.Files.Add(Path.GetFileName(f));
				p.nMessageID = n;
				p.UID = Path.GetFileName(dir);
				p.folder = "inbox";
				list.Add(p);
			}
			return list;
		}

		/// <summary>Copies attachment file.FileName of the message to file.FilePath; false when not there.</summary>
		public bool Extract(RecvMailParams message, RecvMailFile file)
		{
			string src = Path.Combine(BoxDir(m_owner), message.UID ?? "", "files", file.FileName ?? "");
			if (string.IsNullOrEmpty(message.UID) || !File.Exists(src)) return false;
			File.Copy(src, file.FilePath, true);
			return true;
		}

		public bool Delete(RecvMailParams message)
		{
			string dir = Path.Combine(BoxDir(m_owner), message.UID ?? "");
			if (string.IsNullOrEmpty(message.UID) || !Directory.Exists(dir)) return false;
			Directory.Delete(dir, true);
			return true;
		}

		/// <summary>Address book: the addresses of every box of this store.</summary>
		public MailAddresses Addresses()
		{
			var list = new MailAddresses();
			foreach (string d in Directory.GetDirectories(m_kindDir))
				list.Add(new MailAddress(Path.GetFileName(d), Path.GetFileName(d)));
			return list;
		}
	}
}

// Stand-in for the native SMTP/POP3/IMAP/MIME engine that 007 calls as Module1: handles and last-error codes over MailKit/MimeKit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Net.Pop3;
using MailKit.Net.Smtp;
using MailKit.Security;
using MimeKit;

namespace DSS.Mail.EMail
{
	public static unsafe class Module1
	{
		/// <summary>Invalid handle value of every Connect/Create call.</summary>
		public const uint InvalidHandle = 0xFFFFFFFF;

		/// <summary>Error codes kept by the engine (GetLastError of each protocol).</summary>
		public const uint ErrorNone = 0;
		public const uint ErrorHostNotFound = 11001;
		public const uint ErrorConnectFailed = 10061;
		public const uint ErrorTimeout = 10060;
		public const uint ErrorLoginFailed = 1326;
		public const uint ErrorProtocol = 0x80040001;
		public const uint ErrorInvalidHandle = 6;
		public const uint ErrorFile = 2;
		public const uint ErrorNotFound = 0x80040002;

		/// <summary>Connect option: secure the session (implicit TLS on 465/993/995, STARTTLS otherwise).</summary>
		public const uint OptionSecure = 0x1;

		/// <summary>SmtpGetExtendedOptions bits (server capabilities).</summary>
		public const uint SmtpExtAuth = 0x1;
		public const uint SmtpExtStartTls = 0x2;
		public const uint SmtpExtSize = 0x4;
		public const uint SmtpExt8BitMime = 0x8;

		const int TimeoutMs = 30000;

		static readonly object s_lock = new object();
		static readonly Dictionary<uint, object> s_handles = new Dictionary<uint, object>();
		static uint s_next = 1;
		[ThreadStatic] static uint t_smtpError, t_popError, t_imapError, t_mimeError;

		sealed class MimeHandle
		{
			public MimeMessage Message;
			public List<MimeEntity> Parts;
			public int Current;
		}

		sealed class ImapHandle
		{
			public ImapClient Client;
			public IMailFolder Folder;
		}

		static uint Add(object o)
		{
			lock (s_lock) { uint h = s_next++; s_handles[h] = o; return h; }
		}

		static T Get<T>(uint h) where T : class
		{
			lock (s_lock) { object o; return s_handles.TryGetValue(h, out o) ? o as T : null; }
		}

		static object Remove(uint h)
		{
			lock (s_lock) { object o; if (s_handles.TryGetValue(h, out o)) s_handles.Remove(h); return o; }
		}

		static uint ErrorOf(Exception e)
		{
			if (e is AuthenticationException) return ErrorLoginFailed;
			if (e is System.Net.Sockets.SocketException se)
			{
				if (se.SocketErrorCode == System.Net.Sockets.SocketError.HostNotFound || se.SocketErrorCode == System.Net.Sockets.SocketError.NoData || se.SocketErrorCode == System.Net.Sockets.SocketError.TryAgain) return ErrorHostNotFound;
				if (se.SocketErrorCode == System.Net.Sockets.SocketError.TimedOut) return ErrorTimeout;
				return ErrorConnectFailed;
			}
			if (e is TimeoutException) return ErrorTimeout;
			if (e is IOException || e is UnauthorizedAccessException) return ErrorFile;
			return ErrorProtocol;
		}

		static SecureSocketOptions Secure(uint port, uint options)
		{
			if ((options & OptionSecure) == 0) return SecureSocketOptions.None;
			return (port == 465 || port == 993 || port == 995) ? SecureSocketOptions.SslOnConnect : SecureSocketOptions.StartTls;
		}

		static void Connect(IMailService client, string host, uint port, uint options)
		{
			client.Timeout = TimeoutMs;
			client.ServerCertificateValidationCallback = (s, c, ch, e) => true;
			client.Connect(host, (int)port, Secure(port, options));
		}

		// ---- kernel32 ----

		public static void* LocalAlloc(uint flags, uint bytes)
		{
			// Unlike kernel32's LocalAlloc, which returns null when memory runs out and hands back
			// a movable handle for LMEM_MOVEABLE, this stub honours only the zero-fill flag and
			// always returns a fixed pointer. If the allocation fails, Marshal.AllocHGlobal throws
			// OutOfMemoryException instead of returning null.
			void* p = (void*)Marshal.AllocHGlobal((int)bytes);
			if ((flags & 0x40) != 0)
			{
				byte* b = (byte*)p;
				for (uint i = 0; i < bytes; i++) b[i] = 0;
			}
			return p;
		}

		public static void* LocalFree(void* p)
		{
			Marshal.FreeHGlobal((IntPtr)p);
			return null;
		}

		// ---- SMTP ----

		public static bool SmtpInitialize() { t_smtpError = ErrorNone; return true; }
		public static void SmtpUninitialize() { }
		public static uint SmtpGetLastError() { return t_smtpError; }

		public static uint SmtpConnect(string host, uint port, uint options)
		{
			var c = new SmtpClient();
			try
			{
				Connect(c, host, port, options);
				return Add(c);
			}
			catch (Exception e)
			{
				t_smtpError = ErrorOf(e);
				c.Dispose();
				return InvalidHandle;
			}
		}

		public static int SmtpAuthenticate(uint hClient, string user, string password)
		{
			var c = Get<SmtpClient>(hClient);
			if (c == null) { t_smtpError = ErrorInvalidHandle; return -1; }
			try { c.Authenticate(user ?? "", password ?? ""); return 0; }
			catch (Exception e) { t_smtpError = ErrorOf(e); return -1; }
		}

		public static int SmtpGetExtendedOptions(uint hClient, uint* lpdwOptions)
		{
			var c = Get<SmtpClient>(hClient);
			if (c == null) { t_smtpError = ErrorInvalidHandle; return -1; }
			uint o = 0;
			if ((c.Capabilities & SmtpCapabilities.Authentication) != 0) o |= SmtpExtAuth;
			if ((c.Capabilities & SmtpCapabilities.StartTLS) != 0) o |= SmtpExtStartTls;
			if ((c.Capabilities & SmtpCapabilities.Size) != 0) o |= SmtpExtSize;
			if ((c.Capabilities & SmtpCapabilities.EightBitMime) != 0) o |= SmtpExt8BitMime;
			if (lpdwOptions != null) *lpdwOptions = o;
			return 0;
		}

		/// <summary>Sends the MIME message hMessage from sender to the comma separated recipients.</summary>
		public static int SmtpSendMessage(uint hClient, string sender, string recipients, uint hMessage)
		{
			var c = Get<SmtpClient>(hClient);
			var m = Get<MimeHandle>(hMessage);
			if (c == null || m == null) { t_smtpError = ErrorInvalidHandle; return -1; }
			try
			{
				var rcpt = recipients.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
					.Select(a => (MailboxAddress)MailboxAddress.Parse(a.Trim())).ToList();
				c.Send(m.Message, MailboxAddress.Parse(sender), rcpt);
				return 0;
			}
			catch (Exception e) { t_smtpError = ErrorOf(e); return -1; }
		}

		public static void SmtpDisconnect(uint hClient)
		{
			var c = Remove(hClient) as SmtpClient;
			if (c == null) return;
			try { if (c.IsConnected) c.Disconnect(true); } catch { }
			c.Dispose();
		}

		// ---- POP3 ----

		public static bool PopInitialize() { t_popError = ErrorNone; return true; }
		public static void PopUninitialize() { }
		public static uint PopGetLastError() { return t_popError; }

		public static uint PopConnect(string host, uint port, uint options)
		{
			var c = new Pop3Client();
			try { Connect(c, host, port, options); return Add(c); }
			catch (Exception e) { t_popError = ErrorOf(e); c.Dispose(); return InvalidHandle; }
		}

		public static int PopLogin(uint hClient, string user, string password)
		{
			var c = Get<Pop3Client>(hClient);
			if (c == null) { t_popError = ErrorInvalidHandle; return -1; }
			try { c.Authenticate(user ?? "", password ?? ""); return 0; }
			catch (Exception e) { t_popError = ErrorOf(e); return -1; }
		}

		public static int PopGetMessageCount(uint hClient)
		{
			var c = Get<Pop3Client>(hClient);
			if (c == null) { t_popError = ErrorInvalidHandle; return -1; }
			try { return c.GetMessageCount(); }
			catch (Exception e) { t_popError = ErrorOf(e); return -1; }
		}

		/// <summary>UID of message nMessage (1-based); null on error.</summary>
		public static string PopGetMessageUID(uint hClient, uint nMessage)
		{
			var c = Get<Pop3Client>(hClient);
			if (c == null) { t_popError = ErrorInvalidHandle; return null; }
			try { return c.GetMessageUid((int)nMessage - 1); }
			catch (Exception e) { t_popError = ErrorOf(e); return null; }
		}

		/// <summary>Retrieves message nMessage (1-based) as a MIME message handle.</summary>
		public static uint PopGetMessage(uint hClient, uint nMessage)
		{
			var c = Get<Pop3Client>(hClient);
			if (c == null) { t_popError = ErrorInvalidHandle; return InvalidHandle; }
			try { return AddMessage(c.GetMessage((int)nMessage - 1)); }
			catch (Exception e) { t_popError = ErrorOf(e); return InvalidHandle; }
		}

		public static int PopDeleteMessage(uint hClient, uint nMessage)
		{
			var c = Get<Pop3Client>(hClient);
			if (c == null) { t_popError = ErrorInvalidHandle; return -1; }
			try { c.DeleteMessage((int)nMessage - 1); return 0; }
			catch (Exception e) { t_popError = ErrorOf(e); return -1; }
		}

		public static int PopReset(uint hClient)
		{
			var c = Get<Pop3Client>(hClient);
			if (c == null) { t_popError = ErrorInvalidHandle; return -1; }
			try { c.NoOp(); return 0; }
			catch (Exception e) { t_popError = ErrorOf(e); return -1; }
		}

		/// <summary>Ends the session; deletions take effect here (QUIT).</summary>
		public static void PopDisconnect(uint hClient)
		{
			var c = Remove(hClient) as Pop3Client;
			if (c == null) return;
			try { if (c.IsConnected) c.Disconnect(true); } catch { }
			c.Dispose();
		}

		// ---- IMAP ----

		public static bool ImapInitialize() { t_imapError = ErrorNone; return true; }
		public static void ImapUninitialize() { }
		public static uint ImapGetLastError() { return t_imapError; }

		public static uint ImapConnect(string host, uint port, uint options)
		{
			var c = new ImapClient();
			try { Connect(c, host, port, options); return Add(new ImapHandle { Client = c }); }
			catch (Exception e) { t_imapError = ErrorOf(e); c.Dispose(); return InvalidHandle; }
		}

		public static int ImapLogin(uint hClient, string user, string password)
		{
			var h = Get<ImapHandle>(hClient);
			if (h == null) { t_imapError = ErrorInvalidHandle; return -1; }
			try { h.Client.Authenticate(user ?? "", password ?? ""); return 0; }
			catch (Exception e) { t_imapError = ErrorOf(e); return -1; }
		}

		/// <summary>Full names of every mailbox of the account; null on error.</summary>
		public static string[] ImapListMailboxes(uint hClient)
		{
			var h = Get<ImapHandle>(hClient);
			if (h == null) { t_imapError = ErrorInvalidHandle; return null; }
			try
			{
				var list = new List<string> { h.Client.Inbox.FullName };
				foreach (var ns in h.Client.PersonalNamespaces)
					foreach (var f in h.Client.GetFolder(ns).GetSubfolders(true))
						if (!list.Contains(f.FullName)) list.Add(f.FullName);
				return list.ToArray();
			}
			catch (Exception e) { t_imapError = ErrorOf(e); return null; }
		}

		/// <summary>Opens a mailbox read-write; following message calls work on it.</summary>
		public static int ImapSelectMailbox(uint hClient, string mailbox)
		{
			var h = Get<ImapHandle>(hClient);
			if (h == null) { t_imapError = ErrorInvalidHandle; return -1; }
			try
			{
				var f = string.Equals(mailbox, "INBOX", StringComparison.OrdinalIgnoreCase) ? h.Client.Inbox : h.Client.GetFolder(mailbox);
				f.Open(FolderAccess.ReadWrite);
				h.Folder = f;
				return 0;
			}
			catch (Exception e) { t_imapError = ErrorOf(e); return -1; }
		}

		static IMailFolder Selected(uint hClient)
		{
			var h = Get<ImapHandle>(hClient);
			if (h == null) { t_imapError = ErrorInvalidHandle; return null; }
			if (h.Folder == null && ImapSelectMailbox(hClient, "INBOX") != 0) return null;
			return h.Folder;
		}

		public static int ImapGetMessageCount(uint hClient)
		{
			var f = Selected(hClient);
			return f == null ? -1 : f.Count;
		}

		/// <summary>UID of message nMessage (1-based sequence number); 0xFFFFFFFF on error.</summary>
		public static uint ImapGetMessageUID(uint hClient, uint nMessage)
		{
			var f = Selected(hClient);
			if (f == null) return InvalidHandle;
			try
			{
				var s = f.Fetch(new[] { (int)nMessage - 1 }, MessageSummaryItems.UniqueId);
				if (s.Count == 0) { t_imapError = ErrorNotFound; return InvalidHandle; }
				return s[0].UniqueId.Id;
			}
			catch (Exception e) { t_imapError = ErrorOf(e); return InvalidHandle; }
		}

		public static uint ImapGetMessage(uint hClient, uint nMessage)
		{
			var f = Selected(hClient);
			if (f == null) return InvalidHandle;
			try { return AddMessage(f.GetMessage((int)nMessage - 1)); }
			catch (Exception e) { t_imapError = ErrorOf(e); return InvalidHandle; }
		}

		/// <summary>Marks message nMessage deleted and expunges it.</summary>
		public static int ImapDeleteMessage(uint hClient, uint nMessage)
		{
			var f = Selected(hClient);
			if (f == null) return -1;
			try
			{
				f.AddFlags((int)nMessage - 1, MessageFlags.Deleted, true);
				f.Expunge();
				return 0;
			}
			catch (Exception e) { t_imapError = ErrorOf(e); return -1; }
		}

		public static void ImapDisconnect(uint hClient)
		{
			var h = Remove(hClient) as ImapHandle;
			if (h == null) return;
			try { if (h.Client.IsConnected) h.Client.Disconnect(true); } catch { }
			h.Client.Dispose();
		}

		// ---- MIME ----

		static uint AddMessage(MimeMessage m)
		{
			var parts = new List<MimeEntity> { null };
			parts.AddRange(m.BodyParts);
			return Add(new MimeHandle { Message = m, Parts = parts });
		}

		public static uint MimeGetLastError() { return t_mimeError; }
		public static void MimeUninitialize() { }

		public static uint MimeCreateMessage()
		{
			t_mimeError = ErrorNone;
			return AddMessage(new MimeMessage());
		}

		/// <summary>Builds a text/plain message (UTF-8) with the given headers; 0xFFFFFFFF on error.</summary>
		public static uint MimeComposeMessage(string from, string to, string cc, string subject, string text)
		{
			try
			{
				var m = new MimeMessage();
				m.From.Add(MailboxAddress.Parse(from));
				foreach (var a in Split(to)) m.To.Add(MailboxAddress.Parse(a));
				foreach (var a in Split(cc)) m.Cc.Add(MailboxAddress.Parse(a));
				m.Subject = subject ?? "";
				m.Date = DateTimeOffset.Now;
				m.Body = new TextPart("plain") { Text = text ?? "" };
				return AddMessage(m);
			}
			catch (Exception e) { t_mimeError = ErrorOf(e); return InvalidHandle; }
		}

		static IEnumerable<string> Split(string list)
		{
			return (list ?? "").Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).Where(s => s.Length > 0);
		}

		/// <summary>Attaches a file (base64) to the message.</summary>
		public static int MimeAttachFile(uint hMessage, string filePath)
		{
			var h = Get<MimeHandle>(hMessage);
			if (h == null) { t_mimeError = ErrorInvalidHandle; return -1; }
			try
			{
				var att = new MimePart("application", "octet-stream")
				{
					Content = new MimeContent(new MemoryStream(File.ReadAllBytes(filePath))),
					ContentDisposition = new ContentDisposition(ContentDisposition.Attachment),
					ContentTransferEncoding = ContentEncoding.Base64,
					FileName = Path.GetFileName(filePath),
				};
				var mixed = h.Message.Body as Multipart;
				if (mixed == null)
				{
					mixed = new Multipart("mixed");
					if (h.Message.Body != null) mixed.Add(h.Message.Body);
					h.Message.Body = mixed;
				}
				mixed.Add(att);
				h.Parts = new List<MimeEntity> { null };
				h.Parts.AddRange(h.Message.BodyParts);
				return 0;
			}
			catch (Exception e) { t_mimeError = ErrorOf(e); return -1; }
		}

		public static void MimeDeleteMessage(uint hMessage)
		{
			Remove(hMessage);
		}

		/// <summary>Number of parts: part 0 is the message itself, 1.. its leaf body parts.</summary>
		public static int MimeGetMessagePartCount(uint hMessage)
		{
			var h = Get<MimeHandle>(hMessage);
			if (h == null) { t_mimeError = ErrorInvalidHandle; return -1; }
			return h.Parts.Count;
		}

		public static int MimeSetMessagePart(uint hMessage, int nPart)
		{
			var h = Get<MimeHandle>(hMessage);
			if (h == null || nPart < 0 || nPart >= h.Parts.Count) { t_mimeError = ErrorInvalidHandle; return -1; }
			h.Current = nPart;
			return 0;
		}

		public static int MimeGetMessagePart(uint hMessage)
		{
			var h = Get<MimeHandle>(hMessage);
			if (h == null) { t_mimeError = ErrorInvalidHandle; return -1; }
			return h.Current;
		}

		/// <summary>
		/// Raw (still encoded, unfolded) value of header lpszHeader of part nPart (-1: current part).
		/// With no buffer returns the length; else copies at most nMaxLength-1 chars and a null. -1 when absent.
		/// </summary>
		public static int MimeGetMessageHeaderExW(uint hMessage, int nPart, char* lpszHeader, char* lpszValue, int nMaxLength, int dwOptions)
		{
			var h = Get<MimeHandle>(hMessage);
			if (h == null) { t_mimeError = ErrorInvalidHandle; return -1; }
			int part = nPart < 0 ? h.Current : nPart;
			if (part >= h.Parts.Count) { t_mimeError = ErrorNotFound; return -1; }
			HeaderList headers = part == 0 ? h.Message.Headers : h.Parts[part].Headers;
			var hd = headers.FirstOrDefault(x => string.Equals(x.Field, new string(lpszHeader), StringComparison.OrdinalIgnoreCase));
			if (hd == null) { t_mimeError = ErrorNotFound; return -1; }
			string v = Encoding.UTF8.GetString(hd.RawValue).Replace("\r\n", "").Replace("\n", "").Trim();
			if (lpszValue == null) return v.Length;
			int n = Math.Min(v.Length, nMaxLength - 1);
			for (int i = 0; i < n; i++) lpszValue[i] = v[i];
			lpszValue[n] = '\0';
			return n;
		}

		/// <summary>Date of the message (local time); false when it has none.</summary>
		public static bool MimeGetMessageDate(uint hMessage, out DateTime date)
		{
			date = DateTime.MinValue;
			var h = Get<MimeHandle>(hMessage);
			if (h == null) { t_mimeError = ErrorInvalidHandle; return false; }
			if (!h.Message.Headers.Contains(HeaderId.Date)) return false;
			date = h.Message.Date.LocalDateTime;
			return true;
		}

		/// <summary>Body text of the message (its text/plain body); empty when it has none, null on a bad handle.</summary>
		public static string MimeGetMessageText(uint hMessage)
		{
			var h = Get<MimeHandle>(hMessage);
			if (h == null) { t_mimeError = ErrorInvalidHandle; return null; }
			return h.Message.TextBody ?? string.Empty;
		}

		/// <summary>Decoded content of part nPart written to filePath.</summary>
		public static int MimeExtractFile(uint hMessage, int nPart, string filePath)
		{
			var h = Get<MimeHandle>(hMessage);
			var p = (h != null && nPart > 0 && nPart < h.Parts.Count) ? h.Parts[nPart] as MimePart : null;
			if (p == null) { t_mimeError = ErrorInvalidHandle; return -1; }
			try
			{
				using (var s = File.Create(filePath)) p.Content.DecodeTo(s);
				return 0;
			}
			catch (Exception e) { t_mimeError = ErrorOf(e); return -1; }
		}
	}
}

/*
 * Sends mail with a .dss attachment through DSSMail over the loopback SMTP server, then receives
 * it over POP3 or IMAP. It checks listing by date, saving the attachment, the message id, deletion
 * and an encoded subject. It also checks the codes for a wrong password, an unknown host, a type
 * without a client and receiving over SMTP. Server builds the connection settings, and
 * SendWithAttachment and Find wrap the send and search steps; each test connects and disconnects
 * its own DSSMail.
 */
using System;
using System.IO;
using DSS.Mail;
using Xunit;

namespace DSSSuite.Tests.Mail
{
	public class MailTransferTests : IDisposable
	{
		readonly string m_dir = Path.Combine(Path.GetTempPath(), "dss-mail-tests-" + Guid.NewGuid().ToString("N"));

		public MailTransferTests() { MailServers.EnsureUp(); }

		public void Dispose() { if (Directory.Exists(m_dir)) Directory.Delete(m_dir, true); }

		static MailConnect Server(uint port, string host = MailServers.Host, string password = MailServers.Password)
		{
			// SSL is off and SMTP auth uses the test account; host and password can be overridden
			// to force login or connect errors.
			return new MailConnect { hostName = host, port = port, eSSL_Type = enumSSLType.SSL_DISABLE,
				userName = MailServers.User, password = password, isSMTPAuth = true };
		}

		/// <summary>Sends a mail with the file attached through the facade, as TransferOperationExec.SendMail does.</summary>
		static void SendWithAttachment(string file, string subject = "dictation")
		{
			var mail = new DSSMail();
			Assert.Equal(EnumDSSMailResult.DMAILR_SUCCESS, mail.Connect(EnumMailType.DMAILTYPE_SMTP, Server(MailServers.Smtp)));
			// Sender and sole recipient are the test account, so the mail lands in the mailbox
			// that is read back.
			var p = new SendMailParams { From = MailServers.Address, subject = subject, text = "" };
			p.to.Add(new MailAddress(MailServers.Address));
			p.Files.Add(file);
			Assert.Equal(EnumDSSMailResult.DMAILR_SUCCESS, mail.Send(p));
			Assert.Equal(EnumDSSMailResult.DMAILR_SUCCESS, mail.Disconnect());
		}

		/// <summary>Lists the server's mail since a date, as RecvMailList does (every folder of SearchList); the one carrying the file.</summary>
		static RecvMailParams Find(DSSMail mail, string fileName, DateTime since)
		{
			// SearchList replaces this empty array by ref with the folder names.
			string[] folders = new string[0];
			Assert.Equal(EnumDSSMailResult.DMAILR_SUCCESS, mail.SearchList(ref folders));
			var list = new RecvMailParamses();
			foreach (string folder in folders)
				Assert.Equal(EnumDSSMailResult.DMAILR_SUCCESS, mail.Recvlist(folder, ref list, since));
			foreach (RecvMailParams m in list)
				foreach (string f in m.Files)
					if (f == fileName) return m;
			return null;
		}

		[Theory]
		[InlineData(EnumMailType.DMAILTYPE_POP, MailServers.Pop3)]
		[InlineData(EnumMailType.DMAILTYPE_IMAP, MailServers.Imap)]
		public void SentAttachmentIsReceivedSavedAndDeleted(EnumMailType type, uint port)
		{
			// One minute back, so the sent mail's date falls after it.
			DateTime before = DateTime.Now.AddMinutes(-1);
			string file = MailServers.NewFile(Path.Combine(m_dir, "send"), ".dss");
			string name = Path.GetFileName(file);
			SendWithAttachment(file);

			var mail = new DSSMail();
			Assert.Equal(EnumDSSMailResult.DMAILR_SUCCESS, mail.Connect(type, Server(port)));
			RecvMailParams msg = Find(mail, name, before);
			Assert.NotNull(msg);
			Assert.Equal(MailServers.Address, msg.From.Address);
			// With the since-date a minute ahead, the same mail is not listed.
			Assert.Null(Find(mail, name, DateTime.Now.AddMinutes(1)));

			var target = new RecvMailFile { FileName = name, FilePath = Path.Combine(m_dir, "received.tmp") };
			Assert.Equal(EnumDSSMailResult.DMAILR_SUCCESS, mail.Recvfile(msg, target));
			Assert.Equal(File.ReadAllText(file), File.ReadAllText(target.FilePath));

			// Filled by ref; it must come back positive.
			int id = 0;
			Assert.Equal(EnumDSSMailResult.DMAILR_SUCCESS, mail.GetMessageId(msg, ref id));
			Assert.True(id > 0);
			Assert.Equal(EnumDSSMailResult.DMAILR_SUCCESS, mail.Deletemail(msg));
			Assert.Equal(EnumDSSMailResult.DMAILR_SUCCESS, mail.Disconnect());

			// A fresh connection shows that the deleted mail is gone from the server.
			Assert.Equal(EnumDSSMailResult.DMAILR_SUCCESS, mail.Connect(type, Server(port)));
			Assert.Null(Find(mail, name, before));
			mail.Disconnect();
		}

		/// <summary>A subject with a word in Japanese goes out encoded ("=?utf-8?b?...?=" beside plain words) and comes back whole.</summary>
		[Fact]
		public void EncodedSubjectIsReceivedWhole()
		{
			DateTime before = DateTime.Now.AddMinutes(-1);
			string file = MailServers.NewFile(Path.Combine(m_dir, "send"), ".dss");
			// The subject mixes plain words with a non-ASCII word.
			SendWithAttachment(file, "Re: 口述 1");

			var mail = new DSSMail();
			Assert.Equal(EnumDSSMailResult.DMAILR_SUCCESS, mail.Connect(EnumMailType.DMAILTYPE_POP, Server(MailServers.Pop3)));
			RecvMailParams msg = Find(mail, Path.GetFileName(file), before);
			Assert.NotNull(msg);
			// The received subject must decode back to the exact string.
			Assert.Equal("Re: 口述 1", msg.subject);
			Assert.Equal(EnumDSSMailResult.DMAILR_SUCCESS, mail.Deletemail(msg));
			mail.Disconnect();
		}

		[Theory]
		[InlineData(EnumMailType.DMAILTYPE_SMTP, MailServers.Smtp, MailServers.Host, "wrong", EnumDSSMailResult.ESMTPEuthLoginError)]
		[InlineData(EnumMailType.DMAILTYPE_POP, MailServers.Pop3, MailServers.Host, "wrong", EnumDSSMailResult.EPopLoginError)]
		[InlineData(EnumMailType.DMAILTYPE_IMAP, MailServers.Imap, MailServers.Host, "wrong", EnumDSSMailResult.EImapLoginError)]
		[InlineData(EnumMailType.DMAILTYPE_SMTP, MailServers.Smtp, MailServers.UnknownHost, MailServers.Password, EnumDSSMailResult.ESMTPConnectError)]
		[InlineData(EnumMailType.DMAILTYPE_POP, MailServers.Pop3, MailServers.UnknownHost, MailServers.Password, EnumDSSMailResult.EPopConnectError)]
		[InlineData(EnumMailType.DMAILTYPE_IMAP, MailServers.Imap, MailServers.UnknownHost, MailServers.Password, EnumDSSMailResult.EImapConnectError)]
		public void ConnectFailureGivesTheLayersCode(EnumMailType type, uint port, string host, string password, EnumDSSMailResult expected)
		{
			var mail = new DSSMail();
			Assert.Equal(expected, mail.Connect(type, Server(port, host, password)));
			// The facade's stored error carries the same code as the return value.
			Assert.Equal(expected, mail.error().ErrType);
		}

		[Fact]
		public void ProtocolWithoutClientIsBadType()
		{
			var mail = new DSSMail();
			Assert.Equal(EnumDSSMailResult.BAD_TYPE, mail.Connect(EnumMailType.Exchange_WebDAV, Server(MailServers.Smtp)));
		}

		[Fact]
		public void SmtpRefusesReceiving()
		{
			var mail = new DSSMail();
			Assert.Equal(EnumDSSMailResult.DMAILR_SUCCESS, mail.Connect(EnumMailType.DMAILTYPE_SMTP, Server(MailServers.Smtp)));
			var list = new RecvMailParamses();
			// SMTP only sends, so Recvlist on it gives NOTSUPPORT.
			Assert.Equal(EnumDSSMailResult.NOTSUPPORT, mail.Recvlist("inbox", ref list, DateTime.MinValue));
			mail.Disconnect();
		}
	}
}

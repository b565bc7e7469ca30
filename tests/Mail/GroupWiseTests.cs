/*
 * Points DSS_MAIL_STORE at a folder under a unique temp directory, then runs one send, list, fetch
 * and delete cycle through DSSMail and the GroupWise client. Dispose puts the variable back and
 * removes the folder.
 */
using System;
using System.IO;
using DSS.Mail;
using Xunit;

namespace DSSSuite.Tests.Mail
{
	/// <summary>The facade's GroupWise client (013 RenraNex) on the local store of its GroupWise stand-in.</summary>
	public class GroupWiseTests : IDisposable
	{
		readonly string m_dir = Path.Combine(Path.GetTempPath(), "dss-gw-tests-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Saved, null included, so Dispose can restore it.
		/// </summary>
		readonly string m_oldStore = Environment.GetEnvironmentVariable("DSS_MAIL_STORE");

		public GroupWiseTests() { Environment.SetEnvironmentVariable("DSS_MAIL_STORE", Path.Combine(m_dir, "store")); }

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("DSS_MAIL_STORE", m_oldStore);
			if (Directory.Exists(m_dir)) Directory.Delete(m_dir, true);
		}

		[Fact]
		public void SendReceiveDelete()
		{
			var connect = new MailConnect { userName = "taro@example" };
			var mail = new DSSMail();
			// Only a user name is given; the connection has no host or port.
			Assert.Equal(EnumDSSMailResult.DMAILR_SUCCESS, mail.Connect(EnumMailType.DMAILTYPE_IMAP4, connect));
			string file = MailServers.NewFile(m_dir, ".dss");
			var p = new SendMailParams { subject = "dictation" };
			p.to.Add(new MailAddress("taro@example"));
			p.Files.Add(file);
			Assert.Equal(EnumDSSMailResult.DMAILR_SUCCESS, mail.Send(p));

			var list = new RecvMailParamses();
			// DateTime.MinValue as the since-date takes every message.
			Assert.Equal(EnumDSSMailResult.DMAILR_SUCCESS, mail.Recvlist("dummy", ref list, DateTime.MinValue));
			Assert.Equal(1, list.Count);
			Assert.Equal(Path.GetFileName(file), list[0].Files[0]);
			// The body must carry the attachment note with the file name.
			Assert.Contains("(See attached file: " + Path.GetFileName(file) + ")", list[0].text);

			var target = new RecvMailFile { FileName = Path.GetFileName(file), FilePath = Path.Combine(m_dir, "got.dss") };
			Assert.Equal(EnumDSSMailResult.DMAILR_SUCCESS, mail.Recvfile(list[0], target));
			Assert.Equal(File.ReadAllText(file), File.ReadAllText(target.FilePath));
			Assert.Equal(EnumDSSMailResult.DMAILR_SUCCESS, mail.Deletemail(list[0]));
			// Deleting the same message again gives EGWDeleteError.
			Assert.Equal(EnumDSSMailResult.EGWDeleteError, mail.Deletemail(list[0]));
			mail.Disconnect();
		}
	}
}

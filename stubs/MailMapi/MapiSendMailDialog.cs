// Stand-in for Simple MAPI MAPISendMail with MAPI_DIALOG (host: the mail client's compose window): the unsent mail is kept with copies of its attachments under <store>/mapi-drafts/<profile>/<id>/.
using System;
using System.IO;
using DSS.Mail;

namespace DSS.Mail.Mapi
{
	public static class MapiSendMailDialog
	{
		/// <summary>Opens a new mail of the default profile; a missing attachment fails with EMAPISendError and no draft.</summary>
		public static EnumDSSMailResult Open(string subject, string text, string[] files)
		{
			try
			{
				foreach (string f in files)
					if (!File.Exists(f)) return EnumDSSMailResult.EMAPISendError;
				string root = Environment.GetEnvironmentVariable("DSS_MAIL_STORE");
				if (string.IsNullOrEmpty(root))
					root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MailStandIn");
				string dir = Path.Combine(root, "mapi-drafts", "default", DateTime.Now.ToString("yyyyMMddHHmmssfff") + "_" + Guid.NewGuid().ToString("N").Substring(0, 8));
				Directory.CreateDirectory(Path.Combine(dir, "files"));
				File.WriteAllLines(Path.Combine(dir, "header.txt"), new[] { "To: ", "Subject: " + (subject ?? "") });
				File.WriteAllText(Path.Combine(dir, "body.txt"), text ?? "");
				foreach (string f in files)
					File.Copy(f, Path.Combine(dir, "files", Path.GetFileName(f)));
				return EnumDSSMailResult.EnumEMailNormal;
			}
			catch (Exception)
			{
				return EnumDSSMailResult.EMAPISendError;
			}
		}
	}
}

/*
 * Connection settings that IDSSMail.Connect takes together with an EnumMailType.
 */
using System;

namespace DSS.Mail
{
	/// <summary>
	/// MailConnect の概要の説明です。
	/// </summary>
	public struct MailConnect
	{
		public string hostName;
		public uint port;
		public enumSSLType eSSL_Type;
		public string userName;
		public string password;
		public bool isSMTPAuth;

		public override string ToString()
		{
			// Doubled braces print literal braces. Only the host, port and SSL type appear, so
			// userName, password and isSMTPAuth are left out.
			string strret = String.Format("{{MailConnect:\"{0}\",{1},{2}}}", this.hostName, this.port, this.eSSL_Type);
			return strret;
		}

	}
}

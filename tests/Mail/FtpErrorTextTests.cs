using DSS.FTP;
using Xunit;

namespace DSSSuite.Tests.Mail
{
	/// <summary>The FTP library's failure text, as the transfer status shows it.</summary>
	public class FtpErrorTextTests
	{
		public FtpErrorTextTests() { MailServers.EnsureUp(); }

		/// <summary>A refused login gives the library's text itself (it began with 256 NUL characters).</summary>
		[Fact]
		public void RefusedLoginGivesTheLibrarysTextWithoutLeadingNuls()
		{
			var ftp = new RalroVel();
			Assert.Equal(EnumRALROVELResult.EFTPConnectError, ftp.Connect(new FtpConnect { hostName = MailServers.Host, port = MailServers.Ftp,
				protocol = FtpConnect.FtpProtocolTypeFtp, userName = MailServers.User, password = "wrong", isPassive = true }));
			Assert.Equal("Login failed: user name or password rejected", ftp.GetLatestLibErrorText);
		}
	}
}

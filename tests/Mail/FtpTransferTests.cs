/*
 * Drives the RalroVel FTP client through connect, upload, rename, list, download and delete
 * against the test server that MailServers.EnsureUp brings up before each test, and checks the
 * result code each step returns when it fails. Each test instance gets its own temporary folder
 * m_dir, which holds the local files MailServers.NewFile makes and the downloaded copy, and
 * Dispose removes it. Server builds passive plain-FTP connection settings, and its host and
 * password can be changed for the failing-connect cases. Listed searches a listing of the server
 * root for one entry.
 */
using System;
using System.IO;
using DSS.FTP;
using Xunit;

namespace DSSSuite.Tests.Mail
{
	public class FtpTransferTests : IDisposable
	{
		/// <summary>
		/// The GUID in "N" format (32 hex digits, no hyphens) gives each test instance a folder of
		/// its own.
		/// </summary>
		readonly string m_dir = Path.Combine(Path.GetTempPath(), "dss-ftp-tests-" + Guid.NewGuid().ToString("N"));

		public FtpTransferTests() { MailServers.EnsureUp(); }

		/// <summary>
		/// Directory.Delete throws when the folder is absent, so the check comes first; true also
		/// removes the files inside.
		/// </summary>
		public void Dispose() { if (Directory.Exists(m_dir)) Directory.Delete(m_dir, true); }

		/// <summary>
		/// Default parameter values must be compile-time constants, so MailServers.Host and
		/// MailServers.Password are constants here, as their use in InlineData also needs.
		/// </summary>
		static FtpConnect Server(string host = MailServers.Host, string password = MailServers.Password)
		{
			return new FtpConnect { hostName = host, port = MailServers.Ftp, protocol = FtpConnect.FtpProtocolTypeFtp,
				userName = MailServers.User, password = password, isPassive = true };
		}

		/// <summary>
		/// Returns null when no root entry has exactly this name, which is a case-sensitive match.
		/// The listing's success is asserted, so a failed listing fails the test instead of looking
		/// like a missing file.
		/// </summary>
		static DirFile Listed(RalroVel ftp, string name)
		{
			var list = new DirFileList();
			Assert.Equal(EnumRALROVELResult.DFTP_SUCCESS, ftp.FileList("/", ref list));
			foreach (DirFile f in list)
				if (f.szFileName == name) return f;
			return null;
		}

		/// <summary>Upload under the "_B_" name and rename to "_C_", as TransferOperationExec.UploadFtpFile does; then receive and delete.</summary>
		[Fact]
		public void UploadRenameListDownloadDelete()
		{
			string file = MailServers.NewFile(m_dir, ".dss");
			string guid = Guid.NewGuid().ToString("N");
			// Server paths carry a leading "/", but listing entries are bare names. With guid "g"
			// and file "x.dss", sending is "/g_B_x.dss" and sent is "g_C_x.dss".
			string sending = "/" + guid + "_B_" + Path.GetFileName(file), sent = guid + "_C_" + Path.GetFileName(file);
			var ftp = new RalroVel();
			Assert.Equal(EnumRALROVELResult.DFTP_SUCCESS, ftp.Connect(Server()));
			Assert.Equal(EnumRALROVELResult.DFTP_SUCCESS, ftp.Upload(file, sending));
			Assert.Equal(EnumRALROVELResult.DFTP_SUCCESS, ftp.Rename(sending, "/" + sent));

			DirFile listed = Listed(ftp, sent);
			Assert.NotNull(listed);
			Assert.False(listed.isDirectory);
			// dwFileSize is compared as a uint, so the local length is cast.
			Assert.Equal((uint)new FileInfo(file).Length, listed.dwFileSize);
			// No "<upload name>.tmp" entry may stay at the root once the upload has finished.
			Assert.Null(Listed(ftp, sending.Substring(1) + ".tmp"));

			string back = Path.Combine(m_dir, "back.dss");
			Assert.Equal(EnumRALROVELResult.DFTP_SUCCESS, ftp.Download(back, "/" + sent));
			Assert.Equal(File.ReadAllText(file), File.ReadAllText(back));

			Assert.Equal(EnumRALROVELResult.DFTP_SUCCESS, ftp.Delete("/" + sent));
			Assert.Null(Listed(ftp, sent));
			// Once the file is gone, deleting it again and downloading it each return their own
			// error code.
			Assert.Equal(EnumRALROVELResult.EFTPDeleteFileError, ftp.Delete("/" + sent));
			Assert.Equal(EnumRALROVELResult.EFTPGetFileError, ftp.Download(back, "/" + sent));
			Assert.Equal(EnumRALROVELResult.DFTP_SUCCESS, ftp.Disconnect());
		}

		/// <summary>A rename that fails, here from a name no longer on the server, leaves the file already at the target.</summary>
		[Fact]
		public void FailedRenameKeepsTheTargetFile()
		{
			string file = MailServers.NewFile(m_dir, ".dss");
			string target = Guid.NewGuid().ToString("N") + "_D_" + Path.GetFileName(file);
			var ftp = new RalroVel();
			Assert.Equal(EnumRALROVELResult.DFTP_SUCCESS, ftp.Connect(Server()));
			Assert.Equal(EnumRALROVELResult.DFTP_SUCCESS, ftp.Upload(file, "/" + target));
			// The source is a new GUID name that never existed, so the rename must fail while the
			// target stays listed.
			Assert.Equal(EnumRALROVELResult.EFTPPutFileRenameError, ftp.Rename("/" + Guid.NewGuid().ToString("N") + "_C_gone.dss", "/" + target));
			Assert.NotNull(Listed(ftp, target));
			Assert.Equal(EnumRALROVELResult.DFTP_SUCCESS, ftp.Delete("/" + target));
			ftp.Disconnect();
		}

		[Fact]
		public void ListOfMissingDirectoryFails()
		{
			var ftp = new RalroVel();
			Assert.Equal(EnumRALROVELResult.DFTP_SUCCESS, ftp.Connect(Server()));
			var list = new DirFileList();
			Assert.Equal(EnumRALROVELResult.EFTPOpenDirectoryError, ftp.FileList("/no-such-dir", ref list));
			// A failed listing leaves the list empty.
			Assert.Equal(0, list.Count);
			ftp.Disconnect();
		}

		/// <summary>With SSL, the implicit port 990 gives implicit FTPS, another port explicit FTPS.</summary>
		[Fact]
		public void DefaultProtocolWithSslFollowsThePort()
		{
			Assert.Equal(FtpConnect.FtpProtocolTypeFtpS, FtpGuiSupport.GetDefaultFtpProtocol("990", true));
			Assert.Equal(FtpConnect.FtpProtocolTypeFtpES, FtpGuiSupport.GetDefaultFtpProtocol("21", true));
		}

		[Theory]
		[InlineData(MailServers.Host, "wrong")]
		[InlineData(MailServers.UnknownHost, MailServers.Password)]
		public void ConnectFailureIsConnectError(string host, string password)
		{
			var ftp = new RalroVel();
			Assert.Equal(EnumRALROVELResult.EFTPConnectError, ftp.Connect(Server(host, password)));
			// The library error code is unsigned, hence 0u.
			Assert.NotEqual(0u, ftp.GetLatestLibErrorCode);
			Assert.False(string.IsNullOrEmpty(ftp.GetLatestLibErrorText));
		}
	}
}

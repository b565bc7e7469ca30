// Stand-in for the Simple MAPI mail client (host: Outlook/MAPI profile): mail kept in the local store "mapi".
using DSS.Mail;
using Stubs.MailStore;

namespace DSS.Mail.Mapi
{
	public class TorleVik : LocalStoreMail, IDSSMailShowAddressDlg
	{
		public TorleVik() : base("mapi", EnumDSSMailResult.EMAPIDLLLogonError, EnumDSSMailResult.EMAPISendError, EnumDSSMailResult.EMAPIRecvListError,
			EnumDSSMailResult.EMAPIRecvFileError, EnumDSSMailResult.EMAPIDeleteMailError, EnumDSSMailResult.EMAPIGetAddrListError) { }

		/// <summary>The facade hands in its logger (DSS.DSSLogger.IDssLog); the stand-in writes no log.</summary>
		public TorleVik(object logger) : this() { }
	}
}

// Stand-in for the Extended MAPI (Exchange/Outlook) mail client: mail kept in the local store "mapiex".
using DSS.Mail;
using Stubs.MailStore;

namespace DSS.Mail.Mapi
{
	public class TorleVikA : LocalStoreMail, IDSSMailShowAddressDlg
	{
		public TorleVikA() : base("mapiex", EnumDSSMailResult.EMAPIDLLLogonError, EnumDSSMailResult.EMAPISendError, EnumDSSMailResult.EMAPIRecvListError,
			EnumDSSMailResult.EMAPIRecvFileError, EnumDSSMailResult.EMAPIDeleteMailError, EnumDSSMailResult.EMAPIGetAddrListError) { }

		/// <summary>The facade hands in its logger (DSS.DSSLogger.IDssLog); the stand-in writes no log.</summary>
		public TorleVikA(object logger) : this() { }
	}
}

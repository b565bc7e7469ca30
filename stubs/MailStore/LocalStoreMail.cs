// Stand-in base for the MAPI and Notes host mail clients: IDSSMail over a LocalMailbox, failures reported by the client's own codes.
using System;
using DSS.Mail;

namespace Stubs.MailStore
{
	/// <summary>
	/// Mail calls work on a LocalMailbox that Connect opens for the user name, or the host name
	/// when that is empty; until then, calls that use it return this client's error code. Run maps
	/// a false result or any exception to the code passed in and keeps it for the error getters.
	/// ShowAddressBook connects on its own and adds every address-book entry to the To list.
	/// </summary>
	public abstract class LocalStoreMail : IDSSMail
	{
		readonly string m_kind;
		readonly EnumDSSMailResult m_eConnect, m_eSend, m_eList, m_eFile, m_eDelete, m_eAddr;
		protected LocalMailbox m_box;
		SOLLATRAMailException m_error = new SOLLATRAMailException();

		protected LocalStoreMail(string kind, EnumDSSMailResult eConnect, EnumDSSMailResult eSend, EnumDSSMailResult eList,
			EnumDSSMailResult eFile, EnumDSSMailResult eDelete, EnumDSSMailResult eAddr)
		{
			m_kind = kind; m_eConnect = eConnect; m_eSend = eSend; m_eList = eList; m_eFile = eFile; m_eDelete = eDelete; m_eAddr = eAddr;
		}

		EnumDSSMailResult Run(EnumDSSMailResult eErr, Func<bool> work)
		{
			try
			{
				if (work()) return EnumDSSMailResult.EnumEMailNormal;
				m_error = new SOLLATRAMailException(eErr);
			}
			catch (Exception e)
			{
				m_error = new SOLLATRAMailException(eErr, e.Message, e);
			}
			return eErr;
		}

		public virtual EnumDSSMailResult Connect(EnumMailType eType, MailConnect connectparam)
		{
			return Run(m_eConnect, () =>
			{
				m_box = new LocalMailbox(m_kind, string.IsNullOrEmpty(connectparam.userName) ? connectparam.hostName : connectparam.userName);
				return true;
			});
		}

		public virtual EnumDSSMailResult Disconnect()
		{
			m_box = null;
			return EnumDSSMailResult.EnumEMailNormal;
		}

		public virtual EnumDSSMailResult Send(SendMailParams sendparam)
		{
			return Run(m_eSend, () => { m_box.Send(sendparam); return true; });
		}

		public virtual EnumDSSMailResult Recvlist(ref RecvMailParamses recvparam, DateTime lastDate)
		{
			RecvMailParamses list = recvparam;
			EnumDSSMailResult r = Run(m_eList, () => { foreach (RecvMailParams p in m_box.List(lastDate)) list.Add(p); return true; });
			return r;
		}

		public virtual EnumDSSMailResult Recvlist(string recvFolder, ref RecvMailParamses recvparam, DateTime lastDate)
		{
			return Recvlist(ref recvparam, lastDate);
		}

		public virtual EnumDSSMailResult Recvfile(RecvMailParams message, RecvMailFile file)
		{
			return Run(m_eFile, () => m_box.Extract(message, file));
		}

		public virtual EnumDSSMailResult Deletemail(RecvMailParams recvparam)
		{
			return Run(m_eDelete, () => m_box.Delete(recvparam));
		}

		public virtual EnumDSSMailResult Addrlist(ref MailAddresses addrlist)
		{
			MailAddresses list = null;
			EnumDSSMailResult r = Run(m_eAddr, () => { list = m_box.Addresses(); return true; });
			if (list != null) addrlist = list;
			return r;
		}

		public virtual EnumDSSMailResult Addrlist(AddressBook selectaddressbook, ref MailAddresses addrlist)
		{
			return Addrlist(ref addrlist);
		}

		public virtual EnumDSSMailResult AddrBookList(ref AddressBook[] addrList)
		{
			addrList = new[] { new AddressBook { AddrBookTitle = m_kind, AddrBookPostion = "Personal" } };
			return EnumDSSMailResult.EnumEMailNormal;
		}

		public virtual EnumDSSMailResult SearchList(ref string[] listProfile)
		{
			listProfile = new[] { "inbox" };
			return EnumDSSMailResult.EnumEMailNormal;
		}

		public int GetLatestLibErrorCode { get { return m_error.LocalError; } }
		public string GetLatestLibErrorText { get { return m_error.GetLatestLibErrorText; } }
		public SOLLATRAMailException error() { return m_error; }

		/// <summary>Address dialog without a window: every book entry is taken as a To address.</summary>
		public EnumDSSMailResult ShowAddressBook(uint hWnd, string caption, ref MailAddresses raddrlistTo)
		{
			MailAddresses cc = new MailAddresses(), bcc = new MailAddresses();
			return ShowAddressBook(hWnd, caption, ref raddrlistTo, ref cc, ref bcc);
		}

		public EnumDSSMailResult ShowAddressBook(uint hWnd, string caption, ref MailAddresses raddrlistTo, ref MailAddresses raddrlistCc, ref MailAddresses raddrlistBcc)
		{
			if (m_box == null)
			{
				EnumDSSMailResult r = Connect(EnumMailType.ENoUse, new MailConnect());
				if (r != EnumDSSMailResult.EnumEMailNormal) return r;
			}
			MailAddresses list = new MailAddresses();
			EnumDSSMailResult ret = Addrlist(ref list);
			if (ret == EnumDSSMailResult.EnumEMailNormal)
			{
				if (raddrlistTo == null) raddrlistTo = new MailAddresses();
				raddrlistTo.Add(list);
			}
			return ret;
		}
	}
}

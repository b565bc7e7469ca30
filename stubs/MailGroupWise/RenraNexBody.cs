// Stand-in for the GroupWise object API session (host: GroupWise, COM): mail kept in the local store "groupwise", failures thrown as the EGW* codes.
using System;
using DSS.Mail;
using Stubs.MailStore;

namespace DSS.Mail.GroupWise
{
	public class RenraNexBody
	{
		LocalMailbox m_box;

		static void Check(bool ok, EnumDSSMailResult eErr)
		{
			if (!ok) throw new SOLLATRAMailException(eErr);
		}

		static T Do<T>(Func<T> work, EnumDSSMailResult eErr)
		{
			try { return work(); }
			catch (SOLLATRAMailException) { throw; }
			catch (Exception e) { throw new SOLLATRAMailException(eErr, e.Message, e); }
		}

		/// <summary>Logs in to the account (user name, else the host/profile name).</summary>
		public void CreateSession(MailConnect connectparam)
		{
			string owner = string.IsNullOrEmpty(connectparam.userName) ? connectparam.hostName : connectparam.userName;
			m_box = Do(() => new LocalMailbox("groupwise", owner), EnumDSSMailResult.EGWLoginError);
		}

		public void DeleteSession()
		{
			m_box = null;
		}

		LocalMailbox Box()
		{
			Check(m_box != null, EnumDSSMailResult.EGWGetRootAccountsInterfaceError);
			return m_box;
		}

		public void SendMail(SendMailParams sendparam)
		{
			LocalMailbox box = Box();
			Do(() => { box.Send(sendparam); return true; }, EnumDSSMailResult.EGWPutMessageError);
		}

		public void RecvMailFromAll(ref RecvMailParamses recvparam, DateTime lastDate)
		{
			LocalMailbox box = Box();
			foreach (RecvMailParams p in Do(() => box.List(lastDate), EnumDSSMailResult.EGWRecvGWFolderGetMessagesError))
				recvparam.Add(p);
		}

		public void RecvMailExtractFile(RecvMailParams message, ref RecvMailFile fileItem)
		{
			LocalMailbox box = Box();
			RecvMailFile file = fileItem;
			Check(Do(() => box.Extract(message, file), EnumDSSMailResult.EGWAttachmentSaveError), EnumDSSMailResult.EGWAttachmentSaveError);
		}

		public void DeleteMail(RecvMailParams recvparam)
		{
			LocalMailbox box = Box();
			Check(Do(() => box.Delete(recvparam), EnumDSSMailResult.EGWDeleteError), EnumDSSMailResult.EGWDeleteError);
		}

		public MailAddresses GetAddressBook()
		{
			LocalMailbox box = Box();
			return Do(() => box.Addresses(), EnumDSSMailResult.EGWAccountGetAddressBooksError);
		}
	}
}

/*
 * Opens the address book dialog through TorleVik or TorleVikA and copies the chosen addresses into
 * lists the caller owns. nFields decides which lists are filled: To always, Cc from 2 and Bcc from
 * 3. The A variant also tags each entry with its recipient type. If the dialog returns anything
 * other than EnumEMailNormal, the method returns false and leaves the lists untouched.
 */
using System.Collections.Generic;

namespace DSS.Mail.Mapi
{
    internal partial class TorleVikApiUnmanage
    {
        /// <summary>
        /// アドレス帳ダイアログ（nFields: 表示する宛先欄の数 1=To 2=To,Cc 3=To,Cc,Bcc）
        /// </summary>
        internal bool ShowAddressBook(uint hWnd, string caption, List<DSSMAPIAddrUnmanage> rlistAddrTo, List<DSSMAPIAddrUnmanage> rlistAddrCc, List<DSSMAPIAddrUnmanage> rlistAddrBcc, int nFields)
        {
            MailAddresses to = new MailAddresses(), cc = new MailAddresses(), bcc = new MailAddresses();
            if (new TorleVik().ShowAddressBook(hWnd, caption, ref to, ref cc, ref bcc) != EnumDSSMailResult.EnumEMailNormal)
            {
                return false;
            }
            // Copy appends, so entries already in the lists are kept.
            Copy(to, rlistAddrTo);
            if (nFields >= 2) Copy(cc, rlistAddrCc);
            if (nFields >= 3) Copy(bcc, rlistAddrBcc);
            return true;
        }

        /// <summary>
        /// A null address or name becomes an empty string, and entry ids are appended only when
        /// present.
        /// </summary>
        private static void Copy(MailAddresses src, List<DSSMAPIAddrUnmanage> dst)
        {
            foreach (MailAddress a in src)
            {
                DSSMAPIAddrUnmanage addr = new DSSMAPIAddrUnmanage();
                addr.m_sAddress = a.Address ?? "";
                addr.m_sName = a.Name ?? "";
                if (a.EntryID != null) addr.m_vecEntryId.AddRange(a.EntryID);
                dst.Add(addr);
            }
        }
    }

    internal partial class TorleVikApiUnmanageA
    {
        /// <summary>
        /// アドレス帳ダイアログ（nFields: 表示する宛先欄の数）。m_nRecipType は 1=To 2=Cc 3=Bcc
        /// </summary>
        internal bool ShowAddressBook(uint hWnd, string caption, List<DSSMAPIAddrUnmanageA> rlistAddrTo, List<DSSMAPIAddrUnmanageA> rlistAddrCc, List<DSSMAPIAddrUnmanageA> rlistAddrBcc, int nFields)
        {
            MailAddresses to = new MailAddresses(), cc = new MailAddresses(), bcc = new MailAddresses();
            if (new TorleVikA().ShowAddressBook(hWnd, caption, ref to, ref cc, ref bcc) != EnumDSSMailResult.EnumEMailNormal)
            {
                return false;
            }
            Copy(to, rlistAddrTo, 1);
            if (nFields >= 2) Copy(cc, rlistAddrCc, 2);
            if (nFields >= 3) Copy(bcc, rlistAddrBcc, 3);
            return true;
        }

        /// <summary>
        /// Follows the same copy rules as the other Copy and also sets m_nRecipType on every entry.
        /// </summary>
        private static void Copy(MailAddresses src, List<DSSMAPIAddrUnmanageA> dst, int nRecipType)
        {
            foreach (MailAddress a in src)
            {
                DSSMAPIAddrUnmanageA addr = new DSSMAPIAddrUnmanageA();
                addr.m_nRecipType = nRecipType;
                addr.m_sAddress = a.Address ?? "";
                addr.m_sName = a.Name ?? "";
                if (a.EntryID != null) addr.m_vecEntryId.AddRange(a.EntryID);
                dst.Add(addr);
            }
        }
    }
}

/*
 * Two parallel partial classes each hold a MAPI module handle, raw pointers for session, address
 * book, profile admin and message store, and a list of store entries keyed by folder name with a
 * default flag. Lookups scan that list in order and return the first match or null, so duplicate
 * folder names or several default entries resolve to the earliest one. FreeMapiLibrary unloads the
 * module through kernel32 FreeLibrary and zeroes every pointer field. The three-list
 * ShowAddressBook overloads forward to a six-argument overload with a final value of 3.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DSS.Mail.Mapi
{
    /// <summary>
    /// Address entry holding a display name, an address string and raw entry identifier bytes. All
    /// fields start empty rather than null.
    /// </summary>
    internal class DSSMAPIAddrUnmanage
    {
        public string m_sAddress = "";
        public string m_sName = "";
        public List<byte> m_vecEntryId = new List<byte>();
    }

    /// <summary>
    /// Same shape as DSSMAPIAddrUnmanage plus an integer recipient type; TorleVikApiUnmanageA uses
    /// it.
    /// </summary>
    internal class DSSMAPIAddrUnmanageA
    {
        public int m_nRecipType;
        public string m_sAddress = "";
        public string m_sName = "";
        public List<byte> m_vecEntryId = new List<byte>();
    }

    /// <summary>
    /// Pairs an open message store with a folder name, a default-store flag and an inbox folder;
    /// lookups compare strFolder with exact string equality.
    /// </summary>
    internal class MailStreTable
    {
        public IMsgStore msgStre;
        public string strFolder = "";
        public bool bDefaultStore;
        public IMAPIFolder inBoxFolder;
    }

    internal class MailStreTableA
    {
        public IMsgStore msgStre;
        public string strFolder = "";
        public bool bDefaultStore;
        public IMAPIFolder inBoxFolder;
    }

    internal partial class TorleVikApiUnmanage
    {
        [DllImport ("kernel32")]
        public static  extern int  FreeLibrary(
            IntPtr  hLibModule
            );

        private IntPtr m_hMapiLib;
        private IntPtr m_lpSession;
        private IntPtr m_lpAddrBook;
        private IntPtr m_lpProfAdmin;
        private IntPtr m_lpMsgStore;
        private List<MailStreTable> m_vecStores = new List<MailStreTable>();

        /// <summary>
        /// Reads psbSrc.cb bytes one at a time from the unmanaged lpb pointer and appends them to
        /// vecRet. vecRet is not cleared first, so any existing bytes stay in front, and a zero
        /// count adds nothing.
        /// </summary>
        internal void CopyBinary(_SBinary psbSrc, List<byte> vecRet)
        {
            if (psbSrc.cb != 0)
            {
                for (int i = 0; (uint)i < psbSrc.cb; i++)
                {
                    vecRet.Add(Marshal.ReadByte(psbSrc.lpb, i));
                }
            }
        }

        /// <summary>
        /// Returns the store of the first entry whose folder equals folder, or null if none does.
        /// </summary>
        internal IMsgStore GetMsgStore(string folder)
        {
            for (int i = 0; i < m_vecStores.Count; i++)
            {
                if (m_vecStores[i].strFolder == folder)
                {
                    return m_vecStores[i].msgStre;
                }
            }
            return null;
        }

        internal MailStreTable FindInBoxEntry(string folder)
        {
            for (int i = 0; i < m_vecStores.Count; i++)
            {
                if (m_vecStores[i].strFolder == folder)
                {
                    return m_vecStores[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Unlike the string overload, picks the first entry flagged as default.
        /// </summary>
        internal MailStreTable FindInBoxEntry()
        {
            for (int i = 0; i < m_vecStores.Count; i++)
            {
                if (m_vecStores[i].bDefaultStore)
                {
                    return m_vecStores[i];
                }
            }
            return null;
        }

        internal void FreeMapiLibrary()
        {
            // FreeLibrary runs only for a nonzero handle, and the handle is zeroed afterward, so a
            // second call skips it.
            if (m_hMapiLib != IntPtr.Zero)
            {
                FreeLibrary(m_hMapiLib);
                m_hMapiLib = IntPtr.Zero;
            }
            // The remaining pointers are only reset to zero here, not released.
            m_lpSession = IntPtr.Zero;
            m_lpAddrBook = IntPtr.Zero;
            m_lpProfAdmin = IntPtr.Zero;
            m_lpMsgStore = IntPtr.Zero;
        }

        internal bool ShowAddressBook(uint hWnd, string caption, List<DSSMAPIAddrUnmanage> rlistAddrTo, List<DSSMAPIAddrUnmanage> rlistAddrCc, List<DSSMAPIAddrUnmanage> rlistAddrBcc)
        {
            return ShowAddressBook(hWnd, caption, rlistAddrTo, rlistAddrCc, rlistAddrBcc, 3);
        }
    }

    internal partial class TorleVikApiUnmanageA
    {
        [DllImport ("kernel32")]
        public static  extern int  FreeLibrary(
            IntPtr  hLibModule
            );

        private IntPtr m_hMapiLib;
        private IntPtr m_lpSession;
        private IntPtr m_lpAddrBook;
        private IntPtr m_lpProfAdmin;
        private IntPtr m_lpMsgStore;
        private List<MailStreTableA> m_vecStores = new List<MailStreTableA>();

        /// <summary>
        /// Same first-match scan as FindInBoxEntry(), but returns only the store, or null when no
        /// entry is flagged default.
        /// </summary>
        internal IMsgStore GetDefaultMsgStore()
        {
            for (int i = 0; i < m_vecStores.Count; i++)
            {
                if (m_vecStores[i].bDefaultStore)
                {
                    return m_vecStores[i].msgStre;
                }
            }
            return null;
        }

        internal MailStreTableA FindInBoxEntry(string folder)
        {
            for (int i = 0; i < m_vecStores.Count; i++)
            {
                if (m_vecStores[i].strFolder == folder)
                {
                    return m_vecStores[i];
                }
            }
            return null;
        }

        internal MailStreTableA FindInBoxEntry()
        {
            for (int i = 0; i < m_vecStores.Count; i++)
            {
                if (m_vecStores[i].bDefaultStore)
                {
                    return m_vecStores[i];
                }
            }
            return null;
        }

        internal void FreeMapiLibrary()
        {
            if (m_hMapiLib != IntPtr.Zero)
            {
                FreeLibrary(m_hMapiLib);
                m_hMapiLib = IntPtr.Zero;
            }
            m_lpSession = IntPtr.Zero;
            m_lpAddrBook = IntPtr.Zero;
            m_lpProfAdmin = IntPtr.Zero;
            m_lpMsgStore = IntPtr.Zero;
        }

        internal bool ShowAddressBook(uint hWnd, string caption, List<DSSMAPIAddrUnmanageA> rlistAddrTo, List<DSSMAPIAddrUnmanageA> rlistAddrCc, List<DSSMAPIAddrUnmanageA> rlistAddrBcc)
        {
            // Forwards to the six-argument overload with a fixed final argument of 3.
            return ShowAddressBook(hWnd, caption, rlistAddrTo, rlistAddrCc, rlistAddrBcc, 3);
        }
    }
}

/*
 * Thin IMAP wrapper over Module1 calls that holds one client handle, where 0xFFFFFFFF means no
 * session, and inherits MIME message handling and disposal from SOLLATRAMailMimeApi. Library
 * return codes that signal failure are turned into SOLLATRAMailImapException with a specific
 * result code, and SOLLATRAMailImap drives it.
 */
namespace DSS.Mail.EMail
{
    partial class SOLLATRAMailImapApi : SOLLATRAMailMimeApi
    {

        #region -フィールド--
        /// <summary>クライアントハンドル</summary>
        private uint m_hClient = 0xFFFFFFFF;   //IMAP_INVALID_COMMAND;
        #endregion
        #region -コンストラクタ・デストラクタ-
        public SOLLATRAMailImapApi()
        {

        }
        #endregion
        #region -ライブラリ-

        /// <summary>ImapUninitialize</summary>
        public void ImapUninitialize()
        {
            Module1.ImapUninitialize();
        }

        /// <summary>IMAP サーバを切断する</summary>
        public void ImapDisconnect()
        {
            // The handle is passed as it is, even when no session is open.
            Module1.ImapDisconnect(m_hClient);
            // Marks the session closed so later calls see the invalid handle.
            m_hClient = 0xFFFFFFFF;  //IMAP_INVALID_COMMAND;
        }

        /// <summary>ImapDeleteMessage</summary>
        public void ImapDeleteMessage(int nMessageID)
        {
            int nResult;
            nResult = Module1.ImapDeleteMessage(m_hClient, (uint)nMessageID);
            // -1 from the library means the delete failed.
            if (-1 == nResult)
            {
                throw new SOLLATRAMailImapException(EnumDSSMailResult.FC_MAIL_IMAP_REC_DELETE);
            }
        }

        /// <summary>ImapGetMessageUID</summary>
        public uint ImapGetMessageUID(uint nMessageId)
        {
            uint nResult = Module1.ImapGetMessageUID(m_hClient, nMessageId);
            // 0xFFFFFFFF from the UID call means the conversion failed.
            if (0xFFFFFFFF == nResult)
            {
                throw new SOLLATRAMailImapException(EnumDSSMailResult.FC_MAIL_IMAP_UID_CONVERT);
            }
            return nResult;
        }

        /// <summary>ImapGetMessageID</summary>
        public int ImapGetMessageID(uint searchUID)
        {
            uint uid;
            int nResult = 0;
            int i;
            // Walks message numbers 1 to count and asks for each UID, so the cost grows with
            // mailbox size.
            int numMessages = Module1.ImapGetMessageCount(m_hClient);
            for (i = 1; i <= numMessages; i++)
            {
                uid = Module1.ImapGetMessageUID(m_hClient, (uint)i);
                if (0xFFFFFFFF == uid)
                {
                    // One unreadable UID ends the whole search with an exception.
                    throw new SOLLATRAMailImapException(EnumDSSMailResult.FC_MAIL_IMAP_UID_CONVERT);
                }
                if (searchUID == uid)
                {
                    nResult = i;
                    break;
                }
            }
            // Returns 0 when no message matched; for UIDs 101, 105 and 110, searching 105 returns
            // 2.
            return nResult;
        }

        #endregion
    }
}

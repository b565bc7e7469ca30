/*
 * Thin wrappers over the Module1 IMAP calls that turn its failure values into
 * SOLLATRAMailImapException: a false result, a 0xFFFFFFFF handle, a -1 status or a null folder
 * list. ImapConnectW stores the client handle in m_hClient, and every later call uses it. The
 * calls must therefore come in order: initialize, connect, log in, select a mailbox, then count or
 * fetch messages.
 */
namespace DSS.Mail.EMail
{
    partial class SOLLATRAMailImapApi
    {
        /// <summary>ImapInitialize</summary>
        public void ImapInitializeW()
        {
            if (!Module1.ImapInitialize())
            {
                throw new SOLLATRAMailImapException(EnumDSSMailResult.EImapDLLInitError);
            }
        }

        /// <summary>IMAP サーバに接続する</summary>
        public void ImapConnectW(string hostName, uint port, enumSSLType eSSL_Type)
        {
            // Only ESSL_SECURE_SSL sets OptionSecure; every other SSL type connects with no
            // options.
            uint options = (eSSL_Type == enumSSLType.ESSL_SECURE_SSL) ? Module1.OptionSecure : 0;
            uint h = Module1.ImapConnect(hostName, port, options);
            if (0xFFFFFFFF == h)
            {
                throw new SOLLATRAMailImapException(EnumDSSMailResult.EImapConnectError);
            }
            // The handle is stored only after the check, so a failed connect leaves the previous
            // handle in place.
            m_hClient = h;
        }

        /// <summary>IMAP ログイン</summary>
        public void ImapLoginW(string userName, string password)
        {
            if (-1 == Module1.ImapLogin(m_hClient, userName, password))
            {
                throw new SOLLATRAMailImapException(EnumDSSMailResult.EImapLoginError);
            }
        }

        /// <summary>メールボックスの一覧</summary>
        public string[] GetFolderList()
        {
            string[] folders = Module1.ImapListMailboxes(m_hClient);
            if (folders == null)
            {
                throw new SOLLATRAMailImapException(EnumDSSMailResult.EImapSelectMailboxError);
            }
            return folders;
        }

        /// <summary>メールボックスを選択する</summary>
        public void ImapSelectMailbox(string folderName)
        {
            if (-1 == Module1.ImapSelectMailbox(m_hClient, folderName))
            {
                throw new SOLLATRAMailImapException(EnumDSSMailResult.EImapSelectMailboxError);
            }
        }

        /// <summary>ImapGetMessageCount</summary>
        public int ImapGetMessageCount()
        {
            int nResult = Module1.ImapGetMessageCount(m_hClient);
            if (-1 == nResult)
            {
                throw new SOLLATRAMailImapException(EnumDSSMailResult.EImapGetMessageError);
            }
            return nResult;
        }

        /// <summary>メッセージ(1～)を取得し、処理中のメッセージにする</summary>
        public void ImapGetMessage(int nMessageID)
        {
            // The message number is cast to uint, so callers pass numbers from 1 up.
            uint h = Module1.ImapGetMessage(m_hClient, (uint)nMessageID);
            if (0xFFFFFFFF == h)
            {
                throw new SOLLATRAMailImapException(EnumDSSMailResult.EImapGetMessageError);
            }
            // Passes the new handle to SetMessageHandle, which frees the message fetched before
            // it.
            SetMessageHandle(h);
        }
    }
}

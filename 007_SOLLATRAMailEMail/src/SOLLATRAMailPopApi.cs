/*
 * POP3 wrapper on top of SOLLATRAMailMimeApi that holds one client handle, where 0xFFFFFFFF means
 * no session, and a file logger. PopGetMessageID maps a UID string to a 1-based message number by
 * reading each message's UID in turn, and PopDeleteMessage and SOLLATRAMailPop.GetMessageId both
 * rely on it. A failed count or delete raises SOLLATRAMailPopException.
 */
using DSS.DSSLogger;
using System.Reflection;


namespace DSS.Mail.EMail
{
    partial class SOLLATRAMailPopApi : SOLLATRAMailMimeApi
    {

        #region -フィールド--
        private uint m_hClient;
        private IDssLog m_logger;
        #endregion

        #region -コンストラクタ・デストラクタ-
        public SOLLATRAMailPopApi()
        {
            // The handle starts out invalid until a connection is made.
            m_hClient = 0xFFFFFFFF;
            bool ok = false;
            try
            {
                m_logger = DSS.DSSLogger.LogManager.GetFileLogger(DSS.DSSLogger.ComponentType.DsCom10);
                m_logger.Warn(this.ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), this.ToString());
                ok = true;
            }
            finally
            {
                if (!ok)
                {
                    // If getting the logger throws, base resources are released before the
                    // exception leaves the constructor, because the caller never gets an object to
                    // dispose.
                    base.Dispose(true);
                }
            }

        }
        #endregion

        #region -ライブラリ-

        /// <summary>PopUninitialize</summary>
        public void PopUninitialize()
        {
            Module1.PopUninitialize();
        }


        /// <summary>POP サーバを切断する</summary>
        public void PopDisconnect()
        {
            Module1.PopDisconnect(m_hClient);
            // Marks the session closed so later calls see the invalid handle.
            m_hClient = 0xFFFFFFFF;  //POP_BEFORE_SMTP_INVALID_COMMAND;
        }

        /// <summary>PopGetMessageCount</summary>
        public int PopGetMessageCount()
        {
            int nResult = 0;

            try
            {
                nResult = Module1.PopGetMessageCount(m_hClient);
                // -1 means the count failed; the exception reaches the caller, which also ends any
                // UID lookup.
                if (-1 == nResult)
                {
                    throw new SOLLATRAMailPopException(EnumDSSMailResult.FC_MAIL_POP_GET_COUNT);
                }
            }
            finally
            {
            }

            return nResult;
        }
        /// <summary>PopDeleteMessage</summary>
        public void PopDeleteMessage(RecvMailParams message)
        {
            int nMessageID = PopGetMessageID(message.UID);
            // 0 means no message had the UID, so nothing is deleted and no error is raised.
            if (nMessageID != 0)
            {
                int nResult = Module1.PopDeleteMessage(m_hClient, (uint)nMessageID);
                if (-1 == nResult)
                {
                    throw new SOLLATRAMailPopException(EnumDSSMailResult.FC_MAIL_POP_DELETE);
                }
            }
        }

        /// <summary>PopGetMessageID</summary>
        public int PopGetMessageID(string searchUID)
        {
            int i, nResult;
            string curUid;

            int numMessages = PopGetMessageCount();
            nResult = 0;


            for (i = 1; i <= numMessages; i++)
            {
                try
                {
                    // Message numbers start at 1 and end at the count.
                    curUid = PopGetMessageUIDW((uint)i);
                    if (searchUID == curUid)
                    {
                        nResult = i;
                        break;
                    }
                }
                catch (SOLLATRAMailPopException ex)
                {
                    // A message whose UID cannot be read is logged and skipped; if message 2 of 3
                    // fails, a match on message 3 is still found.
                    m_logger.Warn(this.ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), "UIDが取れなくても継続する", ex);
                    //ここでエラーが発生
                }

            }
            // 0 when no message matched.
            return nResult;
        }


        /// <summary>PopReset</summary>
        public void PopReset()
        {
            // Resets the POP session on the current handle.
            Module1.PopReset(m_hClient);
        }

        #endregion

    }
}

/*
 * Wraps the Module1 POP calls and turns a false result, a 0xFFFFFFFF handle, a -1 status or a null
 * UID into SOLLATRAMailPopException. PopConnectW stores m_hClient for every later call. The calls
 * must therefore come in order: initialize, connect, log in, then fetch messages or UIDs.
 */
namespace DSS.Mail.EMail
{
    partial class SOLLATRAMailPopApi
    {
        /// <summary>PopInitialize</summary>
        public void PopInitializeW()
        {
            if (!Module1.PopInitialize())
            {
                throw new SOLLATRAMailPopException(EnumDSSMailResult.EPopDLLInitError);
            }
        }

        /// <summary>POP サーバに接続する</summary>
        public void PopConnectW(string hostName, uint port, enumSSLType eSSL_Type)
        {
            // Only ESSL_SECURE_SSL adds OptionSecure; other SSL types pass 0.
            uint options = (eSSL_Type == enumSSLType.ESSL_SECURE_SSL) ? Module1.OptionSecure : 0;
            uint h = Module1.PopConnect(hostName, port, options);
            if (0xFFFFFFFF == h)
            {
                throw new SOLLATRAMailPopException(EnumDSSMailResult.EPopConnectError);
            }
            m_hClient = h;
        }

        /// <summary>POP ログイン</summary>
        public void PopLoginW(string userName, string password)
        {
            if (-1 == Module1.PopLogin(m_hClient, userName, password))
            {
                throw new SOLLATRAMailPopException(EnumDSSMailResult.EPopLoginError);
            }
        }

        /// <summary>メッセージ(1～)を取得し、処理中のメッセージにする</summary>
        public void PopGetMessage(int nMessageID)
        {
            uint h = Module1.PopGetMessage(m_hClient, (uint)nMessageID);
            if (0xFFFFFFFF == h)
            {
                throw new SOLLATRAMailPopException(EnumDSSMailResult.EPopGetMessageError);
            }
            // The fetched message becomes the current one, and the previous one is freed.
            SetMessageHandle(h);
        }

        /// <summary>メッセージ(1～)の UID</summary>
        public string PopGetMessageUIDW(uint nMessageID)
        {
            // The UID is looked up by message number on the same connection.
            string uid = Module1.PopGetMessageUID(m_hClient, nMessageID);
            if (uid == null)
            {
                throw new SOLLATRAMailPopException(EnumDSSMailResult.EPopGetMessageUIDError);
            }
            return uid;
        }
    }
}

/*
 * Thin SMTP wrapper over Module1 calls on top of SOLLATRAMailMimeApi. It holds one client handle,
 * where 0xFFFFFFFF means no session, and passes it to each call.
 */
namespace DSS.Mail.EMail
{
    partial class SOLLATRAMailSmtpApi : SOLLATRAMailMimeApi
    {

        #region -フィールド--
        /// <summary>クライアントハンドル</summary>
        private uint m_hClient = 0xFFFFFFFF;         //SMTP_INVALID_COMMAND;
        #endregion
        #region -コンストラクタ・デストラクタ-
        public SOLLATRAMailSmtpApi()
        {

        }
        #endregion
        #region -ライブラリ-

        /// <summary>SmtpUninitialize</summary>
        public void SmtpUninitialize()
        {
            Module1.SmtpUninitialize();
        }


        /// <summary>SMTP サーバを切断する</summary>
        public void SmtpDisconnect()
        {
            uint h = m_hClient;
            // Disconnect is skipped when no session is open, and the handle is reset after a real
            // disconnect.
            if (0xFFFFFFFF != h)
            {
                Module1.SmtpDisconnect(h);
                m_hClient = 0xFFFFFFFF;  //SMTP_INVALID_COMMAND;
            }
        }

        public unsafe int SmtpGetExtendedOptions(uint* lpdwOptions)
        {
            // The options are written through the caller's pointer.
            return Module1.SmtpGetExtendedOptions(m_hClient, lpdwOptions);
        }
        #endregion
    }
}

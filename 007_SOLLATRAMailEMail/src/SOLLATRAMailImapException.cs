/*
 * Exception for IMAP library failures; the constructor reads the IMAP library's last error code
 * and its text, so it holds whatever failure the library recorded last.
 */
namespace DSS.Mail.EMail
{
    sealed class SOLLATRAMailImapException : SOLLATRAMailException
    {
        #region "コンストラクタ"

        public SOLLATRAMailImapException(EnumDSSMailResult eErr)
            : base(eErr)
        {

            uint errCode = GetLastError();
            m_localerror = (int)errCode;
            m_errMessage = GetLastErrorString(errCode);
        }

        #endregion

        #region "DLL読み込み関数"

        private uint GetLastError()
        {
            return Module1.ImapGetLastError();
        }
        #endregion
    }
}

/*
 * Exception for SMTP library failures; the constructor reads the SMTP library's last error code
 * and its text, so it holds the failure the library recorded most recently.
 */
namespace DSS.Mail.EMail
{
    sealed class SOLLATRAMailSmtpException : SOLLATRAMailException
    {
        #region "コンストラクタ"
        public SOLLATRAMailSmtpException(EnumDSSMailResult eErr)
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
            return Module1.SmtpGetLastError();
        }
        #endregion

    }
}

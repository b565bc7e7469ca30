/*
 * Exception for POP library failures; the constructor reads the POP library's last error code and
 * its text, so it holds the failure the library recorded most recently.
 */
namespace DSS.Mail.EMail
{
    sealed class SOLLATRAMailPopException : SOLLATRAMailException
    {
        #region "コンストラクタ"

        public SOLLATRAMailPopException(EnumDSSMailResult eErr)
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
            return Module1.PopGetLastError();
        }
        #endregion
    }
}

/*
 * Exception for MIME library failures. Both constructors read the MIME library's last error code;
 * the text comes either from the library's error string or from the wrapped exception's message,
 * so ex must not be null.
 */
using System;

namespace DSS.Mail.EMail
{
    sealed class SOLLATRAMailMimeException : SOLLATRAMailException
    {
        #region "コンストラクタ"

        public SOLLATRAMailMimeException(EnumDSSMailResult eErr, Exception ex)
            : base(eErr)
        {
            m_localerror = (int)GetLastError();
            m_errMessage = ex.Message;
        }

        public SOLLATRAMailMimeException(EnumDSSMailResult eErr)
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
            return Module1.MimeGetLastError();
        }
        #endregion
    }
}

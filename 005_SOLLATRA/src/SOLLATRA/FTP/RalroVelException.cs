/*
 * Carries an EnumRALROVELResult together with the FTP library's last error code and text, so
 * failures can be logged and returned as result codes. The one-argument constructor reads
 * FtpClient.GetLastError when it runs, so it must be built straight after the failing library
 * call. The two-argument form wraps a .NET exception and leaves the code at 0 and the text null.
 */
using System;
using DSS.FTP.SocketTools;

namespace DSS.FTP
{
    public class RalroVelException : Exception
    {
        uint m_localerror = 0;
        EnumRALROVELResult m_ErrType;
        string m_errMessage = null;

        public RalroVelException( EnumRALROVELResult eErr )
        {
            m_ErrType = eErr;
            m_localerror = FtpClient.GetLastError();

            System.Text.StringBuilder buffer = new System.Text.StringBuilder();
            buffer.Capacity = 256;
            // The library text is limited by the 256-character capacity passed as the buffer
            // length.
            FtpClient.GetErrorString( m_localerror, buffer, buffer.Capacity ); // エラーの原因を取得
            m_errMessage = buffer.ToString();
        }

        public RalroVelException( EnumRALROVELResult eErr, Exception ex )
            : base( eErr.ToString(), ex )
        {
            m_localerror = 0;
            m_ErrType = eErr;
        }

        public override string Message
        {
            get
            {
                // With library text, Message is the base message followed directly by "err:<type>
                // msg:[<text>]", with no separator between them.
                if ( m_errMessage == null )
                {
                    return base.Message;
                }

                System.Text.StringBuilder sb = new System.Text.StringBuilder( base.Message );
                sb.AppendFormat( "err:{0} msg:[{1}]", m_ErrType, m_errMessage );
                return sb.ToString();
            }
        }

        public uint LocalError
        {
            get { return m_localerror; }
        }

        public EnumRALROVELResult ErrType
        {
            get { return m_ErrType; }
        }

        public string GetLatestLibErrorText
        {
            get { return m_errMessage; }
        }
    }
}

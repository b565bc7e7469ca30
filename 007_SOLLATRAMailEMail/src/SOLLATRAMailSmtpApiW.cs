/*
 * Sends mail over SMTP through Module1. After initialize, connect and authenticate,
 * SmtpSendMessageW composes a MIME message from SendMailParams, attaches each file and sends it
 * over the stored m_hClient connection. Native failures become SOLLATRAMailSmtpException, except
 * that failures while composing or attaching become SOLLATRAMailMimeException.
 */
namespace DSS.Mail.EMail
{
    partial class SOLLATRAMailSmtpApi
    {
        /// <summary>SmtpInitialize</summary>
        public void SmtpInitializeW()
        {
            if (!Module1.SmtpInitialize())
            {
                throw new SOLLATRAMailSmtpException(EnumDSSMailResult.ESMTPDLLInitError);
            }
        }

        /// <summary>SMTP サーバに接続する</summary>
        public void SmtpConnectW(string hostName, uint port, enumSSLType eSSL_Type)
        {
            uint options = (eSSL_Type == enumSSLType.ESSL_SECURE_SSL) ? Module1.OptionSecure : 0;
            uint h = Module1.SmtpConnect(hostName, port, options);
            if (0xFFFFFFFF == h)
            {
                throw new SOLLATRAMailSmtpException(EnumDSSMailResult.ESMTPConnectError);
            }
            m_hClient = h;
        }

        /// <summary>SMTP 認証</summary>
        public void SmtpAuthenticateW(string userName, string password)
        {
            if (-1 == Module1.SmtpAuthenticate(m_hClient, userName, password))
            {
                throw new SOLLATRAMailSmtpException(EnumDSSMailResult.ESMTPEuthLoginError);
            }
        }

        /// <summary>MIME メッセージを作成して送信する（宛先は To, Cc, Bcc）</summary>
        public void SmtpSendMessageW(SendMailParams sendparam)
        {
            // Frees any message still held from an earlier fetch or send and leaves the sentinel,
            // because the composed handle is assigned directly below.
            SetMessageHandle(0xFFFFFFFF);
            // Only To and Cc go into the composed message; Bcc is added only to the envelope
            // recipients further down.
            m_hMessage = Module1.MimeComposeMessage(sendparam.From, sendparam.to.AddrsCSV(), sendparam.cc.AddrsCSV(),
                sendparam.subject, sendparam.text);
            if (0xFFFFFFFF == m_hMessage)
            {
                throw new SOLLATRAMailMimeException(EnumDSSMailResult.EMimeComposeMessageError);
            }
            foreach (string file in sendparam.Files)
            {
                if (-1 == Module1.MimeAttachFile(m_hMessage, file))
                {
                    throw new SOLLATRAMailMimeException(EnumDSSMailResult.EMimeSendAttachFileError);
                }
            }

            // The envelope recipients are To, Cc and Bcc in that order, sent as one
            // comma-separated list.
            MailAddresses recipients = new MailAddresses();
            recipients.Add(sendparam.to);
            recipients.Add(sendparam.cc);
            recipients.Add(sendparam.bcc);
            if (-1 == Module1.SmtpSendMessage(m_hClient, sendparam.From, recipients.AddrsCSV(), m_hMessage))
            {
                throw new SOLLATRAMailSmtpException(EnumDSSMailResult.ESmtpSendMessageError);
            }
        }
    }
}

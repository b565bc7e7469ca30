/*
 * Lists POP mail dated after lastDate in the same way as the IMAP version, but with no mailbox to
 * select. Every entry is filed under the fixed folder "inbox" and gets the POP UID string. Errors
 * are stored in m_error, logged and returned as their ErrType.
 */
using System;

namespace DSS.Mail.EMail
{
    public partial class SOLLATRAMailPop
    {
        /// <summary>IDSSMail lastDate より後の日付のメールを一覧に追加する</summary>
        public virtual EnumDSSMailResult Recvlist(ref RecvMailParamses recvparam, DateTime lastDate)
        {
            EnumDSSMailResult ret = EnumDSSMailResult.FC_MAIL_UNKNOWN_ERROR;
            try
            {
                int numMessages = m_api.PopGetMessageCount();
                for (int i = 1; i <= numMessages; i++)
                {
                    m_api.PopGetMessage(i);
                    RecvMailParams param = m_api.GetRecvMailParams();
                    // Messages dated exactly lastDate are skipped.
                    if (param.date > lastDate)
                    {
                        param.nMessageID = i;
                        // If the server gives no UID, this throws and the listing stops with an
                        // error.
                        param.UID = m_api.PopGetMessageUIDW((uint)i);
                        param.folder = "inbox";
                        recvparam.Add(param);
                    }
                }
                ret = EnumDSSMailResult.FC_MAIL_NORMAL_END;
            }
            catch (SOLLATRAMailException exdj)
            {
                ret = exdj.ErrType;
                m_error = exdj;
                m_logger.Error(this.ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), string.Format("MailFTP::{0}({1})", exdj.ErrType, exdj.LocalError), exdj);
            }
            return ret;
        }
    }
}

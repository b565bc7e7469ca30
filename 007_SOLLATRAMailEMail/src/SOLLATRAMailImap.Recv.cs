/*
 * Lists and manages mail in one IMAP folder, m_folderName, through m_api, and turns every
 * SOLLATRAMailException into an EnumDSSMailResult instead of letting it escape. Recvlist walks the
 * messages by sequence number and keeps only those dated after lastDate, recording each one's
 * number, UID and folder. Recvfile, Deletemail and GetMessageId later take such an entry and map
 * its UID back to a current message number, because sequence numbers can shift while UIDs stay
 * fixed. On failure every method stores the exception in m_error, logs it and returns its ErrType;
 * on success it returns FC_MAIL_NORMAL_END.
 */
using System;

namespace DSS.Mail.EMail
{
    public partial class SOLLATRAMailImap
    {
        /// <summary>IDSSMail lastDate より後の日付のメールを一覧に追加する</summary>
        public virtual EnumDSSMailResult Recvlist(ref RecvMailParamses recvparam, DateTime lastDate)
        {
            // Starts as the unknown error, so success is reported only after the whole loop has
            // run.
            EnumDSSMailResult ret = EnumDSSMailResult.FC_MAIL_UNKNOWN_ERROR;
            try
            {
                // The folder must be selected first, because the count and fetch calls act on the
                // selected mailbox.
                m_api.ImapSelectMailbox(m_folderName);
                int numMessages = m_api.ImapGetMessageCount();
                // Messages are numbered from 1, and an empty folder skips the loop but still ends
                // normally.
                for (int i = 1; i <= numMessages; i++)
                {
                    // Fetching makes this message the current one, which GetRecvMailParams then
                    // reads.
                    m_api.ImapGetMessage(i);
                    RecvMailParams param = m_api.GetRecvMailParams();
                    // The test is strictly later, so a message dated exactly lastDate is left out.
                    if (param.date > lastDate)
                    {
                        param.nMessageID = i;
                        param.imapUID = m_api.ImapGetMessageUID((uint)i);
                        param.folder = m_folderName;
                        // Entries added before a later failure stay in recvparam even though an
                        // error is returned.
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

        /// <summary>IDSSMail　添付ファイル要求に答える（UID でメッセージを探す）</summary>
        public virtual EnumDSSMailResult Recvfile(RecvMailParams message, RecvMailFile fileItem)
        {
            EnumDSSMailResult ret = EnumDSSMailResult.FC_MAIL_UNKNOWN_ERROR;
            try
            {
                // A result of 0 means the UID matched no message in the selected folder.
                int nMessageID = m_api.ImapGetMessageID(message.imapUID);
                if (nMessageID == 0)
                {
                    throw new SOLLATRAMailImapException(EnumDSSMailResult.EImapGetMessageError);
                }
                m_api.ImapGetMessage(nMessageID);
                // Fails when no attachment part is named exactly fileItem.FileName, or when saving
                // that part fails.
                if (!m_api.ExtractAttatchFile(fileItem.FilePath, fileItem.FileName))
                {
                    throw new SOLLATRAMailException(EnumDSSMailResult.EMimeRecvAttachFileError);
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

        /// <summary>IDSSMail　メール削除を行います（UID からメッセージ番号を求めて削除）</summary>
        public virtual EnumDSSMailResult Deletemail(RecvMailParams recvparam)
        {
            EnumDSSMailResult ret = EnumDSSMailResult.FC_MAIL_UNKNOWN_ERROR;
            try
            {
                m_api.ImapDeleteMessage(m_api.ImapGetMessageID(recvparam.imapUID));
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

        /// <summary>IDSSMail 削除する受信メールのメッセージ番号を UID から取得</summary>
        public virtual EnumDSSMailResult GetMessageId(RecvMailParams message, ref int messageId)
        {
            EnumDSSMailResult ret = EnumDSSMailResult.FC_MAIL_UNKNOWN_ERROR;
            try
            {
                // If an exception is thrown, messageId keeps the value the caller passed in.
                messageId = m_api.ImapGetMessageID(message.imapUID);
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

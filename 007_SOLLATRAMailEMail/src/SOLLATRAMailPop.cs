/*
 * Implements IDSSMail receive over POP3 on top of SOLLATRAMailPopApi. Connect creates a new api
 * object, then initializes, connects and logs in; the other calls use that object until Disconnect
 * closes the session, uninitializes the library and disposes the object. Library failures arrive
 * as SOLLATRAMailException, are kept in m_error for the error accessors and are returned as result
 * codes, and Connect rethrows other exceptions after cleanup. Messages are located by UID through
 * a scan of the mailbox, and Recvfile resets the POP session after every attempt.
 */
using System;
using System.Diagnostics;

using DSS.DSSLogger;


namespace DSS.Mail.EMail
{
    /// <summary>DSSMail Class</summary>
    public partial class SOLLATRAMailPop : IDSSMail
    {

        #region -コンストラクタ-
        /// <summary>
        /// Set by Connect and used by every later call, so Connect must come first.
        /// </summary>
        private SOLLATRAMailPopApi m_api;
        private IDssLog m_logger;
        public SOLLATRAMailPop(IDssLog log)
        {
            m_error = new SOLLATRAMailException();
            m_logger = log;
        }

        #endregion

        #region -構造-
        #endregion

        #region -フィールド-
        private SOLLATRAMailException m_error = new SOLLATRAMailException();

        #endregion
        public SOLLATRAMailPop()
        {
            // The parameterless constructor takes a file logger and logs its own creation as a
            // warning; m_error keeps its field initializer.
            m_logger = DSS.DSSLogger.LogManager.GetFileLogger(DSS.DSSLogger.ComponentType.DsCom10);
            m_logger.Warn(this.ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), this.ToString());
        }

        /// <summary>サーバーに接続</summary>
        public virtual EnumDSSMailResult Connect(EnumMailType eType, MailConnect connectparam)
        {
            EnumDSSMailResult ret = EnumDSSMailResult.FC_MAIL_UNKNOWN_ERROR;

            // A new api object is created on every Connect.
            m_api = new SOLLATRAMailPopApi();
            try
            {
                // Only FC_MAIL_POP is accepted; any other type ends as FC_MAIL_PARAM_ERROR.
                if (eType != EnumMailType.FC_MAIL_POP)
                {
                    throw new SOLLATRAMailException(EnumDSSMailResult.FC_MAIL_PARAM_ERROR);
                }
                m_api.PopInitializeW();
                m_api.PopConnectW(connectparam.hostName, connectparam.port, connectparam.eSSL_Type);
                m_api.PopLoginW(connectparam.userName, connectparam.password);

                ret = EnumDSSMailResult.FC_MAIL_NORMAL_END;
            }
            catch (SOLLATRAMailException exdj)
            {
                // On a library failure the session is closed but m_api is not disposed here;
                // Disconnect disposes it.
                m_api.PopDisconnect();
                ret = exdj.ErrType;
                m_error = exdj;
                m_logger.Error(this.ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), string.Format("MailFTP::{0}({1})", exdj.ErrType, exdj.LocalError), exdj);
            }
            catch (System.Exception)
            {
                m_api.PopDisconnect();
                //UsingだけだとClass->Disconnectで書き込みロックできないので
                //ここで解放リソースしたまま落ちて、つぎの動きができなくなる。
                //値が戻るまで生きてたら、.NETの世界でいうIDisposableが走って解放リソースするのが死ぬので。
                m_api?.Dispose();
                throw; //ここにかかるケースは特定の状態かつ、定形で想定されていないのため、リカバリーは実施しない
            }

            return ret;
        }


        /// <summary>IDSSMail Unintialize()</summary>
        public virtual EnumDSSMailResult Disconnect()
        {
            EnumDSSMailResult ret = EnumDSSMailResult.FC_MAIL_UNKNOWN_ERROR;

            try
            {
                // The session is disconnected before the library is uninitialized.
                m_api.PopDisconnect();

                m_api.PopUninitialize();

                ret = EnumDSSMailResult.FC_MAIL_NORMAL_END;
            }
            catch (SOLLATRAMailException exdj)
            {
                ret = exdj.ErrType;
                m_error = exdj;
                m_logger.Error(this.ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), string.Format("MailFTP::{0}({1})", exdj.ErrType, exdj.LocalError), exdj);
            }
            finally
            {
                // Dispose runs whether or not disconnecting succeeded.
                m_api?.Dispose();
            }
            return ret;
        }

        /// <summary>IDSSMail サポートしない</summary>
        public virtual EnumDSSMailResult Send(SendMailParams sendparam)
        {
            Trace.WriteLine("サポートしていません");
            Trace.WriteLine(sendparam);

            // Building SOLLATRAMailPopException reads the POP library's last error code and text
            // into m_error.
            SOLLATRAMailPopException dssex = new SOLLATRAMailPopException(EnumDSSMailResult.FC_MAIL_NO_SUPPORT);
            m_error = dssex;
            return dssex.ErrType;
        }

        /// <summary>IDSSMail</summary>
        public virtual EnumDSSMailResult Recvlist(string strFolder, ref RecvMailParamses raryRet, DateTime lastDate)
        {
            //popはファルダー変更無し
            Trace.WriteLine(strFolder);
            // POP has no folders, so strFolder only goes to the trace output.
            return Recvlist(ref raryRet, lastDate);
        }

        /// <summary>IDSSMail　添付ファイル要求に答える</summary>
        public virtual EnumDSSMailResult Recvfile(RecvMailParams message, RecvMailFile fileItem)
        {
            EnumDSSMailResult ret = EnumDSSMailResult.FC_MAIL_UNKNOWN_ERROR;

            try
            {
                // The message is fetched first, and the attachment is then extracted from it.
                m_api.PopGetMessage(message.nMessageID);

                bool r = m_api.ExtractAttatchFile(fileItem.FilePath, fileItem.FileName);
                if (!(r))
                {
                    // A false result from extraction becomes FC_MAIL_POP_FILE_SAVE.
                    throw new SOLLATRAMailException(EnumDSSMailResult.FC_MAIL_POP_FILE_SAVE);
                }
                ret = EnumDSSMailResult.FC_MAIL_NORMAL_END;
            }
            catch (SOLLATRAMailException exdj)
            {
                ret = exdj.ErrType;
                m_error = exdj;
                m_logger.Error(this.ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), string.Format("MailFTP::{0}({1})", exdj.ErrType, exdj.LocalError), exdj);
            }
            finally
            {
                // The reset runs after success, after a library failure and before any other
                // exception leaves the method.
                m_api.PopReset();
            }

            return ret;
        }
        /// <summary>IDSSMail　メール削除を行います</summary>
        public virtual EnumDSSMailResult Deletemail(RecvMailParams recvparam)
        {
            EnumDSSMailResult ret = EnumDSSMailResult.FC_MAIL_UNKNOWN_ERROR;
            try
            {
                // The message is found by UID first; an unknown UID deletes nothing and still
                // returns FC_MAIL_NORMAL_END.
                m_api.PopDeleteMessage(recvparam);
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


        /// <summary>IDSSMail 削除する受信メールのメッセージIDを取得</summary>
        public virtual EnumDSSMailResult GetMessageId(RecvMailParams message, ref int messageId)
        {
            EnumDSSMailResult ret = EnumDSSMailResult.FC_MAIL_UNKNOWN_ERROR;
            try
            {
                // messageId becomes 0 when no message has that UID, and the result is still
                // FC_MAIL_NORMAL_END.
                messageId = m_api.PopGetMessageID(message.UID);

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

        /// <summary>IDSSMail</summary>
        public virtual EnumDSSMailResult SearchList(ref string[] listProfile)
        {
            // No server call is made; the name is the lower-case "inbox".
            string[] tempSearchList = new string[] { "inbox" };
            listProfile = tempSearchList;

            return EnumDSSMailResult.FC_MAIL_NORMAL_END;

        }


        /// <summary>IDSSMail サポートしない</summary>
        public virtual EnumDSSMailResult Addrlist(AddressBook selectaddressbook, ref MailAddresses addrlist)
        {
            Trace.WriteLine("サポートしていません");
            Trace.WriteLine(selectaddressbook);
            Trace.WriteLine(addrlist);
            return Addrlist(ref addrlist);
        }

        /// <summary>IDSSMail  サポートしない</summary>
        public virtual EnumDSSMailResult Addrlist(ref MailAddresses addrlist)
        {
            Trace.WriteLine("サポートしていません");
            Trace.WriteLine(addrlist);
            SOLLATRAMailPopException dssex = new SOLLATRAMailPopException(EnumDSSMailResult.FC_MAIL_NO_SUPPORT);
            m_error = dssex;
            return dssex.ErrType;
        }



        /// <summary>IDSSMail サポートしない</summary>
        public virtual EnumDSSMailResult AddrBookList(ref AddressBook[] addrList)
        {

            Trace.WriteLine("サポートしていません");
            Trace.WriteLine(addrList);
            // The output is replaced with an empty array, while the Addrlist overloads leave
            // theirs unchanged.
            addrList = new AddressBook[] { };

            SOLLATRAMailPopException dssex = new SOLLATRAMailPopException(EnumDSSMailResult.FC_MAIL_NO_SUPPORT);
            m_error = dssex;

            return dssex.ErrType;
        }


        public virtual SOLLATRAMailException error()
        {
            return m_error;
        }

        public virtual int GetLatestLibErrorCode
        {
            // Returns the LocalError of the last recorded exception, or that of the default one.
            get { return this.m_error.LocalError; }
        }

        public virtual string GetLatestLibErrorText
        {
            get { return this.m_error.GetLatestLibErrorText; }
        }

        #region -ヘルパ-
        #endregion

    }
}

/*
 * Implements IDSSMail receive over IMAP on top of SOLLATRAMailImapApi. Connect creates a new api
 * object and runs initialize, connect, login and a folder-list call in that order, and it
 * disconnects and disposes the object on failure. Disconnect closes the session, uninitializes the
 * library and disposes the object in a finally block. Library failures are stored in m_error,
 * which Lasterror, error and the GetLatestLib properties read, and are returned as
 * EnumDSSMailResult codes; Connect rethrows any other exception. Send and the address book calls
 * only return FC_MAIL_NO_SUPPORT, and the folder list is fixed to INBOX.
 */
using System;
using System.Diagnostics;

namespace DSS.Mail.EMail
{
    /// <summary>DSSMail Class</summary>
    public partial class SOLLATRAMailImap : IDSSMail
    {

        #region -コンストラクタ-
        /// <summary>
        /// Set only by Connect, so Connect must run before Disconnect or any call that uses it.
        /// </summary>
        private SOLLATRAMailImapApi m_api;
        private DSS.DSSLogger.IDssLog m_logger;
        public SOLLATRAMailImap(DSS.DSSLogger.IDssLog log)
        {
            m_folderName = "INBOX";
            // A default exception is kept so the error accessors have something to read before any
            // failure.
            m_error = new SOLLATRAMailException();
            m_logger = log;
        }
        #endregion


        #region -フィールド-

        /// <summary>フォルダ名</summary>
        private string m_folderName = "INBOX";

        private SOLLATRAMailException m_error = new SOLLATRAMailException();
        #endregion

        public SOLLATRAMailImap()
        {
            // The parameterless constructor takes a file logger and logs its own creation as a
            // warning; m_folderName and m_error keep their field initializers.
            m_logger = DSS.DSSLogger.LogManager.GetFileLogger(DSS.DSSLogger.ComponentType.DsCom10);
            m_logger.Warn(this.ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), this.ToString());
        }

        /// <summary>サーバーに接続</summary>
        public virtual EnumDSSMailResult Connect(EnumMailType eType, MailConnect connectparam)
        {
            EnumDSSMailResult ret = EnumDSSMailResult.FC_MAIL_UNKNOWN_ERROR;

            // A new api object is created on every Connect, replacing any earlier one.
            m_api = new SOLLATRAMailImapApi();
            try
            {
                if (eType != EnumMailType.FC_MAIL_IMAP)
                {
                    throw new SOLLATRAMailException(EnumDSSMailResult.FC_MAIL_PARAM_ERROR);
                }

                // The library is initialized before connecting, and login needs the connected
                // session.
                m_api.ImapInitializeW();
                m_api.ImapConnectW(connectparam.hostName, connectparam.port, connectparam.eSSL_Type);
                m_api.ImapLoginW(connectparam.userName, connectparam.password);
                // The folder list itself is discarded; the call only has to succeed for the
                // session to count as usable.
                m_api.GetFolderList(); //接続できているかをCheck


                ret = EnumDSSMailResult.FC_MAIL_NORMAL_END;

            }
            catch (SOLLATRAMailException exdj)
            {
                // Disconnect also disposes m_api in its finally block, so on this path Dispose is
                // called twice on the same object.
                this.Disconnect();
                //UsingだけだとClass->Disconnectで書き込みロックできないので
                //ここで解放リソースしたまま落ちて、つぎの動きができなくなる。
                //値が戻るまで生きてたら、.NETの世界でいうIDisposableが走って解放リソースするのが死ぬので。
                m_api?.Dispose();
                // A library failure becomes the return value, and the exception is kept for the
                // error accessors.
                ret = exdj.ErrType;
                m_error = exdj;
                m_logger.Error(this.ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), string.Format("MailFTP::{0}({1})", exdj.ErrType, exdj.LocalError), exdj);
            }

            catch (System.Exception ex)
            {
                this.Disconnect();
                //UsingだけだとClass->Disconnectで書き込みロックできないので
                //ここで解放リソースしたまま落ちて、つぎの動きができなくなる。
                //値が戻るまで生きてたら、.NETの世界でいうIDisposableが走って解放リソースするのが死ぬので。
                m_api?.Dispose();
                // Any other exception is rethrown after cleanup, so the caller gets it instead of
                // a result code.
                throw; 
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
                m_api.ImapDisconnect();

                m_api.ImapUninitialize();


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
                // Dispose runs whether or not the disconnect succeeded.
                m_api?.Dispose();
            }
            return ret;
        }


        /// <summary>IDSSMail サポートしない</summary>
        public virtual EnumDSSMailResult Send(SendMailParams sendparam)
        {
            Trace.WriteLine("サポートしていません");
            Trace.WriteLine(sendparam);

            // Building SOLLATRAMailImapException reads the IMAP library's last error code and text
            // into m_error, even though no library call failed here.
            SOLLATRAMailImapException dssex = new SOLLATRAMailImapException(EnumDSSMailResult.FC_MAIL_NO_SUPPORT);
            m_error = dssex;
            return dssex.ErrType;
        }

        /// <summary>IDSSMail サポートしない</summary>
        public virtual EnumDSSMailResult Recvlist(string strFolder, ref RecvMailParamses raryRet, DateTime lastDate)
        {
            Trace.WriteLine("サポートしていません");
            Trace.WriteLine(strFolder);
            Trace.WriteLine(raryRet);
            Trace.WriteLine(lastDate);
            // The folder is only traced; the two-argument overload does the work, so every folder
            // name is handled the same way.
            return Recvlist(ref raryRet, lastDate);
        }



        /// <summary>IDSSMail</summary>
        public virtual EnumDSSMailResult SearchList(ref string[] listProfile)
        {
            EnumDSSMailResult ret = EnumDSSMailResult.FC_MAIL_UNKNOWN_ERROR;

            try
            {
                // No server call is made; the list is the single name INBOX.
                listProfile = new string[] { "INBOX" };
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


        /// <summary>IDSSMail サポートしない</summary>
        public virtual EnumDSSMailResult Addrlist(AddressBook selectaddressbook, ref MailAddresses addrlist)
        {
            Trace.WriteLine("サポートしていません");
            Trace.WriteLine(selectaddressbook);
            Trace.WriteLine(addrlist);
            // Delegates to the single-argument overload, which reports FC_MAIL_NO_SUPPORT.
            return Addrlist(ref addrlist);
        }

        /// <summary>IDSSMail サポートしない</summary>
        public virtual EnumDSSMailResult Addrlist(ref MailAddresses addrlist)
        {
            Trace.WriteLine("サポートしていません");
            Trace.WriteLine(addrlist);
            SOLLATRAMailImapException dssex = new SOLLATRAMailImapException(EnumDSSMailResult.FC_MAIL_NO_SUPPORT);
            m_error = dssex;
            return dssex.ErrType;
        }

        /// <summary>IDSSMail  サポートしない</summary>
        public virtual EnumDSSMailResult AddrBookList(ref AddressBook[] addrList)
        {

            Trace.WriteLine("サポートしていません");
            Trace.WriteLine(addrList);
            SOLLATRAMailImapException dssex = new SOLLATRAMailImapException(EnumDSSMailResult.FC_MAIL_NO_SUPPORT);
            m_error = dssex;
            return dssex.ErrType;
        }
        /// <summary>IDSSMail エラー例外取得</summary>
        public virtual int Lasterror()
        {
            // Returns the LocalError of the last recorded exception, or that of the default one if
            // nothing has failed.
            return m_error.LocalError;
        }

        public virtual SOLLATRAMailException error()
        {
            return m_error;
        }

        public virtual int GetLatestLibErrorCode
        {
            get { return this.m_error.LocalError; }
        }

        public virtual string GetLatestLibErrorText
        {
            get { return this.m_error.GetLatestLibErrorText; }
        }

    }
}

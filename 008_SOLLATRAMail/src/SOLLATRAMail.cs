/*
 * DSSMail is the single IDSSMail entry point: Connect picks a concrete library for the mail type,
 * and every later operation forwards to that library. Each public call wraps the forwarded call in
 * try/catch. Any exception becomes EnumDSSMailResult.EMAIL, is stored as a SOLLATRAMailException
 * in m_myError and is logged as fatal, so callers read results instead of catching. Calls must run
 * in the order Connect, then operations, then Disconnect, which drops the library. Until Connect
 * succeeds, m_mailLib is null and each forwarding call fails with EMAIL through a
 * NullReferenceException. error() reports the library's own error first and falls back to
 * m_myError.
 */
using System;
using System.Net.Mail;

using DSS.Mail.EMail;
using DSS.Mail.Mapi;
using DSS.Mail.Notes;
using DSS.Mail.GroupWise;
using DSS.DSSLogger;

namespace DSS.Mail
{
    public class DSSMail : IDSSMail
    {
        /// <summary>
        /// Holds the wrapper-level error from the last caught exception. Most operations set it to
        /// null when they start, so it describes only the latest call. error() returns it only when
        /// the library reports no nonzero error code.
        /// </summary>
        private SOLLATRAMailException m_myError = null;
        /// <summary>
        /// モードクラスを操作
        /// </summary>
        private IDSSMail m_mailLib;
        /// <summary>
        /// 処理中のメールの種類（初期値は不明とする）
        /// </summary>
        private EnumMailType m_eMailType = EnumMailType.NONE;
        /// <summary>
        /// ロガー
        /// </summary>
        private IDssLog m_logger = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DSSMail()
        {
            m_eMailType = EnumMailType.NONE;

            // If getting the logger fails, m_logger stays null and the failure is kept in
            // m_myError. Every later method then throws at its first m_logger.Info call inside its
            // own try and returns EMAIL. The catch blocks check m_logger for null so that logging
            // is skipped.
            try
            {
                m_logger = LogManager.GetFileLogger(ComponentType.MAIN_FORM);
                m_logger.Info(this.ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), this.ToString());
            }
            catch (Exception e)
            {
                m_myError = new SOLLATRAMailException(EnumDSSMailResult.EMAIL, "DSSMail Constractor Error " , e);
            }
        }

        /// <summary>
        /// 接続
        /// </summary>
        /// <param name="eType">接続するメールの種類</param>
        /// <returns>成功すれば OKを、それ以外の時はエラーコードを返却</returns>
        public EnumDSSMailResult Connect(EnumMailType eType, MailConnect connectparam)
        {
            // Unlike the other operations, Connect does not clear m_myError, so an earlier error
            // stays until an exception replaces it. A null connectparam throws here when userName
            // is read, before Init runs, and the result is EMAIL.
            EnumDSSMailResult eRes = EnumDSSMailResult.FAILED;

            try
            {
                m_logger.Info(this.ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), "Connect:" + eType.ToString() + ":" + connectparam.userName);

                //----------------------------------
                // クラス種類に応じて、クラスを生成
                eRes = Init(eType);
                //----------------------------------

                if (eRes == EnumDSSMailResult.OK)
                {
                    // m_mailLib.Connect is called only when Init returned OK. BAD_TYPE and
                    // OUT_OF_MEMORY from Init are returned unchanged, with no connection attempt.
                    eRes = m_mailLib.Connect(eType, connectparam);
                }

                m_logger.Info(this.ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), "Connect end");
            }
            catch (Exception e)
            {
                // m_eMailType in the message is the type Init recorded, or NONE if Init failed or
                // never ran.
                eRes = EnumDSSMailResult.EMAIL;
                m_myError = new SOLLATRAMailException(eRes, "DSSMail Connect Error " + m_eMailType, e);
                if (m_logger != null)
                {
                    m_logger.Fatal(this.ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), e);
                }
            }
            return eRes;
        }

        /// <summary>
        /// 切断
        /// </summary>
        /// <returns>成功すれば OKを、それ以外の時はエラーコードを返却</returns>
        public EnumDSSMailResult Disconnect()
        {
            EnumDSSMailResult eRes = EnumDSSMailResult.OK;

            m_myError = null;
            try
            {
                m_logger.Info(this.ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), "Disconnect");

                // Disconnecting with no library, either before Connect or after an earlier
                // Disconnect, is treated as success.
                if (m_mailLib == null)
                {
                    eRes = EnumDSSMailResult.OK;
                }
                else
                {
                    eRes = m_mailLib.Disconnect();
                }
                // Both fields are cleared even when the library's Disconnect returned an error
                // code. If that call throws instead, these lines are skipped and the old library
                // and type remain.
                m_mailLib = null;
                m_eMailType = EnumMailType.NONE;
            }
            catch (Exception e)
            {
                eRes = EnumDSSMailResult.EMAIL;
                m_myError = new SOLLATRAMailException(eRes, "DSSMail Disconnect Error " + m_eMailType, e);
                if (m_logger != null)
                {
                    m_logger.Fatal(this.ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), e);
                }
            }
            return eRes;

        }

        /// <summary>
        /// メール送信
        /// </summary>
        /// <param name="sendparam">送信するメールの情報</param>
        /// <returns>成功すれば OKを、それ以外の時はエラーコードを返却</returns>
        public EnumDSSMailResult Send(SendMailParams sendparam)
        {
            EnumDSSMailResult eRes = EnumDSSMailResult.OK;

            m_myError = null;
            try
            {
                m_logger.Info(this.ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), "Send");

                // A body counts as empty when it is null, "" or made only of CR, LF and space
                // characters. For example, "\r\n " trims to "" and counts as empty, while "\t" is
                // not trimmed and counts as text.
                bool bEmpty = false;
                string delChar = "\r\n" + " ";
                string text = sendparam.text;
                if (string.IsNullOrEmpty(text))
                {
                    bEmpty = true;
                }
                else if (string.IsNullOrEmpty(text.Trim(delChar.ToCharArray())))
                {
                    bEmpty = true;
                }
                // For an empty body, the names from sendparam.Files.FileNamesString() are appended
                // to whatever text was there, so "\r\n " becomes "\r\n " followed by the names.
                // For a null body, null plus the string yields just the names.
                if (bEmpty)
                {
                    sendparam.text += sendparam.Files.FileNamesString();
                }

                // The text change above is made before this call, so the library sends the body
                // with the appended file names.
                eRes = m_mailLib.Send(sendparam);
            }
            catch (Exception e)
            {
                eRes = EnumDSSMailResult.EMAIL;
                m_myError = new SOLLATRAMailException(eRes, "DSSMail Send Error " + m_eMailType, e);
                if (m_logger != null)
                {
                    m_logger.Fatal(this.ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), e);
                }
            }
            return eRes;

        }

        /// <summary>
        /// メールボックスの一覧取得
        /// </summary>
        /// <param name="listProfile">メールボックスの一覧</param>
        /// <returns>成功すれば OKを、それ以外の時はエラーコードを返却</returns>
        public EnumDSSMailResult SearchList(ref string[] listProfile)
        {
            EnumDSSMailResult eRes = EnumDSSMailResult.OK;

            m_myError = null;
            try
            {
                m_logger.Info(this.ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), "SearchList");
                // listProfile is passed by ref, and whatever the library assigns is what the
                // caller sees.
                eRes = m_mailLib.SearchList(ref listProfile);
            }
            catch (Exception e)
            {
                eRes = EnumDSSMailResult.EMAIL;
                m_myError = new SOLLATRAMailException(eRes, "DSSMail SearchList Error " + m_eMailType, e);
                if (m_logger != null)
                {
                    m_logger.Fatal(this.ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), e);
                }
            }

            return eRes;
        }

        /// <summary>
        /// メール一覧取得（ユーザ指定でメールの取り込みを行います）
        /// </summary>
        /// <param name="recvparam">取得するメールの一覧</param>
        /// <returns>成功すれば OKを、それ以外の時はエラーコードを返却</returns>
        public EnumDSSMailResult Recvlist(ref RecvMailParamses recvparam, DateTime lastTime)
        {
            EnumDSSMailResult eRes = EnumDSSMailResult.OK;

            m_myError = null;
            try
            {
                m_logger.Info(this.ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), "Recvlist");
                // Which messages count as newer than lastTime is decided by the connected library,
                // not by this wrapper.
                eRes = m_mailLib.Recvlist(ref recvparam, lastTime);
            }
            catch (Exception e)
            {
                eRes = EnumDSSMailResult.EMAIL;
                m_myError = new SOLLATRAMailException(eRes, "DSSMail Recvlist Error " + m_eMailType, e);
                if (m_logger != null)
                {
                    m_logger.Fatal(this.ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), e);
                }
            }

            return eRes;
        }

        /// <summary>
        /// メール一覧取得（ユーザ指定でメールの取り込みを行います）
        /// </summary>
        /// <param name="strFolder">データフォルダ</param>
        /// <param name="recvparam">取得するメールの一覧</param>
        /// <returns>成功すれば OKを、それ以外の時はエラーコードを返却</returns>
        public EnumDSSMailResult Recvlist(string strFolder, ref RecvMailParamses recvparam, DateTime lastTime)
        {
            EnumDSSMailResult eRes = EnumDSSMailResult.OK;

            m_myError = null;
            try
            {
                m_logger.Info(this.ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), "Recvlist");
                // Same as the other Recvlist, but strFolder is also passed to the library.
                eRes = m_mailLib.Recvlist(strFolder, ref recvparam, lastTime);
            }
            catch (Exception e)
            {
                eRes = EnumDSSMailResult.EMAIL;
                m_myError = new SOLLATRAMailException(eRes, "DSSMail Recvlist Error " + m_eMailType, e);
                if (m_logger != null)
                {
                    m_logger.Fatal(this.ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), e);
                }
            }

            return eRes;
        }


        /// <summary>
        /// メール添付ファイル取得
        /// </summary>
        /// <param name="message">取得するメール</param>
        /// <param name="fileItem">取得対象のファイル</param>
        /// <returns>成功すれば OKを、それ以外の時はエラーコードを返却</returns>
        public EnumDSSMailResult Recvfile(RecvMailParams message, RecvMailFile fileItem)
        {
            EnumDSSMailResult eRes = EnumDSSMailResult.OK;

            m_myError = null;
            try
            {
                m_logger.Info(this.ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), "Recvfile");
                // Where and how the attachment is stored is left to the library, using the given
                // message and fileItem.
                eRes = m_mailLib.Recvfile(message, fileItem);
            }
            catch (Exception e)
            {
                eRes = EnumDSSMailResult.EMAIL;
                m_myError = new SOLLATRAMailException(eRes, "DSSMail Recvfile Error " + m_eMailType, e);
                if (m_logger != null)
                {
                    m_logger.Fatal(this.ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), e);
                }
            }

            return eRes;
        }

        /// <summary>
        /// メッセージID取得(POP/IMAP)
        /// </summary>
        public EnumDSSMailResult GetMessageId(RecvMailParams recvparam, ref int messageId)
        {
            EnumDSSMailResult eRes = EnumDSSMailResult.OK;

            m_myError = null;
            try
            {
                m_logger.Info(this.ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), "GetMessageId");
                // Only valid when connected as POP or IMAP; for any other type the cast throws
                // InvalidCastException and EMAIL is returned.
                eRes = (m_mailLib is SOLLATRAMailImap) ? ((SOLLATRAMailImap)m_mailLib).GetMessageId(recvparam, ref messageId) : ((SOLLATRAMailPop)m_mailLib).GetMessageId(recvparam, ref messageId);
            }
            catch (Exception e)
            {
                eRes = EnumDSSMailResult.EMAIL;
                m_myError = new SOLLATRAMailException(eRes, "DSSMail Deletemail Error " + m_eMailType, e);
                if (m_logger != null)
                {
                    m_logger.Fatal(this.ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), e);
                }
            }

            return eRes;
        }

        /// <summary>
        /// メール削除
        /// </summary>
        /// <param name="recvparam">削除するメール情報</param>
        /// <returns>成功すれば OKを、それ以外の時はエラーコードを返却</returns>
        public EnumDSSMailResult Deletemail(RecvMailParams recvparam)
        {
            EnumDSSMailResult eRes = EnumDSSMailResult.OK;

            m_myError = null;
            try
            {
                m_logger.Info(this.ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), "Deletemail");
                // Deletion is forwarded as is, with no check on the mail type.
                eRes = m_mailLib.Deletemail(recvparam);
            }
            catch (Exception e)
            {
                eRes = EnumDSSMailResult.EMAIL;
                m_myError = new SOLLATRAMailException(eRes, "DSSMail Deletemail Error " + m_eMailType, e);
                if (m_logger != null)
                {
                    m_logger.Fatal(this.ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), e);
                }
            }

            return eRes;
        }

        /// <summary>
        /// アドレスリスト取得
        /// </summary>
        /// <param name="addrlist">取得したアドレスのリスト</param>
        /// <returns>成功すれば OKを、それ以外の時はエラーコードを返却</returns>
        public EnumDSSMailResult Addrlist(ref MailAddresses addrlist)
        {
            EnumDSSMailResult eRes = EnumDSSMailResult.OK;

            m_myError = null;
            try
            {
                m_logger.Info(this.ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), "Addrlist");
                // Fills addrlist from the library's default source.
                eRes = m_mailLib.Addrlist(ref addrlist);
            }
            catch (Exception e)
            {
                eRes = EnumDSSMailResult.EMAIL;
                m_myError = new SOLLATRAMailException(eRes, "DSSMail Addrlist Error " + m_eMailType, e);
                if (m_logger != null)
                {
                    m_logger.Fatal(this.ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), e);
                }
            }

            return eRes;

        }
        /// <summary>
        /// Overload of Addrlist that reads from the address book the caller chose, usually one of
        /// the books returned by AddrBookList. Errors are handled the same way as in the other
        /// Addrlist.
        /// </summary>
        public EnumDSSMailResult Addrlist(AddressBook selectaddressbook, ref MailAddresses addrlist)
        {
            EnumDSSMailResult eRes = EnumDSSMailResult.OK;

            m_myError = null;
            try
            {
                m_logger.Info(this.ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), "Addrlist");
                eRes = m_mailLib.Addrlist(selectaddressbook, ref addrlist);
            }
            catch (Exception e)
            {
                eRes = EnumDSSMailResult.EMAIL;
                m_myError = new SOLLATRAMailException(eRes, "DSSMail Addrlist Error " + m_eMailType, e);
                if (m_logger != null)
                {
                    m_logger.Fatal(this.ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), e);
                }
            }

            return eRes;

        }

        /// <summary>
        /// アドレス帳一覧取得
        /// </summary>
        /// <param name="addrList">取得したアドレス帳のリスト</param>
        /// <returns>成功すれば OKを、それ以外の時はエラーコードを返却</returns>
        public EnumDSSMailResult AddrBookList(ref AddressBook[] addrList)
        {
            EnumDSSMailResult eRes = EnumDSSMailResult.OK;

            m_myError = null;
            try
            {
                m_logger.Info(this.ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), "AddrBookList");
                // addrList is replaced by reference with the library's array of address books.
                eRes = m_mailLib.AddrBookList(ref addrList);
            }
            catch (Exception e)
            {
                eRes = EnumDSSMailResult.EMAIL;
                m_myError = new SOLLATRAMailException(eRes, "DSSMail AddrBookList Error " + m_eMailType, e);
                if (m_logger != null)
                {
                    m_logger.Fatal(this.ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), e);
                }
            }

            return eRes;
        }

        /// <summary>
        /// クラス内で発生した最終エラーコードを取得
        /// </summary>
        /// <returns>クラス内で発生した最終エラーコード</returns>
        public int Lasterror()
        {
            // -1 means no library error code could be read, for example before Connect or after
            // Disconnect, when m_mailLib is null. m_myError is not cleared first, so a failed read
            // overwrites it and a successful read leaves it as it was.
            int eRes = (int)-1;
            try
            {
                eRes = m_mailLib.GetLatestLibErrorCode;
            }
            catch (Exception e)
            {
                m_myError = new SOLLATRAMailException(EnumDSSMailResult.EMAIL, "DSSMail Lasterror Error " + m_eMailType, e);
                if (m_logger != null)
                {
                    m_logger.Fatal(this.ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), e);
                }
            }
            return eRes;
        }

        /// <summary>
        /// クラス内で発生した最終エラーコードを取得
        /// </summary>
        public int GetLatestLibErrorCode
        {
            get
            {
                // This property behaves the same as Lasterror(): it returns -1 and records
                // m_myError when no library is connected.
                int eRes = (int)-1;
                try
                {
                    eRes = m_mailLib.GetLatestLibErrorCode;
                }
                catch (Exception e)
                {
                    m_myError = new SOLLATRAMailException(EnumDSSMailResult.EMAIL, "DSSMail GetLatestLibErrorCode Error " + m_eMailType, e);
                    if (m_logger != null)
                    {
                        m_logger.Fatal(this.ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), e);
                    }
                }
                return eRes;
            }
        }
        /// <summary>
        /// Returns string.Empty when the library text can't be read, for example when no library is
        /// connected. The failure is recorded in m_myError.
        /// </summary>
        public string GetLatestLibErrorText
        {
            get
            {
                string eRes = string.Empty;
                try
                {
                    eRes = m_mailLib.GetLatestLibErrorText;
                }
                catch (Exception e)
                {
                    m_myError = new SOLLATRAMailException(EnumDSSMailResult.EMAIL, "DSSMail GetLatestLibErrorText Error " + m_eMailType, e);
                    if (m_logger != null)
                    {
                        m_logger.Fatal(this.ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), e);
                    }
                }
                return eRes;
            }
        }

        /// <summary>
        /// クラス内で発生した最終エラーを取得
        /// </summary>
        /// <returns>クラス内で発生した最終エラー</returns>
        public SOLLATRAMailException error()
        {
            SOLLATRAMailException ex = null;
            // The library's own error takes priority, but only when its error code is nonzero. A
            // code of 0 means the library has nothing to report, so the wrapper's error is used
            // instead.
            if (m_mailLib != null && m_mailLib.GetLatestLibErrorCode != 0)
            {
                ex = m_mailLib.error();
            }
            else if (m_myError != null)
            {
                // This covers the case where no library exists or the library reports code 0, but
                // a wrapper call caught an exception.
                ex = m_myError;
            }
            else
            {
                // When there is no error anywhere, a FAILED exception with a blank message and an
                // empty inner exception is returned, so callers never get null.
                ex = new SOLLATRAMailException(EnumDSSMailResult.FAILED, " ", new Exception());
            }
            return ex;
        }

        #region private method

        /// <summary>
        /// メールクラスの生成
        /// </summary>
        /// <param name="eType">生成するメールクラスの種類</param>
        /// <returns>生成成功時は OK、それ以外はエラーコードを返却</returns>
        private EnumDSSMailResult Init(EnumMailType eType)
        {
            EnumDSSMailResult eRes;

            try
            {
                // A null m_logger throws here, and the catch below turns that into OUT_OF_MEMORY
                // like any other exception.
                m_logger.Info(this.ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), eType.ToString());
                eRes = EnumDSSMailResult.OK;

                //--------------------------------
                // クラス種類に応じて、クラスを生成
                switch (eType)
                {
                    case EnumMailType.SMTP:
                        m_mailLib = CreateSMTP();
                        break;
                    case EnumMailType.POP:
                        m_mailLib = CreatePOP();
                        break;
                    case EnumMailType.IMAP:
                        m_mailLib = CreateIMAP();
                        break;
                    case EnumMailType.MAPIEX:
                        m_mailLib = CreateMAPIEx();
                        break;
                    case EnumMailType.MAPI:
                        m_mailLib = CreateMAPI();
                        break;
                    case EnumMailType.NOTES:
                        m_mailLib = CreateNOTES();
                        break;
                    case EnumMailType.GROUPWISE:
                        m_mailLib = CreateGROUPWISE();
                        break;
                    default:
                        // For an unsupported type, including NONE, no library is created and
                        // m_mailLib keeps its previous value. eType is still recorded as the
                        // current type after the switch, and Connect then skips the library call
                        // because the result is not OK.
                        eRes = EnumDSSMailResult.BAD_TYPE;
                        break;
                }
                //-----------------------------------------

                m_eMailType = eType;    // クラス情報を設定

            }
            catch (Exception e)
            {
                // Any exception during creation, including one from a library constructor, resets
                // both fields so that MailType reads NONE. It is then reported as OUT_OF_MEMORY,
                // whatever the actual cause was.
                m_eMailType = EnumMailType.NONE;    // 処理中のメールはなし
                m_mailLib = null;                   // クラス情報を Remove
                eRes = EnumDSSMailResult.OUT_OF_MEMORY;

                if (m_logger != null)
                {
                    m_logger.Fatal(this.ToString(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), e.ToString(), e);
                }

            }

            return eRes;
        }

        /// <summary>
        /// SMTP クラス生成
        /// </summary>
        /// <returns>生成したクラスのインスタンス</returns>
        private IDSSMail CreateSMTP()
        {
            // Each Create method passes m_logger to the library, so the wrapper and the library
            // write to the same file logger.
            return new SOLLATRAMailSmtp(m_logger);
        }
        /// <summary>
        /// POP クラス生成
        /// </summary>
        /// <returns>生成したクラスのインスタンス</returns>
        private IDSSMail CreatePOP()
        {
            return new SOLLATRAMailPop(m_logger);
        }
        /// <summary>
        /// IMAP クラス生成
        /// </summary>
        /// <returns>生成したクラスのインスタンス</returns>
        private IDSSMail CreateIMAP()
        {
            return new SOLLATRAMailImap(m_logger);
        }
        /// <summary>
        /// MAPI クラス生成
        /// </summary>
        /// <returns>生成したクラスのインスタンス</returns>
        private IDSSMail CreateMAPI()
        {
            return new TorleVik(m_logger);
        }
        /// <summary>
        /// MAPIEx クラス生成
        /// </summary>
        /// <returns>生成したクラスのインスタンス</returns>
        private IDSSMail CreateMAPIEx()
        {
            return new TorleVikA(m_logger);
        }
        /// <summary>
        /// NOTES クラス生成
        /// </summary>
        /// <returns>生成したクラスのインスタンス</returns>
        private IDSSMail CreateNOTES()
        {
            return new SOLLATRAMailNotes(m_logger);
        }
        /// <summary>
        /// GROUPWISE クラス生成
        /// </summary>
        /// <returns>生成したクラスのインスタンス</returns>
        private IDSSMail CreateGROUPWISE()
        {
            return new RenraNex(m_logger);
        }
        #endregion

        #region property
        /// <summary>
        /// 処理中のメールの種類を取得
        /// </summary>
        public EnumMailType MailType
        {
            // Reads NONE before Connect, after Disconnect or after a failed Init. After BAD_TYPE,
            // it reads the type that was requested.
            get { return m_eMailType; }
        }
        #endregion
    }

}

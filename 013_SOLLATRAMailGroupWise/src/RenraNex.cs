/*
 * Adapts the IDSSMail interface onto a RenraNexBody. Each public operation forwards to one body
 * call and returns MailOK if that call does not throw. A thrown SOLLATRAMailException is turned
 * into its EnumDSSMailResult code, logged, and kept in m_error, where the GetLatestLib properties
 * and error() read it later. Connect asks the body to create a session and Disconnect asks it to
 * delete one. Defining TRACE here makes the Trace.WriteLine calls in this file compile in, so the
 * folder and address-book arguments that the overloads otherwise ignore still reach any attached
 * trace listeners.
 */
#define TRACE

using System;

using DSS.DSSLogger;

namespace DSS.Mail.GroupWise
{
using System.Diagnostics;

	/// <summary>
	/// RenraNex
	/// </summary>
    public class RenraNex : IDSSMail
	{
        //for error
        private SOLLATRAMailException    m_error;

        /// <summary>
        /// Set only by the constructors. Every catch block and AddrBookList write through it, so
        /// both constructors must leave it non-null.
        /// </summary>
        IDssLog m_logger;
        /// <summary>
        /// The parameterless constructor relies on this initializer for its body. The logging
        /// constructor creates a second body and replaces this one.
        /// </summary>
        RenraNexBody        m_gwBody = new RenraNexBody();

        public RenraNex(IDssLog log)
        {
            m_gwBody = new RenraNexBody();

            m_logger = log;
        }


		/// <summary>
		/// 构造函数
		/// </summary>
		public RenraNex()
		{
            // Takes the file logger for the GroupWise component. Right after, it writes a warning
            // whose text is this constructor's own signature, so each use of this constructor
            // shows up in the log.
            m_logger = DSSLogger.LogManager.GetFileLogger(ComponentType.GroupWise); 
            m_logger.Warn(this.ToString(), System.Reflection.MethodInfo.GetCurrentMethod().ToString(), 
                (System.Reflection.MethodInfo.GetCurrentMethod()).ToString()); 
		}


        /// <summary>
        /// 连接（登录GroupWise）
        /// </summary>
        /// <param name="eType">邮件种类</param>
        /// <param name="connectparam">连接信息</param>
        /// <returns>静态枚举值</returns>
        public virtual EnumDSSMailResult Connect(EnumMailType eType, MailConnect connectparam)
        {
            // Stays MailOperateError only if the body call neither returns normally nor throws a
            // SOLLATRAMailException. Other exception types propagate, so this default is not
            // reached in practice.
            EnumDSSMailResult rst = EnumDSSMailResult.MailOperateError;

            try
            {
                // Only connectparam reaches the body. The eType argument is not used.
                m_gwBody.CreateSession(connectparam);

                rst = EnumDSSMailResult.MailOK;
            }
            catch (SOLLATRAMailException mailException)
            {
                // The caller gets the exception's own result code, not a generic failure. The same
                // exception is kept for the error accessors.
                rst = mailException.ErrType;

                m_error = mailException;
                // The message has the form MailFTP::ErrType(LocalError). All operations in this
                // class use the same prefix, so log entries do not show which backend failed
                // beyond the method name.
                m_logger.Error(this.ToString(),
                 System.Reflection.MethodInfo.GetCurrentMethod().ToString(),
                 string.Format("MailFTP::{0}({1})", mailException.ErrType, mailException.LocalError),
                 mailException);
            }

            return rst;
        } //Connect


        /// <summary>
        /// 删除邮件
        /// </summary>
        /// <param name="recvparam">邮件信息</param>
        /// <returns>静态枚举值</returns>
		public virtual EnumDSSMailResult Deletemail(RecvMailParams recvparam)
		{
            //finally value
            EnumDSSMailResult rst = EnumDSSMailResult.MailOperateError;

            // Only SOLLATRAMailException is turned into a result code. Any other exception type
            // propagates to the caller. The MailOperateError default is therefore returned only if
            // the body fails without throwing.
            try
            {
                m_gwBody.DeleteMail(recvparam);

                rst = EnumDSSMailResult.MailOK;
            }
            catch(SOLLATRAMailException mailException)
            {
                rst = mailException.ErrType;

                m_error = mailException;
                m_logger.Error(
                    this.ToString(),
                    System.Reflection.MethodInfo.GetCurrentMethod().ToString(),
                    string.Format("MailFTP::{0}({1})", mailException.ErrType, mailException.LocalError),
                    mailException);
            }

            return rst;
		}


        /// <summary>
        /// 断开连接
        /// </summary>
        /// <returns>静态枚举值</returns>
        public virtual EnumDSSMailResult Disconnect()
        {
            EnumDSSMailResult rst = EnumDSSMailResult.MailOperateError;

            try
            {
                // On success the result is MailOK. Any SOLLATRAMailException is logged and its
                // code returned, in the same pattern as the other operations.
                m_gwBody.DeleteSession();

                // 没有异常,返回MailOK
                rst = EnumDSSMailResult.MailOK;
            }
            catch (SOLLATRAMailException mailException)
            {
                rst = mailException.ErrType;

                m_error = mailException;
                m_logger.Error(this.ToString(),
                 System.Reflection.MethodInfo.GetCurrentMethod().ToString(),
                 string.Format("MailFTP::{0}({1})", mailException.ErrType, mailException.LocalError),
                 mailException);
            }

            return rst;
        }


        /// <summary>
        /// 发送邮件
        /// </summary>
        /// <param name="sendparam">邮件信息</param>
        /// <returns>静态枚举值</returns>
        public virtual EnumDSSMailResult Send(SendMailParams sendparam)
        {
            EnumDSSMailResult rst = EnumDSSMailResult.MailOperateError;

            try
            {
                // Any SOLLATRAMailException from the send is reported through the same
                // result-code-and-log pattern used by the other operations.
                m_gwBody.SendMail(sendparam);

                rst = EnumDSSMailResult.MailOK;
            }
            catch (SOLLATRAMailException mailException)
            {
                rst = mailException.ErrType;

                m_error = mailException;
                m_logger.Error(this.ToString(),
                 System.Reflection.MethodInfo.GetCurrentMethod().ToString(),
                 string.Format("MailFTP::{0}({1})", mailException.ErrType, mailException.LocalError),
                 mailException);
            }

            return rst;
        } //Send


        /// <summary>
        /// 接收邮件列表
        /// </summary>
        /// <param name="strFolder">文件夹</param>
        /// <param name="raryRet">邮件列表</param>
        /// <param name="lastDate">起始日期</param>
        /// <returns>静态枚举值</returns>
        public virtual EnumDSSMailResult Recvlist(string strFolder, ref RecvMailParamses raryRet, DateTime lastDate)
        {
            // The folder name is only traced. The mail list is always gathered by the folder-less
            // overload below.
            Trace.WriteLine(strFolder);

            return Recvlist(ref raryRet, lastDate);
        } //Recvlist


        /// <summary>
        /// 接收邮件列表
        /// </summary>
        /// <param name="recvparam">邮件列表</param>
        /// <param name="lastDate">起始日期</param>
        /// <returns>静态枚举值</returns>
        public virtual EnumDSSMailResult Recvlist(ref RecvMailParamses recvparam, DateTime lastDate)
        {
            EnumDSSMailResult rst = EnumDSSMailResult.MailOperateError;

            try
            {
                // Cleared before fetching, so entries from an earlier call never mix with new
                // ones. If the fetch throws, the list holds whatever the body added before
                // failing.
                recvparam.Clear();

                m_gwBody.RecvMailFromAll(ref recvparam, lastDate);

                rst = EnumDSSMailResult.MailOK;
            }
            catch (SOLLATRAMailException mailException)
            {
                rst = mailException.ErrType;

                m_error = mailException;
                m_logger.Error(this.ToString(),
                 System.Reflection.MethodInfo.GetCurrentMethod().ToString(),
                 string.Format("MailFTP::{0}({1})", mailException.ErrType, mailException.LocalError),
                 mailException);
            }

            return rst;
        } //Recvlist


        /// <summary>
        /// 提取邮件附件
        /// </summary>
        /// <param name="message">邮件信息</param>
        /// <param name="fileItem">附件信息</param>
        /// <returns>静态枚举值</returns>
        public virtual EnumDSSMailResult Recvfile(RecvMailParams message, RecvMailFile fileItem)
        {
            EnumDSSMailResult rst = EnumDSSMailResult.MailOperateError;

            try
            {
                // The body takes fileItem by ref, but this method receives it by value. If the
                // body assigns a new object, the caller does not see it; the caller sees only
                // changes made to the object it passed in.
                m_gwBody.RecvMailExtractFile(message, ref fileItem);

                rst = EnumDSSMailResult.MailOK;
            }
            catch (SOLLATRAMailException mailException)
            {
                rst = mailException.ErrType;

                m_error = mailException;
                m_logger.Error(this.ToString(),
                 System.Reflection.MethodInfo.GetCurrentMethod().ToString(),
                 string.Format("MailFTP::{0}({1})", mailException.ErrType, mailException.LocalError),
                 mailException);
            }

            return rst;
        } //Recvfile


        /// <summary>
        /// 获取用户email地址簿
        /// </summary>
        /// <returns>静态枚举值</returns>
        public virtual EnumDSSMailResult Addrlist(AddressBook selectaddressbook, ref MailAddresses addrlist)
        {
            // The chosen address book is only traced. The result always comes from the single book
            // returned by GetAddressBook.
            Trace.WriteLine(selectaddressbook);

            return Addrlist(ref addrlist);

        } //Addrlist


        /// <summary>
        /// 获取用户email地址簿
        /// </summary>
        /// <returns>静态枚举值</returns>
        public virtual EnumDSSMailResult Addrlist(ref MailAddresses addrlist)
        {
            EnumDSSMailResult rst = EnumDSSMailResult.MailOperateError;

            try
            {
                // addrlist is assigned only when GetAddressBook returns. On an exception, the
                // caller's previous value is left unchanged.
                addrlist = m_gwBody.GetAddressBook();

                // 没有异常,返回MailOK
                rst = EnumDSSMailResult.MailOK;
            }
            catch (SOLLATRAMailException mailException)
            {
                rst = mailException.ErrType;
                
                m_error = mailException;
                m_logger.Error(this.ToString(),
                 System.Reflection.MethodInfo.GetCurrentMethod().ToString(),
                 string.Format("MailFTP::{0}({1})", mailException.ErrType, mailException.LocalError),
                 mailException);
            }


            return rst;
        } //Addrlist


        /// <summary>
        /// Returns the upper 16 bits of hr as an int. For example, 0x80070005 shifted right by 16
        /// is 0x8007, and masking keeps 0x8007, so the result is 32775.
        /// </summary>
        protected int HrValue(uint hr)
        {
            return (int)(((hr) >> 16) & 0x0000ffff);
        }//HrValue


        /// <summary>
        /// 最近一次错误的错误码
        /// </summary>
        public virtual int GetLatestLibErrorCode
        {
            get
            {
                // Reads the last stored exception. A successful call does not reset m_error, so
                // this value can come from an earlier operation.
                return m_error.LocalError;
            }
        }


        /// <summary>
        /// 最近一次错误的错误信息
        /// </summary>
        public virtual string GetLatestLibErrorText
        {
            get
            {
                // Like the error code, this text reflects the most recent recorded failure, not
                // necessarily the latest call.
                return m_error.GetLatestLibErrorText;
            }
        }


        /// <summary>
        /// 最近一次错误
        /// </summary>
        public virtual SOLLATRAMailException error()
        {
            // Returns the same object the two properties above read from, or null if no failure
            // has been recorded yet.
            return m_error;
        }


        public virtual EnumDSSMailResult SearchList(ref string[] listProfile)
        {
            // Does not contact the body. It always returns a one-element array containing "dummy"
            // and reports MailOK.
            listProfile = new string[1];
            listProfile[0] = "dummy";

            return EnumDSSMailResult.MailOK;
        } //SearchList


        /// <summary>
        /// 枚举用户email地址簿
        /// </summary>
        public virtual EnumDSSMailResult AddrBookList(ref AddressBook[] addrList)
        {
            // Returns an empty array and then records a failure. After this call, the error
            // accessors report MailUnknowError even if earlier operations succeeded.
            addrList = new AddressBook[0];

            SOLLATRAMailGWException gwException = new SOLLATRAMailGWException(EnumDSSMailResult.MailUnknowError);
            m_error = gwException;

            // The result is the MailUnknowError code passed to the exception above, so callers
            // always see that code from this method.
            return gwException.ErrType;
        } //AddrBookList

	} //class RenraNex
} //namespace

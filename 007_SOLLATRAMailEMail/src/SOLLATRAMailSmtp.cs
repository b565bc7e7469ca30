/*
 * Adapts SMTP sending to the IDSSMail interface by handing each call to SOLLATRAMailSmtpApi, while
 * every receive, delete, address-book and profile method just returns NOTSUPPORT. Calls must go in
 * order: Connect builds a new api object, then initializes, connects and optionally authenticates
 * it; Send uses that object; Disconnect closes it and disposes it. Library failures of type
 * SOLLATRAMailException become result codes, are logged, and are kept in m_error for the two error
 * properties. Any other exception leaves Connect only after the api is released.
 */
using System;

using Reflection = System.Reflection;
using DSS.DSSLogger;

namespace DSS.Mail.EMail
{
	public class SOLLATRAMailSmtp : IDSSMail
	{
		/// <summary>
		/// Created only in Connect, so Send and Disconnect need Connect to have run first.
		/// </summary>
		private SOLLATRAMailSmtpApi m_api;
		/// <summary>
		/// Holds the most recent failure; it is set in both constructors and only ever replaced
		/// with a new instance, so it is never null.
		/// </summary>
		private SOLLATRAMailException m_error;
		private IDssLog m_logger;

		public SOLLATRAMailSmtp(IDssLog log)
		{
			m_logger = log;//ロガーの設定
			m_error = new SOLLATRAMailException();//エラーのインスタンスを作成
		}

		public SOLLATRAMailSmtp()
		{
			//エラークラスの宣言
			m_error = new SOLLATRAMailException();
			//ログクラスの作成
			m_logger = LogManager.GetFileLogger(ComponentType.MailSmtp);
			// This constructor picks its own file logger for the MailSmtp component and records a
			// warning each time it runs.
			m_logger.Warn(ToString(), Reflection.MethodBase.GetCurrentMethod().ToString(), this.ToString());
		}

		#region IDSSMail メンバ

		/// <summary>
		/// DLLを利用した接続
		/// </summary>
		public virtual EnumDSSMailResult Connect(EnumMailType eType, MailConnect connectparam)
		{
			// Always true, so the comparison below authenticates only when isSMTPAuth is true.
			bool bSsl = true;

			//戻り値を初期化
			EnumDSSMailResult rtn = EnumDSSMailResult.ERR_UNKNOWN;

			//DLLの作成
			m_api = new SOLLATRAMailSmtpApi();

			//処理
			try
			{
				//プロトコルの判断
				if (eType != EnumMailType.SMTP)
				{
					// Thrown inside the try, so the catch below disconnects and disposes the
					// unused api and returns ERR_TYPE.
					throw new SOLLATRAMailException(EnumDSSMailResult.ERR_TYPE);
				}
				//初期化
				m_api.SmtpInitializeW();

				//接続
				m_api.SmtpConnectW(connectparam.hostName,
					connectparam.port, connectparam.eSSL_Type);

				//SMTP認証が真の時、認証を行う。
				if (bSsl == connectparam.isSMTPAuth)
				{
					// Runs after SmtpConnectW, because authentication needs the open connection.
					m_api.SmtpAuthenticateW(connectparam.userName,
						connectparam.password);
				}
				//処理終了の合図
				rtn = EnumDSSMailResult.SUCCEEDED_SUCCESS;
			}
			catch(SOLLATRAMailException e)
			{
				//切断
				m_api.SmtpDisconnect();
				//メモリ解放
				m_api.Dispose();

				//ログ情報の格納
				rtn = e.ErrType;
				// Replacing the stored error means GetLatestLibErrorCode now reports this connect
				// failure.
				m_error = e;

				//ログの残留
				m_logger.Error(ToString(), Reflection.MethodBase.GetCurrentMethod().ToString(),
					String.Format("MailFTP::{0}({1})", e.ErrType, e.LocalError), e);
			}
			catch
			{
				// Other exception types also release the api before they reach the caller
				// unchanged.
				m_api.SmtpDisconnect();
				m_api.Dispose();
				throw;
			}
			//終了
			return rtn;
		}

		/// <summary>
		/// 切断
		/// </summary>
		public virtual EnumDSSMailResult Disconnect()
		{
			//戻り値を初期化
			EnumDSSMailResult rtn = EnumDSSMailResult.ERR_UNKNOWN;
			//処理
			try
			{
				// After a disconnect the disposed api is not reused; sending again needs a new
				// Connect, which creates a fresh one.
				m_api.SmtpDisconnect();
				//処理終了の合図
				rtn = EnumDSSMailResult.SUCCEEDED_SUCCESS;
			}
			catch(SOLLATRAMailException e)
			{
				//ログ情報の格納
				rtn = e.ErrType;
				m_error = e;
				//ログの残留
				m_logger.Error(ToString(), Reflection.MethodBase.GetCurrentMethod().ToString(),
					String.Format("MailFTP::{0}({1})", e.ErrType, e.LocalError), e);
			}
			finally 
			{
				//メモリ解放
				if (m_api != null)
				{
					// Runs even when the disconnect fails, so the library resources are released
					// either way.
					m_api.Dispose();
				}
			}
			//終了
			return rtn;
		}

		/// <summary>
		/// メール送信（添付ファイル付き）
		/// </summary>
		public virtual EnumDSSMailResult Send(SendMailParams sendparam)
		{
			//戻り値を初期化
			EnumDSSMailResult rtn = EnumDSSMailResult.ERR_UNKNOWN;
			try
			{
				// Exceptions other than SOLLATRAMailException are not caught here and reach the
				// caller.
				m_api.SmtpSendMessageW(sendparam);
				//処理終了の合図
				rtn = EnumDSSMailResult.SUCCEEDED_SUCCESS;
			}
			catch(SOLLATRAMailException e)
			{
				// The library's own error type is returned instead of ERR_UNKNOWN, so callers can
				// tell failure causes apart.
				rtn = e.ErrType;
				m_error = e;
				m_logger.Error(ToString(), Reflection.MethodBase.GetCurrentMethod().ToString(),
					String.Format("MailFTP::{0}({1})", e.ErrType, e.LocalError), e);
			}
			return rtn;
		}

		/// <summary>
		/// 受信一覧取得。フォルダ指定付き。
		/// </summary>
		public virtual EnumDSSMailResult Recvlist(string strFolder,
			ref RecvMailParamses raryRet, DateTime lastDate)
		{
			// The folder is only traced; the result comes from the overload without a folder,
			// which always returns NOTSUPPORT.
			System.Diagnostics.Trace.WriteLine(strFolder);
			return Recvlist(ref raryRet, lastDate);
		}

		/// <summary>
		/// 受信一覧取得。
		/// </summary>
		public virtual EnumDSSMailResult Recvlist(ref RecvMailParamses recvparam, DateTime lastDate)
		{
			//サポートしていません。
			System.Diagnostics.Trace.WriteLine("サポートしていません");
			System.Diagnostics.Trace.WriteLine(recvparam);
			System.Diagnostics.Trace.WriteLine(lastDate);
			// The exception is stored but never thrown; its ErrType becomes the return value.
			SOLLATRAMailSmtpException e = new SOLLATRAMailSmtpException(EnumDSSMailResult.NOTSUPPORT);
			m_error = e;
			//戻り値
			return e.ErrType;
		}

		/// <summary>
		/// メール受取(file)
		/// </summary>
		public virtual EnumDSSMailResult Recvfile(RecvMailParams message, RecvMailFile fileItem)
		{
			//サポートしていません。
			System.Diagnostics.Trace.WriteLine("サポートしていません");
			System.Diagnostics.Trace.WriteLine(message);
			System.Diagnostics.Trace.WriteLine(fileItem);
			SOLLATRAMailSmtpException e = new SOLLATRAMailSmtpException(EnumDSSMailResult.NOTSUPPORT);
			m_error = e;
			//戻り値
			return e.ErrType;
		}

		/// <summary>
		/// メール削除
		/// </summary>
		public virtual EnumDSSMailResult Deletemail(RecvMailParams recvparam)
		{
			//サポートしていません。
			System.Diagnostics.Trace.WriteLine("サポートしていません");
			System.Diagnostics.Trace.WriteLine(recvparam);
			SOLLATRAMailSmtpException e = new SOLLATRAMailSmtpException(EnumDSSMailResult.NOTSUPPORT);
			m_error = e;
			//戻り値
			return e.ErrType;
		}

		/// <summary>
		/// アドレス一覧
		/// </summary>
		public virtual EnumDSSMailResult Addrlist(AddressBook selectaddressbook,
			ref MailAddresses addrlist)
		{
			// The chosen address book is ignored beyond tracing; the call falls through to the
			// unsupported overload.
			System.Diagnostics.Trace.WriteLine(selectaddressbook);
			return Addrlist(ref addrlist);
		}

		/// <summary>
		/// アドレス一覧
		/// </summary>
		public virtual EnumDSSMailResult Addrlist(ref MailAddresses addrlist)
		{
			//サポートしていません。
			System.Diagnostics.Trace.WriteLine("サポートしていません");
			System.Diagnostics.Trace.WriteLine(addrlist);
			SOLLATRAMailSmtpException e = new SOLLATRAMailSmtpException(EnumDSSMailResult.NOTSUPPORT);
			// Storing NOTSUPPORT makes the error properties describe this call rather than an
			// earlier send failure.
			m_error = e;
			//戻り値
			return e.ErrType;
		}

		/// <summary>
		/// プロファイル名の一覧を取得。
		/// </summary>
		public virtual EnumDSSMailResult SearchList(ref string[] listProfile)
		{
			//サポートしていません。
			System.Diagnostics.Trace.WriteLine("サポートしていません");
			System.Diagnostics.Trace.WriteLine(listProfile);
			SOLLATRAMailSmtpException e = new SOLLATRAMailSmtpException(EnumDSSMailResult.NOTSUPPORT);
			m_error = e;
			//戻り値
			return e.ErrType;
		}

		/// <summary>
		/// アドレス帳をす全て取得
		/// </summary>
		public virtual EnumDSSMailResult AddrBookList(ref AddressBook[] addrList)
		{
			//サポートしていません。
			System.Diagnostics.Trace.WriteLine("サポートしていません");
			System.Diagnostics.Trace.WriteLine(addrList);
			SOLLATRAMailSmtpException e = new SOLLATRAMailSmtpException(EnumDSSMailResult.NOTSUPPORT);
			m_error = e;
			//戻り値
			return e.ErrType;
		}

		/// <summary>
		/// Reads the library code of whichever failure was stored last; before any failure it comes
		/// from the default exception.
		/// </summary>
		public virtual int GetLatestLibErrorCode
		{
			get
			{
				return m_error.LocalError;
			}
		}

		public virtual String GetLatestLibErrorText
		{
			get
			{
				return m_error.GetLatestLibErrorText;
			}
		}

		/// <summary>
		/// Gives callers the stored exception itself, including its ErrType and LocalError.
		/// </summary>
		public virtual SOLLATRAMailException error()
		{
			return m_error;
		}

		#endregion
	}
}

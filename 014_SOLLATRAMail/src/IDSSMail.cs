using System;

namespace SOLLATRA.Mail
{
	/// <summary>
	/// SOLLATRA.Mail インターフェースを定義します、
	/// </summary>
	public interface IDSSMail
	{
		///
		///  DSSMAPIサーバー接続
		/// @param eType 種類のアドレス帳/送受信サーバ
		/// @param connectparam IP PortSSL のパラメータ
		/// @retval  SOLLATRA.Mail.EnumSOLLATRAMailResult
		///
		EnumSOLLATRAMailResult Connect(EnumMailType eType,  MailConnect connectparam );

		///
		///  DSSMAPIサーバー切断
		/// @retval  SOLLATRA.Mail.EnumSOLLATRAMailResult
		///
		EnumSOLLATRAMailResult Disconnect();
		///
		///　DSSMAPIサーバー送信
		///  @param sendparam 送信パラメータ
		/// @retval  SOLLATRA.Mail.EnumSOLLATRAMailResult
		EnumSOLLATRAMailResult Send(SendMailParams sendparam );
		///DSSMAPIサーバー検索
		/// \fn Recvlist(ref RecvMailParamses recvparam, System.DateTime lastDate)
		/// \param[in ,out] recvparam 受信パラメータ
		/// \param[in] lastDate 送信日時
		/// \retval  SOLLATRA.Mail.EnumSOLLATRAMailResult
		EnumSOLLATRAMailResult Recvlist(ref RecvMailParamses recvparam, System.DateTime lastDate);
		/// <summary>
		/// Same as the overload above, but searching the folder named by recvFolder.
		/// </summary>
		EnumSOLLATRAMailResult Recvlist(string recvFolder, ref RecvMailParamses recvparam, System.DateTime lastDate);
		///DSSMAPIサーバー検索
		/// \fn Recvfile(RecvMailParams message, SOLLATRA.Mail.RecvMailFile file )
		/// \param[in] message 受信メール
		/// \param[in,out] file 添付ファイル
		/// \retval  SOLLATRA.Mail.EnumSOLLATRAMailResult
		EnumSOLLATRAMailResult Recvfile(RecvMailParams message, RecvMailFile file );
		/// DSSMAPIサーバー検索
		/// \fn Deletemail( RecvMailParams recvparam )
		/// \param[in] recvparam 受信メール
		/// \retval  SOLLATRA.Mail.EnumSOLLATRAMailResult
		EnumSOLLATRAMailResult Deletemail( RecvMailParams recvparam );
		/// DSSMAPIサーバー検索
		/// \fn Addrlist( ref MailAddresses addrlist ) 
		/// \param[in : ,out] addrlist アドレス帳内のアドレスリスト
		/// \retval  SOLLATRA.Mail.EnumSOLLATRAMailResult
		EnumSOLLATRAMailResult Addrlist( ref MailAddresses addrlist );
		/// DSSMAPIサーバー検索
		/// \fn Addrlist( AddressBook selectaddressbook, ref MailAddresses addrlist ) 
		/// \param[,in] selectaddressbook 選択したアドレス帳表示名
		/// \param[,out] addrlist アドレス帳内のアドレスリスト
		/// \retval  SOLLATRA.Mail.EnumSOLLATRAMailResult
		EnumSOLLATRAMailResult Addrlist( AddressBook selectaddressbook, ref MailAddresses addrlist );
		///DSSMAPI アドレス帳取得
		///\fn AddrBookList( ref AddressBook[] addrList )
		///\param[in,out] addrList アドレス帳表示名リスト
		///\retval  SOLLATRA.Mail.EnumSOLLATRAMailResult
		EnumSOLLATRAMailResult AddrBookList( ref AddressBook[] addrList );

		/// <summary>
		/// Fills listProfile through ref, so the array may be replaced rather than written into.
		/// </summary>
		EnumSOLLATRAMailResult SearchList( ref string[] listProfile);

		/// <summary>
		/// Holds the last error code of the underlying library, apart from the
		/// EnumSOLLATRAMailResult returned by each call.
		/// </summary>
		int GetLatestLibErrorCode { get; }

		/// <summary>
		/// The library's error text, matching SOLLATRAMailException.GetLatestLibErrorText.
		/// </summary>
		string GetLatestLibErrorText {get;}

		/// SOLLATRAMailサーバー検索　発生例外
		/// \fn error()
		SOLLATRAMailException error();
		

    }
	///
	/// Outlook　アドレス帳ダイアログ表示機能
	public interface IDSSMailShowAddressDlg
	{
		///
		///  アドレス帳ダイアログ表示
		/// @param hWnd メインハンドル
		/// @param caption アドレス帳タイトル
		/// @param raddrlistTo 送信先アドレス
		/// @retval  SOLLATRA.Mail.EnumSOLLATRAMailResult
		EnumSOLLATRAMailResult ShowAddressBook(uint hWnd, string caption, ref MailAddresses raddrlistTo);
		///
		///  アドレス帳ダイアログ表示
		/// @param hWnd メインハンドル
		/// @param caption アドレス帳タイトル
		/// @param raddrlistTo 送信先アドレス
		/// @param raddrlistCc Cc送信先アドレス
		/// @param raddrlistBcc Bcc送信先アドレス
		/// @retval  SOLLATRA.Mail.EnumSOLLATRAMailResult
		EnumSOLLATRAMailResult ShowAddressBook(uint hWnd, string caption, ref MailAddresses raddrlistTo, ref MailAddresses raddrlistCc, ref MailAddresses raddrlistBcc);

		///
		///  DSSMAPIサーバー接続
		/// @param eType 種類のアドレス帳/送受信サーバ
		/// @param connectparam IP PortSSL のパラメータ
		/// @retval  SOLLATRA.Mail.EnumSOLLATRAMailResult
		///
		EnumSOLLATRAMailResult Connect(EnumMailType eType,  MailConnect connectparam );

		///
		///  DSSMAPIサーバー切断
		/// @retval  SOLLATRA.Mail.EnumSOLLATRAMailResult
		///
		EnumSOLLATRAMailResult Disconnect();

	}
}

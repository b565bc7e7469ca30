using System;

namespace DSS.Mail
{
	/// <summary>
	/// DSS.Mail インターフェースを定義します、
	/// </summary>
	public interface IDSSMail
	{
		///
		///  DSSMAPIサーバー接続
		/// @param eType 種類のアドレス帳/送受信サーバ
		/// @param connectparam IP PortSSL のパラメータ
		/// @retval  DSS.Mail.EnumDSSMailResult
		///
		EnumDSSMailResult Connect(EnumMailType eType,  MailConnect connectparam );

		///
		///  DSSMAPIサーバー切断
		/// @retval  DSS.Mail.EnumDSSMailResult
		///
		EnumDSSMailResult Disconnect();
		///
		///　DSSMAPIサーバー送信
		///  @param sendparam 送信パラメータ
		/// @retval  DSS.Mail.EnumDSSMailResult
		EnumDSSMailResult Send(SendMailParams sendparam );
		///DSSMAPIサーバー検索
		/// \fn Recvlist(ref RecvMailParamses recvparam, System.DateTime lastDate)
		/// \param[in ,out] recvparam 受信パラメータ
		/// \param[in] lastDate 送信日時
		/// \retval  DSS.Mail.EnumDSSMailResult
		EnumDSSMailResult Recvlist(ref RecvMailParamses recvparam, System.DateTime lastDate);
		/// <summary>
		/// Same as the overload above, but searching the folder named by recvFolder.
		/// </summary>
		EnumDSSMailResult Recvlist(string recvFolder, ref RecvMailParamses recvparam, System.DateTime lastDate);
		///DSSMAPIサーバー検索
		/// \fn Recvfile(RecvMailParams message, DSS.Mail.RecvMailFile file )
		/// \param[in] message 受信メール
		/// \param[in,out] file 添付ファイル
		/// \retval  DSS.Mail.EnumDSSMailResult
		EnumDSSMailResult Recvfile(RecvMailParams message, RecvMailFile file );
		/// DSSMAPIサーバー検索
		/// \fn Deletemail( RecvMailParams recvparam )
		/// \param[in] recvparam 受信メール
		/// \retval  DSS.Mail.EnumDSSMailResult
		EnumDSSMailResult Deletemail( RecvMailParams recvparam );
		/// DSSMAPIサーバー検索
		/// \fn Addrlist( ref MailAddresses addrlist ) 
		/// \param[in : ,out] addrlist アドレス帳内のアドレスリスト
		/// \retval  DSS.Mail.EnumDSSMailResult
		EnumDSSMailResult Addrlist( ref MailAddresses addrlist );
		/// DSSMAPIサーバー検索
		/// \fn Addrlist( AddressBook selectaddressbook, ref MailAddresses addrlist ) 
		/// \param[,in] selectaddressbook 選択したアドレス帳表示名
		/// \param[,out] addrlist アドレス帳内のアドレスリスト
		/// \retval  DSS.Mail.EnumDSSMailResult
		EnumDSSMailResult Addrlist( AddressBook selectaddressbook, ref MailAddresses addrlist );
		///DSSMAPI アドレス帳取得
		///\fn AddrBookList( ref AddressBook[] addrList )
		///\param[in,out] addrList アドレス帳表示名リスト
		///\retval  DSS.Mail.EnumDSSMailResult
		EnumDSSMailResult AddrBookList( ref AddressBook[] addrList );

		/// <summary>
		/// Fills listProfile through ref, so the array may be replaced rather than written into.
		/// </summary>
		EnumDSSMailResult SearchList( ref string[] listProfile);

		/// <summary>
		/// Holds the last error code of the underlying library, apart from the
		/// EnumDSSMailResult returned by each call.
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
		/// @retval  DSS.Mail.EnumDSSMailResult
		EnumDSSMailResult ShowAddressBook(uint hWnd, string caption, ref MailAddresses raddrlistTo);
		///
		///  アドレス帳ダイアログ表示
		/// @param hWnd メインハンドル
		/// @param caption アドレス帳タイトル
		/// @param raddrlistTo 送信先アドレス
		/// @param raddrlistCc Cc送信先アドレス
		/// @param raddrlistBcc Bcc送信先アドレス
		/// @retval  DSS.Mail.EnumDSSMailResult
		EnumDSSMailResult ShowAddressBook(uint hWnd, string caption, ref MailAddresses raddrlistTo, ref MailAddresses raddrlistCc, ref MailAddresses raddrlistBcc);

		///
		///  DSSMAPIサーバー接続
		/// @param eType 種類のアドレス帳/送受信サーバ
		/// @param connectparam IP PortSSL のパラメータ
		/// @retval  DSS.Mail.EnumDSSMailResult
		///
		EnumDSSMailResult Connect(EnumMailType eType,  MailConnect connectparam );

		///
		///  DSSMAPIサーバー切断
		/// @retval  DSS.Mail.EnumDSSMailResult
		///
		EnumDSSMailResult Disconnect();

	}
}

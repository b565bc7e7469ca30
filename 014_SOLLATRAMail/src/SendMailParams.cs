using System;
using System.Collections;  //for CollectionBase

namespace DSS.Mail
{
	/// <summary>
	/// メール送信情報を保持します。
	/// </summary>
	public class SendMailParams
	{
		/// <summary>

		/// 差出人メールアドレス
		/// </summary>
		public string	From;		// 差出人メールアドレス
		/// <summary>
        /// 送信先先のメール
        /// </summary>
        public MailAddresses to;
		/// <summary>
        /// Cc先のメール
        /// </summary>
        public MailAddresses cc;
		/// <summary>
        ///  Bcc先のメールアドレス
        /// </summary>
        public MailAddresses bcc;
		/// <summary>
        /// メール subject

        /// </summary>
        public string	subject;
		/// <summary>
        /// メール body テキスト
        /// </summary>
        public string	text;
		/// <summary>
        /// 添付ファイル群
        /// </summary>
        public AttachFileNames Files;
		/// <summary>
        /// クラスの新しいインスタンスを初期化します。
        /// </summary>
        public SendMailParams()
		{
			// The collections start empty, never null, so callers can Add at once and ToString can
			// read Count.
			to = new MailAddresses();
			cc = new MailAddresses();
			bcc = new MailAddresses();
			Files = new AttachFileNames();
		}
		public override string ToString()
		{
			// The body is written as the literal TEXT rather than its content, which keeps long
			// bodies out of the string.
			string strret = String.Format(
				"{{SendMailParams:\"{0}\",{1},{2},{3},\"{4}\",{5},{6}}}",
				this.From, this.to, this.cc, this.bcc, this.subject, "TEXT", Files);
			return strret;
		}
		
	}
}

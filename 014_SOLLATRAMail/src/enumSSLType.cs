namespace DSS.Mail
{
	/// <summary>
	/// 認証プロトコル
	/// </summary>
	public enum enumSSLType
	{
		/// <summary>
		/// SSL通信不可能
		/// </summary>
		ESSL_NoUse,
		/// <summary>
		/// SSL通信SECURE_SSL
		/// </summary>
		ESSL_SECURE_SSL,

		/// <summary>
		/// 各層での呼び名（同じ値の別名）
		/// </summary>
		SSL_DISABLE = ESSL_NoUse,
		NONE = ESSL_NoUse,
		SSL_STARTTLS = ESSL_SECURE_SSL,
		REQUIRED = ESSL_SECURE_SSL,
	}
}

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
		ESSL_SECURE_SSL
	}
}

namespace DSS.Mail
{
	/// <summary>
	/// メールの種類
	/// </summary>
	public enum EnumMailType
	{
		/// <summary>
		///  送信のみ
		/// </summary>
		ESMTP,
		/// <summary>
		/// 受信のみ
		/// </summary>
		EPOP,
		/// <summary>
		/// 受信のみ
		/// </summary>
		EIMAP,
		/// <summary>
		/// 送受信
		/// </summary>
		ENotes,
		/// <summary>
		///送受信
		/// </summary>
		EMAPI,	
		/// <summary>
		///送受信
		/// </summary>
		EOutlook,	
		/// <summary>
		/// 送受信
		/// </summary>
		EGroupWise,	
		/// <summary>
		/// 未利用
		/// </summary>
		ENoUse,

		/// <summary>
		/// Exchange（Web / Web Services / WebDAV）：実装クラスなし
		/// </summary>
		Exchange_Web,
		Exchange_WebServices,
		Exchange_WebDAV,

		/// <summary>
		/// 各層での呼び名（同じ値の別名）
		/// </summary>
		SMTP = ESMTP, DMAILTYPE_SMTP = ESMTP,
		POP = EPOP, FC_MAIL_POP = EPOP, DMAILTYPE_POP = EPOP,
		IMAP = EIMAP, FC_MAIL_IMAP = EIMAP, DMAILTYPE_IMAP = EIMAP,
		NOTES = ENotes, DMAILTYPE_NOTES = ENotes,
		MAPI = EMAPI, DMAILTYPE_MAPI = EMAPI,
		MAPIEX = EOutlook, DMAILTYPE_OTHOOK = EOutlook, Exchange_MAPI = EOutlook,
		GROUPWISE = EGroupWise, DMAILTYPE_IMAP4 = EGroupWise,
		NONE = ENoUse, DMAILTYPE_NOT = ENoUse,
	}

}

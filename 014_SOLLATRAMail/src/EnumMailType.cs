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
	}

}

namespace DSS.CommonGUILib
{
	/// <summary>
	/// 用語集(Glossary)の確認メッセージID
	/// </summary>
	public enum MessageTag
	{
		/// <summary>警告</summary>
		MessageBoxCaption_Attention = 2784,
		/// <summary>{0} は {1} です (文書化中)</summary>
		Q_Scan_In_Transcriptionist = 9110,
		/// <summary>データの整合性が取れなくなる可能性があります。続けますか</summary>
		Q_Data_Integrity = 9111,
		/// <summary>{0} は {1} が文書化中です。編集しますか</summary>
		Q_Scan_Identify = 9112
	}
}

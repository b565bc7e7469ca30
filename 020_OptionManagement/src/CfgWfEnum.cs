namespace OptionManagement
{
	/// <summary>
	/// メールプロファイルのプロトコル (CfgMfEmailProfile.uiProtocol、Protocol と同じ番号)
	/// </summary>
	public enum CfgMailProtocol : uint
	{
		SMTP = Protocol.POP3SMTP,
		MAPI = Protocol.ExtendedMAPI,
		LOTUSNOTES = Protocol.Notes
	}

	/// <summary>
	/// 作成者ルールの送信元の種類 (CfgWfAuthorRuleDetail.uiSenderType)
	/// </summary>
	public enum CfgWfAcceptType : uint
	{
		EMAIL = 1,
		FTP = 2
	}

	/// <summary>
	/// 作成者ルールの自動実行 (CfgWfAuthorRuleDetail.uiAutomatic、0以外で実行)
	/// </summary>
	public enum CfgWfAutomatic : uint
	{
		NOTUSE = 0,
		USE = 1
	}

	/// <summary>
	/// 文書化開始時にワープロを開くか (CfgWfTransctiption.uiOpenWordProcessor)
	/// </summary>
	public enum CfgWfOpenWordProcessor : uint
	{
		NONE = 0,
		OPEN = 1
	}

	/// <summary>
	/// ワープロの開き方 (CfgWfTransctiption.uiOpenWordProcessorValue)
	/// </summary>
	public enum CfgWfOpenWordProcessorValue : uint
	{
		APP = 0,
		TEMPLATE = 1
	}

	/// <summary>
	/// 自動振り分け機能の有効/無効 (CfgWfAutoCollection.uiAutomaticCollectionActivateAutomaticCollectionFunction)
	/// </summary>
	public enum WF_AUTOMATIC_COLLECTION_FUNCTIONALITY : uint
	{
		WF_AUTOMATIC_COLLECTION_FUNCTIONALITY_DISABLED = 0,
		WF_AUTOMATIC_COLLECTION_FUNCTIONALITY_ENABLED = 1
	}

	/// <summary>
	/// 自動振り分け先 (CfgWfAutoCollection.uiAutomaticCollectionFunctionValue: 1 完了フォルダ、2 作成者ルール)
	/// </summary>
	public enum WF_LINK_RULE : uint
	{
		WF_LINK_RULE_FINISHED = 1,
		WF_LINK_RULE_USERID = 2
	}
}

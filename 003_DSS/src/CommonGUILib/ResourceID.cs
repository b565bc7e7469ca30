namespace DSS.CommonGUILib
{
	/// <summary>
	/// 用語集(Glossary)のメッセージID: フォルダ操作
	/// </summary>
	public enum ResourceID
	{
		/// <summary>ネットワークフォルダにアクセスできません (アクセス拒否)</summary>
		FLDOP_NODIRECTORY_NETWORK_ACCESSDENIED_MSG = 9113,
		/// <summary>ネットワークフォルダに接続できませんでした</summary>
		FLDOP_CANNOT_CONNECT_NETWORK_AGAIN_TITLE = 9114
	}
}

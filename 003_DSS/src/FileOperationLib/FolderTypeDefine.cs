namespace DSS.FileOperationLib
{
	/// <summary>
	/// オプション(CfgFdFolder.uiType)のフォルダ種別番号。
	/// 口述モジュール(DM)は 1～19、文書化モジュール(TM)は 101～124 (名前の末尾 2 と Document*)。
	/// </summary>
	internal enum FolderTypeDefine : uint
	{
		CfgFolderDictationTray = 1,
		CfgFolderDownloadTray = 2,
		CfgFolderFolderA = 3,
		CfgFolderFolderB = 4,
		CfgFolderFolderC = 5,
		CfgFolderFolderD = 6,
		CfgFolderFolderE = 7,
		CfgFolderFolderF = 8,
		CfgFolderFolderG = 9,
		CfgFolderRecordingTray = 10,
		/// <summary>送信箱</summary>
		CfgFolderOutboxSent = 11,
		CfgFolderOutboxEmail = 12,
		CfgFolderOutboxFTP = 13,
		/// <summary>送信済み</summary>
		CfgFolderOutboxLog = 14,
		CfgFolderFinishedFiles = 15,
		CfgFolderBackup = 16,
		/// <summary>ごみ箱</summary>
		CfgFolderReceivedFiles = 17,
		CfgDocumentTray = 18,
		CfgMyDocument = 19,

		CfgFolderDictationTray2 = 101,
		CfgFolderDownloadTray2 = 102,
		CfgFolderFolderA2 = 103,
		CfgFolderFolderB2 = 104,
		CfgFolderFolderC2 = 105,
		CfgFolderFolderD2 = 106,
		CfgFolderFolderE2 = 107,
		CfgFolderFolderF2 = 108,
		CfgFolderFolderG2 = 109,
		CfgFolderDictationInbox2 = 110,
		CfgFolderOutboxSent2 = 111,
		CfgFolderOutboxEmail2 = 112,
		CfgFolderOutboxFTP2 = 113,
		/// <summary>転送済み</summary>
		CfgFolderOutboxLog2 = 114,
		CfgFolderFinishedFiles2 = 115,
		CfgFolderBackup2 = 116,
		CfgFolderRecycleBox2 = 117,
		CfgFolderTranscriptionistTray2 = 118,
		CfgDocumentTray2 = 119,
		CfgMyDocument2 = 120,
		CfgDocumentOutbox = 121,
		CfgDocumentEMail = 122,
		CfgDocumentFTP = 123,
		/// <summary>文書の送信済み</summary>
		CfgDocumentOutboxLog = 124
	}
}

/*
 * Numbers each folder kind as the uint stored for a folder option, so a stored number casts
 * straight to a member. The first set and the second set pair up by an offset: most add 200, as
 * DictationTray 1 becomes DictationTray2 201, but folders A to G add 100, as FolderA 3 becomes
 * FolderA2 103.
 */
namespace DSS.FileOperationLib
{
	/// <summary>
	/// オプション(CfgFdFolder.uiType)のフォルダ種別番号。
	/// 口述モジュール(DM)は 1～19、文書化モジュール(TM)は 201～224 (名前の末尾 2 と Document*)、ただしフォルダ A～G は 103～109。
	/// 101～124 の他の番号は FolderManageInfo の固定名 (トランスコード用フォルダ) が取る。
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

		CfgFolderDictationTray2 = 201,
		CfgFolderDownloadTray2 = 202,
		/// <summary>
		/// Range tests such as value &gt;= 201 miss these seven members.
		/// </summary>
		CfgFolderFolderA2 = 103,
		CfgFolderFolderB2 = 104,
		CfgFolderFolderC2 = 105,
		CfgFolderFolderD2 = 106,
		CfgFolderFolderE2 = 107,
		CfgFolderFolderF2 = 108,
		CfgFolderFolderG2 = 109,
		CfgFolderDictationInbox2 = 210,
		CfgFolderOutboxSent2 = 211,
		CfgFolderOutboxEmail2 = 212,
		CfgFolderOutboxFTP2 = 213,
		/// <summary>転送済み</summary>
		CfgFolderOutboxLog2 = 214,
		CfgFolderFinishedFiles2 = 215,
		CfgFolderBackup2 = 216,
		CfgFolderRecycleBox2 = 217,
		CfgFolderTranscriptionistTray2 = 218,
		CfgDocumentTray2 = 219,
		CfgMyDocument2 = 220,
		CfgDocumentOutbox = 221,
		CfgDocumentEMail = 222,
		CfgDocumentFTP = 223,
		/// <summary>文書の送信済み</summary>
		CfgDocumentOutboxLog = 224
	}
}

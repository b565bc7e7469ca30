using System;

namespace DSS.Mail
{
	/// <summary>
	/// 動作結果
	/// </summary>
	public enum EnumDSSMailResult : uint
	{
		/// <summary>
		/// 正常
		/// </summary>
		EnumEMailNormal = 0,

		/// <summary>
		/// 初期化エラー メモリー確保失敗
		/// </summary>
		EInitFailMemory = 0xEF000001,

		/// <summary>
		/// パラメータエラー
		/// </summary>
		EParamError = 0xEF000002,
		/// <summary>
		/// パラメータインスタンスエラー
		/// </summary>
		EParamInstanceError = 0xEF000003,
		/// <summary>
		/// インスタンスがありません
		/// </summary>
		EInstanceError = 0xEF000004,
		/// <summary>
		/// Exception による異常
		/// </summary>
		EExceptionError = 0xEF000005,
		/// <summary>
		/// Notesのみ（未サポート）
		/// </summary>
		NotSupport = 0xEF000006,
		/// <summary>
		/// 原因不明のエラー
		/// </summary>
		EMailUnkownError = 0xEF000007,

		/// <summary>
		/// ＭＡＰＩＤＬＬロードエラー
		/// </summary>
		EMAPIDllLoadError = 0xE6000010,
		/// <summary>
		/// ＭＡＰＩＤＬＬ初期化エラー
		/// </summary>
		EMAPIDLLInitError = 0xE6000020,
		/// <summary>
		/// ＭＡＰＩログオンエラー
		/// </summary>
		EMAPIDLLLogonError = 0xE6000030,
		/// <summary>
		/// ＭＡＰＩメール送信エラー
		/// </summary>
		EMAPISendError  = 0xE6000040,
		/// <summary>
		/// ＭＡＰＩメールアドレス取得エラー
		/// </summary>
		EMAPIGetAddrError   = 0xE6000050,
		/// <summary>
		/// ＭＡＰＩメール受信エラー
		/// </summary>
		EMAPIRecvError  = 0xE6000060,
		/// <summary>
		/// ＭＡＰＩ添付ファイル受信エラー
		/// </summary>
		EMAPIRecvFileError  = 0xE6000070,
		/// <summary>
		/// ＭＡＰＩアドレスブックオープンエラー
		/// </summary>
		EMAPIOpenAddressBookError   = 0xE6000080,
		/// <summary>
		/// ＭＡＰＩGetSpoolerStatusエラー
		/// </summary>
		EMAPIGetSpoolerStatusError = 0xE6000090,
		/// <summary>
		/// ＭＡＰＩOpenIPMSubtreeエラー
		/// </summary>
		EMAPIOpenIPMSubtreeError = 0xE60000A0,
		/// <summary>
		/// ＭＡＰＩOpenMsgStoreエラー
		/// </summary>
		EMAPIOpenMsgStoreError = 0xE60000A1,
		/// <summary>
		/// ＭＡＰＩCreateMessageエラー
		/// </summary>
		EMAPICreateMessageError = 0xE60000B0,
		/// <summary>
		/// ＭＡＰＩSetPropsエラー
		/// </summary>
		EMAPISetPropsError = 0xE60000C0,
		/// <summary>
		/// ＭＡＰＩModifyRecipientsエラー
		/// </summary>
		EMAPIModifyRecipientsError = 0xE60000D0,
		/// <summary>
		/// ＭＡＰＩOpenEntryエラー
		/// </summary>
		EMAPIOpenEntryError = 0xE60000E0,
		/// <summary>
		/// ＭＡＰＩSubmitMessageエラー
		/// </summary>
		EMAPISubmitMessageError = 0xE60000F0,
		/// <summary>
		/// ＭＡＰＩOpenPropertyエラー
		/// </summary>
		EMAPIOpenPropertyError = 0xE6000100,
		/// <summary>
		/// ＭＡＰＩSetColumnsエラー
		/// </summary>
		EMAPISetColumnsError = 0xE6000110,
		/// <summary>
		/// ＭＡＰＩRecvListエラー
		/// </summary>
		EMAPIRecvListError = 0xE6000120,
		/// <summary>
		/// ＭＡＰＩExtractAttachエラー
		/// </summary>
		EMAPIRecvFileExtractAttachError = 0xE6000130,
		/// <summary>
		/// ＭＡＰＩDeleteMailエラー
		/// </summary>
		EMAPIDeleteMailError = 0xE6000140,
		/// <summary>
		/// ＭＡＰＩGetAddrListエラー
		/// </summary>
		EMAPIGetAddrListError = 0xE6000150,
		/// <summary>
		/// ＭＡＰＩSendMailSetAttachFileエラー
		/// </summary>
		EMAPISendMailSetAttachFileError = 0xE6000160,
		/// <summary>
		/// ＭＡＰＩAllocateBufferエラー
		/// </summary>
		EMAPIAllocateBufferError = 0xE6000170,
		/// <summary>
		/// ＭＡＰＩGetProfileNameListエラー
		/// </summary>
		EMAPIGetProfileNameListError = 0xE6000180,
		/// <summary>
		/// Outlook 外部送受信が正しく設定されていません
		/// </summary>
		EMAPIOutlookSendRecvError = 0xE6000190,
		/// <summary>
		/// Outlook GetHierarchyTableエラー
		/// </summary>
		EMAPIGetHierarchyTableError = 0xE60001A0,
		/// <summary>
		/// Outlook HrQueryAllRowsエラー
		/// </summary>
		EMAPIHrQueryAllRowsError = 0xE60001B0,
		/// <summary>
		/// MAPI例外エラー
		/// </summary>
		EMAPIExceptionError = 0xE60001C0,


		/// <summary>
		/// ＳＭＴＰＤＬＬ初期化関数（CoCreateInstance）エラー
		/// </summary>
		ESMTPDLLInitError = 0xE3001010,
		/// <summary>
		/// ＳＭＴＰ　AUTH  LOGIN エラー
		/// </summary>
		ESMTPEuthLoginError = 0xE3001020,
		/// <summary>
		/// ＳＭＴＰ サーバー  接続エラー
		/// </summary>
		ESMTPConnectError = 0xE3001030,
		/// <summary>
		/// ＳＭＴＰ メール送信 エラー
		/// </summary>
		ESmtpSendMessageError = 0xE3001040,


		/// <summary>
		/// ＭＩＭＥ メッセージ作成エラー
		/// </summary>
		EMimeComposeMessageError = 0xE3002010,
		/// <summary>
		/// ＭＩＭＥ 添付ファイル追加エラー
		/// </summary>
		EMimeSendAttachFileError = 0xE3002020,
		/// <summary>
		/// ＭＩＭＥ 添付ファイル取得エラー
		/// </summary>
		EMimeRecvAttachFileError = 0xE3002030,
		/// <summary>
		/// ＭＩＭＥ メッセージファイル取得エラー
		/// </summary>
		EMimeExportMessageExError = 0xE3002040,
		/// <summary>
		/// ＭＩＭＥ メールアドレス取得エラー
		/// </summary>
		EMimeEnumMessageRecipientsError = 0xE3002050,
		/// <summary>
		/// ＭＩＭＥ メッセージヘッダー作成エラー
		/// </summary>
		EMimeSetMessageHeaderError = 0xE3002060,
		/// <summary>
		///  ＭＩＭＥ初期化関数（CoCreateInstance）エラー
		/// </summary>
		EMimeDLLInitError = 0xE3002070,
		/// <summary>
		/// ＭＩＭＥ メール作成 エラー
		/// </summary>
		EMimeCreateMessageError = 0xE3002080,
		/// <summary>
		/// ＭＩＭＥ メールテキスト取得 エラー
		/// </summary>
		EMimeGetMessageTextError = 0xE3002090,
		/// <summary>
		/// ＭＩＭＥ メールファイルＢＵＦＦＥＲ解析エラー
		/// </summary>
		EMimeParseBufferError = 0xE30020A0,


		/// <summary>
		/// ＰＯＰ初期化関数（CoCreateInstance）エラー
		/// </summary>
		EPopDLLInitError = 0xE3003010,
		/// <summary>
		///  メール内リストエラー
		/// </summary>
		EPopGetMessageUIDError = 0xE3003020,
		/// <summary>
		/// ＰＯＰ サーバー接続エラー
		/// </summary>
		EPopConnectError = 0xE3003030,
		/// <summary>
		/// ＰＯＰ ＬＯＧＩＮ エラー
		/// </summary>
		EPopLoginError = 0xE3003040,
		/// <summary>
		/// ＰＯＰ メール数取得エラー
		/// </summary>
		EPopGetMessageCountError = 0xE3003050,
		/// <summary>
		///  ＰＯＰ メール削除エラー
		/// </summary>
		EPopDeleteMessageError = 0xE3003060,
		/// <summary>
		///  ＰＯＰ メール取得エラー
		/// </summary>
		EPopGetMessageError = 0xE3003070,
		/// <summary>
		/// ＰＯＰ GetMessagePartCount エラー
		/// </summary>
		EPopGetMessagePartCountError = 0xE3003080,



		/// <summary>
		/// ＩＭＡＰ初期化関数（CoCreateInstance）エラー
		/// </summary>
		EImapDLLInitError = 0xE3004010,
		/// <summary>
		/// ＩＭＡＰ サーバー接続エラー
		/// </summary>
		EImapConnectError = 0xE3004020,
		/// <summary>
		/// ＩＭＡＰ ＬＯＧＩＮ エラー
		/// </summary>
		EImapLoginError = 0xE3004030,
		/// <summary>
		/// ＩＭＡＰ メールフォルダー選択エラー
		/// </summary>
		EImapSelectMailboxError = 0xE3004040,
		/// <summary>
		/// ＩＭＡＰ メール取得エラー
		/// </summary>
		EImapGetMessageError = 0xE3004050,
		/// <summary>
		/// ＩＭＡＰ メール削除エラー
		/// </summary>
		EImapDeleteMessageError = 0xE3004060,
		/// <summary>
		/// ＩＭＡＰ メールIJIDリスト取得エラー
		/// </summary>
		EImapGetMessageUIDError = 0xE3004070,
		/// <summary>
		/// ＩＭＡＰ メールFJAQ[ŽæŸ¥[
		/// </summary>
		EImapGetMessageFlagsError = 0xE3004080,

		/// <summary>
		/// Notes:DLL の初期化関数（NotesInitExtended）エラー
		/// </summary>
		ENotesDLLInitError = 0xE7000010,
		/// <summary>
		/// Notes:必要な関数の取得に失敗（GetProcAddress）
		/// </summary> 
		ENotesDLLLoadFuncError = 0xE7000020,
		/// <summary>
		/// Notes:ファイルが見つからない（送信メール添付ファイル）
		/// </summary> 
		ENotesCanNotFindAttachFile = 0xE7000030,
		/// <summary>
		/// Notes:すべてのテキストを取得できない
		/// </summary> 
		ENOTESReadAllTextError = 0xE7000040,
		/// <summary>
		/// Notes:メール削除エラー
		/// </summary> 
		ENOTENSFNoteDeleteError = 0xE7000050,
		/// <summary>
		/// Notes:BODY　テキスト取得エラー
		/// </summary> 
		ENOTESMailGetMessageBodyTextmError = 0xE7000060,
		/// <summary>
		/// Notes:アドレス帳位置取得エラー
		/// </summary> 
		ENOTESNAMEGetAddressBooksError = 0xE7000070,
		/// <summary>
		/// Notes:メールボックス取得エラー
		/// </summary> 
		ENOTESNIFOpenCollectionError = 0xE7000080,
		/// <summary>
		/// Notes:受信メール一覧リスト取得エラー
		/// </summary> 
		ENOTESNIFReadEntriesError = 0xE7000090,
		/// <summary>
		/// Notes:Notes初期化エラー
		/// </summary> 
		ENOTESNotesInitExtendedError = 0xE70000A0,
		/// <summary>
		/// Notes:環境検索エラー
		/// </summary> 
		ENOTESOSGetEnvironmentError = 0xE70000B0,
		/// <summary>
		/// Notes:環境文字列検索エラー
		/// </summary> 
		ENOTESOSGetEnvironmentStringError = 0xE70000C0,
		/// <summary>
		/// Notes:Registry 検索エラー
		/// </summary>
		ENOTESOSGetEnvironmentRegistry = 0xE70000D0,
		/// <summary>
		/// Notes:ユーザ名の取得エラー
		/// </summary>
		ENOTESSECKFMGetUserNameError = 0xE70000E0,

		/// <summary>
		/// Notes:メール送信ファイル作成エラー
		/// </summary>
		ENOTESMailOpenMessageFileError = 0xE70000F0,
		/// <summary>
		/// Notes:アドレスリスト取得エラー
		/// </summary>
		ENOTESGetAdrlistServerOpenError = 0xE70000F5,
		/// <summary>
		/// Notes:ユーザ名の認証LOGINエラー
		/// </summary>
		ENOTESEuthLoginError = 0xE70000F7,
		/// <summary>
		/// Notes:メール用データベース取得エラー
		/// </summary>
		ENOTESNSFDbOpenError = 0xE7000100,

		/// <summary>
		/// Notes:NotesAddr取得エラー
		/// </summary>
		ENOTESDNCanonicalizeError = 0xE7000110,
		/// <summary>
		/// Notes:Ping 失敗エラー
		/// </summary>
		ENOTESNSPingServerError = 0xE7000120,

		/// <summary>
		/// Notes:メールファイル閉じる失敗エラー
		/// </summary>
		ENOTESMailCloseMessageFileError = 0xE7000130,
		/// <summary>
		/// Notes:メール作成時のBODYファイルテキスト作成エラー
		/// </summary>
		ENOTESMailCreateBodyItemError = 0xE7000140,
		/// <summary>
		/// Notes:メール作成時のBODY複数行テキスト作成エラー
		/// </summary>
		ENOTESMailAppendBodyItemLineError = 0xE7000150,
		/// <summary>
		/// Notes:送信先リストバッファ作成エラー
		/// </summary>
		ENOTESListAllocateError = 0xE7000160,
		/// <summary>
		/// Notes:メール作成時のHEADERファイルテキスト作成エラー
		/// </summary>
		ENOTESMailAddHeaderItemError = 0xE7000170,
		/// <summary>
		/// Notes:送信先リスト作成エラー
		/// </summary>
		ENOTESListAddEntryError = 0xE7000180,
		/// <summary>
		/// Notes:送信先リストバッファゼロ
		/// </summary>
		ENOTESRecipientsCountZero = 0xE7000190,
		/// <summary>
		/// Notes:メールファイル作成エラー
		/// </summary>
		ENOTESMailCreateMessageError = 0xE70001A0,
		/// <summary>
		/// Notes:メール作成時の送信先TO　リストファイルテキスト作成エラー
		/// </summary>
		ENOTESMailAddRecipientsItemError = 0xE70001B0,
		/// <summary>
		/// Notes:メール作成時の件名ファイルテキスト作成エラー
		/// </summary>
		ENOTESMailAddHeaderItemByHandleError = 0xE70001C0,
		/// <summary>
		/// Notes:メール作成時のBODYファイルテキスト作成エラー
		/// </summary>
		ENOTESMailAddBodyItemExtError = 0xE70001D0,
		/// <summary>
		/// Notes:task情報取得エラー
		/// </summary>
		ENOTESNSFDbGenerateOIDError = 0xE70001E0,
		/// <summary>
		/// Notes:メールを編集済み
		/// </summary>
		ENOTESNSFNoteUpdateError = 0xE70001F0,
		/// <summary>
		/// Notes:メール作成時添付ファイルテキスト作成エラー
		/// </summary>
		ENOTESMailAddMessageAttachmentError = 0xE7000200,

		/// <summary>
		/// Notes:Notes終了処理エラー
		/// </summary>
		ENOTESNSFDbCloseError = 0xE7000210,
		/// <summary>
		/// Notes:受信メール一覧リスト取得エラー
		/// </summary>
		ENOTESNIFFindViewError = 0xE7000220,
		/// <summary>
		/// Notes:メールファイル操作エラー
		/// </summary>
		ENOTEMailNSFNoteOpenError = 0xE7000230,
		/// <summary>
		/// Notes:メールフォルダ情報操作エラー
		/// </summary>
		ENOTEMailNSFFolderGetIDError = 0xE7000240,
		/// <summary>
		/// Notes:受信メール一覧リストIDエラー
		/// </summary>
		ENOTEMailIDDestroyTableError = 0xE7000250,
		/// <summary>
		/// Notes:受信メール情報リストエラー
		/// </summary>
		ENOTESMailGetMessageItemError = 0xE7000260,

		// 一般エラー
		/// <summary>
		/// GroupWise GWGroupwareオブジェクト取得エラー
		/// </summary>
		EGWCoCreateInstanceError = 0xE8000010,

		/// <summary>
		/// GroupWise ログイン エラー
		/// </summary>
		EGWLoginError = 0xE8000020,

		/// <summary>
		/// GroupWise GWAcciuntインターフェース取得エラー
		/// </summary>
		EGWGetRootAccountsInterfaceError = 0xE8000030,

		// メール送信関連エラー
		/// <summary>
		/// GroupWise 送信先指定エラー
		/// </summary>
		EGWAddRecipients = 0xE8000040,

		/// <summary>
		/// GroupWise メール作成エラー
		/// </summary>
		EGWSendMailGetMsgIF = 0xE8000050,

		/// <summary>
		/// GroupWise メールフォルダ取得エラー
		/// </summary>
		EGWFolderError = 0xE8000060,

		/// <summary>
		/// GroupWise メール情報取得エラー
		/// </summary>
		EGWMessageError = 0xE8000070,

		/// <summary>
		/// GroupWise メール保存（送信）エラー
		/// </summary>
		EGWPutMessageError = 0xE8000080,

		/// <summary>
		/// GroupWise 添付ファイル操作エラー
		/// </summary>
		EGWAttachmentError = 0xE8000090,

		/// <summary>
		/// GroupWise メール削除エラー
		/// </summary>
		EGWDeleteError = 0xE80000A0,

		/// <summary>
		/// GroupWise FROM指定エラー
		/// </summary>
		EGWSendMailFromTextError = 0xE80000B0,

		/// <summary>
		/// GroupWise 件名指定エラー
		/// </summary>
		EGWSendMailSubjectError = 0xE80000C0,

		/// <summary>
		/// GroupWise 本文指定エラー
		/// </summary>
		EGWSendMailBodyTextError = 0xE80000D0,

		/// <summary>
		/// GroupWise 添付ファイル操作エラー
		/// </summary>
		EGWSendMailAttachmentsError = 0xE80000E0,

		/// <summary>
		/// GroupWise 添付ファイル指定エラー
		/// </summary>
		EGWSendMailAttachmentAddError = 0xE80000F0,

		/// <summary>
		/// GroupWise 添付ファイルパス規定長超過エラー
		/// </summary>
		EGWSendMailAttachmentAddPathLengthError = 0xE8000100,

		// アドレス帳関連エラー
		/// <summary>
		/// GroupWise アドレスエントリ取得エラー
		/// </summary>
		EGWAddressBookEntriesItemError = 0xE8000110,

		/// <summary>
		/// GroupWise アドレスエントリインターフェース取得エラー
		/// </summary>
		EGWAddressBookEntryInterfaceError = 0xE8000120,

		/// <summary>
		/// GroupWise アドレス表示名取得エラー
		/// </summary>
		EGWAddressBookEntrGetDisplayNameError = 0xE8000130,

		/// <summary>
		/// GroupWise アドレス取得エラー
		/// </summary>
		EGWAddressBookEntryGetEmailAddressError = 0xE8000140,

		/// <summary>
		/// GroupWise アドレス帳群取得エラー
		/// </summary>
		EGWAccountGetAddressBooksError = 0xE8000150,

		/// <summary>
		/// GroupWise アドレス帳群インターフェース取得エラー
		/// </summary>
		EGWAccountGetAddressBooksInterfaceError = 0xE8000160,

		/// <summary>
		/// GroupWise アドレス帳取得エラー
		/// </summary>
		EGWAddressBooksItemError = 0xE8000170,

		/// <summary>
		/// GroupWise アドレス帳インターフェース取得エラー
		/// </summary>
		EGWAddressBooksItemInterfaceError = 0xE8000180,

		/// <summary>
		/// GroupWise アドレス群取得エラー
		/// </summary>
		EGWAddressBooksGetAddressBookEntriesError = 0xE8000190,

		/// <summary>
		/// GroupWise アドレス群インターフェース取得エラー
		/// </summary>
		EGWAddressBooksEntriesInterfaceError = 0xE80001A0,

		// 受信メール関連エラー
		/// <summary>
		/// GroupWise 送信者情報取得エラー
		/// </summary>
		EGWRecvMessageGetSenderError = 0xE80001B0,

		/// <summary>
		/// GroupWise 送信者インターフェース取得エラー
		/// </summary>
		EGWRecvMessageAddressInterfaceError = 0xE80001C0,

		/// <summary>
		/// GroupWise 送信者表示名取得エラー
		/// </summary>
		EGWRecvAddressGetDisplayNameError = 0xE80001D0,

		/// <summary>
		/// GroupWise 送信者アドレス取得エラー
		/// </summary>
		EGWAddressGetEmailAddressError = 0xE80001E0,

		/// <summary>
		/// GroupWise アカウント→受信箱取得エラー
		/// </summary>
		EGWRecvAccountGetMailBoxError = 0xE80001F0,

		/// <summary>
		/// GroupWise フォルダ→メール群取得エラー
		/// </summary>
		EGWRecvGWFolderGetMessagesError = 0xE8000200,

		/// <summary>
		/// GroupWise フォルダ→メール群インターフェース取得エラー
		/// </summary>
		EGWRecvGWFolderGetMessagesInterfaceError = 0xE8000210,

		/// <summary>
		/// GroupWise メール群取得エラー
		/// </summary>
		EGWRecvMessagesItemError = 0xE8000220,

		/// <summary>
		/// GroupWise メール群インターフェース取得エラー
		/// </summary>
		EGWRecvMessagesItemInterfaceError = 0xE8000230,

		/// <summary>
		/// GroupWise メール→送信先群取得エラー
		/// </summary>
		EGWRecvMessageGetRecipientsError = 0xE8000240,

		/// <summary>
		/// GroupWise メール→送信先群インターフェース取得エラー
		/// </summary>
		EGWRecvMessageGetRecipientsInterfaceError = 0xE8000250,

		/// <summary>
		/// GroupWise 送信先情報取得エラー
		/// </summary>
		EGWRecvRecipientsItemError = 0xE8000260,

		/// <summary>
		/// GroupWise 送信先インターフェース取得エラー
		/// </summary>
		EGWRecvRecipientsItemInterfaceError = 0xE8000270,

		/// <summary>
		/// GroupWise 添付ファイル情報取得エラー
		/// </summary>
		EGWRecvAttachmentsItemError = 0xE8000280,

		/// <summary>
		/// GroupWise 添付ファイルインターフェース取得エラー
		/// </summary>
		EGWRecvAttachmentsItemInterfaceError = 0xE8000290,

		/// <summary>
		/// GroupWise メール→添付ファイル群取得エラー
		/// </summary>
		EGWRecvMessageGetAttachmentsError = 0xE80002A0,

		/// <summary>
		/// GroupWise メール→添付ファイル群インターフェース取得エラー
		/// </summary>
		EGWRecvMessageGetAttachmentsInterfaceError = 0xE80002B0,

		/// <summary>
		/// GroupWise 添付ファイル名取得エラー
		/// </summary>
		EGWRecvAttachmentGetFileName = 0xE80002C0,

		/// <summary>
		/// GroupWise 添付ファイル保存エラー
		/// </summary>
		EGWAttachmentSaveError = 0xE80002D0,

		/// <summary>
		/// GroupWise 添付ファイル情報取得エラー
		/// </summary>
		EGWAttachmentGetMessageError = 0xE80002E0,

		/// <summary>
		/// GroupWise 添付ファイルインターフェース取得エラー
		/// </summary>
		EGWAttachmentGetMessageInterfaceError = 0xE80002F0,

		/// <summary>
		/// 各層での呼び名（同じ値の別名）
		/// </summary>
		OK = EnumEMailNormal,
		SUCCEEDED_SUCCESS = EnumEMailNormal,
		FC_MAIL_NORMAL_END = EnumEMailNormal,
		MailOK = EnumEMailNormal,
		DMAILR_SUCCESS = EnumEMailNormal,
		Success = EnumEMailNormal,
		EMAIL = EExceptionError,
		FAILED = EMailUnkownError,
		BAD_TYPE = EParamError,
		OUT_OF_MEMORY = EInitFailMemory,
		ERR_UNKNOWN = EMailUnkownError,
		ERR_TYPE = EParamError,
		NOTSUPPORT = NotSupport,
		FC_MAIL_UNKNOWN_ERROR = EMailUnkownError,
		FC_MAIL_PARAM_ERROR = EParamError,
		FC_MAIL_NO_SUPPORT = NotSupport,
		FC_MAIL_POP_GET_COUNT = EPopGetMessageCountError,
		FC_MAIL_POP_FILE_SAVE = EMimeRecvAttachFileError,
		FC_MAIL_POP_DELETE = EPopDeleteMessageError,
		FC_MAIL_MIME_CREATE = EMimeCreateMessageError,
		FC_MAIL_IMAP_REC_DELETE = EImapDeleteMessageError,
		FC_MAIL_IMAP_UID_CONVERT = EImapGetMessageUIDError,
		MailOperateError = EMailUnkownError,
		MailUnknowError = EMailUnkownError,

		/// <summary>
		/// 003 TransferOperationGuiTxtTank の転送 (アーカイブメール) の結果コード。それぞれ別の値 (Hashtable のキー)
		/// </summary>
		ArrivalDateAttachError = 0xEA000001,
		ArrivalDateMoveError = 0xEA000002,
		ArrivalDeleteError = 0xEA000003,
		ArrivalFileMergeError = 0xEA000004,
		ArrivalFileMoveError = 0xEA000005,
		AttachFileMakeError = 0xEA000006,
		AttachFileNameError = 0xEA000007,
		AttachFileNumberError = 0xEA000008,
		AttachMoveError = 0xEA000009,
		CharCodeToArchiveError = 0xEA00000A,
		DateToReceiptError = 0xEA00000B,
		DuplicateExecuteModuleError = 0xEA00000C,
		EArrivalArrCreate = 0xEA00000D,
		EArrivalArrUncomp = 0xEA00000E,
		EArrivalClear = 0xEA00000F,
		EArrivalFileOpen = 0xEA000010,
		EArrivalFmtCreate = 0xEA000011,
		EArrivalFmtRead = 0xEA000012,
		EArrivalFolderCreate = 0xEA000013,
		EArrivalInfoDec = 0xEA000014,
		EArrivalMerge = 0xEA000015,
		EArrivalMov = 0xEA000016,
		EArrivalMov2 = 0xEA000017,
		EArrivalMove = 0xEA000018,
		EArrivalPack = 0xEA000019,
		EArrivalPack2 = 0xEA00001A,
		EArrivalPackClose = 0xEA00001B,
		EArrivalSend = 0xEA00001C,
		EAttachInfoFile = 0xEA00001D,
		EAttachMake = 0xEA00001E,
		EAttachMerge = 0xEA00001F,
		EAttachMove = 0xEA000020,
		ECarryUse = 0xEA000021,
		EClearFile = 0xEA000022,
		ECollectMake = 0xEA000023,
		ECollectMerge = 0xEA000024,
		ECollectMov = 0xEA000025,
		ECollectMove = 0xEA000026,
		ECompFileDel = 0xEA000027,
		EFileCut = 0xEA000028,
		EFileMerge = 0xEA000029,
		EFileMove = 0xEA00002A,
		EFileName = 0xEA00002B,
		EFileOpen = 0xEA00002C,
		EGzipDecode = 0xEA00002D,
		EGzipDecodeFile = 0xEA00002E,
		EGzipEncode = 0xEA00002F,
		EInfoFileLDMerge = 0xEA000030,
		EInfoFileLDParse = 0xEA000031,
		EInfoFileMerge = 0xEA000032,
		EInfoFileUse = 0xEA000033,
		EInfoZeroFile = 0xEA000034,
		EMaiForArrCreate = 0xEA000035,
		EMaiForArrUncomp = 0xEA000036,
		EMaiForInfoDec = 0xEA000037,
		EMaiForVolAreaAllocation = 0xEA000038,
		EMaiForVolAreaBufSize = 0xEA000039,
		EMaiForVolAreaParam = 0xEA00003A,
		EMaiToVolAreaAllocation = 0xEA00003B,
		EMaiToVolAreaBufSize = 0xEA00003C,
		EMaiToVolAreaPackCreate = 0xEA00003D,
		EMaiToVolAreaParam = 0xEA00003E,
		EMemory = 0xEA00003F,
		EMessageCenterDelete = 0xEA000040,
		EMessageCut = 0xEA000041,
		EMessageMake = 0xEA000042,
		EMessageParse = 0xEA000043,
		EOutFolderClear = 0xEA000044,
		EOutFolderClear2 = 0xEA000045,
		EPackMake = 0xEA000046,
		EPackMake2 = 0xEA000047,
		EPackMod = 0xEA000048,
		EPackMov = 0xEA000049,
		EPackMove = 0xEA00004A,
		EPackParse = 0xEA00004B,
		EParseCut = 0xEA00004C,
		EParseDel = 0xEA00004D,
		EParseDelete = 0xEA00004E,
		EParseMake = 0xEA00004F,
		EParseMove = 0xEA000050,
		EParseOpen = 0xEA000051,
		EPasswordDec = 0xEA000052,
		EPasswordEnc = 0xEA000053,
		EPasswordEncMemory = 0xEA000054,
		EPropertyNull = 0xEA000055,
		EPropertyNum = 0xEA000056,
		EPropertyOpen = 0xEA000057,
		EPropertyPath = 0xEA000058,
		ERecipientInput = 0xEA000059,
		ERecordParse = 0xEA00005A,
		ESComposingArcCreate = 0xEA00005B,
		ESComposingArcUnnecessary = 0xEA00005C,
		ESComposingPackOpen = 0xEA00005D,
		ESDecompositionLoad = 0xEA00005E,
		ESDecompositionMake = 0xEA00005F,
		ESDecompositionMerge = 0xEA000060,
		ESDecompositionMov = 0xEA000061,
		ESDecompositionPackOpen = 0xEA000062,
		ESMappingArc = 0xEA000063,
		ESMappingArcUnnecessary = 0xEA000064,
		ESMappingPackClose = 0xEA000065,
		ESMappingPackOpen = 0xEA000066,
		ESendAndParse = 0xEA000067,
		EToFoldMake = 0xEA000068,
		EnterFilePasswordError = 0xEA000069,
		EnterReceiptPasswordError = 0xEA00006A,
		ExecuteModuleCountError = 0xEA00006B,
		ExistArrivalError = 0xEA00006C,
		FileCreateError = 0xEA00006D,
		FileCreateOpenError = 0xEA00006E,
		FileDeleteError = 0xEA00006F,
		FileMoveError = 0xEA000070,
		FileNameCreateError = 0xEA000071,
		FileNameError = 0xEA000072,
		FileNameExecuteError = 0xEA000073,
		FileNameInsertError = 0xEA000074,
		FileNameMoveError = 0xEA000075,
		FileOpenError = 0xEA000076,
		FilenumberError = 0xEA000077,
		InfoFileMergeError = 0xEA000078,
		MailAccessError = 0xEA000079,
		MailArrivalError = 0xEA00007A,
		MailArrivalMoveError = 0xEA00007B,
		MailBodyNameError = 0xEA00007C,
		MappingError = 0xEA00007D,
		MemoryError = 0xEA00007E,
		PackFileCreateError = 0xEA00007F,
		PackFileMakeError = 0xEA000080,
		PackFileMoveError = 0xEA000081,
		PackFileParseError = 0xEA000082,
		ParseCreateError = 0xEA000083,
		ParseFileDeleteError = 0xEA000084,
		ParseFileNameError = 0xEA000085,
		ParseFileNullError = 0xEA000086,
		PassToArchiveError = 0xEA000087,
		PasswordError = 0xEA000088,
		PropertyFileError = 0xEA000089,
		PropertyFormatError = 0xEA00008A,
		PropertyNullError = 0xEA00008B,
		PropertyOpenError = 0xEA00008C,
		ReceiptCreateError = 0xEA00008D,
		SDeleteCompositionFile = 0xEA00008E,
		SExInfoArcAbnormal = 0xEA00008F,
		SExInfoArcCreate = 0xEA000090,
		SExInfoArcDecoding = 0xEA000091,
		SExInfoArcUnnecessary = 0xEA000092,
		SExInfoCompositionFile = 0xEA000093,
		SExInfoNonzipUnnecessary = 0xEA000094,
		SPasswordOut = 0xEA000095,
		SendSizeSmallError = 0xEA000096,
		SendTimeError = 0xEA000097,
		ToFoldMakeError = 0xEA000098,
		WriteSizeSmallError = 0xEA000099,
	}
}

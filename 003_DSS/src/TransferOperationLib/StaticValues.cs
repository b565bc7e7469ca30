/*
 * Holds the shared values of the transfer library: the class names used as log sources, the log
 * message texts, fixed numbers and formats, and localized texts read from Glossary. The const
 * strings are compiled into the code that uses them. The static fields are set when StaticValues
 * is first used, and they can be changed at run time.
 */
using DSS.GUIResourceLib;

namespace DSS.TransferOperationLib
{
    /// <summary>
    /// MINUTE_DEFAULT × SECOND_DEFAULT = 60 × 1000 = 60000 ms, the one-minute step that SRThread
    /// uses for sleeping and counting. Because these are mutable static fields and not const,
    /// changing one at run time changes every later read, including the timing in SRThread. The
    /// Glossary lookups run once, during type initialization; if one throws, the first access to
    /// StaticValues fails with TypeInitializationException. DATETIME_FORMAT yields a 14-digit
    /// timestamp with no separators, and BYTE_CHANGING_SIZE 1024 turns bytes into kilobytes, for
    /// example 2048 bytes into 2 KB.
    /// </summary>
    public class StaticValues
    {
        // ------------------------------クラス名------------------------------
        /// <summary>TransferOperationクラス名</summary>
        public const string TO_TRANSFEROPERATION_CLASSNAME = "TransferOperationExec";

        /// <summary>SRThreadクラス名</summary>
        public const string TO_THREAD_CLASSNAME = "SRThread";

        /// <summary>AddressListAccessクラス名</summary>
        public const string TO_ADDRESSLIST_CLASSNAME = "AddressListAccess";

        
        // ------------------------------メッセージ------------------------------
        // ---Info---
        /// <summary>InfoLog 開始</summary>
        public const string INFO_TO_METHOD_START = "Method_Start";

        /// <summary>InfoLog 終了</summary>
        public const string INFO_TO_METHOD_END = "Method_Start";

        /// <summary>InfoLog ロック開始</summary>
        public const string INFO_TO_LOCKSTART = "lock start";

        // ---Error---
        /// <summary>ErrorLog 引数：OptionManagerの値が不正</summary>
        public const string ERROR_TO_1 = "引数：OptionManagerの値が不正";

        /// <summary>ErrorLog 引数：senderNameの値が不正</summary>
        public const string ERROR_TO_65 = "引数：senderNameの値が不正";

        /// <summary>ErrorLog 引数：profileNameの値が不正</summary>
        public const string ERROR_TO_70 = "引数：profileNameの値が不正";

        /// <summary>ErrorLog OptionManagerのSendReceive情報取得処理失敗</summary>
        public const string ERROR_TO_2 = "OptionManagerのSendReceive情報取得処理失敗";

        /// <summary>ErrorLog OptionManagerのFTPProfileList情報取得処理失敗</summary>
        public const string ERROR_TO_10 = "OptionManagerのFTPProfileList情報取得処理失敗";

        /// <summary>ErrorLog OptionManagerのAuthorRule情報取得処理失敗</summary>
        public const string ERROR_TO_15 = "OptionManagerのAuthorRule情報取得処理失敗";

        /// <summary>ErrorLog OptionManagerのFolderList情報取得処理失敗</summary>
        public const string ERROR_TO_16 = "OptionManagerのFolderList情報取得処理失敗";

        /// <summary>ErrorLog OptionManagerのEmail情報取得処理失敗</summary>
        public const string ERROR_TO_34 = "OptionManagerのEmail情報取得処理失敗";

        /// <summary>ErrorLog OptionManagerのEmail情報のデータが存在しない</summary>
        public const string ERROR_TO_35 = "OptionManagerのEmail情報のデータが存在しない";

        /// <summary>ErrorLog OptionManagerのSendReceive情報のデータが存在しない</summary>
        public const string ERROR_TO_36 = "OptionManagerのSendReceive情報のデータが存在しない";

        /// <summary>ErrorLog OptionManagerのEmailProfileList情報取得処理失敗</summary>
        public const string ERROR_TO_37 = "OptionManagerのEmailProfileList情報取得処理失敗";

        /// <summary>ErrorLog OptionManagerのReceive情報取得処理失敗</summary>
        public const string ERROR_TO_46 = "OptionManagerのReceive情報取得処理失敗";

        /// <summary>ErrorLog OptionManagerのEmailProfile情報更新処理失敗</summary>
        public const string ERROR_TO_58 = "OptionManagerのEmailProfile情報更新処理失敗";

        /// <summary>ErrorLog OptionManagerのEmailProfileList情報のデータが存在しない</summary>
        public const string ERROR_TO_60 = "OptionManagerのEmailProfileList情報のデータが存在しない";

        /// <summary>ErrorLog OptionManagerのPopSmtpAddress取得処理失敗</summary>
        public const string ERROR_TO_66 = "OptionManagerのPopSmtpAddress取得処理失敗";

        /// <summary>ErrorLog OptionManagerのFTPProfile情報更新処理失敗</summary>
        public const string ERROR_TO_69 = "OptionManagerのFTPProfile情報更新処理失敗";

        /// <summary>ErrorLog sendThreadのStartProcess処理失敗</summary>
        public const string ERROR_TO_3 = "sendThreadのStartProcess処理失敗";

        /// <summary>ErrorLog sendThreadのTerminate処理失敗</summary>
        public const string ERROR_TO_4 = "sendThreadのTerminate処理失敗";

        /// <summary>ErrorLog receiveThreadのStartProcess処理失敗</summary>
        public const string ERROR_TO_5 = "receiveThreadのStartProcess処理失敗";

        /// <summary>ErrorLog receiveThreadのTerminate処理失敗</summary>
        public const string ERROR_TO_8 = "receiveThreadのTerminate処理失敗";

        /// <summary>ErrorLog 自動送受信のThreadへの設定に失敗</summary>
        public const string ERROR_TO_25 = "自動送受信のThreadへの設定に失敗";

        /// <summary>ErrorLog TransferOperationのインスタンス作成失敗</summary>
        public const string ERROR_TO_7 = "TransferOperationのインスタンス作成失敗";

        /// <summary>ErrorLog 自動送受信Threadの開始処理で例外</summary>
        public const string ERROR_TO_6 = "自動送受信Threadの開始処理で例外";

        /// <summary>ErrorLog Terminate処理時に例外</summary>
        public const string ERROR_TO_9 = "Terminate処理時に例外";

        /// <summary>ErrorLog 受信ルール取得時に例外</summary>
        public const string ERROR_TO_17 = "受信ルール取得時に例外";

        /// <summary>ErrorLog FTPサーバでの処理で例外</summary>
        public const string ERROR_TO_13 = "FTPサーバでの処理で例外";

        /// <summary>ErrorLog 送受信Threadの起動時に例外</summary>
        public const string ERROR_TO_19 = "送受信Threadの起動時に例外";

        /// <summary>ErrorLog メールサーバの切断時に例外</summary>
        public const string ERROR_TO_23 = "メールサーバの切断時に例外";

        /// <summary>ErrorLog 自動送受信のThreadへの設定で例外</summary>
        public const string ERROR_TO_26 = "自動送受信のThreadへの設定で例外";

        /// <summary>ErrorLog メール送信時に例外</summary>
        public const string ERROR_TO_28 = "メール送信時に例外";

        /// <summary>ErrorLog 送信処理時に例外</summary>
        public const string ERROR_TO_32 = "送信処理時に例外";

        /// <summary>ErrorLog FTP送信時に例外</summary>
        public const string ERROR_TO_45 = "FTP送信時に例外";

        /// <summary>ErrorLog 受信処理時に例外</summary>
        public const string ERROR_TO_48 = "受信処理時に例外";

        /// <summary>ErrorLog FTP受信時に例外</summary>
        public const string ERROR_TO_54 = "FTP受信時に例外";

        /// <summary>ErrorLog メール受信時に例外</summary>
        public const string ERROR_TO_59 = "メール受信時に例外";

        /// <summary>ErrorLog メールサーバ接続時の例外</summary>
        public const string ERROR_TO_67 = "メールサーバ接続時の例外";

        /// <summary>ErrorLog FTPサーバへのConnectに失敗</summary>
        public const string ERROR_TO_11 = "FTPサーバへのConnectに失敗";

        /// <summary>ErrorLog FTPサーバからのFileListの取得失敗</summary>
        public const string ERROR_TO_12 = "FTPサーバからのFileListの取得失敗";

        /// <summary>ErrorLog FTPサーバ接続の切断処理失敗</summary>
        public const string ERROR_TO_14 = "FTPサーバ接続の切断処理失敗";

        /// <summary>ErrorLog FTPサーバへのファイルのアップロードの処理に失敗</summary>
        public const string ERROR_TO_44 = "FTPサーバへのファイルのアップロードの処理に失敗";

        /// <summary>ErrorLog FTP受信ファイル一覧の取得に失敗</summary>
        public const string ERROR_TO_49 = "FTP受信ファイル一覧の取得に失敗";

        /// <summary>ErrorLog FTPダウンロードに処理に失敗</summary>
        public const string ERROR_TO_50 = "FTPダウンロードに処理に失敗";

        /// <summary>ErrorLog FTPファイル削除処理に例外</summary>
        public const string ERROR_TO_72 = "FTPファイル削除処理に例外";

        /// <summary>ErrorLog 手動での送信または受信実行中</summary>
        public const string ERROR_TO_18 = "手動での送信または受信実行中";

        /// <summary>ErrorLog GetEmailDefaultProfile処理失敗</summary>
        public const string ERROR_TO_20 = "GetEmailDefaultProfile処理失敗";

        /// <summary>ErrorLog SendFtpDocument処理失敗</summary>
        public const string ERROR_TO_29 = "SendFtpDocument処理失敗";

        /// <summary>ErrorLog SendMail処理失敗</summary>
        public const string ERROR_TO_30 = "SendMail処理失敗";

        /// <summary>ErrorLog sendFtpDictation処理失敗</summary>
        public const string ERROR_TO_31 = "sendFtpDictation処理失敗";

        /// <summary>ErrorLog SendFtpFiles処理失敗</summary>
        public const string ERROR_TO_43 = "SendFtpFiles処理失敗";

        /// <summary>ErrorLog GetRouting処理失敗</summary>
        public const string ERROR_TO_51 = "GetRouting処理失敗";

        /// <summary>ErrorLog receiveMail処理失敗</summary>
        public const string ERROR_TO_57 = "receiveMail処理失敗";

        /// <summary>ErrorLog メールサーバへのConnectに失敗</summary>
        public const string ERROR_TO_21 = "メールサーバへのConnectに失敗";

        /// <summary>ErrorLog メールサーバ接続の切断処理失敗</summary>
        public const string ERROR_TO_22 = "メールサーバ接続の切断処理失敗";

        /// <summary>ErrorLog メール送信処理に失敗</summary>
        public const string ERROR_TO_27 = "メール送信処理に失敗";

        /// <summary>ErrorLog メールサーバからのRecvlistの取得失敗</summary>
        public const string ERROR_TO_56 = "メールサーバからのRecvlistの取得失敗";

        /// <summary>ErrorLog メールサーバからのRecvfileの取得失敗</summary>
        public const string ERROR_TO_64 = "メールサーバからのRecvfileの取得失敗";

        /// <summary>ErrorLog メールアドレス一覧の取得処理失敗</summary>
        public const string ERROR_TO_68 = "メールアドレス一覧の取得処理失敗";

        /// <summary>ErrorLog メールサーバのメール削除処理失敗</summary>
        public const string ERROR_TO_71 = "メールサーバのメール削除処理失敗";

        /// <summary>ErrorLog FileOperationのGetSendItems処理失敗</summary>
        public const string ERROR_TO_33 = "FileOperationのGetSendItems処理失敗";

        /// <summary>ErrorLog FileOperationのSaveSentItem処理失敗</summary>
        public const string ERROR_TO_42 = "FileOperationのSaveSentItem処理失敗";

        /// <summary>ErrorLog FileOperationのSaveReceiveFile処理失敗</summary>
        public const string ERROR_TO_53 = "FileOperationのSaveReceiveFile処理失敗";

        /// <summary>ErrorLog 送信ファイルオープンに失敗</summary>
        public const string ERROR_TO_38 = "送信ファイルオープンに失敗";

        /// <summary>ErrorLog 管理ファイルオープンに失敗</summary>
        public const string ERROR_TO_39 = "管理ファイルオープンに失敗";

        /// <summary>ErrorLog InstructionCommentファイルオープンに失敗</summary>
        public const string ERROR_TO_40 = "InstructionCommentファイルオープンに失敗";

        /// <summary>ErrorLog 音声認識ドキュメントファイルオープンに失敗</summary>
        public const string ERROR_TO_75 = "音声認識ドキュメントファイルオープンに失敗";

        /// <summary>ErrorLog 1ファイルで添付可能なサイズを超えています</summary>
        public const string ERROR_TO_41 = "1ファイルで添付可能なサイズを超えています";

        /// <summary>ErrorLog 受信処理に失敗</summary>
        public const string ERROR_TO_47 = "受信処理に失敗";

        /// <summary>ErrorLog ファイルの復号に失敗</summary>
        public const string ERROR_TO_52 = "ファイルの復号に失敗";

        /// <summary>ErrorLog デフォルト設定されているプロファイルが存在しない</summary>
        public const string ERROR_TO_61 = "デフォルト設定されているプロファイルが存在しない";

        /// <summary>ErrorLog MailAttachedFileCryptのDecrypt処理失敗</summary>
        public const string ERROR_TO_62 = "MailAttachedFileCryptのDecrypt処理失敗";

        /// <summary>ErrorLog DssCryptのDecryptFile処理失敗</summary>
        public const string ERROR_TO_63 = "DssCryptのDecryptFile処理失敗";

        /// <summary>ErrorLog 管理ファイルの操作に失敗</summary>
        public const string ERROR_TO_73 = "管理ファイルの操作に失敗";

        /// <summary>ErrorLog ファイル名の解析に失敗</summary>
        public const string ERROR_TO_74 = "ファイル名の解析に失敗";

        // ---Warn---
        /// <summary>WarnLog 既にTransferOperationは初期化済み</summary>
        public const string WARN_TO_1 = "既にTransferOperationは初期化済み";

        /// <summary>WarnLog 一致するデータが存在しない</summary>
        public const string WARN_TO_2 = "一致するデータが存在しない";

        // ---Fatal---
        /// <summary>FatalLog 自動送受信Threadの初期設定時：</summary>
        public const string FATAL_TO_1 = "自動送受信Threadの初期設定時：";

        /// <summary>FatalLog Terminate処理時:</summary>
        public const string FATAL_TO_2 = "Terminate処理時:";

        /// <summary>FatalLog modeの値異常</summary>
        public const string FATAL_TO_3 = "modeの値異常";

        /// <summary>FatalLog FTPサーバでの処理時：</summary>
        public const string FATAL_TO_4 = "FTPサーバでの処理時：";

        /// <summary>FatalLog 受信ルール取得時：</summary>
        public const string FATAL_TO_5 = "受信ルール取得時：";
        
        /// <summary>FatalLog MyModuleTypeの値異常</summary>
        public const string FATAL_TO_6 = "MyModuleTypeの値異常";

        /// <summary>FatalLog 送受信Thread起動時</summary>
        public const string FATAL_TO_7 = "送受信Thread起動時";

        /// <summary>FatalLog メールサーバの切断時：</summary>
        public const string FATAL_TO_8 = "メールサーバの切断時：";

        /// <summary>FatalLog 自動送受信設定時：</summary>
        public const string FATAL_TO_9 = "自動送受信設定時：";

        /// <summary>FatalLog メールの送信時：</summary>
        public const string FATAL_TO_10 = "メールの送信時：";

        /// <summary>FatalLog 送信処理時：</summary>
        public const string FATAL_TO_11 = "送信処理時：";

        /// <summary>FatalLog 管理ファイルオープン時：</summary>
        public const string FATAL_TO_12 = "管理ファイルオープン時：";

        /// <summary>FatalLog 送信ファイルオープン時：</summary>
        public const string FATAL_TO_13 = "送信ファイルオープン時：";

        /// <summary>FatalLog InstructionCommentファイルオープン時：</summary>
        public const string FATAL_TO_14 = "InstructionCommentファイルオープン時：";

        /// <summary>FatalLog 音声認識ドキュメントファイルオープン時：</summary>
        public const string FATAL_TO_76 = "音声認識ドキュメントファイルオープン時：";

        /// <summary>FatalLog optionの値異常</summary>
        public const string FATAL_TO_15 = "optionの値異常";

        /// <summary>FatalLog FTPのアップロード処理時：</summary>
        public const string FATAL_TO_16 = "FTPのアップロード処理時：";

        /// <summary>FatalLog 受信処理時：</summary>
        public const string FATAL_TO_17 = "受信処理時：";

        /// <summary>FatalLog FTPファイル受信時：</summary>
        public const string FATAL_TO_18 = "FTPファイル受信時：";

        /// <summary>FatalLog メール受信時：</summary>
        public const string FATAL_TO_19 = "メール受信時：";

        /// <summary>FatalLog メールサーバ接続時：</summary>
        public const string FATAL_TO_20 = "メールサーバ接続時：";
        
        // ---固定値--------------------------------------
        /// <summary>ポート番号の初期値</summary>
        public static uint PORT_DEFAULT = 0;
        
        ///<summary>句読点</summary>
        public static string PIRIOD = ".";

        /// <summary>1分</summary>
        public static int MINUTE_DEFAULT = 60;
        
        /// <summary>1秒</summary>
        public static int SECOND_DEFAULT = 1000;

        ///<summary>管理情報ファイルの拡張子</summary>
        public static string MANAGEMENT_EXTENSION = ".xml";
        
        /// <summary>byteの計算に使用する値（KB）</summary>
        public static long BYTE_CHANGING_SIZE = 1024;

        /// <summary>時刻フォーマット</summary>
        public static string DATETIME_FORMAT = "yyyyMMddHHmmss";
 
        /// <summary>メール受信ログの接続文言</summary>
        public static string CONNECT = Glossary.GetString(1334);

        /// <summary>メール受信ログの完了文言</summary>
        public static string FINISHED = Glossary.GetString(2890);

        /// <summary>周知系トランザクションログの送受信文言</summary>
        public static string SENDRECEIVE = Glossary.GetString(1236);

        /// <summary>周知系トランザクションログのDoc送信文言</summary>
        public static string DOC_SEND = Glossary.GetString(2891);

        /// <summary>周知系トランザクションログのDic送信文言</summary>
        public static string DIC_SEND = Glossary.GetString(2892);

        /// <summary>周知系トランザクションログのDoc受信文言</summary>
        public static string DOC_RECEIVE = Glossary.GetString(1443);

        /// <summary>周知系トランザクションログのDic受信文言</summary>
        public static string DIC_RECEIVE = Glossary.GetString(2893);

        /// <summary>周知系トランザクションログから周知CMモジュールに送るエラーコード（接続失敗）</summary>
        public static string E_CONNECT = Glossary.GetString(2894);

        /// <summary>周知系トランザクションログから周知CMモジュールに送るエラーコード（ディレクトリ操作失敗）</summary>
        public static string E_DIRLIST = Glossary.GetString(2895);

        /// <summary>周知系トランザクションログから周知CMモジュールに送るエラーコード（切断失敗）</summary>
        public static string E_DISCONNECT = Glossary.GetString(2896);

        /// <summary>周知系トランザクションログから周知CMモジュールに送るエラーコード（Dic送信失敗）</summary>
        public static string E_DIC_SEND_ERROR = Glossary.GetString(1759);

        /// <summary>周知系トランザクションログから周知CMモジュールに送るエラーコード（Dic受信失敗）</summary>
        public static string E_DIC_RECEIVE_ERROR = Glossary.GetString(2897);

        /// <summary>周知系トランザクションログから周知CMモジュールに送るエラーコード（Doc送信失敗）</summary>
        public static string E_DOC_SEND_ERROR = Glossary.GetString(2898);

        /// <summary>周知系トランザクションログから周知CMモジュールに送るエラーコード（Doc受信失敗）</summary>
        public static string E_DOC_RECEIVE_ERROR = Glossary.GetString(1444);

        /// <summary>周知系トランザクションログから周知CMモジュールに送るエラーコード（証跡添付サイズ超過）</summary>
        public static string E_ATTACH_OVER_SIZE = Glossary.GetString(1421);
    }
}

/*
 * Argument classes for the library's events, each derived from EventArgs. Data goes into internal
 * fields, so only code in this assembly can fill them, while subscribers read them through public
 * getters. The public setters are the Cancel properties on RequestEditJobDataEventArgs,
 * RequestDownloadSelectionEventArgs and UpdateProgressEventArgs, so a handler's answer stays in
 * the same args object for the raiser to read. FolderStatusChangedEventArgsBase carries a folder
 * list and a change type, and its two subclasses add nothing or a device and media setting.
 * EditJobDataShowEventArgs is the only one set through a constructor and has no setter at all.
 */
using System;
using System.Collections.Generic;
using DSS.DeviceOperation;
using DSS.DictationLib;
using DSS.FolderLib;

namespace DSS.FileOperationLib
{
    /// <summary>
    /// CommandStatusChangedイベントの引数格納クラス
    /// </summary>
    public class DeviceStatusChangeEventArgs : EventArgs
    {
        /// <summary>
        /// 処理の対象となっているデバイス
        /// </summary>
        internal Device targetDevice = null;
        /// <summary>
        /// 処理対象となっているデバイスのメディア種別
        /// </summary>
        internal MediaSetting targerMediaSetting = null;

        /// <summary>
        /// Returns the internal targetDevice field, which stays null unless the raiser assigns it.
        /// </summary>
        public Device TargetDevice
        {
            get
            {
                return targetDevice;
            }
        }

        /// <summary>
        /// Reads the field spelled targerMediaSetting; null when no media setting was given.
        /// </summary>
        public MediaSetting TargetMediaSetting
        {
            get
            {
                return targerMediaSetting;
            }
        }
    }

    /// <summary>
    /// フォルダの状態が変更された場合のイベント引数格納クラス
    /// </summary>
    public class FolderStatusChangedEventArgsBase : EventArgs
    {
        /// <summary>
        /// 状態が変更されたフォルダのリスト
        /// </summary>
        internal List<FolderReference> targetFolders = null;
        /// <summary>
        /// フォルダの変更内容
        /// </summary>
        internal FolderStatusChangedType changeType = FolderStatusChangedType.AllChange;

        /// <summary>
        /// 状態が変更されたフォルダのリスト
        /// </summary>
        public List<FolderReference> TargetFolders
        {
            // Returns the stored list itself, so a handler that edits it changes what later
            // handlers see.
            get
            {
                return targetFolders;
            }
        }
        /// <summary>
        /// フォルダの変更内容
        /// </summary>
        public FolderStatusChangedType statusChangeType
        {
            // Returns changeType, which is AllChange unless the raiser assigns another
            // FolderStatusChangedType.
            get
            {
                return changeType;
            }
        }
    }

    /// <summary>
    /// フォルダの状態が変更された場合のイベント引数格納クラス
    /// </summary>
    public class FolderStatusChangedEventArgs : FolderStatusChangedEventArgsBase
    {
    }

    /// <summary>
    /// フォルダの状態が変更された場合のイベント引数格納クラス
    /// </summary>
    public class DeviceFolderStatusChangedEventArgs : FolderStatusChangedEventArgsBase
    {
        /// <summary>
        /// 変更対象となったデバイス
        /// </summary>
        internal Device targetDevice = null;
        /// <summary>
        /// 変更対象となったデバイスのメディアタイプ
        /// </summary>
        internal MediaSetting targerMediaSetting = null;

        /// <summary>
        /// 変更対象となったデバイス
        /// </summary>
        public Device TargetDevice
        {
            // Null unless the raiser sets targetDevice; the folder list and change type come from
            // the base class.
            get
            {
                return targetDevice;
            }
        }
        
        /// <summary>
        /// 変更対象となったデバイスのメディアタイプ
        /// </summary>
        public MediaSetting TargetMediaSetting
        {
            // Reads the field spelled targerMediaSetting, the same spelling as in
            // DeviceStatusChangeEventArgs.
            get
            {
                return targerMediaSetting;
            }
        }
    }

    /// <summary>
    /// フォルダの状態が変更された場合のイベント引数格納クラス
    /// </summary>
    public class ItemStatusChangedEventArgs : EventArgs
    {
        /// <summary>
        /// 状態が変更されたフォルダ
        /// </summary>
        internal FolderReference targetFolder = null;
        /// <summary>
        /// 状態が変更された音声ファイルのリスト
        /// </summary>
        internal List<DictationReference> dictationList = null;
        /// <summary>
        /// 状態が変更された文書ファイルのリスト
        /// </summary>
        internal List<DocumentReference> documentList = null;

        /// <summary>
        /// 状態が変更されたフォルダ
        /// </summary>
        public FolderReference TargetFolder
        {
            // Any of the three members may be null, since none has a non-null default and they are
            // filled independently.
            get
            {
                return targetFolder;
            }
        }
        /// <summary>
        /// 状態が変更された音声ファイルのリスト
        /// </summary>
        public List<DictationReference> DictationList
        {
            // The list reference itself is returned, not a copy.
            get
            {
                return dictationList;
            }
        }
        /// <summary>
        /// 状態が変更された文書ファイルのリスト
        /// </summary>
        public List<DocumentReference> DocumentList
        {
            // Null when only dictations changed and no document list was assigned.
            get
            {
                return documentList;
            }
        }
    }

    /// <summary>
    /// 非同期コマンドの開始を通知するためのイベント引数格納クラス
    /// </summary>
    public class AsyncCommandStartedEventArgs : EventArgs
    {
        /// <summary>
        /// NONE is the starting value, so a started event whose kind was never set reports NONE.
        /// </summary>
        internal AsyncCommand commandKind = AsyncCommand.NONE;
        /// <summary>
        /// 開始したファイルコマンドの種別
        /// </summary>
        public AsyncCommand CommandKind
        {
            get
            {
                return commandKind;
            }
        }
    }

    /// <summary>
    /// 非同期コマンドの終了を通知するためのイベント引数格納クラス
    /// </summary>
    public class AsyncCommandCompletedEventArgs : EventArgs
    {
        /// <summary>
        /// 実行結果
        /// </summary>
        internal ResultCode resultCode = ResultCode.SUCCESS;
        /// <summary>
        /// 実行したファイルコマンドの種別
        /// </summary>
        internal AsyncCommand commandKind = AsyncCommand.NONE;
        /// <summary>
        /// エラーのあった音声ファイル
        /// </summary>
        internal List<ERROR_DICTATION> errorDictaions = null;
        /// <summary>
        /// エラーのあった文書ファイル
        /// </summary>
        internal List<ERROR_DOCUMENT> errorDocuments = null;

        /// <summary>
        /// 実行結果
        /// </summary>
        public ResultCode ResultCode
        {
            // Starts at SUCCESS, so args raised without an explicit result report success; the
            // error lists start null, so handlers have to null-check them before enumerating.
            get
            {
                return resultCode;
            }
        }
        /// <summary>
        /// 実行したファイルコマンドの種別
        /// </summary>
        public AsyncCommand CommandKind
        {
            // NONE until the raiser records which command finished.
            get
            {
                return commandKind;
            }
        }
        /// <summary>
        /// エラーのあった音声ファイルのリスト
        /// </summary>
        public List<ERROR_DICTATION> ErrorDictaions
        {
            // Keeps the spelling ErrorDictaions from its field; returns the stored list or null.
            get
            {
                return errorDictaions;
            }
        }
        /// <summary>
        /// エラーのあった文書ファイルのリスト
        /// </summary>
        public List<ERROR_DOCUMENT> ErrorDocuments
        {
            // Null unless document errors were recorded.
            get
            {
                return errorDocuments;
            }
        }
    }

    /// <summary>
    /// 同期コマンド実行時に通知イベントによって
    /// エラーのあったファイルのリストを
    /// 渡すためのイベント引数格納クラス
    /// </summary>
    public class SyncCommandErrorEventArgs : EventArgs
    {
        /// <summary>
        /// 実行結果
        /// </summary>
        internal ResultCode resultCode = ResultCode.SUCCESS;
        /// <summary>
        /// エラーのあった音声ファイル
        /// </summary>
        internal List<ERROR_DICTATION> errorDictaions = null;
        /// <summary>
        /// エラーのあった文書ファイル
        /// </summary>
        internal List<ERROR_DOCUMENT> errorDocuments = null;

        /// <summary>
        /// 実行結果
        /// </summary>
        public ResultCode ResultCode
        {
            // Same SUCCESS default as the async completion args, but with no command kind, since
            // this carries errors from a synchronous run.
            get
            {
                return resultCode;
            }
        }
        /// <summary>
        /// エラーのあった音声ファイルのリスト
        /// </summary>
        public List<ERROR_DICTATION> ErrorDictaions
        {
            // The stored error list or null; the spelling follows the field.
            get
            {
                return errorDictaions;
            }
        }
        /// <summary>
        /// エラーのあった文書ファイルのリスト
        /// </summary>
        public List<ERROR_DOCUMENT> ErrorDocuments
        {
            // Null unless document errors were recorded.
            get
            {
                return errorDocuments;
            }
        }
    }

    /// <summary>
    /// 業務データ編集要求イベントの引数格納クラス
    /// </summary>
    public class RequestEditJobDataEventArgs : EventArgs
    {
        /// <summary>
        /// キーモード用のファイルのデータ
        /// </summary>
        internal DictationReference dictation = null;
        /// <summary>
        /// キャンセルフラグ
        /// </summary>
        internal bool cancel;

        /// <summary>
        /// キーモード用のファイルのデータ
        /// </summary>
        public DictationReference Dictation
        {
            // Null unless the raiser supplies the dictation whose job data is to be edited.
            get
            {
                return dictation;
            }
        }
        /// <summary>
        /// イベント処理の戻り値
        /// </summary>
        public bool Cancel
        {
            // Defaults to false, so the request counts as not cancelled unless a handler sets it.
            get
            {
                return cancel;
            }
            // Every handler on a multicast event gets this same args object, so a value written
            // here is seen by later handlers and by the raiser.
            set
            {
                cancel = value;
            }
        }
    }

    /// <summary>
    /// ダウンロード要求イベントの引数格納クラス
    /// </summary>
    public class RequestDownloadSelectionEventArgs : EventArgs
    {

        /// <summary>
        /// 自動ダウンロードファイルリスト
        /// </summary>
        internal List<DictationSelect> selectList = new List<DictationSelect>();
        /// <summary>
        /// キャンセルフラグ
        /// </summary>
        internal bool cancel;

        /// <summary>
        /// 自動ダウンロードファイルリスト
        /// </summary>
        public List<DictationSelect> Selection
        {
            // Returns the list created with the args object rather than a copy, so handlers change
            // the selection by editing it in place; there is no setter.
            get { return selectList; }
        }
        /// <summary>
        /// イベント処理の戻り値
        /// </summary>
        public bool Cancel
        {
            // False by default; a handler sets true to refuse the download selection.
            get
            {
                return cancel;
            }
            // The stored value remains in the args object after the handler returns.
            set
            {
                cancel = value;
            }
        }
    }

    /// <summary>
    /// 音声関連のコマンド実行時の進捗報告用イベントの引数格納クラス
    /// </summary>
    public class UpdateProgressEventArgs : EventArgs
    {

        /// <summary>
        /// The fields start at an empty message queue, zero progress, no timeout and zero remaining
        /// value.
        /// </summary>
        internal Queue<string> message = new Queue<string>();
        internal long progress = 0;
        internal bool waitTimeout = false;
        internal long remainingValue = 0;
        internal bool cancel;

        /// <summary>
        /// 現在の進捗状況を表す値
        /// </summary>
        public long Progress
        {
            // A long, so large progress counts are stored without narrowing.
            get
            {
                return progress;
            }
        }
        /// <summary>
        /// プログレスバーの表示をブルーグレインにする
        /// </summary>
        public bool WaitTimeout
        {
            // False unless the raiser marks a wait timeout.
            get
            {
                return waitTimeout;
            }
        }
        /// <summary>
        /// Returns the queue itself; a handler that dequeues messages removes them from the args
        /// object for everyone after it.
        /// </summary>
        public Queue<string> Message
        {
            get
            {
                return message;
            }
        }
        /// <summary>
        /// 多量時処理中に残りの時間の算出用
        /// </summary>
        public long RemainingValue
        {
            // Zero unless the raiser supplies a value for estimating the remaining time.
            get
            {
                return remainingValue;
            }
        }
        /// <summary>
        /// イベント処理の戻り値
        /// </summary>
        public bool Cancel
        {
            // Cancel starts false, so progress continues unless a handler says otherwise.
            get
            {
                return cancel;
            }
            // The write lands in the shared args object and is visible to the raiser afterwards.
            set
            {
                cancel = value;
            }
        }
    }

    /// <summary>
    /// フォルダの状態を変更要求するイベントの引数格納クラス
    /// </summary>
    public class RefreshFolderEventArgs : EventArgs
    {
        /// <summary>
        /// Manual is explicitly 0x00 and Auto follows as 1.
        /// </summary>
        public enum RefreshType
        {
            Manual = 0x00,
            Auto,
        }

        /// <summary>
        /// Defaults to Manual, the zero member.
        /// </summary>
        internal RefreshType type = RefreshType.Manual;

        /// <summary>
        /// Null unless the raiser names the folder to refresh.
        /// </summary>
        internal FolderReference folderRef = null;

        /// <summary>
        /// Starts as an empty string rather than null, so DisplayName never reads null unless
        /// reassigned internally.
        /// </summary>
        internal string displayName = string.Empty;

        /// <summary>
        /// False by default; exposed publicly as End.
        /// </summary>
        internal bool endRefresh = false;

        /// <summary>
        /// 変更イベントの種類
        /// </summary>
        public RefreshType Type
        {
            get
            {
                return type;
            }
        }
        /// <summary>
        /// 変更対象のフォルダ
        /// </summary>
        public FolderReference Folder
        {
            get
            {
                return folderRef;
            }
        }
        /// <summary>
        /// 変更対象のフォルダの表示名
        /// </summary>
        public string DisplayName
        {
            get
            {
                return displayName;
            }
        }
        /// <summary>
        /// Returns endRefresh, which the raiser sets to mark the end of a refresh.
        /// </summary>
        public bool End
        {
            get
            {
                return endRefresh;
            }
        }
    }

    /// <summary>
    /// 音声ファイルプロパティ用ダイアログ表示開始イベントの引数格納クラス
    /// </summary>
    public class EditJobDataShowEventArgs : EventArgs
    {

        /// <summary>
        /// Assigned only in the constructor and never changed afterwards, since the class has no
        /// setter.
        /// </summary>
        private bool show;
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public EditJobDataShowEventArgs(bool showDialog)
        {
            // The constructor argument is the only way to set the value.
            show = showDialog;
        }

        /// <summary>
        /// true :表示する
        /// false:表示しない
        /// </summary>
        public bool Show
        {
            get
            {
                return show;
            }
        }
    }
}

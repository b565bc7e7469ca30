/*
 * Each class here holds the inputs for one file command: delete, copy, import, export, convert,
 * split, join, encrypt, decrypt, download, upload and a few narrower ones. Values are kept in
 * private fields behind internal get/set properties. No property validates, copies or derives
 * anything, so a setter stores exactly the reference it is given, and a list or queue changed by
 * the caller after assignment is changed inside the parameter object too. Fields without an
 * initializer start at the C# defaults: null for references, false for bool, zero for numbers and
 * the zero-valued member for enums. A few fields start explicitly at DeleteKinds.Unknown,
 * AudioFormat.None, CopyEffect.EFFECT_NONE or, for ShowComplete, true.
 */
using System.Collections.Generic;
using DSS.DictationLib;
using DSS.DeviceOperation;
using DSS.FolderLib;
using OptionManagement;
using System.Collections;  //ArrayList用
using ImportParam = DSS.FileOperationLib.CommandParams.ImportDictationParam;

namespace DSS.FileOperationLib.CommandParams
{
    /// <summary>
    /// Groups a parent folder, the dictation entries to remove and the kind of deletion for a
    /// dictation delete command; every member starts unset, so all three must be filled before use.
    /// </summary>
    internal class DeleteDictationParam
    {
        /// <summary>
        /// Null until assigned; nothing checks that the dictations in DictationList really belong
        /// to this folder.
        /// </summary>
        private FolderReference parentFolder = null;
        /// <summary>
        /// 削除する親フォルダ
        /// </summary>
        internal FolderReference ParentFolder
        {
            get { return parentFolder; }
            set { parentFolder = value; }
        }

        /// <summary>
        /// Starts null rather than empty, so code that reads DictationList before it is set gets
        /// null, not a zero-length list.
        /// </summary>
        private List<DictationReference> dictationList = null;
        /// <summary>
        /// 削除するファイルリスト(DictationReferenceクラス)
        /// </summary>
        internal List<DictationReference> DictationList
        {
            get { return dictationList; }
            set { dictationList = value; }
        }
        
        /// <summary>
        /// keyStatus is the store behind DeleteKind despite its name; a request that never sets
        /// DeleteKind reads back DeleteKinds.Unknown rather than the enum's zero value.
        /// </summary>
        private DeleteKinds keyStatus = DeleteKinds.Unknown;
        internal DeleteKinds DeleteKind
        {
            get { return keyStatus; }
            set { keyStatus = value; }
        }
    }

    /// <summary>
    /// Document counterpart of DeleteDictationParam with no deletion-kind member, so only the
    /// folder and the DocumentReference list travel with the request.
    /// </summary>
    internal class DeleteDocumentParam
    {
        /// <summary>
        /// Null until assigned, like every reference field in these classes without an initializer.
        /// </summary>
        private FolderReference parentFolder = null;
        /// <summary>
        /// 削除する親フォルダ
        /// </summary>
        internal FolderReference ParentFolder
        {
            get { return parentFolder; }
            set { parentFolder = value; }
        }

        /// <summary>
        /// Holds DocumentReference entries, not dictations; starts null.
        /// </summary>
        private List<DocumentReference> documentList = null;
        /// <summary>
        /// 削除するファイルリスト(DocumentReferenceクラス)
        /// </summary>
        internal List<DocumentReference> DocumentList
        {
            get { return documentList; }
            set { documentList = value; }
        }
    }

    /// <summary>
    /// Copy sources are full path strings, not DictationReference objects, so files outside any
    /// folder model can be named; the destination, however, is a FolderReference.
    /// </summary>
    internal class CopyDictationParam
    {
        /// <summary>
        /// No initializer, so DestFolder reads null until a caller sets it.
        /// </summary>
        private FolderReference destFolder;
        /// <summary>
        /// コピー先のフォルダ
        /// </summary>
        internal FolderReference DestFolder
        {
            get { return destFolder; }
            set { destFolder = value; }
        }

        /// <summary>
        /// The getter returns the stored list itself, so adding to SourceFileList after assignment
        /// changes the request.
        /// </summary>
        private List<string> srcFileList = null;
        /// <summary>
        /// コピーするファイル(フルパスのリスト)
        /// </summary>
        internal List<string> SourceFileList
        {
            get { return srcFileList; }
            set { srcFileList = value; }
        }

        /// <summary>
        /// The field and property keep the spelling exetensions/Exetensions; entries are plain
        /// strings and no format for them is enforced here.
        /// </summary>
        private List<string> exetensions = null;
        /// <summary>
        /// サポートする拡張子
        /// </summary>
        internal List<string> Exetensions
        {
            get { return exetensions; }
            set { exetensions = value; }
        }

        /// <summary>
        /// No initializer, so until set CopyEffect holds the CopyEffect member whose value is zero,
        /// unlike DownloadDictationParam and UploadDictationParam, which start at EFFECT_NONE
        /// explicitly.
        /// </summary>
        private CopyEffect effect;
        /// <summary>
        /// コピー後の動作
        /// </summary>
        internal CopyEffect CopyEffect
        {
            get { return effect; }
            set { effect = value; }
        }

        /// <summary>
        /// Defaults to false, so automatic renaming happens only when a caller turns it on.
        /// </summary>
        private bool autoRename;
        /// <summary>
        /// インポート時の自動名前変更
        /// </summary>
        internal bool AutoRename
        {
            get { return autoRename; }
            set { autoRename = value; }
        }
    }

    /// <summary>
    /// Repeats the copy inputs (destination folder, source paths, extensions) and adds import-only
    /// options: job data editing, original-file deletion with its confirmation flag, locked-file
    /// deletion and the automatic rename format, separator and replacement rules.
    /// </summary>
    internal class ImportDictationParam
    {
        /// <summary>
        /// Null until set; the same FolderReference type as CopyDictationParam.DestFolder.
        /// </summary>
        private FolderReference destFolder;
        /// <summary>
        /// コピー先のフォルダ
        /// </summary>
        internal FolderReference DestFolder
        {
            get { return destFolder; }
            set { destFolder = value; }
        }

        /// <summary>
        /// Full paths, as in CopyDictationParam; starts null.
        /// </summary>
        private List<string> srcFileList = null;
        /// <summary>
        /// コピーするファイル(フルパスのリスト)
        /// </summary>
        internal List<string> SourceFileList
        {
            get { return srcFileList; }
            set { srcFileList = value; }
        }

        private List<string> exetensions = null;
        /// <summary>
        /// サポートする拡張子
        /// </summary>
        internal List<string> Exetensions
        {
            get { return exetensions; }
            set { exetensions = value; }
        }

        /// <summary>
        /// False by default, so job data editing is off unless the caller enables it.
        /// </summary>
        private bool jobDataEdit;
        /// <summary>
        /// インポート時の業務データ編集利用の設定値
        /// </summary>
        internal bool JobDataEdit
        {
            get { return jobDataEdit; }
            set { jobDataEdit = value; }
        }

        /// <summary>
        /// OriginalDelete and OriginalDeleteConfirm are independent bools; nothing in this class
        /// ties one to the other, so any consumer has to look at both.
        /// </summary>
        private bool originalDelete;
        /// <summary>
        /// インポート時の元ファイルの削除
        /// </summary>
        internal bool OriginalDelete
        {
            get { return originalDelete; }
            set { originalDelete = value; }
        }
        /// <summary>
        /// A true value here means nothing on its own if OriginalDelete stays false, since the
        /// class does not link them.
        /// </summary>
        private bool originalDeleteConfirm;
        /// <summary>
        /// インポート時の元ファイルの削除の削除確認
        /// </summary>
        internal bool OriginalDeleteConfirm
        {
            get { return originalDeleteConfirm; }
            set { originalDeleteConfirm = value; }
        }
        
        /// <summary>
        /// Defaults to false like every other flag in this class.
        /// </summary>
        private bool deleteLockedFile;
        /// <summary>
        /// インポート時のロックされているファイル削除確認
        /// </summary>
        internal bool DeleteLockedFile
        {
            get { return deleteLockedFile; }
            set { deleteLockedFile = value; }
        }

        /// <summary>
        /// The rename format, separator and rule list below only carry data; whether they are used
        /// is left to whoever reads AutoRename.
        /// </summary>
        private bool autoRename;
        /// <summary>
        /// インポート時の自動名前変更
        /// </summary>
        internal bool AutoRename
        {
            get { return autoRename; }
            set { autoRename = value; }
        }

        /// <summary>
        /// ArrayList stores object elements, so a reader of RenameFormat must cast each entry back
        /// to the type its writer stored.
        /// </summary>
        private ArrayList renameFormat;
        /// <summary>
        /// ファイル名自動設定時の入力指示フォーマット
        /// </summary>
        internal ArrayList RenameFormat
        {
            get { return renameFormat; }
            set { renameFormat = value; }
        }

        /// <summary>
        /// The separator kind is a uint code, not a character; zero is the default when it is never
        /// set.
        /// </summary>
        private uint renameFormatSeparator;
        /// <summary>
        /// ファイル名自動設定時の各パーツセパレータの種類
        /// </summary>
        internal uint RenameFormatSeparator
        {
            get { return renameFormatSeparator; }
            set { renameFormatSeparator = value; }
        }

        /// <summary>
        /// Also an untyped ArrayList, so the element type of the rules is fixed only by the code
        /// that fills and reads it.
        /// </summary>
        private ArrayList ruleList;
        /// <summary>
        /// ファイル名自動設定時の置換ルール
        /// </summary>
        internal ArrayList RuleList
        {
            get { return ruleList; }
            set { ruleList = value; }
        }        
    }

    /// <summary>
    /// The source side is a FolderReference with separate dictation and document lists, while the
    /// destination is a plain path string, not a FolderReference as in the copy and import
    /// parameters.
    /// </summary>
    internal class ExportFileParam
    {
        /// <summary>
        /// No initializer; null until the export request is filled.
        /// </summary>
        private FolderReference srcFolder;
        /// <summary>
        /// ソースフォルダ
        /// </summary>
        internal FolderReference SourceFolder
        {
            get { return srcFolder; }
            set { srcFolder = value; }
        }

        /// <summary>
        /// Dictations and documents are exported from the same SourceFolder, each through its own
        /// list; either may stay null.
        /// </summary>
        private List<DictationReference> srcDictationList;
        /// <summary>
        /// ソース音声ファイル
        /// </summary>
        internal List<DictationReference> SourceDictationList
        {
            get { return srcDictationList; }
            set { srcDictationList = value; }
        }

        private List<DocumentReference> srcDocumentList;
        /// <summary>
        /// ソース文書データ
        /// </summary>
        internal List<DocumentReference> SourceDocumentList
        {
            get { return srcDocumentList; }
            set { srcDocumentList = value; }
        }

        /// <summary>
        /// A path string, so the destination need not be a folder known to the folder model.
        /// </summary>
        private string destFolder;
        /// <summary>
        /// ターゲットフォルダ
        /// </summary>
        internal string DestFolder
        {
            get { return destFolder; }
            set { destFolder = value; }
        }

        /// <summary>
        /// False by default, so exported files stay in place unless a caller asks for deletion.
        /// </summary>
        private bool originalDelete;
        /// <summary>
        /// 操作対象ファイルの削除フラグ
        /// </summary>
        internal bool OriginalDelete
        {
            get { return originalDelete; }
            set { originalDelete = value; }
        }

        /// <summary>
        /// Pairs with OriginalDelete to choose between removing from the folder and moving to the
        /// recycle bin; it starts at DeleteKinds.Unknown when no choice is made.
        /// </summary>
        private DeleteKinds deleteKind = DeleteKinds.Unknown;
        /// <summary>
        /// フォルダから削除／ゴミ箱に移動 指定
        /// </summary>
        internal DeleteKinds DeleteKind
        {
            get { return deleteKind; }
            set { deleteKind = value; }
        }
    }

    /// <summary>
    /// 音声ファイルコンバートコマンド用パラメータ
    /// </summary>
    internal class ConvertDictationParam
    {
        /// <summary>
        /// Convert reuses the export delete pair (OriginalDelete and DeleteKind) but writes to a
        /// single DestPath with one target AudioFormat; the parent folder starts null.
        /// </summary>
        private FolderReference parentFolder;
        /// <summary>
        /// コンバートする親フォルダ
        /// </summary>
        internal FolderReference ParentFolder
        {
            get { return parentFolder; }
            set { parentFolder = value; }
        }

        /// <summary>
        /// Several dictations can be converted in one request, all sharing DestPath and
        /// AudioFormat.
        /// </summary>
        private List<DictationReference> dictationList;
        /// <summary>
        /// コンバート対象の音声ファイル(複数)
        /// </summary>
        internal List<DictationReference> DictationList
        {
            get { return dictationList; }
            set { dictationList = value; }
        }

        /// <summary>
        /// A plain string path, null until set.
        /// </summary>
        private string destPath;
        /// <summary>
        /// コンバート先のパス
        /// </summary>
        internal string DestPath
        {
            get { return destPath; }
            set { destPath = value; }
        }

        /// <summary>
        /// AudioFormat.None is the starting value, so a convert request whose format was never
        /// chosen reads back None.
        /// </summary>
        private AudioFormat audioFormat = AudioFormat.None;
        /// <summary>
        /// コンバート後のフォーマット
        /// </summary>
        internal AudioFormat AudioFormat
        {
            get { return audioFormat; }
            set { audioFormat = value; }
        }

        /// <summary>
        /// The store is named deleteFile but is exposed as OriginalDelete, matching the property
        /// name in ExportFileParam.
        /// </summary>
        private bool deleteFile;
        /// <summary>
        /// 操作対象ファイルの削除フラグ
        /// </summary>
        internal bool OriginalDelete
        {
            get { return deleteFile; }
            set { deleteFile = value; }
        }

        /// <summary>
        /// Starts at DeleteKinds.Unknown, the same default as the other DeleteKind members in this
        /// file.
        /// </summary>
        private DeleteKinds deleteKind = DeleteKinds.Unknown;
        /// <summary>
        /// フォルダから削除／ゴミ箱に移動 指定
        /// </summary>
        internal DeleteKinds DeleteKind
        {
            get { return deleteKind; }
            set { deleteKind = value; }
        }
    }

    /// <summary>
    /// 音声ファイルスプリットコマンド用パラメータ
    /// </summary>
    internal class SplitDictationParam
    {
        /// <summary>
        /// Split acts on one DictationReference, not a list, inside this folder.
        /// </summary>
        private FolderReference folder;
        /// <summary>
        /// スプリットする親フォルダ
        /// </summary>
        internal FolderReference Folder
        {
            get { return folder; }
            set { folder = value; }
        }

        /// <summary>
        /// Null until set; only one dictation per split request.
        /// </summary>
        private DictationReference dictation;
        /// <summary>
        /// スプリット対象の音声ファイル
        /// </summary>
        internal DictationReference Dictation
        {
            get { return dictation; }
            set { dictation = value; }
        }

        /// <summary>
        /// The output names are in a Queue, so a consumer that dequeues them takes them in
        /// insertion order and empties the same queue the caller handed in.
        /// </summary>
        private Queue<string> fileNames;
        /// <summary>
        /// スプリット先の名前
        /// </summary>
        internal Queue<string> FileNames
        {
            get { return fileNames; }
            set { fileNames = value; }
        }

        /// <summary>
        /// An int with no range check here; zero or negative positions pass through unchanged.
        /// </summary>
        private int splitPosition;
        /// <summary>
        /// ファイルの分割位置
        /// </summary>
        internal int SplitPosition
        {
            get { return splitPosition; }
            set { splitPosition = value; }
        }

        /// <summary>
        /// Starts at AudioFormat.None, like the convert and join formats.
        /// </summary>
        private AudioFormat audioFormat = AudioFormat.None;
        /// <summary>
        /// スプリットする音声ファイルのフォーマット
        /// </summary>
        internal AudioFormat AudioFormat
        {
            get { return audioFormat; }
            set { audioFormat = value; }
        }
    }

    /// <summary>
    /// 音声ファイル結合コマンド用パラメータ
    /// </summary>
    internal class JoinDictationParam
    {
        /// <summary>
        /// Join has the opposite shape of split: several dictations in, one output FileName.
        /// </summary>
        private FolderReference folder;
        /// <summary>
        /// 結合する親フォルダ
        /// </summary>
        internal FolderReference Folder
        {
            get { return folder; }
            set { folder = value; }
        }

        /// <summary>
        /// The list order is whatever the caller built; the class does not sort it.
        /// </summary>
        private List<DictationReference> dictationList;
        /// <summary>
        /// 結合対象の音声ファイル(複数)
        /// </summary>
        internal List<DictationReference> DictationList
        {
            get { return dictationList; }
            set { dictationList = value; }
        }

        /// <summary>
        /// A single name string for the joined result; null until set.
        /// </summary>
        private string fileName;
        /// <summary>
        /// 結合先の名前
        /// </summary>
        internal string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        /// <summary>
        /// Starts at AudioFormat.None until the caller picks a format.
        /// </summary>
        private AudioFormat audioFormat = AudioFormat.None;
        /// <summary>
        /// 結合する音声ファイルのフォーマット
        /// </summary>
        internal AudioFormat AudioFormat
        {
            get { return audioFormat; }
            set { audioFormat = value; }
        }
    }

    /// <summary>
    /// 音声ファイル暗号化コマンド用パラメータ
    /// </summary>
    internal class EncryptFileParam
    {
        /// <summary>
        /// Encryption can cover dictations and documents of one folder in the same request.
        /// </summary>
        private FolderReference folder;
        /// <summary>
        /// 暗号化対象ファイルの親フォルダ
        /// </summary>
        internal FolderReference Folder
        {
            get { return folder; }
            set { folder = value; }
        }

        /// <summary>
        /// May stay null when only documents are given, since nothing requires both lists.
        /// </summary>
        private List<DictationReference> dictationList;
        /// <summary>
        /// 暗号化対象の音声ファイル(複数)
        /// </summary>
        internal List<DictationReference> DictationList
        {
            get { return dictationList; }
            set { dictationList = value; }
        }

        /// <summary>
        /// Documents are listed separately from dictations; starts null.
        /// </summary>
        private List<DocumentReference> documentList;
        /// <summary>
        /// 暗号化対象の文書ファイル(複数)
        /// </summary>
        internal List<DocumentReference> DocumentList
        {
            get { return documentList; }
            set { documentList = value; }
        }
    }

    /// <summary>
    /// 音声ファイル復号化コマンド用パラメータ
    /// </summary>
    internal class DecryptFileParam
    {
        /// <summary>
        /// Same three members as EncryptFileParam: a folder plus dictation and document lists.
        /// </summary>
        private FolderReference folder;
        /// <summary>
        /// 復号化対象ファイルの親フォルダ
        /// </summary>
        internal FolderReference Folder
        {
            get { return folder; }
            set { folder = value; }
        }

        /// <summary>
        /// Null until assigned.
        /// </summary>
        private List<DictationReference> dictationList;
        /// <summary>
        /// 復号化対象の音声ファイル(複数)
        /// </summary>
        internal List<DictationReference> DictationList
        {
            get { return dictationList; }
            set { dictationList = value; }
        }

        /// <summary>
        /// Null until assigned, like the dictation list.
        /// </summary>
        private List<DocumentReference> documentList;
        /// <summary>
        /// 復号化対象の文書ファイル(複数)
        /// </summary>
        internal List<DocumentReference> DocumentList
        {
            get { return documentList; }
            set { documentList = value; }
        }
    }
    
    /// <summary>
    /// The largest parameter set: source and destination folder lists, an optional specific folder,
    /// an optional dictation subset, the import-style rename and delete options, and flags that
    /// record how the download was started.
    /// </summary>
    internal class DownloadDictationParam
    {
        /// <summary>
        /// Source and destination folders are two separate lists; nothing in this class keeps their
        /// lengths or order matched.
        /// </summary>
        private List<FolderReference> srcFolderList = null;
        /// <summary>
        /// ダウンロード元フォルダのリスト
        /// </summary>
        internal List<FolderReference> SourceFolderList
        {
            get { return srcFolderList; }
            set { srcFolderList = value; }
        }

        /// <summary>
        /// Starts null, like SourceFolderList.
        /// </summary>
        private List<FolderReference> destFolderList = null;
        /// <summary>
        /// ダウンロード先フォルダのリスト
        /// </summary>
        internal List<FolderReference> DestFolderList
        {
            get { return destFolderList; }
            set { destFolderList = value; }
        }

        /// <summary>
        /// A single FolderReference beside the destination list; it defaults to null.
        /// </summary>
        private FolderReference specificFolder;
        /// <summary>
        /// ダウンロード先の特定フォルダ
        /// </summary>
        internal FolderReference SpecificFolder
        {
            get { return specificFolder; }
            set { specificFolder = value; }
        }

        /// <summary>
        /// Stays null unless specific dictations were picked, so null and a filled list are the two
        /// cases a reader has to tell apart.
        /// </summary>
        private List<DictationReference> dictationList = null;
        /// <summary>
        /// 指定があるときはコピーするファイル(DictationReferenceのリスト)
        /// </summary>
        internal List<DictationReference> DictationList
        {
            get { return dictationList; }
            set { dictationList = value; }
        }

        /// <summary>
        /// Same meaning and false default as ImportDictationParam.JobDataEdit.
        /// </summary>
        private bool jobDataEdit;
        /// <summary>
        /// インポート時の業務データ編集利用の設定値
        /// </summary>
        internal bool JobDataEdit
        {
            get { return jobDataEdit; }
            set { jobDataEdit = value; }
        }

        /// <summary>
        /// False by default; the rename format, separator and rules below only carry data.
        /// </summary>
        private bool autoRename;
        /// <summary>
        /// インポート時の自動名前変更
        /// </summary>
        internal bool AutoRename
        {
            get { return autoRename; }
            set { autoRename = value; }
        }

        /// <summary>
        /// Untyped ArrayList, as in the import parameters; entries need casting when read.
        /// </summary>
        private ArrayList renameFormat;
        /// <summary>
        /// ファイル名自動設定時の入力指示フォーマット
        /// </summary>
        internal ArrayList RenameFormat
        {
            get { return renameFormat; }
            set { renameFormat = value; }
        }

        /// <summary>
        /// A uint code whose zero default applies when no separator is chosen.
        /// </summary>
        private uint renameFormatSeparator;
        /// <summary>
        /// ファイル名自動設定時の各パーツセパレータの種類
        /// </summary>
        internal uint RenameFormatSeparator
        {
            get { return renameFormatSeparator; }
            set { renameFormatSeparator = value; }
        }

        /// <summary>
        /// Independent of OriginalDeleteConfirm; both start false.
        /// </summary>
        private bool originalDelete;
        /// <summary>
        /// ダウンロード時の元ファイルの削除
        /// </summary>
        internal bool OriginalDelete
        {
            get { return originalDelete; }
            set { originalDelete = value; }
        }
        /// <summary>
        /// False by default, like every bool here except ShowComplete.
        /// </summary>
        private bool originalDeleteConfirm;
        /// <summary>
        /// ダウンロード時の元ファイルの削除の削除確認
        /// </summary>
        internal bool OriginalDeleteConfirm
        {
            get { return originalDeleteConfirm; }
            set { originalDeleteConfirm = value; }
        }
        
        /// <summary>
        /// Locked-file deletion is a separate switch from OriginalDelete; both must be read.
        /// </summary>
        private bool deleteLockedFile;
        /// <summary>
        /// ダウンロード時のロックされているファイル削除確認
        /// </summary>
        internal bool DeleteLockedFile
        {
            get { return deleteLockedFile; }
            set { deleteLockedFile = value; }
        }

        /// <summary>
        /// An ArrayList of rules whose element type is not fixed by this class.
        /// </summary>
        private ArrayList ruleList;
        /// <summary>
        /// ファイル名自動設定時の置換ルール
        /// </summary>
        internal ArrayList RuleList
        {
            get { return ruleList; }
            set { ruleList = value; }
        }

        /// <summary>
        /// False unless the caller marks that the selection also covered automatic downloads.
        /// </summary>
        private bool selectDictationWithAutoDownload;
        /// <summary>
        /// 自動ダウンロードも対象にファイルを選択したか
        /// </summary>
        internal bool SelectDictationWithAutoDownload
        {
            get { return selectDictationWithAutoDownload; }
            set { selectDictationWithAutoDownload = value; }
        }
        
        /// <summary>
        /// Starts at EFFECT_NONE explicitly, unlike CopyDictationParam, whose effect has no
        /// initializer.
        /// </summary>
        private CopyEffect effect = CopyEffect.EFFECT_NONE;
        /// <summary>
        /// コピー後の動作
        /// </summary>
        internal CopyEffect Effect
        {
            get { return effect; }
            set { effect = value; }
        }

        /// <summary>
        /// False by default; set by the caller when audio was transferred without a check.
        /// </summary>
        private bool downloadAllFiles;
        /// <summary>
        /// ノーチェックで音声を転送したか
        /// </summary>
        internal bool DownloadAllFiles
        {
            get { return downloadAllFiles; }
            set { downloadAllFiles = value; }
        }

        /// <summary>
        /// False by default; set when the download runs because of the key mode.
        /// </summary>
        private bool advancedDownload;
        /// <summary>
        /// キーモードに伴うダウンロード実行
        /// </summary>
        internal bool AdvancedDownload
        {
            get { return advancedDownload; }
            set { advancedDownload = value; }
        }

        /// <summary>
        /// ShowComplete is the only field in these classes that starts true, so the completion
        /// dialog stays on until a caller clears it.
        /// </summary>
        private bool showComplete = true;
        /// <summary>
        /// ダイアログの表示(書き戻し時は非表示になる)
        /// </summary>
        internal bool ShowComplete
        {
            get { return showComplete; }
            set { showComplete = value; }
        }
    }

    /// <summary>
    /// Sources can be given both as DictationReference entries and as path strings; the two lists
    /// sit side by side and both start null.
    /// </summary>
    internal class UploadDictationParam
    {
        /// <summary>
        /// Null until set; the folder the dictations come from.
        /// </summary>
        private FolderReference srcFolder;
        /// <summary>
        /// ソースフォルダ
        /// </summary>
        internal FolderReference SourceFolder
        {
            get { return srcFolder; }
            set { srcFolder = value; }
        }

        /// <summary>
        /// Null until set, like SourceFolder.
        /// </summary>
        private FolderReference destFolder;
        /// <summary>
        /// ターゲットフォルダ
        /// </summary>
        internal FolderReference DestFolder
        {
            get { return destFolder; }
            set { destFolder = value; }
        }

        /// <summary>
        /// Carries references to dictations in SourceFolder.
        /// </summary>
        private List<DictationReference> dictationList;
        /// <summary>
        /// ソース音声ファイル
        /// </summary>
        internal List<DictationReference> DictationList
        {
            get { return dictationList; }
            set { dictationList = value; }
        }

        /// <summary>
        /// Path strings describing source audio; filled independently of DictationList.
        /// </summary>
        private List<string> fileList;
        /// <summary>
        /// ソース音声ファイル
        /// </summary>
        internal List<string> FileList
        {
            get { return fileList; }
            set { fileList = value; }
        }

        /// <summary>
        /// Starts at EFFECT_NONE, matching DownloadDictationParam.Effect.
        /// </summary>
        private CopyEffect effect = CopyEffect.EFFECT_NONE;
        /// <summary>
        /// コピー後の動作
        /// </summary>
        internal CopyEffect Effect
        {
            get { return effect; }
            set { effect = value; }
        }

        /// <summary>
        /// False by default, so uploads keep their names unless renaming is requested.
        /// </summary>
        private bool autoRename;
        /// <summary>
        /// インポート時の自動名前変更
        /// </summary>
        internal bool AutoRename
        {
            get { return autoRename; }
            set { autoRename = value; }
        }
    }

    /// <summary>
    /// Holds only a dictation list; it is null until assigned.
    /// </summary>
    internal class DNSDictationParam
    {
        /// <summary>
        /// The only member of this class; null until a caller sets it.
        /// </summary>
        private List<DictationReference> dictationList;
        /// <summary>
        /// タッチ音声ファイル
        /// </summary>
        internal List<DictationReference> DictationList
        {
            get { return dictationList; }
            set { dictationList = value; }
        }
    }

    /// <summary>
    /// Carries a single folder reference; the class name is kept as spelled.
    /// </summary>
    internal class RestorationNetwokStatusParam
    {
        /// <summary>
        /// Null until the caller names the folder.
        /// </summary>
        private FolderReference targetFolder;
        /// <summary>
        /// 監視対象フォルダ
        /// </summary>
        internal FolderReference TargetFolder
        {
        	get { return targetFolder; }
        	set { targetFolder = value; }
        }
    }
}

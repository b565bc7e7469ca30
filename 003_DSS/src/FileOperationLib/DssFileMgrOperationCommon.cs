/*
 * Defines small carriers that file-operation code passes around. One pairs a sync flag with a
 * command name, and one ties a dictation to its folder with a selection mark. One holds the
 * folder-monitor timer interval and first delay. SubFolderCommandRequest collects sub-folder paths
 * to create, delete and rename, checking and trimming each path before it is queued.
 */
using System;
using System.Collections.Generic;
using DSS.DictationLib;

namespace DSS.FileOperationLib
{
    /// <summary>
    /// 共通の条件設定を保持する
    /// </summary>
    public class CommandSpecification
    {
        /// <summary>
        /// Internal fields, so code in this assembly can set them directly while outside callers
        /// only read them through the properties.
        /// </summary>
        internal bool syncMethod;
        internal AsyncCommand commandName;

        internal CommandSpecification()
        {
        }

        /// <summary>
        /// Both values are stored as given, with no checks.
        /// </summary>
        internal CommandSpecification(bool syncMethod,
                                      AsyncCommand commandName)
        {
            this.syncMethod = syncMethod;
            this.commandName = commandName;
        }

        public bool IsSyncMethod
        {
            get { return syncMethod; }
        }

        public AsyncCommand CommandName
        {
            get { return commandName; }
        }
    }

    /// <summary>
    /// ディクテーション情報に選択状態をマーキングする
    /// </summary>
    public class DictationSelect
    {
        internal FolderLib.FolderReference folder;
        internal DictationReference dictation;
        /// <summary>
        /// Starts as true, so a new instance counts as selected until a caller clears Select.
        /// </summary>
        internal bool select = true;

        internal DictationSelect()
        {
        }

        internal DictationSelect(FolderLib.FolderReference folder, DictationReference dictation)
        {
            this.folder = folder;
            this.dictation = dictation;
        }

        public bool Select
        {
            get { return select; }
            set { select = value; }
        }

        public FolderLib.FolderReference Folder
        {
            get { return folder; }
        }

        public DictationReference Dictation
        {
            get { return dictation; }
        }
    }

    #region フォルダ情報監視用、割り込みタイマー設定情報
    /// <summary>
    /// フォルダ情報監視用、割り込みタイマー設定情報
    /// </summary>
    class AutoRefreshTimerParam
    {
        /// <summary>
        /// TimeSpan(days, hours, minutes, seconds), so the default monitor interval is 10 minutes.
        /// </summary>
        TimeSpan interval = new TimeSpan(0, 0, 10, 0);
        /// <summary>
        /// The default wait before the first monitor run is 10 seconds.
        /// </summary>
        TimeSpan firstWaitSec = new TimeSpan(0, 0, 0, 10);

        /// <summary>
        /// 監視間隔
        /// </summary>
        public TimeSpan RefreshInterval
        {
            get
            {
                return interval;
            }
            set
            {
                interval = value;
            }
        }
        /// <summary>
        /// 初回監視開始までの待機時間
        /// </summary>
        public TimeSpan FirstWaitSeconds
        {
            get
            {
                return firstWaitSec;
            }
            set
            {
                firstWaitSec = value;
            }
        }
    }
    #endregion

    #region フォルダ構成を変更する際の引数を示すクラス
    /// <summary>
    /// サブフォルダ構成を変更する、引数を示すクラス
    /// </summary>
    public class SubFolderCommandRequest
    {
        private List<string> addFolders = new List<string>();
        private List<string> removeFolders = new List<string>();
        private List<RenameInfo> renameFolders = new List<RenameInfo>();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SubFolderCommandRequest()
        {
        }
        /// <summary>
        /// コピー・コンストラクタ
        /// </summary>
        /// <param name="from"></param>
        public SubFolderCommandRequest(SubFolderCommandRequest from)
        {
            // A null source leaves all three lists empty instead of throwing.
            if (from != null)
            {
                // The path strings are immutable, so copying their references still gives lists
                // that change independently of the source.
                addFolders.AddRange(from.AddFolders.ToArray());
                removeFolders.AddRange(from.RemoveFolders.ToArray());
                RenameInfo[] renames = from.RenameFolders.ToArray();
                // Each RenameInfo is rebuilt, so changing an entry in the copy does not change the
                // source request's entry.
                foreach (RenameInfo rename in renames)
                {
                    renameFolders.Add(new RenameInfo(rename.OldPath, rename.NewPath));
                }
            }
        }

        /// <summary>
        /// フォルダ作成用メソッド
        /// </summary>
        /// <param name="folderPath"></param>
        /// <returns></returns>
        public ResultCode Add(string folderPath)
        {
            // A null or empty path returns the EMPTY code. A whitespace-only path such as "  "
            // passes this check, trims to "", and returns the TRIM code instead.
            if (string.IsNullOrEmpty(folderPath))
                return ResultCode.SUBFOLDER_COMMAND_EMPTY_FOLDERPATH;

            folderPath = folderPath.Trim();
            if (string.IsNullOrEmpty(folderPath))
                return ResultCode.SUBFOLDER_COMMAND_TRIM_FOLDERPATH;

            // Duplicates are not checked, so adding the same path twice queues it twice.
            addFolders.Add(folderPath);

            return ResultCode.SUCCESS;
        }

        /// <summary>
        /// フォルダ削除用メソッド
        /// </summary>
        /// <param name="folderPath"></param>
        /// <returns></returns>
        public ResultCode Remove(string folderPath)
        {
            if (string.IsNullOrEmpty(folderPath))
                return ResultCode.SUBFOLDER_COMMAND_EMPTY_FOLDERPATH;

            folderPath = folderPath.Trim();
            if (string.IsNullOrEmpty(folderPath))
                return ResultCode.SUBFOLDER_COMMAND_TRIM_FOLDERPATH;

            // A path queued for removal is not taken out of addFolders, so one path can sit in
            // both lists.
            removeFolders.Add(folderPath);

            return ResultCode.SUCCESS;
        }

        /// <summary>
        /// フォルダ名称変更用メソッド
        /// </summary>
        /// <param name="folderPath">現在のフォルダ名称</param>
        /// <param name="newPath">新しいフォルダ名称</param>
        /// <returns></returns>
        public ResultCode Rename(string folderPath, string newPath)
        {
            // The EMPTY code is returned if either path is null or empty, before any trimming.
            if (string.IsNullOrEmpty(folderPath) ||
                string.IsNullOrEmpty(newPath))
                return ResultCode.SUBFOLDER_COMMAND_EMPTY_FOLDERPATH;

            // Both paths are trimmed before the second check, so " a " renamed to "b " is stored
            // as "a" to "b".
            folderPath = folderPath.Trim();
            newPath = newPath.Trim();
            if (string.IsNullOrEmpty(folderPath) ||
                string.IsNullOrEmpty(newPath))
                return ResultCode.SUBFOLDER_COMMAND_TRIM_FOLDERPATH;

            renameFolders.Add(new RenameInfo(folderPath, newPath));

            return ResultCode.SUCCESS;
        }

        /// <summary>
        /// 作成フォルダリストを取得する
        /// </summary>
        public List<string> AddFolders
        {
            // Returns the list itself, so items added through this property skip the checks done
            // by Add.
            get { return addFolders; }
        }

        /// <summary>
        /// 削除フォルダリストを取得する
        /// </summary>
        public List<string> RemoveFolders
        {
            get { return removeFolders; }
        }

        /// <summary>
        /// 変更フォルダ情報リストを取得する
        /// </summary>
        public List<RenameInfo> RenameFolders
        {
            get { return renameFolders; }
        }

        /// <summary>
        /// フォルダ名称変更情報クラス
        /// </summary>
        public class RenameInfo : System.Collections.IComparer
        {
            private string oldPath;
            private string newPath;

            public RenameInfo()
            {
            }

            /// <summary>
            /// Stores the arguments as given, including null; only the property setters turn null
            /// into an empty string.
            /// </summary>
            public RenameInfo(string oldPath, string newPath)
            {
                this.oldPath = oldPath;
                this.newPath = newPath;
            }

            /// <summary>
            /// 現在のフォルダ名称
            /// </summary>
            public string OldPath
            {
                get { return oldPath; }
                // A null value is replaced with an empty string, so values set through the
                // property never read back as null.
                set { oldPath = value ?? string.Empty; }
            }

            /// <summary>
            /// 変更後のフォルダ名称
            /// </summary>
            public string NewPath
            {
                get { return newPath; }
                set { newPath = value ?? string.Empty; }
            }

            /// <summary>
            /// ソート用
            /// </summary>
            /// <param name="x"></param>
            /// <param name="y"></param>
            /// <returns></returns>
            public int Compare(object x, object y)
            {
                // Null sorts before any non-null value, and two nulls compare equal.
                if (x == null)
                {
                    if (y == null)
                        return 0;
                    else
                        return -1;
                }
                else
                {
                    if (y == null)
                        return 1;
                    // Two RenameInfo objects are ordered by OldPath with string.CompareTo, which
                    // is culture-sensitive. For example, "a" sorts before "b" and returns a
                    // negative number.
                    if (x is RenameInfo && y is RenameInfo)
                        return (x as RenameInfo).OldPath.CompareTo((y as RenameInfo).OldPath);
                }
                // A non-null pair that is not two RenameInfo objects compares as equal.
                return 0;
            }
        }
    }
    #endregion
}

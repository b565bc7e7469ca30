/*
 * Watches registered folders for file and directory changes and turns them into updates of the
 * folder and work-item model on one background thread. AddFolder creates a WatchInfo for a folder
 * and starts WatchEventThread. That thread creates pending watchers, disposes retired ones and
 * hands queued events to the FileOperation processor. Watcher callbacks run on FileSystemWatcher
 * threads and only filter and enqueue events, through OnFileWatchChanged. Events for paused
 * folders, or for files with a reservation file, are held in waitQueue and rechecked every cycle.
 * lockFolder guards the folder, pause and retirement lists, and lockQueue guards both event
 * queues.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using DSS.DictationLib;
using DSS.FileOperationLib;
using DSS.FileOperationLib.Log;
using DSS.DictationXMLLib;

namespace DSS.FolderLib
{
    using ResultCode = DSS.FileOperationLib.ResultCode;
    /// <summary>
    /// FileSystemWatcherを管理するクラス
    /// </summary>
    internal class FolderWatcherManager : IDisposable
    {
        #region Definitions

        /// <summary>
        /// Used as the source name in the error and warning logs of this class and of WatchInfo;
        /// the debug logs use their own fixed tag instead.
        /// </summary>
        private const string className = "FolderWatcherManager";

        #region フォルダー属性ファイル

        /// <summary>フォルダー属性ファイル名</summary>
        internal const string folderAttribute = "folderattr.xml";
        /// <summary>フォルダー属性ファイル名(オプション用)</summary>
        internal const string folderAttributeOpt = "folderattr.xml.optionxml";

        #endregion

        /// <summary>パターン待機時間(ミリ秒)</summary>
        private const int WAIT_TIME = 50;

        /// <summary>管理クラスのシングルトンインスタンス</summary>
        private static FolderWatcherManager instance;
        /// <summary>イベント処理スレッド</summary>
        private Thread watchEventThread = null;
        
        #endregion

        #region Members

        /// <summary>
        /// WatchInfoクラス
        /// </summary>
        internal class WatchInfo : IDisposable
        {
            #region Definitions

            /// <summary>ファイルを監視する際のFileSystemWatcherの監視フィルター</summary>
            private const string WATCH_FILTER = "*.*";

            #endregion

            #region Members

            /// <summary>監視フォルダのパス</summary>
            private string folderPath = string.Empty;
            /// <summary>監視対象とする拡張子のリスト</summary>
            private List<string> extensions = new List<string>();
            /// <summary>参照カウンター</summary>
            private int refCount = 1;
            /// <summary>監視フラグ</summary>
            private bool enableWatch = true;

            /// <summary>ファイルの監視インスタンス</summary>
            private FileSystemWatcher fileWatcher = null;
            /// <summary>ディレクトリの監視インスタンス</summary>
            private FileSystemWatcher directoryWatcher = null;

            /// <summary>初期化完了フラグ</summary>
            private bool initialized = false;

            /// <summary>同時アクセス防止</summary>
            private object lockWatcher = new object();

            #endregion

            /// <summary>ファイルに変更があった場合に発生するイベント</summary>
            public FileWatchEventHandler Changed = null;
            /// <summary>エラーが発生した場合に発生するイベント</summary>
            public ErrorEventHandler Error = null;

            /// <summary>
            /// コンストラクター
            /// </summary>
            /// <param name="path">監視フォルダのパス</param>
            public WatchInfo(string path)
            {
                // A null or empty path leaves folderPath empty, and Initialize then returns false
                // without creating any watcher.
                if (!string.IsNullOrEmpty(path))
                {
                    // Normalized with FolderPathPlastic into a form FileSystemWatcher accepts, for
                    // example E: becomes E:\ and E:\Dict\ becomes E:\Dict.
                    this.folderPath = FolderPathPlastic(path);
                }
            }

            /// <summary>
            /// デストラクタ
            /// </summary>
            ~WatchInfo()
            {
                // The finalizer reuses Dispose, so the watchers are released under lockWatcher
                // here too.
                this.Dispose();
            }

            #region IDisposable メンバ

            /// <summary>インスタンスが保持したリソースの解放</summary>
            public void Dispose()
            {
                // lockWatcher serializes disposal with Initialize and the EnableWatch setter, so a
                // watcher is not created or toggled while it is being torn down.
                lock (lockWatcher)
                {
                    // Each watcher is disposed in its own try block, so an exception from the file
                    // watcher still lets the directory watcher be released. Each field is nulled
                    // afterwards, so a repeated Dispose call skips it.
                    try
                    {
                        if (fileWatcher != null)
                        {
                            fileWatcher.Dispose();
                            fileWatcher = null;
                        }
                    }
                    catch (Exception e)
                    {
                        //何もしない
                    }
                    try
                    {
                        if (directoryWatcher != null)
                        {
                            directoryWatcher.Dispose();
                            directoryWatcher = null;
                        }
                    }
                    catch (Exception e)
                    {
                        //何もしない
                    }
                }
                // Placed outside the lock; after an explicit Dispose the finalizer is no longer
                // run for this instance.
                GC.SuppressFinalize(this);
            }

            #endregion

            #region Methods

            /// <summary>
            /// 初期化
            /// </summary>
            /// <returns>初期化成功</returns>
            public bool Initialize()
            {
                // Without a folder path there is nothing to watch. initialized stays false, and
                // the event thread, which collects every uninitialized WatchInfo each cycle, calls
                // this again on its next pass.
                if (string.IsNullOrEmpty(this.folderPath))
                {
                    return false;
                }

                bool ret = true;
                lock (lockWatcher)
                {
                    try
                    {
                        // Guard so the watchers are created at most once. The event thread calls
                        // this, not AddFolder, so watching begins on the thread's first cycle
                        // after registration.
                        if (fileWatcher == null && !initialized)
                        {
                            // The file watcher covers the whole subtree with filter *.*. Filtering
                            // by extension is done afterwards in IsTargetFile, not by the watcher.
                            fileWatcher = new FileSystemWatcher(folderPath, WATCH_FILTER);
                            fileWatcher.IncludeSubdirectories = true;
                            // A larger internal buffer (256 KB) makes overflow less likely when
                            // many changes arrive at once. FileSystemWatcher reports an overflow
                            // through its Error event.
                            fileWatcher.InternalBufferSize = 256 * 1024;//256KByte 
                            // FileName reports file creates, deletes and renames, and LastWrite
                            // reports content changes. Directory names are left to the second
                            // watcher.
                            fileWatcher.NotifyFilter = System.IO.NotifyFilters.FileName | System.IO.NotifyFilters.LastWrite;
                            fileWatcher.Changed += new FileSystemEventHandler(FileSystemWatcher_FileChanged);
                            fileWatcher.Created += new FileSystemEventHandler(FileSystemWatcher_FileChanged);
                            fileWatcher.Deleted += new FileSystemEventHandler(FileSystemWatcher_FileChanged);
                            // Renames get their own handler so that the old name and the new name
                            // can each be checked against the target extensions.
                            fileWatcher.Renamed += new RenamedEventHandler(FileSystemWatcher_FileRenamed);
                            fileWatcher.Error += new ErrorEventHandler(FileSystemWatcher_Error);
                            // Takes the current EnableWatch value, so an EnableWatch(false) call
                            // made before initialization is still honored.
                            fileWatcher.EnableRaisingEvents = EnableWatch;

                            // The second watcher reports only directory name changes, so folder
                            // creates, deletes and renames reach the queue as events with isDir
                            // set, apart from file events.
                            directoryWatcher = new FileSystemWatcher(folderPath, WATCH_FILTER);
                            directoryWatcher.IncludeSubdirectories = true;
                            directoryWatcher.NotifyFilter = System.IO.NotifyFilters.DirectoryName;
                            directoryWatcher.Created += new FileSystemEventHandler(FileSystemWatcher_DirChanged);
                            directoryWatcher.Deleted += new FileSystemEventHandler(FileSystemWatcher_DirChanged);
                            directoryWatcher.Renamed += new RenamedEventHandler(FileSystemWatcher_DirRenamed);
                            directoryWatcher.Error += new ErrorEventHandler(FileSystemWatcher_Error);
                            directoryWatcher.EnableRaisingEvents = EnableWatch;

                            // Set only after both watchers are built. If a FileSystemWatcher
                            // constructor throws, for example for a folder that does not exist,
                            // the catch leaves this false and the method returns false.
                            initialized = true;
                        }
                    }
                    catch (Exception e)
                    {
                        ret = false;
                    }
                }
                return ret;
            }

            #endregion

            #region Properties

            /// <summary>参照カウンター</summary>
            public int ReferenceCount
            {
                get
                {
                    return refCount;
                }
                set
                {
                    // It starts at 1 for the first registration. AddFolder adds 1 and RemoveFolder
                    // subtracts 1 under the manager's lockFolder, and the WatchInfo is retired
                    // when the count reaches 0.
                    refCount = value;
                }
            }

            /// <summary>初期化済みかどうか</summary>
            public bool IsInitialized
            {
                get
                {
                    return initialized;
                }
            }

            /// <summary>監視フォルダのパス</summary>
            public string FolderPath
            {
                get
                {
                    return folderPath;
                }
            }

            /// <summary>監視する拡張子のリスト</summary>
            public List<string> Extensions
            {
                get
                {
                    return extensions;
                }
                set
                {
                    // A null assignment is replaced by an empty list, so IsTargetFile can
                    // enumerate it without a null check. With an empty list only the folder
                    // attribute files pass. A non-null list is stored by reference.
                    if (value == null)
                    {
                        extensions = new List<string>();
                    }
                    else
                    {
                        extensions = value;
                    }
                }
            }

            /// <summary>監視フラグ</summary>
            public bool EnableWatch
            {
                get
                {
                    return enableWatch;
                }
                set
                {
                    // Acts only on a real change. The flag is stored only after both watchers
                    // accept the new value; if either throws, the error is logged and EnableWatch
                    // keeps its old value. Before Initialize both watchers are null, so only the
                    // flag is stored.
                    if (enableWatch != value)
                    {
                        lock (lockWatcher)
                        {
                            try
                            {
                                if (fileWatcher != null)
                                {
                                    fileWatcher.EnableRaisingEvents = value;
                                }
                                if (directoryWatcher != null)
                                {
                                    directoryWatcher.EnableRaisingEvents = value;
                                }
                                enableWatch = value;
                            }
                            catch (Exception e)
                            {
                                Logging.Error(className, "EnableWatch", folderPath, e);
                            }
                        }
                    }
                }
            }

            #endregion

            #region Privates

            /// <summary>
            /// 対象ファイルかどうかを判定する
            /// </summary>
            /// <param name="fullPath">ファイルパス</param>
            /// <returns></returns>
            private bool IsTargetFile(string fullPath)
            {
                // Applied to file events only; the directory handlers forward their events without
                // this filter.
                if (string.IsNullOrEmpty(fullPath))
                {
                    return false;
                }

                // The name is lowercased, so the attribute file names and the extension list are
                // compared without regard to case. The two attribute constants must stay lowercase
                // for this comparison to match.
                string fileName = Path.GetFileName(fullPath).ToLower();
                //フォルダ属性ファイルまたはフォルダ属性ファイル(オプション対応版)は常に監視対象
                if (fileName == folderAttribute || fileName == folderAttributeOpt)
                {
                    return true;
                }

                bool targetFlag = false;

                try
                {
                    //拡張子
                    string ext = Path.GetExtension(fileName);
                    //DSManageは管理ファイルの場合親の拡張子を取得
                    if (ext == DictationXML.MANAGE_FILE_EXT.ToLower() || ext == FileOperationUtilities.MANAGE_RESEVATION_EXT.ToLower())
                    {
                        // For a manage or reservation file the outer extension is removed and the
                        // inner one is tested. So name.ext followed by the manage extension passes
                        // when .ext is in the list.
                        ext = Path.GetExtension(Path.GetFileNameWithoutExtension(fileName));
                    }

                    // The list is copied to an array and each entry is lowercased, then compared
                    // with the extension including its leading dot, as Path.GetExtension returns
                    // it. An entry written without the dot never matches.
                    string[] ss = extensions.ToArray();
                    for (int i = 0; i < ss.Length; i++)
                    {
                        if (ext == ss[i].ToLower())
                        {
                            targetFlag = true;
                            break;
                        }
                    }
                }
                catch (Exception e)
                {
                    //渡されたパスに拡張子が無い場合とか
                    //何もしない
                }

                // Also false when the extension lookup throws, for example on invalid path
                // characters; the event is then dropped.
                return targetFlag;
            }

            #endregion

            #region Events

            /// <summary>
            /// ファイルの変更時
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void FileSystemWatcher_FileChanged(object sender, FileSystemEventArgs e)
            {
                // Runs on a FileSystemWatcher callback thread. It only filters and forwards; the
                // subscriber, OnFileWatchChanged in the manager, enqueues the event for the
                // background thread.
                Logging.Debug("TEST", "FileChanged", string.Format("FileName : {0}, Type : {1}", e.Name, e.ChangeType));
                
                if (!IsTargetFile(e.FullPath))
                {
                    //対象ファイルでなければ処理終了
                    return;
                }

                //イベント登録
                if (Changed != null)
                {
                    // Changed is invoked synchronously on the watcher thread; AddFolder subscribes
                    // the manager's handler to it.
                    Changed(this, new WatcherEvent(e));
                }
            }

            /// <summary>
            /// ファイルの名前変更時
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void FileSystemWatcher_FileRenamed(object sender, RenamedEventArgs e)
            {
                Logging.Debug("TEST", "FileRenamed", string.Format("FileName : {0}, Type : {1}", e.Name, e.ChangeType));

                // Each side of the rename is tested separately. Both targets give a Renamed event,
                // only the new name gives a Changed event for it, only the old name gives a
                // Deleted event for it, and neither gives nothing. For example, with .ext listed,
                // renaming a.tmp to a.ext arrives as Changed for a.ext.
                bool nameTarget = IsTargetFile(e.FullPath);
                bool oldNameTarget = IsTargetFile(e.OldFullPath);
                WatcherEvent we = null;

                if (nameTarget && oldNameTarget != false)
                {
                    we = new WatcherEvent(e);
                }
                else if(nameTarget)
                {
                    we = new WatcherEvent(WatcherChangeTypes.Changed, e.FullPath, e.Name, false);
                }
                else if (oldNameTarget)
                {
                    we = new WatcherEvent(WatcherChangeTypes.Deleted, e.OldFullPath, e.OldName, false);
                }

                if (we != null && Changed != null)
                {
                    //イベント登録
                    Changed(this, we);
                }
            }

            /// <summary>
            ///  ディレクトリの変更時
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void FileSystemWatcher_DirChanged(object sender, FileSystemEventArgs e)
            {
                // Directory events are not filtered by extension; every one is forwarded with
                // isDir true.
                Logging.Debug("TEST", "DirChanged", string.Format("DirName : {0}, Type : {1}", e.Name, e.ChangeType));

                //イベント登録
                if (Changed != null)
                {
                    Changed(this, new WatcherEvent(e, true));
                }
            }

            /// <summary>
            /// ディレクトリの名前変更時
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void FileSystemWatcher_DirRenamed(object sender, RenamedEventArgs e)
            {
                Logging.Debug("TEST", "DirRenamed", string.Format("DirName : {0}, Type : {1}", e.Name, e.ChangeType));

                //イベント登録
                if (Changed != null)
                {
                    Changed(this, new WatcherEvent(e, true));
                }
            }

            /// <summary>
            /// ファイル監視エラー
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void FileSystemWatcher_Error(object sender, ErrorEventArgs e)
            {
                // Watcher errors, including buffer overflow, are passed to the Error subscribers.
                // The manager's OnFileWatchError ignores them.
                if (Error != null)
                {
                    Error(this, e);
                }
            }

            #endregion
        }

        /// <summary>変更イベントのメッセージクラス</summary>
        internal class WatcherEvent
        {
            #region Members

            /// <summary>
            /// Keeps its default zero value when a null argument reaches the event-args
            /// constructors. That value matches none of the event thread's switch cases, so such an
            /// event is skipped.
            /// </summary>
            private WatcherChangeTypes changeType;
            private bool isDirectory;

            /// <summary>
            /// Paths default to empty strings, so RemoveFolder and the event thread can call
            /// ToLower on them without a null check.
            /// </summary>
            private string fullPath = string.Empty;
            private string name = string.Empty;
            private string oldFullPath = string.Empty;
            private string oldName = string.Empty;

            /// <summary>
            /// Stamped when the event object is built. The event thread drops a waiting event whose
            /// age is negative or at least one hour.
            /// </summary>
            private DateTime eventTime = DateTime.Now;

            #endregion

            #region Constructors

            /// <summary>
            /// コンストラクター
            /// </summary>
            /// <param name="e"></param>
            public WatcherEvent(FileSystemEventArgs e)
            {
                // A null argument leaves the defaults in place instead of throwing.
                if (e != null)
                {
                    this.changeType = e.ChangeType;
                    this.fullPath = e.FullPath;
                    this.name = e.Name;
                }
            }

            /// <summary>
            /// コンストラクター
            /// </summary>
            /// <param name="e"></param>
            /// <param name="isDir"></param>
            public WatcherEvent(FileSystemEventArgs e, bool isDir) : this(e)
            {
                // isDir is applied only for a non-null argument, so a null argument always yields
                // a file event.
                if(e != null)
                {
                    this.isDirectory = isDir;
                }
            }

            /// <summary>
            /// コンストラクター
            /// </summary>
            /// <param name="e"></param>
            public WatcherEvent(RenamedEventArgs e)
            {
                // Also keeps the old path and name, which OnFileRenamed and OnDirectoryRenamed
                // pass on to the processor.
                if (e != null)
                {
                    this.changeType = e.ChangeType;
                    this.fullPath = e.FullPath;
                    this.name = e.Name;
                    this.oldFullPath = e.OldFullPath;
                    this.oldName = e.OldName;
                }
            }

            /// <summary>
            /// コンストラクター
            /// </summary>
            /// <param name="e"></param>
            /// <param name="isDir"></param>
            public WatcherEvent(RenamedEventArgs e, bool isDir)
                :this(e)
            {
                if (e != null)
                {
                    this.isDirectory = isDir;
                }
            }

            /// <summary>
            /// コンストラクター
            /// </summary>
            /// <param name="fullPath"></param>
            /// <param name="name"></param>
            /// <param name="isDir"></param>
            public WatcherEvent(WatcherChangeTypes changeType, string fullPath, string name, bool isDir)
            {
                // Builds events that FileSystemWatcher did not raise in this form, such as Changed
                // or Deleted from a one-sided rename, or Changed for a manage file. The old path
                // and name stay empty.
                this.changeType = changeType;
                // Null inputs are stored as empty strings, so FullPath and Name are never null.
                this.fullPath = fullPath == null ? string.Empty : fullPath;
                this.name = name == null ? string.Empty : name;
                this.isDirectory = isDir;
            }

            #endregion

            #region Properties

            /// <summary>変更の種類</summary>
            public WatcherChangeTypes ChangeType
            {
                get
                {
                    return changeType;
                }
            }

            /// <summary>ディレクトリの変更かどうか</summary>
            public bool IsDirectory
            {
                get
                {
                    return isDirectory;
                }
            }


            /// <summary>変更されたファイル名を含む完全パス</summary>
            public string FullPath
            {
                get
                {
                    return fullPath;
                }
            }

            /// <summary>変更されたファイル名</summary>
            public string Name
            {
                get
                {
                    return name;
                }
            }


            /// <summary>変更前のファイル名を含む完全パス</summary>
            public string OldFullPath
            {
                get
                {
                    return oldFullPath;
                }
            }

            /// <summary>変更前のファイル名</summary>
            public string OldName
            {
                get
                {
                    return oldName;
                }
            }

            /// <summary>イベント発生時刻</summary>
            public DateTime EventTime
            {
                get
                {
                    return eventTime;
                }
            }

            #endregion
        }

        /// <summary>
        /// FileWatchのイベントハンドラーの定義
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        internal delegate void FileWatchEventHandler(object sender, WatcherEvent arg);

        #endregion


        #region Singleton

        /// <summary>
        /// コンストラクター(シングルトンのため公開しない)
        /// </summary>
        private FolderWatcherManager()
        {
        }

        /// <summary>
        /// デストラクター
        /// </summary>
        ~FolderWatcherManager()
        {
        }

        #endregion

        /// <summary>監視フォルダのリスト</summary>
        private Dictionary<string, WatchInfo> folderList = new Dictionary<string, WatchInfo>();

        /// <summary>一時停止している監視フォルダのリスト</summary>
        private Dictionary<string, int> pauseFolderList = new Dictionary<string, int>();

        /// <summary>解放待ちの監視リスト</summary>
        private List<WatchInfo> terminateList = new List<WatchInfo>();

        /// <summary>同時アクセス防止</summary>
        private object lockFolder = new object();

        /// <summary>処理停止イベント</summary>
        private AutoResetEvent stopEvent = new AutoResetEvent(false);

        /// <summary>同時アクセス防止</summary>
        private object lockQueue = new object();

        /// <summary>監視イベントキュー</summary>
        private Queue<WatcherEvent> eventQueue = new Queue<WatcherEvent>();

        /// <summary>一時停止対象の監視イベントキュー</summary>
        private Queue<WatcherEvent> waitQueue = new Queue<WatcherEvent>();

        #region IDisposable メンバ

        /// <summary>インスタンスが保持したリソースの解放</summary>
        public void Dispose()
        {
            //終了
            this.stopEvent.Set();

            //スレッド終了
            if (watchEventThread != null)
            {
                // Gives the event thread up to 2000 ms to see stopEvent and leave its loop. The
                // thread checks the event every 50 ms between steps, but a long processor call can
                // keep it busy past this limit.
                int wt = 2000;
                try
                {
                    Logging.Warn(className, "Dispose", "watchEventThread を終了待機します");
                    // If Join times out, the thread's state is logged and the thread is aborted,
                    // so Dispose does not block indefinitely.
                    if (!watchEventThread.Join(wt))
                    {
                        string message = string.Empty;
                        try
                        {
                            message = string.Format(" ApartmentState : {0} \r\n IsAlive : {1} \r\n IsBackground : {2} \r\n IsThreadPoolThread : {3} \r\n ThreadState : {4}",
                                    Enum.GetName(typeof(ApartmentState), watchEventThread.GetApartmentState()),
                                    watchEventThread.IsAlive, watchEventThread.IsBackground,
                                    watchEventThread.IsThreadPoolThread,
                                    Enum.GetName(typeof(ThreadState), watchEventThread.ThreadState));
                        }
                        catch (Exception ex) { }

                        Logging.Error(className, "Dispose", ">> デッドロックが発生する可能性がありました <<\r\n----- [Detail] -----\r\n" + message + "\r\n--------------------\r\n");
                        // Thread.Abort raises ThreadAbortException inside WatchEventThread, where
                        // it is caught and logged as a warning.
                        watchEventThread.Abort();
                    }
                    Logging.Warn(className, "Dispose", "watchEventThread が終了しました");
                }
                catch (Exception e)
                {
                    // 何もしない
                }
                // Retired WatchInfo entries still in terminateList are disposed below, together
                // with the active ones in folderList.
                watchEventThread = null;
            }

            //フォルダー監視インスタンスのクリア
            lock (lockFolder)
            {
                // All active and retired WatchInfo objects are disposed under lockFolder once the
                // thread is no longer running. This keeps the thread from initializing or
                // disposing them at the same moment.
                foreach (KeyValuePair<string, WatchInfo> pair in folderList)
                {
                    try
                    {
                        pair.Value.Dispose();
                    } 
                    catch(Exception e)
                    {
                        // 何もしない
                    }
                }
                folderList.Clear();
                // Pause counts are cleared together with the folder list, since they refer to the
                // folders just released.
                pauseFolderList.Clear();
                foreach (WatchInfo wi in terminateList)
                {
                    try
                    {
                        wi.Dispose();
                    }
                    catch (Exception e)
                    {
                        // 何もしない
                    }
                }
                terminateList.Clear();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// 唯一のインスタンスを返す
        /// </summary>
        /// <returns></returns>
        public static FolderWatcherManager GetInstance()
        {
            // Created lazily on first use. After ReleaseInstance the next call builds a new
            // manager with empty lists and no thread.
            if (instance == null)
            {
                instance = new FolderWatcherManager();
            }
            return instance;
        }

        /// <summary>
        /// インスタンスを解放する
        /// </summary>
        public static void ReleaseInstance()
        {
            if (instance != null)
            {
                // instance is cleared before Dispose, so a GetInstance call during disposal gets a
                // fresh manager rather than the one being torn down.
                FolderWatcherManager inst = instance;
                instance = null;

                inst.Dispose();
            }
        }

        /// <summary>
        /// 監視対象フォルダを追加する
        /// </summary>
        /// <param name="folderPath">監視対象のフォルダパス</param>
        /// <param name="extensions">監視対象の拡張子のコレクション</param>
        public ResultCode AddFolder(string folderPath, ArrayList extensions)
        {
            // A null or empty path returns ARGUMENT_ERROR and changes nothing.
            if (string.IsNullOrEmpty(folderPath))
            {
                return ResultCode.ARGUMENT_ERROR;
            }

            List<string> exts = new List<string>();
            string path = FolderPathPlastic(folderPath);
            // The key is the normalized path in lowercase, so C:\Dict\ and c:\dict share one
            // WatchInfo. The WatchInfo itself keeps the path's original case for the watcher.
            string watchKey = path.ToLower();

            ResultCode rc = ResultCode.ERROR;
            try
            {
                //拡張子リスト
                if (extensions == null)
                {
                    exts = new List<string>();
                }
                else
                {
                    // ToArray(typeof(string)) throws if any element is not a string. The error is
                    // logged and exts stays the empty list created above, so the folder is still
                    // added, with no target extensions.
                    exts = new List<string>((string[])extensions.ToArray(typeof(string)));
                }
            }
            catch (Exception e)
            {
                Logging.Error(className, "AddFolder", folderPath, e);
            }

            WatchInfo wi;
            lock (lockFolder)
            {
                try
                {
                    // A first registration creates the WatchInfo with reference count 1 and hooks
                    // both of its events. A later registration of the same key only adds 1 to the
                    // count, and its extension list is not used.
                    if (!folderList.ContainsKey(watchKey))
                    {
                        wi = new WatchInfo(path);
                        wi.Extensions = exts;
                        wi.Changed += new FileWatchEventHandler(OnFileWatchChanged);
                        wi.Error += new ErrorEventHandler(OnFileWatchError);

                        // The WatchInfo is not started here. The event thread sees IsInitialized
                        // false on its next cycle and creates the watchers.
                        folderList.Add(watchKey, wi);
                    }
                    else
                    {
                        folderList[watchKey].ReferenceCount += 1;
                    }
                    rc = ResultCode.SUCCESS;

                    //イベント処理開始
                    if (watchEventThread == null)
                    {
                        // stopEvent is reset so that a signal left over in this instance does not
                        // end the new thread on its first wait.
                        stopEvent.Reset();

                        watchEventThread = new Thread(WatchEventThread);
                        watchEventThread.Name = "FolderWatcherManager - WatchEventThread";
                        // A background thread does not keep the process alive, and below-normal
                        // priority keeps event processing from competing with foreground work.
                        watchEventThread.IsBackground = true;
                        watchEventThread.Priority = ThreadPriority.BelowNormal;
                        watchEventThread.Start();
                    }
                }
                catch (Exception e)
                {
                    Logging.Error(className, "AddFolder", folderPath, e);
                }
            }
            return rc;
        }

        /// <summary>
        /// 指定したフォルダを監視対象から外す
        /// </summary>
        /// <param name="folderPath">フォルダのパス</param>
        public ResultCode RemoveFolder(string folderPath)
        {
            if (string.IsNullOrEmpty(folderPath))
            {
                return ResultCode.ARGUMENT_ERROR;
            }

            // Same normalization and lowercasing as AddFolder, so the key matches the one stored
            // there.
            string watchKey = FolderPathPlastic(folderPath).ToLower();

            ResultCode rc = ResultCode.ERROR;
            lock (lockFolder)
            {
                try
                {
                    if (folderList.ContainsKey(watchKey))
                    {
                        // Each RemoveFolder undoes one AddFolder. Only at zero is the WatchInfo
                        // moved to terminateList; the event thread disposes it there, outside
                        // lockFolder.
                        folderList[watchKey].ReferenceCount -= 1;
                        if (folderList[watchKey].ReferenceCount == 0)
                        {
                            //解放待ちリストに入れる
                            terminateList.Add(folderList[watchKey]);

                            //監視対象から外す
                            folderList.Remove(watchKey);
                        }

                        //待避対象リストから削除
                        List<string> removeList = new List<string>();
                        // Pause entries are matched by prefix: removing c:\dict drops the entries
                        // for c:\dict and for c:\dict\sub. This step runs whenever the folder is
                        // found, even if its count has not reached zero.
                        foreach (KeyValuePair<string, int> pair in pauseFolderList)
                        {
                            if (pair.Key.IndexOf(watchKey) == 0)
                            {
                                removeList.Add(pair.Key);
                            }
                        }
                        foreach (string removeKey in removeList)
                        {
                            pauseFolderList.Remove(removeKey);
                        }
                        rc = ResultCode.SUCCESS;
                    }
                    else
                    {
                        rc = ResultCode.NO_DATA;
                    }
                }
                catch (Exception e)
                {
                    Logging.Error(className, "RemoveFolder", folderPath, e);
                }
            }

            // Queued events under the path are discarded from both queues by rebuilding each queue
            // without them. Matching is a lowercase prefix test, and this step runs whether or not
            // the folder was found.
            lock (lockQueue)
            {
                try
                {
                    Queue<WatcherEvent> queue = new Queue<WatcherEvent>();

                    //待避対象リストから削除
                    while (waitQueue.Count > 0)
                    {
                        WatcherEvent waitEventArgs = waitQueue.Dequeue();
                        if (waitEventArgs.FullPath.ToLower().IndexOf(watchKey) != 0)
                        {
                            queue.Enqueue(waitEventArgs);
                        }
                    }
                    waitQueue = queue;

                    //通常キューから削除
                    queue = new Queue<WatcherEvent>();
                    while (eventQueue.Count > 0)
                    {
                        WatcherEvent waitEventArgs = eventQueue.Dequeue();
                        if (waitEventArgs.FullPath.ToLower().IndexOf(watchKey) != 0)
                        {
                            queue.Enqueue(waitEventArgs);
                        }
                    }
                    eventQueue = queue;

                }
                catch (Exception e)
                {
                    Logging.Error(className, "RemoveFolder", "remove queue", e);
                }
            }

            // When no folders remain, the singleton releases itself. That stops the event thread
            // and disposes the WatchInfo still waiting in terminateList, so callers must use
            // GetInstance again afterwards.
            if (folderList.Count == 0)
            {
                ReleaseInstance();
            }

            return rc;
        }

        /// <summary>
        /// 管理情報を返す
        /// </summary>
        /// <param name="folderPath"></param>
        /// <returns></returns>
        public FolderWatcher GetFolderWatcher(string folderPath)
        {
            FolderWatcher ret = null;

            WatchInfo watchInfo = null;
            // Returns null when the path is empty or not registered. A subfolder of a watched
            // folder does not match, because the lookup needs the exact key.
            if (GetWatchInfo(out watchInfo, folderPath) == ResultCode.SUCCESS)
            {
                ret = new FolderWatcher(watchInfo);
            }

            return ret;
        }

        /// <summary>
        /// ファイル監視の有効・無効を設定する
        /// </summary>
        /// <param name="folderPath">フォルダのパス</param>
        /// <param name="enable">true で有効/false で無効</param>
        /// <returns></returns>
        public ResultCode EnableWatch(string folderPath, bool enable)
        {
            WatchInfo watchInfo;
            ResultCode rc = GetWatchInfo(out watchInfo, folderPath);
            if (rc == ResultCode.SUCCESS)
            {
                // Forwards to the WatchInfo setter, which toggles both watchers. An unregistered
                // path returns ERROR and changes nothing.
                watchInfo.EnableWatch = enable;
            }

            return rc;
        }

        /// <summary>
        /// 指定フォルダ以下で生成されたファイルの監視を一時停止・再開をする。
        /// 一時停止すると対象フォルダ以下で生成されたファイルのパターンはパターン
        /// リストに加わらない。再開すると監視や処理が再開される。
        /// </summary>
        /// <param name="folderPath">対象フォルダのパス</param>
        /// <param name="pause">true で一時停止/false で再開</param>
        public ResultCode PauseWatch(string folderPath, bool pause)
        {
            if (string.IsNullOrEmpty(folderPath))
            {
                return ResultCode.ARGUMENT_ERROR;
            }

            // Stays GENERAL_FAILURE when no watched folder is a prefix of the given path; the
            // pause list is then left untouched.
            ResultCode rc = ResultCode.GENERAL_FAILURE;

            try
            {
                string watchKey = FolderPathPlastic(folderPath).ToLower();
                lock (lockFolder)
                {
                    //対象フォルダが監視対象に入っているかどうかチェックを行う
                    foreach (KeyValuePair<string, WatchInfo> pair in folderList)
                    {
                        // A watched folder or any folder below it can be paused. With c:\dict
                        // watched, c:\dict\sub passes this prefix test.
                        if (watchKey.IndexOf(pair.Key) == 0)
                        {
                            rc = ResultCode.SUCCESS;
                            break;
                        }
                    }

                    if (rc == ResultCode.SUCCESS)
                    {
                        if (pause)
                        {
                            // Pauses are counted, so each pause needs its own resume. For example,
                            // pause, pause, resume leaves the count at 1 and the folder still
                            // paused.
                            if (pauseFolderList.ContainsKey(watchKey))
                            {
                                pauseFolderList[watchKey] = pauseFolderList[watchKey] + 1;
                            }
                            else
                            {
                                pauseFolderList.Add(watchKey, 1);
                            }
                        }
                        else
                        {
                            // Resuming a folder that is not paused changes nothing but still
                            // returns SUCCESS. When the count reaches zero the entry is removed,
                            // and its waiting events move to eventQueue on the event thread's next
                            // cycle.
                            if (pauseFolderList.ContainsKey(watchKey))
                            {
                                pauseFolderList[watchKey] = pauseFolderList[watchKey] - 1;
                                if(pauseFolderList[watchKey] <= 0)
                                {
                                    pauseFolderList.Remove(watchKey);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logging.Error(className, "PauseWatch", string.Empty, e);
            }
            
            return rc;
        }
        #endregion

        #region Privates

        /// <summary>
        /// 指定したフォルダの監視情報を取得する
        /// </summary>
        /// <param name="info">WatchInfo</param>
        /// <param name="folderPath">フォルダのパス</param>
        private ResultCode GetWatchInfo(out WatchInfo info, string folderPath)
        {
            // info is null for every result except SUCCESS; an unregistered path returns ERROR.
            info = null;
            if (string.IsNullOrEmpty(folderPath))
            {
                return ResultCode.ARGUMENT_ERROR;
            }

            string watchKey = FolderPathPlastic(folderPath).ToLower();

            ResultCode rc = ResultCode.ERROR;
            lock (lockFolder)
            {
                try
                {
                    if (folderList.ContainsKey(watchKey))
                    {
                        info = folderList[watchKey];
                        rc = ResultCode.SUCCESS;
                    }
                }
                catch (Exception e)
                {
                    Logging.Error(className, "GetWatchInfo", string.Empty, e);
                }
            }
            return rc;
        }

        /// <summary>
        /// イベント処理スレッド
        /// </summary>
        private void WatchEventThread()
        {
            try
            {
                bool continueFlag = true;

                while (continueFlag)
                {
                    // Waits up to 50 ms per cycle. stopEvent is an AutoResetEvent, so a successful
                    // wait consumes the signal, and every WaitOne that sees it must end the loop
                    // itself.
                    if (stopEvent.WaitOne(WAIT_TIME, false))
                    {
                        continueFlag = false;
                        break;
                    }

                    //初期化対象
                    List<WatchInfo> initList = new List<WatchInfo>();
                    //終了対処
                    List<WatchInfo> terminateList = new List<WatchInfo>();

                    lock (lockFolder)
                    {
                        foreach (KeyValuePair<string, WatchInfo> pair in folderList)
                        {
                            if (!pair.Value.IsInitialized )
                            {
                                initList.Add(pair.Value);
                            }
                        }
                        // The local list shadows the field. Pending retirements are copied and the
                        // field is cleared under lockFolder, so the Initialize and Dispose calls
                        // below run outside the lock and do not block AddFolder or RemoveFolder.
                        terminateList.AddRange(this.terminateList);
                        this.terminateList.Clear();
                    }

                    // A failed initialization leaves the WatchInfo uninitialized, so it is
                    // collected again on the next cycle.
                    foreach (WatchInfo wi in initList)
                    {
                        //初期化
                        wi.Initialize();
                    }

                    foreach (WatchInfo wi in terminateList)
                    {
                        //解放
                        wi.Dispose();
                    }

                    WatcherEvent[] queues = new WatcherEvent[0];
                    lock (lockQueue)
                    {
                        // The whole wait queue is taken out under lockQueue and each entry is
                        // examined again below. Callback events that arrive meanwhile are queued
                        // as usual.
                        queues = waitQueue.ToArray();
                        waitQueue.Clear();
                    }
                    if (queues.Length > 0)
                    {
                        List<string> changedFilePathList = new List<string>();
                        List<string> renamedFilePathList = new List<string>();
                        WatcherEvent prevWatch = null;

                        //待ちキューに入れる(除く同じイベントが来た場合)
                        foreach (WatcherEvent we in queues)
                        {
                            TimeSpan ts = DateTime.Now - we.EventTime;
                            // An entry one hour old or older is dropped. So is an entry with a
                            // future timestamp, which shows a negative age after the system clock
                            // moves back.
                            if (ts.TotalHours < 0 || ts.TotalHours >= 1)
                            {
                                //TimeStampを見て、1時間を過ぎていたら読み捨て
                                continue;
                            }

                            // Within one batch, renames are deduplicated by their lowercase new
                            // path. Other events are compared only with the immediately previous
                            // non-rename event of the same type and same exact-case path.
                            if (we.ChangeType == WatcherChangeTypes.Renamed)
                            {
                                //たまにイベントが重複起動する現象があるみたいなので、同じイベントが起きた場合抑止する
                                if (renamedFilePathList.Contains(we.FullPath.ToLower()))
                                {
                                    continue;
                                }
                                renamedFilePathList.Add(we.FullPath.ToLower());
                            }
                            else
                            {
                                //たまにイベントが重複起動する現象があるみたいなので、同じイベントが起きた場合抑止する
                                if (prevWatch != null && prevWatch.ChangeType == we.ChangeType && string.Compare(prevWatch.FullPath, we.FullPath) == 0)
                                {
                                    continue;
                                }
                                prevWatch = we;
                            }

                            // The pause and reservation tests decide whether the event keeps
                            // waiting. Once the pause is lifted and no reservation file exists,
                            // the event goes to eventQueue.
                            bool wait = false;
                            if (IsPauseTarget(we.FullPath))
                            {
                                wait = true;
                            }
                            else
                            {
                                //管理ファイルあり時の処理
                                if (ExistManagementResvFile(we.FullPath))
                                {
                                    wait = true;
                                }
                            }

                            lock (lockQueue)
                            {
                                if (wait)
                                {
                                    waitQueue.Enqueue(we);
                                }
                                else
                                {
                                    eventQueue.Enqueue(we);
                                }
                            }
                        }
                        changedFilePathList.Clear();
                        renamedFilePathList.Clear();
                    }

                    // Takes one event per pass and returns to the outer loop when eventQueue is
                    // empty. Initialization, retirement and wait-queue checks therefore run only
                    // between batches.
                    while (continueFlag)
                    {
                        WatcherEvent waitEventArgs = null;
                        try
                        {
                            // eventQueue is read here under lockQueue, as OnFileWatchChanged
                            // and RemoveFolder change or replace it under that lock.
                            lock (lockQueue)
                            {
                                if (eventQueue.Count > 0)
                                {
                                    waitEventArgs = eventQueue.Dequeue();
                                }
                            }
                            if (waitEventArgs == null)
                            {
                                //変更のキューがない場合
                                break;
                            }

                            // For directory events, Created and Deleted reload the folder and
                            // Renamed renames it. Changed and the combined Created|Deleted value
                            // are ignored.
                            if (waitEventArgs.IsDirectory)
                            {
                                switch (waitEventArgs.ChangeType)
                                {
                                    case WatcherChangeTypes.Changed:
                                    case WatcherChangeTypes.Created | WatcherChangeTypes.Deleted:
                                        //新規作成では Created と Deleted が一緒に呼ばれる
                                        break;

                                    case WatcherChangeTypes.Created:
                                    case WatcherChangeTypes.Deleted:
                                        OnDirectoryAddedAndDeleted(waitEventArgs);
                                        break;

                                    case WatcherChangeTypes.Renamed:
                                        OnDirectoryRenamed(waitEventArgs);
                                        break;
                                }

                            }
                            else
                            {
                                // For file events, Created and Changed take the add/update path,
                                // Deleted the removal path and Renamed the rename path.
                                switch (waitEventArgs.ChangeType)
                                {
                                    case WatcherChangeTypes.Created:
                                    case WatcherChangeTypes.Changed:
                                        OnFileChangedAndAdded(waitEventArgs);
                                        break;

                                    case WatcherChangeTypes.Deleted:
                                        OnFileDeleted(waitEventArgs);
                                        break;

                                    case WatcherChangeTypes.Renamed:
                                        OnFileRenamed(waitEventArgs);
                                        break;

                                    case WatcherChangeTypes.Created | WatcherChangeTypes.Deleted:
                                        //新規作成では Created と Deleted が一緒に呼ばれるので無視
                                        break;
                                }
                            }

                            // A 50 ms pause after each event, which also checks for shutdown. With
                            // a steady queue this limits handling to at most about 20 events per
                            // second.
                            if (stopEvent.WaitOne(WAIT_TIME, false))
                            {
                                continueFlag = false;
                            }
                        }
                        catch (Exception e)
                        {
                            // waitEventArgs is still null when Dequeue itself throws, so an empty
                            // path is logged in that case.
                            Logging.Error(className, "WatchEventThread", waitEventArgs == null ? string.Empty : waitEventArgs.FullPath, e);
                        }
                    }
                }
            }
            catch (ThreadAbortException e)
            {
                // Dispose aborts the thread when its timeout runs out; the abort ends up here and
                // is logged as a warning.
                Logging.Warn(className, "WatchEventThread", e.Message);
            }
            catch (Exception e)
            {
                // Any other exception that escapes the loop ends the thread after it is logged.
                Logging.Error(className, "WatchEventThread", e.Message);
            }
        }

        /// <summary>
        /// ファイルの追加、更新時の処理
        /// </summary>
        /// <param name="waitEventArgs">ファイル変更イベントの引数</param>
        private void OnFileChangedAndAdded(WatcherEvent waitEventArgs)
        {
            // A reservation file only marks a manage file as in use and never becomes a work item.
            if (FileOperationUtilities.IsManageResevationFile(waitEventArgs.FullPath))
            {
                return;
            }

            Folder fd = null;

            //フォルダ属性ファイルの場合
            if (IsFolderAttribute(waitEventArgs.FullPath))
            {
                // A changed folder attribute file is not a work item. The folder that owns it is
                // told through RegisterOtherNotice, and processing stops.
                fd = FileOperation.Instance.Processor.GetFolderAutoJudge(null, waitEventArgs.FullPath);
                if (fd != null)
                {
                    fd.RegisterOtherNotice(waitEventArgs.FullPath);
                }
                return;
            }

            WorkItemProperties wip = null;

            bool isDSManage = false;
            string filePath = waitEventArgs.FullPath;
            // An event for a manage file is redirected to the file it belongs to by removing the
            // last four characters. If that file no longer exists, only the manage file changed
            // and nothing is updated.
            if (filePath.Length > 4 && Path.GetExtension(filePath).ToUpper() == DictationXML.MANAGE_FILE_EXT.ToUpper())
            {
                isDSManage = true;
                filePath = filePath.Substring(0, filePath.Length - 4);
                if (!File.Exists(filePath))
                {
                    //管理ファイルだけが更新された場合
                    return;
                }
            }

            // Tested against the path with the manage extension removed, so the manage file of a
            // comment file is skipped as well.
            if (IsInstructionComment(filePath))
            {
                //指示用コメントファイルの場合は処理しない(呼び出す側で別途呼ぶ)
                return;
            }

            // The folder is looked up from the event path, not the shortened one. A path in no
            // known folder, or a folder without work items, ends processing.
            fd = FileOperation.Instance.Processor.GetFolderAutoJudge(null, waitEventArgs.FullPath);
            if (fd == null || fd.WorkItems == null)
            {
                return;
            }

            if (fd.TargetType == FoldersTargetFile.Dictation)
            {
                // R4-compatible reading is used only when the event came for the file itself; an
                // event for its manage file always builds without it.
                bool isR4ComFolder = !isDSManage && FileOperation.Instance.Processor.IsR4CompatibleFolder(fd);

                FileOperationProcessor.MakeNewDictationPropertyFromManageInfo(new FileInfo(filePath), isR4ComFolder, false, out wip);
            }
            else if (fd.TargetType == FoldersTargetFile.Document)
            {
                FileOperationProcessor.MakeNewDocumentPropertyFromManageInfo(new FileInfo(filePath), out wip);
            }

            if (wip != null)
            {
                if (wip.JobNumber == 0)
                {
                    //ジョブ番号が設定されていない場合は、現在日時から生成する
                    FileOperationUtilities.SetNewJobNumber(wip, true, true);
                }
                // Locks are taken in the order PCFolderRootSync, then workItemSync, the same order
                // OnFileDeleted uses. Keeping one order across these paths prevents them from
                // waiting on each other's locks.
                lock (FileOperation.Instance.Processor.PCFolderRootSync)
                {
                    lock (fd.workItemSync)
                    {
                        fd.ChangeItem(wip, Folder.EventType.FolderWatcher);
                    }
                }
            }
            else
            {
                // Fallback when no work item could be built from manage information: the file is
                // read directly with the folder's configured extensions. A failure is logged and
                // leaves wip null, so nothing is changed.
                try
                {
                    //システム設定に従って読み込む
                    string[] exts = (string[])fd.Extentions.ToArray(typeof(string));
                    FileOperationProcessor.MakeNewWorkItemPropertyFromOriginalFile(waitEventArgs.FullPath, fd.TargetType, new List<string>(exts), out wip, true);
                }
                catch (Exception e)
                {
                    Logging.Error(className, "OnFileChangedAndAdded", string.Empty, e);
                }

                if (wip != null)
                {
                    if (wip.JobNumber == 0)
                    {
                        //ジョブ番号が設定されていない場合は、現在日時から生成する
                        FileOperationUtilities.SetNewJobNumber(wip, true, true);
                    }

                    lock (FileOperation.Instance.Processor.PCFolderRootSync)
                    {
                        lock (fd.workItemSync)
                        {
                            fd.ChangeItem(wip, Folder.EventType.FolderWatcher);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// ファイルの削除時の処理
        /// </summary>
        /// <param name="waitEventArgs">ファイル変更イベントの引数</param>
        private void OnFileDeleted(WatcherEvent waitEventArgs)
        {
            //DSManageの一時ファイルはスルー
            if (FileOperationUtilities.IsManageResevationFile(waitEventArgs.FullPath))
            {
                return;
            }

            Folder fd = null;

            //フォルダ属性ファイルの場合
            if (IsFolderAttribute(waitEventArgs.FullPath))
            {
                fd = FileOperation.Instance.Processor.GetFolderAutoJudge(null, waitEventArgs.FullPath);
                if (fd != null)
                {
                    fd.RegisterOtherNotice(waitEventArgs.FullPath);
                }
                return;
            }

            WorkItemProperties wip = null;
            lock (FileOperation.Instance.Processor.PCFolderRootSync)
            {
                // Here the folder lookup runs inside PCFolderRootSync, and workItemSync is taken
                // inside that lock.
                fd = FileOperation.Instance.Processor.GetFolderAutoJudge(null, waitEventArgs.FullPath);
                if (fd == null || fd.WorkItems == null)
                {
                    return;
                }

                //ファイル削除されたので、ファイルリストから削除
                lock (fd.workItemSync)
                {
                    try
                    {
                        // WorkItems is looked up by the event's full path as given; a deleted file
                        // with no entry under that key is ignored.
                        fd.WorkItems.TryGetValue(waitEventArgs.FullPath, out wip);
                        if (wip != null)
                        {
                            fd.DeleteItem(wip, Folder.EventType.FolderWatcher);
                        }
                    }
                    catch (Exception e)
                    {
                        Logging.Error(className, "OnFileDeleted", string.Empty, e);
                    }
                }
            }
        }

        /// <summary>
        /// 移動・名前変更時の処理
        /// </summary>
        /// <param name="waitEventArgs">ファイル変更イベントの引数</param>
        private void OnFileRenamed(WatcherEvent waitEventArgs)
        {
            //DSManageの一時ファイルはスルー
            if (FileOperationUtilities.IsManageResevationFile(waitEventArgs.FullPath))
            {
                return;
            }

            // The processor is told about the rename first. The steps below then bring the work
            // items in line with what exists on disk.
            FileOperation.Instance.Processor.RenamedFileFromFolderWatcher(waitEventArgs.OldFullPath, waitEventArgs.FullPath);

            try
            {
                // If the old path is gone, its work item is removed through OnFileDeleted. The
                // built event keeps the Renamed type, which OnFileDeleted does not check.
                if (!string.IsNullOrEmpty(waitEventArgs.OldFullPath) && !File.Exists(waitEventArgs.OldFullPath))
                {
                    OnFileDeleted(new WatcherEvent(waitEventArgs.ChangeType, waitEventArgs.OldFullPath, waitEventArgs.OldName, false));
                }

                // If the new path exists, it is handled as an add or update. Both checks run, so a
                // completed rename removes the old item and adds the new one.
                if (!string.IsNullOrEmpty(waitEventArgs.FullPath) && File.Exists(waitEventArgs.FullPath))
                {
                    OnFileChangedAndAdded(waitEventArgs);
                }
            }
            catch (Exception e)
            {
                Logging.Error(className, "OnFileRenamed", string.Empty, e);
            }
        }

        /// <summary>
        /// フォルダ追加・削除時の処理
        /// </summary>
        /// <param name="waitEventArgs">ファイル変更イベントの引数</param>
        private void OnDirectoryAddedAndDeleted(WatcherEvent waitEventArgs)
        {
            //フォルダと、フォルダ配下のファイルを再読み込みする
            try
            {
                // A created or deleted directory makes the processor reload that folder and the
                // files under it.
                FileOperation.Instance.Processor.RefreshFolderFromFolderWatcher(waitEventArgs.FullPath);
            }
            catch (Exception e)
            {
                Logging.Error(className, "OnDirectoryAddedAndDeleted", string.Empty, e);
            }
        }

        /// <summary>
        /// フォルダ名変更時の処理
        /// </summary>
        /// <param name="waitEventArgs">ファイル変更イベントの引数</param>
        private void OnDirectoryRenamed(WatcherEvent waitEventArgs)
        {
            //フォルダと、フォルダ配下のファイルを再読み込みする
            try
            {
                // The processor gets both the old and new paths to rename the folder in its model.
                FileOperation.Instance.Processor.RenameFolderFromFolderWatcher(waitEventArgs.OldFullPath, waitEventArgs.FullPath);
            }
            catch (Exception e)
            {
                Logging.Error(className, "OnDirectoryRenamed", string.Empty, e);
            }
        }

        /// <summary>
        /// ファイルの変更時の処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="arg">ファイル変更イベントの引数</param>
        private void OnFileWatchChanged(object sender, WatcherEvent arg)
        {
            try
            {
                // Runs on a watcher thread and only decides which queue gets the event; the
                // processing itself is left to the event thread. Names beginning with ~$ are
                // dropped.
                if (Path.GetFileName(arg.FullPath).StartsWith("~$"))
                {
                    //入力ファイルが起動中でも一時ファイルを作ってくれる仕様の場合
                    return;
                }

                // For reservation files only deletion matters. It becomes a Changed event for the
                // matching manage file, built with Path.ChangeExtension, so that file is processed
                // again once the reservation is released. Any other reservation event is dropped.
                if (FileOperationUtilities.IsManageResevationFile(arg.FullPath))
                {
                    if (arg.ChangeType == WatcherChangeTypes.Deleted)
                    {
                       string resvEventPath = Path.ChangeExtension(arg.FullPath, DictationXML.MANAGE_FILE_EXT.ToLower());
                       string resvEventName = Path.GetFileName(resvEventPath);
                       arg = new WatcherEvent(WatcherChangeTypes.Changed, resvEventPath, resvEventName, arg.IsDirectory);
                    }
                    else
                    {
                        //DSManageの一時ファイルはスルー
                        return;
                    }
                }

                bool wait = false;

                // Folder attribute files are never held back, so folder settings still apply while
                // a folder is paused.
                if (!IsFolderAttribute(arg.FullPath))
                {
                    // Events in paused folders, and events for files whose reservation file
                    // exists, go to waitQueue. The event thread examines them again every cycle
                    // for up to an hour.
                    if (IsPauseTarget(arg.FullPath))
                    {
                        wait = true;
                    }
                    else
                    {
                        //管理ファイルあり時の処理
                        if (ExistManagementResvFile(arg.FullPath))
                        {
                            wait = true;
                        }
                    }
                }

                //ロックして、キューに入れる
                lock (lockQueue)
                {
                    if (wait)
                    {
                        waitQueue.Enqueue(arg);
                    }
                    else
                    {
                        eventQueue.Enqueue(arg);
                    }
                }
            }
            catch (Exception e)
            {
                Logging.Error(className, "OnFileWatchChanged", string.Empty, e);
            }
        }

        /// <summary>
        /// ファイルの監視時にエラーが発生した場合の処理
        /// </summary>
        /// <param name="source">source</param>
        /// <param name="arg">ファイル監視エラー</param>
        private void OnFileWatchError(object source, ErrorEventArgs arg)
        {
            //何もしない
        }

        /// <summary>
        /// 指示用コメントファイルかどうか
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private bool IsInstructionComment(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return false;
            }

            bool ret = false;

            try
            {
                string fileTitle = Path.GetFileNameWithoutExtension(filePath);
                // A file counts as a comment file when its title is at least three characters long
                // and its last two characters equal INSTRUCTION_COMMENT_ADD_NAME, ignoring case.
                // The parent name is the title without those two characters, plus the same
                // extension.
                if (fileTitle.Length >= 3 && fileTitle.Substring(fileTitle.Length - 2).ToLower() == FileOperationUtilities.INSTRUCTION_COMMENT_ADD_NAME.ToLower())
                {
                    string parentFilePath = fileTitle.Substring(0, fileTitle.Length - 2) + Path.GetExtension(filePath);

                    string parentFullPath = Path2.Combine(Path.GetDirectoryName(filePath), parentFilePath);
                    // An existing parent file in the same directory settles the question.
                    ret = File.Exists(parentFullPath);
                    if (!ret)
                    {
                        //親が見つからない場合でも指示用コメント設定が行われている場合は、指示用コメントとする
                        Folder fd = FileOperation.Instance.Processor.GetFolder(Path.GetDirectoryName(filePath));
                        // Without a parent file, the folder's work items are searched for one
                        // whose InstructionCommentName equals this file name, ignoring case.
                        if (fd != null && fd.WorkItems != null)
                        {
                            string parentFileUpper = Path.GetFileName(filePath).ToLower();

                            Dictionary<string, WorkItemProperties> workItems;

                            lock (fd.workItemSync)
                            {
                                //列挙中にワークアイテムが変更されないよう
                                //コピーを作成して列挙する
                                workItems = new Dictionary<string, WorkItemProperties>(fd.WorkItems);

                                foreach (KeyValuePair<string, WorkItemProperties> pair in workItems)
                                {
                                    //ファイルの追加イベントと指示用コメント設定の追加イベントのいずれが先に発生するかわからないので
                                    //指示用コメント設定に記録されたファイル名と比較する
                                    if (!string.IsNullOrEmpty(pair.Value.InstructionCommentName) && pair.Value.InstructionCommentName.ToLower() == parentFileUpper)
                                    {
                                        ret = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // On error the result stays false, so the file is treated as an ordinary file.
                Logging.Error(className, "IsInstructionComment", string.Empty, e);
            }
            return ret;
        }

        /// <summary>
        /// 管理ファイルあり時の処理
        /// </summary>
        /// <param name="fullPath"></param>
        /// <returns></returns>
        private bool ExistManagementResvFile(string fullPath)
        {
            bool ret = false;
            if (!string.IsNullOrEmpty(fullPath))
            {
                // For a manage file, the reservation name is built from the file it belongs to, so
                // a file and its manage file map to the same reservation file.
                if (IsManagedFile(fullPath))
                {
                    fullPath = fullPath.Substring(0, fullPath.Length - 4);
                }

                string resvPath = FileOperationUtilities.GetManagementResvFileName(fullPath);
                // The result reflects the file system at the moment of the check; the event thread
                // repeats the check for every waiting event each cycle.
                if (File.Exists(resvPath))
                {
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// 指定したファイル（フォルダ）が停止対象かどうか
        /// </summary>
        /// <param name="filePath">ファイル（フォルダ）のパス</param>
        /// <returns></returns>
        private bool IsPauseTarget(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return false;
            }

            bool ret = false;

            try
            {
                // Only the file's own directory is compared, as an exact key. With c:\dict\sub
                // paused, c:\dict\sub\a.ext waits but c:\dict\sub\x\b.ext does not.
                string watchKey = Path.GetDirectoryName(filePath).ToLower();
                // Lowercased before normalization, so the key has the same form as the keys
                // PauseWatch stores.
                watchKey = FolderPathPlastic(watchKey);

                lock (lockFolder)
                {
                    ret = pauseFolderList.ContainsKey(watchKey);
                }
            }
            catch (Exception e)
            {
                Logging.Error(className, "IsPauseTarget", string.Empty, e);
            }

            return ret;
        }

        #endregion

        #region static Methods

        /// <summary>
        /// 渡されたフォルダパスを加工して返す
        /// </summary>
        /// <param name="folderPath"></param>
        /// <returns></returns>
        public static string FolderPathPlastic(string folderPath)
        {
            // Null or empty input is returned unchanged.
            if (string.IsNullOrEmpty(folderPath))
            {
                return folderPath;
            }

            //E: のようにドライブ名のみの場合は区切り文字を付ける
            if (folderPath.Length == 2 && folderPath[1] == Path.VolumeSeparatorChar)
            {
                // Example: E: becomes E:\.
                folderPath += Path.DirectorySeparatorChar;
            }
            //E:path のようにパスが続いて フォルダパスが続かない場合はいれておく
            //ないとSystem.IO.FileSystemWatcherでエラーが出る
            else if (folderPath.Length >= 3 && folderPath[1] == Path.VolumeSeparatorChar && folderPath[2] != Path.DirectorySeparatorChar)
            {
                // Example: E:path becomes E:\path.
                folderPath = folderPath.Insert(2, Path.DirectorySeparatorChar.ToString());
            }

            //末尾の\を除外する(FileSystemWatcherのエラー回避のため)----------
            //ドライブ直下を監視対象としていると、ドライブの大きさによってはFileSystemWatcherで例外 
            //System.ArgumentException メッセージ E:\\ は、有効なパスの形式ではありません。
            //が発生する
            if (folderPath.Length > 3)
            {
                // Trimming only above three characters keeps a drive root such as E:\ intact.
                // E:\Dict\ becomes E:\Dict, and TrimEnd removes every trailing separator, not just
                // one.
                folderPath = folderPath.TrimEnd(Path.DirectorySeparatorChar);
            }
            return folderPath;
        }

        /// <summary>
        /// 管理ファイルかどうかを確認する。
        /// </summary>
        /// <param name="path">ファイル名</param>
        /// <returns></returns>
        public static bool IsManagedFile(string path)
        {
            bool ret = false;
            // A path of four characters or fewer is never a manage file. The extension is compared
            // with DictationXML.MANAGE_FILE_EXT without regard to case.
            if (!string.IsNullOrEmpty(path) && path.Length > 4)
            {
                string ext = Path.GetExtension(path).ToUpper();
                if (ext == DictationXML.MANAGE_FILE_EXT.ToUpper())
                {
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// フォルダー属性かどうか
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool IsFolderAttribute(string path)
        {
            bool ret = false;
            if (!string.IsNullOrEmpty(path))
            {
                // Only the file name is compared, after lowercasing, so the attribute files match
                // in any folder and in any case.
                path = Path.GetFileName(path).ToLower();
                if (path == folderAttribute || path == folderAttributeOpt)
                {
                    ret = true;
                }
            }
            return ret;
        }

        #endregion
    }
}

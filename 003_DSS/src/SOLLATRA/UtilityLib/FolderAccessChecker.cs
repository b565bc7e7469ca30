/*
 * Tracks whether folders are reachable and raises StatusChanged when one goes online or offline. A
 * single shared FolderAccessChecker keeps a map from lower-cased, backslash-trimmed paths to
 * StatusInfo objects. Each StatusInfo works out its drive type, runs a background polling thread
 * while its folder is unreachable, and listens to network change events for network drives. A
 * query resolves a path to the registered entry with the longest matching prefix, and IsOnline
 * registers a new entry when none matches. When an entry changes state, the checker forwards the
 * event and then restarts polling on every entry whose cached state disagrees.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using DSS.FileOperationLib;
using DSS.FileOperationLib.Log;
using DSS.WorkflowLib;

namespace DSS.UtilityLib
{
    /// <summary>フォルダの状態情報をチェックするクラスを提供します。</summary>
    public class FolderAccessChecker : IDisposable
    {
        #region 変数
        /// <summary>クラス名</summary>
        private const string className = "FolderAccessChecker";
        /// <summary>自身のオブジェクト</summary>
        private static FolderAccessChecker instance = null;
        /// <summary>状態情報のチェック中を示すフラグ</summary>
        private bool checkProcessing = false;
        #endregion

        #region 定義
        /// <summary>状態情報の変更イベント</summary>
        public event FolderAccessEventHandler StatusChanged;
        #endregion

        #region 関数
        /// <summary>このクラスのインスタンスを取得します。</summary>
        /// <returns>このクラスのインスタンス</returns>
        public static FolderAccessChecker GetInstance()
        {
            // Created on first use and reused until ReleaseInstance disposes it and clears the
            // reference. After that, the next call builds a new, empty instance.
            if (instance == null)
            {
                instance = new FolderAccessChecker();
            }
            return instance;
        }

        /// <summary>このクラスのインスタンスを廃棄します。</summary>
        public static void ReleaseInstance()
        {
            if (instance != null)
            {
                instance.Dispose();
                instance = null;
            }
        }
        #endregion


        /// <summary>
        /// Keys are lower-cased with trailing backslashes removed; for example, D:\Share\ is stored
        /// under d:\share. The StatusInfo values keep the path as the caller gave it.
        /// </summary>
        private Dictionary<string, StatusInfo> folderList = new Dictionary<string, StatusInfo>();
        /// <summary>
        /// Taken around every read and write of folderList. It is not held during StatusInfo
        /// probing.
        /// </summary>
        private object lockInfo = new object();


        /// <summary>このクラスのインスタンスを初期化します。</summary>
        private FolderAccessChecker()
        {
        }

        /// <summary>ロック情報を開放します。</summary>
        ~FolderAccessChecker()
        {
            Dispose();
        }

        /// <summary>ロック情報を開放します。</summary>
        public void Dispose()
        {
            // Each entry is disposed before the map is cleared. This stops its polling thread and
            // detaches its network event handlers.
            lock (lockInfo)
            {
                foreach (KeyValuePair<string, StatusInfo> pair in folderList)
                {
                    pair.Value.Dispose();
                }
                folderList.Clear();
            }
            // After this call the finalizer does not run, so Dispose is not repeated by the
            // garbage collector.
            GC.SuppressFinalize(this);
        }


        /// <summary>指定フォルダのドライブ種類を返します。</summary>
        /// <param name="path">ドライブ種類の取得するフォルダパス</param>
        public DriveType GetDriveType(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return DriveType.Unknown;
            }

            StatusInfo info = null;
            DriveType driveType = DriveType.Unknown;

            lock (lockInfo)
            {
                // GetStatusInfo takes the same lock again internally, which is allowed because the
                // lock is reentrant. With regist false, an unregistered path gets a temporary
                // StatusInfo that computes its drive type but is neither observed nor stored.
                info = GetStatusInfo(path, false);
            }
            if (info != null)
            {
                driveType = info.DriveType;
            }
            return driveType;
        }

        /// <summary>指定フォルダがネットワーク上のフォルダであるかを返します。</summary>
        /// <param name="path">ネットワーク上のフォルダであるか調べるフォルダパス</param>
        public bool IsNetwork(string path)
        {
            return (GetDriveType(path) == DriveType.Network);
        }

        /// <summary>指定フォルダのオンライン状態を返します。</summary>
        /// <param name="path">オンラインを調べるフォルダパス</param>
        public bool IsOnline(string path)
        {
            return IsOnline(path, true);
        }

        /// <summary>
        /// A check of true forces a fresh probe of the folder. A check of false returns the cached
        /// state once the entry has been probed at least once.
        /// </summary>
        public bool IsOnline(string path, bool check)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }

            StatusInfo info = null;
            // Starts true, but GetStatusInfo returns null only for an empty path, which is
            // rejected above, so the value is always replaced by the entry's answer.
            bool isOnline = true;

            lock (lockInfo)
            {
                // Unlike GetDriveType, this registers an unknown path, so the first IsOnline call
                // on a new folder starts monitoring it.
                info = GetStatusInfo(path, true);
            }
            if (info != null)
            {
                isOnline = info.IsOnline(check);
            }
            return isOnline;
        }

        /// <summary>指定したフォルダの状態情報を監視対象に追加します。</summary>
        /// <param name="folderPath">監視対象に追加するフォルダパス</param>
        /// <returns>監視対象に追加に成功：true、追加に失敗：false</returns>
        public bool RegistFolder(string folderPath)
        {
            if (string.IsNullOrEmpty(folderPath))
            {
                return false;
            }
            // Normalized the same way as the keys in GetStatusInfo, so C:\Data\ and c:\data count
            // as one entry.
            string inPath = folderPath.TrimEnd('\\').ToLower();
            bool exist = false;
            lock (lockInfo)
            {
                exist = folderList.ContainsKey(inPath);
            }
            // Constructing StatusInfo probes the drive and starts a thread. This runs between the
            // two lock sections, so the lock is not held during the probe.
            if (!exist)
            {
                StatusInfo info = new StatusInfo(folderPath);
                // Each registered entry reports to the shared handler, which forwards the event to
                // this class's subscribers.
                info.StatusChanged += new FolderAccessEventHandler(StatusInfo_StatusChanged);

                lock (lockInfo)
                {
                    folderList.Add(inPath, info);
                }
            }
            // Returns true whether the folder was newly added or already present.
            return true;
        }

        /// <summary>指定したフォルダの状態情報を監視対象から削除します。</summary>
        /// <param name="folderPath">監視対象から削除するフォルダパス</param>
        /// <returns>監視対象から削除に成功：true、削除に失敗：false</returns>
        public bool UnregistFolder(string folderPath)
        {
            if (string.IsNullOrEmpty(folderPath))
            {
                return false;
            }
            string inPath = folderPath.TrimEnd('\\').ToLower();
            lock (lockInfo)
            {
                if (folderList.ContainsKey(inPath))
                {
                    // Disposed before removal so that its thread stops and its event handlers are
                    // released. An unregistered path is ignored, and true is still returned.
                    folderList[inPath].Dispose();
                    folderList.Remove(inPath);
                }
            }
            return true;
        }


        /// <summary>登録されているフォルダのフォルダパスを配列で取得するプロパティです。</summary>
        public string[] RegisterdFolder
        {
            get
            {
                List<string> list = new List<string>();
                lock (lockInfo)
                {
                    foreach (KeyValuePair<string, StatusInfo> pair in folderList)
                    {
                        // Returns each path as originally given, not the lower-cased key, sorted
                        // with the default string comparer.
                        list.Add(pair.Value.FolderPath);
                    }
                }
                list.Sort();
                return list.ToArray();
            }
        }


        #region inner class

        /// <summary>状態情報の変更イベントを通知します。</summary>
        private void StatusInfo_StatusChanged(object sender, FolderAccessEventArgs e)
        {
            // Events with an empty path are ignored. Nothing at all happens when this class has no
            // subscribers, including the recheck below.
            if (e != null && e.FolderPath != string.Empty)
            {
                if (StatusChanged != null)
                {
                    StatusChanged(this, e);
                    // The flag stops a nested sweep. IsOnline(false) on an entry that has never
                    // been probed runs a full check and can raise StatusChanged back into this
                    // handler on the same thread.
                    if (!checkProcessing)
                    {
                        checkProcessing = true;
                        try
                        {
                            // The values are copied under the lock and iterated outside it, so
                            // probing an entry never holds lockInfo.
                            List<StatusInfo> list = new List<StatusInfo>();
                            lock (lockInfo)
                            {
                                list.AddRange(folderList.Values);
                            }
                            foreach (StatusInfo info in list)
                            {
                                // An entry whose cached state differs from the reported one gets
                                // its observer restarted. For example, when one share goes
                                // offline, every entry still marked online is polled again.
                                if (info.IsOnline(false) != e.IsOnline)
                                {
                                    info.StartObserver();
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                        checkProcessing = false;
                    }
                }
            }
        }

        /// <summary>指定フォルダの状態情報を取得する</summary>
        /// <param name="path">状態情報のフォルダパス</param>
        /// <param name="regist">状態情報が存在しない場合、ここで取得した状態情報を新規に登録する場合は true。</param>
        /// <returns>フォルダの情報</returns>
        private StatusInfo GetStatusInfo(string path, bool regist)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            // Lower-cased and trimmed to match the keys written by RegistFolder and by the
            // registration below.
            string inPath = path.ToLower().TrimEnd('\\');
            StatusInfo info = null;

            #region 該当する情報が存在するか検索
            lock (lockInfo)
            {
                foreach (KeyValuePair<string, StatusInfo> pair in folderList)
                {
                    // Matches the key itself or any path below it. The separator suffix stops
                    // d:\data from matching d:\database.
                    if (inPath == pair.Key || inPath.IndexOf(pair.Key + Path.DirectorySeparatorChar) == 0)
                    {
                        // Keeps the longer match. The candidate key's length is compared with the
                        // FolderPath of the entry chosen so far, so d:\data\sub is chosen over
                        // d:\data for a path inside d:\data\sub.
                        if (info == null || pair.Key.Length > info.FolderPath.Length)
                        {
                            info = pair.Value;
                        }
                    }
                }
            }
            #endregion

            #region 該当する情報が存在しない場合、新規に取得する
            if (info == null)
            {
                // When regist is false, the new object is only returned to the caller. It starts
                // no thread and subscribes to no network events.
                info = new StatusInfo(path, regist);
                if (regist)
                {
                    info.StatusChanged += new FolderAccessEventHandler(StatusInfo_StatusChanged);

                    lock (lockInfo)
                    {
                        // Stored under the normalized path, so later queries for this folder or
                        // any subfolder find this entry.
                        folderList.Add(inPath, info);
                    }
                }
            }
            #endregion

            return info;
        }

        #region フォルダ状態情報の格納クラス
        /// <summary>
        /// Per-folder state: the cached drive type and online flag, plus at most one polling thread
        /// at a time. Each polling thread is stopped through the ThreadStop object it was given.
        /// </summary>
        private class StatusInfo : IDisposable
        {
            /// <summary>
            /// Unknown until resolved. While it stays Unknown, IsOnline and the polling thread
            /// retry the lookup.
            /// </summary>
            private DriveType driveType = DriveType.Unknown;
            /// <summary>
            /// Set by Dispose. The polling loops and StartObserver check it so that they stop and
            /// so that no new thread is started.
            /// </summary>
            private bool dispose = false;
            private Thread thread = null;
            private ThreadStop threadStop = null;


            #region 定義
            /// <summary>
            /// A shared object through which the timed access-check thread hands its result back to
            /// IsOnline.
            /// </summary>
            private class AccessResult
            {
                public bool Access = false;
            }

            /// <summary>
            /// Each polling thread gets its own instance, so setting Stop on an old one ends that
            /// thread without affecting a newer one.
            /// </summary>
            private class ThreadStop
            {
                public bool Stop = false;
            }
            #endregion

            #region 変数
            private string folderPath = string.Empty;
            /// <summary>
            /// Starts true, so a folder is assumed reachable until a check says otherwise.
            /// </summary>
            private bool isOnline = true;

            /// <summary>
            /// While true, IsOnline probes even when called with check false.
            /// </summary>
            private bool isFirst = true;
            #endregion

            #region 定義
            public event FolderAccessEventHandler StatusChanged;
            #endregion


            /// <summary>指定フォルダの状態情報を格納するクラスを初期化します。</summary>
            /// <param name="folderPath">状態情報を取得するフォルダパス</param>
            public StatusInfo(string folderPath)
            {
                this.folderPath = folderPath ?? string.Empty;
                driveType = GetDriveType(this.folderPath);

                // Only network drives subscribe to network change events. Local drives rely on
                // polling alone.
                if (driveType == DriveType.Network)
                {
                    NetworkChange.NetworkAvailabilityChanged += new NetworkAvailabilityChangedEventHandler(NetworkChange_NetworkAvailabilityChanged);
                    NetworkChange.NetworkAddressChanged += new NetworkAddressChangedEventHandler(NetworkChange_NetworkAddressChanged);
                }

                // 状態監視を開始する
                StartObserver();
            }


            /// <summary>指定フォルダの状態情報を格納するクラスを初期化します。</summary>
            /// <param name="folderPath">状態情報を取得するフォルダパス</param>
            /// <param name="observe">状態情報の監視を開始する場合は true。</param>
            public StatusInfo(string folderPath, bool observe)
            {
                this.folderPath = folderPath ?? string.Empty;
                driveType = GetDriveType(this.folderPath);

                // With observe false, only the drive type is computed. No thread is started and no
                // events are subscribed, which is how GetStatusInfo builds temporary entries.
                if (observe)
                {
                    if (driveType == DriveType.Network)
                    {
                        NetworkChange.NetworkAvailabilityChanged += new NetworkAvailabilityChangedEventHandler(NetworkChange_NetworkAvailabilityChanged);
                        NetworkChange.NetworkAddressChanged += new NetworkAddressChangedEventHandler(NetworkChange_NetworkAddressChanged);
                    }

                    // 状態監視を開始する
                    StartObserver();
                }
            }


            /// <summary>状態情報を解放します。</summary>
            ~StatusInfo()
            {
                Dispose();
            }

            /// <summary>状態情報を解放します。</summary>
            public void Dispose()
            {
                // Set first so that a running polling loop and any later StartObserver call stop.
                dispose = true;

                // Dropping the subscribers here means no event is raised for changes seen while
                // shutting down.
                StatusChanged = null;
                StopObserver();
                if (driveType == DriveType.Network)
                {
                    try
                    {
                        // Removing a newly created delegate works because delegates over the same
                        // method and target compare equal.
                        NetworkChange.NetworkAvailabilityChanged -= new NetworkAvailabilityChangedEventHandler(NetworkChange_NetworkAvailabilityChanged);
                        NetworkChange.NetworkAddressChanged -= new NetworkAddressChangedEventHandler(NetworkChange_NetworkAddressChanged);
                    }
                    catch (Exception)
                    {
                    }
                }
                GC.SuppressFinalize(this);
            }



            /// <summary>フォルダパスを取得するプロパティです。</summary>
            public string FolderPath
            {
                get
                {
                    return folderPath;
                }
            }

            /// <summary>ドライブ種類を取得するプロパティです。</summary>
            public DriveType DriveType
            {
                get
                {
                    return driveType;
                }
            }

            /// <summary>オンライン状態であるかを取得します。</summary>
            public bool IsOnline(bool check)
            {
                // A first call always probes. After that, a check of false returns the cached
                // value without touching the folder.
                if (!isFirst && !check)
                {
                    return isOnline;
                }

                bool oldOnline = isOnline;

                if (driveType == DriveType.Unknown)
                {
                    driveType = GetDriveType(folderPath);
                }

                // For local drive kinds, the folder counts as online if it exists or can be
                // created.
                if (driveType == DriveType.Fixed || driveType == DriveType.Removable || driveType == DriveType.CDRom || 
                    driveType == DriveType.Ram)
                {
                    try
                    {
                        isOnline = Directory.Exists(folderPath);
                        if (!isOnline)
                        {
                            if (Directory.CreateDirectory(folderPath) != null)
                            {
                                isOnline = true;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    if (!isOnline)
                    {
                        // オフライン状態に変わった場合は再度状態をチェックする
                        StartObserver();
                    }
                }
                else if (driveType == DriveType.Network)
                {
                    // For network drives, when no network interface is available the folder is
                    // marked offline at once, without touching the path.
                    if (NetworkInterface.GetIsNetworkAvailable())
                    {
                        // Only a folder currently marked online is probed here. One already
                        // offline is handed to the polling thread, whose result arrives later
                        // through StatusChanged.
                        if (isOnline)
                        {
                            // When FileOperation.IsDeviceFolder is true and
                            // RemoteSession.IsVpnMode is set, the folder is taken as online
                            // without probing the path.
                            if (FileOperation.IsDeviceFolder(folderPath) && RemoteSession.IsVpnMode)
                            {
                                isOnline = true;
                            }
                            else
                            {
                                // The probe runs on its own thread and is waited on for at most
                                // 3000 ms. On timeout, the thread is aborted and the value already
                                // in the result object is used; that value stays false unless the
                                // check had already succeeded.
                                AccessResult param = new AccessResult();
                                try
                                {
                                    Thread checkThread = new Thread(
                                        new ParameterizedThreadStart(AccessCheckFunc));
                                    checkThread.Name = "StatusInfo - AccessCheckFunc";
                                    checkThread.IsBackground = true;
                                    checkThread.Priority = ThreadPriority.BelowNormal;
                                    checkThread.Start(param);
                                    Logging.Info(className, "IsOnline", "checkThread を終了待機します> " + folderPath);
                                    if (!checkThread.Join(3000))
                                    {
                                        Logging.Warn(className, "IsOnline", "タイムアウトしました> " + folderPath);
                                        checkThread.Abort();
                                    }
                                    Logging.Info(className, "IsOnline", "checkThread が終了しました");
                                }
                                catch (Exception)
                                {
                                }
                                isOnline = param.Access;
                            }
                            if (!isOnline)
                            {
                                // オフライン状態に変わった場合は再度状態をチェックする
                                StartObserver();
                            }
                        }
                        else
                        {
                            // オフライン状態の場合、直ぐに状態をチェックする
                            StartObserver();
                        }
                    }
                    else
                    {
                        isOnline = false;
                    }
                }
                else
                {
                    isOnline = false;
                }
                // Cleared on every path through the checks, so later calls with check false use
                // the cache.
                isFirst = false;

                // The event is raised only on a real change, and it runs on the caller's thread.
                if (isOnline != oldOnline)
                {
                    CallStatusChanged();
                }
                return isOnline;
            }
            #region アクセスチェックスレッド
            /// <summary>
            /// Runs on the short-lived thread started by IsOnline. It writes its answer only into
            /// the AccessResult it is given.
            /// </summary>
            private void AccessCheckFunc(object param)
            {
                try
                {
                    if (param == null || !(param is AccessResult))
                    {
                        return;
                    }
                    AccessResult result = param as AccessResult;
                    // Reset first, so an abort before any check finishes reports no access.
                    result.Access = false;

                    try
                    {
                        result.Access = Directory.Exists(folderPath);
                        // A missing folder is created, as the local and polling checks do.
                        if (!result.Access)
                        {
                            if (Directory.CreateDirectory(folderPath) != null)
                            {
                                result.Access = true;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    // 遠隔ジョブ実行モードの場合は、別の方法でアクセスチェックを再度実施する
                    if (!result.Access && RemoteSession.IsVpnMode)
                    {
                        // The second check goes through ClientDeviceDirectory. It is tried only
                        // after the ordinary directory check has failed.
                        try
                        {
                            if (CFAWrapperLib.ClientDeviceDirectory.Exists(folderPath))
                            {
                                result.Access = true;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                catch (ThreadAbortException)
                {
                }
            }
            #endregion

            /// <summary>ドライブ種類を取得する</summary>
            private DriveType GetDriveType(string folderPath)
            {
                if (string.IsNullOrEmpty(folderPath))
                {
                    return DriveType.Unknown;
                }

                // Stays Unknown for any path that matches none of the cases below.
                DriveType retType = DriveType.Unknown;

                try
                {
                    if (folderPath.Length == 2 && folderPath[1] == Path.VolumeSeparatorChar)
                    {
                        // 最後が":"の場合、"\\"を追加する
                        folderPath += Path.DirectorySeparatorChar;
                    }
                    else if (folderPath.Length >= 3 && folderPath[1] == Path.VolumeSeparatorChar && folderPath[2] != Path.DirectorySeparatorChar)
                    {
                        // "D:Folder"というようなパスの場合、"D:\Folder"というのようなパスにする
                        folderPath = folderPath.Insert(2, Path.DirectorySeparatorChar.ToString());
                    }
                    // Paths longer than a drive root lose their trailing separators; for example,
                    // D:\Work\ becomes D:\Work, while D:\ keeps its backslash.
                    if (folderPath.Length > 3)
                    {
                        // 最後の"\"を削除する
                        folderPath = folderPath.TrimEnd(Path.DirectorySeparatorChar);
                    }
                    
                    // A relative path or any other string that Uri rejects throws here, and the
                    // catch below turns that into Unknown.
                    Uri uri = new Uri(folderPath);
                    if (uri.IsFile)
                    {
                        // An empty host means a drive-letter path. A UNC path such as
                        // \\server\share gives a host.
                        if (string.IsNullOrEmpty(uri.Host))
                        {
                            #region ローカルで使用されているドライブであるかチェックする
                            // ローカルで使用されているドライブであるかチェックする
                            DriveInfo di = new DriveInfo(uri.LocalPath.Substring(0, 1));
                            // A letter reporting NoRootDirectory is looked up with
                            // WNetGetConnection. The remote name it returns becomes the new Uri,
                            // and the host checks below run on that Uri.
                            if (di.DriveType == DriveType.NoRootDirectory)
                            {
                                StringBuilder sb = new StringBuilder(1024);
                                uint length = (uint)sb.Capacity;
                                Win32.WNetGetConnection(uri.LocalPath.Substring(0, 2), sb, ref length);
                                uri = new Uri(sb.ToString());
                            }
                            else
                            {
                                retType = di.DriveType;
                            }
                            #endregion
                        }
                        // For a plain local drive letter, the host is empty and cannot equal the
                        // machine name, so the type taken from DriveInfo is kept. A host equal to
                        // this machine is a local share, whose real drive type comes from the
                        // share's own path.
                        if(uri.Host.ToUpper() == Environment.MachineName.ToUpper())
                        {
                            #region 共有名からドライブパスを取得する
                            // 共有名を取得する
                            string orgPath = uri.LocalPath;
                            // Extracts the share name. For \\HOST\Docs\Sub, the local path is
                            // trimmed to Docs\Sub and the share name becomes Docs.
                            orgPath = orgPath.TrimStart('\\');
                            if (uri.Host != string.Empty)
                            {
                                orgPath = orgPath.Remove(0, uri.Host.Length);
                                orgPath = orgPath.TrimStart('\\');
                            }
                            string shareName = orgPath.TrimEnd('\\');
                            if (orgPath.IndexOf('\\') >= 0)
                            {
                                shareName = orgPath.Substring(0, orgPath.IndexOf('\\'));
                            }

                            IntPtr ptr = IntPtr.Zero;
                            // Level 2 share information gives the share's local path, and that
                            // path's drive letter gives the drive type. If the lookup fails, the
                            // share is treated as a network folder.
                            if (Win32.NetShareGetInfo(null, shareName, 2, out ptr) == 0)
                            {
                                SHARE_INFO_2 info = (SHARE_INFO_2)Marshal.PtrToStructure(ptr, typeof(SHARE_INFO_2));
                                orgPath = info.shi2_path;
                                // The buffer is freed after PtrToStructure has copied the path
                                // string out of it.
                                Win32.NetApiBufferFree(ptr);

                                DriveInfo di = new DriveInfo(orgPath.Substring(0, 1));
                                retType = di.DriveType;
                            }
                            else
                            {
                                retType = DriveType.Network;
                            }
                            #endregion
                        }
                        else if (!string.IsNullOrEmpty(uri.Host))
                        {
                            // ホスト名が付いている場合はネットワーク上のフォルダ
                            retType = DriveType.Network;
                        }
                    }
                }
                catch (Exception)
                {
                }

                // Any exception along the way leaves Unknown. IsOnline and the polling thread then
                // treat the folder as offline.
                return retType;
            }


            /// <summary>状態情報の監視を開始します。</summary>
            public void StartObserver()
            {
                // Refuses to start after Dispose or for an empty path.
                if (string.IsNullOrEmpty(this.folderPath) || dispose)
                {
                    return;
                }

                try
                {
                    // Any previous thread is stopped first, so each StatusInfo runs at most one
                    // polling thread.
                    StopObserver();

                    // The new thread gets a fresh stop flag. The previous flag was already set and
                    // detached by StopObserver.
                    threadStop = new ThreadStop();
                    thread = new Thread(new ParameterizedThreadStart(OnlineCheckFunc));
                    thread.Name = "StatusInfo - OnlineCheckFunc";
                    thread.IsBackground = true;
                    thread.Priority = ThreadPriority.BelowNormal;
                    thread.Start(threadStop);
                }
                catch (Exception err)
                {
                    Logging.Error("StatusInfo", "StartObserver", string.Empty, err);
                    thread = null;
                }
            }

            /// <summary>状態情報の監視を停止します。</summary>
            public void StopObserver()
            {
                try
                {
                    if (threadStop != null)
                    {
                        // The flag is set and both references are cleared before the abort, so a
                        // thread started afterwards has its own flag and is not affected.
                        threadStop.Stop = true;
                        threadStop = null;
                    }
                    if (thread != null)
                    {
                        Thread checkThread = thread;
                        thread = null;
                        checkThread.Abort();
                    }
                }
                catch (Exception)
                {
                }
            }


            private void OnlineCheckFunc(object obj)
            {
                try
                {
                    ThreadStop threadStop = obj as ThreadStop;
                    if (threadStop == null)
                    {
                        return;
                    }
                    // oldOnline tracks the last state reported, so events are raised only on
                    // transitions.
                    bool oldOnline = isOnline;
                    bool newOnline = isOnline;

                    if (driveType == DriveType.Unknown)
                    {
                        driveType = GetDriveType(folderPath);
                    }

                    if (driveType == DriveType.Fixed || driveType == DriveType.Removable || driveType == DriveType.CDRom ||
                        driveType == DriveType.Ram)
                    {
                        #region ドライブ
                        // Local drives are polled until the folder exists or can be created. The
                        // loop also ends on Dispose or on a stop request.
                        while (!dispose && !threadStop.Stop)
                        {
                            try
                            {
                                newOnline = Directory.Exists(folderPath);
                                if (!newOnline)
                                {
                                    if (Directory.CreateDirectory(folderPath) != null)
                                    {
                                        newOnline = true;
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                newOnline = false;
                            }

                            if (newOnline)
                            {
                                break;
                            }

                            // 前回の値と異なる場合は、状態変更イベントを発生させる
                            if (newOnline != oldOnline)
                            {
                                // A change to offline is reported inside the loop. A change to
                                // online is reported after it, because success breaks out before
                                // this point.
                                isOnline = newOnline;
                                oldOnline = isOnline;
                                CallStatusChanged();
                            }

                            // Waits about five seconds between polls (100 steps of 50 ms each), so
                            // a stop or Dispose is noticed within about 50 ms.
                            for (int i = 0; i < 100; i++)
                            {
                                if (dispose || threadStop.Stop)
                                {
                                    break;
                                }
                                Thread.Sleep(50);
                            }
                        }

                        // Reports a return to online. For example, a folder marked offline that
                        // appears on the next poll goes from false to true here and raises one
                        // event.
                        if (newOnline != oldOnline)
                        {
                            isOnline = newOnline;
                            CallStatusChanged();
                        }
                        #endregion
                    }
                    else if (driveType == DriveType.Network)
                    {
                        #region ネットワーク
                        // Network folders are polled the same way. The difference is that a
                        // network that becomes unavailable ends the loop with the folder offline;
                        // the availability handler restarts polling when the network returns.
                        while (!dispose && !threadStop.Stop)
                        {
                            if (NetworkInterface.GetIsNetworkAvailable())
                            {
                                if (FileOperation.IsDeviceFolder(folderPath) && RemoteSession.IsVpnMode)
                                {
                                    newOnline = true;
                                }
                                else
                                {
                                    try
                                    {
                                        newOnline = Directory.Exists(folderPath);
                                        if (!newOnline)
                                        {
                                            if (Directory.CreateDirectory(folderPath) != null)
                                            {
                                                newOnline = true;
                                            }
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        newOnline = false;
                                    }
                                }

                                // 遠隔ジョブ実行モードの場合は、別の方法でアクセスチェックを再度実施する
                                if (!newOnline && RemoteSession.IsVpnMode)
                                {
                                    try
                                    {
                                        if (CFAWrapperLib.ClientDeviceDirectory.Exists(folderPath))
                                        {
                                            newOnline = true;
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }

                                if (newOnline)
                                {
                                    break;
                                }

                                // 前回の値と異なる場合は、状態変更イベントを発生させる
                                if (newOnline != oldOnline)
                                {
                                    isOnline = newOnline;
                                    oldOnline = isOnline;
                                    CallStatusChanged();
                                }
                            }
                            else
                            {
                                // With no network, polling stops instead of waiting. The change to
                                // offline is reported after the loop.
                                newOnline = false;
                                break;
                            }

                            for (int i = 0; i < 100; i++)
                            {
                                if (dispose || threadStop.Stop)
                                {
                                    break;
                                }
                                Thread.Sleep(50);
                            }
                        }

                        if (newOnline != oldOnline)
                        {
                            isOnline = newOnline;
                            CallStatusChanged();
                        }
                        #endregion
                    }
                    else
                    {
                        #region 不明ドライブ
                        // A drive type that could not be resolved is reported offline once, and
                        // the thread ends without polling.
                        if (isOnline)
                        {
                            isOnline = false;
                            CallStatusChanged();
                        }
                        #endregion
                    }
                }
                catch (ThreadAbortException)
                {
                }
            }


            /// <summary>状態変更イベントを発行する</summary>
            private void CallStatusChanged()
            {
                try
                {
                    // Runs on whichever thread detected the change, including polling threads and
                    // the thread that called IsOnline. Exceptions thrown by handlers are caught
                    // here, so they do not end a polling thread.
                    if (StatusChanged != null)
                    {
                        // The event carries the path as stored and the current isOnline value.
                        StatusChanged(this, new FolderAccessEventArgs(folderPath, isOnline));
                    }
                }
                catch (Exception)
                {
                }
            }


            private void NetworkChange_NetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
            {
                if (driveType == DriveType.Network)
                {
                    // When the network returns, polling restarts. When it is lost, the folder is
                    // marked offline at once, and an event is raised only if it was online before.
                    if (e.IsAvailable)
                    {
                        // 再度状態イベントを取得する
                        StartObserver();
                    }
                    else
                    {
                        bool oldOnline = isOnline;
                        isOnline = false;
                        if (isOnline != oldOnline)
                        {
                            CallStatusChanged();
                        }
                    }
                }
            }

            private void NetworkChange_NetworkAddressChanged(object sender, EventArgs e)
            {
                // Any address change restarts polling for network folders, and the new thread
                // reports the result through StatusChanged.
                if (driveType == DriveType.Network)
                {
                    // 再度状態イベントを取得する
                    StartObserver();
                }
            }

        }
        #endregion
        #endregion

    }
}

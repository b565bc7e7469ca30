// ReSharper disable MemberCanBePrivate.Global
using System;
using System.IO;
using System.Xml;
using System.Threading;
using System.Diagnostics;
using System.Collections.Generic;

using static DSS.UpdateManagerLibrary.UpdateManagerCommon;

// ReSharper disable once CheckNamespace
namespace DSS.UpdateManagerLibrary
{
	/// <summary>
    /// モジュール情報クラス
	/// </summary>
	/// <!-- ===================================================================== -->
    public class ModuleInformation : XMLDataReader, IEquatable<ModuleInformation>, IEquatable<string>, IDisposable
    {
		#region #define

        private const string cROOT                    = @"/*";
        /// <summary>
        /// Format strings that CreateList fills with a package name: the first finds the package
        /// element, the second finds every module element under it.
        /// </summary>
        private const string cPACKAGE_FIND            = @"//package[@name='{0}']";
        private const string cMODULE_FIND             = @"//package[@name='{0}']/module";

		// ----------------------------------------------------------
        // Request
		// ----------------------------------------------------------
        private const string cPACKAGE_NAME            = @"//package/@name";
        /// <summary>
        /// Request XPaths read by the properties below. A document built by CreateList holds one
        /// package with one module, so each XPath resolves to that module's value.
        /// </summary>
        private const string cBASE_URL                = @"//package/@base_url";
        private const string cMODULE_NAME             = @"//package/module/@name";
        private const string cMODULE_VERSION          = @"//package/module/@version";
        private const string cMODULE_TYPE             = @"//package/module/@type";
        private const string cMODULE_PUBUSER          = @"//package/module/@pubuser";
        private const string cREGTIME                 = @"//package/module/regtime";
        private const string cDESCRIPTION             = @"//package/module/description";
        private const string cFILENAME                = @"//package/module/filename";
        private const string cEXTNAME                 = @"//package/module/extname";
        private const string cHASH                    = @"//package/module/hash";

		// ----------------------------------------------------------
        // Manager
		// ----------------------------------------------------------
        private const string cMANAGER                 = @"//package/manager";
        /// <summary>
        /// Manager XPaths name the nodes that AddManagerNodes prepares. Save and Initialize use
        /// them to persist the download status and total size alongside the request data.
        /// </summary>
        private const string cSTATUS                  = @"//package/manager/status";
        private const string cTOTALSIZE               = @"//package/manager/total_size";
        private const string cAPP_TYPE                = @"//package/manager/app_type";
        private const string cMANAGEMENT_TYPE         = @"//package/manager/management_type";

        /// <summary>
        /// VersionStringToInt packs each version component as one base-1000 digit and pads the
        /// result to four components.
        /// </summary>
        private const ulong VERSION_MAX_DIG   = 1000;
        private const int   VERSION_MAX_DOT   = 4;

		// ----------------------------------------------------------
        // アプリケーションタイプ
		// ----------------------------------------------------------
        private const string FIRMWARE_UPDATE = "firmware_update"; // ファームウェア
        private const string SOFTWARE_UPDATE = "software_update"; // ソフトウェア

        /// <summary>
        /// File names inside the module directory: "dat" holds the saved XML, "tmp" holds the
        /// download in progress, and "fin" is an empty marker written once the download finishes.
        /// </summary>
        private const string FILE_NAME_XML = "dat";
        private const string FILE_NAME_TMP = "tmp";
        private const string FILE_NAME_FIN = "fin";

        /// <summary>
        /// Marks a total size that is not yet known; with it, Progress computes to 0 for any
        /// realistic current size.
        /// </summary>
        private const long UNKNOWN_FILE_SIZE = long.MaxValue;

		#endregion ================================================================

		#region fields
		#region private

		/// <summary>
		/// Stays empty until Save or Load supplies a directory; every path property returns an
		/// empty string while it is empty.
		/// </summary>
		private string _dir          = string.Empty;
        /// <summary>
        /// The active downloader, guarded by lock(this). At most one is held at a time, and it is
        /// cleared when the download ends or on Dispose.
        /// </summary>
        private Downloader _downloader;
        /// <summary>
        /// Thread that runs the installer; Join(0) on it tells whether a run is still going.
        /// </summary>
        private Thread _updateThread;
        /// <summary>
        /// Static, so every instance shares it: only one UpdateThread in this process launches an
        /// installer at a time, and a concurrent one gives up.
        /// </summary>
        private static Mutex _updateMutex = new Mutex();
        /// <summary>
        /// Set by Dispose and read from the downloader callback and from the installer polling loop
        /// on other threads, hence volatile.
        /// </summary>
        private volatile bool _isDisposing;

		private long _curSize        = 0;
        private long _totalSize      = UNKNOWN_FILE_SIZE;
        /// <summary>
        /// Last percentage passed to InProgress. -1 means nothing has been reported yet, so the
        /// first progress callback always raises the event.
        /// </summary>
        private int  _progress       = -1;

        /// <summary>
        /// Held in memory; only Save writes it to the XML.
        /// </summary>
        private ModuleStatus _status = ModuleStatus.None;

        private StatusChangedEventHandler _statusChangedEventHandler;
        private InProgressEventHandler _inProgressEventHandler;
        private UpdateBeginEventHandler _updateBeginEventHandler;
        private UpdateEndEventHandler _updateEndEventHandler;

        /// <summary>
        /// Delegates created once in the constructor, so the exact same instances can be
        /// unsubscribed from the downloader when a download ends.
        /// </summary>
        private DownloaderStatusChangedEventHandler _downloaderStatusChanged;
        private DownloaderInProgressEventHandler _downloaderInProgress;

		// ----------------------------------------------------------
        /// <summary>
        /// ダウンロード管理情報
        /// </summary>
		// ----------------------------------------------------------
        private class UpdateThreadParam
        {
            /// <summary>
            /// Installer command-line arguments; an empty value starts the installer without
            /// arguments.
            /// </summary>
            public String _updataArg;
            /// <summary>
            /// Path of the application that asked for the update. UpdateThread waits for processes
            /// with this file name to exit, and quotes this field in place.
            /// </summary>
            public String _requestPath;
            /// <summary>
            /// True for firmware updates, where UpdateThread blocks until the installer exits so it
            /// can report the exit code.
            /// </summary>
            public Boolean _isWaitUpdataProcess;

            public UpdateThreadParam(String updataArg, String requestPath, Boolean isWaitUpdataProcess)
            {
                _updataArg = updataArg;
                _requestPath = requestPath;
                _isWaitUpdataProcess = isWaitUpdataProcess;
            }
        }

		#endregion private
		#region public

		/// <summary>
		/// These custom accessors store subscribers in the private delegate fields, which the Raise
		/// methods and UpdateThread invoke directly.
		/// </summary>
		public event StatusChangedEventHandler StatusChanged
        {
            add     { _statusChangedEventHandler += value;     }
            remove  { _statusChangedEventHandler -= value;     }
        }
        public event InProgressEventHandler InProgress
        {
            add     { _inProgressEventHandler += value;        }
            remove  { _inProgressEventHandler -= value;        }
        }
        public event UpdateBeginEventHandler UpdateBegin
        {
            add     { _updateBeginEventHandler += value;       }
            remove  { _updateBeginEventHandler -= value;       }
        }
        public event UpdateEndEventHandler UpdateEnd
        {
            add     { _updateEndEventHandler += value;         }
            remove  { _updateEndEventHandler -= value;         }
        }

		#endregion public
		#endregion fields

		#region properties
		#region public

		public string PackageName       { get { return getValue(cPACKAGE_NAME);     } }
        public string BaseUrl           { get { return getValue(cBASE_URL);         } }
        public string ModuleName        { get { return getValue(cMODULE_NAME);      } }
        /// <summary>
        /// Packed numeric form of the version string, so versions compare as plain numbers.
        /// </summary>
        public ulong ModuleVersion      { get { return VersionStringToInt(ModuleVersionString); } }
        public string ModuleVersionString { get { return getValue(cMODULE_VERSION); } }
        public string ModuleType        { get { return getValue(cMODULE_TYPE);      } }
        public string ModulePublicUser  { get { return getValue(cMODULE_PUBUSER);   } }
        /// <summary>
        /// The regtime text must match yyyyMMddTHHmmss exactly or this getter throws
        /// FormatException; ToString throws as well in that case.
        /// </summary>
        public DateTime ModuleRegisterTime { get { return DateTime.ParseExact(getValue(cREGTIME), "yyyyMMddTHHmmss", null); } }
        public string Description       { get { return getValue(cDESCRIPTION);      } }
        public string FileName          { get { return getValue(cFILENAME);         } }
        public string ExtendName        { get { return getValue(cEXTNAME);          } }
        /// <summary>
        /// Upper-cased so both Equals overloads compare hashes regardless of the case stored in the
        /// XML.
        /// </summary>
        public string Hash              { get { return getValue(cHASH).ToUpper();   } }
        public long TotalSize           { get { return _totalSize;                  } }
        public long CurSize             { get { return _curSize;                    } }

        /// <summary>
        /// Empty or unrecognised management_type text yields None instead of an exception;
        /// ExecuteSoftwareUpdata starts nothing for None.
        /// </summary>
        public ManagementType ManagementType
        {
            get
            {
                ManagementType mngType = ManagementType.None;

                try
                {
                    var mngTypeString = getValue(cMANAGEMENT_TYPE);
                    if (mngTypeString.Length > 0)
                    {
                        mngType = (ManagementType)Enum.Parse(typeof(ManagementType), mngTypeString);
                    }
                }
                catch (Exception)
                {
                    // 異常は無視
                }

                return mngType;
            }
        }
        /// <summary>
        /// A module is usable only when every listed field is non-empty and the root is one of the
        /// two update kinds. Any exception while reading counts as invalid. CreateList (with
        /// validation) and Load both filter on this.
        /// </summary>
        public bool IsValid
        {
            get
            {
                try
                {
                    return (0 < BaseUrl.Length)
                        && (0 < ModuleName.Length)
                        && (0 < ModuleVersionString.Length)
                        && (0 < Description.Length)
                        && (0 < FileName.Length)
                        && (0 < Hash.Length)
                        && ((true == IsSoftwareUpdata) || (true == IsFirmwareUpdata));

                }
                catch (Exception)
                {
                    // 異常は無視
                }

                return false;
            }
        }

        public ModuleStatus Status {
            get { return _status; } 
        }

        /// <summary>
        /// True only when the document element is named software_update; a missing root gives
        /// false.
        /// </summary>
        public bool IsSoftwareUpdata {
            get {
                bool isSoftwareUpdata = false;

                XmlNode rootNode = XML.SelectSingleNode(cROOT);
                if (rootNode != null)
                {
                    isSoftwareUpdata = rootNode.Name.Equals(SOFTWARE_UPDATE);
                }

                return isSoftwareUpdata;
            }
        }

        /// <summary>
        /// Same check as IsSoftwareUpdata, for the firmware_update root name.
        /// </summary>
        public bool IsFirmwareUpdata {
            get {
                bool isFirmwareUpdata = false;

                XmlNode rootNode = XML.SelectSingleNode(cROOT);
                if (rootNode != null)
                {
                    isFirmwareUpdata = rootNode.Name.Equals(FIRMWARE_UPDATE);
                }

                return isFirmwareUpdata;
            }
        }

        /// <summary>
        /// Scales to 0..99 while not completed and reserves 100 for Completed. For example, 500 of
        /// 1000 bytes gives 500*99/1000 = 49. An unknown total of long.MaxValue gives 0, and a zero
        /// total is skipped to avoid division by zero.
        /// </summary>
        public int Progress
        {
            get
            {
                ModuleStatus status = Status;
                int progress = 0;
                if (status == ModuleStatus.Completed)
                {
                    progress = 100;
                }
                else
                {
                    if (_totalSize != 0)
                    {
                        progress = (int)((_curSize * 99 / _totalSize));
                    }
                }

                return progress;
            }

        }

        /// <summary>
        /// Join(0) returns at once, true after the thread has ended, so this is true only while the
        /// installer thread still runs.
        /// </summary>
        public bool IsExecuting
        {
            get
            {
                var ut = _updateThread;
                if (ut != null)
                {
                    return !ut.Join(0);
                }
                else
                {
                    return false;
                }
            }
        }

        public string DirPath
        {
            get { return _dir; }
        }

        /// <summary>
        /// These path getters return empty strings until a directory is set; ExistsFile treats an
        /// empty string as a file that does not exist.
        /// </summary>
        public string XmlFilePath
        {
            get
            {
                if (_dir.Length == 0) {
                    return string.Empty;
                }

                return Path.Combine(_dir, FILE_NAME_XML);
            }
        }
        public string FinFilePath
        {
            get
            {
                if (_dir.Length == 0) {
                    return string.Empty;
                }

                return Path.Combine(_dir, FILE_NAME_FIN);
            }
        }
        public string TmpFilePath
        {
            get
            {
                if (_dir.Length == 0) {
                    return string.Empty;
                }

                return Path.Combine(_dir, FILE_NAME_TMP);
            }
        }
        /// <summary>
        /// Goes through CombineWithin, so a FileName that resolves outside the module directory
        /// throws InvalidOperationException instead of returning a path.
        /// </summary>
        public string ExeFilePath
        {
            get
            {
                if (_dir.Length == 0) {
                    return string.Empty;
                }

                return CombineWithin(_dir, FileName);
            }
        }

		#endregion public
		#endregion properties

		#region [Ctor]
		// ------------------------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
		// ------------------------------------------------------
        private ModuleInformation(XmlDocument xmlDoc) : base(xmlDoc) {
            // Ensures the manager nodes exist before callers use them; CreateList writes
            // management_type right after construction.
            AddManagerNodes(xmlDoc);

            _downloaderStatusChanged = Downloader_StatusChanged;
            _downloaderInProgress = Downloader_InProgress;
        }
		#endregion [Ctor]

		#region methods

		#region public static

		// ------------------------------------------------------
        /// <summary>
        /// 更新情報を登録
        /// </summary>
        /// <param name="xmlDoc">
        /// 更新情報を含んでいるXMLドキュメント
        /// </param>
        /// <param name="validation">
        /// 妥当性を判定するフラグ。true の時は、妥当性を判定し不適合なものはリストに含めない。
        /// </param>
        /// <returns>更新情報が無ければ空のリストを返す。</returns>
		// ------------------------------------------------------
        public static List<ModuleInformation> CreateList(XmlDocument xmlDoc, string packageName, string moduleName, string managementType, bool validation)
        {
            // Each module under the package becomes its own ModuleInformation, backed by a private
            // XmlDocument that holds root > package > that module.
            var list = new List<ModuleInformation>();

            XmlNode rootNode = xmlDoc.SelectSingleNode(cROOT);
            XmlNode packageNode = xmlDoc.SelectSingleNode(string.Format(cPACKAGE_FIND, packageName));
            // A missing root or no package with the given name gives an empty list, not an error.
            if ((rootNode == null) || (packageNode == null)) {
                return list;
            }

            string xpath = string.Format(cMODULE_FIND, packageName);
            foreach (XmlNode moduleNode in xmlDoc.SelectNodes(xpath)) {
                XmlDocument doc = new XmlDocument();
                XmlNode dec = doc.CreateXmlDeclaration("1.0", null, null);
                doc.PrependChild(dec);

                // Shallow imports copy the root and package elements with their attributes, such
                // as name and base_url, but not their children, so sibling modules are left out.
                // The module itself is copied deep.
                XmlNode newRootNode = doc.ImportNode(rootNode, false);
                doc.AppendChild(newRootNode);

                XmlNode newPackageNode = doc.ImportNode(packageNode, false);
                newRootNode.AppendChild(newPackageNode);

                XmlNode newModuleNode = doc.ImportNode(moduleNode, true);
                newPackageNode.AppendChild(newModuleNode);

                // Instances made here have no directory and keep status None, because Initialize
                // is not called; Save later assigns the directory.
                ModuleInformation mi = new ModuleInformation(doc);
                // The caller's management type is written into every created module, replacing any
                // value from the source document.
                doc.SelectSingleNode(cMANAGEMENT_TYPE).InnerText = managementType;
                // An empty moduleName accepts every module; otherwise the trimmed module name must
                // match exactly. With validation off, invalid modules are kept as well.
                if ((moduleName.Length == 0) || mi.ModuleName.Trim().Equals(moduleName))
                {
                    if (!validation || mi.IsValid)
                    {
                        list.Add(mi);
                    }
                }
            }

            return list;
        }

		// ------------------------------------------------------
        /// <summary>
        /// 指定したディレクトリから更新情報をロードする
        ///　※異常な場合は Load メソッドがヌル参照を返す。
        ///　　また 状態が、None（更新終了済み）の場合も、ヌル参照を返す
        /// </summary>
        /// <param name="dir">
        /// 指定するディレクトリ
        /// </param>
        /// <returns>更新情報が無ければ null を返す。</returns>
		// ------------------------------------------------------
        public static ModuleInformation Load(string dir)
        {
            try
            {
                // The saved XML is always the "dat" file directly inside dir.
                string xmlFilePath = Path.Combine(dir, FILE_NAME_XML);

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(xmlFilePath);
                AddManagerNodes(xmlDoc);

                ModuleInformation info = new ModuleInformation(xmlDoc);
                // Reads the persisted status and size and checks the files on disk; this can turn
                // Completed into Failed.
                info.Initialize(dir);
                // A missing file, unreadable XML, an invalid module or a None status all end in
                // null.
                if(info.IsValid && info.Status != ModuleStatus.None)
                {
                    return info;
                }
            }
            catch (Exception) { }

            return null;
        }

        #endregion public

		// ------------------------------------------------------
        /// <summary>
        /// 情報を初期化する。インスタンス化の直後に呼ばれる。
        /// </summary>
        /// <param name="dir"></param>
		// ------------------------------------------------------
        private void Initialize(string dir)
        {
            _dir = dir;

            // Passes the unknown-size marker as the fallback value for total_size.
            _totalSize = getLongValue(cTOTALSIZE, UNKNOWN_FILE_SIZE);
            _status    = GetStatus(cSTATUS);

            if( _dir.Length != 0 )
            {
                // A leftover tmp file means a partial download, so its length becomes the current
                // size. Without one, Completed means the whole file is present.
                if( ExistsTmpFile() )
                {
                    FileInfo fileInfo = new FileInfo(TmpFilePath);
                    _curSize = fileInfo.Length;
                }
                else if( _status == ModuleStatus.Completed )
                {
                    _curSize = TotalSize;
                }

                if(_status == ModuleStatus.Completed )
                {
                    // Completed is trusted only when both the fin marker and the final file exist;
                    // if either is missing, the status becomes Failed.
                    if( !ExistsFinFile() || !ExistsExeFile() )
                    {
                        _status = ModuleStatus.Failed;
                    }
                }
            }
        }

		// ------------------------------------------------------
        /// <summary>
        /// リストを正規化
        /// </summary>
		// ------------------------------------------------------
        public static void NormalizeList(List<ModuleInformation> list)
        {
            // Shared by both loops, so only one module in the whole list keeps Downloading, and
            // software updates are scanned first. For [firmware Downloading, software
            // Downloading], the software entry keeps Downloading and the firmware one becomes
            // Suspended. The change is in memory only until each module is saved.
            bool downloading = true;

            foreach (ModuleInformation updataInfo in list)
            {
                if (updataInfo.IsSoftwareUpdata)
                {
                    if(updataInfo.Status == ModuleStatus.Downloading)
                    {
                        if (downloading)
                        {
                            downloading = false;
                        }
                        else
                        {
                            updataInfo._status = ModuleStatus.Suspended;
                        }
                    }
                }
            }

            foreach (ModuleInformation updataInfo in list)
            {
                if (updataInfo.IsFirmwareUpdata)
                {
                    if (updataInfo.Status == ModuleStatus.Downloading)
                    {
                        if (downloading)
                        {
                            downloading = false;
                        }
                        else
                        {
                            updataInfo._status = ModuleStatus.Suspended;
                        }
                    }
                }
            }
        }

		// ------------------------------------------------------
        /// <summary>
        /// 更新情報を保存する
        /// </summary>
        /// <param name="dir">
        /// 更新情報ファイルの保存先
        /// </param>
		// ------------------------------------------------------
        public void Save(string dir)
        {
            // Also sets the directory, so a module from CreateList becomes persistent here.
            _dir = dir;
            // Status and size go into the manager nodes before the XML is written.
            setValue(cSTATUS, Status.ToString());
            setValue(cTOTALSIZE, TotalSize.ToString());
            
            // For None, CleanupFiles deletes every file in the directory, including the old dat
            // file. XML.Save below then recreates dat. The total size was written before
            // CleanupFiles reset it, so the saved XML keeps the previous total.
            if( _status == ModuleStatus.None )
            {
                CleanupFiles();
            }

            XML.Save(XmlFilePath);
        }
        
		// ------------------------------------------------------
        /// <summary>
        /// ステータスを初期状態に戻す
        /// </summary>
        /// <remarks>
        /// 再度ダウンロードする必要がある状態で呼ばれる。
        /// </remarks>
		// ------------------------------------------------------
        public void Reset()
        {
            // Suspended rather than None, so Load still returns this module. CleanupFiles removes
            // the downloaded files and resets the sizes; Save then writes the status with the
            // unknown total and recreates dat.
            _status = ModuleStatus.Suspended;
            CleanupFiles();
            Save(_dir);
        }

		// ------------------------------------------------------
        /// <summary>
        /// ディレクトリを削除
        /// </summary>
		// ------------------------------------------------------
        public bool Delete() 
        {
            // Files are removed first because the non-recursive Directory.Delete only removes an
            // empty directory. A remaining subdirectory, such as an extracted cab folder, or a
            // file CleanupFiles could not delete makes it throw.
            CleanupFiles();
            Directory.Delete(_dir);
            _dir = string.Empty;

            return true;
        }

		// ------------------------------------------------------
        /// <summary>
        /// 指定したダウンローダーで更新情報のファイルをダウンロードする
        /// </summary>
        /// <param name="downloader">
        /// 使用するダウンローダー
        /// </param>
		// ------------------------------------------------------
        public void BeginDownload(Downloader downloader)
        {
            // Plain concatenation, so base_url must already end with whatever separator precedes
            // the file name. The download goes to the tmp file and is checked against the
            // upper-cased hash.
            downloader.URI = BaseUrl + FileName;
            downloader.Path = TmpFilePath;
            downloader.CorrectHash = Hash;

            // Handlers are attached before the lock, even when another downloader is already
            // active and this one will not be started.
            downloader.DownloaderStatusChanged += _downloaderStatusChanged;
            downloader.DownloaderInProgress += _downloaderInProgress;

            lock (this)
            {
                // Only the first downloader is started; calls made while one is active do nothing
                // further. _progress is reset so the first progress callback gets reported.
                if (_downloader == null)
                {
                    _progress = -1;
                    _downloader = downloader;

                    _downloader.BeginDownload();
                }
            }
        }

		// ------------------------------------------------------
        /// <summary>
        /// 更新情報のファイルのダウンロードを中止する
        /// </summary>
		// ------------------------------------------------------
        public void BeginSuspend()
        {
            lock (this)
            {
                if (_downloader != null)
                {
                    // Cancellation is only requested here; the Canceled callback later sets
                    // Suspended and saves.
                    _downloader.CancelDownload();
                }
            }
        }

		// ------------------------------------------------------
        /// <summary>
        /// インストーラを起動する
        /// </summary>
        /// <param name="requestAppPath">
        /// 起動を要求するアプリケーションのパス
        /// </param>
        /// <param name="sollatraRestartSwitch">
        /// 再起動時の起動スイッチ
        /// </param>
        /// <remarks>
        /// ダウンロードが完了していることを前提に呼ばれる。
        /// </remarks>
		// ------------------------------------------------------
        public void Execute(string requestAppPath, string sollatraRestartSwitch)
        {
            // A root that is neither update kind starts nothing.
            if (IsSoftwareUpdata)
            {
                ExecuteSoftwareUpdata(requestAppPath, sollatraRestartSwitch);
            }
            else if (IsFirmwareUpdata)
            {
                ExecuteFirmwareUpdata();
            }
        }

		// ------------------------------------------------------
        /// <summary>
        /// 更新情報のプロセスが終了するまで待機する
        /// </summary>
        /// <param name="timeout">
        /// タイムアウトする値。単位はミリ秒（1/1000秒）
        /// </param>
        /// <remarks>
        /// タイムアウトするのは、threadで管理している更新用のプロセス
        /// </remarks>
		// ------------------------------------------------------
        public void WaitForEndOfExecute(int timeout)
        {
            Thread thread = _updateThread;

            if (thread != null)
            {
                // Returns after the timeout even if the thread is still running; IsExecuting tells
                // which happened.
                thread.Join(timeout);
            }
        }

		#region public static

		// ------------------------------------------------------
        /// <summary>
        /// バージョン表記の文字列を整数値に変換する
        /// </summary>
        /// <param name="version">
        /// 変換する文字列。([1-1000].[1-1000].[1-1000].[1-1000] の形式のこと)
        /// </param>
        /// <returns>
        /// 変換した整数値
        /// </returns>
		// ------------------------------------------------------
        public static ulong VersionStringToInt(string version)
        {
            // Each dot-separated part is shifted in as a base-1000 digit, then zeros pad the value
            // to four parts. For example, "1.2.3" gives ((1*1000+2)*1000+3)*1000 = 1002003000.
            ulong ret = 0;

            try
            {
                int dotCounter = 0;
                foreach (string t in version.Split('.'))
                {
                    // A non-numeric part throws, and the catch returns the value accumulated so
                    // far without padding. For example, "1.x" yields 1 and an empty string yields
                    // 0. A part of 1000 or more spills into the next digit.
                    ret = (ret * VERSION_MAX_DIG) + Convert.ToUInt32(t);
                    ++dotCounter;
                }

                // Five or more parts get no padding, so "1.2.3.4.5" gives 1002003004005, larger
                // than any four-part version.
                for (; dotCounter < VERSION_MAX_DOT; ++dotCounter)
                {
                    ret *= VERSION_MAX_DIG;
                }
            }
            catch (Exception) { }

            return ret;
        }

		#endregion public static

		#region public override

        public override string ToString()
        {
            // Reads every property, so it throws when regtime cannot be parsed.
            string format = "Name = '{0}', Version = '{1}', Type = '{2}', PublicUser = '{3}', RegisterTime = '{4}', Description = '{5}', FileName = '{6}', ExtendName = '{7}', Hash = '{8}', BaseUrl = '{9}', Dir = '{10}'";
            return string.Format(format, ModuleName, ModuleVersionString, ModuleType, ModulePublicUser, ModuleRegisterTime, Description, FileName, ExtendName, Hash, BaseUrl, _dir);
        }

		#endregion public override

		#region public [IEquatable<ModuleInformation>]

        public bool Equals(ModuleInformation other)
        {
            // Modules are equal when their upper-cased hashes match, whatever their names or
            // versions.
            return Hash == other.Hash;
        }

		#endregion public [IEquatable<ModuleInformation>]

		#region public [IEquatable<string>]

        public bool Equals(string other)
        {
            // The string is compared as given, so it must be upper case to match.
            return Hash == other;
        }

		#endregion public [IEquatable<string]

		#region public [IDisposable]

        public void Dispose() {
            // Set first so the Canceled callback caused by disposing the downloader does not
            // overwrite the status with Suspended. It also makes a waiting UpdateThread stop
            // polling the installer.
            _isDisposing = true;

            Downloader oldDownloader = null;
            // The downloader is detached under the lock but disposed outside it, so a callback
            // that takes this lock on another thread is not blocked during disposal.
            lock (this)
            {
                if (_downloader != null)
                {
                    oldDownloader = _downloader;
                    _downloader = null;
                }
            }

            if (oldDownloader != null)
            {
                oldDownloader.Dispose();
            }

            if (_updateThread != null)
            {
                // Waits with no timeout. A firmware run stops polling because _isDisposing is set,
                // but a software run may still be waiting up to 60 s for the requesting
                // application.
                _updateThread.Join();
                _updateThread = null;
            }
        }

		#endregion public [IDisposable]

		#region private

		#region event handler

		// ------------------------------------------------------
        /// <summary>
        /// ステータス変更を受けたときに実行される。
        /// </summary>
		// ------------------------------------------------------
        private void Downloader_StatusChanged(Downloader sender, DownloaderStatus status, int failCount, bool end)
        {
            // Maps downloader states to module states; any other state returns early without
            // saving or raising events.
            switch (status)
            {
                case DownloaderStatus.Canceled:
                    if (!_isDisposing)
					{
                        _status = ModuleStatus.Suspended;
                    }
                    break;

                case DownloaderStatus.Failed:
                case DownloaderStatus.HashError: {
                    _status = ModuleStatus.Failed;
                    break;
                }

                case DownloaderStatus.Finished:
                    // Order matters: the tmp file becomes the final file and the fin marker is
                    // written before Completed is saved. These are exactly what Initialize checks
                    // on the next Load.
                    RenameTmpFile();
                    CreateFinFile();

                    _status = ModuleStatus.Completed;
                    break;

                case DownloaderStatus.Downloading:
                    _status = ModuleStatus.Downloading;
                    break;

                default:
                    return;
            }

            // Every handled state is saved at once, so a later Load resumes from it.
            Save(_dir);

            if (status == DownloaderStatus.Finished)
            {
                // The status is already Completed, so Progress is 100 here and the last progress
                // event reports completion.
                RaiseInProgressEvent(sender.DownloadedSize, sender.TotalSize);
            }
            RaiseStatusChangedEvent(_status, failCount, end);

            // end marks this downloader's last callback: it is detached under the lock,
            // unsubscribed and disposed, which lets BeginDownload start a new one. If Dispose
            // already detached it, nothing happens.
            if (end)
            {
                Downloader downloader = null;
                lock (this)
                {
                    downloader = _downloader;
                    _downloader = null;
                }

                if (downloader != null)
                {
                    downloader.DownloaderInProgress -= _downloaderInProgress;
                    downloader.DownloaderStatusChanged -= _downloaderStatusChanged;
                    downloader.Dispose();
                }
            }
        }

        private void RaiseStatusChangedEvent(ModuleStatus status, int failCount, bool end)
        {
            if (_statusChangedEventHandler != null)
            {
                _statusChangedEventHandler(this, status, failCount, end);
            }
        }

        private void Downloader_InProgress(Downloader sender, long curSize, long totalSize)
        {
            RaiseInProgressEvent(curSize, totalSize);
        }

        private void RaiseInProgressEvent(long curSize, long totalSize)
        {
            // The sizes are stored first because Progress derives from them.
            _curSize = curSize;
            _totalSize = totalSize;

            int progress = Progress;
            // The event fires only when the whole percentage changes, and _progress advances only
            // when someone is subscribed.
            if(_progress != progress)
            {
                if (_inProgressEventHandler != null)
                {
                    _progress = progress;
                    _inProgressEventHandler(this, Progress, curSize, totalSize);
                }
            }
        }

		#endregion event handler

		#region executive method

		// ------------------------------------------------------
        /// <summary>
        /// インストーラを起動する(ソフトウェア更新)
        /// </summary>
        /// <param name="requestAppPath">
        /// 起動を要求するアプリケーションのパス
        /// </param>
        /// <param name="sollatraRestartSwitch">
        /// 再起動時の起動スイッチ
        /// </param>
		// ------------------------------------------------------
        private void ExecuteSoftwareUpdata(string requestAppPath, string sollatraRestartSwitch)
        {
            // A finished earlier thread is discarded; a thread that is still running makes this
            // call return without starting anything.
            if (_updateThread != null)
            {
                if(_updateThread.Join(0))
                {
                    _updateThread = null;
                }
                else
                {
                    return;
                }
            }

            // With no management type, no installer is started.
            if (ManagementType != ManagementType.None)
            {
                string updataArg = string.Empty;
                // The arguments carry the system type and, when a restart switch is given, pass it
                // as an extra property. Management types other than Standalone and Workgroup leave
                // the arguments empty.
                if (string.IsNullOrEmpty(sollatraRestartSwitch))
                {
                    switch (ManagementType)
                    {
                        case ManagementType.Standalone:
                            updataArg = string.Format("/s /v\"SYSTEM={0} /qb\"", "STANDALONE");
                            break;
                        case ManagementType.Workgroup:
                            updataArg = string.Format("/s /v\"SYSTEM={0} /qb\"", "WORKGROUP");
                            break;
                    }
                }
                else
                {
                    switch (ManagementType)
                    {
                        case ManagementType.Standalone:
                            updataArg = string.Format("/s /v\"SYSTEM={0} DSSRESTART={1} /qb\"", "STANDALONE", sollatraRestartSwitch);
                            break;
                        case ManagementType.Workgroup:
                            updataArg = string.Format("/s /v\"SYSTEM={0} DSSRESTART={1} /qb\"", "WORKGROUP", sollatraRestartSwitch);
                            break;
                    }
                }

                _updateThread = new Thread(UpdateThread);
                _updateThread.Name = "ModuleInformation - UpdateThread";
                // false means the thread does not wait for the installer, so the reported exit
                // code stays 0 unless the installer has already exited.
                _updateThread.Start(new UpdateThreadParam(updataArg, requestAppPath, false));
            }
        }

		// ------------------------------------------------------
        /// <summary>
        /// インストーラを起動する(ファームウェア更新)
        /// </summary>
		// ------------------------------------------------------
        private void ExecuteFirmwareUpdata()
        {
            if (_updateThread != null)
            {
                if (_updateThread.Join(0))
                {
                    _updateThread = null;
                }
                else
                {
                    return;
                }
            }

            // Every management type gets the same arguments.
            string updataArg = string.Empty;

            switch (ManagementType)
            {
                case ManagementType.Standalone:
                    updataArg = @"-dm -silent";
                    break;

                case ManagementType.Workgroup:
                    updataArg = @"-dm -silent";
                    break;

                default:
                    updataArg = @"-dm -silent";
                    break;
            }

            _updateThread = new Thread(UpdateThread);
            _updateThread.Name = "ModuleInformation - UpdateThread";
            // No requesting application is waited for, and true makes the thread wait until the
            // installer exits.
            _updateThread.Start(new UpdateThreadParam(updataArg, string.Empty, true));
        }

		// ------------------------------------------------------
        /// <param name="objParam">
        /// UpdateThreadParamのパラメータ
        /// </param>
		// ------------------------------------------------------
        private void UpdateThread(object objParam)
        {
            // isLock records whether this thread holds the shared mutex, so finally releases it
            // only in that case. A mutex is owned by a thread, so the release has to happen on
            // this same thread.
            bool isLock = false;
            UpdateThreadParam updateThreadParam = (UpdateThreadParam)objParam;

            int exitCode = 0;

            try
            {
                if (_updateBeginEventHandler != null)
                {
                    // UpdateBegin receives the request path as passed in, before any quoting.
                    _updateBeginEventHandler(this, updateThreadParam._requestPath);
                }

                // すでにモジュールが立ち上がっているかチェック
                isLock = _updateMutex.WaitOne(0, false);
                // If another update thread holds the mutex, this returns at once; finally still
                // raises UpdateEnd with exit code 0.
                if (!isLock)
                {
                    return;
                }

                // For cab modules this extracts the archive first, so the returned path can point
                // into the extracted folder.
                string exeFilePath = PrepareSetupFile();

                if( 0 < exeFilePath.Length )
                {
                    // Both paths are quoted unless already quoted, so spaces survive on the
                    // command line. The request path is quoted in place, so UpdateEnd receives the
                    // quoted form.
                    if(exeFilePath[0] != '"')
                    {
                        exeFilePath = '"' + exeFilePath + '"';
                    }
                }
                if (0 < updateThreadParam._requestPath.Length)
                {
                    if (updateThreadParam._requestPath[0] != '"')
                    {
                        updateThreadParam._requestPath = '"' + updateThreadParam._requestPath + '"';
                    }
                }

                // インストーラー起動前に、アプリを終了させておく(導入ファイルでファイルの存在確認、排他を行うための制御) 
                if (updateThreadParam._requestPath.Length > 0)
                {
                    // The process name is the file name without its extension; for example,
                    // "C:\App\tool.exe" gives "tool".
                    string requestAppName = Path.GetFileNameWithoutExtension(updateThreadParam._requestPath.Trim('"'));

                    Process[] processes = Process.GetProcessesByName(requestAppName);
                    if (processes.Length > 0)
                    {
                        // Only the first matching process is waited on, for up to 60 seconds;
                        // after that every match is asked to close its main window. Close and
                        // Dispose below only release this side's process handles.
                        bool exited = processes[0].WaitForExit(60000);
                        if (exited == false)
                        {
                            // 1分間、終了を待ったが、終了しなかったのならばメインウィンドウを閉じる
                            foreach (Process process in processes)
                            {
                                process.CloseMainWindow();
                            }
                        }

                        foreach (Process process in processes)
                        {
                            process.Close();
                            process.Dispose();
                        }
                    }
                }

                Logger.Info("ModuleInformation", "UpdateThread", "Updater process start：" + exeFilePath);
				// Process.Start can return null when it starts no new process; the thread then
				// ends with exit code 0.
				using (Process process = updateThreadParam._updataArg.Length == 0 ? Process.Start(exeFilePath) : Process.Start(exeFilePath, updateThreadParam._updataArg))
				{
                    if (process == null)
                    {
                        return;
                    }

                    if (updateThreadParam._isWaitUpdataProcess)
                    {
                        // Polls every 100 ms so Dispose can end the wait by setting _isDisposing.
                        while (!process.WaitForExit(100) && !_isDisposing)
						{
						}
                    }

                    // The exit code is read only after the installer has exited; otherwise 0 is
                    // reported.
                    if (process.HasExited)
                    {
                        exitCode = process.ExitCode;
                    }

                    Logger.Info("ModuleInformation", "UpdateThread", "Updater process started or finished. ExitCode is " + exitCode.ToString());
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as CombineWithin rejecting a path or the start failing, is
                // logged, and UpdateEnd is still raised.
                Logger.Fatal("ModuleInformation", "UpdateThread", String.Empty, ex);
            }
            finally
            {
                if (isLock)
                {
                    _updateMutex.ReleaseMutex();
                }
                if (_updateEndEventHandler != null)
                {
                    _updateEndEventHandler(this, updateThreadParam._requestPath, exitCode);
                }
            }
        }

		// ------------------------------------------------------
        /// <returns>実行ファイルのパス</returns>
		// ------------------------------------------------------
        private string PrepareSetupFile()
        {
            // For type "cab", an ExeFilePath of "D:\m\pkg.cab" is extracted into "D:\m\pkg". If
            // that folder contains a "pkg" folder, that one is used, and ExtendName, such as
            // "setup.exe", is resolved inside it. Other types run the downloaded file directly.
            string moduleType = ModuleType;
            string exeFilePath = ExeFilePath;
            string extendName = ExtendName;
            string retPath = string.Empty;

            if (moduleType == "cab")
            {
                string directoryPath = Path.GetDirectoryName(exeFilePath);
                string packageName = Path.GetFileNameWithoutExtension(exeFilePath);

                retPath = Path.Combine(directoryPath, packageName);

                if (!Directory.Exists(retPath))
                {
                    Directory.CreateDirectory(retPath);
                }

                com.pelnotia.Update.Utility.DoUncompress(exeFilePath, retPath);

                // Handles archives whose contents sit in a top folder named like the archive.
                string uncompressingDir = Path.Combine(retPath, packageName);
                if (Directory.Exists(uncompressingDir))
                {
                    retPath = uncompressingDir;
                }

                // CombineWithin throws if ExtendName leads outside the extraction folder.
                retPath = CombineWithin(retPath, extendName);
            }
            else
            {
                retPath = exeFilePath;
            }

            return retPath;
        }

		#endregion executive method

		#region static

        /// <summary>
        /// Resolves both paths and requires the combined one to start with the base plus a
        /// separator, ignoring case. Base "C:\mod" with name "..\mod2\x" resolves to "C:\mod2\x"
        /// and fails, while "sub\x" passes. The returned path is the unresolved combination.
        /// </summary>
        private static string CombineWithin(string baseDir, string name)
        {
            string basePath = Path.GetFullPath(baseDir);
            string separator = Path.DirectorySeparatorChar.ToString();
            // Appending the separator stops a sibling such as "C:\mod2" from matching the prefix
            // "C:\mod".
            string prefix = basePath.EndsWith(separator) ? basePath : basePath + separator;
            string fullPath = Path.GetFullPath(Path.Combine(basePath, name));
            if (!fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException("The file path is outside of the module directory: " + name);
            }

            return Path.Combine(baseDir, name);
        }

        /// <summary>
        /// Calls initNode for each manager XPath so that later lookups of these nodes find them;
        /// any exception is ignored.
        /// </summary>
        private static void AddManagerNodes(XmlDocument xmlDoc) {
            try
            {
                initNode(xmlDoc, cSTATUS);
                initNode(xmlDoc, cTOTALSIZE);
                initNode(xmlDoc, cAPP_TYPE);
                initNode(xmlDoc, cMANAGEMENT_TYPE);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Empty or unrecognised text yields None, which Load treats as no active module.
        /// </summary>
        private ModuleStatus GetStatus(string xpath)
        {
            ModuleStatus ret = ModuleStatus.None;

			string value = getValue(xpath);

            if (0 < value.Length )
            {
                try
                {
                    ret = (ModuleStatus)Enum.Parse(typeof(ModuleStatus), value);
                }
                catch (Exception)
                {
                    // 不明な値が入り込んだ場合は無視してステータスを更新しない
                }
            }

            return ret;
        }

        /// <summary>
        /// The sizes are reset even when the directory does not exist. Only files directly in the
        /// directory are deleted, not subdirectories, and a file that cannot be deleted is skipped.
        /// </summary>
        private void CleanupFiles()
        {
            _totalSize = UNKNOWN_FILE_SIZE;
            _curSize = 0;
            if (Directory.Exists(_dir))
            {
                foreach (string file in Directory.GetFiles(_dir))
                {
                    try
                    {
                        File.Delete(file);
                    }
                    catch (Exception)
                    {
                        // indicatorディレクトリのconfig.txtを書き換えられたくないがために
                        // 一時的にモジュール情報が格納されているフォルダ配下のファイルを
                        // 閲覧不可のように見せかけているため削除できないようにしてあるファイルがある
                        // これにより、削除に失敗する処理を抜けるために例外処理を拡充した
                        // (10.2.2.2での更新形態による)
                    }
                }
            }
        }

        /// <summary>
        /// File.Move throws when the target exists, so an older final file is deleted first.
        /// </summary>
        private void RenameTmpFile()
        {
            string exeFilePath = ExeFilePath;
            if (File.Exists(exeFilePath)) {
                File.Delete(exeFilePath);
            }
            File.Move(TmpFilePath, exeFilePath);
        }

        /// <summary>
        /// The fin file is an empty marker; the using block closes the stream at once so no handle
        /// stays open.
        /// </summary>
        private void CreateFinFile()
        {
            string finFilePath = FinFilePath;

            if(!File.Exists(finFilePath))
            {
                using (File.Create(finFilePath)) { }
            }
        }

        private bool ExistsXmlFile()
        {
            return ExistsFile(XmlFilePath);
        }

        private bool ExistsFinFile()
        {
            return ExistsFile(FinFilePath);
        }

        private bool ExistsTmpFile()
        {
            return ExistsFile(TmpFilePath);
        }

        private bool ExistsExeFile()
        {
            return ExistsFile(ExeFilePath);
        }

        /// <summary>
        /// An empty path, as before a directory is set, and any exception both count as missing.
        /// </summary>
        private bool ExistsFile(string path)
        {
            if( 0 < path.Length )
            {
                try
                {
                    return File.Exists(path);
                }
                catch (Exception) { }
            }

            return false;
        }

		#endregion static

		#endregion private
		#endregion methods
    }
}

/*
 * Checks for, downloads, resumes and launches update packages for installed applications, and
 * tracks each package as a ModuleInformation record in _list. Initialize must run first. It loads
 * the download options, picks a shared profile and install path (a running module process wins
 * over the registry order), sets the glossary language and web proxy, creates the working folders
 * and reloads records left on disk by earlier runs. CheckUpdate fetches a remote update-info XML,
 * chooses the newest module above the current version, can ask for confirmation, and passes the
 * module to ExecuteDownload, which saves it, lists it and starts its Downloader. The hash-based
 * public methods look records up in that same list, and the model forwards each record's status,
 * progress and update begin/end events to its own subscribers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Net;
using System.Xml;
using System.ComponentModel;
using System.Reflection;
using System.Security;
using System.Security.Permissions;
using System.Threading;
using Microsoft.Win32;

using System.Diagnostics;

using DSS;
using DSS.GUIResourceLib;
using DSS.UpdateManagerLibrary;



namespace UpdateManager
{
    /// <summary>
    /// Owns every ModuleInformation held in _list: Dispose disposes each one and empties the list,
    /// so the model holds no records afterwards.
    /// </summary>
    public class UpdateManagerModel : IDisposable
    {
        #region 定数
        //テストモードスイッチ
        private const string TEST_MODE_SWITCH                  = "-test";

         //プロセス起動時に処理を終了するまでの待機時間
        private const int    SELF_CLOSE_TIMEOUT_DEFAULT        = 10;
        /// <summary>
        /// The value is the argument that follows this switch, so "-t 30" gives "30".
        /// </summary>
        private const string SELF_CLOSE_TIMEOUT_SWITCH         = "-t";

        //パスなど
        private const string REG_DSSPLAYER_INSTALL             = @"SOFTWARE\Minoza\DSSPlayerPro\Install";
        /// <summary>
        /// Subkeys under HKEY_LOCAL_MACHINE. A key's mere presence counts as an installation, and
        /// its Path value supplies the install folder.
        /// </summary>
        private const string REG_DICTATION_MODULE_INSTALL      = @"SOFTWARE\Minoza\DSSPlayerPro\Dictation Module\Install";
        private const string REG_TRANSCRIPTION_MODULE_INSTALL  = @"SOFTWARE\Minoza\DSSPlayerPro\Transcription Module\Install";
        private const string REG_STD_DICTATION_MODULE_INSTALL  = @"SOFTWARE\Minoza\DSSPlayerStandard\Dictation Module\Install";
        private const string REG_STD_TRANSCRIPTION_MODULE_INSTALL  = @"SOFTWARE\Minoza\DSSPlayerStandard\Transcription Module\Install";
        /// <summary>
        /// Registry value read by GetAssemblyVersion from the first installed module key.
        /// </summary>
        private const string REG_VERSION                       = "Version";
        /// <summary>
        /// DWORD value that GetProfilePathPro casts to ManagementMode to choose a machine-wide or a
        /// per-user profile file.
        /// </summary>
        private const string REG_CONFIG_MANAGEMENT_MODE        = "ConfigManagementMode";
        /// <summary>
        /// Relative folder placed under CommonApplicationData or ApplicationData, depending on the
        /// management mode.
        /// </summary>
        private const string APPLICATION_DATA_FOLER_PATH       = @"Minoza\DSSPlayerproR5";
        /// <summary>
        /// Relative folder placed under LocalApplicationData for the standard edition's profile.
        /// </summary>
        private const string APPLICATION_DATA_FOLER_PATH_STD   = @"Minoza\DSSPlayerStandard";
        /// <summary>
        /// Profile files are named after the machine or the user plus this extension, for example
        /// "PC01.xml".
        /// </summary>
        private const string USER_PROFILE_EXT                  = ".xml";
        /// <summary>
        /// Reused as the subfolder under both the system temp folder (TemporaryPath) and
        /// CommonApplicationData (SettingsDirPath).
        /// </summary>
        private const string UPDATEMANAGER_FOLDER_PATH         = @"Minoza\UpdateManager";

        /// <summary>
        /// Resolved against _installPath by SheetFilePath and handed to the download-confirm
        /// handler.
        /// </summary>
        private const string cSTYLESHEET_PATH                  = @"UpdateService\RSSCore.xsl";

        /// <summary>
        /// Name of the registry value that GetInstallPath reads for the install folder.
        /// </summary>
        private const string cPATH                             = "Path";
        private const string cUPDATE_UTIL_EXE                  = "UpdateUtil.exe";
        private const string cDICTATION_MODULE_EXE             = "DictationModule.exe";
        private const string cTRANSCRIPTION_MODULE_EXE         = "TranscriptionModule.exe";

        /// <summary>
        /// Read by InitializeSettings and written by SetOptions, always inside SettingsDirPath.
        /// </summary>
        private const string SETTINGS_FILE_NAME                = "settings.xml";

        /// <summary>
        /// Both separator kinds are listed so that CreateDir can split paths written with either
        /// slash.
        /// </summary>
        private static readonly char[] DIRECTORY_SEPARATOR_CHARS = new char[] { '\\', '/' };

        #endregion


        #region メンバー変数
        /// <summary>
        /// Replaced in InitializeSharedProfile; the default instance stays in use when no process
        /// or registry key matches.
        /// </summary>
        private SharedProfile _shaedProfile = new SharedProfile();              //共有プロファイル情報

        /// <summary>
        /// Stays empty until a registry Path value is found; SheetFilePath and UpdateUtilPath are
        /// built on it.
        /// </summary>
        private string _installPath = string.Empty;     //インストールパス

        /// <summary>
        /// Copied from the shared profile in InitializeGlossary and passed to the download-confirm
        /// handler with every confirmation.
        /// </summary>
        private string _language = string.Empty;        //言語属性

        /// <summary>
        /// Null means a direct connection, either chosen by the profile or forced after a proxy
        /// setup error. Every Downloader made by CreateDownloader receives this value.
        /// </summary>
        IWebProxy _proxy = null;
        //ダウンローダーの為のオプション
        private UpdateManagerSettings _settings = new UpdateManagerSettings();

        /// <summary>
        /// Records known to the model, kept in insertion order. The hash lookups, Restore and
        /// ExecuteDownload all search this list, and ExecuteDownload keeps at most one record per
        /// hash in it.
        /// </summary>
        private List<ModuleInformation> _list = new List<ModuleInformation>();

        /// <summary>
        /// Backing fields for the explicit event accessors below. The model invokes them directly
        /// after a null check, so an event with no subscribers is skipped.
        /// </summary>
        private DownloadConfimEventHandler _downloadConfimEventHandler = null;
        private DownloadNothingEventHandler _downloadNothingEventHandler = null;
        private ModuleDeletedEventHandler _moduleDeletedEventHandler = null;
        private StatusChangedEventHandler _statusChangedEventHandler = null;
        private InProgressEventHandler _inProgressEventHandler = null;
        private UpdateBeginEventHandler _updateBeginEventHandler = null;
        private UpdateEndEventHandler _updateEndEventHandler = null;

        /// <summary>
        /// Built once in Initialize and reused for every attach in BeginDownload and detach in
        /// ModuleInformation_StatusChanged. They stay null until Initialize runs, and attaching
        /// null forwards nothing.
        /// </summary>
        private StatusChangedEventHandler _moduleStatusChanged = null;
        private InProgressEventHandler _moduleInProgress = null;
        #endregion


        #region 初期化/クリーンアップ
        /// <summary>
        /// The order matters. The profile must exist before the glossary reads its language, and
        /// the proxy setup needs both the profile values and the glossary for its error message.
        /// Always returns true; an exception from any step propagates to the caller.
        /// </summary>
        public bool Initialize()
        {
            UpdateManagerCommon.Logger.Info("UpdateManagerModel", "Initialize", "enter");

            _moduleStatusChanged = new StatusChangedEventHandler(ModuleInformation_StatusChanged);
            _moduleInProgress = new InProgressEventHandler(ModuleInformation_InProgress);

            InitializeSettings();
            InitializeSharedProfile();
            InitializeGlossary();
            InitializeWebProxy();
            InitializeFolders();
            // Reloaded records are only listed here. Their status and progress events are attached
            // later, when BeginDownload runs on them from Restore, Resume, Retry or CheckUpdate.
            LoadLocalUpdataInfo();


            foreach (ModuleInformation item in _list)
            {
                string msg = string.Format("LocalUpdata: {0}", item.ToString());
                UpdateManagerCommon.Logger.Info("UpdateManagerModel", "Initialize", msg);
            }

            UpdateManagerCommon.Logger.Info("UpdateManagerModel", "Initialize", "leave");

            return true;
        }

        //////////////////////////////////////////////////////////////////////
        // 共有プロファイル情報の設定
        // 通常の設定情報取得とは異なり、レジストリから取得したパスを参照する
        // （万一の場合973Proから起動されたと仮定して、常に973Proのパスを参照する。）
        //////////////////////////////////////////////////////////////////////
        private void InitializeSharedProfile()
        {
            UpdateManagerCommon.Logger.Info("UpdateManagerModel", "InitializeSharedProfile", "enter");

            // Set when a running module process decides the profile; the registry fallback below
            // runs only when no such process is found.
            bool isLuanching = false;



            string transModuleExe = "TranscriptionModule";
            string dictationModuleExe = "DictationModule";

            // The first process in the snapshot whose name matches either module wins, and the
            // loop stops there.
            Process[] ps = Process.GetProcesses();
            foreach(Process p in ps)
            {
                // Mono reads the name only when asked, and a process that ended since the snapshot has none (Windows keeps it in the snapshot).
                string processName;
                try { processName = p.ProcessName; } catch (InvalidOperationException) { continue; }
                // ProcessName has no ".exe" suffix, which is why the compared names omit it.
                if(dictationModuleExe == processName )
                {
                    // A running module always uses the full edition's profile path, whatever
                    // editions are installed.
                    _shaedProfile = new SharedProfile(ProfileSource.DSSPrayerProDM, GetProfilePathPro());
                    _installPath = GetInstallPath(REG_DICTATION_MODULE_INSTALL);
                    isLuanching = true;
                    break;
                }
                else if (transModuleExe == processName)
                {
                    _shaedProfile = new SharedProfile(ProfileSource.DSSPrayerProTM, GetProfilePathPro());
                    _installPath = GetInstallPath(REG_TRANSCRIPTION_MODULE_INSTALL);
                    isLuanching = true;
                    break;
                }
            }

            // Fallback order: full-edition transcription, full-edition dictation, standard
            // transcription, then standard dictation. The first key present wins; with none, the
            // default profile and an empty install path remain.
            if(!isLuanching)
            {
                if (IsInstalled(REG_TRANSCRIPTION_MODULE_INSTALL))
                {
                    _shaedProfile = new SharedProfile(ProfileSource.DSSPrayerProTM, GetProfilePathPro());
                    _installPath = GetInstallPath(REG_TRANSCRIPTION_MODULE_INSTALL);
                }
                else if (IsInstalled(REG_DICTATION_MODULE_INSTALL))
                {
                    _shaedProfile = new SharedProfile(ProfileSource.DSSPrayerProDM, GetProfilePathPro());
                    _installPath = GetInstallPath(REG_DICTATION_MODULE_INSTALL);
                }
                else if (IsInstalled(REG_STD_TRANSCRIPTION_MODULE_INSTALL))
                {
                    _shaedProfile = new SharedProfile(ProfileSource.DSSPrayerStdTM, GetProfilePathStd());
                    _installPath = GetInstallPath(REG_STD_TRANSCRIPTION_MODULE_INSTALL);
                }
                else if (IsInstalled(REG_STD_DICTATION_MODULE_INSTALL))
                {
                    _shaedProfile = new SharedProfile(ProfileSource.DSSPrayerStdDM, GetProfilePathStd());
                    _installPath = GetInstallPath(REG_STD_DICTATION_MODULE_INSTALL);
                }
            }


            // Logs the values the later initialisation steps will consume.
            UpdateManagerCommon.Logger.Info("UpdateManagerModel", "InitializeSharedProfile", "shaedProfile.Language: {0}", _shaedProfile.Language);
            UpdateManagerCommon.Logger.Info("UpdateManagerModel", "InitializeSharedProfile", "shaedProfile.ProxyValue: {0}", _shaedProfile.ProxyValue);
            UpdateManagerCommon.Logger.Info("UpdateManagerModel", "InitializeSharedProfile", "shaedProfile.ProxyAddress: {0}", _shaedProfile.ProxyAddress);
            UpdateManagerCommon.Logger.Info("UpdateManagerModel", "InitializeSharedProfile", "shaedProfile.ProxyPort: {0}", _shaedProfile.ProxyPort);
            UpdateManagerCommon.Logger.Info("UpdateManagerModel", "InitializeSharedProfile", "installPath: {0}", _installPath);
            UpdateManagerCommon.Logger.Info("UpdateManagerModel", "InitializeSharedProfile", "leave");
        }


        //////////////////////////////////////////////////////////////////////
        // 用語データの初期化
        //////////////////////////////////////////////////////////////////////
        private void InitializeGlossary()
        {
            // Depends on InitializeSharedProfile having run, since the language comes from the
            // chosen profile.
            _language = _shaedProfile.Language;

            // Loads the "updmgr" string set for this language; the Glossary.GetString calls
            // elsewhere depend on it.
            Glossary.Initialize("updmgr", _language);
        }

        //////////////////////////////////////////////////////////////////////
        // WebProxy設定の初期化
        //////////////////////////////////////////////////////////////////////
        private void InitializeWebProxy()
        {
            try
            {
                // Any ProxyValue not handled by a case leaves _proxy at its current value, which
                // is null after construction.
                switch (_shaedProfile.ProxyValue)
                {
                    case Proxy.InternatExplorer:
                        // Uses the system default proxy.
                        _proxy = WebRequest.DefaultWebProxy;
                        break;
                    case Proxy.NotProxy:
                        _proxy = null;
                        break;
                    case Proxy.SprcifiedProxy:
                        // WebProxy builds an http URI from host and port, so a malformed address
                        // throws here and lands in the catch below.
                        _proxy = new WebProxy(_shaedProfile.ProxyAddress, _shaedProfile.ProxyPort);
                        break;
                }
            }
            catch(Exception ex)
            {
                // On any failure the model keeps working with a direct connection and shows a
                // localized error dialog.
                UpdateManagerCommon.Logger.Error("UpdateManagerModel", "InitializeWebProxy", "Proxy設定取得時にエラーが発生したためProxyを使用せずに処理を継続", ex);
                _proxy = null;
                MessageBox.Show(Glossary.GetString(20046), Glossary.GetString(20008), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //////////////////////////////////////////////////////////////////////
        // 一時ファイル用ディレクトリ、ソフト・ファーム更新用ディレクトリの作成
        //////////////////////////////////////////////////////////////////////
        private void InitializeFolders()
        {
            // CreateDir builds any missing parent folders first, so these deep paths work on a
            // fresh machine.
            CreateDir(UpdateManagerCommon.SoftwareUpdataBasePath);
            CreateDir(UpdateManagerCommon.FirmwareUpdataBasePath);
            CreateDir(TemporaryPath);
        }

        //////////////////////////////////////////////////////////////////////
        // 残っている情報（過去ダウンロードしていたもの）の読み込み
        //////////////////////////////////////////////////////////////////////
        private void LoadLocalUpdataInfo()
        {
            // Software records sit one level deep, as base\hash\, matching the layout
            // SaveModuleInformation writes.
            LocalLocalUpdataInfo(UpdateManagerCommon.SoftwareUpdataBasePath);

            // Firmware records sit two levels deep, as base\package\hash\, so each package folder
            // is scanned in turn.
            string firmwareDir = UpdateManagerCommon.FirmwareUpdataBasePath;
            if (Directory.Exists(firmwareDir))
            {
                foreach (string subDir in Directory.GetDirectories(firmwareDir))
                {
                    LocalLocalUpdataInfo(subDir);
                }
            }

        }

        // ソフトウェア更新済みファイル一覧を作成する
        private void LocalLocalUpdataInfo(string path)
        {
            // A missing folder loads nothing and is not an error.
            if (Directory.Exists(path) == false)
            {
                return;
            }

            foreach (string subDir in Directory.GetDirectories(path))
            {
                // Subfolders for which Load returns null are skipped; the others join _list and
                // get their update begin/end handlers.
                ModuleInformation info = ModuleInformation.Load(subDir);
                if (info != null)
                {
                    AddModuleInformation(info);
                }
            }
        }

        /// <summary>
        /// Disposes and removes every listed record; the model's own event subscribers are left
        /// attached.
        /// </summary>
        public void Dispose()
        {
            UpdateManagerCommon.Logger.Info("UpdateManagerModel", "Dispose", "enter");

            foreach (ModuleInformation info in _list)
            {
                info.Dispose();
            }
            _list.Clear();

            UpdateManagerCommon.Logger.Info("UpdateManagerModel", "Dispose", "leave");
        }

        #endregion

        #region プライベートメソッド
        // 共有プロファイルの取得パスを取得する
        private string GetProfilePathPro()
        {

            // Any failure returns an empty path. This includes a missing install key, because
            // key.GetValue on a null key throws inside the try.
            string profilePath = string.Empty;
            string baseDir = string.Empty;

            try
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey(REG_DSSPLAYER_INSTALL);
                
                // The value must be a DWORD. Any other type makes the cast throw, and the method
                // returns an empty path.
                ManagementMode mode = (ManagementMode)((int)key.GetValue(REG_CONFIG_MANAGEMENT_MODE));

                switch(mode)
                {
                    // All-user mode: a machine-wide file named after the computer, such as
                    // CommonApplicationData\...\PC01.xml.
                    case ManagementMode.AllUserSettings:
                        baseDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                        baseDir = Path.Combine(baseDir, APPLICATION_DATA_FOLER_PATH);
                        profilePath = Path.Combine(baseDir, Environment.MachineName + USER_PROFILE_EXT);
                        break;
                    // Individual, SCP and any unknown mode share the per-user roaming file named
                    // after the logged-on user.
                    case ManagementMode.IndividualSettings:
                    case ManagementMode.SCP:
                    default:
                        baseDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                        baseDir = Path.Combine(baseDir, APPLICATION_DATA_FOLER_PATH);
                        profilePath = Path.Combine(baseDir, Environment.UserName + USER_PROFILE_EXT);
                        break;
                }
            }
            catch(Exception e)
            {
               // 握りつぶす
            }

            return profilePath;

        }

        // 共有プロファイルの取得パスを取得する(DSSPrayerStd版用)
        private string GetProfilePathStd()
        {

            string profilePath = string.Empty;
            string baseDir = string.Empty;

            try
            {           

                // DSSPrayer スタンダードはUserローカルパスから取得する
                {
                    // The standard edition always uses the per-user local (non-roaming) folder,
                    // with no registry lookup.
                    baseDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    baseDir = Path.Combine(baseDir, APPLICATION_DATA_FOLER_PATH_STD);
                    profilePath = Path.Combine(baseDir, Environment.UserName + USER_PROFILE_EXT);
                }

            }
            catch (Exception e)
            {
                // 握りつぶす
            }

            return profilePath;

        }

        


        // 指定レジストリキーが存在するか？
        private bool IsInstalled(string regKey)
        {
            bool installed = false;

            try
            {

                // Only the key's existence is tested; none of its values are read.
                RegistryKey key = Registry.LocalMachine.OpenSubKey(regKey);

                installed = (key != null) ? true : false;
            }
            catch (Exception e)
            {
               // 握りつぶす
            }

            return installed;

        }

        // インストールパスを取得する
        private string GetInstallPath(string regKey)
        {
            string installPath = string.Empty;

            try
            {

                RegistryKey key = Registry.LocalMachine.OpenSubKey(regKey);

                if (key != null)
                {
                    // A non-string Path value makes the cast throw, and the empty default is
                    // returned.
                    installPath = (string)key.GetValue(cPATH);
                }
            }
            catch (Exception e)
            {
               // 握りつぶす
            }

            return installPath;
        }

        // 設定情報を取得する
        private void InitializeSettings()
        {
            UpdateManagerCommon.Logger.Info("UpdateManagerModel", "InitializeSettings", "enter");

            // A machine-wide location, so every user of the computer shares these download
            // options.
            string filePath = Path.Combine(SettingsDirPath, SETTINGS_FILE_NAME);

            // Without the file, the UpdateManagerSettings defaults stay in effect.
            if (File.Exists(filePath))
            {
                _settings.Load(filePath);
            }


            UpdateManagerCommon.Logger.Info("UpdateManagerModel", "InitializeSettings", "path: {0}", filePath);
            UpdateManagerCommon.Logger.Info("UpdateManagerModel", "InitializeSettings", "MaximumRetries: {0}", _settings.MaximumRetries);
            UpdateManagerCommon.Logger.Info("UpdateManagerModel", "InitializeSettings", "RetryDelay: {0}", _settings.RetryDelay);
            UpdateManagerCommon.Logger.Info("UpdateManagerModel", "InitializeSettings", "RequestTimeout: {0}", _settings.RequestTimeout);

            UpdateManagerCommon.Logger.Info("UpdateManagerModel", "InitializeSettings", "leave");
        }

        #endregion

        #region プロパティー
        /// <summary>
        /// Returns the live list, not a copy, so changes a caller makes affect the model directly.
        /// </summary>
        public List<ModuleInformation> ModuleList
        {
            get { return _list; }
        }

        public bool HasUpdata
        {
            // True whenever any record exists, whatever its status, including completed or failed
            // ones.
            get { return (_list.Count != 0); }
        }

        public bool IsDownloading
        {
            get
            {
                // True as soon as one record reports Downloading.
                foreach (ModuleInformation info in _list)
                {
                    if (info.Status == ModuleStatus.Downloading)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public bool IsExecuting
        {
            get
            {
                foreach (ModuleInformation info in _list)
                {
                    if (info.IsExecuting)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Detects a running module by trying to take both named mutexes without waiting.
        /// Constructing a Mutex with initiallyOwned false opens the existing mutex or creates a new
        /// one.
        /// </summary>
        public bool IsAppRunning
        {
            get
            {
                bool hasSessionsInUse = false;
                using(Mutex m1 = new Mutex(false, "MINOZA-DICTATION"))
                using(Mutex m2 = new Mutex(false, "TRANSCRIPTION_MUTEX"))
                try
                {
                    // トランスクリプションモジュール用排他が取れない場合はアプリ起動中
                    bool owns1 = m1.WaitOne(0, false);
                    // The second mutex is only tried after the first was taken. Both free gives
                    // owns1 and owns2 true, so the result is false. The first held elsewhere gives
                    // owns1 false, so the result is true.
                    bool owns2 = owns1 && m2.WaitOne(0, false);
                    hasSessionsInUse = !(owns1 && owns2);
                    // 確認のために取った排他はすぐ返す (DM/TM が起動できるように)
                    if (owns2) m2.ReleaseMutex();
                    if (owns1) m1.ReleaseMutex();
                }
                catch (Exception)
                {
                    // 握りつぶす
                }

                // An exception leaves the result false.
                return hasSessionsInUse;
            }
        }

        /// <summary>
        /// Raw values from the settings; CreateDownloader treats RequestTimeout and RetryDelay as
        /// seconds.
        /// </summary>
        public int MaximumResties
        {
            get { return _settings.MaximumRetries; }
        }
        public int RetryDelay
        {
            get { return _settings.RetryDelay; }
        }
        public int RequestTimeout
        {
            get { return _settings.RequestTimeout; }
        }


        #endregion

        #region イベント発行
        /// <summary>
        /// The handler returns a bool; CheckUpdate starts the download only when it returns true.
        /// </summary>
        public event DownloadConfimEventHandler DownloadConfim
        {
            add
            {
                _downloadConfimEventHandler += value;
            }
            remove
            {
                _downloadConfimEventHandler -= value;
            }
        }

        /// <summary>
        /// Raised by CheckUpdate when confirmation was requested and no newer module exists.
        /// </summary>
        public event DownloadNothingEventHandler DownloadNothing
        {
            add
            {
                _downloadNothingEventHandler += value;
            }
            remove
            {
                _downloadNothingEventHandler -= value;
            }
        }

        /// <summary>
        /// Raised by Delete after a record and its folder have been removed.
        /// </summary>
        public event ModuleDeletedEventHandler ModuleDeleted
        {
            add
            {
                _moduleDeletedEventHandler += value;
            }
            remove
            {
                _moduleDeletedEventHandler -= value;
            }
        }

        /// <summary>
        /// Carries forwarded status events from records and the replayed statuses from Restore.
        /// </summary>
        public event StatusChangedEventHandler StatusChanged
        {
            add
            {
                _statusChangedEventHandler += value;
            }
            remove
            {
                _statusChangedEventHandler -= value;
            }
        }

        public event InProgressEventHandler InProgress
        {
            add
            {
                _inProgressEventHandler += value;
            }
            remove
            {
                _inProgressEventHandler -= value;
            }
        }

        public event UpdateBeginEventHandler UpdateBegin
        {
            add
            {
                _updateBeginEventHandler += value;
            }
            remove
            {
                _updateBeginEventHandler -= value;
            }
        }

        public event UpdateEndEventHandler UpdateEnd
        {
            add
            {
                _updateEndEventHandler += value;
            }
            remove
            {
                _updateEndEventHandler -= value;
            }
        }
        #endregion


        public bool IsTestMode
        {
            get
            {
                return HasSwitch(TEST_MODE_SWITCH);
            }
        }

        /// <summary>
        /// "-t 30" gives 30. "-t abc", or "-t" as the last argument, falls back to the default of
        /// 10.
        /// </summary>
        public int SelfCloseTimeout
        {
            get
            {
                string sValue = GetArg(SELF_CLOSE_TIMEOUT_SWITCH);

                if (sValue.Length == 0)
                {
                    return SELF_CLOSE_TIMEOUT_DEFAULT;
                }

                try
                {
                    return Convert.ToInt32(sValue);
                }
                catch (Exception e)
                {
                }

                return SELF_CLOSE_TIMEOUT_DEFAULT;
            }
        }

        /// <summary>
        /// Replays the saved statuses to subscribers, then restarts the interrupted downloads.
        /// </summary>
        public void Restore()
        {
            UpdateManagerCommon.Logger.Info("UpdateManagerModel", "Restore", "enter");

            ModuleInformation.NormalizeList(_list);

            // Records whose status is not in this array get no replayed event.
            ModuleStatus[] statusArray = { ModuleStatus.Completed, ModuleStatus.Suspended, ModuleStatus.Failed, ModuleStatus.Downloading };

            // イベントはCompleted -> Suspended -> Failed -> Downloadingの順に発生させる。
            foreach (ModuleStatus status in statusArray)
            {
                foreach (ModuleInformation info in _list)
                {
                    if (info.Status == status)
                    {
                        if (_statusChangedEventHandler != null)
                        {
                            // Replayed events always report a fail count of 0 and end as false.
                            _statusChangedEventHandler(info, info.Status, 0, false);
                        }
                    }
                }
            }
            // 実際の処理はDownloadingを先頭にもってくる。
            foreach (ModuleInformation info in _list)
            {
                if (info.Status == ModuleStatus.Downloading)
                {
                    ExecuteDownload(info);
                }
            }

            UpdateManagerCommon.Logger.Info("UpdateManagerModel", "Restore", "leave");
        }

        // ファイル削除が必要時には必ず実行
        private void ForceDeleteFile(string path)
        {
            // Clears read-only first, because FileInfo.Delete fails on read-only files. Both steps
            // swallow errors, so the caller carries on even if the file survives.
            FileInfo info = new FileInfo(path);

            try
            {
                if (info.Exists && info.IsReadOnly)
                {
                    info.IsReadOnly = false;
                }
            }
            catch (Exception e)
            {
                // 握りつぶして処理を継続
            }

            try
            {
                if (info.Exists)
                {
                    info.Delete();
                }
            }
            catch (Exception e)
            {
                // 握りつぶして処理を継続
            }

        }

        /// <summary>
        /// Returns true only when a download was started. With showConfirm, the release notes are
        /// fetched and the confirm handler decides; without it, any newer module is downloaded.
        /// Returns false when ExecuteDownload fails.
        /// </summary>
        public bool CheckUpdate(string packageName, string moduleName, string managementType, string currentVersion, string updateInfoUri, bool showConfirm, bool autoCheck)
        {
            UpdateManagerCommon.Logger.Info("UpdateManagerModel", "CheckUpdate", "enter(packageName = '{0}', moduleName = '{1}', managementType = '{2}', currentVersion = '{3}', updateInfoUri = '{4}', showConfirm = '{5}')",
                packageName, moduleName, managementType, currentVersion, updateInfoUri, showConfirm);

            bool hasUpData = false;
            // Null means the remote list holds no module newer than currentVersion for this
            // package, module and management type.
            ModuleInformation info = FindRemoteUpdata(packageName, moduleName, managementType, currentVersion, updateInfoUri);

            if (showConfirm)
            {
                if (info != null)
                {
                    UpdateManagerCommon.Logger.Info("UpdateManagerModel", "CheckUpdate", "Updater is exist.");

                    FileInfo tmpFile;
                    Downloader downloader;
                    string remoteUri;
                    // The notes location is BaseUrl and Description joined as plain strings, so
                    // BaseUrl must already end with a separator.
                    remoteUri = info.BaseUrl + info.Description;

                    // 確認画面表示のために、Updateデータダウンロード
                    tmpFile = new FileInfo(Path.Combine(TemporaryPath, Path.GetFileName(remoteUri)));
                    ForceDeleteFile(tmpFile.FullName);

                    downloader = CreateDownloader(tmpFile.FullName, remoteUri);

                    try
                    {
                        downloader.BeginDownload();
                        // Join(-1) blocks until the downloader ends, whether it finished or
                        // failed.
                        downloader.Join(-1);

                        // The handler is consulted only after a Finished download. Otherwise
                        // hasUpData stays false, and nothing is downloaded.
                        if ((downloader.Status == DownloaderStatus.Finished) && _downloadConfimEventHandler != null)
                        {
                            hasUpData = _downloadConfimEventHandler(info, _language, tmpFile.FullName, SheetFilePath);
                        }
                        // FileInfo.Delete does nothing for a missing file, so a failed notes
                        // download does not throw here.
                        tmpFile.Delete();
                    }
                    finally
                    {
                        if (downloader != null)
                        {
                            downloader.Dispose();
                        }
                    }
                }
                else
                {
                    UpdateManagerCommon.Logger.Info("UpdateManagerModel", "CheckUpdate", "Updater is not exist.");
                    if (_downloadNothingEventHandler != null)
                    {
                        // Only the exact module name "firmware" counts as a firmware check;
                        // anything else reports software.
                        bool isSoftware = (moduleName == "firmware") ? false : true;
                        _downloadNothingEventHandler(isSoftware, autoCheck);
                    }
                }

            }
            else
            {
                // Without confirmation, finding a newer module is enough to start downloading it.
                hasUpData = (info != null);
            }

            if (hasUpData)
            {
                // After a confirmation, info is non-null here, because hasUpData can only be true
                // when a module was found.
                if (!ExecuteDownload(info))
                {
                    UpdateManagerCommon.Logger.Error("UpdateManagerModel", "CheckUpdate", "ExecuteDownload() Error");
                    return false;
                }
            }

            UpdateManagerCommon.Logger.Info("UpdateManagerModel", "CheckUpdate", "leave");

            return hasUpData;
        }

        public void Suspend(string hash)
        {
            UpdateManagerCommon.Logger.Info("UpdateManagerModel", "Suspend", "enter (hash = '{0}')", hash);
            // An unknown hash is silently ignored, here and in the other hash-based methods.
            ModuleInformation info = GetModuleInformation(hash);
            if (info != null)
            {
                UpdateManagerCommon.Logger.Info("UpdateManagerModel", "Suspend", "info: {0}", info.ToString());
                info.BeginSuspend();
            }

            UpdateManagerCommon.Logger.Info("UpdateManagerModel", "Suspend", "leave");
        }

        public void Resume(string hash)
        {
            UpdateManagerCommon.Logger.Info("UpdateManagerModel", "Resume", "enter (hash = '{0}')", hash);
            ModuleInformation info = GetModuleInformation(hash);
            if (info != null)
            {
                UpdateManagerCommon.Logger.Info("UpdateManagerModel", "Resume", "info: {0}", info.ToString());
                // Resumes through ExecuteDownload, which saves the record again and starts a fresh
                // Downloader on it.
                ExecuteDownload(info);
            }
            UpdateManagerCommon.Logger.Info("UpdateManagerModel", "Resume", "leave");
        }

        public void Retry(string hash)
        {
            UpdateManagerCommon.Logger.Info("UpdateManagerModel", "Retry", "enter (hash = '{0}')", hash);
            ModuleInformation info = GetModuleInformation(hash);
            if (info != null)
            {
                UpdateManagerCommon.Logger.Info("UpdateManagerModel", "Retry", "info: {0}", info.ToString());
                // Reset runs before the new download, so it starts from a cleared state.
                info.Reset();
                ExecuteDownload(info);
            }
            UpdateManagerCommon.Logger.Info("UpdateManagerModel", "Retry", "leave");
        }

        public void Execute(string hash, string requestAppPath, string dssRestartSwitch)
        {
            UpdateManagerCommon.Logger.Info("UpdateManagerModel", "Execute", "enter (hash = '{0}', restartPath = '{1}')", hash, requestAppPath);
            ModuleInformation info = GetModuleInformation(hash);
            if (info != null)
            {
                UpdateManagerCommon.Logger.Info("UpdateManagerModel", "Execute", "info: {0}", info.ToString());
                info.Execute(requestAppPath, dssRestartSwitch);
            }
            UpdateManagerCommon.Logger.Info("UpdateManagerModel", "Execute", "leave");
        }

        public void ExecutePath(string updataPath, string requestAppPath, string dssRestartSwitch)
        {
            UpdateManagerCommon.Logger.Info("UpdateManagerModel", "ExecutePath", "enter (updataPath = '{0}', restartPath = '{1}')", updataPath, requestAppPath);

            string hash = string.Empty;
            // A fresh record is loaded only to read its hash, then disposed at once. The copy
            // already in _list is the one executed, and if the hash is not listed nothing runs.
            ModuleInformation info = ModuleInformation.Load(updataPath);

            if (info != null)
            {
                UpdateManagerCommon.Logger.Info("UpdateManagerModel", "ExecutePath", "info: {0}", info.ToString());
                hash = info.Hash;
                info.Dispose();
            }
            if (hash.Length > 0)
            {
                Execute(hash, requestAppPath, dssRestartSwitch);
            }
            UpdateManagerCommon.Logger.Info("UpdateManagerModel", "ExecutePath", "leave");
        }

        public void Delete(string hash)
        {
            UpdateManagerCommon.Logger.Info("UpdateManagerModel", "Delete", "enter (hash = '{0}')", hash);
            ModuleInformation info = GetModuleInformation(hash);
            // A record that is still downloading cannot be deleted; the call does nothing.
            if (info != null && info.Status != ModuleStatus.Downloading)
            {
                UpdateManagerCommon.Logger.Info("UpdateManagerModel", "Delete", "module: {0}", info.ToString());
                RemoveModuleInformation(hash);
                if (_moduleDeletedEventHandler != null)
                {
                    _moduleDeletedEventHandler(hash);
                }
            }
            UpdateManagerCommon.Logger.Info("UpdateManagerModel", "Delete", "leave");
        }

        public ModuleInformation GetModuleInformation(string hash)
        {
            // The input is upper-cased, so listed hashes are expected in upper case: "ab12"
            // matches "AB12". Equals is case-sensitive, and a null hash throws.
            hash = hash.ToUpper();
            foreach (ModuleInformation info in _list)
            {
                if (info.Hash.Equals(hash))
                {
                    return info;
                }
            }
            return null;
        }


        public void SetOptions(int maximumRetries, int retryDelay, int requestTimeout)
        {
            UpdateManagerCommon.Logger.Info("UpdateManagerModel", "SetOptions", "enter (maximumRetries = '{0}', retryDelay = '{1}', requestTimeout = '{2}')",
                                            maximumRetries, retryDelay, requestTimeout);

            // Values are stored in memory first, then written to disk. Only Downloaders created
            // later pick them up, because CreateDownloader copies them at creation.
            _settings.MaximumRetries = maximumRetries;
            _settings.RetryDelay = retryDelay;
            _settings.RequestTimeout = requestTimeout;

            // The settings folder may not exist yet on first use.
            CreateDir(SettingsDirPath);
            string filePath = Path.Combine(SettingsDirPath, SETTINGS_FILE_NAME);
            _settings.Save(filePath);

            UpdateManagerCommon.Logger.Info("UpdateManagerModel", "SetOptions", "leave");
        }


        public string GetAssemblyVersion(ModuleInformation info)
        {
            string subKey = string.Empty;

            string assemblyVer = string.Empty;


            // Checks the full edition's transcription key before the dictation key. The standard
            // edition is not consulted, and if neither key exists an empty string is returned.
            if (IsInstalled(REG_TRANSCRIPTION_MODULE_INSTALL))
            {
                subKey = REG_TRANSCRIPTION_MODULE_INSTALL;
            }
            else if (IsInstalled(REG_DICTATION_MODULE_INSTALL))
            {
                subKey = REG_DICTATION_MODULE_INSTALL;
            }


            if (subKey.Length > 0)
            {
                
                RegistryKey key = Registry.LocalMachine.OpenSubKey(subKey);
                
                assemblyVer = (string)key.GetValue(REG_VERSION);;
            }

            return assemblyVer;
        }

        #region イベント処理
        private void ModuleInformation_StatusChanged(ModuleInformation info, ModuleStatus status, int failCount, bool end)
        {
            // On the final event the model detaches its forwarding handlers. A later BeginDownload
            // on the same record then attaches them fresh instead of forwarding each event twice.
            if (end)
            {
                info.InProgress -= _moduleInProgress;
                info.StatusChanged -= _moduleStatusChanged;
            }

            // The final event is still forwarded after the detach.
            if (_statusChangedEventHandler != null)
            {
                _statusChangedEventHandler(info, status, failCount, end);
            }
        }

        private void ModuleInformation_InProgress(ModuleInformation info, int progress, long curSize, long totalSize)
        {
            if (_inProgressEventHandler != null)
            {
                _inProgressEventHandler(info, progress, curSize, totalSize);
            }
        }

        private void ModuleInformation_UpdateBegin(ModuleInformation info, string restartPath)
        {
            if (_updateBeginEventHandler != null)
            {
                _updateBeginEventHandler(info, restartPath);
            }
        }

        private void ModuleInformation_UpdateEnd(ModuleInformation info, string restartPath, int exitCode)
        {
            if (_updateEndEventHandler != null)
            {
                _updateEndEventHandler(info, restartPath, exitCode);
            }
        }

        private void Downloader_Error(Downloader sender, int failCount, Exception ex)
        {
            // Only logs the failure; retrying follows the RetryCount and RetryDelay set on the
            // Downloader.
            UpdateManagerCommon.Logger.Error("Downloader", "DownloadCore", string.Empty, ex);

            if (sender != null)
            {
                UpdateManagerCommon.Logger.Error("Downloader", "DownloadCore", "URI: '{0}'", sender.URI);
                UpdateManagerCommon.Logger.Error("Downloader", "DownloadCore", "Path: '{0}'", sender.Path);
                UpdateManagerCommon.Logger.Error("Downloader", "DownloadCore", "failCount: {0}", failCount);
            }
        }

        #endregion

        #region ユーティリティー
        private ModuleInformation FindRemoteUpdata(string packageName, string moduleName, string managementType, string currentVersion, string updateInfoUri)
        {
            UpdateManagerCommon.Logger.Info("UpdateManagerModel", "FindRemoteUpdata", "enter (packageName = '{0}', moduleName = '{1}', managementType = '{2}', currentVersion = '{3}', updateInfoUri = '{4}')",
                packageName, moduleName, managementType, currentVersion, updateInfoUri);

            // Versions are compared as numbers after conversion, not as strings.
            ulong curVersion = ModuleInformation.VersionStringToInt(currentVersion);
            ModuleInformation foundInfo = null;

            FileInfo tmpFile = null;
            try
            {
                string tempDir = TemporaryPath;
                // A malformed URI throws here. There is no catch in this method, so the exception
                // reaches CheckUpdate's caller.
                Uri tempUri = new Uri(updateInfoUri);
                string fileName = Path.Combine(tempDir, Path.GetFileName(tempUri.AbsoluteUri));
                tmpFile = new FileInfo(fileName);

                ForceDeleteFile(tmpFile.FullName);

                Downloader downloader = CreateDownloader(tmpFile.FullName, updateInfoUri);
                try
                {
                    downloader.BeginDownload();
                    // Join(-1) waits until the update-info download ends.
                    downloader.Join(-1);
                }
                finally
                {
                    if (downloader != null)
                    {
                        downloader.Dispose();
                    }
                }

                tmpFile.Refresh();
                // A missing or empty file, for example after a failed download, yields null.
                if (tmpFile.Exists && tmpFile.Length != 0)
                {
                    XmlDocument xmldoc = new XmlDocument();
                    // Malformed XML throws out of this method.
                    xmldoc.Load(tmpFile.FullName);

                    List<ModuleInformation> list = ModuleInformation.CreateList(xmldoc, packageName, moduleName, managementType, true);

                    foreach (ModuleInformation info in list)
                    {
                        UpdateManagerCommon.Logger.Info("UpdateManagerModel", "FindRemoteUpdata", "module: {0}", info.ToString());

                        ulong moduleVersion = info.ModuleVersion;
                        // Strictly greater, so the first of equally new modules wins. From current
                        // 100 with candidates 120, 150 and 150, the first 150 is chosen.
                        if (moduleVersion > curVersion)
                        {
                            curVersion = moduleVersion;
                            foundInfo = info;
                        }
                    }
                }
            }
            finally
            {
                // The UpdateInfo file stays in the temporary folder: 027 UpdateManagerCommon.GetDownloadFilePath reads it there.
                UpdateManagerCommon.Logger.Info("UpdateManagerModel", "FindRemoteUpdata", "leave");
            }


            return foundInfo;
        }

        private bool ExecuteDownload(ModuleInformation info)
        {
            UpdateManagerCommon.Logger.Info("UpdateManagerModel", "ExecuteDownload", "enter");
            
            if (info != null)
            {
                UpdateManagerCommon.Logger.Info("UpdateManagerModel", "ExecuteDownload", "module: {0}", info.ToString());
            }

            // If a record with the same hash is already listed, the passed object is disposed and
            // the listed one is used. This keeps one record per hash in _list.
            ModuleInformation found = GetModuleInformation(info.Hash);

            if (found != null && !object.Equals(found, info))
            {
                UpdateManagerCommon.Logger.Info("UpdateManagerModel", "ExecuteDownload", "info = found");
                info.Dispose();
                info = found;
            }

            try
            {

                // ここの処理でフォルダ作成に失敗する場合がある。
                SaveModuleInformation(info);


                // Only a record that was not found in the list is added, and only after its folder
                // was saved successfully.
                if (found == null)
                {
                    AddModuleInformation(info);
                }

                BeginDownload(info);

            }
            catch (Exception ex)
            {
                // On any failure a localized error dialog is shown. A record not yet in the list
                // is disposed; a listed one stays.
                MessageBox.Show(Glossary.GetString(20044), Glossary.GetString(20008), MessageBoxButtons.OK, MessageBoxIcon.Error);

                if (info != null && !_list.Contains(info))
                {
                    info.Dispose();
                }

                UpdateManagerCommon.Logger.Error("UpdateManagerModel", "ExecuteDownload", "Exception" + ex.Message);
                return false;
            }
            finally
            {
                UpdateManagerCommon.Logger.Info("UpdateManagerModel", "ExecuteDownload", "leave");
            }

            // True means the download was started, not that it finished.
            return true;
        }

        private void SaveModuleInformation(ModuleInformation info)
        {
            UpdateManagerCommon.Logger.Info("UpdateManagerModel", "SaveModuleInformation", "enter");

            if (info != null)
            {
                UpdateManagerCommon.Logger.Info("UpdateManagerModel", "SaveModuleInformation", "info {0}", info);
            }

            string path = string.Empty;

            // Software records go to base\hash. Firmware records go to base\package\hash, the
            // layout LoadLocalUpdataInfo reads back.
            if (info.IsSoftwareUpdata)
            {
                path = CombineChildDir(UpdateManagerCommon.SoftwareUpdataBasePath, info.Hash);

            }
            else if (info.IsFirmwareUpdata)
            {
                path = CombineChildDir(UpdateManagerCommon.FirmwareUpdataBasePath, info.PackageName);
                path = CombineChildDir(path, info.Hash);
            }

            // A record that is neither software nor firmware leaves path empty. CreateDirectory
            // then throws, and ExecuteDownload reports the failure.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            info.Save(path);

            UpdateManagerCommon.Logger.Info("UpdateManagerModel", "SaveModuleInformation", "leave");

        }

        // 指定ディレクトリ直下のサブディレクトリパスを作成する
        private static string CombineChildDir(string baseDir, string name)
        {
            // Rejects null or empty names, names made only of dots and spaces such as "..", and
            // names containing invalid file-name characters, separators included. The result is
            // always a direct child of baseDir.
            if (string.IsNullOrEmpty(name) || name.Trim('.', ' ').Length == 0 || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                throw new ArgumentException("Invalid directory name: " + name);
            }
            return Path.Combine(baseDir, name);
        }

        private void BeginDownload(ModuleInformation info)
        {
            // The downloader gets no URI or local path here, only the shared settings and proxy.
            Downloader downloader = CreateDownloader();
            // Tag links the downloader back to the record it serves.
            downloader.Tag = info;

            // Attached before the download starts so that early events are forwarded;
            // ModuleInformation_StatusChanged detaches them on the final event.
            info.StatusChanged += _moduleStatusChanged;
            info.InProgress += _moduleInProgress;

            info.BeginDownload(downloader);
        }

        // 手動でモジュールリストから削除する
        private void RemoveModuleInformation(string hash)
        {
            UpdateManagerCommon.Logger.Info("UpdateManagerModel", "RemoveModuleInformation", "enter (hash = '{0}')", hash);

            for (int i = 0; i < _list.Count; i++)
            {
                ModuleInformation info = _list[i];

                // Compares against the upper-cased hash, like GetModuleInformation.
                if (info.Hash == hash.ToUpper())
                {
                    string dir = info.DirPath;
                    try
                    {
                        // Folder deletion errors are ignored; the record still leaves the list and
                        // is disposed.
                        if (dir.Length > 0 && Directory.Exists(dir))
                        {
                            DirectoryInfo dirInfo = new DirectoryInfo(dir);
                            dirInfo.Delete(true);
                        }
                    }
                    catch (Exception e)
                    {
                    }
                    UpdateManagerCommon.Logger.Info("UpdateManagerModel", "RemoveModuleInformation", "module: {0}", info.ToString());
                    _list.RemoveAt(i);
                    info.Dispose();
                    // Only the first record with this hash is removed.
                    break;
                }
            }

            UpdateManagerCommon.Logger.Info("UpdateManagerModel", "RemoveModuleInformation", "leave");
        }

        private void AddModuleInformation(ModuleInformation info)
        {
            // Update begin/end forwarding is attached once, when the record enters the list.
            info.UpdateBegin += new UpdateBeginEventHandler(ModuleInformation_UpdateBegin);
            info.UpdateEnd += new UpdateEndEventHandler(ModuleInformation_UpdateEnd);
            _list.Add(info);
        }

        private Downloader CreateDownloader()
        {
            Downloader downloader = new Downloader();
            downloader.Proxy = _proxy;
            // Settings hold seconds and Downloader takes milliseconds, so RequestTimeout 30
            // becomes 30000 for both the request and read/write timeouts.
            downloader.RequestTimeout = _settings.RequestTimeout * 1000;
            downloader.ReadWriteTimeout = _settings.RequestTimeout * 1000;
            downloader.RetryCount = _settings.MaximumRetries;
            // RetryDelay is scaled the same way: 5 becomes 5000.
            downloader.RetryDelay = _settings.RetryDelay * 1000;
            // Every downloader, including the ones for temporary files, logs its errors through
            // Downloader_Error.
            downloader.DownloaderError += new DownloaderErrorEventHandler(Downloader_Error);
            return downloader;
        }


        private Downloader CreateDownloader(string localPath, string remoteUri)
        {
            Downloader downloader = CreateDownloader();
            downloader.URI = remoteUri;
            downloader.Path = localPath;
            return downloader;
        }

        // ソフトウェア更新用、ファームウェア更新用、ソフトウェア・ファームウェア更新用一時ディレクトリを用意する
        private void CreateDir(string path)
        {
            // Creates missing parents recursively before the folder itself.
            if (!Directory.Exists(path))
            {
                // Trailing separators are trimmed first, so "C:\a\b\" gives the parent "C:\a".
                path = path.TrimEnd(DIRECTORY_SEPARATOR_CHARS);
                int pos = path.LastIndexOfAny(DIRECTORY_SEPARATOR_CHARS);
                // Recursion stops at a name with no separator, or one whose only separator is at
                // position 0.
                if (pos > 0)
                {
                    string parentDir = path.Substring(0, pos);
                    CreateDir(parentDir);
                }
                Directory.CreateDirectory(path);
            }
        }


        private bool HasSwitch(string sw)
        {
            // The first entry from GetCommandLineArgs is the program path, so a switch equal to it
            // would match too.
            string[] args = Environment.GetCommandLineArgs();
            foreach (string arg in args)
            {
                if (arg.Equals(sw))
                {
                    return true;
                }
            }
            return false;
        }

        private string GetArg(string sw)
        {
            bool nextIsValue = false;
            string value = string.Empty;

            string[] args = Environment.GetCommandLineArgs();
            // Returns the argument after the first occurrence of the switch. It is empty when the
            // switch is missing or is the last argument.
            foreach (string s in args)
            {
                if (nextIsValue)
                {
                    value = s;
                    break;
                }
                else
                {
                    if (s.Equals(sw))
                    {
                        nextIsValue = true;
                    }
                }
            }

            return value;
        }

        #endregion


        #region プロパティー
        private string TemporaryPath
        {
            // Recomputed on each call under the current user's temp folder; both temp downloads
            // and InitializeFolders use it.
            get { return Path.Combine(Path.GetTempPath(), UPDATEMANAGER_FOLDER_PATH); }
        }

        //スタイルシート
        private string SheetFilePath
        {
            // With an empty install path, Path.Combine returns just the relative stylesheet path.
            get { return Path.Combine(_installPath, cSTYLESHEET_PATH); }
        }

        //UpdateUtil
        private string UpdateUtilPath
        {
            get { return Path.Combine(_installPath, cUPDATE_UTIL_EXE); }
        }

        private string SettingsDirPath
        {
            // Machine-wide folder shared by all users, holding the settings file.
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), UPDATEMANAGER_FOLDER_PATH); }
        }
        #endregion
    }
}

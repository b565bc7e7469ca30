/*
 * Holds the fixed data and per-instance state of OptionManager, the IOptionManager implementation:
 * XPath templates for option XML nodes, registry key and value names, configuration file names,
 * log labels, and the flags, names and status values that its operations read and update. XPath
 * and ID templates carry a {0} slot that string.Format fills with a module type or an information
 * node name. The current profile name remembers the first different name it replaces. The user
 * profile and preference load statuses are read-and-reset: each get returns the stored code and
 * puts SUCCESS back under a shared lock. The data-change event uses synchronized add/remove, and
 * three private aliases return that same delegate for raising.
 */
using System;
using System.Text.RegularExpressions;
using System.Security.AccessControl;
using System.IO;
using System.Runtime.CompilerServices;

// DSSLogger
using DSS.DSSLogger;

namespace OptionManagement
{
    /// <summary>DSSPlayer動作設定モジュール</summary>
    public partial class OptionManager : IOptionManager
    {
        #region フィールド
        // XPath位置指定用属性の文字列
        private const string cstrAttribeFind_Group = @"/@group"; //グループ値
        private const string cstrAttribeFind_Fixed = @"/@fixed"; //固定値
        private const string cstrAttribeFind_TransferLock = @"/@transferLock"; // 転送ロック値
        private const string cstrAttribeFind_TransferValue = @"/@transferValue"; //転送値

        // OptionXMLから取得するノードのXPath文字列
        // ユーザオプション:ユーザ個別ウィンドウ配置設定
        /// <summary>ウィンドウ配置設定(メインウィンドウ)のXPaths</summary>
        private const string strUsrMainWindowXPath =
            @"/root/module[@type={0}]/window_configuration/main_window";
        /// <summary>ウィンドウ配置設定(トランスクライブバー)のXPaths</summary>
        private const string strUsrTranscribeBarXPath =
            @"/root/module[@type={0}]/window_configuration/transcribe_bar";
        /// <summary>ウィンドウ配置設定(再生制御窓ウィンドウ)のXPaths</summary>
        private const string strUsrPlaybackControlWindowXPath =
            @"/root/module[@type={0}]/window_configuration/playback_control_window";
        /// <summary>ウィンドウ配置設定(ダイレクト録音ウィンドウ)のXPaths</summary>
        private const string strUsrDirectrecordingWindowXPath =
            @"/root/module[@type={0}]/window_configuration/directrecording_window";
        /// <summary>その他ユーザ設定情報のXPaths</summary>
        private const string strUsrOtherSettingsXPath = @"/root/module[@type={0}]/other_settings";
        /// <summary>
        /// The {0} slot takes a child name of the Profile root. Formatting it with cstrAuthorInfo
        /// yields /Profile/AuthorInformation, and with cstrTranscInfo yields
        /// /Profile/TranscriptionInformation.
        /// </summary>
        private const string cstrProfileUserTopXPath = @"/Profile/{0}";
        /// <summary>
        /// The strings must match the XML element names exactly, because XPath name tests are
        /// case-sensitive; "authorinformation" would select nothing.
        /// </summary>
        private const string cstrAuthorInfo = "AuthorInformation";
        private const string cstrTranscInfo = "TranscriptionInformation";
        //Id
        private const string cstrIdTopXPath = @"/Profile/IdInformation/Property/{0}";
        /// <summary>
        /// Fills the {0} of cstrIdTopXPath: formatting with this value gives
        /// /Profile/IdInformation/Property/Author, and with cstrTransc gives
        /// /Profile/IdInformation/Property/Transcriptionist.
        /// </summary>
        private const string cstrAuthor = @"Author";
        private const string cstrTransc = @"Transcriptionist";

        private const int CONNECT_INTERACTIVE = 8;
        /// <summary>
        /// These are bare file names with no folder part. Each must be joined to a directory before
        /// any file access, or the lookup would resolve against the process working directory.
        /// </summary>
        private const string cstrRedirectFile = "redirect.xml";
        private const string cstrDefaultConfigFile = "DefaultConfig.xml";
        private const string cstrCustomConfigFile = "CustomConfig.xml";
        private const string cstrPreferenceFile = "Preference.xml";
        /// <summary>
        /// DefaultPreference.xml and Preference.xml differ only by the "Default" prefix, so a typo
        /// between the two constants would quietly load the wrong file instead of failing.
        /// </summary>
        private const string cstrDefaultPreferenceFile = "DefaultPreference.xml";

        //レジストリキーと値
        private const string cstrRegKeyDSSPlayerProInstall =
            @"SOFTWARE\Minoza\DSSPlayerPro\Install";
        /// <summary>
        /// This is a subkey of the Install key on the line above. It is spelled out in full, so
        /// opening it does not depend on first opening its parent.
        /// </summary>
        private const string cstrRegKeyDSSPlayerProInstallRepository =
            @"SOFTWARE\Minoza\DSSPlayerPro\Install\Repository";

        /// <summary>
        /// These are value names, not key paths. Each names an entry to read inside a key such as
        /// cstrRegKeyDSSPlayerProInstall or its Repository subkey.
        /// </summary>
        private const string cstrRegValLanguage = "Language";
        private const string cstrRegValInstallMode = "InstallMode";
        private const string cstrRegValConfigManagementMode = "ConfigManagementMode";
        private const string cstrRegValRepositoryPath = "RepositoryPath";

        private const string cstrRegKeyDSSPlayerDictationModuleInstall = @"SOFTWARE\Minoza\DSSPlayerPro\Dictation Module\Install";
        private const string cstrRegKeyDSSPlayerTranscriptionModuleInstall = @"SOFTWARE\Minoza\DSSPlayerPro\Transcription Module\Install";

        /// <summary>
        /// A single value name that is read under more than one key, so the data it returns depends
        /// on which Install key was opened.
        /// </summary>
        private const string cstrRegValPath = "Path";

        private const string cstrRegKeyDSSPlayerCustomConfig =
            @"SOFTWARE\Minoza\DSSPlayerPro\CustomConfig";

        private const string cstrRegValApplyDate = "ApplyDate";
        /// <summary>
        /// The doubled backslashes in this regular (non-verbatim) literal produce single
        /// backslashes at run time. It is the same path form as the @-prefixed keys above.
        /// </summary>
        private const string cstrRegKeySCPRepository =
                "SOFTWARE\\Minoza\\DSSPlayerPro\\System Configuration Program\\Repository";
        /// <summary>
        /// Unlike the other keys this one starts with "Software" in mixed case. Windows registry
        /// key names are not case-sensitive, so it still opens the same way.
        /// </summary>
        private const string cstrRegKeyDSSOLE = "Software\\Minoza\\DSSOLE";
        private const string cstrRegValOLEType = "OLEType";

        // グローバルモードインストール対応
        private const string cstrRegKeySCPInstall =
                "SOFTWARE\\Minoza\\DSSPlayerPro\\System Configuration Program\\Install";
        private const string cstrRegKeyWindowsCurrentVersion =
                @"SOFTWARE\Microsoft\Windows\CurrentVersion";
        /// <summary>
        /// The value name is used exactly as spelled here; registry value names must match the
        /// stored name, apart from case, for the read to find it.
        /// </summary>
        private const string cstrRegValMediaPathUnexpande = "MediaPathUnexpanded";
        private const string cstrRegKeyUserShellFolders =
                @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\User Shell Folders";
        /// <summary>
        /// "Common Documents" contains a space and is a value name inside User Shell Folders. It is
        /// not part of the key path.
        /// </summary>
        private const string cstrRegValCommonDocuments = "Common Documents";

        /// <summary>
        /// Starts and ends with a backslash, so plain string concatenation can put it between a
        /// base folder and a file name with no extra separator. Dropping either backslash would
        /// fuse the path parts together.
        /// </summary>
        private const string cstrApplicationPath = "\\Minoza\\DSSPlayerProR5\\";
        /// <summary>
        /// A folder name with no separators, unlike cstrApplicationPath; any code joining it to a
        /// path must supply the backslashes itself.
        /// </summary>
        private const string cstrProfileLocationFolderName = "DSSPlayerProR5";
        private const string cstrExtension = ".xml";
        /// <summary>
        /// Relative paths with a trailing backslash, ready for a file name to be appended, for
        /// example Profiles\User\ followed by a name and cstrExtension.
        /// </summary>
        private const string cstrUserProfilePath = @"Profiles\User\";
        private const string cstrGroupProfilePath = @"Profiles\Group\";
        // 新リポジトリパスのXPath
        private const string cstrNewRepositoryXPath =
                "/ManagerToolRepositoryInfo/NewRepository";
        /// <summary>
        /// Extension for repository files; it keeps its leading dot, like cstrExtension, so it can
        /// be appended straight to a base name.
        /// </summary>
        private const string cstrExtRepo = ".repo";

        //Customコンフィグファイルの時刻取得がエラーになった時の値
        private const long clCustomConfigDefaultTime = 0;

        /// <summary>
        /// The slashes and colons are quoted, so DateTime formatting and parsing treat them as
        /// literal characters instead of culture separators. The layout is a four-digit year,
        /// two-digit month and day, then 24-hour hours, minutes and seconds.
        /// </summary>
        private const string cstrCnvFormat = "yyyy'/'MM'/'dd' 'HH':'mm':'ss";

        /// <summary>
        /// Initialization result and profile kind. Neither is set in this constructor, so until
        /// assigned they hold the default (zero) value of their enum types.
        /// </summary>
        private Return _emInitializeState;
        private ProfileKind _emProfileKind;
        /// <summary>
        /// Written in %NAME% form, the token syntax that Environment.ExpandEnvironmentVariables
        /// replaces with the variable's value; left unexpanded, it is just literal text.
        /// </summary>
        private const string cstrEnvALLUSERSPROFILE = "%ALLUSERSPROFILE%";

        //ログ出力用定数
        private const string cstrClassNameOptionManager = "OptionManager";

        /// <summary>
        /// Each method-name constant is a hard-coded string passed as a label in log output.
        /// Renaming a method does not change its constant, so the two have to be kept in step by
        /// hand.
        /// </summary>
        private const string cstrMethodNameInitialize = "Initialize";
        private const string cstrMethodNameCopyOtherSuccession = "CopyOtherSuccession";
        private const string cstrMethodNameCreateCache = "CreateCache";
        private const string cstrMethodNameApplyCache = "ApplyCache";
        private const string cstrMethodNameDeleteCache = "DeleteCache";

        private const string cstrMethodNameGetUsrWcMainWindow = "GetUsrWcMainWindow";
        private const string cstrMethodNameGetUsrWcTranscribeBar = "GetUsrWcTranscribeBar";
        private const string cstrMethodNameGetUsrWcPlaybackControlWindow = "GetUsrWcPlaybackControlWindow";
        private const string cstrMethodNameGetUsrWcDirectrecordingWindow = "GetUsrWcDirectrecordingWindow";
        private const string cstrMethodNameGetUsrOtherSettings = "GetUsrOtherSettings";

        /// <summary>
        /// Labels for the system-information, configuration set, add and remove operations, one
        /// constant for each method name.
        /// </summary>
        private const string cstrMethodNameGetSystemInfo = "GetSystemInfo";
        private const string cstrMethodNameSetCfgIdAuthorIdentifier = "SetCfgIdAuthorIdentifier";
        private const string cstrMethodNameSetCfgIdTranscriptionistIdentifier = "SetCfgIdTranscriptionistIdentifier";
        private const string cstrMethodNameSetCfgMnLogging = "SetCfgMnLogging";
        private const string cstrMethodNameSetCfgMnSoftwareUpdate = "SetCfgMnSoftwareUpdate";
        private const string cstrMethodNameSetCfgMnFirmwareUpdate = "SetCfgMnFirmwareUpdate";
        private const string cstrMethodNameSetCfgMnDeviceDetector = "SetCfgMnDeviceDetector";
        private const string cstrMethodNameSetCfgMnPermission = "SetCfgMnPermission";
        private const string cstrMethodNameSetCfgMnWorkgroup = "SetCfgMnWorkgroup";
        private const string cstrMethodNameSetCfgMnViewableOptions = "SetCfgMnViewableOptions";
        private const string cstrMethodNameSetCfgFdFolderDesign = "SetCfgFdFolderDesign";
        private const string cstrMethodNameGetCfgFdFolder = "GetCfgFdFolder";
        private const string cstrMethodNameSetCfgFdFolder = "SetCfgFdFolder";
        private const string cstrMethodNameSetCfgWfGeneral = "SetCfgWfGeneral";
        private const string cstrMethodNameSetCfgWfDownload = "SetCfgWfDownload";
        private const string cstrMethodNameSetCfgWfImport = "SetCfgWfImport";
        private const string cstrMethodNameSetCfgWfRouting = "SetCfgWfRouting";
        private const string cstrMethodNameSetCfgWfDirectRecording = "SetCfgWfDirectRecording";
        private const string cstrMethodNameSetCfgWfHandsFreeRecording = "SetCfgWfHandsFreeRecording";
        private const string cstrMethodNameSetCfgWfVoiceRecognition = "SetCfgWfVoiceRecognition";
        private const string cstrMethodNameSetCfgWfReceive = "SetCfgWfReceive";
        private const string cstrMethodNameSetCfgWfNotification = "SetCfgWfNotification";
        private const string cstrMethodNameSetCfgWfAuthorRule = "SetCfgWfAuthorRule";
        private const string cstrMethodNameSetCfgWfTransctiption = "SetCfgWfTransctiption";
        private const string cstrMethodNameSetCfgWfAutoCollection = "SetCfgWfAutoCollection";
        private const string cstrMethodNameSetCfgWfWorktype = "SetCfgWfWorktype";
        private const string cstrMethodNameSetCfgWfLogging = "SetCfgWfLogging";
        private const string cstrMethodNameSetCfgUsGeneral = "SetCfgUsGeneral";
        private const string cstrMethodNameSetCfgUsKeyboard = "SetCfgUsKeyboard";
        private const string cstrMethodNameSetCfgUsPlaybackControl = "SetCfgUsPlaybackControl";
        private const string cstrMethodNameSetCfgUsTranscribeBar = "SetCfgUsTranscribeBar";
        private const string cstrMethodNameSetCfgMfEmail = "SetCfgMfEmail";
        private const string cstrMethodNameSetCfgMfEmailProfile = "SetCfgMfEmailProfile";
        private const string cstrMethodNameSetCfgMfFTP = "SetCfgMfFTP";
        private const string cstrMethodNameSetCfgMfFTPProfile = "SetCfgMfFTPProfile";
        private const string cstrMethodNameSetCfgMfSendReceive = "SetCfgMfSendReceive";
        private const string cstrMethodNameSetCfgMfProxy = "SetCfgMfProxy";
        private const string cstrMethodNameSetCfgDvDevice = "SetCfgDvDevice";
        private const string cstrMethodNameSetCfgUdDictationModule = "SetCfgUdDictationModule";
        private const string cstrMethodNameSetCfgUdDeviceFirmware = "SetCfgUdDeviceFirmware";
        private const string cstrMethodNameSetCfgUdTranscriptionModule = "SetCfgUdTranscriptionModule";
        private const string cstrMethodNameSetCfgApplicationStatus = "SetCfgApplicationStatus";
        private const string cstrMethodNameAddCfgFdFolder = "AddCfgFdFolder";
        private const string cstrMethodNameAddCfgMfEmailProfile = "AddCfgMfEmailProfile";
        private const string cstrMethodNameAddCfgMfFTPProfile = "AddCfgMfFTPProfile";
        private const string cstrMethodNameRemoveCfgFdFolder = "RemoveCfgFdFolder";
        private const string cstrMethodNameRemoveCfgMfEmailProfile = "RemoveCfgMfEmailProfile";
        private const string cstrMethodNameRemoveCfgMfFTPProfile = "RemoveCfgMfFTPProfile";
        
        private const string cstrMethodNameSetUsrWcMainWindow = "SetUsrWcMainWindow";
        private const string cstrMethodNameSetUsrWcTranscribeBar = "SetUsrWcTranscribeBar";
        private const string cstrMethodNameSetUsrWcPlaybackControlWindow = "SetUsrWcPlaybackControlWindow";
        private const string cstrMethodNameSetUsrWcDirectrecordingWindow = "SetUsrWcDirectrecordingWindow";
        private const string cstrMethodNameSetUsrOtherSettings = "SetUsrOtherSettings";

        private const string cstrMethodNameSetSystemInfo = "SetSystemInfo";

        private const string cstrMethodNameTerminate = "Terminate";

        private const string cstrMethodNameAlias2Dir = "Alias2Dir";
        private const string cstrMethodNameDir2Alias = "Dir2Alias";

        /// <summary>
        /// Labels for the internal steps of loading, merging, path resolution, file selection and
        /// update, used when those steps write log entries.
        /// </summary>
        private const string cstrMethodNameGetUserData = "GetUserData";
        private const string cstrMethodNameMergeUserData = "MergeUserData";

        private const string cstrMethodNameCreateProfile = "CreateProfile";
        private const string cstrMethodNameSave = "Save";

        private const string cstrMethodNameGetProfileType = "GetProfileType";
        private const string cstrMethodNameCreateOdSystemInfo = "CreateOdSystemInfo";
        private const string cstrMethodNameGetConfigurationFile = "GetConfigurationFile";
        private const string cstrMethodNameMergeStartupProfile = "MergeStartupProfile";
        private const string cstrMethodNameMergeTerminateProfile = "MergeTerminateProfile";
        private const string cstrMethodNameMergeFolder = "MergeFolder";
        private const string cstrMethodNameMergeEmail = "MergeEmail";
        private const string cstrMethodNameMergeFtp = "MergeFtp";
        private const string cstrMethodNameGetProfilePath = "GetProfilePath";
        private const string cstrMethodNameCreateFolderAliasTable = "CreateFolderAliasTable";
        private const string cstrMethodNameApplyConfigFile = "ApplyConfigFile";
        private const string cstrMethodNameApplyDefaultPreferenceFile = "ApplyDefaultPreferenceFile";
        private const string cstrMethodNameApplyPreferenceFile = "ApplyPreferenceFile";
        private const string cstrMethodNameApplyDefaultConfigFile = "ApplyDefaultConfigFile";
        private const string cstrMethodNameGetSystemManagementType = "GetSystemManagementType";
        private const string cstrMethodNameGetDefaultConfigFilePath = "GetDefaultConfigFilePath";
        private const string cstrMethodNameGetUserLocalConfigFilePath = "GetUserLocalConfigFilePath";
        private const string cstrMethodNameGetAllUserLocalConfigFilePath = "GetAllUserLocalConfigFilePath";
        private const string cstrMethodNameGetCustomConfigFilePath = "GetCustomConfigFilePath";
        private const string cstrMethodNameGetPreferenceFilePath = "GetPreferenceFilePath";
        private const string cstrMethodNameGetDefaultPreferenceFilePath = "GetDefaultPreferenceFilePath";
        private const string cstrMethodNameGetRepositoryConfigFilePath = "GetRepositoryConfigFilePath";
        private const string cstrMethodNameSelectRepositoryConfigFile = "SelectRepositoryConfigFile";
        private const string cstrMethodNameSelectUserLocalConfigFile = "SelectUserLocalConfigFile";
        private const string cstrMethodNameSelectAllUserLocalConfigFile = "SelectAllUserLocalConfigFile";
        private const string cstrMethodNameSelectDefaultConfigFile = "SelectDefaultConfigFile";
        private const string cstrMethodNameSelectCustomConfigFile = "SelectCustomConfigFile";
        private const string cstrMethodNameCheckAuthority = "CheckAuthority";
        private const string cstrMethodNameCnvStrToDtByCustomConfigApplyDate = "CnvStrToDtByCustomConfigApplyDate";
        private const string cstrMethodNameInitIdentifierData = "InitIdentifierData";
        private const string cstrMethodNameUpdateConfigFile = "UpdateConfigFile";
        private const string cstrMethodNameUpdatePrefernceFile = "UpdatePrefernceFile";
        private const string cstrMethodNameInitConfigFile = "InitConfigFile";
        private const string cstrMethodNameCheckExistence = "CheckExistence";

        /// <summary>
        /// Labels for the roaming move and delete routines.
        /// </summary>
        private const string cstrMethodNameMoveProfileForRoaming = "MoveProfileForRoaming";
        private const string cstrMethodNameMoveFileForRoaming = "MoveFileForRoaming";
        private const string cstrMethodNameDeleteFileForRoaming = "DeleteFileForRoaming";

        //ログ出力用定数
        private const string cstrInfoMethodStart = "Method_Start";
        /// <summary>
        /// Generic start and end markers, shared by every method instead of being built from its
        /// name.
        /// </summary>
        private const string cstrInfoMethodEnd = "Method_End";
        private const string cstrErrorFailedCreateOdSystemInfo = "CreateOdSystemInfo failed";
        private const string cstrErrorFailedApplyConfigFile = "ApplyConfigFile failed";
        private const string cstrErrorFailedDefaultApplyPreferenceFile = "ApplyDefaultPreferenceFile failed";
        private const string cstrErrorFailedApplyPreferenceFile = "ApplyPreferenceFile failed";
        private const string cstrErrorFailedApplyDefaultConfigFile = "ApplyDefaultConfigFile failed";
        private const string cstrErrorFailedUpdateConfigFile = "UpdateDefaultConfigFile failed";
        private const string cstrErrorFailedUpdatePreferenceFile = "UpdateDefaultPreferenceFile failed";
        /// <summary>
        /// Messages for the null checks on the profile data, node, cache, document, application
        /// data and system-info references.
        /// </summary>
        private const string cstrErrorNullodProfileData = "odProfileData is null";
        private const string cstrErrorNullxNode = "xNode is null";
        private const string cstrErrorNullcacheOptionManager = "cacheOptionManager_ is null";
        private const string cstrErrorNullxDocCache = "xDocCache is null";
        private const string cstrErrorFailedFileSave = "FileSave failed";
        private const string cstrErrorNullodAppliData = "odAppliData is null";
        private const string cstrErrorNullodSystemInfo = "_odSystemInfo is null";

        private const string cstrErrorFailedSetCfgIdAuthorIdentifier = "SetCfgIdAuthorIdentifier failed";
        private const string cstrErrorFailedSetCfgIdTranscriptionistIdentifier = "SetCfgIdTranscriptionistIdentifier is failed";
        private const string cstrErrorFailedSetCfgMnLogging = "SetCfgMnLogging is failed";
        private const string cstrErrorFailedSetCfgMnSoftwareUpdate = "SetCfgMnSoftwareUpdate is failed";
        private const string cstrErrorFailedSetCfgMnFirmwareUpdate = "SetCfgMnFirmwareUpdate is failed";
        private const string cstrErrorFailedSetCfgMnDeviceDetector = "SetCfgMnDeviceDetector is failed";
        private const string cstrErrorFailedSetCfgMnPermission = "SetCfgMnPermission is failed";
        private const string cstrErrorFailedSetCfgMnWorkgroup = "SetCfgMnWorkgroup is failed";
        private const string cstrErrorFailedSetCfgFdFolderDesign = "SetCfgFdFolderDesign is failed";
        private const string cstrErrorFailedGetCfgFdFolder = "GetCfgFdFolder is failed";
        private const string cstrErrorFailedSetCfgFdFolder = "SetCfgFdFolder is failed";
        private const string cstrErrorFailedSetFolderAttribute = "SetFolderAttribute is failed";
        private const string cstrErrorFailedGetFolderAttribute = "GetFolderAttribute is failed";
        private const string cstrErrorFailedGetCfgWfGeneral = "GetCfgWfGeneral is failed";
        private const string cstrErrorFailedSetCfgWfGeneral = "SetCfgWfGeneral is failed";
        private const string cstrErrorFailedSetCfgWfDownload = "SetCfgWfDownload is failed";
        private const string cstrErrorFailedSetCfgWfImport = "SetCfgWfImport is failed";
        private const string cstrErrorFailedSetCfgWfRouting = "SetCfgWfRouting is failed";
        private const string cstrErrorFailedSetCfgWfDirectRecording = "SetCfgWfDirectRecording is failed";
        private const string cstrErrorFailedSetCfgWfHandsFreeRecording = "SetCfgWfHandsFreeRecording is failed";
        private const string cstrErrorFailedSetCfgWfVoiceRecognition = "SetCfgWfVoiceRecognition is failed";
        private const string cstrErrorFailedSetCfgWfReceive = "SetCfgWfReceive is failed is failed";
        private const string cstrErrorFailedSetCfgWfNotification = "SetCfgWfNotification is failed";
        private const string cstrErrorFailedSetCfgWfAuthorRule = "SetCfgWfAuthorRule is failed";
        private const string cstrErrorFailedSetCfgWfTransctiption = "SetCfgWfTransctiption is failed";
        private const string cstrErrorFailedSetCfgWfAutoCollection = "SetCfgWfAutoCollection is failed";
        private const string cstrErrorFailedSetCfgWfWorktype = "SetCfgWfWorktype is failed";
        private const string cstrErrorFailedSetCfgWfLogging = "SetCfgWfLogging is failed";
        private const string cstrErrorFailedSetCfgUsGeneral = "SetCfgUsGeneral is failed";
        private const string cstrErrorFailedSetCfgUsKeyboard = "SetCfgUsKeyboard is failed";
        private const string cstrErrorFailedSetCfgUsPlaybackControl = "SetCfgUsPlaybackControl is failed";
        private const string cstrErrorFailedSetCfgUsTranscribeBar = "SetCfgUsTranscribeBar is failed";
        private const string cstrErrorFailedSetCfgMfEmail = "SetCfgMfEmail is failed";
        private const string cstrErrorFailedGetCfgMfEmailProfile = "GetCfgMfEmailProfile is failed";
        private const string cstrErrorFailedSetCfgMfEmailProfile = "SetCfgMfEmailProfile is failed";
        private const string cstrErrorFailedSetCfgMfFTP = "SetCfgMfFTP is failed";
        private const string cstrErrorFailedGetCfgMfFTPProfile = "GetCfgMfFTPProfile is failed";
        private const string cstrErrorFailedSetCfgMfFTPProfile = "SetCfgMfFTPProfile is failed";
        private const string cstrErrorFailedGetCfgMfSendReceive = "GetCfgMfSendReceive is failed";
        private const string cstrErrorFailedSetCfgMfSendReceive = "SetCfgMfSendReceive is failed";
        private const string cstrErrorFailedSetCfgMfProxy = "SetCfgMfProxy is failed";
        private const string cstrErrorFailedSetCfgDvDevice = "SetCfgDvDevice is failed";
        private const string cstrErrorFailedSetCfgUdDictationModule = "SetCfgUdDictationModule is failed";
        private const string cstrErrorFailedSetCfgUdDeviceFirmware = "SetCfgUdDeviceFirmware is failed";
        private const string cstrErrorFailedSetCfgUdTranscriptionModule = "SetCfgUdTranscriptionModule is failed";
        private const string cstrErrorFailedAddCfgFdFolder = "AddCfgFdFolder is failed";
        private const string cstrErrorFailedAddCfgMfEmailProfile = "AddCfgMfEmailProfile is failed";
        private const string cstrErrorFailedAddCfgMfFTPProfile = "AddCfgMfFTPProfile is failed";
        private const string cstrErrorFailedRemoveCfgFdFolder = "RemoveCfgFdFolder is failed";
        private const string cstrErrorFailedRemoveCfgMfEmailProfile = "RemoveCfgMfEmailProfile is failed";
        private const string cstrErrorFailedRemoveCfgMfFTPProfile = "RemoveCfgMfFTPProfile is failed";
        private const string cstrErrorFailedreplaceXmlNode = "replaceXmlNode is failed";
        private const string cstrErrorFailedGetRepositoryConfigFilePath = "GetRepositoryConfigFilePath is failed";
        private const string cstrErrorFailedFileLoad = "FileLoad is failed";
        /// <summary>
        /// Three outcomes of a profile load: a backup file was used, a default file was used, or
        /// every attempt failed.
        /// </summary>
        private const string cstrErrorFailedFileLoadUseBackup = "BackupFile was loaded";
        private const string cstrErrorFailedFileLoadUseDefault = "DefaultFile was loaded";
        private const string cstrErrorFailedFileLoadAllFailed = "All of the sequences to load profile were failed";

        private const string cstrErrorFailedMergeTerminateProfile = "MergeTerminateProfile is failed";
        private const string cstrErrorSameFileExists = "same file exists";
        private const string cstrErrorFileNotExists = "file not exists";
        private const string cstrErrorFailedGetCfgIdAuthorIdentifier = "GetCfgIdAuthorIdentifier is failed";
        private const string cstrErrorFailedGetCfgIdTranscriptionistIdentifier = "GetCfgIdTranscriptionistIdentifier is failed";
        private const string cstrErrorFailedsetXmlNode = "setXmlNode is failed";

        private const string cstrErrorFailedGetConfigurationFile = "GetConfigurationFile is failed";
        private const string cstrErrorFailedInitialize = "Initialize is failed";
        private const string cstrErrorFailedGetProfilePath = "GetProfilePath is failed";
        private const string cstrErrorFailedMergeStartupProfile = "MergeStartupProfile is failed";
        private const string cstrErrorFailedSelectNodes = "SelectNodes is failed";
        private const string cstrErrorDirectoryNotExists = "directory not exists";
        private const string cstrErrorFailedSetSystemInfo = "SetSystemInfo is failed";
        private const string cstrErrorFailedSelectSingleNode = "SelectSingleNode is failed";
        
        private const string cstrErrorFailedSelectDefaultConfigFile = "SelectDefaultConfigFile is failed";
        private const string cstrErrorInvalidemSystemManagementType = "emSystemManagementType is invalid value";
        private const string cstrErrorInvalidstrNewRepositoryPath = "strNewRepositoryPath is invalid value";
        private const string cstrErrorFileNotExsistsConfigurationFile = "ConfigurationFile not exists";
        private const string cstrErrorFaildMergeStartupProfile = "MergeStartupProfile is failed";

        private const string cstrErrorNotFoundRegistry = "Registry is not found";
        private const string cstrErrorFailedCheckAuthority = "CheckAuthority is failed";
        private const string cstrErrorCreateFolderAliasTable = "CreateFolderAliasTable is failed";
        private const string cstrErrorInitIdentifierData = "InitIdentifierData is failed";
        private const string cstrErrorFileIO = "FileIO error";
        private const string cstrErrorNotAccess = "Not Access";

        //*** ログメッセージ
        private const string cstrFatalSetSystemInfo = "exception:SetSystemInfo";
        /// <summary>
        /// Every fatal message begins with "exception:" followed by an exception type or operation
        /// name, so these entries can be told apart from the plain error strings above.
        /// </summary>
        private const string cstrFatalCreateFolderAliasTable = "exception:CreateFolderAliasTable";
        private const string cstrFatalUnauthorizedAccess = "exception:UnauthorizedAccessException";
        private const string cstrFatalArgumentNull = "exception:ArgumentNullException";
        private const string cstrFatalArgument = "exception:ArgumentException";
        private const string cstrFatalPathTooLong = "exception:PathTooLongException";
        private const string cstrFatalDirectoryNotFound = "exception:DirectoryNotFoundException";
        private const string cstrFatalFileNotFound = "exception:FileNotFoundException";
        private const string cstrFatalIO = "exception:IOException";
        private const string cstrFatalNotSupported = "exception:NotSupportedException";
        private const string cstrFatalCreateOdSystemInfo = "exception:CreateOdSystemInfo";
        private const string cstrFatalFileCopy = "exception:File.Copy";
        private const string cstrFatalRegistry = "exception:Registry";

        /// <summary>
        /// Exposed read-only through emUserManagementCategory. The constructor does not set it, so
        /// it keeps the enum default until assigned.
        /// </summary>
        private UserManagementCategory _emUserManagementCategory;
        private const string cstrFatalCfgAccess = "exception:CfgAccess";
        private const string cstrFatalPreferenceAccess = "exception:PreferenceAccess";

        // ファイル書き込み状態
        private bool firstLogin;
        /// <summary>
        /// Success flags, exposed read-only by the Repository*, FolderExist and
        /// WriteOpenFileSuccess properties. The constructor starts them at true, so they read as
        /// success until an operation clears them.
        /// </summary>
        private bool repositorySuccess;
        /// <summary>
        /// The field name is spelled repositoryPathChangeSccess; the public property
        /// RepositoryPathChangeSuccess returns it.
        /// </summary>
        private bool repositoryPathChangeSccess;
        private bool repositoryWriteEnabled;
        private bool folderExist;
        private bool writeOpenFileSuccess;

        // 適用コンフィグファイル
        private UseConfigFile _emUseConfigFile = UseConfigFile.Default;

        // システム情報
        private OdSystemInfo _odSystemInfo = null;

        private const string cstrFatalRole = "exception:seculity";
        //アプリケーションログ出力済み
        private bool _bNotification = false;

        private const string cstrFatalDate = "exception:convert to date";

        #region event
        /// <summary>データ変更通知ハンドラ設定用フィールド</summary>
        private DataChangeEventHandler _evtDataChangeEvent;
        /// <summary>データ変更通知ハンドラ</summary>
        public event DataChangeEventHandler evtDataChangeEvent
        {
            // On an instance accessor, Synchronized locks the instance itself. Because delegate +=
            // is a read-combine-write, two unlocked concurrent subscriptions could drop one
            // handler.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this._evtDataChangeEvent += value; }
            // Removal takes the same instance lock as add, so an add and a remove running at once
            // cannot overwrite each other's result.
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this._evtDataChangeEvent -= value; }
        }
        // the raise sites' names of the same handler
        private DataChangeEventHandler pnEvethandler { get { return this._evtDataChangeEvent; } }
        /// <summary>
        /// Together with pnEvethandler these three aliases all return the same field, so a handler
        /// added through evtDataChangeEvent is visible through any of them. Each returns null while
        /// no handler is attached.
        /// </summary>
        private DataChangeEventHandler eventHandler_ { get { return this._evtDataChangeEvent; } }
        /// <summary>
        /// Reading any alias gives the delegate as it is at that moment; handlers added later are
        /// not included in a copy already read.
        /// </summary>
        private DataChangeEventHandler OptionManagerEvent { get { return this._evtDataChangeEvent; } }
        #endregion event
        #endregion フィールド


        #region プロパティ
        /// <summary>カレントプロファイルのキャッシュの参照</summary>
        public CacheOptionManager cacheOptionManager
        {
            get { return cacheOptionManager_; }
        }

        /// <summary>
        /// The getter returns the stored name. The setter also records the replaced name in
        /// strOldProfileName_, but only the first time the name really changes.
        /// </summary>
        public string strProfileName
        {
            get { return strProfileName_; }
            set 
            {
                // The old name is captured only while none is stored yet and a current name
                // exists. Because strProfileName_ starts empty, the very first assignment never
                // records an old name.
                if ( string.IsNullOrEmpty(strOldProfileName_) && ( !string.IsNullOrEmpty(strProfileName_) ) )
                {
                    // The comparison ignores case, so renaming "Alpha" to "ALPHA" is not a change.
                    // Setting "Beta" after "Alpha" stores "Alpha" as the old name, and a later
                    // "Gamma" leaves it as "Alpha".
                    if ( string.Compare(strProfileName_ , value , true) != 0)
                    {
                        strOldProfileName_ = strProfileName_;
                    }
                }

                // The new value is stored in every case, including null or empty, regardless of
                // whether the old name was recorded.
                strProfileName_ = value; 
            }
        }
        /// <summary>変更前のプロファイル名</summary>
        private string strOldProfileName
        {
            // Private view of the first replaced name; it stays empty until the setter above
            // records one.
            get { return strOldProfileName_; }
        }

        /// <summary>現行のＺＩプロファイル名</summary>
        public string strUserFileName
        {
            get { return _strUserFileName; }
        }

        /// <summary>カレントプロファイルのポインタ。</summary>
        /// <remarks>
        /// 読み出し専用となっています。
        /// 情報を更新する際はPropertyGetメソッドにて取得後
        /// 各プロパティに値をセットしてください。
        /// </remarks>
        public OdProfileData OdProfileData
        {
            get { return odProfileData; }
        }

        /// <summary>
        /// デフォルト設定を参照するためのポインタ
        /// </summary>
        /// <value>デフォルト設定</value>
        /// <remarks>
        /// 読み出し専用となっている。
        /// デフォルト値の書き込みはこのクラスでは行えない。
        /// </remarks>
        public OdDefaultData OdDefaultData
        {
            get { return odDefaultData; }
        }

        /// <summary>ユーザ管理の種類</summary>
        public UserManagementCategory emUserManagementCategory
        {
            // Read-only view of _emUserManagementCategory, which this constructor leaves at its
            // enum default.
            get { return _emUserManagementCategory; }
        }

        /// <summary>使用するコンフィグファイルの種類</summary>
        public UseConfigFile emUseConfigFile
        {
            // Starts as UseConfigFile.Default from the field initializer unless an operation
            // changes it.
            get { return _emUseConfigFile; }
        }

        /// <summary>レポジトリファイル処理判定</summary>
        /// <value>成功:true 失敗:false</value>
        /// <para>成功:true 失敗:false</para>
        public bool RepositorySuccess
        {
            // Reads the flag without any lock. It is true from construction until code clears it.
            get { return repositorySuccess; }
        }

        /// <summary>レポジトリファイルパス変更判定</summary>
        /// <value>成功:true 失敗:false</value>
        /// <para>成功:true 失敗:false</para>
        public bool RepositoryPathChangeSuccess
        {
            get { return repositoryPathChangeSccess; }
        }

        /// <summary>レポジトリファイル書き込み可否</summary>
        /// <value>成功:true 失敗:false</value>
        /// <para>成功:true 失敗:false</para>
        public bool RepositoryWriteEnabled
        {
            get { return repositoryWriteEnabled; }
        }

        /// <summary>
        /// Same pattern as the other flag properties: a plain read of folderExist, which the
        /// constructor sets to true.
        /// </summary>
        public bool FolderExist
        {
            get { return folderExist; }
        }

        /// <summary>Writeプロファイルプロセスのオープン判定</summary>
        /// <value>成功:true 失敗:false</value>
        /// <para>成功:true 失敗:false</para>
        public bool WriteOpenFileSuccess
        {
            get { return writeOpenFileSuccess; }
        }

        /// <summary>
        /// This get has a side effect. It returns the stored code and resets it to SUCCESS, so a
        /// failure is reported to only one reader, and a second read returns SUCCESS.
        /// </summary>
        public OpenProfileStatusCode OpenUserProfileStatus
        {
            get
            {
                OpenProfileStatusCode oProfileStatus;

                // Holding the lock across both statements makes the read and the reset one step
                // for any code that locks the same object, so a code stored between them cannot be
                // lost.
                lock (OptionManager.ProfileStatusSync)
                {
                    oProfileStatus = _openUserProfileStatus;
                    _openUserProfileStatus = OpenProfileStatusCode.SUCCESS;
                }
                return oProfileStatus;
            }
        }
        /// <summary>
        /// Unlike OpenUserProfileStatus, this getter does not clear its value, so the error path
        /// stays readable after the status has been reset to SUCCESS.
        /// </summary>
        public string strProfileErrorPath
        {
            get
            {
                string strPath;

                lock (OptionManager.ProfileStatusSync)
                {
                    strPath = _strProfileErrorPath;
                }
                return strPath;
            }
        }

        /// <summary>
        /// Same read-and-reset behaviour as OpenUserProfileStatus, but it uses
        /// PreferenceStatusSync, so profile and preference status never contend for one lock.
        /// </summary>
        public OpenProfileStatusCode OpenUserPreferenceStatus
        {
            get
            {
                OpenProfileStatusCode oProfileStatus;

                lock (OptionManager.PreferenceStatusSync)
                {
                    // Taking the value and resetting it to SUCCESS inside one lock means a second
                    // caller sees SUCCESS, not the same failure again.
                    oProfileStatus = _openUserPreferenceStatus;
                    _openUserPreferenceStatus = OpenProfileStatusCode.SUCCESS;
                }
                return oProfileStatus;
            }
        }
        /// <summary>
        /// Reads the preference error path under the preference lock without resetting it.
        /// </summary>
        public string strPreferenceErrorPath
        {
            get
            {
                string strPath;

                lock (OptionManager.PreferenceStatusSync)
                {
                    strPath = _strPreferenceErrorPath;
                }
                return strPath;
            }
        }
        #endregion プロパティ

        /** 各クラスにより与えられたプロファイル名を持つ */
        private string strProfileName_ = string.Empty;
        /// <summary>
        /// All three names start as string.Empty, not null, so the string.IsNullOrEmpty checks in
        /// the strProfileName setter behave the same from construction on.
        /// </summary>
        private string strOldProfileName_ = string.Empty;
        private string repoLocalFileName_ = string.Empty;
        private string _strUserFileName = string.Empty;
        // キャッシュ処理クラス
        private CacheOptionManager cacheOptionManager_ = new CacheOptionManager();

        /// <summary>
        /// Each OptionManager instance obtains its file logger at construction, through LogManager
        /// for the OptionManager component type.
        /// </summary>
        IDssLog iDssLog_ = LogManager.GetFileLogger(ComponentType.OptionManager);

        /// <summary>
        /// OptionManagerクラスのコンストラクタ
        /// </summary>
        public OptionManager()
        {
            // Field initializers (names, cache, logger, _emUseConfigFile) run before this body.
            // The body then sets every success flag to true and firstLogin to false, so status
            // properties read as success until an operation reports otherwise.
            firstLogin = false;
            repositorySuccess = true;
            repositoryPathChangeSccess = true;
            repositoryWriteEnabled = true;
            folderExist = true;
            writeOpenFileSuccess = true;
        }
    }
}

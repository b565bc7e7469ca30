/*
 * Finds, loads and picks the configuration and profile files for the option manager. Paths come
 * from install-folder values in the registry, from a per-user profile folder, or from the common
 * application data folder. The user preference file is loaded with a fallback order of live file,
 * then backup, then installed default, and the outcome is recorded in a status field guarded by a
 * lock. For a network repository, the code checks that the share can be reached, follows redirect
 * files, validates the repository profile, and copies or merges it into the local user file. The
 * Select methods then point _emUseConfigFile and strProfileName_ at the chosen file.
 * GetRepositoryConfigFilePath must run first, because its out path and its flags (folderExist,
 * _emInitializeState, repositoryWriteEnabled) feed SelectRepositoryConfigFile and its callers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;
using OptionXML;
using Microsoft.Win32;

namespace OptionManagement
{
    /// <summary>
    /// Optionの管理クラス
    /// </summary>
    public partial class OptionManager : IOptionManager
    {
        #region 実装
        /// <summary>
        /// ユーザー設定ファイルの状態を設定する
        /// </summary> 
        /// <param name="status">顧客状態</param>
        /// <param name="strFilePath">対象ファイルパス</param>
        /// <returns>true 成功 false 失敗</returns>
        private bool SetUserPreferenceStatus(OpenProfileStatusCode status,string strFilePath)
        {
            // The lock keeps the comparison and both field writes together, so another thread
            // never sees a status paired with a different path. The status only moves to an equal
            // or higher enum value; a call with a lower value changes nothing and returns false.
            lock (PreferenceStatusSync)
            {
                if (_openUserPreferenceStatus <= status)
                {
                    _openUserPreferenceStatus = status;
                    // The path is stored with the status so the reader gets the file that matches
                    // it; LOAD_FAIL passes null here, so the path is cleared.
                    _strPreferenceErrorPath = strFilePath;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// プロファイルを読み込む。
        /// 読み込み失敗した場合は、バックアップファイルから読み込みを試みる。
        /// それも失敗した場合は、デフォルトのユーザー設定ファイルで読み込みを試みる。
        /// </summary>
        /// <param name="optxPrefer">プロファイルを管理するクラス</param>
        /// <param name="xdocPrefer">読み込んだ内容を格納するためのクラス</param>
        /// <returns>true:読み込み成功 false:読み込み失敗</returns>
        private bool LoadUserPreference(ref OptionXml optxPrefer, ref
            XmlDocument xdocPrefer)
        {

            // This runs before any load attempt, so a fallback status set later replaces this one
            // whenever its enum value is equal or higher. The recorded path is the destination of
            // this copy, not strErrorFilePath.
            if (MyFileCopy(optxPrefer.strErrorFilePath, optxPrefer.
                strErrorFilePathMesDone, true))
            {
                SetUserPreferenceStatus(OpenProfileStatusCode.LASTTIME_SETTINGWASFAILED,optxPrefer.strErrorFilePathMesDone);

            }
            // 読み込み成功時は終了
            if (optxPrefer.FileLoad(out xdocPrefer))
            {
                // On a direct successful load, the only status change is the one made by the copy
                // step above.
                return true;
            }

            // エラーファイル作成
            string strDestPath = optxPrefer.strFilePath + optxPrefer.strErrorExtension2;
            // Before backup or default content overwrites the live file, the failed file is copied
            // to strFilePath + strErrorExtension2. The result of this copy is not checked, and the
            // same destination is the path recorded with the LOAD_BACKUPFILE and LOAD_DEFAULTFILE
            // statuses.
            MyFileCopy(optxPrefer.strFilePath, strDestPath, false);

            // バックアップファイル読み込み
            string strBkupPath = optxPrefer.strFilePath + optxPrefer.strBackupExtension;
            // The backup (strFilePath + strBackupExtension) is copied over the live path, and the
            // same OptionXml then reloads strFilePath. After a successful load, the live file on
            // disk holds the backup content.
            if (MyFileCopy(strBkupPath, optxPrefer.strFilePath, false))
            {

                 // If this load fails, the live file still holds the backup content, and the
                 // default file is copied over it next.
                 if ( optxPrefer.FileLoad(out xdocPrefer))
                {
                    // This is recorded before the error is logged. The status path is the saved
                    // copy of the broken file, not the backup path.
                    SetUserPreferenceStatus(OpenProfileStatusCode.LOAD_BACKUPFILE, strDestPath);
                    iDssLog_.Error(cstrClassNameOptionManager,
                        cstrMethodNameApplyPreferenceFile,
                        cstrErrorFailedFileLoadUseBackup);
                    return true;
                }
            }

             // デフォルトのユーザー設定ファイル読み込み
             if (MyFileCopy(GetDefaultPreferenceFilePath(), optxPrefer.strFilePath, false))
             {
                 // This point is reached only when the backup copy or its load failed. The
                 // installed default preference file overwrites the live path, and the file is
                 // loaded once more.
                 if  ( optxPrefer.FileLoad(out xdocPrefer))
                 {
                     SetUserPreferenceStatus(OpenProfileStatusCode.LOAD_DEFAULTFILE, strDestPath);
                     iDssLog_.Error(cstrClassNameOptionManager,
                        cstrMethodNameApplyPreferenceFile,
                        cstrErrorFailedFileLoadUseDefault);
                     return true;
                 }
             }
            // 読み込み失敗時
              SetUserPreferenceStatus(OpenProfileStatusCode.LOAD_FAIL, null);
            // All three sources failed. xdocPrefer holds whatever the last FileLoad call gave
            // back, and the caller receives false.
            iDssLog_.Error(cstrClassNameOptionManager,
                cstrMethodNameApplyPreferenceFile,
                cstrErrorFailedFileLoadAllFailed);
            return false;
        }

        /// <summary>
        /// MinozaDefault.xmlを読み込む
        /// </summary>
        /// <returns>true:読み込み成功 false:読み込み失敗</returns>
        private bool ApplyDefaultConfigFile()
        {
            // The path is looked up in the registry again on each call. An empty path returned on
            // a registry failure makes File.Exists false, so the method returns false.
            iDssLog_.Debug(cstrClassNameOptionManager,
                cstrMethodNameApplyDefaultConfigFile,
                cstrInfoMethodStart);

            if (!File.Exists(GetDefaultConfigFilePath()))
            {
                iDssLog_.Error(cstrClassNameOptionManager,
                    cstrMethodNameApplyDefaultConfigFile,
                    cstrErrorFileNotExists);
                return false;
            }
            OptionXml optxDefaultConfig = new OptionXml(GetDefaultConfigFilePath());
            // This instance is replaced by the out argument of FileLoad on the next line.
            XmlDocument xdocDefaultConfig = new XmlDocument();
            if (!optxDefaultConfig.FileLoad(out xdocDefaultConfig))
            {
                iDssLog_.Error(cstrClassNameOptionManager,
                    cstrMethodNameApplyDefaultConfigFile,
                    cstrErrorFailedFileLoad);
                return false;
            }

            // odDefaultData is built only once. Later successful calls still reload the file but
            // keep the first instance.
            if (odDefaultData == null)
            {
                odDefaultData = new OdDefaultData(xdocDefaultConfig);
            }

            iDssLog_.Debug(cstrClassNameOptionManager,
                cstrMethodNameApplyDefaultConfigFile,
                cstrInfoMethodEnd);
            return true;
        }

        /// <summary>
        /// MinozaDefaultUser.xmlを読み込む
        /// </summary>
        /// <returns>true:読み込み成功 false:読み込み失敗</returns>
        private bool ApplyDefaultPreferenceFile()
        {
            // Follows the same steps as ApplyDefaultConfigFile, but for the default preference
            // file, and fills odDefaultAppliData.
            iDssLog_.Debug(cstrClassNameOptionManager,
                cstrMethodNameApplyDefaultPreferenceFile,
                cstrInfoMethodStart);

            if (!File.Exists(GetDefaultPreferenceFilePath()))
            {
                iDssLog_.Error(cstrClassNameOptionManager,
                    cstrMethodNameApplyDefaultPreferenceFile,
                    cstrErrorFileNotExists);
                return false;
            }
            OptionXml optxDefaultPref = new OptionXml(GetDefaultPreferenceFilePath());
            XmlDocument xdocDefaultPref = new XmlDocument();
            // A load failure leaves odDefaultAppliData untouched, so an instance built by an
            // earlier call stays in use.
            if (!optxDefaultPref.FileLoad(out xdocDefaultPref))
            {
                iDssLog_.Error(cstrClassNameOptionManager,
                    cstrMethodNameApplyDefaultPreferenceFile,
                    cstrErrorFailedFileLoad);
                return false;
            }

            // Only the first successful call creates the object; later calls only confirm that the
            // file still loads.
            if (odDefaultAppliData == null)
            {
                odDefaultAppliData = new OdDefaultAppliData(xdocDefaultPref);
            }

            iDssLog_.Debug(cstrClassNameOptionManager,
                cstrMethodNameApplyDefaultPreferenceFile,
                cstrInfoMethodEnd);
            return true;
        }

        /// <summary>
        /// レジストリから自機の管理タイプを取得する
        /// </summary>
        /// <param name="emSysMgt">システム管理種別</param>
        /// <returns>true:取得成功 false:取得失敗</returns>
        private bool GetSystemManagementType(out SystemManagementType emSysMgt)
        {
            iDssLog_.Debug(cstrClassNameOptionManager,
                cstrMethodNameGetSystemManagementType,
                cstrInfoMethodStart);
            // Set first so that every return leaves a defined value. A true return can still leave
            // None when no branch matches, for example install mode 3 with config mode 5.
            emSysMgt = SystemManagementType.None;

            try
            {
                // A missing key returns false without logging the method end.
                RegistryKey rkeyInstallState =
                    Registry.LocalMachine.OpenSubKey(cstrRegKeyDSSPlayerProInstall);
                if (rkeyInstallState == null)
                {
                    return false;
                }
                uint uiInstallMode;
                // GetValue returns null when the value is absent, and calling ToString on null
                // throws. The catch below then logs a fatal entry and returns false. Non-numeric
                // text fails TryParse and returns false without logging.
                if (!uint.TryParse(rkeyInstallState.GetValue(cstrRegValInstallMode).ToString(), out uiInstallMode))
                {
                    return false;
                }
                uint uiConfigManagementMode;
                if (!uint.TryParse(rkeyInstallState.GetValue(cstrRegValConfigManagementMode).ToString(), out uiConfigManagementMode))
                {
                    return false;
                }

                // Branch order matters: install mode 2 wins whatever the config mode is. Traced
                // cases: install 1 and config 10 give WorkgroupSystem; install 1 and config 0 give
                // StandaloneSystemIndividual; install 2 and config 1 give CentralSystem; install 0
                // and config 10 give None, and the method still returns true.
                if (uiInstallMode == 2)
                {
                    emSysMgt = SystemManagementType.CentralSystem;
                }
                else if ((uiInstallMode == 1) && (uiConfigManagementMode == 10))
                {
                    emSysMgt = SystemManagementType.WorkgroupSystem;
                }
                else if (uiConfigManagementMode == 0)
                {
                    emSysMgt = SystemManagementType.StandaloneSystemIndividual;
                }
                else if (uiConfigManagementMode == 1)
                {
                    emSysMgt = SystemManagementType.StandaloneSystemAllUser;
                }
			
                iDssLog_.Debug(cstrClassNameOptionManager,
                cstrMethodNameGetSystemManagementType,
                cstrInfoMethodEnd);
                return true;
            }
            catch (Exception)
            {
                iDssLog_.Fatal(cstrClassNameOptionManager,
                    cstrMethodNameGetSystemManagementType,
                    cstrFatalRegistry);
                return false;
            }
        }

        /// <summary>
        /// 自機のレジストリからMinozaDefault.xmlファイルのパスを取得する。
        /// </summary>
        /// <returns></returns>
        private string GetDefaultConfigFilePath()
        {
            iDssLog_.Debug(cstrClassNameOptionManager,
                cstrMethodNameGetDefaultConfigFilePath,
                cstrInfoMethodStart);

            try
            {
                RegistryKey rkeyDssPlayerPro = null;
                // The install key is chosen by emSysMode_, and typeMT has its own key here. Any
                // other mode leaves the key null, and the method returns an empty string.
                if (emSysMode_ == ModuleType.typeDM)
                {
                    rkeyDssPlayerPro = Registry.LocalMachine.OpenSubKey(cstrRegKeyDSSPlayerDictationModuleInstall);
                }
                else if (emSysMode_ == ModuleType.typeTM)
                {
                    rkeyDssPlayerPro = Registry.LocalMachine.OpenSubKey(cstrRegKeyDSSPlayerTranscriptionModuleInstall);
                }
                else if (emSysMode_ == ModuleType.typeMT)
                {
                    rkeyDssPlayerPro = Registry.LocalMachine.OpenSubKey(cstrRegKeySCPInstall);
                }
                if (rkeyDssPlayerPro == null)
                {
                    return string.Empty;
                }
                // A registry value that is not a string makes this cast throw, and the catch below
                // turns that into an empty string.
                string strInstallFolderPath = (string)rkeyDssPlayerPro.GetValue(cstrRegValPath);
                if (string.IsNullOrEmpty(strInstallFolderPath))
                {
                    return string.Empty;
                }

                // The result is the install folder, a backslash and cstrDefaultConfigFile; for
                // example "C:\App" gives "C:\App\" followed by the file name. Callers treat an
                // empty result as a missing file through File.Exists.
                StringBuilder strBuilder = new StringBuilder();
                strBuilder.Append(strInstallFolderPath);
                strBuilder.Append("\\");
                strBuilder.Append(cstrDefaultConfigFile);

                iDssLog_.Debug(cstrClassNameOptionManager,
                    cstrMethodNameGetDefaultConfigFilePath,
                    cstrInfoMethodEnd);
                return strBuilder.ToString();
            }
            catch (Exception)
            {
                iDssLog_.Fatal(cstrClassNameOptionManager,
                    cstrMethodNameGetDefaultConfigFilePath,
                    cstrFatalRegistry);

                return string.Empty;
            }
        }

        /// <summary>
        /// ユーザーローカルから設定ファイルのパスを取得する。
        /// </summary>
        /// <returns></returns>
        private string GetUserLocalConfigFilePath()
        {
            iDssLog_.Debug(cstrClassNameOptionManager,
                cstrMethodNameGetUserLocalConfigFilePath,
                cstrInfoMethodStart);
            try
            {
                //Minozaフォルダ取得
                StringBuilder strBuilder = new StringBuilder();
                // The base folder comes from GetMinozaProfileBasePath and is created if absent, so
                // merely computing this path can create a directory.
                strBuilder.Append(GetMinozaProfileBasePath(
                    cstrProfileLocationFolderName));

                if (!Directory.Exists(
                    strBuilder.ToString()))
                {
                    Directory.CreateDirectory(
                        strBuilder.ToString());
                }

                //ファイル名設定
                strBuilder.Append(
                    Environment.UserName);
                // The user name and cstrExtension are appended with no separator, so the base path
                // must supply its own trailing separator. Each user gets a file named after
                // Environment.UserName.
                strBuilder.Append(
                    cstrExtension);

                iDssLog_.Debug(cstrClassNameOptionManager,
                    cstrMethodNameGetUserLocalConfigFilePath,
                    cstrInfoMethodEnd);
                return strBuilder.ToString();
            }
            catch (Exception)
            {
                iDssLog_.Fatal(cstrClassNameOptionManager,
                    cstrMethodNameGetUserLocalConfigFilePath,
                    cstrFatalCfgAccess);
                return string.Empty;
            }
        }

        /// <summary>
        /// MinozaのローカルにMinozaフォルダがあるか確認し、
        /// PC毎のユーザー設定ファイルのパスを返却する。
        /// </summary>
        /// <returns></returns>
        private string GetAllUserLocalConfigFilePath()
        {
            iDssLog_.Debug(cstrClassNameOptionManager,
                cstrMethodNameGetAllUserLocalConfigFilePath,
                cstrInfoMethodStart);
            try
            {
                //Minozaフォルダ取得
                StringBuilder strBuilder = new StringBuilder();
                // cstrApplicationPath is appended directly to the common application data folder,
                // and the folder is created if missing.
                strBuilder.Append(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
                strBuilder.Append(cstrApplicationPath);
                if (!Directory.Exists(strBuilder.ToString()))
                {
                    Directory.CreateDirectory(strBuilder.ToString());
                }

                //ファイル名設定
                strBuilder.Append(Environment.MachineName);
                // The file name is the machine name plus cstrExtension, so all users on one
                // computer share this one file.
                strBuilder.Append(cstrExtension);

                iDssLog_.Debug(cstrClassNameOptionManager,
                    cstrMethodNameGetAllUserLocalConfigFilePath,
                    cstrInfoMethodEnd);
                return strBuilder.ToString();
            }
            catch (Exception)
            {
                iDssLog_.Fatal(cstrClassNameOptionManager,
                    cstrMethodNameGetAllUserLocalConfigFilePath,
                    cstrFatalCfgAccess);
                return string.Empty;
            }
        }
        /// <summary>
        /// カスタム設定ファイルのパスを返却する。
        /// </summary>
        /// <returns></returns>
        private string GetCustomConfigFilePath()
        {
            iDssLog_.Debug(cstrClassNameOptionManager,
                cstrMethodNameGetCustomConfigFilePath,
                cstrInfoMethodStart);

            try
            {
                RegistryKey rkeyDssPlayerPro;
                // Only typeDM reads the dictation-module key; every other mode, typeMT included,
                // reads the transcription-module key. GetDefaultConfigFilePath chooses
                // differently.
                if (emSysMode_ == ModuleType.typeDM)
                {
                    rkeyDssPlayerPro = Registry.LocalMachine.OpenSubKey(cstrRegKeyDSSPlayerDictationModuleInstall);
                }
                else
                {
                    rkeyDssPlayerPro = Registry.LocalMachine.OpenSubKey(cstrRegKeyDSSPlayerTranscriptionModuleInstall);
                }

                // If the key could not be opened, this call throws on the null key, and the catch
                // below returns an empty string.
                string strInstallFolderPath = (string)rkeyDssPlayerPro.GetValue(cstrRegValPath);
                if (string.IsNullOrEmpty(strInstallFolderPath))
                {
                    return string.Empty;
                }

                StringBuilder strBuilder = new StringBuilder();
                strBuilder.Append(strInstallFolderPath);
                strBuilder.Append("\\");
                strBuilder.Append(cstrCustomConfigFile);

                iDssLog_.Debug(cstrClassNameOptionManager,
                    cstrMethodNameGetCustomConfigFilePath,
                    cstrInfoMethodEnd);
                return strBuilder.ToString();
            }
            catch (Exception)
            {
                iDssLog_.Fatal(cstrClassNameOptionManager,
                    cstrMethodNameGetCustomConfigFilePath,
                    cstrFatalRegistry);
                return string.Empty;
            }
        }
        /// <summary>
        /// ユーザー設定ファイルのパスを返却する。
        /// </summary>
        /// <returns></returns>
        private string GetPreferenceFilePath()
        {
            iDssLog_.Debug(cstrClassNameOptionManager,
                cstrMethodNameGetPreferenceFilePath,
                cstrInfoMethodStart);

            try
            {
                // Uses the same base folder as GetUserLocalConfigFilePath, but with the fixed name
                // cstrPreferenceFile instead of a per-user or per-machine name.
                StringBuilder strBuilder = new StringBuilder();
                strBuilder.Append(GetMinozaProfileBasePath(
                    cstrProfileLocationFolderName));
                if (!Directory.Exists(
                    strBuilder.ToString()))
                {
                    Directory.CreateDirectory(
                        strBuilder.ToString());
                }
                strBuilder.Append(cstrPreferenceFile);

                iDssLog_.Debug(cstrClassNameOptionManager,
                    cstrMethodNameGetPreferenceFilePath,
                    cstrInfoMethodEnd);
                return strBuilder.ToString();
            }
            catch (Exception)
            {
                iDssLog_.Fatal(cstrClassNameOptionManager,
                    cstrMethodNameGetPreferenceFilePath,
                    cstrFatalPreferenceAccess);
                return string.Empty;
            }
        }

        /// <summary>
        /// デフォルトのユーザー設定ファイルのパスを返却する。
        /// </summary>
        /// <returns>デフォルトユーザー設定ファイルパス</returns>
        private string GetDefaultPreferenceFilePath()
        {
            iDssLog_.Debug(cstrClassNameOptionManager,
                cstrMethodNameGetDefaultPreferenceFilePath,
                cstrInfoMethodStart);
            try
            {
                RegistryKey rkeyDssPlayerPro;
                // Uses the same key choice as GetCustomConfigFilePath: typeDM takes the dictation
                // key and every other mode the transcription key.
                if (emSysMode_ == ModuleType.typeDM)
                {
                    rkeyDssPlayerPro = Registry.LocalMachine.OpenSubKey(cstrRegKeyDSSPlayerDictationModuleInstall);
                }
                else
                {
                    rkeyDssPlayerPro = Registry.LocalMachine.OpenSubKey(cstrRegKeyDSSPlayerTranscriptionModuleInstall);
                }
                string strInstallFolderPath = (string)rkeyDssPlayerPro.GetValue(cstrRegValPath);
                if (string.IsNullOrEmpty(strInstallFolderPath))
                {
                    return string.Empty;
                }

                StringBuilder strBuilder = new StringBuilder();
                strBuilder.Append(strInstallFolderPath);
                strBuilder.Append("\\");
                strBuilder.Append(cstrDefaultPreferenceFile);

                iDssLog_.Debug(cstrClassNameOptionManager,
                    cstrMethodNameGetDefaultPreferenceFilePath,
                    cstrInfoMethodEnd);
                return strBuilder.ToString();
            }
            catch (Exception)
            {
                // Any exception, including one from a key that could not be opened, makes the
                // method return an empty string.
                iDssLog_.Debug(cstrClassNameOptionManager,
                    cstrMethodNameGetDefaultPreferenceFilePath,
                    cstrFatalPreferenceAccess);
                return string.Empty;
            }
        }

        /// <summary>
        /// Asks the operating system to connect the given share, passing empty credentials and the
        /// interactive flag, so the user may be prompted. An empty path returns at once; a null
        /// path throws on Length.
        /// </summary>
        private void ShowLogin(string remotePath)
        {
            if (remotePath.Length == 0)
            {
                return;
            }
            // dwResult keeps the API's return code. CheckExistence judges the outcome by calling
            // Directory.Exists afterward.
            Int32 dwResult = 0;
            UInt32 dwFlags;
            UInt32 dwType;
            NETRESOURCE NetRes = new NETRESOURCE();
            Int32 cbBuffer = 64;
            // remoteNameには、たとえば、\\server\shareと指定する
            // remoteNameの最後が\のとき、エラーになるので、\を除去する
            dwType = 0x00000001;
            NetRes.dwType = dwType;
            NetRes.lpLocalName = null;
            NetRes.lpRemoteName = remotePath;
            if (remotePath[remotePath.Length - 1] == '\\')
            {
                NetRes.lpRemoteName = remotePath.Substring(0, remotePath.Length - 1);
            }
            NetRes.lpProvider = null;

            // cbBuffer sets both the buffer capacity and the size passed by reference, which the
            // API may update.
            StringBuilder lpBuffer = new StringBuilder(cbBuffer);
            dwFlags = 0x00000008; // CONNECT_INTERACTIVE

            dwResult = WNetUseConnection(
                IntPtr.Zero,       //ハンドルを取得しない
                ref NetRes,        //共有リソースオブジェクトへのポインタ
                 "",               //ユーザー名はNULL
                 "",               //パスワードはNULL
                dwFlags,           //接続オプション
                lpBuffer,          //戻りバッファ
                ref cbBuffer,      //バッファのサイズ
                out dwType);       //接続先のタイプを受け取るためのDWORD

        }

        /// <summary>
        /// Turns a path on a mapped drive into its UNC form. Any other input, and every failure,
        /// returns the input text unchanged; an empty input returns an empty string.
        /// </summary>
        private string GetUri(string remotePath)
        {
            if (remotePath.Length == 0)
            {
                return "";
            }
            // The builder starts as a copy of the input, so every early exit from the try block
            // returns the original path.
            StringBuilder remotePathUri = new StringBuilder(1024);//\\hostname\sharenameの形式。
            remotePathUri.Append(remotePath);
            try
            {
                // A UNC input such as "\\srv\share" gives a Uri with a host, so it skips the block
                // and comes back unchanged. A relative path throws UriFormatException, which the
                // catch logs.
                Uri uri = new Uri(remotePath);
                if (String.IsNullOrEmpty(uri.Host))
                {
                    //パスの先頭が「\\」なら""となる。
                    DriveInfo di = new DriveInfo(uri.LocalPath.Substring(0, 1));
                    // Only drives reported as NoRootDirectory are looked up. Ordinary local fixed
                    // drives keep their drive-letter path.
                    if (di.DriveType == DriveType.NoRootDirectory)
                    {
                        //DriveTypeが不明であれば、ネットワークドライブかリムーバブルドライブであると推定できる。
                        //UNC名を取得する。
                        UInt32 bufferLength = (UInt32)remotePathUri.Capacity;    //Uint32.MaxValueではエラーになる
                        // The first two characters, such as "Z:", are passed. The call writes the
                        // connection name into the builder's buffer, replacing the copied input.
                        WNetGetConnection(uri.LocalPath.Substring(0, 2), remotePathUri, ref bufferLength);
                        // Example: "Z:\profiles" with Z mapped to "\\srv\share" gives
                        // "\\srv\share" plus LocalPath from index 2, which is "\profiles", so the
                        // result is "\\srv\share\profiles".
                        if (remotePathUri.ToString().Substring(0, 2) == "\\\\")
                        {
                            //UNC名が取得できたなら、UNC名＋ディレクトリパスを結合する
                            remotePathUri.Append(uri.LocalPath.Substring(2, uri.LocalPath.Length - 2));
                        }
                        else
                        {
                            iDssLog_.Fatal(
                                cstrClassNameOptionManager,
                                "ShowLogin",
                                "WNetGetConnectionが失敗した。");
                            // When the lookup did not produce a name starting with two
                            // backslashes, the builder is reset to the original input.
                            remotePathUri.Remove(0, remotePathUri.Length);
                            remotePathUri.Append(remotePath);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                iDssLog_.Fatal(
                    cstrClassNameOptionManager,
                    "ShowLogin",
                    ex.Message);
            }
            return remotePathUri.ToString();
        }
        /// <summary>
        /// リポジトリパスがネットワークであるかを調べる
        /// </summary>
        /// <param name="strDirPath"></param>
        /// <returns></returns>
        private bool CheckPathIsUnc(string strDirPath)
        {

            // Null or empty returns false. Uri.IsUnc is true for forms like "\\srv\share" and
            // false for drive-letter paths.
            if (string.IsNullOrEmpty(strDirPath))
            {
                return false;
            }

            try
            {
                // Relative or malformed text is caught below and returns false. Exceptions of
                // other types are not caught and reach the caller.
                Uri uri = new Uri(strDirPath);
                return uri.IsUnc;
            }
            catch (ArgumentException)
            {
                return false;
            }
            catch (UriFormatException)
            {
                return false;
            }
        }
        /// <summary>
        /// Returns true with a UNC path, or false with uncPath set back to the input path.
        /// </summary>
        private bool GetUNCPath(string path, ref string uncPath)
        {
            if (CheckPathIsUnc(path))
            {
                uncPath = path;
                return true;
            }
            // For a non-UNC path, the first two characters are treated as a drive name such as
            // "Z:", so path needs at least two characters or Substring throws.
            StringBuilder lpLocalName = new StringBuilder(1024);
            UInt32 dwBufferSize = (UInt32)lpLocalName.Capacity;    //Uint32.MaxValueではエラーになる
            WNetGetConnection(path.Substring(0, 2), lpLocalName, ref dwBufferSize);
            if (CheckPathIsUnc(lpLocalName.ToString()))
            {
                // Trailing backslashes are trimmed and exactly one is added, so "\\srv\share"
                // becomes "\\srv\share\". Only the share root of the mapped drive is returned, and
                // the rest of the input path is dropped.
                uncPath = lpLocalName.ToString().TrimEnd('\\');
                uncPath += '\\';
                return true;
            }
            else
            {
                uncPath = path;
                return false;
            }
        }
        /// <summary>
        /// Returns false when the location cannot be reached. folderExist is only ever set to false
        /// here, never back to true. The caller reads it to tell a missing folder from an access
        /// error.
        /// </summary>
        private bool CheckExistence(string path)
        {
            // The DM and TM modes check a network share without prompting. Every other mode (the
            // else branch) may prompt a login and create the folder.
            if (emSysMode_ == ModuleType.typeDM || emSysMode_ == ModuleType.typeTM)
            {
                //省略されたパス名の場合はUNCパスを調べる
                if (IsNetwork(path))
                {
                    // Set by GetUNCPath. For a mapped drive it holds only the share root, while a
                    // UNC input keeps its full path.
                    string uncPath = String.Empty;
                    if (GetUNCPath(path, ref uncPath))
                    {
                        //ネットワークパスの中にダイレクトにプロファイルがあることを想定(下位のフォルダは想定しない)
                        //サーバ名から調べる
                        int serverNameEnd = uncPath.Substring(2).IndexOf('\\');
                        if (serverNameEnd < 0)
                        {
                            iDssLog_.Error(
                                cstrClassNameOptionManager,
                                cstrMethodNameCheckExistence,
                                cstrErrorNotAccess);
                            return false;
                        }
                        // Continuing the example, Substring(6) is "share\" and sharedNameEnd is 5.
                        // Without a trailing backslash, "share" gives no match, and the length 5
                        // is used instead.
                        int sharedNameEnd = uncPath.Substring(2 + serverNameEnd + 1).IndexOf('\\');
                        if (sharedNameEnd < 0)
                        {
                            // "\\srv\" leaves an empty remainder, so no share name exists, and
                            // this is an access failure.
                            string tmpPath = uncPath.Substring(2 + serverNameEnd + 1);
                            if (tmpPath.Length > 0)
                            {
                                sharedNameEnd = tmpPath.Length;
                            }
                            else
                            {
                                iDssLog_.Error(
                                cstrClassNameOptionManager,
                                cstrMethodNameCheckExistence,
                            								"Not Access2");
                                return false;
                            }
                        }
                        // The length is 2 + 3 + 5 + 1 = 11, which gives "\\srv\share". If the
                        // server and share cannot be reached, the method fails as an access error.
                        string uncServerShared = uncPath.Substring(0, 2 + serverNameEnd + sharedNameEnd + 1);
                        if (!Directory.Exists(uncServerShared))
                        {
                            iDssLog_.Error(
                                cstrClassNameOptionManager,
                                cstrMethodNameCheckExistence,
                             						"Not Access3");
                            //サーバ名 + 共有名の位置からアウトならアクセス系エラー
                            return false;
                        }
                        // The share is reachable but the folder is missing: folderExist becomes
                        // false, yet the method still returns true.
                        if (!Directory.Exists(uncPath))
                        {
                            folderExist = false;
                            iDssLog_.Error(
                                cstrClassNameOptionManager,
                                cstrMethodNameCheckExistence,
                                cstrErrorDirectoryNotExists);
                        }
                        return true;
                    }
                    else
                    {
                        iDssLog_.Error(
                                cstrClassNameOptionManager,
                                cstrMethodNameCheckExistence,
                            "Not Access4");
                        return false;
                    }
                }
                else
                {
                    // A path that is not on the network counts only as a missing folder;
                    // folderExist is cleared and false is returned.
                    if (!Directory.Exists(path))
                    {
                        folderExist = false;
                        iDssLog_.Error(
                                cstrClassNameOptionManager,
                                cstrMethodNameCheckExistence,
                            "directory not exists2");
                        return false;
                    }
                    return true;
                }
            }
            else
            {
                if (!Directory.Exists(path))
                {
                    bool DirectoryCreatable = false;


                    // The prompt is skipped while _bNotification is set, and it is shown at most
                    // once per instance because firstLogin gates it.
                    if (!_bNotification)
                    {
                        if (!firstLogin)
                        {
                            ShowLogin(path);
                            if (Directory.Exists(path))
                            {
                                DirectoryCreatable = true;
                            }
                            else
                            {
                                //作成できるかも???
                                try
                                {
                                    // If the folder is still missing after the login, creating it
                                    // is tried; any exception is swallowed and leaves
                                    // DirectoryCreatable false.
                                    Directory.CreateDirectory(path);
                                    DirectoryCreatable = true;
                                }
                                catch { }
                            }
                            // Set after the first attempt whatever the outcome, so later calls
                            // with a missing folder fail at once without prompting.
                            firstLogin = true;
                        }
                    }

                    if (!DirectoryCreatable)
                    {
                        iDssLog_.Error(
                            cstrClassNameOptionManager,
                            cstrMethodNameGetRepositoryConfigFilePath,
                            cstrErrorNotAccess);
                        return false;
                    }

                }
            }
            return true;
        }
        /// <summary>
        /// リポジトリ設定ファイルのパスを返却する。
        /// </summary>
        /// <returns></returns>
        private bool GetRepositoryConfigFilePath(string strTargetName, out string strRepositoryConfigPath)
        {
            iDssLog_.Debug(cstrClassNameOptionManager,
                cstrMethodNameGetRepositoryConfigFilePath,
                cstrInfoMethodStart);

            // Cleared first so early failures return an empty path. Several other failures set it
            // to the expected file path anyway, together with _emInitializeState, so the caller
            // knows where the file belongs.
            strRepositoryConfigPath = string.Empty;
            try
            {
                RegistryKey rkeyDssPlayerPro = null;

                try
                {
                    // The key is opened writable because the redirect step below writes to it. If
                    // that throws, the key is reopened read-only, and a later SetValue then fails
                    // into its catch.
                    rkeyDssPlayerPro = Registry.LocalMachine.OpenSubKey(cstrRegKeyDSSPlayerProInstallRepository, true);
                }
                catch
                {
                    rkeyDssPlayerPro = Registry.LocalMachine.OpenSubKey(cstrRegKeyDSSPlayerProInstallRepository);
                }
                // A key that could not be opened is null here, and the outer catch turns the
                // resulting exception into false.
                string strRepositoryFolderPath = (string)rkeyDssPlayerPro.GetValue(cstrRegValPath);

                if (string.IsNullOrEmpty(strRepositoryFolderPath))
                {
                    return false;
                }
                //ネットワークパスの場合はUNC名を取得する 省略形を想定
                strRepositoryFolderPath = GetUri(strRepositoryFolderPath);//戻り値で"\\サーバー名\共有名..."の様な文字列が戻ってくることを想定
                //以下、":\"は、リポジトリのパスと認識しない場合が存在するので、アクセス系のエラーは一本化する
                if (!CheckExistence(strRepositoryFolderPath))
                {
                    // folderExist is not reset in this method. It is still true on a plain access
                    // failure (retErrAccess) and false when CheckExistence found the folder
                    // missing (retNoFile).
                    if (folderExist)
                    {
                        _emInitializeState = Return.retErrAccess;
                    }
                    else
                    {
                        _emInitializeState = Return.retNoFile;
                    }
                    return false;
                }

                StringBuilder strBuilder = new StringBuilder(strRepositoryFolderPath);
                strBuilder.Append("\\");
                strBuilder.Append(cstrRedirectFile);

                // When the redirect file exists, its XPath node gives a new repository path. A
                // missing node makes InnerText throw, and the outer catch returns false.
                if (File.Exists(strBuilder.ToString()))
                {
                    // リダイレクトファイルの処理
                    XmlDocument xDocRepo = new XmlDocument();
                    XmlNode xnodeRepo;

                    xDocRepo.Load(strBuilder.ToString());
                    xnodeRepo = xDocRepo.SelectSingleNode(cstrNewRepositoryXPath);
                    string strNewRepositoryPath = xnodeRepo.InnerText;
                    if (string.IsNullOrEmpty(strNewRepositoryPath))
                    {
                        iDssLog_.Error(
                            cstrClassNameOptionManager,
                            cstrMethodNameGetRepositoryConfigFilePath,
                            cstrErrorInvalidstrNewRepositoryPath);
                        return false;
                    }
                    else
                    {
                        // リポジトリパスを書き換える
                        try
                        {
                            // The registry Path value is overwritten, the key is closed, and the
                            // lookup starts over. Each redirect hop repeats this, using the new
                            // location.
                            rkeyDssPlayerPro.SetValue(cstrRegValPath, strNewRepositoryPath);

                            rkeyDssPlayerPro.Close();
                            iDssLog_.Debug(cstrClassNameOptionManager,
                                cstrMethodNameGetRepositoryConfigFilePath,
                                cstrInfoMethodEnd);
                            return this.GetRepositoryConfigFilePath(strTargetName, out strRepositoryConfigPath);
                        }
                        catch
                        {
                            //書き換えられないんなら、起動できんじゃんね
                            //それこそエラー案件！
                            repositoryPathChangeSccess = false;
                            return false;
                        }
                    }
                }

                string strRepositoryStateFilePath = string.Empty;

                // ユーザー管理かグループ管理かを取得

                // サーバ上の「ユーザー管理/グループ管理フォルダ」
                if (_emUserManagementCategory == UserManagementCategory.Group)
                {
                    // グループ管理
                    strRepositoryStateFilePath= Path.Combine(strRepositoryFolderPath, cstrGroupProfilePath);
                }
                else
                {
                    // ユーザー管理
                    strRepositoryStateFilePath = Path.Combine(strRepositoryFolderPath, cstrUserProfilePath);
                }


                // Becomes false when the subfolder cannot be created. The short-circuit test below
                // then skips File.Exists and goes straight to the no-file path.
                bool bAccessRightCheck = true;
                if (!Directory.Exists(strRepositoryStateFilePath))
                {
                    try
                    {
                        Directory.CreateDirectory(strRepositoryStateFilePath);
                    }

                    catch
                    {
                        iDssLog_.Error(
                            cstrClassNameOptionManager,
                            cstrMethodNameGetRepositoryConfigFilePath,
                            cstrErrorFileIO);
                        repositoryWriteEnabled = false;
                        bAccessRightCheck = false;
                    }


                }
                // Example: target name "abc" gives the subfolder path joined with "abc" followed
                // by cstrExtension.
                string strRepositoryConfigFilePath = Path.Combine(strRepositoryStateFilePath, strTargetName + cstrExtension);
                StreamWriter sw;


                if (!bAccessRightCheck || !File.Exists(strRepositoryConfigFilePath))
                {
                    // リポジトリパスに格納されてるユーザ名に対応するユーザデータがないとき

                    if (bAccessRightCheck)
                    {

                        // A write probe: AccessRight.dat is created and deleted at once. It runs
                        // only when the subfolder exists but the profile file does not, and a
                        // failure clears repositoryWriteEnabled.
                        try
                        {
                            String strDatPath = Path.Combine(strRepositoryStateFilePath, "AccessRight.dat");
                            sw = File.CreateText(strDatPath);
                            sw.Close();
                            File.Delete(strDatPath);
                        }
                        catch
                        {
                            iDssLog_.Error(
                              cstrClassNameOptionManager,
                              cstrMethodNameGetRepositoryConfigFilePath,
                              cstrErrorFileIO);
                            repositoryWriteEnabled = false;
                        }
                    }

                    // Returns false with retNoFile and the expected path, so the caller can supply
                    // the profile from elsewhere.
                    _emInitializeState = Return.retNoFile;

                    strRepositoryConfigPath = strRepositoryConfigFilePath;   // ローカルから持ってくる前提

                    iDssLog_.Error(
                         cstrClassNameOptionManager,
                         cstrMethodNameGetRepositoryConfigFilePath,
                         cstrErrorFileNotExsistsConfigurationFile);

                    return false;
                }

                System.IO.FileAttributes fileAttributes;    /* ファイルの属性をフラグで管理しているので */

                try
                {
                    // Clearing ReadOnly lets the file be written later. Success sets
                    // repositoryWriteEnabled and failure clears it.
                    fileAttributes = File.GetAttributes(strRepositoryConfigFilePath);

                    /* ファイルの読み取り専用属性を外す */
                    fileAttributes = fileAttributes & ~System.IO.FileAttributes.ReadOnly;
                    File.SetAttributes(strRepositoryConfigFilePath, fileAttributes);
                    repositoryWriteEnabled = true;
                }
                catch
                {
                    iDssLog_.Error(
                        cstrClassNameOptionManager,
                        cstrMethodNameGetRepositoryConfigFilePath,
                        cstrErrorFileIO);
                    repositoryWriteEnabled = false;
                }

                //Remoteフォルダへの書き込み確認
                writeOpenFileSuccess = WriteCheck(strRepositoryConfigFilePath);
                if (!writeOpenFileSuccess)
                {
                    repositoryWriteEnabled = true;
                }

                XmlDocument xDOcRep = new XmlDocument();
                OptionXml optXmlRep = new OptionXml(strRepositoryConfigFilePath);
                // A repository profile that cannot be loaded is deleted and handled like a missing
                // one. If the delete throws, the outer catch returns false, and the out path is
                // still empty.
                if (!optXmlRep.FileLoad(out xDOcRep))
                {
                    iDssLog_.Error(
                         cstrClassNameOptionManager,
                         cstrMethodNameGetRepositoryConfigFilePath,
                	    		"Repository上のProfileが壊れていると判断し削除する");
                    File.Delete(strRepositoryConfigFilePath);

                    _emInitializeState = Return.retNoFile;
                    strRepositoryConfigPath = strRepositoryConfigFilePath;   // ローカルから持ってくる前提
                    return false;
                }

                XmlNode xnodeCheckUser;

                // DM checks the Author node and TM the Transcriptionist node. Any other mode
                // returns false with the out path still empty.
                if (emSysMode_ == ModuleType.typeDM)
                {
                    xnodeCheckUser = xDOcRep.SelectSingleNode("/Profile/IdInformation/Property/Author");
                }
                else if (emSysMode_ == ModuleType.typeTM)
                {
                    xnodeCheckUser = xDOcRep.SelectSingleNode("/Profile/IdInformation/Property/Transcriptionist");
                }
                else
                {
                    // 起こりえない。
                    return false;
                }

                // A missing node leaves xnodeCheckUser null, and this access then throws into the
                // outer catch.
                XmlAttribute xattrEnable = xnodeCheckUser.Attributes["enable"];
                if (xattrEnable == null)
                {
                    // 起こりえない場合
                    return false;
                }
                // Only the exact value "0" counts as disabled and gives retErrParam. Any other
                // value, including an empty one, passes on to success.
                if (String.Compare(xattrEnable.Value, "0") == 0)
                {
                    _emInitializeState = Return.retErrParam;
                    strRepositoryConfigPath = strRepositoryConfigFilePath;   // ローカルから持ってくる前提
                    return false;
                }

                // ユーザーが見つかれば、
                strRepositoryConfigPath = strRepositoryConfigFilePath;
                iDssLog_.Debug(cstrClassNameOptionManager,
                    cstrMethodNameGetRepositoryConfigFilePath,
                    cstrInfoMethodEnd);

                return true;



            }
            catch (Exception ex)
            {
                iDssLog_.Error(
                    cstrClassNameOptionManager,
                    cstrMethodNameGetRepositoryConfigFilePath,
                    cstrFatalRegistry,
                    ex);
                return false;
            }
        }
        /// <summary>
        /// リポジトリ設定ファイルをローカルのユーザー設定ファイルにコピー・マージする。
        /// </summary>
        /// <param name="strRepositoryConfigPath"></param>
        /// <returns></returns>
        private bool SelectRepositoryConfigFile(string strRepositoryConfigPath)
        {
            // Works with three files: the repository profile, the local user file, and a snapshot
            // at the local path plus cstrExtRepo. The snapshot holds an earlier copy of the
            // repository file. On success the active profile becomes the local file, marked as
            // Repository.
            iDssLog_.Debug(cstrClassNameOptionManager,
                cstrMethodNameSelectRepositoryConfigFile,
                cstrInfoMethodStart);

            try
            {
                // リポジトリファイルのコピー

                if (!File.Exists(GetUserLocalConfigFilePath() + cstrExtRepo))
                {
                    // The snapshot is copied only when absent, so an existing one keeps the
                    // earlier repository state. That older copy is what gets passed to
                    // MergeStartupProfile as the third document.
                    File.Copy(strRepositoryConfigPath, (GetUserLocalConfigFilePath() + cstrExtRepo), true);
                }
            }
            catch (Exception)
            {
                iDssLog_.Fatal(cstrClassNameOptionManager,
                    cstrMethodNameSelectRepositoryConfigFile,
                    cstrFatalFileCopy);
                return false;
            }

            // 通常環境の場合の処理

            if (!File.Exists(GetUserLocalConfigFilePath()))
            {
                try
                {
                    // Without a local file, it is seeded from the snapshot with no merge. This
                    // happens whatever _bNotification is.
                    File.Copy((GetUserLocalConfigFilePath() + cstrExtRepo), GetUserLocalConfigFilePath());
                }
                catch (Exception)
                {
                    iDssLog_.Fatal(cstrClassNameOptionManager,
                        cstrMethodNameSelectRepositoryConfigFile,
                        cstrFatalFileCopy);
                    return false;
                }
            }
            else
            {
                // 起動中はマージ処理を飛ばす
                if (!_bNotification)
                {

                    //リモートのプロファイル
                    XmlDocument xDocRepo = new XmlDocument();
                    //ローカルのプロファイル
                    XmlDocument xDocLocal = new XmlDocument();
                    //ローカルのリードオンリーのプロファイル
                    XmlDocument xDocLocalOld = new XmlDocument();

                    //リモートのプロファイルのリード
                    OptionXml optXmlRepo = new OptionXml(strRepositoryConfigPath);

                    //ローカルのプロファイルのリード
                    OptionXml optXmlLocal = new OptionXml(GetUserLocalConfigFilePath());
                    // This document loads the snapshot, not the current repository file.
                    OptionXml optXmllocalOld = new OptionXml(GetUserLocalConfigFilePath() + cstrExtRepo);

                    //プロファイルのロード処理
                    bool bSuccessLoadRepo = optXmlRepo.FileLoad(out xDocRepo);
                    bool bSuccessLoadLocal = optXmlLocal.FileLoad(out xDocLocal);
                    bool bSuccessLoadLocalOld = optXmllocalOld.FileLoad(out xDocLocalOld);

                    //プロフィールの読み込みに失敗した場合の処理
                    //リモートとローカルに矛盾が起きた場合
                    if (!bSuccessLoadRepo || !bSuccessLoadLocal || !bSuccessLoadLocalOld)
                    {
                        iDssLog_.Error(cstrClassNameOptionManager,
                            cstrMethodNameSelectRepositoryConfigFile,
                            cstrErrorFailedFileLoad);
                        return false;
                    }

                    //マージ処理
                    //前回起動時に変更したファイルを対象にマージ処理実施

                    //Idインフォーメーション項目についてリモートのデータをローカルにマージする
                    //すでにローカルと合わない場合は資格情報を削除して
                    //リモートの内容にする
                    bool bUpdatedLocal = false;
                    try
                    {                      
                        // MergeStartupProfile may change xDocLocal through ref and reports through
                        // bUpdatedLocal whether it did. Its false return and any exception both
                        // abort with false.
                        if (!MergeStartupProfile(ref xDocLocal, ref xDocRepo,
                                        															ref xDocLocalOld, out bUpdatedLocal))
                        {
                            iDssLog_.Error(
                                cstrClassNameOptionManager,
                                cstrMethodNameSelectRepositoryConfigFile,
                                						"MergeStartupProfile is failed");
                            return false;
                        }
                    }
                    catch(Exception eEx)
                    {
                        iDssLog_.Error(
                            cstrClassNameOptionManager,
                            cstrMethodNameSelectRepositoryConfigFile,
                            "XMLの起動時マージに失敗した",eEx);
                           return false;
                    }

                    // XML更新あり
                    if (bUpdatedLocal)
                    {
                        // The merged local document is written back only when the merge reports a
                        // change.
                        optXmlLocal.FileSave(xDocLocal);
                    }

                    // 上書きコピー処理
                    // InstallWizardからの情報を反映させるため
                    // ローカルプロファイルの概念を持っていないのでお終い。
                    try
                    {
                        // The snapshot is refreshed from the repository after the merge, so the
                        // next startup compares against this run's copy. A copy failure is logged,
                        // and the method still succeeds.
                        File.Copy(strRepositoryConfigPath, (GetUserLocalConfigFilePath() + cstrExtRepo), true);
                    }
                    catch (Exception)
                    {
                        iDssLog_.Fatal(cstrClassNameOptionManager,
                            cstrMethodNameSelectRepositoryConfigFile,
                            cstrFatalFileCopy);
                    }
                }
            }

            // 通常環境以降の処理
            // リポジトリパスが使用されるので、プロファイルパスをリポジトリパスに書き換える。

            _emUseConfigFile = UseConfigFile.Repository;
            // Even in Repository mode the active profile is the local user file, not the file in
            // the repository.
            strProfileName_ = GetUserLocalConfigFilePath();


            iDssLog_.Debug(cstrClassNameOptionManager,
                cstrMethodNameSelectRepositoryConfigFile,
                cstrInfoMethodEnd);


            return true;
        }


        /// <summary>
        /// ユーザーローカル設定ファイルをプロファイルとして設定する。
        /// </summary>
        /// <returns></returns>
        private bool SelectUserLocalConfigFile()
        {
            iDssLog_.Debug(cstrClassNameOptionManager,
                cstrMethodNameSelectUserLocalConfigFile,
                cstrInfoMethodStart);

            // Only an existing per-user file can be selected. The path is recomputed on each call,
            // which may create its folder.
            if (!File.Exists(GetUserLocalConfigFilePath()))
            {
                iDssLog_.Error(cstrClassNameOptionManager,
                    cstrMethodNameSelectUserLocalConfigFile,
                    cstrErrorFileNotExists);
                return false;
            }

            // Both fields are set only after the existence check passes, so a failure keeps the
            // previous selection.
            _emUseConfigFile = UseConfigFile.LoginUser;
            strProfileName_ = GetUserLocalConfigFilePath();

            iDssLog_.Debug(cstrClassNameOptionManager,
                cstrMethodNameSelectUserLocalConfigFile,
                cstrInfoMethodEnd);
            return true;
        }

        /// <summary>
        /// ローカル設定ファイルをプロファイルとして設定する。
        /// </summary>
        /// <returns></returns>
        private bool SelectAllUserLocalConfigFile()
        {
            iDssLog_.Debug(cstrClassNameOptionManager,
                cstrMethodNameSelectAllUserLocalConfigFile,
                cstrInfoMethodStart);

            // Only an existing per-machine file can be selected; on failure the current selection
            // is left unchanged.
            if (!File.Exists(GetAllUserLocalConfigFilePath()))
            {
                iDssLog_.Error(cstrClassNameOptionManager,
                    cstrMethodNameSelectAllUserLocalConfigFile,
                    cstrErrorFileNotExists);
                return false;
            }

            // ComputerName mode points the profile at the file shared by all users on this
            // machine.
            _emUseConfigFile = UseConfigFile.ComputerName;
            strProfileName_ = GetAllUserLocalConfigFilePath();

            iDssLog_.Debug(cstrClassNameOptionManager,
                cstrMethodNameSelectAllUserLocalConfigFile,
                cstrInfoMethodEnd);
            return true;
        }

        /// <summary>
        /// MinozaDefault.xmlファイルをコピーして
        /// ユーザー設定ファイルとして使用する。
        /// </summary>
        /// <param name="strConfigFilePath">選択ファイルパス</param>
        /// <returns>true:成功 false:失敗</returns>
        private bool SelectDefaultConfigFile(string strConfigFilePath)
        {
            iDssLog_.Debug(cstrClassNameOptionManager,
                cstrMethodNameSelectDefaultConfigFile,
                cstrInfoMethodStart);

            // The default path is looked up in the registry again here and again on the next line.
            if (!File.Exists(GetDefaultConfigFilePath()))
            {
                iDssLog_.Error(cstrClassNameOptionManager,
                    cstrMethodNameSelectDefaultConfigFile,
                    cstrErrorFileNotExists);
                return false;
            }

            try
            {
                // File.Copy does not overwrite here, so an existing target makes it throw, and the
                // method returns false without changing the selection.
                File.Copy(GetDefaultConfigFilePath(), strConfigFilePath);
            }
            catch (Exception)
            {
                iDssLog_.Fatal(cstrClassNameOptionManager,
                    cstrMethodNameSelectDefaultConfigFile,
                    cstrFatalFileCopy);
                return false;
            }
            // The copy at the caller's path becomes the active profile; the installed default file
            // itself is never opened for writing.
            _emUseConfigFile = UseConfigFile.Default;
            strProfileName_ = strConfigFilePath;

            iDssLog_.Debug(cstrClassNameOptionManager,
                cstrMethodNameSelectDefaultConfigFile,
                cstrInfoMethodEnd);
            return true;
        }

        #endregion
    }
}

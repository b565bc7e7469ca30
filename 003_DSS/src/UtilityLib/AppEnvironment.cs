/*
 * Reports facts about the running environment: the Windows version and service pack, the browser
 * version read from the registry, the component kind inferred from the executable name, the user
 * and machine names, registration details and shell folder paths. Version results are flag enums
 * built by OR-ing a base value with service pack and architecture bits. GetUserInformation reads
 * the registration details from the registry into four static fields, and each getter triggers
 * that read only while its own field is null. Failures mostly give Unknown values or empty strings
 * instead of throwing.
 */
using System;
using System.Text;

using System.Runtime.InteropServices;
using System.Security;
using System.IO;
using Microsoft.Win32;
using System.Windows.Forms;


namespace DSS.UtilityLib
{
    /// <summary>
    /// AppEnvironment クラスは、アプリケーションが実行している環境の取得や、
    /// 一部の公開フォルダのディレクトリを取得する処理、等を持っています。
    /// </summary>
    /// <remarks>
    /// 本ライブラリの関数を使用するには Win32.dll が必要です。
    /// なお、Win32.dllは、Win32のAPI (kernel32.dllやshell32.dll) の宣言部を記述し、ビルドしているだけです。
    /// </remarks>
    public class AppEnvironment
    {
        #region メンバ変数

        /// <summary>ユーザー情報-登録者</summary>
        private static string registerUserName;
        /// <summary>ユーザー情報-会社名</summary>
        private static string companyName;
        /// <summary>ライセンスキー</summary>
        private static string licenseKey;
        /// <summary>ソフトウェアバージョン</summary>
        private static string appVersion;

        #endregion

        /// <summary>
        /// 現在実行している OS のバージョンを取得します。
        /// 戻り値 - バージョン
        /// OSVersion.Windows2000
        /// OSVersion.Windows2000 | OSVersion.SP4 : Win2000SP4
        /// OSVersion.Windows2000 | OSVersion.SP4 | OSVersion.x64 : Win2000(IA64)SP4
        /// OSVersion.WindowsXP : WinXP
        /// OSVersion.WindowsXP | OSVersion.x64 : WinXP x64版
        /// OSVersion.WindowsXP | OSVersion.SP2 : WinXPSP2
        /// OSVersion.WindowsXP | OSVersion.SP2 | OSVersion.x64 : WinXP(IA64)SP2
        /// </summary>
        public static OSVersion GetOSVersion()
        {
            OSVERSIONINFOEX osvi = new OSVERSIONINFOEX();
            SYSTEM_INFO sysinfo = new SYSTEM_INFO();
            string szCompare = "";

            OSVersion version = OSVersion.Unknown;

            // The structure size must be set before GetVersionEx so the call knows which layout to
            // fill; the extended layout is what supplies wProductType and the service pack text.
            osvi.dwOSVersionInfoSize = (uint)Marshal.SizeOf(typeof(OSVERSIONINFOEX));

            // If either call throws, the exception is ignored and the switch below works with
            // whatever the fields hold at that point.
            try
            {
                // OSの詳細バージョンを取得
                if (Win32.GetVersionEx(ref osvi) == 0)
                {
                    // A zero return from GetVersionEx means failure, and Unknown is returned
                    // without decoding any platform.
                    return OSVersion.Unknown;
                }
                // CPUの情報を取得
                Win32.GetNativeSystemInfo(ref sysinfo);
            }
            catch (Exception)
            {
                // DSS内ではこの例外は起こらないので、Catch処理は無し
            }

            // Platforms outside the three handled cases leave version at Unknown.
            switch ((VER_PLATFORM)osvi.dwPlatformId)
            {
                case VER_PLATFORM.WIN32s: // 16till        
                    version = OSVersion.Windows31;
                    break;

                case VER_PLATFORM.WIN32_WINDOWS: // win9x till        
                    // For the 9x family, the second character of the CSD text serves as a release
                    // letter; shorter text leaves szCompare empty, which selects the base release.
                    if (osvi.szCSDVersion.Length >= 2)
                    {
                        szCompare = osvi.szCSDVersion.Substring(1, 1);
                    }
                    // For example, major 4 and minor 10 with letter A give Windows98SE, while
                    // major 4 and minor 0 with letter C give Windows95OSR25; minor numbers not
                    // listed here leave Unknown.
                    if (osvi.dwMajorVersion == 4 && osvi.dwMinorVersion == 0)
                    {
                        if (szCompare == "B")
                        {
                            version = OSVersion.Windows95OSR2;
                        }
                        else if (szCompare == "C")
                        {
                            version = OSVersion.Windows95OSR25;
                        }
                        else
                        {
                            version = OSVersion.Windows95;
                        }
                    }
                    else if (osvi.dwMajorVersion == 4 && osvi.dwMinorVersion == 10)
                    {
                        if (szCompare == "A" || szCompare == "B")
                        {
                            version = OSVersion.Windows98SE;
                        }
                        else
                        {
                            version = OSVersion.Windows98;
                        }
                    }
                    else if (osvi.dwMajorVersion == 4 && osvi.dwMinorVersion == 90)
                    {
                        version = OSVersion.WindowsMe;
                    }

                    break;

                case VER_PLATFORM.WIN32_NT: // nt50 + till        
                    // NT versions are ranked by major and minor number; for example 5.1 gives
                    // WindowsXP, and any 6.x version is split only by product type.
                    if (osvi.dwMajorVersion <= 3)
                    {
                        version = OSVersion.WindowsNT3;
                    }
                    else if (osvi.dwMajorVersion == 4)
                    {
                        version = OSVersion.WindowsNT4;
                    }
                    else if (osvi.dwMajorVersion == 5 && osvi.dwMinorVersion == 0)
                    {
                        version = OSVersion.Windows2000;
                    }
                    else if (osvi.dwMajorVersion == 5 && osvi.dwMinorVersion == 1)
                    {
                        version = OSVersion.WindowsXP;
                    }
                    else if (osvi.dwMajorVersion == 5 && osvi.dwMinorVersion == 2)
                    {
                        // For 5.2, the R2 metric is checked first. A workstation product on an
                        // AMD64 processor is then reported as the x64 XP edition, and anything
                        // else as the server release.
                        if (0 != Win32.GetSystemMetrics(SystemMetrics.SM_SERVERR2))
                        {
                            version = OSVersion.WindowsServer2003R2;
                        }
                        else if (osvi.wProductType == (byte)OSProductType.Workstation && sysinfo.wProcessorArchitecture == VER_PROCESSOR.AMD64)
                        {
                            version = OSVersion.WindowsXP | OSVersion.x64;
                        }
                        else
                        {
                            version = OSVersion.WindowsServer2003;
                        }
                    }
                    else if(osvi.dwMajorVersion == 6)
                    {
                        if(osvi.wProductType == (byte)OSProductType.Workstation)
                        {
                            version = OSVersion.WindowsVista;
                        }
                        else
                        {
                            version = OSVersion.WindowsServerLonghorn;
                        }
                    }

                    // Service Pack の設定
                    if (osvi.szCSDVersion.Length >= 14)
                    {
                        szCompare = osvi.szCSDVersion.Substring(0, 14);
                    }
                    // Only the first 14 characters of the CSD text are compared, so text beginning
                    // with "Service Pack 2" adds SP2. Shorter text leaves szCompare empty, and no
                    // service pack flag is added.
                    if (szCompare == "Service Pack 1")
                    {
                        version |= OSVersion.SP1;
                    }
                    else if (szCompare == "Service Pack 2")
                    {
                        version |= OSVersion.SP2;
                    }
                    else if (szCompare == "Service Pack 3")
                    {
                        version |= OSVersion.SP3;
                    }
                    else if (szCompare == "Service Pack 4")
                    {
                        version |= OSVersion.SP4;
                    }
                    else if (szCompare == "Service Pack 5")
                    {
                        version |= OSVersion.SP5;
                    }
                    else if (szCompare == "Service Pack 6")
                    {
                        version |= OSVersion.SP6;
                    }
                    else if (szCompare == "Service Pack 7")
                    {
                        version |= OSVersion.SP7;
                    }
                    else if (szCompare == "Service Pack 8")
                    {
                        version |= OSVersion.SP8;
                    }

                    // The x64 bit is OR-ed in for every NT version on an AMD64 processor, so a 6.0
                    // workstation on AMD64 gives WindowsVista plus x64. The XP x64 case above
                    // already carries this bit, so OR-ing it again changes nothing.
                    if (sysinfo.wProcessorArchitecture == VER_PROCESSOR.AMD64)
                    {
                        version |= OSVersion.x64;
                    }

                    break;
            }
            return version;
        }

        /// <summary>
        /// Internet Explorerのバージョンを取得します。
        /// 戻り値 - バージョン
        /// IEVersion.InternetExplorer6 : IE6
        /// IEVersion.InternetExplorer6 | IEVersion.SP1 : IE6SP1
        /// IEVersion.InternetExplorer6 | IEVersion.SP2 : IE6SP2
        /// </summary>
        public static IEVersion GetIEVersion()
        {
            string version = "";
            string build = "";

            IEVersion ret = IEVersion.Unknown;

            // The key is opened read-only under the local machine hive; if the key is missing,
            // both strings stay empty and the result is Unknown.
            RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Internet Explorer", false);

            if (key != null)
            {
                version = (string)key.GetValue("Version", "");
                build = (string)key.GetValue("Build", "");

                key.Close();
            }

            // Only version text longer than six characters is parsed. Shorter text falls through
            // to the Build check, where any build value marks the oldest release bucket.
            if (version.Length > 6)
            {
                // バージョンの値から内部バージョン・サービスパック番号を判別する
                int major = 0;    // バージョン（メジャー番号）
                int minor = 0;    // バージョン（マイナー番号）
                int release = 0;  // バージョン（リリース番号）
                int update = 0;   // バージョン（更新番号）
                // Fields are read in the order major.minor.release.update; for example
                // "6.0.2900.2180" gives major 6, minor 0, release 2900 and update 2180. With fewer
                // than three parts all stay zero, which lands in InternetExplorer3_pre.
                string[] strArray = version.Split('.');
                if (strArray.GetLength(0) >= 3)
                {
                    major = System.Convert.ToInt32(strArray[0]);
                    minor = System.Convert.ToInt32(strArray[1]);
                    release = System.Convert.ToInt32(strArray[2]);
                }
                if (strArray.GetLength(0) >= 4)
                {
                    update = System.Convert.ToInt32(strArray[3]);
                }

                // Major and minor numbers select the base release. The release number then picks a
                // service pack by testing thresholds from highest to lowest, so minor 72 with
                // release 3612 or more gives SP2 even though it also passes the SP1 test.
                if (major < 4 || (major == 4 && minor < 71))
                {
                    ret = IEVersion.InternetExplorer3_pre;
                }
                else if (major == 4 && minor == 71)
                {
                    ret = IEVersion.InternetExplorer4;
                }
                else if (major == 4 && minor == 72)
                {
                    ret = IEVersion.InternetExplorer401;
                    if (release >= 3612)
                    {
                        ret |= IEVersion.SP2;
                    }
                    else if (release >= 3110)
                    {
                        ret |= IEVersion.SP1;
                    }
                }
                else if (major == 5 && minor == 0)
                {
                    // Release numbers up to 2314, or exactly 2614, select InternetExplorer5, and
                    // all others select InternetExplorer501; the service pack is then chosen from
                    // the same release number.
                    if (release <= 2314 || release == 2614)
                    {
                        ret |= IEVersion.InternetExplorer5;
                    }
                    else
                    {
                        ret |= IEVersion.InternetExplorer501;
                    }

                    if (release >= 3700)
                    {
                        ret |= IEVersion.SP4;
                    }
                    else if (release >= 3502)
                    {
                        ret |= IEVersion.SP3;
                    }
                    else if (release >= 3314)
                    {
                        ret |= IEVersion.SP2;
                    }
                    else if (release >= 3103)
                    {
                        ret |= IEVersion.SP1;
                    }
                }
                else if (major == 5 && minor == 50)
                {
                    ret = IEVersion.InternetExplorer55;
                    if (release >= 4807)
                    {
                        ret |= IEVersion.SP2;
                    }
                    else if (release >= 4522)
                    {
                        ret |= IEVersion.SP1;
                    }
                }
                else if (major == 6)
                {
                    ret = IEVersion.InternetExplorer6;
                    // SP2 needs release 2900 with update 2180 or above, or release 3790 or above
                    // with update 3959 or above. For example 6.0.2900.2180 and 6.0.3790.3959 give
                    // SP2.
                    if ((release == 2900 && update >= 2180) || (release >= 3790 && update >= 3959))
                    {
                        ret |= IEVersion.SP2;
                    }
                    else if (release >= 2800)
                    {
                        // Any other release from 2800 up, such as 6.0.2800.1106, counts as SP1;
                        // below 2800 no service pack flag is added.
                        ret |= IEVersion.SP1;
                    }
                }
                else if (major == 7)
                {
                    ret = IEVersion.InternetExplorer7;
                }
                else if (major > 7)
                {
                    // Any major number above 7 is reported as a single later bucket.
                    ret = IEVersion.InternetExplorer7_later;
                }
            }
            else if (build.Length > 0)
            {
                // バージョン情報が取得できず、Build情報しか取得できないとき
                ret = IEVersion.InternetExplorer3_pre;
            }

            return ret;
        }

        /// <summary>
        /// プロセスの実行モジュール名から、コンポーネントの種別を判定します。
        /// 戻り値 - 種別
        /// ComponentType.PlaybackControl : 再生コントロール
        /// ComponentType.TranscriptionModule : Transcription Module
        /// ComponentType.DictationModule : Dictation Module
        /// ComponentType.Notification : Notification
        /// ComponentType.Unknown : 判定不能の場合
        /// </summary>
        public static ComponentType GetComponentType()
        {
            ComponentType type = ComponentType.Unknown;

            // 実行中の実行モジュール名を取得
            String exeName = Path.GetFileName(Application.ExecutablePath);

            // プログラムの名前から種別を判定する
            String component = exeName.Substring(0, Math.Min(4, exeName.Length)).ToLower();
            // Up to four leading characters of the file name are lower-cased and compared, so a
            // name such as Dictation.exe gives DictationModule; names with any other prefix stay
            // Unknown.
            if (component == "play")
            {
                type = ComponentType.PlaybackControl;
            }
            else if (component == "tran")
            {
                type = ComponentType.TranscriptionModule;
            }
            else if (component == "dict")
            {
                type = ComponentType.DictationModule;
            }
            else if (component == "noti")
            {
                type = ComponentType.Notification;
            }

            return type;
        }

        /// <summary>
        /// 現在ログオンしているユーザーの名前を返します。
        /// 戻り値 - ユーザー名
        /// </summary>
        public static string GetUserName()
        {
            return System.Environment.UserName;
        }

        /// <summary>
        /// アプリケーションを実行しているマシン名を返します。
        /// 戻り値 - マシン名
        /// </summary>
        public static string GetMachineName()
        {
            string name = System.Environment.MachineName;
            // Callers can rely on upper case only; for example pc01 is returned as PC01.
            return name.ToUpper(); // 大文字が返ってくるときと小文字が返ってくるときがあるので。
        }

        /// <summary>
        /// ユーザー情報のインストール時に登録されたユーザー名を返します。
        /// 戻り値 - ユーザー名
        /// </summary>
        public static string GetRegisterName()
        {
            // The null check makes the registry read lazy: the first call to any of the four
            // getters fills all four fields, and later calls return the stored values without
            // reading the registry again.
            if (registerUserName == null)
            {
                GetUserInformation();
            }
            return registerUserName;
        }

        /// <summary>
        /// ユーザー情報のインストール時に登録された会社名を返します。
        /// 戻り値 - 会社名
        /// </summary>
        public static string GetCompanyName()
        {
            if (companyName == null)
            {
                GetUserInformation();
            }
            return companyName;
        }

        /// <summary>
        /// インストール時に登録されたライセンスキーを返します。
        /// 戻り値 - ライセンスキー文字列
        /// </summary>
        public static string GetLicenseKey()
        {
            if (licenseKey == null)
            {
                GetUserInformation();
            }
            return licenseKey;
        }

        /// <summary>
        /// インストールされているソフトウェアバージョンを返します
        /// 戻り値 - ソフトウェアバージョン
        /// </summary>
        public static string GetApplicationVersion()
        {
            if (appVersion == null)
            {
                GetUserInformation();
            }
            return appVersion;
        }

        /// <summary>
        /// 指定したフォルダのパスを取得します。
        /// 引数 - フォルダのシェルパス定数
        /// 戻り値 - フォルダの物理パス
        /// </summary>
        public static string GetFolderPath(SpecialFolderEx folder)
        {
            string path = string.Empty;
            try
            {
                // The 280-character buffer is larger than the 260-character MAX_PATH that
                // SHGetFolderPath expects as a minimum.
                StringBuilder sb = new StringBuilder(280);
                // MinozaShared フォルダは特別な処理をします
                if (folder == SpecialFolderEx.MinozaShared)
                {
                    // Common Files (x86) もしくは Common Files
                    if (Win32.SHGetFolderPath(IntPtr.Zero, 44, IntPtr.Zero, 0, sb) == 0 ||
                        Win32.SHGetFolderPath(IntPtr.Zero, 43, IntPtr.Zero, 0, sb) == 0)
                    {
                        // Because the || short-circuits, the second folder ID is tried only when
                        // the first call fails, and the shared subfolder name is appended to
                        // whichever base path was found.
                        path = Path.Combine(sb.ToString(), "Minoza Shared");
                    }
                }
                // 通常のフォルダはそのまま呼び出して返します
                else if (Win32.SHGetFolderPath(IntPtr.Zero, (int)folder, IntPtr.Zero, 0, sb) == 0)
                {
                    // The enum value is passed directly as the shell folder ID, so members other
                    // than the shared-folder one must match shell folder constants.
                    path = sb.ToString();
                }
            }
            catch (Exception)
            {
            }
            // An empty string signals failure, whether from a nonzero shell result or from an
            // exception that was caught and ignored.
            return path;
        }

        /// <summary>
        /// ユーザー情報をローカルマシンのレジストリから取得し、メンバ変数に格納します。
        /// </summary>
        private static void GetUserInformation()
        {
            // All four fields are reset to empty before reading, so a missing key or an exception
            // leaves empty strings rather than null, and the getters do not retry.
            registerUserName = string.Empty;
            companyName = string.Empty;
            licenseKey = string.Empty;
            appVersion = string.Empty;

            try
            {
                // 実行中の実行モジュール名を取得
                String exeName = Path.GetFileName(Application.ExecutablePath);
                // キーを設定
                String key = @"SOFTWARE\Minoza\DSSPlayerPro\Dictation Module\Install";
                String info = @"SOFTWARE\Minoza\DSSPlayerPro\Dictation Module\Install\UserInformation";

                // Transcription Module の場合
                if (exeName.ToLower().Substring(0, 3) == "tra")
                {
                    // A lower-cased name beginning with "tra" switches both paths to the
                    // transcription keys, and any other name keeps the dictation defaults. A name
                    // shorter than three characters makes Substring throw, and the catch turns
                    // that into empty results.
                    key = @"SOFTWARE\Minoza\DSSPlayerPro\Transcription Module\Install";
                    info = @"SOFTWARE\Minoza\DSSPlayerPro\Transcription Module\Install\UserInformation";
                }
                
                RegistryKey regKey;
                // The install key supplies the license key and version, and the nested
                // user-information key below supplies the company and user names. Each key is read
                // on its own, so one can be present without the other.
                regKey = Registry.LocalMachine.OpenSubKey(key);
                if (regKey != null)
                {
                    licenseKey = (string)regKey.GetValue("LicenseKey", string.Empty);
                    appVersion = (string)regKey.GetValue("Version", "");
                    regKey.Close();
                }

                regKey = Registry.LocalMachine.OpenSubKey(info);
                if (regKey != null)
                {
                    companyName = (string)regKey.GetValue("CompanyName", string.Empty);
                    registerUserName = (string)regKey.GetValue("UserName", string.Empty);
                    regKey.Close();
                }
            }
            catch (Exception)
            {
                //Exceptionに関しては無視
            }
        }
    }
}

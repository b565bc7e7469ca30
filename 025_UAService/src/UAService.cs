/*
 * Holds the service's shared constants and its lazily resolved network settings as static members.
 * The settings come from two sources. The local machine supplies its name, its first IPv4 address
 * and a free TCP port found by briefly listening. The registry under HKEY_LOCAL_MACHINE supplies
 * the license server address and port, with a fallback to a local address or port 80. Resolved
 * values are cached in static fields whose unset markers are string.Empty, null or -1, and
 * ClearLMInfo returns the server pair to unset. Most failures are logged through ApplicationLog
 * and replaced by a fallback instead of being thrown.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Microsoft.Win32;

namespace UAService
{
    /// <summary>
    /// Holds one account's name, module and status as plain strings.
    /// </summary>
    public struct AccountInfoStruct
    {
        public string AccountName;
        public string ModuleName;
        public string Status;
        // ===== デフォルトコンストラクタ =====
        // ===== デフォルトコンストラクタ =====
        public AccountInfoStruct(string strInitValue)
        {
            // Every field gets the same value, so new AccountInfoStruct(string.Empty) gives three
            // empty strings, while the parameterless default leaves all three null.
            this.AccountName = strInitValue;
            this.ModuleName = strInitValue;
            this.Status = strInitValue;
        }
    }

    static class UAService
    {
        #region 定数
        // ===== 基本値 =====
        // ===== 基本値 =====
        public const string cACCOUNT_LIVE = "01";   // アカウント起動
        /// <summary>
        /// Status and license codes are two-character strings that overlap: cACCOUNT_DEAD and
        /// cLICENSE_NG are both "10", and cACCOUNT_UNKNOWN and cLICENSE_OK are both "00". A code is
        /// therefore meaningful only when you know which field it came from.
        /// </summary>
        public const string cACCOUNT_DEAD = "10";
        public const string cACCOUNT_UNKNOWN = "00";    // アカウント不明
        public const string cDICTATION_MODULE = "Dictation Module";
        public const string cTRANSCRIPTION_MODULE = "Transcription Module";
        public const string cLICENSE_OK = "00";  // ライセンス取得
        public const string cLICENSE_NG = "10";  // ライセンス取得失敗
        public const string cLICNESE_NONREGISTERED = "30";  // ライセンス非登録
        /// <summary>
        /// Marks a port or cycle time as not yet resolved; each getter below tests for -1 before
        /// filling its field.
        /// </summary>
        private const int cNONE_SETUP_VALUE = -1;

        // ===== ロガー用メッセージ =====
        // ===== ロガー用メッセージ =====
        public const string cLOG_START_MSG = "Start";
        public const string cLOG_STOP_MSG = "Stop";
        /// <summary>
        /// The error and info templates take two String.Format arguments, the Sended, Received and
        /// Bad result templates take one, and the rest are used as is.
        /// </summary>
        public const string cLOG_ERROR_MSG = "Error:{0}\n\n{1}";
        public const string cLOG_INFO_MSG = "Information:{0}\n\n{1}";
        public const string cLOG_SEND_REG_MSG = "SEND_REG_ACCOUNT Sended\n\n{0}";
        public const string cLOG_BAD_RESULT_MSG = "Bad result received\n\n{0}";
        public const string cLOG_SEND_GET_LM_STATE_MSG = "GET_LM_STATE Sended\n\n{0}";
        public const string cLOG_RECV_GET_LM_STATE_MSG = "GET_LM_STATE Received\n\n{0}";
        public const string cLOG_ACCESS_CHECK_MSG = "Access Check";
        public const string cLOG_HTTP_CONNECT_ERR = "Connection error";
        public const string cLOG_HTTP_LISTEN_ERR = "Listener error";
        public const string cLOG_HTTP_SEND_ERR = "Send error";
        public const string cLOG_HTTP_RECV_ERR = "Receive error";
        public const string cLOG_ACCOUNT_NONE = "Demand account none\n";
        public const string cLOG_HTTP_RECV_FORMAT_ERR = "Receive message error\n";
        public const string cLOG_PIPE_RECV_FORMAT_ERR = "Receive message error\n";
        public const string _cLOG_REGIST_READ_ERR = "Registry Read Error";
        public const string _cLOG_CLASS_UA_SERVICE = "UAService";
        public const string _cLOG_IP_ADDRESS_GET_ERR = "IPAddress Get Error";

        #endregion

        #region メンバー変数

        // ===== レジストリ関連 =====
        // ===== レジストリ関連 =====
        public static string _cRegPath = @"SOFTWARE\MINOZA\DSSPlayerPro\Install\LicenseManager";
        /// <summary>
        /// Value names looked up under _cRegPath in HKEY_LOCAL_MACHINE; LMIPAddress reads Address
        /// and LMPort reads Port.
        /// </summary>
        public static string _cRegKeyServerName = "Address";
        public static string _cRegKeyServerPort = "Port";
        public static string _cRegKeyUpdateTime = "UpdateTime";

        // ===== static =====
        // ===== static =====
        private static string _strMyComputerName = string.Empty;
        private static string _strMyIPAddress = string.Empty;
        private static int _intMyPortNo = cNONE_SETUP_VALUE;
        private static string _strLMIPAddress = string.Empty;
        private static int _intLMPortNo = cNONE_SETUP_VALUE;
        private static int _intInsideAccessManagerCycleTime = cNONE_SETUP_VALUE;
        private static int _intAccountManagerCycleTime = cNONE_SETUP_VALUE;
        private static int _intLMQueryManagerCycleTime = cNONE_SETUP_VALUE;

        #endregion

        #region メソッド
        // ===== レジストリからの情報取得 =====
        // ===== レジストリからの情報取得 =====
        private static string GetRegValue(string strPathName, string strKeyName)
        {
            string strReturn = null;

            try
            {
                RegistryKey rkLmRegEntry = Registry.LocalMachine.OpenSubKey(strPathName);
                if (rkLmRegEntry != null)
                {
                    if (rkLmRegEntry.GetValue(strKeyName) != null)
                        strReturn = rkLmRegEntry.GetValue(strKeyName).ToString();
                    rkLmRegEntry.Close();
                }
            }
            catch (System.Security.SecurityException)
            {
                ApplicationLog.Error(_cLOG_CLASS_UA_SERVICE, _cLOG_REGIST_READ_ERR);
                return strReturn;
            }

            return strReturn;

        }

        #endregion

        #region プロパティ

        // ===== ComputerName =====
        // ===== ComputerName =====
        public static string ComputerName
        {
            // Cached after the first read of Environment.MachineName.
            get
            {
                if (string.IsNullOrEmpty(_strMyComputerName))
                {
                    _strMyComputerName = System.Environment.MachineName;
                }
                return _strMyComputerName;
            }
        }

        // ===== IPAddress =====
        // ===== IPAddress =====
        public static string IPAddress
        {
            // Resolves the computer name on every get and keeps the first IPv4 address in DNS
            // order, skipping IPv6 entries. bolErrorFlg becomes true only when such an address is
            // found. If none is found, an error is logged and the last stored address is returned,
            // which is empty before any success. Exceptions from Dns are not caught here.
            get
            {
                bool bolErrorFlg = false;
                System.Net.IPAddress[] addresses = System.Net.Dns.GetHostAddresses(UAService.ComputerName);
                foreach (System.Net.IPAddress address in addresses)
                {
                    if (address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        _strMyIPAddress = address.ToString();
                        bolErrorFlg = true;
                        break;
                    }
                }
                if (bolErrorFlg == false)
                {
                    ApplicationLog.Error(_cLOG_CLASS_UA_SERVICE, _cLOG_IP_ADDRESS_GET_ERR);
                }

                return _strMyIPAddress;
            }
        }

        // ===== Port =====
        // ===== Port =====
        public static int Port
        {
            get
            {
                // Runs once per process. A TcpListener bound to the local IPv4 address with port 0
                // lets the OS assign an unused port, which is read back before the listener is
                // stopped. Example: if the OS assigns 50123, Port returns 50123 from then on; if
                // IPAddress is empty or Start throws, the value stays 80.
                if (_intMyPortNo == cNONE_SETUP_VALUE)
                {
                    // Set before probing, so any failure below still leaves a usable value and the
                    // field never goes back to -1.
                    _intMyPortNo = 80;

                    string strIPAddress = UAService.IPAddress;

                    if (string.IsNullOrEmpty(strIPAddress) == false)
                    {
                        IPEndPoint LocalEP = new IPEndPoint(System.Net.IPAddress.Parse(strIPAddress), 0);
                        if (LocalEP != null)
                        {
                            TcpListener TcpLister = new TcpListener(LocalEP);
                            if (TcpLister != null)
                            {
                                try
                                {
                                    TcpLister.Start();
                                    _intMyPortNo = ((IPEndPoint)TcpLister.LocalEndpoint).Port;

                                    // リスナの終了
                                    TcpLister.Stop();
                                }
                                catch (Exception)
                                {
                                    ApplicationLog.Error(_cLOG_CLASS_UA_SERVICE, cLOG_HTTP_LISTEN_ERR);
                                }
                            }
                        }
                    }

                }
                return _intMyPortNo;
            }
        }

        public static string LMIPAddress
        {
            get
            {
                // Reads the server address from the registry Address value. If that is missing or
                // empty, it falls back to this machine's first IPv4 address and logs the new
                // address at Info level. A found address is cached until ClearLMInfo. If both
                // sources fail, the field stays null or empty, an error is logged, and the lookup
                // runs again on the next get.
                if (string.IsNullOrEmpty(_strLMIPAddress))
                {
                    _strLMIPAddress = GetRegValue(_cRegPath, _cRegKeyServerName);

                    if ( string.IsNullOrEmpty(_strLMIPAddress))
                    {
                        bool bolErrorFlg = false;
                        System.Net.IPAddress[] addresses = System.Net.Dns.GetHostAddresses(Environment.MachineName);
                        foreach (System.Net.IPAddress address in addresses)
                        {
                            if (address.AddressFamily == AddressFamily.InterNetwork)
                            {
                                _strLMIPAddress = address.ToString();
                                bolErrorFlg = true;
                                break;
                            }
                        }

                        if (bolErrorFlg == false)
                        {
                            ApplicationLog.Error(_cLOG_CLASS_UA_SERVICE, _cLOG_IP_ADDRESS_GET_ERR);
                        }
                        else
                        {
                            ApplicationLog.Info(_cLOG_CLASS_UA_SERVICE, String.Format("IPAddress Get Error. New Address is {0}.",_strLMIPAddress));
                        }
                    }
                }

                return _strLMIPAddress;
            }
        }

        public static int LMPort
        {
            get
            {
                string strPortNo;

                // Reads and parses the Port value once. A missing value falls back to 80 with an
                // Error_01 info log, and unparsable text falls back to 80 with Error_02. Example:
                // "8080" gives 8080 and "abc" gives 80. A stored "-1" parses but equals the unset
                // marker, so the registry is read again on the next get.
                if ( _intLMPortNo == cNONE_SETUP_VALUE )
                {
                    strPortNo = GetRegValue(_cRegPath, _cRegKeyServerPort);

                    if ( string.IsNullOrEmpty(strPortNo) )
                    {
                        _intLMPortNo = 80;
                        ApplicationLog.Info(_cLOG_CLASS_UA_SERVICE, "LMPort Get Error_01.");
                    }
                    else
                    {
                        if ( int.TryParse( strPortNo, out _intLMPortNo) == false ) 
                        {
                            _intLMPortNo = 80;
                            ApplicationLog.Info(_cLOG_CLASS_UA_SERVICE, "LMPort Get Error_02.");
                        }
                    }

                }

                return _intLMPortNo;

            }
        }

        /// <summary>
        /// Returns both server fields to their unset markers, so the next LMIPAddress and LMPort
        /// gets read the registry again.
        /// </summary>
        public static void ClearLMInfo()
        {
            _strLMIPAddress = string.Empty;
            _intLMPortNo = cNONE_SETUP_VALUE;
        }


        /// <summary>
        /// InsideAccessMneger 用 CycleTime
        /// </summary>
        public static int InsideAccessManagerCycleTime
        {
            // All three cycle-time getters fill in 100 on first read. The backing fields are
            // private and nothing in this class assigns another value, so each getter returns 100.
            get
            {
                if ( _intInsideAccessManagerCycleTime == cNONE_SETUP_VALUE ) 
                {
                    _intInsideAccessManagerCycleTime = 100;
                }

                return _intInsideAccessManagerCycleTime;
            }
        }

        /// <summary>
        /// AccountMneger 用 CycleTime
        /// </summary>
        public static int AccountManagerCycleTime
        {
            get
            {
                if (_intAccountManagerCycleTime == cNONE_SETUP_VALUE)
                {
                    _intAccountManagerCycleTime = 100;
                }

                return _intAccountManagerCycleTime;
            }
        }

        /// <summary>
        /// LMQueryMneger 用 CycleTime
        /// </summary>
        public static int LMQueryManagerCycleTime
        {
            get
            {
                if (_intLMQueryManagerCycleTime == cNONE_SETUP_VALUE)
                {
                    _intLMQueryManagerCycleTime = 100;
                }

                return _intLMQueryManagerCycleTime;
            }
        }


        #endregion
    }
}

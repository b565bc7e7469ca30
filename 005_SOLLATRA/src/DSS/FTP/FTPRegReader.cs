/*
 * Reads the FTP retry interval and retry count from a per-user registry key, each read falling
 * back to a fixed default when the key or value can't be used.
 */
namespace DSS.FTP
{
    class FTPRegReader
    {
        private const string cReg = @"SOFTWARE\Minoza\DSSPlayerPro\TransferSetting\FTPSetting";
        private const string cIntervalReg = "RetryInterval";
        private const string cTimesReg = "RetryTimes";
        /// <summary>
        /// Registryから、リトライの間隔を得る。
        /// 値がなかったら100を返す。(LONG_DEFAULT)
        /// </summary>
        public static int GetInterval()
        {
            int lLONG_DEFAULT = 100;

            try
            {
                Microsoft.Win32.RegistryKey lRegistryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(cReg, false);
                // A missing value makes GetValue return null and the int unbox throws, as does a
                // value stored as a non-DWORD type; the empty catch then keeps the default already
                // held in the local.
                if (lRegistryKey != null)
                    lLONG_DEFAULT = (int)lRegistryKey.GetValue(cIntervalReg);
            }
            catch { }


            return lLONG_DEFAULT;
        }

        /// <summary>
        /// Registryから、リトライ回数を得る。
        /// 値がなかったら20を返す。(LONG_DEFAULT)
        /// </summary>
        public static int GetTimes()
        {
            int lLONG_DEFAULT = 20;

            try
            {
                Microsoft.Win32.RegistryKey lRegistryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(cReg, false);
                if (lRegistryKey != null)
                    lLONG_DEFAULT = (int)lRegistryKey.GetValue(cTimesReg);
            }
            catch { }

            return lLONG_DEFAULT;
        }
    }
}

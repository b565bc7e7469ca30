/*
 * Static helpers that read one named value from a key under HKEY_CURRENT_USER or
 * HKEY_LOCAL_MACHINE as a string or byte array, plus a hex formatter for byte arrays. The readers
 * return null for empty arguments, for other RegType values, and for any exception during open or
 * read, and they close any key they opened.
 */
using System;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Text;
using DSS.DSSLogger.Diagnosis;



namespace DSS.RegCodecFilterTool.Utility
{
    class RegistryAccessor
    {
        public static string GetRegistryString(RegType hKey, string keyName, string valueName)
        {
            string result = null;
            if (String.IsNullOrEmpty(keyName) || String.IsNullOrEmpty(valueName))
            {
                return null;
            }
            RegistryKey regKey = null;
            try
            {
                // Only these two hives are supported; any other RegType returns null before a key
                // is opened.
                if (hKey == RegType.HKEY_CURRENT_USER)
                {
                    regKey = Registry.CurrentUser.OpenSubKey(keyName);
                }
                else if (hKey == RegType.HKEY_LOCAL_MACHINE)
                {
                    regKey = Registry.LocalMachine.OpenSubKey(keyName);
                }
                else
                {
                    return null;
                }
                // The cast throws for values not read back as a string, such as DWORD, and the
                // catch turns that into null. A value that does not exist also yields null.
                result = ((string)regKey.GetValue(valueName));
            }
            catch
            {
                result = null;
            }
            finally
            {
                if (regKey != null) { regKey.Close(); }
            }
            return result;
        }

        public static byte[] GetRegistryBinary(RegType hKey, string keyName, string valueName)
        {
            if (String.IsNullOrEmpty(keyName) || String.IsNullOrEmpty(valueName))
            {
                return null;
            }
            RegistryKey regKey = null;
            try
            {
                if (hKey == RegType.HKEY_CURRENT_USER)
                {
                    regKey = Registry.CurrentUser.OpenSubKey(keyName);
                }
                else if (hKey == RegType.HKEY_LOCAL_MACHINE)
                {
                    regKey = Registry.LocalMachine.OpenSubKey(keyName);
                }
                else
                {
                    return null;
                }
                // Same shape as the string reader: a non-binary value makes the cast throw, and
                // null is returned.
                byte[] bytes = (byte[])regKey.GetValue(valueName);
                return bytes;
            }
            catch
            {
                return null;
            }
            finally
            {
                if (regKey != null) { regKey.Close(); }
            }
        }

        /// <summary>
        /// Formats each byte as two lowercase hex digits preceded by a space, so {0x0A, 0xFF}
        /// becomes " 0a ff" with a leading space. Null or empty input gives an empty string.
        /// </summary>
        public static string BinaryToString(byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0) { return ""; }
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < bytes.Length; i++)
            {
                sb.AppendFormat(" {0:x2}", bytes[i]);
            }
            return sb.ToString();
        }

    }


}

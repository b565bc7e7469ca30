/*
 * Static helpers that read one value from HKEY_CURRENT_USER or HKEY_LOCAL_MACHINE as a string, an
 * int or a byte array, plus a hex formatter for byte arrays. Each reader opens the key read-only,
 * converts the value with a cast and closes the key in finally. Any failure, such as a missing
 * key, a missing value or a value of another type, yields null or the caller's default instead of
 * an exception.
 */
using System;
using Microsoft.Win32;

namespace DSS.DSSLogger.Diagnosis
{
    /// <summary>  
    /// This class is used to access a registry.
    /// </summary>
    internal class RegistryAccessor
    {
        /// <summary>
        /// Private constructor; only the static members are reachable.
        /// </summary>
        private RegistryAccessor()
        {
        }

        /// <summary>
        /// Returns null for an empty key or value name, for a root other than the two supported
        /// ones, and for any read failure.
        /// </summary>
        public static String GetRegistryString(RegType hKey, String keyName, String valueName)
        {
            String value = null;

            if (String.IsNullOrEmpty(keyName) || String.IsNullOrEmpty(valueName))
            {
                return null;
            }
            RegistryKey regKey = null;
            try
            {
                if (hKey == RegType.HKEY_CURRENT_USER)
                {
                    // OpenSubKey with one argument opens the key read-only and returns null when
                    // it does not exist; the GetValue call that follows then throws, and the catch
                    // returns null.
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
                // The cast throws for non-string data such as a DWORD, so those values also come
                // back as null.
                value = (String)regKey.GetValue(valueName);
            }
            catch // file not found
            {
                value = null;
            }
            finally
            {
                // regKey is null when the key was missing or the root was unsupported, so Close is
                // skipped then; the early return inside try still runs this block.
                if (regKey != null)
                {
                    regKey.Close();
                }
            }
            return value;
        }

        /// <summary>
        /// Returns defaultValue when the value is absent, since GetValue hands the default back
        /// directly in that case.
        /// </summary>
        public static int GetRegistryInteger(RegType hKey, String keyName, String valueName, int defaultValue)
        {
            int value = defaultValue;
            if (String.IsNullOrEmpty(keyName) || String.IsNullOrEmpty(valueName))
            {
                return value;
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
                    return value;
                }
                // Unboxing to int succeeds only for DWORD data; a string or QWORD value makes it
                // throw, and the catch restores defaultValue.
                value = (int)regKey.GetValue(valueName, (object)defaultValue);
            }
            catch // file not found
            {
                value = defaultValue;
            }
            finally
            {
                if (regKey != null)
                {
                    regKey.Close();
                }
            }
            return value;
        }

        public static Byte[] GetRegistryBinary(RegType hKey, String keyName, String valueName)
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
                // Returned from inside try; finally still closes the key before the method exits,
                // and non-binary data makes the cast throw, giving null.
                Byte[] value = (Byte[])regKey.GetValue(valueName);
                return value;
            }
            catch // file not found
            {
                return null;
            }
            finally
            {
                if (regKey != null)
                {
                    regKey.Close();
                }
            }
        }

        /// <summary>
        /// Formats each byte as a space followed by two lowercase hex digits, so {0x0A, 0xFF}
        /// becomes " 0a ff" with a leading space; null or empty input gives an empty string.
        /// </summary>
        public static String BinaryToString(Byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
            {
                return "";
            }
            System.Text.StringBuilder retVal = new System.Text.StringBuilder();
            for (int i = 0; i < bytes.Length; ++i)
            {
                retVal.AppendFormat(" {0:x2}", bytes[i]);
            }
            return retVal.ToString();
        }
    }
}

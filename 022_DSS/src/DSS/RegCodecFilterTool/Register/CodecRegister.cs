/*
 * Handles the codec license in two parts that Program calls in order.
 * DeleteVirtualStoreCodecLicenseKey removes the Codec subkey from the current user's registry
 * virtual-store copies of the player key, for both the 32-bit and Wow6432Node layouts. Register
 * runs reglicid.exe from the tool's folder with /rp, then judges success by whether the machine
 * key now holds a non-empty binary LIC100 value. The helper's exit code is only logged, so the
 * registry check alone decides the result.
 */
using System;
using Microsoft.Win32;
using System.Diagnostics;
using System.Windows.Forms;
using DSS.RegCodecFilterTool.Logger;
using DSS.RegCodecFilterTool.Diagnostics;

namespace DSS.RegCodecFilterTool.Register
{
    public class CodecRegister
    {
        const string cRegKey_DSSPlayerPro_Normal = "SOFTWARE\\Minoza\\DSSPlayerPro";
        const string cRegKey_DSSPlayerPro_VirtualStore_32bit = "Software\\Classes\\VirtualStore\\MACHINE\\SOFTWARE\\Minoza\\DSSPlayerPro"; // CurrentUser
        const string cRegKey_DSSPlayerPro_VirtualStore_64bit = "Software\\Classes\\VirtualStore\\MACHINE\\SOFTWARE\\Wow6432Node\\Minoza\\DSSPlayerPro"; // CurrentUser

        const string cRegValueName_Codec = "Codec";
        const string cRegValueName_CodecLicense_LIC100 = "LIC100";

        /// <summary>
        /// Captured when the object is created, so LogManager.LoggerInit must have run first or
        /// this field is null.
        /// </summary>
        private ILogger logger = LogManager.GetLogger();

        public bool Register()
        {
            logger.WriteLog("[INFO] ----- Codec license registration start. -----");

            // StartupPath is the folder of the running tool's executable, so the helper must sit
            // beside it.
            string targetName = System.Windows.Forms.Application.StartupPath + @"\reglicid.exe";
            string argumentString = @"/rp";
            Process process = null;

            bool bRet = false;

            try
            {
                process = new Process();
                process.StartInfo.FileName = targetName;
                process.StartInfo.Arguments = argumentString;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                process.Start();
                // Blocks until the helper finishes, with no timeout.
                process.WaitForExit();

                // The value -1 remains if HasExited is false, and it is then logged as an error
                // exit.
                Int32 exitCode = -1;
                if (process.HasExited)
                {
                    exitCode = process.ExitCode;
                }

                if (exitCode == 0)
                {
                    logger.WriteLog("[INFO] Codec license registration : registration OK. exitCode = {0}", exitCode);
                }
                else
                {
                    logger.WriteLog("[ERROR] Codec license registration : registration error. exitCode = {0}", exitCode);
                }

                // The result rests only on this check. A non-zero exit code with an existing
                // license still returns true, and a zero exit code without one returns false.
                if (IsExistNormalCodecLicenseKey())
                {
                    bRet = true;
                    logger.WriteLog("[INFO] Codec license registration : registration OK. Codec license exists.");
                }
                else
                {
                    logger.WriteLog("[ERROR] Codec license registration : registration error. Codec license does not exists.");
                }

            }
            catch (Exception e)
            {
                // Any exception while starting or waiting leaves bRet false, and the finally block
                // still releases the process.
                logger.WriteLog("[ERROR] Codec license registration : Exception occurred.", e);
            }
            finally
            {
                if (process != null) { process.Close(); process.Dispose(); }
            }

            logger.WriteLog("[INFO] ----- Codec license registration end. -----");
            return bRet;
        }

        // Clear Virtual Store(Codec).
        public bool DeleteVirtualStoreCodecLicenseKey()
        {
            logger.WriteLog("[INFO] ----- Virtualstore Codec license deleting start. -----");


            // Each layout is handled only if its Codec subkey exists, so with neither present this
            // returns true and nothing is deleted.
            if (IsExistVirtualStoreCodecRegkey(cRegKey_DSSPlayerPro_VirtualStore_32bit))
            {
                // A failed 32-bit delete returns false at once, without trying the 64-bit layout.
                if (!DeleteVirtualStoreCodecLicenseKey(cRegKey_DSSPlayerPro_VirtualStore_32bit))
                {
                    return false;
                }
            }

            if (IsExistVirtualStoreCodecRegkey(cRegKey_DSSPlayerPro_VirtualStore_64bit))
            {
                if (!DeleteVirtualStoreCodecLicenseKey(cRegKey_DSSPlayerPro_VirtualStore_64bit))
                {
                    return false;
                }
            }

            logger.WriteLog("[INFO] ----- Virtualstore Codec license deleting end. -----");
            return true;
        }

        /// <summary>
        /// Opens parent\Codec read-only under HKEY_CURRENT_USER. Returns true only when the subkey
        /// opens; returns false when it is absent or when opening throws, which is logged.
        /// </summary>
        private bool IsExistVirtualStoreCodecRegkey(string parentRegKeyName)
        {
            if (String.IsNullOrEmpty(parentRegKeyName))
            {
                return false;
            }

            bool result = false;
            RegistryKey regKey = null;
            try
            {
                regKey = Registry.CurrentUser.OpenSubKey(parentRegKeyName + @"\" + cRegValueName_Codec);
                if (regKey == null) { return false; }

                result = true;
            }
            catch (Exception e)
            {
                logger.WriteLog("[ERROR] Codec license registration : Exception occurred.", e);
            }
            finally
            {
                if (regKey != null) { regKey.Close(); }
            }
            return result;
        }



        /// <summary>
        /// Opens the parent as writable and deletes its Codec subkey. DeleteSubKey throws if Codec
        /// has child subkeys, which lands in the catch and returns false.
        /// </summary>
        private bool DeleteVirtualStoreCodecLicenseKey(string parentRegKeyName)
        {
            if (String.IsNullOrEmpty(parentRegKeyName))
            {
                return false;
            }

            RegistryKey regKey = null;
            bool result = false;
            try
            {
                // Get regKey.
                regKey = Registry.CurrentUser.OpenSubKey(parentRegKeyName, true /*writable*/);
                // A missing parent returns false without logging.
                if (regKey == null) { return false; }
                regKey.DeleteSubKey(cRegValueName_Codec);
                result = true;
                logger.WriteLog("[INFO] Codec license registration : VirtualStore Codec licence is deleted.");
            }
            catch (Exception e)
            {
                result = false;
                logger.WriteLog("[ERROR] Codec license registration : Exception occurred.", e);
            }
            finally
            {
                if (regKey != null) { regKey.Close(); }
            }
            return result;
        }
        
        /// <summary>
        /// Opens the machine Codec key read-only and scans its value names with CompareTo, a
        /// case-sensitive culture comparison, for one equal to LIC100.
        /// </summary>
        private bool IsExistNormalCodecLicenseKey()
        {
            bool result = false;
            RegistryKey regKey = null;
            try
            {

                string subKeyName = cRegKey_DSSPlayerPro_Normal + @"\Codec";

                // Get regKey.
                regKey = Registry.LocalMachine.OpenSubKey(subKeyName);
                if (regKey == null) { return false; }

                string[] values = regKey.GetValueNames();
                if (values == null) { return false; }

                for (int i = 0; i < values.Length; i++)
                {
                    if (cRegValueName_CodecLicense_LIC100.CompareTo(values[i]) == 0)
                    {
                        // LIC100が存在する
                        RegistryValueKind kind = regKey.GetValueKind(cRegValueName_CodecLicense_LIC100);
                        // A LIC100 value of any non-binary kind ends the check as false
                        // immediately.
                        if (kind != RegistryValueKind.Binary) { return false; }

                        byte[] licLIC100Bytes = (byte[])regKey.GetValue(cRegValueName_CodecLicense_LIC100);
                        // A null read moves on to the next name; only a binary value of at least
                        // one byte sets the result.
                        if (licLIC100Bytes == null) { continue;}
                        if (licLIC100Bytes.Length > 0)
                        {
                            // LIC100が存在して値も空でない
                            result = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                logger.WriteLog("[ERROR] Codec license registration : Exception occurred. Registory Access Error.", e);
            }
            finally
            {
                if (regKey != null) { regKey.Close(); }
            }
            return result;
        }



    }
}

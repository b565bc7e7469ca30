/*
 * Reads install path and version values from two machine install keys once, in the constructor,
 * and caches them for the getters. A module flag is set only when both its path and version are
 * non-empty, and the combined R5Module value shows which modules are present. The DM values take
 * precedence over the TM values for both the returned path and the version string.
 */
using System;
using DSS.RegCodecFilterTool.Utility;
using DSS.DSSLogger.Diagnosis;


namespace DSS.RegCodecFilterTool.Diagnostics
{
    class DSSPlayerChecker
    {
        const string REG_DM = "Software\\Minoza\\DSSPlayerPro\\Dictation Module\\Install";
        const string REG_TM = "Software\\Minoza\\DSSPlayerPro\\Transcription Module\\Install";
        const string APP_VERSION = "Version";
        const string APP_PATH = "Path";

        string appPathDM;
        string appPathTM;

        /// <summary>
        /// Bitwise combination of R5_DM and R5_TM. It stays at the enum's default value when
        /// neither key qualifies, and Program compares that value against R5_NONE.
        /// </summary>
        R5Module module;
        string version = "";

        public DSSPlayerChecker()
        {
            InternalInit();
        }

        /// <summary>
        /// Returns the DM path if present, else the TM path, else null. A path alone counts here
        /// even when its version is missing and the module flag was not set.
        /// </summary>
        public string GetR5InstalledPath()
        {
            if (!String.IsNullOrEmpty(appPathDM))
            {
                return appPathDM;
            }
            if (!String.IsNullOrEmpty(appPathTM))
            {
                return appPathTM;
            }
            return null;
        }

        private void InternalInit()
        {
            appPathDM = RegistryAccessor.GetRegistryString(RegType.HKEY_LOCAL_MACHINE, REG_DM, APP_PATH);
            string verDM = RegistryAccessor.GetRegistryString(RegType.HKEY_LOCAL_MACHINE, REG_DM, APP_VERSION);
            if (!String.IsNullOrEmpty(appPathDM) && !String.IsNullOrEmpty(verDM))
            {
                module |= R5Module.R5_DM;
            }

            appPathTM = RegistryAccessor.GetRegistryString(RegType.HKEY_LOCAL_MACHINE, REG_TM, APP_PATH);
            string verTM = RegistryAccessor.GetRegistryString(RegType.HKEY_LOCAL_MACHINE, REG_TM, APP_VERSION);
            if (!String.IsNullOrEmpty(appPathTM) && !String.IsNullOrEmpty(verTM))
            {
                module |= R5Module.R5_TM;
            }

            // The version source follows the same DM-first order as GetR5InstalledPath, regardless
            // of which module flags were set.
            if (!String.IsNullOrEmpty(verDM))
            {
                version = verDM;
            }
            else if (!String.IsNullOrEmpty(verTM))
            {
                version = verTM;
            }
            else
            {
                version = "";
            }
        }

        public R5Module GetR5Status()
        {
            return module;
        }

        public string GetR5VersionString()
        {
            return version;
        }

    }
}

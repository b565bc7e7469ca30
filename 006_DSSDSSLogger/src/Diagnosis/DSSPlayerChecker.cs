/*
 * Reads the R5 install state from HKEY_LOCAL_MACHINE. The constructor captures each module's
 * install path and version once, and from them derives the installed-module flags and a single
 * version string that the getters return. Install mode, management mode and repository path are
 * instead read from the registry afresh each time their getters are called.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace DSS.DSSLogger.Diagnosis
{
    /// <summary>  
    /// This class is used to check some DSS Player Properties from registry or other.
    /// </summary>
    internal class DSSPlayerChecker
    {
        /// <summary>
        /// Per-module install keys; each is read for a Path and a Version value.
        /// </summary>
        private const String REG_DM = "Software\\Minoza\\DSSPlayerPro\\Dictation Module\\Install";
        private const String REG_TM = "Software\\Minoza\\DSSPlayerPro\\Transcription Module\\Install";

        private const String APP_VERSION = "Version";
        private const String APP_PATH = "Path";

        /// <summary>
        /// Shared key holding the InstallMode and ConfigManagementMode values.
        /// </summary>
        private const string REG_R5 = @"Software\Minoza\DSSPlayerPro\Install";

        private String appPathDM = null;
        private String appPathTM = null;

        /// <summary>
        /// Flag set built in InternalInit; as an enum field it starts at zero, so with nothing
        /// registered no module bit is set.
        /// </summary>
        private R5Module module;
        private string version = "";

        public DSSPlayerChecker()
        {
            InternalInit();
        }

        /// <summary>
        /// Prefers the dictation module's path and falls back to the transcription module's,
        /// returning null when neither is registered. A path is used here even when that module's
        /// Version value is missing.
        /// </summary>
        public String GetR5InstalledPath()
        {
            if (String.IsNullOrEmpty(appPathDM) == false)
            {
                return appPathDM;
            }
            else if (String.IsNullOrEmpty(appPathTM) == false)
            {
                return appPathTM;
            }
            else
            {
                // invalid case
                return null;
            }
        }

        //-------------------------------------------------------------------------
        // private subroutine
        //-------------------------------------------------------------------------
        private void InternalInit()
        {
            appPathDM = RegistryAccessor.GetRegistryString(RegType.HKEY_LOCAL_MACHINE, REG_DM, APP_PATH);
            String versionDM = RegistryAccessor.GetRegistryString(RegType.HKEY_LOCAL_MACHINE, REG_DM, APP_VERSION);
            // A module is flagged only when both its Path and Version values are non-empty.
            if (!String.IsNullOrEmpty(appPathDM) && !String.IsNullOrEmpty(versionDM))
            {
                module |= R5Module.R5_DM;
            }

            appPathTM = RegistryAccessor.GetRegistryString(RegType.HKEY_LOCAL_MACHINE, REG_TM, APP_PATH);
            String versionTM = RegistryAccessor.GetRegistryString(RegType.HKEY_LOCAL_MACHINE, REG_TM, APP_VERSION);
            if (!String.IsNullOrEmpty(appPathTM) && !String.IsNullOrEmpty(versionTM))
            {
                module |= R5Module.R5_TM;
            }

            // The version prefers the dictation module even when that module is not flagged. For
            // example, a DM version with no DM path plus a full TM entry gives the TM flag but the
            // DM version string.
            if (!String.IsNullOrEmpty(versionDM))
            {
                this.version = versionDM;
            }
            else if (!String.IsNullOrEmpty(versionTM))
            {
                this.version = versionTM;
            }
            else
            {
                this.version = "";
            }
        }

        public R5Module GetR5Status()
        {
            return module;
        }
        public String GetR5VersionString()
        {
            return version;
        }

        public R5InstallMode GetR5InstallMode()
        {
            // -1 is the default, so a missing key or value, or a non-integer value, falls through
            // to R5_INVALID.
            int result = RegistryAccessor.GetRegistryInteger(RegType.HKEY_LOCAL_MACHINE, REG_R5, "InstallMode", -1);

            if (result == 0)
            {
                return R5InstallMode.R5_STANDALONE;
            }
            if (result == 1)
            {
                return R5InstallMode.R5_WORKGROUP;
            }

            return R5InstallMode.R5_INVALID;
        }

        public R5ManagementMode GetR5ManagementMode()
        {
            // Registry value 10, not 2, selects repository mode; any other value, including the -1
            // default, gives R5_INVALID.
            int result = RegistryAccessor.GetRegistryInteger(RegType.HKEY_LOCAL_MACHINE, REG_R5, "ConfigManagementMode", -1);
            if (result == 0)
            {
                return R5ManagementMode.R5_INDIVIDUAL;
            }
            if (result == 1)
            {
                return R5ManagementMode.R5_ALLUSERS;
            }
            if (result == 10)
            {
                return R5ManagementMode.R5_REPOSITORY;
            }
            // Error case.. Nothing to do...
            return R5ManagementMode.R5_INVALID;
        }
        public String GetR5RepositoryPath()
        {
            // The repository location sits in a subkey of the shared install key, under the same
            // Path value name used for module paths.
            const string REG_REPOSITORY = @"Software\Minoza\DSSPlayerPro\Install\Repository";
            return RegistryAccessor.GetRegistryString(RegType.HKEY_LOCAL_MACHINE, REG_REPOSITORY, APP_PATH);
        }
    }
}

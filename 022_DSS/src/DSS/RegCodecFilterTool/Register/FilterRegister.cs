/*
 * Registers a fixed list of sixteen filter DLLs with regsvr32 in silent mode, one process per DLL.
 * The folder comes from the Path value of a machine install key, or from a fixed subfolder of
 * Common Program Files when that value is missing or unreadable. Every DLL is tried even after a
 * failure, and Register returns true only when each one exists and its regsvr32 run exits with 0.
 */
using System;
using Microsoft.Win32;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using DSS.RegCodecFilterTool.Logger;
using DSS.RegCodecFilterTool.Diagnostics;

namespace DSS.RegCodecFilterTool.Register
{
    public class FilterRegister
    {
        /// <summary>
        /// Fetched at construction, so LoggerInit must have run before this object is created.
        /// </summary>
        private ILogger logger = LogManager.GetLogger();

        /// <summary>
        /// Registration follows this order. A missing file is logged and counted as a failure but
        /// does not stop the loop.
        /// </summary>
        private string[] filterList = { "ChannelSeparator.dll", "DssDecoder.dll", "DssEncoder.dll", "DssParser.dll", "DssRawWriter.dll", "DssWriter.dll", "NoiseCanceller.dll", "OlyFileSource.dll", "OlyStreamCut.dll", "SeRsm.dll", "SpeedController.dll", "ToneController.dll", "TSInsSrc.dll", "TSSink.dll", "VCVA.dll", "WaveDest.dll" };

        public bool Register()
        {
            logger.WriteLog("[INFO] ----- Filter registration start. -----");

            bool bRet = true;

            string path = GetFilterInstalledPath();
            if (String.IsNullOrEmpty(path))
            {
                logger.WriteLog("[ERROR] Filter registration : Filter installed is none.");
                return false;
            }

            // There is no early exit: bRet is cleared on any failure while the remaining DLLs are
            // still attempted.
            foreach (string filterName in filterList)
            {
                if (!RegisterFilter(path, filterName))
                {
                    bRet = false;
                }
            }

            logger.WriteLog("[INFO] ----- Filter registration end. -----");
            return bRet;
        }
        private bool RegisterFilter(string path, string filterName)
        {
            string execName = "regsvr32.exe";

            if (String.IsNullOrEmpty(path) || String.IsNullOrEmpty(filterName))
            {
                logger.WriteLog("[ERROR] Filter registration : parameter error.");
                return false;
            }

            Process process = null;

            bool bRet = false;

            try
            {
                // Path.Combine inserts a separator if path lacks one.
                string filter = Path.Combine(path, filterName);
                if (!File.Exists(filter))
                {
                    logger.WriteLog("[ERROR] Filter registration : filter is not exist." + filter);
                    return false;
                }

                string targetName = filter;
                // Quotes the full path so folders with spaces stay one argument; /s suppresses
                // regsvr32's dialogs.
                string argumentString = "/s \"" + targetName + "\"";

                process = new Process();
                // No directory is given, so regsvr32.exe is found through the system's normal
                // executable search.
                process.StartInfo.FileName = execName;
                process.StartInfo.Arguments = argumentString;
                process.Start();
                process.WaitForExit();

                // The value -1 stays if HasExited is false, and it counts as a failure.
                Int32 exitCode = -1;
                if (process.HasExited)
                {
                    exitCode = process.ExitCode;
                }

                // Only exit code 0 counts as registered.
                if (exitCode == 0)
                {
                    bRet = true;
                    logger.WriteLog("[INFO] Filter registration : registration OK. filter = {0}, exitCode = {1}", filter, exitCode);
                }
                else
                {
                    logger.WriteLog("[ERROR] Filter registration : registration error. filter = {0}, exitCode = {1}", filter, exitCode);
                }

            }
            catch (Exception e)
            {
                logger.WriteLog("[ERROR] Filter registration : Exception occurred.", e);
            }
            finally
            {
                if (process != null) { process.Close(); process.Dispose(); }
            }

            return bRet;
        }

        private string GetFilterInstalledPath()
        {
            // The registry is tried first; a null or empty value falls back to the shared folder
            // and logs a warning.
            string installedPath = GetFilterInstalledPathFromRegistry();
            if (String.IsNullOrEmpty(installedPath))
            {
                string locFolderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonProgramFiles);
                // Built by plain string concatenation, so it relies on the CommonProgramFiles path
                // having no trailing separator.
                installedPath = locFolderPath + @"\Minoza Shared\Filter";
                logger.WriteLog("[WARN] Filter registration : Filter installed path is common shared folder, because it is not registered in registry. ");
            }
            return installedPath;
        }

        /// <summary>
        /// Reads Path from the machine install key. Any exception while opening or reading,
        /// including one caused by an absent key, is logged and yields null, so the caller uses the
        /// fallback folder.
        /// </summary>
        private string GetFilterInstalledPathFromRegistry()
        {
            RegistryKey regKey = null;
            string installedPath = null;
            try
            {
                string parentRegKeyName = @"Software\Minoza\DSSCodec\Install";

                // Get regKey.
                regKey = Registry.LocalMachine.OpenSubKey(parentRegKeyName);

                installedPath = ((string)regKey.GetValue("Path"));

            }
            catch (Exception e)
            {
                logger.WriteLog("[ERROR] Filter registration : Exception occurred.", e);
                installedPath = null;
            }
            finally
            {
                if (regKey != null) { regKey.Close(); }
            }
            return installedPath;
        }


    }
}

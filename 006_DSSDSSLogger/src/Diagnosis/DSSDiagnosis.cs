/*
 * Writes a plain-text diagnostic report for one component to an ILogWriter. The report has three
 * sections: an OS description, the R5 dictation and transcription install state read from the
 * registry, and the size, modification time and file version of the files tied to that component.
 * Diagnosis is the entry point and calls the three section writers in that fixed order, with blank
 * lines between them. The OS string and the DSSPlayerChecker instance sit in static fields created
 * on first use, so the values the checker reads in its constructor are read once per process. Any
 * exception stops the report where it is and is swallowed.
 */
using System;
using System.Collections;
using System.IO;

namespace DSS.DSSLogger.Diagnosis
{
    internal static class DSSDiagnosis
    {
        /// <summary>
        /// Filled by the first CheckOperatingSystem call and reused afterwards; because the test is
        /// IsNullOrEmpty, an empty result from OSChecker would be computed again on the next call.
        /// </summary>
        private static String OSName = null;
        /// <summary>
        /// Created lazily by whichever of CheckDSSPlayer or GetModuleList runs first. Its
        /// constructor reads module paths and versions, so those values stay fixed for the life of
        /// the process.
        /// </summary>
        private static DSSPlayerChecker dssChecker = null;

        public static void Diagnosis(ComponentType component, ILogWriter writer)
        {
            // NONE or a null writer produces no output at all, not even the section headers.
            if (component == ComponentType.NONE || writer == null)
            {
                return;
            }
            // The empty catch means a failure in one section skips the sections after it, while
            // lines already written stay in the log.
            try
            {
                CheckOperatingSystem(writer);
                writer.WriteLine("");
                CheckDSSPlayer(writer);
                writer.WriteLine("");
                ModuleInformation(component, writer);
                writer.WriteLine("");
            }
            catch
            {
            }
        }

        #region Operating System
        private static void CheckOperatingSystem(ILogWriter writer)
        {
            if (String.IsNullOrEmpty(OSName))
            {
                OSName = OSChecker.GetOperatingSystemInfo();
            }
            writer.WriteLine("===== System Information =====");
            writer.WriteLine("    OS : " + OSName);
        }
        #endregion

        #region DSS Player for windows
        /// <summary>
        /// Prints which modules are installed and, only when at least one is, the version, install
        /// mode and management mode.
        /// </summary>
        private static void CheckDSSPlayer(ILogWriter writer)
        {
            if (dssChecker == null)
            {
                dssChecker = new DSSPlayerChecker();
            }

            writer.WriteLine("===== DSS Player Pro R5 =====");

            // status records whether either module bit was found; with neither set, only the
            // header line is written.
            Boolean status = false;
            R5Module module = dssChecker.GetR5Status();
            // Each module bit is tested on its own, so with both set both lines appear.
            if ((module & DSS.DSSLogger.Diagnosis.R5Module.R5_DM) == DSS.DSSLogger.Diagnosis.R5Module.R5_DM)
            {
                status = true;
                writer.WriteLine("    Dictation Module is installed.");
            }
            if ((module & DSS.DSSLogger.Diagnosis.R5Module.R5_TM) == DSS.DSSLogger.Diagnosis.R5Module.R5_TM)
            {
                status = true;
                writer.WriteLine("    Transcription Module is installed.");
            }
            if (status)
            {
                writer.WriteLine("    Version : " + dssChecker.GetR5VersionString());

                // Install and management mode are read from the registry on every call, unlike
                // status and version, which the cached checker captured at construction.
                R5InstallMode installMode = dssChecker.GetR5InstallMode();
                if (installMode == R5InstallMode.R5_STANDALONE)
                    writer.WriteLine("    Install Mode : Standalone");
                else if (installMode == R5InstallMode.R5_WORKGROUP)
                    writer.WriteLine("    Install Mode : Workgroup");
                else
                    writer.WriteLine("    Install Mode : Unknown");

                R5ManagementMode managementMode = dssChecker.GetR5ManagementMode();
                // An invalid management mode matches none of these branches, so no Management Mode
                // line is written; only repository mode adds a second line with its path.
                if (managementMode == R5ManagementMode.R5_INDIVIDUAL)
                    writer.WriteLine("    Management Mode : Individual");
                else if (managementMode == R5ManagementMode.R5_ALLUSERS)
                    writer.WriteLine("    Management Mode : All Users");
                else if (managementMode == R5ManagementMode.R5_REPOSITORY)
                {
                    writer.WriteLine("    Management Mode : Repository");
                    writer.WriteLine("    Repository Path : " + dssChecker.GetR5RepositoryPath());
                }
            }
        }
        #endregion
        #region Module
        private static void ModuleInformation(ComponentType component, ILogWriter writer)
        {
            // get module list
            ArrayList moduleList = GetModuleList(component);
            // The header is written only when the component has files listed; a component value
            // with no branch in GetModuleList yields an empty list and no output.
            if (moduleList.Count > 0)
            {
                writer.WriteLine("===== Module Info =====");
                foreach (String module in moduleList)
                {
                    FileInformation.PrintFileInfo(module, writer);
                }
            }
        }

        /// <summary>
        /// Builds full paths by joining the checker's install directory with a fixed set of file
        /// names per component. For example, DictationModule gives four paths: its executable plus
        /// three shared DLLs.
        /// </summary>
        private static ArrayList GetModuleList(ComponentType component)
        {
            ArrayList list = new ArrayList();
            // Same lazy creation as in CheckDSSPlayer, so either method can run first and both
            // share one instance.
            if (dssChecker == null)
            {
                dssChecker = new DSSPlayerChecker();
            }
            // Null when neither module path is registered; Path.Combine then throws
            // ArgumentNullException, which lands in Diagnosis's catch and drops the module
            // section.
            String dssDirectory = dssChecker.GetR5InstalledPath();
            if (component == ComponentType.DictationModule)
            {
                list.Add(Path.Combine(dssDirectory, "DictationModule.exe"));
                list.Add(Path.Combine(dssDirectory, "DssAppCore.dll"));
                list.Add(Path.Combine(dssDirectory, "DeviceOperation.dll"));
                list.Add(Path.Combine(dssDirectory, "GUIControl.dll"));
            }
            else if (component == ComponentType.TranscriptionModule)
            {
                list.Add(Path.Combine(dssDirectory, "TranscriptionModule.exe"));
                list.Add(Path.Combine(dssDirectory, "DssAppCore.dll"));
                list.Add(Path.Combine(dssDirectory, "DeviceOperation.dll"));
                list.Add(Path.Combine(dssDirectory, "GUIControl.dll"));
            }
            else if (component == ComponentType.NotificationManager)
            {
                list.Add(Path.Combine(dssDirectory, "Notification.exe"));
                list.Add(Path.Combine(dssDirectory, "TranscriptionModule.exe"));
            }
            else if (component == ComponentType.PlaybackControlWindow)
            {
                list.Add(Path.Combine(dssDirectory, "PlaybackControl.exe"));
            }
            else if (component == ComponentType.DirectRecordingWindow)
            {
                list.Add(Path.Combine(dssDirectory, "DictationModule.exe"));
                list.Add(Path.Combine(dssDirectory, "PlaybackControl.exe"));
            }
            else if (component == ComponentType.TranscribeBar)
            {
                list.Add(Path.Combine(dssDirectory, "TranscriptionModule.exe"));
                list.Add(Path.Combine(dssDirectory, "PlaybackControl.exe"));
            }
            else if (component == ComponentType.EmailFTP)
            {
                list.Add(Path.Combine(dssDirectory, "RALROVEL.dll"));
                list.Add(Path.Combine(dssDirectory, "DSSMailEMail.dll"));
                list.Add(Path.Combine(dssDirectory, "RenraNex.dll"));
                list.Add(Path.Combine(dssDirectory, "DSSMailIF.dll"));
                list.Add(Path.Combine(dssDirectory, "TorleVik.dll"));
                list.Add(Path.Combine(dssDirectory, "DSSMailNotes.dll"));
                list.Add(Path.Combine(dssDirectory, "DSSMailParam.dll"));
            }
            else if (component == ComponentType.OptionManager)
            {
                list.Add(Path.Combine(dssDirectory, "OptionManager.dll"));
                list.Add(Path.Combine(dssDirectory, "OptionXML.dll"));
            }
            else if (component == ComponentType.UpdateManager)
            {
                list.Add(Path.Combine(dssDirectory, "UpdateManager.exe"));
                list.Add(Path.Combine(dssDirectory, "UpdateManagerLibrary.dll"));
            }
            // Returned even when empty; the caller checks Count before printing anything.
            return list;
        }
        #endregion
    }

}

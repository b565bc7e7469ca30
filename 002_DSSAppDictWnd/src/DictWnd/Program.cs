/*
 * Reads an install folder from the "Path" value of up to three registry keys under
 * HKEY_LOCAL_MACHINE, tried in a fixed order, then starts one of two executables from that folder.
 * With no argument it starts the main module. With "-DNSTraining" it starts the training
 * executable and passes the switch on. Any other argument, no folder or a missing executable ends
 * without starting anything.
 */
using System;
using System.Windows.Forms;
using System.Security.Permissions;

namespace DictWnd
{
    static class Program
    {
        /// <summary>
        /// These keys are tried in declaration order, and a later key is read only when every
        /// earlier one is absent or holds a null or empty value.
        /// </summary>
        const string cProRegPath = @"SOFTWARE\Minoza\DSSPlayerPro\Dictation Module\Install";
        const string cProTMRegPath = @"SOFTWARE\Minoza\DSSPlayerPro\Transcription Module\Install";
        const string cStandardPath = @"SOFTWARE\Minoza\DSSPlayerStandard\Dictation Module\Install";
        const string cAppName = "DictationModule.exe";
        const string cTrainingAppName = "DictWnd.exe";
        const string cTrainingCommand = " -DNSTraining";
        const string cPath = "Path";

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            string sPath = "";

            Microsoft.Win32.RegistryKey keyPro = null;

            keyPro = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(cProRegPath, false);
            if (keyPro != null)
            {
                // An absent value gives null, which the check below treats like an empty string.
                sPath = (string)keyPro.GetValue(cPath);
            }

            if ((sPath == null) || (sPath == ""))
            {
                Microsoft.Win32.RegistryKey keyProTM = null;

                keyProTM = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(cProTMRegPath, false);
                if (keyProTM != null)
                {
                    sPath = (string)keyProTM.GetValue(cPath);
                }

                if ((sPath == null) || (sPath == ""))
                {
                    Microsoft.Win32.RegistryKey keyStandard = null;

                    keyStandard = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(cStandardPath, false);
                    if (keyStandard != null)
                    {
                        sPath = (string)keyStandard.GetValue(cPath);
                    }

                    if ((sPath == null) || (sPath == ""))
                    {
                        // No key gave a folder, so nothing is started.
                        return;
                    }
                }
            }

            bool isTrainingMode = false;

            string sAppName = "";
            string[] cmdArgs = Environment.GetCommandLineArgs();
            // Index 0 holds the program's own path, so a length above 1 means a user argument was
            // passed; any arguments after the first are ignored.
            if (cmdArgs.Length > 1)
            {
                // The comparison is case-sensitive, so "-dnstraining" exits.
                if (cmdArgs[1] != "-DNSTraining")
                {
                    return;
                }
                sAppName = cTrainingAppName;
                isTrainingMode = true;
            }
            else
            {
                sAppName = cAppName;
            }

            System.Diagnostics.ProcessStartInfo psi;
            psi = new System.Diagnostics.ProcessStartInfo(System.IO.Path.Combine(sPath, sAppName));

            // A missing executable exits quietly here, so no launch is attempted.
            if (System.IO.File.Exists(psi.FileName) == false)
            {
                return;
            }

            if (isTrainingMode == true)
            {
                psi.Arguments = cTrainingCommand;
            }

            System.Diagnostics.Process.Start(psi);
        }
    }
}

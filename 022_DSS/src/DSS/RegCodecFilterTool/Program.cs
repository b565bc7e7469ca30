/*
 * Windows Forms entry point with no main window. It checks the registry for installed modules and
 * exits with a warning box if there are none. Otherwise it sets up the file log, writes a banner,
 * and runs three steps in order: removing the per-user virtual-store codec keys, running the codec
 * license registration, and registering the filter DLLs. Each step reports success as a bool, and
 * any failure switches the final summary box to the failure message, but later steps still run.
 */
using System;
using System.Windows.Forms;
using DSS.RegCodecFilterTool.Diagnostics;
using DSS.DSSLogger.Diagnosis;

namespace DSS.RegCodecFilterTool
{
    static class Program
    {
        const string cMsgTitle = "DSS Player R5 Codec license/Filter Register Tool";
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            DSSPlayerChecker checker = new DSSPlayerChecker();

            // Returning before LoggerInit means nothing is logged in this case.
            if (checker.GetR5Status() == R5Module.R5_NONE)
            {
                MessageBox.Show("DSS Player Pro R5 is not installed.", cMsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                return;
            }

            bool result = true;

            // Must run before the register objects are created, because CodecRegister and
            // FilterRegister fetch the logger in their field initializers and would otherwise get
            // null.
            DSS.RegCodecFilterTool.Logger.LogManager.LoggerInit("");
            DSS.RegCodecFilterTool.Logger.ILogger logger = DSS.RegCodecFilterTool.Logger.LogManager.GetLogger();
            logger.WriteString("################################################################################");
            logger.WriteString("  DSS Player Codec license/Filter Register Tool");
            logger.WriteString("  Copyright (C) 2009 MINOZA IMAGING CORP.");
            logger.WriteString("################################################################################");

            // Register Go!
            DSS.RegCodecFilterTool.Register.CodecRegister codecReg = new DSS.RegCodecFilterTool.Register.CodecRegister();
            if (!codecReg.DeleteVirtualStoreCodecLicenseKey())
            {
                // とりあえず処理を継続する
                result = false;
            }

            if (!codecReg.Register())
            {
                result = false;
            }

            DSS.RegCodecFilterTool.Register.FilterRegister filterReg = new DSS.RegCodecFilterTool.Register.FilterRegister();
            if (!filterReg.Register())
            {
                result = false;
            }

            ShowResultMessageBox(result);
        }


        /// <summary>
        /// A single dialog summarizes the combined result; the log file holds the per-step detail.
        /// </summary>
        private static void ShowResultMessageBox(bool result)
        {
            if (result)
            {
                MessageBox.Show("Minoza Codec/Filter registration was successful.", cMsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("Minoza Codec/Filter registration was failed.", cMsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

        }

    }
}

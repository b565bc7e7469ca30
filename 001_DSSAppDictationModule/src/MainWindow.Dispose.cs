/*
 * Repaints both grid views of the data field whenever the window moves, and shuts down shared
 * services on disposal. The disposal steps sit in separate empty catches, so a failure in saving
 * or core shutdown still lets the LM wrapper end and base disposal run.
 */
using System;
using System.Windows.Forms;
using DSSCmn = DSS.GUIControlLib.CommonMethods;
using DSSAppCore = DSS.GUIControlLib.AppCoreModule;

using DSS.GUIControlLib;

namespace DSS.App.DictationModule
{
    public partial class MainWindow : Form
    {
        protected override void OnMove(EventArgs e)
        {
            if (wkaDataField != null)
            {
                DSSDataGridView dataGridView = wkaDataField.GetCurrentContentListPaneView();
                if (dataGridView != null)
                    dataGridView.InvalidateDataGridView();
                // Reuses the variable for the information pane view, which is null-checked on its
                // own.
                dataGridView = wkaDataField.GetCurrentInformationPaneView();
                if (dataGridView != null)
                    dataGridView.InvalidateDataGridView();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            try
            {
                if(CommonMethods.ShowMainWindow == true)
                {
                    try
                    {
                        // Terminate is skipped when uploadCheck is true; its exceptions are
                        // swallowed so options are still written.
                        if (uploadCheck == false)
                            Terminate();
                    } 
                    catch { }
                    
                    // Options are saved before the data manager instance is destroyed below.
                    UtilDataManager.GetInstance().WriteOptionData();
                }
                
                AppCoreModule.Dispose();
                UtilDataManager.DestoryInstance();
            }
            catch { }

            try
            {
                LMwrapper lmw = CommonMethods.GetLMWrapper();
                lmw.LMEnd();
            }
            catch { }
            
            // Runs last, whatever failed above.
            base.Dispose(disposing);
        }
    }
}

/*
 * Handles the transcription main window's keyboard shortcuts, debug-mode detection, title text,
 * repaint on move and shutdown. The key helpers each test one shortcut gesture. When the content
 * list pane has focus and is not mid-update, they route it to the same handler as the matching
 * menu item and return true to mark the key as consumed. Debug mode comes from per-component
 * logging switches in the current user's registry hive and sets the title prefix. Dispose releases
 * form components, then runs a staged shutdown in which each stage's failure is swallowed so later
 * stages and the base disposal still run.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime;
using System.Text;

using Microsoft.Win32;

using DSS.App.TranscriptionModule;

using DSS.DeviceOperation;
using DSS.DSSLogger;
using DSS.GUIControlLib;
using DSS.GUIResourceLib;
using DSS.DSSLogger;
using ComponentType = DSS.DSSLogger.ComponentType;

namespace DSS.App.TranscriptionModule
{
	using Log = DSS.GUIControlLib.Log;
	/// <summary>
	/// 文字化メインー画面クラスです。
	/// </summary>
	public partial class MainWindow : System.Windows.Forms.Form
	{
        private bool ProcessCopyKey(Keys keyData)
        {
            // Only the exact Ctrl+C combination matches; adding Shift or Alt changes the flag
            // value, so the key falls through with false.
            if (keyData == (Keys.C | Keys.Control))
            {
                // Skipped while the grid is updating, so copying never acts on a list in an
                // intermediate state.
                if (wkaDataField.ContentsListsGridlines.FocusedPane && !wkaDataField.ContentsListsGridlines.Isupdate)
                {
                    this.copyMenuItem_Click(this, new EventArgs());
                    return true;
                }
            }

            return false;
        }

        private bool ProcessCutKey(Keys keyData)
        {
            // Same rule as copy: exact Ctrl+X, focused list pane, no update in progress.
            if (keyData == (Keys.X | Keys.Control))
            {
                if (wkaDataField.ContentsListsGridlines.FocusedPane && !wkaDataField.ContentsListsGridlines.Isupdate)
                {
                    this.cutMenuItem_Click(this, new EventArgs());
                    return true;
                }
            }

            return false;
        }

        private bool ProcessDeleteKey(Keys keyData)
        {
            // Three gestures share the list delete: Ctrl+D, Delete and Shift+Delete.
            if (keyData == (Keys.D | Keys.Control) || keyData == Keys.Delete || keyData == (Keys.Shift | Keys.Delete))
            {
                if (wkaDataField.ContentsListsGridlines.FocusedPane && !wkaDataField.ContentsListsGridlines.Isupdate)
                {
                    this.deleteMenuItem_Click();
                    return true;
                }
            }
            // Plain Delete with the folder tree focused removes a folder unless a label is being
            // edited, so Delete while renaming edits the text instead. A null tree also leads to
            // removal.
            if (keyData == Keys.Delete && wkaDataField.DictationTreeObj.FocusedPane)
            {
                if (wkaDataField.DictationTreeObj.Tree == null || !wkaDataField.DictationTreeObj.Tree.LabelEdit)
                {
                    wkaDataField.FolderEvent.RemoveFolder();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Enabled logging components.
        /// </summary>
        /// <returns>true:Enabled logging components
        ///           false:Disabled all logging components</returns>
        private bool IsDebugMode()
        {
            bool isDebugMode = false;

            // One component with logging on is enough to turn debug mode on, and the loop stops at
            // the first match. False results only when every ComponentType name is disabled or
            // absent.
            foreach (ComponentType type in Enum.GetValues(typeof(ComponentType)))
            {
                if (IsEnabledLog(type.ToString()))
                {
                    isDebugMode = true;
                    break;
                }
            }

            return isDebugMode;
        }

        /// <summary>
        /// Check to see if the specified log is enabled.
        /// </summary>
        /// <param name="componentName">Component Name</param>
        /// <returns>
        /// true  = Output Log.(EnableLogging = 1)
        /// false = No Output Log.(EnableLogging = 0)
        /// </returns>
        private bool IsEnabledLog(string componentName)
        {
            bool retVal = false;

            string keyName = @"Software\Minoza\DSSPlayerPro\Logging";
            string valueName = "EnableLogging";

            try
            {
                // OpenSubKey:CurrentUser\Software\Minoza\DSSPlayerPro\Logging\Component
                RegistryKey subKey = Registry.CurrentUser.OpenSubKey(keyName + @"\" + componentName);
                // A missing subkey for the component means logging is off for it.
                if (subKey != null)
                {
                    try
                    {
                        // Get EnableLogging Value
                        int enableLog = (int)subKey.GetValue(valueName, 0);

                        // Only exactly 1 enables logging; 0 or 2, for example, give false. A
                        // missing value defaults to 0. A value stored as a non-integer type makes
                        // the cast throw, and the catch turns that into false.
                        if (enableLog == 1) // EnableLogging = 1
                        {
                            retVal = true;
                        }
                        else // EnableLogging = 0
                        {
                            retVal = false;
                        }
                    }
                    catch (Exception)
                    {
                        retVal = false;
                    }
                    finally
                    {
                        // Closed in finally so the handle is released whether reading succeeded or
                        // threw.
                        subKey.Close();
                    }
                }
                else
                {
                    // No specified component name
                    retVal = false;
                }
            }
            catch (Exception)
            {
                retVal = false;
            }

            return retVal;
        }

        private string GetTitleBaseString()
        {
            // With debug mode on, the title becomes "[DEBUG] " followed by glossary string 3180;
            // otherwise it is that string alone.
            if (isDebugMode)
            {
                return "[DEBUG] " + Glossary.GetString(3180);
            }

            return Glossary.GetString(3180);
        }

        protected override void OnMove(EventArgs e)
        {
            // The null guard lets a move before the data field is assigned pass with no effect.
            // Both current panes are invalidated so they repaint at the new position.
            if (wkaDataField != null)
            {
                DSSDataGridView list = this.wkaDataField.GetCurrentContentListPaneView();

                if (list != null)
                {
                    list.InvalidateDataGridView();
                }

                DSSDataGridView infomationView = this.wkaDataField.GetCurrentInformationPaneView();
                if (infomationView != null)
                {
                    infomationView.InvalidateDataGridView();
                }
            }
        }

		/// <summary>
		/// 使用されているすべてのリソースを解放します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
            try
            {
                if (CommonMethods.ShowMainWindow)
                {
                    try
                    {
                        // Terminate runs only when uploadCheck is false. Its exceptions are
                        // swallowed here so option data is still written.
                        if (uploadCheck == false)
                        {
                            Terminate();
                        }
                    }
                    catch
                    {
                    }
                    UtilDataManager.GetInstance().WriteOptionData();
               }

                // The core module and data manager are torn down whether or not the main window
                // was shown.
                AppCoreModule.Dispose();
                UtilDataManager.DestoryInstance();
            }
            catch { }
            // A separate try lets LMEnd run even if earlier shutdown steps threw.
            try
            {
                LMwrapper lmw = CommonMethods.GetLMWrapper();
                lmw.LMEnd();
            }
            catch { }

			// Reached on every path, since each stage above catches its own errors.
			base.Dispose( disposing );
		}
	}
}

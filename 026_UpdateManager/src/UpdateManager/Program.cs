/*
 * Starts the tray application: it builds the model and the hidden form, initializes the model, and
 * runs the message loop until the form closes. The model is created before the form and
 * initialized only after the form is constructed. It is disposed after Application.Run returns.
 * Any exception ends the program with a fatal log entry, and the model is not disposed in that
 * case.
 */
using System;
using System.Windows.Forms;
using DSS.GUIResourceLib;
using DSS.UpdateManagerLibrary;

namespace UpdateManager
{
    static class Program
    {
        public static UpdateManagerModel _model;
        public static HiddenForm _form;

        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            UpdateManagerCommon.Logger.Info("Program", "Main", "enter");
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                _model = new UpdateManagerModel();
                _form = new HiddenForm();
                _model.Initialize();
                Application.Run(_form);
                // This line is reached only if Run returns normally, not when an exception skips
                // to the catch.
                _model.Dispose();
            }
            catch (Exception ex)
            {
                UpdateManagerCommon.Logger.Fatal("Program", "Main", ex.Message, ex);
            }
            finally
            {
                UpdateManagerCommon.Logger.Info("Program", "Main", "leave");
            }
        }
    }
}

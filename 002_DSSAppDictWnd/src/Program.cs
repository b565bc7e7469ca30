/*
 * Starts the dictation window process. It hooks crash logging, checks the command line, loads
 * utility data and the configured language, and initializes the glossary. It then takes two named
 * authorizations before anything visible appears. Depending on the argument, it either launches
 * DictationModule.exe from the startup folder and returns, or creates the auto-play canceler and
 * runs MainWindow. The first authorization is held in a static field for the run and disposed at
 * the end, and both error paths log through a freshly created logger and then show a fixed English
 * error box.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DSS;
using DSS.GUIControlLib;
using DSS.GUIResourceLib;
using DSS.WorkflowLib;
using DSS.DSSLogger;
using DSS.UtilityLib;
using OptionManagement;
using ComponentType = DSS.DSSLogger.ComponentType;

namespace DSS.App.DictWnd
{
    // DSS.Log (a namespace of DSS.dll) would hide the GUIControlLib Log class for this namespace.
    using Log = DSS.GUIControlLib.Log;

    /// <summary>
    /// DictWnd のメイン エントリ ポイントです。
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Kept static so the authorization stays referenced until it is disposed at the end of
        /// Main or just before the module launch.
        /// </summary>
        private static ExecuteAuthorize authorize = null;
        private static AutoPlayCanceler canceler = null;

        [STAThread]
        static void Main()
        {
            Thread.CurrentThread.Name = "DictWnd - Main Thread";

            AppDomain ap = Thread.GetDomain();
            // Registered before any other setup so an exception thrown anywhere later, on any
            // thread of this domain, reaches the logging handler.
            ap.UnhandledException += new UnhandledExceptionEventHandler(Application_UnhandledException);

            bool training = false;

            //起動時コマンド引数が-DNSTrainingが存在するか？
            string[] args = System.Environment.GetCommandLineArgs();
            // Any first argument other than -DNSTraining ends the process at once. With
            // -DNSTraining, training stays false and the window runs; with no argument, training
            // becomes true and the module launch path is taken.
            if (args.Length > 1)
            {
                if (args[1] != "-DNSTraining")
                {
                    return;
                }
            }
            else
            {
                training = true;
            }

            // Must run before any window is created, because SetCompatibleTextRenderingDefault
            // throws once a window exists.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            //ユーティリティデータの準備
            UtilDataManager.CreateInstance(ModuleType.DictWnd);
            string language = CommonData.DefaultLanguage;  //ログに言語属性を出力

            if (UtilDataManager.GetInstance().CfgGeneral != null)
            {
                //言語設定を参照するよう変更
                Log.Output(Log.LogType.VERB, "DictWnd.Program", "Main", "言語タイプ({0})", language);
                language = UtilDataManager.GetInstance().CfgGeneral.strLanguageSelectionLanguage;
                CommonData.DefaultLanguage = language;
            }

            //リソースの初期化
            Glossary.GlossaryResult glossary = Glossary.Initialize("app", language);
            // Only ProtectionError aborts; any other result carries on.
            if (glossary == Glossary.GlossaryResult.ProtectionError)  //glossaryの整合性確認失敗
            {
                return;
            }

            //ライセンス認証
            authorize = ExecuteAuthorize.GetAuthorize("MINOZA-DICTATION");
            if (authorize == null)
            {
                // The glossary is initialized first so this error box can fetch its text by string
                // number.
                MessageBox.Show(Glossary.GetString(3310), Glossary.GetString(1038), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //多重起動防止用ミューテックス
            ExecuteAuthorize authorize2 = ExecuteAuthorize.GetAuthorize("TRANSCRIPTION_MUTEX");
            if (authorize2 == null)
            {
                MessageBox.Show(Glossary.GetString(3310), Glossary.GetString(1038), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Released right after the null check, so this authorization is not held while the
            // window runs.
            authorize2.Dispose();

            if (training)
            {
                string videoModulePath = Path.Combine(Application.StartupPath, "DictationModule.exe");
                if (File.Exists(videoModulePath) == false)
                {
                    return;
                }
                // The module takes the same mutex when it starts, so it is released before the
                // start; otherwise the module would find it held and quit as a second copy.
                authorize.Dispose();
                System.Diagnostics.Process.Start(videoModulePath);
                return;
            }

            //オートプレイキャンセルドライバ
            canceler = new AutoPlayCanceler();

            try
            {
                MainWindow wnd = new MainWindow();
                // If the constructor already disposed the window, Run is skipped and Main goes
                // straight to cleanup.
                if (!wnd.IsDisposed)
                {
                    Application.Run(wnd);
                }
            }
            catch (Exception ex)
            {
                // The inner try swallows any logging failure so the error box below still appears.
                try
                {
                    Log.CreateInstance(ComponentType.TranscriptionModule);
                    Log.Output(Log.LogType.ERR, "DictWnd.Program", "Main", "予期せぬエラーによりプログラムを終了します。", ex);
                }
                catch (Exception)
                {
                }
                MessageBox.Show("An unexpected error occurred. Please contact your MINOZA dealer.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Reached after the window closes or after the caught error; the authorization is
            // released before the logger.
            authorize.Dispose();
            DSSLogger.LogManager.ReleaseLogger();
        }
        private static void Application_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                // ExceptionObject need not be an Exception, hence the as cast and the message-only
                // log call when it is not.
                System.Exception outEx = e.ExceptionObject as System.Exception;
                Log.CreateInstance(ComponentType.TranscriptionModule);
                if (outEx != null)
                {
                    Log.Output(Log.LogType.ERR, "DictWnd.Program", "Application_UnhandledException", "予期せぬエラーによりプログラムを終了します。", outEx);
                }
                else
                {
                    Log.Output(Log.LogType.ERR, "DictWnd.Program", "Application_UnhandledException", "予期せぬエラーによりプログラムを終了します。");
                }
            }
            catch (Exception)
            {
            }
            MessageBox.Show("An unexpected error occurred. Please contact your MINOZA dealer.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}

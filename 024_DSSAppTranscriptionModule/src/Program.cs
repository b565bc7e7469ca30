/*
 * Starts the transcription module by setting up logging and a last-chance exception handler, then
 * allowing only one running instance and refusing to start when a second named authorization
 * cannot be obtained. It then builds the main window around a playback control and runs the
 * message loop. Exceptions escaping the window are logged and reported to the user, and then the
 * single-instance authorization and the logger are released.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using DSS.GUIControlLib;
using DSS.UtilityLib;
using DSS.WorkflowLib;
using DSS.DSSLogger;
using ComponentType = DSS.DSSLogger.ComponentType;

namespace DSS.App.TranscriptionModule
{
	using Log = DSS.GUIControlLib.Log;
	/// <summary>
	/// アプリケーションのメイン エントリ ポイントです。
	/// </summary>
	static class Program
	{
		#region フィールド

		/// <summary>二重起動チェック</summary>
		static ExecuteAuthorize authorize = null;

		/// <summary>Auto Play キャンセル</summary>
		private static AutoPlayCanceler canceler = null;

		#endregion

		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main()
		{
			Thread.CurrentThread.Name = "TranscriptionModule - Main Thread";
            // The logger is created first so that the startup rejections below can be written to
            // the log.
            Log.CreateInstance(ComponentType.TranscriptionModule);

			AppDomain.CurrentDomain.UnhandledException += (UnhandledExceptionEventHandler)Application_UnhandledException;

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			//二重起動チェック
			ConnectionPlaybackControl conformWindow = new ConnectionPlaybackControl();
			// A null result stops startup; the playback control asks the running window to restore
			// itself.
			authorize = ExecuteAuthorize.GetAuthorize("TRANSCRIPTION_MUTEX");
			if (authorize == null)
			{
                Log.Output(Log.LogType.Error, "Program", "Main", "二重起動防止によりプログラムを終了します。");
                conformWindow.RequestRestoreWindow();
                return;
			}
			//DM連携
			ExecuteAuthorize dmauthorize = ExecuteAuthorize.GetAuthorize("MINOZA-DICTATION");
			if (dmauthorize == null)
			{
                Log.Output(Log.LogType.Error, "Program", "Main", "DMとの同時起動防止によりプログラムを終了します。");
                return;
			}
			// This authorization is only checked, then released at once, and is not held while the
			// module runs.
			dmauthorize.Dispose();

			// AutoPlayキャンセル
			canceler = new AutoPlayCanceler();

			try
			{
				MainWindow formMain = new MainWindow(conformWindow);
				// Run is skipped if the constructor has already disposed the window.
				if (formMain.IsDisposed == false)
				{
					Application.Run(formMain);
				}
			}
			catch (Exception main_exp)
			{
				try
				{
					// The inner try keeps a failure in stopping sound or logging from preventing
					// the message box.
					DSSSystemSoundControl.GetDSSSystemSoundControl().StopControlSystemSound();
                    Log.Output(Log.LogType.Error, "Program", "Main", "予期せぬエラーによりプログラムを終了します。", main_exp);
				}
				catch (Exception) { }
				MessageBox.Show("An unexpected error occurred. Please contact your MINOZA dealer.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			// This is released only after the loop ends, so a second launch stays blocked for the
			// whole session.
			authorize.Dispose();

			// ログ開放処理
			LogManager.ReleaseLogger();
		}

		/// <summary>
		/// アプリケーションログアウト処理.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		static private void Application_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			try
			{
				Exception exc = e.ExceptionObject as Exception;
                // The handler swallows its own failures so that the message box still appears.
                Log.CreateInstance(ComponentType.TranscriptionModule);
				if (exc != null)
				{
                    Log.Output(Log.LogType.Fatal, "Program", "Application_UnhandledException", "予期せぬエラーによりプログラムを終了します。", exc);
				}
				else
				{
                    Log.Output(Log.LogType.Fatal, "Program", "Application_UnhandledException", "予期せぬエラーによりプログラムを終了します。");
				}
			}
			catch (Exception) { }
			MessageBox.Show("An unexpected error occurred. Please contact your MINOZA dealer.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}
}

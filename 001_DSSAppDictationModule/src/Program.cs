/*
 * Starts the dictation application. It sets up logging and a domain-wide unhandled-exception
 * handler, then allows only one running instance and refuses to start while the transcription
 * module runs. After that it runs MainWindow until the window closes, then releases the instance
 * lock and the logger.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using DSS.DSSLogger;
using DSS.WorkflowLib;
using DSS.GUIControlLib;

namespace DSS.App.DictationModule
{
	// DSS.Log (a namespace of DSS.dll) would hide the GUIControlLib Log class for this namespace.
	using Log = DSS.GUIControlLib.Log;

	static class Program
	{
		/// <summary>
		/// Held for the whole run so the single-instance lock stays taken; disposed only after the
		/// message loop ends.
		/// </summary>
		static private ExecuteAuthorize authorize = null;
		static private AutoPlayCanceler canceler = null;

		[STAThread]
		static void Main()
		{
			Thread.CurrentThread.Name = "DictationModule - Main Thread";

			Log.CreateInstance( ComponentType.DictationModule );
			// Registered right after the log exists so exceptions escaping on any thread of the
			// domain are logged and reported.
			Thread.GetDomain().UnhandledException += new UnhandledExceptionEventHandler( Application_UnhandledException );

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault( false );

			ConnectionPlaybackControl remote = new ConnectionPlaybackControl();

			// Dictationの二重起動チェック
			authorize = ExecuteAuthorize.GetAuthorize( "MINOZA-DICTATION" );
			// Null means another instance holds the lock; the running instance is asked through
			// remote to restore its window before this one exits.
			if( authorize == null )
			{
				Log.Output( Log.LogType.ERROR, "Program", "Main", "二重起動防止によりプログラムを終了します。" );
				remote.RequestRestoreWindow();
				return;
			}

			// TMとの同時起動チェック
			ExecuteAuthorize transcription = ExecuteAuthorize.GetAuthorize( "TRANSCRIPTION_MUTEX");
			if( transcription == null )
			{
				Log.Output( Log.LogType.ERROR, "Program", "Main", "TMとの同時起動防止によりプログラムを終了します。" );
				return;
			}
			// The transcription lock is only probed: it is obtained and disposed at once rather
			// than held.
			transcription.Dispose();

			canceler = new AutoPlayCanceler();

			try
			{
				MainWindow window = new MainWindow( remote );
				// If the constructor left the window disposed, Run is skipped and cleanup follows
				// directly.
				if( !window.IsDisposed )
				{
					Application.Run( window );
				}
			}
			catch( Exception ex )
			{
				// Logging has its own try so a logging failure cannot stop the message box.
				try
				{
					Log.Output( Log.LogType.ERROR, "Program", "Main", "予期せぬエラーによりプログラムを終了します。", ex );
				}
				catch( Exception )
				{
				}
				MessageBox.Show( "An unexpected error occurred. Please contact your MINOZA dealer.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}

			// Reached after a normal close or a caught exception, never on the early returns.
			authorize.Dispose();

			LogManager.ReleaseLogger();
		}

		static private void Application_UnhandledException( object sender, UnhandledExceptionEventArgs e )
		{
			try
			{
				// ExceptionObject need not be an Exception; the else branch logs without one.
				Exception ex = e.ExceptionObject as Exception;
				Log.CreateInstance( ComponentType.DictationModule );
				if( ex != null )
				{
					Log.Output( Log.LogType.FATAL, "Program", "Application_UnhandledException", "予期せぬエラーによりプログラムを終了します。", ex );
				}
				else
				{
					Log.Output( Log.LogType.FATAL, "Program", "Application_UnhandledException", "予期せぬエラーによりプログラムを終了します。" );
				}
			}
			catch( Exception )
			{
			}
			MessageBox.Show( "An unexpected error occurred. Please contact your MINOZA dealer.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
		}
	}
}

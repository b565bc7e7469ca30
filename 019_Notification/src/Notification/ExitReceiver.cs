/*
 * Lets one process ask another to exit through a posted window message. The constructor creates a
 * native window titled with a fixed caption. RequestExit, which can run in any process, finds a
 * window by that caption and posts the custom exit message to it. WndProc runs on the thread that
 * created the window; it raises ReceiveExit when that message arrives, then passes every message
 * on to default handling. Failures in window creation, lookup or destruction are swallowed, so
 * callers see only a false return or an event that never fires.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;
using System.ComponentModel;

namespace Notification
{
	/// <summary>
	/// ウィンドウプロシージャをオーバーライドし終了メッセージを受信するクラス
	/// </summary>
	[PermissionSetAttribute(SecurityAction.Demand, Name = "FullTrust")]
	public class ExitReceiver : NativeWindow
	{
        /// <summary>
        /// ウインドウキャプション
        /// </summary>
        private const string windowCaption = "DSSNotification_R5";

        /// <summary>
        /// 終了要求メッセージ
        /// </summary>
		private const uint WM_REQUEST_EXIT = 0x411;

        /// <summary>
        /// 終了要求メッセージを受信
        /// </summary>
		internal event EventHandler ReceiveExit;

        /// <summary>
        /// 指定したクラス名とウィンドウタイトルを持つウィンドウを検索
        /// </summary>
        /// <param name="lpClassName">ウインドウクラス名</param>
        /// <param name="lpWindowName">ウインドウ名</param>
        /// <returns></returns>
		[DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        internal static extern IntPtr FindWindow([In, MarshalAs(UnmanagedType.LPTStr)] string lpClassName, [In, MarshalAs(UnmanagedType.LPTStr)] string lpWindowName);

        /// <summary>
        /// 指定したウインドウのスレッドが作成したメッセージ キューに、メッセージを配置
        /// </summary>
        /// <param name="hWnd">メッセージを送るウインドウハンドル</param>
        /// <param name="Msg">送るメッセージ</param>
        /// <param name="wParam">追加のメッセージ情報</param>
        /// <param name="lParam">追加のメッセージ情報</param>
        /// <returns></returns>
        [DllImport("User32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        internal static extern int PostMessage([In] IntPtr hWnd, [In, MarshalAs(UnmanagedType.U4)] uint Msg, [In, MarshalAs(UnmanagedType.U4)] uint wParam, [In, MarshalAs(UnmanagedType.U4)] uint lParam);

        /// <summary>
        /// コンストラクタ
        /// </summary>
		internal ExitReceiver()
		{
			// Creation errors are caught so construction never throws; if CreateHandle fails, the
			// object exists without a handle and ReceiveExit can never fire.
			try
			{
				uint WS_VISIBLE = 0x80000000;
				CreateParams cp = new CreateParams();
				cp.Caption = windowCaption;
				cp.ClassStyle = (int)(0);
				cp.Style = (int)(WS_VISIBLE);
				// The caption set here is the only thing RequestExit searches for, so both sides
				// depend on windowCaption staying the same.
				this.CreateHandle(cp);
			}
			catch (Win32Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(string.Format("[{0}]: {1}", ex.ErrorCode, ex.Message));
			}
			catch (Exception)
			{
			}
		}

        /// <summary>
        /// Releases the native window when the object is collected; exceptions are discarded
        /// because a finalizer has no caller to report them to.
        /// </summary>
        ~ExitReceiver()
        {
            try
            {
                this.DestroyHandle();
            }
            catch (Exception)
            {
            }
        }
		
        /// <summary>
        /// プロセスに終了要求メッセージを送信
        /// </summary>
        /// <returns>送信成功可否</returns>
        internal static bool RequestExit()
		{
			bool submit = false;

			try
			{
				// A null class name matches a window of any class, so the first top-level window
				// whose title equals the caption is used, whichever process owns it.
				IntPtr hWnd = ExitReceiver.FindWindow(null, ExitReceiver.windowCaption);
				if (hWnd != IntPtr.Zero)
				{
					ExitReceiver.PostMessage(hWnd, ExitReceiver.WM_REQUEST_EXIT, 0, 0);	// 一度で済ませる
					// submit reports only that a target window was found; the PostMessage result
					// is not checked, so true does not prove delivery or that the receiver exited.
					submit = true;
				}
			}
			catch (Exception)
			{
			}

			return submit;
		}

		/// <summary>
		/// ウィンドウプロシージャオーバーライド
		/// </summary>
		/// <param name="m">メッセージ</param>
		[PermissionSetAttribute(SecurityAction.Demand, Name = "FullTrust")]
		protected override void WndProc(ref Message m)
		{
			// Handlers run synchronously on the window's thread before the message reaches the
			// base handler.
			if (m.Msg == WM_REQUEST_EXIT)
			{
				if (this.ReceiveExit != null)
				{
					this.ReceiveExit(this, new EventArgs());
				}
			}

			base.WndProc(ref m);
		}
	}
}

/*
 * Lets one process ask another, already running instance to exit, through a hidden window used as
 * a meeting point. The constructor creates an invisible popup window with a fixed caption.
 * RequestExit, called in the other process, finds that window by its caption and posts a private
 * message to it. WndProc in the owning process turns that message into the ReceiveExit event, so
 * the window has to exist before a request can reach it.
 */
using System;
using System.Diagnostics;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace UpdateManager
{
    /// <summary>
    /// 退出事件报告
    /// </summary>
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class ExitReceiver : System.Windows.Forms.NativeWindow
    {
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        internal static extern IntPtr FindWindow([MarshalAs(UnmanagedType.LPTStr), In]String lpClassName, [MarshalAs(UnmanagedType.LPTStr), In]String lpWindowName);
        [DllImport("User32.dll", CharSet = CharSet.Unicode)]
        internal static extern int PostMessage([In]IntPtr hWnd, [MarshalAs(UnmanagedType.U4), In]uint Msg, [MarshalAs(UnmanagedType.U4), In]uint wParam, [MarshalAs(UnmanagedType.U4), In]uint lParam);

        /// <summary>
        /// RequestExit searches for this caption, so the creating side and the requesting side must
        /// use the same text.
        /// </summary>
        private const string windowCaption = "SOLLATRAUpdateManager_R5";

        private const UInt32 WM_REQUEST_EXIT = 0x0411;

        /// <summary>
        /// 接收到退出消息
        /// </summary>
        internal event EventHandler ReceiveExit;

        /// <summary>
        /// A failure to create the handle is written to Trace and otherwise ignored, which leaves
        /// an instance that RequestExit cannot find.
        /// </summary>
        internal ExitReceiver()
        {
            try
            {
                UInt32 style = 0x80000000; // WS_POPUP
                CreateParams cp = new CreateParams();
                cp.Caption = windowCaption;
                cp.ClassStyle = 0;
                cp.Style = (int)style;
                CreateHandle(cp);
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                Trace.WriteLine(String.Format("[{0}]: {1}", ex.ErrorCode, ex.Message));
            }
            catch
            {
            }
        }

        ~ExitReceiver()
        {
            try
            {
                DestroyHandle();
            }
            catch
            { 
            }
        }

        /// <summary>
        /// True means only that a window with the caption was found and a message was posted to it.
        /// PostMessage's return value is not checked, and the call does not wait for the receiver
        /// to act.
        /// </summary>
        internal static bool RequestExit()
        {
            bool retbool = false;
            try
            {
                IntPtr winHandle = FindWindow(null, ExitReceiver.windowCaption);
                if (winHandle != IntPtr.Zero)
                {
                    PostMessage(winHandle, WM_REQUEST_EXIT, 0, 0);
                    retbool = true;
                }
            }
            catch
            {
            }
            return retbool;
        }

        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // Every message, including the exit request, goes on to base.WndProc after any
            // handlers have run.
            if ((m.Msg == WM_REQUEST_EXIT) && (ReceiveExit != null))
            {
                ReceiveExit(this, new System.EventArgs());
            }
            base.WndProc(ref m);
        }
    }
}

using System;
using System.Windows.Forms;
using DSS.WorkflowLib;

namespace Notification
{
	/// <summary>
	/// 通知プログラムのエントリポイント
	/// </summary>
	static class Program
	{
		/// <summary>
		/// 二重起動防止用の名前
		/// </summary>
		private const string MutexName = "NOTIFICATION_MUTEX";

		/// <summary>
		/// 終了要求メッセージ（ExitReceiver と同じ値）
		/// </summary>
		private const int WM_REQUEST_EXIT = 0x411;

		/// <summary>
		/// 通知機能を作りメッセージループを回す（終了要求で NotificationMain が Application.Exit する）
		/// </summary>
		[STAThread]
		static void Main()
		{
			ExecuteAuthorize authorize = ExecuteAuthorize.GetAuthorize(MutexName);
			if (authorize == null)
			{
				return;
			}

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			// Mono: an Application.Exit made while the notification window is shown modally ends only the
			// window's loop, so the request is noted here and repeated once this loop is idle again.
			ExitRequestFilter filter = new ExitRequestFilter();
			Application.AddMessageFilter(filter);
			Application.Idle += delegate
			{
				if (filter.Requested)
				{
					Application.Exit();
				}
			};

			using (NotificationMain notification = new NotificationMain())
			{
				Application.Run();
			}
			authorize.Dispose();
		}

		/// <summary>
		/// 終了要求メッセージの受信を記録する
		/// </summary>
		private class ExitRequestFilter : IMessageFilter
		{
			internal bool Requested;

			public bool PreFilterMessage(ref Message m)
			{
				if (m.Msg == WM_REQUEST_EXIT)
				{
					this.Requested = true;
				}
				return false;
			}
		}
	}
}

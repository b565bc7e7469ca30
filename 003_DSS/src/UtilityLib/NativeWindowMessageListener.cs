/*
 * Creates a native window and raises WindowMessage for each incoming message whose id is in the
 * list given at construction. Every message, matched or not, still goes to the base WndProc
 * afterwards. If the window cannot be created, the id list is emptied so no events are ever
 * raised. Hotkey uses this window's handle as the target of its RegisterHotKey calls.
 */
using System;
using System.Windows.Forms;

namespace DSS.UtilityLib
{
	/// <summary>
	/// Windowメッセージを受信するNativeWindow
	/// </summary>
	[System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name="FullTrust")]
	public class NativeWindowMessageListener : NativeWindow
	{
		public new event WindowMessageEventHandler WindowMessage = null;

		/// <summary>
		/// Message ids this window reports; it is fixed at construction and set to empty when
		/// handle creation fails.
		/// </summary>
		private uint[]			messageIdList;

		public NativeWindowMessageListener(params uint[] messageIds)
		{
			Init( null, messageIds );
		}

		public NativeWindowMessageListener(string caption, params uint[] messageIds)
		{
			Init( caption, messageIds );
		}

		/// <summary>
		/// Destroys the window handle during finalization and ignores any exception from doing so.
		/// </summary>
		~NativeWindowMessageListener()
		{
			try
			{
				this.DestroyHandle();
			}
			catch(Exception)
			{
			}
		}

		private void Init( string caption, uint[] Messages )
		{
			this.messageIdList = Messages;
			try
			{
				uint	style		= unchecked((uint)0x80000000);

				CreateParams param = new CreateParams();
				// Uses a default caption when none is supplied.
				param.Caption		= caption != null ? caption : "NativeWindowMessageListener";
				param.ClassStyle	= 0;
				param.Style			= unchecked((int)style);
				this.CreateHandle(param);
			}
			catch (System.ComponentModel.Win32Exception)
			{
				// With an empty list, WndProc never raises WindowMessage.
				this.messageIdList = new uint[] {};
			}
			catch (Exception)
			{
				this.messageIdList = new uint[] {};
			}
		}

		[System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name="FullTrust")]
		protected override void WndProc(ref Message m)
		{
			// Scans the list linearly; the break after the first match means a duplicated id still
			// raises the event only once.
			foreach( uint msgid in this.messageIdList )
			{
				if( m.Msg == msgid ) 
				{
					if( this.WindowMessage != null )
					{
						// On 64-bit only the low 32 bits of WParam and LParam are passed on.
						WindowMessageEventArgs	arg = new WindowMessageEventArgs((uint)m.Msg, unchecked((uint)m.WParam.ToInt64()), unchecked((uint)m.LParam.ToInt64()) );

						this.WindowMessage(this, arg);
					}
					break;
				}
			}
			// The base call is always made so default message handling continues after any event.
			base.WndProc (ref m);
		}
	}

	/// <summary>基本Win32メッセージがあった場合に投げられる event</summary>
	public delegate void WindowMessageEventHandler(object sender, WindowMessageEventArgs e);

	/// <summary>基本Win32メッセージ送達場合に通知される event の引数</summary>
	public class WindowMessageEventArgs : EventArgs
	{
		private uint messageId;
		/// <summary>
		/// Holds the low 32 bits of the message's WParam and LParam.
		/// </summary>
		private uint	wparam;
		private uint lparam;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public WindowMessageEventArgs()
		{
			this.messageId	= 0;
			this.wparam	= 0;
			this.lparam	= 0;
		}
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="messageid"></param>
		/// <param name="wparam"></param>
		/// <param name="lparam"></param>
		public WindowMessageEventArgs(uint messageid, uint wparam, uint lparam)
		{
			this.messageId	= messageid;
			this.wparam	= wparam;
			this.lparam	= lparam;
		}

		/// <summary>
		/// WM_ID を返します。
		/// </summary>
		public uint MessageId
		{
			get
			{
				return this.messageId;
			}
		}

		/// <summary>
		/// WParam を返します
		/// </summary>
		public uint wParam
		{
			get
			{
				return this.wparam;
			}
		}

		/// <summary>
		/// LParam を返します
		/// </summary>
		public uint lParam
		{
			get
			{
				return this.lparam;
			}
		}
	}
}

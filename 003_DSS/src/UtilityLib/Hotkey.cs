/*
 * Registers global hot keys against the window of a NativeWindowMessageListener and turns them
 * into KeyDown and KeyUp events. When WM_HOTKEY arrives, OnHotKey finds the entry by id, marks it
 * down, starts a 50 ms timer and raises KeyDown. On each tick the timer polls GetAsyncKeyState and
 * raises KeyUp once the main key or any required modifier is up, then stops itself when no entry
 * is still down. keyList stays ordered by registration id, and those ids are the ones passed to
 * RegisterHotKey and UnregisterHotKey.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;

namespace DSS.UtilityLib
{
	using ResultCode = DSS.FileOperationLib.ResultCode;
	/// <summary>
	/// id is the number registered with the system for this key; keydown is true from KeyDown until
	/// the timer reports the release.
	/// </summary>
	class HotKeyInfo
	{
   		public int	id;
		public Keys key;
		public bool	keydown;
	}

	/// <summary>
	/// Hotkey を監視するクラス
	/// ホットキーが押されると KeyDown イベントを、
	/// 離されると KeyUp イベントを発生させる。
	/// </summary>
	public class Hotkey : IDisposable
	{
		#region イベント通知

		/// <summary>ホットキーが押された事を通知する event</summary>
		public new		event KeyEventHandler	KeyDown  = null;

		/// <summary>ホットキーが外された事を通知する event</summary>
        public new		event KeyEventHandler	KeyUp    = null;

		#endregion
		private				System.ComponentModel.Container		components;
        private System.Windows.Forms.Timer timerWatch;

		/// <summary>
		/// Stays null if the message window cannot be created; later calls that touch
		/// listener.Handle then throw inside their try blocks and return VALUE_ERR.
		/// </summary>
		private	NativeWindowMessageListener		listener = null;
		private ArrayList		    			keyList;

		#region コンストラクタ・デストラクタ

		public Hotkey()
		{
			InitializeComponent();

			this.keyList			= null;
			this.listener			= null;
			try
			{
				this.keyList		= new ArrayList();
				this.listener		= new NativeWindowMessageListener( Win32.WM_HOTKEY );
				this.listener.WindowMessage += new WindowMessageEventHandler(OnHotKey);
			}
			catch (Exception)
			{
				this.listener		= null;
			}
		}

		/// <summary>
		/// Finalization goes through Dispose, so all system registrations are released even without
		/// an explicit call.
		/// </summary>
		~Hotkey()
		{
			Dispose();
		}

        #endregion

		#region 機能
		/// <summary>
		/// リソースの全解放
		/// </summary>
		public void Dispose()
		{
			if (this.timerWatch != null)
			{
				this.timerWatch.Dispose();
				this.timerWatch = null;
			}
			if (this.components != null)
			{
				this.components.Dispose();
				this.components = null;
			}
			// Registrations are released last, after the timer and container are disposed.
			AllUnregisterHotkey();
 		}
        

		/// <summary>
		/// Hotkeyを登録する
		/// </summary>
		/// <param name="key">登録Hotkey</param>
		/// <returns>リザルトコード</returns>
		public ResultCode RegisterHotkey( Keys key )
		{
			ResultCode		rc = ResultCode.VALUE_ERR;
			try
			{
				HotKeyInfo	info	= null;
				bool		keyUsed = false;
				int			insertIndex = -1;
				int i;
				// The loop does not stop at a match, because it has to look for a duplicate key
				// across the whole list while also finding the first free id.
				for( i=0; i<this.keyList.Count; i++ )
				{
					info = (HotKeyInfo)this.keyList[i];
					if( key == info.key )
					{
						keyUsed = true;
					}
					// The entry at index i is expected to hold id i+1, so a larger id marks a gap;
					// for ids [1,2,4], index 2 is chosen, the new id is 3 and the list becomes
					// [1,2,3,4].
					if( insertIndex < 0 && i+1 < info.id )
					{
						insertIndex = i;
					}
				}
				if( insertIndex < 0 )
				{
					// Without a gap the new entry is appended with id Count+1.
					insertIndex = i;
				}
				if( keyUsed == false )
				{
					uint	flag = 0;

					// Modifier bits of Keys become MOD flags, and the low word is the virtual-key
					// code; for example Keys.Control | Keys.F5 gives CONTROL plus the code for F5.
					if((key & Keys.Shift) != 0)
					{
						flag |= (uint)Win32.MOD.SHIFT;
					}
					if((key & Keys.Control) != 0)
					{
						flag |= (uint)Win32.MOD.CONTROL;
					}
					if((key & Keys.Alt) != 0)
					{
						flag |= (uint)Win32.MOD.ALT;
					}
					int tmp = Win32.RegisterHotKey(this.listener.Handle, insertIndex + 1, flag, BitMacro.LoWord( (uint)key ) );
					// A nonzero return means the system accepted the registration; only then is
					// the entry stored, so a refusal leaves keyList unchanged.
					if( tmp != 0 )
					{
						info		= new HotKeyInfo();
						info.id		= insertIndex + 1;
						info.key	= key;
						this.keyList.Insert(insertIndex, info);
						rc = ResultCode.SUCCESS;
					}
				}
			}
			catch (Win32Exception)
			{
			}
			catch (Exception)
			{
			}
			return rc;
		}

		/// <summary>
		/// Hotkeyを解除する
		/// </summary>
		/// <param name="key">解除するhotkey</param>
		/// <returns>リザルトコード</returns>
		public ResultCode UnregisterHotkey( Keys key )
		{
			ResultCode		rc = ResultCode.VALUE_ERR;
			try
			{
				HotKeyInfo	info	= null;
				int i;
				for( i=0; i<this.keyList.Count; i++ )
				{
					info = (HotKeyInfo)this.keyList[i];
					if( key == info.key )
					{
						break;
					}
				}
				// i reaches Count only when no entry matches, and the result is then VALUE_ERR.
				if( i < this.keyList.Count )
				{
					int	tmp = Win32.UnregisterHotKey(listener.Handle, info.id);
					if( tmp != 0 )
					{
						// The entry is removed only after the system confirms the unregistration.
						this.keyList.Remove(info);
						rc = ResultCode.SUCCESS;
					}
				}
			}
			catch (Win32Exception)
			{
			}
			catch (Exception)
			{
			}
			return rc;
		}

		/// <summary>
		/// 登録済Hotkeyをすべて解除する
		/// </summary>
		/// <returns>リザルトコード</returns>
		public ResultCode AllUnregisterHotkey()
		{
			ResultCode		rc = ResultCode.VALUE_ERR;
			try
			{
				HotKeyInfo	info = new HotKeyInfo();
				int i;
				for( i=0; i<this.keyList.Count; i++ )
				{
					info = (HotKeyInfo)this.keyList[i];
					// Per-key results are ignored, and the list is cleared regardless of them.
					Win32.UnregisterHotKey(listener.Handle, info.id);
				}
				this.keyList.Clear();
			}
			catch (Win32Exception)
			{
			}
			catch (Exception)
			{
			}
			return rc;
		}

		#endregion

		protected void OnHotKey(object sender, WindowMessageEventArgs e)
		{
			if( e.MessageId == Win32.WM_HOTKEY )
			{
				if( this.KeyDown != null )
				{
					HotKeyInfo	info;
					// For WM_HOTKEY, wParam carries the id given at registration.
					int _id = (int)e.wParam;
					for( int i=0; i< this.keyList.Count; i++ )
					{
						info = (HotKeyInfo)this.keyList[i];
						if( _id == info.id )
						{
							// Further WM_HOTKEY messages for a key still marked down are dropped
							// until the timer has seen it released.
							if( info.keydown == true )
							{
								// 処理中なので無視
								return;
							}
							info.keydown = true;
							// Starts release polling; it must be enabled before KeyDown so that a
							// handler which blocks does not delay the state being set.
							this.timerWatch.Enabled = true;
							this.KeyDown(this, new KeyEventArgs( info.key) );
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// キー押下を監視する
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void timerWatch_Tick(object sender, EventArgs e)
		{
			HotKeyInfo info;
			bool	bAllRelase = false;
			for( int i=0; i< this.keyList.Count; i++ )
			{
				info = (HotKeyInfo)this.keyList[i];
				if( info.keydown == true )
				{
					bool	bRelease = false;
					bAllRelase = true;
					// A negative GetAsyncKeyState value means the key is down, so >= 0 means it is
					// up; releasing any part of the combination counts as releasing the hotkey.
					if( ( info.key & Keys.Alt ) == Keys.Alt && Win32.GetAsyncKeyState( (int)Keys.Menu ) >= 0 )
					{
						bRelease = true;
					}
					if( ( info.key & Keys.Control ) == Keys.Control && Win32.GetAsyncKeyState( (int)Keys.ControlKey ) >= 0 )
					{
						bRelease = true;
					}
					if( ( info.key & Keys.Shift ) == Keys.Shift && Win32.GetAsyncKeyState( (int)Keys.ShiftKey ) >= 0 )
					{
						bRelease = true;
					}
					if( Win32.GetAsyncKeyState( BitMacro.LoWord( (uint)info.key ) ) >= 0 )
					{
						bRelease = true;
					}
					if( bRelease == true )
					{
						info.keydown = false;
						if( this.KeyUp != null )
						{
							this.KeyUp(this, new KeyEventArgs( info.key) );
						}
					}
				}
			}
			// The flag is set when any entry was still down at the start of this tick; if none
			// was, the timer stops until the next KeyDown.
			if( bAllRelase == false )
			{
				this.timerWatch.Enabled = false;
			}
		}

		/// <summary>
		/// Creates the container and a 50 ms Windows Forms timer whose Tick drives release
		/// detection; it starts disabled.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timerWatch = new System.Windows.Forms.Timer( this.components );
			this.timerWatch.Interval		= 50;
			this.timerWatch.Tick += new System.EventHandler(this.timerWatch_Tick);
		}
	}
}

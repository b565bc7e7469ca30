/*
 * Lets the first process that creates a named shared memory block act as the receiver of command
 * lines sent by later processes. The first instance creates a hidden popup window and the mapping,
 * then stores that window's handle with an empty command line; later instances only open the
 * existing mapping. Setting CommandLine in a later instance writes the text into the mapping and
 * sends WM_PLAY_REQUEST to the stored window. Its WndProc then raises ReceiveCommand, and the
 * receiver reads CommandLine there. Dispose destroys the window and closes the mapping handle.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Security.Policy;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using System.Windows.Forms;

// DSSʂ̖Htzt@Cǂݏݗp̶޽B
// Оُ͐K\݂̂ŔłȂQCg.

using DSS.UtilityLib;

namespace DSS.WorkflowLib
{
	/// <summary>
	/// VhlpUST@Es
	/// </summary>
	public sealed class PlaybackControlShareData : NativeWindow, IDisposable
	{
		#region CustomDataTypeDefine

		/// <summary>
		/// The layout is shared between processes: a window handle followed by a fixed
		/// 4094-character UTF-16 buffer. Every process must use the same layout, because
		/// MappingSize is derived from it.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
			private struct PLAYCTRLSHARE
		{
			internal IntPtr hWnd;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=4094)]
			internal string CommandLine;
		}

		#endregion CustomDataTypeDefine

		#region ClassVariable

		/// <summary>
		/// VhpUST@݂鎞̔
		/// </summary>
		private bool first = false;

		/// <summary>
		/// Ԏݒ肳ꂽɔfCxg
		/// </summary>
		public event EventHandler ReceiveCommand;

		#endregion ClassVariable

		#region CallbackMessage

		/// <summary>
		/// ^XNbg錾Kv͂
		/// </summary>
		private uint MappingSize = (uint)Marshal.SizeOf(typeof(PLAYCTRLSHARE));

		/// <summary>
		/// VhlpUST@ւ̃nh
		/// </summary>
		private IntPtr hMapping = IntPtr.Zero;

		/// <summary>
		/// sԃbZ[W
		/// </summary>
		private const uint WM_PLAY_REQUEST = 0x2501;

		/// <summary>
		/// VhlpUST@Ƀ}bsOp̖O
		/// </summary>
		private const string MappingName = "DSS_PlaybackControlShareData";

		#endregion CallbackMessage

		#region Init/Term

		/// <summary>
		/// RXgN^
		/// </summary>
		public PlaybackControlShareData()
		{
			try
			{
				// }bsOɑ݂VhlpUST@ݏ݂܂B
				hMapping = Win32.OpenFileMapping(FILEMAPPING_ACCESS.ALL_ACCESS, false, MappingName);
				// A failed OpenFileMapping means no process holds the mapping yet, so this
				// instance becomes the receiver.
				if (hMapping == IntPtr.Zero)
				{
					uint popupStyle = 0x80000000; // WS_POPUP
					// eEB쐬
					CreateParams param = new CreateParams();
					param.Caption = MappingName;
					param.ClassStyle = 0;
					param.Style = (int)popupStyle;
					// The window exists only to receive WM_PLAY_REQUEST; its handle is written
					// into the mapping below.
					CreateHandle(param);

                    // VhlpUST@쐬
                    hMapping = Win32.CreateFileMapping(new IntPtr(-1),
													null,
													FILEMAPPING_PROTECT.PAGE_READWRITE,
													0,
													MappingSize,
													MappingName);
					// Marks this instance as the receiver, which also makes the CommandLine setter
					// do nothing in this process.
					first = true;

					// VhlpUST@ɏhEԍZbgB
					IntPtr pPlayControl = Win32.MapViewOfFile(hMapping, FILEMAPPING_ACCESS.ALL_ACCESS, 0, 0, MappingSize);
					if (pPlayControl != IntPtr.Zero)
					{
						PLAYCTRLSHARE playctrl;
						playctrl.hWnd = base.Handle;
						playctrl.CommandLine = "";
						Marshal.StructureToPtr(playctrl, pPlayControl, false);
                        Win32.UnmapViewOfFile(pPlayControl);
					}
				}
			}
			catch(Exception)
			{}
		}

		/// <summary>
		/// fXgN^
		/// </summary>
		~PlaybackControlShareData()
		{
			// Dispose resets hMapping, so running it again from the finalizer after an explicit
			// call does not close the handle a second time.
			this.Dispose();
		}

		public void Dispose()
		{
			try
			{
				DestroyHandle();
			}
			catch(Exception)
			{}
			if (hMapping != IntPtr.Zero)
			{
				Win32.CloseHandle(hMapping);
				hMapping = IntPtr.Zero;
			}
		}

		#endregion Init/Term

		#region EventProcedure

		/// <summary>
		/// r[toEg
		/// </summary>
        [PermissionSet(SecurityAction.Demand, Name="FullTrust")]
		protected override void WndProc(ref Message m)
		{
			switch (m.Msg)
			{
				// Raised while the sender's SendMessage is waiting, so the sender's setter returns
				// only after the handlers have finished.
				case (int)WM_PLAY_REQUEST:
				{
					if (ReceiveCommand != null)
						ReceiveCommand(this, new EventArgs());
				}
				break;
			}
			// Every message, WM_PLAY_REQUEST included, still goes on to default handling.
			base.WndProc (ref m);
		}

        #endregion EventProcedure

        #region Properties

		/// <summary>
		/// VhlpUST@쐬EsꂽKv
		/// </summary>
		public bool IsFirst
		{
			get { return(first); }
		}

		/// <summary>
		/// VhlpUST@v[[hoR}hCݒ/br/>
		/// ̎܂ʂȃr[toĂ鎞͂̃A|veƂɎg܂B<br/>
		/// getł݂͌́Aݔق̃v[[hRªݒ肳͂܂B
		/// </summary>
		public string CommandLine
		{
			get
			{
				// Maps a fresh view on every call and unmaps it after copying the string; any
				// failure returns an empty string.
				string cmd = "";

				try
				{
					if (hMapping != IntPtr.Zero)
					{
						IntPtr ptrPlaybackCtrl = Win32.MapViewOfFile(hMapping, FILEMAPPING_ACCESS.ALL_ACCESS, 0, 0, MappingSize);
						if (ptrPlaybackCtrl != IntPtr.Zero)
						{
							PLAYCTRLSHARE pc;
							pc = (PLAYCTRLSHARE)Marshal.PtrToStructure(ptrPlaybackCtrl, typeof(PLAYCTRLSHARE));
							cmd = pc.CommandLine;
                            Win32.UnmapViewOfFile(ptrPlaybackCtrl);
						}
					}
				}
				catch(Exception)
				{}
				return(cmd);
			}
			set
			{
				// lݒsB
				if (first)
					return;

				// Reads the whole structure first, so the stored window handle is kept when only
				// the text is replaced.
				try
				{
					if (hMapping != IntPtr.Zero)
					{
                        IntPtr ptrPlaybackCtrl = Win32.MapViewOfFile(hMapping, FILEMAPPING_ACCESS.ALL_ACCESS, 0, 0, MappingSize);
						if (ptrPlaybackCtrl != IntPtr.Zero)
						{
							PLAYCTRLSHARE pc = (PLAYCTRLSHARE)Marshal.PtrToStructure(ptrPlaybackCtrl, typeof(PLAYCTRLSHARE));
							pc.CommandLine = value;
							Marshal.StructureToPtr(pc, ptrPlaybackCtrl, false);
                            // The view is unmapped before the message is sent, and the receiver
                            // maps its own view in the getter. IsWindow skips the send when the
                            // stored window no longer exists.
                            Win32.UnmapViewOfFile(ptrPlaybackCtrl);

							// vOɑ΂čĊw
							if (Win32.IsWindow(pc.hWnd))
                                Win32.SendMessage(pc.hWnd, WM_PLAY_REQUEST, 0, 0);
						}
					}
				}
				catch(Exception)
				{}
			}
		}

        #endregion Properties
    }
}

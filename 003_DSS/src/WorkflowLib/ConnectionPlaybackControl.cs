/**
    定型の再生を制御するクラス。
    参考:	http://www.microsoft.com/japan/msdn/library/ja/cpref/html/frlrfsystemruntimeinteropservicesmarshalclasspintopeicrotopic.htm
			http://support.microsoft.com/default.aspx?scid=http://support.microsoft.com:80/support/kb/articles/Q195/0/04.asp&ln=ja
			http://support.microsoft.com/kb/319140/ja
*/
using System;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using DSS.UtilityLib;
using DSS.FileOperationLib.Log;


namespace DSS.WorkflowLib
{
	using ResultCode = DSS.FileOperationLib.ResultCode;
	/// <summary>
    /// 各ウィンドウ起動間に良好にやり取りが出来るように構成されたコントロール。
	/// </summary>
	/// <remarks>
    /// 共有メモリとウィンドウメッセージを使い、二つのプロセスの間で要求をやり取りします。
	/// </remarks>
	public sealed class ConnectionPlaybackControl : NativeWindow , IDisposable
	{
		/// <summary>
		/// 要求の種類を表す列挙子。
		/// </summary>
		private enum ReqCommand : uint
		{
			/// <summary>
			/// These command values are written into the receiver's slot; Show starts at 1, so the
			/// zero left in a cleared slot matches no command.
			/// </summary>
			Show	=	1u,
			Hide,
			Close,
			Text,
            Restore
		}
		/// <summary>
		/// 共有メモリとして割り付ける情報定義。
		/// </summary>
		[StructLayout(LayoutKind.Sequential,CharSet=CharSet.Unicode)]
		struct CONNECTPLAYCTRLINFO
		{
			/// <summary>
			/// Each slot holds the owning window handle, the pending command and its text; a zero
			/// hWnd marks a free slot.
			/// </summary>
			internal	IntPtr		hWnd;		//	プロセスのウィンドウハンドル
			internal	ReqCommand	Command;	//	要求コマンド
            /// <summary>
            /// The text is marshalled inline as a fixed array of 1016 Unicode characters, which
            /// gives every slot the same fixed size so the two slots can sit back to back in the
            /// mapping.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1016)]
			internal	string		Text;		//	要求で飛ばすテキスト
		}

		/// <summary>
		/// Window メッセージ WM_DSS_CONTACTの定義
		/// </summary>
		private const	uint	WM_DSS_CONTACT		=	0x2502u;
		/// <summary>
		///	共有メモリ名の定義
		/// </summary>
		private	const	string	MappingName			=	"DSS_ConnectionPlaybackControl";

        /// <summary>
        /// 定型ウィンドウを表示要求されると発生するイベント。
        /// </summary>
        public	event System.EventHandler	DemandedShowWindow;
        /// <summary>
        /// 定型ウィンドウを非表示要求されると発生するイベント。
        /// </summary>
        public	event System.EventHandler	DemandedHideWindow;
        /// <summary>
        /// 定型ウィンドウを閉じるよう要求されると発生するイベント。
        /// </summary>
        public	event System.EventHandler	DemandedCloseWindow;
        /// <summary>
        /// 定型ウィンドウを復元するよう要求されると発生するイベント。
        /// </summary>
        public	event System.EventHandler	DemandedRestoreWindow;
        /// <summary>
        /// ﾃｷｽﾄの送付が起きると発生するイベント。
        /// </summary>
		public	event System.EventHandler	ReceiveText;

        /// <summary>
        /// 自身の情報。
        /// </summary>
		private CONNECTPLAYCTRLINFO	myInfo		=	new	CONNECTPLAYCTRLINFO();
		/// <summary>
		/// 1件の情報域長。
		/// </summary>
		private	uint				OneDataSize	=	Convert.ToUInt32(Marshal.SizeOf(typeof(CONNECTPLAYCTRLINFO)));
		/// <summary>
		/// 共有メモリの域長。
		/// </summary>
		private	uint				MappingSize	=	Convert.ToUInt32(Marshal.SizeOf(typeof(CONNECTPLAYCTRLINFO)) * 2);
		/// <summary>
		/// 共有メモリへのハンドル
		/// </summary>
		private	IntPtr				hMapping	=	IntPtr.Zero;

        /// <summary>
        /// ConnectionPlaybackControlクラスの新しいインスタンスを初期化します
        /// </summary>
		public	ConnectionPlaybackControl() : base()
		{
			// Every step sits inside a try whose catch is empty, so construction never throws; if
			// the mapping cannot be opened or created, hMapping stays zero and every later request
			// returns its initial result code.
			try
			{
				// 役割の構築
                int nStyle = 1 << 31;
				// This window exists only to receive the contact message; its handle is what the
				// peer process finds in shared memory and sends to.
				CreateParams	prms	=	new	CreateParams();
				prms.Caption		=	MappingName;
				prms.ClassStyle		=	0;
				prms.Style			=	nStyle;
                CreateHandle(prms);
				// myInfo.hWnd identifies this instance's slot in every later read of the shared
				// memory.
				myInfo.hWnd			=	this.Handle;
				bool	bNewArea	=	false;
				//	共有メモリ
				//	既に有るなら開いて、無ければ新規に確保
				hMapping	=	Win32.OpenFileMapping(FILEMAPPING_ACCESS.ALL_ACCESS, false, MappingName);
				if	(hMapping	==	IntPtr.Zero)
				{
					hMapping	=	Win32.CreateFileMapping(unchecked((IntPtr)(int)0xFFFFFFFF), null
												,FILEMAPPING_PROTECT.PAGE_READWRITE
												, (uint)0, (uint)MappingSize, MappingName);
					// bNewArea is set only when this instance created the mapping, so only the
					// creator writes the initial empty slots.
					bNewArea	=	true;
				}
				if	(hMapping	!=	IntPtr.Zero)
				{
					//	ビューを割り当てて
					IntPtr	ptr	=	Win32.MapViewOfFile(hMapping, FILEMAPPING_ACCESS.ALL_ACCESS, (uint)0, (uint)0, MappingSize);
					if	(ptr	!=	IntPtr.Zero)
					{
						//	新規に確保した共有メモリ領域なら初期化
						if	(bNewArea)
						{
							CONNECTPLAYCTRLINFO	ci	=	new CONNECTPLAYCTRLINFO();
							// Both slots are written with a default struct, so both start with a
							// zero hWnd and count as free. For example, in a 64-bit process a slot
							// is 8 + 4 + 2032 bytes padded to 2048, so the second slot starts 2048
							// bytes in.
							Marshal.StructureToPtr(ci, ptr, false);
							Marshal.StructureToPtr(ci, (IntPtr)((long)ptr + (int)OneDataSize), false);
						}
						//	情報集めておいて
						CONNECTPLAYCTRLINFO[]	infos	=	new CONNECTPLAYCTRLINFO[2];
						infos[0]	=	(CONNECTPLAYCTRLINFO)Marshal.PtrToStructure(ptr, typeof(CONNECTPLAYCTRLINFO));
						infos[1]	=	(CONNECTPLAYCTRLINFO)Marshal.PtrToStructure((IntPtr)((long)ptr + (int)OneDataSize), typeof(CONNECTPLAYCTRLINFO));
						//	空いている領域に自身の情報を格納
						for	(int idx = 0; idx < 2; idx++)
						{
							// The first free slot is claimed. If both already hold handles, this
							// instance registers nowhere, so GetCommand finds no slot and contact
							// messages raise no event.
							if	(infos[idx].hWnd == IntPtr.Zero)
							{
								infos[idx].hWnd		=	myInfo.hWnd;
								// Only hWnd is changed, and the slot is written back at offset idx
								// * OneDataSize.
								Marshal.StructureToPtr(infos[idx], (IntPtr)((long)ptr + (idx * OneDataSize)), false);
								break;
							}
						}
                        //	ビューを解放
                        Win32.UnmapViewOfFile(ptr);
					}
				}
			}
			catch (Exception)
			{
			}
		}
        /// <summary>
        /// インスタンスを破棄します。
        /// </summary>
        ~ConnectionPlaybackControl()
        {
            // The finalizer reuses Dispose; because hMapping is zeroed, a second call skips the
            // shared-memory part.
            Dispose();
        }

        /// <summary>
        /// 後始末をします。
        /// </summary>
        public void Dispose()
        {
            if (hMapping != IntPtr.Zero)
            {
                // The slot is cleared before the handle is closed, because RemoveMyInfo maps a
                // view through hMapping; clearing it frees the slot for another instance.
                RemoveMyInfo();
                Win32.CloseHandle(hMapping);
                hMapping = IntPtr.Zero;
            }
            try
            {
                DestroyHandle();
            }
            catch (Exception)
            {
                // 失敗しても後始末なので無視する
            }
        }
		/// <summary>
		/// メッセージを処理する。
		/// </summary>
		[System.Security.Permissions.PermissionSetAttribute(System.Security.Permissions.SecurityAction.Demand, Name="FullTrust")]
		protected override void WndProc(ref Message m)
		{
			// The contact message carries no data: the command is read from this instance's own
			// slot in shared memory. Every message, this one included, still goes on to
			// base.WndProc.
			if	(m.Msg == WM_DSS_CONTACT)
			{
				CONNECTPLAYCTRLINFO	inf;
				if	(GetCommand(out inf)	==	ResultCode.SUCCESS)
				{
					switch	(inf.Command)
					{
						case	ReqCommand.Show:
							if	(DemandedShowWindow != null)
							{
								DemandedShowWindow(this, new System.EventArgs());
							}
							break;
						case	ReqCommand.Hide:
							if	(DemandedHideWindow != null)
							{
								DemandedHideWindow(this, new System.EventArgs());
							}
							break;
						case	ReqCommand.Close:
							if	(DemandedCloseWindow != null)
							{
								DemandedCloseWindow(this, new System.EventArgs());
							}
							break;
						case	ReqCommand.Text:
							// The text is stored before ReceiveText is raised, so a handler can
							// read it through the Text property.
							myInfo.Text	=	inf.Text;
							if	(ReceiveText != null)
							{
								ReceiveText(this, new System.EventArgs());
							}
							break;
                        case ReqCommand.Restore:
                            if (DemandedRestoreWindow != null)
                            {
                                DemandedRestoreWindow(this, new System.EventArgs());
                            }
                            break;
						default:
							break;
					}
				}
			}
			base.WndProc (ref m);
		}

        /// <summary>
        /// 定型ウィンドウを表示要求します。
        /// </summary>
        /// <returns>要求の成否</returns>
		public	ResultCode	RequestShowWindow()
		{
			return SendCommand(ReqCommand.Show, "");
		}
        /// <summary>
        /// 定型ウィンドウを非表示要求します。
        /// </summary>
        /// <returns>要求の成否</returns>
		public	ResultCode	RequestHideWindow()
		{
			return SendCommand(ReqCommand.Hide, "");
		}
        /// <summary>
        /// 定型ウィンドウに閉じるよう要求します。
        /// </summary>
        /// <returns>要求の成否</returns>
		public	ResultCode	RequestCloseWindow()
		{
			return SendCommand(ReqCommand.Close, "");
		}
        /// <summary>
        /// テキストを送る。
        /// </summary>
        /// <returns>送付の成否</returns>
		public	ResultCode	SendText(string text)
		{
			return SendCommand(ReqCommand.Text, text);
		}
        /// <summary>
        /// 定型ウィンドウを復元するよう要求します。
        /// </summary>
        /// <returns>要求の成否</returns>
        public ResultCode RequestRestoreWindow()
        {
            return SendCommand(ReqCommand.Restore, "");
        }

        /// <summary>
        /// テキストを取ります。
        /// </summary>
		public	string	Text
		{
			// Holds the last received text; it is null until a Text command arrives, because
			// myInfo starts as a default struct.
			get	{	return myInfo.Text;	}
		}

        /// <summary>
        /// 別プロセスへ命令を送ります。
        /// </summary>
        /// <param name="command">命令</param>
        /// <param name="txet">テキスト</param>
        /// <returns>命令の成否</returns>
		private	ResultCode	SendCommand(ReqCommand command, string txet)
		{
			// rc keeps this initial value unless a message is actually sent to a peer.
			ResultCode	rc	=	(ResultCode)(-100000);

			try
			{
				//	共有メモリ
				if	(hMapping != IntPtr.Zero)
				{
					//	ビューを割り当てて
					IntPtr	ptr	=	Win32.MapViewOfFile(hMapping, FILEMAPPING_ACCESS.ALL_ACCESS, (uint)0, (uint)0, MappingSize);
					if	(ptr	!=	IntPtr.Zero)
					{
						//	情報集めておいて
						CONNECTPLAYCTRLINFO[]	infos	=	new CONNECTPLAYCTRLINFO[2];
						infos[0]	=	(CONNECTPLAYCTRLINFO)Marshal.PtrToStructure(ptr, typeof(CONNECTPLAYCTRLINFO));
						infos[1]	=	(CONNECTPLAYCTRLINFO)Marshal.PtrToStructure((IntPtr)((long)ptr + (int)OneDataSize), typeof(CONNECTPLAYCTRLINFO));
						//	相手を探して
						for	(int idx = 0; idx < 2; idx++)
						{
							// The peer is the first slot that is occupied and not owned by this
							// instance; only that one peer is tried.
							if	(infos[idx].hWnd != IntPtr.Zero
							&&	infos[idx].hWnd != myInfo.hWnd)
							{
								//	指示・情報を送付
								infos[idx].Command	=	command;
								// Text is cleared for every command other than Text, so the
								// receiver never sees text left by an earlier request.
								infos[idx].Text		=	"";
								if	(command == ReqCommand.Text)
									infos[idx].Text		=	txet;
								// The slot is written before the window check, so if the peer
								// window no longer exists the command stays in its slot, no
								// message is sent and rc is unchanged.
								Marshal.StructureToPtr(infos[idx], (IntPtr)((long)ptr + (idx * OneDataSize)), false);
                                // ウィンドウが生き残っているか確認
                                if (!Win32.IsWindow(infos[idx].hWnd))
                                {
                                    // 生き残っていなかった場合、ループから抜ける
                                    break;
                                }
                                // メッセージを送信
                                Win32.SendMessage(infos[idx].hWnd,
                                    (uint)WM_DSS_CONTACT, 0, 0);
                                // SendMessage waits until the peer's window procedure has handled
                                // the message, so the peer reads its slot while the data is in
                                // place; SUCCESS is set whatever the peer did with it.
                                rc = ResultCode.SUCCESS;
                                break;
							}
						}
                        //	ビューを解放
                        Win32.UnmapViewOfFile(ptr);
					}
				}
			}
			catch (Exception)
			{
			}
			return rc;
		}
        /// <summary>
        /// 命令の取得
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
		private	ResultCode	GetCommand(out CONNECTPLAYCTRLINFO info)
		{
			ResultCode	rc	=	(ResultCode)(-100000);
			// info gets a default value first, so the out parameter is set on every failure path.
			info			=	new CONNECTPLAYCTRLINFO();

			try
			{
				//	共有メモリ
				if	(hMapping != IntPtr.Zero)
				{
					//	ビューを割り当てて
					IntPtr	ptr	=	Win32.MapViewOfFile(hMapping, FILEMAPPING_ACCESS.ALL_ACCESS, (uint)0, (uint)0, MappingSize);
					if	(ptr	!=	IntPtr.Zero)
					{
						//	情報集めておいて
						CONNECTPLAYCTRLINFO[]	infos	=	new CONNECTPLAYCTRLINFO[2];
						infos[0]	=	(CONNECTPLAYCTRLINFO)Marshal.PtrToStructure(ptr, typeof(CONNECTPLAYCTRLINFO));
						infos[1]	=	(CONNECTPLAYCTRLINFO)Marshal.PtrToStructure((IntPtr)((long)ptr + (int)OneDataSize), typeof(CONNECTPLAYCTRLINFO));
						//	自身の情報
						for	(int idx = 0; idx < 2; idx++)
						{
							// Matching on this instance's own window handle finds the slot that
							// SendCommand in the other process wrote; the command is left in the
							// slot after reading.
							if	(infos[idx].hWnd == myInfo.hWnd)
							{
                                // 注意：CONNECTPLAYCTRLINFO 型 は 値型なので info に代入するとインスタンスのコピーが生成される
								info	=	infos[idx];
                                rc = ResultCode.SUCCESS;
                                break;
							}
						}
                        //	ビューを解放
                        Win32.UnmapViewOfFile(ptr);
					}
				}
			}
			catch (Exception)
			{
			}
			return rc;
		}
        /// <summary>
        /// 自分の情報を除去する。解体用。
        /// </summary>
		private	ResultCode	RemoveMyInfo()
		{
			ResultCode	rc	=	(ResultCode)(-100000);

			try
			{
				//	共有メモリ
				if	(hMapping != IntPtr.Zero)
				{
					//	ビューを割り当てて
					IntPtr	ptr	=	Win32.MapViewOfFile(hMapping, FILEMAPPING_ACCESS.ALL_ACCESS, (uint)0, (uint)0, MappingSize);
					if	(ptr	!=	IntPtr.Zero)
					{
						//	情報集めておいて
						CONNECTPLAYCTRLINFO[]	infos	=	new CONNECTPLAYCTRLINFO[2];
						infos[0]	=	(CONNECTPLAYCTRLINFO)Marshal.PtrToStructure(ptr, typeof(CONNECTPLAYCTRLINFO));
						infos[1]	=	(CONNECTPLAYCTRLINFO)Marshal.PtrToStructure((IntPtr)((long)ptr + (int)OneDataSize), typeof(CONNECTPLAYCTRLINFO));
						//	自身の情報
						for	(int idx = 0; idx < 2; idx++)
						{
							if	(infos[idx].hWnd == myInfo.hWnd)
							{
								// Clearing the handle, command and text returns the slot to the
								// free state that the constructor looks for; command 0 matches no
								// ReqCommand.
								infos[idx].hWnd		=	IntPtr.Zero;
								infos[idx].Command	=	(ReqCommand)0;
								infos[idx].Text		=	"";
								Marshal.StructureToPtr(infos[idx], (IntPtr)((long)ptr + (idx * OneDataSize)), false);
								rc	=	ResultCode.SUCCESS;
                                break;
							}
						}
                        //	ビューを解放
                        Win32.UnmapViewOfFile(ptr);
					}
				}
			}
			catch (Exception)
			{
			}
			return rc;
		}
	}
}

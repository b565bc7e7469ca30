using System;
using System.Runtime.InteropServices;

namespace DSS.PlayerLib
{
	/// <summary>
	/// 分割コントロール. The first five methods are those of IConvertControl, in the same order.
	/// </summary>
	[ Guid("c0949ce4-5a22-4899-b3bd-882cc1c98a4d"),
	ComImport,
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)
	]
	internal interface ISplitControl
	{
		[ PreserveSig ]
		Int32 Start( [In, MarshalAs(UnmanagedType.Bool)] bool sync );
		[ PreserveSig ]
		Int32 Stop();
		[ PreserveSig ]
		Int32 GetProgress( [Out, MarshalAs(UnmanagedType.U4)] out UInt32 progress);
		[ PreserveSig ]
		Int32 GetState( [MarshalAs(UnmanagedType.U4)] out ApConvertState state );
		[ PreserveSig ]
		Int32 SetNotification( [In] IConvertNotificationCB callback ) ;

		[ PreserveSig ]
		Int32 Prepare( [In, MarshalAs(UnmanagedType.LPWStr)]string srcPath, [In, MarshalAs(UnmanagedType.LPStr)]string password );
		[ PreserveSig ]
		Int32 SetAudioFormat( ref AUDIOFORMAT format );
		/// <summary>
		/// Each call adds one output file, which starts at position (ms) and runs to the start of
		/// the next one, or to the end.
		/// </summary>
		[ PreserveSig ]
		Int32 AddSplitInfo( [In, MarshalAs(UnmanagedType.LPWStr)]string path, [In, MarshalAs(UnmanagedType.LPStr)]string password, [In, MarshalAs(UnmanagedType.U4)]UInt32 position );
	}
}

/*
 * Extends the playback interface with recording and editing on the same native object. It adds
 * creating a new recording in a given format, recording, saving or cancelling, selection-based
 * partial erase with undo and redo, and insert recording. It also covers VCVA level and microphone
 * routing and level. Its methods take the vtable slots after the inherited ones.
 */
using System;
using System.Runtime.InteropServices;

namespace DSS.PlayerLib
{
	/// <summary>
	/// 録音・編集コントロール. The same object is also used as an IPlayControl, so it extends it.
	/// </summary>
	[ Guid("3e78f0c3-2d42-43c1-90ff-220a5b37c42c"),
	ComImport,
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)
	]
	internal interface IRecControl : IPlayControl
	{
		/// <summary>
		/// format is passed by reference, so values written back natively are visible to the
		/// caller.
		/// </summary>
		[ PreserveSig ]
		Int32 CreateNew( ref AUDIOFORMAT format, [In, MarshalAs(UnmanagedType.LPWStr)] string path );
		[ PreserveSig ]
		Int32 Rec();
		/// <summary>
		/// As with OpenFile, path is UTF-16 and password is ANSI.
		/// </summary>
		[ PreserveSig ]
		Int32 Save( [In, MarshalAs(UnmanagedType.LPWStr)] string path, [In, MarshalAs(UnmanagedType.LPStr)] string password );
		[ PreserveSig ]
		Int32 Cancel();

		[ PreserveSig ]
		Int32 SetSelection( [In, MarshalAs(UnmanagedType.U4)] UInt32 start, [In, MarshalAs(UnmanagedType.U4)] UInt32 end );
		[ PreserveSig ]
		Int32 PartialErase();
		[ PreserveSig ]
		Int32 Undo();
		[ PreserveSig ]
		Int32 Redo();
		/// <summary>
		/// These three return a BOOL marshalled to bool rather than a status code, so a failure
		/// reads as false.
		/// </summary>
		[ PreserveSig ]
		[ return: MarshalAs(UnmanagedType.Bool) ]
		bool CanUndo();
		[ PreserveSig ]
		[ return: MarshalAs(UnmanagedType.Bool) ]
		bool CanRedo();
		[ PreserveSig ]
		[ return: MarshalAs(UnmanagedType.Bool) ]
		bool IsEdited();

		[ PreserveSig ]
		Int32 SetInsertRecording( [In, MarshalAs(UnmanagedType.Bool)] bool insert );
		[ PreserveSig ]
		Int32 SetVCVALevel( [In, MarshalAs(UnmanagedType.I4)] Int32 level );
		[ PreserveSig ]
		Int32 GetMicrophoneDevice( [MarshalAs(UnmanagedType.LPWStr)] out string deviceName );
		[ PreserveSig ]
		Int32 SetMicrophoneDevice( [In, MarshalAs(UnmanagedType.LPWStr)] string deviceName );
		[ PreserveSig ]
		Int32 GetMicrophoneLevel( [MarshalAs(UnmanagedType.I4)] out Int32 level );
		[ PreserveSig ]
		Int32 SetMicrophoneLevel( [In, MarshalAs(UnmanagedType.I4)] Int32 level );
	}
}

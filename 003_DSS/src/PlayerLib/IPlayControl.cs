/*
 * Declares the COM interface through which the player drives a native playback object. It covers
 * opening a file with an optional password and sync flag, transport commands, position and seek,
 * peak level, volume, mute, speaker routing, sound adjustments and a notification callback.
 * PreserveSig makes each call return the raw status code instead of throwing, so callers must
 * check it.
 */
using System;
using System.Runtime.InteropServices;

namespace DSS.PlayerLib
{
	/// <summary>
	/// 再生コントロール. The Guid and method order form the native vtable; every method returns an
	/// HRESULT. Times are in milliseconds.
	/// </summary>
	[ Guid("694cc493-084d-4aa8-8830-1d23e234353c"),
	ComImport,
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)
	]
	internal interface IPlayControl
	{
		/// <summary>
		/// path is marshalled as UTF-16 but password as ANSI, so password characters outside the
		/// current code page cannot pass through intact.
		/// </summary>
		[ PreserveSig ]
		Int32 OpenFile( [In, MarshalAs(UnmanagedType.LPWStr)] string path, [In, MarshalAs(UnmanagedType.LPStr)] string password, [In, MarshalAs(UnmanagedType.Bool)] bool sync );
		[ PreserveSig ]
		Int32 WaitOpen( [In, MarshalAs(UnmanagedType.I4)] Int32 timeout );
		[ PreserveSig ]
		Int32 GetOpenState( [MarshalAs(UnmanagedType.U4)] out ApOpenState state );
		[ PreserveSig ]
		Int32 GetState( out IPlayState state );

		[ PreserveSig ]
		Int32 Play();
		[ PreserveSig ]
		Int32 Pause();
		[ PreserveSig ]
		Int32 Stop();
		[ PreserveSig ]
		Int32 Cue();
		[ PreserveSig ]
		Int32 Review();
		[ PreserveSig ]
		Int32 FastForward();
		[ PreserveSig ]
		Int32 Rewind();

		[ PreserveSig ]
		Int32 GetDuration( [MarshalAs(UnmanagedType.U4)] out UInt32 duration );
		[ PreserveSig ]
		Int32 GetPosition( [MarshalAs(UnmanagedType.U4)] out UInt32 position );
		[ PreserveSig ]
		Int32 SetPosition( [In, MarshalAs(UnmanagedType.U4)] UInt32 position );
		/// <summary>
		/// The double is passed by value as a native 8-byte floating-point value.
		/// </summary>
		[ PreserveSig ]
		Int32 SetSeekSpeed( [In] double speed );
		/// <summary>
		/// Left and right are returned separately as 32-bit integers.
		/// </summary>
		[ PreserveSig ]
		Int32 GetPeakLevel( [MarshalAs(UnmanagedType.I4)] out Int32 left, [MarshalAs(UnmanagedType.I4)] out Int32 right );

		[ PreserveSig ]
		Int32 GetVolume( [MarshalAs(UnmanagedType.I4)] out Int32 volume );
		[ PreserveSig ]
		Int32 SetVolume( [In, MarshalAs(UnmanagedType.I4)] Int32 volume );
		/// <summary>
		/// UnmanagedType.Bool marshals as a 4-byte Win32 BOOL, not a 1-byte bool.
		/// </summary>
		[ PreserveSig ]
		Int32 GetMute( [MarshalAs(UnmanagedType.Bool)] out bool mute );
		[ PreserveSig ]
		Int32 SetMute( [In, MarshalAs(UnmanagedType.Bool)] bool mute );
		/// <summary>
		/// The marshaller copies the returned UTF-16 pointer into a managed string and frees the
		/// native buffer with CoTaskMemFree.
		/// </summary>
		[ PreserveSig ]
		Int32 GetSpeakerDevice( [MarshalAs(UnmanagedType.LPWStr)] out string deviceName );
		[ PreserveSig ]
		Int32 SetSpeakerDevice( [In, MarshalAs(UnmanagedType.LPWStr)] string deviceName );

		[ PreserveSig ]
		Int32 SetSpeedControlValue( [In] double value );
		[ PreserveSig ]
		Int32 SetToneControlValue( [In, MarshalAs(UnmanagedType.I4)] Int32 value, [In, MarshalAs(UnmanagedType.I4)] Int32 range );
		[ PreserveSig ]
		Int32 SetNoiseCancelValue( [In, MarshalAs(UnmanagedType.I4)] Int32 value );
		[ PreserveSig ]
		Int32 SetChannelSeparatorValue( [In, MarshalAs(UnmanagedType.I4)] Int32 value );

		[ PreserveSig ]
		Int32 SetNotification( [In] IPlayNotificationCB callback );
		[ PreserveSig ]
		Int32 GetAudioFormat( out AUDIOFORMAT format );
	}
}

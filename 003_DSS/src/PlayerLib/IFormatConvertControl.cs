/*
 * COM interface for a format conversion. Prepare takes the destination, source, password and audio
 * format, and the first five methods repeat IConvertControl in the same vtable order.
 * AddSelection, GetSelection and ClearSelection manage a list of start/end pairs. Noise-cancel and
 * encrypt-version setters sit beside the output-path and audio-format accessors, and each method
 * returns its HRESULT as an Int32.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using DSS.DictationLib;

namespace DSS.PlayerLib
{
  [ Guid("AF703C24-F600-4826-98F4-C63EB9B93280"),
  ComImport,
  InterfaceType(ComInterfaceType.InterfaceIsIUnknown)
  ]
  internal interface IFormatConvertControl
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

    /// <summary>
    /// The destination path comes first here, then the source; the password is marshaled as an ANSI
    /// string, while both paths are UTF-16.
    /// </summary>
    [ PreserveSig ]
    Int32 Prepare( [In, MarshalAs(UnmanagedType.LPWStr)] string destPath, [In, MarshalAs(UnmanagedType.LPWStr)] string srcPath, [In, MarshalAs(UnmanagedType.LPStr)] string password, ref AUDIOFORMAT format );
    [ PreserveSig ]
    Int32 GetOutputPath( [MarshalAs(UnmanagedType.LPWStr)]out string path );
    [ PreserveSig ]
    Int32 SetOutputPath( [In, MarshalAs(UnmanagedType.LPWStr)] string path, [In, MarshalAs(UnmanagedType.LPStr)] string password );

    [ PreserveSig ]
    Int32 SetEncryptVersion( [In, MarshalAs(UnmanagedType.Bool)] bool mode );

    /// <summary>
    /// GetAudioFormat fills the struct through out, while SetAudioFormat and Prepare pass the
    /// caller's struct by ref.
    /// </summary>
    [ PreserveSig ]
    Int32 GetAudioFormat( out AUDIOFORMAT format );
    [ PreserveSig ]
    Int32 SetAudioFormat( ref AUDIOFORMAT format );

    [ PreserveSig ]
    Int32 AddSelection( [In, MarshalAs(UnmanagedType.U4)] UInt32 start, [In, MarshalAs(UnmanagedType.U4)] UInt32 end );
    /// <summary>
    /// Has no out parameter, so the count can only come back as the Int32 return value;
    /// GetSelection then takes an index from that count.
    /// </summary>
    [ PreserveSig ]
    Int32 GetSelectionCount( );
    [ PreserveSig ]
    Int32 GetSelection( [In, MarshalAs(UnmanagedType.I4)] Int32 index, [MarshalAs(UnmanagedType.U4)] out UInt32 start, [MarshalAs(UnmanagedType.U4)] out UInt32 end );
    [ PreserveSig ]
    Int32 ClearSelection( );

    [ PreserveSig ]
    Int32 GetNoiseCancelValue( [MarshalAs(UnmanagedType.I4)] out Int32 value );
    [ PreserveSig ]
    Int32 SetNoiseCancelValue( [In, MarshalAs(UnmanagedType.I4)] Int32 value );

  }
}

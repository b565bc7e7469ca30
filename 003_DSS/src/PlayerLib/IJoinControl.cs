/*
 * COM interface for joining audio files. Prepare takes a source path and password, and AddJoinFile
 * appends further paths with their passwords. GetJoinFileCount, GetJoinFile and ClearJoinFile read
 * or empty that list, and output path and audio format have their own accessors.
 */
using System;
using System.Runtime.InteropServices;

namespace DSS.PlayerLib
{
  /// <summary>
  /// The first five members repeat IConvertControl in the same order, so their vtable slots line
  /// up, and each call returns its HRESULT as an Int32.
  /// </summary>
  [ Guid("2A8C728E-F564-489e-BAA7-A7D5058575B0"),
  ComImport,
  InterfaceType(ComInterfaceType.InterfaceIsIUnknown)
  ]
  internal interface IJoinControl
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
    /// Paths marshal as UTF-16 strings and passwords as ANSI strings.
    /// </summary>
    [ PreserveSig ]
    Int32 Prepare( [In, MarshalAs(UnmanagedType.LPWStr)]string srcPath, [In, MarshalAs(UnmanagedType.LPStr)]string password );
    [ PreserveSig ]
    Int32 AddJoinFile([In, MarshalAs(UnmanagedType.LPWStr)]string path, [In, MarshalAs(UnmanagedType.LPStr)]string password );
    /// <summary>
    /// The count comes back as the return value, with no separate out parameter.
    /// </summary>
    [ PreserveSig ]
    Int32 GetJoinFileCount();
    [ PreserveSig ]
    Int32 GetJoinFile( [In, MarshalAs(UnmanagedType.I4)]Int32 index, [MarshalAs(UnmanagedType.LPWStr)]out string path );
    [ PreserveSig ]
    Int32 ClearJoinFile();
    [ PreserveSig ]
    Int32 GetOutputPath( [MarshalAs(UnmanagedType.LPWStr)]out string path );
    [ PreserveSig ]
    Int32 SetOutputPath( [In, MarshalAs(UnmanagedType.LPWStr)]string path, [In, MarshalAs(UnmanagedType.LPStr)] string password );

    [ PreserveSig ]
    Int32 GetAudioFormat( out AUDIOFORMAT format );
    [ PreserveSig ]
    Int32 SetAudioFormat( ref AUDIOFORMAT format );

  }
}

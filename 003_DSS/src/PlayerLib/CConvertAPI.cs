/*
 * COM interop declarations for a conversion job. IConvertControl starts, stops and queries the
 * job, and SetNotification hands it an IConvertNotificationCB object that receives progress and
 * stop callbacks.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using DSS.DictationLib;

namespace DSS.PlayerLib
{
  /// <summary>
  /// With InterfaceIsIUnknown, the methods map to vtable slots in declaration order, so reordering
  /// or inserting members breaks every call.
  /// </summary>
  [ Guid("0E77A604-EF44-4dd6-B1FC-CEA8A05D345D"),
  ComImport,
  InterfaceType(ComInterfaceType.InterfaceIsIUnknown)
  ]
  internal interface IConvertNotificationCB
  {
    [ PreserveSig ]
    Int32 OnProgress( [In, MarshalAs(UnmanagedType.I4)] Int32 rate );
    [ PreserveSig ]
    Int32 OnStopped();
  }

  [ Guid("D5F10351-0401-4f86-9A54-7AD426581B87"),
  ComImport,
  InterfaceType(ComInterfaceType.InterfaceIsIUnknown)
  ]
  internal interface IConvertControl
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
  }
}

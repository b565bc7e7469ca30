using System;
using System.Runtime.InteropServices;

namespace DSS.DssFormat
  {
  /// <summary>
  /// VPN切断時専用関数
  /// ※通常時はDssFormat_NETを使用すると
  /// </summary>
  internal sealed class DssFormatHiddenWrapper
    {
    /// <summary>
    /// DSS時刻情報
    /// </summary>
    [StructLayout( LayoutKind.Sequential, Pack=1 )]
    internal struct DSSTIME
      {
      /// <summary>
      /// Pack=1 lays the six ushort fields out back to back in 12 bytes. Keep their order and
      /// width, since the native call reads this exact layout.
      /// </summary>
      internal ushort Year;
      internal ushort Month;
      internal ushort Day;
      internal ushort Hour;
      internal ushort Minute;
      internal ushort Second;
      }

    //VPN用

    /// <summary>
    /// VPN時専用オープン関数
    /// </summary>
    /// <param name="handle"></param>
    /// <param name="path"></param>
    /// <returns></returns>
    [ DllImport( "olycfasv.dll", EntryPoint="DssOpenFileW", CharSet=CharSet.Unicode ) ]
    private static extern DssHeaderResult DssOpenFileW_VPN( out UInt32 handle, [In][MarshalAs( UnmanagedType.LPWStr )] string path );

    /// <summary>
    /// VPN時専用クローズ関数
    /// </summary>
    /// <param name="handle"></param>
    /// <returns></returns>
    [ DllImport( "olycfasv.dll", EntryPoint="DssCloseFile" ) ]
    private static extern DssHeaderResult DssCloseFile_VPN( UInt32 handle );

    /// <summary>
    /// VPN時専用開始時刻変更関数
    /// </summary>
    /// <param name="handle"></param>
    /// <param name="time"></param>
    /// <returns></returns>
    [ DllImport( "olycfasv.dll", EntryPoint="DssSetRecStartDateTime", CharSet=CharSet.Unicode ) ]
    private static extern DssHeaderResult DssSetRecStartDateTime_VPN( UInt32 handle, ref DSSTIME time );

    //通常用

    /// <summary>
    /// 通常時専用オープン関数
    /// </summary>
    /// <param name="handle"></param>
    /// <param name="path"></param>
    /// <returns></returns>
    [ DllImport( "DssFormat.dll", EntryPoint="DssOpenFileW", CharSet=CharSet.Unicode ) ]
    private static extern DssHeaderResult DssOpenFileW( out UInt32 handle, [In][MarshalAs( UnmanagedType.LPWStr )] string path );

    /// <summary>
    /// 通常時専用クローズ関数
    /// </summary>
    /// <param name="handle"></param>
    /// <returns></returns>
    [ DllImport( "DssFormat.dll", EntryPoint="DssCloseFile" ) ]
    private static extern DssHeaderResult DssCloseFile( UInt32 handle );

    /// <summary>
    /// 通常時専用開始時刻変更関数
    /// </summary>
    /// <param name="handle"></param>
    /// <param name="time"></param>
    /// <returns></returns>
    [ DllImport( "DssFormat.dll", EntryPoint="#65", CharSet=CharSet.Unicode ) ]
    private static extern DssHeaderResult DssSetRecStartDateTime( UInt32 handle, ref DSSTIME time );

    /// <summary>
    /// オープン
    /// VPN対応
    /// </summary>
    /// <param name="handle"></param>
    /// <param name="path"></param>
    /// <param name="isVpnMode"></param>
    /// <returns></returns>
    public static DssHeaderResult OpenFileW( out UInt32 handle, string path, bool isVpnMode )
      {
      // Both libraries export the same entry names, so isVpnMode alone picks which DLL is called.
      // Load or entry-point failures are swallowed and come back as DSS_FAILED, with handle left
      // at 0.
      DssHeaderResult result = DssHeaderResult.DSS_FAILED;
      handle = 0;

      try
        {
        if( isVpnMode ) //VPNモード
          {
          result = DssOpenFileW_VPN( out handle, path );
          }
        else //通常モード
          {
          result = DssOpenFileW( out handle, path );
          }
        }
      catch( Exception )
        {
        }

      return result;
      }

    /// <summary>
    /// クローズ
    /// VPN対応
    /// </summary>
    /// <param name="handle"></param>
    /// <param name="isVpnMode"></param>
    /// <returns></returns>
    public static DssHeaderResult CloseFile( UInt32 handle, bool isVpnMode )
      {
      // Pass the same isVpnMode used when the handle was opened, because each mode calls into a
      // different library.
      DssHeaderResult result = DssHeaderResult.DSS_FAILED;

      try
        {
        if( isVpnMode ) //VPNモード
          {
          result = DssCloseFile_VPN( handle );
          }
        else //通常モード
          {
          result = DssCloseFile( handle );
          }
        }
      catch( Exception )
        {
        }

      return result;
      }

    /// <summary>
    /// 開始時刻変更
    /// VPN対応
    /// </summary>
    /// <param name="handle"></param>
    /// <param name="time"></param>
    /// <param name="isVpnMode"></param>
    /// <returns></returns>
    public static DssHeaderResult SetRecStartDateTime( UInt32 handle, ref DSSTIME time, bool isVpnMode )
      {
      // The handle must come from OpenFileW with the same isVpnMode. Any exception thrown by the
      // call is swallowed and reported as DSS_FAILED.
      DssHeaderResult result = DssHeaderResult.DSS_FAILED;

      try
        {
        if( isVpnMode ) //VPNモード
          {
          result = DssSetRecStartDateTime_VPN( handle, ref time );
          }
        else //通常モード
          {
          // In normal mode this function is bound by ordinal 65 in DssFormat.dll rather than by
          // name, so it depends on that export number.
          result = DssSetRecStartDateTime( handle, ref time );
          }
        }
      catch( Exception )
        {
        }

      return result;
      }
    }
  }

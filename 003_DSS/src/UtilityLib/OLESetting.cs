using System;
using Microsoft.Win32;

namespace DSS.UtilityLib
  {
  /// <summary>
  /// OLE埋め込み設定
  /// </summary>
  public class OLESetting
    {
    /// <summary>
    /// Key名
    /// </summary>
    private const string RegKey =@"Software\minoza\DSSOLE";
    /// <summary>
    /// OLE埋め込み使用設定 Key
    /// </summary>
    private const string RegOleLink = @"OLEType";

    /// <summary>
    /// 設定値
    /// </summary>
    public static OLELinkParam Value
      {
      get
        {
        // Only a stored value of 1 means Embedded. A missing key, any other number, or a
        // non-integer value (the cast throws and is caught) gives Linked.
        OLELinkParam ret = OLELinkParam.Linked;
        try
          {
          RegistryKey HKCU = Registry.CurrentUser;
          RegistryKey olKey = HKCU.OpenSubKey( RegKey );
          if( olKey != null )
            {
            object obj = olKey.GetValue( RegOleLink, 0 );
            int val = (int)obj;
            olKey.Close();

            if( 1 == val ) ret = OLELinkParam.Embedded;
            }
          }
        catch( Exception ){}

        return ret;
        }
      set
        {
        try
          {
          RegistryKey HKCU = Registry.CurrentUser;
          // The key is created if it does not exist, and opened for writing.
          RegistryKey olKey = HKCU.CreateSubKey( RegKey );
          if( olKey != null )
            {
            olKey.SetValue( RegOleLink, (UInt32)value, RegistryValueKind.DWord );
            olKey.Close();
            }
          }
        catch( Exception ){}
        }
      }
    }
  }

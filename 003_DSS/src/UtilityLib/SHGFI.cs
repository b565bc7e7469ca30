/*
 * Request bits for Win32.SHGetFileInfo. LARGEICON is 0, so it is the default size and cannot be
 * detected with &; only SMALLICON can.
 */
using System;

namespace DSS.UtilityLib
{
    /// <summary>
    /// SHGetFileInfo の取得フラグ。
    /// </summary>
    [Flags]
    public enum SHGFI : uint
    {
        ICON = 0x000000100,
        DISPLAYNAME = 0x000000200,
        TYPENAME = 0x000000400,
        SYSICONINDEX = 0x000004000,
        LARGEICON = 0x000000000,
        SMALLICON = 0x000000001,
        USEFILEATTRIBUTES = 0x000000010
    }
}

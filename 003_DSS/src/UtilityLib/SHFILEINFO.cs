/*
 * Receives the icon handle, icon index, attributes, display name and type name from
 * Win32.SHGetFileInfo; pass Marshal.SizeOf of this struct as cbFileInfo.
 */
using System;
using System.Runtime.InteropServices;

namespace DSS.UtilityLib
{
    /// <summary>
    /// SHGetFileInfo の結果。
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct SHFILEINFO
    {
        /// <summary>
        /// When ICON was requested, release this handle with Win32.DestroyIcon.
        /// </summary>
        public IntPtr hIcon;
        public int iIcon;
        public uint dwAttributes;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szDisplayName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string szTypeName;
    }
}

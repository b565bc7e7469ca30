/*
 * Managed layout of the buffer that Win32.GetVersionEx fills; the field order must match the
 * native structure.
 */
using System.Runtime.InteropServices;

namespace DSS.UtilityLib
{
    /// <summary>
    /// GetVersionEx の結果。dwOSVersionInfoSize を設定してから渡すこと。
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct OSVERSIONINFOEX
    {
        /// <summary>
        /// Set this to the marshalled size of the struct, for example with Marshal.SizeOf, before
        /// calling GetVersionEx.
        /// </summary>
        public uint dwOSVersionInfoSize;
        public uint dwMajorVersion;
        public uint dwMinorVersion;
        public uint dwBuildNumber;
        public uint dwPlatformId;
        /// <summary>
        /// Holds the service-pack text in a 128-character buffer kept inline in the struct.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string szCSDVersion;
        public ushort wServicePackMajor;
        public ushort wServicePackMinor;
        public ushort wSuiteMask;
        public byte wProductType;
        public byte wReserved;
    }
}

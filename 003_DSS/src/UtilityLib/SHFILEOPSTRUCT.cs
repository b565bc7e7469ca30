/*
 * Argument block for Win32.SHFileOperation, passed by ref; all strings are Unicode to match that
 * import.
 */
using System;
using System.Runtime.InteropServices;

namespace DSS.UtilityLib
{
    /// <summary>
    /// SHFileOperation の引数。pFrom / pTo は二つの '\0' で終わるパスの並び。
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct SHFILEOPSTRUCT
    {
        public IntPtr hwnd;
        public FO wFunc;
        /// <summary>
        /// For example, the two paths C:\a and C:\b are written as "C:\a\0C:\b\0\0".
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public string pFrom;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string pTo;
        public FOF fFlags;
        /// <summary>
        /// Set by the call when the user cancelled part of the operation.
        /// </summary>
        public bool fAnyOperationsAborted;
        public IntPtr hNameMappings;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string lpszProgressTitle;
    }
}

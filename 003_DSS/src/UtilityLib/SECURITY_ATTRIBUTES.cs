/*
 * Declared as a class so it is passed by reference; callers can pass null to CreateFileMapping to
 * get default security.
 */
using System;
using System.Runtime.InteropServices;

namespace DSS.UtilityLib
{
    /// <summary>
    /// CreateFileMapping のセキュリティ属性 (null で既定)。
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class SECURITY_ATTRIBUTES
    {
        public int nLength;
        public IntPtr lpSecurityDescriptor;
        public bool bInheritHandle;
    }
}

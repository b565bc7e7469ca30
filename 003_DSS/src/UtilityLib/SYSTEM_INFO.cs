/*
 * Layout filled by Win32.GetNativeSystemInfo, which reports the real processor architecture even
 * to a 32-bit process on a 64-bit OS.
 */
using System;
using System.Runtime.InteropServices;

namespace DSS.UtilityLib
{
    /// <summary>
    /// GetNativeSystemInfo の結果。
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SYSTEM_INFO
    {
        /// <summary>
        /// Typed as VER_PROCESSOR over ushort, so the first two-byte field reads straight into the
        /// enum.
        /// </summary>
        public VER_PROCESSOR wProcessorArchitecture;
        public ushort wReserved;
        public uint dwPageSize;
        /// <summary>
        /// The address and mask fields are IntPtr, so the struct has the right size in both 32-bit
        /// and 64-bit processes.
        /// </summary>
        public IntPtr lpMinimumApplicationAddress;
        public IntPtr lpMaximumApplicationAddress;
        public IntPtr dwActiveProcessorMask;
        public uint dwNumberOfProcessors;
        public uint dwProcessorType;
        public uint dwAllocationGranularity;
        public ushort wProcessorLevel;
        public ushort wProcessorRevision;
    }
}

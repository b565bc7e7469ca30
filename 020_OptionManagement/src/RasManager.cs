/*
 * Returns the names of the Windows RAS phonebook entries through a P/Invoke call to
 * RasEnumEntries. RasEntries first offers a buffer for one structure. When told the buffer is too
 * small, it reallocates an array sized from the returned byte count, sets each dwSize, and calls
 * once more. On success it copies the unmanaged buffer into managed bytes and unpacks each
 * structure to collect szEntryName; any other result returns null. The finally block frees
 * whatever buffer ptr still points to.
 */
using System;
using System.Runtime.InteropServices;
namespace OptionManagement
{
    public class RasManager
    {
        #region 定数

        private const uint RASBASE = 600u;
        private const uint SUCCESS = 0u;
        private const uint ERROR_BUFFER_TOO_SMALL = 603u;

        #endregion

        #region 構造体

        [StructLayout(LayoutKind.Sequential)]
        private struct RASENTRYNAME
        {
            /// <summary>
            /// dwSize must hold the marshalled size of one structure before each call.
            /// </summary>
            public uint dwSize;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256 + 2)]
            public string szEntryName;
            public uint dwFlags;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256 + 5)]
            public string szPhonebookPath;
        }

        #endregion

        #region RasEnumEntries

        [DllImport("RasApi32.dll", EntryPoint = "RasEnumEntries", SetLastError = true)]
        internal static extern uint RasEnumEntries(string Reserved, string lpszPhoneBookPath, IntPtr lprasentryname, ref uint lpcb, ref uint lpcEntries);

        #endregion

        #region RasEntries

        public static string[] RasEntries()
        {
            Type type;
            int type_size;
            RASENTRYNAME[] rasentryname;

            type = typeof(RASENTRYNAME);
            // Marshal.SizeOf gives the unmanaged size of one entry, which serves both as dwSize
            // and as the stride through the buffer.
            type_size = Marshal.SizeOf(type);
            rasentryname = new RASENTRYNAME[1];
            rasentryname[0].dwSize = (uint)type_size;
            IntPtr ptr;
            ptr = Marshal.AllocHGlobal(type_size);
            Marshal.StructureToPtr(
                rasentryname[0],
                ptr,
                false
                );
            uint cnt = 1;
            uint cb = (uint)type_size;

            try
            {
                uint ret;
                // The first call offers room for one entry. When it reports
                // ERROR_BUFFER_TOO_SMALL, cb holds the bytes needed.
                if ((ret = RasEnumEntries(
                    null,
                    null,
                    ptr,
                    ref cb,
                    ref cnt)) == ERROR_BUFFER_TOO_SMALL)
                {
                    int output_cnt;
                    // The needed byte count divided by the entry size gives the entry count; e.g.
                    // a cb of three entry sizes gives 3.
                    output_cnt = (int)(cb / type_size);

                    rasentryname = (RASENTRYNAME[])new RASENTRYNAME[output_cnt];
                    for (int i = 0; i < output_cnt; i++)
                    {
                        rasentryname[i].dwSize = (uint)type_size;
                    }

                    // The first buffer is freed and ptr is zeroed before reallocating, so the
                    // finally block never frees it twice.
                    Marshal.FreeHGlobal(ptr);
                    ptr = (IntPtr)IntPtr.Zero;

                    ptr = (IntPtr)Marshal.AllocHGlobal(type_size * output_cnt);

                    for (int i = 0; i < output_cnt; i++)
                    {
                        // Each slot gets its dwSize written at offset i times the entry size.
                        Marshal.StructureToPtr(
                            rasentryname[i],
                            new IntPtr(ptr.ToInt64() + type_size * i),
                            false
                            );
                    }

                    ret = RasEnumEntries(
                        null,
                        null,
                        ptr,
                        ref cb,
                        ref cnt
                        );
                }

                // Any other result, after at most one retry, returns null.
                if (ret != SUCCESS)
                {
                    return null;
                }

                byte[] _byteData = new byte[cb];
                Marshal.Copy(ptr, _byteData, 0, (int)cb);
                Marshal.FreeHGlobal(ptr);
                ptr = (IntPtr)IntPtr.Zero;

                string[] _strRet = new string[cnt];

                // Each entry is copied into its own unmanaged block so PtrToStructure can read it.
                // cnt from the last call gives the number of entries filled.
                for (int i = 0; i < cnt; i++)
                {
                    ptr = Marshal.AllocHGlobal((int)type_size);
                    Marshal.Copy(_byteData, type_size * i, ptr, type_size);
                    rasentryname[i] = (RASENTRYNAME)Marshal.PtrToStructure(ptr, type);
                    _strRet[i] = rasentryname[i].szEntryName;

                    Marshal.FreeHGlobal(ptr);
                    ptr = (IntPtr)IntPtr.Zero;
                }

                return _strRet;

            }
            finally
            {
                // ptr is zeroed after every free, so only a block still held on exit is released
                // here.
                if (ptr != (IntPtr)IntPtr.Zero)
                    Marshal.FreeHGlobal(ptr);
                ptr = (IntPtr)IntPtr.Zero;
            }
        }


        #endregion
    }

}

/*
 * Loads the library at dllPath through the Win32 LoadLibrary and keeps its handle in m_hNotesDll.
 */
using System;
using System.Runtime.InteropServices;

namespace DSS.Mail.Notes
{
    internal partial class NotesAPIPointer
    {
        /// <summary>
        /// SetLastError lets the Win32 error code of a failed load be read afterwards.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr LoadLibrary(string lpFileName);

        /// <summary>
        /// nnotes.dll を読み込む（読めなければハンドルは IntPtr.Zero）
        /// </summary>
        private void LoadDll(string dllPath)
        {
            m_hNotesDll = LoadLibrary(dllPath);
        }
    }
}

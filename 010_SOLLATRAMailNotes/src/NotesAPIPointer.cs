/*
 * Gives one shared instance, built on the first GetInstance call, whose constructor reads the
 * Notes folder from the local-machine registry and passes that folder plus "nnotes.dll" to
 * LoadDll.
 */
using System;



using System.Runtime.InteropServices;


using System.Security;



namespace DSS.Mail.Notes

{
    internal partial class NotesAPIPointer : IDisposable
    {
        /// <summary>
        /// Stays null until GetInstance first runs; later calls return the same object.
        /// </summary>
        private static NotesAPIPointer m_instance;
        protected IntPtr m_hNotesDll;

        private unsafe NotesAPIPointer()
        {
            m_hNotesDll = IntPtr.Zero;
            LoadDll(RegReadDllPath());
        }

        public static NotesAPIPointer GetInstance()
        {
            if (m_instance == null)
            {
                m_instance = new NotesAPIPointer();
            }
            return m_instance;
        }

        public void UnloadDll()
        {
        }

        private string RegReadDllPath()
        {
            string keyPath = @"SOFTWARE\Lotus\Notes";
            string notesDllPath = null;
            Microsoft.Win32.RegistryKey key = null;

            try
            {
                key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyPath);
                // The file name is appended with no separator, so the stored value must already
                // end in one; a null value yields just "nnotes.dll".
                notesDllPath = (string)key.GetValue("Path");
                notesDllPath += "nnotes.dll";
            }
            finally
            {
                // Closes the key even when the lookup throws.
                if (key != null)
                {
                    key.Close();
                }
            }
            return notesDllPath;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (!disposing)
            {
                return;
            }
        }

        public void Dispose()
        {
            // We are specifically disposing, not finalizing.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

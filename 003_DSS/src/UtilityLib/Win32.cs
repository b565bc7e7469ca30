/*
 * Gathers P/Invoke declarations for mpr, Netapi32, kernel32, user32, shell32 and advapi32 into one
 * class of static members, together with the MOD modifier flags and the WM_HOTKEY message number.
 * The declarations only describe signatures; pairing rules such as freeing buffers, closing
 * handles and destroying keys are left to the callers. Several of them take the structs and enums
 * declared alongside, so those types' marshalling attributes and the parameter types here must
 * stay in step.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace DSS.UtilityLib
{
    /// <summary>
    /// ネットワークドライブ・共有フォルダの Win32 API
    /// </summary>
    public class Win32
    {
        /// <summary>
        /// ローカルのドライブ名(例 "Z:")から割り当てられたネットワークパスを取得します。0 で成功。
        /// </summary>
        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        public static extern uint WNetGetConnection(
            [MarshalAs(UnmanagedType.LPWStr)] string localName,
            [MarshalAs(UnmanagedType.LPWStr)] StringBuilder remoteName,
            ref uint length);

        /// <summary>
        /// 共有名の情報を取得します。0 で成功。バッファは NetApiBufferFree で解放します。
        /// </summary>
        [DllImport("Netapi32.dll", CharSet = CharSet.Unicode)]
        public static extern int NetShareGetInfo(
            [MarshalAs(UnmanagedType.LPWStr)] string servername,
            [MarshalAs(UnmanagedType.LPWStr)] string netname,
            int level,
            out IntPtr bufptr);

        /// <summary>
        /// NetShareGetInfo が確保したバッファを解放します。
        /// </summary>
        [DllImport("Netapi32.dll", CharSet = CharSet.Unicode)]
        public static extern int NetApiBufferFree(IntPtr buffer);

        // ---- kernel32 ----

        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern IntPtr CreateFileMapping(IntPtr hFile, SECURITY_ATTRIBUTES lpAttributes, FILEMAPPING_PROTECT flProtect, uint dwMaximumSizeHigh, uint dwMaximumSizeLow, string lpName);

        /// <summary>
        /// Returns IntPtr.Zero on failure. Because SetLastError is set, Marshal.GetLastWin32Error
        /// gives the reason.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern IntPtr OpenFileMapping(FILEMAPPING_ACCESS dwDesiredAccess, bool bInheritHandle, string lpName);

        /// <summary>
        /// A dwNumberOfBytesToMap of 0 maps to the end of the mapping. Pass the returned address to
        /// UnmapViewOfFile later.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern IntPtr MapViewOfFile(IntPtr hFileMappingObject, FILEMAPPING_ACCESS dwDesiredAccess, uint dwFileOffsetHigh, uint dwFileOffsetLow, uint dwNumberOfBytesToMap);

        /// <summary>
        /// Releases a view from MapViewOfFile; the mapping handle itself is closed separately.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool UnmapViewOfFile(IntPtr lpBaseAddress);

        /// <summary>
        /// Closes the handles returned by CreateFileMapping and OpenFileMapping.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool CloseHandle(IntPtr hObject);

        /// <summary>
        /// 指定したフォルダのディスクの空き容量を取得します。
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern bool GetDiskFreeSpaceEx(string lpDirectoryName, out ulong lpFreeBytesAvailable, out ulong lpTotalNumberOfBytes, out ulong lpTotalNumberOfFreeBytes);

        /// <summary>
        /// Returns nonzero on success. It reads osvi.dwOSVersionInfoSize first, so that field must
        /// hold the struct size before the call.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern int GetVersionEx(ref OSVERSIONINFOEX osvi);

        /// <summary>
        /// This is how a 32-bit process can learn that it runs on a 64-bit OS.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern void GetNativeSystemInfo(ref SYSTEM_INFO lpSystemInfo);

        /// <summary>
        /// Returns the calling thread's last error. For the imports marked SetLastError,
        /// Marshal.GetLastWin32Error returns the value saved right after the call.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern uint GetLastError();

        // ---- user32 ----

        public const uint WM_HOTKEY = 0x0312;

        /// <summary>
        /// RegisterHotKey の修飾キー
        /// </summary>
        [Flags]
        public enum MOD : uint
        {
            /// <summary>
            /// Bits combined with | and passed as fsModifiers; for example, CONTROL | SHIFT is
            /// 0x0006.
            /// </summary>
            ALT = 0x0001,
            CONTROL = 0x0002,
            SHIFT = 0x0004,
            WIN = 0x0008
        }

        /// <summary>
        /// wParam and lParam are declared as int, so only 32-bit values can be passed.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, int wParam, int lParam);

        /// <summary>
        /// True while hWnd still names an existing window, which lets a caller check a stored
        /// handle before sending to it.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool IsWindow(IntPtr hWnd);

        /// <summary>
        /// Takes the SystemMetrics constants; SM_REMOTESESSION returns nonzero inside a remote
        /// desktop session.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int GetSystemMetrics(int nIndex);

        /// <summary>
        /// Returns nonzero on success. The window then receives WM_HOTKEY with id in wParam each
        /// time the key combination is pressed.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int RegisterHotKey(IntPtr hWnd, int id, uint fsModifiers, ushort vk);

        /// <summary>
        /// Releases an id registered by RegisterHotKey on the same window.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int UnregisterHotKey(IntPtr hWnd, int id);

        /// <summary>
        /// A negative result, meaning the high bit is set, means the key is down at the moment of
        /// the call.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern short GetAsyncKeyState(int vKey);

        /// <summary>
        /// Frees an hIcon obtained from SHGetFileInfo with ICON.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool DestroyIcon(IntPtr hIcon);

        // ---- shell32 ----

        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SHGetFileInfo(string pszPath, int dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, SHGFI uFlags);

        /// <summary>
        /// nFolder is a CSIDL number. lpszPath needs room for 260 characters, and the call returns
        /// 0 on success.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern int SHGetFolderPath(IntPtr hwndOwner, int nFolder, IntPtr hToken, int dwFlags, StringBuilder lpszPath);

        /// <summary>
        /// Returns 0 on success; the struct's fAnyOperationsAborted tells whether the user
        /// cancelled.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        public static extern int SHFileOperation(ref SHFILEOPSTRUCT lpFileOp);

        // ---- advapi32 (CryptoAPI) ----

        [DllImport("advapi32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern bool CryptAcquireContext(out IntPtr phProv, string pszContainer, string pszProvider, CRYPT_PROVIDER dwProvType, CRYPTACQUIRECONTEXT_FLAG dwFlags);

        /// <summary>
        /// Call this after every hash and key made from the provider is destroyed; dwFlags must be
        /// 0.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool CryptReleaseContext(IntPtr hProv, int dwFlags);

        /// <summary>
        /// hKey is IntPtr.Zero for unkeyed algorithms; release the returned handle with
        /// CryptDestroyHash.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool CryptCreateHash(IntPtr hProv, CRYPT_ALGORITHM Algid, IntPtr hKey, uint dwFlags, out IntPtr phHash);

        /// <summary>
        /// Adds dwDataLen bytes of pbData to the hash; it can be called repeatedly before the hash
        /// is used.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool CryptHashData(IntPtr hHash, byte[] pbData, uint dwDataLen, CRYPTHASHDATA_FLAG dwFlags);

        /// <summary>
        /// Derives a key from hBaseData, so that hash must first be filled with CryptHashData.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool CryptDeriveKey(IntPtr hProv, CRYPT_ALGORITHM Algid, IntPtr hBaseData, CRYPTDERIVEKEY_FLAG dwFlags, out IntPtr phKey);

        /// <summary>
        /// Decrypts pbData in place. pdwDataLen goes in as the ciphertext length and comes back as
        /// the plaintext length, which is shorter once padding is removed when Final is true.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool CryptDecrypt(IntPtr hKey, IntPtr hHash, bool Final, int dwFlags, byte[] pbData, ref uint pdwDataLen);

        /// <summary>
        /// Fails when the container has no key of this spec; CryptGenKey can create one.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool CryptGetUserKey(IntPtr hProv, CRYPT_KEYSPEC dwKeySpec, out IntPtr phUserKey);

        /// <summary>
        /// Release the returned key with CryptDestroyKey.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool CryptGenKey(IntPtr hProv, CRYPT_ALGORITHM Algid, int dwFlags, out IntPtr phKey);

        /// <summary>
        /// Destroy keys before releasing the provider they came from.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool CryptDestroyKey(IntPtr hKey);

        /// <summary>
        /// Destroy hashes before releasing the provider they came from.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool CryptDestroyHash(IntPtr hHash);
    }
}

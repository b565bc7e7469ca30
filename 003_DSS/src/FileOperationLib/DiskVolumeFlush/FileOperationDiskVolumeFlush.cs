/*
 * Opens a drive volume through Win32, then locks and unlocks it. It returns zero when both steps
 * succeed, or the Win32 error code of the first step that fails. Exec is the only entry point; the
 * private enums supply the flags and control codes passed to CreateFile and DeviceIoControl.
 */
using System.Runtime.InteropServices;

namespace DSS.FileOperationLib.DiskVolumeFlush
{
    class FileOperationDiskVolumeFlush
    {

        /// <summary>
        /// Handles and buffers are declared as int, so buffers are passed as 0. SetLastError lets
        /// Exec read the failure code with Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern int CreateFile(
                    string lpFileName,      // ファイル名
                    DesiredAccess dwDesiredAccess,    // アクセスの種類
                    ShareMode dwShareMode,     // 共有オプション
                    int lpSecurityAttributes,      // セキュリティ記述子
                    CreationDisposition dwCreationDisposition,    // 作成方法
                    FlagsAndAttributes dwFlagsAndAttributes,    // ファイル属性の設定
                    int hTemplateFile      // テンプレートファイルのハンドル
                );
        /// <summary>
        /// Also declared with SetLastError, so a failed lock or unlock can be reported through
        /// Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern bool DeviceIoControl(
            int hDevice,                    // 対象デバイスへのハンドル
            DeviceIoControlAttr iocontrol,        // 制御コード
            int inbuff,                // 入力データが格納されるバッファ
            int inbuffSize,                // 入力データの長さ
            int outbuff,                // 出力データが格納されるバッファ 
            int outbuffSize,        // 出力データの長さ
            ref int a,        // バイト数
            int b                  // オーバーラップ構造体
            );
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        static extern bool CloseHandle(
                    int hDevice // 開かれたオブジェクトのハンドル
                );
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        static extern int GetLastError();




        /// <summary>
        /// Takes a drive letter: 'E', for example, becomes the volume path \\.\E:.
        /// </summary>
        internal static int Exec(char drive)
        {
            int result = 0;                     //結果返却
            int iDevice = -1;               //デバイスハンドル
            int index = 0;

            string path = string.Format(@"\\.\{0}:", drive);

            //ボリュームを開く
            try
            {
                // Opens with read access only, shares read and write with other handles, and sets
                // no flags.
                iDevice = CreateFile(path, DesiredAccess.GENERIC_READ, ShareMode.FILE_SHARE_READ | ShareMode.FILE_SHARE_WRITE
                                , 0, CreationDisposition.OPEN_EXISTING, 0, 0);
                // -1 is the invalid handle value; the error is returned at once and the finally
                // block skips CloseHandle.
                if (iDevice == -1)
                {
                    return Marshal.GetLastWin32Error();
                }

                //ボリュームをロック
                if (DeviceIoControl(iDevice, DeviceIoControlAttr.FSCTL_LOCK_VOLUME, 0, 0, 0, 0, ref index, 0) == true)
                {
                    //ロック成功
                    result = 0;

                    //ボリュームをアンロック
                    if (DeviceIoControl(iDevice, DeviceIoControlAttr.FSCTL_UNLOCK_VOLUME, 0, 0, 0, 0, ref index, 0) == false)
                    {
                        // A failed unlock reports its error even though the lock succeeded.
                        result = Marshal.GetLastWin32Error();
                    }
                }
                else
                {
                    // A failed lock skips the unlock and returns the lock's error.
                    result = Marshal.GetLastWin32Error();
                }
            }
            finally
            {
                // The handle is closed on every path that opened it, including an exception from
                // either call.
                if (iDevice != -1)
                {
                    CloseHandle(iDevice);
                }
            }
            return result;
        }


        /// <summary>
        /// Values mirror the Win32 constants of the same names; Exec uses only GENERIC_READ, the
        /// read and write share flags, OPEN_EXISTING and the two volume control codes.
        /// </summary>
        private enum DesiredAccess : uint
        {
            GENERIC_READ = 0x80000000,
            GENERIC_WRITE = 0x40000000,
            GENERIC_EXECUTE = 0x20000000,
        }

        private enum ShareMode : uint
        {
            FILE_SHARE_READ = 0x00000001,
            FILE_SHARE_WRITE = 0x00000002,
            FILE_SHARE_DELETE = 0x00000004,
        }

        private enum CreationDisposition : uint
        {
            CREATE_NEW = 1,
            CREATE_ALWAYS = 2,
            OPEN_EXISTING = 3,
            OPEN_ALWAYS = 4,
            TRUNCATE_EXISTING = 5,
        }

        private enum FlagsAndAttributes : uint
        {
            FILE_ATTRIBUTE_ARCHIVE = 0x00000020,
            FILE_ATTRIBUTE_ENCRYPTED = 0x00004000,
            FILE_ATTRIBUTE_HIDDEN = 0x00000002,
            FILE_ATTRIBUTE_NORMAL = 0x00000080,
            FILE_ATTRIBUTE_NOT_CONTENT_INDEXED = 0x00002000,
            FILE_ATTRIBUTE_OFFLINE = 0x00001000,
            FILE_ATTRIBUTE_READONLY = 0x00000001,
            FILE_ATTRIBUTE_SYSTEM = 0x00000004,
            FILE_ATTRIBUTE_TEMPORARY = 0x00000100,
        }

        private enum DeviceIoControlAttr : uint
        {
            /// <summary>ボリュームをロックする</summary>
            FSCTL_LOCK_VOLUME = 0x00090018,
            /// <summary>ボリュームをアンロックする</summary>
            FSCTL_UNLOCK_VOLUME = 0x0009001c,
        }
    }
}

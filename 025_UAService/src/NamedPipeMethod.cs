/*
 * Wraps the Win32 named-pipe calls through P/Invoke to exchange UTF-16 text between processes. One
 * instance holds a single handle. The server side calls CreatePipe and then ConnectOpen, the
 * client side calls ConnectTo, and both then use Read and Write before Close. CreatePipe and
 * ConnectTo close any earlier handle first. Close resets the field to zero, so every method treats
 * IntPtr.Zero as "not open". The pipe is created non-blocking, so waiting for a connection or for
 * data is done by polling with short sleeps.
 */
namespace UAService
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security.AccessControl;
    using System.Text;

    /// <summary>
    /// 名前付きパイプ制御クラス
    /// </summary>
    internal class NamedPipeMethod
    {
        /// <summary>
        /// CreateNamedPipe opemMode用
        /// </summary>
        private const uint PIPE_ACCESS_INBOUND = (0x00000001);

        /// <summary>
        /// CreateNamedPipe opemMode用
        /// </summary>
        private const uint PIPE_ACCESS_OUTBOUND = (0x00000002);

        /// <summary>
        /// CreateNamedPipe opemMode用
        /// </summary>
        private const uint PIPE_ACCESS_DUPLEX = (0x00000003);

        /// <summary>
        /// CreateNamedPipe pipeMode用
        /// </summary>
        private const uint PIPE_WAIT = (0x00000000);

        /// <summary>
        /// CreateNamedPipe pipeMode用
        /// </summary>
        private const uint PIPE_NOWAIT = (0x00000001);

        /// <summary>
        /// CreateNamedPipe pipeMode用
        /// </summary>
        private const uint PIPE_READMODE_BYTE = (0x00000000);

        /// <summary>
        /// CreateNamedPipe pipeMode用
        /// </summary>
        private const uint PIPE_READMODE_MESSAGE = (0x00000002);

        /// <summary>
        /// CreateNamedPipe pipeMode用
        /// </summary>
        private const uint PIPE_TYPE_BYTE = (0x00000000);

        /// <summary>
        /// CreateNamedPipe pipeMode用
        /// </summary>
        private const uint PIPE_TYPE_MESSAGE = (0x00000004);

        /// <summary>
        /// CreateNamedPipe maxInstances用
        /// </summary>
        private const uint PIPE_UNLIMITED_INSTANCES = (255);

        /// <summary>
        /// CreateFile accessMode用
        /// </summary>
        private const uint GENERIC_READ = (0x80000000);

        /// <summary>
        /// CreateFile accessMode用
        /// </summary>
        private const uint GENERIC_WRITE = (0x40000000);

        /// <summary>
        /// CreateFile creationDisposition用
        /// </summary>
        private const uint CREATE_NEW = 1;

        /// <summary>
        /// CreateFile creationDisposition用
        /// </summary>
        private const uint CREATE_ALWAYS = 2;

        /// <summary>
        /// CreateFile creationDisposition用
        /// </summary>
        private const uint OPEN_EXISTING = 3;

        /// <summary>
        /// CreateFile creationDisposition用
        /// </summary>
        private const uint OPEN_ALWAYS = 4;

        /// <summary>
        /// CreateFile creationDisposition用
        /// </summary>
        private const uint TRUNCATE_EXISTING = 5;

        /// <summary>
        /// CreateNamedPipe、CreateFile返り値用
        /// </summary>
        private const int INVALID_HANDLE_VALUE = (-1);

        /// <summary>
        /// GetLastError返り値用
        /// </summary>
        private const uint ERROR_PIPE_CONNECTED = 535;

        /// <summary>
        /// ルート名称(_strNamedPipeが入力されていないときは、これがパイプ名となる)
        /// </summary>
        private const string _cNAMED_PIPE_ROOT = @"\\.\pipe\";

        /// <summary>
        /// ConnectNamedPipeのリトライ回数
        /// </summary>
        private const int _cCONNECT_WAIT_CYCLE = 10;

        /// <summary>
        /// CreataNamedPipeのタイムアウト
        /// </summary>
        private const int _cDEFAULT_TIMEOUT = 1000;

        /// <summary>
        /// 読み込みバッファサイズ
        /// </summary>
        private const int _cREAD_BUFFER_SIZE = 1024;

        /// <summary>
        /// 書き込みバッファサイズ
        /// </summary>
        private const int _cWRITE_BUFFER_SIZE = 1024;

        /// <summary>
        /// 読み込みタイムアウト
        /// </summary>
        private const int _cREAD_TIMEOUT = 10000;

        /// <summary>
        /// 名前付きパイプのハンドル保持用
        /// </summary>
        private IntPtr _ptrPipeHandle = IntPtr.Zero;

        /// <summary>
        /// The security attributes are passed by reference, so the native call receives a pointer
        /// to the structure built in CreatePipe.
        /// </summary>
        [DllImport("kernel32")]
        private static extern IntPtr CreateNamedPipe(
            String strName,
            UInt32 uiOpenMode,
            UInt32 uiPipeMode,
            UInt32 uiMaxInstances,
            UInt32 uiOutBufferSize,
            UInt32 uiInBufferSize,
            UInt32 uiDefaultTimeOut,
            ref SECURITY_ATTRIBUTES lpSecurityAttributes);

        [DllImport("kernel32")]
        private static extern bool ConnectNamedPipe(
            IntPtr ptrNamedPipe,
            IntPtr ptrOverlapped);

        [DllImport("kernel32")]
        private static extern IntPtr CreateFile(
            String strFileName,
            UInt32 uiAccessMode,
            UInt32 uiShareMode,
            IntPtr ptrSecurityAttributes,
            UInt32 uiCreationDisposition,
            UInt32 uiFlagsAndAttributes,
            IntPtr ptrTemplateFile);

        [DllImport("kernel32")]
        private static extern bool WriteFile(
            IntPtr ptrFile,
            Byte[] baBuffer,
            UInt32 uiNumberOfBytesToWrite,
            ref Int32 ruiNumberOfBytesWrite,
            IntPtr ptrOverlapped);

        [DllImport("kernel32")]
        private static extern bool ReadFile(
            IntPtr ptrFile,
            Byte[] baBuffer,
            UInt32 uiNumberOfBytesToRead,
            ref Int32 ruiNumberOfBytesRead,
            IntPtr ptrOverlapped);

        [DllImport("kernel32")]
        private static extern bool CloseHandle(IntPtr ptrHandle);

        [DllImport("kernel32")]
        private static extern UInt32 GetLastError();

        [DllImport("kernel32")]
        private static extern void Sleep(UInt32 uiTime);

        /// <summary>
        /// Sequential layout keeps the field order the native structure expects. nLength must be
        /// set to the marshalled size before the structure is passed.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SECURITY_ATTRIBUTES
        {
            public Int32 nLength;
            public IntPtr lpSecurityDescriptor;
            public Int32 bInheritHandle;
        }

        /// <summary>
        /// 名前付きパイプを作成する
        /// </summary>
        /// <param name="strName">パイプ名(リモートを使用するときは、ホスト名を含める必要がある)</param>
        /// <returns>作成の成否</returns>
        public bool CreatePipe(string strName)
        {
            bool bSuccessFlag = false;

            // The local pipe prefix is prepended, e.g. "abc" becomes \\.\pipe\abc.
            string strPipeName = _cNAMED_PIPE_ROOT + strName;

            uint openMode = PIPE_ACCESS_DUPLEX;
            // PIPE_NOWAIT makes ConnectNamedPipe and ReadFile return at once instead of blocking,
            // which is why ConnectOpen and Read loop with sleeps.
            uint pipeMode = PIPE_NOWAIT;
            uint maxInstances = PIPE_UNLIMITED_INSTANCES;
            uint outBuffer = _cREAD_BUFFER_SIZE;
            uint inBuffer = _cWRITE_BUFFER_SIZE;
            uint setDefaultTimeOut = _cDEFAULT_TIMEOUT;

            // 名前付きパイプを取得する
            IntPtr ptrPipe;

            // 開いていた名前付きパイプを閉じる
            Close();

            // 名前付きパイプを作成する
            RawSecurityDescriptor rawDesc = new RawSecurityDescriptor("D:(A;;GA;;;SY)(A;;GA;;;BA)(A;;GA;;;S-1-3-4)(A;;0x12019b;;;AU)");
            // The descriptor built from the string above is turned into its binary form and
            // pinned, so the garbage collector cannot move the bytes while lpSecurityDescriptor
            // points at them during CreateNamedPipe.
            byte[] baDesc = new byte[rawDesc.BinaryLength];
            rawDesc.GetBinaryForm(baDesc, 0);

            GCHandle pSecureAttrib = GCHandle.Alloc(baDesc, GCHandleType.Pinned);
            try
            {
                SECURITY_ATTRIBUTES secureAttrib = new SECURITY_ATTRIBUTES();
                secureAttrib.nLength = Marshal.SizeOf(secureAttrib);
                secureAttrib.lpSecurityDescriptor = pSecureAttrib.AddrOfPinnedObject();
                secureAttrib.bInheritHandle = 0;

                // An empty or null name returns false without creating a pipe, after the old
                // handle has already been closed.
                if (!string.IsNullOrEmpty(strName))
                {
                    ptrPipe = CreateNamedPipe(strPipeName, openMode, pipeMode, maxInstances, outBuffer, inBuffer, setDefaultTimeOut, ref secureAttrib);

                    // Only a handle other than -1 is kept. On failure the field stays zero, so
                    // later calls do nothing.
                    if (ptrPipe.ToInt32() != INVALID_HANDLE_VALUE)
                    {
                        _ptrPipeHandle = ptrPipe;
                        bSuccessFlag = true;
                    }
                }
            }
            finally
            {
                // The pin is released in finally, whether creation succeeded, failed or was
                // skipped.
                pSecureAttrib.Free();
            }

            return bSuccessFlag;
        }

        /// <summary>
        /// クライアントからの接続完了を待つ(ホストのみ)
        /// </summary>
        /// <returns>接続の成否</returns>
        public bool ConnectOpen()
        {
            bool bSuccessFlag = false;

            if (_ptrPipeHandle != IntPtr.Zero)
            {
                while (true)
                {
                    // With PIPE_NOWAIT this returns immediately, and true means a client is
                    // connected.
                    if (ConnectNamedPipe(_ptrPipeHandle, IntPtr.Zero))
                    {
                        bSuccessFlag = true;
                        break;
                    }

                    // ERROR_PIPE_CONNECTED means a client opened the pipe before this call, which
                    // also counts as connected. Otherwise the loop sleeps 10 ms and retries with
                    // no timeout, so the method returns true only once a client connects.
                    if (GetLastError() == ERROR_PIPE_CONNECTED)
                    {
                        bSuccessFlag = true;
                        break;
                    }

                    Sleep(_cCONNECT_WAIT_CYCLE);
                }
            }

            return bSuccessFlag;
        }

        /// <summary>
        /// 名前付きパイプへ接続する(クライアントのみ)
        /// </summary>
        /// <param name="strName">パイプ名(リモートを使用するときは、ホスト名を含める必要がある)</param>
        /// <returns>接続の成否</returns>
        public bool ConnectTo(String strName)
        {
            bool bSuccessFlag = false;
            
            // 開いていた名前付きパイプを閉じる
            Close();

            if (!string.IsNullOrEmpty(strName))
            {
                // CreateFile with OPEN_EXISTING only opens a pipe that a server has already
                // created, and share mode 0 asks for exclusive access.
                string strPipeName = _cNAMED_PIPE_ROOT +strName;

                // 名前付きパイプへ接続する
                IntPtr ptrPipe = CreateFile(strPipeName, (GENERIC_READ | GENERIC_WRITE), 0, IntPtr.Zero, OPEN_EXISTING, 0, IntPtr.Zero);
                if (ptrPipe.ToInt32() != INVALID_HANDLE_VALUE)
                {
                    _ptrPipeHandle = ptrPipe;
                    bSuccessFlag = true;
                }
            }

            return bSuccessFlag;
        }

        /// <summary>
        /// 名前付きパイプから読み取る
        /// </summary>
        /// <returns>読み取ったデータ 読み込みに失敗した場合はNullを返す</returns>
        public String Read()
        {
            String strReadData = null;

            // A single ReadFile call takes at most 1024 bytes, i.e. 512 UTF-16 characters, and
            // this method makes only one successful read.
            uint nReadLength = _cREAD_BUFFER_SIZE;
            byte[] byteReadBuffer = new byte[nReadLength];
            int nReadDataLength = 0;

            int nTimeOut = _cREAD_TIMEOUT;
            int nWaitCycle = _cCONNECT_WAIT_CYCLE;

            if (_ptrPipeHandle != IntPtr.Zero)
            {
                // The loop polls every 10 ms against a 10000 ms budget: nTimeOut runs 10000, 9990,
                // … 0, giving up to 1001 attempts before null is returned.
                while (nTimeOut >= 0)
                {
                    if (ReadFile(_ptrPipeHandle, byteReadBuffer, nReadLength, ref nReadDataLength, IntPtr.Zero))
                    {
                        // The bytes are decoded as UTF-16 to match Write, e.g. 6 bytes give a
                        // 3-character string. A successful zero-byte read returns an empty string
                        // rather than null.
                        strReadData = Encoding.Unicode.GetString(byteReadBuffer, 0, nReadDataLength);
                        break;
                    }

                    Sleep((uint)nWaitCycle);
                    nTimeOut -= nWaitCycle;
                }
            }

            return strReadData;
        }

        /// <summary>
        /// 名前付きパイプへ書き込む
        /// </summary>
        /// <param name="strWriteData">書き込むデータ</param>
        /// <returns>書き込みの成否</returns>
        public bool Write(string strWriteData)
        {
            bool bSuccessFlag = false;

            // Null or empty text returns false without touching the pipe.
            if (!string.IsNullOrEmpty(strWriteData))
            {
                // The byte count is the UTF-16 length, e.g. "abc" gives 6, and the whole buffer
                // goes to one WriteFile call.
                uint nWriteLength = (uint)Encoding.Unicode.GetByteCount(strWriteData);
                byte[] byteWriteBuffer = new byte[nWriteLength];
                byteWriteBuffer = Encoding.Unicode.GetBytes(strWriteData);
                int nWriteDataLength = 0;

                if (_ptrPipeHandle != IntPtr.Zero)
                {
                    // The method's result is exactly WriteFile's return value.
                    bSuccessFlag = WriteFile(_ptrPipeHandle, byteWriteBuffer, nWriteLength, ref nWriteDataLength, IntPtr.Zero);
                }
            }

            return bSuccessFlag;
        }

        /// <summary>
        /// パイプを閉じる
        /// </summary>
        /// <returns>名前付きパイプのクローズの成否</returns>
        public bool Close()
        {
            bool bSuccessFlag = false;

            if (_ptrPipeHandle != IntPtr.Zero)
            {
                // The field is zeroed even if CloseHandle fails, so a second Close returns false
                // instead of closing the same handle value again.
                bSuccessFlag = CloseHandle(_ptrPipeHandle);
                _ptrPipeHandle = IntPtr.Zero;
            }

            return bSuccessFlag;
        }
    }
}

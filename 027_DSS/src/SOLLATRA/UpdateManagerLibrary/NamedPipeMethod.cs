/*
 * Wraps Win32 named-pipe calls made through P/Invoke, all sharing one handle field. A server calls
 * CreatePipe to create a non-blocking byte pipe, then ConnectOpen to poll until a client attaches.
 * A client calls ConnectTo to open a pipe that already exists. Both ends then exchange UTF-16
 * strings: Read polls for up to about ten seconds, and Write loops until every byte is accepted.
 * Close releases the handle and zeroes it; every other method checks for a zero handle first, and
 * zeroing it also ends a ConnectOpen loop running on another thread.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

// ReSharper disable once CheckNamespace
namespace DSS.UpdateManagerLibrary
{
	/// <summary>
    /// 名前付きパイプ管理クラス
	/// </summary>
	/// <!-- =============================================================== -->
	internal class NamedPipeMethod
	{
		#region #define
            /// <summary>
            /// Access flags for CreateNamedPipe; CreatePipe uses duplex so both ends can read and
            /// write.
            /// </summary>
            private const uint PIPE_ACCESS_INBOUND      = 0x00000001;
            private const uint PIPE_ACCESS_OUTBOUND     = 0x00000002;
            private const uint PIPE_ACCESS_DUPLEX       = 0x00000003;
		
            /// <summary>
            /// Wait mode for CreateNamedPipe; CreatePipe uses PIPE_NOWAIT, so pipe calls return at
            /// once instead of blocking.
            /// </summary>
            private const uint PIPE_WAIT                = 0x00000000;
            private const uint PIPE_NOWAIT              = 0x00000001;

            private const uint PIPE_READMODE_BYTE       = 0x00000000;
            private const uint PIPE_READMODE_MESSAGE    = 0x00000002;

            /// <summary>
            /// Type and read-mode flags; CreatePipe uses byte type and byte read mode, so data
            /// arrives as a plain byte stream without message boundaries.
            /// </summary>
            private const uint PIPE_TYPE_BYTE           = 0x00000000;
            private const uint PIPE_TYPE_MESSAGE        = 0x00000004;

            private const uint PIPE_UNLIMITED_INSTANCES = 0x000000FF;

            /// <summary>
            /// Access and creation flags for CreateFile; ConnectTo combines read and write access
            /// with OPEN_EXISTING.
            /// </summary>
            private const uint GENERIC_READ             = 0x80000000;
            private const uint GENERIC_WRITE            = 0x40000000;

            private const uint CREATE_NEW               = 0x00000001;
            private const uint CREATE_ALWAYS            = 0x00000002;
            private const uint OPEN_EXISTING            = 0x00000003;
            private const uint OPEN_ALWAYS              = 0x00000004;
            private const uint TRUNCATE_EXISTING        = 0x00000005;

            /// <summary>
            /// CreateNamedPipe and CreateFile return -1 as the handle on failure; both callers
            /// compare against it.
            /// </summary>
            private const int INVALID_HANDLE_VALUE      = -1;

            private const uint ERROR_PIPE_CONNECTED     = 535;                  // ピプレ接続成功コード

            /// <summary>
            /// Prefix added to every pipe name, giving a pipe on the local machine.
            /// </summary>
            private const string _cNamedPipeRoot        = "\\\\.\\pipe\\";       // 名前付きパイプ生成時の規定文字列
	        private const int _cConnectionWaitCycle     = 100;                  // 接続待ち間隔 100msec

            /// <summary>
            /// Default timeout in milliseconds, passed to CreateNamedPipe.
            /// </summary>
            private const int _cDefaultTimeOut          = 1000;
            /// <summary>
            /// Also the size of Read's single ReadFile buffer, so one Read returns at most 1024
            /// bytes, i.e. 512 UTF-16 characters.
            /// </summary>
            private const int _cReadBufferSize          = 1024;
            private const int _cWriteBufferSize         = 1024;
            /// <summary>
            /// Total budget in milliseconds for the polling in Read.
            /// </summary>
            private const int _cReadTimeout             = 10000;                // 読み込みタイムアウト 10sec
        #endregion

        #region #dllimport

            /// <summary>
            /// CreateNamedPipeメソッド（Windows API※MSDNを参照）
            /// </summary>
            [DllImport("kernel32")]
            private static extern System.IntPtr CreateNamedPipe(   string strName,                      // 名前付きパイプID\\\\.\pipe\PipeID
                                                            uint uiOpenMode,                     // 名前付きパイプの動作・アクセスモード
                                                            uint uiPipeMode,                     // 名前付きパイプのデータ転送形式および読み取りモード
                                                            uint uiMaxInstances,                 // データリストに指定されている名前付きパイプのインスタンス最大数
                                                                                            // （１～PIPE_UNLIMITED_INSTANCES）
                                                            uint uiOutBufferSize,                // 出力バッファサイズ
                                                            uint uiInBufferSize,                 // 入力バッファサイズ
                                                            uint uiDefaultTimeOut,               // 名前付きパイプのタイムアウト期間ミリ秒単位
                                                            System.IntPtr ptrSecurityAttributes);   // セキュリティ記述子のnull値はデフォルトのセキュリティ設定

            /// <summary>
            /// ConnectNamedPipeメソッド（Windows API ※MSDNを参照）
            /// </summary>
            [DllImport("kernel32")]
            private static extern bool ConnectNamedPipe(   System.IntPtr ptrNamedPipe,                  // CreateNamedPipe関数のハンドルなど
                                                            System.IntPtr ptrOverlapped);               // オーバーラップド構造もしくはNULLはnull値

            /// <summary>
            /// CreateFileメソッド（Windows API ※MSDNを参照）
            /// </summary>
            [DllImport("kernel32")]
            private static extern System.IntPtr CreateFile(string strFileName,                          // オープンしたいファイル名または \\\\.\\pipe\\PiPeID
                                                            uint uiAccessMode,                           // ファイルへのアクセス形式
                                                            uint uiShareMode,                            // 共有
                                                            System.IntPtr ptrSecurityAttributes,        // ＮＵＬＬポインタ
						                                    uint uiCreationDisposition,                  // ファイルを作成するための指定
                                                            uint uiFlagsAndAttributes,                   // ファイル属性
                                                            System.IntPtr ptrTemplateFile);             // ハンドル

            /// <summary>
            /// WriteFileメソッド（Windows API ※MSDNを参照）
            /// </summary>
            [DllImport("kernel32")]
            private static extern bool WriteFile(  System.IntPtr ptrFile,               // 書き込み先のハンドル
                                                    byte[] baBuffer,                    // 書き込むデータのバッファ
                                                    uint uiNumberOfBytesToWrite,        // 書き込むバイト数
                                                    ref int ruiNumberOfBytesWrite,      // 書き込んだバイト数
                                                    System.IntPtr ptrOverlapped);       // オーバーラップド構造

            /// <summary>
            /// ReadFileメソッド（Windows API ※MSDNを参照）
            /// </summary>
            [DllImport("kernel32")]
            private static extern bool ReadFile(System.IntPtr ptrFile,                  // ファイルへのアドレス
                                                byte[] baBuffer,                        // 読み取ったデータを格納するバッファへのアドレス
                                                uint uiNumberOfBytesToRead,             // 読み取るバイト数
                                                ref int ruiNumberOfBytesRead,           // 読み取ったバイト数
                                                System.IntPtr ptrOverlapped);           // オーバーラップド構造

            /// <summary>
            /// CloseHandleメソッド（Windows API ※MSDNを参照）
            /// </summary>
            [DllImport("kernel32")]
            private static extern bool CloseHandle(System.IntPtr ptrHandle);                         // 名前付きパイプのハンドル

            /// <summary>
            /// PeekNamedPipeメソッド（Windows API ※MSDNを参照）
            /// </summary>
            [DllImport("kernel32")]
            private static extern bool PeekNamedPipe(System.IntPtr ptrNamedPipe,               // 名前付きパイプのハンドル
                                                     byte[] baBuffer,                          // データを受け取るバッファ
                                                     uint uiBufferSize,                        // バッファサイズ
                                                     System.IntPtr ptrBytesRead,               // 読み取ったバイト数
                                                     ref int riTotalBytesAvail,                // 読み取り可能なバイト数
                                                     System.IntPtr ptrBytesLeftThisMessage);   // メッセージの残りバイト数

            /// <summary>
            /// GetLastErrorメソッド（Windows API ※MSDNを参照）
            /// </summary>
            [DllImport("kernel32")]
            private static extern uint GetLastError();

            /// <summary>
            /// Sleepメソッド（Windows API ※MSDNを参照）
            /// </summary>
            [DllImport("kernel32")]
            private static extern void Sleep(uint uiTime);  // スリープミリ秒単位
        #endregion

        #region #variable
            /// <summary>
            /// Zero means no pipe is open. Volatile because Close may clear it on one thread while
            /// ConnectOpen polls on another.
            /// </summary>
            private volatile System.IntPtr _ptrPipeHandle = System.IntPtr.Zero;         // パイプハンドル
        #endregion

		// ------------------------------------------------------
		#region public
		// ------------------------------------------------------

        #region #method

            /// <summary>
            /// サーバー用　名前付きパイプを作成する
            /// </summary>
            /// <param name="strName">名前付きパイプ名（使用できるのは「\」以外）</param>
            /// <returns></returns>
            public bool CreatePipe(string strName)
            {
                // A null or empty name returns false without calling the API.
                bool boCreate = false;
                string target = _cNamedPipeRoot + strName;
                uint unOpenMode = PIPE_ACCESS_DUPLEX;   // モードは双方向とする
                // PIPE_NOWAIT makes ConnectNamedPipe, ReadFile and WriteFile return immediately,
                // which is why ConnectOpen, Read and Write poll in loops.
                uint unPipeMode = PIPE_TYPE_BYTE | PIPE_READMODE_BYTE | PIPE_NOWAIT;   // パイプは非待機モードでバイト制御で作成する
                uint unMaxInstances = PIPE_UNLIMITED_INSTANCES;  // 無制限数で作成する
                uint unOutBufferSize = _cWriteBufferSize;
                uint unInBufferSize = _cReadBufferSize;
                uint unDefaultTimeOut = _cDefaultTimeOut;
                System.IntPtr ptrSa = System.IntPtr.Zero;
                if(string.IsNullOrEmpty(strName) == false)
                {
                    System.IntPtr ptrNamedPipe = CreateNamedPipe(target, unOpenMode, unPipeMode, unMaxInstances, unOutBufferSize, unInBufferSize, unDefaultTimeOut, ptrSa);
                    // Only a handle other than INVALID_HANDLE_VALUE is stored, and it replaces
                    // whatever the field held before.
                    if(ptrNamedPipe.ToInt32() != INVALID_HANDLE_VALUE)
                    {
                        this._ptrPipeHandle = ptrNamedPipe;
                        boCreate = true;
                    }
                }
                return boCreate;
            }


            /// <summary>
            /// サーバー用　コネクト失敗時にラップして利用させるメソッド
            /// </summary>
            public bool ConnectOpen()
            {
                // In non-blocking mode ConnectNamedPipe returns false right away while no client
                // is present, and sets ERROR_PIPE_CONNECTED once a client has attached. The loop
                // retries every 100 ms and has no timeout.
                bool boConnect = false;
                if (this._ptrPipeHandle != System.IntPtr.Zero)
                {
                    while (ConnectNamedPipe(this._ptrPipeHandle, System.IntPtr.Zero) == false)
                    {
                        //　すでにクライアントが接続している時は抜ける
                        if (GetLastError() == ERROR_PIPE_CONNECTED) 
                        {
                            boConnect = true;
                            break;
                        }
                        else
                        {
                            // Checked on every round so that Close on another thread ends the
                            // wait, returning false.
                            if (this._ptrPipeHandle == System.IntPtr.Zero) 
                            {
                                break;      // ハンドルが消えた時は終了
                            }
                            Sleep(_cConnectionWaitCycle);
                        }
                    }
                }
                return boConnect;
            }


            /// <summary>
            /// クライアント用　名前付きパイプに接続する
            /// </summary>
            /// <param name="strName">名前付きパイプ名（使用できるのは「\」以外）</param>
            /// <returns></returns>
            public bool ConnectTo( string strName )
            {
                // Opens an existing pipe for reading and writing without sharing. It returns false
                // when the pipe does not exist or cannot be opened, and it does not retry.
                bool boConnect = false;
                string target = _cNamedPipeRoot + strName;
                uint unFileAccess = GENERIC_WRITE | GENERIC_READ;   // 書き込み、読み込みを許可
                uint unFileMode = 0x00000000;                       // 共有はしない
                uint unFileCreation = OPEN_EXISTING;                // 既存のパイプにつなぐ
                System.IntPtr ptrSa = System.IntPtr.Zero;            // 基本設定

                System.IntPtr ptrNamedPipe = CreateFile(target, unFileAccess, unFileMode, System.IntPtr.Zero, unFileCreation, 0x00000000, System.IntPtr.Zero);
                if(ptrNamedPipe.ToInt32() != INVALID_HANDLE_VALUE)
                {
                    this._ptrPipeHandle = ptrNamedPipe;
                    boConnect = true;
                }
                return boConnect;
            }

            /// <summary>
            /// ネームパイプに対して読み込みを行う
            /// </summary>
            /// <returns>読み込んだ文字列</returns>
            public string Read()
            {
                // Stays null when there is no handle or when nothing arrives within the budget.
                string strRead = null;
                uint unBufferSize = (uint)_cReadBufferSize;
                byte[] baBuffer = new byte[unBufferSize];
                int iReadSize = 0;
                int iTryTime = _cReadTimeout;  // リトライ時間
                int iSleepTime = 10;

                if ( this._ptrPipeHandle != System.IntPtr.Zero) 
                {
                    // PeekNamedPipe checks for waiting bytes without removing them, so ReadFile
                    // runs only when data is present. Each miss sleeps 10 ms and subtracts 10 ms,
                    // giving 1001 tries for 10000 ms, not counting time spent in the calls.
                    while (iTryTime >= 0 ) 
                    {
                        //　読み込みが成功したらループを抜ける
                        int iAvail = 0;
                        if ( PeekNamedPipe(this._ptrPipeHandle, null, 0, System.IntPtr.Zero, ref iAvail, System.IntPtr.Zero) == true && iAvail > 0 &&
                             ReadFile(this._ptrPipeHandle, baBuffer, unBufferSize, ref iReadSize, System.IntPtr.Zero) == true ) 
						{
                            // One call takes at most one buffer; a longer transmission stays in
                            // the pipe for the next Read. The bytes are decoded as UTF-16,
                            // matching Write.
                            strRead = Encoding.Unicode.GetString(baBuffer,0,iReadSize);
                            break;
						}
						else
						{
							Sleep((uint)iSleepTime);
							iTryTime -= iSleepTime;
						}
                    }
                }
                return strRead;
            }

            /// <summary>
            /// ネームパイプに対して書き込みを行う
            /// </summary>
            /// <param name="strWriteData">書き込みたい文字列</param>
            /// <returns></returns>
            public bool Write( string strWriteData )
            {
                bool boRetWrite = false;
                // UTF-16 takes two bytes per character here, e.g. "abc" becomes 6 bytes. WriteFile is
                // repeated until the whole buffer has been written.
                uint unWriteBufferCount = (uint)Encoding.Unicode.GetByteCount(strWriteData);
                byte[] baBuffer = new byte[unWriteBufferCount];
                baBuffer = Encoding.Unicode.GetBytes(strWriteData);
                int writeRet = 0;

                // With no handle this returns false. An empty string writes nothing and returns
                // true.
                if (this._ptrPipeHandle != System.IntPtr.Zero)    
                {
                    int iWritten = 0;
                    boRetWrite = true;
                    while (boRetWrite && iWritten < unWriteBufferCount)
                    {
                        // Each round copies the unwritten tail; if 4 of 6 bytes were accepted, the
                        // next round sends the remaining 2.
                        byte[] baRest = new byte[unWriteBufferCount - iWritten];
                        Array.Copy(baBuffer, iWritten, baRest, 0, baRest.Length);
                        writeRet = 0;
                        boRetWrite = WriteFile(this._ptrPipeHandle, baRest, (uint)baRest.Length, ref writeRet, System.IntPtr.Zero);
                        iWritten += writeRet;
                        // A non-blocking pipe can accept zero bytes when its buffer is full, so
                        // the loop waits 100 ms before retrying. A WriteFile that fails ends the
                        // loop with false.
                        if (boRetWrite && writeRet == 0)
                        {
                            Sleep(_cConnectionWaitCycle);
                        }
                    }
                }
                return boRetWrite;
            }

            /// <summary>
            /// ネームパイプをクローズする
            /// </summary>
            public bool Close()
            {
                // Returns false when nothing was open. The field is cleared even if CloseHandle
                // fails, so a later call does not close the same handle again.
                bool boRet = false;
                if (this._ptrPipeHandle != System.IntPtr.Zero)
                {
                    boRet = CloseHandle(this._ptrPipeHandle);
                    this._ptrPipeHandle = System.IntPtr.Zero;                      // ポインタのクローズ
                }
                return boRet;
            }
        
        #endregion method
		#endregion public
	}
}

/*
 * Lets only one process at a time hold a given name. In a remote session, GetAuthorize first takes
 * a mutex on the client side through ClientControlWrapper. It then creates a named Mutex and
 * acquires a lock file with the same name. An instance is returned only when the mutex was newly
 * created and the lock file was acquired; otherwise whatever was taken is released. The returned
 * object holds everything until Dispose, which the finalizer also calls, so the caller must keep
 * it referenced for as long as the name should stay held.
 */
using System;
using System.Threading;
using DSS.FileOperationLib.Log;
using DSS.UtilityLib;

namespace DSS.WorkflowLib
{
    /// <summary>
    /// アプリケーションの多重起動を抑止します。
    /// </summary>
    public sealed class ExecuteAuthorize : IDisposable
    {
        /// <summary>
        /// The parameterless GetAuthorize uses DictationName.
        /// </summary>
        public const string DictationName = "MINOZA-DICTATION";
        public const string TranscriptionName = "TRANSCRIPTION_MUTEX";

        /// <summary>
        /// ミューテックス
        /// </summary>
        private Mutex mutex;

        /// <summary>
        /// 起動の権限を取得する
        /// </summary>
        /// <param name="name"></param>
        /// <returns>取得した権限（取得できなければnull）</returns>
        public static ExecuteAuthorize GetAuthorize(string name)
        {
            if (name == null)
            { return null; }
            //使用不可と仮定
            ExecuteAuthorize authorize = null;
            IntPtr clientMutex = IntPtr.Zero;

            // Windows Terminal Serviceなどリモートデスクトップ環境下では、クラアント側でミューテックスを作成する方式に切り替える
            if (RemoteSession.Session != RemoteMode.Local)
            {
                // If the client side cannot be initialised, the error is logged and only the local
                // mutex and lock file decide; if the client mutex cannot be taken, null is
                // returned at once.
                if (ClientControlWrapper.Initialize())
                {
                    if (!ClientControlWrapper.GetMutex(name, out clientMutex))
                    {
                        Logging.Error("ExecuteAuthorize", "GetAuthorize", "クライアント側のMutex取得 失敗");
                        ClientControlWrapper.Terminate();
                        return null;
                    }
                }
                else
                {
                    Logging.Error("ExecuteAuthorize", "GetAuthorize", "ClientControlWrapper.Initialize() 失敗");
                }
            }

            try
            { // 名前付きミューテックスの取得を試みる
                Boolean ret = false;
                // ret is true only when this call created the mutex; if a mutex of that name
                // already exists, another holder has it and the lock file is not attempted.
                Mutex tempMutex = new Mutex(true, name, out ret);
                if (tempMutex != null)
                { // 取得結果を確認する
                    // Mono on Unix: the named mutex does not reach other processes, the lock file does
                    ExecuteLockFile lockFile = ret ? ExecuteLockFile.Acquire(name) : null;
                    // A null lock file, whether Acquire returned null or ret was false, counts as
                    // already running, and the new mutex handle is closed.
                    if (lockFile != null)
                    { // 取得成功（他に起動中のものが無い）
                        authorize = new ExecuteAuthorize(tempMutex, clientMutex);
                        authorize.lockFile = lockFile;
                    }
                    else
                    { // 取得失敗（既に起動中）
                        tempMutex.Close();
                        tempMutex = null;
                    }
                }
            }
            catch (Exception)
            { // 取得失敗
            }
            // On any failure, including an exception from the Mutex constructor, the client mutex
            // taken above is released so it does not outlive the refused attempt.
            if (authorize == null && clientMutex != IntPtr.Zero)
            {
                ClientControlWrapper.ReleaseMutex(clientMutex);
                ClientControlWrapper.Terminate();
            }

            //権限が有るかを返す
            return authorize;
        }

        /// <summary>
        /// 起動の権限を取得する
        /// </summary>
        /// <returns></returns>
        public static ExecuteAuthorize GetAuthorize()
        {
            return GetAuthorize(DictationName);
        }

        /// <summary>
        /// Windows Terminal Serviceなどのリモートデスクトップ環境下のクライアント側Mutex
        /// </summary>
        private IntPtr clientMutex = IntPtr.Zero;

        /// <summary>
        /// プロセス間で起動の権限を保持するロックファイル
        /// </summary>
        private ExecuteLockFile lockFile;

        /// <summary>
        /// ExecuteAuthorizeの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="mutex">ミューテックス</param>
        /// <param name="clientMutex">クライアント環境で取得したミューテックス</param>
        private ExecuteAuthorize(Mutex mutex, IntPtr clientMutex)
        {
            this.mutex = mutex;
            this.clientMutex = clientMutex;
        }

        /// <summary>
        /// インスタンスを破棄します。
        /// </summary>
        ~ExecuteAuthorize()
        {
            Dispose();
        }

        /// <summary>
        /// ミューテックスを解放します。
        /// </summary>
        public void Dispose()
        {
            // Windows Terminal Serviceなどのリモートデスクトップ環境下のクライアント側Mutexが存在するなら開放
            if (clientMutex != IntPtr.Zero)
            {
                // The client mutex is released and the wrapper terminated here, matching the
                // Initialize done in GetAuthorize.
                ClientControlWrapper.ReleaseMutex(clientMutex);
                ClientControlWrapper.Terminate();
                clientMutex = IntPtr.Zero;
            }

            if (mutex != null)
            {
                // Each member is set to null after release, so a second Dispose, such as from the
                // finalizer, does nothing.
                mutex.Close();
                mutex = null;
            }
            if (lockFile != null)
            {
                lockFile.Dispose();
                lockFile = null;
            }
        }
    }
}

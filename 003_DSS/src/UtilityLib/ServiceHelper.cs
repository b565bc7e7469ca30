/*
 * Makes sure a named service is running, waiting up to 30 seconds for it to start. The constructor
 * binds a ServiceController to the name. StartService checks the service's status and starts it
 * unless it is already running or starting. On Unix it instead launches the service executable
 * through mono-service and treats the appearance of a lock file as the sign that it runs. Every
 * failure yields false rather than an exception, and Dispose releases the controller.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;
using System.Threading;

namespace DSS.UtilityLib
{
    /// <summary>
    /// Windows サービスの起動補助。サービスが止まっていれば起動し、起動を待つ。
    /// </summary>
    public class ServiceHelper : IDisposable
    {
        /// <summary>起動を待つ時間</summary>
        private static readonly TimeSpan cSTART_TIMEOUT = TimeSpan.FromSeconds(30);

        private ServiceController controller;
        private string serviceName;

        public ServiceHelper(string serviceName)
        {
            this.serviceName = serviceName;
            this.controller = new ServiceController(serviceName);
        }

        /// <summary>
        /// サービスを起動する。
        /// </summary>
        /// <returns>true: 動いている / false: 無い・起動できない</returns>
        public bool StartService()
        {
            // Mono has no service manager, so this branch never touches controller.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                return StartMonoService();
            }
            try
            {
                if (this.controller.Status == ServiceControllerStatus.Running)
                {
                    return true;
                }
                // Start is skipped while the service is StartPending, so a start already under way
                // is only waited on.
                if (this.controller.Status != ServiceControllerStatus.StartPending)
                {
                    this.controller.Start();
                }
                // WaitForStatus throws a TimeoutException when the 30 seconds pass; the catch
                // turns that into false.
                this.controller.WaitForStatus(ServiceControllerStatus.Running, cSTART_TIMEOUT);
                return true;
            }
            catch (Exception)
            {
                // サービスが登録されていない・権限が無い・起動が時間内に終わらない
                return false;
            }
        }

        /// <summary>
        /// サービスマネージャの無いところ(Mono): インストールフォルダの &lt;サービス名&gt;.exe を mono-service で起動する。
        /// ロックファイル(一時フォルダの &lt;サービス名&gt;.lock)が動いている印で、二つ目の mono-service はそれを見て終わる。
        /// </summary>
        private bool StartMonoService()
        {
            // The lock path is built from the service name alone, so every caller for the same
            // service checks the same file.
            string lockFile = Path.Combine(Path.GetTempPath(), this.serviceName + ".lock");
            try
            {
                string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, this.serviceName + ".exe");
                // The process object is disposed at once; only the lock file is watched
                // afterwards.
                using (Process.Start(new ProcessStartInfo("mono-service", "-l:\"" + lockFile + "\" \"" + exe + "\"") { UseShellExecute = false }))
                {
                }
                // Polls every 100 ms until the lock file exists and returns false once the
                // 30-second deadline has passed.
                for (DateTime end = DateTime.Now + cSTART_TIMEOUT; !File.Exists(lockFile); Thread.Sleep(100))
                {
                    if (DateTime.Now > end)
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// After Dispose, controller is null, so a later StartService call throws inside its try
        /// block and returns false.
        /// </summary>
        public void Dispose()
        {
            if (this.controller != null)
            {
                this.controller.Dispose();
                this.controller = null;
            }
        }
    }
}

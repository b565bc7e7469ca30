using System;
using System.ServiceProcess;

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

        public ServiceHelper(string serviceName)
        {
            this.controller = new ServiceController(serviceName);
        }

        /// <summary>
        /// サービスを起動する。
        /// </summary>
        /// <returns>true: 動いている / false: 無い・起動できない</returns>
        public bool StartService()
        {
            try
            {
                if (this.controller.Status == ServiceControllerStatus.Running)
                {
                    return true;
                }
                if (this.controller.Status != ServiceControllerStatus.StartPending)
                {
                    this.controller.Start();
                }
                this.controller.WaitForStatus(ServiceControllerStatus.Running, cSTART_TIMEOUT);
                return true;
            }
            catch (Exception)
            {
                // サービスが登録されていない・権限が無い・起動が時間内に終わらない
                return false;
            }
        }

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

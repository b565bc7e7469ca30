/*
 * Runs a Windows service that starts three worker threads and a diagnosis timer in OnStart and
 * tears them down in OnStop. One AccountTable and one AccountQueue live in static fields and are
 * passed to the workers, so all of them share the same table and queue objects. The
 * InsideAccessManager has to be built before the AccountManager, because the AccountManager
 * receives its LicenseNotice delegate.
 */
using System;
using System.ServiceProcess;
using System.Net.Sockets;
using System.Configuration.Install;
using System.Threading;
using System.Security.Principal;

namespace UAService
{
    public partial class ServiceMain : ServiceBase
    {
        #region メンバー変数

        // ===== class =====
        // ===== クラス =====
        private InsideAccessManager _clsInsideAccessMan;
        private AccountManager _clsAccountMan;
        private LMQueryManager _clsLMQueryMan;
        private DiagnosisTimer _clsDiagnosisTimer;

        /// <summary>
        /// Static and created once per process, so a stop followed by a start in the same process
        /// reuses the same table and queue contents.
        /// </summary>
        private static AccountTable _clsAccountTable = new AccountTable();
        private static AccountQueue _clsAccountQueue = new AccountQueue();

        // ===== Thread =====
        // ===== スレッド =====
        private Thread _clsInsideAccessManThread;
        private Thread _clsAccountManThread;
        private Thread _clsLMQueryManThread;
        #endregion

        #region コンストラクタ・デストラクタ
        public ServiceMain()
        {
            InitializeComponent();
        }

        #endregion

        protected override void OnStart(string[] args)
        {
            try
            {
                ApplicationLog.AppStart();

                // ===== InsideAccessManager 用 Thread 起動 =====
                // ===== InsideAccessManager 用 Thread 起動 =====
                _clsInsideAccessMan = new InsideAccessManager(_clsAccountQueue);
                _clsInsideAccessManThread = new Thread(new ThreadStart(_clsInsideAccessMan.ThreadMain));
                _clsInsideAccessManThread.Name = "ServiceMain - _clsInsideAccessMan.ThreadMain";
                _clsInsideAccessManThread.Start();


                // ===== AccountManager 用 Thread 起動 =====
                // ===== AccountManager 用 Thread 起動 =====
                _clsAccountMan = new AccountManager(_clsAccountTable, _clsAccountQueue, _clsInsideAccessMan.LicenseNotice);
                // The AccountManager was just given _clsInsideAccessMan.LicenseNotice, so moving
                // the InsideAccessManager block below it would throw a NullReferenceException.
                _clsAccountManThread = new Thread(new ThreadStart(_clsAccountMan.ThreadMain));
                _clsAccountManThread.Name = "ServiceMain - _clsAccountMan.ThreadMain";
                _clsAccountManThread.Start();


                // ===== LMQueryManager 用 Thread 起動 =====
                // ===== LMQueryManager 用 Thread 起動 =====
                _clsLMQueryMan = new LMQueryManager(_clsAccountTable);
                _clsLMQueryManThread = new Thread(new ThreadStart(_clsLMQueryMan.ThreadMain));
                _clsLMQueryManThread.Name = "ServiceMain - _clsLMQueryMan.ThreadMain";
                _clsLMQueryManThread.Start();


                // ===== Timer 用 Thread 起動 =====
                // ===== Timer 用 Thread 起動 =====
                _clsDiagnosisTimer = new DiagnosisTimer(_clsAccountTable, _clsAccountQueue);
                // The timer is started last, after all three worker threads are running, and gets
                // the same table and queue they use.
                _clsDiagnosisTimer.Start();

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Each step is guarded by a null check, so a stop after a partly failed OnStart touches
        /// only what was created. The timer is stopped before it is disposed.
        /// </summary>
        protected override void OnStop()
        {
            if (_clsInsideAccessManThread != null)
                _clsInsideAccessManThread.Abort();

            if (_clsAccountManThread != null)
                _clsAccountManThread.Abort();

            if (_clsLMQueryManThread != null)
                _clsLMQueryManThread.Abort();

            if (_clsDiagnosisTimer != null)
            {
                _clsDiagnosisTimer.Stop();
                _clsDiagnosisTimer.Dispose();
            }

            ApplicationLog.AppStop();

            base.Dispose();
        }

        #region インスタンス メソッド
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// AutoLog is off, so ServiceBase writes no automatic event-log entries; start and stop are
        /// recorded through ApplicationLog.AppStart and AppStop instead.
        /// </summary>
        private void InitializeComponent()
        {
            this.AutoLog = false;
            this.ServiceName = "UAService";
        }
        #endregion
    }
}

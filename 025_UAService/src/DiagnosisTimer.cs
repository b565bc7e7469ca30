/*
 * Periodically health-checks accounts in the shared table by starting one DiagnosisPerson thread
 * for each account whose recorded status is "00" or "01". Each 12-second tick covers a window of
 * 200 table indexes. A counter rotates that window through ten positions, so indexes 0 to 1999 are
 * covered once every 120 seconds. Results come back asynchronously through the shared queue.
 */
#region
using System;
using System.Threading;
using System.Timers;
#endregion

namespace UAService
{
    internal class DiagnosisTimer : System.Timers.Timer
    {
        private AccountTable _clsAccountTable;
        private AccountQueue _clsAccountQueue;
        private int _intProcessCounter;
        /// <summary>
        /// The counter wraps at this value, which together with _intProcessUnit bounds the indexes
        /// that are ever examined.
        /// </summary>
        private int _intProcessCounterMax = 10;
        private long _intProcessCycle = 12000;          //12秒
        private int _intProcessUnit = 200;              //200個ごとに振り分け

        #region DiagnosisTimer
        public DiagnosisTimer(AccountTable clsAccTable, AccountQueue clsAccQueue)
        {
            // The handler runs on a thread-pool thread at each Interval once the timer is started.
            this.Elapsed += new ElapsedEventHandler(TimerMain);
            this.Interval = _intProcessCycle;
            _clsAccountTable = clsAccTable;
            _clsAccountQueue = clsAccQueue;
        }

        private void TimerMain(object sender, ElapsedEventArgs e)
        {
            int intProcessBase = _intProcessCounter * _intProcessUnit;      //処理開始インデックス
            int intProcessEnd = intProcessBase + _intProcessUnit - 1;       //処理終了インデックス
            int intTableMaxIndex = _clsAccountTable.Count - 1;              //テーブル終了インデックス

            // Example: counter 3 gives indexes 600 to 799. With 650 entries the end is clipped to
            // 649. With 500 entries the start is pushed to int.MaxValue, so the loop body never
            // runs.
            if (intTableMaxIndex < intProcessBase)                          //処理開始インデックスがテーブル終了インデックスより後ろ
            {
                intProcessBase = int.MaxValue;                              //処理開始インデックスに高数値設定
            }
            if (intTableMaxIndex < intProcessEnd)                           //処理終了インデックスがテーブル終了インデックスより後ろ
            {
                intProcessEnd = intTableMaxIndex;                           //処理終了インデックスに最大インデックスを設定
            }

            for (int i = intProcessBase; i <= intProcessEnd; i++)
            {
                AccountInfoStruct strProcessInfo;
                strProcessInfo = _clsAccountTable[i];

                // Accounts in any other status are not probed.
                if (strProcessInfo.Status == "01" || strProcessInfo.Status == "00")
                {
                    //status="01"→status="01" or status="00", status="00"→status="00" の場合
                    try
                    {
                        DiagnosisPerson clsPersonInstance = new DiagnosisPerson(_clsAccountTable[i], _clsAccountQueue);
                        // Thread creation can fail under memory pressure; the catch below stops
                        // starting threads for this tick, but the window still advances.
                        Thread DiagPersonThread = new Thread(new ThreadStart(clsPersonInstance.ThreadMain));
                        DiagPersonThread.Name = "DiagnosisTimer - clsPersonInstance.ThreadMain";
                        DiagPersonThread.Start();
                    }
                    catch (OutOfMemoryException)
                    {
                        //何もしない
                        break;
                    }
                }
            }

            //処理開始ポインタを進める
            _intProcessCounter = (_intProcessCounter + 1) % _intProcessCounterMax;

            return;
        }
        #endregion DiagnosisTimer
    }
}

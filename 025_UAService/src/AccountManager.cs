/*
 * Runs the worker loop that drains the shared account queue, compares each queued account state
 * with the last state kept in the shared account table, and sends changes to the license manager
 * over HTTP. ThreadMain polls the queue, records the new state in the table and calls
 * SendRegAccount. SendRegAccount builds the request, posts it and parses the reply into a numeric
 * result. For items flagged blnAlways, it passes that result to the notice callback. An item whose
 * status is unchanged and that is not flagged is dropped without any request.
 */
#region
using System.Threading;
#endregion

namespace UAService
{
    internal class AccountManager
    {
        private readonly int _intThreadCycleTime = UAService.AccountManagerCycleTime;
        private AccountTable _clsAccountTable;
        private AccountQueue _clsAccountQueue;
        private LicenseNotice _NoticeMethod;

        private OutsideXMLMethod _clsOsXMLMethod = new OutsideXMLMethod();
        private HTTPMethod _clsHTTPMethod = new HTTPMethod();

        #region AccountManager

        public AccountManager(AccountTable clsAccTable, AccountQueue clsAccQueue, LicenseNotice methodPtr)
        {
            _clsAccountTable = clsAccTable;
            _clsAccountQueue = clsAccQueue;
            // Wraps the supplied delegate's Invoke in a new delegate of the same type; the result
            // code of each forced send is reported through it.
            _NoticeMethod = methodPtr.Invoke;
        }

        public void ThreadMain()
        {
            AccountQueueStruct SendDataStruct = new AccountQueueStruct();
            AccountInfoStruct beforeAccountStruct = new AccountInfoStruct(null);
            
            // Never returns; the thread runs for as long as the process keeps it, sleeping one
            // cycle whenever the queue is empty.
            while (true)
            {
                //---------------------------
                //Dequeue処理
                if (_clsAccountQueue.Count == 0)
                {
                    Thread.Sleep(_intThreadCycleTime);
                    continue;
                }
                else
                {
                    // Dequeue itself copes with an empty queue by returning a default item, so a
                    // race between the Count check and this call cannot throw.
                    SendDataStruct = _clsAccountQueue.Dequeue();
                }

                //---------------------------
                //登録テーブルに前回どうり次の登録状態と比較
                beforeAccountStruct = _clsAccountTable[SendDataStruct.AccInfo];

                //---------------------------
                //登録テーブルと次の登録状態を判定する
                if (beforeAccountStruct.AccountName == null)
                {
                    // A null AccountName means the lookup found no entry with this account and
                    // module name. The setter searches by the returned empty key's names and
                    // appends the new state when nothing matches, and the account is always
                    // reported.
                    _clsAccountTable[beforeAccountStruct] = SendDataStruct.AccInfo;

                    SendRegAccount(SendDataStruct);
                }
                else
                {
                    // Example: the table holds status "01" and a diagnosis item reports "01" with
                    // blnAlways false, so the item is skipped; a login item with blnAlways true is
                    // sent even with an unchanged status.
                    if (SendDataStruct.AccInfo.Status == beforeAccountStruct.Status)
                    {
                        if (SendDataStruct.blnAlways == false)
                        {
                            continue;
                        }
                    }

                    // The table is updated before sending, so a failed send is not retried when
                    // the same state is queued again later.
                    _clsAccountTable[beforeAccountStruct] = SendDataStruct.AccInfo;

                    SendRegAccount(SendDataStruct);
                }
            }
        }
        #endregion AccountManager

        #region SendRegAccount
        /// <summary>
        /// Sends one account state and turns the outcome into a result code. ilnNotice stays -1
        /// when connecting, writing or reading fails; otherwise it is whatever AnalyzeSendResponse
        /// returns. A new connection is opened and closed for every item.
        /// </summary>
        private void SendRegAccount(AccountQueueStruct SendDataStruct)
        {
            string strSendData = null;
            string strReceiveData = null;
            int ilnNotice = -1;

            strSendData = _clsOsXMLMethod.MakeSendRequest(SendDataStruct.AccInfo);

            ApplicationLog.SendRegLog(strSendData);

            if (true == _clsHTTPMethod.Connect(UAService.LMIPAddress, UAService.LMPort))
            {
                if (true == _clsHTTPMethod.Write(strSendData))
                {
                    strReceiveData = _clsHTTPMethod.Read();
                    if (null != strReceiveData)
                    {
                        ilnNotice = _clsOsXMLMethod.AnalyzeSendResponse(strReceiveData);
                    }
                    else
                    {
                        ApplicationLog.Error(this.ToString(), "Receive error");
                    }
                }
                else
                {
                    ApplicationLog.Error(this.ToString(), "Send error");
                }
                _clsHTTPMethod.Close();
            }
            else
            {
                ApplicationLog.Error(this.ToString(), "Connection error");
            }

            // Only forced items report back, so the waiting caller receives -1 on a communication
            // failure as well as the server's own codes.
            if (false != SendDataStruct.blnAlways)
            {
                //申請登録結果を通知
                _NoticeMethod(ilnNotice);
            }

            // Any nonzero code is logged, including -1, in which case strReceiveData may still be
            // null.
            if (0 != ilnNotice)
            {
                //正常以外の応答を受け取ったらログ出力
                ApplicationLog.BadResultReceive(strReceiveData);
            }
        }
        #endregion SendRegAccount
    }
}

/*
 * Probes one account's client process once over a named pipe and queues the resulting status for
 * the account manager. The pipe is named after the account. Status "00" (stopped) is chosen when
 * connecting, writing or reading fails, and "01" (unknown) when any reply arrives; the reply's
 * content is not examined, only whether it is null. The queued item carries blnAlways false, so it
 * is forwarded only when its status differs from the table.
 */
#region
#endregion

namespace UAService
{
    internal class DiagnosisPerson
    {
        private AccountInfoStruct _ProcessAccountStruct;
        private AccountQueue _clsAccountQueue;

        #region DiagnosisPerson
        public DiagnosisPerson(AccountInfoStruct AccountStruct, AccountQueue clsAccQueue)
        {
            _ProcessAccountStruct = AccountStruct;
            _clsAccountQueue = clsAccQueue;
        }
        /// <summary>
        /// Runs on its own short-lived thread started by DiagnosisTimer and ends after a single
        /// enqueue.
        /// </summary>
        public void ThreadMain()
        {
            NamedPipeMethod pipeMethodInstance = new NamedPipeMethod();
            InsideXMLMethod xmlMethodInstance = new InsideXMLMethod();

            string strPipeName = _ProcessAccountStruct.AccountName;
            string strAppStatus = "01";     //不明:01

            string strSendData = null;
            string strReceiveData = null;

            //---------------------------
            //接続処理
            if (pipeMethodInstance.ConnectTo(strPipeName) == true)
            {
                //---------------------------
                //ＸＭＬデータ作成
                strSendData = xmlMethodInstance.MakeGetInfoRequest(_ProcessAccountStruct);

                //---------------------------
                //送受信
                if (pipeMethodInstance.Write(strSendData) == true)
                {
                    strReceiveData = pipeMethodInstance.Read();

                    //受信できなかったか？
                    if (strReceiveData == null)
                    {
                        strAppStatus = "00";
                    }
                }
                else
                {
                    strAppStatus = "00";
                }
                // The pipe is closed on every path that opened it, before the result is queued.
                pipeMethodInstance.Close();
            }
            else
            {
                strAppStatus = "00";     //停止:00
            }

            //---------------------------
            //取得した状態をキューに追加
            AccountQueueStruct AccountInfoStruct = new AccountQueueStruct();
            // Only the account name, module name and status are copied; any other fields of the
            // queued item keep their defaults.
            AccountInfoStruct.AccInfo.AccountName = _ProcessAccountStruct.AccountName;
            AccountInfoStruct.AccInfo.ModuleName = _ProcessAccountStruct.ModuleName;
            AccountInfoStruct.AccInfo.Status = strAppStatus;
            AccountInfoStruct.blnAlways = false;

            _clsAccountQueue.Enqueue(AccountInfoStruct);
        }
        #endregion DiagnosisPerson
    }
}

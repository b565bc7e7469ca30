/*
 * Serves local clients over the named pipe UAService, one connection at a time. Each pass of
 * ThreadMain creates the pipe, waits for a client, reads one XML request, answers it and closes. A
 * login first checks that the license manager answers, then enqueues the account with blnAlways
 * true and polls until LicenseNotice sets the shared flag and result code, or until a 10-second
 * wait expires. A logout is enqueued and answered at once. Access-check and registry-update
 * requests are handled directly, by testing a given server or by storing its address and port in
 * the registry.
 */
#region
using System;
using System.Threading;
using Microsoft.Win32;
#endregion

namespace UAService
{
    internal class InsideAccessManager
    {
        private const string _cPIPE_NAME = "UAService";
        /// <summary>
        /// Result code sent when the license manager cannot be reached.
        /// </summary>
        private const string _cNO_ACCESS_RESULT = "20";
        /// <summary>
        /// Upper bound in milliseconds on the wait for a login result, counted in steps of the
        /// cycle time.
        /// </summary>
        private const int _cNOTICE_TIMEOUT = 10000;
        private readonly int _intCommunicationErrorDelayTime = UAService.InsideAccessManagerCycleTime;
        private AccountQueue _clsAccountQueue;

        /// <summary>
        /// Shared with LicenseNotice, which runs on whichever thread invokes it: the flag says a
        /// result has arrived, and the value holds the code for the reply.
        /// </summary>
        private bool _blnNoticeFlag;
        private string _strNoticeValue;

        public InsideAccessManager(AccountQueue clsAccQueue)
        {
            _clsAccountQueue = clsAccQueue;
        }

        public void ThreadMain()
        {
            NamedPipeMethod pipeMethodInstance = new NamedPipeMethod();
            InsideXMLMethod xmlMethodInstance = new InsideXMLMethod();

            string strSendData = null;
            string strReceiveData = null;

            AccountInfoStruct accountStruct = new AccountInfoStruct(null);
            AccountQueueStruct accountQueue = new AccountQueueStruct();
            LmInfoStruct lmInfoStruct = new LmInfoStruct();

            while (true)
            {
                //---------------------------
                //名前付きパイプ作成
                if (pipeMethodInstance.CreatePipe(InsideAccessManager._cPIPE_NAME) == false)
                {
                    // Waits one cycle before retrying pipe creation, so a persistent failure does
                    // not spin.
                    Thread.Sleep(_intCommunicationErrorDelayTime);
                    continue;
                }

                //---------------------------
                //クライアント待受
                if (pipeMethodInstance.ConnectOpen() == false)
                {
                    // A failed wait for a client is retried immediately after the pipe is closed.
                    pipeMethodInstance.Close();
                    continue;
                }

                //---------------------------
                //データ受信
                strReceiveData = pipeMethodInstance.Read();
                if (strReceiveData == null)
                {
                    // A client that sends nothing is dropped without a reply.
                    pipeMethodInstance.Close();
                    continue;
                }

                //---------------------------
                //受信データリクエスト種別判定
                switch (xmlMethodInstance.JudgmentMessage(strReceiveData))
                {
                    case InsideXML.Login:
                        accountStruct = xmlMethodInstance.AnalyzeLoginRequest(strReceiveData);
                        // Checks reachability at the stored license manager address before queuing
                        // anything; on failure the reply carries "20" and nothing is queued.
                        if (AccessCheck() == false)
                        {
                            strSendData = xmlMethodInstance.MakeLoginResponse(accountStruct,
                            InsideAccessManager._cNO_ACCESS_RESULT);
                        }
                        else
                        {
                            accountQueue.AccInfo = accountStruct;
                            accountQueue.blnAlways = true;

                            // Cleared before enqueuing, so the wait below cannot end on a flag
                            // left set by an earlier login.
                            _blnNoticeFlag = false;
                            _strNoticeValue = null;
                            
                            _clsAccountQueue.Enqueue(accountQueue);

                            int intWaitMilisecondCount = 0;
                            // Example: with a cycle time of 500 ms the loop sleeps up to 20 times,
                            // and if no notice arrives by 10000 ms the reply carries "10".
                            while (_blnNoticeFlag == false)
                            {
                                Thread.Sleep(this._intCommunicationErrorDelayTime);
                                intWaitMilisecondCount += this._intCommunicationErrorDelayTime;
                                if (intWaitMilisecondCount >= InsideAccessManager._cNOTICE_TIMEOUT)
                                {
                                    this._strNoticeValue = "10";
                                    break;
                                }
                            }
                            // The pipe client stays connected and waiting for its reply during
                            // this whole wait.
                            strSendData = xmlMethodInstance.MakeLoginResponse(accountStruct,
                            _strNoticeValue);
                        }
                        break;
                    case InsideXML.Logout:
                        accountStruct = xmlMethodInstance.AnalyzeLogoutRequest(strReceiveData);
                        accountQueue.AccInfo = accountStruct;
                        // Logout is not forced: the account manager forwards it only if the status
                        // changed, and the reply is "00" without waiting for that.
                        accountQueue.blnAlways = false;
                        _clsAccountQueue.Enqueue(accountQueue);
                        strSendData = xmlMethodInstance.MakeLogoutResponse(accountStruct, "00");
                        break;
                    case InsideXML.AccessCheck:
                        lmInfoStruct = xmlMethodInstance.AnalyzeAccessCheckRequest(strReceiveData);
                        // Tests the address and port sent by the client, not the stored ones, and
                        // writes no log entries.
                        if (!AccessCheck(lmInfoStruct.strAddress, lmInfoStruct.nPort))
                        {
                            strSendData = xmlMethodInstance.MakeAccessCheckResponse(lmInfoStruct, _cNO_ACCESS_RESULT);
                        }
                        else
                        {
                            strSendData = xmlMethodInstance.MakeAccessCheckResponse(lmInfoStruct, "00");
                        }
                        break;

                    case InsideXML.RegUpdate:
                        lmInfoStruct = xmlMethodInstance.AnalyzeRegistryUpdateRequest(strReceiveData);
                        // UAService.ClearLMInfo runs before the registry write whether or not that
                        // write then succeeds; a failed write answers "10".
                        UAService.ClearLMInfo();

                        if (!SetRegistryLmInfo(lmInfoStruct.strAddress, lmInfoStruct.nPort))
                        {
                            strSendData = xmlMethodInstance.MakeRegistryUpdateResponse(lmInfoStruct, "10");
                        }
                        else
                        {
                            strSendData = xmlMethodInstance.MakeRegistryUpdateResponse(lmInfoStruct, "00");
                        }

                        break;

                    default:
                        // Unrecognised request types fall through to the error path below.
                        strSendData = null;
                        break;
                }
                if (strSendData == null)
                {
                    //不明なリクエスト
                    ApplicationLog.Error(this.ToString(), "Receive message error\n" + strReceiveData);
                    // When strSendData is null, no reply is sent; the request is logged and the
                    // pipe closed.
                    pipeMethodInstance.Close();
                    continue;
                }

                //---------------------------
                //送信
                pipeMethodInstance.Write(strSendData);

                // The result of Write is not checked; the pipe is closed either way before the
                // next client is awaited.
                pipeMethodInstance.Close();
            }
        }

        /// <summary>
        /// Maps the send result into the login reply code: 0 gives "00", 1205 gives "30", and
        /// anything else, including -1 for a failed exchange, gives "10". Once the flag is set,
        /// further calls change nothing until the next login clears it. Always returns true.
        /// </summary>
        public bool LicenseNotice(int ilnNotice)
        {
            bool blnRet = true;
            if (_blnNoticeFlag == true)
            {
                return blnRet;
            }
            if (ilnNotice == 0)
            {
                _strNoticeValue = "00";
            }
            else if (ilnNotice == 1205)
            {
                _strNoticeValue = "30";
            }
            else
            {
                _strNoticeValue = "10";
            }
            // Setting the flag ends the login wait loop, which then reads _strNoticeValue.
            _blnNoticeFlag = true;

            return blnRet;
        }

        /// <summary>
        /// LM情報取得 + 疎通確認
        /// </summary>
        /// <returns></returns>
        private bool AccessCheck()
        {
            // Performs one GET_LM_STATE exchange with the stored license manager address and port.
            // It succeeds only if a reply is read and AnalyzeGetLmStateResponse accepts it. Each
            // step is logged, and any failing step returns false at once.
            HTTPMethod clsHTTPMethod = new HTTPMethod();
            OutsideXMLMethod clsOutXMLMethod = new OutsideXMLMethod();

            ApplicationLog.AccessCheck();

            //---------------------------
            //送信データ作成
            string strSend = clsOutXMLMethod.MakeGetLmState();

            ApplicationLog.Info("Access Check", string.Format("http.Connect(LM IPAddress:{0}, LM Port:{1})", UAService.LMIPAddress, UAService.LMPort));

            //---------------------------
            //ルックアップマネージャとの接続
            if (!clsHTTPMethod.Connect(UAService.LMIPAddress, UAService.LMPort))
            {
                return false;
            }

            ApplicationLog.Info("Access Check", string.Format("http.Write(strSend:{0})", strSend));
            //---------------------------
            //データ送信
            if (!clsHTTPMethod.Write(strSend))
            {
                return false;
            }
            ApplicationLog.SendGetLmStateLog(strSend);

            //---------------------------
            //データ受信
            string strReceive = clsHTTPMethod.Read();

            if (null == strReceive)
            {
                return false;
            }
            ApplicationLog.RecvGetLmStateLog(strReceive);

            if (!clsOutXMLMethod.AnalyzeGetLmStateResponse(strReceive))
            {
                return false;
            }

            ApplicationLog.Info("Access Check", "AccessCheck Success.");
            return true;
        }

        /// <summary>
        /// LM情報取得 + 疎通確認(パラ付き)
        /// </summary>
        /// <returns></returns>
        private bool AccessCheck(string strAddress, int nPort)
        {
            // Same exchange as the parameterless overload, but against the given address and port
            // and without logging.
            HTTPMethod clsHTTPMethod = new HTTPMethod();
            OutsideXMLMethod clsOutXMLMethod = new OutsideXMLMethod();

            //---------------------------
            //送信データ作成
            string strSend = clsOutXMLMethod.MakeGetLmState();

            //---------------------------
            //ルックアップマネージャとの接続
            if (!clsHTTPMethod.Connect(strAddress, nPort))
            {
                return false;
            }

            //---------------------------
            //データ送信
            if (!clsHTTPMethod.Write(strSend))
            {
                return false;
            }
            //---------------------------
            //データ受信
            string strReceive = clsHTTPMethod.Read();

            if (null == strReceive)
            {
                return false;
            }

            if (!clsOutXMLMethod.AnalyzeGetLmStateResponse(strReceive))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// LM情報をレジストリに設定する
        /// </summary>
        /// <returns></returns>
        private bool SetRegistryLmInfo(string strAddress, int nPort)
        {
            // Writes the address, the port and the update time under the service's
            // HKEY_LOCAL_MACHINE key. A missing key or any exception returns false, and exceptions
            // are logged. Opening the key for writing needs the right to change it.
            RegistryKey reg = null;
            try
            {
                reg = Registry.LocalMachine.OpenSubKey(UAService._cRegPath, true);            // KEY　OPEN
                if (reg == null)
                {
                    return false;
                }
                reg.SetValue(UAService._cRegKeyServerName, strAddress);
                // The port is passed as an int, so SetValue stores it as a DWORD.
                reg.SetValue(UAService._cRegKeyServerPort, nPort);
                reg.SetValue(UAService._cRegKeyUpdateTime, GetStringFromDateTime(DateTime.Now));

                reg.Close();
            }
            catch (Exception se)
            {
                ApplicationLog.Error("InsideAccessManager", se.Message.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Formats the time as the sortable pattern yyyy-MM-ddTHH:mm:ss, then a dot and three-digit
        /// milliseconds, so 7 ms ends in ".007". DateTime.MinValue yields an empty string.
        /// </summary>
        private string GetStringFromDateTime(DateTime dateTime)
        {
            if (dateTime == DateTime.MinValue)
            {
                return string.Empty;
            }

            System.Text.StringBuilder stb = new System.Text.StringBuilder(dateTime.ToString("s"));
            stb.Append('.');
            stb.Append(string.Format("{0:D03}",dateTime.Millisecond));
            
            return stb.ToString();
        }
    }
}

/*
 * Sends and receives dictation files and documents by mail and FTP for one module type (TM, DM or
 * SCM), either on demand or from timed SRThread workers. StartTransferOperation starts STA worker
 * threads that run SendProcess or ReceiveProcess. Those two serialise on sendReceiveLock and call
 * the FTP and mail paths, which read settings from the OptionManager, take pending items from the
 * FileOperation singleton, talk to servers through the DSS.FTP and DSS.Mail wrappers, and hand
 * results back to FileOperation. Progress and errors are kept in the static SendReceiveStatus and
 * TransferStatus objects and in _errStatus. UpdateGUIStatus marshals each change to the UI through
 * the hidden invokeControl. Initialize must run first, because it creates the static status
 * objects and records the single instance; SetNewProperty later restarts the timed workers and
 * Terminate stops them.
 */
#region Using Directives

using System;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Threading;
using System.Collections.Generic;
using OptionManagement;				// DSS.OptionManager
using DSS.Mail;					// DSS.Mail
using DSS.FTP;					// DSS.FTP
using DSS.FolderLib;				// DSS.Folder
using DSS.FileOperationLib;			// DSS.FileOperation
using DSS.DictationXMLLib;			// DSS.DictationXMLLib;
using DSS.DSSLogger;				// DSS.DSSLogger
using DSS.GUIResourceLib;			// DSS.GUIResourceLib
using DSS.WorkflowLib;                          // DSS.WorkflowLib
#endregion

namespace DSS.TransferOperationLib
{
    using ModuleType = OptionManagement.ModuleType;
    using enumSystemType = DSS.FileOperationLib.SystemType;
    using ResultCode = DSS.FileOperationLib.ResultCode;
    /// <summary>
    /// メール/FTPによる送受信操作を行うためのクラス
    /// </summary>
    public class TransferOperationExec
    {
        //NOTE:送信用とデータ受信用のスレッドはクラス変数でなくローカル変数で宣言すれば
        //     同期用のフラグは不要になるが、共有リソース(Tempフォルダ等)をロックする必要あり。
        private object sendReceiveLock = new object();

        /// <summary>
        /// 受信時に破棄された管理ファイルの情報
        /// </summary>
        private List<TransferErrorData> _aryFaildManageFileName = new List<TransferErrorData>();

        /// <summary>
        /// 添付可能ファイル数を越える場合のファイル作成個数
        /// </summary>
        private const int MaxNumberOfAttachmentItems = 30;

        /// <summary>
        /// VPN回避しない設定と
        /// </summary>
        private const bool NonVPN = false;

        /// <summary>
        /// 送信/受信の状態(送信完了)
        /// </summary>
        private const string STAT_COMP = "C";

        /// <summary>
        /// 送信/受信の状態(送信中断)
        /// </summary>
        private const string STAT_BUSY = "B";

        /// <summary>
        /// 送信/受信の状態(同期成功)
        /// </summary>
        private const string STAT_DONE = "D";

        /// <summary>
        /// 自動動作の判定フラグ
        /// </summary>
        private Boolean IsExecAutomatic;

        /// <summary>
        /// 送受信の実行中のモード
        /// </summary>
        private TransferMode _eSendAndRecv;

        /// <summary>
        /// Eメールか否か
        /// true:Eメール false:FTP
        /// </summary>
        private bool _email;

        /// <summary>
        /// ステータスバー更新イベント
        /// </summary>
        public event TransferEventHandler ChangeStatusbarSetting;

        /// <summary>
        /// ステータスバー更新の実行クラス
        /// </summary>
        private readonly System.Windows.Forms.Control invokeControl;

        /// <summary>
        /// ステータスバー更新の実行クラス
        /// </summary>
        protected System.Windows.Forms.Control InvokeControl
        {
            // Exposes the hidden control created in the constructor so a derived class can marshal
            // calls onto the thread that created it, the same way the status updates in this class
            // do.
            get { return this.invokeControl; }
        }

        /// <summary>
        /// ステータス情報
        /// </summary>
        private TransferOperationGuiTxtTank _errStatus;

        /// <summary>
        /// ステータスバー更新通知
        /// </summary>
        /// <param name="e">イベントクラス</param>
        protected virtual void CreateEventUpdatedStatusbar(ChangeStatusbarSettingEventArgs e)
        {
            // Progress is forced to 100 once the detailed status says SEND_FINISHED. A finished
            // transfer therefore never reports partial progress here even when the counters fell
            // short. For example, SEND_FINISHED with GetProgress() at 80 sends 100, while
            // SEND_SENDING at 80 sends 80 unchanged.
            int prog = 0;
            if (transferOperationStatus.StatusId == TransferStatusId.SEND_FINISHED && sendReceiveStatusObject.GetProgress() < 100)
            {
                prog = 100;
            }
            else
            {
                prog = sendReceiveStatusObject.GetProgress();
            }
            
            // Fills the caller's event object with the detailed status id, the adjusted progress,
            // the detail message text and the instance's automatic, mode and mail flags before it
            // is raised.
            e.UpdatedEventArgs(
                transferOperationStatus.StatusId,
                prog,
                transferOperationStatus.GetDetailMessageString(),
                IsExecAutomatic,
                _eSendAndRecv,
                _email
                );

            //変更通知
            TransferEventHandler ev = ChangeStatusbarSetting;

            // Marshals only when a handler is attached. Control.Invoke is synchronous, so the
            // calling worker waits until ChangeStatusbarInvoke has run on the thread that created
            // invokeControl.
            if (ev != null)
            {
                // ウィンドウを作った人がインボークを処理することを期待します。
                this.invokeControl.Invoke(new TransferEventHandler(ChangeStatusbarInvoke), new object[] { this, e });
            }
        }

        /// <summary>
        /// StatusBar更新のイベントに通知を届けるメソッド
        /// </summary>
        /// <param name="sender">Senderの中身</param>
        /// <param name="e">イベントクラス</param>
        private void ChangeStatusbarInvoke(object sender, ChangeStatusbarSettingEventArgs e)
        {
            // Runs on the control's thread and checks the event again, since a handler may have
            // been removed after the caller's check and before this marshalled call.
            if (ChangeStatusbarSetting != null)
            {
                ChangeStatusbarSetting(sender, e);
            }
        }
        /// <summary>
        /// ステータスバー更新(メール/FTPの処理状態変更)
        /// </summary>
        /// <param name="status">処理区分</param>
        private void UpdateGUIStatus(TransferStatusId status)
        {
            // Shorthand for a plain state change such as SEND_INIT or SEND_CONNECTING. It passes
            // no error object, library code 0 and an empty library message.
            UpdateGUIStatus(status, null, 0, string.Empty);
        }
        /// <summary>
        /// エラー発生時のステータスバー更新(メール/FTPの処理状態変更)
        /// </summary>
        /// <param name="r5errorcode">エラーコード</param>
        private void UpdateFailedGUIStatus(object r5errorcode)
        {
            // Reports a failure that has only a transfer-level error code, such as an
            // EnumDSSTransfer value for an options or folder problem, with no library code or
            // text.
            UpdateFailedGUIStatus(r5errorcode, 0, string.Empty);
        }
        /// <summary>
        /// Int overload for library codes. The cast to uint uses the default unchecked conversion,
        /// so a negative library code such as -1 arrives as 4294967295 in the uint overload.
        /// </summary>
        private void UpdateFailedGUIStatus(object r5errorcode, int liberrorcode, string liberrormessage)
        {
            UpdateFailedGUIStatus(r5errorcode, (uint)liberrorcode, liberrormessage);
        }
        
        /// <summary>
        /// Decides whether a failure should use the dialog that opens by itself. Exactly one result
        /// value, compared as an integer after converting the boxed error to EnumDSSMailResult,
        /// qualifies; every other code leaves the result false.
        /// </summary>
        private Boolean IsAutoOpenErrorCode(object r5errorcode)
        {
            bool bAutoOpen = false;

            if (-402652928 == (int)(EnumDSSMailResult)r5errorcode)
            {
                bAutoOpen = true;
            }

            return bAutoOpen;
        }
        
        /// <summary>
        /// ライブラリのエラーコード、エラー詳細を含むステータスバー更新(メール/FTPの処理状態変更)
        /// </summary>
        /// <param name="r5errorcode"></param>
        /// <param name="liberrorcode"></param>
        /// <param name="liberrormessage"></param>
        private void UpdateFailedGUIStatus(object r5errorcode, uint liberrorcode, string liberrormessage)
        {
            // Failures default to SEND_FAILED. Only the code recognised by IsAutoOpenErrorCode
            // switches to SEND_FAILED_DLG_AUTOOPEN, and UpdateGUIStatus treats both values as
            // errors.
            TransferStatusId eTransferStatusId = TransferStatusId.SEND_FAILED;

            if (IsAutoOpenErrorCode(r5errorcode))
            {
                eTransferStatusId = TransferStatusId.SEND_FAILED_DLG_AUTOOPEN;
            }

            UpdateGUIStatus(eTransferStatusId, r5errorcode, liberrorcode, liberrormessage);
        }
        
        /// <summary>
        /// ステータスバー更新(メール/FTPの処理状態変更)
        /// </summary>
        /// <param name="status">処理区分</param>
        /// <param name="r5errorcode"></param>
        /// <param name="liberrorcode"></param>
        /// <param name="liberrormessage"></param>
        private void UpdateGUIStatus(TransferStatusId status, object r5errorcode, uint liberrorcode, string liberrormessage)
        {
            // Any exception while building or delivering the event is logged and swallowed, so a
            // status update cannot abort the transfer that requested it.
            try
            {
                //イベントクラスに戻り値の情報を格納
                ChangeStatusbarSettingEventArgs e = new ChangeStatusbarSettingEventArgs();

                e.changeStatus = status;
                // SEND_START opens a new run. It clears the latched error flag and code, the
                // shared progress counters and the list of management files discarded during
                // receiving, so nothing from the previous run shows in this one.
                if (status == TransferStatusId.SEND_START)
                {
                    _errStatus.IsErrorOccured = false;
                    _errStatus.r5errorcode = 0;
                    sendReceiveStatusObject.Clear();
                    _aryFaildManageFileName.Clear();
                }
                else if (status == TransferStatusId.SEND_FAILED || status == TransferStatusId.SEND_FAILED_DLG_AUTOOPEN)
                {
                    // Either failure status latches IsErrorOccured until the next SEND_START, so
                    // e.IsAllSuccess stays false for every later update of the same run, including
                    // SEND_FINISHED and SEND_END.
                    _errStatus.IsErrorOccured = true;
                    // The error object is recorded as the numeric extended status shown to the UI;
                    // a null error object is recorded as 0.
                    _errStatus.r5errorcode = (r5errorcode == null) ? 0 : (uint)r5errorcode;

                    Object oTmp = null;
                    // Only the discarded-XML caution attaches the list of failed management files,
                    // so that the dialog text can name them. Every other code passes null for that
                    // argument.
                    if((EnumDSSTransfer)r5errorcode == EnumDSSTransfer.ETraFailedXMLCaution) {
                        oTmp = _aryFaildManageFileName;
                    }

                    // The dialog text is built by _errStatus from the transfer code, the library's
                    // own code and message, and the optional list of failed files.
                    e.changeDialogMessage = _errStatus.GetR5TransferErrorText(r5errorcode, liberrorcode, liberrormessage, oTmp);
                }


                // These event fields come from _errStatus, which each send or receive path primes
                // (profile name, mail or FTP, send or receive, automatic or manual) before it
                // reports. They do not come from the _eSendAndRecv and _email fields used by
                // CreateEventUpdatedStatusbar.
                e.IsAllSuccess = !_errStatus.IsErrorOccured;
                e.extendstatus = _errStatus.r5errorcode;
                // Progress is read at the moment of the update, so callers update the counters
                // with Increment and UpdateProgress before they call this method.
                e.changeProgress = sendReceiveStatusObject.GetProgress();
                e.IsExecAutomatic = ((TransferOperationGuiTxtTank.eAutoManual.auto == _errStatus.AutoManual) ? true : false);
                e.eSendAndRecv = ((_errStatus.SendRecv == TransferOperationGuiTxtTank.eSendRecv.recv) ? TransferMode.Recv : TransferMode.Send);
                e.IsMail = ((_errStatus.MailFtp == TransferOperationGuiTxtTank.eMailFtp.mail) ? true : false);
                // Delivery goes through the hidden control on the thread that constructed this
                // object; a worker thread waits here until the UI has handled the event.
                this.invokeControl.Invoke(new TransferEventHandler(ChangeStatusbarInvoke), new object[] { this, e });
            }
            catch (System.Exception ex)
            {
                LogObject.Error("TransferOperationGuiTxtTank",
                    "UpdateGUIStatus",
                    "StatusBar更新時のエラー",
                    ex);
            }
        }

        #region メンバー変数
        public OptionManagement.ModuleType MyModuleType
        {
            get { return myModuleType; }
            set { myModuleType = value; }
        }
        public enumSystemType MySystemType
        {
            get { return mySystemType; }
            set { mySystemType = value; }
        }

        public OptionManagement.OptionManager OptionManagerObject
        {
            get { return optionManagerObject; }
            set { optionManagerObject = value; }
        }

        /// <summary>
        /// 送信の状態を示すフラグです。
        /// true:送信 false:未送信
        /// </summary>
        public bool IsSendStatus
        {
            // Backed by a volatile field because the send worker writes it and
            // StartTransferOperation reads it on the caller's thread to decide whether to start a
            // thread or queue a rerun.
            get { return sendFlag; }
            set { sendFlag = value; }
        }

        /// <summary>
        /// 受信の状態を示すフラグです。
        /// true:受信 false:未受信
        /// </summary>
        public bool IsReceiveStatus
        {
            // Set by ReceiveProcess before it waits for the lock and cleared in its finally.
            // StartTransferOperation reads it to drop receive requests while a receive is pending.
            get { return receiveFlag; }
            set { receiveFlag = value; }
        }

        /// <summary>
        /// 送信用スレッドです。
        /// </summary>
        public SRThread SendThread
        {
            // Timed worker for automatic sending. Initialize and SetNewProperty create it when
            // automatic sending with function 2 is configured; SetNewProperty clears it when
            // automatic sending is switched off.
            get { return sendThread; }
            set { sendThread = value; }
        }

        /// <summary>
        /// 受信用スレッドです。
        /// </summary>
        public SRThread ReceiveThread
        {
            // Timed worker for automatic receiving, created when automatic receiving is on with a
            // positive interval, and cleared by SetNewProperty when automatic receiving is
            // switched off.
            get { return receiveThread; }
            set { receiveThread = value; }
        }

        /// <summary>
        /// 送信のキャンセルフラグです。
        /// true:キャンセル false:キャンセルしない
        /// </summary>
        public bool SendCancelFlag
        {
            // Polled between items by the send loops. StopTransferOperation sets it, and
            // SendProcess resets it at the end of each pass so a stop request does not carry over.
            get { return sendCancelFlag; }
            set { sendCancelFlag = value; }
        }

        /// <summary>
        /// 受信のキャンセルフラグです。
        /// true:キャンセル false:キャンセルしない
        /// </summary>
        public bool ReceiveCancelFlag
        {
            // Polled between profiles, files and mail folders by the receive loops.
            // StopTransferOperation sets it, and ReceiveProcess resets it in its finally.
            get { return receiveCancelFlag; }
            set { receiveCancelFlag = value; }
        }

        /// <summary>
        /// Set by Initialize and cleared by Terminate(All). Nearly every method in this class logs
        /// through it.
        /// </summary>
        public DSS.DSSLogger.IDssLog LogObject
        {
            get { return logObject; }
            set { logObject = value; }
        }
        #endregion

        #region private変数
        /// <summary>
        /// Module and system type set once by Initialize. The module type selects between the TM,
        /// DM and SCM branches in routing, sending, receiving and temporary folder names.
        /// </summary>
        OptionManagement.ModuleType myModuleType;
        enumSystemType mySystemType;
        OptionManagement.OptionManager optionManagerObject;
        /// <summary>
        /// volatile so that reads on the caller's thread see the latest value written by a worker
        /// thread.
        /// </summary>
        private volatile bool sendFlag;
        private volatile bool receiveFlag;
        private SRThread sendThread;
        private SRThread receiveThread;
        /// <summary>
        /// Cancel flags are plain fields shared between the caller's thread and the worker threads.
        /// </summary>
        private bool sendCancelFlag;
        private bool receiveCancelFlag;
        private DSS.DSSLogger.IDssLog logObject;
        #endregion

        /// <summary>
        /// Static, so the first instance that passes the argument check is recorded here for the
        /// whole process. A later Initialize on any object hands this instance back instead of
        /// initialising again.
        /// </summary>
        internal static TransferOperationExec myInstance;
        /// <summary>
        /// Shared status objects created by Initialize. Every send and receive path clears and
        /// updates them, so they must exist before any worker thread starts.
        /// </summary>
        internal static TransferStatus transferOperationStatus;
        /// <summary>
        /// Counters for progress (Total, Processing, Increment, UpdateProgress). They are shared by
        /// all paths and cleared many times per run.
        /// </summary>
        internal static SendReceiveStatus sendReceiveStatusObject;
        /// <summary>
        /// Mode recorded while StartTransferOperation dispatches. It is set just before the switch
        /// and reset to NoUse right after it, so other threads only see a mode inside that window.
        /// </summary>
        internal static TransferMode selectedMode;
        /// <summary>
        /// Most recently started worker for each path. Each start replaces the reference; nothing
        /// in this class joins or aborts these threads.
        /// </summary>
        public static Thread sendProcessThreading;
        public static Thread sendTmDictationProcessThreading;
        public static Thread receiveProcessThreading;

        /// <summary>
        /// Sendの情報
        /// 送信を押下時に何を送信するのかの情報
        /// </summary>
        public SendReceiveOption SRoption;
        /// <summary>
        /// TransferOperationExec クラスの新しいインスタンスを初期化します。
        /// </summary>
        public TransferOperationExec()
        {
            // Creating the handle at once binds the hidden control to the thread that runs this
            // constructor, and every status event is later marshalled onto that thread.
            this.invokeControl = new System.Windows.Forms.Control();
            this.InvokeControl.CreateControl();
            // _errStatus holds the profile name, mode flags and latched error state that
            // UpdateGUIStatus turns into event fields and dialog text.
            this._errStatus = new TransferOperationGuiTxtTank();
        }

        /// <summary>
        /// TransferOperationのインスタンス情報を初期化します。
        /// あわせて自動送受信機能の設定を行います。
        /// </summary>
        /// <param name="optionManager">オプション管理クラスのオブジェクト</param>
        /// <param name="transferopeInstance">送受信用操作クラスのオブジェクト</param>
        /// <returns>送受信のエラー情報</returns>
        public TransferResult Initialize(ModuleType moduleType, enumSystemType systemType, OptionManager optionManager, out TransferOperationExec transferopeInstance)
        {
            //ログ生成
            LogObject = DSS.DSSLogger.LogManager.GetFileLogger(ComponentType.TransferOperationLib);
            // Logging starts here because LogObject is first assigned on the line above. Every
            // other method in the class depends on this logger.
            LogObject.Info(
                "TransferOperationExec",
                "Initialize",
                "Method_Start");

            // Starts as Error; every exit path below overwrites it before returning.
            TransferResult ret = TransferResult.Error;	// 戻り値変数

            // 引数not nullチェック
            if (optionManager == null)
            {
                // A null OptionManager aborts before any state is touched. The out instance is
                // left null and myInstance stays unset, so Initialize can be called again.
                transferopeInstance = null;

                ret = TransferResult.E_EmptyArgument;

                LogObject.Error(
                    "TransferOperationExec",
                    "Initialize",
                    "引数：OptionManagerの値が不正");

                return ret;
            }

            // 初期化済みか？
            if (myInstance != null)
            {
                // myInstance is static, so once any object has initialised, later calls return
                // that first instance with A_AlmostInitialize. They do not reread settings or
                // start threads.
                transferopeInstance = myInstance;
                ret = TransferResult.A_AlmostInitialize;

                LogObject.Warn(
                    "TransferOperationExec",
                    "Initialize",
                    "既にTransferOperationは初期化済み");

                return ret;
            }

            // インスタンスに自クラスのオブジェクト格納
            transferopeInstance = this;

            if (!transferopeInstance.Equals(null))	// インスタンスnullチェック
            {
                //クラスのインスタンスを生成
                transferOperationStatus = new TransferStatus();
                // Fresh static status objects are created here, replacing any earlier ones. They
                // must exist before the worker threads or GetTransferStatus are used.
                sendReceiveStatusObject = new SendReceiveStatus();

                // Recorded before the settings are read, so even if a read below fails, later
                // Initialize calls treat this instance as already initialised.
                myInstance = transferopeInstance;	// インスタンス設定
                this.MyModuleType = moduleType;		// モジュール種別設定
                this.MySystemType = systemType;		// システム種別設定
                this.OptionManagerObject = optionManager;	// オプション管理クラスのオブジェクト設定
                // NoUse means no dispatch is in progress, which StartTransferOperation's busy
                // check relies on.
                selectedMode = TransferMode.NoUse;
                this.SendCancelFlag = false;		// 送信キャンセルフラグ初期化
                this.ReceiveCancelFlag = false;		// 受信キャンセルフラグ初期化

                OptionManagement.CfgMfSendReceive optionCfgMfSendReceiveObject = null;
                try
                {
                    // オプション管理クラスから送受信設定情報を取得
                    if (optionManager.GetCfgMfSendReceive(out optionCfgMfSendReceiveObject) != OptionManagement.Return.Success)
                    {
                        // A failed settings read returns E_Invalid_OptionManager_SendReceive. The
                        // instance stays recorded and no timed workers are started.
                        ret = TransferResult.E_Invalid_OptionManager_SendReceive;

                        LogObject.Error(
                            "TransferOperationExec",
                            "Initialize",
                            "OptionManagerのSendReceive情報取得処理失敗");

                        return ret;
                    }

                    //送受信設定情報が取得できなかったら処理終了
                    if (optionCfgMfSendReceiveObject == null)
                    {
                        // When no send/receive settings are returned, no automatic workers are
                        // needed and the result is still Success.
                        ret = TransferResult.Success;
                        return ret;
                    }

                    //レジストリから送信/受信時間を取得し自動送受信機能を設定
                    if (optionCfgMfSendReceiveObject.uiSendIntervalAutomaticallySend.Equals(1))
                    {
                        // Automatic sending is on when uiSendIntervalAutomaticallySend is 1. Send
                        // function 2 starts a timed send worker with the stored interval; function
                        // 1 (send all buffered items) stops any existing one instead.
                        if (optionCfgMfSendReceiveObject.uiSendIntervalSendFunction.Equals(2))
                        {
                            // An interval of 0 leaves automatic sending without a worker.
                            if (optionCfgMfSendReceiveObject.uiSendIntervalInterval > 0)
                            {
                                // スレッドクラスのインスタンス化
                                transferopeInstance.sendThread = new SRThread();
                                transferopeInstance.sendThread.SendingIntervalTime = optionCfgMfSendReceiveObject.uiSendIntervalInterval;
                                // 送信スレッド開始
                                if (transferopeInstance.sendThread.StartProcess(TransferMode.Send) != TransferResult.Success)
                                {
                                    // A failed send-worker start is logged and execution continues
                                    // with the receive settings below.
                                    ret = TransferResult.E_StartingThread;

                                    LogObject.Error(
                                        "TransferOperationExec",
                                        "Initialize",
                                        "sendThreadのStartProcess処理失敗");
                                }
                            }
                        }
                        else if (optionCfgMfSendReceiveObject.uiSendIntervalSendFunction.Equals(1))//SendAllType
                        {
                            // 送信スレッドの終了処理
                            if (transferopeInstance.sendThread == null)
                            {
                                // On a fresh instance sendThread is still null here, so function 1
                                // normally just reports Success.
                                ret = TransferResult.Success;
                            }
                            else if (transferopeInstance.sendThread.Terminate(TransferMode.Send) != TransferResult.Success)
                            {
                                ret = TransferResult.E_StoppingThread;

                                LogObject.Error(
                                    "TransferOperationExec",
                                    "Initialize",
                                    "sendThreadのTerminate処理失敗");
                            }
                        }
                    }
                    // Automatic receiving is configured independently of sending: flag 1 with a
                    // positive interval starts a timed receive worker with that interval.
                    if (optionCfgMfSendReceiveObject.uiReceiveIntervalAutomaticallyReceive.Equals(1))
                    {
                        if (optionCfgMfSendReceiveObject.uiReceiveIntervalInterval > 0)
                        {
                            // 受信スレッド開始
                            // スレッドクラスのインスタンス化
                            transferopeInstance.receiveThread = new SRThread();
                            transferopeInstance.receiveThread.ReceivingIntervalTime = optionCfgMfSendReceiveObject.uiReceiveIntervalInterval;
                            if (transferopeInstance.receiveThread.StartProcess(TransferMode.Recv) != TransferResult.Success)
                            {
                                // Unlike the send side, a failed receive-worker start returns
                                // E_StartingThread at once.
                                ret = TransferResult.E_StartingThread;

                                LogObject.Error(
                                    "TransferOperationExec",
                                    "Initialize",
                                    "receiveThreadのStartProcess処理失敗");

                                return ret;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    LogObject.Error(
                    "TransferOperationExec",
                    "Initialize",
                    "自動送受信Threadの開始処理で例外");
                    LogObject.Fatal(
                    "TransferOperationExec",
                    "Initialize",
                    "自動送受信Threadの初期設定時：",
                    e);
                    // Any exception while reading settings or starting workers is logged as fatal
                    // and returned as E_Invalid.
                    ret = TransferResult.E_Invalid;
                    return ret;
                }
                finally
                {
                    if (optionCfgMfSendReceiveObject != null)
                    {
                        optionCfgMfSendReceiveObject = null;
                    }
                }
        
                //正常終了
                ret = TransferResult.Success;
            }
            else
            {
                ret = TransferResult.E_Invalid;

                LogObject.Error(
                    "TransferOperationExec",
                    "Initialize",
                    "TransferOperationのインスタンス作成失敗");
            }
            // This closing log entry uses the same Method_Start text as the opening one, as every
            // closing log entry in this class does.
            LogObject.Info(
                "TransferOperationExec",
                "Initialize",
                "Method_Start");
            return ret;
        }

        /// <summary>
        /// TransferOperationのインスタンス情報を終了処理します。
        /// あわせて各スレッドの終了処理を行います。
        /// </summary>
        /// <param name="mode">処理を終了するスレッドの指定</param>
        /// <returns></returns>
        public TransferResult Terminate(TransferMode mode)
        {
            LogObject.Info(
                "TransferOperationExec",
                "Terminate",
                "Method_Start");

            TransferResult ret = TransferResult.Error; // 戻り値変数

            // The marshalling control is disposed first, whatever mode is given and whether or not
            // a worker exists. UpdateGUIStatus delivers every status event through this control.
            this.invokeControl.Dispose();
            switch (mode)
            {
                case TransferMode.Send://送信時

                    // 送信スレッドの終了処理
                    if (this.sendThread == null)
                    {
                        // Send mode with no timed send worker has nothing to stop and reports
                        // Success.
                        ret = TransferResult.Success;
                        return ret;
                    }
                    // Stops only the timed send worker. The reference itself stays set, unlike in
                    // SetNewProperty, which clears it.
                    if (this.sendThread.Terminate(mode) != TransferResult.Success)
                    {
                        ret = TransferResult.E_StoppingThread;

                        LogObject.Error(
                            "TransferOperationExec",
                            "Terminate",
                            "sendThreadのTerminate処理失敗");

                        return ret;
                    }
                    break;
                case TransferMode.Recv://受信時

                    // 受信スレッドの終了処理
                    if (this.receiveThread == null)
                    {
                        ret = TransferResult.Success;
                        return ret;
                    }
                    // Recv mode mirrors Send mode for the timed receive worker.
                    if (this.receiveThread.Terminate(mode) != TransferResult.Success)
                    {
                        ret = TransferResult.E_StoppingThread;

                        LogObject.Error(
                            "TransferOperationExec",
                            "Terminate",
                            "receiveThreadのTerminate処理失敗");

                        return ret;
                    }
                    break;
                case TransferMode.All:
                    // With neither worker present, All returns before the finally below, so the
                    // logger is kept in that case.
                    if (this.sendThread == null && this.receiveThread == null)
                    {
                        ret = TransferResult.Success;
                        return ret;
                    }
                    try
                    {
                        // 送信スレッドの終了処理
                        if (this.sendThread != null && this.sendThread.Terminate(TransferMode.Send) != TransferResult.Success)
                        {
                            // Each worker is stopped on its own. A failure on the send side is
                            // logged and the receive side is still attempted, then
                            // E_StoppingThread is returned.
                            ret = TransferResult.E_StoppingThread;

                            LogObject.Error(
                                "TransferOperationExec",
                                "Terminate",
                                "sendThreadのTerminate処理失敗");
                        }

                        // 受信スレッドの終了処理
                        if (this.receiveThread != null && this.receiveThread.Terminate(TransferMode.Recv) != TransferResult.Success)
                        {
                            ret = TransferResult.E_StoppingThread;

                            LogObject.Error(
                                "TransferOperationExec",
                                "Terminate",
                                "receiveThreadのTerminate処理失敗");
                        }
                        if (ret == TransferResult.E_StoppingThread)
                        {
                            //送信スレッド、受信スレッドどちらかの終了処理に失敗した場合
                            return ret;
                        } 
                    }
                    catch (Exception e)
                    {
                        LogObject.Error(
                            "TransferOperationExec",
                            "Terminate",
                            "Terminate処理時に例外");
                        LogObject.Fatal(
                            "TransferOperationExec",
                            "Terminate",
                            "Terminate処理時:",
                            e);
                    }
                    finally
                    {
                        LogObject.Info(
                            "TransferOperationExec",
                            "Terminate",
                            "Method_Start");

                        // For All, the logger is released in the finally after the last message.
                        // Methods on this instance that log afterwards would find LogObject null.
                        this.LogObject = null;
                    }
                    break;
                default:
                    // An unknown mode is logged as fatal and returned as E_InvalidArgument, after
                    // the control has already been disposed above.
                    ret = TransferResult.E_InvalidArgument;

                    LogObject.Fatal(
                        "TransferOperationExec",
                        "Terminate",
                        "modeの値異常");

                    return ret;
            }//switch

            //正常終了
            ret = TransferResult.Success;
            return ret;
        }

        /// <summary>
        /// FTPサーバへの接続確認を行う
        /// </summary>
        /// <param name="profileName">FTPプロファイル名称</param>
        /// <returns>FTPサーバへの接続の成否に関する情報</returns>
        public TransferResult ConnectFTP(string profileName)
        {
            LogObject.Info(
                "TransferOperationExec",
                "ConnectFTP",
                "Method_Start");

            TransferResult ret = TransferResult.Error;

            // Only the empty string is rejected here; a null name passes this check and goes on to
            // the profile lookup.
            if (profileName == string.Empty)
            {
                LogObject.Error(
                    "TransferOperationExec",
                    "ConnectFTP",
                    "引数：profileNameの値が不正");

                return TransferResult.E_InvalidArgument;
            }

            // Uses the OptionManager stored by Initialize, so this method needs Initialize to have
            // run.
            OptionManagement.OptionManager optionManager = this.OptionManagerObject;
            ArrayList optionFtpProfileList = new ArrayList();
            // FTPProfile情報を取得
            if (optionManager.GetCfgMfFTPProfileList(out optionFtpProfileList) != OptionManagement.Return.Success)
            {
                LogObject.Error(
                    "TransferOperationExec",
                    "ConnectFTP",
                    "OptionManagerのFTPProfileList情報取得処理失敗");

                return TransferResult.E_Invalid_OptionManager_FTPProfileList;
            }

            DSS.FTP.FtpConnect ftpConnectionData;
            DSS.FTP.RalroVel ftpcomm = null;
            // A_NoMatching is the answer when no profile has exactly this name. The first match
            // decides the result and ends the loop.
            ret = TransferResult.A_NoMatching;
            foreach (OptionManagement.CfgMfFTPProfile optionFtpProfile in optionFtpProfileList)
            {

                if (optionFtpProfile.strProfileName == profileName)
                {
                    ftpConnectionData = new DSS.FTP.FtpConnect();
                    ftpcomm = new DSS.FTP.RalroVel();

                    //FTPサーバの接続情報を取得
                    GetFtpServerConfig(optionFtpProfile, ref ftpConnectionData);

                    // Connects with the profile's settings purely as a test. A failed connect
                    // returns E_Invalid_Ftp_Connect without the disconnect step.
                    EnumRALROVELResult enumRALROVELResult = ftpcomm.Connect(ftpConnectionData);

                    if (enumRALROVELResult != EnumRALROVELResult.DFTP_SUCCESS)
                    {
                        LogObject.Error(
                            "TransferOperationExec",
                            "ConnectFTP",
                            "FTPサーバへのConnectに失敗");

                        // FTPサーバへのConnectに失敗
                        ret = TransferResult.E_Invalid_Ftp_Connect;

                        return ret;
                    }

                    try
                    {
                        // A failed disconnect is logged but the connection test still counts as
                        // Success.
                        if (ftpcomm.Disconnect() != EnumRALROVELResult.DFTP_SUCCESS)
                        {
                            LogObject.Error(
                                "TransferOperationExec",
                                "ConnectFTP",
                                "FTPサーバ接続の切断処理失敗");
                        }
                        if (ftpcomm != null)
                        {
                            ftpcomm = null;
                        }
                        ret = TransferResult.Success;
                    }
                    catch (System.Exception e)
                    {
                        LogObject.Error(
                            "TransferOperationExec",
                            "ConnectFTP",
                            "FTPサーバでの処理で例外");
                        LogObject.Fatal(
                            "TransferOperationExec",
                            "ConnectFTP",
                            "FTPサーバでの処理時：",
                            e);

                        // An exception during the disconnect is reported as E_Invalid.
                        ret = TransferResult.E_Invalid;
                    }
                    break;
                }
            }
            LogObject.Info(
                "TransferOperationExec",
                "ConnectFTP",
                "Method_Start");

            return ret;
        }

        /// <summary>
        /// 送受信の結果情報を取得します。
        /// ステータスバーの更新など、送受信の処理状態を取得・量に使用して下さい。
        /// </summary>
        /// <returns>送受信のステータス情報</returns>
        public SendReceiveStatus GetTransferStatus()
        {
            // Returns the shared static progress object created by Initialize; before Initialize
            // it is null.
            return sendReceiveStatusObject;
        }

        /// <summary>
        /// 送受信の結果情報を詳細に取得します。
        /// エラー処理など、処理の詳細を取得したい場合に使用して下さい。
        /// </summary>
        /// <returns>送受信のステータス情報（詳細）</returns>
        public TransferStatus GetTransferStatusDetail()
        {
            // Returns the shared static detailed status object created by Initialize; before
            // Initialize it is null.
            return transferOperationStatus;
        }

        /// <summary>
        /// 送信元のルーティング先を取得します。
        /// </summary>
        /// <param name="senderName">メールアドレス情報、またはFTPプロファイル名称</param>
        /// <param name="optionSelectedFolder">ルーティング先のフォルダ情報</param>
        /// <returns>検索処理の成否に関する情報</returns>
        public TransferResult GetRouting(string senderName, out RoutingFolder optionSelectedFolder)
        {
            bool isAppliedToRouting;
            // Convenience overload that discards whether a routing rule matched. It is used by
            // callers that only need the destination folder.
            return this.GetRouting(senderName, out optionSelectedFolder, out isAppliedToRouting);
        }

        /// <summary>
        /// 送信元のルーティング先を取得します。
        /// </summary>
        /// <param name="senderName">メールアドレス情報、またはFTPプロファイル名称</param>
        /// <param name="optionSelectedFolder">ルーティング先のフォルダ情報</param>
        /// <param name="isAppliedToRouting">ルーティングが適用できた場合は true、できなかった場合は false</param>
        /// <returns>検索処理の成否に関する情報</returns>
        public TransferResult GetRouting(string senderName, out RoutingFolder optionSelectedFolder, out bool isAppliedToRouting)
        {
            LogObject.Info(
                "TransferOperationExec",
                "GetRouting",
                "Method_Start");

            TransferResult ret = TransferResult.Error; // 戻り値変数
            // Both outputs are reset first, so every early return leaves a null folder and false.
            optionSelectedFolder = null;
            isAppliedToRouting = false;
            // An empty or null sender is rejected with E_EmptyArgument before any settings are
            // read.
            if (string.IsNullOrEmpty(senderName))
            {
                ret = TransferResult.E_EmptyArgument;

                LogObject.Error(
                    "TransferOperationExec",
                    "GetRouting",
                    "引数：senderNameの値が不正");

                return ret;
            }

            OptionManagement.OptionManager optionManager = this.OptionManagerObject;
            ArrayList optionCfgMfFTPProfileList = new ArrayList();
            DSS.FolderLib.FolderReference outValueFolderReferenceObject = null;

            // モジュール種別毎の処理
            switch (this.MyModuleType)
            {
                // TM walks the author rules in stored order and returns the first rule that
                // matches the sender and whose destination folder still resolves. If none does, it
                // falls back to a fixed folder.
                case OptionManagement.ModuleType.TMModule://TMモジュールの場合
                    OptionManagement.CfgWfAuthorRule optionCfgMfAuthorRuleObject = null;
                    try
                    {
                        // 受信ルール情報取得
                        if (optionManager.GetCfgWfAuthorRule(out optionCfgMfAuthorRuleObject) != OptionManagement.Return.Success)
                        {
                            // Without the author rules, routing fails with
                            // E_Invalid_OptionManager_AuthorRule; the finally below still runs.
                            ret = TransferResult.E_Invalid_OptionManager_AuthorRule;

                            LogObject.Error(
                                "TransferOperationExec",
                                "GetRouting",
                                "OptionManagerのAuthorRule情報取得処理失敗");

                            return ret;
                        }

                        // 受信ルールのループ
                        foreach (OptionManagement.CfgWfAuthorRuleDetail st in optionCfgMfAuthorRuleObject.cntAuthorRuleList)
                        {
                            // 送信元が[Email]の場合
                            if (st.uiSenderType == 1)
                            {
                                LogObject.Info(
                                         "TransferOperationExec",
                                         "GetRouting",
                                         ">>>>>>"+st.clsMailSender.strEmailAddress +"=="+senderName);
                                // フィルタリング実施
                                if (FileOperation.Instance != null && FileOperation.Instance.Processor != null)
                                {
                                    // Address matching is delegated to the processor's
                                    // IsSameMailAddressForRouting. A non-matching rule moves on to
                                    // the next rule; the filter is skipped when the processor is
                                    // not available.
                                    bool isSameMailAddress = FileOperation.Instance.Processor.IsSameMailAddressForRouting(st.clsMailSender, senderName);
                                    if (!isSameMailAddress)
                                    {
                                        continue;
                                    }
                                }

                                // Resolves the rule's destination folder name to a folder
                                // reference. A rule whose folder cannot be resolved is skipped
                                // instead of failing the lookup.
                                FileOperation.Instance.Processor.GetPCFolderReferenceFromSelectFolder(out outValueFolderReferenceObject, st.strDestinationFolder);

                                if (outValueFolderReferenceObject == null)
                                {
                                    continue;
                                }

                                optionSelectedFolder = new RoutingFolder();
                                // A missing TargetPath gives an empty path and a missing
                                // AutoEncryption gives no encryption. The routing result then
                                // still counts as Success.
                                optionSelectedFolder.Path = (outValueFolderReferenceObject.TargetPath != null) ? outValueFolderReferenceObject.TargetPath.PathIs : string.Empty;
                                optionSelectedFolder.Encryption = (outValueFolderReferenceObject.AutoEncryption != null) ? outValueFolderReferenceObject.AutoEncryption.Enabled : false;
                                string sPasswd = null;
                                // The folder's decryption password travels with the route so that
                                // received encrypted files can be decrypted; a null password
                                // becomes empty.
                                FileOperation.Instance.Processor.GetDecryptPasswordFromFolder(optionSelectedFolder.Path, out sPasswd);
                                optionSelectedFolder.Password = sPasswd != null ? sPasswd : string.Empty;
                                ret = TransferResult.Success;
                                // isAppliedToRouting is set only when a rule matched. The receive
                                // paths then mark encrypted TM files as NoEncrypt and keep this
                                // password.
                                isAppliedToRouting = true;

                                LogObject.Info(
                                    "TransferOperationExec",
                                    "GetRouting",
                                    "Method_Start");

                                return ret;
                            }

                            // 送信元がFTPの場合
                            if (st.uiSenderType == 2)
                            {

                                //FTPプロファイル情報取得
                                OptionManagement.CfgMfFTPProfile ret_ftpprofile = null;
                                // FTP rules store a profile id. It is mapped to the profile, whose
                                // name must equal senderName exactly (the comparison is
                                // case-sensitive).
                                optionManager.GetCfgMfFTPProfile(st.clsFTPSender.uiProfile, out ret_ftpprofile);

                                if (ret_ftpprofile != null)
                                {
                                    if (ret_ftpprofile.strProfileName == senderName)
                                    {
                                        FileOperation.Instance.Processor.GetPCFolderReferenceFromSelectFolder(out outValueFolderReferenceObject, st.strDestinationFolder);

                                        if (outValueFolderReferenceObject != null)
                                        {
                                            optionSelectedFolder = new RoutingFolder();
                                            optionSelectedFolder.Path = (outValueFolderReferenceObject.TargetPath != null) ? outValueFolderReferenceObject.TargetPath.PathIs : string.Empty;
                                            optionSelectedFolder.Encryption = (outValueFolderReferenceObject.AutoEncryption != null) ? outValueFolderReferenceObject.AutoEncryption.Enabled : false;
                                            string sPasswd = null;
                                            FileOperation.Instance.Processor.GetDecryptPasswordFromFolder(optionSelectedFolder.Path, out sPasswd);
                                            optionSelectedFolder.Password = sPasswd != null ? sPasswd : string.Empty;

                                            ret = TransferResult.Success;
                                            isAppliedToRouting = true;

                                            LogObject.Info(
                                                "TransferOperationExec",
                                                "GetRouting",
                                                "Method_Start");

                                            return ret;
                                        }
                                    }
                                }
                            }// if
                        }// foreach

                        // No rule matched, so TM falls back to a fixed folder reference taken from
                        // the processor. This gives Success but leaves isAppliedToRouting false.
                        FileOperation.Instance.Processor.GetPCFolderReference(out outValueFolderReferenceObject, 210, false);

                        if (outValueFolderReferenceObject != null)
                        {
                            optionSelectedFolder = new RoutingFolder();
                            optionSelectedFolder.Path = (outValueFolderReferenceObject.TargetPath != null) ? outValueFolderReferenceObject.TargetPath.PathIs : string.Empty;
                            optionSelectedFolder.Encryption = (outValueFolderReferenceObject.AutoEncryption != null) ? outValueFolderReferenceObject.AutoEncryption.Enabled : false;
                            string sPasswd = null;
                            FileOperation.Instance.Processor.GetDecryptPasswordFromFolder(optionSelectedFolder.Path, out sPasswd);
                            optionSelectedFolder.Password = sPasswd != null ? sPasswd : string.Empty;
                            ret = TransferResult.Success;
                            LogObject.Info(
                                "TransferOperationExec",
                                "GetRouting",
                                "Method_Start");

                            return ret;
                        }
                    }
                    catch (Exception e)
                    {
                        // An exception in the rule walk is logged. Execution then reaches the
                        // A_NoMatching result at the end of the method.
                        LogObject.Error(
                            "TransferOperationExec",
                            "GetRouting",
                            "受信ルール取得時に例外");
                        LogObject.Fatal(
                            "TransferOperationExec",
                            "GetRouting",
                            "受信ルール取得時：",
                            e);
                    }
                    finally
                    {
                        if (optionCfgMfAuthorRuleObject != null)
                        {
                            optionCfgMfAuthorRuleObject = null;
                        }
                    }
                    break;
                case OptionManagement.ModuleType.DMModule://DMモジュールの場合
                    // DM has no routing rules and uses one fixed folder reference, so for DM the
                    // sender only has to be non-empty.
                    FileOperation.Instance.Processor.GetPCFolderReference(out outValueFolderReferenceObject, 19, false);
                    if (outValueFolderReferenceObject != null)
                    {
                        optionSelectedFolder = new RoutingFolder();
                        optionSelectedFolder.Path = (outValueFolderReferenceObject.TargetPath != null) ? outValueFolderReferenceObject.TargetPath.PathIs : string.Empty;
                        optionSelectedFolder.Encryption = (outValueFolderReferenceObject.AutoEncryption != null) ? outValueFolderReferenceObject.AutoEncryption.Enabled : false;
                        string sPasswd = null;
                        FileOperation.Instance.Processor.GetDecryptPasswordFromFolder(optionSelectedFolder.Path, out sPasswd);
                        optionSelectedFolder.Password = sPasswd != null ? sPasswd : string.Empty;
                        ret = TransferResult.Success;
                        LogObject.Info(
                            "TransferOperationExec",
                            "GetRouting",
                            "Method_Start");

                        return ret;
                    }
                    break;
                default:
                    // SCM and unknown module types have no routing and get E_InvalidArgument.
                    ret = TransferResult.E_InvalidArgument;

                    LogObject.Fatal(
                        "TransferOperationExec",
                        "GetRouting",
                        "MyModuleTypeの値異常");

                    return ret;
            }

            // Reached when no folder resolved, including after an exception in the TM branch.
            ret = TransferResult.A_NoMatching;

            LogObject.Warn(
                        "TransferOperationExec",
                        "GetRouting",
                        "一致するデータが存在しない");

            return ret;
        }

        /// <summary>
        /// 送受信の開始処理
        /// </summary>
        /// <param name="mode">送受信どちらの処理を行うのかの指定</param>
        /// <returns>送受信処理の成否に関する情報</returns>
        public TransferResult StartTransferOperation(TransferMode mode)
        {
            //通常の送信モードを指定
            return this.StartTransferOperation(mode, SendReceiveOption.NoUse);
        }

        /// <summary>
        /// 送信を指定します。
        /// </summary>
        /// <param name="mode">送受信どちらの処理を行うのかの指定</param>
        /// <param name="option">送信のモードを指定</param>
        /// <returns>送受信処理の成否に関する情報</returns>
        public TransferResult StartTransferOperation(TransferMode mode, SendReceiveOption option)
        {
            //TMディクテーション送信はFALSEを指定
            return this.StartTransferOperation(mode, option, false);
        }

        /// <summary>
        /// 送受信の開始処理
        /// </summary>
        /// <param name="mode">送受信どちらの処理を行うのかの指定</param>
        /// <param name="option">送信のモードを指定</param>
        /// <param name="tmDictationFlag">TMのディクテーションを送信するか否か</param>
        /// <returns>送受信処理の成否に関する情報</returns>
        public TransferResult StartTransferOperation(TransferMode mode, SendReceiveOption option, bool tmDictationFlag)
        {
            LogObject.Info(
                "TransferOperationExec",
                "StartTransferOperation",
                "Method_Start");

            TransferResult ret = TransferResult.Error;

            // A_Processing needs two things together: a busy flag (a timer send while sending, or
            // any receive in progress) and a concurrent call still dispatching the same mode.
            // selectedMode only differs from NoUse between the assignment below and its reset
            // after the switch.
            if ((option == SendReceiveOption.Timer && IsSendStatus) || IsReceiveStatus)
            {
                if (selectedMode != TransferMode.NoUse && selectedMode == mode)
                {
                    ret = TransferResult.A_Processing;

                    LogObject.Warn(
                        "TransferOperationExec",
                        "StartTransferOperation",
                        "手動での送信または受信実行中");

                    return ret;
                }
            }

            // The option is stored on the instance because the worker entry points take no
            // arguments. SendProcess reads SRoption when its pass begins.
            SRoption = option;
            try
            {
                selectedMode = mode;
                // Counters and detailed status are cleared on the caller's thread before any
                // worker starts; SendProcess clears the counters again once it holds the lock.
                sendReceiveStatusObject.Clear();
                transferOperationStatus.Clear();
                switch (mode)
                {
                    case TransferMode.Send:
                        // If a send pass is already running, no new thread is started.
                        // _isExecuteSendMore instead asks the running SendProcess to run one more
                        // pass when it finishes.
                        if(IsSendStatus == false)
                        {
                            this.SendCancelFlag = false;
                            _eSendAndRecv = TransferMode.Send;
                            // TM dictation sending uses its own thread field and the automatic
                            // entry point, whatever option was given.
                            if (tmDictationFlag == true)
                            {
                                sendTmDictationProcessThreading = new Thread(new ThreadStart(SendProcessAutoForTmDictation));
                                sendTmDictationProcessThreading.Name = "TransferOperationExec - SendProcessAutoForTmDictation";
                                // Every worker started in this method uses a single-threaded
                                // apartment.
                                sendTmDictationProcessThreading.SetApartmentState(System.Threading.ApartmentState.STA);
                                sendTmDictationProcessThreading.Start(); 
                            }
                            else {
                                // Auto selects the automatic entry point; NoUse and Timer both
                                // select the manual one, which differ only in the IsExecAutomatic
                                // value they record.
                                if (option == SendReceiveOption.Auto)
                                {
                                    sendProcessThreading = new Thread(new ThreadStart(SendProcessAuto));
                                    sendProcessThreading.Name = "TransferOperationExec - SendProcessAuto";
                                }
                                else
                                {
                                    sendProcessThreading = new Thread(new ThreadStart(SendProcessManual));
                                    sendProcessThreading.Name = "TransferOperationExec - SendProcessManual";
                                }
                                sendProcessThreading.SetApartmentState(System.Threading.ApartmentState.STA);
                                sendProcessThreading.Start(); 
                            }
                        }else{
                            _isExecuteSendMore = true;
                        }
                        break;
                    case TransferMode.Recv:
                        // A receive request while a receive is pending or running starts nothing;
                        // the method still ends with Success.
                        if (this.IsReceiveStatus == false)
                        {
                            this.ReceiveCancelFlag = false;
                            _eSendAndRecv = TransferMode.Recv;
                            if (option == SendReceiveOption.Auto)
                            {
                                receiveProcessThreading = new Thread(new ThreadStart(ReceiveProcessAuto));
                                receiveProcessThreading.Name = "TransferOperationExec - ReceiveProcessAuto";
                            }
                            else
                            {
                                receiveProcessThreading = new Thread(new ThreadStart(ReceiveProcessManual));
                                receiveProcessThreading.Name = "TransferOperationExec - ReceiveProcessManual";
                            }
                            receiveProcessThreading.SetApartmentState(System.Threading.ApartmentState.STA);
                            receiveProcessThreading.Start();
                        }
                        break;
                    case TransferMode.All:
                        // All starts threads only when both sides are idle. Only the send side
                        // records _eSendAndRecv, as All, which makes ReceiveProcess skip its own
                        // SEND_START and SendProcess skip its SEND_END.
                        if (this.IsSendStatus == false && this.IsReceiveStatus == false)
                        {
                            if (this.IsSendStatus == false)
                            {
                                this.SendCancelFlag = false;
                                _eSendAndRecv = TransferMode.All;
                                if (option == SendReceiveOption.Auto)
                                {
                                    sendProcessThreading = new Thread(new ThreadStart(SendProcessAuto));
                                    sendProcessThreading.Name = "TransferOperationExec - SendProcessAuto(All)";
                                }
                                else
                                {
                                    sendProcessThreading = new Thread(new ThreadStart(SendProcessManual));
                                    sendProcessThreading.Name = "TransferOperationExec - SendProcessManual(All)";
                                }
                                sendProcessThreading.SetApartmentState(System.Threading.ApartmentState.STA);
                                sendProcessThreading.Start();
                            }
                            if (this.IsReceiveStatus == false)
                            {
                                this.ReceiveCancelFlag = false;
                                if (option == SendReceiveOption.Auto)
                                {
                                    receiveProcessThreading = new Thread(new ThreadStart(ReceiveProcessAuto));
                                    receiveProcessThreading.Name = "TransferOperationExec - ReceiveProcessAuto(All)";
                                }
                                else
                                {
                                    receiveProcessThreading = new Thread(new ThreadStart(ReceiveProcessManual));
                                    receiveProcessThreading.Name = "TransferOperationExec - ReceiveProcessManual(All)";
                                }
                                receiveProcessThreading.SetApartmentState(System.Threading.ApartmentState.STA);
                                receiveProcessThreading.Start();
                            }
                        }
                        break;
                    default:
                        // An unknown mode is logged as fatal and no thread is started.
                        ret = TransferResult.E_InvalidArgument;

                        LogObject.Fatal(
                            "TransferOperationExec",
                            "StartTransferOperation",
                            "modeの値異常");

                        break;
                }
                // Reset right after dispatch, so selectedMode marks only the window inside this
                // call.
                TransferOperationExec.selectedMode = TransferMode.NoUse;
                //正常終了
                ret = TransferResult.Success;
            }
            catch (System.Exception e)
            {
                LogObject.Error(
                "TransferOperationExec",
                "StartTransferOperation",
                    "送受信Threadの起動時に例外");

                LogObject.Fatal(
                    "TransferOperationExec",
                    "StartTransferOperation",
                    "送受信Thread起動時",
                    e);

                // When starting a worker throws, the busy and cancel flags are cleared so that a
                // later request is not blocked.
                IsSendStatus = false;
                IsReceiveStatus = false;
                this.SendCancelFlag = false;
                this.ReceiveCancelFlag = false;
                ret = TransferResult.E_Invalid;
            }

            LogObject.Info(
                "TransferOperationExec",
                "StartTransferOperation",
                "Method_Start");

            return ret;
        }

        /// <summary>
        /// 送受信処理の停止
        /// </summary>
        /// <param name="mode">送受信どちらの処理を行うのかの指定</param>
        /// <returns>送受信処理の成否に関する情報</returns>
        public TransferResult StopTransferOperation(TransferMode mode)
        {
            LogObject.Info(
                "TransferOperationExec",
                "StopTransferOperation",
                "Method_Start");

            TransferResult ret = TransferResult.Error;

            // Stopping is cooperative. It only raises the cancel flags that the loops poll between
            // items, so an upload, download or mail send already under way finishes first; the
            // workers reset the flags when they end.
            switch (mode)
            {
                case TransferMode.Send:
                    this.SendCancelFlag = true;
                    ret = TransferResult.Success;
                    break;
                case TransferMode.Recv:
                    this.ReceiveCancelFlag = true;
                    ret = TransferResult.Success;
                    break;
                case TransferMode.All:
                    this.SendCancelFlag = true;
                    this.ReceiveCancelFlag = true;
                    ret = TransferResult.Success;
                    break;
                // An unknown mode sets no flag and returns E_InvalidArgument.
                default:
                    ret = TransferResult.E_InvalidArgument;

                    LogObject.Fatal(
                        "TransferOperationExec",
                        "StopTransferOperation",
                        "modeの値異常");
                    break;
            }

            LogObject.Info(
                "TransferOperationExec",
                "StopTransferOperation",
                "Method_Start");

            return ret;
        }

        /// <summary>
        /// メールサーバへの接続確認(既定のプロファイル)
        /// </summary>
        /// <returns>処理の成否に関する情報</returns>
        public TransferResult Connect()
        {
            LogObject.Info(
                "TransferOperationExec",
                "Connect",
                "Method_Start");

            TransferResult ret = TransferResult.Error;

            OptionManagement.OptionManager optionManager = this.OptionManagerObject;
            OptionManagement.CfgMfEmailProfile optionCfgMfEmailProfileObject = null;

            // 既定のプロファイル情報取得
            TransferResult enumTransferResult = GetEmailDefaultProfile(optionManager, out optionCfgMfEmailProfileObject);

            // Every failure code from GetEmailDefaultProfile is passed through unchanged; the
            // separate branches only name the expected codes.
            if (enumTransferResult != TransferResult.Success)
            {
                if (enumTransferResult == TransferResult.E_Invalid_OptionManager_EmailProfileList)
                {
                    ret = enumTransferResult;
                }
                else if (enumTransferResult == TransferResult.E_Invalid_EmptyEmailProfile)
                {
                    ret = enumTransferResult;
                }
                else if (enumTransferResult == TransferResult.E_Invalid_EmptyDefaultEmailProfile)
                {
                    ret = enumTransferResult;
                }
                else
                {
                    ret = enumTransferResult;
                }

                LogObject.Error(
                        "TransferOperationExec",
                        "Connect",
                        "GetEmailDefaultProfile処理失敗");

                return ret;
            }


            // connectMailProcess connects and disconnects once as a test, using the send-side
            // settings.
            ret = this.connectMailProcess(optionCfgMfEmailProfileObject);

            LogObject.Info(
                "TransferOperationExec",
                "Connect",
                "Method_Start");

            return ret;
        }

        /// <summary>
        /// メールサーバへの接続確認(プロファイル名称指定あり)
        /// </summary>
        /// <param name="profileName"></param>
        /// <returns></returns>
        public TransferResult Connect(string profileName)
        {
            LogObject.Info(
                "TransferOperationExec",
                "Connect",
                "Method_Start");

            TransferResult ret = TransferResult.Error;

            // Only the empty string is rejected, with E_EmptyArgument and no log entry. The name
            // must match strProfileName exactly.
            if (profileName == string.Empty)
            {
                ret = TransferResult.E_EmptyArgument;

                return ret;
            }

            OptionManagement.OptionManager optionManager = this.OptionManagerObject;
            OptionManagement.CfgMfEmailProfile optionEmailProfile = null;
            ArrayList optionEmailProfileList = new ArrayList();

            // Emailプロファイル情報取得
            optionEmailProfile = null;
            if (optionManager.GetCfgMfEmailProfileList(out optionEmailProfileList) != OptionManagement.Return.Success)
            {
                ret = TransferResult.E_Invalid_OptionManager_EmailProfileList;

                LogObject.Error(
                    "TransferOperationExec",
                    "Connect",
                    "OptionManagerのEmailProfileList情報取得処理失敗");

                return ret;
            }

            // プロファイルリストの数が欠損の場合。
            if (optionEmailProfileList.Count == 0)
            {
                // An empty profile list is its own error, separate from a missing name.
                ret = TransferResult.E_Invalid_EmptyEmailProfile;

                LogObject.Error(
                    "TransferOperationExec",
                    "Connect",
                    "OptionManagerのEmailProfileList情報のデータが存在しない");

                return ret;
            }

            // 引数プロファイル名称に一致する情報を取得する
            foreach (OptionManagement.CfgMfEmailProfile optionTempEmail in optionEmailProfileList)
            {
                if (optionTempEmail.strProfileName == profileName)
                {
                    optionEmailProfile = optionTempEmail;
                    break;
                }
            }

            if (optionEmailProfile == null)
            {
                // When no profile has that name, A_NoMatching is returned without a log entry.
                return TransferResult.A_NoMatching;

            }

            ret = this.connectMailProcess(optionEmailProfile);

            LogObject.Info(
                "TransferOperationExec",
                "Connect",
                "Method_Start");

            return ret;
        }

        /// <summary>
        /// メールサーバへ接続し、切断する
        /// </summary>
        /// <param name="optionEmailProfile">Emailプロファイル情報</param>
        /// <returns>処理の成否に関する情報</returns>
        private TransferResult connectMailProcess(OptionManagement.CfgMfEmailProfile optionEmailProfile)
        {
            LogObject.Info(
                "TransferOperationExec",
                "connectMailProcess",
                "Method_Start");

            TransferResult ret = TransferResult.Error;

            OptionManagement.OptionManager optionManager = this.OptionManagerObject;
            DSS.Mail.DSSMail mailConnectExec = null;

            DSS.Mail.EnumMailType enumMailType = DSS.Mail.EnumMailType.DMAILTYPE_NOT;

            // Maps the profile's protocol id to the mail library type used for sending: 1 and 2
            // both use SMTP, 3 MAPI, 4 IMAP4, 5 NOTES and 6 OTHOOK; any other id keeps
            // DMAILTYPE_NOT.
            switch (optionEmailProfile.uiProtocol)
            {
                case 1:
                    enumMailType = DSS.Mail.EnumMailType.DMAILTYPE_SMTP;
                    break;
                case 2:
                    enumMailType = DSS.Mail.EnumMailType.DMAILTYPE_SMTP;
                    break;
                case 5:
                    enumMailType = DSS.Mail.EnumMailType.DMAILTYPE_NOTES;
                    break;
                case 6:
                    enumMailType = DSS.Mail.EnumMailType.DMAILTYPE_OTHOOK;
                    break;
                case 3:
                    enumMailType = DSS.Mail.EnumMailType.DMAILTYPE_MAPI;
                    break;
                case 4:
                    enumMailType = DSS.Mail.EnumMailType.DMAILTYPE_IMAP4;
                    break;
            }

            // Eメールサーバの接続情報を取得
            DSS.Mail.MailConnect mailConnectdata = new DSS.Mail.MailConnect();
            // The connection data is built for Send. For a protocol 1 profile set to
            // POP-before-SMTP, GetMailServerConfig therefore also makes a test connection to the
            // incoming server.
            GetMailServerConfig(optionEmailProfile, SendReceiveType.Send, ref mailConnectdata);

            mailConnectExec = new DSS.Mail.DSSMail();
            // A failed connect returns E_Invalid_Mail_Connect at once, without the disconnect
            // step.
            if (mailConnectExec.Connect(enumMailType, mailConnectdata) != EnumDSSMailResult.DMAILR_SUCCESS)
            {
                ret = TransferResult.E_Invalid_Mail_Connect;

                LogObject.Error(
                    "TransferOperationExec",
                    "connectMailProcess",
                    "メールサーバへのConnectに失敗");

                return ret;
            }

            try
            {
                // A failed or throwing disconnect is only logged; the test still reports Success.
                if (mailConnectExec.Disconnect() != EnumDSSMailResult.DMAILR_SUCCESS)
                {
                    LogObject.Error(
                        "TransferOperationExec",
                        "connectMailProcess",
                        "メールサーバ接続の切断処理失敗");
                }
            }
            catch (System.Exception ex)
            {
                LogObject.Error(
                    "TransferOperationExec",
                    "connectMailProcess",
                    "メールサーバの切断時に例外");
                LogObject.Fatal(
                    "TransferOperationExec",
                    "connectMailProcess",
                    "メールサーバの切断時：",
                    ex);
            }
            finally
            {
                if (optionEmailProfile != null)
                {
                    optionEmailProfile = null;
                }

                if (mailConnectExec != null)
                {
                    mailConnectExec = null;
                }
            }

            //正常終了
            ret = TransferResult.Success;

            LogObject.Info(
                "TransferOperationExec",
                "connectMailProcess",
                "Method_Start");

            return ret;
        }

        /// <summary>
        /// OptionManagerから変更通知を受けた場合の処理です。
        /// SendReceiveの変更情報を取得し、スレッドで使用しているパラメータの値を変更します。
        /// 送受信スレッドヘは情報を設定時に参照渡ししているのでスレッド自体は引き直す必要はありません。
        /// </summary>
        /// <param name="e">変更通知イベントの情報</param>
        public void SetNewProperty(OptionManagement.OptionManagerEventArgs e)
        {
            LogObject.Info(
                       "TransferOperationExec",
                       "SetNewProperty",
                       "Method_Start");

            // Only notifications with data type 4, which this method treats as the send/receive
            // settings, are handled; every other notification only writes the two log entries.
            if (e.uiDataType == 4)
            {
                //送受信の変更
                OptionManagement.CfgMfSendReceive cfgMfSendReceiveObject = null;
                try
                {
                    // If the settings cannot be read, the running workers are left as they are.
                    if (OptionManagerObject.GetCfgMfSendReceive(out cfgMfSendReceiveObject) != OptionManagement.Return.Success)
                    {
                        LogObject.Error(
                            "TransferOperationExec",
                            "SetNewProperty",
                            "OptionManagerのSendReceive情報取得処理失敗");

                        return;
                    }

                    bool isError = false;
                    // With settings present, the send worker and the receive worker are reconciled
                    // separately. With null settings, both are stopped and dropped (see the else
                    // branch).
                    if (cfgMfSendReceiveObject != null)
                    {
                        //送信時間の設定
                       
                        if (this.SendThread != null)
                        {
                            //以前は送信スレッドを立てていた
                            if (cfgMfSendReceiveObject.uiSendIntervalAutomaticallySend.Equals(1)
                                && cfgMfSendReceiveObject.uiSendIntervalSendFunction.Equals(2))
                            {
                                //送信時間が変わり、送信スレッドを終了できた場合のみ立て直す
                                if (myInstance.sendThread.SendingIntervalTime != cfgMfSendReceiveObject.uiSendIntervalInterval
                                    && this.SendThread.Terminate(TransferMode.Send) == TransferResult.Success)
                                {
                                    //送信スレッドを立て直し
                                    myInstance.sendThread = new SRThread();
                                    // The send worker is rebuilt only when the interval changed
                                    // and the old worker stopped; an unchanged interval keeps it
                                    // running. The new worker is stored on myInstance, which is
                                    // this object once Initialize has succeeded on it.
                                    myInstance.sendThread.SendingIntervalTime = cfgMfSendReceiveObject.uiSendIntervalInterval;

                                    // 送信スレッド更新。
                                    if (myInstance.sendThread.StartProcess(TransferMode.Send) != TransferResult.Success)
                                    {
                                        isError = true;

                                        LogObject.Error(
                                            "TransferOperationExec",
                                            "SetNewProperty",
                                            "sendThreadのStartProcess処理失敗");
                                    }
                                }
                            }
                            else
                            {
                                // Automatic sending off, or a send function other than 2: the old
                                // worker is stopped and the reference is cleared, even when
                                // stopping failed.
                                if (this.SendThread.Terminate(TransferMode.Send) != TransferResult.Success)
                                {
                                    isError = true;

                                    LogObject.Error(
                                        "TransferOperationExec",
                                        "SetNewProperty",
                                        "sendThreadのTerminate処理失敗");
                                }

                                this.SendThread = null;
                            }
                        }
                        else
                        {
                            //過去に送信スレッドを立てていなかった
                            //自動送信機能：ON、送信機能：指定の場合
                            if (cfgMfSendReceiveObject.uiSendIntervalAutomaticallySend.Equals(1)
                                && cfgMfSendReceiveObject.uiSendIntervalSendFunction.Equals(2))
                            {
                                //送信スレッドを開始
                                myInstance.sendThread = new SRThread();
                                // There was no send worker before, and function 2 is now
                                // configured, so a timed worker is started with the new interval.
                                myInstance.sendThread.SendingIntervalTime = cfgMfSendReceiveObject.uiSendIntervalInterval;
                                if (myInstance.sendThread.StartProcess(TransferMode.Send) != TransferResult.Success)
                                {
                                    isError = true;

                                    LogObject.Error(
                                        "TransferOperationExec",
                                        "SetNewProperty",
                                        "sendThreadのStartProcess処理失敗");
                                }
                            }
                            //自動送信機能：ON、送信機能：すべてのBufferの場合
                            else if (cfgMfSendReceiveObject.uiSendIntervalAutomaticallySend.Equals(1)
                                && cfgMfSendReceiveObject.uiSendIntervalSendFunction.Equals(1))
                            {
                                // Function 1 (send all buffers) gets no timed worker; instead one
                                // send pass is started immediately with option NoUse.
                                StartTransferOperation(TransferMode.Send);
                            }
                        }

                        //受信時間の設定
                        if (this.ReceiveThread != null)
                        {
                            //受信スレッドを立てていた時
                            if (cfgMfSendReceiveObject.uiReceiveIntervalAutomaticallyReceive.Equals(1))
                            {
                                //受信時間が変わり、受信スレッドを終了できた場合のみ立て直す
                                if (myInstance.receiveThread.ReceivingIntervalTime != cfgMfSendReceiveObject.uiReceiveIntervalInterval
                                    && this.ReceiveThread.Terminate(TransferMode.Recv) == TransferResult.Success)
                                {
                                    // The receive worker is rebuilt only when the interval changed
                                    // and the old worker stopped, just as on the send side.
                                    myInstance.receiveThread = new SRThread();
                                    myInstance.receiveThread.ReceivingIntervalTime = cfgMfSendReceiveObject.uiReceiveIntervalInterval;

                                    if (myInstance.receiveThread.StartProcess(TransferMode.Recv) != TransferResult.Success)
                                    {
                                        isError = true;

                                        LogObject.Error(
                                            "TransferOperationExec",
                                            "SetNewProperty",
                                            "receiveThreadのStartProcess処理失敗");
                                    }
                                }
                            }
                            else
                            {
                                // Automatic receiving off: the old receive worker is stopped and
                                // the reference is cleared, even when stopping failed.
                                if (this.ReceiveThread.Terminate(TransferMode.Recv) != TransferResult.Success)
                                {
                                    isError = true;

                                    LogObject.Error(
                                        "TransferOperationExec",
                                        "SetNewProperty",
                                        "receiveThreadのTerminate処理失敗");
                                }

                                this.ReceiveThread = null;
                            }
                        }
                        else
                        {//受信スレッドを立てていなかった時
                            if (cfgMfSendReceiveObject.uiReceiveIntervalAutomaticallyReceive.Equals(1))
                            {
                                //受信スレッドを開始
                                myInstance.receiveThread = new SRThread();
                                // There was no receive worker before and automatic receiving is
                                // now on, so one is started. This branch does not check that the
                                // interval is positive, unlike Initialize.
                                myInstance.receiveThread.ReceivingIntervalTime = cfgMfSendReceiveObject.uiReceiveIntervalInterval;
                                if (myInstance.receiveThread.StartProcess(TransferMode.Recv) != TransferResult.Success)
                                {
                                    isError = true;

                                    LogObject.Error(
                                        "TransferOperationExec",
                                        "SetNewProperty",
                                        "receiveThreadのStartProcess処理失敗");
                                }
                            }
                        }

                        // Failures in the individual steps are already logged; this adds one
                        // summary entry and nothing is returned to the caller.
                        if (isError)
                        {
                            LogObject.Error(
                                "TransferOperationExec",
                                "SetNewProperty",
                                "自動送受信のThreadへの設定に失敗");
                        }
                    }
                    else
                    {
                        // Null settings stop and drop both timed workers.
                        if (this.SendThread != null)
                        {
                            if (this.SendThread.Terminate(TransferMode.Send) != TransferResult.Success)
                            {
                                isError = true;

                                LogObject.Error(
                                    "TransferOperationExec",
                                    "SetNewProperty",
                                    "sendThreadのTerminate処理失敗");
                            }

                            this.SendThread = null;
                        }

                        if (this.ReceiveThread != null)
                        {
                            if (this.ReceiveThread.Terminate(TransferMode.Recv) != TransferResult.Success)
                            {
                                isError = true;

                                LogObject.Error(
                                    "TransferOperationExec",
                                    "SetNewProperty",
                                    "receiveThreadのTerminate処理失敗");
                            }

                            this.ReceiveThread = null;
                        }
                        if (isError)
                        {
                            LogObject.Error(
                                "TransferOperationExec",
                                "SetNewProperty",
                                "自動送受信のThreadへの設定に失敗");
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // Any exception while reconciling the workers is logged; the workers are left
                    // in whatever state was reached.
                    LogObject.Error(
                        "TransferOperationExec",
                        "SetNewProperty",
                        "自動送受信のThreadへの設定で例外");
                    LogObject.Fatal(
                        "TransferOperationExec",
                        "SetNewProperty",
                        "自動送受信設定時：",
                        ex);
                }
                finally
                {
                    if (cfgMfSendReceiveObject != null)
                    {
                        cfgMfSendReceiveObject = null;
                    }
                }
            }

            LogObject.Info(
                       "TransferOperationExec",
                       "SetNewProperty",
                       "Method_Start");
        }

       /// <summary>
        /// TEMP配下に管理ファイルを出力
        /// </summary>
        /// <param name="isMail">メール送信か</param>
        /// <param name="sendItemsSet">送信対象ファイル郡</param>
        /// <param name="tempManageFolderPath">アウトフォルダ</param>
        /// <param name="tempManageFilePath">管理ファイル場所</param>
        /// <param name="guid">TempフォルダTemp GUID</param>
        /// <param name="guid_i">TempフォルダInstructionComment GUID</param>
        /// <param name="guid_vrdocument">TempフォルダVoiceRecognizedDocument GUID</param>
        /// <returns></returns>
        private bool CreateTempManageFile(bool isMail, DSS.FileOperationLib.SendItemsSet sendItemsSet, string tempManageFolderPath, out string tempManageFilePath, out string guid, out string guid_i, out string guid_vrdocument)
        {
            // Outputs get defaults first. guid_i and guid_vrdocument stay null unless the
            // management data names a comment or a recognised document.
            tempManageFilePath = string.Empty;
            guid = System.Guid.Empty.ToString();
            guid_i = null;
            guid_vrdocument = null;

            try
            {
                // ディクトリ割り当て
                if (!System.IO.Directory.Exists(tempManageFolderPath))
                {
                    // The work folder is created on demand, because callers may already have
                    // deleted it with DeleteTempManageFolder after an earlier failure.
                    System.IO.Directory.CreateDirectory(tempManageFolderPath);
                }

                // 管理ファイル情報取得
                string file = System.IO.Path.GetFileName(sendItemsSet.ManagementFile);
                // The copy keeps the original management file name inside the work folder and
                // overwrites any earlier copy with the same name.
                tempManageFilePath = System.IO.Path.Combine(tempManageFolderPath, file);

                // 送信ファイルを、TEMPファイルにコピー
                System.IO.File.Copy(sendItemsSet.ManagementFile, tempManageFilePath, true);

                // 管理ファイル情報
                string exMnFile = System.IO.Path.GetExtension(sendItemsSet.ManagementFile);
                // Removes only the last extension, because DictationXML is opened with the path
                // minus the management extension. For example, 'rec.wav.ext' becomes 'rec.wav' in
                // the work folder.
                string tmpMnFile = file.Remove(file.Length - exMnFile.Length);
                DictationXML wkXml = new DictationXML(System.IO.Path.Combine(tempManageFolderPath, tmpMnFile));
                // Lock and Unlock bracket the load, edit and save of the copied management file;
                // the inner finally releases the lock even when a step throws.
                wkXml.Lock();
                try
                {
                wkXml.LoadFromManageFile();
                // Only the copy is edited, so the original management file keeps the real names of
                // the local files.
                wkXml.VRWorkDoc = sendItemsSet.VoiceRecognizedDocument;
                wkXml.LinkFilePath = string.Empty;

                //暗号化対応
                wkXml.EncryptedLocation = string.Empty;

                // The body name is prefixed with the dictation's own GUID in R4 form: GUID_name
                // for mail and GUID_C_name for FTP. The FTP form matches the completed name
                // UploadFtpFile gives the body on the server.
                ConvertGuidToR4Format(wkXml.GUID.ToString(), out guid);
                if (isMail)
                {
                    wkXml.FileName = guid + "_" + wkXml.FileName;
                }
                else
                {
                    wkXml.FileName = guid + "_C_" + wkXml.FileName;
                }

                if (!string.IsNullOrEmpty(wkXml.InstructionCommentName))
                {
                    // The instruction comment gets a fresh random GUID. It is returned to the
                    // caller, which names the comment file the same way.
                    ConvertGuidToR4Format(System.Guid.NewGuid().ToString(), out guid_i);
                    if (isMail)
                    {
                        wkXml.InstructionCommentName = guid_i + "_" + wkXml.InstructionCommentName;
                    }
                    else
                    {
                        wkXml.InstructionCommentName = guid_i + "_C_" + wkXml.InstructionCommentName;
                    }
                }

                if (!string.IsNullOrEmpty(wkXml.VRWorkDoc))
                {
                    // The recognised document also gets a fresh GUID. Its path is rewritten to a
                    // relative Transfer\ name with the same prefix, e.g. Transfer\GUID_doc.rtf for
                    // mail.
                    ConvertGuidToR4Format(System.Guid.NewGuid().ToString(), out guid_vrdocument);
                    string work = wkXml.VRWorkDoc;
                    if (isMail)
                    {
                        wkXml.VRWorkDoc = @"Transfer\" + guid_vrdocument + "_" + System.IO.Path.GetFileName(work);
                    }
                    else 
                    {
                        wkXml.VRWorkDoc = @"Transfer\" + guid_vrdocument + "_C_" + System.IO.Path.GetFileName(work);
                    }
                }

                // The edited data is validated before it is saved, under the method name that is
                // passed in.
                wkXml.ValidateDictationXML("CreateTempManageFile");

                wkXml.Save();
                }
                finally
                {
                wkXml.Unlock();
                }
            }
            catch (System.Exception)
            {
                // Any IO or XML failure returns false. The work folder may then hold a partial
                // copy, which the callers remove with DeleteTempManageFolder.
                return false;
            }
            return true;
        }

        /// <summary>
        /// GUIDをRFC4122に沿った形で返す
        /// </summary>
        /// <param name="guid">GUID</param>
        /// <param name="guid_R4">RFC4122に沿ったGUID</param>
        private void ConvertGuidToR4Format(string guid, out string guid_R4)
        {
            // Splits on '-', lowercases the third group, uppercases every other group and rejoins
            // them. For example, '0a1b2c3d-4e5f-6a7b-8c9d-0e1f2a3b4c5d' becomes
            // '0A1B2C3D-4E5F-6a7b-8C9D-0E1F2A3B4C5D'.
            guid_R4 = string.Empty;
            string[] guids = guid.Split('-');
            for (int i = 0; i < guids.Length; i++)
            {
                if (i == 2)
                {
                    guid_R4 += guids[i].ToLower();
                }
                else
                {
                    guid_R4 += guids[i].ToUpper();
                }
                
                guid_R4 += "-";
            }

            // A '-' was appended after every group, so the one trailing dash is trimmed.
            guid_R4 = guid_R4.TrimEnd('-');
        }

        /// <summary>
        /// TEMPで作成した管理ファイルを削除する
        /// </summary>
        /// <param name="tempManageFolderPath">ワークフォルダ</param>
        private void DeleteTempManageFolder(string tempManageFolderPath)
        {
            // Deletes the whole work folder recursively. An empty or missing path is ignored and
            // any delete error is swallowed, so cleanup cannot stop a transfer.
            if (!string.IsNullOrEmpty(tempManageFolderPath) && System.IO.Directory.Exists(tempManageFolderPath))
            {
                try
                {
                    System.IO.Directory.Delete(tempManageFolderPath, true);
                }
                catch (System.Exception)
                {
                }
            }
        }

        #region スレッド処理時に動くメソッド群

         # region 送信処理　
        
        // 送信処理スタートメソッド
        private void SendProcessAuto()
        {
            // Thread entry for Auto sends: first pass, recorded as automatic.
            SendProcess(true, true);
        }
        // 送信処理スタートメソッド
        private void SendProcessManual()
        {
            // Thread entry for NoUse and Timer sends: first pass, recorded as manual.
            SendProcess(true, false);
        }

        /// <summary>
        /// 送信処理スタートメソッド(TMディクテーション処理用)
        /// </summary>
        private void SendProcessAutoForTmDictation()
        {
            // Thread entry for TM dictation sends; this pass is recorded as automatic.
            SendProcess(true, true, true);
        }

        /// <summary>
        /// 送信処理の起動メソッド
        /// </summary>
        /// <param name="isFirst">１回目としてもう１かい再帰呼び出しするか</param>
        /// <param name="isExexuteAuto">自動送信かどうか</param>
        private void SendProcess(Boolean isFirst, Boolean isExexuteAuto)
        {
            // Two-argument form used for normal passes and for every rerun; it never selects the
            // TM dictation branch.
            SendProcess(isFirst, isExexuteAuto, false);
        }
        
        /// <summary>
        /// 送信処理の起動メソッド
        /// </summary>
        /// <param name="isFirst">１回目としてもう１かい再帰呼び出しするか</param>
        /// <param name="isExexuteAuto">自動送信かどうか</param>
        /// <param name="tmDictationFlag">TMのディクテーション送信フラグ</param>
        private void SendProcess(Boolean isFirst, Boolean isExexuteAuto, bool tmDictationFlag)
        {
            LogObject.Info(
                "TransferOperationExec",
                "SendProcess",
                "Method_Start");

            // 送信にフラグを立てる
            lock (sendReceiveLock)
            {
                // The whole pass runs under sendReceiveLock, which ReceiveProcess also takes. A
                // send and a receive therefore never overlap on one instance, even when
                // StartTransferOperation(All) starts both threads together.
                LogObject.Info(
                "TransferOperationExec",
                "SendProcess",
                "lock start");
                // Marks sending busy for StartTransferOperation, which then queues later send
                // requests as a rerun instead of starting another thread.
                this.IsSendStatus = true;
                this.IsExecAutomatic = isExexuteAuto;
                try
                {
                    TransferResult TransferResult = TransferResult.Error;// 戻り値変数
                    // Reads the option stored by StartTransferOperation when this pass begins.
                    SendReceiveOption option = this.SRoption;

                    // 情報初期化
                    sendReceiveStatusObject.Clear();

                    // 情報初期化後通知
                    if (isFirst)
                    {
                        // Only the first pass announces SEND_START, which resets the latched error
                        // state. A rerun pass keeps any error reported by the pass before it.
                        UpdateGUIStatus(TransferStatusId.SEND_START);
                    }
                    switch (this.MyModuleType)
                    {
                        case OptionManagement.ModuleType.TMModule:	// TMモジュールの場合
                            // TM dictation sending runs FTP first and then mail. A failure in the
                            // FTP step is logged and mail is still tried.
                            if (tmDictationFlag)
                            {
                                // ディクテーションをFTPで送信
                                TransferResult = this.SendFtpWrapperForTmDictation(option);
                                if (TransferResult != TransferResult.Success)
                                {
                                    // 送信処理に失敗
                                    LogObject.Error(
                                        "TransferOperationExec",
                                        "SendProcess",
                                        "SendFtpDocument処理失敗");
                                }

                                // ディクテーションをメールで送信
                                TransferResult = this.SendMailForTmDictation(option);
                                if (TransferResult != TransferResult.Success)
                                {
                                    // 送信処理に失敗
                                    LogObject.Error(
                                        "TransferOperationExec",
                                        "SendProcess",
                                        "SendMail処理失敗");

                                    break;
                                }
                                break;
                            }

                            // FTPプロファイルを取得、送信ファイル格納フォルダ取得
                            TransferResult = this.SendFtpDocument(option);

                            // FTP and mail are tried in turn; a failure in one does not skip the
                            // other, and both failures are only logged.
                            if (TransferResult != TransferResult.Success)
                            {
                                // 送信処理に失敗
                                LogObject.Error(
                                    "TransferOperationExec",
                                    "SendProcess",
                                    "SendFtpDocument処理失敗");
                            }

                            // Emailプロファイル情報取得、送信ファイル格納フォルダ取得
                            TransferResult = this.SendMail(option);

                            if (TransferResult != TransferResult.Success)
                            {
                                // 送信処理に失敗
                                LogObject.Error(
                                    "TransferOperationExec",
                                    "SendProcess",
                                    "SendMail処理失敗");

                                break;
                            }
                            break;
                        case OptionManagement.ModuleType.DMModule: // DMモジュールの場合
                            // DM sends its dictations by FTP and then by mail, in the same way as
                            // TM.
                            TransferResult = this.sendFtpDictation(option);

                            if (TransferResult != TransferResult.Success)
                            {
                                // 送信処理に失敗
                                LogObject.Error(
                                    "TransferOperationExec",
                                    "SendProcess",
                                    "sendFtpDictation処理失敗");
                            }

                            TransferResult = this.SendMail(option);

                            if (TransferResult != TransferResult.Success)
                            {
                                // 送信処理に失敗
                                LogObject.Error(
                                    "TransferOperationExec",
                                    "SendProcess",
                                    "SendMail処理失敗");

                                break;
                            }
                            break;
                        // SCM has nothing to send; the pass only sets and clears the flags and
                        // notifications.
                        case OptionManagement.ModuleType.SCMModule:	// SCMモジュールの場合
                            break;
                        default:
                            // An unknown module type is logged as fatal; nothing is sent.
                            TransferResult = TransferResult.E_Invalid;

                            LogObject.Fatal(
                                "TransferOperationExec",
                                "SendProcess",
                                "MyModuleTypeの値異常");
                            break;
                    }//switch
                }
                catch (Exception e)
                {
                    LogObject.Error(
                        "TransferOperationExec",
                        "SendProcess",
                        "送信処理時に例外");
                    LogObject.Fatal(
                        "TransferOperationExec",
                        "SendProcess",
                        "送信処理時：",
                        e);
                }
                finally
                {
                    //キャンセルされた時は自動再送は行わない
                    if (this.SendCancelFlag)
                    {
                        // A cancelled pass drops any pending rerun request.
                        _isExecuteSendMore = false;
                    }
                    // ダイアログを消してフラグをオフにする
                    if (_isExecuteSendMore == false)
                    {
                        // While a rerun is pending, busy stays set, so StartTransferOperation
                        // keeps folding new send requests into _isExecuteSendMore.
                        this.IsSendStatus = false;
                    }
                    // SEND_END is sent only when this run was started for Send alone. In All runs
                    // the end notice comes from ReceiveProcess.
                    if (IsSendStatus == false && _eSendAndRecv == TransferMode.Send)
                    {
                        UpdateGUIStatus(TransferStatusId.SEND_END);
                    }

                    // Cancel is reset at the end of every pass, so a stop request affects only the
                    // pass that saw it.
                    this.SendCancelFlag = false;
                }
            }
            //ここからは、Lock外！
            LogObject.Info(
                "TransferOperationExec",
                   "SendProcess",
                "Method_Start");

            // The rerun starts after the lock is released, as a recursive call on the same thread
            // with isFirst false. Every request made during a pass folds into one rerun, which
            // keeps the automatic or manual mode and uses the normal send branch.
            if (_isExecuteSendMore)
            {
                _isExecuteSendMore = false;
                LogObject.Info(
                        "TransferOperationExec",
                           "SendProcess",
                        "Restart");

                SendProcess(false, isExexuteAuto);
            }
        }


        /// <summary>
        /// 送信先アドレス情報をメールライブラリのアドレス情報に変換する
        /// </summary>
        /// <param name="src">送信先アドレス情報</param>
        /// <returns>メールライブラリのアドレス情報</returns>
        private DSS.Mail.MailAddress GetAddress(EMailAddress src)
        {
            // Copies one address into the mail library's form; the ID is cast to int and the Notes
            // address book path and entry id are passed through.
            DSS.Mail.MailAddress ret = new DSS.Mail.MailAddress();
            ret.Address = src.Address;
            ret.Name = src.DispName;
            ret.m_MsgID = (int)src.ID;
            ret.m_strNotesAddrbookPath = src.AddressPath;
            ret.EntryID = src.EntryID;
            return ret;
        }

        /// <summary>
        /// 情報をmailに格納する
        /// </summary>
        /// <param name="sendMailParamsObject"></param>
        /// <param name="sendItemObject"></param>
        private void GetSendMailSetting(ref DSS.Mail.SendMailParams sendMailParamsObject, DSS.FileOperationLib.SendItem sendItemObject)
        {
            LogObject.Info(
                            "TransferOperationExec",
                            "GetSendMailSetting",
                            "Method_Start");
            // Each non-null To, Cc or Bcc list is converted into one MailAddresses group, which is
            // added to the matching list of the parameters; a null list adds nothing.
            DSS.Mail.MailAddresses mailAddress = new DSS.Mail.MailAddresses();
            DSS.Mail.MailAddresses mailCopyAddress = new DSS.Mail.MailAddresses();
            DSS.Mail.MailAddresses mailHiddenAddress = new DSS.Mail.MailAddresses();

            if (sendItemObject.SendTargetInfo.EMail.To != null)
            {
                foreach (EMailAddress address in sendItemObject.SendTargetInfo.EMail.To)
                {
                    mailAddress.Add(GetAddress(address));
                }
                sendMailParamsObject.to.Add(mailAddress);
            }
            if (sendItemObject.SendTargetInfo.EMail.Cc != null)
            {
                foreach (EMailAddress address in sendItemObject.SendTargetInfo.EMail.Cc)
                {
                    mailCopyAddress.Add(GetAddress(address));
                }
                sendMailParamsObject.cc.Add(mailCopyAddress);
            }
            if (sendItemObject.SendTargetInfo.EMail.Bcc != null)
            {
                foreach (EMailAddress address in sendItemObject.SendTargetInfo.EMail.Bcc)
                {
                    mailHiddenAddress.Add(GetAddress(address));
                }
                sendMailParamsObject.bcc.Add(mailHiddenAddress);
            }
            sendMailParamsObject.subject = sendItemObject.SendTargetInfo.EMail.Subject;
            // A null subject or body becomes an empty string before it reaches the mail library.
            if (sendMailParamsObject.subject == null)
            {
                sendMailParamsObject.subject = "";
            }
            sendMailParamsObject.text = sendItemObject.SendTargetInfo.EMail.Body;
            if (sendMailParamsObject.text == null)
            {
                sendMailParamsObject.text = "";
            }
            LogObject.Info(
                "TransferOperationExec",
                "GetSendMailSetting",
                "Method_Start");
        }

   

        /// <summary>
        /// FTP送信（TM専用）
        /// </summary>
        private TransferResult SendFtpDocument(SendReceiveOption option)
        {
            // TM document sending by FTP uses the same wrapper as DM dictation sending; the upload
            // directory is chosen later in SendFtpFiles.
            return this.SendFtpWrapper(option);
        }

        /// <summary>
        /// TMディクテーションFTP送信(ラッパー)
        /// </summary>
        /// <param name="option">送信オプション</param>
        /// <returns>送信結果</returns>
        private TransferResult SendFtpWrapperForTmDictation(SendReceiveOption option)
        {
            TransferResult ret = TransferResult.Error;
            List<DSS.FileOperationLib.SendItem> sendItemList = new List<DSS.FileOperationLib.SendItem>();
            FileOperation fileOperationObject = FileOperation.Instance;

            // Differs from SendFtpWrapper only in asking FileOperation for the TM dictation items.
            if (fileOperationObject.GetSendItemsForTmDictation(SendReceiveMethod.FTP, out sendItemList) != ResultCode.SUCCESS)
            {
                ret = TransferResult.E_Invalid_FileOperation_GetSendItems;

                LogObject.Error(
                    "TransferOperationExec",
                    "SendFtpJobWrapper",
                    "FileOperationのGetSendItems処理失敗");
                return ret;
            }

            // The TM dictation items go through the common upload loop.
            return this.SendFtp(option, sendItemList);
        }

        /// <summary>
        /// FTP送信
        /// </summary>
        private TransferResult sendFtpDictation(SendReceiveOption option)
        {
            return this.SendFtpWrapper(option);
        }

        /// <summary>
        /// 送信ファイル情報を取得し、FTP送信する（ラッパー）
        /// </summary>
        /// <param name="option">送信オプション</param>
        /// <returns>送信結果</returns>
        private TransferResult SendFtpWrapper(SendReceiveOption option)
        {
            TransferResult ret = TransferResult.Error;	// 戻り値変数
            List<DSS.FileOperationLib.SendItem> sendItemList = new List<DSS.FileOperationLib.SendItem>();
            FileOperation fileOperationObject = FileOperation.Instance;

            // 送信ファイルリスト情報を取得
            if (fileOperationObject.GetSendItems(SendReceiveMethod.FTP, out sendItemList) != ResultCode.SUCCESS)
            {
                // Without the pending item list the FTP send ends with
                // E_Invalid_FileOperation_GetSendItems and no status updates.
                ret = TransferResult.E_Invalid_FileOperation_GetSendItems;
                LogObject.Error(
                    "TransferOperationExec",
                    "SendFtpJobWrapper",
                    "FileOperationのGetSendItems処理失敗");

                return ret;
            }
            // Hands the pending FTP items to the common upload loop.
            return this.SendFtp(option, sendItemList);

        }

        /// <summary>
        /// 送信ファイル情報をFTP送信する。
        /// </summary>
        /// <param name="option">送信オプション</param>
        /// <param name="sendItemList">送信ファイル情報</param>
        /// <returns>送信結果</returns>
        internal TransferResult SendFtp(SendReceiveOption option, List<DSS.FileOperationLib.SendItem> sendItemList)
        {
            LogObject.Info(
                "TransferOperationExec",
                "SendFtp",
                "Method_Start");

            TransferResult transferResult = TransferResult.Error; // 戻り値変数

            OptionManagement.OptionManager optionManagerObject = this.OptionManagerObject;
            ArrayList optionCfgMfFTPProfileList = new ArrayList();
            // An empty list skips every status update and returns Success.
            if (sendItemList.Count > 0)
            {
                // Total counts file sets times target profiles. For example, 3 sets sent to 2
                // profiles count 6. SendFtpFiles later clears the counters and sets Total per
                // item.
                sendReceiveStatusObject.Total = GetSendFileCount(sendItemList);
                sendReceiveStatusObject.Processing = 0;

                // ステータスバー更新するメソッド
                sendReceiveStatusObject.UpdateProgress();

                // 送信開始通知
                _errStatus.ProfileName = "";
                // _errStatus is primed before SEND_INIT so that the event reports FTP sending with
                // the right automatic or manual mode.
                _errStatus.MailFtp = TransferOperationGuiTxtTank.eMailFtp.ftp;
                _errStatus.SendRecv = TransferOperationGuiTxtTank.eSendRecv.send;
                _errStatus.AutoManual_SendReceiveOption = option;//先に渡さないと、送信タイマーの反映が遅れる

                // 送信初期化通知
                UpdateGUIStatus(TransferStatusId.SEND_INIT);

                // The finally reports SEND_FINISHED on every exit after SEND_INIT, including early
                // returns; an exception passes on to SendProcess after that.
                try
                {
                    transferResult = TransferResult.Error;	// 戻り値変数
                    // Auto, NoUse and Timer all send the same way; any other option is rejected as
                    // E_Invalid.
                    switch (option)
                    {
                        case SendReceiveOption.Auto:
                        case SendReceiveOption.NoUse:
                        case SendReceiveOption.Timer:
                            foreach (DSS.FileOperationLib.SendItem sendItemObject in sendItemList)
                            {
                                transferResult = SendFtpFiles(sendItemObject);

                                if (transferResult != TransferResult.Success)
                                {
                                    LogObject.Error(
                                        "TransferOperationExec",
                                        "SendFtp",
                                        "SendFtpFiles処理失敗");

                                    // The first item that fails ends the whole FTP run; the items
                                    // after it are not tried in this pass.
                                    return transferResult;
                                }

                            }//foreach(送信データのループ)
                            
                            break;
                        default:
                            transferResult = TransferResult.E_Invalid;

                            LogObject.Fatal(
                                "TransferOperationExec",
                                "SendFtp",
                                "optionの値異常");

                            return transferResult;
                    }
                }
                finally
                {
                    // 送信終了通知
                    UpdateGUIStatus(TransferStatusId.SEND_FINISHED);
                }

            }

            //正常終了
            transferResult = TransferResult.Success;
            LogObject.Info(
                "TransferOperationExec",
                "SendFtp",
                "Method_Start");
            return transferResult;
        }

        /// <summary>
        /// 送信ファイル一式を、送信先の各FTPプロファイルへアップロードする
        /// </summary>
        /// <param name="sendItemObject">送信ファイル情報</param>
        /// <returns>送信結果</returns>
        private TransferResult SendFtpFiles(DSS.FileOperationLib.SendItem sendItemObject)
        {
            LogObject.Info(
                "TransferOperationExec",
                "SendFtpFiles",
                "Method_Start");

            TransferResult ret = TransferResult.Error;	// 戻り値変数
            // Starts from a non-success result value, so nothing reads as success before an FTP
            // call has returned.
            DSS.FTP.EnumRALROVELResult ftpResult = unchecked((EnumRALROVELResult)(-503316272));// FTP結果

            // Both status objects are reset for each item, so progress and detail text restart
            // with every item.
            transferOperationStatus.Clear();
            sendReceiveStatusObject.Clear();

            //送信オプション取得
            OptionManagement.CfgMfSendReceive optionCfgMfSendReceiveObject = null;
            if (this.optionManagerObject.GetCfgMfSendReceive(out optionCfgMfSendReceiveObject) != OptionManagement.Return.Success)
            {
                ret = TransferResult.E_Invalid_OptionManager_SendReceive;

                LogObject.Error(
                    "TransferOperationExec",
                    "SendFtpFiles",
                    "OptionManagerのSendReceive情報取得処理失敗");

                UpdateFailedGUIStatus(EnumDSSTransfer.ETraOptionmanagerAccessError);

                return ret;
            }
            // Transmission format 1 turns on the temporary-name protocol: an edited management
            // copy is uploaded first, and each file is uploaded under a _B_ name and then renamed
            // to _C_.
            bool tempFileMake = optionCfgMfSendReceiveObject.uiTransmissionFormatValue.Equals(1);

            //FTPプロファイル情報取得
            ArrayList optionCfgMfFTPProfileList = new ArrayList();
            if (this.optionManagerObject.GetCfgMfFTPProfileList(out optionCfgMfFTPProfileList) != OptionManagement.Return.Success)
            {
                ret = TransferResult.E_Invalid_OptionManager_FTPProfileList;

                LogObject.Error(
                    "TransferOperationExec",
                    "SendFtpFiles",
                    "OptionManagerのFTPProfileList情報取得処理失敗");

                UpdateFailedGUIStatus(EnumDSSTransfer.ETraOptionmanagerAccessError);

                return ret;
            }

            //送信用フォルダ設定
            string sendPath = string.Empty;
            try
            {
                // The work folder for edited management copies lies under the user's temp path and
                // is specific to the module. Only TM and DM get their own subfolder.
                string tempFolder = System.IO.Path.GetTempPath();
                sendPath = tempFolder;
                if (myModuleType == ModuleType.DMModule)
                {
                    sendPath = System.IO.Path.Combine(tempFolder, "Minoza\\DM\\SENDFTP_TEMP");
                }
                else if (myModuleType == ModuleType.TMModule)
                {
                    sendPath = System.IO.Path.Combine(tempFolder, "Minoza\\TM\\SENDFTP_TEMP");
                }
                System.IO.Directory.CreateDirectory(sendPath);
            }
            catch (Exception ex)
            {
                LogObject.Error(
                "TransferOperationExec",
                "SendFtpFiles",
                "Exception", ex);

                // A failure to create the work folder is returned as the SendReceive settings
                // error code, with the temporary-folder status for the UI.
                ret = TransferResult.E_Invalid_OptionManager_SendReceive;

                UpdateFailedGUIStatus(EnumDSSTransfer.ETraTemporaryFolderAccessError);

                return ret;
            }

            //送信先に指定されたFTPプロファイルを取得
            List<OptionManagement.CfgMfFTPProfile> targetProfileList = new List<OptionManagement.CfgMfFTPProfile>();
            // Target profiles are collected by name for each requested profile. A name with no
            // configured profile is skipped, and a configured name that appears twice is added
            // twice.
            foreach (FTPProfile ftpProfile in sendItemObject.SendTargetInfo.FTP.Profiles)
            {
                foreach (OptionManagement.CfgMfFTPProfile optionFtpProfile in optionCfgMfFTPProfileList)
                {
                    if (optionFtpProfile.strProfileName == ftpProfile.Name)
                    {
                        targetProfileList.Add(optionFtpProfile);
                    }
                }
            }

            // Each target profile gets its own connection, and all file sets of the item are
            // uploaded once per profile.
            for (int profileIndex = 0; profileIndex < targetProfileList.Count; profileIndex++)
            {
                OptionManagement.CfgMfFTPProfile optionFtpProfile = targetProfileList[profileIndex];
                // The current profile name appears in the error text of any failure reported
                // below.
                _errStatus.ProfileName = optionFtpProfile.strProfileName;

                // FTPサーバへ接続
                UpdateGUIStatus(TransferStatusId.SEND_CONNECTING);

                DSS.FTP.FtpConnect ftpConnectionData = new DSS.FTP.FtpConnect();
                GetFtpServerConfig(optionFtpProfile, ref ftpConnectionData);

                DSS.FTP.RalroVel ftpcomm = new DSS.FTP.RalroVel();
                ftpResult = ftpcomm.Connect(ftpConnectionData);
                // A failed connect ends the whole item, including the profiles not yet tried, and
                // records no sent results.
                if (ftpResult != EnumRALROVELResult.DFTP_SUCCESS)
                {
                    UpdateFailedGUIStatus(ftpResult, ftpcomm.GetLatestLibErrorCode, ftpcomm.GetLatestLibErrorText);

                    DeleteTempManageFolder(sendPath);

                    ret = TransferResult.E_Invalid_Ftp_Connect;

                    LogObject.Error(
                        "TransferOperationExec",
                        "SendFtpFiles",
                        "FTPサーバへのConnectに失敗");

                    return ret;
                }

                try
                {
                    // Progress is reset for each profile: Total becomes the number of file sets in
                    // this item.
                    sendReceiveStatusObject.Clear();
                    sendReceiveStatusObject.Total = sendItemObject.SendItems.Count;

                    foreach (DSS.FileOperationLib.SendItemsSet sendItemSetsObject in sendItemObject.SendItems)
                    {
                        // Cancel is checked between file sets; the connection to the current
                        // profile is still closed by the finally.
                        if (this.SendCancelFlag)
                        {
                            break;
                        }

                        List<SentItemSet> sentArray = new List<SentItemSet>();

                        //アップロード先ディレクトリの決定
                        string uploadDirectory = string.Empty;
                        // DM uploads into the profile's dictation directory. TM chooses the
                        // directory by the source folder of the file: the document FTP folder maps
                        // to the document directory, the dictation FTP folder to the dictation
                        // directory, and any other folder leaves the directory empty.
                        switch (myModuleType)
                        {
                            case ModuleType.DMModule:
                                uploadDirectory = optionFtpProfile.strDirectryForDictation;
                                break;
                            case ModuleType.TMModule:
                                {
                                    DSS.FolderLib.Folder dictationFolder = FileOperation.Instance.Processor.GetFolderFromType(DSS.FileOperationLib.FolderType.DictationFTP);
                                    DSS.FolderLib.Folder documentFolder = FileOperation.Instance.Processor.GetFolderFromType(DSS.FileOperationLib.FolderType.DocumentFTP);
                                    // Folder paths are compared by exact string equality against
                                    // the directory of the body file.
                                    if (documentFolder.TargetPath == System.IO.Path.GetDirectoryName(sendItemSetsObject.SendItem))
                                    {
                                        uploadDirectory = optionFtpProfile.strDirectryForDocument;
                                    }
                                    else if (dictationFolder.TargetPath == System.IO.Path.GetDirectoryName(sendItemSetsObject.SendItem))
                                    {
                                        uploadDirectory = optionFtpProfile.strDirectryForDictation;
                                    }
                                }
                                break;
                            default:
                                // Unknown module: the work folder is removed and the item fails
                                // before anything is uploaded.
                                DeleteTempManageFolder(sendPath);

                                ret = TransferResult.E_Invalid;

                                LogObject.Fatal(
                                    "TransferOperationExec",
                                    "SendFtpFiles",
                                    "MyModuleTypeの値異常");

                                UpdateFailedGUIStatus(EnumDSSTransfer.ETraOptionmanagerAccessError);

                                return ret;
                        }

                        UpdateGUIStatus(TransferStatusId.SEND_SENDING);

                        string strOutTempGUID = null;
                        string strOutTempi_GUID = null;
                        string strOutTempVrD_GUID = null;

                        //管理ファイルを一時フォルダへ出力してアップロード
                        if (tempFileMake && File.Exists(sendItemSetsObject.ManagementFile))
                        {
                            string tempManageFilePath;
                            // With the temporary format, the edited management copy is uploaded
                            // first, so the server has it before the body.
                            if (!CreateTempManageFile(false, sendItemSetsObject, sendPath, out tempManageFilePath, out strOutTempGUID, out strOutTempi_GUID, out strOutTempVrD_GUID))
                            {
                                DeleteTempManageFolder(sendPath);

                                LogObject.Error(
                                    "TransferOperationExec",
                                    "SendFtpFiles",
                                    "管理ファイルの操作に失敗");

                                UpdateFailedGUIStatus(EnumDSSTransfer.ETraOptionmanagerAccessError);

                                return TransferResult.E_Invalid_Ftp_Upload;
                            }

                            // The management copy is uploaded under the dictation GUID, the same
                            // prefix its body gets.
                            ftpResult = UploadFtpFile(ftpcomm, tempManageFilePath, uploadDirectory, strOutTempGUID, tempFileMake);
                            if (ftpResult != EnumRALROVELResult.DFTP_SUCCESS)
                            {
                                NotifyFtpUploadFailure(ftpcomm, ftpResult, sendItemSetsObject, sentArray, sendPath);
                                return TransferResult.E_Invalid_Ftp_Upload;
                            }
                        }
                        else
                        {
                            // Without a management file on disk, the temporary format is switched
                            // off for the rest of this call, because tempFileMake is a local that
                            // is not set back.
                            tempFileMake = false;
                        }

                        //本体
                        ftpResult = UploadFtpFile(ftpcomm, sendItemSetsObject.SendItem, uploadDirectory, strOutTempGUID, tempFileMake);
                        // Body upload. strOutTempGUID is null when the temporary format is off,
                        // and UploadFtpFile does not use it then.
                        if (ftpResult != EnumRALROVELResult.DFTP_SUCCESS)
                        {
                            NotifyFtpUploadFailure(ftpcomm, ftpResult, sendItemSetsObject, sentArray, sendPath);
                            ret = TransferResult.E_Invalid_Ftp_Upload;
                            return ret;
                        }

                        //コメント情報
                        if (File.Exists(sendItemSetsObject.InstructionComment))
                        {
                            // The comment file uses its own GUID from CreateTempManageFile,
                            // matching the name written into the management data.
                            ftpResult = UploadFtpFile(ftpcomm, sendItemSetsObject.InstructionComment, uploadDirectory, strOutTempi_GUID, tempFileMake);
                            if (ftpResult != EnumRALROVELResult.DFTP_SUCCESS)
                            {
                                NotifyFtpUploadFailure(ftpcomm, ftpResult, sendItemSetsObject, sentArray, sendPath);
                                ret = TransferResult.E_Invalid_Ftp_Upload;
                                return ret;
                            }
                        }

                        //音声認識ファイル
                        if (File.Exists(sendItemSetsObject.VoiceRecognizedDocument))
                        {
                            // The recognised document uses its own GUID in the same way.
                            ftpResult = UploadFtpFile(ftpcomm, sendItemSetsObject.VoiceRecognizedDocument, uploadDirectory, strOutTempVrD_GUID, tempFileMake);
                            if (ftpResult != EnumRALROVELResult.DFTP_SUCCESS)
                            {
                                NotifyFtpUploadFailure(ftpcomm, ftpResult, sendItemSetsObject, sentArray, sendPath);
                                ret = TransferResult.E_Invalid_Ftp_Upload;
                                return ret;
                            }
                        }

                        // Counts one file set as done for this profile.
                        sendReceiveStatusObject.Increment();

                        // ステータスバー更新メソッド
                        sendReceiveStatusObject.UpdateProgress();
                        UpdateGUIStatus(TransferStatusId.SEND_SENDING);

                        //最後のプロファイルへの送信が終わった時点で送信結果を格納
                        if (profileIndex + 1 >= targetProfileList.Count)
                        {
                            // Sent results are saved only after the last profile, so an item
                            // counts as sent only when every profile has it. A failure on any
                            // profile is recorded as failed by NotifyFtpUploadFailure.
                            SentItemSet sentSet = new SentItemSet();
                            sentSet.SentItem = sendItemSetsObject;
                            sentSet.sentResult = true;
                            sentArray.Add(sentSet);

                            if (FileOperation.Instance.SaveSentItem(sentArray, SendReceiveMethod.FTP) != ResultCode.SUCCESS)
                            {
                                DeleteTempManageFolder(sendPath);

                                ret = TransferResult.E_Invalid;

                                LogObject.Error(
                                    "TransferOperationExec",
                                    "SendFtpFiles",
                                    "FileOperationのSaveSentItem処理失敗");

                                UpdateFailedGUIStatus(EnumDSSTransfer.ETraOptionmanagerAccessError);

                                return ret;
                            }
                        }
                        // sentArray holds one set at a time and is emptied after each save.
                        sentArray.Clear();
                    }

                    ret = TransferResult.Success;
                }
                catch (Exception e)
                {
                    LogObject.Error(
                        "TransferOperationExec",
                        "SendFtpFiles",
                        "FTP送信時に例外");
                    LogObject.Fatal(
                        "TransferOperationExec",
                        "SendFtpFiles",
                        "FTPのアップロード処理時：",
                        e);

                    // After an exception the loop goes on with the next profile, so ret can still
                    // end as Success if that profile completes.
                    ret = TransferResult.E_Invalid;

                    UpdateFailedGUIStatus(EnumDSSTransfer.ETraExceptionError);
                }
                finally
                {
                    // Disconnect runs after every profile attempt, including the early returns
                    // inside the try.
                    ftpResult = ftpcomm.Disconnect();
                    if (ftpResult != EnumRALROVELResult.DFTP_SUCCESS)
                    {
                        UpdateFailedGUIStatus(ftpResult, ftpcomm.GetLatestLibErrorCode, ftpcomm.GetLatestLibErrorText);

                        LogObject.Error(
                            "TransferOperationExec",
                            "SendFtpFiles",
                            "FTPサーバ接続の切断処理失敗");
                    }

                    if (ftpcomm != null)
                    {
                        ftpcomm = null;
                    }
                }
            }

            // The work folder is removed once, after all profiles have been tried.
            DeleteTempManageFolder(sendPath);

            LogObject.Info(
                "TransferOperationExec",
                "SendFtpFiles",
                "Method_Start");

            return ret;
        }

        /// <summary>
        /// ファイルをFTPアップロードし、一時形式の場合は送信完了名にリネームする
        /// </summary>
        /// <param name="ftpcomm">FTP接続</param>
        /// <param name="localPath">アップロードするファイル</param>
        /// <param name="uploadDirectory">アップロード先ディレクトリ</param>
        /// <param name="guid">ファイル名に付加するGUID</param>
        /// <param name="tempFileMake">GUIDを付加した形式で送信するか</param>
        /// <returns>FTP結果</returns>
        private EnumRALROVELResult UploadFtpFile(DSS.FTP.RalroVel ftpcomm, string localPath, string uploadDirectory, string guid, bool tempFileMake)
        {
            string fileName = System.IO.Path.GetFileName(localPath);
            string uploadName = fileName;
            string completeName = fileName;
            // Temporary format: the file is uploaded as GUID_B_name and then renamed to
            // GUID_C_name. The receive side skips marked files unless their state is C, so a
            // reader never takes a half-uploaded file. For example, guid 'G' and 'a.wav' give
            // 'G_B_a.wav', then 'G_C_a.wav'.
            if (tempFileMake)
            {
                uploadName = guid + "_B_" + fileName;
                completeName = guid + "_C_" + fileName;
            }

            // Backslashes from Path.Combine become '/' for the server path; e.g. 'in' and 'x.wav'
            // give 'in/x.wav', and an empty directory gives just 'x.wav'.
            string uploadPath = System.IO.Path.Combine(uploadDirectory, uploadName).Replace("\\", "/");
            EnumRALROVELResult ftpResult = ftpcomm.Upload(localPath, uploadPath);
            // A failed upload, or the plain format, ends here; the rename follows only a
            // successful temporary upload.
            if (ftpResult != EnumRALROVELResult.DFTP_SUCCESS || !tempFileMake)
            {
                return ftpResult;
            }

            string completePath = System.IO.Path.Combine(uploadDirectory, completeName).Replace("\\", "/");
            // The rename result becomes the upload result, so a failed rename counts as a failed
            // upload.
            return ftpcomm.Rename(uploadPath, completePath);
        }

        /// <summary>
        /// FTPアップロード失敗時の通知と送信結果の格納
        /// </summary>
        private void NotifyFtpUploadFailure(DSS.FTP.RalroVel ftpcomm, EnumRALROVELResult ftpResult, DSS.FileOperationLib.SendItemsSet sendItemSetsObject, List<SentItemSet> sentArray, string sendPath)
        {
            // Reports the library error, records this set as not sent, removes the work folder and
            // logs. The caller still closes the connection in its finally.
            UpdateFailedGUIStatus(ftpResult, ftpcomm.GetLatestLibErrorCode, ftpcomm.GetLatestLibErrorText);

            SentItemSet sentSet = new SentItemSet();
            sentSet.SentItem = sendItemSetsObject;
            sentSet.sentResult = false;
            sentArray.Add(sentSet);

            // A failed save of the failed result is only logged.
            if (FileOperation.Instance.SaveSentItem(sentArray, SendReceiveMethod.FTP) != ResultCode.SUCCESS)
            {
                LogObject.Error(
                    "TransferOperationExec",
                    "SendFtpFiles",
                    "FileOperationのSaveSentItem処理失敗");
            }

            DeleteTempManageFolder(sendPath);

            LogObject.Error(
                "TransferOperationExec",
                "SendFtpFiles",
                "FTPサーバへのファイルのアップロードの処理に失敗");
        }

        /// <summary>
        /// 送信予定ファイル数を取得する
        /// </summary>
        /// <param name="sendItemList"></param>
        /// <returns></returns>
        private int GetSendFileCount(List<DSS.FileOperationLib.SendItem> sendItemList)
        {
            LogObject.Info(
                "TransferOperationExec",
                "GetSendFileCount",
                "Method_Start");

            int iFileCount = 0;

            //送信予定ファイル数を取得
            foreach (DSS.FileOperationLib.SendItem sendItemObject in sendItemList)
            {
                // Items with FTP targets count once per profile: 3 file sets to 2 profiles count
                // 6. Other items count their file sets once.
                if (sendItemObject.SendTargetInfo.FTP != null)
                {
                    iFileCount += (sendItemObject.SendItems.Count * sendItemObject.SendTargetInfo.FTP.Profiles.Count);
                }
                else
                {
                    iFileCount += sendItemObject.SendItems.Count;
                }
            }
            LogObject.Info(
                "TransferOperationExec",
                "GetSendFileCount",
                "Method_Start");

            return iFileCount;
        }

        #endregion

        /// <summary>
        /// Rerun request. StartTransferOperation sets it while a send pass is busy; SendProcess
        /// reads and clears it. It is a plain field written from more than one thread.
        /// </summary>
        private bool _isExecuteSendMore = false;

        # region 受信処理　
        // 受信処理スタートメソッド
        private void ReceiveProcessAuto()
        {
            // Thread entry for Auto receives: first pass, recorded as automatic.
            ReceiveProcess(true, true);
        }
        // 受信処理スタートメソッド
        private void ReceiveProcessManual()
        {
            // Thread entry for manual and timer receives: first pass, recorded as manual.
            ReceiveProcess(true, false);
        }

        /// <summary>
        /// 受信対象取得処理
        /// </summary>
        /// <param name="isExexuteAuto">自動受信かどうか</param>
        private void ReceiveProcess(Boolean isFirst, Boolean isExexuteAuto)
        {
            LogObject.Info(
                "TransferOperationExec",
                "ReceiveProcess",
                "Method_Start");

            // 受信にフラグを立てる
            IsReceiveStatus = true;
            // Busy is set before waiting for the lock. While a send pass holds it, later receive
            // requests are already dropped by StartTransferOperation.
            lock (sendReceiveLock)
            {
                LogObject.Info(
                "TransferOperationExec",
                "ReceiveProcess",
                "lock start");
                IsReceiveStatus = true;
                // Recorded inside the lock, so GetMail reports the automatic or manual mode of
                // this receive pass.
                IsExecAutomatic = isExexuteAuto;
                try
                {
                    TransferResult TransferResult = TransferResult.Error;// 戻り値変数
                    OptionManagement.OptionManager optionManagerObject = this.OptionManagerObject;
                    OptionManagement.CfgWfReceive optionCfgWfReceiveObject = null;

                    // 情報初期化後通知
                    if (isFirst && TransferMode.Recv == this._eSendAndRecv)
                    {
                        // SEND_START is announced only for a pure receive run. In an All run the
                        // send side has already announced it, so errors from the send are not
                        // reset here.
                        UpdateGUIStatus(TransferStatusId.SEND_START);
                    }

                    // WF受信情報取得
                    if (optionManagerObject.GetCfgWfReceive(out optionCfgWfReceiveObject) != OptionManagement.Return.Success)
                    {
                        // A failed read of the receive settings only sets the result code; the
                        // module switch below still runs.
                        TransferResult = TransferResult.E_Invalid_OptionManager_Receive;

                        LogObject.Error(
                            "TransferOperationExec",
                            "ReceiveProcess",
                            "OptionManagerのReceive情報取得処理失敗");


                    }

                    // モジュール種別によって処理を切り分け
                    switch (this.MyModuleType)
                    {
                        // For TM and DM, FTP and mail receiving are each switched on by their own
                        // flag. When both are on, only the mail result is kept for the failure
                        // check.
                        case OptionManagement.ModuleType.TMModule:	// TMモジュールの場合

                            //FTP設定が受信対象になっている場合
                            if (optionCfgWfReceiveObject.uiReceivedDocumentFTP == 1)
                            {
                                // FTP受信
                                TransferResult = this.receiveFTP(optionManagerObject, optionCfgWfReceiveObject);
                            }

                            //Email設定が受信対象になっている場合
                            if (optionCfgWfReceiveObject.uiReceivedDocumentEmail == 1)
                            {
                                LogObject.Debug(
                                    "□□□",
                                    "□□□",
                                    "Email開始(TM)");

                                // Email受信
                                TransferResult = this.receiveMailGetConfig(optionManagerObject, optionCfgWfReceiveObject);

                                LogObject.Debug(
                                    "□□□",
                                    "□□□",
                                    "Email終了");
                            }

                            // Failures are only logged here; the user sees them through the
                            // failure statuses reported inside the receive methods.
                            if (TransferResult != TransferResult.Success)
                            {
                                // 受信に失敗
                                LogObject.Error(
                                    "TransferOperationExec",
                                    "ReceiveProcess",
                                    "受信処理に失敗");

                            }
                            
                            break;
                        case OptionManagement.ModuleType.DMModule:	// DMモジュールの場合

                            //FTP設定が受信対象になっている場合
                            if (optionCfgWfReceiveObject.uiReceivedDocumentFTP == 1)
                            {
                                // FTP受信
                                TransferResult = this.receiveFTP(optionManagerObject, optionCfgWfReceiveObject);
                            }

                            //Email設定が受信対象になっている場合
                            if (optionCfgWfReceiveObject.uiReceivedDocumentEmail == 1)
                            {
                                LogObject.Debug(
                                    "□□□",
                                    "□□□",
                                    "Email開始(DM)");

                                // Email受信
                                TransferResult = this.receiveMailGetConfig(optionManagerObject, optionCfgWfReceiveObject);

                                LogObject.Debug(
                                    "□□□",
                                    "□□□",
                                    "Email終了");
                            }

                            if (TransferResult != TransferResult.Success)
                            {
                                // 受信に失敗
                                LogObject.Error(
                                    "TransferOperationExec",
                                    "ReceiveProcess",
                                    "受信処理に失敗");

                            }
                            break;
                        // SCM has nothing to receive and reports Success.
                        case OptionManagement.ModuleType.SCMModule:

                            TransferResult = TransferResult.Success;

                            break;
                        default:
                            TransferResult = TransferResult.Success;
                            break;
                    }
                }
                catch (Exception e)
                {
                    LogObject.Error(
                        "TransferOperationExec",
                        "ReceiveProcess",
                        "受信処理時に例外");
                    LogObject.Fatal(
                        "TransferOperationExec",
                        "ReceiveProcess",
                        "受信処理時：",
                        e);
                }
                finally
                {
                    // フラグを戻す
                    IsReceiveStatus = false;
                    // The finally clears the busy and cancel flags and sends SEND_END on every
                    // exit, which closes the tray dialog.
                    this.ReceiveCancelFlag = false;
                    // トレイのダイアログを消す
                    UpdateGUIStatus(TransferStatusId.SEND_END);
                }
            }
            //ここからは、Lock外！
            LogObject.Info(
                "TransferOperationExec",
                "ReceiveProcess",
                "Method_Start");
        }

        /// <summary>
        /// FTP受信処理
        /// </summary>
        /// <param name="optionManagerObject">オプション</param>
        /// <returns></returns>
        private TransferResult receiveFTP(OptionManagement.OptionManager optionManagerObject, OptionManagement.CfgWfReceive optionCfgWfReceiveObject)
        {
            LogObject.Info(
                "TransferOperationExec",
                "receiveFTP",
                "Method_Start");

            TransferResult ret = TransferResult.Error;	// 戻り値変数
            // Starts from a non-success result value, so nothing reads as success before an FTP
            // call has returned.
            DSS.FTP.EnumRALROVELResult EnumRALROVELResult = unchecked((EnumRALROVELResult)(-503316272));// FTP結果
            int fileCount = 0;

            // _errStatus is switched to FTP receive mode before SEND_INIT, so the event describes
            // this transfer.
            _errStatus.MailFtp = TransferOperationGuiTxtTank.eMailFtp.ftp;
            _errStatus.SendRecv = TransferOperationGuiTxtTank.eSendRecv.recv;

            // 受信初期化通知
            UpdateGUIStatus(TransferStatusId.SEND_INIT);

            try
            {
                // モジュール種別毎の処理
                if (this.MyModuleType != OptionManagement.ModuleType.TMModule && this.MyModuleType != OptionManagement.ModuleType.DMModule)
                {
                    // Only TM and DM receive by FTP; any other module fails with an exception
                    // status.
                    ret = TransferResult.E_Invalid;

                    LogObject.Error(
                        "TransferOperationExec",
                        "receiveFTP",
                        "MyModuleTypeの値異常");

                    // 受信結果[NG]》終了処理》結果や原因の通知処理
                    UpdateFailedGUIStatus(EnumDSSTransfer.ETraExceptionError);
               
                    return ret;
                }

                //受信用フォルダ設定
                string atchPath = string.Empty;
                try
                {
                    string tempFolder = System.IO.Path.GetTempPath();
                    // atchPath is the module-specific folder where received files wait until
                    // SaveReceiveFile stores them; downloads first go to a separate temp file.
                    atchPath = tempFolder;
                    //受信先フォルダ作成
                    if (myModuleType == ModuleType.DMModule)
                    {
                        atchPath = System.IO.Path.Combine(tempFolder, "Minoza\\DM\\RECVFTP_TEMP");
                    }
                    else if (myModuleType == ModuleType.TMModule)
                    {
                        atchPath = System.IO.Path.Combine(tempFolder, "Minoza\\TM\\RECVFTP_TEMP");
                    }
                    System.IO.Directory.CreateDirectory(atchPath);
                }
                catch (Exception ex)
                {
                    LogObject.Error(
                    "TransferOperationExec",
                    "receiveFTP",
                    "Exception", ex);

                    ret = TransferResult.E_Invalid_OptionManager_SendReceive;

                    // 受信結果[NG]》終了処理》結果や原因の通知処理
                    UpdateFailedGUIStatus(EnumDSSTransfer.ETraTemporaryFolderAccessError);

                    return ret;
                }

                // 受信後ファイルリスト情報
                List<DSS.FileOperationLib.ReceivedFiles> aryRecvData = new List<DSS.FileOperationLib.ReceivedFiles>();

                //FileOperationクラスのインスタンスを生成
                FileOperation fileOperationObject = FileOperation.Instance;

                // オプション管理クラスからFTPプロファイル情報を取得
                ArrayList optionCfgMfFTPProfileList = new ArrayList();
                // Without the FTP profile list the receive fails before any connection is made.
                if (optionManagerObject.GetCfgMfFTPProfileList(out optionCfgMfFTPProfileList) != OptionManagement.Return.Success)
                {
                    ret = TransferResult.E_Invalid_OptionManager_FTPProfileList;

                    LogObject.Error(
                        "TransferOperationExec",
                        "receiveFTP",
                        "OptionManagerのFTPProfileList情報取得処理失敗");

                    // 受信結果[NG]》終了処理》結果や原因の通知処理
                    UpdateFailedGUIStatus(EnumDSSTransfer.ETraOptionmanagerAccessError);

                    return ret;
                }

                // One FTP client object is reused for every profile, connected and disconnected
                // once per profile.
                DSS.FTP.RalroVel ftpcomm = new DSS.FTP.RalroVel();

                // FTPプロファイル毎にFTP受信を実行
                foreach (OptionManagement.CfgMfFTPProfile optionFtpProfile in optionCfgMfFTPProfileList)
                {
                    // Status is reset for every configured profile, including profiles not flagged
                    // for receiving.
                    transferOperationStatus.Clear();
                    sendReceiveStatusObject.Clear();
                    // ループ毎の初期化
                    if (optionFtpProfile.uiProfileUseReceive == 0x1)
                    {
                        // Only profiles flagged for receiving are processed; cancel stops before
                        // the next such profile connects.
                        if (this.ReceiveCancelFlag)
                        {
                            break;
                        }

                        DSS.FTP.FtpConnect ftpConnectionData = new DSS.FTP.FtpConnect();

                        // FTPサーバの接続情報を取得
                        GetFtpServerConfig(optionFtpProfile, ref ftpConnectionData);

                        // FTPサーバへ接続。失敗すると受信は行えない。
                        UpdateGUIStatus(TransferStatusId.SEND_CONNECTING);

                        EnumRALROVELResult = ftpcomm.Connect(ftpConnectionData);

                        // A connect failure ends the whole receive run; the remaining profiles are
                        // not tried.
                        if (EnumRALROVELResult != EnumRALROVELResult.DFTP_SUCCESS)
                        {
                            // 受信通知
                            UpdateFailedGUIStatus(EnumRALROVELResult, ftpcomm.GetLatestLibErrorCode, ftpcomm.GetLatestLibErrorText);

                            ret = TransferResult.E_Invalid_Ftp_Connect;

                            LogObject.Error(
                                "TransferOperationExec",
                                "receiveFTP",
                                "FTPサーバへのConnectに失敗");

                            return ret;
                        }

                        // 受領ファイル履歴に接続先の情報を設定する
                        switch (myModuleType)
                        {
                            case OptionManagement.ModuleType.TMModule:
                                // The received-file history is given the module, directory, port
                                // and server before the listing, so the lookups and additions
                                // below apply to this server.
                                ReceivedFileHistory.ModuleType = ModuleTypes.TM;
                                ReceivedFileHistory.DirectoryName = optionFtpProfile.strDirectryForDictation;
                                break;
                            case OptionManagement.ModuleType.DMModule:
                                ReceivedFileHistory.ModuleType = ModuleTypes.DM;
                                ReceivedFileHistory.DirectoryName = optionFtpProfile.strDirectryForDocument;
                                break;
                        }
                        ReceivedFileHistory.PortNumber = ftpConnectionData.port;
                        ReceivedFileHistory.ServerName = ftpConnectionData.hostName;

                        try
                        {
                            //ファイル受信
                            DSS.FTP.DirFileList dirFile = new DSS.FTP.DirFileList();
                            // TM lists the dictation directory and DM the document directory. The
                            // download and rename paths below use the same directory.
                            switch (myModuleType)
                            {
                                case OptionManagement.ModuleType.TMModule://TMの場合
                                    EnumRALROVELResult = ftpcomm.FileList(optionFtpProfile.strDirectryForDictation, ref dirFile);
                                    if (EnumRALROVELResult != EnumRALROVELResult.DFTP_SUCCESS)
                                    {
                                        // 受信通知
                                        UpdateFailedGUIStatus(EnumRALROVELResult, ftpcomm.GetLatestLibErrorCode, ftpcomm.GetLatestLibErrorText);

                                        ret = TransferResult.E_Invalid_Ftp_FileList;

                                        LogObject.Error(
                                            "TransferOperationExec",
                                            "receiveFTP",
                                            "FTP受信ファイル一覧の取得に失敗");

                                        return ret;
                                    }
                                    // A listing failure ends the run; after a successful listing
                                    // the UI moves to the receiving state.
                                    UpdateGUIStatus(TransferStatusId.SEND_RECEIVING);
                                    break;
                                case OptionManagement.ModuleType.DMModule://DMの場合
                                    EnumRALROVELResult = ftpcomm.FileList(optionFtpProfile.strDirectryForDocument, ref dirFile);
                                    if (EnumRALROVELResult != EnumRALROVELResult.DFTP_SUCCESS)
                                    {
                                        // 受信通知
                                        UpdateFailedGUIStatus(EnumRALROVELResult, ftpcomm.GetLatestLibErrorCode, ftpcomm.GetLatestLibErrorText);

                                        ret = TransferResult.E_Invalid_Ftp_FileList;

                                        LogObject.Error(
                                            "TransferOperationExec",
                                            "receiveFTP",
                                            "FTP受信ファイル一覧の取得に失敗");

                                        return ret;
                                    }
                                    UpdateGUIStatus(TransferStatusId.SEND_RECEIVING);
                                    break;
                            }//switch

                            //受信すべきファイルリストの作成
                            DSS.FTP.DirFileList receiveFiles = new DSS.FTP.DirFileList();

                            // WF受信ドキュメント拡張子情報
                            ArrayList receivedDocumentExtensions = optionCfgWfReceiveObject.cntReceivedDocumentExtensionList;

                            // 受信可能な拡張子に「*.rtf」を付け加える
                            OptionManagement.CfgWfExtension optionCfgWfExtensionObject = new OptionManagement.CfgWfExtension();
                            optionCfgWfExtensionObject.strName = "RTF";
                            optionCfgWfExtensionObject.uiEnable = 1;

                            if (myModuleType == ModuleType.TMModule)
                            {
                                // For TM the RTF entry is added to the extension list taken from
                                // the receive settings object before the filter runs.
                                receivedDocumentExtensions.Add(optionCfgWfExtensionObject);
                            }

                            foreach (DSS.FTP.DirFile file in dirFile)
                            {
                                // Directory entries in the listing are skipped.
                                if (!file.isDirectory)
                                {
                                    string extentionName = string.Empty;   // 受信対象の拡張子(管理ファイルは、拡張子取得方法が異なる)
                                    #region 拡張子を比較して対象か否かを調べる
                                    // For a management file the extension checked is the body's.
                                    // The management extension is cut off and the text after the
                                    // last dot is taken, so 'rec.wav' plus the management
                                    // extension yields 'wav'.
                                    if (file.szFileName.EndsWith(StaticValues.MANAGEMENT_EXTENSION, StringComparison.CurrentCultureIgnoreCase))
                                    {
                                        //管理ファイルは、管理ファイルの拡張子を除いた本体ファイルの拡張子を取得する。
                                        string fileTemp = file.szFileName.Substring(0, file.szFileName.Length - StaticValues.MANAGEMENT_EXTENSION.Length);
                                        int lastPosition = fileTemp.LastIndexOf(".");
                                        //ファイル名と拡張子がある場合
                                        if (lastPosition > 0)
                                        {
                                            // lastPosition > 0 ignores a name whose only dot is
                                            // its first character, such as '.wav', leaving no
                                            // extension.
                                            extentionName = fileTemp.Substring(lastPosition + 1);
                                        }
                                    }
                                    else
                                    {
                                        int lastPosition = file.szFileName.LastIndexOf(".");
                                        //ファイル名と拡張子がある場合
                                        if (lastPosition > 0)
                                        {
                                            extentionName = file.szFileName.Substring(lastPosition + 1);
                                        }
                                    }
                                    #endregion

                                    //拡張子が取得できている場合
                                    if (!string.IsNullOrEmpty(extentionName))
                                    {
                                        //拡張子の先頭が'$'ならば削除
                                        if (extentionName[0] == '$') extentionName = extentionName.Remove(0, 1);

                                        // A leading '$' marks an encrypted copy (see
                                        // DecryptRename), so '$wav' is matched as 'wav'. The first
                                        // enabled setting that matches, ignoring case and with '*'
                                        // trimmed from the setting, accepts the file.
                                        bool isOpen = false;

                                        // 受信拡張子の ON/OFF 有無の確認
                                        foreach (OptionManagement.CfgWfExtension receiveExtension in receivedDocumentExtensions)
                                        {
                                            // 受信対象の場合
                                            if (receiveExtension.uiEnable == 1)
                                            {
                                                // 拡張子の比較は大文字小文字区別しない。（比較情報は拡張子 "*" を排除する）
                                                if (string.Compare(extentionName, receiveExtension.strName.Trim('*'), true) == 0)
                                                {
                                                    isOpen = true;
                                                    break;
                                                }
                                            }
                                        }

                                        // 拡張子：正常の場合
                                        if (isOpen)
                                        {
                                            string strGUID;
                                            string stat;
                                            string strOriginalName;
                                            // AnalyzeFileFormat splits names of the form
                                            // GUID_S_name; any other name comes back with a null
                                            // state and is treated as unmarked.
                                            if (AnalyzeFileFormat(file.szFileName, out strGUID, out stat, out strOriginalName))
                                            {
                                                // [予期せぬ形式のファイルの場合] または
                                                // [通常形式、且つ状態が「未受信」のファイルの場合]
                                                if (string.IsNullOrEmpty(stat))
                                                {
                                                    // ファイル受領履歴確認は日時だけでチェック
                                                    // （ファイル名は別モジュールで変更する場合があるので除外）
                                                    if (ReceivedFileHistory.IsReceived(file.szFileName, file.stFileDate))
                                                    {//ファイルが存在（同じ日付)
                                                        // Unmarked files are skipped when the history
                                                        // already holds this name with the same date, which
                                                        // stops files left on the server from being
                                                        // downloaded again.
                                                        continue;
                                                    }
                                                }
                                                else if (string.Compare(stat, "C", true) != 0)
                                                {//状態がC以外なら受け取らない
                                                    // Marked files are taken only in state C. B (still
                                                    // uploading) and D (already received, set by the
                                                    // rename below) are skipped.
                                                    continue;
                                                }

                                                receiveFiles.Add(file);
                                            }
                                        }
                                    }
                                }
                            }

                            //ファイル受領履歴から古い情報を削除する
                            ReceivedFile[] fileHistory = ReceivedFileHistory.GetFileInformation();
                            // History entries whose name and date are no longer in the listing are
                            // removed, so the history keeps only files still on the server.
                            foreach (ReceivedFile rFile in fileHistory)
                            {
                                bool removeFlg = true;
                                foreach (DSS.FTP.DirFile file in dirFile)
                                {
                                    if (string.Compare(rFile.name, file.szFileName, true) == 0)
                                    {
                                        if (rFile.time.Equals(file.stFileDate))
                                        {
                                            removeFlg = false;
                                        }
                                    }
                                }
                                if (removeFlg)
                                {
                                    ReceivedFileHistory.RemoveReceivedFile(rFile.name, rFile.time);
                                }
                            }

                            sendReceiveStatusObject.Total = receiveFiles.Count;
                            sendReceiveStatusObject.Processing = 0;

                            // ステータスバー更新メソッド
                            sendReceiveStatusObject.UpdateProgress();
                            // Carries a decrypted body's names into the next file, so that a
                            // management file following its body can be renamed to match. Any file
                            // that is not such a pair clears them.
                            string strUseManageName = string.Empty;
                            string strUseDetailName = string.Empty;

                            foreach (DSS.FTP.DirFile file in receiveFiles)
                            {
                                string decryptFileName = string.Empty;
                                if (this.ReceiveCancelFlag)
                                {
                                    break;
                                }

                                //ローカルに保存する際のファイル名（ファイル名に使用できない文字を置き換える）
                                string localFileName = GetLocalFileName(file.szFileName);

                                //受信先情報の取得
                                RoutingFolder optionSelectedFolder;
                                bool isAppliedToRouting = false;
                                // Routing is resolved for every file by profile name, so every
                                // file of one profile goes to the same folder.
                                TransferResult enumTransferResult = this.GetRouting(optionFtpProfile.strProfileName, out optionSelectedFolder, out isAppliedToRouting);

                                // A missing routing folder ends the whole receive run with
                                // E_Invalid_OptionManager_Folder.
                                if (enumTransferResult!=TransferResult.Success || optionSelectedFolder == null)
                                {
                                    ret = TransferResult.E_Invalid_OptionManager_Folder;

                                    LogObject.Error(
                                        "TransferOperationExec",
                                        "receiveFTP",
                                        "GetRouting処理失敗");

                                    // 受信結果[NG]》終了処理》結果や原因の通知処理
                                    UpdateFailedGUIStatus(EnumDSSTransfer.ETraRoutingAccessError);

                                    return ret;
                                }

                                //受信対象ファイルを一時置き場にダウンロード
                                string tempFilePath = TransferOperationFileAccess.GetTempFileName(this.myModuleType, MailFTP.FTP, SendReceiveType.Receive);

                                //ファイルが暗号化されている場合、ダウンロード先のファイルが無暗号時とずれるので、ファイルが存在するフォルダまでの情報を入れ込む
                                DSS.WorkflowLib.MailAttachedFileCrypt maFileCrypt = new MailAttachedFileCrypt();
                                // An .olmenc-type file is downloaded under its own local name in
                                // the receive temp folder instead of a generated temp name.
                                if (maFileCrypt.IsOLMENC(localFileName))
                                {
                                    tempFilePath = System.IO.Path.Combine(TransferOperationPathAccess.GetTempPath(myModuleType, MailFTP.FTP, SendReceiveType.Receive), localFileName);
                                }

                                //ディレクトリ名＋ファイル名でダウンロード。
                                System.Text.StringBuilder storageDorectory = new System.Text.StringBuilder();
                                switch (myModuleType)
                                {
                                    case OptionManagement.ModuleType.TMModule:
                                        storageDorectory.Append(optionFtpProfile.strDirectryForDictation);
                                        break;
                                    case OptionManagement.ModuleType.DMModule:
                                        storageDorectory.Append(optionFtpProfile.strDirectryForDocument);
                                        break;
                                }
                                //受信先ディレクトリの一つ下の階層にある目的のファイルを受信する為に、 "/"追加する。
                                if (storageDorectory.Length <= 0 || storageDorectory[storageDorectory.Length - 1] != '/')
                                {
                                    // Adds '/' unless the directory already ends with one: 'in'
                                    // and 'in/' both give 'in/rec.wav', and an empty directory
                                    // gives '/rec.wav'.
                                    storageDorectory.Append('/');
                                }
                                storageDorectory.Append(file.szFileName);

                                EnumRALROVELResult = ftpcomm.Download(tempFilePath, storageDorectory.ToString());
                                // A download failure ends the run; files already downloaded from
                                // this profile are not passed to SaveReceiveFile.
                                if (EnumRALROVELResult != EnumRALROVELResult.DFTP_SUCCESS)
                                {
                                    // 受信通知
                                    UpdateFailedGUIStatus(EnumRALROVELResult, ftpcomm.GetLatestLibErrorCode, ftpcomm.GetLatestLibErrorText);

                                    ret = TransferResult.E_Invalid_Ftp_Download;

                                    LogObject.Error(
                                        "TransferOperationExec",
                                        "receiveFTP",
                                        "FTPダウンロードに処理に失敗");

                                    return ret;
                                }

                                // ファイル受信成功
                                if (optionFtpProfile.uiDetailDeleteFile == 1)
                                {
                                    // ダウンロードしたファイルを削除する設定がされている場合
                                    EnumRALROVELResult = ftpcomm.Delete(storageDorectory.ToString());
                                    // With delete-after-receive on, the server file is removed
                                    // once it has downloaded; a failed delete ends the run.
                                    if (EnumRALROVELResult != EnumRALROVELResult.DFTP_SUCCESS)
                                    {
                                        // 受信通知
                                        UpdateFailedGUIStatus(EnumRALROVELResult, ftpcomm.GetLatestLibErrorCode, ftpcomm.GetLatestLibErrorText);

                                        ret = TransferResult.E_Invalid_Ftp_Download;

                                        LogObject.Error(
                                            "TransferOperationExec",
                                            "receiveFTP",
                                            "FTPファイル削除処理に例外");

                                        return ret;
                                    }
                                }
                                else
                                {
                                    //受信済みであることがわかるよう、サーバ上のファイル名を変更する。
                                    string strGUID;
                                    string stat;
                                    string strOriginalName;
                                    // Otherwise the server copy is kept and marked as received:
                                    // unmarked files are added to the history, and marked files
                                    // are renamed to GUID_D_name.
                                    if (!AnalyzeFileFormat(file.szFileName, out strGUID, out stat, out strOriginalName))
                                    {
                                        ret = TransferResult.E_Invalid;

                                        LogObject.Error(
                                            "TransferOperationExec",
                                            "receiveFTP",
                                            "ファイル名の解析に失敗");

                                        // 受信結果[NG]》終了処理》結果や原因の通知処理
                                        UpdateFailedGUIStatus(EnumDSSTransfer.ETraAnalyzeFileFormatError);

                                        return ret;
                                    }

                                    // 受領済みのファイルでない場合
                                    if (string.IsNullOrEmpty(stat))
                                    {

                                        // 受領したファイルは、受領ファイル情報に格納する
                                        ReceivedFileHistory.AppendReceivedFile(file.szFileName, file.stFileDate);
                                    }
                                    else
                                    {
                                        // Replace swaps the file name inside the full server path,
                                        // e.g. 'in/G_C_a.wav' becomes 'in/G_D_a.wav', which the
                                        // state filter above skips next time.
                                        string strUseTempName = storageDorectory.ToString().Replace(file.szFileName, strGUID + "_D_" + strOriginalName);
                                        
                                        // リネーム処理
                                        ftpcomm.Rename(storageDorectory.ToString(), strUseTempName);
                                    }
                                }
                                DSS.FileOperationLib.ReceivedFiles receivedFiles = new DSS.FileOperationLib.ReceivedFiles();
                                receivedFiles.receivedFile = Path.Combine(atchPath, localFileName);
                                receivedFiles.receivedMethod = DSS.FileOperationLib.SendReceiveMethod.FTP;
                                receivedFiles.FtpProfile = optionFtpProfile.strProfileName;
                                // Three cases decide the stored file: .olmenc files are decrypted
                                // to a path chosen by the decryptor, DSS-encrypted files are
                                // decrypted to the name without '$', and plain files are moved
                                // into atchPath.
                                if (maFileCrypt.IsOLMENC(Path.Combine(atchPath, localFileName)))
                                {
                                    receivedFiles.encrypted = true;
                                    if (myModuleType == ModuleType.TMModule)
                                    {
                                        //暗号化したものを受け取った際に後で暗号化しない設定を行う
                                        if (isAppliedToRouting)
                                        {
                                            // For TM, when a routing rule matched, a file that
                                            // arrived encrypted is marked NoEncrypt so that it is
                                            // not encrypted again later.
                                            receivedFiles.routingAttribute.EncryptionType = ReplyEncryption.EncryptionPlace.NoEncrypt;
                                        }
                                    }
                                    // When decryption fails, the still-encrypted temp file itself
                                    // is recorded as the received file.
                                    if (Decrypt(ref decryptFileName, tempFilePath, optionSelectedFolder.Password, true) != TransferResult.Success)
                                    {
                                        LogObject.Error("TransferOperationExec", "receiveFTP", "ファイルの復号に失敗");

                                        decryptFileName = tempFilePath;
                                    }
                                    else
                                    {
                                        //パスワードの情報を格納
                                        if (myModuleType == ModuleType.TMModule && receivedFiles.routingAttribute.EncryptionType == ReplyEncryption.EncryptionPlace.NoEncrypt)
                                        {
                                            // The routing folder password is kept only for TM
                                            // files that were marked NoEncrypt.
                                            receivedFiles.routingAttribute.Password = optionSelectedFolder.Password;
                                        }
                                        //元の暗号化済みファイルを消す
                                        TransferOperationFileAccess.Delete(tempFilePath);
                                    }
                                    receivedFiles.receivedFile = decryptFileName;
                                    strUseManageName = string.Empty;
                                    strUseDetailName = string.Empty;
                                }
                                else if (DSS.DssFormat.DssCryptMulti.IsEncrypted(tempFilePath, false))
                                {
                                    receivedFiles.encrypted = true;
                                    if (myModuleType == ModuleType.TMModule)
                                    {
                                        //暗号化したものを受け取った際に後で暗号化しない設定を行う
                                        if (isAppliedToRouting)
                                        {
                                            receivedFiles.routingAttribute.EncryptionType = ReplyEncryption.EncryptionPlace.NoEncrypt;
                                        }
                                    }
                                    // e.g. 'rec.$wav' decrypts to atchPath\rec.wav.
                                    string renameFile = DecryptRename(localFileName);
                                    decryptFileName = System.IO.Path.Combine(atchPath, renameFile);  //復号ファイル
                                    if (Decrypt(ref decryptFileName, tempFilePath, optionSelectedFolder.Password, false) != TransferResult.Success)
                                    {
                                        LogObject.Error("TransferOperationExec", "receiveFTP", "ファイルの復号に失敗");
                                        // When decryption fails, the encrypted file is copied
                                        // unchanged under its local name and the pairing names are
                                        // cleared.
                                        decryptFileName = System.IO.Path.Combine(atchPath, localFileName);  //元ファイル
                                        TransferOperationFileAccess.Copy(tempFilePath, decryptFileName, true);
                                        strUseManageName = string.Empty;
                                        strUseDetailName = string.Empty;
                                    }
                                    else
                                    {
                                        //パスワードの情報を格納
                                        if (myModuleType == ModuleType.TMModule && receivedFiles.routingAttribute.EncryptionType == ReplyEncryption.EncryptionPlace.NoEncrypt)
                                        {
                                            receivedFiles.routingAttribute.Password = optionSelectedFolder.Password;
                                        }
                                        // Remembers the encrypted and decrypted names, so the next
                                        // file, if it is this body's management file, can be
                                        // renamed to match.
                                        strUseManageName = localFileName;
                                        strUseDetailName = renameFile;
                                    }
                                    TransferOperationFileAccess.Delete(tempFilePath);
                                    receivedFiles.receivedFile = decryptFileName;      //ファイルデコード後の保存先格納
                                }
                                else
                                {
                                    receivedFiles.encrypted = false;
                                    bool bManage = file.szFileName.EndsWith(StaticValues.MANAGEMENT_EXTENSION, StringComparison.CurrentCultureIgnoreCase);
                                    // A management file right after a decrypted body, whose local
                                    // name starts with the body's encrypted name, is moved to the
                                    // decrypted name plus the management extension and updated.
                                    // For example, after 'rec.$wav' became 'rec.wav', its
                                    // management file is stored as 'rec.wav' plus the extension.
                                    if (bManage == true && !string.IsNullOrEmpty(strUseManageName) && localFileName.ToLower().IndexOf(strUseManageName.ToLower()) == 0)
                                    {
                                        string strWork = System.IO.Path.Combine(atchPath, strUseDetailName + StaticValues.MANAGEMENT_EXTENSION);
                                        TransferOperationFileAccess.Move(tempFilePath, strWork);

                                        // 復号してリネームしたファイルに合わせて管理ファイルを更新する
                                        UpdateManageFileOfDecrypt(System.IO.Path.Combine(atchPath, strUseDetailName));

                                        receivedFiles.receivedFile = strWork;
                                    }
                                    else
                                    {
                                        // Plain files move from the temp download into atchPath
                                        // under their local name.
                                        TransferOperationFileAccess.Move(tempFilePath, System.IO.Path.Combine(atchPath, localFileName));
                                    }
                                    strUseManageName = string.Empty;
                                    strUseDetailName = string.Empty;
                                }
                                aryRecvData.Add(receivedFiles);

                                // 不要となった一時ファイルを削除する
                                if (System.IO.File.Exists(tempFilePath) && tempFilePath != decryptFileName)
                                {
                                    // The temp download is deleted unless it is itself the
                                    // recorded file after a failed .olmenc decryption.
                                    TransferOperationFileAccess.Delete(tempFilePath);
                                }

                                sendReceiveStatusObject.Increment();

                                // ステータスバー更新メソッド
                                sendReceiveStatusObject.UpdateProgress();
                                // Progress rises by one downloaded file.
                                UpdateGUIStatus(TransferStatusId.SEND_RECEIVING);
                            }//foreach 受信データのループ

                            if (aryRecvData.Count > 0)
                            {
                                // ファイル受信保存
                                string[] strArray;
                                // All files from this profile are stored in one SaveReceiveFile
                                // call. Rejected management files are appended to
                                // _aryFaildManageFileName, which the finally turns into a caution.
                                if (fileOperationObject.SaveReceiveFile(false, aryRecvData, out strArray, ref _aryFaildManageFileName) != ResultCode.SUCCESS)
                                {
                                    aryRecvData.Clear();

                                    ret = TransferResult.E_Invalid;

                                    LogObject.Error(
                                        "TransferOperationExec",
                                        "receiveFTP",
                                        "FileOperationのSaveReceiveFile処理失敗");

                                    // 受信結果[NG]》終了処理》結果や原因の通知処理
                                    UpdateFailedGUIStatus(EnumDSSTransfer.ETraOptionmanagerAccessError);

                                    return ret;
                                }
                                // Counts stored files across profiles; a positive total triggers
                                // FileOperation's notification in the finally.
                                fileCount += strArray.Length;

                                aryRecvData.Clear();

                                // The profile is written back after a successful save; a failed
                                // write is only logged.
                                if (this.OptionManagerObject.SetCfgMfFTPProfile(optionFtpProfile) != OptionManagement.Return.Success)
                                {
                                    LogObject.Error(
                                        "TransferOperationExec",
                                        "receiveFTP",
                                        "FTP受信時に例外");
                                }
                            }

                            //受信が正常終了した場合のみ
                            ret = TransferResult.Success;
                        }
                        catch (Exception e)
                        {
                            LogObject.Error(
                                "TransferOperationExec",
                                "receiveFTP",
                                "FTP受信時に例外");
                            LogObject.Fatal(
                                "TransferOperationExec",
                                "receiveFTP",
                                "FTPファイル受信時：",
                                e);

                            // An exception ends this profile with E_Invalid, and the loop goes on
                            // with the next profile.
                            ret = TransferResult.E_Invalid;

                            // 受信結果[NG]》終了処理》結果や原因の通知処理
                            UpdateFailedGUIStatus(EnumDSSTransfer.ETraExceptionError);
                        }
                        finally
                        {
                            // Disconnect runs after every profile attempt, including the early
                            // returns inside the try.
                            EnumRALROVELResult = ftpcomm.Disconnect();
                            if (EnumRALROVELResult != EnumRALROVELResult.DFTP_SUCCESS)
                            {
                                // 受信通知
                                UpdateFailedGUIStatus(EnumRALROVELResult, ftpcomm.GetLatestLibErrorCode, ftpcomm.GetLatestLibErrorText);

                                LogObject.Error(
                                    "TransferOperationExec",
                                    "receiveFTP",
                                    "FTPサーバ接続の切断処理失敗");

                            }
                        }
                    }
                }
            }
            finally
            {
                // The outer finally runs on every exit. It sends the notification for stored
                // files, the caution for discarded management files, SEND_FINISHED, and then
                // removes the receive temp folder.
                if (0 < fileCount)
                {
                    DSS.FileOperationLib.FileOperation.Instance.ExecuteNotifcation();
                }

                // Discarded management files switch the final state to the caution failure, even
                // when every download succeeded.
                if (0 < _aryFaildManageFileName.Count)
                {
                    // 受信結果[NG]》終了処理》《受信XMLの破棄があった場合のメッセージ（注意を促す）》の状態にもっていく
                    UpdateFailedGUIStatus(EnumDSSTransfer.ETraFailedXMLCaution);
                }

                // 受信終了通知
                UpdateGUIStatus(TransferStatusId.SEND_FINISHED);

                // 一時ディレクトリを削除しておく
                TransferOperationPathAccess.DelTempPath(this.myModuleType, MailFTP.FTP, SendReceiveType.Receive);
            }
            //正常終了
            LogObject.Info(
                "TransferOperationExec",
                "receiveFTP",
                "Method_Start");

            return ret;
        }

        /// <summary>
        /// ファイル名に使用できない文字を置き換えたローカル保存用のファイル名を取得する
        /// </summary>
        /// <param name="fileName">サーバ上のファイル名</param>
        /// <returns>ローカル保存用のファイル名</returns>
        private static string GetLocalFileName(string fileName)
        {
            // Replaces each character that Path.GetInvalidFileNameChars reports with '_', e.g.
            // 'a:b?.wav' becomes 'a_b_.wav'.
            string localName = fileName;
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                localName = localName.Replace(c, '_');
            }
            return localName;
        }

        /// <summary>
        /// ファイル形式を解析する
        /// </summary>
        /// <param name="fileName">解析対象のファイル名情報</param>
        /// <param name="guid">解析結果としてのguid情報</param>
        /// <param name="stat">解析結果としての状態をあらわす情報</param>
        /// <param name="originalName">解析結果としてのオリジナルファイル名情報</param>
        /// <returns>解析の成否に関する情報</returns>
        private bool AnalyzeFileFormat(string fileName, out string guid, out string stat, out string originalName)
        {
            guid = null;	// 解析：GUID情報の初期化
            stat = null;	// 解析：状態の初期化
            originalName = null;	// 解析：オリジナルファイル名情報の初期化
            try
            {
                //「GUID_状態_ファイル名」の形式か判別する
                //guidフォーマット　00000000-0000-0000-0000-000000000000
                if (!System.Text.RegularExpressions.Regex.IsMatch(fileName, @"^[0-9a-fA-F]{8}-[0-9a-fA-F]{4}-[0-9a-fA-F]{4}-[0-9a-fA-F]{4}-[0-9a-fA-F]{12}_[a-zA-Z]{1}_.+"))
                {   //予期せぬ形式のファイル
                    // A name that does not start with a 36-character GUID, '_', one letter and '_'
                    // is accepted as is, with null guid and state.
                    originalName = fileName;
                    return true;
                }
                //GUID
                int pos = 0;
                // The pattern guarantees both underscores, so these cuts succeed:
                // '<guid>_C_rec_1.wav' gives the GUID, state 'C' and original name 'rec_1.wav',
                // keeping any later underscores.
                pos = fileName.IndexOf("_");
                guid = fileName.Substring(0, pos);
                fileName = fileName.Remove(0, pos + 1);
                //状態
                pos = fileName.IndexOf("_");
                stat = fileName.Substring(0, pos);
                fileName = fileName.Remove(0, pos + 1);
                //オリジナルファイル名
                originalName = fileName;

            }
            catch (Exception)
            {
                // Any failure while splitting returns false; callers then skip the file or end the
                // run.
                return false;
            }
            return true;
        }

        /// <summary>
        /// メール受信
        /// </summary>
        /// <returns></returns>
        private TransferResult receiveMailGetConfig(OptionManagement.OptionManager optionManagerObject, OptionManagement.CfgWfReceive optionCfgWfReceiveObject)
        {
            // Mail receiving goes straight to GetMail with the settings it was given.
            return this.GetMail(optionManagerObject, optionCfgWfReceiveObject);
        }

        /// <summary>
        /// 既定のプロファイルでメールサーバへ接続し、メールを受信する
        /// </summary>
        /// <param name="optionManagerObject">オプション</param>
        /// <param name="optionCfgWfReceiveObject">WF受信情報</param>
        /// <returns>処理の成否に関する情報</returns>
        private TransferResult GetMail(OptionManagement.OptionManager optionManagerObject, OptionManagement.CfgWfReceive optionCfgWfReceiveObject)
        {
            LogObject.Info(
                "TransferOperationExec",
                "receiveMailGetConfig",
                "Method_Start");

            OptionManagement.CfgMfEmailProfile optionEmailProfile = null;
            transferOperationStatus.Clear();
            sendReceiveStatusObject.Clear();

            TransferResult ret = TransferResult.Error;	// 戻り値変数
            // Starts from a non-success mail result value, so nothing reads as success before a
            // mail call has returned.
            DSS.Mail.EnumDSSMailResult EnumDSSMailResult = unchecked((EnumDSSMailResult)(-285212665));	// メールエラーの結果

            // _errStatus is switched to mail receive mode, with automatic or manual taken from the
            // flag that ReceiveProcess recorded.
            _errStatus.SendRecv = TransferOperationGuiTxtTank.eSendRecv.recv;
            _errStatus.AutoManual_boolAuto = IsExecAutomatic;
            _errStatus.MailFtp = TransferOperationGuiTxtTank.eMailFtp.mail;
            _errStatus.SendRecv = TransferOperationGuiTxtTank.eSendRecv.recv;

            // 受信初期化通知
            UpdateGUIStatus(TransferStatusId.SEND_INIT);

            try
            {
                // 既定のプロファイル情報取得
                TransferResult profileResult = GetEmailDefaultProfile(optionManagerObject, out optionEmailProfile);
                // Mail receiving uses only the default profile; if none is usable, the run ends
                // with an options error status.
                if (profileResult != TransferResult.Success)
                {
                    ret = GetErrorReturnValue(profileResult);

                    UpdateFailedGUIStatus(EnumDSSTransfer.ETraOptionmanagerAccessError);

                    return ret;
                }

                _errStatus.ProfileName = optionEmailProfile.strProfileName;

                uint serverSave = 1;
                // serverSave starts at 1 (keep mail on the server). Only POP and IMAP profiles
                // take the profile's own setting, and 0 makes receiveMail delete the received
                // mails.
                DSS.Mail.EnumMailType enumMailType = GetConnectMailType(optionEmailProfile, ref serverSave);

                LogObject.Debug("■■■", "□□□", "DSSMaiインスタンス生成開始");
                DSS.Mail.DSSMail mailConnect = new DSS.Mail.DSSMail();
                LogObject.Debug("■■■", "□□□", "DSSMaiインスタンス生成終了");

                try
                {
                    // Eメールサーバの接続情報を取得
                    DSS.Mail.MailConnect mailConnectdata = new DSS.Mail.MailConnect();
                    // Builds the connection for Receive: the incoming host and the POP port and
                    // SSL settings for protocols 1 and 2.
                    GetMailServerConfig(optionEmailProfile, SendReceiveType.Receive, ref mailConnectdata);

                    UpdateGUIStatus(TransferStatusId.SEND_CONNECTING);

                    LogObject.Debug("■■■", "□□□", "mailサーバに接続開始");
                    EnumDSSMailResult = mailConnect.Connect(enumMailType, mailConnectdata);
                    // A connect failure returns E_Invalid_Mail_Connect; the finally still tries to
                    // disconnect.
                    if (EnumDSSMailResult != EnumDSSMailResult.DMAILR_SUCCESS)
                    {
                        UpdateFailedGUIStatus(EnumDSSMailResult, mailConnect.GetLatestLibErrorCode, mailConnect.GetLatestLibErrorText);

                        ret = TransferResult.E_Invalid_Mail_Connect;

                        LogObject.Error(
                            "TransferOperationExec",
                            "receiveMailGetConfig",
                            "メールサーバへのConnectに失敗");

                        return ret;
                    }
                    LogObject.Debug("■■■", "□□□", "mailサーバに接続終了");

                    // 受信リストを取得
                    DSS.Mail.RecvMailParamses recvMailParamsesObject = new DSS.Mail.RecvMailParamses();
                    ret = RecvMailList(mailConnect, optionEmailProfile, ref recvMailParamsesObject);
                    // A cancel while listing is reported with the user-cancel status but returns
                    // Success. Other listing failures report the same status and return
                    // E_Invalid_Mail_RecvList.
                    if (ret != TransferResult.Success)
                    {
                        if (this.ReceiveCancelFlag)
                        {
                            LogObject.Info(
                                "TransferOperationExec",
                                "receiveMailGetConfig",
                                "RecvMailList cansel");

                            ret = TransferResult.Success;

                            UpdateFailedGUIStatus(EnumDSSTransfer.ETraUserCansel);
                        }
                        else
                        {
                            UpdateFailedGUIStatus(EnumDSSTransfer.ETraUserCansel);

                            ret = TransferResult.E_Invalid_Mail_RecvList;

                            LogObject.Error(
                                "TransferOperationExec",
                                "receiveMailGetConfig",
                                "メールサーバからのRecvlistの取得失敗");
                        }
                        return ret;
                    }

                    // An empty list skips receiveMail; the run then ends with SEND_FINISHED and
                    // Success.
                    if (recvMailParamsesObject.Count > 0)
                    {
                        LogObject.Debug("■■■", "□□□", "mailサーバからメール受信開始");
                        TransferResult receiveResult = receiveMail(recvMailParamsesObject, mailConnect, optionCfgWfReceiveObject, optionEmailProfile, serverSave);
                        LogObject.Debug("■■■", "□□□", "mailサーバからメール受信終了");

                        // A failure inside receiveMail is returned as is; receiveMail has already
                        // reported its own status.
                        if (receiveResult != TransferResult.Success)
                        {
                            LogObject.Error(
                                "TransferOperationExec",
                                "receiveMailGetConfig",
                                "receiveMail処理失敗");

                            return receiveResult;
                        }
                    }
                }
                catch (Exception e)
                {
                    LogObject.Error(
                        "TransferOperationExec",
                        "receiveMailGetConfig",
                        "メール受信時に例外");
                    LogObject.Fatal(
                        "TransferOperationExec",
                        "receiveMailGetConfig",
                        "メール受信時：",
                        e);

                    UpdateFailedGUIStatus(EnumDSSTransfer.ETraExceptionError);

                    ret = TransferResult.E_Invalid;
                }
                finally
                {
                    // Disconnect runs on every path once the mail object exists, including the
                    // early returns.
                    EnumDSSMailResult = mailConnect.Disconnect();
                    if (EnumDSSMailResult != EnumDSSMailResult.DMAILR_SUCCESS)
                    {
                        UpdateFailedGUIStatus(EnumDSSMailResult, mailConnect.GetLatestLibErrorCode, mailConnect.GetLatestLibErrorText);

                        LogObject.Error(
                            "TransferOperationExec",
                            "receiveMailGetConfig",
                            "メールサーバ接続の切断処理失敗");
                    }
                }
            }
            finally
            {
                // Discarded management files switch the final state to the caution failure.
                if (0 < _aryFaildManageFileName.Count)
                {
                    // 受信XMLの破棄があった場合のメッセージ（注意を促す）
                    UpdateFailedGUIStatus(EnumDSSTransfer.ETraFailedXMLCaution);
                }

                // 受信終了通知
                UpdateGUIStatus(TransferStatusId.SEND_FINISHED);
            }

            // Reached after normal completion or after a caught exception, and both return
            // Success; the early returns above keep their own codes.
            ret = TransferResult.Success;

            LogObject.Info(
                "TransferOperationExec",
                "receiveMailGetConfig",
                "Method_Start");

            return ret;
        }

        /// <summary>
        /// 受信するフォルダ毎に、前回受信日時以降のメール一覧を取得する
        /// </summary>
        /// <param name="mailConnect">メール接続</param>
        /// <param name="optionEmailProfile">Emailプロファイル情報</param>
        /// <param name="recvMailParamsesObject">受信リスト</param>
        /// <returns>処理の成否に関する情報</returns>
        private TransferResult RecvMailList(DSS.Mail.DSSMail mailConnect, OptionManagement.CfgMfEmailProfile optionEmailProfile, ref DSS.Mail.RecvMailParamses recvMailParamsesObject)
        {
            DateTime lastGetDateTime = DateTime.MinValue;
            if (optionEmailProfile.strLastDateTime != string.Empty)
            {
                LogObject.Info(
                    "TransferOperationExec",
                    "RecvMailList",
                    "LastDate:" + optionEmailProfile.strLastDateTime);

                // An empty last date means MinValue, so every mail is listed. Otherwise the stored
                // text is parsed with the fixed format, and a malformed value throws to the
                // caller's catch.
                lastGetDateTime = DateTime.ParseExact(optionEmailProfile.strLastDateTime, StaticValues.DATETIME_FORMAT, null);
            }

            LogObject.Debug("■■■", "□□□", "受信するフォルダ一覧の取得開始");
            string[] folderList = new string[0];
            // The library supplies the folders to scan; progress counts folders while listing.
            EnumDSSMailResult mailResult = mailConnect.SearchList(ref folderList);
            LogObject.Debug("■■■", "□□□", "受信するフォルダ一覧の取得終了:" + folderList.Length);

            sendReceiveStatusObject.Clear();
            sendReceiveStatusObject.Total = folderList.Length;

            if (mailResult == EnumDSSMailResult.DMAILR_SUCCESS)
            {
                foreach (string folder in folderList)
                {
                    if (this.ReceiveCancelFlag)
                    {
                        break;
                    }

                    LogObject.Debug("■■■", "□□□", "フォルダ毎に指定時以降のメッセージ取得開始:" + folder + ":" + lastGetDateTime);
                    // Recvlist appends each folder's mails newer than the last date to the same
                    // list. Each folder's result replaces mailResult, so the last folder's result
                    // decides success.
                    mailResult = mailConnect.Recvlist(folder, ref recvMailParamsesObject, lastGetDateTime);
                    LogObject.Debug("■■■", "□□□", "フォルダ毎に指定時以降のメッセージ取得終了" + recvMailParamsesObject.Count);

                    sendReceiveStatusObject.Increment();
                    sendReceiveStatusObject.UpdateProgress();
                    UpdateGUIStatus(TransferStatusId.SEND_CONNECTING);
                }
            }

            TransferResult ret;
            // Cancel turns the result into Error, which GetMail reports as a cancel.
            if (this.ReceiveCancelFlag)
            {
                ret = TransferResult.Error;
            }
            else if (mailResult == EnumDSSMailResult.DMAILR_SUCCESS)
            {
                ret = TransferResult.Success;
            }
            else
            {
                ret = TransferResult.Error;
            }
            return ret;
        }

        /// <summary>
        /// 既定のプロファイル取得失敗時の戻り値を取得する
        /// </summary>
        /// <param name="resultGetEmailProfile">既定のプロファイル取得結果</param>
        /// <returns>戻り値</returns>
        private TransferResult GetErrorReturnValue(TransferResult resultGetEmailProfile)
        {
            // Every branch passes the profile error through unchanged; the method's effect is the
            // log entry.
            TransferResult ret = TransferResult.Error;
            if (resultGetEmailProfile == TransferResult.E_Invalid_OptionManager_EmailProfileList)
            {
                ret = resultGetEmailProfile;
            }
            else if (resultGetEmailProfile == TransferResult.E_Invalid_EmptyEmailProfile)
            {
                ret = resultGetEmailProfile;
            }
            else if (resultGetEmailProfile == TransferResult.E_Invalid_EmptyDefaultEmailProfile)
            {
                ret = resultGetEmailProfile;
            }
            else
            {
                ret = resultGetEmailProfile;
            }

            LogObject.Error(
                "TransferOperationExec",
                "receiveMailGetConfig",
                "GetEmailDefaultProfile処理失敗");

            return ret;
        }

        /// <summary>
        /// 受信時の接続種別を取得する
        /// </summary>
        /// <param name="optionEmailProfile">Emailプロファイル情報</param>
        /// <param name="serverSave">サーバにメールを残すか</param>
        /// <returns>接続種別</returns>
        private static DSS.Mail.EnumMailType GetConnectMailType(OptionManagement.CfgMfEmailProfile optionEmailProfile, ref uint serverSave)
        {
            DSS.Mail.EnumMailType enumMailType = DSS.Mail.EnumMailType.DMAILTYPE_NOT;

            // For receiving, 1 is POP and 2 is IMAP, while the send path maps both to SMTP. Only
            // these two read the keep-on-server setting.
            switch (optionEmailProfile.uiProtocol)
            {
                case 1:
                    enumMailType = DSS.Mail.EnumMailType.DMAILTYPE_POP;
                    serverSave = optionEmailProfile.clsDetail.uiDeliveryServerSave;
                    break;
                case 2:
                    enumMailType = DSS.Mail.EnumMailType.DMAILTYPE_IMAP;
                    serverSave = optionEmailProfile.clsDetail.uiDeliveryServerSave;
                    break;
                case 5:
                    enumMailType = DSS.Mail.EnumMailType.DMAILTYPE_NOTES;
                    break;
                case 6:
                    enumMailType = DSS.Mail.EnumMailType.DMAILTYPE_OTHOOK;
                    break;
                case 3:
                    enumMailType = DSS.Mail.EnumMailType.DMAILTYPE_MAPI;
                    break;
                case 4:
                    enumMailType = DSS.Mail.EnumMailType.DMAILTYPE_IMAP4;
                    break;
            }
            return enumMailType;
        }

        /// <summary>
        /// 受信リストを日付順に並び替え
        /// </summary>
        /// <param name="recvMailParamsesObject">未整列のメール情報</param>
        /// <returns>受信リスト</returns>
        private List<DSS.Mail.RecvMailParams> MailListSort(DSS.Mail.RecvMailParamses recvMailParamsesObject)
        {
            // Insertion sort by date, oldest first. Each mail goes in front of the first entry
            // with a later date, so equal dates keep their order; e.g. dates 5, 3, 5 give 3, then
            // the first 5, then the second 5.
            List<DSS.Mail.RecvMailParams> retwk = new List<DSS.Mail.RecvMailParams>(recvMailParamsesObject.Count);

            retwk.Capacity = recvMailParamsesObject.Count;

            foreach (DSS.Mail.RecvMailParams t in recvMailParamsesObject)
            {
                int i = 0;
                for (; i < retwk.Count; i++)
                {
                    if (retwk[i].date > t.date)
                    {
                        break;
                    }
                }
                retwk.Insert(i, t);
            }
            return retwk;
        }


        /// <summary>
        /// メール受信処理
        /// </summary>
        /// <param name="recvMailParamsesObject">メールの受信リスト情報</param>
        /// <param name="mailConnect">メール接続</param>
        /// <returns>処理の成否に関する情報</returns>
        private TransferResult receiveMail(DSS.Mail.RecvMailParamses recvMailParamsesObject, DSS.Mail.DSSMail mailConnect, OptionManagement.CfgWfReceive optionCfgWfReceiveObject,
            OptionManagement.CfgMfEmailProfile optionEmailProfile, uint serverSave)
        {
            LogObject.Info(
                "TransferOperationExec",
                "receiveMail",
                "Method_Start");

            TransferResult ret = TransferResult.Error;	// 戻り値変数
            DSS.Mail.EnumDSSMailResult EnumDSSMailResult = unchecked((EnumDSSMailResult)(-285212665));	// メールエラーの結果
            DSS.Mail.RecvMailParams mailOne = null;
            int iRcvFileCount = 0;
            try
            {
                // Only TM and DM receive mail; any other module fails with an exception status.
                if (this.MyModuleType != OptionManagement.ModuleType.TMModule && this.MyModuleType != OptionManagement.ModuleType.DMModule)
                {
                    ret = TransferResult.E_Invalid;

                    LogObject.Fatal(
                        "TransferOperationExec",
                        "receiveMail",
                        "MyModuleTypeの値異常");

                    // 受信結果[NG]》終了処理》結果や原因の通知処理
                    UpdateFailedGUIStatus(EnumDSSTransfer.ETraExceptionError);

                    return ret;
                }

                // One RecvMailFile object is reused for every attachment, with its path and name
                // set before each download.
                DSS.Mail.RecvMailFile recvMailFileObject = new DSS.Mail.RecvMailFile();

                // 受信ステータスバー表示
                UpdateGUIStatus(TransferStatusId.SEND_RECEIVING);

                string strOriginalName = string.Empty;

                FileOperation fileOperationObject = FileOperation.Instance;

                List<DSS.FileOperationLib.ReceivedFiles> aryRecvData = new List<DSS.FileOperationLib.ReceivedFiles>();

                TransferResult transferResult = TransferResult.Error;
                DSS.WorkflowLib.MailAttachedFileCrypt maFileCrypt = new DSS.WorkflowLib.MailAttachedFileCrypt();


                // Progress counts mails, not attachments.
                sendReceiveStatusObject.Total = recvMailParamsesObject.Count;
                sendReceiveStatusObject.Processing = 0;
                sendReceiveStatusObject.UpdateProgress();
                UpdateGUIStatus(TransferStatusId.SEND_RECEIVING);

                //受信後にサーバーから削除するメール
                List<DSS.Mail.RecvMailParams> listRecvMailParams = new List<DSS.Mail.RecvMailParams>();

                // Mails are processed oldest first, so the saved last date moves forward in order.
                List<DSS.Mail.RecvMailParams> retlist = MailListSort(recvMailParamsesObject);
                
                // The last date is read again from the profile. It rises to the newest processed
                // mail and is saved after every mail.
                DateTime lastGetDateTime = DateTime.MinValue;
                if (optionEmailProfile.strLastDateTime != string.Empty)
                {
                    LogObject.Info(
                        "TransferOperationExec",
                        "receiveMail",
                        "LastDate:" + optionEmailProfile.strLastDateTime);

                    lastGetDateTime = DateTime.ParseExact(optionEmailProfile.strLastDateTime, StaticValues.DATETIME_FORMAT, null);
                }

                foreach (DSS.Mail.RecvMailParams rmp in retlist)
                {
                    // Cancel stops only at a mail whose date differs from the stored last date;
                    // mails with exactly that date are still processed.
                    if (this.ReceiveCancelFlag && lastGetDateTime != rmp.date)
                    {
                        break;
                    }

                    //同じメールを過去3回以上受信しているか確認する
                    uint _iCount = GetMailRecvListDataCount(rmp, optionEmailProfile.uiProfileId);
                    // A mail seen 3 or more times before raises a warning. OK records it as
                    // received, moves the last date forward and skips it; Cancel lets it be
                    // received again.
                    if( 3<=_iCount)
                    {
                        // A hidden TopMost form is used as the owner, which keeps the message box
                        // on top while it is shown from this worker thread.
                        System.Windows.Forms.Form form = new System.Windows.Forms.Form();
                        form.Hide();

                        form.TopMost = true;
                        // Message text and caption come from the glossary by id; the text is
                        // formatted with the sender name, date and subject.
                        string strMessage = Glossary.GetString(3334);
                        string outMessage = string.Format(
                            strMessage,
                            rmp.From.Name,
                            rmp.date,
                            rmp.subject
                            );

                        DialogResult result = MessageBox.Show(form, outMessage, Glossary.GetString(2784), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                        form.Dispose();

                        form = null;

                        if (System.Windows.Forms.DialogResult.OK == result)
                        {
                            //受信済みのメールとして情報を格納する
                            UpdateMailRecvListFile(true, rmp, optionEmailProfile.uiProfileId);

                            //メールの最終受信日時
                            if (lastGetDateTime < rmp.date)	// 日時の設定
                            {
                                lastGetDateTime = rmp.date;
                            }


                            //メールの最終受信日時
                            string strMailDate = lastGetDateTime.ToString(StaticValues.DATETIME_FORMAT);
                            optionEmailProfile.strLastDateTime = strMailDate;
                            if (optionManagerObject.SetCfgMfEmailProfile(optionEmailProfile) != OptionManagement.Return.Success)
                            {
                                LogObject.Error(
                                "TransferOperationExec",
                                    "receiveMailGetConfig",
                                    "OptionManagerのEmailProfile情報更新処理失敗");
                            }

                            continue;
                        }

                    }


                    // 一時ファイル保存先としてのアウトフォルダ
                    string attachPath = TransferOperationPathAccess.GetTempPath(this.myModuleType, MailFTP.Mail, SendReceiveType.Receive);


                    // Remembers the last mail taken into processing; the finally records it, with
                    // the outcome, in the received-mail list.
                    mailOne = rmp;

                    aryRecvData.Clear();

                    string tempFilePath = string.Empty;

                    List<string> keyFileList = new List<string>();
                    foreach (string i in rmp.Files)
                    {
                        keyFileList.Add(i);
                    }

                    // Attachment names are sorted, so a body comes just before its management file
                    // (the same name plus an extension), which the decrypt pairing below relies
                    // on.
                    keyFileList.Sort();

                    string strUseManageName = string.Empty;
                    string strUseDetailName = string.Empty;
                    // Each mail starts with Success; a failure below returns from the method.
                    ret = TransferResult.Success;
                    foreach (string var in keyFileList)
                    {
                        bool isManageFile = false;
                        string filepath = var;
                        //ファイル名変換ここから
                        try
                        {
                            //ファイル名に使用できない文字を置き換える「'<' '>' ':' '"' '/' '\' '|' '?' '*'」
                            char[] invalidFile = Path.GetInvalidFileNameChars();
                            foreach (char c in invalidFile)
                            {
                                filepath = filepath.Replace(c, '_');
                            }

                            //保存先フォルダのパスとファイル名の長さが上限を超える場合、ファイル名を切り詰める
                            string baseName = Path.GetFileNameWithoutExtension(filepath);
                            // Keeps folder path plus base name within 249 characters. With a
                            // 200-character folder and a 60-character base name, the base name is
                            // cut to 49 characters and the extension is kept.
                            if (249 < baseName.Length + attachPath.Length)
                            {
                                int newLength = 249 - attachPath.Length;
                                filepath = baseName.Substring(0, newLength) + Path.GetExtension(filepath);
                            }
                        }
                        catch (Exception e)
                        {
                            // A failure here is only logged, and the name as converted so far is
                            // used.
                            LogObject.Error(
                                "TransferOperationExec",
                                "receiveMail",
                                "ファイル名変換失敗",
                                e);
                        }
                        //ファイル名変換ここまで

                        //ダウンロード先（受信メール格納先）のパスをtempFilePathが指し示している
                        if (maFileCrypt.IsOLMENC(filepath))
                        {
                            //ファイルが暗号化されている場合、ダウンロード先のファイルが無暗号時とずれるので、ファイルが存在するフォルダまでの情報を入れ込む
                            tempFilePath = System.IO.Path.Combine(attachPath, filepath);
                        }
                        else
                        {
                            // Other attachments download to a generated temp name; .olmenc
                            // attachments use their converted name in attachPath.
                            tempFilePath = TransferOperationFileAccess.GetTempFileName(this.myModuleType, MailFTP.Mail, SendReceiveType.Receive);
                        }

                        switch (myModuleType)
                        {
                            case OptionManagement.ModuleType.DMModule:
                            case OptionManagement.ModuleType.TMModule:
                                // If tempFilePath is rooted, Path.Combine returns it unchanged, so
                                // FilePath is the download target in both cases.
                                recvMailFileObject.FilePath = System.IO.Path.Combine(attachPath, tempFilePath);
                                // The library is given the original attachment name, not the
                                // converted one.
                                recvMailFileObject.FileName = var;
                                break;
                        }
                        if (filepath.EndsWith(StaticValues.MANAGEMENT_EXTENSION, StringComparison.CurrentCultureIgnoreCase))
                        {
                            // For a management file the extension test uses the body name, i.e.
                            // the name without the management extension.
                            strOriginalName = filepath.Substring(0, filepath.Length - StaticValues.MANAGEMENT_EXTENSION.Length);
                            isManageFile = true;
                        }
                        else
                        {
                            strOriginalName = filepath;
                        }

                        //受信ドキュメント拡張子を参照
                        ArrayList receiveoption = optionCfgWfReceiveObject.cntReceivedDocumentExtensionList;

                        // 受信可能な拡張子に「*.rtf」を付け加える
                        OptionManagement.CfgWfExtension optionCfgWfExtensionObject = new OptionManagement.CfgWfExtension();
                        optionCfgWfExtensionObject.strName = "RTF";
                        optionCfgWfExtensionObject.uiEnable = 1;
                        // Inside the attachment loop, so for TM the RTF entry is added to the
                        // settings list once per attachment.
                        if (myModuleType == ModuleType.TMModule)
                        {
                            receiveoption.Add(optionCfgWfExtensionObject);
                        }
                        bool isOpen = false;
                        foreach (OptionManagement.CfgWfExtension tmpExtension in receiveoption)
                        {
                            // Unlike the FTP path, this test is EndsWith on the whole name, and
                            // the first setting whose text matches decides: a disabled match ends
                            // the search without accepting the file.
                            if (strOriginalName.EndsWith(tmpExtension.strName.Trim('*'), StringComparison.CurrentCultureIgnoreCase))
                            {
                                if (tmpExtension.uiEnable != 1)
                                {
                                    break;
                                }
                                isOpen = true;
                                break;
                            }
                        }
                        if (isOpen)
                        {
                            LogObject.Debug(
                                "■■■",
                                "■■■",
                                "ファイル受信開始",
                                recvMailFileObject.FileName);

                            // メール受領後のファイル格納場所
                            EnumDSSMailResult = mailConnect.Recvfile(rmp, recvMailFileObject);
                            // A download failure returns from the method. Mails handled before
                            // keep their saved files, and their last date has already been stored.
                            if (EnumDSSMailResult != EnumDSSMailResult.DMAILR_SUCCESS)
                            {
                                UpdateFailedGUIStatus(EnumDSSMailResult, mailConnect.GetLatestLibErrorCode, mailConnect.GetLatestLibErrorText);
                                ret = TransferResult.E_Invalid_Mail_RecvFile;

                                LogObject.Error(
                                    "TransferOperationExec",
                                    "receiveMail",
                                    "メールサーバからのRecvlistの取得失敗");

                                return ret;
                            }

                            LogObject.Debug(
                                "■■■",
                                "■■■",
                                "ファイル受信終了");

                            bool isAppliedToRouting = false;
                            RoutingFolder OptionSelectedFolder = null;
                            //受信先情報の取得
                            transferResult = GetRouting(rmp.From.Address, out OptionSelectedFolder, out isAppliedToRouting);

                            // Routing uses the sender's address; without a destination folder the
                            // run ends with E_Invalid_OptionManager_Folder.
                            if (transferResult != TransferResult.Success || OptionSelectedFolder == null)
                            {
                                ret = TransferResult.E_Invalid_OptionManager_Folder;

                                LogObject.Error(
                                    "TransferOperationExec",
                                    "receiveMail",
                                    "GetRouting処理失敗");

                                // 受信結果[NG]》終了処理》結果や原因の通知処理
                                UpdateFailedGUIStatus(EnumDSSTransfer.ETraRoutingAccessError);

                                return ret;
                            }

                            //格納する受領後ファイルの情報を生成
                            DSS.FileOperationLib.ReceivedFiles receivedFiles = new DSS.FileOperationLib.ReceivedFiles();
                            // Sender, cc, to, subject and body travel with each stored file;
                            // trailing NUL characters are trimmed from the body.
                            receivedFiles.receivedFile = System.IO.Path.Combine(attachPath, filepath);
                            receivedFiles.receivedMethod = DSS.FileOperationLib.SendReceiveMethod.EMail;
                            receivedFiles.mailFrom = rmp.From.Address;

                            DSS.Mail.MailAddresses multiccList = rmp.cc;
                            List<string> ccListResult = new List<string>();
                            foreach (DSS.Mail.MailAddress mailCC in multiccList)
                            {
                                ccListResult.Add(mailCC.Address);
                            }
                            receivedFiles.MailCc = ccListResult;
                            receivedFiles.mailSubject = rmp.subject.ToString();
                            receivedFiles.mailBody = rmp.text.TrimEnd('\0');
                            DSS.Mail.MailAddresses multiToList = rmp.to;
                            List<string> toListResult = new List<string>();
                            foreach (DSS.Mail.MailAddress mailTO in multiToList)
                            {
                                toListResult.Add(mailTO.Address);

                            }
                            receivedFiles.MailTo = toListResult;
                            string decryptFileName = string.Empty;
                            // ファイルが .olmenc 形式
                            if (maFileCrypt.IsOLMENC(System.IO.Path.Combine(attachPath, filepath)))
                            {
                                // Same three cases as on the FTP path: .olmenc, DSS-encrypted and
                                // plain.
                                receivedFiles.encrypted = true;
                                if (myModuleType == ModuleType.TMModule)
                                {
                                    //暗号化したものを受け取った際に後で暗号化しない設定を行う
                                    if (isAppliedToRouting)
                                    {
                                        receivedFiles.routingAttribute.EncryptionType = ReplyEncryption.EncryptionPlace.NoEncrypt;
                                    }
                                }
                                // 当該ファイルを解読する。また、解読ファイルのフルパスを取得できる。
                                if (Decrypt(ref decryptFileName, tempFilePath, OptionSelectedFolder.Password, true) != TransferResult.Success)
                                {
                                    LogObject.Error("TransferOperationExec", "receiveMail", "ファイルの復号に失敗");

                                    // When decryption fails, the still-encrypted download is
                                    // recorded as the received file.
                                    decryptFileName = tempFilePath;
                                }
                                else
                                {
                                    if (myModuleType == ModuleType.TMModule
                                        && receivedFiles.routingAttribute.EncryptionType == ReplyEncryption.EncryptionPlace.NoEncrypt)
                                    {
                                        //パスワードの情報を格納
                                        receivedFiles.routingAttribute.Password = OptionSelectedFolder.Password;
                                    }
                                    //元ファイルを消す
                                    TransferOperationFileAccess.Delete(tempFilePath);
                                }
                                receivedFiles.receivedFile = decryptFileName;
                                strUseManageName = string.Empty;
                                strUseDetailName = string.Empty;
                            }
                            //ファイルが暗号化されている場合
                            else if (DSS.DssFormat.DssCryptMulti.IsEncrypted(tempFilePath, false))
                            {
                                receivedFiles.encrypted = true;
                                if (myModuleType == ModuleType.TMModule)
                                {
                                    //暗号化したものを受け取った際に後で暗号化しない設定を行う
                                    if (isAppliedToRouting)
                                    {
                                        receivedFiles.routingAttribute.EncryptionType = ReplyEncryption.EncryptionPlace.NoEncrypt;
                                    }
                                }
                                // e.g. 'rec.$wav' decrypts to attachPath\rec.wav.
                                string renameFile = DecryptRename(filepath);
                                decryptFileName = System.IO.Path.Combine(attachPath, renameFile); //復号ファイル
                                // 当該ファイルを解読する。また、解読ファイルのフルパスを取得できる。
                                if (Decrypt(ref decryptFileName, tempFilePath, OptionSelectedFolder.Password, false) != TransferResult.Success)
                                {
                                    LogObject.Error("TransferOperationExec", "receiveMail", "ファイルの復号に失敗");
                                    decryptFileName = System.IO.Path.Combine(attachPath, filepath);    //元ファイル
                                    TransferOperationFileAccess.Copy(tempFilePath, decryptFileName, true);
                                    strUseManageName = string.Empty;
                                    strUseDetailName = string.Empty;
                                }
                                else
                                {
                                    if (myModuleType == ModuleType.TMModule
                                        && receivedFiles.routingAttribute.EncryptionType == ReplyEncryption.EncryptionPlace.NoEncrypt)
                                    {
                                        //パスワードの情報を格納
                                        receivedFiles.routingAttribute.Password = OptionSelectedFolder.Password;
                                    }
                                    // Remembers the encrypted and decrypted names so that the
                                    // sorted management file that follows can be matched and
                                    // renamed.
                                    strUseManageName = filepath;
                                    strUseDetailName = renameFile;
                                }
                                TransferOperationFileAccess.Delete(tempFilePath);
                                receivedFiles.receivedFile = decryptFileName;
                            }
                            else
                            {
                                receivedFiles.encrypted = false;
                                // A management file that follows its decrypted body is stored
                                // under the decrypted name and updated to point at it.
                                if (isManageFile && !string.IsNullOrEmpty(strUseManageName) && filepath.ToLower().IndexOf(strUseManageName.ToLower()) == 0)
                                {

                                    string strWork = System.IO.Path.Combine(attachPath, strUseDetailName + StaticValues.MANAGEMENT_EXTENSION);
                                    TransferOperationFileAccess.Move(tempFilePath, strWork);
                                    // 管理ファイルを、復号してリネームしたファイルに合わせる。
                                    UpdateManageFileOfDecrypt(System.IO.Path.Combine(attachPath, strUseDetailName));

                                    receivedFiles.receivedFile = strWork;
                                }
                                else
                                {
                                    TransferOperationFileAccess.Move(tempFilePath, System.IO.Path.Combine(attachPath, filepath));
                                }
                                strUseManageName = string.Empty;
                                strUseDetailName = string.Empty;
                            }
                            aryRecvData.Add(receivedFiles);

                            // 不要となった一時ファイルを削除する
                            if (System.IO.File.Exists(tempFilePath) && tempFilePath != decryptFileName)
                            {
                                // The temp download is deleted unless it is itself the recorded
                                // file.
                                TransferOperationFileAccess.Delete(tempFilePath);
                            }

                        }
                    }


                    if (aryRecvData.Count > 0)
                    {
                        // ファイル受信保存（ファイルの格納）
                        string[] strArray;
                        // All files of one mail are saved together; the first argument tells
                        // SaveReceiveFile they came by mail.
                        if (fileOperationObject.SaveReceiveFile(true, aryRecvData, out strArray, ref _aryFaildManageFileName) != ResultCode.SUCCESS)
                        {
                            aryRecvData.Clear();

                            ret = TransferResult.E_Invalid;

                            LogObject.Error(
                                "TransferOperationExec",
                                "receiveMail",
                                "FileOperationのSaveReceiveFile処理失敗");

                            // 受信結果[NG]》終了処理》結果や原因の通知処理
                            UpdateFailedGUIStatus(EnumDSSTransfer.ETraOptionmanagerAccessError);

                            return ret;
                        }
                        iRcvFileCount += strArray.Length;

                        aryRecvData.Clear();

                        // With serverSave at 0, the mail is queued for deletion only after its
                        // files were stored.
                        if (serverSave == 0)
                        {
                            listRecvMailParams.Add(rmp);
                        }

                        // The last date moves forward only for mails whose files were stored.
                        if (lastGetDateTime < rmp.date)	// 日時の設定
                        {
                            lastGetDateTime = rmp.date;
                        }

                    }

                    sendReceiveStatusObject.Increment();

                    // ステータスバー更新
                    sendReceiveStatusObject.UpdateProgress();
                    UpdateGUIStatus(TransferStatusId.SEND_RECEIVING);


                    System.String strDate = lastGetDateTime.ToString(StaticValues.DATETIME_FORMAT);
                    // The last date is saved after every mail, so an interrupted run resumes from
                    // the newest stored mail.
                    optionEmailProfile.strLastDateTime = strDate;
                    if (optionManagerObject.SetCfgMfEmailProfile(optionEmailProfile) != OptionManagement.Return.Success)
                    {
                        LogObject.Error(
                        "TransferOperationExec",
                            "receiveMailGetConfig",
                            "OptionManagerのEmailProfile情報更新処理失敗");
                        continue;
                    }
                }
                //ここからサーバー上のメールの削除
                if (serverSave == 0)
                {
                    // Queued mails are keyed by server message id, which sorts them ascending.
                    // Mails without a valid id (0 or less) are logged and left on the server.
                    SortedDictionary<int, DSS.Mail.RecvMailParams> mailParamDictionary = new SortedDictionary<int, DSS.Mail.RecvMailParams>();

                    //メールを受領出来たら、使用済みメールの属性を取得し、ソートします。
                    for (int i = 0; i < listRecvMailParams.Count; i++)
                    {
                        DSS.Mail.RecvMailParams rmps = listRecvMailParams[i];
                        int mid = 0;
                        EnumDSSMailResult getMsgId = mailConnect.GetMessageId(rmps, ref mid);

                        if (getMsgId != EnumDSSMailResult.DMAILR_SUCCESS || mid <= 0)
                        {
                            LogObject.Error(
                                "TransferOperationExec",
                                "receiveMail",
                                "メールサーバのメール削除処理失敗");
                        }
                        else
                        {
                            mailParamDictionary.Add(mid, rmps);
                        }
                    }

                    //ソート結果を配列に格納します
                    int totals = mailParamDictionary.Keys.Count;
                    int[] keys = new int[totals];
                    mailParamDictionary.Keys.CopyTo(keys, 0);

                    List<DSS.Mail.RecvMailParams> setLists = new List<DSS.Mail.RecvMailParams>();

                    for (int i = 0; i < totals; i++)
                    {
                        int value = keys[i];
                        setLists.Add(mailParamDictionary[value]);
                    }
                    //ソート結果（Mail内部ID）に従ってメールを削除します。
                    for (int i = setLists.Count - 1; i >= 0; i--)
                    {
                        // Deletes from the highest message id down to the lowest. A failed delete
                        // is logged and the loop continues.
                        DSS.Mail.RecvMailParams setTempList = setLists[i];
                        EnumDSSMailResult DelRescult = mailConnect.Deletemail(setTempList);
                        if (DelRescult != EnumDSSMailResult.DMAILR_SUCCESS)
                        {
                            LogObject.Error(
                                "TransferOperationExec",
                                "receiveMail",
                                "メールサーバのメール削除処理失敗");
                        }

                        LogObject.Info(
                                "TransferOperationExec",
                                "receiveMail",
                                "Deleted Mail " + setTempList.nMessageID);

                    }
                }


                //正常終了
                ret = TransferResult.Success;

                LogObject.Info(
                    "TransferOperationExec",
                    "receiveMail",
                    "Method_Start");
            }
            finally
            {
                // Runs on every exit: it sends the notification for stored files, removes the mail
                // temp folder and records the last mail's outcome. mailOne is null when no mail
                // was processed.
                if (0 < iRcvFileCount)
                {
                    DSS.FileOperationLib.FileOperation.Instance.ExecuteNotifcation();
                }

                TransferOperationPathAccess.DelTempPath(this.myModuleType, MailFTP.Mail, SendReceiveType.Receive);
                UpdateMailRecvListFile((ret == TransferResult.Success), mailOne, optionEmailProfile.uiProfileId);
            }

            return ret;
        }

        #endregion
        #endregion

        #region 使用済みメール情報格納
        /// <summary>
        /// 使用したメールの情報を格納する
        /// </summary>
        /// <param name="isTrue">受信できたか否か</param>
        /// <param name="mailOne">RecvMailParams情報</param>
        private void UpdateMailRecvListFile(bool isTrue, DSS.Mail.RecvMailParams mailOne, uint uiProfileId)
        {
            // Stores the outcome for this mail under the profile id; GetMailRecvListDataCount
            // reads the count back to drive the repeated-receive warning.
            MailRecvListFile mailRecvList = new MailRecvListFile();
            mailRecvList.SetLastMail(uiProfileId, isTrue, mailOne);
        }

        /// <summary>
        /// プロファイルから情報取得
        /// </summary>
        private uint GetMailRecvListDataCount(DSS.Mail.RecvMailParams mailOne, uint uiProfileId)
        {
            // How often this mail has been recorded for the profile; receiveMail warns at 3 or
            // more.
            MailRecvListFile mailRecvList = new MailRecvListFile();
            return mailRecvList.GetLastMailCount(uiProfileId, mailOne);
        }
        #endregion
        #region 送信処理フロー
        /// <summary>
        /// メール送信処理
        /// </summary>
        /// <param name="option">送信オプション</param>
        /// <returns>処理の成否に関する情報</returns>
        private TransferResult SendMail(SendReceiveOption option)
        {
            TransferResult ret = TransferResult.Error;

            // FileOperationモジュール取得
            DSS.FileOperationLib.FileOperation fileOperationObject = DSS.FileOperationLib.FileOperation.Instance;
            // 送信データリスト
            List<DSS.FileOperationLib.SendItem> itmwk = new List<DSS.FileOperationLib.SendItem>();

            // メールプロファイル、送信場所情報リスト取得
            if (fileOperationObject.GetSendItems(SendReceiveMethod.EMail, out itmwk) != ResultCode.SUCCESS)
            {
                // Without the pending mail items the send ends with
                // E_Invalid_FileOperation_GetSendItems.
                ret = TransferResult.E_Invalid_FileOperation_GetSendItems;

                LogObject.Error(
                    "TransferOperationExec",
                    "SendMail",
                    "FileOperationのGetSendItems処理失敗");

                return ret;
            }
            // 送信データを添付可能ファイル数を越えない範囲で再定義する
            LimitNumberOfAttachmentItems(itmwk);
            // Items are split into mails of at most 30 file sets before sending.
            return SendMail(option, itmwk);
        }

        /// <summary>
        /// メール送信処理(TMディクテーション用)
        /// </summary>
        /// <param name="option">送信オプション</param>
        /// <returns>処理の成否に関する情報</returns>
        private TransferResult SendMailForTmDictation(SendReceiveOption option)
        {
            TransferResult ret = TransferResult.Error;

            // FileOperationモジュール取得
            DSS.FileOperationLib.FileOperation fileOperationObject = DSS.FileOperationLib.FileOperation.Instance;
            // 送信データリスト
            List<DSS.FileOperationLib.SendItem> itmwk = new List<DSS.FileOperationLib.SendItem>();

            // メールプロファイル、送信場所情報リスト取得
            if (fileOperationObject.GetSendItemsForTmDictation(SendReceiveMethod.EMail, out itmwk) != ResultCode.SUCCESS)
            {
                // Same as SendMail(option), but it asks FileOperation for the TM dictation items.
                ret = TransferResult.E_Invalid_FileOperation_GetSendItems;

                LogObject.Error(
                    "TransferOperationExec",
                    "SendMail",
                    "FileOperationのGetSendItems処理失敗");

                return ret;
            }
            // 送信データを添付可能ファイル数を越えない範囲で再定義する
            LimitNumberOfAttachmentItems(itmwk);
            return SendMail(option, itmwk);
        }

        /// <summary>
        /// 添付可能ファイル数を考慮して送信(Email) データ数の情報を供給します。
        /// </summary>
        /// <param name="mails"></param>
        private void LimitNumberOfAttachmentItems(List<SendItem> mails)
        {
            List<SendItem> processeds = new List<SendItem>();
            foreach (DSS.FileOperationLib.SendItem mail in mails)
            {
                // Items with more than 30 file sets are split into chunks of 30 plus a remainder,
                // each sharing the target info. For example, 65 sets give 30, 30 and 5, while
                // exactly 30 stays one item.
                if (mail.SendItems.Count > MaxNumberOfAttachmentItems)
                {
                    int loopCnt = (mail.SendItems.Count / MaxNumberOfAttachmentItems);
                    for (int j = 0; j < loopCnt; j++)
                    {
                        List<SendItemsSet> sendItemsSet = mail.SendItems.GetRange(MaxNumberOfAttachmentItems * j, MaxNumberOfAttachmentItems);
                        SendItem sendItem = new SendItem();
                        sendItem.SendTargetInfo = mail.SendTargetInfo;
                        sendItem.SendItems = sendItemsSet;
                        processeds.Add(sendItem);
                    }

                    // The remainder is what is left after the whole chunks; 0 adds no extra item.
                    int restNum = mail.SendItems.Count % MaxNumberOfAttachmentItems;
                    if (restNum > 0)
                    {
                        List<SendItemsSet> sendItemsSet = mail.SendItems.GetRange(MaxNumberOfAttachmentItems * loopCnt, restNum);
                        SendItem sendItem = new SendItem();
                        sendItem.SendTargetInfo = mail.SendTargetInfo;
                        sendItem.SendItems = sendItemsSet;
                        processeds.Add(sendItem);
                    }
                }
                else
                {
                    processeds.Add(mail);
                }
            }

            // The caller's list is replaced in place with the split items.
            mails.Clear();
            mails.AddRange(processeds);
        }

        /// <summary>
        /// メール送信処理(メソッド使い回し用)
        /// </summary>
        /// <param name="option">送信オプション</param>
        /// <param name="sendItemList">渡される送信情報</param>
        /// <returns></returns>
        internal TransferResult SendMail(SendReceiveOption option, List<SendItem> sendItemList)
        {
            LogObject.Info(
                "TransferOperationExec",
                "SendMail",
                "Method_Start");

            TransferResult ret = TransferResult.Success;
            //  エラー情報初期化
            DSS.Mail.EnumDSSMailResult EnumDSSMailResult = DSS.Mail.EnumDSSMailResult.DMAILR_SUCCESS;

            // An empty list returns Success without any status updates.
            if (sendItemList.Count == 0)
            {
                ret = TransferResult.Success;

                LogObject.Info(
                    "TransferOperationExec",
                    "SendMail",
                    "Method_Start");
                return ret;
            }

            sendReceiveStatusObject.Clear();

            // _errStatus is switched to mail send mode before SEND_INIT.
            _errStatus.MailFtp = TransferOperationGuiTxtTank.eMailFtp.mail;
            _errStatus.SendRecv = TransferOperationGuiTxtTank.eSendRecv.send;
            // 初回
            UpdateGUIStatus(TransferStatusId.SEND_INIT);

            // The outer finally sends SEND_FINISHED on every exit after SEND_INIT.
            try
            {
                //送信オプションの設定
                //送信オプション取得
                OptionManagement.CfgMfSendReceive optionCfgMfSendReceiveObject = null;
                if (this.optionManagerObject.GetCfgMfSendReceive(out optionCfgMfSendReceiveObject) != OptionManagement.Return.Success)
                {
                    ret = TransferResult.E_Invalid_OptionManager_SendReceive;

                    LogObject.Error(
                        "TransferOperationExec",
                        "SendMail",
                        "OptionManagerのSendReceive情報取得処理失敗");

                    UpdateFailedGUIStatus(EnumDSSTransfer.ETraOptionmanagerAccessError);

                    return ret;
                }
                if (optionCfgMfSendReceiveObject == null)
                {
                    ret = TransferResult.E_Empty_SendReceiveSetting;

                    LogObject.Error(
                        "TransferOperationExec",
                        "SendMail",
                        "OptionManagerのSendReceive情報のデータが存在しない");

                    UpdateFailedGUIStatus(EnumDSSTransfer.ETraOptionmanagerAccessError);

                    return ret;
                }
                bool tempFileMake = false;
                // Transmission format 1 attaches GUID-prefixed copies together with an edited
                // management file; otherwise the original files are attached.
                if (optionCfgMfSendReceiveObject.uiTransmissionFormatValue.Equals(1))
                {
                    tempFileMake = true;
                }

                //Emailプロファイル情報取得
                ArrayList optionEmailProfileList = new ArrayList();
                if (this.optionManagerObject.GetCfgMfEmailProfileList(out optionEmailProfileList) != OptionManagement.Return.Success)
                {
                    ret = TransferResult.E_Invalid_OptionManager_EmailProfileList;

                    LogObject.Error(
                        "TransferOperationExec",
                        "SendMail",
                        "OptionManagerのEmailProfileList情報取得処理失敗");

                    UpdateFailedGUIStatus(EnumDSSTransfer.ETraOptionmanagerAccessError);

                    return ret;
                }

                //Email情報取得
                OptionManagement.CfgMfEmail optionCfgMfEmailObject = null;
                // The mail settings hold the attachment size limit used below.
                if (this.optionManagerObject.GetCfgMfEmail(out optionCfgMfEmailObject) != OptionManagement.Return.Success)
                {
                    ret = TransferResult.E_Invalid_OptionManager_EmailProfile;

                    LogObject.Error(
                        "TransferOperationExec",
                        "SendMail",
                        "OptionManagerのEmail情報取得処理失敗");

                    UpdateFailedGUIStatus(EnumDSSTransfer.ETraOptionmanagerAccessError);

                    return ret;
                }
                if (optionCfgMfEmailObject == null)
                {
                    ret = TransferResult.E_Empty_EmailSetting;

                    LogObject.Error(
                        "TransferOperationExec",
                        "SendMail",
                        "OptionManagerのEmail情報のデータが存在しない");

                    UpdateFailedGUIStatus(EnumDSSTransfer.ETraOptionmanagerAccessError);

                    return ret;
                }

                //送信用フォルダ設定
                string attachPath = string.Empty;
                try
                {
                    string tempFolder = System.IO.Path.GetTempPath();
                    attachPath = tempFolder;
                    //送信用フォルダ作成
                    if (myModuleType == ModuleType.DMModule)
                    {
                        attachPath = System.IO.Path.Combine(tempFolder, "Minoza\\DM\\SENDMail_TEMP");
                    }
                    else if (myModuleType == ModuleType.TMModule)
                    {
                        attachPath = System.IO.Path.Combine(tempFolder, "Minoza\\TM\\SENDMail_TEMP");
                    }
                    System.IO.Directory.CreateDirectory(attachPath);
                }
                catch (Exception ex)
                {
                    LogObject.Error(
                    "TransferOperationExec",
                    "SendMail",
                    "Exception", ex);

                    // A failure to create the temp folder is returned as
                    // E_Empty_SendReceiveSetting, with the temporary-folder status for the UI.
                    ret = TransferResult.E_Empty_SendReceiveSetting;

                    UpdateFailedGUIStatus(EnumDSSTransfer.ETraTemporaryFolderAccessError);

                    return ret;
                }



                DSS.Mail.SendMailParams sendMailParamsObject = new DSS.Mail.SendMailParams();
                // Set on the first successful send. If no mail is sent in the whole run, the
                // method ends with E_Invalid_Mail_Send.
                bool successMail = false;

                List<SentItemSet> sentArray = new List<SentItemSet>();
                SentItemSet sentSet = null;

                //サイズ
                long sizeTotal = 0;
                // sizeTotal is the size already attached to the mail being built; size1 to size4
                // are the body, management file, comment and recognised document of the current
                // set.
                long size1 = 0;
                long size2 = 0;
                long size3 = 0;
                long size4 = 0;
                FileStream fs1 = null;
                FileStream fs2 = null;
                FileStream fs3 = null;
                FileStream fs4 = null;

                //送信ファイルの数を入力する
                sendReceiveStatusObject.Total = this.GetSendFileCount(sendItemList);
                // Total uses GetSendFileCount, which counts file sets (times FTP profiles when FTP
                // targets are present).
                sendReceiveStatusObject.Processing = 0;
                sendReceiveStatusObject.UpdateProgress(); 
                foreach (DSS.FileOperationLib.SendItem sendItemObject in sendItemList)
                {
                    if (this.SendCancelFlag)
                    {
                        break;
                    }

                    //送信に使用するプロファイル
                    OptionManagement.CfgMfEmailProfile outputEmailProfile = null;

                    foreach (OptionManagement.CfgMfEmailProfile i in optionEmailProfileList)
                    {
                        // The profile is looked up by exact name. An item whose profile is missing
                        // is skipped without progress or a sent result.
                        if (i.strProfileName == sendItemObject.SendTargetInfo.EMail.Profile)
                        {
                            outputEmailProfile = i;
                            break;
                        }

                    }

                    //プロファイルがある場合

                    if (outputEmailProfile != null)
                    {

                        // メール送信ステータスバー更新通知
                        UpdateGUIStatus(TransferStatusId.SEND_CONNECTING);

                        // Eメールサーバの接続情報を取得
                        MailConnect mailConnectdata = new MailConnect();
                        // Built for Send; for protocol 1 with POP-before-SMTP this also connects
                        // to the incoming server first.
                        GetMailServerConfig(outputEmailProfile, SendReceiveType.Send, ref mailConnectdata);

                        _errStatus.ProfileName = outputEmailProfile.strProfileName;

                        _errStatus.SendRecv = TransferOperationGuiTxtTank.eSendRecv.send;
                        _errStatus.AutoManual_SendReceiveOption = option;//先に渡さないと、送信タイマーの反映が遅れる

                        DSS.Mail.DSSMail mailConnectExec = new DSS.Mail.DSSMail();

                        DSS.Mail.EnumMailType enumMailType = DSS.Mail.EnumMailType.DMAILTYPE_NOT;

                        // Same protocol mapping as connectMailProcess: 1 and 2 send through SMTP.
                        switch (outputEmailProfile.uiProtocol)
                        {
                            case 1:
                                enumMailType = DSS.Mail.EnumMailType.DMAILTYPE_SMTP;
                                break;
                            case 2:
                                enumMailType = DSS.Mail.EnumMailType.DMAILTYPE_SMTP;
                                break;
                            case 5:
                                enumMailType = DSS.Mail.EnumMailType.DMAILTYPE_NOTES;
                                break;
                            case 6:
                                enumMailType = DSS.Mail.EnumMailType.DMAILTYPE_OTHOOK;
                                break;
                            case 3:
                                enumMailType = DSS.Mail.EnumMailType.DMAILTYPE_MAPI;
                                break;
                            case 4:
                                enumMailType = DSS.Mail.EnumMailType.DMAILTYPE_IMAP4;
                                break;
                        }

                        EnumDSSMailResult = mailConnectExec.Connect(enumMailType, mailConnectdata);
                        // A connect failure is reported, the work folder is removed and the loop
                        // moves on to the next item.
                        if (EnumDSSMailResult != EnumDSSMailResult.DMAILR_SUCCESS)
                        {
                            UpdateFailedGUIStatus(EnumDSSMailResult, mailConnectExec.GetLatestLibErrorCode, mailConnectExec.GetLatestLibErrorText);

                            ret = TransferResult.E_Invalid_Mail_Connect;

                            LogObject.Error(
                                "TransferOperationExec",
                                "SendMail",
                                "メールサーバへのConnectに失敗");

                            DeleteTempManageFolder(attachPath);

                            continue;
                        }

                        try
                        {
                            // メール送信ステータスバー更新通知
                            UpdateGUIStatus(TransferStatusId.SEND_SENDING);
                            sendMailParamsObject = null;
                            // Each item starts a new parameter object, so addresses and
                            // attachments do not carry over between items.
                            sendMailParamsObject = new DSS.Mail.SendMailParams();

                            // Auto, Timer and NoUse all fill the addresses and text from the item
                            // and send from the profile's address; any other option ends the
                            // method.
                            switch (option)
                            {
                                case SendReceiveOption.Auto:
                                case SendReceiveOption.Timer:
                                case SendReceiveOption.NoUse:
                                    GetSendMailSetting(ref sendMailParamsObject, sendItemObject);
                                    sendMailParamsObject.From = outputEmailProfile.strAddress;
                                    break;

                                default:
                                    ret = TransferResult.E_InvalidArgument;

                                    LogObject.Fatal(
                                        "TransferOperationExec",
                                        "SendMail",
                                        "optionの値異常");

                                    DeleteTempManageFolder(attachPath);

                                    UpdateFailedGUIStatus(EnumDSSTransfer.ETraOptionmanagerAccessError);
                                    return ret;
                            }

                            foreach (DSS.FileOperationLib.SendItemsSet sendItemSetsObject in sendItemObject.SendItems)
                            {
                                if (this.SendCancelFlag)
                                {
                                    break;// 処理停止
                                }

                                // 初期化
                                size1 = 0;
                                // Sizes are reset for each set; an optional file that does not
                                // exist counts 0.
                                size2 = 0;
                                size3 = 0;
                                size4 = 0;

                                // ファイルのサイズを取得
                                //送信ファイルオープン
                                try
                                {
                                    // The body is opened only to read its length, and the finally
                                    // disposes the stream. A failure leaves the set loop, and
                                    // files already attached are still sent below.
                                    fs1 = new FileStream(sendItemSetsObject.SendItem, FileMode.Open, FileAccess.Read);
                                    size1 = fs1.Length;
                                }
                                catch (Exception e)
                                {
                                    LogObject.Error(
                                    "TransferOperationExec",
                                        "SendMail",
                                    "送信ファイルオープンに失敗");
                                    LogObject.Fatal(
                                        "TransferOperationExec",
                                        "SendMail",
                                        "送信ファイルオープン時：",
                                     e);

                                    ret = TransferResult.E_Invalid_GetFileSize;

                                    DeleteTempManageFolder(attachPath);
                                    break;
                                }
                                finally
                                {
                                    if (fs1 != null)
                                    {
                                        fs1.Dispose();
                                    }
                                }

                                //管理ファイルオープン
                                if (tempFileMake == true)
                                {
                                    // The management file counts toward the size only when the
                                    // temporary format will attach it.
                                    if (File.Exists(sendItemSetsObject.ManagementFile))
                                    {
                                        try
                                        {
                                            fs2 = new FileStream(sendItemSetsObject.ManagementFile, FileMode.Open, FileAccess.Read);
                                            size2 = fs2.Length;
                                        }
                                        catch (Exception e)
                                        {
                                            LogObject.Error(
                                            "TransferOperationExec",
                                                "SendMail",
                                            "管理ファイルオープンに失敗");
                                            LogObject.Fatal(
                                                "TransferOperationExec",
                                                "SendMail",
                                                "管理ファイルオープン時：",
                                             e);

                                            ret = TransferResult.E_Invalid_GetFileSize;

                                            DeleteTempManageFolder(attachPath);
                                            break;
                                        }
                                        finally
                                        {
                                            if (fs2 != null)
                                            {
                                                fs2.Dispose();
                                            }
                                        }
                                    }
                                }

                                //InstructionCommentオープン
                                if (File.Exists(sendItemSetsObject.InstructionComment))
                                {
                                    try
                                    {
                                        fs3 = new FileStream(sendItemSetsObject.InstructionComment, FileMode.Open, FileAccess.Read);
                                        size3 = fs3.Length;
                                    }
                                    catch (Exception e)
                                    {
                                        LogObject.Error(
                                        "TransferOperationExec",
                                            "SendMail",
                                        "InstructionCommentファイルオープンに失敗");
                                        LogObject.Fatal(
                                            "TransferOperationExec",
                                            "SendMail",
                                            "InstructionCommentファイルオープン時：",
                                         e);

                                        ret = TransferResult.E_Invalid_GetFileSize;

                                        DeleteTempManageFolder(attachPath);
                                        break;
                                    }
                                    finally
                                    {
                                        if (fs3 != null)
                                        {
                                            fs3.Dispose();
                                        }
                                    }
                                }

                                //VoiceRecognizedDocumentオープン
                                if (File.Exists(sendItemSetsObject.VoiceRecognizedDocument))
                                {
                                    try
                                    {
                                        fs4 = new FileStream(sendItemSetsObject.VoiceRecognizedDocument, FileMode.Open, FileAccess.Read);
                                        size4 = fs4.Length;
                                    }
                                    catch (Exception e)
                                    {
                                        LogObject.Error(
                                            "TransferOperationExec",
                                                "SendMail",
                                            "音声認識ドキュメントファイルオープンに失敗");
                                        LogObject.Fatal(
                                            "TransferOperationExec",
                                            "SendMail",
                                            "音声認識ドキュメントファイルオープン時：",
                                         e);

                                        ret = TransferResult.E_Invalid_GetFileSize;

                                        DeleteTempManageFolder(attachPath);
                                        break;
                                    }
                                    finally
                                    {
                                        if (fs4 != null)
                                        {
                                            fs4.Dispose();
                                        }
                                    }
                                }

                                //添付サイズ制限ありの場合
                                //これまでの添付ファイルと合わせて添付可能なサイズを超えるかの確認
                                if (optionCfgMfEmailObject.uiAttachmentLimitAttachments == 1)
                                {
                                    //添付ファイルできる容量
                                    long enableAttachSize =
                                         optionCfgMfEmailObject.uiAttachmentSize * StaticValues.BYTE_CHANGING_SIZE * StaticValues.BYTE_CHANGING_SIZE;

                                    //添付可能なサイズを超えている場合
                                    if (enableAttachSize < sizeTotal + size1 + size2 + size3 + size4)
                                    {
                                        //1ファイルで、上限を超えている 
                                        if (sizeTotal == 0)
                                        {
                                            // Nothing is attached yet and this set alone passes
                                            // the limit, so it is counted as processed, reported
                                            // as oversized and skipped without a sent result.
                                            ret = TransferResult.E_OverSizeTempFile;

                                            LogObject.Warn(
                                            "TransferOperationExec",
                                                "SendMail",
                                                "1ファイルで添付可能なサイズを超えています");

                                            //送信結果[NG]》終了処理》結果や原因の通知処理
                                            UpdateFailedGUIStatus(EnumDSSTransfer.ETraAttachOverSizeError);


                                            //送信ファイル数追加
                                            sendReceiveStatusObject.Increment();

                                            // ステータスバー更新メソッド
                                            sendReceiveStatusObject.UpdateProgress();
                                            UpdateGUIStatus(TransferStatusId.SEND_SENDING);

                                            continue;//先頭戻し
                                        }

                                        //ここまでのファイルでメールを送信する。
                                        EnumDSSMailResult = mailConnectExec.Send(sendMailParamsObject);

                                        // When adding this set would pass the limit, the sets
                                        // gathered so far go out first as one mail. For example,
                                        // with a 10 MB limit, 6 MB already attached and a 5 MB
                                        // set, the 6 MB mail is sent, then the 5 MB set starts a
                                        // new one.
                                        if (EnumDSSMailResult != EnumDSSMailResult.DMAILR_SUCCESS)
                                        {
                                            // 送信エラー
                                            UpdateFailedGUIStatus(EnumDSSMailResult, mailConnectExec.GetLatestLibErrorCode, mailConnectExec.GetLatestLibErrorText);

                                            sentSet = new SentItemSet();
                                            sentSet.SentItem = sendItemSetsObject;
                                            sentSet.sentResult = false;
                                            // On a failed send the current set is added and every
                                            // set in sentArray is saved as failed, then the set
                                            // loop ends.
                                            sentArray.Add(sentSet);

                                            if (FileOperation.Instance.SaveSentItem(sentArray, SendReceiveMethod.EMail) != ResultCode.SUCCESS)
                                            {
                                                LogObject.Error(
                                                "TransferOperationExec",
                                                "SendMail",
                                                    "FileOperationのSaveSentItem処理失敗");
                                            }
                                            sentArray.Clear();

                                            ret = TransferResult.E_Invalid_Mail_Send;

                                            LogObject.Error(
                                            "TransferOperationExec",
                                                "SendMail",
                                            "メール送信処理に失敗");

                                            DeleteTempManageFolder(attachPath);

                                            break;
                                        }

                                        successMail = true;
                                        sentSet = new SentItemSet();
                                        sentSet.SentItem = sendItemSetsObject;

                                        //mail送信前まで送信失敗扱いしていたが、mail送信後に送信成功
                                        for (int tempI = 0; tempI < sentArray.Count; tempI++)
                                        {
                                            // The sets carried by the mail just sent are marked
                                            // sent and saved; the attachment list and running
                                            // total then restart for the current set.
                                            sentArray[tempI].sentResult = true;
                                        }

                                        //送信結果をデータベースに格納
                                        if (FileOperation.Instance.SaveSentItem(sentArray, SendReceiveMethod.EMail) != ResultCode.SUCCESS)
                                        {
                                            ret = TransferResult.E_Invalid;

                                            LogObject.Error(
                                                "TransferOperationExec",
                                                "SendMail",
                                                "FileOperationのSaveSentItem処理失敗");

                                            DeleteTempManageFolder(attachPath);

                                            break;
                                        }
                                        sentArray.Clear();

                                        sendMailParamsObject.Files.Clear();
                                        sizeTotal = 0;
                                    }
                                }

                                //1ファイルで、添付可能なサイズを超えるかの確認
                                if (optionCfgMfEmailObject.uiAttachmentLimitAttachments == 1)
                                {
                                    // The limit is uiAttachmentSize times BYTE_CHANGING_SIZE
                                    // squared; with a setting of 10 and a factor of 1024 that is
                                    // 10485760 bytes. This check repeats the test with the running
                                    // total left out.
                                    long enableAttachSize =
                                         optionCfgMfEmailObject.uiAttachmentSize * StaticValues.BYTE_CHANGING_SIZE * StaticValues.BYTE_CHANGING_SIZE;

                                    //1ファイルで上限を超えている 
                                    if (enableAttachSize < size1 + size2 + size3 + size4)
                                    {

                                        // A single set larger than the limit is counted, reported
                                        // as oversized and skipped.
                                        ret = TransferResult.E_OverSizeTempFile;

                                        LogObject.Error(
                                        "TransferOperationExec",
                                            "SendMail",
                                            "1ファイルで添付可能なサイズを超えています");

                                        //送信結果[NG]》終了処理》結果や原因の通知処理
                                        UpdateFailedGUIStatus(EnumDSSTransfer.ETraAttachOverSizeError);


                                        //送信ファイル数追加
                                        sendReceiveStatusObject.Increment();

                                        // ステータスバー更新メソッド
                                        sendReceiveStatusObject.UpdateProgress();
                                        UpdateGUIStatus(TransferStatusId.SEND_SENDING);

                                        continue;//先頭戻し
                                    }
                                }


                                string strOutTempGUID = null;
                                string strOutTempi_GUID = null;
                                string strOutTempVrD_GUID = null;

                                //管理ファイルをコピー(管理ファイルを直接変更すると、本体のファイル名と不一致が起きてしまう為)
                                if (tempFileMake == true && File.Exists(sendItemSetsObject.ManagementFile))
                                {
                                    string strOutTempManageFile;
                                    // CreateTempManageFile edits a copy in attachPath. That copy
                                    // is copied again with the GUID_ prefix, and only the prefixed
                                    // copy is attached, matching the prefixed body name written
                                    // into it.
                                    if (CreateTempManageFile(true, sendItemSetsObject, attachPath, out strOutTempManageFile, out strOutTempGUID, out strOutTempi_GUID, out strOutTempVrD_GUID))
                                    {
                                        string wkFileName = Path.Combine(attachPath, strOutTempGUID + "_" + Path.GetFileName(strOutTempManageFile));
                                        File.Copy(strOutTempManageFile, wkFileName, true);
                                        //管理ファイル
                                        sendMailParamsObject.Files.Add(wkFileName);
                                    }
                                    else
                                    {
                                        ret = TransferResult.E_Invalid;

                                        LogObject.Error(
                                        "TransferOperationExec",
                                            "SendMail",
                                        "管理ファイルの操作に失敗");

                                        DeleteTempManageFolder(attachPath);

                                        break;
                                    }
                                    // The management size is added only once the file is really
                                    // attached.
                                    sizeTotal += size2;
                                }

                                //送信ファイルをコピー（管理ファイルでGUIDを取得してからファイル名に付加する）
                                string wkSendFileName = sendItemSetsObject.SendItem;
                                // The temporary format attaches a GUID_-prefixed copy of the body.
                                // strOutTempGUID is null when there was no management file, which
                                // gives a name starting with '_'.
                                if (tempFileMake == true)
                                {
                                    wkSendFileName = Path.Combine(attachPath, strOutTempGUID + "_" + Path.GetFileName(sendItemSetsObject.SendItem));
                                    File.Copy(sendItemSetsObject.SendItem, wkSendFileName, true);
                                }
                                //本体
                                sendMailParamsObject.Files.Add(wkSendFileName);
                                sizeTotal += size1;

                                if (File.Exists(sendItemSetsObject.InstructionComment))
                                {
                                    //コメント情報
                                    string wkSendFileName1 = sendItemSetsObject.InstructionComment;
                                    if (tempFileMake == true)
                                    {
                                        // The comment copy uses the comment GUID from
                                        // CreateTempManageFile, which is null when the management
                                        // data names no comment.
                                        wkSendFileName1 = Path.Combine(attachPath, strOutTempi_GUID + "_" + Path.GetFileName(sendItemSetsObject.InstructionComment));
                                        File.Copy(sendItemSetsObject.InstructionComment, wkSendFileName1, true);
                                    }
                                    sendMailParamsObject.Files.Add(wkSendFileName1);
                                    sizeTotal += size3;


                                }

                                if (File.Exists(sendItemSetsObject.VoiceRecognizedDocument))
                                {
                                    //音声認識ファイル
                                    string wkSendFileName2 = sendItemSetsObject.VoiceRecognizedDocument;
                                    if (tempFileMake == true)
                                    {
                                        wkSendFileName2 = Path.Combine(attachPath, strOutTempVrD_GUID + "_" + Path.GetFileName(sendItemSetsObject.VoiceRecognizedDocument));
                                        File.Copy(sendItemSetsObject.VoiceRecognizedDocument, wkSendFileName2, true);
                                    }
                                    sendMailParamsObject.Files.Add(wkSendFileName2);
                                    sizeTotal += size4;
                                }


                                //送信ファイル数追加
                                sendReceiveStatusObject.Increment();

                                // ステータスバー更新メソッド
                                sendReceiveStatusObject.UpdateProgress();
                                // Progress counts a set when it is attached, before the mail
                                // carrying it is sent.
                                UpdateGUIStatus(TransferStatusId.SEND_SENDING);

                                //送信リストに格納
                                sentSet = new SentItemSet();
                                // Each attached set waits in sentArray, marked not sent, until the
                                // mail carrying it is sent.
                                sentSet.SentItem = sendItemSetsObject;
                                sentSet.sentResult = false;
                                sentArray.Add(sentSet);
                            }//foreach 送信ファイル一覧のループ



                            // Whatever is still attached goes out as the last mail for this item.
                            if (sendMailParamsObject.Files.Count > 0)
                            {

                                // メール送信
                                EnumDSSMailResult = mailConnectExec.Send(sendMailParamsObject);

                                if (EnumDSSMailResult != EnumDSSMailResult.DMAILR_SUCCESS)
                                {
                                    // 送信エラー
                                    UpdateFailedGUIStatus(EnumDSSMailResult, mailConnectExec.GetLatestLibErrorCode, mailConnectExec.GetLatestLibErrorText);

                                    // On failure every waiting set is marked not sent, saved and
                                    // removed from sentArray.
                                    for (int tempI = 0; tempI < sentArray.Count; tempI++)
                                    {
                                        sentArray[tempI].sentResult = false;
                                    }

                                    if (FileOperation.Instance.SaveSentItem(sentArray, SendReceiveMethod.EMail) != ResultCode.SUCCESS)
                                    {
                                        LogObject.Error(
                                        "TransferOperationExec",
                                        "SendMail",
                                            "FileOperationのSaveSentItem処理失敗");
                                    }
                                    sentArray.Clear();

                                    ret = TransferResult.E_Invalid_Mail_Send;

                                    LogObject.Error(
                                    "TransferOperationExec",
                                        "SendMail",
                                        "メール送信処理に失敗");

                                    DeleteTempManageFolder(attachPath);
                                }
                                else
                                {
                                    //mail送信前まで送信失敗扱いしていたが、mail送信後に送信成功
                                    successMail = true;
                                    // On success every waiting set is marked sent before the save
                                    // below.
                                    for (int tempI = 0; tempI < sentArray.Count; tempI++)
                                    {
                                        sentArray[tempI].sentResult = true;
                                    }
                                }

                                //送信結果をデータベースに格納
                                if (FileOperation.Instance.SaveSentItem(sentArray, SendReceiveMethod.EMail) != ResultCode.SUCCESS)
                                {
                                    // The results are saved after either outcome; after a failure
                                    // the array was already saved and emptied above.
                                    ret = TransferResult.E_Invalid;

                                    LogObject.Error(
                                            "TransferOperationExec",
                                            "SendMail",
                                        "FileOperationのSaveSentItem処理失敗");

                                    DeleteTempManageFolder(attachPath);
                                }
                            }

                            sentArray.Clear();
                            sizeTotal = 0;
                            sendMailParamsObject = null;
                        }
                        catch (Exception e)
                        {
                            LogObject.Error(
                                "TransferOperationExec",
                                "SendMail",
                                "メール送信時に例外");
                            LogObject.Fatal(
                                    "TransferOperationExec",
                                    "SendMail",
                                    "メールの送信時：",
                                    e);

                            ret = TransferResult.E_Invalid;
                        }
                        finally
                        {
                            // Sets still in sentArray after an exception are saved with their
                            // current flags, which are false unless their mail was sent.
                            if (sentArray.Count > 0)
                            {
                                //送信結果をデータベースに格納
                                if (FileOperation.Instance.SaveSentItem(sentArray, SendReceiveMethod.EMail) != ResultCode.SUCCESS)
                                {

                                    ret = TransferResult.E_Invalid;

                                    LogObject.Error(
                                        "TransferOperationExec",
                                        "SendMail",
                                        "FileOperationのSaveSentItem処理失敗");
                                }
                                sentArray.Clear();
                            }

                            // Disconnect runs for every item that connected; a failure is added to
                            // the detailed status with the library's error text and reported.
                            EnumDSSMailResult = mailConnectExec.Disconnect();
                            if (EnumDSSMailResult != EnumDSSMailResult.DMAILR_SUCCESS)
                            {
                                transferOperationStatus.Add(TransferStatusId.SEND_FINISHED, StaticValues.SENDRECEIVE, mailConnectExec.error().ToString());
                                // 送信エラー
                                UpdateFailedGUIStatus(EnumDSSMailResult, mailConnectExec.GetLatestLibErrorCode, mailConnectExec.GetLatestLibErrorText);

                                LogObject.Error(
                                        "TransferOperationExec",
                                        "SendMail",
                                    "メールサーバ接続の切断処理失敗");

                            }

                            if (mailConnectExec != null)
                            {
                                mailConnectExec = null;
                            }
                        }
                    }//if(プロファイルがある場合)
                }//foreach	送信データのループ End

                //結局、送信失敗で送信を終えてしまった場合。
                if (!successMail)
                {
                    // If no mail was sent in the whole run, including when every item lacked a
                    // profile or a connection, the result is E_Invalid_Mail_Send.
                    ret = TransferResult.E_Invalid_Mail_Send;

                    LogObject.Error(
                   "TransferOperationExec",
                       "SendMail",
                   "メール送信処理に失敗");

                    DeleteTempManageFolder(attachPath);
                    return ret;
                }

                if (optionCfgMfSendReceiveObject != null)
                {
                    optionCfgMfSendReceiveObject = null;
                }
                if (sendMailParamsObject != null)
                {
                    sendMailParamsObject = null;
                }
                if (optionCfgMfEmailObject != null)
                {
                    optionCfgMfEmailObject = null;
                }


                // 正常終了
                LogObject.Info(
                    "TransferOperationExec",
                    "SendMail",
                    "Method_Start");

                // The work folder is removed on the successful path once all items are done.
                DeleteTempManageFolder(attachPath);
            }
            finally
            {
                // 送信終了通知
                UpdateGUIStatus(TransferStatusId.SEND_FINISHED);
            }

            return ret;
        }
        #endregion

        ///////////////////////////////////////////////////////////////////////////
        // 共通メソッド
        // FTP情報取得
        private void GetFtpServerConfig(OptionManagement.CfgMfFTPProfile optionFtpProfile, ref DSS.FTP.FtpConnect ftpConnectionData)
        {
            LogObject.Info(
                "TransferOperationExec",
                "GetFtpServerConfig",
                "Method_Start");

            // Copies address, port, protocol text, login and password from the profile into the
            // connection record; the defaults assigned first are all overwritten.
            string strHostName = "FTP";
            string strUserName = string.Empty;
            string strAddress = string.Empty;
            uint uiPort = StaticValues.PORT_DEFAULT;

            // ホストアドレス
            strAddress = optionFtpProfile.strServerInformationAddress;
            // ポート番号
            uiPort = optionFtpProfile.uiServerInformationPort;
            // プロトコル
            strHostName = optionFtpProfile.strServerInformationProtocol;
            // ログインID
            strUserName = optionFtpProfile.strLoginID;

            ftpConnectionData.userName = strUserName;
            ftpConnectionData.hostName = strAddress;
            ftpConnectionData.protocol = strHostName;
            ftpConnectionData.port = uiPort;
            ftpConnectionData.password = optionFtpProfile.strPassword;

            // Any nonzero passive setting turns passive mode on.
            if (optionFtpProfile.uiDetailPassiveMode == 0)
            {
                ftpConnectionData.isPassive = false;
            }
            else
            {
                ftpConnectionData.isPassive = true;
            }

            LogObject.Info(
                "TransferOperationExec",
                "GetFtpServerConfig",
                "Method_Start");

            return;
        }

        // Email情報取得
        private void GetMailServerConfig(OptionManagement.CfgMfEmailProfile optionEmailProfile, SendReceiveType type, ref DSS.Mail.MailConnect mailConnectionData)
        {
            LogObject.Info(
                "TransferOperationExec",
                "GetMailServerConfig",
                "Method_Start");

            // Defaults for fields a protocol does not set: empty credentials and host, the default
            // port, no SMTP authentication and no SSL.
            string userName = string.Empty;
            string hostName = string.Empty;
            string password = string.Empty;
            uint port = StaticValues.PORT_DEFAULT;
            bool isSMTPAuth = false;
            DSS.Mail.enumSSLType eSSL_Type = DSS.Mail.enumSSLType.SSL_DISABLE;

            uint protocol = optionEmailProfile.uiProtocol;
            // Protocols 1 and 2 read real server settings: Send uses the outgoing host and the
            // SMTP port and SSL settings, Receive the incoming host and the POP port and SSL
            // settings.
            if (protocol.Equals(1u))
            {
                if (type == SendReceiveType.Send)
                {
                    port = optionEmailProfile.clsDetail.uiPortSettingSMTPPort;
                    hostName = optionEmailProfile.strServerInformationOutgoing;
                    //暗号化サーバー接続設定(設定ファイル値をデフォルト値0)
                    uint sslValue = optionEmailProfile.clsDetail.uiPortSettingSMTPSSL;
                    // SSL setting 0 disables encryption and 1 selects STARTTLS; any other value
                    // keeps SSL_DISABLE from the defaults.
                    if (sslValue.Equals(0u))
                    {
                        //暗号化オフ
                        eSSL_Type = DSS.Mail.enumSSLType.SSL_DISABLE;
                    }
                    else
                    {
                        uint sslValue2 = optionEmailProfile.clsDetail.uiPortSettingSMTPSSL;
                        if (sslValue2.Equals(1u))
                        {
                            eSSL_Type = DSS.Mail.enumSSLType.SSL_STARTTLS;
                        }
                    }

                    //送信時の認証有無
                    if (optionEmailProfile.clsDetail.uiOutgoingServerAuthentication == 1)
                    {
                        //受信サーバーと同じ設定にした時
                        if (optionEmailProfile.clsDetail.uiOutgoingServerValue == 1)
                        {
                            // Outgoing value 1 reuses the incoming account and value 2 uses
                            // separate outgoing credentials; both switch SMTP authentication on.
                            userName = optionEmailProfile.strAccountName;
                            password = optionEmailProfile.strPassword;
                            isSMTPAuth = true;

                        }
                            //別の認証情報を使用する
                        else if (optionEmailProfile.clsDetail.uiOutgoingServerValue == 2)
                        {
                            userName = optionEmailProfile.clsDetail.strOutgoingServerName;
                            password = optionEmailProfile.clsDetail.strOutgoingServerPass;
                            isSMTPAuth = true;
                        }

                            //POP before SMTP：送信前に受信サーバへ接続する
                        else if(optionEmailProfile.clsDetail.uiOutgoingServerValue == 3)
                        {
                            // Outgoing value 3, which only protocol 1 handles, connects to the
                            // incoming server and disconnects before sending, with no SMTP
                            // authentication. The result of that connection is not checked here.
                            connectIncommingServer(optionEmailProfile);
                        }
                    }
                }
                else if (type == SendReceiveType.Receive)
                {
                    port = optionEmailProfile.clsDetail.uiPortSettingPOPPort;
                    hostName = optionEmailProfile.strServerInformationIncomming;
                    //暗号化サーバー接続設定(設定ファイル値をデフォルト値0)
                    uint sslValue = optionEmailProfile.clsDetail.uiPortSettingPOPSSL;
                    if (sslValue.Equals(0u))
                    {
                        //暗号化オフ
                        eSSL_Type = DSS.Mail.enumSSLType.SSL_DISABLE;
                    }
                    else
                    {
                        uint sslValue2 = optionEmailProfile.clsDetail.uiPortSettingPOPSSL;
                        if (sslValue2.Equals(1u))
                        {
                            eSSL_Type = DSS.Mail.enumSSLType.SSL_STARTTLS;
                        }
                    }
                    // Receiving always logs in with the account name and password.
                    userName = optionEmailProfile.strAccountName;
                    password = optionEmailProfile.strPassword;
                }
            }
            else if (protocol.Equals(2u))
            {
                // Protocol 2 builds the same data as protocol 1, except that it has no
                // POP-before-SMTP case.
                if (type == SendReceiveType.Send)
                {
                    port = optionEmailProfile.clsDetail.uiPortSettingSMTPPort;
                    hostName = optionEmailProfile.strServerInformationOutgoing;
                    //暗号化サーバー接続設定(設定ファイル値をデフォルト値0)
                    uint sslValue = optionEmailProfile.clsDetail.uiPortSettingSMTPSSL;
                    if (sslValue.Equals(0u))
                    {
                        //暗号化オフ
                        eSSL_Type = DSS.Mail.enumSSLType.SSL_DISABLE;
                    }
                    else
                    {
                        uint sslValue2 = optionEmailProfile.clsDetail.uiPortSettingSMTPSSL;
                        if (sslValue2.Equals(1u))
                        {
                            eSSL_Type = DSS.Mail.enumSSLType.SSL_STARTTLS;
                        }
                    }

                    //送信時の認証有無
                    if (optionEmailProfile.clsDetail.uiOutgoingServerAuthentication == 1)
                    {
                        //受信サーバーと同じ設定にした時
                        if (optionEmailProfile.clsDetail.uiOutgoingServerValue == 1)
                        {
                            userName = optionEmailProfile.strAccountName;
                            password = optionEmailProfile.strPassword;
                            isSMTPAuth = true;
                        }//別の認証情報を使用する
                        else if (optionEmailProfile.clsDetail.uiOutgoingServerValue == 2)
                        {
                            userName = optionEmailProfile.clsDetail.strOutgoingServerName;
                            password = optionEmailProfile.clsDetail.strOutgoingServerPass;
                            isSMTPAuth = true;
                        }
                    }

                }
                else if (type == SendReceiveType.Receive)
                {
                    port = optionEmailProfile.clsDetail.uiPortSettingPOPPort;
                    hostName = optionEmailProfile.strServerInformationIncomming;
                    //暗号化サーバー接続設定(設定ファイル値をデフォルト値0)
                    uint sslValue = optionEmailProfile.clsDetail.uiPortSettingPOPSSL;
                    if (sslValue.Equals(0u))
                    {
                        //暗号化オフ
                        eSSL_Type = DSS.Mail.enumSSLType.SSL_DISABLE;
                    }
                    else
                    {
                        uint sslValue2 = optionEmailProfile.clsDetail.uiPortSettingPOPSSL;
                        if (sslValue2.Equals(1u))
                        {
                            eSSL_Type = DSS.Mail.enumSSLType.SSL_STARTTLS;
                        }
                    }
                    userName = optionEmailProfile.strAccountName;
                    password = optionEmailProfile.strPassword;
                }

            }
            else if (protocol.Equals(3u))
            {
                // Protocol 3 connects with the profile name as user and the service provider as
                // host.
                userName = optionEmailProfile.strProfileName;
                password = optionEmailProfile.strPassword;
                hostName = optionEmailProfile.strServiceProvider;
                port = StaticValues.PORT_DEFAULT;
                eSSL_Type = DSS.Mail.enumSSLType.SSL_DISABLE;

            }
            else if (protocol.Equals(4u))
            {
                // Protocols 4, 5 and 6 pass only the account name and password, with an empty host
                // and the default port.
                userName = optionEmailProfile.strAccountName;
                password = optionEmailProfile.strPassword;
                hostName = string.Empty;
                port = StaticValues.PORT_DEFAULT;
                eSSL_Type = DSS.Mail.enumSSLType.SSL_DISABLE;
            }
            else if (protocol.Equals(5u))
            {
                userName = optionEmailProfile.strAccountName;
                password = optionEmailProfile.strPassword;
                hostName = string.Empty;
                port = StaticValues.PORT_DEFAULT;
                eSSL_Type = DSS.Mail.enumSSLType.SSL_DISABLE;
            }
            else if (optionEmailProfile.uiProtocol.Equals(6u))
            {
                userName = optionEmailProfile.strAccountName;
                password = optionEmailProfile.strPassword;
                hostName = string.Empty;
                port = StaticValues.PORT_DEFAULT;
                eSSL_Type = DSS.Mail.enumSSLType.SSL_DISABLE;
            }


            // An unknown protocol id leaves the defaults: empty user, host and password with the
            // default port.
            mailConnectionData.userName = userName;
            mailConnectionData.hostName = hostName;
            mailConnectionData.eSSL_Type = eSSL_Type;
            mailConnectionData.port = port;
            mailConnectionData.isSMTPAuth = isSMTPAuth;
            mailConnectionData.password = password;
            LogObject.Info(
                "TransferOperationExec",
                "GetMailServerConfig",
                "Method_Start");

            return;
        }

        private TransferResult connectIncommingServer(OptionManagement.CfgMfEmailProfile optionEmailProfile)
        {
            LogObject.Info(
                "TransferOperationExec",
                "connectIncommingServer",
                "Method_Start");

            TransferResult ret = TransferResult.Error;

            OptionManagement.OptionManager optionManager = this.OptionManagerObject;
            DSS.Mail.DSSMail DSSMail = null;
            ChangeStatusbarSettingEventArgs e = new ChangeStatusbarSettingEventArgs();

            // Eメールサーバの接続情報を更新。
            UpdateGUIStatus(TransferStatusId.SEND_CONNECTING);

            // Connects as POP whatever the profile's protocol, using the receive settings, then
            // disconnects at once.
            DSS.Mail.EnumMailType enumMailType = DSS.Mail.EnumMailType.DMAILTYPE_POP;

            DSS.Mail.MailConnect mailConnectdata = new DSS.Mail.MailConnect();
            GetMailServerConfig(optionEmailProfile, SendReceiveType.Receive, ref mailConnectdata);

            DSSMail = new DSS.Mail.DSSMail();
            EnumDSSMailResult enumDSSMailResult = DSSMail.Connect(enumMailType, mailConnectdata);
            // A failed connect is reported on the status bar and returned as
            // E_Invalid_Mail_Connect, but GetMailServerConfig does not read that result.
            if (enumDSSMailResult != EnumDSSMailResult.DMAILR_SUCCESS)
            {
                UpdateFailedGUIStatus(enumDSSMailResult, DSSMail.GetLatestLibErrorCode, DSSMail.GetLatestLibErrorText);

                ret = TransferResult.E_Invalid_Mail_Connect;

                LogObject.Error(
                    "TransferOperationExec",
                    "connectIncommingServer",
                    "メールサーバへのConnectに失敗");

                return ret;
            }

            try
            {
                // A failed or throwing disconnect is only logged; the method still reports
                // Success.
                if (DSSMail.Disconnect() != EnumDSSMailResult.DMAILR_SUCCESS)
                {
                    LogObject.Error(
                        "TransferOperationExec",
                        "connectIncommingServer",
                        "メールサーバ接続の切断処理失敗");


                }
            }
            catch (System.Exception ex)
            {
                LogObject.Error(
                    "TransferOperationExec",
                    "connectIncommingServer",
                    "メールサーバの切断時に例外");
                LogObject.Fatal(
                    "TransferOperationExec",
                    "connectIncommingServer",
                    "メールサーバの切断時：",
                    ex);
            }
            finally
            {
                if (optionEmailProfile != null)
                {
                    optionEmailProfile = null;
                }

                if (DSSMail != null)
                {
                    DSSMail = null;
                }

            }

            //正常終了
            ret = TransferResult.Success;

            LogObject.Info(
                "TransferOperationExec",
                "connectIncommingServer",
                "Method_Start");

            return ret;
        }

        /// <summary>
        /// 既定のプロファイル情報を取得
        /// </summary>
        /// <param name="optionManagerObject"></param>
        /// <param name="optionEmailProfile"></param>
        /// <returns></returns>
        private TransferResult GetEmailDefaultProfile(OptionManagement.OptionManager optionManagerObject, out OptionManagement.CfgMfEmailProfile optionEmailProfile)
        {
            LogObject.Info(
                "TransferOperationExec",
                "GetEmailDefaultProfile",
                "Method_Start");

            TransferResult ret = TransferResult.Error;	// 戻り値変数
            ArrayList optionEmailProfileList = new ArrayList();

            optionEmailProfile = null;
            //Email　プロファイル情報取得
            if (optionManagerObject.GetCfgMfEmailProfileList(out optionEmailProfileList) != OptionManagement.Return.Success)
            {
                ret = TransferResult.E_Invalid_OptionManager_EmailProfileList;

                LogObject.Error(
                    "TransferOperationExec",
                    "GetEmailDefaultProfile",
                    "OptionManagerのEmailProfileList情報取得処理失敗");

                return ret;
            }

            // 取得したデータが格納されているかを確認
            if (optionEmailProfileList.Count == 0)
            {
                // An empty profile list is reported separately from a list with no default
                // profile.
                ret = TransferResult.E_Invalid_EmptyEmailProfile;

                LogObject.Error(
                    "TransferOperationExec",
                    "GetEmailDefaultProfile",
                    "OptionManagerのEmailProfileList情報のデータが存在しない");
                return ret;
            }

            foreach (OptionManagement.CfgMfEmailProfile IEmailProfile in optionEmailProfileList)
            {
                // The first profile whose uiProfileDefault is 1 wins; later defaults are ignored.
                if (IEmailProfile.uiProfileDefault.Equals(1u))
                {
                    optionEmailProfile = IEmailProfile;

                    ret = TransferResult.Success;
                    return ret;
                }
            }
            // No default profile found, so the method returns E_Invalid_EmptyDefaultEmailProfile.
            if (ret == TransferResult.Error)
            {
                //デフォルト設定されているプロファイルが無い場合
                ret = TransferResult.E_Invalid_EmptyDefaultEmailProfile;

                LogObject.Error(
                    "TransferOperationExec",
                    "GetEmailDefaultProfile",
                    "デフォルト設定されているプロファイルが存在しない");
            }

            LogObject.Info(
                "TransferOperationExec",
                "GetEmailDefaultProfile",
                "Method_Start");

            return ret;
        }

        private TransferResult Decrypt(ref string dest, string source, string password, bool olmencFlg)
        {
            LogObject.Info(
                "TransferOperationExec",
                "Decrypt",
                "Method_Start");

            //処理結果
            TransferResult ret = TransferResult.Error;

            DSS.WorkflowLib.MailAttachedFileCrypt maFileCrypt = new DSS.WorkflowLib.MailAttachedFileCrypt();
            // olmencFlg selects the mail-attachment decryptor, which receives dest by ref; callers
            // pass an empty string and use what it returns. Otherwise DssCryptMulti decrypts
            // source into the dest path the caller chose.
            if (olmencFlg)
            {
                if (maFileCrypt.Decrypt(ref dest, source, password) != ResultCode.SUCCESS)
                {
                    LogObject.Error("TransferOperationExec", "Decrypt", "MailAttachedFileCryptのDecrypt処理失敗");

                    // Both decryptors report failure as E_Encrypt, which the callers handle by
                    // keeping or copying the encrypted file.
                    return TransferResult.E_Encrypt;
                }
            }
            else
            {
                DSS.DssFormat.DssProgressFunc cancelObj = null;

                DSS.DssFormat.DssHeaderResult res = DSS.DssFormat.DssCryptMulti.DecryptFile(dest, source, password, cancelObj, 0, false);
                if (res != DSS.DssFormat.DssHeaderResult.Success)
                {
                    LogObject.Error("TransferOperationExec", "Decrypt", "DssCryptのDecryptFile処理失敗");

                    return TransferResult.E_Encrypt;
                }
            }
            //正常終了
            ret = TransferResult.Success;

            LogObject.Info(
                "TransferOperationExec",
                "Decrypt",
                "Method_Start");

            return ret;
        }

        /// <summary>
        /// 暗号化ファイルの拡張子「.$XXX」を、復号後の拡張子「.XXX」に変更する
        /// </summary>
        /// <param name="path">変換前のファイル名</param>
        /// <returns>変換後のファイル名</returns>
        private string DecryptRename(string path) 
        {
            string retVal = path;

            //最後の拡張子のみを変換する
            string exEn = System.IO.Path.GetExtension(retVal);

            
            // Replaces '.$' inside the last extension only, e.g. 'dir\rec.$wav' becomes
            // 'dir\rec.wav'; a name without '.$' comes back with the same content.
            exEn = exEn.Replace(".$", ".");

            // Rebuilds the path from directory, base name and new extension; a bare file name
            // keeps an empty directory part.
            retVal = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(retVal), System.IO.Path.GetFileNameWithoutExtension(retVal) + exEn);

            return retVal;
        }

        /// <summary>
        /// 復号したファイルに合わせて管理ファイルを更新する
        /// </summary>
        /// <param name="path">復号したファイルのパス</param>
        /// <returns>更新できた場合は true</returns>
        private bool UpdateManageFileOfDecrypt(string path)
        {
            if (String.IsNullOrEmpty(path))
            {
                return false;
            }
            // path is the decrypted body path; DictationXML is opened on it to reach the body's
            // management data.
            DSS.DictationXMLLib.DictationXML dicXML = new DSS.DictationXMLLib.DictationXML(path);
            bool bRes = false;

            dicXML.Lock();

            // If loading fails, nothing is changed and false is returned; the lock is released
            // either way.
            if (dicXML.LoadFromManageFile())
            {
                try
                {
                    // Marks the record as not encrypted and points its FileName at the decrypted
                    // body's name, then validates and saves it.
                    dicXML.IsEncrypted = false;

                    dicXML.FileName = System.IO.Path.GetFileName(path);
                    dicXML.ValidateDictationXML("UpdateManageFileOfDecrypt");

                    dicXML.Save();
                    bRes = true;
                }
                catch (Exception )
                {
                }
            }
            // Released on every path after Lock, including when saving threw and was swallowed.
            dicXML.Unlock();
            return bRes;
        }

    }
}

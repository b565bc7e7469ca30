/*
 * Runs automatic sending and receiving at set intervals. For each mode, StartProcess clears the
 * cancel flag, starts a named thread that only sleeps for one interval, and starts a loop on a
 * thread-pool thread through a delegate's BeginInvoke. Once a minute the loop counts down and,
 * when the count reaches zero, calls StartTransferOperation and resets the count to the interval.
 * Terminate sets the cancel flags that end the loops, aborts the named threads and drops the
 * delegates. The thread fields are static, so all instances share them, and Initialize starts
 * whatever threads they hold.
 */
using System;
using System.Timers;
using System.Threading;
using OptionManagement;
using DSS.FTP;
using DSS.Mail;
using System.Windows.Forms;

namespace DSS.TransferOperationLib
{
    /// <summary>
    /// SRThreadクラス
    /// </summary>
    public class SRThread
    {
        /// <summary>送信間隔時間（SendThread用）</summary>
        private uint sendingInterval;

        /// <summary>受信間隔時間（ReceiveThread用）</summary>
        private uint receivingInterval;

        /// <summary>送信キャンセルフラグ</summary>
        private bool sendCancel;

        /// <summary>受信キャンセルフラグ</summary>
        private bool receiveCancel;

        /// <summary>自動送信用のスレッド（処理フロー）</summary>
        public static Thread      sendThreading;

        /// <summary>自動受信用のスレッド（処理フロー）</summary>
        public static Thread      receiveThreading;

        /// <summary>自動送信用のスレッド（処理物）</summary>
        private ThreadSendAsync   sendProcess;

        /// <summary>自動受信用のスレッド（処理物）</summary>
        private ThreadReceiveAsync  receiveProcess;

        /// <summary>送信間隔時間（SendThread用）</summary>
        public uint SendingIntervalTime
        {
            get { return sendingInterval; }
            set { sendingInterval = value; }
        }

        /// <summary>送信間隔時間（SendThread用）をミリ秒に変換した値</summary>
        public Int32 SendingIntervalTimeMinute
        {
            // Converts minutes to milliseconds, for example 5 × 60 × 1000 = 300000. The product is
            // a long, because it is uint times int, and it is then narrowed to Int32, so it fits
            // only up to 35791 minutes.
            get { return (Int32)(sendingInterval * StaticValues.MINUTE_DEFAULT * StaticValues.SECOND_DEFAULT); }
        }

        /// <summary>受信間隔時間（ReceiveThread用）</summary>
        public uint ReceivingIntervalTime
        {
            get { return receivingInterval; }
            set { receivingInterval = value; }
        }

        /// <summary>受信間隔時間（ReceiveThread用）をミリ秒に変換した値</summary>
        public Int32 ReceivingIntervalTimeMinute
        {
            get { return (Int32)(receivingInterval * StaticValues.MINUTE_DEFAULT * StaticValues.SECOND_DEFAULT); }
        }

        /// <summary>送信キャンセルフラグ</summary>
        public bool IsSendCancel
        {
            get { return sendCancel; }
            set { sendCancel = value; }
        }

        /// <summary>受信キャンセルフラグ</summary>
        public bool IsReceiveCancel
        {
            get { return receiveCancel; }
            set { receiveCancel = value; }
        }

        /// <summary>
        /// Intervals start at 0 and the cancel flags at false. An interval of 0 makes a running
        /// loop transfer once every minute.
        /// </summary>
        public SRThread()
        {

        }

        /// <summary>
        /// 自動送信/受信スレッド起動・初期化処理
        /// </summary>
        /// <returns>TransferResult</returns>
        public static TransferResult Initialize(TransferMode mode)
        {
            // Thread.Start may be called only once on each Thread object, so the static fields
            // must hold threads that were created but not yet started. A null field throws
            // NullReferenceException.
            TransferOperationExec.myInstance.LogObject.Info(StaticValues.TO_THREAD_CLASSNAME,
                                                            "Initialize",
                                                            StaticValues.INFO_TO_METHOD_START);
            TransferResult result = TransferResult.Success;

            // 以下のスレッド開始時には，送信/受信スレッドが停止状態にあるのでそのまま開始する
            switch (mode)
            {
                case TransferMode.Send:
                    sendThreading.Start();
                    break;

                case TransferMode.Recv:
                    receiveThreading.Start();
                    break;

                case TransferMode.All:
                    sendThreading.Start();
                    receiveThreading.Start();
                    break;

                // Any mode other than Send, Recv or All starts nothing and returns E_Invalid.
                default:
                    result = TransferResult.E_Invalid;
                    TransferOperationExec.myInstance.LogObject.Fatal(StaticValues.TO_THREAD_CLASSNAME,
                                                                     "Initialize",
                                                                     StaticValues.FATAL_TO_3);    // modeの値異常
                    break;
            }
            TransferOperationExec.myInstance.LogObject.Info(StaticValues.TO_THREAD_CLASSNAME,
                                                            "Initialize",
                                                            StaticValues.INFO_TO_METHOD_START);
            return result;
        }

        /// <summary>
        /// 送信/受信スレッド起動処理
        /// </summary>
        /// <param name="mode">モード</param>
        /// <returns>TransferResult</returns>
        public TransferResult StartProcess(TransferMode mode)
        {
            TransferOperationExec.myInstance.LogObject.Info(StaticValues.TO_THREAD_CLASSNAME,
                                                            "StartProcess",
                                                            StaticValues.INFO_TO_METHOD_START);
            TransferResult result = TransferResult.Error;

            switch (mode)
            {
                case TransferMode.Send:
                    // The flag is cleared first; a flag still true from an earlier Terminate would
                    // end the new loop at its first check.
                    IsSendCancel    = false;
                    // This thread runs ThreadSendProcessInterval, which only sleeps one interval
                    // and then ends; the periodic work is the delegate started below.
                    sendThreading   = new Thread(this.ThreadSendProcessInterval);
                    sendThreading.Name = "SRThread - ThreadSendProcessInterval(Send)";
                    sendThreading.Start();
                    sendProcess     = ThreadSendProcess;
                    // BeginInvoke runs ThreadSendProcess on a thread-pool thread with no callback
                    // or state, and StartProcess returns without waiting for it.
                    sendProcess.BeginInvoke(null, null);
                    result = TransferResult.Success;
                    break;

                case TransferMode.Recv:
                    IsReceiveCancel = false;
                    receiveThreading = new Thread(this.ThreadReceiveProcessInterval);
                    receiveThreading.Name = "SRThread - ThreadReceiveProcessInterval(Recv)";
                    receiveThreading.Start();
                    receiveProcess  = ThreadReceiveProcess;
                    receiveProcess.BeginInvoke(null, null);
                    result = TransferResult.Success;
                    break;

                case TransferMode.All:
                    IsSendCancel = false;
                    IsReceiveCancel = false;
                    // In All mode both threads are created and named before either one starts, and
                    // then both loops are invoked.
                    sendThreading = new Thread(this.ThreadSendProcessInterval);
                    sendThreading.Name = "SRThread - ThreadSendProcessInterval(All)";
                    receiveThreading = new Thread(this.ThreadReceiveProcessInterval);
                    receiveThreading.Name = "SRThread - ThreadReceiveProcessInterval(All)";
                    sendThreading.Start();
                    receiveThreading.Start();
                    sendProcess     = ThreadSendProcess;
                    receiveProcess  = ThreadReceiveProcess;
                    sendProcess.BeginInvoke(null, null);
                    receiveProcess.BeginInvoke(null, null);
                    result = TransferResult.Success;
                    break;

                default:
                    result = TransferResult.E_Invalid;
                    TransferOperationExec.myInstance.LogObject.Fatal(StaticValues.TO_THREAD_CLASSNAME,
                                                                     "StartProcess",
                                                                     StaticValues.FATAL_TO_3);    // modeの値異常
                    break;
            }

            TransferOperationExec.myInstance.LogObject.Info(StaticValues.TO_THREAD_CLASSNAME,
                                                            "StartProcess",
                                                            StaticValues.INFO_TO_METHOD_START);
            return result;
        }

        /// <summary>
        /// 送信/受信スレッド停止処理
        /// </summary>
        /// <param name="mode">モード</param>
        /// <returns>処理結果</returns>
        public TransferResult Terminate(TransferMode mode)
        {
            TransferOperationExec.myInstance.LogObject.Info(StaticValues.TO_THREAD_CLASSNAME,
                                                            "Terminate",
                                                            StaticValues.INFO_TO_METHOD_START);
            // An unknown mode leaves the result as Error and logs Fatal, whereas StartProcess
            // returns E_Invalid for the same input.
            TransferResult result = TransferResult.Error;

            switch (mode)
            {
                case TransferMode.Send:
                    // The flag is set before Abort. The pool-thread loop stops only when it next
                    // checks the flag, after its current sleep of up to one minute or its current
                    // transfer.
                    IsSendCancel    = true;
                    // Abort targets the sleeping interval thread, not the loop. This needs
                    // sendThreading to be set, for example by StartProcess, or a
                    // NullReferenceException is thrown.
                    sendThreading.Abort();
                    sendProcess     = null;
                    result          = TransferResult.Success;
                    break;

                case TransferMode.Recv:
                    IsReceiveCancel     = true;
                    receiveThreading.Abort();
                    receiveProcess      = null;
                    result              = TransferResult.Success;
                    break;

                case TransferMode.All:
                    IsSendCancel        = true;
                    IsReceiveCancel     = true;
                    sendThreading.Abort();
                    receiveThreading.Abort();
                    sendProcess         = null;
                    receiveProcess      = null;
                    result              = TransferResult.Success;
                    break;

                default:
                    TransferOperationExec.myInstance.LogObject.Fatal(StaticValues.TO_THREAD_CLASSNAME,
                                                                     "Terminate",
                                                                     StaticValues.FATAL_TO_3);    // modeの値異常
                    break;
            }

            TransferOperationExec.myInstance.LogObject.Info(StaticValues.TO_THREAD_CLASSNAME,
                                                            "Terminate",
                                                            StaticValues.INFO_TO_METHOD_START);
            return result;
        }

        public void ThreadSendProcess()
        {
            // The count starts at one minute, so the first subtraction reaches 0 and the first
            // transfer runs at once.
            int checkTime = StaticValues.MINUTE_DEFAULT * StaticValues.SECOND_DEFAULT;
            while (false == IsSendCancel)
            {
                // Each pass takes off one minute. Example with a 5-minute interval: after a
                // transfer the count is 300000, then 240000, 180000, 120000, 60000, and 0 triggers
                // the next transfer five sleeps later.
                checkTime -= (StaticValues.MINUTE_DEFAULT * StaticValues.SECOND_DEFAULT);

                if (0 >= checkTime)
                {
                    // The transfer runs in this thread and blocks it, so the real period is the
                    // interval plus the time the transfer takes.
                    TransferOperationExec.myInstance.StartTransferOperation(TransferMode.Send, SendReceiveOption.Auto);
                    checkTime = SendingIntervalTimeMinute;
                }
                // The loop sleeps 60000 ms each pass, which is why the flag and the count are only
                // checked once a minute.
                Thread.Sleep(StaticValues.MINUTE_DEFAULT * StaticValues.SECOND_DEFAULT);
            }
        }

        public void ThreadReceiveProcess()
        {
            // Same countdown as the send loop, but driven by the receive interval and the receive
            // cancel flag.
            int checkTime = StaticValues.MINUTE_DEFAULT * StaticValues.SECOND_DEFAULT;
            while (false == IsReceiveCancel)
            {
                checkTime -= (StaticValues.MINUTE_DEFAULT * StaticValues.SECOND_DEFAULT);

                if (0 >= checkTime)
                {
                    // Receive transfers also block this loop until they return, before the count
                    // resets.
                    TransferOperationExec.myInstance.StartTransferOperation(TransferMode.Recv, SendReceiveOption.Auto);
                    checkTime = ReceivingIntervalTimeMinute;
                }
                Thread.Sleep(StaticValues.MINUTE_DEFAULT * StaticValues.SECOND_DEFAULT);
            }
        }

        public void ThreadSendProcessInterval()
        {
            // Does no work but sleep for the full interval; Terminate's Abort ends this sleep
            // early.
            Thread.Sleep(this.SendingIntervalTimeMinute);
        }

        public void ThreadReceiveProcessInterval()
        {
            Thread.Sleep(this.ReceivingIntervalTimeMinute);
        }
    }
}

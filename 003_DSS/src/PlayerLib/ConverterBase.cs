/*
 * Runs a batch of audio conversion steps, numbered 0 to maxProcess - 1, and reports progress and
 * status through events. Start requires maxProcess above zero and currentStatus at Wait, then runs
 * ConvertProc on the caller or on a new STA worker thread. Each step calls the virtual NewProcess,
 * polls objConvertControl every 50 ms until it leaves the processing state, then calls
 * CompleteProcess. In the asynchronous case the worker writes currentProgress and currentStatus
 * while a 100 ms Windows Forms timer reads them and raises the events; Stop sets cancelFlag and
 * joins the worker.
 */
using System;
using System.IO;
using System.Threading;
using DSS.DictationLib;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;
using System.ComponentModel;
using DSS.UtilityLib;

namespace DSS.PlayerLib
{
    using ResultCode = DSS.FileOperationLib.ResultCode;
    #region デリゲート
    /// <summary>
    /// UpdateConvertStatus のイベントハンドラ
    /// </summary>
    public delegate void UpdateConvertStatusEventHandler(object sender, UpdateConvertStatusEventArgs e);
    #endregion

    /// <summary>
    /// 音声ファイルのコンバータ基本クラス
    /// </summary>
    public class ConverterBase : IConverter, IDisposable
    {
        #region イベント
        /// <summary>
        /// コンバート用のイベント
        /// </summary>
        public event NumericValueEventHandler UpdateProgress;
        /// <summary>
        /// コンバート用のイベント
        /// </summary>
		public event UpdateConvertStatusEventHandler UpdateStatus;
        #endregion

        #region フィールド
        /// <summary>
        /// コンバート先の日付を予測した口述情報の配列。
        /// </summary>
        internal DictationReference[] assumedDestDictations = new DictationReference[0];

        internal System.ComponentModel.Container components;
        internal System.Windows.Forms.Timer timerProc;
        /// <summary>
        /// Worker thread, set only by an asynchronous Start and cleared by Stop after Join; it
        /// stays null in the synchronous case.
        /// </summary>
        internal System.Threading.Thread thread;
        /// <summary>
        /// Conversion control polled by ConvertProc right after NewProcess returns True, so a
        /// derived NewProcess has to set it; ConvertProc releases and clears it after every step,
        /// success or not.
        /// </summary>
        internal IConvertControl objConvertControl;
        //! キャンセルフラグ
        internal bool cancelFlag;
        //! 処理数
        internal int currentProcess;
        //! 全体の処理数
        internal int maxProcess;
        //! 処理内進捗
        internal int currentProgress;
        //! 処理内進捗_前回値
        internal int prevProgress;
        //! 処理結果
        internal ConverterStatus currentStatus;
        /// <summary>
        /// オーディオ音声フォーマット
        /// </summary>
        internal AUDIOFORMAT format;
        //! 変換するファイル情報
        internal ConverterFileInfo[] fileInfo;

        #endregion

        #region コンストラクタ・デストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ConverterBase()
        {
			PlayerLog.Info(MethodBase.GetCurrentMethod(), PlayerLog.Args());
            InitializeComponent();

            format = new AUDIOFORMAT();
        }
        /// <summary>
        /// デストラクタ
        /// </summary>
       ~ConverterBase()
        {
            // Runs Dispose again if it was already called; the second pass finds the fields null,
            // and Stop returns at once unless a conversion is still processing.
            Dispose();
        }


        /// <summary>
        /// アンマネージ リソースおよびマネージ リソースを解放します。
        /// </summary>
        public void Dispose()
        {
			PlayerLog.Info(MethodBase.GetCurrentMethod(), PlayerLog.Args());
            // Stop comes first so the worker has finished with objConvertControl before it is
            // released below.
            Stop();
            try
            {
                if (this.objConvertControl != null)
                {
                    if (Marshal.IsComObject(this.objConvertControl)) Marshal.ReleaseComObject(this.objConvertControl);
                    this.objConvertControl = null;
                }
            }
            catch (Exception e)
            {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);
            }
            if (this.timerProc != null)
            {
                this.timerProc.Dispose();
                this.timerProc = null;
            }

            if (components != null)
            {
                components.Dispose();
                components = null;
            }
        }
        #endregion

        #region IConverter メンバ
        /// <summary>
		/// 処理を開始
        /// </summary>
        /// <returns>結果コード</returns>
        public ResultCode Start()
        {
            return Start(false);
        }

        /// <summary>
		/// 処理を開始
        /// </summary>
        /// <param name="sync">同期／非同期</param>
        /// <returns>結果コード</returns>
        public ResultCode Start( bool sync )
        {
			// Rejects a batch with no steps and any status other than Wait, so a running,
			// completed or interrupted converter is not restarted unless currentStatus is set back
			// to Wait.
			if (maxProcess == 0 || currentStatus != ConverterStatus.Wait)
			{
				PlayerLog.Warn(MethodBase.GetCurrentMethod(), ResultCode.InvalidError.ToString());
				return ResultCode.InvalidError;
			}

			ResultCode result = ResultCode.InvalidError;
            currentProcess = 0;
            currentProgress = 0;
            currentStatus = ConverterStatus.Processing;
            cancelFlag = false;
            if (sync)
            {
                // Synchronous run on the caller's thread: the timer is never enabled, so no
                // progress or status events are raised, and only a Complete status turns the
                // result into True.
                ConvertProc();
                if (currentStatus == ConverterStatus.Complete)
                {
                    result = ResultCode.True;
                }
            }
            else
            {
                thread = new Thread(new ThreadStart(ConvertProc));
                thread.Name = "ConvertBase - ConvertProc";
                // The worker runs in a single-threaded apartment, so COM objects created on it by
                // NewProcess belong to that apartment.
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();

                // The timer reads the fields the worker writes and turns them into events on the
                // thread that owns the timer.
                timerProc.Enabled = true;
                CallUpdateStatus();
                // True here only means the worker started; the outcome arrives through
                // UpdateStatus or GetStatus.
                result = ResultCode.True;
            }

            PlayerLog.FailedError(result, MethodBase.GetCurrentMethod(), result.ToString());
            return result;
        }

        /// <summary>
		/// 処理を停止
		/// </summary>
		/// <returns>結果コード</returns>
        public ResultCode Stop()
        {
            // Nothing is running, including after a synchronous Start that already returned, so
            // there is nothing to cancel.
            if (currentStatus != ConverterStatus.Processing)
            {
                return ResultCode.True;
            }

            // The timer is turned off before waiting so no tick raises events while the worker
            // winds down; the final status is sent directly below.
            timerProc.Enabled = false;
            cancelFlag = true;
			if (thread != null)
			{
				PlayerLog.Warn(MethodBase.GetCurrentMethod(), "thread を終了待機します");
				// Blocks until ConvertProc returns; meanwhile the worker keeps calling
				// objConvertControl.Stop until the control leaves its processing state.
				thread.Join();
				thread = null;
				PlayerLog.Warn(MethodBase.GetCurrentMethod(), "thread が終了しました");
			}
			if (currentStatus != ConverterStatus.Complete)
			{
				currentProgress = 0;
				currentStatus = ConverterStatus.Interruption;
			}
			// Only a status event is raised here; no final progress event follows, because the
			// timer is already off.
			CallUpdateStatus();
            return ResultCode.True;
        }

        /// <summary>
		/// 進捗を取得する
		/// </summary>
        /// <param name="progress">[OUT] 進捗</param>
        /// <returns>結果コード</returns>
        public ResultCode GetProgress( out int progress )
        {
            progress = currentProgress;
            return ResultCode.True;
        }

        /// <summary>
		/// 状態を取得する
		/// </summary>
        /// <param name="status">[OUT] 状態</param>
        /// <returns>結果コード</returns>
        public ResultCode GetStatus( out ConverterStatus status )
        {
            status = currentStatus;
            return ResultCode.True;
        }

        /// <summary>
        /// 口述情報を取得する
        /// </summary>
        /// <param name="dictations">[OUT] 口述情報</param>
        /// <returns>結果コード</returns>
        public ResultCode GetAssumedOutputDictations(out DictationReference[] dictations)
        {
            dictations = this.assumedDestDictations;
            // The array starts empty, so until derived code fills it this returns NotInital
            // together with an empty array.
            if (dictations.Length <= 0)
            {
                return ResultCode.NotInital;
            }

            return ResultCode.True;
        }
		#endregion

		#region メソッド 継承用 仮想
		/// <summary>
		/// 変換に必要な作業を用意する
		/// </summary>
		/// <returns>結果コード</returns>
		internal virtual ResultCode NewProcess()
		{
			// The base version does nothing and succeeds; an override prepares step currentProcess
			// and sets objConvertControl. Returning anything but True makes ConvertProc delete
			// output files and stop the batch.
			return ResultCode.True;
		}

		/// <summary>
		/// 処理が終了した後に必要な作業を行う
		/// </summary>
		/// <returns>結果コード</returns>
		internal virtual ResultCode CompleteProcess()
		{
			// Called after the control reports Complete; a result other than True marks the batch
			// Interruption and triggers the file cleanup in ConvertProc.
			return ResultCode.True;
		}
		#endregion

		#region メソッド　イベント向け
        /// <summary>
        /// 状態更新イベントを発行する
        /// </summary>
        internal void CallUpdateStatus()
        {
            if (UpdateStatus != null)
            {
                UpdateStatus(this, new UpdateConvertStatusEventArgs(currentStatus));
            }
        }

        /// <summary>
        /// 進捗更新イベントを発行する
        /// </summary>
        internal void CallUpdateProgress()
        {
            if( UpdateProgress != null )
            {
                UpdateProgress(this, new NumericValueEventArgs(currentProgress));
            }
        }
		#endregion
		#region メソッド　スレッド向け
		/// <summary>
		/// 変換処理
		/// </summary>
		internal void ConvertProc()
        {
            ResultCode result = ResultCode.NotInital;
            while (currentProcess < maxProcess)
            {
                result = NewProcess();
                if (result == ResultCode.True)
                {
                    while (true)
                    {
                        // キャンセルの際、ドライバでコンバート中のままキャンセルされるのは良くないので中断の要求を出す
                        if (cancelFlag)
                        {
                            // The control is asked to stop on every 50 ms poll while cancelFlag is
                            // set, until its state is no longer Processing.
                            objConvertControl.Stop();
                        }

                        ApConvertState state = ApConvertState.Processing;
                        uint progress = 0;
                        objConvertControl.GetProgress( out progress );
                        objConvertControl.GetState( out state );
                        // Overall percent is finished steps plus this step's share, using integer
                        // division. With maxProcess 4, currentProcess 1 and control progress 60:
                        // 100/4 = 25 plus 60/4 = 15 gives 40.
                        progress = (uint)(((currentProcess * 100 ) / maxProcess) + (progress / maxProcess));
                        // Capped at 99 so 100 is only set once every step has completed.
                        progress = Math.Min(progress, 99);
                        // Max keeps the reported value from moving backwards between polls.
                        currentProgress = Math.Max(currentProgress, (int)progress);
                        // Complete ends this step successfully; any state other than Complete or
                        // Processing ends it as a failure.
                        if (state == ApConvertState.Complete)
                        {
                            result = ResultCode.True;
                            break;
                        }
                        else if (state != ApConvertState.Processing)
                        {
                            result = ResultCode.InvalidError;
                            break;
                        }
                        Thread.Sleep(50);
                    }

                    if (result == ResultCode.True)
                    {
                        result = CompleteProcess();
                        if (result == ResultCode.True)
                        {
                            // Step done; after the last one progress is forced to 100, otherwise
                            // it snaps to the step boundary, so 2 of 4 steps gives 50.
                            currentProcess++;
                            if (currentProcess >= maxProcess)
                            {
                                currentProgress = 100;
                                currentStatus = ConverterStatus.Complete;
                            }
                            else
                            {
                                currentProgress = (currentProcess * 100) / maxProcess;
                            }
                        }
                        else
                        {
                            currentProgress = 0;
                            currentStatus = ConverterStatus.Interruption;
                            result = ResultCode.InvalidError;
                        }
                    }
                }

                // Released after every step, whatever the result, so the next NewProcess starts
                // without the old control.
                if (this.objConvertControl != null)
                {
                    if (Marshal.IsComObject(this.objConvertControl)) Marshal.ReleaseComObject(this.objConvertControl);
                    this.objConvertControl = null;
                }

                // On failure every entry in fileInfo is cleaned, not just the current step:
                // TempPath is deleted when set, otherwise DestPath. The try encloses the whole
                // loop, so the first deletion that throws ends the cleanup silently.
                if (result != ResultCode.True)
                {
                    try
                    {
                        if (this.fileInfo != null)
                        {
                            for (int i = 0; i < fileInfo.Length; i++)
                            {
                                if (this.fileInfo[i].TempPath != null)
                                {
                                    File.Delete(this.fileInfo[i].TempPath);
                                }
                                else if (this.fileInfo[i].DestPath != null)
                                {
                                    File.Delete(this.fileInfo[i].DestPath);
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }

                    // Any failure, including a failed NewProcess, ends the batch as Interruption.
                    this.currentStatus = ConverterStatus.Interruption;
                    break;
                }
            }

			PlayerLog.FailedError(result, MethodBase.GetCurrentMethod(), result.ToString());
        }
		#endregion

        /// <summary>
        /// タイマー処理
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベント引数</param>
        internal void timerProc_Tick(object sender, EventArgs e)
        {
            // On Complete or Interruption the timer turns itself off and sends a last progress of
            // 100 or 0 with the status; while processing it raises UpdateProgress only when the
            // value changed since the last tick.
            if (currentStatus == ConverterStatus.Complete)
            {
                timerProc.Enabled = false;
                currentProgress = 100;
                CallUpdateProgress();
                CallUpdateStatus();
            }
            else if (currentStatus == ConverterStatus.Interruption)
            {
                timerProc.Enabled = false;
                currentProgress = 0;
                CallUpdateProgress();
                CallUpdateStatus();
            }
            else
            {
                if (prevProgress != currentProgress)
                {
                    prevProgress = currentProgress;
                    CallUpdateProgress();
                }
            }
        }

        /// <summary>
        /// コンポーネントの初期化
        /// </summary>
        internal void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timerProc = new System.Windows.Forms.Timer(this.components);
            // timerProc
            this.timerProc.Interval = 100;
            this.timerProc.Tick += new System.EventHandler(this.timerProc_Tick);
        }
    }
}

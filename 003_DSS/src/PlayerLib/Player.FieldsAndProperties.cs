/*
 * Holds the per-instance state, events, lifetime and public properties of the dictation player.
 * The constructor adds the instance to a shared player list under playerListLock and routes both
 * notification objects to OnNotification. It then initialises the header control, obtains the
 * audio processing manager and chooses a speaker, and Dispose undoes these steps in roughly
 * reverse order. Most properties read from or push settings into the current play control, except
 * while the state is Loading or Encrypted or the open mode is Prepare, when cached temporary
 * values are used. Speaker volume, mute and device are copied between instances that have
 * SpeakerSynchronize turned on.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using DSS.DictationLib;
using DSS.DeviceOperation;
using DSS.DssFormat;
using OptionManagement;
using DSS.WorkflowLib;

namespace DSS.PlayerLib
{
    using ResultCode = DSS.FileOperationLib.ResultCode;
	public sealed partial class Player : IDisposable
	{
        #region "Attributes"

        // Working Variable
        private PlayerState previousState = PlayerState.Stop;
        /// <summary>
        /// A negative value means no partial erase is in progress: IsStartPartialErase tests for
        /// below zero and ErasePosition clamps the value to at least 0, so int.MinValue acts as the
        /// idle marker.
        /// </summary>
        private int erasePosition = int.MinValue;
        /// <summary>
        /// Uses the same negative-means-idle rule; while recording, VerbalComments adds an open
        /// comment running from this position to the current Position.
        /// </summary>
        private int verbalCommentPosition = int.MinValue;
        /// <summary>
        /// Default audio format for new recordings until something else assigns it.
        /// </summary>
        private OptionManagement.AudioFormat newRecordingAudioFormat = OptionManagement.AudioFormat.WMA;
        private WindingSpeed windingSpeed = new WindingSpeed();
        private bool enableCueRev = true;
        private bool autoStopFfRew = true;
        /// <summary>
        /// Both levels are kept in 0..100 because the SpeakerVolume and MicrophoneLevel setters
        /// ignore any value outside that range.
        /// </summary>
        private int speakerVolume = 100;
        private int microphoneLevel = 100;
        /// <summary>
        /// Kept in 0.5..2.0 by the SpeedFilterSetting setter; the default of 1.0 is the value
        /// reported before any valid assignment.
        /// </summary>
        private double speedControlValue = 1.0;
        /// <summary>
        /// The FileName setter rewrites mainFile's name and recomputes commentFile's path from it,
        /// so the two paths stay paired.
        /// </summary>
        private PlayerFilePath mainFile = new PlayerFilePath();
        private PlayerFilePath commentFile = new PlayerFilePath();
        private RecordingInfo recordingInfo = new RecordingInfo();
        /// <summary>
        /// Default DateTime values are what RecordingStartTime and RecordingEndTime return until a
        /// recording sets them.
        /// </summary>
        private DateTime recStartTime = new DateTime();
        private DateTime recEndTime = new DateTime();

        // YMDHeader
        private JobData jobData = new JobData();
        /// <summary>
        /// Its IsEdited flag is raised by the Priority and CurrentJobData setters and is one of the
        /// inputs to IsEdited.
        /// </summary>
        private HeaderHistory mainHistory = new HeaderHistory();
        private HeaderHistory icHistory = new HeaderHistory(10, 0, 0);

        // Write Some YMDHeader
        private JobData writeJobData = new JobData();
        /// <summary>
        /// Separate copies of header data, kept apart from jobData and mainHistory, for the header
        /// parts that get written.
        /// </summary>
        private IndexMarkList writeIndexMark = new IndexMarkList();
        private VerbalCommentList writeVerbalComment = new VerbalCommentList();

        //Seek
        private double seekSpeed = 1.0;
        /// <summary>
        /// The Position setter stamps this with DateTime.Now on every seek outside recording;
        /// MinValue means no seek has happened yet.
        /// </summary>
        private DateTime seekStartTime = DateTime.MinValue;

        // Open History
		private DateTime prevOpenTime = DateTime.Now;

        // Playerイベント
        public event EventHandler OpenProcessEnded
        {
            // Synchronized instance accessors lock on the Player object itself, so adding and
            // removing handlers for any of these events is serialized against the others.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { h += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { h -= value; }
        }

        /// <summary>
        /// Numeric-value events report progress and changing durations or positions to subscribers;
        /// their handler storage is kept apart from the public event name.
        /// </summary>
        public event NumericValueEventHandler OpenProgress
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { i += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { i -= value; }
        }

        public event NumericValueEventHandler SaveProgress
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { j += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { j -= value; }
        }

        public event NumericValueEventHandler UpdateDuration
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { k += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { k -= value; }
        }

        public event NumericValueEventHandler UpdatePosition
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { l += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { l -= value; }
        }

        public event UpdateVolumeEventHandler UpdateVolume
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { n += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { n -= value; }
        }

        public event UpdateVolumeEventHandler UpdateMicrophoneLevel
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { o += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { o -= value; }
        }

        public event UpdateLevelEventHandler UpdateLevel
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { p += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { p -= value; }
        }

        public event UpdateStateEventHandler UpdateState
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { q += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { q -= value; }
        }

        public event EventHandler UpdateDevice
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { r += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { r -= value; }
        }

        public event EventHandler UpdateIndexMark
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { s += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { s -= value; }
        }

        public event EventHandler UpdateVerbalComment
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { t += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { t -= value; }
        }

        public event EventHandler UpdateInstructionCommentPlay
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { u += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { u -= value; }
        }

        // TempWriteFromMemory対応
        private System.Collections.Generic.List<object> delayReleaseList
            = new System.Collections.Generic.List<object>();
        #endregion

        #region "Constructor"

        /// <summary>
        /// The order matters: the instance joins playerList before any speaker setup, so a
        /// synchronized sibling can already see it. Notifications are wired before the audio
        /// manager is registered, so callbacks have a handler.
        /// </summary>
        public Player()
		{
            // Logs the constructor call with its arguments.
            PlayerLog.Info(MethodBase.GetCurrentMethod(),
                PlayerLog.Args());

			//IContainer を初期化
			InitializeComponent();

            // プレーヤーリストに追加
            lock (playerListLock)
            {
                // Joining the shared list lets the SpeakerVolume, SpeakerMute and
                // SpeakerSynchronize setters of other instances reach this one; Dispose removes it
                // under the same lock.
                playerList.Add(this);
            }

            // 通知インスタンス生成とイベント設定
            objPlayerNotification = new PlayerNotification();
            // The player notification and the audio processing notification both feed the single
            // OnNotification handler.
            objPlayerNotification.Notification += new ApNotifyEventHandler(OnNotification);
            objApNotification = new AudioProcNotification();
            objApNotification.Notification += new ApNotifyEventHandler(OnNotification);

            // ロード
            DssHeaderControl.DssHeaderInitialize();
            // In VPN mode an extra header initialisation runs; Dispose mirrors it with
            // DssHeaderFinalize_VPN.
            if (RemoteSession.IsVpnMode)
            {
                DssHeaderControl.DssHeaderInitialize_VPN();
            }
            try
            {
                // A null manager is only logged as fatal and construction carries on, which is why
                // later uses of objAudioProcMgr check for null first.
                objAudioProcMgr = AudioProcWrapper.GetAudioProcManager();
                if (objAudioProcMgr != null)
                {
                    // The temporary folder is set before notifications are registered on the
                    // manager.
                    objAudioProcMgr.SetTemporaryFolderPath(FileUtil.GetTempFolderPath());
                    objAudioProcMgr.RegisterNotification(objApNotification);
                }
                else
                {
                    PlayerLog.Fatal(MethodBase.GetCurrentMethod(),
                        "AudioProc.Dll Load Error");
                }
                // Any exception from loading the manager or reading the default device names is
                // logged, and the constructor continues with whatever names were set.
                GetDefaultSpeakerName(out speakerName);
                GetDefaultMicrophoneName(out microphoneName);
            }
            catch (Exception e)
            {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);
            }

            // PCSpeakerは常時取得して保存しておく
            string pcSpk = GetDefaultPCSpeaker();
            // pcSpeaker is only overwritten with a non-empty name, so an empty lookup keeps its
            // previous value.
            if (!string.IsNullOrEmpty(pcSpk))
            {
                pcSpeaker = pcSpk;
                PlayerLog.Info(MethodBase.GetCurrentMethod(),
                    "PC Speaker: {0}", pcSpeaker);
            }

            // 起動時スピーカー設定
            string before = DSS.UtilityLib.SpeakerSetting.SpeakerName;
            // Speaker choice falls back in order: the previously used speaker if it is still
            // available, then the system default, then the PC speaker. If all three fail,
            // SetSpeakerDevice is not called at all.
            if (IsAvailableSpeaker(before))
            {
                // 前回使用のスピーカーを使用
                SetSpeakerDevice(before);
                PlayerLog.Info(MethodBase.GetCurrentMethod(), "前回使用したSpeakerを使用");
            }
            else if (!string.IsNullOrEmpty(speakerName))
            {
                // システム既定
                SetSpeakerDevice(speakerName);
                PlayerLog.Info(MethodBase.GetCurrentMethod(), "システム既定のSpeakerを使用");
            }
            else if (!string.IsNullOrEmpty(pcSpeaker))
            {
                // PCスピーカー
                SetSpeakerDevice(pcSpeaker);
                PlayerLog.Info(MethodBase.GetCurrentMethod(), "PC Speakerを使用");
            }
        }

		/// <summary>
		/// クリーンアップ処理
		/// </summary>
		~Player()
		{
			// The finalizer funnels into the same Dispose path; Dispose ends with
			// GC.SuppressFinalize, so after an explicit Dispose this does not run.
			Dispose();
		}

		#endregion

		#region "Disposeの実装"

		/// <summary>
		/// Teardown order: close the dictation and release the control first, then leave the shared
		/// list so no sibling syncs into a half-released player, then free timers, the invoke
		/// control, components, lights and the audio manager.
		/// </summary>
		public void Dispose()
		{
            PlayerLog.Info(MethodBase.GetCurrentMethod(),
                PlayerLog.Args());

            // Player終了
            CloseDictation(false);

            // コントロール解放
            ReleaseControl(false);

            // プレーヤーリストから削除
            lock (playerListLock)
            {
                // Removal is done under playerListLock because other instances iterate the list
                // while holding that lock.
                playerList.Remove(this);
            }

            // リソースを解放
            if (timerPlay != null)
            {
                // Each resource is nulled after disposal, so a repeated Dispose skips it.
                timerPlay.Dispose();
                timerPlay = null;
            }

            if (invokeControl != null)
            {
                invokeControl.Dispose();
                invokeControl = null;
            }

            // Header finalisation sits inside the components check; because components is set to
            // null here, a second Dispose call does not finalise the header again.
            if (components != null)
            {
                components.Dispose();
                components = null;

                DssHeaderControl.DssHeaderFinalize();
                if (RemoteSession.IsVpnMode)
                {
                    DssHeaderControl.DssHeaderFinalize_VPN();
                }
			}

            // Light解放
            LedLighting.LightRelease();

            // AudioProc解放
            try
            {
                // Notifications are unregistered before the manager is released, so no callback
                // reaches a player that is being torn down.
                if (objAudioProcMgr != null)
                {
                    objAudioProcMgr.UnregisterNotification(objApNotification);
                    // ReleaseComObject is only called when the manager really is a COM object; the
                    // field is then cleared so later null checks skip it.
                    if (Marshal.IsComObject(objAudioProcMgr)) Marshal.ReleaseComObject(objAudioProcMgr);
                    objAudioProcMgr = null;
                }
            }
            catch (Exception e)
            {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);
            }

            // Marks the instance as disposed and stops the finalizer from calling Dispose again.
            disposed = true;
            GC.SuppressFinalize(this);
        } 

		#endregion

		#region "プロパティ"

        // 再生時間
        public int Duration
        {
            // While loading, encrypted or in Prepare mode, the cached tempDuration is returned.
            // Otherwise the current play control is asked, and if it is null or throws, the result
            // is 0.
            get
            {
                uint duration = 0;
                if (playerState == PlayerState.Loading || playerState == PlayerState.Encrypted || openMode == OpenMode.Prepare)
                {
                    duration = (uint)tempDuration;
                }
                else
                {
                    try
                    {
                        if (objCurrentPlayControl != null)
                        {
                            objCurrentPlayControl.GetDuration(out duration);
                        }
                    }
                    catch (Exception e)
                    {
                        PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);
                    }
                }
                return (int)duration;
            }
        }

        /// <summary>
        /// Same rules as Duration, but it always asks the main play control, even when the current
        /// control is a different one.
        /// </summary>
        public int DurationOfMain
        {
            get
            {
                uint duration = 0;
                if (playerState == PlayerState.Loading || playerState == PlayerState.Encrypted || openMode == OpenMode.Prepare)
                {
                    duration = (uint)tempDuration;
                }
                else
                {
                    try
                    {
                        if (objMainPlayControl != null)
                        {
                            objMainPlayControl.GetDuration(out duration);
                        }
                    }
                    catch (Exception e)
                    {
                        PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);
                    }
                }
                return (int)duration;
            }
        }

        /// <summary>
        /// Returns 0 instead of a cached value during loading, encryption or Prepare. Otherwise it
        /// asks the instruction play control, and the result is 0 when no instruction comment
        /// control exists.
        /// </summary>
        public int DurationOfInstructionComment
        {
            get
            {
                uint duration = 0;
                if (playerState == PlayerState.Loading || playerState == PlayerState.Encrypted || openMode == OpenMode.Prepare)
                {
                    duration = 0;
                }
                else
                {
                    try
                    {
                        if (objInstructionPlayControl != null)
                        {
                            objInstructionPlayControl.GetDuration(out duration);
                        }
                    }
                    catch (Exception e)
                    {
                        PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);
                    }
                }
                return (int)duration;
            }
        }

        // 現在位置
		public int Position
		{
			// Mirrors Duration: cached tempPotision in the loading-type states, otherwise the
			// current play control's position, and 0 on null or error.
			get
			{
			    uint position = 0;
                if (playerState == PlayerState.Loading || playerState == PlayerState.Encrypted || openMode == OpenMode.Prepare)
                {
                    position = (uint)tempPotision;
                }
                else if (objCurrentPlayControl != null)
				{
					try
					{
						objCurrentPlayControl.GetPosition(out position);
					}
					catch (Exception e)
					{
						PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);
					}
				}
				return (int)position;
			}
			// Values outside 0..Duration are silently ignored. For example, with Duration 5000, a
			// value of 6000 does nothing while 5000 is accepted.
			set
			{
                // 指定値が0以上Duration以下かどうか
				if (value >= 0 && value <= Duration)
				{
                    // During loading, encryption or Prepare, only the cached position is updated
                    // and the play control is not touched.
                    if (playerState == PlayerState.Loading || playerState == PlayerState.Encrypted || openMode == OpenMode.Prepare)
					{
                        tempPotision = value;
                        return;
					}
                    else if (playerState != PlayerState.Rec)
                    {
                        // Fast Seek
                        seekStartTime = DateTime.Now;

						try
						{
							if (objCurrentPlayControl != null)
							{
								objCurrentPlayControl.SetPosition((uint)value);
							}
						}
						catch (Exception e)
						{
							PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);
						}
					}
				}
			}
        }

        /// <summary>
        /// True once erasePosition has been set to zero or above.
        /// </summary>
        public bool IsStartPartialErase
        {
            get
            {
                if (erasePosition < 0)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Clamps the idle marker to 0, so callers should check IsStartPartialErase before trusting
        /// this value.
        /// </summary>
        public int ErasePosition
        {
            get
            {
                return Math.Max(0, erasePosition);
            }
        }

        /// <summary>
        /// True once verbalCommentPosition has been set to zero or above.
        /// </summary>
        public bool IsStartVerbalComment
        {
            get
            {
                if (verbalCommentPosition < 0)
                {
                    return false;
                }
                return true;
            }
        }

        public int VerbalCommentPosition
        {
            get
            {
                return Math.Max(0, verbalCommentPosition);
            }
        }

        // 現在の動作モード
        public OpenMode OpenMode
        {
            get { return openMode; }
        }

        // 現在のプレーヤーの状態
        public PlayerState State
        {
            get { return playerState; }
        }

        // 読み込んでいる音声ファイルのディクテーション情報
        public DictationReference CurrentDictation
        {
            // Returns whatever GetCurrentDictationInfo gives back, which may be null.
            get
            {
                DictationReference dictation = null;
                GetCurrentDictationInfo(out dictation);
                return dictation;
            }
        }

		// ファイル名
		public string FileName
		{
			// Returns an empty string rather than null when no main file name is set.
			get
			{
                string fileName = string.Empty;
                if (mainFile != null && mainFile.CurrentFileName != null)
                {
                    fileName = mainFile.CurrentFileName;
                }
				return fileName;
			}
			// Takes effect only in Edit or EditDirect mode. The extension is forced to the one
			// FileUtil gives for the file type and encryption state. For example, if that
			// extension is .wma, a value of report.mp3 becomes report.wma, while REPORT.WMA keeps
			// its own extension because the comparison ignores case.
			set
			{
                if (value != null && mainFile != null)
                {
                    if (openMode == OpenMode.Edit || openMode == OpenMode.EditDirect)
                    {
                        try
                        {
                            // 暗号化されているかどうか
                            bool isEncrypted = (objOpenDictation == null ? false : objOpenDictation.IsEncrypted);

                            string extension = FileUtil.GetExtension(fileType, isEncrypted);

                            string newExtension = Path.GetExtension(value);

                            if (extension.ToLower() != newExtension.ToLower())
                            {
                                // 拡張子が正しくない場合は固定値
                                newExtension = extension;
                            }

                            mainFile.CurrentFileName = Path.GetFileNameWithoutExtension(value) + newExtension;

                            // After the main name changes, the instruction comment path is rebuilt
                            // from the new main path so the two stay paired.
                            if (commentFile != null)
                            {
                                // The comment's old extension is captured before its path is
                                // replaced, because the next line discards it.
                                newExtension = Path.GetExtension(commentFile.CurrentPath);

                                // 指示コメントファイルのパスを再設定する
                                commentFile.CurrentPath = FileUtil.GetNewInstructionCommentPath(mainFile.CurrentPath);

                                // 音声ファイルの拡張子と指示コメントが同じなら
                                // 変更された音声ファイルの拡張子を付ける
                                if (extension.ToLower() == newExtension.ToLower())
                                {
                                    commentFile.CurrentPath = Path.ChangeExtension(commentFile.CurrentPath, newExtension);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // Any exception while renaming is only logged, which can leave
                            // mainFile renamed but commentFile unchanged.
                            PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);
                        }
                    }
                }
			}
		}

		// ファイルパス
		public string FilePath
		{
			// Returns an empty string rather than null when no main path is set.
			get
			{
                string filePath = string.Empty;
                if (mainFile != null && mainFile.CurrentPath != null)
                {
                    filePath = mainFile.CurrentPath;
                }
				return filePath;
			}
        }
        // ヘツドホン内部再生速度
        public double SpeedFilterSetting
        {
            get { return speedControlValue; }
            // Values outside 0.5..2.0 are ignored. Accepted values are stored even when there is
            // no current play control, so the getter reflects them.
            set
            {
                if (value >= 0.5 && value <= 2.0)
                {
                    speedControlValue = value;
                    try
                    {
                        if (objCurrentPlayControl != null)
                        {
                            objCurrentPlayControl.SetSpeedControlValue(value);
                        }
                    }
                    catch (Exception e)
                    {
                        PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);
                    }
                }
            }
        }

		// ノイズキャンセラー設定
        public NCParam NoiseCancelSetting
		{
            get { return noiseCancelerValue; }
            set
            {
                // Only the four listed values are accepted; any other cast enum value is ignored.
                // The value is passed to the control as its integer value.
                if (value == NCParam.NC0 ||
                    value == NCParam.Low ||
                    value == NCParam.Middle ||
                    value == NCParam.High)
                {
                    noiseCancelerValue = value;
                    try
                    {
                        if (objCurrentPlayControl != null)
                        {
                            objCurrentPlayControl.SetNoiseCancelValue((int)value);
                        }
                    }
                    catch (Exception e)
                    {
                        PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);
                    }
                }
            }
		}

        // トーンコントロール設定
        public int ToneControlSetting
		{
            get { return toneControlValue; }
            set
            {
                // Accepts -100..100; for example 150 is dropped and the stored value does not
                // change.
                if (value >= -100 && value <= 100)
                {
                    toneControlValue = value;
                    try
                    {
                        if (objCurrentPlayControl != null)
                        {
                            objCurrentPlayControl.SetToneControlValue(value, 100);
                        }
                    }
                    catch (Exception e)
                    {
                        PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);
                    }
                }
            }
		}

		// チャンネルセパレーター設定
        public CSParam ChannelSeparatorSetting
		{
            get { return channelSeparaterValue; }
            set
            {
                // Only the four listed separator values are accepted, and they are passed to the
                // control as integers.
                if (value == CSParam.LR ||
                    value == CSParam.Lch ||
                    value == CSParam.Rch ||
                    value == CSParam.Mono)
                {
                    channelSeparaterValue = value;
                    try
                    {
                        if (objCurrentPlayControl != null)
                        {
                            objCurrentPlayControl.SetChannelSeparatorValue((int)value);
                        }
                    }
                    catch (Exception e)
                    {
                        PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);
                    }
                }
            }
        }

		// 上書き録音設定
		public bool InsertRecording
		{
			set
			{
				insertRecording = value;
			}
            get
            {
                return insertRecording;
            }
        }

        // AudioFormat
        public OptionManagement.AudioFormat AudioFormat
        {
            get { return audioFormat; }
        }

        // 録音感度
        public AudioRecSense RecordingSensitive
        {
            get
            {
                return recSens;
            }
            set
            {
                // The new sensitivity is stored and applied through SetMicrophoneSense only when
                // IsExecuteChangeRecordingSensitive allows it; otherwise the assignment is
                // dropped.
                if (IsExecuteChangeRecordingSensitive())
                {
                    recSens = value;
                    SetMicrophoneSense();
                }
            }
        }

        // 緊急度
        public DssPriorityStatus Priority
        {
            get
            {
                return jobData.PriorityStatus;
            }
            // Every assignment marks the main history as edited and writes the header straight
            // away.
            set
            {
                jobData.PriorityStatus = value;
                mainHistory.IsEdited = true;
                WriteHeaderInfo();
            }
        }

        // 録音開始時刻
        public DateTime RecordingStartTime
        {
            get
            {
                return recStartTime;
            }
        }

        // 録音終了時刻
        public DateTime RecordingEndTime
        {
            get
            {
                return recEndTime;
            }
        }

        // IndexMark
        public int IndexMarkCapacity
        {
            // Returns 0 when mainHistory is null.
            get
            {
                int capacity = 0;
                if (mainHistory != null)
                {
                    capacity = mainHistory.IndexMark.Capacity;
                }
                return capacity;
            }
        }

        /// <summary>
        /// Empty while the instruction comment is playing. While recording, marks come from the
        /// recording in progress; otherwise they come from the saved header history.
        /// </summary>
        public int[] IndexMarks
        {
            get
            {
                int[] marks = new int[0];
                if (!IsInstructionCommentPlay())
                {
                    if (playerState == PlayerState.Rec)
                    {
                        marks = recordingInfo.CurrentIndexMarks.ItemArray;
                    }
                    else
                    {
                        marks = mainHistory.IndexMark.ItemArray;
                    }
                }
                return marks;
            }
        }

        // 言述コメント
        public int VerbalCommentCapacity
        {
            get
            {
                int capacity = 0;
                if (mainHistory != null)
                {
                    capacity = mainHistory.VerbalComment.Capacity;
                }
                return capacity;
            }
        }

        /// <summary>
        /// Empty while the instruction comment is playing. While recording, the list is cloned so
        /// that adding the open comment does not change recordingInfo.
        /// </summary>
        public DssVerbalComment[] VerbalComments
        {
            get
            {
                DssVerbalComment[] comments = new DssVerbalComment[0];
                if (!IsInstructionCommentPlay())
                {
                    if (playerState == PlayerState.Rec)
                    {
                        VerbalCommentList commentList = recordingInfo.CurrentVerbalComments.Clone();
                        if (verbalCommentPosition >= 0)
                        {
                            // For example, verbalCommentPosition 3000 with Position 4500 adds an
                            // entry from 3000 to 4500 to the returned copy only.
                            commentList.Add(new DssVerbalComment(verbalCommentPosition, Position));
                        }
                        comments = commentList.ItemArray;
                    }
                    else
                    {
                        comments = mainHistory.VerbalComment.ItemArray;
                    }
                }
                return comments;
            }
        }

        // 作成者、緊急度、ディクテーションコメント、編集履歴
        public JobData CurrentJobData
        {
            // Assignments are dropped while the open dictation is locked. Accepted ones mark the
            // history as edited and write the header at once.
            set
            {
                if (objOpenDictation == null || !objOpenDictation.IsLocked)
                {
                    jobData = value;
                    mainHistory.IsEdited = true;
                    WriteHeaderInfo();
                }
            }
            get
            {
                return jobData;
            }
        }

        // 現在のスピーカー
        public string SpeakerDevice
        {
            get
            {
                // Returns an empty string rather than null when no speaker is set.
                if (speakerName == null)
                {
                    return string.Empty;
                }
                return speakerName;
            }
        }

        public  DeviceType SpeakerDeviceType
        {
            // Other unless AudioUtilities recognises the current speaker name.
            get
            {
                DeviceType type = DeviceType.Other;
                if (AudioUtilities.IsCompanyDevice(speakerName))
                {
                    type = DeviceType.Company;
                }
                return type;
            }
        }

        // 現在のマイク
        public string MicrophoneDevice
        {
            get
            {
                if (microphoneName == null)
                {
                    return string.Empty;
                }
                return microphoneName;
            }
        }

        public DeviceType MicrophoneDeviceType
        {
            // Other unless AudioUtilities recognises the current microphone name.
            get
            {
                DeviceType type = DeviceType.Other;
                if (AudioUtilities.IsCompanyDevice(microphoneName))
                {
                    type = DeviceType.Company;
                }
                return type;
            }
        }

        // スピーカーのボリューム
		public int SpeakerVolume
		{
			get
			{
				return speakerVolume;
			}
			set
			{
				// Values outside 0..100 are ignored. An accepted value is applied to the current
				// control, then pushed to every other synchronized player while playerListLock is
				// held.
				if (value >= 0 && value <= 100)
				{
					speakerVolume = value;
					try
					{
						if (objCurrentPlayControl != null)
						{
							objCurrentPlayControl.SetVolume(value);
						}

						// Propagation happens only if this player is synchronized itself, and only
						// reaches players that are also synchronized.
						if (SpeakerSynchronize)
						{
							lock (playerListLock)
							{
								for (int index = 0; index < playerList.Count; index++)
								{
									if (!playerList[index].Equals(this))
									{
										Player player = (Player)playerList[index];
										if (player.SpeakerSynchronize)
										{
											player.SyncSpeakerVolume(speakerVolume);
										}
									}
								}
							}
						}
					}
					catch (Exception e)
					{
						PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);
					}
				}
			}
		}

        // スピーカーのミュート
		public bool SpeakerMute
		{
			get
			{
				return speakerMute;
			}
			set
			{
				// No range check applies here; the mute flag is stored, applied and then
				// propagated under the same rules as SpeakerVolume.
				speakerMute = value;
				try
				{
					if (objCurrentPlayControl != null)
					{
						objCurrentPlayControl.SetMute(value);
					}

					if (SpeakerSynchronize)
					{
						lock (playerListLock)
						{
							for (int index = 0; index < playerList.Count; index++)
							{
								if (!playerList[index].Equals(this))
								{
									Player player = (Player)playerList[index];
									if (player.SpeakerSynchronize)
									{
										player.SyncSpeakerMute(speakerMute);
									}
								}
							}
						}
					}
				}
				catch (Exception e)
				{
					PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);
				}
			}
		}

		// スピーカーシンクロナイズ
		public bool SpeakerSynchronize
		{
			get
			{
				return speakerSync;
			}
			// When sync is switched from off to on, this player copies volume, mute and device
			// from the first other synchronized player it finds. Switching it off, or setting it
			// on again, copies nothing.
			set
			{
				try
				{
					if (!speakerSync)
					{
						if (value)
						{
							lock (playerListLock)
							{
								for (int index = 0; index < playerList.Count; index++)
								{
									if (!playerList[index].Equals(this))
									{
										Player player = (Player)playerList[index];
										if (player.SpeakerSynchronize)
										{
											// speakerSync is still false at this point, so these
											// property setters do not push the copied values back
											// to the other players. The nested lock works because
											// C# locks are reentrant on the same thread.
											SpeakerVolume = player.SpeakerVolume;
											SpeakerMute = player.SpeakerMute;
											SetSpeakerDevice(player.SpeakerDevice);
											break;
										}
									}
								}
							}
						}
					}
				}
				catch (Exception e)
				{
					PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);
				}
				// The flag is assigned last, and it is assigned even if copying threw and was
				// logged.
				speakerSync = value;
			}
		}

        // マイクレベル
        public int MicrophoneLevel
        {
            get
            {
                return microphoneLevel;
            }
            set
            {
                // Values in 0..100 are always stored. They reach the recording control only in
                // Edit or EditDirect mode, because only there is the current control used as an
                // IRecControl.
                if (value >= 0 && value <= 100)
                {
                    microphoneLevel = value;
                    try
                    {
                        if (objCurrentPlayControl != null)
                        {
                            // 録音モードのみ対応
                            if (openMode == OpenMode.Edit || openMode == OpenMode.EditDirect)
                            {
                                IRecControl recControl = (IRecControl)objCurrentPlayControl;
                                if (recControl != null)
                                {
                                    recControl.SetMicrophoneLevel(value);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);
                    }
                }
            }
        }
        
        // 録音対応フォーマットかどうか
        public bool IsSupportRecording
        {
            get
            {
                bool isSupport = false;
                // WAV and OM1 are treated as play-only and None as no format; every other format
                // supports recording.
                if (audioFormat != OptionManagement.AudioFormat.None &&
                    audioFormat != OptionManagement.AudioFormat.WAV &&
                    audioFormat != OptionManagement.AudioFormat.OM1)
                {
                    // 再生用の形式でなければ録音サポート
                    isSupport = true;
                }
                return isSupport;
            }
        }

        // 編集対応フォーマットかどうか
        public bool IsSupportEdit
        {
            get
            {
                bool isSupport = false;
                // Any format other than None counts as editable.
                if (audioFormat != OptionManagement.AudioFormat.None)
                {
                    isSupport = true;
                }
                return isSupport;
            }
        }

        public bool IsEncrypt
        {
            get
            {
                // True only while the player state is Encrypted.
                if (playerState != PlayerState.Encrypted)
                {
                    return false;
                }
                return true;
            }
        }

        // true 編集データあり, false 編集データなし
        public bool IsEdited
        {
            get
            {
                bool isEdited = false;
                // True if the header history was edited, if the main audio reports edits, or if
                // the instruction comment does.
                if (mainHistory.IsEdited ||
                    IsEditedOfMain || IsEditedOfInstructionComment)
                {
                    isEdited = true;
                }
                return isEdited;
            }
        }

        public bool IsEditedOfMain
        {
            get
            {
                bool isEdited = false;
                // Outside Edit and EditDirect modes this is always false; exceptions are logged
                // and also give false.
                if (openMode == OpenMode.Edit || openMode == OpenMode.EditDirect)
                {
                    try
                    {
                        IRecControl recControl = (IRecControl)objMainPlayControl;
                        if (recControl != null)
                        {
                            if (recControl.IsEdited())
                            {
                                isEdited = true;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);
                    }
                }
                return isEdited;
            }
        }

        public bool IsEditedOfInstructionComment
        {
            get
            {
                bool isEdited = false;
                // True when a loaded instruction control reports edits. When nothing is loaded, it
                // is still true if the comment file had an original name, which covers a comment
                // that was removed without being loaded.
                if (openMode == OpenMode.Edit || openMode == OpenMode.EditDirect)
                {
                    try
                    {
                        if (objInstructionPlayControl != null)
                        {
                            IRecControl recControl = (IRecControl)objInstructionPlayControl;
                            if (recControl != null && recControl.IsEdited())
                            {
                                isEdited = true;
                            }
                        }
                        else if (commentFile != null && !string.IsNullOrEmpty(commentFile.OriginalFileName))
                        {
                            // Loadしていないが指示コメントを削除したなどの場合
                            isEdited = true;
                        }
                    }
                    catch (Exception e)
                    {
                        PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);
                    }
                }
                return isEdited;
            }
        }
		#endregion

        #region "メソッド"

        // ディクテーションを開く（再生以外は編集モード）
        public ResultCode OpenDictation(DictationReference source, string password, OpenMode mode)
        {
            // Play opens for playing only; every other mode, including Prepare, opens for editing
            // in the four-argument overload.
            bool isEdit = (mode != OpenMode.Play);
            return OpenDictation(source, password, mode, isEdit);
        }

        #endregion
	}
}

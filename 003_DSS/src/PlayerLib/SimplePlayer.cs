/*
 * Plays one audio file at a time through a playback control obtained from AudioProcWrapper, and
 * picks among the enumerated speaker devices. OpenFile closes any earlier control, opens the file
 * on a new one and pushes the cached speaker name, volume and mute onto it. Play and Stop then
 * drive that control while playerState moves between NotOpen, Stop and Play, and each change is
 * announced through UpdateState. Control notifications arrive through PlayerNotification in
 * OnNotification. When PlayAfterClose is set, OnNotification detaches the control into
 * releaseControlList, and timerRelease_Tick or Dispose releases it later.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace DSS.PlayerLib
{
	using ResultCode = DSS.FileOperationLib.ResultCode;
	/// <summary>
	/// SimplePlayer の概要の説明です。
	/// </summary>
	public sealed class SimplePlayer : IDisposable
	{
		/// <summary>
		/// 再生ボリュームの最大値(%)
		/// </summary>
		public const int MaxVolume = 100;

		/// <summary>
		/// オブジェクトの再生制御インタフェイス
		/// </summary>
		private IPlayControl objPlayControl;

		/// <summary>
		/// オブジェクトの再生通知インタフェイス
		/// </summary>
		private PlayerNotification objPlayerNotification;

		/// <summary>
		/// スピーカのボリューム
		/// </summary>
		private int speakerVolume = MaxVolume;

		/// <summary>
		/// スピーカのミュート
		/// </summary>
		private bool speakerMute;

		/// <summary>
		/// スピーカ デバイス名
		/// </summary>
		private string speakerName = string.Empty;

		/// <summary>
		/// スピーカ デバイスの数
		/// </summary>
		private int speakerDeviceCount;

		/// <summary>
		/// 再生ファイルの情報
		/// </summary>
		private PlayerFilePath mainFile = new PlayerFilePath();

		/// <summary>
		/// 再生状態
		/// </summary>
		private PlayerState playerState;

		/// <summary>
		/// 音声再生と同時にクローズする
		/// </summary>
		private bool playAfterClose;

		/// <summary>
		/// Holds controls detached by OnNotification after playback stopped with PlayAfterClose
		/// set; timerRelease_Tick or Dispose releases them and clears the list.
		/// </summary>
		private List<IPlayControl> releaseControlList = new List<IPlayControl>();

		/// <summary>
		/// Guards releaseControlList, which OnNotification fills and which timerRelease_Tick and
		/// Dispose drain.
		/// </summary>
		private object releaseLock = new object();

		/// <summary>
		/// 再生状態の変化を通知するイベント
		/// </summary>
		public event UpdateStateEventHandler UpdateState;

		/// <summary>
		/// Owns timerRelease, so disposing the container also disposes the timer.
		/// </summary>
		private IContainer components;

		/// <summary>
		/// A Windows Forms timer with a 100 ms interval, disabled until OnNotification enables it;
		/// its tick disables it again, so it fires once per request.
		/// </summary>
		private Timer timerRelease;

		/// <summary>
		/// Simple Player のコンストラクタ
		/// </summary>
		public SimplePlayer()
		{
			PlayerLog.Info(MethodBase.GetCurrentMethod(), PlayerLog.Args());

			// コンポーネントを初期化
			InitializeComponent();

			// 通知を行うクラスを作成する
			objPlayerNotification = new PlayerNotification();
			// The control reaches this handler only after OpenFile passes objPlayerNotification to
			// SetNotification.
			objPlayerNotification.Notification += new ApNotifyEventHandler(OnNotification);

			try
			{
				// Seeds speakerDeviceCount and speakerName once. If this fails, the count stays 0
				// and IsExecutePlay refuses Play until IsExecuteChangeSpeakerDevice refreshes the
				// count.
				IEnumSpeakerDevice objEnumSpeakerDevice = AudioProcWrapper.GetEnumSpeakerDevice();
				if (objEnumSpeakerDevice != null)
				{
					// スピーカが接続されている個数
					speakerDeviceCount = objEnumSpeakerDevice.GetCount();

					// Only a non-negative index names a standard device; otherwise speakerName
					// stays empty.
					int nIndex = objEnumSpeakerDevice.GetStandardDevice();
					if (nIndex >= 0)
					{
						objEnumSpeakerDevice.GetDeviceName(nIndex, out speakerName);
					}

					// Each query obtains a fresh enumerator, so this one is released as soon as it
					// has been read.
					if (Marshal.IsComObject(objEnumSpeakerDevice)) Marshal.ReleaseComObject(objEnumSpeakerDevice);
					objEnumSpeakerDevice = null;
				}
			}
			catch (System.Exception ex)
			{
				PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, ex);
			}
		}

		/// <summary>
		/// Simple Player のデストラクタ
		/// </summary>
		~SimplePlayer()
		{
			// Runs the same cleanup as an explicit Dispose call: it closes the file and releases
			// the queued controls.
			Dispose();
		}

		/// <summary>
		/// インスタンスが使用したすべてのリソースを破棄します。
		/// </summary>
		public void Dispose()
		{
			PlayerLog.Info(MethodBase.GetCurrentMethod(), PlayerLog.Args());

			// CloseFile stops playback and releases the active control before the queued controls
			// are released below.
			CloseFile();

			lock (releaseLock)
			{
				// Releases controls that OnNotification queued and the timer has not yet handled.
				for (int n = 0; n < releaseControlList.Count; n++)
				{
					if (Marshal.IsComObject(releaseControlList[n])) Marshal.ReleaseComObject(releaseControlList[n]);
					releaseControlList[n] = null;
				}

				releaseControlList.Clear();
			}
			// タイマー
			if (timerRelease != null)
			{
				timerRelease.Dispose();
				timerRelease = null;
			}
			if (components != null)
			{
				components.Dispose();
				components = null;
			}
		}

		/// <summary>
		/// 音声ファイルを開く
		/// </summary>
		/// <param name="path">音声ファイルのパス</param>
		/// <returns>ファイルを開くためのパスに元ファイルが指定されているかどうか、情報データが取得できているかどうか</returns>
		public ResultCode OpenFile(string path)
		{
			// A null path is rejected before CloseFile, so a file that is already open stays open.
			if (path == null)
			{
				PlayerLog.Error(MethodBase.GetCurrentMethod(), ResultCode.E_INVALIDARG.ToString());
				return ResultCode.E_INVALIDARG;
			}
			// IsExecuteOpenFile returns true unconditionally, so this branch is not taken as the
			// code stands.
			if (!IsExecuteOpenFile())
			{
				PlayerLog.Warn(MethodBase.GetCurrentMethod(), ResultCode.InvalidState.ToString());
				return ResultCode.InvalidState;
			}

			PlayerLog.Info(MethodBase.GetCurrentMethod(), PlayerLog.Args(path));

			ResultCode eRes = ResultCode.E_FAIL;
			PlayerFilePath objFilePath = new PlayerFilePath(path);
			try
			{
				// The old file is closed before the new open is tried, so a failed OpenFile leaves
				// the player NotOpen with mainFile null.
				CloseFile(); // 片付け

				IPlayControl objControl = AudioProcWrapper.GetPlayControl();
				if (objControl != null)
				{
					// The new control replaces objPlayControl only when the mapped result is
					// Success.
					eRes = ApError.ToResultCode(objControl.OpenFile(objFilePath.CurrentPath, objFilePath.CurrentPassword, true));
					if (eRes == ResultCode.Success)
					{
						objPlayControl = objControl;
						objPlayControl.SetNotification(objPlayerNotification);
						// Cached speaker, volume and mute are applied here, so changes made while
						// no file was open take effect on the new control.
						objPlayControl.SetSpeakerDevice(speakerName);
						objPlayControl.SetVolume(speakerVolume);
						objPlayControl.SetMute(speakerMute);
						playerState = PlayerState.Stop;
						mainFile = objFilePath;
						CallUpdateState();
					}
				}
			}
			catch (System.Exception ex)
			{
				PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, ex);
				// An exception thrown after a successful open turns the result into E_FAIL.
				if (eRes == ResultCode.Success)
				{
					eRes = ResultCode.E_FAIL;
				}
			}

			return eRes;
		}

		/// <summary>
		/// 音声ファイルを閉じる
		/// </summary>
		/// <returns>ファイルを閉じることができたかどうか</returns>
		private ResultCode CloseFile()
		{
			PlayerLog.Info(MethodBase.GetCurrentMethod(), PlayerLog.Args());

			// With no file open, Stop returns InvalidState; that result is ignored here, so
			// CloseFile also works when nothing is open.
			Stop(); // 音声再生を終了する

			try
			{
				if (objPlayControl != null)
				{
					if (Marshal.IsComObject(objPlayControl)) Marshal.ReleaseComObject(objPlayControl);
					objPlayControl = null;
				}
			}
			catch (System.Exception ex)
			{
				PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, ex);
			}

			// The old state is kept so that UpdateState fires only on a real change; a second
			// CloseFile in a row raises no event.
			PlayerState eOldState = playerState;

			// 変数をクリアする
			objPlayControl = null;
			mainFile = null;
			playerState = PlayerState.NotOpen;

			if (playerState != eOldState)
			{
				// 再生状態の変化を通知する
				CallUpdateState();
			}

			// The result is Success in every case; release errors are only logged.
			return ResultCode.Success;
		}

		/// <summary>
		/// 音声ファイルの再生を開始する
		/// </summary>
		/// <returns>再生を開始できたかどうか</returns>
		public ResultCode Play()
		{
			// Play needs an open file and a speaker count above zero.
			if (!IsExecutePlay())
			{
				PlayerLog.Warn(MethodBase.GetCurrentMethod(), ResultCode.InvalidState.ToString());
				return ResultCode.InvalidState;
			}
			PlayerLog.Info(MethodBase.GetCurrentMethod(), PlayerLog.Args());

			ResultCode eRes = ResultCode.E_FAIL;
			try
			{
				uint nDuration = 0;
				uint nPosition = 0;
				objPlayControl.GetDuration(out nDuration);
				objPlayControl.GetPosition(out nPosition);
				// At or past the end nothing is started, yet Success is returned and the state is
				// left as it was; for example, duration 30 with position 30 returns Success
				// without calling Play.
				if (nPosition < nDuration)
				{
					// 再生を開始する
					if (objPlayControl.Play() >= 0)
					{
						// The control's result counts as success when it is non-negative.
						playerState = PlayerState.Play;
						eRes = ResultCode.Success;
						// 再生状態の変化を通知
						CallUpdateState();
					}
					else
					{
						eRes = ResultCode.PlayControlPlayFail;
					}
				}
				else
				{
					eRes = ResultCode.Success;
				}
			}
			catch (System.Exception ex)
			{
				PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, ex);
				if (eRes == ResultCode.Success)
				{
					eRes = ResultCode.E_FAIL;
				}
			}

			return eRes;
		}

		/// <summary>
		/// 音声ファイルの再生を停止する
		/// </summary>
		/// <returns>再生の停止ができたかどうか</returns>
		public ResultCode Stop()
		{
			if (!IsExecuteStop())
			{
				PlayerLog.Warn(MethodBase.GetCurrentMethod(), ResultCode.InvalidState.ToString());
				return ResultCode.InvalidState;
			}
			// An open, already stopped file succeeds here without calling the control.
			if (playerState == PlayerState.NotOpen || playerState == PlayerState.Stop)
			{
				PlayerLog.Info(MethodBase.GetCurrentMethod(), ResultCode.Success.ToString());
				return ResultCode.Success;
			}

			PlayerLog.Info(MethodBase.GetCurrentMethod(), PlayerLog.Args());

			ResultCode eRes = ResultCode.E_FAIL;
			try
			{
				// 再生を停止する
				if (objPlayControl.Stop() >= 0)
				{
					playerState = PlayerState.Stop;
					eRes = ResultCode.Success;
					// 再生状態の変化を通知
					CallUpdateState();
				}
				else
				{
					// A failing control Stop reports the same code as a failing Play.
					eRes = ResultCode.PlayControlPlayFail;
				}
			}
			catch (System.Exception ex)
			{
				PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, ex);
				if (eRes == ResultCode.Success)
				{
					eRes = ResultCode.E_FAIL;
				}
			}

			return eRes;
		}

		/// <summary>
		/// スピーカのデバイスを取得する
		/// </summary>
		/// <param name="devices">デバイスの名前一覧</param>
		/// <param name="type">デバイスのタイプ</param>
		/// <returns>デバイスを取得できたかどうか</returns>
		public ResultCode GetSpeakerDevices(out string[] devices, DeviceType type)
		{
			PlayerLog.Info(MethodBase.GetCurrentMethod(), PlayerLog.Args(type));

			// devices is never null; it is empty when nothing matches.
			devices = new string[0];
			// DeviceNotFound means the enumerator worked but no name matched type;
			// PlayControlPlayFail means no enumerator was available.
			ResultCode eRes = ResultCode.DeviceNotFound;
			IEnumSpeakerDevice objEnumSpeakerDevice = AudioProcWrapper.GetEnumSpeakerDevice();
			if (objEnumSpeakerDevice != null)
			{
				StringCollection cllDevices = new StringCollection();
				int nCount = objEnumSpeakerDevice.GetCount();
				for (int n = 0; n < nCount; n++)
				{
					string strDeviceName;
					objEnumSpeakerDevice.GetDeviceName(n, out strDeviceName);
					// Each device is sorted by its name alone; type All accepts every device.
					bool bCompanyDevice = AudioUtilities.IsCompanyDevice(strDeviceName);
					if (type == DeviceType.All ||
						(type == DeviceType.Company && bCompanyDevice == true) ||
						(type == DeviceType.Other && bCompanyDevice == false))
					{
						cllDevices.Add(strDeviceName);
					}
				}

				if (cllDevices.Count > 0)
				{
					devices = new string[cllDevices.Count];
					cllDevices.CopyTo(devices, 0);
					eRes = ResultCode.Success;
				}

				if (Marshal.IsComObject(objEnumSpeakerDevice)) Marshal.ReleaseComObject(objEnumSpeakerDevice);
			}
			else
			{
				eRes = ResultCode.PlayControlPlayFail;
			}

			// An error is logged only when the result is not Success.
			PlayerLog.FailedError(eRes, MethodBase.GetCurrentMethod(), eRes.ToString());
			return eRes;
		}

		/// <summary>
		/// スピーカのデバイスを指定する
		/// </summary>
		/// <param name="deviceName">デバイス名</param>
		/// <returns>スピーカのデバイスを変更できたかどうか</returns>
		public ResultCode SetSpeakerDevice(string deviceName)
		{
			if (!IsExecuteChangeSpeakerDevice())
			{
				PlayerLog.Warn(MethodBase.GetCurrentMethod(), ResultCode.InvalidState.ToString());
				return ResultCode.InvalidState;
			}

			PlayerLog.Info(MethodBase.GetCurrentMethod(), PlayerLog.Args(deviceName));

			ResultCode eRes = ResultCode.E_FAIL;

			string[] strDevices = new string[0];
			// If deviceName is not in the list, E_FAIL is returned.
			GetSpeakerDevices(out strDevices, DeviceType.All);

			// Array.IndexOf compares exact strings, so deviceName must match an enumerated name
			// character for character.
			if (Array.IndexOf(strDevices, deviceName) >= 0)
			{
				if (objPlayControl != null)
				{
					// OnNotification's NotifySpeakerChanged case later overwrites speakerName with
					// the name the control reports.
					if (objPlayControl.SetSpeakerDevice(deviceName) >= 0)
					{
						speakerName = deviceName;
						eRes = ResultCode.Success;
					}
					else
					{
						eRes = ResultCode.PlayControlPlayFail;
					}
				}
				else
				{
					// With no file open, the name is only cached; OpenFile applies it to the next
					// control.
					speakerName = deviceName;
					eRes = ResultCode.Success;
				}
			}

			PlayerLog.FailedError(eRes, MethodBase.GetCurrentMethod(), eRes.ToString());
			return eRes;
		}

		/// <summary>
		/// スピーカのデバイスを切り替える
		/// </summary>
		/// <param name="type">デバイスのタイプ</param>
		/// <returns>スピーカのデバイスを変更できたかどうか</returns>
		public ResultCode ChangeSpeakerDevice(DeviceType type)
		{
			if (!IsExecuteChangeSpeakerDevice())
			{
				PlayerLog.Warn(MethodBase.GetCurrentMethod(), ResultCode.InvalidState.ToString());
				return ResultCode.InvalidState;
			}
			PlayerLog.Info(MethodBase.GetCurrentMethod(), PlayerLog.Args(type));

			string[] strCompanyDevices = new string[0];
			string[] strOtherDevices = new string[0];
			string[] strAllDevices = new string[0];

			string changeName = null;
			DeviceType nowType = DeviceType.All;
			int nowComIndex = -1;
			int nowOthIndex = -1;
			int nowIndex = -1;

			// エラーコードの初期化
			ResultCode eRes = ResultCode.E_FAIL;

			// スピーカのデバイスを取得する
			GetSpeakerDevices(out strCompanyDevices, DeviceType.Company);
			GetSpeakerDevices(out strOtherDevices, DeviceType.Other);
			// The combined list puts company devices first, so an Other device's index in
			// strAllDevices is offset by the company count.
			if (strCompanyDevices.Length + strOtherDevices.Length > 0)
			{
				strAllDevices = new string[strCompanyDevices.Length + strOtherDevices.Length];
				strCompanyDevices.CopyTo(strAllDevices, 0);
				strOtherDevices.CopyTo(strAllDevices, strCompanyDevices.Length);
			}

			// 現在のデバイスの取得
			nowComIndex = Array.IndexOf(strCompanyDevices, speakerName);
			// If speakerName is in neither list, nowType stays All and both group indexes stay -1.
			if (nowComIndex >= 0)
			{
				nowType = DeviceType.Company;
				nowIndex = nowComIndex;
			}
			else
			{
				nowOthIndex = Array.IndexOf(strOtherDevices, speakerName);
				if (nowOthIndex >= 0)
				{
					nowType = DeviceType.Other;
					nowIndex = nowOthIndex + strCompanyDevices.Length;
				}
			}

			// メインのデバイスから切り替える
			if (nowType == DeviceType.All)
			{
				// For an unknown current device, Other or Company picks the first device of that
				// group. All picks nothing, and E_FAIL is returned.
				if (type == DeviceType.Other && strOtherDevices.Length > 0)
				{
					changeName = strOtherDevices[0];
				}
				else if (type == DeviceType.Company && strCompanyDevices.Length > 0)
				{
					changeName = strCompanyDevices[0];
				}
			}
			// サブ等が指定されている場合は次の項目へめくる
			else
			{
				// 全デバイスの中で次の項目へめくる場合の処理
				if (type == DeviceType.All && strAllDevices.Length > 0)
				{
					// Steps to the next device and wraps to the first. Example: company [A,B],
					// other [C]. From B (index 1), All gives index 2, which is C; from C, index 3
					// is not below 3, so A.
					changeName = strAllDevices[0];
					nowIndex++;
					if (nowIndex < strAllDevices.Length)
					{
						changeName = strAllDevices[nowIndex];
					}
				}
				else if (type == DeviceType.Company && strCompanyDevices.Length > 0)
				{
					// If the current device is an Other device, nowComIndex is still -1, so the
					// increment gives 0 and the first company device is chosen; the Other branch
					// mirrors this.
					changeName = strCompanyDevices[0];
					nowComIndex++;
					if (nowComIndex < strCompanyDevices.Length)
					{
						changeName = strCompanyDevices[nowComIndex];
					}
				}
				else if (type == DeviceType.Other && strOtherDevices.Length > 0)
				{
					changeName = strOtherDevices[0];
					nowOthIndex++;
					if (nowOthIndex < strOtherDevices.Length)
					{
						changeName = strOtherDevices[nowOthIndex];
					}
				}
			}
			// changeName stays null when the requested group is empty, and E_FAIL is returned.
			if (changeName != null)
			{
				// SetSpeakerDevice checks the state again and re-enumerates before it switches.
				eRes = SetSpeakerDevice(changeName);
			}
			PlayerLog.FailedError(eRes, MethodBase.GetCurrentMethod(), eRes.ToString());
			return eRes;
		}

		/// <summary>
		/// 音声ファイルを開けるかどうか？
		/// </summary>
		/// <returns>音声ファイルを開けるかどうか</returns>
		public bool IsExecuteOpenFile()
		{
			bool bRes = true;
			return bRes;
		}

		/// <summary>
		/// 再生できるかどうか？
		/// </summary>
		/// <returns>再生できるかどうか</returns>
		public bool IsExecutePlay()
		{
			bool bRes = false;
			// speakerDeviceCount is refreshed only by the constructor and
			// IsExecuteChangeSpeakerDevice.
			if ((playerState != PlayerState.NotOpen) && (speakerDeviceCount > 0))
			{
				bRes = true;
			}
			return bRes;
		}

		/// <summary>
		/// 再生停止できるかどうか？
		/// </summary>
		/// <returns>再生停止できるかどうか</returns>
		public bool IsExecuteStop()
		{
			bool bRes = false;
			if (playerState != PlayerState.NotOpen)
			{
				bRes = true;
			}
			return bRes;
		}

		/// <summary>
		/// スピーカのデバイスを変更できるかどうか？
		/// </summary>
		/// <returns>スピーカのデバイスを変更できるかどうか</returns>
		public bool IsExecuteChangeSpeakerDevice()
		{
			bool bRes = false;

			// As a side effect, this refreshes speakerDeviceCount, which IsExecutePlay reads;
			// without an enumerator the previous count is kept.
			IEnumSpeakerDevice objEnumSpeakerDevice = AudioProcWrapper.GetEnumSpeakerDevice();
			if (objEnumSpeakerDevice != null)
			{
				// スピーカ数の取得
				speakerDeviceCount = objEnumSpeakerDevice.GetCount();

				if (Marshal.IsComObject(objEnumSpeakerDevice)) Marshal.ReleaseComObject(objEnumSpeakerDevice);
				objEnumSpeakerDevice = null;
			}
			// スピーカが2個以上ある時
			if (speakerDeviceCount >= 2)
			{
				// Switching requires at least two devices.
				bRes = true;
			}
			return bRes;
		}

		/// <summary>
		/// 総再生時間(秒)
		/// </summary>
		public int Duration
		{
			get
			{
				uint value = 0;
				// Returns 0 when no file is open.
				if (objPlayControl != null)
				{
					objPlayControl.GetDuration(out value);
				}
				return (int)value;
			}
		}

		/// <summary>
		/// 現在の再生位置(秒)
		/// </summary>
		public int Position
		{
			get
			{
				uint value = 0;
				if (objPlayControl != null)
				{
					objPlayControl.GetPosition(out value);
				}
				return (int)value;
			}
			set
			{
				// Values outside 0..Duration are ignored. With no file open, Duration is 0 and
				// objPlayControl is null, so every set does nothing.
				if ((value >= 0) && (value <= Duration))
				{
					if (objPlayControl != null)
					{
						objPlayControl.SetPosition((uint)value);
					}
				}
			}
		}

		/// <summary>
		/// 再生状態を取得する
		/// </summary>
		public PlayerState State
		{
			get { return playerState; }
		}

		/// <summary>
		/// スピーカデバイス名
		/// </summary>
		public string SpeakerDevice
		{
			get { return speakerName; }
		}

		/// <summary>
		/// スピーカデバイスの種別の取得
		/// </summary>
		public DeviceType SpeakerDeviceType
		{
			get
			{
				// Any name not recognised, including an empty one, is reported as Other.
				DeviceType tDeviceType = DeviceType.Other;
				if (AudioUtilities.IsCompanyDevice(speakerName))
				{
					tDeviceType = DeviceType.Company;
				}
				return tDeviceType;
			}
		}

		/// <summary>
		/// スピーカのボリューム
		/// </summary>
		public int SpeakerVolume
		{
			get { return speakerVolume; }
			set
			{
				// Out-of-range values are ignored, so 150 or -1 keeps the current volume. An
				// accepted value is cached even with no file open and is applied at the next
				// OpenFile.
				if ((value >= 0) && (value <= MaxVolume))
				{
					speakerVolume = value;
					if (objPlayControl != null)
					{
						objPlayControl.SetVolume(value);
					}
				}
			}
		}

		/// <summary>
		/// スピーカのミュート
		/// </summary>
		public bool SpeakerMute
		{
			get { return speakerMute; }
			set
			{
				// Cached even with no file open, and applied at the next OpenFile.
				speakerMute = value;
				if (objPlayControl != null)
				{
					objPlayControl.SetMute(value);
				}
			}
		}

		/// <summary>
		/// 音声再生と同時にクローズする
		/// </summary>
		public bool PlayAfterClose
		{
			// Read only in OnNotification, when playback has stopped.
			get { return playAfterClose; }
			set { playAfterClose = value; }
		}

		/// <summary>
		/// 状態更新のイベントで再生状態の変化を通知する
		/// </summary>
		private void CallUpdateState()
		{
			// 再生状態の変化を通知する
			if (UpdateState != null)
			{
				// Handlers run synchronously on the thread that called CallUpdateState, which
				// includes the thread delivering OnNotification.
				UpdateStateEventArgs e = new UpdateStateEventArgs(playerState);
				UpdateState(this, e);
			}
		}

		/// <summary>
		/// リスナ側への通知を行う関数。
		/// 他のスレッドから呼ばれる。
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">通知イベントの引数</param>
		private void OnNotification(object sender, ApNotifyEventArgs e)
		{
			PlayerLog.Info(MethodBase.GetCurrentMethod(), e.NotifyType.ToString());

			// Notifications that arrive after CloseFile, or after a PlayAfterClose hand-off, find
			// no control and are dropped.
			if (objPlayControl == null)
			{
				return;
			}

			switch (e.NotifyType)
			{
				case ApNotifyType.NotifyPlayStoped:
					{
						IPlayState objState;
						// 再生状態を取得する
						objPlayControl.GetState(out objState);
						// The state becomes Stop only when no state object comes back or it
						// reports 0; otherwise playerState keeps its value.
						if ((objState == null) || (objState.GetState() == 0))
						{
							// 再生状態をストップ状態にする
							playerState = PlayerState.Stop;
						}

						if (objState != null)
						{
							if (Marshal.IsComObject(objState)) Marshal.ReleaseComObject(objState);
						}

						// 音声再生後本体を閉じる
						if (playAfterClose == true)
						{
							// The control is not released within its own notification; it is
							// queued under releaseLock, and timerRelease_Tick releases it.
							lock (releaseLock)
							{
								releaseControlList.Add(objPlayControl);
								objPlayControl = null;
							}

							// 変数をクリアする
							mainFile = null;
							// Setting NotOpen here makes the CallUpdateState below report NotOpen
							// instead of Stop.
							playerState = PlayerState.NotOpen;

							// リリース用のタイマー
							timerRelease.Enabled = true;
						}

						// 再生状態の変化を通知
						CallUpdateState();
					}
					break;

				case ApNotifyType.NotifySpeakerChanged:
					{
						// 再生IF切換え終了時にデバイス切換え完了を受ける。
						string strDevice;
						// Only a non-negative result updates speakerName; no UpdateState event is
						// raised for a speaker change.
						if (objPlayControl.GetSpeakerDevice(out strDevice) >= 0)
						{
							speakerName = strDevice;
						}
					}
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// Runs on the thread that owns the Windows Forms timer and releases every queued control
		/// in one pass.
		/// </summary>
		private void timerRelease_Tick(object sender, EventArgs e)
		{
			// 1度だけにする
			timerRelease.Enabled = false;

			PlayerLog.Info(MethodBase.GetCurrentMethod(), string.Empty);
			try
			{
				lock (releaseLock)
				{
					for (int n = 0; n < releaseControlList.Count; n++)
					{
						if (Marshal.IsComObject(releaseControlList[n])) Marshal.ReleaseComObject(releaseControlList[n]);
						releaseControlList[n] = null;
					}

					releaseControlList.Clear();
				}
			}
			catch (Exception eError)
			{
				PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, eError);
			}
		}

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timerRelease = new System.Windows.Forms.Timer(this.components);

			// 
			// timerRelease
			// 
			this.timerRelease.Enabled = false;
			this.timerRelease.Interval = 100;
			this.timerRelease.Tick += new System.EventHandler(this.timerRelease_Tick);
		}
	}
}

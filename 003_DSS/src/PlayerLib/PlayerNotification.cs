/*
 * Turns callbacks from the player, the audio device layer and the converter into ApNotifyEventArgs
 * that each class raises through its Notification event. Each of the three classes implements one
 * callback interface. Each callback method builds the event type that matches it, raises the event
 * only when a handler is attached, and returns 0. Dispose detaches all handlers by setting the
 * event to null, and the finalizer calls Dispose, so after either call no further notifications
 * reach subscribers.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using DSS.DssFormat;

namespace DSS.PlayerLib
{
	/// <summary>
	/// Playerコンポーネントの Notification メッセージ通知情報クラス
	/// </summary>
	public class PlayerNotification : IDisposable, IPlayNotificationCB
	{
		/// <summary>
		/// Notification メッセージを通知するイベントによって呼び出されるイベントハンドラ。
		/// </summary>
		public event ApNotifyEventHandler Notification;

		/// <summary>PlayerNotification のデフォルトインスタンスを構築する。</summary>
		public PlayerNotification()
		{
		}

		/// <summary>デストラクタ</summary>
		~PlayerNotification()
		{
			Dispose();
		}

		/// <summary>インスタンスが占有しているリソースをすべて解放する。</summary>
		public void Dispose()
		{
			// Clearing the event removes every subscriber at once. The object can still receive
			// callbacks afterwards, but it raises nothing.
			Notification = null;
		}

		/// <summary>音声の読み込み・書き込み状態
		/// </summary>
		public virtual int OnProgress(int kind, int rate)
		{
			if (Notification != null)
			{
				// Kind 1 reports save progress, and any other kind reports open progress. The rate
				// is passed through unchanged.
				ApNotifyType type = (kind == 1 ? ApNotifyType.NotifySaveProgress : ApNotifyType.NotifyOpenProgress);
				ApNotifyEventArgs e = new ApNotifyEventArgs(type, rate);
				Notification(this, e);
			}

			return 0;
		}

		/// <summary>
		/// ファイルオープンプロシージャが終了したことを通知します。
		/// </summary>
		public virtual int OnOpenProcessEnded()
		{
			PlayerLog.Info(MethodBase.GetCurrentMethod(), string.Empty);

			if (Notification != null)
			{
				ApNotifyEventArgs e = new ApNotifyEventArgs(ApNotifyType.NotifyOpenProcessEnded);
				Notification(this, e);
			}

			return 0;
		}

		/// <summary>
		/// 再生が停止したことを通知します。
		/// </summary>
		public virtual int OnPlayStoped()
		{
			PlayerLog.Info(MethodBase.GetCurrentMethod(), string.Empty);

			if (Notification != null)
			{
				ApNotifyEventArgs e = new ApNotifyEventArgs(ApNotifyType.NotifyPlayStoped);
				Notification(this, e);
			}

			return 0;
		}

		/// <summary>
		/// ボリュームレベルが変更したことを通知を行う。
		/// </summary>
		public virtual int OnVolumeChanged(int iNewVolume, bool bMute)
		{
			PlayerLog.Info(MethodBase.GetCurrentMethod(), string.Empty);

			if (Notification != null)
			{
				// The new volume and the mute flag are passed through. The string argument, which
				// the device callbacks fill with a device name, is left empty here.
				ApNotifyEventArgs e = new ApNotifyEventArgs(ApNotifyType.NotifyVolumeChanged, string.Empty, iNewVolume, bMute);
				Notification(this, e);
			}

			return 0;
		}


		/// <summary>
		/// マイクレベルが変更したことを通知を行う。
		/// </summary>
		public virtual int OnMicrophoneLevelChanged(int iNewVolume)
		{
			PlayerLog.Info(MethodBase.GetCurrentMethod(), string.Empty);

			if (Notification != null)
			{
				// The microphone level uses the same volume form of the event, with mute always
				// false.
				ApNotifyEventArgs e = new ApNotifyEventArgs(ApNotifyType.NotifyMicrophoneLevelChanged, string.Empty, iNewVolume, false);
				Notification(this, e);
			}

			return 0;
		}

		/// <summary>
		/// スピーカーが変更したことを通知を行う。
		/// </summary>
		public virtual int OnSpeakerChanged()
		{
			PlayerLog.Info(MethodBase.GetCurrentMethod(), string.Empty);

			if (Notification != null)
			{
				ApNotifyEventArgs e = new ApNotifyEventArgs(ApNotifyType.NotifySpeakerChanged);
				Notification(this, e);
			}

			return 0;
		}

		/// <summary>
		/// マイクが変更したことを通知を行う。
		/// </summary>
		public virtual int OnMicrophoneChanged()
		{
			PlayerLog.Info(MethodBase.GetCurrentMethod(), string.Empty);

			if (Notification != null)
			{
				ApNotifyEventArgs e = new ApNotifyEventArgs(ApNotifyType.NotifyMicrophoneChanged);
				Notification(this, e);
			}

			return 0;
		}
	}

	public class AudioProcNotification : IDisposable, IApNotificationCB
	{
		/// <summary>
		/// Notification メッセージを通知するイベントによって呼び出されるイベントハンドラ。
		/// </summary>
		public event ApNotifyEventHandler Notification;

		/// <summary>
		/// AudioProcNotification のデフォルトインスタンスを構築する。
		/// </summary>
		public AudioProcNotification()
		{
		}

		/// <summary>
		/// デストラクタ
		/// </summary>
		~AudioProcNotification()
		{
			Dispose();
		}

		/// <summary>
		/// インスタンスが占有しているリソースをすべて解放する。
		/// </summary>
		public void Dispose()
		{
			Notification = null;
		}

		public virtual int OnSpeakerAdded(string DeviceName)
		{
			PlayerLog.Info(MethodBase.GetCurrentMethod(), string.Empty);

			if (Notification != null)
			{
				// The device name from the callback is handed to handlers unchanged, and the other
				// device callbacks below follow the same pattern.
				ApNotifyEventArgs e = new ApNotifyEventArgs(ApNotifyType.NotifySpeakerAdded, DeviceName);
				Notification(this, e);
			}

			return 0;
		}

		public virtual int OnSpeakerRemoved(string DeviceName)
		{
			PlayerLog.Info(MethodBase.GetCurrentMethod(), string.Empty);

			if (Notification != null)
			{
				ApNotifyEventArgs e = new ApNotifyEventArgs(ApNotifyType.NotifySpeakerRemoved, DeviceName);
				Notification(this, e);
			}

			return 0;
		}

		public virtual int OnMicrophoneAdded(string DeviceName)
		{
			PlayerLog.Info(MethodBase.GetCurrentMethod(), string.Empty);

			if (Notification != null)
			{
				ApNotifyEventArgs e = new ApNotifyEventArgs(ApNotifyType.NotifyMicrophoneAdded, DeviceName);
				Notification(this, e);
			}

			return 0;
		}

		public virtual int OnMicrophoneRemoved(string DeviceName)
		{
			PlayerLog.Info(MethodBase.GetCurrentMethod(), string.Empty);

			if (Notification != null)
			{
				ApNotifyEventArgs e = new ApNotifyEventArgs(ApNotifyType.NotifyMicrophoneRemoved, DeviceName);
				Notification(this, e);
			}

			return 0;
		}
	}

	/// <summary>
	/// ConverterコンポーネントのNotificationメッセージ通知情報クラス
	/// </summary>
	public class ConvertNotification : IDisposable, IConvertNotificationCB
	{
		/// <summary>
		/// Notification メッセージを通知するイベントによって呼び出されるイベントハンドラ。
		/// </summary>
		public event ApNotifyEventHandler Notification;

		/// <summary>
		/// ConvertNotification のデフォルトインスタンスを構築する。
		/// </summary>
		public ConvertNotification()
		{
		}

		/// <summary>
		/// デストラクタ
		/// </summary>
		~ConvertNotification()
		{
			Dispose();
		}

		/// <summary>
		/// インスタンスが占有しているリソースをすべて解放する。
		/// </summary>
		public void Dispose()
		{
			Notification = null;
		}

		/// <summary>音声変換の進捗率
		/// </summary>
		public virtual int OnProgress(int rate)
		{
			if (Notification != null)
			{
				// Conversion progress carries only the rate; unlike the player progress callback
				// there is no kind to tell open from save.
				ApNotifyEventArgs e = new ApNotifyEventArgs(ApNotifyType.NotifyConvertProgress, rate);
				Notification(this, e);
			}

			return 0;
		}

		/// <summary>
		/// 音声変換が終了したことを通知する
		/// </summary>
		public virtual int OnStopped()
		{
			PlayerLog.Info(MethodBase.GetCurrentMethod(), string.Empty);

			if (Notification != null)
			{
				// The stop notification carries no data, so handlers learn only that conversion
				// has ended.
				ApNotifyEventArgs e = new ApNotifyEventArgs(ApNotifyType.NotifyConvertStopped);
				Notification(this, e);
			}

			return 0;
		}
	}
}

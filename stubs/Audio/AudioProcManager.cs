// Stand-in: the audio engine's manager object (IAudioProcManager): defaults, temporary folder, sinks.
using System.Collections.Generic;
using System.Runtime.Remoting;
using DSS.PlayerLib;

namespace AudioProc
{
	public sealed class AudioProcManager
	{
		private static readonly List<IApNotificationCB> sinks = new List<IApNotificationCB>();

		public int GetDefaultSpeaker(out string deviceName) { deviceName = EngineSettings.DefaultSpeaker; return Hr.S_OK; }

		public int SetDefaultSpeaker(string deviceName)
		{
			if (!EngineSettings.IsSpeaker(deviceName)) return Hr.AP_E_DEVICE_NOT_FOUND;
			EngineSettings.DefaultSpeaker = deviceName;
			return Hr.S_OK;
		}

		public int GetDefaultMicrophone(out string deviceName) { deviceName = EngineSettings.DefaultMicrophone; return Hr.S_OK; }

		public int SetDefaultMicrophone(string deviceName)
		{
			if (!EngineSettings.IsMicrophone(deviceName)) return Hr.AP_E_DEVICE_NOT_FOUND;
			EngineSettings.DefaultMicrophone = deviceName;
			return Hr.S_OK;
		}

		public int GetDefaultVolume(out int volume) { volume = EngineSettings.DefaultVolume; return Hr.S_OK; }

		public int SetDefaultVolume(int volume) { EngineSettings.DefaultVolume = volume; return Hr.S_OK; }

		public int GetDefaultMicrophoneLevel(out int volume) { volume = EngineSettings.DefaultMicrophoneLevel; return Hr.S_OK; }

		public int SetDefaultMicrophoneLevel(int volume) { EngineSettings.DefaultMicrophoneLevel = volume; return Hr.S_OK; }

		public int GetTemporaryFolderPath(out string folderPath) { folderPath = EngineSettings.TemporaryFolder; return Hr.S_OK; }

		public int SetTemporaryFolderPath(string folderPath)
		{
			if (string.IsNullOrEmpty(folderPath)) return Hr.E_INVALIDARG;
			EngineSettings.TemporaryFolder = folderPath;
			return Hr.S_OK;
		}

		/// <summary>Device sinks: the devices here never change, so they are only kept.</summary>
		public int RegisterNotification(IApNotificationCB notification)
		{
			lock (sinks) { sinks.Add(notification); }
			return Hr.S_OK;
		}

		public int UnregisterNotification(IApNotificationCB notification)
		{
			lock (sinks) { sinks.Remove(notification); }
			return Hr.S_OK;
		}

		/// <summary>Stops a control the caller lets go of.</summary>
		public int AsyncRelease(object instance)
		{
			if (instance != null && RemotingServices.IsTransparentProxy(instance))
			{
				PlayControl control = ComObjectProxy.TargetOf(instance) as PlayControl;
				if (control != null)
				{
					control.Stop();
				}
			}
			return Hr.S_OK;
		}
	}
}

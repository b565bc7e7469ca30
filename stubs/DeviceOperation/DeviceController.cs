// Stand-in for the recorder library DSS.DeviceOperation: the device list holds one recorder whose storage is a folder on this machine.
using System;
using System.IO;

namespace DSS.DeviceOperation
{
	/// <summary>
	/// Lists the connected recorders. The recorder is "connected" while RecorderFolder names an
	/// existing folder (default: the environment variable DSS_RECORDER_FOLDER); setting another
	/// folder or null raises DISCONNECTED / CONNECTED to the listeners started by StartDeviceNotify.
	/// The suite tells a recorder's folders from the PC's by their volume (mount point), so the
	/// folder should be a mounted volume, as a real recorder's storage is.
	/// </summary>
	public class DeviceController
	{
		public enum DeviceConnectEvent
		{
			CONNECTED,
			DISCONNECTED
		}

		public class DeviceConnectEventArgs : EventArgs
		{
			public DeviceConnectEvent connectEvent;
			public Device targetDevice;

			public DeviceConnectEventArgs(DeviceConnectEvent connectEvent, Device targetDevice)
			{
				this.connectEvent = connectEvent;
				this.targetDevice = targetDevice;
			}
		}

		public delegate void DelegateDeviceConnectionNotify(object sender, DeviceConnectEventArgs e);

		/// <summary>Environment variable that names the recorder's storage folder.</summary>
		public const string RecorderFolderVariable = "DSS_RECORDER_FOLDER";

		private static readonly object sync = new object();
		private static DeviceController instance;
		private static string recorderFolder = Environment.GetEnvironmentVariable(RecorderFolderVariable);
		private static Device recorder;
		private bool notifying;

		public event DelegateDeviceConnectionNotify DeviceConnectionNotify;

		private DeviceController()
		{
		}

		public static DeviceController GetInstance()
		{
			lock (sync)
			{
				if (instance == null)
				{
					instance = new DeviceController();
				}
				return instance;
			}
		}

		/// <summary>
		/// The folder that is the recorder's storage (its DSS_FLDA..G folders lie in it).
		/// </summary>
		public static string RecorderFolder
		{
			get { lock (sync) { return recorderFolder; } }
			set
			{
				Device removed = null;
				Device added = null;
				lock (sync)
				{
					if (string.Equals(recorderFolder, value, StringComparison.Ordinal))
					{
						return;
					}
					removed = recorder;
					recorder = null;
					recorderFolder = value;
					added = CurrentRecorder();
				}
				DeviceController controller = GetInstance();
				if (removed != null)
				{
					removed.Disconnect();
					controller.Raise(DeviceConnectEvent.DISCONNECTED, removed);
				}
				if (added != null)
				{
					controller.Raise(DeviceConnectEvent.CONNECTED, added);
				}
			}
		}

		private static Device CurrentRecorder()
		{
			if (recorder == null && !string.IsNullOrEmpty(recorderFolder) && Directory.Exists(recorderFolder))
			{
				recorder = new Device(recorderFolder);
			}
			return recorder;
		}

		/// <summary>
		/// Connected devices (the recorder, when its folder exists).
		/// </summary>
		public DeviceResult GetDeviceList(out Device[] devices)
		{
			lock (sync)
			{
				Device device = CurrentRecorder();
				devices = device == null ? new Device[0] : new Device[] { device };
			}
			return DeviceResult.Success;
		}

		/// <summary>
		/// Starts the connect / disconnect notifications.
		/// </summary>
		public DeviceResult StartDeviceNotify()
		{
			notifying = true;
			return DeviceResult.Success;
		}

		private void Raise(DeviceConnectEvent connectEvent, Device device)
		{
			DelegateDeviceConnectionNotify handler = DeviceConnectionNotify;
			if (notifying && handler != null)
			{
				handler(this, new DeviceConnectEventArgs(connectEvent, device));
			}
		}
	}
}

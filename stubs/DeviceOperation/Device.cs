// Stand-in for the recorder library DSS.DeviceOperation: the recorder, its storage being a folder on this machine.
using System;

namespace DSS.DeviceOperation
{
	/// <summary>
	/// The recorder. Its storage (storageDev) is a folder, its settings (system data, mode, clock)
	/// are kept in that folder's SETTINGS.TXT; it has no microphone or speaker of its own, and no
	/// buttons that send events.
	/// </summary>
	public class Device
	{
		public const string ModelName = "Folder Recorder";
		/// <summary>Mode the recorder starts in: storage (mass storage) mode.</summary>
		private const uint StorageMode = 1;

		public delegate void DelegateButtonEventNotify(object sender, ButtonEventArgs e);

		/// <summary>Button presses (this recorder has no buttons that report).</summary>
		public event DelegateButtonEventNotify ButtonEventNotify;

		public StorageDevice storageDev;
		public AudioDevice audioDev;

		private bool notifyAllButtons = true;

		internal Device(string folder)
		{
			storageDev = new StorageDevice(this, folder);
			storageDev.odiDev = new OdiDevice(folder);
			audioDev = new AudioDevice();
		}

		internal bool Connected
		{
			get { return storageDev != null && storageDev.Connected; }
		}

		internal void Disconnect()
		{
			storageDev.Disconnect();
		}

		public DeviceResult GetModelName(out string modelName)
		{
			modelName = ModelName;
			return DeviceResult.Success;
		}

		/// <summary>Mode the recorder is set to (1 = storage mode, which it starts in).</summary>
		public DeviceResult GetMode(out uint mode)
		{
			string value = RecorderSettings.Get(storageDev.Folder, "Mode");
			if (value == null || !uint.TryParse(value, out mode))
			{
				mode = StorageMode;
			}
			return DeviceResult.Success;
		}

		public DeviceResult SetMode(uint mode)
		{
			RecorderSettings.Set(storageDev.Folder, "Mode", mode.ToString());
			return DeviceResult.Success;
		}

		/// <summary>Sets the recorder's clock.</summary>
		public DeviceResult SetDateTime(DateTime dateTime)
		{
			RecorderSettings.Set(storageDev.Folder, "DateTime", dateTime.ToString("yyyy-MM-dd HH:mm:ss"));
			return DeviceResult.Success;
		}

		public DeviceResult GetType(out DeviceTypeKind type)
		{
			type = DeviceTypeKind.TYPE_STORAGE;
			return DeviceResult.Success;
		}

		public SaveButton GetSaveButton()
		{
			return SaveButton.SaveButton_Stop;
		}

		/// <summary>Selects which buttons report (true: all).</summary>
		public DeviceResult SetButtonNotifyKind(bool all)
		{
			notifyAllButtons = all;
			return DeviceResult.Success;
		}

		public DeviceResult GetMicrophone(out string name)
		{
			name = null;
			return DeviceResult.NotSupported;
		}

		public DeviceResult GetSpeaker(out string name)
		{
			name = null;
			return DeviceResult.NotSupported;
		}

		/// <summary>Author ID set on the recorder.</summary>
		public DeviceResult GetAuthorID(ref string authorId)
		{
			string value = RecorderSettings.Get(storageDev.Folder, "AuthorID");
			if (value == null)
			{
				return DeviceResult.NoData;
			}
			authorId = value;
			return DeviceResult.Success;
		}

		public DeviceResult SetAuthorID(string authorId)
		{
			RecorderSettings.Set(storageDev.Folder, "AuthorID", authorId);
			return DeviceResult.Success;
		}

		internal bool IsNotifyAllButtons
		{
			get { return notifyAllButtons && ButtonEventNotify != null; }
		}
	}
}

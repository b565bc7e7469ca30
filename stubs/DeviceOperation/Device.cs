// Stand-in for the recorder library DSS.DeviceOperation: the recorder, its storage being a folder on this machine.
using System;
using System.IO;

namespace DSS.DeviceOperation
{
	/// <summary>
	/// The recorder. Its storage (storageDev) is a folder; it has no ODI system data, no
	/// microphone or speaker of its own, and no buttons that send events.
	/// </summary>
	public class Device
	{
		public const string ModelName = "Folder Recorder";

		public delegate void DelegateButtonEventNotify(object sender, ButtonEventArgs e);

		/// <summary>Button presses (this recorder has no buttons that report).</summary>
		public event DelegateButtonEventNotify ButtonEventNotify;

		public StorageDevice storageDev;
		public AudioDevice audioDev;

		private bool notifyAllButtons = true;

		internal Device(string folder)
		{
			storageDev = new StorageDevice(this, folder);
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

		/// <summary>Mode: 1 = storage (mass storage) mode, which is what a folder is.</summary>
		public DeviceResult GetMode(out uint mode)
		{
			mode = 1;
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

		/// <summary>
		/// Author ID set on the recorder: the first line of AUTHOR.TXT in its storage folder.
		/// </summary>
		public DeviceResult GetAuthorID(ref string authorId)
		{
			string file = Path.Combine(storageDev.Folder, "AUTHOR.TXT");
			if (!File.Exists(file))
			{
				return DeviceResult.NoData;
			}
			using (StreamReader reader = new StreamReader(file))
			{
				string line = reader.ReadLine();
				if (line == null)
				{
					return DeviceResult.NoData;
				}
				authorId = line.Trim();
			}
			return DeviceResult.Success;
		}

		internal bool IsNotifyAllButtons
		{
			get { return notifyAllButtons && ButtonEventNotify != null; }
		}
	}
}

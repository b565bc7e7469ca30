// Stand-in for the recorder library DSS.DeviceOperation: the recorder's storage, a folder on this machine.
using System;
using System.IO;

namespace DSS.DeviceOperation
{
	/// <summary>
	/// The recorder's storage: two volumes, its own memory (the storage folder) and the SD card
	/// (the storage folder's sub-folder SD, when there). Their voice folders are the sub-folders
	/// DSS_FLDA..DSS_FLDG.
	/// </summary>
	public class StorageDevice
	{
		internal static readonly string[] VOICE_FOLDERS = { "DSS_FLDA", "DSS_FLDB", "DSS_FLDC", "DSS_FLDD", "DSS_FLDE", "DSS_FLDF", "DSS_FLDG" };
		private const string SD_FOLDER = "SD";

		/// <summary>ODI system data (the recorder's settings kept in its folder).</summary>
		public OdiDevice odiDev;

		private readonly Device owner;
		private readonly string folder;
		private bool connected = true;
		private int downloadProgress;

		internal StorageDevice(Device owner, string folder)
		{
			this.owner = owner;
			this.folder = folder;
		}

		internal Device Owner
		{
			get { return owner; }
		}

		internal string Folder
		{
			get { return folder; }
		}

		internal bool Connected
		{
			get { return connected && Directory.Exists(folder); }
		}

		internal void Disconnect()
		{
			connected = false;
		}

		/// <summary>Download progress last reported by the PC (100 = finished).</summary>
		public int DownloadProgress
		{
			get { return downloadProgress; }
		}

		public DeviceResult GetVolumeNum(out uint volumeNum)
		{
			volumeNum = Connected ? 2u : 0u;
			return Connected ? DeviceResult.Success : DeviceResult.DeviceNotFound;
		}

		/// <summary>
		/// The volume names (media 0: the storage folder, 1: its SD folder) with a trailing
		/// separator, to which the callers append the voice folder names.
		/// </summary>
		public DeviceResult GetVolumeName(out string[] volumeNames)
		{
			if (!Connected)
			{
				volumeNames = new string[0];
				return DeviceResult.DeviceNotFound;
			}
			string root = folder.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
			volumeNames = new string[] { root, root + SD_FOLDER + Path.DirectorySeparatorChar };
			return DeviceResult.Success;
		}

		/// <summary>
		/// Name of a voice folder (DSS_FLDA..G) that exists on the media (0: own memory, 1: SD).
		/// </summary>
		public DeviceResult GetFolderName(DeviceVoiceFolderNo folderNo, byte media, out string folderName)
		{
			folderName = null;
			int index = (int)folderNo - 1;
			if (index < 0 || index >= VOICE_FOLDERS.Length || media > 1)
			{
				return DeviceResult.InvalidParameter;
			}
			string volume = media == 1 ? Path.Combine(folder, SD_FOLDER) : folder;
			if (!Directory.Exists(Path.Combine(volume, VOICE_FOLDERS[index])))
			{
				return DeviceResult.NoData;
			}
			folderName = VOICE_FOLDERS[index];
			return DeviceResult.Success;
		}

		/// <summary>Name of a voice folder on the active media (the SD card when set so and there).</summary>
		public DeviceResult GetFolderName(DeviceVoiceFolderNo folderNo, ref string folderName)
		{
			BasicGeneralSetting setting;
			odiDev.systemInfo.system3Info.GetBasicGeneralSetting(out setting);
			byte media = (byte)(setting.activeMediaSetting == MediaSetting.SD && Directory.Exists(Path.Combine(folder, SD_FOLDER)) ? 1 : 0);
			string name;
			DeviceResult result = GetFolderName(folderNo, media, out name);
			if (result == DeviceResult.Success)
			{
				folderName = name;
			}
			return result;
		}

		public DeviceResult SetDownloadProgress(int progress)
		{
			if (progress < 0 || progress > 100)
			{
				return DeviceResult.InvalidParameter;
			}
			downloadProgress = progress;
			return DeviceResult.Success;
		}
	}
}

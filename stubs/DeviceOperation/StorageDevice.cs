// Stand-in for the recorder library DSS.DeviceOperation: the recorder's storage, a folder on this machine.
using System;
using System.IO;

namespace DSS.DeviceOperation
{
	/// <summary>
	/// The recorder's storage: one volume, the storage folder. Its voice folders are the
	/// sub-folders DSS_FLDA..DSS_FLDG.
	/// </summary>
	public class StorageDevice
	{
		private static readonly string[] VOICE_FOLDERS = { "DSS_FLDA", "DSS_FLDB", "DSS_FLDC", "DSS_FLDD", "DSS_FLDE", "DSS_FLDF", "DSS_FLDG" };

		/// <summary>ODI system data (this recorder has none).</summary>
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
			volumeNum = Connected ? 1u : 0u;
			return Connected ? DeviceResult.Success : DeviceResult.DeviceNotFound;
		}

		/// <summary>
		/// The volume name: the storage folder with a trailing separator, to which the callers
		/// append the voice folder names.
		/// </summary>
		public DeviceResult GetVolumeName(out string[] volumeNames)
		{
			if (!Connected)
			{
				volumeNames = new string[0];
				return DeviceResult.DeviceNotFound;
			}
			volumeNames = new string[] { folder.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar };
			return DeviceResult.Success;
		}

		/// <summary>
		/// Name of a voice folder (DSS_FLDA..G) that exists in the storage folder.
		/// </summary>
		public DeviceResult GetFolderName(DeviceVoiceFolderNo folderNo, byte media, out string folderName)
		{
			folderName = null;
			int index = (int)folderNo - 1;
			if (index < 0 || index >= VOICE_FOLDERS.Length)
			{
				return DeviceResult.InvalidParameter;
			}
			if (!Directory.Exists(Path.Combine(folder, VOICE_FOLDERS[index])))
			{
				return DeviceResult.NoData;
			}
			folderName = VOICE_FOLDERS[index];
			return DeviceResult.Success;
		}

		public DeviceResult GetFolderName(DeviceVoiceFolderNo folderNo, ref string folderName)
		{
			string name;
			DeviceResult result = GetFolderName(folderNo, 0, out name);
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

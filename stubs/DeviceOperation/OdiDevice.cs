// Stand-in for the recorder library DSS.DeviceOperation: ODI system data of a recorder (the folder recorder's settings and its seven voice folders).
using System;

namespace DSS.DeviceOperation
{
	/// <summary>
	/// ODI data of a recorder: system, recorder and dealer information. The folder recorder
	/// reports system3 data kept in its folder (general setting, work types) and seven voice
	/// folders; the rest holds only what is set.
	/// </summary>
	public class OdiDevice
	{
		public SystemInfo systemInfo;
		public RecorderInfo recorderInfo;
		public DealerOptionInfo dealerOptionInfo;

		internal OdiDevice(string folder)
		{
			systemInfo = new SystemInfo();
			systemInfo.system3Info = new System3Info(folder);
			recorderInfo = new RecorderInfo();
			recorderInfo.CoreInfo = new RecorderCoreInfo();
			recorderInfo.CoreInfo.maxVoiceFolder = 7;
		}
	}

	public class SystemInfo
	{
		public System3Info system3Info;
		public ClassicSystemInfo classicSystemInfo;
	}

	/// <summary>System3 data: the general setting (Media) and the work types (WorkTypes, by commas) from the recorder's settings, and the properties of its seven voice folders.</summary>
	public class System3Info
	{
		public FolderPropertyList FolderProperties;
		public DictationSetting Dictation;
		private readonly string folder;

		internal System3Info(string folder)
		{
			this.folder = folder;
			// DSS_FLDA..G: enabled, unlocked, not encrypted, no work type assigned
			int count = StorageDevice.VOICE_FOLDERS.Length;
			FolderProperties = new FolderPropertyList();
			FolderProperties.numOfEntry = count;
			FolderProperties.folderNameList = (string[])StorageDevice.VOICE_FOLDERS.Clone();
			FolderProperties.folderPropertyList = new EnableSetting[count];
			FolderProperties.folderPropertyLockSettingList = new LockSetting[count];
			FolderProperties.encryptionflgList = new OnOffSetting[count];
			FolderProperties.assignedWorkTypeList = new int[count];
			for (int i = 0; i < count; i++)
			{
				FolderProperties.folderPropertyList[i] = EnableSetting.Enabled;
				FolderProperties.assignedWorkTypeList[i] = -1;
			}
		}

		public DeviceResult GetFolderPropertyList(out FolderPropertyList list) { list = FolderProperties; return Result(list); }
		public DeviceResult GetDictationSetting(ref DictationSetting setting) { if (Dictation != null) { setting = Dictation; } return Result(Dictation); }

		/// <summary>The active media: SD when set so, else the recorder's own memory (MicroSD).</summary>
		public DeviceResult GetBasicGeneralSetting(out BasicGeneralSetting setting)
		{
			setting = new BasicGeneralSetting();
			if (string.Equals(RecorderSettings.Get(folder, "Media"), MediaSetting.SD.ToString(), StringComparison.OrdinalIgnoreCase))
			{
				setting.activeMediaSetting = MediaSetting.SD;
			}
			return DeviceResult.Success;
		}

		public DeviceResult SetBasicGeneralSetting(BasicGeneralSetting setting)
		{
			if (setting == null || (setting.activeMediaSetting != MediaSetting.SD && setting.activeMediaSetting != MediaSetting.MicroSD))
			{
				return DeviceResult.InvalidParameter;
			}
			RecorderSettings.Set(folder, "Media", setting.activeMediaSetting.ToString());
			return DeviceResult.Success;
		}

		public DeviceResult GetWorkTypeList(out WorkTypeList list)
		{
			string value = RecorderSettings.Get(folder, "WorkTypes");
			list = null;
			if (value == null)
			{
				return DeviceResult.NoData;
			}
			list = new WorkTypeList();
			list.workTypeNameList = Array.ConvertAll(value.Split(','), delegate(string name) { return name.Trim(); });
			list.workTypeListEntry = list.workTypeNameList.Length;
			return DeviceResult.Success;
		}

		public DeviceResult SetWorkTypeList(WorkTypeList list)
		{
			if (list == null)
			{
				return DeviceResult.InvalidParameter;
			}
			RecorderSettings.Set(folder, "WorkTypes", string.Join(",", list.workTypeNameList));
			return DeviceResult.Success;
		}

		internal static DeviceResult Result(object value)
		{
			return value == null ? DeviceResult.NoData : DeviceResult.Success;
		}
	}

	public class ClassicSystemInfo
	{
		public MediaSetting ActiveMedia = MediaSetting.ErrorUnknown;
		public WorkTypeIDTable WorkTypeIDs;

		public DeviceResult GetActiveMedia(out MediaSetting media) { media = ActiveMedia; return media == MediaSetting.ErrorUnknown ? DeviceResult.NoData : DeviceResult.Success; }
		public DeviceResult GetWorkTypeIDTable(out WorkTypeIDTable table) { table = WorkTypeIDs; return System3Info.Result(table); }
	}

	public class RecorderInfo
	{
		public RecorderFolderStructure FolderStructure;
		public RecorderCoreInfo CoreInfo;

		public DeviceResult GetRecorderFolderStructure(out RecorderFolderStructure structure) { structure = FolderStructure; return System3Info.Result(structure); }
		public DeviceResult GetRecorderCoreInfo(out RecorderCoreInfo info) { info = CoreInfo; return System3Info.Result(info); }
	}

	public class DealerOptionInfo
	{
		public FunctionCustomizeInfo FunctionCustomize;

		public DeviceResult GetFunctionCustomizeInfo(out FunctionCustomizeInfo info) { info = FunctionCustomize; return System3Info.Result(info); }
	}
}

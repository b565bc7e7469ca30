// Stand-in for the recorder library DSS.DeviceOperation: ODI system data of a recorder (the folder recorder has none).
namespace DSS.DeviceOperation
{
	/// <summary>
	/// ODI data of a recorder: system, recorder and dealer information. The folder recorder
	/// reports no ODI data (StorageDevice.odiDev is null), so these hold only what is set.
	/// </summary>
	public class OdiDevice
	{
		public SystemInfo systemInfo;
		public RecorderInfo recorderInfo;
		public DealerOptionInfo dealerOptionInfo;
	}

	public class SystemInfo
	{
		public System3Info system3Info;
		public ClassicSystemInfo classicSystemInfo;
	}

	public class System3Info
	{
		public FolderPropertyList FolderProperties;
		public BasicGeneralSetting GeneralSetting;
		public WorkTypeList WorkTypes;
		public DictationSetting Dictation;

		public DeviceResult GetFolderPropertyList(out FolderPropertyList list) { list = FolderProperties; return Result(list); }
		public DeviceResult GetBasicGeneralSetting(out BasicGeneralSetting setting) { setting = GeneralSetting; return Result(setting); }
		public DeviceResult GetWorkTypeList(out WorkTypeList list) { list = WorkTypes; return Result(list); }
		public DeviceResult GetDictationSetting(ref DictationSetting setting) { if (Dictation != null) { setting = Dictation; } return Result(Dictation); }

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

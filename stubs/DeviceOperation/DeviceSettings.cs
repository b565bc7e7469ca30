// Stand-in for the recorder library DSS.DeviceOperation: setting records read from a recorder.
namespace DSS.DeviceOperation
{
	/// <summary>Folder properties of a recorder (one entry per voice folder).</summary>
	public class FolderPropertyList
	{
		public int numOfEntry;
		public string[] folderNameList = new string[0];
		public EnableSetting[] folderPropertyList = new EnableSetting[0];
		public LockSetting[] folderPropertyLockSettingList = new LockSetting[0];
		public OnOffSetting[] encryptionflgList = new OnOffSetting[0];
		/// <summary>Index into WorkTypeList.workTypeNameList, or -1.</summary>
		public int[] assignedWorkTypeList = new int[0];
	}

	public class WorkTypeListEntry
	{
		public string workTypeName;
	}

	/// <summary>Work types of a recorder.</summary>
	public class WorkTypeList
	{
		/// <summary>Number of entries in workTypeNameList.</summary>
		public int workTypeListEntry;
		public string[] workTypeNameList = new string[0];
	}

	public class WorkTypeIDTable
	{
		public string[] workTypeIDList = new string[0];
	}

	public class BasicGeneralSetting
	{
		public MediaSetting activeMediaSetting = MediaSetting.MicroSD;
	}

	public class DictationSetting
	{
		public DownloadSetting downloadFileSetting = DownloadSetting.None;
	}

	public class RecorderFolderStructure
	{
		public string voiceFolderPath;
		public string voiceFolderNameFormat;
		public byte voiceFolderNumberingFormat;
	}

	public class RecorderCoreInfo
	{
		public int maxVoiceFolder;
	}

	public class FunctionCustomizeInfo
	{
		public int maxVoiceFolder;
	}

	/// <summary>Recorder folder structure object (RFSO) definitions.</summary>
	public static class RFSO
	{
		public static class LongName
		{
			public enum VoiceFolderNumberingFormatType : byte
			{
				Upper = 0,
				Lower = 1,
				Number = 2
			}
		}
	}
}

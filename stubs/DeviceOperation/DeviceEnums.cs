// Stand-in for the recorder library DSS.DeviceOperation: the enumerations of the device calls.
using System;

namespace DSS.DeviceOperation
{
	/// <summary>Part of a device an AutoCriticalSection is taken for.</summary>
	public enum DeviceObjectKind
	{
		Device,
		StorageDevice,
		ODI,
		Communication,
		DeviceObjectKind_StorageDevice_OdiDevice_SystemInfo_ClassicSystemInfo,
		AUDIO,
		Microphone
	}

	/// <summary>Voice folder number (folder A = 1 ... G = 7).</summary>
	public enum DeviceVoiceFolderNo : uint
	{
		FolderA = 1,
		FolderB,
		FolderC,
		FolderD,
		FolderE,
		FolderF,
		FolderG
	}

	/// <summary>
	/// Recording media of a recorder. A class, as the callers hold "no media" as null; the
	/// values convert to the media index used for the volume list (MicroSD 0, SD 1).
	/// </summary>
	public sealed class MediaSetting
	{
		public static readonly MediaSetting MicroSD = new MediaSetting(0, "MicroSD");
		public static readonly MediaSetting SD = new MediaSetting(1, "SD");
		public static readonly MediaSetting Auto = new MediaSetting(2, "Auto");
		public static readonly MediaSetting ErrorUnknown = new MediaSetting(-1, "ErrorUnknown");
		public static readonly MediaSetting MediaSetting_Device = MicroSD;
		public static readonly MediaSetting MediaSetting_Sd = SD;
		public static readonly MediaSetting MediaSetting_Unknown = ErrorUnknown;

		private readonly int value;
		private readonly string name;

		private MediaSetting(int value, string name)
		{
			this.value = value;
			this.name = name;
		}

		public static explicit operator int(MediaSetting media)
		{
			return media == null ? -1 : media.value;
		}

		public override string ToString()
		{
			return name;
		}
	}

	public enum EnableSetting { Disabled = 0, Enabled = 1 }
	public enum LockSetting { Unlocked = 0, Locked = 1 }
	public enum OnOffSetting { Off = 0, On = 1 }
	public enum OnOff { Off = 0, On = 1 }
	public enum DownloadSetting { None = 0, Enable = 1, Disable = 2 }

	[Flags]
	public enum DeviceTypeKind : uint
	{
		TYPE_STORAGE = 0x0001,
		TYPE_V3 = 0x0100,
		TYPE_V3_GT800 = 0x0300
	}

	/// <summary>Kinds of the port audio events (bit flags of the connect notification).</summary>
	[Flags]
	public enum PortAudioDevice : uint
	{
		PAE_CONNECT = 0x0001,
		PAE_DISCONNECT = 0x0002
	}

	public enum ButtonNotifyButtonKind
	{
		Stop, Play, Rew, Ff, Rec, Erase, Index, Menu, Folder, Disp, New, Rev, VolDown, VolUp, FuncA, FuncB, FuncC
	}

	public enum SaveButton
	{
		SaveButton_Stop, SaveButton_Play, SaveButton_Rew, SaveButton_Ff, SaveButton_Rec, SaveButton_Erase, SaveButton_Index,
		SaveButton_Menu, SaveButton_Folder, SaveButton_Disp, SaveButton_New, SaveButton_Rev, SaveButton_VolDown, SaveButton_VolUp,
		SaveButton_FuncA, SaveButton_FuncB, SaveButton_FuncC, SaveButton_Folder_New
	}

	public enum ButtonEvent { Down, Up, Hold }

	public enum LEDSwitchCondition { NONE, UNKNOWN, OperationOrBatteryOut, OperationOrPowerOff }

	/// <summary>Microphone sensitivity.</summary>
	public enum AudioRecSense { Mute = 0, Low = 1, Middle = 2, High = 3 }

	public class ButtonEventArgs : EventArgs
	{
		public ButtonNotifyButtonKind eventButton;
		public ButtonEvent buttonEvent;
	}
}

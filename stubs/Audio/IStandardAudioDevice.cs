// Stand-in: the audio engine's system default speaker interface (AudioProc type library).
using System;
using System.Runtime.InteropServices;

namespace DSS.PlayerLib
{
	[Guid("c549c068-2812-4b7c-9839-47cb240408b6"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IStandardAudioDevice
	{
		[PreserveSig] Int32 GetSpeaker([MarshalAs(UnmanagedType.LPWStr)] out string name);
		[PreserveSig] Int32 SetSpeaker([MarshalAs(UnmanagedType.LPWStr)] string name);
	}
}

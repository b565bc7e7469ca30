// Stand-in: the audio engine's device callback interface (AudioProc type library).
using System;
using System.Runtime.InteropServices;

namespace DSS.PlayerLib
{
	[Guid("1114716a-b8d0-46e0-8d93-894e351c36a2"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IApNotificationCB
	{
		[PreserveSig] Int32 OnSpeakerAdded([MarshalAs(UnmanagedType.LPWStr)] string deviceName);
		[PreserveSig] Int32 OnSpeakerRemoved([MarshalAs(UnmanagedType.LPWStr)] string deviceName);
		[PreserveSig] Int32 OnMicrophoneAdded([MarshalAs(UnmanagedType.LPWStr)] string deviceName);
		[PreserveSig] Int32 OnMicrophoneRemoved([MarshalAs(UnmanagedType.LPWStr)] string deviceName);
	}
}

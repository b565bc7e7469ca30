// Stand-in: the audio engine's player callback interface (AudioProc type library).
using System;
using System.Runtime.InteropServices;

namespace DSS.PlayerLib
{
	[Guid("9b95c581-164c-4001-aff4-ec77f6159369"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IPlayNotificationCB
	{
		/// <summary>kind 0: open (read) progress, 1: save (write) progress; rate 0-100.</summary>
		[PreserveSig] Int32 OnProgress(Int32 kind, Int32 rate);
		[PreserveSig] Int32 OnOpenProcessEnded();
		[PreserveSig] Int32 OnPlayStoped();
		[PreserveSig] Int32 OnVolumeChanged(Int32 volume, [MarshalAs(UnmanagedType.Bool)] bool mute);
		[PreserveSig] Int32 OnMicrophoneLevelChanged(Int32 level);
		[PreserveSig] Int32 OnSpeakerChanged();
		[PreserveSig] Int32 OnMicrophoneChanged();
	}
}

// Stand-in: the audio engine's microphone list interface (AudioProc type library).
using System;
using System.Runtime.InteropServices;

namespace DSS.PlayerLib
{
	[Guid("7f318962-db6f-43af-8393-f56e0ad132e2"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IEnumMicrophoneDevice
	{
		/// <summary>Returns the count itself.</summary>
		[PreserveSig] Int32 GetCount();
		[PreserveSig] Int32 GetDeviceName(Int32 index, [MarshalAs(UnmanagedType.LPWStr)] out string name);
	}
}

// Stand-in: the audio engine's speaker list interface (AudioProc type library).
using System;
using System.Runtime.InteropServices;

namespace DSS.PlayerLib
{
	[Guid("1a9a0d38-5ce9-4af0-a2c2-1767556f2c67"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IEnumSpeakerDevice
	{
		/// <summary>Returns the count itself.</summary>
		[PreserveSig] Int32 GetCount();
		[PreserveSig] Int32 GetDeviceName(Int32 index, [MarshalAs(UnmanagedType.LPWStr)] out string name);
		/// <summary>Returns the index of the system's standard speaker, or -1.</summary>
		[PreserveSig] Int32 GetStandardDevice();
	}
}

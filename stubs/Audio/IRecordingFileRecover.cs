// Stand-in: the audio engine's interface for recordings cut off by a crash (AudioProc type library).
using System;
using System.Runtime.InteropServices;

namespace DSS.PlayerLib
{
	[Guid("0167255e-e96b-4b9a-ade1-44b49c4b5b01"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IRecordingFileRecover
	{
		[PreserveSig] [return: MarshalAs(UnmanagedType.Bool)] bool IsPossibleRecovery();
		/// <summary>Returns the count itself.</summary>
		[PreserveSig] Int32 GetRecoveryCount();
		[PreserveSig] Int32 GetRecoveryFilePath(Int32 index, [MarshalAs(UnmanagedType.LPWStr)] out string path);
		[PreserveSig] Int32 Recovery();
		/// <summary>Returns the count itself.</summary>
		[PreserveSig] Int32 GetRecoveredCount();
		[PreserveSig] Int32 GetRecoveredFilePath(Int32 index, [MarshalAs(UnmanagedType.LPWStr)] out string path);
		[PreserveSig] Int32 DeleteAllFiles();
	}
}

// Stand-ins for the MAPI COM interfaces and structure that 009's unmanaged wrapper holds (no member of them is called).
using System;
using System.Runtime.InteropServices;

namespace DSS.Mail.Mapi
{
	/// <summary>MAPI message store (IMsgStore).</summary>
	public interface IMsgStore { }

	/// <summary>MAPI folder (IMAPIFolder).</summary>
	public interface IMAPIFolder { }

	/// <summary>MAPI SBinary: byte count and pointer to the bytes.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct _SBinary
	{
		public uint cb;
		public IntPtr lpb;
	}
}

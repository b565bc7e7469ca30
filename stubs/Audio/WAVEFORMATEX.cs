// Stand-in: the Windows SDK WAVEFORMATEX structure (mmreg.h), the fields WaveHeader reads.
using System.Runtime.InteropServices;

namespace DSS.UtilityLib
{
	[StructLayout(LayoutKind.Sequential, Pack = 2)]
	public struct WAVEFORMATEX
	{
		public ushort wFormatTag;
		public ushort nChannels;
		public uint nSamplesPerSec;
		public uint nAvgBytesPerSec;
		public ushort nBlockAlign;
		public ushort wBitsPerSample;
		public ushort cbSize;
	}
}

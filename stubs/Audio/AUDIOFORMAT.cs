// Stand-in: the audio engine's format structure (AudioProc type library), as PlayerLib passes it.
using System.Runtime.InteropServices;

namespace DSS.PlayerLib
{
	[StructLayout(LayoutKind.Sequential)]
	public struct AUDIOFORMAT
	{
		public byte FileType;
		public byte Quality;
		public uint Encrypt;
		public ushort Channels;
		public uint SamplesPerSec;
		public uint BitsPerSec;
		public ushort BitsPerSample;

		public AUDIOFORMAT(byte fileType, byte quality, uint encrypt, ushort channels, uint samplesPerSec, uint bitsPerSec, ushort bitsPerSample)
		{
			FileType = fileType;
			Quality = quality;
			Encrypt = encrypt;
			Channels = channels;
			SamplesPerSec = samplesPerSec;
			BitsPerSec = bitsPerSec;
			BitsPerSample = bitsPerSample;
		}
	}
}

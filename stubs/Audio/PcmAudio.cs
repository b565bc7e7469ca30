// Stand-in: the engine's codec, for PCM WAV only (reads and writes RIFF files, converts PCM formats).
using System;
using System.IO;
using System.Text;
using DSS.PlayerLib;

namespace AudioProc
{
	/// <summary>
	/// PCM samples with their format. DSS, DS2, WMA and MP3 cannot be coded here: loading one, or
	/// asking for one as output, gives the engine's "not supported" result.
	/// </summary>
	internal sealed class PcmAudio
	{
		internal const byte WavFileType = 7;

		internal int Channels;
		internal int SampleRate;
		internal int Bits;
		internal byte[] Data = new byte[0];
		/// <summary>What follows the RIFF chunk in the file (the dictation header block): split and join keep it.</summary>
		internal byte[] Trailer = new byte[0];

		internal int BlockAlign { get { return Channels * Bits / 8; } }

		internal long BytesPerSec { get { return (long)SampleRate * BlockAlign; } }

		internal uint Duration { get { return (uint)(Data.Length * 1000L / BytesPerSec); } }

		/// <summary>Byte offset of a time in ms, on a sample boundary and inside the data.</summary>
		internal int Offset(uint ms)
		{
			long off = (long)ms * SampleRate / 1000 * BlockAlign;
			return (int)Math.Min(off, Data.Length - Data.Length % BlockAlign);
		}

		internal PcmAudio Empty()
		{
			return new PcmAudio { Channels = Channels, SampleRate = SampleRate, Bits = Bits };
		}

		internal static int FromFormat(AUDIOFORMAT format, out PcmAudio audio)
		{
			audio = null;
			if (format.FileType != WavFileType)
			{
				return Hr.AP_E_FORMAT_NOT_SUPPORT;
			}
			if (format.Channels < 1 || format.Channels > 2 || format.SamplesPerSec == 0
				|| (format.BitsPerSample != 8 && format.BitsPerSample != 16))
			{
				return Hr.E_INVALIDARG;
			}
			audio = new PcmAudio { Channels = format.Channels, SampleRate = (int)format.SamplesPerSec, Bits = format.BitsPerSample };
			return Hr.S_OK;
		}

		internal AUDIOFORMAT ToFormat()
		{
			return new AUDIOFORMAT(WavFileType, 255, 0, (ushort)Channels, (uint)SampleRate, (uint)(BytesPerSec * 8), (ushort)Bits);
		}

		internal static int Load(string path, out PcmAudio audio)
		{
			audio = null;
			if (string.IsNullOrEmpty(path) || !File.Exists(path))
			{
				return Hr.AP_E_FILE_NOT_FOUND;
			}
			byte[] bytes;
			try
			{
				bytes = File.ReadAllBytes(path);
			}
			catch (IOException)
			{
				return Hr.AP_E_DISK_IO;
			}
			catch (UnauthorizedAccessException)
			{
				return Hr.AP_E_DISK_IO;
			}
			if (bytes.Length < 12 || Encoding.ASCII.GetString(bytes, 0, 4) != "RIFF" || Encoding.ASCII.GetString(bytes, 8, 4) != "WAVE")
			{
				// DSS, DS2, WMA, MP3 or anything else: the engine has no codec for it here.
				return Hr.AP_E_FILE_NOT_SUPPORT;
			}
			PcmAudio a = new PcmAudio();
			bool fmt = false;
			int pos = 12;
			while (pos + 8 <= bytes.Length)
			{
				string id = Encoding.ASCII.GetString(bytes, pos, 4);
				int size = BitConverter.ToInt32(bytes, pos + 4);
				int body = pos + 8;
				if (size < 0 || body + size > bytes.Length)
				{
					size = bytes.Length - body;
				}
				if (id == "fmt " && size >= 16)
				{
					if (BitConverter.ToUInt16(bytes, body) != 1)
					{
						return Hr.AP_E_FILE_NOT_SUPPORT;
					}
					a.Channels = BitConverter.ToUInt16(bytes, body + 2);
					a.SampleRate = BitConverter.ToInt32(bytes, body + 4);
					a.Bits = BitConverter.ToUInt16(bytes, body + 14);
					fmt = true;
				}
				else if (id == "data" && fmt)
				{
					a.Data = new byte[size - size % Math.Max(1, a.BlockAlign)];
					Buffer.BlockCopy(bytes, body, a.Data, 0, a.Data.Length);
					if (a.Channels < 1 || a.SampleRate <= 0 || (a.Bits != 8 && a.Bits != 16))
					{
						return Hr.AP_E_FILE_NOT_SUPPORT;
					}
					long riffEnd = 8L + BitConverter.ToUInt32(bytes, 4);
					if (riffEnd >= body + size && riffEnd < bytes.Length)
					{
						a.Trailer = new byte[bytes.Length - riffEnd];
						Buffer.BlockCopy(bytes, (int)riffEnd, a.Trailer, 0, a.Trailer.Length);
					}
					audio = a;
					return Hr.S_OK;
				}
				pos = body + size + (size & 1);
			}
			return Hr.AP_E_FILE_BROKEN;
		}

		internal int Save(string path)
		{
			try
			{
				string dir = Path.GetDirectoryName(path);
				if (!string.IsNullOrEmpty(dir))
				{
					Directory.CreateDirectory(dir);
				}
				using (BinaryWriter w = new BinaryWriter(File.Create(path)))
				{
					w.Write(Encoding.ASCII.GetBytes("RIFF"));
					w.Write(36 + Data.Length);
					w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
					w.Write(16);
					w.Write((ushort)1);
					w.Write((ushort)Channels);
					w.Write(SampleRate);
					w.Write((int)BytesPerSec);
					w.Write((ushort)BlockAlign);
					w.Write((ushort)Bits);
					w.Write(Encoding.ASCII.GetBytes("data"));
					w.Write(Data.Length);
					w.Write(Data);
					w.Write(Trailer);
				}
				return Hr.S_OK;
			}
			catch (IOException)
			{
				return Hr.AP_E_DISK_IO;
			}
			catch (UnauthorizedAccessException)
			{
				return Hr.AP_E_DISK_IO;
			}
		}

		/// <summary>The part from start to end (ms).</summary>
		internal PcmAudio Slice(uint start, uint end)
		{
			PcmAudio a = Empty();
			int s = Offset(start);
			int e = Math.Max(s, Offset(end));
			a.Data = new byte[e - s];
			Buffer.BlockCopy(Data, s, a.Data, 0, a.Data.Length);
			return a;
		}

		/// <summary>These samples followed by other's, rewritten into this format first.</summary>
		internal void Append(PcmAudio other)
		{
			byte[] add = other.ConvertTo(this).Data;
			byte[] all = new byte[Data.Length + add.Length];
			Buffer.BlockCopy(Data, 0, all, 0, Data.Length);
			Buffer.BlockCopy(add, 0, all, Data.Length, add.Length);
			Data = all;
		}

		/// <summary>The samples rewritten into the channels, rate and sample size of format.</summary>
		internal PcmAudio ConvertTo(PcmAudio format)
		{
			PcmAudio a = format.Empty();
			if (a.Channels == Channels && a.SampleRate == SampleRate && a.Bits == Bits)
			{
				a.Data = (byte[])Data.Clone();
				return a;
			}
			int frames = Data.Length / BlockAlign;
			long outFrames = (long)frames * a.SampleRate / SampleRate;
			a.Data = new byte[outFrames * a.BlockAlign];
			for (long f = 0; f < outFrames; f++)
			{
				int src = (int)(f * SampleRate / a.SampleRate);
				for (int c = 0; c < a.Channels; c++)
				{
					int v;
					if (Channels == a.Channels)
					{
						v = Sample(src, c);
					}
					else if (a.Channels == 1)
					{
						v = (Sample(src, 0) + Sample(src, 1)) / 2;
					}
					else
					{
						v = Sample(src, 0);
					}
					a.SetSample((int)f, c, v);
				}
			}
			return a;
		}

		/// <summary>A sample as a signed 16-bit value.</summary>
		internal int Sample(int frame, int channel)
		{
			int off = frame * BlockAlign + channel * Bits / 8;
			return Bits == 16 ? BitConverter.ToInt16(Data, off) : (Data[off] - 128) << 8;
		}

		private void SetSample(int frame, int channel, int value)
		{
			int off = frame * BlockAlign + channel * Bits / 8;
			if (Bits == 16)
			{
				Data[off] = (byte)value;
				Data[off + 1] = (byte)(value >> 8);
			}
			else
			{
				Data[off] = (byte)((value >> 8) + 128);
			}
		}
	}
}

// Stand-in: the audio engine's split object (ISplitControl) for PCM WAV.
using System.Collections.Generic;
using DSS.PlayerLib;

namespace AudioProc
{
	/// <summary>
	/// Each added output file gets the samples from its position to the next output's position
	/// (in position order), the last one to the end, rewritten into the output format.
	/// </summary>
	public sealed class SplitControl : ConvertControl
	{
		private PcmAudio source;
		private AUDIOFORMAT format;
		private bool formatSet;
		private readonly List<KeyValuePair<uint, string>> parts = new List<KeyValuePair<uint, string>>();

		public int Prepare(string srcPath, string password)
		{
			parts.Clear();
			return PcmAudio.Load(srcPath, out source);
		}

		public int SetAudioFormat(ref AUDIOFORMAT format)
		{
			if (source != null)
			{
				PcmAudio check;
				int hr = OutputFormat(true, format, source, out check);
				if (hr != Hr.S_OK) return hr;
			}
			this.format = format;
			formatSet = true;
			return Hr.S_OK;
		}

		public int AddSplitInfo(string path, string password, uint position)
		{
			if (string.IsNullOrEmpty(path)) return Hr.E_INVALIDARG;
			if (source != null && position > source.Duration) return Hr.E_INVALIDARG;
			parts.Add(new KeyValuePair<uint, string>(position, path));
			return Hr.S_OK;
		}

		internal override int Check()
		{
			return source == null || parts.Count == 0 ? Hr.AP_E_FILE_NOT_OPEN : Hr.S_OK;
		}

		internal override int Work()
		{
			List<KeyValuePair<uint, string>> sorted = new List<KeyValuePair<uint, string>>(parts);
			sorted.Sort((a, b) => a.Key.CompareTo(b.Key));
			for (int i = 0; i < sorted.Count; i++)
			{
				uint end = i + 1 < sorted.Count ? sorted[i + 1].Key : source.Duration;
				PcmAudio output;
				int hr = OutputFormat(formatSet, format, source, out output);
				if (hr != Hr.S_OK) return hr;
				output.Append(source.Slice(sorted[i].Key, end));
				output.Trailer = source.Trailer;
				hr = output.Save(sorted[i].Value);
				if (hr != Hr.S_OK) return hr;
				RecordingHeader.WriteLength(sorted[i].Value, output.Duration);
				if (!Report((uint)(95 * (i + 1) / sorted.Count))) return Hr.S_FALSE;
			}
			return Hr.S_OK;
		}
	}
}

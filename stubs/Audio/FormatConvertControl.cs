// Stand-in: the audio engine's format conversion object (IFormatConvertControl) for PCM WAV.
using System.Collections.Generic;
using DSS.PlayerLib;

namespace AudioProc
{
	/// <summary>
	/// Writes the source, or the selected parts of it in order, as a WAV in the output format.
	/// Noise cancel and encryption have no effect on WAV output. The source's header block is kept.
	/// </summary>
	public sealed class FormatConvertControl : ConvertControl
	{
		private PcmAudio source;
		private string outputPath;
		private AUDIOFORMAT format;
		private bool formatSet;
		private bool encryptVersion;
		private int noiseCancel;
		private readonly List<uint[]> selections = new List<uint[]>();

		public int Prepare(string destPath, string srcPath, string password, ref AUDIOFORMAT format)
		{
			int hr = PcmAudio.Load(srcPath, out source);
			if (hr != Hr.S_OK) return hr;
			PcmAudio check;
			hr = OutputFormat(true, format, source, out check);
			if (hr != Hr.S_OK) return hr;
			this.format = format;
			formatSet = true;
			outputPath = destPath;
			selections.Clear();
			return Hr.S_OK;
		}

		public int GetOutputPath(out string path) { path = outputPath; return Hr.S_OK; }
		public int SetOutputPath(string path, string password) { outputPath = path; return Hr.S_OK; }
		public int SetEncryptVersion(bool mode) { encryptVersion = mode; return Hr.S_OK; }
		public int GetAudioFormat(out AUDIOFORMAT format) { format = this.format; return Hr.S_OK; }

		public int SetAudioFormat(ref AUDIOFORMAT format)
		{
			this.format = format;
			formatSet = true;
			return Hr.S_OK;
		}

		public int AddSelection(uint start, uint end)
		{
			if (end <= start) return Hr.E_INVALIDARG;
			selections.Add(new uint[] { start, end });
			return Hr.S_OK;
		}

		public int GetSelectionCount() { return selections.Count; }

		public int GetSelection(int index, out uint start, out uint end)
		{
			start = end = 0;
			if (index < 0 || index >= selections.Count) return Hr.E_INVALIDARG;
			start = selections[index][0];
			end = selections[index][1];
			return Hr.S_OK;
		}

		public int ClearSelection() { selections.Clear(); return Hr.S_OK; }
		public int GetNoiseCancelValue(out int value) { value = noiseCancel; return Hr.S_OK; }
		public int SetNoiseCancelValue(int value) { noiseCancel = value; return Hr.S_OK; }

		internal override int Check()
		{
			return source == null || string.IsNullOrEmpty(outputPath) ? Hr.AP_E_FILE_NOT_OPEN : Hr.S_OK;
		}

		internal override int Work()
		{
			PcmAudio output;
			int hr = OutputFormat(formatSet, format, source, out output);
			if (hr != Hr.S_OK) return hr;
			if (selections.Count == 0)
			{
				output.Append(source);
			}
			for (int i = 0; i < selections.Count; i++)
			{
				output.Append(source.Slice(selections[i][0], selections[i][1]));
				if (!Report((uint)(90 * (i + 1) / selections.Count))) return Hr.S_FALSE;
			}
			output.Trailer = source.Trailer;
			return Report(95) ? output.Save(outputPath) : Hr.S_FALSE;
		}
	}
}

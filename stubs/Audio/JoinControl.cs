// Stand-in: the audio engine's join object (IJoinControl) for PCM WAV.
using System.Collections.Generic;
using DSS.PlayerLib;

namespace AudioProc
{
	/// <summary>
	/// Writes the prepared file followed by each added one, all rewritten into the output format
	/// (by default the first file's).
	/// </summary>
	public sealed class JoinControl : ConvertControl
	{
		private readonly List<string> paths = new List<string>();
		private readonly List<PcmAudio> sources = new List<PcmAudio>();
		private string outputPath;
		private AUDIOFORMAT format;
		private bool formatSet;

		public int Prepare(string srcPath, string password)
		{
			paths.Clear();
			sources.Clear();
			return AddJoinFile(srcPath, password);
		}

		public int AddJoinFile(string path, string password)
		{
			PcmAudio audio;
			int hr = PcmAudio.Load(path, out audio);
			if (hr != Hr.S_OK) return hr;
			paths.Add(path);
			sources.Add(audio);
			return Hr.S_OK;
		}

		public int GetJoinFileCount() { return paths.Count; }

		public int GetJoinFile(int index, out string path)
		{
			path = null;
			if (index < 0 || index >= paths.Count) return Hr.E_INVALIDARG;
			path = paths[index];
			return Hr.S_OK;
		}

		public int ClearJoinFile() { paths.Clear(); sources.Clear(); return Hr.S_OK; }
		public int GetOutputPath(out string path) { path = outputPath; return Hr.S_OK; }
		public int SetOutputPath(string path, string password) { outputPath = path; return Hr.S_OK; }
		public int GetAudioFormat(out AUDIOFORMAT format) { format = this.format; return Hr.S_OK; }

		public int SetAudioFormat(ref AUDIOFORMAT format)
		{
			PcmAudio check;
			if (sources.Count > 0)
			{
				int hr = OutputFormat(true, format, sources[0], out check);
				if (hr != Hr.S_OK) return hr;
			}
			this.format = format;
			formatSet = true;
			return Hr.S_OK;
		}

		internal override int Check()
		{
			return sources.Count == 0 || string.IsNullOrEmpty(outputPath) ? Hr.AP_E_FILE_NOT_OPEN : Hr.S_OK;
		}

		internal override int Work()
		{
			PcmAudio output;
			int hr = OutputFormat(formatSet, format, sources[0], out output);
			if (hr != Hr.S_OK) return hr;
			for (int i = 0; i < sources.Count; i++)
			{
				output.Append(sources[i]);
				if (!Report((uint)(90 * (i + 1) / sources.Count))) return Hr.S_FALSE;
			}
			output.Trailer = sources[0].Trailer;
			hr = output.Save(outputPath);
			if (hr == Hr.S_OK) RecordingHeader.WriteLength(outputPath, output.Duration);
			return hr;
		}
	}
}

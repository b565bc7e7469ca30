// Stand-in: the audio engine's recovery of recordings cut off by a crash (IRecordingFileRecover).
using System;
using System.Collections.Generic;
using System.IO;
using DSS.PlayerLib;

namespace AudioProc
{
	/// <summary>
	/// A recording in progress is kept in the working folder as id.wav with its target path in
	/// id.path. Those left behind by a process that ended without Save or Cancel are recovered by
	/// writing their samples to the target path; those of live controls in this process are left
	/// alone.
	/// </summary>
	public sealed class RecordingFileRecover : IRecordingFileRecover
	{
		private static readonly HashSet<string> active = new HashSet<string>();
		private readonly List<string> recovered = new List<string>();

		internal static void Active(string id, bool on)
		{
			lock (active)
			{
				if (on) active.Add(id); else active.Remove(id);
			}
		}

		internal static void Delete(string id)
		{
			try
			{
				File.Delete(Path.Combine(EngineSettings.WorkingFolder, id + ".wav"));
				File.Delete(Path.Combine(EngineSettings.WorkingFolder, id + ".path"));
			}
			catch (IOException)
			{
			}
		}

		/// <summary>The ids of the recordings left behind.</summary>
		private static List<string> Left()
		{
			List<string> ids = new List<string>();
			if (!Directory.Exists(EngineSettings.WorkingFolder)) return ids;
			foreach (string file in Directory.GetFiles(EngineSettings.WorkingFolder, "*.path"))
			{
				string id = Path.GetFileNameWithoutExtension(file);
				lock (active)
				{
					if (!active.Contains(id) && File.Exists(Path.ChangeExtension(file, ".wav"))) ids.Add(id);
				}
			}
			ids.Sort(StringComparer.Ordinal);
			return ids;
		}

		private static string Target(string id)
		{
			return File.ReadAllText(Path.Combine(EngineSettings.WorkingFolder, id + ".path"));
		}

		public bool IsPossibleRecovery()
		{
			return Left().Count > 0;
		}

		public int GetRecoveryCount()
		{
			return Left().Count;
		}

		public int GetRecoveryFilePath(int index, out string path)
		{
			path = null;
			List<string> ids = Left();
			if (index < 0 || index >= ids.Count) return Hr.E_INVALIDARG;
			path = Target(ids[index]);
			return Hr.S_OK;
		}

		public int Recovery()
		{
			recovered.Clear();
			int result = Hr.S_OK;
			foreach (string id in Left())
			{
				string target = Target(id);
				PcmAudio audio;
				int hr = PcmAudio.Load(Path.Combine(EngineSettings.WorkingFolder, id + ".wav"), out audio);
				if (hr == Hr.S_OK && target.Length > 0)
				{
					hr = audio.Save(target);
				}
				if (hr == Hr.S_OK && target.Length > 0)
				{
					recovered.Add(target);
					Delete(id);
				}
				else
				{
					result = hr == Hr.S_OK ? Hr.AP_E_FILE_NOT_FOUND : hr;
				}
			}
			return result;
		}

		public int GetRecoveredCount()
		{
			return recovered.Count;
		}

		public int GetRecoveredFilePath(int index, out string path)
		{
			path = null;
			if (index < 0 || index >= recovered.Count) return Hr.E_INVALIDARG;
			path = recovered[index];
			return Hr.S_OK;
		}

		public int DeleteAllFiles()
		{
			foreach (string id in Left())
			{
				Delete(id);
			}
			return Hr.S_OK;
		}
	}
}

// Stand-in: the audio engine's speaker list (IEnumSpeakerDevice): the one speaker the engine presents.
using DSS.PlayerLib;

namespace AudioProc
{
	public sealed class SpeakerDevices : IEnumSpeakerDevice
	{
		public int GetCount() { return EngineSettings.Speakers.Length; }

		public int GetDeviceName(int index, out string name)
		{
			name = null;
			if (index < 0 || index >= EngineSettings.Speakers.Length) return Hr.E_INVALIDARG;
			name = EngineSettings.Speakers[index];
			return Hr.S_OK;
		}

		public int GetStandardDevice() { return System.Array.IndexOf(EngineSettings.Speakers, EngineSettings.DefaultSpeaker); }
	}
}

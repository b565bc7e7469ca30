// Stand-in: the audio engine's system default speaker (IStandardAudioDevice).
using DSS.PlayerLib;

namespace AudioProc
{
	public sealed class StandardAudioDevice : IStandardAudioDevice
	{
		public int GetSpeaker(out string name) { name = EngineSettings.DefaultSpeaker; return Hr.S_OK; }

		public int SetSpeaker(string name)
		{
			if (!EngineSettings.IsSpeaker(name)) return Hr.AP_E_DEVICE_NOT_FOUND;
			EngineSettings.DefaultSpeaker = name;
			return Hr.S_OK;
		}
	}
}

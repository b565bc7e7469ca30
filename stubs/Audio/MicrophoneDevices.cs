// Stand-in: the audio engine's microphone list (IEnumMicrophoneDevice): the one microphone the engine presents.
using DSS.PlayerLib;

namespace AudioProc
{
	public sealed class MicrophoneDevices : IEnumMicrophoneDevice
	{
		public int GetCount() { return EngineSettings.Microphones.Length; }

		public int GetDeviceName(int index, out string name)
		{
			name = null;
			if (index < 0 || index >= EngineSettings.Microphones.Length) return Hr.E_INVALIDARG;
			name = EngineSettings.Microphones[index];
			return Hr.S_OK;
		}
	}
}

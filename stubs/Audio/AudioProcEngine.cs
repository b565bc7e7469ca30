// Stand-in: the audio engine's class factory (what AudioProc.dll hands out), for the player's wrapper.
using DSS.PlayerLib;

namespace AudioProc
{
	/// <summary>
	/// Objects whose interfaces the player declares itself come back as proxies that can be cast to
	/// those interfaces; the others implement the engine's interfaces directly.
	/// </summary>
	public static class AudioProcEngine
	{
		public static object CreateAudioProcManager() { return ComObjectProxy.Wrap(new AudioProcManager()); }
		public static object CreatePlayControl() { return ComObjectProxy.Wrap(new PlayControl(false)); }
		public static object CreateRecControl() { return ComObjectProxy.Wrap(new PlayControl(true)); }
		public static object CreateFormatConvertControl() { return ComObjectProxy.Wrap(new FormatConvertControl()); }
		public static object CreateJoinControl() { return ComObjectProxy.Wrap(new JoinControl()); }
		public static object CreateSplitControl() { return ComObjectProxy.Wrap(new SplitControl()); }
		public static IEnumSpeakerDevice CreateEnumSpeakerDevice() { return new SpeakerDevices(); }
		public static IEnumMicrophoneDevice CreateEnumMicrophoneDevice() { return new MicrophoneDevices(); }
		public static IStandardAudioDevice CreateStandardAudioDevice() { return new StandardAudioDevice(); }
		public static IRecordingFileRecover CreateRecordingFileRecover() { return new RecordingFileRecover(); }
	}
}

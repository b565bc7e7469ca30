// Stand-in: the engine-wide settings of the audio engine (devices, default levels, temporary folder).
using System;
using System.IO;

namespace AudioProc
{
	/// <summary>
	/// There is no sound hardware here: the engine presents one speaker and one microphone, which
	/// are also the system defaults. Recordings in progress are kept in the temporary folder.
	/// </summary>
	internal static class EngineSettings
	{
		internal static readonly string[] Speakers = { "Speakers (AudioProc)" };
		internal static readonly string[] Microphones = { "Microphone (AudioProc)" };

		internal static string DefaultSpeaker = Speakers[0];
		internal static string DefaultMicrophone = Microphones[0];
		internal static int DefaultVolume = 100;
		internal static int DefaultMicrophoneLevel = 100;
		internal static string TemporaryFolder = Path.GetTempPath();

		internal static bool IsSpeaker(string name)
		{
			return Array.IndexOf(Speakers, name) >= 0;
		}

		internal static bool IsMicrophone(string name)
		{
			return Array.IndexOf(Microphones, name) >= 0;
		}

		/// <summary>Where recordings in progress are kept until they are saved or cancelled.</summary>
		internal static string WorkingFolder
		{
			get { return Path.Combine(TemporaryFolder, "AudioProcRecording"); }
		}
	}
}

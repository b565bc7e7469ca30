using System;
using AudioProc;

namespace DSS.PlayerLib
{
	/// <summary>
	/// オーディオエンジン (AudioProc) のオブジェクトを生成する. Each call hands out a new object, which
	/// the caller releases; the objects of the interfaces declared here are cast from what the
	/// engine hands out.
	/// </summary>
	internal static class AudioProcWrapper
	{
		internal static IAudioProcManager GetAudioProcManager()
		{
			return (IAudioProcManager)AudioProcEngine.CreateAudioProcManager();
		}

		internal static IPlayControl GetPlayControl()
		{
			return (IPlayControl)AudioProcEngine.CreatePlayControl();
		}

		internal static IRecControl GetRecControl()
		{
			return (IRecControl)AudioProcEngine.CreateRecControl();
		}

		internal static object GetFormatConvertControl()
		{
			return AudioProcEngine.CreateFormatConvertControl();
		}

		internal static object GetJoinControl()
		{
			return AudioProcEngine.CreateJoinControl();
		}

		internal static object GetSplitControl()
		{
			return AudioProcEngine.CreateSplitControl();
		}

		internal static IEnumSpeakerDevice GetEnumSpeakerDevice()
		{
			return AudioProcEngine.CreateEnumSpeakerDevice();
		}

		internal static IEnumMicrophoneDevice GetEnumMicrophoneDevice()
		{
			return AudioProcEngine.CreateEnumMicrophoneDevice();
		}

		internal static IStandardAudioDevice GetStandardAudioDevice()
		{
			return AudioProcEngine.CreateStandardAudioDevice();
		}

		internal static IRecordingFileRecover GetRecordingFileRecover()
		{
			return AudioProcEngine.CreateRecordingFileRecover();
		}
	}
}

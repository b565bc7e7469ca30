/*
 * Static helpers for audio devices and formats. They match a device name against the speakers and
 * microphones of connected devices, map formats to file extensions, and accept playable files by
 * extension. They also list speaker names through a native enumerator that is released after each
 * use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using DSS.DeviceOperation;
using OptionManagement;

namespace DSS.PlayerLib
{
	/// <summary>
	/// 音声デバイス・音声形式に関するユーティリティ
	/// </summary>
	public static class AudioUtilities
	{
		/// <summary>
		/// 自社機器のスピーカー/マイクか (the speaker or microphone of a connected recorder)
		/// </summary>
		public static bool IsCompanyDevice(string deviceName)
		{
			// A null or empty name never matches, even if a device reports an empty speaker name.
			if (string.IsNullOrEmpty(deviceName))
			{
				return false;
			}
			DeviceController controller = DeviceController.GetInstance();
			if (controller == null)
			{
				return false;
			}
			Device[] devices;
			controller.GetDeviceList(out devices);
			if (devices == null)
			{
				return false;
			}
			foreach (Device device in devices)
			{
				string speaker = null;
				string microphone = null;
				device.GetSpeaker(out speaker);
				device.GetMicrophone(out microphone);
				// String equality here is ordinal and case-sensitive, so names must match exactly
				// as the device reports them.
				if (deviceName == speaker || deviceName == microphone)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 音声形式の拡張子
		/// </summary>
		public static string GetAudioFormatExtension(AudioFormat format, bool encrypted)
		{
			return FileUtil.GetExtension(AudioFormatTable.IdToType(format), encrypted);
		}

		public static string GetAudioFormatExtension(AudioFormat format)
		{
			return GetAudioFormatExtension(format, false);
		}

		/// <summary>
		/// プレーヤーで開ける音声ファイルか (by its extension)
		/// </summary>
		public static bool IsPlayFile(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				return false;
			}
			// Only the extension is checked, lowercased invariantly, so "memo.DS2" is accepted and
			// a path without an extension is rejected.
			switch (Path.GetExtension(path).ToLowerInvariant())
			{
				case ".dss":
				case ".ds2":
				case ".wma":
				case ".mp3":
				case ".wav":
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// 音声形式の検証: a format the table does not know becomes None.
		/// </summary>
		public static AudioFormat ValidateAudioFormat(AudioFormat format)
		{
			return AudioFormatTable.IdToType(format) == FileType.Unknown ? AudioFormat.None : format;
		}

		/// <summary>
		/// スピーカー一覧
		/// </summary>
		public static string[] GetSpeakerDevices()
		{
			List<string> names = new List<string>();
			IEnumSpeakerDevice devices = AudioProcWrapper.GetEnumSpeakerDevice();
			if (devices != null)
			{
				// GetCount is called on every pass. Entries whose call returns a negative value or
				// a null name are skipped, so the array can be shorter than the count.
				for (int i = 0; i < devices.GetCount(); i++)
				{
					string name;
					if (devices.GetDeviceName(i, out name) >= 0 && name != null)
					{
						names.Add(name);
					}
				}
				// Releases the enumerator only when it is a runtime-callable wrapper, so an object
				// implemented in managed code is left alone.
				if (Marshal.IsComObject(devices))
				{
					Marshal.ReleaseComObject(devices);
				}
			}
			return names.ToArray();
		}

		/// <summary>
		/// システム既定のスピーカー名 (null when there is none)
		/// </summary>
		public static string GetDefaultSpeakerName()
		{
			string name = null;
			IEnumSpeakerDevice devices = AudioProcWrapper.GetEnumSpeakerDevice();
			if (devices != null)
			{
				int index = devices.GetStandardDevice();
				// A negative index means there is no standard device, so null is returned.
				if (index >= 0)
				{
					devices.GetDeviceName(index, out name);
				}
				if (Marshal.IsComObject(devices))
				{
					Marshal.ReleaseComObject(devices);
				}
			}
			return name;
		}
	}
}

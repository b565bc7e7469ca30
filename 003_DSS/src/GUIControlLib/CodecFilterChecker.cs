/*
 * Checks whether the codec license value exists under the local machine's Codec key, and logs a
 * warning when it does not.
 */
using System;
using Microsoft.Win32;

namespace DSS.GUIControlLib
{
	/// <summary>
	/// コーデックとフィルタの登録を確かめる(022 CodecRegister が登録する Codec\LIC100 があるか)。
	/// なければ登録ツール(RegCodecFilterTool.exe)で登録するよう記録する。
	/// </summary>
	public static class CodecFilterChecker
	{
		private const string cCODEC_KEY = @"SOFTWARE\Minoza\DSSPlayerPro\Codec";

		public static bool CheckCodecAndFilterRegistered()
		{
			bool registered = IsCodecRegistered();
			if (!registered)
			{
				Log.Output(Log.LogType.WARNING, "CodecFilterChecker", "CheckCodecAndFilterRegistered", "codec license not registered; run RegCodecFilterTool.exe");
			}
			return registered;
		}

		private static bool IsCodecRegistered()
		{
			try
			{
				using (RegistryKey key = Registry.LocalMachine.OpenSubKey(cCODEC_KEY))
				{
					byte[] value = key == null ? null : key.GetValue("LIC100") as byte[];
					// Only a non-empty binary value counts; a missing key, a non-binary value or
					// any registry error reads as not registered.
					return value != null && value.Length > 0;
				}
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}

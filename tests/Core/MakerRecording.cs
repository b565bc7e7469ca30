using System.Runtime.InteropServices;
using DSS.DssFormat;

namespace DSSSuite.Tests.Core
{
	/// <summary>What a recorder of the suite's maker writes into its files, which the suite itself never writes.</summary>
	public static class MakerRecording
	{
		/// <summary>The header's maker id: the modules take in no WAV without it.</summary>
		public static void MarkMakerId(string path)
		{
			using (DssHeaderControl header = DssHeaderControl.GetHeaderControl(path, false))
			{
				DssHeaderInfo info;
				header.GetHeaderInfo(out info);
				info.LicenseID = DssLicenseID.MINOZA;
				header.SetHeaderInfo(info);
			}
		}

		public static bool HasMakerId(string path)
		{
			using (DssHeaderControl header = DssHeaderControl.GetHeaderControl(path, false))
			{
				DssHeaderInfo info;
				header.GetHeaderInfo(out info);
				return info.LicenseID == DssLicenseID.MINOZA;
			}
		}

		/// <summary>The recording start (the header library's own call).</summary>
		public static void StampRecordingStart(string path)
		{
			uint handle;
			DssOpenFileW(out handle, path);
			DssSetRecStartDateTime(handle, new ushort[] { 2026, 1, 2, 9, 0, 0 });
			DssCloseFile(handle);
		}

		[DllImport("DssFormat.dll", CharSet = CharSet.Unicode)]
		static extern int DssOpenFileW(out uint handle, string path);
		[DllImport("DssFormat.dll")]
		static extern int DssSetRecStartDateTime(uint handle, ushort[] time);
		[DllImport("DssFormat.dll")]
		static extern int DssCloseFile(uint handle);
	}
}

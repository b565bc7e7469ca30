// Stand-in: what the audio engine writes into the header of the file it records (start and end time, length)
// and of the files it splits or joins (length), through the header library (DssFormat.dll). The maker's licence id is not written.
using System;
using System.Runtime.InteropServices;

namespace AudioProc
{
	internal static class RecordingHeader
	{
		/// <summary>The recording's start (kept when the file already has one), end and length (ms).</summary>
		internal static void Write(string path, DateTime start, DateTime end, uint length)
		{
			uint handle;
			if (DssOpenFileW(out handle, path) != 0) return;
			ushort[] old = new ushort[6];
			if (DssGetRecStartDateTime(handle, old) != 0 || old[0] == 0)
			{
				DssSetRecStartDateTime(handle, Time(start));
			}
			DssSetRecEndDateTime(handle, Time(end));
			DssSetRecTimeLength(handle, length);
			DssCloseFile(handle);
		}

		/// <summary>The length (ms) alone, of a file made from others (split, join).</summary>
		internal static void WriteLength(string path, uint length)
		{
			uint handle;
			if (DssOpenFileW(out handle, path) != 0) return;
			DssSetRecTimeLength(handle, length);
			DssCloseFile(handle);
		}

		private static ushort[] Time(DateTime t)
		{
			return new ushort[] { (ushort)t.Year, (ushort)t.Month, (ushort)t.Day, (ushort)t.Hour, (ushort)t.Minute, (ushort)t.Second };
		}

		[DllImport("DssFormat.dll", CharSet = CharSet.Unicode)]
		private static extern int DssOpenFileW(out uint handle, string path);
		[DllImport("DssFormat.dll")]
		private static extern int DssGetRecStartDateTime(uint handle, [Out] ushort[] time);
		[DllImport("DssFormat.dll")]
		private static extern int DssSetRecStartDateTime(uint handle, ushort[] time);
		[DllImport("DssFormat.dll")]
		private static extern int DssSetRecEndDateTime(uint handle, ushort[] time);
		[DllImport("DssFormat.dll")]
		private static extern int DssSetRecTimeLength(uint handle, uint length);
		[DllImport("DssFormat.dll")]
		private static extern int DssCloseFile(uint handle);
	}
}

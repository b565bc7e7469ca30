/*
 * Converts between the native SYSTEMTIME struct and DateTime field by field, with no time-zone
 * adjustment.
 */
using System;

namespace DSS.CFAWrapperLib {
	internal class CommonConvert {
		#region コンストラクタ
		private CommonConvert() {
		}
		#endregion

		#region メソッド
		/// <summary>
		/// dayOfWeek is ignored. Out-of-range fields, such as the all-zero time from
		/// InitializeSYSTEMTIME (month 0), make the DateTime constructor throw
		/// ArgumentOutOfRangeException.
		/// </summary>
		internal static DateTime ToDateTime(ClientFileAccesserWrapper.SYSTEMTIME systemTime) {
			DateTime dateTime = new DateTime(systemTime.year, systemTime.month, systemTime.day, systemTime.hour, systemTime.minute, systemTime.second, systemTime.milliseconds);
			return dateTime;
		}

		internal static ClientFileAccesserWrapper.SYSTEMTIME ToSYSTEMTIME(DateTime dateTime) {
			ClientFileAccesserWrapper.SYSTEMTIME systemTime;
			systemTime.year = (ushort)dateTime.Year;
			systemTime.month = (ushort)dateTime.Month;
			systemTime.day = (ushort)dateTime.Day;
			systemTime.hour = (ushort)dateTime.Hour;
			systemTime.minute = (ushort)dateTime.Minute;
			systemTime.second = (ushort)dateTime.Second;
			systemTime.milliseconds = (ushort)dateTime.Millisecond;
			// The numeric value of DayOfWeek is stored, so Sunday becomes 0 and Saturday becomes
			// 6.
			systemTime.dayOfWeek = (ushort)dateTime.DayOfWeek;
			return systemTime;
		}
		#endregion
	}
}

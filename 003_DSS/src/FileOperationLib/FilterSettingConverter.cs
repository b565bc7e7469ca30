/*
 * Turns the string fields of one filter settings entry into typed values: a filter kind, a license
 * ID and a recording length in seconds. Each converter handles null or unrecognized text by
 * returning a fixed fallback (None, DESKTOP or -1), so the filter classes can treat a bad setting
 * as no filter. The conversions keep no state and can be called in any order.
 */
using System;
using DSS.DssFormat;
using DSS.UtilityLib;
using DSS.GUIResourceLib;
using System.Windows;
using OptionManagement;
namespace DSS.FileOperationLib
{
	/// <summary>
	/// FileList2.xml の情報をオブジェクト化したものの変換
	/// </summary>
	internal sealed class FilterSettingConverter
	{
		/// <summary>
		/// フィルタ種別の変換
		/// </summary>
		/// <param name="strKind">フィルタ種別</param>
		/// <returns>フィルタ種別</returns>
		internal static WorkItemFilterType ToFilterType( string strKind )
		{
			if( strKind == null )
				 return WorkItemFilterType.None;

			WorkItemFilterType kind = WorkItemFilterType.None;

			// The input is lower-cased first, so matching ignores case: "More_Than" and
			// "more_than" both give MoreThan, and any other text leaves None.
			switch( strKind.ToLower() )
			{
				case "before": kind = WorkItemFilterType.Before; break;
				case "after": kind = WorkItemFilterType.After; break;
				case "between": kind = WorkItemFilterType.Between; break;
				case "more_than": kind = WorkItemFilterType.MoreThan; break;
				case "less_than": kind = WorkItemFilterType.LessThan; break;
				case "selected": kind = WorkItemFilterType.Selected; break;
				case "specified": kind = WorkItemFilterType.Specified; break;
				default: break;
			}

			return kind;
		}


		/// <summary>
		/// ライセンスIDへの変換
		/// </summary>
		/// <param name="strLicense">ライセンスID</param>
		/// <returns>ライセンスID</returns>
		internal static DssLicenseID ToLicenseID( string strLicense )
		{
			if( strLicense == null )
				return DssLicenseID.DESKTOP;

			DssLicenseID ret = DssLicenseID.DESKTOP;
			// The three candidate names come from the glossary, and both sides are upper-cased
			// before comparing. The checks run in order and the first equal name wins; text that
			// matches none of them gives DESKTOP, the same as null.
			string strTest = Glossary.GetString( 1709 );
			string strLight = Glossary.GetString( 1708 );
			string strPro = Glossary.GetString( 1710 );

			if (strLicense.ToUpper() == strTest.ToUpper())
				ret = DssLicenseID.TEST;
			else if( strLicense.ToUpper() == strLight.ToUpper() )
				ret = DssLicenseID.LIGHT;
			else if( strLicense.ToUpper() == strPro.ToUpper() )
				ret = DssLicenseID.PRO;
			else
				ret = DssLicenseID.DESKTOP;

			return ret;
		}


		/// <summary>
		/// 録音時間の変換
		/// </summary>
		/// <param name="strLength">録音時間（HH:MM:SS形式）</param>
		/// <returns>録音時間(秒)</returns>
		internal static long ToRecordingLength( string strLength )
		{
			//0:0:41
			if( strLength == null)
				return -1;

			string[] strArray =  strLength.Split( ':' );

			long val = -1;
			long hour;
			long miniute;
			long second;
			// Exactly three colon-separated integer parts are needed. "0:0:41" gives 41 and
			// "1:02:03" gives 3600 + 120 + 3 = 3723, while "41" or "1:x:3" leave the -1 result.
			if( strArray.Length == 3 && Int64.TryParse( strArray[0], out hour ) 
				&& Int64.TryParse( strArray[1], out miniute ) && Int64.TryParse( strArray[2], out second ) )
			{
				val = hour * 3600 + miniute * 60 + second;
			}
			return val;
		}
	}
}

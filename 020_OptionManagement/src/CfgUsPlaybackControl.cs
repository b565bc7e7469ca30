/*
 * Binds the PlaybackControl section of an options XML document to typed properties: control
 * indication flags, auto backspace seconds, always-on-top, four winding-speed levels and a
 * CUEREVIEW value. Group and fixed attributes pass through as strings, and the uint values go
 * through the base class's getUintValue. The double values are read by tryParseDouble, which
 * accepts both invariant and current-culture text, so values the setters write with the current
 * culture can be read back. A failed parse yields 2147483647 for the auto backspace seconds and 0
 * for the winding rates.
 */
using System.Globalization;
using System.Xml;

namespace OptionManagement
{
	public class CfgUsPlaybackControl : XmlData
	{
		#region fields
		/// <summary>
		/// ControlIndication holds four sibling elements, one per control, each read and written as
		/// uint.
		/// </summary>
		const string strControlIndicationGroupXPath = "/PlaybackControl/ControlIndication/@group";
		const string strControlIndicationUserXPath = "/PlaybackControl/ControlIndication/@fixed";
		const string strSpeedControlXPath = "/PlaybackControl/ControlIndication/SpeedControl";
		const string strNoiseCancelControlXPath = "/PlaybackControl/ControlIndication/NoiseCancelControl";
		const string strToneControlXPath = "/PlaybackControl/ControlIndication/ToneControl";
		const string strLevelMeterControlXPath = "/PlaybackControl/ControlIndication/LevelMeterControl";
		const string strAutoBackSpaceGroupXPath = "/PlaybackControl/AutoBackspace/@group";
		const string strAutoBackSpaceUserXPath = "/PlaybackControl/AutoBackspace/@fixed";
		/// <summary>
		/// AutoBackspace/Second is the only element here exposed as a double rather than a uint.
		/// </summary>
		const string strAutoBackSpaceSecondXpath = "/PlaybackControl/AutoBackspace/Second";
		
		/// <summary>
		/// AlwaysOnTop here sits under PlaybackControl and is independent of the TranscribeBar
		/// section's own AlwaysOnTop element.
		/// </summary>
		const string strAlwaysOnTopGroupXPath = "/PlaybackControl/AlwaysOnTop/@group";
		const string strAlwaysOnTopUserXPath = "/PlaybackControl/AlwaysOnTop/@fixed";
		const string strAlwaysOnTopEnableXPath = "/PlaybackControl/AlwaysOnTop/Enable";
		const string strWindingSpeedGroupXPath = "/PlaybackControl/WindingSpeed/@group";
		const string strWindingSpeedUserXPath = "/PlaybackControl/WindingSpeed/@fixed";
		/// <summary>
		/// Each winding level stores its seconds and its rate as two attributes of one Level
		/// element, so a level's two properties address the same node.
		/// </summary>
		const string strWindingSpeedLv1secondXPath = "/PlaybackControl/WindingSpeed/Level1/@second";
		const string strWindingSpeedLv1rateXPath = "/PlaybackControl/WindingSpeed/Level1/@rate";
		const string strWindingSpeedLv2secondXPath = "/PlaybackControl/WindingSpeed/Level2/@second";
		const string strWindingSpeedLv2rateXPath = "/PlaybackControl/WindingSpeed/Level2/@rate";
		const string strWindingSpeedLv3secondXPath = "/PlaybackControl/WindingSpeed/Level3/@second";
		const string strWindingSpeedLv3rateXPath = "/PlaybackControl/WindingSpeed/Level3/@rate";
		const string strWindingSpeedLv4secondXPath = "/PlaybackControl/WindingSpeed/Level4/@second";
		const string strWindingSpeedLv4rateXPath = "/PlaybackControl/WindingSpeed/Level4/@rate";
		const string strWindingSpeedCUEREVIEWXPath = "/PlaybackControl/WindingSpeed/CUEREVIEW";
		#endregion

		#region properties
		public string strControlIndicationGroup
		{
			set{ setValue( strControlIndicationGroupXPath, value );}
			get{ return getValue( strControlIndicationGroupXPath );}
		}
		public string strControlIndicationUser
		{
			set{ setValue( strControlIndicationUserXPath, value );}
			get{ return getValue( strControlIndicationUserXPath );}
		}
		public uint uiControllndicationSpeedControl
		{
			set{ setValue( strSpeedControlXPath,value.ToString());}
			get{ return getUintValue(strSpeedControlXPath );}
		}
		public uint uiControllndicationNoiseCancelControl
		{
			set{ setValue( strNoiseCancelControlXPath,value.ToString());}
			get{ return getUintValue(strNoiseCancelControlXPath );}
		}
		public uint uiControllndicationToneControl
		{
			set{ setValue( strToneControlXPath,value.ToString());}
			get{ return getUintValue(strToneControlXPath );}
		}
		public uint uiControllndicationLevelMeterControl
		{
			set{ setValue( strLevelMeterControlXPath,value.ToString());}
			get{ return getUintValue(strLevelMeterControlXPath );}
		}
		/// <summary>
		/// The setter formats with the current culture, so under de-DE the value 0.5 is stored as
		/// "0,5". The getter recovers it on its second parse attempt.
		/// </summary>
		public double dAutoBackSpace
		{
			// The value is read with the invariant culture first, then with the current culture; a
			// value that parses under neither returns the 2147483647 fallback.
			set{ setValue( strAutoBackSpaceSecondXpath,value.ToString());}
			get{ double fTmp=0;
			     if (!tryParseDouble( getValue(strAutoBackSpaceSecondXpath),out fTmp))
			     {
			     	fTmp = int.MaxValue;
			     }
			     return fTmp;
			}
		}
		public string strAutoBackSpaceGroup
		{
			set{ setValue( strAutoBackSpaceGroupXPath, value );}
			get{ return getValue( strAutoBackSpaceGroupXPath );}
		}
		public string strAutoBackSpaceUser
		{
			set{ setValue( strAutoBackSpaceUserXPath, value );}
			get{ return getValue( strAutoBackSpaceUserXPath );}
		}
		public uint uiAlwaysOnTop
		{
			set{ setValue( strAlwaysOnTopEnableXPath,value.ToString());}
			get{ return getUintValue(strAlwaysOnTopEnableXPath );}
		}
		public string strAlwaysOnTopGroup
		{
			set{ setValue( strAlwaysOnTopGroupXPath, value );}
			get{ return getValue( strAlwaysOnTopGroupXPath );}
		}
		public string strAlwaysOnTopUser
		{
			set{ setValue( strAlwaysOnTopUserXPath, value );}
			get{ return getValue( strAlwaysOnTopUserXPath );}
		}
		public string strWindingSpeedGroup
		{
			set{ setValue( strWindingSpeedGroupXPath, value );}
			get{ return getValue( strWindingSpeedGroupXPath );}
		}
		public string strWindingSpeedUser
		{
			set{ setValue( strWindingSpeedUserXPath, value );}
			get{ return getValue( strWindingSpeedUserXPath );}
		}

		/// <summary>
		/// Seconds are whole numbers, while the rate on the same Level element is a double.
		/// </summary>
		public uint uiWindingSpeedLevel1second
		{
			set{ setValue( strWindingSpeedLv1secondXPath,value.ToString());}
			get{ return getUintValue(strWindingSpeedLv1secondXPath );}
		}
		/// <summary>
		/// A missing rate, or one that parses under neither culture, returns 0 rather than the
		/// 2147483647 used by dAutoBackSpace. The text "1.5" gives 1.5 on the first, invariant
		/// attempt.
		/// </summary>
		public double dWindingSpeedLevel1Rate
		{
			set{ setValue( strWindingSpeedLv1rateXPath,value.ToString());}
			get{ double fTmp=0;
			     if (!tryParseDouble( getValue(strWindingSpeedLv1rateXPath),out fTmp))
			     {
			     	fTmp = 0;
			     }
			     return fTmp;
			}
		}

		public uint uiWindingSpeedLevel2second
		{
			set{ setValue( strWindingSpeedLv2secondXPath,value.ToString());}
			get{ return getUintValue(strWindingSpeedLv2secondXPath );}
		}
		/// <summary>
		/// Same parse and 0 fallback as level 1.
		/// </summary>
		public double dWindingSpeedLevel2Rate
		{
			set{ setValue( strWindingSpeedLv2rateXPath,value.ToString());}
			get{ double fTmp=0;
			     if (!tryParseDouble( getValue(strWindingSpeedLv2rateXPath),out fTmp))
			     {
			     	fTmp = 0;
			     }
			     return fTmp;
			}
		}

		public uint uiWindingSpeedLevel3second
		{
			set{ setValue( strWindingSpeedLv3secondXPath,value.ToString());}
			get{ return getUintValue(strWindingSpeedLv3secondXPath );}
		}
		/// <summary>
		/// Same parse and 0 fallback as level 1.
		/// </summary>
		public double dWindingSpeedLevel3Rate
		{
			set{ setValue( strWindingSpeedLv3rateXPath,value.ToString());}
			get{ double fTmp=0;
			     if (!tryParseDouble( getValue(strWindingSpeedLv3rateXPath),out fTmp))
			     {
			     	fTmp = 0;
			     }
			     return fTmp;
			}
		}

		public uint uiWindingSpeedLevel4second
		{
			set{ setValue( strWindingSpeedLv4secondXPath,value.ToString());}
			get{ return getUintValue(strWindingSpeedLv4secondXPath );}
		}
		/// <summary>
		/// Same parse and 0 fallback as level 1.
		/// </summary>
		public double dWindingSpeedLevel4Rate
		{
			set{ setValue( strWindingSpeedLv4rateXPath,value.ToString());}
			get{ double fTmp=0;
			     if (!tryParseDouble( getValue(strWindingSpeedLv4rateXPath),out fTmp))
			     {
			     	fTmp = 0;
			     }
			     return fTmp;
			}
		}

		/// <summary>
		/// CUEREVIEW is a child element of WindingSpeed, not an attribute of a Level, and is read
		/// as uint.
		/// </summary>
		public uint uiWindingSpeedCUEREVIEW
		{
			set{ setValue( strWindingSpeedCUEREVIEWXPath,value.ToString());}
			get{ return getUintValue(strWindingSpeedCUEREVIEWXPath );}
		}
		#endregion

		/// <summary>
		/// Tries the invariant culture with NumberStyles.Float first, which allows surrounding
		/// whitespace, a sign, a '.' decimal point and an exponent but no group separator. It then
		/// falls back to the current culture's default number style. For example, "2.5" succeeds on
		/// the first call, while "2,5" fails it and, under a culture with a comma decimal
		/// separator, gives 2.5 on the second. When both fail the out value is 0.
		/// </summary>
		private static bool tryParseDouble(string s, out double d)
		{
			return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d)
				|| double.TryParse(s, out d);
		}

		#region constructors
		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="xmlDoc"></param>
		public CfgUsPlaybackControl(XmlDocument xmlDoc) : base(xmlDoc)
		{
		}
		#endregion
	}
}

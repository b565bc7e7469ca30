/*
 * Exposes five voice-guidance settings as uint properties that keep no fields of their own: each
 * getter asks the base class to read the node at its XPath as a uint, and each setter hands the
 * base the value's decimal text for that node. The XmlDocument given to the constructor goes
 * straight to the base, so all reads and writes act on that document.
 */
using System.Xml;

namespace OptionManagement
{
    public class CfgDvElmtVoiceGuidance : CfgDvElement
    {	
    	/// <summary>
    	/// All five paths sit under the same "Element" parent node.
    	/// </summary>
    	const string strGuidanceXPath  = "Element/Guidance";
		const string strSpeedModeXPath = "Element/SpeedMode";
		const string strSlowSpeedXPath = "Element/SlowSpeed";
		const string strFastSpeedXPath = "Element/FastSpeed";
		const string strVolumeLevelXPath = "Element/VolumeLevel";	
    
    	public uint uiGuidance
		{
			get { return getUintValue(strGuidanceXPath ); }
			// Stored as decimal text, so 3 is written as "3".
			set { setValue(strGuidanceXPath, value.ToString()); }
		}
		
		public uint uiSpeedMode
		{
			get { return getUintValue(strSpeedModeXPath ); }
			set { setValue(strSpeedModeXPath, value.ToString()); }
		}
		
		public uint uiSlowSpeed
		{
			get { return getUintValue(strSlowSpeedXPath ); }
			set { setValue(strSlowSpeedXPath, value.ToString()); }
		}
		
		public uint uiFastSpeed
		{
			get { return getUintValue(strFastSpeedXPath ); }
			set { setValue(strFastSpeedXPath, value.ToString()); }
		}
		public uint uiVolumeLevel
		{
			get { return getUintValue(strVolumeLevelXPath ); }
			set { setValue(strVolumeLevelXPath, value.ToString()); }
		}		

        public CfgDvElmtVoiceGuidance(XmlDocument xmlDoc) :
            base(xmlDoc)
        { }
    }
}

/*
 * Exposes the TranscribeBar section of an options XML document as properties covering the display
 * mode, bar length, always-on-top flag and the customization of eight buttons. As in the other
 * sections, @group and @fixed pass through as strings, while each numeric value is a uint read by
 * getUintValue and written as its decimal text by setValue. Each customizable button is one
 * element whose text and @order attribute are two separate properties, so a button's value and its
 * order are set independently. No value is cached; each access goes to the XmlDocument passed to
 * the constructor.
 */
using System.Xml;

namespace OptionManagement
{
	public class CfgUsTranscribeBar : XmlData
	{
		#region fields
		const string strDisplayModeGroupXPath = "/TranscribeBar/DisplayMode/@group";
		const string strDisplayModeUserXPath = "/TranscribeBar/DisplayMode/@fixed";
		const string strDisplayModeValueXPath = "/TranscribeBar/DisplayMode/Value";
		const string strLengthGroupXPath = "/TranscribeBar/Length/@group";
		const string strLengthUserXPath = "/TranscribeBar/Length/@fixed";
		/// <summary>
		/// Used only by uiLength, in the same way as the other value paths.
		/// </summary>
		const string strLengthValue = "/TranscribeBar/Length/Value";
		const string strAlwaysOnTopGroupXPath = "/TranscribeBar/AlwaysOnTop/@group";
		const string strAlwaysOnTopUserXPath = "/TranscribeBar/AlwaysOnTop/@fixed";
		const string strAlwaysOnTopEnableXPath = "/TranscribeBar/AlwaysOnTop/Enable";
		const string strBtnCustomizationGroupXPath = "/TranscribeBar/ButtonCustomization/@group";
		const string strBtnCustomizationUserXPath = "/TranscribeBar/ButtonCustomization/@fixed";
		const string strBtnCstmVolumeXPath = "/TranscribeBar/ButtonCustomization/Volume";
		const string strBtnCstmSpeedControlXPath = "/TranscribeBar/ButtonCustomization/SpeedControl";
		const string strBtnCstmNoiseCancelXPath = "/TranscribeBar/ButtonCustomization/NoiseCancel";
		const string strBtnCstmToneControlXPath = "/TranscribeBar/ButtonCustomization/ToneControl";
		const string strBtnCstmSelectChannelXPath = "/TranscribeBar/ButtonCustomization/SelectChannel";
		const string strBtnCstmInsertDeleteIndexMarkXPath = "/TranscribeBar/ButtonCustomization/InsertDeleteIndexMark";
		const string strBtnCstmPropertyViewXPath = "/TranscribeBar/ButtonCustomization/PropertyView";
		const string strBtnCstmSwitchViewModeXPath = "/TranscribeBar/ButtonCustomization/SwitchViewMode";
        const string strBtnCstmVolumeOrderXPath = "/TranscribeBar/ButtonCustomization/Volume/@order";
        const string strBtnCstmSpeedControlOrderXPath = "/TranscribeBar/ButtonCustomization/SpeedControl/@order";
        const string strBtnCstmNoiseCancelOrderXPath = "/TranscribeBar/ButtonCustomization/NoiseCancel/@order";
        const string strBtnCstmToneControlOrderXPath = "/TranscribeBar/ButtonCustomization/ToneControl/@order";
        const string strBtnCstmSelectChannelOrderXPath = "/TranscribeBar/ButtonCustomization/SelectChannel/@order";
        const string strBtnCstmInsertDeleteIndexMarkOrderXPath = "/TranscribeBar/ButtonCustomization/InsertDeleteIndexMark/@order";
        const string strBtnCstmPropertyViewOrderXPath = "/TranscribeBar/ButtonCustomization/PropertyView/@order";
		const string strBtnCstmSwitchViewModeOrderXPath = "/TranscribeBar/ButtonCustomization/SwitchViewMode/@order";

		#endregion

		#region properties
		/// <summary>
		/// Read and written as uint with no fallback of its own, so what a missing or non-numeric
		/// value returns is decided by getUintValue.
		/// </summary>
		public uint uiDisplayMode
		{
			set{ setValue( strDisplayModeValueXPath,value.ToString());}
			get{ return getUintValue(strDisplayModeValueXPath );}
		}
		public string strDisplayModeGroup
		{
			set{ setValue( strDisplayModeGroupXPath, value );}
			get{ return getValue( strDisplayModeGroupXPath );}
		}
		public string strDisplayModeUser
		{
			set{ setValue( strDisplayModeUserXPath, value );}
			get{ return getValue( strDisplayModeUserXPath );}
		}

		/// <summary>
		/// Length follows the same uint pattern as the display mode, with its own group and fixed
		/// pair below.
		/// </summary>
		public uint uiLength
		{
			set{ setValue( strLengthValue,value.ToString());}
			get{ return getUintValue(strLengthValue );}
		}
		public string strLengthGroup
		{
			set{ setValue( strLengthGroupXPath, value );}
			get{ return getValue( strLengthGroupXPath );}
		}
		public string strLengthUser
		{
			set{ setValue( strLengthUserXPath, value );}
			get{ return getValue( strLengthUserXPath );}
		}
		/// <summary>
		/// Uses the TranscribeBar/AlwaysOnTop paths, which are separate from the AlwaysOnTop
		/// element in the PlaybackControl section.
		/// </summary>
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
		/// <summary>
		/// These group and fixed attributes sit on the ButtonCustomization element itself, not on
		/// any single button.
		/// </summary>
		public string strButtonCustomizationGroup
		{
			set{ setValue( strBtnCustomizationGroupXPath, value );}
			get{ return getValue( strBtnCustomizationGroupXPath );}
		}
		public string strButtonCustomizationUser
		{
			set{ setValue( strBtnCustomizationUserXPath, value );}
			get{ return getValue( strBtnCustomizationUserXPath );}
		}
		/// <summary>
		/// The eight button value properties share one pattern. Adding a button means adding a
		/// value path, an order path and a matching pair of properties.
		/// </summary>
		public uint uiButtonCustomizationVolume
		{
			set{ setValue( strBtnCstmVolumeXPath,value.ToString());}
			get{ return getUintValue(strBtnCstmVolumeXPath );}
		}
		public uint uiButtonCustomizationSpeedControl
		{
			set{ setValue( strBtnCstmSpeedControlXPath,value.ToString());}
			get{ return getUintValue(strBtnCstmSpeedControlXPath );}
		}
		public uint uiButtonCustomizationNoiseCancel
		{
			set{ setValue( strBtnCstmNoiseCancelXPath,value.ToString());}
			get{ return getUintValue(strBtnCstmNoiseCancelXPath );}
		}
		public uint uiButtonCustomizationToneControl
		{
			set{ setValue( strBtnCstmToneControlXPath,value.ToString());}
			get{ return getUintValue(strBtnCstmToneControlXPath );}
		}
		public uint uiButtonCustomizationSelectChannel
		{
			set{ setValue( strBtnCstmSelectChannelXPath,value.ToString());}
			get{ return getUintValue(strBtnCstmSelectChannelXPath );}
		}
		public uint uiButtonCustomizationInsertDeleteIndexMark
		{
			set{ setValue( strBtnCstmInsertDeleteIndexMarkXPath,value.ToString());}
			get{ return getUintValue(strBtnCstmInsertDeleteIndexMarkXPath );}
		}
		public uint uiButtonCustomizationPropertyView
		{
			set{ setValue( strBtnCstmPropertyViewXPath,value.ToString());}
			get{ return getUintValue(strBtnCstmPropertyViewXPath );}
		}
		public uint uiButtonCustomizationSwitchViewMode
		{
			set{ setValue( strBtnCstmSwitchViewModeXPath,value.ToString());}
			get{ return getUintValue(strBtnCstmSwitchViewModeXPath );}
		}

        public uint uiButtonCustomizationVolumeOrder
        {
            set { setValue(strBtnCstmVolumeOrderXPath, value.ToString()); }
            get { return getUintValue(strBtnCstmVolumeOrderXPath); }
        }
        public uint uiButtonCustomizationSpeedControlOrder
        {
            set { setValue(strBtnCstmSpeedControlOrderXPath,value.ToString()); }
            get { return getUintValue(strBtnCstmSpeedControlOrderXPath ); }
        }
        public uint uiButtonCustomizationNoiseCancelOrder
        {
            set { setValue(strBtnCstmNoiseCancelOrderXPath, value.ToString()); }
            get { return getUintValue(strBtnCstmNoiseCancelOrderXPath); }
        }
        public uint uiButtonCustomizationToneControlOrder
        {
            set { setValue(strBtnCstmToneControlOrderXPath, value.ToString()); }
            get { return getUintValue(strBtnCstmToneControlOrderXPath); }
        }
        public uint uiButtonCustomizationSelectChannelOrder
        {
            set { setValue(strBtnCstmSelectChannelOrderXPath, value.ToString()); }
            get { return getUintValue(strBtnCstmSelectChannelOrderXPath); }
        }
        public uint uiButtonCustomizationInsertDeleteIndexMarkOrder
        {
            set { setValue(strBtnCstmInsertDeleteIndexMarkOrderXPath, value.ToString()); }
            get { return getUintValue(strBtnCstmInsertDeleteIndexMarkOrderXPath); }
        }
        public uint uiButtonCustomizationPropertyViewOrder
        {
            set { setValue(strBtnCstmPropertyViewOrderXPath, value.ToString()); }
            get { return getUintValue(strBtnCstmPropertyViewOrderXPath); }
        }
        /// <summary>
        /// Like the other seven, this pairs with uiButtonCustomizationSwitchViewMode through the
        /// SwitchViewMode element.
        /// </summary>
        public uint uiButtonCustomizationSwitchViewModeOrder
        {
            set { setValue(strBtnCstmSwitchViewModeOrderXPath, value.ToString()); }
            get { return getUintValue(strBtnCstmSwitchViewModeOrderXPath); }
        }
		#endregion

		#region constructors
		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="xmlDoc"></param>
		public CfgUsTranscribeBar(XmlDocument xmlDoc) : base(xmlDoc)
		{
		}
		#endregion
	}
}

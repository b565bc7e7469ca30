/*
 * Exposes the General section of an options XML document as properties: language selection,
 * per-status dictation colours and the system sound setting. Each section carries a @group and a
 * @fixed attribute that are read and written as raw strings. Its numeric values are uint
 * properties that read through the base class's getUintValue and write the number's decimal text
 * through setValue. No property keeps state of its own, so every get and set goes to the XPath in
 * the matching constant, and the XmlDocument given to the constructor is the only store.
 */
using System.Xml;

namespace OptionManagement
{
	public class CfgUsGeneral : XmlData
	{
		#region fields
		const string strLanguageSelectionGroupXPath = "/General/LanguageSelection/@group";
		const string strLanguageSelectionUserXPath = "/General/LanguageSelection/@fixed";
		const string strLanguageSelectionLanguageXPath = "/General/LanguageSelection/Language";
		/// <summary>
		/// Five dictation statuses each have a Value and a Custom child under DictationColor; the
		/// ten uint properties below map one to one onto these ten paths.
		/// </summary>
		const string strDictationColorGroupXPath = "/General/DictationColor/@group";
		const string strDictationColorUserXPath = "/General/DictationColor/@fixed";
		const string strHighPriorityValueXPath = "/General/DictationColor/HighPriority/Value";
		const string strHighPriorityCustomXPath = "/General/DictationColor/HighPriority/Custom";
		const string strNewDictationValueXPath = "/General/DictationColor/NewDictation/Value";
		const string strNewDictationCustomXPath = "/General/DictationColor/NewDictation/Custom";
		const string strPendingValueXPath = "/General/DictationColor/Pending/Value";
		const string strPendingCustomXPath = "/General/DictationColor/Pending/Custom";
		const string strInProgressValueXPath = "/General/DictationColor/InProgress/Value";
		const string strInProgressCustomXPath = "/General/DictationColor/InProgress/Custom";
		const string strTranscriptionFinishedValueXPath = "/General/DictationColor/TranscriptionFinished/Value";
		const string strTranscriptionFinishedCustomXPath = "/General/DictationColor/TranscriptionFinished/Custom";
		const string strSystemSoundSettingGroupXPath = "/General/SystemSoundSetting/@group";
		const string strSystemSoundSettingUserXPath = "/General/SystemSoundSetting/@fixed";
		const string strSystemSoundSettingSystemSoundXPath = "/General/SystemSoundSetting/SystemSound";
		const string strTagColor = @"Color";
		#endregion

		#region properties
		/// <summary>
		/// The language itself is kept as a string, unlike the colour and sound values, so no
		/// numeric parsing happens on this section.
		/// </summary>
		public string strLanguageSelectionGroup
		{
			get{ return getValue(strLanguageSelectionGroupXPath);}
			set{ setValue(strLanguageSelectionGroupXPath, value);}
		}
		public string strLanguageSelectionUser
		{
			get{ return getValue(strLanguageSelectionUserXPath);}
			set{ setValue(strLanguageSelectionUserXPath, value);}
		}
		public string strLanguageSelectionLanguage
		{
			get{ return getValue(strLanguageSelectionLanguageXPath);}
			set{ setValue(strLanguageSelectionLanguageXPath, value);}
		}
		public string strDictationColorGroup
		{ 
			get{ return getValue(strDictationColorGroupXPath);}
			set{ setValue(strDictationColorGroupXPath, value);}
		}
		public string strDictationColorUser
		{
			get{ return getValue(strDictationColorUserXPath);}
			set{ setValue(strDictationColorUserXPath, value);}
		}
		/// <summary>
		/// uint.ToString writes plain decimal digits with no group separators, so the stored text
		/// is the same under any current culture.
		/// </summary>
		public uint uiDictationColorHighPriorityValue
		{
			get{ return getUintValue(strHighPriorityValueXPath);}
			set{ setValue(strHighPriorityValueXPath, value.ToString());}
		}
		public uint uiDictationColorHighPriorityCustom
		{
			get{ return getUintValue(strHighPriorityCustomXPath);}
			set{ setValue(strHighPriorityCustomXPath, value.ToString());}
		}
		public uint uiDictationColorNewDictationValue
		{
			get{ return getUintValue(strNewDictationValueXPath);}
			set{ setValue(strNewDictationValueXPath, value.ToString());}
		}
		public uint uiDictationColorNewDictationCustom
		{ 
			get{ return getUintValue(strNewDictationCustomXPath);}
			set{ setValue(strNewDictationCustomXPath, value.ToString());}
		}
		public uint uiDictationColorPendingValue
		{ 
			get{ return getUintValue(strPendingValueXPath);}
			set{ setValue(strPendingValueXPath, value.ToString());}
		}
		public uint uiDictationColorPendingCustom
		{ 
			get{ return getUintValue(strPendingCustomXPath);}
			set{ setValue(strPendingCustomXPath, value.ToString());}
		}
		/// <summary>
		/// Pairs with uiDictationColorInProgressCustom below: both address the InProgress element,
		/// this one its Value child.
		/// </summary>
		public uint uiDictationInColorProgressValue
		{ 
			get{ return getUintValue(strInProgressValueXPath);}
			set{ setValue(strInProgressValueXPath, value.ToString());}
		}
		public uint uiDictationColorInProgressCustom
		{ 
			get{ return getUintValue(strInProgressCustomXPath);}
			set{ setValue(strInProgressCustomXPath, value.ToString());}
		}
		/// <summary>
		/// Both accessors here address the TranscriptionFinished element, one through its Value
		/// child and one through its Custom child.
		/// </summary>
		public uint uiDictationColorInTranscriptionFinishedValue
		{ 
			get{ return getUintValue(strTranscriptionFinishedValueXPath);}
			set{ setValue(strTranscriptionFinishedValueXPath, value.ToString());}
		}
		public uint uiDictationColorInTranscriptionFinishedCustom
		{ 
			get{ return getUintValue(strTranscriptionFinishedCustomXPath);}
			set{ setValue(strTranscriptionFinishedCustomXPath, value.ToString());}
		}
		/// <summary>
		/// Sound group and fixed attributes are plain strings with no parsing.
		/// </summary>
		public string strSystemSoundSettingGroup
		{
			get{ return getValue(strSystemSoundSettingGroupXPath);}
			set{ setValue(strSystemSoundSettingGroupXPath, value);}
		}
		public string strSystemSoundSettingUser
		{ 
			get{ return getValue(strSystemSoundSettingUserXPath);}
			set{ setValue(strSystemSoundSettingUserXPath, value);}
		}
		/// <summary>
		/// Unlike the other two sections, the system sound setting has a single value element, so
		/// this is its only numeric property.
		/// </summary>
		public uint uiSystemSound
		{
			get{ return getUintValue(strSystemSoundSettingSystemSoundXPath);}
			set{setValue(strSystemSoundSettingSystemSoundXPath, value.ToString());}
		}
		#endregion

		#region constructors
		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="xmlDoc"></param>
		public CfgUsGeneral(XmlDocument xmlDoc) : base(xmlDoc)
		{
		}
		#endregion
	}
}

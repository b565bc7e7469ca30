/*
 * Exposes the common display options of an XML option document (Backlight, LEDMode, Contrast,
 * DateFormat, ClockFormat and Language) as typed properties over fixed XPaths. Each setting has a
 * numeric value with its @transferValue, and the node holding its lock data carries @group, @fixed
 * and @transferLock. DateFormat differs: its values live in the Format and UsePCSetting children,
 * each with its own @transferValue, while the lock attributes sit on DateFormat itself.
 * GetApplyItems links the value and lock properties to control names, and ApplyMerge defers to the
 * base merge.
 */
using System.Collections;
using System.Xml;

namespace OptionManagement
{
	/// <summary>
	/// Common DisplayのOption設定項目定義クラス
	/// <para>DDS固有の設定項目を定義し、初期化する</para>
	/// <para>Administration/Common Display の項目を対象とする</para> 
	/// </summary>
	public class CfgDvElmtCmnDisplay : CfgDvElement
	{

		#region XPath定数定義

		private const string strBacklightXPath      = "/Element/Backlight";
		private const string strBacklightGroupXPath = "/Element/Backlight/@group";
		private const string strBacklightUserXPath  = "/Element/Backlight/@fixed";
		private const string strLEDModeXPath        = "/Element/LEDMode";
		private const string strLEDModeGroupXPath   = "/Element/LEDMode/@group";
		private const string strLEDModeUserXPath    = "/Element/LEDMode/@fixed";
		private const string strContrastXPath       = "/Element/Contrast";
		private const string strContrastGroupXPath  = "/Element/Contrast/@group";
		private const string strContrastUserXPath   = "/Element/Contrast/@fixed";
		/// <summary>
		/// Format and UsePCSetting are children of DateFormat, while the DateFormat group and fixed
		/// paths point at the parent, so one set of lock attributes covers both date values.
		/// </summary>
		private const string strFormatXPath       = "/Element/DateFormat/Format";
		private const string strDateFormatGroupXPath  = "/Element/DateFormat/@group";
		private const string strDateFormatUserXPath   = "/Element/DateFormat/@fixed";
		private const string strUsePCSettingXPath = "/Element/DateFormat/UsePCSetting";
		private const string strClockFormatXPath      = "/Element/ClockFormat";
		private const string strClockFormatGroupXPath = "/Element/ClockFormat/@group";
		private const string strClockFormatUserXPath  = "/Element/ClockFormat/@fixed";
		private const string strLanguageXPath      = "/Element/Language";
		private const string strLanguageGroupXPath = "/Element/Language/@group";
		private const string strLanguageUserXPath  = "/Element/Language/@fixed";

		/// <summary>
		/// The transferValue paths follow the node that holds each value, so the date ones end at
		/// Format and UsePCSetting rather than at DateFormat.
		/// </summary>
		private const string strBacklightTransferValueXPath  = "/Element/Backlight/@transferValue";
		private const string strLEDModeTransferValueXPath    = "/Element/LEDMode/@transferValue";
		private const string strContrastTransferValueXPath   = "/Element/Contrast/@transferValue";
		private const string strFormatTransferValueXPath   = "/Element/DateFormat/Format/@transferValue";
		private const string strUsePCSettingTransferValueXPath = "/Element/DateFormat/UsePCSetting/@transferValue";
		private const string strClockFormatTransferValueXPath  = "/Element/ClockFormat/@transferValue";
		private const string strLanguageTransferValueXPath  = "/Element/Language/@transferValue";

		private const string strBacklightTransferLockXPath = "/Element/Backlight/@transferLock";
		private const string strLEDModeTransferLockXPath   = "/Element/LEDMode/@transferLock";
		private const string strContrastTransferLockXPath  = "/Element/Contrast/@transferLock";
		private const string strDateFormatTransferLockXPath  = "/Element/DateFormat/@transferLock";
		private const string strClockFormatTransferLockXPath = "/Element/ClockFormat/@transferLock";
		private const string strLanguageTransferLockXPath = "/Element/Language/@transferLock";

		#endregion

		#region プロパティ定義

		/// <summary>
		/// Common Display BackLight
		/// </summary>
		public uint uiBacklight
		{
			// getUintValue reads the element text as a number, and the setter writes
			// value.ToString(), so setting 80 stores "80" as the Backlight text.
			get{return getUintValue(strBacklightXPath);}
			set{ setValue(strBacklightXPath,value.ToString()); }
		}

		/// <summary>
		/// Backlight TransferValue( = @transferValue)
		/// </summary>
		public uint uiBacklightTransferValue
		{
			// The transfer value is a separate attribute, read and written apart from uiBacklight.
			// GetApplyItems lists both under grpBackLight.
			get { return getUintValue(strBacklightTransferValueXPath); }
			set { setValue(strBacklightTransferValueXPath, value.ToString()); }
		}

		/// <summary>
		/// Backlight TransferLock( = @transferLock)
		/// </summary>
		public uint uiBacklightTransferLock
		{
			// The transfer lock is numeric, unlike the @group and @fixed text read as strings by
			// strBacklightGroup and strBacklightUser.
			get { return getUintValue(strBacklightTransferLockXPath); }
			set { setValue(strBacklightTransferLockXPath, value.ToString()); }
		}

		/// <summary>
		/// Common Display LED Mode
		/// </summary>
		public uint uiLEDMode
		{
			get{return getUintValue(strLEDModeXPath);}
			set{ setValue(strLEDModeXPath,value.ToString()); }
		}

		/// <summary>
		/// LED Mode TransferValue( = @transferValue)
		/// </summary>
		public uint uiLEDModeTransferValue
		{
			get { return getUintValue(strLEDModeTransferValueXPath); }
			set { setValue(strLEDModeTransferValueXPath, value.ToString()); }
		}

		/// <summary>
		/// LED Mode TransferLock( = @transferLock)
		/// </summary>
		public uint uiLEDModeTransferLock
		{
			get { return getUintValue(strLEDModeTransferLockXPath); }
			set { setValue(strLEDModeTransferLockXPath, value.ToString()); }
		}

		/// <summary>
		/// Common Display Contrast
		/// </summary>
		public uint uiContrast
		{
			get{return getUintValue(strContrastXPath);}
			set{ setValue(strContrastXPath,value.ToString()); }
		}

		/// <summary>
		/// Contrast TransferValue( = @transferValue)
		/// </summary>
		public uint uiContrastTransferValue
		{
			get { return getUintValue(strContrastTransferValueXPath); }
			set { setValue(strContrastTransferValueXPath, value.ToString()); }
		}

		/// <summary>
		/// Contrast TransferLock( = @transferLock)
		/// </summary>
		public uint uiContrastTransferLock
		{
			get { return getUintValue(strContrastTransferLockXPath); }
			set { setValue(strContrastTransferLockXPath, value.ToString()); }
		}

		/// <summary>
		/// Date Format Format
		/// </summary>
		public uint uiFormat
		{
			// Reads the Format text below DateFormat, not DateFormat itself; DateFormat has no
			// value property of its own.
			get{return getUintValue(strFormatXPath);}
			set{ setValue(strFormatXPath,value.ToString()); }
		}

		/// <summary>
		/// Date Format Format TransferValue( = @transferValue)
		/// </summary>
		public uint uiFormatTransferValue
		{
			get { return getUintValue(strFormatTransferValueXPath); }
			set { setValue(strFormatTransferValueXPath, value.ToString()); }
		}

		/// <summary>
		/// Date Format TransferLock( = @transferLock)
		/// </summary>
		public uint uiDateFormatTransferLock
		{
			// There is only one transfer lock for the date settings, and uiFormat and
			// uiUsePCSetting share it.
			get { return getUintValue(strDateFormatTransferLockXPath); }
			set { setValue(strDateFormatTransferLockXPath, value.ToString()); }
		}

		/// <summary>
		/// Date Format UsePCSetting
		/// </summary>
		public uint uiUsePCSetting
		{
			// UsePCSetting is a separate numeric child of DateFormat, read and written
			// independently of Format.
			get{return getUintValue(strUsePCSettingXPath);}
			set{ setValue(strUsePCSettingXPath, value.ToString()); }
		}

		/// <summary>
		/// UsePCSetting TransferValue( = @transferValue)
		/// </summary>
		public uint uiUsePCSettingTransferValue
		{
			// Has its own transfer value, apart from uiFormatTransferValue, and is mapped to its
			// own control, chkUsePCSettings.
			get { return getUintValue(strUsePCSettingTransferValueXPath); }
			set { setValue(strUsePCSettingTransferValueXPath, value.ToString()); }
		}

		/// <summary>
		/// Common Display Clock Format
		/// </summary>
		public uint uiClockFormat
		{
			// ClockFormat keeps its value and all four attributes on one element, the same layout
			// as Backlight, unlike DateFormat.
			get{return getUintValue(strClockFormatXPath);}
			set{ setValue(strClockFormatXPath,value.ToString()); }
		}

		/// <summary>
		/// ClockFormat TransferValue( = @transferValue)
		/// </summary>
		public uint uiClockFormatTransferValue
		{
			get { return getUintValue(strClockFormatTransferValueXPath); }
			set { setValue(strClockFormatTransferValueXPath, value.ToString()); }
		}

		/// <summary>
		/// ClockFormat TransferLock( = @transferLock)
		/// </summary>
		public uint uiClockFormatTransferLock
		{
			get { return getUintValue(strClockFormatTransferLockXPath); }
			set { setValue(strClockFormatTransferLockXPath, value.ToString()); }
		}

		/// <summary>
		/// Common Display Language
		/// </summary>
		public uint uiLanguage
		{
			// Language is numeric text like the other settings; this class defines no mapping from
			// the number to a language.
			get{return getUintValue(strLanguageXPath);}
			set{ setValue(strLanguageXPath,value.ToString()); }
		}

		/// <summary>
		/// Language TransferValue( = @transferValue)
		/// </summary>
		public uint uiLanguageTransferValue
		{
			get { return getUintValue(strLanguageTransferValueXPath); }
			set { setValue(strLanguageTransferValueXPath, value.ToString()); }
		}

		/// <summary>
		/// Language TransferLock( = @transferLock)
		/// </summary>
		public uint uiLanguageTransferLock
		{
			get { return getUintValue(strLanguageTransferLockXPath); }
			set { setValue(strLanguageTransferLockXPath, value.ToString()); }
		}

		/// <summary>
		/// Backlight_グループロック情報
		/// </summary>
		public string strBacklightGroup
		{
			// Lock attributes go through getValue and setValue as plain strings, with no numeric
			// parsing.
			get {return getValue(strBacklightGroupXPath);}
			set {setValue(strBacklightGroupXPath,value);}
		}

		/// <summary>
		/// Backlight_ユーザロック情報
		/// </summary>
		public string strBacklightUser
		{
			get {return getValue(strBacklightUserXPath);}
			set {setValue(strBacklightUserXPath,value);}
		}

		/// <summary>
		/// LEDMode_グループロック情報
		/// </summary>
		public string strLEDModeGroup
		{
			get{return getValue(strLEDModeGroupXPath);}
			set{ setValue(strLEDModeGroupXPath,value);}
		}

		/// <summary>
		/// LEDMode_ユーザロック情報
		/// </summary>
		public string strLEDModeUser
		{
			get{return getValue(strLEDModeUserXPath);}
			set{ setValue(strLEDModeUserXPath,value);}
		}

		/// <summary>
		/// Contrast_グループロック情報
		/// </summary>
		public string strContrastGroup
		{
			get{return getValue(strContrastGroupXPath);}
			set{ setValue(strContrastGroupXPath,value);}
		}

		/// <summary>
		/// Contrast_ユーザロック情報
		/// </summary>
		public string strContrastUser
		{
			get{return getValue(strContrastUserXPath);}
			set{ setValue(strContrastUserXPath,value);}
		}

		/// <summary>
		/// Format_グループロック情報
		/// </summary>
		public string strDateFormatGroup
		{
			// These lock attributes sit on DateFormat, so they apply to both Format and
			// UsePCSetting.
			get{return getValue(strDateFormatGroupXPath);}
			set{ setValue(strDateFormatGroupXPath,value);}
		}

		/// <summary>
		/// Format_ユーザロック情報
		/// </summary>
		public string strDateFormatUser
		{
			get{return getValue(strDateFormatUserXPath);}
			set{ setValue(strDateFormatUserXPath,value);}
		}

		/// <summary>
		/// ClockFormat_グループロック情報
		/// </summary>
		public string strClockFormatGroup
		{
			get{return getValue(strClockFormatGroupXPath);}
			set{ setValue(strClockFormatGroupXPath,value);}
		}

		/// <summary>
		/// ClockFormat_ユーザロック情報
		/// </summary>
		public string strClockFormatUser
		{
			get{return getValue(strClockFormatUserXPath);}
			set{ setValue(strClockFormatUserXPath,value);}
		}

		/// <summary>
		/// Language_グループロック情報
		/// </summary>
		public string strLanguageGroup
		{
			get{return getValue(strLanguageGroupXPath);}
			set{ setValue(strLanguageGroupXPath,value);}
		}

		/// <summary>
		/// Language_ユーザロック情報
		/// </summary>
		public string strLanguageUser
		{
			// None of the @fixed properties, this one included, has an entry in GetApplyItems.
			get{return getValue(strLanguageUserXPath);}
			set{ setValue(strLanguageUserXPath,value);}
		}

		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="xmlDoc">OptionのXDS値</param>
		public CfgDvElmtCmnDisplay(XmlDocument xmlDoc): base(xmlDoc) { }

		/// <summary>
		/// ボタンアクションのハッシュテーブルを生成する。
		/// </summary>
		/// <returns>ボタンアクションのハッシュテーブル</returns>
		protected override Hashtable GetApplyItems()
		{
			// A new table is built on each call, holding 26 entries keyed by property name through
			// nameof, each valued with a control name. Hashtable.Add throws ArgumentException on a
			// duplicate key, so a property can be listed only once.
			Hashtable itemList = new Hashtable();
			// Each value control maps both the value and its transferValue; for example,
			// grpBackLight gets uiBacklight and uiBacklightTransferValue.
			itemList.Add(nameof(uiBacklight), "grpBackLight");
			itemList.Add(nameof(uiBacklightTransferValue), "grpBackLight");

			// Each lock checkbox maps the @group text and the numeric transferLock, never the
			// @fixed text.
			itemList.Add(nameof(strBacklightGroup), "chkBackLightLock");
			itemList.Add(nameof(uiBacklightTransferLock), "chkBackLightLock");

			itemList.Add(nameof(uiLEDMode), "grpLEDMode");
			itemList.Add(nameof(uiLEDModeTransferValue), "grpLEDMode");

			itemList.Add(nameof(strLEDModeGroup), "chkLEDModeLock");
			itemList.Add(nameof(uiLEDModeTransferLock), "chkLEDModeLock");

			itemList.Add(nameof(uiContrast), "tkbContrast");
			itemList.Add(nameof(uiContrastTransferValue), "tkbContrast");

			itemList.Add(nameof(strContrastGroup), "chkContrastLock");
			itemList.Add(nameof(uiContrastTransferLock), "chkContrastLock");

			itemList.Add(nameof(uiFormat), "grpDataFormat");
			itemList.Add(nameof(uiFormatTransferValue), "grpDataFormat");

			// UsePCSetting has its own checkbox apart from grpDataFormat, while both date values
			// share chkDateFormatLock below.
			itemList.Add(nameof(uiUsePCSetting), "chkUsePCSettings");
			itemList.Add(nameof(uiUsePCSettingTransferValue), "chkUsePCSettings");

			itemList.Add(nameof(strDateFormatGroup), "chkDateFormatLock");
			itemList.Add(nameof(uiDateFormatTransferLock), "chkDateFormatLock");

			itemList.Add(nameof(uiClockFormat), "grpClockFormat");
			itemList.Add(nameof(uiClockFormatTransferValue), "grpClockFormat");

			itemList.Add(nameof(strClockFormatGroup), "chkClockFormatLock");
			itemList.Add(nameof(uiClockFormatTransferLock), "chkClockFormatLock");

			itemList.Add(nameof(uiLanguage), "cboLanguage");
			itemList.Add(nameof(uiLanguageTransferValue), "cboLanguage");

			itemList.Add(nameof(strLanguageGroup), "chkLanguageLock");
			itemList.Add(nameof(uiLanguageTransferLock), "chkLanguageLock");
	
			return itemList;
		}

		/// <summary>
		/// ApplyMergeオーバーライド
		/// </summary>
		/// <param name="oSrc">オブジェクト（CfgElementBaseクラスからの派生クラスであること）</param>
		/// <param name="masterKey">マスターキー情報</param>
		/// <returns>true：不整合あり false：不整合なし</returns>
		public override bool ApplyMerge(CfgElementBase oSrc, Hashtable masterKey)
		{
            // Delegates unchanged, so the consistency result is whatever the base merge decides
            // for these display settings.
            return base.ApplyMerge(oSrc, masterKey);
		}
	}
}

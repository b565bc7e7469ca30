/*
 * Exposes the general device settings of one XML option document as typed uint properties. Each
 * setting is an element under /Element. Every setting also carries a transferValue attribute on
 * that same element, so each one has two properties: one for the element text and one for the
 * attribute. Getters go through the inherited getUintValue, and setters turn the number into
 * decimal text for setValue, so the class adds no state beyond what the base constructor keeps
 * from the document. GetApplyItems tells the base class which properties belong together, and
 * ApplyMerge passes straight to the base merge.
 */
using System.Xml;
using System.Collections;

namespace OptionManagement
{
    /// <summary>
    /// [一般]オプションクラス<br/>
    /// [更新日付] 2009/5/20
    /// </summary>
    public class CfgDvElmtGeneral : CfgDvElement
    {
        #region Define

        //--------------------------------------------------
        // ノードのXPath
        //--------------------------------------------------
        /// <summary>[ビープ音]ノード</summary>
        private const string cstrElementBeepSoundXPath = @"/Element/BeepSound";
        /// <summary>[LED点灯モード]ノード</summary>
        private const string cstrElementLEDModeXPath = @"/Element/LEDMode";
        /// <summary>[バックライト]ノード</summary>
        private const string cstrElementBacklightXPath = @"/Element/Backlight";
        /// <summary>[コントラスト]ノード</summary>
        private const string cstrElementContrastXPath = @"/Element/Contrast";
        /// <summary>[日付書式]ノード</summary>
        private const string cstrElementDateFormatXPath = @"/Element/DateFormat";
        /// <summary>[本体とパソコンの日付時刻を合わせる]ノード</summary>
        private const string cstrElementUsePCSettingXPath = @"/Element/UsePCSetting";
        /// <summary>[時刻表示]ノード</summary>
        private const string cstrElementClockFormatXPath = @"/Element/ClockFormat";
        /// <summary>[スリープモード]ノード</summary>
        private const string cstrElementSleepModeXPath = @"/Element/SleepMode";
        /// <summary>[クレードル充電]ノード</summary>
        private const string cstrElementCradleChargeXPath = @"/Element/CradleCharge";
        /// <summary>[外部マイク]ノード</summary>
        private const string cstrElementExternalMicrophoneXPath = @"/Element/ExternalMicrophone";
        /// <summary>[言語]ノード</summary>
        private const string cstrElementLanguageXPath = @"/Element/Language";

        //--------------------------------------------------
        // ノードのXPath
        //--------------------------------------------------
        /// <summary>[ビープ音]ノード</summary>
        private const string cstrElementBeepSoundTransferValueXPath = @"/Element/BeepSound/@transferValue";
        /// <summary>[LED点灯モード]ノード</summary>
        private const string cstrElementLEDModeTransferValueXPath = @"/Element/LEDMode/@transferValue";
        /// <summary>[バックライト]ノード</summary>
        private const string cstrElementBacklightTransferValueXPath = @"/Element/Backlight/@transferValue";
        /// <summary>[コントラスト]ノード</summary>
        private const string cstrElementContrastTransferValueXPath = @"/Element/Contrast/@transferValue";
        /// <summary>[日付書式]ノード</summary>
        private const string cstrElementDateFormatTransferValueXPath = @"/Element/DateFormat/@transferValue";
        /// <summary>[本体とパソコンの日付時刻を合わせる]ノード</summary>
        private const string cstrElementUsePCSettingTransferValueXPath = @"/Element/UsePCSetting/@transferValue";
        /// <summary>[時刻表示]ノード</summary>
        private const string cstrElementClockFormatTransferValueXPath = @"/Element/ClockFormat/@transferValue";
        /// <summary>[スリープモード]ノード</summary>
        private const string cstrElementSleepModeTransferValueXPath = @"/Element/SleepMode/@transferValue";
        /// <summary>[クレードル充電]ノード</summary>
        private const string cstrElementCradleChargeTransferValueXPath = @"/Element/CradleCharge/@transferValue";
        /// <summary>[外部マイク]ノード</summary>
        private const string cstrElementExternalMicrophoneTransferValueXPath = @"/Element/ExternalMicrophone/@transferValue";
        /// <summary>[言語]ノード</summary>
        private const string cstrElementLanguageTransferValueXPath = @"/Element/Language/@transferValue";


        #endregion

        #region Property

        /// <summary>
        /// The value is the BeepSound element text. Setting 5 writes the string "5" through
        /// setValue, and the getter reads that text back through getUintValue.
        /// </summary>
        public uint uiBeepSound
        {
            get { return this.getUintValue(cstrElementBeepSoundXPath); }
            set { this.setValue(cstrElementBeepSoundXPath, value.ToString()); }
        }

        /// <summary>
        /// Addresses the transferValue attribute of the same BeepSound element, so the two numbers
        /// sit side by side on one node and can differ from each other.
        /// </summary>
        public uint uiBeepSoundTransferValue
        {
            get { return this.getUintValue(cstrElementBeepSoundTransferValueXPath); }
            set { this.setValue(cstrElementBeepSoundTransferValueXPath, value.ToString()); }
        }

        /// <summary>
        /// LEDMode has no entry in GetApplyItems, so neither this property nor its transfer value
        /// is part of the table that method returns.
        /// </summary>
        public uint uiLEDMode
        {
            get { return this.getUintValue(cstrElementLEDModeXPath); }
            set { this.setValue(cstrElementLEDModeXPath, value.ToString()); }
        }

        public uint uiLEDModeTransferValue
        {
            get { return this.getUintValue(cstrElementLEDModeTransferValueXPath); }
            set { this.setValue(cstrElementLEDModeTransferValueXPath, value.ToString()); }
        }

        /// <summary>
        /// The backlight value and its transfer value share the group key grpBacklight in
        /// GetApplyItems.
        /// </summary>
        public uint uiBacklight
        {
            get { return this.getUintValue(cstrElementBacklightXPath); }
            set { this.setValue(cstrElementBacklightXPath, value.ToString()); }
        }

        public uint uiBacklightTransferValue
        {
            get { return this.getUintValue(cstrElementBacklightTransferValueXPath); }
            set { this.setValue(cstrElementBacklightTransferValueXPath, value.ToString()); }
        }

        /// <summary>
        /// The contrast level is stored as plain decimal text. The uint type keeps written values
        /// non-negative; how text that is not a number reads back is decided by getUintValue in the
        /// base class.
        /// </summary>
        public uint uiContrast
        {
            get { return this.getUintValue(cstrElementContrastXPath); }
            set { this.setValue(cstrElementContrastXPath, value.ToString()); }
        }

        public uint uiContrastTransferValue
        {
            get { return this.getUintValue(cstrElementContrastTransferValueXPath); }
            set { this.setValue(cstrElementContrastTransferValueXPath, value.ToString()); }
        }

        /// <summary>
        /// The date format is held as a number rather than a format string, following the same uint
        /// read and write path as every other setting here.
        /// </summary>
        public uint uiDateFormat
        {
            get { return this.getUintValue(cstrElementDateFormatXPath); }
            set { this.setValue(cstrElementDateFormatXPath, value.ToString()); }
        }

        public uint uiDateFormatTransferValue
        {
            get { return this.getUintValue(cstrElementDateFormatTransferValueXPath); }
            set { this.setValue(cstrElementDateFormatTransferValueXPath, value.ToString()); }
        }

        /// <summary>
        /// This switch is stored as a uint rather than a bool, so any number can be written, not
        /// only 0 and 1.
        /// </summary>
        public uint uiUsePCSetting
        {
            get { return this.getUintValue(cstrElementUsePCSettingXPath); }
            set { this.setValue(cstrElementUsePCSettingXPath, value.ToString()); }
        }

        public uint uiUsePCSettingTransferValue
        {
            get { return this.getUintValue(cstrElementUsePCSettingTransferValueXPath); }
            set { this.setValue(cstrElementUsePCSettingTransferValueXPath, value.ToString()); }
        }

        public uint uiClockFormat
        {
            get { return this.getUintValue(cstrElementClockFormatXPath); }
            set { this.setValue(cstrElementClockFormatXPath, value.ToString()); }
        }

        public uint uiClockFormatTransferValue
        {
            get { return this.getUintValue(cstrElementClockFormatTransferValueXPath); }
            set { this.setValue(cstrElementClockFormatTransferValueXPath, value.ToString()); }
        }

        /// <summary>
        /// SleepMode, like LEDMode, ExternalMicrophone and Language, is left out of GetApplyItems,
        /// so only its element and attribute accessors exist.
        /// </summary>
        public uint uiSleepMode
        {
            get { return this.getUintValue(cstrElementSleepModeXPath); }
            set { this.setValue(cstrElementSleepModeXPath, value.ToString()); }
        }

        public uint uiSleepModeTransferValue
        {
            get { return this.getUintValue(cstrElementSleepModeTransferValueXPath); }
            set { this.setValue(cstrElementSleepModeTransferValueXPath, value.ToString()); }
        }

        public uint uiCradleCharge
        {
            get { return this.getUintValue(cstrElementCradleChargeXPath); }
            set { this.setValue(cstrElementCradleChargeXPath, value.ToString()); }
        }

        public uint uiCradleChargeTransferValue
        {
            get { return this.getUintValue(cstrElementCradleChargeTransferValueXPath); }
            set { this.setValue(cstrElementCradleChargeTransferValueXPath, value.ToString()); }
        }

        public uint uiExternalMicrophone
        {
            get { return this.getUintValue(cstrElementExternalMicrophoneXPath); }
            set { this.setValue(cstrElementExternalMicrophoneXPath, value.ToString()); }
        }

        public uint uiExternalMicrophoneTransferValue
        {
            get { return this.getUintValue(cstrElementExternalMicrophoneTransferValueXPath); }
            set { this.setValue(cstrElementExternalMicrophoneTransferValueXPath, value.ToString()); }
        }

        /// <summary>
        /// Language is the last setting and, like the three above it, has no entry in
        /// GetApplyItems.
        /// </summary>
        public uint uiLanguage
        {
            get { return this.getUintValue(cstrElementLanguageXPath); }
            set { this.setValue(cstrElementLanguageXPath, value.ToString()); }
        }

        public uint uiLanguageTransferValue
        {
            get { return this.getUintValue(cstrElementLanguageTransferValueXPath); }
            set { this.setValue(cstrElementLanguageTransferValueXPath, value.ToString()); }
        }

        #endregion
        #region Constructor/Destructor

        /// <summary>
        /// Needs no setup beyond the base constructor; every property works through whatever
        /// CfgDvElement keeps from xmlDoc.
        /// </summary>
        public CfgDvElmtGeneral(XmlDocument xmlDoc) : base(xmlDoc)
        {
        }

        #endregion

        // Hashtableの中身を追加
        protected override Hashtable GetApplyItems()
        {
            // A new table is built on every call, so a caller that changes the returned table does
            // not affect later calls.
            Hashtable SetList = new Hashtable();

            // Each property name is paired with a group key, and a setting's value and
            // TransferValue properties share one key: uiBeepSound and uiBeepSoundTransferValue
            // both map to grpBeepSound. Hashtable.Add throws ArgumentException on a repeated key,
            // so each property name may appear only once.
            SetList.Add("uiBeepSound", "grpBeepSound");
            SetList.Add("uiBeepSoundTransferValue", "grpBeepSound");
            SetList.Add("uiBacklight", "grpBacklight");
            SetList.Add("uiBacklightTransferValue", "grpBacklight");
            SetList.Add("uiContrast", "trbrContrast");
            SetList.Add("uiContrastTransferValue", "trbrContrast");
            SetList.Add("uiDateFormat", "grpDateFormat");
            SetList.Add("uiDateFormatTransferValue", "grpDateFormat");
            // This group key is chkUsePCSettings, with a trailing s that the property names do not
            // have. Keys are plain strings, so they must be kept exactly as written here.
            SetList.Add("uiUsePCSetting", "chkUsePCSettings");
            SetList.Add("uiUsePCSettingTransferValue", "chkUsePCSettings");
            SetList.Add("uiClockFormat", "grpClockFormat");
            SetList.Add("uiClockFormatTransferValue", "grpClockFormat");
            // CradleCharge is the last pair. Seven settings, fourteen property names in all, are
            // listed, while LEDMode, SleepMode, ExternalMicrophone and Language are not.
            SetList.Add("uiCradleCharge", "grpCradleCharge");
            SetList.Add("uiCradleChargeTransferValue", "grpCradleCharge");

            return SetList;
        }


        /// <summary>
        /// Returns whatever the base merge returns for oSrc and masterKey. Unlike
        /// CfgDvElmtTmpJobData, which runs an extra step first, this class adds no merge step of
        /// its own.
        /// </summary>
        public override bool ApplyMerge(CfgElementBase oSrc, Hashtable masterKey)
        {
            return base.ApplyMerge(oSrc, masterKey);
        }
    }
}

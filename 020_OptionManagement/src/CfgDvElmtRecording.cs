/*
 * Exposes the recording settings of an option document as uint properties. Each setting has one
 * property for its element text under /Element and a TransferValue property for the transferValue
 * attribute on the same element, both going through the inherited getUintValue and setValue.
 * GetApplyItems groups three of the six settings for the base class, and ApplyMerge passes
 * straight to the base merge.
 */
using System.Xml;
using System.Collections;

namespace OptionManagement
{
    /// <summary>
    /// [録音]オプションクラス<br/>
    /// [更新日付] 2009/5/21
    /// </summary>
    public class CfgDvElmtRecording : CfgDvElement
    {
        #region Define

        //--------------------------------------------------
        // ノードのXPath
        //--------------------------------------------------
        /// <summary>[DSS録音モード]ノード</summary>
        private const string strDSSRecordingModeXPath = @"/Element/DSSRecordingMode";
        /// <summary>[WMA録音モード]ノード</summary>
        private const string strWMARecordingModeXPath = @"/Element/WMARecordingMode";
        /// <summary>[マイク感度]ノード</summary>
        private const string strMicrophoneSensitivityXPath = @"/Element/MicrophoneSensitivity";
        /// <summary>[LowCutフィルタ]ノード</summary>
        private const string strLowCutFilterXPath = @"/Element/LowCutFilter";
        /// <summary>[VCVAモード]ノード</summary>
        private const string strVCVAModeXPath = @"/Element/VCVAMode";
        /// <summary>[ガンマイク]ノード</summary>
        private const string strGunMicXPath = @"/Element/ZoomMic";

        //--------------------------------------------------
        // ノードのXPath
        //--------------------------------------------------
        /// <summary>[DSS録音モード]ノード</summary>
        private const string strDSSRecordingModeTransferValueXPath = @"/Element/DSSRecordingMode/@transferValue";
        /// <summary>[WMA録音モード]ノード</summary>
        private const string strWMARecordingModeTransferValueXPath = @"/Element/WMARecordingMode/@transferValue";
        /// <summary>[マイク感度]ノード</summary>
        private const string strMicrophoneSensitivityTransferValueXPath = @"/Element/MicrophoneSensitivity/@transferValue";
        /// <summary>[LowCutフィルタ]ノード</summary>
        private const string strLowCutFilterTransferValueXPath = @"/Element/LowCutFilter/@transferValue";
        /// <summary>[VCVAモード]ノード</summary>
        private const string strVCVAModeTransferValueXPath = @"/Element/VCVAMode/@transferValue";
        /// <summary>[ガンマイク]ノード</summary>
        private const string strGunMicTransferValueXPath = @"/Element/ZoomMic/@transferValue";


        #endregion

        #region Property

        /// <summary>
        /// The DSS recording mode and its transfer value are paired under grpRecordingFormat in
        /// GetApplyItems; the WMA recording mode has no entry there.
        /// </summary>
        public uint uiDSSRecordingMode
        {
            get { return this.getUintValue(strDSSRecordingModeXPath); }
            set { this.setValue(strDSSRecordingModeXPath, value.ToString()); }
        }

        public uint uiDSSRecordingModeTransferValue
        {
            get { return this.getUintValue(strDSSRecordingModeTransferValueXPath); }
            set { this.setValue(strDSSRecordingModeTransferValueXPath, value.ToString()); }
        }

        /// <summary>
        /// The WMA recording mode lives in its own element beside the DSS one, so the two can be
        /// set independently.
        /// </summary>
        public uint uiWMARecordingMode
        {
            get { return this.getUintValue(strWMARecordingModeXPath); }
            set { this.setValue(strWMARecordingModeXPath, value.ToString()); }
        }

        public uint uiWMARecordingModeTransferValue
        {
            get { return this.getUintValue(strWMARecordingModeTransferValueXPath); }
            set { this.setValue(strWMARecordingModeTransferValueXPath, value.ToString()); }
        }

        /// <summary>
        /// Microphone sensitivity and its transfer value share the group key grpMicSensitivity.
        /// </summary>
        public uint uiMicrophoneSensitivity
        {
            get { return this.getUintValue(strMicrophoneSensitivityXPath); }
            set { this.setValue(strMicrophoneSensitivityXPath, value.ToString()); }
        }

        public uint uiMicrophoneSensitivityTransferValue
        {
            get { return this.getUintValue(strMicrophoneSensitivityTransferValueXPath); }
            set { this.setValue(strMicrophoneSensitivityTransferValueXPath, value.ToString()); }
        }

        /// <summary>
        /// The property is spelled Lowcut, but the XPath names the LowCutFilter element. XPath
        /// names are case-sensitive, so the constant's spelling is what must match the document.
        /// </summary>
        public uint uiLowcutFilter
        {
            get { return this.getUintValue(strLowCutFilterXPath); }
            set { this.setValue(strLowCutFilterXPath, value.ToString()); }
        }

        public uint uiLowcutFilterTransferValue
        {
            get { return this.getUintValue(strLowCutFilterTransferValueXPath); }
            set { this.setValue(strLowCutFilterTransferValueXPath, value.ToString()); }
        }

        /// <summary>
        /// The VCVA mode and its transfer value are the third pair listed in GetApplyItems.
        /// </summary>
        public uint uiVCVAMode
        {
            get { return this.getUintValue(strVCVAModeXPath); }
            set { this.setValue(strVCVAModeXPath, value.ToString()); }
        }

        public uint uiVCVAModeTransferValue
        {
            get { return this.getUintValue(strVCVAModeTransferValueXPath); }
            set { this.setValue(strVCVAModeTransferValueXPath, value.ToString()); }
        }

        /// <summary>
        /// Reads and writes the ZoomMic element, not an element named GunMic, so the XML name
        /// differs from the property name.
        /// </summary>
        public uint uiGunMic
        {
            get { return this.getUintValue(strGunMicXPath); }
            set { this.setValue(strGunMicXPath, value.ToString()); }
        }

        /// <summary>
        /// The transferValue attribute on the same ZoomMic element.
        /// </summary>
        public uint uiGunMicTransferValue
        {
            get { return this.getUintValue(strGunMicTransferValueXPath); }
            set { this.setValue(strGunMicTransferValueXPath, value.ToString()); }
        }

        #endregion

        #region Constructor/Destructor

        /// <summary>
        /// Needs no setup beyond the base constructor.
        /// </summary>
        public CfgDvElmtRecording(XmlDocument xmlDoc) : base(xmlDoc)
        {
        }

        #endregion

        // Hashtableの中身を追加
        protected override Hashtable GetApplyItems()
        {
            // A new table is built on every call, so changes a caller makes to it do not carry
            // over.
            Hashtable SetList = new Hashtable();

            // Both properties of a setting map to the same group key. The DSS recording mode goes
            // under grpRecordingFormat, a key whose name does not repeat the setting's own.
            SetList.Add("uiDSSRecordingMode", "grpRecordingFormat");
            SetList.Add("uiDSSRecordingModeTransferValue", "grpRecordingFormat");
            SetList.Add("uiMicrophoneSensitivity", "grpMicSensitivity");
            SetList.Add("uiMicrophoneSensitivityTransferValue", "grpMicSensitivity");
            // uiWMARecordingMode, uiLowcutFilter and uiGunMic and their transfer values are not in
            // the table, so exactly six property names are returned.
            SetList.Add("uiVCVAMode", "grpVCVAMode");
            SetList.Add("uiVCVAModeTransferValue", "grpVCVAMode");

            return SetList;

        }

        /// <summary>
        /// Returns the base merge result unchanged; no recording-specific step runs before or after
        /// it.
        /// </summary>
        public override bool ApplyMerge(CfgElementBase oSrc, Hashtable masterKey)
        {
            return base.ApplyMerge(oSrc, masterKey);
        }
    }
}

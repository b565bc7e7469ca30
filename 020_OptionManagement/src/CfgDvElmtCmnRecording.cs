/*
 * Presents the recording settings as properties over one XML element: recording format, microphone
 * sensitivity and VCVA mode. Each setting stores a numeric value in the element text and numeric
 * transferValue and transferLock attributes, all written as decimal strings. Each also has string
 * group and fixed attributes. GetApplyItems links each property to its form control, and
 * ApplyMerge passes straight through to the base merge.
 */
using System;
using System.Xml;
using System.Collections;

namespace OptionManagement
{
    public class CfgDvElmtCmnRecording : CfgDvElement
    {
        //XPATH
        private const string strRecordingFormatXPath = "/Element/DSSRecordingMode";
        /// <summary>
        /// Recording format is stored in the DSSRecordingMode element, so the property name and the
        /// element name differ. The User constants point at the fixed attribute.
        /// </summary>
        private const string strRecordingFormatGroupXPath = "/Element/DSSRecordingMode/@group";
        private const string strRecordingFormatUserXPath = "/Element/DSSRecordingMode/@fixed";
        private const string strMicrophoneSensitivityXPath = "/Element/MicrophoneSensitivity";
        private const string strMicrophoneSensitivityGroupXPath = "/Element/MicrophoneSensitivity/@group";
        private const string strMicrophoneSensitivityUserXPath = "/Element/MicrophoneSensitivity/@fixed";
        /// <summary>
        /// The uiVCVAMode property uses this constant, spelled XPAth, exactly as declared.
        /// </summary>
        private const string strVCVAModeXPAth = "/Element/VCVAMode";
        private const string strVCVAModeGroupXPath = "/Element/VCVAMode/@group";
        private const string strVCVAModeUserXPath = "/Element/VCVAMode/@fixed";

        /// <summary>
        /// Transfer values sit beside each setting as attributes on the same three elements.
        /// </summary>
        private const string strRecordingFormatTransferValueXPath = "/Element/DSSRecordingMode/@transferValue";
        private const string strMicrophoneSensitivityTransferValueXPath = "/Element/MicrophoneSensitivity/@transferValue";
        private const string strVCVAModeTransferValueXPath = "/Element/VCVAMode/@transferValue";

        /// <summary>
        /// Transfer locks form a third numeric attribute on each element.
        /// </summary>
        private const string strRecordingFormatTransferLockXPath = "/Element/DSSRecordingMode/@transferLock";
        private const string strMicrophoneSensitivityTransferLockXPath = "/Element/MicrophoneSensitivity/@transferLock";
        private const string strVCVAModeTransferLockXPath = "/Element/VCVAMode/@transferLock";

        //Get/Set
        public UInt32 uiRecordingFormat              /* Recording format */
        {
            // A value such as 2 is stored as "2" and read back through getUintValue, with no range
            // check here.
            get { return getUintValue(strRecordingFormatXPath); }
            set { setValue(strRecordingFormatXPath, value.ToString()); }
        }
        /// <summary>
        /// This writes only the transferValue attribute of DSSRecordingMode and leaves the element
        /// text unchanged.
        /// </summary>
        public UInt32 uiRecordingFormatTransferValue { /* transferValue */
            get { return getUintValue(strRecordingFormatTransferValueXPath); }
            set { setValue(strRecordingFormatTransferValueXPath, value.ToString()); }
        }
        /// <summary>
        /// The lock has its own attribute, independent of the transfer value.
        /// </summary>
        public UInt32 uiRecordingFormatTransferLock { /* transferLock */
            get { return getUintValue(strRecordingFormatTransferLockXPath); }
            set { setValue(strRecordingFormatTransferLockXPath, value.ToString()); }
        }
        public UInt32 uiMicrophoneSensitivity              /* Microphone sensitivity */
        {
            // Microphone sensitivity follows the same text-plus-attributes layout as recording
            // format.
            get { return getUintValue(strMicrophoneSensitivityXPath); }
            set { setValue(strMicrophoneSensitivityXPath, value.ToString()); }
        }
        public UInt32 uiMicrophoneSensitivityTransferValue { /* transferValue */
            get { return getUintValue(strMicrophoneSensitivityTransferValueXPath); }
            set { setValue(strMicrophoneSensitivityTransferValueXPath, value.ToString()); }
        }
        public UInt32 uiMicrophoneSensitivityTransferLock { /* transferLock */
            get { return getUintValue(strMicrophoneSensitivityTransferLockXPath); }
            set { setValue(strMicrophoneSensitivityTransferLockXPath, value.ToString()); }
        }
        public UInt32 uiVCVAMode              /* VCVA mode */
        {
            // The VCVA value is stored in the VCVAMode element text.
            get { return getUintValue(strVCVAModeXPAth); }
            set { setValue(strVCVAModeXPAth, value.ToString()); }
        }
        public UInt32 uiVCVAModeTransferValue { /* transferValue */
            get { return getUintValue(strVCVAModeTransferValueXPath); }
            set { setValue(strVCVAModeTransferValueXPath, value.ToString()); }
        }
        public UInt32 uiVCVAModeTransferLock { /* transferLock */
            get { return getUintValue(strVCVAModeTransferLockXPath); }
            set { setValue(strVCVAModeTransferLockXPath, value.ToString()); }
        }
        //value
        public string strRecordingFormatGroup
        {
            // The string properties pass values through unchanged. Group reads @group and User
            // reads @fixed on the matching element.
            get { return getValue(strRecordingFormatGroupXPath); }
            set { setValue(strRecordingFormatGroupXPath, value); }
        }
        public string strRecordingFormatUser
        {
            get { return getValue(strRecordingFormatUserXPath); }
            set { setValue(strRecordingFormatUserXPath, value); }
        }
        public string strMicrophoneSensitivityGroup
        {
            get { return getValue(strMicrophoneSensitivityGroupXPath); }
            set { setValue(strMicrophoneSensitivityGroupXPath, value); }
        }
        public string strMicrophoneSensitivityUser
        {
            get { return getValue(strMicrophoneSensitivityUserXPath); }
            set { setValue(strMicrophoneSensitivityUserXPath, value); }
        }
        public string strVCVAModeGroup
        {
            get { return getValue(strVCVAModeGroupXPath); }
            set { setValue(strVCVAModeGroupXPath, value); }
        }
        public string strVCVAModeUser
        {
            get { return getValue(strVCVAModeUserXPath); }
            set { setValue(strVCVAModeUserXPath, value); }
        }
        /// <summary>
        /// All state is kept in the XmlDocument handed to the base class, and this class keeps no
        /// fields of its own.
        /// </summary>
        public CfgDvElmtCmnRecording(XmlDocument xmlDoc) : base(xmlDoc)
        {

        }

        //Get control name with setting value for judgt fixed
        protected override Hashtable GetApplyItems()
        {
            // Each setting's value and transfer value share one group control, while its group
            // string and transfer lock share its lock checkbox. Keys must stay unique because
            // Hashtable.Add throws on duplicates.
            Hashtable apply_Items = new Hashtable();
            apply_Items.Add("uiRecordingFormat","grpRecordingFormat");
            apply_Items.Add("uiRecordingFormatTransferValue","grpRecordingFormat");
            apply_Items.Add("strRecordingFormatGroup","chkRecordingFormatLock");
            apply_Items.Add("uiRecordingFormatTransferLock","chkRecordingFormatLock");
            apply_Items.Add("uiMicrophoneSensitivity","grpMicSensitivity");
            apply_Items.Add("uiMicrophoneSensitivityTransferValue","grpMicSensitivity");
            apply_Items.Add("strMicrophoneSensitivityGroup","chkMicSensitivityLock");
            apply_Items.Add("uiMicrophoneSensitivityTransferLock","chkMicSensitivityLock");
            apply_Items.Add("uiVCVAMode","grpVCVAMode");
            apply_Items.Add("uiVCVAModeTransferValue","grpVCVAMode");
            apply_Items.Add("strVCVAModeGroup","chkVCVAModeLock");
            apply_Items.Add("uiVCVAModeTransferLock","chkVCVAModeLock");
            return apply_Items;
        }

        override public bool ApplyMerge(CfgElementBase oSrc, Hashtable masterKey)
        {
            // Both arguments go straight to the base merge, and its result is returned unchanged.
            return base.ApplyMerge(oSrc, masterKey);
        }
    }
}

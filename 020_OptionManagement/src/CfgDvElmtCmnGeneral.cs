/*
 * Presents the device's general settings as properties over one XML element. These cover beep
 * sound, power save, USB class, card select, SD card slot disabling, cue/review sound and
 * cue/review speed. Each setting has a numeric value in the element text and numeric transferValue
 * and transferLock attributes, all read and written as decimal strings. It also has string group
 * and fixed attributes. GetApplyItems links every property name to the form control it belongs to,
 * and several properties share one control.
 */
using System;
using System.Xml;
using System.Collections;

namespace OptionManagement
{
    public class CfgDvElmtCmnGeneral : CfgDvElement
    {
        //XPATH
        private const string strBeepSoundXPath = "/Element/BeepSound";
        private const string strBeepSoundGroupXPath = "/Element/BeepSound/@group";
        private const string strBeepSoundUserXPath = "/Element/BeepSound/@fixed";
        private const string strSleepModeXPath = "/Element/PowerSave";
        private const string strSleepModeGroupXPath = "/Element/PowerSave/@group";
        private const string strSleepModeUserXPath = "/Element/PowerSave/@fixed";
        private const string strUSBClassXPath = "/Element/USBClass";
        private const string strUSBClassGroupXPath = "/Element/USBClass/@group";
        private const string strUSBClassUserXPath = "/Element/USBClass/@fixed";
        private const string strCardSelectXPath = "/Element/CardSelect";
        private const string strCardSelectGroupXPath = "/Element/CardSelect/@group";
        private const string strCardSelectUserXPath = "/Element/CardSelect/@fixed";
        private const string strDisableSDCardXPath = "/Element/DisableSDCardSlot";
        private const string strDisableSDCardGroupXPath = "/Element/DisableSDCardSlot/@group";
        private const string strDisableSDCardUserXPath = "/Element/DisableSDCardSlot/@fixed";
        private const string strCueReviewSoundXPath = "/Element/CueReviewSound";
        private const string strCueReviewSoundGroupXPath = "/Element/CueReviewSound/@group";
        private const string strCueReviewSoundUserXPath = "/Element/CueReviewSound/@fixed";
        private const string strCueReviewSpeedXPath = "/Element/CueReviewSpeed";
        private const string strCueReviewSpeedGroupXPath = "/Element/CueReviewSpeed/@group";
        /// <summary>
        /// Each setting node carries these two string attributes next to the numeric transferValue
        /// and transferLock attributes declared below.
        /// </summary>
        private const string StrCueReviewSpeedUserXPath = "/Element/CueReviewSpeed/@fixed";

        /// <summary>
        /// Transfer values are stored separately from the element text, so a setting's value and
        /// its transfer value are kept independently.
        /// </summary>
        private const string strBeepSoundTransferValueXPath = "/Element/BeepSound/@transferValue";
        private const string strSleepModeTransferValueXPath = "/Element/PowerSave/@transferValue";
        private const string strUSBClassTransferValueXPath = "/Element/USBClass/@transferValue";
        private const string strCardSelectTransferValueXPath = "/Element/CardSelect/@transferValue";
        private const string strDisableSDCardTransferValueXPath = "/Element/DisableSDCardSlot/@transferValue";
        private const string strCueReviewSoundTransferValueXPath = "/Element/CueReviewSound/@transferValue";
        private const string strCueReviewSpeedTransferValueXPath = "/Element/CueReviewSpeed/@transferValue";

        /// <summary>
        /// Transfer locks are a third numeric attribute on the same nodes, read and written like
        /// the transfer values.
        /// </summary>
        private const string strBeepSoundTransferLockXPath = "/Element/BeepSound/@transferLock";
        private const string strSleepModeTransferLockXPath = "/Element/PowerSave/@transferLock";
        private const string strUSBClassTransferLockXPath = "/Element/USBClass/@transferLock";
        private const string strCardSelectTransferLockXPath = "/Element/CardSelect/@transferLock";
        private const string strDisableSDCardTransferLockXPath = "/Element/DisableSDCardSlot/@transferLock";
        private const string strCueReviewSoundTransferLockXPath = "/Element/CueReviewSound/@transferLock";
        private const string strCueReviewSpeedTransferLockXPath = "/Element/CueReviewSpeed/@transferLock";

        //Get/Set
        public UInt32 uiBeepSound              /* Beep sound */
        {
            // Every uint property here writes its value as a decimal string, so 3 becomes "3", and
            // reads it back through getUintValue. No range check is made, so any UInt32 is
            // accepted.
            get { return getUintValue(strBeepSoundXPath); }
            set { setValue( strBeepSoundXPath, value.ToString() ); }
        }
        /// <summary>
        /// The same BeepSound node stores this value as an attribute, so changing it does not touch
        /// the beep value in the element text.
        /// </summary>
        public UInt32 uiBeepSoundTransferValue { /* transferValue */
            get { return getUintValue(strBeepSoundTransferValueXPath); }
            set { setValue(strBeepSoundTransferValueXPath, value.ToString()); }
        }
        /// <summary>
        /// The lock is stored in its own transferLock attribute, separate from the transfer value.
        /// </summary>
        public UInt32 uiBeepSoundTransferLock { /* transferLock */
            get { return getUintValue(strBeepSoundTransferLockXPath); }
            set { setValue(strBeepSoundTransferLockXPath, value.ToString()); }
        }
        public UInt32 uiSleepMode              /* Sleep mode */
        {
            // Sleep mode is backed by the PowerSave element, so the property name and the element
            // name differ.
            get { return getUintValue(strSleepModeXPath); }
            set { setValue( strSleepModeXPath, value.ToString() ); }
        }
        public UInt32 uiSleepModeTransferValue { /* transferValue */
            get { return getUintValue(strSleepModeTransferValueXPath); }
            set { setValue(strSleepModeTransferValueXPath, value.ToString()); }
        }
        public UInt32 uiSleepModeTransferLock { /* transferLock */
            get { return getUintValue(strSleepModeTransferLockXPath); }
            set { setValue(strSleepModeTransferLockXPath, value.ToString()); }
        }
        public UInt32 uiUSBClass               /* USB connect */
        {
            // USB class uses the same triple of element text, transferValue and transferLock as
            // the other settings.
            get { return getUintValue(strUSBClassXPath); }
            set { setValue(strUSBClassXPath, value.ToString()); }
        }
        public UInt32 uiUSBClassTransferValue { /* transferValue */
            get { return getUintValue(strUSBClassTransferValueXPath); }
            set { setValue(strUSBClassTransferValueXPath, value.ToString()); }
        }
        public UInt32 uiUSBClassTransferLock { /* transferLock */
            get { return getUintValue(strUSBClassTransferLockXPath); }
            set { setValue(strUSBClassTransferLockXPath, value.ToString()); }
        }
        /// <summary>
        /// The properties named uiCardSerect are backed by the CardSelect element. GetApplyItems
        /// uses these exact names as keys, so renaming a property also means changing that table.
        /// </summary>
        public UInt32 uiCardSerect              /* Card select */
        {
            get { return getUintValue(strCardSelectXPath); }
            set { setValue(strCardSelectXPath, value.ToString()); }
        }
        public UInt32 uiCardSerectTransferValue { /* transferValue */
            get { return getUintValue(strCardSelectTransferValueXPath); }
            set { setValue(strCardSelectTransferValueXPath, value.ToString()); }
        }
        public UInt32 uiCardSerectTransferLock { /* transferLock */
            get { return getUintValue(strCardSelectTransferLockXPath); }
            set { setValue(strCardSelectTransferLockXPath, value.ToString()); }
        }
        public UInt32 uiDisableSDCardSlot    /* Disable SD card slot */
        {
            // The DisableSDCardSlot element backs these three properties. Their constant names
            // omit Slot, but the paths include it.
            get { return getUintValue(strDisableSDCardXPath); }
            set { setValue(strDisableSDCardXPath, value.ToString()); }
        }
        public UInt32 uiDisableSDCardSlotTransferValue { /* transferValue */
            get { return getUintValue(strDisableSDCardTransferValueXPath); }
            set { setValue(strDisableSDCardTransferValueXPath, value.ToString()); }
        }
        public UInt32 uiDisableSDCardSlotTransferLock { /* transferLock */
            get { return getUintValue(strDisableSDCardTransferLockXPath); }
            set { setValue(strDisableSDCardTransferLockXPath, value.ToString()); }
        }
        public UInt32 uiCueReviewSound          /* Cue/review sound */
        {
            // Cue/review sound and cue/review speed are separate elements, each with its own
            // transfer attributes.
            get { return getUintValue(strCueReviewSoundXPath); }
            set { setValue(strCueReviewSoundXPath, value.ToString()); }
        }
        public UInt32 uiCueReviewSoundTransferValue { /* transferValue */
            get { return getUintValue(strCueReviewSoundTransferValueXPath); }
            set { setValue(strCueReviewSoundTransferValueXPath, value.ToString()); }
        }
        public UInt32 uiCueReviewSoundTransferLock { /* transferLock */
            get { return getUintValue(strCueReviewSoundTransferLockXPath); }
            set { setValue(strCueReviewSoundTransferLockXPath, value.ToString()); }
        }
        public UInt32 uiCueReviewSpeed          /* Cue/review speed */
        {
            // The speed is stored the same way as the other settings, as a decimal string with no
            // bounds applied here.
            get { return getUintValue(strCueReviewSpeedXPath); }
            set { setValue(strCueReviewSpeedXPath, value.ToString()); }
        }
        public UInt32 uiCueReviewSpeedTransferValue { /* transferValue */
            get { return getUintValue(strCueReviewSpeedTransferValueXPath); }
            set { setValue(strCueReviewSpeedTransferValueXPath, value.ToString()); }
        }
        public UInt32 uiCueReviewSpeedTransferLock { /* transferLock */
            get { return getUintValue(strCueReviewSpeedTransferLockXPath); }
            set { setValue(strCueReviewSpeedTransferLockXPath, value.ToString()); }
        }
        //value
        public string strBeepSoundGroup
        {
            // The string properties pass values through unchanged, with no number conversion. Each
            // Group property reads @group and each User property reads @fixed on the element of
            // the matching uint property.
            get { return getValue(strBeepSoundGroupXPath); }
            set { setValue(strBeepSoundGroupXPath, value); }
        }
        public string strBeepSoundUser
        {
            // This value comes from the fixed attribute of BeepSound.
            get { return getValue(strBeepSoundUserXPath); }
            set { setValue(strBeepSoundUserXPath, value); }
        }
        public string strSleepModeGroup
        {
            // Both sleep-mode string attributes live on the PowerSave element.
            get { return getValue(strSleepModeGroupXPath); }
            set { setValue(strSleepModeGroupXPath, value); }
        }
        public string strSleepModeUser
        {
            get { return getValue(strSleepModeUserXPath); }
            set { setValue(strSleepModeUserXPath, value); }
        }
        public string strUSBClassGroup
        {
            get { return getValue(strUSBClassGroupXPath); }
            set { setValue(strUSBClassGroupXPath, value); }
        }
        public string strUSBClassUser
        {
            get { return getValue(strUSBClassUserXPath); }
            set { setValue(strUSBClassUserXPath, value); }
        }
        public string strCardSelectGroup
        {
            // The card-select string properties use the spelling CardSelect, while the numeric
            // ones use CardSerect. GetApplyItems lists each name exactly as declared.
            get { return getValue(strCardSelectGroupXPath); }
            set { setValue(strCardSelectGroupXPath, value); }
        }
        public string strCardSelectUser
        {
            get { return getValue(strCardSelectUserXPath); }
            set { setValue(strCardSelectUserXPath, value); }
        }
        public string strDisableSDCardSlotGroup
        {
            // Like their uint counterparts, these read attributes of DisableSDCardSlot.
            get { return getValue(strDisableSDCardGroupXPath); }
            set { setValue(strDisableSDCardGroupXPath, value); }
        }
        public string strDisableSDCardSlotUser
        {
            get { return getValue(strDisableSDCardUserXPath); }
            set { setValue(strDisableSDCardUserXPath, value); }
        }
        public string strCueReviewSoundGroup
        {
            get { return getValue(strCueReviewSoundGroupXPath); }
            set { setValue(strCueReviewSoundGroupXPath, value); }
        }
        public string strCueReviewSoundUser
        {
            get { return getValue(strCueReviewSoundUserXPath); }
            set { setValue(strCueReviewSoundUserXPath, value); }
        }
        public string strCueReviewSpeedGroup
        {
            get { return getValue(strCueReviewSpeedGroupXPath); }
            set { setValue(strCueReviewSpeedGroupXPath, value); }
        }
        public string strCueReviewSpeedUser
        {
            // The backing constant starts with a capital S. It still points at the fixed attribute
            // of CueReviewSpeed.
            get { return getValue(StrCueReviewSpeedUserXPath); }
            set { setValue(StrCueReviewSpeedUserXPath, value); }
        }
        //method
        public CfgDvElmtCmnGeneral( XmlDocument xmlDoc ):base( xmlDoc )
        {

        }

        //Get control name with setting value for judgt fixed
        protected override Hashtable GetApplyItems()
        {
            // Keys are property names of this class and values are control names. For example,
            // uiBeepSound and uiBeepSoundTransferValue both map to grpBeepSound. Hashtable.Add
            // throws on a duplicate key, so each property may be listed only once.
            Hashtable apply_Items = new Hashtable();
            apply_Items.Add("uiBeepSound","grpBeepSound");
            apply_Items.Add("uiBeepSoundTransferValue","grpBeepSound");
            // For most settings, the group string and the transfer lock share the setting's lock
            // checkbox.
            apply_Items.Add("strBeepSoundGroup","chkBeepSoundLock");
            apply_Items.Add("uiBeepSoundTransferLock","chkBeepSoundLock");
            // Power save entries use the SleepMode names for both properties and controls.
            apply_Items.Add("uiSleepMode","grpSleepMode");
            apply_Items.Add("uiSleepModeTransferValue","grpSleepMode");
            apply_Items.Add("strSleepModeGroup","chkSleepModeLock");
            apply_Items.Add("uiSleepModeTransferLock","chkSleepModeLock");
            apply_Items.Add("uiUSBClass","grpUSBClass");
            apply_Items.Add("uiUSBClassTransferValue","grpUSBClass");
            apply_Items.Add("strUSBClassGroup","chkUSBClassLock");
            apply_Items.Add("uiUSBClassTransferLock","chkUSBClassLock");
            // The card-select keys use the property spelling CardSerect for the numeric entries
            // and CardSelect for the group string.
            apply_Items.Add("uiCardSerect","grpCardSelect");
            apply_Items.Add("uiCardSerectTransferValue","grpCardSelect");
            apply_Items.Add("strCardSelectGroup","chkCardSelectLock");
            apply_Items.Add("uiCardSerectTransferLock","chkCardSelectLock");
            // The SD-card slot value and transfer value map to chkDisableSDCard. Its group and
            // transfer lock map to chkCardSelectLock, the lock control also used for card
            // selection.
            apply_Items.Add("uiDisableSDCardSlot","chkDisableSDCard");
            apply_Items.Add("uiDisableSDCardSlotTransferValue","chkDisableSDCard");
            apply_Items.Add("strDisableSDCardSlotGroup","chkCardSelectLock");
            apply_Items.Add("uiDisableSDCardSlotTransferLock","chkCardSelectLock");
            // Cue/review sound maps its value, transfer value and transfer lock to grpCueReview.
            // Only its group string maps to chkCueReviewLock.
            apply_Items.Add("uiCueReviewSound","grpCueReview");
            apply_Items.Add("uiCueReviewSoundTransferValue","grpCueReview");
            apply_Items.Add("strCueReviewSoundGroup","chkCueReviewLock");
            apply_Items.Add("uiCueReviewSoundTransferLock","grpCueReview");
            // Cue/review speed maps its value to a trackbar control and shares chkCueReviewLock
            // with the sound group entry.
            apply_Items.Add("uiCueReviewSpeed","tkbCueReviewSpeed");
            apply_Items.Add("uiCueReviewSpeedTransferValue","tkbCueReviewSpeed");
            apply_Items.Add("strCueReviewSpeedGroup","chkCueReviewLock");
            apply_Items.Add("uiCueReviewSpeedTransferLock","chkCueReviewLock");
        
            // A new table is built on each call, so a caller may change the returned table without
            // affecting later calls.
            return apply_Items;
        }
    }
}

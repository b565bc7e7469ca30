/*
 * Gives typed properties for the foot pedal settings under /HandsFreeRecording/FootPedalSetting,
 * over an XmlDocument. The group and fixed attributes are strings. Pedal operation, the REW,
 * LISTEN and FF pedal assignments and the model are uint values, read with getUintValue and
 * written back as text with ToString. GetApplyItems builds the property-to-name table that the
 * base class CfgElementBase is given, and ApplyMerge leaves merging to the base class.
 */
using System;
using System.Xml;
using System.Collections;

namespace OptionManagement
{
    // ハンズフリーレコーディング用フットペダル設定

    //'フットペダル設定
    public class CfgWfHandsFreeRecording : CfgElementBase
    {
        const string strFootPedalSettingXPath = "/HandsFreeRecording/FootPedalSetting";
        const string strFootPedalSettingGroupXPath = "/HandsFreeRecording/FootPedalSetting/@group";
        const string strFootPedalSettingUserXPath = "/HandsFreeRecording/FootPedalSetting/@fixed";
        const string strPedalOperationXPath = "/HandsFreeRecording/FootPedalSetting/PedalOperation";
        const string strREWPedalXPath = "/HandsFreeRecording/FootPedalSetting/REWPedal";
        const string strLISTENPedalXPath = "/HandsFreeRecording/FootPedalSetting/LISTENPedal";
        const string strFFPedalXPath = "/HandsFreeRecording/FootPedalSetting/FFPedal";
        const string strModelXPath = "/HandsFreeRecording/FootPedalSetting/Model";
        public string strFootPedalSettingGroup { get { return getValue(strFootPedalSettingGroupXPath); } set { setValue(strFootPedalSettingGroupXPath, value); } }
        public string strFootPedalSettingUser { get { return getValue(strFootPedalSettingUserXPath); } set { setValue(strFootPedalSettingUserXPath, value); } }
        /// <summary>
        /// Each uint is written as its decimal text, so 31 is stored as "31" and read back through
        /// getUintValue.
        /// </summary>
        public uint uiPedalOperation { get { return getUintValue(strPedalOperationXPath); } set { setValue(strPedalOperationXPath, value.ToString()); } }
        public uint uiREWPedal { get { return getUintValue(strREWPedalXPath); } set { setValue(strREWPedalXPath, value.ToString()); } }
        public uint uiLISTENPedal { get { return getUintValue(strLISTENPedalXPath); } set { setValue(strLISTENPedalXPath, value.ToString()); } }
        public uint uiFFPedal { get { return getUintValue(strFFPedalXPath); } set { setValue(strFFPedalXPath, value.ToString()); } }

        public uint uiModel { get { return getUintValue(strModelXPath); } set { setValue(strModelXPath, value.ToString()); } }



        public CfgWfHandsFreeRecording(XmlDocument xmlDoc)
            : base(xmlDoc)
        {
        }

        /// <summary>
        /// Each key is the name of a property declared above, and each value is the name paired
        /// with it. strFootPedalSettingUser is the only property with no entry. A new table is
        /// built on every call, so Hashtable.Add never meets a key left over from an earlier call.
        /// </summary>
        protected override Hashtable GetApplyItems()
        {
            Hashtable apply = new Hashtable();

            apply.Add("strFootPedalSettingGroup", "chkFootPedalSettingLock");
            apply.Add("uiPedalOperation", "grpFootPedalSetting");
            apply.Add("uiREWPedal", "cboREWPedal");
            apply.Add("uiLISTENPedal", "cboLISTENPedal");
            apply.Add("uiFFPedal", "cboFFPedal");
            apply.Add("uiModel", "panel1");
            return apply;
        }

        /// <summary>
        /// Adds nothing to the merge: the source element and masterKey go straight to the base
        /// implementation, and its result is returned unchanged.
        /// </summary>
        public override Boolean ApplyMerge(CfgElementBase oSrc, Hashtable masterKey)
        {

            return base.ApplyMerge(oSrc, masterKey);
        }
    }
}

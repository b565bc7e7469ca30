/*
 * Maps the pedal customisation settings of an option element's XML to properties. These are the
 * group and fixed attributes of PedalCustomize as raw strings, plus the left, center and right
 * pedal assignments as unsigned numbers. The pedal values are parsed locally with uint.TryParse
 * and fall back to a fixed number when parsing fails. GetApplyItems pairs four of these properties
 * with names that the base merge logic uses.
 */
using System;
using System.Xml;
using System.Collections;


namespace OptionManagement
{
    public class CfgDvElmtPedalCustom : CfgDvElement 
    {

        #region 変数宣言

        /// <summary>ペダルカスタマイズ（グループのXPath）</summary>
        private const string strPedalCustomGroupXPath = "/Element/PedalCustomize/@group";
        /// <summary>ペダルカスタマイズ（使用者毎のXPath）</summary>
        private const string strPedalCustomUserXPath = "/Element/PedalCustomize/@fixed";
        /// <summary>ペダルカスタマイズ：左ペダル</summary>
        private const string strPedalCustomLeftXPath = "/Element/PedalCustomize/Left";
        /// <summary>ペダルカスタマイズ：中央ペダル</summary>
        private const string strPedalCustomCenterXPath = "/Element/PedalCustomize/Center";
        /// <summary>ペダルカスタマイズ：右ペダル</summary>
        private const string strPedalCustomRightXPath = "/Element/PedalCustomize/Right";

        #endregion
        
        #region プロパティ

        /// <summary>
        /// ペダルカスタマイズ（グループ）
        /// </summary>
        public string strPedalCustomizeGroup
        {
            // Passes the group attribute text through unchanged in both directions.
            get { return getValue(strPedalCustomGroupXPath); }
            set { setValue(strPedalCustomGroupXPath, value); }
        }

        /// <summary>
        /// ペダルカスタマイズ（使用者毎）
        /// </summary>
        public string strPedalCustomizeUser
        {
            get { return getValue(strPedalCustomUserXPath); }
            set { setValue(strPedalCustomUserXPath, value); }
        }

        /// <summary>
        /// ペダルカスタマイズ：左ペダル
        /// </summary>
        public uint uiPedalCustomizeLeft
        {
            get 
            {
                uint uiTemp;
                // Empty, negative or non-numeric text returns int.MaxValue, which is 2147483647 as
                // a uint. For example, "-1" gives 2147483647 and "4" gives 4. The center and right
                // pedals use the same rule.
                if (!uint.TryParse(getValue(strPedalCustomLeftXPath), out uiTemp))
                {
                    uiTemp = int.MaxValue;
                }
                return uiTemp;
            }
            set { setValue(strPedalCustomLeftXPath, value.ToString()); }
        }

        /// <summary>
        /// ペダルカスタマイズ：中央ペダル
        /// </summary>
        public uint uiPedalCustomizeCenter
        {
            get
            {
                uint uiTemp;
                if (!uint.TryParse(getValue(strPedalCustomCenterXPath), out uiTemp))
                {
                    uiTemp = int.MaxValue;
                }
                return uiTemp;
            }
            set { setValue(strPedalCustomCenterXPath, value.ToString()); }
        }

        /// <summary>
        /// ペダルカスタマイズ：右ペダル
        /// </summary>
        public uint uiPedalCustomizeRight
        {
            get 
            {
                uint uiTemp;
                if (!uint.TryParse(getValue(strPedalCustomRightXPath), out uiTemp))
                {
                    uiTemp = int.MaxValue;
                }
                return uiTemp;
            }
            set { setValue(strPedalCustomRightXPath, value.ToString()); }
        }

        #endregion

        #region メソッド

        public CfgDvElmtPedalCustom(XmlDocument xmlDoc)
            : base(xmlDoc)
        {
        }
        /// <summary>
        /// Builds a new table on each call that pairs the three pedal properties and
        /// strPedalCustomizeGroup with their entries. strPedalCustomizeUser is not included. Adding
        /// the same property name twice would make Hashtable.Add throw ArgumentException.
        /// </summary>
        protected override System.Collections.Hashtable GetApplyItems()
        {
            Hashtable table = new Hashtable();
            table.Add("uiPedalCustomizeLeft", "cboPedalLeft");
            table.Add("uiPedalCustomizeCenter", "cboPedalCenter");
            table.Add("uiPedalCustomizeRight", "cboPedalRight");
            table.Add("strPedalCustomizeGroup", "chkPedalCustomLock");
            
            return table;
        }
        /// <summary>
        /// Returns the base ApplyMerge result unchanged, and does no extra work for pedal settings.
        /// </summary>
        public override Boolean ApplyMerge(CfgElementBase oSrc, Hashtable masterKey)
        {
            Boolean oResult = base.ApplyMerge(oSrc, masterKey);
            return oResult;
        }
        #endregion
    }
}

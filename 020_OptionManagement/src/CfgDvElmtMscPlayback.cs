/*
 * Maps the music playback settings of an option element's XML to properties: play mode, EUPHONY,
 * equalizer, five equalizer band levels, random mode and the three WOW settings. Each property
 * addresses one child of /Element through its own XPath and has no other state. The mode and
 * switch values are unsigned and go through getUintValue. The band levels are signed and parsed
 * here with int.TryParse, so they can hold negative values.
 */
using System.Xml;


namespace OptionManagement
{
    public class CfgDvElmtMscPlayback : CfgDvElement 
    {

        #region 変数宣言

        /// <summary>再生モード（XPath）</summary>
        private const string strPlayModeXPath = "/Element/PlayMode";
        /// <summary>EUPHONY（XPath）</summary>
        private const string strEUPHONYXPath = "/Element/EUPHONY";
        /// <summary>Equalizer（XPath）</summary>
        private const string strEqualizerXPath = "/Element/Equalizer";
        /// <summary>60 Hzのレベル（XPath）</summary>
        private const string strLevel60HzXPath = "/Element/Level60Hz";
        /// <summary>250 Hzのレベル（XPath）</summary>
        private const string strLevel250HzXPath = "/Element/Level250Hz";
        /// <summary>1 kHzのレベル（XPath）</summary>
        private const string strLevel1KHzXPath = "/Element/Level1kHz";
        /// <summary>4 kHzのレベル（XPath）</summary>
        private const string strLevel4KHzXPath = "/Element/Level4kHz";
        /// <summary>12.5 kHzのレベル（XPath）</summary>
        private const string strLevel12KHzXPath = "/Element/Level12kHz";
        /// <summary>ランダムモード（XPath）</summary>
        private const string strRandomModeXPath = "/Element/RandomMode";
        /// <summary>WOW SRS3D（XPath）</summary>
        private const string strWOWSRS3DXPath = "/Element/WOWSRS3D";
        /// <summary>WOW Tru Bass（XPath）</summary>
        private const string strWOWTruBassXPath = "/Element/WOWTruBass";
        /// <summary>WOW FOCUS（XPath）</summary>
        private const string strWOWFOCUSXPath = "/Element/WOWFOCUS";

        #endregion

        #region プロパティ

        /// <summary>
        /// 再生モード
        /// </summary>
        public uint uiPlayMode
        {
            // Stored as the decimal text of the value. For example, 2 is written as "2".
            get { return getUintValue(strPlayModeXPath); }
            set { setValue(strPlayModeXPath, value.ToString()); }
        }

        /// <summary>
        /// EUPHONY
        /// </summary>
        public uint uiEUPHONY
        {
            get { return getUintValue(strEUPHONYXPath); }
            set { setValue(strEUPHONYXPath, value.ToString()); }
        }

        /// <summary>
        /// Equalizer
        /// </summary>
        public uint uiEqualizer
        {
            get { return getUintValue(strEqualizerXPath); }
            set { setValue(strEqualizerXPath, value.ToString()); }
        }

        /// <summary>
        /// 60 Hzのレベル
        /// </summary>
        public int iLevel60Hz
        {
            // Band levels are parsed as int rather than uint, so a stored "-3" reads back as -3.
            get
            {
                int iTemp = 0;
                // Empty or non-numeric text, or a number outside the int range, returns
                // int.MaxValue, which is 2147483647. A stored "2147483647" gives the same result,
                // so that number alone cannot show whether parsing failed.
                if (!int.TryParse(getValue(strLevel60HzXPath), out iTemp))
                {
                    return int.MaxValue;
                }
                return iTemp;
            }
            // Writes the signed value as text. For example, -6 becomes "-6", which the getter
            // parses back to -6.
            set
            {
                setValue(strLevel60HzXPath, value.ToString());
            }
        }

        /// <summary>
        /// 250 Hzのレベル
        /// </summary>
        public int iLevel250Hz
        {
            get
            {
                int iTemp = 0;
                if (!int.TryParse(getValue(strLevel250HzXPath), out iTemp))
                {
                    return int.MaxValue;
                }
                return iTemp;
            }
            set
            {
                setValue(strLevel250HzXPath, value.ToString());
            }
        }

        /// <summary>
        /// 1 kHzのレベル
        /// </summary>
        public int iLevel1KHz
        {
            get
            {
                int iTemp = 0;
                if (!int.TryParse(getValue(strLevel1KHzXPath), out iTemp))
                {
                    return int.MaxValue;
                }
                return iTemp;
            }
            set
            {
                setValue(strLevel1KHzXPath, value.ToString());
            }
        }

        /// <summary>
        /// 4 kHzのレベル
        /// </summary>
        public int iLevel4KHz
        {
            get
            {
                int iTemp = 0;
                if (!int.TryParse(getValue(strLevel4KHzXPath), out iTemp))
                {
                    return int.MaxValue;
                }
                return iTemp;
            }
            set
            {
                setValue(strLevel4KHzXPath, value.ToString());
            }
        }

        /// <summary>
        /// 12.5 kHzのレベル
        /// </summary>
        public int iLevel12KHz
        {
            get
            {
                int iTemp = 0;
                if (!int.TryParse(getValue(strLevel12KHzXPath), out iTemp))
                {
                    return int.MaxValue;
                }
                return iTemp;
            }
            set
            {
                // This level is stored under the Level12kHz element, and the same parsing rules as
                // the other bands apply.
                setValue(strLevel12KHzXPath, value.ToString());
            }
        }

        /// <summary>
        /// ランダムモード
        /// </summary>
        public uint uiRandomMode
        {
            get { return getUintValue(strRandomModeXPath); }
            set { setValue(strRandomModeXPath, value.ToString()); }
        }

        /// <summary>
        /// WOW SRS3D
        /// </summary>
        public uint uiWOWSRS3D
        {
            get { return getUintValue(strWOWSRS3DXPath); }
            set { setValue(strWOWSRS3DXPath, value.ToString()); }
        }

        /// <summary>
        /// WOW TruBass
        /// </summary>
        public uint uiWOWTruBass
        {
            get { return getUintValue(strWOWTruBassXPath); }
            set { setValue(strWOWTruBassXPath, value.ToString()); }
        }
    
        /// <summary>
        /// WOW FOCUS
        /// </summary>
        public uint uiWOWFOCUS
        {
            get { return getUintValue(strWOWFOCUSXPath); }
            set { setValue(strWOWFOCUSXPath, value.ToString()); }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// Every property reads and writes the document passed in here.
        /// </summary>
        public CfgDvElmtMscPlayback(XmlDocument xmlDoc)
            : base(xmlDoc)
        {
        }

        #endregion
    }
}

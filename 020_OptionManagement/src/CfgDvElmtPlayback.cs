/*
 * Exposes the playback settings of an option document as uint properties, each reading and writing
 * one element under /Element through the inherited getUintValue and setValue. Unlike the general
 * and recording settings, these have no transferValue attributes, and the class overrides neither
 * GetApplyItems nor ApplyMerge, so both come from the base class unchanged.
 */
using System.Xml;

namespace OptionManagement
{
    /// <summary>
    /// [再生]オプションクラス<br/>
    /// [更新日付] 2009/5/21
    /// </summary>
    public class CfgDvElmtPlayback : CfgDvElement
    {

        #region Define

        //--------------------------------------------------
        // ノードのXPath
        //--------------------------------------------------
        /// <summary>[再生モード]ノード</summary>
        private const string strPlayModeXPath = @"/Element/PlayMode";
        /// <summary>[スピードモード]ノード</summary>
        private const string strSpeedModeXPath = @"/Element/SpeedMode";
        /// <summary>[低速再生速度]ノード</summary>
        private const string strSlowSpeedXPath = @"/Element/SlowSpeed";
        /// <summary>[高速再生速度]ノード</summary>
        private const string strFastSpeedXPath = @"/Element/FastSpeed";
        /// <summary>[ボイスフィルタ再生]ノード</summary>
        private const string strVoiceFilterXPath = @"/Element/VoiceFilter";
        /// <summary>[ノイズキャンセルモード]ノード</summary>
        private const string strNoiseCancelModeXPath = @"/Element/NoiseCancelMode";
        /// <summary>[後退スキップ時間]ノード</summary>
        private const string strBackSkipintervalXPath = @"/Element/BackSkipInterval";
        /// <summary>[戻り再生時間]ノード</summary>
        private const string strForwardSkipintervalXPath = @"/Element/ForwardSkipInterval";

        #endregion

        #region Property

        /// <summary>
        /// The play mode is a number in element text, written with value.ToString() and read back
        /// through getUintValue.
        /// </summary>
        public uint uiPlayMode
        {
            get { return this.getUintValue(strPlayModeXPath); }
            set { this.setValue(strPlayModeXPath, value.ToString()); }
        }

        public uint uiSpeedMode
        {
            get { return this.getUintValue(strSpeedModeXPath); }
            set { this.setValue(strSpeedModeXPath, value.ToString()); }
        }

        /// <summary>
        /// The slow and fast playback speeds are separate elements. No range or ordering between
        /// them is checked here, so any uint value is written as given.
        /// </summary>
        public uint uiSlowSpeed
        {
            get { return this.getUintValue(strSlowSpeedXPath); }
            set { this.setValue(strSlowSpeedXPath, value.ToString()); }
        }

        public uint uiFastSpeed
        {
            get { return this.getUintValue(strFastSpeedXPath); }
            set { this.setValue(strFastSpeedXPath, value.ToString()); }
        }

        public uint uiVoiceFilter
        {
            get { return this.getUintValue(strVoiceFilterXPath); }
            set { this.setValue(strVoiceFilterXPath, value.ToString()); }
        }

        /// <summary>
        /// Noise cancel mode follows the same one-element pattern, with no paired attribute.
        /// </summary>
        public uint uiNoiseCancelMode
        {
            get { return this.getUintValue(strNoiseCancelModeXPath); }
            set { this.setValue(strNoiseCancelModeXPath, value.ToString()); }
        }

        /// <summary>
        /// The constant and property spell Skipinterval with a lower-case i, while the element is
        /// BackSkipInterval. The XPath string, not the property name, decides which node is read or
        /// written.
        /// </summary>
        public uint uiBackSkipinterval
        {
            get { return this.getUintValue(strBackSkipintervalXPath); }
            set { this.setValue(strBackSkipintervalXPath, value.ToString()); }
        }

        /// <summary>
        /// The forward interval uses the ForwardSkipInterval element under the same naming rule as
        /// the back interval.
        /// </summary>
        public uint uiForwardSkipinterval
        {
            get { return this.getUintValue(strForwardSkipintervalXPath); }
            set { this.setValue(strForwardSkipintervalXPath, value.ToString()); }
        }

        #endregion
        #region Constructor/Destructor

        /// <summary>
        /// Needs no setup beyond the base constructor.
        /// </summary>
        public CfgDvElmtPlayback(XmlDocument xmlDoc) : base(xmlDoc)
        {
        }

        #endregion


    }
}

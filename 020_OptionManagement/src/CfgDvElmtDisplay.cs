/*
 * Exposes display settings as unsigned properties: the display item for stop or playback, the
 * display item for recording, and the playback time count mode. Each element also has a
 * transferValue attribute that gets its own property. All of them go through getUintValue and
 * setValue with fixed XPaths. A table of apply items links two of the properties to names that the
 * merge logic in the base class works with.
 */
using System;
using System.Xml;
using System.Collections;


namespace OptionManagement
{
    public class CfgDvElmtDisplay : CfgDvElement 
    {
        #region 変数宣言
        /// <summary>DisplayItem Stop または Playback の設定（XPath）</summary>
        private const string strDisplayItemStopPlayXPath = "/Element/DisplayItemStopPlay";
        /// <summary>DisplayItem Recording の設定（XPath）</summary>
        private const string strDisplayItemRecordingXPath = "/Element/DisplayItemRecording";
        /// <summary> 再生中のトラック時間カウント装置（XPath） </summary>
        private const string strPlaybackTimeCountModeXPath = "/Element/PlaybackTimeCountMode";
        /// <summary>DisplayItemStopPlay の転送元の LCD の移送位置を示す識別子（XPath）</summary>
        private const string strDisplayItemStopPlayTransferValueXPath = "/Element/DisplayItemStopPlay/@transferValue";
        /// <summary>DisplayItemRecording の転送元の LCD の移送位置を示す識別子（XPath）</summary>
        private const string strDisplayItemRecordingTransferValueXPath = "/Element/DisplayItemRecording/@transferValue";
        /// <summary> PlaybackTimeCountMode の転送元の LCD の移送位置を示す識別子（XPath） </summary>
        private const string strPlaybackTimeCountModeTransferValueXPath = "/Element/PlaybackTimeCountMode/@transferValue";
        #endregion

        #region プロパティ
        /// <summary>
        /// DisplayItemStopPlay
        /// </summary>
        public uint uiDisplayItemStopPlay
        {
            // Reads the text of the DisplayItemStopPlay element itself. Its transferValue
            // attribute lives on the same element and is reached through a separate path.
            get { return getUintValue(strDisplayItemStopPlayXPath); }
            set { setValue(strDisplayItemStopPlayXPath, value.ToString()); }
        }

        /// <summary>
        /// DisplayItemStopPlay - transferValue
        /// </summary>
        public uint uiDisplayItemStopPlayTransferValue
        {
            // Targets the attribute on the element that the property above reads. Writing one of
            // them leaves the other unchanged.
            get { return getUintValue(strDisplayItemStopPlayTransferValueXPath); }
            set { setValue(strDisplayItemStopPlayTransferValueXPath, value.ToString()); }
        }

        /// <summary>
        /// DisplayItemRecording
        /// </summary>
        public uint uiDisplayItemRecording
        {
            get { return getUintValue(strDisplayItemRecordingXPath); }
            set { setValue(strDisplayItemRecordingXPath, value.ToString()); }
        }

        /// <summary>
        /// DisplayItemRecording - transferValue
        /// </summary>
        public uint uiDisplayItemRecordingTransferValue
        {
            get { return getUintValue(strDisplayItemRecordingTransferValueXPath); }
            set { setValue(strDisplayItemRecordingTransferValueXPath, value.ToString()); }
        }

        /// <summary>
        /// PlaybackTimeCountMode
        /// </summary>
        public uint uiPlaybackTimeCountMode
        {
            get { return getUintValue(strPlaybackTimeCountModeXPath); }
            set { setValue(strPlaybackTimeCountModeXPath, value.ToString()); }
        }

        /// <summary>
        /// PlaybackTimeCountMode - transferValue
        /// </summary>
        public uint uiPlaybackTimeCountModeTransferValue
        {
            get { return getUintValue(strPlaybackTimeCountModeTransferValueXPath); }
            set { setValue(strPlaybackTimeCountModeTransferValueXPath, value.ToString()); }
        }
        #endregion

        #region メソッド

        public CfgDvElmtDisplay(XmlDocument xmlDoc)
            : base(xmlDoc)
        {
        }

        /// <summary>
        /// Builds a new table on each call. It pairs only uiDisplayItemStopPlay with
        /// "grpDisplayItem" and uiDisplayItemRecording with "grpDisplayItemRecording". The
        /// transferValue properties and uiPlaybackTimeCountMode are not listed. Hashtable.Add
        /// throws ArgumentException if the same property name is added twice.
        /// </summary>
        protected override System.Collections.Hashtable GetApplyItems()
        {
            Hashtable table = new Hashtable();
            table.Add("uiDisplayItemStopPlay", "grpDisplayItem");
            table.Add("uiDisplayItemRecording", "grpDisplayItemRecording");
            return table;
        }

        /// <summary>
        /// Adds no behaviour of its own. It returns exactly what the base ApplyMerge returns for
        /// the same source and master key table.
        /// </summary>
        public override Boolean ApplyMerge(CfgElementBase oSrc, Hashtable masterKey)
        {
            Boolean oResult = base.ApplyMerge(oSrc, masterKey);
            return oResult;
        }

        #endregion
    }
}

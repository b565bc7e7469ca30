/*
 * Holds the values of one alarm setting entry as plain fields behind pass-through properties, and
 * has no XML access of its own, so whatever creates an instance fills each field. Nothing is
 * validated: any uint is accepted. The three string fields start as empty strings rather than
 * null, so they stay non-null unless null is assigned.
 */
using System.Collections;

namespace OptionManagement
{
    /// <summary>
    /// アラーム設定（AlarmSettingList/AlarmSetting の1件）
    /// </summary>
    public class CfgDvAlarmSetting
    {
        /// <summary>
        /// no 属性
        /// </summary>
        private uint _uiNo;
        /// <summary>
        /// Copied from the no attribute. The setter accepts any value and does not compare it with
        /// other instances, so two settings may carry the same number.
        /// </summary>
        public uint uiNo
        {
            get { return _uiNo; }
            set { _uiNo = value; }
        }

        /// <summary>
        /// AlarmOnOff
        /// </summary>
        private uint _uiAlarmOnOff;
        public uint uiAlarmOnOff
        {
            get { return _uiAlarmOnOff; }
            set { _uiAlarmOnOff = value; }
        }

        /// <summary>
        /// Schedule
        /// </summary>
        private uint _uiSchedule;
        public uint uiSchedule
        {
            get { return _uiSchedule; }
            set { _uiSchedule = value; }
        }

        /// <summary>
        /// Date
        /// </summary>
        private string _strDate = string.Empty;
        /// <summary>
        /// Date and time are kept as raw text. No format is parsed or checked here, so an
        /// unreadable value survives until something else interprets it.
        /// </summary>
        public string strDate
        {
            get { return _strDate; }
            set { _strDate = value; }
        }

        /// <summary>
        /// Time
        /// </summary>
        private string _strTime = string.Empty;
        public string strTime
        {
            get { return _strTime; }
            set { _strTime = value; }
        }

        /// <summary>
        /// Sound
        /// </summary>
        private uint _uiSound;
        public uint uiSound
        {
            get { return _uiSound; }
            set { _uiSound = value; }
        }

        /// <summary>
        /// Pattern
        /// </summary>
        private uint _uiPattern;
        public uint uiPattern
        {
            get { return _uiPattern; }
            set { _uiPattern = value; }
        }

        /// <summary>
        /// Volume
        /// </summary>
        private uint _uiVolume;
        public uint uiVolume
        {
            get { return _uiVolume; }
            set { _uiVolume = value; }
        }

        /// <summary>
        /// FolderNo
        /// </summary>
        private uint _uiFolderNo;
        public uint uiFolderNo
        {
            get { return _uiFolderNo; }
            set { _uiFolderNo = value; }
        }

        /// <summary>
        /// File
        /// </summary>
        private string _strFile = string.Empty;
        public string strFile
        {
            get { return _strFile; }
            set { _strFile = value; }
        }
    }
}

/*
 * Exposes two values of an application status XML fragment as typed properties, reading and
 * writing them on the wrapped document through the base class's XPath helpers. The version is kept
 * as plain text. The last start time is converted between DateTime and its stored string by
 * DateTimeString on every get and set.
 */
using System;
using System.Xml;

namespace OptionManagement
{
    /// <summary>
    /// アプリケーション情報（/Profile/{Author|Transcription}Information/ApplicationStatus）
    /// </summary>
    public class CfgApplicationStatus : XmlData
    {
        private const string strModuleVersionXPath = "/ApplicationStatus/ModuleVersion";			// アプリケーションバージョン
        private const string strLastStartedDateTimeXPath = "/ApplicationStatus/LastStartedDateTime";	// アプリケーション最終起動日時

        public CfgApplicationStatus(XmlDocument xmlDoc)
            : base(xmlDoc)
        {
        }

        /// <summary>
        /// 取得/設定：アプリケーションバージョン
        /// </summary>
        public string strModuleVersion
        {
            get { return this.getValue(strModuleVersionXPath); }
            set { this.setValue(strModuleVersionXPath, value); }
        }

        /// <summary>
        /// 取得/設定：アプリケーション最終起動日時
        /// </summary>
        public DateTime dtLastStartedDateTime
        {
            get { return DateTimeString.GetValue(this.getValue(strLastStartedDateTimeXPath)); }
            set { this.setValue(strLastStartedDateTimeXPath, DateTimeString.GetString(value)); }
        }
    }
}

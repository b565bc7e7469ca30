/*
 * Wraps the single ApplicationControl element of the settings XML as a UInt32 property, stored as
 * a decimal string through the base class helpers.
 */
using System;
using System.Xml;

namespace OptionManagement
{
    public class CfgDvElmtDRAppCtrl : CfgDvElement
    {
        private const string strApplicationControlXPath = "/Element/ApplicationControl";

        public UInt32 uiApplicationControl
        {
            get { return getUintValue(strApplicationControlXPath); }
            set { setValue(strApplicationControlXPath, value.ToString()); }
        }

        public CfgDvElmtDRAppCtrl(XmlDocument xmlDoc)
            : base(xmlDoc)
        {
        }
    }
}

using System.Collections;
using System.Xml;
using OptionManagement;


namespace OptionManagement
{
    /// <summary>
    /// Create configuration parameter object for "Logging" setting.
    /// </summary>
    public class CfgWfLogging : CfgElementBase
    {
        #region Constant

        /// <summary>
        /// All logging options sit under UserOperation and share its group and user keys.
        /// </summary>
        private const string strUserOperationXPath = "/Logging/UserOperation/OperationLogging";
        private const string strUserOperationGroupXPath = "/Logging/UserOperation/@group";
        private const string strUserOperationUserXPath = "/Logging/UserOperation/@fixed";


        private const string strLocationXPath = "/Logging/UserOperation/LogFileLocation";

        private const string strFileNamePrefixXPath = "/Logging/UserOperation/LogFileNamePrefix";

        private const string strFileNameSuffixXPath = "/Logging/UserOperation/LogFileNameSuffix";




        #endregion Constant

        #region Property

        /// <summary>
        /// Group key.
        /// </summary>
        public string strUserOperationGroup
        {
            get { return getValue(strUserOperationGroupXPath); }
            set { setValue(strUserOperationGroupXPath, value); }
        }

        /// <summary>
        /// User key.
        /// </summary>
        public string strUserOperationUser
        {
            get { return getValue(strUserOperationUserXPath); }
            set { setValue(strUserOperationUserXPath, value); }
        }

        public uint uiUserOperation
        {
            // Parsed by the base getUintValue helper, unlike the other classes, which parse inline
            // with a USE_FIXED_DEFAULT fallback.
            get { return getUintValue(strUserOperationXPath); }
            set { setValue(strUserOperationXPath, value.ToString()); }

        }



        /// <summary>
        /// Log file location.
        /// </summary>
        public string strLocation
        {
            // Returned as stored text; no path check is done here.
            get { return getValue(strLocationXPath); }
            set { setValue(strLocationXPath, value); }
        }

        /// <summary>
        /// Log file name prefix.
        /// </summary>
        public string strFileNamePrefix
        {
            get { return getValue(strFileNamePrefixXPath); }
            set { setValue(strFileNamePrefixXPath, value); }
        }


        /// <summary>
        /// Log file name suffix.
        /// </summary>
        public string strFileNameSuffix
        {
            get { return getValue(strFileNameSuffixXPath); }
            set { setValue(strFileNameSuffixXPath, value); }
        }






        #endregion Property

        /// <summary>
        /// CfgWfLogging class constructor
        /// </summary>
        /// <param name="xmlDoc">work xml document</param>
        public CfgWfLogging(XmlDocument xmlDoc)
            : base(xmlDoc)
        {
        }

        /// <summary>
        /// Converts Property setting-value into item, which corresponds to Display to create dictionary information.
        /// </summary>
        /// <returns>
        /// Hashtable data for applying value to display.
        /// </returns>
        protected override Hashtable GetApplyItems()
        {
            // Create hashtable
            Hashtable Items = new Hashtable();

            // Item to define here is conversion of the property name and a corresponding control name.
            Items.Add("uiUserOperation", "chkEnableOperation");
            // Location is shown in a combo box, so the text may be one of its listed entries or
            // typed in.
            Items.Add("strLocation", "cboLocation");
            Items.Add("strFileNamePrefix", "txtFileNamePrefix");
            Items.Add("strFileNameSuffix", "txtFileNameSuffix");
            // Only the group key has a lock control; the user key has no entry.
            Items.Add("strUserOperationGroup", "chkUserOperationLock");

            return (Items);

        }

        /// <summary>
        /// Updates every Property to self generation instance (src this time) xmldocument, and calls setXmlNode(),
        /// and corresponds to change point.
        /// </summary>
        /// <param name="oSrc">
        /// Self generation instance filled in the setting value of other user .
        /// </param>
        /// <param name="masterKey">
        /// Group key value or if User key value is given, use.
        /// </param>
        /// <returns>
        /// Application of Merge  succeeds (error must not exist), True.
        /// </returns>
        public override bool ApplyMerge(CfgElementBase oSrc, Hashtable masterKey)
        {
            // Caller's processing
            return (base.ApplyMerge(oSrc, masterKey));
        }


    }
}

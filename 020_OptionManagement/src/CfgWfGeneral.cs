/*
 * Exposes the settings under a General root of the XML document given to the constructor. Every
 * property reads or writes through the base class's getValue and setValue at a fixed XPath and
 * holds no value of its own. The DssClassic, LocalMode, DeleteOption, SynchronizeTime,
 * ResolveFilename and RefreshInterval sections each carry a group and a fixed attribute plus one
 * or two uint settings stored as decimal text. uint getters parse with UInt32.TryParse and fall
 * back to USE_FIXED_DEFAULT. GetApplyItems pairs property names with control names, and ApplyMerge
 * defers entirely to the base class.
 */
using System;
using System.Collections;
using System.Xml;
using OptionManagement;


namespace OptionManagement
{
    /// <summary>
    /// Create configuration parameter object for "Common" setting.
    /// </summary>
    public class CfgWfGeneral : CfgElementBase
    {
        #region Constant

        private const string strDssClassicXPath = "/General/DssClassic/Value";
        private const string strDssClassicGroupXPath = "/General/DssClassic/@group";
        private const string strDssClassicUserXPath = "/General/DssClassic/@fixed";




        private const string strLocalModeXPath = "/General/LocalMode/Value";
        private const string strLocalModeGroupXPath = "/General/LocalMode/@group";
        private const string strLocalModeUserXPath = "/General/LocalMode/@fixed";


        private const string strDeleteOptionXPath = "/General/DeleteOption/Value";
        private const string strDeleteOptionGroupXPath = "/General/DeleteOption/@group";
        private const string strDeleteOptionUserXPath = "/General/DeleteOption/@fixed";

        /// <summary>
        /// SynchronizeTime holds two settings: Enable backs uiSynchronizeTime and the sibling
        /// Display element backs uiDisplaySynchronize, both under one group and fixed pair.
        /// </summary>
        private const string strSynchronizeTimeXPath = "/General/SynchronizeTime/Enable";
        private const string strSynchronizeTimeGroupXPath = "/General/SynchronizeTime/@group";
        private const string strSynchronizeTimeUserXPath = "/General/SynchronizeTime/@fixed";
        private const string strDisplaySynchronizeXPath = "/General/SynchronizeTime/Display";


        private const string strResolveFilenameXPath = "/General/ResolveFilename/Value";
        private const string strResolveFilenameGroupXPath = "/General/ResolveFilename/@group";
        private const string strResolveFilenameUserXPath = "/General/ResolveFilename/@fixed";


        /// <summary>
        /// RefreshInterval pairs its Enable switch with an Interval element read by
        /// uiRefreshIntervalMinute.
        /// </summary>
        private const string strRefreshIntervalXPath = "/General/RefreshInterval/Enable";
        private const string strRefreshIntervalGroupXPath = "/General/RefreshInterval/@group";
        private const string strRefreshIntervalUserXPath = "/General/RefreshInterval/@fixed";
        private const string strRefreshIntervalMinuteXPath = "/General/RefreshInterval/Interval";

        /// <summary>
        /// Fallback returned by every uint getter in this class when the stored text does not
        /// parse. It equals Int32.MaxValue, so a stored 2147483647 is indistinguishable from a
        /// parse failure.
        /// </summary>
        private const uint USE_FIXED_DEFAULT = 2147483647u;

        #endregion Constant

        #region Property

        public uint uiDssClassic
        {
            get
            {
                uint ui;
                // TryParse accepts unsigned decimal text only. "1" gives 1, while null, "", "-1",
                // "1.0" or anything above 4294967295 gives USE_FIXED_DEFAULT.
                if (false == UInt32.TryParse(getValue(strDssClassicXPath), out ui))
                {
                    ui = USE_FIXED_DEFAULT;
                }

                return (ui);

            }
            set
            {
                // Stores the value in decimal, so setting 2 writes "2" and a later read returns 2.
                setValue(strDssClassicXPath, value.ToString());
            }

        }

        /// <summary>
        /// Group key.
        /// </summary>
        public string strDssClassicGroup
        {
            // Group and User string properties pass the attribute text through unparsed; the User
            // property reads the @fixed attribute.
            get { return getValue(strDssClassicGroupXPath); }
            set { setValue(strDssClassicGroupXPath, value); }
        }

        /// <summary>
        /// User key.
        /// </summary>
        public string strDssClassicUser
        {
            get { return getValue(strDssClassicUserXPath); }
            set { setValue(strDssClassicUserXPath, value); }
        }


        /// <summary>
        /// uiLocalMode and its group and user properties have no entry in GetApplyItems, so that
        /// table ties none of them to a control.
        /// </summary>
        public uint uiLocalMode
        {
            get
            {
                uint ui;
                // A parse failure yields USE_FIXED_DEFAULT rather than 0, so an absent LocalMode
                // value reads as 2147483647.
                if (false == UInt32.TryParse(getValue(strLocalModeXPath), out ui))
                {
                    ui = USE_FIXED_DEFAULT;
                }

                return (ui);

            }
            set
            {
                setValue(strLocalModeXPath, value.ToString());
            }

        }
        /// <summary>
        /// Group key.
        /// </summary>
        public string strLocalModeGroup
        {
            get { return getValue(strLocalModeGroupXPath); }
            set { setValue(strLocalModeGroupXPath, value); }
        }

        /// <summary>
        /// User key.
        /// </summary>
        public string strLocalModeUser
        {
            get { return getValue(strLocalModeUserXPath); }
            set { setValue(strLocalModeUserXPath, value); }
        }


        public uint uiDeleteOption
        {
            get
            {
                uint ui;
                // Read as a whole number rather than a flag; GetApplyItems ties it to the
                // pnlDeleteOption panel.
                if (false == UInt32.TryParse(getValue(strDeleteOptionXPath), out ui))
                {
                    ui = USE_FIXED_DEFAULT;
                }

                return (ui);

            }
            set
            {
                setValue(strDeleteOptionXPath, value.ToString());
            }

        }
        /// <summary>
        /// Group key.
        /// </summary>
        public string strDeleteOptionGroup
        {
            get { return getValue(strDeleteOptionGroupXPath); }
            set { setValue(strDeleteOptionGroupXPath, value); }
        }

        /// <summary>
        /// User key.
        /// </summary>
        public string strDeleteOptionUser
        {
            get { return getValue(strDeleteOptionUserXPath); }
            set { setValue(strDeleteOptionUserXPath, value); }
        }

        public uint uiSynchronizeTime
        {
            get
            {
                uint ui;
                // Enable element of SynchronizeTime. It is written back as whatever decimal the
                // caller sets, with no range check.
                if (false == UInt32.TryParse(getValue(strSynchronizeTimeXPath), out ui))
                {
                    ui = USE_FIXED_DEFAULT;
                }

                return (ui);

            }
            set
            {
                setValue(strSynchronizeTimeXPath, value.ToString());
            }

        }
        /// <summary>
        /// Group key.
        /// </summary>
        public string strSynchronizeTimeGroup
        {
            get { return getValue(strSynchronizeTimeGroupXPath); }
            set { setValue(strSynchronizeTimeGroupXPath, value); }
        }

        /// <summary>
        /// User key.
        /// </summary>
        public string strSynchronizeTimeUser
        {
            get { return getValue(strSynchronizeTimeUserXPath); }
            set { setValue(strSynchronizeTimeUserXPath, value); }
        }

        public uint uiDisplaySynchronize
        {
            get
            {
                uint ui;
                if (false == UInt32.TryParse(getValue(strDisplaySynchronizeXPath), out ui))
                {
                    ui = USE_FIXED_DEFAULT;
                }

                return (ui);

            }
            set
            {
                setValue(strDisplaySynchronizeXPath, value.ToString());
            }

        }

        public uint uiResolveFilename
        {
            get
            {
                uint ui;
                // ResolveFilename is likewise a whole number tied to the pnlResolveFileName panel,
                // not to a check box.
                if (false == UInt32.TryParse(getValue(strResolveFilenameXPath), out ui))
                {
                    ui = USE_FIXED_DEFAULT;
                }

                return (ui);

            }
            set
            {
                setValue(strResolveFilenameXPath, value.ToString());
            }

        }
        /// <summary>
        /// Group key.
        /// </summary>
        public string strResolveFilenameGroup
        {
            get { return getValue(strResolveFilenameGroupXPath); }
            set { setValue(strResolveFilenameGroupXPath, value); }
        }

        /// <summary>
        /// User key.
        /// </summary>
        public string strResolveFilenameUser
        {
            get { return getValue(strResolveFilenameUserXPath); }
            set { setValue(strResolveFilenameUserXPath, value); }
        }


        public uint uiRefreshInterval
        {
            get
            {
                uint ui;
                // Enable element of RefreshInterval, parsed independently of the Interval value,
                // so either can fall back alone.
                if (false == UInt32.TryParse(getValue(strRefreshIntervalXPath), out ui))
                {
                    ui = USE_FIXED_DEFAULT;
                }

                return (ui);

            }
            set
            {
                setValue(strRefreshIntervalXPath, value.ToString());
            }
        }

        public string strRefreshIntervalGroup
        {
            get { return getValue(strRefreshIntervalGroupXPath); }
            set { setValue(strRefreshIntervalGroupXPath, value); }
        }
        public string strRefreshIntervalUser
        {
            get { return getValue(strRefreshIntervalUserXPath); }
            set { setValue(strRefreshIntervalUserXPath, value); }
        }
        public uint uiRefreshIntervalMinute
        {
            get
            {
                uint ui;
                // Interval text such as "15" reads as 15. An empty or non-numeric Interval gives
                // USE_FIXED_DEFAULT, so callers using this as a minute count get 2147483647 rather
                // than an error.
                if (false == UInt32.TryParse(getValue(strRefreshIntervalMinuteXPath), out ui))
                {
                    ui = USE_FIXED_DEFAULT;
                }

                return (ui);

            }
            set
            {
                setValue(strRefreshIntervalMinuteXPath, value.ToString());
            }
        }
        #endregion

        /// <summary>
        /// CfgWfGeneral class constructor
        /// </summary>
        /// <param name="xmlDoc">work xml document</param>
        public CfgWfGeneral(XmlDocument xmlDoc)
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
            Items.Add("uiDssClassic", "chkDssClasic");
            // Keys must match property names exactly and may not repeat, since Hashtable.Add
            // throws ArgumentException on a duplicate key. Only Group properties, never User ones,
            // are listed.
            Items.Add("strDssClassicGroup", "chkLockDssClassic");

            Items.Add("uiDeleteOption", "pnlDeleteOption");
            Items.Add("strDeleteOptionGroup", "chkLockDeleteOption");

            // Both SynchronizeTime settings map to their own check boxes while sharing the single
            // lock check box below.
            Items.Add("uiSynchronizeTime", "chkDvrWithPc");
            Items.Add("uiDisplaySynchronize", "chkDispSynchro");
            Items.Add("strSynchronizeTimeGroup", "chkLockSyncronizeDvr");

            Items.Add("uiResolveFilename", "pnlResolveFileName");
            Items.Add("strResolveFilenameGroup", "chkLockResolveFileName");


            Items.Add("uiRefreshInterval", "chkRefresh");
            // The interval minute count maps to an up-down control, separately from the chkRefresh
            // switch.
            Items.Add("uiRefreshIntervalMinute", "updwnRefreshInterval");
            Items.Add("strRefreshIntervalGroup", "chkLockRefreshInterval");


            // A fresh table is built on each call.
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

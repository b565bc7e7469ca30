/*
 * Exposes the settings under a Download root of the XML document given to the constructor as typed
 * properties. Each getter and setter goes through the base class's getValue and setValue at a
 * fixed XPath, so the rename-format list is the only value held in a field. Numeric settings are
 * stored as decimal text, read back with UInt32.TryParse and replaced by USE_FIXED_DEFAULT when
 * parsing fails. Rename formats are re-read into CfgWfRenameFormat objects on every read and
 * rebuilt as Format elements on every write. GetApplyItems pairs property names with control
 * names, ApplyMerge defers to the base class, and CfgWfExtension orders entries by name.
 */
using System;
using System.Collections;
using System.Xml;
using OptionManagement;
using System.Collections.Generic;

namespace OptionManagement
{
    /// <summary>
    /// Create configuration parameter object for "Download" setting.
    /// </summary>
    public class CfgWfDownload : CfgElementBase
    {
        #region Constant
        private const string strAutoDownloadOptionGroupXPath = "/Download/AutoDownloadOption/@group";
        private const string strAutoDownloadOptionUserXPath = "/Download/AutoDownloadOption/@fixed";
        private const string strAutoDownloadOptionDoNotDisplayTheMainWindowXPath = "/Download/AutoDownloadOption/DoNotDisplayTheMainWindow";
        private const string strAutoDownloadOptionPromptForSelectingTheFileToDownloadXPath = "/Download/AutoDownloadOption/PromptForSelectingTheFileToDownload";
        /// <summary>
        /// The AllDictation element, not Value, backs uiAdvancedDownload; the sibling Value and
        /// Folder elements back uiAdvancedDownloadValue and strAdvancedDownloadFolder.
        /// </summary>
        private const string strAdvancedDownloadXPath = "/Download/AdvancedDownload/AllDictation";
        private const string strAdvancedDownloadGroupXPath = "/Download/AdvancedDownload/@group";
        private const string strAdvancedDownloadUserXPath = "/Download/AdvancedDownload/@fixed";
        private const string strAdvancedDownloadFolderXPath = "/Download/AdvancedDownload/Folder";
        private const string strAdvancedDownloadValueXPath = "/Download/AdvancedDownload/Value";
        private const string strDisplayJobDataGroupXPath = "/Download/JobDataSetting/@group";
        private const string strDisplayJobDataUserXPath = "/Download/JobDataSetting/@fixed";
        private const string strDisplayJobDataPromptForDataEveryTimeAFileIsDownloadedXPath = "/Download/JobDataSetting/PromptForDataEveryTimeAFileIsDownloaded";
        private const string strDisplayJobDataUseTransponderToInputJobDataXPath = "/Download/JobDataSetting/UseTransponderToInputJobData";
        private const string strRenameXPath = "/Download/Rename/Enable";
        private const string strRenameGroupXPath = "/Download/Rename/@group";
        private const string strRenameUserXPath = "/Download/Rename/@fixed";
        /// <summary>
        /// FormatList is the parent that the arrRenameFormat setter empties and refills, while the
        /// Format path below selects every child that the getter turns into a CfgWfRenameFormat.
        /// </summary>
        private const string strRenameFormatListXPath = "/Download/Rename/FormatList";
        private const string strRenameFormatXPath = "/Download/Rename/FormatList/Format";
        private const string strRenameFormatSeparatorXPath = "/Download/Rename/Separator";
        private const string strDeleteGroupXPath = "/Download/Delete/@group";
        private const string strDeleteUserXPath = "/Download/Delete/@fixed";
        private const string strDeleteDeleteOriginalXPath = "/Download/Delete/DeleteOriginal";
        private const string strDeleteDisplayConfirmationDialogXPath = "/Download/Delete/DisplayConfirmationDialog";
        private const string strDeleteDeleteLockedDSSFileXPath = "/Download/Delete/DeleteLockedDSSFile";
        /// <summary>
        /// Tag and attribute names shared by the rename-format reader and writer. Changing one
        /// changes both the elements written and the names the reader matches against.
        /// </summary>
        private const string strTagRenameFormat = "Format";
        private const string strxAttributeEnable = "enable";
        private const string strxAttributeType = "type";
        private const string strxAttributeOrder = "order";
        /// <summary>
        /// Value every uint getter in this class returns when the stored text does not parse as a
        /// uint. It equals Int32.MaxValue, so a setting that really holds 2147483647 reads back the
        /// same as one that failed to parse.
        /// </summary>
        private const uint USE_FIXED_DEFAULT = 2147483647u;
        #endregion Constant

        #region Private member variables
        /// <summary>
        /// List object to save re-naming format.
        /// </summary>
        private ArrayList _arrRenameFormat = new ArrayList();

        #endregion

        #region Property


        /// <summary>
        /// Group key.
        /// </summary>
        public string strAutoDownloadOptionGroup
        {
            // String properties pass the stored text through unchanged, with no parsing and no
            // fallback. What comes back for an absent node is whatever getValue returns.
            get { return getValue(strAutoDownloadOptionGroupXPath); }
            set { setValue(strAutoDownloadOptionGroupXPath, value); }

        }

        /// <summary>
        /// User key.
        /// </summary>
        public string strAutoDownloadOptionUser
        {
            get { return getValue(strAutoDownloadOptionUserXPath); }
            set { setValue(strAutoDownloadOptionUserXPath, value); }

        }
        public uint uiAutoDownloadOptionDoNotDisplayTheMainWindow
        {
            get
            {
                uint ui;
                // UInt32.TryParse accepts only plain unsigned decimal text. "1" gives 1, while
                // null, "", "abc", "-1" or "4294967296" all fail and give USE_FIXED_DEFAULT
                // instead of throwing.
                if (false == UInt32.TryParse(getValue(strAutoDownloadOptionDoNotDisplayTheMainWindowXPath), out ui))
                {
                    ui = USE_FIXED_DEFAULT;
                }

                return (ui);

            }
            set
            {
                // Writes the decimal form, so 0 is stored as "0". Writing USE_FIXED_DEFAULT stores
                // "2147483647", which the getter cannot tell apart from unparsable text.
                setValue(strAutoDownloadOptionDoNotDisplayTheMainWindowXPath, value.ToString());
            }

        }
        public uint uiAutoDownloadOptionPromptForSelectingTheFileToDownload
        {
            get
            {
                uint ui;
                if (false == UInt32.TryParse(getValue(strAutoDownloadOptionPromptForSelectingTheFileToDownloadXPath), out ui))
                {
                    ui = USE_FIXED_DEFAULT;
                }

                return (ui);

            }
            set
            {
                setValue(strAutoDownloadOptionPromptForSelectingTheFileToDownloadXPath, value.ToString());
            }

        }

        public uint uiAdvancedDownload
        {

            get
            {
                uint ui;
                // Parses the AllDictation element; a missing or non-numeric value yields
                // USE_FIXED_DEFAULT, not 0.
                if (false == UInt32.TryParse(getValue(strAdvancedDownloadXPath), out ui))
                {
                    ui = USE_FIXED_DEFAULT;
                }

                return (ui);

            }
            set
            {
                setValue(strAdvancedDownloadXPath, value.ToString());
            }
        }

        /// <summary>
        /// Group key.
        /// </summary>
        public string strAdvancedDownloadGroup
        {
            get { return getValue(strAdvancedDownloadGroupXPath); }
            set { setValue(strAdvancedDownloadGroupXPath, value); }
        }

        /// <summary>
        /// User key.
        /// </summary>
        public string strAdvancedDownloadUser
        {
            get { return getValue(strAdvancedDownloadUserXPath); }
            set { setValue(strAdvancedDownloadUserXPath, value); }
        }

        /// <summary>
        /// Value
        /// </summary>
        public uint uiAdvancedDownloadValue
        {
            get
            {
                uint ui;
                // Reads the Value element of AdvancedDownload; GetApplyItems ties it to the
                // pnlAdvanced panel rather than to a check box.
                if (false == UInt32.TryParse(getValue(strAdvancedDownloadValueXPath), out ui))
                {
                    ui = USE_FIXED_DEFAULT;
                }

                return (ui);

            }
            set
            {
                setValue(strAdvancedDownloadValueXPath, value.ToString());
            }

        }

        /// <summary>
        /// Folder path kept as raw text; unlike the uint settings, it has no fallback when empty or
        /// absent.
        /// </summary>
        public string strAdvancedDownloadFolder
        {
            get { return getValue(strAdvancedDownloadFolderXPath); }
            set { setValue(strAdvancedDownloadFolderXPath, value); }
        }



        /// <summary>
        /// Group key.
        /// </summary>
        public string strDisplayJobDataGroup
        {
            get { return getValue(strDisplayJobDataGroupXPath); }
            set { setValue(strDisplayJobDataGroupXPath, value); }

        }

        /// <summary>
        /// User key.
        /// </summary>
        public string strDisplayJobDataUser
        {
            get { return getValue(strDisplayJobDataUserXPath); }
            set { setValue(strDisplayJobDataUserXPath, value); }

        }

        public uint uiDisplayJobDataPromptForDataEveryTimeAFileIsDownloaded
        {
            get
            {
                uint ui;
                if (false == UInt32.TryParse(getValue(strDisplayJobDataPromptForDataEveryTimeAFileIsDownloadedXPath), out ui))
                {
                    ui = USE_FIXED_DEFAULT;
                }

                return (ui);

            }
            set
            {
                setValue(strDisplayJobDataPromptForDataEveryTimeAFileIsDownloadedXPath, value.ToString());
            }

        }

        public uint uiRename
        {
            get
            {
                uint ui;
                // Rename/Enable holds the rename switch; the format list and separator are stored
                // beside it under Rename.
                if (false == UInt32.TryParse(getValue(strRenameXPath), out ui))
                {
                    ui = USE_FIXED_DEFAULT;
                }

                return (ui);

            }
            set
            {
                setValue(strRenameXPath, value.ToString());
            }

        }
        /// <summary>
        /// Group key.
        /// </summary>
        public string strRenameGroup
        {
            get { return getValue(strRenameGroupXPath); }
            set { setValue(strRenameGroupXPath, value); }
        }

        /// <summary>
        /// User key.
        /// </summary>
        public string strRenameUser
        {
            get { return getValue(strRenameUserXPath); }
            set { setValue(strRenameUserXPath, value); }
        }

        /// <summary>
        /// Rename formats as a list of CfgWfRenameFormat objects, built from and written back to
        /// the Format children of Rename/FormatList. Unlike the other properties, it keeps its
        /// result in a field.
        /// </summary>
        public ArrayList arrRenameFormat
        {

            get
            {
                // The getter reuses and clears the one field list on every read. A list returned
                // by an earlier read is therefore emptied and refilled by the next one rather than
                // kept as a snapshot.
                _arrRenameFormat.Clear();
                // Each matched Format node becomes one list entry, added in the order the node
                // list yields them. When the node list is empty, the result is an empty list.
                XmlNodeList nodeList = getXmlNodes(strRenameFormatXPath);

                foreach (XmlNode node in nodeList)
                {
                    CfgWfRenameFormat obj = new CfgWfRenameFormat();
                    XmlAttributeCollection atts = node.Attributes;
                    // Attributes are handled one by one, so a Format element lacking one of them
                    // leaves that field as the new CfgWfRenameFormat set it.
                    foreach (XmlAttribute att in atts)
                    {
                        uint ui;
                        // String.Compare here is case-sensitive, so an attribute named "Enable"
                        // does not match and falls through to the final branch.
                        if (String.Compare(att.Name, strxAttributeEnable) == 0)
                        {
                            // Enable flag
                            if (false == UInt32.TryParse(att.Value, out ui))
                            {
                                ui = USE_FIXED_DEFAULT;
                            }

                            obj.uiEnable = ui;

                        }
                        else if (String.Compare(att.Name, strxAttributeType) == 0)
                        {
                            // Element type
                            if (false == UInt32.TryParse(att.Value, out ui))
                            {
                                ui = USE_FIXED_DEFAULT;
                            }

                            obj.uiType = ui;

                        }
                        else
                        {
                            // The other
                            // order
                            if (false == UInt32.TryParse(att.Value, out ui))
                            {
                                ui = USE_FIXED_DEFAULT;
                            }

                            // Every attribute named neither enable nor type arrives here, so any
                            // extra attribute is parsed into uiOrder. With several such
                            // attributes, the last one in the collection wins.
                            obj.uiOrder = ui;

                        }
                    }
                    // Add object to collection
                    _arrRenameFormat.Add(obj);

                }


                // Returns the field itself, not a copy, so changes the caller makes to the list
                // also change the field.
                return (_arrRenameFormat);

            }
            set
            {
                // The caller's list becomes the field, so the next read of this property clears
                // and refills that same list object.
                _arrRenameFormat = value;

                XmlElement element = null;
                XmlAttribute enableAttribute = null;
                XmlAttribute typeAttribute = null;
                XmlAttribute orderAttribute = null;

                // Get a XmlNode instance applied this 
                XmlNode node = getXmlNode(strRenameFormatListXPath);
                // New elements and attributes must be created by the document that owns the node;
                // nodes from any other XmlDocument would make AppendChild throw.
                XmlDocument document = node.OwnerDocument;

                // Remove original tags and attribute
                this.removeChild(ref node);

                // The foreach casts each entry to CfgWfRenameFormat. An entry of another type
                // throws InvalidCastException after the old children were removed and before
                // setXmlNode runs.
                foreach (CfgWfRenameFormat item in _arrRenameFormat)
                {
                    element = document.CreateElement(strTagRenameFormat);
                    node.AppendChild(element);

                    enableAttribute = document.CreateAttribute(strxAttributeEnable);
                    // Each entry becomes a Format element with enable, type and order attributes
                    // in decimal. For example, uiEnable 1, uiType 3 and uiOrder 0 give <Format
                    // enable="1" type="3" order="0" />, which the getter reads back into the same
                    // three fields.
                    enableAttribute.InnerText = item.uiEnable.ToString();
                    element.SetAttributeNode(enableAttribute);

                    typeAttribute = document.CreateAttribute(strxAttributeType);
                    typeAttribute.InnerText = item.uiType.ToString();
                    element.SetAttributeNode(typeAttribute);

                    orderAttribute = document.CreateAttribute(strxAttributeOrder);
                    orderAttribute.InnerText = item.uiOrder.ToString();
                    element.SetAttributeNode(orderAttribute);

                }
                // The rebuilt node is handed back at the FormatList path only after every entry is
                // appended. With an empty list, nothing is appended after removeChild.
                this.setXmlNode(strRenameFormatListXPath, node);
            }
        }

        /// <summary>
        /// The separator is stored and returned as a number, not as a character, with the same
        /// parse-or-fallback rule.
        /// </summary>
        public uint uiRenameFormatSeparator
        {
            get
            {
                uint ui;
                if (false == UInt32.TryParse(getValue(strRenameFormatSeparatorXPath), out ui))
                {
                    ui = USE_FIXED_DEFAULT;
                }

                return (ui);

            }
            set
            {
                setValue(strRenameFormatSeparatorXPath, value.ToString());
            }

        }

        /// <summary>
        /// Group key.
        /// </summary>
        public string strDeleteGroup
        {
            get { return getValue(strDeleteGroupXPath); }
            set { setValue(strDeleteGroupXPath, value); }
        }

        /// <summary>
        /// User key.
        /// </summary>
        public string strDeleteUser
        {
            get { return getValue(strDeleteUserXPath); }
            set { setValue(strDeleteUserXPath, value); }
        }

        /// <summary>
        /// The three Delete flags each read their own child element of Delete; they share only the
        /// group and fixed attributes on the parent.
        /// </summary>
        public uint uiDeleteDeleteOriginal
        {
            get
            {
                uint ui;
                if (false == UInt32.TryParse(getValue(strDeleteDeleteOriginalXPath), out ui))
                {
                    ui = USE_FIXED_DEFAULT;
                }

                return (ui);

            }
            set
            {
                setValue(strDeleteDeleteOriginalXPath, value.ToString());
            }
        }

        public uint uiDeleteDisplayConfirmationDialog
        {
            get
            {
                uint ui;
                if (false == UInt32.TryParse(getValue(strDeleteDisplayConfirmationDialogXPath), out ui))
                {
                    ui = USE_FIXED_DEFAULT;
                }

                return (ui);

            }
            set
            {
                setValue(strDeleteDisplayConfirmationDialogXPath, value.ToString());
            }

        }
        public uint uiDeleteDeleteLockedDSSFile
        {
            get
            {
                uint ui;
                if (false == UInt32.TryParse(getValue(strDeleteDeleteLockedDSSFileXPath), out ui))
                {
                    ui = USE_FIXED_DEFAULT;
                }

                return (ui);

            }
            set
            {
                setValue(strDeleteDeleteLockedDSSFileXPath, value.ToString());
            }

        }




        #endregion

        /// <summary>
        /// CfgWfDownload class constructor
        /// </summary>
        /// <param name="xmlDoc">work xml document</param>
        public CfgWfDownload(XmlDocument xmlDoc)
            : base(xmlDoc)
        {
        }

        #region Override method

        /// <summary>
        /// Convert each Property to the corresponding Display Object(Control) .
        /// </summary>
        /// <returns>
        /// Hashtable data for applying value to display.
        /// </returns>
        protected override Hashtable GetApplyItems()
        {
            // Create hashtable.

            Hashtable Items = new Hashtable();

            // Item to define here is conversion of the property name and a corresponding control name.
            Items.Add("uiAutoDownloadOptionDoNotDisplayTheMainWindow", "chkDoNot");
            // Keys spell this class's property names as strings, so renaming a property means
            // updating its key here. Hashtable.Add throws ArgumentException if a key is added
            // twice.
            Items.Add("uiAutoDownloadOptionPromptForSelectingTheFileToDownload", "chkPromptForSelect");
            // Each section contributes its Group property and never its User property; properties
            // such as strAutoDownloadOptionUser have no entry in this table.
            Items.Add("strAutoDownloadOptionGroup", "chkLockAutoDownload");

            Items.Add("uiAdvancedDownload", "chkDownLoadAll");
            Items.Add("uiAdvancedDownloadValue", "pnlAdvanced");
            Items.Add("strAdvancedDownloadFolder", "txtSpecificFolder");
            Items.Add("strAdvancedDownloadGroup", "chkLockAdvanced");

            Items.Add("uiDisplayJobDataPromptForDataEveryTimeAFileIsDownloaded", "chkPromptForData");
            Items.Add("strDisplayJobDataGroup", "chkLockJobDataSettings");

            Items.Add("uiRename", "chkRename");
            // Two keys share btnFormat: Hashtable values may repeat even though keys may not, so
            // both the format list and the separator map to the same button.
            Items.Add("arrRenameFormat", "btnFormat");
            Items.Add("uiRenameFormatSeparator", "btnFormat");
            Items.Add("strRenameGroup", "chkLockRename");

            Items.Add("uiDeleteDeleteOriginal", "chkDelete");
            Items.Add("uiDeleteDisplayConfirmationDialog", "chkDisplay");
            Items.Add("uiDeleteDeleteLockedDSSFile", "chkDeleteLocked");
            Items.Add("strDeleteGroup", "chkLockDelete");

            // A new table is built on every call, so callers cannot alter later results by
            // changing the returned one.
            return (Items);

        }

        /// <summary>
        /// Reference the xmldocument of the self-instance, update each
        /// Property belonging to it, and call setXmlNode(), fixing a change.
        /// </summary>
        /// <param name="oSrc">
        /// Self-class creation instance filled with value of other users.
        /// </param>
        /// <param name="masterKey">
        /// Use if Group key value /User of AND key value are given.
        /// </param>
        /// <returns>
        /// Application of Merge succeeds(an error exists) to True, False.
        /// </returns>
        public override bool ApplyMerge(CfgElementBase oSrc, Hashtable masterKey)
        {
            // Call base.
            return (base.ApplyMerge(oSrc, masterKey));
        }

        #endregion


    }

    /// <summary>
    /// Extension name and its enable flag.
    /// </summary>
    public class CfgWfExtension : IComparable
    {
        #region Private variable

        /// <summary>
        /// Extension
        /// </summary>
        private string _strName;

        /// <summary>
        /// Enable flag.
        /// </summary>
        private UInt32 _uiEnable;

        #endregion Private variable

        #region Property

        /// <summary>
        /// Extension
        /// </summary>
        public string strName
        {
            get { return (this._strName); }
            set { this._strName = value; }
        }

        /// <summary>
        /// Enable flag.
        /// </summary>
        public UInt32 uiEnable
        {
            get { return (this._uiEnable); }
            set { this._uiEnable = value; }
        }







        #endregion Property


        #region interface methods
        /// <summary>
        /// Method for quick sorting
        /// </summary>
        /// <param name="obj">Compared object</param>
        /// <returns>CompareTo</returns>
        Int32 IComparable.CompareTo(Object obj)
        {
            // The explicit interface implementation is reachable only through IComparable, for
            // example from ArrayList.Sort. The as cast yields null for a null argument or any
            // other type.
            CfgWfExtension rhs = obj as CfgWfExtension;
            if (rhs != null)
            {
                // Orders by strName using String.CompareTo, which is culture-sensitive. A null
                // strName on this instance throws NullReferenceException, while a null rhs.strName
                // makes this instance sort after it.
                return (this.strName.CompareTo(rhs.strName));
            }

            // A null argument, or one that is not a CfgWfExtension, ends here rather than being
            // ordered first or last.
            throw new ArgumentException("Object is not a CfgWfExtension");
        }
        #endregion interface methods
    }

}

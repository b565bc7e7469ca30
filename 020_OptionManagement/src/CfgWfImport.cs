/*
 * Exposes the settings under an Import root of the XML document given to the constructor: job-data
 * prompting, renaming with a format list and separator, and deletion of originals. Every property
 * reads and writes through the base class at a fixed XPath. uint settings are decimal text parsed
 * with UInt32.TryParse and replaced by USE_FIXED_DEFAULT when parsing fails. The rename format
 * list is the only state held in a field; it is rebuilt from Format children on each read and
 * written back as fresh Format elements on each write. GetApplyItems pairs property names with
 * control names, and ApplyMerge defers to the base class.
 */
using System;
using System.Collections;
using System.Xml;
using OptionManagement;
using System.Collections.Generic;

namespace OptionManagement
{
    /// <summary>
    /// Create configuration parameter object for "Import" setting.
    /// </summary>
    public class CfgWfImport : CfgElementBase
    {
        #region Constant

        /// <summary>
        /// Absolute paths under an Import element, laid out like the Download section's
        /// JobDataSetting, Rename and Delete subtrees but without AutoDownloadOption or
        /// AdvancedDownload.
        /// </summary>
        private const string strDisplayJobDataGroupXPath = "/Import/JobDataSetting/@group";
        private const string strDisplayJobDataUserXPath = "/Import/JobDataSetting/@fixed";
        private const string strDisplayJobDataPromptForDataEveryTimeAFileIsDownloadedXPath = "/Import/JobDataSetting/PromptForDataEveryTimeAFileIsDownloaded";


        /// <summary>
        /// Rename/Enable holds the rename switch, while FormatList and Separator beside it hold the
        /// format entries and the separator number.
        /// </summary>
        private const string strRenameXPath = "/Import/Rename/Enable";
        private const string strRenameGroupXPath = "/Import/Rename/@group";
        private const string strRenameUserXPath = "/Import/Rename/@fixed";
        /// <summary>
        /// The setter empties and refills FormatList; the getter selects each Format child beneath
        /// it.
        /// </summary>
        private const string strRenameFormatListXPath = "/Import/Rename/FormatList";
        private const string strRenameFormatXPath = "/Import/Rename/FormatList/Format";
        private const string strRenameFormatSeparatorXPath = "/Import/Rename/Separator";


        private const string strDeleteGroupXPath = "/Import/Delete/@group";
        private const string strDeleteUserXPath = "/Import/Delete/@fixed";
        private const string strDeleteDeleteOriginalXPath = "/Import/Delete/DeleteOriginal";
        private const string strDeleteDisplayConfirmationDialogXPath = "/Import/Delete/DisplayConfirmationDialog";
        private const string strDeleteDeleteLockedDSSFileXPath = "/Import/Delete/DeleteLockedDSSFile";


        /// <summary>
        /// Element and attribute names shared by the rename-format reader and writer, so the getter
        /// can read back exactly what the setter writes.
        /// </summary>
        private const string strTagRenameFormat = "Format";

        private const string strxAttributeEnable = "enable";
        private const string strxAttributeType = "type";
        private const string strxAttributeOrder = "order";

        /// <summary>
        /// Fallback for every uint getter here when the text does not parse. It equals
        /// Int32.MaxValue, so a stored 2147483647 cannot be told apart from a failed parse.
        /// </summary>
        private const uint USE_FIXED_DEFAULT = 2147483647u;


        #endregion Constant

        #region Private member variables
        /// <summary>
        /// List object to save re-naming format.
        /// </summary>
        private ArrayList _arrRenameFormat = new ArrayList();

        #endregion Private member variables

        #region  Property

        /// <summary>
        /// Group key.
        /// </summary>
        public string strDisplayJobDataGroup
        {
            // Group and User properties return attribute text unparsed; the User one reads @fixed.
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
                // For example, "1" reads as 1, while a missing, empty or negative value reads as
                // USE_FIXED_DEFAULT.
                if (false == UInt32.TryParse(getValue(strDisplayJobDataPromptForDataEveryTimeAFileIsDownloadedXPath), out ui))
                {
                    ui = USE_FIXED_DEFAULT;
                }

                return (ui);

            }
            set
            {
                // Writes decimal text, so any value set reads back unchanged through TryParse.
                setValue(strDisplayJobDataPromptForDataEveryTimeAFileIsDownloadedXPath, value.ToString());
            }

        }

        public uint uiRename
        {
            get
            {
                uint ui;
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
        /// Rename formats as CfgWfRenameFormat objects, held in a field and synchronised with
        /// Import/Rename/FormatList on each access, by the same rules as the Download section's
        /// list.
        /// </summary>
        public ArrayList arrRenameFormat
        {

            get
            {
                // Clears the one shared field list on every read, so a list returned earlier is
                // emptied and refilled rather than kept as a snapshot.
                _arrRenameFormat.Clear();
                // One entry per Format node, in the order the node list yields them; with no
                // Format nodes the result is empty.
                XmlNodeList nodeList = getXmlNodes(strRenameFormatXPath);

                foreach (XmlNode node in nodeList)
                {
                    CfgWfRenameFormat obj = new CfgWfRenameFormat();
                    XmlAttributeCollection atts = node.Attributes;
                    foreach (XmlAttribute att in atts)
                    {
                        uint ui;
                        // Name matching is case-sensitive: "enable" sets uiEnable and "type" sets
                        // uiType. Anything else, including a misspelt attribute, is parsed into
                        // uiOrder, and a missing attribute leaves its field as the new object set
                        // it.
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

                            // With several unmatched attributes, the last one in the collection
                            // decides uiOrder.
                            obj.uiOrder = ui;

                        }
                    }
                    // Add object to collection
                    _arrRenameFormat.Add(obj);

                }


                // The field is returned directly, so caller edits to the list reach the field.
                return (_arrRenameFormat);

            }
            set
            {
                // The caller's list becomes the field, so a later read clears and refills that
                // same object.
                _arrRenameFormat = value;

                XmlElement element = null;
                XmlAttribute enableAttribute = null;
                XmlAttribute typeAttribute = null;
                XmlAttribute orderAttribute = null;

                // Get a XmlNode instance applied this 
                XmlNode node = getXmlNode(strRenameFormatListXPath);
                // New nodes must come from the owning document; otherwise AppendChild on the
                // FormatList node throws.
                XmlDocument document = node.OwnerDocument;

                // Remove original tags and attribute
                this.removeChild(ref node);

                // The foreach casts each entry. A non-CfgWfRenameFormat entry throws
                // InvalidCastException after removeChild and before setXmlNode, and a null list
                // throws NullReferenceException.
                foreach (CfgWfRenameFormat item in _arrRenameFormat)
                {
                    element = document.CreateElement(strTagRenameFormat);
                    node.AppendChild(element);

                    enableAttribute = document.CreateAttribute(strxAttributeEnable);
                    // For example, uiEnable 1, uiType 2 and uiOrder 3 give <Format enable="1"
                    // type="2" order="3" />.
                    enableAttribute.InnerText = item.uiEnable.ToString();
                    element.SetAttributeNode(enableAttribute);

                    typeAttribute = document.CreateAttribute(strxAttributeType);
                    typeAttribute.InnerText = item.uiType.ToString();
                    element.SetAttributeNode(typeAttribute);

                    orderAttribute = document.CreateAttribute(strxAttributeOrder);
                    orderAttribute.InnerText = item.uiOrder.ToString();
                    element.SetAttributeNode(orderAttribute);

                }
                // Written back only after every entry is appended.
                this.setXmlNode(strRenameFormatListXPath, node);
            }
        }

        /// <summary>
        /// The separator is a number, not a character, parsed with the usual fallback.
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
        /// Each Delete flag reads its own child element and parses it separately, so one unparsable
        /// flag does not affect the others.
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

        #region Override method

        /// <summary>
        /// CfgWfImport class constructor
        /// </summary>
        /// <param name="xmlDoc">work xml document</param>
        public CfgWfImport(XmlDocument xmlDoc)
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

            Items.Add("uiDisplayJobDataPromptForDataEveryTimeAFileIsDownloaded", "chkPrompt");
            // Keys spell property names and may not repeat, because Hashtable.Add throws on a
            // duplicate key. The prompt flag maps to chkPrompt, not to the chkPromptForData name
            // the Download section uses.
            Items.Add("strDisplayJobDataGroup", "chkLockJobDataSettings");

            Items.Add("uiRename", "chkRename");
            // The format list and separator share btnFormat; Hashtable values may repeat.
            Items.Add("arrRenameFormat", "btnFormat");
            Items.Add("uiRenameFormatSeparator", "btnFormat");
            Items.Add("strRenameGroup", "chkLockRename");

            Items.Add("uiDeleteDeleteOriginal", "chkDelete");
            Items.Add("uiDeleteDisplayConfirmationDialog", "chkDisplay");
            Items.Add("uiDeleteDeleteLockedDSSFile", "chkDeleteLocked");
            // Only Group properties appear, never User ones.
            Items.Add("strDeleteGroup", "chkLockDelete");

            // A new table is built on each call.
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

        #endregion Override method

    }

}

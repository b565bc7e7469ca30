/*
 * Translates the Folder entries under /Element/FolderDesign/FolderList of this element's XML
 * document into CfgDvFolder objects, and writes such a list back. Reading arrFolderList walks
 * every Folder node and takes its group, fixed and transferLock attributes and six known child
 * elements; GetAttributeTransferValue reads each child's transferValue attribute. Assigning
 * arrFolderList builds one Folder element per item under the list node and hands that node to
 * setXmlNode. GetApplyItems gives an empty table, and merging goes to
 * OptionMergeList.ExecDeviceFolder instead of the base merge.
 */
using OptionManagement;
using System.Xml;
using System.Collections;

namespace OptionManagement {
  public class CfgDvElmtAdmFolder : CfgDvElement {
    /// <summary>
    /// Points at the container node itself. The setter fetches, rebuilds and stores this node,
    /// while the getter reads the Folder children through the path below.
    /// </summary>
    private const string strFolderListXPath = "/Element/FolderDesign/FolderList";
    private const string strFolderXParh     = "/Element/FolderDesign/FolderList/Folder";
    private const string strTagFolder       = "Folder";
    private const string strTagEnabled      = "Enabled";
    private const string strTagFolderName   = "FolderName";
    private const string strTagWorkType     = "WorkType";
    private const string strTagAutolook     = "AutoLock";
    private const string strTagEncrypyion   = "Encryption";
    private const string strTagPassword     = "Password";
    private const string strAttributeGroup  = "group";
    private const string strAttributeFixed  = "fixed";
    private const string strAttributeTransferLock     = "transferLock";
    private const string strAttributeTransferValue    = "transferValue";
    /// <summary>
    /// Both accessors share this backing list. The getter clears and refills this same instance on
    /// every read, so a list returned earlier, or one handed to the setter, is emptied and refilled
    /// by the next read.
    /// </summary>
    private ArrayList            _arrFolderList = new ArrayList();
    public  ArrayList arrFolderList
    {
            get
            {
                _arrFolderList.Clear();

                // Folder nodes come back in document order, so the returned list keeps the order
                // in which the folders appear in the XML.
                XmlNodeList xmlNodeList = getXmlNodes( strFolderXParh );
                foreach( XmlNode node in xmlNodeList ) {
                    CfgDvFolder item = new CfgDvFolder();
                    XmlAttributeCollection atts = node.Attributes;
                    foreach( XmlAttribute att in atts ) {
                        // Attributes other than group, fixed and transferLock are ignored. A
                        // missing one leaves that CfgDvFolder field as the new instance had it.
                        if            ( string.Compare( att.Name, strAttributeGroup ) == 0 ) {
                            item.strGroup = att.Value;
                        } else if     ( string.Compare( att.Name, strAttributeFixed ) == 0 ) {
                            item.strUser = att.Value;
                        } else if     ( string.Compare( att.Name, strAttributeTransferLock ) == 0 ) {
                            uint num;
                            // Text that is not a plain unsigned number falls back to
                            // (uint)int.MaxValue, which is 2147483647. For example,
                            // transferLock="-1" and transferLock="abc" both yield 2147483647 and
                            // throw no exception.
                            if ( !uint.TryParse( att.Value, out num ) ) {
                                num = (uint)int.MaxValue;
                            }
                            item.uiTransferLock = num;
                        }
                    }

                    // 子の取得
                    XmlNodeList childList = node.ChildNodes;
                    // Children are matched by exact element name and unknown children are skipped.
                    // If a name occurs twice, the later child overwrites the value read from the
                    // earlier one.
                    foreach( XmlNode eachNode in childList ) {
                        if          ( string.Compare( eachNode.Name, strTagEnabled )    == 0 ) {
                            uint num;
                            if ( !uint.TryParse( eachNode.InnerText, out num ) ) {
                                num = (uint)int.MaxValue;
                            }
                            item.uiEnable = num;
                            // Each child carries its own transferValue, which is kept in the field
                            // paired with that child's value.
                            item.uiEnableTransferValue = GetAttributeTransferValue( eachNode );
                        } else if   (eachNode.Name.CompareTo( strTagFolderName ) == 0 ) {
                            // Text children are copied as they stand, so an empty element gives an
                            // empty string and no numeric fallback applies.
                            item.strFolderName = eachNode.InnerText;
                            item.uiFolderNameTransferValue = GetAttributeTransferValue( eachNode );
                        } else if ( eachNode.Name.CompareTo( strTagWorkType ) == 0 ) {
                            item.strWorkTypeName = eachNode.InnerText;
                            item.uiWorkTypeNameTransferValue = GetAttributeTransferValue( eachNode );
                        } else if (eachNode.Name.CompareTo( strTagAutolook ) == 0 ) {
                            uint num;
                            if ( !uint.TryParse( eachNode.InnerText, out num ) ) {
                                num = (uint)int.MaxValue;
                            }
                            item.uiAutoLock = num;
                            item.uiAutoLockTransferValue = GetAttributeTransferValue( eachNode );
                        } else if   ( string.Compare( eachNode.Name, strTagEncrypyion ) == 0 ) {
                            uint num;
                            if ( !uint.TryParse( eachNode.InnerText, out num ) ) {
                                num = (uint)int.MaxValue;
                            }
                            item.uiEncryption = num;
                            item.uiEncryptionTransferValue = GetAttributeTransferValue( eachNode );
                        } else if ( string.Compare( eachNode.Name, strTagPassword ) == 0 ) {
                            item.strPassword = eachNode.InnerText;
                            item.uiPasswordTransferValue = GetAttributeTransferValue( eachNode );
                        }
                    }

                    // Every Folder node yields one item, even when none of its attributes or
                    // children matched.
                    _arrFolderList.Add( item );
                }
                return _arrFolderList;
            }
            set
            {
                // Stores the caller's list object itself, which then becomes the list the getter
                // clears on its next read.
                _arrFolderList = value;
                XmlNode       xmlNode = getXmlNode( strFolderListXPath );
                XmlDocument   xmlDoc = xmlNode.OwnerDocument;
                // removeChild takes the list node by ref and runs before any Folder is appended.
                // The appends below go to whatever node it leaves in xmlNode.
                removeChild(ref xmlNode);

                // Each entry is cast to CfgDvFolder. Any other object in the list raises
                // InvalidCastException partway through, after the earlier Folder elements have
                // already been appended.
                foreach( CfgDvFolder item in _arrFolderList) {
                    // 要素の追加
                    var folderNode = xmlDoc.CreateElement( strTagFolder );
                    // The Folder is attached first and filled afterwards. Because it is the same
                    // object, the attributes and children added below still end up in the tree.
                    xmlNode.AppendChild( folderNode );

                    // Attributes are written as group, fixed and transferLock, the same names the
                    // getter reads back.
                    var attribute = xmlDoc.CreateAttribute( strAttributeGroup );
                    attribute.InnerText = item.strGroup;
                    folderNode.SetAttributeNode( attribute );
                    attribute = xmlDoc.CreateAttribute( strAttributeFixed );
                    attribute.InnerText = item.strUser;
                    folderNode.SetAttributeNode( attribute );
                    attribute = xmlDoc.CreateAttribute( strAttributeTransferLock );
                    attribute.InnerText = item.uiTransferLock.ToString();
                    folderNode.SetAttributeNode( attribute );

                    // Children are written in the fixed order Enabled, FolderName, WorkType,
                    // AutoLock, Encryption, Password, each with a transferValue attribute. These
                    // are the tags the getter matches, so a round trip keeps every field.
                    var childNode = xmlDoc.CreateElement( strTagEnabled );
                    childNode.InnerText  = item.uiEnable.ToString();
                    childNode.SetAttribute( strAttributeTransferValue, item.uiEnableTransferValue.ToString() );
                    folderNode.AppendChild( childNode );

                    childNode            = xmlDoc.CreateElement( strTagFolderName );
                    childNode.InnerText  = item.strFolderName;
                    childNode.SetAttribute( strAttributeTransferValue, item.uiFolderNameTransferValue.ToString() );
                    folderNode.AppendChild( childNode );

                    childNode            = xmlDoc.CreateElement( strTagWorkType );
                    childNode.InnerText  = item.strWorkTypeName;
                    childNode.SetAttribute( strAttributeTransferValue, item.uiWorkTypeNameTransferValue.ToString() );
                    folderNode.AppendChild( childNode );

                    childNode            = xmlDoc.CreateElement( strTagAutolook );
                    childNode.InnerText  = item.uiAutoLock.ToString();
                    childNode.SetAttribute( strAttributeTransferValue, item.uiAutoLockTransferValue.ToString() );
                    folderNode.AppendChild( childNode );

                    childNode            = xmlDoc.CreateElement( strTagEncrypyion );
                    childNode.InnerText  = item.uiEncryption.ToString();
                    childNode.SetAttribute( strAttributeTransferValue, item.uiEncryptionTransferValue.ToString() );
                    folderNode.AppendChild( childNode );

                    childNode            = xmlDoc.CreateElement( strTagPassword );
                    childNode.InnerText  = item.strPassword;
                    childNode.SetAttribute( strAttributeTransferValue, item.uiPasswordTransferValue.ToString() );
                    folderNode.AppendChild( childNode );
                }

                // The rebuilt list node goes back to the base class at the same XPath only after
                // all Folder elements exist.
                setXmlNode( strFolderListXPath, xmlNode );
            }
    }

    /// <summary>
    /// Returns one child element's transferValue attribute as a number. A missing attribute and
    /// unparsable text both give (uint)int.MaxValue (2147483647). For example, transferValue="3"
    /// gives 3 and transferValue="x" gives 2147483647.
    /// </summary>
    private uint GetAttributeTransferValue( XmlNode xmlNode ) {
        uint result = (uint)int.MaxValue;

        foreach (XmlAttribute att in xmlNode.Attributes) {
            if ( string.Compare( att.Name, strAttributeTransferValue ) == 0 ) {
                uint num;
                if ( uint.TryParse( att.Value, out num ) ) {
                    result = num;
                } else {
                    result = (uint)int.MaxValue;
                }
                // Stops at the first attribute with this name. XML allows only one per element, so
                // this just ends the scan early.
                break;
            }
        }
        return result;
    }

    public CfgDvElmtAdmFolder(XmlDocument xmlDoc) : base(xmlDoc) {
    }

    /// <summary>
    /// A new empty table, so this element supplies no property-to-name pairs.
    /// </summary>
    protected override Hashtable GetApplyItems() {
        return new Hashtable();
    }

    /// <summary>
    /// Passes this element, oSrc and masterKey in that order to OptionMergeList.ExecDeviceFolder
    /// and returns its result unchanged.
    /// </summary>
    public override bool ApplyMerge(CfgElementBase oSrc, Hashtable masterKey) {
        return OptionMergeList.ExecDeviceFolder( this, oSrc, masterKey );
    }
  }
}

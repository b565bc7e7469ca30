/*
 * Maps an author section of an XML document onto typed properties: ten string properties read and
 * write attributes under Author/AuthorList through the base class's getValue and setValue, and
 * arrAuthorIDList converts AuthorID elements to and from CfgWfAuthorID objects. Each read of the
 * list refills one cached ArrayList from the XML, and each write rebuilds the AuthorIDList
 * children from the given list. GetApplyItems and ApplyMerge attach these properties to the base
 * class's merge, with the list merged by OptionMergeList before the base merge runs.
 */
using System;
using System.Collections;
using System.Xml;

namespace OptionManagement
{
	public class CfgWfAuthor : CfgElementBase
	{
		private const string strModifyGroupXPath = @"Author/AuthorList/Modify/@group";
		private const string strModifyUserXPath = @"Author/AuthorList/Modify/@fixed";
		private const string strAddGroupXPath = @"Author/AuthorList/Add/@group";
		private const string strAddUserXPath = @"Author/AuthorList/Add/@fixed";
		private const string strRemoveGroupXPath = @"Author/AuthorList/Remove/@group";
		private const string strRemoveUserXPath = @"Author/AuthorList/Remove/@fixed";
		private const string strUpGroupXPath = @"Author/AuthorList/Up/@group";
		private const string strUpUserXPath = @"Author/AuthorList/Up/@fixed";
		private const string strDownGroupXPath = @"Author/AuthorList/Down/@group";
		private const string strDownUserXPath = @"Author/AuthorList/Down/@fixed";
		private const string strAuthorIDListXPath = @"Author/AuthorList/AuthorIDList";
		private const string strAuthorIDXPath = @"Author/AuthorList/AuthorIDList/AuthorID";

		private const string strTagId = @"Id";
		private const string strTagPriority = @"Priority";
		private const string strTagTransferToDevice = @"TransferToDevice";
		private const string strTagAuthorID = @"AuthorID";

		public CfgWfAuthor( XmlDocument xmlDoc ): base( xmlDoc )
		{
		}
		
		public string strAuthorListAddGroup
		{
			get { return this.getValue( strAddGroupXPath); }
			set { this.setValue( strAddGroupXPath, value ); }
		}
		public string strAuthorListAddUser
		{
			get { return this.getValue( strAddUserXPath ); }
			set { this.setValue( strAddUserXPath, value ); }
		}
		public string strAuthorListModifyGroup
		{
			get { return this.getValue( strModifyGroupXPath ); }
			set { this.setValue( strModifyGroupXPath, value ); }
		}
		public string strAuthorListModifyUser
		{
			get { return this.getValue( strModifyUserXPath ); }
			set { this.setValue( strModifyUserXPath, value ); }
		}
		public string strAuthorListRemoveGroup
		{
			get { return this.getValue( strRemoveGroupXPath ); }
			set { this.setValue( strRemoveGroupXPath, value ); }
		}
		public string strAuthorListRemoveUser
		{
			get { return this.getValue( strRemoveUserXPath ); }
			set { this.setValue( strRemoveUserXPath, value ); }
		}
		public string strAuthorListUpGroup
		{
			get { return this.getValue( strUpGroupXPath ); }
			set { this.setValue( strUpGroupXPath, value ); }
		}
		public string strAuthorListUpUser
		{
			get { return this.getValue( strUpUserXPath ); }
			set { this.setValue( strUpUserXPath, value ); }
		}
		public string strAuthorListDownGroup
		{
			get { return this.getValue( strDownGroupXPath ); }
			set { this.setValue( strDownGroupXPath, value ); }
		}
		public string strAuthorListDownUser
		{
			get { return this.getValue( strDownUserXPath ); }
			set { this.setValue( strDownUserXPath, value ); }
		}
		/// <summary>
		/// Backing list shared by the getter and setter; after a set it is the caller's own
		/// ArrayList, so the next get clears and refills that caller's list.
		/// </summary>
		private ArrayList _arrAuthorIDList = new ArrayList();
		public ArrayList arrAuthorIDList
		{
			set
			{
				_arrAuthorIDList = value;

				// The node's owner document is taken so that new elements are created in the same
				// document they are appended to.
				XmlNode xmlNode = getXmlNode( strAuthorIDListXPath );
				XmlDocument xmlDoc = xmlNode.OwnerDocument;

				// removeChild runs before any entry is appended, so the loop below is meant to be
				// the only source of this node's AuthorID children.
				removeChild( ref xmlNode );

				// Every element must be a CfgWfAuthorID, or the foreach cast throws
				// InvalidCastException; an empty list yields an AuthorIDList with no entries.
				foreach( CfgWfAuthorID cfgAuthorID in _arrAuthorIDList )
				{
					// Each entry becomes one AuthorID element with Id, Priority and
					// TransferToDevice children, in that order; the getter matches them by name,
					// so their order does not matter on read.
					XmlElement fileNode = xmlDoc.CreateElement( strTagAuthorID );
					xmlNode.AppendChild( fileNode );

					XmlElement folderIdNode = xmlDoc.CreateElement( strTagId );
					folderIdNode.InnerText = cfgAuthorID.strId;
					fileNode.AppendChild( folderIdNode );

					XmlElement priorityNode = xmlDoc.CreateElement( strTagPriority );
					priorityNode.InnerText = cfgAuthorID.uiPriority.ToString();
					fileNode.AppendChild( priorityNode );

					XmlElement transferToDeviceNode = xmlDoc.CreateElement( strTagTransferToDevice );
					transferToDeviceNode.InnerText = cfgAuthorID.uiTransferToDevice.ToString();
					fileNode.AppendChild( transferToDeviceNode );
				}
				setXmlNode( strAuthorIDListXPath, xmlNode );
			}
			get
			{
				// ClearList
				_arrAuthorIDList.Clear();

				XmlNodeList authorIDNodeList = getXmlNodes( strAuthorIDXPath );
				foreach ( XmlNode fileNode in authorIDNodeList )
				{
					CfgWfAuthorID cfgAuthorID = new CfgWfAuthorID();

					// Children are matched by exact, case-sensitive name; unknown ones are
					// skipped, and a missing child leaves its default: a null id and zero for the
					// numbers.
					XmlNodeList fileProperties = fileNode.ChildNodes;
					foreach( XmlNode fileProperty in fileProperties )
					{
						if( String.Compare( fileProperty.Name, strTagId) == 0 )
						{
							cfgAuthorID.strId = fileProperty.InnerText;
						}
						else if( String.Compare( fileProperty.Name, strTagPriority ) == 0 )
						{
							uint uiPriority;
							// Text that is not a valid unsigned integer, such as "abc" or "-1",
							// falls back to (uint)int.MaxValue, which is 2147483647.
							if( !uint.TryParse( fileProperty.InnerText, out uiPriority ) )
							{
								uiPriority = (uint)int.MaxValue;
							}
							cfgAuthorID.uiPriority = uiPriority;
						}
						else if( String.Compare( fileProperty.Name, strTagTransferToDevice) == 0 )
						{
							uint uiTransferToDevice;
							// Same fallback as Priority: unparsable text becomes 2147483647.
							if( !uint.TryParse( fileProperty.InnerText, out uiTransferToDevice ) )
							{
								uiTransferToDevice = (uint)int.MaxValue;
							}
							cfgAuthorID.uiTransferToDevice = uiTransferToDevice;
						}
					}
					_arrAuthorIDList.Add( cfgAuthorID );
				}
				return _arrAuthorIDList;
			}
		}

		protected override Hashtable GetApplyItems()
		{
			// Only the five *Group properties are paired with a key; the *User properties and the
			// ID list have no entry in this table.
			Hashtable htApplyMastarItemMapping = new Hashtable();
			htApplyMastarItemMapping.Add( "strAuthorListAddGroup", "chkAdd" );
			htApplyMastarItemMapping.Add( "strAuthorListModifyGroup", "chkModify" );
			htApplyMastarItemMapping.Add( "strAuthorListRemoveGroup", "chkRemove" );
			htApplyMastarItemMapping.Add( "strAuthorListUpGroup", "chkUp" );
			htApplyMastarItemMapping.Add( "strAuthorListDownGroup", "chkDown" );
			return htApplyMastarItemMapping;
		}

		public override bool ApplyMerge(CfgElementBase oSrc, Hashtable masterKey)
		{
			// The author list is merged by OptionMergeList under "lvwAuthor" before the base merge
			// handles the other items; true is returned in every case.
			OptionMergeList.ExecList( "lvwAuthor", this, oSrc, masterKey);
			base.ApplyMerge( oSrc, masterKey );
			return true;
		}
	}

	/// <summary>
	/// Plain holder for one AuthorID entry, filled and read by CfgWfAuthor.arrAuthorIDList.
	/// </summary>
	public class CfgWfAuthorID
	{
		private string _strId;
		private UInt32 _uiPriority;
		private UInt32 _uiTransferToDevice;

		public string strId
		{
			get { return _strId; }
			set { _strId = value; }
		}
		public UInt32 uiPriority
		{
			get { return _uiPriority; }
			set { _uiPriority = value; }
		}
		public UInt32 uiTransferToDevice
		{
			get { return _uiTransferToDevice; }
			set { _uiTransferToDevice = value; }
		}
	}
}

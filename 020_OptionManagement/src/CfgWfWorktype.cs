/*
 * Maps the Worktype section of a configuration XmlDocument onto properties. Ten string properties
 * read and write the group and fixed attributes of the Add, Modify, Remove, Up and Down elements
 * under WorktypeList. arrWorktypeIDList turns each WorktypeID element and its OptionItem children
 * into CfgWfWorktypeID and CfgWfOptionItem objects on get, and rebuilds those elements from such
 * objects on set. Every access goes through the CfgElementBase helpers against the document given
 * to the constructor, so values are read from the XML each time. ApplyMerge runs
 * OptionMergeList.ExecList for the worktype ID list before handing the remaining work to the base
 * merge.
 */
using System;
using System.Xml;
using System.Collections;

namespace OptionManagement
{
	/// <summary>
	/// 	CfgWfWorktype の概要の説明です。
	/// </summary>
	public class CfgWfWorktype : CfgElementBase
	{
		/// <summary>
		/// Each list operation has one XPath for its group attribute and one for its fixed
		/// attribute; only the group paths appear in GetApplyItems, through their property names.
		/// </summary>
		private const string strAddGroupXPath 
			= "Worktype/WorktypeList/Add/@group";
		private const string strAddUserXPath 
			= "Worktype/WorktypeList/Add/@fixed";
		private const string strModifyGroupXPath 
			= "Worktype/WorktypeList/Modify/@group";
		private const string strModifyUserXPath 
			= "Worktype/WorktypeList/Modify/@fixed";
		private const string strRemoveGroupXPath 
			= "Worktype/WorktypeList/Remove/@group";
		private const string strRemoveUserXPath 
			= "Worktype/WorktypeList/Remove/@fixed";
		private const string strUpGroupXPath 
			= "Worktype/WorktypeList/Up/@group";
		private const string strUpUserXPath 
			= "Worktype/WorktypeList/Up/@fixed";
		private const string strDownGroupXPath 
			= "Worktype/WorktypeList/Down/@group";
		private const string strDownUserXPath 
			= "Worktype/WorktypeList/Down/@fixed";
		/// <summary>
		/// The setter rebuilds the children of this container element, while the getter walks the
		/// WorktypeID elements below it through strWorktypeIDXPath.
		/// </summary>
		private const string strWorktypeIDListXPath
			= "Worktype/WorktypeList/WorktypeIDList";
		private const string strWorktypeIDXPath
			= "Worktype/WorktypeList/WorktypeIDList/WorktypeID";
		private const string strOptionItemListXPath
			="Worktype/WorktypeList/WorktypeIDList/WorktypeID/OptionItemList/";
		private const string strOptionItemXPath
			= "Worktype/WorktypeList/WorktypeIDList/WorktypeID/OptionItemList/OptionItem";
		//Select用
		private const string strOptionItemSelectXPath
			= "WorktypeID/OptionItemList/OptionItem";

		/// <summary>
		/// The getter matches child elements against these names and the setter creates elements
		/// with them; string.Compare is case-sensitive here, so an element with different casing is
		/// skipped.
		/// </summary>
		private const string strTagWorktypeID
			="WorktypeID";
		private const string strTagId
			="Id";
		private const string strTagBarcode
			="Barcode";
		private const string strTagDescription
			="Description";
		private const string strTagOptionItemList
			="OptionItemList";
		private const string strTransferToDevice
			="TransferToDevice";
		private const string strTagOptionItem
			="OptionItem";
		private const string strTagEnable
			="Enable";
		private const string strTagLabel
			="Label";
		private const string strTagDefault
			="Default";
		private const string strTagInitDisplay
			="InitDisplay";
		private const string strTagScanStart
			="ScanStart";
		private const string strTagScanEnd
			="ScanEnd";
		private const string strValueInputLastTime
			="ValueInputLastTime";

		/// <summary>
		/// Backing list for arrWorktypeIDList. The getter clears and refills this same instance,
		/// and the setter replaces it with the caller's list, so every get empties and rebuilds any
		/// list a caller still holds, including one passed to the setter.
		/// </summary>
		private ArrayList _arrWorktypeIDList=new ArrayList();
		
		#region Properties
		/// <summary>
		/// The lock properties hold nothing themselves: get and set pass their XPath to the base
		/// class's getValue and setValue, and the other nine follow the same pattern.
		/// </summary>
		public string strWorktypeListAddGroup 
		{
			get { return(getValue(strAddGroupXPath)); }
			set { setValue(strAddGroupXPath, value); }
		}

		public string strWorktypeListAddUser 
		{
			get { return(getValue(strAddUserXPath)); }
			set { setValue(strAddUserXPath, value); }
		}

		public string strWorktypeListModifyGroup 
		{
			get { return(getValue(strModifyGroupXPath)); }
			set { setValue(strModifyGroupXPath, value); }
		}

		public string strWorktypeListModifyUser 
		{
			get { return(getValue(strModifyUserXPath)); }
			set { setValue(strModifyUserXPath, value); }
		}

		public string strWorktypeListRemoveGroup 
		{
			get { return(getValue(strRemoveGroupXPath)); }
			set { setValue(strRemoveGroupXPath, value); }
		}

		public string strWorktypeListRemoveUser 
		{
			get { return(getValue(strRemoveUserXPath)); }
			set { setValue(strRemoveUserXPath, value); }
		}

		public string strWorktypeListUpGroup 
		{
			get { return(getValue(strUpGroupXPath)); }
			set { setValue(strUpGroupXPath, value); }
		}

		public string strWorktypeListUpUser 
		{
			get { return(getValue(strUpUserXPath)); }
			set { setValue(strUpUserXPath, value); }
		}

		public string strWorktypeListDownGroup 
		{
			get { return(getValue(strDownGroupXPath)); }
			set { setValue(strDownGroupXPath, value); }
		}

		public string strWorktypeListDownUser 
		{
			get { return(getValue(strDownUserXPath)); }
			set { setValue(strDownUserXPath, value); }
		}

		/// <summary>
		/// The getter rebuilds the list from the XML on every call, making one CfgWfWorktypeID per
		/// WorktypeID element. Fields are filled by child element name in any order, unknown
		/// children are ignored, and missing ones keep their defaults (null strings, 0 for
		/// numbers). Changes made to the returned objects reach the document only when a list is
		/// assigned back through the setter.
		/// </summary>
		public ArrayList arrWorktypeIDList
		{
			get
			{
				_arrWorktypeIDList.Clear();
				XmlNodeList xmlWorktypeIDList=getXmlNodes(strWorktypeIDXPath);
				foreach(XmlNode xmlWorktypeIDNode in xmlWorktypeIDList)
				{
					CfgWfWorktypeID cfgWorktypeID=new CfgWfWorktypeID();
					XmlNodeList xmlWorktypeIDChildNodes= xmlWorktypeIDNode.ChildNodes;
					foreach(XmlNode xmlWorktypeIDChildNode in xmlWorktypeIDChildNodes)
					{
						if(string.Compare(xmlWorktypeIDChildNode.Name,strTagId)==0)
						{
							cfgWorktypeID.strId=xmlWorktypeIDChildNode.InnerText;
						}
						else if(string.Compare(xmlWorktypeIDChildNode.Name,strTagBarcode)==0)
						{
							uint uiValue;
							// Barcode, TransferToDevice and the numeric OptionItem fields fall
							// back to Int32.MaxValue when the text is not a valid uint. For
							// example, an empty or non-numeric value, or "-1", becomes 2147483647.
							// The setter writes that number back, and the getter then reads it as
							// a valid value.
							if(!uint.TryParse(xmlWorktypeIDChildNode.InnerText, out uiValue))
							{
								uiValue = Int32.MaxValue;
							}
							cfgWorktypeID.uiBarcode = uiValue;
						}
						else if(string.Compare(xmlWorktypeIDChildNode.Name,strTagDescription)==0)
						{
							cfgWorktypeID.strDescription=xmlWorktypeIDChildNode.InnerText;
						}
						else if(string.Compare(xmlWorktypeIDChildNode.Name,strTransferToDevice)==0)
						{
							uint uiValue;
							if(!uint.TryParse(xmlWorktypeIDChildNode.InnerText, out uiValue))
							{
								uiValue = Int32.MaxValue;
							}
							cfgWorktypeID.uiTransferToDevice = uiValue;
						}
						else if(string.Compare(xmlWorktypeIDChildNode.Name,strTagOptionItemList)==0)
						{
							// The WorktypeID element is copied into a standalone XmlDocument, so
							// strOptionItemSelectXPath, evaluated from that document's root,
							// selects only this worktype's OptionItem elements and not those of
							// every worktype.
							XmlDocument xmlWorktypeIDDoc=new XmlDocument();
							xmlWorktypeIDDoc.LoadXml(xmlWorktypeIDNode.OuterXml);
							xmlWorktypeIDDoc.SelectNodes(strOptionItemXPath);
							// The selection covers every OptionItemList inside the copy, so this
							// branch must run only once per WorktypeID; a second OptionItemList
							// element would run it again and add each item twice.
							XmlNodeList xmlOptionItemList=xmlWorktypeIDDoc.SelectNodes(strOptionItemSelectXPath);
							{
								foreach(XmlNode xmlOptionItemNode in xmlOptionItemList)
								{
									CfgWfOptionItem cfgOptionItem=new CfgWfOptionItem();
									XmlNodeList xmlOptionItemChildNodes=xmlOptionItemNode.ChildNodes;
									foreach(XmlNode xmlOptionItemChildNode in xmlOptionItemChildNodes)
									{
										// Enable, InitDisplay, ScanStart and ScanEnd are parsed as
										// uint with the same fallback, while Label, Default and
										// ValueInputLastTime are kept as raw text.
										if(string.Compare(xmlOptionItemChildNode.Name,strTagEnable)==0)
										{
											uint uiValue;
											if(!uint.TryParse(xmlOptionItemChildNode.InnerText, out uiValue))
											{
												uiValue = Int32.MaxValue;
											}
											cfgOptionItem.uiEnable = uiValue;
										}
										else if(string.Compare(xmlOptionItemChildNode.Name,strTagLabel)==0)
										{
											cfgOptionItem.strLabel=xmlOptionItemChildNode.InnerText;
										}
										else if(string.Compare(xmlOptionItemChildNode.Name,strTagDefault)==0)
										{
											cfgOptionItem.strDefault=xmlOptionItemChildNode.InnerText;
										}
										else if(string.Compare(xmlOptionItemChildNode.Name,strValueInputLastTime)==0)
										{
											cfgOptionItem.strValueInputLastTime=xmlOptionItemChildNode.InnerText;
										}
										else if(string.Compare(xmlOptionItemChildNode.Name,strTagInitDisplay)==0)
										{
											uint uiValue;
											if(!uint.TryParse(xmlOptionItemChildNode.InnerText, out uiValue))
											{
												uiValue = Int32.MaxValue;
											}
											cfgOptionItem.uiInitDisplay = uiValue;
										}
										else if(string.Compare(xmlOptionItemChildNode.Name,strTagScanStart)==0)
										{
											uint uiValue;
											if(!uint.TryParse(xmlOptionItemChildNode.InnerText, out uiValue))
											{
												uiValue = Int32.MaxValue;
											}
											cfgOptionItem.uiScanStart = uiValue;
										}
										else if(string.Compare(xmlOptionItemChildNode.Name,strTagScanEnd)==0)
										{
											uint uiValue;
											if(!uint.TryParse(xmlOptionItemChildNode.InnerText, out uiValue))
											{
												uiValue = Int32.MaxValue;
											}
											cfgOptionItem.uiScanEnd = uiValue;
										}
									}
									cfgWorktypeID.arrOptionItemList.Add(cfgOptionItem);
								}				
							}
						}
					}
					_arrWorktypeIDList.Add(cfgWorktypeID);
				}
				return _arrWorktypeIDList;
			}

			set
			{
				// The setter stores the given list as the backing field, replaces the
				// WorktypeIDList contents with newly built elements, and writes the container back
				// with setXmlNode. Every item must be a CfgWfWorktypeID, and every entry in its
				// option list a CfgWfOptionItem, or the foreach casts throw InvalidCastException.
				_arrWorktypeIDList = value;
				XmlNode parent=getXmlNode(strWorktypeIDListXPath);
				// New elements must be created by the document that owns parent, because
				// XmlNode.AppendChild rejects nodes created by another document.
				XmlDocument oXmlDocment=parent.OwnerDocument;

				removeChild(ref parent);
				foreach(CfgWfWorktypeID cfgWorktypeID in _arrWorktypeIDList)
				{
					// Children are always written in a fixed order: Id, Barcode, Description,
					// TransferToDevice, OptionItemList. Each OptionItem is written as Enable,
					// Label, Default, ValueInputLastTime, InitDisplay, ScanStart, ScanEnd,
					// whatever order the getter read them in.
					XmlElement	newTagWorktypeID = oXmlDocment.CreateElement(strTagWorktypeID);	
					parent.AppendChild(newTagWorktypeID);
				
					XmlElement	newTagId = oXmlDocment.CreateElement(strTagId);	
					newTagId.InnerText=cfgWorktypeID.strId;
					newTagWorktypeID.AppendChild(newTagId);
				
					XmlElement	newTagBarcode = oXmlDocment.CreateElement(strTagBarcode);	
					newTagBarcode.InnerText=cfgWorktypeID.uiBarcode.ToString();
					newTagWorktypeID.AppendChild(newTagBarcode);
				
					XmlElement	newTagDescription = oXmlDocment.CreateElement(strTagDescription);
					newTagDescription.InnerText=cfgWorktypeID.strDescription;
					newTagWorktypeID.AppendChild(newTagDescription);

					XmlElement newElementTransferToDevice=oXmlDocment.CreateElement(strTransferToDevice);
					newElementTransferToDevice.InnerText=cfgWorktypeID.uiTransferToDevice.ToString();
					newTagWorktypeID.AppendChild(newElementTransferToDevice);


					XmlElement	newTagOptionItemList = oXmlDocment.CreateElement(strTagOptionItemList);	
					newTagWorktypeID.AppendChild(newTagOptionItemList);
					foreach(CfgWfOptionItem cfgOptionItem in cfgWorktypeID.arrOptionItemList)
					{
						XmlElement	newTagOptionItem = oXmlDocment.CreateElement(strTagOptionItem);	
						newTagOptionItemList.AppendChild(newTagOptionItem);

						XmlElement	newTagEnable = oXmlDocment.CreateElement(strTagEnable);
						newTagEnable.InnerText=cfgOptionItem.uiEnable.ToString();
						newTagOptionItem.AppendChild(newTagEnable);

						XmlElement	newTagLabel = oXmlDocment.CreateElement(strTagLabel);
						newTagLabel.InnerText=cfgOptionItem.strLabel;
						newTagOptionItem.AppendChild(newTagLabel);

						XmlElement	newTagDefault = oXmlDocment.CreateElement(strTagDefault);
						newTagDefault.InnerText=cfgOptionItem.strDefault;
						newTagOptionItem.AppendChild(newTagDefault);

						XmlElement	newTagValueInputLastTime = oXmlDocment.CreateElement(strValueInputLastTime);
						newTagValueInputLastTime.InnerText=cfgOptionItem.strValueInputLastTime;
						newTagOptionItem.AppendChild(newTagValueInputLastTime);

						XmlElement	newTagInitDisplay = oXmlDocment.CreateElement(strTagInitDisplay);
						newTagInitDisplay.InnerText=cfgOptionItem.uiInitDisplay.ToString();
						newTagOptionItem.AppendChild(newTagInitDisplay);

						XmlElement	newTagScanStart = oXmlDocment.CreateElement(strTagScanStart);
						newTagScanStart.InnerText=cfgOptionItem.uiScanStart.ToString();
						newTagOptionItem.AppendChild(newTagScanStart);

						XmlElement	newTagScanEnd = oXmlDocment.CreateElement(strTagScanEnd);
						newTagScanEnd.InnerText=cfgOptionItem.uiScanEnd.ToString();
						newTagOptionItem.AppendChild(newTagScanEnd);
					}
				}
				setXmlNode(strWorktypeIDListXPath, parent);
			}
		}
		#endregion

		#region Constructor
		/// <summary>
		/// This constructor only passes xmlDoc on to the base; every property later works on that
		/// document.
		/// </summary>
		public CfgWfWorktype(XmlDocument xmlDoc) : base(xmlDoc)
		{
		}

		#endregion

		#region Overrides
		/// <summary>
		/// Returns a new table on each call that pairs the five group-lock property names with
		/// fixed string keys; the fixed (user) properties have no entry. Hashtable.Add throws on a
		/// duplicate key, so each property name can appear only once.
		/// </summary>
		protected override Hashtable GetApplyItems()
		{
			Hashtable result = new Hashtable();
			result.Add("strWorktypeListAddGroup", "chkLockAdd");
			result.Add("strWorktypeListModifyGroup", "chkLockModify");
			result.Add("strWorktypeListRemoveGroup", "chkLockRemove");
			result.Add("strWorktypeListUpGroup", "chkLockUp");
			result.Add("strWorktypeListDownGroup", "chkLockDown");

			return result;
		}
		/// <summary>
		/// OptionMergeList.ExecList handles the worktype ID list first, under the key
		/// "lvwWorktypeID", and this method returns the base merge's result.
		/// </summary>
		public override bool ApplyMerge(CfgElementBase oSrc, Hashtable masterKey)
		{
			// WORKTYPE IDリスト
			OptionMergeList.ExecList("lvwWorktypeID", this, oSrc, masterKey);
			// その他
			return base.ApplyMerge(oSrc, masterKey);
		}
		#endregion

	}
}

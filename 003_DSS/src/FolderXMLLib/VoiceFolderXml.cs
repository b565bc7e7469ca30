/*
 * Stores voice items in VoiceFolder.xml inside the folder they describe, or in VoiceEFolder.xml
 * for the derived class. Besides the item elements, item_list holds a dictation_file_path element
 * with the folder's resolved path; it is written at creation and refreshed by UpdateFilePath.
 * Reading sets each item's FolderPath to the XML file's own directory, and adding an item inserts
 * it in file-name order.
 */
using System;
using System.Xml;
using System.IO;

namespace DSS.FolderXMLLib
{
	/// <summary>
	/// VoiceFolder.xml control
	/// </summary>
	internal class VoiceFolderXml : FolderXml<VoiceFolderItem>
	{
		#region constant variable

		protected const string xnameGuid = "guid";
		protected const string xnameStatus = "status";

		protected const string xnameDictationFilePath = "dictation_file_path";
		protected const string xnameDictationFileName = "dictation_file_name";
		protected const string xnameLinkFileName = "document_file_name";
		protected const string xnameLinkFilePath = "document_file_path";
		protected const string xnameArchiveDate = "archive";

		#endregion

		/// <summary>
		/// The file name is fixed, and the folder's trailing separators are trimmed so that exactly
		/// one separator precedes it. An empty folder leaves xmlPath empty, so nothing is read or
		/// saved.
		/// </summary>
		public VoiceFolderXml(string folderPath)
		{
			if (!string.IsNullOrEmpty(folderPath))
			{
				this.xmlPath = folderPath.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar + "VoiceFolder.xml";
			}
			this.xmlComment = "DssPlayer VoiceFolderXml";
		}

		/// <summary>
		/// Rewrites the stored dictation folder with the resolved directory of the XML file.
		/// Returns true when no file exists, since there is nothing to update, and false when the
		/// file has no item_list or dictation_file_path element.
		/// </summary>
		public virtual bool UpdateFilePath()
		{
			if (!this.IsExist) return true;

			bool updated = false;
			lock (lockXml)
			{
				try
				{
					xmlDoc.Load(xmlPath);
					XmlNode xlist = xmlDoc.SelectSingleNode(xpathItemList);
					if (xlist == null) return false; // no "item_list" element in XML

					XmlNode xoption = xlist.SelectSingleNode(xnameDictationFilePath);
					if (xoption != null)
					{
						xoption.InnerText = this.GetActualFolderPath(Path.GetDirectoryName(xmlPath));
						updated = this.SaveXML(xmlDoc, xmlPath);
					}
				}
				catch (Exception)
				{
				}
			}

			return updated;
		}

		#region protected override method

		protected override VoiceFolderItem NodeToItem(XmlNode node)
		{
			if (node == null) return null;

			VoiceFolderItem item = null;

			try
			{
				// Only item elements become items; dictation_file_path and other children give
				// null, so lookups and lists skip them.
				if (node.Name.ToLower() == xnameItem.ToLower())
				{
					VoiceFolderItem voiceItem = new VoiceFolderItem();
					// FolderPath comes from the location of the XML file, not from the stored
					// dictation_file_path.
					voiceItem.FolderPath = Path.GetDirectoryName(xmlPath);
					voiceItem.GUID = this.GetNodeGuid(node, xnameGuid);
					voiceItem.FileName = this.GetNodeText(node, xnameDictationFileName);
					voiceItem.Status = this.GetNodeStatus(node, xnameStatus);
					voiceItem.LinkFilePath = this.GetNodeFilePath(node, xnameLinkFilePath, xnameLinkFileName);
					voiceItem.ArchiveDate = this.GetNodeTime(node, xnameArchiveDate);

					item = voiceItem;
				}
			}
			catch (Exception)
			{
			}

			return item;
		}

		protected override XmlNode ItemToNode(VoiceFolderItem item)
		{
			if (item == null) return null;

			XmlNode node = null;

			try
			{
				XmlElement xnode = xmlDoc.CreateElement(xnameItem);
				if (xnode != null)
				{
					// GUID, file name and status are required. Failures in the optional link path
					// and archive date are ignored, and those elements are left out when the path
					// is empty or the date is MinValue.
					bool error = false;
					error |= !this.AppendGuidNode(xnode, xnameGuid, item.GUID);
					error |= !this.AppendTextNode(xnode, xnameDictationFileName, item.FileName);
					error |= !this.AppendStatusNode(xnode, xnameStatus, item.Status);
					if (!string.IsNullOrEmpty(item.LinkFilePath))
					{
						this.AppendFilePathNode(xnode, xnameLinkFilePath, xnameLinkFileName, item.LinkFilePath);
					}
					if (item.ArchiveDate != DateTime.MinValue)
					{
						this.AppendTimeNode(xnode, xnameArchiveDate, item.ArchiveDate);
					}
					if (!error)
					{
						node = xnode;
					}
				}
			}
			catch (Exception)
			{
			}

			return node;
		}

		/// <summary>
		/// Inserts the node before the first existing item whose file name is not less than the new
		/// one, so an ascending list stays sorted: with a and c present, b goes before c. Non-item
		/// children are passed over, and if no such item exists the node is appended. If the new
		/// node does not convert, null is returned and SetItem does not save.
		/// </summary>
		protected override XmlNode AddItemNode(XmlNode listNode, XmlNode itemNode)
		{
			if (listNode == null || itemNode == null) return null;

			XmlNode appended = null;

			try
			{
				VoiceFolderItem litem = this.NodeToItem(itemNode);

				if (listNode.ChildNodes != null && litem != null)
				{
					int count = listNode.ChildNodes.Count;
					for (int i = 0; i < count; i++)
					{
						XmlNode lnode = listNode.ChildNodes.Item(i);
						if (lnode != null)
						{
							VoiceFolderItem llitem = this.NodeToItem(lnode);
							if (llitem != null)
							{
								int compared = llitem.FileName.CompareTo(litem.FileName);
								if (compared >= 0)
								{
									appended = listNode.InsertBefore(itemNode, lnode);
									break;
								}
							}
						}
					}

					if (appended == null)
					{
						appended = listNode.AppendChild(itemNode);
					}
				}
			}
			catch (Exception)
			{
			}

			return appended;
		}

		/// <summary>
		/// Unlike the base version, also puts a dictation_file_path element inside item_list,
		/// holding the resolved folder of the XML file.
		/// </summary>
		protected override bool AddDefaultNode(XmlNode rootNode)
		{
			bool added = false;

			try
			{
				if (rootNode != null)
				{
					XmlElement xml_list = xmlDoc.CreateElement(xnameItemList);
					rootNode.AppendChild(xml_list);

					XmlElement xml_op = xmlDoc.CreateElement(xnameDictationFilePath);
					xml_op.InnerText = this.GetActualFolderPath(Path.GetDirectoryName(this.xmlPath));
					xml_list.AppendChild(xml_op);

					added = true;
				}
			}
			catch (Exception)
			{
			}

			return added;
		}

		#endregion
	}

	/// <summary>
	/// VoiceEFolder.xml control
	/// </summary>
	internal class VoiceEFolderXml : VoiceFolderXml
	{
		/// <summary>
		/// The base constructor first sets the VoiceFolder.xml path and its comment; both are then
		/// replaced here, so only the VoiceEFolder.xml file is used.
		/// </summary>
		public VoiceEFolderXml(string folderPath)
			: base(folderPath)
		{
			if (!string.IsNullOrEmpty(folderPath))
			{
				this.xmlPath = folderPath.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar + "VoiceEFolder.xml";
			}
			this.xmlComment = "DssPlayer Voice Encryption FolderXML";
		}
	}
}

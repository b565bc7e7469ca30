/*
 * Persists a list of items in an XML settings file laid out as root, then item_list, then one item
 * element per entry, and converts those elements to typed objects and back. FolderXml<T> rereads
 * the file into its one shared XmlDocument at the start of each read or write. It changes that
 * document under a per-instance lock and writes the whole document back through SaveXML.
 * Subclasses supply the conversion through NodeToItem and ItemToNode, so the base class alone
 * stores no items. Lookup, matching and sorting work only when T is a FolderItem, keyed by its
 * file name. Errors are caught and reported as false, empty or default results.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.IO;

namespace DSS.FolderXMLLib
{
	/// <summary>
	/// Common data of one stored entry: its GUID and the folder and file name that locate it. The
	/// string setters turn null into an empty string, so FileName and FolderPath are never null,
	/// which the case-insensitive name matching relies on.
	/// </summary>
	internal class FolderItem
	{
		#region public property

		public string GUIDString
		{
			// Guid.ToByteArray stores the first three groups little-endian, so bytes 3 to 0, 5 to
			// 4 and 7 to 6 are reversed here to give the usual 8-4-4-4-12 text without braces,
			// built by the same code as in AppendGuidNode.
			get
			{
				byte[] data = guid.ToByteArray();
				string guidString = string.Empty;

				// make GUID string
				if (data.Length == 16)
				{
					guidString = string.Format("{0}{1}{2}{3}-{4}{5}-{6}{7}-{8}{9}-{10}{11}{12}{13}{14}{15}",
						data[3].ToString("X2"), data[2].ToString("X2"), data[1].ToString("X2"), data[0].ToString("X2"),
						data[5].ToString("X2"), data[4].ToString("X2"), data[7].ToString("x2"), data[6].ToString("x2"),
						data[8].ToString("X2"), data[9].ToString("X2"), data[10].ToString("X2"), data[11].ToString("X2"),
						data[12].ToString("X2"), data[13].ToString("X2"), data[14].ToString("X2"), data[15].ToString("X2"));
				}

				return guidString;
			}
		}

		public Guid GUID
		{
			get { return guid; }
			set { guid = value; }
		}

		public string FileName
		{
			get { return fileName; }
			set { fileName = (value != null) ? value : string.Empty; }
		}

		public string FolderPath
		{
			get { return folderPath; }
			set { folderPath = (value != null) ? value : string.Empty; }
		}

		public string FilePath
		{
			get
			{
				string path = string.Empty;
				// If Path.Combine throws, for example on characters not allowed in a path, the
				// catch leaves the result as an empty string.
				try
				{
					path = Path.Combine(folderPath, fileName);
				}
				catch (Exception)
				{
				}

				return path;
			}
		}

		#endregion
		#region protected variable

		protected Guid guid = Guid.Empty;
		protected string fileName = string.Empty;
		protected string folderPath = string.Empty;

		#endregion
	}

	/// <summary>
	/// work with xml(setting file)
	/// </summary>
	internal class FolderXml<T>
	{
		#region constant variable

		/// <summary>
		/// Element names of the file layout; xpathItemList must match the root and item_list names
		/// for any lookup to find the list.
		/// </summary>
		protected const string xnameRoot = "root";
		protected const string xnameItemList = "item_list";
		protected const string xnameItem = "item";
		protected const string xpathItemList = "/root/item_list";

		/// <summary>
		/// Number of attempts SaveXML makes to open the output file.
		/// </summary>
		protected const int maxRetry = 3;

		#endregion
		#region protected variable

		/// <summary>
		/// Shared by all methods and reloaded from disk before each use, so it mirrors the file
		/// only while the lock is held; CreateNew replaces this instance with a new document.
		/// </summary>
		protected XmlDocument xmlDoc = new XmlDocument();
		protected string xmlPath = string.Empty;
		/// <summary>
		/// Written as an XML comment right after the declaration when a file is created.
		/// </summary>
		protected string xmlComment = "DssPlayer FolderXml";

		/// <summary>
		/// Serializes use of xmlDoc and the file within this instance only; the lock does not
		/// extend to other instances using the same path.
		/// </summary>
		protected object lockXml = new object();

		#endregion

		#region construct

		public FolderXml()
		{ }
		/// <summary>
		/// Null or empty arguments keep the defaults, so an instance built without a path reports
		/// IsExist as false and cannot save.
		/// </summary>
		public FolderXml(string path, string comment)
		{
			if (!string.IsNullOrEmpty(path))
			{
				xmlPath = path;
			}
			if (!string.IsNullOrEmpty(comment))
			{
				xmlComment = comment;
			}
		}

		#endregion
		#region public method

		/// <summary>
		/// Builds a fresh document with the declaration, the comment and the root, then overwrites
		/// the file, discarding any earlier content in memory or on disk.
		/// </summary>
		public virtual bool CreateNew()
		{
			bool created = false;

			lock (lockXml)
			{
				try
				{
					// create xml structure
					xmlDoc = new XmlDocument();
					XmlDeclaration xml_dcl = xmlDoc.CreateXmlDeclaration("1.0", null, null);
					xmlDoc.AppendChild(xml_dcl);
					XmlComment xml_comm = xmlDoc.CreateComment(xmlComment);
					xmlDoc.AppendChild(xml_comm);
					XmlElement xml_root = xmlDoc.CreateElement(xnameRoot);
					xmlDoc.AppendChild(xml_root);

					// AddDefaultNode is virtual, so subclasses decide what the new root holds; it
					// runs before the save so the written file already contains item_list.
					AddDefaultNode(xml_root); // add default node to "root" element

					created = SaveXML(this.xmlDoc, this.xmlPath);
				}
				catch (Exception)
				{
				}
			}

			return created;
		}

		/// <summary>
		/// Also reports success when no file existed; only an exception from File.Delete gives
		/// false.
		/// </summary>
		public virtual bool Delete()
		{
			bool deleted = false;

			lock (lockXml)
			{
				try
				{
					if (File.Exists(xmlPath))
					{
						File.Delete(xmlPath);
					}
					deleted = true;
				}
				catch (Exception)
				{
				}
			}

			return deleted;
		}

		/// <summary>
		/// Names are matched by lowering both sides, and the first match wins; Items rereads the
		/// file, so the result reflects what is on disk.
		/// </summary>
		public virtual T GetItem(string filename)
		{
			if (string.IsNullOrEmpty(filename)) return default(T);

			T[] items = this.Items;

			// all of T items must be Item
			if (items.Length == 0 || !(((items[0] as object) is FolderItem)))
			{
				return default(T);
			}

			// find item
			T item = default(T);
			filename = filename.ToLower();
			for (int i = 0; i < items.Length; i++)
			{
				FolderItem fitem = (items[i] as object) as FolderItem;
				if (fitem != null && fitem.FileName != null)
				{
					if (fitem.FileName.ToLower() == filename)
					{
						item = items[i];
						break;
					}
				}
			}

			return item;
		}

		/// <summary>
		/// Insert or replace keyed on file name: reload the file, look for an item node with the
		/// same name ignoring case, replace it or add a new one, then save.
		/// </summary>
		public virtual bool SetItem(T item)
		{
			if ((item as object) == null) return false;

			// if XML is not exist, create
			if (!this.IsExist)
			{
				// If creation fails there is no file to update, so the call stops here.
				if (!this.CreateNew())
				{
					return false;
				}
			}

			bool setted = false;
			lock (lockXml)
			{
				try
				{
					try
					{
						// Load fills the same XmlDocument. If it fails, CreateNew overwrites the
						// file with an empty layout and swaps in a new document, dropping every
						// stored item. Monitor locks are reentrant, so CreateNew taking lockXml
						// again here does not block.
						xmlDoc.Load(xmlPath);
					}
					catch (Exception)
					{
						// XmlDocument is corrupt
						this.CreateNew();
					}

					XmlNode xlist = xmlDoc.SelectSingleNode(xpathItemList);
					if (xlist == null) return false; // no "item_list" element in XML

					// ItemToNode must run after the load or recreate above, because it builds the
					// element from the current xmlDoc, and a node from another document cannot be
					// inserted.
					XmlNode xitem = this.ItemToNode(item);
					if (xitem != null)
					{
						XmlNode fitem = this.FindNode(xlist, item); // find exist node of item
						if (fitem != null)
						{
							// found : replace node
							xitem = xlist.ReplaceChild(xitem, fitem);
						}
						else
						{
							// not found : add node
							xitem = this.AddItemNode(xlist, xitem);
						}

						// save XML
						if (xitem != null)
						{
							setted = this.SaveXML(this.xmlDoc, this.xmlPath);
						}
					}
				}
				catch (Exception)
				{
				}
			}

			return setted;
		}

		/// <summary>
		/// Replaces every item element with the given items in file-name order and keeps the other
		/// children of item_list. An empty array saves a list with no items and keeps the file,
		/// whereas DeleteItem deletes the file once its list is empty.
		/// </summary>
		public virtual bool SetItems(T[] items)
		{
			if (items == null) return false;

			bool setted = false;

			try
			{
				if (!this.IsExist)
				{
					this.CreateNew();
				}

				lock (lockXml)
				{
					try
					{
						xmlDoc.Load(xmlPath);
					}
					catch (Exception)
					{
						// XmlDocument is corrupt
						this.CreateNew();
					}

					// sort item list
					List<T> items_sort = new List<T>(items);
					// Sorting works on a copy, so the caller's array keeps its order.
					SortItemList(ref items_sort);

					// append new item nodes
					XmlNode xlist = xmlDoc.SelectSingleNode(xpathItemList);
					if (xlist != null)
					{
						// content
						this.DeleteAllItemNode(xlist); // delete all item node

						foreach(T item in items_sort)
						{
							XmlNode node = this.ItemToNode(item);
							if (node != null)
							{
								xlist.AppendChild(node);
							}
						}

						// save XML
						setted = this.SaveXML(this.xmlDoc, this.xmlPath);
					}
				}
			}
			catch (Exception)
			{
			}

			return setted;
		}

		/// <summary>
		/// Removes the item node whose file name matches, ignoring case. A missing file, no match
		/// or an error returns false.
		/// </summary>
		public virtual bool DeleteItem(T item)
		{
			if ((item as object) == null) return false;
			if (!this.IsExist) return false;

			bool deleted = false;
			lock (lockXml)
			{
				try
				{
					xmlDoc.Load(xmlPath);
					XmlNode xlist = xmlDoc.SelectSingleNode(xpathItemList);
					if (xlist == null) return false; // no "item_list" element in XML

					XmlNode xitem = this.FindNode(xlist, item);
					if (xitem != null)
					{
						if (xlist.RemoveChild(xitem) != null)
						{
							// delete file if item_list is empty
							T[] items = this.GetItemsFromNodeList(xlist.ChildNodes);
							if (items.Length > 0)
							{
								// save XML
								deleted = this.SaveXML(this.xmlDoc, this.xmlPath);
							}
							else
							{
								System.IO.File.Delete(this.xmlPath);
								deleted = true;
							}
						}
					}
				}
				catch (Exception)
				{
				}
			}

			return deleted;
		}

		#endregion
		#region public property

		/// <summary>
		/// Rereads the file on every access and returns a new array; nodes that NodeToItem rejects
		/// are left out, and any load error gives an empty array.
		/// </summary>
		public virtual T[] Items
		{
			get
			{
				if (!this.IsExist) return new T[0];

				// read XML
				T[] items = new T[0];
				lock (lockXml)
				{
					try
					{
						xmlDoc.Load(xmlPath);

						XmlNode xlist = xmlDoc.SelectSingleNode(xpathItemList);
						if (xlist != null)
						{
							// content
							if (xlist.ChildNodes != null && xlist.ChildNodes.Count > 0)
							{
								List<T> item_list = new List<T>(this.GetItemsFromNodeList(xlist.ChildNodes));
								items = item_list.ToArray();
							}
						}
					}
					catch (Exception)
					{
					}
				}

				return items;
			}
		}

		/// <summary>
		/// Checks only that a file exists at xmlPath, not that it parses; an empty path or an
		/// exception counts as missing.
		/// </summary>
		public virtual bool IsExist
		{
			get
			{
				bool exist = false;

				try
				{
					if (!string.IsNullOrEmpty(this.xmlPath))
					{
						exist = System.IO.File.Exists(this.xmlPath);
					}
				}
				catch (Exception)
				{
				}

				return exist;
			}
		}

		#endregion
		#region protected override method

		/// <summary>
		/// add default node(root)
		/// - set "item_list" child node on default after created the setting folder file
		/// </summary>
		protected virtual bool AddDefaultNode(XmlNode rootNode)
		{
			bool added = false;

			try
			{
				if (rootNode != null)
				{
					XmlElement xml_el = xmlDoc.CreateElement(xnameItemList);
					rootNode.AppendChild(xml_el);
					added = true;
				}
			}
			catch (Exception)
			{
			}

			return added;
		}

		/// <summary>
		/// Each node is converted on its own, so a node that throws is skipped without losing the
		/// others; null results are dropped.
		/// </summary>
		protected virtual T[] GetItemsFromNodeList(XmlNodeList nodeList)
		{
			if (nodeList == null) return new T[0];

			List<T> list = new List<T>();

			int count = nodeList.Count;
			for (int i = 0; i < count; i++)
			{
				try
				{
					XmlNode node = nodeList.Item(i);
					T fnode = NodeToItem(node);
					if ((fnode as object) != null)
					{
						list.Add(fnode);
					}
				}
				catch (Exception)
				{
				}
			}

			return list.ToArray();
		}

		/// <summary>
		/// The base conversions produce nothing; a subclass must override both before any item can
		/// be read or written.
		/// </summary>
		protected virtual T NodeToItem(XmlNode node)
		{
			return default(T);
		}

		protected virtual XmlNode ItemToNode(T item)
		{
			return null;
		}

		/// <summary>
		/// sort file name in ascending order
		/// </summary>
		protected virtual void SortItemList(ref List<T> itemList)
		{
			if (itemList == null || itemList.Count <= 1) return;
			if (!((itemList[0] as object) is FolderItem)) return;

			// Insertion sort: each item is placed right after the last already-placed item whose
			// name it does not precede, scanning from the end, so equal names keep their input
			// order. Example: b, a, c gives [b]; a precedes b and goes to index 0, giving [a, b];
			// c is not less than b and goes to index 2, giving [a, b, c]. CompareTo uses the
			// current culture.
			List<T> sortList = new List<T>();

			try
			{
				for (int i = 0; i < itemList.Count; i++)
				{
					FolderItem li = (itemList[i] as object) as FolderItem;

					int k = sortList.Count - 1;
					for (; k >= 0; k--)
					{
						FolderItem lp = (sortList[k] as object) as FolderItem;

						int compared = li.FileName.CompareTo(lp.FileName);
						if (compared >= 0)
						{
							sortList.Insert(k + 1, itemList[i]);
							break;
						}
					}
					if (k < 0)
					{
						sortList.Insert(0, itemList[i]);
					}
				}
			}
			catch (Exception)
			{
			}

			// If an exception stopped the sort partway, the counts differ and the caller's list is
			// left unchanged rather than cut short.
			if (itemList.Count == sortList.Count)
			{
				itemList.Clear();
				itemList.AddRange(sortList.ToArray());
			}
		}

		/// <summary>
		/// Converts each child with NodeToItem and compares file names, ignoring case; children
		/// that do not convert are passed over. Returns the first match, or null.
		/// </summary>
		protected virtual XmlNode FindNode(XmlNode listNode, T item)
		{
			if (listNode == null || (item as object) == null) return null;

			FolderItem fitem = (item as object) as FolderItem;
			XmlNode found = null;

			if (listNode.ChildNodes != null && fitem != null)
			{
				int count = listNode.ChildNodes.Count;
				for (int i = 0; i < count; i++)
				{
					XmlNode xitem = listNode.ChildNodes.Item(i);
					if (xitem != null)
					{
						FolderItem titem = (this.NodeToItem(xitem) as object) as FolderItem;
						if (titem != null)
						{
							if (titem.FileName.ToLower() == fitem.FileName.ToLower())
							{
								found = xitem;
								break;
							}
						}
					}
				}
			}

			return found;
		}

		/// <summary>
		/// Plain append at the end; subclasses may override it to keep an order.
		/// </summary>
		protected virtual XmlNode AddItemNode(XmlNode listNode, XmlNode itemNode)
		{
			if (listNode == null || itemNode == null) return null;

			return listNode.AppendChild(itemNode);
		}

		// all item node search && delete
		protected virtual void DeleteAllItemNode(XmlNode listNode)
		{
			if (listNode == null) return;

			if (listNode.ChildNodes != null && listNode.ChildNodes.Count > 0)
			{
				// Walking backwards keeps the indices of the children not yet visited valid while
				// nodes are removed.
				for (int i = listNode.ChildNodes.Count - 1; i >= 0; i--)
				{
					XmlNode node = listNode.ChildNodes[i];

					if (node.Name.ToLower() == xnameItem)
					{
						listNode.RemoveChild(node);
					}
				}
			}
		}

		protected virtual bool SaveXML(XmlDocument document, string path)
		{
			if (document == null || string.IsNullOrEmpty(path)) return false;

			XmlTextWriter xwriter = null;
			bool saved = false;
			for (int i = 0; i < maxRetry; i++)
			{
				try
				{
					string inner_xml = document.InnerXml;
					// A line break is added only when the document ends in a tag, so the file ends
					// with a newline and repeated saves of one in-memory document do not stack
					// line breaks.
					if (inner_xml[inner_xml.Length - 1] == '>')
					{
						XmlWhitespace xwhitespace = document.CreateWhitespace("\r\n");
						document.AppendChild(xwhitespace);
					}

					// Opening the writer creates or truncates the file; the output is UTF-8,
					// indented with one tab per level.
					xwriter = new XmlTextWriter(path, Encoding.UTF8);
					xwriter.Formatting = Formatting.Indented;
					xwriter.IndentChar = (char)0x0009; // TAB
					xwriter.Indentation = 1;
					document.WriteTo(xwriter);

					saved = true;
				}
				catch (Exception)
				{
				}

				// The loop stops once a writer has been opened, whether or not writing succeeded,
				// so the retries cover only failures to open the file, spaced 25 ms apart, up to
				// maxRetry times.
				if (xwriter != null) break;

				System.Threading.Thread.Sleep(25);
			}

			if (xwriter != null)
			{
				// Closing the writer flushes the written text to the file.
				xwriter.Close();
			}

			return saved;
		}


		/// <summary>
		/// Parses a status name, ignoring case and surrounding spaces: " sent " gives Sent. Empty
		/// or unknown text falls back to Downloaded.
		/// </summary>
		protected ItemStatus ToItemStatus(string text)
		{
			// default value = downloaded
			ItemStatus status = ItemStatus.Downloaded;

			if (!string.IsNullOrEmpty(text))
			{
				text = text.Trim();

				if (string.Compare(text, ItemStatus.Downloaded.ToString(), true) == 0)
				{
					status = ItemStatus.Downloaded;
				}
				else if (string.Compare(text, ItemStatus.Sending.ToString(), true) == 0)
				{
					status = ItemStatus.Sending;
				}
				else if (string.Compare(text, ItemStatus.Sent.ToString(), true) == 0)
				{
					status = ItemStatus.Sent;
				}
				else if (string.Compare(text, ItemStatus.Transcribing.ToString(), true) == 0)
				{
					status = ItemStatus.Transcribing;
				}
				else if (string.Compare(text, ItemStatus.Transcribed.ToString(), true) == 0)
				{
					status = ItemStatus.Transcribed;
				}
				else if (string.Compare(text, ItemStatus.Nolink.ToString(), true) == 0)
				{
					status = ItemStatus.Nolink;
				}
				else if (string.Compare(text, ItemStatus.Archived.ToString(), true) == 0)
				{
					status = ItemStatus.Archived;
				}
			}

			return status;
		}

		// node value get (<tag>value</tag>)

		protected string GetNodeText(XmlNode itemNode, string valueName)
		{
			string text = string.Empty;
			if (itemNode == null || string.IsNullOrEmpty(valueName)) return text;

			try
			{
				if (itemNode != null)
				{
					// valueName is evaluated as an XPath relative to itemNode, so a plain name
					// selects the first child element with that name.
					XmlNode xvalue = itemNode.SelectSingleNode(valueName);
					if (xvalue != null)
					{
						text = xvalue.InnerText.Trim();
					}
				}
			}
			catch (Exception)
			{
			}

			return text;
		}

		protected Guid GetNodeGuid(XmlNode itemNode, string valueName)
		{
			Guid guid = Guid.Empty;
			if (itemNode == null || string.IsNullOrEmpty(valueName)) return guid;

			try
			{
				if (itemNode != null)
				{
					XmlNode xvalue = itemNode.SelectSingleNode(valueName);
					if (xvalue != null)
					{
						if (!string.IsNullOrEmpty(xvalue.InnerText))
						{
							// The Guid constructor throws on malformed text, and the catch then
							// leaves Guid.Empty.
							guid = new Guid(xvalue.InnerText.Trim());
						}
					}
				}
			}
			catch (Exception)
			{
			}

			return guid;
		}

		protected DateTime GetNodeTime(XmlNode itemNode, string valueName)
		{
			DateTime date = DateTime.MinValue;
			if (itemNode == null || string.IsNullOrEmpty(valueName)) return date;

			try
			{
				if (itemNode != null)
				{
					XmlNode xvalue = itemNode.SelectSingleNode(valueName);
					if (xvalue != null)
					{
						if (!string.IsNullOrEmpty(xvalue.InnerText))
						{
							DateTime temp = DateTime.MinValue;
							// Parsing uses the current culture; text that does not parse gives
							// DateTime.MinValue, which the voice subclass treats as no date.
							if (DateTime.TryParse(xvalue.InnerText, out temp))
							{
								date = temp;
							}
						}
					}
				}
			}
			catch (Exception)
			{
			}

			return date;
		}

		protected ItemStatus GetNodeStatus(XmlNode itemNode, string valueName)
		{
			ItemStatus status = ItemStatus.Downloaded;
			if (itemNode == null || string.IsNullOrEmpty(valueName)) return status;

			try
			{
				if (itemNode != null)
				{
					XmlNode xvalue = itemNode.SelectSingleNode(valueName);
					if (xvalue != null)
					{
						if (!string.IsNullOrEmpty(xvalue.InnerText))
						{
							status = ToItemStatus(xvalue.InnerText);
						}
					}
				}
			}
			catch (Exception)
			{
			}

			return status;
		}

		protected string GetNodeFilePath(XmlNode itemNode, string folder, string file)
		{
			string path = string.Empty;
			if (itemNode == null || string.IsNullOrEmpty(folder) || string.IsNullOrEmpty(file)) return path;

			try
			{
				if (itemNode != null)
				{
					XmlNode xfolder = itemNode.SelectSingleNode(folder);
					XmlNode xfile = itemNode.SelectSingleNode(file);

					if (xfolder != null && xfile != null)
					{
						string folderPath = xfolder.InnerText.Trim();
						string fileName = xfile.InnerText.Trim();

						// Trailing separators are removed so that the join adds exactly one:
						// folder C:\docs\ and file memo.doc give C:\docs\memo.doc. If either part
						// is empty, the two are simply concatenated.
						folderPath = folderPath.TrimEnd(System.IO.Path.DirectorySeparatorChar); // remove lastest seperator

						if (string.IsNullOrEmpty(folderPath) || string.IsNullOrEmpty(fileName))
						{
							path = folderPath + fileName;
						}
						else
						{
							path = folderPath + System.IO.Path.DirectorySeparatorChar + fileName;
						}
					}
				}
			}
			catch (Exception)
			{
			}

			return path;
		}

		// node append (<tag>value</tag>)

		protected bool AppendTextNode(XmlNode itemNode, string valueName, string text)
		{
			if (itemNode == null || string.IsNullOrEmpty(valueName)) return false;

			bool appended = false;
			try
			{
				if (itemNode != null)
				{
					// The element is created from xmlDoc, so itemNode must belong to that same
					// document; otherwise AppendChild throws and false is returned.
					XmlElement xvalue = xmlDoc.CreateElement(valueName);
					if (xvalue != null)
					{
						xvalue.InnerText = (text != null) ? text.Trim() : string.Empty;
						if (itemNode.AppendChild(xvalue) != null)
						{
							appended = true;
						}
					}
				}
			}
			catch (Exception)
			{
			}

			return appended;
		}

		protected bool AppendGuidNode(XmlNode itemNode, string valueName, Guid guid)
		{
			if (itemNode == null || string.IsNullOrEmpty(valueName)) return false;

			bool appended = false;
			try
			{
				if (itemNode != null)
				{
					XmlElement xvalue = xmlDoc.CreateElement(valueName);
					if (xvalue != null)
					{
						byte[] data = guid.ToByteArray();
						string guidString = string.Empty;

						// make GUID string
						if (data.Length == 16)
						{
							// Same byte order and text as FolderItem.GUIDString, in a form
							// GetNodeGuid can read back.
							guidString = string.Format("{0}{1}{2}{3}-{4}{5}-{6}{7}-{8}{9}-{10}{11}{12}{13}{14}{15}",
								data[3].ToString("X2"), data[2].ToString("X2"), data[1].ToString("X2"), data[0].ToString("X2"),
								data[5].ToString("X2"), data[4].ToString("X2"), data[7].ToString("x2"), data[6].ToString("x2"),
								data[8].ToString("X2"), data[9].ToString("X2"), data[10].ToString("X2"), data[11].ToString("X2"),
								data[12].ToString("X2"), data[13].ToString("X2"), data[14].ToString("X2"), data[15].ToString("X2"));

							xvalue.InnerText = guidString;
							if (itemNode.AppendChild(xvalue) != null)
							{
								appended = true;
							}
						}
					}
				}
			}
			catch (Exception)
			{
			}

			return appended;
		}

		protected bool AppendTimeNode(XmlNode itemNode, string valueName, DateTime time)
		{
			if (itemNode == null || string.IsNullOrEmpty(valueName)) return false;

			bool appended = false;
			try
			{
				if (itemNode != null)
				{
					XmlElement xvalue = xmlDoc.CreateElement(valueName);
					if (xvalue != null)
					{
						// In a custom format the slash stands for the culture's date separator,
						// and "T" is the culture's long time pattern; GetNodeTime reads the text
						// back with DateTime.TryParse.
						xvalue.InnerText = time.ToString("yyyy/MM/dd") + " " + time.ToString("T");
						if (itemNode.AppendChild(xvalue) != null)
						{
							appended = true;
						}
					}
				}
			}
			catch (Exception)
			{
			}

			return appended;
		}

		protected bool AppendStatusNode(XmlNode itemNode, string valueName, ItemStatus status)
		{
			if (itemNode == null || string.IsNullOrEmpty(valueName)) return false;

			bool appended = false;
			try
			{
				if (itemNode != null)
				{
					XmlElement xvalue = xmlDoc.CreateElement(valueName);
					if (xvalue != null)
					{
						xvalue.InnerText = status.ToString();
						if (itemNode.AppendChild(xvalue) != null)
						{
							appended = true;
						}
					}
				}
			}
			catch (Exception)
			{
			}

			return appended;
		}

		protected bool AppendFilePathNode(XmlNode itemNode, string folder, string file, string path)
		{
			if (itemNode == null || path == null || string.IsNullOrEmpty(folder) || string.IsNullOrEmpty(file)) return false;

			bool appended = false;
			try
			{
				if (itemNode != null)
				{
					XmlElement xfolder = xmlDoc.CreateElement(folder);
					XmlElement xfile = xmlDoc.CreateElement(file);

					if (xfolder != null && xfile != null)
					{
						string folderPath = string.Empty;
						string fileName = string.Empty;

						// Splits at the last separator: D:\docs\memo.doc gives file memo.doc and
						// folder D:\docs. A path without a separator leaves both empty, yet both
						// elements are still written and true is returned.
						int last = path.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
						if (last >= 0)
						{
							fileName = path.Substring(last + 1).Trim();
							folderPath = path.Substring(0, last).Trim();
						}

						xfile.InnerText = fileName;
						xfolder.InnerText = folderPath;
						if (itemNode.AppendChild(xfile) != null && itemNode.AppendChild(xfolder) != null)
						{
							appended = true;
						}
					}
				}
			}
			catch (Exception)
			{
			}

			return appended;
		}

		// get full path
		protected string GetActualFolderPath(string folderPath)
		{
			// Normalizes a drive-letter folder path, then replaces a mapped drive with the path it
			// maps to. Examples: c: becomes c:\, c:a becomes c:\a, and c:\a\ becomes c:\a, while
			// c:\ keeps its separator because only paths longer than three characters are trimmed.
			if (string.IsNullOrEmpty(folderPath)) return string.Empty;

			try
			{
				// to make "c:" without "c:\\" to "c:\\", to make "c:\\\\" to "c:\\" 
				if (folderPath.Length == 2 && folderPath[1] == System.IO.Path.VolumeSeparatorChar)
				{
					folderPath += System.IO.Path.DirectorySeparatorChar;
				}
				else if (folderPath.Length >= 3 && folderPath[1] == System.IO.Path.VolumeSeparatorChar && folderPath[2] != System.IO.Path.DirectorySeparatorChar)
				{
					folderPath = folderPath.Insert(2, System.IO.Path.DirectorySeparatorChar.ToString());
				}

				if (folderPath.Length > 3) // c:\\a\\ -> c:\\a
				{
					folderPath = folderPath.TrimEnd(System.IO.Path.DirectorySeparatorChar);
				}

				// local path starts with [drive letter]:\
				// check mapped drive
				if (folderPath.Length >= 2 && folderPath[0] != System.IO.Path.DirectorySeparatorChar)
				{
					try
					{
						System.Text.StringBuilder drive = new System.Text.StringBuilder(300);
						UInt32 drive_size = (UInt32)drive.Capacity;

						// Passes the two-character drive, such as Z:. A result of 0 is taken as
						// success and the buffer as the mapped path: Z:\work with Z: mapped to
						// \\server\share gives \\server\share\work, and Z:\ alone gives
						// \\server\share.
						UInt32 res = DSS.UtilityLib.Win32.WNetGetConnection(folderPath.Substring(0, 2), drive, ref drive_size);
						if (res == 0)
						{
							string driveString = drive.ToString().TrimEnd(System.IO.Path.DirectorySeparatorChar); // get mapped drive path
							// Substring(3) skips the drive letter, the colon and the separator
							// that the normalization above puts at index 2.
							string restString = (folderPath.Length > 2) ? folderPath.Substring(3) : string.Empty; // get remain path
							if (folderPath.Length > 3)
							{
								folderPath = driveString + System.IO.Path.DirectorySeparatorChar + restString;
							}
							else
							{
								folderPath = driveString;
							}
						}
					}
					catch (Exception)
					{
					}
				}
			}
			catch (Exception)
			{
			}

			return folderPath;
		}
		#endregion
	}

}

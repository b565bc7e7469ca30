/*
 * Reads and rewrites keyboard command assignments stored under /Keyboard/Keyboard as categories of
 * commands. CfgUsKeyboardCommand is a plain holder for one command's two numbers. The cntCategory
 * getter walks each Category element, runs a second XPath query for that category's Command
 * elements, and builds a Hashtable from category type to an ArrayList of holders. The setter takes
 * such a table, rebuilds the Category, CommandList and Command elements, and stores the node with
 * setXmlNode. Because the getter builds new objects on every call, edits to the returned table
 * reach the XML only when the table is assigned back.
 */
using System.Text;
using System.Collections;
using System.Xml;

namespace OptionManagement
{
	/// <summary>
	/// Both fields default to 0, which is also what the getter leaves when an attribute is empty or
	/// missing.
	/// </summary>
	public class CfgUsKeyboardCommand
	{
		#region inner parameters
		private	uint _uiName;
		private	uint _uiStorake;
		#endregion

		#region properties
		public uint uiName
		{
			get {return _uiName;}
			set { _uiName = value; }
		}
		public uint uiStorake
		{
			get {return _uiStorake;}
			set { _uiStorake = value; }
		}
		#endregion
	}

	public class CfgUsKeyboard : XmlData
	{
		#region xpath
		const string strKeyboardGroupXPath = "/Keyboard/Keyboard/@group";
		const string strKeyboardUserXPath = "/Keyboard/Keyboard/@fixed";
		const string strKeyboardXPath = "/Keyboard/Keyboard";
		const string strCategoryXPath = "/Keyboard/Keyboard/Category";
		const string strCategoryNameXPath = "/Keyboard/Keyboard/Category/@type";
		/// <summary>
		/// The {0} placeholder receives a category's type attribute, so only that category's
		/// commands are selected.
		/// </summary>
		const string strCommandXPath = "/Keyboard/Keyboard/Category[@type=\"{0}\"]/CommandList/Command";
		#endregion

		#region elements
		const string strKeywordName="id";
		const string  strKeywordtype="type";
		const string  strKeywordStoroke="storoke";

  		/// <summary>
  		/// These tag names match the steps in strCommandXPath, so categories written by the setter
  		/// are found again by the getter.
  		/// </summary>
  		const string strTagCategory     = "Category";
  		const string strTagCommandList  = "CommandList";
  		const string strTagCommand      = "Command";
		#endregion

		#region properties
		public string strKeyboardGroup
		{ 
			get{ return getValue(strKeyboardGroupXPath);}
			set{ setValue(strKeyboardGroupXPath, value);}
		}
		public string strKeyboardUser
		{ 
			get{ return getValue(strKeyboardUserXPath);}
			set{ setValue(strKeyboardUserXPath, value);}
		}
		public Hashtable cntCategory
		{
		 	get
		 	{
				Hashtable table = new Hashtable();
				XmlNodeList nodeList =getXmlNodes(strCategoryXPath);
				
				foreach (XmlNode cateTemp in nodeList)
				{
					ArrayList arlstra = new ArrayList();
					string category = getAttValue(cateTemp ,strKeywordtype );
					StringBuilder strbuilder = new StringBuilder();
					strbuilder.AppendFormat(strCommandXPath, category);
					XmlNodeList strokeNodeList = getXmlNodes(strbuilder.ToString());
					foreach(XmlNode strokeTemp in strokeNodeList)
					{
						CfgUsKeyboardCommand stroke = new CfgUsKeyboardCommand();
						string  strTemp = getAttValue(strokeTemp,strKeywordName);
						// Non-numeric text makes uint.Parse throw; an empty or missing attribute
						// leaves the field at 0.
						if(!string.IsNullOrEmpty(strTemp ))
							stroke.uiName = uint.Parse(strTemp);
						strTemp = getAttValue(strokeTemp,strKeywordStoroke);
						if (!string.IsNullOrEmpty(strTemp))
							stroke.uiStorake = uint.Parse(strTemp);
						arlstra.Add(stroke);
					}
					// A second Category with the same type makes Hashtable.Add throw
					// ArgumentException.
					table.Add(category ,arlstra);
				}
				return table ;
			}
			set
			{
				Hashtable table = new Hashtable();
			 	table = value;
			 	// The node is passed by reference to removeChild, and the new categories are
			 	// appended to whatever xmlNodeTmp refers to afterwards.
			 	XmlNode xmlNodeTmp=getXmlNode( strKeyboardXPath );
			 	XmlDocument doc = xmlNodeTmp.OwnerDocument ;
			 	removeChild(ref xmlNodeTmp );
	  
			  	// Hashtable enumeration order is unspecified, so the written Category order need
			  	// not match the order in which keys were added.
			  	IDictionaryEnumerator enu = table.GetEnumerator();
			  	while (enu.MoveNext()) 
			  	{
					//<Category type="シフト">
					XmlElement cateTmp = doc.CreateElement(strTagCategory );
					cateTmp.SetAttribute(strKeywordtype  ,enu.Key .ToString ());
					xmlNodeTmp.AppendChild(cateTmp );
					//<Category type="シフト">
					//	<commandlist>
					XmlElement  cmdlTmp = doc.CreateElement ( strTagCommandList );
					cateTmp.AppendChild (cmdlTmp);
					//<Category type="シフト"> 
					//	<commandlist>
					ArrayList temarray  = (ArrayList)enu.Value;
					foreach(CfgUsKeyboardCommand temp in temarray) 
					{
						//<Category type="シフト">
						//<commandlist>
						//	<command>
						XmlElement cmdTmp = doc.CreateElement ( strTagCommand );
						cmdTmp.SetAttribute ( strKeywordName,temp.uiName.ToString () );
						// A stroke of 0 is written as an empty attribute, which the getter skips,
						// so it reads back as 0.
						cmdTmp.SetAttribute ( strKeywordStoroke 
						                     ,temp.uiStorake == 0 ? "" :temp.uiStorake.ToString () );
						cmdlTmp.AppendChild(cmdTmp);
			  		}
			  	}
			  	setXmlNode(strKeyboardXPath,xmlNodeTmp);
			}
		}
		#endregion

		#region constructors
		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="xmlDoc"></param>
		public CfgUsKeyboard(XmlDocument xmlDoc) : base(xmlDoc)
		{
		}
		#endregion
	}
}

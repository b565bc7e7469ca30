/*
 * Maps the alarm settings list in an XML option document to and from an ArrayList of
 * CfgDvAlarmSetting objects. Reading walks every AlarmSetting element under AlarmSettingList,
 * parses its attribute and named children into one object, and refills the private
 * _arrAlarmSettingList. Writing stores the given list, passes the AlarmSettingList node through
 * removeChild, rebuilds one AlarmSetting element per item and hands the node to setXmlNode.
 * Numeric fields that fail to parse become int.MaxValue, while Date, Time and File stay as raw
 * text.
 */
using System.Collections;
using System.Xml;

namespace OptionManagement
{
	/// <summary>
	/// AlarmPlaybackのOption設定項目定義クラス
	/// <para>DDS固有の設定項目を定義し、初期化する</para>
	/// </summary>
	public class CfgDvElmtAlarmPlayback : CfgDvElement
	{
		#region XPath定数定義
		/// <summary>
		/// The list path names the node the setter rebuilds, and the item path is what the getter
		/// enumerates, one CfgDvAlarmSetting per match.
		/// </summary>
		private const string strAlarmSettingListXPath = "/Element/AlarmSettingList";
		private const string strAlarmSettingXPath     = "/Element/AlarmSettingList/AlarmSetting";
		private const string strTagAlarmSetting		  = "AlarmSetting";
		private const string strxAttributeNo		  = "no";
		private const string strTagAlarmOnOff		  = "AlarmOnOff";
		private const string strTagSchedule		      = "Schedule";
		private const string strTagDate        		  = "Date";
		private const string strTagTime               = "Time";
		private const string strTagVolume             = "Volume";
		private const string strTagPattern   		  = "Pattern";
		private const string strTagSound              = "Sound";
		private const string strTagFile        		  = "File";
		private const string strTagFolderNo           = "FolderNo";
		#endregion

		#region プロパティ定義
		/// <summary>
		/// AlarmSettingList
		/// </summary>
		public ArrayList arrAlarmSettingList
		{
			get {
				// The same ArrayList instance is cleared and refilled on each read, so a reference
				// kept from an earlier read changes with the next one. After a set, it is the
				// caller's own list that gets cleared here.
				_arrAlarmSettingList.Clear();
				XmlNodeList XMLNodeList        = getXmlNodes(strAlarmSettingXPath);
				foreach (XmlNode node in XMLNodeList)
				{	
					CfgDvAlarmSetting cfgAlarmSetting = new CfgDvAlarmSetting();
					// InnerText joins the text of all descendants, so an AlarmSetting whose
					// children are all empty or missing is skipped and adds nothing to the list.
					if(string.IsNullOrEmpty(node.InnerText))
						continue;					
					
					// AlarmSetting.no属性
					XmlAttributeCollection AttributeSets = node.Attributes;
					foreach(XmlAttribute xmlAttribute in AttributeSets)
					{
						// Every attribute on the element is parsed into uiNo in turn, and the last
						// one read decides it; with only the no attribute, "3" gives 3. Text that
						// is not a valid uint, such as "-1" or "abc", yields int.MaxValue
						// (2147483647), the same rule each numeric child below follows.
						if(!uint.TryParse(xmlAttribute.Value, out uint uiNo))
							uiNo = int.MaxValue;
                        cfgAlarmSetting.uiNo                  = uiNo;
					}

					XmlNodeList QueryAlarmSettingNodeList = node.ChildNodes;
					// Children are matched by exact, case-sensitive name, so their order does not
					// matter and unknown children are ignored. A missing child leaves its field
					// unassigned here, and Date, Time and File are copied as text without checks.
					foreach(XmlNode ChildNode in QueryAlarmSettingNodeList)
					{
						// AlarmOnOff
						if(string.Compare(ChildNode.Name, strTagAlarmOnOff) == 0)
						{
							if(!uint.TryParse(ChildNode.InnerText, out uint uiAlarmOnOff))
								uiAlarmOnOff = int.MaxValue;
							cfgAlarmSetting.uiAlarmOnOff              = uiAlarmOnOff;
						}
						// Schedule
						if(string.Compare(ChildNode.Name, strTagSchedule) == 0)
						{
							if(!uint.TryParse(ChildNode.InnerText, out uint uiSchedule))
								uiSchedule = int.MaxValue;
							cfgAlarmSetting.uiSchedule                = uiSchedule;
						}
						// Date
						if(string.Compare(ChildNode.Name, strTagDate) == 0)
							cfgAlarmSetting.strDate                   = ChildNode.InnerText;
						// Time
						if(string.Compare(ChildNode.Name, strTagTime) == 0)
							cfgAlarmSetting.strTime                   = ChildNode.InnerText;
						// Volume
						if(string.Compare(ChildNode.Name, strTagVolume) == 0)
						{
							if(!uint.TryParse(ChildNode.InnerText, out uint uiVolume))
								uiVolume = int.MaxValue;
							cfgAlarmSetting.uiVolume                  = uiVolume;
						}
						// Pattern
						if(string.Compare(ChildNode.Name, strTagPattern) == 0)
						{
							if(!uint.TryParse(ChildNode.InnerText, out uint uiPattern))
								uiPattern = int.MaxValue;
							cfgAlarmSetting.uiPattern                 = uiPattern;
						}
						// Sound
						if(string.Compare(ChildNode.Name, strTagSound) == 0)
						{
							if(!uint.TryParse(ChildNode.InnerText, out uint uiSound))
								uiSound = int.MaxValue;
							cfgAlarmSetting.uiSound                   = uiSound;
						}
						// FolderNo
						if(string.Compare(ChildNode.Name, strTagFolderNo) == 0)
						{
							if(!uint.TryParse(ChildNode.InnerText, out uint uiFolderNo))
								uiFolderNo = int.MaxValue;
							cfgAlarmSetting.uiFolderNo                = uiFolderNo;
						}
						// File
						if(string.Compare(ChildNode.Name, strTagFile) == 0)
							cfgAlarmSetting.strFile                   = ChildNode.InnerText;
					}
					_arrAlarmSettingList.Add(cfgAlarmSetting);
				}
				return _arrAlarmSettingList;
			}				
			set{
				// The incoming list becomes the backing field itself, not a copy.
				_arrAlarmSettingList = value;

				XmlElement             XmlNodeTest            		= null;
				XmlElement             XmlNodeAlarmOnOff       		= null;
				XmlElement             XmlNodeSchedule       		= null;
				XmlElement             XmlNodeDate    				= null;
				XmlElement             XmlNodeTime           		= null;
				XmlElement             XmlNodeVolume         		= null;
				XmlElement             XmlNodePattern           	= null;
				XmlElement             XmlNodeSound     			= null;
				XmlElement             XmlNodeFolderNo 				= null;
				XmlElement             XmlNodeFile			        = null;
				XmlAttribute           XmlAttrNo 			 		= null;

				// New elements are created from the list node's own document, since AppendChild
				// throws when a node belongs to a different XmlDocument.
				XmlNode XmlNodeTargets         = getXmlNode(strAlarmSettingListXPath);
				XmlDocument XmlDoc             = XmlNodeTargets.OwnerDocument;
				// removeChild runs before any AlarmSetting is appended and takes the node by ref,
				// so it may hand back a different node object; that object is the one filled
				// below.
				removeChild(ref XmlNodeTargets);
				foreach (CfgDvAlarmSetting testItem in _arrAlarmSettingList)
				{
					// Each item becomes one AlarmSetting element with the no attribute and all
					// nine children, in the order AlarmOnOff, Schedule, Date, Time, Volume,
					// Pattern, Sound, FolderNo, File. An item with uiVolume 5 gives
					// <Volume>5</Volume>.
					XmlNodeTest                = (XmlElement)XmlDoc.CreateElement(strTagAlarmSetting);
					XmlNodeTargets.AppendChild(XmlNodeTest);

					XmlAttrNo                  = XmlDoc.CreateAttribute(strxAttributeNo);
					XmlAttrNo.InnerText        = testItem.uiNo.ToString();
					XmlNodeTest.SetAttributeNode(XmlAttrNo);
	
					XmlNodeAlarmOnOff          = (XmlElement)XmlDoc.CreateElement(strTagAlarmOnOff);
					XmlNodeAlarmOnOff.InnerText   = testItem.uiAlarmOnOff.ToString();
					XmlNodeTest.AppendChild(XmlNodeAlarmOnOff);	

					XmlNodeSchedule            = (XmlElement)XmlDoc.CreateElement(strTagSchedule);
					XmlNodeSchedule.InnerText  = testItem.uiSchedule.ToString();
					XmlNodeTest.AppendChild(XmlNodeSchedule);	

					XmlNodeDate                = (XmlElement)XmlDoc.CreateElement(strTagDate);
					XmlNodeDate.InnerText      = testItem.strDate;
					XmlNodeTest.AppendChild(XmlNodeDate);

					XmlNodeTime                = (XmlElement)XmlDoc.CreateElement(strTagTime);
					// strTime and strFile go through ToString, so each item needs non-null values
					// for them, or a NullReferenceException ends the write partway; strDate is
					// assigned directly.
					XmlNodeTime.InnerText      = testItem.strTime.ToString();
					XmlNodeTest.AppendChild(XmlNodeTime);

					XmlNodeVolume              = (XmlElement)XmlDoc.CreateElement(strTagVolume);
					XmlNodeVolume.InnerText    = testItem.uiVolume.ToString();
					XmlNodeTest.AppendChild(XmlNodeVolume);

					XmlNodePattern        	   = (XmlElement)XmlDoc.CreateElement(strTagPattern);
					XmlNodePattern.InnerText   = testItem.uiPattern.ToString();
					XmlNodeTest.AppendChild(XmlNodePattern);

					XmlNodeSound				  = (XmlElement)XmlDoc.CreateElement(strTagSound);
					XmlNodeSound.InnerText		  = testItem.uiSound.ToString();
					XmlNodeTest.AppendChild(XmlNodeSound);

					XmlNodeFolderNo               = (XmlElement)XmlDoc.CreateElement(strTagFolderNo);
					XmlNodeFolderNo.InnerText    = testItem.uiFolderNo.ToString();
					XmlNodeTest.AppendChild(XmlNodeFolderNo);

					XmlNodeFile              	  = (XmlElement)XmlDoc.CreateElement(strTagFile);
					XmlNodeFile.InnerText	 	  = testItem.strFile.ToString();
					XmlNodeTest.AppendChild(XmlNodeFile);
				}
				// The rebuilt node is written back at the list path only after every item has been
				// appended.
				setXmlNode(strAlarmSettingListXPath, XmlNodeTargets);
			}
		}

		/// <summary>
		/// AlarmSetting一覧
		/// </summary>
		private ArrayList _arrAlarmSettingList = new ArrayList();
		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="xmlDoc">Cz01の初期値XML</param>
		public CfgDvElmtAlarmPlayback(XmlDocument xmlDoc): base(xmlDoc) { }
	}
}

/*
 * Exposes the device detector auto-start options: a numeric flag and the @group and @fixed
 * attributes through fixed XPaths. It also exposes a list of Application entries, each holding
 * numeric Name and Order children. The list getter rebuilds CfgMnApplication objects from the XML
 * on every read, and the setter rewrites the ApplicationList element from the objects it is given.
 * ApplyMerge runs a list merge for "lstApplication" before the base merge.
 */
using System;
using System.Xml;
using DSS.DSSLogger;
using System.Collections;

namespace OptionManagement
{
	/// <summary>
	/// Management Device Detecter Option
	/// </summary>
	public class CfgMnDeviceDetector : CfgElementBase
	{
		#region XPath
		private const string strAutoStartXPath = @"/DeviceDetector/AutoStart/ApplicationAutoStart";
		private const string strAutoStartGroupXPath = @"/DeviceDetector/AutoStart/@group";
		private const string strAutoStartUserXPath = @"/DeviceDetector/AutoStart/@fixed";
		private const string strAppliXPath = @"/DeviceDetector/AutoStart/ApplicationList/Application";
		private const string strAppliListXPath = @"/DeviceDetector/AutoStart/ApplicationList";

		private const string strTagApplication = @"Application";
		private const string strTagName = @"Name";
		private const string strTagOrder = @"Order";
		#endregion
		#region 内部変数
		/// <summary>
		/// This instance is reused: the getter clears and refills it. Any list returned earlier, or
		/// last passed to the setter, therefore changes on the next read.
		/// </summary>
		private System.Collections.ArrayList _cntAppilcation = new ArrayList();
		#endregion
		#region Constractor
		public CfgMnDeviceDetector(XmlDocument xmlDoc)
			: base(xmlDoc)
		{
		}
		#endregion

		#region プロパティ
		public uint uiAutoStart
		{
			get
			{
				return getUintValue(strAutoStartXPath);
			}
			set
			{
				setValue(strAutoStartXPath, value.ToString());
			}
		}

		public string strAutoStartGroup
		{
			get
			{
				return getValue(strAutoStartGroupXPath);
			}
			set
			{
				setValue(strAutoStartGroupXPath, value);
			}
		}

		public string strAutoStartUser
		{
			get
			{
				return getValue(strAutoStartUserXPath);
			}
			set
			{
				setValue(strAutoStartUserXPath, value);
			}
		}

		public ArrayList cntAppilcation
		{
			get
			{
				_cntAppilcation.Clear();

				XmlNodeList xmlAppliList = getXmlNodes(strAppliXPath);

				// Each Application element yields one object. If a Name or Order child is absent,
				// that field stays at 0.
				foreach (XmlNode xmlnodeAppli in xmlAppliList)
				{
					CfgMnApplication oMnAppli = new CfgMnApplication();
					XmlNodeList subNodes = xmlnodeAppli.ChildNodes;
					foreach (XmlNode node in subNodes)
					{
						// The match is case-sensitive. Any other child, comment nodes included, is
						// parsed into uiOrder, so the last such child wins. For example,
						// <Name>4</Name><Order>x</Order> gives uiName 4 and uiOrder 2147483647.
						if (String.Compare(node.Name, strTagName) == 0)
						{
							// アプリケーションリストのアプリケーション名
							uint uiName = 0;
							if (!uint.TryParse(node.InnerText, out uiName))
							{
								oMnAppli.uiName = 2147483647u;
							}
							else
							{
								oMnAppli.uiName = uiName;
							}
						}
						else	// strTagOrder
						{
							// アプリケーションリストの順序
							uint uiOrder = 0;
							if (!uint.TryParse(node.InnerText, out uiOrder))
							{
								oMnAppli.uiOrder = 2147483647u;
							}
							else
							{
								oMnAppli.uiOrder = uiOrder;
							}
						}
					}

					_cntAppilcation.Add(oMnAppli);
				}

				return _cntAppilcation;
			}
			set
			{
				_cntAppilcation = value;

				XmlNode apNode = getXmlNode(strAppliListXPath);
				// New elements are created from this node's own document because AppendChild
				// rejects nodes made by another XmlDocument. If getXmlNode finds nothing, apNode
				// is null and this line throws NullReferenceException.
				XmlDocument targetDoc = apNode.OwnerDocument;

				// apNode is passed by ref, so the call may replace it; the new Application
				// elements go under whatever node it leaves in apNode.
				removeChild(ref apNode);

				// The foreach casts each item to CfgMnApplication, so any other object type throws
				// InvalidCastException. List order becomes the document order of the written
				// elements.
				foreach (CfgMnApplication item in _cntAppilcation)
				{
					XmlElement apElem = targetDoc.CreateElement(strTagApplication);
					apNode.AppendChild(apElem);

					// 機器名称を追加
					XmlElement nameElem = targetDoc.CreateElement(strTagName);
					nameElem.InnerText = item.uiName.ToString();
					apElem.AppendChild(nameElem);

					// アプリケーション順序を追加
					XmlElement orderElem = targetDoc.CreateElement(strTagOrder);
					orderElem.InnerText = item.uiOrder.ToString();
					apElem.AppendChild(orderElem);
				}

				// strAppliListXPathのXmlNodeを差し替える
				setXmlNode(strAppliListXPath, apNode);
			}
		}
		#endregion

		#region protected

		protected override Hashtable GetApplyItems()
		{
			Hashtable htbl = new Hashtable();
			htbl.Add("strAutoStartGroup","chkAutomaticStartLock");
			htbl.Add("uiAutoStart","chkEnableAuto");
			
			return htbl;
		}
		#endregion
		#region Implements of abstract method
		/// <summary>
		/// Apply & Merge
		/// </summary>
		/// <param name="oSrc"></param>
		/// <param name="masterKey"></param>
		/// <returns></returns>
		public override bool ApplyMerge(CfgElementBase oSrc, Hashtable masterKey)
		{
			// The list merge runs first and then the base merge; only the base merge's result is
			// returned.
			OptionMergeList.ExecList("lstApplication", this, oSrc, masterKey);
			return base.ApplyMerge(oSrc, masterKey);
		}
		#endregion
	}
}

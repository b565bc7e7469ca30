/*
 * Exposes the AutoClassification section of an option document: a list of routing rules plus group
 * and fixed settings for the Add, Modify and Remove elements. The rule list is rebuilt into
 * CfgWfRule objects on every read, using each Rule element's author and destination attributes. It
 * is written back by refilling RuleList from the assigned list. GetApplyItems pairs the three
 * group properties with item names, and ApplyMerge runs the lvwRouting list merge before the base
 * merge.
 */
using System;
using System.Collections;
using System.Xml;

namespace OptionManagement
{
	/// <summary>
	/// CfgWfRouting の概要の説明です。
	/// </summary>
	public class CfgWfRouting : CfgElementBase
	{
		/// <summary>
		/// Cache that each get clears and refills and that the setter replaces with the assigned
		/// list.
		/// </summary>
		private System.Collections.ArrayList _cntRule = new System.Collections.ArrayList();

		// Rule
		private const string strRuleListXPath = "/AutoClassification/RuleList";
		private const string strRuleXPath = "/AutoClassification/RuleList/Rule";
		// Add
		private const string strAddGroupXPath = "/AutoClassification/Add/@group";
		private const string strAddUserXPath = "/AutoClassification/Add/@fixed";
		// Modify
		private const string strModifyGroupXPath = "/AutoClassification/Modify/@group";
		private const string strModifyUserXPath = "/AutoClassification/Modify/@fixed";
		// Remove
		private const string strRemoveGroupXPath = "/AutoClassification/Remove/@group";
		private const string strRemoveUserXPath = "/AutoClassification/Remove/@fixed";
		// Rule
		private const string strTagRule = "Rule";
		private const string strxAttributeAuthor = "author";
		private const string strxAttributeDestination = "destination";

		public System.Collections.ArrayList cntRule
		{
			get
			{
				this._cntRule.Clear();
				XmlNodeList xnlNodel = this.getXmlNodes(strRuleXPath);
				
				foreach (XmlNode xnNode in xnlNodel)
				{
					CfgWfRule cfgWfRule = new CfgWfRule();
					XmlAttributeCollection xacAttributeCol = xnNode.Attributes;
					foreach (XmlAttribute xaAttribute in xacAttributeCol)
					{
						// destination is stored in strFolder. Other attributes are ignored, and a
						// missing one leaves its field null.
						if (String.Compare(xaAttribute.Name, strxAttributeAuthor) == 0)
						{
							cfgWfRule.strAuthor = xaAttribute.Value;
						}
						else if (String.Compare(xaAttribute.Name, strxAttributeDestination) == 0)
						{
							cfgWfRule.strFolder = xaAttribute.Value;
						}
					}
					_cntRule.Add(cfgWfRule);
				}
				return this._cntRule;
			}
			set
			{
				// The caller's list becomes the cache, so a later get clears it and refills it
				// from the XML.
				this._cntRule = value;
				
				XmlElement xeRule;
				XmlAttribute xaAuthor, xaDestination;
				XmlNode xnRuleList = this.getXmlNode(strRuleListXPath);
				XmlDocument xdoc = xnRuleList.OwnerDocument;

				this.removeChild(ref xnRuleList);
				// One Rule element per entry, in list order, with the author attribute written
				// before destination.
				foreach (CfgWfRule cfgWfRule in _cntRule)
				{
					xeRule = xdoc.CreateElement(strTagRule);
					xnRuleList.AppendChild(xeRule);

					xaAuthor = xdoc.CreateAttribute(strxAttributeAuthor);
					xaAuthor.InnerText = cfgWfRule.strAuthor;
					xeRule.SetAttributeNode(xaAuthor);

					xaDestination = xdoc.CreateAttribute(strxAttributeDestination);
					xaDestination.InnerText = cfgWfRule.strFolder;
					xeRule.SetAttributeNode(xaDestination);
				}
				// The refilled RuleList goes back through setXmlNode at the path it was read from.
				this.setXmlNode(strRuleListXPath, xnRuleList);
			}
		}
		public string strModifyGroup
		{
			get
			{
				return getValue(strModifyGroupXPath);
			}
			set
			{
				setValue(strModifyGroupXPath, value);
			}
		}
		public string strModifyUser
		{
			get
			{
				return getValue(strModifyUserXPath);
			}
			set
			{
				setValue(strModifyUserXPath, value);
			}
		}
		public string strAddGroup
		{
			get
			{
				return getValue(strAddGroupXPath);
			}
			set
			{
				setValue(strAddGroupXPath, value);
			}
		}
		public string strAddUser
		{
			get
			{
				return getValue(strAddUserXPath);
			}
			set
			{
				setValue(strAddUserXPath, value);
			}
		}
		public string strRemoveGroup
		{
			get
			{
				return getValue(strRemoveGroupXPath);
			}
			set
			{
				setValue(strRemoveGroupXPath, value);
			}
		}
		public string strRemoveUser
		{
			get
			{
				return getValue(strRemoveUserXPath);
			}
			set
			{
				setValue(strRemoveUserXPath, value);
			}
		}

		public CfgWfRouting(System.Xml.XmlDocument xmlDoc) : base(xmlDoc)
		{
		}

		/// <summary>
		/// 子クラスがオーバーライドするメソッド
		/// オーバーライド先ではこのXMLが管理可能な Item と XmlPath の対応
		/// Hashtable へのキーは項目側の名称
		/// </summary>
		override protected Hashtable GetApplyItems()
		{
			// Only the Group properties are listed; the @fixed user properties have no entry.
			Hashtable htItemPath = new Hashtable();
			htItemPath.Add("strModifyGroup", "chkModifyLock");
			htItemPath.Add("strAddGroup", "chkAddLock");
			htItemPath.Add("strRemoveGroup", "chkRemoveLock");
			return htItemPath;
		}
		/// <summary>
		/// 継承先のクラスでオーバーライドするメソッド
		/// 特殊な儀式を行いたい場合のみ、使用します。
		/// 
		/// とんでくるのは、自分自身のXMLDocumentと、なんの関連もないXMLDocumentなので、
		/// masterKeyを使って、かたっぱしからチェックすることになります。
		/// </summary>
		override public bool ApplyMerge(CfgElementBase oSrc, Hashtable masterKey)
		{
			// The lvwRouting list merge runs before base.ApplyMerge, whose result is returned.
			OptionMergeList.ExecList("lvwRouting", this, oSrc, masterKey);
			return base.ApplyMerge(oSrc, masterKey);
		}
	}
}

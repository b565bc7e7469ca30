/*
 * Exposes the OpenWordProcessor settings under the Transctiption root of an option document. These
 * are start and value flags parsed as unsigned numbers, a word processor name, a default template
 * path, group and fixed settings, and a template list. Scalars go through getValue and setValue at
 * fixed XPaths, and unparsable numbers read as Int32.MaxValue. The template list is rebuilt as
 * CfgWfTemplate objects from each Template element's children on every read, and written back by
 * refilling TemplateList. GetApplyItems maps property names to item names, and ApplyMerge runs the
 * lvwOpenWordProcessor list merge before the base merge.
 */
using System;
using System.Xml;
using System.Collections;

namespace OptionManagement
{
	/// <summary>
	/// CfgWfTransctiption の概要の説明です。
	/// </summary>
	public class CfgWfTransctiption : CfgElementBase
	{
		/// <summary>
		/// Cache that each get clears and refills and that the setter replaces with the assigned
		/// list.
		/// </summary>
		private System.Collections.ArrayList _cntOpenWordProcessorTemplateList = new System.Collections.ArrayList();
		private const string strOpenWordProcessorXPath = "/Transctiption/OpenWordProcessor/Start";
		private const string strOpenWordProcessorGroupXPath = "/Transctiption/OpenWordProcessor/@group";
		private const string strOpenWordProcessorUserXPath = "/Transctiption/OpenWordProcessor/@fixed";
		private const string strOpenWordProcessorValueXPath = "/Transctiption/OpenWordProcessor/Value";
		private const string strOpenWordProcessorWordProcessorXPath = "/Transctiption/OpenWordProcessor/WordProcessor";
		private const string strOpenWordProcessorTemplateListXPath = "/Transctiption/OpenWordProcessor/TemplateList";
		private const string strOpenWordProcessorTemplateXPath = "/Transctiption/OpenWordProcessor/TemplateList/Template";
		private const string strOpenWordProcessorDefaultTemplateXPath = "/Transctiption/OpenWordProcessor/DefaultTemplatePath";
		private const string strTagTemplate = "Template";
		private const string strTagName = "Name";
		private const string strTagAuthor = "Author";
		private const string strTagWorkType = "WorkType";

		public uint uiOpenWordProcessor
		{
			get
			{
				uint uiDefVal;
				// Start text that uint.TryParse rejects, such as "abc" or an empty string, reads
				// as 2147483647.
				if (!uint.TryParse(getValue(strOpenWordProcessorXPath), out uiDefVal))
				{
					uiDefVal = System.Int32.MaxValue;
				}
				return uiDefVal;
			}
			set
			{
				this.setValue(strOpenWordProcessorXPath, value.ToString());
			}
		}
		public string strOpenWordProcessorGroup
		{
			get
			{
				return this.getValue(strOpenWordProcessorGroupXPath);
			}
			set
			{
				this.setValue(strOpenWordProcessorGroupXPath, value);
			}
		}
		public string strOpenWordProcessorUser
		{
			get
			{
				return this.getValue(strOpenWordProcessorUserXPath);
			}
			set
			{
				this.setValue(strOpenWordProcessorUserXPath, value);
			}
		}
		public uint uiOpenWordProcessorValue
		{
			get
			{
				uint uiDefVal;
				// Value is parsed the same way, with the same 2147483647 fallback.
				if (!uint.TryParse(getValue(strOpenWordProcessorValueXPath), out uiDefVal))
				{
					uiDefVal = System.Int32.MaxValue;
				}
				return uiDefVal;
			}
			set
			{
				this.setValue(strOpenWordProcessorValueXPath, value.ToString());
			}
		}
		public string strOpenWordProcessorWordProcessor
		{
			get
			{
				return this.getValue(strOpenWordProcessorWordProcessorXPath);
			}
			set
			{
				this.setValue(strOpenWordProcessorWordProcessorXPath, value);
			}
		}
		public System.Collections.ArrayList cntOpenWordProcessorTemplateList
		{
			get
			{
				this._cntOpenWordProcessorTemplateList.Clear();
				XmlNodeList xnlNodel = this.getXmlNodes(strOpenWordProcessorTemplateXPath);

				foreach (XmlNode xnNode in xnlNodel)
				{
					CfgWfTemplate cfgWfTemplate = new CfgWfTemplate();
					XmlNodeList xnlNode = xnNode.ChildNodes;

					foreach (XmlNode xnChildNode in xnlNode)
					{
						// Children are matched by name. Name and Author fill their own fields,
						// while any other child, not only WorkType, is put in strWorkType, with
						// the last one winning.
						if (String.Compare(xnChildNode.Name, strTagName) == 0)
						{
							cfgWfTemplate.strName = xnChildNode.InnerText;
						}
						else if (String.Compare(xnChildNode.Name, strTagAuthor) == 0)
						{
							cfgWfTemplate.strAuthor = xnChildNode.InnerText;
						}
						else
						{
							cfgWfTemplate.strWorkType = xnChildNode.InnerText;
						}
					}
					// A Template that lacks one of the children leaves that field null.
					_cntOpenWordProcessorTemplateList.Add(cfgWfTemplate);
				}
				return this._cntOpenWordProcessorTemplateList;
			}
			set
			{
				// The caller's list becomes the cache, so a later get clears and refills that same
				// object.
				this._cntOpenWordProcessorTemplateList = value;

				XmlElement xeTemplate, xeName, xeAuthor, xeWorkType;
				XmlNode xnTemplateList = this.getXmlNode(strOpenWordProcessorTemplateListXPath);
				XmlDocument xdoc = xnTemplateList.OwnerDocument;

				this.removeChild(ref xnTemplateList);
				foreach (CfgWfTemplate cfgWfTemplate in this._cntOpenWordProcessorTemplateList)
				{
					// Each entry becomes a Template element with Name, Author and WorkType
					// children in that order, matching what the getter reads.
					xeTemplate = xdoc.CreateElement(strTagTemplate);
					xnTemplateList.AppendChild(xeTemplate);

					xeName = xdoc.CreateElement(strTagName);
					xeName.InnerText = cfgWfTemplate.strName;
					xeTemplate.AppendChild(xeName);

					xeAuthor = xdoc.CreateElement(strTagAuthor);
					xeAuthor.InnerText = cfgWfTemplate.strAuthor;
					xeTemplate.AppendChild(xeAuthor);

					xeWorkType = xdoc.CreateElement(strTagWorkType);
					xeWorkType.InnerText = cfgWfTemplate.strWorkType;
					xeTemplate.AppendChild(xeWorkType);
				}
				// The refilled TemplateList goes back through setXmlNode at the path it came from.
				this.setXmlNode(strOpenWordProcessorTemplateListXPath, xnTemplateList);
			}
		}
		public string strOpenWordProcessorDefaultTemplate
		{
			get
			{
				return this.getValue(strOpenWordProcessorDefaultTemplateXPath);
			}
			set
			{
				this.setValue(strOpenWordProcessorDefaultTemplateXPath, value);
			}
		}
		
		public CfgWfTransctiption(System.Xml.XmlDocument xmlDoc) : base(xmlDoc)
		{
		}
		/// <summary>
		/// 子クラスがオーバーライドするメソッド
		/// オーバーライド先ではこのXMLが管理可能な Item と XmlPath の対応
		/// Hashtable へのキーは項目側の名称
		/// </summary>
		override protected Hashtable GetApplyItems()
		{
			Hashtable htItemPath = new Hashtable();
			// The template list and the default template path use two keys with an @ suffix on the
			// same lvwOpenWordProcessor stem; the @fixed user property has no entry.
			htItemPath.Add("cntOpenWordProcessorTemplateList", "lvwOpenWordProcessor@Lock");
			htItemPath.Add("uiOpenWordProcessor", "chkOpenWordprocessor");
			htItemPath.Add("uiOpenWordProcessorValue", "pnlOpenWordProccessor");
			htItemPath.Add("strOpenWordProcessorWordProcessor", "cmbFilename");
			htItemPath.Add("strOpenWordProcessorDefaultTemplate", "lvwOpenWordProcessor@DefaultTemplate");
			htItemPath.Add("strOpenWordProcessorGroup", "chkOpenWordproccessorLock");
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
			// The lvwOpenWordProcessor list merge runs before base.ApplyMerge, whose result is
			// returned.
			OptionMergeList.ExecList("lvwOpenWordProcessor", this, oSrc, masterKey);
			return base.ApplyMerge(oSrc, masterKey);
		}
	}
}

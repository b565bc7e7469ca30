/*
 * Exposes the automatic-collection part of a workflow XML settings document as typed properties,
 * each bound to a fixed XPath and read or written through the base class helpers getValue,
 * setValue, getXmlNodes, getXmlNode and setXmlNode. Scalar values are stored as text, and the uint
 * getters return 2147483647 when the stored text does not parse. The rule list is rebuilt from the
 * Rule elements on every read, and on write the RuleList node is regenerated from the supplied
 * CfgWfRule objects with author and destination attributes. GetApplyItems and ApplyMerge supply
 * this class's entries to the base class merge, with the rule list first merged through
 * OptionMergeList.
 */
using DSS.DSSLogger;
using System.Collections;
using System.Xml;

namespace OptionManagement
{
    /// <summary>
    /// [ワークフロー] 自動収集 情報を扱うクラス
    /// </summary>
    public class CfgWfAutoCollection : CfgElementBase
    {
        //XPath定数
        private const string strAutomaticCollectionGroupXPath = "/AutoCollection/AutomaticCollection/@group";
        private const string strAutomaticCollectionUserXPath = "/AutoCollection/AutomaticCollection/@fixed";
        private const string strAutomaticCollectionActivateAutomaticCollectionFunctionXPath = "/AutoCollection/AutomaticCollection/ActivateAutomaticCollectionFunction";
        private const string strAutomaticCollectionFunctionValueXPath = "/AutoCollection/AutomaticCollection/FunctionValue";
        /// <summary>
        /// RuleList is the container node the setter regenerates, while the Rule path below selects
        /// its children for the getter.
        /// </summary>
        private const string strAutomaticCollectionRuleListXPath = "/AutoCollection/AutomaticCollection/RuleList";
        private const string strAutomaticCollectionRuleXPath = "/AutoCollection/AutomaticCollection/RuleList/Rule";

        //その他の定義
        private const string strTagRule = "Rule";
        /// <summary>
        /// The getter matches only author by name and treats every other attribute on a Rule,
        /// destination included, as the folder; the setter writes exactly these two names.
        /// </summary>
        private const string strxAttributeAuthor = "author";
        private const string strxAttributeDestination = "destination";

        //内部クラス
        private ArrayList _cntAutomaticCollectionRuleList = new ArrayList();

        #region プロパティ
        /// <summary>
        /// Group属性情報（自動収集機能で使用）
        /// </summary>
        /// <value>Group属性情報</value>
        /// <returns>Group属性情報（自動収集機能で使用）</returns>
        /// <remarks>自動収集機能で使用するGroup属性情報を設定取得する。</remarks>
        public string strAutomaticCollectionGroup
        {
            get { return getValue(strAutomaticCollectionGroupXPath); }
            set { setValue(strAutomaticCollectionGroupXPath, value); }
        }

        /// <summary>
        /// Fixed属性情報（自動収集機能で使用）
        /// </summary>
        /// <value>Fixed属性情報</value>
        /// <returns>Fixed属性情報（自動収集機能で使用）</returns>
        /// <remarks>自動収集機能で使用するFixed属性情報を設定取得する。</remarks>
        public string strAutomaticCollectionUser
        {
            get { return getValue(strAutomaticCollectionUserXPath); }
            set { setValue(strAutomaticCollectionUserXPath, value); }
        }

        /// <summary>
        /// 機能有効/無効（自動収集機能で使用）
        /// </summary>
        /// <value>
        /// 機能有効/無効を表すuint型の値
        /// </value>
        /// <returns>機能有効/無効（自動収集機能で使用）</returns>
        /// <remarks>自動収集機能で使用する機能有効/無効を設定取得する。</remarks>
        public uint uiAutomaticCollectionActivateAutomaticCollectionFunction
        {
            get
            {
                uint ret;
                // uint.TryParse fails on missing, empty, negative, non-numeric or too large text
                // (above 4294967295), and the getter then returns 2147483647 instead of the 0
                // TryParse leaves, so unparsable text reads the same as a stored 2147483647.
                if (!uint.TryParse(getValue(strAutomaticCollectionActivateAutomaticCollectionFunctionXPath), out ret))
                {
                    ret = 2147483647u;
                }
                return ret;
            }
            set { setValue(strAutomaticCollectionActivateAutomaticCollectionFunctionXPath, value.ToString()); }
        }

        /// <summary>
        /// 現在のジョブID（自動収集機能で使用）
        /// </summary>
        /// <value>
        /// 現在のジョブIDを表すuint型の値
        /// </value>
        /// <returns>現在のジョブID（自動収集機能で使用）</returns>
        /// <remarks>自動収集機能で使用する現在のジョブIDを設定取得する。</remarks>
        public uint uiAutomaticCollectionFunctionValue
        {
            get
            {
                uint ret;
                // Same parse-or-2147483647 rule as the flag above; the setter writes the value's
                // decimal text, so 5 is stored as "5".
                if (!uint.TryParse(getValue(strAutomaticCollectionFunctionValueXPath), out ret))
                {
                    ret = 2147483647u;
                }
                return ret;
            }
            set { setValue(strAutomaticCollectionFunctionValueXPath, value.ToString()); }
        }

        /// <summary>
        /// 自動収集リスト（自動収集機能で使用）
        /// </summary>
        /// <value>
        /// 自動収集リストを表す<see cref="ArrayList">ArrayList</see>の値
        /// </value>
        /// <returns>自動収集リスト（自動収集機能で使用）</returns>
        /// <remarks>自動収集機能で使用する自動収集リストを設定取得する。</remarks>
        public ArrayList cntAutomaticCollectionRuleList
        {
            get
            {
                // The cached list is cleared and refilled on every read and the same ArrayList
                // instance is returned, so a list obtained earlier is emptied and refilled by the
                // next get; after the setter has run, that instance is the caller's own list.
                _cntAutomaticCollectionRuleList.Clear();
                XmlNodeList cmlNodeList = getXmlNodes(strAutomaticCollectionRuleXPath);
                foreach (XmlNode cmlNode in cmlNodeList)
                {
                    // Each read builds new CfgWfRule objects, so editing one in the returned list
                    // does not change the XML until the whole list is assigned back through the
                    // setter.
                    CfgWfRule clsRule = new CfgWfRule();
                    XmlAttributeCollection xmlAttrColct = cmlNode.Attributes;
                    // Example: <Rule author="A" destination="D"/> gives strAuthor "A" and
                    // strFolder "D"; if a Rule carries several non-author attributes, the last one
                    // in document order wins. The name test is case-sensitive.
                    foreach (XmlAttribute xmlAttr in xmlAttrColct)
                    {
                        if (string.Compare(xmlAttr.Name, strxAttributeAuthor) == 0)
                        {
                            clsRule.strAuthor = xmlAttr.Value;
                        }
                        else
                        {
                            clsRule.strFolder = xmlAttr.Value;
                        }
                    }
                    _cntAutomaticCollectionRuleList.Add(clsRule);
                }
                return _cntAutomaticCollectionRuleList;
            }
            set
            {
                // The caller's list is kept by reference and drives the loop below; a null list
                // throws at the foreach, and an element that is not a CfgWfRule throws
                // InvalidCastException from the typed loop variable.
                _cntAutomaticCollectionRuleList = value;
                XmlElement clsElem;
                XmlAttribute clsXmlAttrAuthor, clsXmlAttrFolder;
                XmlNode clsThisNode = getXmlNode(strAutomaticCollectionRuleListXPath);
                XmlDocument clsDoc = clsThisNode.OwnerDocument;
                // removeChild receives the RuleList node before the new Rule elements are appended
                // to it, and the rebuilt node is then passed to setXmlNode under the same path.
                removeChild(ref clsThisNode);
                foreach (CfgWfRule clsRule in _cntAutomaticCollectionRuleList)
                {
                    // Each rule becomes one Rule element with author then destination; elements
                    // and attributes are created from the node's own document, which AppendChild
                    // requires.
                    clsElem = clsDoc.CreateElement(strTagRule);
                    clsThisNode.AppendChild(clsElem);
                    clsXmlAttrAuthor = clsDoc.CreateAttribute(strxAttributeAuthor);
                    clsXmlAttrAuthor.InnerText = clsRule.strAuthor;
                    clsElem.SetAttributeNode(clsXmlAttrAuthor);
                    clsXmlAttrFolder = clsDoc.CreateAttribute(strxAttributeDestination);
                    clsXmlAttrFolder.InnerText = clsRule.strFolder;
                    clsElem.SetAttributeNode(clsXmlAttrFolder);
                }
                setXmlNode(strAutomaticCollectionRuleListXPath, clsThisNode);
            }
        }
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CfgWfAutoCollection(XmlDocument xmlDoc)
            : base(xmlDoc)
        { }

        /// <summary>
        /// 非公開項目の基本から上書きすべき情報を取得
        /// </summary>
        protected override Hashtable GetApplyItems()
        {
            // A new table is built on each call, pairing four property names with strings;
            // strAutomaticCollectionUser has no entry, and Hashtable.Add would throw if a key were
            // added twice.
            Hashtable HashKeys = new Hashtable();
            HashKeys.Add("uiAutomaticCollectionActivateAutomaticCollectionFunction", "chkAutomaticCollection");
            HashKeys.Add("uiAutomaticCollectionFunctionValue", "pnlAutomaticCollection");
            HashKeys.Add("cntAutomaticCollectionRuleList", "lvwAutoCollection@Lock");
            HashKeys.Add("strAutomaticCollectionGroup", "chkAutomaticCollectionLock");            
            return HashKeys;
        }

        /// <summary>
        /// マスターキーに基づきマージする
        /// </summary>
        public override bool ApplyMerge(CfgElementBase oSrc, Hashtable masterKey)
        {
            // The rule list is merged by OptionMergeList under the "lvwAutoCollection" key before
            // the base merge runs, and only the base call's result is returned.
            OptionMergeList.ExecList("lvwAutoCollection", this, oSrc, masterKey);
            return base.ApplyMerge(oSrc, masterKey);
        }
    }
}

/*
 * Presents one XML settings element as typed properties: an author ID with its transferValue
 * attribute, and a list of folder entries held under FolderNameList. Scalar properties read and
 * write fixed XPaths through the base class helpers. arrFolderList turns FolderName nodes into
 * CfgDvFolderBasic objects when read and rebuilds those nodes when assigned. GetApplyItems links
 * property names to form control names, and ApplyMerge runs the folder merge before the base
 * merge.
 */
using System;
using System.Xml;
using System.Collections;

namespace OptionManagement
{
    public class CfgDvElmtBasic : CfgDvElement
    {
        private const string strAuthorIDXPath = "/Element/AuthorID";
        private const string strFolderNameListXPath = "/Element/FolderNameList";
        private const string strFolderNameXPath = "/Element/FolderNameList/FolderName";

        private const string strAuthorIDTransferValueXPath = "/Element/AuthorID/@transferValue";
        private const string strFolderNameTransferValueXPath = "/Element/FolderNameList/FolderName/@transferValue";

        //Get/Set
        public string strAuthorID
        {
            get { return getValue(strAuthorIDXPath); }
            set { setValue(strAuthorIDXPath, value); }
        }
        /// <summary>
        /// The value is written as a decimal string, so 12 is stored as "12", and getUintValue
        /// reads it back.
        /// </summary>
        public UInt32 uiAuthorIDTransferValue
        {
            get { return getUintValue(strAuthorIDTransferValueXPath); }
            set { setValue(strAuthorIDTransferValueXPath, value.ToString()); }
        }

        //Original Method
        //フォルダ名リスト
        private ArrayList _arrFolderList = new ArrayList();
        private const string strTagFolderName = "FolderName";	    // フォルダネームタグ
        private const string strxAttributeTransferValue = "transferValue";  // transferValue 属性名

        /// <summary>
        /// Every read clears and refills the same _arrFolderList instance, so a list returned by an
        /// earlier read is emptied and rebuilt as well.
        /// </summary>
        public ArrayList arrFolderList
        {
            get
            {
                _arrFolderList.Clear();
                // フォルダ名タグ取得
                XmlNodeList xmlNodeList = getXmlNodes(strFolderNameXPath);
                // フォルダ名タグ分ループする
                foreach (XmlNode node in xmlNodeList)
                {
                    // FolderName nodes with empty text are skipped, so they disappear from the
                    // list and are dropped the next time the list is assigned through the setter.
                    if (!String.IsNullOrEmpty(node.InnerText))
                    {
                        // フォルダ情報作成
                        CfgDvFolderBasic cfgDvFolderBasic = new CfgDvFolderBasic();
                        cfgDvFolderBasic.strFolderName = node.InnerText;

                        // トランスファー値解析
                        // Analyze transfer value
                        // transferValue属性を取得
                        foreach (XmlAttribute xmlAttribute in node.Attributes)
                        {
                            // 属性が transferValue の場合
                            if (String.Compare(xmlAttribute.Name, strxAttributeTransferValue) == 0)
                            {
                                // The attribute name must match exactly, including case. A node
                                // without transferValue leaves uiFolderNameTransferValue
                                // unassigned. UInt32.TryParse rejects signs and other non-digits,
                                // so both "-1" and "abc" become 0x7FFFFFFF.
                                uint uiTfVal;
                                // uintに変換
                                if (!UInt32.TryParse(xmlAttribute.Value, out uiTfVal))
                                {
                                    // 失敗した場合、404定義エラーのつもりで0x7FFFFFFFとしておく
                                    uiTfVal = 0x7FFFFFFF;
                                }
                                // セット
                                cfgDvFolderBasic.uiFolderNameTransferValue = uiTfVal;
                            }
                        }

                        // リストに追加
                        _arrFolderList.Add(cfgDvFolderBasic);
                    }
                }
                return _arrFolderList;
            }
            set
            {
                // The caller's ArrayList becomes the backing field itself, so the next read of
                // this property clears and refills the caller's list.
                _arrFolderList = value;
                XmlElement oXElemFolderName;
                // The FolderNameList node must already exist, because its OwnerDocument creates
                // the new elements. removeChild is called on it before any new child is appended.
                XmlNode oXNreLangList = getXmlNode(strFolderNameListXPath);
                XmlDocument doc = oXNreLangList.OwnerDocument;
                removeChild(ref oXNreLangList);
                // Every item must be a CfgDvFolderBasic, since foreach casts each one. Each item
                // becomes a FolderName element whose text is the folder name and whose
                // transferValue attribute holds the decimal transfer value.
                foreach (CfgDvFolderBasic cfgDvFolder in _arrFolderList)
                {
                    oXElemFolderName = doc.CreateElement(strTagFolderName);
                    oXElemFolderName.InnerText = cfgDvFolder.strFolderName;
                    oXElemFolderName.SetAttribute(strxAttributeTransferValue, cfgDvFolder.uiFolderNameTransferValue.ToString());
                    oXNreLangList.AppendChild(oXElemFolderName);
                }
                // The rebuilt node is passed back to setXmlNode at the same path.
                setXmlNode(strFolderNameListXPath, oXNreLangList);
            }
        }

        //method
        public CfgDvElmtBasic(XmlDocument xmlDoc) : base(xmlDoc)
        {

        }

        //Get control name with setting value for judgt fixed
        protected override Hashtable GetApplyItems()
        {
            // Keys are property names and values are control names, and both author ID properties
            // share txtAuthorID. Hashtable.Add throws on a repeated key, so each property may
            // appear only once.
            Hashtable apply_Items = new Hashtable();
            apply_Items.Add("strAuthorID","txtAuthorID");
            apply_Items.Add("uiAuthorIDTransferValue","txtAuthorID");
            
            return apply_Items;
        }
        override public bool ApplyMerge(CfgElementBase oSrc, Hashtable masterKey)
        {
            // The folder merge runs first, and the method's result comes only from the base merge.
            OptionMergeList.ExecBasicFolder(this, oSrc, masterKey);
            return base.ApplyMerge(oSrc, masterKey);
        }

    }
}

/*
 * Presents a settings element holding button assignments, a user ID, a beep setting and a
 * button-click suppression setting. Scalar values go through the base class XPath helpers.
 * arrButtonList turns each Button node's function and id attributes into a CfgDvButton when read.
 * When assigned, it rebuilds the ButtonList node from those objects, writing both attributes for
 * every entry.
 */
using System;
using System.Xml;
using System.Collections;

namespace OptionManagement
{
    public class CfgDvElmtDRCustomize : CfgDvElement
    {
        private const string strButtonListXPath = "/Element/ButtonList";
        private const string strUserIdXPath = "/Element/UserID";
        private const string strBeepSoundXPath 
                        = "/Element/BeepSound";
        private const string strButtonClickSuppressionXPath 
                        = "/Element/ButtonClickSuppression";
        /// <summary>
        /// Button nodes are found under ButtonList, and function and id are attribute names on each
        /// Button.
        /// </summary>
        private const string strButtonXPath = "/Element/ButtonList/Button";
        private const string strTagButton = "Button"; 
        private const string strxAttributeFunction = "function";
        private const string strxAttributeId = "id";

        private const string strTagButtonList = "ButtonList";
        private const string strTagUserId = "UserId";
        private const string strTagBeepSound = "BeepSound";
        private const string strTagButtonClickSuppression = "ButtonClickSuppression";

        // ボタン情報リスト
        private ArrayList _arrButtonList = new ArrayList();

        // ボタン情報リスト
        public ArrayList arrButtonList
        {
            get
            {
                // Every read clears and refills the shared _arrButtonList, so a list returned
                // earlier changes as well. Every Button node adds an entry, even one with no
                // attributes.
                _arrButtonList.Clear();
                XmlNodeList xmlNodeList = getXmlNodes(strButtonXPath);
                foreach (XmlNode xmlNode in xmlNodeList)
                {
                    CfgDvButton cfgDvButton = new CfgDvButton();
                    XmlAttributeCollection c = xmlNode.Attributes;
                    foreach (XmlAttribute xmlAttribute in c)
                    {
                        // Attribute names must match exactly. Attributes other than function and
                        // id are ignored, and a missing one leaves its property unassigned.
                        if (String.Compare(xmlAttribute.Name, strxAttributeFunction) == 0)
                        {
                            uint uiTfVal;
                            // uintに変換
                            if (!UInt32.TryParse(xmlAttribute.Value, out uiTfVal))
                            {
                                // 変換失敗。404定義エラーのつもりで0x7FFFFFFFとしておく。
                                uiTfVal = 0x7FFFFFFF;
                            }
                            // For example, function="7" gives 7, while "0x10" fails TryParse
                            // because hex is not accepted, so it becomes 0x7FFFFFFF.
                            cfgDvButton.uiFunction = uiTfVal;
                        }
                        else if (String.Compare(xmlAttribute.Name, strxAttributeId) == 0)
                        {
                            uint uiTfVal;
                            // uintに変換
                            if (!UInt32.TryParse(xmlAttribute.Value, out uiTfVal))
                            {
                                // 変換失敗。404定義エラーのつもりで0x7FFFFFFFとしておく。
                                uiTfVal = 0x7FFFFFFF;
                            }
                            cfgDvButton.uiButton = uiTfVal;
                        }
                    }
                    _arrButtonList.Add(cfgDvButton);
                }
                return _arrButtonList;
            }
            set
            {
                // The caller's list becomes the backing field, so the next read clears and refills
                // it.
                _arrButtonList = value;
                
                XmlElement e;
                XmlAttribute a1, a2;

                // このクラスが持つXmlNodeのButtonListタグ部分ノードを取得し、削除
                XmlNode docNodeButtonList = getXmlNode(strButtonListXPath);
                // The ButtonList node must already exist, since its OwnerDocument creates the new
                // nodes. removeChild is called on it before the new Button elements are appended.
                XmlDocument doc = docNodeButtonList.OwnerDocument;
                removeChild(ref docNodeButtonList);

                foreach (CfgDvButton button in _arrButtonList)
                {
                    // xml Elementを作成
                    e = doc.CreateElement(strTagButton);
                    // Each Button is appended before its attributes are set. Both attributes are
                    // written for every entry as decimal strings, so a button read back always has
                    // both.
                    docNodeButtonList.AppendChild(e);

                    // xml attributeを作成
                    a1 = doc.CreateAttribute(strxAttributeFunction);
                    a1.InnerText = button.uiFunction.ToString();
                    e.SetAttributeNode(a1);
                    
                    a2 = doc.CreateAttribute(strxAttributeId);
                    a2.InnerText = button.uiButton.ToString();
                    e.SetAttributeNode(a2);
                }
                // The rebuilt node is passed back to setXmlNode at the ButtonList path.
                setXmlNode(strButtonListXPath, docNodeButtonList);
            }
        }

        // ユーザーID
        public string strUserId
        {
            // The string is passed through unchanged, with no conversion.
            get { return getValue(strUserIdXPath); }
            set { setValue( strUserIdXPath, value ); }
        }
        // Beep 音
        public UInt32 uiBeepSound
        {
            // The beep value is stored as a decimal string, and the button-click suppression
            // setting below is stored the same way.
            get { return getUintValue(strBeepSoundXPath); }
            set { setValue( strBeepSoundXPath, value.ToString() ); }
        }
        // ボタン押下音抑制
        public UInt32 uiButtonClickSuppression
        {
            get { return getUintValue(strButtonClickSuppressionXPath); }
            set { setValue( strButtonClickSuppressionXPath, value.ToString() ); }
        }

        public CfgDvElmtDRCustomize( XmlDocument xmlDoc )
            : base( xmlDoc )
        {
        }
    }
}

/*
 * Converts between the ButtonList part of a settings element and CfgDvButtonAssign objects. Each
 * Button node holds id, shift and ctrl attributes, a FeatureName child, and any number of Command
 * children that each carry a type attribute. Reading builds a fresh command list per button from
 * the child nodes in document order. Assigning rebuilds every Button node from the objects and
 * stores the node back through setXmlNode.
 */
using System;
using System.Xml;
using System.Collections;


namespace OptionManagement
{
    public class CfgDvElmtDRDirectrec : CfgDvElement
    {
        // Button
        private const string strButtonListXPath = "/Element/ButtonList";
        /// <summary>
        /// The attribute and tag constants below are used both for matching on read and for naming
        /// nodes on write, so the two directions stay in step.
        /// </summary>
        private const string strButtonXPath = "/Element/ButtonList/Button";
        private const string strTagButton = "Button";
        private const string strxAttributeId = "id";
        private const string strxAttributeShift = "shift";
        private const string strxAttributeCtrl = "ctrl";
        private const string strTagFeatureName = "FeatureName";
        private const string strTagCommand = "Command";
        private const string strxAttributeType = "type";

        // ボタン情報リスト
        private ArrayList _arrButtonList = new ArrayList();

        // ボタン情報リスト
        public ArrayList arrButtonList
        {
            get
            {
                // Every read clears and refills the shared _arrButtonList, so a list returned by
                // an earlier read is rebuilt as well.
                _arrButtonList.Clear();
                XmlNodeList xmlNodeList = getXmlNodes(strButtonXPath);
                foreach (XmlNode xmlNode in xmlNodeList)
                {
                    CfgDvButtonAssign cfgDvButton = new CfgDvButtonAssign();

                    XmlAttributeCollection xmlAttributeCollectionButton = xmlNode.Attributes;
                    foreach (XmlAttribute xmlAttribute in xmlAttributeCollectionButton)
                    {
                        // Only the shift, id and ctrl attributes are read, and names must match
                        // exactly. A value that fails UInt32 parsing, such as "-1", becomes
                        // 0x7FFFFFFF.
                        if (String.Compare(xmlAttribute.Name, strxAttributeShift) == 0)
                        {
                            uint uiTfVal;
                            // uintに変換
                            if (!UInt32.TryParse(xmlAttribute.Value, out uiTfVal))
                            {
                                // 変換失敗。404定義エラーのつもりで0x7FFFFFFFとしておく。
                                uiTfVal = 0x7FFFFFFF;
                            }
                            cfgDvButton.uiShift = uiTfVal;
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
                            cfgDvButton.uiId = uiTfVal;
                        }
                        else if (String.Compare(xmlAttribute.Name, strxAttributeCtrl) == 0)
                        {
                            uint uiTfVal;
                            // uintに変換
                            if (!UInt32.TryParse(xmlAttribute.Value, out uiTfVal))
                            {
                                // 変換失敗。404定義エラーのつもりで0x7FFFFFFFとしておく。
                                uiTfVal = 0x7FFFFFFF;
                            }
                            cfgDvButton.uiCtrl = uiTfVal;
                        }
                    }

                    // The button and its commands are added only when ChildNodes is not null.
                    // Child nodes that match neither FeatureName nor Command are skipped.
                    XmlNodeList xmlNodeListButton = xmlNode.ChildNodes;
                    if (xmlNodeListButton != null)
                    {
                        ArrayList arrayCommand = new ArrayList();

                        foreach (XmlNode xmlNodeCommand in xmlNodeListButton)
                        {
                            // If several FeatureName children exist, the last one read sets the
                            // name.
                            if (String.Compare(xmlNodeCommand.Name, strTagFeatureName) == 0)
                            {
                                cfgDvButton.strFeatureName = xmlNodeCommand.InnerText;
                            }
                            else if (String.Compare(xmlNodeCommand.Name, strTagCommand) == 0)
                            {
                                // Each Command child becomes a CfgDvDRCommand whose command string
                                // is the node's text, kept in document order.
                                CfgDvDRCommand command = new CfgDvDRCommand();
                                command.strCommand = xmlNodeCommand.InnerText;

                                XmlAttributeCollection xmlAttributeCollectionCommand = xmlNodeCommand.Attributes;
                                if (xmlAttributeCollectionCommand != null)
                                {
                                    foreach (XmlAttribute xmlAttribute in xmlAttributeCollectionCommand)
                                    {
                                        // The loop stops at the first type attribute. A Command
                                        // without a type attribute leaves uiType unassigned but is
                                        // still added.
                                        if (String.Compare(xmlAttribute.Name, strxAttributeType) == 0)
                                        {
                                            uint uiTfVal;
                                            // uintに変換
                                            if (!UInt32.TryParse(xmlAttribute.Value, out uiTfVal))
                                            {
                                                // 変換失敗。404定義エラーのつもりで0x7FFFFFFFとしておく。
                                                uiTfVal = 0x7FFFFFFF;
                                            }
                                            command.uiType = uiTfVal;
                                            break;
                                        }
                                    }
                                    // A command is added only when its attribute collection is not
                                    // null.
                                    arrayCommand.Add(command);
                                }

                            }
                        }
                        // Each button gets its own new list, so no two buttons share a command
                        // list.
                        cfgDvButton.arrCommand = arrayCommand;
                        _arrButtonList.Add(cfgDvButton);
                    }
                }
                return _arrButtonList;
            }
            set
            {
                // The caller's list becomes the backing field, so the next read clears and refills
                // it.
                _arrButtonList = value;

                XmlElement e,e2,e3;
                XmlAttribute a1, a2, a3, a4;

                // このクラスが持つXmlNodeのButtonListタグ部分ノードを取得し、削除
                XmlNode docNodeButtonList = getXmlNode(strButtonListXPath);
                // The ButtonList node must already exist, since its OwnerDocument creates every
                // new element and attribute. removeChild is called on it before the rebuild.
                XmlDocument doc = docNodeButtonList.OwnerDocument;
                removeChild(ref docNodeButtonList);

                // Every item must be a CfgDvButtonAssign, since foreach casts each one.
                foreach (CfgDvButtonAssign button in _arrButtonList)
                {
                    // xml Elementを作成
                    e = doc.CreateElement(strTagButton);
                    // adding new branch
                    docNodeButtonList.AppendChild(e);

                    // xml attributeを作成
                    a2 = doc.CreateAttribute(strxAttributeId);
                    // Attributes are written in the order id, shift, ctrl, each as a decimal
                    // string. The getter matches attributes by name, so this order does not affect
                    // reading.
                    a2.InnerText = button.uiId.ToString();
                    e.SetAttributeNode(a2);

                    a1 = doc.CreateAttribute(strxAttributeShift);
                    a1.InnerText = button.uiShift.ToString();
                    e.SetAttributeNode(a1);

                    a3 = doc.CreateAttribute(strxAttributeCtrl);
                    a3.InnerText = button.uiCtrl.ToString();
                    e.SetAttributeNode(a3);

                    // adding new leaf for each button
                    // Feature Name
                    e2 = doc.CreateElement(strTagFeatureName);
                    // A FeatureName child is created for every button before its commands, so a
                    // button read back finds its name first.
                    e2.InnerText = button.strFeatureName;
                    e.AppendChild(e2);

                    // adding new leaf for each button
                    foreach (CfgDvDRCommand command in button.arrCommand)
                    {
                        // Command
                        e3 = doc.CreateElement(strTagCommand);
                        // Commands are appended after FeatureName in list order. arrCommand must
                        // not be null, because foreach over null throws.
                        e3.InnerText = command.strCommand;
                        e.AppendChild(e3);

                        // The type attribute is attached after its Command element has been
                        // appended, and the resulting XML is the same either way.
                        a4 = doc.CreateAttribute(strxAttributeType);
                        a4.InnerText = command.uiType.ToString();
                        e3.SetAttributeNode(a4);
                    }
                }
                // The rebuilt node is passed back to setXmlNode at the ButtonList path.
                setXmlNode(strButtonListXPath, docNodeButtonList);
            }
        }

        //method
        public CfgDvElmtDRDirectrec( XmlDocument xmlDoc ):base( xmlDoc )
        {

        }
    }
}

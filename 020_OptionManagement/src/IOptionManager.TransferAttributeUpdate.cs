/*
 * Migrates XML profile and preference documents one version at a time. Each protected
 * UpdateConfigFile_x step takes an OdProfileData document from one config version to the next: it
 * copies nodes from an OdDefaultData document, inserts literal elements or edits values, then
 * stores the new version through SetProfileVersion and passes it back in the ref profileVersion
 * string. All helpers find nodes by XPath built from shared format strings, and the uiModelType
 * field picks the strDm or strTm branch. A second group of helpers adds transferLock and
 * transferValue attributes under a device's ElementList, and most of them delegate to
 * UpdateTransferAttr_CommonValueLock. The version steps ignore their helpers' results, while
 * UpdatePreferenceFile_0 updates the preference data held in the odAppliData and
 * odDefaultAppliData fields.
 */
using System;
using System.Xml;
using DSS.DSSLogger;
using OptionManagement;
using System.Diagnostics.CodeAnalysis;


namespace OptionManagement
{
    public partial class IOptionManager
    {
        // --------------------------------------------------------------------
        #region " Member function (Private/Protected Scope) "
        /// <summary>
        /// 属性[transferLock]作成
        /// </summary>
        /// <param name="odProfile"></param>
        /// <returns></returns>
        private XmlAttribute CreateXmlAttribute_TransferLock(ref OdProfileData odProfile)
        {
            // Stays null when CreateAttribute throws, because the catch below is empty; every
            // caller in this class checks for null before appending, so a failed creation just
            // leaves the node without a lock attribute.
            XmlAttribute xmlNodeAttribute = null;

            try
            {
                // The attribute must be created by the profile's own XmlDocument so that it can be
                // appended to that document's nodes; its name comes from the shared
                // strTransferLock field.
                xmlNodeAttribute = odProfile.XML.CreateAttribute(strTransferLock);
                // Each new transferLock attribute starts as "0"; nothing below changes that value.
                xmlNodeAttribute.Value = "0";
            }
            catch (Exception trapedException)
            {
            }

            // Callers treat null as "skip": no attribute is appended and no error is reported.
            return xmlNodeAttribute;
        }

        /// <summary>
        /// プロファイル[/Profile/AuthorInformation/Device/DeviceList/Device/ElementList/Element[1/11/106/107/108/111/109]]属性追加
        /// </summary>
        /// <param name="odProfile"></param>
        /// <param name="device"></param>
        /// <param name="elemetType"></param>
        /// <returns></returns>
        private Return UpdateTransferAttr_ElemetTypeBasicValueOnly(ref OdProfileData odProfile, string device, string elemetType)
        {
            XmlAttribute xmlNodeAttribute = null;

            try
            {
                // デバイス下のXPath作成
                string strNode = string.Format(strDvDeviceElementXPath, (uiModelType == (uint)ModelType.DM) ? strDm : strTm, device, elemetType);

                // タイプ 子ノード取得
                XmlNode xmlNode = odProfile.getXmlNode(strNode);
                // The only retError path is a missing element for this device and type; an
                // exception later in the loop is swallowed, and the method still reports
                // retSuccess.
                if (xmlNode == null)
                {
                    return Return.retError;
                }

                // Only direct children get a transferValue attribute. Nothing is added to the
                // element itself, and grandchildren are not visited.
                foreach (XmlNode xmlNodeElemet in xmlNode.ChildNodes)
                {
                    // A new attribute is created for each child, so every child carries its own
                    // attribute instance.
                    xmlNodeAttribute = CreateXmlAttribute_TransferValue(ref odProfile);
                    if (xmlNodeAttribute != null)
                    {
                        xmlNodeElemet.Attributes.Append(xmlNodeAttribute);
                    }
                }
            }
            catch (Exception trapedException)
            {
            }

            // retSuccess here only means the element was found; it does not confirm that every
            // child received its attribute.
            return Return.retSuccess;
        }

        /// <summary>
        /// プロファイル[/Profile/AuthorInformation/Device/DeviceList/Device/ElementList/Element[1/11/106/107/108/111/109]]属性ロック追加
        /// </summary>
        /// <param name="odProfile"></param>
        /// <param name="device"></param>
        /// <param name="elemetType"></param>
        /// <returns></returns>
        private Return UpdateTransferAttr_ElemetTypeBasicValueLock(ref OdProfileData odProfile, string device, string elemetType)
        {
            // Uses the same lookup as the value-only variant, but each child is passed to
            // UpdateTransferAttr_CommonValueLock. Each child therefore gets transferLock, and
            // transferValue goes on the child itself or on its own element children.
            try
            {
                // デバイス下のXPath作成
                string strNode = string.Format(strDvDeviceElementXPath, (uiModelType == (uint)ModelType.DM) ? strDm : strTm, device, elemetType);

                // タイプ 子ノード取得
                XmlNode xmlNode = odProfile.getXmlNode(strNode);
                if (xmlNode == null)
                {
                    return Return.retError;
                }

                foreach (XmlNode xmlNodeElemet in xmlNode.ChildNodes)
                {
                    // The result of each call is ignored. A non-element child, such as text or a
                    // comment, makes the helper return retError without changing anything, and the
                    // loop moves on to the next child.
                    UpdateTransferAttr_CommonValueLock(ref odProfile, xmlNodeElemet);
                }
            }
            catch (Exception trapedException)
            {
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// Xmlプロファイル 任意ノード属性 [transferLock][transferValue]追加
        /// </summary>
        /// <param name="odProfile"></param>
        /// <param name="xmlNode"></param>
        /// <returns></returns>
        private Return UpdateTransferAttr_CommonValueLock(ref OdProfileData odProfile, XmlNode xmlNode)
        {
            // Only element nodes carry attributes, so a null or non-element node is rejected
            // before any attribute is created. This lets callers pass a SelectSingleNode result
            // without checking it first.
            if (xmlNode == null || xmlNode.NodeType != XmlNodeType.Element)
            {
                return Return.retError;
            }

            XmlAttribute xmlNodeAttribute = null;
            XmlAttribute xmlNodeAttributeValue = null;

            try
            {
                // XmlNode属性追加
                xmlNodeAttribute = CreateXmlAttribute_TransferLock(ref odProfile);
                if (xmlNodeAttribute != null)
                {
                    xmlNode.Attributes.Append(xmlNodeAttribute);
                }

                // A leaf element such as <X/> has no content to inspect, so both transferLock and
                // transferValue end up on the node itself.
                if (!xmlNode.HasChildNodes)
                {
                    // 子ノードを持たない場合　属性値
                    xmlNodeAttributeValue = CreateXmlAttribute_TransferValue(ref odProfile);
                    if (xmlNodeAttributeValue != null)
                    {
                        xmlNode.Attributes.Append(xmlNodeAttributeValue);
                    }

                    // Early return: a leaf has no children, so the loop below is skipped.
                    return Return.retSuccess;
                }

                // Worked example: <RecMode>1</RecMode> has one text child, so the else branch puts
                // transferValue on RecMode. <List><A/><B/></List> puts transferValue on A and on B
                // instead, and List keeps only transferLock.
                foreach (XmlNode xmlNodeChilde in xmlNode.ChildNodes)
                {
                    // XmlNode属性追加
                    if (xmlNodeChilde.NodeType == XmlNodeType.Element)
                    {
                        // 子ノードが持つ属性値
                        xmlNodeAttributeValue = CreateXmlAttribute_TransferValue(ref odProfile);
                        if (xmlNodeAttributeValue != null)
                        {
                            xmlNodeChilde.Attributes.Append(xmlNodeAttributeValue);
                        }
                    }
                    else
                    {
                        // 子ノードが持たずに 属性にのみで値を持つ場合 値
                        xmlNodeAttributeValue = CreateXmlAttribute_TransferValue(ref odProfile);
                        // A text or other non-element child means the value lives in the node's
                        // own content, so transferValue is added to the parent node rather than to
                        // the child.
                        if (xmlNodeAttributeValue != null)
                        {
                            xmlNode.Attributes.Append(xmlNodeAttributeValue);
                        }
                    }
                }
            }
            catch (Exception trapedException)
            {
            }

            // Exceptions during appending are swallowed, so once the node passes the element check
            // the method reports retSuccess even if some attributes were not added.
            return Return.retSuccess;
        }

        /// <summary>
        /// プロファイル [/Profile/AuthorInformation/Device/DeviceList/Device/ElementList/Element[@type="001"]] 属性追加
        /// </summary>
        /// <param name="odProfile"></param>
        /// <param name="device"></param>
        /// <returns></returns>
        private Return UpdateTransferAttr_ElemetType001(ref OdProfileData odProfile, string device)
        {
            XmlAttribute xmlNodeAttribute = null;
            try
            {
                // デバイス下のXPath作成
                string strNode = string.Format(strDvDeviceElementXPath, (uiModelType == (uint)ModelType.DM) ? strDm : strTm, device, @"1");

                // タイプ 子ノード取得
                XmlNode xmlNodeRoot = odProfile.getXmlNode(strNode);
                // A missing type "1" element for this device is the only retError case; the
                // AuthorID and FolderName nodes below are optional.
                if (xmlNodeRoot == null)
                {
                    return Return.retError;
                }

                // 入力者[/Profile/AuthorInformation/Device/DeviceList/Device/ElementList/Element[@type="001"]/AuthorID]
                XmlNode xmlNodeAuthorID = xmlNodeRoot.SelectSingleNode("AuthorID");
                // The attribute is created even when AuthorID is absent; in that case it is never
                // attached, and the element is left unchanged without an error.
                xmlNodeAttribute = CreateXmlAttribute_TransferValue(ref odProfile);
                if (xmlNodeAttribute != null && xmlNodeAuthorID != null)
                {
                    xmlNodeAuthorID.Attributes.Append(xmlNodeAttribute);
                }

                // 入力者一覧[/Profile/AuthorInformation/Device/DeviceList/Device/ElementList/Element[@type="001"]/FolderNameList/FolderName]
                XmlNodeList listXmlNodeFolderNameList = xmlNodeRoot.SelectNodes("FolderNameList/FolderName");
                // SelectNodes returns an empty list rather than null when nothing matches, so the
                // loop does nothing if FolderNameList is missing. Each FolderName found gets its
                // own transferValue.
                foreach (XmlNode xmlNodeFolderNameList in listXmlNodeFolderNameList)
                {
                    xmlNodeAttribute = CreateXmlAttribute_TransferValue(ref odProfile);
                    if (xmlNodeAttribute != null)
                    {
                        xmlNodeFolderNameList.Attributes.Append(xmlNodeAttribute);
                    }
                }
            }
            catch (Exception trapedException)
            {
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// プロファイル [/Profile/AuthorInformation/Device/DeviceList/Device/ElementList/Element[@type="011"]] 属性追加
        /// </summary>
        /// <param name="odProfile"></param>
        /// <param name="device"></param>
        /// <returns></returns>
        private Return UpdateTransferAttr_ElemetType011(ref OdProfileData odProfile, string device)
        {
            XmlAttribute xmlNodeAttribute = null;
            try
            {
                // デバイス下のXPath作成
                string strNode = string.Format(strDvDeviceElementXPath, (uiModelType == (uint)ModelType.DM) ? strDm : strTm, device, @"11");

                // タイプ 子ノード取得
                XmlNode xmlNodeRoot = odProfile.getXmlNode(strNode);
                if (xmlNodeRoot == null)
                {
                    return Return.retError;
                }

                // 入力者[/Profile/AuthorInformation/Device/DeviceList/Device/ElementList/Element[@type="011"]/AuthorIDList]
                XmlNode xmlNodeAuthorIDList = xmlNodeRoot.SelectSingleNode("AuthorIDList");
                // For type "11", AuthorIDList, WorkTypeIDList and PriorityLevel each get one
                // transferValue on the list node itself, not on its children. This differs from
                // how type 1 treats each FolderName entry.
                xmlNodeAttribute = CreateXmlAttribute_TransferValue(ref odProfile);
                if (xmlNodeAttribute != null && xmlNodeAuthorIDList != null)
                {
                    xmlNodeAuthorIDList.Attributes.Append(xmlNodeAttribute);
                }

                // タスク[/Profile/AuthorInformation/Device/DeviceList/Device/ElementList/Element[@type="011"]/WorkTypeIDList]
                XmlNode xmlNodeWorkTypeIDList = xmlNodeRoot.SelectSingleNode("WorkTypeIDList");
                xmlNodeAttribute = CreateXmlAttribute_TransferValue(ref odProfile);
                if (xmlNodeAttribute != null && xmlNodeWorkTypeIDList != null)
                {
                    xmlNodeWorkTypeIDList.Attributes.Append(xmlNodeAttribute);
                }

                // 緊急度[/Profile/AuthorInformation/Device/DeviceList/Device/ElementList/Element[@type="011"]/PriorityLevel]
                XmlNode xmlNodePriorityLevel = xmlNodeRoot.SelectSingleNode("PriorityLevel");
                xmlNodeAttribute = CreateXmlAttribute_TransferValue(ref odProfile);
                if (xmlNodeAttribute != null && xmlNodePriorityLevel != null)
                {
                    xmlNodePriorityLevel.Attributes.Append(xmlNodeAttribute);
                }
            }
            catch (Exception trapedException)
            {
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// プロファイル [/Profile/AuthorInformation/Device/DeviceList/Device/ElementList/Element[@type="106"]] [認証]属性ロック追加
        /// </summary>
        /// <param name="odProfile"></param>
        /// <param name="device"></param>
        /// <returns></returns>
        private Return UpdateTransferAttr_ElemetType106(ref OdProfileData odProfile, string device)
        {
            try
            {
                // デバイス下のXPath作成
                string strNode = string.Format(strDvDeviceElementXPath, (uiModelType == (uint)ModelType.DM) ? strDm : strTm, device, @"106");

                // タイプ 子ノード取得
                XmlNode xmlNodeRoot = odProfile.getXmlNode(strNode);
                if (xmlNodeRoot == null)
                {
                    return Return.retError;
                }

                // 認証[/Profile/AuthorInformation/Device/DeviceList/Device/ElementList/Element[@type="106"]/Authentication]
                XmlNode xmlNodeAuthentication = xmlNodeRoot.SelectSingleNode("Authentication");
                // Type "106" only hands Authentication to the common routine. If Authentication is
                // absent, that routine rejects the null, and this method still reports retSuccess.
                UpdateTransferAttr_CommonValueLock(ref odProfile, xmlNodeAuthentication);
            }
            catch (Exception trapedException)
            {
            }

            // As in the other element-type helpers, retSuccess is returned whenever the element
            // exists, whatever the common routine reported.
            return Return.retSuccess;
        }

        /// <summary>
        /// プロファイル [/Profile/AuthorInformation/Device/DeviceList/Device/ElementList/Element[@type="107"]] [入力者]属性追加
        /// </summary>
        /// <param name="odProfile"></param>
        /// <param name="device"></param>
        /// <returns></returns>
        private Return UpdateTransferAttr_ElemetType107(ref OdProfileData odProfile, string device)
        {
            XmlAttribute xmlNodeAttribute = null;
            XmlAttribute xmlNodeAttributeValue = null;

            try
            {
                // デバイス下のXPath作成
                string strNode = string.Format(strDvDeviceElementXPath, (uiModelType == (uint)ModelType.DM) ? strDm : strTm, device, @"107");

                // タイプ 子ノード取得
                XmlNode xmlNodeRoot = odProfile.getXmlNode(strNode);
                if (xmlNodeRoot == null)
                {
                    return Return.retError;
                }

                // 入力者[/Profile/AuthorInformation/Device/DeviceList/Device/ElementList/Element[@type="107"]/AuthorList/AuthorSetup]
                XmlNode xmlNodeAuthorSetup = xmlNodeRoot.SelectSingleNode("AuthorList/AuthorSetup");

                // 入力者属性[transferLock]
                xmlNodeAttribute = CreateXmlAttribute_TransferLock(ref odProfile);
                // AuthorList/AuthorSetup gets both transferLock and transferValue directly on
                // itself, whether or not it has children.
                if (xmlNodeAttribute != null && xmlNodeAuthorSetup != null)
                {
                    xmlNodeAuthorSetup.Attributes.Append(xmlNodeAttribute);
                }

                // 入力者属性[transferValue]
                xmlNodeAttributeValue = CreateXmlAttribute_TransferValue(ref odProfile);
                if (xmlNodeAttributeValue != null && xmlNodeAuthorSetup != null)
                {
                    xmlNodeAuthorSetup.Attributes.Append(xmlNodeAttributeValue);
                }

                // 入力者一覧[/Profile/AuthorInformation/Device/DeviceList/Device/ElementList/Element[@type="107"]/DisplayAuthorList]
                XmlNode xmlNodeDisplayAuthorList = xmlNodeRoot.SelectSingleNode("DisplayAuthorList");
                // DisplayAuthorList goes through the common routine: the list gets transferLock,
                // and each of its element children gets transferValue.
                UpdateTransferAttr_CommonValueLock(ref odProfile, xmlNodeDisplayAuthorList);
            }
            catch (Exception trapedException)
            {
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// プロファイル [/Profile/AuthorInformation/Device/DeviceList/Device/ElementList/Element[@type="108"]] [タスク]属性変更
        /// </summary>
        /// <param name="odProfile"></param>
        /// <param name="device"></param>
        /// <returns></returns>
        private Return UpdateTransferAttr_ElemetType108(ref OdProfileData odProfile, string device)
        {
            XmlAttribute xmlNodeAttribute = null;
            XmlAttribute xmlNodeAttributeValue = null;

            try
            {
                // デバイス下のXPath作成
                string strNode = string.Format(strDvDeviceElementXPath, (uiModelType == (uint)ModelType.DM) ? strDm : strTm, device, @"108");

                // タイプ 子ノード取得
                XmlNode xmlNodeRoot = odProfile.getXmlNode(strNode);
                if (xmlNodeRoot == null)
                {
                    return Return.retError;
                }

                // タスク[/Profile/AuthorInformation/Device/DeviceList/Device/ElementList/Element[@type="108"]/WorktypeList/WorktypeSetup]
                XmlNode xmlNodeWorktypeSetup = xmlNodeRoot.SelectSingleNode("WorktypeList/WorktypeSetup");

                // タスク属性[transferLock]
                xmlNodeAttribute = CreateXmlAttribute_TransferLock(ref odProfile);
                // Type "108" follows the same pattern as type 107 for the worktype nodes:
                // WorktypeList/WorktypeSetup gets both attributes directly, and
                // DisplayWorktypeList goes through the common routine.
                if (xmlNodeAttribute != null && xmlNodeWorktypeSetup != null)
                {
                    xmlNodeWorktypeSetup.Attributes.Append(xmlNodeAttribute);
                }

                // タスク属性[transferValue]
                xmlNodeAttributeValue = CreateXmlAttribute_TransferValue(ref odProfile);
                if (xmlNodeAttributeValue != null && xmlNodeWorktypeSetup != null)
                {
                    xmlNodeWorktypeSetup.Attributes.Append(xmlNodeAttributeValue);
                }

                // タスク一覧[/Profile/AuthorInformation/Device/DeviceList/Device/ElementList/Element[@type="108"]/DisplayWorktypeList]
                XmlNode xmlNodeDisplayWorktypeList = xmlNodeRoot.SelectSingleNode("DisplayWorktypeList");
                UpdateTransferAttr_CommonValueLock(ref odProfile, xmlNodeDisplayWorktypeList);
            }
            catch (Exception trapedException)
            {
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// プロファイル [/Profile/AuthorInformation/Device/DeviceList/Device/ElementList/Element[@type="109"]] [フォルダ]属性追加
        /// </summary>
        /// <param name="odProfile"></param>
        /// <param name="device"></param>
        /// <returns></returns>
        private Return UpdateTransferAttr_ElemetType109(ref OdProfileData odProfile, string device)
        {
            try
            {
                // デバイス下のXPath作成
                string strNode = string.Format(strDvDeviceElementXPath, (uiModelType == (uint)ModelType.DM) ? strDm : strTm, device, @"109");

                // タイプ 子ノード取得
                XmlNode xmlNodeRoot = odProfile.getXmlNode(strNode);
                if (xmlNodeRoot == null)
                {
                    return Return.retError;
                }

                // フォルダ一覧[/Profile/AuthorInformation/Device/DeviceList/Device/ElementList/Element[@type="109"]/FolderDesign/FolderList]
                XmlNode xmlNodeFolderList = xmlNodeRoot.SelectSingleNode("FolderDesign/FolderList");
                // FolderList is optional; without it the method still reports retSuccess.
                if (xmlNodeFolderList != null)
                {
                    // Enumerating an XmlNode walks its child nodes, so each entry under
                    // FolderDesign/FolderList is passed to the common routine. Non-element entries
                    // are rejected there and skipped here.
                    foreach (XmlNode xmlNode in xmlNodeFolderList)
                    {
                        UpdateTransferAttr_CommonValueLock(ref odProfile, xmlNode);
                    }
                }
            }
            catch (Exception trapedException)
            {
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// プロファイル [/Profile/AuthorInformation/Device/DeviceList/Device/ElementList/Element[@type="111"]] [フォルダ]属性追加
        /// </summary>
        /// <param name="odProfile"></param>
        /// <param name="device"></param>
        /// <returns></returns>
        private Return UpdateTransferAttr_ElemetType111(ref OdProfileData odProfile, string device)
        {
            XmlAttribute xmlNodeAttribute = null;
            XmlAttribute xmlNodeAttributeValue = null;

            try
            {
                // デバイス下のXPath作成
                string strNode = string.Format(strDvDeviceElementXPath, (uiModelType == (uint)ModelType.DM) ? strDm : strTm, device, @"111");

                // タイプ 子ノード取得
                XmlNode xmlNodeRoot = odProfile.getXmlNode(strNode);
                if (xmlNodeRoot == null)
                {
                    return Return.retError;
                }

                // スライドSW[/Profile/AuthorInformation/Device/DeviceList/Device/ElementList/Element[@type="111"]/SlideSwitch]
                XmlNode xmlNodeSlideSwitch = xmlNodeRoot.SelectSingleNode("SlideSwitch");
                // SlideSwitch and, further down, RecMode each get transferLock plus transferValue
                // from the common routine; a missing node is rejected there without an error here.
                UpdateTransferAttr_CommonValueLock(ref odProfile, xmlNodeSlideSwitch);

                // ファンクションボタン[/Profile/AuthorInformation/Device/DeviceList/Device/ElementList/Element[@type="111"]/FunctionButton]
                XmlNode xmlNodeFucttionButton = xmlNodeRoot.SelectSingleNode("FunctionButton");
                // FunctionButton itself receives only transferLock here; the values are marked two
                // levels below FunctionButtonList.
                xmlNodeAttribute = CreateXmlAttribute_TransferLock(ref odProfile);
                if (xmlNodeAttribute != null && xmlNodeFucttionButton != null)
                {
                    xmlNodeFucttionButton.Attributes.Append(xmlNodeAttribute);
                }

                // ファンクションボタン一覧[/Profile/AuthorInformation/Device/DeviceList/Device/ElementList/Element[@type="111"]/FunctionButton/FunctionButtonList]
                XmlNode xmlNodeFucttionButtonList = xmlNodeRoot.SelectSingleNode("FunctionButton/FunctionButtonList");
                if (xmlNodeFucttionButtonList != null && xmlNodeFucttionButtonList.HasChildNodes)
                {
                    // Only nodes two levels below FunctionButtonList get transferValue. Its direct
                    // children are traversed but not marked, and a direct child with no children
                    // contributes nothing.
                    foreach (XmlNode xmlNodeOption in xmlNodeFucttionButtonList.ChildNodes)
                    {
                        if (xmlNodeOption.HasChildNodes)
                        {
                            foreach (XmlNode xmlNodeOptionButton in xmlNodeOption.ChildNodes)
                            {
                                xmlNodeAttributeValue = CreateXmlAttribute_TransferValue(ref odProfile);
                                if (xmlNodeAttributeValue != null)
                                {
                                    xmlNodeOptionButton.Attributes.Append(xmlNodeAttributeValue);
                                }
                            }
                        }
                    }
                }

                // 録音モード[/Profile/AuthorInformation/Device/DeviceList/Device/ElementList/Element[@type="111"]/RecMode]
                XmlNode xmlNodeRecMode = xmlNodeRoot.SelectSingleNode("RecMode");
                UpdateTransferAttr_CommonValueLock(ref odProfile, xmlNodeRecMode);
            }
            catch (Exception trapedException)
            {
            }

            return Return.retSuccess;
        }

        /// <summary>
		/// プロファイル config.xml バージョン更新「1.0.10.0」 ⇒ 「1.0.10.1」
		/// </summary>
		/// <param name="profileVersion"></param>
		/// <param name="odProfile"></param>
		/// <param name="odDefault"></param>
		/// <returns></returns>
		protected Return UpdateConfigFile_1_0_10_0(ref string profileVersion, ref OdProfileData odProfile, OdDefaultData odDefault)
        {
            // Both documents are required; if either is missing, the version string and the
            // profile are left untouched and retError is returned.
            if (odProfile == null || odDefault == null)
            {
                return Return.retError;
            }

            // ハンズフリー録音
            UpdateConfigFile_1_0_10_0ForHandsFreeRecording(ref odProfile, odDefault);

            // config.xmlバージョン更新
            profileVersion = "1.0.10.1";
            SetProfileVersion(profileVersion, ref odProfile);

            // retSuccess here only means both documents were supplied.
            return Return.retSuccess;
        }

        /// <summary>
        /// プロファイル config.xml バージョン更新「1.0.10.0」 ⇒ 「1.0.10.1」
        /// </summary>
        /// <param name="odProfile"></param>
        /// <param name="odDefault"></param>
        /// <returns></returns>
        private Return UpdateConfigFile_1_0_10_0ForHandsFreeRecording(ref OdProfileData odProfile, OdDefaultData odDefault)
        {
            // The same XPath is used to test the profile and to read the default document, so the
            // copied node lands at the identical location.
            string strNode = strWfHandsFreeRecordingXPath;

            try
            {
                // This existence check makes the step idempotent: running the migration on an
                // already upgraded profile adds nothing.
                if (odProfile.getXmlNode(strNode) != null)
                {
                    // 既にノードが存在する場合は正常終了
                    return Return.retSuccess;
                }

                // 追加場所 [録音ワークフロー]
                XmlNode xmlNode = odProfile.getXmlNode(strWfDirectRecordingXPath).ParentNode;
                // The new node is appended as the last child of the parent of the direct-recording
                // node, making it a sibling of that node.
                if (xmlNode == null)
                {
                    return Return.retError;
                }

                // 追加ノード [ハンズフリー録音]
                XmlNode xmlNodeChild = odProfile.XML.ImportNode(odDefault.getXmlNode(strNode), true);
                // ImportNode with deep set to true copies the default node and all its descendants
                // into the profile's XmlDocument. A node owned by another document cannot be
                // appended without this import.
                if (xmlNodeChild == null)
                {
                    return Return.retError;
                }
                // The imported node is appended last; the order of the existing siblings is
                // unchanged.
                xmlNode.AppendChild(xmlNodeChild);
            }
            catch (Exception trapedException)
            {
                // Unlike the transfer-attribute helpers, the migration helpers turn exceptions
                // into retError.
                return Return.retError;
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// プロファイル config.xml バージョン更新「1.0.10.1」 ⇒ 「1.0.11.0」
        /// </summary>
        /// <param name="profileVersion"></param>
        /// <param name="odProfile"></param>
        /// <param name="odDefault"></param>
        /// <returns></returns>
        protected Return UpdateConfigFile_1_0_10_1(ref string profileVersion, ref OdProfileData odProfile, OdDefaultData odDefault)
        {
            if (odProfile == null || odDefault == null)
            {
                return Return.retError;
            }

            // AM[全ファイルを自動DO転送する]フォルダ設定
            UpdateConfigFile_1_0_10_1ForDownloadAllFiles(ref odProfile, odDefault);

            // ワークグループ
            UpdateConfigFile_1_0_10_1ForWorkgroup(ref odProfile, odDefault);

            // TM[認識終了時にタスク終了処理]
            UpdateConfigFile_1_0_10_1ForTranscribeEndStatus(ref odProfile, odDefault);

            // TMフォルダ[自動メール送信][自動FTP送信]
            UpdateConfigFile_1_0_10_1ForTmMailFtp(ref odProfile, odDefault);

            // [同期フォルダ名で名前を変更]
            UpdateConfigFile_1_0_10_1ForSyncFolderName(ref odProfile, odDefault);

            // config.xmlバージョン更新
            profileVersion = "1.0.11.0";
            // Five sub-steps run in a fixed order and their results are ignored; the version then
            // moves to 1.0.11.0.
            SetProfileVersion(profileVersion, ref odProfile);

            return Return.retSuccess;
        }

        /// <summary>
        /// [AM]プロファイル config.xml バージョン更新「1.0.10.1」 ⇒ 「1.0.11.0」 AM[全ファイルを自動DO転送する]フォルダ設定
        /// </summary>
        /// <param name="odProfile"></param>
        /// <param name="odDefault"></param>
        /// <returns></returns>
        private Return UpdateConfigFile_1_0_10_1ForDownloadAllFiles(ref OdProfileData odProfile, OdDefaultData odDefault)
        {
            // Reads the current per-folder auto-download settings through GetCfgFdFolderSimple,
            // then writes one combined flag through an XPath lookup.
            try
            {
                // AM/TMプロファイル対象フォルダ種別検索
                uint beginType;
                uint endType;
                // Folder types to scan: DM uses types 3 through 9, and every other model type uses
                // 103 through 109. Both ranges contain seven types.
                if (uiModelType == (uint)ModelType.DM)
                {
                    beginType = 3;
                    endType = 9;
                }
                else
                {
                    beginType = 103;
                    endType = 109;
                }

                // AMをXPath作成
                bool bAutoDownload = false;
                // The scan stops at the first folder whose uiAutoDownload is 1. Example: in a DM
                // profile where types 3 and 4 have 0 and type 5 has 1, the loop exits at i = 5
                // with bAutoDownload true.
                for (uint i = beginType; i <= endType; i++)
                {
                    CfgFdFolder cfgFdFolder = null;
                    // cfgFdFolder is filled through the out parameter and read right away; if it
                    // comes back null, the read throws into the catch and the step returns
                    // retError.
                    GetCfgFdFolderSimple(odProfile, i, out cfgFdFolder);
                    if (cfgFdFolder.uiAutoDownload == 1)
                    {
                        bAutoDownload = true;
                        break;
                    }
                }

                // AMノード作成
                System.Text.StringBuilder stringBuilderforXPath = new System.Text.StringBuilder();
                // {0} in strFdFolderListXPath is the model branch, and the appended predicate uses
                // {1} for the folder type: 2 for DM, 102 otherwise. The flag is therefore written
                // to that one folder's Actions/AutoDownload node.
                stringBuilderforXPath.AppendFormat(strFdFolderListXPath + @"[@type='{1}']/Actions/AutoDownload", (uiModelType == (uint)ModelType.DM) ? strDm : strTm, (uiModelType == (uint)ModelType.DM) ? 2u : 102u);
                XmlNode xmlNodeAutoDownload = odProfile.getXmlNode(stringBuilderforXPath.ToString());
                if (xmlNodeAutoDownload == null)
                {
                    // A profile without the target folder's AutoDownload node yields retError, and
                    // nothing has been written at that point.
                    return Return.retError;

                }
                // Written as "1" when any scanned folder auto-downloads, otherwise "0"; either way
                // the target folder's existing value is overwritten.
                xmlNodeAutoDownload.InnerText = ((uint)(bAutoDownload ? 1 : 0)).ToString();
            }
            catch (Exception trapedException)
            {
                return Return.retError;
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// プロファイル config.xml バージョン更新「1.0.10.1」 ⇒ 「1.0.11.0」 ワークグループ
        /// </summary>
        /// <param name="odProfile"></param>
        /// <param name="odDefault"></param>
        /// <returns></returns>
        private Return UpdateConfigFile_1_0_10_1ForWorkgroup(ref OdProfileData odProfile, OdDefaultData odDefault)
        {
            string strNode = strMnWorkgroupXPath;

            try
            {
                // Follows the same add-if-missing pattern as the hands-free step: unless the
                // profile already has a Workgroup node, one is copied from the default document
                // under the parent of the DeviceDetector node.
                if (odProfile.getXmlNode(strNode) != null)
                {
                    // 既にノードが存在する場合は正常終了
                    return Return.retSuccess;
                }

                // 追加場所 [管理]
                XmlNode xmlNode = odProfile.getXmlNode(strMnDeviceDetectorXPath).ParentNode;
                if (xmlNode == null)
                {
                    return Return.retError;
                }

                // 追加ノード [ワークグループ]
                XmlNode xmlNodeChild = odProfile.XML.ImportNode(odDefault.getXmlNode(strNode), true);
                if (xmlNodeChild == null)
                {
                    return Return.retError;
                }
                xmlNode.AppendChild(xmlNodeChild);
            }
            catch (Exception trapedException)
            {
                return Return.retError;
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// [TM]プロファイル config.xml バージョン更新「1.0.10.1」 ⇒ 「1.0.11.0」 TM[認識終了時にタスク終了処理]
        /// </summary>
        /// <param name="odProfile"></param>
        /// <param name="odDefault"></param>
        /// <returns></returns>
        private Return UpdateConfigFile_1_0_10_1ForTranscribeEndStatus(ref OdProfileData odProfile, OdDefaultData odDefault)
        {
            if (odDefault == null || odProfile == null)
            {
                return Return.retError;
            }

            // TMキーボードXPath作成
            string strTaskEnd = string.Format(strUsKeyboardXPath, strTm);
            // Builds the TM CommandList path for keyboard category "1", plus the Command path used
            // to read the template from the default document.
            string strCommandXPath = strTaskEnd + string.Format(@"/Keyboard/Category[@type=""{0}""]/CommandList", @"1");
            string strCommandNodeXPath = strCommandXPath + @"/Command";

            // The two arrays are parallel: entry i of each supplies the attribute values of the
            // i-th new Command, and iCount must match their length of five.
            string[] listInputStr = { @"124", @"125", @"126", @"127", @"128" };
            string[] listOutputStr = { @"131142", @"131152", @"131150", @"196678", @"196688" };
            int iCount = 5;

            try
            {
                for (int i = 0; i < iCount; i++)
                {
                    // Pairs the i-th entries of the two arrays; for example, i = 2 gives {"126",
                    // "131150"}.
                    string[] strArray = { listInputStr[i], listOutputStr[i] };

                    // デフォルト[TM]キーボードノード
                    XmlNode xmlNode = odDefault.getXmlNode(strCommandNodeXPath);

                    // The default Command node found by getXmlNode serves only as a template: it
                    // supplies the element name, the attribute names and the inner XML.
                    if (xmlNode != null)
                    {
                        // プロファイル[TM]キーボードノードを取得
                        XmlNode xmlNodeProfile = odProfile.getXmlNode(strCommandXPath);
                        // The CommandList must already exist in the profile; if it does not, this
                        // iteration adds nothing and no error is reported.
                        if (xmlNodeProfile != null)
                        {
                            // 子ノード作成
                            XmlElement element = odProfile.XML.CreateElement(xmlNode.Name);

                            // 子ノード属性作成
                            for (int j = 0; j < xmlNode.Attributes.Count; j++)
                            {
                                // Attribute j gets strArray[j], so the template's first attribute
                                // takes the listInputStr entry and its second the listOutputStr
                                // entry; the template's own attribute values are not copied.
                                // Example for i = 0: the first attribute is "124" and the second
                                // is "131142".
                                element.SetAttribute(xmlNode.Attributes[j].Name, strArray[j]);
                            }

                            // 子ノード InnerXMLへcopy
                            element.InnerXml = xmlNode.InnerXml;

                            // 子ノード追加
                            xmlNodeProfile.AppendChild(element);
                        }
                    }
                }
            }
            catch (Exception trapedException)
            {
                // Any exception, such as a template with more attributes than strArray has
                // entries, becomes retError; Command elements appended in earlier iterations stay
                // in the profile.
                return Return.retError;
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// [TM]プロファイル config.xml バージョン更新「1.0.10.1」 ⇒ 「1.0.11.0」 TMフォルダ[自動メール送信]
        /// </summary>
        /// <param name="odProfile"></param>
        /// <param name="odDefault"></param>
        /// <returns></returns>
        private Return UpdateConfigFile_1_0_10_1ForTmMailFtp(ref OdProfileData odProfile, OdDefaultData odDefault)
        {
            if (odDefault == null || odProfile == null)
            {
                return Return.retError;
            }

            Return retValue;
            try
            {
                retValue = Return.retSuccess;

                // フォルダーリストXPath作成
                System.Text.StringBuilder stringBuilderforXPath = new System.Text.StringBuilder();
                stringBuilderforXPath.AppendFormat(strFdFolderListXPath, strTm);

                // フォルダーリスト取得
                string strNode = stringBuilderforXPath.ToString();
                // Only the TM folder list is processed here; DM folders are not changed by this
                // step.
                XmlNodeList xmlNodeList = odProfile.getXmlNodes(strNode);

                // フォルダーリスト処理
                if ((xmlNodeList != null) && (Return.retSuccess == retValue))
                {
                    // Folders are processed in document order. The loop stops at the first folder
                    // for which building the mail and FTP nodes fails, and folders before it keep
                    // their new nodes.
                    foreach (XmlNode xmlNode in xmlNodeList)
                    {
                        // Checked at the top of each iteration, so the first failure ends
                        // processing before the next folder is touched.
                        if (Return.retSuccess != retValue)
                        {
                            break;
                        }

                        retValue = CreateMailFtpXmlToFolderXml(ref odProfile, xmlNode);
                    }
                }

                // 公開処理
                if (retValue == Return.retError)
                {
                    // A failure on any TM folder makes the whole step report retError.
                    return Return.retError;
                }
            }
            catch (Exception trapedException)
            {
                return Return.retError;
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// [メール][FTP]XML生成処理
        /// </summary>
        /// <param name="odPfData"></param>
        /// <param name="folderNode"></param>
        /// <returns></returns>
        [SuppressMessageAttribute("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "Microsoft Bug")]
        private Return CreateMailFtpXmlToFolderXml(ref OdProfileData odPfData, XmlNode folderNode)
        {
            // Builds four action elements from two literal templates and appends them to the given
            // folder's Actions node.
            try
            {
                // [メール送信]XML作成
                string strMailXml = @"<Enabled>0</Enabled><Profile>0</Profile><To/><ToList /><Cc/><CcList /><Bcc/><BccList /><Subject/><Body/><Prompt>0</Prompt>";

                // [FTP送信]XML作成
                string strFtpXml = @"<Enabled>0</Enabled><Profile>0</Profile><ProfileList /><Prompt>0</Prompt>";

                // <Actions>[メール送信]ノードを生成
                XmlElement elementAutoSendViaEmail = odPfData.XML.CreateElement(@"AutoSendViaEmail");
                // Each of the four action elements gets empty group and fixed attributes, the same
                // shape later used for SyncFolderName.
                elementAutoSendViaEmail.SetAttribute(@"group", string.Empty);
                elementAutoSendViaEmail.SetAttribute(@"fixed", string.Empty);
                // The mail template is assigned to two separate elements. Setting InnerXml parses
                // the fragment again each time, so the two elements share no child nodes.
                elementAutoSendViaEmail.InnerXml = strMailXml;

                // <Actions>[メール送信「実行時に宛先を選択する」]ノードを生成
                XmlElement elementAlternativeAutoMail = odPfData.XML.CreateElement(@"AlternativeAutoMail");
                elementAlternativeAutoMail.SetAttribute(@"group", string.Empty);
                elementAlternativeAutoMail.SetAttribute(@"fixed", string.Empty);
                elementAlternativeAutoMail.InnerXml = strMailXml;

                // <Actions>[FTP送信]ノードを生成
                XmlElement elementAutoSendViaFTP = odPfData.XML.CreateElement(@"AutoSendViaFTP");
                elementAutoSendViaFTP.SetAttribute(@"group", string.Empty);
                elementAutoSendViaFTP.SetAttribute(@"fixed", string.Empty);
                // The FTP template differs from the mail one: it has ProfileList in place of the
                // recipient, subject and body fields.
                elementAutoSendViaFTP.InnerXml = strFtpXml;

                // <Actions>[FTP送信「実行時に送信先を選択する」]ノードを生成
                XmlElement elementAlternativeAutoFTP = odPfData.XML.CreateElement(@"AlternativeAutoFTP");
                elementAlternativeAutoFTP.SetAttribute(@"group", string.Empty);
                elementAlternativeAutoFTP.SetAttribute(@"fixed", string.Empty);
                elementAlternativeAutoFTP.InnerXml = strFtpXml;

                // <Actions>[メール送信]ノードを追加
                XmlNode xmlNodeActions = folderNode.SelectSingleNode("Actions");
                // The folder must have an Actions child; otherwise SelectSingleNode yields null,
                // the append throws, and the catch returns retError. The four elements are
                // appended in the order email, alternative email, FTP, alternative FTP.
                xmlNodeActions.AppendChild(elementAutoSendViaEmail);
                xmlNodeActions.AppendChild(elementAlternativeAutoMail);
                xmlNodeActions.AppendChild(elementAutoSendViaFTP);
                xmlNodeActions.AppendChild(elementAlternativeAutoFTP);
            }
            catch (Exception exec)
            {
                // Returning retError here stops the folder loop in
                // UpdateConfigFile_1_0_10_1ForTmMailFtp.
                return Return.retError;
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// [AM,TM]プロファイル config.xml バージョン更新「1.0.10.1」 ⇒ 「1.0.11.0」 [同期フォルダ名で名前を変更]
        /// </summary>
        /// <param name="odProfile"></param>
        /// <param name="odDefault"></param>
        /// <returns></returns>
        private Return UpdateConfigFile_1_0_10_1ForSyncFolderName(ref OdProfileData odProfile, OdDefaultData odDefault)
        {
            if (odDefault == null || odProfile == null)
            {
                return Return.retError;
            }

            try
            {
                // フォルダーリスト取得
                string[] strNodeList = { string.Format(strFdFolderListXPath, strDm), string.Format(strFdFolderListXPath, strTm) };
                // Both the DM and the TM folder lists are visited, whatever uiModelType is.
                foreach (string strNode in strNodeList)
                {
                    XmlNodeList xmlNodeList = odProfile.getXmlNodes(strNode);
                    if (xmlNodeList != null)
                    {
                        foreach (XmlNode xmlNode in xmlNodeList)
                        {
                            // Attribultes is the element name as the profile spells it; folders
                            // without it are skipped.
                            XmlNode xmlNodeChildAttribuites = xmlNode.SelectSingleNode("Attribultes");
                            if (xmlNodeChildAttribuites != null)
                            {
                                // The element is only added when absent, so reruns leave existing
                                // SyncFolderName values intact; new ones start at "0".
                                if (xmlNodeChildAttribuites.SelectSingleNode("SyncFolderName") == null)
                                {
                                    // The element is created by the profile document, so it can be
                                    // appended without an import.
                                    XmlElement element = odProfile.XML.CreateElement("SyncFolderName");
                                    element.SetAttribute("group", string.Empty);
                                    element.SetAttribute("fixed", string.Empty);
                                    element.InnerXml = "0";
                                    xmlNodeChildAttribuites.AppendChild(element);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception trapedException)
            {
                return Return.retError;
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// プロファイル config.xml バージョン更新「1.0.11.0」 ⇒ 「1.0.12.0」
        /// </summary>
        /// <param name="profileVersion"></param>
        /// <param name="odProfile"></param>
        /// <param name="odDefault"></param>
        /// <returns></returns>
        protected Return UpdateConfigFile_1_0_11_0(ref string profileVersion, ref OdProfileData odProfile, OdDefaultData odDefault)
        {
            if (odProfile == null || odDefault == null)
            {
                return Return.retError;
            }

            // AM,TM ルートフォルダを初期化する
            UpdateConfigFile_1_0_11_0ForRootFolder(ref odProfile, odDefault);

            // フォルダツリーの「フォルダタイプ」が「Local Repository」の場合に [ローカルモード保留格納場所]追加する
            UpdateConfigFile_1_0_11_0ForLocalModePath(ref odProfile, odDefault);

            // DM/TM [表示オプション]追加
            UpdateConfigFile_1_0_11_0ForViewableOptions(ref odProfile, odDefault);

            // config.xmlバージョン更新
            profileVersion = "1.0.12.0";
            // Three sub-steps run and their results are ignored; the version then moves to
            // 1.0.12.0.
            SetProfileVersion(profileVersion, ref odProfile);

            return Return.retSuccess;
        }

        /// <summary>
        /// プロファイル config.xml バージョン更新「1.0.11.0」 ⇒ 「1.0.12.0」 AM,TM ルートフォルダを初期化する
        /// </summary>
        /// <param name="odProfile"></param>
        /// <param name="odDefault"></param>
        /// <returns></returns>
        private Return UpdateConfigFile_1_0_11_0ForRootFolder(ref OdProfileData odProfile, OdDefaultData odDefault)
        {
            // Runs for DM and then TM, copying each model's RootFolder node from the default
            // document into that model's FolderDesign node.
            string[] listModel = { strDm, strTm };
            foreach (string strModel in listModel)
            {
                // ノード追加
                string strNodeRootFolder = string.Format(strFdRootFolderXPath, strModel);
                // FolderDesign is the insertion point; RootFolder is copied from the same path in
                // the default document.
                string strNodeFolderDesign = string.Format(strFdFolderDesignXPath, strModel);

                try
                {
                    if (odProfile.getXmlNode(strNodeRootFolder) != null)
                    {
                        // 既にノードが存在する場合は正常終了
                        return Return.retSuccess;
                    }

                    // 追加場所 [機能設計]
                    XmlNode xmlNode = odProfile.getXmlNode(strNodeFolderDesign);
                    if (xmlNode == null)
                    {
                        return Return.retError;
                    }

                    // 追加ノード [ルートフォルダ]
                    XmlNode xmlNodeCire = odProfile.XML.ImportNode(odDefault.getXmlNode(strNodeRootFolder), true);
                    if (xmlNodeCire == null)
                    {
                        return Return.retError;
                    }

                    // Dictation フォルダの存在確認
                    XmlNode xmlNodeDictation = xmlNodeCire.SelectSingleNode(@"Dictation");
                    // The imported copy must contain a Dictation child; otherwise nothing is
                    // appended and retError is returned.
                    if (xmlNodeDictation == null)
                    {
                        return Return.retError;
                    }

                    // Appended only after the Dictation check passes, so the profile never
                    // receives a RootFolder copy without Dictation.
                    xmlNode.AppendChild(xmlNodeCire);
                }
                catch (Exception trapedException)
                {
                    return Return.retError;
                }
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// [AM,TM]プロファイル config.xml バージョン更新「1.0.11.0」 ⇒ 「1.0.12.0」 ローカルモード保留格納場所
        /// </summary>
        /// <param name="odProfile"></param>
        /// <param name="odDefault"></param>
        /// <returns></returns>
        private Return UpdateConfigFile_1_0_11_0ForLocalModePath(ref OdProfileData odProfile, OdDefaultData odDefault)
        {
            string[] listModel = { strDm, strTm };
            foreach (string strModel in listModel)
            {
                // フォルダーリスト取得
                string strNode = string.Format(strFdFolderListXPath, strModel);
                try
                {
                    XmlNodeList xmlNodeList = odProfile.getXmlNodes(strNode);
                    // A null folder list for either model ends the step with retError; if DM hits
                    // this, TM is not processed.
                    if (xmlNodeList == null)
                    {
                        return Return.retError;
                    }

                    // フォルダーリスト処理
                    foreach (XmlNode xmlNode in xmlNodeList)
                    {
                        // フォルダー属性[ローカルモード保留格納場所]表示可否チェック
                        XmlNode xmlNodeLocalModePath = xmlNode.SelectSingleNode("Attribultes/LocalModePath");
                        // Only folders that already have Attribultes/LocalModePath are changed;
                        // that node gets empty group and fixed attributes, like the other nodes
                        // added during migration.
                        if (xmlNodeLocalModePath != null)
                        {
                            // [ローカルモード保留格納場所]設定
                            // [@group="*"]
                            XmlAttribute xmlNodeAttributeGroup = odProfile.XML.CreateAttribute(@"group");
                            // Both attributes are set to empty strings.
                            // XmlAttributeCollection.Append replaces an existing attribute of the
                            // same name, so a rerun does not produce duplicates.
                            xmlNodeAttributeGroup.Value = string.Empty;
                            xmlNodeLocalModePath.Attributes.Append(xmlNodeAttributeGroup);

                            // [@fixed="*"]
                            XmlAttribute xmlNodeAttributeFixed = odProfile.XML.CreateAttribute(@"fixed");
                            xmlNodeAttributeFixed.Value = string.Empty;
                            xmlNodeLocalModePath.Attributes.Append(xmlNodeAttributeFixed);
                        }
                    }
                }
                catch (Exception trapedException)
                {
                    return Return.retError;
                }
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// プロファイル config.xml バージョン更新「1.0.11.0」 ⇒ 「1.0.12.0」 AM,TM ルートフォルダを設定する
        /// </summary>
        /// <param name="odProfile"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        protected Return UpdateConfigFile_1_0_11_0ForSetRootFolder(ref OdProfileData odProfile, string path)
        {
            // Writes the same path as the text of the Dictation root folder node, first for DM and
            // then for TM. A missing node for either model returns retError; when the TM node is
            // the missing one, the DM value has already been written.
            string[] listModel = { strDm, strTm };
            foreach (string strModel in listModel)
            {
                // ノードをセット
                string strNode = string.Format(strFdRootFolderDictatioinXPath, strModel);
                try
                {
                    XmlNode xmlNode = odProfile.getXmlNode(strNode);
                    if (xmlNode == null)
                    {
                        return Return.retError;
                    }

                    // Setting InnerText replaces the node's existing content with path.
                    xmlNode.InnerText = path;
                }
                catch (Exception trapedException)
                {
                    return Return.retError;
                }
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// プロファイル config.xml バージョン更新「1.0.11.0」 ⇒ 「1.0.12.0」 DM/TM [表示オプション]追加
        /// </summary>
        /// <param name="odProfile"></param>
        /// <param name="odDefault"></param>
        /// <returns></returns>
        private Return UpdateConfigFile_1_0_11_0ForViewableOptions(ref OdProfileData odProfile, OdDefaultData odDefault)
        {
            string strNode = strMnViewableOptionsXPath;

            try
            {
                if (odProfile.getXmlNode(strNode) != null)
                {
                    // 既にノードが存在する場合は正常終了
                    return Return.retSuccess;
                }

                // 追加場所 [管理]
                XmlNode xmlNode = odProfile.getXmlNode(strMnDeviceDetectorXPath).ParentNode;
                // Anchored like the Workgroup step: ViewableOptions is appended under the parent
                // of the DeviceDetector node, unless the profile already has it.
                if (xmlNode == null)
                {
                    return Return.retError;
                }

                // 追加ノード [表示オプション]
                XmlNode xmlNodeViewableOptions = odProfile.XML.ImportNode(odDefault.getXmlNode(strNode), true);
                // A null import result stops the step before anything is appended.
                if (xmlNodeViewableOptions == null)
                {
                    return Return.retError;
                }
                xmlNode.AppendChild(xmlNodeViewableOptions);
            }
            catch (Exception trapedException)
            {
                return Return.retError;
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// プロファイル config.xml バージョン更新「1.0.12.0」 ⇒ 「1.0.13.0」
        /// </summary>
        /// <param name="profileVersion"></param>
        /// <param name="odProfile"></param>
        /// <param name="odDefault"></param>
        /// <returns></returns>
        protected Return UpdateConfigFile_1_0_12_0(ref string profileVersion, ref OdProfileData odProfile, OdDefaultData odDefault)
        {
            if (odProfile == null || odDefault == null)
            {
                return Return.retError;
            }

            // 復号フォーマット対応
            UpdateConfigFile_1_0_12_0ForEncryptionFormat(ref odProfile, odDefault);

            // 対応ドキュメント種別と受信ドキュメント拡張子にRTF,DOCXが含まれているかをチェックし、
            // 含まれていない場合には追加する
            UpdateConfigFile_1_0_12_0forDocumentExtension(ref odProfile, odDefault);

            // config.xmlバージョン更新
            profileVersion = "1.0.13.0";
            // Two sub-steps run and their results are ignored; the version then moves to 1.0.13.0.
            SetProfileVersion(profileVersion, ref odProfile);

            return Return.retSuccess;
        }

        /// <summary>
        /// プロファイル config.xml バージョン更新「1.0.12.0」 ⇒ 「1.0.13.0」 復号フォーマット追加
        /// </summary>
        /// <param name="odProfile"></param>
        /// <param name="odDefault"></param>
        /// <returns></returns>
        private Return UpdateConfigFile_1_0_12_0ForEncryptionFormat(ref OdProfileData odProfile, OdDefaultData odDefault)
        {
            // AM,TM 各フォルダの属性に復号フォーマット(Attribultes/EncryptionFormat)を追加
            AppendNodeForFolder(ref odProfile, odDefault, "Attribultes", "EncryptionFormat");

            // Always retSuccess, because AppendNodeForFolder's result is not passed on.
            return Return.retSuccess;
        }

        /// <summary>
        /// プロファイル config.xml バージョン更新「1.0.12.0」 ⇒ 「1.0.13.0」 自動受信ドキュメント抽出「ファイル拡張子」に「;RTF」「;DOCX」を追加する
        /// </summary>
        /// <param name="odProfile"></param>
        /// <param name="odDefault"></param>
        /// <returns></returns>
        private Return UpdateConfigFile_1_0_12_0forDocumentExtension(ref OdProfileData odProfile, OdDefaultData odDefault)
        {
            // Three targets are updated in order: the two root folders' document-type lists, then
            // the received-document extension list. A failure partway through leaves the earlier
            // changes in place.
            try
            {
                // [AM,TM]ルートフォルダのSupportDocumentTypeに
                // "RTF","DOCX"が無ければ追加する(空の場合は"TXT;RTF;DOC;DOCX")
                string[] strRootFolderXPath = {
                    // AM
                    "/Profile/AuthorInformation/FolderDesign/FolderList/Folder[@parent=0][@type=18]/Attribultes/SupprotDocumentType",
                    // TM
                    "/Profile/TranscriptionInformation/FolderDesign/FolderList/Folder[@parent=0][@type=119]/Attribultes/SupprotDocumentType"
                };

                // The AuthorInformation root folder (type 18) and the TranscriptionInformation
                // root folder (type 119), both with parent 0, must each have the
                // SupprotDocumentType node named in the path; if one is missing, retError is
                // returned immediately.
                foreach (string nodeXpath in strRootFolderXPath)
                {
                    XmlNode node = odProfile.getXmlNode(nodeXpath);
                    if (null == node)
                    {
                        return Return.retError;
                    }

                    string parameters = node.InnerText;
                    // An empty or whitespace-only list is replaced by the full default
                    // "TXT;RTF;DOC;DOCX".
                    if (IsNullOrWhiteSpace(parameters))
                    {
                        node.InnerText = "TXT;RTF;DOC;DOCX";
                        continue;
                    }

                    // Uppercasing makes the substring checks ignore case, and the stored value
                    // stays uppercase even when nothing is appended. Example: "txt;doc" becomes
                    // "TXT;DOC", gains ";RTF" and then ";DOCX", and ends as "TXT;DOC;RTF;DOCX".
                    parameters = parameters.ToUpper();
                    // Contains is a substring test, so any entry containing RTF counts. "DOC"
                    // alone does not contain "DOCX", so it still triggers the DOCX append.
                    if (!parameters.Contains("RTF"))
                    {
                        parameters += ";RTF";
                    }
                    if (!parameters.Contains("DOCX"))
                    {
                        parameters += ";DOCX";
                    }

                    // The uppercased, possibly extended string replaces the node's text.
                    node.InnerText = parameters;
                }

                //
                // Dataセクションに
                // RTF,DOCXが入っていない場合はExtensionを追加する
                //
                string strDataNodeXpath = "/Profile/AuthorInformation/Workflow/Receive/ReceivedDocument/ExtensionList";
                XmlNode existedDataNode = odProfile.getXmlNode(strDataNodeXpath);
                // The ReceivedDocument ExtensionList must exist; if it is absent, retError is
                // returned after the root folder lists have already been changed.
                if (null == existedDataNode)
                {
                    return Return.retError;
                }

                XmlNodeList childNodeList = existedDataNode.ChildNodes;
                if (null == childNodeList)
                {
                    // コンフィグにExtensionが
                    // 一つもないのでデフォルトの値を適用する
                    XmlNodeList defaultChildNodeList = odDefault.getXmlNodes(strDataNodeXpath);
                    if (null == defaultChildNodeList)
                    {
                        return Return.retError;
                    }

                    foreach (XmlNode importChild in defaultChildNodeList)
                    {
                        XmlNode appended = odProfile.XML.ImportNode(importChild, true);
                        if (null == existedDataNode.AppendChild(appended))
                        {
                            return Return.retError;
                        }
                    }
                    return Return.retSuccess;
                }

                // RTF,DOCXが含まれているかチェックする
                bool isIncludeRtf = false;
                bool isIncludeDocx = false;
                // Entries are matched case-insensitively on their text, and a matching entry whose
                // enable is "0" is switched to "1". Each matching Extension must have an enable
                // attribute, because its Value is read directly.
                foreach (XmlNode childNode in childNodeList)
                {
                    if (0 == string.Compare(childNode.InnerText, "RTF", true))
                    {
                        if ("0" == childNode.Attributes["enable"].Value)
                        {
                            childNode.Attributes["enable"].Value = "1";
                        }
                        isIncludeRtf = true;
                    }
                    else if (0 == string.Compare(childNode.InnerText, "DOCX", true))
                    {
                        if ("0" == childNode.Attributes["enable"].Value)
                        {
                            childNode.Attributes["enable"].Value = "1";
                        }
                        isIncludeDocx = true;
                    }
                }

                // RTFが一つもない場合は ";RTF"を作る
                if (false == isIncludeRtf)
                {
                    // Extension エレメントを作る
                    XmlElement addElement = odProfile.XML.CreateElement("Extension");

                    // Extension タグに属性を付加する
                    addElement.SetAttribute("enable", "1");

                    // 値を設定 
                    addElement.InnerText = "RTF";

                    // Extension 追加
                    existedDataNode.AppendChild(addElement);
                }

                // DOCXが一つもない場合は ";DOCX"を作る
                if (false == isIncludeDocx)
                {
                    // Extension エレメントを作る
                    XmlElement addElement = odProfile.XML.CreateElement("Extension");

                    // Extension タグに属性を付加する
                    addElement.SetAttribute("enable", "1");

                    // 値を設定 
                    addElement.InnerText = "DOCX";

                    // Extension 追加
                    existedDataNode.AppendChild(addElement);
                }
            }
            catch (Exception trapedException)
            {
                return Return.retError;
            }
            return Return.retSuccess;
        }

        /// <summary>
        /// [DM,TM]プロファイル 各フォルダノードの指定パス下に、存在しないノードをデフォルトから追加する
        /// </summary>
        /// <param name="odProfile"></param>
        /// <param name="odDefault"></param>
        /// <param name="strBasePath"></param>
        /// <param name="strAddPath"></param>
        /// <returns></returns>
        private Return AppendNodeForFolder(ref OdProfileData odProfile, OdDefaultData odDefault, string strBasePath, string strAddPath)
        {
            if (odDefault == null || odProfile == null)
            {
                return Return.retError;
            }

            try
            {
                // フォルダーリスト取得
                string[] strNodeList = { string.Format(strFdFolderListXPath, strDm), string.Format(strFdFolderListXPath, strTm) };
                // Visits the DM folder list and then the TM one; a list that getXmlNodes reports
                // as null is skipped rather than treated as an error.
                foreach (string strNode in strNodeList)
                {
                    XmlNodeList xmlNodeList = odProfile.getXmlNodes(strNode);
                    if (xmlNodeList == null)
                    {
                        continue;
                    }

                    foreach (XmlNode xmlNode in xmlNodeList)
                    {
                        // strBasePath and strAddPath are relative XPaths evaluated against each
                        // folder node.
                        XmlNode xmlNodeChildAttribuites = xmlNode.SelectSingleNode(strBasePath);
                        if (xmlNodeChildAttribuites != null)
                        {
                            // Only folders whose base node exists and lacks the child are updated,
                            // so repeated runs never add the child twice.
                            if (xmlNodeChildAttribuites.SelectSingleNode(strAddPath) == null)
                            {
                                // The default node is looked up at the matching folder-list path.
                                // Example: with base "Attribultes" and add "EncryptionFormat", the
                                // path is strNode + "/Attribultes/EncryptionFormat", and the node
                                // getXmlNode returns for it in the default document is
                                // deep-imported.
                                string strAppendPath = strNode + "/" + strBasePath + "/" + strAddPath;
                                XmlNode appended = odProfile.XML.ImportNode(odDefault.getXmlNode(strAppendPath), true);
                                if (appended == null)
                                {
                                    // Stops at the first folder where the import yields null;
                                    // earlier folders keep the copies already appended.
                                    return Return.retError;
                                }
                                xmlNodeChildAttribuites.AppendChild(appended);
                            }
                        }
                    }
                }
            }
            catch (Exception trapedException)
            {
                return Return.retError;
            }
            return Return.retSuccess;
        }

        /// <summary>
        /// Null/ホワイトスペースのみの文字列を検出する
        /// </summary>
        /// <param name="value">検索するString</param>
        /// <returns>Null/ホワイトスペースのみの場合はtrueを返す</returns>
        private bool IsNullOrWhiteSpace(string value)
        {
            // Examples: null or "" returns true here; "  \t" trims to "" and returns true below; "
            // a " returns false.
            if (String.IsNullOrEmpty(value))
            {
                return true;
            }

            string trimValue = value.Trim();

            if (String.IsNullOrEmpty(trimValue))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// プリファレンス config.xml バージョン更新 [""] ⇒ 「1.0.3.0」
        /// </summary>
        /// <param name="profileVersion"></param>
        /// <returns></returns>
        protected Return UpdatePreferenceFile_0(ref string profileVersion)
        {
            // Works on the odAppliData and odDefaultAppliData fields rather than on parameters,
            // and both must be present.
            if (odDefaultAppliData == null || odAppliData == null)
            {
                return Return.retError;
            }

            try
            {
                // Playback各Windowの位置を更新する
                for (int i = 0; i < 2; ++i)
                {
                    // i = 0 and i = 1 produce the module keys "1" and "2", which the existing
                    // comment maps to DM and TM.
                    string strModule = ((uint)(i + 1)).ToString();					// DM/TM
                    string strPlayBack = string.Format(strUsrPlaybackControlBarXPath, strModule);
                    // The target is the position child of the module's playback control bar.
                    string strWindowPos = strPlayBack + @"/position";

                    // <root>/<module>/<window_configuration>/<main_window>/<playback_control_bar>/<position>
                    // 位置追加
                    XmlNode xmlNode = odDefaultAppliData.getXmlNode(strWindowPos);
                    // A position node is only added when the default data has one and the user
                    // data lacks one, so existing positions are kept.
                    if (xmlNode != null && odAppliData.getXmlNode(strWindowPos) == null)
                    {
                        // The user data must already have the playback control bar; otherwise this
                        // module is skipped.
                        XmlNode xmlNodePlayBackBar = odAppliData.getXmlNode(strPlayBack);
                        if (xmlNodePlayBackBar != null)
                        {
                            // 追加ノード [位置]
                            XmlElement element = odAppliData.XML.CreateElement(xmlNode.Name);

                            // 属性
                            for (int j = 0; j < xmlNode.Attributes.Count; j++)
                            {
                                // Unlike the TM keyboard step, the attributes are copied together
                                // with their default values.
                                element.SetAttribute(xmlNode.Attributes[j].Name, xmlNode.Attributes[j].Value);
                            }

                            // 値
                            element.InnerXml = xmlNode.InnerXml;

                            // [位置]ノードを追加
                            if (xmlNodePlayBackBar.AppendChild(element) == null)
                            {
                                // A failed append returns retError before the version is set. An
                                // exception, by contrast, is swallowed by the bare catch, and the
                                // version is still advanced to 1.0.3.0.
                                return Return.retError;
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            // preference.xml  config.xmlバージョン更新
            profileVersion = "1.0.3.0";
            SetPreferenceVersion(profileVersion);
            return Return.retSuccess;
        }
        #endregion
    }
}

/*
 * Upgrades an operator profile XML document one schema version at a time by copying in elements
 * that the default configuration document has but the profile lacks. Each protected
 * UpdateConfigFile_ method handles one version step. It looks up a node in odDefault by XPath and
 * skips it when the profile already has it or has no parent at the expected place. Otherwise it
 * builds a new element in the profile's own document with the default's attributes and inner XML,
 * appends it, then writes the next version through profileVersion and SetProfileVersion. Several
 * steps visit both priorities, strDm then strTm, by filling XPath format strings the class shares.
 * Most insertions swallow exceptions, so a step usually advances the version even when some
 * insertions were skipped.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.XPath;

namespace OptionManagement
{
    public partial class IOptionManager
    {
        #region UpdateConfigFile mode; 0.0.1.0 => 1.0.1.0
        protected Return UpdateConfigFile_0_0_1(ref string profileVersion, ref OdProfileData odProfile, OdDefaultData odDefault)
        {
            // 引数チェック
            if (odDefault == null
                || odProfile == null)
            {
                return Return.retError;
            }

            // The try covers both insertions; an exception anywhere inside abandons the remaining
            // insertions but still falls through to the version update below.
            try
            {
                // Two passes: i == 0 selects strDm and i == 1 selects strTm, so the same XPath
                // template is tried under both priority roots.
                for (int i = 0; i < 2; i++)
                {
                    string strPriority = (i == 0) ? strDm : strTm;

                    // strWfLoggingXPath is a format string whose {0} receives the priority, so one
                    // template yields the DM path on the first pass and the TM path on the second.
                    string strWfLoggingXPath2 = string.Format(strWfLoggingXPath, strPriority);
                    // The default document is the source; when it has no logging node for this
                    // priority there is nothing to copy and the pass is skipped.
                    XmlNode nodeDefault = odDefault.getXmlNode(strWfLoggingXPath2);
                    if (nodeDefault == null)
                    {
                        continue;
                    }

                    XmlNode nodeProfile = odProfile.getXmlNode(strWfLoggingXPath2);
                    if (nodeProfile != null)
                    {
                        // An existing node in the profile is kept as is, so rerunning the step
                        // adds no duplicate and never overwrites the operator's values.
                        continue;
                    }

                    // The parent comes from a separate template, strWfRootXPath; if the profile
                    // lacks it the priority is skipped rather than creating missing ancestors.
                    string strExpectedPath = string.Format(strWfRootXPath, strPriority);

                    XmlNode nodeAdd = odProfile.getXmlNode(strExpectedPath);
                    if (nodeAdd == null)
                    {
                        continue;
                    }

                    // The element is created by the profile's XmlDocument because
                    // XmlNode.AppendChild rejects a node owned by another document; copying the
                    // attributes and then InnerXml rebuilds the default element inside the
                    // profile.
                    XmlElement nodeNew = odProfile.XML.CreateElement(nodeDefault.Name);

                    for (int j = 0; j < nodeDefault.Attributes.Count; j++)
                    {
                        nodeNew.SetAttribute(nodeDefault.Attributes[j].Name, nodeDefault.Attributes[j].Value);
                    }
                    // Assigning InnerXml parses the default's child markup, so nested elements and
                    // text come across in one step, while the attributes were set on the element
                    // itself just above.
                    nodeNew.InnerXml = nodeDefault.InnerXml;

                    // AppendChild returns the added node, so null is treated as failure and aborts
                    // the whole step with retError.
                    if (nodeAdd.AppendChild(nodeNew) == null)
                    {
                        return Return.retError;
                    }
                }

                //
                // 機種名が「DS-5000/5000iD」のDevice に<CueReviewSound>を追加
                //

                // XPath
                string strDeviceXPath = "/Profile/AuthorInformation/Device/DeviceList/Device[@name='DS-5000/5000iD']/ElementList/Element[@type='101'][@id='1']";
                // <CueReviewSound /> ノード 
                string strCueRewButtonErrorXPath = strDeviceXPath + "/CueReviewSound";

                // Same three-part check for <CueReviewSound>: it must exist in the default, be
                // absent from the profile, and the profile must have the DS-5000/5000iD element of
                // type 101, id 1 as parent; if any test fails the insertion is silently skipped.
                XmlNode nodeCueRewButtonError = odDefault.getXmlNode(strCueRewButtonErrorXPath);

                if (nodeCueRewButtonError != null)
                {
                    if (odProfile.getXmlNode(strCueRewButtonErrorXPath) == null)
                    {
                        XmlNode nodeDevice = odProfile.getXmlNode(strDeviceXPath);
                        if (nodeDevice != null)
                        {
                            // デフォルト構成ファイルから取得してきた<CueReviewSound>要素の内容を格納する、新しい<CueReviewSound>ノードを作成する
                            XmlElement addElement = odProfile.XML.CreateElement(nodeCueRewButtonError.Name);
                            // 属性値を設定する
                            for (int i = 0; i < nodeCueRewButtonError.Attributes.Count; i++)
                            {
                                addElement.SetAttribute(nodeCueRewButtonError.Attributes[i].Name,
                                    nodeCueRewButtonError.Attributes[i].Value);
                            }
                            // 中身（Value値を格納する）
                            addElement.InnerXml = nodeCueRewButtonError.InnerXml;

                            // nodeDeviceに、新しく作成した要素を追加する
                            if (nodeDevice.AppendChild(addElement) == null)
                            {
                                return Return.retError;
                            }
                        }
                    }
                }
            }
            catch
            {
                // 例外が発生しても更新を中断しない
            }

            profileVersion = "1.0.1.0";
            SetProfileVersion(profileVersion, ref odProfile);
            // Optionは必ずある前提でfalse返さない
            return Return.retSuccess;
        }
        #endregion UpdateConfigFile mode; 0.0.1.0 => 1.0.1.0



        #region UpdateConfigFile mode; 1.0.1.0 => 1.0.2.0

        protected Return UpdateConfigFile_1_0_1_0(ref string profileVersion, ref OdProfileData odProfile, OdDefaultData odDefault)
        {
            if (odDefault == null
                || odProfile == null)
            {
                return Return.retError;
            }

            try
            {
                // XPath
                string strBasePath = "/Profile/AuthorInformation/Device/DeviceList/Device[@name='DS-5000/5000iD']/ElementList/Element[@type='112'][@id='12']/HandsFreeSetting[@group=''][@fixed='']";
                // The predicates [@group=''][@fixed=''] match only a HandsFreeSetting that carries
                // both attributes with empty values; one that lacks either attribute is not
                // selected, so nothing is added under it.
                string strModelPath = strBasePath + "/Model";

                // default config からインポートしたDOM
                XmlNode nodeModel = odDefault.getXmlNode(strModelPath);

                // The profile is only queried once the default is known to have a <Model> to copy;
                // both conditions must hold before a parent is looked up.
                if (nodeModel != null && odProfile.getXmlNode(strModelPath) == null)
                {
                    // The parent is the HandsFreeSetting node itself; if the profile has no such
                    // node the insertion is skipped without error.
                    XmlNode nodeExistNodeList = odProfile.getXmlNode(strBasePath);
                    if (nodeExistNodeList != null)
                    {
                        // デフォルト構成ファイルから取得してきた<Model>要素の内容を
                        // 格納する、新しい<Model>ノードを作成する
                        XmlElement addElement = odProfile.XML.CreateElement(nodeModel.Name);
                        // 属性値を設定する
                        for (int j = 0; j < nodeModel.Attributes.Count; j++)
                        {
                            addElement.SetAttribute(nodeModel.Attributes[j].Name,
                                nodeModel.Attributes[j].Value);
                        }
                        // 中身（Value値を格納する）
                        addElement.InnerXml = nodeModel.InnerXml;

                        if (nodeExistNodeList.AppendChild(addElement) == null)
                        {
                            return Return.retError;
                        }
                    }
                }
            }
            catch
            {
                // 例外が発生しても更新を中断しない
            }

            // This loop runs outside any try and after the <Model> insertion, so an exception here
            // leaves the <Model> change in the profile while the method never reaches the version
            // update.
            for (int i = 0; i < 2; i++)
            {
                string strPriority = (i == 0) ? strDm : strTm;

                // cstrDeviceSelectedDevicePath and cstrDvRootXPath each take the priority as {0};
                // the first names the node to copy, the second the profile node that receives it.
                string strExpectedPath = string.Format(cstrDeviceSelectedDevicePath, strPriority);
                XmlNode nodeDefault = odDefault.getXmlNode(strExpectedPath);
                XmlNode nodeProfile = odProfile.getXmlNode(strExpectedPath);
                if (nodeDefault != null && nodeProfile == null)
                {
                    // 正しい期待パスが存在しない場合
                    string strCompanion = string.Format(cstrDvRootXPath, strPriority);
                    // A profile without the companion parent for this priority is passed over
                    // silently, and the loop moves on to the next priority.
                    XmlNode nodeCompanion = odProfile.getXmlNode(strCompanion);
                    if (nodeCompanion != null)
                    {
                        XmlElement addElement = odProfile.XML.CreateElement(nodeDefault.Name);
                        // nodeDefaultのAttributeを追加
                        for (int j = 0; j < nodeDefault.Attributes.Count; j++)
                        {
                            XmlAttribute attr = nodeDefault.Attributes[j];
                            addElement.SetAttribute(attr.Name, attr.Value);
                        }
                        addElement.InnerXml = nodeDefault.InnerXml;
                        if (nodeCompanion.AppendChild(addElement) == null)
                        {
                            return Return.retError;
                        }
                    }
                }
            }

            profileVersion = "1.0.2.0";
            SetProfileVersion(profileVersion, ref odProfile);
            // Optionは必ずある前提でfalse返さない
            return Return.retSuccess;
        }

        #endregion UpdateConfigFile mode; 1.0.1.0 => 1.0.2.0



        #region UpdateConfigFile mode; 1.0.2.0 => 1.0.3.0

        protected Return UpdateConfigFile_1_0_2_0(ref string profileVersion, ref OdProfileData odProfile, OdDefaultData odDefault)
        {
            if (odDefault == null
                || odProfile == null)
            {
                return Return.retError;
            }

            try
            {
                // strUsGeneralXPath formatted with strTm is both the parent that receives the node
                // and the prefix of the path being checked.
                string strExpectedPath = string.Format(strUsGeneralXPath, strTm);
                string strInsertNodeXPath = strExpectedPath + "/SystemSoundSetting";
                XmlNode nodeDefault = odDefault.getXmlNode(strInsertNodeXPath);
                XmlNode nodeProfile = odProfile.getXmlNode(strInsertNodeXPath);
                // The default must supply the node and the profile must not have it yet, so a
                // second run changes nothing.
                if (nodeDefault != null && nodeProfile == null)
                {
                    // 正しい期待パスが存在しない場合
                    XmlNode nodeUserSetting = odProfile.getXmlNode(strExpectedPath);
                    if (nodeUserSetting != null)
                    {
                        XmlElement addElement = odProfile.XML.CreateElement(nodeDefault.Name);
                        // nodeDefaultのAttributeを追加
                        for (int j = 0; j < nodeDefault.Attributes.Count; j++)
                        {
                            XmlAttribute attr = nodeDefault.Attributes[j];
                            addElement.SetAttribute(attr.Name, attr.Value);
                        }
                        addElement.InnerXml = nodeDefault.InnerXml;
                        if (nodeUserSetting.AppendChild(addElement) == null)
                        {
                            return Return.retError;
                        }
                    }
                }
            }
            catch
            {
                // 例外が発生しても更新を中断しない
            }

            profileVersion = "1.0.3.0";
            SetProfileVersion(profileVersion, ref odProfile);
            // Optionは必ずある前提でfalse返さない
            return Return.retSuccess;
        }

        #endregion UpdateConfigFile mode; 1.0.2.0 => 1.0.3.0



        #region UpdateConfigFile mode; 1.0.3.0 => 1.0.4.0

        protected Return UpdateConfigFile_1_0_3_0(ref string profileVersion, ref OdProfileData odProfile, OdDefaultData odDefault)
        {
            // C/DとT/Dのそれぞれにおけるクラシックモードの、ワークフロー画面の文字サイズを挿入する
            Return retValue = UpdateWorkflowGeneral("/DssClassic", ref odProfile, odDefault);
            if (retValue != Return.retSuccess)
            {
                return Return.retError;
            }

            profileVersion = "1.0.4.0";
            SetProfileVersion(profileVersion, ref odProfile);
            return Return.retSuccess;
        }

        private Return UpdateWorkflowGeneral(string targetNode, ref OdProfileData odProfile, OdDefaultData odDefault)
        {
            if (odDefault == null
                || odProfile == null)
            {
                return Return.retError;
            }

            try
            {
                for (int i = 0; i < 2; i++)
                {
                    // priority, C/D index = 0
                    string strPriority = (i == 0) ? strDm : strTm;

                    string strBasePath = string.Format(strWfGeneralXPath, strPriority);
                    // Example: if strWfGeneralXPath formatted with strDm gives a path P, the node
                    // searched for is P + "/LocalMode", and when the profile lacks it the copy is
                    // appended to the node at P itself.
                    string strExpectedPath = strBasePath + targetNode;   // /DssClassic(character size) or /LocalMode 
                    XmlNode nodeDefault = odDefault.getXmlNode(strExpectedPath);
                    if (nodeDefault == null)
                    {
                        continue;
                    }

                    XmlNode nodeProfile = odProfile.getXmlNode(strExpectedPath);
                    if (nodeProfile != null)
                    {
                        continue;
                    }

                    XmlNode nodeAdd = odProfile.getXmlNode(strBasePath);
                    if (nodeAdd == null)
                    {
                        continue;
                    }

                    XmlElement nodeNew = odProfile.XML.CreateElement(nodeDefault.Name);

                    for (int j = 0; j < nodeDefault.Attributes.Count; j++)
                    {
                        nodeNew.SetAttribute(nodeDefault.Attributes[j].Name,
                            nodeDefault.Attributes[j].Value);
                    }
                    nodeNew.InnerXml = nodeDefault.InnerXml;

                    if (nodeAdd.AppendChild(nodeNew) == null)
                    {
                        // Returning here keeps any insertion made on the DM pass, since nothing is
                        // rolled back when the TM pass fails.
                        return Return.retError;
                    }
                }
            }
            catch
            {
            }
            return Return.retSuccess;
        }

        #endregion UpdateConfigFile mode; 1.0.3.0 => 1.0.4.0



        #region UpdateConfigFile mode; 1.0.4.0 => 1.0.5.0

        protected Return UpdateConfigFile_1_0_4_0(ref string profileVersion, ref OdProfileData odProfile, OdDefaultData odDefault)
        {
            if (odProfile == null)
            {
                return Return.retError;
            }

            if (odDefault == null)
            {
                return Return.retError;
            }

            try
            {
                // OpResult carries the first failure across both phases; each helper call is
                // skipped once it is no longer retSuccess, and the check after the routing loop
                // turns it into the method's error return.
                Return OpResult = Return.retSuccess;
                //
                // DMにあるFD受信保存フォルダ情報をAddress情報から、自動で取得して保持する機能のために追加
                // FD受信フォルダのアドレスを保持する所に、<Address />ノード作成
                // 更新前のプロファイルにある、DMにあるFD受信保存フォルダ情報を取得する
                StringBuilder sb = new StringBuilder();
                // AppendFormat with one placeholder works like string.Format; the result is
                // strFdFolderListXPath filled with strDm, so only the DM folder list is read.
                sb.AppendFormat(strFdFolderListXPath, strDm);
                String path = sb.ToString();
                XmlNodeList nodeListFileReceive = odProfile.getXmlNodes(path);
                if (nodeListFileReceive != null
                    && OpResult.Equals(Return.retSuccess))
                {
                    // Stops calling CreateDmAddressList at the first folder node whose call does
                    // not return success; folders already processed keep the nodes added for them.
                    foreach (XmlNode eachNodeList in nodeListFileReceive)
                    {
                        if (!OpResult.Equals(Return.retSuccess))
                        {
                            break;
                        }

                        OpResult = CreateDmAddressList(eachNodeList, ref odProfile);
                    }
                }

                //
                // Addressに、ProtocolとSecure属性を追加
                //
                // 更新前のプロファイルにある、RoutingRuleを取得する
                XmlNodeList nodeRoutingRuleList = odProfile.getXmlNodes(XPATH_WF_ROUTING_RULE);
                // Routing rules come from XPATH_WF_ROUTING_RULE, a fixed path used without a
                // priority argument, and are processed only if the folder phase succeeded.
                if (nodeRoutingRuleList != null
                    && OpResult.Equals(Return.retSuccess))
                {
                    string strSenderType = string.Empty;
                    //Office(0)の場合はsendでもsenderでも同じになるが、routingruleから取得できない場合は、MailFtp直下の同一indexのsenderから取得するという条件を満たすため。
                    //値が取れなかった場合は0を入れておく。
                    uint senderType = 0;
                    string strSendType = string.Empty;
                    // TryParse below sets its out value to 0 whenever the text is not a valid
                    // unsigned integer, so an unreadable SenderType or SendType yields 0 for that
                    // rule rather than the previous rule's value.
                    uint sendType = 0;
                    int iCountRoutingRule = 0;

                    foreach (XmlNode eachNode in nodeRoutingRuleList)
                    {
                        // SelectNodes(...).Item(0) returns null when the rule lacks that child,
                        // and reading InnerText then throws. The outer catch swallows it, which
                        // skips every later rule and all six follow-up insertions, while the
                        // version is still set to 1.0.5.0.
                        strSenderType = eachNode.SelectNodes(STR_LTD_NAME_SENDERTYPE).Item(0).InnerText;
                        UInt32.TryParse(strSenderType, out senderType);
                        strSendType = eachNode.SelectNodes(STR_LTD_NAME_SENDTYPE).Item(0).InnerText;
                        UInt32.TryParse(strSendType, out sendType);
                        //
                        // senderTypeに相当するMailFtpの要素の配下に、<SenderType>を持つノードの生成
                        if (OpResult.Equals(Return.retSuccess))
                        {
                            // iCountRoutingRule tracks the position of eachNode in
                            // nodeRoutingRuleList, so Item(iCountRoutingRule) addresses the rule
                            // being visited; for example, on the third pass it is 2.
                            OpResult = GetOrCreateUnderRoutingRuleNode(nodeRoutingRuleList.Item(iCountRoutingRule), ref odProfile);
                        }
                        //
                        // SenderTypeが、Mail/FTP以外（Office）の場合のみ。
                        // LTD から取得した SenderAttribute値を代入。
                        if (OpResult.Equals(Return.retSuccess))
                        {
                            // The senderType parsed above goes to both SetSenderAttrToMailFtpInfo
                            // and FillMailFtpList, so a rule whose SenderType cannot be parsed is
                            // handled as type 0.
                            OpResult = SetSenderAttrToMailFtpInfo(nodeRoutingRuleList.Item(iCountRoutingRule), senderType);
                        }

                        //
                        // MailInfoとFtpInfoをMailとFtpに分離して、同じオブジェクト数だけ作成する。
                        // MailFtpに保持されているMailInfoとFtpInfoに相当するの要素の値（子Node）を分離して保持
                        // senderType を引数として渡す
                        if (OpResult.Equals(Return.retSuccess))
                        {
                            OpResult = FillMailFtpList(nodeRoutingRuleList.Item(iCountRoutingRule), senderType, ref odProfile);
                        }

                        // エラーが出た場合はbreakする
                        if (OpResult.Equals(Return.retError))
                        {
                            // The loop breaks before the counter increment, and OpResult stays
                            // retError for the check that follows the loop.
                            break;
                        }

                        iCountRoutingRule += 1;
                    }

                }// RoutingRuleの取得


                // Returning here skips the version update but does not undo nodes already added by
                // the address and routing-rule helpers.
                if (OpResult.Equals(Return.retError))
                {
                    return Return.retError;
                }

                // Device Update
                UpdateDevice(ref odProfile, odDefault);

                // ワークフロー画面のローカルモード設定を挿入する
                UpdateWorkflowGeneral("/LocalMode", ref odProfile, odDefault);

                // ワークフロー最終ファイルを節に限る
                UpdateWorkflowTranscription(ref odProfile, odDefault);

                // Rec ModeのProfileをアップデートする
                UpdateConfigFile_1_0_4_0ForRecMode(ref odProfile, odDefault);

                // Rec Modeの書き込み処理中「Rew」ボタン制御のプロファイルをアップデートする
                UpdateConfigFile_1_0_4_0ForRewButton(ref odProfile, odDefault);

                // Application Stutusプロファイルをアップデートする
                UpdateApplicationStatus(ref odProfile, odDefault);
            }
            catch
            {
                // Nothing to do.
            }

            // The six follow-up calls above have their return values ignored, so a skipped device,
            // local-mode, transcription, rec-mode, Rew-button or application-status insertion
            // never blocks this version change.
            profileVersion = "1.0.5.0";
            SetProfileVersion(profileVersion, ref odProfile);

            // Optionは必ずある前提でfalse返さない
            return Return.retSuccess;
        }

        /// <summary>
        /// Adds the DS-2400 and DS-3400 device entries to the DM device list through
        /// UpdateConfigFileForDevice; both results are discarded and retSuccess is returned in
        /// every case.
        /// </summary>
        private Return UpdateDevice(ref OdProfileData odProfile, OdDefaultData odDefault)
        {
            UpdateConfigFileForDevice("DS-2400", ref odProfile, odDefault);
            UpdateConfigFileForDevice("DS-3400", ref odProfile, odDefault);

            return Return.retSuccess;
        }

        private Return UpdateWorkflowTranscription(ref OdProfileData odProfile, OdDefaultData odDefault)
        {
            try
            {
                XmlNode nodeDefault = odDefault.getXmlNode(strWfTranscriptionDefaultTemplateXPath);
                if (nodeDefault == null)
                {
                    return Return.retError;
                }

                // WT保存情報のうち、節のみを有効にする機能によりアップデート不要と判断
                XmlNode nodeProfile = odProfile.getXmlNode(strWfTranscriptionDefaultTemplateXPath);
                if (nodeProfile != null)
                {
                    return Return.retError;
                }

                XmlNode nodeTarget = odProfile.getXmlNode(strWfTranscriptionOpenWordProcessorXPath);
                if (nodeTarget == null)
                {
                    return Return.retError;
                }

                // 要素は一つのみなので、属性のコピーは不要と判断（<FileInfo type="used_file">等が理由）。
                XmlElement nodeTemplate = odProfile.XML.CreateElement(nodeDefault.Name);
                if (nodeTemplate == null)
                {
                    return Return.retError;
                }
                // Only InnerText is copied: no attributes are set, and any child elements of the
                // default node would arrive flattened into their concatenated text.
                nodeTemplate.InnerText = nodeDefault.InnerText;

                // The AppendChild result is not checked, so the method reports success once it
                // gets this far.
                nodeTarget.AppendChild(nodeTemplate);
            }
            catch
            {
                // Nothing to do.
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// Copies the named device's entry from the default DM device list into the profile's DM
        /// device list when the profile lacks it. strDvDeviceXPath receives the priority as {0} and
        /// the device name as {1}, and strDvDeviceListListXPath gives the parent from the priority
        /// alone. Example: deviceName "DS-2800" looks for that device entry under the DM root in
        /// both documents. An existing entry returns retSuccess; a missing default entry or missing
        /// parent returns retError.
        /// </summary>
        private Return UpdateConfigFileForDevice(string deviceName, ref OdProfileData odProfile, OdDefaultData odDefault)
        {
            try
            {
                // XPath
                string strBasePath = strDm;
                string strExpectedPath = string.Format(strDvDeviceXPath, strBasePath, deviceName);
                XmlNode nodeDefault = odDefault.getXmlNode(strExpectedPath);
                if (nodeDefault == null)
                {
                    return Return.retError;
                }

                XmlNode nodeProfile = odProfile.getXmlNode(strExpectedPath);
                if (nodeProfile != null)
                {
                    // An entry already in the profile is success, not error, so reruns are
                    // harmless and the operator's entry is left untouched.
                    return Return.retSuccess;
                }

                // The parent list is looked up only after both earlier checks pass, and a profile
                // without it returns retError.
                XmlNode nodeAdd = odProfile.getXmlNode(string.Format(strDvDeviceListListXPath, strBasePath));
                if (nodeAdd == null)
                {
                    return Return.retError;
                }

                XmlElement nodeNew = odProfile.XML.CreateElement(nodeDefault.Name);

                for (int i = 0; i < nodeDefault.Attributes.Count; i++)
                {
                    nodeNew.SetAttribute(nodeDefault.Attributes[i].Name,
                        nodeDefault.Attributes[i].Value);
                }
                nodeNew.InnerXml = nodeDefault.InnerXml;

                // A null result from AppendChild is reported as retError; any exception in the
                // block is swallowed and reported as success instead.
                if (nodeAdd.AppendChild(nodeNew) == null)
                {
                    return Return.retError;
                }
            }
            catch
            {
                // 例外が発生しても更新を中断しない
            }

            return Return.retSuccess;
        }

        private Return UpdateConfigFile_1_0_4_0ForRecMode(ref OdProfileData odProfile, OdDefaultData odDefault)
        {
            try
            {
                // XPath
                string strBasePath = strDm;
                // The formatted path selects the DS-3400 element with id "11" under the DM root;
                // "/RecMode" appended below is the node checked and copied.
                string strExpectedPath = string.Format(strDvDeviceRecXPath, strBasePath, "DS-3400", "11");
                string strOverwriteNameXPath = strExpectedPath + "/RecMode";
                // Default config file
                XmlNode nodeDefault = odDefault.getXmlNode(strOverwriteNameXPath);
                if (nodeDefault == null)
                {
                    return Return.retError;
                }

                // Operator config file
                XmlNode nodeCompanion = odProfile.getXmlNode(strOverwriteNameXPath);
                if (nodeCompanion != null)
                {
                    return Return.retSuccess;
                }

                // Aggregation Base
                XmlNode nodeAdd = odProfile.getXmlNode(string.Format(strExpectedPath, strBasePath));
                // The lookup above formats strExpectedPath a second time; string.Format returns an
                // already formatted string unchanged when no placeholder remains, so the parent is
                // the DS-3400 element selected by strExpectedPath.
                if (nodeAdd == null)
                {
                    return Return.retError;
                }

                // Create <RecMode> element
                XmlElement nodeNew = odProfile.XML.CreateElement(nodeDefault.Name);

                // Attributes from default
                for (int i = 0; i < nodeDefault.Attributes.Count; i++)
                {
                    nodeNew.SetAttribute(nodeDefault.Attributes[i].Name,
                        nodeDefault.Attributes[i].Value);
                }

                // Value of StringElement
                nodeNew.InnerXml = nodeDefault.InnerXml;

                // A null append result returns retError; an exception is swallowed and still
                // yields retSuccess.
                if (nodeAdd.AppendChild(nodeNew) == null)
                {
                    return Return.retError;
                }
            }
            catch
            {
                // Even if an error has occurred, do not stop the upgrade.
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// For DS-3400 and then DS-5000/5000iD, adds &lt;RewPermission&gt; under the Permission
        /// child of device element id "4" when the default has it and the profile lacks it. Each
        /// model is skipped independently with continue. One try surrounds the whole loop, though,
        /// so an exception on the first model also skips the second.
        /// </summary>
        private Return UpdateConfigFile_1_0_4_0ForRewButton(ref OdProfileData odProfile, OdDefaultData odDefault)
        {
            try
            {
                // Rec Modeボタンの制御情報を追加する
                for (int i_model = 0; i_model < 2; i_model++)
                {
                    string strModelName = (i_model == 0) ? "DS-3400" : "DS-5000/5000iD";
                    string strBasePath = strDm;
                    // The element id "4" here differs from the "11" used for <RecMode> and the "1"
                    // used for <CueReviewSpeed> and <DisableSDCardSlot>.
                    string strExpectedPath = string.Format(strDvDeviceRecXPath, strBasePath, strModelName, "4");
                    string strOverwritePath = strExpectedPath + "/Permission";
                    // Default config file
                    string strCfgPath = strOverwritePath + "/RewPermission";
                    XmlNode nodeDefault = odDefault.getXmlNode(strCfgPath);
                    if (nodeDefault == null)
                    {
                        continue;
                    }

                    // Operator config file
                    XmlNode nodeProsfile = odProfile.getXmlNode(strCfgPath);
                    if (nodeProsfile != null)
                    {
                        continue;
                    }

                    // Aggregation Base
                    XmlNode nodeAdd = odProfile.getXmlNode(string.Format(strOverwritePath, strBasePath));
                    // As in the RecMode helper, strOverwritePath has no placeholder left, so the
                    // second format leaves it unchanged and the parent is that Permission node.
                    if (nodeAdd == null)
                    {
                        continue;
                    }
                    // Create <RewPermission> element
                    XmlElement nodeNew = odProfile.XML.CreateElement(nodeDefault.Name);

                    // Attributes from default
                    for (int j = 0; j < nodeDefault.Attributes.Count; j++)
                    {
                        nodeNew.SetAttribute(nodeDefault.Attributes[j].Name,
                            nodeDefault.Attributes[j].Value);
                    }
                    // Value of StringElement
                    nodeNew.InnerXml = nodeDefault.InnerXml;

                    // The append result is not checked, and the method returns retSuccess in every
                    // case.
                    nodeAdd.AppendChild(nodeNew);
                }
            }
            catch
            {
                // Even if an error has occurred, do not stop the upgrade.
            }

            return Return.retSuccess;
        }

        private Return UpdateConfigFileForDeviceDetector(ref OdProfileData odProfile, OdDefaultData odDefault)
        {
            if (odDefault == null
                || odProfile == null)
            {
                return Return.retError;
            }

            // devicedetectorを削除する
            try
            {
                string strParentXpath = "/Profile/IdInformation/Management/DeviceDetector/AutoStart/ApplicationList";
                // Applications are direct children of the ApplicationList node, which is why
                // RemoveChild is called on nodeAutoStart below.
                string strApplicationXpath = strParentXpath + "/Application";

                XmlNode nodeAutoStart = odProfile.getXmlNode(strParentXpath);
                if (nodeAutoStart == null)
                {
                    return Return.retError;
                }

                // The list is read once before the removal and reused afterwards for renumbering.
                XmlNodeList nodeApplicationList = odProfile.getXmlNodes(strApplicationXpath);
                if (nodeApplicationList == null)
                {
                    return Return.retError;
                }

                // devicedetectorのAppの親ノードとOrderノードを取り出す
                XmlNode nodeDeviceDetectorApp = null;
                // The first Application whose Name text parses to 3 is taken; entries with no Name
                // or a non-numeric Name are passed over, and later matches are ignored.
                foreach (XmlNode nodeApplication in nodeApplicationList)
                {
                    // <Name/>を取り出す
                    XmlNode nodeName = nodeApplication.SelectSingleNode(strMnName);
                    if (nodeName == null)
                    {
                        continue;
                    }

                    uint nName;
                    if (!UInt32.TryParse(nodeName.InnerText, out nName))
                    {
                        continue;
                    }

                    if (nName == 3)
                    {
                        nodeDeviceDetectorApp = nodeApplication;
                        break;
                    }
                }

                // パラメータが取得できない場合削除できないので、エラーで終了
                if (nodeDeviceDetectorApp == null)
                {
                    return Return.retError;
                }
                
                // The Order of the application to remove is read before removal and serves as the
                // threshold for renumbering below.
                uint nOrder;
                {
                    XmlNode nodeOrder = nodeDeviceDetectorApp.SelectSingleNode(strMnOrder);
                    if (nodeOrder == null)
                    {
                        return Return.retError;
                    }

                    if (!UInt32.TryParse(nodeOrder.InnerText, out nOrder))
                    {
                        return Return.retError;
                    }
                }

                //
                // devicedetectorのアプリの削除と同時に、orderの整合性を取る
                nodeAutoStart.RemoveChild(nodeDeviceDetectorApp);

                uint nTempOrder;
                foreach (XmlNode node in nodeApplicationList)
                {
                    XmlNode nodeOrder = node.SelectSingleNode(strMnOrder);
                    if (nodeOrder == null)
                    {
                        continue;
                    }

                    if (!UInt32.TryParse(nodeOrder.InnerText, out nTempOrder))
                    {
                        continue;
                    }

                    // Example: Orders 1, 2, 3, 4 with the removed application at 2 become 1, 2, 3,
                    // as 3 drops to 2 and 4 to 3. Entries without a parsable Order are left as
                    // they are. If the list still yields the removed node, its Order equals
                    // nOrder, so it fails this test and is not changed.
                    if (nTempOrder > nOrder)
                    {
                        nTempOrder--;
                        nodeOrder.InnerText = nTempOrder.ToString();
                    }
                }

            }
            catch
            {
                // 例外が発生しても更新を中断しない
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// For each priority, copies &lt;ApplicationStatus&gt; from the default into the profile
        /// under the strBaseXPath node when the profile lacks it. A null AppendChild result returns
        /// retError, possibly after a DM insertion has already been made; exceptions are swallowed
        /// and reported as success.
        /// </summary>
        private Return UpdateApplicationStatus(ref OdProfileData odProfile, OdDefaultData odDefault)
        {            
            if (odDefault == null
                || odProfile == null)
            {
                return Return.retError;
            }

            try
            {
                for (int i = 0; i < 2; i++)
                {
                    // priority, C/D index = 0
                    string strPriority = (i == 0) ? strDm : strTm;

                    // strBaseXPath filled with the priority is both the parent that receives the
                    // node and the prefix of the path being checked.
                    string strBasePath = string.Format(strBaseXPath, strPriority);
                    string strExpectedPath = strBasePath + "/ApplicationStatus";
                    XmlNode nodeDefault = odDefault.getXmlNode(strExpectedPath);
                    if (nodeDefault == null)
                    {
                        continue;
                    }

                    XmlNode nodeProfile = odProfile.getXmlNode(strExpectedPath);
                    if (nodeProfile != null)
                    {
                        continue;
                    }

                    XmlNode nodeAdd = odProfile.getXmlNode(strBasePath);
                    if (nodeAdd == null)
                    {
                        continue;
                    }

                    XmlElement nodeNew = odProfile.XML.CreateElement(nodeDefault.Name);

                    for (int j = 0; j < nodeDefault.Attributes.Count; j++)
                    {
                        nodeNew.SetAttribute(nodeDefault.Attributes[j].Name,
                            nodeDefault.Attributes[j].Value);
                    }
                    nodeNew.InnerXml = nodeDefault.InnerXml;

                    if (nodeAdd.AppendChild(nodeNew) == null)
                    {
                        return Return.retError;
                    }
                }
            }
            catch
            {
            }
            return Return.retSuccess;
        }
        #endregion UpdateConfigFile mode; 1.0.4.0 => 1.0.5.0



        #region UpdateConfigFile mode; 1.0.5.0 => 1.0.6.0

        protected Return UpdateConfigFile_1_0_5_0(ref string profileVersion, ref OdProfileData odProfile, OdDefaultData odDefault)
        {
            // devicedetectorを削除する
            UpdateConfigFileForDeviceDetector(ref odProfile, odDefault);

            profileVersion = "1.0.6.0";
            SetProfileVersion(profileVersion, ref odProfile);
            // Optionは必ずある前提でfalse返さない
            return Return.retSuccess;
        }
        #endregion UpdateConfigFile mode; 1.0.5.0 => 1.0.6.0



        #region UpdateConfigFile mode; 1.0.6.0 => 1.0.8.0
        protected Return UpdateConfigFile_1_0_6_0(ref string profileVersion, ref OdProfileData odProfile, OdDefaultData odDefault)
        {
            if (odProfile == null || 
                odDefault == null)
            {
                return Return.retError;
            }

            // CueReviewSpeed を追加する
            UpdateConfigFile_1_0_6_0ForCueReviewSpeed(ref odProfile, odDefault);

            profileVersion = "1.0.8.0";
            SetProfileVersion(profileVersion, ref odProfile);
            // Optionは必ずある前提でfalse返さない
            return Return.retSuccess;
        }

        /// <summary>
        /// For DS-3400 and DS-5000/5000iD, adds &lt;CueReviewSpeed&gt; under the DM device element
        /// with id "1". The try sits inside the loop, so an exception on one model does not stop
        /// the other, and the method returns retSuccess in every case.
        /// </summary>
        private Return UpdateConfigFile_1_0_6_0ForCueReviewSpeed(ref OdProfileData odProfile, OdDefaultData odDefault)
        {
            for (int iModel = 0; iModel < 2; iModel++)
            {
                try
                {
                    // XPath
                    string strModelName = (iModel == 0) ? "DS-3400" : "DS-5000/5000iD";
                    // The path is strDvDeviceRecXPath filled with strDm, the model name and
                    // element id "1"; the node checked and copied is its <CueReviewSpeed> child.
                    string strBasePath = String.Format(strDvDeviceRecXPath, strDm, strModelName, "1");
                    string strNewPath = strBasePath + "/CueReviewSpeed";

                    // default config からインポートしたDOM
                    XmlNode nodeDefault = odDefault.getXmlNode(strNewPath);
                    // インポート元は必ず存在しなければならない
                    if (nodeDefault == null)
                    {
                        continue;
                    }

                    // operator はもう持っているか？
                    if ( odProfile.getXmlNode(strNewPath) != null ) 
                    {
                        continue;
                    }

                    // タグを追加する場所はあるか
                    XmlNode nodeExistNodeList = odProfile.getXmlNode(strBasePath);
                    if (nodeExistNodeList == null)
                    {
                        continue;
                    }

                    // デフォルト構成ファイルから取得してきた要素の内容を
                    // 格納する、新しいノードを作成する
                    XmlElement nodeNew = odProfile.XML.CreateElement(nodeDefault.Name);

                    // 属性値を設定する
                    XmlNode nodeCueReviewOperator = odProfile.getXmlNode(strBasePath + "/CueReviewSound");

                    // Attributes come from the profile's own <CueReviewSound> when it exists, so
                    // the new element carries that node's attribute values; otherwise they come
                    // from the default <CueReviewSpeed>. The inner XML always comes from the
                    // default.
                    if (nodeCueReviewOperator == null)
                    {
                        for (int j = 0; j < nodeDefault.Attributes.Count; j++)
                        {
                            nodeNew.SetAttribute(
                                nodeDefault.Attributes[j].Name,
                                nodeDefault.Attributes[j].Value);
                        }
                    }
                    else
                    {
                        // CueReview 属性値を使う
                        for (int j = 0; j < nodeCueReviewOperator.Attributes.Count; j++)
                        {
                            nodeNew.SetAttribute(
                                nodeCueReviewOperator.Attributes[j].Name,
                                nodeCueReviewOperator.Attributes[j].Value);
                        }
                    }

                    // 中身（Value値を格納する）
                    nodeNew.InnerXml = nodeDefault.InnerXml;

                    // nodeExistNodeListに、新しく作成した要素を追加する
                    if (nodeExistNodeList.AppendChild(nodeNew) == null)
                    {
                        continue;
                    }

                }
                catch
                {
                    // 例外が発生しても更新を中断しない
                }
            }

            return Return.retSuccess;
        }

        #endregion UpdateConfigFile mode; 1.0.6.0 => 1.0.8.0

        #region UpdateConfigFile mode; 1.0.8.0 => 1.0.9.0
        protected Return UpdateConfigFile_1_0_8_0(ref string profileVersion, ref OdProfileData odProfile, OdDefaultData odDefault)
        {
            if (odProfile == null ||
                odDefault == null)
            {
                return Return.retError;
            }

            UpdateConfigFile_1_0_8_0ForDisplaySynchronize(ref odProfile, odDefault);

            UpdateConfigFile_1_0_8_0ForDefaultAuthorAndWorktype(ref odProfile, odDefault);

            profileVersion = "1.0.9.0";
            SetProfileVersion(profileVersion, ref odProfile);
            return Return.retSuccess;
        }

        /// <summary>
        /// For each priority (iModel 0 is strDm, 1 is strTm), adds &lt;Display&gt; under
        /// SynchronizeTime in the workflow general settings when the default has it and the profile
        /// lacks it; a profile without SynchronizeTime skips that priority. Each pass has its own
        /// try, and the method always returns retSuccess.
        /// </summary>
        private Return UpdateConfigFile_1_0_8_0ForDisplaySynchronize(ref OdProfileData odProfile, OdDefaultData odDefault)
        {
            for (int iModel = 0; iModel < 2; iModel++)
            {
                try
                {
                    // XPath
                    string strIsDM = (iModel == 0) ? strDm : strTm;
                    string strBasePath = String.Format(strWfGeneralXPath, strIsDM);
                    // The receiving parent is SynchronizeTime, not the general node itself, so the
                    // profile must already contain SynchronizeTime for the copy to happen.
                    string strPath = strBasePath + "/SynchronizeTime";
                    string strNewPath = strPath + "/Display";

                    // default config からインポートしたDOM
                    XmlNode nodeDefault = odDefault.getXmlNode(strNewPath);
                    // インポート元は必ず存在しなければならない
                    if (nodeDefault == null)
                    {
                        continue;
                    }

                    // operator はもう持っているか？
                    if (odProfile.getXmlNode(strNewPath) != null)
                    {
                        continue;
                    }

                    // タグを追加する場所はあるか
                    XmlNode nodeExistNodeList = odProfile.getXmlNode(strPath);
                    if (nodeExistNodeList == null)
                    {
                        continue;
                    }

                    // デフォルト構成ファイルから取得してきた要素の内容を
                    // 格納する、新しいノードを作成する
                    XmlElement nodeNew = odProfile.XML.CreateElement(nodeDefault.Name);

                    // 属性値を設定する
                    for (int j = 0; j < nodeDefault.Attributes.Count; j++)
                    {
                        nodeNew.SetAttribute(
                        nodeDefault.Attributes[j].Name,
                        nodeDefault.Attributes[j].Value);
                    }

                    // 中身（Value値を格納する）
                    nodeNew.InnerXml = nodeDefault.InnerXml;

                    // nodeExistNodeListに、新しく作成した要素を追加する
                    if (nodeExistNodeList.AppendChild(nodeNew) == null)
                    {
                        continue;
                    }

                }
                catch
                {
                    // 例外が発生しても更新を中断しない
                }
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// Forwards to the OptionManagerUpdate109 methods for the default author and then the
        /// default worktype, ignores their results and returns retSuccess.
        /// </summary>
        private Return UpdateConfigFile_1_0_8_0ForDefaultAuthorAndWorktype(ref OdProfileData odProfile, OdDefaultData odDefault)
        {
            OptionManagerUpdate109.UpdateConfigFile_1_0_8_0ForDefaultAuthor(ref odProfile, odDefault);
            OptionManagerUpdate109.UpdateConfigFile_1_0_8_0ForDefaultWorktype(ref odProfile, odDefault);

            return Return.retSuccess;
        }

        #endregion UpdateConfigFile mode; 1.0.8.0 => 1.0.9.0

        #region UpdateConfigFile mode; 1.0.9.0 => 1.0.10.0
        protected Return UpdateConfigFile_1_0_9_0(ref string profileVersion, ref OdProfileData odProfile, OdDefaultData odDefault)
        {
            if (odProfile == null)
            {
                return Return.retError;
            }

            if (odDefault == null)
            {
                return Return.retError;
            }

            UpdateConfigFile_1_0_9_0ForDisableSDCardSlot(ref odProfile, odDefault);
            UpdateConfigFile_1_0_9_0ForDeviceUpdate(ref odProfile, odDefault);
            UpdateConfigFile_1_0_9_0ForTransferAttribute(ref odProfile, odDefault);
            UpdateConfigFile_1_0_9_0ForFtpProtocol(ref odProfile, odDefault);
            UpdateConfigFileForDevice("DS-2800", ref odProfile, odDefault);
            profileVersion = "1.0.10.0";
            SetProfileVersion(profileVersion, ref odProfile);

            return Return.retSuccess;
        }

        /// <summary>
        /// For DS-3400 and DS-5000/5000iD, adds &lt;DisableSDCardSlot&gt; under the DM element with
        /// id "1" when the default has it and the profile lacks it. Attributes come from the
        /// profile's existing &lt;CardSelect&gt; sibling when present, otherwise from the default;
        /// the inner XML always comes from the default. Each model has its own try.
        /// </summary>
        private Return UpdateConfigFile_1_0_9_0ForDisableSDCardSlot(ref OdProfileData odProfile, OdDefaultData odDefault)
        {
            XmlNode nodeDefault;
            XmlNode nodeAdd;
            XmlElement nodeNew;

            string[] modelNames = new string[] { "DS-3400", "DS-5000/5000iD" };
            string recModeId = "1"; // Id1 Rec mode

            for (int i = 0; i < modelNames.Length; i++)
            {
                try
                {
                    string modelName = modelNames[i];
                    // strDvDeviceRecXPath is filled with the priority, the model name and
                    // recModeId, giving the parent element; "/DisableSDCardSlot" appended to it is
                    // the node checked and copied.
                    string deviceRecModePath = string.Format(strDvDeviceRecXPath, strDm, modelName, recModeId);
                    string path = deviceRecModePath + "/DisableSDCardSlot";

                    // nodeDefault
                    nodeDefault = odDefault.getXmlNode(path);
                    if (nodeDefault == null)
                    {
                        continue;
                    }

                    // nodeOperator
                    if (odProfile.getXmlNode(path) != null)
                    {
                        continue;
                    }

                    // nodeAdd
                    nodeAdd = odProfile.getXmlNode(deviceRecModePath);
                    if (nodeAdd == null)
                    {
                        continue;
                    }

                    // nodeNew
                    nodeNew = odProfile.XML.CreateElement(nodeDefault.Name);

                    // The operator's <CardSelect> under the same parent decides which attribute
                    // set the new element receives.
                    XmlNode cardSelectNodeOperator = odProfile.getXmlNode(deviceRecModePath + "/CardSelect");

                    if (cardSelectNodeOperator == null)
                    {
                        for (int j = 0; j < nodeDefault.Attributes.Count; j++)
                        {
                            nodeNew.SetAttribute(
                                nodeDefault.Attributes[j].Name,
                                nodeDefault.Attributes[j].Value);
                        }
                    }
                    else
                    {
                        for (int j = 0; j < cardSelectNodeOperator.Attributes.Count; j++)
                        {
                            nodeNew.SetAttribute(
                                cardSelectNodeOperator.Attributes[j].Name,
                                cardSelectNodeOperator.Attributes[j].Value);
                        }
                    }
                    nodeNew.InnerXml = nodeDefault.InnerXml;

                    // Add
                    if (nodeAdd.AppendChild(nodeNew) == null)
                    {
                        // A null AppendChild result returns retSuccess at once, so any model still
                        // left in the list is not visited; the caller ignores the result either
                        // way.
                        return Return.retSuccess;
                    }
                }
                catch (System.Exception)
                {
                    // do nothing
                }
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// Adds &lt;DeviceUpdate&gt; under the management Permission node when the profile lacks
        /// it. It imports the whole default subtree and, where possible, gives it the operator's
        /// Permission/Permission/Enabled text. Unlike most helpers here, an exception in the outer
        /// block returns retError.
        /// </summary>
        private Return UpdateConfigFile_1_0_9_0ForDeviceUpdate(ref OdProfileData odProfile, OdDefaultData odDefault)
        {
            string pathDeviceUpdate = "/Profile/IdInformation/Management/Permission/DeviceUpdate";

            try
            {
                // A profile that already has DeviceUpdate is left unchanged and counts as success.
                if (odProfile.getXmlNode(pathDeviceUpdate) != null)
                {
                    return Return.retSuccess;
                }

                // strMnPermissionXPath names the parent that receives the imported node; without
                // it nothing is inserted.
                XmlNode nodeAdd = odProfile.getXmlNode(strMnPermissionXPath);
                if (nodeAdd == null)
                {
                    return Return.retError;
                }

                // 挿入ノードを作る             
                XmlNode nodeDeviceUpdate = odProfile.XML.ImportNode(odDefault.getXmlNode(pathDeviceUpdate), true);
                // ImportNode with deep set to true copies the default node and all its descendants
                // into the profile's document, so it can be appended without rebuilding it
                // attribute by attribute. A missing default node makes ImportNode throw, and the
                // outer catch returns retError.
                if (nodeDeviceUpdate == null)
                {
                    return Return.retError;
                }

                // Any failure in this inner block, such as a missing Enabled node in the profile
                // or no node matched by the selection on the imported copy, leaves the default's
                // Enabled value in place, and the insertion still goes ahead.
                try
                {
                    XmlNode Permission = odProfile.getXmlNode("/Profile/IdInformation/Management/Permission/Permission/Enabled");
                    string enabled = Permission.InnerText;
                    nodeDeviceUpdate.SelectSingleNode("/Enabled").InnerText = enabled;
                }
                catch (System.Exception)
                {
                    // dafault value is set
                }

                // 挿入ノードの追加
                nodeAdd.AppendChild(nodeDeviceUpdate);
            }
            catch (System.Exception)
            {
                // 例外が発生した場合は失敗
                return Return.retError;
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// Runs the transfer-attribute helpers over fixed model lists, one call per model and
        /// element type, and ignores their results. The model sets differ by type: types 104 to 111
        /// cover DS-3400 and DS-5000/5000iD only, and type 112 covers DS-5000/5000iD only. Several
        /// types share UpdateTransferAttr_ElemetTypeBasicValueLock with the type passed as a
        /// string, others have their own helper, and the first group passes "3", "7" and "8" to
        /// UpdateTransferAttr_ElemetTypeBasicValueOnly.
        /// </summary>
        private Return UpdateConfigFile_1_0_9_0ForTransferAttribute(ref OdProfileData odProfile, OdDefaultData odDefault)
        {
            // 項目タイプ101
            // "Text", "Image", "Image(print)", "Label"
            foreach (string eachModelName in new string[] { "DS-2400", "DS-3300", "DS-4000" })
            {
                UpdateTransferAttr_ElemetType001(ref odProfile, eachModelName);
            }

            // 項目タイプ103
            // "Author ID"
            foreach (string eachModelName in new string[] { "DS-3300", "DS-4000" })
            {
                UpdateTransferAttr_ElemetTypeBasicValueOnly(ref odProfile, eachModelName, "3");
            }

            // 項目タイプ107
            // "Template Select"
            foreach (string eachModelName in new string[] { "DS-3300", "DS-4000" })
            {
                UpdateTransferAttr_ElemetTypeBasicValueOnly(ref odProfile, eachModelName, "7");
            }

            // 項目タイプ108
            // "Transcription Template Select"
            foreach (string eachModelName in new string[] { "DS-3300", "DS-4000" })
            {
                UpdateTransferAttr_ElemetTypeBasicValueOnly(ref odProfile, eachModelName, "8");
            }

            // 項目タイプ111
            foreach (string eachModelName in new string[] { "DS-3300", "DS-4000" })
            {
                UpdateTransferAttr_ElemetType011(ref odProfile, eachModelName);
            }

            // 項目タイプ101
            foreach (string eachModelName in new string[] { "DS-2400", "DS-3400", "DS-5000/5000iD" })
            {
                // For these calls the element type travels as the string argument, so the same
                // helper serves types 101, 102, 103, 104, 105, 110 and 112.
                UpdateTransferAttr_ElemetTypeBasicValueLock(ref odProfile, eachModelName, "101");
            }

            // 項目タイプ102
            foreach (string eachModelName in new string[] { "DS-2400", "DS-3400", "DS-5000/5000iD" })
            {
                UpdateTransferAttr_ElemetTypeBasicValueLock(ref odProfile, eachModelName, "102");
            }

            // 項目タイプ103
            foreach (string eachModelName in new string[] { "DS-2400", "DS-3400", "DS-5000/5000iD" })
            {
                UpdateTransferAttr_ElemetTypeBasicValueLock(ref odProfile, eachModelName, "103");
            }

            // 項目タイプ104
            foreach (string eachModelName in new string[] { "DS-3400", "DS-5000/5000iD" })
            {
                UpdateTransferAttr_ElemetTypeBasicValueLock(ref odProfile, eachModelName, "104");
            }

            // 項目タイプ105
            foreach (string eachModelName in new string[] { "DS-3400", "DS-5000/5000iD" })
            {
                UpdateTransferAttr_ElemetTypeBasicValueLock(ref odProfile, eachModelName, "105");
            }

            // 項目タイプ106
            foreach (string eachModelName in new string[] { "DS-3400", "DS-5000/5000iD" })
            {
                UpdateTransferAttr_ElemetType106(ref odProfile, eachModelName);
            }

            // 項目タイプ107
            foreach (string eachModelName in new string[] { "DS-3400", "DS-5000/5000iD" })
            {
                UpdateTransferAttr_ElemetType107(ref odProfile, eachModelName);
            }

            // 項目タイプ108
            foreach (string eachModelName in new string[] { "DS-3400", "DS-5000/5000iD" })
            {
                UpdateTransferAttr_ElemetType108(ref odProfile, eachModelName);
            }

            // 項目タイプ109
            foreach (string eachModelName in new string[] { "DS-3400", "DS-5000/5000iD" })
            {
                UpdateTransferAttr_ElemetType109(ref odProfile, eachModelName);
            }

            // 項目タイプ110
            foreach (string eachModelName in new string[] { "DS-3400", "DS-5000/5000iD" })
            {
                UpdateTransferAttr_ElemetTypeBasicValueLock(ref odProfile, eachModelName, "110");
            }

            // 項目タイプ111
            foreach (string eachModelName in new string[] { "DS-3400", "DS-5000/5000iD" })
            {
                UpdateTransferAttr_ElemetType111(ref odProfile, eachModelName);
            }

            // 項目タイプ112
            foreach (string eachModelName in new string[] { "DS-5000/5000iD" })
            {
                UpdateTransferAttr_ElemetTypeBasicValueLock(ref odProfile, eachModelName, "112");
            }

            return Return.retSuccess;
        }

        private Return UpdateConfigFile_1_0_9_0ForFtpProtocol(ref OdProfileData odProfile, OdDefaultData odDefault)
        {
            try
            {
                StringBuilder path = new StringBuilder();
                path.AppendFormat("/Profile/{0}/MailFtp/FTP/FTP/ProfileList/Profile/ServerInformation", (uiModelType == 1u ? strDm : strTm));

                XmlNodeList nodeList = odProfile.getXmlNodes(path.ToString());
                if (nodeList == null)
                {
                    return Return.retError;
                }

                foreach (XmlNode node in nodeList)
                {
                    // Each node's OuterXml is loaded into a standalone XmlDocument so
                    // CfgMfFTPProfile can read it in isolation. Changes to that copy would not
                    // reach the profile, which is why the insertion below targets node itself.
                    XmlDocument xmldoc = new XmlDocument();
                    xmldoc.LoadXml(node.OuterXml);
                    CfgMfFTPProfile firstFTPProfile = new CfgMfFTPProfile(xmldoc);

                    // Only an empty protocol string triggers the insertion; nodes that already
                    // report a protocol are left untouched.
                    if (firstFTPProfile.strServerInformationProtocol == string.Empty)
                    {
                        // Created through odProfile.XML so the element belongs to the profile's
                        // document and can be appended to node; it has no attributes or content.
                        XmlNode nodeInsert = odProfile.XML.CreateElement("Protocol");
                        node.AppendChild(nodeInsert);
                    }
                }
            }
            catch (System.Exception)
            {
                return Return.retError;
            }
            return Return.retSuccess;
        }

        /// <summary>
        /// 新規に追加するattribute<transfer value="0"> を作成する
        /// </summary>
        /// <param name="odProfile"></param>
        /// <returns></returns>
        private XmlAttribute CreateXmlAttribute_TransferValue(ref OdProfileData odProfile)
        {
            // Creates an unattached attribute named strTransferValue with value "0" in the
            // profile's document; it must still be added to an element of that same document. Any
            // exception is swallowed and the initial null is returned, so callers must check for
            // null.
            XmlAttribute attrTransfer = null;
            try
            {
                attrTransfer = odProfile.XML.CreateAttribute(strTransferValue);
                attrTransfer.Value = "0";
            }
            catch (System.Exception)
            {

            }
            return attrTransfer;
        }
        #endregion UpdateConfigFile mode; 1.0.9.0 => 1.0.10.0
    };
}

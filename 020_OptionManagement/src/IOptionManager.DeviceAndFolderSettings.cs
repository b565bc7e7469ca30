/*
 * Reads and writes sections of the XML profile held in odProfileData for the author-side and
 * operator-side configuration classes. Getters format an XPath with the module segment (strDm when
 * uiModelType is DS, strTm otherwise), parse a copy of the matching node into a new XmlDocument,
 * and wrap it in a Cfg object. Setters build a new element inside the profile's own document from
 * the Cfg object's XML and hand it to replaceXmlNode. Device transfer clearing runs a get, modify,
 * set cycle over those pieces, and the placeholder methods rewrite "[PersonalFolder]" and
 * "[DictationRootFolder]" text. Most methods first return Return.retError when the profile data
 * they use is null.
 */
using System;
using System.Collections;
using System.Text;
using System.Xml;

namespace OptionManagement {
	/// <summary>
    /// オーサー、オペレーター側の各プロファイルデータの設定情報を外部から取得・保持するクラスです。
    /// </summary>
    /// <remarks>
    /// <para>IOptionManagerのメソッドはプロファイルファイルの読み込み時に利用してください。</para>
    /// <para>IOptionManagerのメソッドはゲッターは基本的には内部でプロファイルの読み込み済みデータ（odProfileData）から情報を取得しますが、
    /// プロファイルのバージョンが異なる場合は、デフォルトのプロファイルファイルから情報を取得する場合があります。</para>
    /// </remarks>
    public partial class IOptionManager{
		#region 基本設定
		  /// <summary>
        /// CfgMfSendReceive情報を取得
        /// </summary>
        public Return GetCfgMfSendReceive(out CfgMfSendReceive clsObj) {
            //プロファイルが読み込まれているかチェック
            if (odProfileData == null) {
                // C# requires an out parameter to be assigned on every return path, so it is
                // nulled here. Callers see null together with retError when no profile is loaded.
                clsObj = null;
                return Return.retError;
            }

            #region XMLからのデータ取得
            StringBuilder strOption = new StringBuilder();
            // The format's placeholder takes the module segment: strDm when uiModelType equals DS,
            // strTm for every other model type. For example, with a DS model the XPath is
            // strMfSendReceiveXPath with strDm filled in.
            strOption.AppendFormat(strMfSendReceiveXPath, (uiModelType == (uint)enumModelType.DS) ? strDm : strTm);
            // A null result means the profile has no node at that path, and that is reported as an
            // error, not as an empty object.
            XmlNode inode = odProfileData.getXmlNode(strOption.ToString());
            if (inode == null) {
                clsObj = null;
                return Return.retError;
            }
            #endregion

            #region インスタンスの生成
            //XmlDocumentを生成(データコピージャ！)
            XmlDocument doc = new XmlDocument();
            //スキーマにオプションのデータをロード
            doc.LoadXml(inode.OuterXml);
            //インスタンスの生成
            clsObj = new CfgMfSendReceive(doc);
            #endregion

            // clsObj now wraps a separate copy, because LoadXml parsed the OuterXml string into a
            // new document. Edits made through clsObj therefore do not change odProfileData by
            // themselves.
            return Return.retSuccess;
        }

        /// <summary>
        /// CfgMfProxy情報を取得
        /// </summary>
        public Return GetCfgMfProxy(out CfgMfProxy clsObj) {
            // Same guard as the other getters: no loaded profile gives null and retError.
            if (odProfileData == null) {
                clsObj = null;
                return Return.retError;
            }

            #region XMLからのデータ取得
            StringBuilder strOption = new StringBuilder();
            // Uses the same DS-to-strDm, otherwise-strTm rule to choose the module part of
            // strMfProxyXPath.
            strOption.AppendFormat(strMfProxyXPath, (uiModelType == (uint)enumModelType.DS) ? strDm : strTm);
            XmlNode inode = odProfileData.getXmlNode(strOption.ToString());
            // A missing proxy section is treated as an error.
            if (inode == null) {
                clsObj = null;
                return Return.retError;
            }
            #endregion

            #region インスタンスの生成
            //XmlDocumentを生成(データコピージャ！)
            XmlDocument doc = new XmlDocument();
            //スキーマにオプションのデータをロード
            doc.LoadXml(inode.OuterXml);
            //インスタンスの生成
            clsObj = new CfgMfProxy(doc);
            #endregion

            // As with the other getters, the returned object is built from a parsed copy of the
            // node.
            return Return.retSuccess;
        }


        /// <summary>
        /// CfgMfPopSmtpAddress情報を取得
        /// </summary>
        public Return GetCfgMfPopSmtpAddress(out CfgMfPopSmtpAddress clsObj) {
            // Without a loaded profile the out value is null and the call fails.
            if (odProfileData == null) {
                clsObj = null;
                return Return.retError;
            }

            #region XMLからのデータ取得
            StringBuilder strOption = new StringBuilder();
            // The module segment is chosen as in the getters above and inserted into
            // strMfPopSmtpAddressXPath.
            strOption.AppendFormat(strMfPopSmtpAddressXPath, (uiModelType == (uint)enumModelType.DS) ? strDm : strTm);
            XmlNode inode = odProfileData.getXmlNode(strOption.ToString());
            // No node at the formatted path gives null and retError.
            if (inode == null) {
                clsObj = null;
                return Return.retError;
            }
            #endregion

            #region インスタンスの生成
            //XmlDocumentを生成(データコピージャ！)
            XmlDocument doc = new XmlDocument();
            //スキーマにオプションのデータをロード
            doc.LoadXml(inode.OuterXml);
            //インスタンスの生成
            clsObj = new CfgMfPopSmtpAddress(doc);
            #endregion

            // Success means clsObj holds a copy of the matched node.
            return Return.retSuccess;
        }
		#endregion
		
        #region デバイス設定
        /// <summary>
        /// デバイスボタンの割り当てをクリア
        /// </summary>
        /// <returns>処理結果</returns>
        public Return ClearAllDeviceTransfer() {
            // This guard is the only failure this method reports. Per-device problems below never
            // change the result.
            if (odProfileData == null) {
                return Return.retError;
            }
            //デバイスすべてを取得
            StringBuilder strOption = new StringBuilder();
            // The list XPath takes only the module segment, so it selects every device entry of
            // the current module.
            strOption.AppendFormat(strDvDeviceListXPath, (uiModelType == (uint)enumModelType.DS) ? strDm : strTm);
            // Each returned node is expected to carry a "name" attribute that identifies the
            // device for the per-device lookup.
            XmlNodeList nodeList = odProfileData.getXmlNodes(strOption.ToString());
            //全デバイスの割り当てクリア
            foreach (XmlNode node in nodeList) {
                // If a node has no "name" attribute, GetNamedItem returns null and reading Value
                // throws. The catch drops that device and the loop goes on with the rest.
                try {
                    string deviceName = node.Attributes.GetNamedItem("name").Value;
                    // The per-device Return value is ignored. The device is looked up again by
                    // name instead of reusing this node, because the clearing works on a decrypted
                    // copy that is then written back.
                    ClearSingleDeviceTransfer(deviceName);
                } catch (Exception) { }
            }
            // Returns retSuccess whenever a profile is loaded, however many devices were actually
            // cleared.
            return Return.retSuccess;
        }

        /// <summary>
        /// １デバイスの割り当てクリア
        /// </summary>
        /// <param name="strName">取得デバイス名</param>
        /// <returns>処理結果</returns>
        public Return ClearSingleDeviceTransfer(string strName) {
            // The whole get, clear and write-back sequence sits in one try, so an exception at any
            // step ends it quietly.
            try {
                //デバイスデータ取得
                CfgDvDevice device = null;
                // GetCfgDvDevice returns a decrypted copy of the device node, or retError if the
                // node is missing or Decrypt fails.
                Return retVal = GetCfgDvDevice(strName, out device);
                // GetCfgDvDevice already fails on a null profile, so the profile check here
                // repeats that condition. A null device together with success is also rejected.
                if (retVal != Return.retSuccess || odProfileData == null || device == null) {
                    return Return.retError;
                }

                //一つ目のType要素を取得
                XmlNode typeNode = device.XML.FirstChild;
                // The copy document was loaded from an element's OuterXml, which has no XML
                // declaration. FirstChild is therefore the device element itself, and it is null
                // only if the document is empty.
                if (typeNode == null) {
                    return Return.retError;
                }
                //デバイス配下のTransfer属性をクリア
                ClearTransferAttr(typeNode);
                //変更したデバイスを保存
                retVal = SetCfgDvDevice(device);
            } catch (Exception) {
            }
            // Reached after the write-back or after a caught exception, and both paths return
            // retSuccess.
            return Return.retSuccess;
        }

        /// <summary>
        /// ノードツリーのTransfer属性をクリア
        /// </summary>
        /// <param name="node">開始ノード</param>
        private void ClearTransferAttr(XmlNode node) {
            // Any exception inside the recursion is swallowed at that level, so the rest of the
            // tree is still processed by the callers above.
            try {
                //要素以外は飛ばす
                if (node.NodeType != XmlNodeType.Element) {
                    // Text, comment and other non-element nodes have no attributes, so they end
                    // the recursion here.
                    return;
                }

                //Transfer属性クリア
                XmlNode lockNode = node.SelectSingleNode("@transferLock");
                // Only attributes that already exist are reset, and missing ones are not created.
                // For example, transferLock="1" transferValue="5" becomes transferLock="0"
                // transferValue="0", while an element with only transferValue keeps having no
                // transferLock.
                if (lockNode != null) {
                    lockNode.Value = "0";
                }
                XmlNode valueNode = node.SelectSingleNode("@transferValue");
                if (valueNode != null) {
                    valueNode.Value = "0";
                }

                //子ノード再帰
                foreach (XmlNode cNode in node.ChildNodes) {
                    // Depth-first descent into every child. Text children return at once through
                    // the element check above.
                    ClearTransferAttr(cNode);
                }

                //兄弟ノード再帰
                if (node.NextSibling != null) {
                    foreach (XmlNode nNode in node.NextSibling) {
                        ClearTransferAttr(nNode);
                    }
                }
            } catch (Exception) {
            }
        }


        /// <summary>
        /// CfgDvDevice情報を取得
        /// </summary>
        public Return GetCfgDvDevice(string strName, out CfgDvDevice clsObj) {
            // The device getter needs the loaded profile and reports retError with a null device
            // otherwise.
            if (odProfileData == null) {
                clsObj = null;
                return Return.retError;
            }

            #region XMLからのデータ取得
            StringBuilder strOption = new StringBuilder();
            // Two arguments fill the format: the module segment first and the device name second.
            // The lookup is therefore per device within the current module.
            strOption.AppendFormat(strDvDeviceXPath, (uiModelType == (uint)enumModelType.DS) ? strDm : strTm, strName);
            // An unknown device name gives a null node and retError.
            XmlNode inode = odProfileData.getXmlNode(strOption.ToString());
            if (inode == null) {
                clsObj = null;
                return Return.retError;
            }
            #endregion

            #region インスタンスの生成
            //XmlDocumentを生成(データコピージャ！)
            XmlDocument doc = new XmlDocument();
            //スキーマにオプションのデータをロード
            doc.LoadXml(inode.OuterXml);
            //インスタンスの生成
            clsObj = new CfgDvDevice(doc);
            // clsObj is assigned before Decrypt runs, so when decryption fails the caller gets the
            // undecrypted object together with retError.
            if (!clsObj.Decrypt()) {
                return Return.retError;
            }
            #endregion

            return Return.retSuccess;
        }

        /// <summary>
        /// CfgDvDevice情報をデフォルトから取得
        /// </summary>
        public Return GetDefaultCfgDvDevice(string strName, out CfgDvDevice clsObj) {
            // Reads from odDefaultData, the default profile, instead of the loaded profile. This
            // gives a fallback source for a device entry.
            if (odDefaultData == null) {
                clsObj = null;
                return Return.retError;
            }

            #region XMLからのデータ取得
            StringBuilder strOption = new StringBuilder();
            // Uses the same XPath and arguments as GetCfgDvDevice, so the default and the loaded
            // profile are looked up at the same location.
            strOption.AppendFormat(strDvDeviceXPath, (uiModelType == (uint)enumModelType.DS) ? strDm : strTm, strName);
            XmlNode inode = odDefaultData.getXmlNode(strOption.ToString());
            if (inode == null) {
                clsObj = null;
                return Return.retError;
            }
            #endregion

            #region インスタンスの生成
            //XmlDocumentを生成(データコピージャ！)
            XmlDocument doc = new XmlDocument();
            //スキーマにオプションのデータをロード
            doc.LoadXml(inode.OuterXml);
            //インスタンスの生成
            clsObj = new CfgDvDevice(doc);
            // Decryption is applied the same way as for loaded-profile devices, and failure
            // returns retError with clsObj still set.
            if (!clsObj.Decrypt()) {
                return Return.retError;
            }
            #endregion

            return Return.retSuccess;
        }

        /// <summary>
        /// CfgDvDevice情報を取得
        /// </summary>
        public Return GetCfgDvDeviceList(out ArrayList clsArray) {
            // Assigned at once so the out parameter is set before any return. It is replaced with
            // null on the error paths below.
            clsArray = new ArrayList();
            if (odProfileData == null) {
                clsArray = null;
                return Return.retError;
            }

            #region XMLからのデータ取得
            StringBuilder strOption = new StringBuilder();
            strOption.AppendFormat(strDvDeviceListXPath, (uiModelType == (uint)enumModelType.DS) ? strDm : strTm);
            // getXmlNodes is asked for every device node of the current module, the same set
            // ClearAllDeviceTransfer walks.
            XmlNodeList nodeList = odProfileData.getXmlNodes(strOption.ToString());
            // Only a null list is an error. An empty list runs the loop zero times and returns an
            // empty ArrayList with retSuccess.
            if (nodeList == null) {
                clsArray = null;
                return Return.retError;
            }
            clsArray = new ArrayList();
            // Each device node is parsed into its own XmlDocument, so each CfgDvDevice is
            // independent of the profile and of the others.
            foreach (XmlNode node in nodeList) {
                //XmlDocumentを生成(データコピージャ！)
                XmlDocument dataDoc = new XmlDocument();
                //スキーマにオプションのデータをロード
                dataDoc.LoadXml(node.OuterXml);
                //インスタンスの生成
                CfgDvDevice odObj = new CfgDvDevice(dataDoc);
                // The first decryption failure stops the loop. clsArray keeps the devices already
                // added, and the method returns retError.
                if (!odObj.Decrypt()) {
                    return Return.retError;
                }
                // Items are added in the order getXmlNodes returned them.
                clsArray.Add(odObj);
            }
            #endregion
            // Every listed device was copied and decrypted.
            return Return.retSuccess;
        }
        #endregion
        
        #region アプリケーション設定
        /// <summary>
        /// CfgUdDictationModule情報を取得
        /// </summary>
        public Return GetCfgUdDictationModule(out CfgUdDictationModule clsObj) {
            // Application-side getters follow the same null-profile guard as the others.
            if (odProfileData == null) {
                clsObj = null;
                return Return.retError;
            }

            #region XMLからのデータ取得
            // This XPath is used unformatted, so the same node is read whatever uiModelType is.
            XmlNode inode = odProfileData.getXmlNode(strUdDictationModuleXPath);
            if (inode == null) {
                clsObj = null;
                return Return.retError;
            }
            #endregion

            #region インスタンスの生成
            //XmlDocumentを生成(データコピージャ！)
            XmlDocument doc = new XmlDocument();
            //スキーマにオプションのデータをロード
            doc.LoadXml(inode.OuterXml);
            //インスタンスの生成
            clsObj = new CfgUdDictationModule(doc);
            #endregion

            // clsObj wraps a parsed copy of the dictation module node.
            return Return.retSuccess;
        }

        /// <summary>
        /// CfgUdDeviceFirmware情報を取得
        /// </summary>
        public Return GetCfgUdDeviceFirmware(out CfgUdDeviceFirmware clsObj) {
            if (odProfileData == null) {
                clsObj = null;
                return Return.retError;
            }

            #region XMLからのデータ取得
            // Like the dictation module, the firmware node path does not depend on the model type.
            XmlNode inode = odProfileData.getXmlNode(strUdDeviceFirmwareXPath);
            if (inode == null) {
                clsObj = null;
                return Return.retError;
            }
            #endregion

            #region インスタンスの生成
            //XmlDocumentを生成(データコピージャ！)
            XmlDocument doc = new XmlDocument();
            //スキーマにオプションのデータをロード
            doc.LoadXml(inode.OuterXml);
            //インスタンスの生成
            clsObj = new CfgUdDeviceFirmware(doc);
            #endregion

            return Return.retSuccess;
        }

        /// <summary>
        /// CfgUdTranscriptionModule情報を取得
        /// </summary>
        public Return GetCfgUdTranscriptionModule(out CfgUdTranscriptionModule clsObj) {
            if (odProfileData == null) {
                clsObj = null;
                return Return.retError;
            }

            #region XMLからのデータ取得
            // Fixed path, read the same way for DS and other models.
            XmlNode inode = odProfileData.getXmlNode(strUdTranscriptionModuleXPath);
            if (inode == null) {
                clsObj = null;
                return Return.retError;
            }
            #endregion

            #region インスタンスの生成
            //XmlDocumentを生成(データコピージャ！)
            XmlDocument doc = new XmlDocument();
            //スキーマにオプションのデータをロード
            doc.LoadXml(inode.OuterXml);
            //インスタンスの生成
            clsObj = new CfgUdTranscriptionModule(doc);
            #endregion

            return Return.retSuccess;
        }

        /// <summary>
        /// CfgApplicationStatus情報を取得
        /// </summary>
        public Return GetCfgApplicationStatus(out CfgApplicationStatus clsObj) {
            if (odProfileData == null) {
                clsObj = null;
                return Return.retError;
            }

            #region XMLからのデータ取得
            StringBuilder strOption = new StringBuilder();
            // Unlike the Ud getters, application status is looked up per module segment.
            strOption.AppendFormat(strApplicationStatusXPath, (uiModelType == (uint)enumModelType.DS) ? strDm : strTm);
            XmlNode inode = odProfileData.getXmlNode(strOption.ToString());
            if (inode == null) {
                clsObj = null;
                return Return.retError;
            }
            #endregion

            #region インスタンスの生成
            //XmlDocumentを生成(データコピージャ！)
            XmlDocument doc = new XmlDocument();
            //スキーマにオプションのデータをロード
            doc.LoadXml(inode.OuterXml);
            //インスタンスの生成
            clsObj = new CfgApplicationStatus(doc);
            #endregion

            return Return.retSuccess;
        }

        /// <summary>
        /// CfgIdAuthorIdentifier情報を更新
        /// </summary>
        public Return SetCfgIdAuthorIdentifier(CfgIdAuthorIdentifier clsObj) {
            // Setters need the loaded profile because the new element must be created by, and
            // inserted into, its document.
            if (odProfileData == null) {
                return Return.retError;
            }

            // The element is created by odProfileData.XML. XmlDocument does not allow a node owned
            // by another document to be inserted, so clsObj's content is copied in as an InnerXml
            // string instead of moving its nodes.
            XmlElement el = odProfileData.XML.CreateElement("Author");
            // uiType and uiEnable are written as their ToString text, so numeric fields become
            // decimal strings such as "1".
            el.SetAttribute("type", clsObj.uiType.ToString());
            el.SetAttribute("enable", clsObj.uiEnable.ToString());
            // Only the inner content of clsObj's root element is copied. Attributes on that root
            // are not carried over, apart from type and enable set above.
            el.InnerXml = clsObj.XML.FirstChild.InnerXml;
            // replaceXmlNode reports through a bool whether the node at the fixed
            // author-identifier path was replaced, and false becomes retError.
            bool retbool = odProfileData.replaceXmlNode(strIdAuthorIdentifierXPath, el);
            if (!retbool) {
                return Return.retError;
            }
            return Return.retSuccess;
        }

        /// <summary>
        /// CfgIdTranscriptionistIdentifier情報を更新
        /// </summary>
        public Return SetCfgIdTranscriptionistIdentifier(CfgIdTranscriptionistIdentifier clsObj) {
            if (odProfileData == null) {
                return Return.retError;
            }

            // Same construction as the author identifier, with the element named
            // "Transcriptionist".
            XmlElement el = odProfileData.XML.CreateElement("Transcriptionist");
            el.SetAttribute("type", clsObj.uiType.ToString());
            el.SetAttribute("enable", clsObj.uiEnable.ToString());
            el.InnerXml = clsObj.XML.FirstChild.InnerXml;
            // The target path is fixed and does not depend on the model type.
            bool retbool = odProfileData.replaceXmlNode(strIdTranscriptionistIdentifierXPath, el);
            if (!retbool) {
                return Return.retError;
            }
            return Return.retSuccess;
        }

        /// <summary>
        /// CfgMnLogging情報を更新
        /// </summary>
        public Return SetCfgMnLogging(CfgMnLogging clsObj) {
            if (odProfileData == null) {
                return Return.retError;
            }

            // Logging is written without attributes, so only the child content of clsObj's root
            // survives.
            XmlElement el = odProfileData.XML.CreateElement("Logging");
            el.InnerXml = clsObj.XML.FirstChild.InnerXml;
            // A false result means nothing was replaced at strMnLoggingXPath.
            bool retbool = odProfileData.replaceXmlNode(strMnLoggingXPath, el);
            if (!retbool) {
                return Return.retError;
            }
            return Return.retSuccess;
        }

        /// <summary>
        /// CfgMnSoftwareUpdate情報を更新
        /// </summary>
        public Return SetCfgMnSoftwareUpdate(CfgMnSoftwareUpdate clsObj) {
            if (odProfileData == null) {
                return Return.retError;
            }

            // Rebuilt from clsObj's root content only. Attributes on its root element are dropped.
            XmlElement el = odProfileData.XML.CreateElement("SoftwareUpdate");
            el.InnerXml = clsObj.XML.FirstChild.InnerXml;
            bool retbool = odProfileData.replaceXmlNode(strMnSoftwareUpdateXPath, el);
            if (!retbool) {
                return Return.retError;
            }
            return Return.retSuccess;
        }

        /// <summary>
        /// CfgMnFirmwareUpdate情報を更新
        /// </summary>
        public Return SetCfgMnFirmwareUpdate(CfgMnFirmwareUpdate clsObj) {
            if (odProfileData == null) {
                return Return.retError;
            }

            // Firmware update settings use the same content-only copy.
            XmlElement el = odProfileData.XML.CreateElement("FirmwareUpdate");
            el.InnerXml = clsObj.XML.FirstChild.InnerXml;
            bool retbool = odProfileData.replaceXmlNode(strMnFirmwareUpdateXPath, el);
            if (!retbool) {
                return Return.retError;
            }
            return Return.retSuccess;
        }

        /// <summary>
        /// CfgMnDevicDetector情報を更新
        /// </summary>
        public Return SetCfgMnDeviceDetector(CfgMnDeviceDetector clsObj) {
            if (odProfileData == null) {
                return Return.retError;
            }

            // The device detector section is replaced as a whole with the copied content.
            XmlElement el = odProfileData.XML.CreateElement("DeviceDetector");
            el.InnerXml = clsObj.XML.FirstChild.InnerXml;
            bool retbool = odProfileData.replaceXmlNode(strMnDeviceDetectorXPath, el);
            if (!retbool) {
                return Return.retError;
            }
            return Return.retSuccess;
        }

        /// <summary>
        /// CfgMnPermission情報を更新
        /// </summary>
        public Return SetCfgMnPermission(CfgMnPermission clsObj) {
            if (odProfileData == null) {
                return Return.retError;
            }

            // The permission section is rebuilt the same content-only way.
            XmlElement el = odProfileData.XML.CreateElement("Permission");
            el.InnerXml = clsObj.XML.FirstChild.InnerXml;
            bool retbool = odProfileData.replaceXmlNode(strMnPermissionXPath, el);
            if (!retbool) {
                return Return.retError;
            }
            return Return.retSuccess;
        }

        /// <summary>
        /// CfgMnWorkgroup情報を更新
        /// </summary>
        public Return SetCfgMnWorkgroup(CfgMnWorkgroup clsObj) {
            if (odProfileData == null) {
                return Return.retError;
            }

            // Workgroup content is copied from clsObj's root element into a fresh element owned by
            // the profile.
            XmlElement el = odProfileData.XML.CreateElement("Workgroup");
            el.InnerXml = clsObj.XML.FirstChild.InnerXml;
            bool retbool = odProfileData.replaceXmlNode(strMnWorkgroupXPath, el);
            if (!retbool) {
                return Return.retError;
            }
            return Return.retSuccess;
        }

        /// <summary>
        /// CfgMnViewableOptions情報を更新
        /// </summary>
        public Return SetCfgMnViewableOptions(CfgMnViewableOptions clsObj) {
            if (odProfileData == null) {
                return Return.retError;
            }

            // Viewable options follow the same replace-whole-section pattern as the other Mn
            // setters.
            XmlElement el = odProfileData.XML.CreateElement("ViewableOptions");
            el.InnerXml = clsObj.XML.FirstChild.InnerXml;
            bool retbool = odProfileData.replaceXmlNode(strMnViewableOptionsXPath, el);
            if (!retbool) {
                return Return.retError;
            }
            return Return.retSuccess;
        }

		/// <summary>
        /// CfgFdFolderDesign情報の更新
        /// </summary>
        public Return SetCfgFdFolderDesign(CfgFdFolderDesign clsObj) {
            // Writes three sibling settings, for new, add and remove, each carrying a group and a
            // fixed attribute.
            if (odProfileData == null) {
                return Return.retError;
            }

            StringBuilder strOption = new StringBuilder();
            // The New entry's path is formatted with the module segment, so only the current
            // module's folder list is touched.
            strOption.AppendFormat(strFdFolderListNewXPath, (uiModelType == (uint)enumModelType.DS) ? strDm : strTm);
            XmlElement elNew = odProfileData.XML.CreateElement("New");
            elNew.SetAttribute("group", clsObj.strNewGroup);
            // The "fixed" attribute is filled from strNewUser, and the Add and Remove elements
            // below follow the same field-to-attribute pairing.
            elNew.SetAttribute("fixed", clsObj.strNewUser);
            bool retbool = odProfileData.replaceXmlNode(strOption.ToString(), elNew);
            if (!retbool) {
                // Returning here leaves the Add and Remove entries unchanged.
                return Return.retError;
            }

            // The builder is emptied so it can be reused for the next formatted path.
            strOption.Remove(0, strOption.Length);
            strOption.AppendFormat(strFdFolderListAddXPath, (uiModelType == (uint)enumModelType.DS) ? strDm : strTm);
            XmlElement elAdd = odProfileData.XML.CreateElement("Add");
            elAdd.SetAttribute("group", clsObj.strAddGroup);
            elAdd.SetAttribute("fixed", clsObj.strAddUser);
            // If this fails, the New entry written above stays in place.
            retbool = odProfileData.replaceXmlNode(strOption.ToString(), elAdd);
            if (!retbool) {
                return Return.retError;
            }

            strOption.Remove(0, strOption.Length);
            strOption.AppendFormat(strFdFolderListDelXPath, (uiModelType == (uint)enumModelType.DS) ? strDm : strTm);
            // The Remove element takes its values from the strDelete fields.
            XmlElement elDel = odProfileData.XML.CreateElement("Remove");
            elDel.SetAttribute("group", clsObj.strDeleteGroup);
            elDel.SetAttribute("fixed", clsObj.strDeleteUser);
            retbool = odProfileData.replaceXmlNode(strOption.ToString(), elDel);
            // Failure at any of the three steps returns at once, keeping whatever earlier steps
            // already replaced.
            if (!retbool) {
                return Return.retError;
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// CfgFdRootFolder情報の更新
        /// </summary>
        public Return SetCfgFdRootFolder(CfgFdRootFolder clsObj) {
            // Setting clsObj to null only changes the local parameter. The caller's reference is
            // unaffected.
            if (odProfileData == null) {
                clsObj = null;
                return Return.retError;
            }

            // String.Format gives the same path a StringBuilder would. The module segment is
            // chosen by the usual DS rule.
            string strOption = String.Format(strFdRootFolderXPath, (uiModelType == (uint)enumModelType.DS) ? strDm : strTm);
            XmlElement el = odProfileData.XML.CreateElement("RootFolder");
            // Content only. The RootFolder element itself gets no attributes.
            el.InnerXml = clsObj.XML.FirstChild.InnerXml;
            bool retbool = odProfileData.replaceXmlNode(strOption, el);
            if (!retbool) {
                return Return.retError;
            }

            //もう一方のモジュール側にも同じ設定を反映
            string strDestOption = string.Empty;
            // The second write targets the other module. For a DS model the order is strDm then
            // strTm, and for any other model it is strTm then strDm.
            if (uiModelType == (uint)enumModelType.DS) {
                strDestOption = String.Format(strFdRootFolderXPath, strTm);
            } else {
                strDestOption = String.Format(strFdRootFolderXPath, strDm);
            }
            // A second element is built because one XmlNode can sit in only one place in a
            // document.
            XmlElement destEl = odProfileData.XML.CreateElement("RootFolder");
            destEl.InnerXml = clsObj.XML.FirstChild.InnerXml;
            // If this second replacement fails, the first module's root folder has already been
            // written and stays changed.
            retbool = odProfileData.replaceXmlNode(strDestOption, destEl);
            if (!retbool) {
                return Return.retError;
            }

            return Return.retSuccess;
        }

		//[PersonalFolder]を[DictationRootFolder]に置き換える。
        public Return ReplacePersonalFolder2RootFolder_All(ref OdProfileData odProfile, bool compulsory) {
            // Works on the profile passed by reference, not on odProfileData, so it can be applied
            // to any OdProfileData instance.
            if (odProfile == null) {
                return Return.retError;
            }

            //ルートフォルダのみを対象とし、置換を行います。
            if (compulsory) {//必須変数の場合
                // The compulsory path rewrites every occurrence anywhere under /Profile, including
                // attribute values.
                ReplacePersonalFolder2RootFolder_Compulsory(ref odProfile);
            } else {
                // The non-compulsory path rewrites only element text, and skips elements that
                // carry a group or fixed attribute.
                ReplacePersonalFolder2RootFolder_NonCompulsory(ref odProfile);
            }

            // The helper's Return value is not examined, so once odProfile is non-null the result
            // is retSuccess even if /Profile was not found.
            return Return.retSuccess;
        }

		/// <summary>
		/// This overload rewrites only the node at strBaseXPath formatted with the given module.
		/// ReplacePersonalFolder2RootFolder_All calls the ref-only overload instead.
		/// </summary>
		[Obsolete("プロファイルのIdInformationノード内が置換されません。ReplacePersonalFolder2RootFolder_Compulsory(ref OdProfileData odProfile)を使ってください")]
        private Return ReplacePersonalFolder2RootFolder_Compulsory(string module, ref OdProfileData odProfile) {
            if (odProfile == null) {
                return Return.retError;
            }

            //オペレータID情報のオプションを取得する
            string strOption = String.Format(strBaseXPath, module);
            // Selected through the passed profile's XML directly, not through the getXmlNode
            // helper.
            XmlNode inode = odProfile.XML.SelectSingleNode(strOption);
            if (inode == null) {
                return Return.retError;
            }

            // This is a plain string replacement over the serialized children, so matches in
            // attributes and comments change as well.
            StringBuilder buf = new StringBuilder(inode.InnerXml);
            buf = buf.Replace("[PersonalFolder]", "[DictationRootFolder]");
            // Setting InnerXml reparses the text and replaces every child node of inode.
            inode.InnerXml = buf.ToString();

            return Return.retSuccess;
        }

        /// <summary>
        /// [PersonalFolder]を[DictationRootFolder]に置き換える。ただし必須ノードだけ
        /// </summary>
        /// <param name="odProfile"></param>
        /// <returns></returns>
        private Return ReplacePersonalFolder2RootFolder_Compulsory(ref OdProfileData odProfile) {
            // Null profile gives retError, which ReplacePersonalFolder2RootFolder_All does not
            // inspect.
            if (odProfile == null) {
                return Return.retError;
            }

            //プロファイルノードを取得する
            string strOption = "/Profile";
            // The absolute path selects the document element when it is named Profile. Any other
            // root gives null and retError.
            XmlNode inode = odProfile.XML.SelectSingleNode(strOption);
            if (inode == null) {
                return Return.retError;
            }

            // For example, element text "[PersonalFolder]\Reports" becomes
            // "[DictationRootFolder]\Reports", and the same happens inside attribute values.
            StringBuilder buf = new StringBuilder(inode.InnerXml);
            buf = buf.Replace("[PersonalFolder]", "[DictationRootFolder]");
            // Reassigning InnerXml rebuilds the whole subtree, so XmlNode references taken earlier
            // into the profile no longer point into the live tree.
            inode.InnerXml = buf.ToString();
            return Return.retSuccess;
        }

        /// <summary>
        /// [PersonalFolder]を[DictationRootFolder]に置き換える。fixedが設定されていなかったら
        /// </summary>
        /// <param name="odProfile"></param>
        /// <returns></returns>
        [Obsolete("プロファイルのIdInformationノード内が置換されません。ReplacePersonalFolder2RootFolder_NonCompulsory(ref OdProfileData odProfile)を使ってください")]
        private Return ReplacePersonalFolder2RootFolder_NonCompulsory(string module, ref OdProfileData odProfile) {
            // Module-limited variant of the non-compulsory rewrite.
            if (odProfile == null) {
                return Return.retError;
            }

            //オペレータID情報のオプションを取得する
            string strOption = String.Format(strBaseXPath, module);
            // Missing module section gives retError before any change is made.
            XmlNode inode = odProfile.XML.SelectSingleNode(strOption);
            if (inode == null) {
                return Return.retError;
            }
          
            // The walk starts at the section's first child, so the section element itself is not
            // checked for group or fixed.
            ReplacePersonalFolder2RootFolder_NonCompulsory(inode.FirstChild);
            
            return Return.retSuccess;
        }

        /// <summary>
        /// Whole-profile variant used by ReplacePersonalFolder2RootFolder_All.
        /// </summary>
        private Return ReplacePersonalFolder2RootFolder_NonCompulsory(ref OdProfileData odProfile) {
            if (odProfile == null) {
                return Return.retError;
            }

            //プロファイルノードを取得する
            string strOption = "/Profile";
            // Requires the document element to be Profile.
            XmlNode inode = odProfile.XML.SelectSingleNode(strOption);
            if (inode == null) {
                return Return.retError;
            }

            // Starting at /Profile's first child means the walk covers every node below /Profile
            // but never /Profile itself.
            ReplacePersonalFolder2RootFolder_NonCompulsory(inode.FirstChild);

            return Return.retSuccess;
        }

        /// <summary>
        /// Pre-order walk: the node, then its first child's chain, then its next sibling. Together
        /// these reach every node from the start node to the end of its parent's children,
        /// including their descendants. A null node ends a branch.
        /// </summary>
        private void ReplacePersonalFolder2RootFolder_NonCompulsory(XmlNode root) {
            if (root == null) {
                return;
            }

            //ルートの処理
            ReplacePersonal2Root_NonCompulsory(root);
            //子の処理
            ReplacePersonalFolder2RootFolder_NonCompulsory(root.FirstChild);
            //兄弟の処理
            ReplacePersonalFolder2RootFolder_NonCompulsory(root.NextSibling);
        }

        /// <summary>
        /// Rewrites the direct text of one node. The traversal above visits its descendants
        /// separately, whatever is decided here.
        /// </summary>
        private void ReplacePersonal2Root_NonCompulsory(XmlNode node) {
            //ルートが要素でない場合
            if (node.NodeType != XmlNodeType.Element) {
                // Only elements hold group and fixed attributes and text children, so other node
                // types are skipped.
                return;
            }
            //groupがあるときはスルー
            string strGroup = ((XmlElement)node).GetAttribute("group");
            // GetAttribute returns an empty string for a missing attribute, so an absent group and
            // group="" both fall through to the next check.
            if (!String.IsNullOrEmpty(strGroup)) {
                return;
            }
            //fixedがあるときはスルー
            string strFixed = ((XmlElement)node).GetAttribute("fixed");
            // A non-empty fixed attribute also protects the element's own text. Its child elements
            // are still visited by the traversal.
            if (!String.IsNullOrEmpty(strFixed)) {
                return;
            }

            // Only direct children are scanned. Text nested in child elements is handled when the
            // traversal reaches those elements.
            if (node.HasChildNodes) {
                for (XmlNode child = node.FirstChild; child != null; child = child.NextSibling) {
                    // Only XmlNodeType.Text nodes are rewritten, so CDATA sections and whitespace
                    // nodes keep their content.
                    if (child.NodeType == XmlNodeType.Text) {
                        StringBuilder buf = new StringBuilder(child.Value);
                        buf = buf.Replace("[PersonalFolder]", "[DictationRootFolder]");
                        // For example, text "[PersonalFolder]\Draft" becomes
                        // "[DictationRootFolder]\Draft". Text with no placeholder is written back
                        // unchanged.
                        child.Value = buf.ToString();
                    }
                }
            }
        }
		
		 //[DictationRootFolder]を[PersonalFolder]に置き換える。
        public Return ReplaceRootFolder2PersonalFolder_All() {
            // Reverse direction, applied to odProfileData rather than a passed profile.
            if (odProfileData == null) {
                return Return.retError;
            }

            //ルートフォルダのみを対象とし、置換を行います。
            ReplaceRootFolder2PersonalFolder();

            return Return.retSuccess;
        }

        /// <summary>
        /// Module-limited reverse rewrite. ReplaceRootFolder2PersonalFolder_All uses the
        /// parameterless overload.
        /// </summary>
        private Return ReplaceRootFolder2PersonalFolder(string module) {
            if (odProfileData == null) {
                return Return.retError;
            }

            //オペレータID情報のオプションを取得する
            string strOption = String.Format(strBaseXPath, module);
            // Without a section for that module nothing is changed.
            XmlNode inode = odProfileData.XML.SelectSingleNode(strOption);
            if (inode == null) {
                return Return.retError;
            }

            StringBuilder buf = new StringBuilder(inode.InnerXml);
            // String replacement over the serialized children, so attribute values and comments
            // are included.
            buf = buf.Replace("[DictationRootFolder]", "[PersonalFolder]");
            inode.InnerXml = buf.ToString();

            return Return.retSuccess;
        }

        /// <summary>
        /// Whole-profile reverse rewrite. Unlike the forward non-compulsory path, it ignores group
        /// and fixed attributes.
        /// </summary>
        private Return ReplaceRootFolder2PersonalFolder() {
            if (odProfileData == null) {
                return Return.retError;
            }

            //プロファイルノードを取得する
            string strOption = "/Profile";
            // Requires the loaded profile's document element to be Profile.
            XmlNode inode = odProfileData.XML.SelectSingleNode(strOption);
            if (inode == null) {
                return Return.retError;
            }

            StringBuilder buf = new StringBuilder(inode.InnerXml);
            // For example, "[DictationRootFolder]\Done" becomes "[PersonalFolder]\Done" everywhere
            // under /Profile.
            buf = buf.Replace("[DictationRootFolder]", "[PersonalFolder]");
            inode.InnerXml = buf.ToString();

            // The result is retSuccess, although ReplaceRootFolder2PersonalFolder_All discards it
            // and returns its own.
            return Return.retSuccess;
        }

		 /// <summary>
        /// CfgFdFolder情報の更新
        /// </summary>
        public Return SetCfgFdFolder(CfgFdFolder clsObj) {
            // Writes one folder entry, then mirrors its name and path into the other side's folder
            // list when the type qualifies.
            if (odProfileData == null) {
                return Return.retError;
            }

            //mailの形式の文字列がPathに設定されいたらMailAddressに設定する
            clsObj.ApplyMail();
            // Both Apply calls run before the element is built, so clsObj.XML is copied after they
            // have run.
            clsObj.ApplyFTP();

            StringBuilder strOption = new StringBuilder();
            // The format takes the module segment and the folder's uiType, so the folder entry is
            // located by its type attribute.
            strOption.AppendFormat(strFdFolderXPath, (uiModelType == (uint)enumModelType.DS) ? strDm : strTm, clsObj.uiType);
            XmlElement el = odProfileData.XML.CreateElement("Folder");
            // parent and type are written as decimal text of uiParent and uiType.
            el.SetAttribute("parent", clsObj.uiParent.ToString());
            el.SetAttribute("type", clsObj.uiType.ToString());
            el.InnerXml = clsObj.XML.FirstChild.InnerXml;

            //PasswordがあったらCryptgram形式で保存
            if (!String.IsNullOrEmpty(clsObj.strPassword)) {
                // Only a non-empty strPassword is encrypted. When it is empty, whatever password
                // content clsObj.XML holds is copied unchanged.
                Cryptogram cryptgram = new Cryptogram();
                string strCryptgram = string.Empty;
                // An encryption failure returns before the profile is touched.
                if (!cryptgram.ExecEncrypt(clsObj.strPassword, out strCryptgram)) {
                    return Return.retError;
                }
                // The password node is looked up inside the new element, so
                // cstrFolderPasswordXPath must be relative to the Folder element.
                XmlNode node = el.SelectSingleNode(cstrFolderPasswordXPath);
                if (node == null) {
                    return Return.retError;
                }
                // The plain text from the copied XML is overwritten with the encrypted string
                // before the element reaches the profile.
                node.InnerText = strCryptgram;
            }

            // After this succeeds, the folder entry in the current module is already replaced,
            // even if a later step returns retError.
            bool retbool = odProfileData.replaceXmlNode(strOption.ToString(), el);
            if (!retbool) {
                return Return.retError;
            }

            #region ローカルデータ更新
            //フォルダの親のタイプを取得する
            FolderType parentType = FolderType.None;//なし
            // The parent type is looked up only for a custom folder, one whose type is at least
            // uiCustomFolderMinValue, whose parent is a default folder. In every other case
            // parentType stays FolderType.None.
            if (clsObj.uiType >= uiCustomFolderMinValue && clsObj.uiParent < uiCustomFolderMinValue) {//カスタムフォルダで親がデフォルトフォルダの場合は、ここで設定
                // A false result here returns retError while the Folder element written above
                // stays in the profile.
                if (!GetParentOfCustomFolder(clsObj, out parentType)) {
                    return Return.retError;
                }
            }

            // For a DS model, qualifying folders are mirrored into the TranscriptionInformation
            // folder list. The condition accepts the UserValue..WPValue range, custom folders
            // whose parent falls in that range, and InboxValue.
            if (uiModelType == (uint)enumModelType.DS) {
                //デフォルトフォルダまたはデフォルトフォルダの親しか入らない
                if ((clsObj.uiType >= (uint)FolderType.UserValue && clsObj.uiType <= (uint)FolderType.WPValue) ||
                    (clsObj.uiType >= uiCustomFolderMinValue && (parentType >= FolderType.UserValue && parentType <= FolderType.WPValue)) ||
                    (clsObj.uiType == (uint)FolderType.InboxValue)) {
                    // Maps each Value-named type to its counterpart name. For example,
                    // clsObj.uiType == MaleValue writes to the Folder whose type is
                    // FolderType.Male.
                    uint uiType;
                    switch (clsObj.uiType) {
                        case (uint)FolderType.UserValue://USER
                            uiType = (uint)FolderType.User;
                            break;
                        case (uint)FolderType.MaleValue://MALE
                            uiType = (uint)FolderType.Male;
                            break;
                        case (uint)FolderType.FemaleValue://FEMAIL
                            uiType = (uint)FolderType.Femail;
                            break;
                        case (uint)FolderType.PrioValue://PRIO
                            uiType = (uint)FolderType.Prio;
                            break;
                        case (uint)FolderType.NrmValue://NRM
                            uiType = (uint)FolderType.Nrm;
                            break;
                        case (uint)FolderType.ConValue://CON
                            uiType = (uint)FolderType.Con;
                            break;
                        case (uint)FolderType.WPValue://WP
                            uiType = (uint)FolderType.Wp;
                            break;
                        case (uint)FolderType.OhConfirmedValue://OHConfirmed
                            uiType = (uint)FolderType.OhConfirmed;
                            break;
                        case (uint)FolderType.InboxValue://Inbox
                            uiType = (uint)FolderType.Inbox;
                            break;
                        default:
                            // Custom folders keep their own type number, so the mirrored entry
                            // uses the same type on both sides.
                            uiType = clsObj.uiType;
                            break;
                    }

                    StringBuilder strName = new StringBuilder();
                    strName.AppendFormat("/Profile/TranscriptionInformation/FolderDesign/FolderList/Folder[@type='{0}']/Attribultes/Name", uiType);
                    // setValue writes the text at the Name path of the mirrored folder. The path
                    // segment is spelled Attribultes, and it must match the profile exactly.
                    odProfileData.setValue(strName.ToString(), clsObj.strName);
                    StringBuilder strPath = new StringBuilder();
                    strPath.AppendFormat("/Profile/TranscriptionInformation/FolderDesign/FolderList/Folder[@type='{0}']/Attribultes/Path", uiType);
                    // The path is mirrored the same way as the name, from clsObj.strPath.
                    odProfileData.setValue(strPath.ToString(), clsObj.strPath);
                }
            }
            // For a DM model the mirror goes the other way, into AuthorInformation, with the type
            // range User..Wp, custom folders under that range, and Inbox.
            if (uiModelType == (uint)enumModelType.DM) {
                //デフォルトフォルダまたはデフォルトフォルダの親しか入らない
                if ((clsObj.uiType >= (uint)FolderType.User && clsObj.uiType <= (uint)FolderType.Wp) ||
                    (clsObj.uiType >= uiCustomFolderMinValue && (parentType >= FolderType.User && parentType <= FolderType.Wp)) ||
                    (clsObj.uiType == (uint)FolderType.Inbox)) {
                    // Reverse mapping of the DS branch. For example, FolderType.Prio becomes
                    // PrioValue, so Prio's name lands on the Folder with type PrioValue.
                    uint uiType;
                    switch (clsObj.uiType) {
                        case (uint)FolderType.User://USER
                            uiType = (uint)FolderType.UserValue;
                            break;
                        case (uint)FolderType.Male://MALE
                            uiType = (uint)FolderType.MaleValue;
                            break;
                        case (uint)FolderType.Femail://FEMAIL
                            uiType = (uint)FolderType.FemaleValue;
                            break;
                        case (uint)FolderType.Prio://PRIO
                            uiType = (uint)FolderType.PrioValue;
                            break;
                        case (uint)FolderType.Nrm://NRM
                            uiType = (uint)FolderType.NrmValue;
                            break;
                        case (uint)FolderType.Con://CON
                            uiType = (uint)FolderType.ConValue;
                            break;
                        case (uint)FolderType.Wp://WP
                            uiType = (uint)FolderType.WPValue;
                            break;
                        case (uint)FolderType.OhConfirmed://OHConfirmed
                            uiType = (uint)FolderType.OhConfirmedValue;
                            break;
                        case (uint)FolderType.Inbox://Inbox
                            uiType = (uint)FolderType.InboxValue;
                            break;
                        default:
                            // Custom folder types pass through unchanged.
                            uiType = clsObj.uiType;
                            break;
                    }

                    //フォルダ設定情報(タイプがinbox、user～wpの場合だけ書き込み
                    StringBuilder strName = new StringBuilder();
                    // Writes the name under AuthorInformation using the mapped type.
                    strName.AppendFormat("/Profile/AuthorInformation/FolderDesign/FolderList/Folder[@type='{0}']/Attribultes/Name", uiType);
                    odProfileData.setValue(strName.ToString(), clsObj.strName);
                    StringBuilder strPath = new StringBuilder();
                    strPath.AppendFormat("/Profile/AuthorInformation/FolderDesign/FolderList/Folder[@type='{0}']/Attribultes/Path", uiType);
                    // The path follows the same mapped type as the name.
                    odProfileData.setValue(strPath.ToString(), clsObj.strPath);
                }
            }
            #endregion

            return Return.retSuccess;
        }

        /// <summary>
        /// CfgFdFoldersのフォルダ設定情報の更新
        /// </summary>
        public Return SetCfgFdFolders(ArrayList arrFolders) {
            // Batch form of SetCfgFdFolder that loads the custom folder list once for all items.
            if (odProfileData == null) {
                return Return.retError;
            }

            //親が存在するかのチェックでカスタムフォルダリストを使うので、最初に取得しておく
            ArrayList arrCustomFolderList;
            // The return value is not checked. arrCustomFolderList is passed to every parent
            // lookup below.
            GetCfgFdCustomFolderList(out arrCustomFolderList);
            
            // Each item goes through the same steps as SetCfgFdFolder. An error on any item
            // returns at once, and earlier items stay written.
            foreach (CfgFdFolder clsObj in arrFolders) {
                //mailの形式の文字列がPathに設定されいたらMailAddressに設定する
                clsObj.ApplyMail();
                // Runs before the item's XML is copied into the new element, as in the
                // single-folder setter.
                clsObj.ApplyFTP();

                StringBuilder strOption = new StringBuilder();
                // Located by module segment and the item's type, the same as the single setter.
                strOption.AppendFormat(strFdFolderXPath, (uiModelType == (uint)enumModelType.DS) ? strDm : strTm, clsObj.uiType);
                XmlElement el = odProfileData.XML.CreateElement("Folder");
                el.SetAttribute("parent", clsObj.uiParent.ToString());
                el.SetAttribute("type", clsObj.uiType.ToString());
                el.InnerXml = clsObj.XML.FirstChild.InnerXml;

                //PasswordがあったらCryptgram形式で保存
                if (!String.IsNullOrEmpty(clsObj.strPassword)) {
                    Cryptogram cryptgram = new Cryptogram();
                    string strCryptgram = string.Empty;
                    // Encryption failure stops the whole batch at this item.
                    if (!cryptgram.ExecEncrypt(clsObj.strPassword, out strCryptgram)) {
                        return Return.retError;
                    }
                    // The password node must exist in the item's XML when a password is set.
                    // Otherwise the batch ends with retError.
                    XmlNode node = el.SelectSingleNode(cstrFolderPasswordXPath);
                    if (node == null) {
                        return Return.retError;
                    }
                    node.InnerText = strCryptgram;
                }

                // The item is written before its mirror. A failure leaves earlier items and their
                // mirrors in place.
                bool retbool = odProfileData.replaceXmlNode(strOption.ToString(), el);
                if (!retbool) {
                    return Return.retError;
                }

                #region ローカルデータ更新
                //フォルダの親のタイプを取得する
                FolderType parentType = FolderType.None;//なし
                if (clsObj.uiType >= uiCustomFolderMinValue && clsObj.uiParent < uiCustomFolderMinValue) {//カスタムフォルダで親がデフォルトフォルダの場合は、ここで設定
                    // Uses the list loaded before the loop rather than fetching it for each item.
                    if (!GetParentOfCustomFolder(clsObj, arrCustomFolderList, out parentType)) {
                        return Return.retError;
                    }
                }

                // DS model: same qualifying range and TranscriptionInformation target as
                // SetCfgFdFolder.
                if (uiModelType == (uint)enumModelType.DS) {
                    //デフォルトフォルダまたはデフォルトフォルダの親しか入らない
                    if ((clsObj.uiType >= (uint)FolderType.UserValue && clsObj.uiType <= (uint)FolderType.WPValue) ||
                        (clsObj.uiType >= uiCustomFolderMinValue && (parentType >= FolderType.UserValue && parentType <= FolderType.WPValue)) ||
                        (clsObj.uiType == (uint)FolderType.InboxValue)) {
                        uint uiType;
                        switch (clsObj.uiType) {
                            // Same mapping as the single setter, from Value-named types to their
                            // counterparts.
                            case (uint)FolderType.UserValue://USER
                                uiType = (uint)FolderType.User;
                                break;
                            case (uint)FolderType.MaleValue://MALE
                                uiType = (uint)FolderType.Male;
                                break;
                            case (uint)FolderType.FemaleValue://FEMAIL
                                uiType = (uint)FolderType.Femail;
                                break;
                            case (uint)FolderType.PrioValue://PRIO
                                uiType = (uint)FolderType.Prio;
                                break;
                            case (uint)FolderType.NrmValue://NRM
                                uiType = (uint)FolderType.Nrm;
                                break;
                            case (uint)FolderType.ConValue://CON
                                uiType = (uint)FolderType.Con;
                                break;
                            case (uint)FolderType.WPValue://WP
                                uiType = (uint)FolderType.Wp;
                                break;
                            case (uint)FolderType.OhConfirmedValue://OHConfirmed
                                uiType = (uint)FolderType.OhConfirmed;
                                break;
                            case (uint)FolderType.InboxValue://Inbox
                                uiType = (uint)FolderType.Inbox;
                                break;
                            default:
                                uiType = clsObj.uiType;
                                break;
                        }

                        StringBuilder strName = new StringBuilder();
                        strName.AppendFormat("/Profile/TranscriptionInformation/FolderDesign/FolderList/Folder[@type='{0}']/Attribultes/Name", uiType);
                        // Name and path are mirrored for this item before the next item starts.
                        odProfileData.setValue(strName.ToString(), clsObj.strName);
                        StringBuilder strPath = new StringBuilder();
                        strPath.AppendFormat("/Profile/TranscriptionInformation/FolderDesign/FolderList/Folder[@type='{0}']/Attribultes/Path", uiType);
                        odProfileData.setValue(strPath.ToString(), clsObj.strPath);
                    }
                }
                // DM model: mirrors into AuthorInformation with the reverse mapping.
                if (uiModelType == (uint)enumModelType.DM) {
                    //デフォルトフォルダまたはデフォルトフォルダの親しか入らない
                    if ((clsObj.uiType >= (uint)FolderType.User && clsObj.uiType <= (uint)FolderType.Wp) ||
                        (clsObj.uiType >= uiCustomFolderMinValue && (parentType >= FolderType.User && parentType <= FolderType.Wp)) ||
                        (clsObj.uiType == (uint)FolderType.Inbox)) {
                        uint uiType;
                        switch (clsObj.uiType) {
                            case (uint)FolderType.User://USER
                                // Same reverse mapping as SetCfgFdFolder.
                                uiType = (uint)FolderType.UserValue;
                                break;
                            case (uint)FolderType.Male://MALE
                                uiType = (uint)FolderType.MaleValue;
                                break;
                            case (uint)FolderType.Femail://FEMAIL
                                uiType = (uint)FolderType.FemaleValue;
                                break;
                            case (uint)FolderType.Prio://PRIO
                                uiType = (uint)FolderType.PrioValue;
                                break;
                            case (uint)FolderType.Nrm://NRM
                                uiType = (uint)FolderType.NrmValue;
                                break;
                            case (uint)FolderType.Con://CON
                                uiType = (uint)FolderType.ConValue;
                                break;
                            case (uint)FolderType.Wp://WP
                                uiType = (uint)FolderType.WPValue;
                                break;
                            case (uint)FolderType.OhConfirmed://OHConfirmed
                                uiType = (uint)FolderType.OhConfirmedValue;
                                break;
                            case (uint)FolderType.Inbox://Inbox
                                uiType = (uint)FolderType.InboxValue;
                                break;
                            default:
                                uiType = clsObj.uiType;
                                break;
                        }
                        
                        //フォルダ設定情報(タイプがinbox、user～wpの場合だけ書き込み
                        StringBuilder strName = new StringBuilder();
                        strName.AppendFormat("/Profile/AuthorInformation/FolderDesign/FolderList/Folder[@type='{0}']/Attribultes/Name", uiType);
                        // Mirrored name for this item under AuthorInformation.
                        odProfileData.setValue(strName.ToString(), clsObj.strName);
                        StringBuilder strPath = new StringBuilder();
                        strPath.AppendFormat("/Profile/AuthorInformation/FolderDesign/FolderList/Folder[@type='{0}']/Attribultes/Path", uiType);
                        odProfileData.setValue(strPath.ToString(), clsObj.strPath);
                    }
                }
                #endregion
            }
            // retSuccess means every item, including its mirror when it qualified, was processed
            // without an error return.
            return Return.retSuccess;
        }

        /// <summary>
        /// CfgWfGeneral情報を更新
        /// </summary>
        public Return SetCfgWfGeneral(CfgWfGeneral clsObj) {
            // Workflow general settings need the loaded profile.
            if (odProfileData == null) {
                return Return.retError;
            }

            StringBuilder strOption = new StringBuilder();
            // Unlike the Mn setters, this path is formatted per module segment, so only the
            // current module's General node is replaced.
            strOption.AppendFormat(strWfGeneralXPath, (uiModelType == (uint)enumModelType.DS) ? strDm : strTm);
            XmlElement el = odProfileData.XML.CreateElement("General");
            // Only the content of clsObj's root is copied, and the General element gets no
            // attributes.
            el.InnerXml = clsObj.XML.FirstChild.InnerXml;
            bool retbool = odProfileData.replaceXmlNode(strOption.ToString(), el);
            if (!retbool) {
                return Return.retError;
            }
            return Return.retSuccess;
        }
        #endregion
    }
}

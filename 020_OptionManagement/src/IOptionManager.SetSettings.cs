/*
 * Writes option settings from typed configuration objects into the profile XML held by
 * odProfileData. Most setters follow one pattern. They refuse when no profile is loaded, build the
 * target XPath (often by filling in the model segment chosen by uiModelType), copy the object's
 * XML children into a new element owned by the profile document, and hand that element to
 * replaceXmlNode. The email, FTP, profile and device setters add steps: they carry existing
 * profile nodes over into the new element, or encrypt passwords with Cryptogram before the write.
 * ClearCfgApplicationStatus blanks the status entry under both model segments, and AddCfgFdFolder
 * appends a folder plus, for paired function folders, an adjusted copy under the other model
 * segment.
 */
using System;
using System.Xml;
using System.Text;
using DSS.DSSLogger;

namespace OptionManagement
{
    public partial class IOptionManager
    {
        #region 万能関数群
        /// <summary>
        /// Replaces the Download settings node in the profile with the contents of clsObj. It
        /// returns retSuccess only when every step succeeded. On retError nothing has been written
        /// unless replaceXmlNode itself changed the document before returning false.
        /// </summary>
        public Return SetCfgWfDownload(CfgWfDownload clsObj)
        {
            // A profile must be loaded before any setter is called; without it the method returns
            // at once and touches nothing.
            if(odProfileData == null)
            {
                return Return.retError;
            }

            // CfgWfDownloadのパスXpath作成
            StringBuilder strPathXPath = new StringBuilder();
            // The format string's {0} placeholder is filled with strDm when uiModelType is 1 and
            // with strTm for any other value. The same setter therefore writes into one of two
            // model subtrees, depending on the current model.
            strPathXPath.AppendFormat(strWfDownloadXPath, (uiModelType == 1) ? strDm : strTm);

            // オプション登録
            XmlElement objNodeProperty = odProfileData.XML.CreateElement("Download");
            // The element is created by the profile's own XmlDocument so it can be inserted there.
            // Assigning InnerXml re-parses the source children into that document. Only the
            // children of clsObj.XML's first child are copied, not that node's attributes.
            objNodeProperty.InnerXml = clsObj.XML.FirstChild.InnerXml;

            bool blnRet;
            // Any false result from replaceXmlNode is turned into retError. The caller gets no
            // further detail about why the write failed.
            blnRet = odProfileData.replaceXmlNode(strPathXPath.ToString(), objNodeProperty);
            if (blnRet == false)
            {
                return Return.retError;
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// Same pattern as SetCfgWfDownload: a model-dependent path and an element named "Import"
        /// built from clsObj's children.
        /// </summary>
        public Return SetCfgWfImport(CfgWfImport clsObj)
        {
            if (odProfileData == null)
            {
                return Return.retError;
            }

            // CfgWfImportのパスXpath作成
            StringBuilder strPathXPath = new StringBuilder();
            strPathXPath.AppendFormat(strWfImportXPath, (uiModelType == 1) ? strDm : strTm);

            // オプション登録
            XmlElement objNodeProperty = odProfileData.XML.CreateElement("Import");
            objNodeProperty.InnerXml = clsObj.XML.FirstChild.InnerXml;

            bool blnRet;
            blnRet = odProfileData.replaceXmlNode(strPathXPath.ToString(), objNodeProperty);
            if(blnRet == false)
            {
                return Return.retError;
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// Writes the routing settings under the model-dependent path, but the element it builds is
        /// named "AutoClassification", not "Routing".
        /// </summary>
        public Return SetCfgWfRouting(CfgWfRouting clsObj)
        {
            if(odProfileData == null)
            {
                return Return.retError;
            }

            // CfgWfRoutingのパスXpath作成
            StringBuilder strPathXPath = new StringBuilder();
            strPathXPath.AppendFormat(strWfRoutingXPath, (uiModelType == 1) ? strDm : strTm);

            // オプション登録
            XmlElement objNodeProperty = odProfileData.XML.CreateElement("AutoClassification");
            objNodeProperty.InnerXml = clsObj.XML.FirstChild.InnerXml;

            bool blnRet;
            blnRet = odProfileData.replaceXmlNode(strPathXPath.ToString(), objNodeProperty);
            if(blnRet == false)
            {
                return Return.retError;
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// Unlike the model-dependent setters, this one uses strWfDirectRecordingXPath unformatted.
        /// The same node is written whatever uiModelType is.
        /// </summary>
        public Return SetCfgWfDirectRecording(CfgWfDirectRecording clsObj)
        {
            if(odProfileData == null)
            {
                return Return.retError;
            }

            // オプション登録
            XmlElement objNodeProperty = odProfileData.XML.CreateElement("DirectRecording");
            objNodeProperty.InnerXml = clsObj.XML.FirstChild.InnerXml;

            bool blnRet;
            blnRet = odProfileData.replaceXmlNode(strWfDirectRecordingXPath, objNodeProperty);
            if(blnRet == false)
            {
                return Return.retError;
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// Fixed-path setter: strWfHandsFreeRecordingXPath is used as is, so uiModelType has no
        /// effect on where the element goes.
        /// </summary>
        public Return SetCfgWfHandsFreeRecording(CfgWfHandsFreeRecording clsObj)
        {
            if(odProfileData == null)
            {
                return Return.retError;
            }

            // オプション登録
            XmlElement objNodeProperty = odProfileData.XML.CreateElement("HandsFreeRecording");
            objNodeProperty.InnerXml = clsObj.XML.FirstChild.InnerXml;

            bool blnRet;
            blnRet = odProfileData.replaceXmlNode(strWfHandsFreeRecordingXPath, objNodeProperty);
            if(blnRet == false)
            {
                return Return.retError;
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// Model-dependent setter for voice recognition; the {0} segment is chosen from uiModelType
        /// exactly as in the other formatted paths.
        /// </summary>
        public Return SetCfgWfVoiceRecognition(CfgWfVoiceRecognition clsObj)
        {
            if(odProfileData == null)
            {
                return Return.retError;
            }

            // CfgWfVoiceRecognitionのパスXpath作成
            StringBuilder strPathXPath = new StringBuilder();
            strPathXPath.AppendFormat(strWfVoiceRecognitionXPath, (uiModelType == 1) ? strDm : strTm);

            // オプション登録
            XmlElement objNodeProperty = odProfileData.XML.CreateElement("VoiceRecognition");
            objNodeProperty.InnerXml = clsObj.XML.FirstChild.InnerXml;

            bool blnRet;
            blnRet = odProfileData.replaceXmlNode(strPathXPath.ToString(), objNodeProperty);
            if(blnRet == false)
            {
                return Return.retError;
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// Model-dependent setter building a "Receive" element from clsObj's children.
        /// </summary>
        public Return SetCfgWfReceive(CfgWfReceive clsObj)
        {
            if(odProfileData == null)
            {
                return Return.retError;
            }

            // CfgWfReceiveのパスXpath作成
            StringBuilder strPathXPath = new StringBuilder();
            strPathXPath.AppendFormat(strWfReceiveXPath, (uiModelType == 1) ? strDm : strTm);

            // オプション登録
            XmlElement objNodeProperty = odProfileData.XML.CreateElement("Receive");
            objNodeProperty.InnerXml = clsObj.XML.FirstChild.InnerXml;

            bool blnRet;
            blnRet = odProfileData.replaceXmlNode(strPathXPath.ToString(), objNodeProperty);
            if(blnRet == false)
            {
                return Return.retError;
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// Fixed-path setter for notifications; the XPath is not formatted with a model segment.
        /// </summary>
        public Return SetCfgWfNotification(CfgWfNotification clsObj)
        {
            if(odProfileData == null)
            {
                return Return.retError;
            }

            // オプション登録
            XmlElement objNodeProperty = odProfileData.XML.CreateElement("Notification");
            objNodeProperty.InnerXml = clsObj.XML.FirstChild.InnerXml;

            bool blnRet;
            blnRet = odProfileData.replaceXmlNode(strWfNotificationXPath, objNodeProperty);
            if(blnRet == false)
            {
                return Return.retError;
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// Fixed-path setter whose element is named "Routing". The element name differs from the
        /// one SetCfgWfRouting builds, so the two write different nodes.
        /// </summary>
        public Return SetCfgWfAuthorRule(CfgWfAuthorRule clsObj)
        {
            if(odProfileData == null)
            {
                return Return.retError;
            }

            // オプション登録
            XmlElement objNodeProperty = odProfileData.XML.CreateElement("Routing");
            objNodeProperty.InnerXml = clsObj.XML.FirstChild.InnerXml;

            bool blnRet;
            blnRet = odProfileData.replaceXmlNode(strWfAuthorRuleXPath, objNodeProperty);
            if(blnRet == false)
            {
                return Return.retError;
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// Fixed-path setter; the element name "Transctiption" is spelled exactly as used here, and
        /// the target path must match that spelling.
        /// </summary>
        public Return SetCfgWfTransctiption(CfgWfTransctiption clsObj)
        {
            if(odProfileData == null)
            {
                return Return.retError;
            }

            // オプション登録
            XmlElement objNodeProperty = odProfileData.XML.CreateElement("Transctiption");
            objNodeProperty.InnerXml = clsObj.XML.FirstChild.InnerXml;

            bool blnRet;
            blnRet = odProfileData.replaceXmlNode(strWfTransctiptionXPath, objNodeProperty);
            if(blnRet == false)
            {
                return Return.retError;
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// Model-dependent setter building an "AutoCollection" element.
        /// </summary>
        public Return SetCfgWfAutoCollection(CfgWfAutoCollection clsObj)
        {
            if(odProfileData == null)
            {
                return Return.retError;
            }

            // CfgWfAutoCollectionのパスXpath作成
            StringBuilder strPathXPath = new StringBuilder();
            strPathXPath.AppendFormat(strWfAutoCollectionXPath, (uiModelType == 1) ? strDm : strTm);

            // オプション登録
            XmlElement objNodeProperty = odProfileData.XML.CreateElement("AutoCollection");
            objNodeProperty.InnerXml = clsObj.XML.FirstChild.InnerXml;

            bool blnRet;
            blnRet = odProfileData.replaceXmlNode(strPathXPath.ToString(), objNodeProperty);
            if(blnRet == false)
            {
                return Return.retError;
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// Model-dependent setter building a "Worktype" element.
        /// </summary>
        public Return SetCfgWfWorktype(CfgWfWorktype clsObj)
        {
            if(odProfileData == null)
            {
                return Return.retError;
            }

            // CfgWfWorktypeのパスXpath作成
            StringBuilder strPathXPath = new StringBuilder();
            strPathXPath.AppendFormat(strWfWorktypeXPath, (uiModelType == 1) ? strDm : strTm);

            // オプション登録
            XmlElement objNodeProperty = odProfileData.XML.CreateElement("Worktype");
            objNodeProperty.InnerXml = clsObj.XML.FirstChild.InnerXml;

            bool blnRet;
            blnRet = odProfileData.replaceXmlNode(strPathXPath.ToString(), objNodeProperty);
            if(blnRet == false)
            {
                return Return.retError;
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// Model-dependent setter building a "Logging" element.
        /// </summary>
        public Return SetCfgWfLogging(CfgWfLogging clsObj)
        {
            if(odProfileData == null)
            {
                return Return.retError;
            }

            // CfgWfLoggingのパスXpath作成
            StringBuilder strPathXPath = new StringBuilder();
            strPathXPath.AppendFormat(strWfLoggingXPath, (uiModelType == 1) ? strDm : strTm);

            // オプション登録
            XmlElement objNodeProperty = odProfileData.XML.CreateElement("Logging");
            objNodeProperty.InnerXml = clsObj.XML.FirstChild.InnerXml;

            bool blnRet;
            blnRet = odProfileData.replaceXmlNode(strPathXPath.ToString(), objNodeProperty);
            if (blnRet == false)
            {
                return Return.retError;
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// Fixed-path setter building an "Author" element; uiModelType does not affect it.
        /// </summary>
        public Return SetCfgWfAuthor(CfgWfAuthor clsObj)
        {
            if (odProfileData == null)
            {
                return Return.retError;
            }

            // オプション登録
            XmlElement objNodeProperty = odProfileData.XML.CreateElement("Author");
            objNodeProperty.InnerXml = clsObj.XML.FirstChild.InnerXml;

            bool blnRet;
            blnRet = odProfileData.replaceXmlNode(strWfAuthorXPath, objNodeProperty);
            if (blnRet == false)
            {
                return Return.retError;
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// Model-dependent setter for general user settings, written as a "General" element.
        /// </summary>
        public Return SetCfgUsGeneral(CfgUsGeneral clsObj)
        {
            if(odProfileData == null)
            {
                return Return.retError;
            }

            // CfgUsGeneralのパスXpath作成
            StringBuilder strPathXPath = new StringBuilder();
            strPathXPath.AppendFormat(strUsGeneralXPath, (uiModelType == 1) ? strDm : strTm);

            // オプション登録
            XmlElement objNodeProperty = odProfileData.XML.CreateElement("General");
            objNodeProperty.InnerXml = clsObj.XML.FirstChild.InnerXml;

            bool blnRet;
            blnRet = odProfileData.replaceXmlNode(strPathXPath.ToString(), objNodeProperty);
            if(blnRet == false)
            {
                return Return.retError;
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// Model-dependent setter building a "Keyboard" element.
        /// </summary>
        public Return SetCfgUsKeyboard(CfgUsKeyboard clsObj)
        {
            if(odProfileData == null)
            {
                return Return.retError;
            }

            // CfgUsKeyboardのパスXpath作成
            StringBuilder strPathXPath = new StringBuilder();
            strPathXPath.AppendFormat(strUsKeyboardXPath, (uiModelType == 1) ? strDm : strTm);

            // オプション登録
            XmlElement objNodeProperty = odProfileData.XML.CreateElement("Keyboard");
            objNodeProperty.InnerXml = clsObj.XML.FirstChild.InnerXml;

            bool blnRet;
            blnRet = odProfileData.replaceXmlNode(strPathXPath.ToString(), objNodeProperty);
            if(blnRet == false)
            {
                return Return.retError;
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// Model-dependent setter building a "PlaybackControl" element.
        /// </summary>
        public Return SetCfgUsPlaybackControl(CfgUsPlaybackControl clsObj)
        {
            if(odProfileData == null)
            {
                return Return.retError;
            }

            // CfgUsPlaybackControlのパスXpath作成
            StringBuilder strPathXPath = new StringBuilder();
            strPathXPath.AppendFormat(strUsPlaybackControlXPath, (uiModelType == 1) ? strDm : strTm);

            // オプション登録
            XmlElement objNodeProperty = odProfileData.XML.CreateElement("PlaybackControl");
            objNodeProperty.InnerXml = clsObj.XML.FirstChild.InnerXml;

            bool blnRet;
            blnRet = odProfileData.replaceXmlNode(strPathXPath.ToString(), objNodeProperty);
            if(blnRet == false)
            {
                return Return.retError;
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// Fixed-path setter for the transcribe bar; the path is used unformatted.
        /// </summary>
        public Return SetCfgUsTranscribeBar(CfgUsTranscribeBar clsObj)
        {
            if(odProfileData == null)
            {
                return Return.retError;
            }

            // オプション登録
            XmlElement objNodeProperty = odProfileData.XML.CreateElement("TranscribeBar");
            objNodeProperty.InnerXml = clsObj.XML.FirstChild.InnerXml;

            bool blnRet;
            blnRet = odProfileData.replaceXmlNode(strUsTranscribeBarXPath, objNodeProperty);
            if(blnRet == false)
            {
                return Return.retError;
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// Replaces the Email settings node while keeping the email profiles already stored in the
        /// profile. clsObj supplies the settings, and the existing profile node is carried into the
        /// new element before the replace.
        /// </summary>
        public Return SetCfgMfEmail(CfgMfEmail clsObj)
        {
            if(odProfileData == null)
            {
                return Return.retError;
            }

            // CfgMfEmailのパスXpath作成
            StringBuilder strPathXPath = new StringBuilder();
            strPathXPath.AppendFormat(strMfEmailXPath, (uiModelType == 1) ? strDm : strTm);

            StringBuilder strProfileXPath = new StringBuilder();
            // A second path, formatted with the same model segment, locates the profile data that
            // must survive the replacement of the Email node.
            strProfileXPath.AppendFormat(strMfEmailProfileAppendXPath, (uiModelType == 1) ? strDm : strTm);

            // Emailを保持するエレメントを作成
            XmlElement objNodeProperty = odProfileData.XML.CreateElement("Email");
            objNodeProperty.InnerXml = clsObj.XML.FirstChild.InnerXml;

            // 引き継ぐProfile情報追加
            XmlNode objNodeProfile = odProfileData.XML.SelectSingleNode(strProfileXPath.ToString());
            // When no profile node exists yet, the new Email element is written with only clsObj's
            // content.
            if(objNodeProfile != null)
            {
                // AppendChild on a node that already sits in the same document moves it. The
                // existing profile node is detached from its old place and attached under the new
                // element's first child, so it ends up inside the replacement.
                XmlNode objAppendNode = objNodeProperty.FirstChild.AppendChild(objNodeProfile);
                if(objAppendNode == null)
                {
                    return Return.retError;
                }
            }

            bool blnRet;
            // The replace runs only after the profile node was moved. A failure here leaves that
            // node detached from its former position.
            blnRet = odProfileData.replaceXmlNode(strPathXPath.ToString(), objNodeProperty);
            if(blnRet == false)
            {
                return Return.retError;
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// Writes one email profile under the model segment and the profile id. Passwords are
        /// encrypted before the write, and any failure returns before replaceXmlNode, so the
        /// profile document is left unchanged.
        /// </summary>
        public Return SetCfgMfEmailProfile(CfgMfEmailProfile clsObj)
        {
            if(odProfileData == null)
            {
                return Return.retError;
            }

            // CfgMfEmailProfileのパスXpath作成
            StringBuilder strPathXPath = new StringBuilder();
            // Two placeholders: {0} is the model segment and {1} is clsObj.uiProfileId. Profile id
            // 3 under the strDm model, for example, addresses a different node than id 3 under
            // strTm.
            strPathXPath.AppendFormat(strMfEmailProfileXPath, (uiModelType == 1) ? strDm : strTm, clsObj.uiProfileId);

            // Emailを保持するエレメントを作成
            XmlElement objNodeProperty = odProfileData.XML.CreateElement(STR_LTD_NAME_PROF);
            // Attributes are set before InnerXml. Setting InnerXml replaces only child nodes, so
            // the default and id attributes survive it.
            objNodeProperty.SetAttribute("default", clsObj.uiProfileDefault.ToString());
            objNodeProperty.SetAttribute("id", clsObj.uiProfileId.ToString());
            objNodeProperty.InnerXml = clsObj.XML.FirstChild.InnerXml;

            // パスワード暗号化
            Cryptogram objNodeCryptogram;
            string strPassword;
            XmlNode objNodePassword;
            // A null or empty password skips encryption; the Password node then keeps whatever
            // clsObj's XML already held.
            if(string.IsNullOrEmpty(clsObj.strPassword) == false)
            {
                objNodeCryptogram = new Cryptogram();
                // Encryption failure aborts the whole write with retError. A plain-text password
                // is never stored in its place.
                if (objNodeCryptogram.ExecEncrypt(clsObj.strPassword, out strPassword) == false)
                {
                    return Return.retError;
                }

                // The copied content must contain a Password child; if it does not, the method
                // fails rather than silently dropping the encrypted value.
                objNodePassword = objNodeProperty.SelectSingleNode("Password");
                if(objNodePassword == null)
                {
                    return Return.retError;
                }

                // 暗号化後パスワードをセット
                objNodePassword.InnerText = strPassword;
            }

            // エラー通知用メール.アウトゴーイングサーバ.パスワードを暗号化
            Cryptogram objCryptogram;
            string strDetailPass;
            XmlNode objNodeDetailPass;
            // The outgoing server password in clsObj.clsDetail gets the same treatment as the
            // profile password, independently. It is encrypted only when non-empty and placed at
            // cstrEmailDetailPasswordXPath inside the new element.
            if (string.IsNullOrEmpty(clsObj.clsDetail.strOutgoingServerPass) == false)
            {
                objCryptogram = new Cryptogram();
                if (objCryptogram.ExecEncrypt(clsObj.clsDetail.strOutgoingServerPass, out strDetailPass) == false)
                {
                    return Return.retError;
                }

                // A missing detail password node is an error, checked only when there is a
                // password to store.
                objNodeDetailPass = objNodeProperty.SelectSingleNode(cstrEmailDetailPasswordXPath);
                if (objNodeDetailPass == null)
                {
                    return Return.retError;
                }

                // 暗号化後パスワードをセット
                objNodeDetailPass.InnerText = strDetailPass;
            }

            bool blnRet;
            // Both password nodes now hold encrypted text, so only ciphertext reaches the profile
            // document.
            blnRet = odProfileData.replaceXmlNode(strPathXPath.ToString(), objNodeProperty);
            if(blnRet == false)
            {
                return Return.retError;
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// FTP counterpart of SetCfgMfEmail: it replaces the FTP node and carries the existing FTP
        /// profile node into the new element.
        /// </summary>
        public Return SetCfgMfFTP(CfgMfFTP clsObj)
        {
            if(odProfileData == null)
            {
                return Return.retError;
            }

            StringBuilder strPathXPath = new StringBuilder();
            strPathXPath.AppendFormat(strMfFTPXPath, (uiModelType == 1) ? strDm : strTm);

            StringBuilder strProfileXPath = new StringBuilder();
            strProfileXPath.AppendFormat(strMfFTPProfileAppendXPath, (uiModelType == 1) ? strDm : strTm);

            // FTPを保持するエレメントを作成
            XmlElement objNodeProperty = odProfileData.XML.CreateElement("FTP");
            objNodeProperty.InnerXml = clsObj.XML.FirstChild.InnerXml;

            // 引き継ぐProfile情報追加
            XmlNode objNodeProfile = odProfileData.XML.SelectSingleNode(strProfileXPath.ToString());
            if(objNodeProfile != null)
            {
                // As in SetCfgMfEmail, appending a node from the same document moves it under the
                // new element's first child.
                XmlNode objAppendNode = objNodeProperty.FirstChild.AppendChild(objNodeProfile);
                if(objAppendNode == null)
                {
                    return Return.retError;
                }
            }

            bool blnRet;
            blnRet = odProfileData.replaceXmlNode(strPathXPath.ToString(), objNodeProperty);
            if(blnRet == false)
            {
                return Return.retError;
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// Writes one FTP profile addressed by model segment and uiProfileId, encrypting its
        /// password first; unlike the email profile it has no second detail password.
        /// </summary>
        public Return SetCfgMfFTPProfile(CfgMfFTPProfile clsObj)
        {
            if(odProfileData == null)
            {
                return Return.retError;
            }

            StringBuilder strPathXPath = new StringBuilder();
            strPathXPath.AppendFormat(strMfFTPProfileXPath, (uiModelType == 1) ? strDm : strTm, clsObj.uiProfileId);

            // FTPを保持するエレメントを作成
            XmlElement objNodeProperty = odProfileData.XML.CreateElement(STR_LTD_NAME_PROF);
            // The profile element records whether the profile is used for receiving (useReceive)
            // alongside its id. Both are set before InnerXml so they are not overwritten.
            objNodeProperty.SetAttribute("useReceive", clsObj.uiProfileUseReceive.ToString());
            objNodeProperty.SetAttribute("id", clsObj.uiProfileId.ToString());
            objNodeProperty.InnerXml = clsObj.XML.FirstChild.InnerXml;

            // パスワード暗号化
            Cryptogram objNodeCryptogram;
            string strPassword;
            XmlNode objNodePassword;
            // The password is encrypted only when present. An encryption failure or a missing
            // Password child returns retError before anything is written.
            if(string.IsNullOrEmpty(clsObj.strPassword) == false)
            {
                objNodeCryptogram = new Cryptogram();
                if(objNodeCryptogram.ExecEncrypt(clsObj.strPassword, out strPassword) == false)
                {
                    return Return.retError;
                }

                objNodePassword = objNodeProperty.SelectSingleNode("Password");
                if(objNodePassword == null)
                {
                    return Return.retError;
                }

                // 暗号化後パスワードをセット
                objNodePassword.InnerText = strPassword;
            }

            bool blnRet;
            blnRet = odProfileData.replaceXmlNode(strPathXPath.ToString(), objNodeProperty);
            if(blnRet == false)
            {
                return Return.retError;
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// Model-dependent setter building a "SendReceive" element.
        /// </summary>
        public Return SetCfgMfSendReceive(CfgMfSendReceive clsObj)
        {
            if(odProfileData == null)
            {
                return Return.retError;
            }

            // CfgMfSendReceiveのパスXpath作成
            StringBuilder strPathXPath = new StringBuilder();
            strPathXPath.AppendFormat(strMfSendReceiveXPath, (uiModelType == 1) ? strDm : strTm);

            // オプション登録
            XmlElement objNodeProperty = odProfileData.XML.CreateElement("SendReceive");
            objNodeProperty.InnerXml = clsObj.XML.FirstChild.InnerXml;

            bool blnRet;
            blnRet = odProfileData.replaceXmlNode(strPathXPath.ToString(), objNodeProperty);
            if(blnRet == false)
            {
                return Return.retError;
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// Model-dependent setter building a "Proxy" element.
        /// </summary>
        public Return SetCfgMfProxy(CfgMfProxy clsObj)
        {
            if(odProfileData == null)
            {
                return Return.retError;
            }

            // CfgMfProxyのパスXpath作成
            StringBuilder strPathXPath = new StringBuilder();
            strPathXPath.AppendFormat(strMfProxyXPath, (uiModelType == 1) ? strDm : strTm);

            // オプション登録
            XmlElement objNodeProperty = odProfileData.XML.CreateElement("Proxy");
            objNodeProperty.InnerXml = clsObj.XML.FirstChild.InnerXml;

            bool blnRet;
            blnRet = odProfileData.replaceXmlNode(strPathXPath.ToString(), objNodeProperty);
            if(blnRet == false)
            {
                return Return.retError;
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// Model-dependent setter building a "PopSmtpAddress" element.
        /// </summary>
        public Return SetCfgMfPopSmtpAddress(CfgMfPopSmtpAddress clsObj)
        {
            if(odProfileData == null)
            {
                return Return.retError;
            }

            // CfgMfPopSmtpAddressのパスXpath作成
            StringBuilder strPathXPath = new StringBuilder();
            strPathXPath.AppendFormat(strMfPopSmtpAddressXPath, (uiModelType == 1) ? strDm : strTm);

            // オプション登録
            XmlElement objNodeProperty = odProfileData.XML.CreateElement("PopSmtpAddress");
            objNodeProperty.InnerXml = clsObj.XML.FirstChild.InnerXml;

            bool blnRet;
            blnRet = odProfileData.replaceXmlNode(strPathXPath.ToString(), objNodeProperty);
            if(blnRet == false)
            {
                return Return.retError;
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// Writes one device entry keyed by model segment and clsObj.strName. The device is
        /// encrypted on a separate copy, so clsObj itself is left as the caller passed it.
        /// </summary>
        public Return SetCfgDvDevice(CfgDvDevice clsObj)
        {
            if(odProfileData == null)
            {
                return Return.retError;
            }

            // CfgDvDeviceのパスXpath作成
            StringBuilder strPathXPath = new StringBuilder();
            // {1} is the device name, so each named device has its own node under the chosen model
            // segment.
            strPathXPath.AppendFormat(strDvDeviceXPath, (uiModelType == 1) ? strDm : strTm, clsObj.strName);

            // 暗号化前にクローンを渡す
            XmlDocument clsXml = new XmlDocument();
            // The clone is serialised and re-loaded into a fresh XmlDocument. The CfgDvDevice
            // built from it works on independent XML, and Encrypt does not alter clsObj.
            XmlNode clsNode = clsObj.XML.Clone();
            clsXml.LoadXml(clsNode.OuterXml);
            CfgDvDevice clsCfgDvDevice = new CfgDvDevice(clsXml);

            // Deviceの暗号化
            if(clsCfgDvDevice.Encrypt() == false)
            {
                return Return.retError;
            }

            // オプション登録
            XmlElement objNodeProperty = odProfileData.XML.CreateElement("Device");
            // The name attribute comes from clsObj, while the child content comes from the
            // encrypted copy.
            objNodeProperty.SetAttribute("name", clsObj.strName);
            objNodeProperty.InnerXml = clsCfgDvDevice.XML.FirstChild.InnerXml;

            bool blnRet;
            blnRet = odProfileData.replaceXmlNode(strPathXPath.ToString(), objNodeProperty);
            if(blnRet == false)
            {
                return Return.retError;
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// Fixed-path setter for the dictation module; the path is not formatted with a model
        /// segment.
        /// </summary>
        public Return SetCfgUdDictationModule(CfgUdDictationModule clsObj)
        {
            if(odProfileData == null)
            {
                return Return.retError;
            }

            // オプション登録
            XmlElement objNodeProperty = odProfileData.XML.CreateElement("DictationModule");
            objNodeProperty.InnerXml = clsObj.XML.FirstChild.InnerXml;

            bool blnRet;
            blnRet = odProfileData.replaceXmlNode(strUdDictationModuleXPath, objNodeProperty);
            if(blnRet == false)
            {
                return Return.retError;
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// Fixed-path setter for device firmware settings.
        /// </summary>
        public Return SetCfgUdDeviceFirmware(CfgUdDeviceFirmware clsObj)
        {
            if(odProfileData == null)
            {
                return Return.retError;
            }

            // オプション登録
            XmlElement objNodeProperty = odProfileData.XML.CreateElement("DeviceFirmware");
            objNodeProperty.InnerXml = clsObj.XML.FirstChild.InnerXml;

            bool blnRet;
            blnRet = odProfileData.replaceXmlNode(strUdDeviceFirmwareXPath, objNodeProperty);
            if(blnRet == false)
            {
                return Return.retError;
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// Fixed-path setter for the transcription module.
        /// </summary>
        public Return SetCfgUdTranscriptionModule(CfgUdTranscriptionModule clsObj)
        {
            if(odProfileData == null)
            {
                return Return.retError;
            }

            // オプション登録
            XmlElement objNodeProperty = odProfileData.XML.CreateElement("TranscriptionModule");
            objNodeProperty.InnerXml = clsObj.XML.FirstChild.InnerXml;

            bool blnRet;
            blnRet = odProfileData.replaceXmlNode(strUdTranscriptionModuleXPath, objNodeProperty);
            if(blnRet == false)
            {
                return Return.retError;
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// Model-dependent setter writing the application status element.
        /// </summary>
        public Return SetCfgApplicationStatus(CfgApplicationStatus clsObj)
        {
            if (odProfileData == null)
            {
                return Return.retError;
            }

            // CfgApplicationStatusのパスXpath作成
            StringBuilder strPathXPath = new StringBuilder();
            strPathXPath.AppendFormat(strApplicationStatusXPath, (uiModelType == 1) ? strDm : strTm);

            // オプション登録
            XmlElement objNodeProperty = odProfileData.XML.CreateElement("ApplicationStatus");
            objNodeProperty.InnerXml = clsObj.XML.FirstChild.InnerXml;

            bool blnRet;
            blnRet = odProfileData.replaceXmlNode(strPathXPath.ToString(), objNodeProperty);
            if (blnRet == false)
            {
                return Return.retError;
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// Resets the module version and last start time in the application status of both model
        /// segments, regardless of uiModelType. Once a profile is loaded it always returns
        /// retSuccess, even when a node is missing or a replace fails.
        /// </summary>
        public Return ClearCfgApplicationStatus()
        {
            if (odProfileData == null)
            {
                return Return.retError;
            }

            // Both segments are visited in turn, so the status stored under strDm and under strTm
            // is cleared in one call.
            string[] strArrayModelPath = { strDm, strTm };
            foreach (string strModelPath in strArrayModelPath)
            {
                string strPathXPath = string.Format(strApplicationStatusXPath, strModelPath);

                // 削除対象存在確認
                XmlNode objNode = odProfileData.getXmlNode(strPathXPath);
                // A segment with no status node is skipped rather than created.
                if (objNode != null)
                {
                    XmlDocument clsXml = new XmlDocument();
                    // The existing node is parsed into a CfgApplicationStatus so that only the two
                    // cleared values change; every other status value is written back as read.
                    clsXml.LoadXml(objNode.OuterXml);
                    CfgApplicationStatus clsCfgApplicationStatus = new CfgApplicationStatus(clsXml);
                    clsCfgApplicationStatus.strModuleVersion = string.Empty;
                    // DateTime.MinValue stands for the cleared last-start time, and an empty
                    // string for the cleared module version.
                    clsCfgApplicationStatus.dtLastStartedDateTime = DateTime.MinValue;

                    XmlElement objNodeProperty = odProfileData.XML.CreateElement("ApplicationStatus");
                    objNodeProperty.InnerXml = clsCfgApplicationStatus.XML.FirstChild.InnerXml;
                    // The result of replaceXmlNode is not checked here, so a failed write under
                    // one segment does not stop the other or change the return value.
                    odProfileData.replaceXmlNode(strPathXPath, objNodeProperty);
                }
            }

            return Return.retSuccess;
        }

        /// <summary>
        /// Appends a new Folder element under the folder container of the current model. For
        /// folders tied to paired function folders, it also appends an adjusted copy under the
        /// other model's container. Each call appends rather than replaces, so calling it twice
        /// with the same folder yields two Folder elements.
        /// </summary>
        public Return AddCfgFdFolder(CfgFdFolder clsObj)
        {
            if (odProfileData == null)
            {
                clsObj = null;
                return Return.retError;
            }

            // 削除対象メールプロファイル、FTPプロファイルを解除
            clsObj.ApplyMail();
            clsObj.ApplyFTP();

            // CfgFdFolderAppendのパスXpath作成
            StringBuilder strPathXPath = new StringBuilder();
            // The container path uses the current model segment, chosen by uiModelType as in the
            // setters.
            strPathXPath.AppendFormat(strFdFolderAppendXPath, (uiModelType == 1) ? strDm : strTm);

            // 追加先情報取得
            XmlNode objNode = (XmlNode)(odProfileData.getXmlNode(strPathXPath.ToString()));
            // Without a container node there is nowhere to append, and the method stops before
            // creating anything.
            if (objNode == null)
            {
                clsObj = null;
                return Return.retError;
            }

            // オプション登録
            XmlElement objNodeProperty = odProfileData.XML.CreateElement("Folder");
            // parent and type are stored as attributes, apart from the copied children. The mirror
            // step below rewrites only parent on its copy.
            objNodeProperty.SetAttribute("parent", clsObj.uiParent.ToString());
            objNodeProperty.SetAttribute("type", clsObj.uiType.ToString());
            objNodeProperty.InnerXml = clsObj.XML.FirstChild.InnerXml;

            // 暗号化
            Cryptogram objCryptogram;
            string strCode;
            XmlNode objNodePassword;
            // The folder password is encrypted only when present; it lands in the node at
            // cstrFolderPasswordXPath. Because the mirror copy is cloned from this element, it
            // carries the ciphertext too.
            if(string.IsNullOrEmpty(clsObj.strPassword) == false)
            {
                objCryptogram = new Cryptogram();
                if (objCryptogram.ExecEncrypt(clsObj.strPassword, out strCode) == false)
                {
                    return Return.retError;
                }

                objNodePassword = objNodeProperty.SelectSingleNode(cstrFolderPasswordXPath);
                if(objNodePassword == null)
                {
                    return Return.retError;
                }

                // 暗号化後パスワードをセット
                objNodePassword.InnerText = strCode;
            }

            // 追加（親の子供から見て、末尾に追加）
            if (objNode.AppendChild(objNodeProperty) == null)
            {
                // At this point the folder is already in the profile. Any retError returned after
                // this leaves that first folder in place.
                return Return.retError;
            }

            // DM操作モードかDMトランスクリプション操作モードかMT端末の場合は登録無し
            if (emSysMode_ == ModuleType.typeDM || emSysMode_ == ModuleType.typeTM || _blnMtCheck == true)
            {
                // ユーザーフォルダはWFから見えないので終了
                if (clsObj.uiType >= uiCustomFolderMinValue)
                {
                    // In DM or TM mode, or when _blnMtCheck is set, a folder whose uiType is at or
                    // above uiCustomFolderMinValue is not mirrored. The single append is the whole
                    // result.
                    return Return.retSuccess;
                }
            }

            // WF機能フォルダを制御する系のフォルダ追加確認
            uint uiFolder = 999;
            // uiFolder keeps 999 unless a counterpart parent is found; 999 then means no mirrored
            // copy is added.
            FolderType emFolderType;
            // Each function folder parent maps to its partner in both directions: the All folders
            // map to their Task folders and back, and TaskMessage pairs with MessageAll. For
            // example, a folder under UnreadAll gets a copy whose parent is UnreadTask, and one
            // under UnreadTask gets a copy under UnreadAll.
            if (clsObj.uiParent == (uint)FolderType.UnreadAll)
            {
                // 登録
                uiFolder = (uint)FolderType.UnreadTask;
            }
            else if (clsObj.uiParent == (uint)FolderType.UnprocessedAll)
            {
                // 登録
                uiFolder = (uint)FolderType.UnprocessedTask;
            }
            else if (clsObj.uiParent == (uint)FolderType.ProcessedAll)
            {
                // 登録
                uiFolder = (uint)FolderType.ProcessedTask;
            }
            else if (clsObj.uiParent == (uint)FolderType.TaskMessage)
            {
                // 登録
                uiFolder = (uint)FolderType.MessageAll;
            }
            else if (clsObj.uiParent == (uint)FolderType.IrregularAll)
            {
                // 登録
                uiFolder = (uint)FolderType.IrregularTask;
            }
            else if(clsObj.uiParent == (uint)FolderType.SearchAll)
            {
                // 登録
                uiFolder = (uint)FolderType.SearchTask;
            }
            else if (clsObj.uiParent == (uint)FolderType.HistoryAll)
            {
                // 登録
                uiFolder = (uint)FolderType.HistoryTask;
            }
            else if (clsObj.uiParent == (uint)FolderType.UnreadTask)
            {
                // 登録
                uiFolder = (uint)FolderType.UnreadAll;
            }
            else if (clsObj.uiParent == (uint)FolderType.UnprocessedTask)
            {
                // 登録
                uiFolder = (uint)FolderType.UnprocessedAll;
            }
            else if (clsObj.uiParent == (uint)FolderType.ProcessedTask)
            {
                // 登録
                uiFolder = (uint)FolderType.ProcessedAll;
            }
            else if (clsObj.uiParent == (uint)FolderType.MessageAll)
            {
                // 登録
                uiFolder = (uint)FolderType.TaskMessage;
            }
            else if (clsObj.uiParent == (uint)FolderType.IrregularTask)
            {
                // 登録
                uiFolder = (uint)FolderType.IrregularAll;
            }
            else if (clsObj.uiParent == (uint)FolderType.SearchTask)
            {
                // 登録
                uiFolder = (uint)FolderType.SearchAll;
            }
            else if (clsObj.uiParent == (uint)FolderType.HistoryTask)
            {
                // 登録
                uiFolder = (uint)FolderType.HistoryAll;
            }
            else if (clsObj.uiParent >= uiCustomFolderMinValue)
            {
                // A parent at or above uiCustomFolderMinValue is itself a custom folder, so
                // GetParentOfCustomFolder resolves which FolderType it ultimately belongs to.
                emFolderType = FolderType.None;
                // A failure to resolve that type is an error, and the already appended folder
                // stays in place.
                if (GetParentOfCustomFolder(clsObj, out emFolderType) == false)
                {
                    return Return.retError;
                }

                // The inclusive ranges depend on the numeric order of the FolderType members, from
                // UnreadAll to HistoryAll and from UnreadTask to HistoryTask. When the custom
                // parent belongs to one of them, the copy keeps the same parent id under the other
                // model.
                if ((emFolderType >= FolderType.UnreadAll && emFolderType <= FolderType.HistoryAll) ||
                    (emFolderType >= FolderType.UnreadTask && emFolderType <= FolderType.HistoryTask))
                {
                    // 登録
                    uiFolder = clsObj.uiParent;
                }
            }

            // Parents that matched no rule, or custom parents whose resolved type lies outside
            // both ranges, leave 999 in uiFolder and skip the mirror.
            if (uiFolder != 999)
            {
                // CfgFdFolderAppendのパスXpath作成
                StringBuilder strAddPathXPath = new StringBuilder();
                // The model choice is inverted here: strTm when uiModelType is 1, otherwise strDm.
                // The copy goes into the container of the other model.
                strAddPathXPath.AppendFormat(strFdFolderAppendXPath, (uiModelType == 1) ? strTm : strDm);

                // 追加先情報取得
                XmlNode objTargetNode = (XmlNode)(odProfileData.getXmlNode(strAddPathXPath.ToString()));
                // A missing container on the other side returns retError after the first folder
                // was already appended.
                if (objTargetNode == null)
                {
                    clsObj = null;
                    return Return.retError;
                }

                // フォルダオブジェクトクローン
                XmlElement objAddFolderProperty = (XmlElement)objNodeProperty.Clone();
                // 追加したいフォルダ属性を変更
                objAddFolderProperty.SetAttribute("parent", uiFolder.ToString());

                // 追加先のモデルに合わせてアクションノードを調整
                if (uiModelType == 1)
                {
                    // 不必要なノードを削除
                    string strPathAutoSendViaEmail = "Actions/AutoSendViaEmail";
                    string strPathAlternativeAutoMail = "Actions/AlternativeAutoMail";
                    string strPathAutoSendViaFTP = "Actions/AutoSendViaFTP";
                    string strPathAlternativeAutoFTP = "Actions/AlternativeAutoFTP";
                    string strPathLocalModePath = "Attribultes/LocalModePath";

                    // When the current model is 1, the copy is meant for the strTm side. The email
                    // and FTP send actions and LocalModePath are removed from it; each is removed
                    // only if present, so a folder without them is fine.
                    objNodeProperty = (XmlElement)(objAddFolderProperty.SelectSingleNode(strPathAutoSendViaEmail));
                    if (objNodeProperty != null)
                        objNodeProperty.ParentNode.RemoveChild(objNodeProperty);
                    objNodeProperty = (XmlElement)(objAddFolderProperty.SelectSingleNode(strPathAlternativeAutoMail));
                    if (objNodeProperty != null)
                        objNodeProperty.ParentNode.RemoveChild(objNodeProperty);
                    objNodeProperty = (XmlElement)(objAddFolderProperty.SelectSingleNode(strPathAutoSendViaFTP));
                    if (objNodeProperty != null)
                        objNodeProperty.ParentNode.RemoveChild(objNodeProperty);
                    objNodeProperty = (XmlElement)(objAddFolderProperty.SelectSingleNode(strPathAlternativeAutoFTP));
                    if (objNodeProperty != null)
                        objNodeProperty.ParentNode.RemoveChild(objNodeProperty);
                    objNodeProperty = (XmlElement)(objAddFolderProperty.SelectSingleNode(strPathLocalModePath));
                    if (objNodeProperty != null)
                        objNodeProperty.ParentNode.RemoveChild(objNodeProperty);

                    // Notifiacationを作成
                    objNodeProperty = odProfileData.XML.CreateElement("Notifiacation");
                    // The Notifiacation action added for the strTm side starts with empty group
                    // and fixed attributes and the value 1.
                    objNodeProperty.SetAttribute("group", "");
                    objNodeProperty.SetAttribute("fixed", "");
                    objNodeProperty.InnerText = "1";

                    // 追加
                    objNode = (XmlNode)(objAddFolderProperty.SelectSingleNode("Actions"));
                    // The copy must contain an Actions child for the new action to be attached.
                    objNode.AppendChild(objNodeProperty);
                }
                else
                {
                    // 不必要なノードを削除
                    string strPathNotifiacation = "Actions/Notifiacation";
                    // For the strDm side, the Notifiacation action is dropped from the copy and
                    // replaced below by the four email and FTP send actions.
                    objNodeProperty = (XmlElement)(objAddFolderProperty.SelectSingleNode(strPathNotifiacation));
                    if (objNodeProperty != null)
                        objNodeProperty.ParentNode.RemoveChild(objNodeProperty);

                    // メール・FTP送信アクションを作成
                    string strActionElementNode1 = "<Enabled>0</Enabled><Profile>0</Profile><To/><Cc/><Bcc/><Subject/><Body/><Prompt>0</Prompt>";
                    // The email actions get the longer template with recipient, subject and body
                    // elements; the FTP actions get the shorter one. Both start with Enabled,
                    // Profile and Prompt at 0.
                    string strActionElementNode2 = "<Enabled>0</Enabled><Profile>0</Profile><Prompt>0</Prompt>";

                    // Each new action element carries empty group and fixed attributes, the same
                    // shape as the Notifiacation action built in the other branch.
                    objNodeProperty = odProfileData.XML.CreateElement("AutoSendViaEmail");
                    objNodeProperty.SetAttribute("group", "");
                    objNodeProperty.SetAttribute("fixed", "");
                    objNodeProperty.InnerXml = strActionElementNode1;

                    XmlElement objAlternativeAutoMail;
                    objAlternativeAutoMail = odProfileData.XML.CreateElement("AlternativeAutoMail");
                    objAlternativeAutoMail.SetAttribute("group", "");
                    objAlternativeAutoMail.SetAttribute("fixed", "");
                    objAlternativeAutoMail.InnerXml = strActionElementNode1;

                    XmlElement objNodeAutoSendViaFTP;
                    objNodeAutoSendViaFTP = odProfileData.XML.CreateElement("AutoSendViaFTP");
                    objNodeAutoSendViaFTP.SetAttribute("group", "");
                    objNodeAutoSendViaFTP.SetAttribute("fixed", "");
                    objNodeAutoSendViaFTP.InnerXml = strActionElementNode2;

                    XmlElement objNodeAlternativeAutoFTP;
                    objNodeAlternativeAutoFTP = odProfileData.XML.CreateElement("AlternativeAutoFTP");
                    objNodeAlternativeAutoFTP.SetAttribute("group", "");
                    objNodeAlternativeAutoFTP.SetAttribute("fixed", "");
                    objNodeAlternativeAutoFTP.InnerXml = strActionElementNode2;

                    // 追加
                    objNode = (XmlNode)(objAddFolderProperty.SelectSingleNode("Actions"));
                    // The four actions are appended in a fixed order at the end of Actions:
                    // AutoSendViaEmail, AlternativeAutoMail, AutoSendViaFTP, AlternativeAutoFTP.
                    objNode.AppendChild(objNodeProperty);
                    objNode.AppendChild(objAlternativeAutoMail);
                    objNode.AppendChild(objNodeAutoSendViaFTP);
                    objNode.AppendChild(objNodeAlternativeAutoFTP);

                    // LocalModePathを作成
                    objNodeProperty = odProfileData.XML.CreateElement("LocalModePath");
                    // LocalModePath is added empty, with only the group and fixed attributes,
                    // under Attribultes (the element name is spelled as the profile uses it).
                    objNodeProperty.SetAttribute("group", "");
                    objNodeProperty.SetAttribute("fixed", "");

                    // 追加
                    objNode = (XmlNode)(objAddFolderProperty.SelectSingleNode("Attribultes"));
                    objNode.AppendChild(objNodeProperty);
                }

                // 追加
                if (objTargetNode.AppendChild(objAddFolderProperty) == null)
                {
                    // A failed append of the copy returns retError, while the folder added to the
                    // current model remains.
                    return Return.retError;
                }
            }

            // Success covers both the case with a mirrored copy and the case where no counterpart
            // parent was found.
            return Return.retSuccess;
        }
        #endregion
    }
}

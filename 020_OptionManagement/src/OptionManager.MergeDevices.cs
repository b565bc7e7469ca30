/*
 * Merges option settings held in three XML documents: the destination being written (Dst), the
 * option data read from file (Src) and the local repository data (RepoLocal). Every merge follows
 * one of two rules, chosen by isTerminate. In an ordinary call, a Src value is copied when it
 * differs from RepoLocal. At program termination, a Src value is copied only where Dst still
 * matches RepoLocal, so a local edit made since then is kept. MergeFtp adds, updates and erases
 * FTP profiles by id. The Pro, Semipro and Consumer device methods each remove the device lists
 * they merge from the arrDiff xpath list, then merge those lists field by field.
 */
using System.Xml;
using DSS.DSSLogger;
using OptionXML;

namespace OptionManagement
{
    /// <summary>
    /// オプション情報処理クラス
    /// </summary>
    public partial class OptionManager : IOptionManager
    {
        /// <summary>
        /// 受信モード/手動送信モード の Node をマージする。
        /// </summary>
        /// <param name="nodeDst">マージ先</param>
        /// <param name="nodeSrc">マージ元(プロファイルを上書きする方)</param>
        /// <param name="nodeRepLocal">ローカルリポジトリデータ</param>
        /// <param name="isTerminate">プログラム終了による呼び出し</param>
        /// <param name="bLocked">Author Received Document or Transcription　が ロックされているか</param>
        private void MergeFtpUseReveiveValue(XmlNode nodeDst, XmlNode nodeSrc, XmlNode nodeRepLocal, bool isTerminate, bool bLocked)
        {
            // Any missing node ends the merge with no change. nodeRepLocal is null when the
            // RepoLocal document has no profile with the same id, because MergeFtp passes the
            // result of SelectSingleNode unchecked.
            if (nodeDst == null || nodeSrc == null || nodeRepLocal == null)
            {
                return;
            }
            try
            {
                // Only the useReceive attribute is merged for a profile that exists on both sides.
                // Its other attributes and its child content are left as they are in Dst.
                const string attribname = "useReceive";
                XmlAttribute attrDst = nodeDst.Attributes[attribname];
                XmlAttribute attrSrc = nodeSrc.Attributes[attribname];
                XmlAttribute attrRepLocal = nodeRepLocal.Attributes[attribname];

                // An attribute absent from any of the three nodes leaves Dst unchanged. This is
                // not reported as an error.
                if (attrDst == null || attrSrc == null || attrRepLocal == null)
                {
                    return;
                }

                // 終了以外のタイミングで呼ばれた場合、ロックされているかすでに値が他パソコンのもの（古いもの）から更新されていれば反映させる
                if (!isTerminate)
                {
                    // ロックされていればかならず反映 または 前回変更時の値と違っていて （他パソコンからの上書きで 値が古くなっているので）反映する
                    if (bLocked || string.Compare(attrSrc.Value, attrRepLocal.Value) != 0)
                    {
                        // Example: not terminating and unlocked, with Src "1" and RepoLocal "0".
                        // The values differ, so Dst becomes "1". If Src were also "0", Dst would
                        // keep whatever it holds, even if that differs from Src.
                        attrDst.Value = attrSrc.Value;
                    }
                }
                else
                {
                    // アンロック かつ 値が古いままなら変更する
                    if (!bLocked)
                    {
                        // Example: terminating and unlocked, with Dst "0", RepoLocal "0" and Src
                        // "1". Dst still equals RepoLocal, so it becomes "1". If Dst were "1" and
                        // RepoLocal "0", the local edit would be kept. When locked, nothing is
                        // written at termination.
                        if (string.Compare(attrDst.Value, attrRepLocal.Value) == 0)
                        {
                            attrDst.Value = attrSrc.Value;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // The exception is logged and then swallowed. MergeFtp goes on to the next profile
                // and cannot tell that this one failed.
                iDssLog_.Error(cstrClassNameOptionManager, "MergeFtpUseReveiveValue", "Fail merge FTP Profile useReceive:" + ex.Message);
            }
        }

        /// <summary>
        /// Ftp Profileをマージする。
        /// </summary>
        /// <param name="xmlDocDst">上書き先</param>
        /// <param name="xmlDocSrc">上書き元</param>
        /// <param name="xmlDocRepoLocal">ローカルリポジトリデータ</param>
        /// <param name="isTerminate">プログラム終了による呼び出し</param>
        /// <returns>結果</returns>
        private bool MergeFtp(ref XmlDocument xmlDocDst, ref XmlDocument xmlDocSrc, ref XmlDocument xmlDocRepoLocal, bool isTerminate)
        {
            // Runs four passes in a fixed order: author add/update, transcription add/update,
            // author erase, transcription erase. Any false return ends the method at once. Changes
            // already made to xmlDocDst stay in place, because nothing is rolled back.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameMergeFtp, cstrInfoMethodStart);

            const string xpathFtpProfileAuthor = "/Profile/AuthorInformation/MailFtp/FTP/FTP/ProfileList/Profile";
            const string xpathFtpProfileTranscription = "/Profile/TranscriptionInformation/MailFtp/FTP/FTP/ProfileList/Profile";

            // The Dst lists are taken before any profile is appended or removed. Later passes
            // therefore see the original Dst profiles, not the ones added by the add passes.
            XmlNodeList listFtpProfileAuthorDst = xmlDocDst.SelectNodes(xpathFtpProfileAuthor);
            XmlNodeList listFtpProfileTranscriptinoDst = xmlDocDst.SelectNodes(xpathFtpProfileTranscription);
            XmlNodeList listFtpProfileAuthorSrc = xmlDocSrc.SelectNodes(xpathFtpProfileAuthor);
            XmlNodeList listFtpProfileTranscriptinoSrc = xmlDocSrc.SelectNodes(xpathFtpProfileTranscription);

            // A failed selection returns false before xmlDocDst is touched.
            if (listFtpProfileAuthorDst == null || listFtpProfileTranscriptinoDst == null || listFtpProfileAuthorSrc == null || listFtpProfileTranscriptinoSrc == null)
            {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameMergeFtp, cstrErrorFailedSelectNodes);
                return false;
            }

            // Reading Count loads every node of the destination lists now, so the removal passes
            // below walk complete lists even after nodes are detached.
            int nFtpProfileAuthorDstCount = listFtpProfileAuthorDst.Count;
            int nFtpProfileTranscriptionDstCount = listFtpProfileTranscriptinoDst.Count;

            // Author Received Documentがマスタ
            bool bAuthorIndividualSettingsLocked = IsAuthorReceivedDocumentLocked(ref xmlDocDst, ref xmlDocSrc, isTerminate);

            // Transcription Received Dictationがマスタ
            bool bTranscriptionIndividualSettingsLocked = IsTranscriptionReceivedDictationLocked(ref xmlDocDst, ref xmlDocSrc, isTerminate);

            // {0} is replaced by a profile id. The resulting xpath is used against RepoLocal for
            // the useReceive merge, and as the path passed to IsExecuteAdd.
            const string xpathTarget = "/Profile/AuthorInformation/MailFtp/FTP/FTP/ProfileList/Profile[@id='{0}']";

            #region author setting
            // Each Src author profile is either matched by id to a Dst profile and merged, or
            // offered for adding to Dst.
            foreach (XmlNode nodeSrc in listFtpProfileAuthorSrc)
            {
                XmlAttribute attrSrcId = nodeSrc.Attributes["id"];

                // A Src profile with no id aborts the whole merge with false. Profiles already
                // handled earlier in this pass keep their changes.
                if (attrSrcId == null)
                {
                    return false;
                }

                string strIdSrc = attrSrcId.Value;
                bool bIsSameId = false;

                foreach (XmlNode nodeDst in listFtpProfileAuthorDst)
                {
                    XmlAttribute attrDstId = nodeDst.Attributes["id"];
                    if (attrDstId == null)
                    {
                        return false;
                    }
                    string strIdDst = attrDstId.Value;

                    // string.Compare returning 0 means the ids are equal under culture-sensitive
                    // comparison. The first matching Dst profile is used and the search stops
                    // there.
                    if (string.Compare(strIdSrc, strIdDst) == 0)
                    {
                        bIsSameId = true;
                        string strPathTargetNode = string.Format(xpathTarget, strIdDst);
                        // Passing a null RepoLocal node makes MergeFtpUseReveiveValue return
                        // without change. So a matched profile missing from RepoLocal keeps its
                        // Dst useReceive value.
                        XmlNode nodeRepoLocal = xmlDocRepoLocal.SelectSingleNode(strPathTargetNode);
                        MergeFtpUseReveiveValue(nodeDst, nodeSrc, nodeRepoLocal, isTerminate, bAuthorIndividualSettingsLocked);

                        break;
                    }
                }

                // The Src id has no match in the original Dst list. IsExecuteAdd decides from the
                // three documents and the target path whether the profile is added.
                if (!bIsSameId)
                {
                    string strPathTargetNode = string.Format(xpathTarget, strIdSrc);
                    if (IsExecuteAdd(ref xmlDocDst, ref xmlDocSrc, ref xmlDocRepoLocal, strPathTargetNode, isTerminate))
                    {
                        const string cxpathProfile = "/Profile/AuthorInformation/MailFtp/FTP/FTP/ProfileList";
                        // The ProfileList parent must already exist in Dst. If it does not, the
                        // merge stops with false, even though the Src profile exists.
                        XmlNode nodeProfileListDst = xmlDocDst.SelectSingleNode(cxpathProfile);
                        if (nodeProfileListDst == null)
                        {
                            return false;
                        }
                        XmlDocument xmlDocSingleDst = nodeProfileListDst.OwnerDocument;
                        // The element is created by Dst's own document, so it can be appended
                        // there. Only useReceive and id are copied as attributes, useReceive
                        // first. Any other Src attribute is not carried over.
                        XmlElement nodeProfile = xmlDocSingleDst.CreateElement("Profile");
                        XmlAttribute attrUseReceive = nodeSrc.Attributes["useReceive"];
                        if (attrUseReceive == null)
                        {
                            return false;
                        }
                        nodeProfile.SetAttribute("useReceive", attrUseReceive.Value);
                        XmlAttribute attrId = nodeSrc.Attributes["id"];
                        if (attrId == null)
                        {
                            return false;
                        }
                        nodeProfile.SetAttribute("id", attrId.Value);
                        // Assigning InnerXml parses the Src children's markup as new nodes in the
                        // Dst document. This copies the child content rather than moving Src
                        // nodes.
                        nodeProfile.InnerXml = nodeSrc.InnerXml;

                        // The new profile is appended after the existing ones. It is not in
                        // listFtpProfileAuthorDst, whose nodes were all read at the Count step.
                        nodeProfileListDst.AppendChild(nodeProfile);
                    }
                }
            }
            #endregion

            #region transcription setting
            const string xpathTarget2 = "/Profile/TranscriptionInformation/MailFtp/FTP/FTP/ProfileList/Profile[@id='{0}']";
            // This pass mirrors the author pass on the transcription ProfileList. Matched profiles
            // use the transcription lock flag instead of the author one.
            foreach (XmlNode nodeSrc in listFtpProfileTranscriptinoSrc)
            {
                XmlAttribute attrSrcId = nodeSrc.Attributes["id"];

                if (attrSrcId == null)
                {
                    return false;
                }

                string strIdSrc = attrSrcId.Value;
                bool bIsSameId = false;

                foreach (XmlNode nodeDst in listFtpProfileTranscriptinoDst)
                {
                    XmlAttribute attrDstId = nodeDst.Attributes["id"];
                    if (attrDstId == null)
                    {
                        return false;
                    }
                    string strIdDst = attrDstId.Value;

                    if (string.Compare(strIdSrc, strIdDst) == 0)
                    {
                        bIsSameId = true;
                        string strPathTargetNode = string.Format(xpathTarget2, strIdDst);
                        XmlNode nodeRepoLocal = xmlDocRepoLocal.SelectSingleNode(strPathTargetNode);
                        // The transcription lock flag decides this merge, so the author and
                        // transcription settings can be locked independently.
                        MergeFtpUseReveiveValue(nodeDst, nodeSrc, nodeRepoLocal, isTerminate, bTranscriptionIndividualSettingsLocked);

                        break;
                    }
                }

                if (!bIsSameId)
                {
                    string strPathTargetNode = string.Format(xpathTarget2, strIdSrc);
                    // Additions under the transcription list are decided with the transcription
                    // target path, which IsExecuteAdd receives as strPathTargetNode.
                    if (IsExecuteAdd(ref xmlDocDst, ref xmlDocSrc, ref xmlDocRepoLocal, strPathTargetNode, isTerminate))
                    {
                        const string cxpathProfile = "/Profile/TranscriptionInformation/MailFtp/FTP/FTP/ProfileList";
                        // A Dst document without a transcription ProfileList ends the merge with
                        // false at this point.
                        XmlNode nodeProfileListDst = xmlDocDst.SelectSingleNode(cxpathProfile);
                        if (nodeProfileListDst == null)
                        {
                            return false;
                        }
                        XmlDocument xmlDocSingleDst = nodeProfileListDst.OwnerDocument;
                        XmlElement nodeProfile = xmlDocSingleDst.CreateElement("Profile");
                        XmlAttribute attrUseReceive = nodeSrc.Attributes["useReceive"];
                        if (attrUseReceive == null)
                        {
                            return false;
                        }
                        nodeProfile.SetAttribute("useReceive", attrUseReceive.Value);
                        XmlAttribute attrId = nodeSrc.Attributes["id"];
                        if (attrId == null)
                        {
                            return false;
                        }
                        nodeProfile.SetAttribute("id", attrId.Value);
                        // As in the author pass, only useReceive and id are set as attributes
                        // before the child markup is copied in.
                        nodeProfile.InnerXml = nodeSrc.InnerXml;

                        nodeProfileListDst.AppendChild(nodeProfile);
                    }
                }
            }
            #endregion

            #region ファイル削除
            #region author setting

            const string xpathTarget3 = "/Profile/AuthorInformation/MailFtp/FTP/FTP/ProfileList/Profile[@id='{0}']";
            // The erase pass walks the original Dst author profiles, which were read before the
            // add pass. Any profile whose id is absent from Src is offered for removal.
            foreach (XmlNode nodeDst in listFtpProfileAuthorDst)
            {
                XmlAttribute attrDstId = nodeDst.Attributes["id"];
                if (attrDstId == null)
                {
                    return false;
                }
                string strIdDst = attrDstId.Value;
                bool bIsSameId = false;

                // A Src profile without an id makes the method return false here, even during the
                // erase pass.
                foreach (XmlNode nodeSrc in listFtpProfileAuthorSrc)
                {
                    XmlAttribute attrSrcId = nodeSrc.Attributes["id"];

                    if (attrSrcId == null)
                    {
                        return false;
                    }

                    string strIdSrc = attrSrcId.Value;

                    // Equal ids mean the Dst profile still exists in Src, so it is kept without
                    // asking IsExecuteErase.
                    if (string.Compare(strIdDst, strIdSrc) == 0)
                    {
                        bIsSameId = true;

                        break;
                    }
                }

                if (!bIsSameId)
                {
                    string strPathTargetNode = string.Format(xpathTarget3, strIdDst);
                    // Every node of the list was read before this loop, so the node can be detached
                    // from its parent while the loop continues over the prefetched list.
                    if (IsExecuteErase(ref xmlDocDst, ref xmlDocSrc, ref xmlDocRepoLocal, strPathTargetNode, isTerminate))
                    {
                        // Only profiles for which IsExecuteErase returns true are detached. The
                        // others stay in Dst even though Src no longer has them.
                        nodeDst.ParentNode.RemoveChild(nodeDst);
                    }
                }
            }
            #endregion

            #region transcription setting
            const string xpathTarget4 = "/Profile/TranscriptionInformation/MailFtp/FTP/FTP/ProfileList/Profile[@id='{0}']";
            // The transcription erase pass repeats the author rule on the transcription list,
            // using the prefetched transcription Dst list.
            foreach (XmlNode nodeDst in listFtpProfileTranscriptinoDst)
            {
                XmlAttribute attrDstId = nodeDst.Attributes["id"];
                if (attrDstId == null)
                {
                    return false;
                }
                string strIdDst = attrDstId.Value;
                bool bIsSameId = false;

                foreach (XmlNode nodeSrc in listFtpProfileTranscriptinoSrc)
                {
                    XmlAttribute attrSrcId = nodeSrc.Attributes["id"];

                    if (attrSrcId == null)
                    {
                        return false;
                    }

                    string strIdSrc = attrSrcId.Value;

                    if (string.Compare(strIdDst, strIdSrc) == 0)
                    {
                        bIsSameId = true;

                        break;
                    }
                }

                if (!bIsSameId)
                {
                    string strPathTargetNode = string.Format(xpathTarget4, strIdDst);
                    if (IsExecuteErase(ref xmlDocDst, ref xmlDocSrc, ref xmlDocRepoLocal, strPathTargetNode, isTerminate))
                    {
                        // Removal uses the node's current parent. This is the transcription
                        // ProfileList the node was selected from.
                        nodeDst.ParentNode.RemoveChild(nodeDst);
                    }
                }
            }
            #endregion
            #endregion

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameMergeFtp, cstrInfoMethodEnd);

            // True is reached only when all four passes complete without an early false return.
            return true;
        }

        /// <summary>
        /// SRC値とLocalRepo値を比較し同一ノードかどうかを判断する
        /// </summary>
        /// <param name="xmlDoc1">比較するデータ（ファイルによる上書き元）</param>
        /// <param name="xmlDoc2">比較するデータ（ローカルリポジトリ）</param>
        /// <param name="xPath">検索先</param>
        /// <returns>SRC値とLocalRepo値を比較し同一ノードかどうか</returns>
        private bool IsSameNode(XmlDocument xmlDoc1, XmlDocument xmlDoc2, string xPath)
        {
            // Reports whether the node at xPath is the same in both documents. The
            // MergeListStructure file-data and Dst comparisons with RepoLocal both use it.
            XmlNode node1 = null;
            XmlNode node2 = null;
            try
            {
                // Any exception from the lookup is swallowed and leaves the node null, so an
                // invalid xpath is treated the same as a missing node.
                node1 = xmlDoc1.SelectSingleNode(xPath);
            }
            catch (System.Exception)
            {
            }

            try
            {
                node2 = xmlDoc2.SelectSingleNode(xPath);
            }
            catch (System.Exception)
            {
            }

            // Two missing nodes count as the same. A node present in only one document counts as
            // different.
            if (node1 == null && node2 == null)
            {
                return true;
            }
            else if (node1 == null && node2 != null)
            {
                return false;
            }
            else if (node1 != null && node2 == null)
            {
                return false;
            }
            else
            {
                // When both nodes exist, XmlComparer.Compare returning 0 is the sole test of
                // equality. Any nonzero result counts as different.
                XmlComparer xmlComparer = new XmlComparer();
                if (xmlComparer.Compare(node1, node2) == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Author用のリスト
        /// </summary>
        /// <param name="xmlDocDst">上書きする データ</param>
        /// <param name="xmlDocSrc">ファイルによるオプションデータ</param>
        /// <param name="xmlDocRepoLocal">ローカルのオプションデータ</param>
        /// <param name="isTerminate">プログラム終了による呼び出し</param>
        /// <returns>結果</returns>
        private bool MergeListStructure(ref XmlDocument xmlDocDst, ref XmlDocument xmlDocSrc, ref XmlDocument xmlDocRepoLocal, bool isTerminate)
        {
            // Each of these five list elements is replaced as a whole. Its children are never
            // merged one by one.
            string[] strArrListPathTargets = {
                "/Profile/AuthorInformation/Workflow/Author/AuthorList/AuthorIDList",
                "/Profile/AuthorInformation/Workflow/Worktype/WorktypeList/WorktypeIDList",
                "/Profile/TranscriptionInformation/Workflow/Routing/AuthorRule/RuleList",
                "/Profile/AuthorInformation/Workflow/AutoClassification/RuleList",
                "/Profile/TranscriptionInformation/Workflow/AutoClassification/RuleList"
            };
            foreach (string element in strArrListPathTargets)
            {
                bool bIsDifferent = false;

                // At termination, a list is replaced when Dst is still the same as RepoLocal,
                // meaning it was not edited locally. Example: Dst and RepoLocal hold equal
                // AuthorIDList nodes and Src holds a changed one, so Dst takes Src's list.
                if (isTerminate)
                {
                    if (IsSameNode(xmlDocDst, xmlDocRepoLocal, element))
                    {
                        bIsDifferent = true;
                    }
                }
                else
                {
                    // In an ordinary call, a list is replaced when Src differs from RepoLocal,
                    // whatever Dst currently holds.
                    if (!IsSameNode(xmlDocSrc, xmlDocRepoLocal, element))
                    {
                        bIsDifferent = true;
                    }
                }

                if (bIsDifferent)
                {
                    XmlNode nodeDst = xmlDocDst.SelectSingleNode(element);
                    XmlNode nodeSrc = xmlDocSrc.SelectSingleNode(element);

                    // If the list is missing from Dst or Src once replacement is chosen, the
                    // method returns false. Paths later in the array are then not processed.
                    if (nodeDst == null || nodeSrc == null)
                    {
                        return false;
                    }
                    XmlNode nodeParent = nodeDst.ParentNode;

                    // ImportNode with deep=true copies the Src subtree into Dst's document. A node
                    // from another document cannot be inserted directly. The copy takes the old
                    // node's place under the same parent.
                    nodeParent.ReplaceChild(xmlDocDst.ImportNode(nodeSrc, true), nodeDst);
                }
            }

            return true;
        }

        /// <summary>
        /// arrDiff のimportしたくないものをfilter
        /// </summary>
        /// <param name="target">manager以下のxpathの一部</param>
        /// <param name="arrDiff">差分情報 xpath</param>
        private void RemoveXPathFromDiffList(string target, ref System.Collections.ArrayList arrDiff)
        {
            // An empty target or a null list leaves arrDiff as it is.
            if (string.IsNullOrEmpty(target) || arrDiff == null)
            {
                return;
            }

            // Matching is by substring, so any entry containing target is removed, whatever its
            // prefix. Example: ["x/T/a", "b", "T"] with target "T" removes index 0. The loop then
            // keeps "b", moves i to 1 and removes "T", leaving ["b"].
            int i = 0;
            while (i < arrDiff.Count)
            {
                string element = (string)arrDiff[i];
                if (element.Contains(target))
                {
                    // The index is not advanced after a removal, because the next entry has moved
                    // into position i.
                    arrDiff.RemoveAt(i);
                }
                else
                {
                    ++i;
                }
            }
        }

        /// <summary>
        /// Pro機種のデバイス情報をマージを行う
        /// </summary>
        /// <param name="xmlDocDst">上書きする データ</param>
        /// <param name="xmlDocSrc">ファイルによるオプションデータ</param>
        /// <param name="xmlDocRepoLocal">ローカルリポジトリデータ</param>
        /// <param name="isTerminate">プログラム終了による呼び出し</param>
        /// <param name="arrDiff">差分情報 xpath</param>
        /// <returns>結果</returns>
        private bool MergeProDeviceInfo(ref XmlDocument xmlDocDst, ref XmlDocument xmlDocSrc, ref XmlDocument xmlDocRepoLocal, bool isTerminate, ref System.Collections.ArrayList arrDiff)
        {
            // Folder, author and worktype lists are merged in that order. A false result stops the
            // rest, so the later lists keep their paths in arrDiff and are not merged.
            if (!MergeProDeviceFolderList(ref xmlDocDst, ref xmlDocSrc, ref xmlDocRepoLocal, isTerminate, ref arrDiff))
            {
                return false;
            }

            if (!MergeProDeviceAuthorList(ref xmlDocDst, ref xmlDocSrc, ref xmlDocRepoLocal, isTerminate, ref arrDiff))
            {
                return false;
            }

            if (!MergeProDeviceWorktypeList(ref xmlDocDst, ref xmlDocSrc, ref xmlDocRepoLocal, isTerminate, ref arrDiff))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Pro機種のデバイス情報 フォルダリストをマージする（機種名）
        /// </summary>
        /// <param name="strFolderListXPath">Folderリストのある要素までのパス</param>
        /// <param name="xmlDocDst">上書きされるデータ</param>
        /// <param name="xmlDocSrc">ファイルによるオプションデータ</param>
        /// <param name="xmlDocRepoLocal">ローカルリポジトリデータ</param>
        /// <param name="isTerminate">プログラム終了による呼び出し</param>
        /// <returns>結果</returns>
        private bool MergeProDeviceFolderListByName(string strFolderListXPath, ref XmlDocument xmlDocDst, ref XmlDocument xmlDocSrc, ref XmlDocument xmlDocRepoLocal, bool isTerminate)
        {
            // A null or empty path, or any null document, returns false. MergeProDeviceFolderList
            // then stops the whole Pro merge.
            if (string.IsNullOrEmpty(strFolderListXPath))
            {
                return false;
            }
            if (xmlDocDst == null || xmlDocSrc == null || xmlDocRepoLocal == null)
            {
                return false;
            }

            XmlNode nodeDst = xmlDocDst.SelectSingleNode(strFolderListXPath);
            XmlNode nodeSrc = xmlDocSrc.SelectSingleNode(strFolderListXPath);
            XmlNode nodeRepoLocal = xmlDocRepoLocal.SelectSingleNode(strFolderListXPath);

            // A device whose folder list is absent from any of the three documents makes this
            // return false. No other device in the filter array is merged after that.
            if (nodeDst == null || nodeSrc == null || nodeRepoLocal == null)
            {
                return false;
            }



            // Folders are matched by position among the FolderList's Folder children, not by name
            // or id.
            XmlNodeList nodelistFolderNameDst = nodeDst.SelectNodes("Folder");
            XmlNodeList nodelistFolderNameSrc = nodeSrc.SelectNodes("Folder");
            XmlNodeList nodelistFolderNameRepLocal = nodeRepoLocal.SelectNodes("Folder");

            if (nodelistFolderNameDst == null || nodelistFolderNameSrc == null || nodelistFolderNameRepLocal == null)
            {
                return false;
            }

            // All three lists must have the same number of Folder elements. Otherwise nothing is
            // merged and false is returned.
            if (nodelistFolderNameDst.Count != nodelistFolderNameSrc.Count || nodelistFolderNameDst.Count != nodelistFolderNameRepLocal.Count)
            {
                return false;
            }

            for (int i = 0; i < nodelistFolderNameDst.Count; ++i)
            {
                XmlNode nodeFolderNameSrc = nodelistFolderNameSrc[i];
                XmlNode nodeFolderNameDst = nodelistFolderNameDst[i];
                XmlNode nodeFolderNameRepLocal = nodelistFolderNameRepLocal[i];
                XmlAttribute attrSrcGroup = nodeFolderNameSrc.Attributes["group"];
                XmlAttribute attrSrcFixed = nodeFolderNameSrc.Attributes["fixed"];
                XmlAttribute attrDstGroup = nodeFolderNameDst.Attributes["group"];
                XmlAttribute attrDstFixed = nodeFolderNameDst.Attributes["fixed"];
                XmlAttribute attrRepLocalGroup = nodeFolderNameRepLocal.Attributes["group"];
                XmlAttribute attrRepLocalFixed = nodeFolderNameRepLocal.Attributes["fixed"];
                XmlAttribute attrSrcTransferLock = nodeFolderNameSrc.Attributes["transferLock"];
                XmlAttribute attrDstTransferLock = nodeFolderNameDst.Attributes["transferLock"];
                XmlAttribute attrRepLocalTransferLock = nodeFolderNameRepLocal.Attributes["transferLock"];

                // A folder lacking any of the three attributes in any document is skipped. The
                // folders after it are still merged.
                if (attrSrcGroup == null || attrDstGroup == null || attrRepLocalGroup == null
                    || attrSrcFixed == null || attrDstFixed == null || attrRepLocalFixed == null
                    || attrSrcTransferLock == null || attrDstTransferLock == null || attrRepLocalTransferLock == null)
                {
                    continue;
                }

                // Example: not terminating, with Src group "2" and RepoLocal group "1". The values
                // differ, so all three attributes and the child markup of the Dst folder are
                // replaced from Src together.
                if (!isTerminate)
                {
                    // 値が異なる場合
                    if (attrSrcGroup.Value != attrRepLocalGroup.Value || attrSrcFixed.Value != attrRepLocalFixed.Value
                        || attrSrcTransferLock.Value != attrRepLocalTransferLock.Value || nodeFolderNameSrc.InnerXml != nodeFolderNameRepLocal.InnerXml)
                    {
                        nodeFolderNameDst.InnerXml = nodeFolderNameSrc.InnerXml;
                        attrDstGroup.Value = attrSrcGroup.Value;
                        attrDstFixed.Value = attrSrcFixed.Value;
                        attrDstTransferLock.Value = attrSrcTransferLock.Value;
                    }
                }
                else
                {
                    // 値が同じ場合
                    if (attrDstGroup.Value == attrRepLocalGroup.Value && attrDstFixed.Value == attrRepLocalFixed.Value
                        && attrDstTransferLock.Value == attrRepLocalTransferLock.Value && nodeFolderNameDst.InnerXml == nodeFolderNameRepLocal.InnerXml)
                    {
                        nodeFolderNameDst.InnerXml = nodeFolderNameSrc.InnerXml;
                        attrDstGroup.Value = attrSrcGroup.Value;
                        attrDstFixed.Value = attrSrcFixed.Value;
                        attrDstTransferLock.Value = attrSrcTransferLock.Value;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Pro機種のデバイス情報 フォルダリストをマージする
        /// </summary>
        /// <param name="xmlDocDst">上書きされるデータ</param>
        /// <param name="xmlDocSrc">ファイルによるオプションデータ</param>
        /// <param name="xmlDocRepoLocal">ローカルリポジトリデータ</param>
        /// <param name="isTerminate">プログラム終了による呼び出し</param>
        /// <param name="arrDiff">差分情報 xpath</param>
        /// <returns>結果</returns>
        private bool MergeProDeviceFolderList(ref XmlDocument xmlDocDst, ref XmlDocument xmlDocSrc, ref XmlDocument xmlDocRepoLocal, bool isTerminate, ref System.Collections.ArrayList arrDiff)
        {
            // Both model names here are matched exactly against the Device name attribute. Each
            // one's folder list is filtered from arrDiff and merged in turn.
            string[] strArrMachineNameFilter = { "DS-5000/5000iD", "DS-3400" };
            foreach (string strMachineNameElement in strArrMachineNameFilter)
            {
                // Folderリストのある要素
                const string strXPathFolderListBase = "/AuthorInformation/Device/DeviceList/Device[@name='{0}']/ElementList/Element[@type='109'][@id='9']/FolderDesign/FolderList";
                // The base xpath starts at /AuthorInformation, without /Profile, so it can match
                // arrDiff entries as a substring.
                string strFolderListXPath=string.Format(strXPathFolderListBase, strMachineNameElement);

                RemoveXPathFromDiffList(strFolderListXPath, ref arrDiff);

                // The /Profile root is prepended only after filtering, because the documents are
                // queried from their root element.
                strFolderListXPath = "/Profile" + strFolderListXPath;

                if (!MergeProDeviceFolderListByName(strFolderListXPath, ref xmlDocDst, ref xmlDocSrc, ref xmlDocRepoLocal, isTerminate))
                {
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Pro機種のデバイス情報 AuthorまたはWorktype情報をマージする（属性とinner値）
        /// </summary>
        /// <param name="xmlDocDst">上書きされるデータ</param>
        /// <param name="xmlDocSrc">ファイルによるオプションデータ</param>
        /// <param name="xmlDocRepoLocal">ローカルリポジトリデータ</param>
        /// <param name="isTerminate">プログラム終了による呼び出し</param>
        /// <param name="attributeNode">属性ノード retOptionXPath</param>
        /// <param name="strItem">アイテム retOptionXPath</param>
        /// <returns>結果</returns>
        private bool MergeProDeviceAuthorWorktype(string attributeNode, string strItem, ref XmlDocument xmlDocDst, ref XmlDocument xmlDocSrc, ref XmlDocument xmlDocRepoLocal, bool isTerminate)
        {
            // Four constants are appended to attributeNode to select the nodes whose Value is
            // compared and written. strItem selects the node whose InnerText is merged.
            XmlNode nodeDstGroup = xmlDocDst.SelectSingleNode(attributeNode + cstrAttribeFind_Group);
            XmlNode nodeDstFixed = xmlDocDst.SelectSingleNode(attributeNode + cstrAttribeFind_Fixed);
            XmlNode nodeDstTransferLock = xmlDocDst.SelectSingleNode(attributeNode + cstrAttribeFind_TransferLock);
            XmlNode nodeDstTransferValue = xmlDocDst.SelectSingleNode(attributeNode + cstrAttribeFind_TransferValue);
            XmlNode nodeDstItem = xmlDocDst.SelectSingleNode(strItem);

            XmlNode nodeSrcGroup = xmlDocSrc.SelectSingleNode(attributeNode + cstrAttribeFind_Group);
            XmlNode nodeSrcFixed = xmlDocSrc.SelectSingleNode(attributeNode + cstrAttribeFind_Fixed);
            XmlNode nodeSrcTransferLock = xmlDocSrc.SelectSingleNode(attributeNode + cstrAttribeFind_TransferLock);
            XmlNode nodeSrcTransferValue = xmlDocSrc.SelectSingleNode(attributeNode + cstrAttribeFind_TransferValue);
            XmlNode nodeSrcItem = xmlDocSrc.SelectSingleNode(strItem);

            XmlNode nodeRepoLocalGroup = xmlDocRepoLocal.SelectSingleNode(attributeNode + cstrAttribeFind_Group);
            XmlNode nodeRepoLocalFixed = xmlDocRepoLocal.SelectSingleNode(attributeNode + cstrAttribeFind_Fixed);
            XmlNode nodeRepoLocalTransferLock = xmlDocRepoLocal.SelectSingleNode(attributeNode + cstrAttribeFind_TransferLock);
            XmlNode nodeRepoLocalTransferValue = xmlDocRepoLocal.SelectSingleNode(attributeNode + cstrAttribeFind_TransferValue);
            XmlNode nodeRepoLocalItem = xmlDocRepoLocal.SelectSingleNode(strItem);

            // All fifteen lookups must succeed. One missing node in any document returns false,
            // and the caller then stops.
            if (nodeDstGroup == null || nodeDstFixed == null || nodeDstTransferLock == null || nodeDstTransferValue == null || nodeSrcGroup == null || nodeSrcFixed == null || nodeSrcTransferLock == null || nodeSrcTransferValue == null || nodeRepoLocalGroup == null || nodeRepoLocalFixed == null || nodeRepoLocalTransferLock == null || nodeRepoLocalTransferValue == null || nodeDstItem == null || nodeSrcItem == null || nodeRepoLocalItem == null)
            {
                return false;
            }

            if (!isTerminate)
            {
                // 値が異なる場合
                if (nodeSrcGroup.Value != nodeRepoLocalGroup.Value || nodeSrcFixed.Value != nodeRepoLocalFixed.Value || nodeSrcTransferLock.Value != nodeRepoLocalTransferLock.Value || nodeSrcTransferValue.Value != nodeRepoLocalTransferValue.Value || nodeSrcItem.InnerText != nodeRepoLocalItem.InnerText)
                {
                    nodeDstGroup.Value = nodeSrcGroup.Value;
                    nodeDstFixed.Value = nodeSrcFixed.Value;
                    nodeDstTransferLock.Value = nodeSrcTransferLock.Value;
                    nodeDstTransferValue.Value = nodeSrcTransferValue.Value;
                    nodeDstItem.InnerText = nodeSrcItem.InnerText;
                }
            }
            else
            {
                // 値が同じ場合
                if (nodeDstGroup.Value == nodeRepoLocalGroup.Value && nodeDstFixed.Value == nodeRepoLocalFixed.Value && nodeDstTransferLock.Value == nodeRepoLocalTransferLock.Value && nodeDstTransferValue.Value == nodeRepoLocalTransferValue.Value && nodeDstItem.InnerText == nodeRepoLocalItem.InnerText)
                {
                    nodeDstGroup.Value = nodeSrcGroup.Value;
                    nodeDstFixed.Value = nodeSrcFixed.Value;
                    nodeDstTransferLock.Value = nodeSrcTransferLock.Value;
                    nodeDstTransferValue.Value = nodeSrcTransferValue.Value;
                    nodeDstItem.InnerText = nodeSrcItem.InnerText;
                }
            }

            return true;
        }

        /// <summary>
        /// Pro機種のデバイス情報 Author情報をマージする（仮のみ）
        /// </summary>
        /// <param name="xmlDocDst">上書きされるデータ</param>
        /// <param name="xmlDocSrc">ファイルによるオプションデータ</param>
        /// <param name="xmlDocRepoLocal">ローカルリポジトリデータ</param>
        /// <param name="isTerminate">プログラム終了による呼び出し</param>
        /// <param name="arrDiff">差分情報 xpath</param>
        /// <returns>結果</returns>
        private bool MergeProDeviceAuthorList(ref XmlDocument xmlDocDst, ref XmlDocument xmlDocSrc, ref XmlDocument xmlDocRepoLocal, bool isTerminate, ref System.Collections.ArrayList arrDiff)
        {
            // For each of these two models, the AuthorList path is filtered from arrDiff. Then its
            // AuthorSetup values and PrimaryAuthor text are merged.
            string[] strArrMachineNameFilter = { "DS-5000/5000iD", "DS-3400" };
            foreach (string strMachineNameElement in strArrMachineNameFilter)
            {
                // Authorリストのある要素
                const string strXPathAuthorListBase = "/AuthorInformation/Device/DeviceList/Device[@name='{0}']/ElementList/Element[@type='107'][@id='7']/AuthorList";
                string strAuthorListXPath = string.Format(strXPathAuthorListBase, strMachineNameElement);
                RemoveXPathFromDiffList(strAuthorListXPath, ref arrDiff);

                // Authorの枚数設定・Primary枚数設定
                if (!MergeProDeviceAuthorWorktype("/Profile" + strAuthorListXPath + "/AuthorSetup", "/Profile" + strAuthorListXPath + "/PrimaryAuthor", ref xmlDocDst, ref xmlDocSrc, ref xmlDocRepoLocal, isTerminate))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Pro機種のデバイス情報 Worktype情報をマージする
        /// </summary>
        /// <param name="xmlDocDst">上書きされるデータ</param>
        /// <param name="xmlDocSrc">ファイルによるオプションデータ</param>
        /// <param name="xmlDocRepoLocal">ローカルリポジトリデータ</param>
        /// <param name="isTerminate">プログラム終了による呼び出し</param>
        /// <param name="arrDiff">差分情報 xpath</param>
        /// <returns>結果</returns>
        private bool MergeProDeviceWorktypeList(ref XmlDocument xmlDocDst, ref XmlDocument xmlDocSrc, ref XmlDocument xmlDocRepoLocal, bool isTerminate, ref System.Collections.ArrayList arrDiff)
        {

            // The same two models are handled as in the author list, but with WorktypeSetup and
            // PrimaryWorktype under the WorktypeList element.
            string[] strArrMachineNameFilter ={ "DS-5000/5000iD", "DS-3400" };
            foreach (string strMachineNameElement in strArrMachineNameFilter)
            {
                // Worktypeリストのある要素
                const string strXPathWorktypeListBase = "/AuthorInformation/Device/DeviceList/Device[@name='{0}']/ElementList/Element[@type='108'][@id='8']/WorktypeList";
                string strAuthorListXPath = string.Format(strXPathWorktypeListBase, strMachineNameElement);
                // Although this variable is named for authors, it holds the WorktypeList path, and
                // that is what is filtered from arrDiff.
                RemoveXPathFromDiffList(strAuthorListXPath, ref arrDiff);

                // Worktypeの枚数設定・Primary枚数設定
                if (!MergeProDeviceAuthorWorktype("/Profile" + strAuthorListXPath + "/WorktypeSetup", "/Profile" + strAuthorListXPath + "/PrimaryWorktype", ref xmlDocDst, ref xmlDocSrc, ref xmlDocRepoLocal, isTerminate))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Semipro機種のデバイス情報をマージを行う
        /// </summary>
        /// <param name="xmlDocDst">上書きする データ</param>
        /// <param name="xmlDocSrc">ファイルによるオプションデータ</param>
        /// <param name="xmlDocRepoLocal">ローカルリポジトリデータ</param>
        /// <param name="isTerminate">プログラム終了による呼び出し</param>
        /// <param name="arrDiff">差分情報 xpath</param>
        /// <returns>結果</returns>
        private bool MergeSemiproDeviceInfo(ref XmlDocument xmlDocDst, ref XmlDocument xmlDocSrc, ref XmlDocument xmlDocRepoLocal, bool isTerminate, ref System.Collections.ArrayList arrDiff)
        {
            // Same order and stop-on-false rule as the Pro merge: folder list, then author list,
            // then worktype list.
            if (!MergeSemiproDeviceFolderList(ref xmlDocDst, ref xmlDocSrc, ref xmlDocRepoLocal, isTerminate, ref arrDiff))
            {
                return false;
            }

            if (!MergeSemiproDeviceAuthorList(ref xmlDocDst, ref xmlDocSrc, ref xmlDocRepoLocal, isTerminate, ref arrDiff))
            {
                return false;
            }

            if (!MergeSemiproDevicWorktypeList(ref xmlDocDst, ref xmlDocSrc, ref xmlDocRepoLocal, isTerminate, ref arrDiff))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Semipro機種のデバイス情報 フォルダリストをマージする
        /// </summary>
        /// <param name="xmlDocDst">上書きされるデータ</param>
        /// <param name="xmlDocSrc">ファイルによるオプションデータ</param>
        /// <param name="xmlDocRepoLocal">ローカルリポジトリデータ</param>
        /// <param name="isTerminate">プログラム終了による呼び出し</param>
        /// <param name="arrDiff">差分情報 xpath</param>
        /// <returns>結果</returns>
        private bool MergeSemiproDeviceFolderList(ref XmlDocument xmlDocDst, ref XmlDocument xmlDocSrc, ref XmlDocument xmlDocRepoLocal, bool isTerminate, ref System.Collections.ArrayList arrDiff)
        {
            // Four model names are handled. The folder list path uses FolderNameList and
            // FolderName elements rather than FolderList and Folder.
            string[] strArrMachineNameFilter = { "DS-2800", "DS-2400", "DS-3300" ,"DS-4000"};
            foreach (string strMachineNameElement in strArrMachineNameFilter)
            {
                // Folderリストのある要素
                const string strXPathFolderListBase = "/AuthorInformation/Device/DeviceList/Device[@name='{0}']/ElementList/Element[@type='1'][@id='1']/FolderNameList";
                string strFolderListXPath = string.Format(strXPathFolderListBase, strMachineNameElement);
                // The path is filtered without /Profile, then the prefix is added before the
                // documents are queried.
                RemoveXPathFromDiffList(strFolderListXPath, ref arrDiff);
                strFolderListXPath = "/Profile" + strFolderListXPath;
                if (!MergeSemiproDeviceFolderListByName(strFolderListXPath, ref xmlDocDst, ref xmlDocSrc, ref xmlDocRepoLocal, isTerminate))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Semipro機種のデバイス情報 フォルダリストをマージする
        /// </summary>
        /// <param name="strFolderListXPath">Folderリストのある要素までのパス</param>
        /// <param name="xmlDocDst">上書きされるデータ</param>
        /// <param name="xmlDocSrc">ファイルによるオプションデータ</param>
        /// <param name="xmlDocRepoLocal">ローカルリポジトリデータ</param>
        /// <param name="isTerminate">プログラム終了による呼び出し</param>
        /// <returns>結果</returns>
        private bool MergeSemiproDeviceFolderListByName(string strFolderListXPath, ref XmlDocument xmlDocDst, ref XmlDocument xmlDocSrc, ref XmlDocument xmlDocRepoLocal, bool isTerminate)
        {
            if (string.IsNullOrEmpty(strFolderListXPath))
            {
                return false;
            }
            if (xmlDocDst == null || xmlDocSrc == null || xmlDocRepoLocal == null)
            {
                return false;
            }

            XmlNode nodeDst = xmlDocDst.SelectSingleNode(strFolderListXPath);
            XmlNode nodeSrc = xmlDocSrc.SelectSingleNode(strFolderListXPath);
            XmlNode nodeRepoLocal = xmlDocRepoLocal.SelectSingleNode(strFolderListXPath);

            if (nodeDst == null || nodeSrc == null || nodeRepoLocal == null)
            {
                return false;
            }

            XmlNodeList nodelistFolderNameDst = nodeDst.SelectNodes("FolderName");
            XmlNodeList nodelistFolderNameSrc = nodeSrc.SelectNodes("FolderName");
            XmlNodeList nodelistFolderNameRepLocal = nodeRepoLocal.SelectNodes("FolderName");

            if (nodelistFolderNameDst == null || nodelistFolderNameSrc == null || nodelistFolderNameRepLocal == null)
            {
                return false;
            }
            int count;
            // Unlike the Pro folder merge, differing counts are allowed. Only the first count
            // positions are merged. Example: 5, 4 and 6 FolderName entries merge positions 0 to 3.
            count = nodelistFolderNameDst.Count;
            count = System.Math.Min(count, nodelistFolderNameSrc.Count);
            count = System.Math.Min(count, nodelistFolderNameRepLocal.Count);
            for (int i = 0; i < count; ++i)
            {
                XmlNode nodeFolderNameSrc = nodelistFolderNameSrc[i];
                XmlNode nodeFolderNameDst = nodelistFolderNameDst[i];
                XmlNode nodeFolderNameRepLocal = nodelistFolderNameRepLocal[i];
                XmlAttribute attrSrcTransferValue = nodeFolderNameSrc.Attributes["transferValue"];
                XmlAttribute attrDstTransferValue = nodeFolderNameDst.Attributes["transferValue"];
                XmlAttribute attrRepLocalTransferValue = nodeFolderNameRepLocal.Attributes["transferValue"];

                // Only transferValue and the child markup are merged here. An entry lacking
                // transferValue in any document is skipped.
                if (attrSrcTransferValue == null || attrDstTransferValue == null || attrRepLocalTransferValue == null)
                {
                    continue;
                }

                if (!isTerminate)
                {
                    // 値が異なる場合
                    if (attrSrcTransferValue.Value != attrRepLocalTransferValue.Value || nodeFolderNameSrc.InnerXml != nodeFolderNameRepLocal.InnerXml)
                    {
                        nodeFolderNameDst.InnerXml = nodeFolderNameSrc.InnerXml;
                        attrDstTransferValue.Value = attrSrcTransferValue.Value;
                    }
                }
                else
                {
                    // 値が同じ場合
                    if (attrDstTransferValue.Value == attrRepLocalTransferValue.Value && nodeFolderNameDst.InnerXml == nodeFolderNameRepLocal.InnerXml)
                    {
                        nodeFolderNameDst.InnerXml = nodeFolderNameSrc.InnerXml;
                        attrDstTransferValue.Value = attrSrcTransferValue.Value;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Semipro機種のデバイス情報 Author情報をマージを行う
        /// </summary>
        /// <param name="xmlDocDst">上書きされるデータ</param>
        /// <param name="xmlDocSrc">ファイルによるオプションデータ</param>
        /// <param name="xmlDocRepoLocal">ローカルリポジトリデータ</param>
        /// <param name="isTerminate">プログラム終了による呼び出し</param>
        /// <param name="arrDiff">差分情報 xpath</param>
        /// <returns>結果</returns>
        private bool MergeSemiproDeviceAuthorList(ref XmlDocument xmlDocDst, ref XmlDocument xmlDocSrc, ref XmlDocument xmlDocRepoLocal, bool isTerminate, ref System.Collections.ArrayList arrDiff)
        {
            // Only two of the four Semipro models in the folder filter also have an author list
            // merged here.
            string[] strArrAuthorListFilter = { "DS-4000", "DS-3300" };
            foreach (string strMachineNameElement in strArrAuthorListFilter)
            {
                // Authorリストのある要素
                const string strXPathAuthorListBase = "/AuthorInformation/Device/DeviceList/Device[@name='{0}']/ElementList/Element[@type='11'][@id='5']/AuthorIDList";
                string strAuthorListXPath = string.Format(strXPathAuthorListBase, strMachineNameElement);
                RemoveXPathFromDiffList(strAuthorListXPath, ref arrDiff);

                // The whole AuthorIDList element is one unit here. Its transferValue attribute and
                // its child markup are merged together.
                if (!MergeSemiproDeviceAuthorWorktype("/Profile" + strAuthorListXPath, ref xmlDocDst, ref xmlDocSrc, ref xmlDocRepoLocal, isTerminate))
                {
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Semipro機種のデバイス情報 Worktype情報をマージを行う
        /// </summary>
        /// <param name="xmlDocDst">上書きされるデータ</param>
        /// <param name="xmlDocSrc">ファイルによるオプションデータ</param>
        /// <param name="xmlDocRepoLocal">ローカルリポジトリデータ</param>
        /// <param name="isTerminate">プログラム終了による呼び出し</param>
        /// <param name="arrDiff">差分情報 xpath</param>
        /// <returns>結果</returns>
        private bool MergeSemiproDevicWorktypeList(ref XmlDocument xmlDocDst, ref XmlDocument xmlDocSrc, ref XmlDocument xmlDocRepoLocal, bool isTerminate, ref System.Collections.ArrayList arrDiff)
        {
            // The same two models are used for the worktype list, selected through the
            // WorkTypeIDList element.
            string[] strArrAuthorListFilter = { "DS-4000", "DS-3300" };
            foreach (string strMachineNameElement in strArrAuthorListFilter)
            {
                // Worktypeリストのある要素
                const string strXPathAuthorListBase = "/AuthorInformation/Device/DeviceList/Device[@name='{0}']/ElementList/Element[@type='11'][@id='5']/WorkTypeIDList";
                string strAuthorListXPath = string.Format(strXPathAuthorListBase, strMachineNameElement);
                RemoveXPathFromDiffList(strAuthorListXPath, ref arrDiff);

                if (!MergeSemiproDeviceAuthorWorktype("/Profile" + strAuthorListXPath, ref xmlDocDst, ref xmlDocSrc, ref xmlDocRepoLocal, isTerminate))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Semipro機種のデバイス情報 AuthorまたはWorktype情報をマージする（属性とinner値）
        /// </summary>
        /// <param name="xmlDocDst">上書きされるデータ</param>
        /// <param name="xmlDocSrc">ファイルによるオプションデータ</param>
        /// <param name="xmlDocRepoLocal">ローカルリポジトリデータ</param>
        /// <param name="isTerminate">プログラム終了による呼び出し</param>
        /// <param name="taegetXPath">対象ノードのxpath</param>
        /// <returns>結果</returns>
        private bool MergeSemiproDeviceAuthorWorktype(string taegetXPath, ref XmlDocument xmlDocDst, ref XmlDocument xmlDocSrc, ref XmlDocument xmlDocRepoLocal, bool isTerminate)
        {
            // An empty path, a null document or a node missing from any document returns false.
            // The calling list method then stops.
            if (string.IsNullOrEmpty(taegetXPath))
            {
                return false;
            }
            if (xmlDocDst == null || xmlDocSrc == null || xmlDocRepoLocal == null)
            {
                return false;
            }

            XmlNode nodeDst = xmlDocDst.SelectSingleNode(taegetXPath);
            XmlNode nodeSrc = xmlDocSrc.SelectSingleNode(taegetXPath);
            XmlNode nodeRepoLocal = xmlDocRepoLocal.SelectSingleNode(taegetXPath);

            if (nodeDst == null || nodeSrc == null || nodeRepoLocal == null)
            {
                return false;
            }

            XmlAttribute attrSrcTransferValue = nodeSrc.Attributes["transferValue"];
            XmlAttribute attrDstTransferValue = nodeDst.Attributes["transferValue"];
            XmlAttribute attrRepLocalTransferValue = nodeRepoLocal.Attributes["transferValue"];

            // A missing transferValue returns false here. The Semipro folder merge instead skips
            // the entry and continues.
            if (attrSrcTransferValue == null || attrDstTransferValue == null || attrRepLocalTransferValue == null)
            {
                return false;
            }

            if (!isTerminate)
            {
                // 値が異なる場合
                if (attrSrcTransferValue.Value != attrRepLocalTransferValue.Value || nodeSrc.InnerXml != nodeRepoLocal.InnerXml)
                {
                    attrDstTransferValue.Value = attrSrcTransferValue.Value;
                    nodeDst.InnerXml = nodeSrc.InnerXml;
                }
            }
            else
            {
                // 値が同じ場合
                if (attrDstTransferValue.Value == attrRepLocalTransferValue.Value && nodeDst.InnerXml == nodeRepoLocal.InnerXml)
                {
                    attrDstTransferValue.Value = attrSrcTransferValue.Value;
                    nodeDst.InnerXml = nodeSrc.InnerXml;
                }
            }

            return true;
        }

        #region To Merge - 8 - Start

        /// <summary>
        /// Consumer機種のデバイス情報をマージを行う
        /// </summary>
        /// <param name="xmlDocDst">上書きする データ</param>
        /// <param name="xmlDocSrc">ファイルによるオプションデータ</param>
        /// <param name="xmlDocRepoLocal">ローカルリポジトリデータ</param>
        /// <param name="isTerminate">プログラム終了による呼び出し</param>
        /// <param name="arrDiff">差分情報 xpath</param>
        /// <returns>結果</returns>
        private bool MergeConsumerDeviceInfo(ref XmlDocument xmlDocDst, ref XmlDocument xmlDocSrc, ref XmlDocument xmlDocRepoLocal, bool isTerminate, ref System.Collections.ArrayList arrDiff)
        {
            // Merges the folder, template, alarm setting and timer recording setting lists in that
            // order. The first false result stops the rest, and false is returned.
            if (!MergeConsumerDeviceFolderList(ref xmlDocDst, ref xmlDocSrc, ref xmlDocRepoLocal, isTerminate, ref arrDiff))
            {
                return false;
            }

            if (!MergeConsumerDeviceTemplateList(ref xmlDocDst, ref xmlDocSrc, ref xmlDocRepoLocal, isTerminate, ref arrDiff))
            {
                return false;
            }

            if (!MergeConsumerDeviceAlarmSettingList(ref xmlDocDst, ref xmlDocSrc, ref xmlDocRepoLocal, isTerminate, ref arrDiff))
            {
                return false;
            }

            if (!MergeConsumerDeviceTimerRecordingSettingList(ref xmlDocDst, ref xmlDocSrc, ref xmlDocRepoLocal, isTerminate, ref arrDiff))
            {
                return false;
            }

            return true;
        }
        #endregion To Merge - 8 - End
    }
}

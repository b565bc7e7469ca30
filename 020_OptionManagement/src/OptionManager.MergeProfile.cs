/*
 * Reconciles three XML profile documents, a profile (Prof), a repository copy (Repo) and a
 * reference copy (RepoLocal), in one of two directions. At startup, Repo content is merged into
 * Prof (isTerminate false). At terminate, Prof content is merged back into Repo (isTerminate
 * true). Both directions follow the same path: normalise all three documents through
 * OdProfileData, diff with XmlComparer, merge folders, e-mail profiles, FTP and device sections,
 * replace the remaining differing nodes chosen by IsExcuteReplace, then run MergeListStructure.
 * RepoLocal is read but never written here. Each add, erase or replace decision compares against
 * RepoLocal so the two directions apply different rules.
 */
using System;
using System.Xml;
using System.Linq;
using OptionXML;
using DSS.DSSLogger;

namespace OptionManagement
{
    public partial class OptionManager : IOptionManager
    {
        #region メソッド
        /// <summary>
        /// Decides whether the node at a differing XPath reported by XmlComparer is copied whole,
        /// and narrows that XPath to the node to copy. The result is written to strReplaceXPath.
        /// isTerminate is the expected IsSameNode result: at startup a replace happens where
        /// IsSameNode(Repo, RepoLocal, path) is false, and at terminate where it is true. Branches
        /// are tried in order and only the first matching one is evaluated. Returns false without
        /// touching strReplaceXPath when no rule applies.
        /// </summary>
        private bool IsExcuteReplace(ref XmlDocument xmlDocRepo, ref XmlDocument xmlDocRepoLocal, string strXPath, ref string strReplaceXPath, bool isTerminate)
        {
            bool isBool = isTerminate;
            //Fixed属性を含んでいる
            int iAttributeIndex = Math.Max(strXPath.IndexOf(cstrAttribeFind_Group), strXPath.IndexOf(cstrAttribeFind_Fixed));
            // Math.Max over the four IndexOf results yields -1 only when none of the four markers
            // occurs. If several occur, the path is cut at the one that starts last. For example,
            // markers found at positions 12 and 30 give 30.
            iAttributeIndex = Math.Max(iAttributeIndex, strXPath.IndexOf(cstrAttribeFind_TransferLock));
            iAttributeIndex = Math.Max(iAttributeIndex, strXPath.IndexOf(cstrAttribeFind_TransferValue));
            if (iAttributeIndex != -1)
            {
                // The prefix before the marker is the element that carries the attribute. The
                // whole element is compared and replaced, so the attribute and the element's
                // content travel together.
                if (IsSameNode(xmlDocRepo, xmlDocRepoLocal, strXPath.Substring(0, iAttributeIndex)) == isBool)
                {
                    strReplaceXPath = strXPath.Substring(0, iAttributeIndex);
                    return true;
                }
            }
            //		<Device name="RecordingA" ppcPCM="" ppcLinear="/rec/ppc1">
            //     		<Button name="Rec" action="RecWorkflow_IND002_Recording_IN" onLED="" offLED="" type="rec" startMessage="210043" />
            //	    	<Button name="Stop" action="RecordingA_Stop_ST" blinkLED="" offLED="" type="stop" stopMessage="210038" />
            //	    </Device>
            else if (strXPath.Contains("[@group='") && strXPath.Contains("[@fixed='"))
            {
                string XPathForAttribute = strXPath;
                // Only reached when none of the four constant markers matched. The path is cut at
                // the first "/" after the group predicate, so that element and everything below it
                // is replaced as one unit. If no "/" follows, the full path is used.
                int Index = strXPath.IndexOf("/", strXPath.IndexOf("[@group="));
                if (Index != -1)
                {
                    XPathForAttribute = strXPath.Substring(0, Index);
                }
                if (IsSameNode(xmlDocRepo, xmlDocRepoLocal, XPathForAttribute) == isBool)
                {
                    strReplaceXPath = XPathForAttribute;
                    return true;
                }
            }
            else if (strXPath.Contains("Device[@name='"))
            {
                // Paths into a named Device element are compared and replaced as they stand, with
                // no trimming.
                if (IsSameNode(xmlDocRepo, xmlDocRepoLocal, strXPath) == isBool)
                {
                    strReplaceXPath = strXPath;
                    return true;
                }
            }
            else
            {
                // ApplicationStatus and LastDateTime paths are copied only when isTerminate is
                // true, with no IsSameNode check. At startup they fall through and may still match
                // the Protocol rule below, or return false.
                if (strXPath.Contains("ApplicationStatus"))
                {
                    //Startup

                    if (isTerminate == true)
                    {
                        strReplaceXPath = strXPath;
                        return true;
                    }
                }
                if (strXPath.Contains("LastDateTime"))
                {
                    //Terminate
                    if (isTerminate == true)
                    {
                        strReplaceXPath = strXPath;
                        return true;
                    }
                }

                // An IsSameNode exception on an e-mail Protocol path is caught and ignored. The
                // path is then not replaced and the method returns false.
                if (strXPath.Contains("/MailFtp/Email/Email/ProfileList/Profile") && strXPath.Contains("Protocol"))
                {
                    //Protocolノードが存在しない場合の対応
                    try
                    {
                        if (IsSameNode(xmlDocRepo, xmlDocRepoLocal, strXPath) == isBool)
                        {
                            strReplaceXPath = strXPath;
                            return true;
                        }
                    }
                    catch
                    {
                        //処理なし
                    }
                }
            }

            // Reached when no branch chose a path. The caller then leaves this difference to the
            // other merge steps.
            return false;
        }

        /// <summary>
        /// Startup direction: Prof is the destination and Repo the source. Because the documents
        /// are ref parameters, the caller receives the normalised and merged instances, which are
        /// not the objects passed in. Returns false as soon as any section merge fails, leaving
        /// Prof partly merged. bMerge reports whether Prof was changed.
        /// </summary>
        private bool MergeStartupProfile(ref XmlDocument xmlDocProf, ref XmlDocument xmlDocRepo, ref XmlDocument xmlDocRepoLocal, out bool bMerge)
        {
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameMergeStartupProfile, cstrInfoMethodStart);
            // bMerge stays false only when the method returns before the IdInformation swap, for
            // example when either IdInformation node is missing.
            bMerge = false;
            //Repositoryデータをロード
            OdProfileData odProfileDataProf = new OdProfileData(xmlDocProf);
            OdProfileData odProfileDataRepo = new OdProfileData(xmlDocRepo);
            OdProfileData odProfileDataRepoLocal = new OdProfileData(xmlDocRepoLocal);

            //初期値データを更新
            UpdateProfile(ref odProfileDataProf, odDefaultData);
            UpdateProfile(ref odProfileDataRepo,odDefaultData);
            UpdateProfile(ref odProfileDataRepoLocal, odDefaultData);

            // Write-back of the documents produced by OdProfileData after UpdateProfile applied
            // odDefaultData. Every later step works on these instances.
            xmlDocProf = odProfileDataProf.XML;
            xmlDocRepo = odProfileDataRepo.XML;
            xmlDocRepoLocal = odProfileDataRepoLocal.XML;

            //IdInformationを初期化してから
            XmlNode xmlNode_Prof_IdInformation = xmlDocProf.SelectSingleNode("/Profile/IdInformation");
            XmlNode xmlNode_Repo_IdInformation = xmlDocRepo.SelectSingleNode("/Profile/IdInformation");

            // Both documents must have /Profile/IdInformation; otherwise the method stops and
            // nothing is merged.
            if ((xmlNode_Prof_IdInformation == null) || (xmlNode_Repo_IdInformation == null)) { return false; }

            XmlNode xmlNode_Parent = xmlNode_Prof_IdInformation.ParentNode;

            //入れ変える
            xmlNode_Parent.ReplaceChild(xmlDocProf.ImportNode(xmlNode_Repo_IdInformation, true), xmlNode_Prof_IdInformation);
            // The IdInformation swap always counts as a change, so bMerge is true here even if the
            // documents turn out otherwise identical.
            bMerge = true;

            XmlComparer xmlComparer = new XmlComparer();
            // The comparison runs after the IdInformation swap, so differences in IdInformation
            // are not in arrXPath. A return value of 0 means no further merging is needed.
            if (xmlComparer.Compare(xmlDocRepo, xmlDocProf) != 0)
            {
                // The section merges below run in a fixed order before the generic replace loop.
                // The device merges receive arrXPath by ref and may change the list the loop then
                // iterates.
                bMerge = true;
                //Folder
                if (!MergeFolder(ref xmlDocProf, ref xmlDocRepo, ref xmlDocRepoLocal, false)) { return false; }

                //Email
                if (!MergeEmail(ref xmlDocProf, ref xmlDocRepo, ref xmlDocRepoLocal, false)) { return false; }

                //FTP send
                if (!MergeFtp(ref xmlDocProf, ref xmlDocRepo, ref xmlDocRepoLocal, false)) { return false; }

                //Merge ProDeviceInfo
                if (!MergeProDeviceInfo(ref xmlDocProf, ref xmlDocRepo, ref xmlDocRepoLocal, false, ref xmlComparer.arrXPath)) { return false; }

                //Merge SemiproDeviceInfo
                if (!MergeSemiproDeviceInfo(ref xmlDocProf, ref xmlDocRepo, ref xmlDocRepoLocal, false, ref xmlComparer.arrXPath)) { return false; }

                //Merge ConsumerDeviceInfo
                if (!MergeConsumerDeviceInfo(ref xmlDocProf, ref xmlDocRepo, ref xmlDocRepoLocal, false, ref xmlComparer.arrXPath)) { return false; }

                //Merge DocuRetriever
                if (!ReplaceDRDeviceInfo(ref xmlDocProf, ref xmlDocRepo, ref xmlDocRepoLocal, false, ref xmlComparer.arrXPath)) { return false; }

                string XPathReplace = string.Empty;
                // Each differing path is reset to empty before the test, so a path from an earlier
                // iteration is never reused when IsExcuteReplace declines.
                foreach (string strXPath in xmlComparer.arrXPath)
                {
                    XPathReplace = string.Empty;
                    if (IsExcuteReplace(ref xmlDocRepo, ref xmlDocRepoLocal, strXPath, ref XPathReplace, false))
                    {
                        XmlNode xmlNodeRepo = xmlDocRepo.SelectSingleNode(XPathReplace);
                        XmlNode xmlNodeProf = xmlDocProf.SelectSingleNode(XPathReplace);
                        // The path must resolve in both documents. A node present only in Repo is
                        // not added here; additions are left to the section merges and
                        // MergeListStructure.
                        if (xmlNodeRepo != null && xmlNodeProf != null)
                        {
                            XmlNode xmlNodeParent = xmlNodeProf.ParentNode;
                            if (xmlNodeParent != null)
                                xmlNodeParent.ReplaceChild(xmlDocProf.ImportNode(xmlNodeRepo, true), xmlNodeProf);
                        }
                    }
                }

                // List-structure merging runs last, after all single-node replacements.
                if (!MergeListStructure(ref xmlDocProf, ref xmlDocRepo, ref xmlDocRepoLocal, false)) { return false; }

            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameMergeStartupProfile, cstrInfoMethodEnd);
            return true;
        }
        /// <summary>
        /// Terminate direction: the same pipeline as MergeStartupProfile with roles swapped, so
        /// Repo is the destination updated from Prof. IdInformation is not exchanged here. bMerge
        /// becomes true only when Prof and Repo differ after normalisation.
        /// </summary>
        private bool MergeTerminateProfile(ref XmlDocument xmlDocProf, ref XmlDocument xmlDocRepo, ref XmlDocument xmlDocRepoLocal, out bool bMerge)
        {
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameMergeTerminateProfile, cstrInfoMethodStart);
            bMerge = false;
            //Repositoryデータをロード
            OdProfileData odProfileDataProf = new OdProfileData(xmlDocProf);
            OdProfileData odProfileDataRepo = new OdProfileData(xmlDocRepo);
            OdProfileData odProfileDataRepoLocal = new OdProfileData(xmlDocRepoLocal);

            //初期値データを更新
            UpdateProfile(ref odProfileDataProf, odDefaultData);
            UpdateProfile(ref odProfileDataRepo, odDefaultData);
            UpdateProfile(ref odProfileDataRepoLocal, odDefaultData);

            xmlDocProf = odProfileDataProf.XML;
            xmlDocRepo = odProfileDataRepo.XML;
            xmlDocRepoLocal = odProfileDataRepoLocal.XML;

            XmlComparer xmlComparer = new XmlComparer();
            if (xmlComparer.Compare(xmlDocProf, xmlDocRepo) != 0)
            {
                // Argument order is reversed on every call below (Repo first, Prof second) and
                // isTerminate is true. Inside the helpers, "Dst" therefore means Repo and "Src"
                // means Prof.
                bMerge = true;

                //Folder
                if (!MergeFolder(ref xmlDocRepo, ref xmlDocProf, ref xmlDocRepoLocal, true)) { return false; }

                //Email
                if (!MergeEmail(ref xmlDocRepo, ref xmlDocProf, ref xmlDocRepoLocal, true)) { return false; }

                //FTP send
                if (!MergeFtp(ref xmlDocRepo, ref xmlDocProf, ref xmlDocRepoLocal, true)) { return false; }

                //Merge ProDeviceInfo
                if (!MergeProDeviceInfo(ref xmlDocRepo, ref xmlDocProf, ref xmlDocRepoLocal, true, ref xmlComparer.arrXPath)) { return false; }

                //Merge SemiproDeviceInfo
                if (!MergeSemiproDeviceInfo(ref xmlDocRepo, ref xmlDocProf, ref xmlDocRepoLocal, true, ref xmlComparer.arrXPath)) { return false; }

                //Merge ConsumerDeviceInfo
                if (!MergeConsumerDeviceInfo(ref xmlDocRepo, ref xmlDocProf, ref xmlDocRepoLocal, true, ref xmlComparer.arrXPath)) { return false; }

                //Merge DocuRetriever
                if (!ReplaceDRDeviceInfo(ref xmlDocRepo, ref xmlDocProf, ref xmlDocRepoLocal, true, ref xmlComparer.arrXPath)) { return false; }

                string XPathReplace = string.Empty;
                foreach (string strXPath in xmlComparer.arrXPath)
                {
                    XPathReplace = string.Empty;
                    // IsExcuteReplace still compares Repo with RepoLocal, but with true as the
                    // expected result. Here Prof's node replaces Repo's only where IsSameNode
                    // reports Repo unchanged against RepoLocal.
                    if (IsExcuteReplace(ref xmlDocRepo, ref xmlDocRepoLocal, strXPath, ref XPathReplace, true))
                    {
                        XmlNode xmlNodeProf = xmlDocProf.SelectSingleNode(XPathReplace);
                        XmlNode xmlNodeRepo = xmlDocRepo.SelectSingleNode(XPathReplace);
                        if (xmlNodeProf != null && xmlNodeRepo != null)
                        {
                            XmlNode xmlNodeParent = xmlNodeRepo.ParentNode;
                            if (xmlNodeParent != null)
                                xmlNodeParent.ReplaceChild(xmlDocRepo.ImportNode(xmlNodeProf, true), xmlNodeRepo);
                        }
                    }
                }

                // Same final list-structure step as at startup, with destination Repo and source
                // Prof.
                if (!MergeListStructure(ref xmlDocRepo, ref xmlDocProf, ref xmlDocRepoLocal, true)) { return false; }
            }
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameMergeTerminateProfile, cstrInfoMethodEnd);
            return true;
        }

        /// <summary>
        /// Decides whether a node found only in the source is added to the destination. At startup
        /// both branches return true, so every missing item is added. At terminate it is added only
        /// if RepoLocal has no node at strXPath. For example, a folder Prof has and RepoLocal also
        /// has is not re-added to Repo.
        /// </summary>
        private bool IsExecuteAdd(ref XmlDocument xmlDocDst, ref XmlDocument xmlDocSrc, ref XmlDocument xmlDocRepoLocal, string strXPath, bool isTerminate)
        {

            XmlNode RepoLocalNode = xmlDocRepoLocal.SelectSingleNode(strXPath);
            if (isTerminate == false)
            {
                if (RepoLocalNode == null)
                    return true;
                return true;
            }
            else
            {
                if(RepoLocalNode == null)
                    return true;
            }
            return false;

        }

        /// <summary>
        /// Decides whether a destination node absent from the source is removed. At startup it is
        /// removed only if RepoLocal has a node at strXPath. At terminate RepoLocal must have it
        /// and IsSameNode(Dst, RepoLocal, strXPath) must be true as well.
        /// </summary>
        private bool IsExecuteErase(ref XmlDocument xmlDocDst, ref XmlDocument xmlDocSrc, ref XmlDocument xmlDocRepoLocal, string strXPath, bool isTerminate)
        {
            XmlNode RepoLocalNode = xmlDocRepoLocal.SelectSingleNode(strXPath);
            if (isTerminate == false)
            {
                if (RepoLocalNode != null)
                    return true;
            }
            else
            {
                if (RepoLocalNode != null && IsSameNode(xmlDocDst, xmlDocRepoLocal, strXPath))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Synchronises Folder elements with type &gt;= 1000 under both AuthorInformation and
        /// TranscriptionInformation. Folders are matched between destination and source by numeric
        /// type only; parent is ignored for matching. The method adds folders missing from the
        /// destination, then removes destination folders missing from the source. Each add or
        /// remove passes through IsExecuteAdd or IsExecuteErase. Example: source types {1000, 1001}
        /// and destination types {1000, 1002} give a candidate add of 1001 and a candidate removal
        /// of 1002.
        /// </summary>
        private bool MergeFolder(ref XmlDocument xmlDocDst, ref XmlDocument xmlDocSrc, ref XmlDocument xmlDocRepoLocal, bool isTerminate)
        {
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameMergeFolder, cstrInfoMethodStart);
            // The >= comparison in the XPath is numeric, so a type of 999 is excluded and 1000 is
            // included.
            string XPath_Author = "/Profile/AuthorInformation/FolderDesign/FolderList/Folder[@type>='1000']";
            string XPath_Trans = "/Profile/TranscriptionInformation/FolderDesign/FolderList/Folder[@type>='1000']";

            XmlNodeList xmlNodeList_Dst_Author = xmlDocDst.SelectNodes(XPath_Author);
            XmlNodeList xmlNodeList_Dst_Trans = xmlDocDst.SelectNodes(XPath_Trans);

            XmlNodeList xmlNodeList_Src_Author = xmlDocSrc.SelectNodes(XPath_Author);
            XmlNodeList xmlNodeList_Src_Trans = xmlDocSrc.SelectNodes(XPath_Trans);

            // Only a failed selection stops here; empty lists are valid and simply skip the loops
            // below.
            if ((xmlNodeList_Dst_Author == null) || (xmlNodeList_Dst_Trans == null) || (xmlNodeList_Src_Author == null) || (xmlNodeList_Src_Trans == null))
            {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameMergeFolder, cstrErrorFailedSelectNodes);
                return false;
            }

            //----------- Author Folder -----------
            string XPathExecuteSrc = "/Profile/AuthorInformation/FolderDesign/FolderList/Folder[@parent='{0}'][@type='{1}']";

            foreach (XmlNode xmlNodeSrc in xmlNodeList_Src_Author)
            {
                XmlAttributeCollection attributeCollection = xmlNodeSrc.Attributes;

                UInt32 SrcType;
                // A type or parent that is not a valid unsigned integer aborts the whole merge
                // with false. Any folders already added stay in the destination.
                if (!UInt32.TryParse(attributeCollection["type"].Value, out SrcType)) { return false; }

                UInt32 SrcParent;
                if (!UInt32.TryParse(attributeCollection["parent"].Value, out SrcParent)) { return false; }

                bool Exist = false;
                // Linear search of the destination list for the same type. Cost is source count ×
                // destination count per section.
                foreach (XmlNode xmlNodeDst in xmlNodeList_Dst_Author)
                {
                    XmlAttributeCollection attributeCollectionDst = xmlNodeDst.Attributes;
                    UInt32 DstType;
                    if (!UInt32.TryParse(attributeCollectionDst["type"].Value, out DstType)) { return false; }

                    if (SrcType == DstType)
                    {
                        Exist = true;
                        break;
                    }
                }

                if (!Exist)
                {
                    // The probe XPath for RepoLocal uses the source folder's parent and type. A
                    // folder with the same type under another parent in RepoLocal does not match.
                    string strXPathAdd = string.Format(XPathExecuteSrc, SrcParent, SrcType);
                    //Terminateは条件に入らない
                    if (IsExecuteAdd(ref xmlDocDst, ref xmlDocSrc, ref xmlDocRepoLocal, strXPathAdd, isTerminate))
                    {
                        XmlNode xmlNodeParent_Author = xmlDocDst.SelectSingleNode("/Profile/AuthorInformation/FolderDesign/FolderList");
                        if (xmlNodeParent_Author == null) return false;

                        XmlDocument xmlDocParent = xmlNodeParent_Author.OwnerDocument;
                        // A fresh element is built in the destination's document rather than
                        // importing the node. Only parent and type are carried over as attributes,
                        // and the source's inner XML is copied as text.
                        XmlElement xmlElementChild = xmlDocParent.CreateElement("Folder");
                        xmlElementChild.SetAttribute("parent", SrcParent.ToString());
                        xmlElementChild.SetAttribute("type", SrcType.ToString());
                        xmlElementChild.InnerXml = xmlNodeSrc.InnerXml;

                        xmlNodeParent_Author.AppendChild(xmlElementChild);
                    }
                }
            }

            //----------- Transcription Folder -----------
            XPathExecuteSrc = "/Profile/TranscriptionInformation/FolderDesign/FolderList/Folder[@parent='{0}'][@type='{1}']";

            foreach (XmlNode xmlNodeSrc in xmlNodeList_Src_Trans)
            {
                XmlAttributeCollection attributeCollection = xmlNodeSrc.Attributes;

                UInt32 SrcType;
                if (!UInt32.TryParse(attributeCollection["type"].Value, out SrcType)) { return false; }

                UInt32 SrcParent;
                if (!UInt32.TryParse(attributeCollection["parent"].Value, out SrcParent)) { return false; }

                bool Exist = false;
                foreach (XmlNode xmlNodeDst in xmlNodeList_Dst_Trans)
                {
                    XmlAttributeCollection attributeCollectionDst = xmlNodeDst.Attributes;
                    UInt32 DstType;
                    if (!UInt32.TryParse(attributeCollectionDst["type"].Value, out DstType)) { return false; }

                    if (SrcType == DstType)
                    {
                        Exist = true;
                        break;
                    }
                }

                if (!Exist)
                {
                    string strXPathAdd = string.Format(XPathExecuteSrc, SrcParent, SrcType);
                    //ｔerminateプロファイルでRepositoryLocalになくRepositoryとリアルタイムに違う場合はAdd不可
                    if (IsExecuteAdd(ref xmlDocDst, ref xmlDocSrc, ref xmlDocRepoLocal, strXPathAdd, isTerminate))
                    {
                        XmlNode xmlNodeParent_Trans = xmlDocDst.SelectSingleNode("/Profile/TranscriptionInformation/FolderDesign/FolderList");
                        if (xmlNodeParent_Trans == null) return false;

                        XmlDocument xmlDocParent = xmlNodeParent_Trans.OwnerDocument;
                        XmlElement xmlElementChild = xmlDocParent.CreateElement("Folder");
                        xmlElementChild.SetAttribute("parent", SrcParent.ToString());
                        xmlElementChild.SetAttribute("type", SrcType.ToString());
                        xmlElementChild.InnerXml = xmlNodeSrc.InnerXml;

                        xmlNodeParent_Trans.AppendChild(xmlElementChild);
                    }
                }
            }



            //----------- Author Folder -----------
            XPathExecuteSrc = "/Profile/AuthorInformation/FolderDesign/FolderList/Folder[@parent='{0}'][@type='{1}']";

            // The destination list is copied to a List first because nodes are removed inside the
            // loop.
            foreach (XmlNode xmlNodeDst in xmlNodeList_Dst_Author.Cast<XmlNode>().ToList())
            {
                XmlAttributeCollection attributeCollection = xmlNodeDst.Attributes;

                UInt32 SrcType;
                if (!UInt32.TryParse(attributeCollection["type"].Value, out SrcType)) { return false; }

                UInt32 SrcParent;
                if (!UInt32.TryParse(attributeCollection["parent"].Value, out SrcParent)) { return false; }

                // This is the reverse check: the destination folder is kept if any source folder
                // has the same type. Despite the Src/Dst names, both values here come from the
                // destination node.
                bool Exist = false;
                foreach (XmlNode xmlNodeSrc in xmlNodeList_Src_Author)
                {
                    XmlAttributeCollection attributeCollectionDst = xmlNodeSrc.Attributes;
                    UInt32 DstType;
                    if (!UInt32.TryParse(attributeCollectionDst["type"].Value, out DstType)) { return false; }

                    if (SrcType == DstType)
                    {
                        Exist = true;
                        break;
                    }
                }

                if (!Exist)
                {
                    string strXPathErase = string.Format(XPathExecuteSrc, SrcParent, SrcType);

                    //終了時、Repositoryと開始時のRepositoryが違った場合は削除しない
                    if (IsExecuteErase(ref xmlDocDst, ref xmlDocSrc, ref xmlDocRepoLocal, strXPathErase, isTerminate))
                    {
                        // The RepoLocal probe uses the destination folder's own parent and type.
                        xmlNodeDst.ParentNode.RemoveChild(xmlNodeDst);
                    }
                }

            }

            //----------- Transcription Folder -----------
            XPathExecuteSrc = "/Profile/TranscriptionInformation/FolderDesign/FolderList/Folder[@parent='{0}'][@type='{1}']";

            foreach (XmlNode xmlNodeDst in xmlNodeList_Dst_Trans.Cast<XmlNode>().ToList())
            {
                XmlAttributeCollection attributeCollection = xmlNodeDst.Attributes;

                UInt32 SrcType;
                if (!UInt32.TryParse(attributeCollection["type"].Value, out SrcType)) { return false; }

                UInt32 SrcParent;
                if (!UInt32.TryParse(attributeCollection["parent"].Value, out SrcParent)) { return false; }

                bool Exist = false;
                foreach (XmlNode xmlNodeSrc in xmlNodeList_Src_Trans)
                {
                    XmlAttributeCollection attributeCollectionDst = xmlNodeSrc.Attributes;
                    UInt32 DstType;
                    if (!UInt32.TryParse(attributeCollectionDst["type"].Value, out DstType)) { return false; }

                    if (SrcType == DstType)
                    {
                        Exist = true;
                        break;
                    }
                }

                if (!Exist)
                {
                    string strXPathEraseDst = string.Format(XPathExecuteSrc, SrcParent, SrcType);

                    //終了時、Repositoryと開始時のRepositoryが違った場合は削除しない
                    if (IsExecuteErase(ref xmlDocDst, ref xmlDocSrc, ref xmlDocRepoLocal, strXPathEraseDst, isTerminate))
                    {
                        xmlNodeDst.ParentNode.RemoveChild(xmlNodeDst);
                    }
                }

            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameMergeFolder, cstrInfoMethodEnd);
            return true;

        }

        /// <summary>
        /// Synchronises e-mail Profile entries by their id attribute under Author and
        /// Transcription. It adds missing entries, removes surplus ones, and then fixes which
        /// single entry carries default="1". As wired by the two callers, the lock and default-id
        /// helpers read the Repo document in both directions. The DmTm helper reads Prof. All of
        /// these values are captured before any add or remove. A Profile without an id aborts the
        /// method with false.
        /// </summary>
        private bool MergeEmail(ref XmlDocument xmlDocDst, ref XmlDocument xmlDocSrc, ref XmlDocument xmlDocRepoLocal, bool isTerminate)
        {
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameMergeEmail, cstrInfoMethodStart);
            string XPath_Author = "/Profile/AuthorInformation/MailFtp/Email/Email/ProfileList/Profile";
            string XPath_Trans = "/Profile/TranscriptionInformation/MailFtp/Email/Email/ProfileList/Profile";

            XmlNodeList xmlNodeList_Dst_Author = xmlDocDst.SelectNodes(XPath_Author);
            XmlNodeList xmlNodeList_Dst_Trans = xmlDocDst.SelectNodes(XPath_Trans);

            XmlNodeList xmlNodeList_Src_Author = xmlDocSrc.SelectNodes(XPath_Author);
            XmlNodeList xmlNodeList_Src_Trans = xmlDocSrc.SelectNodes(XPath_Trans);

            XmlNodeList xmlNodeList_RepoLocal_Author = xmlDocRepoLocal.SelectNodes(XPath_Author);
            XmlNodeList xmlNodeList_RepoLocal_Trans = xmlDocRepoLocal.SelectNodes(XPath_Trans);

            if ((xmlNodeList_Dst_Author == null) || (xmlNodeList_Dst_Trans == null)
                || (xmlNodeList_Src_Author == null) || (xmlNodeList_Src_Trans == null)
                || (xmlNodeList_RepoLocal_Author == null) || (xmlNodeList_RepoLocal_Trans == null))
            {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameMergeEmail, cstrErrorFailedSelectNodes);
                return false;
            }

            //ワークフロー関連Option：受信を受けて自動作成
            bool bLocked_Author = IsAuthorReceivedDocumentLocked(ref xmlDocDst, ref xmlDocSrc, isTerminate);
            // Lock state of the Receive element is taken before merging. When locked, the
            // repository's default id wins regardless of RepoLocal.
            bool bLocked_Trans = IsTranscriptionReceivedDictationLocked(ref xmlDocDst, ref xmlDocSrc, isTerminate);

            // Three candidates per section: the repository default, the DmTm default and the
            // RepoLocal default. Each is the id of the first entry with default="1", or empty if
            // none.
            string strSerachdefultId_Author = SerachEmailDefaultIdRepository(ref xmlNodeList_Dst_Author, ref xmlNodeList_Src_Author, isTerminate);
            string strSerachdefultId_DmTm_Author = SerachEmailDefaultIdDmTm(ref xmlNodeList_Dst_Author, ref xmlNodeList_Src_Author, isTerminate);
            string strSearchdefultId_RepoLocal_Author = searchDefaultId(xmlNodeList_RepoLocal_Author);

            string strSerachdefultId_Trans = SerachEmailDefaultIdRepository(ref xmlNodeList_Dst_Trans, ref xmlNodeList_Src_Trans, isTerminate);
            string strSerachdefultId_DmTm_Trans = SerachEmailDefaultIdDmTm(ref xmlNodeList_Dst_Trans, ref xmlNodeList_Src_Trans, isTerminate);
            string strSearchdefultId_RepoLocal_Trans = searchDefaultId(xmlNodeList_RepoLocal_Trans);

            //----------- Author Email Profile -----------
            string XPath_EmailProfilelist_Author = "/Profile/AuthorInformation/MailFtp/Email/Email/ProfileList";
            string XpathProfile = "/Profile/AuthorInformation/MailFtp/Email/Email/ProfileList/Profile[@id='{0}']";

            // Author additions: for each source entry, look for the same id string in the
            // destination.
            foreach (XmlNode xmlNodeProfileSrc in xmlNodeList_Src_Author)
            {

                XmlAttribute attributeId = xmlNodeProfileSrc.Attributes["id"];
                if (attributeId == null) return false;

                string strIdSrc = attributeId.Value;

                bool Exist = false;
                foreach (XmlNode xmlNodeProfileDst in xmlNodeList_Dst_Author)
                {
                    XmlAttribute attributeIdDst = xmlNodeProfileDst.Attributes["id"];
                    if (attributeIdDst == null) return false;

                    string strIdDst = attributeIdDst.Value;
                    // Ids are compared as exact strings, so "01" and "1" are different profiles.
                    if (strIdSrc.CompareTo(strIdDst) == 0)
                    {
                        Exist = true;
                        break;
                    }
                }

                if (!Exist)
                {
                    string strPath = string.Format(XpathProfile, strIdSrc);
                    // At terminate an entry is added to Repo only when RepoLocal lacks that id.
                    if (IsExecuteAdd(ref xmlDocDst, ref xmlDocSrc, ref xmlDocRepoLocal, strPath, isTerminate))
                    {

                        XmlNode xmlNodeParent_Dst = xmlDocDst.SelectSingleNode(XPath_EmailProfilelist_Author);
                        if (xmlNodeParent_Dst == null) return false;
                        XmlDocument xmlDocParent = xmlNodeParent_Dst.OwnerDocument;

                        //Serverのドキュメントはある
                        XmlElement xmlEmailProfileClild = xmlDocParent.CreateElement("Profile");

                        // Both default and id must be present on the source entry or the method
                        // returns false. The new element gets just these two attributes plus the
                        // copied inner XML.
                        XmlAttribute attributeDefault = xmlNodeProfileSrc.Attributes["default"];
                        if (attributeDefault == null) return false;
                        xmlEmailProfileClild.SetAttribute("default", attributeDefault.Value);

                        attributeId = xmlNodeProfileSrc.Attributes["id"];
                        if (attributeId == null) return false;
                        xmlEmailProfileClild.SetAttribute("id", attributeId.Value);

                        // InnerXml is copied as a string, so the source's children are re-parsed
                        // into the destination's document.
                        xmlEmailProfileClild.InnerXml = xmlNodeProfileSrc.InnerXml;

                        xmlNodeParent_Dst.AppendChild(xmlEmailProfileClild);
                    }
                }
            }

            //----------- Transcription Email Profile -----------
            XPath_EmailProfilelist_Author = "/Profile/TranscriptionInformation/MailFtp/Email/Email/ProfileList";
            XpathProfile = "/Profile/TranscriptionInformation/MailFtp/Email/Email/ProfileList/Profile[@id='{0}']";

            foreach (XmlNode xmlNodeProfileSrc in xmlNodeList_Src_Trans)
            {
                XmlAttribute attributeId = xmlNodeProfileSrc.Attributes["id"];
                if (attributeId == null) return false;

                string strIdSrc = attributeId.Value;

                bool Exist = false;
                foreach (XmlNode xmlNodeProfileDst in xmlNodeList_Dst_Trans)
                {
                    XmlAttribute attributeIdDst = xmlNodeProfileDst.Attributes["id"];
                    if (attributeIdDst == null) return false;

                    string strIdDst = attributeIdDst.Value;
                    if (strIdSrc.CompareTo(strIdDst) == 0)
                    {
                        Exist = true;
                        break;
                    }
                }

                if (!Exist)
                {
                    string strPath = string.Format(XpathProfile, strIdSrc);
                    if (IsExecuteAdd(ref xmlDocDst, ref xmlDocSrc, ref xmlDocRepoLocal, strPath, isTerminate))
                    {

                        XmlNode xmlNodeParent_Dst = xmlDocDst.SelectSingleNode(XPath_EmailProfilelist_Author);
                        if (xmlNodeParent_Dst == null) return false;
                        XmlDocument xmlDocParent = xmlNodeParent_Dst.OwnerDocument;

                        //Serverのドキュメントはある
                        XmlElement xmlEmailProfileClild = xmlDocParent.CreateElement("Profile");

                        XmlAttribute attributeDefault = xmlNodeProfileSrc.Attributes["default"];
                        if (attributeDefault == null) return false;
                        xmlEmailProfileClild.SetAttribute("default", attributeDefault.Value);

                        attributeId = xmlNodeProfileSrc.Attributes["id"];
                        if (attributeId == null) return false;
                        xmlEmailProfileClild.SetAttribute("id", attributeId.Value);

                        xmlEmailProfileClild.InnerXml = xmlNodeProfileSrc.InnerXml;

                        xmlNodeParent_Dst.AppendChild(xmlEmailProfileClild);
                    }
                }
            }

            //----------- Author Email Profile -----------
            XpathProfile = "/Profile/AuthorInformation/MailFtp/Email/Email/ProfileList/Profile[@id='{0}']";

            // Author removals: a destination entry whose id no source entry has is removed if
            // IsExecuteErase agrees.
            foreach (XmlNode xmlNodeProfileDst in xmlNodeList_Dst_Author)
            {
                XmlAttribute attributeId = xmlNodeProfileDst.Attributes["id"];
                if (attributeId == null) return false;

                string strIdDst = attributeId.Value;

                bool Exist = false;
                foreach (XmlNode xmlNodeProfileSrc in xmlNodeList_Src_Author)
                {
                    XmlAttribute attributeIdSrc = xmlNodeProfileSrc.Attributes["id"];
                    if (attributeIdSrc == null) return false;

                    string strIdSrc = attributeIdSrc.Value;
                    if (strIdDst.CompareTo(strIdSrc) == 0)
                    {
                        Exist = true;
                        break;
                    }
                }

                if (!Exist)
                {
                    string strPath = string.Format(XpathProfile, strIdDst);
                    if (IsExecuteErase(ref xmlDocDst, ref xmlDocSrc, ref xmlDocRepoLocal, strPath, isTerminate))
                    {
                        xmlNodeProfileDst.ParentNode.RemoveChild(xmlNodeProfileDst);
                    }

                }
            }

            //削除で消すと誤動作になるので再取得
            xmlNodeList_Dst_Author = xmlDocDst.SelectNodes(XPath_Author);

            string strSetDefaulttId_Author = string.Empty;
            // The repository default is used when locked or when it differs from RepoLocal's
            // default. Example: RepoLocal default "2", repository default "3" gives "3". When both
            // are "2" and the setting is not locked, the DmTm default is used instead.
            if (bLocked_Author || strSerachdefultId_Author.CompareTo(strSearchdefultId_RepoLocal_Author) != 0)
            {
                strSetDefaulttId_Author = strSerachdefultId_Author;
            }
            else
            {
                strSetDefaulttId_Author = strSerachdefultId_DmTm_Author;
            }

            //変更してなかったらDM/TMのデフォルトアドレスに変更
            if (ChangeEmailDefaultId(ref xmlNodeList_Dst_Author, strSetDefaulttId_Author) == false)
            {
                // If the chosen id matches no remaining entry, the other candidate is tried.
                // Example: chosen "3" was removed above, so the DmTm id, say "5", is applied. An
                // empty chosen id counts as success, so no fallback is tried in that case.
                ChangeEmailDefaultId(ref xmlNodeList_Dst_Author, strSetDefaulttId_Author == strSerachdefultId_Author ? strSerachdefultId_DmTm_Author : strSerachdefultId_Author);
            }

            //----------- Transcription Email Profile -----------
            XpathProfile = "/Profile/TranscriptionInformation/MailFtp/Email/Email/ProfileList/Profile[@id='{0}']";

            // Transcription removals follow the same rules as the Author section above.
            foreach (XmlNode xmlNodeProfileDst in xmlNodeList_Dst_Trans)
            {
                XmlAttribute attributeId = xmlNodeProfileDst.Attributes["id"];
                if (attributeId == null) return false;

                string strIdDst = attributeId.Value;

                bool Exist = false;
                foreach (XmlNode xmlNodeProfileSrc in xmlNodeList_Src_Trans)
                {
                    XmlAttribute attributeIdSrc = xmlNodeProfileSrc.Attributes["id"];
                    if (attributeIdSrc == null) return false;

                    string strIdSrc = attributeIdSrc.Value;
                    if (strIdDst.CompareTo(strIdSrc) == 0)
                    {
                        Exist = true;
                        break;
                    }
                }

                if (!Exist)
                {
                    string strPath = string.Format(XpathProfile, strIdDst);
                    if (IsExecuteErase(ref xmlDocDst, ref xmlDocSrc, ref xmlDocRepoLocal, strPath, isTerminate))
                    {
                        xmlNodeProfileDst.ParentNode.RemoveChild(xmlNodeProfileDst);
                    }

                }
            }

            //削除で消すと誤動作になるので再取得
            xmlNodeList_Dst_Trans = xmlDocDst.SelectNodes(XPath_Trans);

            string strSetDefaulttId_Trans = string.Empty;
            // Same default-id rule as for Author, using the Transcription candidates.
            if (bLocked_Trans || strSerachdefultId_Trans.CompareTo(strSearchdefultId_RepoLocal_Trans) != 0)
            {
                strSetDefaulttId_Trans = strSerachdefultId_Trans;
            }
            else
            {
                strSetDefaulttId_Trans = strSerachdefultId_DmTm_Trans;
            }

            //変更してなかったらDM/TMのデフォルトアドレスに変更
            if (ChangeEmailDefaultId(ref xmlNodeList_Dst_Trans, strSetDefaulttId_Trans) == false)
            {
                // Fallback to the other Transcription candidate when the first one matched no
                // entry.
                ChangeEmailDefaultId(ref xmlNodeList_Dst_Trans, strSetDefaulttId_Trans == strSerachdefultId_Trans ? strSerachdefultId_DmTm_Trans : strSerachdefultId_Trans);
            }
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameMergeEmail, cstrInfoMethodEnd);
            return true;
        }

        /// <summary>
        /// Returns the id of the first entry whose default is exactly "1". Later entries with "1"
        /// are ignored. The result is empty when no entry has "1" or the list is empty.
        /// </summary>
        private string searchDefaultId(XmlNodeList xmlNodeEmail)
        {
            //各defaultを探しdefaultの「"1"を指定する

            //mergeしたProfileの場所を変更する
            foreach (XmlNode xmlNode in xmlNodeEmail)
            {
                if (xmlNode.Attributes["default"].Value == "1")
                {
                    return xmlNode.Attributes["id"].Value;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Makes defaultId the only default in the list: the first entry with that id gets "1" and
        /// every other entry gets "0". Entries lacking id or default are left untouched. Example:
        /// ids 1, 2, 3 with defaultId "2" give 0, 1, 0 and true. With defaultId "9" all become 0
        /// and the result is false.
        /// </summary>
        private bool ChangeEmailDefaultId(ref XmlNodeList xmlNodeEmail, string defaultId)
        {
            bool IsChange = false;

            if (xmlNodeEmail == null)
            {
                return false;
            }

            foreach (XmlNode xmlNode in xmlNodeEmail)
            {
                XmlAttribute xmlAttrId = xmlNode.Attributes["id"];
                XmlAttribute xmlAttrDefaultId = xmlNode.Attributes["default"];

                if (xmlAttrId != null && xmlAttrDefaultId != null)
                {
                    if (xmlAttrId.Value.CompareTo(defaultId) == 0)
                    {
                        // If the same id appears twice, only the first occurrence becomes "1", so
                        // at most one default exists afterwards.
                        if (IsChange == false)
                        {
                            xmlAttrDefaultId.Value = "1";
                            IsChange = true;
                        }
                        else
                        {
                            xmlAttrDefaultId.Value = "0";
                        }
                    }
                    else
                    {
                        xmlAttrDefaultId.Value = "0";
                    }
                }
            }

            // An empty or null defaultId is reported as success even though no entry was set to
            // "1". This stops MergeEmail from trying its fallback candidate.
            if (string.IsNullOrEmpty(defaultId))
            {
                IsChange = true;
            }

            return IsChange;
        }

        /// <summary>
        /// Returns the default id from the source list at startup and from the destination list at
        /// terminate. With the argument order used by both merge directions, that is always the
        /// Repo document's list.
        /// </summary>
        private string SerachEmailDefaultIdRepository(ref XmlNodeList xmlNodeDst, ref XmlNodeList xmlNodeSrc, bool isTerminate)
        {
            if (isTerminate == false)
            {
                return searchDefaultId(xmlNodeSrc);
            }
            else
            {
                return searchDefaultId(xmlNodeDst);
            }
        }

        /// <summary>
        /// Mirror of SerachEmailDefaultIdRepository: destination at startup and source at
        /// terminate, which is always the Prof document's list.
        /// </summary>
        private string SerachEmailDefaultIdDmTm(ref XmlNodeList xmlNodeDst, ref XmlNodeList xmlNodeSrc, bool isTerminate)
        {
            if (isTerminate == false)
            {
                return searchDefaultId(xmlNodeDst);
            }
            else
            {
                return searchDefaultId(xmlNodeSrc);
            }
        }
        //Fixed属性を含んでいる
        private bool IsLockedXmlNode(XmlNode xNode)
        {
            // A node counts as locked when group or fixed is present and non-empty. A null node,
            // or attributes with empty values, give false.
            if (xNode == null)
            {
                return false;
            }

            XmlAttribute xNodeAttributeGroup = xNode.Attributes["group"];
            XmlAttribute xNodeAttributeFixed = xNode.Attributes["fixed"];

            string xNodevalGroup = xNodeAttributeGroup != null ? xNodeAttributeGroup.Value : string.Empty;
            string xNodevalFixed = xNodeAttributeFixed != null ? xNodeAttributeFixed.Value : string.Empty;

            if (!string.IsNullOrEmpty(xNodevalGroup) || !string.IsNullOrEmpty(xNodevalFixed))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same lock test as IsLockedXmlNode, but the node is located by XPath in xmlDoc. An empty
        /// path, a path matching nothing, or any exception during selection gives false.
        /// </summary>
        private bool IsLockedProfileNode(ref XmlDocument xmlDoc, string xPath)
        {
            if (string.IsNullOrEmpty(xPath))
            {
                return false;
            }
            // A malformed XPath raises an exception from SelectSingleNode; it is turned into "not
            // locked" here rather than aborting the merge.
            try
            {
                XmlNode xNode = xmlDoc.SelectSingleNode(xPath);
                if (xNode == null)
                {
                    return false;
                }
                XmlAttribute xNodeAttributeGroup = xNode.Attributes["group"];
                XmlAttribute xNodeAttributeFixed = xNode.Attributes["fixed"];

                string xNodevalGroup = xNodeAttributeGroup == null ? string.Empty : xNodeAttributeGroup.Value;
                string xNodevalFixed = xNodeAttributeFixed == null ? string.Empty : xNodeAttributeFixed.Value;

                if (!string.IsNullOrEmpty(xNodevalGroup) || !string.IsNullOrEmpty(xNodevalFixed))
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// Checks the Author ReceivedDocument lock in the source at startup and in the destination
        /// at terminate. Given the callers' argument order, both cases read the Repo document.
        /// </summary>
        private bool IsAuthorReceivedDocumentLocked(ref XmlDocument xmlDocDst, ref XmlDocument xmlDocSrc, bool isTerminate)
        {
            string xpath = @"/Profile/AuthorInformation/Workflow/Receive/ReceivedDocument";
            if (!isTerminate)
            {
                return IsLockedProfileNode(ref xmlDocSrc, xpath);
            }
            else
            {
                return IsLockedProfileNode(ref xmlDocDst, xpath);
            }
        }

        /// <summary>
        /// Transcription counterpart of IsAuthorReceivedDocumentLocked, reading ReceivedDictation;
        /// again this is the Repo document in both directions.
        /// </summary>
        private bool IsTranscriptionReceivedDictationLocked(ref XmlDocument xmlDocDst, ref XmlDocument xmlDocSrc, bool isTerminate)
        {
            string xpath = @"/Profile/TranscriptionInformation/Workflow/Receive/ReceivedDictation";
            if (!isTerminate)
            {
                return IsLockedProfileNode(ref xmlDocSrc, xpath);
            }
            else
            {
                return IsLockedProfileNode(ref xmlDocDst, xpath);
            }
        }
        #endregion

    }
}

/*
 * Merges selected per-device list nodes between three profile XML documents: a destination, a
 * source and a local repository copy. It also upgrades profile and preference documents step by
 * step by version, and chooses, loads and falls back between configuration files. Each merge
 * method first removes its XPath from the diff list and then adds the "/Profile" root. The merge
 * methods change documents only when isTerminate is true, except ReplaceDRNode, which copies in
 * the opposite direction when it is false. ApplyConfigFile picks a profile according to the system
 * management type, loads it through LoadUserProfile and then fixes the language and identifier
 * data. LoadUserProfile falls back from the main file to the backup and then to the default, and
 * records the outcome through SetUserProfileStatus.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using OptionXML;
using DSS.DSSLogger;

namespace OptionManagement
{
    /// <summary>
    /// Class implementing IOptionManager.
    /// </summary>
    public partial class OptionManager : IOptionManager
    {
        #region Method
        /// <summary>
        /// AlarmSettingListをマージする
        /// </summary>
        /// <param name="xmlDocDst"></param>
        /// <param name="xmlDocSrc"></param>
        /// <param name="xmlDocRepoLocal"></param>
        /// <param name="isTerminate"></param>
        /// <param name="arrDiff"></param>
        /// <returns></returns>
        private bool MergeConsumerDeviceAlarmSettingList(ref XmlDocument xmlDocDst, ref XmlDocument xmlDocSrc, ref XmlDocument xmlDocRepoLocal, bool isTerminate, ref ArrayList arrDiff)
        {
            // The device list has a single name, so the loop body runs once. Adding names would
            // apply the same alarm-list merge to those devices, using the same XPath shape.
            string[] deviceNameList = new string[] { "DS-50/40/30" };
            foreach (string deviceName in deviceNameList)
            {
                // The XPath is built without the "/Profile" root because that is the form stored
                // in arrDiff. Removing it has to happen before the prefix is added below.
                string strAlarmSettingListXPath = string.Format(@"/AuthorInformation/Device/DeviceList/Device[@name='{0}']/ElementList/Element[@type='4'][@id='3']/AlarmSettingList", deviceName);
                // arrDiff is passed by ref, so the caller's diff list loses this entry even when
                // the nodes below are missing or isTerminate is false.
                this.RemoveXPathFromDiffList(strAlarmSettingListXPath, ref arrDiff);

                // xmlDocに付随している先頭部分を付与
                strAlarmSettingListXPath = "/Profile" + strAlarmSettingListXPath;

                // 対象のXmlNodeを取得
                XmlNode objXmlNodeDst = xmlDocDst.SelectSingleNode(strAlarmSettingListXPath);
                // The same absolute path is looked up in all three documents. The merge goes ahead
                // only if the list node exists in each of them.
                XmlNode objXmlNodeSrc = xmlDocSrc.SelectSingleNode(strAlarmSettingListXPath);
                XmlNode objXmlNodeRepoLocal = xmlDocRepoLocal.SelectSingleNode(strAlarmSettingListXPath);
                // If any of the three list nodes is missing, this device is skipped silently. The
                // method still reports success.
                if (null != objXmlNodeDst && null != objXmlNodeSrc && null != objXmlNodeRepoLocal)
                {
                    // 子要素Listを取得
                    XmlNodeList objXmlNodeListDst = objXmlNodeDst.SelectNodes("AlarmSetting");
                    XmlNodeList objXmlNodeListSrc = objXmlNodeSrc.SelectNodes("AlarmSetting");
                    XmlNodeList objXmlNodeListRepoLocal = objXmlNodeRepoLocal.SelectNodes("AlarmSetting");
                    if (null != objXmlNodeListDst && null != objXmlNodeListSrc && null != objXmlNodeListRepoLocal)
                    {
                        // nMin is the smallest entry count of the three lists. For example, with 5
                        // entries in Dst, 3 in Src and 4 in RepoLocal, nMin is 3, so only @no 1 to
                        // 3 are visited.
                        int nMin = objXmlNodeListDst.Count;
                        nMin = Math.Min(nMin, objXmlNodeListSrc.Count);
                        nMin = Math.Min(nMin, objXmlNodeListRepoLocal.Count);
                        // When isTerminate is false, nothing in the documents changes, but the
                        // diff entry has already been removed above.
                        if (true == isTerminate)
                        {
                            // サーバーで順番が変わっていても、@noの値を一致としてチェックすることで
                            // どのプロパティに設定した値か識別する。
                            // @noは1始まりのため、ループカウンタに1のを足す事で@noと一致させる。
                            for (int i = 0; i < nMin; i++)
                            {
                                // For i = 0 this appends "/AlarmSetting[@no='1']". Entries are
                                // matched by their @no attribute, not by their position under the
                                // list.
                                string strAlarmsettingXPath = strAlarmSettingListXPath + string.Format(@"/AlarmSetting[@no='{0}']", i + 1);

                                // Both lookups start at the document root. If several entries
                                // share the same @no, only the first match in each document is
                                // used.
                                XmlNode objXmlNodeSrcItemData = xmlDocSrc.SelectSingleNode(strAlarmsettingXPath);
                                XmlNode objXmlNodeDstItemData = xmlDocDst.SelectSingleNode(strAlarmsettingXPath);
                                // An @no value that is missing from either document leaves that
                                // entry unchanged. The repo-local list is only used for the count
                                // limit, not for comparing values.
                                if (null != objXmlNodeSrcItemData && null != objXmlNodeDstItemData)
                                {
                                    XmlNode objParent = objXmlNodeDstItemData.ParentNode;
                                    if (null != objParent)
                                    {
                                        // ImportNode with deep = true copies the source entry and
                                        // its subtree into xmlDocDst, because a node owned by
                                        // another document cannot be inserted directly.
                                        // ReplaceChild keeps the old entry's position among its
                                        // siblings.
                                        objParent.ReplaceChild(xmlDocDst.ImportNode(objXmlNodeSrcItemData, true), objXmlNodeDstItemData);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The result is true in every path, including when the nodes are missing, so callers
            // cannot detect a skipped merge from it.
            return true;
        }
        /// <summary>
        /// TimerRecordingSettingListをマージする
        /// </summary>
        /// <param name="xmlDocDst"></param>
        /// <param name="xmlDocSrc"></param>
        /// <param name="xmlDocRepoLocal"></param>
        /// <param name="isTerminate"></param>
        /// <param name="arrDiff"></param>
        /// <returns></returns>
        private bool MergeConsumerDeviceTimerRecordingSettingList(ref XmlDocument xmlDocDst, ref XmlDocument xmlDocSrc, ref XmlDocument xmlDocRepoLocal, bool isTerminate, ref ArrayList arrDiff)
        {
            // This works the same way as the alarm-list merge, but applies to the timer-recording
            // list of the single listed device.
            string[] deviceNameList = new string[] { "DS-50/40/30" };
            foreach (string deviceName in deviceNameList)
            {
                // This addresses the element with @type='9' and @id='8'. As before, the path
                // without the root is the form removed from arrDiff.
                string strTimerRecordingSettingListXPath = string.Format(@"/AuthorInformation/Device/DeviceList/Device[@name='{0}']/ElementList/Element[@type='9'][@id='8']/TimerRecordingSettingList", deviceName);
                this.RemoveXPathFromDiffList(strTimerRecordingSettingListXPath, ref arrDiff);

                // xmlDocに付随している先頭部分を付与
                strTimerRecordingSettingListXPath = "/Profile" + strTimerRecordingSettingListXPath;

                // 対象のXmlNodeを取得
                XmlNode objXmlNodeDst = xmlDocDst.SelectSingleNode(strTimerRecordingSettingListXPath);
                // All three documents must contain the list node, or this device is skipped
                // without any report.
                XmlNode objXmlNodeSrc = xmlDocSrc.SelectSingleNode(strTimerRecordingSettingListXPath);
                XmlNode objXmlNodeRepoLocal = xmlDocRepoLocal.SelectSingleNode(strTimerRecordingSettingListXPath);
                if (null != objXmlNodeDst && null != objXmlNodeSrc && null != objXmlNodeRepoLocal)
                {
                    // 子要素Listを取得
                    XmlNodeList objXmlNodeListDst = objXmlNodeDst.SelectNodes("TimerRecordingSetting");
                    XmlNodeList objXmlNodeListSrc = objXmlNodeSrc.SelectNodes("TimerRecordingSetting");
                    XmlNodeList objXmlNodeListRepoLocal = objXmlNodeRepoLocal.SelectNodes("TimerRecordingSetting");
                    // The entry count limit nMin is computed in the same way, as the minimum of
                    // the three TimerRecordingSetting counts.
                    if (null != objXmlNodeListDst && null != objXmlNodeListSrc && null != objXmlNodeListRepoLocal)
                    {
                        int nMin = objXmlNodeListDst.Count;
                        nMin = Math.Min(nMin, objXmlNodeListSrc.Count);
                        nMin = Math.Min(nMin, objXmlNodeListRepoLocal.Count);
                        // Documents are changed only when isTerminate is true.
                        if (true == isTerminate)
                        {
                            // サーバーで順番が変わっていても、@noの値を一致としてチェックすることで
                            // どのプロパティに設定した値か識別する。
                            // @noは1始まりのため、ループカウンタに1のを足す事で@noと一致させる。
                            for (int i = 0; i < nMin; i++)
                            {
                                // @no starts at 1, so i + 1 is used. For example, i = 2 looks up
                                // TimerRecordingSetting[@no='3'].
                                string strTimerRecordingSettingXPath = strTimerRecordingSettingListXPath + string.Format(@"/TimerRecordingSetting[@no='{0}']", i + 1);

                                XmlNode objXmlNodeSrcItemData = xmlDocSrc.SelectSingleNode(strTimerRecordingSettingXPath);
                                XmlNode objXmlNodeDstItemData = xmlDocDst.SelectSingleNode(strTimerRecordingSettingXPath);
                                // An entry is replaced only if both Src and Dst contain that @no.
                                // RepoLocal values are never compared here.
                                if (null != objXmlNodeSrcItemData && null != objXmlNodeDstItemData)
                                {
                                    XmlNode objParent = objXmlNodeDstItemData.ParentNode;
                                    if (null != objParent)
                                    {
                                        // The deep-imported source entry replaces the Dst entry in
                                        // place, under the same parent.
                                        objParent.ReplaceChild(xmlDocDst.ImportNode(objXmlNodeSrcItemData, true), objXmlNodeDstItemData);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Always returns true.
            return true;
        }
        /// <summary>
        /// フォルダ名一覧を同期する。
        /// </summary>
        /// <param name="xmlDocDst"></param>
        /// <param name="xmlDocSrc"></param>
        /// <param name="xmlDocRepoLocal"></param>
        /// <param name="isTerminate"></param>
        /// <returns></returns>
        private bool MergeConsumerDeviceFolderList(ref XmlDocument xmlDocDst, ref XmlDocument xmlDocSrc, ref XmlDocument xmlDocRepoLocal, bool isTerminate, ref ArrayList arrDiff)
        {
            // Seven device names are processed in order. The first device whose merge fails ends
            // the method with false.
            string[] deviceNameList = new string[] { "DS-2300", "DS-50/40/30", "DS-20/2", "WS-320M/310M/300M", "WS-331M/321M/311M", "WS-210S/110", "WS-200S/100" };
            foreach (string deviceName in deviceNameList)
            {
                // Each device's folder-name list sits under the element with @type='1' and
                // @id='1'.
                string strFolderListXPath = string.Format(@"/AuthorInformation/Device/DeviceList/Device[@name='{0}']/ElementList/Element[@type='1'][@id='1']/FolderNameList", deviceName);
                // The diff entry is removed before the merge is attempted, so a device whose merge
                // fails has still lost its diff entry.
                this.RemoveXPathFromDiffList(strFolderListXPath, ref arrDiff);

                // xmlDocに付随している先頭部分を付与
                strFolderListXPath = "/Profile" + strFolderListXPath;
                // MergeConsumerDeviceFolderListByName returns false when a device's list is
                // missing from any document. In that case the later devices in the array are
                // neither merged nor removed from arrDiff, while earlier ones stay merged.
                if (false == this.MergeConsumerDeviceFolderListByName(strFolderListXPath, ref xmlDocDst, ref xmlDocSrc, ref xmlDocRepoLocal, isTerminate))
                {
                    // Changes already made to xmlDocDst for earlier devices are not rolled back.
                    return false;
                }
            }
            // Reached only when every listed device merged successfully.
            return true;
        }

        /// <summary>
        /// テンプレート名一覧を同期する。
        /// </summary>
        /// <param name="xmlDocDst"></param>
        /// <param name="xmlDocSrc"></param>
        /// <param name="xmlDocRepoLocal"></param>
        /// <param name="isTerminate"></param>
        /// <returns></returns>
        private bool MergeConsumerDeviceTemplateList(ref XmlDocument xmlDocDst, ref XmlDocument xmlDocSrc, ref XmlDocument xmlDocRepoLocal, bool isTerminate, ref ArrayList arrDiff)
        {
            // Only one device is listed here, so at most one template list is merged.
            string[] deviceNameList = new string[] { "DS-50/40/30" };
            foreach (string deviceName in deviceNameList)
            {
                // The template list uses the same FolderNameList and FolderName element names as
                // the folder list, but under the element with @type='2' and @id='11'. This is why
                // the shared helper can handle it.
                string strFolderListXPath = string.Format(@"/AuthorInformation/Device/DeviceList/Device[@name='{0}']/ElementList/Element[@type='2'][@id='11']/FolderNameList", deviceName);
                this.RemoveXPathFromDiffList(strFolderListXPath, ref arrDiff);

                // xmlDocに付随している先頭部分を付与
                strFolderListXPath = "/Profile" + strFolderListXPath;
                // A false result from the helper is passed straight back to the caller.
                if (false == this.MergeConsumerDeviceFolderListByName(strFolderListXPath, ref xmlDocDst, ref xmlDocSrc, ref xmlDocRepoLocal, isTerminate))
                {
                    return false;
                }
            }
            // Always true once the single device has merged.
            return true;
        }

        /// <summary>
        /// フォルダ名一覧を同期する。
        /// </summary>
        /// <param name="strFolderListXPath"></param>
        /// <param name="xmlDocDst"></param>
        /// <param name="xmlDocSrc"></param>
        /// <param name="xmlDocRepoLocal"></param>
        /// <param name="isTerminate"></param>
        /// <returns></returns>
        private bool MergeConsumerDeviceFolderListByName(string strFolderListXPath, ref XmlDocument xmlDocDst, ref XmlDocument xmlDocSrc, ref XmlDocument xmlDocRepoLocal, bool isTerminate)
        {
            // An empty path would fail the lookup, so it is rejected before any document is
            // touched.
            if (string.IsNullOrEmpty(strFolderListXPath))
            {
                return false;
            }
            // The ref documents are checked for null because the callers pass them through without
            // checking.
            if (xmlDocDst == null || xmlDocSrc == null || xmlDocRepoLocal == null)
            {
                return false;
            }
            // The path is absolute and already includes "/Profile".
            XmlNode objXmlNodeDst = xmlDocDst.SelectSingleNode(strFolderListXPath);
            XmlNode objXmlNodeSrc = xmlDocSrc.SelectSingleNode(strFolderListXPath);
            XmlNode objXmlNodeRepoLocal = xmlDocRepoLocal.SelectSingleNode(strFolderListXPath);
            // A missing list in any document makes the method return false. This, in turn, stops
            // the caller's device loop.
            if (objXmlNodeDst == null || objXmlNodeSrc == null || objXmlNodeRepoLocal == null)
            {
                return false;
            }

            // These are only direct FolderName children of the list node, in document order.
            XmlNodeList objXmlNodeListDst = objXmlNodeDst.SelectNodes("FolderName");
            XmlNodeList objXmlNodeListSrc = objXmlNodeSrc.SelectNodes("FolderName");
            XmlNodeList objXmlNodeListRepoLocal = objXmlNodeRepoLocal.SelectNodes("FolderName");
            if (objXmlNodeListDst == null || objXmlNodeListSrc == null || objXmlNodeListRepoLocal == null)
            {
                return false;
            }
            // The merge stops at the shortest list. For example, with Dst holding 6 names, Src 6
            // and RepoLocal 4, only the first 4 positions are considered.
            int nMin = objXmlNodeListDst.Count;
            nMin = Math.Min(nMin, objXmlNodeListSrc.Count);
            nMin = Math.Min(nMin, objXmlNodeListRepoLocal.Count);
            // Unlike the alarm and timer merges, entries here are paired by position, so
            // reordering one list changes which names are compared.
            for (int i = 0; i < nMin; i++)
            {
                XmlNode objXmlListItemSrc = objXmlNodeListSrc[i];
                XmlNode objXmlListItemDst = objXmlNodeListDst[i];
                XmlNode objXmlListItemRepoLocal = objXmlNodeListRepoLocal[i];
                // isTerminate is checked inside the loop. When it is false, the loop runs without
                // changing anything and the method still returns true.
                if (true == isTerminate)
                {
                    // This is a three-way rule: Dst takes the Src value only if it still equals
                    // the RepoLocal value. For example, with RepoLocal "A", Dst "A" and Src "B",
                    // Dst becomes "B"; if Dst is "C", it stays "C".
                    if (objXmlListItemDst.InnerXml == objXmlListItemRepoLocal.InnerXml)
                    {
                        // Assigning InnerXml replaces the element's content but keeps the element
                        // and its attributes.
                        objXmlListItemDst.InnerXml = objXmlListItemSrc.InnerXml;
                    }
                }
            }

            // A true result means the three lists were found, not that any name changed.
            return true;
        }

        /// <summary>
        /// 操作権限設定のノードをマージする
        /// </summary>
        /// <param name="xmlDocDst"></param>
        /// <param name="xmlDocSrc"></param>
        /// <param name="xmlDocRepoLocal"></param>
        /// <param name="isTerminate"></param>
        /// <param name="arrDiff"></param>
        /// <returns></returns>
        // DR-1000/DR-2000のOperationPrivilegeを同期
        private bool ReplaceDRDeviceInfo(ref XmlDocument xmlDocDst, ref XmlDocument xmlDocSrc, ref XmlDocument xmlDocRepoLocal, bool isTerminate, ref ArrayList arrDiff)
        {
            // Both DR devices are handled in order, and the first failed replacement returns
            // false.
            string[] deviceNameList = new string[] { "DR-1000", "DR-2000" };
            foreach (string deviceName in deviceNameList)
            {
                // Here the diff entry covers the whole Device element, not just one sub-list.
                string strOperationPrivilegecXPath = string.Format(@"/AuthorInformation/Device/DeviceList/Device[@name='{0}']", deviceName);
                this.RemoveXPathFromDiffList(strOperationPrivilegecXPath, ref arrDiff);

                // xmlDocに付随している先頭部分を付与
                string strParent = "/Profile/AuthorInformation/Device/DeviceList";
                string strChild = string.Format(@"Device[@name='{0}']", deviceName);
                // A device missing from any of the three documents makes this return false. Any
                // later device is then left unprocessed.
                if (false == this.ReplaceDRNode(ref xmlDocDst, ref xmlDocSrc, ref xmlDocRepoLocal, strParent, strChild, isTerminate))
                {
                    return false;
                }
            }
            // Reached only when both devices were replaced.
            return true;
        }

        /// <summary>
        /// 操作権限設定XmlNodeを入れ替える
        /// </summary>
        /// <param name="xmlDocDst"></param>
        /// <param name="xmlDocSrc"></param>
        /// <param name="xmlDocRepoLocal"></param>
        /// <param name="parentXPath"></param>
        /// <param name="childXPath"></param>
        /// <param name="isTerminate"></param>
        /// <returns></returns>
        private bool ReplaceDRNode(ref XmlDocument xmlDocDst, ref XmlDocument xmlDocSrc, ref XmlDocument xmlDocRepoLocal,
            string parentXPath, string childXPath, bool isTerminate)
        {
            // Both XPath parts must be non-empty, because the child is selected relative to the
            // parent.
            if (String.IsNullOrEmpty(parentXPath) || String.IsNullOrEmpty(childXPath))
            {
                return false;
            }
            if (xmlDocDst == null || xmlDocSrc == null || xmlDocRepoLocal == null)
            {
                return false;
            }

            // The parent is looked up in all three documents so that ReplaceChild can be called on
            // the correct owner.
            XmlNode objXmlParentNodeDst = xmlDocDst.SelectSingleNode(parentXPath);
            XmlNode objXmlParentNodeSrc = xmlDocSrc.SelectSingleNode(parentXPath);
            XmlNode objXmlParentNodeRepoLocal = xmlDocRepoLocal.SelectSingleNode(parentXPath);
            if (objXmlParentNodeDst == null || objXmlParentNodeSrc == null || objXmlParentNodeRepoLocal == null)
            {
                return false;
            }

            // childXPath is relative, so it selects a Device element directly under DeviceList.
            XmlNode objXmlNodeDst = objXmlParentNodeDst.SelectSingleNode(childXPath);
            XmlNode objXmlNodeSrc = objXmlParentNodeSrc.SelectSingleNode(childXPath);
            XmlNode objXmlNodeRepoLocal = objXmlParentNodeRepoLocal.SelectSingleNode(childXPath);
            // The RepoLocal node is only checked for existence and is never copied or compared.
            if (objXmlNodeDst == null || objXmlNodeSrc == null || objXmlNodeRepoLocal == null)
            {
                return false;
            }

            // The direction depends on isTerminate. When it is true, the Src device replaces the
            // Dst one. When it is false, the Dst device is deep-imported into xmlDocSrc and
            // replaces the Src one.
            if (true == isTerminate)
            {
                objXmlParentNodeDst.ReplaceChild(xmlDocDst.ImportNode(objXmlNodeSrc, true), objXmlNodeDst);
            }
            else
            {
                objXmlParentNodeSrc.ReplaceChild(xmlDocSrc.ImportNode(objXmlNodeDst, true), objXmlNodeSrc);
            }
            // In both directions the whole Device element, including its subtree, is swapped, not
            // just its privilege settings.
            return true;
        }

        /// <summary>
        /// プロファイルのバージョンアップ処理
        /// </summary>
        /// <param name="odDefault"></param>
        /// <param name="odProfile"></param>
        /// <returns></returns>
        private Return UpdateProfile(ref OdProfileData odProfile, OdDefaultData odDefault)
        {
            // Upgrades the given profile in place, using odDefault as input to each version step.
            iDssLog_.Debug(cstrClassNameOptionManager, "UpdateProfile", cstrInfoMethodStart);

            if (odProfile == null)
            {
                iDssLog_.Error(cstrClassNameOptionManager, "UpdateProfile", cstrErrorNullodProfileData);
                return Return.retError;
            }

            // A missing default data object is logged with the same message as a missing profile.
            if (odDefault == null)
            {
                iDssLog_.Error(cstrClassNameOptionManager, "UpdateProfile", cstrErrorNullodProfileData);
                return Return.retError;
            }

            string strVersion = string.Empty;
            // The starting version is read from the profile itself. A failure to read it stops the
            // method before any step runs.
            if (GetProfileVersion(odProfile, out strVersion) != Return.retSuccess)
            {
                iDssLog_.Error(cstrClassNameOptionManager, "UpdateProfile", cstrErrorNullxNode);
                return Return.retError;
            }

            // ret starts as retError. If the starting version matches no case, the loop ends at
            // once and retError is returned, so callers treat "nothing to upgrade" like a failure
            // and do not save.
            Return ret = Return.retError;
            bool bUpdate = true;
            while (bUpdate)
            {
                string strBeforeVer = strVersion;
                // Each step gets strVersion by ref, and the loop switches again on whatever value
                // the step leaves. This lets several upgrades chain in a single call.
                switch (strVersion)
                {
                    case "0.0.1":
                        ret = UpdateConfigFile_0_0_1(ref strVersion, ref odProfile, odDefault);
                        break;
                    case "1.0.1.0":
                        ret = UpdateConfigFile_1_0_1_0(ref strVersion, ref odProfile, odDefault);
                        break;
                    case "1.0.2.0":
                        ret = UpdateConfigFile_1_0_2_0(ref strVersion, ref odProfile, odDefault);
                        break;
                    case "1.0.3.0":
                        ret = UpdateConfigFile_1_0_3_0(ref strVersion, ref odProfile, odDefault);
                        break;
                    case "1.0.4.0":
                        ret = UpdateConfigFile_1_0_4_0(ref strVersion, ref odProfile, odDefault);
                        break;
                    case "1.0.5.0":
                        ret = UpdateConfigFile_1_0_5_0(ref strVersion, ref odProfile, odDefault);
                        break;
                    case "1.0.6.0":
                        ret = UpdateConfigFile_1_0_6_0(ref strVersion, ref odProfile, odDefault);
                        break;
                    case "1.0.8.0":
                        ret = UpdateConfigFile_1_0_8_0(ref strVersion, ref odProfile, odDefault);
                        break;
                    case "1.0.9.0":
                        ret = UpdateConfigFile_1_0_9_0(ref strVersion, ref odProfile, odDefault);
                        break;
                    case "1.0.10.0":
                        ret = UpdateConfigFile_1_0_10_0(ref strVersion, ref odProfile, odDefault);
                        break;
                    case "1.0.10.1":
                        ret = UpdateConfigFile_1_0_10_1(ref strVersion, ref odProfile, odDefault);
                        break;
                    case "1.0.11.0":
                        ret = UpdateConfigFile_1_0_11_0(ref strVersion, ref odProfile, odDefault);
                        break;
                    case "1.0.12.0":
                        ret = UpdateConfigFile_1_0_12_0(ref strVersion, ref odProfile, odDefault);
                        break;

                    // When no case matches, the loop stops. ret still holds the last step's
                    // result, so the method returns success after at least one successful step.
                    default:
                        bUpdate = false;
                        break;
                }
                // Any step that does not return retSuccess ends the loop. Earlier steps are not
                // undone, and odProfile keeps whatever changes were already applied.
                if (ret != Return.retSuccess)
                {
                    bUpdate = false;
                }
            }

            iDssLog_.Debug(cstrClassNameOptionManager, "UpdateProfile", cstrInfoMethodEnd);

            // The returned value is the result of the last step run, or retError if no step ran.
            return ret;
        }

        /// <summary>
        /// ユーザリポジトリ(.repoファイル）を更新
        /// </summary>
        /// <returns></returns>
        private bool UpdateRepoLocalFile()
        {
            // Upgrades the local repository copy and writes it back to its .repo file.
            iDssLog_.Debug(cstrClassNameOptionManager, "UpdateRepoLocalFile", cstrInfoMethodStart);

            // すでに解放されている場合はなにもしない
            if (odRepoLocalData == null || string.IsNullOrEmpty(repoLocalFileName_))
            {
                return true;
            }

            // odDefaultData is shared with UpdateConfigFile as the input for the upgrade steps.
            Return ret = this.UpdateProfile(ref odRepoLocalData, odDefaultData);

            // The file is saved only when the upgrade returned retSuccess. Otherwise the method
            // falls through and still returns true.
            if (ret == Return.retSuccess)
            {
                OptionXml oxml = new OptionXml(repoLocalFileName_);
                if (!oxml.FileSave(odRepoLocalData.XML))
                {
                    // A false result is returned only when the save itself fails.
                    iDssLog_.Error(cstrClassNameOptionManager, "UpdateRepoLocalFile", cstrErrorFailedFileSave);
                    return false;
                }
            }

            iDssLog_.Debug(cstrClassNameOptionManager, "UpdateRepoLocalFile", cstrInfoMethodEnd);
            return true;
        }

        /// <summary>
        /// コンフィグファイルを更新
        /// </summary>
        /// <returns></returns>
        private bool UpdateConfigFile()
        {
            // Works the same way as the repo update, but for the main profile held in
            // odProfileData and saved to strProfileName_.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameUpdateConfigFile, cstrInfoMethodStart);

            // A profile that is already current makes UpdateProfile return retError. The save is
            // then skipped, and this method still returns true.
            Return ret = this.UpdateProfile(ref odProfileData, odDefaultData);
            if (ret == Return.retSuccess)
            {
                OptionXml oxml = new OptionXml(strProfileName_);
                // The whole in-memory XML is written to the profile path.
                if (!oxml.FileSave(odProfileData.XML))
                {
                    iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameUpdateConfigFile, cstrErrorFailedFileSave);
                    return false;
                }
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameUpdateConfigFile, cstrInfoMethodEnd);
            return true;
        }

        /// <summary>
        /// 使用者設定ファイルを更新
        /// </summary>
        /// <returns></returns>
        private bool UpdatePreferenceFile()
        {
            // Upgrades the user preference document and saves it if at least one step succeeded.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameUpdatePrefernceFile, cstrInfoMethodStart);

            // オブジェクトが取得できない場合
            if (odAppliData == null)
            {
                // Both the preference data and its default counterpart must be loaded, or the
                // method returns false before reading any version.
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameUpdatePrefernceFile, cstrErrorNullodProfileData);
                return false;
            }

            // オブジェクトが取得できない場合
            if (odDefaultAppliData == null)
            {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameUpdatePrefernceFile, cstrErrorNullodProfileData);
                return false;
            }

            string strVersion = string.Empty;
            // GetPreferenceVersion reads the version without an argument, so it depends on the
            // preference data already being loaded.
            if (GetPreferenceVersion(out strVersion) != Return.retSuccess)
            {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameUpdatePrefernceFile, cstrErrorNullxNode);
                return false;
            }

            // As in UpdateProfile, ret starts as retError. A version with no case therefore
            // produces no save.
            Return ret = Return.retError;
            bool bUpdate = true;
            while (bUpdate)
            {
                // An empty version string means the version is not yet set, and is handled by
                // UpdatePreferenceFile_0.
                switch (strVersion)
                {
                    // 未設定
                    case "":
                        // Each step updates strVersion by ref, and the loop switches again on the
                        // new value.
                        ret = UpdatePreferenceFile_0(ref strVersion);
                        break;
                    case "1.0.3.0":
                        ret = UpdatePreferenceFile_1_0_3_0(ref strVersion);
                        break;

                    default:
                        bUpdate = false;
                        break;
                }
                // A failed step ends the loop and also prevents the save below.
                if (ret != Return.retSuccess)
                {
                    bUpdate = false;
                }
            }

            // 更新
            if (ret == Return.retSuccess)
            {
                // The target path comes from _strUserFileName, which ApplyPreferenceFile sets.
                OptionXml oxml = new OptionXml(_strUserFileName);
                if (!oxml.FileSave(odAppliData.XML))
                {
                    iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameUpdatePrefernceFile, cstrErrorFailedFileSave);
                    return false;
                }
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameUpdatePrefernceFile, cstrInfoMethodEnd);
            // Returns true both after a save and when no step ran. False is reserved for missing
            // data, an unreadable version or a failed save.
            return true;
        }

        /// <summary>
        /// ConfigFileの初期化
        /// </summary>
        /// <param name="module">初期化するモジュール種別</param>
        private bool InitConfigFile(ModuleType module)
        {
            // Resets one module's section of the profile to the default contents.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameInitConfigFile, cstrInfoMethodStart);

            // Both the profile and the default data must be present. The same log message is used
            // for each.
            if (odProfileData == null)
            {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameInitConfigFile, cstrErrorNullodProfileData);
                return false;
            }
            if (odDefaultData == null)
            {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameInitConfigFile, cstrErrorNullodProfileData);
                return false;
            }

            string strXPathProfileTop = string.Empty;

            // The module selects which top-level section is reset. DM maps to AuthorInformation,
            // TM maps to TranscriptionInformation, and any other value returns false.
            if (module == ModuleType.typeDM)
            {
                strXPathProfileTop = "/Profile/AuthorInformation";
            }
            else if (module == ModuleType.typeTM)
            {
                strXPathProfileTop = "/Profile/TranscriptionInformation";
            }
            else
            {
                return false;
            }

            try
            {
                // getXmlNode is called inside the try block, so an exception from it is logged and
                // turned into false.
                XmlNode xnodeDefaultConfigTop = odDefaultData.getXmlNode(strXPathProfileTop);

                if (xnodeDefaultConfigTop == null)
                {
                    iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameInitConfigFile, cstrErrorNullxNode);
                    return false;
                }

                // The profile must already contain the section. The copy below replaces the
                // section's content but does not create the section.
                XmlNode xnodeProfileConfigTop = odProfileData.getXmlNode(strXPathProfileTop);

                if (xnodeProfileConfigTop == null)
                {
                    iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameInitConfigFile, cstrErrorNullxNode);
                    return false;
                }

                // An empty default section is rejected, so the profile section is never emptied by
                // this reset.
                if (string.IsNullOrEmpty(xnodeDefaultConfigTop.InnerXml))
                {
                    iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameInitConfigFile, cstrErrorNullxNode);
                    return false;
                }

                //InnerXmlでDefaultFileの項目をまるっとコピー
                xnodeProfileConfigTop.InnerXml = xnodeDefaultConfigTop.InnerXml;

                // When _bNotification is true, the reset stays in memory only and nothing is
                // written to disk.
                if (false == this._bNotification)
                {
                    //更新したデータをファイルに保存
                    //保存
                    OptionXml oxml = new OptionXml(strProfileName_);
                    // The full profile XML, not just the reset section, is written to
                    // strProfileName_.
                    if (!oxml.FileSave(odProfileData.XML))
                    {
                        iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameInitConfigFile, cstrErrorFailedFileSave);
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, for example from parsing InnerXml or saving the file, is logged
                // at Fatal level and reported as false.
                iDssLog_.Fatal(cstrClassNameOptionManager, cstrMethodNameInitConfigFile, ex.Message);
                return false;
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameInitConfigFile, cstrInfoMethodEnd);
            return true;

        }

        /// <summary>
        /// ProfileファイルのPathを取得
        /// </summary>
        /// <param name="strRepoPath">リポジトリのパス</param>
        /// <returns>Profileファイルのパス</returns>
        private Return GetProfilePath(string strRepoPath, UserManagementCategory emUserCategory, string strFileTitle, out string strProfile)
        {
            // Resolves the profile file path under a repository, following redirect files.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameGetProfilePath, cstrInfoMethodStart);

            // A missing repository directory returns retErrAccess, which is a different code from
            // a missing profile file (retNoFile).
            if (!Directory.Exists(strRepoPath))
            {
                strProfile = string.Empty;
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameGetProfilePath, cstrErrorDirectoryNotExists);
                return Return.retErrAccess;
            }

            string strDir = string.Empty;

            //ディレクトリ名と区分により、Profileの指定
            if (emUserCategory == UserManagementCategory.Group)
            {
                // Group profiles and user profiles live in different subfolders under the
                // repository.
                strDir = Path.Combine(strRepoPath, cstrGroupProfilePath);
            }
            else
            {
                strDir = Path.Combine(strRepoPath, cstrUserProfilePath);
            }

            //ファイルの指定
            string strProfileFile = Path.Combine(strDir, strFileTitle + cstrExtension);

            //リダイレクトファイル判定
            StringBuilder sbRedirectFile = new StringBuilder(strRepoPath);
            // The redirect file path is built by joining with a backslash rather than
            // Path.Combine, and is checked before the profile itself.
            sbRedirectFile.Append(@"\");
            sbRedirectFile.Append(cstrRedirectFile);
            // If a redirect file exists, it takes priority: the profile path built above is
            // ignored and the lookup restarts in the new repository.
            if (File.Exists(sbRedirectFile.ToString()))
            {
                XmlDocument docRedirectFile = new XmlDocument();
                // Setting XmlResolver to null stops external resources such as DTDs from being
                // fetched while loading the redirect file.
                docRedirectFile.XmlResolver = null;
                docRedirectFile.Load(sbRedirectFile.ToString());

                string strNewRepository = docRedirectFile.SelectSingleNode(cstrNewRepositoryXPath).InnerText;

                // リポジトリ未設定
                if (strNewRepository.Length == 0)
                {
                    strProfile = string.Empty;
                    iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameGetProfilePath, cstrErrorFailedSelectSingleNode);
                    return Return.retError;
                }
                else
                {
                    //変更後のリポジトリ名を新しいリポジトリに変更する
                    _odSystemInfo.strRepository = strNewRepository;
                    // The new repository is stored in the system info before the retry, so later
                    // calls use it directly.
                    if (SetSystemInfo(_odSystemInfo) != Return.retSuccess)
                    {
                        strProfile = string.Empty;
                        iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameGetProfilePath, cstrErrorFailedSetSystemInfo);
                        return Return.retError;
                    }

                    //変更したリポジトリでもう一度取得しなおす
                    iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameGetProfilePath, cstrInfoMethodEnd);
                    // This recursive call runs the same checks on the new repository. If that one
                    // also has a redirect file, the chain is followed again.
                    return GetProfilePath(strNewRepository, emUserCategory, strFileTitle, out strProfile);
                }
            }

            // The profile file must exist. If it does not, retNoFile is returned and the out path
            // is empty.
            if (!File.Exists(strProfileFile))
            {
                strProfile = string.Empty;
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameGetProfilePath, cstrErrorFileNotExists);
                return Return.retNoFile;
            }

            // strProfile is assigned on every return path, which satisfies the out parameter.
            strProfile = strProfileFile;

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameGetProfilePath, cstrInfoMethodEnd);
            return Return.retSuccess;
        }

        /// <summary>
        /// 指定したファイルへの書き込みがエラーなく行えるかチェックする
        /// </summary>
        /// <param name="profileName">ファイル名</param>
        /// <returns>
        ///     true -> エラーなし
        ///     false -> エラー発生
        /// </returns>
        private bool WriteCheck(string profileName)
        {
            // TC以外のモジュールはこのチェックを行わない
            if (emSysMode_ != ModuleType.typeDM && emSysMode_ != ModuleType.typeTM) {
                // Only DM and TM modules run the write check. Every other module is reported as
                // writable.
                return true;
            }


            // File.OpenWrite opens the file, or creates it if it does not exist, and the handle is
            // closed at once. The check therefore leaves behind an empty file if none existed.
            FileStream file = null;
            try {
                file = File.OpenWrite(profileName);
                file.Close();
            }
            catch (Exception) {
                // Any exception, such as access denied or a sharing lock, is reported as false
                // without being logged.
                return false;
            }

            return true;
        }

        /// <summary>
        /// 設定ファイルを反映する。
        /// </summary>
        /// <returns></returns>
        private bool ApplyConfigFile()
        {
            // Chooses the profile file by management type, loads it, and then sets up the language
            // and identifier data.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameApplyConfigFile, cstrInfoMethodStart);

            //0. システム管理種別取得
            if (GetSystemManagementType(out _emSystemManagementType) == false)
            {
                return false;
            }

            //1.ファイルを選択しフルパス取得
            string strRepositoryPath = "";

            // The workgroup branch tries the repository profile and the user-local profile in an
            // order that depends on whether a repository path was found. The default profile is
            // the last fallback.
            if (_emSystemManagementType == SystemManagementType.WorkgroupSystem)
            {
                // リポジトリベースのユーザ管理			
                if (GetRepositoryConfigFilePath(Environment.UserName, out strRepositoryPath) == false)
                {
                    // Default-Local.proファイル
                    // ①リポジトリ上になければコピー
                    // ②無かったらDefaultを使う
                    if (SelectUserLocalConfigFile() == false)
                    {
                        // retErrParam here signals that the local .pro could not be loaded. In
                        // that case the repository profile is tried before the default.
                        if (_emInitializeState == Return.retErrParam)
                        {
                            // .proファイルがあるが、読み込みに失敗して.repoからの読み込みも失敗する場合は.repoをリードオンリーで開く
                            if (SelectRepositoryConfigFile(strRepositoryPath) == false)
                            {
                                // The default file is used with the user-local path as its target.
                                if (SelectDefaultConfigFile(GetUserLocalConfigFilePath()) == false)
                                {
                                    iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameApplyConfigFile, cstrErrorFailedSelectDefaultConfigFile);
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            if (SelectDefaultConfigFile(GetUserLocalConfigFilePath()) == false)
                            {
                                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameApplyConfigFile, cstrErrorFailedSelectDefaultConfigFile);
                                return false;
                            }
                        }
                    }
                }
                else
                {
                    // この.proが存在する（空でない）
                    if (SelectRepositoryConfigFile(strRepositoryPath) == false)
                    {
                        // ユーザのローカル環境にマイファイル.proが無い場合はリポジトリ上から持ってきて配置する

                        // カレントユーザで操作してたらそのプロフィールを
                        //  作らない
                        // 別ユーザでリモートデスクトップすると作る
                        if (SelectUserLocalConfigFile() == false)
                        {
                            // If both the repository and user-local profiles fail, the default
                            // profile is used. Failure at this step ends the method.
                            if (SelectDefaultConfigFile(GetUserLocalConfigFilePath()) == false)
                            {
                                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameApplyConfigFile, cstrErrorFailedSelectDefaultConfigFile);
                                return false;
                            }
                        }
                    }
                }

                // ユーザのローカルに保存するリポジトリバックアップファイル(.repo)の
                // ファイル名を取得
                this.repoLocalFileName_ = GetUserLocalConfigFilePath() + cstrExtRepo;
                // マイファイル.proからマイファイル.repoにコピー
                if (!File.Exists(repoLocalFileName_))
                {
                    // The .repo backup is created from the user-local .pro only if it is missing.
                    // An existing .repo is never overwritten here.
                    try
                    {
                        File.Copy(GetUserLocalConfigFilePath(), this.repoLocalFileName_, true);
                    }
                    catch (Exception ex)
                    {
                        iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameApplyConfigFile, "exception:File.Copy " + ex.Message);
                        return false;
                    }
                }

                // The .repo is loaded even if it was not just created, but the data object is
                // built only when odRepoLocalData is still null.
                if (File.Exists(this.repoLocalFileName_))
                {
                    OptionXml oxml = new OptionXml(repoLocalFileName_);

                    //コンフィグファイルのロード
                    XmlDocument xdocConfig = new XmlDocument();
                    if (!oxml.FileLoad(out xdocConfig))
                    {
                        // This failure is logged under the default-config method name but returns
                        // from ApplyConfigFile.
                        iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameApplyDefaultConfigFile, @".repoの読み込み失敗");
                        return false;
                    }

                    //コンフィグファイル情報の登録
                    if (this.odRepoLocalData == null)
                    {
                        this.odRepoLocalData = new OdProfileData(xdocConfig);
                    }
                }

                // リポジトリ「Proファイル」の親ディレクトリ
                if (!string.IsNullOrEmpty(strRepositoryPath))
                {
                    // This checks the directory that contains the repository profile's folder. If
                    // it is missing, repositorySuccess is marked false.
                    string strRepositoryPath2 = Directory.GetParent(strRepositoryPath).FullName;
                    if (!Directory.Exists(strRepositoryPath2))
                    {
                        repositorySuccess = false;
                    }
                }
                else
                {
                    // An empty repository path also marks repositorySuccess false, although the
                    // rest of the method continues.
                    repositorySuccess = false;
                }
            }
            else if (_emSystemManagementType == SystemManagementType.StandaloneSystemIndividual)
            {
                // 単体ユーザ管理
                if ((SelectCustomConfigFile(GetUserLocalConfigFilePath()) == false) &&
                    (SelectUserLocalConfigFile() == false) &&
                    (SelectDefaultConfigFile(GetUserLocalConfigFilePath()) == false))
                {
                    // The && chain short-circuits: a custom file, then the user-local file, then
                    // the default are tried in turn, and this error is reached only if all three
                    // fail.
                    iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameApplyConfigFile, cstrErrorFailedSelectDefaultConfigFile);
                    return false;
                }
            }
            else if (_emSystemManagementType == SystemManagementType.StandaloneSystemAllUser)
            {
                // ローカル全体管理
                if ((SelectCustomConfigFile(GetAllUserLocalConfigFilePath()) == false) &&
                    (SelectAllUserLocalConfigFile() == false) &&
                    (SelectDefaultConfigFile(GetAllUserLocalConfigFilePath()) == false))
                {
                    // The same three-step fallback is used here, but with the all-users paths.
                    iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameApplyConfigFile, cstrErrorFailedSelectDefaultConfigFile);
                    return false;
                }
            }
            else if (_emSystemManagementType == SystemManagementType.None)
            {
                // A None management type is treated as invalid and stops the method.
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameApplyConfigFile, cstrErrorInvalidemSystemManagementType);
                return false;
            }

            // リポジトリ上の.proじゃなく、マイファイル.proに書き込みチェック
            if (writeOpenFileSuccess)
            {
                // The check runs only while writeOpenFileSuccess is still true, so once it becomes
                // false it stays false.
                writeOpenFileSuccess = this.WriteCheck(strProfileName_);
            }

            // Proの属性を通常にする
            File.SetAttributes(strProfileName_, FileAttributes.Normal);

            //コンフィグファイルのロード
            OptionXml oxmlConfig = new OptionXml(strProfileName_);
            // The load reads strProfileName_, which is assumed to have been set by one of the
            // selection calls above.
            XmlDocument xdocConfig2 = new XmlDocument();
            // LoadUserProfile may replace the profile file with its backup or the default before
            // it succeeds.
            if (!LoadUserProfile(ref oxmlConfig, ref xdocConfig2))
            {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameApplyConfigFile, cstrErrorFailedFileLoad);
                return false;
            }

            //コンフィグファイル情報の登録
            if (odProfileData == null)
            {
                // If odProfileData already exists, the document just loaded is not used to replace
                // it.
                odProfileData = new OdProfileData(xdocConfig2);
            }

            //ID情報が無効な場合はインストーラで設定された言語を「プログラムの言語」に設定する
            CfgIdAuthorIdentifier odId;
            CfgIdTranscriptionistIdentifier odIdTr;

            // These failures are logged but do not stop the method. The null check below then
            // skips the language step.
            if (GetCfgIdAuthorIdentifier(out odId) != Return.retSuccess)
            {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameInitIdentifierData, cstrErrorFailedGetCfgIdAuthorIdentifier);
            }

            if (GetCfgIdTranscriptionistIdentifier(out odIdTr) != Return.retSuccess)
            {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameInitIdentifierData, cstrErrorFailedGetCfgIdTranscriptionistIdentifier);
            }

            if ((odId != null) && (odIdTr != null))
            {
                // The language is reset when DM has a disabled author ID, or when TM has a
                // disabled transcriptionist ID outside notification mode.
                if (((odId.uiEnable == 0) && (emSysMode_ == ModuleType.typeDM)) ||
                    ((odIdTr.uiEnable == 0) && (emSysMode_ == ModuleType.typeTM) && (_bNotification == false)))
                {
                    // "ENU" is used when the registry key or the value is missing or empty.
                    string strLanguage = "ENU";
                    try
                    {
                        // The installer key is read from the local machine hive. The using block
                        // disposes of the key handle.
                        using (Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(cstrRegKeyDSSPlayerProInstall))
                        {
                            if (regKey != null)
                            {
                                //インストラーにて書き込まれた言語情報を取得
                                strLanguage = Convert.ToString(regKey.GetValue(cstrRegValLanguage));
                                // Convert.ToString returns an empty string for a missing value, so
                                // the empty check covers that case.
                                if (strLanguage == null || strLanguage == "")
                                {
                                    strLanguage = "ENU";
                                }
                                CfgUsGeneral odGenerals;
                                if (GetCfgUsGeneral(out odGenerals) == Return.retSuccess)
                                {
                                    odGenerals.strLanguageSelectionLanguage = strLanguage;
                                    // The result of SetCfgUsGeneral is not checked.
                                    SetCfgUsGeneral(odGenerals);
                                }
                            }
                        }
                    }
                    catch
                    {
                        // Any exception while reading the registry or setting the language stops
                        // the method. Only the value name is logged.
                        iDssLog_.Fatal(cstrClassNameOptionManager, cstrMethodNameApplyConfigFile, cstrRegValLanguage);
                        return false;
                    }
                }
            }

            //2.ID情報読み込み
            if (_bNotification == false)
            {
                // Identifier data is not loaded in notification mode.
                if (InitIdentifierData() == false)
                {
                    iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameApplyConfigFile, cstrErrorInitIdentifierData);

                    //DM, TM, PLの判断ではなく、ユーザー初期設定として設定
                    _emInitializeState = Return.retError;
                    // A failed identifier load records retError in _emInitializeState before
                    // returning.
                    return false;
                }
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameApplyConfigFile, cstrInfoMethodEnd);

            //DM, TM, PLの判断ではなく、ユーザー初期設定として設定
            _emInitializeState = Return.retSuccess;

            // _emInitializeState becomes retSuccess only when this end point is reached.
            return true;
        }

        /// <summary>
        /// ファイルのコピー又は移動
        /// </summary>
        /// <param name="strSrcFileName">コピー元のファイル名</param>
        /// <param name="strDestination">コピー先のファイル名</param>
        /// <param name="move">移動するときはtrue、しないときはfalse</param>
        /// <returns>true:実行できた, false:コピーが失敗した</returns>
        private bool MyFileCopy(string strSrcFileName, string strDestination, bool move)
        {
            // Copies a file, overwriting the destination. If move is true, the source is then
            // deleted, which turns the copy into a move.
            try
            {
                if (!File.Exists(strSrcFileName))
                {
                    // A missing source returns false without throwing. LoadUserProfile relies on
                    // this to detect whether an error file was present.
                    return false;
                }
                // If the copy throws, the source is never deleted, so a failed move leaves the
                // original in place.
                File.Copy(strSrcFileName, strDestination, true);
                if (move)
                {
                    File.Delete(strSrcFileName);
                }
                return true;
            }
            catch (System.Exception)
            {
                // Every exception is reported as false, without any detail.
                return false;
            }
        }

        /// <summary>
        /// Records a profile-open status only if it is not lower than the current one, under
        /// ProfileStatusSync. For example, once LOAD_FAIL is stored, a later lower-ranked status is
        /// refused and false is returned.
        /// </summary>
        private bool SetUserProfileStatus(OpenProfileStatusCode status, string strFilePath)
        {
            lock (ProfileStatusSync)
            {
                // 優先度の低い状態には変更しない
                if (_openUserProfileStatus <= status)
                {
                    // The status and its file path are updated together inside the lock, so
                    // readers holding the same lock always see a matching pair.
                    _openUserProfileStatus = status;
                    _strProfileErrorPath = strFilePath;
                    return true;
                }
            }
            // A false result means a higher-priority status was already recorded.
            return false;
        }

        /// <summary>
        /// Loads the profile, falling back first to the backup file and then to the default file,
        /// and records which one was used.
        /// </summary>
        private bool LoadUserProfile(ref OptionXml optxConfig, ref XmlDocument xdocConfig)
        {
            // 前回失敗した場合、エラーファイルを_Done付きにリネーム(w)
            if (MyFileCopy(optxConfig.strErrorFilePath, optxConfig.strErrorFilePathMesDone, true))
            {
                // 前回エラーファイルを検出した
                this.SetUserProfileStatus(OpenProfileStatusCode.LASTTIME_SETTINGWASFAILED, optxConfig.strErrorFilePathMesDone);
            }
			
			// プロフィール読み込み
            if (optxConfig.FileLoad(out xdocConfig))
            {
                // 成功
                return true;
            }

            // プロフィール読み込み失敗
            // エラーファイルに上書き保存（初回実行時は空ファイル作成）(w)
            string errFile2 = optxConfig.strFilePath + optxConfig.strErrorExtension2;
            // The unreadable profile is copied, not moved, to the second error file. The result is
            // ignored; if the profile is missing, no error file is written.
            MyFileCopy(optxConfig.strFilePath, errFile2, false);

            // バックアップファイルと世代交換
            string strBakFile = optxConfig.strFilePath + optxConfig.strBackupExtension;
            // The backup overwrites the main profile path. The original content survives only in
            // errFile2.
            if (MyFileCopy(strBakFile, optxConfig.strFilePath, false))
            {
                // The restored file is loaded again. If this also fails, the default file is tried
                // next.
                if (optxConfig.FileLoad(out xdocConfig))
                {
                    // The recorded path points at the saved copy of the bad file, not at the
                    // backup.
                    this.SetUserProfileStatus(OpenProfileStatusCode.LOAD_BACKUPFILE, errFile2);
                    iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameApplyConfigFile, cstrErrorFailedFileLoadUseBackup);
                    return true;
                }
            }

            // Defaultファイルからコピーして読み込む
            if (MyFileCopy(this.GetDefaultConfigFilePath(), optxConfig.strFilePath, false))
            {
                // The default file overwrites the main profile path, replacing whatever the backup
                // restore left there.
                if (optxConfig.FileLoad(out xdocConfig))
                {
                    // _emUseConfigFile is set to Default only in this branch.
                    _emUseConfigFile = UseConfigFile.Default;
                    this.SetUserProfileStatus(OpenProfileStatusCode.LOAD_DEFAULTFILE, errFile2);
                    iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameApplyConfigFile, cstrErrorFailedFileLoadUseDefault);
                    return true;
                }
            }

            // 失敗
            this.SetUserProfileStatus(OpenProfileStatusCode.LOAD_FAIL, null);
            // LOAD_FAIL is recorded with a null path, since no usable file was found.
            iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameApplyConfigFile, cstrErrorFailedFileLoadAllFailed);
            // Returning false leaves xdocConfig as whatever the last FileLoad attempt produced.
            return false;
        }

        /// <summary>
        /// 使用者設定ファイルを反映する。
        /// </summary>
        /// <returns></returns>
        private bool ApplyPreferenceFile()
        {
            // Makes sure the user preference file exists, then loads it into odAppliData.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameApplyPreferenceFile, cstrInfoMethodStart);

            // ユーザのローカル環境にマイ設定.iniが無い場合
            //  Defaultファイルからコピー
            if (!File.Exists(GetPreferenceFilePath()))
            {
                try
                {
                    // File.Copy without overwrite is used here, because the target has just been
                    // found missing.
                    File.Copy(GetDefaultPreferenceFilePath(), GetPreferenceFilePath());
                }
                catch (Exception)
                {
                    // A failed copy is logged at Fatal level and ends the method, before
                    // _strUserFileName is set.
                    iDssLog_.Fatal(cstrClassNameOptionManager, cstrMethodNameApplyPreferenceFile, cstrFatalFileCopy);
                    return false;
                }
            }
            // _strUserFileName is the path that UpdatePreferenceFile later saves to.
            this._strUserFileName = GetPreferenceFilePath();

            // Proの属性を通常にする
            File.SetAttributes(this._strUserFileName, FileAttributes.Normal);

            OptionXml oxml = new OptionXml(_strUserFileName);

            //コンフィグファイルのロード
            XmlDocument doc = new XmlDocument();
            // If the load fails, odAppliData is not created, so UpdatePreferenceFile will stop at
            // its null check.
            if (!this.LoadUserPreference(ref oxml, ref doc))
            {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameApplyPreferenceFile, cstrErrorFailedFileLoad);
                return false;
            }

            //コンフィグファイル情報の登録
            if (odAppliData == null)
            {
                // An existing odAppliData is kept, and the newly loaded document is not used to
                // replace it.
                odAppliData = new OdAppliData(doc);
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameApplyPreferenceFile, cstrInfoMethodEnd);
            // True means the file exists and was loaded, or that preference data was already
            // present.
            return true;
        }
        #endregion
    }
}

using System;
using System.Collections;
using System.Collections.Generic;

using System.IO;
using System.Threading;
using System.Windows.Forms;

using OptionManagement;
using DSS.CFAWrapperLib;
using DSS.FolderLib;
using DSS.DeviceOperation;
using DSS.WorkflowLib;
using DSS.DictationLib;
using DSS.DssFormat;
using DSS.DictationXMLLib;
using DSS.FileOperationLib.DiskVolumeFlush;
using DSS.FileOperationLib.Log;

namespace DSS.FileOperationLib
{
    internal partial class FileOperationProcessor
    {
        #region 【パブリックメソッド】

        /// <summary>
        /// デバイスのFolderリスト取得
        /// </summary>
        /// <param name="targetFolder">デバイス内フォルダ</param>
        /// <param name="filterSetting">フィルタ</param>
        /// <param name="dictationList">デバイス内Folderにあるファイルリスト</param>
        /// <param name="refresh">trueは最新情報にして、falseはCashから</param>
        /// <returns>成功/失敗</returns>
        internal static bool GetDeviceFolderItemsListFromCache(
            FolderReference targetFolder,  //                                                      //既存フォルダ（デバイス）
            UsrWcMainWindowListView filterSetting,              //UsrWcMainWindowListView : IDictationFilterDefinitionを継承したクラス
            out List<DictationReference> dictationList,         //out:返却用List
            bool refresh                                        //増設
            )
        {
            // dictationList is created only when the first item passes the filter, so a successful
            // call with no matching items returns true with a null list, not an empty one.
            dictationList = null; 

            // Every later step uses TargetPath.PathIs as the cache key and scan path, so each link
            // of the chain must be non-null; otherwise the method returns false with a null list.
            if (targetFolder == null || targetFolder.TargetPath == null || targetFolder.TargetPath.PathIs == null)
            {
                Logging.Error(CLASSNAME, "GetDeviceFolderItemsList", (ResultCode.DEVICE_PRG_PARAM).ToString());
                return false;
            }

            Folder folder = null;

            // The lookup and the optional clear both run under PCFolderRootSync, with workItemSync
            // taken inside it, so the lock order is root first, folder second.
            lock (FileOperation.Instance.Processor.PCFolderRootSync)
            {
                folder = FileOperation.Instance.Processor.GetFolder(targetFolder.TargetPath.PathIs);
                if (folder == null || folder.WorkItems == null)
                {
                    // A folder without a WorkItems dictionary is treated as having no cache: the
                    // method still scans and returns items but stores nothing.
                    folder = null;
                }
                else
                {
                    // Clearing the cache makes Count zero, which sends the code below into the
                    // rescan branch that refills the cache from the device.
                    if (refresh)
                    {
                        lock (folder.workItemSync)
                        {
                            folder.WorkItems.Clear();
                        }
                    }
                }
            }

            // One filter serves both branches, so cached and freshly scanned items are judged by
            // the same settings, folder type and path-to-name table.
            WorkItemFilter filter = new WorkItemFilter(filterSetting, targetFolder.FolderType, FileOperation.Instance.Processor.GetFolderPathToNameTable());
            // A non-empty cache is used as is; an empty one, including one just cleared or one for
            // a folder with no dictations, is treated as not yet filled and triggers a rescan.
            if (folder != null && folder.WorkItems.Count > 0)
            {
                lock (folder.workItemSync)
                {
                    // Enumeration holds workItemSync so the refill code below, which writes under
                    // the same lock, cannot change the dictionary during the loop.
                    foreach (KeyValuePair<string, WorkItemProperties> item in folder.WorkItems)
                    {
                        // IsFiltering returning true means the item is kept; each kept item is
                        // wrapped in a new DictationReference.
                        if (filter.IsFiltering(item.Value))
                        {
                            if (dictationList == null)
                            {
                                dictationList = new List<DictationReference>();
                            }

                            // リストにはリファレンスを追加する
                            dictationList.Add(new DictationReference(item.Value));
                        }
                    }
                }
            }
            else
            {   //キャッシュのFolderのWorkItemsがnull（あるいは個数が0）、

                // workItemのリスト取得

                List<WorkItemProperties> itemList;

                // The rescan always asks for index marks, so cached items carry full header data;
                // a failed scan returns false and leaves dictationList null.
                if (!GetDeviceFolderItemsList(targetFolder.TargetPath.PathIs, out itemList, true))
                {
                    return false;
                }

                //  リストを生成されたらキャッシュに登録する

                // ディクテーションの抽出
                object workItemSync = (folder != null) ? folder.workItemSync : new object();
                // With no cached folder, a fresh object is used as the lock target so one block
                // serves both cases; no other thread holds that object.
                lock (workItemSync)
                {
                    // Every scanned item is cached, including those the filter rejects, so the
                    // cache holds the whole folder and later calls with other filters can reuse
                    // it.
                    foreach (WorkItemProperties item in itemList)
                    {
                        if (filter.IsFiltering(item))
                        { 
                            if (dictationList == null)
                            {
                                dictationList = new List<DictationReference>();
                            }

                            // リストにはリファレンスを追加する
                            dictationList.Add(new DictationReference(item));
                        }

                        // キャッシュへ登録する
                        if (folder != null)
                        {
                            // Items whose hash key is null or empty are still returned in
                            // dictationList but are not stored in the cache.
                            string key = item.GetHashKey();

                            if (!string.IsNullOrEmpty(key))
                            {
                                // The indexer replaces an entry already present, so a key added by
                                // another fill or shared by two items does not throw.
                                folder.WorkItems[key] = item;
                            }
                        }
                    }
                }
            }
            // Reaching here means success even if no item matched, in which case dictationList is
            // still null.
            return true;
        }


        /// <summary>
        ///    【WorkItemの一覧取得】
        ///    指定した機器のフォルダ内にある音声ファイル（複数）を
        ///    WorkItemPropertiesのリストとして返します。
        ///    拡張子で指定します。
        /// </summary>
        /// <param name="folderPath">
        ///    巡回するフォルダのパス
        /// </param>
        /// <param name="itemList">
        ///    WorkItemPropertiesのリスト
        /// </param>
        /// <param name="indexmark">
        ///    インデックスマーク情報を取得するか
        /// </param>
        /// <returns>
        ///    成功 : True,
        ///    失敗 : False
        /// </returns>
        internal static bool GetDeviceFolderItemsList(string folderPath, out List<WorkItemProperties> itemList, bool indexmark)
        {
            // The VPN path is taken only when both conditions hold; a non-device folder in VPN
            // mode, or a device folder outside VPN mode, is read through the local file system.
            if (FileOperation.Instance.Processor.IsDeviceFolder(folderPath) &&
                RemoteSession.IsVpnMode)
            {
                return GetDeviceFolderItemsList_VPN(folderPath, out itemList, indexmark);
            }
            else
            {
                return GetDeviceFolderItemsList_NonVPN(folderPath, out itemList, indexmark);
            }
        }


        /// <summary>
        /// Local variant: enumerates the folder with DirectoryInfo and builds one work item per
        /// supported file, with or without index-mark data.
        /// </summary>
        private static bool GetDeviceFolderItemsList_NonVPN(string folderPath, out List<WorkItemProperties> itemList, bool indexmark)
        {
            // itemList is allocated before any check, so callers always get a non-null list, empty
            // on every failure path.
            itemList = new List<WorkItemProperties>();
            if (string.IsNullOrEmpty(folderPath))
            {
                Logging.Error(CLASSNAME, "GetDeviceFolderItemsList_NonVPN", (ResultCode.DEVICE_PRG_PARAM).ToString());
                return false;
            }
            WorkItemProperties workItem = null;

            ArrayList optList = null;
            UsrOtherSettings uos = null;
            // The user's other settings supply the additional formats that extend the supported
            // extension list; without them the scan cannot decide which files to keep.
            FileOperation.Instance.Processor.MyOptionmanager.GetUsrOtherSettings(out uos);
            if (uos == null)
            {
                Logging.Error(CLASSNAME, "GetDeviceFolderItemsList_NonVPN", "GetUsrOtherSettings");
                return false;
            }

            // optList is later matched against so.Extension.ToUpper(), which includes the leading
            // dot, so its entries must be in that upper-case form.
            GetSupportDictationExt(uos.strAdditionalFormat, out optList);

            DirectoryInfo di = null;
            try
            {
                // The DirectoryInfo constructor throws on malformed paths; that is logged and
                // reported as failure rather than propagated.
                di = new DirectoryInfo(folderPath);
            }
            catch (Exception e)
            {
                Logging.Error(CLASSNAME, "GetDeviceFolderItemsList_NonVPN", string.Empty, e);
                return false;
            }

            // A missing directory is a failure, whereas an existing but empty directory is a
            // success with an empty list.
            if (!di.Exists)
            {
                Logging.Error(CLASSNAME, "GetDeviceFolderItemsList_NonVPN", (ResultCode.DEVICE_CMN_NO_DIRECTRY).ToString());
                return false;
            }

            // GetFileSystemInfos returns subdirectories as well as files; subdirectories fail the
            // FileInfo test below and end up in the warning branch.
            FileSystemInfo[] fsi = di.GetFileSystemInfos();
            if (fsi == null)
            {
                Logging.Error(CLASSNAME, "GetDeviceFolderItemsList_NonVPN", "FileSystemInfo[]が取得できなかった");
                // This case is reported as success with an empty list, not as a failure.
                return true;
            }

            // An empty folder is success with an empty list.
            if (fsi.Length <= 0)
            {
                Logging.Debug(CLASSNAME, "GetDeviceFolderItemsList_NonVPN", "このフォルダ中に、ファイルあるいはフォルダは存在しない");
                return true;
            }
            
            foreach (FileSystemInfo so in fsi)
            {
                //WorkItemでディクテーションのリストを巡回してから、リストに入れる
                if ((so is FileInfo) && optList.Contains(so.Extension.ToUpper()))
                {
                    //WorkItemで配列に入れて、Folderの下で渡して表示する
                    if (indexmark)
                    {
                        // The folder listing passes DSSLicenseIDCheck.None, so license IDs never
                        // filter files out here. The single-file overloads default to
                        // MinozaOnly.
                        MakeNewDictationProperty(so as FileInfo, out workItem, false, false, true, DSSLicenseIDCheck.None);
                    }
                    else
                    {
                        // Without index marks the lighter builder is used; its two flags are
                        // passed as false and true, matching the outputManageFile false and
                        // isHeaderError true used in the branch above.
                        MakeNewDictationPropertyWithoutIndex(so as FileInfo, out workItem, false, true);
                    }

                    // A file that yields no work item is logged and skipped, so one unreadable
                    // file does not fail the whole listing.
                    if (workItem == null)
                    {
                        Logging.Error(CLASSNAME, "GetDeviceFolderItemsList_NonVPN", string.Format("{0} は workItemが取得できなかった", so.Name));
                        continue;
                    }
                    itemList.Add(workItem);
                }
                else
                {   //必要無い拡張子ファイル:
                    // Both subdirectories and files with unlisted extensions land here and are
                    // logged at warning level only.
                    Logging.Warn(CLASSNAME, "GetDeviceFolderItemsList_NonVPN", string.Format("{0} は 対象外の拡張子", so.Name));
                    continue;
                }
            }

            return true;
        }

        /// <summary>
        /// VPN variant: reads the device through ClientDeviceDirectory and ClientDeviceFile, lists
        /// files only, and builds items with the _DeviceVpn builders.
        /// </summary>
        private static bool GetDeviceFolderItemsList_VPN(string folderPath, out List<WorkItemProperties> itemList, bool indexmark)
        {
            // As in the local variant, itemList is non-null on every return, including failures.
            itemList = new List<WorkItemProperties>();

            //フォルダパスnullチェック
            if (string.IsNullOrEmpty(folderPath))
            {
                Logging.Error(CLASSNAME, "GetDeviceFolderItemsList_VPN", (ResultCode.DEVICE_PRG_PARAM).ToString());
                return false;
            }

            // Here the existence check comes before the settings lookup, so a missing folder is
            // reported even if settings are unavailable.
            if (!ClientDeviceDirectory.Exists(folderPath))
            {
                Logging.Error(CLASSNAME, "GetDeviceFolderItemsList_VPN", (ResultCode.DEVICE_CMN_NO_DIRECTRY).ToString());
                return false;
            }

            UsrOtherSettings uos = null;
            FileOperation.Instance.Processor.MyOptionmanager.GetUsrOtherSettings(out uos);
            if (uos == null)
            {   //設定情報を取得できなかった時,エラー処理
                Logging.Error(CLASSNAME, "GetDeviceFolderItemsList_VPN", "GetUsrOtherSettings");
                return false;
            }

            ArrayList optList = null;
            GetSupportDictationExt(uos.strAdditionalFormat, out optList);

            // GetFiles returns full paths of files only, so no directory filtering is needed;
            // Path.GetExtension includes the dot, as in the local variant.
            string[] files = ClientDeviceDirectory.GetFiles(folderPath);
            WorkItemProperties workItem;
            foreach (string file in files)
            {
                if (optList.Contains(Path.GetExtension(file).ToUpper()))
                {
                     // Reset on each pass so an item from an earlier file is never added again
                     // when a builder fails.
                     workItem = null;
                     if (indexmark)
                     {
                         // isHeaderError true makes the builder reject files whose header cannot
                         // be opened, or whose format is NONE while unencrypted or with zero
                         // channels.
                         MakeNewDictationProperty_DeviceVpn(file, out workItem, true);
                     }
                     else
                     {
                         MakeNewDictationPropertyWithoutIndex_DeviceVpn(file, out workItem, true);
                     }

                    // Files that produce no item are dropped silently here, unlike the local
                    // variant, which logs them.
                    if (workItem != null)
                    {
                        itemList.Add(workItem);
                    }
                }
            }

            return true;
        }

        #endregion

        #region 【デバイス情報】

        /// <summary>
        /// ディスクボリュームにフラッシュをかける
        /// </summary>
        /// <param name="targetFolder">対象フォルダ</param>
        /// <returns>フェールコード</returns>
        internal ResultCode DeviceFlush(FolderReference targetFolder)
        {
            // With no usable path there is nothing to flush, and SUCCESS is returned.
            ResultCode vpnstatus = ResultCode.SUCCESS;

            if (targetFolder != null && 
                targetFolder.TargetPath != null &&
                targetFolder.TargetPath.PathIs != null)
            {
                // Path2.GetDrivePath reduces the folder path to its drive path, which the string
                // overload then flushes.
                vpnstatus = DeviceFlush(Path2.GetDrivePath(targetFolder.TargetPath.PathIs));
            }

            return vpnstatus;
        }

        /// <summary>
        /// ディスクボリュームにフラッシュをかける
        /// </summary>
        /// <param name="workItem">対象音声ファイル</param>
        /// <returns>フェールコード</returns>
        internal ResultCode DeviceFlush(WorkItemProperties workItem)
        {
            // Same pattern as the folder overload, using the item's FolderPath instead.
            ResultCode vpnstatus = ResultCode.SUCCESS;

            if (workItem != null && workItem.FolderPath != null)
            {
                vpnstatus = DeviceFlush(Path2.GetDrivePath(workItem.FolderPath));
            }

            return vpnstatus;
        }

        /// <summary>
        /// ディスクボリュームにフラッシュをかける
        /// </summary>
        /// <param name="pathRoot">対象パス</param>
        /// <returns>フェールコード</returns>
        internal ResultCode DeviceFlush(string pathRoot)
        {
            // Only a non-empty device-folder path not starting with a backslash is flushed;
            // anything else returns SUCCESS untouched. The first character is taken as the drive
            // letter, so "E:\" flushes volume 'E', and UNC paths such as "\\server\share" are
            // excluded because their first character is not a drive letter.
            ResultCode vpnstatus = ResultCode.SUCCESS;

            //  Nullチェック
            if (pathRoot != null && pathRoot.Length > 0)
            {
                //  デバイスを判定
                if (IsDeviceFolder(pathRoot) && !pathRoot.Substring(0, 1).Equals(@"\"))
                {
                    //  デバイス操作を行う
                    int res = FileOperationDiskVolumeFlush.Exec(pathRoot[0]);
                    // Any non-zero result from Exec becomes DEVICE_PRG_FLUSH_NG; the raw code is
                    // not kept.
                    if (res != 0)
                    {
                        vpnstatus = ResultCode.DEVICE_PRG_FLUSH_NG;
                    }
                }
            }

            return vpnstatus;
        }

        /// <summary>
        /// デバイス用の参照を取得する
        /// </summary>
        /// <param name="deviceFolderRef">デバイス用の参照</param>
        /// <param name="targetFolder">対象フォルダ</param>
        /// <returns>フェールコード</returns>
        internal ResultCode GetDeviceFolderReference(out FolderReference deviceFolderRef, Folder targetFolder)
        {
            // deviceFolderRef stays null on every early error return.
            deviceFolderRef = null;

            //  パラメタチェック
            if (targetFolder == null)
            {
                return ResultCode.DEVICE_PRG_PARAM;
            }

            //  ディスクボリュームの文字－デバイスの対応付けができているか
            if (myDeviceInfo == null || myDeviceInfo.Count == 0)
            {
                // myDeviceInfo maps drive letters to connected devices; with no entries no folder
                // can be resolved to a device.
                return ResultCode.PROPERTY_NO_DEVICE_INFO;
            }

            //  機器情報を取得
            FileOperationDeviceInfo deviceInfo = GetDeviceInfoFromDrive(Path2.GetDrivePath(targetFolder.TargetPath));
            // The drive of targetFolder.TargetPath selects the device entry; a drive with no
            // mapped device gives PROPERTY_NO_DEVICE_INFO.
            if (deviceInfo == null)
            {
                return ResultCode.PROPERTY_NO_DEVICE_INFO;
            }


            //  基本フォルダタイプからデバイス用のフォルダタイプに変換
            //  PC        : FolderType.FolderA, FolderType.FolderB, ...
            //  Device    : DeviceFolderType.Draft, DeviceFolderType.Submit, ...

            uint deviceFolderType = 0;
            // FolderA to FolderG map to the zero-based device folder indexes 0 to 6, for example
            // FolderC gives 2; any other folder type fails with DEVICE_PRG_FLDR_TYPE.
            switch (targetFolder.MyFolderType)
            {
                case FolderType.FolderA:
                    deviceFolderType = (uint)0;
                    break;

                case FolderType.FolderB:
                    deviceFolderType = (uint)1;
                    break;

                case FolderType.FolderC:
                    deviceFolderType = (uint)2;
                    break;

                case FolderType.FolderD:
                    deviceFolderType = (uint)3;
                    break;

                case FolderType.FolderE:
                    deviceFolderType = (uint)4;
                    break;

                case FolderType.FolderF:
                    deviceFolderType = (uint)5;
                    break;

                case FolderType.FolderG:
                    deviceFolderType = (uint)6;
                    break;

                default:
                    return ResultCode.DEVICE_PRG_FLDR_TYPE;
            }

            //　フォルダIDを取得
            int folderId = GetFolderID(targetFolder.TargetPath);
            // A folder ID of 0 is treated as not found.
            if (folderId == 0)
            {
                return ResultCode.PROPERTY_NO_DEVICE_INFO;
            }


            deviceFolderRef = new FolderReference(targetFolder.TargetPath, targetFolder.MyFolderType, folderId, true);

            if (deviceFolderRef != null)
            {
                // デバイスのプロパティ情報を保持していない場合は、デバイスから取得する
                if (deviceInfo.devicePropertyInfo == null && deviceInfo.workTypeList == null)
                {
                    // デバイスに接続
                    Device device = GetDeviceFromDrive(Path2.GetDrivePath(targetFolder.TargetPath));
                    // When neither property info nor a work type list is cached, the device is
                    // queried live. AutoCriticalSection holds the device's communication lock for
                    // the using block; if IsEnable is false the query is skipped and the reference
                    // keeps only its constructor data.
                    using (AutoCriticalSection tcs = new AutoCriticalSection(device, DeviceObjectKind.Communication))
                    {
                        // use device
                        if (tcs.IsEnable())
                        {
                            // The device query takes a one-based folder number, so FolderA (index
                            // 0) is requested as 1 and FolderG (index 6) as 7; the cached overload
                            // below takes the zero-based index directly.
                            bool ret = SetFolderInfoFromFolderProperty(device.storageDev, (uint)(1 + deviceFolderType), ref deviceFolderRef);
                            if (ret == false)
                            {
                                // A failed device query discards the reference, which then reaches
                                // SetFolderGeneralData as null.
                                deviceFolderRef = null;
                            }
                        }
                    }
                }
                else
                {
                    // The cached path is used when either the property info or the work type list
                    // is present; its return value is not checked.
                    SetFolderInfoFromFolderProperty(deviceInfo.devicePropertyInfo, deviceInfo.workTypeList, deviceInfo.oldDevicePropertyInfo, deviceFolderType, ref deviceFolderRef);
                }

                // デバイスフォルダIDと一般的な情報を設定する
                SetFolderGeneralData(deviceFolderRef);
            }

            // Returned whenever the type mapping and folder ID checks passed, including when the
            // device query set deviceFolderRef to null.
            return ResultCode.SUCCESS;
        }

        #endregion




        /// <summary>
        /// Keeps the header-error check off and uses the default MinozaOnly license filtering.
        /// </summary>
        internal static bool MakeNewDictationProperty(FileInfo fileInfo, out WorkItemProperties workItem, bool outputManageFile)
        {
            // Besides the summary's defaults, this overload also leaves rwFolderXml false, so the
            // folder XML is neither merged nor written.
            return MakeNewDictationProperty(fileInfo, out workItem, false, outputManageFile, false);
        }

        internal static bool MakeNewDictationProperty(
            FileInfo fileInfo,
            out WorkItemProperties workItem,
            bool rwFolderXml,
            bool outputManageFile,
            bool isHeaderError
        )
        {
            // Omitting the license check mode selects MinozaOnly, so PCM and WAVE files with
            // another license ID produce no work item.
            return MakeNewDictationProperty(fileInfo, out workItem, rwFolderXml, outputManageFile, isHeaderError, DSSLicenseIDCheck.MinozaOnly);
        }

        /// <summary>
        /// Full builder: opens the DSS header, optionally rejects bad headers and non-matching
        /// license IDs, then fills a WorkItemProperties from header data or, without a usable
        /// header, from file-system data, and can merge or write the folder XML and the management
        /// file.
        /// </summary>
        internal static bool MakeNewDictationProperty(
            FileInfo fileInfo,
            out WorkItemProperties workItem,
            bool rwFolderXml,
            bool outputManageFile,
            bool isHeaderError,
            DSSLicenseIDCheck licenseIDCheck
        )
        {
            // 出力情報
            bool ret = false;
            // workItem stays null for every rejection before the object is created, which is how
            // the folder scan detects unusable files.
            workItem = null;

            // 入力チェック
            if (fileInfo == null)
            {
                Logging.Error(CLASSNAME, "MakeNewDictationProperty", (ResultCode.DEVICE_PRG_PARAM).ToString());
                return ret;
            }

            // ファイルが存在しない時,処理を抜ける
            if (!fileInfo.Exists)
            {
                // A missing file fails before the header is touched.
                Logging.Error(CLASSNAME, "MakeNewDictationProperty", Logging.ResArgs(ResultCode.DEVICE_CMN_FILE_NOT_FOUND, fileInfo.FullName));
                return ret;
            }

            // 現在の例外処理状態保持
            bool dsscState = DssHeaderControl.EnableThrowException;
            // EnableThrowException is a static flag; it is turned off so header parsing reports
            // problems through null or status values, and the finally block below restores the
            // caller's value on every exit, including the early returns inside using.
            DssHeaderControl.EnableThrowException = false;
            try
            {
            // The using block disposes the header control on every exit; GetHeaderControl may
            // return null, which each branch below checks.
            using (DssHeaderControl dss = DssHeaderControl.GetHeaderControl(fileInfo.FullName, false))
            {
                // ヘッダエラー処理
                if (isHeaderError)
                {
                    // A null header control is rejected only when isHeaderError is set; otherwise
                    // a file-system-only item is built further down.
                    if (dss == null)
                    {
                        return false;
                    }

                    if (dss.FileFormat == DssFileFormat.NONE)
                    {
                        if (dss.EncryptionStatus == DssEncryptStatus.OFF || dss.QualityDetail.Channels == 0)
                        {
                            return false;
                        }
                    }
                }

                // ライセンスチェック処理
                if (licenseIDCheck != DSSLicenseIDCheck.None && dss != null)
                {
                    // Only PCM and WAVE files are license-checked; other formats pass. Under
                    // MinozaOnly, a PCM or WAVE file with any license ID other than MINOZA yields
                    // no item; under None, or with no header control, the check is skipped.
                    if (dss.FileFormat == DssFileFormat.PCM || dss.FileFormat == DssFileFormat.WAVE)
                    {
                        if (licenseIDCheck == DSSLicenseIDCheck.MinozaOnly)
                        {
                            if (dss.LicenseID != DssLicenseID.MINOZA)
                            {
                                return false;
                            }
                        }
                    }
                }

                // From here on workItem is non-null, even if the filling below fails.
                workItem = new WorkItemProperties(WorkItemKind.Dictation);
                workItem.OptionItemData = new Queue<DssOptionItem>(10);

                if (dss != null)
                {
                    workItem.FileFormat = dss.FileFormat;

                    // An encrypted file whose format reads as NONE gets its format from the file
                    // name instead.
                    if (workItem.FileFormat == DssFileFormat.NONE && dss.EncryptionStatus == DssEncryptStatus.ON)
                    {
                        workItem.FileFormat = FileOperationUtilities.GetEncryptedFileFormatFromPath(fileInfo.Name);
                    }
                }
                else
                {
                    // With no header control the item keeps format NONE and only the file-system
                    // fields set after the header block.
                    workItem.FileFormat = DssFileFormat.NONE;
                }

                // If anything in this block throws, the exception is logged and the method returns
                // false, but workItem keeps the partly filled object.
                try
                {
                    // ヘッダ情報を取得
                    if (dss != null)
                    {
                        DssHeaderInfo dssHeaderInfo = default(DssHeaderInfo);
                        // The header path needs both a header and a successful GetHeaderInfo;
                        // otherwise the fallback uses file dates and fixed defaults.
                        if (dss.HasHeader && dss.GetHeaderInfo(out dssHeaderInfo) == DSS.DssFormat.DssHeaderResult.Success)
                        {
                            // インデックスマーク付きファイルとしてファイルを取得

                            // プロセスとステータスの内部構造体をListViewのカラムに変換
                            DictationProcess _dictationStatus;
                            DictationStatus _recognitionStatus;
                            // outputManageFile selects which conversion of the header's process
                            // and status words is used.
                            if (outputManageFile)
                            {
                                // プロセスとステータスの内部構造体をListViewのカラムに変換
                                FileOperationUtilities.ConvertDictationProcessStatus(
                                    dssHeaderInfo.ProcessWord,
                                    dssHeaderInfo.StatusWord,
                                    out _dictationStatus,
                                    out _recognitionStatus);
                            }
                            else
                            {
                                // プロセスとステータスの内部構造体をListViewのカラムに変換
                                FileOperationUtilities.ConvertDictationProcessStatusWithoutManagefile(
                                    dssHeaderInfo.ProcessWord,
                                    dssHeaderInfo.StatusWord,
                                    out _dictationStatus,
                                    out _recognitionStatus);
                            }


                            workItem.AuthorID = dssHeaderInfo.AuthorID;
                            workItem.CompletedDate = dssHeaderInfo.RecEndDateTime;
                            workItem.CreatedDate = dssHeaderInfo.RecStartDateTime;
                            workItem.DictationProcess = _dictationStatus;
                            workItem.DictationStatus = _recognitionStatus;
                            // IndexMark is set only when the header has at least one mark;
                            // otherwise it keeps its constructor value.
                            if (dssHeaderInfo.IndexMarks != null && 0 < dssHeaderInfo.IndexMarks.Length)
                            {
                                workItem.IndexMark = new List<int>(dssHeaderInfo.IndexMarks);
                            }

                            workItem.IsLocked = dssHeaderInfo.AttributeFlag == DssAttributeFlag.READONLY ? true : false;
                            workItem.LicenseID = dssHeaderInfo.LicenseID;
                            workItem.ObjectWord = dssHeaderInfo.ObjectWord;
                            workItem.PriorityLevel = dssHeaderInfo.PriorityLevel;
                            workItem.TypistID = dssHeaderInfo.TypistID;
                            workItem.JobNumber = dssHeaderInfo.JobNumber;

                        }
                        else
                        {
                            // ヘッダ情報がない機器の場合、デバイス情報を取得
                            TimeSpan _dur = new TimeSpan(0, 0, 0, 0, dss.RecTimeLength);

                            // RecTimeLength is passed as milliseconds, so a last write time of
                            // 10:00:00 with RecTimeLength 90000 gives a completed date of
                            // 10:01:30; the lock state comes from the file's read-only flag.
                            workItem.CreatedDate = fileInfo.LastWriteTime;
                            workItem.CompletedDate = workItem.CreatedDate + _dur;
                            workItem.DictationProcess = DictationProcess.None;
                            workItem.DictationStatus = DictationStatus.Prepared;
                            workItem.IsLocked = fileInfo.IsReadOnly;
                            workItem.PriorityLevel = 7;
                        }
                        // RecordingTime and the fields below are set from the header control in
                        // both the header and fallback cases.
                        workItem.RecordingTime = dss.RecTimeLength;

                        workItem.IsEncrypted = dss.EncryptionStatus == DssEncryptStatus.ON ? true : false;

                        // 取得した属性情報を読み取り専用属性に反映する
                        try
                        {
                            // The file's read-only attribute on disk is made to match IsLocked; a
                            // failure here is logged and does not fail the item.
                            fileInfo.IsReadOnly = workItem.IsLocked;
                        }
                        catch (Exception e)
                        {
                            Logging.Error(CLASSNAME, "MakeNewDictationProperty", string.Empty, e);
                        }
                        workItem.Notes = dss.Notes;
                        workItem.PlaybackPosition = dss.PlaybackPosition;
                        workItem.PriorityStatus = dss.PriorityStatus;
                        workItem.QualityDetail = dss.QualityDetail;
                        FileOperationUtilities.GetOptionItemData(dss.OptionItems, workItem);
                        workItem.WorkTypeID = dss.WorkTypeID;

                        DssHeaderVerbalComments vc = dss.VerbalComments;
                        // The verbal comment items are copied into a new list owned by the work
                        // item.
                        workItem.VerbalComment = new List<DssVerbalComment>(vc.Items);
                    }

                    // 上記以外のプロパティを設定
                    workItem.Author = new UserInfo(Environment.MachineName, Environment.UserName);
                    workItem.BackupDate = DateTime.MinValue;
                    workItem.DeletedDate = DateTime.MinValue;
                    workItem.DownloadDate = fileInfo.CreationTime;
                    workItem.LastMovedDate = DateTime.Now;
                    workItem.EditHistory = null;
                    workItem.FileName = fileInfo.Name;
                    workItem.FileSize = fileInfo.Length;

                    // FolderPath is the text before the last separator of FullName, so
                    // "E:\DSS_FLDA\a.dss" gives "E:\DSS_FLDA".
                    workItem.FolderPath = fileInfo.FullName.Substring(0, fileInfo.FullName.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
                    // A new GUID is generated on every call, so building the same file twice
                    // yields two different GUIDs.
                    workItem.GUID = Guid.NewGuid();
                    workItem.InstructionCommentName = "";
                    workItem.LastSentInfo = null;
                    workItem.LinkFilePath = "";
                    workItem.VRWorkDoc = "";
                    workItem.OriginalLocation = "";

                    workItem.ReceiveInfo = null;

                    workItem.TranscriptionCompletedDate = DateTime.MinValue;
                    workItem.Transcriptionist = null;
                    workItem.TranscriptionStartedDate = DateTime.MinValue;
                    // VoiceRecognition is derived before the _UNDEFINED reset below, so it
                    // reflects the converted process value.
                    workItem.VoiceRecognition = workItem.DictationProcess == DictationProcess.VR;

                    workItem.RecognitionDone = false;

                    // 不正なディクテーションの文字化け対応
                    if (workItem.DictationProcess == DictationProcess._UNDEFINED || workItem.DictationStatus == DictationStatus._UNDEFINED)
                    {
                        // If either value is _UNDEFINED, both are reset together so the item never
                        // carries a half-valid pair.
                        workItem.DictationProcess = DictationProcess.None;
                        workItem.DictationStatus = DictationStatus.Prepared;
                    }

                    // ファイルパスからロケーションステータスにマッピングしておく
                    if (Folder.IsNetworkFolder(workItem.FolderPath))
                    {
                        // Location is changed only for network folders; other items keep the
                        // constructor's value.
                        workItem.Location = LocationStatus.NETWORK; // ネットワーク上にある
                    }

                    // フォルダのXMLファイルを参照して、ワークアイテムを取得する
                    if (rwFolderXml)
                    {
                        // DSSXMLファイルをワークアイテムにマージする
                        // 「+StepComment」のみ対応しているので、他とする場合は要検討
                        MargeVoiceFolderToDictation(workItem, false);
                    }

                    // ret is set after the optional folder XML merge above; an exception from the
                    // management file write below is logged but the method still returns true.
                    ret = true;
                    // The flag is restored before the management file is written, so that step
                    // runs under the caller's setting; the finally block restores it again.
                    DssHeaderControl.EnableThrowException = dsscState;
                    // 「編集チェック結果」などを「管理ファイル」に保存する
                    if (outputManageFile)
                    {
                        // The management file is saved for the audio file's path; the folder XML
                        // is written only when rwFolderXml is also set.
                        DictationXML dictUtil = new DictationXML(fileInfo.FullName, workItem.ObjectKind);
                        dictUtil.SaveAllLocked(workItem);

                        // フォルダのXMLファイルに情報を吐き出す
                        if (rwFolderXml)
                        {
                            WriteVoiceFolderItem(workItem);
                        }
                    }
                }
                catch (Exception e)
                {
                    Logging.Error(CLASSNAME, "MakeNewDictationProperty", string.Empty, e);
                }
            }
            }
            finally
            {
                // Runs on every exit path, including the early returns inside the using block.
                DssHeaderControl.EnableThrowException = dsscState;
            }
            return ret;
        }

        /// <summary>
        /// デバイスにある音声ファイルより、ディクテーションのプロパティを取得する
        /// </summary>
        /// <param name="file">デバイス上の音声ファイル</param>
        /// <param name="workItem">ディクテーションのプロパティ</param>
        /// <param name="isHeaderError">
        ///    true  : ヘッダ情報がエラーとなる場合は例外とする
        ///    false : ヘッダ情報がエラーとならない
        /// </param>
        /// <returns>成功:true 失敗:false</returns>
        internal static bool MakeNewDictationProperty_DeviceVpn(string file, out WorkItemProperties workItem, bool isHeaderError)
        {
            // 出力情報
            bool ret = false;
            // Same contract as the local builder: workItem is null on every rejection before the
            // object is created.
            workItem = null;

            // 入力チェック
            if (string.IsNullOrEmpty(file))
            {
                Logging.Error(CLASSNAME, "MakeNewDictationProperty_DeviceVpn", (ResultCode.DEVICE_PRG_PARAM).ToString());
                return ret;
            }

            // ファイル存在確認
            if (!ClientDeviceFile.Exists(file))
            {
                Logging.Error(CLASSNAME, "MakeNewDictationProperty_DeviceVpn", Logging.ResArgs(ResultCode.DEVICE_CMN_FILE_NOT_FOUND, file));
                return ret;
            }

            // ファイルの情報を予め取得しておく
            DateTime lastWriteTime = new DateTime();
            DateTime creationTime = new DateTime();
            FileAttributes attributes = FileAttributes.Normal;
            long length = 0;

            // Dates, attributes and length are read through ClientDeviceFile before the header is
            // opened; any failure there returns false before any parsing.
            try
            {
                lastWriteTime = ClientDeviceFile.GetLastWriteTime(file);
                creationTime = ClientDeviceFile.GetCreationTime(file);
                attributes = ClientDeviceFile.GetAttributes(file);
                length = ClientDeviceFile.Length(file);
            }
            catch (Exception)
            {
                Logging.Error(CLASSNAME, "MakeNewDictationProperty_DeviceVpn", string.Format("ファイル属性の取得に失敗({0}", file));
                return ret;
            }

            // 現在の例外処理状態保持
            bool dsscState = DssHeaderControl.EnableThrowException;
            // Same save, disable and restore handling of the static flag as the local builder.
            DssHeaderControl.EnableThrowException = false;
            try
            {
            // The second argument here is true, where the local builder passes false.
            using (DssHeaderControl dss = DssHeaderControl.GetHeaderControl(file, true))
            {
                // ヘッダエラー処理
                if (isHeaderError)
                {
                    if (dss == null)
                    {
                        return false;
                    }

                    if (dss.FileFormat == DssFileFormat.NONE)
                    {
                        if (dss.EncryptionStatus == DssEncryptStatus.OFF || dss.QualityDetail.Channels == 0)
                        {
                            return false;
                        }
                    }
                }

                // There is no license ID check in this builder, so PCM or WAVE files with any
                // license produce an item.
                workItem = new WorkItemProperties(WorkItemKind.Dictation);
                workItem.OptionItemData = new Queue<DssOptionItem>(10);

                if (dss != null)
                {
                    workItem.FileFormat = dss.FileFormat;
                    if (workItem.FileFormat == DssFileFormat.NONE && dss.EncryptionStatus == DssEncryptStatus.ON)
                    {
                        // The encrypted-format lookup receives the full path here, not just the
                        // file name.
                        workItem.FileFormat = FileOperationUtilities.GetEncryptedFileFormatFromPath(file);
                    }
                }
                else
                {
                    workItem.FileFormat = DssFileFormat.NONE;
                }

                try
                {
                    // ヘッダ情報を取得
                    if (dss != null)
                    {
                        DssHeaderInfo dssHeaderInfo = default(DssHeaderInfo);
                        if (dss.HasHeader && dss.GetHeaderInfo(out dssHeaderInfo) == DSS.DssFormat.DssHeaderResult.Success)
                        {
                            // --- ヘッダ情報が正しい ---

                            // プロセスとステータスの内部構造体をListViewのカラムに変換
                            DictationProcess _dictationStatus;
                            DictationStatus _recognitionStatus;

                            // This builder always uses the conversion without the management file
                            // and never writes one.
                            FileOperationUtilities.ConvertDictationProcessStatusWithoutManagefile(
                                dssHeaderInfo.ProcessWord,
                                dssHeaderInfo.StatusWord,
                                out _dictationStatus,
                                out _recognitionStatus);

                            workItem.AuthorID = dssHeaderInfo.AuthorID;
                            workItem.CompletedDate = dssHeaderInfo.RecEndDateTime;
                            workItem.CreatedDate = dssHeaderInfo.RecStartDateTime;
                            workItem.DictationProcess = _dictationStatus;
                            workItem.DictationStatus = _recognitionStatus;
                            if (dssHeaderInfo.IndexMarks != null && 0 < dssHeaderInfo.IndexMarks.Length)
                            {
                                workItem.IndexMark = new List<int>(dssHeaderInfo.IndexMarks);
                            }

                            workItem.IsLocked = dssHeaderInfo.AttributeFlag == DssAttributeFlag.READONLY ? true : false;
                            workItem.LicenseID = dssHeaderInfo.LicenseID;
                            workItem.ObjectWord = dssHeaderInfo.ObjectWord;
                            workItem.PriorityLevel = dssHeaderInfo.PriorityLevel;
                            workItem.TypistID = dssHeaderInfo.TypistID;
                            workItem.JobNumber = dssHeaderInfo.JobNumber;

                        }
                        else
                        {
                            // --- ヘッダ情報に問題 または ヘッダ情報がない ---

                            TimeSpan _dur = new TimeSpan(0, 0, 0, 0, dss.RecTimeLength);

                            // The fallback uses the last write time captured earlier, plus
                            // RecTimeLength in milliseconds for the completed date.
                            workItem.CreatedDate = lastWriteTime;
                            workItem.CompletedDate = workItem.CreatedDate + _dur;
                            workItem.DictationProcess = DictationProcess.None;
                            workItem.DictationStatus = DictationStatus.Prepared;
                            // The file counts as locked whenever its ReadOnly attribute is set,
                            // including combinations such as ReadOnly | Archive.
                            workItem.IsLocked = ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly);
                            workItem.PriorityLevel = 7;
                        }
                        workItem.RecordingTime = dss.RecTimeLength;

                        workItem.IsEncrypted = dss.EncryptionStatus == DssEncryptStatus.ON ? true : false;

                        // 取得した属性情報を読み取り専用属性に反映する
                        try
                        {
                            // att is exactly ReadOnly or Normal. When the current attributes
                            // differ, they are replaced whole, so a file with Archive set and
                            // IsLocked false is rewritten as Normal, dropping Archive.
                            FileAttributes att = FileAttributes.Normal;
                            if (workItem.IsLocked)
                            {
                                att = FileAttributes.ReadOnly;
                            }
                            
                            if (attributes != att)
                            {
                                // Attributes are written only when they differ, which avoids a
                                // call on files already in the target state.
                                ClientDeviceFile.SetAttributes(file, att);
                            }
                        }
                        catch (Exception)
                        {
                            Logging.Error(
                                CLASSNAME, 
                                "MakeNewDictationProperty_DeviceVpn",
                                string.Format("ファイル属性の設定に失敗({0})", file));

                            //  属性情報の変化で異常を返却してはいけないため
                            //  ここでは何もしない
                        }
                        workItem.Notes = dss.Notes;
                        workItem.PlaybackPosition = dss.PlaybackPosition;
                        workItem.PriorityStatus = dss.PriorityStatus;
                        workItem.QualityDetail = dss.QualityDetail;
                        FileOperationUtilities.GetOptionItemData(dss.OptionItems, workItem);
                        workItem.WorkTypeID = dss.WorkTypeID;
                        DssHeaderVerbalComments vc = dss.VerbalComments;
                        workItem.VerbalComment = new List<DssVerbalComment>(vc.Items);
                    }

                    // 上記以外のプロパティを設定
                    workItem.Author = new UserInfo(Environment.MachineName, Environment.UserName);
                    workItem.BackupDate = DateTime.MinValue;
                    workItem.DeletedDate = DateTime.MinValue;
                    // DownloadDate comes from the creation time captured before parsing, not from
                    // a fresh query.
                    workItem.DownloadDate = creationTime;
                    workItem.LastMovedDate = DateTime.Now;
                    workItem.EditHistory = null;
                    
                    //  ファイルパスよりファイル名を取得
                    workItem.FileName = Path.GetFileName(file);
                    
                    // FileSize uses the length read up front; FolderPath below comes from
                    // Path.GetDirectoryName of the full path.
                    workItem.FileSize = length;

                    //  ファイルパスよりフォルダパスを取得
                    workItem.FolderPath = Path.GetDirectoryName(file);
                    workItem.GUID = Guid.NewGuid();
                    workItem.InstructionCommentName = "";
                    workItem.LastSentInfo = null;
                    workItem.LinkFilePath = "";
                    workItem.VRWorkDoc = "";
                    workItem.OriginalLocation = "";

                    workItem.ReceiveInfo = null;

                    workItem.TranscriptionCompletedDate = DateTime.MinValue;
                    workItem.Transcriptionist = null;
                    workItem.TranscriptionStartedDate = DateTime.MinValue;
                    workItem.VoiceRecognition = workItem.DictationProcess == DictationProcess.VR;
       
                    // 不正なディクテーションの文字化け対応
                    if (workItem.DictationProcess == DictationProcess._UNDEFINED || workItem.DictationStatus == DictationStatus._UNDEFINED)
                    {
                        workItem.DictationProcess = DictationProcess.None;
                        workItem.DictationStatus = DictationStatus.Prepared;
                    }

                    // ファイルパスからロケーションステータスにマッピングしておく
                    if (Folder.IsNetworkFolder(workItem.FolderPath))
                    {
                        // As in the local builder, only network folders change Location.
                        workItem.Location = LocationStatus.NETWORK; // ネットワーク上にある
                    }

                    // This builder has no folder XML merge and no management file step, so success
                    // is set once the fields are filled.
                    ret = true;
                    DssHeaderControl.EnableThrowException = dsscState;
                }
                catch (Exception e)
                {
                    // As in the local builder, workItem keeps the partly filled object when this
                    // catch runs, while ret stays false.
                    Logging.Error(CLASSNAME, "MakeNewDictationProperty_DeviceVpn", string.Empty, e);
                }
            }
            }
            finally
            {
                // Restores the caller's flag on every exit, including the early returns inside the
                // using block.
                DssHeaderControl.EnableThrowException = dsscState;
            }
            return ret;
        }
    }
}

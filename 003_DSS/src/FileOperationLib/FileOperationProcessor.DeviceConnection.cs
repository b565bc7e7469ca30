/*
 * Keeps the PC folder tree (myPCFolderRoot) and the per-device records (myDeviceInfo) in step with
 * folder management info and with storage devices as they connect and disconnect. It also resolves
 * dictation files for automatic sending to FTP or e-mail folders. Device registration runs in two
 * steps: RegisterStorageDeviceInfo reads the device's folder and media information and prepares a
 * root FolderReference and media value, and RegisterStorageDeviceFolder takes those kinds of
 * values to build the folder tree and raise notifications. UnRegisterStorageDeviceFolder undoes
 * registration by drive. Access to the shared tree is serialized on PCFolderRootSync, and access
 * to the device records on DeviceIntoRootSync.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using DSS.FileOperationLib.Log;
using DSS.FileOperationLib.CommandParams;
using DSS.DeviceOperation;
using DSS.FolderLib;
using DSS.DictationLib;
using DSS;
using System.Windows.Forms;

namespace DSS.FileOperationLib
{
    internal partial class FileOperationProcessor
    {
        #region バックアップフォルダツリー確認
        /// <summary>
        /// バックアップしたフォルダツリーを管理情報と照合して再構築する
        /// </summary>
        /// <returns>正常ならtrue</returns>
        internal bool CheckBackupedFolderTree()
        {
            // A null or empty tree returns false at once; the failure cleanup further down is not
            // reached, so the existing dictionary is left as it is.
            if (myPCFolderRoot == null || myPCFolderRoot.Count <= 0)
            {
                Logging.Error(CLASSNAME, "CheckBackupedFolderTree", "myPCFolderRoot is null");
                return false;
            }

            FolderLib.Folder folder = null;
            List<string> containedList = null;
            // Keyed by TargetPath, this starts as every non-device folder in the tree; each folder
            // matched by a management entry is taken out, and whatever remains is removed from the
            // tree afterwards.
            Dictionary<string, FolderLib.Folder> unmanagedFolders = new Dictionary<string, FolderLib.Folder>();
            FolderManageInfo[] manageInfos = folderDesignFacade.GetAllFolders();
            manageInfos = folderDesignFacade.SortFolder(manageInfos);
            bool result = true;

            // The whole reconciliation runs under PCFolderRootSync, so other code that locks the
            // same object never sees the tree half rebuilt.
            object lockObject = PCFolderRootSync;
            lock (lockObject)
            {
                try
                {
                    // デバイスフォルダを除外
                    List<string> deviceKeys = new List<string>();
                    // Device folders are dropped first, so they are neither treated as unmanaged
                    // nor re-initialized below; keys are gathered into a separate list because
                    // removing entries while enumerating the dictionary would throw.
                    foreach (KeyValuePair<string, FolderLib.Folder> item in myPCFolderRoot)
                    {
                        if (IsDeviceFolder(item.Value))
                        {
                            deviceKeys.Add(item.Key);
                        }
                    }
                    foreach (string key in deviceKeys)
                    {
                        myPCFolderRoot.Remove(key);
                    }

                    foreach (KeyValuePair<string, FolderLib.Folder> item in myPCFolderRoot)
                    {
                        unmanagedFolders[item.Value.TargetPath] = item.Value;
                    }

                    // 管理情報にあるフォルダを登録
                    foreach (FolderManageInfo info in manageInfos)
                    {
                        // Virtual folders and entries with an empty path are skipped, so they
                        // neither add a folder nor protect an existing one from removal.
                        if (!IsVirtualFolder(info.FolderType) && !string.IsNullOrEmpty(info.FolderPath))
                        {
                            // When no folder in the tree matches the managed path it is added
                            // through EntryToPCFolderRoot; when one does match, it is kept by
                            // removing it from the unmanaged set.
                            folder = GetFolderFromPath(info.FolderPath);
                            if (folder == null)
                            {
                                Logging.Info(CLASSNAME, "CheckBackupedFolderTree", "Call EntryToPCFolderRoot");
                                EntryToPCFolderRoot(info.FolderPath, 1);
                            }
                            else
                            {
                                unmanagedFolders.Remove(folder.TargetPath);
                            }
                        }
                    }

                    // 管理情報にないフォルダを削除
                    foreach (KeyValuePair<string, FolderLib.Folder> item in unmanagedFolders)
                    {
                        // For each leftover unmanaged folder, every path reported under it that
                        // still resolves to a folder is removed from the tree by its TargetPath
                        // key; paths that no longer resolve are ignored.
                        GetContainedUnderTargetFolder(item.Value.TargetPath, out containedList);
                        if (containedList != null && 0 < containedList.Count)
                        {
                            foreach (string containedPath in containedList)
                            {
                                folder = GetFolderFromPath(containedPath);
                                if (folder != null)
                                {
                                    myPCFolderRoot.Remove(folder.TargetPath);
                                }
                            }
                        }
                    }
                    unmanagedFolders.Clear();

                    // Each folder that survives is re-initialized with its own extension list
                    // after the tree has changed.
                    foreach (KeyValuePair<string, FolderLib.Folder> item in myPCFolderRoot)
                    {
                        item.Value.Initialize(item.Value.Extentions);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception aborts the rest of the rebuild; removals already made stay in
                    // place until the failure handling below runs.
                    Logging.Error(CLASSNAME, "CheckBackupedFolderTree", string.Empty, ex);
                    result = false;
                }
            }

            // On failure every folder still in the tree is terminated and the tree is replaced by
            // a new empty dictionary. This runs after PCFolderRootSync has been released.
            if (!result)
            {
                foreach (KeyValuePair<string, FolderLib.Folder> item in myPCFolderRoot)
                {
                    item.Value.Terminate();
                }
                myPCFolderRoot = new Dictionary<string, FolderLib.Folder>();
            }
            return result;
        }
        #endregion

        #region Dictation文書・民間Dictation文書取得
        /// <summary> 
        /// Dictation文書・民間Dictation文書取得
        /// </summary> 
        /// <param name="folder">夫々Dictation指定フォルダ</param> 
        /// <param name="filepathList">保存先フォルダパスのリスト</param> 
        /// <returns>
        /// Dictation文書・民間Dictation文書リスト
        /// ただし取得できたないものは空
        /// </returns> 
	    internal List<DictationReference> GetDictationReferenceList(FolderReference folder, string[] filepathList)
	    {
            // Files whose work-item properties are not found in either location are left out, so
            // the returned list can be shorter than filepathList or empty.
            List<DictationReference> list = new List<DictationReference>();
            FolderLib.Folder targetFolder = null;
            foreach (string filepath in filepathList)
            {
                try
                {
                    // Only the file name is kept and it is combined with the folder's root path;
                    // for example "C:\in\a.dss" becomes a.dss under that root before the cache
                    // lookup.
                    string targetRootPath = folder.TargetPath.PathIs;
                    string destPath = Path2.Combine(
                        targetRootPath,
                        Path.GetFileName(filepath));
                    // If no folder resolves for a file, the method returns immediately with the
                    // references collected so far, and the remaining files are not examined.
                    targetFolder = GetFolderAutoJudge(folder, destPath);
                    if (targetFolder == null)
                    {
                        return list;
                    }
			        
			        WorkItemProperties workItemProperties = GetWorkItemPropertiesFromCache(targetFolder, destPath);
                    //オフラインパス配下に存在する場合がある
					if ((workItemProperties == null) && (!string.IsNullOrEmpty(targetFolder.OfflinePath)))
                    {
                        destPath = Path2.Combine(
                            targetFolder.OfflinePath,
                            Path.GetFileName(filepath));
                        workItemProperties = GetWorkItemPropertiesFromCache(targetFolder, destPath);
                    }

                    if (workItemProperties != null)
                    {
                        DictationReference dicRefe = new DictationReference(workItemProperties);
                        list.Add(dicRefe);
                    }
                }
                catch (Exception)
                {
                    // ユーザーが作成したファイルの場合に発生することが想定される
                }
            }
            return list;
        }
        #endregion
        #region フォルダ自動送信
        /// <summary>
        /// フォルダ自動送信制御
        /// </summary>
        /// <param name="srcFolder">検索フォルダ</param>
        /// <param name="srcFileList">検索ファイル名リスト</param>
        /// <param name="commandSpec">コマンド仕様</param>
        /// <returns>正常ならResultCode.Sucess</returns>
        internal ResultCode FolderAutoSend(FolderReference srcFolder, string[] srcFileList, out CommandSpecification commandSpec)
        {
            // The defaults are returned unchanged (AbnormalProcess, and a PasteFile specification
            // built with false) unless the outgoing folder type is DictationFTP or DictationEmail.
            ResultCode result = ResultCode.AbnormalProcess;
            commandSpec = new CommandSpecification(false, AsyncCommand.PasteFile); 
            FolderType outType = GetFolderAutoSendOutFolderType(srcFolder);
            if ((outType == FolderType.DictationFTP)
             || (outType == FolderType.DictationEmail))
            {
                // 転送先フォルダに転送必要がある(Dictation・民間Dictation)
                List<DictationReference> results = GetDictationReferenceList(srcFolder, srcFileList);

                // Folderは  srcFolder ファイルは results
                result = FolderAutoSendExec(srcFolder, results, outType,out commandSpec);
            }
            return result;
        }

        /// <summary>
        /// 同じフォルダを指定したパラメータを一つにまとめる
        /// </summary>
        /// <param name="srcParamList">パラメータリスト</param>
        /// <returns>まとめたパラメータリスト</returns>
        internal static List<AutoSendParam> saitekika(List<AutoSendParam> srcParamList)
        {
            // Parameters whose folder IDString is equal, ignoring case, are merged in first-seen
            // order. For example, params for "A" with [f1], "a" with [f2] and "B" with [f3] give
            // two entries: "A" with [f1, f2] and "B" with [f3]. Files are appended through the
            // FileList of the first matching parameter, which is the caller's own object.
            List<AutoSendParam> resultList = new List<AutoSendParam>();
            bool merged = false;
            foreach (AutoSendParam srcParam in srcParamList)
            {
                merged = false;
                foreach (AutoSendParam destParam in resultList)
                {
                    if (string.Compare(srcParam.Folder.IDString, destParam.Folder.IDString, true) == 0)
                    {
                        for (int i = 0; i < srcParam.FileList.Count; i++)
                        {
                            string file = srcParam.FileList[i];
                            destParam.FileList.Add(file);
                        }
                        merged = true;
                        break;
                    }
                }
                if (!merged)
                {
                    resultList.Add(srcParam);
                }
            }
            return resultList;
        }

        internal ResultCode FolderAutoSend(object param)
        {
            ResultCode result = ResultCode.AbnormalProcess; // ERROR
            // 複数フォルダでの自動振り分けの為、パラメータリスト作成
            List<AutoSendParam> paramList = new List<AutoSendParam>();
            // CopyDictationParam and ImportDictationParam each become a single entry built from
            // DestFolder and SourceFileList, and a List<AutoSendParam> is merged per folder by
            // saitekika. Any other type leaves the list empty, so AbnormalProcess is returned.
            if (param is DSS.FileOperationLib.CommandParams.CopyDictationParam)
            {
                DSS.FileOperationLib.CommandParams.CopyDictationParam mparam = (DSS.FileOperationLib.CommandParams.CopyDictationParam)param;
                AutoSendParam AoutSendParam = new AutoSendParam(mparam.DestFolder, mparam.SourceFileList);
                paramList.Add(AoutSendParam);
            }
            else if (param is DSS.FileOperationLib.CommandParams.ImportDictationParam)
            {
                DSS.FileOperationLib.CommandParams.ImportDictationParam mparam = (DSS.FileOperationLib.CommandParams.ImportDictationParam)param;
                AutoSendParam AoutSendParam = new AutoSendParam(mparam.DestFolder, mparam.SourceFileList);
                paramList.Add(AoutSendParam);
            }
            else if (param is List<AutoSendParam>)
            {
                List<AutoSendParam> mparamList = (List<AutoSendParam>)param;
                paramList = mparamList;
                paramList = saitekika(paramList);
            }
            CommandSpecification commandSpec = null;
            foreach (AutoSendParam psparam in paramList)
            {
                // Directories are stripped and only file names are passed on, for example
                // "C:\rec\a.dss" becomes "a.dss"; GetDictationReferenceList then re-roots each
                // name under the destination folder.
                string[] Path = new string[psparam.FileList.Count];
                for (int iloop = 0; iloop < Path.Length; iloop++)
                {
                    Path[iloop] = System.IO.Path.GetFileName(psparam.FileList[iloop]);
                }
                // Folders are sent one after another and result is overwritten each time, so only
                // the last folder's result is returned; each commandSpec is discarded.
                result = FolderAutoSend(psparam.Folder, Path, out commandSpec);
            }
            return result;
        }
        #endregion

        #region デバイスコネクト
        /// <summary>
        /// デバイスコネクト通知
        /// </summary>
        /// <param name="connectedDevice">接続デバイス</param>
        internal ResultCode ConnectedToDevice(DSS.DeviceOperation.Device connectedDevice
                                            , bool downloadEnable
                                            , bool propChange)
        {
            // The model name is read from connectedDevice only for logging before the call is
            // handed to deviceConnet.Connect, so a non-null device is expected here.
            string modelName = string.Empty;
            connectedDevice.GetModelName(out modelName);
            Logging.Info(CLASSNAME, "ConnectedToDevice", Logging.Args(modelName, downloadEnable, propChange));
            return deviceConnet.Connect(connectedDevice, downloadEnable, propChange);
        }
        #endregion
        #region デバイスディスクネクト
        /// <summary>
        /// デバイスディスクネクト通知
        /// </summary>
        /// <param name="connectedDevice">切断デバイス</param>
        public ResultCode DisconnectedToDevice(DSS.DeviceOperation.Device connectedDevice)
        {
            // As on connect, the model name is only logged before deviceConnet.Disconnect does the
            // work.
            string modelName = string.Empty;
            connectedDevice.GetModelName(out modelName);
            Logging.Info(CLASSNAME, "DisconnectedToDevice", Logging.Args(modelName));
            
            return deviceConnet.Disconnect(connectedDevice);
        }
        #endregion
        #region デバイスストレージ情報登録
        /// <summary>
        /// デバイスストレージ情報登録
        /// </summary>
        internal ResultCode RegisterStorageDeviceInfo(DSS.DeviceOperation.Device device
                                                   , bool propChange
                                                   , out FolderReference rootFolder
                                                   , out MediaSetting media)
        {
			Logging.Info(CLASSNAME, "RegisterStorageDeviceInfo", "Args: [{0}]", Logging.Args(device, propChange));
            // Both out values are set before any early return: an enabled DeviceRoot reference and
            // ErrorUnknown media. Only the invalid-parameter path clears rootFolder.
            rootFolder = new FolderReference(FolderType.DeviceRoot);
            DSS.FileOperationLib.FolderAttributes.EnableStatus enshiStatus = new FolderAttributes.EnableStatus();
            enshiStatus.Enabled = true;
            rootFolder.Enabled = enshiStatus;
            media = MediaSetting.ErrorUnknown;
			
			// The storage device is locked through AutoCriticalSection. If the section cannot be
			// entered, ErrorAlreadyPerformed is returned; the using block disposes the section on
			// every return path below.
			using( AutoCriticalSection __auto_cs = new AutoCriticalSection(device,DeviceObjectKind.StorageDevice)){//using

            if(!__auto_cs.IsEnable()){
                Logging.Error(CLASSNAME, "RegisterStorageDeviceInfo", ResultCode.ErrorAlreadyPerformed.ToString());
                return ResultCode.ErrorAlreadyPerformed;
            }

            string modelName = string.Empty;
            device.GetModelName(out modelName);
            Logging.Info(CLASSNAME, "RegisterStorageDeviceInfo", Logging.Args(modelName));

            if (device == null)
            {
                Logging.Error(CLASSNAME, "RegisterStorageDeviceInfo", ResultCode.ErrorInvalidParam.ToString());
                rootFolder = null;
                return ResultCode.ErrorInvalidParam;
            }

            Logging.Info(CLASSNAME, "RegisterStorageDeviceInfo", "Check Point - 1");

            BasicGeneralSetting basicGeneralStet = null;
            // The folder count defaults to the length of DEVICE_FOLDER_NAME_TABLE and the media
            // value to MicroSD; device information, when present, replaces both.
            int folderNumMax = DEVICE_FOLDER_NAME_TABLE.Length;
            int mediaInitValue = (int)MediaSetting.MicroSD;
            bool bMediaActive = false;
            List<string> backupDriveList = new List<string>();
            FileOperationProcessor.FileOperationDeviceInfo.OldDeviceInfo oldOdiFolderInfo = null;
            FolderPropertyList folderPropertyList = null;
            WorkTypeList workTypeList = null;
			RecorderFolderStructure recorderFolderStructure = null;

			if (null != device.storageDev.odiDev)
			{

                // A zero folder count, which GetValidDeviceFolderCount also returns when it cannot
                // enter its own critical section, ends registration with ErrorDirectoryNotFound.
                folderNumMax = this.GetValidDeviceFolderCount(device);

                if(0 == folderNumMax){
                    return ResultCode.ErrorDirectoryNotFound;
                }

			    Logging.Info(CLASSNAME, "RegisterStorageDeviceInfo", "Check Point - 2");

                // Devices with system3Info supply a folder property list, a basic setting that
                // selects SD or MicroSD, and a work type list. Otherwise, a recorder folder
                // structure, the classic active media and per-index folder names are read.
                if (device.storageDev.odiDev.systemInfo != null && device.storageDev.odiDev.systemInfo.system3Info != null)
				{
					device.storageDev.odiDev.systemInfo.system3Info.GetFolderPropertyList(out folderPropertyList);

					Logging.Info(CLASSNAME, "RegisterStorageDeviceInfo", "Check Point - 3");

                    device.storageDev.odiDev.systemInfo.system3Info.GetBasicGeneralSetting(out basicGeneralStet);
					if (null != basicGeneralStet)
					{
						// bMediaActive records that the device reported an active media; only then
						// is the media out value set further down.
						bMediaActive = true;
						if (basicGeneralStet.activeMediaSetting == MediaSetting.SD)
						{
							mediaInitValue = (int)MediaSetting.SD;
						}
					}

					Logging.Info(CLASSNAME, "RegisterStorageDeviceInfo", "Check Point - 4");

					device.storageDev.odiDev.systemInfo.system3Info.GetWorkTypeList(out workTypeList);
					if (null != workTypeList)
					{
						var wTypeListEntry = workTypeList.workTypeListEntry;
					}
				}
				else
				{
					if (device.storageDev.odiDev.recorderInfo != null)
					{
						device.storageDev.odiDev.recorderInfo.GetRecorderFolderStructure(out recorderFolderStructure);
					}
					if (device.storageDev.odiDev.systemInfo != null && device.storageDev.odiDev.systemInfo.classicSystemInfo != null)
					{
						MediaSetting media_local = MediaSetting.ErrorUnknown;
						device.storageDev.odiDev.systemInfo.classicSystemInfo.GetActiveMedia(out media_local);
						if (media_local != MediaSetting.ErrorUnknown)
						{
							bMediaActive = true;
							if (media_local == MediaSetting.SD)
							{
								mediaInitValue = (int)MediaSetting.SD;
							}
						}
					}

					// For each index below folderNumMax, the name for that table entry's folderNo
					// on the current media is read. Only successful, non-empty names are added, so
					// folderNameList can be shorter than folderNum.
					oldOdiFolderInfo = new FileOperationProcessor.FileOperationDeviceInfo.OldDeviceInfo();

                    oldOdiFolderInfo.folderNum = folderNumMax;
					for (int i = 0; i < folderNumMax; i++)
					{
                        string folderName;
                        ResultCode res;
                        res = (ResultCode)device.storageDev.GetFolderName(DEVICE_FOLDER_NAME_TABLE[i].folderNo,
                                                (byte)mediaInitValue, out folderName);
                        if (res == ResultCode.Sucess && !string.IsNullOrEmpty(folderName))
                        {
                            oldOdiFolderInfo.folderNameList.Add(folderName);
                        }
                    }
				}
			}

            Logging.Info(CLASSNAME, "RegisterStorageDeviceInfo", "Check Point - 5");

			#region アクティブメディア判定
            // ドライブパス
            List<string> deviceFolderList = null;
			// The value returned here is used both as the index into deviceFolderList and as the
			// media value compared with MediaSetting.SD; -1 means no folder path was found and -2
			// means the operation was cancelled.
			mediaInitValue = GetValidDeviceFolderPath(device, out deviceFolderList, mediaInitValue);
			if (mediaInitValue == -1)
			{
				Logging.Error(CLASSNAME, "RegisterStorageDeviceInfo", "ErrorDirectoryNotFound");
				return ResultCode.ErrorDirectoryNotFound;
			}
			if (mediaInitValue == -2)
			{
				Logging.Error(CLASSNAME, "RegisterStorageDeviceInfo", "ErrorCancel");
				return ResultCode.ErrorCancel;
			}

			// When the device did not report an active media, media stays ErrorUnknown even though
			// a drive path was chosen.
			if (bMediaActive)
			{
				if (mediaInitValue == (int)MediaSetting.SD)
				{
					Logging.Info(CLASSNAME,"MakeDeviceFolderReferenceTree", "ActiveMedia : SD");
					media = MediaSetting.SD;
				}
				else
				{
					Logging.Info(CLASSNAME,"MakeDeviceFolderReferenceTree", "ActiveMedia : MicroSD");
					media = MediaSetting.MicroSD;
				}
                // If no folder names were read earlier, they are read again using the media value
                // resolved from the drive paths, which can differ from the initial MicroSD or SD
                // guess.
                if (null != oldOdiFolderInfo && oldOdiFolderInfo.folderNameList.Count == 0 && device.storageDev != null)
				{
                    oldOdiFolderInfo.folderNameList.Clear();
					for (int i = 0; i < folderNumMax; i++)
					{
                        string folderName;
                        ResultCode res;
                        res = (ResultCode)device.storageDev.GetFolderName(DEVICE_FOLDER_NAME_TABLE[i].folderNo,
                                                (byte)mediaInitValue, out folderName);
                        if (res == ResultCode.Sucess && !string.IsNullOrEmpty(folderName))
                        {
                            oldOdiFolderInfo.folderNameList.Add(folderName);
                        }
                    }
				}
			}
			#endregion

            Logging.Info(CLASSNAME, "RegisterStorageDeviceInfo", "Check Point - 6");

            // デバイス情報
            SetDeviceInformation(device, oldOdiFolderInfo, folderPropertyList, workTypeList, 
                                deviceFolderList, media);

            // フォルダー構造
            bool getResult = false;
            Logging.Info(CLASSNAME, "RegisterStorageDeviceInfo", "Check Point - 7");
			// The builder is chosen in order of preference: a recorder folder structure together
			// with old-style info, then old-style info or a folder property list, and finally the
			// plain storage device. Each fills rootFolder from the drive path at the chosen media
			// index.
			if (null != recorderFolderStructure && oldOdiFolderInfo != null)
			{
				getResult = GetDeviceSubFoldersFromRFSO(deviceFolderList[mediaInitValue],
										recorderFolderStructure, oldOdiFolderInfo,
										rootFolder);
			}
            else if (oldOdiFolderInfo != null || null != folderPropertyList)
            {
				getResult = GetDeviceSubFolders(deviceFolderList[mediaInitValue],
										oldOdiFolderInfo,
										folderPropertyList, workTypeList, rootFolder);
			}
			else
			{
                getResult = GetDeviceSubFoldersForNoneOdi(
                    deviceFolderList[mediaInitValue],
                    device.storageDev,
					rootFolder);
			}

			Logging.Info(CLASSNAME,"RegisterStorageDeviceInfo", "Check Point - 8");

            backupDriveList.AddRange(deviceFolderList);

            // A false result from the subfolder builder is reported as ErrorDirectoryNotFound.
            return getResult ? ResultCode.Sucess : ResultCode.ErrorDirectoryNotFound;
			}//using
        }
        #endregion

        #region デバイスストレージフォルダ登録
        /// <summary>
        /// デバイスストレージフォルダ登録
        /// </summary>
        internal ResultCode RegisterStorageDeviceFolder(
                            DSS.DeviceOperation.Device device
                          , MediaSetting media
                          , FolderReference rootFolder
                          , bool download
                          , bool propChange
                          , bool syncNotify
                          , IsCancelProc callback)
        {

			Logging.Info(CLASSNAME, "RegisterStorageDeviceFolder", "Args: [{0}]", Logging.Args(device, media, rootFolder, download, propChange));


            // The notification carries the device, the media value and a folder list that holds
            // only the root reference.
            DeviceFolderStatusChangedEventArgs e = new DeviceFolderStatusChangedEventArgs();
            e.targetDevice = device;
            e.targerMediaSetting = media;
            e.targetFolders = new List<FolderReference>();
            e.targetFolders.Add(rootFolder);

            // The reference tree is built first; if building fails, its code is returned and no
            // notification is raised.
            ResultCode rc = this.MakeDeviceFolderReferenceTree(rootFolder, download,callback);

            if (rc != ResultCode.Sucess)
            {
                return rc;
            }

            // The cancel callback is polled once after the tree is built; a true result returns
            // ErrorCancel without raising any notification.
            if (null != callback)
            {
                if (callback())
                {
                    return ResultCode.ErrorCancel;
                }
            }

            // A property change is reported as AllChange through the folder-changed event;
            // otherwise AddFolder is reported through the folder-added event. With syncNotify the
            // handler runs on the caller's thread; otherwise it runs on a new thread, so this
            // method returns without waiting for the handlers.
            if (propChange)
            {
                e.changeType = FolderStatusChangedType.AllChange;
                if (syncNotify)
                {
                    this.RaiseDeviceFolderStatusChangeNofityTread(e);
                }
                else
                {
                    Thread thread = new Thread(new ParameterizedThreadStart(this.RaiseDeviceFolderStatusChangeNofityTread));
                    thread.Name = "FileOperationProcessor - RaiseDeviceFolderStatusChangeNofityTread";
                    if (null == thread)
                    {
                        Logging.Error(CLASSNAME, "RegisterStorageDeviceFolder", "new Thread");
                        return ResultCode.ErrorOOM;
                    }
                    // A background thread does not keep the process alive if the application exits
                    // while the handler is still running.
                    thread.IsBackground = true;
                    thread.Start(e);
                }
            }
            else
            {
                e.changeType = FolderStatusChangedType.AddFolder;
                if (syncNotify)
                {
                    this.RaiseAddDeviceNotifyThread(e);
                }
                else
                {
                    Thread thread = new Thread(new ParameterizedThreadStart(this.RaiseAddDeviceNotifyThread));
                    thread.Name = "FileOperationProcessor - RaiseAddDeviceNotifyThread";
                    if (null == thread)
                    {
                        Logging.Error(CLASSNAME, "RegisterStorageDeviceFolder", "new Thread");
                        return ResultCode.ErrorOOM;
                    }
                    thread.IsBackground = true;
                    thread.Start(e);
                }
            }
            return rc;
        }

        private void RaiseDeviceFolderStatusChangeNofityTread(object obj)
        {
            // Any argument that is not DeviceFolderStatusChangedEventArgs is ignored, and the
            // event is raised only while FileOperation reports it as enabled.
            DeviceFolderStatusChangedEventArgs param = obj as DeviceFolderStatusChangedEventArgs;
            if (null == param)
            {
                return;
            }
			// イベントが有効かどうか
            if (FileOperation.Instance.IsEnableDeviceFolderChangedEvent())
            {
				//イベント送信
                FileOperation.Instance.DeviceFolderChangedInvoke(param);
            }

            return;
        }

        private void RaiseAddDeviceNotifyThread(object obj)
        {
            // Same pattern as the change notifier, but for the folder-added event.
            DeviceFolderStatusChangedEventArgs param = obj as DeviceFolderStatusChangedEventArgs;
            if (null == param)
            {
                return;
            }
			// イベントが有効かどうか
            if (FileOperation.Instance.IsEnableDeviceFolderAddedEvent())
            {
				//イベント送信
                FileOperation.Instance.DeviceFolderAddedInvoke(param);
            }

            return;
        }
        #endregion

        #region デバイスストレージフォルダ登録解除
        /// <summary>
        /// デバイスストレージフォルダ登録解除
        /// </summary>
        internal ResultCode UnRegisterStorageDeviceFolder(DSS.DeviceOperation.Device connectedDevice)
        {
            FolderLib.Folder[] backup_folders = null;

            // デバイス操作開始
            using(AutoCriticalSection __auto_cs = new AutoCriticalSection(connectedDevice)){
            if(!__auto_cs.IsEnable()){
               Logging.Error(CLASSNAME, "UnRegisterStorageDeviceFolder", ResultCode.ErrorAlreadyPerformed.ToString());
               return ResultCode.ErrorAlreadyPerformed;
            }

            string modelName = string.Empty;
            connectedDevice.GetModelName(out modelName);
            Logging.Info(CLASSNAME, "UnRegisterStorageDeviceFolder", Logging.Args(modelName));
            	
            }//using

            #region デバイスをPCルートから検索削除
			List<string> removeDeviceFolderList = new List<string>();

            // Under DeviceIntoRootSync, the first device record whose targetDevice equals
            // connectedDevice gives up its drives and is removed. The break right after Remove
            // ends the foreach before the modified dictionary is enumerated again.
            object lockObject = DeviceIntoRootSync;
            lock (lockObject)
            {
                try
                {
					#region 一致データ収集
					foreach (KeyValuePair<string, FileOperationDeviceInfo> item in myDeviceInfo)
					{
						if (item.Value.targetDevice.Equals(connectedDevice))
						{
							removeDeviceFolderList.AddRange(item.Value.driveList);
                            myDeviceInfo.Remove(item.Key);
                            break;
                        }
                    }
					#endregion
                }
                catch (Exception ex)
                {
                    Logging.Error(CLASSNAME, "UnRegisterStorageDeviceFolder", string.Empty, ex);
                }
            }
			// When no record matched, nothing is removed and Sucess is still returned.
			if (0 < removeDeviceFolderList.Count)
			{
                # region フォルダ検索削除
                // Under PCFolderRootSync, the managed folders are fetched again for each removed
                // drive, and every folder whose drive path matches that drive, compared in lower
                // case, is removed through RemoveManagedFolder.
                object lockObject2 = PCFolderRootSync;
                lock (lockObject2){
                for (int i = 0; i < removeDeviceFolderList.Count; i++)
				{
                    //folder取得
                    backup_folders = GetFolders();
                    foreach (FolderLib.Folder temp_folder in backup_folders)
					{
                        if (removeDeviceFolderList[i].ToLower() == Path2.GetDrivePath(temp_folder.TargetPath).ToLower())
						{
                            RemoveManagedFolder(temp_folder);
						}
					}
				}
			}	
                #endregion
			}
            #endregion

            // Sucess is returned even if an exception was logged while the device records were
            // being searched.
            return ResultCode.Sucess;
        }

        private void RaiseRemoveDeviceNotifyThread(object obj)
        {
            // Same pattern as the other notifiers, raising the folder-deleted event only while it
            // is enabled.
            DeviceFolderStatusChangedEventArgs param = obj as DeviceFolderStatusChangedEventArgs;
            if (null == param)
            {
                return;
            }
			// イベントが有効かどうか
            if (FileOperation.Instance.IsEnableDeviceFolderDeletedEvent())
            {
				//イベント送信
                FileOperation.Instance.DeviceFolderDeletedInvoke(param);
            }

            return;
        }

        #endregion

        #region メディア設定値取得
        /// <summary>
        /// メディア設定値取得
        /// </summary>
        internal ResultCode SetActiveMedia(DSS.DeviceOperation.Device targetDevice)
        {
			// Reads the device's current active media and reports it asynchronously to
			// FileOperation listeners.
			Logging.Info(CLASSNAME, "SetActiveMedia", string.Empty);

			MediaSetting media = MediaSetting.ErrorUnknown;
			// A failed media read is reported as ErrorOOM and no event is raised.
			bool hresult = GetActiveMedia(targetDevice, out media);
			if (!hresult)
			{
				Logging.Error(CLASSNAME, "SetActiveMedia", "ERR GetActiveMedia");
				return ResultCode.ErrorOOM;
			}

			DeviceStatusChangeEventArgs e = new DeviceStatusChangeEventArgs();
			e.targetDevice = targetDevice;
			e.targerMediaSetting = media;

			// The media-change event is raised on a background thread, so Sucess is returned
			// without waiting for the handlers.
			Thread thread = new Thread(new ParameterizedThreadStart(this.RaiseChangeDeviceMediaNotifyThread));
			thread.Name = "FileOperationProcessor - RaiseChangeDeviceMediaNotifyThread";
			if (null == thread)
			{
				Logging.Error(CLASSNAME, "RaiseChangeDeviceMediaNotifyThread", "new Thread");
				return ResultCode.ErrorOOM;
			}
			thread.IsBackground = true;
			thread.Start(e);

			return ResultCode.Sucess;
		}

        private void RaiseChangeDeviceMediaNotifyThread(object obj)
        {
            // Any argument that is not DeviceStatusChangeEventArgs is ignored, and the event is
            // raised only while it is enabled.
            DeviceStatusChangeEventArgs param = obj as DeviceStatusChangeEventArgs;
            if (null == param)
            {
                return;
            }
			// イベントが有効かどうか
            if (FileOperation.Instance.IsEnableDeviceChangeMediaEvent())
            {
				//イベント送信
                FileOperation.Instance.DeviceChangeMediaInvoke(param);
            }

            return;
		}
		#endregion

		#region インターナル関数一覧
		#region デバイスドライブ関連
		#region デバイスフォルダか否か判断(ドライブ)
        /// <summary>
        /// デバイスフォルダか否か判断(ドライブ)
        /// </summary>
        internal bool IsDeviceFolder(string folderName)
        {
            // Under DeviceIntoRootSync, the drive part of folderName is compared in upper case
            // with each registered drive, so paths that differ only in letter case still match.
            // The first match returns true; no match, or an exception (which is logged), returns
            // false.
            object lockObject = DeviceIntoRootSync;
            lock (lockObject)
            {
                try
                {
					string record_drive_path = Path2.GetDrivePath(folderName).ToUpper();
					bool bSame = false;
					foreach (KeyValuePair<string, FileOperationDeviceInfo> item in myDeviceInfo)
					{
						for (int i = 0; i < item.Value.driveList.Count; i++)
						{
							string temp_path = Path2.GetDrivePath(item.Value.driveList[i]).ToUpper();

							if (record_drive_path.ToUpper().CompareTo(temp_path) == 0)
							{
								bSame = true;
								break;
							}
						}
						if (bSame)
						{
							break;
						}
					}
					return bSame;
				}
				catch (Exception ex)
				{
					Logging.Error(CLASSNAME, "IsDeviceFolder", string.Empty, ex);
                }
            }
			return false;
        }
        #endregion

        #region デバイスフォルダか否か判断(インスタンス)
        /// <summary>
        /// デバイスフォルダか否か判断(インスタンス)
        /// </summary>
        internal bool IsDeviceFolder(FolderLib.Folder folder)
        {
            // This overload looks only at the runtime type and does not consult myDeviceInfo;
            // CheckBackupedFolderTree uses it to strip device folders from the tree.
            return folder is FolderLib.DeviceFolder;
        }
		#endregion

        #region _/ドライブからデバイス参照_/
        /// <summary>
        /// _/ドライブからデバイス参照
        /// </summary>
        internal DeviceOperation.Device GetDeviceFromDrive(string driveName)
        {
			// The drive part is normalized once and compared in upper case with each registered
			// drive. The first matching record's device is returned, or null when nothing matches
			// or an exception is logged.
			DeviceOperation.Device hitDevice = null;
			driveName = Path2.GetDrivePath(driveName);

            object lockObject = DeviceIntoRootSync;
            lock (lockObject)
            {
                try
                {
					string compStr2 = string.Empty;

					//一致するデータを抽出
					foreach (KeyValuePair<string, FileOperationDeviceInfo> item in myDeviceInfo)
					{
						for (int i = 0; i < item.Value.driveList.Count; i++)
						{
							compStr2 = Path2.GetDrivePath(item.Value.driveList[i]).ToUpper();
							if (driveName.ToUpper().CompareTo(compStr2) == 0)
							{
								hitDevice = myDeviceInfo[item.Key].targetDevice;
								break;
							}
						}
						if (null != hitDevice)
						{
							break;
						}
					}
                }
                catch (Exception ex)
                {
                    Logging.Error(CLASSNAME, "GetDeviceFromDrive", string.Empty, ex);
                }
            }
			return hitDevice;
        }
        #endregion

		#region _/ドライブからデバイス情報取得_/
        /// <summary>
		/// _/ドライブからデバイス情報取得_/
        /// </summary>
        internal FileOperationDeviceInfo GetDeviceInfoFromDrive(string driveName)
        {
            // Same search as GetDeviceFromDrive, but the whole device record is returned instead
            // of only its device.
            FileOperationDeviceInfo hitDevice = null;
            driveName = Path2.GetDrivePath(driveName);

            object lockObject = DeviceIntoRootSync;
            lock (lockObject)
            {
                try
                {
					bool bCompFound = false;
					string compStr2 = string.Empty;

					//一致するデータを抽出
					foreach (KeyValuePair<string, FileOperationDeviceInfo> item in myDeviceInfo)
					{
						for (int i = 0; i < item.Value.driveList.Count; i++)
						{
							compStr2 = Path2.GetDrivePath(item.Value.driveList[i]).ToUpper();
							if (driveName.ToUpper().CompareTo(compStr2) == 0)
							{
								hitDevice = myDeviceInfo[item.Key];
								bCompFound = true;
								break;
							}
						}
						if (bCompFound)
						{
							break;
						}
					}
				}
                catch (Exception ex)
                {
                    Logging.Error(CLASSNAME, "GetDeviceInfoFromDrive", string.Empty, ex);
                }
            }
			return hitDevice;

		}
        #endregion
		#endregion 

		#region デバイス情報取得
        /// <summary>
        /// デバイス情報取得
        /// </summary>
        private int GetValidDeviceFolderCount(DSS.DeviceOperation.Device targetDevice)
		{
            // Callers reach this only when odiDev is set. A dealer function-customize setting
            // takes precedence over the recorder core info. Zero is returned when the section
            // cannot be entered or neither source is available, and RegisterStorageDeviceInfo
            // treats zero as ErrorDirectoryNotFound.
            Logging.Info(CLASSNAME, "GetValidDeviceFolderCount", "Start");

            using (AutoCriticalSection __auto_cs = new AutoCriticalSection(targetDevice, DeviceObjectKind.StorageDevice))
            {
                if (!__auto_cs.IsEnable())
                {
                    return 0;
                }

                // Dealer用
                if (targetDevice.storageDev.odiDev.dealerOptionInfo != null)
                {
                    FunctionCustomizeInfo fci = null;
                    targetDevice.storageDev.odiDev.dealerOptionInfo.GetFunctionCustomizeInfo(out fci);
                    if (null != fci)
                    {
                        return fci.maxVoiceFolder;
                    }
                }

                // Classic用
                if (targetDevice.storageDev.odiDev.recorderInfo != null)
                {
                    RecorderCoreInfo rci = null;
                    targetDevice.storageDev.odiDev.recorderInfo.GetRecorderCoreInfo(out rci);
                    if (null != rci)
                    {
                        Logging.Info(CLASSNAME, "GetValidDeviceFolderCount", "result : [{0}]", rci.maxVoiceFolder.ToString());
                        return rci.maxVoiceFolder;
                    }
                }
            }

            Logging.Info(CLASSNAME, "GetValidDeviceFolderCount", "result = 0");
            return 0;
        }
		#endregion
		#endregion

	}
}

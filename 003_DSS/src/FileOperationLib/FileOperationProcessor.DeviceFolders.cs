/*
 * Finds a usable drive on a recorder device, records the device's drive list, builds folder
 * references for its voice folders and starts auto-download into PC folders. GetActiveMedia reads
 * the active media setting under the device's critical section and then calls
 * GetValidDeviceFolderPath. That method probes drives through FolderExistForNetwork, which calls
 * ShowLogin to connect UNC shares with WNetUseConnection. SetDeviceInformation stores a per-device
 * record in myDeviceInfo under DeviceIntoRootSync. ExecuteAutoDownload reads that record back,
 * collects the managed folders on the same drive under PCFolderRootSync, and hands them to
 * ExecuteAutoDownloadFromDevice, which pairs them with output folders and calls DownloadItems.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DSS.DeviceOperation;
using DSS.FolderLib;
using DSS.DictationLib;
using DSS.FileOperationLib;
using DSS.GUIResourceLib;
using DSS.CommonGUILib;
using DSS.WorkflowLib;
using DSS.FileOperationLib.Log;

namespace DSS.FileOperationLib
{
    internal partial class FileOperationProcessor
    {
        /// <summary>
        /// ネットワークフォルダへの接続（必要に応じてログイン画面を表示）
        /// </summary>
        /// <param name="remotePath">接続したいリモートパス</param>
        /// <returns>0; OK</returns>
        private int ShowLogin(string remotePath)
        {
            // Makes at most two WNetUseConnection calls. The first uses CONNECT_INTERACTIVE. The
            // second adds CONNECT_PROMPT and runs only if the first failed or the share is still
            // not visible. The result is 0 on success, otherwise the Win32 code from the last
            // call.
            string funcName = "ShowLogin";
            Logging.Info(CLASSNAME, funcName, Logging.Args(new string[] { remotePath }));
            // An empty path returns ERROR_BAD_NET_NAME without touching the network API. It also
            // guarantees that the last-character index used below is valid.
            if (remotePath.Length == 0)
            {
                return ERROR_BAD_NET_NAME;
            }

            // capacity is passed by ref and sizes the sb buffer that receives the access name;
            // nothing here reads sb afterwards.
            int capacity = 64;
            uint result = 0;
            uint resultflags = (uint)CONNECT_INTERACTIVE;
            StringBuilder sb = new StringBuilder(capacity);
            NETRESOURCE ns = new NETRESOURCE();
            ns.dwType = 0x00000001; //RESOURCETYPE_DISK
            ns.lpLocalName = null;
            ns.lpRemoteName = remotePath;
            // The provider is given the share name without a trailing separator, e.g.
            // "\\srv\share\" is sent as "\\srv\share". Directory.Exists below still checks the
            // untrimmed remotePath.
            if (remotePath[remotePath.Length - 1] == '\\')
            {
                ns.lpRemoteName = remotePath.Substring(0, remotePath.Length - 1);
            }
            ns.lpProvider = null;

            //自分がタスクトレイいになったりした場合にtopmostなNotifyformをMainWindowHandleとするとログイン画面が表示されないので.
            IntPtr mainwindowHandle = Process.GetCurrentProcess().MainWindowHandle;
            // With no window of its own, the first process in enumeration order that has a main
            // window becomes the owner of the login dialog. Which process that is depends on the
            // order GetProcesses returns.
            if (mainwindowHandle.Equals(IntPtr.Zero))
            {
                foreach (Process p in Process.GetProcesses())
                {
                    if (p.MainWindowHandle.Equals(IntPtr.Zero) == false)
                    {
                        mainwindowHandle = p.MainWindowHandle;
                        break;
                    }
                }
            }

            // Empty user name and password strings let the call use the current credentials before
            // any prompt is forced.
            int returnValue = WNetUseConnection(mainwindowHandle, ref ns, "", "", resultflags, sb, ref capacity, out result);

            //接続に失敗した、またはフォルダが見えない場合はログイン画面を表示して再接続する
            if ((returnValue != 0 && returnValue != ERROR_CANCELLED) || Directory.Exists(remotePath) == false)
            {
                // Also reached when the first call returned 0 or ERROR_CANCELLED but the folder is
                // still not visible. CONNECT_PROMPT forces the credential dialog, and this call's
                // code replaces the first one.
                resultflags = ((uint)CONNECT_INTERACTIVE | (uint)CONNECT_PROMPT);
                returnValue = WNetUseConnection(mainwindowHandle, ref ns, "", "", resultflags, sb, ref capacity, out result);
            }
            return returnValue;
        }

        /// <summary>
        /// フォルダの存在確認（ネットワークの場合は接続を試みる）
        /// </summary>
        /// <param name="remotePath"></param>
        /// <returns></returns>
        private FileOperationProcessor.ResultDirectryFind FolderExistForNetwork(string remotePath)
        {
            // Has three paths. In VPN mode only the client-side directory check is used, and no
            // login is attempted. Otherwise a visible folder is found directly. Failing that, a
            // UNC path goes into a login loop.
            if (RemoteSession.IsVpnMode == true)
            {
                Logging.Info(CLASSNAME, "FolderExistForNetwork", "VPN");
                try
                {
                    // Any exception from the client-side check is swallowed, so the method falls
                    // through to ErrorNotfound at the end.
                    if (DSS.CFAWrapperLib.ClientDeviceDirectory.Exists(remotePath) == true)
                    {
                        Logging.Info(CLASSNAME, "FolderExistForNetwork", "VPN Drive");
                        return FileOperationProcessor.ResultDirectryFind.SuccessFound;
                    }
                }
                catch (Exception)
                {
                    //何もしない
                }
            }
            else if (Directory.Exists(remotePath) == true)
            {
                Logging.Info(CLASSNAME, "FolderExistForNetwork", "Local Drive");
                return FileOperationProcessor.ResultDirectryFind.SuccessFound;
            }
            else
            {
                Logging.Info(CLASSNAME, "FolderExistForNetwork", "Network Drive");
                // Only paths starting with a backslash (UNC) get a login attempt. A missing
                // drive-letter path goes straight to ErrorNotfound.
                if (remotePath[0] == '\\')
                {
                    // The loop ends only on a result of 0, ERROR_CANCELLED or 5. Any other code
                    // shows a message and calls ShowLogin again, so the user leaves by cancelling
                    // the dialog.
                    while (true)
                    {
                        int result = ShowLogin(remotePath);
                        if (result == 0)
                        {
                            // A successful connection does not prove the folder exists, so it is
                            // checked again and reported as ErrorNotfound if absent.
                            if (Directory.Exists(remotePath) == true)
                            {
                                return FileOperationProcessor.ResultDirectryFind.SuccessFound;
                            }
                            else
                            {
                                Logging.Info(CLASSNAME, "FolderExistForNetwork", "Success But Not Found");
                                return FileOperationProcessor.ResultDirectryFind.ErrorNotfound;
                            }
                        }
                        else if (result == ERROR_CANCELLED)
                        {
                            Logging.Info(CLASSNAME, "FolderExistForNetwork", "Cancelled ");
                            return FileOperationProcessor.ResultDirectryFind.ErrorCanceled;
                        }
                        else if (result == 0x5) //Access Denied.
                        {
                            // Access denied is reported once as ErrorCertification, with no
                            // further login attempt.
                            MessageBox.Show(Glossary.GetString((int)ResourceID.FLDOP_NODIRECTORY_NETWORK_ACCESSDENIED_MSG));
                            Logging.Info(CLASSNAME, "FolderExistForNetwork", "Access Denied ");
                            return FileOperationProcessor.ResultDirectryFind.ErrorCertification;
                        }
                        else
                        {
                            // After this message control returns to the top of the loop and
                            // ShowLogin prompts again.
                            MessageBox.Show(Glossary.GetString((int)ResourceID.FLDOP_CANNOT_CONNECT_NETWORK_AGAIN_TITLE));
                        }
                    }
                }
            }

            // Reached in VPN mode when the check fails or throws, and in local mode for paths that
            // do not start with a backslash.
            Logging.Info(CLASSNAME, "FolderExistForNetwork", "Not Found");
            return FileOperationProcessor.ResultDirectryFind.ErrorNotfound;
        }

        /// <summary>
        /// デバイスのドライブにアクセスして、使えるかどうかの判断をします。
        /// また、アクティブドライブが使えない場合はアクティブドライブを変更します。
        /// 
        /// For Drdv6.0 RFSO.LongNameVoiceの仕様変更を盛り込む形に対応
        /// 指定のドライブにアクセスし、アクセスできなかった場合は、使えるドライブの一覧を作り直す
        /// よって、必ず使えるドライブのリストは返すことができます
        /// </summary>
        /// <param name="targetDevice"></param>
        /// <param name="targetDriveList"></param>
        /// <param name="activeDriveNo"></param>
        /// <returns>
        /// -1 ドライブリストがない or アクティブドライブを使用不可
        /// -2 接続先がない
        /// 0以上 最終的に使用するドライブ番号
        /// </returns>
        private int GetValidDeviceFolderPath(Device targetDevice, out List<string> targetDriveList, int activeDriveNo)
        {
            // Returns a drive number and always fills targetDriveList with a new list, which stays
            // empty on every error return. resultNo starts as the requested active drive and
            // changes only if another drive is chosen.
            string[] targetDrives = null;
            targetDriveList = new List<string>();
            uint volumeNum = 0;
            int resultNo = activeDriveNo;

            string targetPath = null;
            using (AutoCriticalSection ass = new AutoCriticalSection(targetDevice, DeviceObjectKind.DeviceObjectKind_StorageDevice_OdiDevice_SystemInfo_ClassicSystemInfo))
            {
                // If the critical section cannot be entered, targetDrives stays null and the
                // method returns -1 below.
                if (ass.IsEnable() == true)
                {
                    //ドライブリストの取得
                    targetDevice.storageDev.GetVolumeNum(out volumeNum);
                    targetDevice.storageDev.GetVolumeName(out targetDrives);
                }
            }

            if (targetDrives == null || targetDrives.Length == 0)
            {
                Logging.Error(CLASSNAME, "GetValidDeviceFolderPath", "no drive");
                return -1;
            }
            // activeDriveNo must be below the reported volume count, and the name array must not
            // be shorter than that count; this lets later loops index targetDrives up to volumeNum
            // - 1.
            if ((long)activeDriveNo >= (long)volumeNum || targetDrives.Length < (long)volumeNum)
            {
                Logging.Error(CLASSNAME, "GetValidDeviceFolderPath", "drive range over");
                return -1;
            }
            // The requested active drive is the first candidate probed.
            targetPath = targetDrives[activeDriveNo];

            bool valid = false;
            const int RETRY_LIMIT = 5;             // リトライ回数　旧バージョンの指定値を踏襲
            // Runs up to five rounds. SuccessFound accepts the current candidate. ErrorNotfound
            // scans the other drives. ErrorInvalid and every other result, including ErrorCanceled
            // and ErrorCertification, return -2 immediately.
            for (int i = 0; i < RETRY_LIMIT; i++)
            {
                FileOperationProcessor.ResultDirectryFind ret = FolderExistForNetwork(targetPath);
                switch (ret)
                {
                    case FileOperationProcessor.ResultDirectryFind.ErrorNotfound:
                        Logging.Info(CLASSNAME, "GetValidDeviceFolderPath", "ResultDirectryFind.ErrorNotfound");
                        // Scans volumes in index order and takes the first one, other than the
                        // active drive, that FolderExistForNetwork reports found. Example:
                        // volumeNum 2, active drive 1 not found, drive 0 found, so resultNo
                        // becomes 0. Each probe can show a login dialog for UNC names.
                        for (uint loopCount = 0; loopCount < volumeNum; loopCount++)
                        {
                            targetPath = targetDrives[loopCount];
                            // The active drive is skipped because it was just probed in this
                            // round.
                            if (loopCount != activeDriveNo &&
                                (int)FolderExistForNetwork(targetPath) == (int)ResultDirectryFind.SuccessFound)
                            {
                                targetPath = targetDrives[loopCount];
                                valid = true;
                                resultNo = (int)loopCount;
                                break;
                            }
                        }
                        break;

                    case FileOperationProcessor.ResultDirectryFind.SuccessFound:
                        valid = true;
                        break;

                    case FileOperationProcessor.ResultDirectryFind.ErrorInvalid:
                    default:
                        return -2;
                }

                if (valid)
                {
                    break;
                }
                // リトライの猶予を持たせるため、何もしない
                // ユーザ操作を待つため、リトライ数の制限は必要
            }

            // Five rounds without a found drive give -1, the same code as a missing or
            // out-of-range drive list.
            if (!valid)
            {
                Logging.Error(CLASSNAME, "GetValidDeviceFolderPath", "no found");
                return -1;
            }

            // 使えるドライブのリストには、使えないドライブも入ってくるので
            // 使えるドライブのオーダリングは行わない（できないし）
            for (int drvno = 0; drvno < targetDrives.Length; drvno++)
            {
                targetPath = targetDrives[drvno];
                //最後に\をつける
                AddBackslash(ref targetPath);
                Logging.Info(CLASSNAME, "GetValidDeviceFolderPath", "drive[{0}] = {1}", drvno, targetPath.ToString());
                targetDriveList.Add(targetPath);
            }
            // Either activeDriveNo or the first other drive found in the scan.
            return resultNo;
        }

        /// <summary>
        /// 末尾に'\'付加
        /// pathにドライブレターのみが指定された場合は"C:\"のフォルダ名にして返す。
        /// NTFSではC:\の指定であり、C:の指定はカレントディレクトリで開かれる。
        /// </summary>
        /// <param name="pathName"></param>
        internal void AddBackslash(ref string pathName)
        {
            // Only names without a trailing '\' (or the system separator) are changed. "E" becomes "E:\" and "E:" becomes
            // "E:\", while a UNC name such as "\\srv\share" becomes "\\srv\share\" with no colon.
            // Calling this on an empty string throws.
            if (pathName[pathName.Length - 1] != '\\' && pathName[pathName.Length - 1] != Path.DirectorySeparatorChar)
            {
                if (pathName[0] != '\\' && pathName[pathName.Length - 1] != ':')
                {
                    pathName += ":";
                }
                pathName += @"\";
            }
        }

        /// <summary>
        /// アクティブメディアの取得
        ///  
        /// For Drdv6.0 RFSO.LongNameVoiceの仕様変更を盛り込む形に対応
        /// </summary>
        /// <param name="targetDevice"></param>
        /// <param name="targetMediaSetting"></param>
        /// <returns></returns>
        private bool GetActiveMedia(Device targetDevice, out MediaSetting targetMediaSetting)
        {
            // Chooses a starting drive from the device settings: 1 when the active media is SD,
            // otherwise 0. It then has GetValidDeviceFolderPath confirm or replace that choice. A
            // final drive number of 1 gives MediaSetting_Sd, and other returned numbers give
            // MediaSetting_Device.
            BasicGeneralSetting oldBasicSetting = null;
            int activeDriveNo = 0;
            targetMediaSetting = MediaSetting.MediaSetting_Unknown;
            MediaSetting activeMediaSettingForOld = MediaSetting.MediaSetting_Unknown;

            // The critical section covers only reading the settings. GetValidDeviceFolderPath,
            // called after the using block, enters its own section.
            using (AutoCriticalSection ass = new AutoCriticalSection(targetDevice, DeviceObjectKind.DeviceObjectKind_StorageDevice_OdiDevice_SystemInfo_ClassicSystemInfo))
            {
                if (ass.IsEnable() == false)
                {
                    return false;
                }

                if (targetDevice.storageDev.odiDev != null)
                {
                    // A zero count from GetValidDeviceFolderCount ends the method with false
                    // before any setting is read.
                    int checkValidDrive = GetValidDeviceFolderCount(targetDevice);
                    if (checkValidDrive == 0)
                    {
                        return false;
                    }

                    // When system3Info exists it takes precedence over classicSystemInfo. A
                    // missing basic setting there returns false, whereas the classic path keeps
                    // drive 0.
                    if (targetDevice.storageDev.odiDev.systemInfo != null
                        && targetDevice.storageDev.odiDev.systemInfo.system3Info != null)
                    {
                        targetDevice.storageDev.odiDev.systemInfo.system3Info.GetBasicGeneralSetting(out oldBasicSetting);
                        if (oldBasicSetting != null)
                        {
                            // Only the SD setting selects drive 1; every other value leaves drive
                            // 0.
                            if (oldBasicSetting.activeMediaSetting == MediaSetting.MediaSetting_Sd)
                            {
                                activeDriveNo = 1;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else if (targetDevice.storageDev.odiDev.systemInfo != null
                        && targetDevice.storageDev.odiDev.systemInfo.classicSystemInfo != null)
                    {
                        activeMediaSettingForOld = MediaSetting.MediaSetting_Unknown;
                        targetDevice.storageDev.odiDev.systemInfo.classicSystemInfo.GetActiveMedia(out activeMediaSettingForOld);
                        if (activeMediaSettingForOld == MediaSetting.MediaSetting_Sd)
                        {
                            activeDriveNo = 1;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            //使用可能なドライブの取得
            List<string> targetDriveList = null;
            // The drive number doubles as the media index here: 1 means SD. The drive list is
            // discarded; only the number is kept.
            activeDriveNo = GetValidDeviceFolderPath(targetDevice, out targetDriveList, activeDriveNo);
            if (activeDriveNo == -1)
            {
                return false;
            }
            if (activeDriveNo == 1)
            {
                targetMediaSetting = MediaSetting.MediaSetting_Sd;
            }
            else
            {
                targetMediaSetting = MediaSetting.MediaSetting_Device;
            }

            return true;
        }

        /// <summary>
        /// フォルダの親フォルダとなる情報を生成 [非公開]
        /// ルートフォルダ以下にデバイスのフォルダを挿入するための情報
        /// </summary>
        /// <param name="rootFolder"></param>
        /// <param name="downLoad"></param>
        /// <returns></returns>
        private ResultCode MakeDeviceFolderReferenceTree(DSS.FolderLib.FolderReference rootFolder, bool downLoad, IsCancelProc callback)
        {
            // Registers each device subfolder as a managed DeviceFolder, then optionally starts
            // auto-download from the same root. A null root or null SubFolders is rejected before
            // any work.
            Logging.Info(CLASSNAME, "MakeDeviceFolderReferenceTree", "Args: []", Logging.Args(rootFolder, downLoad));

            if (rootFolder == null || rootFolder.SubFolders == null)
            {
                return ResultCode.OS_InvalidParameter;
            }

            // With an empty SubFolders list the result stays DictationFolderMustExist.
            // Auto-download still runs if requested.
            ResultCode retResult = ResultCode.FolderOperating_DictationFolderMustExist;

            if (rootFolder.SubFolders.Count > 0)
            {
                ArrayList exts = new ArrayList();
                // The supported dictation extensions are read once and shared by every
                // DeviceFolder created in the loop.
                GetSupportDictationExt(null, out exts);
                retResult = ResultCode.Success;

                foreach (FolderReference dFolder in rootFolder.SubFolders)
                {
                    if (callback != null)
                    {
                        // The callback is polled before each subfolder. True stops the loop with
                        // UserIntentionalCancelRequest, but folders already registered stay
                        // registered and the download below still runs when downLoad is true.
                        if (callback())
                        {
                            retResult = ResultCode.UserIntentionalCancelRequest;
                            break;
                        }
                    }
                    // Subfolders without a path are skipped silently and do not change the result.
                    if (dFolder.TargetPath != null && dFolder.TargetPath.PathIs != null)
                    {
                        Folder readFolder = new DeviceFolder(null, dFolder.TargetPath.PathIs,
                               FoldersTargetFile.Dictation, dFolder.FolderType);

                        readFolder.Initialize(exts);
                        // PCFolderRootSync is the same lock ExecuteAutoDownload holds while
                        // enumerating GetFolders, so registration and enumeration do not
                        // interleave.
                        lock (PCFolderRootSync)
                        {
                            SetManagedFolder(readFolder);
                            SetFolderGeneralData(dFolder);
                        }
                    }
                }
            }

            // Auto Download
            if (downLoad)
            {              
               // The download result is discarded. The returned code reflects only registration,
               // and showComplete is true on this path.
               ExecuteAutoDownloadFromDevice(rootFolder, true);
            }
            return retResult;
        }

        /// <summary>
        /// デバイス情報のセット
        /// </summary>
        /// <param name="targetDevice"></param>
        /// <param name="oldFolderProperty"></param>
        /// <param name="folderPropertyList"></param>
        /// <param name="workTypeList"></param>
        /// <param name="targetDriveList"></param>
        /// <param name="targetMediaSetting"></param>
        /// <returns></returns>
        private void SetDeviceInformation(Device targetDevice, FileOperationDeviceInfo.OldDeviceInfo oldFolderProperty, FolderPropertyList folderPropertyList, WorkTypeList workTypeList, List<string> targetDriveList, MediaSetting targetMediaSetting)
        {
            // Builds the device record under DeviceIntoRootSync, the same lock ExecuteAutoDownload
            // takes when reading myDeviceInfo.
            FileOperationDeviceInfo devInfo;
            bool findSameProgramDevice;
            lock (DeviceIntoRootSync)
            {
                devInfo = new FileOperationDeviceInfo();

                devInfo.targetDevice = targetDevice;
                devInfo.oldDevicePropertyInfo = oldFolderProperty;
                devInfo.devicePropertyInfo = folderPropertyList;
                devInfo.workTypeList = workTypeList;
                devInfo.driveList.AddRange(targetDriveList);
                // The media setting's integer value is used as an index into the drive list. If
                // that index is not below the list count, drive 0 is used after a debug-only
                // assertion.
                if (targetDriveList.Count <= (int)targetMediaSetting)
                {
                    Debug.Assert(false, "指定されるメディア番号に対してドライブリストが足りない");
                    devInfo.activeDriveNo = 0;
                }
                else
                {
                    devInfo.activeDriveNo = (int)targetMediaSetting;
                }

                findSameProgramDevice = false;
                // A device already in the dictionary keeps its managementDeviceID, so only its
                // record is replaced.
                foreach (KeyValuePair<string, FileOperationDeviceInfo> forLoopDeviceInfo in myDeviceInfo)
                {
                    if (forLoopDeviceInfo.Value.targetDevice.Equals(targetDevice))
                    {
                        // 同じプログラムIDを持つのデバイスがあったので、ここでのIDは更新されない
                        // 要はデバイスのアクティブなメディア設定（SDみたいな）が変更されただけ
                        devInfo.managementDeviceID = forLoopDeviceInfo.Value.managementDeviceID;
                        findSameProgramDevice = true;
                        break;
                    }
                }
                if (!findSameProgramDevice)
                {
                    // The shared counter advances only for a device not found in the dictionary,
                    // giving each new device the next number.
                    managementDeviceID++;
                    devInfo.managementDeviceID = managementDeviceID;
                }
                // The key is the drive root of the first drive name, so a later call whose first
                // drive has the same root replaces this record.
                myDeviceInfo[Path2.GetDrivePath(targetDriveList[0])] = devInfo;
            }
        }

        /// <summary>
        /// 自動ダウンロード
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        internal ResultCode ExecuteAutoDownload(Device device)
        {
            // Finds the device's active drive from myDeviceInfo, gathers every managed folder on
            // that drive, and runs auto-download on them without a completion display.
            if (device == null)
            {
                Logging.Error(CLASSNAME, "ExecuteAutoDownloadFromDevice", ResultCode.OS_InvalidParameter.ToString());
                return ResultCode.OS_InvalidParameter;
            }

            String deviceDrive = String.Empty;
            lock (DeviceIntoRootSync)
            {
                try
                {
                    // The drive root comes from the recorded active drive. An exception while
                    // reading it, such as an index outside the drive list, is logged and leaves
                    // deviceDrive empty.
                    foreach (var deviceForFind in myDeviceInfo)
                    {
                        if (deviceForFind.Value.targetDevice.Equals(device))
                        {
                            //このデバイス情報は現在myDeviceInfoで管理されている情報と同一と判断する
                            deviceDrive = Path2.GetDrivePath(deviceForFind.Value.driveList[deviceForFind.Value.activeDriveNo]);
                            break;
                        }
                    }
                }
                catch (Exception e)
                {
                    Logging.Error(CLASSNAME, "ExecuteAutoDownloadFromDevice", string.Empty, e);
                }
            }

            // An unknown device and a failed lookup both end as OS_UnexpectedError.
            if (String.IsNullOrEmpty(deviceDrive))
            {
                Logging.Error(CLASSNAME, "ExecuteAutoDownloadFromDevice", ResultCode.OS_UnexpectedError.ToString());
                return ResultCode.OS_UnexpectedError;
            }

            // A temporary DeviceRoot reference carries the matching folders; it is not registered
            // anywhere.
            FolderReference deviceFolder = new FolderReference(FolderType.DeviceRoot);
            deviceFolder.SubFolders = new List<FolderReference>();

            lock (PCFolderRootSync)
            {
                List<String> targetPaths = new List<String>();
                Folder[] allFolderList = GetFolders();
                foreach (Folder forLoopFolder in allFolderList)
                {
                    // Drive roots are compared case-insensitively by lowering both sides.
                    if (deviceDrive.ToLower() == Path2.GetDrivePath(forLoopFolder.TargetPath).ToLower())
                    {
                        targetPaths.Add(forLoopFolder.TargetPath);
                    }
                }

                // The order matters because ExecuteAutoDownloadFromDevice pairs the subfolder at
                // position i with the output folder for index i.
                targetPaths.Sort();
                foreach (String forLoopPath in targetPaths)
                {
                    FolderReference tmpdevFolder = null;
                    // Folders for which GetDeviceFolderReference gives null are skipped, which
                    // moves later folders to earlier positions.
                    GetDeviceFolderReference(out tmpdevFolder, GetFolder(forLoopPath));
                    if (tmpdevFolder != null)
                    {
                        deviceFolder.SubFolders.Add(tmpdevFolder);
                    }
                }
            }

            if (deviceFolder.SubFolders.Count == 0)
            {
                Logging.Error(CLASSNAME, "ExecuteAutoDownloadFromDevice",
                    ResultCode.FolderOperating_DictationFolderMustExist.ToString());
                return ResultCode.FolderOperating_DictationFolderMustExist;
            }

            ResultCode result = ExecuteAutoDownloadFromDevice(deviceFolder, false);
            return result;
        }

        /// <summary>
        /// サブフォルダ（デバイスのフォルダ）の自動ダウンロード
        /// </summary>
        /// <param name="srcFolder">Device FolderReference</param>
        /// <returns></returns>
        private ResultCode ExecuteAutoDownloadFromDevice(FolderReference srcFolder, bool showComplete)
        {
            if (srcFolder == null || srcFolder.SubFolders == null)
            {
                Logging.Error(CLASSNAME, "ExecuteAutoDownloadFromDevice", ResultCode.OS_InvalidParameter.ToString());
                return ResultCode.OS_InvalidParameter;
            }

            FolderReference tmpOutputFolder = null;
            CommandSpecification retCommandSpecification = null;
            List<FolderReference> outFolderReferenceList = new List<FolderReference>();
            List<FolderReference> srcFolderReferenceList = new List<FolderReference>();

            // At most seven source subfolders are used; any beyond the seventh are ignored.
            int maxFolder = srcFolder.SubFolders.Count;
            // 対象とするフォルダは最大7つまで
            if (maxFolder > 7)
            {
                maxFolder = 7;
            }

            for (int i = 0; i < maxFolder; i++)
            {
                // The output folder for position i is looked up by folder type value 6 + i. When
                // none exists, the source at that position is dropped too, keeping the two lists
                // aligned pair by pair. Example: no output folder for i = 2 gives the pairs 0, 1,
                // 3 and so on.
                FileOperation.Instance.GetFolder(out tmpOutputFolder, (FolderType)6 + i);
                if (tmpOutputFolder != null)
                {
                    outFolderReferenceList.Add(tmpOutputFolder);
                    srcFolderReferenceList.Add(srcFolder.SubFolders[i]);
                }
            }

            // The two lists are passed as parallel source and destination lists. The result is
            // passed to Logging.FailedError and returned unchanged.
            ResultCode result = DownloadItems(AsyncCommand.AutoDownloadFromDevice, srcFolderReferenceList, outFolderReferenceList, null, CopyEffect.EFFECT_NONE, false, showComplete, DateTime.Now, out retCommandSpecification);
            Logging.FailedError(result, CLASSNAME, "ExecuteAutoDownloadFromDevice", result.ToString());
            return result;
        }

        /// <summary>
        /// デバイスからサブフォルダ（デバイスフォルダ）情報を取得
        /// 非Odi機向け
        /// </summary>
        /// <param name="targetDrive"></param>
        /// <param name="strdev"></param>
        /// <param name="rootFolderRef"></param>
        /// <returns></returns>
        private bool GetDeviceSubFoldersForNoneOdi(string targetDrive, StorageDevice strdev, FolderReference rootFolderRef)
        {
            // Probes the table entries at indexes 0 to 6 under targetDrive by direct string
            // concatenation, so the separator between them comes from targetDrive and the table
            // names. It always returns true.
            for (int forLoop = 0; forLoop <= 6; forLoop++)
            {
                StringBuilder folderPathSB = new StringBuilder(targetDrive);
                folderPathSB.Append(DEVICE_FOLDER_NAME_TABLE[forLoop].folderName);
                string folderPath = folderPathSB.ToString();
                bool isExist = false;

                if (RemoteSession.IsVpnMode == true)
                {
                    isExist = DSS.CFAWrapperLib.ClientDeviceDirectory.Exists(folderPath);
                }
                else
                {
                    isExist = Directory.Exists(folderPath);
                }

                if (isExist)
                {
                    int id = GetFolderID(folderPath);
                    FolderReference folderRef = new FolderReference(folderPath, DEVICE_FOLDER_NAME_TABLE[forLoop].folderType, id, true);
                    // This overload takes a 1-based folder number (forLoop + 1), unlike the
                    // 0-based index used by the other overload. A folder whose name cannot be read
                    // is left out.
                    bool isSuccess = SetFolderInfoFromFolderProperty(strdev, (uint)(1 + forLoop), ref folderRef);
                    if (isSuccess == true)
                    {
                        // SubFolders is created only when the first folder is added. If none are
                        // found it keeps whatever value it had, possibly null.
                        if (rootFolderRef.SubFolders == null)
                        {
                            rootFolderRef.SubFolders = new List<FolderReference>();
                        }
                        rootFolderRef.SubFolders.Add(folderRef);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// デバイスからサブフォルダ（デバイスフォルダ）情報を取得
        /// OldOdi
        /// </summary>
        /// <param name="targetDrive"></param>
        /// <param name="folderStructureData"></param>
        /// <param name="oldFolderProperty"></param>
        /// <param name="rootFolderRef"></param>
        /// <returns></returns>
        private bool GetDeviceSubFoldersFromRFSO(string targetDrive, RecorderFolderStructure folderStructureData, FileOperationDeviceInfo.OldDeviceInfo oldFolderProperty, FolderReference rootFolderRef)
        {
            // Builds folder names from the recorder folder structure instead of the name table.
            // There are five folders unless oldFolderProperty supplies a count.
            FolderReference folderRef = null;
            int folderNum = 5;
            if (oldFolderProperty != null)
            {
                folderNum = oldFolderProperty.folderNum;
            }

            // VoiceFolderPath( ex.) "\VOICE" ) から先頭の'\'を取る
            string path = folderStructureData.voiceFolderPath;
            // Example: voiceFolderPath "\VOICE", format "FOLDER" and targetDrive "E:\" give the
            // base "E:\VOICE\FOLDER". Folder 0 becomes "E:\VOICE\FOLDERA", or "E:\VOICE\FOLDERa"
            // with lowercase numbering.
            string rootVoicePath = path.TrimStart('\\');
            string formatsPath = folderStructureData.voiceFolderNameFormat;
            byte numFormat = folderStructureData.voiceFolderNumberingFormat;

            string baseFolderPath = (targetDrive + rootVoicePath + @"\" + formatsPath);
            string folderPath = null;

            for (int forLoop = 0; forLoop < folderNum; forLoop++)
            {
                StringBuilder folderPathSB = new StringBuilder(baseFolderPath);
                // The suffix letter follows the index: 0 gives 'A', 4 gives 'E'.
                char alphabet = (char)('A' + forLoop);
                if (numFormat == (byte)RFSO.LongName.VoiceFolderNumberingFormatType.Lower)
                {
                    alphabet = char.ToLower(alphabet);
                }
                folderPathSB.Append(alphabet);
                folderPath = folderPathSB.ToString();

                bool isExist = false;
                if (RemoteSession.IsVpnMode == true)
                {
                    isExist = DSS.CFAWrapperLib.ClientDeviceDirectory.Exists(folderPath);
                }
                else
                {
                    isExist = Directory.Exists(folderPath);
                }
                if (isExist == true)
                {
                    int id = GetFolderID(folderPath);
                    // The folder type still comes from DEVICE_FOLDER_NAME_TABLE at the same index,
                    // even though the path was built from the structure data.
                    folderRef = new FolderReference(folderPath, DEVICE_FOLDER_NAME_TABLE[forLoop].folderType, id, true);
                    // A null property list selects the oldFolderProperty branch of the overload,
                    // with the 0-based index.
                    SetFolderInfoFromFolderProperty(null, null, oldFolderProperty, (uint)forLoop, ref folderRef);
                    if (rootFolderRef.SubFolders == null)
                    {
                        rootFolderRef.SubFolders = new List<FolderReference>();
                    }
                    rootFolderRef.SubFolders.Add(folderRef);
                }
            }

            return true;
        }

        /// <summary>
        /// デバイスからサブフォルダ（デバイスフォルダ）情報を取得
        /// </summary>
        /// <param name="targetDrive"></param>
        /// <param name="oldFolderProperty"></param>
        /// <param name="folderPropertyList"></param>
        /// <param name="workTypeList"></param>
        /// <param name="rootFolderRef"></param>
        /// <returns></returns>
        private bool GetDeviceSubFolders(string targetDrive, FileOperationDeviceInfo.OldDeviceInfo oldFolderProperty, FolderPropertyList folderPropertyList, WorkTypeList workTypeList, FolderReference rootFolderRef)
        {
            Logging.Info(CLASSNAME, "GetDeviceSubFolders", "Start");

            FolderReference folderRef = null;
            // The folder count comes from folderPropertyList.numOfEntry, else from
            // oldFolderProperty.folderNum, else defaults to 7. Each index also selects the table
            // entry used for the path and type.
            int folderNum = 7;
            if (folderPropertyList != null)
            {
                folderNum = folderPropertyList.numOfEntry;
            }
            else if (oldFolderProperty != null)
            {
                folderNum = oldFolderProperty.folderNum;
            }

            string folderPath = null;
            for (int forLoop = 0; forLoop < folderNum; forLoop++)
            {
                StringBuilder folderPathSB = new StringBuilder(targetDrive);
                folderPathSB.Append(DEVICE_FOLDER_NAME_TABLE[forLoop].folderName);
                folderPath = folderPathSB.ToString();

                bool isExist = false;
                if (RemoteSession.IsVpnMode == true)
                {
                    isExist = DSS.CFAWrapperLib.ClientDeviceDirectory.Exists(folderPath);
                }
                else
                {
                    isExist = Directory.Exists(folderPath);
                }
                if (isExist == true)
                {
                    int id = GetFolderID(folderPath);
                    folderRef = new FolderReference(folderPath, DEVICE_FOLDER_NAME_TABLE[forLoop].folderType, id, true);
                    // The 0-based index selects the same entry in every per-folder array of the
                    // property list.
                    SetFolderInfoFromFolderProperty(folderPropertyList, workTypeList, oldFolderProperty, (uint)forLoop, ref folderRef);
                    if (rootFolderRef.SubFolders == null)
                    {
                        rootFolderRef.SubFolders = new List<FolderReference>();
                    }
                    rootFolderRef.SubFolders.Add(folderRef);
                }
            }
            Logging.Info(CLASSNAME, "GetDeviceSubFolders", "End");

            return true;
        }

        /// <summary>
        /// フォルダ情報の作成
        /// </summary>
        /// <param name="strdev"></param>
        /// <param name="setFolderCount"></param>
        /// <param name="deviceFolderRef"></param>
        /// <returns> 正常に情報取得できたか</returns>
        internal bool SetFolderInfoFromFolderProperty(StorageDevice strdev, uint setFolderCount, ref FolderReference deviceFolderRef)
        {
            // Marks the folder unlocked and enabled, then takes its display name from the device.
            // It returns false when the read fails or gives an empty name. The attributes set
            // before that point remain on the reference either way.
            deviceFolderRef.Locked = false;
            deviceFolderRef.Enabled = new FolderAttributes.EnableStatus();
            deviceFolderRef.Enabled.Enabled = true;
            deviceFolderRef.Enabled.Locked = deviceFolderRef.Locked;
            deviceFolderRef.TargetName = new FolderAttributes.Name();
            deviceFolderRef.TargetName.Enabled = true;
            deviceFolderRef.TargetName.Locked = deviceFolderRef.Locked;

            string name = null;
            // The folder number is cast to DeviceVoiceFolderNo as given. Callers above pass it
            // 1-based.
            ResultCode result = (ResultCode)strdev.GetFolderName((DeviceVoiceFolderNo)setFolderCount, ref name);
            if (result == ResultCode.Success && String.IsNullOrEmpty(name) == false)
            {
                deviceFolderRef.TargetName.NameIs = name;
            }
            else
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// フォルダ情報の作成
        /// </summary>
        /// <param name="folderPropertyList"></param>
        /// <param name="workTypeList"></param>
        /// <param name="oldFolderProperty"></param>
        /// <param name="setFolderCount"></param>
        /// <param name="deviceFolderRef"></param>
        internal void SetFolderInfoFromFolderProperty(FolderPropertyList folderPropertyList, WorkTypeList workTypeList, FileOperationDeviceInfo.OldDeviceInfo oldFolderProperty, uint setFolderCount, ref FolderReference deviceFolderRef)
        {
            // folderPropertyList takes precedence over oldFolderProperty. All of its arrays are
            // indexed by setFolderCount.
            if (folderPropertyList != null)
            {
                // The folder's lock setting is copied into the Locked flag of every attribute and
                // also becomes the AutoLock state.
                deviceFolderRef.Locked = folderPropertyList.folderPropertyLockSettingList[setFolderCount] == LockSetting.Locked;
                deviceFolderRef.Enabled = new FolderAttributes.EnableStatus();
                // A folder counts as enabled unless its setting is exactly Disabled.
                deviceFolderRef.Enabled.Enabled = (folderPropertyList.folderPropertyList[setFolderCount] != EnableSetting.Disabled);
                deviceFolderRef.Enabled.Locked = deviceFolderRef.Locked;
                deviceFolderRef.TargetName = new FolderAttributes.Name();
                deviceFolderRef.TargetName.Enabled = true;
                deviceFolderRef.TargetName.Locked = deviceFolderRef.Locked;
                deviceFolderRef.TargetName.NameIs = folderPropertyList.folderNameList[setFolderCount];
                deviceFolderRef.WorkTypeID = new FolderAttributes.WorkTypeID();
                deviceFolderRef.WorkTypeID.Enabled = true;
                deviceFolderRef.WorkTypeID.Locked = deviceFolderRef.Locked;
                if (workTypeList != null)
                {
                    // The assigned work type index must lie in [0, workTypeListEntry). Otherwise
                    // WorkTypeIDIs stays unset while the WorkTypeID attribute is still created.
                    if (folderPropertyList.assignedWorkTypeList[setFolderCount] >= 0 &&
                    folderPropertyList.assignedWorkTypeList[setFolderCount] < workTypeList.workTypeListEntry)
                    {
                        deviceFolderRef.WorkTypeID.WorkTypeIDIs = workTypeList.workTypeNameList[folderPropertyList.assignedWorkTypeList[setFolderCount]];
                    }
                }
                deviceFolderRef.AutoLock = new FolderAttributes.AutoLock();
                deviceFolderRef.AutoLock.Enabled = folderPropertyList.folderPropertyLockSettingList[setFolderCount] == LockSetting.Locked;
                deviceFolderRef.AutoLock.Locked = deviceFolderRef.Locked;
                deviceFolderRef.AutoEncryption = new FolderAttributes.AutoEncryption();
                deviceFolderRef.AutoEncryption.Enabled = folderPropertyList.encryptionflgList[setFolderCount] == OnOffSetting.On;
                deviceFolderRef.AutoEncryption.Locked = deviceFolderRef.Locked;
                deviceFolderRef.Password = new FolderAttributes.Password();
                deviceFolderRef.Password.Enabled = true;
                deviceFolderRef.Password.Locked = deviceFolderRef.Locked;
                return;
            }
            else
            {
                deviceFolderRef.Locked = false;
                deviceFolderRef.Enabled = new FolderAttributes.EnableStatus();
                // The loops above stop at oldFolderProperty.folderNum, so for folders found there
                // this evaluates to true.
                deviceFolderRef.Enabled.Enabled = setFolderCount < oldFolderProperty.folderNum;
                deviceFolderRef.Enabled.Locked = deviceFolderRef.Locked;
                deviceFolderRef.TargetName = new FolderAttributes.Name();
                deviceFolderRef.TargetName.Enabled = true;
                deviceFolderRef.TargetName.Locked = deviceFolderRef.Locked;
                deviceFolderRef.TargetName.NameIs = oldFolderProperty.folderNameList[(int)setFolderCount];
                return;
            }
        }

        /// <summary>
        /// Gets the work items of a device folder through the path-based overload and wraps each in
        /// a DictationReference. It returns true with dictationList still null when the overload
        /// returns no items or a null list.
        /// </summary>
        internal static bool GetDeviceFolderItemsList(DSS.FolderLib.FolderReference targetFolder, out List<DSS.DictationLib.DictationReference> dictationList, bool indexmark)
        {
            List<DSS.DictationLib.WorkItemProperties> tmpList = null;
            dictationList = null;

            // A missing folder or path returns false with dictationList null.
            if ((targetFolder == null) || (targetFolder.TargetPath == null) || (targetFolder.TargetPath.PathIs == null))
            {
                Logging.Error(CLASSNAME, "GetDeviceFolderItemsList", ResultCode.OS_InvalidParameter.ToString());
                return false;
            }

            // Failure of the path-based overload is logged and returned as false.
            if (GetDeviceFolderItemsList(targetFolder.TargetPath.PathIs, out tmpList, indexmark) == true)
            {
                if (tmpList == null)
                {
                    Logging.Debug(CLASSNAME, "GetDeviceFolderItemsList", String.Format("デバイスフォルダ( {0} ) から 0件(null) のアイテムを取得しました", targetFolder.FolderType));
                }
                else
                {
                    Logging.Debug(CLASSNAME, "GetDeviceFolderItemsList", String.Format("デバイスフォルダ( {0} ) から {1}件 のアイテムを取得しました", targetFolder.FolderType, tmpList.Count));
                }
            }
            else
            {
                Logging.Error(CLASSNAME, "GetDeviceFolderItemsList", "デバイスからアイテムリストを取得できませんでした");
                return false;
            }

            if (tmpList != null)
            {
                foreach (WorkItemProperties forLoopItemProperty in tmpList)
                {
                    // The list is created on the first item only, which is why an empty result
                    // leaves it null.
                    if (dictationList == null)
                    {
                        dictationList = new List<DictationReference>();
                    }
                    dictationList.Add(new DictationReference(forLoopItemProperty));
                }
            }
            return true;
        }
    }
}

/*
 * Changes where a registered folder lives on disk: it rewrites the folder registry held by
 * folderDesignFacade, can move the dictation files, and then notifies listeners.
 * ChangeFolderPathForProperty validates the request and then takes one of two routes. For
 * DictationOutBox, DocumentOutBox and DownloadTray it only rewrites the registered path and
 * recurses into their subfolders. For every other type it works under PCFolderRootSync, either
 * delegating to MyChangeFolderPath or re-registering the folder itself, then moving files through
 * MoveFileToNewFolder and MoveOfflineFileToNewFolder. Once the folder's registry entry is found,
 * every exit passes through the PostProcess label, which terminates contained folders and sends
 * the sync and transcription-tray notices. GetMoveFileCountOfChangeFolderPath applies the same
 * move rules to count items in advance.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;


using DSS;
using DSS.UtilityLib;
using DSS.DictationXMLLib;
using DSS.DictationLib;
using DSS.FolderLib;
using Logging = DSS.FileOperationLib.Log.Logging;
using DSS.FolderXMLLib;
using System.Windows.Forms;
using DSS.PlayerLib;

namespace DSS.FileOperationLib
{
    /// <summary>
    /// DSS have Folder Operation Processor
    /// </summary>
    internal partial class FileOperationProcessor
    {
        #region Internal Method

        /// <summary>
        /// フォルダのパスを変更する（停止中専用。フォルダ間でファイル移動あり）
        /// </summary>
        /// <param name="targetFolderRef">変更したいフォルダのFolderReference</param>
        /// <param name="afterOptionSetting">false:オプション設定を更新しない/true:オプション設定を更新する</param>
        /// <param name="shiftFiles">ファイルも移動するかどうかの指示 true:移動する, false:移動しない</param>
        /// <param name="callback">進行状況報告用のコールバックインスタンス</param>
        /// <param name="commandSpec">処理成功時に非同期で実行するコマンドを格納して返す、isNeedの値はtrue固定</param>
        /// <param name="govern">管理者とっちからの呼出かどうか</param>
        /// <returns>ResultCodeオブジェクト</returns>
        internal ResultCode ChangeFolderPathForProperty(DSS.FolderLib.FolderReference targetFolderRef, bool afterOptionSetting, bool shiftFiles, IFileCopyCallback callback, out CommandSpecification commandSpec, bool govern)
        {
            // The out parameter is set before any check, so even the early BADARG exits return it.
            // Later code never gives it other values; the recursive subfolder call only reassigns
            // it to the same (true, Unknown) pair.
            commandSpec = new CommandSpecification(true, AsyncCommand.Unknown);
            // TargetPath.PathIs carries the requested new path. A null reference, path object or
            // path string is rejected before any registry lookup.
            if (targetFolderRef == null || targetFolderRef.TargetPath == null || targetFolderRef.TargetPath.PathIs == null)
            {
                Logging.Error(CLASSNAME, "ChangeFolderPath", ResultCode.BADARG.ToString());
                return ResultCode.BADARG;
            }

            // Folder types that IsPathChangeableFolder refuses stop here with CTRL_CANTSETTING,
            // before anything is logged as a change.
            if (!IsPathChangeableFolder(targetFolderRef.FolderType))
            {
                Logging.Error(CLASSNAME, "ChangeFolderPath", "Virtual Folder");
                return ResultCode.CTRL_CANTSETTING;
            }

            // A lock on either the folder or its path setting blocks the change. This return, like
            // the three before it and the SHELL_FAULT one below, skips PostProcess, so no
            // notification is sent.
            if (targetFolderRef.Locked || targetFolderRef.TargetPath.Locked)
            {
                return ResultCode.OPT_FOLDER_LOCKED;
            }

            Logging.Info(CLASSNAME, "ChangeFolderPath", Logging.Args(Logging.Str(targetFolderRef.TargetPath), afterOptionSetting));

            #region 元情報を取得する

            // A virtual folder is looked up by its type. Any other folder is looked up by a path
            // string, chosen by afterOptionSetting: true uses TargetPath.PathIs, the requested
            // path, and false uses IDString, the folder's current identity.
            FolderManageInfo myfolderManageInfo = null;

            //引き渡した FolderType が 示す仮想フォルダの場合はフォルダ情報取得
            if (IsVirtualFolder(targetFolderRef.FolderType))
            {
                myfolderManageInfo = folderDesignFacade.GetFolder(targetFolderRef.FolderType);
            }
            else //それ以外
            {
                //引数に設定されているFolderPath
                string targetFolderPath = (afterOptionSetting == true) ? targetFolderRef.TargetPath.PathIs : targetFolderRef.IDString;
                myfolderManageInfo = folderDesignFacade.GetFolder(targetFolderPath);
            }

            // Without a registry entry there is nothing to rewrite. The method returns SHELL_FAULT
            // and skips the notification stage.
            if (myfolderManageInfo == null)
            {
                Logging.Error(CLASSNAME, "ChangeFolderPath", "Get folder:" + Logging.Str(targetFolderRef.TargetPath));
                return ResultCode.SHELL_FAULT;
            }

            //Processが処理用の作業フォルダの情報を持つFolderReferenceを作成する
            FolderLib.FolderReference targetFolder = new FolderLib.FolderReference(targetFolderRef);
            // This working copy of the reference keeps the registered FolderPath rather than the
            // requested path, and IDString is refreshed from it. If validation jumps to
            // PostProcess, this unchanged state is what ChangedFolderNotice reports.
            DSS.FileOperationLib.FolderAttributes.Path path = new DSS.FileOperationLib.FolderAttributes.Path();
            path.Enabled = targetFolder.TargetPath.Enabled;
            path.Locked = targetFolder.TargetPath.Locked;
            path.PathIs = myfolderManageInfo.FolderPath;
            targetFolder.TargetPath = path;
            targetFolder.UpdateIDString();

            // These lists are filled only as the change proceeds and are read in PostProcess.
            // Because they start empty, an early jump sends no delete notices and no tray updates.
            List<DictationLib.DictationReference> beforeDictationList = new List<DictationLib.DictationReference>();
            List<DictationLib.DictationReference> afterDictationList = new List<DictationLib.DictationReference>();
            List<FolderLib.FolderReference> removeList = new List<FolderReference>();
            bool subChanged = false;

            #endregion

            #region パス変更処理

            string targetFolderRefPath = targetFolderRef.IDString;
            // Only space characters are trimmed from the ends of the requested path. Tabs and
            // other whitespace stay in the string that is validated and registered.
            string afterPath = targetFolderRef.TargetPath.PathIs.Trim(' ');
            List<DSS.FolderLib.Folder> contained = new List<DSS.FolderLib.Folder>();
            // The checks below run only when afterPath differs from the current identity. The
            // recursive subfolder call passes govern as true, which skips the empty, missing,
            // overlap and outbox-network checks; the length check still applies to every caller.
            ResultCode ret = ResultCode.SUCCESS;

            // 変更先が同じでなければ
            if (!DSS.UtilityLib.NameAndPathCheck.IsExistsOnlyOneself(afterPath, targetFolderRefPath, true))
            {
                // パスが空文字
                if (!govern && DSS.UtilityLib.NameAndPathCheck.IsNullOrEmpty(afterPath, targetFolderRef.FolderType))
                {
                    Logging.Error(CLASSNAME, "ChangeFolderPath", ResultCode.BADARG.ToString());
                    ret = ResultCode.BADARG;
                    // 復帰処理処理が入るため、処理を最後まで継続
                    goto PostProcess;
                }

                // フォルダパスが指定可能な文字数を超えている
                if (DSS.UtilityLib.NameAndPathCheck.IsFolderPathTooLong(afterPath))
                {
                    Logging.Error(CLASSNAME, "ChangeFolderPath", ResultCode.BAD_FOLDER_TOOLONG.ToString());
                    ret = ResultCode.BAD_FOLDER_TOOLONG;
                    goto PostProcess;
                }

                // 存在しないパス
                if (!govern && DSS.UtilityLib.NameAndPathCheck.IsPathNotExist(afterPath))
                {
                    Logging.Error(CLASSNAME, "ChangeFolderPath", "Get source folder:" + Logging.Str(targetFolderRef.IDString));
                    ret = ResultCode.CTRL_CANTSETTING;
                    goto PostProcess;
                }

                //最上位ルートか、他のフォルダと排他的ではない、もしくは、最上位ルートの削除管理フォルダの下ではない場合
                if (!govern && IsOverlapPath(afterPath))
                {
                    ret = ResultCode.BAD_FOLDER_OVERLAPPING;
                    goto PostProcess;
                }

                // Outbox folder types may not be moved to a network path unless the call comes
                // with govern set.
                if (!govern && NameAndPathCheck.IsOutBox(targetFolderRef.FolderType) &&
                    NameAndPathCheck.IsNetworkPath(afterPath))
                {
                    Logging.Error(CLASSNAME, "ChangeFolderPath", ResultCode.CTRL_CANTSETTING.ToString());
                    ret = ResultCode.CTRL_CANTSETTING;
                    goto PostProcess;
                }
            }

            // 最新の情報をXMLから読み込み
            Player.CloseDictationWithAllPlayer(targetFolderRefPath);
            // Players holding this folder's dictations are closed first. The tray contents are
            // then captured before anything moves, so PostProcess can report them as deleted.
            GetDictationOfTranscriptionTray(targetFolderRefPath, out beforeDictationList);

            // Outbox and download-tray folders take a registry-only route. No files are shifted,
            // PCFolderRootSync is not taken, and the route ends by jumping to PostProcess.
            using (OptionUsing option = new OptionUsing())
            {
                //DictationOutBoxかDocumentOutBox,DownloadTrayのときはシフト処理なしで登録XMLのみ変更
                //(DownloadTrayを非表示にしても存在するので更新をかける。)
                if (targetFolderRef.FolderType == FolderType.DictationOutBox ||
                    targetFolderRef.FolderType == FolderType.DocumentOutBox ||
                    targetFolderRef.FolderType == FolderType.DownloadTray)
                {
                    myfolderManageInfo.Folder.strPath = PathToOption(afterPath);
                    folderDesignFacade.SetFolder(myfolderManageInfo.Folder);

                    //サブフォルダの登録Xmlを作り直す
                    if (!string.IsNullOrEmpty(afterPath))
                    {
                        // Subfolders are re-registered only when the new parent path is non-empty.
                        // Each child's new path is the parent's new path plus the name
                        // GetSubFolderName gives for its type. For example, a parent "X:\Out" and
                        // name "Sub" give "X:\Out\Sub", while a parent "X:\Out\" gets "Sub"
                        // appended directly.
                        for (int i = 0; i < targetFolderRef.SubFolders.Count; i++)
                        {
                            FolderLib.FolderReference subFolderRef = targetFolderRef.SubFolders[i];

                            if (subFolderRef != null && subFolderRef.TargetPath != null &&
                                subFolderRef.TargetPath.PathIs != null)
                            {
                                string subFolderPath = subFolderRef.TargetPath.PathIs;
                                string parentPath = targetFolderRef.TargetPath.PathIs;
                                string folderName = NameAndPathCheck.GetSubFolderName(subFolderRef.FolderType);

                                if (targetFolderRef.TargetPath.PathIs.EndsWith(@"\"))
                                {
                                    parentPath += folderName;
                                }
                                else
                                {
                                    parentPath = parentPath + @"\" + folderName;
                                }

                                //変更前と変更パスが同じ場合は処理をスキップ
                                if (parentPath.Equals(subFolderPath, StringComparison.CurrentCultureIgnoreCase))
                                {
                                    // A subfolder already at its computed path, compared ignoring
                                    // case, is left alone.
                                    continue;
                                }

                                // The child's PathIs is overwritten before the recursive call
                                // because that call reads its new path from the reference. Passing
                                // afterOptionSetting as false makes the child be looked up by
                                // IDString, and govern as true skips most validation.
                                subFolderRef.TargetPath.PathIs = parentPath;
                                ChangeFolderPathForProperty(subFolderRef, false, shiftFiles, callback, out commandSpec, true);
                            }
                        }
                    }

                    // targetFolder is rebuilt from the registry, so the change notice reports the
                    // folder as it is now registered.
                    GetPCFolderReference(out targetFolder, myfolderManageInfo.FolderType, true);
                    goto PostProcess;
                }
            }

            // Everything from the folder lookup through the tray re-read runs under
            // PCFolderRootSync. A goto PostProcess from inside still leaves the lock, because the
            // lock statement releases it on any exit.
            lock (PCFolderRootSync)
            {
                //指定パス変更
                DSS.FolderLib.Folder folder = GetFolder(targetFolderRef.IDString);
                // The source folder is looked up by its current identity. If it is missing, the
                // change ends with CTRL_CANTSETTING.
                if (folder == null)
                {
                    Logging.Error(CLASSNAME, "ChangeFolderPath", "Get source folder:" + Logging.Str(targetFolderRef.IDString));
                    ret = ResultCode.CTRL_CANTSETTING;
                    goto PostProcess;
                }

                //オフラインの場合はファイルの移動不可
                if (!FolderAccessChecker.GetInstance().IsOnline(targetFolderRefPath))
                {
                    // When the source is offline, shifting is switched off, so the
                    // registration-only branch runs. MoveOfflineFileToNewFolder is still called
                    // afterwards.
                    shiftFiles = false;
                }

                using (OptionUsing option = new OptionUsing())
                {
                    if (shiftFiles)
                    {
                        // A failed facade path change is reported through ret and ends the change here.
                        ret = MyChangeFolderPath(myfolderManageInfo.FolderType, afterPath, targetFolderRefPath, ref subChanged);
                        if (ret != ResultCode.SUCCESS)
                        {
                            goto PostProcess;
                        }
                    }
                    else
                    {
                        // The registration-only branch first makes sure the new directory exists.
                        // CreateDirectory does nothing when the directory is already there, and a
                        // failure ends the change with SHELL_FAULT.
                        try
                        {
                            // フォルダ作成（フォルダが存在してる場合は何もしない）
                            Directory.CreateDirectory(afterPath);
                        }
                        catch (Exception e)
                        {
                            Logging.Error(CLASSNAME, "ChangeFolderPath", string.Empty, e);
                            ret = ResultCode.SHELL_FAULT;
                            goto PostProcess;
                        }

                        // MyGetRemoveList collects every registered descendant of this folder
                        // type. Each one is removed from the registry, and item links and original
                        // locations that point at it are cleared to empty. Any cleared item sets
                        // subChanged, and the same list later drives DeleteFolderNotice.
                        MyGetRemoveList(myfolderManageInfo.FolderType, ref removeList);
                        for (int i = 0; i < removeList.Count; i++)
                        {
                            folderDesignFacade.RemoveFolder(removeList[i].IDString, false);
                            bool changed1 = false;
                            this.UpdateLinkedItemTargetPath(removeList[i].IDString, string.Empty, false, out changed1);
                            bool changed2 = false;
                            this.UpdateOriginalLocation(removeList[i].IDString, string.Empty, false, out changed2);
                            if (changed1 || changed2)
                            {
                                subChanged = true;
                            }
                        }

                        // フォルダを正式に登録
                        if ((targetFolderRef.SyncFolderName != null && targetFolderRef.SyncFolderName.Enabled == true) &&
                            (targetFolderRef.TargetName != null && targetFolderRef.TargetName.Locked == false) &&
                            targetFolderRef.FolderType != FolderType.DownloadTray)
                        {
                            // The name follows the new path only when SyncFolderName is enabled,
                            // the name is not locked and the folder is not the download tray. For
                            // example, "X:\Work\Letters" gives "Letters". A CustomFolder keeps its
                            // old name when ExistsFolderNameInManagementFolder already finds that
                            // name.
                            bool isChangeName = true;
                            string afterName = Path.GetFileName(afterPath);

                            if (targetFolderRef.FolderType == FolderType.CustomFolder)
                            {
                                if (ExistsFolderNameInManagementFolder(afterName))
                                {
                                    Logging.Info(CLASSNAME, "ChangeFolderPathForProperty", ResultCode.BAD_FOLDER_SAME_NAME_CHILD_FOLDER.ToString());
                                    isChangeName = false;
                                }
                            }

                            if (isChangeName)
                            {
                                myfolderManageInfo.Folder.strName = afterName;
                            }
                        }
                        else
                        {
                            // Without name sync, a SubFolder still takes the last segment of its
                            // new path, and every other type keeps TargetName.NameIs.
                            myfolderManageInfo.Folder.strName = (targetFolderRef.FolderType == FolderType.SubFolder) ? Path.GetFileName(afterPath) : targetFolderRef.TargetName.NameIs;
                        }
                        myfolderManageInfo.Folder.strPath = PathToOption(afterPath);

                        //仮想フォルダでなければ、フォルダ属性XMLを使い記録内容を修正する
                        if (!IsVirtualFolder(myfolderManageInfo.InnerType))
                        {
                            // 保存領域のXMLからロード
                            FolderAttributeXml attr = new FolderAttributeXml(afterPath);
                            // The encryption and ownership flags are stored as 1 or 0 and are
                            // taken from the attribute XML in the new location only if that XML
                            // exists and loads. Otherwise the values already in the registry entry
                            // stay.
                            if (attr.IsExist && attr.Load())
                            {
                                myfolderManageInfo.Folder.uiEncryption = attr.Encryption ? 1u : 0u;
                                myfolderManageInfo.Folder.uiOwnership = attr.Ownership ? 1u : 0u;
                            }
                        }

                        folderDesignFacade.SetFolder(myfolderManageInfo.Folder);

                        bool changed = false;
                        // Item links and original locations that pointed at the old path are
                        // cleared to empty rather than retargeted. If either changes, an
                        // item-changed notice follows.
                        this.UpdateLinkedItemTargetPath(targetFolderRefPath, string.Empty, false, out changed);
                        bool changedLocation = false;
                        this.UpdateOriginalLocation(targetFolderRefPath, string.Empty, false, out changedLocation);
                        if (changed || changedLocation)
                        {
                            subChanged = true;
                        }
                    }

                    // フォルダ登録削除
                    UnregistSubFolders(targetFolderRefPath, true, !shiftFiles, afterOptionSetting, contained, afterPath);

                    // Files are copied only when shifting, and only from local to anywhere or from
                    // network to network. A network source with a local destination skips the
                    // copy. When the copy runs, its result becomes the method's return value.
                    if (shiftFiles)
                    {
                        if (!Folder.IsNetworkFolder(targetFolderRefPath) || Folder.IsNetworkFolder(afterPath))
                        {
                            ret = MoveFileToNewFolder(folder.TargetType, targetFolderRefPath, afterPath, callback);
                        }
                    }

                    // Offline copies are moved whether or not shiftFiles is set, and this call's
                    // result is not kept.
                    MoveOfflineFileToNewFolder(targetFolderRefPath, afterPath, callback);

                    // 配下フォルダの正式登録
                    folderDesignFacade.RegisterAllSubFolders(myfolderManageInfo.FolderType);

                    UpdateAccessCheckFolder();
                }
                // 取得し直す
                EntryFoldersToPCFolderRoot(myfolderManageInfo.FolderType);
                // type starts as the changed folder's own type. The parent block below may replace
                // it, in which case the refreshed reference and the change notice describe the
                // parent instead.
                uint type = myfolderManageInfo.FolderType;

                // レジストパス再更新
                if (!govern)
                {
                    using (OptionUsing option = new OptionUsing())
                    {
                        FolderManageInfo parentManageInfo = null;
                        // For callers without govern, a parent that is DownloadTray,
                        // DictationOutBox or DocumentOutBox has its registered path cleared to
                        // empty, but only when its reference builds and neither it nor its path is
                        // locked.
                        switch (ConvertFolderTypes(myfolderManageInfo.ParentType))
                        {
                            case FolderType.DownloadTray:
                                parentManageInfo = folderDesignFacade.GetFolder(FolderType.DownloadTray);
                                break;
                            case FolderType.DictationOutBox:
                                parentManageInfo = folderDesignFacade.GetFolder(FolderType.DictationOutBox);
                                break;
                            case FolderType.DocumentOutBox:
                                parentManageInfo = folderDesignFacade.GetFolder(FolderType.DocumentOutBox);
                                break;
                            default:
                                break;
                        }

                        if (parentManageInfo != null)
                        {
                            DSS.FolderLib.FolderReference parentFolderRef = null;
                            if (CreateFolderReference(out parentFolderRef, parentManageInfo.FolderType) == ResultCode.SUCCESS &&
                                parentFolderRef != null && parentFolderRef.TargetPath != null &&
                                !parentFolderRef.Locked && !parentFolderRef.TargetPath.Locked)
                            {
                                parentManageInfo.Folder.strPath = string.Empty;
                                folderDesignFacade.SetFolder(parentManageInfo.Folder);
                                type = parentManageInfo.FolderType;
                            }
                        }
                    }
                }
                GetPCFolderReference(out targetFolder, type, true);

                // The tray is re-read at the new path only for an enabled folder. Otherwise
                // afterDictationList stays empty and the trays receive only deletions.
                if (myfolderManageInfo != null && myfolderManageInfo.Folder != null &&
                    myfolderManageInfo.Folder.uiEnabled != 0)
                {
                    GetDictationOfTranscriptionTray(afterPath, out afterDictationList);
                }
            }
            #endregion

        // Reached by every goto in the method and by falling through once the lock block ends.
        PostProcess:

            #region 終了処理

            //台帳資料を作成したフォルダを終了する
            foreach (DSS.FolderLib.Folder folder in contained)
            {
                // contained is filled by UnregistSubFolders. Its folders are terminated whether
                // the change succeeded or not, and the list is empty after an early validation
                // jump.
                folder.Terminate();
            }

            #endregion

            #region ModuleChanged処理（DSS.FolderLib.FolderReferenceを格納するList）

            List<DSS.FolderLib.FolderReference> folderList = new List<DSS.FolderLib.FolderReference>();
            // targetFolder is either the working copy built at the start or the reference
            // refreshed after the change, depending on how far the method got.
            folderList.Add(targetFolder);

            #endregion

            #region 通知

            SyncNotify sync = new SyncNotify();

            // フォルダ削除通知
            if (removeList.Count > 0)
            {
                // Removed subfolders are announced before the folder-changed notice.
                sync.DeleteFolderNotice(removeList);
            }
            // フォルダ作成通知
            sync.ChangedFolderNotice(folderList);

            if (subChanged)
            {
                sync.ChangedItemNotice();
            }

            //文字起こしトレイを開いている場合、開いている文字起こしトレイに対して
            //ファイルの削除/追加を通知する。
            NotifyTranscriptionTray(beforeDictationList, NotifyType.Delete);
            // Deletions are sent before additions, so an open tray drops the old entries before it
            // receives the ones found at the new path.
            NotifyTranscriptionTray(afterDictationList, NotifyType.Add);

            // ret stays SUCCESS unless a validation step, MyChangeFolderPath, the directory
            // creation or MoveFileToNewFolder replaced it.
            return ret;

            #endregion
        }

        /// <summary>
        /// Registers newPath for the type through the facade, syncs the name, retargets links from
        /// oldPath to newPath, and then repeats these steps for each registered subfolder. A facade
        /// failure returns at once, before any link or subfolder is touched. Subfolder results are
        /// not merged, so the returned code reflects this level only.
        /// </summary>
        private ResultCode MyChangeFolderPath(uint uiFolderType, string newPath, string oldPath, ref bool changed)
        {
            ResultCode ret = ResultCode.SUCCESS;

            #region フォルダ変更
            ret = folderDesignFacade.ChangeFolderPath(uiFolderType, newPath);
            // エラーが発生している場合は処理中断
            if (ret != ResultCode.SUCCESS)
            {
                return ret;
            }
            #endregion

            #region フォルダ名同期設定を有効にしているフォルダであれば、フォルダ名を同期する
            try
            {
                // Types 2 and 202 (the download trays) never get their name synced. Any exception
                // during name sync is logged and the path change still goes ahead.
                switch (uiFolderType)
                {
                    case 2: // 重要そうな FolderType は除外
                    case 202:
                        break;
                    default:
                        FolderManageInfo folder = folderDesignFacade.GetFolder(uiFolderType);
                        if (folder != null && folder.Folder != null)
                        {
                            // The name follows the path only when uiSyncFolderName equals 1 and
                            // both strNameGroup and strNameUser are empty. It is then the last
                            // segment of newPath, unless a CustomFolder would clash with a name
                            // ExistsFolderNameInManagementFolder finds.
                            if (folder.Folder.uiSyncFolderName == 1 && string.IsNullOrEmpty(folder.Folder.strNameGroup) && string.IsNullOrEmpty(folder.Folder.strNameUser))
                            {
                                bool isChangeName = true;
                                string afterName = Path.GetFileName(newPath);

                                if (folder.InnerType == FolderType.CustomFolder)
                                {
                                    if (ExistsFolderNameInManagementFolder(afterName))
                                    {
                                        Logging.Info(CLASSNAME, "MyChangeFolderPath", ResultCode.BAD_FOLDER_SAME_NAME_CHILD_FOLDER.ToString());
                                        isChangeName = false;
                                    }
                                }

                                if (isChangeName)
                                {
                                    folder.Folder.strName = afterName;
                                    folderDesignFacade.SetFolder(folder.Folder);
                                }
                            }
                        }
                        break;
                }
            }
            catch (Exception e)
            {
                Logging.Error(CLASSNAME, "MyChangeFolderPath", "フォルダ名の同期処理中に例外発生", e);
            }
            #endregion

            #region パス変更取りやめの文書があれば更新する
            bool changed1 = false;
            // ret is replaced by the link-update result. The original-location update's own result
            // is not kept; its change flag only feeds the changed output.
            ret = this.UpdateLinkedItemTargetPath(oldPath, newPath, false, out changed1);
            bool changed2 = false;
            this.UpdateOriginalLocation(oldPath, newPath, false, out changed2);
            if (changed1 || changed2)
            {
                changed = true;
            }
            #endregion

            #region サブフォルダ移動
            FolderManageInfo[] subFolder = folderDesignFacade.GetSubFolders(uiFolderType);
            for (int i = 0; i < subFolder.Length; i++)
            {
                string target = newPath;
                string original = subFolder[i].FolderPath;
                // Each child keeps its own last segment under the new parent. For example, a child
                // at "X:\Old\Sub\" with newPath "X:\New" is trimmed to "X:\Old\Sub", gives "Sub",
                // and becomes "X:\New\Sub". The child's old FolderPath becomes the oldPath of the
                // recursive call.
                string newParentPath = Path.Combine(target, Path.GetFileName(original.TrimEnd(Path.DirectorySeparatorChar)));
                MyChangeFolderPath(subFolder[i].FolderType, newParentPath, subFolder[i].FolderPath, ref changed);
            }
            #endregion

            return ret;
        }

        /// <summary>
        /// Walks the registered subfolders depth first, adding each one before its own descendants.
        /// A child whose reference cannot be created is not added, but its descendants are still
        /// visited. The method always returns SUCCESS.
        /// </summary>
        private ResultCode MyGetRemoveList(uint uiFolderType, ref List<DSS.FolderLib.FolderReference> removeList)
        {
            FolderManageInfo[] subFolder = folderDesignFacade.GetSubFolders(uiFolderType);
            for (int i = 0; i < subFolder.Length; i++)
            {
                FolderLib.FolderReference folderRef;
                CreateFolderReference(out folderRef, subFolder[i].FolderType);
                if (folderRef != null)
                {
                    removeList.Add(folderRef);
                }

                MyGetRemoveList(subFolder[i].FolderType, ref removeList);
            }
            return ResultCode.SUCCESS;
        }

        /// <summary>
        /// フォルダ以下を取得し、root に登録する
        /// </summary>
        /// <param name="type">フォルダ種類</param>
        /// <returns>処理結果</returns>
        internal ResultCode EntryFoldersToPCFolderRoot(uint type)
        {
            // Registers the folder with PCFolderRoot, then each registered descendant in
            // pre-order. Only a missing top-level folder yields CTRL_CANTSETTING; the results of
            // subfolder recursion are not checked.
            FolderManageInfo folderManageInfo = folderDesignFacade.GetFolder(type);
            // 対象フォルダがない場合エラー
            if (folderManageInfo == null)
            {
                return ResultCode.CTRL_CANTSETTING;
            }

            // フォルダ本体を登録
            EntryToPCFolderRoot(folderManageInfo.FolderPath, int.MinValue);

            // サブフォルダを取得
            FolderManageInfo[] list = folderDesignFacade.GetSubFolders(type);
            // サブフォルダを再起呼び出し
            foreach (FolderManageInfo m in list)
            {
                EntryFoldersToPCFolderRoot(m.FolderType);
            }

            return ResultCode.SUCCESS;
        }

        /// <summary>
        /// フォルダ内にあるファイルを全てコピーし、削除する
        /// </summary>
        /// <param name="oldFolderPath">移動元の絶対パス</param>
        /// <param name="newFolderPath">移動先の絶対パス</param>
        /// <returns></returns>
        internal ResultCode MoveFileToNewFolder(FoldersTargetFile targetType, string oldFolderPath, string newFolderPath, IFileCopyCallback callback)
        {
            // Copies every supported file from oldFolderPath into newFolderPath and then recurses
            // into subdirectories. A failure to create the destination is the only non-argument
            // error returned; per-file failures are logged and the method still returns SUCCESS.
            if (oldFolderPath == null || newFolderPath == null)
            {
                return ResultCode.BADARG;
            }

            ArrayList foValues = new ArrayList();
            List<string> foExtensions = new List<string>();
            GetSupportExtensions(targetType, out foValues);
            foreach (string str in foValues)
            {
                // Both the supported extensions and each file's extension are uppercased. A file
                // ending ".Abc" therefore matches a listed ".abc", which covers extensions that
                // offline handling left in upper case.
                foExtensions.Add(str.ToUpper());
            }

            try
            {
                // フォルダ作成（フォルダが存在してる場合は何もしない）
                Directory.CreateDirectory(newFolderPath);
            }
            catch (Exception e)
            {
                Logging.Error(CLASSNAME, "ShiftFileToNewFolder", "CreateDirectory:" + newFolderPath, e);
                return ResultCode.SHELL_CREATEFOLDER_OR_FILE_FAIL;
            }

            string[] strFileFullPaths = Directory.GetFiles(oldFolderPath);
            foreach (string strFileFullPath in strFileFullPaths)
            {
                // オフラインの場合、そのオフライン処理で拡張子に大文字のまま設定されている場合がある
                if (foExtensions.Contains(Path.GetExtension(strFileFullPath).ToUpper()))
                {
                    try
                    {
                        DictationLib.WorkItemProperties sourceProperty;
                        // The file's properties come from its management info. A file without them
                        // is skipped and left in place.
                        MakeNewWorkItemPropertyFromManageInfo(strFileFullPath, targetType, out sourceProperty);
                        if (sourceProperty != null)
                        {
                            string path = System.IO.Path.Combine(newFolderPath, System.IO.Path.GetFileName(strFileFullPath));
                            bool isDelete = false;
                            // When IsSameFile reports the destination as the same file, nothing is
                            // copied. Otherwise FileCopyAutoConvert copies into the new folder,
                            // and AutoRename lets it pick another output name if needed.
                            bool IsSameFile = FileOperation.Instance.Processor.IsSameFile(strFileFullPath, path, null, out isDelete);
                            if (!IsSameFile)
                            {
                                DictationLib.WorkItemProperties workItemPropertyTarget1;
                                DictationLib.WorkItemProperties workItemPropertyTarget2;
                                FileCopyAutoConvert fileCopyClass = new FileCopyAutoConvert(new FolderReference(newFolderPath, FolderType.SubFolder), sourceProperty);
                                fileCopyClass.AutoRename = true;
                                // The callback's From and To are set for each file before Execute,
                                // and copy progress is routed to CallbackPercentage.
                                if (callback != null)
                                {
                                    callback.From = sourceProperty.FilePath;
                                    callback.To = fileCopyClass.OutputPath;
                                    fileCopyClass.UpdateProgress = new FileCopyAutoConvert.ProgressCallback(callback.CallbackPercentage);
                                }
                                fileCopyClass.Execute(false, out workItemPropertyTarget1, out workItemPropertyTarget2);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Logging.Error(CLASSNAME, "ShiftFileToNewFolder", "File Move:" + strFileFullPath, e);
                    }
                }
            }


            string[] directories = Directory.GetDirectories(oldFolderPath);
            foreach (string folder in directories)
            {
                // Skips the subdirectory that is itself the destination, which exists when the new
                // path lies inside the old one. For example, with old "X:\A" and new "X:\A\B", the
                // recursion does not descend into "X:\A\B" and copy it into itself. The comparison
                // uses full paths without trailing separators and ignores case.
                if (string.Equals(Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar),
                    Path.GetFullPath(newFolderPath).TrimEnd(Path.DirectorySeparatorChar),
                    StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                string target = Path.Combine(newFolderPath, Path.GetFileName(folder));
                // Each subdirectory is copied to the same name under the destination, and the
                // recursive result is not checked.
                this.MoveFileToNewFolder(targetType, folder, target, callback);
            }

            return ResultCode.SUCCESS;
        }

        /// <summary>
        /// オフラインファイルフォルダ内にあるファイルを全コピーし、削除する
        /// </summary>
        /// <param name="oldFolderPath">移動元の絶対パス</param>
        /// <param name="newFolderPath">移動先の絶対パス</param>
        /// <param name="callback">進捗報告コールバック</param>
        /// <returns>ResultCodeオブジェクト</returns>
        internal ResultCode MoveOfflineFileToNewFolder(string oldFolderPath, string newFolderPath, IFileCopyCallback callback)
        {
            // Moves a network folder's offline copies into the new location. It runs only in the
            // Dictation4 module, and a local source returns SUCCESS because it has no offline
            // copies.
            if (string.IsNullOrEmpty(oldFolderPath) || string.IsNullOrEmpty(newFolderPath))
            {
                return ResultCode.BADARG;
            }

            if (this.MyModuleType != ModuleType.Dictation4)
            {
                return ResultCode.ERROR_UNKNOWN;
            }

            //ローカルフォルダならばオフラインではないので処理を返す
            if (!FolderAccessChecker.GetInstance().IsNetwork(oldFolderPath))
            {
                return ResultCode.SUCCESS;
            }

            // The offline store is found through the destination's registry entry, so
            // newFolderPath must already be registered with one of the listed inner types.
            FolderManageInfo folderInfo = folderDesignFacade.GetFolder(newFolderPath);
            if (folderInfo == null)
            {
                return ResultCode.CTRL_CANTSETTING;
            }

            if (folderInfo.InnerType != FolderType.FolderA &&
                folderInfo.InnerType != FolderType.FolderB &&
                folderInfo.InnerType != FolderType.FolderC &&
                folderInfo.InnerType != FolderType.FolderD &&
                folderInfo.InnerType != FolderType.FolderE &&
                folderInfo.InnerType != FolderType.FolderF &&
                folderInfo.InnerType != FolderType.FolderG &&
                folderInfo.InnerType != FolderType.CustomFolder)
            {
                return ResultCode.BAD_FOLDER_TYPE;
            }

            #region 出力先ディレクトリを決定
            string myDestDirPath = null;
            if (folderInfo.Folder != null && !string.IsNullOrEmpty(folderInfo.Folder.strOfflinePath))
            {
                // A stored strOfflinePath takes priority. Otherwise the base path is joined with
                // the numeric folder type; for example, type 7 gives the base path followed by a
                // separator and "7".
                myDestDirPath = PathFromOption(folderInfo.Folder.strOfflinePath);
            }
            else if (folderInfo.Folder != null)
            {
                myDestDirPath = PathFromOption(DictationModuleOfflineBasePath + Path.DirectorySeparatorChar + folderInfo.FolderType);
            }
            #endregion

            if (string.IsNullOrEmpty(myDestDirPath))
            {
                return ResultCode.ERROR_UNKNOWN;
            }

            ResultCode ret = ResultCode.SUCCESS;
            try
            {
                // A missing offline directory is not an error and returns SUCCESS. Only dictation
                // file types are moved, after which unused subfolders of the offline store are
                // cleaned up.
                if (Directory.Exists(myDestDirPath))
                {
                    MoveOfflineFileToNewFolderSub(FoldersTargetFile.Dictation, myDestDirPath, newFolderPath, callback);

                    DeleteUnusedOfflineSubFolders(myDestDirPath);
                }
            }
            catch (Exception e)
            {
                Logging.Error(CLASSNAME, "MoveOfflineFileToNewFolder", string.Empty, e);
                ret = ResultCode.ERROR_UNKNOWN;
            }
            return ret;
        }

        /// <summary>
        /// Works like MoveFileToNewFolder but on an offline store. A missing source directory
        /// returns SUCCESS, and no subdirectory is skipped because an offline store is not nested
        /// inside the destination.
        /// </summary>
        internal ResultCode MoveOfflineFileToNewFolderSub(FoldersTargetFile targetType, string oldFolderPath, string newFolderPath, IFileCopyCallback callback)
        {
            if (string.IsNullOrEmpty(oldFolderPath) || string.IsNullOrEmpty(newFolderPath))
            {
                return ResultCode.BADARG;
            }

            if (!Directory.Exists(oldFolderPath))
            {
                return ResultCode.SUCCESS;
            }

            ArrayList foValues = new ArrayList();
            List<string> foExtensions = new List<string>();
            GetSupportExtensions(targetType, out foValues);
            foreach (string str in foValues)
            {
                foExtensions.Add(str.ToUpper());
            }

            string[] strFileFullPaths = Directory.GetFiles(oldFolderPath);
            foreach (string strFileFullPath in strFileFullPaths)
            {
                //オフラインの場合、そのオフライン処理で拡張子に大文字のまま設定されている場合がある
                if (foExtensions.Contains(Path.GetExtension(strFileFullPath).ToUpper()))
                {
                    try
                    {
                        // 移動元ファイルの管理情報を生成
                        DictationLib.WorkItemProperties sourceProperty;
                        MakeNewWorkItemPropertyFromManageInfo(strFileFullPath, targetType, out sourceProperty);
                        if (sourceProperty != null)
                        {
                            //移動先のパスを決める
                            string path = System.IO.Path.Combine(newFolderPath, System.IO.Path.GetFileName(strFileFullPath));
                            bool isDelete = false;
                            bool IsSameFile = FileOperation.Instance.Processor.IsSameFile(strFileFullPath, path, null, out isDelete);
                            if (IsSameFile)
                            {
                                // When the destination already holds the same file, the offline
                                // file set is deleted instead of copied. The callback still
                                // receives 0 then 100 so progress advances for that file.
                                FileOperationUtilities.DeleteItemFileSet(sourceProperty);
                                if (callback != null)
                                {
                                    callback.From = sourceProperty.FilePath;
                                    callback.To = string.Empty;
                                    callback.CallbackPercentage(0);
                                    callback.CallbackPercentage(100);
                                }
                            }
                            else
                            {
                                DictationLib.WorkItemProperties workItemPropertyTarget1;
                                DictationLib.WorkItemProperties workItemPropertyTarget2;
                                FileCopyAutoConvert fileCopyClass = new FileCopyAutoConvert(new FolderReference(newFolderPath, FolderType.SubFolder), sourceProperty);
                                // リネーム有効
                                fileCopyClass.AutoRename = true;
                                if (callback != null)
                                {
                                    callback.From = sourceProperty.FilePath;
                                    callback.To = fileCopyClass.OutputPath;
                                    fileCopyClass.UpdateProgress = new FileCopyAutoConvert.ProgressCallback(callback.CallbackPercentage);
                                }
                                fileCopyClass.Execute(false, out workItemPropertyTarget1, out workItemPropertyTarget2);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Logging.Error(CLASSNAME, "MoveOfflineFileToNewFolderSub", "File Move:" + strFileFullPath, e);
                    }
                }
            }


            string[] directories = Directory.GetDirectories(oldFolderPath);
            foreach (string folder in directories)
            {
                string target = Path.Combine(newFolderPath, Path.GetFileName(folder));
                this.MoveOfflineFileToNewFolderSub(targetType, folder, target, callback);
            }

            return ResultCode.SUCCESS;
        }

        /// <summary>
        /// Counts the items a path change would move, adding them into fileCount and offlineCount.
        /// The rules follow ChangeFolderPathForProperty: outbox types recurse through their
        /// subfolders, and a path that is unchanged, ignoring case, adds nothing.
        /// </summary>
        internal ResultCode GetMoveFileCountOfChangeFolderPath(DSS.FolderLib.FolderReference targetFolder, string newFolderPath, ref int fileCount, ref int offlineCount)
        {
            if (targetFolder == null || targetFolder.TargetPath == null || string.IsNullOrEmpty(targetFolder.TargetPath.PathIs) || string.IsNullOrEmpty(newFolderPath))
            {
                return ResultCode.BADARG;
            }

            ResultCode ret = ResultCode.SUCCESS;

            //DictationOutBoxのChangeFolderはシフト処理されないはずである
            if (targetFolder.FolderType == FolderType.DictationOutBox ||
                targetFolder.FolderType == FolderType.DocumentOutBox ||
                targetFolder.FolderType == FolderType.DownloadTray)
            {
                if (targetFolder.SubFolders != null)
                {
                    foreach (FolderLib.FolderReference subFolderRef in targetFolder.SubFolders)
                    {
                        try
                        {
                            string targetFolderName = Path.GetFileName(subFolderRef.TargetPath.PathIs);
                            string targetFolderPath = Path.Combine(newFolderPath, targetFolderName);

                            if (subFolderRef.TargetPath.PathIs.ToLower() == targetFolderPath.ToLower())
                            {
                                continue;
                            }

                            // For outbox types each subfolder is counted against newFolderPath
                            // plus its own name. ret holds only the last subfolder's result.
                            ret = GetMoveFileCountOfChangeFolderPath(subFolderRef, targetFolderPath, ref fileCount, ref offlineCount);
                        }
                        catch (Exception e)
                        {
                            Logging.Error(CLASSNAME, "GetMoveFileCountOfChangeFolderPath", string.Empty, e);
                        }
                    }
                }
                return ret;
            }

            DSS.FolderLib.Folder folder = GetFolder(targetFolder.IDString);
            if (folder == null)
            {
                return ResultCode.CTRL_CANTSETTING;
            }
            else if (folder.TargetPath.ToLower() == newFolderPath.ToLower())   // 同一なので処理なし
            {
                return ResultCode.SUCCESS;
            }

            GetFolders();

            ArrayList foValues = new ArrayList();
            List<string> foExtensions = new List<string>();
            GetSupportExtensions(folder.TargetType, out foValues);
            foreach (string str in foValues)
            {
                foExtensions.Add(str.ToUpper());
            }

            int itemFileCount = 0;
            int offlineItemCount = 0;
            string[] filePaths;
            string originalPath;
            string[] offLineFilePaths;
            string originalOfflinePath;

            try
            {
                // Online files are counted only where they would actually be copied: from a local
                // folder, or from network to network.
                if (FolderLib.Folder.IsOnline(folder.TargetPath))
                {
                    //ネットワークフォルダの場合は、ネットワークフォルダからネットワークフォルダへ
                    //移動する場合のみカウントする
                    if (!Folder.IsNetworkFolder(folder.TargetPath) ||
                        Folder.IsNetworkFolder(newFolderPath))
                    {
                        filePaths = Directory.GetFiles(folder.TargetPath);

                        foreach (string file in filePaths)
                        {
                            if (foExtensions.Contains(Path.GetExtension(file).ToUpper()))
                            {
                                // A supported file adds one only when its management file name,
                                // from GetManagementFileName, is also among the folder's files.
                                // The inner loop breaks after the first match, so each file adds
                                // at most one.
                                originalPath = DictationXML.GetManagementFileName(file);

                                // タグ文字列検出（Raw,Boostaut,Profil等のファイルが存在するかを調査するため）
                                foreach (string fileTmp in filePaths)
                                {
                                    if (originalPath.ToLower() == fileTmp.ToLower())
                                    {
                                        itemFileCount++;
                                        break;//１個カウントしたら抜ける
                                    }
                                }
                            }

                        }
                    }
                }

                if (Directory.Exists(folder.OfflinePath))
                {
                    offLineFilePaths = Directory.GetFiles(folder.OfflinePath);
                    foreach (string file in offLineFilePaths)
                    {
                        if (foExtensions.Contains(Path.GetExtension(file).ToUpper()))
                        {
                            originalOfflinePath = DictationXML.GetManagementFileName(file);

                            // タグ文字列検出（Raw,Boostaut,Profil等のファイルが存在するかを調査するため）
                            foreach (string fileTmp in offLineFilePaths)
                            {
                                if (originalOfflinePath.ToLower() == fileTmp.ToLower())
                                {
                                    offlineItemCount++;
                                    break;//１個カウントしたら抜ける
                                }
                            }
                        }
                    }
                }

                List<string> containeList;
                // Registered folders below the target, other than the target itself, are counted
                // recursively into the local totals, each against newFolderPath plus its last
                // segment.
                GetContainedUnderTargetFolder(folder.TargetPath, true, out containeList);

                if (containeList != null)
                {
                    foreach (string path in containeList)
                    {
                        //同じパスは処理しない
                        if (folder.TargetPath == path)
                        {
                            continue;
                        }

                        DSS.FolderLib.Folder subfolder = GetFolder(path);
                        if (subfolder != null)
                        {
                            DSS.FolderLib.FolderReference subfolderRef =
                                new DSS.FolderLib.FolderReference(subfolder.TargetPath, FolderType.SubFolder);
                            string subfolderName = Path.GetFileName(subfolder.TargetPath);
                            string subPath = Path.Combine(newFolderPath, subfolderName);
                            //サブフォルダはsubfolderのTargetPathの新しいパスに移送される
                            ret = this.GetMoveFileCountOfChangeFolderPath(subfolderRef, subPath, ref itemFileCount, ref offlineItemCount);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logging.Error(CLASSNAME, "GetMoveFileCountOfChangeFolderPath", "Counter", e);
                ret = ResultCode.ERROR_UNKNOWN;
            }

            // Totals are added to the caller's counters even after an exception, so they include
            // whatever was counted before the failure.
            fileCount += itemFileCount;
            offlineCount += offlineItemCount;
            return ret;
        }

        /// <summary>
        /// ファイル移動処理の管理を行う(Boolean)
        /// Login特殊対応コード
        /// </summary>
        /// <param name="isMove">true:移動する false:移動しない</param>
        internal void MoveFileOnPathChange(bool isMove)
        {
            // Only stores the flag in isFileMove; ChangeFolderPathForProperty decides whether to
            // move files from its own shiftFiles parameter.
            isFileMove = isMove;
        }

        #endregion

    }
}

/*
 * Tracks whether PC folders are reachable, keeps the dependent folder state in step, and copies
 * values from audio-file headers and voice-folder XML into dictation work items. FolderAccessCheck
 * probes a folder through the FolderAccessChecker singleton. The checker's StatusChanged event
 * also sets a folder's status directly. Both paths then run ChangeOnlineStatus, which pushes the
 * status down the base folder's tree. Going online expands subfolders and starts a restoration
 * command; going offline clears items from offline subfolders. Either way it raises a
 * changed-folder notice. Shared folder state is guarded by PCFolderRootSync and each folder's
 * workItemSync, and the merge methods only act while the processor's IsR4Compatible flag is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using DSS.FileOperationLib.Log;

namespace DSS.FileOperationLib
{
    /// <summary>
    /// フォルダアクセス管理クラス
    /// </summary>
    internal partial class FileOperationProcessor
    {
        /// <summary>
        /// 送信済み期限切れアイテム取得
        /// </summary>
        /// <param name="folderSentItem">対象フォルダ</param>
        /// <param name="aryOverdueDictations">期限切れアイテムリスト</param>
        internal void GetOverdueDictations(DSS.FolderLib.Folder folderSentItem, uint dueHours, out ArrayList aryOverdueDictations)
        {
            // The list is always created here, so callers get an empty list rather than null when
            // nothing is overdue; the result is handed back only through this out parameter.
            aryOverdueDictations = new ArrayList();
            DSS.DictationLib.WorkItemProperties item;
            TimeSpan timeSpan;
            // The sent folder's WorkItems dictionary is enumerated under its workItemSync lock, so
            // code that changes it under the same lock cannot alter it during the loop.
            lock (folderSentItem.workItemSync)
            {
                foreach (var kvs in folderSentItem.WorkItems)
                {
                    item = kvs.Value;
                    // Only items accepted by IsValidSentDictation are aged; LastSentInfo is read
                    // only after that check passes.
                    if (IsValidSentDictation(item))
                    {
                        // Age is measured against the local clock. For example, with dueHours 24,
                        // an item delivered 30 hours ago has TotalHours 30 >= 24 and is added,
                        // while one delivered 23.5 hours ago is skipped; a dueHours of 0 makes
                        // every valid sent item overdue.
                        timeSpan = DateTime.Now - item.LastSentInfo.DelivDate;
                        if (timeSpan.TotalHours >= dueHours)
                        {
                            aryOverdueDictations.Add(item);
                        }
                    }
                }
            }
            // Only the log message depends on whether anything was collected; the method returns
            // nothing itself.
            if (aryOverdueDictations == null || aryOverdueDictations.Count == 0)
            {
                Logging.Info(CLASSNAME, "GetOverdueDictations", "送信済みDictaionのTranscription期限切れアイテムはありません");
            }
            else
            {
                Logging.Info(CLASSNAME, "GetOverdueDictations", "送信済みDictaionのTranscription期限切れアイテムがあります");
            }
        }

        /// <summary>
        /// アクセスチェック
        /// </summary>
        /// <param name="targetFolderRef">アクセスチェック対象フォルダ</param>
        /// <returns>チェック結果</returns>
        internal ResultCode FolderAccessCheck(DSS.FolderLib.FolderReference targetFolderRef)
        {
            //引数チェック
            if (targetFolderRef == null)
            {
                // A null reference is rejected before any lock is taken or any folder state is
                // touched.
                Logging.Error(CLASSNAME, "FolderAccessCheck", ResultCode.LackOfArguments.ToString());
                return ResultCode.LackOfArguments;
            }

            //モジュールタイプ不正チェック
            if (IsVirtualFolder(targetFolderRef.FolderType))
            {
                // Virtual folder types are refused with ModuleTypeInvalid, so no reachability
                // probe is made for them.
                Logging.Error(CLASSNAME, "FolderAccessCheck", "Virtual Folder");
                return ResultCode.ModuleTypeInvalid;
            }

            //モジュールタイプ不正チェック
            if (IsDeviceFolder(targetFolderRef.IDString))
            {
                // Device folders, recognised by their ID string, are refused in the same way
                // before the probe.
                Logging.Error(CLASSNAME, "FolderAccessCheck", "Device Folder");
                return ResultCode.ModuleTypeInvalid;
            }

            //チェック
            Logging.Info(CLASSNAME, "FolderAccessCheck", Logging.Args(Logging.Str(targetFolderRef.TargetPath)));
            // The previous status is kept so that only a real transition triggers
            // ChangeOnlineStatus.
            bool before = false;
            DSS.FolderLib.Folder PCFolderRoot = null;     //PC_RootのFolderオブジェクト
            // Lookup, probe and propagation all run under PCFolderRootSync, so ChangeOnlineStatus
            // and the subfolder updates it makes execute while this lock is held. Monitor locks
            // are reentrant, so DeleteNetworkItem can take the same lock again on this thread.
            lock (PCFolderRootSync)
            {
                // autoRefreshPriorityFolder is updated from the ID before the folder is looked up,
                // so it changes even when GetFolder then fails.
                autoRefreshPriorityFolder = folderDesignFacade.FindFolderType(targetFolderRef.IDString);
                // フォルダ取得
                PCFolderRoot = GetFolder(targetFolderRef.IDString);
                // An ID that resolves to no folder ends the check with FolderNameInvalid; the
                // return also releases the lock.
                if (PCFolderRoot == null)
                {
                    Logging.Error(CLASSNAME, "FolderAccessCheck", "Get folder:" + Logging.Str(targetFolderRef.IDString));
                    return ResultCode.FolderNameInvalid;
                }

                // PC_Rootフォルダの状態を取得 ⇒ Statusが計算する状態
                before = PCFolderRoot.OnlineStatus;

                //取得したフォルダがオフライン　→　物理ドライブ確認する
                PCFolderRoot.OnlineStatus = DSS.UtilityLib.FolderAccessChecker.GetInstance().IsOnline(PCFolderRoot.TargetPath);

                // The probed value is stored before the comparison, so ChangeOnlineStatus sees the
                // new status. For example, before false and a probe result of true runs the
                // going-online path.
                if (before != PCFolderRoot.OnlineStatus)
                {
                    this.ChangeOnlineStatus(PCFolderRoot);
                }
            }
            
            // Success is returned whether or not the status changed; the outcome of the probe is
            // left in the Folder's OnlineStatus.
            return ResultCode.Success;
        }

        /// <summary>
        /// オフライン時のパス(ファイル追加時に使用)
        /// </summary>
        /// <param name="targetFolder"></param>
        /// <returns></returns>
        internal string GetOfflinePath(DSS.FolderLib.Folder targetFolder)
        {
            // A null folder yields null and a logged LackOfArguments.
            if (targetFolder == null)
            {
                Logging.Error(CLASSNAME, "GetOfflinePath", ResultCode.LackOfArguments.ToString());
                return null;
            }
            string offlinePath = null;
            // With no configured offline path the result is null. Otherwise the directory is
            // created first; CreateDirectory does nothing if it already exists. A creation failure
            // is logged and also yields null, so callers cannot tell a missing path from an
            // unusable one.
            if (!string.IsNullOrEmpty(targetFolder.OfflinePath))
            {
                try
                {
                    Directory.CreateDirectory(targetFolder.OfflinePath);
                    offlinePath = targetFolder.OfflinePath;
                }
                catch (Exception ex)
                {
                    Logging.Error(CLASSNAME, "GetOfflinePath", string.Empty, ex);
                }
            }
            return offlinePath;
        }

        /// <summary>
        /// オフライン時のパスを生成する
        /// </summary>
        /// <param name="folderPath"></param>
        /// <returns></returns>
        internal string CreateOfflinePath(string folderPath)
        {
            // An empty input path yields null.
            if (string.IsNullOrEmpty(folderPath))
            {
                Logging.Error(CLASSNAME, "CreateOfflinePath", ResultCode.LackOfArguments.ToString());
                return null;
            }
            // In the transcription module no offline path is ever produced.
            if (MyModuleType == ModuleType.TranscriptionModule)
            {
                return null;
            }

            FolderManageInfo folderInfo = null;
            string offlinePath = null;

            // The folder path is resolved to its base folder entry, whose type decides whether a
            // mapping exists.
            folderInfo = folderDesignFacade.GetBaseFolder(folderPath, true);
            if (folderInfo != null)
            {
                // Only these base folder types get an offline mapping; any other type, or no base
                // folder, leaves the result null.
                if (folderInfo.InnerType == FolderType.FolderA ||
                    folderInfo.InnerType == FolderType.FolderB ||
                    folderInfo.InnerType == FolderType.FolderC ||
                    folderInfo.InnerType == FolderType.FolderD ||
                    folderInfo.InnerType == FolderType.FolderE ||
                    folderInfo.InnerType == FolderType.FolderF ||
                    folderInfo.InnerType == FolderType.FolderG ||
                    folderInfo.InnerType == FolderType.CustomFolder)
                {
                    string myPath = null;
                    string myOfflinePath = null;
                    // An offline path set on the folder object takes precedence. Both it and the
                    // folder path are first passed through PathFromOption.
                    if (folderInfo.Folder != null &&
                        folderInfo.Folder.strOfflinePath != null && folderInfo.Folder.strOfflinePath.Length > 0)
                    {
                        //オブジェクト側で設定されている(Optionから拾っている場合がある)場合
                        myPath = PathFromOption(folderInfo.Folder.strPath);
                        myOfflinePath = PathFromOption(folderInfo.Folder.strOfflinePath);
                    }
                    else if (folderInfo.Folder != null)
                    {
                        //オブジェクト側で設定されていない場合
                        myPath = PathFromOption(folderInfo.Folder.strPath);
                        // Without a configured offline path, one is built under
                        // DictationModuleOfflineBasePath using the folder type's enum name as the
                        // last segment.
                        myOfflinePath = PathFromOption(
                            DictationModuleOfflineBasePath
                            + Path.DirectorySeparatorChar + folderInfo.FolderType.ToString());
                    }

                    if (myPath != null && myOfflinePath != null)
                    {                            
                        // Both sides are brought to the folder path's form (FolderPathPlastic, as
                        // MakePCFolderObject does) and trailing separators are trimmed, so the prefixes
                        // match whether or not the configured paths end in a separator.
                        myPath = FolderDesignFacade.FolderPathPlastic(myPath).TrimEnd(Path.DirectorySeparatorChar);
                        // The offline path is found by string substitution. For example, a
                        // folderPath of X\base\sub\a.dss with myPath X\base and myOfflinePath
                        // O\FolderA gives O\FolderA\sub\a.dss. String.Replace is ordinal and
                        // case-sensitive and replaces every occurrence; if myPath does not appear,
                        // folderPath is returned unchanged.
                        myOfflinePath = FolderDesignFacade.FolderPathPlastic(myOfflinePath).TrimEnd(Path.DirectorySeparatorChar);
                        //フルパス置換
                        offlinePath = folderPath.Replace(myPath,myOfflinePath);
                    }

                }
            }                

            // Null here means no base folder, an unmapped type, a missing folder object, or a null
            // result from PathFromOption.
            return offlinePath;
        }

        /// <summary>
        /// チェック対象フォルダを更新
        /// </summary>
        internal bool UpdateAccessCheckFolder()
        {
            // The method only returns false when there is no folder design to read; every other
            // path returns true.
            if (folderDesignFacade == null)
            {
                return false;
            }

            bool ret = false;
            //GetInstanceでも生成するが、初期化での呼び出しは過去のアクセスチェック情報を上書きするため、
            //処理タイミング的に取得済みスキャンが終了しているため、通常新規にクリエイトしたインスタンスが取得される。
            DSS.UtilityLib.FolderAccessChecker checker = DSS.UtilityLib.FolderAccessChecker.GetInstance();
            // The registered paths are copied so that the RegistFolder and UnregistFolder calls
            // below do not change the list being compared against.
            List<string> before = new List<string>(checker.RegisterdFolder);

            FolderManageInfo[] folderManageInfoList = folderDesignFacade.GetAllFolders();
            List<string> after = new List<string>();
            foreach (FolderManageInfo x in folderManageInfoList)
            {
                // Trays, outboxes, subfolders, device and PC root entries, Unknown types and
                // entries without a path are not monitored; every other folder path is.
                if (x.InnerType != FolderType.DictationTray
                    && x.InnerType != FolderType.TranscriptionistTray
                    && x.InnerType != FolderType.DownloadTray
                    && x.InnerType != FolderType.DocumentTray
                    && x.InnerType != FolderType.DictationOutBox
                    && x.InnerType != FolderType.DocumentOutBox
                    && x.InnerType != FolderType.SubFolder
                    && x.InnerType != FolderType.DeviceManager
                    && x.InnerType != FolderType.DeviceRoot
                    && x.InnerType != FolderType.PCRoot
                    && x.InnerType != FolderType.Unknown
                    && !string.IsNullOrEmpty(x.FolderPath))
                {
                    after.Add(x.FolderPath);
                }
            }

            //新たに抽出しなくなったパス
            foreach (string s in before)
            {
                // The lists are diffed. Paths no longer produced are unregistered, new ones are
                // registered, and paths in both lists are left alone, so their existing check
                // state is kept. For example, before {A,B} and after {B,C} unregisters A and
                // registers C. List.Contains compares case-sensitively, so paths differing only in
                // case count as different.
                if (!after.Contains(s))
                {
                    checker.UnregistFolder(s);
                }
            }
            //過去になかったパス
            foreach (string s in after)
            {
                if (!before.Contains(s))
                {
                    checker.RegistFolder(s);
                }
            }
            // Reaching this point always reports success, regardless of what the checker calls
            // did.
            ret = true;

            return ret;
        }

        /// <summary>
        /// オフライン/オンラインの状態に変化が発生した際の関連フォルダの状態を変更する
        /// </summary>
        /// <param name="folder">状態変化の発生したフォルダ</param>
        /// <returns></returns>
        internal bool ChangeOnlineStatus(DSS.FolderLib.Folder folder)
        {
            // A folder without a WorkItems dictionary is not processed, and false is returned with
            // nothing propagated.
            if (folder.WorkItems == null)
            {
                return false;
            }

            // The base folder's path is preferred so that the whole tree under the base takes the
            // new status, not just the part below this folder; the folder's own path is the
            // fallback.
            FolderManageInfo baseFolder = folderDesignFacade.GetBaseFolder(folder.TargetPath, true);
            if (baseFolder != null)
            {
                //自分のベースフォルダより下層のフォルダに対しオンラインステータスを変更する
                this.ChangeSubFolderOnlineStatus(baseFolder.FolderPath, folder.OnlineStatus);
            }
            else
            {
                //自分以下のフォルダに対しオンラインステータスを変更する
                this.ChangeSubFolderOnlineStatus(folder.TargetPath, folder.OnlineStatus);
            }

            // Going online refreshes the attributes, expands subfolders that are not yet
            // registered, and starts the restoration command.
            if (folder.OnlineStatus)
            {
                Logging.Info(CLASSNAME, "FolderAccessCheck", "Status change to Online");

                //Attribute変更
                CheckChangeFolderAttribute(folder.TargetPath);

                //サブフォルダを展開
                ExpandOnlineSubFolder(folder);

                //オフラインからの復帰処理を開始
                CommandProc.RestorationNetwokStatusCommand command = new CommandProc.RestorationNetwokStatusCommand(DateTime.Now);
                // The command is tracked in workingCommand, under workingCommandSync, only when
                // Start reports that it began.
                if (command.Start(folder.TargetPath, true))
                {
                    lock (workingCommandSync)
                    {
                        workingCommand.Add(command, AsyncCommand.RestorationNetwokStatus);
                    }
                }
            }
            else
            {
                // Going offline removes the items of subfolders that are now offline;
                // ChangeSubFolderOnlineStatus has already marked them above.
                Logging.Info(CLASSNAME, "FolderAccessCheck", "Status change to Offline");
                DeleteNetworkItem(folder);
            }

            //コンストラクトイベントを起こす
            DSS.FolderLib.FolderReference folderRef = null;
            // The changed-folder notice is sent for the PC folder reference. If none is found, no
            // notice is raised, but true is still returned.
            GetPCFolderReference(out folderRef, folder, true);
            if (folderRef != null)
            {
                List<DSS.FolderLib.FolderReference> folList = new List<DSS.FolderLib.FolderReference>();
                folList.Add(folderRef);

                // A new SyncNotify is created for each change and given a one-element list.
                DSS.FileOperationLib.SyncNotify handleDictaion = new SyncNotify();

                handleDictaion.ChangedFolderNotice(folList);
            }
            // Both the online and offline branches report true.
            return true;
        }


        /// <summary>
        /// オフラインからの復帰時にサブフォルダを展開する
        /// </summary>
        /// <param name="folder">チェック対象ディレクトリ</param>
        private void ExpandOnlineSubFolder(DSS.FolderLib.Folder folder)
        {
            // Expansion happens only when the folder entry exists and has no registered subfolders
            // yet; otherwise the method returns at once.
            FolderManageInfo baseFolder = folderDesignFacade.GetFolder(folder.TargetPath);
            if (baseFolder == null || baseFolder.SubFolders.Count > 0)
            {
                return;
            }
            // All subfolders for the folder type are registered in the design first; the count is
            // then checked again to see whether any were found.
            folderDesignFacade.RegisterAllSubFolders(baseFolder.FolderType);


            //Win版でオフラインのネットワークフォルダ直下に実体フォルダが作成されます
            if (baseFolder.SubFolders.Count > 0)
            {
                DSS.FolderLib.FolderReference parentFolderRef = null;
                // One parent reference is built and shared by every subfolder registered below.
                this.CreateFolderReference(out parentFolderRef, folder);

                FolderManageInfo subFolder;
                // Each subfolder ID is resolved and registered as a SubFolder under the parent;
                // IDs that resolve to nothing are skipped.
                foreach (uint subFolderId in baseFolder.SubFolders)
                {
                    subFolder = folderDesignFacade.GetFolder(subFolderId);
                    if (subFolder != null)
                    {
                        RegisterNewFolder(parentFolderRef, FolderType.SubFolder, subFolder.FolderName, subFolder.FolderPath, false, true);
                    }
                }
            }

        }

        /// <summary>
        /// オフラインになったサブフォルダのアイテムを未リンクにする
        /// </summary>
        /// <param name="folder">チェック対象ディレクトリ</param>
        private void DeleteNetworkItem(DSS.FolderLib.Folder folder)
        {
            // A null folder is ignored.
            if (folder == null)
            {
                return;
            }
            //Dictionaryのみ削除

            List<string> subFolderPath = new List<string>();
            // The paths of the folders under the target are collected, and each is cleared only if
            // it is still offline.
            this.GetContainedUnderTargetFolder(folder.TargetPath, out subFolderPath);
            if (subFolderPath != null)
            {
                DSS.FolderLib.Folder subFolder;
                List<DSS.DictationLib.WorkItemProperties> refItemBack;
                foreach (string subPath in subFolderPath)
                {
                    subFolder = this.GetFolder(subPath);
                    // Folders reported online keep their items; only those still marked offline
                    // are emptied.
                    if (!subFolder.OnlineStatus)
                    {
                        // PCFolderRootSync is taken before the folder's workItemSync, so work item
                        // changes here are ordered with other folder operations that hold the root
                        // lock.
                        lock (PCFolderRootSync)
                        {
                            lock (subFolder.workItemSync)
                            {
                                // The items are first copied into a separate list, so the
                                // WorkItems dictionary is not being enumerated while DeleteItem
                                // runs on each item.
                                refItemBack = new List<DSS.DictationLib.WorkItemProperties>();
                                foreach (KeyValuePair<string, DSS.DictationLib.WorkItemProperties> item in subFolder.WorkItems)
                                {
                                    refItemBack.Add(item.Value);
                                }
                                foreach (DSS.DictationLib.WorkItemProperties refitem in refItemBack)
                                {
                                    // Items are removed with the Innner event type passed through
                                    // to the folder.
                                    subFolder.DeleteItem(refitem, DSS.FolderLib.Folder.EventType.Innner);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 指定したフォルダ配下の状態を一括して変更する
        /// </summary>
        /// <param name="folderPath">親フォルダ</param>
        /// <param name="online">ステータスを更新するか</param>
        private void ChangeSubFolderOnlineStatus(string folderPath, bool online)
        {
            // Every folder found under the path gets the same status, followed by an attribute
            // check; paths that resolve to no folder are skipped.
            List<string> subFolderPath = new List<string>();
            this.GetContainedUnderTargetFolder(folderPath, out subFolderPath);
            if (subFolderPath != null)
            {
                DSS.FolderLib.Folder subFolder;
                foreach (string subPath in subFolderPath)
                {
                    subFolder = this.GetFolder(subPath);
                    if (subFolder != null)
                    {
                        // The status is set before CheckChangeFolderAttribute so the attribute
                        // check sees the new value.
                        subFolder.OnlineStatus = online;
                        CheckChangeFolderAttribute(subFolder.TargetPath);
                    }
                }
            }
        }

        /// <summary>
        /// アクセスチェッカーのイベント
        /// </summary>
        /// <param name="sender">未使用</param>
        /// <param name="e">イベント情報</param>
        private void FolderAccessChecker_StatusChanged(object sender, DSS.UtilityLib.FolderAccessEventArgs e)
        {
            // Unlike FolderAccessCheck, this handler assigns the reported status without comparing
            // it to the old one and without taking PCFolderRootSync, so ChangeOnlineStatus runs
            // for every event on a known folder. Paths that resolve to no folder are ignored.
            DSS.FolderLib.Folder folder = GetFolder(e.FolderPath);
            if (folder != null)
            {
                folder.OnlineStatus = e.IsOnline;
                ChangeOnlineStatus(folder);
            }
        }

        /// <summary>
        /// 不要なOffline-li時のフォルダを削除する
        /// </summary>
        private void DeleteUnusedOfflineFolder()
        {
            // Pruning runs under PCFolderRootSync so it does not interleave with folder operations
            // that hold the same lock.
            lock (PCFolderRootSync)
            {
                DeleteUnusedOfflineSubFolders(DictationModuleOfflineBasePath);
            }
        }


        /// <summary>
        /// 不要なOffline-li時のフォルダを削除する
        /// <param name="folderPath">削除対象フォルダ配下</param>
        /// </summary>
        private void DeleteUnusedOfflineSubFolders(string folderPath)
        {
            // A null, empty or missing path does nothing, which also ends the recursion.
            if (string.IsNullOrEmpty(folderPath) || !Directory.Exists(folderPath))
            {
                return;
            }
            try
            {
                // Children are processed first (post-order), so chains of empty directories
                // collapse from the bottom up. For example, with base\A\B where B is empty, B is
                // deleted, A then lists as empty and is deleted, and base itself goes too if
                // nothing else is in it.
                string[] subFolderPaths = Directory.GetDirectories(folderPath);
                foreach (string path in subFolderPaths)
                {
                    //下層ディレクトリへ移動
                    DeleteUnusedOfflineSubFolders(path);
                }

                // The directory is listed again because the recursive calls may have just deleted
                // its subdirectories.
                subFolderPaths = Directory.GetDirectories(folderPath);
                string[] filePaths = Directory.GetFiles(folderPath);
                if (subFolderPaths.Length == 0 && filePaths.Length == 0)
                {
                    //フォルダがすべて空の場合削除する。
                    Directory.Delete(folderPath, true);
                }
            }
            catch (Exception ex)
            {
                // A file-system error is logged and stops work only at this level; the caller's
                // own catch lets its parent still test itself afterwards.
                Logging.Error(CLASSNAME, "DeleteUnusedOfflineSubFolders", string.Empty, ex);
            }
        }

        /// <summary>
        /// 対象フォルダがR4互換の処理対象になるか？
        /// </summary>
        /// <param name="folder">対象フォルダ</param>
        /// <returns></returns>
        internal bool IsR4CompatibleFolder(DSS.FolderLib.Folder folder)
        {
            // Null and device folders never qualify.
            if (folder == null || IsDeviceFolder(folder))
            {
                return false;
            }

            //メインのR4互換オプションの判定
            if (!IsR4Compatible)
                return false;

            bool result = false;

            // A subfolder is judged by the type of its parent folder, but the network test below
            // still uses the original folder's own path.
            DSS.FolderLib.Folder baseFolder = folder.MyFolderType == FolderType.SubFolder ? FileOperationUtilities.GetSubfoldersParent(folder, true) : folder;

            // Only these base types qualify, and then only when the folder's path is a network
            // folder.
            if (baseFolder.MyFolderType == FolderType.FolderA ||
                        baseFolder.MyFolderType == FolderType.FolderB ||
                        baseFolder.MyFolderType == FolderType.FolderC ||
                        baseFolder.MyFolderType == FolderType.FolderD ||
                        baseFolder.MyFolderType == FolderType.FolderE ||
                        baseFolder.MyFolderType == FolderType.FolderF ||
                        baseFolder.MyFolderType == FolderType.FolderG ||
                        baseFolder.MyFolderType == FolderType.CustomFolder)
            {
                result = DSS.FolderLib.Folder.IsNetworkFolder(folder.TargetPath);
            }

            return result;
        }

        /// <summary>
        /// R4互換の情報をDictationへ反映する
        /// </summary>
        /// <param name="workItem"></param>
        /// <param name="saveManageFile">Xmlを保存するか？</param>
        /// <returns></returns>
        private static bool MargeDssHeaderToDictation(DSS.DictationLib.WorkItemProperties workItem, bool saveManageFile)
        {
            if (workItem == null)
            {
                return false;
            }

            //メインのR4互換オプションの判定
            if (FileOperation.Instance == null || FileOperation.Instance.Processor == null
                || !FileOperation.Instance.Processor.IsR4Compatible)
                return false;

            //Device対象外
            if (workItem.FileFormat != DSS.DssFormat.DssFileFormat.DS1
                && workItem.FileFormat != DSS.DssFormat.DssFileFormat.ITC)
            {
                // Only DS1 and ITC files are merged from their header; any other format returns
                // false before the header is opened.
                return false;
            }

            // success means the header was read without an exception; changed records whether any
            // field differed and decides whether the management XML is rewritten.
            bool success = false;
            bool changed = false;

            bool isDevice = FileOperation.Instance.Processor.IsDeviceFolder(workItem.FolderPath);
            // VPN mode is passed to the header reader only for files in device folders.
            bool vpnMode = isDevice && DSS.WorkflowLib.RemoteSession.IsVpnMode;
            // If no header control can be obtained, the method returns false without touching the
            // item.
            DSS.DssFormat.DssHeaderControl ctl = DSS.DssFormat.DssHeaderControl.GetHeaderControl(workItem.FilePath, vpnMode);
            if (ctl != null)
            {
                try
                {
                    // The encryption flag comes from the header control itself and does not depend
                    // on GetHeaderInfo succeeding.
                    bool newEncrypted = ctl.EncryptionStatus == DSS.DssFormat.DssEncryptStatus.Encrypted;
                    if (workItem.IsEncrypted != newEncrypted)
                    {
                        workItem.IsEncrypted = newEncrypted;
                        changed = true;
                    }
                    DSS.DssFormat.DssHeaderInfo info = new DSS.DssFormat.DssHeaderInfo();
                    // Each header field is compared with the work item, and a mismatch overwrites
                    // the item with the header's value, so the file header wins.
                    if (ctl.GetHeaderInfo(out info) == DSS.DssFormat.DssHeaderResult.Success)
                    {
                        if (workItem.LicenseID != info.LicenseID)
                        {
                            workItem.LicenseID = info.LicenseID;
                            changed = true;
                        }
                        if (workItem.AuthorID != info.AuthorID)
                        {
                            workItem.AuthorID = info.AuthorID;
                            changed = true;
                        }
                        if (workItem.JobNumber != info.JobNumber)
                        {
                            workItem.JobNumber = info.JobNumber;
                            changed = true;
                        }
                        if (workItem.PriorityLevel != info.PriorityLevel)
                        {
                            workItem.PriorityLevel = info.PriorityLevel;
                            changed = true;
                        }
                        if (workItem.TypistID != info.TypistID)
                        {
                            workItem.TypistID = info.TypistID;
                            changed = true;
                        }
                        bool newLock = info.AttributeFlag == DSS.DssFormat.DssAttributeFlag.Lock;
                        if (workItem.IsLocked != newLock)
                        {
                            workItem.IsLocked = newLock;
                            changed = true;
                        }
                        DSS.DssFormat.DssProcessWord pw;
                        DSS.DssFormat.DssStatusWord sw;
                        // Process and status are compared in the header's word form; if either
                        // word differs, the header words are converted back and both fields are
                        // replaced together.
                        FileOperationUtilities.ConvertDictationProcessStatus(workItem.DictationProcess, workItem.DictationStatus, out pw, out sw);
                        if (info.ProcessWord != pw || info.StatusWord != sw)
                        {
                            DictationProcess dictationProcess;
                            DictationStatus dictationStatus;
                            FileOperationUtilities.ConvertDictationProcessStatus(info.ProcessWord, info.StatusWord, out dictationProcess, out dictationStatus);
                            workItem.DictationProcess = dictationProcess;
                            workItem.DictationStatus = dictationStatus;
                            changed = true;
                        }

                        if (workItem.CreatedDate != info.RecStartDateTime)
                        {
                            workItem.CreatedDate = info.RecStartDateTime;
                            changed = true;
                        }

                        // The completed date is synced only when process or status is assigned; if
                        // both are NotAssigned, the item's CompletedDate is left as it is.
                        if (workItem.DictationProcess != DictationProcess.NotAssigned
                            || workItem.DictationStatus != DictationStatus.NotAssigned)
                        {
                            if (workItem.CompletedDate != info.RecEndDateTime)
                            {
                                workItem.CompletedDate = info.RecEndDateTime;
                                changed = true;
                            }
                        }

                        if (workItem.RecordingTime != info.RecTimeLength)
                        {
                            workItem.RecordingTime = info.RecTimeLength;
                            changed = true;
                        }

                        int[] indexMark = info.IndexMarks;
                        // A null index-mark list counts as empty. The whole list is replaced if
                        // the length or any element differs; for example, [10,20] against header
                        // [10,25] is replaced at i=1.
                        int[] oldIndexMark = workItem.IndexMark != null ? workItem.IndexMark.ToArray() : new int[0];
                        if (indexMark.Length != oldIndexMark.Length)
                        {
                            workItem.IndexMark = new List<int>(indexMark);
                            changed = true;
                        }
                        else
                        {
                            for (int i = 0; i < indexMark.Length; i++)
                            {
                                if (indexMark[i] != oldIndexMark[i])
                                {
                                    workItem.IndexMark = new List<int>(indexMark);
                                    changed = true;
                                    break;
                                }
                            }
                        }
                    }
                    // The optional header supplies notes, playback position, priority status, work
                    // type and option items.
                    DSS.DssFormat.DssOptionalInfo info2 = new DSS.DssFormat.DssOptionalInfo();
                    if (ctl.GetOptionalHeaderInfo(out info2) == DSS.DssFormat.DssHeaderResult.Success)
                    {
                        // Notes count as equal when the stored notes begin with the header notes,
                        // so a longer record note whose start matches the header is kept. This
                        // compares the prefix only when both notes are non-empty.
                        if ((string.IsNullOrEmpty(workItem.Notes) != string.IsNullOrEmpty(info2.Notes))
                            || (!string.IsNullOrEmpty(workItem.Notes) && workItem.Notes.IndexOf(info2.Notes) != 0))
                        {
                            workItem.Notes = info2.Notes;
                            changed = true;
                        }
                        if (workItem.PlaybackPosition != info2.PlaybackPosition)
                        {
                            workItem.PlaybackPosition = info2.PlaybackPosition;
                            changed = true;
                        }
                        if (workItem.PriorityStatus != info2.PriorityStatus)
                        {
                            workItem.PriorityStatus = info2.PriorityStatus;
                            changed = true;
                        }
                        if (workItem.WorkTypeID != info2.WorkTypeID)
                        {
                            workItem.WorkTypeID = info2.WorkTypeID;
                            changed = true;
                        }
                        DSS.DssFormat.DssOptionItem[] newOptionItems = info2.OptionItems;
                        DSS.DssFormat.DssOptionItem[] oldOptionItems =
                            workItem.OptionItemData != null ? workItem.OptionItemData.ToArray() : new DSS.DssFormat.DssOptionItem[0];
                        Queue<DSS.DssFormat.DssOptionItem> opitionQueue = new Queue<DSS.DssFormat.DssOptionItem>();
                        // Only the first three option slots come from the header. When both sides
                        // have a slot, a header name of exactly 8 characters matches a stored name
                        // that starts with it, and a shorter one must match exactly; IDs follow
                        // the same rule with 20 characters. For example, header "ABCDEFGH" keeps
                        // stored "ABCDEFGHIJ", while header "ABC" replaces stored "ABCD".
                        for (int i = 0; i < 3; i++)
                        {
                            DSS.DssFormat.DssOptionItem optionItem = new DSS.DssFormat.DssOptionItem();
                            if (i < newOptionItems.Length && i < oldOptionItems.Length)
                            {
                                optionItem = new DSS.DssFormat.DssOptionItem(oldOptionItems[i].Name, oldOptionItems[i].Id);
                                if ((string.IsNullOrEmpty(optionItem.Name) != string.IsNullOrEmpty(newOptionItems[i].Name))
                                    || (newOptionItems[i].Name.Length == 8
                                    && (optionItem.Name.IndexOf(newOptionItems[i].Name) != 0))
                                    || (newOptionItems[i].Name.Length < 8
                                    && (optionItem.Name != newOptionItems[i].Name)))
                                {
                                    optionItem.Name = newOptionItems[i].Name;
                                    changed = true;
                                }
                                if ((string.IsNullOrEmpty(optionItem.Id) != string.IsNullOrEmpty(newOptionItems[i].Id))
                                    || (newOptionItems[i].Id.Length == 20
                                    && (optionItem.Id.IndexOf(newOptionItems[i].Id) != 0))
                                    || (newOptionItems[i].Id.Length < 20
                                    && (optionItem.Id != newOptionItems[i].Id)))
                                {
                                    optionItem.Id = newOptionItems[i].Id;
                                    changed = true;
                                }
                            }
                            else if (i < newOptionItems.Length)
                            {
                                // A slot present only in the header is taken from the header.
                                optionItem = new DSS.DssFormat.DssOptionItem(newOptionItems[i].Name, newOptionItems[i].Id);
                                changed = true;
                            }
                            else
                            {
                                // When the header has no item in this slot, the slot stays empty
                                // and changed is set, so a header with fewer than three option
                                // items always counts as a change.
                                changed = true;
                            }

                            // Slots with neither a name nor an ID are not queued, so later items
                            // move forward in the queue.
                            if (!string.IsNullOrEmpty(optionItem.Name) || !string.IsNullOrEmpty(optionItem.Id))
                            {
                                opitionQueue.Enqueue(optionItem); //後にキーワード未使用情報が入る場合があるため、キーワード情報にかかわらず入力する。
                            }
                        }

                        // This count covers only the header-derived slots; stored items beyond the
                        // third are appended after them when they hold a name or an ID.
                        int eraiseQkeywordCount = opitionQueue.Count; //Xml削除対象外
                        for (int i = 3; i < oldOptionItems.Length; i++)
                        {
                            if (!string.IsNullOrEmpty(oldOptionItems[i].Name) || !string.IsNullOrEmpty(oldOptionItems[i].Id))
                            {
                                opitionQueue.Enqueue(oldOptionItems[i]);
                            }
                        }
                        // The item's option data is replaced only when something changed.
                        if (changed)
                        {
                            workItem.OptionItemData = opitionQueue;
                        }
                        // When fewer than three header-derived items exist and stored extras were
                        // appended, the first three queued items are written back to the header
                        // control's OptionItems. For example, one header item plus stored extras
                        // at indexes 3 and 4 gives [h0, old3, old4]; with only one extra, the
                        // third slot stays null.
                        if (eraiseQkeywordCount < 3 && opitionQueue.Count > eraiseQkeywordCount)
                        {
                            newOptionItems = new DSS.DssFormat.DssOptionItem[3];
                            Array.Copy(opitionQueue.ToArray(), newOptionItems, Math.Min(3, opitionQueue.Count));
                            ctl.OptionItems = newOptionItems;
                        }
                    }

                    // The management XML is rewritten only when a field changed and the caller
                    // asked for it.
                    if (changed)
                    {
                        if (saveManageFile)
                        {
                            DSS.DictationXMLLib.DictationXML xml = new DSS.DictationXMLLib.DictationXML(workItem.FilePath);
                            // The management file is locked before it is loaded and unlocked after
                            // saving, even if an exception occurs between the two.
                            xml.Lock();
                            try
                            {
                            // If the management file cannot be loaded, nothing is written, but
                            // success is still reported.
                            if (xml.LoadFromManageFile())
                            {
                                xml.IsEncrypted = workItem.IsEncrypted;
                                xml.LicenseID = workItem.LicenseID;
                                xml.AuthorID = workItem.AuthorID;
                                xml.JobNumber = workItem.JobNumber;
                                xml.PriorityLevel = workItem.PriorityLevel;
                                xml.TypistID = workItem.TypistID;
                                xml.IsLocked = workItem.IsLocked;
                                xml.DictationProcess = workItem.DictationProcess;
                                xml.DictationStatus = workItem.DictationStatus;
                                xml.CreatedDate = workItem.CreatedDate;
                                xml.CompletedDate = workItem.CompletedDate;
                                xml.RecordingTime = workItem.RecordingTime;
                                xml.IndexMark = workItem.IndexMark;
                                xml.Notes = workItem.Notes;
                                xml.PlaybackPosition = workItem.PlaybackPosition;
                                xml.PriorityStatus = workItem.PriorityStatus;
                                xml.WorkTypeID = workItem.WorkTypeID;
                                xml.OptionItemData = workItem.OptionItemData;
                                // The XML is validated before Save, which is given the work item.
                                xml.ValidateDictationXML("MargeDssHeaderToDictation");
                                xml.Save(workItem);
                            }
                            }
                            finally
                            {
                            xml.Unlock();
                            }
                        }
                    }

                    // Success does not mean anything was saved; it only means the merge ran
                    // without an exception.
                    success = true;
                }
                catch (Exception ex)
                {
                    // Any exception is logged and leaves success false.
                    Logging.Error(CLASSNAME, "MargeDssHeaderToDictation", string.Empty, ex);
                }
                // The header control is disposed after both the success and the caught-exception
                // paths.
                ctl.Dispose();
            }
            return success;
        }

        /// <summary>
        /// Returns true when a work item differs from its entry in the voice folder items, by
        /// status (formats other than DS1/ITC only), link path or GUID. It returns false when there
        /// is no matching entry, the item is not a voice folder target, compatibility is off, or an
        /// exception occurs.
        /// </summary>
        private static bool CompareToVoiceFolderXML(DSS.DictationLib.WorkItemProperties workItem,
            DSS.FolderXMLLib.VoiceFolderItem[] voiceFolderItems)
        {
            if (workItem == null)
            {
                return false;
            }

            if (FileOperation.Instance == null || FileOperation.Instance.Processor == null
                || !FileOperation.Instance.Processor.IsR4Compatible)
                return false;

            if (!IsVoiceFolderTarget(workItem))
            {
                return false;
            }

            try
            {
                DSS.FolderXMLLib.VoiceFolderItem myFolder = null;
                // File names are matched case-insensitively, and the first matching entry is used.
                for (int i = 0; i < voiceFolderItems.Length; i++)
                {
                    if (string.Compare(workItem.FileName, voiceFolderItems[i].FileName, true) == 0)
                    {
                        myFolder = voiceFolderItems[i];
                        break;
                    }
                }

                if (myFolder == null)
                {
                    //Xmlに含まれていないため比較対象外
                    return false;
                }

                // Status is compared only for formats other than DS1 and ITC, the opposite set
                // from the header merge.
                if (workItem.FileFormat != DSS.DssFormat.DssFileFormat.DS1
                    && workItem.FileFormat != DSS.DssFormat.DssFileFormat.ITC)
                {
                    DSS.FolderXMLLib.ItemStatus itemStatus = DSS.FolderXMLLib.ItemStatus.Downloaded;
                    FileOperationUtilities.ConvertDictationProcessStatus(workItem.DictationProcess, workItem.DictationStatus, out itemStatus);
                    if (itemStatus != myFolder.Status)
                    {
                        return true;
                    }
                }
                // A null link path is treated as empty, and the comparison with the XML ignores
                // case.
                string newLinkPath = workItem.LinkFilePath != null ? workItem.LinkFilePath : string.Empty;
                if (String.Compare(newLinkPath, myFolder.LinkFilePath, true) != 0)
                {
                    // Any link difference yields true, including a new link where the XML entry
                    // has none.
                    if (string.IsNullOrEmpty(myFolder.LinkFilePath)
                        && !string.IsNullOrEmpty(workItem.LinkFilePath))
                    {  //新規リンクにすることは問題ない
                        return true;
                    }
                    return true;
                }
                // A GUID mismatch alone is enough to report a difference.
                if (workItem.GUID != myFolder.GUID)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logging.Error(CLASSNAME, "CompareToVoiceFolderXML", string.Empty, ex);
            }

            return false;
        }

        /// <summary>
        /// VoiceFolderXmlの情報をDictationへ反映する
        /// </summary>
        /// <param name="workItem"></param>
        /// <param name="saveManageFile">Xmlを保存するか？</param>
        /// <returns></returns>
        private static bool MargeVoiceFolderToDictation(DSS.DictationLib.WorkItemProperties workItem, bool saveManageFile)
        {
            if (workItem == null)
            {
                return false;
            }

            if (FileOperation.Instance == null || FileOperation.Instance.Processor == null
                || !FileOperation.Instance.Processor.IsR4Compatible)
                return false;

            if (!IsVoiceFolderTarget(workItem))
            {
                return false;
            }

            bool success = false;
            try
            {
                // Encrypted items read the encrypted voice folder XML first and fall back to the
                // plain one; unencrypted items try the plain one first. The second file is read
                // only when the first merge returns false, for example when it has no items or no
                // matching entry.
                if (workItem.IsEncrypted)
                {
                    DSS.FolderXMLLib.VoiceFolderXml xml = new DSS.FolderXMLLib.VoiceEFolderXml(workItem.FolderPath);
                    success = MargeVoiceFolderToDictation(workItem, saveManageFile, xml.Items);
                    if (!success)
                    {
                        xml = new DSS.FolderXMLLib.VoiceFolderXml(workItem.FolderPath);
                        success = MargeVoiceFolderToDictation(workItem, saveManageFile, xml.Items);
                    }
                }
                else
                {
                    DSS.FolderXMLLib.VoiceFolderXml xml = new DSS.FolderXMLLib.VoiceFolderXml(workItem.FolderPath);
                    success = MargeVoiceFolderToDictation(workItem, saveManageFile, xml.Items);
                    if (!success)
                    {
                        xml = new DSS.FolderXMLLib.VoiceEFolderXml(workItem.FolderPath);
                        success = MargeVoiceFolderToDictation(workItem, saveManageFile, xml.Items);
                    }
                }
      
            }
            catch (Exception ex)
            {
                // An exception from either XML read is logged and leaves the result false.
                Logging.Error(CLASSNAME, "MargeVoiceFolderToDictation", string.Empty, ex);
            }
            return success;
        }
        private static bool MargeVoiceFolderToDictation(DSS.DictationLib.WorkItemProperties workItem,
            bool saveManageFile, DSS.FolderXMLLib.VoiceFolderItem[] folderItems)
        {
            // Null or empty items return false, which lets the caller fall back to the other XML
            // variant.
            if (workItem == null || folderItems == null || folderItems.Length == 0)
            {
                return false;
            }

            if (FileOperation.Instance == null || FileOperation.Instance.Processor == null
                || !FileOperation.Instance.Processor.IsR4Compatible)
                return false;

            if (!IsVoiceFolderTarget(workItem))
            {
                return false;
            }

            bool success = false;
            try
            {
                bool changed = false;
                DSS.FolderXMLLib.VoiceFolderItem myFolder = null;
                // File names are compared after lower-casing, and the first match is used.
                string fileName = workItem.FileName.ToLower();
                for (int i = 0; i < folderItems.Length; i++)
                {
                    if (folderItems[i].FileName.ToLower() == fileName)
                    {
                        myFolder = folderItems[i];
                        break;
                    }
                }

                // Without a matching entry, success stays false and nothing changes.
                if (myFolder != null)
                {
                    // For formats other than DS1 and ITC, the XML status wins: it is converted
                    // back into process and status, and both fields are replaced.
                    if (workItem.FileFormat != DSS.DssFormat.DssFileFormat.DS1
                        && workItem.FileFormat != DSS.DssFormat.DssFileFormat.ITC)
                    {
                        DSS.FolderXMLLib.ItemStatus itemStatus = DSS.FolderXMLLib.ItemStatus.Downloaded;
                        FileOperationUtilities.ConvertDictationProcessStatus(workItem.DictationProcess, workItem.DictationStatus, out itemStatus);

                        if (itemStatus != myFolder.Status)
                        {
                            DictationProcess newProcess;
                            DictationStatus newStatus;
                            FileOperationUtilities.ConvertDictationProcessStatus(myFolder.Status, out newProcess, out newStatus);
                            workItem.DictationProcess = newProcess;
                            workItem.DictationStatus = newStatus;
                            changed = true;
                        }
                    }
                    // When link paths differ ignoring case and only the work item has one, the XML
                    // entry is updated and saved through SetItem in the variant matching the
                    // item's encryption, and the item is left unchanged. In every other case the
                    // item takes the XML's link. For example, item "" with XML "x" gives the item
                    // "x"; item "y" with XML "" writes "y" into the XML.
                    string linkPath = workItem.LinkFilePath != null ? workItem.LinkFilePath : string.Empty;
                    if (linkPath.ToLower() != myFolder.LinkFilePath.ToLower())
                    {
                        if (string.IsNullOrEmpty(myFolder.LinkFilePath)
                            && !string.IsNullOrEmpty(workItem.LinkFilePath))
                        {  //ファイル追加時にLinkが空だったらdictaionの情報を更新
                            myFolder.LinkFilePath = workItem.LinkFilePath;
                            DSS.FolderXMLLib.VoiceFolderXml voiceFolderXml = workItem.IsEncrypted ? new DSS.FolderXMLLib.VoiceEFolderXml(myFolder.FolderPath)
                                : new DSS.FolderXMLLib.VoiceFolderXml(myFolder.FolderPath);
                            voiceFolderXml.SetItem(myFolder);

                        }
                        else
                        {   //リンク先がなくなったらVoiceFolderのリンクファイルを更新
                            workItem.LinkFilePath = myFolder.LinkFilePath;
                            changed = true;
                        }
                        
                    }
                    // The GUID is always taken from the XML entry.
                    if (workItem.GUID != myFolder.GUID)
                    {
                        workItem.GUID = myFolder.GUID;
                        changed = true;
                    }

                    // Only the fields this merge can change (process, status, link path and GUID)
                    // are written to the management XML, under the same lock-and-unlock pattern as
                    // the header merge.
                    if (changed)
                    {
                        if (saveManageFile)
                        {
                            DSS.DictationXMLLib.DictationXML xml = new DSS.DictationXMLLib.DictationXML(workItem.FilePath);
                            xml.Lock();
                            try
                            {
                            if (xml.LoadFromManageFile())
                            {
                                xml.DictationProcess = workItem.DictationProcess;
                                xml.DictationStatus = workItem.DictationStatus;
                                xml.LinkFilePath = workItem.LinkFilePath;
                                xml.GUID = workItem.GUID;
                                xml.ValidateDictationXML("MargeVoiceFolderToDictation");
                                xml.Save(workItem);
                            }
                            }
                            finally
                            {
                            xml.Unlock();
                            }
                        }
                    }

                    // Success is reported whenever a matching entry was found, whether or not
                    // anything changed or was saved.
                    success = true;
                }
            }
            catch (Exception ex)
            {
                Logging.Error(CLASSNAME, "MargeVoiceFolderToDictation", string.Empty, ex);
            }

            return success;

        }

    }
}

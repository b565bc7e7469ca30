/*
 * Queues folder configuration changes reported by the option manager and later applies them to
 * disk and the folder design as one batch. OptionManagerDataChange records ADD, REMOVE and EDIT
 * entries in folderUpdateList under a lock and stops folderUpdateNotifyTimer. A change to the
 * refresh interval settings reschedules automatic refresh instead. FolderUpdateNotify runs the
 * batch, reached either directly from ApplyOptionSetting or from the timer's Elapsed through a
 * temporary Control. It swaps out the queued list, then removes, moves, renames and adds folders
 * in that order, and finally sends sync, encryption and transcription tray notices.
 * UpdateAutoRefreshTimer aborts any running refresh thread and may start a periodic or one-shot
 * replacement, depending on the general settings.
 */
#region using

using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

using System.Windows.Forms;

using System.Timers;


using OptionManagement;
using DSS.FileOperationLib.Log;
using DSS.FolderLib;


#endregion using

namespace DSS.FileOperationLib
{
    /// <summary>
    /// フォルダに対する操作処理を行うクラス
    /// </summary>
    internal partial class FileOperationProcessor
    {
        #region フォルダ操作を受け付けて同期通知まで行う処理
        #region オプション設定を受けて、フォルダを作成変更削除して、WordLPの動機バーを更新する

        /// <summary>
        /// Applies the queued changes at once on the calling thread. It returns SUCCESS whenever
        /// FolderUpdateNotify returns without throwing, because that method reports no result of
        /// its own.
        /// </summary>
        internal ResultCode ApplyOptionSetting()
        {
            // Stopping the timer before the direct call keeps it from raising another Elapsed that
            // would run FolderUpdateNotify a second time for the same settings change.
            folderUpdateNotifyTimer.Enabled = false;
            FolderUpdateNotify(this, new EventArgs());

            return ResultCode.SUCCESS;
        }

        #endregion オプション設定を受けて、フォルダを作成変更削除して、WordLPの動機バーを更新する

        /// <summary>
        /// Turns one option manager change into queued work. Folder data changes become
        /// UPDATEFOLDER entries for FolderUpdateNotify. General data changes only matter when a
        /// refresh interval value differs. Events are dropped entirely while OptionUsing.IsUsing is
        /// true.
        /// </summary>
        private void OptionManagerDataChange(object sender, OptionManagerEventArgs e)
        {
            string FUNCNAME = "OptionManagerDataChange";

            Logging.Debug(CLASSNAME, FUNCNAME, Logging.Args(e.uiDataType, e.uiOperation));

            if (OptionUsing.IsUsing)
            {
                return;
            }

            if (e.uiDataType == (uint)OptionManagerEventArgs.ChangeDataType.FolderData)
            {
                // Any folder data event stops the pending timer, and nothing in this handler
                // restarts it.
                if (this.folderUpdateNotifyTimer.Enabled)
                {
                    this.folderUpdateNotifyTimer.Enabled = false;
                }

                // An ADD with a null post object is ignored. The as cast yields null for an object
                // that is not a CfgFdFolder, and that null FolderAfter is still queued.
                if (e.uiOperation == (uint)OptionManagerEventArgs.ChangeOperation.ADD
                    && e.clsPostObj != null)
                {
                    // Locks the list object the field refers to now. FolderUpdateNotify takes the
                    // same lock while it replaces the field with a fresh list.
                    lock (folderUpdateList)
                    {
                        UPDATEFOLDER update;

                        update.Operation = OptionManagerEventArgs.ChangeOperation.ADD;
                        update.FolderBefore = null;
                        update.FolderAfter = e.clsPostObj as CfgFdFolder;
                        folderUpdateList.Add(update);
                    }
                }
                else if (e.uiOperation == (uint)OptionManagerEventArgs.ChangeOperation.REMOVE
                    && e.clsPreObj != null)
                {
                    lock (folderUpdateList)
                    {
                        UPDATEFOLDER update = new UPDATEFOLDER();

                        update.Operation = OptionManagerEventArgs.ChangeOperation.REMOVE;
                        update.FolderBefore = e.clsPreObj as CfgFdFolder;
                        update.FolderAfter = null;
                        folderUpdateList.Add(update);
                    }
                }
                else if (e.uiOperation == (uint)OptionManagerEventArgs.ChangeOperation.EDIT
                    && e.clsPreObj != null && e.clsPostObj != null)
                {
                    // An EDIT is queued only when IsDiffFolderConfig reports a difference, so an
                    // edit that leaves the folder config unchanged produces no work in the batch.
                    CfgFdFolder folderB = e.clsPreObj as CfgFdFolder;
                    CfgFdFolder folderA = e.clsPostObj as CfgFdFolder;
                    if (IsDiffFolderConfig(folderB, folderA) == true)
                    {
                        lock (folderUpdateList)
                        {
                            UPDATEFOLDER update;

                            update.Operation = OptionManagerEventArgs.ChangeOperation.EDIT;
                            update.FolderBefore = folderB;
                            update.FolderAfter = folderA;

                            folderUpdateList.Add(update);
                        }
                    }
                }
            }
            else if (e.uiDataType == (uint)OptionManagerEventArgs.ChangeDataType.GeneralData)
            {
                // Only the two refresh interval fields are compared. A change in either one
                // reschedules through the parameterless overload, which starts a periodic thread
                // with a 10-second first wait.
                CfgWfGeneral before, after;
                before = e.clsPreObj as CfgWfGeneral;
                after = e.clsPostObj as CfgWfGeneral;
                if (before != null && after != null)
                {
                    if (before.uiRefreshInterval != after.uiRefreshInterval
                         || before.uiRefreshIntervalMinute != after.uiRefreshIntervalMinute
                         )
                    {
                        UpdateAutoRefreshTimer();
                    }
                }
            }
        }

        /// <summary>
        /// System.Timers raises Elapsed on a worker thread. A control is created and its handle
        /// made there, FolderUpdateNotify is invoked through it, and Invoke blocks until the batch
        /// returns. Only then is the control disposed.
        /// </summary>
        void FolderUpdateNotifyTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            Control control = new Control();
            control.CreateControl();

            control.Invoke(new EventHandler(FolderUpdateNotify), new EventArgs());
            control.Dispose();
        }

        // オプション設定を受けて、フォルダを作成変更削除して、WordLPの動機バーを更新する
        void FolderUpdateNotify(object sender, EventArgs e)
        {
            string FUNCNAME = "FolderUpdateNotify";

            // changeFolders collects references to announce as changed and deleteFolders those to
            // announce as deleted. added becomes true once any folder or subfolder is created
            // successfully.
            List<FolderReference> changeFolders = new List<FolderReference>();
            List<FolderReference> deleteFolders = new List<FolderReference>();
            ArrayList folders = null;
            bool added = false;

            // If the folder list cannot be read, the method returns before the queued list is
            // swapped out. The pending entries therefore stay queued for the next call.
            if (((IOptionManager)MyOptionmanager).GetCfgFdFolderList(out folders) != Return.SUCCESS
                || folders == null)
            {
                Logging.Error(CLASSNAME, FUNCNAME, "GetCfgFdFolderList");
                return;
            }

            // 操作ログを作成
            this.opearionLog = new OperationLog(MyOptionmanager);

            // 登録制限の互換
            CfgWfGeneral general;
            ((IOptionManager)MyOptionmanager).GetCfgWfGeneral(out general);

            // The previous compatibility flag is kept so it can be compared after processing. The
            // new value is true only when uiDssClassic is 1, and false when the general settings
            // could not be read. A switch in this flag drives the tray notices and the 2-second
            // one-shot refresh.
            bool isFRCompatibleOld = IsR4Compatible;
            isR4Compatible = (general != null) ? general.uiDssClassic == 1 : false;

            List<UPDATEFOLDER> folderUpdateList = null;
            FolderReference folderReference = null;
            List<DictationLib.DictationReference> dictationReferences = new List<DictationLib.DictationReference>();
            List<DictationLib.DictationReference> removeDictationReferences = new List<DictationLib.DictationReference>();

            CommandSpecification command;
            ResultCode result = ResultCode.SUCCESS;

            // Swapping under the lock hands this call every entry queued so far. Events that
            // arrive during processing go into the new list and wait for the next call.
            lock (this.folderUpdateList)
            {
                folderUpdateList = this.folderUpdateList;
                this.folderUpdateList = new List<UPDATEFOLDER>();
            }

            // Because && binds tighter than ||, the inner test means the request is null or all
            // three of its lists are empty. An empty queue with pending subfolder work still falls
            // through to the full path.
            if (folderUpdateList == null || folderUpdateList.Count == 0)
            {
                if (subFolderRequest == null
                    || subFolderRequest.AddFolders.Count == 0
                    && subFolderRequest.RemoveFolders.Count == 0
                    && subFolderRequest.RenameFolders.Count == 0)
                {
                    // 何もない時でも、動機バーを以前の登録制限に合わせて変更する必要がある
                    folderDesignFacade.IsR4Compatible = IsR4Compatible;

                    // Both per-batch flags are reset here, because this short path returns before
                    // the reset at the end of the method.
                    subFolderRequest = null;
                    isFileMove = false;

                    // Only when the compatibility flag switched: the dictation tray is announced
                    // alone. If the flag is now on, a one-shot refresh is scheduled after 2
                    // seconds.
                    if (IsR4Compatible != isFRCompatibleOld)
                    {
                        FolderReference dictationTray = null;
                        GetPCFolderReference(out dictationTray, FolderType.DictationTray, true);

                        if (dictationTray != null)
                        {
                            List<FolderReference> changedFolderList = new List<FolderReference>();
                            changedFolderList.Add(dictationTray);
                            SyncNotify sync = new SyncNotify();
                            sync.ChangedFolderNotice(changedFolderList);
                        }

                        if (IsR4Compatible)
                        {
                            UpdateAutoRefreshTimer(true, 2);
                        }
                    }

                    FolderReference folder = null;
                    List<FolderReference> folderList = new List<FolderReference>();
                    // Collects every folder that GetPCFolderReference resolves for type codes 3
                    // through 9 and 103 through 109, skipping nulls. They are announced in a
                    // single ChangedFolderNotice, which is sent even when the list is empty.
                    for (uint type = 3; type <= 9; type++)
                    {
                        GetPCFolderReference(out folder, type, true);

                        if (folder != null)
                        {
                            folderList.Add(folder);
                        }
                    }
                    for (uint type = 103; type <= 109; type++)
                    {
                        GetPCFolderReference(out folder, type, true);

                        if (folder != null)
                        {
                            folderList.Add(folder);
                        }
                    }

                    SyncNotify sync1 = new SyncNotify();
                    sync1.ChangedFolderNotice(folderList);
                    return;
                }
            }

            // The wait cursor covers the whole batch. It is restored in the catch before
            // rethrowing, and at the end of the method on the normal path.
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            // The OptionUsing instance stays alive for the folder processing and is disposed in
            // the finally block, whether the try completes or throws.
            OptionUsing clsOptionUsing = new OptionUsing();
            try
            {

            List<CfgFdFolder> removeFolders = new List<CfgFdFolder>();
            CfgFdFolder[] sortRemoveFolders = null;

            // まず削除してしまう
            foreach (UPDATEFOLDER update in folderUpdateList)
            {
                // First pass, removals only. REMOVE entries are gathered for sorting. For an EDIT
                // of a real folder whose path changed, MyGetRemoveList adds that type's references
                // to deleteFolders.
                if (update.Operation == OptionManagerEventArgs.ChangeOperation.REMOVE)
                {
                    removeFolders.Add(update.FolderBefore);
                }
                else if (update.Operation == OptionManagerEventArgs.ChangeOperation.EDIT
                    && IsVirtualFolder(update.FolderBefore.uiType) == false)
                {
                    try
                    {
                        string beforePath = PathFromOption(update.FolderBefore.strPath);
                        string afterPath = PathFromOption(update.FolderAfter.strPath);

                        // The comparison ignores case, so an edit from C:\Work\A to c:\work\a is
                        // not treated as a path change here.
                        if (afterPath.ToLower() != beforePath.ToLower())
                        {
                            MyGetRemoveList(update.FolderBefore.uiType, ref deleteFolders);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logging.Error(CLASSNAME, FUNCNAME, "opeChange: remove", ex);
                    }
                }
            }

            if (folderDesignFacade != null)
            {
                // SortFolder decides the order in which the removed folder configs are processed
                // below.
                sortRemoveFolders = folderDesignFacade.SortFolder(removeFolders.ToArray());
            }

            // すでに削除されていても、削除通知のために取得しておく
            foreach (CfgFdFolder folderAfter in sortRemoveFolders)
            {
                // References are built from the old configs even if the folders are already gone.
                // Only CustomFolder references that RemoveFolder removes successfully are recorded
                // for the delete notice.
                ResultCode retVal = CreateFolderReference(out folderReference, folderAfter);
                if (retVal == ResultCode.SUCCESS
                    && folderReference.FolderType == FolderType.CustomFolder
                    && RemoveFolder(folderReference, true, out command) == ResultCode.SUCCESS)
                {
                    deleteFolders.Add(folderReference);
                }
            }

            // サブフォルダ構成が変更されていたら、削除
            if (subFolderRequest != null)
            {
                List<string> removeFolderList = subFolderRequest.RemoveFolders;
                // The default string sort places a parent before its children, for example C:\T\A
                // before C:\T\A\B.
                removeFolderList.Sort();
                foreach (string removeFolder in removeFolderList)
                {
                    try
                    {
                        // A path that resolves to a SubFolder is deleted through DeleteFolder and
                        // recorded whatever DeleteFolder returns. A path that does not resolve is
                        // removed with Directory.Delete, which only removes an empty directory.
                        // Any exception is logged and the loop continues.
                        if (CreateFolderReference(out folderReference, removeFolder) == ResultCode.SUCCESS)
                        {
                            if (folderReference.FolderType == FolderType.SubFolder)
                            {
                                DeleteFolder(folderReference, true, out command);
                                deleteFolders.Add(folderReference);
                            }
                        }
                        else
                        {
                            // 念の為
                            Directory.Delete(removeFolder);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logging.Error(CLASSNAME, FUNCNAME, "Remove SubFolder", ex);
                    }
                }
            }

            // After the removals, the design is reloaded and subfolders re-registered. This
            // happens before the edit passes below, which query it through GetFolder and
            // GetInnerFolderType.
            this.folderDesignFacade.IsR4Compatible = IsR4Compatible;
            this.folderDesignFacade.GetNewestFolderDesign();
            this.folderDesignFacade.RegisterAllSubFolders();

            // Second pass, which only collects path changes. This comparison is case-sensitive,
            // unlike the removal pass. Virtual folders qualify only when their inner type is
            // path-changeable.
            List<UPDATEFOLDER> updateFolderList = new List<UPDATEFOLDER>();
            foreach (UPDATEFOLDER update in folderUpdateList)
            {
                if (update.Operation == OptionManagerEventArgs.ChangeOperation.EDIT)
                {
                    if (IsVirtualFolder(update.FolderBefore.uiType) == false)
                    {
                        // uiType は同じなので、InnerTypeは同じ
                        try
                        {
                            string pathBefore = PathFromOption(update.FolderBefore.strPath);
                            string pathAfter = PathFromOption(update.FolderAfter.strPath);

                            FolderManageInfo man = folderDesignFacade.GetFolder(pathAfter);
                            if (man != null && man.InnerType != FolderType.SubFolder)
                            {
                                if (pathAfter != pathBefore)
                                {
                                    updateFolderList.Add(update);
                                }

                                // Example: in the transcription module, an edit with uiEnabled
                                // going from 1 to 0 collects the dictations at the old path,
                                // before the move. They are later sent as a Delete notice.
                                if (MyModuleType == ModuleType.TranscriptionModule
                                    && update.FolderBefore.uiEnabled != update.FolderAfter.uiEnabled
                                    && update.FolderAfter.uiEnabled == 0)
                                {
                                    string beforeFolderPath = this.folderDesignFacade.PathFromOption(update.FolderBefore.strPath);
                                    List<DictationLib.DictationReference> trayDictations;
                                    GetDictationOfTranscriptionTray(beforeFolderPath, out trayDictations);
                                    removeDictationReferences.AddRange(trayDictations);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Logging.Error(CLASSNAME, FUNCNAME, "opeChange", ex);
                        }
                    }
                    else
                    {
                        // 仮想フォルダ
                        FolderType innerType = folderDesignFacade.GetInnerFolderType(update.FolderBefore.uiType);
                        if (IsPathChangeableFolder(innerType))
                        {
                            string pathBefore = PathFromOption(update.FolderBefore.strPath);
                            string pathAfter = PathFromOption(update.FolderAfter.strPath);
                            if (pathAfter != pathBefore)
                            {
                                updateFolderList.Add(update);
                            }
                        }
                    }
                }
            }

            // All collected path changes are applied in one call. isFileMove is passed to say
            // whether contents should be moved, and it is reset after the batch.
            ChangeFolderPathWithProgressForOption(updateFolderList.ToArray(), this.isFileMove, out command);

            // Third pass over the EDITs. Here paths have already moved, so lookups use the new
            // path. Every EDIT also adds a reference to changeFolders.
            foreach (UPDATEFOLDER update in folderUpdateList)
            {
                if (update.Operation == OptionManagerEventArgs.ChangeOperation.EDIT)
                {
                    if (IsVirtualFolder(update.FolderBefore.uiType) == false)
                    {
                        try
                        {
                            string pathBefore = PathFromOption(update.FolderBefore.strPath);
                            string pathAfter = PathFromOption(update.FolderAfter.strPath);

                            FolderManageInfo man = folderDesignFacade.GetFolder(pathAfter);
                            if (man != null && man.InnerType != FolderType.SubFolder)
                            {
                                // パスは同じでフォルダ名が変更された場合
                                if (pathAfter == pathBefore
                                    && update.FolderBefore.strName != update.FolderAfter.strName)
                                {
                                    // 対象の作成
                                    CreateFolderReference(out folderReference, update.FolderAfter);
                                    if (folderReference != null
                                        && folderReference.FolderType != FolderType.SubFolder)
                                    {
                                        RenameFolder(folderReference, true, out command);
                                    }
                                }

                                if (MyModuleType == ModuleType.TranscriptionModule)
                                {
                                    // For a tray re-enabled in the transcription module,
                                    // dictations are read from man.FolderPath, the design's
                                    // current path. They are sent later as an Add notice.
                                    if (update.FolderBefore.uiEnabled != update.FolderAfter.uiEnabled)
                                    {
                                        if (update.FolderAfter.uiEnabled != 0)
                                        {
                                            List<DictationLib.DictationReference> trayDictations;
                                            GetDictationOfTranscriptionTray(man.FolderPath, out trayDictations);
                                            dictationReferences.AddRange(trayDictations);
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Logging.Error(CLASSNAME, FUNCNAME, "opeChange", ex);
                        }

                    }
                    else
                    {
                        // 仮想フォルダ
                        FolderType innerType = folderDesignFacade.GetInnerFolderType(update.FolderBefore.uiType);
                        // Editing the virtual document tray can change the accepted extensions, so
                        // the supported list is refreshed.
                        if (innerType == FolderType.DocumentTray)
                        {
                            // サポートする拡張子も変更
                            UpdateSupportDocumentExt();
                        }
                    }

                    // 更新通知リストへ追加
                    CreateFolderReference(out folderReference, update.FolderBefore.uiType);
                    // A type that cannot be resolved, in the range 4000 to 9999, falls back to its
                    // parent for the change notice.
                    if (folderReference != null)
                    {
                        changeFolders.Add(folderReference);
                    }
                    else if (update.FolderBefore.uiType >= 4000
                        && update.FolderBefore.uiType < 10000)
                    {
                        // Example: uiType 4500 with uiParent equal to
                        // OPTIONMNG_FOLDER_TYPE_INVALID produces a reference for type 201 instead
                        // of the parent.
                        uint defaultType = 201;
                        uint parentType = update.FolderBefore.uiParent == OPTIONMNG_FOLDER_TYPE_INVALID ? defaultType : update.FolderBefore.uiParent;
                        CreateFolderReference(out folderReference, parentType);
                        if (folderReference != null)
                        {
                            changeFolders.Add(folderReference);
                        }
                    }
                }
            }

            // サブフォルダ構成が変更されていたら、名前変更
            if (subFolderRequest != null)
            {
                // Subfolder renames are processed in the reverse of the order RenameInfo.Compare
                // gives, one at a time, with failures logged per entry.
                List<SubFolderCommandRequest.RenameInfo> renameInfoList = subFolderRequest.RenameFolders;
                SubFolderCommandRequest.RenameInfo renameInfo = new SubFolderCommandRequest.RenameInfo();
                renameInfoList.Sort(renameInfo.Compare);
                for (int i = renameInfoList.Count - 1; i >= 0; i--)
                {
                    try
                    {
                        // A path known to the design as a SubFolder is renamed through
                        // RenameFolder with the new leaf name. Anything else is moved directly on
                        // disk, and then the design is updated.
                        if (CreateFolderReference(out folderReference, renameInfoList[i].OldPath) == ResultCode.SUCCESS
                            && GetFolder(renameInfoList[i].OldPath) != null)
                        {
                            if (folderReference.FolderType == FolderType.SubFolder)
                            {
                                folderReference.TargetName.NameIs = Path.GetFileName(renameInfoList[i].NewPath);
                                RenameFolder(folderReference, true, out command);
                                changeFolders.Add(folderReference);
                            }
                        }
                        else
                        {
                            // For a change in case only, such as C:\T\abc to C:\T\ABC, the folder
                            // is moved through a random name in the same parent. This is done
                            // because source and destination name the same directory when case is
                            // ignored.
                            if (renameInfoList[i].NewPath.ToLower() == renameInfoList[i].OldPath.ToLower())
                            {
                                string tmpRand = Path.Combine(Path.GetDirectoryName(renameInfoList[i].NewPath), Path.GetRandomFileName());
                                Directory.Move(renameInfoList[i].OldPath, tmpRand);
                                Directory.Move(tmpRand, renameInfoList[i].NewPath);
                            }
                            else
                            {
                                Directory.Move(renameInfoList[i].OldPath, renameInfoList[i].NewPath);
                            }
                            // The type is looked up by the old path because the design still holds
                            // it. ChangeFolderPath then points that type at the new path.
                            uint targetType = folderDesignFacade.FindFolderType(renameInfoList[i].OldPath);
                            folderDesignFacade.ChangeFolderPath(targetType, renameInfoList[i].NewPath, false, true);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logging.Error(CLASSNAME, FUNCNAME, "Rename SubFolder", ex);
                    }
                }
            }

            // Fourth pass, additions. Only a CustomFolder with a resolvable parent is created
            // through AddFolder. Other cases are given FOLDER_NAME_MODIFIED so that added stays
            // false. Built-in virtual types in the range 4000 to 9999 announce their parent as
            // changed.
            foreach (UPDATEFOLDER update in folderUpdateList)
            {
                if (update.Operation == OptionManagerEventArgs.ChangeOperation.ADD)
                {
                    try
                    {
                        FolderType innerType = folderDesignFacade.GetInnerFolderType(update.FolderAfter.uiType);

                        FolderReference parentFolder = null;
                        CreateFolderReference(out parentFolder, update.FolderAfter.uiParent);

                        if (parentFolder != null)
                        {
                            if (innerType == FolderType.CustomFolder)
                            {
                                result = AddFolder(parentFolder, PathFromOption(update.FolderAfter.strPath), true, out command);
                            }
                            else
                            {
                                result = ResultCode.FOLDER_NAME_MODIFIED;
                                // 組込み仮想フォルダの追加通知
                                if (update.FolderAfter.uiType >= 4000
                                    && update.FolderAfter.uiType < 10000)
                                {
                                    changeFolders.Add(parentFolder);
                                }
                            }
                        }
                        else
                        {
                            result = ResultCode.FOLDER_NAME_MODIFIED;
                            if (update.FolderAfter.uiType >= 4000
                                && update.FolderAfter.uiType < 10000)
                            {
                                // Same fallback as the edit pass: when the parent type is invalid,
                                // type 201 is used as the parent to announce.
                                uint defaultType = 201;
                                uint parentType = update.FolderAfter.uiParent == OPTIONMNG_FOLDER_TYPE_INVALID ? defaultType : update.FolderAfter.uiParent;
                                CreateFolderReference(out parentFolder, parentType);
                                if (parentFolder != null)
                                {
                                    changeFolders.Add(parentFolder);
                                }
                            }
                        }

                        // Only a successful AddFolder sets added. The FOLDER_NAME_MODIFIED cases
                        // never do.
                        if (result == ResultCode.SUCCESS)
                        {
                            added = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logging.Error(CLASSNAME, FUNCNAME, "opeAdd", ex);
                    }
                }
            }

            // サブフォルダ構成が変更されていたら、追加
            if (subFolderRequest != null)
            {
                List<string> addFolderList = subFolderRequest.AddFolders;
                // Sorting creates parents before their children. A path the design already knows
                // is skipped, and the parent reference comes from the type found for the parent
                // directory.
                addFolderList.Sort();
                foreach (string addFolder in addFolderList)
                {
                    try
                    {
                        if (GetFolder(addFolder) == null)
                        {
                            string parentPath = Path.GetDirectoryName(addFolder);
                            FolderReference parentRef = null;
                            CreateFolderReference(out parentRef, folderDesignFacade.FindFolderType(parentPath));

                            string name = Path.GetFileName(addFolder);

                            CommandSpecification specification = null;
                            if (NewFolder(parentRef, name, addFolder, false, out specification) == ResultCode.SUCCESS)
                            {
                                added = true;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logging.Error(CLASSNAME, FUNCNAME, "Add SubFolder", ex);
                    }
                }
            }

            // The request is cleared only at the end of the try block. If an exception escapes, it
            // stays set.
            subFolderRequest = null;
            }
            catch
            {
                Cursor.Current = oldCursor;
                throw;
            }
            finally
            {
            // Releasing OptionUsing here runs on both the normal path and the rethrow path.
            if (clsOptionUsing != null)
            {
                clsOptionUsing.Dispose();
                clsOptionUsing = null;
            }
            }

            // Notices follow the disk work. Deletions are sent first, then changes, additions,
            // encryption and tray updates.
            UpdateAccessCheckFolder();
            isFileMove = false;

            if (deleteFolders.Count > 0)
            {
                SyncNotify sync = new SyncNotify();
                sync.DeleteFolderNotice(deleteFolders);
            }

            // With more than one changed folder, or a compatibility switch, the collected list is
            // replaced by just the dictation and document trays. For example, two EDITs give a
            // count of 2, so only the trays are announced.
            if (changeFolders.Count > 1
                || IsR4Compatible != isFRCompatibleOld)
            {
                changeFolders.Clear();

                FolderReference dictationTray = null;
                GetPCFolderReference(out dictationTray, FolderType.DictationTray, true);
                if (dictationTray != null)
                {
                    changeFolders.Add(dictationTray);
                }

                FolderReference documentTray = null;
                GetPCFolderReference(out documentTray, FolderType.DocumentTray, true);
                if (documentTray != null)
                {
                    changeFolders.Add(documentTray);
                }

                if (changeFolders.Count > 0)
                {
                    SyncNotify sync = new SyncNotify();
                    sync.ChangedFolderNotice(changeFolders);
                }
            }
            else if (changeFolders.Count > 0)
            {
                // シェルリンク等が存在する可能性があるので、フォルダ指定だが同期改革フォルダを作る
                FolderReference syncReference = null;
                // Exactly one changed folder. A custom folder or subfolder is mapped to a sync
                // folder through the type found for its IDString. Any other folder uses its own
                // type. If nothing resolves, no change notice is sent.
                if (changeFolders[0].FolderType == FolderType.CustomFolder
                    || changeFolders[0].FolderType == FolderType.SubFolder)
                {
                    uint findType = folderDesignFacade.FindFolderType(changeFolders[0].IDString);
                    GetPCFolderReference(out syncReference, findType, true);
                }
                else
                {
                    GetPCFolderReference(out syncReference, changeFolders[0].FolderType, true);
                }

                if (syncReference != null)
                {
                    changeFolders.Clear();
                    changeFolders.Add(syncReference);

                    SyncNotify sync = new SyncNotify();
                    sync.ChangedFolderNotice(changeFolders);
                }
            }

            // At most one add notice is sent per batch, however many folders were created.
            if (added == true)
            {
                SyncNotify sync = new SyncNotify();
                sync.AddFolderNotice();
            }
            // Folders switched to encryption value 1 have their items encrypted. An exact strPath
            // match is handled once even if several EDITs name it.
            List<String> syncedFolders = new List<String>();
            foreach (UPDATEFOLDER update in folderUpdateList)
            {
                if (update.Operation == OptionManagerEventArgs.ChangeOperation.EDIT)
                {
                    // 暗号化したフォルダはアイテム再構築して、暗号化
                    if (update.FolderBefore.uiEncryption != update.FolderAfter.uiEncryption
                        && update.FolderAfter.uiEncryption == 1)
                    {
                        if (!syncedFolders.Contains(update.FolderAfter.strPath))
                        {
                            EncryptItemInFolder(update.FolderAfter);
                            syncedFolders.Add(update.FolderAfter.strPath);
                        }
                    }
                }
            }

            // Trays re-enabled are announced as Add, and trays disabled as Delete, using the
            // dictations collected in the edit passes.
            if (dictationReferences.Count > 0)
            {
                NotifyTranscriptionTray(dictationReferences, NotifyType.Add);
            }
            if (removeDictationReferences.Count > 0)
            {
                NotifyTranscriptionTray(removeDictationReferences, NotifyType.Delete);
            }

            // Mirrors the short path: turning compatibility on schedules a one-shot refresh after
            // 2 seconds.
            if (IsR4Compatible != isFRCompatibleOld
                && IsR4Compatible == true)
            {
                UpdateAutoRefreshTimer(true, 2);
            }

            Cursor.Current = oldCursor;
        }

        #endregion フォルダ操作を受け付けて同期通知まで行う処理


        #region 自動更新

        /// <summary>
        /// Reschedules as periodic, with a 10-second first wait. It is used when the refresh
        /// interval settings change.
        /// </summary>
        private void UpdateAutoRefreshTimer()
        {
            UpdateAutoRefreshTimer(false, 10);
        }

        /// <summary>自動更新のタイマを設定</summary>
        public void UpdateAutoRefreshTimer(bool once, int waitSeconds)
        {
            // The old thread is aborted and the field cleared first. This happens even when no
            // replacement starts, so a failed settings read leaves automatic refresh stopped.
            if (autoRefreshThread != null)
            {
                // スレッドを殺す
                autoRefreshThread.Abort();

                autoRefreshThread = null;
            }

            // オプション取得
            CfgWfGeneral general = null;
            if (((IOptionManager)MyOptionmanager).GetCfgWfGeneral(out general) != Return.SUCCESS
                || general == null)
            {
                Logging.Error(CLASSNAME, "UpdateAutoRefreshTimer", "GetCfgWfGeneral");
                return;
            }
            // Both values must be nonzero for periodic refresh. uiRefreshIntervalMinute sets the
            // period in minutes, and uiRefreshInterval only acts as an on or off switch here.
            // Example: 15 minutes with waitSeconds 10 gives a 15-minute interval after a 10-second
            // first wait.
            if (general.uiRefreshInterval != 0
                && general.uiRefreshIntervalMinute != 0)
            {
                AutoRefreshTimerParam param = new AutoRefreshTimerParam();
                param.RefreshInterval = new TimeSpan(0, 0, unchecked((int)general.uiRefreshIntervalMinute), 0);
                param.FirstWaitSeconds = new TimeSpan(0, 0, 0, waitSeconds);
                // 動機タイマをスレッドへ
                autoRefreshThread = new Thread(new ParameterizedThreadStart(AutoRefreshTimerThread));
                autoRefreshThread.Name = "FileOperationProcessor - AutoRefreshTimerThread";
                autoRefreshThread.Start(param);
            }
            else
            {
                // With periodic refresh off, a thread starts only when once is true, and it
                // receives waitSeconds as a boxed int. The parameterless overload therefore starts
                // nothing in this case.
                if (once)
                {
                    autoRefreshThread = new Thread(new ParameterizedThreadStart(OnceRefreshTimerThread));
                    autoRefreshThread.Name = "FileOperationProcessor - OnceRefreshTimerThread";
                    autoRefreshThread.Start(waitSeconds);
                }
            }
        }

        #endregion 自動更新
    }
}

/*
 * Handles folder commands and dictation edits for the file operation processor: removing a custom
 * folder, creating a sub folder or custom folder, queuing folder changes that come from the
 * options, and writing edited dictation properties into the dictation file header and its manage
 * file. RemoveFolder and NewFolder check their input, change the folder configuration and the
 * registered or on-disk folder, then send sync notices. In the transcription module they also send
 * a notice carrying the dictations under that folder. EditDictation locks the folder list and the
 * folder's item table, then loads and locks the manage file, and passes the requested and current
 * item to UpdateDictationInfo. UpdateDictationInfo compares the two field by field, records a
 * history entry for each change, stages header values, writes the header once per group and then
 * saves the manage file. A failed edit puts the previous item back into the folder and turns the
 * header result into a result code.
 */
using System;
using System.IO;
using System.Drawing.Printing;

using System.Collections;
using System.Collections.Generic;


using System.Xml.XPath;

using System.Threading;

using Microsoft.Win32;
using System.Windows.Forms;


using DSS.DeviceOperation;

using DSS.FolderLib;
using DSS.DictationLib;
using DSS.DssFormat;
using DSS.UtilityLib;
using DSS.FileOperationLib.Log;

namespace DSS.FileOperationLib
{
    internal partial class FileOperationProcessor
    {
        #region Internal Methods

        /// <summary>
        /// Folderを削除する。
        /// </summary>
        /// <param name="targetFolderRef">フォルダ情報</param>
        /// <param name="afterOptionSetting">オプション設定後処理フラグ</param>
        /// <param name="commandSpec">コマンド仕様</param>
        /// <returns>削除結果</returns>
        internal ResultCode RemoveFolder(DSS.FolderLib.FolderReference targetFolderRef, bool afterOptionSetting, out CommandSpecification commandSpec)
        {
            // コマンド仕様の設定
            // 基本操作を非同期で行う。
            commandSpec = new CommandSpecification(true, AsyncCommand.Unknown);

            // commandSpec is assigned before any check, so callers get an asynchronous
            // specification even when the method returns early with an error code.
            if (null == targetFolderRef)
            {
                Logging.Error(CLASSNAME, "RemoveFolder", ResultCode.InvalidParameter_Null.ToString());
                return ResultCode.InvalidParameter_Null;
            }

            // Only folders of type CustomFolder can be removed here; any other type returns
            // InvalidParameter before anything is logged as info or changed.
            if (FolderType.CustomFolder != targetFolderRef.FolderType)
            {
                // DLL内部で設定した削除対象のフォルダでない
                Logging.Error(CLASSNAME, "RemoveFolder", ResultCode.InvalidParameter.ToString());
                return ResultCode.InvalidParameter;
            }

            Logging.Info(CLASSNAME, "RemoveFolder", Logging.Args(Logging.Str(targetFolderRef.TargetPath), afterOptionSetting));

            // CanDeleted is checked before any state change, so a refusal leaves links, original
            // locations, configuration and registrations untouched.
            if (!this.CanDeleted(targetFolderRef))
            {
                Logging.Error(CLASSNAME, "RemoveFolder", "Can't Deleted");
                return ResultCode.Folder_CannotDeleted;
            }

            ResultCode rc = ResultCode.SUCCESS;

            // The wait cursor is set here, and each later return path (the configuration failure,
            // the missing folder and the final success) restores backCursor before returning.
            Cursor backCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            bool changed = false;
            // Link targets that refer to this folder are updated with an empty target path;
            // changed reports whether any link was touched, which later decides whether
            // ChangedItemNotice is sent.
            this.UpdateLinkedItemTargetPath(targetFolderRef.IDString, string.Empty, true, out changed);

            bool originalLocationChanged = false;
            // Original-location records that refer to the folder get the same treatment, and
            // originalLocationChanged feeds the same notice decision as changed.
            this.UpdateOriginalLocation(targetFolderRef.IDString, string.Empty, true, out originalLocationChanged);

            List<DictationReference> dictationList = null;
            // The tray dictations are collected now, before the folder is unregistered and removed
            // below, because GetDictationOfTranscriptionTray resolves the folder through
            // GetFolder; outside the transcription module the list stays empty.
            this.GetDictationOfTranscriptionTray(targetFolderRef.IDString, out dictationList);

            // Sub folder unregistration and configuration removal run inside an OptionUsing scope
            // that is disposed when the block ends, including on the early FAILURE return.
            using (OptionUsing ou = new OptionUsing())
            {
                // ファイル登録解除
                this.UnregistSubFolders(targetFolderRef.IDString, afterOptionSetting);

                // With afterOptionSetting true the configuration entry is not removed here;
                // otherwise a configuration removal failure returns FAILURE even though links and
                // original locations were already updated above.
                if (!afterOptionSetting)
                {
                    rc = this.folderDesignFacade.RemoveFolder(targetFolderRef.IDString, false);
                    if (ResultCode.SUCCESS != rc)
                    {
                        Cursor.Current = backCursor;
                        Logging.Error(CLASSNAME, "RemoveFolder", "RemoveCfgFdFolder");
                        return ResultCode.FAILURE;
                    }
                }
            }

            // The folder object is fetched after the configuration removal; a null result restores
            // the cursor and returns FAILURE, so the offline cleanup and the notices are skipped.
            DSS.FolderLib.Folder sourceFolder = this.GetFolder(targetFolderRef.IDString);
            if (null == sourceFolder)
            {
                Cursor.Current = backCursor;
                Logging.Error(CLASSNAME, "RemoveFolder", "Get source folder:" + Logging.Str(targetFolderRef.TargetPath));
                return ResultCode.FAILURE;
            }
            // 残ったオフラインのサブフォルダと見出しフォルダを削除する
            this.DeleteUnusedOfflineSubFolders(sourceFolder.OfflinePath);

            // The offline leftovers are deleted first, using sourceFolder.OfflinePath, and only
            // then is the folder dropped from the managed set.
            this.RemoveManagedFolder(sourceFolder);

            // Sync notices are sent only when afterOptionSetting is false. DeleteFolderNotice
            // takes a list, so a one-element list is built, and ChangedItemNotice follows only if
            // link or original-location updates reported a change.
            if (!afterOptionSetting)
            {
                List<DSS.FolderLib.FolderReference> removeFolderList = new List<DSS.FolderLib.FolderReference>();
                removeFolderList.Add(targetFolderRef);
                SyncNotify notify = new SyncNotify();
                notify.DeleteFolderNotice(removeFolderList);
                if (changed || originalLocationChanged)
                {
                    notify.ChangedItemNotice();
                }
            }

            // UpdateAccessCheckFolder runs once the folder is removed and any notices are sent, on
            // the success path only.
            this.UpdateAccessCheckFolder();

            // フォルダ削除時のトランスクリプションに対する通知
            this.NotifyTranscriptionTray(dictationList, NotifyType.Delete);
            Cursor.Current = backCursor;
            // The tray notification result is not checked, so a removal that got this far returns
            // SUCCESS whether or not a notice went out.
            return ResultCode.SUCCESS;
        }

        /// <summary>
        /// 新しいFolderを作成する。
        /// </summary>
        /// <param name="parentFolderRef">親のフォルダ情報</param>
        /// <param name="folderName">フォルダ名</param>
        /// <param name="folderPath">フォルダパス</param>
        /// <param name="afterOptionSetting">オプション設定後処理フラグ</param>
        /// <param name="commandSpec">コマンド仕様</param>
        /// <returns>作成結果</returns>
        internal ResultCode NewFolder(DSS.FolderLib.FolderReference parentFolderRef, string folderName, string folderPath, bool afterOptionSetting, out CommandSpecification commandSpec)
        {
            // コマンド仕様の設定
            // 基本操作を非同期で行う。
            commandSpec = new CommandSpecification(true, AsyncCommand.Unknown);

            // newFolderPath and newFolderType are filled by whichever of the two branches below
            // matches the parent's folder type.
            string newFolderPath = "";
            FolderType newFolderType = FolderType.Unknown;

            // Any null argument returns InvalidParameter_Null; an empty folderPath passes here
            // because only a virtual parent needs it.
            if (null == parentFolderRef || null == folderName || null == folderPath)
            {
                Logging.Error(CLASSNAME, "NewFolder", ResultCode.InvalidParameter_Null.ToString());
                return ResultCode.InvalidParameter_Null;
            }

            // An empty name is rejected; a name of only spaces is not checked here.
            if (folderName == string.Empty)
            {
                Logging.Error(CLASSNAME, "NewFolder", ResultCode.InvalidParameter.ToString());
                return ResultCode.InvalidParameter;
            }

            Logging.Info(CLASSNAME, "NewFolder", Logging.Args(Logging.Str(parentFolderRef.TargetPath), folderName, folderPath, afterOptionSetting));

            // 親の仮想フォルダの設定を取得
            if (this.IsVirtualFolder(parentFolderRef.FolderType))
            {
                // フォルダパスが空なら作成できない
                if (string.Empty == folderPath)
                {
                    Logging.Error(CLASSNAME, "NewFolder", ResultCode.InvalidParameter.ToString());
                    return ResultCode.InvalidParameter;
                }

                // カスタムフォルダを生成する場合
                newFolderPath = Path.Combine(folderPath, folderName);
                // Under a virtual parent the new folder is a custom folder at folderPath joined
                // with folderName, for example folderPath C:\Work and name Dict give C:\Work\Dict.
                newFolderType = FolderType.CustomFolder;

                //仮想フォルダから作成できない設定の場合
                if (!folderDesignFacade.IsEnableCustomFolder(parentFolderRef.FolderType))
                {
                    // The folder design configuration decides whether this virtual parent type
                    // allows custom folders; the path built above is simply dropped on this
                    // return.
                    Logging.Error(CLASSNAME, "NewFolder", ResultCode.InvalidParameter.ToString());
                    return ResultCode.InvalidParameter;
                }
            }
            else
            {
                // Under a real parent the parent's IDString is the base and folderPath is ignored,
                // for example parent C:\Work\Inbox and name Urgent give the sub folder
                // C:\Work\Inbox\Urgent.
                newFolderPath = Path.Combine(parentFolderRef.IDString, folderName);
                newFolderType = FolderType.SubFolder;

                //親フォルダからサブフォルダを作成できない設定の場合
                if (!folderDesignFacade.IsEnableSubFolder(parentFolderRef.FolderType))
                {
                    // The configuration must allow sub folders under this parent type, otherwise
                    // InvalidParameter is returned without touching the disk.
                    Logging.Error(CLASSNAME, "NewFolder", ResultCode.InvalidParameter.ToString());
                    return ResultCode.InvalidParameter;
                }
            }

            // フォルダ名、パスの重複チェック
            if (NameAndPathCheck.IsExsitsSubFolder(newFolderPath, GetFolders(), myOptionmanager))
            {
                // IsExsitsSubFolder compares the new path with the registered folders and the
                // option manager; a match returns Folder_Exist before any directory is created.
                Logging.Error(CLASSNAME, "NewFolder", ResultCode.Folder_Exist.ToString());
                return ResultCode.Folder_Exist;
            }

            // カスタムフォルダの場合は、作成しようとしているフォルダが
            // システムで監視しているフォルダ（後処理フォルダ）でないかをチェック
            if (FolderType.CustomFolder == newFolderType)
            {
                // For custom folders the chosen location itself is also checked against the
                // folders the system manages, and a match is reported as Folder_Exist as well.
                if (this.IsContainedInManagementFolder(folderPath))
                {
                    Logging.Error(CLASSNAME, "NewFolder", ResultCode.Folder_Exist.ToString());
                    return ResultCode.Folder_Exist;
                }
            }

            // The directory is created only when the access checker reports the path online; an
            // offline path is still registered below without a directory.
            // Directory.CreateDirectory does not fail for an existing directory, and any exception
            // returns FAILURE before registration.
            if (FolderAccessChecker.GetInstance().IsOnline(newFolderPath))
            {
                try
                {
                    Directory.CreateDirectory(newFolderPath);
                }
                catch (Exception e)
                {
                    Logging.Error(CLASSNAME, "NewFolder", string.Empty, e);
                    return ResultCode.FAILURE;
                }
            }

            // RegisterNewFolder receives the inverse of afterOptionSetting as its fifth argument,
            // and its result code is what this method returns.
            ResultCode rc = this.RegisterNewFolder(parentFolderRef, newFolderType, folderName, newFolderPath, !afterOptionSetting, true);
            if (ResultCode.SUCCESS == rc)
            {
                // On successful registration the access-check folders are refreshed, and
                // AddFolderNotice is sent only when afterOptionSetting is false.
                this.UpdateAccessCheckFolder();

                if (!afterOptionSetting)
                {
                    SyncNotify notify = new SyncNotify();
                    notify.AddFolderNotice();
                }

                //新規フォルダからトランスクリプション業務に対する通知
                FolderManageInfo info = this.folderDesignFacade.GetBaseFolder(newFolderPath, true);
                // The tray notice is sent only when the base folder information and its Folder
                // exist and uiEnabled is non-zero; any non-zero value counts as enabled.
                if (null != info && null != info.Folder && 0 != info.Folder.uiEnabled)
                {
                    // 新規フォルダを対象にする。
                    List<DictationReference> dictationList = null;
                    // Dictations under the new path are gathered and sent with NotifyType.Add;
                    // neither call changes rc, so a successful registration still returns SUCCESS.
                    this.GetDictationOfTranscriptionTray(newFolderPath, out dictationList);
                    this.NotifyTranscriptionTray(dictationList, NotifyType.Add);
                }
            }

            return rc;
        }

        /// <summary>
        /// 指定したフォルダ以下で、トランスクリプショントレイの対象となるディクテーションリストを返す
        /// </summary>
        /// <param name="folderPath">フォルダパス</param>
        /// <param name="dictationList">ディクテーションリスト</param>
        private ResultCode GetDictationOfTranscriptionTray(
            string folderPath,
            out List<DictationReference> dictationList)
        {
            // The out list is created before any check, so every early return hands back an empty,
            // non-null list that NotifyTranscriptionTray can take.
            dictationList = new List<DictationReference>();

            // A null or empty path returns InvalidParameter_Null; RemoveFolder and NewFolder
            // ignore this code and pass the empty list on.
            if (string.IsNullOrEmpty(folderPath))
            {
                // フォルダパスがnullか空文字なら、パラメータ不正
                return ResultCode.InvalidParameter_Null;
            }

            // Outside the transcription module the method returns SUCCESS with the empty list, so
            // callers in other modules never notify the tray.
            if (myModuleType != ModuleType.TranscriptionModule)
            {
                // トランスクリプションモジュールでなければ、処理しない
                return ResultCode.SUCCESS;
            }

            // 「トランスクリプション」のフォルダ情報を取得
            FolderReference targetFolderRef = null;
            // CreateFolderReference builds the reference for the folder selected by the fixed key
            // passed here; NotifyTranscriptionTray uses the same key, so both look at the same
            // folder.
            this.CreateFolderReference(out targetFolderRef, 118u);

            // A missing or disabled tray folder is treated as "no matching dictations" and returns
            // SUCCESS with the empty list rather than an error.
            if (null == targetFolderRef || false == targetFolderRef.Enabled.Enabled)
            {
                // 該当フォルダ情報がない、またはこのフォルダが無効なら、
                // 該当ファイルがないと判断し、処理を行わない
                return ResultCode.SUCCESS;
            }

            // The folder is looked up by the given path, and dictations are gathered from its
            // TargetPath only when IsTranscriptionTrayFolder accepts it.
            Folder folder = this.GetFolder(folderPath);
            if (this.IsTranscriptionTrayFolder(folder))
            {
                this.GetDictationInContainedUnderTargetFolder(folder.TargetPath, out dictationList);
            }

            // Once past the checks the result is SUCCESS whether or not any dictations were found.
            return ResultCode.SUCCESS;
        }

        /// <summary>
        /// トランスクリプショントレイへ通知する
        /// </summary>
        /// <param name="dictationList">ディクテーションリスト</param>
        /// <param name="type">通知種別</param>
        /// <returns></returns>
        private ResultCode NotifyTranscriptionTray(List<DictationReference> dictationList, NotifyType type)
        {
            // A null list returns InvalidParameter_Null; both callers in this class ignore the
            // returned code.
            if (null == dictationList)
            {
                // パラメータチェック
                // リストがnullなら、パラメータ不正
                return ResultCode.InvalidParameter_Null;
            }

            // An empty list returns at once, before the module check and before a folder reference
            // is built.
            if (0 == dictationList.Count)
            {
                // ドキュメントが0件なら、あとの処理は行わない
                return ResultCode.SUCCESS;
            }

            if (myModuleType != ModuleType.TranscriptionModule)
            {
                // トランスクリプションモジュールでなければ、処理しない
                return ResultCode.SUCCESS;
            }

            // トランスクリプションの定義を取得する
            FolderReference targetFolderRef = null;
            // The same fixed key as in GetDictationOfTranscriptionTray selects the tray folder
            // that becomes the event's target.
            this.CreateFolderReference(out targetFolderRef, 118u);

            // Here a missing or disabled tray folder yields Folder_NotPlace, unlike
            // GetDictationOfTranscriptionTray, which returns SUCCESS in the same case.
            if (null == targetFolderRef || false == targetFolderRef.Enabled.Enabled)
            {
                // 該当フォルダ情報がない、またはこのフォルダが無効なら、
                // 該当ファイルがないと判断し、処理を行わない
                return ResultCode.Folder_NotPlace;
            }

            // One event argument carries the tray folder as target and the whole dictation list;
            // documentList is set to an empty list rather than null, so three dictations produce a
            // single event with three entries and no documents.
            List<ItemStatusChangedEventArgs> eventList = new List<ItemStatusChangedEventArgs>();
            ItemStatusChangedEventArgs args = new ItemStatusChangedEventArgs();
            args.targetFolder = targetFolderRef;
            args.dictationList = dictationList;
            args.documentList = new List<DocumentReference>();
            eventList.Add(args);

            // NotifyInvoke dispatches the list with the given type, which the callers in this
            // class pass as Add or Delete.
            this.NotifyInvoke(type, eventList);
            return ResultCode.SUCCESS;
        }

        /// <summary>
        /// オプションからフォルダの変更されたというイベントを受け取った時の処理
        /// </summary>
        /// <param name="request">サブフォルダコマンド要求</param>
        /// <returns></returns>
        internal ResultCode SubFolderCommandFromOption(
            SubFolderCommandRequest request)
        {
            // A null request is rejected before the field is overwritten, so any earlier stored
            // request stays in place.
            if (null == request)
            {
                return ResultCode.InvalidParameter_Null;
            }

            // The request is copied into subFolderRequest rather than kept by reference, and the
            // copy replaces whatever the field held before.
            this.subFolderRequest = new SubFolderCommandRequest(request);

            // タイマー経由でイベント送信
            this.folderUpdateNotifyTimer.Enabled = true;

            // No event is raised here; enabling folderUpdateNotifyTimer defers it to the timer,
            // and the method returns SUCCESS as soon as the timer is enabled.
            return ResultCode.SUCCESS;
        }

        /// <summary>
        /// ディクテーションの編集。
        /// </summary>
        /// <param name="targetDictationRef">ディクテーション情報</param>
        /// <param name="fromEditJobData">処理区分</param>
        /// <param name="commandSpec">コマンド仕様</param>
        /// <returns>更新結果</returns>
        internal ResultCode EditDictation(DictationReference targetDictationRef, bool fromEditJobData, out CommandSpecification commandSpec)
        {
            // コマンド仕様の設定
            // 基本操作を非同期で行う。
            commandSpec = new CommandSpecification(true, AsyncCommand.Unknown);

            // IDString is required because it supplies both the folder path, through
            // Path.GetDirectoryName, and the key into the folder's WorkItems table.
            if (null == targetDictationRef || null == targetDictationRef.IDString)
            {
                Logging.Error(CLASSNAME, "EditDictation", ResultCode.InvalidParameter_Null.ToString());
                return ResultCode.InvalidParameter_Null;
            }


            Logging.Info(CLASSNAME, "EditDictation", Logging.Args(targetDictationRef.FileName));
            // These locals live outside the locks because the notice, restore and move steps after
            // the locks read them.
            Folder sourceFolder = null;
            WorkItemProperties sourceItem = null;
            DictationReference after = null;
            string targetFolderPath = string.Empty;
            ResultCode retValue = ResultCode.SUCCESS;
            DssHeaderResult headerRet = DssHeaderResult.Success;
            // resetDictationKind receives UpdateDictationInfo's changeAuthorID and moveForDevice
            // its moveOfFinished; either one being true triggers MoveDictationOnFinished after the
            // locks are released.
            bool resetDictationKind = false;
            bool moveForDevice = false;

            //Folder直下のディクテーションのリストを排他対象とする
            lock (this.PCFolderRootSync)
            {
                // Locks are taken in the order PCFolderRootSync, then the folder's workItemSync.
                // The parent folder comes from the ID's directory, for example C:\Work\Inbox\a.dss
                // gives C:\Work\Inbox.
                sourceFolder = this.GetFolder(Path.GetDirectoryName(targetDictationRef.IDString));
                if (null == sourceFolder)
                {
                    Logging.Error(CLASSNAME, "EditDictation", "Get source folder:" + Logging.Str(targetDictationRef.IDString));
                    return ResultCode.FAILURE;
                }

                // targetFolderPath is saved here for MoveDictationOnFinished, which runs after
                // both locks are released.
                targetFolderPath = sourceFolder.TargetPath;

                lock (sourceFolder.workItemSync)
                {
                    // A missing key and a stored null are both FAILURE; nothing has been changed
                    // yet, so the lock statements release and no restore is needed.
                    if (!sourceFolder.WorkItems.TryGetValue(targetDictationRef.IDString, out sourceItem) || null == sourceItem)
                    {
                        Logging.Error(CLASSNAME, "EditDictation", "Get item:" + Logging.Str(targetDictationRef.IDString));
                        retValue = ResultCode.FAILURE;
                        return retValue;
                    }

                    // after starts as a copy of the stored item and is passed as destItem, so
                    // UpdateDictationInfo copies the requested values from targetDictationRef into
                    // it and sourceItem stays as the pre-edit state.
                    after = new DictationReference(sourceItem);


                    // ヘッダチェックをしない
                    bool oldCheckValue = DssHeaderControl.EnableThrowException;
                    // Header exceptions are switched off for the update, and the previous setting
                    // is put back in the finally block below.
                    DssHeaderControl.EnableThrowException = false;

                    //ディレクトリの監視を中断する
                    sourceFolder.SuspendWatch();
                    // The try/finally makes sure the folder watch is resumed and the header
                    // exception setting restored even if the update throws.
                    try
                    {

                    // Operator precedence makes this (network folder and offline) or file missing.
                    // A local file that exists passes; a network folder that is offline fails even
                    // when File.Exists would succeed.
                    if (DSS.FolderLib.Folder.IsNetworkFolder(targetDictationRef.FolderPath) &&
                        !DSS.FolderLib.Folder.IsOnline(targetDictationRef.FolderPath, true) ||
                        !File.Exists(targetDictationRef.FilePath))
                    {
                        // No change is made on this path; retValue is not SUCCESS and headerRet
                        // stays Success, so the restore branch below keeps Folder_NotAccessible as
                        // the result.
                        retValue = ResultCode.Folder_NotAccessible;
                    }
                    else
                    {
                        // ManageFile更新
                        DSS.DictationXMLLib.DictationXML manageFile = new DSS.DictationXMLLib.DictationXML(targetDictationRef.IDString);
                        //ロックしてから取得
                        manageFile.Lock();
                        // The manage file is locked before it is loaded and unlocked in finally,
                        // so it stays locked for the load and the whole update.
                        try
                        {
                            // The manage file is loaded from disk first, so the update starts from
                            // its stored values.
                            manageFile.LoadFromManageFile();

                            // ここで「マネージファイル」情報と「ヘッダ」情報が更新される。
                            retValue = this.UpdateDictationInfo(targetDictationRef, after, manageFile, out moveForDevice, out resetDictationKind, fromEditJobData, out headerRet);
                        }
                        finally
                        {
                            manageFile.Unlock();
                        }
                        // DeviceFlush receives the original sourceItem and runs after the manage
                        // file is unlocked but while the folder watch is still suspended.
                        this.DeviceFlush(sourceItem);
                    }

                    }
                    finally
                    {
                        // The static header exception setting is restored first, then the folder
                        // watch is resumed.
                        DssHeaderControl.EnableThrowException = oldCheckValue;
                        sourceFolder.ResumeWatch();
                    }
                }
            }

            // Success needs both codes: UpdateDictationInfo can return SUCCESS while reporting a
            // header error such as ErrorProtect through headerRet.
            if (retValue == ResultCode.SUCCESS && headerRet == DssHeaderResult.Success && null != after && null != sourceFolder)  // ベースフォルダであればファイル変更に対して通知
            {
                // アイテムを変更
                sourceFolder.ChangeItem(after, Folder.EventType.Innner);

                // The folder now holds the edited item, and one ChangedItemNotice tells sync
                // listeners about it.
                SyncNotify notify = new SyncNotify();
                notify.ChangedItemNotice();
            }
            else  // ファイル変更に対して処理できない場合はファイル更新前の情報を戻す
            {
                // アイテムを変更
                sourceFolder.ChangeItem(sourceItem, Folder.EventType.Innner);

                // The folder gets sourceItem back, so the displayed item matches the unchanged
                // file, and a change notice is still sent.
                SyncNotify notify = new SyncNotify();
                notify.ChangedItemNotice();

                // Read-only and protect header errors become FileProtect_Protectecd and other
                // header errors Dictation_EditError; with Success the earlier retValue such as
                // Folder_NotAccessible or FAILURE stays, and NotifySyncCommandError then receives
                // it with sourceItem.
                switch (headerRet)
                {
                    case DssHeaderResult.Success:
                        break;
                    case DssHeaderResult.ErrorReadOnly:
                    case DssHeaderResult.ErrorProtect:
                        {
                            retValue = ResultCode.FileProtect_Protectecd;
                        } break;
                    default:
                        {
                            retValue = ResultCode.Dictation_EditError;
                        } break;
                }

                // 必要に応じてエラー表示を行う
                this.NotifySyncCommandError(retValue, sourceItem);
            }

            // This step runs whether or not the edit succeeded; UpdateDictationInfo clears both
            // flags when its first header write fails, but not on other error paths.
            if (resetDictationKind || moveForDevice)
            {
                // If the finished move does not succeed, the edited item after is applied to the
                // folder again, and a change notice follows in either case.
                if (ResultCode.SUCCESS != this.MoveDictationOnFinished(targetFolderPath, (WorkItemProperties)after, false) && null != sourceFolder && null != after)
                {
                    // アイテムを変更
                    sourceFolder.ChangeItem(after, Folder.EventType.Innner);
                }

                // 確認済み移動通知
                SyncNotify notify = new SyncNotify();
                notify.ChangedItemNotice();
            }

            // The edit result is returned; the result of the move above does not change it.
            return retValue;
        }

        /// <summary>
        /// ドキュメント情報を更新する
        /// </summary>
        /// <param name="targetItem"></param>
        /// <param name="destItem"></param>
        /// <param name="manageFile"></param>
        /// <param name="moveOfFinished"></param>
        /// <param name="changeAuthorID"></param>
        /// <param name="fromEditJobData"></param>
        /// <param name="retHeader"></param>
        /// <returns></returns>
        internal ResultCode UpdateDictationInfo(
            WorkItemProperties targetItem,
            WorkItemProperties destItem,
            DSS.DictationXMLLib.DictationXML manageFile,
            out bool moveOfFinished,
            out bool changeAuthorID,
            bool fromEditJobData,
            out DssHeaderResult retHeader)
        {
            // All out values are set before the null check, so an early return reports Success for
            // the header and false for both move flags.
            retHeader = DssHeaderResult.Success;

            moveOfFinished = false;
            changeAuthorID = false;

            if (null == targetItem ||
                null == destItem ||
                null == manageFile)
            {
                Logging.Error(CLASSNAME, "UpdateDictationInfo", ResultCode.InvalidParameter_Null.ToString());
                return ResultCode.InvalidParameter_Null;
            }

            // boHasHeader means a header control was obtained, boHeaderSuccess that the header was
            // read without error, boUpdateHeader that some header value was staged, and the
            // remaining flags tell SetUpdatedHeaderInfoToHeaderControl which fields changed.
            bool boHasHeader = false;
            bool boHeaderSuccess = false;
            bool boUpdateHeader = false;
            bool boLockStatusChanged = false;
            bool boLockPending = false;
            bool boPriorityLevelChanged = false;
            bool boProcessStatusChanged = false;

            // The history queue is created when it is null, so every Enqueue below can run without
            // a null check.
            if (null == destItem.EditHistory)
            {
                destItem.EditHistory = new Queue<EditJobHistory>();
            }

            // One timestamp is taken so every history entry from this edit carries the same edit
            // date.
            DateTime editDate = DateTime.Now;

            // The header control for destItem.FilePath is disposed when the block ends; a null
            // return is allowed and only turns off the header paths through boHasHeader.
            using (DssHeaderControl headerControl = DssHeaderControl.GetHeaderControl(destItem.FilePath, false))
            {
                boHasHeader = (null != headerControl);

                // headerInfo gathers the staged header values; LicenseID is copied only when a
                // header exists and later decides whether optional header fields may be written.
                DssHeaderInfo headerInfo = new DssHeaderInfo();
                
                if (boHasHeader && headerControl.HasHeader)
                {
                    headerInfo.LicenseID = headerControl.LicenseID;

                    // Only a header that exists and reports LastError Success counts as usable;
                    // otherwise the update methods get false and the changes go to the manage file
                    // only.
                    if (DssHeaderResult.Success == headerControl.LastError)
                    {
                        boHeaderSuccess = true;
                    }
                }

                // W行管理ファイルにもSetしてもらう
                // 中断状態変更
                if (destItem.IsLocked != targetItem.IsLocked)
                {
                    // The lock history entry carries no old or new value; the assignment on the
                    // next lines sets manageFile.EditHistory to the same queue object each time.
                    EditJobHistory lHistory = this.CreateJobHistory(editDate, EditJobHistory.HistoryKind.Normal, EditJobHistory.JobKind.LockItem, null, null);
                    destItem.EditHistory.Enqueue(lHistory);
                    manageFile.EditHistory = destItem.EditHistory;

                    // Unlocking (target false) is applied at once so that the writes below work on
                    // an unlocked item; a change to locked only sets boLockPending and is applied
                    // at the end, after the other writes succeeded.
                    if (false == targetItem.IsLocked)
                    {
                        destItem.IsLocked = targetItem.IsLocked;

                        // ヘッダがあれば、最新のフラグを取得し、
                        // 変更後のフラグを設定する必要がある
                        if (boHasHeader && headerControl.HasHeader)
                        {
                            // The header's current AttributeFlag is read into headerInfo so
                            // UpdateDictationLockStatus starts from the flags the file holds now.
                            headerInfo.AttributeFlag = headerControl.AttributeFlag;
                        }

                        this.UpdateDictationLockStatus(destItem, boHeaderSuccess, ref headerInfo, true, manageFile);
                        if (boHeaderSuccess)
                        {
                            boUpdateHeader = true;
                        }

                        // boLockStatusChanged is set only for an unlock at this point, and it also
                        // causes the read-only attribute to be lifted before the header write.
                        boLockStatusChanged = true;
                    }
                    else
                    {
                        // ロックへの変更は、他の情報を更新した後に行う
                        boLockPending = true;
                    }
                }

                // 優先度レベル変更
                if (destItem.PriorityLevel != targetItem.PriorityLevel)
                {
                    // The priority history entry records the old level, then the requested one,
                    // before destItem is changed.
                    EditJobHistory lHistory = this.CreateJobHistory(editDate, EditJobHistory.HistoryKind.Normal, EditJobHistory.JobKind.JobPcPriorityLevel, destItem.PriorityLevel, targetItem.PriorityLevel);
                    destItem.EditHistory.Enqueue(lHistory);
                    manageFile.EditHistory = destItem.EditHistory;

                    destItem.PriorityLevel = targetItem.PriorityLevel;

                    // ヘッダがあれば、最新の優先度レベル値を取得し、
                    // 変更後の値を設定する必要がある
                    if (boHasHeader && headerControl.HasHeader)
                    {
                        headerInfo.PriorityLevel = headerControl.PriorityLevel;
                    }

                    this.UpdateDictationPriorityLevel(destItem, boHeaderSuccess, ref headerInfo, true, manageFile);
                    if (boHeaderSuccess)
                    {
                        boUpdateHeader = true;
                    }
                    boPriorityLevelChanged = true;
                }

                // 作成者ID変更
                if (null == destItem.AuthorID || destItem.AuthorID.CompareTo(targetItem.AuthorID) != 0)
                {
                    // A null current AuthorID always counts as a change; a non-null current ID
                    // compared with a null requested ID also counts, since string.CompareTo(null)
                    // returns a positive value.
                    EditJobHistory lHistory = this.CreateJobHistory(editDate, EditJobHistory.HistoryKind.Normal, EditJobHistory.JobKind.JobPcAuthorID, destItem.AuthorID, targetItem.AuthorID);
                    destItem.EditHistory.Enqueue(lHistory);
                    manageFile.EditHistory = destItem.EditHistory;

                    destItem.AuthorID = targetItem.AuthorID;

                    // ヘッダがあれば、最新の作成者ID値を取得し、
                    // 変更後の値を設定する必要がある
                    if (boHasHeader && headerControl.HasHeader)
                    {
                        headerInfo.AuthorID = headerControl.AuthorID;
                    }

                    this.UpdateDictationAuthorID(destItem, boHeaderSuccess, ref headerInfo, true, manageFile);
                    if (boHeaderSuccess)
                    {
                        boUpdateHeader = true;
                    }
                    // changeAuthorID is set even when no header exists; EditDictation treats it as
                    // a reason to move the dictation afterwards.
                    changeAuthorID = true;
                }

                // 処理区分、処理状況変更
                if (destItem.DictationProcess != targetItem.DictationProcess ||
                    destItem.DictationStatus != targetItem.DictationStatus)
                {
                    // The history text joins process and status with a slash and spells
                    // VoiceRecognition as "Voice recognition", for example Transcription/Finished
                    // becomes "Transcription/Finished".
                    string destProcessStatus = "";
                    string updateProcessStatus = "";

                    if (destItem.DictationProcess == DictationProcess.VoiceRecognition)
                    {
                        destProcessStatus = "Voice recognition/" + destItem.DictationStatus;
                    }
                    else
                    {
                        destProcessStatus = destItem.DictationProcess + "/" + destItem.DictationStatus;
                    }

                    if (targetItem.DictationProcess == DictationProcess.VoiceRecognition)
                    {
                        updateProcessStatus = "Voice recognition/" + targetItem.DictationStatus;
                    }
                    else
                    {
                        updateProcessStatus = targetItem.DictationProcess + "/" + targetItem.DictationStatus;
                    }

                    // Only the history entry is written here; the values themselves are applied
                    // after the rebuild marker step below.
                    EditJobHistory lHistory = this.CreateJobHistory(editDate, EditJobHistory.HistoryKind.Normal, EditJobHistory.JobKind.JobPcProcessStatus, destProcessStatus, updateProcessStatus);
                    destItem.EditHistory.Enqueue(lHistory);
                    manageFile.EditHistory = destItem.EditHistory;
                }

                //Callback時の原資料の再構築を抑制する。
                if (destItem.DictationProcess != targetItem.DictationProcess ||
                    targetItem.DictationProcess != DictationProcess.Empty)
                {
                    //管理ファイルの再作成は不要とする
                    if (manageFile.RebuildManagefile == 1)
                    {
                        // The rebuild marker is changed from 1 to 9 in both the manage file and
                        // destItem when the process changes or the requested process is not Empty;
                        // any other marker value is left as it is.
                        manageFile.RebuildManagefile = 9;
                    }

                    if (destItem.RebuildManagefile == 1)
                    {
                        destItem.RebuildManagefile = 9;
                    }
                }

                if (destItem.DictationProcess != targetItem.DictationProcess ||
                    destItem.DictationStatus != targetItem.DictationStatus)
                {
                    // Process and status are copied together even if only one of them differs, so
                    // the header gets both words as a pair.
                    destItem.DictationProcess = targetItem.DictationProcess;
                    destItem.DictationStatus = targetItem.DictationStatus;

                    // ヘッダがあれば、最新処理区分／処理状況類情報を取得し、
                    // 変更後の値を設定する必要がある
                    if (boHasHeader && headerControl.HasHeader)
                    {
                        // The header's current process and status words are read so
                        // UpdateDictationProcessStatus starts from the values in the file.
                        headerInfo.ProcessWord = headerControl.ProcessWord;
                        headerInfo.StatusWord = headerControl.StatusWord;
                    }

                    this.UpdateDictationProcessStatus(destItem, boHeaderSuccess, ref headerInfo, true, manageFile);
                    if (boHeaderSuccess)
                    {
                        boUpdateHeader = true;
                    }
                    // boProcessStatusChanged drives the progress dates below and the
                    // SetVoiceFolderItem call at the end.
                    boProcessStatusChanged = true;
                }

                // 処理状況が「確認済み」の場合、処理区分によって
                // 各種進捗情報更新を行う
                if (boProcessStatusChanged &&
                    destItem.DictationStatus == DictationStatus.Finished)
                {
                    DateTime updateDate = DateTime.Now;

                    // The progress dates are filled only when the status became Finished in this
                    // edit. For Empty, an unset CreatedDate sets both created and completed dates;
                    // otherwise only an unset CompletedDate is filled.
                    if (destItem.DictationProcess == DictationProcess.Empty)
                    {
                        // 処理状況が「Empty」であれば、
                        // 各種情報は「日付に値が入っていない場合」のみ
                        // 更新を行う
                        if (destItem.CreatedDate == DateTime.MinValue)
                        {
                            destItem.CreatedDate = updateDate;
                            destItem.CompletedDate = updateDate;
                            manageFile.CreatedDate = updateDate;
                            manageFile.CompletedDate = updateDate;
                        }
                        else if (destItem.CompletedDate == DateTime.MinValue)
                        {
                            destItem.CompletedDate = updateDate;
                            manageFile.CompletedDate = updateDate;
                        }
                    }
                    else if (destItem.DictationProcess == DictationProcess.Transcription ||
                        destItem.DictationProcess == DictationProcess.VoiceRecognition)
                    {
                        // 処理状況が「トランスクリプション」もしくは
                        // 「V認証」であれば、
                        // 各種情報は「値が入っていない場合」のみ
                        // 更新を行う。
                        
                        // トランスクリプション開始日時の更新
                        if (DateTime.MinValue == destItem.TranscriptionStartedDate)
                        {
                            // Transcription and voice recognition dates are written only while
                            // unset, so editing an item that is already finished keeps its first
                            // start date.
                            destItem.TranscriptionStartedDate = updateDate;
                            manageFile.TranscriptionStartedDate = updateDate;
                        }

                        // トランスクリプション完了日時の更新
                        if (DateTime.MinValue == destItem.TranscriptionCompletedDate)
                        {
                            // The completion date is only filled while unset, and the typist is
                            // only set inside this branch, so an item already completed keeps its
                            // earlier typist.
                            destItem.TranscriptionCompletedDate = updateDate;
                            manageFile.TranscriptionCompletedDate = updateDate;

                            // タイピストIDが未設定であれば、現在のユーザ情報を設定する
                            if (string.IsNullOrEmpty(destItem.TypistID))
                            {
                                // ユーザ名とマシン名からユーザ情報を取得
                                UserInfo userInfo = new UserInfo(AppEnvironment.GetMachineName(), AppEnvironment.GetUserName());
                                // An empty TypistID is filled from the current machine and user,
                                // and the same values go to destItem and the manage file.
                                destItem.Transcriptionist = userInfo;
                                destItem.TypistID = userInfo.UserName;
                                manageFile.Transcriptionist = userInfo;
                                manageFile.TypistID = userInfo.UserName;
                            }
                        }
                    }
                }

                // 処理状況と区分が「転送済み」「確認済み」ならば、確認済み移動を行うために
                // trueを返す
                if (destItem.DictationStatus == DictationStatus.Finished &&
                    destItem.DictationProcess == DictationProcess.Transcription)
                {
                    // The flag depends on the resulting state, not on this edit: an item already
                    // Finished with Transcription that is edited only in another field still sets
                    // it.
                    moveOfFinished = true;
                }

                // 取得出来た場合のみ
                if (boHasHeader && boHeaderSuccess && boUpdateHeader != false)
                {
                    // 関連づけられたファイルが読み取り専用の場合があるため
                    // ファイルを一時的に読み取り専用を解除し、
                    // ファイル更新処理を行い、元の読み取り専用の状態に
                    // 戻すようにする
                    bool isReadOnly = false;           // 読み取り専用フラグ
                    // The attributes are read before the write so they can be restored; read-only
                    // is only lifted here when the lock status changed, which at this point means
                    // an unlock.
                    FileAttributes attribute = File.GetAttributes(destItem.FilePath);

                    if (boLockStatusChanged)
                    {
                        if ((attribute & FileAttributes.ReadOnly) != 0)
                        {
                            // 読み取り専用を一時的に解除する
                            FileAttributes newAttribute = attribute & ~FileAttributes.ReadOnly;

                            File.SetAttributes(destItem.FilePath, newAttribute);
                            isReadOnly = true;
                        }
                    }

                    // ヘッダ更新
                    retHeader = this.SetUpdatedHeaderInfoToHeaderControl(
                        headerControl,
                        headerInfo,
                        boLockStatusChanged,
                        boPriorityLevelChanged,
                        changeAuthorID,
                        boProcessStatusChanged);

                    // The original attributes, including read-only, are put back after the header
                    // write.
                    if (isReadOnly)
                    {
                        // 読み取り専用前の属性値を戻す
                        File.SetAttributes(destItem.FilePath, attribute);
                    }

                    if (DssHeaderResult.Success != retHeader)
                    {
                        // A failed header write clears both move flags, so EditDictation skips the
                        // move, and the manage file is not saved on this path.
                        moveOfFinished = false;
                        changeAuthorID = false;
                    }
                    else
                    {
                        // マネージファイルのみ更新

                        // ここで、コンストラクタの直後にValidateDictationXMLを実行しておりValiadeError、
                        // ValidateWarningがManageFileに設定されていない状態になっている。Save直前に
                        // 再度ValidateDictationXMLを実行してValidateエラーの整合を取っている。
                        manageFile.ValidateDictationXML("UpdateDictationInfo -1");
                        // The manage file is validated again before saving so its validation error
                        // and warning state matches the values written into it.
                        manageFile.Save(destItem);
                    }
                }
                else if (!boLockStatusChanged && destItem.IsLocked)
                {
                    // ロック状態ファイルに対して編集し、かつロック状態の変更が行われていない場合
                    // 編集不可エラー返却
                    retHeader = DssHeaderResult.ErrorProtect;
                }
                else
                {
                    // 管理ファイルの更新のみ

                    // ここで、コンストラクタの直後にValidateDictationXMLを実行しておりValiadeError、
                    // ValidateWarningがManageFileに設定されていない状態になっている。Save直前に
                    // 再度ValidateDictationXMLを実行してValidateエラーの整合を取っている。
                    manageFile.ValidateDictationXML("UpdateDictationInfo -2");
                    // This save is reached when no header write was staged and the item is
                    // unlocked or its lock status changed; a locked item without a lock change
                    // gets ErrorProtect instead, which also skips the optional block below.
                    manageFile.Save(destItem);
                }

                // 対象ファイルが読み取り専用の状態では、オプション情報の更新は行えない
                if (retHeader == DssHeaderResult.Success)
                {
                    // Optional values are processed only after the main header succeeded;
                    // boHeaderSuccess is recomputed here, and optional header writes need a
                    // present header whose LicenseID is Normal.
                    DssOptionalInfo optionalInfo = new DssOptionalInfo();
                    boHeaderSuccess = false;
                    boUpdateHeader = false;

                    // ライセンスIDが「1」（通常タイプ）であれば、ヘッダを更新する
                    if (boHasHeader && 
                        DssLicenseID.Normal == headerInfo.LicenseID &&
                        headerControl.HasHeader)
                    {
                        boHeaderSuccess = true;
                    }

                    // 優先ステータス変更
                    bool optionPriorityStatusChanged = (destItem.PriorityStatus != targetItem.PriorityStatus);
                    // The priority status history records old then new, and destItem is updated
                    // before the header value is staged.
                    if (optionPriorityStatusChanged)
                    {
                        EditJobHistory lHistory = this.CreateJobHistory(editDate, EditJobHistory.HistoryKind.Normal, EditJobHistory.JobKind.JobPriorityStatus, destItem.PriorityStatus, targetItem.PriorityStatus);
                        destItem.EditHistory.Enqueue(lHistory);
                        manageFile.EditHistory = destItem.EditHistory;
                        destItem.PriorityStatus = targetItem.PriorityStatus;

                        // ヘッダがあれば、最新の優先ステータス値を取得し、
                        // 変更後の値を設定する必要がある
                        if (boHasHeader && headerControl.HasHeader)
                        {
                            optionalInfo.PriorityStatus = headerControl.PriorityStatus;
                        }

                        this.UpdateDictationPriorityStatus(destItem, boHeaderSuccess, ref optionalInfo, true, manageFile);
                        if (boHeaderSuccess)
                        {
                            boUpdateHeader = true;
                        }
                    }

                    // ワークタイプ変更
                    bool workTypeIDChanged = (destItem.WorkTypeID.CompareTo(targetItem.WorkTypeID) != 0);
                    // workTypeIDChanged also changes how option items are recorded below: every
                    // slot is then reported with the true flag instead of only the changed ones.
                    if (workTypeIDChanged)
                    {
                        EditJobHistory lHistory = this.CreateJobHistory(editDate, EditJobHistory.HistoryKind.Normal, EditJobHistory.JobKind.JobWorktype, destItem.WorkTypeID, targetItem.WorkTypeID);
                        destItem.EditHistory.Enqueue(lHistory);
                        manageFile.EditHistory = destItem.EditHistory;

                        destItem.WorkTypeID = targetItem.WorkTypeID;

                        // ヘッダがあれば、最新のワークタイプ値を取得し、
                        // 変更後の値を設定する必要がある
                        if (boHasHeader && headerControl.HasHeader)
                        {
                            optionalInfo.WorkTypeID = headerControl.WorkTypeID;
                        }

                        this.UpdateDictationWorkTypeID(destItem, boHeaderSuccess, ref optionalInfo, true, manageFile);
                        if (boHeaderSuccess)
                        {
                            boUpdateHeader = true;
                        }
                    }

                    // 区分情報変更
                    bool optionItemChanged = FileOperationUtilities.IsOptionItemChanged(destItem.OptionItemData, targetItem.OptionItemData);

                    if (optionItemChanged)
                    {
                        try
                        {
                            // 区分情報を格納する配列
                            DssOptionItem[] beforeOprionItem = new DssOptionItem[CONNECT_PROMPT];
                            DssOptionItem[] alterOprionItem = new DssOptionItem[CONNECT_PROMPT];

                            // Queueの中身をコピー
                            if (null != destItem.OptionItemData)
                            {
                                // Both arrays have CONNECT_PROMPT slots; slots the queues do not
                                // fill keep their default values, and a copy that does not fit
                                // throws into the catch below.
                                destItem.OptionItemData.CopyTo(beforeOprionItem, 0);
                            }

                            // Queueの中身をコピー
                            if (null != targetItem.OptionItemData)
                            {
                                targetItem.OptionItemData.CopyTo(alterOprionItem, 0);
                            }

                            // Each slot whose Id differs gets a history entry numbered from 1 in
                            // AdditionalValue, so index 2 gives "3"; when the work type changed,
                            // every slot is passed to UpdateLastInputOptionItem with true.
                            for (int i = 0; i < beforeOprionItem.Length; i++)
                            {
                                if (!string.IsNullOrEmpty(beforeOprionItem[i].Id)
                                    || !string.IsNullOrEmpty(alterOprionItem[i].Id))
                                {
                                    // 区分に変更があったかを判定
                                    if (beforeOprionItem[i].Id != alterOprionItem[i].Id)
                                    {
                                        // ワークタイプが変わった場合は、後でまとめて更新する
                                        if (!workTypeIDChanged)
                                        {
                                            this.UpdateLastInputOptionItem(targetItem.WorkTypeID, alterOprionItem[i].Name, alterOprionItem[i].Id, false, fromEditJobData);
                                        }
                                        EditJobHistory lHistory = this.CreateJobHistory(editDate, EditJobHistory.HistoryKind.Normal, EditJobHistory.JobKind.JobWorktypeItem, beforeOprionItem[i], alterOprionItem[i]);
                                        lHistory.AdditionalValue = string.Format("{0}", i + 1);
                                        destItem.EditHistory.Enqueue(lHistory);
                                        manageFile.EditHistory = destItem.EditHistory;
                                    }
                                }
                                if (workTypeIDChanged)
                                {
                                    this.UpdateLastInputOptionItem(targetItem.WorkTypeID, alterOprionItem[i].Name, alterOprionItem[i].Id, true, fromEditJobData);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // A failure while comparing slots is only logged; destItem's option
                            // items are still replaced and the header is still staged.
                            Logging.Error(CLASSNAME, "UpdateDictationInfo", e.ToString());
                        }

                        if (null != targetItem.OptionItemData)
                        {
                            // A new queue is built from the requested items, so destItem does not
                            // share the caller's queue; a null request clears the items.
                            destItem.OptionItemData = new Queue<DssOptionItem>(targetItem.OptionItemData);
                        }
                        else
                        {
                            destItem.OptionItemData = null;
                        }


                        // ヘッダがあれば、最新区分情報を取得し、
                        // 変更後の値を設定する必要がある
                        if (boHasHeader && headerControl.HasHeader)
                        {
                            // The header's current option items are read so
                            // UpdateDictationOptionItem starts from the values in the file.
                            optionalInfo.OptionItems = headerControl.OptionItems;
                        }

                        this.UpdateDictationOptionItem(destItem, boHeaderSuccess, ref optionalInfo, true, manageFile);
                        if (boHeaderSuccess)
                        {
                            boUpdateHeader = true;
                        }
                    }

                    // Notes変更
                    bool notesChanged = (destItem.Notes.CompareTo(targetItem.Notes) != 0);
                    // The notes history entry carries no old or new value, only the change itself
                    // and its time.
                    if (notesChanged)
                    {
                        EditJobHistory lHistory = this.CreateJobHistory(editDate, EditJobHistory.HistoryKind.Normal, EditJobHistory.JobKind.JobNote, null, null);
                        destItem.EditHistory.Enqueue(lHistory);
                        manageFile.EditHistory = destItem.EditHistory;

                        destItem.Notes = targetItem.Notes;

                        // ヘッダがあれば、最新のNotes値を取得し、
                        // 変更後の値を設定する必要がある
                        if (boHasHeader && headerControl.HasHeader)
                        {
                            optionalInfo.Notes = headerControl.Notes;
                        }

                        this.UpdateDictationNotes(destItem, boHeaderSuccess, ref optionalInfo, true, manageFile);
                        if (boHeaderSuccess)
                        {
                            boUpdateHeader = true;
                        }
                    }

                    // 取得出来た場合のみ
                    // 情報変更も行えない場合は無視する
                    if (boHasHeader && boHeaderSuccess && boUpdateHeader != false)
                    {
                        // ヘッダ更新
                        retHeader = this.SetUpdatedOptionalHeaderInfoToHeaderControl(
                            headerControl, 
                            optionalInfo,
                            optionPriorityStatusChanged,
                            workTypeIDChanged,
                            optionItemChanged,
                            notesChanged);

                        // A failed optional header write leaves the manage file unsaved and
                        // retHeader not Success, which also blocks the pending lock below.
                        if (DssHeaderResult.Success == retHeader)
                        {
                            // マネージファイルのみ更新
                            // ここで、コンストラクタの直後にValidateDictationXMLを実行しておりValiadeError、
                            // ValidateWarningがManageFileに設定されていない状態になっている。Save直前に
                            // 再度ValidateDictationXMLを実行してValidateエラーの整合を取っている。
                            manageFile.ValidateDictationXML("UpdateDictationInfo -3");
                            manageFile.Save(destItem);
                        }
                    }
                    else
                    {
                        // 管理ファイルの更新のみ
                        // ここで、コンストラクタの直後にValidateDictationXMLを実行しておりValiadeError、
                        // ValidateWarningがManageFileに設定されていない状態になっている。Save直前に
                        // 再度ValidateDictationXMLを実行してValidateエラーの整合を取っている。
                        manageFile.ValidateDictationXML("UpdateDictationInfo -4");
                        // Without a usable Normal-license header, only the manage file receives
                        // the optional changes; SyncHeaderToInstructionComment then runs on every
                        // path of this block.
                        manageFile.Save(destItem);
                    }
                    //ディクテーション情報の表示に反映するのに必要
                    SyncHeaderToInstructionComment(destItem);
                }

                // 中断状態変更
                if (boLockPending && retHeader == DssHeaderResult.Success)
                {
                    // The pending lock is applied only if every earlier write returned Success, so
                    // a failed edit never ends with a newly locked item.
                    destItem.IsLocked = targetItem.IsLocked;

                    // ヘッダがあれば、最新の中断状態値を取得し、
                    // 変更後の値を設定する必要がある
                    if (boHasHeader && headerControl.HasHeader)
                    {
                        headerInfo.AttributeFlag = headerControl.AttributeFlag;
                    }

                    this.UpdateDictationLockStatus(destItem, boHeaderSuccess, ref headerInfo, true, manageFile);

                    if (boHeaderSuccess)
                    {
                        boUpdateHeader = true;
                    }

                    boLockStatusChanged = true;

                    // 取得出来た場合
                    if (boHasHeader && boHeaderSuccess && boUpdateHeader != false)
                    {
                        bool isReadOnly = false;           // 読み取り専用フラグ
                        // Here read-only is lifted whenever it is set, unlike the first write,
                        // which lifted it only for a lock status change.
                        FileAttributes attribute = File.GetAttributes(destItem.FilePath);

                        // ファイル更新処理を行う読み取り専用を解除する
                        if ((attribute & FileAttributes.ReadOnly) != 0)
                        {
                            // 読み取り専用を一時的に解除する
                            FileAttributes newAttribute = attribute & ~FileAttributes.ReadOnly;

                            File.SetAttributes(destItem.FilePath, newAttribute);
                            isReadOnly = true;
                        }

                        // All change flags of this call are passed again, so fields written in the
                        // first header write are sent once more along with the lock flag.
                        retHeader = this.SetUpdatedHeaderInfoToHeaderControl(
                            headerControl, 
                            headerInfo, 
                            boLockStatusChanged, 
                            boPriorityLevelChanged, 
                            changeAuthorID, 
                            boProcessStatusChanged);

                        if (DssHeaderResult.Success == retHeader)
                        {
                            // マネージファイルのみ更新
                            // ここで、コンストラクタの直後にValidateDictationXMLを実行しておりValiadeError、
                            // ValidateWarningがManageFileに設定されていない状態になっている。Save直前に
                            // 再度ValidateDictationXMLを実行してValidateエラーの整合を取っている。
                            manageFile.ValidateDictationXML("UpdateDictationInfo -5");
                            // The manage file is saved only when the lock header write succeeded,
                            // and the read-only attribute is restored afterwards either way.
                            manageFile.Save(destItem);
                        }

                        if (isReadOnly)
                        {
                            // 読み取り専用前の属性値を戻す
                            File.SetAttributes(destItem.FilePath, attribute);
                        }
                    }
                    else
                    {
                        // 管理ファイルの更新のみ
                        // ここで、コンストラクタの直後にValidateDictationXMLを実行しておりValiadeError、
                        // ValidateWarningがManageFileに設定されていない状態になっている。Save直前に
                        // 再度ValidateDictationXMLを実行してValidateエラーの整合を取っている。
                        manageFile.ValidateDictationXML("UpdateDictationInfo -6");
                        manageFile.Save(destItem);
                    }

                }
            }
        
            // SetVoiceFolderItem runs only when process or status changed and the processor is R4
            // compatible; it runs whatever retHeader ended as.
            if (boProcessStatusChanged)
            {
                if (this.IsR4Compatible)
                {
                    SetVoiceFolderItem(destItem);
                }
            }

            // 処理状況と処理区分が「転送済み」と「確認済み」ならば、原資料を確認済みに移動させる。
            if (moveOfFinished)
            {
                // 確認済みに移動したファイルが編集された場合、
                // ルーティングされるように対処する
                WorkItemProperties item = new WorkItemProperties(destItem);
                // The routing move works on a copy of destItem; only Folder_AccessError is passed
                // back, and any other result still leads to SUCCESS.
                ResultCode rc = this.MoveLinkDocumentForRouting(ref item, "");
                if (rc == ResultCode.Folder_AccessError)
                {
                    return ResultCode.Folder_AccessError;
                }

                destItem = new DictationReference(item);
            }

            // SUCCESS is returned even when retHeader holds an error; callers must check retHeader
            // to see whether the header and manage file were written.
            return ResultCode.SUCCESS;
        }

        /// <summary>
        /// Builds one history entry with the given date, category and kind; the editor comes from
        /// Environment.MachineName and Environment.UserName, and the values are stored as objects,
        /// null for lock and notes entries.
        /// </summary>
        internal EditJobHistory CreateJobHistory(DateTime editDate, EditJobHistory.HistoryKind historyKind, EditJobHistory.JobKind jobKind, object origValue, object afterValue)
        {
            EditJobHistory lJobHistory = new EditJobHistory();
            lJobHistory.Editor = new UserInfo(Environment.MachineName, Environment.UserName);
            lJobHistory.EditDate = editDate;
            lJobHistory.Category = historyKind;
            lJobHistory.Kind = jobKind;
            lJobHistory.OriginalValue = origValue;
            lJobHistory.AfterValue = afterValue;

            return lJobHistory;
        }
        #endregion Internal Methods
    }
}

/*
 * Ends an editing session on a dictation and moves transcriptions whose typing is finished into a
 * finished folder. EndEditDictation checks its inputs and resolves the save folder. Under a lock
 * on PCFolderRootSync, with file watching paused, it copies or updates the item's file set and
 * management header and appends edit history. After watching resumes it updates the folders' item
 * lists, then may back up, encrypt and auto-send the result. UpdateHeaderEditInfo rewrites the
 * process and status words in the file header. The three move entry points each pick a source and
 * a finished folder and pass each item to MoveDictationOnStatusFinished under the same lock. That
 * method rejects any item that is not Transcription/Finished or whose typist is not the current
 * user.
 */
using System;
using System.Collections.Generic;
using DSS.FolderLib;

namespace DSS.FileOperationLib
{
    /// <summary>
    /// ファイル操作を行うクラス
    /// </summary>
    internal partial class FileOperationProcessor
    {
        /// <summary>
        /// 入力終了時に呼び出す必要がある
        /// 指定フォルダへのデータ操作系の終了処理をする
        /// </summary>
        /// <param name="targetDictationRef">処理対象のDictation情報</param>
        /// <param name="status">Dictationの完了状態</param>
        /// <param name="saveFolderRef">編集データを戻すフォルダ</param>
        /// <param name="saveFileName">編集データのファイル名</param>
        /// <param name="newDictation">新規作成したDictation</param>
        /// <param name="originalStatus">編集前のDictationのステータス</param>
        /// <param name="autoSend">自動送信を行うか</param>
        /// <returns>ファイル登録結果通知(0:成功、0以外は失敗</returns>
        internal ResultCode EndEditDictation(DSS.DictationLib.DictationReference targetDictationRef, DictationStatus status, DSS.FolderLib.FolderReference saveFolderRef, string saveFileName, bool newDictation, DictationStatus originalStatus, bool autoSend)
        {
            // 引数チェック
            if(null == targetDictationRef || null == targetDictationRef.FolderPath || null == targetDictationRef.FilePath)
            {
                // A null reference, folder path or file path stops the call before any folder or
                // file is touched.
                Log.Logging.Error(CLASSNAME, "EndEditDictation", ResultCode.ErrorArgumentIsNull.ToString());
                return ResultCode.ErrorArgumentIsNull;
            }
            // Only the three end states are accepted; any other status returns
            // ErrorArgumentInvalid before the folder is resolved.
            if(status != DictationStatus.Finished && status != DictationStatus.Aborted && status != DictationStatus.Standby)
            {
                Log.Logging.Error(CLASSNAME, "EndEditDictation", ResultCode.ErrorArgumentInvalid.ToString());
                return ResultCode.ErrorArgumentInvalid;
            }
            if(null == saveFolderRef)
            {
                //saveFolderRefはワークフロー指定のフォルダが入っているので
                //nullの場合は録音トレイかWFのみとなる
                if(0 == string.Compare(targetDictationRef.FolderPath, GetFolderPathFromType(FolderType.RecordingTray), true))
                {
                    // With no save folder given, only a dictation already in the recording tray
                    // gets a folder: the recording tray itself. The path is compared
                    // case-insensitively. Any other location leaves saveFolderRef null and is
                    // rejected below.
                    CreateFolderReference(out saveFolderRef, ConvertFolderTypes(FolderType.RecordingTray));
                }
            }
            else
            {
                // A supplied reference that has a TargetPath is replaced by one built from that
                // path's PathIs, so every later step uses the rebuilt reference rather than the
                // caller's object.
                if(null != saveFolderRef.TargetPath)
                {
                    FolderReference fr = null;
                    CreateFolderReference(out fr, saveFolderRef.TargetPath.PathIs);
                    saveFolderRef = fr;
                }
            }

            // Catches both unresolved cases above: no folder given outside the recording tray, or
            // CreateFolderReference producing null.
            if(null == saveFolderRef)
            {
                Log.Logging.Error(CLASSNAME, "EndEditDictation", ResultCode.ErrorArgumentIsNull.ToString());
                return ResultCode.ErrorArgumentIsNull;
            }
            // 仮想フォルダは対応しません
            if(IsVirtualFolder(saveFolderRef.FolderType))
            {
                // Virtual folders are refused here, before any history is built or any file is
                // touched.
                Log.Logging.Error(CLASSNAME, "EndEditDictation", "Virtual Folder");
                return ResultCode.ErrorArgumentInvalid;                
            }

            // The dictation must have an ID and its file must still exist on disk. Otherwise the
            // dedicated not-found code is returned.
            if(null == targetDictationRef.IDString || System.IO.File.Exists(targetDictationRef.FilePath) == false)
            {
                Log.Logging.Error(CLASSNAME, "EndEditDictation", ResultCode.ErrorDictationNotFoundEndEditDictation.ToString());
                return ResultCode.ErrorDictationNotFoundEndEditDictation;
            }
            // 保存先のフォルダが保存された時点でもサ無効になっているなら
            // (無効になっている場合は管理対象外となるので元に戻しておく)
            if(saveFolderRef != null && saveFolderRef.Enabled != null && saveFolderRef.Enabled.Enabled == false)
            {
                // A disabled destination is switched back on and its attributes are saved at once,
                // so the folder stays managed when the item is written into it.
                saveFolderRef.Enabled.Enabled = true;
                UpdateFolderAttributes(saveFolderRef); //フォルダ属性の保存
            }

            // ------------------------------------
            // 編集インフォメーションの完成
            // ------------------------------------

            // 移動先のフォルダ
            DSS.FolderLib.Folder destFolder = null;
            // 移動元のフォルダ
            DSS.FolderLib.Folder srcFolder = null;
            DSS.DictationLib.WorkItemProperties newItem = null;
            DSS.DictationXMLLib.DictationXML manageHeader = null;

            // History entry for this session, stamped with the end-of-edit time. It is queued
            // after any earlier history further down.
            EditJobHistory newHist = new EditJobHistory();
            newHist.Editor = new UserInfo(System.Environment.MachineName, System.Environment.UserName);
            newHist.Category = EditJobHistory.HistoryKind.EditingHistory;
            newHist.EditDate = System.DateTime.Now;    // 編集日時の設定(編集終了日時)

            if(newDictation)
            {
                // New dictation: Finished gives NewAndEnd, while Standby or Aborted gives
                // NewAndClose.
                newHist.Kind = (status == DictationStatus.Finished) ? EditJobHistory.JobKind.NewAndEnd : EditJobHistory.JobKind.NewAndClose;
            }
            else
            {
                // Existing dictation: Finished gives EditAndEnd, and the other two statuses give
                // EditAndClose.
                newHist.Kind = (status == DictationStatus.Finished) ? EditJobHistory.JobKind.EditAndEnd : EditJobHistory.JobKind.EditAndClose;
            }

            // ファイル名に対する処理
            // 新規作成でもない　かつ　編集終了(Finish)ではない場合は
            // オリジナルのファイル名を保持するように求める
            if((status != DictationStatus.Standby && status != DictationStatus.Finished) || string.IsNullOrEmpty(saveFileName))
            {
                // An Aborted session keeps the original name even when a new one was passed. For
                // example, Aborted with saveFileName "rec2" still saves as
                // targetDictationRef.FileName. An empty name is also replaced by the original.
                saveFileName = targetDictationRef.FileName;
            }

            // Every step from here to the end of the folder work runs under this lock, the same
            // one the move methods below take. A return inside it releases it.
            lock(PCFolderRootSync)
            {
                // 保存先のフォルダを取得
                destFolder = GetFolder(saveFolderRef.IDString);
                // The destination is looked up by the ID of the resolved reference. A miss returns
                // Undefined before any watching is paused.
                if(null == destFolder)
                {
                    Log.Logging.Error(CLASSNAME, "EndEditDictation", "Get dest folder:" + Log.Logging.Str((saveFolderRef.TargetPath)));
                    return ResultCode.Undefined;
                }

                // Writes go to the folder's target path when it is online, otherwise to the path
                // returned by GetOfflinePath.
                string savePath = destFolder.TargetPath;
                if(DSS.FolderLib.Folder.IsOnline(savePath) == false)
                {
                    savePath = GetOfflinePath(destFolder);
                }

                // No offline path either means nowhere to write, so ErrorOfflineFolder is
                // returned.
                if(null == savePath)
                {
                    Log.Logging.Error(CLASSNAME, "EndEditDictation", ResultCode.ErrorOfflineFolder.ToString());
                    return ResultCode.ErrorOfflineFolder;
                }

                // Full destination file name, used for the reservation file, error logs and the
                // management header.
                string savePathFileName = Path2.Combine(savePath, saveFileName);
                string folderPathSrc = targetDictationRef.FolderPath;
                // 移動先フォルダと移動元フォルダが異なる場合
                bool moveFlag = (folderPathSrc.ToUpper().CompareTo(savePath.ToUpper()) != 0);

                // Ver.1.0.2 'PCの増設・移行直後コピー不能になっていたのを修正
                // 移動先がデバイスフォルダ場合にデバイスフォルダのオフライン状態に影響されずネットワークフォルダ判定できる
                bool deviceFolderFlag = IsDeviceFolder(savePath); // デバイスフォルダじゃないかを判定 

                // The source folder is looked up even when nothing moves and may then be null. It
                // is required only when moveFlag is set, for example "C:\A" against "C:\B";
                // "c:\work" against "C:\WORK" is not a move.
                srcFolder = GetFolderFromPath(folderPathSrc);
                if(moveFlag && srcFolder == null)
                {
                    Log.Logging.Error(CLASSNAME, "EndEditDictation", "Get source folder:" + Log.Logging.Str(folderPathSrc));
                    return ResultCode.Undefined;
                }

                // Placeholder item carrying only the file name, used for the operation log entry.
                // It is replaced by the real item further down.
                newItem = new DSS.DictationLib.WorkItemProperties(DSS.DictationXMLLib.WorkItemKind.Dictation);
                newItem.FileName = saveFileName;

                // 入力履歴の登録と初回アイコンの作成
                if(newDictation)
                {
                    // 新規作成の場合は確定先へ移動するのでその履歴を登録
                    FileOperation.Instance.Processor.OperationLog.ItemCreated(newItem, srcFolder);
                }
                else
                {
                    // The edit is logged before the file set is updated, so the entry is written
                    // even if a later step fails.
                    FileOperation.Instance.Processor.OperationLog.ItemEdited(newItem);
                }

                // Watching is paused on the source only when moving, and always on the
                // destination. The finally block resumes them under the same conditions.
                if(moveFlag)
                {
                    srcFolder.SuspendWatch();
                }
                destFolder.SuspendWatch();
                // result stays Succeeded unless the reservation file cannot be created. Failures
                // after that return their own codes directly.
                ResultCode result;
                //管理用予約ファイルパス(途中で戻ったときは finally で削除する)
                System.IO.FileInfo manageFileInfo = null;
                // The finally block below deletes any reservation file still held and resumes
                // watching, including after the early returns inside.
                try
                {

                // The reservation file below is made only for a move into a non-device folder. In
                // every other case result stays Succeeded here.
                result = ResultCode.Succeeded;
                // 移動先フォルダと移動元フォルダが異なる場合
                if(moveFlag && (deviceFolderFlag == false))
                {
                    // Ver.1.0.2 'PCの増設・移行直後コピー不能になっていたのを修正
                    // デバイスフォルダ以外はファイル中にロックチェックのためのマネージリザーブ予約を行う 2010/01/20
                    // ファイル編集中に矛盾しないための予約ファイル生成処理
                    string ManageFilePath = FileOperationUtilities.GetManagementResvFileName(savePathFileName);
                    // The reservation file's name is derived from the destination file path. If it
                    // cannot be created, the whole update block is skipped and the failure code is
                    // returned after cleanup.
                    result = FileOperationUtilities.CreateManageResevFile(ManageFilePath, out manageFileInfo);
                    if(result != ResultCode.Succeeded)
                    {
                        Log.Logging.Error(CLASSNAME, "EndEditDictation", "CreateManageResevFile"); //管理用予約ファイルの作成失敗
                    }
                }

                // Entered whenever no reservation was needed or it was created successfully.
                if(result == ResultCode.Succeeded)
                {
                    // 対象アイテムを取得
                    if(moveFlag)
                    {
                        DSS.DictationLib.WorkItemProperties targetItem = null;
                        // On a move the item is read from the source folder's dictionary by ID,
                        // and a new WorkItemProperties is built from it.
                        if(false == srcFolder.WorkItems.TryGetValue(targetDictationRef.IDString, out targetItem) || targetItem == null)
                        {
                            Log.Logging.Error(CLASSNAME, "EndEditDictation", "Get item:" + Log.Logging.Str(targetDictationRef.IDString));
                            return ResultCode.Undefined;
                        }

                        // Later changes apply to this new object, not to the entry in the source
                        // folder.
                        newItem = new DSS.DictationLib.WorkItemProperties(targetItem);
                    }
                    else
                    {
                        // In place, newItem becomes the destination folder's own stored object, so
                        // every change below modifies that stored entry directly.
                        if(false == destFolder.WorkItems.TryGetValue(targetDictationRef.IDString, out newItem) || newItem == null)
                        {
                            Log.Logging.Error(CLASSNAME, "EndEditDictation", "Get item:" + Log.Logging.Str(targetDictationRef.IDString));
                            return ResultCode.Undefined;
                        }
                    }

                    // A device destination gets no copy and no header work. The item's file set is
                    // deleted, and the item is dropped from the source list after watching
                    // resumes.
                    if(deviceFolderFlag) //デバイスフォルダの場合はファイルセットを削除する
                    {
                        // Nothing else inside the try runs for a device folder, so no history,
                        // header or voice-folder update is made.
                        FileOperationUtilities.DeleteItemFileSet(newItem);
                    }
                    else
                    {

                        // Taken from the caller's reference before the copy. For a new, unfinished
                        // dictation it may be replaced below by the configured direct-recording
                        // folder.
                        string origLocation = targetDictationRef.OriginalLocation;

                        // ファイルセットコピー
                        FileCopyAutoConvert cmd = new FileCopyAutoConvert(new DSS.FolderLib.FolderReference(savePath, destFolder.MyFolderType), newItem);
                        // The copy writes the file set under the saved name into savePath, which
                        // may be the offline path.
                        cmd.NewName = saveFileName;
                        DSS.DictationLib.WorkItemProperties copiedItem = null;
                        DSS.DictationLib.WorkItemProperties copiedOrigItem = null;
                        // When the folder does not change, a failed copy does not stop processing;
                        // only a move returns its code.
                        ResultCode copyResult = cmd.Execute(false, out copiedItem, out copiedOrigItem);
                        // A failed copy to another folder leaves the item where it was.
                        if(moveFlag && copyResult != ResultCode.Succeeded)
                        {
                            Log.Logging.Error(CLASSNAME, "EndEditDictation", "Copy item:" + Log.Logging.Str(savePathFileName));
                            // Returning here still runs the finally block, so the reservation file
                            // is removed and watching resumes.
                            return copyResult;
                        }

                        if(moveFlag)
                        {
                            // After a move, the destination's management data, if any, supplies
                            // the folder path and last-moved date. Otherwise the folder path is
                            // set to savePath.
                            manageHeader = new DSS.DictationXMLLib.DictationXML(Path2.Combine(savePath, saveFileName));
                            // 排他的に処理
                            manageHeader.Lock();
                            try
                            {

                            if(manageHeader.LoadFromManageFile() == true)
                            {
                                newItem.FolderPath = manageHeader.FolderPath;
                                newItem.LastMovedDate = manageHeader.LastMovedDate;
                            }
                            else
                            {
                                newItem.FolderPath = savePath;
                            }
                            }
                            finally
                            {
                            manageHeader.Unlock();
                            }

                            // The move is logged only after the item's new folder path is known.
                            FileOperation.Instance.Processor.OperationLog.ItemMoved(newItem, srcFolder, destFolder);
                        }

                        // ファイル名の変更
                        newItem.FileName = saveFileName;
                        // Lock state comes from the caller's reference, and process is set to
                        // Recording for every end state.
                        newItem.IsLocked = targetDictationRef.IsLocked;
                        newItem.DictationProcess = DictationProcess.Recording;
                        newItem.DictationStatus = status; //Finish、Aborted、Standbyをセット
                        // Only Finished gets a completion time. Standby and Aborted get
                        // DateTime.MinValue, and Aborted is overwritten again below.
                        newItem.CompletedDate = status == DictationStatus.Finished ? DateTime.Now : DateTime.MinValue;

                        // Location is set to Network when the item's folder is a network folder.
                        // This method never sets it back.
                        if(DSS.FolderLib.Folder.IsNetworkFolder(newItem.FolderPath))
                        {
                            newItem.Location = LocationStatus.Network;
                        }

                        // Guarantees a queue, so the Count check and Enqueue calls below cannot
                        // hit null.
                        if(newItem.EditHistory == null)
                        {
                            newItem.EditHistory = new Queue<EditJobHistory>();
                        }

                        // 上書きが出来ないので、過去の履歴を一旦、待避する
                        if(targetDictationRef.EditHistory != null && 0 < targetDictationRef.EditHistory.Count && targetDictationRef.EditHistory.Equals(newItem.EditHistory) == false)
                        {
                            // Queue equality is reference equality, so a non-empty history held in
                            // a different queue replaces the item's. For example, 3 caller entries
                            // replace 1 item entry, and this session's entry makes 4.
                            newItem.EditHistory = new Queue<EditJobHistory>(targetDictationRef.EditHistory.ToArray());

                        }
                        // 履歴がない場合はここで新規履歴を登録
                        if(0 == newItem.EditHistory.Count)
                        {
                            // Empty history gets a synthetic New entry dated with the item's
                            // creation date, so a first save ends with 2 entries: New and this
                            // session.
                            EditJobHistory hist = new EditJobHistory();
                            hist.Editor = new UserInfo(Environment.MachineName, Environment.UserName);
                            hist.Kind = EditJobHistory.JobKind.New;
                            hist.Category = EditJobHistory.HistoryKind.EditingHistory;
                            hist.EditDate = newItem.CreatedDate;

                            newItem.EditHistory.Enqueue(hist);
                        }
                        // 新規履歴を保存する
                        newItem.EditHistory.Enqueue(newHist);

                        // Compares newItem against the caller's reference and rewrites the header
                        // words only if process or status differ. This runs before the Aborted
                        // rollback below, so the header sees Recording with the new status.
                        UpdateHeaderEditInfo(newItem, targetDictationRef);

                        //--------------------------------
                        // ヘッダとリストの更新
                        //--------------------------------
                        manageHeader = new DSS.DictationXMLLib.DictationXML(savePathFileName);
                        // The management file is locked around load, update and save. Unlock runs
                        // in finally even if Save throws.
                        manageHeader.Lock();
                        try
                        {
                        // The load result is not checked here; whatever it loaded is overwritten
                        // field by field and saved.
                        manageHeader.LoadFromManageFile();

                        if(status == DictationStatus.Standby || status == DictationStatus.Finished)
                        {
                            // Standby and Finished copy the new process, status, history and lock
                            // state into the management header.
                            manageHeader.DictationProcess = newItem.DictationProcess;
                            manageHeader.DictationStatus = newItem.DictationStatus;
                            manageHeader.EditHistory = newItem.EditHistory;
                            manageHeader.IsLocked = newItem.IsLocked;
                        }
                        else
                        {
                            // Aborted restores process, status, creation and completion dates from
                            // previousDictationInfo in both the header and the item. That value is
                            // a member of this class and is not set in this method.
                            manageHeader.DictationProcess = previousDictationInfo.Process;
                            manageHeader.DictationStatus = previousDictationInfo.Status;
                            manageHeader.CreatedDate = previousDictationInfo.CreatedDate;
                            manageHeader.CompletedDate = previousDictationInfo.CompletedDate;

                            newItem.DictationProcess = previousDictationInfo.Process;
                            newItem.DictationStatus = previousDictationInfo.Status;
                            newItem.CreatedDate = previousDictationInfo.CreatedDate;
                            newItem.CompletedDate = previousDictationInfo.CompletedDate;
                        }

                        // Finished leaves OriginalLocation untouched; only Standby and Aborted
                        // record it.
                        if(status != DictationStatus.Finished)
                        {
                            // オリジナルの源は編集終了・破棄以外は変更しない
                            // もし、新規でオリジナル情報がなければ
                            // 保存先を源とする
                            if(newDictation)
                            {
                                // For a new dictation, the direct-recording configuration names a
                                // destination folder. When both the configuration and that folder
                                // are found, the original location becomes that folder plus the
                                // file name.
                                OptionManagement.CfgWfDirectRecording cfgWfRec = null;
                                FolderManageInfo wfRecStartFolderInfo = null;

                                // ワークフロー録音アプリからのデフォルト保存先フォルダ名取得
                                ((OptionManagement.IOptionManager)MyOptionmanager).GetCfgWfDirectRecording(out cfgWfRec);
                                // 起動元のフォルダ項目有得
                                if(cfgWfRec != null)
                                {
                                    wfRecStartFolderInfo = this.folderDesignFacade.GetSelectFolder(cfgWfRec.strDestinationFolder);
                                }
                                if(wfRecStartFolderInfo != null)
                                {
                                    // 保存先フォルダと同じにする
                                    origLocation = Path2.Combine(wfRecStartFolderInfo.FolderPath, newItem.FileName);
                                }
                            }

                            // オリジナルの源情報は待避しておく
                            newItem.OriginalLocation = origLocation;
                            // The header and the item carry the same original location.
                            manageHeader.OriginalLocation = newItem.OriginalLocation;
                        }
                        // Runs for every status, after the Aborted rollback, so the header gets
                        // the restored date in that case.
                        manageHeader.CompletedDate = newItem.CompletedDate;
                        // Validation runs before Save, with this method's name passed to it.
                        manageHeader.ValidateDictationXML("EndEditDictation");
                        // The header is saved from the fully updated item.
                        manageHeader.Save(newItem);
                        }
                        finally
                        {
                        manageHeader.Unlock();
                        }

                        // Last file-level step for a non-device item; it runs only after the
                        // header save completes.
                        SetVoiceFolderItem(newItem);
                    }
                }

                //予約用ファイルの削除
                System.Threading.Thread.Sleep(50); //見かけ上の処理遅延 ファイルコピー完了後のOS側への処理の効果待ち（念のため）
                // Normal path: the reservation file is deleted after a 50 ms pause and nulled, so
                // the finally block does not delete it twice.
                if(manageFileInfo != null)
                {
                    manageFileInfo.Delete();
                    manageFileInfo = null;
                }
                }
                finally
                {
                // Reached with a non-null value only after an early return or exception skipped
                // the deletion above.
                if(manageFileInfo != null)
                {
                    manageFileInfo.Delete();
                }
                // Destination watching resumes first, then source watching if it was paused.
                destFolder.ResumeWatch();
                if(moveFlag)
                {
                    srcFolder.ResumeWatch();
                }
                }
                // A reservation failure is returned only now, after cleanup, and no folder list is
                // changed.
                if(result != ResultCode.Succeeded)
                {
                    return result;
                }

                // List updates run after watching resumes. Device: remove from the source. Move:
                // remove from the source, then add to the destination. Same folder: update, or
                // delete and add.
                if(deviceFolderFlag)
                {
                    // 移動元からアイテムを削除 ( T101 )
                    srcFolder.DeleteItem(targetDictationRef, Folder.EventType.Innner);
                }
                else if(moveFlag)
                {
                    // 移動元からアイテムを削除 ( T101 )
                    srcFolder.DeleteItem(targetDictationRef, Folder.EventType.Innner);
                    // 移動先へアイテムを追加
                    destFolder.AddItem(newItem, Folder.EventType.Innner);
                }
                else
                {
                    // The comparison is case-sensitive. A rename from "rec1" to "rec2", or one
                    // that changes only letter case, goes through delete and add instead of
                    // ChangeItem.
                    if(targetDictationRef.FileName == newItem.FileName)
                    {
                        // 名前が変わっていないときはUpdate
                        destFolder.ChangeItem(newItem, Folder.EventType.Innner);
                    }
                    else
                    {
                        // 移動先から対象を削除 ( T101 )
                        destFolder.DeleteItem(targetDictationRef, Folder.EventType.Innner);
                        // 名前が変わったので追加としなければならない
                        destFolder.AddItem(newItem, Folder.EventType.Innner);
                    }
                }

                // 終了時にバックアップ処理
                if(status == DictationStatus.Finished)
                {
                    // Backup runs only when a new dictation is finished or a previously unfinished
                    // one becomes Finished. Re-finishing an already finished dictation makes no
                    // new backup.
                    if(newDictation || originalStatus != DictationStatus.Finished)
                    {
                        // The backup setting is read from saveFolderRef, while encryption and
                        // auto-send settings come from the reference built from destFolder below.
                        if(saveFolderRef.AutoBackup != null && saveFolderRef.AutoBackup.Enabled == true)
                        {
                            FileOperationUtilities.BackupItem(destFolder, newItem, null, false, null, null);
                        }
                    }
                }
                // Reference built from the destination folder, supplying the encryption and
                // auto-submit settings used below.
                FolderReference fr = null;
                CreateFolderReference(out fr, destFolder);
                if(null != fr)
                {
                    // 自動暗号化指定
                    if(fr.AutoEncryption != null && fr.AutoEncryption.Enabled == true && status == DictationStatus.Finished)
                    {
                        // Encryption runs only for Finished items in a folder with auto-encryption
                        // on. It uses a second copy command on newItem.
                        FileCopyAutoConvert cmd = new FileCopyAutoConvert(fr, newItem);

                        // 暗号化パスワードチェック
                        cmd.displayEncryptDialog += new FileCopyAutoConvert.DisplayEnprypDialogEventHandler(displayEncryptDialog_forEndEditDictation);
                        // No conversion is set before the password check and before Execute. (The code
                        // named OTHERS, which 020's AudioFormat does not have; None is its "no
                        // conversion".)
                        cmd.ConvertFormat = OptionManagement.AudioFormat.None;
                        // The password check runs before Execute. It may raise
                        // displayEncryptDialog, which shows the dialog handled below.
                        cmd.CheckEncryptPassword();
                        DSS.DictationLib.WorkItemProperties newItem2 = null;
                        DSS.DictationLib.WorkItemProperties wiOrig = null;
                        // Finishedの時は、暗号化対応
                        if(cmd.Execute(false, out newItem2, out wiOrig) == ResultCode.Succeeded)
                        {
                            // Auto-send below uses this new name. If encryption fails, the item
                            // stays unencrypted and keeps its old name.
                            saveFileName = newItem2.FileName;

                            // 変換後のデータを削除(終了と削除マーク) Ver. 1.0.2
                            destFolder.DeleteItem(newItem, Folder.EventType.Innner);

                            // 変換後のデータを再登録
                            destFolder.AddItem(newItem2, Folder.EventType.Innner);
                        }
                    }
                    // Auto-send needs the caller's flag, a non-device destination, and mail or FTP
                    // submission enabled on the destination reference.
                    if(autoSend == true)
                    {
                        // 自動送信ジョブの実行
                        //        デバイスの場合は処理しない
                        if(deviceFolderFlag == false)
                        {
                            if((fr.AutoSubmitForEMail != null && fr.AutoSubmitForEMail.Enabled == true) ||
                               (fr.AutoSubmitForFTP != null && fr.AutoSubmitForFTP.Enabled == true))
                            {
                                // A single-element array carries the file name, not the ID, and is
                                // sent through saveFolderRef.
                                string[] dicIdArray = new string[1];
                                dicIdArray[0] = saveFileName;
                                CommandSpecification autoSendCommand;
                                FolderAutoSend(saveFolderRef, dicIdArray, out autoSendCommand);
                            }
                        }
                    }
                }
            }

            //Notify通知
            SyncNotify syncNotify = new SyncNotify();
            // One change notice follows every successful end. Each earlier return skips it.
            syncNotify.ChangedItemNotice();

            return ResultCode.Succeeded;
        }

        /// <summary>
        /// 暗号化パスワード入力ダイアログを表示する
        /// </summary>
        /// <param name="passward">入力されたパスワード</param>
        /// <param name="encryptFormat">選択された暗号化形式</param>
        /// <param name="name">対象のファイル名</param>
        /// <param name="fileFormat">対象のファイル形式</param>
        /// <returns>OKで閉じられた場合はtrue</returns>
        private bool displayEncryptDialog_forEndEditDictation(out string passward, out OptionManagement.EncryptionFormatType encryptFormat, string name, DSS.DssFormat.DssFileFormat fileFormat)
        {
            // The outputs start as an empty password and the default format, and are returned that
            // way unless the dialog closes with OK.
            passward = string.Empty;
            encryptFormat = default(OptionManagement.EncryptionFormatType);
            bool result = false;
            DSS.CommonGUILib.EncryptionPasswordDialog dialog = null;
            // DssPro files get the Pro dialog and every other format gets the standard one; both
            // are used through the base type.
            if(fileFormat == DSS.DssFormat.DssFileFormat.DssPro)
            {
                dialog = new DSS.CommonGUILib.EncryptionProPasswordDialog();
            }
            else
            {
                dialog = new DSS.CommonGUILib.EncryptionPasswordDialog();
            }
            dialog.FileName = name;

            // フォーカスを持つ画面を親として表示する
            System.Windows.Forms.FormCollection forms = System.Windows.Forms.Application.OpenForms;
            // The owner is the first open form that is visible and holds focus. If no form
            // qualifies, the dialog is never shown and false is returned.
            for(int i = 0; i < forms.Count; i++)
            {
                if(forms[i].Visible && forms[i].ContainsFocus)
                {
                    if(((System.Windows.Forms.Form)dialog).ShowDialog(forms[i]) == System.Windows.Forms.DialogResult.OK)
                    {
                        result = true;
                        passward = dialog.Password;
                        // The chosen format is converted by its integer value from the dialog's
                        // type to EncryptionFormatType.
                        encryptFormat = (OptionManagement.EncryptionFormatType)(int)dialog.EncryptionFormat;
                    }
                    // The loop stops after the first focused form whether or not the user pressed
                    // OK.
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// ファイルヘッダの工程・ステータスを更新する
        /// </summary>
        /// <param name="newWorkItem">更新後のアイテム</param>
        /// <param name="oldWorkItem">更新前のアイテム</param>
        /// <returns>引数が不正な場合はfalse</returns>
        internal bool UpdateHeaderEditInfo(DSS.DictationLib.WorkItemProperties newWorkItem, DSS.DictationLib.WorkItemProperties oldWorkItem)
        {
            // Null arguments are the only case that returns false. A file without a readable
            // header still returns true.
            if(null == newWorkItem || null == oldWorkItem)
            {
                Log.Logging.Error(CLASSNAME, "UpdateHeaderEditInfo", ResultCode.ErrorArgumentIsNull.ToString());
                return false;
            }
            Log.Logging.Info(CLASSNAME, "UpdateHeaderEditInfo", Log.Logging.Args(new object[] { newWorkItem.FileName, oldWorkItem.FileName }));

            bool changed = false;
            // Header exceptions are switched off through a static flag for the whole call. The
            // previous value is restored in finally even if something throws.
            bool enableThrowException = DSS.DssFormat.DssHeaderControl.EnableThrowException;
            DSS.DssFormat.DssHeaderControl.EnableThrowException = false;

            // The header path is built from the new item's folder and file name joined with a
            // backslash.
            System.Text.StringBuilder filePath = new System.Text.StringBuilder(newWorkItem.FolderPath);
            filePath.Append("\\");
            filePath.Append(newWorkItem.FileName);

            DSS.DssFormat.DssHeaderInfo headerInfo = default(DSS.DssFormat.DssHeaderInfo);
            try
            {
            // The header control is disposed when the block ends. The header is touched only if it
            // exists and GetHeaderInfo returns 0.
            using(DSS.DssFormat.DssHeaderControl headerControl = DSS.DssFormat.DssHeaderControl.GetHeaderControl(filePath.ToString(), false))
            {
                if(headerControl != null && headerControl.HasHeader && (int)headerControl.GetHeaderInfo(out headerInfo) == 0)
                {
                    // 工程またはステータスが変わった場合のみヘッダを書き換える
                    if(newWorkItem.DictationProcess != oldWorkItem.DictationProcess || newWorkItem.DictationStatus != oldWorkItem.DictationStatus)
                    {
                        DSS.DssFormat.DssProcessWord processWord;
                        DSS.DssFormat.DssStatusWord statusWord;
                        // Maps the item's process and status to the header's word types.
                        FileOperationUtilities.ConvertDictationProcessStatus(newWorkItem.DictationProcess, newWorkItem.DictationStatus, out processWord, out statusWord);
                        headerInfo.ProcessWord = processWord;
                        headerInfo.StatusWord = statusWord;
                        changed = true;
                    }
                    if(changed)
                    {
                        // After writing, the header is synced into the instruction comment and
                        // DeviceFlush runs, in that order.
                        headerControl.SetHeaderInfo(headerInfo);
                        SyncHeaderToInstructionComment(newWorkItem);
                        DeviceFlush(newWorkItem);
                    }
                }
            }
            }
            finally
            {
                DSS.DssFormat.DssHeaderControl.EnableThrowException = enableThrowException;
            }
            // Returns true whether or not the header changed.
            return true;
        }

        /// <summary>
        /// 文字起こし完了したDictationを完了フォルダへ移動する
        /// </summary>
        /// <param name="folderPath">移動元のフォルダ</param>
        /// <param name="targetItem">処理対象のアイテム</param>
        /// <param name="isEndTranscription">文字起こし終了時の呼び出しか</param>
        internal ResultCode MoveDictationOnFinished(string folderPath, DSS.DictationLib.WorkItemProperties targetItem, bool isEndTranscription)
        {
            // Uses the item's own folder path as the source folder for the finished-folder lookup.
            return MoveDictationOnFinished(folderPath, targetItem, targetItem.FolderPath, isEndTranscription);
        }

        /// <summary>
        /// 文字起こし完了したDictationを完了フォルダへ移動する
        /// </summary>
        /// <param name="folderPath">移動元のフォルダ</param>
        /// <param name="targetItem">処理対象のアイテム</param>
        /// <param name="targetSourceFolder">完了フォルダ判定に使う元フォルダ</param>
        /// <param name="isEndTranscription">文字起こし終了時の呼び出しか</param>
        internal ResultCode MoveDictationOnFinished(string folderPath, DSS.DictationLib.WorkItemProperties targetItem, string targetSourceFolder, bool isEndTranscription)
        {
            // The caller-facing checks run before the lock: the arguments must be non-null, the
            // item must be Transcription/Finished, and the typist must be the current user.
            if(null == folderPath || null == targetItem)
            {
                Log.Logging.Error(CLASSNAME, "MoveDictationOnFinished", ResultCode.ErrorArgumentIsNull.ToString());
                return ResultCode.ErrorArgumentIsNull;
            }
            if(targetItem.DictationProcess != DictationProcess.Transcription || targetItem.DictationStatus != DictationStatus.Finished)
            {
                // Anything other than Transcription/Finished is refused with ErrorInvalidCall, as
                // in MoveDictationOnStatusFinished.
                return ResultCode.ErrorInvalidCall;
            }
            if(IsMyTypistID(targetItem) == false)
            {
                return ResultCode.ErrorInvalidCall;
            }

            ResultCode result = ResultCode.Succeeded;
            lock(PCFolderRootSync)
            {
                // The source folder is looked up by the given path under the shared lock.
                DSS.FolderLib.Folder srcFolder = GetFolder(folderPath);
                if(null == srcFolder)
                {
                    Log.Logging.Error(CLASSNAME, "MoveDictationOnFinished", "Get source folder:" + Log.Logging.Str(folderPath));
                    return ResultCode.Undefined;
                }
                // Folders outside the auto-collection list, the recording tray for example, are
                // never emptied into a finished folder.
                if(IsValidFolderForAutoCollection(srcFolder.MyFolderType) == false)
                {
                    return ResultCode.ErrorInvalidCall;
                }

                string finishedFolderPath = string.Empty;
                // The finished folder is found from the item and the given source folder, and any
                // failure code from that lookup is returned unchanged.
                ResultCode ret = GetFinishedFolder(targetItem, targetSourceFolder, out finishedFolderPath);
                if(ret != ResultCode.Succeeded)
                {
                    return ret;
                }

                // The finished folder must be a known folder. Otherwise Undefined is returned
                // before any watching is paused.
                DSS.FolderLib.Folder destFolder = GetFolderFromPath(finishedFolderPath);
                if(null == destFolder)
                {
                    Log.Logging.Error(CLASSNAME, "MoveDictationOnFinished", "Get dest folder:" + Log.Logging.Str(finishedFolderPath));
                    return ResultCode.Undefined;
                }
                // Both folders stop watching during the move and resume in finally, destination
                // first.
                srcFolder.SuspendWatch();
                destFolder.SuspendWatch();
                try
                {
                result = MoveDictationOnStatusFinished(targetItem, ref srcFolder, ref destFolder, isEndTranscription);
                }
                finally
                {
                destFolder.ResumeWatch();
                srcFolder.ResumeWatch();
                }
            }
            return result;
        }

        /// <summary>
        /// 自動回収の対象となるフォルダか判定する
        /// </summary>
        /// <param name="folderType">フォルダ種別</param>
        private bool IsValidFolderForAutoCollection(FolderType folderType)
        {
            // Only the listed folder types take part in automatic collection; every other type
            // returns false.
            switch(folderType)
            {
                case FolderType.FolderA:
                case FolderType.FolderB:
                case FolderType.FolderC:
                case FolderType.FolderD:
                case FolderType.FolderE:
                case FolderType.FolderF:
                case FolderType.FolderG:
                case FolderType.CustomFolder:
                case FolderType.SubFolder:
                case FolderType.DictationInbox:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// ステータス変更時にフォルダ内の完了したDictationを完了フォルダへ移動する
        /// </summary>
        /// <param name="folderPath">移動元のフォルダ</param>
        /// <param name="targetItemArray">処理対象のアイテム(nullの場合はフォルダ内の全アイテム)</param>
        /// <param name="bNotify">移動した場合に通知するか</param>
        /// <returns>1件でも移動した場合はtrue</returns>
        internal bool MoveDictationArrayOnStatusChanged(string folderPath, List<DSS.DictationLib.WorkItemProperties> targetItemArray, bool bNotify)
        {
            // With no folder path nothing is moved and false is returned.
            if(null == folderPath)
            {
                Log.Logging.Error(CLASSNAME, "MoveDictationsOnStatusChanged", ResultCode.ErrorArgumentIsNull.ToString());
                return false;
            }

            bool moved = false;
            string finishedFolderPath = "";
            // With a given list, a single finished folder is taken from the first item that yields
            // a non-empty path. That folder is used for every item, and every item is logged.
            if(targetItemArray != null)
            {
                foreach(DSS.DictationLib.WorkItemProperties item in targetItemArray)
                {
                    Log.Logging.Info(CLASSNAME, "MoveDictationsOnStatusChanged", Log.Logging.Args(new object[] { folderPath, item.FileName }));
                    if(string.IsNullOrEmpty(finishedFolderPath))
                    {
                        GetFinishedFolder(item, out finishedFolderPath);
                    }
                }
                // No item yielded a finished folder, so nothing is moved.
                if(string.IsNullOrEmpty(finishedFolderPath))
                {
                    return false;
                }
            }
            else
            {
                // With no list, every item in the folder is processed; only the folder path is
                // logged.
                Log.Logging.Info(CLASSNAME, "MoveDictationsOnStatusChanged", Log.Logging.Args(new object[] { folderPath }));
            }

            lock(PCFolderRootSync)
            {
                // The source folder lookup and its type check run under the lock. A miss or a
                // wrong type returns false.
                DSS.FolderLib.Folder srcFolder = GetFolder(folderPath);
                if(null == srcFolder)
                {
                    Log.Logging.Error(CLASSNAME, "MoveDictationsOnStatusChanged", "Get source folder:" + Log.Logging.Str(folderPath));
                    return false;
                }
                if(IsValidFolderForAutoCollection(srcFolder.MyFolderType) == false)
                {
                    return false;
                }
                // 完了フォルダが未確定ならフォルダ内のアイテムから求める
                if(string.IsNullOrEmpty(finishedFolderPath))
                {
                    // With no list, the first item in the folder for which the lookup succeeds
                    // decides the finished folder.
                    foreach(KeyValuePair<string, DSS.DictationLib.WorkItemProperties> pair in srcFolder.WorkItems)
                    {
                        if(GetFinishedFolder(pair.Value, out finishedFolderPath) == ResultCode.Succeeded)
                        {
                            break;
                        }
                    }
                    if(string.IsNullOrEmpty(finishedFolderPath))
                    {
                        return false;
                    }
                }

                // A finished path that maps to no known folder ends the call with false.
                DSS.FolderLib.Folder destFolder = GetFolderFromPath(finishedFolderPath);
                if(null == destFolder)
                {
                    Log.Logging.Error(CLASSNAME, "MoveDictationsOnStatusChanged", "Get dest folder:" + Log.Logging.Str(finishedFolderPath));
                    return false;
                }
                srcFolder.SuspendWatch();
                destFolder.SuspendWatch();
                try
                {
                if(targetItemArray == null)
                {
                    // The folder's items are copied into a separate list, so the loop below does
                    // not enumerate the folder's dictionary itself.
                    targetItemArray = new List<DSS.DictationLib.WorkItemProperties>(srcFolder.WorkItems.Values);
                }
                foreach(DSS.DictationLib.WorkItemProperties item in targetItemArray)
                {
                    // Items that are not Transcription/Finished or were typed by someone else
                    // simply fail and are skipped; any one success sets moved.
                    if(MoveDictationOnStatusFinished(item, ref srcFolder, ref destFolder, false) == ResultCode.Succeeded)
                    {
                        moved = true;
                    }
                }
                }
                finally
                {
                destFolder.ResumeWatch();
                srcFolder.ResumeWatch();
                }
            }

            // Notification needs both the caller's flag and at least one moved item.
            if(bNotify && moved)
            {
                SyncNotify syncNotify = new SyncNotify();
                syncNotify.ChangedItemNotice();
            }
            return moved;
        }

        /// <summary>
        /// ステータス変更時に指定アイテムを各々の完了フォルダへ移動する
        /// </summary>
        /// <param name="targetItemArray">処理対象のアイテム</param>
        /// <param name="bNotify">移動した場合に通知するか</param>
        /// <returns>1件でも移動した場合はtrue</returns>
        internal bool MoveDictationArrayOnStatusChanged2(List<DSS.DictationLib.WorkItemProperties> targetItemArray, bool bNotify)
        {
            // A null or empty list returns false without taking the lock.
            if(null == targetItemArray || 0 == targetItemArray.Count)
            {
                Log.Logging.Error(CLASSNAME, "MoveDictationArrayOnStatusChanged2", ResultCode.ErrorArgumentIsNull.ToString());
                return false;
            }

            bool moved = false;
            foreach(DSS.DictationLib.WorkItemProperties item in targetItemArray)
            {
                // The lock is taken per item, so other work can interleave between items of the
                // same batch.
                lock(PCFolderRootSync)
                {
                    // Each item uses its own folder as the source and its own finished folder as
                    // the destination.
                    DSS.FolderLib.Folder srcFolder = GetFolder(item.FolderPath);
                    if(null == srcFolder)
                    {
                        Log.Logging.Error(CLASSNAME, "MoveDictationArrayOnStatusChanged2", "Get source folder:" + Log.Logging.Str(item.FolderPath));
                        // A missing source folder returns false at once, without the notification,
                        // even if earlier items in the batch were moved.
                        return false;
                    }
                    if(IsValidFolderForAutoCollection(srcFolder.MyFolderType) == false)
                    {
                        // Items in folders outside the auto-collection list, or with no finished
                        // folder, are skipped, and the batch goes on.
                        continue;
                    }
                    string finishedFolderPath = "";
                    if(GetFinishedFolder(item, out finishedFolderPath) != ResultCode.Succeeded)
                    {
                        continue;
                    }
                    DSS.FolderLib.Folder destFolder = GetFolderFromPath(finishedFolderPath);
                    if(null == destFolder)
                    {
                        Log.Logging.Error(CLASSNAME, "MoveDictationsOnStatusChanged2", "Get dest folder:" + Log.Logging.Str(finishedFolderPath));
                        // A finished path with no matching folder also ends the whole batch with
                        // false.
                        return false;
                    }
                    srcFolder.SuspendWatch();
                    destFolder.SuspendWatch();
                    try
                    {
                    // Watching is paused and resumed around each single move.
                    if(MoveDictationOnStatusFinished(item, ref srcFolder, ref destFolder, false) == ResultCode.Succeeded)
                    {
                        moved = true;
                    }
                    }
                    finally
                    {
                    destFolder.ResumeWatch();
                    srcFolder.ResumeWatch();
                    }
                }
            }

            if(bNotify && moved)
            {
                SyncNotify syncNotify = new SyncNotify();
                syncNotify.ChangedItemNotice();
            }
            return moved;
        }

        /// <summary>
        /// 文字起こし完了したアイテムを移動先フォルダへ移動する
        /// </summary>
        /// <param name="targetItem">処理対象のアイテム</param>
        /// <param name="srcFolder">移動元のフォルダ</param>
        /// <param name="destFolder">移動先のフォルダ</param>
        /// <param name="isEndTranscription">文字起こし終了時の呼び出しか</param>
        private ResultCode MoveDictationOnStatusFinished(DSS.DictationLib.WorkItemProperties targetItem, ref DSS.FolderLib.Folder srcFolder, ref DSS.FolderLib.Folder destFolder, bool isEndTranscription)
        {
            // Null item or folder returns ErrorArgumentIsNull, and the log shows the file name
            // when the item exists.
            if(null == targetItem || null == srcFolder || null == destFolder)
            {
                Log.Logging.Error(CLASSNAME, "MoveDictationOnStatusFinished", string.Format("Ret:{0}, MoveItemFileSet:{1}", "ErrorArgumentIsNull", targetItem != null ? Log.Logging.Str(targetItem.FileName) : "null"));
                return ResultCode.ErrorArgumentIsNull;
            }
            // 同じフォルダへは移動しない
            if(srcFolder.TargetPath.ToLower() == destFolder.TargetPath.ToLower())
            {
                // Source and destination paths are compared case-insensitively, so "C:\Done" and
                // "c:\done" count as the same folder and the move is cancelled.
                Log.Logging.Error(CLASSNAME, "MoveDictationOnStatusFinished", string.Format("Ret:{0}, MoveItemFileSet:{1}", "ErrorCancel", Log.Logging.Str(targetItem.FileName)));
                return ResultCode.ErrorCancel;
            }
            // Entry points already check these conditions, but each loop item reaches here
            // unchecked, so the check is repeated.
            if(targetItem.DictationProcess != DictationProcess.Transcription || targetItem.DictationStatus != DictationStatus.Finished)
            {
                Log.Logging.Warn(CLASSNAME, "MoveDictationOnStatusFinished", string.Format("'{0}'は、Transcription.Finishedではない", Log.Logging.Str(targetItem.FileName)));
                return ResultCode.ErrorInvalidCall;
            }
            if(IsMyTypistID(targetItem) == false)
            {
                Log.Logging.Warn(CLASSNAME, "MoveDictationOnStatusFinished", string.Format("'{0}'は、他人がタイプしたもの", Log.Logging.Str(targetItem.FileName)));
                return ResultCode.ErrorInvalidCall;
            }

            // The wait cursor is shown during the copy, and the previous cursor is put back after
            // it.
            System.Windows.Forms.Cursor currentCursor = System.Windows.Forms.Cursor.Current;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            System.Threading.Thread.Sleep(100);
            // The destination's online state is queried before copying; its return value is not
            // used.
            DSS.FolderLib.Folder.IsOnline(destFolder.TargetPath, true);

            DSS.DictationLib.WorkItemProperties movedItem;
            // The item's file set is copied into the destination folder; the resulting moved item
            // is not used afterwards.
            ResultCode result = CopyToManageFolder(destFolder, targetItem, false, true, out movedItem, isEndTranscription);
            if(result != ResultCode.Succeeded)
            {
                Log.Logging.Error(CLASSNAME, "MoveDictationOnStatusFinished", "MoveItemFileSet:" + Log.Logging.Str(targetItem.FileName));
            }
            System.Windows.Forms.Cursor.Current = currentCursor;
            return result;
        }

        /// <summary>
        /// アイテムのタイピストIDがログインユーザーと一致するか判定する
        /// </summary>
        /// <param name="item">判定対象のアイテム</param>
        private bool IsMyTypistID(DSS.DictationLib.WorkItemProperties item)
        {
            // In the dictation module every item counts as the user's own, even a null one.
            if(myModuleType == ModuleType.DictationModule)
            {
                return true;
            }
            if(null == item)
            {
                return false;
            }
            // An item without a typist ID never matches.
            if(string.IsNullOrEmpty(item.TypistID))
            {
                return false;
            }
            string userName = Environment.UserName;
            // The Windows user name goes through RegulateSingleByteString, with the listed
            // characters and CONNECT_PROMPT, before it is compared.
            userName = FileOperationUtilities.RegulateSingleByteString(userName, "/\\?*:|\"<>. ", CONNECT_PROMPT);
            // string.Compare here is culture-sensitive and case-sensitive, and only a result of 0
            // counts as a match.
            return string.Compare(item.TypistID, userName) == 0;
        }
    }
}

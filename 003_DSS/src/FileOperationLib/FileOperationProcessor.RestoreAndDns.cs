/*
 * Restores dictation and document items from Backup, FTP, Email and recycle box folders to the
 * folder named by each item's OriginalLocation, and starts the asynchronous DNS commands over
 * dictation lists. Both restore methods hold PCFolderRootSync for the whole batch. They suspend
 * watching on the source folder and on each destination folder while working. Each item's name
 * clash is settled by a setting, a Yes/No box or a rename/overwrite prompt, then the item is
 * copied with FileCopyAutoConvert and the destination folder's cached items are updated. Items
 * that cannot be restored go into an error list that is shown at the end, and SUCCESS is returned
 * even when only some items were restored. The DNS methods check DragonSpeech.IsValid and whether
 * a command of the same kind is already registered, then start one async command and add it to
 * workingCommand under workingCommandSync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;

using DSS.DictationLib;
using DSS.FileOperationLib.CommandParams;
using DSS.FileOperationLib.CommandProc;
using DSS.FileOperationLib.Log;
using Common = DSS;
using DSS.CommonGUILib;
using DSS.DictationXMLLib;
using DSS.FileOperationLib;
using DSS.FolderLib;
using DSS.GUIResourceLib;
using DSS.UtilityLib;
using System.Xml.XPath;
using OptionManagement;

namespace DSS.FileOperationLib
{
    internal partial class FileOperationProcessor
    {
        /// <summary>
        /// Copies each listed dictation from parentFolder back to the directory of its
        /// OriginalLocation. Only Backup, DictationFTP, DictationEmail and RecycleBox sources are
        /// accepted. The only non-SUCCESS results are ERROR_INVALID_ARGUMENT,
        /// ERROR_NOT_SUPPORTED_COMBINATION and ERROR_INTERNAL, all returned before any item is
        /// processed. Failures and skips for single items never change the return value.
        /// </summary>
        public ResultCode RestoreItems(FolderReference parentFolder, List<DictationReference> dictationList, DateTime started, out CommandSpecification commandSpec)
        {
            // Assigned first so that every return path, including the early errors, leaves the out
            // parameter set; this method never sets it to anything else.
            commandSpec = null;

            if (parentFolder == null || dictationList == null)
            {
                // Insufficient argument.
                DSS.FileOperationLib.Log.Logging.Error(CLASSNAME, "RestoreItems", ResultCode.ERROR_INVALID_ARGUMENT.ToString());
                return ResultCode.ERROR_INVALID_ARGUMENT;
            }

            // Any other folder type is rejected before the lock is taken or any folder is looked
            // up.
            if (parentFolder.FolderType != FolderType.Backup
                && parentFolder.FolderType != FolderType.DictationFTP
                && parentFolder.FolderType != FolderType.DictationEmail
                && parentFolder.FolderType != FolderType.RecycleBox)
            {
                DSS.FileOperationLib.Log.Logging.Error(CLASSNAME, "RestoreItems", ResultCode.ERROR_NOT_SUPPORTED_COMBINATION.ToString());
                return ResultCode.ERROR_NOT_SUPPORTED_COMBINATION;
            }

            DSS.FileOperationLib.Log.Logging.Info(CLASSNAME, "RestoreItems", DSS.FileOperationLib.Log.Logging.Args(DSS.FileOperationLib.Log.Logging.Str(parentFolder.TargetPath), dictationList, started));

            // Set only after an item has been copied and added to the destination folder's cache;
            // it decides whether one change notice is sent after the lock is released.
            bool isItemMoved = false;
            List<CommandProc.ERROR_WORKITEM> errorList = new List<CommandProc.ERROR_WORKITEM>();
            // The lock is held across the whole loop, including the modal dialogs shown inside it,
            // so other code waiting on PCFolderRootSync waits until the user answers.
            lock (FileOperation.Instance.Processor.PCFolderRootSync)
            {

                // 2010/01/27 フォルダのキャッシュ見に行く様に変更
                // 対象フォルダ
                Folder sourceFolder = GetFolder(parentFolder.IDString);
                // A source folder whose WorkItems is null is treated like a missing folder, and
                // the whole call ends with ERROR_INTERNAL before watching is suspended.
                if (sourceFolder == null || sourceFolder.WorkItems == null)
                {
                    // error.
                    DSS.FileOperationLib.Log.Logging.Error(CLASSNAME, "RestoreItems", "Get source folder:" + DSS.FileOperationLib.Log.Logging.Str(parentFolder.TargetPath));
                    return ResultCode.ERROR_INTERNAL;
                }

                // Paired with the ResumeWatch in the finally at the end of the loop, so the source
                // folder is resumed on every exit, including exceptions.
                sourceFolder.SuspendWatch();
                try
                {

                // For recycle box sources autoRename stays false because that branch below always
                // asks overwrite-or-cancel; for the other sources it is true only when
                // uiResolveFilename equals EnumWorkFlowResolveFile.ON.
                bool autoRename = false;
                if (sourceFolder.MyFolderType != FolderType.RecycleBox)
                {
                    CfgWfGeneral entity = null;
                    MyOptionmanager.GetCfgWfGeneral(out entity);
                    if (entity != null)
                    {
                        autoRename = entity.uiResolveFilename == (int)EnumWorkFlowResolveFile.ON;
                    }
                }

                // Each item is handled on its own; a skipped or failed item moves on with continue
                // and never stops the rest of the batch.
                foreach (DictationReference dictRef in dictationList)
                {
                    WorkItemProperties props = GetWorkItemPropertiesFromCache(sourceFolder, dictRef.FilePath);

                    // Items not found in the cache, or without an OriginalLocation, are only
                    // logged; they are not added to errorList, so the user is not shown them.
                    if (props == null || string.IsNullOrEmpty(props.OriginalLocation))
                    {
                        DSS.FileOperationLib.Log.Logging.Warn(CLASSNAME, "RestoreItems", "No OriginalLocation.");
                        continue;
                    }


                    // 落とし先フォルダ
                    Folder destFolder = GetFolder(Path.GetDirectoryName(props.OriginalLocation));
                    // 存在チェック
                    if (destFolder == null)
                    {
                        // The destination is the directory part of OriginalLocation, e.g.
                        // C:\Work\Inbox\a.dss gives C:\Work\Inbox. The item is rejected if that
                        // folder is unknown, is a DeviceFolder, or no longer exists on disk, and
                        // every case records ERROR_ITEM_RESTORE_NO_FOLDER.
                        DSS.FileOperationLib.Log.Logging.Warn(CLASSNAME, "RestoreItems", "Get dest folder :" + Path.GetDirectoryName(props.OriginalLocation));
                        AddErrorItemList(ref errorList, props, ResultCode.ERROR_ITEM_RESTORE_NO_FOLDER);
                        continue;
                    }
                    else if (destFolder is DeviceFolder)
                    {
                        DSS.FileOperationLib.Log.Logging.Warn(CLASSNAME, "RestoreItems", "Dest folder is Device. :" + Path.GetDirectoryName(props.OriginalLocation));
                        AddErrorItemList(ref errorList, props, ResultCode.ERROR_ITEM_RESTORE_NO_FOLDER);
                        continue;
                    }
                    else if (!System.IO.Directory.Exists(Path.GetDirectoryName(props.OriginalLocation)))
                    {
                        DSS.FileOperationLib.Log.Logging.Warn(CLASSNAME, "RestoreItems", "Dest folder is not exists. :" + Path.GetDirectoryName(props.OriginalLocation));
                        AddErrorItemList(ref errorList, props, ResultCode.ERROR_ITEM_RESTORE_NO_FOLDER);
                        continue;
                    }
                    // Paired with the ResumeWatch in the inner finally, so the destination folder
                    // is resumed for every item that reaches this point.
                    destFolder.SuspendWatch();
                    try
                    {

                    // ファイル操作クラス
                    FileCopyAutoConvert formulateWorkItemCopy =
                        new FileCopyAutoConvert(new FolderReference(destFolder.TargetPath, destFolder.MyFolderType), props);
                    // No audio conversion, and the target name is the file name from
                    // OriginalLocation, so the copy returns under the name it had there.
                    formulateWorkItemCopy.ConvertFormat = AudioFormat.None;
                    formulateWorkItemCopy.AutoRename = false;
                    // AutoRename is false at this point, so OutputPath below is the path the copy
                    // would write without renaming; it is used only to detect a clash.
                    formulateWorkItemCopy.NewName = System.IO.Path.GetFileName(props.OriginalLocation);

                    // 既存のファイルのチェック
                    string checkFile = formulateWorkItemCopy.OutputPath;
                    bool isCancel = false;
                    // Clash handling: a recycle box source gets Yes to overwrite or No to cancel.
                    // Other sources rename automatically when autoRename is set, and otherwise
                    // show the rename/overwrite prompt.
                    if (File.Exists(checkFile))
                    {
                        if (sourceFolder.MyFolderType == FolderType.RecycleBox)
                        {
                            // リサイクルボックスの場合は、上書きのみ (ダイアログ歪み対策)
                            DialogResult result = MessageBox.Show(
                                String.Format(Glossary.GetString(1333), Path.GetFileName(checkFile)),
                                Glossary.GetStringReplace(1671),
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (result == DialogResult.Yes)
                            {
                                // Yes leaves AutoRename false, so Execute writes over the existing
                                // file.
                                formulateWorkItemCopy.AutoRename = false; // 上書き
                            }
                            else
                            {
                                isCancel = true;
                            }
                        }
                        else if (autoRename)
                        {
                            // 自動処理(リネーム)
                            formulateWorkItemCopy.AutoRename = true; // 改名
                        }
                        else
                        {
                            // リストア先に存在する
                            PromptFileRenameOverwite dialog = new PromptFileRenameOverwite(Path.GetFileName(checkFile));
                            // Any outcome other than Renamed or Overwitten, such as closing the
                            // prompt, cancels this item.
                            dialog.ShowDialog();
                            if (dialog.SelectedAction == PromptFileRenameOverwite.SelectAction.Renamed)
                            {
                                formulateWorkItemCopy.AutoRename = true; // 改名
                            }
                            else if (dialog.SelectedAction == PromptFileRenameOverwite.SelectAction.Overwitten)
                            {
                                formulateWorkItemCopy.AutoRename = false; // 上書き
                            }
                            else
                            {
                                // キャンセル
                                isCancel = true;
                            }
                        }
                    }

                    // A cancelled item is not copied and is not added to errorList.
                    if (isCancel)
                    {
                        destFolder.ResumeWatch();
                        continue;
                    }


                    // ファイルコピー
                    bool addToWorkItemProperties = (sourceFolder.MyFolderType != FolderType.RecycleBox
                        && sourceFolder.MyFolderType != FolderType.DictationEmail
                        && sourceFolder.MyFolderType != FolderType.DictationFTP);

                    WorkItemProperties outputProps = null;//コピー後のworkitem
                    WorkItemProperties deleteItem = null;//上書きの時の古いworkitem
                    // outputProps receives the copied item's properties. deleteItem receives the
                    // properties of an overwritten item, if any, and is removed from the cache
                    // below.
                    ResultCode result2 = formulateWorkItemCopy.Execute(addToWorkItemProperties, out outputProps, out deleteItem);
                    // A failed copy skips the item without an errorList entry and without a log
                    // line here.
                    if (result2 != ResultCode.SUCCESS)
                    {
                        destFolder.ResumeWatch();
                        continue;
                    }

                    // Logged right after the copy succeeds, before the recycle box fixups and the
                    // cache updates.
                    FileOperation.Instance.Processor.OperationLog.ItemRestored(props, sourceFolder, destFolder);

                    // For a recycle box restore, a RECYCLE_RESTORE entry is added to the edit
                    // history and the status is reset. The manage XML is then rewritten, and after
                    // the destination cache is updated the item is removed from the recycle box
                    // cache.
                    if (sourceFolder.MyFolderType == FolderType.RecycleBox)
                    {
                        //リサイクルボックスの場合は編集履歴に棄却から復元を追加
                        EditJobHistory editHis = new EditJobHistory();
                        editHis.Category = EditJobHistory.HistoryKind.COMMAND;
                        editHis.Kind = EditJobHistory.JobKind.RECYCLE_RESTORE;
                        editHis.EditDate = System.DateTime.Now;
                        editHis.Editor = new UserInfo(Environment.MachineName, Environment.UserName);
                        editHis.AdditionalValue = "";
                        // EditHistory may be null on a restored item, so the queue is created
                        // before the entry is added.
                        if (outputProps.EditHistory == null)
                        {
                            outputProps.EditHistory = new Queue<EditJobHistory>();
                        }
                        outputProps.EditHistory.Enqueue(editHis);

                        //ファイルの状態を録音のみに変更
                        DictationStatus status = destFolder.MyFolderType == FolderType.RecordingTray
                                                    ? DictationStatus.UNKNOWN
                                                    : DictationStatus.RECORDED;
                        DictationProcess process = outputProps.RecognitionDone
                                                ? DictationProcess.DSSMOTOPROCESS_READY_FOR_MAIN_DICTATION
                                                : DictationProcess.BEFORE;

                        // Changes outputProps in memory; the XML block below writes these values
                        // to the manage file.
                        FileOperationUtilities.ChangeDictationProcessStatus(outputProps, process, status, true, false);

                        //xmlファイルの情報を更新
                        DictationXML xmlEditor = new DictationXML(checkFile, outputProps.ObjectKind);//復元先から読み込む
                        // Unlock is in a finally, so the XML lock is released even when loading,
                        // validating or saving throws.
                        xmlEditor.Lock();
                        try
                        {
                        // Only when the manage file loads are process, status and history copied
                        // in, validated and saved. If loading fails, the in-memory values in
                        // outputProps are left as set above and the file is not written.
                        if (xmlEditor.LoadFromManageFile())
                        {
                            xmlEditor.DictationProcess = outputProps.DictationProcess;
                            xmlEditor.DictationStatus = outputProps.DictationStatus;
                            xmlEditor.EditHistory = outputProps.EditHistory;
                            xmlEditor.ValidateDictationXML("RestoreItems");
                            xmlEditor.Save(outputProps);

                            // Vocフォルダの再設定
                            SetVoiceFolderItem(outputProps);
                        }
                        }
                        finally
                        {
                        xmlEditor.Unlock();
                        }
                    }

                    // Under workItemSync the overwritten entry is removed before the new one is
                    // added, so the destination cache never lists both the old and the new item
                    // for one file.
                    lock (destFolder.workItemSync)
                    {
                        // 上書き指示が行われたWorkItemの管理情報を取り除く
                        if (deleteItem != null)
                        {
                            destFolder.DeleteItem(deleteItem, DSS.FolderLib.Folder.EventType.Innner);
                        }

                        // Folderのアイテム追加するのが１ファイルのコピーごとに必要。
                        destFolder.AddItem(outputProps, DSS.FolderLib.Folder.EventType.Innner);
                    }

                    // リサイクルボックスの場合は、復元元からは削除する
                    if (sourceFolder.MyFolderType == FolderType.RecycleBox)
                    {
                        lock (sourceFolder.workItemSync)
                        {
                            sourceFolder.DeleteItem(props, DSS.FolderLib.Folder.EventType.Innner);

                            //リンクボイスがあればリンクパスを書き換える
                            bool isUpdateXml;
                            // Linked items are pointed at the restored item's FilePath; the
                            // isUpdateXml result is not used here.
                            UpdateLinkedItemTargetFile(props, outputProps.FilePath, out isUpdateXml);
                        }
                    }


                    // Reached only when the copy and the cache updates above finish without an
                    // exception.
                    isItemMoved = true;

                    }
                    finally
                    {
                    destFolder.ResumeWatch();
                    }
                }
                }
                finally
                {
                sourceFolder.ResumeWatch();
                }
            }

            // One notice per call, sent after all locks and watch suspensions are released,
            // however many items were moved.
            if (isItemMoved)
            {
                SyncNotify notify = new SyncNotify();
                notify.ChangedItemNotice();
            }

            // Per-item errors are shown with ERROR_PARTLY, yet the method still returns SUCCESS.
            ShowErrorItemList(errorList, ResultCode.ERROR_PARTLY);

            return ResultCode.SUCCESS;
        }

        /// <summary>
        /// 書類復元
        /// </summary>
        /// <param name="parentFolder"></param>
        /// <param name="documentList"></param>
        /// <param name="started"></param>
        /// <param name="commandSpec"></param>
        /// <returns></returns>
        public ResultCode RestoreItemsForDocuments(FolderReference parentFolder, List<DocumentReference> documentList, DateTime started, out CommandSpecification commandSpec)
        {
            // Same flow as RestoreItems for document references from DocumentEMail or DocumentFTP
            // folders. There is no recycle box branch, no edit history or XML update and no
            // removal from the source. The rename setting is always read, and only SUCCESS or the
            // three early error codes are returned.
            commandSpec = null;

            if (parentFolder == null || documentList == null)
            {
                // Insufficient argument.
                DSS.FileOperationLib.Log.Logging.Error(CLASSNAME, "RestoreItemsForDocuments", ResultCode.ERROR_INVALID_ARGUMENT.ToString());
                return ResultCode.ERROR_INVALID_ARGUMENT;
            }

            // Only the two document send folders are accepted; anything else is rejected before
            // locking.
            if (parentFolder.FolderType != FolderType.DocumentEMail
                && parentFolder.FolderType != FolderType.DocumentFTP)
            {
                DSS.FileOperationLib.Log.Logging.Error(CLASSNAME, "RestoreItemsForDocuments", ResultCode.ERROR_NOT_SUPPORTED_COMBINATION.ToString());
                return ResultCode.ERROR_NOT_SUPPORTED_COMBINATION;
            }

            DSS.FileOperationLib.Log.Logging.Info(CLASSNAME, "RestoreItemsForDocuments", DSS.FileOperationLib.Log.Logging.Args(DSS.FileOperationLib.Log.Logging.Str(parentFolder.TargetPath), documentList, started));

            bool isItemMoved = false;
            List<CommandProc.ERROR_WORKITEM> errorList = new List<CommandProc.ERROR_WORKITEM>();
            // As in RestoreItems, the lock spans the whole loop including the prompts shown inside
            // it.
            lock (FileOperation.Instance.Processor.PCFolderRootSync)
            {

                // 2010/01/27 フォルダのキャッシュ見に行く様に変更
                // 対象フォルダ
                Folder sourceFolder = GetFolder(parentFolder.IDString);
                if (sourceFolder == null || sourceFolder.WorkItems == null)
                {
                    // error.
                    DSS.FileOperationLib.Log.Logging.Error(CLASSNAME, "RestoreItemsForDocuments", "Get source folder:" + DSS.FileOperationLib.Log.Logging.Str(parentFolder.TargetPath));
                    return ResultCode.ERROR_INTERNAL;
                }

                // Resumed in the finally at the end of the loop on every exit.
                sourceFolder.SuspendWatch();
                try
                {

                // Unlike RestoreItems, the rename setting applies to every accepted source type
                // here.
                bool autoRename = false;
                CfgWfGeneral entity = null;
                MyOptionmanager.GetCfgWfGeneral(out entity);
                if (entity != null)
                {
                    autoRename = entity.uiResolveFilename == (int)EnumWorkFlowResolveFile.ON;
                }

                foreach (DocumentReference dictRef in documentList)
                {
                    DictationLib.WorkItemProperties props = GetWorkItemPropertiesFromCache(sourceFolder, dictRef.FilePath);

                    // Items missing from the cache or without an OriginalLocation are logged only,
                    // not reported to the user.
                    if (props == null || string.IsNullOrEmpty(props.OriginalLocation))
                    {
                        DSS.FileOperationLib.Log.Logging.Warn(CLASSNAME, "RestoreItemsForDocuments", "No OriginalLocation.");
                        continue;
                    }


                    // 落とし先フォルダ
                    Folder destFolder = GetFolder(Path.GetDirectoryName(props.OriginalLocation));
                    // 存在チェック
                    if (destFolder == null)
                    {
                        // The same three destination checks as RestoreItems: unknown folder,
                        // DeviceFolder, or a directory missing on disk each record
                        // ERROR_ITEM_RESTORE_NO_FOLDER.
                        DSS.FileOperationLib.Log.Logging.Warn(CLASSNAME, "RestoreItemsForDocuments", "Get dest folder :" + Path.GetDirectoryName(props.OriginalLocation));
                        AddErrorItemList(ref errorList, props, ResultCode.ERROR_ITEM_RESTORE_NO_FOLDER);
                        continue;
                    }
                    else if (destFolder is DeviceFolder)
                    {
                        DSS.FileOperationLib.Log.Logging.Warn(CLASSNAME, "RestoreItemsForDocuments", "Dest folder is Device. :" + Path.GetDirectoryName(props.OriginalLocation));
                        AddErrorItemList(ref errorList, props, ResultCode.ERROR_ITEM_RESTORE_NO_FOLDER);
                        continue;
                    }
                    else if (!System.IO.Directory.Exists(Path.GetDirectoryName(props.OriginalLocation)))
                    {
                        DSS.FileOperationLib.Log.Logging.Warn(CLASSNAME, "RestoreItemsForDocuments", "Dest folder is not exists. :" + Path.GetDirectoryName(props.OriginalLocation));
                        AddErrorItemList(ref errorList, props, ResultCode.ERROR_ITEM_RESTORE_NO_FOLDER);
                        continue;
                    }
                    // Paired with the ResumeWatch in the inner finally.
                    destFolder.SuspendWatch();
                    try
                    {

                    // ファイル操作クラス
                    FileCopyAutoConvert formulateWorkItemCopy =
                        new FileCopyAutoConvert(new FolderReference(destFolder.TargetPath, destFolder.MyFolderType), props);
                    formulateWorkItemCopy.ConvertFormat = AudioFormat.None;
                    formulateWorkItemCopy.AutoRename = false;
                    formulateWorkItemCopy.NewName = System.IO.Path.GetFileName(props.OriginalLocation);

                    // 既存のファイルのチェック
                    string checkFile = formulateWorkItemCopy.OutputPath;
                    bool isCancel = false;
                    // A clash is settled by the setting (rename) or by the prompt; closing the
                    // prompt without a choice cancels the item.
                    if (File.Exists(checkFile))
                    {
                        if (autoRename)
                        {
                            // 自動処理(リネーム)
                            formulateWorkItemCopy.AutoRename = true; // 改名
                        }
                        else
                        {
                            // リストア先に存在する
                            PromptFileRenameOverwite dialog = new PromptFileRenameOverwite(Path.GetFileName(checkFile));
                            dialog.ShowDialog();
                            if (dialog.SelectedAction == PromptFileRenameOverwite.SelectAction.Renamed)
                            {
                                formulateWorkItemCopy.AutoRename = true; // 改名
                            }
                            else if (dialog.SelectedAction == PromptFileRenameOverwite.SelectAction.Overwitten)
                            {
                                formulateWorkItemCopy.AutoRename = false; // 上書き
                            }
                            else
                            {
                                // キャンセル
                                isCancel = true;
                            }
                        }
                    }

                    // A cancelled item is neither copied nor reported as an error.
                    if (isCancel)
                    {
                        destFolder.ResumeWatch();
                        continue;
                    }


                    // ファイルコピー
                    bool addToWorkItemProperties = (sourceFolder.MyFolderType != FolderType.DocumentEMail
                        && sourceFolder.MyFolderType != FolderType.DocumentFTP);

                    WorkItemProperties outputProps = null;//コピー後のworkitem
                    WorkItemProperties deleteItem = null;//上書きの時の古いworkitem
                    ResultCode result = formulateWorkItemCopy.Execute(addToWorkItemProperties, out outputProps, out deleteItem);
                    // A failed copy is skipped without an errorList entry.
                    if (result != ResultCode.SUCCESS)
                    {
                        destFolder.ResumeWatch();
                        continue;
                    }

                    FileOperation.Instance.Processor.OperationLog.ItemRestored(props, sourceFolder, destFolder);
                    
                    // The overwritten entry is removed before the copy is added, keeping one cache
                    // entry per file.
                    lock (destFolder.workItemSync)
                    {
                        // 上書き指示が行われたWorkItemの管理情報を取り除く
                        if (deleteItem != null)
                        {
                            destFolder.DeleteItem(deleteItem, DSS.FolderLib.Folder.EventType.Innner);
                        }

                        // Folderのアイテム追加するのが１ファイルのコピーごとに必要。
                        destFolder.AddItem(outputProps, DSS.FolderLib.Folder.EventType.Innner);
                    }
                    // Marks that at least one document reached the destination cache, which
                    // triggers the change notice after the lock.
                    isItemMoved = true;

                    }
                    finally
                    {
                    destFolder.ResumeWatch();
                    }
                }
                }
                finally
                {
                sourceFolder.ResumeWatch();
                }
            }

            if (isItemMoved)
            {
                SyncNotify notify = new SyncNotify();
                notify.ChangedItemNotice();
            }

            // Errors are shown with ERROR_PARTLY while the method returns SUCCESS.
            ShowErrorItemList(errorList, ResultCode.ERROR_PARTLY);

            return ResultCode.SUCCESS;
        }

        /// <summary>
        /// Items nuance
        /// </summary>
        /// <param name="parentFolder">flolder of dest </param>
        /// <param name="dictationList">Source List</param>
        /// <returns></returns>
        public ResultCode DNSItems(FolderReference parentFolder, List<DictationReference> dictationList, DateTime started, out CommandSpecification commandSpec)
        {
            // Validates each dictation, may ask the user about its status or its typist, and then
            // starts one async DNSDictationCommand for the items that remain. commandSpec stays
            // null unless validation leaves at least one item.
            commandSpec = null;
            string thisMethod = "DNSItems";

            if (parentFolder == null || dictationList == null)
            {
                // Insufficient argument.
                DSS.FileOperationLib.Log.Logging.Error(CLASSNAME, thisMethod, ResultCode.ERROR_INVALID_ARGUMENT.ToString());
                return ResultCode.ERROR_INVALID_ARGUMENT;
            }

            // Checked before the working check and before any item is looked at; when it fails,
            // nothing else runs.
            if (!DragonSpeech.IsValid())
            {
                DSS.FileOperationLib.Log.Logging.Error(CLASSNAME, thisMethod, ResultCode.ERROR_NOT_SUPPORTED_COMBINATION.ToString());
                return ResultCode.ERROR_NOT_SUPPORTED_COMBINATION;
            }

            // Only one StartDNS command may be registered at a time; a second request returns
            // ERROR_PARTLY without touching the list.
            if (IsWorking(AsyncCommand.StartDNS))
            {
                DSS.FileOperationLib.Log.Logging.Warn(CLASSNAME, thisMethod, msgWorking);
                return ResultCode.ERROR_PARTLY;
            }

            DSS.FileOperationLib.Log.Logging.Info(CLASSNAME, thisMethod + ":1", DSS.FileOperationLib.Log.Logging.Args(dictationList, started));

            // バリデーション
            List<DSS.FileOperationLib.CommandProc.ERROR_WORKITEM> errorList = new List<DSS.FileOperationLib.CommandProc.ERROR_WORKITEM>();
            List<DictationReference> validItemList = new List<DictationReference>();
            foreach (DictationReference dictRef in dictationList)
            {
                // Copied to a local because a foreach variable cannot be passed by ref;
                // GetLatestDictation may replace it with current data, and the later checks and
                // the command use that result.
                DictationReference item = dictRef;
                GetLatestDictation(ref item);

                // The instruction-comment check runs only when the first validation passes; the
                // first failing code is the one recorded for the item.
                ResultCode ret = ValidateExecuteCommand.ValidateCommnad(item, parentFolder, MainCommand.DNS, this.MyModuleType);

                if (ret == ResultCode.SUCCESS)
                {
                    ret = FileOperation.Instance.Processor.ValidateCommandFromInstructionComment(item, parentFolder, MainCommand.DNS);
                }

                if (ret != ResultCode.SUCCESS)
                {
                    ERROR_WORKITEM errItem = new ERROR_WORKITEM();
                    errItem.item = item;
                    errItem.code = ret;
                    errorList.Add(errItem);
                    continue;
                }

                // Cancel drops the item without an error entry. OK first resets it to
                // BEFORE/RECORDED; executeResult is not read, and the item then goes on to the
                // next check.
                if (ValidateExecuteCommand.IsShowDialogOfUnacceptableStatus(item, parentFolder, MainCommand.DNS, this.MyModuleType))
                {
                    string fmt = Glossary.GetString(3057);
                    string str1 = String.Format(fmt, item.FileName, item.DictationStatus);
                    System.Text.StringBuilder buf = new System.Text.StringBuilder();
                    buf.Append(str1);
                    buf.Append("\n");
                    buf.Append(Glossary.GetString(3058));

                    if (MessageBox.Show(buf.ToString(), Glossary.GetString(2784), MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
                    {
                        continue;
                    }

                    // 状態を「未着手」にする
                    CommandSpecification executeResult;
                    ChangeDictationProcessStatus(item, Common.DictationProcess.BEFORE, Common.DictationStatus.RECORDED, out executeResult);
                }

                // Cancel here drops the item even if its status was already reset above.
                if (ValidateExecuteCommand.IsShowDialogOfOthersTranscription(item, parentFolder, MainCommand.DNS, this.MyModuleType))
                {
                    string fmt = Glossary.GetString(3289);
                    string msg = String.Format(fmt, item.FileName, item.TypistID);

                    if (MessageBox.Show(msg, Glossary.GetString(2784), MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
                    {
                        continue;
                    }
                }

                validItemList.Add(item);
            }

            // Errors are reported before the empty-list check, so the user sees them even when no
            // item remains.
            if (errorList != null && errorList.Count > 0)
            {
                NotifySyncCommandError(ResultCode.ERROR_PARTLY, errorList);
            }

            // Reached when every item failed validation or was cancelled; commandSpec is still
            // null.
            if( validItemList.Count < 1 )
            {
                DSS.FileOperationLib.Log.Logging.Error(CLASSNAME, thisMethod, ResultCode.ERROR_NO_EXEC_ITEM.ToString());
                return ResultCode.ERROR_NO_EXEC_ITEM;
            }

            DSS.FileOperationLib.Log.Logging.Info(CLASSNAME, thisMethod + ":2", DSS.FileOperationLib.Log.Logging.Args(validItemList, started));

            // Set before Start, so if Start fails, ERROR_INTERNAL is returned with commandSpec
            // already assigned.
            commandSpec = new CommandSpecification(false, AsyncCommand.StartDNS);
            DNSDictationParam parameter = new DNSDictationParam();
            parameter.DictationList = validItemList;
            DNSDictationCommand asyncCommand = new DNSDictationCommand(started);
            if (!asyncCommand.Start(parameter, false))
            {
                DSS.FileOperationLib.Log.Logging.Warn(CLASSNAME, thisMethod, msgAsyncCommandStartError);
                return ResultCode.ERROR_INTERNAL;
            }

            // The started command is added to workingCommand under StartDNS while holding
            // workingCommandSync.
            lock (workingCommandSync)
            {
                this.workingCommand.Add(asyncCommand, AsyncCommand.StartDNS);
            }

            return ResultCode.SUCCESS;
        }

        /// <summary>
        /// Items nuance for Training
        /// </summary>
        /// <param name="parentFolder">flolder of dest </param>
        /// <param name="dictationList">Source List</param>
        /// <returns></returns>
        public ResultCode DNSItemsForTraining(FolderReference parentFolder, List<DictationReference> dictationList, DateTime started, out CommandSpecification commandSpec)
        {
            // Same start-and-register flow as DNSItems under AsyncCommand.StartDNSforTraining, but
            // with no per-item validation, no refresh and no dialogs: the caller's list is used as
            // given.
            commandSpec = null;
            string thisMethod = "DNSItemsForTraining";

            if (parentFolder == null || dictationList == null)
            {
                // Insufficient argument.
                DSS.FileOperationLib.Log.Logging.Error(CLASSNAME, thisMethod, ResultCode.ERROR_INVALID_ARGUMENT.ToString());
                return ResultCode.ERROR_INVALID_ARGUMENT;
            }

            if (!DragonSpeech.IsValid())
            {
                DSS.FileOperationLib.Log.Logging.Error(CLASSNAME, thisMethod, ResultCode.ERROR_NOT_SUPPORTED_COMBINATION.ToString());
                return ResultCode.ERROR_NOT_SUPPORTED_COMBINATION;
            }

            // Only one StartDNSforTraining command may be registered at a time; a second request
            // returns ERROR_PARTLY.
            if (IsWorking(AsyncCommand.StartDNSforTraining))
            {
                DSS.FileOperationLib.Log.Logging.Warn(CLASSNAME, thisMethod, msgWorking);
                return ResultCode.ERROR_PARTLY;
            }


            DSS.FileOperationLib.Log.Logging.Info(CLASSNAME, thisMethod + ":1", DSS.FileOperationLib.Log.Logging.Args(dictationList, started));

            List<DictationReference> validItemList = new List<DictationReference>();

            // validItemList now refers to the caller's list object itself, not a copy.
            validItemList = dictationList;

            // An empty input list ends here with ERROR_NO_EXEC_ITEM and commandSpec null.
            if (validItemList.Count < 1)
            {
                DSS.FileOperationLib.Log.Logging.Error(CLASSNAME, thisMethod, ResultCode.ERROR_NO_EXEC_ITEM.ToString());
                return ResultCode.ERROR_NO_EXEC_ITEM;
            }

            DSS.FileOperationLib.Log.Logging.Info(CLASSNAME, thisMethod + ":2", DSS.FileOperationLib.Log.Logging.Args(validItemList, started));

            // As in DNSItems, commandSpec is assigned before Start and stays assigned if Start
            // fails.
            commandSpec = new CommandSpecification(false, AsyncCommand.StartDNSforTraining);
            DNSDictationParam parameter = new DNSDictationParam();
            parameter.DictationList = validItemList;
            DNSDictationCommandForTraining asyncCommand = new DNSDictationCommandForTraining(started);
            if (!asyncCommand.Start(parameter, false))
            {
                DSS.FileOperationLib.Log.Logging.Warn(CLASSNAME, thisMethod, msgAsyncCommandStartError);
                return ResultCode.ERROR_INTERNAL;
            }

            // Registered under StartDNSforTraining while holding workingCommandSync, as DNSItems
            // does for StartDNS.
            lock (workingCommandSync)
            {
                this.workingCommand.Add(asyncCommand, AsyncCommand.StartDNSforTraining);
            }

            return ResultCode.SUCCESS;
        }

    }
}

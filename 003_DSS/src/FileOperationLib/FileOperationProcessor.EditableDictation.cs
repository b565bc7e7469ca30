/*
 * Builds the dictation that the transcription module edits or records into. It is either a new
 * empty item in the local recording tray or one taken from an existing dictation.
 * GetEditableDictation checks the module type, the recording tray and whether the source is
 * online, then holds a file access authority on the source file. It checks command rules and may
 * ask the user to confirm. Under PCFolderRootSync and then the source folder's workItemSync it
 * copies or converts the file into the tray, updates the folder item lists and the management XML,
 * and works out the default save folder. GetEditableDictationForCapture creates a new
 * editing-state item with a given name in a given folder. Both methods record an EditJobHistory
 * entry and use a sequential name when the target file already exists.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using DSS.FileOperationLib.Log;
using DSS.DictationLib;
using DSS.DictationXMLLib;
using DSS.FolderLib;
using DSS.FileOperationLib;
using DSS.DeviceOperation;
using DSS.UtilityLib;
using DSS.CommonGUILib;
using DSS.GUIResourceLib;
using DSS.WorkflowLib;

namespace DSS.FileOperationLib
{
    /// <summary>
    /// File操作を処理を分割したもの。
    /// </summary>
    internal partial class FileOperationProcessor
    {
        /// <summary>
        /// 指定されたフォルダから編集対象口述を作成。<br/>序盤に排他。
        /// </summary>
        /// <param name="targetDictation">編集対象口述</param>
        /// <param name="editableDictation">編集作成口述</param>
        /// <param name="defaultSaveFolder">編集対象口述のもともとの置き場(PC側)</param>
        /// <returns></returns>
        internal ResultCode GetEditableDictation(DictationReference targetDictation, out DictationReference editableDictation, out FolderReference defaultSaveFolder)
        {
            // The out parameters are cleared first, so every early return leaves them null unless
            // a later step sets them.
            editableDictation = null;
            defaultSaveFolder = null;

            // The recording tray is where new and copied dictations go, and a missing tray stops
            // the method before any source file is touched.
            Folder localRecordingFolder = GetFolderFromType(FolderType.RecordingTray);

            Folder asFolder = null;

            // Only the transcription module may create editable dictations; any other module gets
            // NotTranscriptionModule before any folder or file is accessed.
            if (MyModuleType != ModuleType.TranscriptionModule)
            {
                Logging.Error(CLASSNAME, "GetEditableDictation", ResultCode.FolderOperationProcessor_NotTranscriptionModule.ToString());
                return ResultCode.FolderOperationProcessor_NotTranscriptionModule;
            }

            if (localRecordingFolder == null)
            {
                Logging.Error(CLASSNAME, "GetEditableDictation", ResultCode.FolderOperationProcessor_GetTargetFolderError.ToString());
                return ResultCode.FolderOperationProcessor_GetTargetFolderError;
            }

            // A null target means a brand-new recording, so the online check runs only for an
            // existing dictation; an offline source is reported to listeners through
            // NotifySyncCommandError and also returned as DMP_Offline_Source.
            if (targetDictation != null
                && !FolderAccessChecker.GetInstance().IsOnline(targetDictation.FolderPath))
            {
                NotifySyncCommandError(ResultCode.DMP_Offline_Source, targetDictation);
                return ResultCode.DMP_Offline_Source;
            }

            //CreateEditDictation系のトランザクション開始
            FileAccessAuthority faa = FileAccessAuthority.GetAuthority(targetDictation != null ? targetDictation.FilePath : null);
            // The finally block at the end disposes the file access authority on every path out of
            // this block, including exceptions.
            try
            {
                // The reference is refreshed before validation, so the rule checks and dialogs
                // below see the dictation's current status and typist rather than the values the
                // caller held.
                GetLatestDictation(ref targetDictation);

                FolderReference targetFolderReference = null;
                if (targetDictation != null)
                {
                    CreateFolderReference(out targetFolderReference, targetDictation.FolderPath);
                    // The general E_Edit rules run first, and the instruction-comment rules run
                    // only when they pass, so the first failing code is the one reported.
                    ResultCode rc = ValidateExecuteCommand.ValidateCommnad(targetDictation, targetFolderReference, MainCommand.E_Edit, MyModuleType);

                    //音声向けのチェックを追加
                    if (rc == ResultCode.OK)
                    {
                        rc = FileOperation.Instance.Processor.ValidateCommandFromInstructionComment(targetDictation, targetFolderReference, MainCommand.E_Edit);
                    }

                    if (rc != ResultCode.OK)
                    {
                        // On a rejected edit the authority is released first. The folder's cached
                        // properties for this ID are then pushed back through ChangeItem and a
                        // change notice, so views show the item's current state.
                        faa.Dispose();

                        Folder itemSourceFolder = null;
                        WorkItemProperties latestItemSource = null;
                        DictationReference latestItem = null;

                        itemSourceFolder = GetFolder(System.IO.Path.GetDirectoryName(targetDictation.IDString));
                        itemSourceFolder.WorkItems.TryGetValue(targetDictation.IDString, out latestItemSource);

                        latestItem = new DictationReference(latestItemSource);
                        itemSourceFolder.ChangeItem(latestItem, Folder.EventType.Innner);

                        SyncNotify sn = new SyncNotify();
                        sn.ChangedItemNotice();

                        // The real validation code goes only to NotifySyncCommandError; the caller
                        // gets the fixed code on the next line for any rule failure.
                        NotifySyncCommandError(rc, targetDictation);

                        return ResultCode.FolderOperationProcessor_NotTranscriptionModule;
                    }

                    // For a status that needs confirmation, the message shows the file name and
                    // current status followed by a data-integrity note. Cancel stops with
                    // Excution_Stop; OK forces the dictation to E_Editing with no process before
                    // the method continues.
                    if (ValidateExecuteCommand.IsShowDialogOfUnacceptableStatus(targetDictation, targetFolderReference, MainCommand.E_Edit, MyModuleType))
                    {
                        string message_69 = Glossary.GetString((int)MessageTag.Q_Scan_In_Transcriptionist);
                        string message = string.Format(message_69, targetDictation.FileName, targetDictation.DictationStatus);
                        StringBuilder sb = new StringBuilder();
                        sb.Append(message);
                        sb.Append("\n");
                        sb.Append(Glossary.GetString((int)MessageTag.Q_Data_Integrity));

                        if (MessageBox.Show(sb.ToString(), Glossary.GetString((int)MessageTag.MessageBoxCaption_Attention), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                        {
                            return ResultCode.Excution_Stop;
                        }

                        // The command specification from ChangeDictationProcessStatus is not used
                        // here.
                        CommandSpecification dummy;
                        ChangeDictationProcessStatus(targetDictation, DictationProcess.E_None, DictationStatus.E_Editing, out dummy);
                    }

                    // When another typist's transcription is detected, the message names that
                    // TypistID; answering No stops with Excution_Stop and nothing has been changed
                    // yet.
                    if (ValidateExecuteCommand.IsShowDialogOfOthersTranscription(targetDictation, targetFolderReference, MainCommand.E_Edit, MyModuleType))
                    {
                        string message_68 = Glossary.GetString((int)MessageTag.Q_Scan_Identify);
                        string message = string.Format(message_68, targetDictation.FileName, targetDictation.TypistID);

                        if (MessageBox.Show(message, Glossary.GetString((int)MessageTag.MessageBoxCaption_Attention), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                        {
                            return ResultCode.Excution_Stop;
                        }
                    }
                }

                // The logged argument is the file name, or null when a new recording is being
                // created.
                Logging.Info(CLASSNAME, "GetEditableDictation", Logging.Args(targetDictation != null ? Logging.Str(targetDictation.FileName) : null));
                //編集履歴ログのインスタンスを生成
                EditJobHistory edtlog = new EditJobHistory();
                // Editor is the machine name plus the logged-on user. Kind is GetFile for an
                // existing dictation and CreateFile for a new one. This one entry is appended to
                // the item's edit history in either branch below.
                edtlog.Editor = new UserInfo(System.Environment.MachineName, System.Environment.UserName);    // 編集者
                edtlog.Kind = targetDictation != null ? EditJobHistory.JobKind.GetFile : EditJobHistory.JobKind.CreateFile; // 編集種別
                edtlog.Category = EditJobHistory.HistoryKind.Speech;    // 履歴種別
                edtlog.EditDate = System.DateTime.Now;	// 編集日時

                // The recording tray watch is suspended so that files created or copied below are
                // not picked up as external changes. Every early return after this point must
                // resume it. The returns inside the inner lock and on Excution_Stop do so as well.
                localRecordingFolder.SuspendWatch();

                // A new recording gets fresh Dictation properties whose history holds only this
                // entry; no file is created here, only the reference and its target path.
                if (targetDictation == null)
                {
                    WorkItemProperties newDictation = new WorkItemProperties(WorkItemKind.Dictation);
                    newDictation.EditHistory = new Queue<EditJobHistory>();
                    newDictation.EditHistory.Enqueue(edtlog);
                    editableDictation = new DictationReference(newDictation);
                    // The name comes from the generator with no source name, the default priority
                    // status and the current time for both time arguments, plus the extension
                    // configured for new recordings.
                    editableDictation.FileName = fleNameGenerator.GetFileName(null, newDictation.PriorityStatus, System.DateTime.Now, System.DateTime.Now)
                                                 + GetNewRecordingExtension();
                    editableDictation.FolderPath = localRecordingFolder.TargetPath;

                    string validatedName = editableDictation.FilePath;
                    // When PlasticMaxPath returns true it has rewritten the full path through its
                    // ref argument; only the file name part of the result is kept, and the folder
                    // stays the recording tray.
                    if (Path2.PlasticMaxPath(ref validatedName))
                    {
                        editableDictation.FileName = Path.GetFileName(validatedName);
                    }

                    // If a file with that name already exists, GetSequentialName supplies a
                    // numbered alternative; if it fails, the clashing name is kept as is.
                    if (File.Exists(editableDictation.FilePath))
                    {
                        string destinationFile = string.Empty;
                        ResultCode rc = FilenameGenerater.GetSequentialName(out destinationFile, editableDictation.FilePath);
                        if (rc == ResultCode.OK)
                        {
                            editableDictation.FileName = Path.GetFileName(destinationFile);
                        }
                    }
                }
                else
                {
                    WorkItemProperties newDictation = null;
                    // Locks are taken in the order PCFolderRootSync, then the source folder's
                    // workItemSync, and both are held until the copy and the XML updates finish.
                    lock (PCFolderRootSync)
                    {
                        // GetFolderAutoJudge finds the folder object that owns the source file
                        // path; if there is none, the tray watch is resumed and
                        // GetTargetFolderError is returned.
                        asFolder = GetFolderAutoJudge(null, targetDictation.FilePath);

                        if (asFolder == null)
                        {
                            Logging.Error(CLASSNAME, "GetEditableDictation", "Get source folder:" + Logging.Str(targetDictation.IDString));
                            localRecordingFolder.ResumeWatch();
                            return ResultCode.FolderOperationProcessor_GetTargetFolderError;
                        }

                        if (asFolder.WorkItems == null)
                        {
                            Logging.Error(CLASSNAME, "GetEditableDictation", "No Workitems");
                            localRecordingFolder.ResumeWatch();
                            return ResultCode.FolderOperationProcessor_GetTargetFolderError;
                        }

                        FileInfo srcfl = null;

                        // ファイルの加工対象のチェック
                        ResultCode getEditableDictationinfo = FileOperationUtilities.FilePreCheckDelete(targetDictation.FilePath, out srcfl);
                        // The source file must pass FilePreCheckDelete before it is processed; any
                        // other result code is returned to the caller unchanged, after the tray
                        // watch is resumed.
                        if (getEditableDictationinfo != ResultCode.OK)
                        {
                            Logging.Warn(CLASSNAME, "GetEditableDictation", "FileAccessCheck Fail" + getEditableDictationinfo.ToString());
                            localRecordingFolder.ResumeWatch();
                            return getEditableDictationinfo;
                        }

                        //asImportを排他する
                        lock (asFolder.workItemSync)
                        {
                            // A missing key and a null value are both treated as the item not
                            // existing in the source folder.
                            if (!asFolder.WorkItems.TryGetValue(targetDictation.IDString, out newDictation) || newDictation == null)
                            {
                                Logging.Error(CLASSNAME, "GetEditableDictation", "Get item:" + Logging.Str(targetDictation.IDString));
                                localRecordingFolder.ResumeWatch();
                                return ResultCode.FolderOperationProcessor_GetTargetFolderError;
                            }

                            // A snapshot of the target is stored in the processor's
                            // previousDictationInfo field before its status is changed below.
                            previousDictationInfo = new PreviousDictationInfo(targetDictation);

                            editableDictation = new DictationReference(newDictation);

                            //再生用口述のステータスを「E_Edit」に変更
                            editableDictation.DictationProcess = DictationProcess.E_None;
                            // The editable copy is set to no process and E_Editing, and these
                            // values are written later to its management XML.
                            editableDictation.DictationStatus = DictationStatus.E_Editing;

                            // Items loaded without any history have a null queue, so one is
                            // created before the new entry is appended.
                            if (editableDictation.EditHistory == null)
                            {
                                ((WorkItemProperties)editableDictation).EditHistory = new Queue<EditJobHistory>();
                            }
                            ((WorkItemProperties)editableDictation).EditHistory.Enqueue(edtlog);

                            // For a source that is not on a device, the source item itself is also
                            // marked as editing, and its voice folder entry is updated; device
                            // items skip both steps.
                            if (!IsDeviceFolder(targetDictation.FolderPath))
                            {
                                FileOperationUtilities.ChangeDictationProcessStatus(targetDictation, DictationProcess.E_None, DictationStatus.E_Editing, false, true);

                                //転記中の音声のWorkItemのstatus数値を更新
                                //既にローカルにあるファイルであってもしないよりはしたほうが良い。
                                SetVoiceFolderItem(targetDictation);
                            }

                            // The file access authority is released here, before the source file
                            // is copied or converted.
                            faa.Dispose();

                            //--- 呼び出し元がアルバム以外の時だけコピーする
                            if (asFolder.MyFolderType != FolderType.RecordingTray)
                            {
                                // GetResolveFileName checks the tray for a file with the same name
                                // and returns the action to take (Idle, None, Rename or Overwrite)
                                // with the destination path to use.
                                string destinationFullPath = string.Empty;
                                FileOperationUtilities.ResolveFileAction resolveRet = FileOperationUtilities.GetResolveFileName(
                                    Path2.Combine(localRecordingFolder.TargetPath, newDictation.FileName), out destinationFullPath, true);

                                // Idle or an empty destination means the user or the resolver
                                // stopped the operation; the editable reference is reset so the
                                // caller receives null along with Excution_Stop.
                                if (resolveRet == FileOperationUtilities.ResolveFileAction.Idle || string.IsNullOrEmpty(destinationFullPath))
                                {
                                    Logging.Info(CLASSNAME, "GetEditableDictation", "Resolve filenameによる処理中断");
                                    editableDictation = null;
                                    localRecordingFolder.ResumeWatch();
                                    return ResultCode.Excution_Stop;
                                }
                                else if (resolveRet == FileOperationUtilities.ResolveFileAction.Overwrite)
                                {
                                    // On Overwrite the reference is pointed at the existing tray
                                    // file, and that file's set is deleted before the copy
                                    // replaces it.
                                    editableDictation.FolderPath = localRecordingFolder.TargetPath;
                                    editableDictation.FileName = Path.GetFileName(destinationFullPath);

                                    FileOperationUtilities.DeleteItemFileSet(editableDictation);
                                }

                                //日付が設定されるタイミングを遅らせる必要がある為、asImport中の日付書換動作を抑制する
                                asFolder.SuspendWatch();
                                // isFromDevice is declared outside the try because it is still
                                // needed after the finally, to decide whether the source item is
                                // removed.
                                bool isFromDevice;
                                // The try/finally makes sure the source folder's watch is resumed
                                // even if the copy or conversion throws.
                                try
                                {

                                FolderReference localRecordingFolderReference = new FolderReference(localRecordingFolder.TargetPath, FolderType.RecordingTray);

                                //デバイス経由じゃないからファイルを移動してAS/PCフォルダからアイテム削除する必要

                                isFromDevice = IsDeviceFolder(newDictation.FilePath);

                                // Device items go through conversion with AutoRename taken from
                                // the resolve result and a fixed target format. Other items are
                                // copied under the resolved name. The Execute argument is true for
                                // the device path and false for the other.
                                if (isFromDevice)
                                {
                                    FileCopyAutoConvert convertFileOpe = new FileCopyAutoConvert(localRecordingFolderReference, newDictation);

                                    // ファイルの上書き確認がYesの場合、名称を変更する
                                    if (resolveRet == FileOperationUtilities.ResolveFileAction.Rename)
                                    {
                                        // Only Rename turns on automatic renaming; None and
                                        // Overwrite keep the source name.
                                        convertFileOpe.AutoRename = true;
                                    }
                                    else
                                    {
                                        convertFileOpe.AutoRename = false;
                                    }

                                    // The code named E_WMA, which 020's AudioFormat does not have; the WMA stored code
                                    // for 44.1 kHz 32 kbps mono is taken (a guess at the old value).
                                    convertFileOpe.ConvertFormat = OptionManagement.AudioFormat.WMA32kbps4410kHzMonoCBR;
                                    WorkItemProperties workitem = null;
                                    WorkItemProperties oldItem = null;
                                    // The new and old work items returned by Execute are not used;
                                    // the tray item is built from the management XML below.
                                    convertFileOpe.Execute(true, out workitem, out oldItem);
                                }
                                else
                                {
                                    // The plain copy sets NewName from the resolved destination,
                                    // so a rename or overwrite decided above takes effect.
                                    FileCopyAutoConvert fileCopyOpe = new FileCopyAutoConvert(localRecordingFolderReference, newDictation);
                                    fileCopyOpe.NewName = Path.GetFileName(destinationFullPath);

                                    WorkItemProperties workitem = null;
                                    WorkItemProperties oldItem = null;
                                    fileCopyOpe.Execute(false, out workitem, out oldItem);
                                }

                                }
                                finally
                                {
                                asFolder.ResumeWatch();
                                }

                                // Only items that did not come from a device are removed from the
                                // source folder's list; device items stay listed there.
                                if (!isFromDevice)
                                {
                                    asFolder.DeleteItem(newDictation, Folder.EventType.Innner);
                                }


                                // DictationXMLファイル（管理ファイル）を取得
                                DictationXML targetManageFile = new DictationXML(destinationFullPath);
                                // The destination's management XML stays locked while it is read
                                // and rewritten, and the finally releases the lock even if saving
                                // throws.
                                targetManageFile.Lock();
                                try
                                {

                                // 最新の情報を取得する
                                if (targetManageFile.LoadFromManageFile())
                                {
                                    // When the XML loads, its folder path, file name and moved
                                    // date replace the values set earlier. OriginalLocation is set
                                    // to the source path on both the reference and the XML, and
                                    // the XML is checked before it is saved.
                                    editableDictation.FolderPath = targetManageFile.FolderPath;
                                    editableDictation.FileName = targetManageFile.FileName;
                                    editableDictation.LastMovedDate = targetManageFile.LastMovedDate;
                                    ((WorkItemProperties)editableDictation).OriginalLocation = targetDictation.FilePath;
                                    targetManageFile.OriginalLocation = targetDictation.FilePath;
                                    targetManageFile.ValidateDictationXML("GetEditableDictation -1");
                                    targetManageFile.Save(editableDictation);
                                }
                                else
                                {
                                    // If the XML cannot be loaded, only the folder is set to the
                                    // tray; the file name stays as set earlier and
                                    // OriginalLocation is still recorded on the reference.
                                    editableDictation.FolderPath = localRecordingFolder.TargetPath;
                                    ((WorkItemProperties)editableDictation).OriginalLocation = targetDictation.FilePath;
                                }

                                }
                                finally
                                {
                                targetManageFile.Unlock();
                                }

                                // With None or Rename the tray gets a new item; with Overwrite the
                                // existing tray item with that name is changed instead.
                                if (resolveRet == FileOperationUtilities.ResolveFileAction.None
                                    || resolveRet == FileOperationUtilities.ResolveFileAction.Rename)
                                {
                                    localRecordingFolder.AddItem(editableDictation, Folder.EventType.Innner);
                                }
                                else
                                {
                                    localRecordingFolder.ChangeItem(editableDictation, Folder.EventType.Innner);
                                }

                                // The operation log records the move from the source folder to the
                                // recording tray, using the source item's properties.
                                FileOperation.Instance.Processor.OperationLog.ItemMoved(newDictation, asFolder, localRecordingFolder);
                            }
                            else
                            {
                                // When the source already is the recording tray, nothing is copied
                                // and the existing tray item is only updated with the editing
                                // state.
                                localRecordingFolder.ChangeItem(editableDictation, Folder.EventType.Innner);
                            }

                            // Header edit information is updated from both the editable reference
                            // and the source item, whether or not a copy took place.
                            UpdateHeaderEditInfo(editableDictation, newDictation);

                            // 作成されたファイルにロックをかけ、XMLファイルにステータスを書き込む
                            DictationXML editableInnerFile = new DictationXML(editableDictation.FilePath);
                            // On both the copy path and the in-tray path, the editable file's XML
                            // is locked, reloaded, and given the process, status and full edit
                            // history, then checked and saved.
                            editableInnerFile.Lock();
                            try
                            {
                            editableInnerFile.LoadFromManageFile();
                            editableInnerFile.DictationProcess = editableDictation.DictationProcess;
                            editableInnerFile.DictationStatus = editableDictation.DictationStatus;
                            editableInnerFile.EditHistory = editableDictation.EditHistory;
                            editableInnerFile.ValidateDictationXML("GetEditableDictation -2");
                            editableInnerFile.Save(editableDictation);
                            }
                            finally
                            {
                            editableInnerFile.Unlock();
                            }
                        }

                        // The default save folder is chosen in this order: the source folder when
                        // it is not the tray; then the folder that owns OriginalLocation; then the
                        // destination folder in the direct-recording settings. If none is found,
                        // it stays null.
                        if (editableDictation != null)
                        {
                            // defaultSaveFolder の設定
                            // ASフォルダから来た場合は、振り分け対象なのでasフォルダをそのまま入れる
                            if (asFolder.MyFolderType != FolderType.RecordingTray)
                            {
                                GetPCFolderReference(out defaultSaveFolder, asFolder, false);
                            }
                            // defaultSavedFolder が空の場合は、元のフォルダのままの位置を入れる
                            else if (!string.IsNullOrEmpty(editableDictation.OriginalLocation))
                            {
                                // If no folder owns the original location, defaultSaveFolder is
                                // left null.
                                Folder DefaultFolder = GetFolderAutoJudge(null, editableDictation.OriginalLocation);
                                if (DefaultFolder != null)
                                {
                                    GetPCFolderReference(out defaultSaveFolder, DefaultFolder, false);
                                }
                            }
                            // 上記以外は、基本設定のパスから入れる
                            else
                            {
                                OptionManagement.CfgWfDirectRecording direct_recording_Opt = null;
                                FolderManageInfo folderManageinfo_Opt = null;
                                // A missing direct-recording setting, or a destination name the
                                // folder design does not know, also leaves defaultSaveFolder null.
                                MyOptionmanager.GetCfgWfDirectRecording(out direct_recording_Opt);
                                if (direct_recording_Opt != null)
                                {
                                    folderManageinfo_Opt = this.folderDesignFacade.GetSelectFolder(direct_recording_Opt.strDestinationFolder);
                                }
                                if (folderManageinfo_Opt != null)
                                {
                                    GetPCFolderReference(out defaultSaveFolder, folderManageinfo_Opt.FolderType, false);
                                }
                            }
                        }

                        // One change notice is sent after the whole existing-dictation branch, so
                        // views reload the tray and the source folder together.
                        SyncNotify snf = new SyncNotify();
                        snf.ChangedItemNotice();
                    }
                }
            }
            finally
            {
                // faa is disposed here on every exit from the try, including the returns inside
                // the locks.
                if (faa != null)
                    faa.Dispose();
            }

            // OK is reached for both a new recording and an existing dictation; in the
            // new-recording case only the reference exists and no file has been written.
            return ResultCode.OK;
        }

        /// <summary>
        /// 指定したフォルダから編集(録音)対象口述を作成する
        /// （音声口述予定用）
        /// </summary>
        /// <param name="targetFolderRef">編集(録音)対象口述を作成するフォルダ情報</param>
        /// <param name="fileName">編集(録音)対象口述のファイル名</param>
        /// <param name="editableDictationRef">編集(録音)対象口述作成結果を格納する出力パラメータ</param>
        /// <returns></returns>
        internal ResultCode GetEditableDictationForCapture(FolderReference targetFolderRef, string fileName, out DictationReference editableDictationRef)
        {
            editableDictationRef = null;
            WorkItemProperties editableDictation = null;

            //引数チェック
            if (targetFolderRef == null || targetFolderRef.TargetPath == null
                || targetFolderRef.TargetPath.PathIs == null
                || fileName == null)
            {
                // A null folder reference, path, underlying path string or file name is rejected
                // before the module check or any logging.
                Logging.Error(CLASSNAME, "GetEditableDictationForCapture", ResultCode.FolderOperationProcessor_InvalidArgumentSpecified.ToString());
                return ResultCode.FolderOperationProcessor_InvalidArgumentSpecified;
            }
            // As in GetEditableDictation, only the transcription module may create editable
            // dictations.
            if (this.MyModuleType != ModuleType.TranscriptionModule)
            {
                Logging.Error(CLASSNAME, "GetEditableDictationForCapture", ResultCode.FolderOperationProcessor_NotTranscriptionModule.ToString());
                return ResultCode.FolderOperationProcessor_NotTranscriptionModule;
            }

            //ログ出力
            Logging.Info(CLASSNAME, "GetEditableDictationForCapture", Logging.Args(Logging.Str(targetFolderRef.TargetPath)));

            //編集履歴ログのインスタンスを生成
            EditJobHistory edtlog = new EditJobHistory();
            // Kind is always CreateFile here, because this method never takes an existing
            // dictation.
            edtlog.Editor = new UserInfo(System.Environment.MachineName, System.Environment.UserName);    // 編集者
            edtlog.Kind = EditJobHistory.JobKind.CreateFile; // 編集種別
            edtlog.Category = EditJobHistory.HistoryKind.Speech;    // 履歴種別
            edtlog.EditDate = System.DateTime.Now;	// 編集日時

            Folder targetFolder = null;
            // The folder lookup, the watch suspension and the item creation all happen under
            // PCFolderRootSync.
            lock (this.PCFolderRootSync)
            {
                //編集対象フォルダ取得
                targetFolder = GetFolderFromPath(targetFolderRef.TargetPath.PathIs);
                // An unknown path returns before the watch is suspended, so a failed lookup leaves
                // the folder's watch unchanged.
                if (targetFolder == null)
                {
                    Logging.Error(CLASSNAME, "GetEditableDictationForCapture", "Get folder:" + Logging.Str(targetFolderRef.TargetPath));
                    return ResultCode.FolderOperationProcessor_GetTargetFolderError;
                }

                //編集対象フォルダの監視を停止
                targetFolder.SuspendWatch();

                //編集対象口述作成
                editableDictation = new WorkItemProperties(WorkItemKind.Dictation);
                // The new item starts directly in E_Editing with no process, and its history holds
                // only this creation entry.
                editableDictation.EditHistory = new Queue<EditJobHistory>();
                editableDictation.EditHistory.Enqueue(edtlog);
                editableDictation.FileName = fileName;
                editableDictation.FolderPath = targetFolder.TargetPath;
                editableDictation.DictationProcess = DictationProcess.E_None;
                editableDictation.DictationStatus = DictationStatus.E_Editing;

                //ファイル名のシーケンシャルチェック
                if (File.Exists(editableDictation.FilePath))
                {
                    // On a name clash GetSequentialName supplies a numbered alternative, for
                    // example a second file alongside an existing one; if it fails, the given name
                    // is kept.
                    string destinationFile = string.Empty;
                    ResultCode rc = FilenameGenerater.GetSequentialName(out destinationFile, editableDictation.FilePath);
                    if (rc == ResultCode.OK)
                    {
                        editableDictation.FileName = Path.GetFileName(destinationFile);
                    }
                }

                // The reference wraps the new properties; no file or management XML is written by
                // this method.
                editableDictationRef = new DictationReference(editableDictation);
            }

            return ResultCode.OK;
        }
    }
}

/*
 * Starts the program's background file jobs: joining several dictations into one file, encrypting
 * or decrypting the items of a folder, downloading from a device and uploading to a device. Each
 * public entry point follows the same path: it checks its arguments and target folder, refuses to
 * start while a command of the same kind is running (IsWorking), fills a parameter object, calls
 * Start(param, true) on a new command object, and only then registers that command in
 * workingCommand under the workingCommandSync lock. A SUCCESS result means only that the job
 * started. Folder encryption runs through CallEncryptItemInFolder, which recurses over subfolders
 * and, in EncryptItemInFolder, asks the user before handing a folder's work items to EncryptItems.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DSS.DictationLib;
using DSS.FileOperationLib.CommandParams;
using DSS.FileOperationLib.CommandProc;
using DSS.FileOperationLib.Log;
using DSS.FolderLib;
using DSS.GUIResourceLib;
using OptionManagement;

namespace DSS.FileOperationLib
{
    internal partial class FileOperationProcessor
    {
        #region Public Methods
        /// <summary>
        /// (2.28)Join選択された複数の音声ファイルをファイルの末尾にそれぞれマージして1つのファイルの作成を非同期に開始する
        /// </summary>
        /// <param name="parentFolder">末尾にマージされるファイルのあるフォルダ</param>
        /// <param name="dictationList">マージされるファイルのリスト</param>
        /// <param name="fileName">出力ファイル名</param>
        /// <param name="audioFormat">音声フォーマット</param>
        /// <param name="started">開始日時</param>
        /// <param name="commandSpec">非同期処理固有のコマンドスペック</param>
        /// <returns>
        /// 非同期処理が正常に開始されたかどうか
        /// 成功した場合は非同期処理終了時にFinishメッセージを通知する
        /// </returns>
        internal ResultCode JoinItems(FolderReference parentFolder, List<DictationReference> dictationList, string fileName, AudioFormat audioFormat, DateTime started, out CommandSpecification commandSpec)
        {
            // The out parameter is cleared first so that every early return leaves it defined; it
            // is given a value only once all checks have passed.
            commandSpec = null;
            // Only null arguments are rejected here; the rule of at least two dictations is
            // checked later, after every item has been validated.
            if ((parentFolder == null) || (dictationList == null) || (fileName == null))
            {
                Logging.Error(CLASSNAME, "JoinItems", ResultCode.INVALID_PARAMETER.ToString());
                return ResultCode.INVALID_PARAMETER;
            }

            // TranscriptionistTray is the one virtual folder type let through; any other virtual
            // folder type ends the call with INVALID_OPERATION.
            if (this.IsVirtualFolder(parentFolder.FolderType) && parentFolder.FolderType != FolderType.TranscriptionistTray )
            {
                Logging.Error(CLASSNAME, "JoinItems", msgVirtualFolder);
                return ResultCode.INVALID_OPERATION;
            }

            //デバイスフォルダーの場合は、Error
            if (IsDeviceFolder(dictationList[0].FolderPath))
            {
                // Only the first dictation's FolderPath decides the device-folder case; this log
                // entry is tagged "SplitItems".
                Logging.Error(CLASSNAME, "SplitItems", "DeviceFile");
                return ResultCode.INVALID_OPERATION;
            }

            // Gathers every item that fails validation, with its ResultCode, so that all failures
            // can be reported in one NotifySyncCommandError call.
            List<CommandProc.ERROR_WORKITEM> errItems = new List<CommandProc.ERROR_WORKITEM>();

            // Set when the user cancels one of the confirmation dialogs; the loop then stops and
            // the method returns CANCEL_PROCESS.
            bool bCancelIsObserved = false;
            // Holds the refreshed references that passed every check; only its count is used,
            // being compared with the input list's count after the loop.
            List<DictationReference> validatedDictationList = new List<DictationReference>();
            foreach (DictationReference item in dictationList)
            {
                DictationReference ddRef = item;
                // The reference is replaced by ref with the latest state, so the checks and
                // dialogs below use the current status and typist.
                GetLatestDictation(ref ddRef);

                ResultCode unJoinableCause = ResultCode.SUCCESS;
                // Validation runs against MainCommand.UnJoin; the instruction-comment check runs
                // only when this first check succeeds, so the first failing code is the one
                // recorded.
                unJoinableCause = ValidateExecuteCommand.ValidateCommnad(ddRef, parentFolder, MainCommand.UnJoin, this.MyModuleType);
                if (unJoinableCause == ResultCode.SUCCESS)
                {
                    unJoinableCause = FileOperation.Instance.Processor.ValidateCommandFromInstructionComment(ddRef, parentFolder, MainCommand.UnJoin);
                }

                // A failing item is recorded and skipped, and the loop goes on to check the rest,
                // so the user sees every failure at once, not just the first.
                if( unJoinableCause != ResultCode.SUCCESS )
                {
                    CommandProc.ERROR_WORKITEM err = new CommandProc.ERROR_WORKITEM();
                    err.item = ddRef;
                    err.code = unJoinableCause;
                    errItems.Add(err);
                    continue;
                }

                // For an item whose status needs confirmation, the user gets an OK/Cancel warning;
                // Cancel aborts the whole join, OK lets the item continue.
                if(ValidateExecuteCommand.IsShowDialogOfUnacceptableStatus(ddRef, parentFolder, MainCommand.UnJoin, this.MyModuleType) )
                {
                    // Glossary text 3057 is filled with the file name and status, and text 3058 is
                    // added on a new line; text 2784 serves as the title of both dialogs.
                    string strTmp = Glossary.GetString(3057);
                    string strTmp1 = String.Format(strTmp, ddRef.FileName, ddRef.DictationStatus);

                    StringBuilder sb = new StringBuilder();
                    sb.Append(strTmp1);
                    sb.Append("\n");
                    sb.Append(Glossary.GetString(3058));
                    if (System.Windows.Forms.MessageBox.Show(sb.ToString(),
                         Glossary.GetString(2784),
                         System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning) == DialogResult.Cancel)
                    {
                        bCancelIsObserved = true;
                        break;
                    }

                    //ステータスをトランスクライブ完に変更
                    CommandSpecification cms;
                    // After OK, the item's status is set to TranscriptionCompleted at once; if a
                    // later dialog is cancelled, this method does not undo the change.
                    ChangeDictationProcessStatus(ddRef, DictationProcess.Unknown, DictationStatus.TranscriptionCompleted, out cms);
                }
                // A second, independent prompt appears when another typist's transcription is
                // involved; it uses Yes/No, and No cancels the whole join.
                if( ValidateExecuteCommand.IsShowDialogOfOthersTranscription(ddRef, parentFolder, MainCommand.UnJoin, this.MyModuleType) )
                {
                    string strTmp = Glossary.GetString(3056);
                    // Text 3056 is filled with the file name and the item's TypistID.
                    string strTmp1 = String.Format(strTmp, ddRef.FileName, ddRef.TypistID);

                    if (System.Windows.Forms.MessageBox.Show(strTmp1,
                         Glossary.GetString(2784),
                         System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning) == DialogResult.No)
                    {
                        bCancelIsObserved = true;
                        break;
                    }
                }

                // Only items that passed both validation steps and were not cancelled reach this
                // point.
                validatedDictationList.Add(ddRef);
            }

            // A cancel wins over validation errors: it returns without calling
            // NotifySyncCommandError, even if errItems already has entries.
            if (bCancelIsObserved)
            {
                return ResultCode.CANCEL_PROCESS;
            }

            // Any failed item blocks the whole join. Example: 3 selected and 1 fails validation,
            // so the counts are 3 and 2, the failure is reported and INVALID_OPERATION is
            // returned.
            if( dictationList.Count != validatedDictationList.Count )
            {
                if (errItems != null && errItems.Count > 0)
                {
                    NotifySyncCommandError(ResultCode.INVALID_OPERATION, errItems);
                }
                return ResultCode.INVALID_OPERATION;
            }

            // The two-item minimum is checked only after validation, so a single selected item can
            // still have raised dialogs and had its status changed.
            if (dictationList.Count < 2)
            {
                Logging.Error(CLASSNAME, "JoinItems", ResultCode.INVALID_DICTATIONLIST.ToString());
                return ResultCode.INVALID_DICTATIONLIST;
            }

            // Only one join may run at a time; the busy check always uses
            // AsyncCommand.JoinDictation.
            if (IsWorking(AsyncCommand.JoinDictation))
            {
                Logging.Warn(CLASSNAME, "JoinItems", msgWorking);
                return ResultCode.INVALID_OPERATION;
            }

            Logging.Info(CLASSNAME, "JoinItems", Logging.Args(Logging.Str(parentFolder.TargetPath), dictationList, fileName, audioFormat, started));
            // commandSpec is assigned before Start, so if Start fails the caller gets a non-null
            // spec together with FILEOPERATIONCOMMAND_ERROR.
            commandSpec = new CommandSpecification(false, AsyncCommand.JoinDictation);
            JoinDictationParam param = new JoinDictationParam();
            param.Folder = parentFolder;
            // The parameter receives the caller's original list, not validatedDictationList.
            param.DictationList = dictationList;
            param.FileName = fileName;
            param.AudioFormat = audioFormat;
            JoinDictationCommand cmd = new JoinDictationCommand(started);
            // If Start returns false, the command is not registered, so it never counts as
            // working.
            if (!cmd.Start(param, true))
            {
                Logging.Error(CLASSNAME, "JoinItems", msgAsyncCommandStartError);
                return ResultCode.FILEOPERATIONCOMMAND_ERROR;
            }

            // Registration happens under workingCommandSync, the lock that guards workingCommand;
            // the command is stored with its AsyncCommand kind.
            lock (this.workingCommandSync)
            {
                this.workingCommand.Add(cmd, AsyncCommand.JoinDictation);
            }

            return ResultCode.SUCCESS;
        }

        /// <summary>
        /// Thin wrapper; the string is used only as the method name in log entries.
        /// </summary>
        ResultCode IsValidFolderToEncrypt(FolderReference targetFolder)
        {
            return IsValidFolderToEncryptOrDecrypt(targetFolder, "IsValidFolderToEncrypt");
        }

        /// <summary>
        /// Same checks as for encryption; only the log tag differs.
        /// </summary>
        ResultCode IsValidFolderToDecrypt(FolderReference targetFolder)
        {
            return IsValidFolderToEncryptOrDecrypt(targetFolder, "IsValidFolderToDecrypt");
        }

        /// <summary>
        /// Shared folder check. Null gives INVALID_PARAMETER, a virtual folder other than
        /// TranscriptionistTray gives INVALID_OPERATION, a missing path gives INVALID_PATH, and a
        /// device folder gives INVALID_OPERATION.
        /// </summary>
        ResultCode IsValidFolderToEncryptOrDecrypt(FolderReference targetFolder, string message)
        {
            //Check for Input parameters are Valid
            if (targetFolder == null)
            {
                Logging.Error(CLASSNAME, message, ResultCode.INVALID_PARAMETER.ToString());
                return ResultCode.INVALID_PARAMETER;
            }

            // 仮想フォルダでないこと
            if (this.IsVirtualFolder(targetFolder.FolderType) && (targetFolder.FolderType != FolderType.TranscriptionistTray))
            {
                Logging.Error(CLASSNAME, message, msgVirtualFolder);
                return ResultCode.INVALID_OPERATION;
            }
            
            // デバイスフォルダでないこと
            if (!this.IsVirtualFolder(targetFolder.FolderType) || targetFolder.FolderType != FolderType.TranscriptionistTray)
            {
                // Given the earlier return, this block is skipped only for a TranscriptionistTray
                // that IsVirtualFolder reports as virtual; every other folder must have a
                // non-empty path that is not a device folder.
                if (targetFolder.TargetPath == null || string.IsNullOrEmpty(targetFolder.TargetPath.PathIs))
                {
                    Logging.Error(CLASSNAME, message, "Folder path is null");
                    return ResultCode.INVALID_PATH;
                }
                if (IsDeviceFolder(targetFolder.TargetPath.PathIs))
                {
                    Logging.Error(CLASSNAME, message, "Device Folder");
                    return ResultCode.INVALID_OPERATION;
                }
            }

            return ResultCode.SUCCESS;
        }

        /// <summary>
        /// (2.36)内部で使用することのみを目的とした暗号化実行。
        /// フォルダ単位でファイルの暗号化を行う。
        /// </summary>
        /// <param name="command">非同期処理の種類</param>
        /// <param name="targetFolder">対象フォルダ</param>
        /// <param name="dictationList">対象ディクテーションリスト</param>
        /// <param name="documentList">対象タイピストシートリスト</param>
        /// <param name="started">開始日時</param>
        /// <param name="commandSpec">非同期処理固有のコマンドスペック</param>
        /// <returns>処理結果</returns>
        internal ResultCode EncryptItems(AsyncCommand command, FolderReference targetFolder, List<DictationReference> dictationList, List<DocumentReference> documentList, DateTime started, out CommandSpecification commandSpec)
        {
            commandSpec = null;
            // Only the case where both lists are null is rejected; one list may be null, and
            // EncryptItemInFolder always passes exactly one of them.
            if ((dictationList == null) && (documentList == null))
            {
                Logging.Error(CLASSNAME, "EncryptItems", ResultCode.INVALID_PARAMETER.ToString());
                return ResultCode.INVALID_PARAMETER;
            }

            // The helper's specific code (INVALID_PARAMETER, INVALID_PATH or INVALID_OPERATION) is
            // returned unchanged to the caller.
            ResultCode res = IsValidFolderToEncrypt(targetFolder);
            if(res != ResultCode.SUCCESS)
            {
                Logging.Error(CLASSNAME, "EncryptItems", $"Invalid folder to encrypt.");
                return res;
            }            

            // The busy check uses the command kind passed in, so it depends on which AsyncCommand
            // the caller chose.
            if (IsWorking(command))
            {
                Logging.Warn(CLASSNAME, "EncryptItems", msgWorking);
                return ResultCode.INVALID_OPERATION;
            }

            Logging.Info(CLASSNAME, "EncryptItems", Logging.Args(command, Logging.Str(targetFolder.TargetPath), dictationList, documentList, started));
            // The same command kind is used for the spec, for the EncryptFileCommand constructor
            // and as the registration kind below.
            commandSpec = new CommandSpecification(false, command);

            EncryptFileParam param = new EncryptFileParam();
            param.Folder = targetFolder;
            param.DictationList = dictationList;
            param.DocumentList = documentList;
            EncryptFileCommand encryptor = new EncryptFileCommand(started, command);
            // If Start fails, nothing is registered, and commandSpec stays set.
            if (!encryptor.Start(param, true))
            {
                Logging.Error(CLASSNAME, "EncryptItems", msgAsyncCommandStartError);
                return ResultCode.FILEOPERATIONCOMMAND_ERROR;
            }

            lock (this.workingCommandSync)
            {
                // Added to workingCommand under the shared lock, as in every other entry point in
                // this class.
                this.workingCommand.Add(encryptor, command);
            }

            return ResultCode.SUCCESS;
        }

        /// <summary>
        /// 暗号化フォルダー内のアイテムの暗号化
        /// </summary>
        /// <param name="cfgFdFolder"></param>
        /// <returns></returns>
        bool EncryptItemInFolder(OptionManagement.CfgFdFolder cfgFdFolder)
        {
            // A null configuration entry yields false without logging.
            if (cfgFdFolder == null)
            {
                return false;
            }

            FolderReference targetFolder;
            // Turns the option configuration entry into a FolderReference; a failing code or a
            // null reference yields false without logging.
            ResultCode ret = CreateFolderReference(out targetFolder, cfgFdFolder);
            if (ret != ResultCode.SUCCESS || targetFolder == null)
            {
                return false;
            }
            
            // The detailed checks, dialog and start live in the FolderReference overload.
            return EncryptItemInFolder(targetFolder);
        }

        /// <summary>
        /// 暗号化フォルダー内のアイテムの暗号化
        /// </summary>
        /// <param name="targetFolderRef"></param>
        /// <returns></returns>
        bool EncryptItemInFolder(FolderReference targetFolderRef)
        {
            // Reports only true or false; the specific ResultCode goes only to the log.
            ResultCode ret = IsValidFolderToEncrypt(targetFolderRef);
            if (ret != ResultCode.SUCCESS)
            {
                Logging.Error(CLASSNAME, "EncryptItemInFolder", "Invalid folder to encrypt.");
                return false;
            }

            // 対象のクリーンアップ済みファイルフォルダーを取得
            Folder folderDC;
            // Subfolders and custom folders are looked up by IDString; every other folder type is
            // found by its FolderType.
            if (targetFolderRef.FolderType == FolderType.SubFolder || targetFolderRef.FolderType == FolderType.CustomFolder)
            {
                folderDC = GetFolder(targetFolderRef.IDString);
            }
            else
            {
                folderDC = GetFolderFromType(targetFolderRef.FolderType);
            }
            // A missing folder or one with no work items returns false before any dialog, so empty
            // folders never prompt the user.
            if (folderDC == null || folderDC.WorkItems.Count == 0)
            {
                return false;
            }

            // ダイアログ表示
            if (MessageBox.Show(string.Format(Glossary.GetString(3018), targetFolderRef.TargetName.NameIs), Glossary.GetString(3019), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.No)
            {
                // Answering No to the dialog (text 3018 filled with the folder's display name,
                // title 3019) returns false and encrypts nothing.
                return false;
            }

            // Unknown is never passed on: any target type other than Dictation or Document returns
            // before EncryptItems is called.
            AsyncCommand asyncCmd = AsyncCommand.Unknown;
            List<DictationReference> dictationList = null;
            List<DocumentReference> documentList = null;
            // The folder's TargetType decides which list is built; the other list stays null,
            // which satisfies EncryptItems' rule that not both lists may be null.
            if (folderDC.TargetType == FoldersTargetFile.Dictation)
            {
                dictationList = new List<DictationReference>();
                foreach (KeyValuePair<string, WorkItemProperties> workItem in folderDC.WorkItems)
                {
                    // Each work item's properties are wrapped in a new DictationReference; the
                    // dictionary keys are not used.
                    dictationList.Add(new DictationReference(workItem.Value));
                }
                asyncCmd = AsyncCommand.DoEncryptDictationFile;
            }
            else if (folderDC.TargetType == FoldersTargetFile.Document)
            {
                documentList = new List<DocumentReference>();
                foreach (KeyValuePair<string, WorkItemProperties> workItem in folderDC.WorkItems)
                {
                    // Same as above for document folders, using DocumentReference.
                    documentList.Add(new DocumentReference(workItem.Value));
                }
                asyncCmd = AsyncCommand.DoEncryptDocumentFile;
            }
            else
            {
                // Folders whose target type is neither Dictation nor Document are not encrypted.
                return false;
            }

            // 暗号化処理
            CommandSpecification cs = null;
            // The start time is DateTime.Now, and the returned spec is discarded; true means only
            // that encryption started.
            if (EncryptItems(asyncCmd, targetFolderRef, dictationList, documentList, DateTime.Now, out cs) == ResultCode.SUCCESS)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// フォルダ内のアイテムの暗号化を呼び出す
        /// </summary>
        /// <param name="targetFolder"></param>
        /// <returns></returns>
        bool CallEncryptItemInFolder(FolderReference targetFolder)
        {
            // Null stops this branch of the recursion; the caller's result is unaffected except at
            // the top level.
            if (targetFolder == null)
            {
                return false;
            }

            // フォルダ内のアイテムの暗号化
            EncryptItemInFolder(targetFolder);

            // The result of EncryptItemInFolder is ignored, so a declined or failed folder does
            // not stop its subfolders; any non-null folder returns true.
            if (targetFolder.SubFolders == null)
            {
                return true;
            }
            
            // 再帰処理
            for (int i = 0; i < targetFolder.SubFolders.Count; i++)
            {
                // Depth-first walk: a parent is handled before its children, and each folder with
                // items shows its own confirmation dialog.
                CallEncryptItemInFolder(targetFolder.SubFolders[i]);
            }            

            return true;
        }

        /// <summary>
        /// (2.37)内部で使用することのみを目的とした復号実行。
        /// フォルダ単位でファイルの復号を行う。
        /// </summary>
        /// <param name="command">非同期処理の種類</param>
        /// <param name="targetFolder">対象フォルダ</param>
        /// <param name="dictationList">対象ディクテーションリスト</param>
        /// <param name="documentList">対象タイピストシートリスト</param>
        /// <param name="started">開始日時</param>
        /// <param name="commandSpec">非同期処理固有のコマンドスペック</param>
        /// <returns>処理結果</returns>
        internal ResultCode DecryptItems(AsyncCommand command, FolderReference targetFolder, List<DictationReference> dictationList, List<DocumentReference> documentList, DateTime started, out CommandSpecification commandSpec)
        {
            commandSpec = null;
            // As in EncryptItems, only the case where both lists are null is rejected.
            if ((dictationList == null) && (documentList == null))
            {
                Logging.Error(CLASSNAME, "DecryptItems", ResultCode.INVALID_PARAMETER.ToString());
                return ResultCode.INVALID_PARAMETER;
            }

            // The same checks as for encryption; the helper's code is returned as is.
            ResultCode res = IsValidFolderToDecrypt(targetFolder);
            if (res != ResultCode.SUCCESS)
            {
                Logging.Error(CLASSNAME, "DecryptItems", $"Invalid folder to decrypt.");
                return res;
            }

            // The busy check uses the caller's command kind.
            if (IsWorking(command))
            {
                Logging.Warn(CLASSNAME, "DecryptItems", msgWorking);
                return ResultCode.INVALID_OPERATION;
            }

            Logging.Info(CLASSNAME, "DecryptItems", Logging.Args(command, Logging.Str(targetFolder.TargetPath), dictationList, documentList, started));
            commandSpec = new CommandSpecification(false, command);

            DecryptFileParam param = new DecryptFileParam();
            param.Folder = targetFolder;
            param.DictationList = dictationList;
            param.DocumentList = documentList;
            // The command kind goes to DecryptFileCommand and is also the kind used to register
            // it.
            DecryptFileCommand decryptor = new DecryptFileCommand(started, command);
            if (!decryptor.Start(param, true))
            {
                Logging.Error(CLASSNAME, "DecryptItems", msgAsyncCommandStartError);
                return ResultCode.FILEOPERATIONCOMMAND_ERROR;
            }

            lock (this.workingCommandSync)
            {
                // Registered only after Start succeeded.
                this.workingCommand.Add(decryptor, command);
            }

            return ResultCode.SUCCESS;
        }

        /// <summary>
        /// (2.29)Download選択された複数の音声ファイルを指定フォルダへダウンロードを非同期に開始する
        /// </summary>
        /// <param name="command">依存非同期処理</param>
        /// <param name="srcFolderList">ダウンロードするファイルのあるフォルダ</param>
        /// <param name="destFolderList">ダウンロード先のフォルダ</param>
        /// <param name="dictationList">ダウンロードするファイルのリスト</param>
        /// <param name="effect">アイテムを移動または、コピーする際のオプション</param>
        /// <param name="started">開始日時</param>
        /// <param name="commandSpec">非同期処理固有のコマンドスペック</param>
        /// <returns>
        /// 非同期処理が正常に開始されたかどうか
        /// 成功した場合は非同期処理終了時にFinishメッセージを通知する
        /// </returns>
        public ResultCode DownloadItems(AsyncCommand command, List<FolderReference> srcFolderList, List<FolderReference> destFolderList, List<DictationReference> dictationList, CopyEffect effect, bool disableAdvancedDownload, bool showComplete, DateTime started, out CommandSpecification commandSpec)
        {
            commandSpec = null;
            // Both folder lists are required; dictationList is optional except for the case
            // checked next.
            if ((srcFolderList == null) || (destFolderList == null))
            {
                Logging.Error(CLASSNAME, "DownloadItems", ResultCode.INVALID_PARAMETER.ToString());
                return ResultCode.INVALID_PARAMETER;
            }

            // Only DownloadFilesFromDevice needs an explicit file list; for other kinds a null
            // list is passed on to the parameter unchanged.
            if ((command == AsyncCommand.DownloadFilesFromDevice) && (dictationList == null))
            {
                Logging.Error(CLASSNAME, "DownloadItems", ResultCode.INVALID_PARAMETER.ToString());
                return ResultCode.INVALID_PARAMETER;
            }

            // All three device-download kinds block one another, whatever command was requested,
            // so at most one device download runs at a time.
            if (IsWorking(AsyncCommand.DownloadFromDevice) || IsWorking(AsyncCommand.DownloadFilesFromDevice) || IsWorking(AsyncCommand.AutoDownloadFromDevice))
            {
                Logging.Warn(CLASSNAME, "DownloadItems", msgWorking);
                return ResultCode.INVALID_OPERATION;
            }

            // Collects the arguments into one debug entry; each folder's TargetPath.PathIs is read
            // for it.
            string strlog = string.Empty;
            strlog += "\r\nArgs ---------->\r\n";
            strlog += string.Format("\t<AsyncCommand> : {0}", command) + "\r\n";
            strlog += string.Format("\t<CopyEffect> : {0}", effect) + "\r\n";
            strlog += string.Format("\t<disableAdvancedDownload> : {0}", disableAdvancedDownload) + "\r\n";
            foreach (FolderReference tmp in srcFolderList)
            {
                strlog += string.Format("\t<Source Folder> : FolderType : {0}, Path : {1}", tmp.FolderType, tmp.TargetPath.PathIs) + "\r\n";
            }
            foreach (FolderReference tmp in destFolderList)
            {
                strlog += string.Format("\t<Dest Folder> : FolderType : {0}, Path : {1}", tmp.FolderType, tmp.TargetPath.PathIs) + "\r\n";
            }
            if (dictationList == null)
            {
                strlog += "\t<Dictation> : null\r\n";
            }
            else
            {
                foreach (DictationReference tmp in dictationList)
                {
                    strlog += string.Format("\t<Dictation> : Name : {0}", tmp.FileName) + "\r\n";
                }
            }
            strlog += "Args <----------";
            Logging.Debug(CLASSNAME, "DownloadItems", strlog);

            // Each configuration section may come back null; the option blocks below are applied
            // only when their section is present.
            CfgWfGeneral cfgGeneral = null;
            CfgWfDownload cfgDownload = null;
            CfgWfRouting cfgRouting = null;
            ((IOptionManager)MyOptionmanager).GetCfgWfGeneral(out cfgGeneral);
            ((IOptionManager)MyOptionmanager).GetCfgWfDownload(out cfgDownload);
            ((IOptionManager)MyOptionmanager).GetCfgWfRouting(out cfgRouting);
            DownloadDictationParam param = new DownloadDictationParam();
            param.SourceFolderList = srcFolderList;
            param.DestFolderList = destFolderList;
            param.DictationList = dictationList;
            param.Effect = effect;
            param.ShowComplete = showComplete;

            string strDebug = string.Empty;
            strDebug += "\r\nOptions ---------->\r\n";

            //Option Value
            if (cfgGeneral != null)
            {
                //自動変名
                param.AutoRename = (cfgGeneral.uiResolveFilename == (uint)OptionValue.OPV_GEN_RESOLVE_FILENAME.OPV_GEN_RESOLVE_FILENAME_ON);
                // AutoRename is true only when the option equals its ON constant.
                strDebug += string.Format("\t自動変名 : {0}", param.AutoRename) + "\r\n";                
            }

            if (cfgDownload != null)
            {
                //Advanced Download
                strDebug += string.Format("\tuiAdvancedDownload : {0}", cfgDownload.uiAdvancedDownload) + "\r\n";
                // Advanced download applies only when the option is ON and the caller has not
                // disabled it; otherwise SpecificFolder, RuleList, AdvancedDownload and
                // DownloadAllFiles stay unset.
                if (cfgDownload.uiAdvancedDownload == (uint)OptionValue.OPV_DL_ADVANCED_DOWNLOAD.OPV_DL_ADVANCED_DOWNLOAD_ON
                    && !disableAdvancedDownload)
                {
                    // Fixed-location mode resolves the configured folder path; if that yields
                    // null, SpecificFolder stays unset while AdvancedDownload is still set to true
                    // below.
                    if (cfgDownload.uiAdvancedDownloadValue == (uint)OptionValue.OPV_DL_ADVANCED_DOWNLOAD_VALUE.OPV_DL_ADVANCED_DOWNLOAD_VALUE_FIXEDLOCATION)
                    {
                        //Specific Folder
                        FolderReference specificFolder = null;
                        GetPCFolderReferenceFromSelectFolder(out specificFolder, cfgDownload.strAdvancedDownloadFolder);
                        if (specificFolder != null)
                        {
                            param.SpecificFolder = specificFolder;
                            strDebug += string.Format("\tDownlaod先 : Type : {0}, Path {1}", specificFolder.FolderType, specificFolder.TargetPath.PathIs) + "\r\n";
                        }
                    }
                    else if (cfgDownload.uiAdvancedDownloadValue == (uint)OptionValue.OPV_DL_ADVANCED_DOWNLOAD_VALUE.OPV_DL_ADVANCED_DOWNLOAD_VALUE_SPECIFYTHEROUTINGLOCATION)
                    {
                        //Routing
                        param.RuleList = cfgRouting.cntRule;
                        // Routing mode passes the routing rule list, so the destination is chosen
                        // by AuthorID.
                        strDebug += string.Format("\tDownlaod先 : AuthorIDによる振り分け\r\n");
                    }
                    //自動ダウンロードは無効
                    param.AdvancedDownload = true;

                    CfgFdFolder cfgAuto = null;
                    // The model type picks which default auto-download folder's settings to read:
                    // the workstation folder for WorkStation, otherwise the recorder folder.
                    uint id = ((IOptionManager)MyOptionmanager).uiModelType == (uint)ModelType.WorkStation ?
                                (uint)DefaultfolderID.DFFD_WORKSTATION_AUTODOWNLOAD :
                                (uint)DefaultfolderID.DFFD_RECORDER_AUTODOWNLOAD;
                    ((IOptionManager)MyOptionmanager).GetCfgFdFolder(id, out cfgAuto);
                    // DownloadAllFiles is set only when that auto-download folder exists in the
                    // options and has auto download ON.
                    if (cfgAuto != null && cfgAuto.uiAutoDownload == (uint)OptionValue.OPV_FD_AUTO.OPV_FD_AUTO_ON)
                    {
                        //すべてのファイルがダウンロードされる場合は自動ダウンロードを有効
                        param.DownloadAllFiles = true;
                    }
                }

                //Job Data Edit
                param.JobDataEdit = (cfgDownload.uiDisplayJobDataPromptForDataEveryTimeAFileIsDownloaded != (uint)OptionValue.OPV_DL_DISPLAYJOBDATA.OPV_DL_DISPLAYJOBDATA_OFF);
                // JobDataEdit, like OriginalDelete, OriginalDeleteConfirm and DeleteLockedFile
                // below, is true for any stored value other than its OFF constant; AutoRename and
                // SelectDictationWithAutoDownload are true only for their ON constant.
                strDebug += string.Format("\tJobDataEdit : {0}", param.JobDataEdit) + "\r\n";

                //Original Delete
                param.OriginalDelete = (cfgDownload.uiDeleteDeleteOriginal != (uint)OptionValue.OPV_DL_DELETE.OPV_DL_DELETE_OFF);
                strDebug += string.Format("\tOriginalDelete : {0}", param.OriginalDelete) + "\r\n";

                //ORI Del Confirm
                param.OriginalDeleteConfirm = (cfgDownload.uiDeleteDisplayConfirmationDialog != (uint)OptionValue.OPV_DL_CONFIRM.OPV_DL_CONFIRM_OFF);
                strDebug += string.Format("\tOriginalDeleteConfirm : {0}", param.OriginalDeleteConfirm) + "\r\n";

                //Delete Locked DSS File
                param.DeleteLockedFile = (cfgDownload.uiDeleteDeleteLockedDSSFile != (uint)OptionValue.OPV_DL_LOCKEDFILE.OPV_DL_LOCKEDFILE_OFF);
                strDebug += string.Format("\tDeleteLockedFile : {0}", param.DeleteLockedFile) + "\r\n";

                //Rename
                if (cfgDownload.uiRename == (uint)OptionValue.OPV_DL_RENAME.OPV_DL_RENAME_ON)
                {
                    strDebug += string.Format("\tDL時のリネーム : 有効\r\n");
                    // The rename format and separator are copied only when renaming is ON;
                    // otherwise the parameter keeps its defaults.
                    param.RenameFormat = cfgDownload.arrRenameFormat;
                    param.RenameFormatSeparator = cfgDownload.uiRenameFormatSeparator;
                }

                //Select Dictation with Auto Download
                param.SelectDictationWithAutoDownload = (cfgDownload.uiAutoDownloadOptionPromptForSelectingTheFileToDownload  == (uint)OptionValue.OPV_DL_PROMPTFILVE.OPV_DL_PROMPTFILVE_ON);
                // Whether the user is asked to pick files during auto download.
                strDebug += string.Format("\tSelectDictationWithAutoDownload : {0}", param.SelectDictationWithAutoDownload) + "\r\n";
            }
            strDebug += string.Format("Options <----------");
            Logging.Debug(CLASSNAME, "DownloadItems", strDebug);

            // The requested command kind is passed to the command and is also the key under which
            // it is registered.
            DownloadDictationCommand cmd = new DownloadDictationCommand(started, command);
            if (!cmd.Start(param, true))
            {
                Logging.Error(CLASSNAME, "DownloadItems", msgAsyncCommandStartError);
                return ResultCode.FILEOPERATIONCOMMAND_ERROR;
            }

            // Registered under the shared lock only after Start succeeded.
            lock (this.workingCommandSync)
            {
                this.workingCommand.Add(cmd, command);
            }

            return ResultCode.SUCCESS;
        }

        /// <summary>
        /// (2.30)Uplaod選択された複数の音声ファイルを指定フォルダへアップロードを非同期に開始する
        /// </summary>
        /// <param name="srcFolder">アップロードするファイルのあるフォルダ(IC Recorder HOME)</param>
        /// <param name="dictationList">ファイルのリスト</param>
        /// <param name="fileList">ファイル名のリスト</param>
        /// <param name="destFolder">アップロード先のフォルダ</param>
        /// <param name="effect">アイテムを移動または、コピーする際のオプション</param>
        /// <param name="started">開始日時</param>
        /// <param name="commandSpec">非同期処理固有のコマンドスペック</param>
        /// <returns>
        /// 非同期処理が正常に開始されたかどうか
        /// 成功した場合は非同期処理終了時にFinishメッセージを通知する
        /// </returns>
        public ResultCode UploadItems(FolderReference srcFolder, List<DictationReference> dictationList, List<string> fileList, FolderReference destFolder, CopyEffect effect, DateTime started, out CommandSpecification commandSpec)
        {
            commandSpec = null;
            // Either dictationList or fileList is enough; srcFolder may be null, and only the info
            // log depends on it.
            if (((dictationList == null) && (fileList == null)) || (destFolder == null))
            {
                Logging.Error(CLASSNAME, "UploadItems", ResultCode.INVALID_PARAMETER.ToString());
                return ResultCode.INVALID_PARAMETER;
            }

            // Unlike join and encryption, no virtual folder type is excepted here, not even
            // TranscriptionistTray.
            if (this.IsVirtualFolder(destFolder.FolderType))
            {
                Logging.Error(CLASSNAME, "UploadItems", msgVirtualFolder);
                return ResultCode.INVALID_OPERATION;
            }

            // Only one upload at a time; the busy check always uses AsyncCommand.UploadToDevice.
            if (IsWorking(AsyncCommand.UploadToDevice))
            {
                Logging.Warn(CLASSNAME, "UploadItems", msgWorking);
                return ResultCode.INVALID_OPERATION;
            }

            // The info entry is written only when srcFolder is non-null, because it reads
            // srcFolder.TargetPath.
            if(srcFolder != null) Logging.Info(CLASSNAME, "UploadItems", Logging.Args(Logging.Str(srcFolder.TargetPath), dictationList, fileList, Logging.Str(destFolder.TargetPath), started));
            commandSpec = new CommandSpecification(false, AsyncCommand.UploadToDevice);
            UploadDictationParam param = new UploadDictationParam();
            param.SourceFolder = srcFolder;
            param.DestFolder = destFolder;
            param.DictationList = dictationList;
            param.FileList = fileList;
            param.Effect = effect;

            CfgWfGeneral cfgGeneral = null;
            ((IOptionManager)MyOptionmanager).GetCfgWfGeneral(out cfgGeneral);
            if (cfgGeneral != null)
            {
                // AutoRename is set only when the general configuration is present, and only an
                // exact ON value enables it.
                param.AutoRename = (cfgGeneral.uiResolveFilename == (uint)OptionValue.OPV_GEN_RESOLVE_FILENAME.OPV_GEN_RESOLVE_FILENAME_ON);
            }

            // Unlike the download command, the upload command gets no command kind; it is always
            // registered as UploadToDevice.
            UploadDictationCommand cmd = new UploadDictationCommand(started);
            if (!cmd.Start(param, true))
            {
                Logging.Error(CLASSNAME, "UploadItems", msgAsyncCommandStartError);
                return ResultCode.FILEOPERATIONCOMMAND_ERROR;
            }

            lock (this.workingCommandSync)
            {
                // Added under workingCommandSync so later IsWorking(UploadToDevice) checks see it.
                this.workingCommand.Add(cmd, AsyncCommand.UploadToDevice);
            }

            return ResultCode.SUCCESS;
        }
        #endregion Public Methods
    }
}

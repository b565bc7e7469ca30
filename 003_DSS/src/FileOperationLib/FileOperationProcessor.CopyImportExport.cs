/*
 * Validates and launches background file jobs: copying, importing, exporting, audio conversion and
 * splitting. Each entry point checks its inputs, turns the request away when IsWorking reports
 * that kind of job as busy, logs the request, and fills a parameter object from its arguments and
 * from options read through MyOptionmanager. It then starts a command object and waits for nothing
 * further. A command that starts is added to workingCommand under the workingCommandSync lock,
 * paired with the AsyncCommand kind it runs as; every method here shares that table. A copy
 * between a device folder and a PC folder goes to the upload or download path instead of a plain
 * copy command.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using DSS.FileOperationLib.CommandParams;
using DSS.FileOperationLib.CommandProc;
using DSS.FileOperationLib.Log;
using DSS.FolderLib;
using DSS.DictationLib;
using DSS.WorkflowLib;

using OptionManagement;

namespace DSS.FileOperationLib
{
    internal partial class FileOperationProcessor
    {
        // コピー処理
        internal ResultCode CopyItems(AsyncCommand command, FolderReference destFolder ,List<string> srcFileList, CopyEffect effect, DateTime started,out CommandSpecification commandSpec)
        {
            // commandSpec gets no other value in this method, so callers receive null on every
            // path, including success and the device branches.
            commandSpec = null;

            // A null destination or a null list fails with ContextIsNull before anything is
            // logged.
            if ((destFolder == null) || (srcFileList == null))
            {
                Logging.Error(CLASSNAME, "CopyItems", ResultCode.ContextIsNull.ToString());
                return ResultCode.ContextIsNull;
            }

            // Only the first entry is checked for null or empty. The first file's directory alone
            // drives the same-folder test and the device tests below.
            if( (srcFileList.Count == 0) || ( srcFileList[0] == null) || (srcFileList[0].Length == 0))
            {
                Logging.Error(CLASSNAME, "CopyItems", ResultCode.ArgumentIsNull.ToString());
                return ResultCode.ArgumentIsNull;
            }
                        
            if( IsVirtualFolder(destFolder.FolderType) == true)
            {
                Logging.Error(CLASSNAME, "CopyItems", msgVirtualFolder);
                return ResultCode.SelectedVirtualFolder;
            }

            // Compares the paths without regard to case by upper-casing both sides. For example,
            // destination C:\Work\A and source c:\work\a\x.dss give "C:\WORK\A" on both sides, so
            // the copy is refused with a warning.
            if (destFolder.TargetPath.PathIs.ToUpper() == Path.GetDirectoryName(srcFileList[0]).ToUpper())
            {
                Logging.Warn(CLASSNAME, "CopyItems", ResultCode.DestFolderIsContainedFiles.ToString());
                return ResultCode.DestFolderIsContainedFiles;
            }

            // The busy check uses the caller's command kind, the same key the new command is
            // registered under at the end.
            if (IsWorking(command) == true)
            {
                Logging.Warn(CLASSNAME, "CopyItems", msgWorking);
                return ResultCode.ALREADY_WORKING;
            }
           
            Logging.Info(CLASSNAME, "CopyItems", Logging.Args(command, "To : " + Logging.Str(destFolder.TargetPath), effect, started));

            foreach( string file in srcFileList)
            {
                Logging.Info(CLASSNAME , "CopyItems" ,  "Item : " + file );
            } 

            // Whether the source is a device is decided from the first file alone, so a mixed list
            // follows whichever side that file is on.
            bool isSourceDevice = IsDeviceFolder(srcFileList[0]);
            bool isDestDevice = IsDeviceFolder(destFolder.TargetPath.PathIs);

            // download
            if (isSourceDevice && !isDestDevice )
            {
                // A device source with a PC destination becomes a download. The helper builds its
                // own work items and uses the current time instead of started.
                return CopyItemsForDeviceDownload(destFolder, srcFileList, effect);
            }                            
            // upload
            else if( isDestDevice && !isSourceDevice)
            {
                // A device destination with a PC source becomes an upload. When both sides or
                // neither side is a device, control falls through to the plain copy command.
                return CopyItemsForDeviceUpload(destFolder, srcFileList, effect);
            }
                        
            ArrayList arlExtensions = null;
            List<string> lstExtensions = new List<string>();
                       
            // These five document folder kinds take the document extension set. Every other
            // destination takes the dictation set, which becomes the Exetensions filter.
            if ( ( destFolder.FolderType == FolderType.MyDocument) || ( destFolder.FolderType == FolderType.DocumentTray) || (destFolder.FolderType == FolderType.DocumentEMail) || (destFolder.FolderType == FolderType.DocumentFTP) || (destFolder.FolderType == FolderType.DocumentOutBox) )
            {
                
                GetSupportExtensions(FoldersTargetFile.Document, out arlExtensions);
            }
            else
            {
                GetSupportExtensions(FoldersTargetFile.Dictation, out arlExtensions);
            }

            // Copies the untyped ArrayList into a typed list, casting each entry to string.
            for (int i = 0; i < arlExtensions.Count; i++)
            {
                lstExtensions.Add((string)arlExtensions[i]);
            }

            CopyDictationParam copyParam = new CopyDictationParam();
            copyParam.DestFolder = destFolder;
            copyParam.SourceFileList = srcFileList;
            copyParam.Exetensions = lstExtensions;
            copyParam.CopyEffect = effect;

            // Option
            CfgWfGeneral GeneralOption = null;
            ((IOptionManager)this.MyOptionmanager).GetCfgWfGeneral(out GeneralOption);
            if (GeneralOption != null)
            {
                // AutoRename is on only when uiResolveFilename is exactly 1. If the general
                // options are missing, the parameter object keeps its default.
                copyParam.AutoRename = GeneralOption.uiResolveFilename == 1 ? true : false;
            }

            // The command receives both the start time and the caller's command kind.
            CopyDictationCommand command1 = new CopyDictationCommand(started, command);

            // When Start reports failure, nothing is registered, so no entry marks this kind as
            // busy.
            if (!command1.Start(copyParam, true))
            {
                Logging.Error(CLASSNAME, "CopyItems", msgAsyncCommandStartError);
                return ResultCode.UnexpectedError;
            }
            else
            {
                // Registration happens only after a successful start, and it takes
                // workingCommandSync because the other job methods write the same table.
                lock( this.workingCommandSync)
                {
                    this.workingCommand.Add( command1 , command);
                }
            }
            

            return ResultCode.Success;
        }

        /// <summary>
        /// Builds work items for PC files and hands them, with the device destination, to
        /// UploadItems.
        /// </summary>
        private ResultCode CopyItemsForDeviceUpload(FolderReference destFolder, List<string> srcFileList, CopyEffect effect)
        {
            Folder pathFolder = null;
            FolderReference srcFolder = null;
            List<DictationReference> dictationList = new List<DictationReference>();

            // The source folder comes from the first file's directory, so every file is uploaded
            // as if it came from that one folder.
            string fullPath = Path.GetDirectoryName(srcFileList[0]);


            // Get Folder
            pathFolder = GetFolder(fullPath);

            // Create srcFolder
            if (pathFolder != null)
            {
                // If no Folder matches, srcFolder stays null and the loop below is skipped.
                // UploadItems is still called, with an empty work item list.
                GetPCFolderReference(out srcFolder, pathFolder, false);
            }
            
            if (srcFolder != null)
            {
                for (int i = 0; i < srcFileList.Count; ++i)
                {
                    WorkItemProperties workItemProperties = null;

                    // A file whose properties cannot be built is left out of dictationList but
                    // stays in srcFileList, which is passed to UploadItems whole.
                    if (MakeNewDictationProperty(new FileInfo(srcFileList[i]), out workItemProperties, false, false, true))
                    {
                        if (workItemProperties != null)
                        {
                            DictationReference dictationReference = new DictationReference(workItemProperties);
                            if (dictationReference != null)
                            {
                                dictationList.Add(dictationReference);
                            }
                        }
                    }
                }
            }

            CommandSpecification commandSpec = null;

            // The upload's CommandSpecification is discarded here, and the start time is the
            // moment of this call.
            return UploadItems(srcFolder, dictationList, srcFileList, destFolder, effect, DateTime.Now, out commandSpec);
        }

        /// <summary>
        /// Resolves the device folder that holds the files, builds work items, and passes them to
        /// DownloadItems with the PC destination.
        /// </summary>
        private ResultCode CopyItemsForDeviceDownload(FolderReference destFolder, List<string> srcFileList, CopyEffect effect)
        {
            // devicePCPath is the first file's directory, and every file is treated as coming from
            // that device folder.
            string devicePCPath = Path.GetDirectoryName(srcFileList[0]);

            Folder pathFolder = this.GetFolder(devicePCPath);
            // Both lookup failures log ContextIsNull but return UnexpectedError.
            if (pathFolder == null)
            {
                Logging.Error(CLASSNAME, "CopyItemsForDeviceDownload", ResultCode.ContextIsNull.ToString());
                return ResultCode.UnexpectedError;
            }

            FolderReference in_deviceFolder = null;
            GetDeviceFolderReference(out in_deviceFolder, pathFolder);
            if (in_deviceFolder == null)
            {
                Logging.Error(CLASSNAME, "CopyItemsForDeviceDownload", ResultCode.ContextIsNull.ToString());
                return ResultCode.UnexpectedError;
            }

            List<DictationReference> dictationList = new List<DictationReference>();

            // Create WorkItemProperties
            foreach( string file in srcFileList)
            {
                WorkItemProperties workItemProperties = null;
                bool makeNewDictationProperty = false;

                // VPN
                if (RemoteSession.IsVpnMode)
                {
                    // In VPN mode the properties are built from the path string by the VPN
                    // variant, not from a FileInfo.
                    makeNewDictationProperty = MakeNewDictationProperty_DeviceVpn(file, out workItemProperties, true);
                }
                else
                {
                    makeNewDictationProperty = MakeNewDictationProperty(new FileInfo(file), out workItemProperties, false, false, true);
                }

                // A file whose properties fail is skipped, and the loop moves on to the next file.
                if (makeNewDictationProperty)
                {
                    if (workItemProperties != null)
                    {
                        DictationReference dictationReference = new DictationReference(workItemProperties);
                        if (dictationReference != null)
                        {
                            dictationList.Add(dictationReference);
                        }
                    }
                }
            }

            CommandSpecification commandSpec = null;

            // srcFolders holds the PC destination and deviceFolders holds the device folder.
            // DownloadItems takes the device list first.
            List<FolderReference> srcFolders = new List<FolderReference>();
            srcFolders.Add(destFolder);

            List<FolderReference> deviceFolders = new List<FolderReference>();
            deviceFolders.Add(in_deviceFolder);

            // The job runs as DownloadFilesFromDevice whatever copy kind the caller asked for,
            // with the current time as its start.
            return DownloadItems(AsyncCommand.DownloadFilesFromDevice, deviceFolders, srcFolders, dictationList, effect, true, true, DateTime.Now, out commandSpec);
        }


        // インポート処理
        internal ResultCode ImportItems(FolderReference destFolder, List<string> srcFileList, bool deleteOption, DateTime started, out CommandSpecification commandSpec)
        {
            // commandSpec stays null on every early rejection and is set only after validation
            // passes.
            commandSpec = null;

            if ((destFolder  == null) || (srcFileList == null))
            {
                Logging.Error(CLASSNAME, "ImportItems", ResultCode.ContextIsNull.ToString());
                return ResultCode.ContextIsNull;
            }

            // As in CopyItems, only the first entry is validated.
            if ((srcFileList .Count  == 0) || ( srcFileList[0] == null) || (srcFileList[0].Length == 0))
            {
                Logging.Error(CLASSNAME, "ImportItems", ResultCode.ArgumentIsNull.ToString());
                return ResultCode.ArgumentIsNull;
            }

            if (IsVirtualFolder(destFolder.FolderType) == true)
            {
                Logging.Error(CLASSNAME, "ImportItems", msgVirtualFolder);
                return ResultCode.SelectedVirtualFolder;
            }

            
            // Import is busy-checked and registered under the fixed ImportFile kind, not under a
            // kind supplied by the caller.
            if (IsWorking(AsyncCommand.ImportFile) == true)
            {
                Logging.Warn(CLASSNAME, "ImportItems", msgWorking);
                return ResultCode.ALREADY_WORKING;
            }


            Logging.Info(CLASSNAME, "ImportItems", Logging.Args(Logging.Str(destFolder.TargetPath), srcFileList, deleteOption, started));

            // The specification is created before the options are read, so a failed Start still
            // returns UnexpectedError with commandSpec set.
            commandSpec = new CommandSpecification(false, AsyncCommand.ImportFile);

            // Option
            CfgWfGeneral GeneralOption = null;
            CfgWfImport ImportOption = null;
            CfgWfRouting RouteOption = null;
            UsrOtherSettings othOption = null;

            ((IOptionManager)this.MyOptionmanager).GetCfgWfGeneral(out GeneralOption);
            ((IOptionManager)this.MyOptionmanager).GetCfgWfImport(out ImportOption);
            ((IOptionManager)this.MyOptionmanager).GetCfgWfRouting(out RouteOption);
            // The user-level settings come from a direct call, not through the IOptionManager
            // cast.
            this.MyOptionmanager.GetUsrOtherSettings(out othOption);

            ArrayList addExtensions;
            List<string> searchExtensions = new List<string>();

            // The import filter comes from the additional-format setting, not from the destination
            // folder type as in CopyItems.
            GetSupportDictationExt(othOption.strAdditionalFormat, out addExtensions);

            if ( addExtensions != null)
            {
                foreach (string ext in addExtensions)
                {
                    // Extensions are upper-cased. If none come back, the list stays empty and the
                    // logged count is 0.
                    searchExtensions.Add(ext.ToUpper());
                }
            }

            Logging.Info(CLASSNAME , "ImportItems" , "Import Support Ext Count : " + searchExtensions.Count.ToString());

            ImportDictationParam importParam = new ImportDictationParam();
            importParam.DestFolder = destFolder;
            importParam.SourceFileList = srcFileList;
            importParam.Exetensions = searchExtensions;

            if (GeneralOption != null)
            {
                importParam.AutoRename = GeneralOption.uiResolveFilename == 1 ? true : false;
            }

            // Every import flag is set only when the import options loaded, so deleteOption takes
            // effect only in that case. Each numeric flag maps 0 to false and any other value to
            // true.
            if (ImportOption != null)
            {
                importParam.JobDataEdit = ImportOption.uiDisplayJobDataPromptForDataEveryTimeAFileIsDownloaded == 0 ? false : true;
                importParam.OriginalDelete = deleteOption;
                importParam.OriginalDeleteConfirm = ImportOption.uiDeleteDisplayConfirmationDialog == 0 ? false : true;
                importParam.DeleteLockedFile = ImportOption.uiDeleteDeleteLockedDSSFile == 0 ? false : true;

                // The rename format and separator are copied only when uiRename is exactly 1.
                if (ImportOption.uiRename == 1)
                {
                    importParam.RenameFormat = ImportOption.arrRenameFormat;
                    importParam.RenameFormatSeparator = ImportOption.uiRenameFormatSeparator;
                }
            }

            if (RouteOption != null)
            {
                // The routing rules in cntRule are handed to the import as RuleList.
                importParam.RuleList = RouteOption.cntRule;
            }
            
            ImportDictationCommand command = new ImportDictationCommand(started);

            if (!command.Start(importParam, true))
            {
                Logging.Error(CLASSNAME, "ImportItems", msgAsyncCommandStartError);
                return ResultCode.UnexpectedError;
            }
            else
            {
                lock( this.workingCommandSync)
                {
                    // As with the other jobs, the import is registered only after Start succeeds,
                    // with the ImportFile kind as its value.
                    this.workingCommand.Add(command , AsyncCommand.ImportFile);
                }
            }

            return ResultCode.Success;
        }

        // エクスポート処理
        public ResultCode ExportItems(
            AsyncCommand command,
            FolderReference srcFolder,
            List<DictationReference> srcDictationList,
            List<DocumentReference> srcDocumentList,
            string destFolderPath,
            bool isDelete,
            DeleteKinds deleteOption,
            DateTime started,
            out CommandSpecification commandSpec)
        {
            // commandSpec stays null until the checks and the UNC test have passed.
            commandSpec = null;

            // Rejects a null source folder, a null destination path, or both lists null. A single
            // null list is accepted.
            if ((srcFolder == null) || ((srcDictationList == null && srcDocumentList == null) || (destFolderPath == null)))
            {
                Logging.Error(CLASSNAME, "ExportItems", ResultCode.ContextIsNull.ToString());
                return ResultCode.ContextIsNull;
            }

            // Busy checking and registration use the caller's command kind.
            if (IsWorking(command) == true)
            {
                Logging.Warn(CLASSNAME, "ExportItems", msgWorking);
                return ResultCode.ALREADY_WORKING;
            }

            // If the destination folder is UNC, the export function cannot be used.
            if (GetFolderFromUNCPath(destFolderPath) != null)
            {
                // When GetFolderFromUNCPath finds a folder for the path, a modal warning is shown
                // on the calling thread and the export is refused with SelectedVirtualFolder.
                System.Windows.Forms.MessageBox.Show(GUIResourceLib.Glossary.GetString(3290), GUIResourceLib.Glossary.GetString(2804), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return ResultCode.SelectedVirtualFolder;
            }

            Logging.Info(CLASSNAME, "ExportItems", Logging.Args(command , Logging.Str(srcFolder.TargetPath), srcDictationList, srcDocumentList, destFolderPath, isDelete, deleteOption, started));

            // The specification always names ExportDictationFile, even though registration below
            // uses the caller's command.
            commandSpec = new CommandSpecification(false, AsyncCommand.ExportDictationFile);

            ExportFileParam exportParam = new ExportFileParam();
            exportParam.SourceFolder = srcFolder;
            exportParam.SourceDictationList = srcDictationList;
            exportParam.SourceDocumentList = srcDocumentList;
            exportParam.DestFolder = destFolderPath;
            // isDelete decides whether the originals are deleted, and deleteOption picks the kind
            // of deletion.
            exportParam.OriginalDelete = isDelete;
            exportParam.DeleteKind = deleteOption;

            ExportFileCommand exportCommand = new ExportFileCommand(started);

            if (!exportCommand.Start(exportParam, true))
            {
                Logging.Error(CLASSNAME, "ExportItems", msgAsyncCommandStartError);
                return ResultCode.UnexpectedError;
            }
            else
            {
                lock( this.workingCommandSync)
                {
                    // The export command is registered under the caller's command kind, matching
                    // the busy check above.
                    this.workingCommand.Add(exportCommand, command);
                }
            }            
        
            return ResultCode.Success;
        }


        // 変換処理
        internal ResultCode ConvertItems(FolderReference parentFolder ,
            string tagetPath, List<DictationReference> dictationList, AudioFormat audioFormat, bool isDelete , 
            DeleteKinds deleteOption, DateTime started, out CommandSpecification commandSpec)
        {
            commandSpec = null;

            // Only the parent folder and the list are required. tagetPath is passed on without a
            // check.
            if ((parentFolder == null) || (dictationList == null))
            {
                Logging.Error(CLASSNAME, "ConvertItems", ResultCode.ContextIsNull.ToString());
                return ResultCode.ContextIsNull;
            }

            // An empty list fails with CopyDictationListEmpty.
            if( dictationList.Count == 0)
            {
                Logging.Error(CLASSNAME, "ConvertItems", ResultCode.CopyDictationListEmpty.ToString());
                return ResultCode.CopyDictationListEmpty;
            }

            // Virtual folders are refused, except the transcriptionist tray, which may be
            // converted.
            if( ( IsVirtualFolder( parentFolder.FolderType) == true) && ( parentFolder.FolderType != FolderType.TranscriptionistTray))
            {
                Logging.Error(CLASSNAME, "ConvertItems", msgVirtualFolder);
                return ResultCode.SelectedVirtualFolder;
            }

            // Conversion is busy-checked and registered under the fixed ConvertDictation kind.
            if( IsWorking(AsyncCommand.ConvertDictation) == true)
            {
                Logging.Warn(CLASSNAME, "ConvertItems", msgWorking);
                return ResultCode.ALREADY_WORKING;
            }

            Logging.Info(CLASSNAME, "ConvertItems", Logging.Args(Logging.Str(parentFolder.TargetPath), tagetPath, dictationList, audioFormat, deleteOption, started));

            commandSpec = new CommandSpecification(false, AsyncCommand.ConvertDictation);

            ConvertDictationParam convParam = new ConvertDictationParam();
            convParam.ParentFolder = parentFolder;
            convParam.DestPath = tagetPath;
            convParam.DictationList = dictationList;
            convParam.AudioFormat = audioFormat;
            // isDelete and deleteOption are copied together; the first switches deletion of
            // originals on, and the second picks the kind.
            convParam.OriginalDelete = isDelete;
            convParam.DeleteKind = deleteOption;

            ConvertDictationCommand convCommand = new ConvertDictationCommand(started);

            if(false == convCommand.Start(convParam , true ))
            {
                Logging.Error(CLASSNAME, "ConvertItems", msgAsyncCommandStartError);
                return ResultCode.UnexpectedError;
            }
            else
            {

                lock( this.workingCommandSync)
                {
                    // Registration follows a successful Start, under the shared lock.
                    this.workingCommand.Add(convCommand , AsyncCommand.ConvertDictation);
                }
            }                       

            return ResultCode.Success;
        }




        // 分割処理
        internal ResultCode SplitItems(FolderReference parentFolder, DictationReference targetDictation, Queue<string> fileNames, 
            int splitPosition, AudioFormat audioFormat, DateTime started , out CommandSpecification commandSpec)
        {
            commandSpec = null;

            // A null folder, dictation or name queue fails at once. The queue's length is checked
            // only after the dialogs below.
            if ( (parentFolder == null) || (targetDictation == null) || (fileNames == null) )
            {
                Logging.Error(CLASSNAME, "SplitItems", ResultCode.ContextIsNull.ToString());
                return ResultCode.ContextIsNull;
            }

            // Same rule as in ConvertItems: virtual folders are refused, except the
            // transcriptionist tray.
            if ((this.IsVirtualFolder(parentFolder.FolderType) == true) && (parentFolder.FolderType != FolderType.TranscriptionistTray))
            {
                Logging.Error(CLASSNAME, "SplitItems", msgVirtualFolder);
                return ResultCode.SelectedVirtualFolder;
            }

            // A dictation in a device folder is refused and reported with the same
            // SelectedVirtualFolder code used for virtual folders.
            if (IsDeviceFolder(targetDictation.FolderPath))
            {
                Logging.Error(CLASSNAME, "SplitItems", "DeviceFile");
                return ResultCode.SelectedVirtualFolder;
            }


            #region 排他

            // Replaces targetDictation with its latest state before validation, so the checks, the
            // dialogs and the split all use the refreshed reference.
            GetLatestDictation(ref targetDictation);

            // validateCommnad
            ResultCode result = ValidateExecuteCommand.ValidateCommnad(targetDictation, parentFolder, MainCommand.SplitDictation, this.MyModuleType);

            // from INS comment
            if (result == ResultCode.Success)
            {
                // The instruction-comment check runs only when the first validation passed, and it
                // goes through the processor held by the FileOperation singleton.
                result = FileOperation.Instance.Processor.ValidateCommandFromInstructionComment(targetDictation, parentFolder, MainCommand.SplitDictation);
            }

            if (result != ResultCode.Success)
            {
                // Either failure is sent as a one-element error list that carries the specific
                // validation code, under the overall NG_SplitRecord code.
                var list = new List<ERROR_WORKITEM>();
                var element = new ERROR_WORKITEM();

                element.item = targetDictation;
                element.code = result;

                list.Add(element);

                this.NotifySyncCommandError(ResultCode.NG_SplitRecord, list);
                return ResultCode.NG_SplitRecord;
            }

            #endregion 排他

            // The two confirmation dialogs, and the status change behind the first, come before
            // the file-name and busy checks below.
            if (ValidateExecuteCommand.IsShowDialogOfUnacceptableStatus(targetDictation, parentFolder, MainCommand.SplitDictation, MyModuleType))
            {
                var baseMessage = GUIResourceLib.Glossary.GetString(3057);
                // The message template is filled with the file name and the current dictation
                // status. A second glossary line is appended after a newline.
                var msg = string.Format(baseMessage, targetDictation.FileName, targetDictation.DictationStatus);
                var messageBuilder = new StringBuilder();
                messageBuilder.Append(msg);
                messageBuilder.Append("\n");
                messageBuilder.Append(GUIResourceLib.Glossary.GetString(3058));
                DialogResult dr = MessageBox.Show(messageBuilder.ToString(), GUIResourceLib.Glossary.GetString(2784), MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);

                if (dr == DialogResult.Cancel)
                {
                    // Cancel stops the split with NG_Canceled and changes nothing.
                    return ResultCode.NG_Canceled;
                }
                else
                {
                    CommandSpecification oCommandSpec;
                    // OK resets the dictation to NotStarted and Uploaded before the split goes
                    // ahead. The CommandSpecification from that change is discarded.
                    this.ChangeDictationProcessStatus(targetDictation, DictationProcess.NotStarted, DictationStatus.Uploaded, out oCommandSpec);
                }
            }

            if (ValidateExecuteCommand.IsShowDialogOfOthersTranscription(targetDictation, parentFolder, MainCommand.SplitDictation, this.MyModuleType))
            {
                var baseMessage = GUIResourceLib.Glossary.GetString(3056);
                var msg = string.Format(baseMessage, targetDictation.FileName, targetDictation.TypistID);
                // Answering No cancels with NG_Canceled; Yes continues to the remaining checks.
                if (MessageBox.Show(msg, GUIResourceLib.Glossary.GetString(2784), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                {
                    return ResultCode.NG_Canceled;
                }
            }

            // Exactly two output names are required. Because this comes after the dialogs, a
            // status reset made by the first dialog stays in place when this check fails.
            if ((fileNames.Count != 2))
            {
                Logging.Error(CLASSNAME, "SplitItems", ResultCode.ArgumentIsNull.ToString());
                return ResultCode.ArgumentIsNull;
            }

            // The busy check for SplitDictation also comes after the dialogs, so the user can
            // confirm and then still get ALREADY_WORKING.
            if(IsWorking(AsyncCommand.SplitDictation) == true)
            {
                Logging.Warn(CLASSNAME, "SplitItems", msgWorking);
                return ResultCode.ALREADY_WORKING;
            }

            Logging.Info(CLASSNAME, "SplitItems", Logging.Args(Logging.Str(parentFolder.TargetPath), targetDictation.FileName, fileNames, splitPosition, audioFormat, started));

            commandSpec = new CommandSpecification(false, AsyncCommand.SplitDictation);

            SplitDictationParam splitParam = new SplitDictationParam();
            splitParam.Folder = parentFolder;
            splitParam.Dictation = targetDictation;
            // The queue is passed on as given, holding the two names for the two parts.
            splitParam.FileNames = fileNames;
            splitParam.SplitPosition = splitPosition;
            splitParam.AudioFormat = audioFormat;

            SplitDictationCommand splitCommand = new SplitDictationCommand(started);

            if (false == splitCommand.Start(splitParam, true))
            {
                Logging.Error(CLASSNAME, "SplitItems", msgAsyncCommandStartError);
                return ResultCode.UnexpectedError;
            }
            else
            {
                lock (this.workingCommandSync)
                {
                    // The split command is registered under SplitDictation only after Start
                    // succeeds.
                    this.workingCommand.Add(splitCommand, AsyncCommand.SplitDictation);
                }
            }

            return ResultCode.Success;
        }
    }
}

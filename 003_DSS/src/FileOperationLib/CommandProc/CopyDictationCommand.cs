/*
 * Copies or moves a list of dropped dictation files into one destination folder on a worker
 * thread, reporting progress and collecting an error entry for each file that fails. ThreadFunc
 * checks the parameter and filters the files. When completed items leave the Finished area it may
 * ask the user for a new process and status. Then, holding the processor's PC folder lock, it
 * sends each file down one of three paths: a PC folder, a device folder, or a device folder over a
 * VPN session. The PC path goes through FileCopyAutoConvert, may decrypt, convert and rewrite
 * management XML, and records results through AddAndRemoveItem; the device paths copy or move the
 * raw file and update the folder item lists directly. Progress counters are shared fields read and
 * written with Interlocked, so the copy callbacks and UpdateProgressNotify see whole values; after
 * the loop the command reports completion, runs the queued auto-send and passes copied items to
 * MoveDictationArrayOnStatusChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Collections;
using System.Threading;
using DSS.DictationLib;
using DSS.FileOperationLib;
using DSS.FileOperationLib.CommandParams;
using DSS.FileOperationLib.Log;
using DSS.FolderLib;
using DSS.DictationXMLLib;
using DSS.CFAWrapperLib;
using DSS.WorkflowLib;
using DSS.DssFormat;
using DSS.CommonGUILib;
using OptionManagement;
using DSS.GUIResourceLib;
using DSS.PlayerLib;

namespace DSS.FileOperationLib.CommandProc
{
    /// <summary>
    /// CopyDictationCommand class is the command class of the copy dictation file in the backup folder
    /// </summary>
    internal sealed class CopyDictationCommand : CommandBase
    {
        /// <summary>
        /// Tag used in every log call of this class and as the worker thread's name when the thread
        /// has none.
        /// </summary>
        private const string className = "CopyDictationCommand";
        private const bool NonVPN = false;
        /// <summary>
        /// Number of files finished so far; each copy method adds one when it reaches its end, and
        /// FileCopyProgress multiplies it by 100 to get the starting units of the file now in
        /// progress.
        /// </summary>
        private long currentItem = 0;
        /// <summary>
        /// Stage inside the current file: 0 while the file is copied, 1 while the auto-conversion
        /// runs; ThreadFunc resets it to 0 before each file.
        /// </summary>
        private long processCurrent = 0;
        /// <summary>
        /// Number of stages per file: 1 normally, 2 when the destination folder converts. It starts
        /// at 1, so FileCopyProgress divides by a nonzero value even before ThreadFunc sets it.
        /// </summary>
        private long processMax = 1;
        /// <summary>
        /// Total progress units, 100 for each file that survived filtering. It stays 0 until
        /// ThreadFunc sets it, and UpdateProgressNotify reports 0 percent while it is 0.
        /// </summary>
        private long progresMax = 0;
        /// <summary>
        /// Units done so far, written by FileCopyProgress and read by UpdateProgressNotify.
        /// </summary>
        private long progresCurrent = 0;
        private String progressCaption = string.Empty;
        /// <summary>
        /// Name of the file being processed, shown in the progress dialog; each copy method sets it
        /// before its first UpdateProgressNotify call.
        /// </summary>
        private String fileName = "";
        /// <summary>
        /// Holds at most one entry: the destination folder plus the path of each file that the PC
        /// path copied (or converted) successfully. It is handed to FolderAutoSend after the loop;
        /// the device paths add nothing.
        /// </summary>
        private List<AutoSendParam> autoSendList = new List<AutoSendParam>();
        /// <summary>
        /// All here means the user chose no change. GetChangeProcessStatusFromFinished fills both
        /// fields when the status dialog is confirmed, and CopyFileForPCRoot applies them only when
        /// both differ from All.
        /// </summary>
        private DictationProcess changeProcess = DictationProcess.All;
        private DictationStatus changeStatus = DictationStatus.All;

        /// <summary>
        /// Constructor of the Copy Dictation Command class with date/time information.
        /// </summary>
        internal CopyDictationCommand( DateTime started )
            : base( AsyncCommand.FileDrop, started, new TimeSpan( 0, 0, 0, 1, 0 ) )
        {
            // Uses AsyncCommand.FileDrop as the command type and gives the base class the start
            // time and a one-second span.
            Logging.Debug( className, "Constructor", Logging.Args( started ) );
        }

        /// <summary>
        /// Constructor of the Copy Dictation Command class with date/time and Command information.
        /// </summary>
        internal CopyDictationCommand( DateTime started, AsyncCommand command )
            : base( command, started, new TimeSpan( 0, 0, 0, 1, 0 ) )
        {
            // Same as the other constructor, except the caller picks the command type that
            // CommandType later reports on completion.
            Logging.Debug( className, "Constructor", Logging.Args( started, command ) );
        }

        /// <summary>
        /// Update Progress Dialog Information.
        /// </summary>
        public sealed override void UpdateProgressNotify()
        {
            // Turns the two shared counters into a whole percentage. Example: 3 files give a
            // maximum of 300; at 150 units done the dialog shows 50, and at 199 units the cast
            // truncates 66.33 to 66.
            long per = 0;
            
            // Both counters are read with Interlocked.Read, because they are 64-bit fields written
            // from the copy callbacks.
            long max = Interlocked.Read(ref progresMax);
            long curr = Interlocked.Read(ref progresCurrent);

            // Before ThreadFunc sets the maximum, or when no file survived filtering, the
            // percentage stays 0 and no division takes place.
            if (max > 0)
            {
                per = (long)(((double)curr / (double)max) * 100);
            }

            // Sends the percentage with the current file name; fileName is whatever the last copy
            // method stored.
            this.SetProgress((int)per, fileName, null, 0);
        }

        /// <summary>
        /// Update the file copy progress.
        /// </summary>
        /// <param name="progress">Percentage of File Copy Done.</param>
        /// <returns></returns>
        internal bool FileCopyProgress( int progress )
        {
            // Converts the percentage of the current stage of one file into total units and
            // refreshes the dialog. It is the callback given to FileCopyAutoConvert and
            // ConvertItem, and the other progress callbacks call it too.
            long c = Interlocked.Read(ref currentItem);
            long max = Interlocked.Read(ref progresCurrent);
            long p = Interlocked.Read(ref processCurrent);
            long m = Interlocked.Read(ref processMax);

            // Each file owns 100 units, shared out evenly between its stages. Example with
            // conversion on (m = 2): second file (c = 1), conversion stage (p = 1), 40 percent
            // gives 100 + 40/2 + 100*1/2 = 170. With one stage (m = 1, p = 0) the value is simply
            // c*100 + progress. The integer division truncates, so 41/2 also gives 20.
            long val = c * 100 + (progress / m) + 100 * p / m;

            // The counter and dialog are updated only when the value changes, so repeated
            // callbacks with the same percentage cause no extra dialog refresh.
            if (max != val)
            {
                Interlocked.Exchange(ref progresCurrent, val);
                UpdateProgressNotify();
            }

            // True tells the copy routine to stop. The command's abort or cancel state is passed
            // back through every progress callback, which lets a running copy be interrupted part
            // way through a file.
            return (IsAborted() || IsCanceled());
        }

        /// <summary>
        /// Update the file copy progress.
        /// </summary>
        /// <param name="copySize"> Present copy size </param>
        /// <param name="totalSize">Dictation total file size</param>
        /// <returns></returns>
        private bool FileCopyProgress2( long copySize, long totalSize )
        {
            // Adapts a byte-count callback to FileCopyProgress. Multiplying before dividing keeps
            // precision: 30 of 120 bytes gives 3000/120 = 25 percent.
            return FileCopyProgress((int)((copySize * 100) / totalSize));
        }
        /// <summary>
        /// Callback for the CFA wrapper copy over VPN. Its argument order is total size first, the
        /// reverse of FileCopyProgress2. A zero total is reported as 0 percent, and the method
        /// returns 1u when the command was aborted or canceled and 0u otherwise.
        /// </summary>
        private uint FileCopyProgress_VPN( ulong totalSize, ulong copySize, uint userParam )
        {
            int pecentage = 0;
            if( totalSize != 0 ) {
                pecentage = (int)((copySize * 100) / totalSize);
            }
            bool cancled = this.FileCopyProgress( pecentage );
            if( cancled == true ) {
                return 1u;
            }
            return 0u;
        }

        #region CommandBase Implemention
        /// <summary>
        /// ThreadFunc function of the CopyDictationCommand to copy files from 
        /// other folder to the backup folder
        /// </summary>
        /// <param name="param">Parameter</param>
        public sealed override void ThreadFunc( Object param )
        {
            // A thread's name can be set only once in .NET, so the name is set only when the
            // thread has none yet.
            if (Thread.CurrentThread.Name == null)
            {
                Thread.CurrentThread.Name = CopyDictationCommand.className;
            }

            Logging.Info( className, "ThreadFunc", Logging.Args( param ) );

            // The as cast yields null for a parameter of any other type, and the check below
            // handles that case.
            CopyDictationParam copyParam = param as CopyDictationParam;

            bool cancel = false;
            bool abort = false;
            List<ERROR_WORKITEM> errorItems = new List<ERROR_WORKITEM>();

            // NULL check
            if( copyParam == null ||
                copyParam.DestFolder == null ||
                copyParam.SourceFileList == null ||
                copyParam.SourceFileList.Count == 0 )
            {
                // On an unusable parameter the progress window is closed and AfterProcess runs,
                // but no completion notification is sent.
                Logging.Warn( className, "ThreadFunc", ResultCode.INVALID_FORMAT.ToString() );
                this.EndProgress();
                this.AfterProcess( this );
                return;
            }

            // The caption reads "copying" only for EFFECT_COPY; any other effect shows the
            // "moving" text.
            progressCaption = Glossary.GetString( ( copyParam.CopyEffect == CopyEffect.EFFECT_COPY ) ? StringIndex.COPYING_RECORDING : StringIndex.MOVING_RECORDING );
            ProgressWindow.CustomCaption = progressCaption;

            // Progress is ended before filtering and before the status dialog that may follow, and
            // it is restarted only once that question has been answered.
            this.EndProgress();
            List<DSS.DictationLib.WorkItemProperties> targetItemArray = new List<DSS.DictationLib.WorkItemProperties>();

            List<string> fileList = new List<string>();
            
            // Only the files returned here are processed. An empty result skips the whole loop,
            // but completion is still reported below.
            FileOperation.Instance.Processor.GetAvailableDropFiles(copyParam.DestFolder, copyParam.SourceFileList, copyParam.CopyEffect, out fileList);

            if (fileList.Count != 0)
            {
                // One hundred units per file; FileCopyProgress spreads each file's 100 units over
                // its stages.
                Interlocked.Exchange(ref progresMax, fileList.Count * 100);

                // A destination with an enabled conversion to a nonzero format gets a second stage
                // per file, and each stage then covers 50 units.
                if (copyParam.DestFolder.AutoConversion != null && copyParam.DestFolder.AutoConversion.Enabled &&
                    copyParam.DestFolder.AutoConversion.Format != 0)
                {
                    Interlocked.Exchange(ref processMax, 2);
                }

                if (copyParam.CopyEffect == CopyEffect.EFFECT_MOVE)
                {
                    // Before a move, each file is closed in every player that has it open.
                    foreach (string file in fileList)
                    {
                        Player.CloseDictationWithAllPlayer(file);
                    }
                }

                // Only OPERATION_CANCELED, meaning the dialog was shown and not confirmed or it
                // threw, stops the copy. ABORTED, returned when no question applies, falls into
                // the else branch and the copy runs with changeProcess and changeStatus still All.
                // On cancel the loop is skipped, yet abort stays false, so the completion block
                // below still runs.
                if ( this.GetChangeProcessStatusFromFinished( copyParam, ref changeProcess, ref changeStatus ) == ResultCode.OPERATION_CANCELED )
                {
                    this.Cancele();
                }
                else
                {
                    this.RestartProgress();

                    // BACKUP_FILE stays selected for an effect that is neither copy nor move, and
                    // such files skip the validation block inside the loop.
                    ModuleType myModuleType = FileOperation.Instance.Processor.MyModuleType;
                    FolderReference folderRef = null;
                    MainCommand commandType = MainCommand.BACKUP_FILE;

                    if( copyParam.CopyEffect == CopyEffect.EFFECT_COPY )
                    {
                        commandType = MainCommand.COPY_FILE;
                    }
                    else if( copyParam.CopyEffect == CopyEffect.EFFECT_MOVE )
                    {
                        commandType = MainCommand.MOVE_FILE;
                    }

                    // The lock is held across the whole loop, including every rename, password and
                    // routing dialog the copy methods show; other code that locks PCFolderRootSync
                    // waits until all files are done.
                    lock (FileOperation.Instance.Processor.PCFolderRootSync)
                    {
                        foreach (string strPath in fileList)
                        {
                            // Check the abort
                            abort = IsAborted();
                            // Checked before each file, so a stop request takes effect at the next
                            // file boundary; a file already being copied is stopped through the
                            // progress callbacks.
                            cancel = IsCanceled();

                            if (abort || cancel)
                            {
                                break;
                            }

                            // Each file starts at its copy stage; the PC path raises this to 1
                            // only when it goes on to auto-conversion.
                            Interlocked.Exchange(ref processCurrent, 0);


                            // Get dictation item
                            FolderLib.Folder srcFolder = FileOperation.Instance.Processor.GetFolderFromPath(Path.GetDirectoryName( strPath ));
                            DictationReference dictationInfo;
                            // The cached reference may be null for a file the cache does not know;
                            // it is passed to validation as it is.
                            FileOperation.Instance.Processor.GetDictationReferenceFromCache( strPath, out dictationInfo );

                            if( srcFolder != null )
                            {
                                // A folder reference is created only when the source directory
                                // matches a known folder.
                                FileOperation.Instance.Processor.CreateFolderReference( out folderRef, srcFolder );
                            }

                            
                            if( commandType == MainCommand.MOVE_FILE ||
                                commandType == MainCommand.COPY_FILE )
                            {
                                WorkItemProperties workItem = null;

                                // NO_ERROR lets the file continue. OPERATION_CANCELED skips it
                                // without an error entry. Any other code records an error with the
                                // cached reference and skips the file.
                                ResultCode result = this.IsValidateExecuteWorkItemProperties( dictationInfo, out workItem, folderRef,
                                    commandType, myModuleType );

                                if( result == ResultCode.OPERATION_CANCELED )
                                {
                                    continue;
                                }
                                else if( result != ResultCode.NO_ERROR )
                                {
                                    if (errorItems == null)
                                    {
                                        errorItems = new List<ERROR_WORKITEM>();
                                    }

                                    ERROR_WORKITEM errorItem = new ERROR_WORKITEM();
                                    errorItem.code = result;
                                    errorItem.item = dictationInfo;
                                    errorItem.strFolderName = "";

                                    errorItems.Add( errorItem );

                                    continue;
                                }

                                // After a successful check, the validated process and status are
                                // written to the cached reference before the file is copied; the
                                // returned setting is not used.
                                if( dictationInfo != null && workItem != null )
                                {
                                    CommandSpecification setting;
                                    FileOperation.Instance.Processor.ChangeDictationProcessStatus( dictationInfo,
                                        workItem.DictationProcess,
                                        workItem.DictationStatus,
                                        out setting );
                                }
                            }
                            // Check valid file
                            if( this.IsValidFile( copyParam.DestFolder.FolderType, strPath) )
                            {
                                // The destination's target path decides the route. A null target
                                // path, or a path that is not a device folder, takes the PC route.
                                if( copyParam.DestFolder.TargetPath != null &&
                                    FileOperation.Instance.Processor.IsDeviceFolder( copyParam.DestFolder.TargetPath.PathIs ) == true )
                                {
                                    // In a VPN session the device is reached through the CFA
                                    // wrapper rather than through the local file system.
                                    if( RemoteSession.IsVpnMode == true )
                                    {
                                        this.CopyFileForDevice_VPN( copyParam, strPath, errorItems, ref targetItemArray );
                                    }
                                    else
                                    {
                                        this.CopyFileForDevice( copyParam, strPath, errorItems, ref targetItemArray );
                                    }
                                }
                                else
                                {
                                    // PC Folder
                                    this.CopyFileForPCRoot( copyParam, strPath, errorItems, ref targetItemArray );
                                }
                            }
                        } // end foreach (string strPath in fileList)

                        // Abort is read again after the loop; cancel is read only when there was
                        // no abort, because an abort skips the whole completion block.
                        abort = IsAborted();
                        if (abort == false)
                        {
                            cancel = IsCanceled();
                        }
                    }
                }
            }

            // After an abort, only AfterProcess runs: there is no completion notice, no auto-send
            // and no status-based move. A cancel still goes through this block.
            if (abort == false)
            {
                FileOperation.Instance.Processor.NotifyAllWorkItems();
                this.EndProgress();
                // A single failed file makes the overall result CANT_OPERATE_SUBFOLDER, and the
                // error list goes with it; otherwise NO_ERROR is reported with the empty list.
                if (errorItems != null && 0 < errorItems.Count)
                {
                    FileOperation.Instance.Processor.NotifyAsyncCommandCompleted(CommandType,
                        ResultCode.CANT_OPERATE_SUBFOLDER, errorItems);
                }
                else
                {
                    FileOperation.Instance.Processor.NotifyAsyncCommandCompleted(CommandType,
                        ResultCode.NO_ERROR, errorItems);
                }

                // Auto-send runs after the completion notice; the list is empty when the PC path
                // copied nothing.
                FileOperation.Instance.Processor.FolderAutoSend(autoSendList);
                // Invalid entries are removed first, and the move runs only when at least one item
                // is left.
                FileOperationUtilities.RemoveInvalidItem( ref targetItemArray );
                if( targetItemArray.Count > 0 )
                {
                    FileOperation.Instance.Processor.MoveDictationArrayOnStatusChanged( copyParam.DestFolder.IDString, targetItemArray, true );
                }
            }

            // Reached on both the normal and the aborted path, so AfterProcess runs once for each
            // command.
            AfterProcess( this );

            return;
        }

        private bool IsValidFile(FolderType dstType, string strPath)
        {
            // Document-type destinations accept any file without reading it. SentItem accepts any
            // file only in the transcription module; in other modules it falls through to the
            // header check.
            switch (dstType)
            {
                case FolderType.DocumentTray:
                case FolderType.MyDocument:
                case FolderType.DocumentOutBox:
                case FolderType.DocumentEMail:
                case FolderType.DocumentFTP:
                    return true;
                case FolderType.SentItem:
                    if (FileOperation.Instance.Processor.MyModuleType == ModuleType.TranscriptionModule)
                    {
                        return true;
                    }                    
                    break;
            }

            bool isDeviceFile = FileOperation.Instance.Processor.IsDeviceFolder(strPath);
            // The VPN flag is set only for a device file while in VPN mode, and it selects how the
            // header is read.
            bool isDeviceVpnFile = (isDeviceFile && DSS.WorkflowLib.RemoteSession.IsVpnMode);

            // normal file Restriction
            DssHeaderControl headCtrl = DssHeaderControl.GetHeaderControl(strPath, isDeviceVpnFile);
            // A file is rejected when no header can be read, or when the format is unknown and the
            // file is not encrypted; an encrypted file of unknown format passes.
            if( headCtrl == null ||
                ( headCtrl.FileFormat == DssFileFormat.UNKNOWN && headCtrl.EncryptionStatus == DssEncryptStatus.NONE ) )
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copy file for PC Root
        /// </summary>
        private bool CopyFileForPCRoot( CopyDictationParam copyParam, string filePath,
            List<ERROR_WORKITEM> errorItems, ref List<DSS.DictationLib.WorkItemProperties> targetItemArray)
        {
            // Builds the item, settles name clashes and passwords, runs FileCopyAutoConvert, then
            // updates statuses, logs and folder lists. It returns false only when the destination
            // is missing, access fails, or a routing or decrypt step is canceled. A skipped rename
            // or a failed copy still returns true, and ThreadFunc ignores the return value.
            Logging.Debug( className, "CopyFileForPCRoot", Logging.Args( copyParam, filePath, errorItems ) );

            // get dictation item.
            WorkItemProperties workItem = null;
            ResultCode result = ResultCode.NO_ERROR;

            // The live Folder is fetched by ID; its WorkItems list is required, because
            // AddAndRemoveItem later adds to it.
            Folder destFolder = FileOperation.Instance.Processor.GetFolder( copyParam.DestFolder.IDString );
            if( destFolder == null || destFolder.WorkItems == null )
            {
                Logging.Error( className, "CopyFileForPCRoot", "Get dest folder:" + Logging.Str( copyParam.DestFolder.IDString ) );
                return false;
            }

            // This check runs before any watch is suspended, so returning here leaves nothing to
            // resume.
            if( !CheckFolderAccess( destFolder.TargetPath ) )
            {
                return false;
            }
            // Watching of both folders is suspended while the file is written; the finally block
            // below resumes both on every exit from the try.
            destFolder.SuspendWatch();

            fileName = Path.GetFileName( filePath );

            UpdateProgressNotify();

            // With a null first argument the folder is judged from the path alone. It may be null
            // for a file outside the known folders, and the item is then built from the files
            // below.
            Folder srcFolder = FileOperation.Instance.Processor.GetFolderAutoJudge(null, filePath);
            if (srcFolder != null)
            {
                srcFolder.SuspendWatch();
                workItem = FileOperationProcessor.GetWorkItemPropertiesFromCache(srcFolder, filePath);
            }
            try
            {

            // The item comes from the first source that yields one: the source folder cache, then
            // the management file beside the audio, then the audio file itself.
            if (workItem == null)
            {
                // make dictation item.(manage)
                string mfPath = DictationXML.GetManagementFileName(filePath);
                if (true == File.Exists(mfPath) )
                {
                    FileOperationProcessor.MakeNewWorkItemPropertyFromManageInfo( filePath,
                        destFolder.TargetType, out workItem );

                    if (workItem != null)
                    {
                        // An item built from management info takes its location from the actual
                        // source path.
                        workItem.FolderPath = Path.GetDirectoryName(filePath);
                        workItem.FileName = Path.GetFileName(filePath);
                    }
                }
            }

            if (workItem == null)
            {
                // make dictation item.(original)
                List<string> supportExts = new List<string>();
                // The file's own upper-case extension is the only supported extension passed, so
                // the original-file builder accepts this file's type.
                supportExts.Add(Path.GetExtension(filePath).ToUpper());

                FileOperationProcessor.MakeNewWorkItemPropertyFromOriginalFile( filePath, destFolder.TargetType, supportExts, false, out workItem);
            }

            if( workItem != null )
            {
                // copy or convert
                // setup autoconvert param
                FileCopyAutoConvert convert = new FileCopyAutoConvert( copyParam.DestFolder, workItem );
                convert.displayEncryptDialog += new FileCopyAutoConvert.DisplayEnprypDialogEventHandler( this.FileCopyAutoConvert_DisplayEncryptDialog );
                convert.UpdateProgress = new FileCopyAutoConvert.ProgressCallback( this.FileCopyProgress );

                // The code set AudioFormat.DSS here, a name 020's stored codes do not have. A copy
                // keeps the format unless the destination folder converts: the constructor has
                // already taken the folder's own conversion setting, so nothing is set.
                // The password is checked before OutputPath is read. The comment beside it ties
                // this to auto-rename for encrypted dictations, so moving it after OutputPath may
                // change the name.
                convert.CheckEncryptPassword();     // for AUTO rename for encrypted dictation
                // AutoRename is cleared first, so OutputPath yields the plain target name for the
                // collision test below.
                convert.AutoRename = false;

                string dstFilePath = convert.OutputPath;
                bool executeCommand = true;

                if( File.Exists( dstFilePath ) == true )
                {
                    // On a collision the command's AutoRename setting wins without a prompt.
                    // Otherwise the dialog decides: rename, overwrite, or any other answer, which
                    // skips the file. A skipped file gets no error entry but still counts as done.
                    if( copyParam.AutoRename == true )
                    {
                        convert.AutoRename = true;
                    }
                    else
                    {
                        PromptFileRenameOverwite renameOverwriteDialog 
                            = new PromptFileRenameOverwite( Path.GetFileName( dstFilePath ) );
                        ProgressWindow.ShowForm( renameOverwriteDialog );
                        if( renameOverwriteDialog.SelectedAction == PromptFileRenameOverwite.SelectAction.AUTOMATIC_RENAME )
                        {
                            convert.AutoRename = true;
                        }
                        else if( renameOverwriteDialog.SelectedAction == PromptFileRenameOverwite.SelectAction.OVERWRITE )
                        {
                            convert.AutoRename = false;
                        }
                        else
                        {
                            executeCommand = false;
                        }
                    }
                    // OutputPath is read again, so the path matches the AutoRename value just
                    // chosen.
                    dstFilePath = convert.OutputPath;
                }

                if( executeCommand == true )
                {
                    #region Routing Encrypt/Decrypt
                    if (copyParam.DestFolder != null && copyParam.DestFolder.FolderType == FolderType.Finished)
                    {
                        // For the Finished destination the linked document is routed first. If the
                        // user cancels, both watches are resumed and the file is dropped without
                        // an error entry.
                        ResultCode linkFileResult = FileOperation.Instance.Processor.MoveLinkDocumentForRouting(ref workItem, "");
                        if (linkFileResult == ResultCode.OPERATION_CANCELED)
                        {
                            destFolder.ResumeWatch();
                            if (srcFolder != null)
                            {
                                srcFolder.ResumeWatch();
                            }
                            return false;
                        }
                    }
                    bool isCompleteDecPassword = false;
                    // An encrypted item moving from a document e-mail or FTP folder into
                    // MyDocument or SentItem must open with some password before it is copied.
                    if (copyParam.DestFolder != null && srcFolder != null && workItem.IsEncrypted == true)
                    {
                        if (copyParam.DestFolder.FolderType == FolderType.MyDocument ||
                            copyParam.DestFolder.FolderType == FolderType.SentItem)
                        {
                            if (srcFolder.MyFolderType == FolderType.DocumentEMail || 
                                srcFolder.MyFolderType == FolderType.DocumentFTP)
                            {
                                DssHeaderResult testResult = DssHeaderResult.INVALID_PASSWORD;
                                string decPassword = "";
                                // First candidate: the decrypt password stored for the folder that
                                // holds the item's link file.
                                if (!string.IsNullOrEmpty(workItem.LinkFilePath))
                                {
                                    //read Password from DictationItem
                                    String srcFolderPassword;
                                    FileOperation.Instance.Processor.GetDecryptPasswordFromFolder(
                                                        Path.GetDirectoryName(workItem.LinkFilePath),out srcFolderPassword);
                                    if (!string.IsNullOrEmpty(srcFolderPassword))
                                    {
                                        decPassword = srcFolderPassword;
                                        testResult = DssCryptMulti.DecryptTest(filePath, decPassword, false);
                                    }
                                }
                                // Second candidate, tried only if the first failed or was missing:
                                // the destination folder's password.
                                if (testResult != DssHeaderResult.SUCCESS) //read Password from DestFolder
                                {
                                    String dstFolderPassword;
                                    FileOperation.Instance.Processor.GetDecryptPasswordFromFolder(
                                                    copyParam.DestFolder.TargetPath.PathIs, out dstFolderPassword);
                                    if (!string.IsNullOrEmpty(dstFolderPassword))
                                    {
                                        decPassword = dstFolderPassword;
                                        testResult = DssCryptMulti.DecryptTest(filePath, decPassword, false);
                                    }
                                }
                                // Third candidate: the reply encryption password carried by the
                                // item.
                                if (testResult != DssHeaderResult.SUCCESS) //read Password from reply encryption
                                {
                                    string replyPassword = null;
                                    if (workItem.ReplyEncryption != null)
                                    {
                                        replyPassword = workItem.ReplyEncryption.Password;
                                        if (!string.IsNullOrEmpty(replyPassword))
                                        {
                                            decPassword = replyPassword;
                                            testResult = DssCryptMulti.DecryptTest(filePath, decPassword, false);
                                        }
                                    }
                                }
                                // The user is asked until a password works. Cancel leaves the loop
                                // with the test still failed; a wrong entry shows a warning and
                                // asks again.
                                while (testResult!= DssHeaderResult.SUCCESS)  //still can not open, asking user 
                                {
                                    DecryptDialog passwordInputDialog = new DecryptDialog();
                                    passwordInputDialog.FileName = workItem.FileName;
                                    if (ProgressWindow.ShowForm((Form)passwordInputDialog) == DialogResult.Cancel)
                                    {
                                        passwordInputDialog.Dispose();
                                        break;
                                    }
                                    passwordInputDialog.Dispose();
                                    decPassword = passwordInputDialog.inputPassword;
                                    testResult = DssCryptMulti.DecryptTest(workItem.FilePath, decPassword, false);
                                    if (testResult != DssHeaderResult.SUCCESS)
                                    {
                                        ProgressWindow.ShowMessageBox(string.Format(Glossary.GetString(StringIndex.INVALIED_DECRYPT_BECAUSE_OTHER_CHANNEL),workItem.FileName),
                                            Glossary.GetStringReplace(StringIndex.PROGRAM_NAME),
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Warning); 
                                        continue;
                                    }
                                }
                                // On success the password is handed to the converter and the item
                                // is marked for a status change after the copy; on failure the
                                // file is skipped with both watches resumed.
                                if (testResult == DssHeaderResult.SUCCESS)
                                {
                                    convert.DecryptPassword = decPassword;
                                    isCompleteDecPassword = true;
                                }
                                else
                                {
                                    destFolder.ResumeWatch();
                                    if (srcFolder != null)
                                    {
                                        srcFolder.ResumeWatch();
                                    }
                                    return false;
                                }
                            }
                        }
                    }
                    // An encrypted item moving from a dictation e-mail or FTP folder into
                    // Forwarded tries only the reply password, with no prompt. If that fails, the
                    // copy still runs without a decrypt password.
                    if (copyParam.DestFolder != null && srcFolder != null && workItem.IsEncrypted == true)
                    {
                        if (copyParam.DestFolder.FolderType == FolderType.Forwarded)
                        {
                            if (srcFolder.MyFolderType == FolderType.DictationEmail ||
                                srcFolder.MyFolderType == FolderType.DictationFTP)
                            {
                                string replyPassword = null;
                                DssHeaderResult testResult = DssHeaderResult.INVALID_PASSWORD;
                                string decPassword = "";
                                if (workItem.ReplyEncryption != null)
                                {
                                    replyPassword = workItem.ReplyEncryption.Password;
                                    if (!string.IsNullOrEmpty(replyPassword))
                                    {
                                        decPassword = replyPassword;
                                        testResult = DssCryptMulti.DecryptTest(filePath, decPassword, false);
                                        if (testResult == DssHeaderResult.SUCCESS)
                                        {
                                            convert.DecryptPassword = decPassword;
                                            isCompleteDecPassword = true;
                                        }
                                    }
                                }  
                            }
                        }
                    }
                    #endregion
                    // execute command
                    WorkItemProperties resultWorkItem = null;
                    WorkItemProperties overwriteWorkItem = null;

                    // The flag is true for a copy and false for a move. Execute yields the new
                    // item and, when a file was replaced, the item that was overwritten.
                    result = convert.Execute( ( copyParam.CopyEffect == CopyEffect.EFFECT_COPY ) == true,
                        out resultWorkItem, out overwriteWorkItem );

                    // The state is read after Execute, so a failure caused by a stop request is
                    // not recorded as a file error below.
                    bool abort = this.IsAborted();
                    bool cancel = this.IsCanceled();

                    if( result == ResultCode.NO_ERROR )
                    {
                        //move view dictation to new encrypted folder, update view dictation status
                        if (resultWorkItem.DictationStatus == DictationStatus.COMPLETED)
                        {
                            if (resultWorkItem.DictationProcess == DictationProcess.DOWNLOADED_FROM_RECOGNITION
                              || resultWorkItem.DictationProcess == DictationProcess.TRANSCRIBED_FOR_AWAITING_TRANSMISSION)
                            {
                                if (changeProcess != DictationProcess.All &&
                                            changeStatus != DictationStatus.All)
                                {
                                    //update dictation status
                                    ChangeDictationProcessStatus(resultWorkItem, changeProcess, changeStatus, true, true);
                                }

                            }
                        }
                        
                        // This runs after the user's choice, so for a decrypted item its status is
                        // the one that stands before AddAndRemoveItem applies the destination
                        // folder's own status.
                        if (isCompleteDecPassword) //change Status if decrypt complete
                        {
                            ChangeDictationProcessStatus(resultWorkItem, DictationProcess.DOWNLOADED_FROM_RECOGNITION,
                                                                         DictationStatus.COMPLETED, false, true);
                        }

                        // Logs the operation, updates management XML and replaces or adds the
                        // destination item; for a move it also removes the source item.
                        this.AddAndRemoveItem( copyParam, filePath, srcFolder, dstFilePath, destFolder, workItem,
                            resultWorkItem, overwriteWorkItem );

                        if( targetItemArray != null )
                        {
                            // Collected items are later passed to
                            // MoveDictationArrayOnStatusChanged for the destination folder.
                            targetItemArray.Add( resultWorkItem );
                        }

                        FileCopyAutoConvert.EncryptType encType;
                        string encPassword;

                        // Encryption is logged only when both the result item and the converter
                        // report it, and the manual case also logs the password used.
                        if( resultWorkItem.IsEncrypted == true && convert.IsEncrypted( out encType, out encPassword ) == true )
                        {
                            WorkItemProperties encProp = new WorkItemProperties( WorkItemKind.Dictation );
                            encProp.FileName = convert.EncryptedFileName;
                            FileOperation.Instance.Processor.OperationLog.ItemEncrypted( encProp );
                            if( encType == FileCopyAutoConvert.EncryptType.Manual )
                            {
                                FileOperation.Instance.Processor.OperationLog.ManualEncrypted( resultWorkItem.FileName, encPassword );
                            }
                        }

                        // After a move, linked items are pointed at the new file path.
                        if( copyParam.CopyEffect == CopyEffect.EFFECT_MOVE )
                        {
                            // update combined voice tag info
                            bool setting;
                            FileOperation.Instance.Processor.UpdateLinkedItemTargetFile( workItem, resultWorkItem.FilePath, out setting );
                        }
                        WorkItemProperties dstItem = resultWorkItem;

                        if( copyParam.DestFolder.AutoConversion != null && copyParam.DestFolder.AutoConversion.Enabled &&
                            copyParam.DestFolder.AutoConversion.Format != 0 )
                        {
                            // Stage 1 makes FileCopyProgress map conversion progress onto the
                            // second half of this file's units.
                            Interlocked.Increment(ref processCurrent);

                            WorkItemProperties resultItem = null;
                            ConvertItem( out resultItem, destFolder, resultWorkItem,
                                convert.EncryptPassword, copyParam.AutoRename,
                                copyParam.DestFolder.AutoConversion.OriginalDeletion,
                                new FileCopyAutoConvert.ProgressCallback( this.FileCopyProgress ), false);
                            // Auto-send receives the converted item when ConvertItem produced one,
                            // and the copied item otherwise.
                            dstItem = ( resultItem != null ) ? resultItem : resultWorkItem;
                        }

                        if (autoSendList.Count == 0)
                        {
                            // The list holds one entry for the destination folder, created on the
                            // first success and reused for each later file.
                            autoSendList.Add(new AutoSendParam());
                            autoSendList[0].Folder = copyParam.DestFolder;
                        }
                        autoSendList[0].FileList.Add(dstItem.FilePath);
                    }
                    else
                    {
                        // add error
                        if( cancel == false && abort == false )
                        {
                            ERROR_WORKITEM errorItem = new ERROR_WORKITEM();
                            errorItem.code = result;
                            errorItem.item = workItem;
                            errorItem.strFolderName = "";

                            errorItems.Add( errorItem );
                        }
                    }

                    Logging.FailedError( result, className, "CopyFileForPCRoot", result.ToString() );
                }
            }

            }
            finally
            {
            destFolder.ResumeWatch();
            if( srcFolder != null )
            {
                srcFolder.ResumeWatch();
            }
            }

            Interlocked.Increment(ref currentItem);
            UpdateProgressNotify();

            return true;
        }

        /// <summary>
        /// Copy file for device
        /// </summary>
        private bool CopyFileForDevice( CopyDictationParam copyParam, string filePath,
            List<ERROR_WORKITEM> errorItems, ref List<DSS.DictationLib.WorkItemProperties> targetItemArray )
        {
            // Copies or moves the raw file onto a device folder: the converter only supplies the
            // target name, no conversion or XML update runs, and only the source folder's watch is
            // suspended. It returns false only when the destination folder cannot be found.
            Logging.Debug( className, "CopyFileForDevice", Logging.Args( copyParam, filePath, errorItems ) );

            // get dictation item.
            WorkItemProperties workItem = null;
            ResultCode result = ResultCode.NO_ERROR;

            Folder destFolder = FileOperation.Instance.Processor.GetFolder( copyParam.DestFolder.IDString );
            if (destFolder == null || destFolder.WorkItems == null)
            {
                Logging.Error( className, "CopyFileForDevice", "Get dest folder:" + Logging.Str( copyParam.DestFolder.IDString ) );
                return false;
            }

            fileName = Path.GetFileName(filePath);

            UpdateProgressNotify();

            Folder srcFolder = FileOperation.Instance.Processor.GetFolderAutoJudge(null, filePath);
            if (srcFolder != null)
            {
                srcFolder.SuspendWatch();
                workItem = FileOperationProcessor.GetWorkItemPropertiesFromCache(srcFolder, filePath);
            }
            try
            {

            // Same item lookup order as the PC path: cache, then management file, then the
            // original file.
            if (workItem == null)
            {
                // make dictation item.(manage)
                string mfPath = DictationXML.GetManagementFileName(filePath);
                if (true == File.Exists(mfPath))
                {
                    FileOperationProcessor.MakeNewWorkItemPropertyFromManageInfo(filePath,
                        destFolder.TargetType, out workItem);

                    if (workItem != null)
                    {
                        workItem.FolderPath = Path.GetDirectoryName(filePath);
                        workItem.FileName = Path.GetFileName(filePath);
                    }
                }
            }

            if (workItem == null)
            {
                // make dictation item.(original)
                List<string> supportExts = new List<string>();
                supportExts.Add(Path.GetExtension(filePath).ToUpper());

                FileOperationProcessor.MakeNewWorkItemPropertyFromOriginalFile(filePath, destFolder.TargetType, supportExts, false, out workItem);
            }

            if (workItem != null)
            {
                WorkItemProperties overwriteWorkItem = null;
                WorkItemProperties newItem = null;

                // copy or convert
                // setup autoconvert param
                FileCopyAutoConvert convert = new FileCopyAutoConvert( copyParam.DestFolder, workItem );
                // The code set AudioFormat.DSS here, a name 020's stored codes do not have. A copy
                // keeps the format unless the destination folder converts: the constructor has
                // already taken the folder's own conversion setting, so nothing is set.
                convert.AutoRename = false;

                string dstFilePath = convert.OutputPath;
                bool executeCommand = true;

                // Existence is checked on the local file system. The name clash is settled as on
                // the PC path, except that overwrite also fetches the destination's cached item.
                if( File.Exists( dstFilePath ) == true )
                {
                    if( copyParam.AutoRename == true )
                    {
                        convert.AutoRename = true;
                    }
                    else
                    {
                        PromptFileRenameOverwite renameOverwriteDialog 
                            = new PromptFileRenameOverwite( Path.GetFileName( dstFilePath ) );
                        ProgressWindow.ShowForm( renameOverwriteDialog );
                        if( renameOverwriteDialog.SelectedAction == PromptFileRenameOverwite.SelectAction.AUTOMATIC_RENAME )
                        {
                            convert.AutoRename = true;
                        }
                        else if( renameOverwriteDialog.SelectedAction == PromptFileRenameOverwite.SelectAction.OVERWRITE )
                        {
                            convert.AutoRename = false;
                            // The cached item of the file being replaced is kept, so the result
                            // replaces that entry through ChangeItem instead of being added as a
                            // second one.
                            overwriteWorkItem = FileOperationProcessor.GetWorkItemPropertiesFromCache(destFolder, dstFilePath);
                        }
                        else
                        {
                            executeCommand = false;
                        }
                    }
                    dstFilePath = convert.OutputPath;
                }

                if( executeCommand == true )
                {
                    if( copyParam.CopyEffect == CopyEffect.EFFECT_COPY )
                    {
                        // Destination comes first and source second; byte progress reaches
                        // FileCopyProgress through FileCopyProgress2.
                        result = FileCopyWithProgress.Copy( dstFilePath, workItem.FilePath, new FileCopyWithProgress.CopyCallback( this.FileCopyProgress2 ) );
                    }
                    else
                    {
                        result = FileCopyWithProgress.Move( dstFilePath, workItem.FilePath, new FileCopyWithProgress.CopyCallback( this.FileCopyProgress2 ) );
                    }

                    bool abort = this.IsAborted();
                    bool cancel = this.IsCanceled();

                    if( result == ResultCode.NO_ERROR )
                    {
                        // The new item copies the source properties and changes only its location,
                        // to the destination folder and final file name.
                        newItem = new WorkItemProperties(workItem);
                        newItem.FolderPath = destFolder.TargetPath;
                        newItem.FileName = Path.GetFileName( dstFilePath );

                        if( srcFolder != null && copyParam.CopyEffect == CopyEffect.EFFECT_MOVE )
                        {
                            // A move removes the source entry under the source folder's item lock.
                            lock( srcFolder.workItemSync )
                            {
                                srcFolder.DeleteItem( workItem, Folder.EventType.Innner );
                            }
                        }
                        // An overwrite changes the existing destination entry; otherwise a new
                        // entry is added.
                        if( overwriteWorkItem != null )
                        {
                            destFolder.ChangeItem( newItem, Folder.EventType.Innner );
                        }
                        else
                        {
                            destFolder.AddItem( newItem, Folder.EventType.Innner );
                        }
                    }
                    else
                    {
                        // add error
                        if( cancel == false && abort == false )
                        {
                            // Only failures not caused by abort or cancel are recorded.
                            ERROR_WORKITEM errorItem = new ERROR_WORKITEM();
                            errorItem.code = result;
                            errorItem.item = workItem;
                            errorItem.strFolderName = "";

                            errorItems.Add( errorItem );
                        }
                    }
                    Logging.FailedError( result, className, "CopyFileForDevice", result.ToString() );
                }
            }

            }
            finally
            {
            if( srcFolder != null )
            {
                srcFolder.ResumeWatch();
            }
            }

            // The file counter advances whether the copy succeeded, failed or was skipped, so
            // progress keeps moving.
            Interlocked.Increment(ref currentItem);
            this.UpdateProgressNotify();

            return true;
        }

        /// <summary>
        /// Copy file for Device. Use VPN. (CFAWrapper)
        /// </summary>
        private bool CopyFileForDevice_VPN( CopyDictationParam copyParam, string filePath,
            List<ERROR_WORKITEM> errorItems, ref List<DSS.DictationLib.WorkItemProperties> targetItemArray )
        {
            // VPN variant of the device copy. It uses only the item already cached in the source
            // folder, with no fallback, so a file missing from the cache is counted as done but
            // not copied.
            Logging.Debug( className, "CopyFileForDevice_VPN", Logging.Args( copyParam, filePath, errorItems ) );

            // get dictation item.
            WorkItemProperties workItem = null;
            ResultCode result = ResultCode.NO_ERROR;

            Folder destFolder = FileOperation.Instance.Processor.GetFolder( copyParam.DestFolder.IDString );
            if( destFolder == null || destFolder.WorkItems == null ) {
                Logging.Error( className, "CopyFileForDevice_VPN", "Get dest folder:" + Logging.Str( copyParam.DestFolder.IDString ) );
                return false;
            }

            this.fileName = Path.GetFileName( filePath );

            this.UpdateProgressNotify();

            // Get source folder to get target item info.
            Folder srcFolder = FileOperation.Instance.Processor.GetFolderAutoJudge( null, filePath );
            if( srcFolder != null ) {
                srcFolder.SuspendWatch();
                // This item has target item(server) infomation.
                workItem = FileOperationProcessor.GetWorkItemPropertiesFromCache( srcFolder, filePath );
            }
            try
            {

            if( workItem != null ) {
                WorkItemProperties newItem = null;

                // copy or convert
                // setup autoconvert param
                FileCopyAutoConvert convert = new FileCopyAutoConvert( copyParam.DestFolder, workItem );
                // The code set AudioFormat.DSS here, a name 020's stored codes do not have. A copy
                // keeps the format unless the destination folder converts: the constructor has
                // already taken the folder's own conversion setting, so nothing is set.
                convert.AutoRename = false;

                string dstFilePath = convert.OutputPath;
                bool executeCommand = true;

                WorkItemProperties overwriteWorkItem = null;
                // The destination lives on the client device in a VPN session, so its existence is
                // checked through ClientDeviceFile rather than File.
                if( ClientDeviceFile.Exists( dstFilePath ) == true ) {
                    if( copyParam.AutoRename == true ) {
                        convert.AutoRename = true;
                    }
                    else {
                        PromptFileRenameOverwite renameOverwriteDialog
                            = new PromptFileRenameOverwite( Path.GetFileName( dstFilePath ) );
                        ProgressWindow.ShowForm( renameOverwriteDialog );
                        if( renameOverwriteDialog.SelectedAction == PromptFileRenameOverwite.SelectAction.AUTOMATIC_RENAME ) {
                            convert.AutoRename = true;
                        }
                        else if( renameOverwriteDialog.SelectedAction == PromptFileRenameOverwite.SelectAction.OVERWRITE ) {
                            convert.AutoRename = false;
                            overwriteWorkItem = FileOperationProcessor.GetWorkItemPropertiesFromCache( destFolder, dstFilePath );
                        }
                        else {
                            executeCommand = false;
                        }
                    }
                    dstFilePath = convert.OutputPath;
                }

                if( executeCommand == true ) {
                    if( copyParam.CopyEffect == CopyEffect.EFFECT_COPY ) {
                        // The CFA wrapper copy reports progress through FileCopyProgress_VPN,
                        // whose return value carries the stop request.
                        result = FileCopyWithProgress.Copy_DeviceVPN(
                            dstFilePath, workItem.FilePath, new ClientFileAccesserWrapper.PROGRESSNOTIFYFUNC( FileCopyProgress_VPN ) );
                    }
                    else {
                        result = FileCopyWithProgress.Move_DeviceVPN( 
                            dstFilePath, workItem.FilePath, new ClientFileAccesserWrapper.PROGRESSNOTIFYFUNC( FileCopyProgress_VPN ) );
                    }
                
                    bool abort = this.IsAborted();
                    bool cancel = this.IsCanceled();

                    if( result == ResultCode.NO_ERROR ) {
                        // List updates match the non-VPN device path: a move removes the source
                        // entry, and an overwrite changes the destination entry instead of adding
                        // one.
                        newItem = new WorkItemProperties( workItem );
                        newItem.FolderPath = destFolder.TargetPath;
                        newItem.FileName = Path.GetFileName( dstFilePath );

                        if( srcFolder != null && copyParam.CopyEffect == CopyEffect.EFFECT_MOVE ) {
                            lock( srcFolder.workItemSync ) {
                                srcFolder.DeleteItem( workItem, Folder.EventType.Innner );
                            }
                        }
                        if( overwriteWorkItem != null ) {
                            destFolder.ChangeItem( newItem, Folder.EventType.Innner );
                        }
                        else {
                            destFolder.AddItem( newItem, Folder.EventType.Innner );
                        }
                    }
                    else {
                        // add error
                        if( cancel == false && abort == false ) {
                            ERROR_WORKITEM errorItem = new ERROR_WORKITEM();
                            errorItem.code = result;
                            errorItem.item = workItem;
                            errorItem.strFolderName = "";

                            errorItems.Add( errorItem );
                        }
                    }

                    Logging.FailedError( result, className, "CopyFileForDevice_VPN", result.ToString() );
                }
            }

            }
            finally
            {
            if( srcFolder != null ) {
                srcFolder.ResumeWatch();
            }
            }

            // Counted as done whatever the outcome, as on the other paths.
            Interlocked.Increment(ref currentItem);
            UpdateProgressNotify();

            return true;
        }

        /// <summary>
        /// Finishes a successful PC copy. It writes the operation log, restores status and dates
        /// for items leaving the recycle box or a failed recording-tray job, sets the status that
        /// the destination folder type implies, saves the changes to the management file at
        /// destPath, and updates both folders' item lists.
        /// </summary>
        private void AddAndRemoveItem( CopyDictationParam copyParam, string filePath,
            Folder srcFolder, string destPath, Folder destFolder, WorkItemProperties workItem,
            WorkItemProperties newItem, WorkItemProperties overwriteItem )
        {
            // Operation log.

            if ( copyParam.CopyEffect == CopyEffect.EFFECT_COPY)
            {
                // A copy is logged as a new item in the destination; a move is logged with both
                // source and destination folders.
                FileOperation.Instance.Processor.OperationLog.ItemCreated( newItem, destFolder );
            }
            else
            {
                FileOperation.Instance.Processor.OperationLog.ItemMoved( workItem, srcFolder, destFolder );
            }

            // for ServerInboxXML
            if ( srcFolder != null && srcFolder.MyFolderType == FolderType.RecycleBox )
            {
                // Add history in EditQueue
                EditJobHistory editHistory = new EditJobHistory();
                // An item leaving the recycle box gets a MOVE history entry recorded for this
                // machine and user; its status and dates are then restored and written to the
                // destination's management file.
                editHistory.Category = EditJobHistory.HistoryKind.Other;
                editHistory.Kind = EditJobHistory.JobKind.MOVE;
                editHistory.EditDate = DateTime.Now;
                editHistory.Editor = new UserInfo(Environment.MachineName, Environment.UserName);
                editHistory.AdditionalValue = "";
                if (newItem.EditHistory == null)
                {
                    newItem.EditHistory = new Queue<EditJobHistory>();
                }
                newItem.EditHistory.Enqueue(editHistory);

                // Items with recognition done return as transcribed and awaiting transmission; the
                // rest return as queued for recognition.
                if (newItem.RecognitionDone)
                {
                    ChangeDictationProcessStatus(newItem, DictationProcess.TRANSCRIBED_FOR_AWAITING_TRANSMISSION,
                                                   DictationStatus.COMPLETED, true, false);
                }
                else
                {
                    ChangeDictationProcessStatus(newItem, DictationProcess.IN_QUEUE_ORDERED_RECOGNITION,
                                                   DictationStatus.COMPLETED, true, false);
                }

                // A missing created date sets both dates to now; a missing completed date alone
                // sets only that one; dates that are both present are kept.
                if (newItem.CreatedDate == DateTime.MinValue)
                {
                    newItem.CreatedDate = DateTime.Now;
                    newItem.CompletedDate = DateTime.Now;
                }
                else if (newItem.CompletedDate == DateTime.MinValue)
                {
                    newItem.CompletedDate = DateTime.Now;
                }
                // The management file is locked for the load and save and unlocked in finally;
                // nothing is saved when loading fails.
                DictationXML serverInboxXML = new DictationXML(destPath, newItem.ObjectKind);
                serverInboxXML.Lock();
                try
                {
                if (serverInboxXML.LoadFromManageFile())
                {
                    serverInboxXML.DictationProcess = newItem.DictationProcess;
                    serverInboxXML.DictationStatus = newItem.DictationStatus;
                    serverInboxXML.CreatedDate = newItem.CreatedDate;
                    serverInboxXML.CompletedDate = newItem.CompletedDate;
                    serverInboxXML.EditHistory = newItem.EditHistory;
                    serverInboxXML.ValidateDictationXML("AddAndRemoveItem - 1");
                    serverInboxXML.Save(newItem); 
                }
                }
                finally
                {
                serverInboxXML.Unlock();
                }
            }
            // RecordingTray and Processing
            else if (srcFolder != null &&
                     srcFolder.MyFolderType == FolderType.RecordingTray &&
                     newItem.DictationProcess == DictationProcess.IN_QUEUE_ORDERED_RECOGNITION &&
                     newItem.DictationStatus == DictationStatus.ERROR)
            {
                // A failed queued recording from the recording tray is marked completed. The
                // created date is filled only when missing, while the completed date is always set
                // to now.
                ChangeDictationProcessStatus(newItem, DictationProcess.IN_QUEUE_ORDERED_RECOGNITION,
                                               DictationStatus.COMPLETED, true, false);
                if (newItem.CreatedDate == DateTime.MinValue)
                {
                    newItem.CreatedDate = DateTime.Now;
                }
                newItem.CompletedDate = DateTime.Now;

                DictationXML serverInboxXML = new DictationXML(destPath, newItem.ObjectKind);
                serverInboxXML.Lock();
                try
                {
                if (serverInboxXML.LoadFromManageFile())
                {
                    serverInboxXML.DictationProcess = newItem.DictationProcess;
                    serverInboxXML.DictationStatus = newItem.DictationStatus;
                    serverInboxXML.CreatedDate = newItem.CreatedDate;
                    serverInboxXML.CompletedDate = newItem.CompletedDate;
                    serverInboxXML.EditHistory = newItem.EditHistory;
                    serverInboxXML.ValidateDictationXML("AddAndRemoveItem - 2");
                    serverInboxXML.Save(newItem);
                }
                }
                finally
                {
                serverInboxXML.Unlock();
                }
            }
            // end for ServerInboxXML	

            // folder info updates
            switch (copyParam.DestFolder.FolderType)
            {
                // The destination folder type decides the final status. For the recycle box, the
                // deletion history, original location and deleted date are also written to the
                // management file.
                case FolderType.RecycleBox:
                    {
                        EditJobHistory editHistory = new EditJobHistory();
                        DateTime now = DateTime.Now;
                        editHistory.Category = EditJobHistory.HistoryKind.Delete;
                        editHistory.Kind = EditJobHistory.JobKind.DELETE_1;
                        editHistory.EditDate = now;
                        editHistory.Editor = new UserInfo(Environment.MachineName, Environment.UserName);
                        editHistory.AdditionalValue = "";
                        if (newItem.EditHistory == null)
                        {
                            newItem.EditHistory = new Queue<EditJobHistory>();
                        }
                        newItem.EditHistory.Enqueue(editHistory);

                        //-- update XML
                        newItem.OriginalLocation = filePath;
                        // The same timestamp is used for the history entry and the deleted date,
                        // so the two match.
                        newItem.DeletedDate = now;
                        ChangeDictationProcessStatus(newItem, DictationProcess.DELETED_FROM_RECYCLE_BOX,
                                                           DictationStatus.COMPLETED, true, false);

                        DictationXML destDME = new DictationXML(destPath, newItem.ObjectKind);
                        destDME.Lock();
                        try
                        {
                        if (destDME.LoadFromManageFile())
                        {
                            destDME.OriginalLocation = newItem.OriginalLocation;
                            destDME.DeletedDate = newItem.DeletedDate;
                            destDME.DictationProcess = newItem.DictationProcess;
                            destDME.DictationStatus = newItem.DictationStatus;
                            destDME.EditHistory = newItem.EditHistory;
                            // Only the value 1 is replaced; any other rebuild value is kept.
                            if (destDME.RebuildManagefile == 1)
                            {
                                destDME.RebuildManagefile = 9; //OutBox -> Recyclebox
                            }

                            destDME.ValidateDictationXML("AddAndRemoveItem - 3");
                            destDME.Save(newItem);
                        }
                        }
                        finally
                        {
                        destDME.Unlock();
                        }
                    }
                    break;
                case FolderType.RecordingTray:
                    {
                        // Items dropped into the recording tray are set to queued for recognition
                        // with ERROR status.
                        ChangeDictationProcessStatus(newItem, DictationProcess.IN_QUEUE_ORDERED_RECOGNITION,
                                                               DictationStatus.ERROR, true, true);
                    } break;

                case FolderType.DictationEmail:     // Dictaion outbox
                case FolderType.DictationFTP:       // Dictaion outbox
                case FolderType.DocumentEMail:      // Document outbox
                case FolderType.DocumentFTP:        // Document outbox
                    {

                        // Outbox folders of both kinds mark the item as sent for recognition but
                        // not ready.
                        ChangeDictationProcessStatus(newItem, DictationProcess.SENT_FOR_RECOGNITION,
                                                               DictationStatus.NOT_READY, true, true);

                    } break;

                case FolderType.SentItem:
                    {
                        // Sent items are marked as sent for recognition and completed.
                        ChangeDictationProcessStatus(newItem, DictationProcess.SENT_FOR_RECOGNITION,
                                                               DictationStatus.COMPLETED, true, true);

                    }
                    break;
                case FolderType.Finished:
                    {
                        // Finished keeps the transcribed-awaiting-transmission process and marks
                        // the item completed; any other item becomes downloaded and completed.
                        if (newItem.DictationProcess == DictationProcess.TRANSCRIBED_FOR_AWAITING_TRANSMISSION)
                        {
                            ChangeDictationProcessStatus(newItem, DictationProcess.TRANSCRIBED_FOR_AWAITING_TRANSMISSION,
                                                                  DictationStatus.COMPLETED, true, true);
                        }
                        else
                        {
                            ChangeDictationProcessStatus(newItem, DictationProcess.DOWNLOADED_FROM_RECOGNITION,
                                                                  DictationStatus.COMPLETED, true, true);
                        }

                    } break;
                // Inbox and outbox destinations, together with Forwarded, Backup and any other
                // type, leave the status unchanged.
                case FolderType.DictationInbox:     // forwarded item exist DictationInbox.
                case FolderType.DictationOutBox:
                    break;
                case FolderType.Forwarded:
                case FolderType.Backup:
                default:
                    {
                        break;
                    } 
            }

            // update dest folder
            lock( destFolder.workItemSync ) {
                // The overwritten entry is removed before the new one is added, both under the
                // destination's item lock, so the list never holds both at once.
                if( overwriteItem != null ) {
                    destFolder.DeleteItem( overwriteItem, Folder.EventType.Innner );
                }
                destFolder.AddItem( newItem, Folder.EventType.Innner );
            }

            // For move
            if( srcFolder != null && copyParam.CopyEffect == CopyEffect.EFFECT_MOVE ) {
                // For a move the source entry is removed last, after the destination already holds
                // the new item.
                lock( srcFolder.workItemSync ) {
                    srcFolder.DeleteItem( workItem, Folder.EventType.Innner );
                }
            }
        }

        /// <summary>
        /// GetChangeProcessStatusFromFinished
        /// </summary>
        /// <param name="param">CopyDictationParam</param>
        /// <param name="process">change process</param>
        /// <param name="status">change status</param>
        /// <returns>ResultCode</returns>
        private ResultCode GetChangeProcessStatusFromFinished( CopyDictationParam param, ref DictationProcess process, ref DictationStatus status )
        {
            // Decides whether to ask for a new process and status. ABORTED means no question
            // applies. NO_ERROR means the user chose values, which are written to process and
            // status. OPERATION_CANCELED means the dialog was declined or failed.
            FolderType destType = param.DestFolder.FolderType;
            bool isFlg = false;

            // A subfolder is judged by the type of its parent folder; if no parent is found it
            // keeps the SubFolder type, which asks nothing.
            if( destType == FolderType.SubFolder ) {
                Folder destFolder = FileOperation.Instance.Processor.GetFolder( param.DestFolder.IDString );
                Folder superFolder = FileOperationUtilities.GetSubfoldersParent( destFolder, true );
                if( superFolder != null ) {
                    destType = superFolder.MyFolderType;
                }
            }

            // Only the lettered folders, custom folders and the dictation inbox can trigger the
            // question.
            switch( destType ) {
                case FolderType.FolderA:
                case FolderType.FolderB:
                case FolderType.FolderC:
                case FolderType.FolderD:
                case FolderType.FolderE:
                case FolderType.FolderF:
                case FolderType.FolderG:
                case FolderType.CustomFolder:
                case FolderType.DictationInbox:
                    isFlg = true;
                    break;
                default:
                    break;
            }

            if( isFlg == false ) {
                return ResultCode.ABORTED;
            }

            isFlg = false;
            // The Finished path is normalized and lower-cased for comparison; without a Finished
            // folder it is empty.
            Folder repo = FileOperation.Instance.Processor.GetFolderFromType( FolderType.Finished );
            string finishedPath = ( repo != null ) ? FolderDesignFacade.FolderPathPlastic( repo.TargetPath ).ToLower() : string.Empty;

            // The loop stops at the first completed, downloaded or transcribed item that lies in
            // the Finished folder or in its author's rule folder; one answer then covers every
            // file.
            foreach( string file in param.SourceFileList ) {
                WorkItemProperties workItem = null;

                Folder srcFolder = FileOperation.Instance.Processor.GetFolderAutoJudge(null, file);
                if( srcFolder != null ) {
                     workItem = FileOperationProcessor.GetWorkItemPropertiesFromCache( srcFolder, file );
                }

                // check work item
                if( workItem != null && workItem.DictationStatus == DictationStatus.COMPLETED &&
                    ( workItem.DictationProcess == DictationProcess.DOWNLOADED_FROM_RECOGNITION ||
                        workItem.DictationProcess == DictationProcess.TRANSCRIBED_FOR_AWAITING_TRANSMISSION
                    )
                )
                {
                    // exceptional judgement.
                    try {
                        // Any exception during path normalization or rule lookup is swallowed, and
                        // that item simply does not qualify.
                        string wiPath = FolderDesignFacade.FolderPathPlastic( workItem.FolderPath ).ToLower();

                        if( wiPath == finishedPath ) {
                            isFlg = true;
                        }
                        else {
                            // When the item is not in the Finished folder, the folder chosen by
                            // the automatic collection rule for its author is compared instead.
                            string rulePath = GetFinishedRuleFolderPath( workItem );
                            rulePath = FolderDesignFacade.FolderPathPlastic( rulePath ).ToLower();
                            if( string.IsNullOrEmpty( rulePath ) == false && wiPath == rulePath ) {
                                isFlg = true;
                            }
                        }
                    }
                    catch (Exception) {
                        // Nothing
                    }
                }
                if( isFlg == true ) {
                    break;    // change process status or not is same by foreach file path.
                }
            }
            if( isFlg == false ) {
                return ResultCode.ABORTED;
            }

            // The cancel default covers both a dialog closed without OK and an exception while it
            // is shown.
            ResultCode result = ResultCode.OPERATION_CANCELED;

            try {
                DSS.CommonGUILib.ChangeStatusCommonDialog sDialog 
                    = new DSS.CommonGUILib.ChangeStatusCommonDialog( FileOperation.Instance.Processor.MyOptionmanager );
                sDialog.TopMost = true;
                // Only OK copies the selected process and status into the ref parameters;
                // otherwise they keep their earlier values.
                if( sDialog.ShowDialog() == DialogResult.OK ) {
                    process = sDialog.SelectProcessStatus.Process;
                    status = sDialog.SelectProcessStatus.Status;
                    result = ResultCode.NO_ERROR;
                }
            }
            catch( Exception ) {
                // Nothing
            }

            return result;
        }

        /// <summary>
        /// Get finished rule from manager(rule)
        /// </summary>
        /// <param name="workItem"> target item </param>
        /// <returns></returns>
        internal string GetFinishedRuleFolderPath( WorkItemProperties workItem )
        {
            // Returns the folder path that the automatic collection rule assigns to the item's
            // author, or an empty string when there is no item or option manager, collection is
            // disabled, the rule is not per user ID, or no rule matches.
            if( (null == workItem) || (null == FileOperation.Instance.Processor.MyOptionmanager) ) {
                return string.Empty;
            }
            string folderPath = string.Empty;

            // Server type 1 is requested in the dictation module and 0 in any other module.
            uint serverType = ( FileOperation.Instance.Processor.MyModuleType == ModuleType.DictationModule ) ? 1u : 0u;
            CfgWfAutoCollection cfgCollect = null;
            FileOperation.Instance.Processor.MyOptionmanager.GetCfgWfAutoCollection( out cfgCollect, serverType );
            if( null == cfgCollect ) {
                // error log
                Logging.Error(className, "GetFinishedRuleFolderPath", "GetCfgWfAutoCollection");
                return folderPath;
            }

            if( (uint)OptionManagement.WF_AUTOMATIC_COLLECTION_FUNCTIONALITY.WF_AUTOMATIC_COLLECTION_FUNCTIONALITY_DISABLED == cfgCollect.uiAutomaticCollectionActivateAutomaticCollectionFunction ) {
                return folderPath;
            }

            // Only the per-user-ID rule type is looked up; any other rule type returns an empty
            // path.
            if( cfgCollect.uiAutomaticCollectionFunctionValue == (uint)OptionManagement.WF_LINK_RULE.WF_LINK_RULE_USERID )
            {
                if( ( cfgCollect.cntAutomaticCollectionRuleList != null ) && ( 0 < cfgCollect.cntAutomaticCollectionRuleList.Count ) )    // Get PerUsersFunctionRule
                {
                    foreach( CfgWfRule rule in cfgCollect.cntAutomaticCollectionRuleList ) {
                        // The author IDs are compared without regard to case by upper-casing both.
                        // The first matching rule ends the search, even when its folder reference
                        // cannot be resolved.
                        if( ( string.IsNullOrEmpty( rule.strAuthor ) == false )  // Comparison AuthorID
                            && ( 0 == rule.strAuthor.ToUpper().CompareTo( workItem.AuthorID.ToUpper() ) )
                            )    //equal
                        {
                            FolderReference folderRef = null;
                            FileOperation.Instance.Processor.GetPCFolderReferenceFromSelectFolder( out folderRef, rule.strFolder );
                            if( (null != folderRef) && (null != folderRef.TargetPath) )
                            {
                                folderPath = folderRef.TargetPath.PathIs;
                            }
                            break;
                        }
                    }
                }
            }
            return folderPath;
        }
        #endregion
    }
}

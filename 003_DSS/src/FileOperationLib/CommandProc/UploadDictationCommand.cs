/*
 * Uploads dictation files from the PC to a device folder as a background command. ThreadFunc
 * checks the UploadDictationParam and then picks one of two helpers: one works on a dictation list
 * resolved against a cached source folder, the other on a plain list of file paths. For each item,
 * a helper checks the cancel state and device format support, settles a name clash, checks free
 * space, copies with FileCopyWithProgress and flushes the destination volume. A name clash is
 * settled by a same-file check, an automatic sequential name, or a rename/replace/skip dialog.
 * Successful copies are added to the destination folder's cache and, for moves, removed from the
 * source. Copy progress reaches UploadProgress, which stores a percentage and the remaining bytes
 * in interlocked fields that UpdateProgressNotify reads, while failed items gather in errorItems
 * for ThreadFunc's completion notice.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Threading;
using DSS.UtilityLib;
using DSS.FileOperationLib.Log;
using DSS.FileOperationLib.CommandParams;
using DSS.FileOperationLib.DiskVolumeFlush;
using DSS.FolderLib;
using DSS.DictationLib;
using DSS.CommonGUILib;
using DSS.DeviceOperation;
using DSS.FileOperationLib;

namespace DSS.FileOperationLib.CommandProc
{
    /// <summary>
    /// UploadDictationCommand
    /// </summary>
    internal sealed class UploadDictationCommand : CommandBase
    {
        /// <summary>
        /// class name.
        /// </summary>
        private const string className = "UploadDictationCommand";

        /// <summary>
        /// FileSize of file to be upload.
        /// </summary>
        private Int64 fileSize = 0;

        /// <summary>
        /// remainSize of file to be upload.
        /// </summary>
        private Int64 remainSize = 0;

        /// <summary>
        /// max count of Progress information.
        /// </summary>
        private Int64 progresMax = 0;

        /// <summary>
        /// current count of Progress information.
        /// </summary>
        private Int64 progresCurrent = 0;

        /// <summary>
        /// FileName of file to be upload.
        /// </summary>
        private string fileName = "";

        /// <summary>
        ///  Initializes a new instance of the UploadDictationCommand class.
        /// </summary>
        /// <param name="started">start time of the command.</param>
        internal UploadDictationCommand(System.DateTime started)
            : base(AsyncCommand.UploadToDevice, started, new TimeSpan(0, /*hour*/ 0, /*minute*/ 0, /*second*/ 1, 0 /*msecond*/))
        {
            // Only logs; the command type UploadToDevice and a one-second TimeSpan are handed to
            // CommandBase by the initializer above.
            Logging.Debug(className, "Constructor", Logging.Args(started));
        }

        /// <summary>
        /// update progress notify.
        /// </summary>
        public sealed override void UpdateProgressNotify()
        {
            // Stays 0 when no maximum has been set yet, so early notifications show 0% rather than
            // dividing by zero.
            Int64 percent = 0;

            // Both counters are 64-bit and written from the copy callback, so Interlocked.Read
            // gives an untorn value even on 32-bit runtimes.
            Int64 max = Interlocked.Read(ref progresMax);
            Int64 current = Interlocked.Read(ref progresCurrent);

            if(0 < max)
            {
                // The helpers fix max at 100 and progresCurrent already holds a percentage, so
                // with current 37 and max 100 this gives 37.
                percent = (Int64)(((double)current / (double)max) * 100);
            }

            // Sends the percentage with the current file name and the remaining byte count last
            // stored by the helpers or by UploadProgress.
            SetProgress((int)percent, this.fileName, null, this.remainSize);

            return;
        }

        /// <summary>
        /// Uploads files from a PC folder to device.
        /// </summary>
        /// <param name="param">
        /// Parameter
        ///  -SourceFolder
        ///      The PC folder to upload FROM.
        ///  - DestFolder
        ///      The device folder to copy/move to.
        ///  - DictationList
        ///      WorkItems to be handled.
        ///  - FileList
        ///      Files to be handled when no source folder is given.
        /// </param>
        public sealed override void ThreadFunc(object param)
        {
            // A thread's Name can be set only once, and setting it again throws, so a pooled or
            // reused thread keeps its existing name.
            if (Thread.CurrentThread.Name == null)
            {
                Thread.CurrentThread.Name = className;
            }

            Logging.Info(className, "ThreadFunc", Logging.Args(param));

            // A param of any other type becomes null here and is rejected below. An accepted param
            // needs a DestFolder, a SourceFolder or DictationList, and a DictationList or
            // FileList.
            UploadDictationParam uploadParam = param as UploadDictationParam;
            //Check param, destination folder must be set
            if (    uploadParam == null
                 || (uploadParam.SourceFolder == null && uploadParam.DictationList == null)
                 || uploadParam.DestFolder == null
                 || (uploadParam.DictationList == null && uploadParam.FileList == null))
            {
                // On bad parameters the progress is ended and AfterProcess still runs, but no
                // completion notification is sent.
                Logging.Warn(className, "ThreadFunc", ((ResultCode)ResultCode.Error_InvalidParameter).ToString());
                EndProgress();
                this.AfterProcess(this);

                return;
            }

            // Stays null unless a helper records a failure, because each helper creates the list
            // only when it adds its first error.
            List<ERROR_WORKITEM> errorItems = null;

            // A given SourceFolder selects the dictation-list path; otherwise the files in
            // FileList are uploaded by path.
            if(uploadParam.SourceFolder != null)
            {
                // 16.0の新UIでの呼び出し
                this.UploadDictationHelper(uploadParam, ref errorItems);
            }
            else
            {
                // 旧UIでの呼び出し
                this.UploadDictationFromUnknownHelper(uploadParam, ref errorItems);
            }

            // After an abort, neither the work-item refresh nor the completion notice is sent, but
            // AfterProcess below still runs.
            if(!IsAborted())
            {
                //Notify all work items state
                FileOperation.Instance.Processor.NotifyAllWorkItems();

                //End progress
                EndProgress();

                // Any recorded failure turns the whole command into Info_DeviceCopy_Fail with the
                // failed items attached. Otherwise SUCCESS is reported, including when a helper
                // returned early without copying anything.
                if(errorItems != null && 0 < errorItems.Count)
                {
                    FileOperation.Instance.Processor.NotifyAsyncCommandCompleted(CommandType, ResultCode.Info_DeviceCopy_Fail, errorItems);
                }
                else
                {
                    FileOperation.Instance.Processor.NotifyAsyncCommandCompleted(CommandType, ResultCode.SUCCESS, errorItems);
                }
            }

            // Runs on every path that reaches the end, aborted or not, so the command is always
            // handed back to its owner.
            this.AfterProcess(this);
        }

        /// <summary>
        /// Check if the file can be uploaded.
        /// </summary>
        /// <param name="dictationReference">WorkItem for upload.</param>
        /// <param name="sourceFolder">source folder.</param>
        /// <param name="newWorkItem">The updated WorkItem.</param>
        /// <param name="errorItems">A collection of error items.</param>
        /// <returns>True if the file can be uploaded, false if otherwise.</returns>
        private bool CheckUpdateDictation(DictationReference dictationReference, FolderReference sourceFolder, out WorkItemProperties newWorkItem, ref List<ERROR_WORKITEM> errorItems)
        {
            // Returns true only when the validation below returns SUCCESS. newWorkItem is then the
            // validated item that the caller uses in place of the reference.
            bool bHandled = true;

            // Validation is run as an ImportDictationFile command for this processor's module
            // type, against the given source folder.
            ResultCode result = IsValidateExecuteWorkItemProperties(dictationReference, out newWorkItem, sourceFolder, MainCommand.ImportDictationFile, FileOperation.Instance.Processor.MyModuleType);

            if (ResultCode.CANCELED == result)
            {
                // A cancelled validation skips the item without recording it as an error.
                bHandled = false;
                return bHandled;
            }

            if (ResultCode.SUCCESS != result)
            {
                // Every other non-success result skips the item and records it with that result
                // code, so the final notice reports a failure.
                bHandled = false;
                if (errorItems == null)
                {
                    // This is an exceptional process and rtnErrorItems is null,
                    // first created whole object.
                    errorItems = new List<ERROR_WORKITEM>();
                }
                ERROR_WORKITEM errWk;
                errWk.code = result;
                errWk.item = dictationReference;
                errWk.strFolderName = "";
                errorItems.Add(errWk);
            }

            return bHandled;
        }

        private void UploadDictationHelper(UploadDictationParam uploadParam, ref List<ERROR_WORKITEM> errorItems)
        {
            // Works on items from uploadParam.DictationList, looking each one up in the cached
            // source folder's work items.
            Logging.Debug(className, "UploadDictationHelper", Logging.Args(uploadParam, errorItems));

            WorkItemProperties pc_wi       = null;
            ResultCode         result      = ResultCode.SUCCESS;

            // Looked up outside the lock and may be null, in which case copies still happen but
            // the destination cache is not updated.
            Folder destFolder     = FileOperation.Instance.Processor.GetFolder(uploadParam.DestFolder.IDString);

            // The PC folder lock is held for the whole loop, including dialogs and copies, so the
            // source folder cache cannot change while items are read or removed.
            lock (FileOperation.Instance.Processor.PCFolderRootSync)
            {
                // A missing folder or a folder with no work-item list ends the helper with nothing
                // copied and no error item recorded.
                Folder srcFolder      = FileOperation.Instance.Processor.GetFolder(uploadParam.SourceFolder.IDString);
                if (srcFolder == null || srcFolder.WorkItems == null)
                {
                    Logging.Error(className, "ThreadFunc", "Get source folder:" + Logging.Str(uploadParam.SourceFolder.IDString));

                    return;
                }

                //check the source folder
                if( !this.CheckFolderAccess(srcFolder.TargetPath) )
                {
                    return;
                }

                // The maximum is 100 because UploadProgress stores progress as a percentage, not
                // as bytes.
                Interlocked.Exchange(ref progresMax, 100);
                UpdateProgressNotify();

                // Decides per item whether the device at the destination path accepts the file's
                // format, quality and encryption.
                DeviceSupportFormat deviceSupportFormat = new DeviceSupportFormat(uploadParam.DestFolder.TargetPath.PathIs);

                for (int dictationCnt=0; dictationCnt<uploadParam.DictationList.Count; dictationCnt++)
                {
                    DictationReference dictationReference = uploadParam.DictationList[dictationCnt];

                        //check if canceled
                        if (this.IsAborted() || this.IsCanceled())
                        {
                            break;
                        }

                        WorkItemProperties newWorkItem;
                        // Items rejected by validation are skipped; CheckUpdateDictation has
                        // already recorded any error.
                        if(!this.CheckUpdateDictation(dictationReference, uploadParam.SourceFolder, out newWorkItem, ref errorItems))
                        {
                            continue;
                        }

                        // From here on, the validated properties are used for the path, format and
                        // quality checks.
                        dictationReference = newWorkItem as DictationReference;

                        // Items absent from the source cache, or in a format the device does not
                        // support, are skipped with no error entry.
                        pc_wi = FileOperationProcessor.GetWorkItemPropertiesFromCache(srcFolder, dictationReference.FilePath);
                        
                        if (pc_wi != null && deviceSupportFormat.IsSupport(dictationReference.FileFormat, dictationReference.QualityDetail.Quality, dictationReference.IsEncrypted, dictationReference.FileName))
                        {
                            // Resets the per-file progress so the notification shows the new name
                            // at 0% and the full size still to copy.
                            this.fileName       = pc_wi.FileName;
                            this.fileSize       = pc_wi.FileSize;
                            this.remainSize     = pc_wi.FileSize;
                            this.progresCurrent = 0;
                            UpdateProgressNotify();

                            // Needs thin Sleep, to update progress information by parent window.
                            Thread.Sleep(50);
                            // The source path comes from the cached entry; the destination keeps
                            // the same file name inside the device folder.
                            String sourcePath = Path2.Combine(pc_wi.FolderPath, pc_wi.FileName);
                            String destFilePath = Path2.Combine(uploadParam.DestFolder.TargetPath.PathIs, pc_wi.FileName);

                            //When the folder is encrypted, the file is added "$" at the beginning of the extension.
                            //Therefore get rid of "$" and acquire it because extension should be compared.
                            if (pc_wi.IsEncrypted)
                            {
                                String ex = Path.GetExtension(destFilePath);
                                ex = ex.Replace(".$", ".");
                                destFilePath = Path.ChangeExtension(destFilePath, ex);
                            }

                            //Handles upload file
                            //When the file is in destination folder, it's Replace, Rename, or Cancel to copy.

                            bool allow = true;      //初期値はcopy
                            bool autoRenamed = false;
                            // A clash is settled in order: same-file check first, then automatic
                            // sequential naming if AutoRename is set, else a dialog asking to
                            // rename, replace or skip.
                            if(File.Exists(destFilePath))
                            {
                                bool isSame = false;
                                if(FileOperation.Instance.Processor.IsSameFile(Path2.Combine(pc_wi.FolderPath, pc_wi.FileName), 
                                                                                destFilePath, 
                                                                                null, 
                                                                                out isSame))
                                {
                                    // When IsSameFile succeeds, the copy goes ahead at the same
                                    // path only if isSame came back true. autoRenamed marks that
                                    // the existing cache entry for this path must be replaced.
                                    allow = isSame;
                                    autoRenamed = true;
                                }
                                else
                                {
                                    if (uploadParam.AutoRename)
                                    {
                                        autoRenamed = false;
                                        // A new sequential name means no existing cache entry
                                        // matches the destination, so autoRenamed stays false.
                                        FilenameGenerater.GetSequentialName(out destFilePath, destFilePath);
                                    }
                                    else
                                    {
                                        PromptFileRenameOverwite dlg = new PromptFileRenameOverwite(Path.GetFileName(destFilePath));
                                        // Shown through ProgressWindow and read after it returns;
                                        // any choice other than rename or replace skips the file
                                        // without an error entry.
                                        ProgressWindow.ShowForm(dlg);
                                        if (PromptFileRenameOverwite.SelectAction.RenameFile == dlg.SelectedAction)
                                        {
                                            autoRenamed = false;
                                            FilenameGenerater.GetSequentialName(out destFilePath, destFilePath);
                                        }
                                        else if (PromptFileRenameOverwite.SelectAction.ReplaceFile == dlg.SelectedAction)
                                        {
                                            autoRenamed = true;
                                        }
                                        else
                                        {
                                            allow = false;
                                        }
                                    }
                                }
                            }

                            // Skipped files are neither copied, recorded as errors nor logged.
                            if(allow)
                            {
                                // Runs before the copy; a failure code here flows into the error
                                // branch below instead of attempting the copy.
                                result = this.CheckFreeSpace(sourcePath, destFilePath);
                                if(result == ResultCode.SUCCESS)
                                {
                                    // Progress arrives through UploadProgress, which also passes
                                    // the cancel state back to Copy.
                                    result = FileCopyWithProgress.Copy(destFilePath, sourcePath, this.UploadProgress);
                                    // Takes the first character of the destination path as the
                                    // drive to flush. This runs after every copy attempt,
                                    // successful or not.
                                    FileOperationDiskVolumeFlush.Exec(destFilePath[0]);     //cacheをフラッシュする。
                                }

                                //add file information to the folder, if success
                                if (ResultCode.SUCCESS == result)
                                {
                                    // The cached source entry is cloned and pointed at the actual
                                    // destination name, which may be a sequential rename.
                                    WorkItemProperties pcWorkItem = new WorkItemProperties(pc_wi);
                                    pcWorkItem.FolderPath = Path.GetDirectoryName(destFilePath);
                                    pcWorkItem.FileName = Path.GetFileName(destFilePath);
                                    // Only a cache already filled is added to; an empty one is read whole from the device at the next listing.
                                    if (destFolder != null && destFolder.WorkItems.Count > 0)
                                    {
                                        lock (destFolder.workItemSync)
                                        {
                                            // With an unchanged destination path the cache may
                                            // already hold an entry for it, so that entry is
                                            // deleted first to avoid a duplicate.
                                            if (autoRenamed)
                                            {
                                                WorkItemProperties old = FileOperationProcessor.GetWorkItemPropertiesFromCache(destFolder, destFilePath);
                                                destFolder.DeleteItem(old, Folder.EventType.Innner);
                                            }
                                            destFolder.AddItem(pcWorkItem, Folder.EventType.Innner);
                                        }
                                    }

                                    // For a move, the source entry is removed through
                                    // srcFolder.DeleteItem while the PC folder lock is still held.
                                    if (uploadParam.Effect == CopyEffect.EFFECT_MOVE)
                                    {
                                        srcFolder.DeleteItem(pc_wi, Folder.EventType.Innner);
                                    }
                                }
                                else
                                {
                                    // A cancelled copy is not treated as a failure; every other
                                    // non-success code is recorded against the cached source item.
                                    if (ResultCode.CANCELED != result)
                                    {
                                        if (errorItems == null)
                                        {
                                            // This is an exceptional process and rtnErrorItems is null,
                                            // first created whole object.
                                            errorItems = new List<ERROR_WORKITEM>();
                                        }
                                        ERROR_WORKITEM errWk;
                                        errWk.code = result;
                                        errWk.item = pc_wi;
                                        errWk.strFolderName = "";
                                        errorItems.Add(errWk);
                                    }
                                }

                                // Logs the outcome of each copy attempt under the ThreadFunc name.
                                Logging.FailedError(result, className, "ThreadFunc", ((ResultCode)result).ToString());
                            }
                        }
                }
            }
        }

        /// <summary>
        /// Upload both valid and invalid files.
        /// </summary>
        /// <param name="uploadParam">upload parameter.</param>
        /// <param name="errorItems">A collection of error items.</param>
        private void UploadDictationFromUnknownHelper(UploadDictationParam uploadParam, ref List<ERROR_WORKITEM> errorItems)
        {
            // Works only from uploadParam.FileList; SourceFolder and DictationList are not used on
            // this path.
            Logging.Debug(className, "UploadDictationFromUnknownHelper", Logging.Args(uploadParam, errorItems));

            // Reached when ThreadFunc got a DictationList but no FileList and no SourceFolder;
            // nothing is uploaded and no error is recorded.
            if(uploadParam.FileList == null)
            {
                return;
            }

            // May be null, which skips only the destination cache update after a successful copy.
            Folder destFolder = FileOperation.Instance.Processor.GetFolder(uploadParam.DestFolder.IDString);

            // As in the other helper, the maximum is 100 because progress is stored as a
            // percentage.
            Interlocked.Exchange(ref progresMax, 100);
            UpdateProgressNotify();

            DeviceSupportFormat deviceSupportFormat = new DeviceSupportFormat(uploadParam.DestFolder.TargetPath.PathIs);
            foreach(string file in uploadParam.FileList)
            {
                // Checked before each file, so the remaining files are left untouched after a
                // cancel or abort.
                if(this.IsAborted() || this.IsCanceled())
                {
                    break;
                }

                WorkItemProperties pc_wi = null;
                FileInfo srcFileInfo = null;
                try
                {
                    // FileInfo throws for malformed paths; such an entry is logged and skipped
                    // without adding an error item.
                    srcFileInfo = new FileInfo(file);
                }
                catch(Exception exception)
                {
                    Logging.Error(className, "UploadDictationFromUnknownHelper", string.Empty, exception);
                    continue;
                }

                // make new workitem, even if invalid dictation file.
                FileOperationProcessor.MakeNewDictationProperty(srcFileInfo, out pc_wi, false);

                // The format check receives the full source path as the file name argument.
                if (pc_wi != null && deviceSupportFormat.IsSupport(pc_wi.FileFormat, pc_wi.QualityDetail.Quality, pc_wi.IsEncrypted, file))
                {
                    // Sets the name and sizes shown for this file before its copy starts.
                    this.fileName   = pc_wi.FileName;
                    this.fileSize   = pc_wi.FileSize;
                    this.remainSize = pc_wi.FileSize;
                    UpdateProgressNotify();

                    //Upload
                    String sourcePath = file;
                    // The destination keeps the source file's name inside the device folder.
                    String destFilePath = Path2.Combine(uploadParam.DestFolder.TargetPath.PathIs, Path.GetFileName(file));

                    //Handles upload file
                    //When the file is in destination folder, it's Replace, Rename, or Cancel to copy.
                    bool allow = true;       //初期値はcopy
                    bool autoRenamed = false;
                    // Uses the same clash rules as the dictation-list path: same-file check, then
                    // AutoRename, then the rename/replace/skip dialog.
                    if(File.Exists(destFilePath))
                    {
                        bool isSame = false;
                        if(FileOperation.Instance.Processor.IsSameFile(sourcePath, 
                                                                        destFilePath, 
                                                                        null, 
                                                                        out isSame))
                        {
                            allow = isSame;
                            autoRenamed = true;
                        }
                        else
                        {
                            if (uploadParam.AutoRename)
                            {
                                autoRenamed = false;
                                FilenameGenerater.GetSequentialName(out destFilePath, destFilePath);
                            }
                            else
                            {
                                PromptFileRenameOverwite dlg = new PromptFileRenameOverwite(Path.GetFileName(destFilePath));
                                ProgressWindow.ShowForm(dlg);
                                if (PromptFileRenameOverwite.SelectAction.RenameFile == dlg.SelectedAction)
                                {
                                    autoRenamed = false;
                                    FilenameGenerater.GetSequentialName(out destFilePath, destFilePath);
                                }
                                else if (PromptFileRenameOverwite.SelectAction.ReplaceFile == dlg.SelectedAction)
                                {
                                    autoRenamed = true;
                                }
                                else
                                {
                                    allow = false;
                                }
                            }
                        }
                    }

                    // Starts as SUCCESS and is overwritten by the free-space check or the copy,
                    // whichever runs.
                    ResultCode result = ResultCode.SUCCESS;
                    if(allow)
                    {
                        // A failed space check clears allow, so the copy is skipped and this
                        // failure code reaches the error branch below.
                        result = CheckFreeSpace(sourcePath, destFilePath);
                        if(result != ResultCode.SUCCESS)
                        {
                            allow = false;
                        }
                    }

                    if (allow)
                    {
                        // Progress and cancel state are exchanged through UploadProgress while the
                        // copy runs.
                        result = FileCopyWithProgress.Copy(destFilePath, sourcePath, UploadProgress);
                        // Flushes the drive named by the first character of the destination path
                        // after the copy.
                        FileOperationDiskVolumeFlush.Exec(destFilePath[0]);     //cacheをフラッシュする。
                    }

                    //add file information to the folder, if success
                    if (ResultCode.SUCCESS == result)
                    {
                        // The new cache entry takes the actual destination folder and name,
                        // including any sequential rename.
                        WorkItemProperties pcWorkItem = new WorkItemProperties(pc_wi);
                        pcWorkItem.FolderPath = Path.GetDirectoryName(destFilePath);
                        pcWorkItem.FileName = Path.GetFileName(destFilePath);
                        if (destFolder != null && destFolder.WorkItems.Count > 0)
                        {
                            lock (destFolder.workItemSync)
                            {
                                // An unchanged destination path may already have a cached entry,
                                // which is removed before the new one is added.
                                if (autoRenamed)
                                {
                                    WorkItemProperties old = FileOperationProcessor.GetWorkItemPropertiesFromCache(destFolder, destFilePath);
                                    destFolder.DeleteItem(old, Folder.EventType.Innner);
                                }
                                destFolder.AddItem(pcWorkItem, Folder.EventType.Innner);
                            }
                        }
                        if (uploadParam.Effect == CopyEffect.EFFECT_MOVE)
                        {
                            // Unlike the dictation-list path, a move here deletes the source file
                            // from disk, since this path has no source folder cache.
                            File.Delete(sourcePath);
                        }
                    }
                    else
                    {
                        // Cancelled copies are not reported; any other failure is recorded with
                        // the item built from the source file.
                        if (ResultCode.CANCELED != result)
                        {
                            if (errorItems == null)
                            {
                                // This is an exceptional process and rtnErrorItems is null,
                                // first created whole object.
                                errorItems = new List<ERROR_WORKITEM>();
                            }
                            ERROR_WORKITEM errWk;
                            errWk.code = result;
                            errWk.item = pc_wi;
                            errWk.strFolderName = "";
                            errorItems.Add(errWk);
                        }
                    }

                    // Logs the outcome for each file that was supported by the device.
                    Logging.FailedError(result, className, "ThreadFunc", ((ResultCode)result).ToString());
                }
            }
        }

        /// <summary>
        /// Checks free disk space.
        /// </summary>
        /// <param name="srcPath">source file path.</param>
        /// <param name="dstPath">destination file path.</param>
        /// <returns>Result. SUCCESS if the file fit to the destination.</returns>
        private ResultCode CheckFreeSpace(string srcPath, string dstPath)
        {
            // An empty or null path on either side returns Error_InvalidFormatter before any disk
            // access.
            if(string.IsNullOrEmpty(srcPath) || string.IsNullOrEmpty(dstPath))
            {
                return ResultCode.Error_InvalidFormatter;
            }

            // Stays as Error_FileSystem_DiskFull when the free-space query fails or an exception
            // is caught below.
            ResultCode result = ResultCode.Error_FileSystem_DiskFull;

            try
            {
                FileInfo srcFileInfo = new FileInfo(srcPath);
                if(srcFileInfo.Exists)
                {
                    // calculate source folder used size.
                    FileInfo dstFileInfo = new FileInfo(dstPath);
                    long srcFileSize = srcFileInfo.Length;
                    // An existing destination file will be overwritten, so only the growth is
                    // needed: source 5,000,000 bytes over a 2,000,000-byte file needs 3,000,000
                    // free.
                    long dstFileSize = (dstFileInfo.Exists) ? dstFileInfo.Length : 0;
                    // A source no larger than the existing destination always fits, so the
                    // free-space query is skipped.
                    if(srcFileSize > dstFileSize)
                    {
                        // free space
                        ulong freeBytesAvailable;
                        ulong totalNumberOfBytes;
                        ulong totalNumberOfFreeBytes;
                        // Queries the bytes available to the caller on the volume holding the
                        // destination directory.
                        if(Win32.GetDiskFreeSpaceEx(dstFileInfo.DirectoryName, out freeBytesAvailable, out totalNumberOfBytes, out totalNumberOfFreeBytes))
                        {
                            // result check
                            if((srcFileSize - dstFileSize) <= (long)freeBytesAvailable)
                            {
                                result = ResultCode.SUCCESS;
                            }
                            else
                            {
                                // A real shortfall is reported as Error_DiskFull, which differs
                                // from the default code left when the query itself fails.
                                result = ResultCode.Error_DiskFull;
                            }
                        }
                    }
                    else
                    {
                        result = ResultCode.SUCCESS;
                    }
                }
                else
                {
                    // there is no file... wrong source path.
                    result = ResultCode.Info_FileNotFound;
                }
            }
            catch(Exception exception)
            {
                // The exception is only logged, and the caller receives the default
                // Error_FileSystem_DiskFull.
                Logging.Error(className, "CheckFreeSpace", string.Empty, exception);
            }

            return result;
        }

        /// <summary>
        /// Copy progress (callback from FileCopyWithProgress.Copy)
        /// </summary>
        /// <param name="copySize">progress</param>
        /// <param name="totalSize">total</param>
        private bool UploadProgress(long copySize, long totalSize)
        {
            // progresCurrent holds the last percentage sent, so notifications go out only when the
            // whole percentage changes.
            Int64 oldValue = Interlocked.Read(ref this.progresCurrent);
            // Integer percentage of bytes copied: 2,500 of 10,000 gives 25, with 7,500 stored as
            // remaining below.
            Int64 newValue = copySize * 100/ totalSize;

            if (oldValue != newValue)
            {
                // Remaining bytes are stored before the percentage, so the notification reads a
                // matching pair.
                Interlocked.Exchange(ref this.remainSize, totalSize - copySize);
                Interlocked.Exchange(ref this.progresCurrent, newValue);

                UpdateProgressNotify();
            }

            // The return value hands the command's abort or cancel state back to
            // FileCopyWithProgress.Copy on every callback, even when no notification was sent.
            if (this.IsAborted() || this.IsCanceled())
            {
                return true;
            }

            return false;
        }
    }
}

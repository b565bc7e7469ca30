/*
 * Updates a dictation's metadata in two stores: the DSS header (through header info structures or
 * a header control) and the XML manage file kept beside it. ChangeDictationCompletedDate takes the
 * root folder lock, then the folder's work item lock, finds the item, and writes the manage file
 * while the folder watcher is suspended. The Update* helpers only set one field, or a pair of
 * fields, in the header data and the manage file object the caller passes in; the caller saves
 * them. SaveDictationRecordingTime writes only the manage file. CopyDictationManagedInfo copies
 * every managed value from one dictation to another and rewrites the destination's header and
 * manage file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Diagnostics;
using System.Threading;

using DSS.DictationLib;
using DSS.FolderLib;
using DSS.DictationXMLLib;
using DSS.DssFormat;
using DSS.FileOperationLib.Log;

namespace DSS.FileOperationLib
{
    /// <summary>
    /// Dictation file operation is implemented.
    /// </summary>
    internal partial class FileOperationProcessor
    {
		#region Dictation file operation

		/// <summary>
		/// Sets a new completed date on the in-memory work item and in its manage file, then
		/// updates the folder and sends a change notice. Returns SS_UTILITY_FAIL for a null
		/// reference and SS_FOLDERINFO_NOTEXIST when the folder or item is not found. Failures jump
		/// to FileOperationReturn, so neither the folder update nor the notice runs for them.
		/// </summary>
		internal ResultCode ChangeDictationCompletedDate(DictationReference targetDictationRef, DateTime completedDate, out CommandSpecification commandSpec)
        {
            // Preset returned information
            commandSpec = new CommandSpecification(true, AsyncCommand.Unknown);

            // Stays Success unless a lookup fails. The code after the label uses it to decide
            // whether to update the folder and notify.
            ResultCode returnCode = ResultCode.Success;

            // A null reference is rejected before logging, because the log call reads its
            // FilePath.
            if (targetDictationRef == null)
            {
                Logging.Error(CLASSNAME, "ChangeDictationCompletedDate", ResultCode.SS_UTILITY_FAIL.ToString());
                return ResultCode.SS_UTILITY_FAIL;
            }

            Logging.Info(CLASSNAME, "ChangeDictationCompletedDate", Logging.Args(targetDictationRef.FilePath, completedDate));


            // Declared outside the locks so that the code after the label, which runs once the
            // locks are released, can still use the found folder and item.
            WorkItemProperties targetFile = null;
            Folder targetFolder = null;


            // The root folder lock is held while the folder is looked up, and the folder's own
            // workItemSync is taken inside it. Keep this nesting order wherever both locks are
            // taken.
            lock (PCFolderRootSync)
            {

                // Get source folder instance
                // targetDictationRef from Datepicker has update folder path, use update path name.
                targetFolder = GetFolder(Path.GetDirectoryName(targetDictationRef.IDString));
                // A goto out of the lock blocks releases both monitors, because lock statements
                // release them in their finally handling.
                if (targetFolder == null)
                {
                    Logging.Error(CLASSNAME, "ChangeDictationCompletedDate", "Get source folder:" + Logging.Str(targetDictationRef.IDString));
                    returnCode = ResultCode.SS_FOLDERINFO_NOTEXIST;
                    goto FileOperationReturn;
                }

                // WorkItems is keyed by the full IDString, so the whole path is the key, not only
                // the file name.
                lock (targetFolder.workItemSync)
                {

                    // Search target dictation file
                    targetFolder.WorkItems.TryGetValue(targetDictationRef.IDString, out targetFile);
                    // TryGetValue leaves targetFile null when the key is missing, so the null test
                    // covers the not-found case.
                    if (targetFile == null)
                    {
                        Logging.Error(CLASSNAME, "ChangeDictationCompletedDate", "Get item:" + Logging.Str(targetDictationRef.IDString));
                        returnCode = ResultCode.SS_FOLDERINFO_NOTEXIST;
                        goto FileOperationReturn;
                    }


                    // Start to suspend Watcher
                    targetFolder.SuspendWatch();


                    // Update manage file
                    try
                    {
                        if (returnCode == ResultCode.Success)
                        {

                            // Added or change the edit history. 
                            targetFile.CompletedDate = completedDate;

                            // The in-memory date is set before the manage file loads, so the item
                            // keeps the new date even if no manage file can be loaded.
                            DictationXML manageFile = new DictationXML(targetDictationRef.IDString);
                            // Lock comes before the try, and Unlock sits in the finally. The
                            // manage file is unlocked even when loading, validating or saving
                            // throws.
                            manageFile.Lock();
                            try
                            {
                            // When LoadFromManageFile returns false, nothing is written to disk
                            // and the method still continues toward Success.
                            if (manageFile.LoadFromManageFile())
                            {
                                manageFile.CompletedDate = targetFile.CompletedDate;
                                // add the edit history
                                manageFile.ValidateDictationXML("ChangeDictationCompletedDate");
                                // This save passes the work item, unlike the save in
                                // SaveDictationRecordingTime, which passes none.
                                manageFile.Save(targetFile);
                            }
                            }
                            finally
                            {
                            manageFile.Unlock();
                            }

                        }
                    }
                    catch (Exception e)
                    {
                        // Exceptions are logged here and do not change returnCode.
                        Logging.Error(CLASSNAME, "ChangeDictationCompletedDate", string.Empty, e);
                    }
                    finally
                    {
                        // The watcher resumes in finally, so an exception while saving cannot
                        // leave the folder unwatched.
                        targetFolder.ResumeWatch();
                    }
                }
            }

        // Reached both by falling through on success and by the goto jumps. Only the Success path
        // uses targetFolder and targetFile, which are both non-null there.
        FileOperationReturn:

            if (returnCode == ResultCode.Success)
            {

                // Change target folder instance
                targetFolder.ChangeItem(targetFile, Folder.EventType.Innner);

                // To notify to change
                SyncNotify changeNotice = new SyncNotify();
                // The notice is built and sent after both locks are released.
                changeNotice.ChangedItemNotice(); // Notify target item changed
            }

            return returnCode;
        }



        /// <summary>
        /// Sets the lock state in the header info, in the manage file object, in the operation log,
        /// and on the DSS file's ReadOnly attribute. Each follows workItem.IsLocked. The header
        /// info is passed by ref so the new attribute flag reaches the caller's value. Only the
        /// file attribute is written to disk here; the caller saves the header and the manage file.
        /// </summary>
        internal ResultCode UpdateDictationLockStatus(WorkItemProperties workItem,
                                                      bool updateHeader, ref DssHeaderInfo dssHeaderInfo,
                                                      bool updateManageFile, DictationXML manageFile)
        {
            StringBuilder sb = null;


            // A null item fails with SS_UTILITY_FAIL. A null manage file fails only when
            // updateManageFile asks for it to be used.
            if (workItem == null)
            {
                Logging.Error(CLASSNAME, "UpdateDictationLockStatus", ResultCode.SS_UTILITY_FAIL.ToString());
                return ResultCode.SS_UTILITY_FAIL;
            }

            if (updateManageFile && manageFile == null)
            {
                Logging.Error(CLASSNAME, "UpdateDictationLockStatus", ResultCode.SS_UTILITY_FAIL.ToString());
                return ResultCode.SS_UTILITY_FAIL;
            }


            // Logs before any change is made, so a debug trace appears even when the attribute
            // update later fails.
            Logging.Debug(CLASSNAME, "UpdateDictationLockStatus", Logging.Args(workItem.FileName, updateHeader, dssHeaderInfo, updateManageFile, manageFile));


            if (updateHeader)
            {
                // Locked maps to DssAttributeFlag.Locked, and unlocked maps to Normal.
                dssHeaderInfo.AttributeFlag = workItem.IsLocked ? DssAttributeFlag.Locked : DssAttributeFlag.Normal;
            }
            if (updateManageFile)
            {
                manageFile.IsLocked = workItem.IsLocked;
            }


            // Log
            if (workItem.IsLocked)
            {
                // The lock or unlock is logged before the file attribute is changed, so the log
                // entry exists even if SetAttributes throws below.
                this.opearionLog.ItemLocked(workItem);
            }
            else
            {
                this.opearionLog.ItemUnlocked(workItem);
            }


            // Update read-only attribute in DSS file
            sb = new StringBuilder(workItem.FolderPath);
            // Builds the path by joining the folder and the file name with a backslash. For
            // example, FolderPath C:\Dict with FileName a.dss gives C:\Dict\a.dss.
            sb.Append("\\");
            sb.Append(workItem.FileName);

            string dssFileName = sb.ToString();

            try
            {
                // The current attributes are read first, so changing one bit keeps every other
                // attribute, such as Archive or Hidden.
                FileAttributes fileAttribute = File.GetAttributes(dssFileName);
                if (workItem.IsLocked)
                {
                    // OR-ing in ReadOnly is harmless if it is already set. Archive becomes
                    // Archive|ReadOnly.
                    fileAttribute |= FileAttributes.ReadOnly;
                }
                else
                {
                    // Clearing with the complement removes only ReadOnly. Archive|ReadOnly becomes
                    // Archive.
                    fileAttribute &= ~FileAttributes.ReadOnly;
                }

                File.SetAttributes(dssFileName, fileAttribute);
            }
            catch (Exception e)
            {
                Logging.Error(CLASSNAME, "UpdateDictationLockStatus", string.Empty, e);
                // Any error in reading or writing the attributes, such as a missing file, is
                // reported as SS_FOLDERINFO_NOTEXIST. The header and manage file values set above
                // remain changed.
                return ResultCode.SS_FOLDERINFO_NOTEXIST;
            }

            return ResultCode.Success;
        }

        /// <summary>
        /// Copies workItem.PriorityLevel into the header info and/or the manage file object, as the
        /// two flags select. Nothing is saved here, and with both flags false only the checks and
        /// the log run.
        /// </summary>
        internal ResultCode UpdateDictationPriorityLevel(WorkItemProperties workItem,
                                                         bool updateHeader, ref DssHeaderInfo dssHeaderInfo,
                                                         bool updateManageFile, DictationXML manageFile)
        {

            // Same checks as the other Update* helpers: the item must be non-null, and the manage
            // file must be non-null only when it will be written.
            if (workItem == null)
            {
                Logging.Error(CLASSNAME, "UpdateDictationPriorityLevel", ResultCode.SS_UTILITY_FAIL.ToString());
                return ResultCode.SS_UTILITY_FAIL;
            }

            if (updateManageFile && manageFile == null)
            {
                Logging.Error(CLASSNAME, "UpdateDictationPriorityLevel", ResultCode.SS_UTILITY_FAIL.ToString());
                return ResultCode.SS_UTILITY_FAIL;
            }

            Logging.Debug(CLASSNAME, "UpdateDictationPriorityLevel", Logging.Args(workItem.FileName, updateHeader, dssHeaderInfo, updateManageFile, manageFile));


            if (updateHeader)
            {
                // The ref parameter lets this assignment reach the caller's header info.
                dssHeaderInfo.PriorityLevel = workItem.PriorityLevel;
            }
            if (updateManageFile)
            {
                manageFile.PriorityLevel = workItem.PriorityLevel;
            }

            return ResultCode.Success;
        }

        /// <summary>
        /// Copies workItem.AuthorID into the header info and/or the manage file object. Saving is
        /// left to the caller.
        /// </summary>
        internal ResultCode UpdateDictationAuthorID(WorkItemProperties workItem,
                                                    bool updateHeader, ref DssHeaderInfo dssHeaderInfo,
                                                    bool updateManageFile, DictationXML manageFile)
        {
            if (workItem == null)
            {
                Logging.Error(CLASSNAME, "UpdateDictationAuthorID", ResultCode.SS_UTILITY_FAIL.ToString());
                return ResultCode.SS_UTILITY_FAIL;
            }

            if (updateManageFile && manageFile == null)
            {
                Logging.Error(CLASSNAME, "UpdateDictationAuthorID", ResultCode.SS_UTILITY_FAIL.ToString());
                return ResultCode.SS_UTILITY_FAIL;
            }

            Logging.Debug(CLASSNAME, "UpdateDictationAuthorID", Logging.Args(workItem.FileName, updateHeader, dssHeaderInfo, updateManageFile, manageFile));

            if (updateHeader)
            {
                // The header and the manage file get the same value, so the two stores agree after
                // the caller saves both.
                dssHeaderInfo.AuthorID = workItem.AuthorID;
            }
            if (updateManageFile)
            {
                manageFile.AuthorID = workItem.AuthorID;
            }

            return ResultCode.Success;
        }

        /// <summary>
        /// Copies workItem.TypistID into the header info and/or the manage file object, following
        /// the same pattern as the other Update* helpers.
        /// </summary>
        internal ResultCode UpdateDictationTypsitID(WorkItemProperties workItem,
                                                    bool updateHeader, ref DssHeaderInfo dssHeaderInfo,
                                                    bool updateManageFile, DictationXML manageFile)
        {
            if (workItem == null)
            {
                Logging.Error(CLASSNAME, "UpdateDictationTypsitID", ResultCode.SS_UTILITY_FAIL.ToString());
                return ResultCode.SS_UTILITY_FAIL;
            }

            if (updateManageFile && manageFile == null)
            {
                Logging.Error(CLASSNAME, "UpdateDictationTypsitID", ResultCode.SS_UTILITY_FAIL.ToString());
                return ResultCode.SS_UTILITY_FAIL;
            }

            Logging.Debug(CLASSNAME, "UpdateDictationTypsitID", Logging.Args(workItem.FileName, updateHeader, dssHeaderInfo, updateManageFile, manageFile));

            if (updateHeader)
            {
                // Only the header info passed by ref is changed; the work item itself is only
                // read.
                dssHeaderInfo.TypistID = workItem.TypistID;
            }
            if (updateManageFile)
            {
                manageFile.TypistID = workItem.TypistID;
            }

            return ResultCode.Success;
        }

        /// <summary>
        /// Copies the dictation process and status. The manage file keeps them as they are, while
        /// the header gets a process word and a status word converted from the pair.
        /// </summary>
        internal ResultCode UpdateDictationProcessStatus(WorkItemProperties workItem,
                                                         bool updateHeader, ref DssHeaderInfo dssHeaderInfo,
                                                         bool updateManageFile, DictationXML manageFile)
        {
            if (workItem == null)
            {
                Logging.Error(CLASSNAME, "UpdateDictationProcessStatus", ResultCode.SS_UTILITY_FAIL.ToString());
                return ResultCode.SS_UTILITY_FAIL;
            }

            if (updateManageFile && manageFile == null)
            {
                Logging.Error(CLASSNAME, "UpdateDictationProcessStatus", ResultCode.SS_UTILITY_FAIL.ToString());
                return ResultCode.SS_UTILITY_FAIL;
            }

            Logging.Debug(CLASSNAME, "UpdateDictationProcessStatus", Logging.Args(workItem.FileName, updateHeader, dssHeaderInfo, updateManageFile, manageFile));

            // The two words are always filled by one of the two conversion calls before they are
            // assigned.
            if (updateHeader)
            {
                DssProcessWord DssProcessWord;
                DssStatusWord DssStatusWord;

                // Items in a device folder use the conversion variant named for use without a
                // manage file. Other folders use the standard conversion.
                if (this.IsDeviceFolder(workItem.FolderPath))
                {
                    FileOperationUtilities.ConvertDictationProcessStatusWithoutManagefile(workItem.DictationProcess,
                                                                                          workItem.DictationStatus,
                                                                                          out DssProcessWord,
                                                                                          out DssStatusWord);
                }
                else
                {
                    FileOperationUtilities.ConvertDictationProcessStatus(workItem.DictationProcess,
                                                                         workItem.DictationStatus,
                                                                         out DssProcessWord,
                                                                         out DssStatusWord);
                }

                // Both words are assigned together, so the header never holds a process word and a
                // status word taken from different conversions.
                dssHeaderInfo.ProcessWord = DssProcessWord;
                dssHeaderInfo.StatusWord = DssStatusWord;
            }
            if (updateManageFile)
            {
                // The manage file keeps the original process and status values, not the converted
                // header words.
                manageFile.DictationProcess = workItem.DictationProcess;
                manageFile.DictationStatus = workItem.DictationStatus;
            }

            return ResultCode.Success;
        }

        /// <summary>
        /// Writes the priority status into the optional header info, not the main header info used
        /// by the helpers above.
        /// </summary>
        internal ResultCode UpdateDictationPriorityStatus(WorkItemProperties workItem,
                                                          bool updateHeader, ref DssOptionalInfo dssOptionHeaderInfo,
                                                          bool updateManageFile, DictationXML manageFile)
        {
            if (workItem == null)
            {
                Logging.Error(CLASSNAME, "UpdateDictationPriorityStatus", ResultCode.SS_UTILITY_FAIL.ToString());
                return ResultCode.SS_UTILITY_FAIL;
            }

            if (updateManageFile && manageFile == null)
            {
                Logging.Error(CLASSNAME, "UpdateDictationPriorityStatus", ResultCode.SS_UTILITY_FAIL.ToString());
                return ResultCode.SS_UTILITY_FAIL;
            }

            Logging.Debug(CLASSNAME, "UpdateDictationPriorityStatus", Logging.Args(workItem.FileName, updateHeader, dssOptionHeaderInfo, updateManageFile, manageFile));

            if (updateHeader)
            {
                // dssOptionHeaderInfo is passed by ref, so the caller's optional info receives the
                // value.
                dssOptionHeaderInfo.PriorityStatus = workItem.PriorityStatus;
            }
            if (updateManageFile)
            {
                manageFile.PriorityStatus = workItem.PriorityStatus;
            }

            return ResultCode.Success;
        }

        /// <summary>
        /// Copies workItem.WorkTypeID into the optional header info and/or the manage file object.
        /// </summary>
        internal ResultCode UpdateDictationWorkTypeID(WorkItemProperties workItem,
                                                      bool updateHeader, ref DssOptionalInfo dssOptionHeaderInfo,
                                                      bool updateManageFile, DictationXML manageFile)
        {
            if (workItem == null)
            {
                Logging.Error(CLASSNAME, "UpdateDictationWorkTypeID", ResultCode.SS_UTILITY_FAIL.ToString());
                return ResultCode.SS_UTILITY_FAIL;
            }

            if (updateManageFile && manageFile == null)
            {
                Logging.Error(CLASSNAME, "UpdateDictationWorkTypeID", ResultCode.SS_UTILITY_FAIL.ToString());
                return ResultCode.SS_UTILITY_FAIL;
            }

            Logging.Debug(CLASSNAME, "UpdateDictationWorkTypeID", Logging.Args(workItem.FileName, updateHeader, dssOptionHeaderInfo, updateManageFile, manageFile));


            if (updateHeader)
            {
                // The header and the manage file are given the same value; saving is left to the
                // caller.
                dssOptionHeaderInfo.WorkTypeID = workItem.WorkTypeID;
            }
            if (updateManageFile)
            {
                manageFile.WorkTypeID = workItem.WorkTypeID;
            }

            return ResultCode.Success;
        }


        /// <summary>
        /// Copies the option items. The header gets them converted by ConvertHeaderOptionItems,
        /// while the manage file keeps the work item's own OptionItemData.
        /// </summary>
        internal ResultCode UpdateDictationOptionItem(WorkItemProperties workItem,
                                                      bool updateHeader, ref DssOptionalInfo dssOptionHeaderInfo,
                                                      bool updateManageFile, DictationXML manageFile)
        {
            if (workItem == null)
            {
                Logging.Error(CLASSNAME, "UpdateDictationOptionItem", ResultCode.SS_UTILITY_FAIL.ToString());
                return ResultCode.SS_UTILITY_FAIL;
            }

            if (updateManageFile && manageFile == null)
            {
                Logging.Error(CLASSNAME, "UpdateDictationOptionItem", ResultCode.SS_UTILITY_FAIL.ToString());
                return ResultCode.SS_UTILITY_FAIL;
            }

            Logging.Debug(CLASSNAME, "UpdateDictationOptionItem", Logging.Args(workItem.FileName, updateHeader, dssOptionHeaderInfo, updateManageFile, manageFile));

            if (updateHeader)
            {
                // ConvertHeaderOptionItems is called only when there is data. A null
                // OptionItemData clears the header's option items instead.
                if (workItem.OptionItemData != null)
                {
                    dssOptionHeaderInfo.OptionItems = ConvertHeaderOptionItems(workItem);
                }
                else
                {
                    // Setting the items to null removes them from the header info rather than
                    // leaving the previous items in place.
                    dssOptionHeaderInfo.OptionItems = null;
                }
            }
            if (updateManageFile)
            {
                // Null data is passed through unchanged to the manage file.
                manageFile.OptionItemData = workItem.OptionItemData;
            }

            return ResultCode.Success;
        }

        /// <summary>
        /// Copies workItem.Notes into the optional header info and/or the manage file object.
        /// </summary>
        internal ResultCode UpdateDictationNotes(WorkItemProperties workItem,
                                                 bool updateHeader, ref DssOptionalInfo dssOptionHeaderInfo,
                                                 bool updateManageFile, DictationXML manageFile)
        {
            if (workItem == null)
            {
                Logging.Error(CLASSNAME, "UpdateDictationNotes", ResultCode.SS_UTILITY_FAIL.ToString());
                return ResultCode.SS_UTILITY_FAIL;
            }

            if (updateManageFile && manageFile == null)
            {
                Logging.Error(CLASSNAME, "UpdateDictationNotes", ResultCode.SS_UTILITY_FAIL.ToString());
                return ResultCode.SS_UTILITY_FAIL;
            }

            Logging.Debug(CLASSNAME, "UpdateDictationNotes", Logging.Args(workItem.FileName, updateHeader, dssOptionHeaderInfo, updateManageFile, manageFile));

            if (updateHeader)
            {
                // The same text goes to both stores, with no conversion.
                dssOptionHeaderInfo.Notes = workItem.Notes;
            }
            if (updateManageFile)
            {
                manageFile.Notes = workItem.Notes;
            }

            return ResultCode.Success;
        }


        #region Recording time manage to the dictation manage file.

        /// <summary>
        /// It only saves the recording time to manage file.
        /// The header is not saved to the time that is very rarely changed.
        /// </summary>
        /// <param name="path">The dictation file path.</param>
        /// <param name="time">Second</param>
        /// <returns>Success/Failure</returns>
        internal ResultCode SaveDictationRecordingTime(string path, int time)
        {
            // A null or empty path, or a time of 0 or less, returns SS_INVALID_PARAMETER before
            // any file is touched. For example, time 0 is rejected, and time 1 is accepted.
            if (string.IsNullOrEmpty(path) || time <= 0)
            {
                return ResultCode.SS_INVALID_PARAMETER;
            }

            // Starts as a failure code, so both a load that returns false and a thrown exception
            // return SS_OPFILE_FAILED.
            ResultCode result = ResultCode.SS_OPFILE_FAILED;

            try
            {
                // The manage file is addressed by the dictation path given; the folder lists and
                // the watcher are not involved.
                DictationXML manageFile = new DictationXML(path);
                manageFile.Lock();
                try
                {
                // Success is set only after the load, validation and save have all run without an
                // exception.
                if (manageFile.LoadFromManageFile())
                {
                    manageFile.RecordingTime = time;
                    manageFile.ValidateDictationXML("SaveDictationRecordingTime");
                    // Saves with no work item argument, unlike the other saves here.
                    manageFile.Save();
                    result = ResultCode.Success;
                }
                }
                finally
                {
                // Unlock runs in finally, so a failed save still releases the lock before the
                // outer catch logs the error.
                manageFile.Unlock();
                }
            }
            catch (Exception e)
            {
                Logging.Error(CLASSNAME, "SaveDictationRecordingTime", string.Empty, e);
            }

            return result;
        }

        #endregion


        /// <summary>
        /// Copies every managed value from srcDictation into destDictation, then writes them to the
        /// destination's DSS header and manage file. Returns Success only when a header control is
        /// obtained for the destination path. Any exception is logged and returns SS_OPFILE_FAILED.
        /// The source file itself is not touched.
        /// </summary>
        internal ResultCode CopyDictationManagedInfo(DictationReference srcDictation,
                                                     DictationReference destDictation)
        {
            // Both references are checked before logging, because the log call reads both FilePath
            // values.
            if (srcDictation == null ||
                destDictation == null)
            {
                Logging.Error(CLASSNAME, "CopyDictationManagedInfo", ResultCode.SS_UTILITY_FAIL.ToString());
                return ResultCode.SS_UTILITY_FAIL;
            }

            Logging.Debug(CLASSNAME, "CopyDictationManagedInfo", Logging.Args(srcDictation.FilePath, destDictation.FilePath));


            // All copied values go into newWorkItem, which is taken from destDictation, and the
            // later header and manage file writes read them back from it.
            WorkItemProperties newWorkItem = destDictation;
            // Return code
            ResultCode resultCode = ResultCode.SS_OPFILE_FAILED;

            try
            {
                #region Copy the values of manage file to destination item.

                // XmlDoc and the other plain properties are assigned directly, so reference-typed
                // values are shared with the source.
                newWorkItem.XmlDoc = srcDictation.XmlDoc;
                newWorkItem.Author = srcDictation.Author;
                newWorkItem.AuthorID = srcDictation.AuthorID;
                newWorkItem.BackupDate = srcDictation.BackupDate;
                newWorkItem.CompletedDate = srcDictation.CompletedDate;
                newWorkItem.CreatedDate = srcDictation.CreatedDate;
                newWorkItem.DeletedDate = srcDictation.DeletedDate;
                newWorkItem.DictationProcess = srcDictation.DictationProcess;
                newWorkItem.DictationStatus = srcDictation.DictationStatus;
                newWorkItem.DownloadDate = srcDictation.DownloadDate;

                //
                // IMPORTANT: Queue<T>.ToArray() is O(N) operation.
                //
                if (srcDictation.EditHistory != null)
                {
                    // Each history entry is rebuilt field by field into a new EditJobHistory, so
                    // the destination queue holds its own entries. ToArray returns them in dequeue
                    // order, and enqueuing them in that order keeps it. If the source history is
                    // null, the destination history is left unchanged.
                    EditJobHistory[] ejs = srcDictation.EditHistory.ToArray();
                    Queue<EditJobHistory> ejQueue = new Queue<EditJobHistory>();
                    for (int i = 0; i < ejs.Length; ++i)
                    {
                        EditJobHistory ej = new EditJobHistory();
                        ej.AdditionalValue = ejs[i].AdditionalValue;
                        ej.AfterValue = ejs[i].AfterValue;
                        ej.Category = ejs[i].Category;
                        ej.EditDate = ejs[i].EditDate;
                        ej.Editor = ejs[i].Editor;
                        ej.Kind = ejs[i].Kind;
                        ej.OriginalValue = ejs[i].OriginalValue;

                        ejQueue.Enqueue(ej);
                    }
                    // The new queue replaces the destination's history, never merges with it.
                    newWorkItem.EditHistory = ejQueue;
                }

                // IndexMark, OptionItemData and VerbalComment below get new collections with the
                // same elements, or empty ones when the source is null. This keeps them non-null
                // for the ToArray calls in the header block.
                newWorkItem.ForwardDate = srcDictation.ForwardDate;
                newWorkItem.IsLocked = srcDictation.IsLocked;
                //
                // IMPORTANT: List<T>.ToArray() is O(N) operation.
                //
                newWorkItem.IndexMark = (srcDictation.IndexMark != null) ? new List<int>(srcDictation.IndexMark.ToArray()) : new List<int>();
                newWorkItem.ForwardDate = srcDictation.ForwardDate;
                newWorkItem.JobNumber = srcDictation.JobNumber;
                newWorkItem.LastSentInfo = srcDictation.LastSentInfo;
                newWorkItem.LinkFilePath = srcDictation.LinkFilePath;
                newWorkItem.VRWorkDoc = srcDictation.VRWorkDoc;
                newWorkItem.Location = srcDictation.Location;
                newWorkItem.Notes = srcDictation.Notes;
                newWorkItem.ObjectWord = srcDictation.ObjectWord;
                //
                // IMPORTANT: Queue<T>.ToArray() is O(N) operation.
                //
                newWorkItem.OptionItemData = (srcDictation.OptionItemData != null) ? new Queue<DssOptionItem>(srcDictation.OptionItemData.ToArray()) : new Queue<DssOptionItem>(0);
                newWorkItem.OriginalLocation = srcDictation.OriginalLocation;
                newWorkItem.PriorityLevel = srcDictation.PriorityLevel;
                newWorkItem.PriorityStatus = srcDictation.PriorityStatus;
                newWorkItem.ReceiveInfo = srcDictation.ReceiveInfo;
                newWorkItem.ReplyEncryption = srcDictation.ReplyEncryption;
                newWorkItem.SendReservationInfo = srcDictation.SendReservationInfo;
                newWorkItem.TranscriptionCompletedDate = srcDictation.TranscriptionCompletedDate;
                newWorkItem.Transcriptionist = srcDictation.Transcriptionist;
                newWorkItem.TranscriptionStartedDate = srcDictation.TranscriptionStartedDate;
                newWorkItem.TypistID = srcDictation.TypistID;
                //
                // IMPORTANT: List<T>.ToArray() is O(N) operation.
                //
                newWorkItem.VerbalComment = ((srcDictation.VerbalComment != null) ? new List<DssVerbalComment>(srcDictation.VerbalComment.ToArray()) : new List<DssVerbalComment>());
                newWorkItem.VoiceRecognition = srcDictation.VoiceRecognition;
                newWorkItem.RecognitionDone = srcDictation.RecognitionDone;
                newWorkItem.EncryptedLocation = srcDictation.EncryptedLocation;
                newWorkItem.WorkTypeID = srcDictation.WorkTypeID;
                newWorkItem.RebuildManagefile = srcDictation.RebuildManagefile;

                #endregion


                // When no header control is returned, nothing is written to either store and the
                // method returns SS_OPFILE_FAILED.
                DssHeaderControl dssHeaderControl = DssHeaderControl.GetHeaderControl(destDictation.IDString,
                                                                                      false);
                if (dssHeaderControl != null)
                {

                    // A destination without a header skips the header block but still gets its
                    // manage file copied.
                    if (dssHeaderControl.HasHeader)
                    {
                        #region Update DSS Header

                        // Convert status
                        DssProcessWord DssProcessWord;
                        DssStatusWord DssStatusWord;
                        // Unlike UpdateDictationProcessStatus, this always uses the standard
                        // conversion, whatever folder the destination is in.
                        FileOperationUtilities.ConvertDictationProcessStatus(newWorkItem.DictationProcess,
                                                                             newWorkItem.DictationStatus,
                                                                             out DssProcessWord,
                                                                             out DssStatusWord);

                        // The flag is set to Normal here, and the real lock state is applied only
                        // after the start time is written through the separate file handle below.
                        dssHeaderControl.AttributeFlag = DssAttributeFlag.Normal;

                        dssHeaderControl.AuthorID = newWorkItem.AuthorID;
                        // IndexMark and VerbalComment are non-null here because of the fallbacks
                        // above, so these ToArray calls cannot hit null.
                        dssHeaderControl.IndexMarks.Items = newWorkItem.IndexMark.ToArray();
                        dssHeaderControl.JobNumber = newWorkItem.JobNumber;
                        dssHeaderControl.Notes = newWorkItem.Notes;
                        dssHeaderControl.ObjectWord = newWorkItem.ObjectWord;
                        dssHeaderControl.OptionItems = ConvertHeaderOptionItems(newWorkItem);
                        dssHeaderControl.PriorityLevel = newWorkItem.PriorityLevel;
                        dssHeaderControl.PriorityStatus = newWorkItem.PriorityStatus;
                        dssHeaderControl.ProcessWord = DssProcessWord;
                        // The header's recording end time is taken from the item's CompletedDate.
                        dssHeaderControl.RecEndDateTime = newWorkItem.CompletedDate;
                        dssHeaderControl.StatusWord = DssStatusWord;
                        dssHeaderControl.TypistID = newWorkItem.TypistID;
                        dssHeaderControl.VerbalComments.Items = newWorkItem.VerbalComment.ToArray();
                        dssHeaderControl.WorkTypeID = newWorkItem.WorkTypeID;


                        // The start date and time are written through a file handle opened
                        // separately from the header control, with read_only set to false.
                        uint recId = 0;
                        // Open DSS file
                        DssFormatHiddenWrapper.OpenFileW(out recId,	// rec_id
                                                         destDictation.IDString,	// Full path, it contains file name(filename.dss).
                                                         false);			    // read_only

                        // A recId of 0 means the open produced no handle, and the start time is
                        // skipped.
                        if (recId > 0)
                        {
                            DssFormatHiddenWrapper.DSSTIME dssTime;

                            // Each component of CreatedDate is cast to ushort, and all of them
                            // fit, since a DateTime year is at most 9999. Milliseconds are not
                            // carried over.
                            dssTime.Year = (ushort)(newWorkItem.CreatedDate.Year);
                            dssTime.Month = (ushort)(newWorkItem.CreatedDate.Month);
                            dssTime.Day = (ushort)(newWorkItem.CreatedDate.Day);
                            dssTime.Hour = (ushort)(newWorkItem.CreatedDate.Hour);
                            dssTime.Minute = (ushort)(newWorkItem.CreatedDate.Minute);
                            dssTime.Second = (ushort)(newWorkItem.CreatedDate.Second);

                            // With the following function, the time of folder update by another device is adjusted.
                            //   - When the start time of Dictation originated self is set
                            //   - When the start time of Dictation originated another device is updated 
                            DssFormatHiddenWrapper.SetRecStartDateTime(recId,		// rec_id
                                                                       ref dssTime,
                                                                       false);      // disable_speech

                            // Close file handle
                            DssFormatHiddenWrapper.CloseFile(recId, false);
                        }

                        // Applies the lock state only after the start-time handle has been closed.
                        dssHeaderControl.AttributeFlag = newWorkItem.IsLocked ? DssAttributeFlag.Locked : DssAttributeFlag.Normal;

                        #endregion


                        // Sync the header to the instruction comment.
                        SyncHeaderToInstructionComment(newWorkItem);
                    }


                    // The manage file is opened by the destination's IDString, the same path used
                    // for the header.
                    DictationXML destManageFile = new DictationXML(destDictation.IDString);

                    destManageFile.Lock();
                    try
                    {

                    // Open the manage file.
                    if (destManageFile.LoadFromManageFile())
                    {
                        // These assignments cover the manage file's fields. XmlDoc,
                        // ReplyEncryption, EncryptedLocation and RebuildManagefile are copied to
                        // the item above but not to the manage file here.
                        destManageFile.Author = newWorkItem.Author;
                        destManageFile.AuthorID = newWorkItem.AuthorID;
                        destManageFile.BackupDate = newWorkItem.BackupDate;
                        destManageFile.CompletedDate = newWorkItem.CompletedDate;
                        destManageFile.DeletedDate = newWorkItem.DeletedDate;
                        destManageFile.CreatedDate = newWorkItem.CreatedDate;
                        destManageFile.DictationProcess = newWorkItem.DictationProcess;
                        destManageFile.DictationStatus = newWorkItem.DictationStatus;
                        destManageFile.DownloadDate = newWorkItem.DownloadDate;
                        destManageFile.EditHistory = newWorkItem.EditHistory;
                        destManageFile.ForwardDate = newWorkItem.ForwardDate;
                        destManageFile.IndexMark = newWorkItem.IndexMark;
                        destManageFile.IsLocked = newWorkItem.IsLocked;
                        destManageFile.JobNumber = newWorkItem.JobNumber;
                        destManageFile.LastSentInfo = newWorkItem.LastSentInfo;
                        destManageFile.LinkFilePath = newWorkItem.LinkFilePath;
                        destManageFile.VRWorkDoc = newWorkItem.VRWorkDoc;
                        destManageFile.Location = newWorkItem.Location;
                        destManageFile.Notes = newWorkItem.Notes;
                        destManageFile.ObjectWord = newWorkItem.ObjectWord;
                        destManageFile.OptionItemData = newWorkItem.OptionItemData;
                        destManageFile.OriginalLocation = newWorkItem.OriginalLocation;
                        destManageFile.PriorityLevel = newWorkItem.PriorityLevel;
                        destManageFile.PriorityStatus = newWorkItem.PriorityStatus;
                        destManageFile.ReceiveInfo = newWorkItem.ReceiveInfo;
                        destManageFile.SendReservationInfo = newWorkItem.SendReservationInfo;
                        destManageFile.TranscriptionCompletedDate = newWorkItem.TranscriptionCompletedDate;
                        destManageFile.Transcriptionist = newWorkItem.Transcriptionist;
                        destManageFile.TranscriptionStartedDate = newWorkItem.TranscriptionStartedDate;
                        destManageFile.TypistID = newWorkItem.TypistID;
                        destManageFile.VerbalComment = newWorkItem.VerbalComment;
                        destManageFile.VoiceRecognition = newWorkItem.VoiceRecognition;
                        destManageFile.RecognitionDone = newWorkItem.RecognitionDone;
                        destManageFile.WorkTypeID = newWorkItem.WorkTypeID;

                        // Save manage file
                        destManageFile.ValidateDictationXML("CopyDictationManagedInfo");
                        // Validation runs before the save, and the save passes newWorkItem, as
                        // ChangeDictationCompletedDate does.
                        destManageFile.Save(newWorkItem);
                    }

                    }
                    finally
                    {
                    destManageFile.Unlock();
                    }

                    // Runs after the manage file is unlocked, whether or not the manage file was
                    // loaded.
                    this.DeviceFlush(newWorkItem);

                    // Dispose is reached only when no exception has been thrown.
                    dssHeaderControl.Dispose();

                    // Source file will be removed in caller function.
                    resultCode = ResultCode.Success;
                }

            }
            catch (Exception e)
            {
                Logging.Error(CLASSNAME, "CopyDictationManagedInfo", string.Empty, e);
            }

            // Success only when a header control was obtained and every step after it completed;
            // otherwise SS_OPFILE_FAILED.
            return resultCode;
        }

        #endregion
    }
}

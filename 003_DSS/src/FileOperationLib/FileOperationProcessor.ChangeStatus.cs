/*
 * Checks, confirms and applies changes to a dictation's state, and writes header fields through a
 * DssHeaderControl. EditDictation runs the pre-edit checks (online folder, two validations, up to
 * two confirmation dialogs) and then hands off to the other EditDictation overload. The priority,
 * priority-level and process-status changers share one sequence. They take PCFolderRootSync and
 * then the folder's workItemSync, and suspend the folder watch while writing. After the locks are
 * released they publish the updated work item through Folder.ChangeItem and SyncNotify. The header
 * setters write fields one at a time, read LastError after each, stop writing fields at the first
 * failure, and unlock before or lock after those writes. UpdateLastInputOptionItem stores the last
 * value entered for a worktype's option item in the option manager's worktype configuration.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Runtime.Remoting;
using System.Text;
using System.Windows.Forms;

using DSS.DictationLib;
using DSS.DictationXMLLib;
using DSS.DssFormat;
using DSS.FileOperationLib.Log;
using DSS.FolderLib;
using DSS.GUIResourceLib;
using DSS.UtilityLib;

using OptionManagement;

namespace DSS.FileOperationLib
{
    internal partial class FileOperationProcessor
    {
        // EditDictation
        internal ResultCode EditDictation(DictationReference targetDictationRef, out CommandSpecification commandSpec, bool calledFromChangeStatus, bool calledFromEditJobData)
        {
            // When called from a status change, every check and dialog below is skipped and
            // control goes straight to the overload at the end, which then assigns commandSpec.
            if (!calledFromChangeStatus)
            {
                // commandSpec is an out parameter, so it must be assigned here, before any of the
                // early returns below.
                commandSpec = new CommandSpecification(true, AsyncCommand.Unknown);
                // IDString is used throughout this file both as the file path and as the key into
                // folder.WorkItems, with its directory naming the folder, so it must be present.
                if (targetDictationRef == null || targetDictationRef.IDString == null)
                {
                    Logging.Error(CLASSNAME, "EditDictation", ResultCode.INVALID_PARAMETER.ToString());
                    return ResultCode.INVALID_PARAMETER;
                }

                // An offline folder is reported to the user through NotifySyncCommandError, and
                // the method returns before any folder or item is touched.
                if (!FolderAccessChecker.GetInstance().IsOnline(targetDictationRef.FolderPath))
                {
                    NotifySyncCommandError(ResultCode.MAINCOMMAND_FAIL_IF_TARGETFOLDER_IS_OFFLINE, targetDictationRef);
                    return ResultCode.MAINCOMMAND_FAIL_IF_TARGETFOLDER_IS_OFFLINE;
                }

                FolderReference folderRef = null;
                this.CreateFolderReference(out folderRef, targetDictationRef.FolderPath);
                Folder folder = null;
                WorkItemProperties preWorkItemProperties = null;
                DictationReference preDictationRef = null;
                DictationReference dictationRef = targetDictationRef;
                // dictationRef is passed by ref so GetLatestDictation can replace it with current
                // data; the validations and dialogs below use it, while targetDictationRef is the
                // variable handed to the overload at the end.
                this.GetLatestDictation(ref dictationRef);
                // The two validations run in sequence: the instruction-comment check runs only if
                // the command/module check succeeds, so the first failure code is the one
                // reported.
                ResultCode validateResult = ValidateExecuteCommand.ValidateCommnad(dictationRef, folderRef, MainCommand.Edit, this.MyModuleType);
                if (validateResult == ResultCode.SUCCESS)
                {
                    validateResult = FileOperation.Instance.Processor.ValidateCommandFromInstructionComment(dictationRef, folderRef, MainCommand.Edit);
                }
                // On a validation failure, the folder's stored properties for the item are
                // re-published as an inner change and ChangedItemNotice is raised, and the failure
                // is shown to the user. The caller then receives
                // MAINCOMMAND_FAIL_WHEN_STATUS_IS_EDIT, while the dialog uses the specific
                // validateResult.
                if (validateResult != ResultCode.SUCCESS)
                {
                    folder = this.GetFolder(Path.GetDirectoryName(dictationRef.IDString));
                    folder.WorkItems.TryGetValue(dictationRef.IDString, out preWorkItemProperties);
                    preDictationRef = new DictationReference(preWorkItemProperties);
                    folder.ChangeItem(preDictationRef, Folder.EventType.Innner);
                    SyncNotify notify = new SyncNotify();
                    notify.ChangedItemNotice();

                    NotifySyncCommandError(validateResult, dictationRef);
                    return ResultCode.MAINCOMMAND_FAIL_WHEN_STATUS_IS_EDIT;
                }

                // The first dialog asks for confirmation when the validator flags the current
                // status; its text is a resource string formatted with the file name and current
                // status, followed by a second resource line.
                if (ValidateExecuteCommand.IsShowDialogOfUnacceptableStatus(dictationRef, folderRef, MainCommand.Edit, this.MyModuleType))
                {
                    string ResourceString = Glossary.GetString(3057);
                    string strMessage1 = string.Format(ResourceString, dictationRef.FileName, dictationRef.DictationStatus);
                    StringBuilder sb = new StringBuilder();
                    sb.Append(strMessage1);
                    sb.Append("\n");
                    sb.Append(Glossary.GetString(3058));
                    // Cancel re-publishes the stored item the same way as the validation failure
                    // path and returns CANCELED; OK falls through to the process/status change
                    // below.
                    if (System.Windows.Forms.MessageBox.Show(sb.ToString(), Glossary.GetString(2784), System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Exclamation) == DialogResult.Cancel)
                    {
                        folder = this.GetFolder(Path.GetDirectoryName(dictationRef.IDString));
                        folder.WorkItems.TryGetValue(dictationRef.IDString, out preWorkItemProperties);
                        preDictationRef = new DictationReference(preWorkItemProperties);
                        folder.ChangeItem(preDictationRef, Folder.EventType.Innner);
                        SyncNotify notify = new SyncNotify();
                        notify.ChangedItemNotice();
                        return ResultCode.CANCELED;
                    }
                    else
                    {
                        // On OK, the caller's reference is set to Edit/PreEdit in memory and the
                        // same pair is written through ChangeDictationProcessStatus. On success,
                        // that method also refreshes the folder item and raises ChangedItemNotice
                        // before the edit continues.
                        targetDictationRef.DictationProcess = DictationProcess.Edit;
                        targetDictationRef.DictationStatus = DictationStatus.PreEdit;
                        CommandSpecification changeProcessCommandSpec;
                        this.ChangeDictationProcessStatus(targetDictationRef, DictationProcess.Edit, DictationStatus.PreEdit, out changeProcessCommandSpec);
                    }
                }

                // The second dialog is independent of the first and can follow it; its text is
                // formatted with the file name and the dictation's typist ID. No returns CANCELED
                // without re-publishing the stored item.
                if (ValidateExecuteCommand.IsShowDialogOfOthersTranscription(dictationRef, folderRef, MainCommand.Edit, this.MyModuleType))
                {
                    string ResourceString = Glossary.GetString(3056);
                    string strMessage1 = string.Format(ResourceString, dictationRef.FileName, dictationRef.TypistID);
                    if (System.Windows.Forms.MessageBox.Show(strMessage1, Glossary.GetString(2784), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation) == DialogResult.No)
                    {
                        return ResultCode.CANCELED;
                    }
                }

            }
            // Both paths end here. The overload performs the edit and assigns commandSpec; its
            // argument order differs from this method's signature.
            return EditDictation(targetDictationRef, calledFromEditJobData, out commandSpec);
        }

        // SetHeaderInfoToHeaderControl
        internal DssHeaderResult SetHeaderInfoToHeaderControl(DssHeaderControl headerControl, ref DssHeaderInfo headerInfo, DictationReference dictation)
        {
            // The whole header is first written in one call. The two failure codes tested next
            // cause a retry through RecoveryHeaderIndexMark with the dictation's stored index
            // marks; with a null dictation, the first failure stays as the result.
            DssHeaderResult headerResult = headerControl.SetHeaderInfo(headerInfo);
            if (headerResult == DssHeaderResult.E_FAIL_BECAUSE_NOT_PROCESSING_WHAT_AOLUS2_END || headerResult == DssHeaderResult.E_FAIL_BECAUSE_INVALID_INDEXMARK)
            {
                if (dictation != null)
                {
                    // headerInfo is passed by ref, so the index marks that recovery writes back
                    // become visible to this method's caller.
                    headerResult = RecoveryHeaderIndexMark(headerControl, ref headerInfo, dictation.IndexMark);
                }
            }

            // These two codes lead to a field-by-field write instead: the result is reset to
            // SUCCESS and each main field is written only while every earlier write succeeded.
            // Example: if the AuthorID write leaves a non-SUCCESS LastError, ProcessWord and
            // StatusWord are skipped and that error is returned.
            if (headerResult == DssHeaderResult.E_FAIL_BECAUSE_FINISHED_WHAT_END || headerResult == DssHeaderResult.E_FAIL_BECAUSE_FINISHED_WHAT_AOLUS2_END)
            {
                headerResult = DssHeaderResult.SUCCESS;
                // Unlocking happens before the field writes. Only one of the unlock and lock steps
                // can run, since both depend on headerInfo.AttributeFlag.
                if (headerInfo.AttributeFlag == DssAttributeFlag.UNLOCKED)
                {
                    headerControl.AttributeFlag = DssAttributeFlag.UNLOCKED;
                    headerResult = headerControl.LastError;
                }
                if (headerResult == DssHeaderResult.SUCCESS)
                {
                    headerControl.PriorityLevel = headerInfo.PriorityLevel;
                    headerResult = headerControl.LastError;
                }
                if (headerResult == DssHeaderResult.SUCCESS)
                {
                    headerControl.AuthorID = headerInfo.AuthorID;
                    headerResult = headerControl.LastError;
                }
                if (headerResult == DssHeaderResult.SUCCESS)
                {
                    headerControl.ProcessWord = headerInfo.ProcessWord;
                    headerResult = headerControl.LastError;
                }
                if (headerResult == DssHeaderResult.SUCCESS)
                {
                    headerControl.StatusWord = headerInfo.StatusWord;
                    headerResult = headerControl.LastError;
                }
                // The lock step does not look at earlier results, so its LastError replaces any
                // earlier error code.
                if (headerInfo.AttributeFlag == DssAttributeFlag.LOCKED)
                {
                    headerControl.AttributeFlag = DssAttributeFlag.LOCKED;
                    headerResult = headerControl.LastError;
                }
            }
            return headerResult;
        }

        // SetUpdatedHeaderInfoToHeaderControl
        internal DssHeaderResult SetUpdatedHeaderInfoToHeaderControl(
            DssHeaderControl headerControl,
            DssHeaderInfo headerInfo,
            bool isLockInfoChanged,
            bool isPriorityLevelChanged,
            bool isAuthorIDChanged,
            bool isProcessStatusChanged)
        {
            // Each flag selects one field. A field is written only when its flag is set and every
            // earlier write succeeded, and each failure is logged with the field's name. Example:
            // with isAuthorIDChanged and isProcessStatusChanged set and the AuthorID write
            // failing, neither ProcessWord nor StatusWord is written and the AuthorID error is
            // returned.
            DssHeaderResult headerResult = DssHeaderResult.SUCCESS;

            if (headerControl == null)
            {
                headerResult = DssHeaderResult.E_INVALID_API_USE;
            }
            // Unlocking runs before any field write and locking runs after all of them. Which one
            // runs depends on headerInfo.AttributeFlag, and only when isLockInfoChanged is set.
            if (isLockInfoChanged && headerInfo.AttributeFlag == DssAttributeFlag.UNLOCKED)
            {
                headerControl.AttributeFlag = DssAttributeFlag.UNLOCKED;
                headerResult = headerControl.LastError;
                if (headerResult != DssHeaderResult.SUCCESS)
                {
                    Logging.Error(CLASSNAME, "SetUpdatedHeaderInfoToHeaderControl", string.Format("SetAttributeFlag_Failed({0})", headerResult.ToString()));
                }
            }

            if (isPriorityLevelChanged && headerResult == DssHeaderResult.SUCCESS)
            {
                headerControl.PriorityLevel = headerInfo.PriorityLevel;
                headerResult = headerControl.LastError;
                if (headerResult != DssHeaderResult.SUCCESS)
                {
                    Logging.Error(CLASSNAME, "SetUpdatedHeaderInfoToHeaderControl", string.Format("SetPriorityLevel_Failed({0})", headerResult.ToString()));
                }
            }
            if (isAuthorIDChanged && headerResult == DssHeaderResult.SUCCESS)
            {
                headerControl.AuthorID = headerInfo.AuthorID;
                headerResult = headerControl.LastError;
                if (headerResult != DssHeaderResult.SUCCESS)
                {
                    Logging.Error(CLASSNAME, "SetUpdatedHeaderInfoToHeaderControl", string.Format("SetAuthorID_Failed({0})", headerResult.ToString()));
                }
            }
            // isProcessStatusChanged drives both ProcessWord and StatusWord, in that order;
            // StatusWord is skipped if ProcessWord failed.
            if (isProcessStatusChanged && headerResult == DssHeaderResult.SUCCESS)
            {
                headerControl.ProcessWord = headerInfo.ProcessWord;
                headerResult = headerControl.LastError;
                if (headerResult != DssHeaderResult.SUCCESS)
                {
                    Logging.Error(CLASSNAME, "SetUpdatedHeaderInfoToHeaderControl", string.Format("SetProcessWord_Failed({0})", headerResult.ToString()));
                }
            }
            if (isProcessStatusChanged && headerResult == DssHeaderResult.SUCCESS)
            {
                headerControl.StatusWord = headerInfo.StatusWord;
                headerResult = headerControl.LastError;
                if (headerResult != DssHeaderResult.SUCCESS)
                {
                    Logging.Error(CLASSNAME, "SetUpdatedHeaderInfoToHeaderControl", string.Format("SetStatusWord_Failed({0})", headerResult.ToString()));
                }
            }
            // As in SetHeaderInfoToHeaderControl, the lock step ignores earlier results and its
            // LastError overwrites any earlier failure code.
            if (isLockInfoChanged && headerInfo.AttributeFlag == DssAttributeFlag.LOCKED)
            {
                headerControl.AttributeFlag = DssAttributeFlag.LOCKED;
                headerResult = headerControl.LastError;
                if (headerResult != DssHeaderResult.SUCCESS)
                {
                    Logging.Error(CLASSNAME, "SetUpdatedHeaderInfoToHeaderControl", string.Format("SetAttributeFlag_Failed({0})", headerResult.ToString()));
                }
            }

            return headerResult;
        }

        // SetUpdatedOptionalHeaderInfoToHeaderControl
        internal DssHeaderResult SetUpdatedOptionalHeaderInfoToHeaderControl(
            DssHeaderControl headerControl,
            DssOptionalInfo optionalheaderinfo,
            bool isPriorityStatusChanged,
            bool isWorkTypeChanged,
            bool isOptionItemChanged,
            bool isNotesChanged)
        {
            // The optional fields follow the same pattern, in order: PriorityStatus, WorkTypeID,
            // OptionItems, Notes. Every step also requires SUCCESS, so a null headerControl
            // returns E_INVALID_API_USE and nothing is written.
            DssHeaderResult headerResult = DssHeaderResult.SUCCESS;

            if (headerControl == null)
            {
                headerResult = DssHeaderResult.E_INVALID_API_USE;
            }

            if (isPriorityStatusChanged && headerResult == DssHeaderResult.SUCCESS)
            {
                headerControl.PriorityStatus = optionalheaderinfo.PriorityStatus;
                headerResult = headerControl.LastError;
                if (headerResult != DssHeaderResult.SUCCESS)
                {
                    Logging.Error(CLASSNAME, "SetUpdatedOptionalHeaderInfoToHeaderControl", string.Format("SetPriorityStatus_Failed({0})", headerResult.ToString()));
                }
            }
            if (isWorkTypeChanged && headerResult == DssHeaderResult.SUCCESS)
            {
                headerControl.WorkTypeID = optionalheaderinfo.WorkTypeID;
                headerResult = headerControl.LastError;
                if (headerResult != DssHeaderResult.SUCCESS)
                {
                    Logging.Error(CLASSNAME, "SetUpdatedOptionalHeaderInfoToHeaderControl", string.Format("SetWorkTypeID_Failed({0})", headerResult.ToString()));
                }
            }
            if (isOptionItemChanged && headerResult == DssHeaderResult.SUCCESS)
            {
                headerControl.OptionItems = optionalheaderinfo.OptionItems;
                headerResult = headerControl.LastError;
                if (headerResult != DssHeaderResult.SUCCESS)
                {
                    Logging.Error(CLASSNAME, "SetUpdatedOptionalHeaderInfoToHeaderControl", string.Format("SetOptionItem_Failed({0})", headerResult.ToString()));
                }
            }
            if (isNotesChanged && headerResult == DssHeaderResult.SUCCESS)
            {
                headerControl.Notes = optionalheaderinfo.Notes;
                headerResult = headerControl.LastError;
                if (headerResult != DssHeaderResult.SUCCESS)
                {
                    Logging.Error(CLASSNAME, "SetUpdatedOptionalHeaderInfoToHeaderControl", string.Format("SetNotes_Failed({0})", headerResult.ToString()));
                }
            }

            return headerResult;
        }

        // RecoveryHeaderIndexMark
        internal DssHeaderResult RecoveryHeaderIndexMark(
            DssHeaderControl headerControl,
            ref DssHeaderInfo headerInfo,
            List<int> indexMarks)
        {
            // Recovery writes the header with an empty index-mark array, then inserts each stored
            // mark through the control's IndexMarks collection. It then copies the control's
            // resulting list back into headerInfo, which the caller sees through ref.
            DssHeaderResult headerResult = DssHeaderResult.SUCCESS;
            if (headerControl == null)
            {
                return DssHeaderResult.E_INVALID_API_USE;
            }

            // With an empty list, the header is still rewritten with no marks and the loop below
            // does nothing.
            if (indexMarks != null)
            {
                headerInfo.IndexMarks = new int[] { };
                headerResult = headerControl.SetHeaderInfo(headerInfo);
                if (headerResult == DssHeaderResult.SUCCESS)
                {
                    // The marks are inserted only after the empty-mark write succeeded; on
                    // failure, headerInfo keeps the empty array and the failure is returned.
                    for (int i = 0; i < indexMarks.Count; i++)
                    {
                        headerControl.IndexMarks.Insert(indexMarks[i]);
                    }
                    // headerInfo takes the control's Items after the inserts, not the indexMarks
                    // argument.
                    headerInfo.IndexMarks = headerControl.IndexMarks.Items;
                }
            }
            else
            {
                // With no stored marks, only the empty-array write happens and headerInfo keeps
                // the empty array.
                headerInfo.IndexMarks = new int[] { };
                headerResult = headerControl.SetHeaderInfo(headerInfo);
            }

            return headerResult;
        }

        // UpdateLastInputOptionItem
        internal ResultCode UpdateLastInputOptionItem(string workTypeId, string optionItemLabel, string optionItemValue, bool newData, bool fromEditJobData)
        {
            // Returns OPTIONMGR_NOT_FOUND if there is no option manager or worktype configuration.
            // An empty worktype ID or label gives INVALID_PARAMETER, and an empty value is allowed
            // but a null one is not.
            if (this.MyOptionmanager == null)
            {
                return ResultCode.OPTIONMGR_NOT_FOUND;
            }

            if (string.IsNullOrEmpty(workTypeId) || string.IsNullOrEmpty(optionItemLabel) || optionItemValue == null)
            {
                return ResultCode.INVALID_PARAMETER;
            }

            // Worktype・Optionアイテム情報を取得する
            CfgWfWorktype cfgWfWorktype;
            ((IOptionManager)this.MyOptionmanager).GetCfgWfWorktype(out cfgWfWorktype);
            if (cfgWfWorktype == null || cfgWfWorktype.arrWorktypeIDList == null)
            {
                return ResultCode.OPTIONMGR_NOT_FOUND;
            }

            // The result starts as FAILED_WORKTYPE_ID_NOT_FOUND and becomes SUCCESS only when an
            // option item of a matching worktype has a matching label; the configuration is saved
            // only in that case.
            ResultCode resultCode = ResultCode.FAILED_WORKTYPE_ID_NOT_FOUND;
            // The worktype list is rebuilt into a new ArrayList that keeps every entry, matching
            // or not, in its original order, and it replaces the configuration's list before
            // saving.
            ArrayList worktypeIDList = new ArrayList();
            foreach (CfgWfWorktypeID worktypeID in cfgWfWorktype.arrWorktypeIDList)
            {
                // Worktype IDs match case-insensitively by comparing ToUpper forms. Entries with
                // an empty ID or a null option list are carried over unchanged.
                if (string.IsNullOrEmpty(worktypeID.strId) || worktypeID.arrOptionItemList == null || worktypeID.strId.ToUpper() != workTypeId.ToUpper())
                {
                    worktypeIDList.Add(worktypeID);
                    continue;
                }

                ArrayList optionItemList = new ArrayList();
                foreach (CfgWfOptionItem optionItem in worktypeID.arrOptionItemList)
                {
                    if (!string.IsNullOrEmpty(optionItem.strLabel) && optionItem.strLabel.ToUpper() == optionItemLabel.ToUpper())
                    {
                        // 新規指示時/指示編集時の場合
                        if (newData)
                        {
                            // 新規指示時かメインボタン操作時でLastがデフォルトと同じなら更新しない
                            string defaultValue = string.Empty;
                            // The comparison default depends on uiInitDisplay: 1 uses strDefault,
                            // 2 uses empty, 3 uses the stored last input, and any other value
                            // leaves it empty. Example: with uiInitDisplay 1 and strDefault "A",
                            // the value "a" matches after ToUpper and nothing is stored, while "b"
                            // stores "B".
                            switch (optionItem.uiInitDisplay)
                            {
                                case 1:
                                    defaultValue = optionItem.strDefault;
                                    break;
                                case 2:
                                    defaultValue = string.Empty;
                                    break;
                                case 3:
                                    defaultValue = optionItem.strValueInputLastTime;
                                    break;
                            }
                            // With uiInitDisplay 3, a value equal to the stored last input is not
                            // rewritten, since it is its own default.
                            if (optionItemValue.ToUpper() != defaultValue.ToUpper())
                            {
                                optionItem.strValueInputLastTime = optionItemValue.ToUpper();
                            }
                        }
                        else if (fromEditJobData)
                        {
                            // 指示編集時かつEditJobData操作時の場合
                            if ((optionItem.uiEnable != 0) && ((optionItem.uiInitDisplay != 2) || (optionItemValue != string.Empty)))
                            {
                                // The value is stored only for an enabled item (uiEnable nonzero),
                                // and for an item with uiInitDisplay 2 only when it is non-empty,
                                // so an empty entry never overwrites the last input of such an
                                // item.
                                optionItem.strValueInputLastTime = optionItemValue.ToUpper();
                            }
                        }
                        else
                        {
                            // In the remaining case the value is stored unconditionally; every
                            // stored last input is upper-cased.
                            optionItem.strValueInputLastTime = optionItemValue.ToUpper();
                        }

                        // A label match counts as success even when no value was stored. If
                        // several items share the label, each one goes through this branch.
                        resultCode = ResultCode.SUCCESS;
                    }
                    // Every option item is kept in the rebuilt list, whether or not it matched.
                    optionItemList.Add(optionItem);
                }
                worktypeID.arrOptionItemList = optionItemList;
                worktypeIDList.Add(worktypeID);
            }

            // 更新成功なら設定ファイルに保存する
            if (resultCode == ResultCode.SUCCESS)
            {
                // The configuration gets the rebuilt worktype list before saving, and a save
                // failure turns SUCCESS into FAILED_TO_UPDATE_LAST_INPUT_ITEM.
                cfgWfWorktype.arrWorktypeIDList = worktypeIDList;
                if (this.MyOptionmanager.SetCfgWfWorktype(cfgWfWorktype) != OptionManagement.Return.SUCCESS)
                {
                    resultCode = ResultCode.FAILED_TO_UPDATE_LAST_INPUT_ITEM;
                }
            }

            return resultCode;
        }

        // ChangeDictationPriorityLevel
        internal ResultCode ChangeDictationPriorityLevel(DictationReference targetDictationRef, int priorityLevel, out CommandSpecification commandSpec)
        {
            // Checks run in order: null reference, then a level between 0 and 15 inclusive (for
            // example -1 or 16 gives PARAMETER_OUT_OF_RANGE), then the reference's lock flag. Each
            // of them returns before any lock or file access.
            commandSpec = new CommandSpecification(true, AsyncCommand.Unknown);
            ResultCode resultCode = ResultCode.SUCCESS;

            if (targetDictationRef == null)
            {
                Logging.Error(CLASSNAME, "ChangeDictationPriorityLevel", ResultCode.INVALID_PARAMETER.ToString());
                return ResultCode.INVALID_PARAMETER;
            }

            if (priorityLevel < 0 || priorityLevel > 15)
            {
                Logging.Error(CLASSNAME, "ChangeDictationPriorityLevel", ResultCode.PARAMETER_OUT_OF_RANGE.ToString());
                return ResultCode.PARAMETER_OUT_OF_RANGE;
            }

            Logging.Info(CLASSNAME, "ChangeDictationPriorityLevel", Logging.Args(targetDictationRef.FilePath, priorityLevel));

            WorkItemProperties targetWorkItemProperties = null;
            Folder folder = null;
            if (targetDictationRef.IsLocked)
            {
                Logging.Warn(CLASSNAME, "ChangeDictationPriorityLevel", ResultCode.INVALID_LOCK_USER_VALUE.ToString());
                return ResultCode.INVALID_LOCK_USER_VALUE;
            }
            // PCFolderRootSync is taken before folder.workItemSync; the three change methods here
            // use the same order.
            lock (PCFolderRootSync)
            {
                folder = this.GetFolder(Path.GetDirectoryName(targetDictationRef.IDString));
                if (folder == null)
                {
                    Logging.Error(CLASSNAME, "ChangeDictationPriorityLevel", "Get source folder:" + Logging.Str(targetDictationRef.IDString));
                    resultCode = ResultCode.FAILED_TO_GET_FOLDER;
                }
                else
                {
                    lock (folder.workItemSync)
                    {
                        // A missing work item also reports FAILED_TO_GET_FOLDER, so the caller
                        // cannot tell it from a missing folder by the code.
                        folder.WorkItems.TryGetValue(targetDictationRef.IDString, out targetWorkItemProperties);
                        if (targetWorkItemProperties == null)
                        {
                            Logging.Error(CLASSNAME, "ChangeDictationPriorityLevel", "Get item:" + Logging.Str(targetDictationRef.IDString));
                            resultCode = ResultCode.FAILED_TO_GET_FOLDER;
                        }
                        else
                        {
                            // The folder watch is suspended during the header and XML writes. An
                            // exception is logged and not rethrown, so resultCode stays SUCCESS
                            // and the item is still published after the watch resumes.
                            folder.SuspendWatch();
                            try
                            {
                                // The header is changed only when the file has one, and the
                                // instruction comment is then synced from the reference; the
                                // control is disposed whether or not a header existed.
                                DssHeaderControl headerControl = DssHeaderControl.GetHeaderControl(targetDictationRef.IDString, false);
                                if (headerControl != null)
                                {
                                    if (headerControl.HasHeader)
                                    {
                                        headerControl.PriorityLevel = priorityLevel;
                                        SyncHeaderToInstructionComment(targetDictationRef);
                                    }
                                    headerControl.Dispose();
                                }

                                if (resultCode == ResultCode.SUCCESS)
                                {
                                    // The in-memory work item is updated first and then copied
                                    // into the managed XML, which is validated and saved only if
                                    // it loads.
                                    targetWorkItemProperties.PriorityLevel = priorityLevel;
                                    DictationXML dictationXML = new DictationXML(targetDictationRef.IDString);
                                    // The XML is locked around load and save. If Save throws,
                                    // it is still unlocked.
                                    dictationXML.Lock();
                                    try
                                    {
                                    if (dictationXML.LoadFromManageFile())
                                    {
                                        dictationXML.PriorityLevel = targetWorkItemProperties.PriorityLevel;
                                        dictationXML.ValidateDictationXML("ChangeDictationPriorityLevel");
                                        dictationXML.Save(targetWorkItemProperties);
                                    }
                                    }
                                    finally
                                    {
                                    dictationXML.Unlock();
                                    }
                                }
                                // DeviceFlush runs after the writes whether or not the XML loaded.
                                this.DeviceFlush(targetWorkItemProperties);
                            }
                            catch (Exception err)
                            {
                                Logging.Error(CLASSNAME, "ChangeDictationPriorityLevel", string.Empty, err);
                            }
                            folder.ResumeWatch();
                        }
                    }
                }
            }

            // Publishing happens after both locks are released: ChangeItem with the updated work
            // item, then ChangedItemNotice.
            if (resultCode == ResultCode.SUCCESS)
            {
                folder.ChangeItem(targetWorkItemProperties, Folder.EventType.Innner);
                SyncNotify notify = new SyncNotify();
                notify.ChangedItemNotice();
            }

            return resultCode;
        }

        // ChangeDictationPriority
        internal ResultCode ChangeDictationPriority(DictationReference targetDictationRef, DssPriorityStatus priority, out CommandSpecification commandSpec)
        {
            commandSpec = new CommandSpecification(true, AsyncCommand.Unknown);
            ResultCode resultCode = ResultCode.SUCCESS;

            if (targetDictationRef == null)
            {
                Logging.Error(CLASSNAME, "ChangeDictationPriority", ResultCode.INVALID_PARAMETER.ToString());
                return ResultCode.INVALID_PARAMETER;
            }

            // Only NORMAL and URGENT are accepted; any other DssPriorityStatus value returns
            // PARAMETER_OUT_OF_RANGE before any lock is taken.
            if (priority != DssPriorityStatus.NORMAL && priority != DssPriorityStatus.URGENT)
            {
                Logging.Error(CLASSNAME, "ChangeDictationPriority", ResultCode.PARAMETER_OUT_OF_RANGE.ToString());
                return ResultCode.PARAMETER_OUT_OF_RANGE;
            }

            Logging.Info(CLASSNAME, "ChangeDictationPriority", Logging.Args(targetDictationRef.FilePath, priority));

            WorkItemProperties targetWorkItemProperties = null;
            Folder folder = null;
            if (targetDictationRef.IsLocked)
            {
                Logging.Warn(CLASSNAME, "ChangeDictationPriority", ResultCode.INVALID_LOCK_USER_VALUE.ToString());
                return ResultCode.INVALID_LOCK_USER_VALUE;
            }
            // The locking order, watch suspension, header-then-XML write and post-lock publish
            // match ChangeDictationPriorityLevel, applied here to PriorityStatus.
            lock (PCFolderRootSync)
            {
                folder = this.GetFolder(Path.GetDirectoryName(targetDictationRef.IDString));
                if (folder == null)
                {
                    Logging.Error(CLASSNAME, "ChangeDictationPriority", "Get source folder:" + Logging.Str(targetDictationRef.IDString));
                    resultCode = ResultCode.FAILED_TO_GET_FOLDER;
                }
                else
                {
                    lock (folder.workItemSync)
                    {
                        folder.WorkItems.TryGetValue(targetDictationRef.IDString, out targetWorkItemProperties);
                        if (targetWorkItemProperties == null)
                        {
                            Logging.Error(CLASSNAME, "ChangeDictationPriority", "Get item:" + Logging.Str(targetDictationRef.IDString));
                            resultCode = ResultCode.FAILED_TO_GET_FOLDER;
                        }
                        else
                        {
                            folder.SuspendWatch();
                            try
                            {
                                // The header write and the instruction-comment sync happen only
                                // when the file has a header; the XML is updated either way.
                                DssHeaderControl headerControl = DssHeaderControl.GetHeaderControl(targetDictationRef.IDString, false);
                                if (headerControl != null)
                                {
                                    if (headerControl.HasHeader)
                                    {
                                        headerControl.PriorityStatus = priority;
                                        SyncHeaderToInstructionComment(targetDictationRef);
                                    }
                                    headerControl.Dispose();
                                }

                                if (resultCode == ResultCode.SUCCESS)
                                {
                                    targetWorkItemProperties.PriorityStatus = priority;
                                    DictationXML dictationXML = new DictationXML(targetDictationRef.IDString);
                                    dictationXML.Lock();
                                    try
                                    {
                                    if (dictationXML.LoadFromManageFile())
                                    {
                                        dictationXML.PriorityStatus = targetWorkItemProperties.PriorityStatus;
                                        dictationXML.ValidateDictationXML("ChangeDictationPriority");
                                        dictationXML.Save(targetWorkItemProperties);
                                    }
                                    }
                                    finally
                                    {
                                    dictationXML.Unlock();
                                    }
                                }
                                this.DeviceFlush(targetWorkItemProperties);
                            }
                            catch (Exception err)
                            {
                                Logging.Error(CLASSNAME, "ChangeDictationPriority", string.Empty, err);
                            }
                            // Unlike ChangeDictationProcessStatus, the resume is not in a finally,
                            // but every exception in the block above is caught first, so the watch
                            // is resumed.
                            folder.ResumeWatch();
                        }
                    }
                }
            }

            if (resultCode == ResultCode.SUCCESS)
            {
                folder.ChangeItem(targetWorkItemProperties, Folder.EventType.Innner);
                SyncNotify notify = new SyncNotify();
                notify.ChangedItemNotice();
            }

            return resultCode;
        }

        // ChangeDictationProcessStatus
        internal ResultCode ChangeDictationProcessStatus(
            DictationReference targetDictationRef,
            DictationProcess process,
            DictationStatus status,
            out CommandSpecification commandSpec)
        {
            commandSpec = new CommandSpecification(true, AsyncCommand.Unknown);
            ResultCode resultCode = ResultCode.SUCCESS;

            if (targetDictationRef == null)
            {
                Logging.Error(CLASSNAME, "ChangeDictationProcessStatus", ResultCode.INVALID_PARAMETER.ToString());
                return ResultCode.INVALID_PARAMETER;
            }

            // Only the listed process values are accepted, Unknown included; any other value
            // returns PARAMETER_OUT_OF_RANGE.
            if (process != DictationProcess.Close
                && process != DictationProcess.New
                && process != DictationProcess.Record
                && process != DictationProcess.Stop
                && process != DictationProcess.Edit
                && process != DictationProcess.Stop_SecM
                && process != DictationProcess.Close_SecM
                && process != DictationProcess.Finished
                && process != DictationProcess.Unknown)
            {
                Logging.Error(CLASSNAME, "ChangeDictationProcessStatus", ResultCode.PARAMETER_OUT_OF_RANGE.ToString());
                return ResultCode.PARAMETER_OUT_OF_RANGE;
            }

            // The same applies to status: Unknown is accepted and unlisted values are rejected
            // before the lock flag is checked.
            if (status != DictationStatus.PreEdit
                && status != DictationStatus.InUse
                && status != DictationStatus.Final
                && status != DictationStatus.Complete
                && status != DictationStatus.Stay
                && status != DictationStatus.WorkOnProcessing
                && status != DictationStatus.Unknown)
            {
                Logging.Error(CLASSNAME, "ChangeDictationProcessStatus", ResultCode.PARAMETER_OUT_OF_RANGE.ToString());
                return ResultCode.PARAMETER_OUT_OF_RANGE;
            }

            WorkItemProperties targetWorkItemProperties = null;
            Folder folder = null;
            // Here the lock flag is checked before the request is logged, so a locked reference
            // leaves only a warning in the log.
            if (targetDictationRef.IsLocked)
            {
                Logging.Warn(CLASSNAME, "ChangeDictationProcessStatus", ResultCode.INVALID_LOCK_USER_VALUE.ToString());
                return ResultCode.INVALID_LOCK_USER_VALUE;
            }

            Logging.Info(CLASSNAME, "ChangeDictationProcessStatus", Logging.Args(targetDictationRef.FilePath, process, status));
            lock (PCFolderRootSync)
            {
                folder = this.GetFolder(Path.GetDirectoryName(targetDictationRef.IDString));
                if (folder == null)
                {
                    Logging.Error(CLASSNAME, "ChangeDictationProcessStatus", "Get source folder:" + Logging.Str(targetDictationRef.IDString));
                    resultCode = ResultCode.FAILED_TO_GET_FOLDER;
                }
                else
                {
                    lock (folder.workItemSync)
                    {
                        // As in the priority methods, a missing folder and a missing work item
                        // both give FAILED_TO_GET_FOLDER.
                        folder.WorkItems.TryGetValue(targetDictationRef.IDString, out targetWorkItemProperties);
                        if (targetWorkItemProperties == null)
                        {
                            Logging.Error(CLASSNAME, "ChangeDictationProcessStatus", "Get item:" + Logging.Str(targetDictationRef.IDString));
                            resultCode = ResultCode.FAILED_TO_GET_FOLDER;
                        }
                        else
                        {
                            folder.SuspendWatch();
                            try
                            {
                            // The actual write is delegated to FileOperationUtilities. The voice
                            // folder item is refreshed only when that write succeeds. Unlike the
                            // priority methods, an exception is not caught here, but the watch is
                            // still resumed.
                            resultCode = FileOperationUtilities.ChangeDictationProcessStatus(targetWorkItemProperties, process, status, true, true);
                            if (resultCode == ResultCode.SUCCESS)
                            {
                                SetVoiceFolderItem(targetWorkItemProperties);
                            }
                            }
                            finally
                            {
                            folder.ResumeWatch();
                            }
                        }
                    }
                }
            }

            // On success, the updated work item is published after the locks are released, so the
            // caller's view reflects the new process and status.
            if (resultCode == ResultCode.SUCCESS)
            {
                folder.ChangeItem(targetWorkItemProperties, Folder.EventType.Innner);
                SyncNotify notify = new SyncNotify();
                notify.ChangedItemNotice();
            }

            return resultCode;
        }
    }
}

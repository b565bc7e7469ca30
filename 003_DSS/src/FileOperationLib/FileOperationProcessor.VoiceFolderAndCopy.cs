/*
 * Keeps the per-folder voice-folder records in step with audio work items, and copies or moves
 * work items between managed folders. The records sit in two separate stores per folder:
 * VoiceFolderXml for plain items and VoiceEFolderXml for encrypted ones. Most of that work runs
 * only when the processor reached through FileOperation.Instance is R4-compatible.
 * WriteVoiceFolderItem, CopyVoiceFolderItem and AdjustVoiceFolderItems write a voice file's record
 * together with its instruction comment's record, using the same status for both.
 * CopyToManageFolder copies or moves a file with FileCopyAutoConvert, updates both folders'
 * work-item lists under their workItemSync locks, writes the operation log, and then hands the new
 * item to CopyToManageFolder_FormatConvert when the destination has automatic conversion enabled.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

using DSS.DictationLib;
using DSS.PlayerLib;
using DSS.DictationXMLLib;
using DSS.FolderLib;
using DSS.FileOperationLib.Log;
using DSS.DssFormat;
using DSS.CommonGUILib;
using DSS.GUIResourceLib;
using OptionManagement;
using DSS.FolderXMLLib;

namespace DSS.FileOperationLib
{
    /// <summary>
    /// ファイル操作クラス(共通処理クラス)
    /// </summary>
    internal partial class FileOperationProcessor
    {
        #region ダイクテーションフロー用音声フォルダアイテム情報の書込み
        /// <summary>
        /// ダイクテーションフロー用音声フォルダアイテム情報の書込み
        /// </summary>
        /// <param name="workitem"></param>
        internal static ResultCode WriteVoiceFolderItem(WorkItemProperties workitem)
        {
            // No R4 or folder check is made here; SetVoiceFolderItem does that gating before
            // delegating.
            if (workitem == null)
            {
                return ResultCode.INVALID_PARAMETER;
            }

            // This stays INVALID_OPERATION when the item is not an audio target, or when SetItem
            // on the main record returns false.
            ResultCode result = ResultCode.INVALID_OPERATION;
            
            try
            {
                // Only the formats accepted by IsVoiceFolderTarget get a record; any other item
                // returns INVALID_OPERATION and nothing is written.
                if (IsVoiceFolderTarget(workitem))
                {
                    // The encryption flag picks the store. Encrypted items go to VoiceEFolderXml
                    // in the same folder, and all others go to VoiceFolderXml.
                    VoiceFolderXml voiceXml = (workitem.IsEncrypted) ? new VoiceEFolderXml(workitem.FolderPath) : new VoiceFolderXml(workitem.FolderPath);
                    VoiceFolderItem voiceItem = voiceXml.GetItem(workitem.FileName);
                    // An existing record keeps its GUID and ArchiveDate. Only a newly created
                    // record takes those two values from the work item.
                    if (voiceItem == null)
                    {
                        voiceItem = new VoiceFolderItem();
                        voiceItem.FolderPath = workitem.FolderPath;
                        voiceItem.FileName = workitem.FileName;
                        voiceItem.GUID = workitem.GUID;
                        voiceItem.ArchiveDate = workitem.TranscriptionCompletedDate;
                    }

                    // Status and LinkFilePath are overwritten on every call, for both new and
                    // existing records, so repeated calls keep them current.
                    ItemStatus targetStatus;
                    FileOperationUtilities.ConvertDictationProcessStatus(workitem.DictationProcess, 
                        workitem.DictationStatus, out targetStatus);
                    voiceItem.Status = targetStatus;
                    voiceItem.LinkFilePath = workitem.LinkFilePath;
                    // Only the main record's SetItem decides the result. The outcome of writing
                    // the instruction comment record below is ignored.
                    if (voiceXml.SetItem(voiceItem))
                    {
                        result = ResultCode.SUCCESS;
                    }

                    // 指示コメント
                    if (!string.IsNullOrEmpty(workitem.InstructionCommentName) && File.Exists(Path2.Combine(workitem.FolderPath, workitem.InstructionCommentName)))
                    {
                        // The comment record lives in the same store as its voice file. A new one
                        // gets a fresh GUID and no link path or archive date. Its status is always
                        // set to the voice file's status, even when the record already exists.
                        voiceItem = voiceXml.GetItem(workitem.InstructionCommentName);
                        if (voiceItem == null)
                        {
                            voiceItem = new VoiceFolderItem();
                            voiceItem.FolderPath = workitem.FolderPath;
                            voiceItem.FileName = workitem.InstructionCommentName;
                            voiceItem.GUID = Guid.NewGuid();
                        }
                        voiceItem.Status = targetStatus;
                        voiceXml.SetItem(voiceItem);
                    }
                }
            }
            catch (Exception e)
            {
                // The result becomes ABNORMAL_TERMINATED even if the main record was already saved
                // before the exception.
                Logging.Error(CLASSNAME, "WriteVoiceFolderItem", string.Empty, e);
                result = ResultCode.ABNORMAL_TERMINATED;
            }

            return result;
        }

        /// <summary>
        /// Returns SUCCESS without writing anything when there is no instance, no processor, or R4
        /// compatibility is off, so callers can invoke it unconditionally.
        /// </summary>
        internal static ResultCode SetVoiceFolderItem(WorkItemProperties workitem)
        {
            if (FileOperation.Instance == null || FileOperation.Instance.Processor == null || !FileOperation.Instance.Processor.IsR4Compatible)
            {
                return ResultCode.SUCCESS;
            }

            if (workitem == null)
            {
                return ResultCode.INVALID_PARAMETER;
            }

            Folder folder = FileOperation.Instance.Processor.GetFolder(workitem.FolderPath);
            // A folder that is not R4-compatible gives INVALID_OPERATION, which is distinct from
            // the SUCCESS returned when R4 support is off altogether.
            if (!FileOperation.Instance.Processor.IsR4CompatibleFolder(folder))
            {
                return ResultCode.INVALID_OPERATION;
            }

            return WriteVoiceFolderItem(workitem);
        }

        /// <summary>
        /// Returns null for every early exit and every failure, so a null result does not
        /// distinguish "no record" from "not applicable" or "error".
        /// </summary>
        private static VoiceFolderItem GetVoiceFolderItem(WorkItemProperties workitem)
        {
            VoiceFolderItem result = null;
            if (FileOperation.Instance == null || FileOperation.Instance.Processor == null 
                || !FileOperation.Instance.Processor.IsR4Compatible)
            {
                return null;
            }

            // The guard checks FilePath, but the lookup below uses FileName and FolderPath.
            if (workitem == null || string.IsNullOrEmpty(workitem.FilePath))
            {
                return result;
            }

            if (!IsVoiceFolderTarget(workitem))
            {
                return result;
            }

            Folder folder = FileOperation.Instance.Processor.GetFolder(workitem.FolderPath);
            if (!FileOperation.Instance.Processor.IsR4CompatibleFolder(folder))
            {
                return null;
            }

            try
            {
                // The lookup key passed to GetItem is the lower-cased file name.
                string fileName = workitem.FileName.ToLower();
                // This loop makes at most two passes and stops as soon as a record is found. The
                // first pass reads the store that matches IsEncrypted, and the second reads the
                // other store. For example, when IsEncrypted is false, pass 0 reads VoiceFolderXml
                // and pass 1 reads VoiceEFolderXml, so a record filed under the other encryption
                // state is still found.
                for (int i = 0; i < 2 && (result == null); i++)
                {
                    VoiceFolderXml voiceXml = null;
                    if (((i == 0) && workitem.IsEncrypted) || ((i == 1) && !workitem.IsEncrypted))
                    {
                        voiceXml = new VoiceEFolderXml(workitem.FolderPath);
                    }
                    else
                    {
                        voiceXml = new VoiceFolderXml(workitem.FolderPath);
                    }

                    result = voiceXml.GetItem(fileName);
                }
            }
            catch (Exception e)
            {
                // The exception is logged and swallowed, and whatever result held at that point
                // (normally null) is returned.
                Logging.Error(CLASSNAME, "GetVoiceFolderItem", string.Empty, e);
            }

            return result;
        }
        #endregion

        #region ダイクテーションフロー用音声フォルダアイテム情報の書込み
        /// <summary>
        /// ダイクテーションフロー用音声フォルダアイテム情報のコピー
        /// 移動の場合は、移動元のフォルダにはファイルが無くなるはずなので
        /// 移動元アイテムから移動先アイテムを新規に作る必要はない
        /// 移動元の音声フォルダアイテムを削除するだけ
        /// ファイル名の変更も同様
        /// </summary>
        internal ResultCode CopyVoiceFolderItem(WorkItemProperties srcItem, WorkItemProperties dstItem, bool copy)
        {
            // This uses the instance's own IsR4Compatible flag. Returning SUCCESS when it is off
            // lets callers invoke it unconditionally.
            if (!IsR4Compatible)
            {
                return ResultCode.SUCCESS;
            }

            // Either argument may be null. With no source, only the destination record is written.
            // With no destination, a move only deletes the source records. Only both null is
            // rejected.
            if (srcItem == null && dstItem == null)
            {
                return ResultCode.INVALID_PARAMETER;
            }

            ResultCode result = ResultCode.SUCCESS;
            try
            {
                // One variable is shared by both phases: it holds the source store first and is
                // then replaced by the destination store.
                VoiceFolderXml voiceXml = null;
                VoiceFolderItem srcVoiceItem = null;
                VoiceFolderItem srcExtVoiceItem = null;
                if (srcItem != null)
                {
                    Folder srcFolder = this.GetFolder(srcItem.FolderPath);
                    // A source folder is skipped when it is unknown, when its OfflinePath equals
                    // the item's folder (compared case-insensitively), or when it is not
                    // R4-compatible. In those cases srcVoiceItem stays null, so the destination
                    // ArchiveDate becomes DateTime.MinValue.
                    if (srcFolder != null && srcFolder.OfflinePath.ToLower() != srcItem.FolderPath.ToLower() 
                        && IsR4CompatibleFolder(srcFolder))
                    {
                        voiceXml = (srcItem.IsEncrypted) ? new VoiceEFolderXml(srcItem.FolderPath) : new VoiceFolderXml(srcItem.FolderPath);
                        // Source records are read before any deletion. This lets the destination
                        // inherit ArchiveDate and, on a move, the comment record's GUID, link and
                        // status.
                        srcVoiceItem = voiceXml.GetItem(srcItem.FileName);
                        if (!string.IsNullOrEmpty(srcItem.InstructionCommentName))
                        {
                            srcExtVoiceItem = voiceXml.GetItem(srcItem.InstructionCommentName);
                        }
                        // On a move (copy false), both source records are removed whether or not
                        // GetItem found them, because the file no longer exists in the source
                        // folder.
                        if (!copy)
                        {
                            voiceXml.DeleteItem(srcVoiceItem);
                            voiceXml.DeleteItem(srcExtVoiceItem);
                        }
                    }
                }

                if (dstItem != null)
                {
                    Folder dstFolder = this.GetFolder(dstItem.FolderPath);
                    // The destination is written under the same folder conditions as the source,
                    // plus the audio-format test from IsVoiceFolderTarget.
                    if (dstFolder != null && dstFolder.OfflinePath.ToLower() != dstItem.FolderPath.ToLower() && IsR4CompatibleFolder(dstFolder)
                        && IsVoiceFolderTarget(dstItem))
                    {
                        // Because the parameter is out, ConvertDictationProcessStatus must assign
                        // it, so the Downloaded initializer is always replaced.
                        ItemStatus targetStatus = ItemStatus.Downloaded;
                        FileOperationUtilities.ConvertDictationProcessStatus(dstItem.DictationProcess, dstItem.DictationStatus, out targetStatus);

                        voiceXml = (dstItem.IsEncrypted) ? new VoiceEFolderXml(dstItem.FolderPath) : new VoiceFolderXml(dstItem.FolderPath);
                        VoiceFolderItem dstVoiceItem = voiceXml.GetItem(dstItem.FileName);
                        // An existing destination record keeps its FolderPath and LinkFilePath.
                        // Only a new record copies LinkFilePath from dstItem. GUID, ArchiveDate
                        // and Status are set in both cases.
                        if (dstVoiceItem != null)
                        {
                            dstVoiceItem.FileName = dstItem.FileName;
                        }
                        else
                        {
                            dstVoiceItem = new VoiceFolderItem();
                            dstVoiceItem.FolderPath = dstItem.FolderPath;
                            dstVoiceItem.FileName = dstItem.FileName;
                            dstVoiceItem.LinkFilePath = dstItem.LinkFilePath;
                        }
                        dstVoiceItem.GUID = dstItem.GUID;
                        // The archive date is taken from the source record, or is
                        // DateTime.MinValue when none was read. This also overwrites the date on
                        // an existing destination record.
                        dstVoiceItem.ArchiveDate = (srcVoiceItem != null) ? srcVoiceItem.ArchiveDate : DateTime.MinValue;
                        dstVoiceItem.Status = targetStatus;
                        voiceXml.SetItem(dstVoiceItem);

                        // Unlike WriteVoiceFolderItem, the comment file's existence is not checked
                        // here; a non-empty name is enough to write a record.
                        if (!string.IsNullOrEmpty(dstItem.InstructionCommentName))
                        {
                            dstVoiceItem = voiceXml.GetItem(dstItem.InstructionCommentName);
                            // Only a newly created comment record gets the voice file's status. On
                            // a copy, an existing comment record keeps its own GUID and status.
                            if (dstVoiceItem == null)
                            {
                                dstVoiceItem = new VoiceFolderItem();
                                dstVoiceItem.GUID = Guid.NewGuid();
                                dstVoiceItem.Status = targetStatus;
                            }
                            // On a move, the source comment record's GUID, link and status
                            // override whatever the destination record held, so the comment keeps
                            // its identity across the move.
                            if (srcExtVoiceItem != null && !copy)
                            {
                                dstVoiceItem.GUID = srcExtVoiceItem.GUID;
                                dstVoiceItem.LinkFilePath = srcExtVoiceItem.LinkFilePath;
                                dstVoiceItem.Status = srcExtVoiceItem.Status;
                            }
                            // The path and name are always reset to the destination, whether the
                            // record was found, created or filled from the source.
                            dstVoiceItem.FolderPath = dstItem.FolderPath;
                            dstVoiceItem.FileName = dstItem.InstructionCommentName;
                            voiceXml.SetItem(dstVoiceItem);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logging.Error(CLASSNAME, "CopyVoiceFolderItem", string.Empty, e);
                // Source deletions made before the exception are not undone.
                result = ResultCode.ABNORMAL_TERMINATED;
            }

            return result;
        }
        #endregion

        #region ダイクテーションフロー用音声フォルダパスの更新
        /// <summary>
        /// ダイクテーションフロー用音声フォルダパスの更新
        /// </summary>
        /// <param name="folder"></param>
        internal ResultCode UpdateVoiceFolderPath(Folder folder)
        {
            // This checks the instance's own flag, while the folder check below goes through
            // FileOperation.Instance.Processor.
            if (!IsR4Compatible)
            {
                return ResultCode.SUCCESS;
            }

            if (folder == null)
            {
                return ResultCode.INVALID_PARAMETER;
            }

            if (!FileOperation.Instance.Processor.IsR4CompatibleFolder(folder))
            {
                return ResultCode.INVALID_OPERATION;
            }

            // This value is always replaced: by SUCCESS after both updates, or by
            // ABNORMAL_TERMINATED on an exception.
            ResultCode result = ResultCode.INVALID_OPERATION;

            try
            {
                // Both stores for the folder's TargetPath are rewritten, the plain one first. An
                // exception in the first update means the encrypted store is not updated.
                VoiceFolderXml voiceXml = new VoiceFolderXml(folder.TargetPath);

                voiceXml.UpdateFilePath();

                voiceXml = new VoiceEFolderXml(folder.TargetPath);

                voiceXml.UpdateFilePath();

                result = ResultCode.SUCCESS;
            }
            catch (Exception e)
            {
                Logging.Error(CLASSNAME, "UpdateVoiceFolderPath", string.Empty, e);
                result = ResultCode.ABNORMAL_TERMINATED;
            }

            return result;
        }
        #endregion

        #region ダイクテーションフロー用音声フォルダアイテム情報の整合性調整
        /// <summary>
        /// ダイクテーションフロー用音声フォルダアイテム情報の整合性調整
        /// </summary>
        /// <param name="folder"></param>
        internal static ResultCode AdjustVoiceFolderItems(Folder folder)
        {
            // Reconciles both stores of a folder with the files actually on disk and with the
            // folder's work items. Like SetVoiceFolderItem, it returns SUCCESS when R4 support is
            // off.
            if (FileOperation.Instance == null || FileOperation.Instance.Processor == null || !FileOperation.Instance.Processor.IsR4Compatible)
            {
                return ResultCode.SUCCESS;
            }

            if (folder == null)
            {
                return ResultCode.INVALID_PARAMETER;
            }

            if (!FileOperation.Instance.Processor.IsR4CompatibleFolder(folder))
            {
                return ResultCode.INVALID_OPERATION;
            }

            ResultCode result = ResultCode.SUCCESS;

            try
            {
                // The work items are snapshotted under workItemSync so the shared dictionary is
                // not enumerated while other code changes it. The rest runs outside the lock on
                // this copy.
                List<WorkItemProperties> workItems = new List<WorkItemProperties>();

                lock (folder.workItemSync)
                {
                    if (folder.WorkItems != null)
                    {
                        foreach (KeyValuePair<string, WorkItemProperties> item in folder.WorkItems)
                        {
                            // Only items whose FolderPath equals the folder's TargetPath (compared
                            // case-insensitively) are kept. Items filed under another path take no
                            // part.
                            if (folder.TargetPath.ToLower() == item.Value.FolderPath.ToLower() )
                            {
                                workItems.Add(item.Value);
                            }
                        }
                    }
                }

                List<string> files = new List<string>();
                // Directory.GetFiles without a search option lists only the top directory. The
                // names are lower-cased so that every later comparison ignores case.
                foreach (string fileName in Directory.GetFiles(folder.TargetPath))
                {
                    files.Add(Path.GetFileName(fileName).ToLower());
                }

                // Pass 0 reconciles the plain store and pass 1 the encrypted store. Each pass only
                // considers work items whose IsEncrypted matches.
                for (int i = 0; i < 2; i++)
                {
                    bool isEncripted = (i == 1);
                    bool changed = false;
                    VoiceFolderXml voiceXml = (isEncripted) ? new VoiceEFolderXml(folder.TargetPath) : new VoiceFolderXml(folder.TargetPath);
                    List<VoiceFolderItem> voiceItems = new List<VoiceFolderItem>(voiceXml.Items);
                    // Records whose files are gone from the directory are dropped. The loop runs
                    // backwards so that RemoveAt does not shift entries still to be visited.
                    for (int j = voiceItems.Count - 1; j >= 0; j--)
                    {
                        if (!files.Contains(voiceItems[j].FileName.ToLower()))
                        {
                            voiceItems.RemoveAt(j);
                            changed = true;
                        }
                    }

                    // Records are keyed by lower-cased name. If two records differ only in case,
                    // Add throws, and the catch ends the whole adjustment with
                    // ABNORMAL_TERMINATED.
                    Dictionary<string, VoiceFolderItem> dicVoiceItems = new Dictionary<string, VoiceFolderItem>();
                    for (int j = 0; j < voiceItems.Count; j++)
                    {
                        dicVoiceItems.Add(voiceItems[j].FileName.ToLower(), voiceItems[j]);
                    }
                    // The list is emptied here and rebuilt from the dictionary only when something
                    // changed.
                    voiceItems.Clear();

                    for (int j = 0; j < workItems.Count; j++)
                    {
                        WorkItemProperties workItem = workItems[j];
                        string fileName = workItem.FileName.ToLower();
                        if ((workItem.IsEncrypted == isEncripted) && IsVoiceFolderTarget(workItem))
                        {
                            VoiceFolderItem voiceItem = null;
                            if (dicVoiceItems.ContainsKey(fileName))
                            {
                                voiceItem = dicVoiceItems[fileName];
                            }

                            ItemStatus targetStatus = ItemStatus.Downloaded;

                            // Only missing records are created from the work item. Existing
                            // records are left as they are, so their status and link are not
                            // refreshed here.
                            if (voiceItem == null) {
                                voiceItem = new VoiceFolderItem();
                                voiceItem.FolderPath = workItem.FolderPath;
                                voiceItem.FileName = workItem.FileName;
                                voiceItem.GUID = workItem.GUID;
                                voiceItem.ArchiveDate = workItem.TranscriptionCompletedDate;
                                voiceItem.LinkFilePath = workItem.LinkFilePath;

                                FileOperationUtilities.ConvertDictationProcessStatus(workItem.DictationProcess,
                                    workItem.DictationStatus, out targetStatus);
                                voiceItem.Status = targetStatus;
                                
                                dicVoiceItems.Add(fileName, voiceItem);
                                changed = true;
                            }

                            // The comment record created below takes the voice file's status as
                            // stored in the record, whether that record was just created or
                            // already existed.
                            targetStatus = voiceItem.Status;

                            // 指示コメント
                            if (!string.IsNullOrEmpty(workItem.InstructionCommentName) && files.Contains(workItem.InstructionCommentName.ToLower()))
                            {
                                // The lookup is made against the store as loaded, not against the
                                // dictionary. If two work items name the same new comment file,
                                // the second Add throws.
                                voiceItem = voiceXml.GetItem(workItem.InstructionCommentName);
                                if (voiceItem == null)
                                {
                                    voiceItem = new VoiceFolderItem();
                                    voiceItem.FolderPath = workItem.FolderPath;
                                    voiceItem.FileName = workItem.InstructionCommentName;
                                    voiceItem.GUID = Guid.NewGuid();
                                    voiceItem.Status = targetStatus;
                                
                                    dicVoiceItems.Add(voiceItem.FileName.ToLower(), voiceItem);
                                    changed = true;
                                }
                            }
                        }
                    }
                    // When no record survives, the store is deleted. Otherwise it is rewritten
                    // only if a record was dropped or added. For example, one voice file that is
                    // still present with an existing record leaves changed false, and nothing is
                    // written.
                    if (dicVoiceItems.Count == 0)
                    {
                        voiceXml.Delete();
                    }
                    else if (changed)
                    {
                        voiceItems = new List<VoiceFolderItem>();
                        foreach (KeyValuePair<string, VoiceFolderItem> voiceItem in dicVoiceItems)
                        {
                            voiceItems.Add(voiceItem.Value);
                        }
                        voiceXml.SetItems(voiceItems.ToArray());
                    }
                }
            }
            catch (Exception e)
            {
                Logging.Error(CLASSNAME, "WriteVoiceFolderItem", string.Empty, e);
                result = ResultCode.ABNORMAL_TERMINATED;
            }

            return result;
        }

        /// <summary>
        /// Returns true for WAVE, DS2, PROTECTED_WAVE, PROTECTED_DS2 and MP3. UNKNOWN counts only
        /// when the item is encrypted, and every other format and a null item return false. For
        /// example, UNKNOWN with IsEncrypted false gives false.
        /// </summary>
        internal static bool IsVoiceFolderTarget(WorkItemProperties workItem)
        {
            if (workItem == null)
            {
                return false;
            }

            bool isTarget = false;

            if (workItem.FileFormat == DssFileFormat.WAVE || workItem.FileFormat == DssFileFormat.DS2
                || workItem.FileFormat == DssFileFormat.PROTECTED_WAVE || workItem.FileFormat == DssFileFormat.PROTECTED_DS2
                || workItem.FileFormat == DssFileFormat.MP3)
            {
                isTarget = true;
            }
            else if (workItem.FileFormat == DssFileFormat.UNKNOWN)
            {
                if (workItem.IsEncrypted)
                {
                    isTarget = true;
                }
            }

            return isTarget;
        }
        #endregion

        #region 指示コメントファイルからコマンドの妥当性を判定
        /// <summary>
        /// Checks whether a command may run, using the data of the item's instruction comment file
        /// instead of the voice file. Without R4, an item, or a comment name, it returns SUCCESS.
        /// </summary>
        internal ResultCode ValidateCommandFromInstructionComment(WorkItemProperties workItem,
            FolderReference targetFolder, MainCommand command)
        {
            if (!IsR4Compatible || workItem == null || string.IsNullOrEmpty(workItem.InstructionCommentName))
            {
                return ResultCode.SUCCESS;
            }

            ResultCode result = ResultCode.SUCCESS;

            try
            {
                // If the comment file is missing, no validation happens and SUCCESS is returned.
                string voiceFilePath = Path2.Combine(workItem.FolderPath, workItem.InstructionCommentName);

                if (File.Exists(voiceFilePath))
                {
                    // The work item is copied and the copy's FileName is switched to the comment
                    // file, so the merge below reads the comment's data.
                    WorkItemProperties item = new WorkItemProperties(workItem);
                    item.FileName = workItem.InstructionCommentName;
                    // The source of the data is chosen by the voice file's format: a DSS header
                    // for WAVE and DS2, and the voice-folder record for the other audio targets.
                    if (workItem.FileFormat == DssFileFormat.WAVE || workItem.FileFormat == DssFileFormat.DS2)
                    {
                        if (!MargeDssHeaderToDictation(item, false))
                        {
                            item = null;
                        }
                    }
                    else if (IsVoiceFolderTarget(workItem))
                    {
                        if (!MargeVoiceFolderToDictation(item, false))
                        {
                            item = null;
                        }
                    }
                    else
                    {
                        item = null;
                    }

                    // When the merge fails, or the format is not a target, item is null and the
                    // command is treated as valid.
                    if (item != null)
                    {
                        result = ValidateExecuteCommand.ValidateCommnad(
                            item, targetFolder, command, MyModuleType);
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged only, so the method returns SUCCESS after an error.
                Logging.Error(CLASSNAME, "ValidateCommandFromInstructionComment", string.Empty, e);
            }

            return result;
        }
        #endregion

        #region 管理フォルダ間コピー
        /// <summary>
        /// IntFolder(管理フォルダ)間でコピー(ＤＳＳ拡張フォーマットからＷＡＶファイルへの変換付き)
        /// </summary>
        /// <param name="destFolder"></param>
        /// <param name="workItem"></param>
        /// <param name="copy"></param>
        /// <returns></returns>
        internal ResultCode CopyToManageFolder(FolderLib.Folder destFolder, DictationLib.WorkItemProperties workItem, bool copy, 
            bool autoRename, out DictationLib.WorkItemProperties newItem, bool isEndTranscription)
        {
            Logging.Debug(CLASSNAME, "CopyToManageFolder", Logging.Args(destFolder, workItem, copy));

            newItem = null;

            // A destination without a WorkItems collection is rejected along with null arguments,
            // because newItem is added to that collection later.
            if (destFolder == null || destFolder.WorkItems == null || workItem == null)
            {
                Logging.Error(CLASSNAME, "CopyToManageFolder", ResultCode.INVALID_PARAMETER.ToString());
                return ResultCode.INVALID_PARAMETER;
            }

            ResultCode result = ResultCode.SUCCESS;

            try
            {
                // The source folder is found from the file path and may be null. In that case only
                // the destination watch is suspended and no source list entry is removed.
                Folder sourceFolder = FileOperation.Instance.Processor.GetFolderAutoJudge(null, workItem.FilePath);

                // 自動変換時に暗号化が必要か
                FolderReference destFolderRef = null;
                // The destination's folder reference carries the auto-conversion settings that are
                // checked after the copy.
                CreateFolderReference(out destFolderRef, destFolder);

                FileCopyAutoConvert proc = new FileCopyAutoConvert(destFolderRef, workItem);
                proc.displayEncryptDialog += new FileCopyAutoConvert.DisplayEnprypDialogEventHandler(FileCopyAutoConvert_DisplayEncryptDialog);
                // This first step copies without converting the format. Any conversion is done
                // afterwards by CopyToManageFolder_FormatConvert.
                proc.ConvertFormat = OptionManagement.AudioFormat.None;
                // The handler subscribed just above shows a password dialog whenever proc raises
                // that event.
                proc.CheckEncryptPassword();

                proc.AutoRename = autoRename;
                // OutputPath is read again after every change to AutoRename, because the target
                // name depends on that setting.
                string targetFilePath = proc.OutputPath;
                bool cancelButton = true;
                // On a name clash, a uiResolveFilename of 1 in the workflow configuration
                // overrides the caller's autoRename. The overridden value is also what gets passed
                // to the format conversion.
                if (File.Exists(targetFilePath))
                {
                    OptionManagement.CfgWfGeneral cfgWfGeneral = null;
                    ((OptionManagement.IOptionManager)MyOptionmanager).GetCfgWfGeneral(out cfgWfGeneral);
                    if (cfgWfGeneral != null)
                    {
                        autoRename = (cfgWfGeneral.uiResolveFilename == 1) ? true : false;
                    }
                    if (autoRename)
                    {
                        proc.AutoRename = true;
                    }
                    else
                    {
                        // In the prompt, RENAME renames, REPLACE overwrites, and any other choice
                        // skips the copy.
                        PromptFileRenameOverwite prompt = new PromptFileRenameOverwite(Path.GetFileName(targetFilePath));
                        prompt.ShowDialog();
                        if (prompt.SelectedAction == PromptFileRenameOverwite.SelectAction.RENAME)
                        {
                            proc.AutoRename = true;
                        }
                        else if (prompt.SelectedAction == PromptFileRenameOverwite.SelectAction.REPLACE)
                        {
                            proc.AutoRename = false;
                        }
                        else
                        {
                            cancelButton = false;
                        }
                    }

                    targetFilePath = proc.OutputPath;
                }

                // When the copy is skipped, the method returns SUCCESS and newItem stays null.
                if (cancelButton)
                {
                    // Watching is suspended on both folders so the tool's own file changes do not
                    // raise external-change events. Both are resumed after Execute, even when an
                    // exception is thrown in between.
                    destFolder.SuspendWatch();
                    if (sourceFolder != null)
                    {
                        sourceFolder.SuspendWatch();
                    }

                    try
                    {
                    WorkItemProperties deleteEncItem = null;
                    // The copy flag selects between copy and move. Any item returned in
                    // deleteEncItem is removed from the destination list before newItem is added.
                    result = proc.Execute(copy, out newItem, out deleteEncItem, isEndTranscription);
                    if (result == ResultCode.SUCCESS) //return "success"
                    {
                        if (copy) // the case of "copy"
                        {
                            FileOperation.Instance.Processor.OperationLog.ItemCreated(newItem, destFolder);
                        }
                        else // the case of "move"
                        {
                            FileOperation.Instance.Processor.OperationLog.ItemMoved(workItem, sourceFolder, destFolder);
                        }
                        
                        // Both list changes are made under one lock so other code never sees the
                        // replaced entry and the new one at the same time. EventType.Innner tags
                        // the changes as made by this code.
                        lock (destFolder.workItemSync)
                        {
                            if (deleteEncItem != null) {
                                destFolder.DeleteItem(deleteEncItem, Folder.EventType.Innner);
                            }
                            destFolder.AddItem(newItem, Folder.EventType.Innner);
                        }

                        // 移動だったら、移動もとのファイルを削除
                        if (sourceFolder != null && !copy)
                        {
                            lock (sourceFolder.workItemSync)
                            {
                                sourceFolder.DeleteItem(workItem, Folder.EventType.Innner);
                            }
                        }

                        // 自動暗号化時は、自動暗号化操作ログを記録する
                        if (newItem.IsEncrypted)
                        {
                            FileCopyAutoConvert.EncryptType encryptType;
                            string encryptFormat;
                            if (proc.IsEncrypted(out encryptType, out encryptFormat))
                            {
                                WorkItemProperties encWorkItem = new WorkItemProperties(WorkItemKind.Dictation);
                                encWorkItem.FileName = proc.EncryptedFileName;
                                FileOperation.Instance.Processor.OperationLog.ItemEncrypted(encWorkItem);
                                if (encryptType == FileCopyAutoConvert.EncryptType.Manual)
                                {
                                    FileOperation.Instance.Processor.OperationLog.ManualEncrypted(newItem.FileName, encryptFormat);
                                }
                            }
                        }

                        // After a move, link files that pointed at the old file are updated to the
                        // new path. The linkFileTarget output is not used.
                        if (!copy)
                        {
                            // recover the link file target file
                            bool linkFileTarget;
                            FileOperation.Instance.Processor.UpdateLinkedItemTargetFile(
                                workItem, newItem.FilePath, out linkFileTarget);
                        }

                        // 自動変換対応
                        if (destFolderRef.AutoConversion != null && destFolderRef.AutoConversion.Enabled
                            && destFolderRef.AutoConversion.Format != OptionManagement.AudioFormat.None)
                        {
                            WorkItemProperties convertedItem = null;
                            CopyToManageFolder_FormatConvert(
                                destFolder, newItem, proc.EncryptPassword, autoRename, out convertedItem);
                        }
                    }

                    }
                    finally
                    {
                    destFolder.ResumeWatch();
                    if (sourceFolder != null)
                    {
                        sourceFolder.ResumeWatch();
                    }
                    }

                    // This is logged outside the finally block, after both watches have been
                    // resumed.
                    Logging.FailedError(result, CLASSNAME, "CopyToManageFolder", result.ToString());
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged and reported to the caller as an abnormal termination.
                Logging.Error(CLASSNAME, "CopyToManageFolder", string.Empty, e);
                result = ResultCode.ABNORMAL_TERMINATED;
            }

            return result;
        }

        /// <summary>
        /// ファイルコピー時の自動変換処理
        /// </summary>
        /// <param name="destFolder">ファイルのコピー先IntFolder</param>
        /// <param name="workItem">コピーされたファイルの情報</param>
        protected ResultCode CopyToManageFolder_FormatConvert(
            FolderLib.Folder destFolder, DictationLib.WorkItemProperties workItem, string password, bool autoRename, out DictationLib.WorkItemProperties newItem)
        {
            // Converts an item already in destFolder to the destination's auto-conversion format,
            // adds the converted file to the folder, and may delete the original.
            newItem = null;
            if (destFolder == null || workItem == null)
            {
                return ResultCode.INVALID_PARAMETER;
            }

            ResultCode result = ResultCode.ABNORMAL_TERMINATED; 

            // 自動変換時に暗号化が必要か

            DSS.FolderLib.FolderReference destFolderRef = null;
            this.CreateFolderReference(out destFolderRef, destFolder);
            // INVALID_OPERATION means no conversion is configured for the destination.
            if (destFolderRef == null
                || destFolderRef.AutoConversion == null || !destFolderRef.AutoConversion.Enabled
                || destFolderRef.AutoConversion.Format == AudioFormat.None)
            {
                return ResultCode.INVALID_OPERATION;
            }

            // The item's format and quality are packed into an AUDIOFORMAT so they can be compared
            // with the configured target id. A match returns CONVERSION_UNNECESSARY before any
            // file is touched.
            PlayerLib.AUDIOFORMAT audioFormat = new PlayerLib.AUDIOFORMAT(
                (byte)workItem.FileFormat, (byte)workItem.QualityDetail.Quality,
                0, (ushort)workItem.QualityDetail.Channels, (uint)workItem.QualityDetail.SamplesPerSec,
                (uint)workItem.QualityDetail.BitsPerSec, (ushort)workItem.QualityDetail.BitsPerSample);
            if (PlayerLib.AudioFormatTable.FormatToId(audioFormat) == destFolderRef.AutoConversion.Format)
            {
                return ResultCode.CONVERSION_UNNECESSARY;
            }

            // The catch only logs. The value returned after an exception is whatever result held
            // at that point: ABNORMAL_TERMINATED before Execute, and Execute's result after it.
            try
            {
                // 暗号付？
                if (workItem.IsEncrypted)
                {
                    // パスワード入力要求
                    if (string.IsNullOrEmpty(password))
                    {
                        // When no password was passed in, the processor's default decrypt password
                        // is tried first.
                        FileOperation.Instance.Processor.GetDefaultDecryptPassword(workItem, out password);
                    }

                    bool decryptCancel = false;
                    // The user is asked for a password until DecryptTest returns NONE, with no
                    // limit on attempts. Each wrong entry shows a warning, and Cancel returns
                    // USER_CANCELLED.
                    DssHeaderResult decryptResult = DssCryptMulti.DecryptTest(
                        workItem.FilePath, password, false);
                    while (decryptResult != DssHeaderResult.NONE)
                    {
                        DecryptDialog decryptDialog = new DecryptDialog();
                        decryptDialog.FileName = workItem.FileName;
                        if (decryptDialog.ShowDialog() == DialogResult.Cancel)
                        {
                            decryptCancel = true;
                            break;
                        }

                        password = decryptDialog.inputPassword;
                        decryptResult = DssCryptMulti.DecryptTest(
                            workItem.FilePath, password, false);
                        if (decryptResult != DssHeaderResult.NONE)
                        {
                            MessageBox.Show(
                                string.Format(Glossary.GetString(2944), (object)workItem.FileName),
                                Glossary.GetStringReplace(1071),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                        }
                    }

                    if (decryptCancel)
                    {
                        return ResultCode.USER_CANCELLED; 
                    }
                }


                FileCopyAutoConvert proc = new FileCopyAutoConvert(destFolderRef, workItem);
                proc.AutoRename = autoRename;
                // The same password is used to decrypt the source and to encrypt the converted
                // output. Unencrypted items get empty strings for both.
                proc.DecryptPassword = workItem.IsEncrypted ? password : string.Empty;
                proc.EncryptPassword = workItem.IsEncrypted ? password : string.Empty;
                string targetFilePath = proc.OutputPath;
                bool cancelButton = true;
                if (File.Exists(targetFilePath))
                {
                    DialogResult dr = MessageBox.Show(
                        string.Format(Glossary.GetString(1333), Path.GetFileName(targetFilePath)), // is already exist("{0} is already exist.\nIs it replace?")
                        Glossary.GetString(2934), // File movement / Copy
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question);
                    // Yes keeps the current AutoRename setting, which means overwriting unless it
                    // was already true. No switches to renaming and recomputes the target path.
                    if (dr == DialogResult.No)
                    {
                        proc.AutoRename = true;
                        targetFilePath = proc.OutputPath;
                    }
                    else if (dr == DialogResult.Cancel)
                    {
                        cancelButton = false;
                    }
                }

                if (cancelButton)
                {
                    WorkItemProperties deleteEncItem = null;
                    // Execute is always called in copy mode here. Removal of the original is
                    // handled separately below, according to OriginalDeletion.
                    result = proc.Execute(true, out newItem, out deleteEncItem);
                    if (result == ResultCode.SUCCESS) //return "success"
                    {
                        // The converted file's dictation process and status are aligned with the
                        // original's, so the conversion does not move the item to a different
                        // workflow step.
                        DictationXML dicXml = new DictationXML(newItem.FilePath, newItem.ObjectKind);

                        // The dictation XML stays locked while it is loaded and saved, and is
                        // unlocked even if an exception occurs in between.
                        dicXml.Lock();
                        try
                        {

                        if (dicXml.LoadFromManageFile())
                        {
                            // 自動変換後データのディクテーションフローを元データに合わせる
                            newItem.DictationProcess = workItem.DictationProcess;
                            newItem.DictationStatus = workItem.DictationStatus;
                            dicXml.DictationProcess = newItem.DictationProcess;
                            dicXml.DictationStatus = newItem.DictationStatus;

                            dicXml.ValidateDictationXML("CopyToManageFolder_FormatConvert");
                            dicXml.Save(newItem);
                        }

                        }
                        finally
                        {
                        dicXml.Unlock();
                        }
                        // The conversion is logged even when LoadFromManageFile returned false and
                        // the XML was not updated.
                        FileOperation.Instance.Processor.OperationLog.ItemConverted(workItem, newItem.FileName);
                        
                        lock (destFolder.workItemSync)
                        {
                            if (deleteEncItem != null) {
                                destFolder.DeleteItem(deleteEncItem, Folder.EventType.Innner);
                            }
                            destFolder.AddItem(newItem, Folder.EventType.Innner);
                        }

                        // The original is removed from the destination list and the log only if
                        // its file set was actually deleted.
                        if (destFolderRef.AutoConversion.OriginalDeletion)
                        {
                            if (FileOperationUtilities.DeleteItemFileSet(workItem) == ResultCode.SUCCESS)
                            {
                                FileOperation.Instance.Processor.OperationLog.ItemDeleted(workItem);

                                lock (destFolder.workItemSync)
                                {
                                    destFolder.DeleteItem(workItem, Folder.EventType.Innner);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Declining the overwrite prompt counts as success with no converted item.
                    result = ResultCode.SUCCESS;
                }
            }
            catch (Exception e)
            {
                Logging.Error(CLASSNAME, "CopyToManageFolder_FormatConvert", string.Empty, e);
            }

            return result;
        }

        /// <summary>
        /// プロテクト暗号化パスワードダイアログ表示(起動設定で暗号化無効時があるので別クラスで実装)
        /// </summary>
        /// <param name="passward">output</param>
        /// <param name="encryptFormat">outupt</param>
        /// <param name="name">ファイル名</param>
        /// <param name="fileFormat">ファイルフォーマット</param>
        /// <returns></returns>
        private bool FileCopyAutoConvert_DisplayEncryptDialog(out string passward, out OptionManagement.EncryptionFormatType encryptFormat, string name, DssFileFormat fileFormat)
        {
            // These defaults are what the caller receives when the dialog is not confirmed: an
            // empty password, High format, and false.
            passward = String.Empty;
            encryptFormat = OptionManagement.EncryptionFormatType.High;
            bool ret = false;

            EncryptionPasswordDialog dialog = null;
            // SP files use the EncryptionProPasswordDialog variant. All other formats use the
            // common dialog.
            if (fileFormat == DssFileFormat.SP)
            {
                dialog = new EncryptionProPasswordDialog();
            }
            else
            {
                dialog = new CommonGUILib.EncryptionPasswordDialog();
            }
            dialog.FileName = name;

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                ret = true;
                passward = dialog.Password;
                encryptFormat = (OptionManagement.EncryptionFormatType)dialog.EncryptionFormat;
            }
            return ret;
        }
        #endregion ファイル関連
    }
}
#pragma warning restore 1591

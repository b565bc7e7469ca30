/*
 * Renames and relocates managed dictation folders while keeping the directories on disk, the
 * folder option settings, the in-memory Folder objects with their work items, and the
 * transcription tray views in step. RenameFolder moves a subfolder's directory and its offline
 * copy and then rebuilds its Folder object. For the other accepted folder types it changes only
 * the stored option name. ChangeFolderPath picks between the option-driven and the property-driven
 * path change. The WithProgress variants count the files to move, ask before overwriting, and run
 * a ChangeFolderPathCommand behind a modal progress dialog; with nothing to move they call the
 * synchronous methods directly. ChangeFolderPathForOption does the actual switch while holding
 * PCFolderRootSync, and notifications are sent only after that lock is released.
 */
using System;
using System.IO;
using System.Threading;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using DSS.GUIResourceLib;
using DSS.FolderLib;
using OptionManagement;
using DSS.DictationLib;
using DSS.DictationXMLLib;
using DSS.UtilityLib;
using DSS.PlayerLib;
using DSS.FileOperationLib.Log;
using DSS.FileOperationLib.FolderAttributes;
using Path = System.IO.Path;
using DSS.CommonGUILib;


namespace DSS.FileOperationLib
{
    /// <summary>
    /// Provides an interface of disc operation.
    /// </summary>
    partial class FileOperationProcessor
    {
        /// <summary>
        /// Renames the folder to the trimmed targetFolderRef.TargetName.NameIs. afterOptionSetting
        /// tells it to find the option entry by the reference's path rather than its IDString, and
        /// to write option values only when it has to revert them. Every failure after validation
        /// still reaches the notification block at the end.
        /// </summary>
        internal ResultCode RenameFolder(FolderReference targetFolderRef, bool afterOptionSetting, out CommandSpecification commandSpec)
        {
            // Assigned before any return so that every exit path, including the early ones, hands
            // back this default synchronous specification.
            commandSpec = new CommandSpecification(true, AsyncCommand.Unknown);
            // A null name would make the Trim call below throw, so it is rejected here as
            // INVALID_ARGUMENT.
            if (targetFolderRef == null
                || targetFolderRef.TargetName == null
                || targetFolderRef.TargetName.NameIs == null)
            {
                Logging.Error(CLASSNAME, "RenameFolder", ((ResultCode)(ResultCode.INVALID_ARGUMENT)).ToString());
                return ResultCode.INVALID_ARGUMENT;
            }
            // A lock on either the folder or its name blocks the rename; this return is not
            // logged.
            if (targetFolderRef.Locked || targetFolderRef.TargetName.Locked)
            {
                return ResultCode.FOLDER_ITEM_LOCKED;
            }
            StringBuilder tmpStringBuilder = null;

            // Only download tray folders, custom folders and subfolders can be renamed; every
            // other folder type is rejected as INVALID_PARAMETER.
            if (!FileOperationUtilities.IsDownloadTraysFolder(targetFolderRef.FolderType)
                && targetFolderRef.FolderType != FolderType.CustomFolder
                && targetFolderRef.FolderType != FolderType.SubFolder)
            {
                Logging.Error(CLASSNAME, "RenameFolder", ResultCode.INVALID_PARAMETER.ToString());
                return ResultCode.INVALID_PARAMETER;
            }
            // A subfolder under a network root is refused while the network status restoration
            // command is running, so the directory is never moved during that operation.
            if (targetFolderRef.FolderType == FolderType.SubFolder
                && Folder.IsNetworkFolder(targetFolderRef.TargetPath.PathIs)
                && IsWorking(AsyncCommand.RestorationNetwokStatus))
            {
                Logging.Error(CLASSNAME, "RenameFolder", "error: Uploding");
                return ResultCode.FOLDER_UPLOADING;
            }

            Logging.Info(CLASSNAME, "RenameFolder", Logging.Args(Logging.Str(targetFolderRef.TargetName.NameIs)));
            string beforePath = string.Empty;
            string afterPath = string.Empty;
            bool bRenameSubFolder = false;
            bool bRenameTerget=false;

            FolderManageInfo targetFolderOptionInfo = null;
            // Custom folders and subfolders are looked up by key, which is the new path after
            // option setting or the IDString otherwise. Other types, such as the download trays,
            // have one option entry per FolderType.
            if (targetFolderRef.FolderType == FolderType.CustomFolder || targetFolderRef.FolderType == FolderType.SubFolder)
            {
                string tmpFolderKey = afterOptionSetting ? targetFolderRef.TargetPath.PathIs : targetFolderRef.IDString;
                targetFolderOptionInfo = folderDesignFacade.GetFolder(tmpFolderKey);
            }
            else
            {
                targetFolderOptionInfo = folderDesignFacade.GetFolder(targetFolderRef.FolderType);
            }
            // A folder with no option entry cannot be renamed; this returns before any
            // notification is sent.
            if (targetFolderOptionInfo == null)
            {
                Logging.Error(CLASSNAME, "RenameFolder", "Get folder:" + Logging.Str(targetFolderRef.IDString));
                return ResultCode.FOLDER_NOT_OPEN;
            }

            //↑オプションと比較
            if (NameAndPathCheck.IsExistsOnlyOneself(targetFolderRef.TargetName.NameIs, targetFolderOptionInfo.FolderName, false))
            {
                // The requested name already matches the stored option name, so the method returns
                // at once and sends no notifications.
                return ResultCode.SUCCESS;
            }

            // backupFolderRef is a copy that carries the old option name. Any failure sends this
            // copy to the UI so that the tree shows the name the folder still has. On success it
            // is replaced by a fresh reference.
            FolderReference backupFolderRef = new FolderReference(targetFolderRef);
            Name tmpName = new Name();
            tmpName.Enabled = backupFolderRef.TargetName.Enabled;
            tmpName.Locked = backupFolderRef.TargetName.Locked;
            tmpName.NameIs = targetFolderOptionInfo.FolderName;
            backupFolderRef.TargetName = tmpName;

            // Tray items under the old path go into transcList and those under the new path into
            // transcList2. Both stay empty when the method breaks out before collecting them, so
            // the final notifications do nothing.
            List<DictationReference> transcList = new List<DictationReference>();
            List<DictationReference> transcList2 = new List<DictationReference>();

            ResultCode retCode = ResultCode.SUCCESS;
            // Only spaces are trimmed, and the caller's reference is changed in place before
            // validation.
            targetFolderRef.TargetName.NameIs = targetFolderRef.TargetName.NameIs.Trim(' ');

            Folder srcFolder = null;
            // The do/while(false) block lets each failure break straight to the shared
            // notification code at the end of the method.
            do
            {
                if (!IsValidFolderName(targetFolderRef.TargetName.NameIs))
                {
                    retCode = ResultCode.INVALID_PARAMETER;
                    break;
                }

                // The source Folder is found by IDString, which is the path it holds now.
                srcFolder = GetFolder(targetFolderRef.IDString);
                if (srcFolder == null)
                {
                    Logging.Error(CLASSNAME, "RenameFolder", "Get source folder:" + Logging.Str(targetFolderRef.TargetPath));
                    retCode = ResultCode.INVALID_PARAMETER;
                    break;
                }
                //Close the dictation file which is open by player with same folder.
                Player.CloseDictationWithAllPlayer(srcFolder.TargetPath);
                // Everything that touches the PC folder tree runs under PCFolderRootSync,
                // including the option updates and the swap of Folder objects.
                lock (PCFolderRootSync)
                {
                    if (targetFolderRef.FolderType == FolderType.SubFolder)
                    {
                        // Keeps the parent directory with its trailing separator and appends the
                        // new name. For example, "C:\Dss\Work" renamed to "Done" gives
                        // "C:\Dss\Done".
                        tmpStringBuilder = new StringBuilder(srcFolder.TargetPath.Substring(0, srcFolder.TargetPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1));
                        tmpStringBuilder.Append(targetFolderRef.TargetName.NameIs);
                        afterPath = tmpStringBuilder.ToString();
                        beforePath = srcFolder.TargetPath;
                        //大文字小文字だけの違いは許可する
                        if (afterPath == beforePath)
                        {
                            // An identical path keeps SUCCESS and still goes through the move
                            // below. Because the lowercase forms match, it takes the two-step
                            // route through a random name.
                            retCode = ResultCode.SUCCESS;
                        }
                        else if (afterPath.ToLower() != beforePath.ToLower())
                        {
                            // Name clashes are checked only when the paths differ by more than
                            // letter case. Either a managed subfolder or an existing path on disk
                            // at afterPath fails the rename, and both set the same code.
                            if (NameAndPathCheck.IsExsitsSubFolder(afterPath, GetFolders(), myOptionmanager))
                            {
                                Logging.Error(CLASSNAME, "RenameFolder", ((ResultCode)(ResultCode.FOLDER_SAME_FOLDER_EXIST)).ToString());
                                retCode = ResultCode.FOLDER_SAME_NAME_EXIST;
                            }

                            if (!NameAndPathCheck.IsPathNotExist(afterPath))
                            {
                                Logging.Error(CLASSNAME, "RenameFolder", ((ResultCode)(ResultCode.FOLDER_SAME_FOLDER_EXIST)).ToString());
                                retCode = ResultCode.FOLDER_SAME_NAME_EXIST;
                            }
                        }

                        // Runs even after a clash has been found. An offline source overrides any
                        // earlier code with FOLDER_DESTINATION_NOT_READY.
                        if (!Folder.IsOnline(beforePath, true))
                        {
                            retCode = ResultCode.FOLDER_DESTINATION_NOT_READY;
                        }

                        //オプション設定後の場合はリネーム失敗時に Folder/@名前 だけ元に戻す
                        if (retCode != ResultCode.SUCCESS)
                        {
                            // When called after the options were edited, the option entry already
                            // holds the new name and path. It is set back to the old name read at
                            // the start and to the original path, so the options do not describe a
                            // folder that was never renamed.
                            if (afterOptionSetting)
                            {
                                using (OptionUsing optionUse = new OptionUsing())
                                {
                                    if (targetFolderOptionInfo.Folder != null)
                                    {
                                        targetFolderOptionInfo.Folder.strName = backupFolderRef.TargetName.NameIs;
                                        targetFolderOptionInfo.Folder.strPath = PathToOption(backupFolderRef.TargetPath.PathIs);
                                        folderDesignFacade.SetFolder(targetFolderOptionInfo.Folder);
                                    }
                                }
                            }
                            // Breaking here skips the move, so backupFolderRef still carries the
                            // old name when it is sent to the UI.
                            break;
                        }

                        DirectoryInfo srcFolderDir = null;
                        try
                        {
                            // If the DirectoryInfo cannot be created for the current path, the
                            // result is FOLDER_NOT_OPEN; nothing has been moved or suspended yet.
                            srcFolderDir = new DirectoryInfo(srcFolder.TargetPath);
                        }
                        catch (Exception exp)
                        {
                            Logging.Error(CLASSNAME, "RenameFolder", string.Empty, exp);
                            retCode = ResultCode.FOLDER_NOT_OPEN;
                            break;
                        }
                        try
                        {
                            // Watching is suspended on the folder and its subfolders during the
                            // move. Each catch below resumes it; on success the old Folder is
                            // terminated and replaced instead.
                            srcFolder.SuspendWatch();
                            SubFoldersFolderWatch(srcFolder.TargetPath, true);
                            if (afterPath.ToLower() == beforePath.ToLower())
                            {
                                // A rename that changes only letter case goes through a random
                                // sibling name first. DirectoryInfo.MoveTo compares paths without
                                // regard to case, so "Work" to "work" in one step would fail as
                                // the same path.
                                srcFolderDir.MoveTo(Path.Combine(Path.GetDirectoryName(afterPath), Path.GetRandomFileName()));
                                srcFolderDir.MoveTo(afterPath);
                            }
                            else
                            {
                                srcFolderDir.MoveTo(afterPath);
                            }
                        }
                        catch (PathTooLongException exp)
                        {
                            Logging.Error(CLASSNAME, "RenameFolder", string.Empty, exp);
                            srcFolder.ResumeWatch();
                            SubFoldersFolderWatch(srcFolder.TargetPath, false);
                            retCode = ResultCode.FOLDER_PATH_IS_TOO_LONG;
                            break;
                        }
                        catch (Exception exp)
                        {
                            Logging.Error(CLASSNAME, "RenameFolder", string.Empty, exp);
                            srcFolder.ResumeWatch();
                            SubFoldersFolderWatch(srcFolder.TargetPath, false);
                            retCode = ResultCode.FOLDER_NOT_OPEN;
                            break;
                        }
                        
                        // The offline copy, if it exists, is renamed the same way. A failure here
                        // is only logged and does not change retCode, so the rename still
                        // succeeds.
                        if (!string.IsNullOrEmpty(srcFolder.OfflinePath) && Directory.Exists(srcFolder.OfflinePath))
                        {
                            try
                            {
                                DirectoryInfo srcOfflineFolderDir = new DirectoryInfo(srcFolder.OfflinePath);
                                // The new offline path is the offline parent directory plus the
                                // new name, independent of afterPath.
                                string offlinePathNew = Path2.Combine(Path.GetDirectoryName(srcFolder.OfflinePath), targetFolderRef.TargetName.NameIs);

                                if (afterPath.ToLower() == beforePath.ToLower())
                                {
                                    srcOfflineFolderDir.MoveTo(Path.Combine(Path.GetDirectoryName(offlinePathNew), Path.GetRandomFileName()));
                                    srcOfflineFolderDir.MoveTo(offlinePathNew);
                                }
                                else
                                {
                                    srcOfflineFolderDir.MoveTo(offlinePathNew);
                                }
                            }
                            catch (Exception exp)
                            {
                                Logging.Error(CLASSNAME, "RenameFolder", "Move Offline Folder", exp);
                            }
                        }

                        // The old Folder is terminated before its replacement is built. Tray items
                        // are then collected under the old path so that they can be removed from
                        // the tray afterwards.
                        srcFolder.Terminate();
                        //Get Dictation Object from transcription tray when the transcription tray is enable.
                        GetDictationOfTranscriptionTray(srcFolder.TargetPath, out transcList);

                        #region Update Existing Reference
                        Folder newFolder = null;
                        // Builds a new Folder for afterPath that takes the old one's type, parent
                        // and extensions. afterPath is then re-read from it so that every later
                        // update uses exactly the path the new object holds.
                        MakePCFolderObject(afterPath, srcFolder.TargetType, srcFolder.MyFolderType, srcFolder.ParentFolder, srcFolder.Extentions, true, out newFolder);
                        //tranverse workitemproperties as drag & drop (copy/cut) of pc root folder
                        lock (srcFolder.workItemSync)
                        {
                            afterPath = newFolder.TargetPath;
                            // Work items are moved over one by one. Each item's FolderPath is
                            // rewritten and saved into its dictation XML management file, and the
                            // item is stored again under its GetHashKey value.
                            if (srcFolder.WorkItems != null)
                            {
                                newFolder.WorkItems = new Dictionary<string, WorkItemProperties>();
                                foreach (KeyValuePair<string, WorkItemProperties> wpPair in srcFolder.WorkItems)
                                {
                                    wpPair.Value.FolderPath = afterPath;

                                    //Update FolderPath of dictationXML
                                    DictationXML tmpDxml = new DictationXML(wpPair.Value.FilePath);
                                    // The lock on the management file is released in the finally
                                    // block even if loading or saving throws. If
                                    // LoadFromManageFile returns false, the XML is left unchanged
                                    // but the item is still moved.
                                    tmpDxml.Lock();
                                    try
                                    {
                                    if (tmpDxml.LoadFromManageFile())
                                    {
                                        tmpDxml.FolderPath = wpPair.Value.FolderPath;
                                        tmpDxml.ValidateDictationXML("RenameFolder");
                                        tmpDxml.Save(wpPair.Value);
                                    }
                                    }
                                    finally
                                    {
                                    tmpDxml.Unlock();
                                    }
                                    // Re-keys the item after its FolderPath changed, so the new
                                    // dictionary holds each item under the key it now computes.
                                    newFolder.WorkItems[wpPair.Value.GetHashKey()] = wpPair.Value;
                                }
                            }
                            // The old Folder is unregistered before the new one is registered
                            // under its new path, and the voice folder path is then set from the
                            // new object.
                            RemoveManagedFolder(srcFolder);
                            srcFolder = newFolder;
                            SetManagedFolder(srcFolder);
                            UpdateVoiceFolderPath(srcFolder);

                            //Rename folder on Directory Service tree.
                            backupFolderRef.TargetName.NameIs = Path.GetFileName(afterPath);
                            // The backup reference now describes the renamed folder.
                            // UpdateIDString recomputes its ID from the new path before the
                            // options are changed.
                            backupFolderRef.TargetPath.PathIs = afterPath;//with OfflinePath
                            backupFolderRef.UpdateIDString();

                            // オプションの情報を修正

                            using (OptionUsing optionUse = new OptionUsing())
                            {
                                // Moves the option entry for this folder to the new path inside
                                // the OptionUsing scope.
                                folderDesignFacade.ChangeFolderPath(targetFolderOptionInfo.FolderType, backupFolderRef.TargetPath.PathIs, false, true);

                                // 関連バックアップのパスを更新
                                bool updateFolderBackupInfo = false;
                                // Linked backup items and original-location records that point
                                // into beforePath are moved to afterPath. If either call reports a
                                // change, bRenameTerget is set so that an item change notice is
                                // sent as well.
                                UpdateLinkedItemTargetPath(beforePath, afterPath, true, out updateFolderBackupInfo);

                                // オリジナル位置のパスを更新
                                bool updateOriginalLocation = false;                                
                                UpdateOriginalLocation(beforePath, afterPath, true, out updateOriginalLocation);

                                if (updateFolderBackupInfo || updateOriginalLocation)
                                {
                                    bRenameTerget = true;
                                }                                                                

                                // Updates the stored paths of subfolders under the renamed folder.
                                // bRenameSubFolder receives the result but nothing later reads it.
                                UpdateSubFoldersTargetPath(beforePath, afterPath, out bRenameSubFolder);
                            }

                            // Replaces backupFolderRef with a reference built from the new Folder,
                            // and that reference is what the UI receives.
                            GetPCFolderReference(out backupFolderRef, srcFolder, true);

                            // Tray items under the new path are collected for re-adding only when
                            // the base folder's option entry has uiEnabled set to a non-zero
                            // value.
                            FolderManageInfo folderInfo = folderDesignFacade.GetBaseFolder(srcFolder.TargetPath, true);
                            if (folderInfo != null && folderInfo.Folder != null && folderInfo.Folder.uiEnabled != 0u)
                            {
                                GetDictationOfTranscriptionTray(srcFolder.TargetPath, out transcList2);
                            }
                        }
                        #endregion
                    }
                    else
                    {
                        // Custom folder names must be unique among the management folders.
                        // Download tray folders skip this check.
                        if (targetFolderRef.FolderType == FolderType.CustomFolder
                            && ExistsFolderNameInManagementFolder(targetFolderRef.TargetName.NameIs))
                        {
                            Logging.Error(CLASSNAME, "RenameFolder", ResultCode.FOLDER_SAME_NAME_EXIST.ToString());
                            retCode = ResultCode.FOLDER_SAME_NAME_EXIST;
                            break;
                        }
                        // Folders other than subfolders are not moved on disk; only their option
                        // name changes. After option setting the name is already stored, so
                        // nothing is written.
                        using (OptionUsing optionUse = new OptionUsing())
                        {
                            backupFolderRef.TargetName.NameIs = targetFolderRef.TargetName.NameIs;
                            if (!afterOptionSetting)
                            {
                                targetFolderOptionInfo.Folder.strName = targetFolderRef.TargetName.NameIs;
                                folderDesignFacade.SetFolder(targetFolderOptionInfo.Folder);
                            }
                        }

                        //Rename folder on Directory Service tree.
                        //オリジナル位置のフォルダ名を更新
                        if (targetFolderRef.TargetName != null)
                        {
                            // Updates the folder name recorded in original-location entries, and
                            // bRenameTerget receives whether anything changed.
                            UpdateOriginalLocationFolderName(srcFolder.TargetPath, targetFolderRef.TargetName.NameIs, out bRenameTerget);
                        }

                        // Rebuilds the reference from the folder type so that the notification
                        // reflects the stored option name.
                        GetPCFolderReference(out backupFolderRef, targetFolderOptionInfo.FolderType, false);
                    }

                }
            } while (false);

            // The folder change notice is sent on success and on failure alike, so the tree shows
            // the name the folder actually has.
            List<FolderReference> folderRefList = new List<FolderReference>();
            folderRefList.Add(backupFolderRef);

            SyncNotify sync = new SyncNotify();
            sync.ChangedFolderNotice(folderRefList);
            if (bRenameTerget)
            {
                sync.ChangedItemNotice();
            }
            // Old tray entries are deleted before new ones are added. Empty lists leave the tray
            // unchanged.
            NotifyTranscriptionTray(transcList, NotifyType.Delete);
            NotifyTranscriptionTray(transcList2, NotifyType.Add);
            return retCode;
        }

        /// <summary>
        /// ファイル名の検査
        /// (=属性の Name.NameIs)
        /// </summary>
        /// <param name="filename">検査対象</param>
        /// <returns>検査結果</returns>
        private bool IsValidFileName(string filename)
        {
            return NameAndPathCheck.IsValidName(filename, true, true);
        }

        /// <summary>
        /// Uses the same check as IsValidFileName except that the second argument is false.
        /// </summary>
        private bool IsValidFolderName(string foldername)
        {
            return NameAndPathCheck.IsValidName(foldername, false, true);
        }

        /// <summary>
        /// Changes folder path.
        /// </summary>
        /// <param name="targetFolderRef">Represents target folder. The parameter must hold property to file operation.</param>
        /// <param name="afterOptionSetting">オプション設定後に呼ばれたかどうかを指定する</param>
        /// <param name="shiftFiles">パスの変更に伴い、ファイルを移動するかどうかを指定する</param>
        /// <returns>Returns whether succeed.</returns>
        internal ResultCode ChangeFolderPath(FolderReference targetFolderRef, bool afterOptionSetting, bool shiftFiles, out CommandSpecification commandSpec)
        {
            // A null callback is passed, so neither route reports file-copy progress. The option
            // route does the move under PCFolderRootSync itself.
            if(afterOptionSetting)
            {
                return ChangeFolderPathForOption(targetFolderRef, afterOptionSetting, shiftFiles, null, out commandSpec);
            }
            else
            {
                //プロパティからの場合
                return ChangeFolderPathForProperty(targetFolderRef, afterOptionSetting, shiftFiles, null, out commandSpec, false);
            }
        }

        /// <summary>
        /// Changes folder path.
        /// </summary>
        /// <param name="targetFolderRef">Represents target folder. The parameter must hold property to file operation.</param>
        /// <returns>Returns whether succeed.</returns>
        internal ResultCode ChangeFolderPathWithProgress(FolderReference targetFolderRef, bool shiftFiles, out CommandSpecification commandSpec)
        {
            // Assigned first so that every early return has a value for the out parameter.
            commandSpec = new CommandSpecification(true, AsyncCommand.Unknown);

            if (targetFolderRef == null
                || targetFolderRef.TargetPath == null
                || string.IsNullOrEmpty(targetFolderRef.TargetPath.PathIs))
            {
                return ResultCode.INVALID_ARGUMENT;
            }
            // The requested path is saved because GetPCFolderReference replaces targetFolderRef
            // with the folder's current reference. That reference holds the old path, and the
            // requested path is written back at 419.
            string tmpPath = targetFolderRef.TargetPath.PathIs;

            GetPCFolderReference(out targetFolderRef, targetFolderRef, true);
            if (targetFolderRef == null)
            {
                return ResultCode.INVALID_ARGUMENT;
            }

            targetFolderRef.TargetPath.PathIs = tmpPath;

            // A new path is rejected only when it is not the folder's own current location and it
            // overlaps a managed folder path. The user is told with a message box before the
            // method returns.
            if (!NameAndPathCheck.IsExistsOnlyOneself(tmpPath, targetFolderRef.IDString, true)
                // オプションと同じパスならチェックを通す
                && IsOverlapPath(tmpPath))
            {
                MessageBox.Show(Glossary.GetString(StringId.SameFolderExist), Glossary.GetString(StringId.ErrorHandlingTitle), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logging.Error(CLASSNAME, "ChangeFolderPathWithProgress", ((ResultCode)(ResultCode.FOLDER_SAME_FOLDER_EXIST)).ToString());
                return ResultCode.FOLDER_SAME_FOLDER_EXIST;
            }

            int moveCount = 0;
            int overwriteCount = 0;
            // Counts the files that would move to the new path and, separately, those that would
            // overwrite existing files there.
            GetMoveFileCountOfChangeFolderPath(targetFolderRef, targetFolderRef.TargetPath.PathIs, ref moveCount, ref overwriteCount);
            if (0 < overwriteCount)
            {
                // On Cancel nothing is moved. A freshly read reference is sent to the UI so that
                // the view returns to the current path, and the method reports SUCCESS.
                if (MessageBox.Show(Glossary.GetString(StringId.ConfirmOverWrite), Glossary.GetString(StringId.ConfirmOverWriteTitle), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                {
                    List<FolderReference> changedList = new List<FolderReference>();
                    FolderReference targetReference = null;
                    GetPCFolderReference(out targetReference, targetFolderRef, true);
                    changedList.Add(targetReference);

                    SyncNotify syncNotify = new SyncNotify();                    
                    syncNotify.ChangedFolderNotice(changedList);

                    return ResultCode.SUCCESS;
                }
            }

            // Without shiftFiles, moves are not counted but overwrites still are. For example, 5
            // moves and 0 overwrites with shiftFiles false takes the synchronous branch.
            if (false == shiftFiles)
            {
                moveCount = 0;
            }

            ResultCode retCode = ResultCode.UNKNOWN_ERROR;
            if ((moveCount > 0) || (overwriteCount > 0))
            {
                // Players are closed on the folder before the background command starts touching
                // its files.
                Player.CloseDictationWithAllPlayer(targetFolderRef.IDString);
                // The dialog is topmost and has no cancel button, so a started move runs to the
                // end.
                ProgressDialog progDialog = new ProgressDialog();
                progDialog.Text = Glossary.GetString(StringId.ProgressDialogTitle_MoveFile);
                progDialog.Style = ProgressBarStyle.Blocks;
                progDialog.Animation = Accessor.GetImage("Animation_FileCopy");
                progDialog.ProgressBarProperty = 0;
                progDialog.FromLabelproperty = String.Empty;
                progDialog.ToLabelProperty = String.Empty;
                progDialog.EnableCancelButton = false;
                progDialog.RemainingLabelProperty = string.Empty;
                progDialog.TopMost = true;
                // The total of moves and overwrites is passed in as the work size for the progress
                // display. The false argument marks this as a property-driven change.
                ChangeFolderPathCommand _cmd = new ChangeFolderPathCommand(new FolderReference[] { targetFolderRef },
                                                                                                   false,
                                                                                                   shiftFiles,
                                                                                                   moveCount + overwriteCount,
                                                                                                   progDialog);
                retCode = (_cmd).Start();
                if (retCode == ResultCode.SUCCESS)
                {
                    // Polls for up to 1000 ms in 50 ms steps, about 20 checks, so that a command
                    // that finishes fast can end before any dialog is shown.
                    for (int i = 0; i < 1000; i += 50)
                    {
                        if (_cmd.Status != FoCommandStatus.Processing)
                        {
                            break;
                        }
                        Thread.Sleep(50);
                    }

                    // The dialog is shown only when the command reports that it should be.
                    // ShowDialog blocks until it closes, and the result and specification are then
                    // read from the command.
                    if ((_cmd).WaitShowProgressDialog() == ResultCode.SUCCESS)
                    {
                        progDialog.ShowDialog();
                    }
                    retCode = (_cmd).CommandResult;
                    commandSpec = _cmd.CommandSpecific;
                }
            }
            else
            {
                // Nothing to move or overwrite, so the property path runs synchronously on this
                // thread.
                retCode = ChangeFolderPathForProperty(targetFolderRef, false, shiftFiles, null, out commandSpec, false);
            }
            return retCode;
        }


        /// <summary>
        /// Changes folder path.
        /// </summary>
        /// <param name="targetFolders">Represents target folders before and after the change.</param>
        /// <returns>Returns whether succeed.</returns>
        private ResultCode ChangeFolderPathWithProgressForOption(UPDATEFOLDER[] targetFolders,
                                                                 bool shiftFiles,
                                                                 out CommandSpecification commandSpec)
        {
            // Assigned first so that an empty or null array returns INVALID_ARGUMENT with a
            // defined specification.
            commandSpec = new CommandSpecification(true, AsyncCommand.Unknown);

            if (targetFolders == null
                || targetFolders.Length == 0)
            {
                return ResultCode.INVALID_ARGUMENT;
            }

            FolderReference[] srcFolderRefs = new FolderReference[targetFolders.Length];
            int[] moveCounts = new int[targetFolders.Length];
            int[] overwriteCounts = new int[targetFolders.Length];
            int moveCount = 0;
            int overwriteCount = 0;

            for (int i = 0; i < targetFolders.Length; ++i)
            {
                srcFolderRefs[i] = null;
                moveCounts[i] = 0;
                overwriteCounts[i] = 0;

                // Each reference is built from the folder's before state, then given the after
                // name and path from the options. If no reference is created, that folder's counts
                // stay at zero.
                CreateFolderReference(out srcFolderRefs[i], targetFolders[i].FolderBefore);
                if (srcFolderRefs[i] != null)
                {
                    srcFolderRefs[i].TargetName.NameIs = targetFolders[i].FolderAfter.strName;
                    srcFolderRefs[i].TargetPath.PathIs = PathFromOption(targetFolders[i].FolderAfter.strPath);
                    GetMoveFileCountOfChangeFolderPath(srcFolderRefs[i], srcFolderRefs[i].TargetPath.PathIs, ref moveCounts[i], ref overwriteCounts[i]);
                }

                // The totals decide whether confirmation and the progress dialog are needed; the
                // per-folder arrays are kept in case of a cancel.
                moveCount += moveCounts[i];
                overwriteCount += overwriteCounts[i];
            }
            List<FolderReference> targetFolderRef = new List<FolderReference>(srcFolderRefs);
            if (0 < overwriteCount)
            {
                // On Cancel, folders that have overwrites go back to their old option path (their
                // IDString) and their subfolders are registered again. The other folders continue
                // with only their moves counted. For example, overwrites {0,2,0} and moves {3,1,4}
                // leave two folders and a moveCount of 7.
                if (MessageBox.Show(Glossary.GetString(StringId.ConfirmOverWrite), Glossary.GetString(StringId.ConfirmOverWriteTitle_Option), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                {
                    List<FolderReference> changedList = new List<FolderReference>();
                    moveCount = 0;
                    overwriteCount = 0;
                    for (int i = 0; i < targetFolders.Length; ++i)
                    {
                        if (0 < overwriteCounts[i])
                        {
                            using (OptionUsing optionUse = new OptionUsing())
                            {
                                folderDesignFacade.ChangeFolderPath(targetFolders[i].FolderBefore.uiType, srcFolderRefs[i].IDString, false, true);
                                folderDesignFacade.RegisterAllSubFolders(targetFolders[i].FolderBefore.uiType);
                            }
                        }
                        else
                        {
                            changedList.Add(srcFolderRefs[i]);
                            moveCount += moveCounts[i];
                        }
                    }
                    targetFolderRef = changedList;
                }
            }

            // As in the single-folder variant, moves are ignored without shiftFiles but the
            // overwrite count still applies.
            if (false == shiftFiles)
            {
                moveCount = 0;
            }

            ResultCode retCode = ResultCode.UNKNOWN_ERROR;
            if ((moveCount > 0) || (overwriteCount > 0))
            {
                // Closes players on every folder that is still changing before the command runs.
                foreach (FolderReference folderRef in targetFolderRef)
                {
                    Player.CloseDictationWithAllPlayer(folderRef.IDString);
                }
                ProgressDialog progDialog = new ProgressDialog();
                progDialog.Text = Glossary.GetString(StringId.ProgressDialogTitle_MoveFile);
                progDialog.Style = ProgressBarStyle.Blocks;
                progDialog.Animation = Accessor.GetImage("Animation_FileCopy");
                progDialog.ProgressBarProperty = 0;
                progDialog.FromLabelproperty = String.Empty;
                progDialog.ToLabelProperty = String.Empty;
                progDialog.EnableCancelButton = false;
                progDialog.RemainingLabelProperty = string.Empty;
                progDialog.TopMost = true;
                // Passing true marks this as an option-driven change for the command.
                ChangeFolderPathCommand _cmd = new ChangeFolderPathCommand(targetFolderRef.ToArray(),
                                                            true,
                                                            shiftFiles,
                                                            moveCount + overwriteCount,
                                                            progDialog);
                retCode = (_cmd).Start();
                if (retCode == ResultCode.SUCCESS)
                {
                    for (int i = 0; i < 1000; i += 50)
                    {
                        if (_cmd.Status != FoCommandStatus.Processing)
                        {
                            break;
                        }
                        Thread.Sleep(50);
                    }

                    if ((_cmd).WaitShowProgressDialog() == ResultCode.SUCCESS)
                    {
                        progDialog.ShowDialog();
                    }              
                    retCode = (_cmd).CommandResult;
                    commandSpec = _cmd.CommandSpecific;
                }
            }
            else
            {
                // Each folder is changed synchronously in turn. retCode and commandSpec end up
                // holding the last folder's results.
                foreach (FolderReference folderRef in targetFolderRef)
                {
                    retCode = ChangeFolderPathForOption(folderRef, true, shiftFiles, null, out commandSpec);
                }
            }
            return retCode;
        }

        /// <summary>
        /// ネットワークフォルダのパスを変更する
        /// </summary>
        /// <param name="targetFolderRef">Network folder</param>
        /// <param name="afterOptionSetting">オプション設定後に呼ばれたかどうか</param>
        /// <param name="shiftFiles">ファイルを移動するかどうかを示す</param>
        /// <param name="callback">ファイルコピーの進捗通知先</param>
        /// <returns>成功した場合はSUCCESS</returns>
        internal ResultCode ChangeFolderPathForOption(FolderReference targetFolderRef,
                                                       bool afterOptionSetting,
                                                       bool shiftFiles,
                                                       IFileCopyCallback callback,
                                                       out CommandSpecification commandSpec)
        {
            // Assigned first so that the argument check can return with a defined specification.
            commandSpec = new CommandSpecification(true, AsyncCommand.Unknown);
            if (targetFolderRef == null || targetFolderRef.TargetPath == null || targetFolderRef.TargetPath.PathIs == null)
            {
                Logging.Error(CLASSNAME, "ChangeFolderPathForOption", ((ResultCode)(ResultCode.INVALID_ARGUMENT)).ToString());
                return ResultCode.INVALID_ARGUMENT;
            }
            FolderManageInfo targetFolderOptionInfo = null;
            // Virtual folders have one option entry per type. Other folders are found by the new
            // path after option setting, or by IDString otherwise.
            if (this.IsVirtualFolder(targetFolderRef.FolderType))
            {
                targetFolderOptionInfo = folderDesignFacade.GetFolder(targetFolderRef.FolderType);
            }
            else
            {
                string tmpFolderKey = afterOptionSetting ? targetFolderRef.TargetPath.PathIs : targetFolderRef.IDString;
                targetFolderOptionInfo = folderDesignFacade.GetFolder(tmpFolderKey);
            }

            if (targetFolderOptionInfo == null)
            {
                Logging.Error(CLASSNAME, "ChangeFolderPathForOption", "Get folder:" + Logging.Str(targetFolderRef.TargetPath));
                return ResultCode.FOLDER_NOT_OPEN;
            }

            Logging.Info(
                CLASSNAME, 
                "ChangeFolderPathForOption", 
                Logging.Args(Logging.Str(targetFolderRef.TargetPath), afterOptionSetting));

            // folderKey is the current path, taken from IDString, and toPath is the trimmed
            // destination.
            string folderKey = targetFolderRef.IDString;
            string toPath = targetFolderRef.TargetPath.PathIs.Trim();

            // オプションクラスに保存するかどうかを保持する変数
            bool optionSetting = false;


            List<Folder> newFolderList = new List<Folder>();

            List<DictationReference> transcList = new List<DictationReference>();
            List<DictationReference> transcList2 = new List<DictationReference>();

            ResultCode retCode = ResultCode.SUCCESS;
            do
            {
                lock (PCFolderRootSync)
                {
                    bool bSameFolderRef = false;
                    // If no Folder exists under the old key, the linked items and original
                    // locations are still updated, and the method then returns SUCCESS without
                    // moving anything.
                    Folder folder = GetFolder(folderKey);
                    if (folder == null)
                    {
                        bSameFolderRef = true;
                    }

                    bool updateOriginalLocation = false;
                    // Without shiftFiles an empty target is passed to both updates. optionSetting
                    // receives the first call's result.
                    UpdateLinkedItemTargetPath(folderKey, shiftFiles ? toPath : string.Empty, false, out optionSetting);
                    UpdateOriginalLocation(folderKey, shiftFiles ? toPath : string.Empty, false, out updateOriginalLocation);
                    if (bSameFolderRef)
                    {
                        retCode = ResultCode.SUCCESS;
                        break;
                    }
                    // If the source is offline, file moving is switched off for the rest of the
                    // call.
                    if (!FolderAccessChecker.GetInstance().IsOnline(folderKey))
                    {
                        shiftFiles = false;
                    }

                    //Close the dictation file which is open by player with same folder.
                    Player.CloseDictationWithAllPlayer(folderKey);
                    using (OptionUsing optionUse = new OptionUsing())
                    {
                        // 移動先が存在しない時は、とりあえず作る
                        try
                        {
                            // Creates the destination and any missing parents, and does nothing if
                            // it already exists. A failure breaks out of the do loop, which also
                            // leaves the OptionUsing scope and the lock.
                            Directory.CreateDirectory(toPath);
                        }
                        catch (Exception exp)
                        {
                            Logging.Error(CLASSNAME, "ChangeFolderPathForOption", string.Empty, exp);
                            retCode = ResultCode.FOLDER_NOT_OPEN;
                            break;
                        }

                        // Tray items under the old path are collected before the subfolders are
                        // unregistered, so that they can be removed from the tray later.
                        GetDictationOfTranscriptionTray(folderKey, out transcList);

                        // 配下にあるフォルダの全購読を解除する
                        UnregistSubFolders(folderKey, true, !shiftFiles, afterOptionSetting, newFolderList);

                        // Files move unless the source is a network folder and the destination is
                        // not. Network to network moves, network to local is skipped, and a local
                        // source always moves.
                        if (shiftFiles)
                        {
                            if (!Folder.IsNetworkFolder(folderKey) || Folder.IsNetworkFolder(toPath))
                            {
                                retCode = MoveFileToNewFolder(folder.TargetType, folderKey, toPath , callback);
                            }
                        }

                        // Offline files are moved whether or not shiftFiles is set.
                        MoveOfflineFileToNewFolder(folderKey, toPath , callback);

                        // 新しいパスを購読するなら最初にルート直下のフォルダすべてを購読して, フォルダ管理ファイルがあれば登録する
                        folderDesignFacade.RegisterAllSubFolders(targetFolderOptionInfo.FolderType);
                    }

                    // フォルダオブジェクトとワークアイテムを再構築する
                    EntryFoldersToPCFolderRoot(targetFolderOptionInfo.FolderType);

                    // New tray items are collected only when the option entry is enabled.
                    if (targetFolderOptionInfo != null && targetFolderOptionInfo.Folder != null && targetFolderOptionInfo.Folder.uiEnabled != 0u)
                    {
                        GetDictationOfTranscriptionTray(toPath, out transcList2);
                    }

                }
            } while (false);

            // Folder objects collected while unregistering are terminated after the lock is
            // released, whether the change succeeded or not.
            foreach (Folder eachFolder in newFolderList)
            {
                eachFolder.Terminate();
            }

            if (retCode != ResultCode.SUCCESS)
            {
                // キャンセル（エラー）
                // 購読は前の状態で解除されているのでやり直さない
                using (OptionUsing optionUse = new OptionUsing())
                {
                    // Sets the option entry back to the old path held in folderKey. Tray
                    // notifications are skipped on this branch.
                    folderDesignFacade.ChangeFolderPath(targetFolderOptionInfo.FolderType, folderKey);
                }
            }
            else
            {
                // Tray updates are sent only on success: old entries are deleted before new ones
                // are added.
                NotifyTranscriptionTray(transcList, NotifyType.Delete);
                NotifyTranscriptionTray(transcList2, NotifyType.Add);
            }
            return retCode;
        }
    }
}

/*
 * Part of FileOperationProcessor that copies a folder's automatic settings into its stored
 * CfgFdFolder and decides whether a folder may be disabled or deleted. Each Set...InfoToOption
 * method skips a null or locked section, copies only the fields that differ, and returns whether
 * anything changed so the caller knows whether to save. CanDisabled and CanDeleted resolve the
 * PC-side folder and choose checks by folder type and by module type, DM_GUI or otherwise. The
 * checks run in a fixed order and stop at the first failure. A failing check leaves its message ID
 * in the shared m_nInvalidMessageID, which ShowInvalidMessage shows once and resets to -1. Most
 * checks test whether a folder's lower-cased path is a prefix of a path held in the option
 * manager's workflow settings.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using DSS.FolderLib;
using DSS.GUIResourceLib;
using DSS.FileOperationLib.FolderAttributes;
using OptionManagement;

namespace DSS.FileOperationLib
{
    internal partial class FileOperationProcessor
    {
        /// <summary>
        /// Copies the folder's purge settings into the stored option and reports whether anything
        /// changed. A missing or locked section is left as it is and reports no change.
        /// </summary>
        private bool SetAutoPurgeInfoToOption(CfgFdFolder destCfgFolder, FolderReference srcFolder)
        {
            // A folder-wide lock wins: a locked folder skips every section, even one whose own
            // Locked flag is false.
            if (srcFolder.AutoPurge == null || srcFolder.Locked || srcFolder.AutoPurge.Locked)
            {
                return false;
            }

            var bIsChanged = false;

            // Every boolean in this file is stored through ConvertToUint, so stored flags should
            // only be compared with its output.
            var uiPurge = ConvertToUint(srcFolder.AutoPurge.Enabled);
            if (destCfgFolder.uiPurge != uiPurge)
            {
                destCfgFolder.uiPurge = uiPurge;
                bIsChanged = true;
            }

            // The period is copied as given, with no range check.
            var uiPeriod = srcFolder.AutoPurge.Condition.Period;
            if (destCfgFolder.uiPurgePeriod != uiPeriod)
            {
                destCfgFolder.uiPurgePeriod = uiPeriod;
                bIsChanged = true;
            }

            // Stored unit codes: month 1, week 2, day 3; any other unit is stored as 0.
            uint uiUnit;
            switch (srcFolder.AutoPurge.Condition.Unit)
            {
                case Conditions.Units.Month:
                    uiUnit = 1u;
                    break;
                case Conditions.Units.Week:
                    uiUnit = 2u;
                    break;
                case Conditions.Units.Day:
                    uiUnit = 3u;
                    break;
                default:
                    uiUnit = 0u;
                    break;
            }
            // Example: a Week unit stores 2; if the stored unit was 3, it becomes 2 and a change
            // is reported even when the enabled flag and the period were already equal.
            if (destCfgFolder.uiPurgeUnit != uiUnit)
            {
                destCfgFolder.uiPurgeUnit = uiUnit;
                bIsChanged = true;
            }
            
            // All three fields are always compared, so one call may update several of them and
            // still return a single true.
            return bIsChanged;
        }

        /// <summary>
        /// Each field is written only when it differs, so the result is true only when the stored
        /// option really changed and needs saving.
        /// </summary>
        private bool SetAutoSubmitForEMailInfoToOption(CfgFdFolder destCfgFolder, FolderReference srcFolder)
        {
            if (srcFolder.AutoSubmitForEMail == null || srcFolder.Locked || srcFolder.AutoSubmitForEMail.Locked)
            {
                return false;
            }

            var bIsChanged = false;

            // EMailData is dereferenced without a null test below, so a present e-mail section
            // must also carry its mail data.
            var uiMailEnable = ConvertToUint(srcFolder.AutoSubmitForEMail.Enabled);
            if (destCfgFolder.clsAutoMail.uiEnable != uiMailEnable)
            {
                destCfgFolder.clsAutoMail.uiEnable = uiMailEnable;
                bIsChanged = true;
            }

            var uiMailPrompt = ConvertToUint(srcFolder.AutoSubmitForEMail.Prompt);
            if (destCfgFolder.clsAutoMail.uiMailPrompt != uiMailPrompt)
            {
                destCfgFolder.clsAutoMail.uiMailPrompt = uiMailPrompt;
                bIsChanged = true;
            }

            ArrayList aryToList;
            // Address lists are compared through CompareMailAddressList instead of by reference,
            // because the converted list is always a new ArrayList.
            FileOperationUtilities.ConvertEMailAddressFromFolderReference(srcFolder.AutoSubmitForEMail.EMailData.To, out aryToList);
            if (!FileOperationUtilities.CompareMailAddressList(destCfgFolder.clsAutoMail.arrToList, aryToList))
            {
                // The new list replaces the stored ArrayList as a whole instead of editing the old
                // one.
                destCfgFolder.clsAutoMail.arrToList = aryToList;
                bIsChanged = true;
            }

            ArrayList aryCcList;
            FileOperationUtilities.ConvertEMailAddressFromFolderReference(srcFolder.AutoSubmitForEMail.EMailData.Cc, out aryCcList);
            if (!FileOperationUtilities.CompareMailAddressList(destCfgFolder.clsAutoMail.arrCcList, aryCcList))
            {
                destCfgFolder.clsAutoMail.arrCcList = aryCcList;
                bIsChanged = true;
            }

            ArrayList aryBccList;
            FileOperationUtilities.ConvertEMailAddressFromFolderReference(srcFolder.AutoSubmitForEMail.EMailData.Bcc, out aryBccList);
            if (!FileOperationUtilities.CompareMailAddressList(destCfgFolder.clsAutoMail.arrBccList, aryBccList))
            {
                destCfgFolder.clsAutoMail.arrBccList = aryBccList;
                bIsChanged = true;
            }

            // ProfileID is compared and stored as a plain value.
            var uiMailProfile = srcFolder.AutoSubmitForEMail.EMailData.ProfileID;
            if (destCfgFolder.clsAutoMail.uiMailProfile != uiMailProfile)
            {
                destCfgFolder.clsAutoMail.uiMailProfile = uiMailProfile;
                bIsChanged = true;
            }

            var strMailSubject = srcFolder.AutoSubmitForEMail.EMailData.Subject;
            // String != compares contents, so an equal but separate subject string is no change,
            // while null and empty count as different.
            if (destCfgFolder.clsAutoMail.strMailSubject != strMailSubject)
            {
                destCfgFolder.clsAutoMail.strMailSubject = strMailSubject;
                bIsChanged = true;
            }

            var strMailBody = srcFolder.AutoSubmitForEMail.EMailData.Body;
            if (destCfgFolder.clsAutoMail.strMailBody != strMailBody)
            {
                destCfgFolder.clsAutoMail.strMailBody = strMailBody;
                bIsChanged = true;
            }

            return bIsChanged;
        }

        /// <summary>
        /// Same mapping as the main e-mail settings, aimed at the alternative mail block.
        /// </summary>
        private bool SetAutoSubmitForEMailAlternativeInfoToOption(CfgFdFolder destCfgFolder, FolderReference srcFolder)
        {
            // Its null and lock tests are separate from the main e-mail section, so one block may
            // be written while the other is skipped.
            if (srcFolder.AutoSubmitForEMailAlternative == null || srcFolder.Locked || srcFolder.AutoSubmitForEMailAlternative.Locked)
            {
                return false;
            }

            var bIsChanged = false;

            // Only clsAlternativeAutoMail is written here; clsAutoMail is left as it is.
            var uiMailEnable = ConvertToUint(srcFolder.AutoSubmitForEMailAlternative.Enabled);
            if (destCfgFolder.clsAlternativeAutoMail.uiEnable != uiMailEnable)
            {
                destCfgFolder.clsAlternativeAutoMail.uiEnable = uiMailEnable;
                bIsChanged = true;
            }

            var uiMailPrompt = ConvertToUint(srcFolder.AutoSubmitForEMailAlternative.Prompt);
            if (destCfgFolder.clsAlternativeAutoMail.uiMailPrompt != uiMailPrompt)
            {
                destCfgFolder.clsAlternativeAutoMail.uiMailPrompt = uiMailPrompt;
                bIsChanged = true;
            }

            ArrayList aryToList;
            FileOperationUtilities.ConvertEMailAddressFromFolderReference(srcFolder.AutoSubmitForEMailAlternative.EMailData.To, out aryToList);
            if (!FileOperationUtilities.CompareMailAddressList(destCfgFolder.clsAlternativeAutoMail.arrToList, aryToList))
            {
                destCfgFolder.clsAlternativeAutoMail.arrToList = aryToList;
                bIsChanged = true;
            }

            ArrayList aryCcList;
            FileOperationUtilities.ConvertEMailAddressFromFolderReference(srcFolder.AutoSubmitForEMailAlternative.EMailData.Cc, out aryCcList);
            if (!FileOperationUtilities.CompareMailAddressList(destCfgFolder.clsAlternativeAutoMail.arrCcList, aryCcList))
            {
                destCfgFolder.clsAlternativeAutoMail.arrCcList = aryCcList;
                bIsChanged = true;
            }

            ArrayList aryBccList;
            FileOperationUtilities.ConvertEMailAddressFromFolderReference(srcFolder.AutoSubmitForEMailAlternative.EMailData.Bcc, out aryBccList);
            if (!FileOperationUtilities.CompareMailAddressList(destCfgFolder.clsAlternativeAutoMail.arrBccList, aryBccList))
            {
                destCfgFolder.clsAlternativeAutoMail.arrBccList = aryBccList;
                bIsChanged = true;
            }

            var uiMailProfile = srcFolder.AutoSubmitForEMailAlternative.EMailData.ProfileID;
            if (destCfgFolder.clsAlternativeAutoMail.uiMailProfile != uiMailProfile)
            {
                destCfgFolder.clsAlternativeAutoMail.uiMailProfile = uiMailProfile;
                bIsChanged = true;
            }

            var strMailSubject = srcFolder.AutoSubmitForEMailAlternative.EMailData.Subject;
            if (destCfgFolder.clsAlternativeAutoMail.strMailSubject != strMailSubject)
            {
                destCfgFolder.clsAlternativeAutoMail.strMailSubject = strMailSubject;
                bIsChanged = true;
            }

            var strMailBody = srcFolder.AutoSubmitForEMailAlternative.EMailData.Body;
            if (destCfgFolder.clsAlternativeAutoMail.strMailBody != strMailBody)
            {
                destCfgFolder.clsAlternativeAutoMail.strMailBody = strMailBody;
                bIsChanged = true;
            }

            return bIsChanged;
        }

        /// <summary>
        /// Copies the FTP upload section (enabled, prompt and profile list) into clsAutoFTP,
        /// writing each field only when it differs and returning true if any field did. A null or
        /// locked section or folder returns false with nothing written.
        /// </summary>
        private bool SetAutoSubmitForFTPInfoToOption(CfgFdFolder destCfgFolder, FolderReference srcFolder)
        {
            if (srcFolder.AutoSubmitForFTP == null || srcFolder.Locked || srcFolder.AutoSubmitForFTP.Locked)
            {
                return false;
            }

            var bIsChanged = false;

            var uiFTPEnable = ConvertToUint(srcFolder.AutoSubmitForFTP.Enabled);
            if (destCfgFolder.clsAutoFTP.uiEnable != uiFTPEnable)
            {
                destCfgFolder.clsAutoFTP.uiEnable = uiFTPEnable;
                bIsChanged = true;
            }

            var uiFTPPrompt = ConvertToUint(srcFolder.AutoSubmitForFTP.Prompt);
            if (destCfgFolder.clsAutoFTP.uiFTPPrompt != uiFTPPrompt)
            {
                destCfgFolder.clsAutoFTP.uiFTPPrompt = uiFTPPrompt;
                bIsChanged = true;
            }

            ArrayList aryFTPProfile;
            // Profiles are resolved through the option manager, so the converted list reflects the
            // stored FTP profiles.
            FileOperationUtilities.ConvertFTPProfileFromFolderReference(srcFolder.AutoSubmitForFTP.FTPData.Profiles, out aryFTPProfile, MyOptionmanager);
            // CompareFTPInfoList decides equality; when it reports a difference, the whole
            // converted list replaces the stored one.
            if (!FileOperationUtilities.CompareFTPInfoList(destCfgFolder.clsAutoFTP.arrFTPProfileList, aryFTPProfile))
            {
                destCfgFolder.clsAutoFTP.arrFTPProfileList = aryFTPProfile;
                bIsChanged = true;
            }

            return bIsChanged;
        }

        /// <summary>
        /// Same mapping as the FTP section, aimed at clsAlternativeAutoFTP; the two FTP blocks are
        /// checked and written independently.
        /// </summary>
        private bool SetAutoSubmitForFTPAlternativeInfoToOption(CfgFdFolder destCfgFolder, FolderReference srcFolder)
        {
            if (srcFolder.AutoSubmitForFTPAlternative == null || srcFolder.Locked || srcFolder.AutoSubmitForFTPAlternative.Locked)
            {
                return false;
            }

            var bIsChanged = false;

            var uiFTPEnable = ConvertToUint(srcFolder.AutoSubmitForFTPAlternative.Enabled);
            if (destCfgFolder.clsAlternativeAutoFTP.uiEnable != uiFTPEnable)
            {
                destCfgFolder.clsAlternativeAutoFTP.uiEnable = uiFTPEnable;
                bIsChanged = true;
            }

            var uiFTPPrompt = ConvertToUint(srcFolder.AutoSubmitForFTPAlternative.Prompt);
            if (destCfgFolder.clsAlternativeAutoFTP.uiFTPPrompt != uiFTPPrompt)
            {
                destCfgFolder.clsAlternativeAutoFTP.uiFTPPrompt = uiFTPPrompt;
                bIsChanged = true;
            }

            ArrayList aryFTPProfile;
            FileOperationUtilities.ConvertFTPProfileFromFolderReference(srcFolder.AutoSubmitForFTPAlternative.FTPData.Profiles, out aryFTPProfile, MyOptionmanager);
            if (!FileOperationUtilities.CompareFTPInfoList(destCfgFolder.clsAlternativeAutoFTP.arrFTPProfileList, aryFTPProfile))
            {
                destCfgFolder.clsAlternativeAutoFTP.arrFTPProfileList = aryFTPProfile;
                bIsChanged = true;
            }

            return bIsChanged;
        }

        /// <summary>
        /// Writes the single sync-folder-name flag and returns true only when the stored value
        /// differed.
        /// </summary>
        private bool SetSyncFolderNameInfoToOption(CfgFdFolder destCfgFolder, FolderReference srcFolder)
        {
            if (srcFolder.SyncFolderName == null || srcFolder.Locked || srcFolder.SyncFolderName.Locked)
            {
                return false;
            }

            var uiSyncFolderName = ConvertToUint(srcFolder.SyncFolderName.Enabled);
            if (destCfgFolder.uiSyncFolderName != uiSyncFolderName)
            {
                destCfgFolder.uiSyncFolderName = uiSyncFolderName;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Writes the folder's enabled flag. Enabling is applied directly; disabling first runs
        /// CanDisabled, which may show a warning and, on refusal, set the source back to enabled.
        /// </summary>
        private bool SetEnabledInfoToOption(CfgFdFolder destCfgFolder, FolderReference srcFolder)
        {
            if (srcFolder.Enabled == null || srcFolder.Locked || srcFolder.Enabled.Locked)
            {
                return false;
            }

            // Only a change to disabled is checked; a refused change leaves the stored value
            // untouched and returns false.
            if (!srcFolder.Enabled.Enabled)
            {
                if (!CanDisabled(srcFolder))
                {
                    return false;
                }
            }

            // Reached when enabling, or when disabling passed CanDisabled. Example: stored enabled
            // and source disabled with the checks passing replaces the stored flag and returns
            // true.
            var uiEnabled = ConvertToUint(srcFolder.Enabled.Enabled);
            if (destCfgFolder.uiEnabled != uiEnabled)
            {
                destCfgFolder.uiEnabled = uiEnabled;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Decides whether a folder may be deleted, showing a warning when not. For folders A to G
        /// and custom folders it runs the same checks as disabling them, over the folder and its
        /// whole subtree. A dictation inbox is checked against author routing rules.
        /// </summary>
        private bool CanDeleted(FolderReference srcFolder)
        {
            // The parameter is reassigned to the PC-side reference, so every check below runs
            // against that object rather than the one passed in.
            GetPCFolderReference(out srcFolder, srcFolder, true);

            // A missing PC-side folder or Enabled section refuses deletion without setting a
            // message ID or showing anything.
            if (srcFolder == null || srcFolder.Enabled == null)
            {
                return false;
            }

            // An ID that GetFolder cannot resolve also refuses deletion silently.
            var folderItem = GetFolder(srcFolder.IDString);
            if (folderItem == null)
            {
                return false;
            }

            // A subfolder is checked by the type of its parent, so a subfolder of a custom folder
            // gets the custom-folder checks. When no parent is found it stays SubFolder and
            // matches no case below.
            var folderType = folderItem.MyFolderType;
            if (folderType == FolderType.SubFolder)
            {
                var parentFolder = FileOperationUtilities.GetSubfoldersParent(folderItem, true);
                if (parentFolder != null)
                {
                    folderType = parentFolder.MyFolderType;
                }
            }

            // The flag starts as passing, so folder types not in the switch can be deleted unless
            // the file check below refuses them; this includes a subfolder with no parent found.
            var bIsCheckPass = true;
            
            switch (folderType)
            {
                case FolderType.FolderA:
                case FolderType.FolderB:
                case FolderType.FolderC:
                case FolderType.FolderD:
                case FolderType.FolderE:
                case FolderType.FolderF:
                case FolderType.FolderG:

                    if (myModuleType == ModuleType.DM_GUI)
                    {
                        bIsCheckPass = CheckFolderAtoGEnabled_DM(srcFolder);
                    }
                    else
                    {
                        bIsCheckPass = CheckFolderAtoGEnabled_TM(srcFolder);
                    }
                    break;
                case FolderType.CustomFolder:

                    if (myModuleType == ModuleType.DM_GUI)
                    {
                        bIsCheckPass = CheckCustomFolderEnabled_DM(srcFolder);
                    }
                    else
                    {
                        bIsCheckPass = CheckCustomFolderEnabled_TM(srcFolder);
                    }
                    break;
                case FolderType.DictationInbox:

                    // The inbox itself is included in the list, so an author rule aiming at the
                    // inbox or any folder below it blocks deletion.
                    var folderList = new ArrayList();
                    CollectChildIncludeMe(srcFolder, folderList);
                    bIsCheckPass = CheckRoutingFolder(folderList);
                    break;
            }

            // For deletion, only a subfolder that still holds files is refused here; other folder
            // types may be deleted with files in them.
            if (bIsCheckPass)
            {
                // This tests the PC-side reference's own FolderType, not the parent-derived
                // folderType, so a subfolder is still seen as SubFolder here.
                if (srcFolder.FolderType == FolderType.SubFolder)
                {
                    if (CheckFileExistInFolder(srcFolder))
                    {
                        m_nInvalidMessageID = 3240;
                        bIsCheckPass = false;
                    }
                }
            }

            if (!bIsCheckPass)
            {
                // A failure that left the message ID at -1 stays silent, though deletion is still
                // refused.
                ShowInvalidMessage();
            }

            return bIsCheckPass;
        }

        /// <summary>
        /// Decides whether a folder may be disabled. Checks are chosen from the folder's own type,
        /// so a subfolder is not mapped to its parent as in CanDeleted, and from the module type.
        /// On refusal the method shows the warning and sets the source back to enabled.
        /// </summary>
        private bool CanDisabled(FolderReference srcFolder)
        {
            // srcFolder is replaced by the PC-side reference, so the re-enable at the end acts on
            // that object, which need not be the one the caller passed.
            GetPCFolderReference(out srcFolder, srcFolder, true);

            // Without an Enabled section the method returns false before any warning and without
            // re-enabling anything.
            if (srcFolder == null || srcFolder.Enabled == null)
            {
                return false;
            }

            var bIsCheckPass = true;

            switch (srcFolder.FolderType)
            {
                // For the download tray only its subfolders, not the tray itself, are checked
                // against download and direct recording folders. DM also needs another place to
                // keep recordings, and TM checks routing rules.
                case FolderType.DownloadTray:

                    if (myModuleType == ModuleType.DM_GUI)
                    {
                        bIsCheckPass = CheckDownloadTray_DM(srcFolder);
                    }
                    else
                    {
                        bIsCheckPass = CheckDownloadTray_TM(srcFolder);
                    }
                    break;
                case FolderType.FolderA:
                case FolderType.FolderB:
                case FolderType.FolderC:
                case FolderType.FolderD:
                case FolderType.FolderE:
                case FolderType.FolderF:
                case FolderType.FolderG:

                    if (myModuleType == ModuleType.DM_GUI)
                    {
                        bIsCheckPass = CheckFolderAtoGEnabled_DM(srcFolder);
                    }
                    else
                    {
                        bIsCheckPass = CheckFolderAtoGEnabled_TM(srcFolder);
                    }
                    break;
                case FolderType.CustomFolder:

                    if (myModuleType == ModuleType.DM_GUI)
                    {
                        bIsCheckPass = CheckCustomFolderEnabled_DM(srcFolder);
                    }
                    else
                    {
                        bIsCheckPass = CheckCustomFolderEnabled_TM(srcFolder);
                    }
                    break;
                // The recording tray has no type check; it can be disabled unless the later
                // subfolder file test refuses it.
                case FolderType.RecordingTray:
                    break;
                // Mail and transfer folders are refused while any e-mail or FTP profile exists,
                // whichever folder is being disabled.
                case FolderType.DictationInbox:
                case FolderType.DictationOutBox:
                case FolderType.Forwarded:
                case FolderType.DocumentOutBox:
                case FolderType.SentItem:
                    bIsCheckPass = CheckEmailFtpProfile();
                    break;
                // E-mail-only folders look only at e-mail profiles, and FTP-only folders look only
                // at FTP profiles.
                case FolderType.DictationEmail:
                case FolderType.DocumentEMail:
                    bIsCheckPass = CheckEmailProfile();
                    break;
                case FolderType.DictationFTP:
                case FolderType.DocumentFTP:
                    bIsCheckPass = CheckFTPProfile();
                    break;
                case FolderType.Finished:
                    bIsCheckPass = CheckAutoCollectionToFinished();
                    break;
                case FolderType.Backup:
                    bIsCheckPass = CheckBackup();
                    break;
                case FolderType.RecycleBox:

                    if (myModuleType == ModuleType.DM_GUI)
                    {
                        bIsCheckPass = CheckCleanup_DM();
                    }
                    else
                    {
                        bIsCheckPass = CheckCleanup_TM();
                    }

                    break;
                // SubFolder and other unlisted types pass here and depend only on the file test
                // below.
                default:
                    bIsCheckPass = true;
                    break;
            }

            if (bIsCheckPass)
            {
                // A subfolder that passes its type checks is still refused while files remain in
                // it.
                if (srcFolder.FolderType == FolderType.SubFolder && CheckFileExistInFolder(srcFolder))
                {
                    m_nInvalidMessageID = 3240;
                    bIsCheckPass = false;
                }
            }

            if (!bIsCheckPass)
            {
                ShowInvalidMessage();
                // On refusal the source is flipped back to enabled so the caller's model keeps
                // matching the stored option, which SetEnabledInfoToOption then leaves unchanged.
                srcFolder.Enabled.Enabled = true;
            }

            return bIsCheckPass;
        }
        
        /// <summary>
        /// Shows the pending warning once and resets the ID to -1, so a later check with no failure
        /// shows nothing.
        /// </summary>
        private void ShowInvalidMessage()
        {
            if (m_nInvalidMessageID != -1)
            {
                // Both texts come from Glossary, and every warning from these checks uses the same
                // caption ID.
                MessageBox.Show(
                    Glossary.GetString(m_nInvalidMessageID),
                    Glossary.GetString(1667),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);

                m_nInvalidMessageID = -1;
            }
        }

        /// <summary>
        /// Adds the parent first, then all descendants depth-first.
        /// </summary>
        private void CollectChildIncludeMe(FolderReference parent, ArrayList aryFolders)
        {
            // Example: A with children B (which has child C) and D gives the order A, B, C, D.
            aryFolders.Add(parent);

            // A null SubFolders marks a leaf, which adds only itself.
            if (parent.SubFolders == null)
            {
                return;
            }

            foreach (FolderReference child in parent.SubFolders)
            {
                CollectChildIncludeMe(child, aryFolders);
            }
        }

        /// <summary>
        /// Adds all descendants but not the parent itself, so the download tray's own path is not
        /// compared.
        /// </summary>
        private void CollectChild(FolderReference parent, ArrayList aryFolders)
        {
            if (parent.SubFolders == null)
            {
                return;
            }

            foreach (FolderReference child in parent.SubFolders)
            {
                // Each child goes through CollectChildIncludeMe, so all descendants are included
                // and only the starting folder is left out.
                CollectChildIncludeMe(child, aryFolders);
            }
        }

        /// <summary>
        /// DM check for disabling the download tray. It fails if any folder below the tray is the
        /// advanced download target or the direct recording destination, or if no other place to
        /// keep recordings remains. Each later test runs only if the earlier ones passed, so the
        /// first failure's message ID is the one kept.
        /// </summary>
        private bool CheckDownloadTray_DM(FolderReference srcFolder)
        {
            var bIsCheckPass = true;

            var folderReferenceArray = new ArrayList();
            CollectChild(srcFolder, folderReferenceArray);

            bIsCheckPass = CheckAutoDownloadFolder(folderReferenceArray);

            if (bIsCheckPass)
            {
                bIsCheckPass = CheckDirectRecordingFolder(folderReferenceArray);

                if (bIsCheckPass)
                {
                    // The tray itself is passed here, so CheckKeepRecordingFileFolder skips the
                    // download tray lookup and looks only at custom folders.
                    bIsCheckPass = CheckKeepRecordingFileFolder(srcFolder);
                }
            }

            return bIsCheckPass;
        }

        /// <summary>
        /// TM variant for the download tray: author routing destinations replace the keep-recording
        /// test.
        /// </summary>
        private bool CheckDownloadTray_TM(FolderReference srcFolder)
        {
            var bIsCheckPass = true;

            var folderReferenceArray = new ArrayList();
            CollectChild(srcFolder, folderReferenceArray);

            bIsCheckPass = CheckAutoDownloadFolder(folderReferenceArray);

            if (bIsCheckPass)
            {
                bIsCheckPass = CheckDirectRecordingFolder(folderReferenceArray);

                if (bIsCheckPass)
                {
                    // Only the tray's subfolders reach the routing check, unlike the dictation
                    // inbox path in CanDeleted, which includes the folder itself.
                    bIsCheckPass = CheckRoutingFolder(folderReferenceArray);
                }
            }
            
            return bIsCheckPass;
        }

        /// <summary>
        /// Fails with message 1980 when any author rule's destination path starts with the path of
        /// a folder in the list.
        /// </summary>
        private bool CheckRoutingFolder(ArrayList aryFolders)
        {
            var bIsCheckPass = true;

            CfgWfAuthorRule cfg;
            var wfAuthorRuleRet = MyOptionmanager.GetCfgWfAuthorRule(out cfg);
            // If the option cannot be read the check fails without setting a message ID, so the
            // folder is refused with no warning shown.
            if (wfAuthorRuleRet != Return.OPT_MGR_OK || cfg == null)
            {
                bIsCheckPass = false;
                return bIsCheckPass;
            }

            foreach (FolderReference folder in aryFolders)
            {
                // Matching is a case-insensitive prefix test, so a rule pointing at any folder
                // below this one also counts. It is a plain string prefix, so "c:\a" also matches
                // a rule path "c:\ab".
                var strPath = GetSelectFolderPath(folder).ToLower();
                foreach (CfgWfAuthorRuleDetail item in cfg.cntAuthorRuleList)
                {
                    // Breaking here leaves only the inner loop; the outer loop keeps going, and
                    // later folders may overwrite nothing because the message ID is already set,
                    // but the scan still continues.
                    if (item.strDestinationFolder.ToLower().IndexOf(strPath) == 0)
                    {
                        m_nInvalidMessageID = 1980;
                        bIsCheckPass = false;
                        break;
                    }

                    if (!bIsCheckPass)
                    {
                        break;
                    }
                }
            }

            // Any match leaves false, and later matches set the same ID, so the result equals
            // stopping at the first match.
            return bIsCheckPass;
        }

        /// <summary>
        /// DM checks for folders A to G, run on the folder and its whole subtree in this order:
        /// advanced download target, direct recording destination, auto-collection rule targets,
        /// then a remaining place to keep recordings. The first failure returns at once, so only
        /// its message ID is set.
        /// </summary>
        private bool CheckFolderAtoGEnabled_DM(FolderReference srcFolder)
        {
            var bIsCheckPass = true;

            var folderReferenceArray = new ArrayList();

            CollectChildIncludeMe(srcFolder, folderReferenceArray);

            bIsCheckPass = CheckAutoDownloadFolder(folderReferenceArray);
            if (!bIsCheckPass)
            {
                return bIsCheckPass;
            }

            bIsCheckPass = CheckDirectRecordingFolder(folderReferenceArray);
            if (!bIsCheckPass)
            {
                return bIsCheckPass;
            }

            bIsCheckPass = CheckAutoCollectionRule(folderReferenceArray);
            if (!bIsCheckPass)
            {
                return bIsCheckPass;
            }

            // Only srcFolder is passed, not the subtree list; this test looks for other enabled
            // folders rather than at this folder's paths.
            bIsCheckPass = CheckKeepRecordingFileFolder(srcFolder);
            if (!bIsCheckPass)
            {
                return bIsCheckPass;
            }

            return bIsCheckPass;
        }

        /// <summary>
        /// TM variant for folders A to G: only the download target and auto-collection rule tests
        /// run, with no direct recording or keep-recording test.
        /// </summary>
        private bool CheckFolderAtoGEnabled_TM(FolderReference srcFolder)
        {
            var bIsCheckPass = true;

            var folderReferenceArray = new ArrayList();

            CollectChildIncludeMe(srcFolder, folderReferenceArray);

            bIsCheckPass = CheckAutoDownloadFolder(folderReferenceArray);
            if (!bIsCheckPass)
            {
                return bIsCheckPass;
            }

            bIsCheckPass = CheckAutoCollectionRule(folderReferenceArray);
            if (!bIsCheckPass)
            {
                return bIsCheckPass;
            }

            return bIsCheckPass;
        }

        /// <summary>
        /// Same tests as the DM check for A to G, but keep-recording runs before auto-collection.
        /// When both would fail, the message ID is therefore 1981 instead of 1979.
        /// </summary>
        private bool CheckCustomFolderEnabled_DM(FolderReference srcFolder)
        {
            var bIsCheckPass = true;

            var folderReferenceArray = new ArrayList();

            CollectChildIncludeMe(srcFolder, folderReferenceArray);

            bIsCheckPass = CheckAutoDownloadFolder(folderReferenceArray);
            if (!bIsCheckPass)
            {
                return bIsCheckPass;
            }

            bIsCheckPass = CheckDirectRecordingFolder(folderReferenceArray);
            if (!bIsCheckPass)
            {
                return bIsCheckPass;
            }

            bIsCheckPass = CheckKeepRecordingFileFolder(srcFolder);
            if (!bIsCheckPass)
            {
                return bIsCheckPass;
            }

            bIsCheckPass = CheckAutoCollectionRule(folderReferenceArray);
            if (!bIsCheckPass)
            {
                return bIsCheckPass;
            }
            
            return bIsCheckPass;
        }

        /// <summary>
        /// TM check for custom folders, with the same tests and order as the TM check for folders A
        /// to G.
        /// </summary>
        private bool CheckCustomFolderEnabled_TM(FolderReference srcFolder)
        {
            var bIsCheckPass = true;

            var folderReferenceArray = new ArrayList();

            CollectChildIncludeMe(srcFolder, folderReferenceArray);

            bIsCheckPass = CheckAutoDownloadFolder(folderReferenceArray);
            if (!bIsCheckPass)
            {
                return bIsCheckPass;
            }

            bIsCheckPass = CheckAutoCollectionRule(folderReferenceArray);
            if (!bIsCheckPass)
            {
                return bIsCheckPass;
            }

            return bIsCheckPass;
        }

        /// <summary>
        /// Looks for an enabled child of the download tray whose folder type differs from
        /// srcFolder's. It fails with 1981 if there is none, including when the tray cannot be
        /// found or has no children.
        /// </summary>
        private bool CheckDownloadTrayFolder(FolderReference srcFolder)
        {
            var downloadTrayFound = false;

            FolderReference downloadTray;
            if (GetPCFolderReference(out downloadTray, FolderType.DownloadTray, true) && downloadTray != null && downloadTray.SubFolders != null)
            {
                foreach (FolderReference child in downloadTray.SubFolders)
                {
                    // Another enabled download-tray child of a different folder type counts as a
                    // place where recordings can still be kept.
                    if ((child.FolderType != srcFolder.FolderType) && (child.Enabled != null && child.Enabled.Enabled))
                    {
                        downloadTrayFound = true;
                        break;
                    }
                }
            }

            var bIsCheckPass = true;
            if (!downloadTrayFound)
            {
                m_nInvalidMessageID = 1981;
                bIsCheckPass = false;
            }

            return bIsCheckPass;
        }

        /// <summary>
        /// Looks for another enabled custom folder among the dictation tray's direct children;
        /// deeper subfolders are not scanned.
        /// </summary>
        private bool CheckCustomFolder(FolderReference srcFolder)
        {
            bool customFolderFound = false;

            FolderReference dictationTray;
            if (GetPCFolderReference(out dictationTray, FolderType.DictationTray, true) && dictationTray != null && dictationTray.SubFolders != null)
            {
                foreach (FolderReference child in dictationTray.SubFolders)
                {
                    // Comparing by ID excludes the folder being checked, so disabling the last
                    // enabled custom folder fails with 1981.
                    if ((child.FolderType == FolderType.CustomFolder) && 
                        (child.Enabled != null && child.Enabled.Enabled) && child.IDString != srcFolder.IDString)
                    {
                        customFolderFound = true;
                        break;
                    }
                }
            }
            
            var bIsCheckPass = true;
            if (!customFolderFound)
            {
                m_nInvalidMessageID = 1981;
                bIsCheckPass = false;
            }

            return bIsCheckPass;
        }

        /// <summary>
        /// Fails when a listed folder's path is a prefix of the advanced download folder (1975) or
        /// of any download routing rule folder (1976). An unreadable option fails with no message
        /// ID.
        /// </summary>
        private bool CheckAutoDownloadFolder(ArrayList aryFolders)
        {
            var bIsCheckPass = true;

            CfgWfDownload cfg;
            var wfDownloadRet = MyOptionmanager.GetCfgWfDownload(out cfg);
            if (wfDownloadRet != Return.OPT_MGR_OK || cfg == null)
            {
                bIsCheckPass = false;
                return bIsCheckPass;
            }

            // Value 1 means one fixed download folder is compared; value 2 means every routing
            // rule's folder is compared. Any other combination skips the check and passes.
            if (cfg.uiAdvancedDownload == 1u &&
                cfg.uiAdvancedDownloadValue == 1u)
            {
                foreach (FolderReference folder in aryFolders)
                {
                    var strPath = GetSelectFolderPath(folder).ToLower();
                    // Example: folder path "c:\dss\a" matches a download folder "C:\DSS\A\Sub"
                    // once both are lowered, so the check fails.
                    if (cfg.strAdvancedDownloadFolder.ToLower().IndexOf(strPath) == 0)
                    {
                        m_nInvalidMessageID = 1975;
                        bIsCheckPass = false;
                        break;
                    }
                }
            }
            else if (cfg.uiAdvancedDownload == 1u &&
                     cfg.uiAdvancedDownloadValue == 2u)
            {
                CfgWfRouting routingGeneral;

                var routingRet = MyOptionmanager.GetCfgWfRouting(out routingGeneral);
                // An unreadable routing option also fails the check with no message ID.
                if (routingRet != Return.OPT_MGR_OK || routingGeneral == null)
                {
                    bIsCheckPass = false;
                    return bIsCheckPass;
                }

                foreach (FolderReference folder in aryFolders)
                {
                    var strPath = GetSelectFolderPath(folder).ToLower();
                    foreach (CfgWfRule rule in routingGeneral.cntRule)
                    {
                        if (rule.strFolder.ToLower().IndexOf(strPath) == 0)
                        {
                            m_nInvalidMessageID = 1976;
                            bIsCheckPass = false;
                            break;
                        }
                    }

                    // Ends the outer scan once any rule has matched.
                    if (!bIsCheckPass)
                    {
                        break;
                    }
                }
            }

            return bIsCheckPass;
        }

        /// <summary>
        /// Fails with 1977 when a listed folder's path is a prefix of the single direct recording
        /// destination. An unreadable option fails with no message ID.
        /// </summary>
        private bool CheckDirectRecordingFolder(ArrayList aryFolders)
        {
            var bIsCheckPass = true;

            CfgWfDirectRecording cfg;
            var wfRecordingRet = MyOptionmanager.GetCfgWfDirectRecording(out cfg);
            if (wfRecordingRet != Return.OPT_MGR_OK || cfg == null)
            {
                bIsCheckPass = false;
                return bIsCheckPass;
            }

            foreach (FolderReference folder in aryFolders)
            {
                var strPath = GetSelectFolderPath(folder).ToLower();
                if (cfg.strDestinationFolder.ToLower().IndexOf(strPath) == 0)
                {
                    m_nInvalidMessageID = 1977;
                    bIsCheckPass = false;
                    break;
                }
            }

            return bIsCheckPass;
        }

        /// <summary>
        /// Passes when some other place to keep recordings remains: an enabled download tray child
        /// of another type, or another enabled custom folder. Otherwise it fails with 1981, the
        /// same ID the inner lookups set.
        /// </summary>
        private bool CheckKeepRecordingFileFolder(FolderReference srcFolder)
        {
            var keepRecordingFound = false;

            // The download tray cannot count as its own keep-recording target, so for it only the
            // custom folders are considered.
            if (srcFolder.FolderType != FolderType.DownloadTray)
            {
                keepRecordingFound = CheckDownloadTrayFolder(srcFolder);
            }
            
            if (!keepRecordingFound)
            {
                // Reached when the tray lookup failed or was skipped for the download tray itself.
                keepRecordingFound = CheckCustomFolder(srcFolder);
            }

            var bIsCheckPass = true;

            if (!keepRecordingFound)
            {
                bIsCheckPass = false;
                m_nInvalidMessageID = 1981;
            }

            return bIsCheckPass;
        }

        /// <summary>
        /// Fails when any e-mail or FTP profile exists. Because || short-circuits, the FTP count is
        /// not read when the e-mail check already failed.
        /// </summary>
        private bool CheckEmailFtpProfile()
        {
            var bIsCheckPass = true;

            // The specific email or FTP message ID set by the inner check is replaced with 1394.
            if (!CheckEmailProfile() || !CheckFTPProfile())
            {
                bIsCheckPass = false;
                m_nInvalidMessageID = 1394;
            }

            return bIsCheckPass;
        }

        /// <summary>
        /// Sets 1830 and fails when the e-mail profile count is above zero; a count of zero passes.
        /// </summary>
        private bool CheckEmailProfile()
        {
            var bIsCheckPass = true;

            // Any email profile at all blocks disabling; the count does not depend on which folder
            // is being disabled.
            if (MyOptionmanager.GetCfgMfEmailProfileCount() > 0)
            {
                m_nInvalidMessageID = 1830;
                bIsCheckPass = false;
            }

            return bIsCheckPass;
        }

        /// <summary>
        /// Same test for FTP profiles, setting 1392 when any exist.
        /// </summary>
        private bool CheckFTPProfile()
        {
            var bIsCheckPass = true;
            
            if (MyOptionmanager.GetCfgMfFTPProfileCount() > 0)
            {
                m_nInvalidMessageID = 1392;
                bIsCheckPass = false;
            }

            return bIsCheckPass;
        }

        /// <summary>
        /// Refuses disabling the finished folder while collection to it is active, with message
        /// 1586. An unreadable option fails with no message ID.
        /// </summary>
        private bool CheckAutoCollectionToFinished()
        {
            var bIsCheckPass = true;

            CfgWfAutoCollection cfg;
            var wfCollectionRet = MyOptionmanager.GetCfgWfAutoCollection(out cfg);
            if (wfCollectionRet != Return.OPT_MGR_OK || cfg == null)
            {
                bIsCheckPass = false;
                return bIsCheckPass;
            }

            // Activation 1 with function value 1 means collection goes to the finished folder, so
            // the finished folder may not be disabled.
            if (cfg.uiAutomaticCollectionActivateAutomaticCollectionFunction == 1u &&
                cfg.uiAutomaticCollectionFunctionValue == 1u)
            {
                bIsCheckPass = false;
                m_nInvalidMessageID = 1586;
            }

            return bIsCheckPass;
        }

        /// <summary>
        /// Fails with 1979 when a listed folder's path is a prefix of any auto-collection rule
        /// folder, checked only while collection by rule is active. An unreadable option fails with
        /// no message ID.
        /// </summary>
        private bool CheckAutoCollectionRule(ArrayList aryFolders)
        {
            var bIsCheckPass = true;

            CfgWfAutoCollection autoCollectionRule;

            var wfAutoCollectionRet = MyOptionmanager.GetCfgWfAutoCollection(out autoCollectionRule);
            if (wfAutoCollectionRet != Return.OPT_MGR_OK || autoCollectionRule == null)
            {
                bIsCheckPass = false;
                return bIsCheckPass;
            }

            // Only function value 2 uses per-rule target folders; value 1 is checked separately by
            // CheckAutoCollectionToFinished.
            if (autoCollectionRule.uiAutomaticCollectionActivateAutomaticCollectionFunction == 1u &&
                autoCollectionRule.uiAutomaticCollectionFunctionValue == 2u)
            {
                foreach (FolderReference folder in aryFolders)
                {
                    var strPath = GetSelectFolderPath(folder).ToLower();
                    foreach (CfgWfRule rule in autoCollectionRule.cntAutomaticCollectionRuleList)
                    {
                        if (rule.strFolder.ToLower().IndexOf(strPath) == 0)
                        {
                            m_nInvalidMessageID = 1979;
                            bIsCheckPass = false;
                            break;
                        }
                    }

                    // Ends the outer scan once any rule has matched, so the first matching folder
                    // decides.
                    if (!bIsCheckPass)
                    {
                        break;
                    }
                }
            }

            return bIsCheckPass;
        }

        /// <summary>
        /// Refuses disabling the backup folder, with message 1580, when backup is turned on for the
        /// first custom folder under the dictation tray, for the download tray itself, or for its
        /// first child.
        /// </summary>
        private bool CheckBackup()
        {
            var backupFound = false;

            FolderReference dictationTray;
            if (GetPCFolderReference(out dictationTray, FolderType.DictationTray, true) && dictationTray != null && dictationTray.SubFolders != null)
            {
                foreach (FolderReference child in dictationTray.SubFolders)
                {
                    if (child.FolderType == FolderType.CustomFolder)
                    {
                        // Only the first custom folder found decides; if its backup is off the
                        // scan stops without looking at later custom folders.
                        if (!child.AutoBackup.Enabled)
                        {
                            break;
                        }

                        backupFound = true;
                        break;
                    }
                }
            }

            FolderReference downloadTray;
            // The download tray is consulted only when the dictation tray search found nothing.
            if (!backupFound && GetPCFolderReference(out downloadTray, FolderType.DownloadTray, true) && downloadTray != null)
            {
                // AutoBackup is read without a null test, so every folder examined here must carry
                // it.
                if (downloadTray.AutoBackup.Enabled)
                {
                    backupFound = true;
                }
                else if (downloadTray.SubFolders != null)
                {
                    foreach (FolderReference child in downloadTray.SubFolders)
                    {
                        // Likewise only the first child of the download tray is examined, whatever
                        // its backup setting.
                        if (!child.AutoBackup.Enabled)
                        {
                            break;
                        }

                        backupFound = true;
                        break;
                    }
                }
            }

            var bIsCheckPass = true;


            // The logic is inverted: finding an enabled backup is the failure case.
            if (backupFound)
            {
                m_nInvalidMessageID = 1580;
                bIsCheckPass = false;
            }

            return bIsCheckPass;
        }

        /// <summary>
        /// Refuses disabling the recycle box, with message 1583, while something still sends files
        /// to it. The sources checked are a general delete option of 1, and move-to-recycle-box
        /// cleaning on any custom folder under the dictation tray, on the download tray or any of
        /// its children, or on the sent items or finished folder.
        /// </summary>
        private bool CheckCleanup_DM()
        {
            var recycleBoxFound = false;

            // Check the recycle box deleting option
            recycleBoxFound = false;

            CfgWfGeneral cfgWfGeneral;
            var wfGeneralRet = MyOptionmanager.GetCfgWfGeneral(out cfgWfGeneral);
            if (wfGeneralRet == Return.OPT_MGR_OK && cfgWfGeneral != null)
            {
                // A delete option of 1 makes the recycle box a destination, so it stays enabled.
                if (cfgWfGeneral.uiDeleteOption == 1u)
                {
                    recycleBoxFound = true;
                }
            }
            else
            {
                // Unlike the other checks, an unreadable general option lets the recycle box be
                // disabled.
                return true;
            }

            // Each later scan runs only while nothing has been found, so the first source found
            // ends the search.
            if (!recycleBoxFound)
            {
                FolderReference dictationTray;
                if (GetPCFolderReference(out dictationTray, FolderType.DictationTray, true) && dictationTray != null && dictationTray.SubFolders != null)
                {
                    foreach (FolderReference child in dictationTray.SubFolders)
                    {
                        if (child.FolderType == FolderType.CustomFolder)
                        {
                            var autoCleaning = child.AutoCleaning;
                            // Only cleaning that moves files to the recycle box blocks disabling;
                            // other cleaning options do not.
                            if (autoCleaning.Enabled && autoCleaning.Option == AutoCleaning.Options.MoveToRecycleBox)
                            {
                                recycleBoxFound = true;
                                break;
                            }
                        }
                    }
                }
            }

            if (!recycleBoxFound)
            {
                FolderReference downloadTray;
                if (GetPCFolderReference(out downloadTray, FolderType.DownloadTray, true) && downloadTray != null)
                {
                    var autoCleaning = downloadTray.AutoCleaning;
                    if (autoCleaning.Enabled && autoCleaning.Option == AutoCleaning.Options.MoveToRecycleBox)
                    {
                        recycleBoxFound = true;
                    }
                    else if (downloadTray.SubFolders != null)
                    {
                        // Unlike CheckBackup, every child of the download tray is scanned until
                        // one matches.
                        foreach (FolderReference child in downloadTray.SubFolders)
                        {
                            autoCleaning = child.AutoCleaning;
                            if (autoCleaning.Enabled && autoCleaning.Option == AutoCleaning.Options.MoveToRecycleBox)
                            {
                                recycleBoxFound = true;
                                break;
                            }
                        }
                    }
                }
            }

            if (!recycleBoxFound)
            {
                // Sent items and finished folders are looked up with false as the last argument,
                // unlike the tray lookups, which pass true.
                var folderArray = new[] { FolderType.SentItem, FolderType.Finished };
                foreach (var item in folderArray)
                {
                    FolderReference folder;
                    if (GetPCFolderReference(out folder, item, false) && folder != null)
                    {
                        var autoCleaning = folder.AutoCleaning;
                        if (autoCleaning.Enabled && autoCleaning.Option == AutoCleaning.Options.MoveToRecycleBox)
                        {
                            recycleBoxFound = true;
                            break;
                        }
                    }
                }
            }

            var bIsCheckPass = true;

            // As in CheckBackup, finding a source is the failure case, because disabling would
            // leave that source without its destination.
            if (recycleBoxFound)
            {
                m_nInvalidMessageID = 1583;
                bIsCheckPass = false;
            }

            return bIsCheckPass;
        }
    }
}

/*
 * Maintains per-folder configuration records and folder size statistics for the folder processor.
 * The copy and compare methods take a FolderReference edited by the caller, push each unlocked
 * attribute into the matching CfgFdFolder option record, and report which kind of attribute
 * changed. The size methods fill a Folder's date, file count and byte totals. They scan a local or
 * network path through the Win32 file APIs, or a client device through ClientDeviceDirectory in
 * VPN mode. The tree builders walk folderDesignFacade's parent/child folder types recursively to
 * produce a nested FolderReference hierarchy. The deletion guards check workflow settings and
 * folder contents before a folder may be removed.
 */
namespace DSS.FileOperationLib
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.InteropServices;


    using DSS.CFAWrapperLib;
    using DSS.DictationXMLLib;
    using DSS.FileOperationLib.Log;
    using DSS.FolderLib;
    using DSS.WorkflowLib;

    using OptionManagement;


    /// <summary>
    /// 職責：
    /// 一、執行指定【動作（方法）】
    ///   （一）建檔 Create
    ///   （二）修改屬性 Change
    ///   （三）移除 Delete
    ///   （四）移動
    ///   （五）複製
    ///   （六）更名
    ///   （七）存庫 Archive
    ///   （八）虛擬夾、群組虛擬夾、子夾中有檔案時，阻擋移除
    /// 二、處理與各【卷宗】相關的基本資料
    ///   （一）存放 與【自動檢查是否可用】、【自動轉換格式】、【電子郵寄】、【自動FTP】、【通知訊息】、【自動備份】、【自動清理】、【自動刪除】相關的參數與狀態
    ///   （二）取得與【自動FTP】相關的資訊 - 例如：FTP Profile
    ///   （三）取得與【電子郵件】相關的資訊 - 例如：Mail Profile
    ///   （四）取得與【用戶】、【群組】等屬性相關的資訊 - 例如：User Profile - User等級、Group等級
    ///   （五）取得硬碟空間資訊
    ///     ◎ 影響層面：FOLSettingFile.cs
    /// </summary>
    internal partial class FileOperationProcessor
    {
        #region Private Methods

        /// <summary>
        /// Returns true when deleting is allowed. It returns false, setting m_nInvalidMessageID for
        /// the caller to show, when the general delete option is 1 or when either the Forwarded or
        /// the Finished folder has auto-cleaning enabled with the MoveToRecycleBox option.
        /// </summary>
        private bool CheckCleanup_TM()
        {
            // Starts as "not blocked". If the workflow settings cannot be read or come back null,
            // it stays false and deletion is allowed.
            bool result = false;

            //------------------------------------------

            result = false;

            CfgWfGeneral general;
            Return ret_general = MyOptionmanager.GetCfgWfGeneral(out general);

            // Only a successful read with a non-null record can block deletion. A failed read
            // skips both checks.
            if (ret_general == Return.Success)
            {
                if (general != null)
                {
                    //判斷【公式一-1】
                    if (general.uiDeleteOption == 1)
                    {
                        //◎刪除檔案不放到資源回收筒
                        result = true;
                    }

                    // The folder scan runs only when the delete option has not already blocked
                    // deletion. One blocking reason is enough.
                    if (!result)
                    {
                        //判斷【公式一-2】
                        //如果有任何一卷宗的【清理】功能被指定為【移動至資源回收筒之項目】，其存在的原始上層虛擬夾及虛擬夾之子夾也不可刪除
                        FolderType[] folderTypes = { FolderType.Forwarded, FolderType.Finished };
                        FolderReference folderPath;
                        // Only these two folder types are checked. The first folder found with
                        // recycle-bin cleaning ends the loop.
                        foreach (FolderType folderType in folderTypes)
                        {
                            // A folder whose reference cannot be built, or comes back null, is
                            // skipped and does not block deletion.
                            if (GetPCFolderReference(out folderPath, folderType, false) && folderPath != null)
                            {
                                FolderAttributes.AutoCleaning cleaning = folderPath.AutoCleaning;
                                if (cleaning.Enabled)
                                {
                                    if (cleaning.Option == FolderAttributes.AutoCleaning.Options.MoveToRecycleBox)
                                    {
                                        result = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            //------------------------------------------

            bool isAbleDetele = true;
            // The message ID is set only on the blocking path. On success the member keeps
            // whatever value it already had.
            if (result)
            {
                //「Recorder/TypeCenter上層虛擬夾及虛擬夾之子夾或卷宗內容 移至資源回收筒之設定」正在被使用中，無法刪除
                m_nInvalidMessageID = 1583;
                isAbleDetele = false;
            }

            return isAbleDetele;
        }

        /// <summary>
        /// Searches the folder and all its descendants depth first, and returns true at the first
        /// folder that holds at least one work item. A null reference, or a folder the design
        /// facade does not know, counts as having no files.
        /// </summary>
        private bool CheckFileExistInFolder(FolderReference srcFolder)
        {
            if (srcFolder == null)
            {
                return false;
            }

            FolderManageInfo folderInfo = null;
            // Custom folders and subfolders are looked up by their target path, used as an alias.
            // Built-in folders are looked up by their FolderType.
            if (srcFolder.FolderType == FolderType.CustomFolder || srcFolder.FolderType == FolderType.SubFolder)
            {
                //使用 alias name
                folderInfo = folderDesignFacade.GetFolder(srcFolder.TargetPath.PathIs);
            }
            else
            {
                //使用 FolderType(內部 Type)
                folderInfo = folderDesignFacade.GetFolder(srcFolder.FolderType);
            }

            if (folderInfo == null)
            {
                return false;
            }

            //----------------------------------------------
            // check files in folder
            if (!IsVirtualFolder(folderInfo.InnerType))
            {
                // Only real folders are counted. Virtual folders hold no work items of their own,
                // but their subfolders are still searched below.
                Folder realFolder = GetFolder(folderInfo.FolderPath);
                if (realFolder != null)
                {
                    if (realFolder.WorkItems != null)
                    {
                        if (realFolder.WorkItems.Count > 0)
                        {
                            //遇到任何一個檔案即中止
                            return true;
                        }
                    }
                }
            }

            //----------------------------------------------
            // check sub folders
            uint[] subfolderNodeIDs = folderInfo.SubFolders.ToArray();

            FolderReference subfolder;
            // Each child node ID is turned into a reference and checked recursively. If
            // CreateFolderReference leaves the reference null, the recursive call returns false
            // and that branch counts as empty.
            foreach (uint subFolderType in subfolderNodeIDs)
            {
                subfolder = null;
                CreateFolderReference(out subfolder, subFolderType);

                if (CheckFileExistInFolder(subfolder))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true only when the stored notification flag actually changed. If the attribute
        /// is missing, or the folder or the attribute is locked, the option record is left
        /// untouched and false is returned.
        /// </summary>
        private bool SetNotificationInfoToOption(CfgFdFolder destCfgFolder, FolderReference srcFolder)
        {
			if (srcFolder.Notification == null ||
				srcFolder.Locked ||
				srcFolder.Notification.Locked) return false;

            // The boolean is stored as 0 or 1 in the option record. Comparing after conversion
            // means re-applying the same value reports no change.
            uint newValue = ConvertToUint(srcFolder.Notification.Enabled);
            if (destCfgFolder.uiNotifiacation != newValue)
            {
                destCfgFolder.uiNotifiacation = newValue;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Works the same way as the notification setter, for the ownership flag. A locked folder
        /// or locked attribute leaves uiOwnership as it was.
        /// </summary>
        private bool SetOwnershipInfoToOption(CfgFdFolder destCfgFolder, FolderReference srcFolder)
        {
			if (srcFolder.Ownership == null ||
				srcFolder.Locked ||
				srcFolder.Ownership.Locked) return false;

            uint newValue = ConvertToUint(srcFolder.Ownership.Enabled);
            if (destCfgFolder.uiOwnership != newValue)
            {
                destCfgFolder.uiOwnership = newValue;

                return true;
            }

            return false;
        }

        /// <returns> true=此Option(CfgFdFolder物件)有被修改 </returns>
        private bool SetPasswordInfoToOption(CfgFdFolder destCfgFolder, FolderReference srcFolder)
        {
            //owner不可改密碼
            if (srcFolder.Password == null ||
				srcFolder.Locked ||
				srcFolder.Password.Locked) return false;

            // The password is compared as a string and copied only when it differs. Setting the
            // same password again returns false and does not count as a change.
            if (destCfgFolder.strPassword != srcFolder.Password.PasswordIs)
            {
                destCfgFolder.strPassword = srcFolder.Password.PasswordIs;

                return true;
            }

            return false;
        }

        /// <returns> true=此Option(CfgFdFolder物件)有被修改 </returns>
        private bool SetEncryptionFormatInfoToOption(CfgFdFolder destCfgFolder, FolderReference srcFolder)
        {
            //owner可改加密檔格式
            if (srcFolder.EncryptionFormat == null ||
				srcFolder.Locked ||
				srcFolder.EncryptionFormat.Locked) return false;

            // The enum is cast through int to uint so it matches the uint field. For example, an
            // enum value of 2 is stored as 2u.
            if (destCfgFolder.uiEncryptionFormat != (uint)(int)srcFolder.EncryptionFormat.EncryptionFormatIs)
            {
                destCfgFolder.uiEncryptionFormat = (uint)(int)srcFolder.EncryptionFormat.EncryptionFormatIs;

                return true;
            }

            return false;
        }

        /// <returns> true=此Option(CfgFdFolder物件)有被修改 </returns>
        private bool SetSupprotDocumentTypeInfoToOption(CfgFdFolder destCfgFolder, FolderReference srcFolder)
        {
            // The document type string is replaced only when it differs. A null attribute or a
            // lock returns false before any comparison.
            if (srcFolder.SupprotDocumentType == null ||
				srcFolder.Locked ||
				srcFolder.SupprotDocumentType.Locked) return false;

            if (destCfgFolder.strSupprotDocumentType != srcFolder.SupprotDocumentType.SupprotDocumentTypeIs)
            {
                destCfgFolder.strSupprotDocumentType = srcFolder.SupprotDocumentType.SupprotDocumentTypeIs;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Maps false to 0u and true to 1u, which is the form the CfgFdFolder flag fields use.
        /// </summary>
        private uint ConvertToUint(bool value)
        {
            return (value == false) ? 0u : 1u;
        }

        /// <summary>
        /// Writes every unlocked attribute of srcFolder into folderInfo.Folder, which is modified
        /// in place, and returns one ChangeFolderAttribute value. Each successful setter overwrites
        /// changeAttb, so when several attributes change, the last one in this order is reported.
        /// For example, if both Password and Notification change, the result is Notification.
        /// </summary>
        private ChangeFolderAttribute CopyFolderDataToOption(FolderManageInfo folderInfo, FolderReference srcFolder)
        {
            // Missing input reports None, and nothing is written.
            if (folderInfo == null || folderInfo.Folder == null || srcFolder == null)
            {
                return ChangeFolderAttribute.None;
            }

            //---------------------------------------------
            //    1. 判斷有哪些資訊有被改變了
            //---------------------------------------------
            ChangeFolderAttribute changeAttb = ChangeFolderAttribute.None;
            CfgFdFolder destCfgFolder = folderInfo.Folder;

            // Subfolders keep only a reduced set of attributes, so they go to a separate path and
            // skip every setter below.
            if (srcFolder.FolderType == FolderType.SubFolder)
            {
                return CopySubFolderDataToOption(destCfgFolder, srcFolder);
            }

            // The setters run one after another with no early exit. A later setter still writes
            // its field even after an earlier one reported a change.
            if (SetEnabledInfoToOption(destCfgFolder, srcFolder))
            {
                changeAttb = ChangeFolderAttribute.Enabled;
            }

            if (SetSyncFolderNameInfoToOption(destCfgFolder, srcFolder))
            {
                changeAttb = ChangeFolderAttribute.SyncFolderName;
            }

            // Encryption is also reported as changed when the option record already matches but
            // the requested Enabled flag differs from the folder's current attribute. The caller
            // still learns that encryption needs to be applied.
            if (SetEncryptionInfoToOption(destCfgFolder, srcFolder))
            {
                changeAttb = ChangeFolderAttribute.Encryption;
            }
            else if (srcFolder.AutoEncryption != null &&
				!srcFolder.AutoEncryption.Locked &&
				!srcFolder.Locked &&
                srcFolder.AutoEncryption.Enabled != folderInfo.Attribute.Encryption)
            {
                // Only the reported value is set on this branch. The option record itself is not
                // modified here.
                changeAttb = ChangeFolderAttribute.Encryption;
            }

            if (SetPasswordInfoToOption(destCfgFolder, srcFolder))
            {
                changeAttb = ChangeFolderAttribute.Password;
            }

            if (SetEncryptionFormatInfoToOption(destCfgFolder, srcFolder))
            {
                changeAttb = ChangeFolderAttribute.EncryptionFormat;
            }

            // Ownership uses the same two-step check as encryption: the option record first, then
            // the folder's live attribute.
            if (SetOwnershipInfoToOption(destCfgFolder, srcFolder))
            {
                changeAttb = ChangeFolderAttribute.Ownership;
            }
            else if (srcFolder.Ownership != null && !srcFolder.Ownership.Locked && !srcFolder.Locked &&
                srcFolder.Ownership.Enabled != folderInfo.Attribute.Ownership)
            {
                changeAttb = ChangeFolderAttribute.Ownership;
            }


            //---判斷完【owner才有權修改】的屬性再來判斷
            if (SetSupprotDocumentTypeInfoToOption(destCfgFolder, srcFolder))
            {
                // The attributes from here on are checked after the owner-only ones. When any of
                // them change, they take precedence in the returned value.
                changeAttb = ChangeFolderAttribute.SupportDocument;
            }

            if (SetAutoDownloadInfoToOption(destCfgFolder, srcFolder))
            {
                changeAttb = ChangeFolderAttribute.AutoDownload;
            }

            if (SetAutoConversionInfoToOption(destCfgFolder, srcFolder))
            {
                changeAttb = ChangeFolderAttribute.FormatConversion;
            }

            if (SetAutoSubmitForEMailInfoToOption(destCfgFolder, srcFolder))
            {
                changeAttb = ChangeFolderAttribute.EMail;
            }

            if (SetAutoSubmitForEMailAlternativeInfoToOption(destCfgFolder, srcFolder))
            {
                changeAttb = ChangeFolderAttribute.EMailAlternative;
            }

            if (SetAutoSubmitForFTPInfoToOption(destCfgFolder, srcFolder))
            {
                changeAttb = ChangeFolderAttribute.FTP;
            }

            if (SetAutoSubmitForFTPAlternativeInfoToOption(destCfgFolder, srcFolder))
            {
                changeAttb = ChangeFolderAttribute.FTPAlternative;
            }

            if (SetNotificationInfoToOption(destCfgFolder, srcFolder))
            {
                changeAttb = ChangeFolderAttribute.Notification;
            }

            if (SetAutoBackupInfoToOption(destCfgFolder, srcFolder))
            {
                changeAttb = ChangeFolderAttribute.Backup;
            }

            if (SetAutoCleaningInfoToOption(destCfgFolder, srcFolder))
            {
                changeAttb = ChangeFolderAttribute.Cleaning;
            }

            if (SetAutoPurgeInfoToOption(destCfgFolder, srcFolder))
            {
                changeAttb = ChangeFolderAttribute.Purge;
            }

            // None means no setter changed the option record and neither live-attribute check
            // found a difference.
            return changeAttb;
        }

        /// <summary>
        /// For subfolders, only notification and password are copied, and only in the transcription
        /// module. In any other module, this always returns None and leaves the record untouched.
        /// If both change, Password is reported because it is checked last.
        /// </summary>
        private ChangeFolderAttribute CopySubFolderDataToOption(CfgFdFolder destCfgFolder, FolderReference srcFolder)
        {
            ChangeFolderAttribute changeAttb = ChangeFolderAttribute.None;

            if (MyModuleType == ModuleType.TranscriptionModule)
            {
                if (SetNotificationInfoToOption(destCfgFolder, srcFolder))
                {
                    changeAttb = ChangeFolderAttribute.Notification;
                }

                if (SetPasswordInfoToOption(destCfgFolder, srcFolder))
                {
                    changeAttb = ChangeFolderAttribute.Password;
                }
            }

            return changeAttb;
        }

        /// <summary>
        /// Returns true as soon as any compared field differs. A null argument returns false, so it
        /// counts as "not different". Strings are compared by value with != on string.
        /// </summary>
        internal bool IsDiffFolderConfig(CfgFdFolder cfgFolder1, CfgFdFolder cfgFolder2)
        {
            if (cfgFolder1 == null || cfgFolder2 == null)
            {
                return false;
            }

            // All scalar option fields are compared first. Cheap integer checks come before the
            // longer string list.
            if (cfgFolder1.uiAutoDownload != cfgFolder2.uiAutoDownload
                || cfgFolder1.uiBuckup != cfgFolder2.uiBuckup
                || cfgFolder1.uiCleaning != cfgFolder2.uiCleaning
                || cfgFolder1.uiCleaningOption != cfgFolder2.uiCleaningOption
                || cfgFolder1.uiCleaningPeriod != cfgFolder2.uiCleaningPeriod
                || cfgFolder1.uiCleaningUnit != cfgFolder2.uiCleaningUnit
                || cfgFolder1.uiEnabled != cfgFolder2.uiEnabled
                || cfgFolder1.uiEncryption != cfgFolder2.uiEncryption
                || cfgFolder1.uiFormatConversion != cfgFolder2.uiFormatConversion
                || cfgFolder1.uiFormatConversionAudioFormat != cfgFolder2.uiFormatConversionAudioFormat
                || cfgFolder1.uiFormatConversionOriginalDeletion != cfgFolder2.uiFormatConversionOriginalDeletion
                || cfgFolder1.uiNotifiacation != cfgFolder2.uiNotifiacation
                || cfgFolder1.uiOwnership != cfgFolder2.uiOwnership
                || cfgFolder1.uiParent != cfgFolder2.uiParent
                || cfgFolder1.uiPurge != cfgFolder2.uiPurge
                || cfgFolder1.uiPurgePeriod != cfgFolder2.uiPurgePeriod
                || cfgFolder1.uiPurgeUnit != cfgFolder2.uiPurgeUnit
                || cfgFolder1.uiSyncFolderName != cfgFolder2.uiSyncFolderName
                || cfgFolder1.uiEncryptionFormat != cfgFolder2.uiEncryptionFormat
                || cfgFolder1.uiType != cfgFolder2.uiType)
            {
                return true;
            }

            // The string comparisons cover names, paths, the offline path, the password, the
            // document type, and each feature's user and group lists.
            if (cfgFolder1.strAutoDownloadGroup != cfgFolder2.strAutoDownloadGroup
                || cfgFolder1.strAutoDownloadUser != cfgFolder2.strAutoDownloadUser
                || cfgFolder1.strBuckupGroup != cfgFolder2.strBuckupGroup
                || cfgFolder1.strBuckupUser != cfgFolder2.strBuckupUser
                || cfgFolder1.strCleaningGroup != cfgFolder2.strCleaningGroup
                || cfgFolder1.strCleaningUser != cfgFolder2.strCleaningUser
                || cfgFolder1.strEnabledGroup != cfgFolder2.strEnabledGroup
                || cfgFolder1.strEnabledUser != cfgFolder2.strEnabledUser
                || cfgFolder1.strEncryptionGroup != cfgFolder2.strEncryptionGroup
                || cfgFolder1.strEncryptionUser != cfgFolder2.strEncryptionUser
                || cfgFolder1.strFormatConversionGroup != cfgFolder2.strFormatConversionGroup
                || cfgFolder1.strFormatConversionUser != cfgFolder2.strFormatConversionUser
                || cfgFolder1.strName != cfgFolder2.strName
                || cfgFolder1.strNameGroup != cfgFolder2.strNameGroup
                || cfgFolder1.strNameUser != cfgFolder2.strNameUser
                || cfgFolder1.strNotifiacationGroup != cfgFolder2.strNotifiacationGroup
                || cfgFolder1.strNotifiacationUser != cfgFolder2.strNotifiacationUser
                || cfgFolder1.strOfflinePath != cfgFolder2.strOfflinePath
                || cfgFolder1.strOwnershipGroup != cfgFolder2.strOwnershipGroup
                || cfgFolder1.strOwnershipUser != cfgFolder2.strOwnershipUser
                || cfgFolder1.strPassword != cfgFolder2.strPassword
                || cfgFolder1.strPasswordGroup != cfgFolder2.strPasswordGroup
                || cfgFolder1.strPasswordUser != cfgFolder2.strPasswordUser
                || cfgFolder1.strPath != cfgFolder2.strPath
                || cfgFolder1.strPathGroup != cfgFolder2.strPathGroup
                || cfgFolder1.strPathUser != cfgFolder2.strPathUser
                || cfgFolder1.strPurgeGroup != cfgFolder2.strPurgeGroup
                || cfgFolder1.strPurgeUser != cfgFolder2.strPurgeUser
                || cfgFolder1.strSyncFolderNameGroup != cfgFolder2.strSyncFolderNameGroup
                || cfgFolder1.strSyncFolderNameUser != cfgFolder2.strSyncFolderNameUser
                || cfgFolder1.strEncryptionFormatGroup != cfgFolder2.strEncryptionFormatGroup
                || cfgFolder1.strEncryptionFormatUser != cfgFolder2.strEncryptionFormatUser
                || cfgFolder1.strSupprotDocumentType != cfgFolder2.strSupprotDocumentType
                || cfgFolder1.strSupprotDocumentTypeGroup != cfgFolder2.strSupprotDocumentTypeGroup
                || cfgFolder1.strSupprotDocumentTypeUser != cfgFolder2.strSupprotDocumentTypeUser)
            {
                return true;
            }

            // Each nested FTP or mail block is compared only when both sides have it. If one side
            // has the block and the other has null, that is not treated as a difference.
            if (cfgFolder1.clsAlternativeAutoFTP != null && cfgFolder2.clsAlternativeAutoFTP != null)
            {
                if (cfgFolder1.clsAlternativeAutoFTP.strGroup != cfgFolder2.clsAlternativeAutoFTP.strGroup
                    || cfgFolder1.clsAlternativeAutoFTP.strUser != cfgFolder2.clsAlternativeAutoFTP.strUser
                    || cfgFolder1.clsAlternativeAutoFTP.uiEnable != cfgFolder2.clsAlternativeAutoFTP.uiEnable
                    || IsDiffFTPProfileLsit(cfgFolder1.clsAlternativeAutoFTP.arrFTPProfileList, cfgFolder2.clsAlternativeAutoFTP.arrFTPProfileList)
                    || cfgFolder1.clsAlternativeAutoFTP.uiFTPPrompt != cfgFolder2.clsAlternativeAutoFTP.uiFTPPrompt)
                {
                    return true;
                }
            }

            if (cfgFolder1.clsAlternativeAutoMail != null && cfgFolder2.clsAlternativeAutoMail != null)
            {
                if (cfgFolder1.clsAlternativeAutoMail.strGroup != cfgFolder2.clsAlternativeAutoMail.strGroup
                    || cfgFolder1.clsAlternativeAutoMail.strMailBody != cfgFolder2.clsAlternativeAutoMail.strMailBody
                    || cfgFolder1.clsAlternativeAutoMail.strMailSubject != cfgFolder2.clsAlternativeAutoMail.strMailSubject
                    || this.IsDiffEMailAddressList(cfgFolder1.clsAlternativeAutoMail.arrToList, cfgFolder2.clsAlternativeAutoMail.arrToList)
                    || this.IsDiffEMailAddressList(cfgFolder1.clsAlternativeAutoMail.arrCcList, cfgFolder2.clsAlternativeAutoMail.arrCcList)
                    || this.IsDiffEMailAddressList(cfgFolder1.clsAlternativeAutoMail.arrBccList, cfgFolder2.clsAlternativeAutoMail.arrBccList)
                    || cfgFolder1.clsAlternativeAutoMail.strUser != cfgFolder2.clsAlternativeAutoMail.strUser
                    || cfgFolder1.clsAlternativeAutoMail.uiEnable != cfgFolder2.clsAlternativeAutoMail.uiEnable
                    || cfgFolder1.clsAlternativeAutoMail.uiMailProfile != cfgFolder2.clsAlternativeAutoMail.uiMailProfile
                    || cfgFolder1.clsAlternativeAutoMail.uiMailPrompt != cfgFolder2.clsAlternativeAutoMail.uiMailPrompt)
                {
                    return true;
                }
            }

            if (cfgFolder1.clsAutoFTP != null && cfgFolder2.clsAutoFTP != null)
            {
                if (cfgFolder1.clsAutoFTP.strGroup != cfgFolder2.clsAutoFTP.strGroup
                    || cfgFolder1.clsAutoFTP.strUser != cfgFolder2.clsAutoFTP.strUser
                    || cfgFolder1.clsAutoFTP.uiEnable != cfgFolder2.clsAutoFTP.uiEnable
                    || IsDiffFTPProfileLsit(cfgFolder1.clsAutoFTP.arrFTPProfileList, cfgFolder2.clsAutoFTP.arrFTPProfileList)
                    || cfgFolder1.clsAutoFTP.uiFTPPrompt != cfgFolder2.clsAutoFTP.uiFTPPrompt)
                {
                    return true;
                }
            }

            if (cfgFolder1.clsAutoMail != null && cfgFolder2.clsAutoMail != null)
            {
                if (cfgFolder1.clsAutoMail.strGroup != cfgFolder2.clsAutoMail.strGroup
                    || cfgFolder1.clsAutoMail.strMailBody != cfgFolder2.clsAutoMail.strMailBody
                    || cfgFolder1.clsAutoMail.strMailSubject != cfgFolder2.clsAutoMail.strMailSubject
                    || this.IsDiffEMailAddressList(cfgFolder1.clsAutoMail.arrToList, cfgFolder2.clsAutoMail.arrToList)
                    || this.IsDiffEMailAddressList(cfgFolder1.clsAutoMail.arrCcList, cfgFolder2.clsAutoMail.arrCcList)
                    || this.IsDiffEMailAddressList(cfgFolder1.clsAutoMail.arrBccList, cfgFolder2.clsAutoMail.arrBccList)
                    || cfgFolder1.clsAutoMail.strUser != cfgFolder2.clsAutoMail.strUser
                    || cfgFolder1.clsAutoMail.uiEnable != cfgFolder2.clsAutoMail.uiEnable
                    || cfgFolder1.clsAutoMail.uiMailProfile != cfgFolder2.clsAutoMail.uiMailProfile
                    || cfgFolder1.clsAutoMail.uiMailPrompt != cfgFolder2.clsAutoMail.uiMailPrompt)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Judge if the input two e-mail address lists are same or not. Two lists are same if and only if which meet the following conditions:
        /// 1. Lists are the same size. 
        /// 2. every item in the lists are all the same in order. 
        /// 3. every item in the lists has the same name, address, entry id, notes address book, notes id, type and profile.
        /// </summary>
        /// <param name="arrEMailAddressList1">One of the e-mail address lists to be judged.</param>
        /// <param name="arrEMailAddressList2">The other list to be judged.</param>
        /// <returns></returns>
        internal bool IsDiffEMailAddressList(ArrayList arrEMailAddressList1, ArrayList arrEMailAddressList2)
        {
            // Both lists are read without a null check, so callers must pass non-null lists. Two
            // empty lists are equal and return false.
            if (arrEMailAddressList1.Count != arrEMailAddressList2.Count)
            {
                //condition No.1
                return true;
            }
            else
            {
                // The comparison is order-sensitive: [A, B] and [B, A] count as different even
                // though they hold the same entries. Every element must be a CfgWfMailAddressInfo,
                // or the cast throws.
                for (int i = 0; i < arrEMailAddressList1.Count; i++)
                {
                    CfgWfMailAddressInfo info1 = (CfgWfMailAddressInfo)arrEMailAddressList1[i];
                    CfgWfMailAddressInfo info2 = (CfgWfMailAddressInfo)arrEMailAddressList2[i];

                    if (info1.strName != info2.strName ||
                        info1.strEmailAddress != info2.strEmailAddress ||
                        info1.strEntryId != info2.strEntryId ||
                        info1.strNotesAddressBook != info2.strNotesAddressBook ||
                        info1.strNotesId != info2.strNotesId ||
                        info1.strType != info2.strType ||
                        info1.uiProfile != info2.uiProfile)
                    {
                        //condition No.2, No.3
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Judge if the input two FTP profile lists are same or not. Two lists are same if and only if which meet the following conditions:
        /// 1. Lists are the same size. 
        /// 2. every item in the lists are all the same in order. 
        /// 3. every item in the lists has the same name, address and profile.
        /// </summary>
        /// <param name="arrFTPProfileList1">One of the FTP profile lists to be judged.</param>
        /// <param name="arrFTPProfileList2">The other list to be judged.</param>
        /// <returns></returns>
        internal bool IsDiffFTPProfileLsit(ArrayList arrFTPProfileList1, ArrayList arrFTPProfileList2)
        {
            // Same rules as the e-mail list comparison: sizes first, then each position in turn.
            // Both lists must be non-null, and every element must be a CfgWfFTPInfo.
            if (arrFTPProfileList1.Count != arrFTPProfileList2.Count)
            {
                //condition No.1
                return true;
            }
            else
            {
                for (int i = 0; i < arrFTPProfileList1.Count; i++)
                {
                    CfgWfFTPInfo info1 = (CfgWfFTPInfo)arrFTPProfileList1[i];
                    CfgWfFTPInfo info2 = (CfgWfFTPInfo)arrFTPProfileList2[i];

                    // Only name, address and profile number are compared. Any other CfgWfFTPInfo
                    // fields do not affect the result.
                    if (info1.strName != info2.strName ||
                        info1.strAddress != info2.strAddress ||
                        info1.uiProfile != info2.uiProfile)
                    {
                        //condition No.2, No.3
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Recomputes date, file count, size and size on disk for a Folder and stores them on it.
        /// It returns false only for a null folder.
        /// </summary>
        internal bool UpdateFolderGeneralData(Folder folder)
        {
            if (folder == null)
            {
                return false;
            }

            // The current creation date is the fallback. If an offline network target is skipped,
            // the folder keeps its old date while the counts reset to zero.
            DateTime createDate = folder.CratedDate;
            long contents = 0;
            long size = 0;
            long sizeOnDisk = 0;

            bool isNetwork = Folder.IsNetworkFolder(folder.TargetPath);

            // A local folder is always scanned. A network folder is scanned only when it is
            // reachable.
            if (!isNetwork || Folder.IsOnline(folder.TargetPath))
            {
                GetFolderSize(out contents, out size, out sizeOnDisk, out createDate, folder.TargetPath, folder.Extentions);
            }

			// For network folders, files in the offline path are added to the totals. For example,
			// 3 files online plus 2 offline give Contents = 5.
			if (isNetwork && !string.IsNullOrEmpty(folder.OfflinePath) && Directory.Exists(folder.OfflinePath))
			{
				DateTime date = DateTime.MinValue;
				long conti = 0, siz = 0, sizDisk = 0;

				// The offline scan's creation date is discarded. The folder date comes only from
				// the target path.
				GetFolderSize(out conti, out siz, out sizDisk, out date, folder.OfflinePath, folder.Extentions);

				contents += conti;
				size += siz;
				sizeOnDisk += sizDisk;
			}

            folder.CratedDate = createDate;
            folder.Contents = contents;
            folder.Size = size;
            folder.SizeOnDisk = sizeOnDisk;

            return true;
        }
        /// <summary>
        /// Same as UpdateFolderGeneralData, but sizes come from the client-device file API. There
        /// is no offline path merge.
        /// </summary>
        internal bool UpdateFolderGeneralData_DeviceVPN(Folder folder)
        {
            if (folder == null)
            {
                return false;
            }

            DateTime createDate = folder.CratedDate;
            long contents = 0;
            long size = 0;
            long sizeOnDisk = 0;

            bool isNetwork = Folder.IsNetworkFolder(folder.TargetPath);

            if (!isNetwork || Folder.IsOnline(folder.TargetPath))
            {
                GetFolderSize_DeviceVPN(out contents, out size, out sizeOnDisk, out createDate, folder.TargetPath, folder.Extentions);
            }
            folder.CratedDate = createDate;
            folder.Contents = contents;
            folder.Size = size;
            folder.SizeOnDisk = sizeOnDisk;

            return true;
        }
        /// <summary>
        /// Copies cached size statistics from the managed Folder onto folderRef. The statistics are
        /// computed first if they have not been computed yet. It returns true even when no Folder
        /// matches the reference's IDString; in that case folderRef is left unchanged.
        /// </summary>
        internal bool SetFolderGeneralData(FolderReference folderRef)
        {
            if (folderRef == null 
                || folderRef.TargetPath == null 
                || folderRef.TargetPath.PathIs == null)
            {
                return false;
            }

            Folder folder = GetFolder(folderRef.IDString);

            if (folder != null)
            {
                // DateTime.MinValue marks statistics that have not been computed yet. After the
                // first computation, later calls reuse the stored values without rescanning the
                // disk.
                if (folder.CratedDate == DateTime.MinValue)
                {
                    //其實最終都是一樣的.. 無論是網路裝置端目錄							
                    if (this.IsDeviceFolder(folder) && RemoteSession.IsVpnMode)
                    {
                        UpdateFolderGeneralData_DeviceVPN(folder);
                    }
                    else
                    {
                        UpdateFolderGeneralData(folder);
                    }
                }

                // These values are copied every time, so the reference always reflects the
                // Folder's cached statistics.
                folderRef.CratedDate = folder.CratedDate;
                folderRef.Contents = folder.Contents;
                folderRef.Size = folder.Size;
                folderRef.SizeOnDisk = folder.SizeOnDisk;
            }

            return true;
        }

        /// <summary>
        /// Combines the two 32-bit halves of a FILETIME into one 64-bit tick count for
        /// DateTime.FromFileTime.
        /// </summary>
        public static long FILETIMEtoLong(System.Runtime.InteropServices.ComTypes.FILETIME fileTime)
        {
            long lRetVal = 0;
            try
            {
                // The low half is cast to uint to prevent sign extension. For example, high = 1
                // and low = -1 (0xFFFFFFFF) give 4294967296 | 4294967295 = 8589934591. Without the
                // cast, the int -1 would widen to a long of -1 and the OR would yield -1.
                lRetVal = (long)fileTime.dwHighDateTime << 32 | (uint)fileTime.dwLowDateTime;
            }
            catch (Exception ex)
            {
                Logging.Error(CLASSNAME, "FILETIMEtoLong", ex.Message);
            }

            return lRetVal;
        }

        /// <summary>
        /// Scans only the top level of folderPath. It sums file sizes, counts files whose extension
        /// is in extentions, and estimates size on disk through a SetupAPI disk-space list. It
        /// returns false only for an empty path or a null extension list. Exceptions are logged and
        /// true is still returned, with whatever totals were reached.
        /// </summary>
        internal bool GetFolderSize(out long contents, out long size, out long sizeOnDisk, out DateTime createDate, string folderPath, ArrayList extentions)
        {
            contents = 0;
            size = 0;
            sizeOnDisk = 0;
            // DateTime.Now is what the caller receives if no "." entry is found during the scan.
            createDate = DateTime.Now;

            if (string.IsNullOrEmpty(folderPath) || extentions == null)
            {
                return false;
            }

            try
            {
                //Get Device Folder
                bool isDeviceFolder = IsDeviceFolder(folderPath);

                //Get disk space
                IntPtr diskSpaceList = SetupCreateDiskSpaceList(IntPtr.Zero, 0, 1u);

                // Builds the search pattern with exactly one separator. For example, C:\Dict and
                // C:\Dict\ both become C:\Dict\*.*.
                string wildcardPath = folderPath.EndsWith("\\") ? (folderPath + "*.*") : (folderPath + "\\*.*");
                FileOperationProcessor.WIN32_FIND_DATA findFileData;
                IntPtr findHandle = FindFirstFile(wildcardPath, out findFileData);

                // An invalid handle, such as a missing or empty directory, skips the loop. The
                // totals then stay zero and sizeOnDisk ends equal to size.
                if (findHandle != INVALID_HANDLE_VALUE)
                {
                    do
                    {
                        // Subdirectories are not entered. The "." entry is the folder itself, so
                        // its creation time is used as the folder's creation date.
                        if ((findFileData.dwFileAttributes & FILE_ATTRIBUTE_DIRECTORY) == FILE_ATTRIBUTE_DIRECTORY)
                        {
                            //is directory
							//碰到目錄就跳過
                            if (findFileData.cFileName == ".")
                            {
                                //當檔名為(.)時，法取得【建立日期】...
                                createDate = DateTime.FromFileTime(FILETIMEtoLong(findFileData.ftCreationTime));
                            }
                        }
                        else
                        {
                            //is file
                            string fullName = Path2.Combine(folderPath, findFileData.cFileName);
                            long fileSize = findFileData.nFileSizeHigh * FileOperationProcessor.OPTIONMNG_FOLDER_TYPE_INVALID + findFileData.nFileSizeLow;
                            // Every file adds to size, whether or not its extension is counted in
                            // contents.
                            size += fileSize;

                            //add disk space
                            if (diskSpaceList != IntPtr.Zero)
                            {
                                // Each file is registered with the disk-space list, so the drive
                                // query later can return the space the files actually take on
                                // disk.
                                SetupAddToDiskSpaceList(diskSpaceList, fullName, (UInt64)fileSize, 0u, IntPtr.Zero, 0);
                            }

                            // Path.GetExtension includes the leading dot, and the match ignores
                            // case. List entries must therefore be in the dotted form.
                            string fileExtension = Path.GetExtension(findFileData.cFileName);
                            if (fileExtension != null)
                            {
                                foreach (string orgFileExtention in extentions)
                                {
                                    if (string.Compare(fileExtension, orgFileExtention, true) == 0)
                                    {
                                        // On device folders, a matching extension alone counts the
                                        // file.
                                        if (isDeviceFolder)
                                        {
                                            contents++;
                                            break;
                                        }

                                        // Elsewhere, a file is counted only if its management file
                                        // exists next to it. The break stops checking the
                                        // remaining extensions either way.
                                        string managementFile = DictationXML.GetManagementFileName(fullName);

                                        //mgt file should exist for the file to be counted
                                        if (!File.Exists(managementFile))
                                        {
                                            break;
                                        }

                                        contents++;
                                        break;
                                    }
                                }
                            }
                        }
                    } while (FindNextFile(findHandle, out findFileData));

                    FindClose(findHandle);
                }

                // The logical size is the fallback for size on disk. It is kept if the disk-space
                // list was not created, the drive path is empty, or the query fails.
                sizeOnDisk = size;
                if (diskSpaceList != IntPtr.Zero)
                {
                    UInt64 onDiskSize = 0;
                    string driveNamePath = Path2.GetDrivePathNoSeparator(folderPath);
                    if (driveNamePath.Length > 0)
                    {
                        // Asks how much space the listed files need on the folder's drive, and
                        // uses that figure when the query succeeds.
                        bool boRet = SetupQuerySpaceRequiredOnDrive(diskSpaceList, driveNamePath, out onDiskSize, IntPtr.Zero, 0);
                        if (boRet)
                        {
                            sizeOnDisk = (long)onDiskSize;
                        }
                    }

                    // The disk-space list is destroyed here after the query, but only if it was
                    // created.
                    SetupDestroyDiskSpaceList(diskSpaceList);
                }
            }
            catch (Exception ex)
            {
                // The error is only logged. The method still returns true with the totals gathered
                // before the failure.
                Logging.Error(CLASSNAME, "GetFolderSize", string.Empty, ex);
            }

            return true;
        }
        /// <summary>
        /// The client-device version of GetFolderSize. Creation time, the file list and each file's
        /// sizes come from ClientDeviceDirectory and ClientDeviceFile. Every call has its own
        /// try/catch, so a single failing file is logged and the rest are still totalled.
        /// </summary>
        internal bool GetFolderSize_DeviceVPN(out long contents, out long size, out long sizeOnDisk, out DateTime createDate, string folderPath, ArrayList extentions)
        {
            contents = 0;
            size = 0;
            sizeOnDisk = 0;
            createDate = DateTime.Now;

            if (string.IsNullOrEmpty(folderPath) || extentions == null)
            {
                return false;
            }
            //Get Date
            try
            {
                // If the device call throws, createDate stays DateTime.Now.
                createDate = ClientDeviceDirectory.GetCreationTime(folderPath);
            }
            catch (Exception ex)
            {
                Logging.Error(CLASSNAME, "GetFolderSize_VPN", string.Format("CreateDate({0})", folderPath), ex);
            }

            // If the listing fails, the empty array leaves all totals at zero.
            string[] files = new string[0];
            try
            {
                files = ClientDeviceDirectory.GetFiles(folderPath);
            }
            catch (Exception ex)
            {
                Logging.Error(CLASSNAME, "GetFolderSize_VPN", string.Format("GetFiles({0})", folderPath), ex);
            }
            foreach (string file in files)
            {
                try
                {
                    // Size and size on disk are read separately. A file can add to one total and
                    // not the other if only one call fails.
                    size += ClientDeviceFile.Length(file);
                }
                catch (Exception ex)
                {
                    Logging.Error(CLASSNAME, "GetFolderSize_VPN", string.Format("Length({0})", file), ex);
                }

                try
                {
                    sizeOnDisk += ClientDeviceFile.SizeOnDisk(file);
                }
                catch (Exception ex)
                {
                    Logging.Error(CLASSNAME, "GetFolderSize_VPN", string.Format("SizeOnDisk({0})", file), ex);
                }

                string fileExtension = Path.GetExtension(file);
                // No management file check and no break here. A file is counted once for each list
                // entry its extension matches, so an extension listed twice counts each matching
                // file twice.
                foreach (string orgFileExtention in extentions)
                {
                    if (string.Compare(fileExtension, orgFileExtention, true) == 0)
                    {
                        contents++;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Builds the tree from folder type 0u.
        /// </summary>
        internal bool MakeFolderReferenceTree(out List<FolderReference> folderReferenceList)
        {
            return MakeFolderReferenceTree(out folderReferenceList, 0u);
        }

        /// <summary>
        /// Resolves the path to a folder type through the design facade, then builds the tree from
        /// that type.
        /// </summary>
        internal bool MakeFolderReferenceTree(out List<FolderReference> folderReferenceList, string rootFolderPath)
        {
            uint folderType = folderDesignFacade.FindFolderType(rootFolderPath);
            return MakeFolderReferenceTree(out folderReferenceList, folderType);
        }

        /// <summary>
        /// Puts a single root FolderReference into folderReferenceList and hangs every descendant
        /// off its SubFolders. The list therefore holds one element when the method succeeds, and
        /// none when the root reference cannot be built.
        /// </summary>
        internal bool MakeFolderReferenceTree(out List<FolderReference> folderReferenceList, uint rootFolderType)
        {
            folderReferenceList = new List<FolderReference>();

            FolderType innerFolderType = folderDesignFacade.GetInnerFolderType(rootFolderType);
            FolderReference folderRef = null;
            // The PC root is given a fresh reference of its own. Every other root comes from
            // GetPCFolderReference.
            if (innerFolderType == FolderType.PCRoot)
            {
                folderRef = new FolderReference(FolderType.PCRoot);
            }
            else
            {
                GetPCFolderReference(out folderRef, rootFolderType, false);
            }

            if (folderRef == null)
            {
                return false;
            }

            folderReferenceList.Add(folderRef);

            // The first level of children is handled here so that subfolder display names can be
            // checked. Deeper levels go through GetSubFolderReference.
            FolderManageInfo[] subFolderInfoList = folderDesignFacade.GetSubFolders(rootFolderType);

            foreach (FolderManageInfo subFolderInfo in subFolderInfoList)
            {
                try
                {
                    FolderReference subFolderRef = null;
                    // Children whose reference cannot be built are skipped. An exception while
                    // handling one child is logged, and the loop moves on to its siblings.
                    if (GetPCFolderReference(out subFolderRef, subFolderInfo.FolderType, false))
                    {
                        if (subFolderRef.FolderType == FolderType.SubFolder)
                        {
                            //重新計算名稱
                            string dirName = System.IO.Path.GetFileName(subFolderRef.TargetPath.PathIs);
                            // A SubFolder's display name is reset to the last segment of its
                            // target path whenever the two differ. This check runs only for direct
                            // children of the root.
                            if (dirName != subFolderRef.TargetName.NameIs)
                            {
                                Logging.Warn(CLASSNAME, "MakeFolderReferenceTree", "SubFolder name diff name={0}, path={1}", subFolderRef.TargetName.NameIs, dirName);
                                subFolderRef.TargetName.NameIs = dirName;
                            }
                        }

                        // SubFolders is created only when the first child is added, so a folder
                        // with no children keeps it null.
                        if (folderRef.SubFolders == null)
                        {
                            folderRef.SubFolders = new List<FolderReference>();
                        }

                        folderRef.SubFolders.Add(subFolderRef);
                        GetSubFolderReference(subFolderInfo.FolderType, subFolderRef);
                    }
                }
                catch (Exception ex)
                {
                    Logging.Error(CLASSNAME, "GetSubFolderReference", string.Empty, ex);
                }
            }
            return true;
        }

        /// <summary>
        /// Recursively attaches every descendant of parentFolderType to parentFolderRef.SubFolders.
        /// Children that fail are skipped, and the method always returns Success.
        /// </summary>
        internal ResultCode GetSubFolderReference(uint parentFolderType, FolderReference parentFolderRef)
        {
            FolderManageInfo[] subFolderInfoList = folderDesignFacade.GetSubFolders(parentFolderType);

            foreach (FolderManageInfo subFolderInfo in subFolderInfoList)
            {
                try
                {
                    FolderReference subFolderRef = null;
                    if (GetPCFolderReference(out subFolderRef, subFolderInfo.FolderType, false))
                    {
                        if (parentFolderRef.SubFolders == null)
                        {
                            parentFolderRef.SubFolders = new List<FolderReference>();
                        }

                        parentFolderRef.SubFolders.Add(subFolderRef);
                        // The recursion goes depth first, using each child's own folder type. Its
                        // result is not checked.
                        this.GetSubFolderReference(subFolderInfo.FolderType, subFolderRef);
                    }
                }
                catch (Exception ex)
                {
                    Logging.Error(CLASSNAME, "GetSubFolderReference", string.Empty, ex);
                }
            }

            return ResultCode.Success;
        }

        #endregion
    }
}

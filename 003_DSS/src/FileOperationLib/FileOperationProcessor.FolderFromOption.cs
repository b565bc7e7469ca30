/*
 * Translates per-folder settings between an option record (CfgFdFolder) and the attribute objects
 * of a FolderReference, and also copies settings from one option record into another. Each
 * Get...FromOptioin method resolves the folder's base type through folderDesignFacade and asks
 * IsSupported whether the attribute applies for MyModuleType. It then either nulls the attribute
 * or replaces it with a new object filled from option fields. CopyFolderDataFromOption runs those
 * getters one after another for a whole folder. The Set...ToOption methods go the other way: they
 * skip absent or locked attributes and report whether any option field actually changed.
 */
using System;
using System.Collections;
using DSS.FolderLib;
using DSS.FileOperationLib.FolderAttributes;

namespace DSS.FileOperationLib
{
    /// <summary>
    /// フォルダ操作のための共通処理内部クラス
    /// </summary>
    internal partial class FileOperationProcessor
    {
        /// <summary>
        /// 自動FTP送信情報をオプションから取得する処理
        /// </summary>
        /// <param name="srcCfgFolder">コピー元フォルダ情報</param>
        /// <param name="destFolder">コピー先フォルダ情報</param>
        internal void GetAutoSubmitForFTPInfoFromOptioin(OptionManagement.CfgFdFolder srcCfgFolder, FolderReference destFolder)
        {
            // Support is decided on the type returned here, not on the raw uiType value. Every
            // getter in this code resolves the type the same way, with true as the second
            // argument.
            FolderType realFolderType = folderDesignFacade.GetBaseInnerType(srcCfgFolder.uiType, true);

            // サポートしているフォルダか
            if (IsSupported.AutoSubmitForFTP(MyModuleType, realFolderType) == SupportKind.NotSupported)
            {
                // An unsupported attribute is removed from the destination instead of keeping an
                // older value. After this call, a null AutoSubmitForFTP means either the folder
                // type does not support it or there is no FTP option data.
                destFolder.AutoSubmitForFTP = null;
                return;
            }
            // Even a supported folder gets a null attribute when the option record has no FTP
            // block. The assignments below dereference clsAutoFTP, so this check must stay ahead
            // of them.
            if (srcCfgFolder.clsAutoFTP == null)
            {
                destFolder.AutoSubmitForFTP = null;
                return;
            }

            // A new object is built on every call, so nothing from a previous AutoSubmitForFTP
            // survives. Enabled is true for any uiEnable other than OPERATION_STOP, and Prompt is
            // true for any uiFTPPrompt other than PROMPT_NO. Locked is true when strGroup or
            // strUser differs from the empty string, and a null string also differs, so it locks
            // too. Example: strGroup "" and strUser "x" gives Locked true.
            destFolder.AutoSubmitForFTP = new DSS.FileOperationLib.FolderAttributes.AutoSubmitForFTP();

            // 有効
            destFolder.AutoSubmitForFTP.Enabled = (srcCfgFolder.clsAutoFTP.uiEnable == ((uint)optINI.OPERATION_FOLDER_DEF.OPERATION_STOP)) ? false : true;
            // ロック
            destFolder.AutoSubmitForFTP.Locked = ((srcCfgFolder.clsAutoFTP.strGroup != "") || (srcCfgFolder.clsAutoFTP.strUser != "")) ? true : false;
            // 確認メッセージ
            destFolder.AutoSubmitForFTP.Prompt = (srcCfgFolder.clsAutoFTP.uiFTPPrompt == ((uint)optINI.PROMPT_FOLDER_DEF.PROMPT_NO)) ? false : true;

            // FTPData must exist before Profiles is assigned at the end of the method.
            destFolder.AutoSubmitForFTP.FTPData = new FTPData();

            //コンテンツ
            FTPProfileList ftpProfileList;
            // The raw option list arrFTPProfileList is converted into an FTPProfileList by the
            // shared utility, which is also given MyOptionmanager. The converted list becomes the
            // attribute's profile list.
            FileOperationUtilities.ConvertFTPProfileFromOption(srcCfgFolder.clsAutoFTP.arrFTPProfileList, out ftpProfileList, MyOptionmanager);
            destFolder.AutoSubmitForFTP.FTPData.Profiles = ftpProfileList;
        }
        /// <summary>
        /// 自動FTP送信（代替）情報をオプションから取得する処理
        /// </summary>
        /// <param name="srcCfgFolder">コピー元フォルダ情報</param>
        /// <param name="destFolder">コピー先フォルダ情報</param>
        internal void GetAutoSubmitForFTPAlternativeInfoFromOptioin(OptionManagement.CfgFdFolder srcCfgFolder, FolderReference destFolder)
        {
            // Same flow as the primary FTP getter, but it uses the alternative support check and
            // the clsAlternativeAutoFTP option block. It still builds an AutoSubmitForFTP object.
            FolderType realFolderType = folderDesignFacade.GetBaseInnerType(srcCfgFolder.uiType, true);

            // サポートしているフォルダか
            if (IsSupported.AutoSubmitForFTPAlternative(MyModuleType, realFolderType) == SupportKind.NotSupported)
            {
                // The folder type does not support the alternative FTP attribute, so it is
                // cleared.
                destFolder.AutoSubmitForFTPAlternative = null;
                return;
            }
            // Without alternative FTP option data the attribute stays null. This check must come
            // before any field of clsAlternativeAutoFTP is read.
            if (srcCfgFolder.clsAlternativeAutoFTP == null)
            {
                destFolder.AutoSubmitForFTPAlternative = null;
                return;
            }

            // Enabled, Locked and Prompt follow the same rules as the primary FTP attribute. A
            // non-STOP value enables it, a non-PROMPT_NO value prompts, and a non-empty or null
            // group or user string locks it.
            destFolder.AutoSubmitForFTPAlternative = new DSS.FileOperationLib.FolderAttributes.AutoSubmitForFTP();

            // 有効
            destFolder.AutoSubmitForFTPAlternative.Enabled = (srcCfgFolder.clsAlternativeAutoFTP.uiEnable == ((uint)optINI.OPERATION_FOLDER_DEF.OPERATION_STOP)) ? false : true;
            // ロック
            destFolder.AutoSubmitForFTPAlternative.Locked = ((srcCfgFolder.clsAlternativeAutoFTP.strGroup != "") || (srcCfgFolder.clsAlternativeAutoFTP.strUser != "")) ? true : false;
            // 確認メッセージ
            destFolder.AutoSubmitForFTPAlternative.Prompt = (srcCfgFolder.clsAlternativeAutoFTP.uiFTPPrompt == ((uint)optINI.PROMPT_FOLDER_DEF.PROMPT_NO)) ? false : true;

            // The FTPData container is created before its profile list is filled.
            destFolder.AutoSubmitForFTPAlternative.FTPData = new FTPData();

            //コンテンツ
            FTPProfileList ftpProfileList;
            // The alternative block's profile list goes through the same conversion utility as the
            // primary one.
            FileOperationUtilities.ConvertFTPProfileFromOption(srcCfgFolder.clsAlternativeAutoFTP.arrFTPProfileList, out ftpProfileList, MyOptionmanager);
            destFolder.AutoSubmitForFTPAlternative.FTPData.Profiles = ftpProfileList;
        }

        /// <summary>
        /// 有効状態情報をオプションから取得する処理
        /// </summary>
        /// <param name="srcCfgFolder">コピー元フォルダ情報</param>
        /// <param name="destFolder">コピー先フォルダ情報</param>
        internal void GetEnabledInfoFromOptioin(OptionManagement.CfgFdFolder srcCfgFolder, FolderReference destFolder)
        {
            // Resolves the base folder type that the Enabled support check uses.
            FolderType realFolderType = folderDesignFacade.GetBaseInnerType(srcCfgFolder.uiType, true);

            // サポートしているフォルダか
            if (IsSupported.Enabled(MyModuleType, realFolderType) == SupportKind.NotSupported)
            {
                // Unlike the other getters, an unsupported folder does not get a null here.
                // Enabled is always set to an object, marked disabled and locked, so code reading
                // destFolder.Enabled after this call gets a non-null value.
                destFolder.Enabled = new EnableStatus();
                destFolder.Enabled.Enabled = false;
                destFolder.Enabled.Locked = true;
                return;
            }

            // For supported folders the state comes straight from CfgFdFolder fields, with no
            // sub-object to check for null. uiEnabled equal to OPERATION_STOP gives false, any
            // other value gives true. Locked follows strEnabledGroup or strEnabledUser being
            // non-empty.
            destFolder.Enabled = new EnableStatus();

            // 有効
            destFolder.Enabled.Enabled = (srcCfgFolder.uiEnabled == ((uint)optINI.OPERATION_FOLDER_DEF.OPERATION_STOP)) ? false : true;
            // ロック
            destFolder.Enabled.Locked = ((srcCfgFolder.strEnabledGroup != "") || (srcCfgFolder.strEnabledUser != "")) ? true : false;
        }
        /// <summary>
        /// 通知状態情報をオプションから取得する処理
        /// </summary>
        /// <param name="srcCfgFolder">コピー元フォルダ情報</param>
        /// <param name="destFolder">コピー先フォルダ情報</param>
        internal void GetNotificationInfoFromOptioin(OptionManagement.CfgFdFolder srcCfgFolder, FolderReference destFolder)
        {
            // Resolves the base type used for the notification support check.
            FolderType realFolderType = folderDesignFacade.GetBaseInnerType(srcCfgFolder.uiType, true);

            // サポートしているフォルダか
            if (IsSupported.Notification(MyModuleType, realFolderType) == SupportKind.NotSupported)
            {
                // Notification is cleared for folder types that do not support it.
                destFolder.Notification = null;
                return;
            }

            // There is no option-data null check here because the values live directly on
            // CfgFdFolder (uiNotifiacation and its group and user strings), not in a sub-object.
            // Only OPERATION_STOP disables the attribute.
            destFolder.Notification = new DSS.FileOperationLib.FolderAttributes.Notification();

            // 有効
            destFolder.Notification.Enabled = (srcCfgFolder.uiNotifiacation == ((uint)optINI.OPERATION_FOLDER_DEF.OPERATION_STOP)) ? false : true;
            // ロック
            destFolder.Notification.Locked = ((srcCfgFolder.strNotifiacationGroup != "") || (srcCfgFolder.strNotifiacationUser != "")) ? true : false;
        }
        /// <summary>
        /// オーナーシップ情報をオプションから取得する処理
        /// </summary>
        /// <param name="srcCfgFolder">コピー元フォルダ情報</param>
        /// <param name="destFolder">コピー先フォルダ情報</param>
        internal void GetOwnershipInfoFromOptioin(OptionManagement.CfgFdFolder srcCfgFolder, FolderReference destFolder)
        {
            // Resolves the base type used for the ownership support check.
            FolderType realFolderType = folderDesignFacade.GetBaseInnerType(srcCfgFolder.uiType, true);
            // サポートしているフォルダか
            if (IsSupported.Ownership(MyModuleType, realFolderType) == SupportKind.NotSupported)
            {
                // Ownership is cleared for folder types that do not support it.
                destFolder.Ownership = null;
                return;
            }

            // Enabled comes from uiOwnership, false only for OPERATION_STOP. Locked is set when
            // strOwnershipGroup or strOwnershipUser is non-empty.
            destFolder.Ownership = new DSS.FileOperationLib.FolderAttributes.Ownership();

            // 有効
            destFolder.Ownership.Enabled = (srcCfgFolder.uiOwnership == ((uint)optINI.OPERATION_FOLDER_DEF.OPERATION_STOP)) ? false : true;
            // ロック
            destFolder.Ownership.Locked = ((srcCfgFolder.strOwnershipGroup != "") || (srcCfgFolder.strOwnershipUser != "")) ? true : false;
        }
        /// <summary>
        /// パスワード情報をオプションから取得する処理
        /// </summary>
        /// <param name="srcCfgFolder">コピー元フォルダ情報</param>
        /// <param name="destFolder">コピー先フォルダ情報</param>
        internal void GetPasswordInfoFromOptioin(OptionManagement.CfgFdFolder srcCfgFolder, FolderReference destFolder)
        {
            // Resolves the base type used for the password support check.
            FolderType realFolderType = folderDesignFacade.GetBaseInnerType(srcCfgFolder.uiType, true);

            // サポートしているフォルダか
            if (IsSupported.Password(MyModuleType, realFolderType) == SupportKind.NotSupported)
            {
                // Password is cleared for folder types that do not support it.
                destFolder.Password = null;
                return;
            }

            // A new Password object replaces any earlier one.
            destFolder.Password = new DSS.FileOperationLib.FolderAttributes.Password();

            // This getter reads no enabled field for the password, so Enabled is true for every
            // supported folder. The password string itself is passed through unchanged from
            // strPassword.
            destFolder.Password.Enabled = true;
            // ロック
            destFolder.Password.Locked = ((srcCfgFolder.strPasswordGroup != "") || (srcCfgFolder.strPasswordUser != "")) ? true : false;
            // パスワード
            destFolder.Password.PasswordIs = srcCfgFolder.strPassword;
        }
        /// <summary>
        /// 暗号化方式設定をオプションから取得する処理
        /// </summary>
        /// <param name="srcCfgFolder">コピー元フォルダ情報</param>
        /// <param name="destFolder">コピー先フォルダ情報</param>
        internal void GetEncryptionFormatInfoFromOption(OptionManagement.CfgFdFolder srcCfgFolder, FolderReference destFolder)
        {
            // Resolves the base type used for the encryption-format support check.
            FolderType realFolderType = folderDesignFacade.GetBaseInnerType(srcCfgFolder.uiType, true);

            // サポートしているフォルダか
            if (IsSupported.EncryptionFormat(MyModuleType, realFolderType) == SupportKind.NotSupported)
            {
                // EncryptionFormat is cleared for folder types that do not support it.
                destFolder.EncryptionFormat = null;
                return;
            }

            destFolder.EncryptionFormat = new DSS.FileOperationLib.FolderAttributes.EncryptionFormat();

            // Enabled is fixed to true for supported folders, because no enabled field is read for
            // this attribute.
            destFolder.EncryptionFormat.Enabled = true;
            // ロック
            destFolder.EncryptionFormat.Locked = ((srcCfgFolder.strEncryptionFormatGroup != "") || (srcCfgFolder.strEncryptionFormatUser != "")) ? true : false;

            // 暗号化方式設定
            if (srcCfgFolder.uiEncryptionFormat == (uint)optINI.ENCRYPTION_FORMAT.ENCRIPTION_FORMAT_XMDSS2)
            {
                // Only ENCRIPTION_FORMAT_XMDSS2 maps to High.
                destFolder.EncryptionFormat.EncryptionFormatIs = OptionManagement.EncryptionFormatType.High;
            }
            else
            {
                // Every other uiEncryptionFormat value, including numbers outside that enum, falls
                // back to Standard.
                destFolder.EncryptionFormat.EncryptionFormatIs = OptionManagement.EncryptionFormatType.Standard;
            }
        }
        /// <summary>
        /// 対象文書種類情報をオプションから取得する処理
        /// </summary>
        /// <param name="srcCfgFolder">コピー元フォルダ情報</param>
        /// <param name="destFolder">コピー先フォルダ情報</param>
        internal void GetSupprotDocumentTypeInfoFromOptioin(OptionManagement.CfgFdFolder srcCfgFolder, FolderReference destFolder)
        {
            // Resolves the base type used for the document-type support check.
            FolderType realFolderType = folderDesignFacade.GetBaseInnerType(srcCfgFolder.uiType, true);

            // サポートしているフォルダか
            if (IsSupported.DocumentType(MyModuleType, realFolderType) == SupportKind.NotSupported)
            {
                // SupprotDocumentType is cleared for folder types that do not support it.
                destFolder.SupprotDocumentType = null;
                return;
            }

            destFolder.SupprotDocumentType = new DSS.FileOperationLib.FolderAttributes.SupprotDocumentType();

            // Enabled is fixed to true. The document-type string is copied as-is from
            // strSupprotDocumentType, and Locked follows its group and user strings.
            destFolder.SupprotDocumentType.Enabled = true;
            // ロック
            destFolder.SupprotDocumentType.Locked = ((srcCfgFolder.strSupprotDocumentTypeGroup != "") || (srcCfgFolder.strSupprotDocumentTypeUser != "")) ? true : false;
            // 対象文書種類
            destFolder.SupprotDocumentType.SupprotDocumentTypeIs = srcCfgFolder.strSupprotDocumentType;
        }
        /// <summary>
        /// フォルダ名情報をオプションから取得する処理
        /// </summary>
        /// <param name="srcCfgFolder">コピー元フォルダ情報</param>
        /// <param name="destFolder">コピー先フォルダ情報</param>
        internal void GetNameInfoFromOptioin(OptionManagement.CfgFdFolder srcCfgFolder, FolderReference destFolder)
        {
            // Resolves the base type used for the name support check.
            FolderType realFolderType = folderDesignFacade.GetBaseInnerType(srcCfgFolder.uiType, true);

            // サポートしているフォルダか
            if (IsSupported.TargetName(MyModuleType, realFolderType) == SupportKind.NotSupported)
            {
                // TargetName is cleared for folder types that do not support it.
                destFolder.TargetName = null;
                return;
            }

            destFolder.TargetName = new DSS.FileOperationLib.FolderAttributes.Name();

            // Enabled is fixed to true, and the name value is taken unchanged from strName.
            destFolder.TargetName.Enabled = true;
            // ロック
            destFolder.TargetName.Locked = ((srcCfgFolder.strNameGroup != "") || (srcCfgFolder.strNameUser != "")) ? true : false;
            // フォルダ名
            destFolder.TargetName.NameIs = srcCfgFolder.strName;
        }
        /// <summary>
        /// 同期フォルダ名情報をオプションから取得する処理
        /// </summary>
        /// <param name="srcCfgFolder">コピー元フォルダ情報</param>
        /// <param name="destFolder">コピー先フォルダ情報</param>
        internal void GetSyncFolderNameInfoFromOptioin(OptionManagement.CfgFdFolder srcCfgFolder, FolderReference destFolder)
        {
            // Resolves the base type used for the sync-folder-name support check.
            FolderType realFolderType = folderDesignFacade.GetBaseInnerType(srcCfgFolder.uiType, true);

            // サポートしているフォルダか
            if (IsSupported.SyncFolderName(MyModuleType, realFolderType) == SupportKind.NotSupported)
            {
                // SyncFolderName is cleared for folder types that do not support it.
                destFolder.SyncFolderName = null;
                return;
            }

            // Enabled here is driven by the SYNCHRONOUS_FOLDER_NAME enum, not
            // OPERATION_FOLDER_DEF. Only OPERATION_SYNCH_NO disables it, and any other
            // uiSyncFolderName value enables it.
            destFolder.SyncFolderName = new DSS.FileOperationLib.FolderAttributes.SyncFolderName();

            // 有効
            destFolder.SyncFolderName.Enabled = (srcCfgFolder.uiSyncFolderName == ((uint)optINI.SYNCHRONOUS_FOLDER_NAME.OPERATION_SYNCH_NO)) ? false : true;
            // ロック
            destFolder.SyncFolderName.Locked = ((srcCfgFolder.strSyncFolderNameGroup != "") || (srcCfgFolder.strSyncFolderNameUser != "")) ? true : false;
        }
        /// <summary>
        /// 格納先情報をオプションから取得する処理
        /// </summary>
        /// <param name="srcCfgFolder">コピー元フォルダ情報</param>
        /// <param name="destFolder">コピー先フォルダ情報</param>
        /// <param name="forcePathUpdate">格納先情報強制更新フラグ(True:常に更新 False:未設定時のみ更新)</param>
        internal void GetTargetPathInfoFromOptioin(OptionManagement.CfgFdFolder srcCfgFolder, bool forcePathUpdate, FolderReference destFolder)
        {
            // Resolves the base type used for the target-path support check.
            FolderType realFolderType = folderDesignFacade.GetBaseInnerType(srcCfgFolder.uiType, true);

            // サポートしているフォルダか
            if (IsSupported.TargetPath(MyModuleType, realFolderType) == SupportKind.NotSupported)
            {
                // TargetPath is cleared for unsupported folder types, so any path it held is lost.
                destFolder.TargetPath = null;
                return;
            }

            // Pathの現在の値を取得
            String path = null;
            // The current path is captured before the attribute object is replaced at the next
            // step. Without this read, the non-forced branch would have no value to keep.
            if (destFolder.TargetPath != null)
            {
                path = destFolder.TargetPath.PathIs;
            }

            // Replacing the object discards everything on the old TargetPath except the path saved
            // above. Lock state is recomputed from strPathGroup and strPathUser.
            destFolder.TargetPath = new DSS.FileOperationLib.FolderAttributes.Path();
            destFolder.TargetPath.Enabled = true;

            // ロック
            destFolder.TargetPath.Locked = ((srcCfgFolder.strPathGroup != "") || (srcCfgFolder.strPathUser != "")) ? true : false;
            // Pathの値を更新
            if (forcePathUpdate == true)
            {
                // A forced update takes the path from the option record's strName field.
                destFolder.TargetPath.PathIs = srcCfgFolder.strName;
            }
            else
            {
                // A non-forced update keeps the previous path. If destFolder had no TargetPath
                // before, path is still null, so PathIs ends up null.
                destFolder.TargetPath.PathIs = path;
            }
        }


        #region コピー処理

        /// <summary>
        /// フォルダ情報を取得し、コピー先フォルダ情報に設定
        /// </summary>
        /// <param name="srcCfgFolder">コピー元フォルダ情報</param>
        /// <param name="destFolder">コピー先フォルダ情報</param>
        internal bool CopyFolderDataFromOption(OptionManagement.CfgFdFolder srcCfgFolder, FolderReference destFolder)
        {
            // Both arguments are required. No getter is run unless both are non-null.
            if ((srcCfgFolder == null) || (destFolder == null))
            {
                string errMessage = ResultCode.InvalidParameter.ToString();
                // The logged message is the enum name of ResultCode.InvalidParameter, and
                // destFolder is left untouched.
                DSS.FileOperationLib.Log.Logging.Error(CLASSNAME, "CopyFolderDataFromOption", errMessage);
                return false;
            }

            // 有効状態情報
            this.GetEnabledInfoFromOptioin(srcCfgFolder, destFolder);
            // 自動バックアップ情報
            this.GetAutoBackupInfoFromOptioin(srcCfgFolder, destFolder);
            // 自動クリーニング情報
            this.GetAutoCleaningInfoFromOptioin(srcCfgFolder, destFolder);
            // 自動形式変換情報
            this.GetAutoConversionInfoFromOptioin(srcCfgFolder, destFolder);
            // 自動受信情報
            this.GetAutoDownloadInfoFromOptioin(srcCfgFolder, destFolder);
            // 自動暗号化情報
            this.GetAutoEncryptionInfoFromOptioin(srcCfgFolder, destFolder);
            // 自動パージ情報
            this.GetAutoPurgeInfoFromOptioin(srcCfgFolder, destFolder);
            // 自動E-mail送信情報
            this.GetAutoSubmitForEMailInfoFromOptioin(srcCfgFolder, destFolder);
            // 自動E-mail送信(代替)情報
            this.GetAutoSubmitForEMailAlternativeInfoFromOptioin(srcCfgFolder, destFolder);
            // 自動FTP送信情報
            this.GetAutoSubmitForFTPInfoFromOptioin(srcCfgFolder, destFolder);
            // 自動FTP送信(代替)情報
            this.GetAutoSubmitForFTPAlternativeInfoFromOptioin(srcCfgFolder, destFolder);
            // 通知状態
            this.GetNotificationInfoFromOptioin(srcCfgFolder, destFolder);
            // オーナーシップ情報
            this.GetOwnershipInfoFromOptioin(srcCfgFolder, destFolder);
            // パスワード情報
            this.GetPasswordInfoFromOptioin(srcCfgFolder, destFolder);
            // 対象文書種類情報
            this.GetSupprotDocumentTypeInfoFromOptioin(srcCfgFolder, destFolder);
            // フォルダ名情報
            this.GetNameInfoFromOptioin(srcCfgFolder, destFolder);
            // 格納先情報
            this.GetTargetPathInfoFromOptioin(srcCfgFolder, false, destFolder);
            // 同期フォルダ名情報
            this.GetSyncFolderNameInfoFromOptioin(srcCfgFolder, destFolder);
            // 暗号化方式設定情報
            this.GetEncryptionFormatInfoFromOption(srcCfgFolder, destFolder);

            // The getters run in a fixed sequence and return nothing, so true is returned whether
            // each attribute ended up filled, null or locked. The target-path getter is called
            // with forcePathUpdate false, so a path already on destFolder is kept and only its
            // lock state is refreshed.
            return true;
        }

        /// <summary>
        /// 特定フォルダプロパティ情報を取得し、コピー先フォルダ情報に設定
        /// </summary>
        /// <param name="srcCfgFolder">コピー元フォルダ情報</param>
        /// <param name="destCfgFolder">コピー先フォルダ情報</param>
        internal bool CopyCustomFolderDataFromOption(OptionManagement.CfgFdFolder srcCfgFolder, OptionManagement.CfgFdFolder destCfgFolder)
        {
            // 有効状態情報
            destCfgFolder.uiEnabled = srcCfgFolder.uiEnabled;
            // This method copies option values directly between two CfgFdFolder records, with no
            // support checks. Neither argument is checked for null, so a null record throws at the
            // first field access. Plain fields are copied as values and references, one setting
            // group after another.
            destCfgFolder.strEnabledGroup = srcCfgFolder.strEnabledGroup;
            destCfgFolder.strEnabledUser = srcCfgFolder.strEnabledUser;

            // 自動バックアップ情報
            destCfgFolder.uiBuckup = srcCfgFolder.uiBuckup;
            // The backup on/off value and its lock strings are copied together.
            destCfgFolder.strBuckupGroup = srcCfgFolder.strBuckupGroup;
            destCfgFolder.strBuckupUser = srcCfgFolder.strBuckupUser;

            // 自動クリーニング情報
            destCfgFolder.uiCleaning = srcCfgFolder.uiCleaning;
            // The cleaning block carries the on/off flag, the recycle-bin option, the period and
            // its unit, and the lock strings.
            destCfgFolder.uiCleaningOption = srcCfgFolder.uiCleaningOption;
            destCfgFolder.uiCleaningPeriod = srcCfgFolder.uiCleaningPeriod;
            destCfgFolder.uiCleaningUnit = srcCfgFolder.uiCleaningUnit;
            destCfgFolder.strCleaningGroup = srcCfgFolder.strCleaningGroup;
            destCfgFolder.strCleaningUser = srcCfgFolder.strCleaningUser;

            // 自動形式変換情報
            destCfgFolder.uiFormatConversion = srcCfgFolder.uiFormatConversion;
            // The audio format and the original-deletion flag travel with the conversion on/off
            // value.
            destCfgFolder.uiFormatConversionAudioFormat = srcCfgFolder.uiFormatConversionAudioFormat;
            destCfgFolder.uiFormatConversionOriginalDeletion = srcCfgFolder.uiFormatConversionOriginalDeletion;
            destCfgFolder.strFormatConversionGroup = srcCfgFolder.strFormatConversionGroup;
            destCfgFolder.strFormatConversionUser = srcCfgFolder.strFormatConversionUser;

            // 自動受信情報
            destCfgFolder.uiAutoDownload = srcCfgFolder.uiAutoDownload;
            // The auto-download on/off value and its lock strings are copied together.
            destCfgFolder.strAutoDownloadGroup = srcCfgFolder.strAutoDownloadGroup;
            destCfgFolder.strAutoDownloadUser = srcCfgFolder.strAutoDownloadUser;

            // 自動暗号化情報
            destCfgFolder.uiEncryption = srcCfgFolder.uiEncryption;
            // This copies uiEncryption, the automatic encryption switch; the encryption format is
            // copied separately near the end.
            destCfgFolder.strEncryptionGroup = srcCfgFolder.strEncryptionGroup;
            destCfgFolder.strEncryptionUser = srcCfgFolder.strEncryptionUser;

            // 自動パージ情報
            destCfgFolder.uiPurge = srcCfgFolder.uiPurge;
            // The purge period and unit are copied along with the purge flag and lock strings.
            destCfgFolder.uiPurgePeriod = srcCfgFolder.uiPurgePeriod;
            destCfgFolder.uiPurgeUnit = srcCfgFolder.uiPurgeUnit;
            destCfgFolder.strPurgeGroup = srcCfgFolder.strPurgeGroup;
            destCfgFolder.strPurgeUser = srcCfgFolder.strPurgeUser;

            // 自動E-mail送信情報
            if (destCfgFolder.clsAutoMail != null)
            {
                // The mail block is updated in place only when the destination already has a
                // clsAutoMail object. A destination without one stays without one, even if the
                // source has mail settings.
                if (srcCfgFolder.clsAutoMail != null)
                {
                    destCfgFolder.clsAutoMail.uiEnable = srcCfgFolder.clsAutoMail.uiEnable;
                    destCfgFolder.clsAutoMail.uiMailProfile = srcCfgFolder.clsAutoMail.uiMailProfile;
                    destCfgFolder.clsAutoMail.uiMailPrompt = srcCfgFolder.clsAutoMail.uiMailPrompt;
                    ArrayList arrToList = null;
                    // The address lists are rebuilt from cloned entries, so the destination never
                    // holds the same CfgWfMailAddressInfo instances as the source. Editing an
                    // entry in one record does not change the other.
                    CopyEMailAddressListData(srcCfgFolder.clsAutoMail.arrToList, out arrToList);
                    destCfgFolder.clsAutoMail.arrToList = arrToList;
                    ArrayList arrCcList = null;
                    CopyEMailAddressListData(srcCfgFolder.clsAutoMail.arrCcList, out arrCcList);
                    destCfgFolder.clsAutoMail.arrCcList = arrCcList;
                    ArrayList arrBccList = null;
                    CopyEMailAddressListData(srcCfgFolder.clsAutoMail.arrBccList, out arrBccList);
                    destCfgFolder.clsAutoMail.arrBccList = arrBccList;
                    // Body, subject and lock strings are plain string copies.
                    destCfgFolder.clsAutoMail.strMailBody = srcCfgFolder.clsAutoMail.strMailBody;
                    destCfgFolder.clsAutoMail.strMailSubject = srcCfgFolder.clsAutoMail.strMailSubject;
                    destCfgFolder.clsAutoMail.strGroup = srcCfgFolder.clsAutoMail.strGroup;
                    destCfgFolder.clsAutoMail.strUser = srcCfgFolder.clsAutoMail.strUser;
                }
                else
                {
                    // With no source mail block, the destination is reset to defaults: stopped,
                    // Outlook mail profile, no prompt, and empty lists and strings.
                    destCfgFolder.clsAutoMail.uiEnable = (uint)optINI.OPERATION_FOLDER_DEF.OPERATION_STOP;
                    destCfgFolder.clsAutoMail.uiMailProfile = (uint)optINI.MAIL_PROFILE.MAIL_PROF_OUTLOOK;
                    destCfgFolder.clsAutoMail.uiMailPrompt = (uint)optINI.PROMPT_FOLDER_DEF.PROMPT_NO;
                    // The lists are cleared in place rather than replaced, so they must already be
                    // non-null on the destination.
                    destCfgFolder.clsAutoMail.arrToList.Clear();
                    destCfgFolder.clsAutoMail.arrCcList.Clear();
                    destCfgFolder.clsAutoMail.arrBccList.Clear();
                    destCfgFolder.clsAutoMail.strMailBody = string.Empty;
                    destCfgFolder.clsAutoMail.strMailSubject = string.Empty;
                    destCfgFolder.clsAutoMail.strGroup = string.Empty;
                    destCfgFolder.clsAutoMail.strUser = string.Empty;
                }
            }

            // 自動E-mail送信(代替)情報
            if (destCfgFolder.clsAlternativeAutoMail != null)
            {
                // The alternative mail block follows the same rules: it is updated only if the
                // destination has the block, and it is reset when the source lacks it.
                if (srcCfgFolder.clsAlternativeAutoMail != null)
                {
                    destCfgFolder.clsAlternativeAutoMail.uiEnable = srcCfgFolder.clsAlternativeAutoMail.uiEnable;
                    destCfgFolder.clsAlternativeAutoMail.uiMailProfile = srcCfgFolder.clsAlternativeAutoMail.uiMailProfile;
                    destCfgFolder.clsAlternativeAutoMail.uiMailPrompt = srcCfgFolder.clsAlternativeAutoMail.uiMailPrompt;
                    ArrayList arrToList = null;
                    // Again, cloned address entries are used for the To, Cc and Bcc lists.
                    CopyEMailAddressListData(srcCfgFolder.clsAlternativeAutoMail.arrToList, out arrToList);
                    destCfgFolder.clsAlternativeAutoMail.arrToList = arrToList;
                    ArrayList arrCcList = null;
                    CopyEMailAddressListData(srcCfgFolder.clsAlternativeAutoMail.arrCcList, out arrCcList);
                    destCfgFolder.clsAlternativeAutoMail.arrCcList = arrCcList;
                    ArrayList arrBccList = null;
                    CopyEMailAddressListData(srcCfgFolder.clsAlternativeAutoMail.arrBccList, out arrBccList);
                    destCfgFolder.clsAlternativeAutoMail.arrBccList = arrBccList;
                    destCfgFolder.clsAlternativeAutoMail.strMailBody = srcCfgFolder.clsAlternativeAutoMail.strMailBody;
                    destCfgFolder.clsAlternativeAutoMail.strMailSubject = srcCfgFolder.clsAlternativeAutoMail.strMailSubject;
                    destCfgFolder.clsAlternativeAutoMail.strGroup = srcCfgFolder.clsAlternativeAutoMail.strGroup;
                    destCfgFolder.clsAlternativeAutoMail.strUser = srcCfgFolder.clsAlternativeAutoMail.strUser;
                }
                else
                {
                    // Reset values match the primary mail block's defaults.
                    destCfgFolder.clsAlternativeAutoMail.uiEnable = (uint)optINI.OPERATION_FOLDER_DEF.OPERATION_STOP;
                    destCfgFolder.clsAlternativeAutoMail.uiMailProfile = (uint)optINI.MAIL_PROFILE.MAIL_PROF_OUTLOOK;
                    destCfgFolder.clsAlternativeAutoMail.uiMailPrompt = (uint)optINI.PROMPT_FOLDER_DEF.PROMPT_NO;
                    // In-place clearing requires non-null destination lists.
                    destCfgFolder.clsAlternativeAutoMail.arrToList.Clear();
                    destCfgFolder.clsAlternativeAutoMail.arrCcList.Clear();
                    destCfgFolder.clsAlternativeAutoMail.arrBccList.Clear();
                    destCfgFolder.clsAlternativeAutoMail.strMailBody = string.Empty;
                    destCfgFolder.clsAlternativeAutoMail.strMailSubject = string.Empty;
                    destCfgFolder.clsAlternativeAutoMail.strGroup = string.Empty;
                    destCfgFolder.clsAlternativeAutoMail.strUser = string.Empty;
                }
            }

            // 自動FTP送信情報
            if (destCfgFolder.clsAutoFTP != null)
            {
                // The FTP block is touched only when the destination already has one.
                if (srcCfgFolder.clsAutoFTP != null)
                {
                    destCfgFolder.clsAutoFTP.uiEnable = srcCfgFolder.clsAutoFTP.uiEnable;
                    destCfgFolder.clsAutoFTP.uiFTPPrompt = srcCfgFolder.clsAutoFTP.uiFTPPrompt;
                    ArrayList arrFTPProfileList = null;
                    // Profiles are cloned entry by entry, so the two records do not share
                    // CfgWfFTPInfo objects.
                    CopyFTPPrpfileListData(srcCfgFolder.clsAutoFTP.arrFTPProfileList, out arrFTPProfileList);
                    destCfgFolder.clsAutoFTP.arrFTPProfileList = arrFTPProfileList;
                    destCfgFolder.clsAutoFTP.strGroup = srcCfgFolder.clsAutoFTP.strGroup;
                    destCfgFolder.clsAutoFTP.strUser = srcCfgFolder.clsAutoFTP.strUser;
                }
                else
                {
                    // A missing source FTP block resets the destination to stopped, no prompt, no
                    // profiles and no lock strings.
                    destCfgFolder.clsAutoFTP.uiEnable = (uint)optINI.OPERATION_FOLDER_DEF.OPERATION_STOP;
                    destCfgFolder.clsAutoFTP.uiFTPPrompt = (uint)optINI.PROMPT_FOLDER_DEF.PROMPT_NO;
                    // The profile list is emptied in place, so it must be non-null on the
                    // destination.
                    destCfgFolder.clsAutoFTP.arrFTPProfileList.Clear();
                    destCfgFolder.clsAutoFTP.strGroup = string.Empty;
                    destCfgFolder.clsAutoFTP.strUser = string.Empty;
                }
            }

            // 自動FTP送信(代替)情報
            if (destCfgFolder.clsAlternativeAutoFTP != null)
            {
                // The alternative FTP block uses the same update-or-reset rules as the primary
                // one.
                if (srcCfgFolder.clsAlternativeAutoFTP != null)
                {
                    destCfgFolder.clsAlternativeAutoFTP.uiEnable = srcCfgFolder.clsAlternativeAutoFTP.uiEnable;
                    destCfgFolder.clsAlternativeAutoFTP.uiFTPPrompt = srcCfgFolder.clsAlternativeAutoFTP.uiFTPPrompt;
                    ArrayList arrFTPProfileList = null;
                    // Cloned profiles again keep the two records independent.
                    CopyFTPPrpfileListData(srcCfgFolder.clsAlternativeAutoFTP.arrFTPProfileList, out arrFTPProfileList);
                    destCfgFolder.clsAlternativeAutoFTP.arrFTPProfileList = arrFTPProfileList;
                    destCfgFolder.clsAlternativeAutoFTP.strGroup = srcCfgFolder.clsAlternativeAutoFTP.strGroup;
                    destCfgFolder.clsAlternativeAutoFTP.strUser = srcCfgFolder.clsAlternativeAutoFTP.strUser;
                }
                else
                {
                    // Reset values are identical to those of the primary FTP block.
                    destCfgFolder.clsAlternativeAutoFTP.uiEnable = (uint)optINI.OPERATION_FOLDER_DEF.OPERATION_STOP;
                    destCfgFolder.clsAlternativeAutoFTP.uiFTPPrompt = (uint)optINI.PROMPT_FOLDER_DEF.PROMPT_NO;
                    // In-place clearing requires a non-null destination profile list.
                    destCfgFolder.clsAlternativeAutoFTP.arrFTPProfileList.Clear();
                    destCfgFolder.clsAlternativeAutoFTP.strGroup = string.Empty;
                    destCfgFolder.clsAlternativeAutoFTP.strUser = string.Empty;
                }
            }

            // 通知状態
            destCfgFolder.uiNotifiacation = srcCfgFolder.uiNotifiacation;
            destCfgFolder.strNotifiacationGroup = srcCfgFolder.strNotifiacationGroup;
            // The notification on/off value and its lock owner are both copied from the source.
            destCfgFolder.strNotifiacationUser = srcCfgFolder.strNotifiacationUser;

            // オーナーシップ情報
            destCfgFolder.uiOwnership = srcCfgFolder.uiOwnership;
            // The ownership on/off value and its lock strings are copied together.
            destCfgFolder.strOwnershipGroup = srcCfgFolder.strOwnershipGroup;
            destCfgFolder.strOwnershipUser = srcCfgFolder.strOwnershipUser;

            // パスワード情報
            destCfgFolder.strPassword = srcCfgFolder.strPassword;
            // The password string is copied along with its lock strings.
            destCfgFolder.strPasswordGroup = srcCfgFolder.strPasswordGroup;
            destCfgFolder.strPasswordUser = srcCfgFolder.strPasswordUser;

            // 対象文書種類情報
            destCfgFolder.strSupprotDocumentType = srcCfgFolder.strSupprotDocumentType;
            // The document-type value and its lock strings are copied together.
            destCfgFolder.strSupprotDocumentTypeGroup = srcCfgFolder.strSupprotDocumentTypeGroup;
            destCfgFolder.strSupprotDocumentTypeUser = srcCfgFolder.strSupprotDocumentTypeUser;

            // フォルダ名情報
            destCfgFolder.strNameGroup = srcCfgFolder.strNameGroup;
            // For the folder name only the lock strings are copied; strName itself is not copied,
            // so the destination keeps its own name.
            destCfgFolder.strNameUser = srcCfgFolder.strNameUser;

            // 格納先情報
            destCfgFolder.strPathGroup = srcCfgFolder.strPathGroup;
            // Likewise, only strPathGroup and strPathUser are transferred for the target path.
            destCfgFolder.strPathUser = srcCfgFolder.strPathUser;

            // 同期フォルダ名情報
            destCfgFolder.uiSyncFolderName = srcCfgFolder.uiSyncFolderName;
            // The sync-folder-name flag is copied with its lock strings.
            destCfgFolder.strSyncFolderNameGroup = srcCfgFolder.strSyncFolderNameGroup;
            destCfgFolder.strSyncFolderNameUser = srcCfgFolder.strSyncFolderNameUser;

            // 暗号化方式
            destCfgFolder.uiEncryptionFormat = srcCfgFolder.uiEncryptionFormat;
            // uiEncryptionFormat is copied here; the getter above maps it to High or Standard.
            destCfgFolder.strEncryptionFormatGroup = srcCfgFolder.strEncryptionFormatGroup;
            destCfgFolder.strEncryptionFormatUser = srcCfgFolder.strEncryptionFormatUser;

            // There is no failing branch, so the result is always true.
            return true;
        }

        /// <summary>
        /// E-mailアドレスリスト情報コピー処理
        /// </summary>
        /// <param name="arrSourceEMailAddressList">コピー元E-mailアドレスリスト</param>
        /// <param name="arrDestinationEMailAddressList">コピー先E-mailアドレスリスト</param>
        private void CopyEMailAddressListData(ArrayList arrSourceEMailAddressList, out ArrayList arrDestinationEMailAddressList)
        {
            // The out list is created first, so the caller gets a new ArrayList even for an empty
            // source. A null source makes foreach throw NullReferenceException. Any element that
            // is not a CfgWfMailAddressInfo throws InvalidCastException from the typed foreach.
            arrDestinationEMailAddressList = new ArrayList();

            // コピー
            foreach (OptionManagement.CfgWfMailAddressInfo CfgWfMailAddressInfo in arrSourceEMailAddressList)
            {
                // Each entry is copied field by field into a new object: name, address, entry id,
                // the two Notes fields and uiProfile. Example: a two-entry source yields a new
                // list of two new objects with equal field values.
                OptionManagement.CfgWfMailAddressInfo clone = new OptionManagement.CfgWfMailAddressInfo();
                clone.strName = CfgWfMailAddressInfo.strName;
                clone.strEmailAddress = CfgWfMailAddressInfo.strEmailAddress;
                clone.strEntryId = CfgWfMailAddressInfo.strEntryId;
                clone.strNotesAddressBook = CfgWfMailAddressInfo.strNotesAddressBook;
                clone.strNotesId = CfgWfMailAddressInfo.strNotesId;
                clone.uiProfile = CfgWfMailAddressInfo.uiProfile;
                arrDestinationEMailAddressList.Add(clone);
            }
        }
        /// <summary>
        /// FTPプロファイルリスト情報コピー処理
        /// </summary>
        /// <param name="arrSourceFTPProfileList">コピー元FTPプロファイルリスト</param>
        /// <param name="arrDestinationFTPProfileList">コピー先FTPプロファイルリスト</param>
        private void CopyFTPPrpfileListData(ArrayList arrSourceFTPProfileList, out ArrayList arrDestinationFTPProfileList)
        {
            // The new list is assigned before the loop, so an empty source yields an empty list. A
            // null source throws from foreach.
            arrDestinationFTPProfileList = new ArrayList();

            // コピー
            foreach (OptionManagement.CfgWfFTPInfo CfgWfFTPInfo in arrSourceFTPProfileList)
            {
                // Each profile is cloned with its name, address and uiProfile. Any other element
                // type throws InvalidCastException from the typed loop.
                OptionManagement.CfgWfFTPInfo clone = new OptionManagement.CfgWfFTPInfo();
                clone.strName = CfgWfFTPInfo.strName;
                clone.strAddress = CfgWfFTPInfo.strAddress;
                clone.uiProfile = CfgWfFTPInfo.uiProfile;
                arrDestinationFTPProfileList.Add(clone);
            }
        }

        #endregion

        #region 属性設定処理

        /// <summary>
        /// 自動バックアップ情報を取得し、オプションに設定
        /// </summary>
        /// <param name="destCfgFolder">コピー先フォルダ情報</param>
        /// <param name="srcFolder">コピー元フォルダ情報</param>
        private bool SetAutoBackupInfoToOption(OptionManagement.CfgFdFolder destCfgFolder, FolderReference srcFolder)
        {
            // ロック、または未設定は設定しない
            if ((srcFolder.AutoBackup == null) || (srcFolder.Locked == true) || (srcFolder.AutoBackup.Locked == true))
            {
                // Nothing is written when the attribute is absent, when the whole folder is
                // locked, or when the backup attribute itself is locked. In each of these cases
                // false means no change was made.
                return false;
            }

            // The bool Enabled is converted to the option's uint form before comparing.
            uint enable = ConvertToUint(srcFolder.AutoBackup.Enabled);
            // Only a differing value is written, so the return value tells the caller whether the
            // option record actually changed. An equal value returns false.
            if (destCfgFolder.uiBuckup != enable)
            {
                destCfgFolder.uiBuckup = enable;
                return true;
            }

            return false;
        }
        /// <summary>
        /// 自動クリーニング情報を取得し、オプションに設定
        /// </summary>
        /// <param name="destCfgFolder">コピー先フォルダ情報</param>
        /// <param name="srcFolder">コピー元フォルダ情報</param>
        private bool SetAutoCleaningInfoToOption(OptionManagement.CfgFdFolder destCfgFolder, FolderReference srcFolder)
        {
            // ロック、または未設定は設定しない
            if ((srcFolder.AutoCleaning == null) || (srcFolder.Locked == true) || (srcFolder.AutoCleaning.Locked == true))
            {
                // Absent, folder-locked or attribute-locked cleaning settings leave the option
                // untouched.
                return false;
            }

            // isUpdate collects changes across all four fields. Each field is compared and written
            // on its own, so a later unchanged field does not hide an earlier change.
            bool isUpdate = false;

            uint enable = ConvertToUint(srcFolder.AutoCleaning.Enabled);
            if (destCfgFolder.uiCleaning != enable)
            {
                destCfgFolder.uiCleaning = enable;
                isUpdate = true;
            }

            // The option defaults to CLEANING_NO_RECYCLEBIN; only the MoveToRecycleBox option
            // selects CLEANING_RECYCLEBIN.
            uint option = (uint)optINI.CLEANING_FOLDER_DEF.CLEANING_NO_RECYCLEBIN;
            if (srcFolder.AutoCleaning.Option == DSS.FileOperationLib.FolderAttributes.AutoCleaning.Options.MoveToRecycleBox)
            {
                option = (uint)optINI.CLEANING_FOLDER_DEF.CLEANING_RECYCLEBIN;
            }
            if (destCfgFolder.uiCleaningOption != option)
            {
                destCfgFolder.uiCleaningOption = option;
                isUpdate = true;
            }

            // 経過日数
            uint period = srcFolder.AutoCleaning.Condition.Period;
            // The period number is copied without conversion.
            if (destCfgFolder.uiCleaningPeriod != period)
            {
                destCfgFolder.uiCleaningPeriod = period;
                isUpdate = true;
            }

            // 経過時間の単位
            uint unit = 0;
            // Month, Week and Day map to their option units. Any other unit value falls through to
            // STATUS_FOLDER_TIME.
            switch (srcFolder.AutoCleaning.Condition.Unit)
            {
                case DSS.FileOperationLib.FolderAttributes.Conditions.Units.Month:
                    unit = (uint)optINI.CLEANINGPERIOD_UNIT.STATUS_FOLDER_MONTH;
                    break;

                case DSS.FileOperationLib.FolderAttributes.Conditions.Units.Week:
                    unit = (uint)optINI.CLEANINGPERIOD_UNIT.STATUS_FOLDER_WEEK;
                    break;

                case DSS.FileOperationLib.FolderAttributes.Conditions.Units.Day:
                    unit = (uint)optINI.CLEANINGPERIOD_UNIT.STATUS_FOLDER_DAY;
                    break;

                default:
                    unit = (uint)optINI.CLEANINGPERIOD_UNIT.STATUS_FOLDER_TIME;
                    break;
            }
            // The unit is written only when it differs from what is stored.
            if (destCfgFolder.uiCleaningUnit != unit)
            {
                destCfgFolder.uiCleaningUnit = (uint)unit;
                isUpdate = true;
            }

            // Example: if only Period changes from 7 to 14, uiCleaningPeriod becomes 14 and true
            // is returned. If no field differs, false is returned.
            return isUpdate;
        }
        /// <summary>
        /// 自動形式変換情報を取得し、オプションに設定
        /// </summary>
        /// <param name="destCfgFolder">コピー先フォルダ情報</param>
        /// <param name="srcFolder">コピー元フォルダ情報</param>
        private bool SetAutoConversionInfoToOption(OptionManagement.CfgFdFolder destCfgFolder, FolderReference srcFolder)
        {
            // ロック、または未設定は設定しない
            if ((srcFolder.AutoConversion == null) || (srcFolder.Locked == true) || (srcFolder.AutoConversion.Locked == true))
            {
                // Absent or locked conversion settings are not written back.
                return false;
            }

            // Three fields are compared, and any single change makes the result true.
            bool isUpdate = false;

            uint enable = ConvertToUint(srcFolder.AutoConversion.Enabled);
            if (destCfgFolder.uiFormatConversion != enable)
            {
                destCfgFolder.uiFormatConversion = enable;
                isUpdate = true;
            }

            // The original-deletion flag is converted the same way as the enabled flag.
            uint delete = ConvertToUint(srcFolder.AutoConversion.OriginalDeletion);
            if (destCfgFolder.uiFormatConversionOriginalDeletion != delete)
            {
                destCfgFolder.uiFormatConversionOriginalDeletion = delete;
                isUpdate = true;
            }

            // The Format enum's numeric value is stored directly, without any mapping table.
            uint format = (uint)srcFolder.AutoConversion.Format;
            if (destCfgFolder.uiFormatConversionAudioFormat != format)
            {
                destCfgFolder.uiFormatConversionAudioFormat = format;
                isUpdate = true;
            }

            // The result is true if any of the three conversion fields changed.
            return isUpdate;
        }
        /// <summary>
        /// 自動受信情報を取得し、オプションに設定
        /// </summary>
        /// <param name="destCfgFolder">コピー先フォルダ情報</param>
        /// <param name="srcFolder">コピー元フォルダ情報</param>
        private bool SetAutoDownloadInfoToOption(OptionManagement.CfgFdFolder destCfgFolder, FolderReference srcFolder)
        {
            // ロック、または未設定は設定しない
            if ((srcFolder.AutoDownload == null) || (srcFolder.Locked == true) || (srcFolder.AutoDownload.Locked == true))
            {
                // Absent or locked download settings are not written back.
                return false;
            }

            // Only the on/off flag is written, and only when it differs from the stored value.
            uint enable = ConvertToUint(srcFolder.AutoDownload.Enabled);
            if (destCfgFolder.uiAutoDownload != enable)
            {
                destCfgFolder.uiAutoDownload = enable;
                return true;
            }

            return false;
        }
        /// <summary>
        /// 自動暗号化情報を取得し、オプションに設定
        /// </summary>
        /// <param name="destCfgFolder">コピー先フォルダ情報</param>
        /// <param name="srcFolder">コピー元フォルダ情報</param>
        private bool SetEncryptionInfoToOption(OptionManagement.CfgFdFolder destCfgFolder, FolderReference srcFolder)
        {
            // ロック、または未設定は設定しない
            if ((srcFolder.AutoEncryption == null) || (srcFolder.Locked == true) || (srcFolder.AutoEncryption.Locked == true))
            {
                // Absent or locked encryption settings are not written back.
                return false;
            }

            // This writes uiEncryption, the automatic encryption switch, not uiEncryptionFormat.
            // The result is true only when the stored value changed.
            uint enable = ConvertToUint(srcFolder.AutoEncryption.Enabled);
            if (destCfgFolder.uiEncryption != enable)
            {
                destCfgFolder.uiEncryption = enable;
                return true;
            }

            return false;
        }
        #endregion
    }
}

/*
 * Answers, for one folder attribute per method, whether a given pair of module type and folder
 * type supports it, returning SupportKind.Supported or SupportKind.NotSupported. Most methods test
 * folderType against a fixed set of folder types and fall through to NotSupported when none
 * matches. In several methods that set differs between ModuleType.Recorder and every other module
 * type. TargetPath works the other way round: it lists the excluded folder types and returns
 * Supported by default. The methods share no state and need no call order, and many of them also
 * accept any folder type for which FileOperationUtilities.IsDownloadTraysFolder returns true.
 */
namespace DSS.FileOperationLib.FolderAttributes
{
    /// <summary>
    /// The IsSupported class.
    /// </summary>
    static internal class IsSupported
    {
        /// <summary>
        /// Determines whether the specified module type supports AutoBackup for the specified folder type.
        /// </summary>
        internal static SupportKind AutoBackup(ModuleType moduleType, FolderType folderType)
        {

            // Both branches test the same three conditions, so the result depends only on
            // folderType; for example, (Recorder, CustomFolder) and (any other module,
            // CustomFolder) both return Supported.
            if (moduleType == ModuleType.Recorder)
            {
                // DownloadTray and CustomFolder are named explicitly, and any further folder type
                // is accepted only when the utility check returns true for it.
                if (folderType == FolderType.DownloadTray ||
                    folderType == FolderType.CustomFolder ||
                    FileOperationUtilities.IsDownloadTraysFolder(folderType))
                    return SupportKind.Supported;
            }
            else
            {
                if (folderType == FolderType.DownloadTray ||
                    folderType == FolderType.CustomFolder ||
                    FileOperationUtilities.IsDownloadTraysFolder(folderType))
                {
                    return SupportKind.Supported;
                }
            }
            // Reached when no set matched, for example a Backup folder that the utility check does
            // not accept.
            return SupportKind.NotSupported;
        }

        /// <summary>
        /// Determines whether the specified module type supports AutoCleaning for the specified folder type.
        /// </summary>
        internal static SupportKind AutoCleaning(ModuleType moduleType, FolderType folderType)
        {

            // Unlike AutoBackup, the accepted folder sets here really differ by module type.
            if (moduleType == ModuleType.Recorder)
            {
                // The Recorder accepts the download-tray group, custom folders, SentItem and
                // Finished.
                if (folderType == FolderType.DownloadTray ||
                    folderType == FolderType.CustomFolder ||
                    FileOperationUtilities.IsDownloadTraysFolder(folderType) ||
                    folderType == FolderType.SentItem ||
                    folderType == FolderType.Finished)
                    return SupportKind.Supported;
            }
            else
            {
                // Other modules accept only Forwarded and Finished, so (Recorder, DownloadTray)
                // returns Supported while (any other module, DownloadTray) falls through to
                // NotSupported.
                if (folderType == FolderType.Forwarded ||
                    folderType == FolderType.Finished)
                    return SupportKind.Supported;
            }
            // Finished is the only folder type named in both branches, so it is supported for
            // every module.
            return SupportKind.NotSupported;
        }

        /// <summary>
        /// Determines whether the specified module type supports AutoConversion for the specified folder type.
        /// </summary>
        internal static SupportKind AutoConversion(ModuleType moduleType, FolderType folderType)
        {

            // The Recorder set matches AutoBackup's.
            if (moduleType == ModuleType.Recorder)
            {
                if (folderType == FolderType.DownloadTray ||
                    folderType == FolderType.CustomFolder ||
                    FileOperationUtilities.IsDownloadTraysFolder(folderType))
                    return SupportKind.Supported;
            }
            else
            {
                // Non-Recorder modules accept the Recorder set plus DictationInbox; for example,
                // (Recorder, DictationInbox) returns NotSupported unless the utility check accepts
                // it.
                if (folderType == FolderType.DownloadTray ||
                    folderType == FolderType.CustomFolder ||
                    FileOperationUtilities.IsDownloadTraysFolder(folderType) ||
                    folderType == FolderType.DictationInbox)
                {
                    return SupportKind.Supported;
                }
            }
            return SupportKind.NotSupported;
        }

        /// <summary>
        /// Determines whether the specified module type supports AutoDownload for the specified folder type.
        /// </summary>
        internal static SupportKind AutoDownload(ModuleType moduleType, FolderType folderType)
        {

            // CustomFolder is absent from both branches, so a custom folder never supports
            // AutoDownload unless the utility check accepts it.
            if (moduleType == ModuleType.Recorder)
            {
                if (folderType == FolderType.DownloadTray ||
                    FileOperationUtilities.IsDownloadTraysFolder(folderType))
                {
                    // Returns early inside the Recorder branch; both branches use the same
                    // condition.
                    return SupportKind.Supported;
                }
            }
            else
            {
                // Same test as the Recorder branch, so moduleType does not change the result.
                if (folderType == FolderType.DownloadTray ||
                    FileOperationUtilities.IsDownloadTraysFolder(folderType))
                {
                    return SupportKind.Supported;
                }
            }
            // Covers CustomFolder, SubFolder and every other type that the utility check rejects.
            return SupportKind.NotSupported;
        }

        /// <summary>
        /// Determines whether the specified module type supports AutoEncryption for the specified folder type.
        /// </summary>
        internal static SupportKind AutoEncryption(ModuleType moduleType, FolderType folderType)
        {

            // DownloadTray is not named in either branch, so its support here rests only on the
            // IsDownloadTraysFolder result.
            if (moduleType == ModuleType.Recorder)
            {
                // The Recorder accepts custom folders, subfolders and the download-tray group.
                if (folderType == FolderType.CustomFolder ||
                    folderType == FolderType.SubFolder ||
                    FileOperationUtilities.IsDownloadTraysFolder(folderType))
                    return SupportKind.Supported;
            }
            else
            {
                // Non-Recorder modules additionally accept the document e-mail and document FTP
                // folders.
                if (folderType == FolderType.CustomFolder ||
                     folderType == FolderType.SubFolder ||
                     FileOperationUtilities.IsDownloadTraysFolder(folderType) ||
                     folderType == FolderType.DocumentEMail ||
                     folderType == FolderType.DocumentFTP)
                    return SupportKind.Supported;
                // A second test that returns the same value, so a folder that matches either test
                // is supported; the dictation e-mail and FTP folders are accepted only for
                // non-Recorder modules.
                if (folderType == FolderType.DictationEmail ||
                    folderType == FolderType.DictationFTP)
                    return SupportKind.Supported;
            }
            return SupportKind.NotSupported;
        }

        /// <summary>
        /// Determines whether the specified module type supports AutoPurge for the specified folder type.
        /// </summary>
        internal static SupportKind AutoPurge(ModuleType moduleType, FolderType folderType)
        {
            // Only Backup and RecycleBox qualify, and both branches are identical.
            if (moduleType == ModuleType.Recorder)
            {
                if (folderType == FolderType.Backup ||
                    folderType == FolderType.RecycleBox)
                    return SupportKind.Supported;
            }
            else
            {
                if (folderType == FolderType.Backup || 
                    folderType == FolderType.RecycleBox)
                    return SupportKind.Supported;
            }
            // Every other folder type, including DownloadTray and CustomFolder, returns
            // NotSupported for every module.
            return SupportKind.NotSupported;
        }

        /// <summary>
        /// Determines whether the specified module type supports AutoSubmitForEMail for the specified folder type.
        /// </summary>
        internal static SupportKind AutoSubmitForEMail(ModuleType moduleType, FolderType folderType)
        {
            // moduleType is never read, so the result depends only on folderType.
            if (folderType == FolderType.DownloadTray ||
                folderType == FolderType.CustomFolder ||
                FileOperationUtilities.IsDownloadTraysFolder(folderType))
                return SupportKind.Supported;
            return SupportKind.NotSupported;
        }

        /// <summary>
        /// Determines whether the specified module type supports AutoSubmitForEMailAlternative for the specified folder type.
        /// </summary>
        internal static SupportKind AutoSubmitForEMailAlternative(ModuleType moduleType, FolderType folderType)
        {
            // Same folder set as AutoSubmitForEMail, and it likewise ignores moduleType.
            if (folderType == FolderType.DownloadTray ||
                folderType == FolderType.CustomFolder ||
                FileOperationUtilities.IsDownloadTraysFolder(folderType))
                return SupportKind.Supported;
            return SupportKind.NotSupported;
        }

        /// <summary>
        /// Determines whether the specified module type supports AutoSubmitForFTP for the specified folder type.
        /// </summary>
        internal static SupportKind AutoSubmitForFTP(ModuleType moduleType, FolderType folderType)
        {
            // Same folder set as the e-mail variants; moduleType is not read.
            if (folderType == FolderType.DownloadTray ||
                folderType == FolderType.CustomFolder ||
                FileOperationUtilities.IsDownloadTraysFolder(folderType))
                return SupportKind.Supported;
            return SupportKind.NotSupported;
        }

        /// <summary>
        /// Determines whether the specified module type supports AutoSubmitForFTPAlternative for the specified folder type.
        /// </summary>
        internal static SupportKind AutoSubmitForFTPAlternative(ModuleType moduleType, FolderType folderType)
        {
            // Same folder set and behaviour as AutoSubmitForFTP.
            if (folderType == FolderType.DownloadTray ||
                folderType == FolderType.CustomFolder ||
                FileOperationUtilities.IsDownloadTraysFolder(folderType))
                return SupportKind.Supported;
            return SupportKind.NotSupported;
        }

        /// <summary>
        /// Determines whether the specified module type supports Enabled for the specified folder type.
        /// </summary>
        internal static SupportKind Enabled(ModuleType moduleType, FolderType folderType)
        {
            // Both paths return Supported, so Enabled holds for every module and folder type.
            if (moduleType == ModuleType.Recorder)
            {
                return SupportKind.Supported;
            }
            return SupportKind.Supported;
        }

        /// <summary>
        /// Determines whether the specified module type supports Notification for the specified folder type.
        /// </summary>
        internal static SupportKind Notification(ModuleType moduleType, FolderType folderType)
        {
            // The Recorder never supports Notification, whatever the folder type.
            if (moduleType == ModuleType.Recorder)
            {
                return SupportKind.NotSupported;
            }
            else
            {
                // Other modules accept DownloadTray, CustomFolder, DictationInbox and the
                // download-tray group.
                if (folderType == FolderType.DownloadTray ||
                    folderType == FolderType.CustomFolder ||
                    folderType == FolderType.DictationInbox ||
                    FileOperationUtilities.IsDownloadTraysFolder(folderType))
                    return SupportKind.Supported;
            }
            return SupportKind.NotSupported;
        }

        /// <summary>
        /// Determines whether the specified module type supports Ownership for the specified folder type.
        /// </summary>
        internal static SupportKind Ownership(ModuleType moduleType, FolderType folderType)
        {
            // SubFolder is accepted for every module, unlike in AutoBackup.
            if (moduleType == ModuleType.Recorder)
            {
                // The Recorder names DownloadTray explicitly.
                if (folderType == FolderType.DownloadTray ||
                    folderType == FolderType.CustomFolder ||
                    folderType == FolderType.SubFolder ||
                    FileOperationUtilities.IsDownloadTraysFolder(folderType))
                    return SupportKind.Supported;
            }
            else
            {
                // DownloadTray is not named here, so for non-Recorder modules it is supported only
                // if the utility check accepts it.
                if (folderType == FolderType.CustomFolder ||
                    folderType == FolderType.SubFolder ||
                    FileOperationUtilities.IsDownloadTraysFolder(folderType))
                    return SupportKind.Supported;
            }
            return SupportKind.NotSupported;
        }

        /// <summary>
        /// Determines whether the specified module type supports Password for the specified folder type.
        /// </summary>
        internal static SupportKind Password(ModuleType moduleType, FolderType folderType)
        {
            // The Recorder accepts CustomFolder, MyDocument and the download-tray group.
            if (moduleType == ModuleType.Recorder)
            {
                if (folderType == FolderType.CustomFolder ||
                    folderType == FolderType.MyDocument ||
                    FileOperationUtilities.IsDownloadTraysFolder(folderType))
                    return SupportKind.Supported;
            }
            else
            {
                // Non-Recorder modules add DictationInbox and the document e-mail and FTP folders
                // to the Recorder set.
                if (folderType == FolderType.CustomFolder ||
                    folderType == FolderType.DictationInbox ||
                    folderType == FolderType.MyDocument ||
                    FileOperationUtilities.IsDownloadTraysFolder(folderType) ||
                    folderType == FolderType.DocumentEMail ||
                    folderType == FolderType.DocumentFTP)
                    return SupportKind.Supported;
                // A separate test for the dictation e-mail and FTP folders with the same result,
                // so either match makes Password supported.
                if (folderType == FolderType.DictationEmail ||
                    folderType == FolderType.DictationFTP)
                    return SupportKind.Supported;
            }
            return SupportKind.NotSupported;
        }

        /// <summary>
        /// Determines whether the specified module type supports EncryptionFormat for the specified folder type.
        /// </summary>
        internal static SupportKind EncryptionFormat(ModuleType moduleType, FolderType folderType)
        {
            // The folder sets in both branches match Password exactly, so the two methods always
            // give the same answer for the same inputs.
            if (moduleType == ModuleType.Recorder)
            {
                if (folderType == FolderType.CustomFolder ||
                    folderType == FolderType.MyDocument ||
                    FileOperationUtilities.IsDownloadTraysFolder(folderType))
                    return SupportKind.Supported;
            }
            else
            {
                if (folderType == FolderType.CustomFolder ||
                    folderType == FolderType.DictationInbox ||
                    folderType == FolderType.MyDocument ||
                    FileOperationUtilities.IsDownloadTraysFolder(folderType) ||
                    folderType == FolderType.DocumentEMail ||
                    folderType == FolderType.DocumentFTP)
                    return SupportKind.Supported;
                // The dictation e-mail and FTP folders are supported only outside the Recorder
                // module, as in Password.
                if (folderType == FolderType.DictationEmail ||
                    folderType == FolderType.DictationFTP)
                    return SupportKind.Supported;
            }
            return SupportKind.NotSupported;
        }

        /// <summary>
        /// Determines whether the specified module type supports DocumentType for the specified folder type.
        /// </summary>
        internal static SupportKind DocumentType(ModuleType moduleType, FolderType folderType)
        {
            // Only DocumentTray qualifies, for every module type.
            if (moduleType == ModuleType.Recorder)
            {
                if (folderType == FolderType.DocumentTray)
                    return SupportKind.Supported;
            }
            else
            {
                if (folderType == FolderType.DocumentTray)
                    return SupportKind.Supported;
            }
            return SupportKind.NotSupported;
        }

        /// <summary>
        /// Determines whether the specified module type supports TargetName for the specified folder type.
        /// </summary>
        internal static SupportKind TargetName(ModuleType moduleType, FolderType folderType)
        {
            // Both paths return Supported, so TargetName holds for every input.
            if (moduleType == ModuleType.Recorder)
            {
                return SupportKind.Supported;
            }
            return SupportKind.Supported;
        }

        /// <summary>
        /// Determines whether the specified module type supports TargetPath for the specified folder type.
        /// </summary>
        internal static SupportKind TargetPath(ModuleType moduleType, FolderType folderType)
        {
            // The logic here is inverted: the switch lists the folder types that are refused, and
            // every other type reaches the final return Supported.
            if (moduleType == ModuleType.Recorder)
            {
                switch (folderType)
                {
                    // DictationTray and DocumentTray are refused for every module type.
                    case FolderType.DictationTray:
                    case FolderType.DocumentTray:
                        return SupportKind.NotSupported;
                    default:
                        break;
                }
            }
            else
            {
                // The non-Recorder list adds TranscriptionistTray, so (Recorder,
                // TranscriptionistTray) returns Supported and (any other module,
                // TranscriptionistTray) returns NotSupported.
                switch (folderType)
                {
                    case FolderType.DictationTray:
                    case FolderType.DocumentTray:
                    case FolderType.TranscriptionistTray:
                        return SupportKind.NotSupported;
                    default:
                        // The break leaves the switch and falls through to the default Supported
                        // result.
                        break;
                }
            }
            // Reached for every folder type not listed above, including CustomFolder and
            // DownloadTray.
            return SupportKind.Supported;
        }

        /// <summary>
        /// Determines whether the specified module type supports SyncFolderName for the specified folder type.
        /// </summary>
        internal static SupportKind SyncFolderName(ModuleType moduleType, FolderType folderType)
        {
            // The folder set and its independence from moduleType are the same as in AutoBackup
            // and AutoConversion for the Recorder.
            if (moduleType == ModuleType.Recorder)
            {
                if (folderType == FolderType.DownloadTray ||
                    folderType == FolderType.CustomFolder ||
                    FileOperationUtilities.IsDownloadTraysFolder(folderType))
                    return SupportKind.Supported;
            }
            else
            {
                if (folderType == FolderType.DownloadTray ||
                    folderType == FolderType.CustomFolder ||
                    FileOperationUtilities.IsDownloadTraysFolder(folderType))
                    return SupportKind.Supported;
            }
            // Reached for folder types such as Backup, DocumentTray or SubFolder unless the
            // utility check accepts them.
            return SupportKind.NotSupported;
        }
    }
}

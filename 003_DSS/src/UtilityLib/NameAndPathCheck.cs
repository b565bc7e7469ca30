#region Using Directives


using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Text;
using System.Windows.Forms;

using DSS.FileOperationLib;
using DSS.FolderLib;
using OptionManagement;
using DSS.CommonGUILib;
using DSS.GUIResourceLib;

#endregion Using Directives

namespace DSS.UtilityLib
{
    using ResultCode = DSS.FileOperationLib.ResultCode;
    using FolderType = DSS.FileOperationLib.FolderType;
    /// <summary>
    /// Folder check related.
    /// </summary>
    public class NameAndPathCheck
    {
        #region TargetName and TargetPath check fixed value ***************************************************

        /// <summary>
        /// Invalid name pattern (folder/file)
        /// </summary>
        private const string INVALID_FOLDER_PATTERN = "[\\\\/:*?\"<>|]";

        /// <summary>
        /// Maximum number of the character of a folder name
        /// </summary>
        private const int MAX_FOLDER_NAME = 259;

        /// <summary>
        /// Maximum number of the character of a folder path
        /// </summary>
        private const int MAX_FOLDER_PATH = 230;

        /// <summary>
        /// Maximum number of the character of a folder/file path
        /// </summary>
        private const int MAX_PATH = 254;

        /// <summary>
        /// "/\ " and "/ \" and " \/" and " /\"
        /// </summary>
        private const string CONTINUE_SLASH_OR_BACKSLASH_OR_SPACE = "(([/\\\\][ ]+)|([ ]+[/\\\\])|[/\\\\])+";

        /// <summary>
        /// Dictation module offline base path alias.
        /// </summary>
        private const string DictationModuleOfflineBasePath = "[PersonalFolder]DSSPlayer\\DictationModule\\Off-line";

        #endregion TargetName and TargetPath check fixed value ***************************************************

        /// <summary>
        /// Valid null or empty string.
        /// </summary>
        /// <param name="targetName">File name or folder name or file path.</param>
        /// <param name="targetFolderType">Folder Type.</param>
        /// <returns>Vaild result.</returns>
        public static bool IsNullOrEmpty(string targetName, FolderType targetFolderType)
        {
            // Outbox and download-tray types accept an empty name; for them only null counts as
            // missing.
            if (targetFolderType == FolderType.DictationOutBox || targetFolderType == FolderType.DocumentOutBox || targetFolderType == FolderType.DownloadTray)
            {
                if (null != targetName)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }

            return String.IsNullOrEmpty(targetName);
        }

        /// <summary>
        /// Cut with the number specified.
        /// </summary>
        /// <param name="checkString">String to cut.</param>
        /// <param name="length">Maximum number of the character of being set.</param>
        /// <returns>Cutting string.</returns>
        public static string GetCheckStringLengthResult(string checkString, int length)
        {
            // A null input is passed back unchanged rather than raising an exception.
            if (null != checkString)
            {
                if (checkString.Length > length)
                {
                    return checkString.Substring(0, length);
                }
            }

            return checkString;
        }

        /// <summary>
        /// Get check result of folder name.
        /// </summary>
        /// <param name="folderName">Folder name.</param>
        /// <param name="oldeName">Old folder name.</param>
        /// <param name="folderPath">Folder path.</param>
        /// <param name="folderType">Folder type.</param>
        /// <returns>Check result of folder name.</returns>
        public static string GetFolderNameCheckResut(string folderName, string oldeName, string folderPath, FolderType folderType)
        {
            // Download trays and custom folders are checked by name length alone, because their
            // folder path plays no part in the limit.
            if (FileOperationUtilities.IsDownloadTraysFolder(folderType) || folderType == FolderType.CustomFolder)
            {
                if (folderName.Length > MAX_FOLDER_NAME)
                {
                    folderName = folderName.Substring(0, MAX_FOLDER_NAME);
                }
            }
            else if (folderType == FolderType.SubFolder)
            {
                // A sub folder whose parent path already reaches the limit cannot take any name,
                // so the user is told and the old name is restored.
                if (folderPath.Length >= MAX_FOLDER_PATH)
                {
                    MessageBox.Show(Glossary.GetString(2941), Glossary.GetString(1038), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    folderName = oldeName;
                }
                else if (folderName.Length + folderPath.Length > MAX_FOLDER_PATH)
                {
                    // The name is cut so that path plus name equals the limit, e.g. a
                    // 200-character path leaves room for 30 characters of name.
                    folderName = folderName.Substring(0, MAX_FOLDER_PATH - folderPath.Length);
                }
            }

            return folderName;
        }

        /// <summary>
        /// Get folder path.
        /// </summary>
        /// <param name="fullPath">Full path.</param>
        /// <param name="folderName">Folder name.</param>
        /// <param name="folderType">Folder type.</param>
        /// <returns>Folder path.</returns>
        public static string GetTargetFolderPathString(string fullPath, string folderName, FolderType folderType)
        {
            // Download trays and custom folders have no parent path in this scheme, so an empty
            // string is returned.
            if (FileOperationUtilities.IsDownloadTraysFolder(folderType) || folderType == FolderType.CustomFolder)
            {
                return string.Empty;
            }

            // The name is assumed to be the tail of fullPath; the parent path keeps its trailing
            // separator, e.g. "C:\A\B" with "B" gives "C:\A\".
            return fullPath.Substring(0, fullPath.Length - folderName.Length);
        }

        /// <summary>
        /// Valid file name longer than the maximum number of the character of a folder name + path.
        /// </summary>
        /// <param name="targetFilePath">File name or folder name or file path.</param>
        /// <returns>Valid result.</returns>
        public static bool IsFileNameTooLong(string targetFilePath)
        {
            // Null or empty paths never count as too long.
            if (!String.IsNullOrEmpty(targetFilePath))
            {
                if (targetFilePath.Length > MAX_PATH)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Valid folder path longer than the maximum number of the character of a folder path.
        /// </summary>
        /// <param name="targetFolderPath">File name or folder name or file path.</param>
        /// <returns>Valid result.</returns>
        public static bool IsFolderPathTooLong(string targetFolderPath)
        {
            if (!String.IsNullOrEmpty(targetFolderPath))
            {
                if (targetFolderPath.Length > MAX_FOLDER_PATH)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Valid target name.
        /// </summary>
        /// <param name="targetName">File name or folder name or file path.</param>
        /// <param name="isFile">Is file or folder.</param>
        /// <param name="isAfterEdit">Is after edit from FolderManageDialog.</param>
        /// <returns>Valid result.</returns>
        public static bool IsValidName(string targetName, bool isFile, bool isAfterEdit)
        {
            bool isValid = true;
            string errorMessage = string.Empty;
            if (isFile)
            {
                // After an edit, only the text before the last dot is validated, so the extension
                // is not checked for invalid characters or dots.
                if (isAfterEdit && targetName.LastIndexOf(".") != -1)
                {
                    int fileNameEndIndex = targetName.LastIndexOf(".");
                    targetName = targetName.Substring(0, fileNameEndIndex);
                }
            }

            // Each check runs only while the name is still valid, so errorMessage holds the first
            // failure found.
            if (isValid && String.IsNullOrEmpty(targetName))
            {
                if (isFile)
                {
                    errorMessage = String.Format(Glossary.GetString(2888), Glossary.GetString(1041));
                }
                else
                {
                    errorMessage = String.Format(Glossary.GetString(2888), Glossary.GetString(1055));
                }

                isValid = false;
            }

            if (isValid && Regex.IsMatch(targetName, INVALID_FOLDER_PATTERN) == true)
            {
                if (isFile)
                {
                    errorMessage = String.Format(Glossary.GetString(2889), Glossary.GetString(1041));
                }
                else
                {
                    errorMessage = String.Format(Glossary.GetString(2889), Glossary.GetString(1055));
                }

                isValid = false;
            }

            // A message box is shown only when the name was edited; in other cases the caller
            // receives just the result.
            if (isAfterEdit)
            {
                if (isValid)
                {
                    // A leading or trailing dot is rejected only after an edit. Because the
                    // extension was removed above, "a..wav" fails here on its trailing dot.
                    if (targetName.StartsWith(".") || targetName.EndsWith("."))
                    {
                        if (isFile)
                        {
                            errorMessage = String.Format(Glossary.GetString(3348), Glossary.GetString(1041));
                        }
                        else
                        {
                            errorMessage = String.Format(Glossary.GetString(3348), Glossary.GetString(1055));
                        }

                        isValid = false;
                    }
                }

                if (!isValid)
                {
                    MessageBox.Show(errorMessage, Glossary.GetString(1038), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            return isValid;
        }

        /// <summary>
        /// Remove Invalid char.
        /// </summary>
        /// <param name="targetName">File name or folder name or file path.</param>
        /// <returns>String removed invalid char.</returns>
        public static string RemoveInvalidChar(string targetName)
        {
            return Regex.Replace(targetName, INVALID_FOLDER_PATTERN, String.Empty);
        }

        /// <summary>
        /// Remove Continued Slash Or BackSlash.
        /// </summary>
        /// <param name="targetName">File name or folder name or file path.</param>
        /// <returns>String removed continued slash or backslash.</returns>
        public static string RemoveContinuedSlashOrBackSlash(string targetName)
        {
            if (string.IsNullOrEmpty(targetName))
            {
                return targetName;
            }
            // The first character is kept out of the collapse, so a leading "\\" (UNC prefix)
            // keeps one of its separators.
            string removeText = targetName.Substring(0, 1) + Regex.Replace(targetName.Substring(1), CONTINUE_SLASH_OR_BACKSLASH_OR_SPACE, Path.DirectorySeparatorChar.ToString());
            // Runs of slashes and backslashes, together with any spaces touching them, become one
            // separator, e.g. "C:/ /x\\" becomes "C:\x\" and then "C:\x" once the end is trimmed.
            removeText = removeText.TrimEnd(Path.DirectorySeparatorChar);

            //add path separator after volume separator
            if (removeText.LastIndexOf(Path.VolumeSeparatorChar + Path.DirectorySeparatorChar.ToString()) == -1)
            {
                // This adds "\" after every ':' in the string, and only when no ":\" exists
                // anywhere in it.
                removeText = removeText.Replace(Convert.ToString(Path.VolumeSeparatorChar), Path.VolumeSeparatorChar + Path.DirectorySeparatorChar.ToString());
            }
            return removeText;
        }

        /// <summary>
        /// Remove Start And End Space ' '.
        /// </summary>
        /// <param name="targetFileName">target File name.</param>
        /// <returns>Removed Start And End Space ' '.</returns>
        public static string RemoveSpace(string targetFileName)
        {
            // Spaces are trimmed from the name part and from the whole string separately, so " a
            // .wav" becomes "a.wav".
            if (targetFileName.LastIndexOf(".") != -1)
            {
                string fileExtensional = string.Empty;
                int fileNameEndIndex = targetFileName.LastIndexOf(".");
                fileExtensional = targetFileName.Substring(fileNameEndIndex);
                targetFileName = targetFileName.Substring(0, fileNameEndIndex).Trim(' ');
                targetFileName += fileExtensional;
            }

            return targetFileName.Trim(' ');
        }

        /// <summary>
        /// Valid exists only oneself for edit.
        /// </summary>
        /// <param name="newTargetName">New file name or folder name or file path.</param>
        /// <param name="oldTargetName">Old file name or folder name or file path.</param>
        /// <param name="isPath">Check path or not.</param>
        /// <returns>Whether it is possessed. true:Possessed.</returns>
        public static bool IsExistsOnlyOneself(string newTargetName, string oldTargetName, bool isPath)
        {
            bool isExists = false;

            if (string.IsNullOrEmpty(newTargetName) || string.IsNullOrEmpty(oldTargetName))
            {
                return isExists;
            }

            // Names are compared without regard to case; the same path, or (for paths) one
            // containing the other, counts as "only oneself".
            if (newTargetName.ToUpper().Equals(oldTargetName.ToUpper()))
            {
                isExists = true;
            }
            else if (isPath && !isExists)
            {
                // Both paths are normalized to upper case with a trailing separator, so "C:\A" and
                // "c:/a\" compare equal.
                newTargetName = FolderPathPlastic(newTargetName, true);
                oldTargetName = FolderPathPlastic(oldTargetName, true);

                // The two checks use plain substring containment, so one path nested inside the
                // other counts as a match in either direction.
                if (newTargetName.ToUpper().Contains(oldTargetName.ToUpper()))
                {
                    isExists = true;
                }
                if (oldTargetName.ToUpper().Contains(newTargetName.ToUpper()))
                {
                    isExists = true;
                }
                else if (string.Compare(Regex.Replace(newTargetName, CONTINUE_SLASH_OR_BACKSLASH_OR_SPACE, Path.DirectorySeparatorChar.ToString()),
                                    Regex.Replace(oldTargetName, CONTINUE_SLASH_OR_BACKSLASH_OR_SPACE, Path.DirectorySeparatorChar.ToString()),
                                    true) == 0)
                {
                    isExists = true;
                }
            }

            // A new path that does not exist on disk never counts, whatever the comparisons above
            // found.
            if (IsPathNotExist(newTargetName))
            {
                isExists = false;
            }

            return isExists;
        }

        /// <summary>
        /// Exists folder name in management folder.
        /// </summary>
        /// <param name="targetFoldeName">New folder name.</param>
        /// <param name="folders">Management folder.</param>
        /// <returns>Whether it is possessed. true:Possessed.</returns>
        internal static bool ExistsFolderNameInManagementFolder(string targetFoldeName, FolderManageInfo[] folders)
        {
            bool isExists = false;

            if (null != folders)
            {
                foreach (FolderManageInfo info in folders)
                {
                    // Only custom folders take part; names of other folder types may be repeated.
                    if (info.InnerType == FolderType.CustomFolder
                        && IsSameFolderName(targetFoldeName, info.FolderName))
                    {
                        isExists = true;
                        break;
                    }
                }
            }

            return isExists;
        }

        /// <summary>
        /// Exists folder name in management folder.
        /// </summary>
        /// <param name="targetFolderName">New folder name.</param>
        /// <param name="tergetFolder">Target folder.</param>
        /// <param name="folders">Management folder.</param>
        /// <returns>Whether it is possessed. true:Possessed.</returns>
        public static bool ExistsFolderNameInManagementFolder(string targetFolderName, FolderReference tergetFolder, List<FolderReference> folders)
        {
            bool isExists = false;

            if (null != folders)
            {
                foreach (FolderReference info in folders)
                {
                    // The folder under edit is skipped by reference, so keeping its own name is
                    // not reported as a clash.
                    if (ReferenceEquals(info, tergetFolder))
                    {
                        continue;
                    }

                    if (info.FolderType == FolderType.CustomFolder || info.FolderType == FolderType.SubFolder)
                    {
                        if (IsSameFolderName(targetFolderName, info.TargetName.NameIs))
                        {
                            isExists = true;
                            break;
                        }
                    }
                }
            }

            return isExists;
        }

        /// <summary>
        /// Valid same folder name.
        /// </summary>
        /// <param name="targetFolderName">New folder name.</param>
        /// <param name="folderName">Old folder name.</param>
        /// <returns>Same or not.</returns>
        private static bool IsSameFolderName(string targetFolderName, string folderName)
        {
            bool result = false;

            // An empty new name never matches. A null folderName with a non-empty target compares
            // as different.
            if (string.IsNullOrEmpty(targetFolderName))
            {
                result = false;
            }
            else if (string.Compare(targetFolderName, folderName, true) == 0)
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Valid the same file name.
        /// </summary>
        /// <param name="targetFilePath">File path.</param>
        /// <returns>Same or not.</returns>
        public static bool IsSameFileName(string targetFilePath)
        {
            if (!String.IsNullOrEmpty(targetFilePath) && File.Exists(targetFilePath))
            {
                return true;
            }

            // A file whose instruction-comment companion already exists also counts as a clash,
            // even when the file itself does not exist.
            string instructionCommentFile = FileOperationUtilities.GetInstructionCommentFileName(targetFilePath);
            if (!string.IsNullOrEmpty(instructionCommentFile) && File.Exists(instructionCommentFile))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Valid the overlap of the path.
        /// </summary>
        /// <param name="newFolderPath">New folder path.</param>
        /// <param name="oldFolderPath">Old folder path.</param>
        /// <param name="folders">Folders.</param>
        /// <param name="dmOfflineBasePath">DM Offline, base path.</param>
        /// <returns>Overlap or not.</returns>
        internal static bool IsOverlapPath(string newFolderPath, string oldFolderPath, Folder[] folders, string dmOfflineBasePath)
        {
            bool isExists = false;

            // All paths are brought to UNC form and normalized before comparison, so a mapped
            // drive and its share path match.
            newFolderPath = GetUNCPath(newFolderPath);
            oldFolderPath = GetUNCPath(oldFolderPath);
            dmOfflineBasePath = GetUNCPath(dmOfflineBasePath);
            foreach (Folder folder in folders)
            {
                if (!string.IsNullOrEmpty(folder.TargetPath) && IsSamePath(newFolderPath, oldFolderPath, GetUNCPath(folder.TargetPath), dmOfflineBasePath))
                {
                    isExists = true;
                    break;
                }
            }

            return isExists;
        }

        /// <summary>
        /// Valid the overlap of the path.
        /// </summary>
        /// <param name="newFolderPath">New folder path.</param>
        /// <param name="oldFolderPath">Old folder path.</param>
        /// <param name="folders">Folders.</param>
        /// <param name="dmOfflineBasePath">DM Offline, base path.</param>
        /// <returns>Overlap or not.</returns>
        public static bool IsOverlapPath(string newFolderPath, string oldFolderPath, ArrayList folders, string dmOfflineBasePath)
        {
            bool isExists = false;

            newFolderPath = GetUNCPath(newFolderPath);
            oldFolderPath = GetUNCPath(oldFolderPath);
            dmOfflineBasePath = GetUNCPath(dmOfflineBasePath);
            foreach (CfgFdFolder folder in folders)
            {
                if (!string.IsNullOrEmpty(folder.strPath) && IsSamePath(newFolderPath, oldFolderPath, GetUNCPath(folder.strPath), dmOfflineBasePath))
                {
                    isExists = true;
                    break;
                }
            }

            return isExists;
        }

        /// <summary>
        /// Valid the overlap of the path.
        /// </summary>
        /// <param name="newFolderPath">New folder path.</param>
        /// <param name="oldFolderPath">Old folder path.</param>
        /// <param name="folderPathList">Folder path list.</param>
        /// <param name="dmOfflineBasePath">DM Offline, base path.</param>
        /// <returns>Overlap or not.</returns>
        public static bool IsOverlapPath(string newFolderPath, string oldFolderPath, Hashtable folderPathList, string dmOfflineBasePath)
        {
            bool isExists = false;

            newFolderPath = GetUNCPath(newFolderPath);
            oldFolderPath = GetUNCPath(oldFolderPath);
            dmOfflineBasePath = GetUNCPath(dmOfflineBasePath);
            foreach (string folderPath in folderPathList.Values)
            {
                if (!string.IsNullOrEmpty(folderPath) && IsSamePath(newFolderPath, oldFolderPath, GetUNCPath(folderPath), dmOfflineBasePath))
                {
                    isExists = true;
                    break;
                }
            }

            return isExists;
        }

        /// <summary>
        /// Valid the same path.
        /// </summary>
        /// <param name="newFolderPath">NewFolderPath.</param>
        /// <param name="oldFolderPath">OldFolderPath.</param>
        /// <param name="folderPath">FolderPath.</param>
        /// <param name="offlinePath">Dictation offline path.</param>
        /// <returns>Same or not.</returns>
        private static bool IsSamePath(string newFolderPath, string oldFolderPath, string folderPath, string offlinePath)
        {
            bool isExits = false;

            if (string.IsNullOrEmpty(newFolderPath) || string.IsNullOrEmpty(folderPath))
            {
                return false;
            }

            // The entry equal to the old path is the folder being edited and is never treated as
            // overlap, even though the later checks would match it.
            if (!string.IsNullOrEmpty(oldFolderPath) && folderPath.Equals(oldFolderPath))
            {
                isExits = false;
            }
            else if (!string.IsNullOrEmpty(offlinePath) && newFolderPath.Contains(offlinePath))
            {
                isExits = true;
            }
            else if (folderPath.Contains(newFolderPath))
            {
                isExits = true;
            }
            else if (newFolderPath.Contains(folderPath))
            {
                isExits = true;
            }

            return isExits;
        }

        /// <summary>
        /// Valid is there a path.
        /// </summary>
        /// <param name="targetPath">Target path.</param>
        /// <param name="folderPaths">Folder path list.</param>
        /// <param name="optionmanager">OptionManager.</param>
        /// <returns>exists is 'true'.</returns>
        public static bool IsExsitsSubFolder(string targetPath, Hashtable folderPaths, OptionManager optionmanager)
        {
            bool isExsits = false;

            if (!string.IsNullOrEmpty(targetPath))
            {
                // targetPath is normalized the same way as the folder paths before comparison.
                targetPath = FolderPathPlastic(targetPath, true);

                string offlinePath;
                optionmanager.Alias2Dir(DictationModuleOfflineBasePath, out offlinePath);

                string onlinePath;
                foreach (string path in folderPaths.Values)
                {
                    onlinePath = FolderPathPlastic(path, true);
                    if (IsExsitsSubFolder(targetPath, onlinePath, offlinePath))
                    {
                        isExsits = true;
                        break;
                    }
                }
            }

            return isExsits;
        }

        /// <summary>
        /// Valid is there a subfolder.
        /// </summary>
        /// <param name="targetPath">Target path.</param>
        /// <param name="folders">Target folders.</param>
        /// <param name="optionmanager">OptionManager.</param>
        /// <returns>exists is 'true'.</returns>
        internal static bool IsExsitsSubFolder(string targetPath, Folder[] folders, OptionManager optionmanager)
        {
            bool isExsits = false;

            if (!string.IsNullOrEmpty(targetPath))
            {
                targetPath = FolderPathPlastic(targetPath, false);

                string offlinePath;
                optionmanager.Alias2Dir(DictationModuleOfflineBasePath, out offlinePath);

                string onlinePath;
                foreach (Folder folder in folders)
                {
                    onlinePath = FolderPathPlastic(folder.TargetPath, false);
                    if (IsExsitsSubFolder(targetPath, onlinePath, offlinePath))
                    {
                        isExsits = true;
                        break;
                    }
                }
            }

            return isExsits;
        }

        /// <summary>
        /// Valid the folder path of the parent path existence.
        /// </summary>
        /// <param name="path">Folder path.</param>
        /// <param name="pathOn">Top folder path.</param>
        /// <param name="pathOff">Dictation offline folder path.</param>
        /// <returns>exists is 'true'.</returns>
        private static bool IsExsitsSubFolder(string path, string pathOn, string pathOff)
        {
            bool isExsits = false;

            // The configured path must equal the target exactly, but a target that only contains
            // the offline path is enough for a match.
            if (path.Equals(pathOn) || path.Contains(FolderPathPlastic(pathOff, false)))
            {
                isExsits = true;
            }

            return isExsits;
        }

        /// <summary>
        /// Get UNC path.
        /// </summary>
        /// <param name="NetworkPath">Network path.</param>
        /// <returns>UNC path.</returns>
        public static string GetUNCPath(string NetworkPath)
        {
            string result = NetworkPath;

            try
            {
                // Exceptions are swallowed, so if the lookup fails the input is still returned,
                // normalized.
                if (PathIsNetworkPath(result))
                {
                    // Only the drive letter and colon ("X:") are looked up; the remainder after
                    // "X:\" is appended to the share name.
                    string drive = NetworkPath.Substring(0, 2);
                    StringBuilder sb = new StringBuilder(1024);
                    int s = 1024;

                    WNetGetConnection(drive, sb, ref s);

                    // If the lookup returns nothing, the buffer stays empty and the original path
                    // is kept.
                    if (0 != sb.Length)
                    {
                        sb.Append(Path.DirectorySeparatorChar);
                        sb.Append(NetworkPath.Remove(0, 3));

                        result = sb.ToString();
                    }
                }
            }
            catch (Exception)
            {
            }

            // The result always ends in a separator and is upper case, so callers can compare with
            // Contains and Equals.
            result = FolderPathPlastic(result, true);

            return result;
        }

        /// <summary>
        /// Valid the network path.
        /// </summary>
        /// <param name="strPath">Source path.</param>
        /// <returns>Valid result.</returns>
        public static bool IsNetworkPath(string strPath)
        {
            FolderAccessChecker checker = FolderAccessChecker.GetInstance();
            bool bRet = checker.IsNetwork(strPath);
            return bRet;
        }

        /// <summary>
        /// Valid the folder no exists.
        /// </summary>
        /// <param name="targetPath">Target path.</param>
        /// <returns>Valid result.</returns>
        public static bool IsPathNotExist(string targetPath)
        {
            if (!string.IsNullOrEmpty(targetPath) && !Directory.Exists(targetPath))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Check whether the folder type is OutBox or not.
        /// </summary>
        /// <param name="folderType">Folder type.</param>
        /// <returns>Valid result.</returns>
        public static bool IsOutBox(FolderType folderType)
        {
            switch (folderType)
            {
                case FolderType.DictationOutBox:
                case FolderType.DictationEmail:
                case FolderType.DictationFTP:
                case FolderType.DocumentOutBox:
                case FolderType.DocumentEMail:
                case FolderType.DocumentFTP:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Slueeze the folder path.
        /// </summary>
        /// <param name="folderPath">Folder path.</param>
        /// <param name="lastSeparator">Whether add last Separator.</param>
        /// <returns>Blueeze folder path.</returns>
        private static string FolderPathPlastic(string folderPath, bool lastSeparator)
        {
            if (string.IsNullOrEmpty(folderPath))
            {
                return folderPath;
            }

            // A bare drive such as "C:" becomes "C:\", and "C:x" becomes "C:\x".
            if (folderPath.Length == 2 && folderPath[1] == Path.VolumeSeparatorChar)
            {
                folderPath += Path.DirectorySeparatorChar;
            }
            else if (folderPath.Length >= 3 && folderPath[1] == Path.VolumeSeparatorChar
                && folderPath[2] != Path.DirectorySeparatorChar)
            {
                folderPath = folderPath.Insert(2, Path.DirectorySeparatorChar.ToString());
            }

            // Roots of length three or less keep their separator so that "C:\" stays a valid root.
            if (folderPath.Length > 3)
            {
                folderPath = folderPath.TrimEnd(Path.DirectorySeparatorChar);
            }

            if (lastSeparator && folderPath[folderPath.Length - 1] != Path.DirectorySeparatorChar)
            {
                folderPath += Path.DirectorySeparatorChar;
            }

            // Forward slashes become backslashes and everything is upper-cased, so comparisons
            // built on this ignore case.
            folderPath = Regex.Replace(folderPath, @"/", Path.DirectorySeparatorChar.ToString()).ToUpper();
            return folderPath;
        }

        /// <summary>
        /// Output file name confirm processing.
        /// </summary>
        /// <param name="folder">File output target folder.</param>
        /// <param name="fileName">Output target file name.</param>
        /// <param name="general">General setting.</param>
        /// <param name="topMost">Top Most.</param>
        /// <returns>Output file name confirm processing result.true:Successful.</returns>
        public static bool SetFinishedFileName(FolderReference folder, ref string fileName, CfgWfGeneral general, bool topMost)
        {
            // With no target folder or no settings there is nothing to check, and the caller goes
            // ahead with the name as given.
            if (folder == null || folder.TargetPath == null)
            {
                return true;
            }

            if (general == null)
            {
                return true;
            }

            StringBuilder sb = new StringBuilder();
            sb.Append(folder.TargetPath.PathIs);
            sb.Append(Path.DirectorySeparatorChar);
            sb.Append(fileName);

            // When no clash exists, fileName is left unchanged.
            if (!IsSameFileName(sb.ToString()))
            {
                return true;
            }

            // Setting 2 asks the user. Cancel stops the output and Overwrite keeps the name; any
            // other choice falls through to numbering.
            if (general.uiResolveFilename == 2)
            {
                PromptFileRenameOverwite dlg = new PromptFileRenameOverwite(Path.GetFileName(sb.ToString()), false);
                dlg.StartPosition = FormStartPosition.CenterParent;
                dlg.TopMost = topMost;
                dlg.ShowDialog();

                if (dlg.SelectedAction == PromptFileRenameOverwite.SelectAction.Cancel)
                {
                    return false;
                }
                else if (dlg.SelectedAction == PromptFileRenameOverwite.SelectAction.Overwrite)
                {
                    return true;
                }
            }

            string autoResolvedName = string.Empty;
            // If no sequential name can be produced, fileName stays as it was and true is still
            // returned.
            ResultCode result = FilenameGenerater.GetSequentialName(out autoResolvedName, sb.ToString());
            if (result == ResultCode.SUCCESS)
            {
                fileName = Path.GetFileName(autoResolvedName);
            }

            return true;
        }

        /// <summary>
        /// Acquisition of sub folder name.
        /// </summary>
        /// <param name="folderType">Folder type.</param>
        /// <returns>Folder name.</returns>
        public static string GetSubFolderName(FolderType folderType)
        {
            string folderName = string.Empty;

            // Types not listed here give an empty name.
            switch (folderType)
            {
                case FolderType.FolderA:
                    folderName = "FolderA";
                    break;

                case FolderType.FolderB:
                    folderName = "FolderB";
                    break;

                case FolderType.FolderC:
                    folderName = "FolderC";
                    break;

                case FolderType.FolderD:
                    folderName = "FolderD";
                    break;

                case FolderType.FolderE:
                    folderName = "FolderE";
                    break;

                case FolderType.FolderF:
                    folderName = "FolderF";
                    break;

                case FolderType.FolderG:
                    folderName = "FolderG";
                    break;

                case FolderType.DictationEmail:
                case FolderType.DocumentEMail:
                    folderName = "E-Mail";
                    break;

                case FolderType.DictationFTP:
                case FolderType.DocumentFTP:
                    folderName = "FTP";
                    break;
            }

            return folderName;
        }
        #region API *******************************************************************************************

        [System.Runtime.InteropServices.DllImport("shlwapi.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern bool PathIsNetworkPath([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPTStr)]
         string pszPath);

        [System.Runtime.InteropServices.DllImport("mpr.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern int WNetGetConnection([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPTStr)]
         string localName, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPTStr)]
         StringBuilder remoteName, ref int length);
        #endregion API *******************************************************************************************
    }
}

/*
 * Holds the constants, enums, structs and helper classes that FileOperationProcessor uses
 * internally, plus a set of utility methods for work items. The static device dictionary and the
 * training-mode and management-ID fields are shared by every instance in the process.
 * RemoveAssociateInstructionComment first finds a dictation's folder under PCFolderRootSync and
 * looks the item up through GetWorkItemPropertiesFromCache. Then, under the folder's workItemSync,
 * it deletes the comment file, clears the name, rewrites the dictation XML and raises a change.
 * The MakeNewWorkItemPropertyFromOriginalFile overloads all lead to one full version, which
 * filters by reservation file, extension and existence before building a dictation or document
 * item. MakeNewWorkItemPropertyFromManageInfo builds items from stored management data and drops
 * any whose kind does not match the request.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using DSS.DictationLib;
using DSS.DictationXMLLib;
using DSS.FolderLib;
using DSS.PlayerLib;
using DSS.GUIResourceLib;
using DSS.FileOperationLib.Log;
using DSS.DeviceOperation;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using OptionManagement;

namespace DSS.FileOperationLib
{
    internal partial class FileOperationProcessor
    {
        #region 定数

        /// <summary>
        /// Extensions are upper case. MakeNewWorkItemPropertyFromOriginalFile compares against an
        /// upper-cased extension, so lists passed to it must be upper case too.
        /// </summary>
        private static readonly string[] DEFAULT_SUPPORT_EXT = new string[] { ".DSS", ".DS2", ".WAV", ".WMA", ".MP3", ".$DSS", ".$WAV", ".$WMA", ".$MP3" };
        /// <summary>PC管理フォルダを指すため</summary>
        private static int deviceFolderId = 10000;
        /// <summary>無効ハンドル</summary>
        private static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);

        #endregion

        #region メンバ変数

        /// <summary>デバイス情報</summary>
        private static Dictionary<string, FileOperationDeviceInfo> myDeviceInfo = new Dictionary<string, FileOperationDeviceInfo>();
        /// <summary>トレーニングモードフラグ</summary>	
        private static bool isTrainingMode = false;
        /// <summary>管理用デバイスID</summary>	
        private static int managementDeviceID = 0;

        #endregion

        #region 列挙

        // 起動種別
        private enum BootType : int
        {
            None = 0,
            LinkedFile = 1,
            Template = 2,
            Application = 3,
        }

        private enum CHECK : uint
        {
            OVERDUE = 5,
        }

        // メール送信先種別
        private enum EMailType : int
        {
            eTo = 0,
            eCc = 1,
            eBcc = 2,
        }

        //ワークアイテムパラメータ
        internal enum ItemParam : uint
        {
            ITEM_DICTATION = 1,         // ディクテーション
            ITEM_DOCUMENT = 2           // ドキュメント
        }

        // 通知種別
        private enum NotifyType : int
        {
            Add = 0,
            Delete = 1,
            Change = 2,
        }

        // ディレクトリ検索結果
        private enum ResultDirectryFind : int
        {
            /// <summary>
            /// Only SuccessFound is zero, so a caller can treat any non-zero value as a failure and
            /// use the value itself as the reason.
            /// </summary>
            SuccessFound = 0,
            ErrorInvalid = 1,
            ErrorNotfound = 2,
            ErrorCanceled = 3,
            ErrorCertification = 4,
        }

        #endregion

        #region 構造体

        /// <summary>
        /// Ties a device voice folder number to the folder name and folder type used for it; the
        /// constructor sets all three fields in one call.
        /// </summary>
        private struct DEVICE_FOLDER_NAMES
        {
            public DeviceVoiceFolderNo folderNo;
            public string folderName;
            public FolderType folderType;

            public DEVICE_FOLDER_NAMES(DeviceVoiceFolderNo folderNo, string folderName, FolderType folderType)
            {
                this.folderNo = folderNo;
                this.folderName = folderName;
                this.folderType = folderType;
            }
        }

        /// <summary>
        /// Sequential layout with CharSet.Auto makes the string fields marshal as native string
        /// pointers, matching the Win32 NETRESOURCE structure used by the WNet network-connection
        /// functions, so the field order must stay as it is.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct NETRESOURCE
        {
            public uint dwScope;
            public uint dwType;
            public uint dwDisplayType;
            public uint dwUsage;
            public string lpLocalName;
            public string lpRemoteName;
            public string lpComment;
            public string lpProvider;
        }

        /// <summary>
        /// Records one option-manager change operation together with the folder configuration
        /// before and after that change.
        /// </summary>
        private struct UPDATEFOLDER
        {
            public OptionManagerEventArgs.ChangeOperation Operation;
            public CfgFdFolder FolderBefore;
            public CfgFdFolder FolderAfter;
        }

        /// <summary>
        /// Mirrors the Win32 WIN32_FIND_DATA structure filled by FindFirstFile and FindNextFile.
        /// The file size is split into two 32-bit halves, so the full size is (nFileSizeHigh
        /// &lt;&lt; 32) | nFileSizeLow; for example, high 1 and low 0 give 4294967296 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct WIN32_FIND_DATA
        {
            public uint dwFileAttributes;
            public System.Runtime.InteropServices.ComTypes.FILETIME ftCreationTime;
            public System.Runtime.InteropServices.ComTypes.FILETIME ftLastAccessTime;
            public System.Runtime.InteropServices.ComTypes.FILETIME ftLastWriteTime;
            public uint nFileSizeHigh;
            public uint nFileSizeLow;
            public uint dwReserved0;
            public uint dwReserved1;
            /// <summary>
            /// With ByValTStr these strings are inline character buffers of 260 (MAX_PATH) and 14
            /// characters. Changing either size changes the struct layout the native call writes
            /// into.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string cFileName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
            public string cAlternateFileName;
        }

        #endregion

        #region 内部クラス

        /// <summary>
        /// Describes one mail recipient: display name, address, the profile it came from and
        /// whether it goes in To, Cc or Bcc; the last three fields hold address-book and entry
        /// identifiers.
        /// </summary>
        private class AddressInformation
        {
            #region experimentalEnum

            /// <summary>
            /// AddressTypeNum starts at 1 while EMailType starts at 0, so a plain cast between them
            /// is off by one: To is 1 here, but eTo is 0.
            /// </summary>
            internal enum AddressTypeNum
            {
                To  = 1,    // To
                Cc  = 2,    // Cc
                Bcc = 3,    // Bcc
            }
            #endregion

            #region メンバ
            
            internal string Name = string.Empty;  // 名称
            internal string addressName = string.Empty;   // アドレス
            internal uint profileID = 0;          // プロファイルID
            internal OptionManagement.AuthorRuleSendType profileType; // プロファイルタイプ
            internal AddressTypeNum addressType;  // アドレスタイプ
            internal uint notesID = 0;            // NOTESアドレスブックおよびエントリID用
            internal string notesAddressBook = string.Empty;    // NOTESアドレスブック用
            internal string entryID = string.Empty;             // NOTESアドレスブック用

            #endregion
        }

        /// <summary>
        /// Per-device state kept as values of the static myDeviceInfo dictionary. It holds the
        /// device object, its drive list and the index of the active drive in it, its folder
        /// properties and work types, and an OldDeviceInfo block with a folder count and folder
        /// names.
        /// </summary>
        internal class FileOperationDeviceInfo
        {
            internal DSS.DeviceOperation.Device targetDevice = null;
            internal class OldDeviceInfo
            {
                internal int folderNum = 0;
                internal List<string> folderNameList = new List<string>();
            }
            internal OldDeviceInfo oldDevicePropertyInfo = null;
            internal List<string> driveList = new List<string>();
            internal FolderPropertyList devicePropertyInfo = null;
            internal WorkTypeList workTypeList = null;
            internal int activeDriveNo = 0;
            /// <summary>
            /// Each device record carries its own management ID, separate from the processor's
            /// static managementDeviceID field.
            /// </summary>
            internal int managementDeviceID = 0;
        }

        /// <summary>
        /// Holds a work item's dictation state (file name, process, status, four dates,
        /// transcriptionist, typist ID, link path and VR document) as it was when the copying
        /// constructor ran.
        /// </summary>
        internal class PreviousDictationInfo
        {
            #region プロパティ

            internal string FileName
            {
                get { return filename; }
                // Null is stored as an empty string, so FileName is never null.
                set { filename = (value == null) ? string.Empty : value; }
            }

            internal DictationProcess Process
            {
                get { return process; }
                set { process = value; }
            }

            internal DictationStatus Status
            {
                get { return status; }
                set { status = value; }
            }

            internal DateTime CreatedDate
            {
                get { return created; }
                set { created = value; }
            }

            internal DateTime CompletedDate
            {
                get { return completed; }
                set { completed = value; }
            }

            internal DateTime TranscriptionStartedDate
            {
                get { return transStarted; }
                set { transStarted = value; }
            }

            internal DateTime TranscriptionCompletedDate
            {
                get { return transCompleted; }
                set { transCompleted = value; }
            }

            internal UserInfo Transcriptionist
            {
                get { return transcriptionist; }
                set { transcriptionist = value; }
            }

            internal string TypistID
            {
                get { return typistID; }
                set { typistID = value; }
            }

            internal string LinkFilePath
            {
                get { return linkFilePath; }
                set { linkFilePath = value; }
            }

            internal string VRWorkDoc
            {
                get { return vrWorkDoc; }
                set { vrWorkDoc = value; }
            }

            #endregion

            #region メンバ

            private string filename = string.Empty;
            /// <summary>
            /// -1 marks "not set", because it lies outside the defined values of both enums.
            /// </summary>
            private DictationProcess process = (DictationProcess)(-1);
            private DictationStatus status = (DictationStatus)(-1);
            /// <summary>
            /// DateTime.MinValue stands for a date that has not been set, in the same way that -1
            /// does for process and status.
            /// </summary>
            private DateTime created = DateTime.MinValue;
            private DateTime completed = DateTime.MinValue;
            private DateTime transStarted = DateTime.MinValue;
            private DateTime transCompleted = DateTime.MinValue;
            private UserInfo transcriptionist;
            private string typistID = string.Empty;
            private string linkFilePath = string.Empty;
            private string vrWorkDoc = string.Empty;

            #endregion

            #region メソッド

            /// <summary>
            /// Leaves every field at its default: empty strings, -1 for process and status,
            /// MinValue for all dates and an unset transcriptionist.
            /// </summary>
            internal PreviousDictationInfo()
            { }

            internal PreviousDictationInfo(WorkItemProperties workItem)
            {
                // A null work item produces the same object as the parameterless constructor
                // instead of throwing.
                if (workItem != null)
                {
                    // Because the value goes through the FileName setter, a null file name on the
                    // work item is stored as an empty string.
                    this.FileName = workItem.FileName;
                    this.Process = workItem.DictationProcess;
                    this.Status = workItem.DictationStatus;
                    this.CreatedDate = workItem.CreatedDate;
                    this.CompletedDate = workItem.CompletedDate;
                    this.TranscriptionStartedDate = workItem.TranscriptionStartedDate;
                    this.TranscriptionCompletedDate = workItem.TranscriptionCompletedDate;
                    this.Transcriptionist = workItem.Transcriptionist;
                    this.TypistID = workItem.TypistID;
                    this.LinkFilePath = workItem.LinkFilePath;
                    this.VRWorkDoc = workItem.VRWorkDoc;
                }
            }

            #endregion
        }

        #endregion

        #region Util

        // InstructionCommentを関連付けを夕破棄する。
        internal ResultCode RemoveAssociateInstructionComment(DictationReference dictation)
        {
            // A null reference fails with IllegalArgument, a missing folder or item fails with
            // NoTarget, and an already cleared comment counts as success.
            if (dictation == null)
            {
                Logging.Error(CLASSNAME, "RemoveAssociateInstructionComment", ((ResultCode)ResultCodeLocal.IllegalArgument).ToString());
                return (ResultCode)ResultCodeLocal.IllegalArgument;
            }

            Logging.Debug(CLASSNAME, "RemoveAssociateInstructionComment", Logging.Args(dictation.FilePath));

            // Because an empty name returns at once, calling the method again after a successful
            // removal has no effect.
            if (dictation.InstructionCommentName.Length == 0)   // 破棄済み
            {
                return (ResultCode)ResultCodeLocal.Success;
            }

            WorkItemProperties workItem = null;
            Folder folder = null;

            // 既に使用の可否は判定されているはずなので、アイテム取得はしない
            // ドキュメントダウンロードの前に排他がかかっていれば、ここでは取得できない。
            // ダウンロード後に排他がかかっていれば、ここでは対象アイテムが取得できるが、すでにIdentifyの状態になっているので、ダウンロードできないのでどちらでもよい。
            lock (PCFolderRootSync)
            {
                // Only the folder lookup runs under PCFolderRootSync. That lock is released before
                // the item search, which takes folder.workItemSync on its own.
                folder = GetFolderFromPath(dictation.FolderPath);
                if (folder == null)
                {
                    Logging.Error(CLASSNAME, "RemoveAssociateInstructionComment", "Get folder:" + Logging.Str(dictation.FolderPath));
                    return (ResultCode)ResultCodeLocal.NoTarget;
                }
            }

            // The lookup compares IDString case-insensitively against each cached FilePath, so
            // IDString has to hold the item's full path for a match.
            workItem = GetWorkItemPropertiesFromCache(folder, dictation.IDString);

            if (workItem == null)
            {
                Logging.Error(CLASSNAME, "RemoveAssociateInstructionComment", "Get item:" + Logging.Str(dictation.IDString));
                return (ResultCode)ResultCodeLocal.NoTarget;
            }

            lock (folder.workItemSync)
            {
                // The file name comes from the cached work item rather than from the reference, so
                // the file removed is the one the cache currently records.
                string removeFilename = Path2.Combine(dictation.FolderPath, workItem.InstructionCommentName);

                // File.Delete does not throw when the file is already gone. It is called before
                // the XML is updated, so a failure in a later step leaves the file gone but the
                // name still recorded in the XML.
                File.Delete(removeFilename);
                workItem.InstructionCommentName = "";

                // The XML object is keyed by the same IDString path that was used for the cache
                // lookup.
                DictationXML dictationXML = new DictationXML(dictation.IDString);
                // The item in memory is already cleared, so the XML takes its empty name. If the
                // load fails, nothing is saved, but the folder is still told the item changed.
                dictationXML.Lock();
                try
                {
                if (dictationXML.LoadFromManageFile())
                {
                    dictationXML.InstructionCommentName = workItem.InstructionCommentName;
                    // The XML is checked under this method's name before Save writes it together
                    // with the work item.
                    dictationXML.ValidateDictationXML("RemoveAssociateInstructionComment");
                    dictationXML.Save(workItem);
                }
                }
                finally
                {
                dictationXML.Unlock();
                }
                // The change is raised while workItemSync is still held, so other cache readers
                // cannot see the item between the clear and the notification.
                folder.ChangeItem(workItem, Folder.EventType.Innner);
            }

            return (ResultCode)ResultCodeLocal.Success;
        }

        // 録音中に中断されたディクテーションを復旧する。
        internal ResultCode RecoveryDictation(out CommandSpecification commandSpec)
        {
            // RecordingFileRecover decides whether an interrupted recording was left behind; when
            // there is none, the method returns Success and shows nothing.
            RecordingFileRecover recover = new RecordingFileRecover();
            ResultCode result = (ResultCode)ResultCodeLocal.Success;
            // commandSpec is assigned before any other work, as the out parameter requires, and
            // this method never changes it afterwards.
            commandSpec = new CommandSpecification(true, AsyncCommand.Unknown);

            Logging.Debug(CLASSNAME, "RecoveryDictation", Logging.Args());

            if (recover.IsWorkingFile())
            {
                string[] recoveredFiles = null;
                // A failed recovery returns its own result code and shows no message;
                // recoveredFiles is read only when Success comes back.
                result = recover.Recovery(out recoveredFiles);
                if (result == (ResultCode)ResultCodeLocal.Success)
                {
                    // 復旧したファイル名を通知する
                    string fileNames = "";
                    // File names are joined with ", ", e.g. "A.DS2, B.DS2".
                    foreach (string filePath in recoveredFiles)
                    {
                        if (fileNames.Length > 0)
                        {
                            fileNames += ", ";
                        }
                        fileNames += Path.GetFileName(filePath);
                    }

                    // Both texts are looked up by ID: the first fills its {0} placeholder with the
                    // joined file names, and the second is the caption.
                    string message = string.Format(Glossary.GetString(1400), fileNames);
                    // The message box is modal and blocks the calling thread until the user
                    // presses OK.
                    MessageBox.Show(message, Glossary.GetString(1404), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }

            return result;
        }

        // コマンドが実行可能か判定する。
        internal ResultCode ValidateCommnad(WorkItemProperties targetWorkItem, FolderReference targetFolder, MainCommand command, ModuleType type)
        {
            // This overload always sets update to true, so validation always runs against the
            // latest work item state.
            return ValidateCommnad(targetWorkItem, targetFolder, command, type, true);
        }

        // コマンドが実行可能か判定する。updateがtrueの場合は最新のワークアイテムで判定する。
        internal ResultCode ValidateCommnad(WorkItemProperties targetWorkItem, FolderReference targetFolder, MainCommand command, ModuleType type, bool update)
        {
            ResultCode result = (ResultCode)ResultCodeLocal.Success;

            // The authority is taken for the item's file path, or for null when no item is given.
            // It is disposed when validation ends, so the refresh and both checks all run while it
            // is held.
            using (FileAccessAuthority authority = FileAccessAuthority.GetAuthority(targetWorkItem != null ? targetWorkItem.FilePath : null))
            {
                if (update)
                {
                    // The ref call can replace only this method's local reference; the caller's
                    // own variable still points to the object it passed in.
                    GetLatestWorkitem(ref targetWorkItem, false);
                }

                // The general command check runs first and the instruction-comment check runs only
                // after it succeeds, so the code returned is always the first failure.
                result = ValidateExecuteCommand.ValidateCommnad(targetWorkItem, targetFolder, command, type);
                if (result == (ResultCode)ResultCodeLocal.Success)
                {
                    result = ValidateCommandFromInstructionComment(targetWorkItem, targetFolder, command);
                }
            }

            return result;
        }

        /// <summary>
        /// workitemのキャッシュから、指定したfolderと該当するパスのworkitemオブジェクトを取得する。
        /// </summary>
        /// <param name="folder">ワークアイテムを取得するフォルダオブジェクト</param>
        /// <param name="filePath">取得するワークアイテムのファイルパス</param>
        /// <returns>該当するワークアイテム。無ければnull</returns>
        internal static WorkItemProperties GetWorkItemPropertiesFromCache(Folder folder, string filePath)
        {
            // A null folder or a null path is logged and returns null, the same result as a failed
            // lookup, so callers cannot tell the two cases apart.
            if (folder == null || filePath == null)
            {
                Logging.Error(CLASSNAME, "GetWorkItemPropertiesFromCache", ((ResultCode)ResultCodeLocal.IllegalArgument).ToString());
                return null;
            }

            WorkItemProperties workItem = null;

            lock (folder.workItemSync)
            {
                // Scans every cached item in turn and ignores the dictionary keys. The first value
                // whose path matches ignoring case wins; for example, "c:\a\x.ds2" finds an item
                // stored as "C:\A\X.DS2".
                foreach (KeyValuePair<string, WorkItemProperties> pair in folder.WorkItems)
                {
                    // A cached item with a null FilePath makes ToUpper throw, and that exception
                    // is not caught here.
                    if (pair.Value != null && pair.Value.FilePath.ToUpper() == filePath.ToUpper())
                    {
                        workItem = pair.Value;
                        break;
                    }
                }
            }

            return workItem;
        }

        public static bool MakeNewWorkItemPropertyFromOriginalFile(string targetFilePath, FoldersTargetFile targetType, List<string> extentions, out WorkItemProperties targetitem, bool option)
        {
            // Sets outputManageFile to true and passes option on as isHeaderError.
            return MakeNewWorkItemPropertyFromOriginalFile(targetFilePath, targetType, extentions, true, out targetitem, option);
        }

        public static bool MakeNewWorkItemPropertyFromOriginalFile(string targetFilePath, FoldersTargetFile targetType, List<string> extentions, out WorkItemProperties targetitem)
        {
            // Sets outputManageFile to true; isHeaderError then becomes false in the next
            // overload.
            return MakeNewWorkItemPropertyFromOriginalFile(targetFilePath, targetType, extentions, true, out targetitem);
        }

        public static bool MakeNewWorkItemPropertyFromOriginalFile(string targetFilePath, FoldersTargetFile targetType, List<string> extentions, bool outputManageFile, out WorkItemProperties targetitem)
        {
            // Sets isHeaderError to false before passing on to the overload that adds the default
            // license check.
            return MakeNewWorkItemPropertyFromOriginalFile(targetFilePath, targetType, extentions, outputManageFile, out targetitem, false);
        }

        public static bool MakeNewWorkItemPropertyFromOriginalFile(string targetFilePath, FoldersTargetFile targetType, List<string> extentions, bool outputManageFile, out WorkItemProperties targetitem, bool isHeaderError)
        {
            // Overloads without a license argument default to DSSLicenseIDCheck.MinozaOnly.
            return MakeNewWorkItemPropertyFromOriginalFile(targetFilePath, targetType, extentions, outputManageFile, out targetitem, isHeaderError, DSSLicenseIDCheck.MinozaOnly);
        }

        // 元ファイルから新しいワークアイテムを作成する。
        public static bool MakeNewWorkItemPropertyFromOriginalFile(string targetFilePath, FoldersTargetFile targetType, List<string> extentions, bool outputManageFile, out WorkItemProperties targetitem, bool isHeaderError, DSSLicenseIDCheck licenseIDCheck)
        {
            // targetitem starts as null, so every false return leaves it null, while a true return
            // carries whatever the property builder set.
            targetitem = null;

            // 予約ファイルがある場合は対象外
            StringBuilder reservePath = new StringBuilder(targetFilePath);
            // A file with a reservation file beside it (the full file name plus the reservation
            // suffix) is being handled somewhere else, so no item is built for it.
            reservePath.Append(FileOperationUtilities.MANAGE_RESEVATION_EXT);
            string reserveFilePath = reservePath.ToString();
            if (File.Exists(reserveFilePath))
            {
                Logging.Warn(CLASSNAME, "MakeNewWorkItemPropertyFromOriginalFile", "Exist reserve file");
                return false;
            }

            string extension = Path.GetExtension(targetFilePath);
            // The list is matched against the upper-cased extension including its dot, e.g.
            // ".DS2". A file without an extension gives "" and is rejected unless "" is in the
            // list.
            if (!extentions.Contains(extension.ToUpper()))
            {
                Logging.Debug(CLASSNAME, "MakeNewWorkItemPropertyFromOriginalFile", "no match extention");
                return false;
            }

            FileInfo fileInfo = null;
            try
            {
                // Constructing a FileInfo can throw on malformed or overlong paths; such errors
                // are logged and reported as false instead of being passed up.
                fileInfo = new FileInfo(targetFilePath);
            }
            catch (Exception ex)
            {
                Logging.Error(CLASSNAME, "MakeNewWorkItemPropertyFromOriginalFile", string.Empty, ex);
                return false;
            }

            // Existence is checked after the extension test, so a missing file with an unlisted
            // extension is reported as an extension mismatch, not as FileNotFound.
            if (!fileInfo.Exists)
            {
                Logging.Error(CLASSNAME, "MakeNewWorkItemPropertyFromOriginalFile", ((ResultCode)ResultCodeLocal.FileNotFound).ToString());
                return false;
            }

            if (targetType == FoldersTargetFile.Dictation)
            {
                // Dictations skip the management-suffix check; the third argument is fixed at
                // false, and targetitem holds whatever MakeNewDictationProperty sets.
                MakeNewDictationProperty(fileInfo, out targetitem, false, outputManageFile, isHeaderError, licenseIDCheck);
            }
            else
            {
                // Documents must also pass CheckManagementFileSuffix on the bare file name before
                // an item is built for them.
                if (!CheckManagementFileSuffix(fileInfo.Name))
                {
                    return false;
                }
                MakeNewDocumentProperty(fileInfo, out targetitem, outputManageFile);
            }

            return true;
        }

        // 管理情報から新しいワークアイテムを作成する。
        public static bool MakeNewWorkItemPropertyFromManageInfo(string filePath, FoldersTargetFile targetType, out WorkItemProperties targetitem)
        {
            // As in the original-file path, every false return leaves targetitem null.
            targetitem = null;

            // デバイスフォルダは対象外
            if (FileOperation.Instance.Processor.IsDeviceFolder(filePath))
            {
                return false;
            }

            try
            {
                FileInfo fileInfo = new FileInfo(filePath);
                if (targetType == FoldersTargetFile.Dictation)
                {
                    // Any exception thrown by FileInfo or by either builder is caught below,
                    // logged, and ends in a false return.
                    MakeNewDictationPropertyFromManageInfo(fileInfo, false, false, out targetitem);
                }
                else
                {
                    MakeNewDocumentPropertyFromManageInfo(fileInfo, out targetitem);
                }

                // 種別が一致しない場合は作成しない
                if (targetitem == null
                    || (targetitem.ObjectKind == WorkItemKind.Dictation && targetType != FoldersTargetFile.Dictation)
                    || (targetitem.ObjectKind == WorkItemKind.Document && targetType != FoldersTargetFile.Document))
                {
                    // For example, a request for a Document whose management data describes a
                    // Dictation ends here with null and false, even though an item was built.
                    targetitem = null;
                }
            }
            catch (Exception ex)
            {
                Logging.Error(CLASSNAME, "MakeNewWorkItemPropertyFromManageInfo", string.Empty, ex);
            }

            // The return value only reports whether targetitem survived the kind check and the
            // exception handling.
            return (targetitem != null);
        }

        #endregion
    }
}

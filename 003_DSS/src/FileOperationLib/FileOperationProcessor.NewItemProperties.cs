/*
 * Builds WorkItemProperties records for dictation and document files and keeps them in step with
 * the management file that sits beside each file. The header-based builders open the file's DSS
 * header and fill the item from it, or from file-system data when the header is absent. They
 * switch off the header library's shared throw flag for the duration, and the PC-path builders can
 * then write a management file. The FromManageInfo builders load an existing management file under
 * its lock and overwrite stale name, path, date and format values with what the real file shows,
 * saving only when a stored field changed. GetLatestWorkitem compares the folder cache with a
 * rebuilt item and may push the rebuilt one into the cache. CheckEncryptStatus re-reads the file's
 * encryption state and mirrors a change into the management file.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using DSS.DictationXMLLib;
using DSS.FileOperationLib.Log;



namespace DSS.FileOperationLib
{
    internal partial class FileOperationProcessor
    {
        #region 新規ディレクトリレッドのプロパティ作成



        /// <summary>
        /// データセット無しで新規ディレクトリレッドのプロパティを作成
        /// </summary>
        /// <param name="fileInfo">FileInfo</param>
        /// <param name="workItem">payload</param>
        /// <param name="outputManageFile">mgr書き込み有無</param>
        /// <param name="isHeaderError">ヘッダが取得できない、またはファイルフォーマットが不明な場合は作成しない</param>
        /// <returns>作成可能</returns>
        internal static bool MakeNewDictationPropertyWithoutIndex(System.IO.FileInfo fileInfo, out DSS.DictationLib.WorkItemProperties workItem,
            bool outputManageFile, bool isHeaderError)
        {
            // The out value starts as null, so every validation failure and the rejection below
            // hands back null; callers should test the returned bool first.
            workItem = null;

            // A null FileInfo is logged as a parameter error; a FileInfo whose file is absent is
            // logged as not found, with the full path in the message.
            if (fileInfo == null)
            {
                Logging.Error(CLASSNAME, "MakeNewDictationPropertyWithoutIndex", ResultCode.FileOperationParamterError.ToString());
                return false;
            }
            if (!fileInfo.Exists)
            {
                Logging.Error(CLASSNAME, "MakeNewDictationPropertyWithoutIndex", Logging.ResArgs(ResultCode.FileOperationFileNotFoundOnHDD, fileInfo.FullName));
                return false;
            }

            // Stays false unless the try block below runs to its end of population, so any
            // exception while filling the item makes the method return false.
            bool ret = false;

            // The header library's throw flag is static and shared; it is switched off here so a
            // bad header yields null or a None format instead of an exception. It is put back on
            // the success path, on the early return and in the catch below.
            bool oldset = DSS.DssFormat.DssHeaderControl.EnableThrowException;
            DSS.DssFormat.DssHeaderControl.EnableThrowException = false;
            // The second argument is false here while the device variant passes true; the header
            // object may come back null, which every later step checks for, and it is disposed
            // when the using block ends.
            using (DSS.DssFormat.DssHeaderControl header = DSS.DssFormat.DssHeaderControl.GetHeaderControl(fileInfo.FullName, false))
            {
                // With isHeaderError set, a missing header or a None format rejects the file
                // before any item exists. An encrypted file whose header reports None is therefore
                // rejected here, before the file-name-based format recovery further down can run.
                if (isHeaderError)
                {
                    if (header == null || header.FileFormat == DssFormat.DssFileFormat.None)
                    {
                        DSS.DssFormat.DssHeaderControl.EnableThrowException = oldset;
                        return false;
                    }
                }

                // The queue is sized for 10 entries and is filled later from the header's option
                // items.
                workItem = new DSS.DictationLib.WorkItemProperties(WorkItemKind.Dictation);
                workItem.OptionItemData = new Queue<DSS.DssFormat.DssOptionItem>(10);


                // Format resolution: a readable header supplies its format, and a None format on
                // an encrypted file is replaced by one derived from the file name. A None format
                // on an unencrypted file, or a null header, leaves None.
                if (header != null)
                {
                    workItem.FileFormat = header.FileFormat;
                    if (workItem.FileFormat == DssFormat.DssFileFormat.None)
                    {
                        if (header.EncryptionStatus == DssFormat.DssEncryptStatus.Encrypted)
                        {
                            // ヘッダ部内のファイルフォーマットは暗号化されているなら 0 になる
                            // ファイル名から暗号化されたフォーマットを取り出す
                            workItem.FileFormat = FileOperationUtilities.GetEncryptedFileFormatFromPath(fileInfo.Name);
                        }
                    }
                }
                else
                {
                    workItem.FileFormat = DssFormat.DssFileFormat.None;
                }
                // Everything from here to the management-file write is guarded; an exception
                // restores the throw flag in the catch, is logged, and the method returns false.
                try
                {
                    if (header != null)
                    {
                        // With a real header block, identity, dates, process and lock state come
                        // from the header. Without one, they are synthesised from the file's own
                        // timestamps and attributes.
                        if (header.HasHeader)
                        {
                            // ヘッダ部からのサムネイル情報の取得
                            DictationStatus status;
                            DictationProcess process;

                            // The outputManageFile flag selects which of the two converters turns
                            // the header's process and status words into enum values.
                            if (outputManageFile)
                            {
                                FileOperationUtilities.ConvertDictationProcessStatus(header.ProcessWord, header.StatusWord, out process, out status);
                            }
                            else
                            {
                                FileOperationUtilities.ConvertDictationProcessStatusWithoutManagefile(header.ProcessWord, header.StatusWord, out process, out status);

                            }
                            workItem.AuthorID = header.AuthorID;
                            workItem.CompletedDate = header.RecEndDateTime;
                            workItem.CreatedDate = header.RecStartDateTime;
                            workItem.DictationProcess = process;
                            workItem.DictationStatus = status;
                            // The item is locked only when the header's attribute flag equals
                            // ReadOnly exactly.
                            workItem.IsLocked = (header.AttributeFlag == DssFormat.DssAttributeFlag.ReadOnly);
                            workItem.LicenseID = header.LicenseID;
                            workItem.ObjectWord = header.ObjectWord;
                            workItem.PriorityLevel = header.PriorityLevel;
                            workItem.TypistID = header.TypistID;
                            workItem.JobNumber = header.JobNumber;

                        }
                        else
                        {
                            // RecTimeLength is passed as the milliseconds argument of the TimeSpan
                            // constructor. For example, 90500 gives 1 minute 30.5 seconds, so
                            // CompletedDate becomes LastWriteTime plus 00:01:30.5.
                            TimeSpan recsupan = new TimeSpan(0, 0, 0, 0, header.RecTimeLength);
                            workItem.CreatedDate = fileInfo.LastWriteTime;
                            workItem.CompletedDate = workItem.CreatedDate + recsupan;
                            workItem.DictationProcess = DictationProcess.Unknown;
                            workItem.DictationStatus = DictationStatus.New;
                            workItem.IsLocked = fileInfo.IsReadOnly;
                            // Without a header block, the priority level falls back to 7.
                            workItem.PriorityLevel = 7;
                        }
                        // The recording length and encryption flag are taken from the header
                        // whether or not it has a header block.
                        workItem.RecordingTime = header.RecTimeLength;
                        workItem.IsEncrypted = (header.EncryptionStatus == DssFormat.DssEncryptStatus.Encrypted);

                        // 属性情報の設定
                        try
                        {
                            // Pushes the derived lock state onto the file's read-only attribute.
                            // With a header block, this makes the file match the header's flag; a
                            // failure here is only logged and does not stop the build.
                            fileInfo.IsReadOnly = workItem.IsLocked;
                        }
                        catch (Exception ex)
                        {
                            Logging.Error(CLASSNAME, "MakeNewDictationPropertyWithoutIndex", "", ex);
                        }


                        workItem.Notes = header.Notes;
                        workItem.PlaybackPosition = header.PlaybackPosition;
                        workItem.PriorityStatus = header.PriorityStatus;
                        workItem.QualityDetail = header.QualityDetail;
                        // Copies the header's option items into the work item.
                        FileOperationUtilities.GetOptionItemData(header.OptionItems, workItem);
                        workItem.WorkTypeID = header.WorkTypeID;
                    }

                    // Fields that the header never carries are set the same way on both paths: the
                    // author is the current machine and user, unused dates are DateTime.MinValue,
                    // and collections are created empty.
                    workItem.Author = new UserInfo(Environment.MachineName, Environment.UserName);
                    workItem.BackupDate = DateTime.MinValue;
                    workItem.DeletedDate = DateTime.MinValue;
                    // DownloadDate uses the file's creation time, while LastMovedDate is the
                    // moment of this call.
                    workItem.DownloadDate = fileInfo.CreationTime;
                    workItem.LastMovedDate = DateTime.Now;
                    workItem.EditHistory = null;
                    workItem.FileName = fileInfo.Name;
                    workItem.FileSize = fileInfo.Length;
                    // Takes everything before the last directory separator. For example,
                    // C:\Dict\a.dss gives C:\Dict.
                    workItem.FolderPath = fileInfo.FullName.Substring(0, fileInfo.FullName.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
                    // A fresh GUID is made on every call, so building twice for the same file
                    // gives two different identities.
                    workItem.GUID = Guid.NewGuid();
                    workItem.IndexMark = new List<int>();
                    workItem.InstructionCommentName = "";
                    workItem.LastSentInfo = null;
                    workItem.LinkFilePath = "";
                    workItem.VRWorkDoc = "";
                    workItem.OriginalLocation = "";
                    workItem.ReceiveInfo = null;
                    workItem.TranscriptionCompletedDate = DateTime.MinValue;
                    workItem.Transcriptionist = null;
                    workItem.TranscriptionStartedDate = DateTime.MinValue;
                    workItem.VerbalComment = new List<DSS.DssFormat.DssVerbalComment>();
                    // Computed from the process value as it stands now, before the -1 reset below.
                    workItem.VoiceRecognition = (workItem.DictationProcess == DictationProcess.VoiceRecognition);

                    // A process or status whose integer value is -1 is reset to Unknown and New.
                    // For example, process -1 with status 3 ends as Unknown and New, and both
                    // values are replaced, not just the one that was -1.
                    if ((int)workItem.DictationProcess == -1 || (int)workItem.DictationStatus == -1)
                    {
                        workItem.DictationProcess = DictationProcess.Unknown;
                        workItem.DictationStatus = DictationStatus.New;
                    }
                    // リンクファイルは未作成
                    if (DSS.FolderLib.Folder.IsNetworkFolder(workItem.FolderPath))
                    {
                        // Only network folders change Location; for other folders it keeps
                        // whatever value the constructor gave it.
                        workItem.Location = LocationStatus.Server;
                    }

                    // Success is recorded before the flag is restored and before the management
                    // file is written.
                    ret = true;

                    // The flag is restored before the management file is written, so the write
                    // runs with the caller's original setting.
                    DSS.DssFormat.DssHeaderControl.EnableThrowException = oldset;
                    // メタファイルの作成
                    if (outputManageFile)
                    {
                        // The management file is locked for the whole write; if SaveAll throws,
                        // the lock is still released and the exception is only logged, while ret
                        // is already true.
                        DictationXMLLib.DictationXML mXml = new DSS.DictationXMLLib.DictationXML(fileInfo.FullName, workItem.ObjectKind);

                        mXml.SaveAllLocked(workItem);
                    }
                }
                catch (Exception ex)
                {
                    // This is the second restore path, so the flag is put back whichever way the
                    // try block ends.
                    DSS.DssFormat.DssHeaderControl.EnableThrowException = oldset;
                    Logging.Error(CLASSNAME, "MakeNewDictationPropertyWithoutIndex", "", ex);
                }
            }
            return ret;
        }


        /// <summary>
        /// Device-path counterpart of the builder above: the file is a path string reached through
        /// the ClientDeviceFile wrapper, its metadata is read up front, and no management file is
        /// written.
        /// </summary>
        internal static bool MakeNewDictationPropertyWithoutIndex_DeviceVpn(string file, out DSS.DictationLib.WorkItemProperties workItem,
            bool isHeaderError)
        {
            workItem = null;

            if (string.IsNullOrEmpty(file))
            {
                Logging.Error(CLASSNAME, "MakeNewDictationPropertyWithoutIndex_DeviceVpn", ResultCode.FileOperationParamterError.ToString());
                return false;
            }
            // Existence is checked through the device wrapper, not System.IO.
            if (!DSS.CFAWrapperLib.ClientDeviceFile.Exists(file))
            {
                Logging.Error(CLASSNAME, "MakeNewDictationPropertyWithoutIndex_DeviceVpn", Logging.ResArgs(ResultCode.FileOperationFileNotFoundOnHDD, file));
                return false;
            }

            // These hold the file metadata read once below; the population code uses these copies
            // instead of querying the device again.
            DateTime lastWrite = default(DateTime);
            DateTime creation = default(DateTime);
            System.IO.FileAttributes attr = System.IO.FileAttributes.Normal;
            long length = 0;

            // All four metadata reads share one try, so a failure of any of them aborts with false
            // before the header is opened, and workItem stays null.
            try
            {
                lastWrite = CFAWrapperLib.ClientDeviceFile.GetLastWriteTime(file);
                creation = CFAWrapperLib.ClientDeviceFile.GetCreationTime(file);
                attr = CFAWrapperLib.ClientDeviceFile.GetAttributes(file);
                length = CFAWrapperLib.ClientDeviceFile.Length(file);
            }
            catch (Exception)
            {
                Logging.Error(CLASSNAME, "MakeNewDictationPropertyWithoutIndex_DeviceVpn", string.Format("ファイル属性の取得に失敗({0}", file));
                return false;
            }

            bool ret = false;

            // The header library's static throw flag is saved and switched off here as in the
            // PC-path builder, and it is restored on the rejection return, on the success path and
            // in the catch.
            bool oldset = DSS.DssFormat.DssHeaderControl.EnableThrowException;
            DSS.DssFormat.DssHeaderControl.EnableThrowException = false;
            // Unlike the PC-path builder, true is passed as the second argument.
            using (DSS.DssFormat.DssHeaderControl header = DSS.DssFormat.DssHeaderControl.GetHeaderControl(file, true))
            {
                if (isHeaderError)
                {
                    if (header == null || header.FileFormat == DssFormat.DssFileFormat.None)
                    {
                        DSS.DssFormat.DssHeaderControl.EnableThrowException = oldset;
                        return false;
                    }
                }

                workItem = new DSS.DictationLib.WorkItemProperties(WorkItemKind.Dictation);
                workItem.OptionItemData = new Queue<DSS.DssFormat.DssOptionItem>(10);


                if (header != null)
                {
                    workItem.FileFormat = header.FileFormat;
                    if (workItem.FileFormat == DssFormat.DssFileFormat.None)
                    {
                        if (header.EncryptionStatus == DssFormat.DssEncryptStatus.Encrypted)
                        {
                            // ヘッダ部内のファイルフォーマットは暗号化されているなら 0 になる
                            // ファイル名から暗号化されたフォーマットを取り出す
                            workItem.FileFormat = FileOperationUtilities.GetEncryptedFileFormatFromPath(file);
                        }
                    }
                }
                else
                {
                    workItem.FileFormat = DssFormat.DssFileFormat.None;
                }
                try
                {
                    if (header != null)
                    {
                        if (header.HasHeader)
                        {
                            // ヘッダ部からのサムネイル情報の取得
                            DictationStatus status;
                            DictationProcess process;

                            // This variant always uses the converter for the case without a
                            // management file, since it has no outputManageFile parameter.
                            FileOperationUtilities.ConvertDictationProcessStatusWithoutManagefile(header.ProcessWord, header.StatusWord, out process, out status);

                            workItem.AuthorID = header.AuthorID;
                            workItem.CompletedDate = header.RecEndDateTime;
                            workItem.CreatedDate = header.RecStartDateTime;
                            workItem.DictationProcess = process;
                            workItem.DictationStatus = status;
                            workItem.IsLocked = (header.AttributeFlag == DssFormat.DssAttributeFlag.ReadOnly);
                            workItem.LicenseID = header.LicenseID;
                            workItem.ObjectWord = header.ObjectWord;
                            workItem.PriorityLevel = header.PriorityLevel;
                            workItem.TypistID = header.TypistID;
                            workItem.JobNumber = header.JobNumber;

                        }
                        else
                        {
                            // As in the PC path, RecTimeLength is read as milliseconds and added
                            // to the captured last-write time.
                            TimeSpan recsupan = new TimeSpan(0, 0, 0, 0, header.RecTimeLength);
                            workItem.CreatedDate = lastWrite;
                            workItem.CompletedDate = workItem.CreatedDate + recsupan;
                            workItem.DictationProcess = DictationProcess.Unknown;
                            workItem.DictationStatus = DictationStatus.New;
                            // Only the read-only flag is tested, so other attribute flags do not
                            // affect the lock state.
                            workItem.IsLocked = ((attr & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly);
                            workItem.PriorityLevel = 7;
                        }
                        workItem.RecordingTime = header.RecTimeLength;
                        workItem.IsEncrypted = (header.EncryptionStatus == DssFormat.DssEncryptStatus.Encrypted);

                        // 属性情報の設定
                        try
                        {
                            // The target attribute is either ReadOnly alone or Normal. For
                            // example, a file with ReadOnly and Archive that is locked gets
                            // ReadOnly only, which clears Archive.
                            System.IO.FileAttributes newAttr = System.IO.FileAttributes.Normal;
                            if (workItem.IsLocked)
                            {
                                newAttr = System.IO.FileAttributes.ReadOnly;
                            }
                            // The attribute is written only when the target differs from what was
                            // read. For example, an unlocked file whose attributes are already
                            // Normal needs no device call.
                            if (attr != newAttr)
                            {
                                DSS.CFAWrapperLib.ClientDeviceFile.SetAttributes(file, newAttr);
                            }
                        }
                        catch (Exception)
                        {
                            Logging.Error(CLASSNAME, "MakeNewDictationPropertyWithoutIndex_DeviceVpn", string.Format("ファイル属性の設定に失敗({0})", file));
                        }


                        workItem.Notes = header.Notes;
                        workItem.PlaybackPosition = header.PlaybackPosition;
                        workItem.PriorityStatus = header.PriorityStatus;
                        workItem.QualityDetail = header.QualityDetail;
                        FileOperationUtilities.GetOptionItemData(header.OptionItems, workItem);
                        workItem.WorkTypeID = header.WorkTypeID;
                    }

                    workItem.Author = new UserInfo(Environment.MachineName, Environment.UserName);
                    workItem.BackupDate = DateTime.MinValue;
                    workItem.DeletedDate = DateTime.MinValue;
                    // Uses the creation time captured before the header was opened.
                    workItem.DownloadDate = creation;
                    workItem.LastMovedDate = DateTime.Now;
                    workItem.EditHistory = null;
                    workItem.FileName = System.IO.Path.GetFileName(file);
                    // The size is the length read earlier, not a fresh query.
                    workItem.FileSize = length;
                    // Path.GetFileName and Path.GetDirectoryName split the device path. For
                    // example, \Dev\Folder\a.dss gives a.dss and \Dev\Folder.
                    workItem.FolderPath = System.IO.Path.GetDirectoryName(file);
                    workItem.GUID = Guid.NewGuid();
                    workItem.IndexMark = new List<int>();
                    workItem.InstructionCommentName = "";
                    workItem.LastSentInfo = null;
                    workItem.LinkFilePath = "";
                    workItem.VRWorkDoc = "";
                    workItem.OriginalLocation = "";
                    workItem.ReceiveInfo = null;
                    workItem.TranscriptionCompletedDate = DateTime.MinValue;
                    workItem.Transcriptionist = null;
                    workItem.TranscriptionStartedDate = DateTime.MinValue;
                    workItem.VerbalComment = new List<DSS.DssFormat.DssVerbalComment>();
                    workItem.VoiceRecognition = (workItem.DictationProcess == DictationProcess.VoiceRecognition);

                    if ((int)workItem.DictationProcess == -1 || (int)workItem.DictationStatus == -1)
                    {
                        workItem.DictationProcess = DictationProcess.Unknown;
                        workItem.DictationStatus = DictationStatus.New;
                    }
                    // リンクファイルは未作成
                    if (DSS.FolderLib.Folder.IsNetworkFolder(workItem.FolderPath))
                    {
                        workItem.Location = LocationStatus.Server;
                    }

                    ret = true;

                    // Restores the caller's flag on the success path; unlike the PC builder,
                    // nothing is written after this point.
                    DSS.DssFormat.DssHeaderControl.EnableThrowException = oldset;

                }
                catch (Exception ex)
                {
                    // The failure path restores the flag too, then logs the exception, and the
                    // method returns false.
                    DSS.DssFormat.DssHeaderControl.EnableThrowException = oldset;
                    Logging.Error(CLASSNAME, "MakeNewDictationPropertyWithoutIndex_DeviceVpn", "", ex);
                }
            }
            return ret;
        }

        #endregion 新規ディレクトリレッドのプロパティ作成

        #region 新規ドキュメントレッドのプロパティ作成

        /// <summary>
        /// 新規ドキュメントレッドのプロパティ作成
        /// </summary>
        /// <param name="fileInfo">ファイル情報</param>
        /// <param name="workItem">作成された情報</param>
        /// <param name="outputManageFile">manage書き込み有無</param>
        /// <returns></returns>
        internal static bool MakeNewDocumentProperty(System.IO.FileInfo fileInfo, out DSS.DictationLib.WorkItemProperties workItem
            , bool outputManageFile)
        {
            // Builds a document item with fixed defaults; the header is consulted only for
            // encryption, and the throw flag is not touched here.
            workItem = null;
            if (fileInfo == null)
            {
                Logging.Error(CLASSNAME, "MakeNewDocumentProperty", ResultCode.FileOperationParamterError.ToString());
                return false;
            }
            if (!fileInfo.Exists)
            {
                Logging.Error(CLASSNAME, "MakeNewDocumentProperty", Logging.ResArgs(ResultCode.FileOperationFileNotFoundOnHDD, fileInfo.FullName));
                return false;
            }

            // The document defaults differ from the dictation builders: the GUID is Guid.Empty
            // instead of a new one, IndexMark and OptionItemData are null, and the process is
            // BackupCompleted.
            workItem = new DSS.DictationLib.WorkItemProperties(WorkItemKind.Document);
            workItem.Author = new UserInfo(Environment.MachineName, Environment.UserName);
            workItem.AuthorID = "";
            workItem.BackupDate = DateTime.MinValue;
            workItem.CompletedDate = DateTime.MinValue;
            workItem.CreatedDate = DateTime.MinValue;
            workItem.DeletedDate = DateTime.MinValue;
            workItem.DictationProcess = DictationProcess.BackupCompleted;
            workItem.DictationStatus = DictationStatus.New;
            workItem.DownloadDate = DateTime.MinValue;
            workItem.LastMovedDate = DateTime.Now;
            workItem.EditHistory = null;
            workItem.FileFormat = DssFormat.DssFileFormat.None;
            workItem.FileName = fileInfo.Name;
            workItem.FileSize = fileInfo.Length;
            // The folder is derived in two steps, from the full name down to the part before the
            // last separator.
            workItem.FolderPath = fileInfo.FullName;
            workItem.FolderPath = workItem.FolderPath.Substring(0, workItem.FolderPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
            workItem.GUID = Guid.Empty;
            workItem.IndexMark = null;
            workItem.InstructionCommentName = "";
            workItem.IsEncrypted = false;
            workItem.IsLocked = false;
            workItem.LastSentInfo = null;
            workItem.LicenseID = DssFormat.DssLicenseID.Unknown;
            workItem.LinkFilePath = "";
            workItem.VRWorkDoc = "";
            workItem.Notes = "";
            workItem.ObjectWord = DssFormat.DssObjectWord.A;
            workItem.OptionItemData = null;
            workItem.OriginalLocation = "";
            workItem.PlaybackPosition = 0;
            workItem.PriorityLevel = 7;
            workItem.PriorityStatus = DssFormat.DssPriorityStatus.Normal;
            workItem.ReceiveInfo = null;
            workItem.RecordingTime = 0;
            workItem.TranscriptionCompletedDate = DateTime.MinValue;
            workItem.Transcriptionist = new UserInfo("", "");
            workItem.TranscriptionStartedDate = DateTime.MinValue;
            workItem.TypistID = "";
            workItem.VoiceRecognition = false;
            workItem.WorkTypeID = "";


            try
            {
                // Header problems are caught and logged, and the item is still returned with
                // IsEncrypted left false.
                using (DSS.DssFormat.DssHeaderControl header = DSS.DssFormat.DssHeaderControl.GetHeaderControl(fileInfo.FullName, false))
                {
                    if (header != null)
                    {
                        if (header.EncryptionStatus == DssFormat.DssEncryptStatus.Encrypted)
                        {
                            workItem.IsEncrypted = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logging.Error(CLASSNAME, "MakeNewDocumentProperty", "header.EncryptionStatus", e);
            }

            // メタファイルの作成
            if (outputManageFile)
            {
                DSS.DictationXMLLib.DictationXML mXml = new DSS.DictationXMLLib.DictationXML(fileInfo.FullName, workItem.ObjectKind);
                mXml.SaveAllLocked(workItem);
            }
            // After the existence checks pass, true is returned whether or not the header could be
            // read.
            return true;
        }
        #endregion 新規ドキュメントレッドのプロパティ作成

        #region メタファイルからプロパティを作成

        /// <summary>
        /// 管理ファイルから新規ディクテーションのプロパティ作成
        /// </summary>
        /// <param name="fileInfo">ファイル情報</param>
        /// <param name="readHeader">ヘッダ情報を反映するか</param>
        /// <param name="readFolderXml">フォルダ情報を反映するか</param>
        /// <param name="workItem">作成された情報</param>
        /// <returns>作成可能</returns>
        internal static bool MakeNewDictationPropertyFromManageInfo(System.IO.FileInfo fileInfo, bool readHeader,
            bool readFolderXml, out DSS.DictationLib.WorkItemProperties workItem)
        {
            // Rebuilds a dictation item from its management file, corrects stored values that
            // disagree with the real file, and optionally merges header and voice-folder data
            // afterwards.
            workItem = null;
            if (fileInfo == null)
            {
                Logging.Error(CLASSNAME, "MakeNewDictationPropertyFromManageInfo", ResultCode.FileOperationParamterError.ToString());
                return false;
            }
            if (!fileInfo.Exists)
            {
                Logging.Error(CLASSNAME, "MakeNewDictationPropertyFromManageInfo", Logging.ResArgs(ResultCode.FileOperationFileNotFoundOnHDD, fileInfo.FullName));
                return false;
            }
            // Without a management file nothing is loaded, workItem stays null, and the method
            // returns false.
            if (System.IO.File.Exists(DictationXML.GetManagementFileName(fileInfo.FullName)))
            {
                // The management file is locked before loading and unlocked in the finally, so the
                // load, the corrections and any save happen under one lock.
                DictationXML mXml = new DictationXML(fileInfo.FullName);
                mXml.Lock();
                try
                {
                // A failed load, or a file whose stored kind is not Dictation, discards the loaded
                // item.
                if (mXml.LoadFromManageFile(out workItem)
                    && workItem.ObjectKind == WorkItemKind.Dictation)
                {
                    // Set only by corrections that are mirrored into mXml; a changed FolderPath or
                    // Location alone does not cause a save.
                    bool saveManageFile = false;

                    if (workItem.FolderPath != fileInfo.DirectoryName)
                    {
                        // パスがmgrに保存されているパスとファイル実体の存在しているパスが
                        // 違っている場合は、実体の存在しているパスを優先する
                        workItem.FolderPath = fileInfo.DirectoryName;
                    }
                    // ファイルの場所によってLocationの情報を更新しておく。
                    if (DSS.FolderLib.Folder.IsNetworkFolder(workItem.FolderPath))
                    {
                        workItem.Location = LocationStatus.Server;
                    }

                    if (workItem.FileName != fileInfo.Name)
                    {
                        // ファイル実体が違っているのはありえないので、名前は上書きしておく
                        workItem.FileName = fileInfo.Name;
                        // Each correction that must persist is also set on mXml, so the Save below
                        // writes it.
                        mXml.FileName = workItem.FileName;
                        saveManageFile = true;
                    }

                    // A missing last-moved date is stamped with the current time and saved.
                    if (workItem.LastMovedDate == DateTime.MinValue)
                    {
                        workItem.LastMovedDate = DateTime.Now;
                        mXml.LastMovedDate = workItem.LastMovedDate;
                        saveManageFile = true;
                    }

                    if (workItem.FileFormat == DssFormat.DssFileFormat.Stereo_32
                        || workItem.FileFormat == DssFormat.DssFileFormat.Mono_32)
                    {
                        // Norの32kHzは、以下の状態を経ている可能性がある
                        // つまり、30kHzであった場合、Norに変換した時は32kHzに変換されているはず
                        // 
                        // HQ（44.1kHz）→Std(30kHz)への変換を経たファイルはmanageには
                        // 44.1kHzと書かれていて、ヘッダは30kHzと書かれている
                        // Std（30kHz）→Mono(16kHz)への変換を経たファイルはmanageには
                        // 30kHzと書かれていて、ヘッダは30kHzと書かれている
                        // （Monoでは32.0kHzを出力することが出来ない）
                        // 挙げ句の果てに手編集でファイルをおいた場合
                        //  ヘッダ＝32kHz, Mgr＝30kHzかもしれない・・・
                        //
                        // つまり、ヘッダがNorの状態で、Mgrの情報が欠損しているので
                        // 強制修正してやる必要がある。
                        if (workItem.QualityDetail.Quality == DSS.DssFormat.DssQuality.High
                            || workItem.QualityDetail.Quality == DSS.DssFormat.DssQuality.Standard)
                        {
                            // For Stereo_32 or Mono_32 files with High or Standard quality, any
                            // sample rate other than 12000 is forced to 12000. For example, a
                            // stored 30000 becomes 12000 and triggers a save.
                            if (workItem.QualityDetail.SamplesPerSec != 12000)
                            {
                                // The detail is copied to a local, changed, assigned back to the
                                // item, and then handed to mXml.
                                DSS.DssFormat.DssQualityDetail details = workItem.QualityDetail;
                                details.SamplesPerSec = 12000;
                                workItem.QualityDetail = details;
                                mXml.QualityDetail = workItem.QualityDetail;
                                saveManageFile = true;
                            }
                        }
                    }

                    // Only an encrypted item whose stored format is None gets the format recovered
                    // from its file name, and it is saved only if the recovered value differs.
                    if (workItem.FileFormat == DssFormat.DssFileFormat.None && workItem.IsEncrypted)
                    {
                        // ヘッダ部内のファイルフォーマットは暗号化されているなら 0 になる
                        // ファイル名から暗号化されたフォーマットを取り出す
                        DSS.DssFormat.DssFileFormat format = FileOperationUtilities.GetEncryptedFileFormatFromPath(workItem.FileName);
                        if (workItem.FileFormat != format)
                        {
                            workItem.FileFormat = format;
                            mXml.FileFormat = workItem.FileFormat;
                            saveManageFile = true;
                        }
                    }

                    if (saveManageFile)
                    {
                        // Validation runs before the save, while the lock is still held.
                        mXml.ValidateDictationXML("MakeNewDictationPropertyFromManageInfo");
                        mXml.Save(workItem);
                    }
                }
                else
                {
                    workItem = null;
                }
                }
                finally
                {
                    mXml.Unlock();
                }

                // The header and voice-folder merges run after the lock is released, and their
                // results are not saved to the management file here.
                if (readHeader)
                {
                    MargeDssHeaderToDictation(workItem, true);
                }
                if (readFolderXml)
                {
                    MargeVoiceFolderToDictation(workItem, true);
                }

                if (workItem != null)
                {
                    //属性取得失敗の可能性
                    try
                    {
                        // The size is refreshed from the real file; if that throws, the stored
                        // size is kept.
                        workItem.FileSize = fileInfo.Length;
                    }
                    catch (Exception)
                    {
                    }

                    // Location is re-evaluated after the merges, so a network folder always ends
                    // as Server.
                    if (DSS.FolderLib.Folder.IsNetworkFolder(workItem.FolderPath))
                    {
                        workItem.Location = LocationStatus.Server;
                    }
                }
            }
            // The result is true only when an item of the right kind survived loading.
            if (workItem == null)
            {
                return false;
            }
            return true;
        }

        #region workitem===========================================================================

        /// <summary>
        /// 管理ファイルから新規ドキュメントレッドのプロパティ作成
        /// </summary>
        /// <param name="fileInfo">ファイル情報</param>
        /// <param name="workItem">作成された情報</param>
        /// <returns>作成可能</returns>
        internal static bool MakeNewDocumentPropertyFromManageInfo(System.IO.FileInfo fileInfo, out DSS.DictationLib.WorkItemProperties workItem)
        {
            // Document counterpart of the builder above: it has the same path, name and date
            // corrections, but no quality or format corrections and no header or folder merges.
            workItem = null;
            if (fileInfo == null)
            {
                Logging.Error(CLASSNAME, "MakeNewDocumentPropertyFromManageInfo", ResultCode.FileOperationParamterError.ToString());
                return false;
            }
            if (!fileInfo.Exists)
            {
                Logging.Error(CLASSNAME, "MakeNewDocumentPropertyFromManageInfo", Logging.ResArgs(ResultCode.FileOperationFileNotFoundOnHDD, fileInfo.FullName));
                return false;
            }
            // As with dictations, a missing management file leaves workItem null and the method
            // returns false.
            if (System.IO.File.Exists(DictationXML.GetManagementFileName(fileInfo.FullName)))
            {
                DictationXML mXml = new DictationXML(fileInfo.FullName);
                mXml.Lock();
                try
                {
                // A stored kind other than Document discards the loaded item.
                if (mXml.LoadFromManageFile(out workItem)
                    && workItem.ObjectKind == WorkItemKind.Document)
                {
                    bool saveManageFile = false;

                    if (workItem.FolderPath != fileInfo.DirectoryName)
                    {
                        // パスがmgrに保存されているパスとファイル実体の存在しているパスが
                        // 違っている場合は、実体の存在しているパスを優先する
                        workItem.FolderPath = fileInfo.DirectoryName;
                    }
                    // ファイルの場所によってLocationの情報を更新しておく。
                    if (DSS.FolderLib.Folder.IsNetworkFolder(workItem.FolderPath))
                    {
                        workItem.Location = LocationStatus.Server;
                    }

                    if (workItem.FileName != fileInfo.Name)
                    {
                        // ファイル実体が違っているのはありえないので、名前は上書きしておく
                        workItem.FileName = fileInfo.Name;
                        mXml.FileName = workItem.FileName;
                        saveManageFile = true;
                    }

                    if (workItem.LastMovedDate == DateTime.MinValue)
                    {
                        workItem.LastMovedDate = DateTime.Now;
                        mXml.LastMovedDate = workItem.LastMovedDate;
                        saveManageFile = true;
                    }

                    // The file is saved only when the name or last-moved date was corrected.
                    if (saveManageFile)
                    {
                        mXml.ValidateDictationXML("MakeNewDocumentPropertyFromManageInfo");
                        mXml.Save(workItem);
                    }
                }
                else
                {
                    workItem = null;
                }
                }
                finally
                {
                    mXml.Unlock();
                }

                if (workItem != null)
                {
                    //属性取得失敗の可能性
                    try
                    {
                        // If reading the length fails, the stored size stays.
                        workItem.FileSize = fileInfo.Length;
                    }
                    catch (Exception)
                    {
                    }

                    if (DSS.FolderLib.Folder.IsNetworkFolder(workItem.FolderPath))
                    {
                        workItem.Location = LocationStatus.Server;
                    }
                }
            }
            if (workItem == null)
            {
                return false;
            }
            return true;
        }

        #region 内部転用

        /// <summary>
        /// Builds a document item for a file linked to a dictation. The defaults are created
        /// without writing, the dictation data is overlaid, and then the management file is written
        /// once so that it holds the overlaid values.
        /// </summary>
        private static bool MakeNewDocumentPropertyFromDictation(System.IO.FileInfo fileInfo, DSS.DictationLib.WorkItemProperties linkDictationItem,
            string transcriptionist, DateTime startedDate, out DSS.DictationLib.WorkItemProperties workItem
            , bool outputManageFile)
        {
            // Passing false keeps this call from writing a management file that would lack the
            // overlay.
            MakeNewDocumentProperty(fileInfo, out workItem, false);

            OverwriteDocumentFromDictation(workItem, linkDictationItem, transcriptionist, startedDate, false);

            // メタファイルの作成
            if (outputManageFile)
            {
                DictationXML mXml = new DictationXML(fileInfo.FullName, workItem.ObjectKind);
                mXml.SaveAllLocked(workItem);
            }

            return true;
        }
        #endregion 内部転用

        #endregion workitem========================================================================

        #endregion メタファイルからプロパティを作成

        #region 最新情報の取得

        /// <summary>
        /// 最新のディクテーション情報を取得
        /// </summary>
        /// <param name="dictation">対象のディクテーション（最新情報で置き換えられる）</param>
        /// <returns>結果</returns>
        internal ResultCode GetLatestDictation(ref DSS.DictationLib.DictationReference dictation)
        {
            // Uses the full rebuild path by passing false for manageOnly.
            return GetLatestDictation(ref dictation, false);
        }

        /// <summary>
        /// 最新のディクテーション情報を取得
        /// </summary>
        /// <param name="dictation">対象のディクテーション（最新情報で置き換えられる）</param>
        /// <param name="manageOnly">管理ファイルのみから取得するか</param>
        /// <returns>結果</returns>
        internal ResultCode GetLatestDictation(ref DSS.DictationLib.DictationReference dictation, bool manageOnly)
        {
            if (dictation == null)
            {
                return ResultCode.FileOperationParamterError;
            }
            // The reference is handed on as a WorkItemProperties so that the shared work-item
            // refresh can be used.
            DSS.DictationLib.WorkItemProperties workItem = dictation;
            ResultCode result = GetLatestWorkitem(ref workItem, manageOnly);
            if (result == ResultCode.Success)
            {
                // On success the caller's reference is replaced by a new one wrapping the latest
                // item; on any failure it is left unchanged.
                dictation = new DSS.DictationLib.DictationReference(workItem);
            }
            return result;
        }

        /// <summary>
        /// キャッシュと管理ファイルを比較し、最新のワークアイテムを取得
        /// </summary>
        /// <param name="workitem">対象のワークアイテム（最新情報で置き換えられる）</param>
        /// <param name="manageOnly">管理ファイルのみから取得するか</param>
        /// <returns>結果</returns>
        internal ResultCode GetLatestWorkitem(ref DSS.DictationLib.WorkItemProperties workitem, bool manageOnly)
        {
            // The whole comparison runs under PCFolderRootSync, and the cache update also takes
            // the folder's workItemSync, always in that order.
            if (workitem == null)
            {
                return ResultCode.FileOperationParamterError;
            }

            lock (PCFolderRootSync)
            {
                // The folder is found from the item's folder path; an unknown folder ends the call
                // with FolderNotFound.
                DSS.FolderLib.Folder folder = GetFolder(workitem.FolderPath);
                if (folder == null)
                {
                    return ResultCode.FileOperationFolderNotFound;
                }
                string manageFile = DictationXML.GetManagementFileName(workitem.FilePath);
                DSS.DictationLib.WorkItemProperties cachedItem = null;
                DSS.DictationLib.WorkItemProperties managedItem = null;

                // The cached copy must exist; if it does not, the result is FileNotFoundOnHDD even
                // when a management file is present.
                cachedItem = GetWorkItemPropertiesFromCache(folder, workitem.FilePath);
                if (cachedItem == null)
                {
                    return ResultCode.FileOperationFileNotFoundOnHDD;
                }

                // Device folders and items without a management file skip the rebuild, so
                // managedItem stays null and the cached item is returned.
                if (!IsDeviceFolder(manageFile) && System.IO.File.Exists(manageFile))
                {
                    // Only a Dictation folder that passes IsR4CompatibleFolder, with manageOnly
                    // false, gets the rebuild that merges the header and folder data; every other
                    // case reads the management file alone.
                    if (!manageOnly && folder.TargetType == FoldersTargetFile.Dictation && IsR4CompatibleFolder(folder))
                    {
                        MakeNewDictationPropertyFromManageInfo(new System.IO.FileInfo(workitem.FilePath), true, true, out managedItem);
                    }
                    else
                    {
                        MakeNewWorkItemPropertyFromManageInfo(workitem.FilePath, folder.TargetType, out managedItem);
                    }
                }

                // When CompairItemsToManagedItem returns true, the rebuilt item replaces the cache
                // entry and is returned. Otherwise the cached item is returned unchanged.
                if (managedItem != null && DSS.DictationLib.WorkItemProperties.CompairItemsToManagedItem(cachedItem, managedItem))
                {
                    // 管理ファイルの内容でキャッシュを更新する
                    lock (folder.workItemSync)
                    {
                        folder.ChangeItem(managedItem, DSS.FolderLib.Folder.EventType.Innner);
                    }
                    workitem = managedItem;
                }
                else
                {
                    workitem = cachedItem;
                }
            }
            // Success is reported whether the result came from the cache or from the management
            // file.
            return ResultCode.Success;
        }

        #endregion 最新情報の取得

        #region 暗号化状態の確認

        /// <summary>
        /// ファイル実体の暗号化状態を確認し、変化していれば管理ファイルを更新する
        /// </summary>
        /// <param name="workItem">対象のワークアイテム</param>
        /// <returns>結果</returns>
        internal ResultCode CheckEncryptStatus(DSS.DictationLib.WorkItemProperties workItem)
        {
            // Re-reads the file's encryption state and, when it differs from the item, writes the
            // new state into the management file.
            if (workItem == null)
            {
                Logging.Error(CLASSNAME, "CheckEncryptStatus", ResultCode.FileOperationParamterError.ToString());
                return ResultCode.FileOperationParamterError;
            }

            ResultCode result = ResultCode.FileOperationUnknownError;
            try
            {
                // The item is updated in place before the management file is touched, so the
                // caller's item shows the new state even if the later save fails.
                bool oldEncrypted = workItem.IsEncrypted;
                workItem.IsEncrypted = DSS.DssFormat.DssCryptMulti.IsEncrypted(workItem.FilePath, false);
                // The management file is opened only when the state changed; otherwise the call
                // returns Success with no I/O beyond the check.
                if (workItem.IsEncrypted != oldEncrypted)
                {
                    DictationXML mXml = new DictationXML(workItem.FilePath, workItem.ObjectKind);
                    mXml.Lock();
                    try
                    {
                        // If the management file cannot be loaded, nothing is saved, but the
                        // in-memory item keeps its updated flag.
                        if (mXml.LoadFromManageFile())
                        {
                            mXml.IsEncrypted = workItem.IsEncrypted;
                            mXml.ValidateDictationXML("CheckEncryptStatus");
                            mXml.Save(workItem);
                        }
                    }
                    finally
                    {
                        mXml.Unlock();
                    }
                }
                result = ResultCode.Success;
            }
            catch (Exception ex)
            {
                // Any exception leaves the result as FileOperationUnknownError after logging, even
                // if the item's flag was already changed.
                Logging.Error(CLASSNAME, "CheckEncryptStatus", "header.EncryptionStatus", ex);
            }
            return result;
        }

        #endregion 暗号化状態の確認
    }
}

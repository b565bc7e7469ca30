/*
 * Finds out whether a dictation file already exists at a copy destination, places a sample voice
 * file on first start, keeps management files in step with renames, and routes a dictation's
 * linked document to the document outbox. IsSameFile builds work item properties for the source
 * and for each candidate destination name, and hands each pair to IsSameRecordingInfo.
 * MoveLinkDocumentForRouting works out a sender from the item's receive info and uses
 * GetDocumentReceiver and GetDocumentReceiverEMailInfo to find a matching author rule. It then
 * calls ConfirmDocumentSave before encrypting and moving the document. Option data is read through
 * the option manager cast to IOptionManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;

using DSS.CommonGUILib;
using DSS.DictationLib;
using DSS.DictationXMLLib;
using DSS.DssFormat;
using DSS.FileOperationLib.Log;
using DSS.FolderLib;
using DSS.Mail;
using DSS.PlayerLib;
using DSS.UtilityLib;
using DSS.WorkflowLib;
using OptionManagement;

namespace DSS.FileOperationLib
{
    internal partial class FileOperationProcessor
    {
        #region 公開メソッド

        /// <summary>
        /// Returns true when a file at dstPath, or at one of its sequentially renamed variants,
        /// records the same dictation as srcPath. illegalFile is then set to what
        /// IsSameRecordingInfo reports for that match. Null or empty paths, and a source whose
        /// properties cannot be built, return false. Exceptions are logged rather than rethrown,
        /// and the current value of ret is returned.
        /// </summary>
        internal bool IsSameFile(string srcPath, string dstPath, DSS.FolderLib.FolderReference dstFolderRef, out bool illegalFile)
        {
            // Reset first so every early return leaves the out value false.
            illegalFile = false;	//コピー不完全かつ重複

            if (string.IsNullOrEmpty(srcPath) || string.IsNullOrEmpty(dstPath))
            {
                return false;
            }

            bool ret = false;
            try
            {
                DictationLib.WorkItemProperties srcWorkItem = null;
                // Device folders reached during a VPN session are read with the device-specific
                // reader. Other sources try the management info first and fall back to reading the
                // file without the index.
                if (IsDeviceFolder(srcPath) && RemoteSession.IsVpnMode)
                {
                    MakeNewDictationPropertyWithoutIndex_DeviceVpn(srcPath, out srcWorkItem, false);
                }
                else
                {
                    MakeNewWorkItemPropertyFromManageInfo(srcPath, FoldersTargetFile.Dictation, out srcWorkItem);
                    if (srcWorkItem == null)
                    {
                        MakeNewDictationPropertyWithoutIndex(new FileInfo(srcPath), out srcWorkItem, false, false);
                    }
                }

                // Without source properties there is nothing to compare, so the file is treated as
                // not a duplicate.
                if (srcWorkItem == null)
                {
                    return false;
                }

                // The destination path is split so that sequential names can be rebuilt from its
                // base name and extension.
                string dstDir = Path.GetDirectoryName(dstPath);
                string dstNameTemp = Path.GetFileNameWithoutExtension(dstPath);
                string dstExt = Path.GetExtension(dstPath);

                // With a folder reference, the folder's management XML files are scanned. Without
                // one, candidate paths in the destination directory are probed directly.
                if (dstFolderRef != null)
                {
                    Folder dstFolder = GetFolder(dstFolderRef.IDString);
                    // Device folders, unknown folder IDs and folders without a work item list skip
                    // the search, leaving ret false.
                    if (dstFolder != null && !IsDeviceFolder(dstFolder) && dstFolder.WorkItems != null)
                    {
                        //リネーム音声対応
                        for (int index = 0; index < 9999; index++)
                        {
                            // Index 0 checks the name as given. Later indexes check names made by
                            // FilenameGenerater.CreateSequentialFormatName, up to index 9998, so a
                            // copy that was renamed on a clash can still be found.
                            string dstName = (index == 0) ? dstNameTemp : FilenameGenerater.CreateSequentialFormatName(dstNameTemp, index);
                            int checkFileCount = 0;//フォルダ内同名ファイルのチェック数カウント
                            // The pattern name.*.xml finds the management file of every recording
                            // with this base name, whatever its audio extension.
                            List<string> aryFilePath = new List<string>(Directory.GetFiles(dstFolder.TargetPath, dstName + ".*.xml"));
                            for (int j = 0; j < aryFilePath.Count; j++)
                            {
                                // Dropping the last four characters strips the .xml suffix and
                                // gives the recording path that
                                // MakeNewWorkItemPropertyFromManageInfo takes; for example
                                // Dict01.DS2.xml becomes Dict01.DS2.
                                string file = aryFilePath[j].Remove(aryFilePath[j].Length - 4);

                                bool bIllegal = false;
                                DictationLib.WorkItemProperties wi = null;
                                MakeNewWorkItemPropertyFromManageInfo(file, FoldersTargetFile.Dictation, out wi);
                                if (wi != null)
                                {
                                    ret = IsSameRecordingInfo(srcWorkItem, wi, out bIllegal);
                                    // Only management files that yield properties count as
                                    // existing same-named files for the stop test below.
                                    checkFileCount++;	//存在チェックの増加
                                }

                                // A match ends the scan of this name and passes the partial-copy
                                // flag out.
                                if (ret)
                                {
                                    illegalFile = bIllegal;
                                    break;
                                }
                            }

                            // The search stops at the first match, or at the first name with no
                            // readable management file. Example: if the plain name and index 1
                            // have files but index 2 has none, the loop ends at index 2 and later
                            // variants are never checked.
                            if (ret || checkFileCount == 0)
                            {
                                //ファイル重複
                                //同名ファイル無し
                                break;
                            }
                        }
                    }
                }
                else
                {
                    //リネーム音声対応
                    for (int index = 0; index < 9999; index++)
                    {
                        // This is the same sequence of candidate names as in the folder branch,
                        // but each candidate is a full path in the destination directory.
                        string dstName = (index == 0) ? dstNameTemp : FilenameGenerater.CreateSequentialFormatName(dstNameTemp, index);
                        string DstPath = Path.Combine(dstDir, dstName + dstExt);

                        bool bIllegal = false;
                        DictationLib.WorkItemProperties dstWorkItem = null;
                        // The same reader choice as for the source applies, so device paths during
                        // a VPN session use the device reader.
                        if (IsDeviceFolder(DstPath) && RemoteSession.IsVpnMode)
                        {
                            MakeNewDictationPropertyWithoutIndex_DeviceVpn(DstPath, out dstWorkItem, false);
                        }
                        else
                        {
                            MakeNewWorkItemPropertyFromManageInfo(DstPath, FoldersTargetFile.Dictation, out dstWorkItem);
                            if (dstWorkItem == null)
                            {
                                MakeNewDictationPropertyWithoutIndex(new FileInfo(DstPath), out dstWorkItem, false, false);
                            }
                        }

                        // The first candidate whose properties cannot be built ends the search
                        // with no match.
                        if (dstWorkItem == null)
                        {
                            break;
                        }

                        // A match ends the search; otherwise the next sequential name is tried.
                        ret = IsSameRecordingInfo(srcWorkItem, dstWorkItem, out bIllegal);
                        if (ret)
                        {
                            illegalFile = bIllegal;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, so the caller gets a plain boolean.
                Logging.Error(CLASSNAME, "IsSameFile", string.Empty, ex);
            }

            return ret;
        }

        /// <summary>
        /// Two work items count as the same recording when their creation and completion times
        /// agree to the second and their recording times differ by at most 300. illegalFile is set
        /// only for a match where format, quality and encryption agree and the source is larger
        /// than the destination. Null input returns false, and exceptions are logged.
        /// </summary>
        internal bool IsSameRecordingInfo(DictationLib.WorkItemProperties srcItem, DictationLib.WorkItemProperties dstItem, out bool illegalFile)
        {
            illegalFile = false;	//コピー不完全かつ重複

            if (srcItem == null || dstItem == null)
            {
                return false;
            }

            bool ret = false;

            try
            {
                // Fields are compared one by one from year down to second, so milliseconds are
                // ignored. For example, 10:15:30.100 and 10:15:30.900 match.
                if (srcItem.CreatedDate.Year == dstItem.CreatedDate.Year)
                {
                    if (srcItem.CreatedDate.Month == dstItem.CreatedDate.Month)
                    {
                        if (srcItem.CreatedDate.Day == dstItem.CreatedDate.Day)
                        {
                            if (srcItem.CreatedDate.Hour == dstItem.CreatedDate.Hour)
                            {
                                if (srcItem.CreatedDate.Minute == dstItem.CreatedDate.Minute)
                                {
                                    if (srcItem.CreatedDate.Second == dstItem.CreatedDate.Second)
                                    {
                                        if (srcItem.CompletedDate.Year == dstItem.CompletedDate.Year)
                                        {
                                            if (srcItem.CompletedDate.Month == dstItem.CompletedDate.Month)
                                            {
                                                if (srcItem.CompletedDate.Day == dstItem.CompletedDate.Day)
                                                {
                                                    if (srcItem.CompletedDate.Hour == dstItem.CompletedDate.Hour)
                                                    {
                                                        if (srcItem.CompletedDate.Minute == dstItem.CompletedDate.Minute)
                                                        {
                                                            if (srcItem.CompletedDate.Second == dstItem.CompletedDate.Second)
                                                            {
                                                                // Example: recording times of 1200 and 1450 differ
                                                                // by 250 and match, while 1200 and 1550 differ by
                                                                // 350 and do not.
                                                                if (Math.Abs(srcItem.RecordingTime - dstItem.RecordingTime) <= 300)
                                                                {
                                                                    // From here on the items are a duplicate, whatever
                                                                    // the partial-copy checks below decide.
                                                                    ret = true;
                                                                    // A source larger than a destination with the same
                                                                    // format, quality and encryption means the
                                                                    // destination holds fewer bytes of the same
                                                                    // recording.
                                                                    if (srcItem.FileFormat == dstItem.FileFormat
                                                                        && srcItem.QualityDetail.Quality == dstItem.QualityDetail.Quality
                                                                        && srcItem.IsEncrypted == dstItem.IsEncrypted
                                                                        && srcItem.FileSize > dstItem.FileSize
                                                                        )
                                                                    {
                                                                        // For DS2, IMBKG and IMD, the quality value alone is
                                                                        // enough. Other formats also need channels, sample
                                                                        // rate, bits per sample and bit rate to agree before
                                                                        // the file is flagged.
                                                                        if (srcItem.FileFormat == DssFileFormat.DS2 || srcItem.FileFormat == DssFileFormat.IMBKG || srcItem.FileFormat == DssFileFormat.IMD)
                                                                        {
                                                                            illegalFile = true;	//コピー未完了ファイル
                                                                        }
                                                                        else if (
                                                                        srcItem.QualityDetail.Channels == dstItem.QualityDetail.Channels
                                                                        && srcItem.QualityDetail.SamplesPerSec == dstItem.QualityDetail.SamplesPerSec
                                                                         && srcItem.QualityDetail.BitsPerSample == dstItem.QualityDetail.BitsPerSample
                                                                          && srcItem.QualityDetail.BitsPerSec == dstItem.QualityDetail.BitsPerSec)
                                                                        {
                                                                            illegalFile = true;	//コピー未完了ファイル
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged, and ret is returned as it stood when the exception was
                // thrown.
                Logging.Error(CLASSNAME, "IsSameRecordingInfo", string.Empty, ex);
            }

            return ret;
        }

        /// <summary>
        /// Copies the Welcome.ds2 sample into folder A the first time a dictation or transcription
        /// module starts. A per-module value under the FirstStartUp key in the current user hive
        /// serves as the marker. Other component types, and a missing folder design facade, do
        /// nothing.
        /// </summary>
        internal void SampleVoiceCopy()
        {
            if (folderDesignFacade == null)
            {
                return;
            }

            ComponentType type = AppEnvironment.GetComponentType();
            if (type == ComponentType.DictationModule || type == ComponentType.TranscriptionModule)
            {
                // The module name is the registry value name, so each module records its own first
                // start.
                string module = (type == ComponentType.DictationModule) ? "DictationModule" : "TranscriptionModule";

                // キーの値は状態を判断する以外では使用しない為
                // 値の有効性の検証は行わない。
                int firstVal = 0;
                RegistryKey key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Minoza\DSSPlayerPro\FirstStartUp");
                if (key != null)
                {
                    // A missing value reads as 0, which means the sample has not been placed yet
                    // for this module.
                    firstVal = (int)key.GetValue(module, 0);
                    key.Close();
                }

                if (firstVal == 0)
                {
                    // The sample is looked up in the SampleVoice folder under the shared special
                    // folder.
                    string share = AppEnvironment.GetFolderPath(SpecialFolderEx.MinozaShared);
                    string sample = Path2.Combine(share, @"SampleVoice\Welcome.ds2");
                    DSS.UtilityLib.FolderAccessChecker check = FolderAccessChecker.GetInstance();
                    FolderReference fileReference;
                    // Folder A's reference supplies the target. A missing reference or empty path
                    // skips everything, including the marker, so the next start tries again.
                    CreateFolderReference(out fileReference, ConvertFolderTypes(FolderType.FolderA));

                    if (fileReference != null && fileReference.TargetPath != null && !string.IsNullOrEmpty(fileReference.TargetPath.PathIs))
                    {
                        string targetFolder = fileReference.TargetPath.PathIs;
                        // An offline target folder is skipped without setting the marker, so the
                        // copy is retried on a later start.
                        if (check.IsOnline(targetFolder))
                        {
                            try
                            {
                                // A missing sample file is not treated as an error; the marker is
                                // still written afterwards.
                                if (System.IO.File.Exists(sample))
                                {
                                    // File.Copy without overwrite throws when Welcome.ds2 is
                                    // already in the target. The catch below swallows that and any
                                    // other copy error, so the marker is still written.
                                    System.IO.File.Copy(sample, Path2.Combine(targetFolder, "Welcome.ds2"));
                                }
                            }
                            catch (Exception)
                            {
                                // 処理を続行する
                            }

                            // Setting the value to 1 marks this module's first start as done, so
                            // the copy is attempted only once, even if it failed.
                            key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Minoza\DSSPlayerPro\FirstStartUp", RegistryKeyPermissionCheck.ReadWriteSubTree);
                            if (key != null)
                            {
                                key.SetValue(module, 1);
                                key.Close();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the file extension for the audio format configured for direct recording. It
        /// returns an empty string when that option comes back null.
        /// </summary>
        internal string GetNewRecordingExtension()
        {
            string ret = string.Empty;

            CfgWfDirectRecording cfg;
            ((IOptionManager)MyOptionmanager).GetCfgWfDirectRecording(out cfg);
            if (cfg != null)
            {
                // The configured format code is cast through int to AudioFormat before the
                // extension lookup.
                AudioFormat af = (AudioFormat)((int)cfg.uiAudioFormat);
                ret = AudioUtilities.GetAudioFormatExtension(af);
            }

            return ret;
        }

        /// <summary>
        /// Handles a rename reported by the folder watcher: the recording's management XML and
        /// instruction comment file follow the new name, and the XML's name fields are rewritten.
        /// Empty paths return InvalidArgument. Any exception is logged and returns RenameError.
        /// </summary>
        internal ResultCode RenamedFileFromFolderWatcher(string oldPath, string newPath)
        {
            if (string.IsNullOrEmpty(oldPath) || string.IsNullOrEmpty(newPath))
            {
                return ResultCode.InvalidArgument;
            }

            ResultCode res = ResultCode.Succeed;

            try
            {
                string ext = Path.GetExtension(newPath);
                // Renames of management files themselves, and new paths that no longer exist, are
                // left alone and report Succeed.
                if (ext != DictationXML.MANAGE_FILE_EXT.ToLower() && File.Exists(newPath))
                {
                    string newInfoFile = DictationXML.GetManagementFileName(newPath);
                    string oldInfoFile = DictationXML.GetManagementFileName(oldPath);
                    bool modifyInfoFlag = false;
                    // The management file is moved when only the old one exists, or when the two
                    // names differ only in letter case. Otherwise an existing new management file
                    // is kept and the XML is not rewritten.
                    if ((!File.Exists(newInfoFile) && File.Exists(oldInfoFile)) || newInfoFile.ToLower() == oldInfoFile.ToLower())
                    {
                        File.Move(oldInfoFile, newInfoFile);
                        modifyInfoFlag = true;
                    }

                    string newInstructionFile = FileOperationUtilities.GetInstructionCommentFileName(newPath);
                    string oldInstructionFile = FileOperationUtilities.GetInstructionCommentFileName(oldPath);
                    // existInstructionFile ends true when a new-name instruction file was already
                    // present or has just been moved. It decides whether the XML keeps an
                    // instruction comment name.
                    bool existInstructionFile = File.Exists(newInstructionFile);
                    if ((!existInstructionFile && File.Exists(oldInstructionFile)) || newInstructionFile.ToLower() == oldInstructionFile.ToLower())
                    {
                        File.Move(oldInstructionFile, newInstructionFile);
                        existInstructionFile = true;
                    }

                    // The XML is rewritten only when the management file was moved here, because
                    // only then does it still carry the old names.
                    if (modifyInfoFlag == true)
                    {
                        // 管理ファイルの修正
                        DictationXML newXML = new DictationXML(newPath);
                        // The XML is locked while it is read and rewritten. It is still unlocked
                        // if an exception is thrown in between.
                        newXML.Lock();
                        try
                        {
                        DictationLib.WorkItemProperties newWorkitem;
                        if (newXML.LoadFromManageFile(out newWorkitem))
                        {
                            // The copy newManage carries the new file and instruction names while
                            // newWorkitem keeps the loaded values. Both are passed together to
                            // CopyVoiceFolderItem after the save.
                            DictationLib.WorkItemProperties newManage = new DictationLib.WorkItemProperties(newWorkitem);
                            newManage.FileName = Path.GetFileName(newPath);
                            // With no instruction file, the stored name is cleared to an empty
                            // string.
                            newManage.InstructionCommentName = (existInstructionFile) ? Path.GetFileName(newInstructionFile) : string.Empty;
                            newXML.FileName = newManage.FileName;
                            newXML.InstructionCommentName = newManage.InstructionCommentName;
                            newXML.ValidateDictationXML("RenamedFileFromFolderWatcher");
                            newXML.Save(newWorkitem);

                            CopyVoiceFolderItem(newWorkitem, newManage, false);
                        }
                        }
                        finally
                        {
                        newXML.Unlock();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failed move, load or save lands here and is reported as RenameError. Files
                // already moved stay where they are.
                Logging.Error(CLASSNAME, "RenamedFileFromFolderWatcher", string.Empty, ex);
                res = ResultCode.RenameError;
            }

            return res;
        }

        /// <summary>
        /// リンク先ドキュメントOutbox移動
        /// </summary>
        internal ResultCode MoveLinkDocumentForRouting(ref DictationLib.WorkItemProperties targetDictationItem, string encryptPassword)
        {
            // A null item returns InvalidArgument. Failed lookups are reported as InvalidProperty.
            // Failures from encryption, from the outbox move, and from ConfirmDocumentSave (other
            // than InvalidArgument) pass their own codes back.
            if (targetDictationItem == null)
            {
                return ResultCode.InvalidArgument;
            }

            // The item needs either a LinkFilePath or a VRWorkDoc to have anything to route.
            if (string.IsNullOrEmpty(targetDictationItem.LinkFilePath) && string.IsNullOrEmpty(targetDictationItem.VRWorkDoc))
            {
                return ResultCode.InvalidProperty;
            }

            // A VRWorkDoc is first associated with the dictation through AssociateDocument_ForDNS.
            // The item is then reloaded with GetLatestWorkitem so the steps below read its
            // refreshed LinkFilePath.
            if (!string.IsNullOrEmpty(targetDictationItem.VRWorkDoc))
            {
                FolderReference oFolderReference;
                CreateFolderReference(out oFolderReference, targetDictationItem.FolderPath);
                DictationReference oDictationReference = new DictationReference(targetDictationItem);
                CommandSpecification oCommandSpecification;
                AssociateDocument_ForDNS(targetDictationItem.VRWorkDoc, oFolderReference, oDictationReference, out oCommandSpecification);
                this.GetLatestWorkitem(ref targetDictationItem, true);
            }

            // The linked document's folder must be a known folder, and the document must be in
            // that folder's work item cache.
            string parentFolder = Path.GetDirectoryName(targetDictationItem.LinkFilePath);
            if (string.IsNullOrEmpty(parentFolder))
            {
                return ResultCode.InvalidProperty;
            }

            FolderLib.Folder parentFolderInstance = GetFolderFromPath(parentFolder);
            if (parentFolderInstance == null)
            {
                return ResultCode.InvalidProperty;
            }

            DictationLib.WorkItemProperties linkWorkitem = GetWorkItemPropertiesFromCache(parentFolderInstance, targetDictationItem.LinkFilePath);
            if (linkWorkitem == null)
            {
                return ResultCode.InvalidProperty;
            }

            // The sender comes from how the dictation arrived. E-mail receive info gives the From
            // address and profile ID, and FTP receive info gives the profile name. E-mail is used
            // when both are present, and with neither the routing stops.
            AddressInformation senderInformation = null;
            if (targetDictationItem.ReceiveInfo != null)
            {
                if (targetDictationItem.ReceiveInfo.EMail != null)
                {
                    senderInformation = new AddressInformation();
                    senderInformation.Name = string.Empty;
                    senderInformation.addressName = targetDictationItem.ReceiveInfo.EMail.From;
                    senderInformation.profileID = targetDictationItem.ReceiveInfo.EMail.ProfileID;
                    senderInformation.profileType = AuthorRuleSendType.Email;
                }
                else if (targetDictationItem.ReceiveInfo.FTP != null)
                {
                    senderInformation = new AddressInformation();
                    senderInformation.Name = targetDictationItem.ReceiveInfo.FTP.Profile;
                    senderInformation.addressName = targetDictationItem.ReceiveInfo.FTP.Profile;
                    senderInformation.profileType = AuthorRuleSendType.FTP;
                    senderInformation.profileID = targetDictationItem.ReceiveInfo.FTP.ProfileID;
                    // A profile ID of 0 is resolved by name through FindFTPProfileID, which itself
                    // returns 0 when no profile matches.
                    if (senderInformation.profileID == 0 && !string.IsNullOrEmpty(senderInformation.addressName))
                    {
                        senderInformation.profileID = FindFTPProfileID(senderInformation.addressName);
                    }
                }
            }
            if (senderInformation == null)
            {
                return ResultCode.InvalidProperty;
            }

            AddressInformation[] documentReceiverList;
            // Receivers come from the first automatic author rule matching the sender. An empty
            // list or a failed lookup gives InvalidProperty.
            ResultCode res = GetDocumentReceiver(senderInformation, out documentReceiverList);
            if (documentReceiverList == null || documentReceiverList.Length == 0 || res != ResultCode.Succeed)
            {
                return ResultCode.InvalidProperty;
            }

            string eMailBody = string.Empty;
            string eMailSubject = string.Empty;
            // Subject and body come from the first rule matching the sender. They stay empty for
            // FTP rules.
            res = GetDocumentReceiverEMailInfo(senderInformation, out eMailBody, out eMailSubject);
            if (res != ResultCode.Succeed)
            {
                return ResultCode.InvalidProperty;
            }

            // The document must be writable before it is encrypted or moved. ConfirmDocumentSave
            // keeps asking the user to retry while it is not.
            res = this.ConfirmDocumentSave(targetDictationItem.LinkFilePath);
            // InvalidArgument is mapped to InvalidProperty. Other failures, such as
            // ConfirmSaveLinkDocumentError after a cancel, are returned unchanged.
            if (res == ResultCode.InvalidArgument)
            {
                return ResultCode.InvalidProperty;
            }

            if (res != ResultCode.Succeed)
            {
                return res;
            }

            // When the reply encryption place is OTHER, a password stored in the item overrides
            // the caller's password, and the link work item takes the same reply encryption
            // settings.
            if (targetDictationItem.ReplyEncryption != null && targetDictationItem.ReplyEncryption.EncryptionType == ReplyEncryption.EncryptionPlace.OTHER)
            {
                if (!string.IsNullOrEmpty(targetDictationItem.ReplyEncryption.Password))
                {
                    encryptPassword = targetDictationItem.ReplyEncryption.Password;
                }

                if (linkWorkitem != null)
                {
                    linkWorkitem.ReplyEncryption = targetDictationItem.ReplyEncryption;
                }
            }

            // Encryption can change the document's path, so LinkFilePath is taken from
            // linkWorkitem after it and again after the outbox move.
            res = this.EncryptLinkDocumentFile(targetDictationItem, encryptPassword, ref linkWorkitem, parentFolderInstance);
            if (res != ResultCode.Succeed)
            {
                return res;
            }

            targetDictationItem.LinkFilePath = linkWorkitem.FilePath;

            string moveFolder;
            // The link work item is moved to the document outbox with the receivers and the mail
            // subject and body found above.
            res = this.MoveToDocumentOutbox(ref linkWorkitem, parentFolderInstance, documentReceiverList, eMailSubject, eMailBody, out moveFolder);
            if (res != ResultCode.Succeed)
            {
                return res;
            }

            targetDictationItem.LinkFilePath = linkWorkitem.FilePath;

            // 成功
            return ResultCode.Succeed;
        }
        #endregion

        #region 非公開メソッド
        /// <summary>
        /// Scans the author rules in order and stops at the first automatic rule whose sender
        /// matches, by e-mail address for sender type 1 or by FTP profile ID for sender type 2.
        /// Send destination 1 returns the rule's sender itself as a single To address; destination
        /// 2 returns the rule's configured receivers. A matching rule with any other destination
        /// value does not stop the scan.
        /// </summary>
        private ResultCode GetDocumentReceiver(AddressInformation senderInfo, out AddressInformation[] receiverAddressList)
        {
            receiverAddressList = null;

            CfgWfAuthorRule src = null;
            // A failed option read and an empty rule list both give InvalidProperty with a null
            // receiver list.
            if (((IOptionManager)MyOptionmanager).GetCfgWfAuthorRule(out src) != Return.SUCCEED)
            {
                return ResultCode.InvalidProperty;
            }

            if (src == null || src.cntAuthorRuleList == null || src.cntAuthorRuleList.Count == 0)
            {
                // 自動配送ルールが存在しない
                return ResultCode.InvalidProperty;
            }

            List<AddressInformation> addressList = new List<AddressInformation>();
            bool findFlag = false;
            // findFlag ends the loop after the first rule that produced receivers.
            for (int index = 0; index < src.cntAuthorRuleList.Count && !findFlag; index++)
            {
                CfgWfAuthorRuleDetail rule = (CfgWfAuthorRuleDetail)src.cntAuthorRuleList[index];
                // Rules with uiAutomatic 0 are never used for routing here.
                if (rule != null && rule.uiAutomatic != 0)
                {
                    if (senderInfo.profileType == AuthorRuleSendType.Email && rule.clsMailSender != null && rule.uiSenderType == 1)
                    {
                        bool result = IsSameMailAddressForRouting(rule.clsMailSender, senderInfo.addressName);
                        if (result == true)
                        {
                            // MAC + Notesだった場合は
                            // MAC : blah@notes.domain.local
                            // OM  : /O=Domain/OU=Site/CN=Recipients/CN=blah
                            // のアドレスが保存されており、比較結果がエラーになる。
                            // アドレスの表記が異なるケースへの対応。
                            if (rule.uiSendDestination == 1)
                            {

                                // 送信宛先が送信元
                                AddressInformation addressData = new AddressInformation();
                                addressData.Name = rule.clsMailSender.strName;
                                addressData.addressName = rule.clsMailSender.strEmailAddress;
                                addressData.profileType = AuthorRuleSendType.Email;	// 送信元はメールのみのため

                                uint tmpNotesID = 0; // NotesIDがBase32768に対応していないため整数型から文字列型へ変更
                                // A non-numeric strNotesId leaves notesID at 0.
                                uint.TryParse(rule.clsMailSender.strNotesId, out tmpNotesID);
                                addressData.notesID = tmpNotesID;
                                addressData.notesAddressBook = rule.clsMailSender.strNotesAddressBook;
                                addressData.entryID = rule.clsMailSender.strEntryId;
                                addressData.profileID = rule.clsMailSender.uiProfile;

                                addressData.addressType = AddressInformation.AddressTypeNum.To;

                                addressList.Add(addressData);
                                findFlag = true;
                            }
                            else if (rule.uiSendDestination == 2)
                            {
                                // メールかFTPか
                                if (rule.uiSendType == 1)
                                {
                                    // The list is replaced rather than appended, so only one
                                    // rule's receivers are ever returned.
                                    addressList = GetAddressInformationListFromEMail(rule);
                                }
                                else
                                {
                                    addressList = GetAddressInformationListFromFTP(rule);
                                }

                                findFlag = true;
                            }
                        }
                    }
                    else if (senderInfo.profileType == AuthorRuleSendType.FTP && rule.clsFTPSender != null && rule.uiSenderType == 2
                        && rule.clsFTPSender.uiProfile == senderInfo.profileID)
                    {
                        if (rule.uiSendDestination == 1)
                        {
                            //送信宛先が送信元
                            AddressInformation addressData = new AddressInformation();
                            addressData.Name = rule.clsFTPSender.strName;
                            // The receiver name is looked up from the FTP profile list and is
                            // empty when the ID is not found.
                            addressData.addressName = FindFTPProfileName(rule.clsFTPSender.uiProfile);
                            addressData.profileType = AuthorRuleSendType.FTP;
                            addressData.profileID = rule.clsFTPSender.uiProfile;
                            addressData.addressType = AddressInformation.AddressTypeNum.To;
                            addressList.Add(addressData);
                            findFlag = true;
                        }
                        else if (rule.uiSendDestination == 2)
                        {
                            // メールかFTPか
                            if (rule.uiSendType == 1)
                            {
                                addressList = GetAddressInformationListFromEMail(rule);
                            }
                            else
                            {
                                addressList = GetAddressInformationListFromFTP(rule);
                            }

                            findFlag = true;
                        }
                    }
                }
            }

            // An empty result gives InvalidProperty. This covers no matching rule, and receiver
            // lists that resolve to nothing.
            if (addressList == null || addressList.Count == 0)
            {
                return ResultCode.InvalidProperty;
            }

            receiverAddressList = addressList.ToArray();

            return ResultCode.Succeed;
        }

        /// <summary>
        /// Finds the first author rule whose sender matches, with the same sender tests as
        /// GetDocumentReceiver but without requiring the rule to be automatic. It returns that
        /// rule's subject and body when the rule sends by e-mail. A matching non-automatic rule
        /// returns Succeed with empty strings, and no match returns InvalidProperty.
        /// </summary>
        private ResultCode GetDocumentReceiverEMailInfo(AddressInformation senderInformation, out string strEMailBody, out string strEMailSubject)
        {
            strEMailBody = string.Empty;
            strEMailSubject = string.Empty;

            CfgWfAuthorRule src = null;
            ((IOptionManager)MyOptionmanager).GetCfgWfAuthorRule(out src);
            if (src == null)
            {
                return ResultCode.InvalidProperty;
            }

            if (src.cntAuthorRuleList == null || src.cntAuthorRuleList.Count == 0)
            {
                // 自動配送ルールが存在しない
                return ResultCode.InvalidProperty;
            }

            foreach (CfgWfAuthorRuleDetail rule in src.cntAuthorRuleList)
            {
                bool findFlag = false;
                // E-mail senders match through IsSameMailAddressForRouting. FTP senders match only
                // when the rule's FTP profile ID equals the sender's.
                if (senderInformation.profileType == AuthorRuleSendType.Email && rule.uiSenderType == 1 && rule.clsMailSender != null)
                {
                    findFlag = IsSameMailAddressForRouting(rule.clsMailSender, senderInformation.addressName);
                }
                else if (senderInformation.profileType == AuthorRuleSendType.FTP && rule.uiSenderType == 2 && rule.clsFTPSender != null
                  && senderInformation.profileID == rule.clsFTPSender.uiProfile)
                {
                    findFlag = true;
                }

                if (findFlag)
                {
                    if (rule.uiAutomatic == 0)
                    {
                        return ResultCode.Succeed;
                    }

                    // Rules whose send type is not 1 leave the subject and body empty.
                    if (rule.uiSendType == 1)
                    {
                        strEMailBody = rule.strBody;
                        strEMailSubject = rule.strSubject;
                    }

                    return ResultCode.Succeed;
                }
            }

            return ResultCode.InvalidProperty;
        }

        /// <summary>
        /// Converts CfgWfAuthorRuleSender entries to AddressInformation, taking profile type and
        /// address type from the entry's numeric fields. E-mail entries keep address, profile and
        /// Notes data. FTP entries get the profile name from FindFTPProfileName. Other types keep
        /// only the name. Null entries are skipped.
        /// </summary>
        private List<AddressInformation> GetAddressInformationList(ArrayList optReceiverList)
        {
            List<AddressInformation> retList = new List<AddressInformation>();
            if (retList != null)
            {
                for (int index = 0; index < optReceiverList.Count; index++)
                {
                    CfgWfAuthorRuleSender destination = (CfgWfAuthorRuleSender)optReceiverList[index];
                    if (destination != null)
                    {
                        AddressInformation address = new AddressInformation();
                        address.profileType = (AuthorRuleSendType)destination.uiProfileType;
                        address.addressType = (AddressInformation.AddressTypeNum)destination.uiAddressType;
                        address.Name = destination.strName;
                        if (address.profileType == AuthorRuleSendType.Email)
                        {
                            address.addressName = destination.strEmailAddress;
                            address.profileID = destination.uiProfile;
                            address.notesID = destination.uiNotseID;
                            address.notesAddressBook = destination.strNotseAddressBook;
                        }
                        else if (address.profileType == AuthorRuleSendType.FTP)
                        {
                            address.addressName = FindFTPProfileName(destination.uiProfile);
                            address.profileID = destination.uiProfile;
                        }
                        retList.Add(address);
                    }
                }
            }
            return retList;
        }

        /// <summary>
        /// Builds To, Cc and Bcc receivers from the rule's three mail receiver lists, in that
        /// order. Rules whose send type is not 1 give an empty list.
        /// </summary>
        private List<AddressInformation> GetAddressInformationListFromEMail(CfgWfAuthorRuleDetail objRule)
        {
            List<AddressInformation> retList = new List<AddressInformation>();

            if (objRule.uiSendType != 1)
            {
                return retList;
            }

            // arrAdl and arrAddress are parallel: the list at position i gets the address type at
            // position i, so entries of arrMailCcReceiver become Cc.
            ArrayList arrAdl = new ArrayList();
            arrAdl.Add(objRule.arrMailToReceiver);
            arrAdl.Add(objRule.arrMailCcReceiver);
            arrAdl.Add(objRule.arrMailBccReceiver);

            ArrayList arrAddress = new ArrayList();
            arrAddress.Add(AddressInformation.AddressTypeNum.To);
            arrAddress.Add(AddressInformation.AddressTypeNum.Cc);
            arrAddress.Add(AddressInformation.AddressTypeNum.Bcc);

            // 宛先プロファイル
            ArrayList destinationProfileList = null;
            ((IOptionManager)myOptionmanager).GetCfgMfEmailProfileList(out destinationProfileList);

            // ProfileId → Profile
            Hashtable igaigaMap = new Hashtable();
            // Profiles are keyed by uiProfileId. Hashtable.Add throws on a duplicate ID, and a
            // null profile list gives an empty map.
            foreach (CfgMfEmailProfile pf in (destinationProfileList ?? new ArrayList()))
            {
                igaigaMap.Add(pf.uiProfileId, pf);
            }

            for (int index = 0; index < arrAdl.Count; index++)
            {
                foreach (CfgWfMailAddressInfo cfgWfmail in (ArrayList)arrAdl[index])
                {
                    AddressInformation address = new AddressInformation();
                    address.profileType = AuthorRuleSendType.Email;
                    address.Name = cfgWfmail.strName;
                    string destinationAddressName = cfgWfmail.strEmailAddress;
                    // An unknown profile ID yields null from the Hashtable, so the address is kept
                    // as configured.
                    CfgMfEmailProfile emailProfile = (CfgMfEmailProfile)igaigaMap[cfgWfmail.uiProfile];
                    if (emailProfile != null && emailProfile.uiProtocol == 5)
                    {
                        // NotesをInternetProtocolでメール送信する場合は、メールアドレス変換する。
                        destinationAddressName = NotesAddressConv.ConvAddress(destinationAddressName);
                    }

                    address.addressName = destinationAddressName;
                    address.addressType = (AddressInformation.AddressTypeNum)arrAddress[index];
                    uint tmpNotesID = 0; // NotesIDがBase32768に対応していないため整数型から文字列型へ変更
                    // A non-numeric strNotesId leaves notesID at 0.
                    uint.TryParse(cfgWfmail.strNotesId, out tmpNotesID);
                    address.notesID = tmpNotesID;
                    address.profileID = cfgWfmail.uiProfile;
                    address.notesAddressBook = cfgWfmail.strNotesAddressBook;
                    address.entryID = cfgWfmail.strEntryId;

                    retList.Add(address);
                }
            }

            return retList;
        }

        /// <summary>
        /// Builds one To receiver per FTP receiver of the rule, named after the FTP profile it
        /// references. Receivers whose profile cannot be loaded are dropped. Rules whose send type
        /// is not 2 give an empty list.
        /// </summary>
        private List<AddressInformation> GetAddressInformationListFromFTP(CfgWfAuthorRuleDetail objRule)
        {
            List<AddressInformation> retList = new List<AddressInformation>();

            if (objRule.uiSendType != 2)
            {
                return retList;
            }

            foreach (CfgWfFTPInfo cfgWfftp in objRule.arrFTPReceiver)
            {
                AddressInformation address = new AddressInformation();
                address.profileType = AuthorRuleSendType.FTP;
                address.addressType = AddressInformation.AddressTypeNum.To;
                CfgMfFTPProfile ftpProfile = null;
                ((IOptionManager)MyOptionmanager).GetCfgMfFTPProfile(cfgWfftp.uiProfile, out ftpProfile);
                if (ftpProfile != null)
                {
                    address.Name = ftpProfile.strProfileName;
                    address.addressName = ftpProfile.strProfileName;
                    address.profileID = ftpProfile.uiProfileId;
                    retList.Add(address);
                }
            }

            return retList;
        }

        /// <summary>
        /// Returns the ID of the first FTP profile whose name compares equal under
        /// string.CompareTo, which is culture-sensitive and case-sensitive. It returns 0 when
        /// nothing matches or the list cannot be read, so 0 also means not found.
        /// </summary>
        private uint FindFTPProfileID(string profileName)
        {
            ArrayList ftpProfileList;
            if (((IOptionManager)myOptionmanager).GetCfgMfFTPProfileList(out ftpProfileList) != Return.SUCCEED || ftpProfileList == null || ftpProfileList.Count == 0)
            {
                return 0;
            }

            for (int index = 0; index < ftpProfileList.Count; index++)
            {
                CfgMfFTPProfile profile = (CfgMfFTPProfile)ftpProfileList[index];
                if (profile.strProfileName.CompareTo(profileName) == 0)
                {
                    return profile.uiProfileId;
                }
            }

            return 0;
        }

        /// <summary>
        /// Returns the name of the first FTP profile with the given ID. It returns an empty string
        /// when none matches or the list cannot be read.
        /// </summary>
        private string FindFTPProfileName(uint profileID)
        {
            ArrayList ftpProfileList;
            if (((IOptionManager)myOptionmanager).GetCfgMfFTPProfileList(out ftpProfileList) != Return.SUCCEED || ftpProfileList == null || ftpProfileList.Count == 0)
            {
                return string.Empty;
            }

            for (int index = 0; index < ftpProfileList.Count; index++)
            {
                CfgMfFTPProfile profile = (CfgMfFTPProfile)ftpProfileList[index];
                if (profile.uiProfileId == profileID)
                {
                    return profile.strProfileName;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the name of the first e-mail profile with the given ID. It returns an empty
        /// string when none matches or the list cannot be read.
        /// </summary>
        private string FindEmailProfileName(uint profileID)
        {
            ArrayList eMailProfileList;
            if (((IOptionManager)myOptionmanager).GetCfgMfEmailProfileList(out eMailProfileList) != Return.SUCCEED || eMailProfileList == null || eMailProfileList.Count == 0)
            {
                return string.Empty;
            }

            for (int index = 0; index < eMailProfileList.Count; index++)
            {
                CfgMfEmailProfile profile = (CfgMfEmailProfile)eMailProfileList[index];
                if (profile.uiProfileId == profileID)
                {
                    return profile.strProfileName;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Tests whether the document can be opened for writing. While it cannot, the link-rewrite
        /// confirmation dialog is shown: Retry tries again, and any other result ends with
        /// ConfirmSaveLinkDocumentError. An empty path returns InvalidArgument. File.OpenWrite
        /// creates the file if it does not exist.
        /// </summary>
        internal ResultCode ConfirmDocumentSave(string documentFilePath)
        {
            if (string.IsNullOrEmpty(documentFilePath))
            {
                return ResultCode.InvalidArgument;
            }

            bool isWritable = false;
            bool isCancel = false;
            do
            {
                // Reset on each pass so an earlier attempt's result does not carry over.
                isWritable = false;
                FileStream fileStream = null;
                try
                {
                    // 書き込み権限でOpenできるか確認。
                    // 書き込みがなければ、リードオンリーで開いているはず。
                    fileStream = File.OpenWrite(documentFilePath);
                }
                catch (Exception ex)
                {
                    // An open failure, such as a sharing violation while another program holds the
                    // file, is logged as a warning and treated as not writable.
                    Logging.Warn(CLASSNAME, "ConfirmDocumentSave", "書き込み権限でOpenできませんでした : " + documentFilePath, ex);
                    isWritable = false;
                }
                finally
                {
                    if (fileStream != null)
                    {
                        if (fileStream.CanWrite)
                        {
                            isWritable = true;
                        }
                        else
                        {
                            // 書き込みが不可能であれば、リードオンリーで開いたはず
                            isWritable = false;
                            Logging.Warn(CLASSNAME, "ConfirmDocumentSave", "書き込み不可能です : " + documentFilePath);
                        }

                        // The stream was opened only to test access and is closed at once, so no
                        // handle is held while the dialog is shown.
                        fileStream.Close();
                    }
                }

                if (!isWritable)
                {
                    // ダイアログで確認します
                    ConfirmSaveLinkDocument dlg = new ConfirmSaveLinkDocument(ConfirmSaveLinkDocument.DialogType.LinkRewrite);
                    // Only Retry loops back for another attempt; closing the dialog any other way
                    // cancels.
                    if (dlg.ShowDialog() != DialogResult.Retry)
                    {
                        isCancel = true;
                        break;
                    }
                }
            } while (!isWritable && !isCancel);

            if (!isWritable)
            {
                return ResultCode.ConfirmSaveLinkDocumentError;
            }
            else
            {
                return ResultCode.Succeed;
            }

        }
        #endregion
    }
}

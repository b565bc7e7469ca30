/*
 * Files received by mail or FTP are taken in, the GUID and status prefixes that senders add to
 * file names are stripped, and the files are placed in the folders chosen by routing.
 * SaveReceiveFile first handles each received management file. It applies that file to its item
 * file and pairs the item, instruction comment and VR work document from the same batch. It then
 * copies the item into the routed folder with receive data, history and routing attribute, and
 * deletes the temporary files. Any files still in the list afterwards are imported as new items,
 * using the same steps of copying, locking, saving and adding to the folder. AnalyzeFileFormat
 * parses the name prefixes, GetSequentialName picks a free destination name, and the two
 * AdjustOptionSetting methods merge extensions from the registry into the receive options.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Principal;
using Microsoft.Win32;
using System.Threading;
using DSS.TransferOperationLib;
using DSS.FolderLib;
using DSS.DictationLib;
using DSS.DictationXMLLib;
using DSS.DssFormat;
using OptionManagement;

namespace DSS.FileOperationLib
{
    /// <summary>ファイル管理処理クラス</summary>
    internal partial class FileOperationProcessor
    {
        /// <summary>
        /// Handles one batch of received files and returns, through arySaveFile, the paths of the
        /// items copied into folders. receivedFileInfo is changed in place: entries that are
        /// handled are removed, and entries renamed by prefix stripping get their receivedFile
        /// updated. Cautions about unusable management files are added to aryErrorFile, which the
        /// caller owns. The result is SUCCESS once either pass finishes. It stays UNDEFINED_ERROR
        /// only when the list is empty from the start, because then neither pass runs.
        /// </summary>
        internal ResultCode SaveReceiveFile(
            bool isMail,
            List<ReceivedFiles> receivedFileInfo,
            out string[] arySaveFile,
            ref List<TransferErrorData> aryErrorFile)
        {
            // Collects the final path of every copied item from both passes, in processing order.
            // It becomes arySaveFile just before returning.
            List<string> retSavedFile = new List<string>();
            ResultCode retVal = ResultCode.UNDEFINED_ERROR;

            logEmailFTP.Info(CLASSNAME, "SaveReceiveFile", INFO_METHOD_START);

            // Management files are gathered into a separate list first. The loop below removes
            // entries from receivedFileInfo, and removing items from a List while a foreach runs
            // over that same list would make the enumerator throw.
            List<ReceivedFiles> manageFileInfo = new List<ReceivedFiles>();
            foreach (ReceivedFiles info in receivedFileInfo)
            {
                // The extension test ignores case, so a management file counts whether its
                // extension is in upper or lower case.
                if (info.receivedFile.EndsWith(DictationXML.MANAGE_FILE_EXT, StringComparison.CurrentCultureIgnoreCase))
                {
                    manageFileInfo.Add(info);
                }
            }
            if (manageFileInfo.Count > 0)
            {
                foreach (ReceivedFiles mInfo in manageFileInfo)
                {
                    // These three hold the batch entries matched to the item file, the instruction
                    // comment and the VR work document. They start as empty objects rather than
                    // null, so the checks on receivedFile further down can run even when nothing
                    // matched.
                    ReceivedFiles manageFileData = new ReceivedFiles();
                    ReceivedFiles fileData = new ReceivedFiles();
                    ReceivedFiles vrWorkdocData = new ReceivedFiles();

                    // Declared outside the if, so the routing block further down can reuse the
                    // same variable for the restored item.
                    DictationXML xml = null;
                    // The item file is the management file's path minus its last extension; the
                    // item's own extension is kept, so "a.dss" plus the management extension gives
                    // back "a.dss".
                    string dicFile = mInfo.receivedFile.Substring(0, mInfo.receivedFile.Length - Path.GetExtension(mInfo.receivedFile).Length);
                    // If the item file is not beside the management file, nothing is applied or
                    // renamed. The same path fails the existence check below as well, so only the
                    // cleanup at the end of this entry runs.
                    if (File.Exists(dicFile))
                    {
                        WorkItemProperties tmpItem = null;
                        xml = new DictationXML(dicFile);
                        // The management data stays locked for the whole load, update and save, so
                        // these happen as one step; the finally below always releases the lock.
                        xml.Lock();
                        try
                        {
                        // The load result is kept separately from tmpItem so that, after a fresh
                        // management file is created, the module can still tell whether the
                        // received one could not be applied.
                        DictationXML.LoadXMLFileType z = xml.LoadFromManageFileEx(out tmpItem);
                        // A null item means the received management file could not be read, so a
                        // fresh one is built from the item file itself and the received data is
                        // dropped.
                        if (tmpItem == null)
                        {
                            // 新規で管理管理作成
                            CrateNewManageFile(dicFile, out tmpItem, DSSLicenseIDCheck.None);
                            // The new management file is loaded into xml only when creation
                            // produced an item, so the name updates and Save below act on the new
                            // data.
                            if (tmpItem != null)
                            {
                                xml.LoadFromManageFile();

                                if (MyModuleType == ModuleType.TranscriptionModule) // 口述モジュールの時は再構築フラグをON:開いたときに再構築
                                {
                                    // In the transcription module an unusable received management
                                    // file is reported as a caution and marked for rebuilding when
                                    // the item is opened; a usable one clears the flag.
                                    if (z == DictationXML.LoadXMLFileType.NotApplicable)
                                    {
                                        // The caution names only the item file, without its
                                        // folder, and processing of this entry continues after it
                                        // is added.
                                        aryErrorFile.Add(new TransferErrorData(EnumDSSTransfer.ETraFailedXMLCaution, Path.GetFileName(dicFile)));
                                        xml.RebuildManagefile = 1;
                                    }
                                    else
                                    {
                                        xml.RebuildManagefile = 0;
                                    }
                                }
                            }
                        }
                        // If no item could be produced even after trying to create one, the entry is
                        // skipped; the finally below releases the lock on the way out, as the cleanup
                        // further down is also skipped for this entry.
                        if (tmpItem == null)
                        {
                            logEmailFTP.Info(CLASSNAME, "SaveReceiveFile", "管理ファイルは存在するが取得できなかった");
                            continue;
                        }

                        // ドキュメント、コメント、音声ファイルのどれかを更新
                        foreach (ReceivedFiles info in receivedFileInfo)
                        {
                            // Only the file name part is compared, and case is ignored, against
                            // the names held in the loaded management data.
                            string tmpFileName = Path.GetFileName(info.receivedFile);

                            // The three names are tested in order with else-if, so a file that
                            // matches the item name is never also treated as a comment or VR work
                            // document.
                            if (!string.IsNullOrEmpty(tmpItem.FileName) &&
                                string.Compare(tmpFileName, tmpItem.FileName, true) == 0)
                            {
                                string originalFileName = null;
                                // If the name cannot be parsed, it is kept as received. When it
                                // carries a GUID or status prefix, the file is renamed in place,
                                // and any file already holding the original name is deleted first
                                // so that File.Move does not throw.
                                if (AnalyzeFileFormat(isMail, tmpFileName, out originalFileName))
                                {
                                    // A name that differs only in case is not renamed here,
                                    // because this comparison ignores case.
                                    if (string.Compare(tmpFileName, originalFileName, true) != 0)
                                    {
                                        // The restored file stays in the same folder as the
                                        // received one; only the prefix is removed from its name.
                                        string tmpFullPath = Path.Combine(Path.GetDirectoryName(info.receivedFile), originalFileName);
                                        // GUID形式のファイル名だったのでファイル名を元に戻す
                                        if (File.Exists(tmpFullPath))
                                        {
                                            File.Delete(tmpFullPath);
                                        }
                                        File.Move(info.receivedFile, tmpFullPath);
                                        // The list entry is updated so that the later name updates
                                        // and the temporary-file cleanup act on the renamed path.
                                        info.receivedFile = tmpFullPath;
                                    }
                                }
                                // If several batch entries match the same name, the last one seen
                                // is kept.
                                fileData = info;
                            }
                            else if (!string.IsNullOrEmpty(tmpItem.InstructionCommentName) &&
                                string.Compare(tmpFileName, tmpItem.InstructionCommentName, true) == 0)
                            {
                                // The instruction comment gets the same prefix stripping and
                                // rename-in-place as the item file above.
                                string originalFileName = null;
                                if (AnalyzeFileFormat(isMail, tmpFileName, out originalFileName))
                                {
                                    if (string.Compare(tmpFileName, originalFileName, true) != 0)
                                    {
                                        string tmpFullPath = Path.Combine(Path.GetDirectoryName(info.receivedFile), originalFileName);
                                        // GUID形式のファイル名だったのでファイル名を元に戻す
                                        if (File.Exists(tmpFullPath))
                                        {
                                            File.Delete(tmpFullPath);
                                        }
                                        File.Move(info.receivedFile, tmpFullPath);
                                        info.receivedFile = tmpFullPath;
                                    }
                                }
                                manageFileData = info;
                            }
                            else if (!string.IsNullOrEmpty(tmpItem.VRWorkDoc) &&
                                string.Compare(tmpFileName, Path.GetFileName(tmpItem.VRWorkDoc), true) == 0)
                            {
                                // The VR work document is compared by file name only, since the
                                // value in the management data may hold a path.
                                string originalFileName = null;
                                if (AnalyzeFileFormat(isMail, tmpFileName, out originalFileName))
                                {
                                    if (string.Compare(tmpFileName, originalFileName, true) != 0)
                                    {
                                        string tmpFullPath = Path.Combine(Path.GetDirectoryName(info.receivedFile), originalFileName);
                                        // GUID形式のファイル名だったのでファイル名を元に戻す
                                        if (File.Exists(tmpFullPath))
                                        {
                                            File.Delete(tmpFullPath);
                                        }
                                        File.Move(info.receivedFile, tmpFullPath);
                                        info.receivedFile = tmpFullPath;
                                    }
                                }
                                // As with the other two, if more than one entry matches, the last
                                // one wins.
                                vrWorkdocData = info;
                            }
                        }
                        // ファイル名を更新
                        if (!string.IsNullOrEmpty(fileData.receivedFile))
                        {
                            // The restored names are written back so that the management data
                            // refers to the original names, not the prefixed names the files
                            // arrived with.
                            xml.FileName = Path.GetFileName(fileData.receivedFile);
                        }
                        if (!string.IsNullOrEmpty(manageFileData.receivedFile))
                        {
                            // This is left unchanged when no instruction comment arrived in the
                            // batch.
                            xml.InstructionCommentName = Path.GetFileName(manageFileData.receivedFile);
                        }
                        // This is assigned even when nothing matched, in which case it clears the
                        // VR work document reference, unlike the two guarded assignments above.
                        xml.VRWorkDoc = vrWorkdocData.receivedFile;

                        // 整合性チェック
                        xml.ValidateDictationXML("SaveReceiveFile");

                        // 保存
                        xml.Save(tmpItem);

                        // The lock is released before the management file itself is renamed, so
                        // the rename does not act on a file this object still holds locked.
                        }
                        finally
                        {
                        xml.Unlock();
                        }

                        string mngFileName = Path.GetFileName(mInfo.receivedFile);
                        string orgFileName = null;
                        // The return value is not checked. Because AnalyzeFileFormat sets
                        // orgFileName to the received name before it parses, a failure leaves the
                        // name unchanged and no rename happens.
                        AnalyzeFileFormat(isMail, mngFileName, out orgFileName);
                        // Unlike the matches above, this comparison is case-sensitive, so a
                        // difference in case alone still triggers a rename.
                        if (string.Compare(mngFileName, orgFileName) != 0)
                        {
                            // The management file is renamed in its own folder to the stripped
                            // name. The item path used further down is derived from this new name.
                            string tmpFullPath = Path.Combine(Path.GetDirectoryName(mInfo.receivedFile), orgFileName);
                            // GUID形式のファイル名だったのでファイル名を元に戻す
                            if (File.Exists(tmpFullPath))
                            {
                                File.Delete(tmpFullPath);
                            }
                            File.Move(mInfo.receivedFile, tmpFullPath);
                            // The list entry is updated so the cleanup at the end deletes the
                            // renamed file and not the old path.
                            mInfo.receivedFile = tmpFullPath;
                        }
                    }

                    // The item path is worked out again from the possibly renamed management file.
                    // This means the routing below also runs for entries whose item file was not
                    // found in the first block.
                    string orgItemFile = mInfo.receivedFile.Substring(0, mInfo.receivedFile.Length - Path.GetExtension(mInfo.receivedFile).Length);
                    // Only entries whose restored item file exists are routed. Otherwise the entry
                    // goes straight to the cleanup.
                    if (File.Exists(orgItemFile))
                    {
                        // 原本ファイルのあるフォルダに受信(原本の自動転送用)
                        // 管理ファイル
                        WorkItemProperties mnItem = null;
                        // A new DictationXML is opened on the restored item path, because the
                        // earlier object was bound to the name before the management file was
                        // renamed.
                        xml = new DictationXML(orgItemFile);
                        bool stat;
                        // Here the lock covers only the load. The later edits are made on the copy
                        // in the target folder, under that copy's own lock.
                        xml.Lock();
                        try
                        {
                        // FolderPath is corrected only when the load succeeds; mnItem is used
                        // further down either way.
                        stat = xml.LoadFromManageFile(out mnItem);
                        }
                        finally
                        {
                        xml.Unlock();
                        }
                        if (stat)
                        {
                            // The folder is set to the one the restored file actually sits in, so
                            // that mnItem describes the file in the receive folder that is about
                            // to be copied.
                            mnItem.FolderPath = Path.GetDirectoryName(orgItemFile);
                        }
                        // すべて正しいのでフォルダ移動を行う。
                        TransferOperationExec ret = TransferOperationExec.myInstance;
                        RoutingFolder routingFolder = null;
                        // An FTP profile, when one is present, takes priority over the sender's
                        // mail address as the key for finding the destination folder.
                        ret.GetRouting(mInfo.FtpProfile != string.Empty ? mInfo.FtpProfile : mInfo.mailFrom, out routingFolder);

                        // 重複チェック
                        if (MyModuleType == ModuleType.TranscriptionModule)
                        {
                            FolderReference PCFolderReference = null;
                            // A folder reference to the routing path is built only for the
                            // duplicate check that follows.
                            FileOperation.Instance.Processor.CreateFolderReference(out PCFolderReference, routingFolder.Path);
                            // The received item is compared with a file of the same name in the
                            // routing folder, before any sequential renaming is applied.
                            string outputFilePath = Path.Combine(routingFolder.Path, mnItem.FileName);
                            bool sameFilePath = FileOperation.Instance.Processor.IsSameFile(mnItem.FilePath, outputFilePath, PCFolderReference, out bool isDRA);    // 該当ファイルあり？

                            if (sameFilePath)
                            {
                                string message = string.Format("同一ファイルが存在しています(1)。 受信ファイル:{0}, 出力先:{1}", mnItem.FileName, outputFilePath);
                                logEmailFTP.Info(CLASSNAME, "SaveReceiveFile", message);
                                // Clearing routingFolder skips the copy entirely. The received
                                // files are then simply deleted by the cleanup at the end of this
                                // entry.
                                routingFolder = null;
                            }
                        }

                        if (routingFolder != null)
                        {
                            // GetFolder resolves the routing path to the folder object whose
                            // watch, item lock and item list are used below.
                            Folder tmpFolder = GetFolder(routingFolder.Path);
                            // Folder watching is paused while files are written into the target,
                            // so the watcher does not pick up half-created items. It is resumed on
                            // both the success and failure paths below.
                            tmpFolder.SuspendWatch();
                            try
                            {

                            string dest = string.Empty;
                            // The destination path is built from the folder's TargetPath and the
                            // received item file's name.
                            StringBuilder src = new StringBuilder(tmpFolder.TargetPath);
                            src.Append((char)System.IO.Path.DirectorySeparatorChar);
                            src.Append(System.IO.Path.GetFileName(fileData.receivedFile));
                            // If the name is taken, a "~n" suffix is added. For example, "a.dss"
                            // becomes "a~1.dss" when "a.dss" already exists.
                            GetSequentialName(out dest, src.ToString());

                            // 原本ファイルのあるフォルダに受信(原本の自動転送用)
                            WorkItemProperties GNItem;
                            // The copy takes mnItem as its source and the folder's target path and
                            // folder type as its destination.
                            FileCopyAutoConvert copyObj = new FileCopyAutoConvert(new FolderReference(tmpFolder.TargetPath, tmpFolder.MyFolderType), mnItem);
                            CfgWfReceive n = null;
                            // The receive options are read again for each entry, so a change made
                            // between entries takes effect.
                            myOptionmanager.GetCfgWfReceive(out n);
                            // The rename format from the receive options applies only in the
                            // transcription module, and only when renaming is switched on, meaning
                            // uiRename is 1.
                            if (n != null && n.uiRename == 1 && MyModuleType == ModuleType.TranscriptionModule)
                            {
                                copyObj.RenameFormat = n.arrRenameFormat;
                                copyObj.RenameFormatSeparator = n.uiRenameFormatSeparator;
                            }
                            // The copy is given the free name found above. The path actually used
                            // afterwards is read from GNItem, not from dest.
                            copyObj.NewName = Path.GetFileName(dest);
                            // A failed copy is only logged. The entry still counts toward the
                            // overall SUCCESS, and its received files are still deleted by the
                            // cleanup.
                            if (copyObj.Execute(false, out GNItem, out _) != ResultCode.SUCCESS)
                            {
                                logEmailFTP.Info(CLASSNAME, "SaveReceiveFile", ERROR_FILE_MOVE);

                            }
                            else
                            {
                                string GNItemFilePath = GNItem.FilePath;
                                // The path is recorded as soon as the copy succeeds, before the
                                // management update below, so it is reported even if that update
                                // does not complete.
                                retSavedFile.Add(GNItemFilePath);
                                if (mnItem != null)
                                {
                                    string itemFilePath = GNItemFilePath;
                                    WorkItemProperties GNItems = null;
                                    // The folder's work-item lock is held while the copied item's
                                    // management data is rewritten and added, so the folder is not
                                    // updated by another path in the middle of this.
                                    lock (tmpFolder.workItemSync)
                                    {
                                        // The management data is opened at the copied item's path,
                                        // so the edits apply to the copy in the target folder and
                                        // not to the received file.
                                        DictationXML gnXml = new DictationXML(itemFilePath);
                                        gnXml.Lock();
                                        try
                                        {

                                        // If the copy's management data cannot be loaded, nothing
                                        // is saved or added to the folder, and GNItems stays null.
                                        if (gnXml.LoadFromManageFile())
                                        {
                                            Delivery rcvInfo = new Delivery();
                                            // The receive record shows how the file arrived: the
                                            // FTP profile when one is set, otherwise the mail
                                            // sender, recipients, subject and body.
                                            if (mInfo.FtpProfile != null && mInfo.FtpProfile != string.Empty)
                                            {
                                                rcvInfo.FTP = new FTPData();
                                                rcvInfo.FTP.Profiles = new FTPProfileList(mInfo.FtpProfile);
                                            }
                                            else
                                            {
                                                rcvInfo.EMail = new EMailData();
                                                rcvInfo.EMail.From = mInfo.mailFrom;
                                                rcvInfo.EMail.To = new EMailAddressList(mInfo.MailTo);
                                                rcvInfo.EMail.Cc = new EMailAddressList(mInfo.MailCc);
                                                rcvInfo.EMail.Subject = mInfo.mailSubject;
                                                rcvInfo.EMail.Body = mInfo.mailBody;
                                            }
                                            // Local time is used, and this same timestamp is
                                            // reused as the date of the history entry.
                                            rcvInfo.DelivDate = DateTime.Now;

                                            // Any pending send reservation is cleared, because
                                            // this copy has now been received and should not be
                                            // sent again.
                                            if (gnXml.SendReservationInfo != null)
                                            {
                                                gnXml.SendReservationInfo = null;
                                            }

                                            if (gnXml.ReceiveInfo == null)
                                            {
                                                gnXml.ReceiveInfo = new Delivery();
                                            }
                                            // The receive data built above always replaces the
                                            // previous value, so the empty Delivery created just
                                            // before is only ever a placeholder.
                                            gnXml.ReceiveInfo = rcvInfo;

                                            if (gnXml.RoutingAttribute == null)
                                            {
                                                gnXml.RoutingAttribute = new ReplyEncryption();
                                            }
                                            // The routing attribute carried with the received item
                                            // file takes priority over the stored one, and a fresh
                                            // attribute is only the fallback.
                                            if (fileData.routingAttribute != null)
                                            {
                                                gnXml.RoutingAttribute = fileData.routingAttribute;
                                            }

                                            // 履歴
                                            EditJobHistory his = new EditJobHistory();
                                            his.Editor = new UserInfo(Environment.MachineName, Environment.UserName);
                                            // The kind is MailReceive even for FTP deliveries;
                                            // only the attached Delivery shows which channel was
                                            // used.
                                            his.Kind = EditJobHistory.JobKind.MailReceive;
                                            his.Category = EditJobHistory.HistoryKind.ROUTING;
                                            his.EditDate = rcvInfo.DelivDate;
                                            his.AdditionalValue = rcvInfo;
                                            // A missing history queue is created, so the first
                                            // entry can still be added and the queue stored back.
                                            Queue<EditJobHistory> hisList = gnXml.EditHistory;
                                            if (hisList == null)
                                            {
                                                hisList = new Queue<EditJobHistory>();
                                            }
                                            hisList.Enqueue(his);
                                            gnXml.EditHistory = hisList;

                                            // 整合性チェック
                                            gnXml.ValidateDictationXML("SaveReceiveFile -1");

                                            // The item is reloaded after saving, so that GNItems
                                            // reflects what was actually written.
                                            if (gnXml.Save())
                                            {
                                                if (gnXml.LoadFromManageFile(out GNItems))
                                                {
                                                    // 暗号化
                                                    if (!DssCryptMulti.IsEncrypted(itemFilePath, false) && routingFolder.Encryption)
                                                    {
                                                        FolderReference PCFolderReference = null;
                                                        // Encryption runs only when the routing folder asks
                                                        // for it and the copied file is not already
                                                        // encrypted. It copies the item again through the
                                                        // folder's PC reference.
                                                        if (GetPCFolderReference(out PCFolderReference, tmpFolder, false) && PCFolderReference != null)
                                                        {
                                                            WorkItemProperties retTargetItem = null;
                                                            WorkItemProperties retAdditionalItem;
                                                            FileCopyAutoConvert encEx = new FileCopyAutoConvert(PCFolderReference, GNItems);
                                                            ResultCode ret4 = encEx.Execute(false, out retTargetItem, out retAdditionalItem);
                                                            if (ret4 == ResultCode.SUCCESS)
                                                            {
                                                                // If the encrypting copy fails, GNItems keeps the
                                                                // unencrypted item, which is then added as it is.
                                                                GNItems = retTargetItem;
                                                            }
                                                        }
                                                    }

                                                    // The item is added while both workItemSync and the
                                                    // management lock are still held.
                                                    tmpFolder.AddItem(GNItems, Folder.EventType.Innner);
                                                }
                                            }
                                        }

                                        // ロックは解除しとく
                                        }
                                        finally
                                        {
                                        gnXml.Unlock();
                                        }
                                    }

                                    // GNItems stays null if the copied item's management data
                                    // could not be loaded or saved, so the status calls are
                                    // skipped in that case.
                                    if (GNItems != null)
                                    {
                                        // Items that arrived with recognition results are set to
                                        // RECOGNIZED, and all others to NONE. Both get the status
                                        // RECEIVED.
                                        if (GNItems.RecognitionDone)
                                        {
                                            // 認識結果付きだったら認識終了で設定する。
                                            FileOperationUtilities.ChangeDictationProcessStatus(GNItems, DictationProcess.RECOGNIZED, DictationStatus.RECEIVED, false, true);
                                        }
                                        else
                                        {
                                            FileOperationUtilities.ChangeDictationProcessStatus(GNItems, DictationProcess.NONE, DictationStatus.RECEIVED, false, true);
                                        }

                                        // ボイスフォルダの処理
                                        SetVoiceFolderItem(GNItems);
                                    }

                                    // The receive is logged for every successful copy. The receive
                                    // data is null when GNItems could not be built.
                                    FileOperation.Instance.Processor.OperationLog.ItemReceived(mnItem, tmpFolder,
                                            GNItems != null ? GNItems.ReceiveInfo : null);
                                }

                                // In the document module, the received document is linked to the
                                // sent dictation with the same GUID, if one exists in the Sent
                                // Items folder.
                                if (MyModuleType == ModuleType.DocumentModule)
                                {
                                    // The Sent Items folder is looked up again for every received
                                    // item.
                                    FolderReference recoverySentItemsFolderRef = null;
                                    GetFolderFromType(FolderType.SentItem);
                                    FileOperation.Instance.GetFolder(out recoverySentItemsFolderRef, FolderType.SentItem);
                                    List<DictationReference> targetDictations = null;
                                    // Every dictation in Sent Items is scanned in order, and only
                                    // the first one with a matching GUID is linked.
                                    FileOperation.Instance.GetAllDictations(recoverySentItemsFolderRef, null, out targetDictations);
                                    DictationReference targetDictation = null;
                                    for (int i = 0; i < targetDictations.Count; i++)
                                    {
                                        targetDictation = targetDictations[i] as DictationReference;
                                        // The match uses the GUID loaded from the management file
                                        // that arrived with the item.
                                        if (targetDictation.GUID == mnItem.GUID)
                                        {
                                            CommandSpecification commandSpecification = null;
                                            // The link uses the copied item's actual path in the
                                            // target folder.
                                            AssociateDocument(GNItemFilePath, recoverySentItemsFolderRef, targetDictation, true, out commandSpecification);
                                            break;
                                        }
                                    }

                                }
                            }

                            }
                            finally
                            {
                            if (tmpFolder != null)
                            {
                                // This runs even when the copy or the management update throws, so
                                // the folder is never left with watching paused.
                                tmpFolder.ResumeWatch();
                            }
                            }
                        }

                    }

                    // 一時ファイルを削除
                    File.Delete(mInfo.receivedFile);
                    // Removing the management entry and each matched file keeps the second pass
                    // from importing them as new items.
                    receivedFileInfo.Remove(mInfo);
                    // The matched files are deleted whether or not routing or copying succeeded.
                    if (!string.IsNullOrEmpty(fileData.receivedFile))
                    {
                        File.Delete(fileData.receivedFile);
                        receivedFileInfo.Remove(fileData);
                    }
                    if (!string.IsNullOrEmpty(manageFileData.receivedFile))
                    {
                        File.Delete(manageFileData.receivedFile);
                        receivedFileInfo.Remove(manageFileData);
                    }
                    if (!string.IsNullOrEmpty(vrWorkdocData.receivedFile))
                    {
                        File.Delete(vrWorkdocData.receivedFile);
                        receivedFileInfo.Remove(vrWorkdocData);
                    }
                }
                // SUCCESS means only that the loop finished; copy failures above are logged but do
                // not change it.
                retVal = ResultCode.SUCCESS;
            }
            // The remaining files had no management file with them, so each one is imported as a
            // new item.
            if (receivedFileInfo.Count > 0)
            {
                // The result is reset and set back to SUCCESS only after this loop ends.
                retVal = ResultCode.UNDEFINED_ERROR;

                // Iterating receivedFileInfo directly is possible here, because this loop changes
                // fields of entries but never removes any.
                foreach (ReceivedFiles info in receivedFileInfo)
                {
                    // 管理ファイルの無いRTFファイルは削除
                    // 口述モジュールでは原本ファイル（RTF）が単独で送られてくるケースが考えられるため
                    // RTFファイルと管理ファイルは対で受信されること
                    if (MyModuleType == ModuleType.TranscriptionModule &&
                        0 == string.Compare(Path.GetExtension(info.receivedFile), ".RTF", true))
                    {
                        logEmailFTP.Info(CLASSNAME, "SaveReceiveFile", "管理ファイルの無いRTFファイル削除");
                        // Any error from the delete is swallowed, so a file that cannot be deleted
                        // does not stop the rest of the batch.
                        try
                        {
                            File.Delete(info.receivedFile);
                        }
                        catch
                        {
                        }
                        continue;
                    }

                    string tmpFileName = Path.GetFileName(info.receivedFile);
                    // guid and stat start as null and stay null when the name has no prefix.
                    string guid = null, stat = null, orgFileName = null;
                    // The GUID taken from the name is kept so the new item can take over the
                    // sender's identity below.
                    if (AnalyzeFileFormat(isMail, tmpFileName, out guid, out stat, out orgFileName))
                    {
                        // As in the first pass, a difference in case alone does not cause a
                        // rename.
                        if (string.Compare(tmpFileName, orgFileName, true) != 0)
                        {
                            string tmpFullPath = Path.Combine(Path.GetDirectoryName(info.receivedFile), orgFileName);
                            // GUID形式のファイル名だったのでファイル名を元に戻す
                            if (File.Exists(tmpFullPath))
                            {
                                File.Delete(tmpFullPath);
                            }
                            File.Move(info.receivedFile, tmpFullPath);
                            info.receivedFile = tmpFullPath;
                        }
                    }

                    // 宛先を解析
                    TransferOperationExec ret = TransferOperationExec.myInstance;
                    RoutingFolder destinationInfo = null;
                    // As in the first pass, an FTP profile takes priority over the sender address
                    // when the destination is chosen.
                    ret.GetRouting(info.FtpProfile != string.Empty ? info.FtpProfile : info.mailFrom, out destinationInfo);
                    // newItemProp is set only by the module branch below that matches the current
                    // module type.
                    WorkItemProperties newItemProp = null;

                    // 重複チェック
                    if (MyModuleType == ModuleType.TranscriptionModule)
                    {
                        FolderReference PCFolderReference = null;
                        FileOperation.Instance.Processor.CreateFolderReference(out PCFolderReference, destinationInfo.Path);
                        // The received file is compared with a file of the same name in the
                        // destination folder.
                        string outputFilePath = Path.Combine(destinationInfo.Path, Path.GetFileName(info.receivedFile));
                        bool sameFilePath = FileOperation.Instance.Processor.IsSameFile(info.receivedFile, outputFilePath, PCFolderReference, out bool isDRA);    // 該当ファイルあり？

                        if (sameFilePath)
                        {
                            string message = string.Format("同一ファイルが存在しています(2)。 受信ファイル:{0}, 出力先:{1}", Path.GetFileName(info.receivedFile), outputFilePath);
                            logEmailFTP.Info(CLASSNAME, "SaveReceiveFile", message);
                            // Clearing the destination skips both the import and the deletion
                            // below, so in this pass a duplicate received file stays where it is.
                            destinationInfo = null;
                        }
                    }

                    // Only the file's own extension is passed as supported, so the item is always
                    // created for this file's type.
                    if (destinationInfo != null)
                    {
                        List<string> supportExtension = new List<string>();
                        // The extension is upper-cased with its dot kept, so '.dss' becomes
                        // '.DSS'.
                        supportExtension.Add((Path.GetExtension(info.receivedFile)).ToUpper());
                        Folder tmpFolder = GetFolder(destinationInfo.Path);
                        // The new item's properties are built from the received file itself, with
                        // the file type that matches the module.
                        if (MyModuleType == ModuleType.DocumentModule)
                        {
                            MakeNewWorkItemPropertyFromOriginalFile(
                                    info.receivedFile,
                                    FoldersTargetFile.Document,
                                    supportExtension,
                                    true,
                                    out newItemProp);
                        }
                        else if (MyModuleType == ModuleType.TranscriptionModule)
                        {
                            MakeNewWorkItemPropertyFromOriginalFile(
                                    info.receivedFile,
                                    FoldersTargetFile.Dictation,
                                    supportExtension,
                                    true,
                                    out newItemProp,
                                    false,
                                    DSSLicenseIDCheck.None);
                        }
                        // Watching is paused before the copy, in the same way as in the first
                        // pass, and resumed in the finally below.
                        tmpFolder.SuspendWatch();
                        try
                        {

                        // dest receives the free name in the target folder, with a '~n' suffix if
                        // the plain name is already taken.
                        string dest = string.Empty;
                        StringBuilder src = new StringBuilder(tmpFolder.TargetPath);
                        src.Append((char)System.IO.Path.DirectorySeparatorChar);
                        src.Append(System.IO.Path.GetFileName(info.receivedFile));
                        GetSequentialName(out dest, src.ToString());
                        WorkItemProperties GNItem;
                        // The copy source is the newly built newItemProp, not data loaded from a
                        // received management file.
                        FileCopyAutoConvert copyObj = new FileCopyAutoConvert(new FolderReference(tmpFolder.TargetPath, tmpFolder.MyFolderType), newItemProp);
                        CfgWfReceive n = null;
                        myOptionmanager.GetCfgWfReceive(out n);
                        if (n != null && n.uiRename == 1 && MyModuleType == ModuleType.TranscriptionModule)
                        {
                            copyObj.RenameFormat = n.arrRenameFormat;
                            copyObj.RenameFormatSeparator = n.uiRenameFormatSeparator;
                        }
                        copyObj.NewName = Path.GetFileName(dest);
                        // A failed copy is only logged; the received file and its management file
                        // are still deleted below.
                        if (copyObj.Execute(false, out GNItem, out _) != ResultCode.SUCCESS)
                        {
                            logEmailFTP.Info(CLASSNAME, "SaveReceiveFile", ERROR_FILE_MOVE);

                        }
                        else
                        {
                            string GNItemFilePath = GNItem.FilePath;
                            // The path is recorded straight after the copy, before the management
                            // update below.
                            retSavedFile.Add(GNItemFilePath);

                            // 管理ファイルと認識用データを保存する
                            WorkItemProperties GNItems = null;
                            lock (tmpFolder.workItemSync)
                            {
                                // The management file is opened by the copied item's file name
                                // inside the target folder, not by the received path.
                                DictationXML gnXml = new DictationXML(Path.Combine(tmpFolder.TargetPath, Path.GetFileName(GNItemFilePath)));
                                gnXml.Lock();
                                try
                                {

                                // If the management data cannot be loaded, nothing is saved or
                                // added, and GNItems stays null.
                                if (gnXml.LoadFromManageFile())
                                {
                                    // If a GUID prefix was present, it replaces the newly created
                                    // GUID, so replies can be matched to the original dictation.
                                    if (!string.IsNullOrEmpty(guid))
                                    {
                                        // The guid string is the 36-character hyphenated hex
                                        // prefix that the regex matched, which is a format the
                                        // Guid constructor accepts.
                                        gnXml.GUID = new Guid(guid);
                                    }

                                    // Here any existing send reservation is reused as the receive
                                    // data, and is only created from the FTP profile or mail data
                                    // when it is absent. This differs from the first pass, which
                                    // clears it.
                                    Delivery rcvInfo = gnXml.SendReservationInfo;
                                    // A new Delivery is built only when no send reservation
                                    // exists, using the FTP profile or the mail fields.
                                    if (rcvInfo == null)
                                    {
                                        rcvInfo = new Delivery();
                                        if (info.FtpProfile != null && info.FtpProfile != string.Empty)
                                        {
                                            rcvInfo.FTP = new FTPData();
                                            rcvInfo.FTP.Profiles = new FTPProfileList(info.FtpProfile);
                                        }
                                        else
                                        {
                                            rcvInfo.EMail = new EMailData();
                                            rcvInfo.EMail.From = info.mailFrom;
                                            rcvInfo.EMail.To = new EMailAddressList(info.MailTo);
                                            rcvInfo.EMail.Cc = new EMailAddressList(info.MailCc);
                                            rcvInfo.EMail.Subject = info.mailSubject;
                                            rcvInfo.EMail.Body = info.mailBody;
                                        }
                                    }
                                    // The time is set even on a reused reservation, replacing
                                    // whatever time it held before.
                                    rcvInfo.DelivDate = DateTime.Now;

                                    if (gnXml.ReceiveInfo == null)
                                    {
                                        gnXml.ReceiveInfo = new Delivery();
                                    }
                                    gnXml.ReceiveInfo = rcvInfo;

                                    if (gnXml.RoutingAttribute == null)
                                    {
                                        gnXml.RoutingAttribute = new ReplyEncryption();
                                    }
                                    // As in the first pass, a routing attribute that came with the
                                    // file takes priority over the stored one.
                                    if (info.routingAttribute != null)
                                    {
                                        gnXml.RoutingAttribute = info.routingAttribute;
                                    }

                                    // 履歴
                                    EditJobHistory his = new EditJobHistory();
                                    his.Editor = new UserInfo(Environment.MachineName, Environment.UserName);
                                    his.Kind = EditJobHistory.JobKind.MailReceive;
                                    his.Category = EditJobHistory.HistoryKind.ROUTING;
                                    his.EditDate = rcvInfo.DelivDate;
                                    his.AdditionalValue = rcvInfo;
                                    // The history queue is handled in the same way as in the first
                                    // pass: it is created if missing, extended and stored back.
                                    Queue<EditJobHistory> hisList = gnXml.EditHistory;
                                    if (hisList == null)
                                    {
                                        hisList = new Queue<EditJobHistory>();
                                    }
                                    hisList.Enqueue(his);
                                    gnXml.EditHistory = hisList;

                                    // 整合性チェック
                                    gnXml.ValidateDictationXML("SaveReceiveFile -2");

                                    if (gnXml.Save())
                                    {
                                        // Reloading after the save gives GNItems the saved state,
                                        // including the GUID restored above.
                                        if (gnXml.LoadFromManageFile(out GNItems))
                                        {
                                            // 暗号化
                                            if (!DssCryptMulti.IsEncrypted(GNItemFilePath, false) && destinationInfo.Encryption)
                                            {
                                                // Encryption follows the same rule as in the first
                                                // pass, driven by the destination's Encryption flag.
                                                FolderReference PCFolderReference = null;
                                                if (GetPCFolderReference(out PCFolderReference, tmpFolder, false) && PCFolderReference != null)
                                                {
                                                    WorkItemProperties retTargetItem = null;
                                                    WorkItemProperties retAdditionalItem;
                                                    FileCopyAutoConvert encEx = new FileCopyAutoConvert(PCFolderReference, GNItems);
                                                    ResultCode ret4 = encEx.Execute(false, out retTargetItem, out retAdditionalItem);
                                                    if (ret4 == ResultCode.SUCCESS)
                                                    {
                                                        GNItems = retTargetItem;
                                                    }
                                                }
                                            }

                                            // The item is added to the folder under workItemSync
                                            // and the management lock.
                                            tmpFolder.AddItem(GNItems, Folder.EventType.Innner);
                                        }
                                    }
                                }

                                // ロックは解除しとく
                                }
                                finally
                                {
                                gnXml.Unlock();
                                }
                            }
                            if (GNItems != null)
                            {
                                // Items imported without a management file are always set to NONE,
                                // unlike the first pass, which checks RecognitionDone.
                                FileOperationUtilities.ChangeDictationProcessStatus(GNItems, DictationProcess.NONE, DictationStatus.RECEIVED, false, true);

                                // ボイスフォルダの処理
                                SetVoiceFolderItem(GNItems);
                            }

                            // Linking here also requires GNItems, because the match below uses
                            // GNItems.GUID.
                            if (MyModuleType == ModuleType.DocumentModule && GNItems != null)
                            {
                                FolderReference recoverySentItemsFolderRef = null;
                                GetFolderFromType(FolderType.SentItem);
                                FileOperation.Instance.GetFolder(out recoverySentItemsFolderRef, FolderType.SentItem);
                                List<DictationReference> targetDictations = null;
                                FileOperation.Instance.GetAllDictations(recoverySentItemsFolderRef, null, out targetDictations);
                                DictationReference targetDictation = null;
                                for (int i = 0; i < targetDictations.Count; i++)
                                {
                                    targetDictation = targetDictations[i] as DictationReference;
                                    // GNItems carries the GUID restored from the name prefix,
                                    // which is what lets a returned document find its sent
                                    // dictation.
                                    if (targetDictation.GUID == GNItems.GUID)
                                    {
                                        CommandSpecification commandSpecification = null;
                                        // Here the link uses the sequential name picked before
                                        // copying, rather than the copied item's actual path as
                                        // the first pass does.
                                        AssociateDocument(dest, recoverySentItemsFolderRef, targetDictation, true, out commandSpecification);
                                        break;
                                    }
                                }
                            }
                        }

                        }
                        finally
                        {
                        if (tmpFolder != null)
                        {
                            // This runs even if the import throws, so the folder is always
                            // resumed.
                            tmpFolder.ResumeWatch();
                        }
                        }

                        // 合致ファイルを削除
                        if (File.Exists(DictationXML.GetManagementFileName(info.receivedFile)))
                        {
                            // The management file that belongs to the received file is removed
                            // too, but only when it exists.
                            File.Delete(DictationXML.GetManagementFileName(info.receivedFile));
                        }
                        // The received file itself is deleted after its import has been attempted.
                        if (!info.receivedFile.Equals(string.Empty))
                        {
                            File.Delete(info.receivedFile);
                        }
                    }
                }
                // SUCCESS here overrides the earlier UNDEFINED_ERROR whenever the loop finishes,
                // even if individual copies failed.
                retVal = ResultCode.SUCCESS;
            }

            // The array holds every copied item path from both passes, in processing order.
            arySaveFile = retSavedFile.ToArray();

            logEmailFTP.Info(CLASSNAME, "SaveReceiveFile", INFO_METHOD_END);

            return retVal;
        }

        // DRAファイル受信時：管理スキーマを初期状態で作成
        private bool CrateNewManageFile(string receivedFile, out WorkItemProperties targetItem, DSSLicenseIDCheck licenseIDCheck)
        {
            // Fresh work-item properties are built for the file according to the module type, with
            // only the file's own upper-cased extension given as supported. Any other module type
            // returns false and a null item.
            bool result = false;

            List<string> supportExtension = new List<string>();
            supportExtension.Add((Path.GetExtension(receivedFile)).ToUpper());

            if (MyModuleType == ModuleType.DocumentModule)
            {
                result = MakeNewWorkItemPropertyFromOriginalFile(receivedFile, FoldersTargetFile.Document, supportExtension, true, out targetItem);
            }
            else if (MyModuleType == ModuleType.TranscriptionModule)
            {
                // The license check option is passed on only in the transcription module.
                result = MakeNewWorkItemPropertyFromOriginalFile(receivedFile, FoldersTargetFile.Dictation, supportExtension, true, out targetItem, false, licenseIDCheck);
            }
            else
            {
                targetItem = null;
                result = false;
            }
            return result;
        }
        // ファイルの解析を行う(メールを受信時のヘッダ情報つきファイルかどうか)
        private bool AnalyzeFileFormat(bool isMail, string fileName, out string originalName)
        {
            // The guid and status found by the full overload are thrown away here; only the
            // stripped name is returned.
            string guid, stat;
            return AnalyzeFileFormat(isMail, fileName, out guid, out stat, out originalName);
        }
        /// <summary>
        /// This always returns true unless parsing throws. A name without the expected prefix comes
        /// back unchanged, with guid and stat left null.
        /// </summary>
        private bool AnalyzeFileFormat(bool isMail, string fileName, out string guid, out string stat, out string originalName)
        {
            guid = null;
            stat = null;
            // The outputs are set before parsing, so a name without a prefix, or one that throws,
            // leaves originalName equal to the name as received.
            originalName = fileName;
            try
            {
                if (isMail)
                {
                    // 口述（メール）：[GUID]_[原本ファイル名]
                    System.Text.RegularExpressions.Regex reg
                        = new System.Text.RegularExpressions.Regex(
                            @"^[0-9a-fA-F]{8}-[0-9a-fA-F]{4}-[0-9a-fA-F]{4}-[0-9a-fA-F]{4}-[0-9a-fA-F]{12}_.+");
                    // A mail name must start with a hyphenated GUID, then an underscore, then at
                    // least one more character.
                    if (!reg.IsMatch(fileName))
                    {
                        return true;
                    }
                    int i = 0;
                    // The first underscore ends the GUID, because the GUID pattern contains none.
                    // For example, a GUID, '_', then 'a_b.dss' gives 'a_b.dss' as the original
                    // name.
                    i = fileName.IndexOf('_');
                    guid = fileName.Substring(0, i);
                    fileName = fileName.Remove(0, i + 1);
                    originalName = fileName;
                }
                else
                {
                    // 校正（FTP）：[GUID]_[ステータス(A-Z)]_[原本ファイル名]               
                    System.Text.RegularExpressions.Regex reg
                        = new System.Text.RegularExpressions.Regex(
                            @"^[0-9a-fA-F]{8}-[0-9a-fA-F]{4}-[0-9a-fA-F]{4}-[0-9a-fA-F]{4}-[0-9a-fA-F]{12}_[a-zA-Z]{1}_.+");
                    // An FTP name has a single-letter status between two underscores after the
                    // GUID.
                    if (!reg.IsMatch(fileName))
                    {
                        return true;
                    }
                    int i = 0;
                    i = fileName.IndexOf('_');
                    guid = fileName.Substring(0, i);
                    fileName = fileName.Remove(0, i + 1);
                    // After the GUID is removed, the next underscore ends the status. For example,
                    // 'A_a_b.dss' gives stat 'A' and the original name 'a_b.dss'.
                    i = fileName.IndexOf('_');
                    stat = fileName.Substring(0, i);
                    fileName = fileName.Remove(0, i + 1);
                    originalName = fileName;
                }
                return true;
            }
            catch (Exception)
            {
                // Returning false tells callers to keep the name as received.
                return false;
            }
        }

        /// <summary>
        /// This returns false for names ending in ".xml.xml", ignoring case, and true for anything
        /// else.
        /// </summary>
        private static bool CheckManagementFileSuffix(string strFilename)
        {
            // Passing null as the culture with ignoreCase true makes the comparison use the
            // current culture.
            if (strFilename.Length >= ".xml.xml".Length &&
                strFilename.EndsWith(".xml.xml", true, null))
            {
                return false;
            }
            return true;
        }


        // 同名ファイルがある場合は連番付きのファイル名を取得
        private static ResultCode GetSequentialName(out string dest, string source)
        {
            // dest starts as the source path, so it comes back unchanged when that name is free or
            // when no free number is found.
            dest = source;
            if (source == null)
            {
                return ResultCode.UNDEFINED_ERROR;
            }
            string souceDir = Path.GetDirectoryName(source);
            string sourceTitle = Path.GetFileNameWithoutExtension(source);
            string sourceExt = Path.GetExtension(source);
            string tmpFilename = (sourceTitle) + (sourceExt);
            // The path is rebuilt from its directory, name and extension, which gives the same
            // file before the existence check.
            string filePath = Path.Combine(souceDir, tmpFilename);
            if (!File.Exists(filePath))
            {
                return ResultCode.SUCCESS;
            }
            ResultCode result = ResultCode.UNDEFINED_ERROR;
            // The numbers 1 to 999998 are tried in order and the first free one is taken. If all
            // of them exist, UNDEFINED_ERROR is returned and dest is still the source path.
            for (int i = 1; i < 999999; i++)
            {
                // For example, if 'report.doc' and 'report~1.doc' both exist, the result is
                // 'report~2.doc' in the same folder.
                string step1Title = (sourceTitle) + "~" + i;
                string tmpFilename2 = (step1Title) + (sourceExt);
                string filePath2 = Path.Combine(souceDir, tmpFilename2);
                if (!File.Exists(filePath2))
                {
                    dest = filePath2;
                    result = ResultCode.SUCCESS;
                    break;
                }
            }
            return result;
        }

        /// <summary>口述_文書受信拡張子チェック設定(口授にしかないオプションスキーマのチェックのため、修文では通らない)</summary>
        internal ResultCode AdjustOptionSetting_DM_ReceiveExtention()
        {
            // This runs only outside the transcription module and only when an option manager is
            // present.
            if (MyModuleType == ModuleType.TranscriptionModule || myOptionmanager == null)
            {
                return ResultCode.UNDEFINED_ERROR;
            }

            // レジストリに設定されている拡張子リストを取得
            ArrayList tmpRegYenList = null;
            // The registry's document extension list is the reference that the options are brought
            // in line with.
            GetSupportExtensions(FoldersTargetFile.Document, out tmpRegYenList);
            // Both the DM and TM versions use the TM "no extension" result code when the registry
            // or the option list is empty.
            if (tmpRegYenList == null || tmpRegYenList.Count == 0)
            {
                return ResultCode.ADJUSTOPTIONSETTING_TM_RECEIVEEXTENTION_NOEXTENTION;
            }

            // オプション設定を取得
            CfgWfReceive tmpCfgWfReceive = null;
            myOptionmanager.GetCfgWfReceive(out tmpCfgWfReceive);
            if (tmpCfgWfReceive == null || tmpCfgWfReceive.cntReceivedDocumentExtensionList == null)
            {
                return ResultCode.ADJUSTOPTIONSETTING_TM_RECEIVEEXTENTION_NOEXTENTION;
            }

            // レジストリに設定されている拡張子リストをチェック値のみに変換
            // 先頭「.」削除、大文字に変換予定
            List<string> tmpRegValList = new List<string>();
            // A registry value is kept only if it has at least two characters and its second
            // character is not '$'. The first character is dropped, so '.doc' becomes 'DOC'.
            foreach (string refer in tmpRegYenList)
            {
                // 修文：値に「$」が含まれるが、拡張子は先頭に「.」を含まない(解析上は出ない)
                if (!string.IsNullOrEmpty(refer) && 2 <= refer.Length
                    && refer.Substring(1, 1) != "$")
                {
                    tmpRegValList.Add(refer.Substring(1).ToUpper());
                }
            }
            // オプション設定内容作成
            ArrayList tmpAddERArray = new ArrayList();
            // Every existing option entry is kept in its order, and the new list starts as a copy
            // of them.
            foreach (CfgWfExtension tmpCfgWfEx in tmpCfgWfReceive.cntReceivedDocumentExtensionList)
            {
                // Registry entries that the options already contain are removed from the list, so
                // only the missing ones are left. Matching ignores case.
                if (tmpRegValList.Contains(tmpCfgWfEx.strName.ToUpper()))
                {
                    tmpRegValList.Remove(tmpCfgWfEx.strName.ToUpper());
                }
                tmpAddERArray.Add(tmpCfgWfEx);
            }
            //オプション設定とレジストリの状態が一致
            if (0 == tmpRegValList.Count)
            {
                // When the options already cover every registry value, nothing is written.
                return ResultCode.SUCCESS;
            }
            //オプション設定にないレジストリの設定値を追加
            foreach (string tmpAddReverStr in tmpRegValList)
            {
                CfgWfExtension tmpAddEX = new CfgWfExtension();
                tmpAddEX.strName = tmpAddReverStr;
                // Missing extensions are added enabled, with uiEnable set to 1, after the existing
                // entries.
                tmpAddEX.uiEnable = 1;
                tmpAddERArray.Add(tmpAddEX);
            }
            // The list is replaced only after all the additions have been made.
            tmpCfgWfReceive.cntReceivedDocumentExtensionList = tmpAddERArray;

            // オプション設定保存
            if (myOptionmanager.SetCfgWfReceive(tmpCfgWfReceive) != OptionManagement.Return.SUCCESS)
            {
                // A failed save is returned as UNDEFINED_ERROR without logging, unlike the TM
                // version.
                return ResultCode.UNDEFINED_ERROR;
            }
            return ResultCode.SUCCESS;
        }

        /// <summary>
        /// This is the transcription version. It adds registry dictation extensions to the same
        /// received-extension list and skips "$" entries and DRA.
        /// </summary>
        internal ResultCode AdjustOptionSetting_TM_ReceiveExtention()
        {
            // This runs only outside the document module and only when an option manager is
            // present.
            if (MyModuleType == ModuleType.DocumentModule || myOptionmanager == null)
            {
                return ResultCode.UNDEFINED_ERROR;
            }

            // レジストリに設定されている拡張子リストを取得
            ArrayList tmpRegYenList = null;
            // Dictation extensions from the registry are read here, not document extensions.
            GetSupportExtensions(FoldersTargetFile.Dictation, out tmpRegYenList);
            if (tmpRegYenList == null || tmpRegYenList.Count == 0)
            {
                return ResultCode.ADJUSTOPTIONSETTING_TM_RECEIVEEXTENTION_NOEXTENTION;
            }

            // オプション設定を取得
            CfgWfReceive tmpCfgWfReceive = null;
            myOptionmanager.GetCfgWfReceive(out tmpCfgWfReceive);
            if (tmpCfgWfReceive == null || tmpCfgWfReceive.cntReceivedDocumentExtensionList == null)
            {
                return ResultCode.ADJUSTOPTIONSETTING_TM_RECEIVEEXTENTION_NOEXTENTION;
            }

            // The existing entries keep their order, and any new ones go after them.
            ArrayList tmpCfgReceivedInfo = tmpCfgWfReceive.cntReceivedDocumentExtensionList;
            List<string> tmpOptValList = new List<string>();
            foreach (CfgWfExtension refer in tmpCfgReceivedInfo)
            {
                // Stored names are compared as they are, without converting their case.
                tmpOptValList.Add(refer.strName);
            }
            // "WMAMP3" is treated as already present, so it is never added from the registry. This
            // comparison is case-sensitive against stored names, unlike the DM version.
            tmpOptValList.Add ("WMAMP3");
            
            ArrayList tmpAddCUREarr = new ArrayList(tmpCfgReceivedInfo);
            // Each registry value is upper-cased and has its leading dots trimmed, so '.dss' gives
            // 'DSS'.
            foreach (string tmprStr in tmpRegYenList)
            {
                // トリム(オプションで使用する形式に変換し、オプションになかったら追加)
                string tmpKC = tmprStr.ToUpper().TrimStart( new char[]{'.'} );

                // Values starting with '$', the value DRA with case ignored, and names already
                // present are all skipped.
                if (!tmpKC.StartsWith("$") && 0 != string.Compare (tmpKC, "DRA", true)
                    && !tmpOptValList.Contains(tmpKC))
                {
                    CfgWfExtension tmpCEx = new CfgWfExtension();
                    tmpCEx.strName = tmpKC;
                    tmpCEx.uiEnable = 1;
                    // New entries are added enabled, in the same way as in the DM version.
                    tmpAddCUREarr.Add(tmpCEx);
                }
            }
            // Unlike the DM version, the list is saved even when nothing was added.
            tmpCfgWfReceive.cntReceivedDocumentExtensionList = tmpAddCUREarr;

            // オプション設定保存
            OptionManagement.Return ret = myOptionmanager.SetCfgWfReceive(tmpCfgWfReceive);
            if (ret != OptionManagement.Return.SUCCESS)
            {
                // A save failure is logged and then returned as UNDEFINED_ERROR.
                Log.Logging.Error(CLASSNAME, "AdjustOptionSetting_TM_ReceiveExtention", "cfgWfReceiveの保存に失敗");
            }

            if (ret != OptionManagement.Return.SUCCESS)
            {
                return ResultCode.UNDEFINED_ERROR;
            }
            return ResultCode.SUCCESS;
        }
    }
}

/*
 * Implements the document commands of FileOperationProcessor: linking a document file to a
 * dictation, removing that link, setting a document's locked (read-only) state, and opening either
 * a document or the document tied to a dictation. Each command checks its references, then, under
 * PCFolderRootSync, resolves the Folder and looks up the item in its WorkItems under that folder's
 * workItemSync. It updates the in-memory WorkItemProperties and the DictationXML management data
 * together. Writes are bracketed by SuspendWatch and ResumeWatch in try/finally, with DictationXML
 * Lock and Unlock nested inside. On success the changed items go to their folders through
 * ChangeItem or AddItem and a SyncNotify change notice is raised, while failures that reach the
 * End label go to NotifySyncCommandError.
 */
namespace DSS.FileOperationLib
{
    using DSS.DictationLib;
    using DSS.DictationXMLLib;
    using DSS.FileOperationLib.Log;
    using DSS.FolderLib;
    using DSS.GUIResourceLib;
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;

    internal partial class FileOperationProcessor
    {
        /// <summary>
        /// 文書をDictationに関連付ける。
        /// </summary>
        /// <param name="documentFile">文書ファイルへのパス</param>
        /// <param name="dictationFolder">Dictationの格納先フォルダへの参照</param>
        /// <param name="dictationRef">文書に関連付けられるDictation</param>
        /// <param name="receivedDocument">受け取り文書として作成するかどうか</param>
        internal ResultCode AssociateDocument(string documentFile, FolderReference dictationFolder, DictationReference dictationRef, bool receivedDocument, out CommandSpecification commandSpec)
        {
            // commandSpec is assigned before any check so the out parameter has a value on every
            // return path, including the early argument failures below.
            commandSpec = new CommandSpecification(true, AsyncCommand.Unknown);
            System.Text.StringBuilder stBuf = null;
            // These argument failures return at once: they are logged but never reach the End
            // label, so NotifySyncCommandError is not called for them.
            if (documentFile == null || dictationFolder == null || dictationRef == null)
            {
                Logging.Error(CLASSNAME, "AssociateDocument", ResultCode.ArgumentObjectNull.ToString());
                return ResultCode.ArgumentObjectNull;
            }
            // Virtual folders are rejected, except TranscriptionistTray, which is the one virtual
            // type allowed to hold the dictation being linked.
            if (this.IsVirtualFolder(dictationFolder.FolderType) && dictationFolder.FolderType != FolderType.TranscriptionistTray)
            {
                Logging.Error(CLASSNAME, "AssociateDocument", ResultCode.ArgumentNotMatch.ToString());
                return ResultCode.ArgumentNotMatch;
            }
            // Each part of TargetPath is null-checked before IsDeviceFolder is asked. A dictation
            // in a device folder cannot be given a document.
            if (dictationFolder.TargetPath != null
                && dictationFolder.TargetPath.PathIs != null
                && IsDeviceFolder(dictationFolder.TargetPath.PathIs))
            {
                Logging.Error(CLASSNAME, "AssociateDocument", ResultCode.ArgumentNotMatch.ToString()
                                                        + " : dictation is Device File");
                return ResultCode.ArgumentNotMatch;
            }
            // The reference is used as WorkItemProperties so its FolderPath, FilePath and
            // VRWorkDoc can be read. A null result here is reported as ArgumentNotMatch, not
            // ArgumentObjectNull.
            WorkItemProperties dictationWP = dictationRef;
            if (dictationWP == null)
            {
                Logging.Error(CLASSNAME, "AssociateDocument", ResultCode.ArgumentNotMatch.ToString());
                return ResultCode.ArgumentNotMatch;
            }
            // Only the source document's existence is checked here. The dictation file is checked
            // later, after logging, so a missing dictation goes through the End notification path.
            if (!File.Exists(documentFile))
            {
                Logging.Error(CLASSNAME, "AssociateDocument", ResultCode.FileNotFound.ToString());
                return ResultCode.FileNotFound;
            }
            Logging.Info(CLASSNAME, "AssociateDocument", Logging.Args(documentFile,
                                                        Logging.Str(dictationFolder.TargetPath),
                                                        dictationRef.FileName));

            // Directory part of the document path, used to decide whether it lies in a managed
            // folder. For example, C:\Docs\report.docx gives C:\Docs. The Substring length is only
            // valid when the path contains a directory separator.
            string documentPath = documentFile.Substring(0, documentFile.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
            // folder ends up as the folder holding the linked document, which is MyDocument for a
            // copied file, and folderSrc as the dictation's folder. End needs both, with
            // documentWP and sourceDictationWP, to publish the change.
            Folder folder = null;
            Folder folderSrc = null;
            WorkItemProperties documentWP = null;
            WorkItemProperties sourceDictationWP = null;
            WorkItemProperties dictationWPCreateNew = null;
            FileInfo fileInfo = null;
            // isCreateNew marks the copy-into-MyDocument path, and IsAlreadyExists marks that a
            // same-named file was replaced there. Together they choose between AddItem and
            // ChangeItem at End.
            bool IsAlreadyExists = false;
            bool isCreateNew = false;

            // 受け取り文書を作成するのに必要
            // （受け取り文書として作成時は、Dictation登録時の一覧項目でなく、音声ファイルのDictmanファイルの内容を元に処理するため）
            try
            {
                // A FileInfo failure here aborts with UpdateClientDataFailed before any file or
                // folder is touched.
                fileInfo = new FileInfo(documentFile);
            }
            catch (Exception e)
            {
                Logging.Error(CLASSNAME, "AssociateDocument", string.Empty, e);
                return ResultCode.UpdateClientDataFailed;
            }
            if (receivedDocument)
            {
                // dictationWPCreateNew stays null unless receivedDocument is true. When set, its
                // typist ID, transcriptionist and transcription dates are later copied onto both
                // the document item and the dictation item.
                MakeNewDocumentPropertyFromManageInfo(fileInfo, out dictationWPCreateNew);
            }

            // res carries the outcome to the End label, which chooses between publishing the
            // change and NotifySyncCommandError.
            ResultCode res = 0;

            // 既に関連付けされているロケーション上に関連付けを試みる
            if (!Folder.IsOnline(dictationWP.FolderPath)
                || !File.Exists(dictationWP.FilePath))
            {
                // An offline dictation folder or a missing dictation file becomes FileNotFound.
                // This skips all work and is reported through NotifySyncCommandError at End.
                res = ResultCode.FileNotFound;
            }
            else
            {
                #region 同一Dictationの別名文書を音声認識して作成した音声認識一時ドキュメントを削除する
                // 音声認識して作成したWordファイルの編集中に、別名保存して文書を作成するとVRWorkDocを削除する
                if (!string.IsNullOrEmpty(dictationWP.VRWorkDoc) && File.Exists(dictationWP.VRWorkDoc))
                {
                    // A leftover voice-recognition work document is removed now that a real
                    // document is being linked. Its reference on the dictation item is cleared
                    // later, at the Judge step.
                    FileInfo vrDocument;
                    try
                    {
                        vrDocument = new FileInfo(dictationWP.VRWorkDoc);
                    }
                    catch (Exception e)
                    {
                        Logging.Error(CLASSNAME, "AssociateDocument", "音声認識して作成した一時ドキュメントの削除", e);
                        return ResultCode.UpdateClientDataFailed;
                    }
                    // A bad VRWorkDoc path aborts the whole association, but a failed delete is
                    // only logged and the association continues.
                    ResultCode resDelVrDocument = FileOperationUtilities.DeleteFile(vrDocument);
                    if (resDelVrDocument != ResultCode.Successed)
                    {
                        Logging.Error(CLASSNAME, "AssociateDocument", "音声認識して作成した一時ドキュメントの削除"
                            + " : " + resDelVrDocument.ToString());
                    }
                }
                #endregion

                // PCFolderRootSync is taken before any folder's workItemSync, the same order every
                // command in this file uses. Keeping that order prevents two commands from waiting
                // on each other's locks.
                lock (this.PCFolderRootSync)
                {
                    #region 管理外フォルダに指定されているなら注意メッセージボックスを表示
                    // A document outside every managed folder is copied into the MyDocument
                    // folder. From then on the copy, not the original, is the file that gets
                    // linked.
                    if (!IsContainedInManagementFolder(documentPath))
                    {
                        isCreateNew = true;
                        string dstFile = "";
                        folder = GetFolderFromType(FolderType.MyDocument);
                        if (folder == null)
                        {
                            Logging.Error(CLASSNAME, "AssociateDocument"
                                                        , ResultCode.UpdateClientDataFailed.ToString());
                            res = ResultCode.UpdateClientDataFailed;
                            goto End;
                        }
                        // Builds the copy target as the MyDocument path plus the source file name.
                        // For example, a target path of D:\MyDoc and a source of C:\Temp\a.docx
                        // give D:\MyDoc\a.docx.
                        stBuf = new System.Text.StringBuilder(folder.TargetPath);
                        stBuf.Append("\\");
                        stBuf.Append(documentFile.Substring(documentFile.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1));
                        dstFile = stBuf.ToString();
                        // When MyDocument already has a file of that name, the user is asked
                        // whether to replace it.
                        if (File.Exists(dstFile))
                        {
                            string message = string.Format(Glossary.GetString(1333), dstFile.Substring(dstFile.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1));
                            DialogResult dlgresult = MessageBox.Show(message, Glossary.GetString(2804), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                            // Answering No returns Successed with nothing linked, no change
                            // notice, and the existing file untouched.
                            if (dlgresult == DialogResult.No)
                            {
                                return ResultCode.Successed;
                            }

                            FileInfo fileInfo2 = null;
                            try
                            {
                                fileInfo2 = new FileInfo(dstFile);
                            }
                            catch (Exception e)
                            {
                                Logging.Error(CLASSNAME, "AssociateDocument", string.Empty, e);
                                return ResultCode.UpdateClientDataFailed;
                            }

                            // The existing file is deleted first so CopyFile writes a fresh one.
                            // If the delete fails, End reports the error and nothing is linked.
                            res = FileOperationUtilities.DeleteFile(fileInfo2);
                            if (res != ResultCode.Successed)
                            {
                                Logging.Error(CLASSNAME, "AssociateDocument", res.ToString());
                                goto End;
                            }

                            // Records that MyDocument already listed a file at this path, so End
                            // sends ChangeItem instead of AddItem.
                            IsAlreadyExists = true;
                        }
                        // Watching is paused for the copy and resumed in finally, so an exception
                        // in CopyFile or the property build cannot leave the folder suspended.
                        folder.SuspendWatch();
                        try
                        {
                        res = ResultCode.Successed;
                        // The FileAccessAuthority for the target is held only while the copy and
                        // the property build run, and is released by using.
                        using (FileAccessAuthority authority = FileAccessAuthority.GetAuthority(dstFile))
                        {
                            res = FileOperationUtilities.CopyFile(fileInfo, dstFile);
                            if (res != ResultCode.Successed)
                            {
                                Logging.Error(CLASSNAME, "AssociateDocument", res.ToString());
                            }
                            else
                            {
                                // documentFile is switched to the copy so the LinkFilePath written
                                // at the Judge step points at the MyDocument file.
                                documentFile = dstFile;
                                try
                                {
                                    // If re-reading the copy fails, res becomes
                                    // UpdateClientDataFailed and the property build is skipped,
                                    // while the copied file stays in MyDocument.
                                    fileInfo = new FileInfo(dstFile);
                                }
                                catch (Exception e)
                                {
                                    Logging.Error(CLASSNAME, "AssociateDocument", string.Empty, e);
                                    res = ResultCode.UpdateClientDataFailed;
                                }
                                if (res == ResultCode.Successed)
                                {
                                    // The new document's properties are built from the dictation's
                                    // data. No WorkItems lookup is made on this path because the
                                    // copy is new.
                                    MakeNewDocumentPropertyFromDictation(fileInfo, dictationWP, "", DateTime.MinValue, out documentWP, true);
                                    if (documentWP == null)
                                    {
                                        Logging.Error(CLASSNAME, "AssociateDocument", "MakeNewDocumentPropertyFromDictation");
                                        res = ResultCode.UpdateClientDataFailed;
                                    }
                                    else
                                    {
                                        // 作成日時の変更を反映させる為
                                        // ファイルへの変更が形跡に現れるまで少し待つ
                                        Thread.Sleep(50);
                                    }
                                }
                            }
                        }
                        }
                        finally
                        {
                        folder.ResumeWatch();
                        }
                        // On success, the managed-folder lookup below is skipped by jumping to
                        // Judge, since documentWP already exists for the copy.
                        if (res != ResultCode.Successed)
                        {
                            goto End;
                        }
                        goto Judge;
                    }
                    #endregion

                    // For a document already inside a managed folder, that folder is used, and its
                    // existing work item is reused when present.
                    folder = GetFolder(documentPath);
                    #region フォルダが見つからない場合
                    if (folder == null)
                    {
                        Logging.Error(CLASSNAME, "AssociateDocument", "Get folder:" + Logging.Str(documentPath));
                        res = ResultCode.UpdateClientDataFailed;
                        goto End;
                    }
                    #endregion
                    // The goto End2 inside the lock still lands within this try, so ResumeWatch
                    // runs on both success and failure.
                    folder.SuspendWatch();
                    try
                    {
                    #region そこに並んでいるファイルや文書の中から見つけられない場合
                    lock (folder.workItemSync)
                    {
                        // Document items are keyed by full file path. A missing item means the
                        // file watcher has not listed the file yet, so a new one is built; an
                        // existing item is overwritten with the dictation's data instead.
                        if (!folder.WorkItems.TryGetValue(documentFile, out documentWP)
                            || documentWP == null)
                        {
                            // FileWatcherでWorkItemが作られていない場合ここに来る
                            MakeNewDocumentPropertyFromDictation(fileInfo, dictationWP, "", DateTime.MinValue, out documentWP, true);
                            if (documentWP == null)
                            {
                                Logging.Error(CLASSNAME, "AssociateDocument", "MakeNewDocumentPropertyFromDictation");
                                res = ResultCode.UpdateClientDataFailed;
                                goto End2;
                            }
                        }
                        else
                        {
                            OverwriteDocumentFromDictation(documentWP, dictationWP, "", DateTime.MinValue, true);
                        }

                        // Only for a received document: the transcription fields taken from the
                        // dictation's management info are copied to the document item and written
                        // into its DictationXML.
                        if (documentWP != null && dictationWPCreateNew != null)
                        {
                            DictationXML dictationXml = new DictationXML(documentWP.FilePath);
                            // The XML is locked before loading and unlocked in finally. If
                            // LoadFromManageFile fails, nothing is changed on the item or saved.
                            dictationXml.Lock();
                            try
                            {
                            if (dictationXml.LoadFromManageFile())
                            {
                                documentWP.TypistID = dictationWPCreateNew.TypistID;
                                documentWP.Transcriptionist = dictationWPCreateNew.Transcriptionist;
                                documentWP.TranscriptionStartedDate = dictationWPCreateNew.TranscriptionStartedDate;
                                documentWP.TranscriptionCompletedDate = dictationWPCreateNew.TranscriptionCompletedDate;
                                dictationXml.TypistID = documentWP.TypistID;
                                dictationXml.Transcriptionist = documentWP.Transcriptionist;
                                dictationXml.TranscriptionStartedDate = documentWP.TranscriptionStartedDate;
                                dictationXml.TranscriptionCompletedDate = documentWP.TranscriptionCompletedDate;
                                dictationXml.ValidateDictationXML("AssociateDocument -1");
                                dictationXml.Save(documentWP);
                            }

                            }
                            finally
                            {
                            dictationXml.Unlock();
                            }
                        }
                    }
                    
                // End2 sits inside the try, so the 50 ms pause always comes before ResumeWatch.
                End2:
                    // documentWPの属性参照を中止しても時間差が発生し、食い違うケースがあるので、 
                    // 中断しないようにする
                    Thread.Sleep(50);
                    }
                    finally
                    {
                    folder.ResumeWatch();
                    }
                    #endregion
                    // A failure on the managed-folder path skips the dictation update entirely, so
                    // the dictation keeps its previous link.
                    if (res != ResultCode.Successed)
                        goto End;

                    #region 条件判別と反映
                    // 主体(音声フォルダ)の変換
                Judge:
                    folderSrc = FileOperation.Instance.Processor.GetFolderAutoJudge(dictationFolder, dictationRef.FilePath);
                    if (folderSrc == null)
                    {
                        Logging.Error(CLASSNAME, "AssociateDocument", "GetFolderAutoJudge");
                        res = ResultCode.UpdateClientDataFailed;
                        goto End;
                    }

                    // Same pattern as for the document folder: watch paused, item updated under
                    // workItemSync, a 50 ms pause at End3, and ResumeWatch in finally.
                    folderSrc.SuspendWatch();
                    try
                    {

                    // 処理対象であるdictationWPの取得
                    lock (folderSrc.workItemSync)
                    {
                        // Dictation items are keyed by IDString. A missing item ends with
                        // UpdateClientDataFailed even though the document side has already been
                        // written.
                        if (!folderSrc.WorkItems.TryGetValue(dictationRef.IDString, out sourceDictationWP)
                            || sourceDictationWP == null)
                        {
                            Logging.Error(CLASSNAME, "AssociateDocument", "Get source folder:" + Logging.Str(documentPath));
                            res = ResultCode.UpdateClientDataFailed;
                            goto End3;
                        }

                        // Links the dictation to documentFile, which on the unmanaged path is the
                        // MyDocument copy. The work document was deleted above, so its reference
                        // is cleared here too.
                        sourceDictationWP.LinkFilePath = documentFile;
                        // 音声認識一時ドキュメントの削除
                        sourceDictationWP.VRWorkDoc = string.Empty;
                        sourceDictationWP.Overdue = false; // documentと関連付けたら、起動アプリケーションを再度出してよい

                        // The management XML is reloaded under its lock and written back with the
                        // link fields, whether or not this is a received document. The
                        // transcription fields are copied only when dictationWPCreateNew exists.
                        DictationXML dictationXml = new DictationXML(dictationRef.IDString);
                        dictationXml.Lock();
                        try
                        {

                        if (dictationXml.LoadFromManageFile())
                        {
                            if (dictationWPCreateNew != null)
                            {
                                sourceDictationWP.TypistID = dictationWPCreateNew.TypistID;
                                sourceDictationWP.Transcriptionist = dictationWPCreateNew.Transcriptionist;
                                sourceDictationWP.TranscriptionStartedDate = dictationWPCreateNew.TranscriptionStartedDate;
                                sourceDictationWP.TranscriptionCompletedDate = dictationWPCreateNew.TranscriptionCompletedDate;
                                dictationXml.TypistID = sourceDictationWP.TypistID;
                                dictationXml.Transcriptionist = sourceDictationWP.Transcriptionist;
                                dictationXml.TranscriptionStartedDate = sourceDictationWP.TranscriptionStartedDate;
                                dictationXml.TranscriptionCompletedDate = sourceDictationWP.TranscriptionCompletedDate;
                            }

                            // 関連付けドキュメントの情報も書く。リロードしたときのため。
                            dictationXml.LinkFilePath = sourceDictationWP.LinkFilePath;
                            dictationXml.VRWorkDoc = sourceDictationWP.VRWorkDoc;
                            dictationXml.ValidateDictationXML("AssociateDocument -2");
                            // ValidateDictationXML is given a tag naming this call site before
                            // each Save, and Save receives the updated dictation item.
                            dictationXml.Save(sourceDictationWP);
                        }

                        }
                        finally
                        {
                        dictationXml.Unlock();
                        }

                        // 音声フォルダ内の更新前の表示を消す為。
                        SetVoiceFolderItem(sourceDictationWP);
                    }
                End3:
                    // 属性情報に変化を与えた後は、必ずこうするルールにする（通知を検知後、属性参照処理が入るため、ロックを中断しない）
                    Thread.Sleep(50);
                    }
                    finally
                    {
                    folderSrc.ResumeWatch();
                    }
                    if (res != ResultCode.Successed)
                        goto End;
                    #endregion
                }
            }
        End:
            // Watcherが無効だった場合の生存確認
            if (res == ResultCode.Successed)
            {
                // These null checks ensure ChangeItem and AddItem are called only with a complete
                // set of folders and items.
                if (documentWP != null && folder != null && sourceDictationWP != null && folderSrc != null)
                {
                    // A copied document is added with AddItem unless a same-named file was
                    // replaced, in which case ChangeItem is used. A document that was already in a
                    // managed folder always goes through ChangeItem.
                    if (isCreateNew)
                    {
                        if (IsAlreadyExists)
                        {
                            folder.ChangeItem(documentWP, Folder.EventType.Innner);
                        }
                        else
                        {
                            folder.AddItem(documentWP, Folder.EventType.Innner);
                        }
                    }
                    else
                    {
                        folder.ChangeItem(documentWP, Folder.EventType.Innner);
                    }

                    // The dictation's folder is told of its changed item as well, so both sides
                    // refresh even when the watcher was inactive.
                    folderSrc.ChangeItem(sourceDictationWP, Folder.EventType.Innner);
                }

                // One change notice is raised per successful association, after the items have
                // been pushed.
                SyncNotify notify = new SyncNotify();
                notify.ChangedItemNotice();
            }
            else
            {
                // Failures that reached End, including FileNotFound from the online check, are
                // reported against the dictation. The early returns above never get here.
                NotifySyncCommandError(res, dictationWP);
            }

            return res;
        }

        /// <summary>
        /// Dictationファイルとの関連付けを解除する
        /// </summary>
        internal ResultCode RemoveAssociateDocument(FolderReference parentFolderRef, DictationReference dictationRef, out CommandSpecification commandSpec)
        {
            // Assigned first so the out parameter has a value on every return.
            commandSpec = new CommandSpecification(true, AsyncCommand.Unknown);

            // Null arguments, and virtual folders other than TranscriptionistTray, return
            // immediately without a sync error notice.
            if (parentFolderRef == null || dictationRef == null)
            {
                Logging.Error(CLASSNAME, "RemoveAssociateDocument", ResultCode.ArgumentObjectNull.ToString());
                return ResultCode.ArgumentObjectNull;
            }
            if (this.IsVirtualFolder(parentFolderRef.FolderType) && parentFolderRef.FolderType != FolderType.TranscriptionistTray)
            {
                Logging.Error(CLASSNAME, "RemoveAssociateDocument", ResultCode.ArgumentNotMatch.ToString());
                return ResultCode.ArgumentNotMatch;
            }
            Logging.Info(CLASSNAME, "RemoveAssociateDocument", Logging.Args(Logging.Str(parentFolderRef.TargetPath),
                                                                                dictationRef.FileName));
            string linkFilePath = "";
            WorkItemProperties dictationWP = null;
            WorkItemProperties documentWP = null;
            Folder linkFolder = null;
            Folder folder = null;

            ResultCode res = ResultCode.Successed;
            // The dictation must be online and present on disk. Otherwise FileNotFound is reported
            // at the end through NotifySyncCommandError.
            if (!Folder.IsOnline(dictationRef.FolderPath)
                || !File.Exists(dictationRef.FilePath))
            {
                res = ResultCode.FileNotFound;
            }
            else
            {
                lock (this.PCFolderRootSync)
                {
                    // The dictation's folder is resolved from the parent reference and the file
                    // path. Its item is then found by IDString under workItemSync, nested inside
                    // PCFolderRootSync.
                    folder = FileOperation.Instance.Processor.GetFolderAutoJudge(parentFolderRef, dictationRef.FilePath);
                    if (folder == null)
                    {
                        Logging.Error(CLASSNAME, "RemoveAssociateDocument", "Get source folder:" + Logging.Str(parentFolderRef.TargetPath));
                        res = ResultCode.UpdateClientDataFailed;
                        goto End;
                    }

                    lock (folder.workItemSync)
                    {
                        #region 条件判別と反映
                        if (!folder.WorkItems.TryGetValue(dictationRef.IDString, out dictationWP)
                            || dictationWP == null)
                        {
                            Logging.Error(CLASSNAME, "RemoveAssociateDocument", "Get item:" + Logging.Str(dictationRef.IDString));
                            res = ResultCode.UpdateClientDataFailed;
                            goto End;
                        }

                        // A dictation with no LinkFilePath has nothing to remove, so the call is
                        // reported as ArgumentNotMatch.
                        if (string.IsNullOrEmpty(dictationWP.LinkFilePath))
                        {
                            // 関連付けられていない
                            Logging.Error(CLASSNAME, "RemoveAssociateDocument", ResultCode.ArgumentNotMatch.ToString());
                            res = ResultCode.ArgumentNotMatch;
                            goto End;
                        }
                        // Watching is paused only after the item is found and known to be linked,
                        // so the earlier gotos never leave the folder suspended.
                        folder.SuspendWatch();
                        try
                        {

                        // The old link is kept before clearing because it is needed below to find
                        // the document's folder and item.
                        linkFilePath = dictationWP.LinkFilePath;
                        dictationWP.LinkFilePath = "";

                        // 関連付けドキュメントの情報も書く。リロードしたときのため。
                        DictationXML dictationXml = new DictationXML(dictationRef.IDString);

                        // The cleared link is written to the management XML so a reload does not
                        // bring it back. If LoadFromManageFile fails, only the in-memory item is
                        // cleared.
                        dictationXml.Lock();
                        try
                        {
                        if (dictationXml.LoadFromManageFile())
                        {
                            dictationXml.LinkFilePath = "";
                            dictationXml.ValidateDictationXML("RemoveAssociateDocument");
                            dictationXml.Save(dictationWP);
                        }

                        }
                        finally
                        {
                        dictationXml.Unlock();
                        }

                        // 音声フォルダ内の更新前の表示を消す為。
                        SetVoiceFolderItem(dictationWP);

                        }
                        finally
                        {
                        // 属性情報に変化を与えた後は、必ずこうするルールにする（通知を検知後、属性参照処理が入るため、ロックを中断しない）
                        folder.ResumeWatch();
                        }
                        if (res != ResultCode.Successed)
                            goto End;
                        #endregion
                    }

                    // The document's folder comes from the old link's directory; for example,
                    // D:\Docs\a.docx gives D:\Docs. The dictation is already unlinked by now, so a
                    // failure from here on leaves it unlinked while the result is
                    // UpdateClientDataFailed.
                    linkFolder = GetFolder(Path.GetDirectoryName(linkFilePath));
                    if (linkFolder == null)
                    {
                        Logging.Error(CLASSNAME, "RemoveAssociateDocument", "Get source folder:" + linkFilePath);
                        res = ResultCode.UpdateClientDataFailed;
                        goto End;
                    }
                    // The document item is looked up under its own folder's lock, which is taken
                    // after the dictation folder's lock has been released.
                    lock (linkFolder.workItemSync)
                    {
                        // Document items are keyed by full path, the same value that was stored as
                        // LinkFilePath.
                        if (!linkFolder.WorkItems.TryGetValue(linkFilePath, out documentWP)
                            || documentWP == null)
                        {
                            Logging.Error(CLASSNAME, "RemoveAssociateDocument", "Get item:" + Logging.Str(linkFilePath));
                            res = ResultCode.UpdateClientDataFailed;
                            goto End;
                        }

                        // 倉庫と関連付けられていた場合は、倉庫から消す
                        RemoveDocumentInfoOfDictationLink(documentWP, true);
                    }
                }
            // Every goto End leaves the locks above. The empty statement gives the label something
            // to mark at the close of the else block.
            End:
                ;
            }
            // Watcherが無効だった場合の生存確認
            if (res == ResultCode.Successed)
            {
                // On success, both the document item and the dictation item are pushed to their
                // folders, and one change notice is raised.
                if (linkFolder != null && documentWP != null && folder != null && dictationWP != null)
                {
                    linkFolder.ChangeItem(documentWP, Folder.EventType.Innner);
                    folder.ChangeItem(dictationWP, Folder.EventType.Innner);
                }

                SyncNotify notify = new SyncNotify();
                notify.ChangedItemNotice();
            }
            else
            {
                // Errors are reported against the dictation reference that was passed in.
                NotifySyncCommandError(res, dictationRef);
            }

            return res;
        }

        /// <summary>
        /// 文書を編集状態（文書ファイルへの排他獲得・解放）を作成する
        /// </summary>
        internal ResultCode EditDocument(DocumentReference targetDocumentRef, out CommandSpecification commandSpec)
        {
            // As in the other commands, commandSpec is set first. This command has no
            // virtual-folder check and needs only the document reference.
            commandSpec = new CommandSpecification(true, AsyncCommand.Unknown);
            ResultCode res = ResultCode.Successed;
            if (targetDocumentRef == null)
            {
                Logging.Error(CLASSNAME, "EditDocument", ResultCode.ArgumentObjectNull.ToString());
                return ResultCode.ArgumentObjectNull;
            }

            DocumentReference docOld = null;

            WorkItemProperties documentWP = null;
            Folder folder = null;
            // An offline folder or a missing file gives FileNotFound, which reaches the error
            // notice at End.
            if (!Folder.IsOnline(targetDocumentRef.FolderPath)
                || !File.Exists(targetDocumentRef.FilePath))
            {
                res = ResultCode.FileNotFound;
            }
            else
            {
                lock (this.PCFolderRootSync)
                {
                    // The folder is derived from the directory of IDString, and the same IDString
                    // is the WorkItems key. The lookup therefore succeeds only when IDString is
                    // the document's full path.
                    folder = GetFolder(Path.GetDirectoryName(targetDocumentRef.IDString));
                    if (folder == null)
                    {
                        Logging.Error(CLASSNAME, "EditDocument", "Get source folder:" + Logging.Str(targetDocumentRef.IDString));
                        res = ResultCode.UpdateClientDataFailed;
                        goto End;
                    }
                    lock (folder.workItemSync)
                    {
                        if (!folder.WorkItems.TryGetValue(targetDocumentRef.IDString, out documentWP)
                            || documentWP == null)
                        {
                            Logging.Error(CLASSNAME, "EditDocument", "Get item:" + Logging.Str(targetDocumentRef.IDString));
                            res = ResultCode.UpdateClientDataFailed;
                            goto End;
                        }
                        // docOld wraps the current item so its lock state can be compared with the
                        // state requested in targetDocumentRef.
                        docOld = new DocumentReference(documentWP);
                        folder.SuspendWatch();
                        try
                        {
                        DictationXML dictationXml = new DictationXML(targetDocumentRef.IDString);

                        dictationXml.Lock();
                        try
                        {
                        // DictXMLのデータファイルが存在すればデータを読み込む
                        dictationXml.LoadFromManageFile();

                        // Only when the requested lock state differs are the file's ReadOnly
                        // attribute changed, the XML flag set, and a lock or unlock entry written
                        // to opearionLog. Otherwise the XML is just reloaded and saved.
                        if (docOld.IsLocked != targetDocumentRef.IsLocked)
                        {
                            docOld.IsLocked = targetDocumentRef.IsLocked;
                            try
                            {
                                // ReadOnly is set or cleared by bit mask, leaving other attributes
                                // as they are; for example, Archive|ReadOnly being unlocked
                                // becomes Archive. Exceptions from reading or setting attributes
                                // are caught, so the XML flag and the log entry still change.
                                FileAttributes attributes = System.IO.File.GetAttributes(docOld.FilePath);
                                if (docOld.IsLocked)
                                {
                                    attributes |= System.IO.FileAttributes.ReadOnly;
                                }
                                else
                                {
                                    attributes &= ~System.IO.FileAttributes.ReadOnly;
                                }

                                System.IO.File.SetAttributes(docOld.FilePath, attributes);
                            }
                            catch (System.Exception)
                            {
                            }

                            dictationXml.IsLocked = targetDocumentRef.IsLocked;

                            if (targetDocumentRef.IsLocked)
                            {
                                this.opearionLog.ItemLocked(documentWP);
                            }
                            else
                            {
                                this.opearionLog.ItemUnlocked(documentWP);
                            }
                        }

                        // 最後にベンダ独自の属性情報をXML化してDictationのデータファイルに書き込み
                        dictationXml.ValidateDictationXML("EditDocument");
                        // The XML is saved from targetDocumentRef, the requested state, rather
                        // than from the stored item.
                        dictationXml.Save(targetDocumentRef);
                        }
                        finally
                        {
                        dictationXml.Unlock();
                        }

                        }
                        finally
                        {
                        // 属性情報に変化を与えた後は、必ずこうする
                        folder.ResumeWatch();
                        }
                    }
                }
            }
        End:
            ;
            // Watcherが無効だった場合の生存確認
            if (res == ResultCode.Successed
                && targetDocumentRef != null && folder != null)
            {
                // The requested reference is what gets pushed to the folder, matching what was
                // just saved to the XML.
                folder.ChangeItem(targetDocumentRef, Folder.EventType.Innner);

                SyncNotify notify = new SyncNotify();
                notify.ChangedItemNotice();
            }
            else
            {
                // Failures here include the folder and item lookups that jump to End from inside
                // the locks.
                NotifySyncCommandError(res, targetDocumentRef);
            }

            return res;
        }

        /// <summary>
        /// 文書を開く
        /// </summary>
        internal ResultCode OpenDocument(FolderReference parentFolderRef, DocumentReference documentRef, out CommandSpecification commandSpec)
        {
            // Unlike the linked-document overload, this one returns Successed even when the file
            // cannot be started.
            commandSpec = new CommandSpecification(true, AsyncCommand.Unknown);
            if (parentFolderRef == null || documentRef == null)
            {
                Logging.Error(CLASSNAME, "OpenDocument", ResultCode.ArgumentObjectNull.ToString());
                return ResultCode.ArgumentObjectNull;
            }
            if (this.IsVirtualFolder(parentFolderRef.FolderType) && parentFolderRef.FolderType != FolderType.TranscriptionistTray)
            {
                Logging.Error(CLASSNAME, "OpenDocument", "Virtual Folder");
                return ResultCode.ArgumentNotMatch;
            }
            Logging.Info(CLASSNAME, "OpenDocument", Logging.Args(Logging.Str(parentFolderRef.TargetPath),
                                                                  documentRef.FileName));
            Folder folder = null;
            WorkItemProperties documentWP = null;
            lock (this.PCFolderRootSync)
            {
                // Folder and item are found under both locks, and the file is started while those
                // locks are still held.
                folder = FileOperation.Instance.Processor.GetFolderAutoJudge(parentFolderRef, documentRef.FilePath);
                if (folder == null)
                {
                    Logging.Error(CLASSNAME, "OpenDocument", "Get source folder:" + Logging.Str(parentFolderRef.TargetPath));
                    return ResultCode.UpdateClientDataFailed;
                }

                lock (folder.workItemSync)
                {
                    if (!folder.WorkItems.TryGetValue(documentRef.IDString, out documentWP) || documentWP == null)
                    {
                        Logging.Error(CLASSNAME, "OpenDocument", "Get item:" + Logging.Str(documentRef.IDString));
                        return ResultCode.UpdateClientDataFailed;
                    }

                    // 暗号化されている場合の処置
                    string filePath = documentWP.FilePath;
                    // Encrypted documents are decrypted first. filePath is passed by ref, so the
                    // path that gets opened is whatever DecryptDocument leaves in it. Only
                    // CryptoFailed stops the open; any other result continues.
                    if (documentWP.IsEncrypted)
                    {
                        string outputFilePathIgnored = string.Empty;
                        ResultCode tmpRes = DecryptDocument(ref filePath, ref outputFilePathIgnored);
                        if (tmpRes == ResultCode.CryptoFailed)
                        {
                            return ResultCode.CryptoFailed;
                        }
                    }

                    // ファイルを開く(相対性は関係なく実施)
                    try
                    {
                        // Process.Start with a file path opens it with the application registered
                        // for its file type.
                        System.Diagnostics.Process.Start(filePath);
                    }
                    catch (Exception e)
                    {
                        // アプリケーション未登録の場合に例外処理が発生するが、失敗終了は行わない
                        Logging.Error(CLASSNAME, "OpenDocument", string.Empty, e);
                    }
                    return ResultCode.Successed;
                }
            }
        }

        /// <summary>
        /// 音声ファイルに関連付けられた文書を開く
        /// </summary>
        internal ResultCode OpenDocument(FolderReference parentFolderRef, DictationReference dictationRef, out CommandSpecification commandSpec)
        {
            // Opens the dictation's voice-recognition work document through a user-chosen copy
            // when one exists; otherwise it opens the linked document.
            commandSpec = new CommandSpecification(true, AsyncCommand.Unknown);
            if (parentFolderRef == null || dictationRef == null)
            {
                Logging.Error(CLASSNAME, "OpenDocument", ResultCode.ArgumentObjectNull.ToString());
                return ResultCode.ArgumentObjectNull;
            }
            if (this.IsVirtualFolder(parentFolderRef.FolderType) && parentFolderRef.FolderType != FolderType.TranscriptionistTray)
            {
                Logging.Error(CLASSNAME, "OpenDocument", "Virtual Folder");
                return ResultCode.ArgumentNotMatch;
            }
            Logging.Info(CLASSNAME, "OpenDocument", Logging.Args(Logging.Str(parentFolderRef.TargetPath),
                                                                dictationRef.FileName));
            Folder folder = null;
            WorkItemProperties dictationWP = null;

            lock (this.PCFolderRootSync)
            {
                folder = FileOperation.Instance.Processor.GetFolderAutoJudge(parentFolderRef, dictationRef.FilePath);
                if (folder == null)
                {
                    Logging.Error(CLASSNAME, "OpenDocument", "Get source folder:" + Logging.Str(parentFolderRef.TargetPath));
                    return ResultCode.UpdateClientDataFailed;
                }
                string filePath = "";
                lock (folder.workItemSync)
                {
                    if (!folder.WorkItems.TryGetValue(dictationRef.IDString, out dictationWP) || dictationWP == null)
                    {
                        Logging.Error(CLASSNAME, "OpenDocument", "Get item:" + Logging.Str(dictationRef.IDString));
                        return ResultCode.UpdateClientDataFailed;
                    }

                    // With neither a link nor a VRWorkDoc there is nothing to open, so the call
                    // returns ArgumentNotMatch.
                    if (string.IsNullOrEmpty(dictationWP.LinkFilePath)
                        && string.IsNullOrEmpty(dictationWP.VRWorkDoc))
                    {
                        // 誰も、関連付けドキュメントを持っていない場合
                        Logging.Error(CLASSNAME, "OpenDocument", ResultCode.ArgumentNotMatch.ToString());
                        return ResultCode.ArgumentNotMatch;
                    }

                    // VRWorkDoc takes priority over LinkFilePath: when both are set, only the
                    // work-document copy flow runs and the link is never opened.
                    if (!string.IsNullOrEmpty(dictationWP.VRWorkDoc))
                    {
                        #region 音声認識して作成した一時ドキュメント作成先を選択させる
                        Logging.Info(CLASSNAME, "OpenDocument", "音声認識一時ドキュメントのあるDictation");
                        try
                        {
                            string caption = Glossary.GetString(1868);
                            string copyConfirmMsg = Glossary.GetString(3502);
                            // Declining either this confirmation or the save dialog below returns
                            // Successed without copying anything.
                            DialogResult copyRes = MessageBox.Show(copyConfirmMsg, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                            if (copyRes != DialogResult.Yes)
                            {
                                return ResultCode.Successed;
                            }

                            Logging.Info(CLASSNAME, "OpenDocument", "音声認識一時ドキュメントのコピー先を選択");
                            SaveFileDialog saveFileDlg = new SaveFileDialog();
                            // The save dialog offers RTF first, then all files. The default file
                            // name and extension come from the work document.
                            string filterRtf = "RTF (*.rtf)|*.rtf";
                            string filterAll = Glossary.GetString(1004) + "(*.*)|*.*";
                            saveFileDlg.Filter = filterRtf + "|" + filterAll;
                            saveFileDlg.DefaultExt = Path.GetExtension(dictationWP.VRWorkDoc);
                            saveFileDlg.FileName = Path.GetFileName(dictationWP.VRWorkDoc);
                            if (saveFileDlg.ShowDialog() != DialogResult.OK)
                            {
                                return ResultCode.Successed;
                            }

                            string savedToPath = saveFileDlg.FileName;
                            Logging.Info(CLASSNAME, "OpenDocument", string.Format("音声認識一時ドキュメントのコピー先: {0}", savedToPath));

                            // The copy overwrites an existing target chosen in the save dialog.
                            // Any exception in this block shows an error box and still returns
                            // Successed.
                            File.Copy(dictationWP.VRWorkDoc, savedToPath, true);

                            Logging.Info(CLASSNAME, "OpenDocument", "コピーしたファイルを開く");
                            System.Diagnostics.Process.Start(savedToPath);
                        }
                        catch (Exception e)
                        {
                            Logging.Error(CLASSNAME, "OpenDocument", "音声認識一時ドキュメントのコピーに失敗", e);
                            MessageBox.Show(Glossary.GetString(3055),
                                            Glossary.GetString(1868),
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return ResultCode.Successed;
                        }
                        return ResultCode.Successed;
                        #endregion
                    }

                    filePath = dictationWP.LinkFilePath;
                    string directoryPath = filePath.Substring(0, filePath.LastIndexOf(System.IO.Path.DirectorySeparatorChar));

                    // 関連付けドキュメントが存在するかどうか確認
                    if (!System.IO.File.Exists(filePath))
                    {
                        // A link to a file that no longer exists returns FileNotFound before any
                        // attempt to start it.
                        Logging.Error(CLASSNAME, "OpenDocument", ResultCode.FileNotFound.ToString());
                        return ResultCode.FileNotFound;
                    }
                }

                // ファイルを開く(相対性は関係なく実施)
                try
                {
                    // The file is started outside workItemSync but still under PCFolderRootSync. A
                    // start failure maps to OpenDocumentNoApplicationError rather than Successed
                    // as in the other overload.
                    System.Diagnostics.Process.Start(filePath);
                }
                catch (Exception e)
                {
                    // アプリケーション未登録の場合に例外処理が発生するため、アプリケーション未登録のエラーとして返す
                    Logging.Error(CLASSNAME, "OpenDocument", string.Empty, e);
                    return ResultCode.OpenDocumentNoApplicationError;
                }
                return ResultCode.Successed;
            }
        }
    }
}

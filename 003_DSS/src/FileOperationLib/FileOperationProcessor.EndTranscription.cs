/*
 * Ends a transcription session and prepares document files linked to dictations. EndTranscription
 * finds the dictation's work item under the folder locks and writes completion or pause data into
 * both the DSS file header and the dictation XML. When the status is neither Normal nor Finished,
 * or the header write fails, it restores the pre-edit state or resets it, then moves a finished
 * dictation to the Finished folder and refreshes any linked document. ReadyToTemplate builds a new
 * document in the MyDocument folder from a template and links it to the dictation, while
 * ReadyToLinkedFile and MoveLinkDocFileToMyDocument move an existing document out of outbox,
 * e-mail, FTP or sent-items folders into MyDocument. Folder watching is suspended around the file
 * writes and resumed in finally blocks, and XML edits run between Lock and Unlock. Two smaller
 * helpers build a dictation reference from a file path and record an instruction comment file name
 * on a dictation.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;

using System.Collections.Generic;
using System.Text;


using System.Xml.Serialization;

// Log
using DSS.FileOperationLib.Log;


using DSS.UtilityLib;

using Option = OptionManagement.OptionManager;
using Path2 = DSS.FileOperationLib.Path2;
using FilenameGenerater = DSS.UtilityLib.FilenameGenerater;

namespace DSS.FileOperationLib
{
	/// <summary>
	/// FileOperationProcessor
	/// </summary>
	internal partial class FileOperationProcessor
	{
		#region Private methods

        /// <summary>
        /// テンプレートファイル登録準備処理
        /// </summary>
        /// <param name="filepath">原稿ファイルのパス</param>
        /// <param name="dictationItem">音声WorkItem</param>
        /// <param name="dictationsFolderManaged">音声Folder</param>
        /// <param name="startedDate">新規音声ファイル作成日時</param>
        /// <param name="transcriptionist">Transcriptionist</param>
        /// <param name="notifyChanged">新規Document、音声Update通知を送る必要があるか</param>
        /// <returns></returns>
        private ResultCode ReadyToTemplate(ref string filepath, DictationLib.WorkItemProperties dictationItem,
            FolderLib.Folder dictationsFolderManaged, DateTime startedDate, string transcriptionist,
            ref uint notifyChanged)
		{
			// templatePath keeps the template's location because filepath is a ref parameter that
			// is overwritten with the generated document path before the template is converted or
			// copied.
			string templatePath = filepath;

			//原稿ファイルのフォルダ取得
			FolderLib.Folder folderDoc = GetFolderFromType(FolderType.MyDocument);
			// Without the MyDocument folder object there is no destination for the new document,
			// so the method fails fatally before anything is written to disk.
			if (folderDoc == null)
			{
                Logging.Error(CLASSNAME, "ReadyToTemplate", "Get folder:" + FolderType.MyDocument.ToString());
				return ResultCode.FileOperationErrFatalError;
			}
			string folderDocMgdPath = folderDoc.TargetPath;

            //mydocumentフォルダが存在しない場合は作成
			FolderLib.Folder folderMyDoumentMgd = GetFolder(folderDocMgdPath);
            // A null result means the MyDocument target path is not yet a managed folder. The
            // directory is created (CreateDirectory does nothing if it already exists on disk) and
            // then registered as a managed subfolder of the MyDocument folder, inheriting its
            // extensions.
            if (folderMyDoumentMgd == null)
            {
                try
                {
                    Directory.CreateDirectory(folderDocMgdPath);
                }
                catch (System.Exception e)
                {
                    Logging.Error(CLASSNAME, "ReadyToTemplate", "Directory.CreateDirectory()", e);
                    return ResultCode.FileOperationErrFatalError;
                }

                //管理対象とする
                if(!MakePCFolderObject(folderDocMgdPath, FoldersTargetFile.Document, FolderType.SubFolder, folderDoc, folderDoc.Extentions, true, out folderMyDoumentMgd))
                {
                    Logging.Error(CLASSNAME, "ReadyToTemplate", "MakePCFolderObject");
                    return ResultCode.FileOperationErrFatalError;
                }

                //管理フォルダに格納
                SetManagedFolder(folderMyDoumentMgd);
                // Registering a new managed folder sets bit 0x02 of the caller's mask. The same
                // bit is OR-ed again on success at the end, so setting it twice changes nothing.
                notifyChanged |= 0x02;
            }

            //原稿ファイルのフルパスを生成
			string newFilePath = Path2.Combine(folderMyDoumentMgd.TargetPath, dictationItem.FileName);
			// Example: a template form.dotx and a dictation named DS1.dss give
			// <MyDocument>\DS1.dotx. ExchangeDocumentsExt then receives that path and its result
			// is used.
			newFilePath = System.IO.Path.ChangeExtension(newFilePath, System.IO.Path.GetExtension(filepath));
            newFilePath = FileOperationUtilities.ExchangeDocumentsExt(newFilePath);

			//同名ファイルがすでに存在する場合は(1),(2)・・・を付けて重複を回避する
        	if (File.Exists(newFilePath))
            {
				FilenameGenerater.GetSequentialName(out newFilePath, newFilePath);
			}

            // From here on filepath is the destination. The caller sees this new path through the
            // ref parameter even when a later step returns an error.
            filepath = newFilePath;

            ResultCode ret = ResultCode.Success;
			DictationLib.WorkItemProperties createdItem = null;
            // Watching on MyDocument stays suspended from file creation until the new item has
            // been added explicitly. The finally block resumes it even when an exception escapes.
            folderMyDoumentMgd.SuspendWatch();
            try
            {
			// The authority object for the new path is held for the whole create-and-register step
			// and is disposed by the using block before watching resumes.
			using (DictationLib.FileAccessAuthority cloze = DictationLib.FileAccessAuthority.GetAuthority(filepath))
			{
                // The extension is upper-cased and compared with == against word2007Extensions.
                // Entries only match when they have the same upper-case form with a leading dot,
                // for example ".DOCX".
                string extension = System.IO.Path.GetExtension(filepath).ToUpper();
                bool word2007flg = false;
                foreach ( string lst in word2007Extensions )
                {
                    if ( lst == extension )
                    {
                        word2007flg = true;
                        break;
                    }
                }

                // For these formats up to three attempts run in order: WordController, then
                // CreateNewWordFile, then a plain copy of the template. Each exception is logged
                // and treated like a false result, so the next attempt still runs.
                if ( word2007flg )
                {
                    //WordControllerを使用して作成
                    bool rc = false;

                    try
                    {
                        rc = WordController.WordCommand.CreateNewXmlDocWordFile(templatePath, filepath);
                    }
                    catch (System.Exception e)
                    {
                        Logging.Error(CLASSNAME, "ReadyToTemplate", "WordCommand.CreateNewXmlDocWordFile", e);
                    }

                    if ( !rc )
                    {
                        try
                        {
                            //WordWrap.dllで作成
                            rc = CreateNewWordFile(templatePath, filepath);
                        }
                        catch (System.Exception e)
                        {
                            Logging.Error(CLASSNAME, "ReadyToTemplate", "FileOperationProcessor.CreateNewWordFile", e);
                        }

                        if ( !rc )
                        {
                            //**作成に失敗した時はテンプレートをコピーする
                            FileOperationUtilities.CopyFile(new System.IO.FileInfo(templatePath), filepath);
                        }
                    }
                }
				else
				{
                    // テンプレートファイルをそのままコピーする
                    FileOperationUtilities.CopyFile(new System.IO.FileInfo(templatePath), filepath);
				}

                //**管理対象情報読み込み
                MakeNewDocumentPropertyFromDictation(new FileInfo(filepath), dictationItem,
                    transcriptionist, startedDate, out createdItem, true);

                //原稿ファイルのWorkItemを作成
                if (createdItem == null)
                {
                    // The created file stays on disk. ret carries the error out of the try block
                    // so watching resumes before the method returns at the check below.
                    Logging.Error(CLASSNAME, "ReadyToTemplate", "MakeNewDocumentPropertyFromDictation");
                    ret = ResultCode.FileOperationErrFatalError;
                }
                else
                {
                    // The new item is added to the folder explicitly, whether the MyDocument
                    // folder was just registered above or was already managed.
                    folderMyDoumentMgd.AddItem(createdItem, FolderLib.Folder.EventType.Innner);
                    System.Threading.Thread.Sleep(50);
                }
			}
            }
            finally
            {
            folderMyDoumentMgd.ResumeWatch();
            }

            // A failure here returns before the dictation's LinkFilePath or XML is touched, so the
            // dictation is left without a link to the new document.
            if (ret != ResultCode.Success)
                return ret;
            
			//音声ファイルの情報を書き換え
            dictationsFolderManaged.SuspendWatch();
            try
            {
			// The in-memory item gets the link first and is then copied into the XML. If
			// LoadFromManageFile fails, the XML file keeps its old contents, but the item and the
			// folder cache still receive the new link through ChangeItem.
			dictationItem.LinkFilePath = filepath;
			var dxml = new DictationXMLLib.DictationXML(dictationItem.FilePath);
			// The XML lock is released in the inner finally, before ChangeItem runs on the
			// dictation folder.
			dxml.Lock();
			try
			{
			if (dxml.LoadFromManageFile())
			{
				dxml.LinkFilePath = dictationItem.LinkFilePath;
				dxml.ValidateDictationXML("ReadyToTemplate");
				dxml.Save(dictationItem);
            }
            }
            finally
            {
            dxml.Unlock();
            }

            //**ItemPropertyのUpdate
            dictationsFolderManaged.ChangeItem(dictationItem, FolderLib.Folder.EventType.Innner);
            // Bit 0x04 records the dictation update. Together with bit 0x02 set below, a caller
            // that passed 0 gets 0x06 back on success.
            notifyChanged |= 0x04;

            //**作成待ち
            System.Threading.Thread.Sleep(50);

            }
            finally
            {
            dictationsFolderManaged.ResumeWatch();
            }
            notifyChanged |= 0x02;
            return ResultCode.Success;
        }

        /// <summary>
        /// 通常の原稿ファイル登録準備処理
        /// </summary>
        /// <param name="filepath">原稿ファイルのパス</param>
        /// <returns></returns>
		private ResultCode ReadyToLinkedFile(ref string filepath)
		{
            //**監視下にあるか調べる
            string folderpath = System.IO.Path.GetDirectoryName(filepath);
			// The document's containing directory must be a managed folder. An unmanaged location
			// is reported as a fatal error and nothing is moved.
			FolderLib.Folder folderUnderSurveillance = GetFolder(folderpath);
		    if (folderUnderSurveillance == null)
			{
                Logging.Error(CLASSNAME, "ReadyToLinkedFile", "Get source folder:" + Logging.Str(folderpath));
                return ResultCode.FileOperationErrFatalError;
			}

            //**ファイルをMyDocumentにMoveして、SourceFolderと関連づける
			string newFilepath = MoveLinkDocFileToMyDocument(filepath, folderUnderSurveillance);
			// An empty result means the document was not moved: wrong folder type, no MyDocument
			// folder or reference, item not cached, or failed copy. The caller's path then stays
			// as given, and the method still reports Success.
			if (!string.IsNullOrEmpty(newFilepath))
				filepath = newFilepath;

			return ResultCode.Success;
		}

		/// <summary>
		/// 原稿ファイルをMyDocumentフォルダに移動する
		/// </summary>
		private string MoveLinkDocFileToMyDocument(string linkDocFilePath, FolderLib.Folder documentsFolderManaged)
		{
		    // An empty string is the "not moved" result for every early exit. It becomes the new
		    // file path only after a successful copy.
		    var ret = string.Empty;
		    // Only documents in the outbox, e-mail, FTP or sent-items folders are relocated.
		    // Documents in any other folder type return empty immediately without touching the
		    // disk.
		    if (documentsFolderManaged.MyFolderType != FolderType.DocumentOutBox
		        && documentsFolderManaged.MyFolderType != FolderType.DocumentEMail
		        && documentsFolderManaged.MyFolderType != FolderType.DocumentFTP
		        && documentsFolderManaged.MyFolderType != FolderType.SentItem) return ret;
		    //**MyDocumentFolderを取得
		    FolderLib.Folder folderMyDocument = GetFolderFromType(FolderType.MyDocument);
		    if (folderMyDocument == null)
		    {
		        return ret;
		    }

		    //**保存先はFolderのTargetPath
		    FolderLib.FolderReference destinationRef;
		    // The copy destination is the reference built from the MyDocument folder. A null
		    // reference means there is no target, so nothing is copied.
		    GetPCFolderReference(out destinationRef, folderMyDocument, false);
		    if (destinationRef == null)
		    {
		        return ret;
		    }

		    //**Copyするオブジェクトを取得
		    DictationLib.WorkItemProperties itemToMove = GetWorkItemPropertiesFromCache(
		        documentsFolderManaged, linkDocFilePath);
		    // The document must already be in the source folder's cache under its full file path.
		    // Otherwise there is nothing to copy and the empty result is returned.
		    if (itemToMove == null)
		    {
		        return ret;
		    }

		    //**MyDocumentへコピー
		    documentsFolderManaged.SuspendWatch();
		    // Both the source and the destination folder stay unwatched from the copy through the
		    // cache updates. They resume in the finally block below.
		    folderMyDocument.SuspendWatch();
		    try
		    {

		    var fileCopy = new FileCopyAutoConvert(destinationRef, itemToMove)
		    {
		        UpdateProgress = null,
		        ConvertFormat = OptionManagement.AudioFormat.None
		    };

		    DictationLib.WorkItemProperties pDestinationItem = null;
		    DictationLib.WorkItemProperties pSourceItem = null;
		    // On copy failure an empty string is returned after both folders resume watching.
		    if (fileCopy.Execute(false, out pDestinationItem, out pSourceItem) != ResultCode.Success)
		    {
		        //**失敗はそのまま
		        documentsFolderManaged.ResumeWatch();
		        folderMyDocument.ResumeWatch();
		        return ret;
		    }
		    // From this point the new file's path is the return value. None of the later steps set
		    // it back to empty.
		    ret = pDestinationItem.FilePath;

		    //**Start/EndSetting
		    pDestinationItem.DictationProcess = DictationProcess.Finished;
		    // The moved document is marked Finished with status NotRequired, and the full XML is
		    // written with SaveAllLocked before any cache changes are made.
		    pDestinationItem.DictationStatus = DictationStatus.NotRequired;
		    var xml = new DictationXMLLib.DictationXML(pDestinationItem.FilePath, pDestinationItem.ObjectKind);
		    xml.SaveAllLocked(pDestinationItem);

		    // Under the source folder's lock, both the source item returned by the copy (when
		    // there is one) and the cached original are removed from the source folder.
		    lock (documentsFolderManaged.workItemSync)
		    {
		        if (pSourceItem != null)
		        {
		            documentsFolderManaged.DeleteItem(pSourceItem, FolderLib.Folder.EventType.Innner);
		        }
		        documentsFolderManaged.DeleteItem(itemToMove, FolderLib.Folder.EventType.Innner);
		    }
		    lock (folderMyDocument.workItemSync)
		    {
		        // The destination item is added to MyDocument. UpdateLinkedItemTargetFile then
		        // receives the old item and the new path while MyDocument's lock is still held,
		        // and its doChange output is not read.
		        folderMyDocument.AddItem(pDestinationItem, FolderLib.Folder.EventType.Innner);
		        bool doChange;
		        UpdateLinkedItemTargetFile(itemToMove, pDestinationItem.FilePath, out doChange);
		    }
		    }
		    finally
		    {
		    documentsFolderManaged.ResumeWatch();
		    folderMyDocument.ResumeWatch();
		    }

		    // A change notice is sent only on the success path, after both folders have resumed
		    // watching.
		    var snc = new SyncNotify();
		    snc.ChangedItemNotice();
		    return ret;
		}

		#endregion Private methods

		#region Internal-Public methods

        /// <summary>
        /// 原稿を関連付けることができるのは音声取り戻し、文字起こし中、リジェクトのときのみ
        /// </summary>
        /// <param name="targetDictationRef"></param>
        /// <param name="status"></param>
        /// <param name="dictationPassword"></param>
        /// <param name="commandSpec"></param>
        /// <returns></returns>
        public ResultCode EndTranscription(DictationLib.DictationReference targetDictationRef, DictationStatus status, string dictationPassword, out CommandSpecification commandSpec)
		{
			//**戻り値がまだなしのCommand
			commandSpec = new CommandSpecification(true, AsyncCommand.Unknown);

            // commandSpec was assigned before any check, so this return and every later return
            // leave it set.
            if(targetDictationRef == null)
            {
                Logging.Error(CLASSNAME, "EndTranscription", ResultCode.FileOperationErrInvalidArgument.ToString());
                return ResultCode.FileOperationErrInvalidArgument;
            }

            // Only the transcription module may end a transcription. Other module types fail here
            // before any file or cache is changed.
            if(this.MyModuleType != ModuleType.TranscriptionModule)
            {
                Logging.Error(CLASSNAME, "EndTranscription", ResultCode.FileOperationErrInvalidModuleType.ToString());
                return ResultCode.FileOperationErrInvalidModuleType;
            }

            // EndTrascription呼び出し直後のログ。
            Logging.Info(CLASSNAME, "EndTranscription",
                string.Format("EndTranscriptionを開始 : {0}", targetDictationRef.FileName));

            // 原稿ファイルが途中で消されてしまった時のエラー処理
            if (File.Exists(targetDictationRef.FilePath) == false)
            {
                // A missing dictation file shows a modal warning box before returning. The call
                // blocks on the calling thread until the user dismisses it.
                Logging.Error(CLASSNAME, "EndTranscription",
                    ResultCode.FileOperationErrSourceFileNotFound.ToString());
                var message = GUIResourceLib.Glossary.GetString(3396);
                var title = GUIResourceLib.Glossary.GetString(1158);
                MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return ResultCode.FileOperationErrSourceFileNotFound;
            }

            Logging.Info(
                CLASSNAME, "EndTranscription", Logging.Args(targetDictationRef.FilePath, status));

            //**EventFileのDateListへ
            DateTime completedDate = DateTime.Now;
            // rejectOrCommentLink becomes true only when routing of the linked document succeeds.
            // Later it stops dictation fields from being copied into the document.
            bool rejectOrCommentLink = false;
            // The linked-document step runs only for a Finished request on an unlocked reference.
            // Normal and other statuses go straight to the header update below.
            if (status == DictationStatus.Finished && !targetDictationRef.IsLocked)
            {
                DictationLib.WorkItemProperties wip = null;
                // The locks are taken root first, then folder, the same order used for the main
                // update later in this method.
                lock (PCFolderRootSync)
                {
                    FolderLib.Folder folder = GetFolder(targetDictationRef.FolderPath);
                    lock (folder.workItemSync)
                    {
                        wip = GetWorkItemPropertiesFromCache(folder, targetDictationRef.FilePath);
                    }
                }

                if (wip == null)
                {
                    Logging.Error(CLASSNAME, "EndTranscription",
                        "tempItemがnullです.");
                    return ResultCode.FileOperationErrFatalError;
                }

                //音声にリンクされているドキュメントがあるか
                if (!string.IsNullOrEmpty(wip.LinkFilePath))
                {
                    //ドキュメントのフォルダを特定する
                    FolderLib.Folder folderDoc = GetFolderFromPath(Path.GetDirectoryName(wip.LinkFilePath));
                    // A document outside any managed folder skips this XML update, but the routing
                    // call below still runs.
                    if (folderDoc != null)
                    {
                        //ドキュメントSuspend
                        folderDoc.SuspendWatch();
                        try
                        {
                        lock (folderDoc.workItemSync)
                        {
                            DictationLib.WorkItemProperties workItem = null;

                            // The document folder's cache is keyed by the document's full path,
                            // the same value stored in the dictation's LinkFilePath.
                            if (!folderDoc.WorkItems.TryGetValue(wip.LinkFilePath, out workItem) || workItem == null)
                            {
                                Logging.Error(CLASSNAME, "EndTranscription",
                                    "Get item:" + Logging.Str(wip.LinkFilePath));
                            }
                            else
                            {
                                //ドキュメントのDictationXMLを書き換え
                                var dxml = new DictationXMLLib.DictationXML(wip.LinkFilePath,
                                    DictationXMLLib.WorkItemKind.Document);
                                if (dxml != null)
                                {
                                    dxml.Lock();
                                    try
                                    {
                                    if (dxml.LoadFromManageFile())
                                    {
                                        // The same completedDate captured before this block goes
                                        // to the document, the dictation and the history entry.
                                        // All three carry one identical timestamp.
                                        workItem.TranscriptionCompletedDate = completedDate;
                                        dxml.TranscriptionCompletedDate = completedDate;
                                        dxml.ValidateDictationXML("EndTranscription -1");
                                        dxml.Save(workItem);
                                    }
                                    }
                                    finally
                                    {
                                    dxml.Unlock();
                                    }
                                }

                                //ドキュメント情報をUpdate
                                folderDoc.ChangeItem(workItem, FolderLib.Folder.EventType.Innner);
                            }
                        }

                        //**DictationXMLのWriteを待つ
                        System.Threading.Thread.Sleep(50);

                        }
                        finally
                        {
                        //ドキュメントResume
                        folderDoc.ResumeWatch();
                        }

                        //ドキュメントに通知
                        var snc = new SyncNotify();
                        snc.ChangedItemNotice();
                    }

                    // Routing outcomes: Success marks the link as routed. An ownership-move
                    // refusal downgrades status to Normal, so the dictation is committed as paused
                    // and never moved to Finished. Any other code is ignored and processing
                    // continues as Finished.
                    ResultCode rc = MoveLinkDocumentForRouting(ref wip, dictationPassword);
                    if (rc == ResultCode.Success)
                    {
                        rejectOrCommentLink = true;
                    }
                    else if(rc == ResultCode.FileOperationErrOwnershipTagMove)
                    {
                        //移動しないだけでそれ以上は失敗ではない
                        status = DictationStatus.Normal;
                    }
                    // wip is passed by ref to the routing call, so the reference is rebuilt from
                    // it. The folder path, IDString and link used below then come from the item as
                    // routing left it.
                    targetDictationRef = new DictationLib.DictationReference(wip);
                }
            }

            //WorkItemを特定して、StatusWordを書きかえていく
			DssFormat.DssHeaderResult dssHeaderResult = DssFormat.DssHeaderResult.Success;
			// retByManage carries the final result. dssHeaderResult keeps the last header write
			// result, which decides rollback, whether the XML is saved, and whether the dictation
			// may move.
			ResultCode retByManage = ResultCode.Success;
			FolderLib.Folder folderSource = null;
			string fullpathToEdit = "";
			DictationLib.WorkItemProperties workItemToEdit = null;

		    lock (PCFolderRootSync)
		    {
		        // PCFolderRootSync is held from here to the end of the method, including the move
		        // to Finished and the linked-document update. The dictation is looked up by
		        // IDString.
		        folderSource = GetFolder(targetDictationRef.FolderPath);
		        if (folderSource == null)
		        {
		            Logging.Error(CLASSNAME, "EndTranscription",
		                "Get source folder:" + Logging.Str(targetDictationRef.IDString));
		            return ResultCode.FileOperationErrFatalError;
		        }
		        lock (folderSource.workItemSync)
		        {
		            if (!folderSource.WorkItems.TryGetValue(targetDictationRef.IDString, out workItemToEdit)
		                || workItemToEdit == null)
		            {
		                Logging.Error(CLASSNAME, "EndTranscription",
		                    "Get item:" + Logging.Str(targetDictationRef.IDString));
		                return ResultCode.FileOperationErrFatalError;
		            }
		            /**
		             * DssHeaderControl の例外は送出させずに、LastErrorで結果を判定する。
		             */
		            DssFormat.DssHeaderControl.EnableThrowException = false;
		            // Source folder watching is suspended for the header and XML writes. The outer
		            // finally resumes it after the 50 ms wait.
		            folderSource.SuspendWatch();
		            try
		            {

                    //編集終了日や編集者情報をTranscriptionHistoryにCommit
		            DictationXMLLib.DictationXML wxml = null;
		            bool createHeader = false;
                    bool headerOpenedSuccess = false;
		            fullpathToEdit = workItemToEdit.FilePath;

				    wxml = new DictationXMLLib.DictationXML(fullpathToEdit);
				    wxml.Lock();
				    // wxmlLocked records whether the normal path already released the XML lock, so
				    // the finally block unlocks only when an exception came first.
				    bool wxmlLocked = true;
				    try
				    {
                    wxml.LoadFromManageFile();	//**rebuilding時のPathは自身のPathのまま構わない

                    //**outOfMarch対策（RO状態でAV作成してから、本プロセス開始のパターン用）
				    using (DssFormat.DssHeaderControl hc = DssFormat.DssHeaderControl.GetHeaderControl(fullpathToEdit, false))
				    {
				        // A null header control, or one with no header, leaves headerOpenedSuccess
				        // false. All header writes below are then skipped, dssHeaderResult stays
				        // Success, and only the XML and the cache change.
				        createHeader = hc != null;
				        DssFormat.DssHeaderInfo hi = new DssFormat.DssHeaderInfo();
				        if (createHeader && hc.HasHeader)
				        {
				            hi.TypistID = hc.TypistID;
				            hi.StatusWord = hc.StatusWord;
				            hi.ProcessWord = hc.ProcessWord;
                            headerOpenedSuccess = true;
				        }

						// ヘッダ書換えのため属性を変更する。
						bool setAttrReadOnly = createHeader && hc.AttributeFlag == DssFormat.DssAttributeFlag.MSAttrROFlag;

				        // Two read-only layers are handled separately: the DSS header's own
				        // attribute flag and the file-system ReadOnly attribute. Both are cleared
				        // before the header writes and restored right after them.
				        bool removeReadOnly = false;
				        FileAttributes attribute;
				        if (FileOperationUtilities.GetFileFileAttributes(fullpathToEdit, out attribute))
				        {
				            removeReadOnly = (attribute & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
				        }

				        // Normal (pause) and Finished (completion) both commit the edit and add a
				        // history entry. Only Finished stamps the completion date and copies the
				        // link path.
				        if (status == DictationStatus.Normal || status == DictationStatus.Finished)
				        {
				            //終了時刻記録
				            if (status == DictationStatus.Finished)
				            {
				                workItemToEdit.TranscriptionCompletedDate = completedDate;
				                wxml.TranscriptionCompletedDate = workItemToEdit.TranscriptionCompletedDate;
				                // The link path comes from targetDictationRef, which was rebuilt
				                // from the routed item when routing ran above.
				                workItemToEdit.LinkFilePath = targetDictationRef.LinkFilePath;
					            wxml.LinkFilePath = workItemToEdit.LinkFilePath;
				            }

				            //もし読込失敗状態になっていたとしても編集終了処理をしたので正常化します。
				            if (wxml.RebuildManagefile == 1)
				            {
				                wxml.RebuildManagefile = 9;
				            }

				            //ItemPropertyの変更
				            workItemToEdit.DictationProcess = DictationProcess.Finished;
                            workItemToEdit.DictationStatus = (status == DictationStatus.Finished) ? DictationStatus.Finished : DictationStatus.Normal;
				            // hi is passed by ref, and the status and process words written to the
				            // header below are read from hi after this call.
				            UpdateDictationProcessStatus(workItemToEdit, headerOpenedSuccess, ref hi, true, wxml);

				            //点数履歴登録(TRA)
				            if (workItemToEdit.EditHistory == null)
				            {
				                // A null history queue is created on first use. Each pass adds one
				                // entry, and the whole queue is assigned to the XML.
				                workItemToEdit.EditHistory = new Queue<EditJobHistory>();
				            }
				            var editJobHistory = new EditJobHistory();
				            editJobHistory.Editor = new UserInfo(Environment.MachineName, Environment.UserName);
				            editJobHistory.EditDate = completedDate;
				            if (status == DictationStatus.Finished)
				            {
				                editJobHistory.Kind = EditJobHistory.JobKind.TransCompleted;
				            }
				            else
				            {
				                editJobHistory.Kind = EditJobHistory.JobKind.TransPaused;
				            }
				            editJobHistory.Category = EditJobHistory.HistoryKind.CommitOnly;
				            workItemToEdit.EditHistory.Enqueue(editJobHistory);
				            wxml.EditHistory = workItemToEdit.EditHistory;

				            //後で書き戻す
				            if (headerOpenedSuccess)
				            {
				                if (removeReadOnly) FileOperationUtilities.RemoveReadOnlyAttribute(fullpathToEdit);
				                if (setAttrReadOnly) hc.AttributeFlag = DssFormat.DssAttributeFlag.None;
				                hc.StatusWord = hi.StatusWord;
				                // Header writes go in the order StatusWord, ProcessWord, TypistID.
				                // The sequence stops at the first write that leaves LastError
				                // other than Success.
				                if (hc.LastError == DssFormat.DssHeaderResult.Success)
				                {
				                    hc.ProcessWord = hi.ProcessWord;
				                    if (hc.LastError == DssFormat.DssHeaderResult.Success)
				                    {
				                        hc.TypistID = hi.TypistID;
				                    }
				                }

				                // LastError is captured before the attributes are restored, so
				                // restoring them cannot change dssHeaderResult.
				                dssHeaderResult = hc.LastError;
				                if (setAttrReadOnly) hc.AttributeFlag = DssFormat.DssAttributeFlag.MSAttrROFlag;
				                if (removeReadOnly) FileOperationUtilities.AddReadOnlyAttribute(fullpathToEdit);
				            }
				        }

				        //必要に応じてPauseに戻す(ヘッダのうえで編集開始の事実がないことにしておく)
                        if (status != DictationStatus.Normal && status != DictationStatus.Finished || dssHeaderResult != DssFormat.DssHeaderResult.Success)
				        {
				            // Reached for statuses other than Normal or Finished, or after a
				            // header failure, because && binds tighter than ||. The saved pre-edit
				            // state is restored only when it belongs to the same file name.
				            // Otherwise the item is reset to Unknown process with a minimum start
				            // date, an empty typist ID and the current machine user as
				            // transcriptionist.
				            if (previousDictationInfo != null
                                && previousDictationInfo.FileName == targetDictationRef.FileName)
				            {
				                workItemToEdit.DictationProcess = previousDictationInfo.Process;
				                workItemToEdit.DictationStatus = previousDictationInfo.Status;
				                UpdateDictationProcessStatus(workItemToEdit, headerOpenedSuccess, ref hi, true, wxml);

                                workItemToEdit.TranscriptionStartedDate = previousDictationInfo.TranscriptionStartedDate;
                                wxml.TranscriptionStartedDate = workItemToEdit.TranscriptionStartedDate;

				                workItemToEdit.Transcriptionist = previousDictationInfo.Transcriptionist;
				                wxml.Transcriptionist = workItemToEdit.Transcriptionist;

				                workItemToEdit.TypistID = previousDictationInfo.TypistID;
				                UpdateDictationTypsitID(workItemToEdit, headerOpenedSuccess, ref hi, true, wxml);
				            }
				            else
				            {
				                workItemToEdit.DictationProcess = DictationProcess.Unknown;
				                workItemToEdit.DictationStatus = DictationStatus.Finished;
				                UpdateDictationProcessStatus(workItemToEdit, headerOpenedSuccess, ref hi, true, wxml);

				                workItemToEdit.TranscriptionStartedDate = System.DateTime.MinValue;
                                wxml.TranscriptionStartedDate = workItemToEdit.TranscriptionStartedDate;

				                workItemToEdit.Transcriptionist = new UserInfo(Environment.MachineName, Environment.UserName);
				                wxml.Transcriptionist = workItemToEdit.Transcriptionist;

				                workItemToEdit.TypistID = string.Empty;
				                UpdateDictationTypsitID(workItemToEdit, headerOpenedSuccess, ref hi, true, wxml);
				            }

				            //点数履歴登録
				            if (workItemToEdit.EditHistory == null)
				            {
				                workItemToEdit.EditHistory = new Queue<EditJobHistory>();
				            }
				            // For a Finished request whose header write failed, the queue ends
				            // with two new entries, TransCompleted followed by TransPaused, both
				            // stamped with completedDate.
				            var editJobHistory = new EditJobHistory();
				            editJobHistory.Editor = new UserInfo(Environment.MachineName, Environment.UserName);
				            editJobHistory.EditDate = completedDate;
		                    editJobHistory.Kind = EditJobHistory.JobKind.TransPaused;
		                    editJobHistory.Category = EditJobHistory.HistoryKind.CommitOnly;
					        workItemToEdit.EditHistory.Enqueue(editJobHistory);
					        wxml.EditHistory = workItemToEdit.EditHistory;

					        //後で書き戻す
				            if (headerOpenedSuccess)
				            {
				                if(removeReadOnly) FileOperationUtilities.RemoveReadOnlyAttribute(fullpathToEdit);
								if(setAttrReadOnly) hc.AttributeFlag = DssFormat.DssAttributeFlag.None;
				                hc.StatusWord = hi.StatusWord;
				                if (hc.LastError == DssFormat.DssHeaderResult.Success)
				                {
				                    hc.ProcessWord = hi.ProcessWord;
				                    if (hc.LastError == DssFormat.DssHeaderResult.Success)
				                        hc.TypistID = hi.TypistID;
				                }

				                // dssHeaderResult takes whatever LastError holds after the
				                // rollback writes, replacing the value from the first attempt.
				                // That value then decides whether the XML is saved and whether the
				                // dictation moves.
				                dssHeaderResult = hc.LastError;
								if (setAttrReadOnly) hc.AttributeFlag = DssFormat.DssAttributeFlag.MSAttrROFlag;
								if (removeReadOnly) FileOperationUtilities.AddReadOnlyAttribute(fullpathToEdit);


                                // SyncHeaderToInstructionComment is called only on the rollback
                                // path, and only when the header was opened.
                                SyncHeaderToInstructionComment(workItemToEdit);
				            }
				        }

				        // The XML is saved and the voice-folder item set only when the last header
				        // result is Success. Otherwise the in-memory changes are not written to
				        // the XML, but ChangeItem below still pushes them to the folder cache.
				        if (dssHeaderResult == DssFormat.DssHeaderResult.Success)
				        {
				            /*
				             * いろいろと変更を行ったので、最後にWriteしておく
				             */
				            wxml.ValidateDictationXML("EndTranscription -2");
				            wxml.Save(workItemToEdit);
                            SetVoiceFolderItem(workItemToEdit);
				        }

				        wxml.Unlock();
				        wxmlLocked = false;

				        //wxml.Unlock()より下に書く
				        DeviceFlush(workItemToEdit);

                        // ChangeItem fires here for pauses, rollbacks and header failures. For a
                        // Finished request with a clean header it is left to the move step, which
                        // raises it itself when the move is refused, fails or is not needed.
                        if (status != DictationStatus.Finished || dssHeaderResult != DssFormat.DssHeaderResult.Success)
				            folderSource.ChangeItem(workItemToEdit, FolderLib.Folder.EventType.Innner);
				    }
				    }
				    finally
				    {
				        if (wxmlLocked)
				        {
				            wxml.Unlock();
				        }
				    }
				    //**DictationXMLのWriteを待つ
				    System.Threading.Thread.Sleep(50);
				    }
				    finally
				    {
				    folderSource.ResumeWatch();
				    }
		        }

		        //フォルダ移動して、Status書き換え
		        if (retByManage == ResultCode.Success)
		        {
		            // A move to Finished needs a clean header write, a Finished status, and a
		            // source that is not already the Finished folder.
		            if (dssHeaderResult == DssFormat.DssHeaderResult.Success)
		            {
		                if (status == DictationStatus.Finished && folderSource.MyFolderType != FolderType.Finished)
		                {
		                    ResultCode returedFromTranscript = MoveDictationOnFinished(folderSource.TargetPath,
                                workItemToEdit, true);
		                    if (returedFromTranscript == ResultCode.Success)
		                    {
		                        Logging.Info(CLASSNAME, "EndTranscription",
		                            string.Format("{0} を Finishedフォルダへ移動しました.", workItemToEdit.FileName));
		                        retByManage = returedFromTranscript;
		                    }
		                    else if (returedFromTranscript == ResultCode.FileOperationErrOwnershipTagMove)
		                    {
		                        //**Ownership違反はMove失敗としない
		                        Logging.Warn(CLASSNAME, "EndTranscription",
		                            string.Format(
		                                "{0} は 「Ownershipによる移動制限」または「AutoCollectionがOff」のため移動しませんでした.",
		                                workItemToEdit.FileName));
		                        if (folderSource != null && workItemToEdit != null)
		                        {
		                            folderSource.ChangeItem(workItemToEdit, FolderLib.Folder.EventType.Innner);
		                        }
		                        // An ownership-tag refusal leaves the dictation where it is and
		                        // still counts as Success for the caller.
		                        retByManage = ResultCode.Success;
		                    }
		                    else
		                    {
		                        Logging.Error(CLASSNAME, "EndTranscription",
		                            string.Format("{0} は Finishedフォルダへ移動できませんでした.\u3000Err:{1}", workItemToEdit.FileName,
		                                returedFromTranscript.ToString()));
		                        if (folderSource != null && workItemToEdit != null)
		                        {
		                            folderSource.ChangeItem(workItemToEdit, FolderLib.Folder.EventType.Innner);
		                        }
		                        retByManage = returedFromTranscript;
		                    }

		                    // A change notice is sent after every attempted move, whether it
		                    // succeeded or not.
		                    var snc2 = new SyncNotify();
		                    snc2.ChangedItemNotice();
		                }
		                else
		                {
		                    Logging.Info(CLASSNAME, "EndTranscription",
		                        string.Format("{0} は Finishedステータスでないか、元々Finishedフォルダのため移動不要です.", workItemToEdit.FileName));
		                    if (folderSource != null && workItemToEdit != null)
		                    {
		                        folderSource.ChangeItem(workItemToEdit, FolderLib.Folder.EventType.Innner);
		                    }
		                }
		            }
		        }

		        // A header failure is only logged here. It does not change retByManage, and by
		        // this point the dictation has been rolled back and not moved.
		        if (dssHeaderResult != DssFormat.DssHeaderResult.Success)
		        {
		            string info = string.Format("{0} はヘッダの書き換えに失敗しました. Ret:{1}",
		                workItemToEdit.FileName, dssHeaderResult.ToString());
		            Logging.Error(CLASSNAME, "EndTranscription", info);
		        }

		        if (retByManage != ResultCode.Success)
		        {
		            string info = string.Format("{0} は失敗しました. Ret:{1}",
		                workItemToEdit.FileName, retByManage.ToString());
		            Logging.Error(CLASSNAME, "EndTranscription", info);
                }

				// A failed move returns before the linked document is touched. From here on only
				// the document side is updated.
				if (retByManage != ResultCode.Success) return retByManage;
				

				//EndTranscriptionによりOperationはWorkItemを変更する
				//したがってTranscriptionでは、Source、Documentで扱うWorkItemの同一性はないことに注意

				if (targetDictationRef.LinkFilePath != null && targetDictationRef.LinkFilePath != string.Empty)
				{
					// The document refresh covers only Normal and Finished. Any other status skips
					// it, and the result stays as computed above.
					if (status == DictationStatus.Normal || status == DictationStatus.Finished)
					{
						// When the document lives in the same folder, folderDoc may be the same
						// object as folderSource. C# lock is re-entrant, so taking its
						// workItemSync again on this thread does not block.
						lock (folderSource.workItemSync)
                        {   //同一フォルダのことが多い
                            DictationLib.WorkItemProperties workItem = null;
							FolderLib.Folder folderDoc = null;

							string folderPathDoc = Path.GetDirectoryName(targetDictationRef.LinkFilePath);	
							folderDoc = GetFolderFromPath(folderPathDoc);
							// A document outside the managed folders makes the overall result
							// OperationFailed, even though the dictation itself was already
							// committed and possibly moved.
							if (folderDoc == null)
							{
								retByManage = ResultCode.FileOperationErrOperationFailed;
							}
							else
							{
								folderDoc.SuspendWatch();
								try
								{
								lock (folderDoc.workItemSync)
                                {
						            if (!folderDoc.WorkItems.TryGetValue(targetDictationRef.LinkFilePath, out workItem) || workItem == null)
						            {
						                Logging.Error(CLASSNAME, "EndTranscription",
						                    "Get item:" + Logging.Str(targetDictationRef.LinkFilePath));
						                retByManage = ResultCode.FileOperationErrOperationFailed;
						            }
                                    else
                                    {
						                // After successful routing the document is left as routing
						                // wrote it. Otherwise UpdateDocumentFromDictation copies
						                // the dictation's updated fields into it before the cache
						                // is notified.
						                if (!rejectOrCommentLink)
						                {
                                            UpdateDocumentFromDictation(workItem, workItemToEdit);
                                            folderDoc.ChangeItem(workItem, FolderLib.Folder.EventType.Innner);
                                        }
                                    }
                                }

                                //DictationXMLのWriteを待つ
                                System.Threading.Thread.Sleep(50);

                                }
                                finally
                                {
                                folderDoc.ResumeWatch();
                                }
                            }

                            // The notice is sent only when the document was found in its folder's
                            // cache. A failed lookup returns OperationFailed without one.
                            if (retByManage == ResultCode.Success)
                            {
                                var snc = new SyncNotify();
                                snc.ChangedItemNotice();
                            }
                        }
					}
				}
				else
				{
					// An empty or null link path is only logged as a warning, and the result
					// computed so far is returned unchanged.
					Logging.Warn(CLASSNAME, "EndTranscription", "Get item:" + Logging.Str(targetDictationRef.LinkFilePath));
				}
            }

            return retByManage;
		}

        /// <summary>
		/// Dictationをファイルパスから登録
		/// </summary>
		/// <param name="filePath"></param>
		/// <param name="dictationReference"></param>
		/// <param name="licenseIDCheck"></param>
		/// <returns></returns>
        static internal ResultCode GetDictationFromPath(string filePath, out DictationLib.DictationReference dictationReference,
            DSSLicenseIDCheck licenseIDCheck)
        {
            // dictationReference is cleared first so every failure path leaves null in it.
            dictationReference = null;
            DictationLib.WorkItemProperties dictationItem = null;

            if (filePath == null)
            {
                Logging.Error(CLASSNAME, "GetDictationFromPath", ResultCode.FileOperationErrFilePathIsNull.ToString());
                return ResultCode.FileOperationErrFilePathIsNull;
            }

            // Empty and nonexistent paths share the InvalidFilePath result. A null path is
            // reported separately as FilePathIsNull.
            if (filePath == "" || !File.Exists(filePath))
            {
                Logging.Error(CLASSNAME, "GetDictationFromPath", ResultCode.FileOperationErrInvalidFilePath.ToString());
                return ResultCode.FileOperationErrInvalidFilePath;
            }

            Logging.Info(CLASSNAME, "GetDictationFromPath", Logging.Args(filePath));

            FileInfo fi;
            try
            {
                fi = new FileInfo(filePath);
            }
            catch (System.Exception e)
            {
                Logging.Error(CLASSNAME, "GetDictationFromPath", "new FileInfo()", e);
                return ResultCode.FileOperationErrFatalError;
            }

            // The item is built from stored management info first. Only if that yields null is
            // MakeNewDictationProperty tried, and that second call is the only one that receives
            // licenseIDCheck.
            MakeNewDictationPropertyFromManageInfo(fi, false, false, out dictationItem);
            if (dictationItem == null)
                MakeNewDictationProperty(fi, out dictationItem, false, false, false, licenseIDCheck);

            if (dictationItem == null)
            {
                Logging.Error(CLASSNAME, "GetDictationFromPath", ResultCode.FileOperationErrFatalError.ToString());
                return ResultCode.FileOperationErrFatalError;
            }


            // The reference is built only from a non-null item. Both construction attempts failing
            // is reported as a fatal error above.
            dictationReference = new DictationLib.DictationReference(dictationItem);
            return ResultCode.Success;
        }
        #endregion Internal - Public methods

        /// <summary>
        /// 指定した文書から指示書コメントを関連付ける。
        /// </summary>
        /// <param name="dictation"></param>
        /// <returns></returns>
        internal ResultCode AssociateInstructionComment(DSS.DictationLib.DictationReference dictation)
        {
            if (dictation == null)
            {
                Logging.Error(CLASSNAME, "AssociateInstructionComment", ResultCode.FileOperationErrInvalidArgument.ToString());
                return ResultCode.FileOperationErrInvalidArgument;
            }

            // The comment file name is derived from the dictation's path, and that file must
            // already exist on disk before anything is changed.
            string instCmtPath = FileOperationUtilities.GetInstructionCommentFileName(dictation.FilePath);
            if (!File.Exists(instCmtPath))
            {
                Logging.Error(CLASSNAME, "AssociateInstructionComment", ResultCode.FileOperationErrInstructionCommentNotExist.ToString());
                return ResultCode.FileOperationErrInstructionCommentNotExist;
            }

            Logging.Debug(CLASSNAME, "AssociateInstructionComment", Logging.Args(dictation.FilePath));

            FolderLib.Folder folder = null;
            DictationLib.WorkItemProperties workItem = null;
            // Only the folder lookup runs under PCFolderRootSync. The cache lookup runs outside
            // it, and the item edit runs under the folder's own lock.
            lock (PCFolderRootSync)
            {
                // 音声のワークアイテムを取得
                folder = GetFolderFromPath(dictation.FolderPath);
                if (folder == null)
                {
                    Logging.Error(CLASSNAME, "AssociateInstructionComment", "Get folder:" + Logging.Str(dictation.FolderPath));

                    return ResultCode.FileOperationErrUnknown;
                }
            }
            workItem = GetWorkItemPropertiesFromCache(folder, dictation.IDString);
            if (workItem == null)
            {
                Logging.Error(CLASSNAME, "AssociateInstructionComment", "Get item:" + Logging.Str(dictation.IDString));
                return ResultCode.FileOperationErrUnknown;
            }

            lock (folder.workItemSync)
            {
                // Only the file name, not the full path, is stored on the item and in the XML. The
                // item is updated even if the XML load fails, so the cache and ChangeItem still
                // see the new name.
                workItem.InstructionCommentName = Path.GetFileName(instCmtPath);

                // DictationXMLUpdate
                var dxml = new DictationXMLLib.DictationXML(dictation.IDString);
                dxml.Lock();
                try
                {
                if (dxml.LoadFromManageFile())
                {
                    dxml.InstructionCommentName = workItem.InstructionCommentName;
                    dxml.ValidateDictationXML("AssociateInstructionComment");
                    dxml.Save(workItem);
                }
                }
                finally
                {
                dxml.Unlock();
                }

                // ワークアイテムをUpdate
                folder.ChangeItem(workItem, FolderLib.Folder.EventType.Innner);
            }

            return ResultCode.Success;
        }
    }
}

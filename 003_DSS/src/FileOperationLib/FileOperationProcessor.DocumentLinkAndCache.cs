/*
 * Keeps a document work item in step with the dictation it came from, and reads dictations and
 * documents out of the cached PC folder tree. The three link methods follow one sequence: open the
 * document's management file, lock it, load it, copy or clear fields, validate, save, and unlock
 * in a finally block. Each CopyDocFromDict helper sets one document property and then mirrors the
 * document's new value into the management file when one is open. The query methods take
 * PCFolderRootSync first and then each folder's workItemSync, pass items through a WorkItemFilter,
 * and wrap or count the matches. The last two methods judge one item against a filter and look up
 * a folder's numeric type through folderDesignFacade.
 */
using System;
using System.Collections.Generic;

namespace DSS.FileOperationLib
{
    /// <summary>
    /// ファイル操作内部処理クラス
    /// </summary>
    partial class FileOperationProcessor
    {
        #region Document と Dictation の関連付け

        /// <summary>
        /// Documentの情報をDictation上書きする
        /// </summary>
        /// <param name="document">Document</param>
        /// <param name="dictation">Dictation</param>
        /// <param name="transcriptionist">Transcriptionist</param>
        /// <param name="startedDate">Started Date</param>
        /// <param name="updateManageFile">管理情報ファイルを更新するかどうか</param>
        /// <returns>true: 成功 false: 失敗</returns>
        internal static bool OverwriteDocumentFromDictation(DictationLib.WorkItemProperties document, DictationLib.WorkItemProperties dictation, string transcriptionist, DateTime startedDate, bool updateManageFile)
        {
            // Both objects are read below, so a null in either one stops here with false before
            // any file is opened; only the log records PARAMETER_ERR.
            if (document == null || dictation == null)
            {
                Log.Logging.Error(CLASSNAME, "OverwriteDocumentFromDictation", ResultCode.PARAMETER_ERR.ToString());
                return false;
            }

            Log.Logging.Debug(CLASSNAME, "OverwriteDocumentFromDictation", Log.Logging.Args(document.FileName, dictation.FileName, transcriptionist, startedDate, updateManageFile));

            bool bResult = false;

            //リンクファイルセットのトランスファーファイルの場合は処理に違いが必要になる。
            FileOperation.Instance.Processor.UpdateLinkedItemTargetFile(document, string.Empty, out bResult);
            // UpdateLinkedItemTargetFile runs on both work items, with an empty string, before any
            // field is copied, so the helpers below read each item after that call has handled it.
            FileOperation.Instance.Processor.UpdateLinkedItemTargetFile(dictation, string.Empty, out bResult);

            // manageFile stays null when updateManageFile is false; every helper tests for null,
            // so the same copy sequence then changes only the in-memory document.
            DictationXMLLib.DictationXML manageFile = null;
            // locked becomes true only after Lock() returns, so the finally block unlocks only a
            // file that was really locked; if the constructor or Lock throws, no Unlock is
            // attempted.
            bool locked = false;

            try
            {
            //管理ファイルを更新する場合は管理ファイルの取得を行う
            if (updateManageFile)
            {
                // The file is opened from the document's own FilePath with WorkItemKind.Document,
                // so the record written back is the document's, not the dictation's.
                manageFile = new DictationXMLLib.DictationXML(document.FilePath, DictationXMLLib.WorkItemKind.Document);
                // Locking before loading keeps the read, the changes and the save inside one
                // locked span, so nothing can slip in between the load and the save.
                manageFile.Lock();
                locked = true;
                // Loading first fills the object with its stored values, so the fields the helpers
                // below do not set carry their stored values into Save.
                manageFile.LoadFromManageFile();
            }

            //ドキュメントの情報をディクテーションの情報で上書きする
            CopyDocFromDict_AuthorID(document, dictation, manageFile);
            CopyDocFromDict_DictationProcess(document, dictation, manageFile);
            CopyDocFromDict_DictationStatus(document, dictation, manageFile);
            CopyDocFromDict_GUID(document, dictation, manageFile);
            CopyDocFromDict_InstructionCommentName(document, dictation, manageFile);
            CopyDocFromDict_OptionItemData(document, dictation, manageFile);
            // The link path is the dictation's own FilePath rather than any link field it holds,
            // so the document ends up pointing at the dictation file itself.
            CopyDocFromDict_LinkFilePath(document, dictation.FilePath, manageFile);
            CopyDocFromDict_PriorityLevel(document, dictation, manageFile);
            CopyDocFromDict_PriorityStatus(document, dictation, manageFile);
            CopyDocFromDict_VoiceRecognition(document, dictation, manageFile);
            CopyDocFromDict_WorkTypeID(document, dictation, manageFile);
            // TypistID is passed as a plain string; a null or empty dictation TypistID leaves the
            // document's current typist in place, unlike the other fields, which are overwritten
            // even with null.
            CopyDocFromDict_TypistID(document, dictation.TypistID, manageFile);
            CopyDocFromDict_Transcriptionist(document, dictation, manageFile);
            CopyDocFromDict_TranscriptionStartedDate(document, dictation, manageFile);
            CopyDocFromDict_TranscriptionCompletedDate(document, dictation, manageFile);
            CopyDocFromDict_RecognitionDone(document, dictation, manageFile);

            // Validation runs before Save, so a management file that fails validation is checked
            // before anything is written.
            if (manageFile != null)
            {
                // The caller's method name is passed to ValidateDictationXML.
                manageFile.ValidateDictationXML("OverwriteDocumentFromDictation");
                manageFile.Save(document);
            }
            }
            finally
            {
                // There is no catch, so an exception from load, copy, validate or save still
                // reaches the caller after the unlock; the lock is released on both paths.
                if (locked)
                {
                    manageFile.Unlock();
                }
            }

            // true is reached only when no step threw; a failure inside the try surfaces as an
            // exception, never as false.
            return true;
        }

        /// <summary>
        /// Documentの情報をDictation上書きする
        /// </summary>
        /// <param name="document">Document</param>
        /// <param name="dictation">Dictation</param>
        /// <returns>true: 成功 false: 失敗</returns>
        internal static bool UpdateDocumentFromDictation(DictationLib.WorkItemProperties document, DictationLib.WorkItemProperties dictation)
        {
            // Same null guard as OverwriteDocumentFromDictation: false with a PARAMETER_ERR log
            // entry and no file access.
            if (document == null || dictation == null)
            {
                Log.Logging.Error(CLASSNAME, "UpdateDocumentFromDictation", ResultCode.PARAMETER_ERR.ToString());
                return false;
            }

            Log.Logging.Debug(CLASSNAME, "UpdateDocumentFromDictation", Log.Logging.Args(document.FileName, dictation.FileName));

            // manageFile and locked play the same roles as in OverwriteDocumentFromDictation, so
            // the finally block unlocks only after a successful Lock.
            DictationXMLLib.DictationXML manageFile = null;
            bool locked = false;

            try
            {
            //管理ファイルを更新する場合は管理ファイルの取得を行う
            if (true)
            {
                // Here the management file is opened, locked and loaded on every call, so each
                // successful call rewrites the document's record on disk.
                manageFile = new DictationXMLLib.DictationXML(document.FilePath, DictationXMLLib.WorkItemKind.Document);
                manageFile.Lock();
                locked = true;
                manageFile.LoadFromManageFile();
            }

            //ドキュメントの情報をディクテーションの情報で上書きする
            CopyDocFromDict_TypistID(document, dictation.TypistID, manageFile);
            CopyDocFromDict_Transcriptionist(document, dictation, manageFile);
            CopyDocFromDict_TranscriptionStartedDate(document, dictation, manageFile);
            CopyDocFromDict_TranscriptionCompletedDate(document, dictation, manageFile);
            CopyDocFromDict_DictationProcess(document, dictation, manageFile);
            CopyDocFromDict_DictationStatus(document, dictation, manageFile);

            // Validation and then Save write the six updated fields together with the values
            // loaded from the file.
            if (manageFile != null)
            {
                manageFile.ValidateDictationXML("UpdateDocumentFromDictation");
                manageFile.Save(document);
            }
            }
            finally
            {
                // The unlock runs on success and on exceptions alike; exceptions still propagate,
                // since there is no catch.
                if (locked)
                {
                    manageFile.Unlock();
                }
            }

            // As in OverwriteDocumentFromDictation, true means every step finished without
            // throwing.
            return true;
        }

        /// <summary>
        /// AuthorID変更
        /// </summary>
        /// <param name="document">Document</param>
        /// <param name="dictation">Dictation</param>
        /// <param name="manageFile">管理ファイルを保存する</param>
        private static void CopyDocFromDict_AuthorID(DictationLib.WorkItemProperties document, DictationLib.WorkItemProperties dictation, DictationXMLLib.DictationXML manageFile)
        {
            // A null AuthorID stays null; any other value is rebuilt from its characters, so the
            // document gets its own string instance with the same text.
            document.AuthorID = (dictation.AuthorID != null) ? new string(dictation.AuthorID.ToCharArray()) : null;

            // A null manageFile means the caller did not open the management file, and only the
            // in-memory document changes.
            if (manageFile != null)
            {
                manageFile.AuthorID = document.AuthorID;
            }
        }

        /// <summary>
        /// DictationProcess変更
        /// </summary>
        /// <param name="document">Document</param>
        /// <param name="dictation">Dictation</param>
        /// <param name="manageFile">管理ファイルを保存する</param>
        private static void CopyDocFromDict_DictationProcess(DictationLib.WorkItemProperties document, DictationLib.WorkItemProperties dictation, DictationXMLLib.DictationXML manageFile)
        {
            // DictationProcess is assigned as is; the management file then receives the same value
            // through the document.
            document.DictationProcess = dictation.DictationProcess;

            if (manageFile != null)
            {
                manageFile.DictationProcess = document.DictationProcess;
            }
        }

        /// <summary>
        /// DictationStatus変更
        /// </summary>
        /// <param name="document">Document</param>
        /// <param name="dictation">Dictation</param>
        /// <param name="manageFile">管理ファイルを保存する</param>
        private static void CopyDocFromDict_DictationStatus(DictationLib.WorkItemProperties document, DictationLib.WorkItemProperties dictation, DictationXMLLib.DictationXML manageFile)
        {
            // DictationStatus is copied directly and mirrored into the management file when one is
            // open.
            document.DictationStatus = dictation.DictationStatus;

            if (manageFile != null)
            {
                manageFile.DictationStatus = document.DictationStatus;
            }
        }

        /// <summary>
        /// GUID変更
        /// </summary>
        /// <param name="document">Document</param>
        /// <param name="dictation">Dictation</param>
        /// <param name="manageFile">管理ファイルを保存する</param>
        private static void CopyDocFromDict_GUID(DictationLib.WorkItemProperties document, DictationLib.WorkItemProperties dictation, DictationXMLLib.DictationXML manageFile)
        {
            // After this copy the document and the dictation share one GUID;
            // RemoveDocumentInfoOfDictationLink resets the document's GUID to Guid.Empty.
            document.GUID = dictation.GUID;

            if (manageFile != null)
            {
                manageFile.GUID = document.GUID;
            }
        }

        /// <summary>
        /// InstructionCommentName変更
        /// </summary>
        /// <param name="document">Document</param>
        /// <param name="dictation">Dictation</param>
        /// <param name="manageFile">管理ファイルを保存する</param>
        private static void CopyDocFromDict_InstructionCommentName(DictationLib.WorkItemProperties document, DictationLib.WorkItemProperties dictation, DictationXMLLib.DictationXML manageFile)
        {
            // Handled like AuthorID: null stays null, and any other value becomes a new string
            // with the same characters.
            document.InstructionCommentName = (dictation.InstructionCommentName != null) ? new string(dictation.InstructionCommentName.ToCharArray()) : null;

            if (manageFile != null)
            {
                manageFile.InstructionCommentName = document.InstructionCommentName;
            }
        }

        /// <summary>
        /// OptionItemData変更
        /// </summary>
        /// <param name="document">Document</param>
        /// <param name="dictation">Dictation</param>
        /// <param name="manageFile">管理ファイルを保存する</param>
        private static void CopyDocFromDict_OptionItemData(DictationLib.WorkItemProperties document, DictationLib.WorkItemProperties dictation, DictationXMLLib.DictationXML manageFile)
        {
            // The document gets a new queue holding the dictation's elements in the same dequeue
            // order, so enqueueing or dequeueing on one queue does not change the other. A null
            // source gives an empty queue with initial capacity 10, never null.
            document.OptionItemData = (dictation.OptionItemData != null) ? new Queue<DssFormat.DssOptionItem>(dictation.OptionItemData) : new Queue<DssFormat.DssOptionItem>(10);

            if (manageFile != null)
            {
                // The management file receives the same queue object the document now holds, not a
                // further copy.
                manageFile.OptionItemData = document.OptionItemData;
            }
        }

        /// <summary>
        /// LinkFilePath変更
        /// </summary>
        /// <param name="document">Document</param>
        /// <param name="linkfilepath">linkfilepath</param>
        /// <param name="manageFile">管理ファイルを保存する</param>
        private static void CopyDocFromDict_LinkFilePath(DictationLib.WorkItemProperties document, string linkfilepath, DictationXMLLib.DictationXML manageFile)
        {
            // The path is stored exactly as given, null or empty included; callers in this class
            // pass the dictation's FilePath.
            document.LinkFilePath = linkfilepath;

            if (manageFile != null)
            {
                manageFile.LinkFilePath = document.LinkFilePath;
            }
        }

        /// <summary>
        /// PriorityLevel変更
        /// </summary>
        /// <param name="document">Document</param>
        /// <param name="dictation">Dictation</param>
        /// <param name="manageFile">管理ファイルを保存する</param>
        private static void CopyDocFromDict_PriorityLevel(DictationLib.WorkItemProperties document, DictationLib.WorkItemProperties dictation, DictationXMLLib.DictationXML manageFile)
        {
            // PriorityLevel is copied directly and mirrored into the management file when one is
            // open.
            document.PriorityLevel = dictation.PriorityLevel;

            if (manageFile != null)
            {
                manageFile.PriorityLevel = document.PriorityLevel;
            }
        }

        /// <summary>
        /// PriorityStatus変更
        /// </summary>
        /// <param name="document">Document</param>
        /// <param name="dictation">Dictation</param>
        /// <param name="manageFile">管理ファイルを保存する</param>
        private static void CopyDocFromDict_PriorityStatus(DictationLib.WorkItemProperties document, DictationLib.WorkItemProperties dictation, DictationXMLLib.DictationXML manageFile)
        {
            // PriorityStatus is copied the same way as PriorityLevel.
            document.PriorityStatus = dictation.PriorityStatus;

            if (manageFile != null)
            {
                manageFile.PriorityStatus = document.PriorityStatus;
            }
        }

        /// <summary>
        /// VoiceRecognition変更
        /// </summary>
        /// <param name="document">Document</param>
        /// <param name="dictation">Dictation</param>
        /// <param name="manageFile">管理ファイルを保存する</param>
        private static void CopyDocFromDict_VoiceRecognition(DictationLib.WorkItemProperties document, DictationLib.WorkItemProperties dictation, DictationXMLLib.DictationXML manageFile)
        {
            // VoiceRecognition is copied directly and mirrored into the management file when one
            // is open.
            document.VoiceRecognition = dictation.VoiceRecognition;

            if (manageFile != null)
            {
                manageFile.VoiceRecognition = document.VoiceRecognition;
            }
        }

        /// <summary>
        /// WorkTypeID変更
        /// </summary>
        /// <param name="document">Document</param>
        /// <param name="dictation">Dictation</param>
        /// <param name="manageFile">管理ファイルを保存する</param>
        private static void CopyDocFromDict_WorkTypeID(DictationLib.WorkItemProperties document, DictationLib.WorkItemProperties dictation, DictationXMLLib.DictationXML manageFile)
        {
            // Handled like AuthorID: null stays null, and any other value becomes a new string
            // with the same characters.
            document.WorkTypeID = (dictation.WorkTypeID != null) ? new string(dictation.WorkTypeID.ToCharArray()) : null;

            if (manageFile != null)
            {
                manageFile.WorkTypeID = document.WorkTypeID;
            }
        }

        /// <summary>
        /// TypistID変更
        /// </summary>
        /// <param name="document">Document</param>
        /// <param name="transcriptionist">transcriptionist</param>
        /// <param name="manageFile">管理ファイルを保存する</param>
        private static void CopyDocFromDict_TypistID(DictationLib.WorkItemProperties document, string transcriptionist, DictationXMLLib.DictationXML manageFile)
        {
            //仕様変更につきTypistIDが空白の場合の処理はなし
            if (!string.IsNullOrEmpty(transcriptionist))
            {
                // Reached only for a non-empty value. For null or "", neither the document nor the
                // management file changes, so this helper can set a typist but never clear one.
                document.TypistID = transcriptionist;

                if (manageFile != null)
                {
                    manageFile.TypistID = document.TypistID;
                }
            }
        }

        /// <summary>
        /// Transcriptionist変更
        /// </summary>
        /// <param name="document">Document</param>
        /// <param name="dictation">Dictation</param>
        /// <param name="manageFile">管理ファイルを保存する</param>
        private static void CopyDocFromDict_Transcriptionist(DictationLib.WorkItemProperties document, DictationLib.WorkItemProperties dictation, DictationXMLLib.DictationXML manageFile)
        {
            // There is no empty check here, unlike TypistID, so a null or empty Transcriptionist
            // on the dictation overwrites the document's value.
            document.Transcriptionist = dictation.Transcriptionist;

            if (manageFile != null)
            {
                manageFile.Transcriptionist = document.Transcriptionist;
            }
        }

        /// <summary>
        /// TranscriptionStartedDate変更
        /// </summary>
        /// <param name="document">Document</param>
        /// <param name="dictation">Dictation</param>
        /// <param name="manageFile">管理ファイルを保存する</param>
        private static void CopyDocFromDict_TranscriptionStartedDate(DictationLib.WorkItemProperties document, DictationLib.WorkItemProperties dictation, DictationXMLLib.DictationXML manageFile)
        {
            // The start date is copied as is, default values included, and mirrored into the
            // management file.
            document.TranscriptionStartedDate = dictation.TranscriptionStartedDate;

            if (manageFile != null)
            {
                manageFile.TranscriptionStartedDate = document.TranscriptionStartedDate;
            }
        }

        /// <summary>
        /// TranscriptionCompletedDate変更
        /// </summary>
        /// <param name="document">Document</param>
        /// <param name="dictation">Dictation</param>
        /// <param name="manageFile">管理ファイルを保存する</param>
        private static void CopyDocFromDict_TranscriptionCompletedDate(DictationLib.WorkItemProperties document, DictationLib.WorkItemProperties dictation, DictationXMLLib.DictationXML manageFile)
        {
            // The completion date is copied the same way as the start date.
            document.TranscriptionCompletedDate = dictation.TranscriptionCompletedDate;

            if (manageFile != null)
            {
                manageFile.TranscriptionCompletedDate = document.TranscriptionCompletedDate;
            }
        }

        /// <summary>
        /// RecognitionDone変更
        /// </summary>
        /// <param name="document">Document</param>
        /// <param name="dictation">Dictation</param>
        /// <param name="manageFile">管理ファイルを保存する</param>
        private static void CopyDocFromDict_RecognitionDone(DictationLib.WorkItemProperties document, DictationLib.WorkItemProperties dictation, DictationXMLLib.DictationXML manageFile)
        {
            // RecognitionDone is copied directly and mirrored into the management file when one is
            // open.
            document.RecognitionDone = dictation.RecognitionDone;

            if (manageFile != null)
            {
                manageFile.RecognitionDone = document.RecognitionDone;
            }
        }

        /// <summary>
        /// Transcription仕掛りのDocument情報をクリア
        /// </summary>
        /// <param name="document">Document</param>
        /// <param name="updateManageFile">管理情報ファイルを更新するかどうか</param>
        /// <returns>true: 成功 false: 失敗</returns>
        internal static bool RemoveDocumentInfoOfDictationLink(DSS.DictationLib.WorkItemProperties document, bool updateManageFile)
        {
            // A null document gives false before any file is touched.
            if (document == null)
            {
                Log.Logging.Error(CLASSNAME, "RemoveDocumentInfoOfDictationLink", ResultCode.PARAMETER_ERR.ToString());
                return false;
            }

            Log.Logging.Debug(CLASSNAME, "RemoveDocumentInfoOfDictationLink", Log.Logging.Args(document.FileName, updateManageFile));

            // Same open, lock, load and finally-unlock pattern as the other link methods,
            // controlled here by updateManageFile.
            DictationXMLLib.DictationXML manageFile = null;
            bool locked = false;

            try
            {
            //管理ファイルを更新する場合は管理ファイルの取得を行う
            if (updateManageFile)
            {
                // As in OverwriteDocumentFromDictation, the record opened is the document's own,
                // located by its FilePath.
                manageFile = new DictationXMLLib.DictationXML(document.FilePath, DictationXMLLib.WorkItemKind.Document);
                manageFile.Lock();
                locked = true;
                manageFile.LoadFromManageFile();
            }

            // Guid.Empty on the document undoes the GUID shared by CopyDocFromDict_GUID; the
            // management file gets the same value when it is open.
            document.GUID = Guid.Empty;

            if (manageFile != null)
            {
                manageFile.GUID = Guid.Empty;
            }

            // The link path is cleared to an empty string, not null, on the document and, when
            // open, in the management file.
            document.LinkFilePath = "";

            if (manageFile != null)
            {
                manageFile.LinkFilePath = "";
            }

            // This block and the two above it test the same manageFile, so with updateManageFile
            // false only the in-memory document is cleared and nothing is saved.
            if (manageFile != null)
            {
                manageFile.ValidateDictationXML("RemoveDocumentInfoOfDictationLink");
                manageFile.Save(document);
            }
            }
            finally
            {
                // The unlock happens whether Save succeeds or throws; exceptions still reach the
                // caller.
                if (locked)
                {
                    manageFile.Unlock();
                }
            }

            // Only the two link fields change; typist, dates, status and every other field are
            // left as they are.
            return true;
        }
        #endregion

        #region Dictationの取得
        /// <summary>
        /// Dictationの取得
        /// </summary>
        /// <param name="targetFolderRef">検査対象フォルダ</param>
        /// <param name="filterSetting">フィルタ設定</param>
        /// <param name="dictationList">対象フォルダに含まれているDictationのListを返す NOTE：
        /// このメソッドを実行する前に"LoadPCFolderCache"を実行している必要があります
        /// </param>
        /// <returns>ResultCode</returns>
        internal ResultCode GetDictationReferenceList(DSS.FolderLib.FolderReference targetFolderRef, OptionManagement.UsrWcMainWindowListView filterSetting, out List<DictationLib.DictationReference> dictationList)
        {
            // The list stays null on every early return, so callers must check the ResultCode
            // rather than rely on an empty list.
            dictationList = null;

            // A null folder reference gives DICTATION_ACA_INVALID_OBJ before any lookup.
            if (targetFolderRef == null)
            {
                return ResultCode.DICTATION_ACA_INVALID_OBJ;
            }

            #region ディクテーションフォルダとその他のフォルダで分ける
            //デバイスの場合
            if (IsDeviceFolder(targetFolderRef.IDString))
            {
                // Device folders are read through GetDeviceFolderItemsListFromCache, whose bool
                // result becomes SUCCESS or FIND_FAILED; they never reach the PC folder cache.
                if (GetDeviceFolderItemsListFromCache(targetFolderRef, filterSetting, out dictationList, false))
                {
                    return ResultCode.SUCCESS;
                }
                else
                {
                    return ResultCode.FIND_FAILED;
                }
            }
            //ドキュメント作成センターの場合
            if (targetFolderRef != null && targetFolderRef.FolderType == FolderType.TranscriptionistTray)
            {
                // The transcriptionist tray is gathered from several other folders, so
                // targetFolderRef is not passed on and only the filter setting is used.
                return this.GetDictationReferenceOfTranscriptionTray(filterSetting, out dictationList);
            }
            //通常のフォルダの場合->キャッシュから検索
            return this.GetDictationReferenceFromCache(targetFolderRef, filterSetting, out dictationList);
            #endregion
        }

        /// <summary>
        /// Dictationの取得
        /// </summary>
        /// <param name="targetFolderRef">検査対象フォルダ</param>
        /// <param name="filterSetting">フィルタ設定</param>
        /// <param name="dictationList">対象フォルダに含まれているDictationのListを返す NOTE：
        /// このメソッドを実行する前に"LoadPCFolderCache"を実行している必要があります
        /// </param>
        /// <returns>ResultCode</returns>
        internal ResultCode GetDictationReferenceFromCache(DSS.FolderLib.FolderReference targetFolderRef, OptionManagement.UsrWcMainWindowListView filterSetting, out List<DictationLib.DictationReference> dictationList)
        {
            // dictationList stays null on every failure below; only a found folder with a work
            // item table produces a list.
            dictationList = null;

            // Without the cached root no folder can be found, so this reports INTERNAL_ERR rather
            // than a lookup failure.
            if (this.myPCFolderRoot == null)
            {
                Log.Logging.Error(CLASSNAME, "GetDictationReferenceFromCache", "myPCFolderRoot is null");
                return ResultCode.INTERNAL_ERR;
            }

            // IDString is the key used with GetFolder; a null or empty key is rejected before the
            // root lock is taken.
            if (string.IsNullOrEmpty(targetFolderRef.IDString))
            {
                Log.Logging.Error(CLASSNAME, "GetDictationReferenceFromCache", ResultCode.DICTATION_ACA_INVALID_OBJ.ToString());
                return ResultCode.DICTATION_ACA_INVALID_OBJ;
            }

            DSS.FolderLib.Folder targetFolder = null;
            //PCフォルダのロックを行い、明示的にロック
            lock (this.PCFolderRootSync)
            {
                //指定されたターゲットからターゲットフォルダを取得
                targetFolder = GetFolder(targetFolderRef.IDString);

                // Returning inside the lock block releases PCFolderRootSync on the way out.
                if (targetFolder == null)
                {
                    Log.Logging.Error(CLASSNAME, "GetDictationReferenceFromCache", "Get folder:" + Log.Logging.Str(targetFolderRef.IDString));
                    // ターゲットのフォルダ情報が取得できない
                    return ResultCode.ACCESS_CONTROL_GET_TARGET_FOLDER_ERR;
                }

                // A folder whose table is null gives
                // FILE_OPERATION_PROC_GET_DICTATION_INFO_FAILED, and dictationList is still null.
                if (targetFolder.WorkItems == null)
                {
                    Log.Logging.Error(CLASSNAME, "GetDictationReferenceFromCache", "No Workitems");
                    // ディクテーション情報が取得できない
                    return ResultCode.FILE_OPERATION_PROC_GET_DICTATION_INFO_FAILED;
                }

                // The list is created only after the folder checks pass, so a folder with no
                // matching items gives an empty list and SUCCESS.
                dictationList = new List<DictationLib.DictationReference>();
                // One filter is built per call from the settings, the folder's type and the
                // path-to-name table, and reused for every item in the loop.
                WorkItemFilter wiFilter = new WorkItemFilter(filterSetting, targetFolderRef.FolderType, GetFolderPathToNameTable());
                // wip and dr are reset on each pass, so a null entry cannot carry the previous
                // item's value into the test below.
                DictationLib.WorkItemProperties wip = null;
                DictationLib.DictationReference dr = null;
                //指定されたフォルダ内のディクテーションをリストを作成
                lock (targetFolder.workItemSync)
                {
                    // The table is read under workItemSync while PCFolderRootSync is still held;
                    // every method in this file takes the root lock first and then the folder
                    // lock, and new code should keep that order.
                    foreach (KeyValuePair<string, DictationLib.WorkItemProperties> kvp in targetFolder.WorkItems)
                    {
                        wip = null;
                        dr = null;

                        // Entries whose value is null are skipped, since wip stays null.
                        if (kvp.Value != null)
                        {
                            wip = kvp.Value;
                        }

                        // Only Dictation items are listed; Document items in the same folder are
                        // left out.
                        if (wip != null && wip.ObjectKind == DictationXMLLib.WorkItemKind.Dictation)
                        {
                            // An item is added when IsFiltering returns true, so true means the
                            // item passes the filter and is shown.
                            if (wiFilter.IsFiltering(wip))
                            {
                                // A DictationReference is built from the cached
                                // WorkItemProperties.
                                dr = new DictationLib.DictationReference(wip);

                                if (dr != null)
                                {
                                    dictationList.Add(dr);
                                }
                            }
                        }
                    }
                }
            }

            // SUCCESS covers the empty case as well; for example, a folder holding only documents
            // yields an empty list.
            return ResultCode.SUCCESS;
        }

        /// <summary>
        /// Documentの取得
        /// </summary>
        /// <param name="targetFolderRef">検査対象フォルダ</param>
        /// <param name="filterSetting">フィルタ設定</param>
        /// <param name="documentList">対象フォルダに含まれているDocumentのListを返す NOTE：
        /// このメソッドを実行する前に"LoadPCFolderCache"を実行している必要があります
        /// </param>
        /// <returns>ResultCode</returns>
        internal ResultCode GetDocumentReferenceFromCache(DSS.FolderLib.FolderReference targetFolderRef, OptionManagement.UsrWcMainWindowListView filterSetting, out List<DictationLib.DocumentReference> documentList)
        {
            // Works like GetDictationReferenceFromCache, except that Document items are kept and
            // Dictation items are skipped; documentList stays null on every failure.
            documentList = null;

            // A missing cached root gives INTERNAL_ERR, as in the dictation variant.
            if (this.myPCFolderRoot == null)
            {
                Log.Logging.Error(CLASSNAME, "GetDocumentReferenceFromCache", "myPCFolderRoot is null");
                return ResultCode.INTERNAL_ERR;
            }

            // A null or empty IDString gives DICTATION_ACA_INVALID_OBJ before any lock is taken.
            if (string.IsNullOrEmpty(targetFolderRef.IDString))
            {
                Log.Logging.Error(CLASSNAME, "GetDocumentReferenceFromCache", ResultCode.DICTATION_ACA_INVALID_OBJ.ToString());
                return ResultCode.DICTATION_ACA_INVALID_OBJ;
            }

            DSS.FolderLib.Folder targetFolder = null;
            //PCフォルダのロックを行い、明示的にロック
            lock (this.PCFolderRootSync)
            {
                //指定されたターゲットからターゲットフォルダを取得
                targetFolder = GetFolder(targetFolderRef.IDString);

                // The early returns inside the lock leave documentList null and release
                // PCFolderRootSync.
                if (targetFolder == null)
                {
                    Log.Logging.Error(CLASSNAME, "GetDocumentReferenceFromCache", "Get folder:" + Log.Logging.Str(targetFolderRef.IDString));
                    // ターゲットのフォルダ情報が取得できない
                    return ResultCode.ACCESS_CONTROL_GET_TARGET_FOLDER_ERR;
                }

                if (targetFolder.WorkItems == null)
                {
                    Log.Logging.Error(CLASSNAME, "GetDocumentReferenceFromCache", "No Workitems");
                    // ディクテーション情報が取得できない
                    return ResultCode.FILE_OPERATION_PROC_GET_DICTATION_INFO_FAILED;
                }

                // An empty list with SUCCESS means the folder was found but no document passed the
                // filter.
                documentList = new List<DictationLib.DocumentReference>();
                // The filter is built from the same inputs as in the dictation variant, so both
                // lists of one folder are filtered by the same rules.
                WorkItemFilter wiFilter = new WorkItemFilter(filterSetting, targetFolderRef.FolderType, GetFolderPathToNameTable());
                DictationLib.WorkItemProperties wip = null;
                DictationLib.DocumentReference dr = null;
                //指定されたフォルダ内のドキュメントのリストを作成
                lock (targetFolder.workItemSync)
                {
                    // The lock order is root first and then folder, matching the other query
                    // methods.
                    foreach (KeyValuePair<string, DictationLib.WorkItemProperties> kvp in targetFolder.WorkItems)
                    {
                        wip = null;
                        dr = null;

                        if (kvp.Value != null)
                        {
                            wip = kvp.Value;
                        }

                        //Documentのみ対象
                        if (wip != null && wip.ObjectKind == DictationXMLLib.WorkItemKind.Document)
                        {
                            // A true result from IsFiltering means the document is included.
                            if (wiFilter.IsFiltering(wip))
                            {
                                dr = new DictationLib.DocumentReference(wip);

                                if (dr != null)
                                {
                                    documentList.Add(dr);
                                }
                            }
                        }
                    }
                }
            }

            // The list may be empty on SUCCESS.
            return ResultCode.SUCCESS;
        }

        /// <summary>
        /// DictationOfTranscriptionを取得
        /// </summary>
        /// <param name="filterSetting">フィルタ設定</param>
        /// <param name="dictationList">対象フォルダに含まれているDictationのListを返す NOTE：
        /// このメソッドを実行する前に"LoadPCFolderCache"を実行している必要があります
        /// </param>
        /// <returns>ResultCode</returns>
        internal ResultCode GetDictationReferenceOfTranscriptionTray(OptionManagement.UsrWcMainWindowListView filterSetting, out List<DictationLib.DictationReference> dictationList)
        {
            // Unlike the other query methods, the list is created before any check, so even the
            // INTERNAL_ERR return hands back an empty list rather than null.
            dictationList = new List<DictationLib.DictationReference>();

            // A missing cached root gives INTERNAL_ERR with the empty list.
            if (this.myPCFolderRoot == null)
            {
                Log.Logging.Error(CLASSNAME, "GetDictationReferenceOfTranscriptionTray", "myPCFolderRoot is null");
                return ResultCode.INTERNAL_ERR;
            }

            //ダウンロードトレイのフォルダを取得
            DSS.FolderLib.FolderReference dtFolderRef;
            // The download tray reference is fetched once per call and its result code is not
            // checked. A null reference simply makes FolderA through FolderG ineligible in the
            // switch below.
            GetPCFolderReference(out dtFolderRef, FolderType.DownloadTray, false);

            //PCフォルダのロックを行い、明示的にロック
            lock (this.PCFolderRootSync)
            {
                //全てのフォルダを取得
                DSS.FolderLib.Folder[] folders = GetFolders();

                // Every cached PC folder is examined; folders with a null or empty work item table
                // are passed over before any type work.
                foreach (DSS.FolderLib.Folder folder in folders)
                {
                    if (folder != null && folder.WorkItems != null)
                    {
                        // An empty table is skipped here, so no folder reference or filter is
                        // built for it.
                        if (folder.WorkItems.Count != 0)
                        {
                            //対象のフォルダかどうか
                            bool bDT = false;
                            // A subfolder takes its parent's type; for example, a subfolder of
                            // DictationInbox is treated as DictationInbox. If no parent is found
                            // it stays SubFolder and falls to the default case.
                            FolderType tempFolderType = folder.MyFolderType;//サブフォルダを考慮し、親フォルダのタイプで使う
                            if (tempFolderType == FolderType.SubFolder)
                            {
                                DSS.FolderLib.Folder parentFolder = FileOperationUtilities.GetSubfoldersParent(folder, true);
                                if (parentFolder != null)
                                {
                                    tempFolderType = parentFolder.MyFolderType;
                                }
                            }
                            // FolderA through FolderG count only while the download tray is
                            // enabled; CustomFolder and DictationInbox always count. Every other
                            // type, including an unresolved SubFolder, is excluded.
                            switch (tempFolderType)
                            {
                                case FolderType.FolderA:
                                case FolderType.FolderB:
                                case FolderType.FolderC:
                                case FolderType.FolderD:
                                case FolderType.FolderE:
                                case FolderType.FolderF:
                                case FolderType.FolderG:
                                    //ダウンロードトレイが利用可能な場合のみ対象とする
                                    bDT = (dtFolderRef != null && dtFolderRef.Enabled != null && dtFolderRef.Enabled.Enabled);
                                    break;
                                case FolderType.CustomFolder:
                                case FolderType.DictationInbox:
                                    bDT = true;
                                    break;
                                default:
                                    break;
                            }

                            if (bDT)
                            {
                                //初期化
                                DSS.FolderLib.FolderReference targetFolderRef;
                                // A reference built from the folder supplies the folder's own
                                // Enabled flag, which is checked next.
                                CreateFolderReference(out  targetFolderRef, folder);

                                // A disabled folder is skipped even when its type qualifies. The
                                // filter is then built with tempFolderType, so items in a
                                // subfolder are filtered as items of the parent's type.
                                if (targetFolderRef != null
                                    && targetFolderRef.Enabled != null
                                    && targetFolderRef.Enabled.Enabled)
                                {
                                    //指定された種類のフォルダ内のディクテーションをリストを作成
                                    WorkItemFilter wiFilter = new WorkItemFilter(filterSetting, tempFolderType, GetFolderPathToNameTable());
                                    DictationLib.WorkItemProperties wip = null;
                                    DictationLib.DictationReference dr = null;
                                    //指定されたフォルダ内のディクテーションをリストを作成
                                    lock (folder.workItemSync)
                                    {
                                        // The folder lock is taken inside the root lock, in the
                                        // same order as in the other methods.
                                        foreach (KeyValuePair<string, DictationLib.WorkItemProperties> kvp in folder.WorkItems)
                                        {
                                            wip = null;
                                            dr = null;

                                            if (kvp.Value != null)
                                            {
                                                wip = kvp.Value;
                                            }

                                            // Only Dictation items are gathered; documents in
                                            // these folders are ignored.
                                            if (wip != null && wip.ObjectKind == DictationXMLLib.WorkItemKind.Dictation)
                                            {
                                                // A true result from IsFiltering means the item is
                                                // included in the tray list.
                                                if (wiFilter.IsFiltering(wip))
                                                {
                                                    // Results from every selected folder are appended to
                                                    // one list in folder enumeration order.
                                                    dr = new DictationLib.DictationReference(wip);

                                                    if (dr != null)
                                                    {
                                                        dictationList.Add(dr);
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

            // Nothing inside the scan reports failure, so a tray with no eligible folders still
            // returns SUCCESS with an empty list.
            return ResultCode.SUCCESS;
        }

        /// <summary>
        /// Dictationの取得
        /// </summary>
        /// <param name="path">目標となるパス</param>
        /// <param name="dictation">Dictationを返す</param>
        /// <returns>ResultCode</returns>
        internal ResultCode GetDictationReferenceFromCache(string path, out DSS.DictationLib.DictationReference dictation)
        {
            // dictation stays null on every failure below.
            dictation = null;

            //異常のチェック
            if (path == null)
            {
                // A null path gives PARAMETER_ERR.
                Log.Logging.Error(CLASSNAME, "GetDictationReferenceFromCache", ResultCode.PARAMETER_ERR.ToString());
                return ResultCode.PARAMETER_ERR;
            }
            // An empty path gives a different code, DICTATION_ACA_INVALID_OBJ, so callers can tell
            // the two cases apart.
            if (path.Length == 0)
            {
                Log.Logging.Error(CLASSNAME, "GetDictationReferenceFromCache", ResultCode.DICTATION_ACA_INVALID_OBJ.ToString());
                return ResultCode.DICTATION_ACA_INVALID_OBJ;
            }

            // A missing cached root gives INTERNAL_ERR.
            if (this.myPCFolderRoot == null)
            {
                Log.Logging.Error(CLASSNAME, "GetDictationReferenceFromCache", "myPCFolderRoot is null");
                return ResultCode.INTERNAL_ERR;
            }

            // The same root-then-folder lock order as the list methods.
            lock (this.PCFolderRootSync)
            {
                // The folder is looked up by the directory part of the path; for example,
                // "C:\\Inbox\\a.dss" looks up "C:\\Inbox".
                DSS.FolderLib.Folder targetFolder = GetFolder(System.IO.Path.GetDirectoryName(path));

                if (targetFolder == null)
                {
                    Log.Logging.Error(CLASSNAME, "GetDictationReferenceFromCache", "Get folder:" + Log.Logging.Str(path));
                    // ターゲットのフォルダ情報が取得できない
                    return ResultCode.ACCESS_CONTROL_GET_TARGET_FOLDER_ERR;
                }

                if (targetFolder.WorkItems == null)
                {
                    Log.Logging.Error(CLASSNAME, "GetDictationReferenceFromCache", "No Workitems");
                    // ディクテーション情報が取得できない
                    return ResultCode.FILE_OPERATION_PROC_GET_DICTATION_INFO_FAILED;
                }

                DictationLib.WorkItemProperties wip = null;

                // ファイル名より対象のWorkItemPropertyを取得 NOTE : 拡張子を除いたファイル名
                lock (targetFolder.workItemSync)
                {
                    // The folder table is searched under its own lock, so it cannot change while
                    // the entry is looked up and wrapped.
                    wip = GetWorkItemPropertiesFromCache(targetFolder, path);

                    if (wip != null)
                    {
                        // The item's ObjectKind is not tested here, so whatever work item matches
                        // the path is wrapped as a DictationReference.
                        dictation = new DSS.DictationLib.DictationReference(wip);
                    }
                }
            }

            // A path with no matching entry gives the same code as a folder without a work item
            // table.
            if (dictation == null)
            {
                return ResultCode.FILE_OPERATION_PROC_GET_DICTATION_INFO_FAILED;
            }

            return ResultCode.SUCCESS;
        }

        /// <summary>
        /// GetDictationCountOfNeedToTranscribeを取得
        /// </summary>
        /// <param name="targetFolder">対象のフォルダ情報構造体</param>
        /// <returns>フォルダ内にある指定したステータスのディクテーションの数</returns>
        internal int GetDictationCountOfNeedToTranscribe(FolderLib.FolderReference targetFolder)
        {
            // Every failure returns 0, which a caller cannot tell apart from a folder with nothing
            // to transcribe.
            if (targetFolder == null)
            {
                DSS.FileOperationLib.Log.Logging.Error(CLASSNAME, "GetDictationCountOfProcessStatus", ResultCode.PARAMETER_ERR.ToString());
                return 0;
            }

            // A device folder returns 0 at once, and only when both TargetPath and PathIs are set.
            if (targetFolder.TargetPath != null && targetFolder.TargetPath.PathIs != null && IsDeviceFolder(targetFolder.TargetPath.PathIs))
            {
                return 0;
            }

            // A missing cached root also yields 0, with a log entry.
            if (this.myPCFolderRoot == null)
            {
                Log.Logging.Error(CLASSNAME, "GetDictationCountOfProcessStatus", "myPCFolderRoot is null");
                return 0;
            }

            // The count is shared by both branches below and is returned from inside the root
            // lock.
            int iTargetFolderCount = 0;
            //PCフォルダのロックを行い、明示的にロック
            lock (this.PCFolderRootSync)
            {
                //処理を行う大きい範囲
                try
                {
                    #region 検索フォルダの取得
                    //ダウンロードトレイのフォルダを取得
                    DSS.FolderLib.FolderReference dtFolderRef;
                    // The tray branch selects folders by the same rules as
                    // GetDictationReferenceOfTranscriptionTray; changing one selection without the
                    // other makes the tray count disagree with the tray list.
                    if (targetFolder.FolderType == DSS.FileOperationLib.FolderType.TranscriptionistTray)
                    {
                        // As in the tray list method, an unchecked or null download tray reference
                        // makes FolderA through FolderG ineligible.
                        GetPCFolderReference(out dtFolderRef, FolderType.DownloadTray, false);

                        //すべてのフォルダを取得
                        DSS.FolderLib.Folder[] folders = GetFolders();

                        // Every cached folder is considered, and those with null or empty tables
                        // are skipped.
                        foreach (DSS.FolderLib.Folder folder in folders)
                        {
                            if (folder != null && folder.WorkItems != null)
                            {
                                if (folder.WorkItems.Count != 0)
                                {
                                    //対象のフォルダかどうか
                                    bool bDT = false;
                                    // A subfolder takes its parent's type when the parent is
                                    // found; otherwise it stays SubFolder and is excluded.
                                    FolderType tempFolderType = folder.MyFolderType;//サブフォルダを考慮し、親フォルダのタイプで使う
                                    if (tempFolderType == FolderType.SubFolder)
                                    {
                                        DSS.FolderLib.Folder parentFolder = FileOperationUtilities.GetSubfoldersParent(folder, true);
                                        if (parentFolder != null)
                                        {
                                            tempFolderType = parentFolder.MyFolderType;
                                        }
                                    }
                                    // The eligible types are the same as in the tray list method:
                                    // FolderA through FolderG only with an enabled download tray,
                                    // and CustomFolder and DictationInbox always.
                                    switch (tempFolderType)
                                    {
                                        case FolderType.FolderA:
                                        case FolderType.FolderB:
                                        case FolderType.FolderC:
                                        case FolderType.FolderD:
                                        case FolderType.FolderE:
                                        case FolderType.FolderF:
                                        case FolderType.FolderG:
                                            //ダウンロードトレイが利用可能な場合のみ対象とする
                                            bDT = (dtFolderRef != null && dtFolderRef.Enabled != null && dtFolderRef.Enabled.Enabled);
                                            break;
                                        case FolderType.CustomFolder:
                                        case FolderType.DictationInbox:
                                            bDT = true;
                                            break;
                                        default:
                                            break;
                                    }

                                    if (bDT)
                                    {
                                        DSS.FolderLib.FolderReference TargetFolderRef;
                                        // The folder's own reference must be enabled before its
                                        // items are counted.
                                        CreateFolderReference(out TargetFolderRef, folder);

                                        if (TargetFolderRef != null
                                            && TargetFolderRef.Enabled != null
                                            && TargetFolderRef.Enabled.Enabled)
                                        {
                                            // The folder lock is taken inside the root lock,
                                            // keeping the same order.
                                            lock (folder.workItemSync)
                                            {
                                                // An item counts when it is NotAssigned with status
                                                // CommandInputted, or Pending with any status. A
                                                // NotAssigned item with another status does not
                                                // count. No filter and no ObjectKind test is
                                                // applied, so every item in the table is tested.
                                                bool TestOK = false;

                                                // 生成されたディクテーション内のWorkItemPropertyを調べる
                                                foreach (KeyValuePair<string, DSS.DictationLib.WorkItemProperties> de in folder.WorkItems)
                                                {
                                                    // DictationProcess=NOTASSIGN, DictationStatus=PROGRESSING
                                                    if ((de.Value.DictationProcess == DictationProcess.NotAssigned) &&
                                                        (de.Value.DictationStatus == DictationStatus.CommandInputted))
                                                    {
                                                        // This is the NotAssigned and CommandInputted case.
                                                        TestOK = true;
                                                    }
                                                    // DictationProcess=PENDING
                                                    else if (de.Value.DictationProcess == DictationProcess.Pending)
                                                    {
                                                        // A Pending item counts whatever its status.
                                                        TestOK = true;
                                                    }
                                                    else
                                                    {
                                                        // TestOK is set again on every item, so one match
                                                        // never carries over to the next.
                                                        TestOK = false;
                                                    }

                                                    if (TestOK)
                                                    {
                                                        // The count adds up across all eligible folders into
                                                        // one total.
                                                        iTargetFolderCount++;
                                                    }

                                                } // foreach
                                            } // lock
                                        } // if
                                    } // if
                                } // if
                            } // if
                        } // foreach
                    }
                    else if (targetFolder.IDString != null && 0 < targetFolder.IDString.Length)
                    {
                        //対象となるフォルダを取得
                        DSS.FolderLib.Folder folder = GetFolder(targetFolder.IDString);

                        // For any folder other than the tray, only the folder with this IDString
                        // is counted; its subfolders are not included. A missing folder yields 0
                        // with no log entry.
                        if (folder != null && folder.WorkItems != null)
                        {
                            // The folder lock is taken inside the root lock, as in the tray
                            // branch.
                            lock (folder.workItemSync)
                            {
                                // The same two-case rule as the tray branch decides each item.
                                bool TestOK = false;

                                // 生成されたディクテーション内のWorkItemPropertyを調べる
                                foreach (KeyValuePair<string, DSS.DictationLib.WorkItemProperties> de in folder.WorkItems)
                                {
                                    // DictationProcess=NOTASSIGN, DictationStatus=PROGRESSING
                                    if ((de.Value.DictationProcess == DictationProcess.NotAssigned) &&
                                        (de.Value.DictationStatus == DictationStatus.CommandInputted))
                                    {
                                        // This is the NotAssigned and CommandInputted case.
                                        TestOK = true;
                                    }
                                    // DictationProcess=PENDING
                                    else if (de.Value.DictationProcess == DictationProcess.Pending)
                                    {
                                        // A Pending item counts whatever its status.
                                        TestOK = true;
                                    }
                                    else
                                    {
                                        TestOK = false;
                                    }

                                    // An example: three items that are Pending, NotAssigned with
                                    // CommandInputted, and NotAssigned with another status give a
                                    // count of 2.
                                    if (TestOK)
                                    {
                                        iTargetFolderCount++;
                                    }
                                } // foreach
                            } // lock
                        } // if
                    }
                    #endregion
                }
                catch (Exception e)
                {
                    // An exception is logged and swallowed, so the method returns whatever had
                    // been counted before the throw.
                    DSS.FileOperationLib.Log.Logging.Error(CLASSNAME, "GetDictationCountOfProcessStatus", "", e);
                } // try-catch

                // The return sits inside the lock block, so the lock is released after the count
                // is read.
                return iTargetFolderCount;
            }
        }
        #endregion

        /// <summary>
        /// フィルタリングされるかどうか
        /// </summary>
        /// <param name="folderRef">フォルダ参照情報</param>
        /// <param name="workItem">ワークアイテムプロパティ</param>
        /// <param name="filterSetting">フィルタ設定</param>
        /// <returns>フィルタリングされているかどうか</returns>
        internal bool IsWorkItemFiltering(DSS.FolderLib.FolderReference folderRef, DictationLib.WorkItemProperties workItem, OptionManagement.UsrWcMainWindowListView filterSetting)
        {
            // If any argument is null, the result is false, meaning the item is treated as not
            // passing the filter.
            if (folderRef == null || workItem == null || filterSetting == null)
            {
                return false;
            }

            // The filter is built the same way as in the list methods, so a single item gets the
            // same verdict it would get in a folder listing.
            WorkItemFilter wiFilter = new WorkItemFilter(filterSetting, folderRef.FolderType, GetFolderPathToNameTable());
            return wiFilter.IsFiltering(workItem);
        }

        /// <summary>
        /// 指定されたフォルダ参照情報からフォルダの種類（ファイルリスト・ディレクトリリスト）を評価する 
        /// </summary>
        /// <param name="folderRef">フォルダ参照情報</param> 
        /// <param name="folderType">フォルダの種類</param> 
        /// <returns>ResultCode(成功：0、失敗：0以外)</returns> 
        public ResultCode GetOptionFolderType(out uint folderType, DSS.FolderLib.FolderReference folderRef)
        {
            // folderType stays 0 on every failure path, so callers should test the ResultCode
            // before using it.
            folderType = 0;

            // ファイル参照情報が未設定の場合は例外 
            if (folderRef == null)
            {
                Log.Logging.Error(CLASSNAME, "GetOptionFolderType", ResultCode.PARAMETER_ERR.ToString());

                // ファイル参照情報設定不正 
                return ResultCode.PARAMETER_ERR;
            }

            // The folder is looked up first by its FolderType through folderDesignFacade.
            FolderManageInfo folder = this.folderDesignFacade.GetFolder(folderRef.FolderType);
            // If that lookup fails and the reference has a target path, the folder is looked up by
            // path instead. A SubFolder with a path returns DICTATION_ACA_INVALID_OBJ at once with
            // no log entry, while a SubFolder without a path reaches the logged error below.
            if (folder == null)
            {
                if (folderRef.TargetPath != null && folderRef.TargetPath.PathIs != null)
                {
                    if (folderRef.FolderType == FolderType.SubFolder)
                    {
                        return ResultCode.DICTATION_ACA_INVALID_OBJ;
                    }
                    // The second lookup uses the folder's path.
                    folder = this.folderDesignFacade.GetFolder(folderRef.TargetPath.PathIs);
                }
            }

            // フォルダの参照が null であれば例外
            if (folder == null || folder.Folder == null)
            {
                // A folder that is missing or has no Folder object gives the same logged result.
                Log.Logging.Error(CLASSNAME, "GetOptionFolderType", ResultCode.DICTATION_ACA_INVALID_OBJ.ToString());

                return ResultCode.DICTATION_ACA_INVALID_OBJ;
            }

            // フォルダ種別を弾きだす
            folderType = folder.Folder.uiType;

            // On success folderType holds the folder's uiType value.
            return ResultCode.SUCCESS;
        }
    }
}

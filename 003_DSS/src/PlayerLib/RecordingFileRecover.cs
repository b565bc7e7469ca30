/*
 * Recovers dictation files whose recording stopped abnormally, using an IRecordingFileRecover
 * object obtained from AudioProcWrapper, and then brings the dictation records up to date.
 * RecordingFileRecover.Recovery collects the candidate paths before the recovery runs. Afterwards
 * it registers each recovered file as a new dictation or updates the existing one, then reapplies
 * the attributes saved for that file name by RecoveryData. RecoveryData keeps priority, author,
 * work type, notes, option items, index marks, verbal comments and the instruction comment path in
 * a serialized file under a Recovery subfolder of the temp folder. Once the recover object exists,
 * Recovery empties that folder after each attempt.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

// DSSランタイム名前空間
using DSS;
using DSS.DictationLib;
using DSS.DssFormat;
using DSS.FileOperationLib;
using DSS.PlayerLib;

namespace DSS.PlayerLib
{
    using ResultCode = DSS.FileOperationLib.ResultCode;
    /// <summary>録音中止ファイル回復処理(RecordingFileRecover)クラス </summary>
    public sealed class RecordingFileRecover : System.IDisposable
    {
        #region メンバ変数／プロパティ
        /// <summary>
        /// Null if construction failed; then IsWorkingFile returns false and Recovery and
        /// DeleteWorkingFiles return PP_ERR_UNEXPECTED without doing anything.
        /// </summary>
        private IRecordingFileRecover objRecover;
        #endregion

        #region 構築／破棄
        /// <summary>コンストラクタ</summary>
        public RecordingFileRecover()
        {
            // The temp folder is set on the audio processing manager before the recover object is
            // fetched; an exception at any step is logged and leaves objRecover null.
            try {
                IAudioProcManager objManager = AudioProcWrapper.GetAudioProcManager();
                if (objManager != null) {
                    objManager.SetTemporaryFolderPath(FileUtil.GetTempFolderPath());
                    // ReleaseComObject is called only for COM wrappers; a managed object is just
                    // dropped.
                    if (System.Runtime.InteropServices.Marshal.IsComObject(objManager)) System.Runtime.InteropServices.Marshal.ReleaseComObject(objManager);
                    objManager = null;
                }
                objRecover = AudioProcWrapper.GetRecordingFileRecover();
            }
            catch (System.Exception e) {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);
            }
        }

        /// <summary>デストラクタ</summary>
        ~RecordingFileRecover()
        {
            // The finalizer repeats the cleanup; Dispose does not suppress finalisation, so a
            // second run finds objRecover null and does nothing.
            Dispose();
        }

        /// <summary>破棄処理</summary>
        public void Dispose()
        {
            try {
                if (objRecover != null) {
                    if (System.Runtime.InteropServices.Marshal.IsComObject(objRecover)) System.Runtime.InteropServices.Marshal.ReleaseComObject(objRecover);
                    objRecover = null;
                }
            }
            catch (System.Exception e) {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);
            }
        }
        #endregion

        #region パブリック メソッド
        /// <summary>録音中止ファイルか判定する</summary>
        /// <returns>true=録音中止ファイル</returns>
        public bool IsWorkingFile()
        {
            if (objRecover == null) return false;
            bool bResult = false;
            try {
                // Exceptions are logged and reported as false.
                bResult = objRecover.IsPossibleRecovery();
            }
            catch (System.Exception e) {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);
            }
            return bResult;
        }
        /// <summary>録音中止ファイルを回復する</summary>
        /// <param name="recoverdFiles">正常に回復したファイルリスト</param>
        /// <returns>処理結果(0以上:正常終了、0未満:エラーコード)</returns>
        public ResultCode Recovery(out string[] recoverdFiles)
        {
            // The out array stays empty on every path except a successful recovery of at least one
            // file.
            recoverdFiles = new string[0];

            if (objRecover == null) {                                                                           // エラー：予期しないエラーが発生しました。
                PlayerLog.Error(MethodBase.GetCurrentMethod(), ((ResultCode)ErrorCode.PP_ERR_UNEXPECTED).ToString());
                return (ResultCode)ErrorCode.PP_ERR_UNEXPECTED;
            }

            PlayerLog.Info(MethodBase.GetCurrentMethod(), PlayerLog.Args());

            ResultCode uResult = (ResultCode)ErrorCode.PP_ERR_UNEXPECTED;
            try {
                // When nothing can be recovered the result is AP_ERR_NOT_FOUND_FILE.
                if (objRecover.IsPossibleRecovery() != false) {
                    int nFileCount = objRecover.GetRecoveryCount();
                    List<string> listFilePath = new List<string>();
                    List<bool> listExist = new List<bool>();
                    // Every candidate path is stored lower-cased with a flag saying whether it
                    // existed before recovery. The two lists are parallel, so every removal is
                    // made at the same index in both.
                    for (int i = 0; i < nFileCount; i++) {
                        string szFilePath = null;
                        bool bExist = false;
                        objRecover.GetRecoveryFilePath(i, out szFilePath);
                        if (szFilePath != null) {
                            if (File.Exists(szFilePath)) {
                                bExist = true;
                            }
                            else {
                                // A missing candidate is prepared before recovery recreates it,
                                // and its path is kept so it can be registered afterwards.
                                FileOperation.Instance.ReadyForMakeDictationFile(szFilePath);
                            }
                            listFilePath.Add(szFilePath.ToLower());
                            listExist.Add(bExist);
                        }
                    }

                    // Candidate paths are read before this call; only its result code decides
                    // whether recovered files are processed.
                    uResult = ApError.ToResultCode(objRecover.Recovery());

                    if (uResult == (ResultCode)ErrorCode.OK) {
                        int nRecoveredCount = objRecover.GetRecoveredCount();
                        // OK with zero recovered files gives PP_ERR_NONEED_RECOVER below.
                        if (nRecoveredCount > 0) {
                            List<string> listRecoveredFile = new List<string>();
                            for (int i = 0; i < nRecoveredCount; i++) {
                                string szFilePath = null;
                                objRecover.GetRecoveredFilePath(i, out szFilePath);
                                if (szFilePath != null) {
                                    listRecoveredFile.Add(szFilePath);
                                }
                            }
                            // After sorting, neighbours that match case-insensitively are dropped;
                            // i-- makes the element shifted into slot i be compared again. For
                            // example, C:\a.dss, C:\A.DSS and C:\b.dss leave two entries, keeping
                            // whichever of the pair sorts first.
                            listRecoveredFile.Sort();
                            for (int i = 1; i < listRecoveredFile.Count; i++) {
                                if (listRecoveredFile[i - 1].ToLower() == listRecoveredFile[i].ToLower()) {
                                    listRecoveredFile.RemoveAt(i);  // 間が詰まる
                                    i--;
                                }
                            }

                            for (int i = 0; i < listRecoveredFile.Count; i++) {
                                // Lookup uses the lower-cased path, as listFilePath was filled; a
                                // recovered file that was not a candidate is still returned but is
                                // neither registered nor updated.
                                int nIndex = listFilePath.IndexOf(listRecoveredFile[i].ToLower());
                                if (nIndex >= 0) {
                                    ResultCode uFileRet = unchecked((ResultCode)ErrorCode.PP_ERR_UNEXPECTED);
                                    DictationReference objFileRef;
                                    // A file missing before recovery is registered as a new
                                    // dictation; one that existed is updated in place.
                                    if (listExist[nIndex] == false) {
                                        if (FileOperation.Instance.AfterMakeDictationFile(listRecoveredFile[i], true, out objFileRef) != false) {
                                            uFileRet = (ResultCode)ErrorCode.OK;
                                        }
                                    }
                                    else {
                                        uFileRet = FileOperation.Instance.UpdateDictationFileAfterRecording(listRecoveredFile[i], out objFileRef);
                                    }
                                    // The entry leaves both lists so the final loop does not
                                    // register it again.
                                    if (uFileRet == (ResultCode)ErrorCode.OK) {
                                        listFilePath.RemoveAt(nIndex);
                                        listExist.RemoveAt(nIndex);

                                        // Saved attributes are reapplied only when a RecoveryData
                                        // file exists for this file name, and each differing field
                                        // is written by its own FileOperation call. These calls
                                        // overwrite uResult, but the success path resets it to OK
                                        // afterwards, so their failures do not reach the return
                                        // value.
                                        RecoveryData objData = new RecoveryData(listRecoveredFile[i]);
                                        if (objData.Load() == (ResultCode)ErrorCode.OK) {
                                            //優先、業務種別、発信者ID
                                            if (objData.PriorityStatus != objFileRef.PriorityStatus) {
                                                uResult = FileOperation.Instance.ChangeDictationPriority(objFileRef, objData.PriorityStatus, out CommandSpecification objCmd);
                                            }
                                            if (objData.JobData.AuthorID != objFileRef.AuthorID) {
                                                uResult = FileOperation.Instance.ChangeDictationAuthorID(objFileRef, objData.JobData.AuthorID, out CommandSpecification objCmd);
                                            }
                                            if (objData.JobData.WorkTypeID != objFileRef.WorkTypeID) {
                                                uResult = FileOperation.Instance.ChangeDictationWorkTypeID(objFileRef, objData.JobData.WorkTypeID, out CommandSpecification objCmd);
                                            }
                                            if (objData.JobData.Notes != objFileRef.Notes) {
                                                uResult = FileOperation.Instance.ChangeDictationNotes(objFileRef, objData.JobData.Notes, out CommandSpecification objCmd);
                                            }
                                            //オプション項目
                                            if (! PlayerUtil.Compare(objData.JobData.OptionItems, objFileRef.OptionItemData.ToArray())) {
                                                uResult = FileOperation.Instance.ChangeDictationOptionItems(objFileRef, objData.JobData.OptionItems, out CommandSpecification objCmd);
                                            }
                                            //インデックスマーク
                                            if ((objFileRef.IndexMark == null) || (! PlayerUtil.Compare(objData.IndexMarks, objFileRef.IndexMark.ToArray()))) {
                                                uResult = FileOperation.Instance.ChangeDictationIndexMarks(objFileRef, objData.IndexMarks, out CommandSpecification objCmd);
                                            }
                                            //音声メモ
                                            if ((objFileRef.VerbalComment == null) || (! PlayerUtil.Compare(objData.VerbalComments, objFileRef.VerbalComment.ToArray()))) {
                                                uResult = FileOperation.Instance.ChangeDictationVerbalComments(objFileRef, objData.VerbalComments, out CommandSpecification objCmd);
                                            }
                                            //指示メモ
                                            if ((objData.InstructionCommentPath.Length > 0) && (! File.Exists(objData.InstructionCommentPath))) {
                                                objData.InstructionCommentPath = string.Empty;
                                            }
                                            // The comment is associated with the dictation, and if
                                            // it was a recovery candidate it is registered and
                                            // dropped from both lists; objFileRef is reused as the
                                            // out argument, so after that call it refers to the
                                            // comment's record.
                                            if (objData.InstructionCommentPath.Length > 0) {
                                                FileOperation.Instance.AssociateInstructionComment(objFileRef);
                                                int nCmtIndex = listFilePath.IndexOf(objData.InstructionCommentPath.ToLower());
                                                if (nCmtIndex >= 0) {
                                                    FileOperation.Instance.AfterMakeDictationFile(listFilePath[nCmtIndex], false, out objFileRef);
                                                    // 指示メモの情報更新は不要 update after recording で行うため
                                                    listFilePath.RemoveAt(nCmtIndex);
                                                    listExist.RemoveAt(nCmtIndex);
                                                }
                                            }
                                            else {
                                                // Without a saved instruction comment, a comment
                                                // file the dictation still names is deleted from its
                                                // folder and the association removed.
                                                if (objFileRef.InstructionCommentName.Length > 0) {
                                                    string cmtPath = Path.Combine(objFileRef.FolderPath, objFileRef.InstructionCommentName);
                                                    File.Delete(cmtPath);
                                                    FileOperation.Instance.RemoveAssociateInstructionComment(objFileRef);
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            recoverdFiles = listRecoveredFile.ToArray();
                            uResult = (ResultCode)ErrorCode.OK;
                        }
                        else {
                            uResult = (ResultCode)ErrorCode.PP_ERR_NONEED_RECOVER;                              // 正常終了：回復対象ファイルは存在しません。
                        }
                    }

                    // Candidates still listed that did not exist before recovery are registered
                    // with false as the second argument; handled entries were removed above. This
                    // loop also runs when Recovery failed.
                    for (int i = 0; i < listFilePath.Count; i++) {
                        if (listFilePath[i] != null && ! listExist[i]) {
                            FileOperation.Instance.AfterMakeDictationFile(listFilePath[i], false, out DictationReference objFileRef);
                        }
                    }
                }
                else {
                    uResult = (ResultCode)ErrorCode.AP_ERR_NOT_FOUND_FILE;                                      // ファイルが見つからないエラーです。
                }
            }
            catch (System.Exception e) {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);
                // An exception raised after uResult reached OK turns it into PP_ERR_UNEXPECTED; an
                // earlier failure code is kept.
                if (uResult == (ResultCode)ErrorCode.OK) uResult = unchecked((ResultCode)ErrorCode.PP_ERR_UNEXPECTED); // エラー：予期しないエラーが発生しました。
            }
            PlayerLog.FailedError(uResult, MethodBase.GetCurrentMethod(), uResult.ToString());

            // Saved attribute files are cleared after every attempt, so they only ever apply to
            // the recovery run that follows their saving.
            RecoveryData.AllDelete();

            return uResult;
        }
        /// <summary> 録音中止ファイルを削除する</summary>
        /// <returns>処理結果(正常：ErrorCode.OK、エラー：ErrorCodeの値)</returns>
        public ResultCode DeleteWorkingFiles()
        {
            if (objRecover == null) return (ResultCode)ErrorCode.PP_ERR_UNEXPECTED; // エラー：予期しないエラーが発生しました。
            ResultCode uResult = (ResultCode)ErrorCode.PP_ERR_UNEXPECTED; // エラー：予期しないエラーが発生しました。
            try {
                // The recover object's own result is converted with ApError.ToResultCode.
                uResult = ApError.ToResultCode(objRecover.DeleteAllFiles());
            }
            catch (System.Exception e) {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);
                if (uResult == (ResultCode)ErrorCode.OK) uResult = unchecked((ResultCode)ErrorCode.PP_ERR_UNEXPECTED); // エラー：予期しないエラーが発生しました。
            }
            PlayerLog.FailedError(uResult, MethodBase.GetCurrentMethod(), uResult.ToString());
            return uResult;
        }
        #endregion
    }

    /// <summary>録音停止回復情報クラス</summary>
    internal class RecoveryData
    {
        /// <summary>
        /// Attribute files are stored as &lt;temp folder&gt;\Recovery\&lt;recorded file
        /// name&gt;.rcv.
        /// </summary>
        private const string recoveryFolder = "Recovery";
        private const string recoveryExt = ".rcv";

        /// <summary>
        /// Written and read with DataContractSerializer. The setters turn null into empty values,
        /// and the array setters store a copy rather than the caller's array, copying only Name and
        /// Id of each option item and only StartTime and EndTime of each verbal comment.
        /// </summary>
        [System.Serializable]
        private class RecoveryInfo
        {
            private string filePath = string.Empty;
            internal string FilePath { get { return filePath; } set { filePath = (value != null) ? value : string.Empty; } }

            private string instructionCommentPath = string.Empty;
            internal string InstructionCommentPath { get { return instructionCommentPath; } set { instructionCommentPath = (value != null) ? value : string.Empty; } }

            private DssPriorityStatus priorityStatus;
            internal DssPriorityStatus PriorityStatus { get { return priorityStatus; } set { priorityStatus = value; } }

            private string authorID = string.Empty;
            internal string AuthorID { get { return authorID; } set { authorID = (value != null) ? value : string.Empty; } }

            private string workTypeID = string.Empty;
            internal string WorkTypeID { get { return workTypeID; } set { workTypeID = (value != null) ? value : string.Empty; } }

            private string notes = string.Empty;
            internal string Notes { get { return notes; } set { notes = (value != null) ? value : string.Empty; } }

            private DssOptionItem[] optionItems = new DssOptionItem[0];
            internal DssOptionItem[] OptionItems { get { return optionItems; } set {
                    if (value != null) {
                        DssOptionItem[] temp = new DssOptionItem[value.Length];
                        for (int i = 0; i < value.Length; i++) {
                            temp[i].Name = value[i].Name;
                            temp[i].Id = value[i].Id;
                        }
                        optionItems = temp;
                    }
                    else {
                        optionItems = new DssOptionItem[0];
                    }
                } }

            private int[] indexMarks = new int[0];
            internal int[] IndexMarks { get { return indexMarks; } set {
                    if (value != null) {
                        int[] temp = new int[value.Length];
                        for (int i = 0; i < value.Length; i++) {
                            temp[i] = value[i];
                        }
                        indexMarks = temp;
                    }
                    else {
                        indexMarks = new int[0];
                    }
                } }

            private DssVerbalComment[] verbalComments = new DssVerbalComment[0];
            internal DssVerbalComment[] VerbalComments { get { return verbalComments; } set {
                    if (value != null) {
                        DssVerbalComment[] temp = new DssVerbalComment[value.Length];
                        for (int i = 0; i < value.Length; i++) {
                            temp[i].StartTime = value[i].StartTime;
                            temp[i].EndTime = value[i].EndTime;
                        }
                        verbalComments = temp;
                    }
                    else {
                        verbalComments = new DssVerbalComment[0];
                    }
                } }
        }

        private string dataFilePath;
        private RecoveryInfo info = new RecoveryInfo();

        /// <summary>
        /// A null path leaves dataFilePath null, so Load and Delete return PP_ERR_UNEXPECTED. Only
        /// the file name is used, so D:\work\rec01.dss maps to &lt;temp
        /// folder&gt;\Recovery\rec01.dss.rcv, and equal names in different folders map to the same
        /// file.
        /// </summary>
        internal RecoveryData(string filePath)
        {
            if (filePath == null) return;
            info.FilePath = filePath;
            string tempPath = Path.Combine(FileUtil.GetTempFolderPath(), recoveryFolder);
            tempPath = Path.Combine(tempPath, Path.GetFileName(filePath)) + recoveryExt;
            dataFilePath = tempPath;
        }

        internal string FilePath { get { return info.FilePath; } }
        internal string InstructionCommentPath { get { return info.InstructionCommentPath; } set { info.InstructionCommentPath = value; } }
        internal DssPriorityStatus PriorityStatus { get { return info.PriorityStatus; } set { info.PriorityStatus = value; } }

        /// <summary>
        /// Each get builds a new JobData from the stored values; set copies the four fields in, and
        /// the option items are copied again by RecoveryInfo's setter.
        /// </summary>
        internal JobData JobData {
            get {
                return new JobData () {
                    AuthorID = info.AuthorID,
                    WorkTypeID = info.WorkTypeID,
                    Notes = info.Notes,
                    OptionItems = info.OptionItems,
                };
            }
            set {
                info.AuthorID = value.AuthorID;
                info.WorkTypeID = value.WorkTypeID;
                info.Notes = value.Notes;
                info.OptionItems = value.OptionItems;
            }
        }

        internal int[] IndexMarks { get { return info.IndexMarks; } set { info.IndexMarks = value; } }
        internal DssVerbalComment[] VerbalComments { get { return info.VerbalComments; } set { info.VerbalComments = value; } }

        /// <summary>
        /// Replaces info with the deserialized data, or with empty data if the file reads as null;
        /// a missing file gives AP_ERR_NOT_FOUND_FILE, and a read error leaves info unchanged and
        /// returns PP_ERR_UNEXPECTED.
        /// </summary>
        internal ResultCode Load()
        {
            if (dataFilePath == null) {                                                                           // エラー：予期しないエラーが発生しました。
                PlayerLog.Error(MethodBase.GetCurrentMethod(), ((ResultCode)ErrorCode.PP_ERR_UNEXPECTED).ToString());
                return (ResultCode)ErrorCode.PP_ERR_UNEXPECTED;
            }
            if (! File.Exists(dataFilePath)) {                                                                          // ファイルが見つからないエラーです。
                PlayerLog.Error(MethodBase.GetCurrentMethod(), ((ResultCode)ErrorCode.AP_ERR_NOT_FOUND_FILE).ToString());
                return (ResultCode)ErrorCode.AP_ERR_NOT_FOUND_FILE;
            }


            RecoveryInfo recoveryInfo = null;
            ResultCode result = (ResultCode)ErrorCode.PP_ERR_UNEXPECTED;
            try {
                // An open failure is caught by the outer handler; the inner finally closes the
                // stream after a read error.
                FileStream fs = new FileStream(dataFilePath, FileMode.Open);
                System.Runtime.Serialization.DataContractSerializer f = new System.Runtime.Serialization.DataContractSerializer(typeof(RecoveryInfo));
                try {
                    recoveryInfo = (RecoveryInfo)f.ReadObject(fs);
                    if (recoveryInfo != null) {
                        info = recoveryInfo;
                    }
                    else {
                        info = new RecoveryInfo();
                    }
                    result = (ResultCode)ErrorCode.OK;
                }
                catch (System.Exception e) {
                    PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);
                }
                finally {
                    fs.Close();
                }
            }
            catch (System.Exception e) {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);
            }
            return result;
        }

        /// <summary>
        /// Creates the Recovery folder when needed and overwrites any earlier file for this name.
        /// </summary>
        internal ResultCode Save()
        {
            ResultCode result = (ResultCode)ErrorCode.PP_ERR_UNEXPECTED;
            try {
                Directory.CreateDirectory(Path.GetDirectoryName(dataFilePath));

                FileStream fs = new FileStream(dataFilePath, FileMode.Create);
                System.Runtime.Serialization.DataContractSerializer f = new System.Runtime.Serialization.DataContractSerializer(typeof(RecoveryInfo));
                try {
                    f.WriteObject(fs, info);
                    result = (ResultCode)ErrorCode.OK;
                }
                catch (System.Exception e) {
                    PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);
                }
                finally {
                    fs.Close();
                }
            }
            catch (System.Exception e) {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);
            }
            return result;
        }

        /// <summary>
        /// Removes only this recording's attribute file; a missing file gives
        /// AP_ERR_NOT_FOUND_FILE.
        /// </summary>
        internal ResultCode Delete()
        {
            if (dataFilePath == null) {                                                                                 // エラー：予期しないエラーが発生しました。
                PlayerLog.Error(MethodBase.GetCurrentMethod(), ((ResultCode)ErrorCode.PP_ERR_UNEXPECTED).ToString());
                return (ResultCode)ErrorCode.PP_ERR_UNEXPECTED;
            }
            if (!File.Exists(dataFilePath)) {                                                                          // ファイルが見つからないエラーです。
                PlayerLog.Error(MethodBase.GetCurrentMethod(), ((ResultCode)ErrorCode.AP_ERR_NOT_FOUND_FILE).ToString());
                return (ResultCode)ErrorCode.AP_ERR_NOT_FOUND_FILE;
            }

            ResultCode result = (ResultCode)ErrorCode.PP_ERR_UNEXPECTED;
            try {
                File.Delete(dataFilePath);
                result = (ResultCode)ErrorCode.OK;
            }
            catch (System.Exception e) {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);
            }
            return result;
        }

        /// <summary>
        /// Deletes every file in the Recovery folder, not only .rcv files; an error stops the loop
        /// and is logged, and OK is returned either way.
        /// </summary>
        internal static ResultCode AllDelete()
        {
            string subFolderPath = Path.Combine(FileUtil.GetTempFolderPath(), recoveryFolder);
            try {
                if (Directory.Exists(subFolderPath)) {
                    string[] files = Directory.GetFiles(subFolderPath);
                    foreach (string file in files) {
                        File.Delete(file);
                    }
                }
            }
            catch (System.Exception e) {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);
            }
            return (ResultCode)ErrorCode.OK;
        }
    }
}

/*
 * Saves the recorded main audio and an optional instruction comment, keeps the dictation record
 * held by FileOperation.Instance matched to the saved file, and manages the cached header data
 * used to detect changes. Header state lives in mainHistory and jobData, which hold current edits,
 * and in writeJobData, writeIndexMark and writeVerbalComment, which hold the last written
 * snapshot. NewHeaderInfo or GetHeaderInfo fill both sides. WriteHeaderInfoDictation compares the
 * two sides to decide what to write and then refreshes the snapshot. Save writes the audio,
 * updates the record, writes the header and drops recovery data, in that order; other helpers
 * build a record for the current file, search folders and pick audio devices.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using DSS.DeviceOperation;
using DSS.DictationXMLLib;
using DSS.FolderLib;
using DSS.DssFormat;
using DSS.DictationLib;
using DSS.FileOperationLib;

namespace DSS.PlayerLib
{
    using ResultCode = DSS.FileOperationLib.ResultCode;
    /// <summary>
    /// ディクテーションデータ再生管理クラス(側がわの実装です)
    /// </summary>
    public sealed partial class Player : IDisposable
    {
        #region パブリックメソッド

        /// <summary>
        /// ファイルを保存する
        /// </summary>
        public ResultCode Save()
        {
            // The result starts as InternalProgramError and becomes SUCCESS only at the end of the
            // committed path, so a missing control, a failed audio save or an exception all report
            // failure.
            PlayerLog.Info(MethodBase.GetCurrentMethod(), PlayerLog.Args());
            ResultCode resultCode = ResultCode.InternalProgramError;

            try
            {
                // メイン保存
                IRecControl objRecControl = (IRecControl)this.objMainPlayControl;
                // The direct cast throws InvalidCastException, rather than giving null, when the
                // main control does not implement IRecControl; the catch below turns that into
                // InternalProgramError. The null check covers only a missing control.
                if (objRecControl != null)
                {
                    string password = mainFile.CurrentPassword;
                    // The extension depends on whether a non-empty password is set. Saving with a
                    // password can therefore rename the file to the variant FileUtil.GetExtension
                    // returns for true, and CurrentPath follows that new name after a successful
                    // save.
                    string extension = FileUtil.GetExtension(fileType, password != null && password.Length > 0 ? true : false);
                    // Only the extension of the current path is replaced; directory and base name
                    // stay the same.
                    string savePath = FileUtil.ChangeExtension(mainFile.CurrentPath, extension);
                    // Chooses whether the database record is later updated in place or finalized
                    // as a newly prepared one.
                    bool isSaveAfterRecordingOrEditFile = false;

                    // 録音現在状態とファイルパスを確認する（最近RPCファイルは現在状態がデータベースに存在しているかどうかを判断する）
                    if (this.objOpenDictation != null && this.objOpenDictation.FilePath.ToLower() == savePath.ToLower())
                    {
                        // Both paths are lower-cased before comparing, so an open dictation whose
                        // path differs only in letter case counts as the same file and its
                        // existing record is updated.
                        isSaveAfterRecordingOrEditFile = true;
                    }
                    else
                    {
                        // The record for the current path is removed and a new one prepared.
                        // AfterMakeDictationFile is called later with true on success or false on
                        // failure, so the preparation is paired with a completion on both
                        // outcomes.
                        if (FileOperation.Instance != null)
                        {
                            // 基本状態をデータベースのファイルを消す
                            FileOperation.Instance.Processor.DeleteDictationFile(mainFile.CurrentPath);
                            // 新しい状態を録音ファイルにデータベースに追加する
                            FileOperation.Instance.ReadyForMakeDictationFile(mainFile.CurrentPath);
                        }
                    }

                    // Points at the control being saved while its save runs; it moves to the
                    // comment control for the comment save and is set back to null at the end of
                    // Save whatever the outcome.
                    this.objProcessRecControl = objRecControl;
                    // Negative means failure and zero or more means success. The same variable
                    // later carries the comment save result, so a failed comment save also blocks
                    // the database steps.
                    int saveResult = objRecControl.Save(savePath, password);
                    if (saveResult >= 0)
                    {
                        PlayerLog.Info(MethodBase.GetCurrentMethod(), "Save InstructionComment");
                        // CurrentPath moves to the saved path before the comment is handled, so a
                        // newly derived comment path is based on the renamed main file.
                        mainFile.CurrentPath = savePath;

                        // 付加コメント
                        if (this.objInstructionPlayControl != null)
                        {
                            // A comment control holding zero duration has no audio to save; its
                            // existing file is deleted instead.
                            uint duration = 0;
                            this.objInstructionPlayControl.GetDuration(out duration);
                            if (duration > 0)
                            {
                                // commentFile is null again when an earlier save found the comment empty.
                                if (commentFile == null)
                                {
                                    commentFile = new PlayerFilePath();
                                    // A comment path is derived from the main file only when none
                                    // is known, e.g. on the first save or after an earlier save
                                    // found the comment empty.
                                    commentFile.CurrentPath = FileUtil.GetNewInstructionCommentPath(mainFile.CurrentPath);
                                }
                                // The comment takes the main file's extension, so both files are
                                // written with or without password protection together.
                                commentFile.CurrentPath = FileUtil.ChangeExtension(commentFile.CurrentPath, extension);
                                IRecControl objInstructionRecControl = (IRecControl)this.objInstructionPlayControl;
                                this.objProcessRecControl = objInstructionRecControl;
                                // The comment is saved with the same password as the main file.
                                saveResult = objInstructionRecControl.Save(commentFile.CurrentPath, password);
                            }
                            else
                            {
                                // The comment control exists but holds no audio. As in the else
                                // branch below, the file is deleted and commentFile is set to null.
                                if (commentFile.CurrentPath != null)
                                {
                                    // Clearing commentFile after deleting makes the later
                                    // association step remove the comment link from the record.
                                    DeleteFile(commentFile.CurrentPath);
                                    commentFile = null;
                                }
                            }
                        }
                        else
                        {
                            // With no comment control, a comment file left from before is deleted
                            // so no stale comment remains beside the saved main file.
                            if (commentFile != null && commentFile.CurrentPath != null)
                            {
                                DeleteFile(commentFile.CurrentPath);
                                commentFile = null;
                            }
                        }
                    }

                    // Holds the comment result when a comment was saved, otherwise the main
                    // result; only a non-negative value commits the database, header and recovery
                    // steps.
                    if (saveResult >= 0)
                    {
                        // ファイル処理
                        DictationReference replacedDictation = null; //異常処理があった際は、nullを設定する。
                        // replacedDictation stays null when FileOperation.Instance is missing or
                        // the call gives no record, and then the association, timestamp and
                        // open-record updates are skipped.
                        if (FileOperation.Instance != null)
                        {
                            if (!isSaveAfterRecordingOrEditFile)
                            {
                                // Passing true finalizes the record prepared before the audio
                                // save.
                                FileOperation.Instance.AfterMakeDictationFile(savePath, true, out replacedDictation);
                            }
                            else
                            {
                                // 存在している現在状態を更新する
                                FileOperation.Instance.UpdateDictationFileAfterRecording(savePath, out replacedDictation);
                            }
                        }

                        if (replacedDictation != null)
                        {
                            // 付加コメント状態を結合
                            if (commentFile != null)
                            {
                                // FileOperation.Instance is used without a null check because
                                // replacedDictation can be non-null only when Instance existed
                                // above.
                                FileOperation.Instance.AssociateInstructionComment(replacedDictation);
                            }
                            else
                            {
                                FileOperation.Instance.RemoveAssociateInstructionComment(replacedDictation);
                            }

                            // 最新タイムスタンプ保存
                            recStartTime = replacedDictation.CreatedDate;
                            // Timestamps are taken from the updated record, and objOpenDictation
                            // is then replaced by it, so later header writes and record building
                            // use the saved state.
                            recEndTime = replacedDictation.CompletedDate;

                            // オープンディクテーションを書き換える
                            objOpenDictation = replacedDictation;
                            // リプレースディクテーションを設定し新しい状態確認できます。
                        }

                        // Marks the header as edited. WriteHeaderInfoDictation sets this back to
                        // false only when its write succeeds, so a failed header write leaves it
                        // marked for a later WriteHeaderInfo call.
                        mainHistory.IsEdited = true;                    //  ここから編集ぶん履歴データを書き込む
                        // The header write result does not change the return code of Save.
                        WriteHeaderInfoDictation();                     //  OpenDictation にがわ保存処理する

                        // リカバリデータを削除する
                        DeleteRecoveryInfo();

                        resultCode = ResultCode.SUCCESS;
                    }
                    else
                    {
                        // ここの例外がある場合、録音出来なかったとき、メイン状態を元に戻ります
                        if (!isSaveAfterRecordingOrEditFile && FileOperation.Instance != null)
                        {
                            DictationReference dicRef;
                            // On a failed save of a new file, passing false to
                            // AfterMakeDictationFile completes the preparation as unsuccessful;
                            // the in-place update path makes no such call.
                            FileOperation.Instance.AfterMakeDictationFile(savePath, false, out dicRef);
                        }
                    }
                }

            }
            catch (System.Exception ex)
            {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, ex);
                // The code is reset only if the exception came after SUCCESS was set; otherwise
                // the initial InternalProgramError stands.
                if (resultCode == ResultCode.SUCCESS)
                {
                    resultCode = ResultCode.InternalProgramError;
                }
            }

            this.objProcessRecControl = null;
            PlayerLog.FailedError(resultCode, MethodBase.GetCurrentMethod(), resultCode.ToString());
            return resultCode;
        }

        /// <summary>
        /// 編集直接の場合に保存処理する
        /// </summary>
        /// <returns></returns>
        private ResultCode SaveForEditDirect()
        {
            // Outside EditDirect mode nothing is saved and SUCCESS is returned, so the call can be
            // made after an edit in any mode.
            ResultCode resultCode = ResultCode.SUCCESS;
            if (openMode == OpenMode.EditDirect)
            {
                // 編集直接の場合、自動保存を行うようにする。
                resultCode = Save();
            }

            return resultCode;
        }

        /// <summary>
        /// ファイルを削除する
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private ResultCode DeleteFile(string path)
        {
            // A null path is rejected before anything is logged. File.Delete does not throw for a
            // missing file in an existing directory, so such a path still yields SUCCESS.
            if (path == null)
            {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), ResultCode.ParameterError.ToString());
                return ResultCode.ParameterError;
            }

            PlayerLog.Info(MethodBase.GetCurrentMethod(), PlayerLog.Args(path));
            ResultCode resultCode = ResultCode.InternalProgramError;

            try
            {
                // Failures such as a locked or read-only file throw and are reported as
                // InternalProgramError.
                System.IO.File.Delete(path);
                resultCode = ResultCode.SUCCESS;
            }
            catch (System.Exception ex)
            {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, ex);
                if (resultCode == ResultCode.SUCCESS)
                {
                    resultCode = ResultCode.InternalProgramError;
                }
            }

            PlayerLog.FailedError(resultCode, MethodBase.GetCurrentMethod(), resultCode.ToString());
            return resultCode;
        }

        /// <summary>
        /// ヘッダー情報を新規作成キャッシュデータを作る
        /// </summary>
        /// <returns></returns>
        private ResultCode NewHeaderInfo()
        {
            // mainHistory is replaced with zero capacities first, so it is a fresh empty history
            // even when no control is open and the method returns early.
            mainHistory = new HeaderHistory(MaxHistory, 0, 0);

            if (this.objCurrentPlayControl == null)
            {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), ResultCode.PlayerNotOpenedError.ToString());
                return ResultCode.PlayerNotOpenedError;
            }

            try
            {
                AUDIOFORMAT audioFormatData;
                objCurrentPlayControl.GetAudioFormat(out audioFormatData);
                // Index mark and verbal comment capacities come from the open control's file type,
                // so formats without those features get zero-capacity lists.
                mainHistory = new HeaderHistory(MaxHistory, PlayerUtil.GetIndexMarkCapacity((FileType)audioFormatData.FileType), PlayerUtil.GetVerbalCommentCapacity((FileType)audioFormatData.FileType));

                // The option item array is sized for the file type; each element's Name and Id are
                // then set to empty strings so later comparisons see empty text.
                jobData.OptionItems = new DssOptionItem[PlayerUtil.GetOptionItemCapacity((FileType)audioFormatData.FileType)];

                jobData.WorkTypeID = string.Empty;
                jobData.Notes = string.Empty;
                jobData.PriorityStatus = DssPriorityStatus.None;
                // Priority level 7 is also set on writeJobData below, so this default alone does
                // not count as a change on the first header write.
                jobData.PriorityLevel = 7;
                // The author ID is the upper-cased login name cut to 16 characters; e.g. a
                // 20-character user name keeps its first 16.
                jobData.AuthorID = System.Environment.UserName.ToUpper();
                if (jobData.AuthorID.Length > 16)
                {
                    jobData.AuthorID = jobData.AuthorID.Substring(0, 16);
                }
                for (int i = 0; i < jobData.OptionItems.Length; i++)
                {
                    jobData.OptionItems[i].Name = string.Empty;
                    jobData.OptionItems[i].Id = string.Empty;
                }

                // ヘッダー情報書き込み用
                this.writeJobData = new JobData();
                // Only the priority level is set on the snapshot; its other fields keep what the
                // JobData constructor gives, and the first WriteHeaderInfoDictation compares
                // jobData against those.
                this.writeJobData.PriorityLevel = 7;
                // Empty snapshot lists with the history's capacities, so any mark or comment added
                // after creation differs from the snapshot.
                this.writeIndexMark = new IndexMarkList(mainHistory.IndexMark.Capacity);
                this.writeVerbalComment = new VerbalCommentList(mainHistory.VerbalComment.Capacity);
            }
            catch (Exception ex)
            {
                // Exceptions are only logged and SUCCESS is still returned, with mainHistory and
                // jobData filled as far as the steps got.
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, ex);
            }

            return ResultCode.SUCCESS;
        }

        /// <summary>
        /// ディクテーションからキャッシュを作る
        /// </summary>
        /// <param name="dictation"></param>
        /// <returns></returns>
        private ResultCode GetHeaderInfo(DictationReference dictation)
        {
            if (dictation == null)
            {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), ResultCode.ParameterError.ToString());
                return ResultCode.ParameterError;
            }

            MethodBase method = MethodBase.GetCurrentMethod();
            PlayerLog.Info(method, PlayerLog.Args(dictation.FilePath));
            ResultCode resultCode = ResultCode.InternalProgramError;

            try
            {
                // FileFormat is cast through byte to FileType. A capacity of zero means the format
                // stores no index marks or verbal comments, and the copies below are skipped.
                int indexMarkCapacity = PlayerUtil.GetIndexMarkCapacity((FileType)(byte)dictation.FileFormat);
                int verbalCommentCapacity = PlayerUtil.GetVerbalCommentCapacity((FileType)(byte)dictation.FileFormat);
                int optionItemCapacity = PlayerUtil.GetOptionItemCapacity((FileType)(byte)dictation.FileFormat);

                mainHistory = new HeaderHistory(MaxHistory, indexMarkCapacity, verbalCommentCapacity);

                if (indexMarkCapacity > 0 && dictation.IndexMark != null)
                {
                    mainHistory.IndexMark.ItemArray = dictation.IndexMark.ToArray();
                }

                if (verbalCommentCapacity > 0 && dictation.VerbalComment != null)
                {
                    mainHistory.VerbalComment.ItemArray = dictation.VerbalComment.ToArray();
                }

                // A header just loaded from the record has no unsaved edits.
                mainHistory.IsEdited = false;


                jobData.AuthorID = dictation.AuthorID;

                jobData.WorkTypeID = dictation.WorkTypeID;

                jobData.Notes = dictation.Notes;

                jobData.PriorityStatus = dictation.PriorityStatus;

                jobData.PriorityLevel = dictation.PriorityLevel;

                // Option items are resized to the format's capacity and filled by position; e.g.
                // capacity 10 with 3 stored items gives 3 filled and 7 empty entries, while stored
                // items beyond the capacity are dropped.
                jobData.OptionItems = new DssOptionItem[optionItemCapacity];
                DssOptionItem[] tmpOptionItem = dictation.OptionItemData == null ? new DssOptionItem[0] : dictation.OptionItemData.ToArray();
                for (int i = 0; i < jobData.OptionItems.Length; i++)
                {
                    jobData.OptionItems[i].Name = string.Empty;
                    jobData.OptionItems[i].Id = string.Empty;
                    if (i < tmpOptionItem.Length)
                    {
                        jobData.OptionItems[i].Name = tmpOptionItem[i].Name;
                        jobData.OptionItems[i].Id = tmpOptionItem[i].Id;
                    }
                }

                recStartTime = dictation.CreatedDate;
                recEndTime = dictation.CompletedDate;

                // The audio format is rebuilt from the record's quality details, then turned into
                // the format ID and file type that later saves and record building use.
                DssQualityDetail qualityDetail = (DssQualityDetail)dictation.QualityDetail;
                AUDIOFORMAT audioFormatData = new AUDIOFORMAT(
                    (byte)dictation.FileFormat,
                    (byte)qualityDetail.Quality,
                    0,
                    (ushort)qualityDetail.Channels,
                    (uint)qualityDetail.SamplesPerSec,
                    (uint)qualityDetail.BitsPerSec,
                    (ushort)qualityDetail.BitsPerSample);
                this.audioFormat = AudioFormatTable.FormatToId(audioFormatData);
                this.fileType = (FileType)audioFormatData.FileType;

                PlayerLog.Info(method, "FileType    : {0}", this.fileType);
                PlayerLog.Info(method, "FormatType  : {0}", this.audioFormat);
                PlayerLog.Info(method, "AudioFormat : {0}ch, {1}hz, {2}bit, {3}bps", qualityDetail.Channels, qualityDetail.SamplesPerSec, qualityDetail.BitsPerSample, qualityDetail.BitsPerSec);
                PlayerLog.Info(method, "GUID        : {0}", dictation.GUID);

                resultCode = ResultCode.SUCCESS;
            }
            catch (System.Exception ex)
            {
                PlayerLog.Error(method, string.Empty, ex);
                if (resultCode == ResultCode.SUCCESS)
                {
                    resultCode = ResultCode.InternalProgramError;
                }
            }

            // ヘッダー情報書き込み用
            this.writeJobData = new JobData(jobData);
            // The snapshot is taken after the try even when loading failed, so later change
            // detection compares against whatever state mainHistory and jobData reached.
            this.writeIndexMark = new IndexMarkList(mainHistory.IndexMark.ItemArray);
            this.writeVerbalComment = new VerbalCommentList(mainHistory.VerbalComment.ItemArray);

            PlayerLog.FailedError(resultCode, method, resultCode.ToString());
            return resultCode;
        }

        /// <summary>
        /// ヘッダー情報を書き込む
        /// </summary>
        /// <returns></returns>
        private ResultCode WriteHeaderInfo()
        {
            // Header writing needs an opened player and a known main file path.
            if (this.openMode == OpenMode.UnInitialized)
            {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), ResultCode.PlayerNotOpenedError.ToString());
                return ResultCode.PlayerNotOpenedError;
            }

            if (mainFile.CurrentPath == null)
            {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), ResultCode.InternalProgramError.ToString());
                return ResultCode.InternalProgramError;
            }

            // Recovery data is written before the mode checks, so an Edit session stores its
            // unsaved header edits even though this method then refuses to write them;
            // WriteRecoveryInfo itself acts only in Edit mode while stopped with edits.
            WriteRecoveryInfo();    // リカバリーデータ書き出し

            // In Edit mode the header reaches storage through Save, which calls
            // WriteHeaderInfoDictation directly.
            if (openMode == OpenMode.Edit)
            {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), ResultCode.InternalProgramError.ToString());
                return ResultCode.InternalProgramError;
            }

            // Outside EditDirect, headers are not written while recording is in progress.
            if (openMode != OpenMode.EditDirect && this.playerState == PlayerState.Rec)
            {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), ResultCode.InternalProgramError.ToString());
                return ResultCode.InternalProgramError;
            }

            // With no edits since the last write nothing is sent and SUCCESS is returned.
            if (!mainHistory.IsEdited)
            {
                PlayerLog.Info(MethodBase.GetCurrentMethod(), ResultCode.SUCCESS.ToString());
                return ResultCode.SUCCESS;
            }
            //  ここから編集ぶんのデータを書き込む
            return this.WriteHeaderInfoDictation();
        }

        /// <summary>
        /// ヘッダー情報をディクテーションに書き込む
        /// </summary>
        /// <returns></returns>
        private ResultCode WriteHeaderInfoDictation()
        {
            PlayerLog.Info(MethodBase.GetCurrentMethod(), PlayerLog.Args());
            // Each change call overwrites resultCode, so the returned value is the outcome of the
            // last call made.
            ResultCode resultCode = ResultCode.SUCCESS;

            try
            {
                // With an open dictation the changes go to its database record; otherwise they are
                // written into the header of the file at the current path.
                if (this.objOpenDictation != null)
                {
                    // オープンしたファイルのXMLを使って変更
                    DictationReference dictation = null;
                    CommandSpecification commandSpec;
                    if (FileOperation.Instance != null && FileOperation.Instance.Processor != null
                        )
                    {
                        // If no cached record is found, nothing is written, resultCode stays
                        // SUCCESS and the snapshot below is still refreshed.
                        FileOperation.Instance.Processor.GetDictationReferenceFromCache(this.FilePath, out dictation);
                    }

                    if (dictation != null)
                    {
                        if (openMode == OpenMode.Edit || openMode == OpenMode.EditDirect)
                        {
                            if (this.objOpenDictation.PlaybackPosition != 0)
                            {
                                // このタイミングを採用しないと、単なる再生の場合にもPlaypositionが変わります。 そのために、いきなり WriteHeaderInfo() になる時点でも PlaybackPosition は0にします。
                                resultCode = FileOperation.Instance.ChangeDictationPlaybackPosition(this.objOpenDictation, 0, out commandSpec);
                            }
                        }

                        // Compare returns SUCCESS when the lists match the last written snapshot;
                        // the whole mark or comment array is sent only when they differ.
                        if (this.mainHistory.IndexMark.Compare(writeIndexMark) != ResultCode.SUCCESS)
                        {
                            resultCode = FileOperation.Instance.ChangeDictationIndexMarks(this.objOpenDictation, this.mainHistory.IndexMark.ItemArray, out commandSpec);
                        }

                        if (this.mainHistory.VerbalComment.Compare(writeVerbalComment) != ResultCode.SUCCESS)
                        {
                            resultCode = FileOperation.Instance.ChangeDictationVerbalComments(this.objOpenDictation, this.mainHistory.VerbalComment.ItemArray, out commandSpec);
                        }

                        // With an OriginalPath, changed job fields are set on the cached record
                        // and committed in one EditDictation call; otherwise each changed field
                        // goes through its own FileOperation call.
                        if (this.mainFile != null && !String.IsNullOrEmpty(this.mainFile.OriginalPath))
                        {
                            if (this.jobData.PriorityStatus != this.writeJobData.PriorityStatus)
                            {
                                dictation.PriorityStatus = jobData.PriorityStatus;
                            }

                            if (this.jobData.PriorityLevel != this.writeJobData.PriorityLevel)
                            {
                                dictation.PriorityLevel = jobData.PriorityLevel;
                            }

                            if (this.jobData.AuthorID != this.writeJobData.AuthorID)
                            {
                                dictation.AuthorID = jobData.AuthorID;
                            }

                            if (this.jobData.WorkTypeID != this.writeJobData.WorkTypeID)
                            {
                                dictation.WorkTypeID = jobData.WorkTypeID;
                            }

                            if (!PlayerUtil.Compare(this.jobData.OptionItems, this.writeJobData.OptionItems))
                            {
                                // A new queue is built from the option item array in its order.
                                dictation.OptionItemData = new Queue<DssOptionItem>(jobData.OptionItems);
                            }

                            if (this.jobData.Notes != this.writeJobData.Notes)
                            {
                                dictation.Notes = jobData.Notes;
                            }

                            // EditDictation runs even when no job field differed.
                            resultCode = FileOperation.Instance.Processor.EditDictation(dictation, true, out commandSpec);
                        }
                        else
                        {
                            if (this.jobData.PriorityStatus != this.writeJobData.PriorityStatus)
                            {
                                resultCode = FileOperation.Instance.ChangeDictationPriority(this.objOpenDictation, jobData.PriorityStatus, out commandSpec);
                            }

                            if (this.jobData.PriorityLevel != this.writeJobData.PriorityLevel)
                            {
                                resultCode = FileOperation.Instance.ChangeDictationPriorityLevel(this.objOpenDictation, jobData.PriorityLevel, out commandSpec);
                            }

                            if (this.jobData.AuthorID != this.writeJobData.AuthorID)
                            {
                                resultCode = FileOperation.Instance.ChangeDictationAuthorID(this.objOpenDictation, jobData.AuthorID, out commandSpec);
                            }

                            if (this.jobData.WorkTypeID != this.writeJobData.WorkTypeID)
                            {
                                resultCode = FileOperation.Instance.ChangeDictationWorkTypeID(this.objOpenDictation, jobData.WorkTypeID, out commandSpec);
                            }

                            if (!PlayerUtil.Compare(this.jobData.OptionItems, this.writeJobData.OptionItems))
                            {
                                // After the option items change, every item in the array, empty
                                // ones included, is passed to UpdateLastInputOptionItem under the
                                // current WorkTypeID.
                                resultCode = FileOperation.Instance.ChangeDictationOptionItems(this.objOpenDictation, jobData.OptionItems, out commandSpec);

                                // 追加オプションの値をサーバ情報に格納
                                foreach (DssOptionItem opt in this.jobData.OptionItems)
                                {
                                    FileOperation.Instance.Processor.UpdateLastInputOptionItem(this.jobData.WorkTypeID, opt.Name, opt.Id, true, true);
                                }
                            }

                            if (this.jobData.Notes != this.writeJobData.Notes)
                            {
                                resultCode = FileOperation.Instance.ChangeDictationNotes(this.objOpenDictation, jobData.Notes, out commandSpec);
                            }
                        }
                    }
                }
                else
                {   // ロードファイルにヘッダーを書き込む

                    // dssファイルのXMLに書き込む場合
                    DssHeaderControl header = DssHeaderControl.GetHeaderControl(mainFile.CurrentPath, false);
                    // A null header control means the file header could not be opened, and
                    // DssHeaderOpenError is returned.
                    if (header != null)
                    {
                        if (openMode == OpenMode.Edit || openMode == OpenMode.EditDirect)
                        {
                            // Edit modes reset the playback position stored in the header to zero.
                            header.PlaybackPosition = 0;    // いきなり結合開始時点のままで保存した場合
                        }

                        header.IndexMarks.Items = mainHistory.IndexMark.ItemArray;

                        // Only StartTime and EndTime of the first Count comments are copied into
                        // new elements; other fields of each DssVerbalComment are not copied, and
                        // Count rather than the array length bounds the loop.
                        int count = mainHistory.VerbalComment.Count;
                        DssVerbalComment[] tmpVC = new DssVerbalComment[count];
                        DssVerbalComment[] verbalCommentArray = mainHistory.VerbalComment.ItemArray;
                        for (int i = 0; i < count; i++)
                        {
                            tmpVC[i].StartTime = verbalCommentArray[i].StartTime;
                            tmpVC[i].EndTime = verbalCommentArray[i].EndTime;
                        }

                        header.VerbalComments.Items = tmpVC;

                        // In this path all job fields are written without comparing against the
                        // snapshot.
                        header.AuthorID = this.jobData.AuthorID;
                        header.WorkTypeID = this.jobData.WorkTypeID;
                        header.OptionItems = this.jobData.OptionItems;
                        header.Notes = this.jobData.Notes;
                        header.PriorityStatus = this.jobData.PriorityStatus;
                        header.PriorityLevel = this.jobData.PriorityLevel;

                        // When a comment file exists,
                        // FileOperationProcessor.SyncHeaderToInstructionComment is given the main
                        // file's folder, name, comment name and format; this runs after the main
                        // header fields are set and before header is disposed.
                        if (commentFile != null)
                        {
                            DictationLib.WorkItemProperties wipOpen = new WorkItemProperties(WorkItemKind.Dictation);
                            wipOpen.FolderPath = mainFile.CurrentDirectory;
                            wipOpen.FileName = mainFile.CurrentFileName;
                            wipOpen.InstructionCommentName = commentFile.CurrentFileName;
                            wipOpen.FileFormat = header.FileFormat;
                            FileOperationProcessor.SyncHeaderToInstructionComment(wipOpen);
                        }
                        header.Dispose();
                        header = null;
                    }
                    else
                    {
                        resultCode = ResultCode.DssHeaderOpenError;
                    }
                }

                // The snapshot is refreshed and IsEdited cleared only on success, so after a
                // failure the next write finds the same differences again.
                if (resultCode == ResultCode.SUCCESS)
                {
                    // ヘッダー情報書き込み用
                    this.writeJobData = new JobData(jobData);
                    this.writeIndexMark = new IndexMarkList(mainHistory.IndexMark.ItemArray);
                    this.writeVerbalComment = new VerbalCommentList(mainHistory.VerbalComment.ItemArray);
                    mainHistory.IsEdited = false;
                }
            }
            catch (System.Exception ex)
            {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, ex);
                resultCode = ResultCode.InternalProgramError;
            }

            PlayerLog.FailedError(resultCode, MethodBase.GetCurrentMethod(), resultCode.ToString());
            return resultCode;
        }

        /// <summary>
        /// リカバリーデークを作る
        /// </summary>
        /// <returns></returns>
        private ResultCode WriteRecoveryInfo()
        {
            // Modes other than Edit and EditDirect return NoSupportError without logging.
            if (openMode != OpenMode.Edit && openMode != OpenMode.EditDirect)
            {
                return ResultCode.NoSupportError;
            }

            if (objMainPlayControl == null)
            {
                PlayerLog.Warn(MethodBase.GetCurrentMethod(), ResultCode.PlayerNotOpenedError.ToString());
                return ResultCode.PlayerNotOpenedError;
            }

            if (mainFile.CurrentPath == null)
            {
                PlayerLog.Warn(MethodBase.GetCurrentMethod(), ResultCode.InternalProgramError.ToString());
                return ResultCode.InternalProgramError;
            }

            // Recovery data is saved only in Edit mode, while stopped and with unsaved edits; e.g.
            // EditDirect, or Edit while playing, returns NoSupportError with a warning.
            if (openMode != OpenMode.Edit || this.playerState != PlayerState.Stop || !mainHistory.IsEdited)
            {
                PlayerLog.Warn(MethodBase.GetCurrentMethod(), ResultCode.NoSupportError.ToString());
                return ResultCode.NoSupportError;
            }
            PlayerLog.Info(MethodBase.GetCurrentMethod(), PlayerLog.Args());

            // Recovery data is keyed by the current main file path, which DeleteRecoveryInfo uses
            // to find it again.
            RecoveryData recoveryData = new RecoveryData(mainFile.CurrentPath);
            // The comment path is stored only when both a comment control and a comment file
            // exist.
            if (this.objInstructionPlayControl != null && commentFile != null)
            {
                recoveryData.InstructionCommentPath = commentFile.CurrentPath;
            }
            // The current job data and history arrays are stored and then written by
            // RecoveryData.Save.
            recoveryData.JobData = this.jobData;
            recoveryData.IndexMarks = mainHistory.IndexMark.ItemArray;
            recoveryData.VerbalComments = mainHistory.VerbalComment.ItemArray;

            ResultCode resultCode = recoveryData.Save();
            PlayerLog.FailedError(resultCode, MethodBase.GetCurrentMethod(), resultCode.ToString());
            return resultCode;
        }

        /// <summary>
        /// リカバリーデータを削除する
        /// </summary>
        /// <returns></returns>
        private ResultCode DeleteRecoveryInfo()
        {
            // Each missing piece of player state returns PlayerNotOpenedError without logging.
            if (objMainPlayControl == null)
            {
                return ResultCode.PlayerNotOpenedError;
            }

            if (mainFile == null)
            {
                return ResultCode.PlayerNotOpenedError;
            }

            if (mainFile.CurrentPath == null)
            {
                return ResultCode.PlayerNotOpenedError;
            }

            // Only Edit mode writes recovery data, so other modes have nothing to delete and
            // return SUCCESS.
            if (openMode != OpenMode.Edit)
            {
                return ResultCode.SUCCESS;
            }

            PlayerLog.Info(MethodBase.GetCurrentMethod(), PlayerLog.Args());

            RecoveryData recoveryData = new RecoveryData(mainFile.CurrentPath);

            ResultCode resultCode = recoveryData.Delete();
            PlayerLog.FailedError(resultCode, MethodBase.GetCurrentMethod(), resultCode.ToString());
            return resultCode;
        }

        /// <summary>
        /// ディクテーションを作る
        /// </summary>
        /// <param name="dictation"></param>
        /// <returns></returns>
        private ResultCode GetCurrentDictationInfo(out DictationReference dictation)
        {
            // The out value is set first, so even the uninitialized-player return gives the caller
            // a non-null record.
            dictation = new DictationReference();
            PlayerLog.Info(MethodBase.GetCurrentMethod(), PlayerLog.Args());

            if (this.OpenMode == OpenMode.UnInitialized)
            {
                return ResultCode.PlayerNotOpenedError;
            }

            DictationReference dicRef = null;

            try
            {
                // The record comes from the cached entry for the open dictation, from the open
                // dictation itself when no cache entry exists, or from the current audio format
                // for a new recording.
                if (objOpenDictation != null)
                {
                    // 録音中、元々ある同タイトルのファイルを再生する場合、開いているディクテーションのオブジェクトから引っ張ってくる。
                    if (FileOperation.Instance != null)
                    {
                        FileOperation.Instance.Processor.GetDictationReferenceFromCache(objOpenDictation.FilePath, out dicRef);
                    }

                    if (dicRef != null)
                    {
                        // The cached record is wrapped in a new DictationReference before any
                        // fields are set.
                        dicRef = new DictationReference(dicRef);
                        // In Play mode jobData is overwritten from the record; option items are
                        // matched by position up to jobData's current array length.
                        if (this.openMode == OpenMode.Play)
                        {
                            jobData.AuthorID = dicRef.AuthorID;

                            jobData.WorkTypeID = dicRef.WorkTypeID;

                            jobData.Notes = dicRef.Notes;

                            jobData.PriorityStatus = dicRef.PriorityStatus;

                            jobData.PriorityLevel = dicRef.PriorityLevel;

                            DssOptionItem[] tmpOptionItem = dicRef.OptionItemData == null ? new DssOptionItem[0] : dicRef.OptionItemData.ToArray();
                            for (int i = 0; i < jobData.OptionItems.Length; i++)
                            {
                                jobData.OptionItems[i].Name = string.Empty;
                                jobData.OptionItems[i].Id = string.Empty;
                                if (i < tmpOptionItem.Length)
                                {
                                    jobData.OptionItems[i].Name = tmpOptionItem[i].Name;
                                    jobData.OptionItems[i].Id = tmpOptionItem[i].Id;
                                }
                            }
                        }
                    }
                    else
                    {
                        dicRef = new DictationReference(objOpenDictation);
                    }
                }
                else
                {
                    // 新規作成の場合
                    WorkItemProperties wip = new WorkItemProperties(WorkItemKind.Dictation);
                    // A new recording gets its file format and quality details from the current
                    // format ID and is marked LicenseFree.
                    AUDIOFORMAT audioFormatData = AudioFormatTable.IdToFormat(this.audioFormat);
                    DssQualityDetail qualityDetail = new DssQualityDetail();
                    qualityDetail.Quality = (DssFormat.DssQuality)audioFormatData.Quality;
                    qualityDetail.Channels = audioFormatData.Channels;
                    qualityDetail.SamplesPerSec = (int)audioFormatData.SamplesPerSec;
                    qualityDetail.BitsPerSample = audioFormatData.BitsPerSample;
                    qualityDetail.BitsPerSec = (int)audioFormatData.BitsPerSec;
                    wip.FileFormat = (DssFileFormat)audioFormatData.FileType;
                    wip.LicenseID = DssLicenseID.LicenseFree;
                    wip.QualityDetail = qualityDetail;
                    dicRef = new DictationReference(wip);
                }

                // Location, marks, comments, timestamps and recording length are taken from the
                // player's current state whichever source the record came from.
                WorkItemProperties wipNew = dicRef;
                wipNew.FolderPath = mainFile.CurrentDirectory;
                wipNew.FileName = mainFile.CurrentFileName;
                // An empty comment name is used when there is no comment file.
                wipNew.InstructionCommentName = commentFile != null ? commentFile.CurrentFileName : string.Empty;

                wipNew.IndexMark = new List<int>(mainHistory.IndexMark.ItemArray);
                wipNew.VerbalComment = new List<DssVerbalComment>(mainHistory.VerbalComment.ItemArray);

                wipNew.CreatedDate = recStartTime;
                wipNew.CompletedDate = recEndTime;
                wipNew.RecordingTime = Duration;
                // Edit modes take job fields from jobData and set the process to Lifting and the
                // status to RecDataInputed; other modes keep the record's values.
                if (this.OpenMode == OpenMode.Edit || this.OpenMode == OpenMode.EditDirect)
                {
                    wipNew.AuthorID = jobData.AuthorID;
                    wipNew.WorkTypeID = jobData.WorkTypeID;
                    wipNew.Notes = jobData.Notes;
                    wipNew.OptionItemData = new Queue<DssOptionItem>(jobData.OptionItems);
                    wipNew.PriorityStatus = jobData.PriorityStatus;
                    wipNew.PriorityLevel = jobData.PriorityLevel;
                    wipNew.DictationProcess = DictationProcess.Lifting;
                    wipNew.DictationStatus = DictationStatus.RecDataInputed;
                }

            }
            catch (System.Exception ex)
            {
                // An exception is only logged; SUCCESS is still returned with dicRef as far as it
                // was built, which is null if the exception came before any record was created.
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, ex);
            }

            dictation = dicRef;
            return ResultCode.SUCCESS;
        }

        /// <summary>
        /// 録音フォルダーを取得する
        /// </summary>
        /// <returns></returns>
        private FolderReference GetRecordingTray()
        {
            // Null is returned when FileOperation.Instance is missing, the folder is not found or
            // an exception occurs.
            FolderReference recordingTray = null;

            try
            {
                if (FileOperation.Instance != null)
                {
                    FileOperation.Instance.GetFolder(out recordingTray, FolderType.RecordingTray);
                }
            }
            catch (System.Exception ex)
            {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, ex);
            }
            return recordingTray;
        }

        /// <summary>
        /// フォルダーを検索する
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private FolderReference FindSubFolder(FolderReference folder, FolderType type)
        {
            // Depth-first search that tests each subfolder before its descendants and returns the
            // first match; the passed folder itself is not tested. E.g. if child 0 has a matching
            // grandchild and child 1 matches, the grandchild is returned.
            if (folder == null || folder.SubFolders == null)
            {
                return null;
            }

            FolderReference retFolder = null;
            for (int i = 0; i < folder.SubFolders.Count; i++)
            {
                if (folder.SubFolders[i] != null)
                {
                    if (folder.SubFolders[i].FolderType == type)
                    {
                        retFolder = folder.SubFolders[i];
                        break;
                    }
                    else if (folder.SubFolders[i].SubFolders != null)
                    {
                        retFolder = FindSubFolder(folder.SubFolders[i], type);
                        if (retFolder != null)
                        {
                            break;
                        }
                    }
                }

            }

            return retFolder;
        }

        /// <summary>
        /// 規定値のスピーカー名を取得する
        /// </summary>
        /// <param name="deviceName"></param>
        /// <returns></returns>
        private ResultCode GetDefaultSpeakerName(out string deviceName)
        {
            // The name is set only when the enumerator reports a standard device index of zero or
            // more; otherwise the result stays PlayerSpeakerDeviceError.
            deviceName = null;
            ResultCode resultCode = ResultCode.PlayerSpeakerDeviceError;

            try
            {
                IEnumSpeakerDevice objEnum = AudioProcWrapper.GetEnumSpeakerDevice();
                if (objEnum != null)
                {
                    int deviceIndex = objEnum.GetStandardDevice();
                    if (deviceIndex >= 0)
                    {
                        objEnum.GetDeviceName(deviceIndex, out deviceName);
                        resultCode = ResultCode.SUCCESS;
                    }
                    // The device count is stored even when no standard device was found.
                    speakerDeviceCount = objEnum.GetCount();
                    // The enumerator is released here, not after the catch, so an exception before
                    // this line skips the release.
                    if (Marshal.IsComObject(objEnum)) Marshal.ReleaseComObject(objEnum);
                }
            }
            catch (System.Exception ex)
            {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, ex);
            }

            PlayerLog.FailedWarn(resultCode, MethodBase.GetCurrentMethod(), resultCode.ToString());
            return resultCode;
        }

        /// <summary>
        /// 規定値のマイク名を取得する
        /// </summary>
        /// <param name="deviceName"></param>
        /// <returns></returns>
        private ResultCode GetDefaultMicrophoneName(out string deviceName)
        {
            // Every device is scanned. The first name that AudioUtilities.IsCompanyDevice accepts
            // wins, otherwise the first other name; e.g. devices A (not accepted), B and C (both
            // accepted) give B. With no devices the name stays null and the initial error code is
            // returned.
            deviceName = null;
            ResultCode resultCode = ResultCode.PlayerSpeakerDeviceError;

            try
            {
                IEnumMicrophoneDevice objEnum = AudioProcWrapper.GetEnumMicrophoneDevice();
                if (objEnum != null)
                {
                    string companyDevice = null;
                    string otherDevice = null;

                    for (int i = 0; i < objEnum.GetCount(); i++)
                    {
                        string name;
                        objEnum.GetDeviceName(i, out name);
                        if (AudioUtilities.IsCompanyDevice(name))
                        {
                            if (companyDevice == null)
                            {
                                companyDevice = name;
                            }
                        }
                        else
                        {
                            if (otherDevice == null)
                            {
                                otherDevice = name;
                            }
                        }
                    }
                    if (companyDevice != null)
                    {
                        deviceName = companyDevice;
                        resultCode = ResultCode.SUCCESS;
                    }
                    else if (otherDevice != null)
                    {
                        deviceName = otherDevice;
                        resultCode = ResultCode.SUCCESS;
                    }
                    else
                    {
                        deviceName = null;
                    }

                    // The device count is read again from the enumerator and stored.
                    microphoneDeviceCount = objEnum.GetCount();
                    if (Marshal.IsComObject(objEnum)) Marshal.ReleaseComObject(objEnum);
                }
            }
            catch (System.Exception ex)
            {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, ex);
            }

            PlayerLog.FailedWarn(resultCode, MethodBase.GetCurrentMethod(), resultCode.ToString());
            return resultCode;
        }

        /// <summary>
        /// 機器の入力者IDを取得する
        /// </summary>
        /// <returns></returns>
        private string GetDeviceAuthorID()
        {
            // Failures are only logged; the method returns the author ID, which stays empty when
            // no device matches microphoneName, the critical section is not enabled or an
            // exception occurs.
            ResultCode resultCode = ResultCode.InternalProgramError;
            string authorId = string.Empty;
            try
            {
                Device device = null;
                resultCode = FindDeviceFromMicrohpne(out device, microphoneName, false);
                if (resultCode == ResultCode.SUCCESS)
                {
                    // The using block releases the device's critical section when the block ends,
                    // including on exceptions, and GetAuthorID is called only if IsEnable reports
                    // that the section is held.
                    using (AutoCriticalSection acs = new AutoCriticalSection(device))
                    {
                        if (acs.IsEnable())
                        {
                            // The device's integer result is cast directly to ResultCode for
                            // logging; authorId keeps any value GetAuthorID wrote even if that
                            // result is an error.
                            resultCode = (ResultCode)device.GetAuthorID(ref authorId);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, ex);
                if (resultCode == ResultCode.SUCCESS)
                {
                    resultCode = ResultCode.InternalProgramError;
                }
            }

            PlayerLog.FailedWarn(resultCode, MethodBase.GetCurrentMethod(), resultCode.ToString());

            return authorId;
        }

        #endregion
    }
}

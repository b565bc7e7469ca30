/*
 * Splits one dictation into two files at a given position and gives each half its own copy of the
 * source's instruction comment, if there is one. Preparation fills four fileInfo entries: 0 and 1
 * are the two audio halves from one source, and 2 and 3 are the instruction comment for each half.
 * It plans one or two processes. Process 0 hands both audio outputs to a split control, and
 * process 1 converts the comment once into entry 2. After the last process, CompleteProcess moves
 * the outputs, duplicates the comment and divides marks, notes and recording time at the split.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;

using DSS.DssFormat;
using DSS.DictationLib;
using DSS.FileOperationLib;

namespace DSS.PlayerLib
{
    using ResultCode = DSS.FileOperationLib.ResultCode;
    /// <summary>
    /// 分割変換をコントロールするクラス
    /// </summary>
    public sealed class SplitControler : ConverterBase
    {
        /// <summary>
        /// Output password for both halves and for the instruction comment. When it is empty, null
        /// goes to AddSplitInfo and SetOutputPath is not called.
        /// </summary>
        private string encryptPassword = string.Empty;

        /// <summary>
        /// Split point given to AddSplitInfo for the second half, and used in CompleteProcess to
        /// divide marks, notes and recording time. Preparation rejects 0.
        /// </summary>
        private int splitPosition = 0;

        /// <summary>
        /// 変換先暗号化パスワード
        /// </summary>
        public string EncryptPassword
        {
            get { return this.encryptPassword; }
            set { this.encryptPassword = value != null ? value : string.Empty; }
        }

        /// <summary>
        /// 各種的設定
        /// </summary>
        /// <param name="destination1"></param>
        /// <param name="destination2"></param>
        /// <param name="source"></param>
        /// <param name="password"></param>
        /// <param name="position"></param>
        /// <param name="formatId"></param>
        /// <returns></returns>
        public ResultCode Preparation(DictationReference destination1, DictationReference destination2,
            DictationReference source, string password, int position, OptionManagement.AudioFormat formatId)
        {
            // A missing reference or a zero position returns Param before any state changes.
            if (destination1 == null || destination2 == null || source == null || position == 0)
            {
                return ResultCode.Param;
            }

            // A converter that is already prepared or is not Ready is refused, so the plan of a
            // pending job is not replaced.
            if (this.maxProcess > 0 || this.currentStatus != ConverterStatus.Ready)
            {
                PlayerLog.Warn(System.Reflection.MethodInfo.GetCurrentMethod(), ResultCode.Failed_Control.ToString());
                return ResultCode.Failed_Control;
            }

            PlayerLog.Info(System.Reflection.MethodInfo.GetCurrentMethod(), destination1.FilePath);
            PlayerLog.Info(System.Reflection.MethodInfo.GetCurrentMethod(), destination2.FilePath);
            PlayerLog.Info(System.Reflection.MethodInfo.GetCurrentMethod(), source.FilePath);
            PlayerLog.Info(System.Reflection.MethodInfo.GetCurrentMethod(), position.ToString());
            PlayerLog.Info(System.Reflection.MethodInfo.GetCurrentMethod(), formatId.ToString());

            // The id is mapped to the format passed later to the controls. An id whose FileType is
            // None is rejected.
            this.format = AudioFormatTable.IdToFormat(formatId);
            if ((FileType)this.format.FileType == FileType.None)
            {
                PlayerLog.Error(System.Reflection.MethodInfo.GetCurrentMethod(), ((ResultCode)ResultSubCode.Param).ToString());
                return ResultCode.Param;
            }
            // The DS2HQ and SPMHQ targets need a DS2 or protected DS2 source in SP or LP quality.
            // Any other source returns Status.
            if (formatId == OptionManagement.AudioFormat.DS2HQ || formatId == OptionManagement.AudioFormat.SPMHQ)
            {
                if ((source.FileFormat != DssFileFormat.DS2 && source.FileFormat != DssFileFormat.DS2_Protected)
                    || (source.QualityDetail.Quality != DssFormat.DssQuality.DS2_SP && source.QualityDetail.Quality != DssFormat.DssQuality.DS2_LP))
                {
                    PlayerLog.Warn(System.Reflection.MethodInfo.GetCurrentMethod(), ((ResultCode)ResultSubCode.Status).ToString());
                    return ResultCode.Status;
                }
            }

            // ここで必要な情報を収集・設定する
            string instructionCommentPath = FileUtil.GetInstructionCommentPath(source);
            // There are two processes when an instruction comment path is returned and one
            // otherwise. Only null counts as none here.
            this.maxProcess = instructionCommentPath != null ? 2 : 1;
            // fileInfo always has four entries, whatever maxProcess is. Later code uses
            // fileInfo.Length / 2, which is 2, both as the number of audio halves and as the index
            // of the first instruction comment entry.
            this.fileInfo = new ConverterFileInfo[4];
            this.fileInfo[0].SourceDictation = source;
            this.fileInfo[0].SourcePath = source.FilePath;
            this.fileInfo[0].DestPath = destination1.FilePath;
            this.fileInfo[0].Password = source.IsEncrypted ? password : null;
            // Both halves read the same source file with the same password and share the source
            // dictation, so both inherit its managed info.
            this.fileInfo[1].SourceDictation = source;
            this.fileInfo[1].SourcePath = source.FilePath;
            this.fileInfo[1].DestPath = destination2.FilePath;
            this.fileInfo[1].Password = source.IsEncrypted ? password : null;
            // Entries 2 and 3 share the source comment path, which may be null. Each destination
            // is derived from the destination of the matching half.
            this.fileInfo[2].SourcePath = instructionCommentPath;
            this.fileInfo[2].DestPath = FileUtil.GetNewInstructionCommentPath(this.fileInfo[0].DestPath);
            this.fileInfo[2].Password = source.IsEncrypted ? password : null;
            this.fileInfo[3].SourcePath = instructionCommentPath;
            this.fileInfo[3].DestPath = FileUtil.GetNewInstructionCommentPath(this.fileInfo[1].DestPath);
            this.fileInfo[3].Password = source.IsEncrypted ? password : null;

            this.splitPosition = position;

            return ResultCode.Success;
        }

        /// <summary>
        /// Starts process 0 (splitting the audio) or process 1 (converting the instruction comment)
        /// on a new control. Success is returned only when the final control call, Start, gives a
        /// non-negative HRESULT. A null control, an earlier failure or an exception gives
        /// Failed_Control.
        /// </summary>
        internal override ResultCode NewProcess()
        {
            PlayerLog.Info(System.Reflection.MethodInfo.GetCurrentMethod(), PlayerLog.Args());
            ResultCode resultCode = ResultCode.Failed_Control;
            if (this.objConvertControl != null)
            {
                // The previous control is released first, so each process gets a control of its
                // own.
                if (Marshal.IsComObject(this.objConvertControl)) Marshal.ReleaseComObject(this.objConvertControl);
                this.objConvertControl = null;
            }
            // Process 0 works on entries 0 and 1 and asks for two temp paths. Any later process
            // works on entry 2 and asks for one. E.g. process 1 gives tmpCurrentProcess 2 and
            // isCommentHint 1.
            int tmpCurrentProcess = 0;
            int isCommentHint = fileInfo.Length / 2;
            if (this.currentProcess >= 1)
            {
                tmpCurrentProcess = fileInfo.Length / 2;
                isCommentHint = 1;
            }

            // Temp outputs are used for Dr1, Dr3 and Dr4 targets, or when the source path equals
            // either destination of the pair (ignoring case). For process 1, the pair is entries 2
            // and 3.
            if ((FileType)this.format.FileType == FileType.Dr1
                || (FileType)this.format.FileType == FileType.Dr3
                || (FileType)this.format.FileType == FileType.Dr4
                || fileInfo[tmpCurrentProcess].SourcePath.ToUpper() == fileInfo[tmpCurrentProcess].DestPath.ToUpper()
                || fileInfo[tmpCurrentProcess].SourcePath.ToUpper() == fileInfo[tmpCurrentProcess + 1].DestPath.ToUpper())
            {
                // One temp path is assigned per entry in range, so for process 0 both halves get
                // one. The TempPath check on entry 0 below relies on this.
                string[] destPath = FileUtil.GetTempPath((FileType)this.format.FileType, isCommentHint);
                for (int i = 0; i < isCommentHint; i++)
                {
                    this.fileInfo[tmpCurrentProcess + i].TempPath = destPath[i];
                }
            }

            try
            {
                object objTmp;
                int hr;
                if (this.currentProcess == 0)
                {
                    // 分割コントロール
                    objTmp = AudioProcWrapper.GetSplitControl();
                    if (objTmp != null)
                    {
                        this.objConvertControl = (IConvertControl)objTmp;
                        ISplitControl objSplitControl = (ISplitControl)(this.objConvertControl);
                        // Only the source and its password go to Prepare. The target format is set
                        // separately right after.
                        hr = objSplitControl.Prepare(fileInfo[tmpCurrentProcess].SourcePath, fileInfo[tmpCurrentProcess].Password);
                        if (hr >= 0)
                        {
                            // The format is passed by ref, so the control can update the shared
                            // field.
                            objSplitControl.SetAudioFormat(ref this.format);
                            // A temp path on entry 0 means entry 1 has one too, so both outputs go
                            // either to temp files or straight to their destinations.
                            if (fileInfo[tmpCurrentProcess].TempPath != null)
                            {
                                hr = objSplitControl.AddSplitInfo(fileInfo[tmpCurrentProcess].TempPath, this.encryptPassword != string.Empty ? this.encryptPassword : null, 0);
                                // Each output is given its start position: the first half from 0
                                // and the second from splitPosition. The hr of the first
                                // AddSplitInfo is replaced by that of the second.
                                hr = objSplitControl.AddSplitInfo(fileInfo[tmpCurrentProcess + 1].TempPath, this.encryptPassword != string.Empty ? this.encryptPassword : null, (uint)this.splitPosition);
                            }
                            else
                            {
                                hr = objSplitControl.AddSplitInfo(fileInfo[tmpCurrentProcess].DestPath, this.encryptPassword != string.Empty ? this.encryptPassword : null, 0);
                                hr = objSplitControl.AddSplitInfo(fileInfo[tmpCurrentProcess + 1].DestPath, this.encryptPassword != string.Empty ? this.encryptPassword : null, (uint)this.splitPosition);
                            }
                            if (hr >= 0)
                            {
                                hr = objSplitControl.Start(false);
                            }
                            if (hr >= 0)
                            {
                                resultCode = ResultCode.Success;
                            }
                        }
                    }
                }
                else
                {
                    // 指示メッセージの変換
                    objTmp = AudioProcWrapper.GetFormatConvertControl();
                    // The instruction comment is converted only once, into the temp or destination
                    // path of entry 2. CompleteProcess copies that result for entry 3.
                    if (objTmp != null)
                    {
                        this.objConvertControl = (IConvertControl)objTmp;
                        IFormatConvertControl objFormatConvert = (IFormatConvertControl)(this.objConvertControl);
                        string destPath = fileInfo[tmpCurrentProcess].TempPath != null ? fileInfo[tmpCurrentProcess].TempPath : fileInfo[tmpCurrentProcess].DestPath;
                        hr = objFormatConvert.Prepare(destPath, fileInfo[tmpCurrentProcess].SourcePath, fileInfo[tmpCurrentProcess].Password, ref this.format);
                        // Encryption is requested only after a successful Prepare and only for a
                        // non-empty password.
                        if (hr >= 0 && this.encryptPassword != string.Empty)
                        {
                            hr = objFormatConvert.SetOutputPath(destPath, this.encryptPassword);
                        }
                        if (hr >= 0)
                        {
                            hr = objFormatConvert.Start(false);
                        }
                        if (hr >= 0)
                        {
                            resultCode = ResultCode.Success;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PlayerLog.Error(System.Reflection.MethodInfo.GetCurrentMethod(), string.Empty, ex);
                // Success is set only as the last step of each branch, so an exception leaves
                // resultCode at Failed_Control or sets it to that.
                if (resultCode == ResultCode.Success)
                {
                    resultCode = ResultCode.Failed_Control;
                }
            }

            PlayerLog.FailedError(resultCode, System.Reflection.MethodInfo.GetCurrentMethod(), resultCode.ToString());

            return resultCode;
        }

        /// <summary>
        /// Does its work only after the last process. It moves each half's temp output onto its
        /// destination and builds both new dictations from the written files. It duplicates the
        /// converted instruction comment, divides index marks, spoken notes and recording time at
        /// splitPosition, updates both headers and publishes both results.
        /// </summary>
        internal override ResultCode CompleteProcess()
        {
            PlayerLog.Info(System.Reflection.MethodInfo.GetCurrentMethod(), PlayerLog.Args());
            ResultCode resultCode = ResultCode.Success;
            try
            {
                int nextProcess = this.currentProcess + 1;
                if (nextProcess >= this.maxProcess)
                {
                    // 変換後の音声データファイルを書き込む
                    DictationReference[] dictations = new DictationReference[fileInfo.Length / 2];
                    WorkItemProperties[] wip = new WorkItemProperties[fileInfo.Length / 2];
                    DssHeaderControl[] headerControl = new DssHeaderControl[fileInfo.Length / 2];
                    for (int i = 0; i < fileInfo.Length / 2; i++)
                    {
                        if (this.fileInfo[i].TempPath != null)
                        {
                            // A temp output overwrites the destination, and TempPath is then
                            // cleared so it is not copied twice.
                            File.Copy(this.fileInfo[i].TempPath, this.fileInfo[i].DestPath, true);
                            File.Delete(this.fileInfo[i].TempPath);
                            this.fileInfo[i].TempPath = null;
                        }
                        // Properties are read from each written half. If none are produced, an
                        // empty reference is used, and managed info is then copied from the shared
                        // source.
                        FileOperationProcessor.MakeNewDictationProperty(new FileInfo(this.fileInfo[i].DestPath), out wip[i], false);
                        dictations[i] = wip[i] != null ? new DictationReference(wip[i]) : new DictationReference();
                        FileOperation.Instance.CopyDictationManagedInfo(this.fileInfo[i].SourceDictation, dictations[i]);
                        // wip[i] now refers to the same object as dictations[i], so changes
                        // through wip reach the published results.
                        wip[i] = dictations[i];

                        // A header may be null, and then only that half's properties are updated.
                        headerControl[i] = DssHeaderControl.GetHeaderControl(this.fileInfo[i].DestPath, false);
                        if (headerControl[i] != null)
                        {
                            headerControl[i].AttributeFlag = DssAttributeFlag.None;
                        }
                    }

                    // 分割後の音声ファイルをリネームして、指示メッセージファイルと対応付ける
                    int tmpPos = (this.fileInfo.Length / 2);
                    for (int i = tmpPos; i < fileInfo.Length; i++)
                    {
                        // Nothing is copied when the source has no instruction comment. A temp
                        // result is copied to both entries 2 and 3. Without a temp, entry 2
                        // already sits at its destination, so only entry 3 needs a copy.
                        if (this.fileInfo[tmpPos].SourcePath != null)
                        {
                            if (this.fileInfo[tmpPos].TempPath != null)
                            {
                                File.Copy(this.fileInfo[tmpPos].TempPath, this.fileInfo[i].DestPath, true);
                            }
                            else if (i != tmpPos)
                            {
                                File.Copy(this.fileInfo[tmpPos].DestPath, this.fileInfo[i].DestPath, true);
                            }
                        }
                        // The name is set only when a file exists at the comment destination;
                        // otherwise it stays empty. i - tmpPos maps entries 2 and 3 to halves 0
                        // and 1.
                        wip[i - tmpPos].InstructionCommentName = string.Empty;
                        if (this.fileInfo[i].DestPath != null && File.Exists(this.fileInfo[i].DestPath))
                        {
                            wip[i - tmpPos].InstructionCommentName = Path.GetFileName(this.fileInfo[i].DestPath);
                        }
                    }

                    // インデックスマークを分割する
                    if (this.fileInfo[0].SourceDictation.IndexMark != null)
                    {
                        // Both lists start as full copies of the source marks and are trimmed to
                        // opposite sides of splitPosition.
                        IndexMarkList indexList1 = new IndexMarkList(this.fileInfo[0].SourceDictation.IndexMark.ToArray());
                        IndexMarkList indexList2 = new IndexMarkList(this.fileInfo[0].SourceDictation.IndexMark.ToArray());

                        indexList1.RemoveRange(this.splitPosition, int.MaxValue, false);
                        indexList2.RemoveRange(0, this.splitPosition, true);

                        // Both halves use the capacity of the target file type.
                        indexList1.Capacity = PlayerUtil.GetIndexMarkCapacity((FileType)this.format.FileType);
                        indexList2.Capacity = indexList1.Capacity;

                        wip[0].IndexMark = new List<int>(indexList1.ItemArray);
                        wip[1].IndexMark = new List<int>(indexList2.ItemArray);
                        if (headerControl[0] != null)
                        {
                            headerControl[0].IndexMarks.Items = indexList1.ItemArray;
                        }
                        if (headerControl[1] != null)
                        {
                            headerControl[1].IndexMarks.Items = indexList2.ItemArray;
                        }
                    }

                    // 音声入力を分割する
                    if (this.fileInfo[0].SourceDictation.VerbalComment != null)
                    {
                        // Spoken notes are divided at splitPosition in the same way as the index
                        // marks.
                        VerbalCommentList verbalList1 = new VerbalCommentList(this.fileInfo[0].SourceDictation.VerbalComment.ToArray());
                        VerbalCommentList verbalList2 = new VerbalCommentList(this.fileInfo[0].SourceDictation.VerbalComment.ToArray());

                        verbalList1.RemoveRange(this.splitPosition, int.MaxValue, false);
                        verbalList2.RemoveRange(0, this.splitPosition, true);

                        verbalList1.Capacity = PlayerUtil.GetVerbalCommentCapacity((FileType)this.format.FileType);
                        verbalList2.Capacity = verbalList1.Capacity;

                        wip[0].VerbalComment = new List<DssVerbalComment>(verbalList1.ItemArray);
                        wip[1].VerbalComment = new List<DssVerbalComment>(verbalList2.ItemArray);
                        if (headerControl[0] != null)
                        {
                            headerControl[0].VerbalComments.Items = verbalList1.ItemArray;
                        }
                        if (headerControl[1] != null)
                        {
                            headerControl[1].VerbalComments.Items = verbalList2.ItemArray;
                        }
                    }

                    // 入力時間の書き込み
                    for (int i = 0; i < fileInfo.Length / 2; i++)
                    {
                        // A half whose file reports no recording time gets one derived from the
                        // split. E.g. a source time of 60000 split at 25000 gives 25000 for the
                        // first half and 35000 for the second.
                        if (wip[i].RecordingTime == 0)
                        {
                            if (i == 0)
                            {
                                wip[i].RecordingTime = this.splitPosition;
                            }
                            else
                            {
                                wip[i].RecordingTime = this.fileInfo[0].SourceDictation.RecordingTime - this.splitPosition;
                            }
                        }

                        // Both halves are marked as unread working files, in the properties and in
                        // the matching header words.
                        wip[i].DictationProcess = DictationProcess.Unread;
                        wip[i].DictationStatus = DictationStatus.WorkingFile;
                        if (headerControl[i] != null)
                        {
                            headerControl[i].ProcessWord = DssProcessWord.Unprocessed;
                            headerControl[i].StatusWord = DssStatusWord.WorkingFile;
                            // The attribute flag cleared earlier is set again from each half's
                            // lock state.
                            headerControl[i].AttributeFlag = wip[i].IsLocked ? DssAttributeFlag.Locked : DssAttributeFlag.None;
                            // The instruction comment is synced from the updated properties while
                            // the header is still open.
                            FileOperationProcessor.SyncHeaderToInstructionComment(wip[i]);
                            headerControl[i].Dispose();
                        }
                    }

                    // Both halves are published, in the order of the two destinations.
                    this.assumedDestDictations = dictations;
                }
            }
            catch (Exception ex)
            {
                PlayerLog.Error(System.Reflection.MethodInfo.GetCurrentMethod(), string.Empty, ex);
                // Any exception during the file or header work is logged and turns the result into
                // Failed_Control.
                if (resultCode == ResultCode.Success)
                {
                    resultCode = ResultCode.Failed_Control;
                }
            }

            PlayerLog.FailedError(resultCode, System.Reflection.MethodInfo.GetCurrentMethod(), resultCode.ToString());

            return resultCode;
        }

    }
}

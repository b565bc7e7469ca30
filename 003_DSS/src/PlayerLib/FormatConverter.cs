/*
 * Converts one dictation into another audio format in one or two processes: the audio file and,
 * unless excluded, its instruction comment file. Preparation must run first, while maxProcess is 0
 * and the converter is Ready. It checks the inputs and fills fileInfo with a source, destination
 * and password for each process. NewProcess then takes the entry at currentProcess to a
 * format-convert control from AudioProcWrapper, with an optional selection range, removal of
 * spoken notes, noise cancelling and output encryption. After the last process, CompleteProcess
 * moves temp outputs onto their destinations and builds the new DictationReference and file header
 * from the written file and the source.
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
    /// 拡張子変換をコントロールするクラス
    /// </summary>
    public sealed class FormatConverter : ConverterBase
    {
        /// <summary>
        /// Password for encrypting the output. When it is empty, NewProcess does not call
        /// SetOutputPath. The setter turns null into empty, so the field is never null.
        /// </summary>
        private string encryptPassword = string.Empty;
        /// <summary>
        /// When true, Preparation leaves out the instruction comment and plans only one process.
        /// </summary>
        private bool excludeInstructionComment = false;
        /// <summary>
        /// When true, NewProcess adds selections that skip every spoken note of the source, so
        /// those parts are left out of the output.
        /// </summary>
        private bool deleteVerbalComment = false;

        /// <summary>
        /// Start and end passed to AddSelection, or null for no range. Only two-element arrays are
        /// stored, so once set it cannot be cleared through the property.
        /// </summary>
        private int[] selectRange = null;
        /// <summary>
        /// Sent to the control through SetNoiseCancelValue in every NewProcess.
        /// </summary>
        private NCParam noiseCancelerValue = 0;

        /// <summary>
        /// 変換先暗号化パスワード
        /// </summary>
        public string EncryptPassword
        {
            get { return this.encryptPassword; }
            set { this.encryptPassword = value != null ? value : string.Empty; }
        }

        /// <summary>
        /// 指示メッセージを除くかどうかの設定
        /// </summary>
        public bool ExcludeInstructionComment
        {
            get { return this.excludeInstructionComment; }
            set
            {
                this.excludeInstructionComment = value;
                // Turning exclusion on after Preparation, while the converter is still Ready,
                // drops the second planned process by cutting maxProcess to 1. Turning it off
                // again does not restore it.
                if (this.currentStatus == ConverterStatus.Ready && this.excludeInstructionComment && this.maxProcess > 1)
                {
                    this.maxProcess = 1;
                }
            }
        }

        /// <summary>
        /// 音声入力とキューを解除するかどうかの設定
        /// </summary>
        public bool DeleteVerbalComment
        {
            get { return this.deleteVerbalComment; }
            set { this.deleteVerbalComment = value; }
        }

        /// <summary>
        /// 変換対象の始点と終点を指定する
        /// </summary>
        public int[] SelectRange
        {
            get
            {
                // With no range stored, a new {-1, -1} array is returned on each call. With a
                // range stored, the stored array itself is returned, so changes to it also change
                // the range that NewProcess uses.
                return this.selectRange ?? new int[2] { -1, -1 };
            }
            set
            {
                // Null, or an array of any other length, is ignored and the previous range stays.
                if (value != null && value.Length == 2)
                {
                    this.selectRange = value;
                }
            }
        }

        /// <summary>
        /// ノイズキャンセルの設定
        /// </summary>
        public NCParam NoiseCancelSetting
        {
            get { return this.noiseCancelerValue; }
            set
            {
                // Values other than these four are ignored, leaving the earlier setting in place.
                if (value == NCParam.Non || value == NCParam.Low || value == NCParam.Middle || value == NCParam.High)
                {
                    this.noiseCancelerValue = value;
                }
            }
        }

        /// <summary>
        /// 拡張子変換の各種的設定
        /// </summary>
        /// <param name="destination"></param>
        /// <param name="source"></param>
        /// <param name="password"></param>
        /// <param name="formatId"></param>
        /// <returns></returns>
        public ResultCode Preparation(DictationReference destination, DictationReference source, string password, OptionManagement.AudioFormat formatId)
        {
            // A missing reference returns Param before any state is changed.
            if (destination == null || source == null)
            {
                PlayerLog.Error(System.Reflection.MethodInfo.GetCurrentMethod(), ((ResultCode)ResultSubCode.Param).ToString());
                return ResultCode.Param;
            }
            // A converter that is already prepared (maxProcess above zero) or is not Ready is
            // refused, so the fileInfo of a pending or running job is not replaced.
            if (this.maxProcess > 0 || this.currentStatus != ConverterStatus.Ready)
            {
                PlayerLog.Warn(System.Reflection.MethodInfo.GetCurrentMethod(), ResultCode.Failed_Control.ToString());
                return ResultCode.Failed_Control;
            }

            PlayerLog.Info(System.Reflection.MethodInfo.GetCurrentMethod(), destination.FilePath);
            PlayerLog.Info(System.Reflection.MethodInfo.GetCurrentMethod(), source.FilePath);
            PlayerLog.Info(System.Reflection.MethodInfo.GetCurrentMethod(), formatId.ToString());
            // The id is mapped to the format structure that is later passed by ref to the control.
            // An id whose FileType is None is rejected as a bad parameter.
            this.format = AudioFormatTable.IdToFormat(formatId);
            if ((FileType)this.format.FileType == FileType.None)
            {
                PlayerLog.Error(System.Reflection.MethodInfo.GetCurrentMethod(), ((ResultCode)ResultSubCode.Param).ToString());
                return ResultCode.Param;
            }
            // The DS2HQ and SPMHQ targets are accepted only from a DS2 or protected DS2 source
            // recorded in SP or LP quality. Any other source returns Status.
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
            string instructionCommentPath = this.excludeInstructionComment ? null : FileUtil.GetInstructionCommentPath(source);
            // There is one process for the audio, plus a second for the instruction comment when
            // the source has one and it is not excluded. A null or empty path counts as none.
            this.maxProcess = string.IsNullOrEmpty(instructionCommentPath) ? 1 : 2;
            // Entries are filled in place with no constructor call. Entry 1 gets no
            // SourceDictation, so NewProcess never removes spoken notes from the instruction
            // comment, and CompleteProcess reads marks only from entry 0.
            this.fileInfo = new ConverterFileInfo[this.maxProcess];
            this.fileInfo[0].SourceDictation = source;
            this.fileInfo[0].SourcePath = source.FilePath;
            this.fileInfo[0].DestPath = destination.FilePath;
            // The caller's password is kept only for an encrypted source. For any other source,
            // null is passed to Prepare.
            this.fileInfo[0].Password = source.IsEncrypted ? password : null;
            if (!string.IsNullOrEmpty(instructionCommentPath))
            {
                this.fileInfo[1].SourcePath = instructionCommentPath;
                // The instruction comment's destination is derived from the audio destination
                // path, so the two files stay paired by name.
                this.fileInfo[1].DestPath = FileUtil.GetNewInstructionCommentPath(this.fileInfo[0].DestPath);
                this.fileInfo[1].Password = source.IsEncrypted ? password : null;
            }

            return ResultCode.Success;
        }

        /// <summary>
        /// Starts the conversion for the entry at currentProcess. It picks a temp or final output
        /// path, creates a new format-convert control, applies selections, noise cancelling and
        /// encryption, and starts it. Success is returned only when Start gives a non-negative
        /// HRESULT. A null control, a failed Prepare or an exception gives Failed_Control.
        /// </summary>
        internal override ResultCode NewProcess()
        {
            PlayerLog.Info(System.Reflection.MethodInfo.GetCurrentMethod(), PlayerLog.Args());
            ResultCode resultCode = ResultCode.Failed_Control;
            if (this.objConvertControl != null)
            {
                // The control of the previous process is released first, so each process runs on a
                // control of its own. A non-COM object is only dropped.
                if (Marshal.IsComObject(this.objConvertControl)) Marshal.ReleaseComObject(this.objConvertControl);
                this.objConvertControl = null;
            }
            int tmpCurrentProcess = this.currentProcess;

            // Output goes to a temp file unless the target is text and the destination differs
            // from the source (compared ignoring case). So a conversion in place writes elsewhere
            // first, and CompleteProcess copies the temp file onto DestPath afterwards.
            if ((FileType)format.FileType != FileType.Text || fileInfo[tmpCurrentProcess].SourcePath.ToUpper() == fileInfo[tmpCurrentProcess].DestPath.ToUpper())
            {
                this.fileInfo[tmpCurrentProcess].TempPath = FileUtil.GetTempPath((FileType)this.format.FileType);
            }

            string destPath = this.fileInfo[tmpCurrentProcess].DestPath;
            if (this.fileInfo[tmpCurrentProcess].TempPath != null)
            {
                destPath = this.fileInfo[tmpCurrentProcess].TempPath;
            }

            try
            {
                // A null control leaves resultCode at Failed_Control without throwing.
                object objTmp = AudioProcWrapper.GetFormatConvertControl();
                if (objTmp != null)
                {
                    this.objConvertControl = (IConvertControl)objTmp;
                    IFormatConvertControl objFormatConvert = (IFormatConvertControl)(this.objConvertControl);
                    // format is passed by ref, so the control can update the shared field whose
                    // FileType CompleteProcess reads later. hr follows the COM rule that negative
                    // values are failures.
                    int hr = objFormatConvert.Prepare(destPath, this.fileInfo[tmpCurrentProcess].SourcePath, this.fileInfo[tmpCurrentProcess].Password, ref this.format);
                    if (hr >= 0)
                    {
                        // 音声入力の部分を編集から除去する
                        if (this.deleteVerbalComment && this.fileInfo[tmpCurrentProcess].SourceDictation != null
                            && this.fileInfo[tmpCurrentProcess].SourceDictation.VerbalComment != null
                            && this.fileInfo[tmpCurrentProcess].SourceDictation.VerbalComment.Count > 0)
                        {
                            // Each pass keeps the audio from the end of the previous spoken note
                            // to the start of the next one. The last pass takes a note at the open
                            // end (int.MaxValue, as in SelectRange), so the rest of the recording
                            // is kept. With notes at 10-20 and 30-40 it adds 0-10, 20-30 and 40 to
                            // the end.
                            uint selStart = 0;
                            for (int i = 0; i <= this.fileInfo[tmpCurrentProcess].SourceDictation.VerbalComment.Count; i++)
                            {
                                DssVerbalComment vc = i < this.fileInfo[tmpCurrentProcess].SourceDictation.VerbalComment.Count ? this.fileInfo[tmpCurrentProcess].SourceDictation.VerbalComment[i] : new DssVerbalComment(int.MaxValue, int.MaxValue);
                                uint selS = selStart;
                                uint selE = (uint)vc.StartTime;
                                // With a range set, each kept span is clipped to it. E.g. a range
                                // of 5-35 with notes at 10-20 and 30-40 keeps 5-10 and 20-30, and
                                // the span from 40 becomes 40-35, which is then skipped.
                                if (this.selectRange != null)
                                {
                                    selS = Math.Max(selS, (uint)this.selectRange[0]);
                                    selE = Math.Min(selE, (uint)this.selectRange[1]);
                                }
                                // Empty or inverted spans add nothing, as when a note starts at 0
                                // or two notes touch.
                                if (selE > selS)
                                {
                                    hr = objFormatConvert.AddSelection(selS, selE);
                                }
                                selStart = (uint)vc.EndTime;
                            }
                        }

                        // 選択範囲を設定
                        if (this.selectRange != null && objFormatConvert.GetSelectionCount() == 0)
                        {
                            hr = objFormatConvert.AddSelection((uint)this.selectRange[0], (uint)this.selectRange[1]);
                        }

                        // hr is reassigned by each call, so the success check below is decided by
                        // the result of Start.
                        hr = objFormatConvert.SetNoiseCancelValue((int)this.NoiseCancelSetting);

                        // Encryption is requested only for a non-empty password, and the output
                        // path given to Prepare is passed again together with it.
                        if (encryptPassword != string.Empty)
                        {
                            hr = objFormatConvert.SetOutputPath(destPath, this.encryptPassword);
                        }

                        hr = objFormatConvert.Start(false);
                    }
                    if (hr >= 0)
                    {
                        resultCode = ResultCode.Success;
                    }
                }
            }
            catch (Exception ex)
            {
                PlayerLog.Error(System.Reflection.MethodInfo.GetCurrentMethod(), string.Empty, ex);
                // resultCode only becomes Success as the last step of the try, so an exception
                // leaves it at Failed_Control or sets it to that.
                if (resultCode == ResultCode.Success)
                {
                    resultCode = ResultCode.Failed_Control;
                }
            }

            PlayerLog.FailedError(resultCode, System.Reflection.MethodInfo.GetCurrentMethod(), resultCode.ToString());

            return resultCode;
        }

        /// <summary>
        /// Runs after each process but does its work only after the last one. It moves temp outputs
        /// onto their destinations, builds the new DictationReference from the written audio file,
        /// and carries over the source's managed info, index marks and spoken notes. It then marks
        /// the result as an unread working file in both the properties and the header, and
        /// publishes it in assumedDestDictations.
        /// </summary>
        internal override ResultCode CompleteProcess()
        {
            PlayerLog.Info(System.Reflection.MethodInfo.GetCurrentMethod(), PlayerLog.Args());
            ResultCode resultCode = ResultCode.Success;
            try
            {
                int nextProcess = this.currentProcess + 1;
                // Earlier processes return Success without touching any files, so every output is
                // in place before the header and the instruction comment are synced.
                if (nextProcess >= this.maxProcess)
                {
                    // 変換後の音声データファイルを書き込む
                    for (int i = 0; i < this.fileInfo.Length; i++)
                    {
                        // Only entries that wrote to a temp path are copied, and the copy
                        // overwrites an existing destination. TempPath is cleared afterwards so a
                        // repeated call does not copy again.
                        if (this.fileInfo[i].TempPath != null)
                        {
                            File.Copy(this.fileInfo[i].TempPath, this.fileInfo[i].DestPath, true);
                            File.Delete(this.fileInfo[i].TempPath);
                            this.fileInfo[i].TempPath = null;
                        }
                    }

                    // 変換後の音声ファイルに合わせて、DictationReferenceを構成する
                    DictationReference dictation = null;
                    WorkItemProperties wip = null;
                    // Properties are read from the written destination file. If none are produced,
                    // an empty DictationReference is used.
                    FileOperationProcessor.MakeNewDictationProperty(new FileInfo(this.fileInfo[0].DestPath), out wip, false);
                    dictation = wip != null ? new DictationReference(wip) : new DictationReference();

                    // The source's managed info is copied onto the new reference before the fields
                    // below overwrite parts of it.
                    FileOperation.Instance.CopyDictationManagedInfo(this.fileInfo[0].SourceDictation, dictation);

                    // wip now refers to the same object as dictation, so every change made through
                    // wip below ends up in the reference published at the end.
                    wip = dictation;

                    // The header may be null. In that case only the in-memory properties are
                    // updated.
                    DssHeaderControl headerControl = DssHeaderControl.GetHeaderControl(this.fileInfo[0].DestPath, false);
                    if (headerControl != null)
                    {
                        headerControl.AttributeFlag = DssAttributeFlag.None;
                    }
                    // fileInfo has a second entry only when Preparation planned an instruction
                    // comment. Its destination file name is recorded; otherwise the name is
                    // cleared.
                    wip.InstructionCommentName = fileInfo.Length > 1 ? Path.GetFileName(this.fileInfo[1].DestPath) : string.Empty;
                    IndexMarkList indexList;
                    if (this.fileInfo[0].SourceDictation.IndexMark != null)
                    {
                        indexList = new IndexMarkList(this.fileInfo[0].SourceDictation.IndexMark.ToArray());
                        // Capacity is set from the target file type before ItemArray is read, so
                        // the properties and the header both receive the list sized for that type.
                        indexList.Capacity = PlayerUtil.GetIndexMarkCapacity((FileType)this.format.FileType);
                        wip.IndexMark = new List<int>(indexList.ItemArray);
                        if (headerControl != null)
                        {
                            headerControl.IndexMarks.Items = indexList.ItemArray;
                        }
                    }
                    VerbalCommentList verbalList;
                    if (this.fileInfo[0].SourceDictation.VerbalComment != null)
                    {
                        // Spoken notes are handled like the index marks: copied from the source
                        // and sized for the target file type.
                        verbalList = new VerbalCommentList(this.fileInfo[0].SourceDictation.VerbalComment.ToArray());
                        verbalList.Capacity = PlayerUtil.GetVerbalCommentCapacity((FileType)this.format.FileType);
                        wip.VerbalComment = new List<DssVerbalComment>(verbalList.ItemArray);
                        if (headerControl != null)
                        {
                            headerControl.VerbalComments.Items = verbalList.ItemArray;
                        }
                    }

                    // If the new file reports no recording time, the source's time is used
                    // instead.
                    if (wip.RecordingTime == 0)
                    {
                        wip.RecordingTime = this.fileInfo[0].SourceDictation.RecordingTime;
                    }
                    wip.DictationProcess = DictationProcess.Unread;
                    wip.DictationStatus = DictationStatus.WorkingFile;
                    if (headerControl != null)
                    {
                        headerControl.ProcessWord = DssProcessWord.Unprocessed;
                        headerControl.StatusWord = DssStatusWord.WorkingFile;
                        // The attribute flag cleared earlier is set again from the lock state of
                        // the new properties.
                        headerControl.AttributeFlag = wip.IsLocked ? DssAttributeFlag.Locked : DssAttributeFlag.None;
                        // The instruction comment is synced from the updated properties while the
                        // header is still open, before Dispose.
                        FileOperationProcessor.SyncHeaderToInstructionComment(wip);
                        headerControl.Dispose();
                    }

                    // A format conversion always produces exactly one resulting dictation.
                    this.assumedDestDictations = new DictationReference[] { dictation };
                }
            }
            catch (Exception ex)
            {
                PlayerLog.Error(System.Reflection.MethodInfo.GetCurrentMethod(), string.Empty, ex);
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

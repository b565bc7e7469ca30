/*
 * Joins several dictation files into one destination file through a native join control, in up to
 * two passes. The first pass joins the audio of all sources. The second pass runs only when some
 * source has an instruction comment file, and it joins those comment files into one new comment
 * file. Preparation must run first; it validates the request and fills fileInfo, dictationFiles,
 * commentFiles and maxProcess. NewProcess and CompleteProcess then work on the pass that
 * currentProcess selects, and after the last pass CompleteProcess moves temporary output into
 * place and rebuilds the joined file's properties, header, index marks and verbal comments.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Collections.Generic;

using DSS.DictationLib;

using OptionManagement;

namespace DSS.PlayerLib
{
	using ResultCode = DSS.FileOperationLib.ResultCode;
	/// <summary>
	/// JoinControler の概要の説明です
	/// </summary>
	public sealed class JoinControler : ConverterBase
	{
		/// <summary>
		/// 暗号化パスワード取得/設定
		/// </summary>
		/// <value>
		/// 空文字列の場合は暗号化しない
		/// </value>
		public string EncryptPassword
		{
			get { return encryptPassword; }
			// Null is stored as the empty string, so the getter never returns null and NewProcess
			// can compare against string.Empty.
			set { encryptPassword = value != null ? value : string.Empty; }
		}

		// 暗号化パスワード
		private string encryptPassword = string.Empty;
		// 元が DSS/OLE ディクテーションファイルの総数
		private int dictationFiles;
		// 元が DSS/OLE 指示コメントファイルの総数
		private int commentFiles;

		/// <summary>
		/// コンバートコントロールの設定（結合専用）
		/// </summary>
		/// <param name="destination">結合先ファイルのパス</param>
		/// <param name="source">結合元ファイルの配列</param>
		/// <param name="password">結合元ファイルのパスワード配列</param>
		/// <param name="formatId">結合先ファイルのフォーマット</param>
		/// <returns>戻り値として、実行結果を返します。</returns>
		public ResultCode Preparation(DictationReference destination, DictationReference[] source, string[] password, AudioFormat formatId)
		{
			ResultCode result;

			// Missing arguments or empty arrays are rejected before any state changes. Passwords
			// are read by source index, so each encrypted source needs a password entry at the
			// same position.
			if (destination == null || source == null || password == null || source.Length == 0 || password.Length == 0)
			{
				result = ResultCode.ArgumentError;
				PlayerLog.Error(MethodBase.GetCurrentMethod(), result.ToString());
				return result;
			}

			// 多重起動防止
			if (maxProcess > 0 || currentStatus != ConverterStatus.Idle)
			{
				// A non-zero maxProcess or a non-Idle status is treated as a join already prepared
				// or running, and this call then changes nothing.
				result = ResultCode.AudioOperationError;
				PlayerLog.Warn(MethodBase.GetCurrentMethod(), result.ToString());
				return result;
			}

			PlayerLog.Info(MethodBase.GetCurrentMethod(), destination.FilePath);
			foreach (DictationReference rf in source)
				PlayerLog.Info(MethodBase.GetCurrentMethod(), rf.FilePath);
			PlayerLog.Info(MethodBase.GetCurrentMethod(), formatId.ToString());

			// フォーマット取得
			format = AudioFormatTable.IdToFormat(formatId);
			// An unknown format id maps to a format whose FileType is None, and that is reported
			// as an argument error.
			if (format.FileType == (int)FileType.None)
			{
				result = ResultCode.ArgumentError;
				PlayerLog.Error(MethodBase.GetCurrentMethod(), result.ToString());
				return result;
			}

			// DSSファイルを旧フォーマットに結合するとき、型式がNORMALであることを確認する
			if (formatId == AudioFormat.DssOld || formatId == AudioFormat.DctOld)
			{
				// Every source must be SP or LP and of Standard or Chmode quality. The first
				// source that fails this stops the scan, and the join is refused with
				// InvalidFormat.
				bool FormatNormal = true;
				foreach (DictationReference infile in source)
				{
					if ((infile.FileFormat != DssFormat.DssFileFormat.SP &&
						 infile.FileFormat != DssFormat.DssFileFormat.LP   ) ||
						(infile.QualityDetail.Quality != DssFormat.DssQuality.Standard &&
						 infile.QualityDetail.Quality != DssFormat.DssQuality.Chmode) )
					{
						FormatNormal = false;
						break;
					}
				}

				if (!FormatNormal)
				{
					result = ResultCode.InvalidFormat;
					PlayerLog.Warn(MethodBase.GetCurrentMethod(), result.ToString());
					return result;
				}
			}

			// The count of sources that have an instruction comment file decides both whether a
			// second pass runs and the size of fileInfo.
			commentFiles = 0;
			for (int i = 0; i < source.Length; i++)
				if (FileUtil.GetInstructionCommentPath(source[i]) != null)
					commentFiles++;

			// 指示コメントファイルが有ればコンバートは最終で２回
			maxProcess = commentFiles >= 1 ? 2 : 1;

			// ファイル情報作成
			dictationFiles = source.Length;
			// fileInfo holds one entry per source dictation, followed by one entry per comment
			// file. Example: three sources where only the second and third have comments give five
			// entries, with entries 3 and 4 taken from sources 1 and 2.
			fileInfo = new ConverterFileInfo[dictationFiles + commentFiles];
			for (int i = 0; i < dictationFiles; i++)
			{
				fileInfo[i].SourceDictation = source[i];
				fileInfo[i].SourcePath = source[i].FilePath;
				// All dictation entries share the one destination path, and NewProcess takes the
				// output settings of a pass from its first entry.
				fileInfo[i].DestPath = destination.FilePath;
				fileInfo[i].Password = source[i].IsEncrypted ? password[i] : null;
			}
			int j = 0;
			// The loop stops once every counted comment file is placed, so j stays within the
			// comment slots.
			for (int i = 0; i < dictationFiles && j < commentFiles; i++)
			{
				// 指示コメントのファイル名が１つでも一致していなければ指示コメントが無い
				string inscmt = FileUtil.GetInstructionCommentPath(source[i]);
				if (inscmt != null)
				{
					fileInfo[dictationFiles + j].SourcePath = inscmt;
					fileInfo[dictationFiles + j].Password = source[i].IsEncrypted ? password[i] : null;
					// The first comment entry gets a new comment path derived from the joined
					// file's path, and later entries copy it, so every comment file is joined into
					// the same output.
					if (j == 0)
						fileInfo[dictationFiles].DestPath = FileUtil.GetNewInstructionCommentPath(fileInfo[0].DestPath);
					else
						fileInfo[dictationFiles + j].DestPath = fileInfo[dictationFiles].DestPath;
					j++;
				}
			}

			return ResultCode.Success;
		}

		/// <summary>
		/// プロセス初期化
		/// </summary>
		/// <returns>戻り値として、実行結果を返します。</returns>
		internal override ResultCode NewProcess()
		{
			PlayerLog.Info(MethodBase.GetCurrentMethod(), PlayerLog.Args());
			ResultCode result = ResultCode.AudioOperationError;

			// 前回インスタンスが残っていれば開放しておく
			if (objConvertControl != null)
			{
				// The control left from an earlier pass is released before a new one is created,
				// so each pass works on a fresh native object.
				if (Marshal.IsComObject(objConvertControl)) Marshal.ReleaseComObject(objConvertControl);
				objConvertControl = null;
			}

			string tempFile = null;
			// フォーマット指示コメント以外の結合時に一時ファイルを作る
			int start = 0;
			int length = 0;
			// Pass 0 covers the dictation entries, and any later pass covers the comment entries
			// that follow them in fileInfo.
			if (currentProcess == 0)
			{
				start = 0;
				length = dictationFiles;
			}
			else
			{
				start = dictationFiles;
				length = commentFiles;
			}
			bool isTempMove = false;
			for (int i = 0; i < length; i++)
			{
				// テンポラリが必要な場合
				// 出力ファイル == 入力ファイルの場合はテンポラリ経由になる。
				if (fileInfo[start].DestPath.ToUpper() == fileInfo[start + i].SourcePath.ToUpper())
				{
					isTempMove = true;
					break;
				}
			}
			// Output goes to a temporary file for every format other than OleDct, and for OleDct
			// only when an input would be overwritten. The temporary path is recorded on the first
			// entry of the pass, and CompleteProcess later copies that file to DestPath.
			if (format.FileType != (int)FileType.OleDct || isTempMove)
			{
				fileInfo[start].TempPath = FileUtil.GetTempPath((FileType)format.FileType);
				tempFile = fileInfo[start].TempPath;
			}
			else
			{
				tempFile = fileInfo[start].DestPath;
			}
			try
			{
				object iao = AudioProcWrapper.GetJoinControl();
				if (iao != null)
				{
					objConvertControl = (IConvertControl)iao;
					IJoinControl ctl = (IJoinControl)objConvertControl;

					// 各種パラメータのセット
					int hr = ctl.Prepare(fileInfo[start].SourcePath, fileInfo[start].Password);
					if (hr >= 0)
					{
						// フォーマットのセット
						hr = ctl.SetAudioFormat(ref format);
						// 出力を行うファイル名のセット
						hr = ctl.SetOutputPath(tempFile, encryptPassword != string.Empty ? encryptPassword : null);

						// 元ファイルの数だけ
						for (int i = start + 1; i < start + length; i++)
						{
							hr = ctl.AddJoinFile(fileInfo[i].SourcePath, fileInfo[i].Password);
						}
						// ストリーム作成
						if (hr >= 0)
							hr = ctl.Start(false);

						// Success is reported only when Start returns a non-negative code. A
						// missing control or a failed Prepare leaves the result at
						// AudioOperationError.
						if (hr >= 0)
							result = ResultCode.Success;
					}
				}
			}
			catch (Exception err)
			{
				PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, err);
				// An exception always ends in a failure code, because result is replaced whenever
				// it had already reached Success.
				if (result == ResultCode.Success)
					result = ResultCode.AudioOperationError;
			}
			PlayerLog.FailedError(result, MethodBase.GetCurrentMethod(), result.ToString());
			return result;
		}

		/// <summary>
		/// プロセス完了
		/// </summary>
		/// <returns>戻り値として、実行結果を返します。</returns>
		internal override ResultCode CompleteProcess()
		{
			PlayerLog.Info(MethodBase.GetCurrentMethod(), PlayerLog.Args());
			ResultCode result = ResultCode.Success;

			try
			{
				int processNext = currentProcess + 1;
				// Passes before the last one return Success without further work, and only the
				// final pass does the move and rebuild below. With comment files maxProcess is 2,
				// so the final work runs when currentProcess is 1.
				if (processNext >= maxProcess)
				{
					//----------------------------------------------------------------
					//  すべてのプロセスが終了したら最終の処理をする
					//----------------------------------------------------------------
					// テンポラリファイルからの移動
					for (int i = 0; i < fileInfo.Length; i++)
					{
						if (fileInfo[i].TempPath != null)
						{
							// The temporary output overwrites the destination and is then deleted.
							// Clearing TempPath stops a later run of this loop from copying the
							// same file again.
							System.IO.File.Copy(fileInfo[i].TempPath, fileInfo[i].DestPath, true);
							System.IO.File.Delete(fileInfo[i].TempPath);

							fileInfo[i].TempPath = null;
						}
					}

					// 作成したファイルと拡張情報に限り管理情報をコピーする
                    DictationReference dictationReference = null;
                    WorkItemProperties workItemInfo = null;
                    // 結合後のファイル情報を生成
                    FileOperationLib.FileOperationProcessor.MakeNewDictationProperty(new System.IO.FileInfo(fileInfo[0].DestPath), out workItemInfo, false);
                    // Properties are read from the joined file on disk, and an empty
                    // DictationReference is used when none are produced. Managed information from
                    // the first source is then copied onto it.
                    dictationReference = workItemInfo != null ? new DictationReference(workItemInfo) : new DictationReference();

                    // 結合元よりプロパティを引き継ぐ
					FileOperationLib.FileOperation.Instance.CopyDictationManagedInfo(fileInfo[0].SourceDictation, dictationReference);
					// workItemInfo now refers to the same object that is published through
					// assumedDestDictations, so the edits below apply to that object.
					workItemInfo = dictationReference;

					// DssDictationHeader固有情報
					workItemInfo.InstructionCommentName = string.Empty;
					if (commentFiles > 0)
					{
                        // 指示コメントファイルを旧フォーマットで出力しようとしても
                        // 指示コメントファイルは存在しないかもしれないのでcheck.
                        if (fileInfo[dictationFiles].DestPath != null && System.IO.File.Exists(fileInfo[dictationFiles].DestPath))
                        {
                            // The comment name is set only when the joined comment file exists;
                            // otherwise it stays empty.
                            workItemInfo.InstructionCommentName = System.IO.Path.GetFileName(fileInfo[dictationFiles].DestPath);
                        }
					}

					// ヘッダー情報
					DssFormat.DssHeaderControl headerControl
						= DssFormat.DssHeaderControl.GetHeaderControl(fileInfo[0].DestPath, false);
					// The header attribute is cleared here and set again from IsLocked further
					// down, after the properties have been rebuilt.
					if (headerControl != null)
                    {
                        // 指示／指示コメント削除
						headerControl.AttributeFlag = DssFormat.DssAttributeFlag.None;
					}

                    IndexMarkList indexTag = new IndexMarkList(PlayerUtil.GetIndexMarkCapacity((FileType)format.FileType));
                    VerbalCommentList verbalTag = new VerbalCommentList(PlayerUtil.GetVerbalCommentCapacity((FileType)format.FileType));

					// offset is the running total of the recording times of earlier sources, so
					// each source's marks move to their place on the joined timeline. Example:
					// sources of 10000 and 20000 with a mark at 500 in the second give a joined
					// mark at 10500.
					int offset = 0;
					for (int i = 0; i < dictationFiles; i++)
					{
						if (fileInfo[i].SourceDictation.IndexMark != null)
						{
							IndexMarkList target = new IndexMarkList(fileInfo[i].SourceDictation.IndexMark.ToArray());
							target.Offset(offset);

							// IndexMarkList.Add of a list is all-or-nothing: a batch that exceeds
							// the capacity, or comes within 1050 of a mark already collected,
							// leaves indexTag unchanged.
							indexTag.Add(target);
						}
						if (fileInfo[i].SourceDictation.VerbalComment != null)
						{
							VerbalCommentList target = new VerbalCommentList(fileInfo[i].SourceDictation.VerbalComment.ToArray());
							target.Offset(offset);

							verbalTag.Add(target);
						}

						offset += fileInfo[i].SourceDictation.RecordingTime;
					}

					workItemInfo.IndexMark = new List<int>(indexTag.ItemArray);
					workItemInfo.VerbalComment = new List<DssFormat.DssVerbalComment>(verbalTag.ItemArray);

					// When the joined file gives no recording time, the sum of the sources'
					// recording times is used instead.
					if (workItemInfo.RecordingTime == 0)
					{
						for (int i = 0; i < dictationFiles; i++)
						{
							workItemInfo.RecordingTime += fileInfo[i].SourceDictation.RecordingTime;
						}
					}
					// 清書
					workItemInfo.DictationProcess = DictationProcess.None;
					// The joined file is marked as copied with no dictation process, which matches
					// the header status word set below.
					workItemInfo.DictationStatus = DictationStatus.Copied;

					// DSSヘッダ更新
					if (headerControl != null)
					{
						headerControl.IndexMarks.Items = indexTag.ItemArray;

						// ヘッダー更新（MinPlayerがモノに見えてしまう現象への対策として、常に２チャンネルで保存を行う）
						headerControl.ProcessWord = (DssFormat.DssProcessWord)1;

						headerControl.StatusWord = DssFormat.DssStatusWord.Copied;
						// Locked is carried over from the rebuilt properties, while the
						// instruction flags stay cleared.
						headerControl.AttributeFlag = workItemInfo.IsLocked ? DssFormat.DssAttributeFlag.Locked : DssFormat.DssAttributeFlag.None;

						// 指示コメントの設定
						FileOperationLib.FileOperationProcessor.SyncHeaderToInstructionComment(workItemInfo);

						//Save
						headerControl.Dispose();
					}
					// Only the final pass publishes the joined reference; earlier passes leave
					// assumedDestDictations as it was.
					assumedDestDictations = new DictationReference[] { dictationReference };
				}
			}
			catch (Exception err)
			{
				PlayerLog.Error(MethodBase.GetCurrentMethod(), string.Empty, err);
				if (result == ResultCode.Success)
					result = ResultCode.AudioOperationError;
			}
			PlayerLog.FailedError(result, MethodBase.GetCurrentMethod(), result.ToString());
			return result;
		}
	}
}

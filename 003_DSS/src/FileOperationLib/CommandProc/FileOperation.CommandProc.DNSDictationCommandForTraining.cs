/*
 * Runs a speech-recognition training job in the background. It copies the first selected dictation
 * into the temp folder and works out a decryption password for each dictation, asking the user
 * when needed. It then marks the dictations as being transcribed, converts each one to a WAV file
 * in temp and hands the list of WAV paths to DragonSpeech. Start launches ThreadFunc on an STA
 * worker thread next to a progress-wait thread, and ThreadFunc calls ConvertProc for each item and
 * reports progress through the two UpdateProgressNotify overloads. progresMax and progresCurrent
 * are shared between threads and are read and written through Interlocked. Status changes happen
 * under PCFolderRootSync, and both exit paths of ThreadFunc call EndProgress and AfterProcess
 * before any completion notice.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Threading;

using DSS.PlayerLib;
using DSS.DictationXMLLib;
using DSS.DictationLib;
using DSS.FolderLib;
using DSS.UtilityLib;
using DSS.CommonGUILib;
using DSS.DssFormat;

namespace DSS.FileOperationLib.CommandProc
{
  /// <summary>
  /// Created with the StartDNSforTraining command type; one instance runs one job, because Start
  /// refuses a second call once a command thread exists.
  /// </summary>
  internal sealed class DNSDictationCommandForTraining : CommandBase
  {
    /// <summary>
    /// クラス名
    /// </summary>
    private const string className = "DNSDictationCommand";

    /// <summary>
    /// VPN通信フラグ
    /// </summary>
    private const bool NonVPN = false;

    /// <summary>
    /// 進捗率の最大値
    /// </summary>
    private long progresMax = 0;
    /// <summary>
    /// 進捗率の現在値
    /// </summary>
    private long progresCurrent = 0;

    /// <summary>
    /// ファイル名（変換元）（進捗アイコンに表示される）
    /// </summary>
    private string fromFileName = "";
    /// <summary>
    /// ファイル名（変換先）（進捗アイコンに表示される）
    /// </summary>
    private string toFileName = "";

    /// <summary>
    /// Bytes still to copy, set by CopyProgress as totalSize minus copySize; it stays -1 until a
    /// copy reports progress.
    /// </summary>
    private long remainSize = -1;

    /// <summary>
    /// The list whose front entry speech_UpdateDSProcess treats as the file being recognized;
    /// ThreadFunc declares its own local list with the same name, so the two are separate.
    /// </summary>
    private List<WorkItemProperties> processItemList = new List<WorkItemProperties>();

    internal DNSDictationCommandForTraining(DateTime started)
      : base(AsyncCommand.StartDNSforTraining, started, new TimeSpan(0, 0, 0, 1, 0))
    {
      // Only logs the start time; the work begins in Start.
      DSS.FileOperationLib.Log.Logging.Debug(
        className, "Constructor",
        DSS.FileOperationLib.Log.Logging.Args(started));
    }

    /// <summary>
    /// Returns false when a command thread already exists, or when creating ShowProgress or
    /// starting a thread throws, in which case the error is logged and Terminate is called; parem
    /// reaches ThreadFunc unchanged, which expects a DNSDictationParam.
    /// </summary>
    public bool Start(
      Object parem, bool foreground)
    {
      if (myCommandThread != null)
      {
        return false;
      }

      DSS.FileOperationLib.Log.Logging.Debug(
        className, "Start",
        DSS.FileOperationLib.Log.Logging.Args(parem, foreground));

      // Wait用 ハンドル作成
      this.waitHandles = new ManualResetEvent[2];
      // Both wait events start unsignalled and are created before either thread is started.
      for (int wk = 0; wk < this.waitHandles.Length; wk++)
      {
        this.waitHandles[wk] = new ManualResetEvent(false);
      }

      myCommandThread = new Thread(new ParameterizedThreadStart(ThreadFunc));
      // スレッド名を付ける
      myCommandThread.Name = "DNSforTraining - ThreadFunc";
      // A foreground request keeps the process alive until the job ends; otherwise the worker is a
      // background thread.
      myCommandThread.IsBackground = !foreground;
      // STA matches the Windows Forms password dialog and message boxes that ThreadFunc shows on
      // this thread.
      myCommandThread.SetApartmentState(ApartmentState.STA);

      // 進捗なし関連
      this.myProgressWaitThread = new System.Threading.Thread(ProgressWaitThread);
      // スレッド名を付ける
      this.myProgressWaitThread.Name = "DNSforTraining - ProgressWaitThread";
      try
      {
        showProgress = new ShowProgress(AsyncCommand.StartDNSforTraining);

        // The progress-wait thread is started before the worker thread.
        this.myProgressWaitThread.Start();

        myCommandThread.Start(parem);
      }
      catch (Exception ex)
      {
        DSS.FileOperationLib.Log.Logging.Error(className, "Start", string.Empty, ex);
        Terminate();
        return false;
      }

      return true;
    }

    /// <summary>
    /// Turns the shared counters into a percentage; for example, max 4 and current 1 give 25. When
    /// max is zero or less, the bar shows 0.
    /// </summary>
    public sealed override void UpdateProgressNotify()
    {
      long progres = 0;
      long max = Interlocked.Read(ref progresMax);
      long vurrent = Interlocked.Read(ref progresCurrent);
      if (0 < max)
      {
        progres = (long)(((double)vurrent / (double)max) * 100);
      }

      SetProgress((int)progres, fromFileName, toFileName, 0);
    }

    /// <summary>
    /// Shows the given percentage as is; ThreadFunc and ConvertProc use this overload for the fixed
    /// milestones 10, 30, 90 and 100 and for converter progress.
    /// </summary>
    public void UpdateProgressNotify(int progres)
    {
      long max = Interlocked.Read(ref progresMax);
      long vurrent = Interlocked.Read(ref progresCurrent);

      SetProgress(progres, fromFileName, toFileName, 0);
    }

    /// <summary>
    /// When the parameter is not a DNSDictationParam or has no DictationList, progress is ended and
    /// AfterProcess is run, but no completion notice is sent.
    /// </summary>
    public sealed override void ThreadFunc(object param)
    {
      DSS.FileOperationLib.Log.Logging.Info(className, "ThreadFunc",
        DSS.FileOperationLib.Log.Logging.Args(param));
      DSS.FileOperationLib.CommandParams.DNSDictationParam dnsDictationParam = param as DSS.FileOperationLib.CommandParams.DNSDictationParam;

      bool isCanceled = false;
      bool isAborted = false;

      bool isFatal = false;
      ResultCode dwResult = ResultCode.SUCCESS;
      List<ERROR_WORKITEM> errorWorkItems = null;


      if (dnsDictationParam == null || dnsDictationParam.DictationList == null)
      {
        DSS.FileOperationLib.Log.Logging.Warn(className, "ThreadFunc", ResultCode.PARAMETER_NULL.ToString());
        this.EndProgress();
        this.AfterProcess(this);
        return;
      }

      // 音声認識プログラムには音声は1ファイルづつ読み込んでもらうため
      // 一時的にセットアップに登録されたファイルの音声をWAVにしてTempフォルダに配置しておく。
      string wavPath = Path2.Combine(Path.GetTempPath(),
                                                   String.Format("Training{0}", FileUtil.GetExtension(DSS.PlayerLib.FileType.DWOMergedFile)));

      // Only the first dictation's name is shown on the progress icon, paired with the temp WAV
      // name.
      fromFileName = dnsDictationParam.DictationList[0].FileName;
      toFileName = Path.GetFileName(wavPath);

      // passwordList is kept index-aligned with this list, so passwordList[i] belongs to
      // processItemList[i].
      List<WorkItemProperties> processItemList = new List<WorkItemProperties>();
      List<string> passwordList = new List<string>();
      List<string> sourceWavList = new List<string>();
      List<string> wavPathList = new List<string>();
      // Holds the last password that worked or was last typed, and is tried on the next encrypted
      // dictation when no admin default exists.
      string basicPassword = null;


      //STEP 1 暗号化音声をDecryptする。dddファイルがあるかもしれないのでdocファイルは取得しない。
      FileCopyAutoConvert fileCopy = new FileCopyAutoConvert(new FolderReference(Path.GetTempPath(), FolderType.Unknown), dnsDictationParam.DictationList[0]);
      WorkItemProperties dest = null;
      WorkItemProperties source = null;
      // When dest is null the caller's list is used as given, and the cleanup after recognition
      // deletes nothing.
      fileCopy.Execute(true, out dest, out source);
      if (dest != null)
      {
        //DCT+DCS+Encryptedの場合はSetupからはDCTだけきている。（DICTATIONっぽくみせるため）
        //下でDICTATIONのエントリを取得するが、バックアップ側では音声はDCSに含まれていてファイル自体はまだSparkle上にアップロードされていないため、ファイルがみつからないとなる。
        //ので正しく読めるFileCopyで一旦ダウンロードする。
        //FileCopyで取得したファイルにはDICTATIONのエントリをCACHEにつないでセットして返しているため以降はそれを使う。
        DictationReference dictationForTraining = new DictationReference(dest);
        // From here on the list holds exactly one entry, the temp copy, so the steps below work on
        // that copy.
        dnsDictationParam.DictationList.Clear();
        dnsDictationParam.DictationList.Add(dictationForTraining);
      }

      lock (FileOperation.Instance.Processor.PCFolderRootSync)
      {
        // The maximum is the dictation count, for example 1 after the list was replaced above.
        Interlocked.Exchange(ref this.progresMax, dnsDictationParam.DictationList.Count);
        UpdateProgressNotify(10);

        switch (FileOperation.Instance.Processor.MyModuleType)
        {
          case ModuleType.ClientPC:
          case ModuleType.ServerPC:
            break;
          default:
            break;
        }

        foreach (DictationReference srcDictation in dnsDictationParam.DictationList)
        {
          Folder baseFolder = new Folder(null, Path.GetTempPath(),
            FoldersTargetFile.Dictation, FolderType.Unknown);

          WorkItemProperties item = null;
          if (baseFolder != null)
          {
            FolderReference baseFolderRef = new FolderReference(baseFolder.TargetPath, FolderType.Unknown, int.MaxValue);

            string decryptPassword = null;

            item = srcDictation;
            if (item != null)
            {
              // 暗号化ファイルで、パスワードがAdminのデフォルトパスワードと
              // 一致しない場合はダイアログでパスワード入力。
              // OKを押したらその入力パスワードを使う
              // 音声すべてを以下のパスワードとしてやってみる
              if (srcDictation.IsEncrypted)
              {
                FileOperation.Instance.Processor.GetDefaultDecryptPassword(srcDictation, out decryptPassword);
                if (string.IsNullOrEmpty(decryptPassword))
                {
                  decryptPassword = basicPassword;
                }

                //デフォルトやBasicPasswordで音声がDecryptできるかやってみる
                DssHeaderResult headerResult = DssCryptMulti.DecryptTest(srcDictation.FilePath, decryptPassword, false);
                // Repeats until DecryptTest succeeds or the user cancels; each wrong password
                // shows a warning and asks again, with no retry limit.
                while (headerResult != DssHeaderResult.DSS_SUCCESS)
                {
                  DecryptDialog d = new DecryptDialog();
                  d.FileName = srcDictation.FileName;
                  d.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                  d.Location = ShowProgress.GetStartPosition(d.Size);
                  d.TopMost = true;
                  if (d.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                  {
                    isCanceled = true;
                    break;
                  }
                  decryptPassword = d.inputPassword;
                  headerResult = DssCryptMulti.DecryptTest(srcDictation.FilePath, decryptPassword, false);
                  if (headerResult != DssHeaderResult.DSS_SUCCESS)
                  {
                    System.Windows.Forms.MessageBox.Show(d, string.Format(
                      DSS.GUIResourceLib.Glossary.GetString(
                        2944),
                      (object)srcDictation.FileName),
                      DSS.GUIResourceLib.Glossary.GetString(
                        1169),
                      System.Windows.Forms.MessageBoxButtons.OK,
                      System.Windows.Forms.MessageBoxIcon.Warning);
                  }
                }

                // Stored even after a cancel, so the next encrypted file starts from the last
                // typed password.
                basicPassword = decryptPassword;
              }

              // isCanceled is never reset inside this loop, so after one cancel no later dictation
              // is marked or queued, though an encrypted one can still show the password prompt.
              if (isCanceled == false)
              {
                //音声処理ステータスを録音完了　⇒　文字起こし中に変更
                ChangeDictationProcessStatus(item, DictationProcess.Transcribe, DictationStatus.Transcribing, true, true);
                baseFolder.ChangeItem(item, Folder.EventType.Innner);
                processItemList.Add(item);
                passwordList.Add(decryptPassword);
              }

            }
          }
        }
      }

      //上のループでisCanceledがtrueになっていてもnullが追加されないので追加する。
      passwordList.Add(null);


      //STEP2 音声認識プログラムへ冒頭アプリ停止命令
      if (processItemList.Count == 0)
      {
        // ここでRETURN_ERRORを返却しても、トレースログが残らず原因の特定が困難なため、
        // ResultCodeをそのままメッセージとして記録する
        isFatal = true;
      }
      else
      {
        // Broadcasts the Transcribing status set above before conversion starts.
        FileOperation.Instance.Processor.NotifyAllWorkItems();

        //STEP3 Cacheにあるsparkleから落としてきたWorkItemの音声とdocCataをtempにコピーする
        lock (FileOperation.Instance.Processor.PCFolderRootSync)
        {
          string wavFolder = Path.GetTempPath();
          // Creating a folder that already exists does nothing, so this only covers a missing temp
          // folder.
          System.IO.Directory.CreateDirectory(wavFolder);
          Interlocked.Exchange(ref this.progresMax, dnsDictationParam.DictationList.Count);
          UpdateProgressNotify(30);

          //ここからcacheのファイルは触らない。
          for (int wk = 0; wk < processItemList.Count; wk++)
          {
            Folder baseFolder = new Folder(null, Path.GetTempPath(),
              FoldersTargetFile.Dictation, FolderType.Unknown);

            // Abort and cancel are read before each item, which replaces any failure flag set for
            // the previous item.
            isAborted = IsAborted();
            isCanceled = IsCanceled();

            if (isAborted || isCanceled)
            {
              break;
            }

            WorkItemProperties dest2;

            dest2 = new WorkItemProperties();
            // Every item is converted to the same Training WAV path, and that one path is added to
            // the WAV list for each success.
            dest2.FolderPath = Path.GetDirectoryName(wavPath);
            dest2.FileName = Path.GetFileName(wavPath);
            DictationReference destDictation = new DictationReference(dest2);
            DictationReference sourceDictation = new DictationReference(processItemList[wk]);

            UpdateProgressNotify(30);
            // passwordList[wk] is null for unencrypted items; while ConvertProc runs, the bar
            // moves between 30 and 79 percent.
            dwResult = ConvertProc(destDictation, sourceDictation, passwordList[wk], OptionManagement.AudioFormat.ID_WAV);
            if (dwResult != ResultCode.SUCCESS)
            {
              isCanceled = true;
            }
            if (dwResult == ResultCode.SUCCESS)
            {
              sourceWavList.Add(wavPath);
              wavPathList.Add(wavPath);
            }
            else
            {
              //音声処理ステータスを録音完了　⇒　無変更に戻す
              ChangeDictationProcessStatus(
                processItemList[wk],
                 DictationProcess.Transcribe,
                 DictationStatus.None, true, true);
              baseFolder.ChangeItem(processItemList[wk], Folder.EventType.Innner);

              if (errorWorkItems == null)
              {
                errorWorkItems = new List<ERROR_WORKITEM>();
              }

              ERROR_WORKITEM errorWorkItem;

              errorWorkItem.code = dwResult;
              errorWorkItem.item = processItemList[wk];
              errorWorkItem.strFolderName = "";

              errorWorkItems.Add(errorWorkItem);


              // Removing the current item and decrementing wk keeps the index on the next item.
              // A failed item has its status reset and its error recorded before the next item.
              processItemList.Remove(processItemList[wk]);
              // Both lists shrink together to keep indexes aligned; for example, if item 0 of 3
              // fails, two items remain and the loop runs index 0 again.
              passwordList.RemoveAt(wk);
              wk--;
              continue;
            }
          }

          Interlocked.Exchange(ref this.progresMax, dnsDictationParam.DictationList.Count);
          // The 90 milestone is shown whether or not any item converted.
          UpdateProgressNotify(90);

          isAborted = IsAborted();
          // Read again here, so the final result codes reflect only user cancel or abort, and
          // conversion failures are reported through errorWorkItems.
          isCanceled = IsCanceled();

          //STEP3’ WAVにした音声を音声認識プログラムへ渡す
          if (!isAborted && !isCanceled && 0 < wavPathList.Count)
          {
            // DragonSpeech is disposed as soon as recognition returns, whatever the outcome.
            using (DragonSpeech speech = new DragonSpeech())
            {
              speech.SetFileList(wavPathList.ToArray());
              // Recognition counts as failed unless Start returns SUCCESS and the engine ends in
              // Complete; the flag set here is later replaced by IsCanceled.
              if (speech.Start(true) != ResultCode.SUCCESS || speech.State != DragonSpeechState.Complete)
              {
                isCanceled = true;
              }
            }
          }

          //STEP3’の後始末
          // Only the copies that STEP 1 placed in Temp are deleted; without them the items are
          // the user's own dictations.
          foreach (WorkItemProperties wavItem in (dest != null ? processItemList : new List<WorkItemProperties>()))
          {
            // The audio file and its .xml sidecar are checked separately because either may be
            // absent.
            if (System.IO.File.Exists(wavItem.FilePath))
            {
              FileOperationUtilities.DeleteFile(new System.IO.FileInfo(wavItem.FilePath));
            }
            if (System.IO.File.Exists(wavItem.FilePath + ".xml"))
            {
              // XMLも消さないと不要なXMLファイルがTempにたまってしまう
              FileOperationUtilities.DeleteFile(new System.IO.FileInfo(wavItem.FilePath + ".xml"));
            }
          }
        }
        // The maximum becomes the number of items that converted, while the bar itself is set to
        // 100.
        Interlocked.Exchange(ref this.progresMax, processItemList.Count);
        UpdateProgressNotify(100);
      }


      // The progress display is closed and AfterProcess run before any completion is announced.
      EndProgress();
      AfterProcess(this);

      isAborted = IsAborted();
      isCanceled = IsCanceled();

      // An abort skips both the refresh and the completion notice.
      if (false == isAborted)
      {
        //編マン情報ファイルキャッシュてきに書いた分も更新してもらうための再描画
        FileOperation.Instance.Processor.NotifyAllWorkItems();

        // Fatal means no dictation was queued, for example when the user cancelled the password
        // prompt for the only file.
        if (isFatal == true || isCanceled == true)
        {
          FileOperation.Instance.Processor.NotifyAsyncCommandCompleted(
            this.CommandType, ResultCode.ABORTED, errorWorkItems);
        }
        else
        {
          // At least one item failed conversion, so SPEECH_RECOG_FINISH_NOT is sent together with
          // the list of failed items.
          if (errorWorkItems != null && 0 < errorWorkItems.Count)
          {
            FileOperation.Instance.Processor.NotifyAsyncCommandCompleted(
              CommandType, ResultCode.SPEECH_RECOG_FINISH_NOT,
              errorWorkItems);
          }
          else
          {
            FileOperation.Instance.Processor.NotifyAsyncCommandCompleted(
              CommandType, ResultCode.SUCCESS, errorWorkItems);
          }
        }
      }

      return;

    }


    /// <summary>
    /// Converts one dictation into the requested format by polling a FormatConverter every 100 ms.
    /// Returns the Preparation code if preparation fails, AUDIO_FILE_MERGE_FAIL on an interruption
    /// or a user abort or cancel, and SUCCESS when the converter reports Complete.
    /// </summary>
    private ResultCode ConvertProc(
      DictationReference destDictation, DictationReference srcDictation
      , string password, OptionManagement.AudioFormat format
      )
    {
      ResultCode dwResult = ResultCode.FAILURE;

      bool isCanceled = false;
      bool isAborted = false;

      FormatConverter convert = new FormatConverter();

      dwResult = convert.Preparation(destDictation, srcDictation, password, format);// wavはprepareで変更する
      if (dwResult == ResultCode.SUCCESS)
      {
        // Clearing EncryptPassword leaves the converted output unencrypted.
        convert.EncryptPassword = null;
        convert.Start();

        // 進捗率の監視
        ConverterStatus status = ConverterStatus.Unprocessing;
        while (true)
        {
          convert.GetStatus(out status);

          if (status == ConverterStatus.Interruption)
          {
            break;
          }

          if (status == ConverterStatus.Complete)
          {
            WorkItemProperties dest = convert.assumedDestDictations[0];
            break;
          }

          isAborted = IsAborted();
          isCanceled = IsCanceled();

          // On abort or cancel the converter is stopped and the run is treated as an interruption.
          if (isAborted == true || isCanceled == true)
          {
            status = ConverterStatus.Interruption;
            convert.Stop();

            break;
          }

          //Progressを動かす
          int statusProgress = 0;

          convert.GetProgress(out statusProgress);

          // Scales 0–100 to 0–99, then halves and offsets it into 30–79; for example, 50 becomes
          // 49, then 24 + 30 = 54, and that same value is stored in progresCurrent.
          statusProgress = statusProgress * 99 /
            100;
          Interlocked.Exchange(ref this.progresCurrent, statusProgress / 2 + 30);
          UpdateProgressNotify(statusProgress / 2 + 30);

          // The loop ends only on Complete, on Interruption, or on an abort or cancel.
          System.Threading.Thread.Sleep(100);
        }

        if (status == ConverterStatus.Interruption)
        {
          dwResult = ResultCode.AUDIO_FILE_MERGE_FAIL;
        }
      }

      // Reached on both the success and the failure path before the code is returned.
      convert.Dispose();
      convert = null;

      return dwResult;
    }

    /// <summary>
    /// 開発者用テスト機能。
    /// 音声認識用ファイルをテストとしてTempフォルダにコピーする。
    /// </summary>
    /// <param name="param">開発者テスト用パラメータ</param>
    /// <returns>パラメータが不正ならfalse、それ以外はtrue</returns>
    private bool DNSListCopy(Object param)
    {
      DSS.FileOperationLib.CommandParams.DNSDictationParam dnsDictationParam = param as DSS.FileOperationLib.CommandParams.DNSDictationParam;
      if (dnsDictationParam == null)
      {
        return false;
      }

      // 出力フォルダ
      string outputDir = Path.GetTempPath();
      List<string> fileNameList = new List<string>();
      string wavFileName;
      foreach (DictationReference dct in dnsDictationParam.DictationList)
      {
        // 出力ファイルパスを作る
        if (dct == null || dct.FilePath == null || dct.FilePath == "")
        {
          // Entries without a path are skipped instead of stopping the copy of the rest.
          continue;
        }
        // Each copy keeps the source file name inside the temp folder.
        wavFileName = Path2.Combine(outputDir, dct.FileName);

        // ファイルを出力ディレクトリにコピーする
        FileCopyWithProgress.Copy(wavFileName, dct.FilePath, new FileCopyWithProgress.CopyCallback(CopyProgress));
      }
      // Copy results are not checked; true is returned once the whole list has been walked.
      return true;
    }


    /// <summary>
    /// コピー時の処理（FileCopyCallBack）
    /// </summary>
    /// <param name="copySize">コピー済みのサイズ</param>
    /// <param name="totalSize">全体のサイズ</param>
    /// <returns>コピーの継続するならばFalse、停止するならばTrue</returns>
    private bool CopyProgress(
        long copySize, long totalSize)
    {
      //ProgressPerDataSizeに切り替え
      //※呼出元が同じスレッドでない可能性もあるためlock必要
      long lPrev = System.Threading.Interlocked.Read(ref this.progresCurrent);
      // Percent done; for example, 512 of 2048 bytes gives 25, and the notice fires only when this
      // whole number changes.
      long lCrnt = copySize * 100 / totalSize;

      // don't indicate unless preogres status change
      if (lPrev != lCrnt)
      {
        Interlocked.Exchange(ref this.remainSize, totalSize - copySize);
        Interlocked.Exchange(ref this.progresCurrent, lCrnt);

        // Uses the ratio overload, so the value shown is progresCurrent divided by progresMax.
        this.UpdateProgressNotify();
      }
      // Abort and cancel are checked on every callback, even when the percentage did not change.
      if (this.IsAborted() || this.IsCanceled())
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Handles a DragonSpeech progress event for the front entry of the processItemList field. On
    /// Processing it moves a still-Transcribing item to SpeechRecognized. On Processed it moves a
    /// SpeechRecognized item to CheckScript and always drops the entry. Returns false only when a
    /// Processing event found the item missing or no longer Transcribing; with null args or an
    /// empty list it does nothing and returns true.
    /// </summary>
    private bool speech_UpdateDSProcess(object sender, UpdateDSProcessEventArgs e)
    {
      bool dictated = true;

      if (e != null &&
        this.processItemList != null &&
        0 < this.processItemList.Count)
      {
        //音声プログラムのステータスにあわせてステータスを変更したいのでTranscribeFileから飛び地書き換え
        if (DragonSpeechState.Processing == e.State &&
          e.FilePath != string.Empty)
        {
          lock (FileOperation.Instance.Processor.PCFolderRootSync)
          {
            // The live folder and cache entry are looked up instead of the list entry, so a status
            // the user changed in the meantime is left alone.
            Folder baseFolder =
              FileOperation.Instance.Processor.GetFolder(this.processItemList[0].FolderPath);
            dictated = false;
            if (baseFolder != null)
            {
              // ステータスが文字起こし中でなければ(ユーザが操作している可能性があれば)
              // 何もしない
              WorkItemProperties item = null;
              item = FileOperationProcessor.GetWorkItemPropertiesFromCache(baseFolder, this.processItemList[0].FilePath);
              if (item != null &&
                (item.DictationProcess == DictationProcess.Transcribe &&
                item.DictationStatus == DictationStatus.Transcribing))
              {
                // 音声認識中に変更（クローラが出力した完了ファイルを見て「文書確定済みに変更」したら文書が消えるのを防ぐため）
                ChangeDictationProcessStatus(
                  this.processItemList[0],
                  DictationProcess.Transcribe,
                  DictationStatus.SpeechRecognized, true, true);

                  // The history entry is saved to the management XML before the folder view is
                  // updated.
                  EntryEditJob(this.processItemList[0], EditJobHistory.JobKind.SpeechRecognition);
                baseFolder.ChangeItem(this.processItemList[0], Folder.EventType.Innner);

                // The entry stays at the front so that the following Processed event finds it.
                dictated = true;
              }
            }
          }
          if (!dictated)
          {
            // A skipped item is dropped at once and counted as done, so the next event addresses
            // the next file.
            this.processItemList.RemoveAt(0);
            Interlocked.Increment(ref progresCurrent);
          }
        }
        else if (DragonSpeechState.Processed == e.State)
        {
          lock (FileOperation.Instance.Processor.PCFolderRootSync)
          {
            Folder baseFolder =
              FileOperation.Instance.Processor.GetFolder(this.processItemList[0].FolderPath);
            if (baseFolder != null)
            {
              // ステータスが文字起こし中でなければ(ユーザが操作している可能性があれば)
              // 何もしない
              WorkItemProperties item = null;
              item = FileOperationProcessor.GetWorkItemPropertiesFromCache(baseFolder, this.processItemList[0].FilePath);
              if (item != null &&
                (item.DictationProcess == DictationProcess.Transcribe &&
                item.DictationStatus == DictationStatus.SpeechRecognized))
              {
                ChangeDictationProcessStatus(
                  this.processItemList[0],
                  DictationProcess.Transcribe,
                  DictationStatus.CheckScript, true, true);
                // The management XML is rewritten only when the flag changes from false to true.
                if (!this.processItemList[0].VoiceRecognition)
                {
                  this.processItemList[0].VoiceRecognition = true;

                  DictationXML xmlHander =
                      new DictationXML(
                        this.processItemList[0].FilePath, this.processItemList[0].ObjectKind);


                  // Lock is paired with Unlock in finally, so a failed load or save still releases
                  // it.
                  xmlHander.Lock();
                  try
                  {
                  if (xmlHander.LoadFromManageFile())
                  {
                    xmlHander.VoiceRecognition = this.processItemList[0].VoiceRecognition;
                    xmlHander.ValidateDictationXML("DNSDictationCommandForTraining - speech_UpdateDSProcess");
                    xmlHander.Save(this.processItemList[0]);
                  }
                  }
                  finally
                  {
                  xmlHander.Unlock();
                  }
                }
                EntryEditJob(this.processItemList[0], EditJobHistory.JobKind.AbstractingFinished);
                  baseFolder.ChangeItem(this.processItemList[0], Folder.EventType.Innner);
              }
            }
          }
          // Removed whether or not the status changed, so the list advances one entry per
          // Processed event.
          this.processItemList.RemoveAt(0);
          Interlocked.Increment(ref progresCurrent);
        }
        // Every event that passes the outer check triggers a refresh, even one that matched
        // neither state.
        FileOperation.Instance.Processor.NotifyAllWorkItems();
      }

      return dictated;
    }
    
    /// <summary>
    /// ○コメント保存処理
    /// </summary>
    /// <param name="workItem">編マン保存情報</param>
    /// <param name="jobKind">編集履歴一種</param>
    /// <returns>コード</returns>
    private ResultCode EntryEditJob( WorkItemProperties workItem, EditJobHistory.JobKind jobKind )
    {
      // Returns ERROR_INVALID_PARAMETER for a null item; otherwise it returns SUCCESS even when
      // the management file cannot be loaded, in which case only the in-memory history grows.
      if ( workItem == null )
      {
        return ResultCode.ERROR_INVALID_PARAMETER;
      }
      EditJobHistory job = new EditJobHistory();
      job.Category = EditJobHistory.HistoryKind.SYSTEM;
      job.Kind = jobKind;
      // Stamped with local time, and the editor is recorded as the machine name and user name.
      job.EditDate = DateTime.Now;
      job.Editor = new UserInfo( Environment.MachineName , Environment.UserName );
      job.AdditionalValue = string.Empty;
      if ( workItem.EditHistory == null )
      {
        // A missing queue is created so the first entry can be added.
        workItem.EditHistory = new Queue<EditJobHistory>();
      }
      workItem.EditHistory.Enqueue( job );
      DictationXML xmlHander = new DictationXML( workItem.FilePath , workItem.ObjectKind );
      xmlHander.Lock();
      try
      {
      if ( xmlHander.LoadFromManageFile() == true )
      {
        // The file's history is replaced by the whole in-memory queue of the item.
        xmlHander.EditHistory = workItem.EditHistory;
        xmlHander.ValidateDictationXML("DNSDictationCommandForTraining - EntryEditJob");
        xmlHander.Save( workItem );
      }
      }
      finally
      {
      xmlHander.Unlock();
      }
      return ResultCode.SUCCESS;
    }


    // ====== デリゲート型 ======
    /// <summary>非同期関数呼出し用のデリゲート</summary>
    private delegate ResultCode DnsInvoker();
  }
}

/*
 * Runs an asynchronous speech-recognition job over a list of dictation files on its own STA
 * thread, then reports the outcome through the processor. ThreadFunc first marks each usable file
 * as waiting, asking for a password when an encrypted file fails its decrypt test. It then
 * converts each file, one at a time, into a temporary WAV file while showing progress. The WAV
 * files go to a DragonSpeech instance, whose UpdateDSProcess events move each item through its
 * statuses via speech_UpdateDSProcess. Items that fail or are left over go back to Unprocessed and
 * are reported as errors.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using DSS;
using DSS.CommonGUILib;
using DSS.DictationLib;
using DSS.DictationXMLLib;
using DSS.DssFormat;
using DSS.FileOperationLib.CommandParams;
using DSS.FileOperationLib.Log;
using DSS.FolderLib;
using DSS.GUIResourceLib;
using DSS.PlayerLib;
using DSS.UtilityLib;

using OptionManagement;


namespace DSS.FileOperationLib.CommandProc
{
    /// <summary>
    /// ドラゴンスピーチ開始コマンド
    /// </summary>
    internal sealed class DNSDictationCommand : CommandBase
    {
        /// <summary>
        /// Class name passed to every Logging call and used in the validation tag that EntryEditJob
        /// builds.
        /// </summary>
        const string className = "DNSDictationCommand";

        private const bool NonVPN = false;

        /// <summary>
        /// Progress scale and position, written by the worker thread with Interlocked.Exchange and
        /// read with Interlocked.Read in UpdateProgressNotify, so the two threads never see a torn
        /// 64-bit value.
        /// </summary>
        private long progresMax = 0;
        private long progresCurrent = 0;
        /// <summary>
        /// Name of the file being converted, shown next to the progress rate.
        /// </summary>
        private string fromFileName = string.Empty;
        /// <summary>
        /// Queue of the items handed to speech recognition, in the same order as the WAV list.
        /// Index 0 is the item the recognition events currently refer to, and
        /// speech_UpdateDSProcess removes it from the head once it is finished or no longer
        /// waiting.
        /// </summary>
        private List<DictationLib.WorkItemProperties> processItemList = new List<DictationLib.WorkItemProperties>();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="started">Processor start time</param>
        internal DNSDictationCommand(DateTime started)
            : base(AsyncCommand.StartDNS, started, new TimeSpan(0, 0, 0, 1))
        {
            // The base class gets the StartDNS command type and a one-second interval.
            Logging.Debug(className, "Constructor", Logging.Args(started));
        }

        /// <summary>
        /// Command start.
        /// </summary>
        /// <param name="parem">Parameters</param>
        /// <param name="foreground">Foreground</param>
        /// <returns>流れたかどうか</returns>
        public bool Start(object parem, bool foreground)
        {
            // A non-null thread means a run is already active, so a second start is refused rather
            // than run alongside it.
            if (myCommandThread != null)
            {	// コマンド処理動作中
                return false;
            }
            Logging.Debug(className, "Start", Logging.Args(parem, foreground));
            
            // スレッド終了待ち用イベント文の作成
            waitHandles = new System.Threading.ManualResetEvent[2];
            for (int i = 0; i < waitHandles.Length; ++i)
            {
                waitHandles[i] = new System.Threading.ManualResetEvent(false);
            }

            // スレッド起動
            myCommandThread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(ThreadFunc));
            #region ★実機デバッグ
            myCommandThread.Name = "DNSDictationCommand - ThreadFunc";
            #endregion
            // A foreground request keeps the process alive until the job ends; otherwise the
            // thread is a background thread.
            myCommandThread.IsBackground = !foreground;
            // STA is set before Start, because the thread shows WinForms dialogs and message boxes
            // when it asks for passwords.
            myCommandThread.SetApartmentState(System.Threading.ApartmentState.STA);
            try
            {
                myCommandThread.Start(parem);
            }
            catch (Exception ex)
            {
                Logging.Error(className, "Start", string.Empty, ex);
                // If the thread cannot start, Terminate is called and false is returned, so the
                // caller sees the command as not started.
                Terminate();
                return false;
            }
            return true;

        }

        /// <summary>
        /// 進捗情報の更新
        /// </summary>
        public sealed override void UpdateProgressNotify()
        {
            long rate = 0;
            long max = System.Threading.Interlocked.Read(ref this.progresMax);
            long current = System.Threading.Interlocked.Read(ref this.progresCurrent);
            // With no maximum set yet the rate stays 0, which avoids a division by zero. For
            // example, current 49 and max 100 give (49 / 100) * 100 = 49 percent.
            if (0 < max)
            {
                rate = (long)((double)current / (double)max * 100);
            }
            SetProgress((int)rate, this.fromFileName, null, 0);
        }

        /// <summary>
        /// UI応答処理呼び出し定義用デリゲート
        /// </summary>
        private delegate ResultCode DnsInvoker();
        
        /// <summary>
        /// コマンド処理スレッド
        /// </summary>
        /// <param name="param">コマンドパラメータ</param>
        public sealed override void ThreadFunc(object param)
        {
            Logging.Info(className, "ThreadFunc", Logging.Args(param));
            DNSDictationParam dnsParam = param as DNSDictationParam;
            bool aborted = false;
            bool cancelled = false;
            ResultCode ret = ResultCode.SUCCESS;
            List<ERROR_WORKITEM> errorItemList = null;
            if (dnsParam == null || dnsParam.DictationList == null)
            {
                // A missing parameter or list ends the run after AfterProcess, without any
                // completion notification. The logged text is a failure code offset by 2.
                Logging.Warn(className, "ThreadFunc", (ResultCode.FAILURE_SYSTEM_ERROR_DUE_TO_APPLICATION + 2).ToString());
                AfterProcess(this);
                return;
            }

            List<DictationLib.WorkItemProperties> trgtItemList = new List<WorkItemProperties>();
            List<string> encryptFileList = new List<string>();
            List<string> encryptPswList = new List<string>();

            bool RecogAreaSetting = false;
            bool NoiseCancelSetting = false;

            // ドラゴンの原稿作成用ディレクトリパス
            string dnsFolder = Path2.Combine(Path.GetTempPath(), @"Minoza\dns");
            try
            {
                Directory.CreateDirectory(dnsFolder);
            }
            catch (Exception)
            {
                // If the folder cannot be created, the run ends silently, before any item status
                // has been changed.
                AfterProcess(this);
                return;
            }

            // 音声認識優その他動作オプション設定値取得
            CfgWfVoiceRecognition voiceCfg;
            ((IOptionManager)FileOperation.Instance.Processor.MyOptionmanager).GetCfgWfVoiceRecognition(out voiceCfg);
            if (voiceCfg != null)
            {
                // A range value of 2 lets index marks limit the converted span. A
                // noise-cancellation value of 1 turns noise cancellation on. A missing config
                // leaves both off.
                RecogAreaSetting = voiceCfg.uiRange == 2 ? true : false;
                NoiseCancelSetting = voiceCfg.uiOthersUseNoiseCancellation == 1 ? true : false;
            }
            // ユーザー音声認識対象ファイルの状態更新
            lock (FileOperation.Instance.Processor.PCFolderRootSync)
            {
                ModuleType model = FileOperation.Instance.Processor.MyModuleType;
                foreach (DSS.DictationLib.DictationReference item in dnsParam.DictationList)
                {
                    // Files whose folder or cached properties cannot be found are skipped without
                    // being recorded as errors.
                    Folder folder = FileOperation.Instance.Processor.GetFolderAutoJudge(null, item.FilePath);
                    if (folder != null)
                    {
                        DictationLib.WorkItemProperties props = FileOperationProcessor.GetWorkItemPropertiesFromCache(folder, item.FilePath);
                        if (props != null)
                        {
                            bool pswCancel = false;
                            string psw = null;
                            if (item.IsEncrypted)
                            {
                                // The default password is tried first. The dialog then repeats
                                // until a decrypt test succeeds or the user cancels, and a warning
                                // is shown after each wrong entry.
                                FileOperation.Instance.Processor.GetDefaultDecryptPassword(item, out psw);
                                DssHeaderResult dssret = DssCryptMulti.DecryptTest(item.FilePath, psw, false);
                                while (dssret != DssHeaderResult.SUCCESS)
                                {
                                    DecryptDialog dlg = new DecryptDialog();
                                    dlg.FileName = item.FileName;
                                    dlg.StartPosition = FormStartPosition.Manual;
                                    dlg.Location = ShowProgress.GetStartPosition(dlg.Size);
                                    dlg.TopMost = true;
                                    if (dlg.ShowDialog() == DialogResult.Cancel)
                                    {
                                        pswCancel = true;
                                        break;
                                    }
                                    psw = dlg.inputPassword;
                                    dssret = DssCryptMulti.DecryptTest(item.FilePath, psw, false);
                                    if (dssret != DssHeaderResult.SUCCESS)
                                    {
                                        MessageBox.Show(dlg, string.Format(Glossary.GetString(2944), item.FileName),
                                                        Glossary.GetString(1169), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    }
                                }
                            }
                            // A cancelled password skips only this file. Each accepted file gets
                            // status Dictate/Wait, and its password is stored at the same index in
                            // encryptPswList, which is null for files that are not encrypted.
                            if (!pswCancel)
                            {
                                this.ChangeDictationProcessStatus(props, DictationProcess.Dictate, DictationStatus.Wait, true, true);
                                folder.ChangeItem(props, Folder.EventType.Innner);

                                trgtItemList.Add(props);
                                encryptPswList.Add(psw);
                            }
                        }
                    }
                }
            }

            // When nothing is accepted, all conversion and recognition is skipped and only the
            // completion notification is sent.
            if (0 != trgtItemList.Count)
            {
                FileOperation.Instance.Processor.NotifyAllWorkItems();

                bool skipDragon = false;

                // ドラゴン用原稿作成
                //	変換は1ファイルずつ行う。
                //	AsyncCommandは一つのスレッドで順に実行されるので、このループが終わらない限り別のコマンドは実行されない。
                // ドラゴンへ登録の実行
                lock (FileOperation.Instance.Processor.PCFolderRootSync)
                {
                    for (int i = 0; i < trgtItemList.Count; ++i)
                    {
                        Folder trgtFolder = FileOperation.Instance.Processor.GetFolder(trgtItemList[i].FolderPath);

                        // このスレッドを終了する。
                        aborted = IsAborted();
                        if (aborted)
                        {
                            break;
                        }

                        fromFileName = trgtItemList[i].FileName;


                        // 進捗表示の開始

                        // プログレスウインドウを表示するスレッド生成
                        myProgressWaitThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.ProgressWaitThread));
                        #region ★実機デバッグ
                        myProgressWaitThread.Name = "DNSDictationCommand - ProgressWaitThread";
                        #endregion
                        showProgress = new ShowProgress(this.CommandType);
                        myProgressWaitThread.Start();

                        // The loop index is used as a prefix and a random name follows, so names
                        // stay unique and sort in list order. For example, index 0 gives a name
                        // like "0_xxxxxxxx.xxx" plus the WAV extension.
                        string convertedFileName = Path2.Combine(dnsFolder, String.Format("{0}_", i) + System.IO.Path.GetRandomFileName() + FileUtil.GetExtension(FileType.WAVE_PCM));

                        // 記録中ファイルを変換
                        FormatConverter converter = new FormatConverter();
                        DictationLib.WorkItemProperties props = new DictationLib.WorkItemProperties();
                        // A work item pointing at the temp WAV path is built. It is passed to
                        // Preparation as the first reference, and the original item as the second,
                        // together with its stored password.
                        props.FolderPath = System.IO.Path.GetDirectoryName(convertedFileName);
                        props.FileName = System.IO.Path.GetFileName(convertedFileName);
                        DictationReference from = new DictationReference(props);
                        DictationReference to = new DictationReference(trgtItemList[i]);
                        ConverterStatus status = ConverterStatus.Unprocessing;
                        ret = converter.Preparation(from, to, encryptPswList[i], AudioFormat.ID_WAV);

                        if (ret == ResultCode.SUCCESS)
                        {
                            // Instruction comments and verbal comments are left out of the audio
                            // that is recognized.
                            converter.ExcludeInstructionComment = true;
                            converter.DeleteVerbalComment = true;
                            converter.NoiseCancelSetting = NoiseCancelSetting ? NCParam.ON : NCParam.OFF;
                            // One index mark converts from that mark to the end, using
                            // int.MaxValue as an open end. Two or more marks use only the first
                            // two as start and end.
                            if (RecogAreaSetting && trgtItemList[i].IndexMark != null)
                            {
                                // 選択カーソルを見る。
                                if (1 == trgtItemList[i].IndexMark.Count)
                                {   // 始点のみ
                                    converter.SelectRange = new int[] { trgtItemList[i].IndexMark[0], int.MaxValue };
                                }
                                else if (2 <= trgtItemList[i].IndexMark.Count)
                                {   // 始点と終点
                                    converter.SelectRange = new int[] { trgtItemList[i].IndexMark[0], trgtItemList[i].IndexMark[1] };
                                }
                            }

                            // 原稿作成
                            this.RestartProgress();
                            // The maximum is fixed at 100, so the converter's percentage maps
                            // directly onto the rate.
                            System.Threading.Interlocked.Exchange(ref this.progresMax, 100);
                            this.UpdateProgressNotify();
                            converter.Start();
                            while (true)
                            {
                                // The converter is polled every 100 ms until it reports Complete
                                // or Interruption, or until an abort or cancel request stops it.
                                converter.GetStatus(out status);
                                if (status == ConverterStatus.Interruption)
                                {
                                    this.EndProgress();
                                    break;
                                }
                                if (status == ConverterStatus.Complete)
                                {
                                    this.EndProgress();
                                    break;
                                }
                                // このスレッドを終了する。
                                aborted = IsAborted();
                                cancelled = IsCanceled();
                                if (aborted || cancelled)
                                {
                                    status = ConverterStatus.Interruption;
                                    converter.Stop();
                                    this.EndProgress();

                                    break;
                                }

                                int progress = 0;
                                converter.GetProgress(out progress);
                                // Progress is capped at 99 percent while converting, so the bar
                                // never shows 100 until conversion ends. For example, 50 becomes
                                // 49 and 100 becomes 99.
                                progress = progress * 99 / 100;
                                System.Threading.Interlocked.Exchange(ref this.progresCurrent, progress);
                                this.UpdateProgressNotify();

                                System.Threading.Thread.Sleep(100);
                            }
                            if (cancelled)
                            {	// プログレスバーのキャンセルボタン押下で止まった場合
                                // スレッド処理に待ちを掛ける
                                // スレッド終了を待ち合わせるイベントを生成し、呼出元で検知できるようにする
                                waitHandles[(int)WaitHandleKind.Cancel] = new System.Threading.ManualResetEvent(false);
                            }
                        }

                        converter.Dispose();
                        converter = null;

                        // Only completed files are added to encryptFileList, which keeps it
                        // aligned index by index with trgtItemList.
                        if (status == ConverterStatus.Complete)
                        {
                            encryptFileList.Add(convertedFileName);
                        }
                        else
                        {
                            // A file that did not complete goes back to Unprocessed and is removed
                            // from the item and password lists. The index is stepped back so the
                            // next file, which now has this index, is not skipped.
                            this.ChangeDictationProcessStatus(trgtItemList[i], DictationProcess.Dictate, DictationStatus.Unprocessed, true, true);
                            trgtFolder.ChangeItem(trgtItemList[i], Folder.EventType.Innner);

                            DictationLib.WorkItemProperties failedItem = trgtItemList[i];
                            trgtItemList.Remove(trgtItemList[i]);
                            encryptPswList.RemoveAt(i);
                            --i;

                            // A cancelled file is not reported as an error. Other failures record
                            // ret, the value Preparation returned, along with the item.
                            if (cancelled == false)
                            {	// ファイル変換中以外のエラー
                                if (errorItemList == null)
                                {
                                    errorItemList = new List<ERROR_WORKITEM>();
                                }
                                ERROR_WORKITEM errorWorkItem;
                                errorWorkItem.code = ret;
                                errorWorkItem.item = failedItem;
                                errorWorkItem.strFolderName = "";	// 印刷場合は使用しない
                                errorItemList.Add(errorWorkItem);
                            }

                        }
                    }

                    // After an abort, or when no files converted, the temp folder is deleted and
                    // every remaining item goes back to Unprocessed. Recognition is then skipped.
                    aborted = IsAborted();
                    if (aborted || 0 == trgtItemList.Count)
                    {
                        try
                        {
                            Directory.Delete(dnsFolder, true);
                        }
                        catch (System.Exception)
                        {
                        }
                        // If aborted, we should update status of the remaining items.
                        foreach (var item in trgtItemList)
                        {
                            this.ChangeDictationProcessStatus(item, DictationProcess.Dictate, DictationStatus.Unprocessed, true, true);
                        }
                        skipDragon = true;
                    }
                }

                if (!skipDragon)
                {
                    // 実施するドラゴン案件数をバックアップ(ドラゴンの実施に失敗した場合の対応)
                    int count = trgtItemList.Count;
                    // A copy is taken, so the event handler can consume processItemList from the
                    // head while trgtItemList stays intact for the failure handling below.
                    processItemList = new List<DSS.DictationLib.WorkItemProperties>(trgtItemList.ToArray());

                    // ドラゴンへ登録の実行
                    DragonSpeech speech = new DragonSpeech();
                    speech.SetFileList(encryptFileList.ToArray());
                    // The handler is attached before Start, so status events for the first file
                    // are not missed.
                    speech.UpdateDSProcess += new UpdateDSProcessEventHandler(speech_UpdateDSProcess);

                    try
                    {
                        ret = speech.Start(true);
                        if (ret == ResultCode.SUCCESS)
                        {
                            DragonSpeechState state = speech.State;
                            if (state == DragonSpeechState.Complete)
                            {
                                ret = ResultCode.SUCCESS;
                            }
                            else if (state == DragonSpeechState.Interruption)
                            {
                                // An interrupted recognition run is reported as cancelled, not as
                                // successful.
                                ret = ResultCode.INFO_OPERATION_CANCELLED;	// 割り込み又は作成未完了で正常終了
                            }
                        }

                        string[] remainder = new string[0];
                        speech.GetRemainderList(out remainder);
                        // After a normal return, count becomes the number of files recognition did
                        // not process. After an exception it stays at the full item count, so
                        // every item is treated as failed.
                        count = remainder.Length;
                    }
                    catch (Exception ex)
                    {
                        Logging.Error(className, "DnsStart", string.Empty, ex);
                        ret = ResultCode.FAILURE_DNS_INCOMPLETE_RECOGNITION;
                    }

                    // The speech object is disposed and the temp folder is deleted on both the
                    // success and the exception path.
                    speech.Dispose();

                    try
                    {
                        Directory.Delete(dnsFolder, true);
                    }
                    catch (System.Exception)
                    {
                    }

                    if (ret != ResultCode.SUCCESS)
                    {
                        lock (FileOperation.Instance.Processor.PCFolderRootSync)
                        {
                            for (int i = 0; i < count; i++)
                            {
                                // The leftover files are taken as the last count items of the
                                // list. For example, 5 items with 2 left over reset items 3 and 4
                                // to Unprocessed, log Dictation_Start_Failed and record them as
                                // errors.
                                DictationLib.WorkItemProperties trgtItem = trgtItemList[trgtItemList.Count - count + i];
                                Folder trgtFolder = FileOperation.Instance.Processor.GetFolder(trgtItem.FolderPath);

                                this.ChangeDictationProcessStatus(trgtItem, DictationProcess.Dictate, DictationStatus.Unprocessed, true, true);
                                this.EntryEditJob(trgtItem, EditJobHistory.JobKind.Dictation_Start_Failed);
                                trgtFolder.ChangeItem(trgtItem, Folder.EventType.Innner);	// フォルダ情報を更新

                                if (errorItemList == null)
                                {
                                    errorItemList = new List<ERROR_WORKITEM>();
                                }
                                ERROR_WORKITEM errorWorkItem;
                                errorWorkItem.code = ret;
                                errorWorkItem.item = trgtItem;
                                errorWorkItem.strFolderName = "";	// 印刷場合は使用しない
                                errorItemList.Add(errorWorkItem);
                            }
                        }
                    }

                    aborted = IsAborted();
                    if (!aborted)
                    {
                        cancelled = IsCanceled();
                    }
                }
            }

            // After an abort, no completion notification is sent. Otherwise any recorded error
            // reports FAILURE_DNS_INCOMPLETE_RECOGNITION for the whole command. AfterProcess runs
            // in every case.
            if (!aborted)
            {
                FileOperation.Instance.Processor.NotifyAllWorkItems();

                if (((errorItemList != null) && (0 < errorItemList.Count)))
                {	// エラー有り
                    FileOperation.Instance.Processor.NotifyAsyncCommandCompleted(CommandType, ResultCode.FAILURE_DNS_INCOMPLETE_RECOGNITION, errorItemList);
                }
                else
                {
                    FileOperation.Instance.Processor.NotifyAsyncCommandCompleted(CommandType, ResultCode.SUCCESS, errorItemList);
                }
            }
            AfterProcess(this);
        }

        /// <summary>
        /// 指定ワークアイテムのディクテーションプロセス/ステータスを指定値に変更
        /// </summary>
        private bool speech_UpdateDSProcess(object sender, UpdateDSProcessEventArgs e)
        {
            // The return value is true unless a Processing event finds that the head item is no
            // longer waiting.
            bool ret = true;
            if (e != null && processItemList != null && processItemList.Count > 0)
            {
                Folder folder;
                // On Processing, the head item moves from Wait to Dictate and Dictation_Start is
                // logged, but only if its cached status is still Dictate/Wait. Otherwise it is
                // dropped from the queue and false is returned.
                if (e.State == DragonSpeechState.Processing && e.FilePath != string.Empty)
                {
                    lock (FileOperation.Instance.Processor.PCFolderRootSync)
                    {
                        folder = FileOperation.Instance.Processor.GetFolder(processItemList[0].FolderPath);
                        ret = false;
                        if (folder != null)
                        {
                            WorkItemProperties prop = null;
                            prop = FileOperationProcessor.GetWorkItemPropertiesFromCache(folder, processItemList[0].FilePath);
                            if (prop != null && prop.DictationProcess == DictationProcess.Dictate && prop.DictationStatus == DictationStatus.Wait)
                            {
                                this.ChangeDictationProcessStatus(processItemList[0], DictationProcess.Dictate, DictationStatus.Dictate, true, true);
                                EntryEditJob(processItemList[0], EditJobHistory.JobKind.Dictation_Start);
                                folder.ChangeItem(processItemList[0], Folder.EventType.Innner);
                                ret = true;
                            }
                        }
                    }
                    if (ret == false)
                    {
                        processItemList.RemoveAt(0);
                    }
                }
                else if (e.State == DragonSpeechState.Processed)
                {
                    lock (FileOperation.Instance.Processor.PCFolderRootSync)
                    {
                        folder = FileOperation.Instance.Processor.GetFolder(processItemList[0].FolderPath);
                        if (folder != null)
                        {
                            WorkItemProperties prop = null;
                            prop = FileOperationProcessor.GetWorkItemPropertiesFromCache(folder, processItemList[0].FilePath);
                            if (prop != null && prop.DictationProcess == DictationProcess.Dictate && prop.DictationStatus == DictationStatus.Dictate)
                            {
                                this.ChangeDictationProcessStatus(processItemList[0], DictationProcess.Dictate, DictationStatus.Check, true, true);
                                // The voice recognition flag is written to the management XML only
                                // when it is first set. The XML stays locked until the finally
                                // block, even if loading or saving throws.
                                if (!processItemList[0].VoiceRecognition)
                                {
                                    processItemList[0].VoiceRecognition = true; // 音声認識優先設定完了
                                    DictationXMLLib.DictationXML dicXML = new DictationXMLLib.DictationXML(processItemList[0].FilePath, processItemList[0].ObjectKind);
                                    dicXML.Lock();
                                    try
                                    {
                                    if (dicXML.LoadFromManageFile())
                                    {
                                        dicXML.VoiceRecognition = processItemList[0].VoiceRecognition;
                                        dicXML.ValidateDictationXML("DNSDictationCommand - speech_UpdateDSProcess");
                                        dicXML.Save(processItemList[0]);
                                    }
                                    }
                                    finally
                                    {
                                    dicXML.Unlock();
                                    }
                                }
                                EntryEditJob(processItemList[0], EditJobHistory.JobKind.Dictation_End);
                                folder.ChangeItem(processItemList[0], Folder.EventType.Innner);
                            }
                        }
                    }
                    processItemList.RemoveAt(0);
                }
                // The processor is notified of work item changes after every event that finds a
                // non-empty queue, including event states this handler does not act on.
                FileOperation.Instance.Processor.NotifyAllWorkItems();    // フォルダ情報を更新
            }
            return ret;
        }

        /// <summary>
        /// 編集ジョブデータ情報登録
        /// </summary>
        /// <param name="workItem">ワークアイテム</param>
        /// <param name="jobKind">ジョブ内容</param>
        /// <returns>エラーコード</returns>
        private ResultCode EntryEditJob(WorkItemProperties workItem, EditJobHistory.JobKind jobKind)
        {
            // A null item returns an application failure code offset by 3 and changes nothing.
            if (workItem == null) { return ResultCode.FAILURE_SYSTEM_ERROR_DUE_TO_APPLICATION + 3; }

            EditJobHistory newEditJob = new EditJobHistory();
            newEditJob.Category = EditJobHistory.HistoryKind.Dictation;
            newEditJob.Kind = jobKind;
            newEditJob.EditDate = DateTime.Now;
            // Each entry records the local machine name and the current user name as the editor.
            newEditJob.Editor = new UserInfo(System.Environment.MachineName, System.Environment.UserName);
            newEditJob.AdditionalValue = string.Empty;

            if (workItem.EditHistory == null)
            {
                workItem.EditHistory = new Queue<EditJobHistory>();
            }
            // The entry is added to the in-memory history first, and then the whole queue is
            // written to the management XML.
            workItem.EditHistory.Enqueue(newEditJob);
            DictationXML dxml = new DictationXML(workItem.FilePath, workItem.ObjectKind);
            dxml.Lock();
            try
            {
            // If the management file cannot be loaded, nothing is saved, but SUCCESS is still
            // returned. The in-memory history keeps the new entry.
            if (dxml.LoadFromManageFile())
            {
                dxml.EditHistory = workItem.EditHistory;
                dxml.ValidateDictationXML(String.Format("{0} - {1}", className, "EntryEditJob"));
                dxml.Save(workItem);
            }
            }
            finally
            {
            dxml.Unlock();
            }
            return ResultCode.SUCCESS;
        }
    }
}

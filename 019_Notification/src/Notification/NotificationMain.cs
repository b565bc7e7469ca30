/*
 * Polls configured folders for dictation files and notifies the user of new ones with a sound and
 * a dialog. Two Windows Forms timers drive it. timerOption refreshes settings every 50 seconds and
 * keeps timerNotify's enabled state and interval in step with them. timerNotify runs a scan after
 * a first 5-second delay and then at the configured interval. Each scan checks the GUIDs it finds
 * against the set NotifiedData recorded on earlier scans, saves a new set from this scan, and
 * passes qualifying entries to the sound player and NotificationWindow. An ExitReceiver window
 * lets another process end the application, which also disposes the player and terminates the
 * option manager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Security.Permissions;
using System.Windows.Forms;

using DSS.PlayerLib;
using DSS.WorkflowLib;
using DSS.DictationLib;
using DSS.FileOperationLib;

namespace Notification
{
    /// <summary>
    /// 通知機能の本体部
    /// </summary>
    class NotificationMain : IDisposable
    {
        /// <summary>
        /// デザイナ
        /// </summary>
        private IContainer components;

        /// <summary>
        /// 監視用タイマ
        /// </summary>
        private Timer timerNotify;

        /// <summary>
        /// オプション状態確認用タイマ
        /// </summary>
        private Timer timerOption;

        /// <summary>
        /// ダイアログ表示用ウィンドウクラス
        /// </summary>
        private NotificationWindow window;

        /// <summary>
        /// 終了要求メッセージ受信用ウィンドウ
        /// </summary>
        private ExitReceiver exitReceiver;

        /// <summary>
        /// オプション設定情報保持クラス
        /// </summary>
        private NotificationOption option = new NotificationOption();

        /// <summary>
        /// 通知済みDS情報保持クラス
        /// </summary>
        private NotifiedData notifiedData = new NotifiedData();

        /// <summary>
        /// 通知済みDS情報保持クラス（新規作成）
        /// </summary>
        private NotifiedData newNotifiedData = new NotifiedData();

        /// <summary>
        /// 簡易プレーヤ
        /// </summary>
        private DSS.PlayerLib.SimplePlayer player = new DSS.PlayerLib.SimplePlayer();

        /// <summary>
        /// 初回確認用時間
        /// </summary>
        private const int FirstCheckTime = 5 * 1000;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NotificationMain()
        {
            // The timers must exist before the checks below set timerNotify's interval.
            InitializeComponent();

            // The receiver window belongs to the thread that calls this constructor, so the exit
            // event is raised from that thread's message loop.
            this.exitReceiver = new ExitReceiver();
            this.exitReceiver.ReceiveExit += new EventHandler(this.exitReceiver_ReceiveExit);

            // The result is not checked, so startup continues even when the glossary reports a
            // failure.
            GlossaryWrapper.Initialize("app", OptionManagerWrapper.GetLanguage());

            // When disabled here, timerNotify stays off until timerOption sees Enable turn true;
            // it then switches the timer on with CheckInterval directly, so the 5-second first
            // check is skipped.
            if (this.option.Enable == true)
            {
                this.timerNotify.Interval = NotificationMain.FirstCheckTime;
                this.timerNotify.Enabled = true;
            }
        }

        /// <summary>
        /// Runs only when Dispose was never called, because Dispose suppresses finalization.
        /// </summary>
        ~NotificationMain()
        {
            Dispose();
        }

        /// <summary>
        /// May be called more than once; player is nulled so it is disposed only on the first call,
        /// while OptionManagerWrapper.Terminate runs on each call.
        /// </summary>
        public void Dispose()
        {
            if (this.player != null)
            {
                this.player.Dispose();
                this.player = null;
            }

            OptionManagerWrapper.Terminate();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// ポーリングによる情報取得
        /// </summary>
        private void CheckNewlyArrivingDictation()
        {
            OutLog.Debug(MethodBase.GetCurrentMethod(), string.Empty);

            List<NotifyFolder> folders = this.option.CheckFolder;
            List<NotifyDictation> notifyDictation = new List<NotifyDictation>();

            // Load brings in the GUIDs recorded by earlier scans; newNotifiedData is emptied so it
            // collects only what this scan records.
            this.notifiedData.Load();
            this.newNotifiedData.Clear();

            foreach (NotifyFolder f in folders)
            {
                OutLog.Info(MethodBase.GetCurrentMethod(), "Check Folder: {0}", f.Name);
                // CheckFolder appends qualifying entries to notifyDictation and, as a side effect,
                // adds GUIDs to newNotifiedData.
                this.CheckFolder(f, f.Path, ref notifyDictation);
            }

            // The saved set holds only GUIDs recorded during this scan; both sets are then
            // emptied, as neither is needed until the next scan.
            this.newNotifiedData.Save();
            this.notifiedData.Clear();
            this.newNotifiedData.Clear();
            // メモリ解放のために実行
            GC.Collect();

            // No sound or dialog when nothing qualified, but the notified set has already been
            // saved above.
            if (notifyDictation.Count == 0)
            {
                OutLog.Info(MethodBase.GetCurrentMethod(), "No object");
                return;
            }

            //------------------------------------
            // サウンドの再生
            //------------------------------------
            if (this.option.PlaySound == true && this.option.SoundFile != null &&
                File.Exists(this.option.SoundFile) == true)
            {
                OutLog.Info(MethodBase.GetCurrentMethod(), "Play Sound");

                // An empty result, from no output devices or an error, skips playback even though
                // PlaySound is on.
                string speaker = GetSelectedSpeaker();
                if (string.IsNullOrEmpty(speaker) == false)
                {
                    // Stopping first ends any sound still playing from an earlier scan before the
                    // device and file are switched.
                    this.player.Stop();
                    this.player.SetSpeakerDevice(speaker);
                    OutLog.Info(MethodBase.GetCurrentMethod(), "Selected Speaker: {0}", speaker);
                    this.player.OpenFile(this.option.SoundFile);
                    this.player.PlayAfterClose = true;
                    this.player.Play();
                }
            }
            //------------------------------------
            // メッセージ表示
            //------------------------------------
            if (this.option.ShowDialog == true)
            {
                // ShowDialog below runs its own message loop, so timer ticks keep arriving and can
                // re-enter this method while the dialog is open. this.window is then non-null, and
                // the else branch hands the merged list to the open dialog instead of opening a
                // second one.
                if (this.window == null)
                {
                    OutLog.Info(MethodBase.GetCurrentMethod(), "NotificationWindow Create");

                    this.window = new NotificationWindow();
                    if (this.option.AutoClosing == true && this.option.AutoClosingTime > 0)
                    {
                        this.window.AutoCloseTime = this.option.AutoClosingTime;
                    }

                    this.window.DisplayColumn = this.option.DisplayItem;
                    this.window.DictationList = this.SortDictationList(notifyDictation);
                    // AutoClosing off gives 0. With AutoClosing on and AutoClosingTime 30000, the
                    // window gets 30000, which timerNotify_Tick logs as milliseconds.
                    this.window.AutoCloseTime = this.option.AutoClosing == true ? this.option.AutoClosingTime : 0;
                    this.window.SetDisplayInformation();
                    // Blocks until the dialog closes; only then is the window disposed and the
                    // field cleared, so the next scan creates a fresh one.
                    this.window.ShowDialog();
                    this.window.Dispose();
                    this.window = null;
                }
                else
                {
                    OutLog.Info(MethodBase.GetCurrentMethod(), "NotificationWindow Exist");
                    // The list already shown is combined with this scan's results, so earlier
                    // entries stay listed until the dialog closes.
                    List<NotifyDictation> merge = this.MergeDictationList(this.window.DictationList, notifyDictation);
                    this.window.DisplayColumn = this.option.DisplayItem;
                    this.window.DictationList = this.SortDictationList(merge);
                    this.window.AutoCloseTime = this.option.AutoClosing == true ? this.option.AutoClosingTime : 0;
                }
            }
            folders = null;
            notifyDictation = null;
            // メモリ解放のために実行
            GC.Collect();
        }

        /// <summary>
        /// R5 DS で使用する再生デバイスを取得
        /// </summary>
        /// <returns>再生デバイス文字列</returns>
        private string GetSelectedSpeaker()
        {
            string selectSpeaker = "";

            try
            {
                // The registry value is matched case-insensitively against the current output
                // devices. For example, a stored "speakers (usb)" matches a device "Speakers
                // (USB)", and the stored spelling is returned. When no device matches, including
                // when the value is missing, the default device name is used.
                string r5Speaker = this.GetR5Speaker();

                string[] speakers = AudioUtilities.GetSpeakerDevices();
                // A null or empty device list leaves the result empty, which makes the caller skip
                // playback.
                if (speakers != null && 0 < speakers.Length)
                {
                    foreach (string speaker in speakers)
                    {
                        if (0 == string.Compare(r5Speaker, speaker, true))
                        {
                            selectSpeaker = r5Speaker;
                            break;
                        }
                    }

                    // 取得したDirectSoundデバイスは使用できないので
                    if (string.IsNullOrEmpty(selectSpeaker) == true)
                    {
                        selectSpeaker = AudioUtilities.GetDefaultSpeakerName();
                    }
                }
            }
            catch (Exception)
            {
                // Any failure, including in the default-device lookup, also yields an empty
                // string.
                selectSpeaker = "";
            }

            return selectSpeaker;
        }

        /// <summary>
        /// R5 DS で使用する再生デバイスを取得
        /// </summary>
        /// <returns>再生デバイス文字列</returns>
        private string GetR5Speaker()
        {
            // Returns null when the key or value is absent, and an empty string when reading
            // fails, for instance when the value is not a string; GetSelectedSpeaker treats both
            // as no match.
            string selectSpeaker = null;

            Microsoft.Win32.RegistryKey regKey = null;

            try
            {
                regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Minoza\DSSPlayerPro\Audio");
                if (regKey != null)
                {
                    selectSpeaker = (string)regKey.GetValue("SelectedSpeaker");
                }
            }
            catch
            {
                selectSpeaker = "";
            }
            finally
            {
                // Closed in finally so the key is released on the success path and the failure
                // path alike.
                if (regKey != null)
                {
                    regKey.Close();
                }
            }

            return selectSpeaker;
        }

        /// <summary>
        /// Adds to list each dictation in folderPath that should be reported, and records GUIDs in
        /// newNotifiedData. Already notified GUIDs are always recorded. New ones are recorded only
        /// when reported, so a skipped new file is evaluated again on the next scan.
        /// </summary>
        private void CheckFolder(NotifyFolder folder, string folderPath, ref List<NotifyDictation> list)
        {
            // Null input logs the path and returns without touching the list.
            if (folder == null || folderPath == null || list == null)
            {
                OutLog.Error(MethodBase.GetCurrentMethod(), folderPath);
                return;
            }

            OutLog.Debug(MethodBase.GetCurrentMethod(), string.Empty);

            try
            {
                // Only the top level of the folder is read, not subfolders.
                string[] files = Directory.GetFiles(folderPath);

                foreach (string path in files)
                {
                    string ext = Path.GetExtension(path).ToLower();
                    // Each dictation is found through its metadata file: "a.dss.xml" (extension in
                    // any case) leads to "a.dss", which must exist beside it.
                    if (ext != ".xml") { continue; }

                    string dssPath = Path.ChangeExtension(path, null);
                    if (File.Exists(dssPath) == false) { continue; }

                    DSS.DictationLib.DictationReference dictation = null;
                    DSS.FileOperationLib.FileOperation.GetDictationFromPath(dssPath, out dictation);
                    // An unreadable dictation, or one with an empty GUID, is skipped without being
                    // recorded, so it is tried again on the next scan.
                    if (dictation == null || dictation.GUID == System.Guid.Empty)
                    {
                        OutLog.Warn(MethodBase.GetCurrentMethod(), "Get dictation failed");
                        continue;
                    }

                    bool isNotified = this.notifiedData.IsNotified(dictation.GUID);
                    if (isNotified == true)
                    {
                        // Recording an already notified GUID again keeps it in the saved set, so
                        // it stays suppressed on later scans.
                        this.newNotifiedData.Add(dictation.GUID);

                        // This is the only case where an already notified dictation is reported
                        // again: the option is on, and the dictation is still in the Recording
                        // process with status Inprogress.
                        if (this.option.EveryTimeRecordingFinished == true &&
                            dictation.DictationProcess == DSS.DictationProcess.Recording &&
                            dictation.DictationStatus == DSS.DictationStatus.Inprogress)
                        {
                        }
                        else
                        {
                            continue;
                        }
                    }

                    // With HighPriority off, every entry passes; with it on, only High priority
                    // entries do. A new entry filtered out here is not recorded, so it is checked
                    // again next scan, for example after its priority changes.
                    if (option.HighPriority == false ||
                        dictation.PriorityStatus == DSS.DssFormat.DssPriorityStatus.High)
                    {

                        list.Add(new NotifyDictation(folder, dictation));
                        OutLog.Info(MethodBase.GetCurrentMethod(), dictation.FilePath);

                        // Already notified GUIDs were added above; this adds only the newly
                        // reported ones.
                        if (isNotified == false)
                        {
                            this.newNotifiedData.Add(dictation.GUID);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An error, such as a missing folder, ends this folder's scan. Entries already
                // added to list and newNotifiedData stay, and the caller goes on to the next
                // folder.
                OutLog.Error(MethodBase.GetCurrentMethod(), string.Empty, ex);
            }
        }

        /// <summary>
        /// Returns a new list with High priority entries first, then Normal, each group keeping its
        /// input order; entries with any other priority are left out. For example, [N1, H1, N2, H2]
        /// becomes [H1, H2, N1, N2].
        /// </summary>
        private List<NotifyDictation> SortDictationList(List<NotifyDictation> target)
        {
            List<NotifyDictation> ret = new List<NotifyDictation>();

            foreach (NotifyDictation n in target)
            {
                if (n.Dictation.PriorityStatus == DSS.DssFormat.DssPriorityStatus.High)
                {
                    ret.Add(n);
                }
            }

            foreach (NotifyDictation n in target)
            {
                if (n.Dictation.PriorityStatus == DSS.DssFormat.DssPriorityStatus.Normal)
                {
                    ret.Add(n);
                }
            }

            return ret;
        }

        /// <summary>
        /// Starts from a copy of target and folds in each entry of add, matching by dictation GUID.
        /// If either argument is null, it returns an empty list, which replaces the open dialog's
        /// list.
        /// </summary>
        private List<NotifyDictation> MergeDictationList(List<NotifyDictation> target, List<NotifyDictation> add)
        {
            List<NotifyDictation> ret = new List<NotifyDictation>();
            if (target == null || add == null)
            {
                return ret;
            }

            ret.AddRange(target);

            foreach (NotifyDictation a in add)
            {
                int i = 0;
                for (; i < ret.Count; i++)
                {
                    if (ret[i].Dictation.GUID == a.Dictation.GUID)
                    {
                        break;
                    }
                }

                // A match among the original target entries stays in place when folder path and
                // file name agree case-insensitively. If either differs, the old entry is removed
                // and the new one appended; unmatched entries are appended too. Example: target
                // [A, B] and add [B2, C], where B2 has B's GUID but another file name, give [A,
                // B2, C].
                if (i < target.Count)
                {
                    if ((a.Folder.Path.ToLower() != ret[i].Folder.Path.ToLower())
                        || (a.Dictation.FileName.ToLower() != ret[i].Dictation.FileName.ToLower()))
                    {
                        ret.RemoveAt(i);
                        ret.Add(a);
                    }
                }
                else
                {
                    ret.Add(a);
                }
            }

            return ret;
        }

        /// <summary>
        /// ポーリング用タイマ実行メソッド
        /// </summary>
        private void timerNotify_Tick(object sender, EventArgs e)
        {
            // The first tick comes after FirstCheckTime; switching to CheckInterval makes later
            // ticks use the configured period. With CheckInterval 60000, a scan runs at 5 s and
            // then every 60 s.
            if (this.timerNotify.Interval == NotificationMain.FirstCheckTime)
            {
                this.timerNotify.Interval = option.CheckInterval;
            }

            // Settings are reread on every tick, so each scan uses current options even between
            // timerOption ticks.
            option.GetLatestSetting();
            if (option.Enable == true)
            {
                OutLog.Info(MethodBase.GetCurrentMethod(), "Setting: EveryTimeRF      = {0}", option.EveryTimeRecordingFinished);
                OutLog.Info(MethodBase.GetCurrentMethod(), "Setting: HighPriorityOnly = {0}", option.HighPriority);
                OutLog.Info(MethodBase.GetCurrentMethod(), "Setting: ShowDialog       = {0}", option.ShowDialog);
                OutLog.Info(MethodBase.GetCurrentMethod(), "Setting: PlaySound        = {0}", option.PlaySound);
                OutLog.Info(MethodBase.GetCurrentMethod(), "Setting: SoundFile        = {0}", option.SoundFile != null ? option.SoundFile : string.Empty);
                OutLog.Info(MethodBase.GetCurrentMethod(), "Setting: NoTmProcess      = {0}", option.ProcessUnstartApplication);
                OutLog.Info(MethodBase.GetCurrentMethod(), "Setting: AutoClosing      = {0}", option.AutoClosing);
                OutLog.Info(MethodBase.GetCurrentMethod(), "Setting: AutoClosingTime  = {0}ms", option.AutoClosingTime);
                OutLog.Info(MethodBase.GetCurrentMethod(), "Setting: DisplayItem      = {0}", option.DisplayItem);


                bool begin = true;
                // When ProcessUnstartApplication is off, a scan runs only if GetAuthorize returns
                // null for this name. A non-null result is disposed at once and the scan is
                // skipped.
                if (this.option.ProcessUnstartApplication == false)
                {
                    ExecuteAuthorize authorize = ExecuteAuthorize.GetAuthorize("TRANSCRIPTION_MUTEX");
                    if (authorize != null)
                    {
                        authorize.Dispose();
                        authorize = null;
                        begin = false;
                    }
                }

                if (begin == true)
                {
                    CheckNewlyArrivingDictation();
                }
            }

            // This is the same sync as in timerOption_Tick; if Enable has turned false, the timer
            // stops after this tick.
            if (option.Enable != this.timerNotify.Enabled ||
                option.CheckInterval != this.timerNotify.Interval)
            {
                OutLog.Info(MethodBase.GetCurrentMethod(), "Change Setting: Enable   = {0}", option.Enable);
                OutLog.Info(MethodBase.GetCurrentMethod(), "Change Setting: Interval = {0}ms", option.CheckInterval);
                this.timerNotify.Enabled = option.Enable;
                this.timerNotify.Interval = option.CheckInterval;
            }

        }

        /// <summary>
        /// オプション設定取得用タイマ実行メソッド
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timerOption_Tick(object sender, EventArgs e)
        {
            // timerOption keeps running while timerNotify is off, so it is the timer that turns
            // polling back on when Enable becomes true.
            option.GetLatestSetting();

            if (option.Enable != this.timerNotify.Enabled ||
                option.CheckInterval != this.timerNotify.Interval)
            {
                OutLog.Info(MethodBase.GetCurrentMethod(), "Change Setting: Enable   = {0}", option.Enable);
                OutLog.Info(MethodBase.GetCurrentMethod(), "Change Setting: Interval = {0}ms", option.CheckInterval);
                this.timerNotify.Enabled = option.Enable;
                this.timerNotify.Interval = option.CheckInterval;
            }
        }

        /// <summary>
        /// 終了要求メッセージ受信用ウィンドウより終了要求メッセージを受信
        /// </summary>
        private void exitReceiver_ReceiveExit(object sender, EventArgs e)
        {
            OutLog.Info(MethodBase.GetCurrentMethod(), string.Empty);
            // Application.Exit tells the message loops to close; Dispose then releases the player
            // and the option manager right away.
            Application.Exit();
            Dispose();
        }

        /// <summary>
        /// デザイナ用メソッド
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timerNotify = new System.Windows.Forms.Timer(this.components);
            this.timerNotify.Enabled = false;
            this.timerNotify.Interval = 600 * 1000;
            this.timerNotify.Tick += new System.EventHandler(this.timerNotify_Tick);
            this.timerOption = new System.Windows.Forms.Timer(this.components);
            this.timerOption.Enabled = true;
            this.timerOption.Interval = 50 * 1000;
            this.timerOption.Tick += new System.EventHandler(this.timerOption_Tick);
        }
    }
}

/*
 * SendItemsSet, SendItem, SentItemSet and ReceivedFiles are field-only holders for what is sent,
 * how it went and what was received. NoticeFolderReferenceHelper keeps a per-instance dictionary
 * from a folder path string to a folder ID, so callers can check whether a path or an ID has
 * already been recorded and can re-key an entry when the watched folder changes. SyncNotify builds
 * a folder-change args object on the calling thread and starts a background thread that checks the
 * matching switch on FileOperation.Instance before invoking the notification, so the caller does
 * not wait for subscribers. OptionUsing counts live instances in a static field with Interlocked,
 * and IsUsing reports whether any instance is still undisposed.
 */
using System;
using System.Collections.Generic;
using DSS.FolderLib;
using DSS;
using DSS.DictationLib;
using DSS.DeviceOperation;
using DSS.FileOperationLib.Log;
using DialogResult = System.Windows.Forms.DialogResult;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;

namespace DSS.FileOperationLib
{
    /// <summary>
    /// All four strings start as empty strings, not null, so unused parts of a send set read as "".
    /// </summary>
    internal class SendItemsSet
    {
        /// <summary>
        /// 送信するファイル
        /// 指示書ある場合に送信するファイル
        /// </summary>
        internal string SendItem = "";

        /// <summary>
        /// 指示書コメント
        /// 指示書のファイルが指定された場合にコメントを記載する
        /// </summary>
        internal string InstructionComment = "";

        /// <summary>
        /// 属性が管理のファイル
        /// </summary>
        internal string ManagementFile = "";

        /// <summary>
        /// 文書のファイル
        /// </summary>
        internal string VoiceRecognizedDocument = "";
    }

    /// <summary>
    /// Pairs one Delivery target with the list of sets to send to it; both fields start null.
    /// </summary>
    internal class SendItem
    {
        // 送信の対象となる送信先
        internal Delivery SendTargetInfo;

        // 送信する項目のリスト
        internal List<SendItemsSet> SendItems;
    }

    /// <summary>
    /// Records one send set with its outcome.
    /// </summary>
    internal class SentItemSet
    {
        // 送信に失敗した場合は、失敗したファイルをここに入れる
        internal SendItemsSet SentItem;
        /// <summary>
        /// sentResult starts true, so an entry counts as sent successfully until something sets it
        /// to false.
        /// </summary>
        internal bool sentResult = true;
    }
    
    /// <summary>
    /// The mail address lists start null while the single-value strings start empty, so readers
    /// need a null check only for MailTo, MailCc and MailBcc; routingAttribute is created with each
    /// instance.
    /// </summary>
    internal class ReceivedFiles
    {
        // 受信方法
        internal SendReceiveMethod receivedMethod;

		// 宛先
		internal List<string> MailTo;
		// CC
		internal List<string> MailCc;
		// BCC
		internal List<string> MailBcc;
		// 送信元
		internal string mailFrom = "";
		// 件名
        internal string mailSubject = "";
		// 本文
        internal string mailBody = "";
        // 暗号化
        internal bool encrypted;

        // FTPプロファイル
        internal string FtpProfile = "";

        // ルーティング属性
        internal ReplyEncryption routingAttribute = new ReplyEncryption();

        // 受信用フォルダ
        internal string receivedFile = "";
    }

    /// <summary>
    /// 同期通知を行う場合のフォルダ情報重複を回避する為のヘルパー
    /// </summary>
    internal class NoticeFolderReferenceHelper
    {
        /// <summary>
        /// フォルダIDが必要かを評価する
        /// </summary>
        /// <param name="tergetFolder">評価するフォルダ</param>
        /// <returns>true:必要 false:不要</returns>
        internal bool IsFolderIdRequired(FolderReference tergetFolder)
        {
            // カスタム・サブフォルダはフォルダIDが必要
            if (tergetFolder.FolderType == FolderType.CustomFolder ||
                tergetFolder.FolderType == FolderType.SubFolder)
            {
                return true;
            }
            // Every other FolderType reaches this line; a null tergetFolder throws
            // NullReferenceException when FolderType is read.
            return false;
        }

        /// <summary>
        /// フォルダ情報を登録する
        /// </summary>
        /// <param name="idString">フォルダパス(ファイルIDの前まで)</param>
        /// <param name="folderID">フォルダID</param>
        internal void AddNotifiedFolderIDs(string idString, int folderID)
        {
            // 同名定義すると例外発生するので try
            try
            {
                // Dictionary.Add throws on a key that already exists, and the catch swallows it,
                // so the first ID stays: adding ("A", 3) then ("A", 5) keeps 3. A null key throws
                // too and is swallowed the same way.
                notifiedIDs.Add(idString, folderID);
            }
            catch (Exception)
            {
                // なんもしい
            }
        }

        /// <summary>
        /// 指定フォルダ情報がチェック済み判定
        /// </summary>
        /// <param name="idString">フォルダ情報</param>
        /// <param name="notifiedID">int.MaxValue or フォルダID</param>
        /// <returns>true:あり false:なし</returns>
        internal bool IsNofitiedIDString(string idString, out int notifiedID)
        {
            // 指定フォルダ情報が登録されていない場合
            if (!notifiedIDs.ContainsKey(idString))
            {
                // int.MaxValue is what comes back for an unknown path; the bool result is what
                // tells the cases apart.
                notifiedID = int.MaxValue;
                return false;
            }

            // ディクショナリの値(フォルダID)取得
            notifiedIDs.TryGetValue(idString, out notifiedID);
            // Reaching here means ContainsKey found the key, so TryGetValue above has filled
            // notifiedID with the stored ID.
            return true;
        }

        /// <summary>
        /// 指定フォルダIDがチェック済みか
        /// </summary>
        /// <param name="foderID">フォルダID</param>
        /// <returns>true:あり false:なし</returns>
        internal bool IsNofitiedFolderID(int foderID)
        {
            // ContainsValue scans every stored value; several paths may map to the same ID because
            // only keys are unique, so true does not say which path holds it.
            return notifiedIDs.ContainsValue(foderID);
        }

        /// <summary>
        /// 監視対象が変更された場合に発生するイベントに伴い単位的に管理しているID情報を更新する
        /// </summary>
        /// <param name="oudIdString">更新対象のフォルダ情報(Key)</param>
        /// <param name="newIdString">更新フォルダ情報</param>
        /// <param name="folderID">更新フォルダID</param>
        /// <returns>true:更新成功 false:更新前イベント通知していない</returns>
        internal bool UpdateIDString(string oudIdString, string newIdString, out int folderID)
        {
            // The out parameter is set first because C# requires it to be assigned on the early
            // false return as well.
            folderID = int.MaxValue;

            // 監視対象情報が通知済みでない場合
            if (!notifiedIDs.ContainsKey(oudIdString))
            {
                // An unknown old key leaves the dictionary unchanged and folderID at int.MaxValue.
                return false;
            }

            // ディクショナリの値(フォルダID)取得
            notifiedIDs.TryGetValue(oudIdString, out folderID);

            // 通知済み情報に登録されているフォルダを削除する
            notifiedIDs.Remove(oudIdString);

            // 通知済み情報に更新後のフォルダ情報を登録する
            notifiedIDs.Add(newIdString, folderID);

            // The entry is moved to the new key with its ID kept: starting from {"old": 7},
            // UpdateIDString("old", "new", out id) leaves {"new": 7} with id 7. If newIdString
            // already exists, Add throws after the old key was removed, and nothing here catches
            // it.
            return true;
        }

        /// <summary>
        /// ディクショナリ(フォルダ単位のID)
        /// </summary>
        private Dictionary<string, int> notifiedIDs = new Dictionary<string, int>();
    }

    /// <summary>
    /// 各非同期コマンドライブラリにてフォルダ変更時に通知するためのイベントの処理
    /// </summary>
    internal class SyncNotify
    {
        #region フォルダ削除監視対応

        /// <summary>
        /// クラス名(Log出力用)
        /// </summary>
        private const string className = "SyncNotify";

        /// <summary>
        /// フォルダ削除イベント通知処理
        /// </summary>
        /// <param name="deleteItems">削除フォルダ情報</param>
        internal void DeleteFolderNotice(List<FolderReference> deleteItems)
        {
            // 通知用パラメータ
            FolderStatusChangedEventArgs changeParam = new FolderStatusChangedEventArgs();
            // 監視対象の抽出
            changeParam.targetFolders = deleteItems;
            // イベント通知時の処理
            changeParam.changeType = FolderStatusChangedType.DeleteFolder;

            //オプションのダウンロードフォルダに対する監視発生が抑止が不可能なので、内部で同期イベントを内部で
            //同期イベントの独自処理「DeleteFolderNoticeAsyncEvent」をスレッドで非同期に呼び出す。
            System.Threading.Thread th = null;
            // Only the creation and naming of the thread are inside the try; on failure the error
            // is logged and no notice is delivered.
            try
            {
                th = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(
                    this.DeleteFolderNoticeThread));
                // The thread is named after the class and handler so it can be told apart among
                // running threads.
                th.Name = this.GetType().Name + " - " + "DeleteFolderNoticeThread";
            }
            catch (Exception ex)
            {
                // アプリケーション独自ログ出力(エラー)
                Logging.Error(className, "DeleteFolderNotice", string.Empty, ex);
                return;
            }

            if (th != null)
            {
                // A background thread does not keep the process alive, so it may be cut off at
                // shutdown before delivering the notice.
                th.IsBackground = true;
                // changeParam goes in as the thread's start object; deleteItems is stored by
                // reference, so changes the caller makes to that list afterwards can be seen by
                // the thread.
                th.Start(changeParam);
            }
        }

        /// <summary>
        /// フォルダ削除イベント通知処理の別スレッド実行用
        /// </summary>
        /// <param name="param"></param>
        private void DeleteFolderNoticeThread(object param)
        {
            // The as cast yields null for any other object type, in which case the thread ends
            // without notifying.
            FolderStatusChangedEventArgs changeParam = param as FolderStatusChangedEventArgs;
            if (changeParam == null)
            {
                return;
            }

            // 監視が設定されていない場合は何もせず終了する
            if (!FileOperation.Instance.IsEnablePCFolderDeletedEvent())
            {
                // The enable check runs on the background thread at delivery time, not when the
                // notice was requested.
                return;
            }

            // 監視対象のフォルダ再配置処理呼び出し
            FileOperation.Instance.PCFolderDeletedInvoke(changeParam);
        }
        #endregion

        #region フォルダ追加監視対応
        /// <summary>
        /// フォルダ追加イベント通知処理
        /// </summary>
        internal void AddFolderNotice()
        {
            // 初期リストを一覧取得
            List<FolderReference> baseItems = null;
            // Unlike the other notices, the folder list is not passed in; it is fetched from
            // FileOperation.Instance.Processor on the calling thread before the thread starts.
            FileOperation.Instance.Processor.GetAllPCFolderReferences(out baseItems);

            // 通知用パラメータ
            FolderStatusChangedEventArgs changeParam = new FolderStatusChangedEventArgs();
            // 監視対象の抽出
            changeParam.targetFolders = baseItems;
            // イベント通知時の処理
            changeParam.changeType = FolderStatusChangedType.AddFolder;

            //オプションのダウンロードフォルダに対する監視発生が抑止が不可能なので、内部で同期イベントを内部で
            //同期イベントの独自処理「AddFolderNoticeAsyncEvent」をスレッドで非同期に呼び出す。
            System.Threading.Thread th = null;
            try
            {
                th = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(
                    this.AddFolderNoticeThread));
                // The thread start and logging follow the same pattern as DeleteFolderNotice.
                th.Name = this.GetType().Name + " - " + "AddFolderNoticeThread";
            }
            catch (Exception ex)
            {
                // アプリケーション独自ログ出力(エラー)
                Logging.Error(className, "AddFolderNotice", string.Empty, ex);
                return;
            }

            if (th != null)
            {
                th.IsBackground = true;
                // The args carry AddFolder as their change type and the full folder list fetched
                // above.
                th.Start(changeParam);
            }
        }

        /// <summary>
        /// フォルダ追加イベント通知処理の別スレッド実行用
        /// </summary>
        /// <param name="param"></param>
        private void AddFolderNoticeThread(object param)
        {
            FolderStatusChangedEventArgs changeParam = param as FolderStatusChangedEventArgs;
            if (changeParam == null)
            {
                return;
            }

            // 監視が設定されていない場合は何もせず終了する
            if (!FileOperation.Instance.IsEnablePCFolderAddedEvent())
            {
                // Gated by the added-event switch rather than the changed or deleted one.
                return;
            }

            // 監視対象のフォルダ再配置処理呼び出し
            FileOperation.Instance.PCFolderAddedInvoke(changeParam);
        }
        #endregion

        #region フォルダ名変更監視対応
        /// <summary>
        /// フォルダ名変更イベント通知処理
        /// </summary>
        internal void ChangedFolderNotice(List<FolderReference> deleteItems)
        {
            // 通知用パラメータ
            FolderStatusChangedEventArgs changeParam = new FolderStatusChangedEventArgs();
            // 監視対象の抽出
            changeParam.targetFolders = deleteItems;
            // イベント通知時の処理
            changeParam.changeType = FolderStatusChangedType.AllChange;

            //オプションのダウンロードフォルダに対する監視発生が抑止が不可能なので、内部で同期イベントを内部で
            //同期イベントの独自処理「ChangedFolderNoticeAsyncEvent」をスレッドで非同期に呼び出す。
            System.Threading.Thread th = null;
            try
            {
                // Same thread setup as the delete notice, but the change type sent is AllChange
                // even though the parameter is named deleteItems.
                th = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(
                    this.ChangedFolderNoticeThread));
                th.Name = this.GetType().Name + " - " + "ChangedFolderNoticeThread";
            }
            catch (Exception ex)
            {
                // アプリケーション独自ログ出力(エラー)
                Logging.Error(className, "ChangedFolderNotice", string.Empty, ex);
                return;
            }
            if (th != null)
            {
                th.IsBackground = true;
                // The caller continues at once; delivery happens later on the new thread.
                th.Start(changeParam);
            }
        }

        /// <summary>
        /// フォルダ名変更イベント通知処理の別スレッド実行用
        /// </summary>
        /// <param name="param"></param>
        private void ChangedFolderNoticeThread(object param)
        {
            FolderStatusChangedEventArgs changeParam = param as FolderStatusChangedEventArgs;
            if (changeParam == null)
            {
                return;
            }

            // 監視が設定されていない場合は何もせず終了する
            if (!FileOperation.Instance.IsEnablePCFolderChangedEvent())
            {
                // Uses the PC folder changed switch, the same one the size-change notice checks.
                return;
            }

            // 監視対象のフォルダ再配置処理呼び出し
            FileOperation.Instance.PCFolderChangedInvoke(changeParam);
        }
        #endregion

        #region PCフォルダ・デバイサー変更監視対応
        /// <summary>
        /// フォルダサイズ変更イベント通知処理
        /// </summary>
        internal void ChangedFolderSizeNotice(List<FolderReference> targetItems)
        {
            // 通知用パラメータ
            FolderStatusChangedEventArgs changeParam = new FolderStatusChangedEventArgs();
            // 監視対象の抽出
            changeParam.targetFolders = targetItems;
            // イベント通知時の処理
            changeParam.changeType = FolderStatusChangedType.SizeChagne;

            //オプションのダウンロードフォルダに対する監視発生が抑止が不可能なので、内部で同期イベントを内部で
            //同期イベントの独自処理「ChangedFolderSizeNoticeAsyncEvent」をスレッドで非同期に呼び出す。
            System.Threading.Thread th = null;
            // Size changes go through the same PC folder changed switch and invoke as renames;
            // only the change type SizeChagne tells them apart.
            try
            {
                th = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(
                    this.ChangedFolderSizeNoticeThread));
                th.Name = this.GetType().Name + " - " + "ChangedFolderSizeNoticeThread";
            }
            catch (Exception ex)
            {
                // アプリケーション独自ログ出力(エラー)
                Logging.Error(className, "ChangedFolderSizeNotice", string.Empty, ex);
                return;
            }
            if (th != null)
            {
                th.IsBackground = true;
                // The target list is passed by reference, as in the other notices.
                th.Start(changeParam);
            }
        }

        /// <summary>
        /// フォルダサイズ変更イベント通知処理の別スレッド実行用
        /// </summary>
        /// <param name="param"></param>
        private void ChangedFolderSizeNoticeThread(object param)
        {
            FolderStatusChangedEventArgs changeParam = param as FolderStatusChangedEventArgs;
            if (changeParam == null)
            {
                return;
            }

            // 監視が設定されていない場合は何もせず終了する
            if (!FileOperation.Instance.IsEnablePCFolderChangedEvent())
            {
                // When the PC folder changed switch is off, both rename and size notices are
                // dropped.
                return;
            }

            // 監視対象のフォルダ再配置処理呼び出し
            FileOperation.Instance.PCFolderChangedInvoke(changeParam);
        }



        /// <summary>
        /// デバイスフォルダサイズ変更イベント通知処理
        /// </summary>
        internal void ChangedDeviceFolderSizeNotice(List<FolderReference> targetItems, Device targetDevice)
        {
            // 通知用パラメータ
            DeviceFolderStatusChangedEventArgs changeParam = new DeviceFolderStatusChangedEventArgs();
            // 監視対象の抽出
            changeParam.targetFolders = targetItems;
            // イベント通知時の処理
            changeParam.changeType = FolderStatusChangedType.SizeChagne;

            // 処理の対象となっているデバイス
            changeParam.targetDevice = targetDevice;

            //オプションのダウンロードフォルダに対する監視発生が抑止が不可能なので、内部で同期イベントを内部で
            //同期イベントの独自処理「ChangedDeviceFolderSizeNoticeAsyncEvent」をスレッドで非同期に呼び出す。
            System.Threading.Thread th = null;
            try
            {
                // Builds a DeviceFolderStatusChangedEventArgs carrying the device; its media
                // setting is left null because nothing here assigns it.
                th = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(this.ChangedDeviceFolderSizeNoticeThread));
                th.Name = this.GetType().Name + " - " + "ChangedDeviceFolderSizeNoticeThread";
            }
            catch (Exception ex)
            {
                // アプリケーション独自ログ出力(エラー)
                Logging.Error(className, "ChangedDeviceFolderSizeNotice", string.Empty, ex);
                return;
            }
            if (th != null)
            {
                th.IsBackground = true;
                // Starts the background thread with the device args as its parameter.
                th.Start(changeParam);
            }
        }

        /// <summary>
        /// デバイスフォルダサイズ変更イベント通知処理の別スレッド実行用
        /// </summary>
        /// <param name="param"></param>
        private void ChangedDeviceFolderSizeNoticeThread(object param)
        {
            // The cast targets the device subclass, so a plain FolderStatusChangedEventArgs would
            // become null and end the thread.
            DeviceFolderStatusChangedEventArgs changeParam = param as DeviceFolderStatusChangedEventArgs;
            if (changeParam == null)
            {
                return;
            }

            // 監視が設定されていない場合は何もせず終了する
            if (!FileOperation.Instance.IsEnableDeviceFolderChangedEvent())
            {
                // Device notices have their own switch, separate from the PC folder switches.
                return;
            }

            // 監視対象のフォルダ再配置処理呼び出し
            FileOperation.Instance.DeviceFolderChangedInvoke(changeParam);
        }
        #endregion

        #region フォルダ・ファイルの変更(所属)監視対応
        /// <summary>
        /// フォルダ・ファイル変更イベント通知処理
        /// </summary>
        internal void ChangedItemNotice()
        {
            //オプションのダウンロードフォルダに対する監視発生が抑止が不可能なので、内部で同期イベントを内部で
            //同期イベントの独自処理「ChangedItemNoticeAsyncEvent」をスレッドで非同期に呼び出す。
            System.Threading.Thread th = null;
            try
            {
                // ThreadStart without a parameter is used because no args object is built for this
                // notice.
                th = new System.Threading.Thread(new System.Threading.ThreadStart(
                    this.ChangedItemNoticeThread));
                th.Name = this.GetType().Name + " - " + "ChangedItemNoticeThread";
            }
            catch (Exception ex)
            {
                // アプリケーション独自ログ出力(エラー)
                Logging.Error(className, "ChangedItemNotice", string.Empty, ex);
                return;
            }

            if (th != null)
            {
                th.IsBackground = true;
                // The thread is started with no argument, matching the parameterless handler.
                th.Start();
            }
        }

        /// <summary>
        /// フォルダ・ファイル変更イベント通知処理の別スレッド実行用
        /// </summary>
        private void ChangedItemNoticeThread()
        {
            // Runs on the background thread; no enable check happens before notifying all work
            // items, unlike the folder notices.
            FileOperation.Instance.Processor.NotifyAllWorkItems();
        }
        #endregion
    }
    /// <summary>
    /// iDSS プラグイン用のオプション操作している間の設定
    /// IDisposable を継承しオプションでインクルしたときに
    /// usingを宣言することで、コストなく可能。
    /// 通常、OptionUsing.IsUsingを判定するだけで良い。
    /// </summary>
    internal class OptionUsing:IDisposable
    {
        // オプション後続を使用する
        private static long usedCount = 0; 
        /// <summary>
        /// Every construction raises the shared static count, so nested or parallel using blocks
        /// each add one.
        /// </summary>
        public OptionUsing()
        {
            // Interlocked keeps the count correct when instances are created and disposed on
            // different threads.
            System.Threading.Interlocked.Increment(ref usedCount);
        }


        /// <summary>
        /// Each call lowers the count by one, so disposing the same instance twice lowers it twice,
        /// and an instance never disposed keeps it raised.
        /// </summary>
        public void Dispose()
        {
            System.Threading.Interlocked.Decrement(ref usedCount);
        }

        /// <summary>
        /// オプション条件の入力中
        /// </summary>
        public static bool IsUsing
        {
            get
            {
                // Interlocked.Read gives an atomic 64-bit read even in a 32-bit process.
                long instanceSpying = System.Threading.Interlocked.Read(ref usedCount);
                // A count at or below zero means not in use: two open using blocks give 2 and
                // true, and after both are disposed the count is 0 and false.
                if (instanceSpying <= 0)
                {
                    return false;
                }
                return true;
            }
        }

    }
}

/*
 * Loads the workflow notification settings from the option manager and exposes them as derived
 * values. The constructor calls GetLatestSetting, which stores the settings record and then, in
 * that order, builds the ordered list of display columns, walks the configured cabinet folders on
 * disk to find the physical directories taking part in notification, and resolves the sound file
 * path. The two lists and the sound path stay in fields until GetLatestSetting runs again. The
 * flag, interval and time properties read the stored record on each call and fall back to false or
 * to the default constants when it is null or zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using OptionManagement;

namespace Notification {
    /// <summary>
    /// 通知機能設定管理クラス
    /// </summary>
    internal class NotificationOption {
        /// <summary>通知間隔（ミリ秒）の未設定時の既定値</summary>
        internal const int DefaultCheckInterval = 600000;   // 10m

        /// <summary>通知ウィンドウ自動閉じ時間（ミリ秒）の未設定時の既定値</summary>
        internal const int DefaultAutoClosingTime = 10000;   // 10s

        #region <メンバ変数>

        /// <summary>Workflow-Notification設定格納領域</summary>
        private CfgWfNotification cfgWfNotification;

        /// <summary>通知音格納パス</summary>
        private string soundFile;
        /// <summary>通知情報表示フラグ列の格納領域</summary>
        private List<ColumnItem> displayItemList = new List<ColumnItem>();

        /// <summary>通知対象フォルダの格納領域</summary>
        private List<NotifyFolder> folderList = new List<NotifyFolder>();
        #endregion

        #region <コンストラクタ>
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NotificationOption() {
            // Settings are read once here, and the boolean result is ignored, so a failed load
            // leaves the lists empty, the sound path null and every property at its fallback.
            GetLatestSetting();
        }
        #endregion

        #region <メソッド>

        #region <公開>
        /// <summary>
        /// DSSPlayerPro/DSSClient5の設定値を取得する
        /// </summary>
        /// <returns>取得処理可否</returns>
        internal bool GetLatestSetting() {
            OutLog.Debug(MethodBase.GetCurrentMethod(), string.Empty);
            OptionManager optMgr = OptionManagerWrapper.GetOptionManager();
            // Without an option manager the method returns before touching any field, so the
            // record, lists and sound path from an earlier load stay as they were.
            if (optMgr == null) return false;

            bool ret = false;
            // Reset before the query, so a null result cannot leave a record from an earlier load
            // in place.
            cfgWfNotification = null;
            ((IOptionManager)optMgr).GetCfgWfNotification(out cfgWfNotification);

            // When no record is returned, the display list, folder list and sound path from an
            // earlier load are kept and false is returned. The properties still see the null
            // record, though.
            if (cfgWfNotification != null) {
                // 通知情報表示フラグ列の抽出（通知情報/出力順）
                displayItemList = ExtractDisplayItem();
                // 通知対象フォルダの取得
                folderList = GetTargetFolder();

                #region <通知音格納パス>

                soundFile = null;
                // Alias2Dir is asked to resolve the configured path. When it returns false, the
                // raw configured string is kept as SoundFile, whatever its content.
                if (cfgWfNotification != null && !optMgr.Alias2Dir(cfgWfNotification.strNotificationSoundFile, out soundFile)) {
                    soundFile = cfgWfNotification.strNotificationSoundFile;
                }
                #endregion

                ret = true;
            }

            // The wrapper is terminated only after all settings work, including the folder scan,
            // which fetches the option manager again on its own. The early return above never
            // reaches this call.
            OptionManagerWrapper.Terminate();

            return ret;
        }
        #endregion

        #region <非公開>
        /// <summary>
        /// 通知情報表示フラグ列の抽出（通知情報/出力順）
        /// </summary>
        /// <returns>通知情報表示フラグ</returns>
        internal List<ColumnItem> ExtractDisplayItem() {
            OutLog.Debug(MethodBase.GetCurrentMethod(), string.Empty);
            // Reads the shared cfgWfNotification field, so this method must run after that field
            // is loaded. With no record it logs a warning and returns an empty list.
            if (cfgWfNotification == null) {
                OutLog.Warn(MethodBase.GetCurrentMethod(), "No Setting: Workflow-Notification");
                return new List<ColumnItem>();
            }

            // Each of the seven fixed columns and ten option items is collected only when its
            // enable flag is exactly 1, paired with its configured order number.
            List<ItemOrder> ItemOrderList = new List<ItemOrder>();
            if (cfgWfNotification.uiNotificationPriorityLevel == 1)
                ItemOrderList.Add(new ItemOrder(cfgWfNotification.uiNotificationPriorityLevelOrder, ColumnItem.PriorityLevel));
            if (cfgWfNotification.uiNotificationFileName == 1)
                ItemOrderList.Add(new ItemOrder(cfgWfNotification.uiNotificationFileNameOrder, ColumnItem.FileName));
            if (cfgWfNotification.uiNotificationAuthorID == 1)
                ItemOrderList.Add(new ItemOrder(cfgWfNotification.uiNotificationAuthorIDOrder, ColumnItem.AuthorID));
            if (cfgWfNotification.uiNotificationWorkTypeID == 1)
                ItemOrderList.Add(new ItemOrder(cfgWfNotification.uiNotificationWorkTypeIDOrder, ColumnItem.WorkTypeID));
            if (cfgWfNotification.uiNotificationFolder == 1)
                ItemOrderList.Add(new ItemOrder(cfgWfNotification.uiNotificationFolderOrder, ColumnItem.Folder));
            if (cfgWfNotification.uiNotificationReceived == 1)
                ItemOrderList.Add(new ItemOrder(cfgWfNotification.uiNotificationReceivedOrder, ColumnItem.Received));
            if (cfgWfNotification.uiNotificationSender == 1)
                ItemOrderList.Add(new ItemOrder(cfgWfNotification.uiNotificationSenderOrder, ColumnItem.Sender));
            if (cfgWfNotification.uiNotificationOptionItem1 == 1)
                ItemOrderList.Add(new ItemOrder(cfgWfNotification.uiNotificationOptionItem1Order, ColumnItem.OptionItem01));
            if (cfgWfNotification.uiNotificationOptionItem2 == 1)
                ItemOrderList.Add(new ItemOrder(cfgWfNotification.uiNotificationOptionItem2Order, ColumnItem.OptionItem02));
            if (cfgWfNotification.uiNotificationOptionItem3 == 1)
                ItemOrderList.Add(new ItemOrder(cfgWfNotification.uiNotificationOptionItem3Order, ColumnItem.OptionItem03));
            if (cfgWfNotification.uiNotificationOptionItem4 == 1)
                ItemOrderList.Add(new ItemOrder(cfgWfNotification.uiNotificationOptionItem4Order, ColumnItem.OptionItem04));
            if (cfgWfNotification.uiNotificationOptionItem5 == 1)
                ItemOrderList.Add(new ItemOrder(cfgWfNotification.uiNotificationOptionItem5Order, ColumnItem.OptionItem05));
            if (cfgWfNotification.uiNotificationOptionItem6 == 1)
                ItemOrderList.Add(new ItemOrder(cfgWfNotification.uiNotificationOptionItem6Order, ColumnItem.OptionItem06));
            if (cfgWfNotification.uiNotificationOptionItem7 == 1)
                ItemOrderList.Add(new ItemOrder(cfgWfNotification.uiNotificationOptionItem7Order, ColumnItem.OptionItem07));
            if (cfgWfNotification.uiNotificationOptionItem8 == 1)
                ItemOrderList.Add(new ItemOrder(cfgWfNotification.uiNotificationOptionItem8Order, ColumnItem.OptionItem08));
            if (cfgWfNotification.uiNotificationOptionItem9 == 1)
                ItemOrderList.Add(new ItemOrder(cfgWfNotification.uiNotificationOptionItem9Order, ColumnItem.OptionItem09));
            if (cfgWfNotification.uiNotificationOptionItem10 == 1)
                ItemOrderList.Add(new ItemOrder(cfgWfNotification.uiNotificationOptionItem10Order, ColumnItem.OptionItem10));

            // An ascending exchange sort on Order compares each position i with every later
            // position and swaps when i holds the larger order. Example: FileName=3, AuthorID=1,
            // Sender=2 ends as AuthorID, Sender, FileName. Ties may change their relative order:
            // X=2, Y=2, Z=1 ends as Z, Y, X.
            for (int i = 0; i < ItemOrderList.Count - 1; i++) {
                for (int j = i + 1; j < ItemOrderList.Count; j++) {
                    // The item at position i is re-read on each j because a swap in an earlier
                    // pass of this inner loop may have replaced it.
                    ItemOrder _item = ItemOrderList[i];
                    if (_item.Order > ItemOrderList[j].Order) {
                        ItemOrder tempItem = ItemOrderList[j];
                        ItemOrderList[j] = ItemOrderList[i];
                        ItemOrderList[i] = tempItem;
                    }
                }
            }

            // Only the column identities are returned. The order numbers are dropped once they
            // have fixed the sequence.
            List<ColumnItem> columnItemList = new List<ColumnItem> { };
            for (int i = 0; i < ItemOrderList.Count; i++) {
                columnItemList.Add(ItemOrderList[i].Item);
            }
            return columnItemList;

        }

        /// <summary>
        /// 通知対象フォルダの取得
        /// </summary>
        /// <returns>通知対象フォルダ</returns>
        internal List<NotifyFolder> GetTargetFolder() {
            OutLog.Debug(MethodBase.GetCurrentMethod(), string.Empty);
            List<NotifyFolder> targetFolderList = new List<NotifyFolder>();

            OptionManager optMgr = OptionManagerWrapper.GetOptionManager();
            if (optMgr == null) {
                OutLog.Warn(MethodBase.GetCurrentMethod(), "No OptionManager");
                return targetFolderList;
            }

            // Each entry of the returned ArrayList is cast to CfgFdFolder in the loop below. A
            // null list yields an empty result with a warning.
            System.Collections.ArrayList al = null;
            ((IOptionManager)optMgr).GetCfgFdFolderList(out al);
            if (al == null) {
                OutLog.Warn(MethodBase.GetCurrentMethod(), "No Setting: FolderDesign-FolderList");
                return targetFolderList;
            }

            List<CfgFdFolder> baseFolderList = new List<CfgFdFolder>();
            List<string> enableFolders = new List<string>();
            List<string> disableFolders = new List<string>();

            // Only entries whose type IsPhysicalFolder accepts, and which have both a name and a
            // path, are considered. All of them feed the enable and disable path lists, but only
            // some become roots of the directory walk.
            foreach (CfgFdFolder folder in al) {
                if (IsPhysicalFolder(folder.uiType) && !string.IsNullOrEmpty(folder.strName) && !string.IsNullOrEmpty(folder.strPath)) {
                    // 第.. サブ階層フォルダは子のみを取得するので、基底フォルダとしない
                    if (folder.uiType < 1000 || folder.uiParent == 1 || folder.uiParent == 201) {
                        // Entries with a type below 1000, or whose uiParent is 1 or 201, become
                        // walk roots. Other qualifying entries still count when matching enable
                        // and disable paths.
                        baseFolderList.Add(folder);
                    }

                    string dir = string.Empty;
                    // Alias2Dir resolves the stored path. On failure the stored string is used as
                    // is.
                    if (!optMgr.Alias2Dir(folder.strPath, out dir)) {
                        dir = folder.strPath;
                    }

                    // Paths are stored lower-cased without a trailing separator, the same form
                    // GetTargetFolders builds for the current folder, so matching ignores case and
                    // trailing separators. Any non-zero uiNotifiacation value counts as enabled.
                    if (folder.uiNotifiacation != 0) {
                        enableFolders.Add(dir.ToLower().TrimEnd(Path.DirectorySeparatorChar));
                    } else {
                        disableFolders.Add(dir.ToLower().TrimEnd(Path.DirectorySeparatorChar));
                    }
                }
            }

            // Each root is resolved again and walked recursively. Results are appended in
            // folder-list order with no de-duplication, so a directory lying under two roots
            // appears twice.
            foreach (CfgFdFolder baseFolder in baseFolderList) {
                string folderPath = string.Empty;
                if (!optMgr.Alias2Dir(baseFolder.strPath, out folderPath)) {
                    folderPath = baseFolder.strPath;
                }

                targetFolderList.AddRange(GetTargetFolders(folderPath, baseFolder, enableFolders, disableFolders));
            }

            return targetFolderList;
        }

        /// <summary>
        /// 通知対象フォルダの取得（再帰）
        /// </summary>
        /// <param name="folderPath">対象物理フォルダ</param>
        /// <param name="baseFolder">対象の基底キャビネットフォルダ</param>
        /// <param name="enbaleFolders">通知 有効フォルダ（検索済み）</param>
        /// <param name="disableFolders">通知 無効フォルダ（検索済み）</param>
        /// <returns>通知対象フォルダ</returns>
        private List<NotifyFolder> GetTargetFolders(string folderPath, CfgFdFolder baseFolder, List<string> enbaleFolders, List<string> disableFolders) {
            // These guard clauses also end the recursion: a path missing on disk yields an empty
            // list.
            if (string.IsNullOrEmpty(folderPath) || baseFolder == null || enbaleFolders == null || disableFolders == null || !Directory.Exists(folderPath)) {
                return new List<NotifyFolder>();
            }

            // Needed only to resolve the root's path below, and requested again on every recursive
            // call.
            OptionManager optMgr = OptionManagerWrapper.GetOptionManager();
            if (optMgr == null) {
                OutLog.Warn(MethodBase.GetCurrentMethod(), "No OptionManager");
                return folderList;
            }

            List<NotifyFolder> targetFolderList = new List<NotifyFolder>();
            // Only surrounding whitespace is removed. The trimmed value is used both as the
            // NotifyFolder path and for listing subdirectories.
            folderPath = folderPath.Trim();

            try {
                // Normalised like the entries in both lists, so the containment tests below are
                // case-insensitive.
                string currentFolder = folderPath.ToLower().TrimEnd(Path.DirectorySeparatorChar);

                // 通知 有効フォルダの検索
                string enableFolder = string.Empty;
                // For each list, the longest entry whose text occurs anywhere in the current path
                // is kept as the closest configured match. An empty string means no entry matched.
                string disableFolder = string.Empty;
                foreach (string enbaleFolder in enbaleFolders) {
                    if (currentFolder.IndexOf(enbaleFolder) >= 0) {
                        if (enbaleFolder.Length > enableFolder.Length) {
                            enableFolder = enbaleFolder;
                        }
                    }
                }
                foreach (string disableFol in disableFolders) {
                    if (currentFolder.IndexOf(disableFol) >= 0) {
                        if (disableFol.Length > disableFolder.Length) {
                            disableFolder = disableFol;
                        }
                    }
                }
                // 対象条件: 有効なフォルダが存在し、かつ、無効なフォルダより階層が深い
                if (disableFolder.Length <= enableFolder.Length) {
                    // The current folder is included when the longest disable match is not longer
                    // than the longest enable match. Example: with c:\rec enabled and c:\rec\old
                    // disabled, c:\rec\old\a is skipped because its disable match is longer, while
                    // c:\rec\new is kept.
                    string baseFolderPath = string.Empty;
                    if (!optMgr.Alias2Dir(baseFolder.strPath, out baseFolderPath)) {
                        baseFolderPath = baseFolder.strPath;
                    }
                    baseFolderPath = baseFolderPath.Trim();

                    string subFolderPath = string.Empty;
                    // The display name is the base folder name plus the part of the path beyond
                    // the root's resolved path, with separators turned into '/'. Example: root
                    // Inbox at d:\dict and folder d:\dict\2\a give Inbox/2/a. Remove cuts by
                    // length only, so folderPath is expected to start with the root path.
                    if (folderPath.Length > baseFolderPath.Length) {
                        subFolderPath = folderPath.Remove(0, baseFolderPath.Length);
                        subFolderPath = subFolderPath.Trim(Path.DirectorySeparatorChar);
                        subFolderPath = subFolderPath.Replace(Path.DirectorySeparatorChar, '/');
                    }

                    string folderName = baseFolder.strName;
                    if (subFolderPath.Length > 0) {
                        folderName += "/" + subFolderPath;
                    }
                    targetFolderList.Add(new NotifyFolder(folderName, folderPath));
                }

                // サブフォルダの取得
                string[] subFolders = Directory.GetDirectories(folderPath);
                // Every subdirectory is visited whether or not the current folder was included, so
                // an enabled folder beneath a disabled one is still found.
                foreach (string subFolder in subFolders) {
                    targetFolderList.AddRange(GetTargetFolders(subFolder, baseFolder, enbaleFolders, disableFolders));
                }
            } catch (Exception) {
                // 監視対象フォルダに存在しないフォルダが指定された場合に例外が発生する
                // １フォルダの取得失敗が、他フォルダ取得に影響しないよう、取得済みのリストを返却
            }

            return targetFolderList;
        }
        #endregion
        #endregion

        #region <プロパティ>

        /// <summary>
        /// 通知機能 有効性
        /// </summary>
        internal bool Enable {
            get {
                bool ret = false;

                // Enabled only when the new-dictation flag is exactly 1 and an interval is set. A
                // zero interval disables notification even with the flag on.
                if (cfgWfNotification != null && cfgWfNotification.uiNotificationNotifyNewDictation == 1 && cfgWfNotification.uiNotificationInterval > 0) {
                    ret = true;
                }

                return ret;
            }
        }

        /// <summary>
        /// 新規音声データ 確認間隔 
        /// </summary>
        internal int CheckInterval {
            get {
                int ret = DefaultCheckInterval;

                if (cfgWfNotification != null && cfgWfNotification.uiNotificationInterval > 0) {
                    // The stored interval is taken as minutes and converted to milliseconds: 5
                    // gives 300000. Zero or no record gives the default. The product is computed
                    // in int, so values above 35791 wrap around.
                    ret = (int)cfgWfNotification.uiNotificationInterval * 60 * 1000;
                }

                return ret;
            }
        }

        /// <summary>
        /// 録音ファイル/受信ファイル到着の都度、通知する
        /// 1:通知する, Else:通知しない
        /// </summary>
        internal bool EveryTimeRecordingFinished {
            get {
                // Like the other flag properties below, only the exact value 1 counts as on. Any
                // other value, or no record, gives false.
                bool ret = false;

                if (cfgWfNotification != null && cfgWfNotification.uiNotificationRemaindDictation == 1) {
                    ret = true;
                }
                return ret;
            }
        }

        /// <summary>
        /// 優先度「High」の通知を行う
        /// 1:通知する, Else:通知しない
        /// </summary>
        internal bool HighPriority {
            get {
                bool ret = false;

                if (cfgWfNotification != null && cfgWfNotification.uiNotificationHighPriorityDictation == 1) {
                    ret = true;
                }
                return ret;
            }
        }

        /// <summary>
        /// ダイアログにて通知する
        /// 1:通知する, Else:通知しない
        /// </summary>
        internal bool ShowDialog {
            get {
                bool ret = false;

                if (cfgWfNotification != null && cfgWfNotification.uiNotificationDialogNotification == 1) {
                    ret = true;
                }
                return ret;
            }
        }

        /// <summary>
        /// サウンドを再生して通知する
        /// 1:通知する, Else:通知しない
        /// </summary>
        internal bool PlaySound {
            get {
                bool ret = false;

                if (cfgWfNotification != null && cfgWfNotification.uiNotificationSoundNotification == 1) {
                    ret = true;
                }
                return ret;
            }
        }

        /// <summary>
        /// サウンドファイル
        /// </summary>
        internal string SoundFile {
            // Set by GetLatestSetting. It is null until a record has been loaded, and may hold an
            // unresolved configured path.
            get { return soundFile; }
        }

        /// <summary>
        /// アプリケーション未起動時にアプリケーションを起動する
        /// 1:起動する, Else:起動しない
        /// </summary>
        internal bool ProcessUnstartApplication {
            get {
                bool ret = false;

                if (cfgWfNotification != null && cfgWfNotification.uiNotificationClosing == 1) {
                    ret = true;
                }
                return ret;
            }
        }

        /// <summary>
        /// 一定時間経過後自動的に閉じる
        /// 1:自動的に閉じる, Else:自動的に閉じない
        /// </summary>
        internal bool AutoClosing {
            get {
                bool ret = false;

                if (cfgWfNotification != null && cfgWfNotification.uiNotificationAutoClosing == 1) {
                    ret = true;
                }
                return ret;
            }
        }

        /// <summary>
        /// 一定時間経過後自動的に閉じる時間
        /// </summary>
        internal int AutoClosingTime {
            get {
                int ret = DefaultAutoClosingTime;

                if (cfgWfNotification != null && cfgWfNotification.uiNotificationClosingTime > 0) {
                    // Stored seconds become milliseconds: 15 gives 15000. Zero or no record falls
                    // back to the default. Values above 2147483 wrap around in the int product.
                    ret = (int)cfgWfNotification.uiNotificationClosingTime * 1000;
                }

                return ret;
            }
        }

        /// <summary>
        /// 通知情報（通知情報/出力順）
        /// </summary>
        internal List<ColumnItem> DisplayItem {
            // Returns the stored list itself, not a copy. A reload assigns a new list, so
            // references obtained earlier keep the old contents.
            get { return displayItemList; }
        }

        /// <summary>
        /// 通知対象フォルダ(物理フォルダ)
        /// </summary>
        internal List<NotifyFolder> CheckFolder {
            // As with DisplayItem, this is the field's list instance. A successful reload replaces
            // it rather than changing it in place.
            get { return folderList; }
        }
        #endregion

        #region <内部クラス>
        /// <summary>
        /// 項目の表示情報を格納する
        /// </summary>
        private struct ItemOrder {
            /// <summary>
            /// Pairs a column with its configured order number, used only for sorting inside
            /// ExtractDisplayItem.
            /// </summary>
            uint order;
            ColumnItem item;
            /// <summary>
            /// 出力順
            /// </summary>
            internal uint Order { get { return order; } }

            /// <summary>
            /// 項目
            /// </summary>
            internal ColumnItem Item { get { return item; } }

            internal ItemOrder(uint order, ColumnItem item) {
                this.order = order;
                this.item = item;
            }
        }
        #endregion

        #region <private メソッド>
        /// <summary>
        /// 物理フォルダであるか
        /// </summary>
        /// <param name="type">キャビネットフォルダタイプ</param>
        /// <returns>物理フォルダであるか</returns>
        private bool IsPhysicalFolder(uint type) {
            // Returns false for the listed cabinet folder types and true for every other value, so
            // unknown types are treated as physical.
            bool isPhysicalFolder = true;
            switch (type) {
                case 1:     // 共通フォルダ
                case 2:     // アクセスフォルダ
                case 11:    // アクセスフォルダ（OM品番フォルダ）
                case 18:    // SPEECH-LNK アクセスフォルダ
                case 201:   // 所有フォルダ
                case 202:   // マイフォルダ
                case 211:   // レポートフォルダ（イベント）
                case 212:   // 秘書用フォルダ
                case 213:   // 所有フォルダ（OM品番フォルダ）
                case 218:   // SPEECH-LNK 所有フォルダ
                case 219:   // SPEECH-LNK 受信フォルダ
                case 221:   // SPEECH-LNK プリンタS2T-文書印刷フォルダ
                case 222:   // SPEECH-LNK プリンタS2T-音声フォルダ
                case 223:   // SPEECH-LNK S2TSlot-音声フォルダ
                    isPhysicalFolder = false;
                    break;
                default:
                    break;
            }
            return isPhysicalFolder;
        }
        #endregion
    }
}

/*
 * Keeps an in-memory list of dictation GUIDs that have already been notified and persists it to a
 * binary file in a directory obtained from the option manager. The constructor fixes the file path
 * and creates the directory. Load replaces the list from the file and Save overwrites the file
 * from the list, while IsNotified, Add and Clear work only in memory until Save is called. The
 * file holds a 32-bit count followed by 16 bytes per GUID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;

namespace Notification {
    /// <summary>
    /// 保存済データ管理クラス
    /// </summary>
    internal class NotifiedData {

        #region <定数>

        /// <summary>アプリケーション名</summary>
        private const string dssAppFolder = @"Minoza\DSSPlayerProR5";

        /// <summary>通知済みデータの保存ファイル名</summary>
        private const string dataFileName = "Notification.dat";
        #endregion

        #region <メンバ変数>
        /// <summary>通知済みデータ保存ファイル パス</summary>
        private string dataFilePath;

        /// <summary>通知済みデータ格納領域</summary>
        private List<Guid> notifiedDataList = new List<Guid>();
        #endregion

        #region <コンストラクタ>
        /// <summary>
        /// コンストラクタ
        /// </summary>
        internal NotifiedData() {
            // A failure to create the directory is only logged. The path is still set, so a later
            // Load or Save fails and logs the error instead.
            string dirPath = OptionManagement.OptionManager.GetMinozaProfileBasePath("DSSPlayerProR5");
            try {
                if (!Directory.Exists(dirPath)) {
                    Directory.CreateDirectory(dirPath);
                }
            } catch (Exception e) {
                OutLog.Error(MethodBase.GetCurrentMethod(), "通知済みデータ保存パスの作成に失敗", e);
            }
            dataFilePath = Path.Combine(dirPath, dataFileName);
        }
        #endregion

        #region <メソッド>

        #region <公開>

        /// <summary>
        /// 通知済みであるか
        /// </summary>
        /// <param name="dictation">音声ID</param>
        /// <returns>通知済みであるか</returns>
        internal bool IsNotified(Guid dictation) {
            bool ret = false;

            // List.Contains scans linearly, so lookups and adds slow down as the saved list grows.
            if (notifiedDataList.Contains(dictation)){
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// 通知済みリストをクリア
        /// </summary>
        internal void Clear() {
            notifiedDataList.Clear();
        }

        /// <summary>
        /// 音声IDを通知済みリストに追加する
        /// </summary>
        /// <param name="dictation">音声ID</param>
        /// <returns>追加されたか</returns>
        internal bool Add(Guid dictation) {
            bool ret = false;

            // Duplicates are ignored. The result is true only when the GUID was not yet present.
            if (!notifiedDataList.Contains(dictation)) {
                notifiedDataList.Add(dictation);
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// 音声IDを通知済みリストに追加する
        /// </summary>
        /// <param name="dictations">音声ID</param>
        /// <returns>追加されたか</returns>
        internal bool Add(Guid[] dictations) {
            // Returns true if at least one GUID in the array was new. A null array, or one holding
            // only known GUIDs, gives false.
            if (dictations == null) return false;

            bool ret = false;
            foreach (Guid dictation in dictations) {
                if (!notifiedDataList.Contains(dictation)) {
                    notifiedDataList.Add(dictation);
                    ret = true;
                }
            }
            return ret;
        }
        
        /// <summary>
        /// 通知済みデータの復元
        /// </summary>
        /// <returns></returns>
        internal bool Load() {
            if (dataFilePath == null) return false;

            OutLog.Debug(MethodBase.GetCurrentMethod(), string.Empty);

            Guid[] guids = null;
            bool ret = false;

            try {
                // FileMode.Open throws when no file exists yet. The outer catch logs it and Load
                // returns false, leaving the list unchanged.
                FileStream fs = new FileStream(dataFilePath, FileMode.Open);
                BinaryReader reader = new BinaryReader(fs);
                try {
                    int count = reader.ReadInt32();
                    // Rejects a negative count, or one needing more bytes than remain, before
                    // allocating the array. Example: a count of 3 needs 48 bytes after the 4-byte
                    // header.
                    if (count < 0 || (long)count * 16 > fs.Length - fs.Position) {
                        throw new InvalidDataException();
                    }
                    guids = new Guid[count];
                    for (int i = 0; i < count; i++) {
                        guids[i] = new Guid(reader.ReadBytes(16));
                    }
                    if (guids != null && guids.Length > 0) {
                        // On success the whole list is replaced, discarding any GUIDs added in
                        // memory before Load.
                        notifiedDataList = new List<Guid>(guids);
                    } else {
                        notifiedDataList = new List<Guid>();
                    }
                    ret = true;
                } catch (Exception e) {
                    OutLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);
                } finally {
                    fs.Close();
                }
            } catch (Exception e) {
                OutLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);
            }
            return ret;
        }

        /// <summary>
        /// 通知済みデータの保存
        /// </summary>
        /// <returns></returns>
        internal bool Save() {
            Guid[] guids = notifiedDataList.ToArray();
            bool ret = false;

            OutLog.Debug(MethodBase.GetCurrentMethod(), string.Empty);

            try {
                // FileMode.Create replaces any existing file, so the file holds only the current
                // list.
                FileStream fs = new FileStream(dataFilePath, FileMode.Create);
                BinaryWriter writer = new BinaryWriter(fs);
                try {
                    // Writes the count first, then 16 bytes per GUID from ToByteArray. This is the
                    // layout Load reads back with new Guid(byte[]).
                    writer.Write(guids.Length);
                    foreach (Guid guid in guids) {
                        writer.Write(guid.ToByteArray());
                    }
                    writer.Flush();
                    ret = true;
                } catch (Exception e) {
                    OutLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);
                } finally {
                    fs.Close();
                }
            } catch (Exception e) {
                OutLog.Error(MethodBase.GetCurrentMethod(), string.Empty, e);
            }
            return ret;
        }
        #endregion
        #endregion
    }
}

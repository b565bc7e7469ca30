/*
 * Deletes leftover dictation files and their companion files, and records any set it cannot remove
 * in an XML list under the user's application data folder so it can be retried later. CleanTrash
 * tries one entry at once and adds it to the list if that fails. CleanRecordedTrashFiles goes
 * through the whole list and writes back only the entries that are still not cleaned. Both use
 * CleanFunc, which checks the folder within a time limit and then deletes files in a fixed order.
 * Both also take one shared lock, so their load, change and save cycles on the list file never
 * overlap.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Xml.Serialization;
using DSS.FileOperationLib;
using DSS.PlayerLib;
using DSS.DictationLib;
using System.Collections;
using DSS.GUIResourceLib;
using DSS.FileOperationLib.Log;

namespace DSS.FileOperationLib
{
    internal static class FileOperationTrashCleaner
    {
        #region 定数

        private const string CLASSNAME = "FileOperationCleaner";
        /// <summary>
        /// Shared by both internal entry points so that, within this process, one read, modify and
        /// write of the list file finishes before another starts.
        /// </summary>
        private static object objLock = new Object();

        #endregion

        #region メソッド

        // 記録されているゴミファイルを全件削除する
        internal static void CleanRecordedTrashFiles()
        {
            string methodName = "CleanRecordedTrashFiles";

            try
            {
                Logging.Info(CLASSNAME, methodName, "ゴミの全件削除処理-開始");

                lock (objLock)
                {
                    // Lower-cased roots whose folder check already failed or timed out in this
                    // run. Later entries on the same root are skipped instead of each waiting out
                    // the three-second check again, and they stay in the list.
                    ArrayList inaccessibleRoots = new ArrayList();
                    ArrayList trashList = LoadTrashData();
                    // Entries are removed from this copy only on success, so failed, skipped and
                    // unreachable entries are written back. Remove matches the same object
                    // reference taken from trashList.
                    ArrayList remainList = (ArrayList)trashList.Clone();
                    int total = trashList.Count;
                    int no = 1;

                    foreach (TrashDictationInfo trash in trashList)
                    {
                        Logging.Info(CLASSNAME, methodName, string.Format("削除処理 No.{0}/Total:{1}", no++, total));

                        // Lower-casing makes roots such as C:\ and c:\ compare equal.
                        string root = Path.GetPathRoot(trash.FolderPath).ToLower();
                        if (inaccessibleRoots.Contains(root))
                        {
                            // 同じドライブでアクセスに失敗している
                            Logging.Info(CLASSNAME, methodName, string.Format("アクセス出来ない可能性があるためスキップ : No.{0}", no));
                            continue;
                        }

                        CleanFunc func = new CleanFunc();
                        CleanResult result = func.Clean(trash);
                        if (result == CleanResult.Success)
                        {
                            Logging.Info(CLASSNAME, methodName, string.Format("削除成功 : No.{0}", no));
                            remainList.Remove(trash);
                        }
                        else if (result == CleanResult.AccessFailed)
                        {
                            Logging.Info(CLASSNAME, methodName, string.Format("アクセス出来なかった : No.{0}", no));
                            if (!inaccessibleRoots.Contains(root))
                            {
                                inaccessibleRoots.Add(root);
                            }
                        }
                        else if (result == CleanResult.Fail)
                        {
                            Logging.Info(CLASSNAME, methodName, string.Format("削除失敗 : No.{0}", no));
                        }
                    }

                    // Replaces the list file with what is left. An exception earlier in the loop
                    // jumps to the catch and skips this save, so the file stays as it was.
                    SaveTrashData(remainList);
                }

                Logging.Info(CLASSNAME, methodName, "ゴミの全件削除処理-終了");
            }
            catch (Exception ex)
            {
                Logging.Error(CLASSNAME, methodName, "ゴミの全件削除処理", ex);
            }
        }

        // 指定されたゴミファイルを削除する。削除できなければ記録する
        internal static bool CleanTrash(TrashDictationInfo trash)
        {
            string methodName = "CleanTrash";

            try
            {
                lock (objLock)
                {
                    // An entry without a folder is neither deleted nor recorded.
                    if (string.IsNullOrEmpty(trash.FolderPath))
                    {
                        Logging.Error(CLASSNAME, methodName, "フォルダパスが設定されていないので処理しない");
                        return false;
                    }

                    Logging.Info(CLASSNAME, methodName, "----- 処理開始 -----");

                    CleanFunc func = new CleanFunc();
                    CleanResult result = func.Clean(trash);
                    bool isCleaned = false;

                    switch (result)
                    {
                        case CleanResult.Success:
                            isCleaned = true;
                            Logging.Info(CLASSNAME, methodName, "削除成功");
                            break;
                        case CleanResult.Fail:
                            Logging.Info(CLASSNAME, methodName, "削除失敗");
                            break;
                        case CleanResult.AccessFailed:
                            Logging.Info(CLASSNAME, methodName, "アクセスできない");
                            break;
                    }

                    if (!isCleaned)
                    {
                        // 後で削除するために記録しておく
                        ArrayList trashList = LoadTrashData();
                        // Appended without checking for an equal entry, so failing the same set
                        // twice records it twice; the later copy then finds its files already
                        // gone.
                        trashList.Add(trash);
                        SaveTrashData(trashList);
                    }

                    Logging.Info(CLASSNAME, methodName, "----- 処理終了 -----");
                    return isCleaned;
                }
            }
            catch (Exception ex)
            {
                Logging.Error(CLASSNAME, methodName, "ゴミの全件削除処理", ex);
                return false;
            }
        }

        // ゴミ情報をファイルから読み込む
        private static ArrayList LoadTrashData()
        {
            string methodName = "LoadTrashData";
            Logging.Info(CLASSNAME, methodName, "----- 処理開始 -----");

            // Stays empty when the file is missing or cannot be read or parsed, because the error
            // is logged and not rethrown. Callers then save over the file starting from this empty
            // list.
            ArrayList trashList = new ArrayList();
            try
            {
                string filePath = GetTrashDataFilePath();
                if (File.Exists(filePath))
                {
                    // ArrayList is untyped, so XmlSerializer must be told the element type to
                    // handle TrashDictationInfo items. SaveTrashData passes the same type list,
                    // and the two must stay matched.
                    Type[] extraTypes = new Type[] { typeof(TrashDictationInfo) };
                    XmlSerializer serializer = new XmlSerializer(typeof(ArrayList), extraTypes);
                    using (FileStream stream = new FileStream(filePath, FileMode.Open))
                    {
                        trashList = (ArrayList)serializer.Deserialize(stream);
                    }
                }
                else
                {
                    Logging.Info(CLASSNAME, methodName, "ゴミ情報ファイルが無い : " + filePath);
                }
            }
            catch (Exception ex)
            {
                Logging.Error(CLASSNAME, methodName, string.Empty, ex);
            }

            Logging.Info(CLASSNAME, methodName, "----- 処理終了 -----");
            return trashList;
        }

        // ゴミ情報をファイルに保存する
        private static void SaveTrashData(ArrayList alTrashDictationInfo)
        {
            string methodName = "SaveTrashData";
            Logging.Info(CLASSNAME, methodName, "----- 処理開始 -----");

            try
            {
                Type[] extraTypes = new Type[] { typeof(TrashDictationInfo) };
                XmlSerializer serializer = new XmlSerializer(typeof(ArrayList), extraTypes);
                // FileMode.Create replaces any existing file. A write failure, such as a missing
                // parent folder, is only logged, so the caller cannot tell that the list was not
                // saved.
                using (FileStream stream = new FileStream(GetTrashDataFilePath(), FileMode.Create))
                {
                    serializer.Serialize(stream, alTrashDictationInfo);
                }
            }
            catch (Exception ex)
            {
                Logging.Error(CLASSNAME, methodName, string.Empty, ex);
            }

            Logging.Info(CLASSNAME, methodName, "----- 処理終了 -----");
        }

        // ゴミ情報データファイルのパスを取得する
        private static string GetTrashDataFilePath()
        {
            // Uses the per-user roaming application data folder; every read and write uses this
            // same path.
            string filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Minoza\\DSSPlayerProR5\\Clean.dat");
            Logging.Info(CLASSNAME, "GetTrashDataFilePath", "ゴミ情報データファイル : " + filePath);
            return filePath;
        }

        #endregion
    }

    /// <summary>
    /// Checks the folder and deletes the files for one trash entry, keeping no state between calls.
    /// Callers create a new instance for each entry.
    /// </summary>
    internal class CleanFunc
    {
        #region 定数、enum定義

        string CLASSNAME = "CleanCore";

        /// <summary>
        /// Lets AccessCheckCore run through BeginInvoke, so the caller can stop waiting after a
        /// time limit.
        /// </summary>
        private delegate AccessResult AccessCheckCoreDelegate(string folderPath);

        // 処理結果
        private enum AccessResult : int
        {
            Success = 0,        // 成功
            Fail = 1,           // 失敗
            NotFound = 2,       // ファイルが存在しない  
        }

        #endregion

        #region コンストラクタ
        internal CleanFunc()
        {
        }
        #endregion

        #region メソッド

        // ゴミファイルを削除する
        internal CleanResult Clean(TrashDictationInfo trash)
        {
            // NotFound counts as success because a missing folder holds none of the files, so the
            // entry can be dropped from the list. Only a folder that can be read goes on to
            // deletion.
            AccessResult access = AccessCheck(trash);

            switch (access)
            {
                case AccessResult.Fail:
                    return CleanResult.AccessFailed;
                case AccessResult.NotFound:
                    // フォルダが無ければ削除済みとみなす
                    return CleanResult.Success;
                case AccessResult.Success:
                default:
                    return CleanCore(trash);
            }
        }

        // フォルダへのアクセスを時間制限付きで確認する
        private AccessResult AccessCheck(TrashDictationInfo trash)
        {
            string methodName = "AccessCheck";

            AccessCheckCoreDelegate accessCheck = new AccessCheckCoreDelegate(AccessCheckCore);
            // The check runs on another thread because listing an unreachable drive or share can
            // block for a long time. On timeout the call is left running and EndInvoke is not
            // called.
            IAsyncResult asyncResult = accessCheck.BeginInvoke(trash.FolderPath, null, null);
            // Waits at most 3000 ms. The result is judged from IsCompleted afterwards, not from
            // the return value of WaitOne.
            asyncResult.AsyncWaitHandle.WaitOne(3000, false);

            AccessResult result = AccessResult.Fail;
            if (asyncResult.IsCompleted)
            {
                result = accessCheck.EndInvoke(asyncResult);
                Logging.Info(CLASSNAME, methodName, "時間内にアクセスチェック終了 : " + result.ToString());
            }
            else
            {
                result = AccessResult.Fail;
                Logging.Info(CLASSNAME, methodName, "タイムアウト : " + result.ToString());
            }

            return result;
        }

        // フォルダへのアクセスを確認する
        private AccessResult AccessCheckCore(string folderPath)
        {
            string methodName = "AccessCheckCore";

            try
            {
                // Lists the folder with a search pattern only to prove that it can be read; the
                // returned names are not used.
                Directory.GetFiles(folderPath, "DummyODMS");
            }
            catch (ThreadAbortException)
            {
                Logging.Warn(CLASSNAME, methodName, "スレッドの中止要求により中断(フォルダへのアクセスチェック)");
                return AccessResult.Fail;
            }
            catch (DirectoryNotFoundException ex)
            {
                Logging.Warn(CLASSNAME, methodName, "フォルダが存在しない", ex);
                return AccessResult.NotFound;
            }
            catch (IOException ex)
            {
                Logging.Warn(CLASSNAME, methodName, "ゴミファイルのあるフォルダへのアクセスに失敗", ex);
                return AccessResult.Fail;
            }
            catch (Exception ex)
            {
                Logging.Warn(CLASSNAME, methodName, "ゴミファイルのあるフォルダへのアクセスに失敗", ex);
                return AccessResult.Fail;
            }

            return AccessResult.Success;
        }

        // ゴミファイル一式を削除する
        private CleanResult CleanCore(TrashDictationInfo trash)
        {
            string methodName = "CleanCore";
            // Deletes in a fixed order: instruction comment, VR work document, then dictation,
            // each followed by its management resv file. The first non-success is returned at once
            // and later files are left in place; a later retry passes over files already gone. If
            // all three names are empty, nothing is deleted and Success is returned.
            CleanResult result = CleanResult.Fail;

            // インストラクションコメント
            if (!string.IsNullOrEmpty(trash.InstructionCommentName))
            {
                string commentPath = Path.Combine(trash.FolderPath, trash.InstructionCommentName);
                result = CleanFile(commentPath);
                if (result != CleanResult.Success)
                {
                    return result;
                }

                string commentResvPath = FileOperationUtilities.GetManagementResvFileName(commentPath);
                result = CleanFile(commentResvPath);
                if (result != CleanResult.Success)
                {
                    return result;
                }
            }

            // VRワークドキュメント
            if (!string.IsNullOrEmpty(trash.VRWorkDocName))
            {
                string vrWorkDocPath = Path.Combine(trash.FolderPath, trash.VRWorkDocName);
                result = CleanFile(vrWorkDocPath);
                if (result != CleanResult.Success)
                {
                    return result;
                }

                string vrWorkDocResvPath = FileOperationUtilities.GetManagementResvFileName(vrWorkDocPath);
                result = CleanFile(vrWorkDocResvPath);
                if (result != CleanResult.Success)
                {
                    return result;
                }
            }

            // ディクテーション
            if (!string.IsNullOrEmpty(trash.DictationFileName))
            {
                string dictationPath = Path.Combine(trash.FolderPath, trash.DictationFileName);
                result = CleanFile(dictationPath);
                if (result != CleanResult.Success)
                {
                    return result;
                }

                string dictationResvPath = FileOperationUtilities.GetManagementResvFileName(dictationPath);
                result = CleanFile(dictationResvPath);
                if (result != CleanResult.Success)
                {
                    return result;
                }

                // The XML sidecar name appends to the full file name, e.g. rec01.dss gives
                // rec01.dss.xml.
                string dictationXmlPath = dictationPath + ".xml";
                result = CleanFile(dictationXmlPath);
                if (result != CleanResult.Success)
                {
                    return result;
                }
            }

            Logging.Info(CLASSNAME, methodName, "ゴミファイルを削除しました");
            return CleanResult.Success;
        }

        // ファイルを削除する。読取専用属性は外してから削除する
        private CleanResult CleanFile(string file)
        {
            string methodName = "CleanFile(string file)";
            FileInfo fileInfo = null;

            try
            {
                Logging.Info(CLASSNAME, methodName, "FileInfo作成 : " + file);
                // Creating FileInfo does not touch the disk. Reading Attributes below is what
                // throws FileNotFoundException for a missing file, and that case is treated as
                // already deleted.
                fileInfo = new FileInfo(file);

                Logging.Info(CLASSNAME, methodName, "ファイルの削除実施");
                FileAttributes attributes = fileInfo.Attributes;
                if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    // Delete fails on a read-only file, so that flag is cleared first. Other
                    // attributes are written back unchanged.
                    attributes &= ~FileAttributes.ReadOnly;
                }
                fileInfo.Attributes = attributes;
                fileInfo.Delete();
            }
            catch (FileNotFoundException)
            {
                Logging.Warn(CLASSNAME, methodName, "ファイルが存在しない");
                return CleanResult.Success;
            }
            catch (Exception ex)
            {
                Logging.Error(CLASSNAME, methodName, string.Empty, ex);
                return CleanResult.Fail;
            }

            Logging.Info(CLASSNAME, methodName, "ファイルを削除しました");
            return CleanResult.Success;
        }

        #endregion
    }
}

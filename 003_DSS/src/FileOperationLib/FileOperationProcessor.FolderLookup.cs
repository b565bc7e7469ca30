/*
 * Looks up and classifies the folders this processor manages, and fills folder references from
 * stored option records. The live set is myPCFolderRoot, keyed by TargetPath and guarded by
 * PCFolderRootSync. SetManagedFolder and RemoveManagedFolder change it, and GetFolders copies its
 * values into a new array, so most lookups walk a copy rather than the dictionary itself. Lookups
 * by ID, type, path, UNC path or file path end in these walks, and GetDropEffects combines them to
 * choose Copy, Move or None for a drag. Each Get...FromOptioin converter sets one
 * automatic-feature object on a FolderReference, or sets it to null when the module and folder
 * type do not support it.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DSS.FolderLib;
using DSS.FileOperationLib.Log;
using DSS.DictationLib;
using OptionManagement;
using DSS.FileOperationLib.FolderAttributes;
using Path = System.IO.Path;
using DSS.PlayerLib;
using DSS.WorkflowLib;
using DSS.CFAWrapperLib;
using DSS.UtilityLib;

#endregion

namespace DSS.FileOperationLib
{
    #region FileOperationProcessor
    /// <summary>
    /// ＦＯプロセッサ
    ///        ＦＯの各動作の呼び元
    /// </summary>
    internal partial class FileOperationProcessor
    {
        #region FileOperationProcessor　Method [byメソッド]

        #region Ownership有効の場合、AutoCollectionのルールから対象フォルダのパスを取得

        /// <summary>
        /// Ownership有効の場合、AutoCollectionのルールから対象フォルダのパスを取得
        /// </summary>
        /// <param name="workItem">対象ワークアイテム</param>
        /// <param name="targetSourceFolder">転送後フォルダパス</param>
        /// <param name="dirPath">転送先パス　情報が無い場合は「string.Empty」を返す。</param>
        /// <returns>成功時ResultCode.SUCCESS</returns>
        private ResultCode GetFinishedFolder(WorkItemProperties workItem, string targetSourceFolder, out string dirPath)
        {
            // dirPath is cleared first so that every early return hands back an empty string,
            // which the end of this method also treats as having no destination.
            dirPath = string.Empty;
            const string fncName = "GetFinishedFolder";

            #region パラメータチェック
            if (workItem == null)
            {
                Logging.Error(CLASSNAME, fncName, ResultCode.DSS_PARAMNULL.ToString());
                return ResultCode.DSS_PARAMNULL;
            }

            //ステータスが終了時のみ対象
            if (workItem.DictationStatus != DictationStatus.Finished)
            {
                // Only work items whose status is Finished are routed; any other status returns
                // DSS_NOT_TARGET before any folder or option data is read.
                Logging.Error(CLASSNAME, fncName, string.Format("対象のDictatioinステータスがFinishedではない。Status:{0}", workItem.DictationStatus));
                return ResultCode.DSS_NOT_TARGET;
            }
            #endregion

            //転送後フォルダのリファレンスを作成
            FolderReference transferSourceFolderRef = null;
            // The reference is built from targetSourceFolder, the folder the item was moved into,
            // and its Ownership attribute decides the module branch below. A null reference is
            // reported as DSS_OPTION_GET_FAILED.
            CreateFolderReference(out transferSourceFolderRef, targetSourceFolder);
            if (transferSourceFolderRef == null)
            {
                Logging.Error(CLASSNAME, fncName, string.Format("対象のFolderReferenceが生成できなかった。Path:{0}", workItem.FolderPath));
                return ResultCode.DSS_OPTION_GET_FAILED;
            }

            //Ownership有効フォルダか確認
            bool ownershipEnable = false;

            // A missing Ownership attribute is treated like a disabled one: ownershipEnable stays
            // false.
            if (transferSourceFolderRef.Ownership == null)
            {
                Logging.Info(CLASSNAME, fncName, string.Format("Ownership属性なし。Path:{0}", transferSourceFolderRef.TargetPath));
            }
            else
            {
                if (transferSourceFolderRef.Ownership.Enabled)
                {
                    Logging.Info(CLASSNAME, fncName, string.Format("Ownershipが有効。Path:{0}", transferSourceFolderRef.TargetPath));
                    ownershipEnable = true;
                }
            }

            //TM
            if (myModuleType == ModuleType.TranscriptionModule)
            {
                //ワークアイテムのフォルダがOwnershipが有効の場合は、AutoCollectionは移動しない。
                //有効 何もしない
                if (ownershipEnable)
                {
                    // The two module branches are mirror images. The transcription module
                    // continues only when ownership is off, and every other module continues only
                    // when it is on. For example, a recording module whose source folder has
                    // Ownership.Enabled false stops in the else branch with DSS_NOT_EXECUTED.
                    return ResultCode.DSS_NOT_EXECUTED;
                }
            }
            //RP
            else
            {
                //ワークアイテムのフォルダがOwnershipが有効の場合は、AutoCollectionの処理を行う。
                if (!ownershipEnable)
                {
                    return ResultCode.DSS_NOT_EXECUTED;
                }
            }

            // Picks whose workflow settings are read. Only RecordingModule maps to the RP index;
            // any other module type uses the TM index. The branch above tests for
            // TranscriptionModule, while this one tests for RecordingModule.
            uint cfgWfIndex;

            if (myModuleType == ModuleType.RecordingModule)
            {
                cfgWfIndex = (uint)CFGWFINDEX.RP;
            }
            else
            {
                cfgWfIndex = (uint)CFGWFINDEX.TM;
            }

            //Auto振り分けの設定を取得
            CfgWfAutoCollection cfgWfAutoCollection = null;
            ((IOptionManager)MyOptionmanager).GetCfgWfAutoCollection(out cfgWfAutoCollection, cfgWfIndex);
            // A null out value is the only failure signal checked from GetCfgWfAutoCollection.
            if (cfgWfAutoCollection == null)
            {
                Logging.Error(CLASSNAME, fncName, "GetCfgWfAutoCollection");
                return ResultCode.DSS_OPTION_GET_FAILED;
            }

            //Auto振分けなしは未実行で返す。
            if (cfgWfAutoCollection.uiAutomaticCollectionActivateAutomaticCollectionFunction == 0)
            {
                // A zero activation flag means auto collection is off, so the item is left where
                // it is and the result is DSS_NOT_EXECUTED.
                Logging.Info(CLASSNAME, fncName, "AutoCollectionはOff。");
                return ResultCode.DSS_NOT_EXECUTED;
            }

            // uiAutomaticCollectionFunctionValue picks the destination. With 1 the method takes
            // the managed Finished folder, and with 2 it takes the folder named by the first
            // matching author rule. Any other value leaves dirPath empty, so the method ends with
            // DSS_OPTION_GET_FAILED.
            if (cfgWfAutoCollection.uiAutomaticCollectionFunctionValue == 1)
            {
                //Finishedフォルダへ向かうなら転送先パスを返す
                lock (PCFolderRootSync)
                {
                    // The lookup runs under PCFolderRootSync, and GetFolders takes the same lock
                    // again; Monitor locks are re-entrant on one thread, so this does not block.
                    // If no Finished folder is managed, dirPath stays empty.
                    Folder finishedFolder = null;
                    finishedFolder = GetFolderFromType(FolderType.Finished);
                    if (finishedFolder != null)
                    {
                        dirPath = finishedFolder.TargetPath;
                    }
                    else
                    {
                        dirPath = string.Empty;
                    }
                }
                Logging.Info(CLASSNAME, fncName, string.Format("AutoCollectionはFinishedへ移動する設定。Path:{0}", dirPath));
            }
            else if (cfgWfAutoCollection.uiAutomaticCollectionFunctionValue == 2)
            {
                //指定フォルダへ向かうなら転送先パスを返す
                if (cfgWfAutoCollection.cntAutomaticCollectionRuleList == null || cfgWfAutoCollection.cntAutomaticCollectionRuleList.Count <= 0)
                {
                    // A null or empty rule list is reported as DSS_NOT_EXECUTED rather than as an
                    // option failure.
                    Logging.Error(CLASSNAME, fncName, "AutoCollectionのルールが取得できない。");
                    return ResultCode.DSS_NOT_EXECUTED;

                }
                // Rules are tried in list order, and the first whose strAuthor equals the item's
                // AuthorID ignoring case wins. A rule or work item with a null author never
                // matches. For example, with rules AUTH1 to X and then auth1 to Y, AuthorID
                // "Auth1" picks X. When no rule matches, dirPath stays empty.
                foreach (CfgWfRule wfRule in cfgWfAutoCollection.cntAutomaticCollectionRuleList)
                {
                    //もし、Authorでヒットするルールがあればそこで抜ける。
                    if (wfRule.strAuthor != null && workItem.AuthorID != null)
                    {
                        if (string.Compare(wfRule.strAuthor, workItem.AuthorID, true) == 0)
                        {
                            // The rule stores a folder key, and GetSelectFolder resolves it to
                            // configured folder info. A null result ends the whole search with
                            // DSS_OPTION_GET_FAILED, and no later rule is tried.
                            FolderManageInfo folderOpConfig = folderDesignFacade.GetSelectFolder(wfRule.strFolder);
                            if (folderOpConfig == null)
                            {
                                Logging.Error(CLASSNAME, fncName, string.Format("AutoCollectioinのルールで指定されているフォルダ情報が取得できない。Path{0}", wfRule.strFolder));
                                return ResultCode.DSS_OPTION_GET_FAILED;

                            }
                            dirPath = folderOpConfig.FolderPath;
                            break;
                        }
                    }
                }
                Logging.Info(CLASSNAME, fncName, string.Format("AutoCollectionは任意フォルダへ移動する設定。Path:{0}", dirPath));
            }

            //指定したフォルダのパスが無い
            if (string.IsNullOrEmpty(dirPath))
            {
                // Both the Finished branch and the rule branch can reach here with an empty path.
                // That case is reported as DSS_OPTION_GET_FAILED, which callers can tell apart
                // from DSS_NOT_EXECUTED for the cases where no collection applies.
                return ResultCode.DSS_OPTION_GET_FAILED;
            }

            return ResultCode.SUCCESS;
        }

        #endregion

        #region フォルダ種別からフォルダパスを取得
        /// <summary>
        /// フォルダ種別からフォルダパスを取得
        /// </summary>
        /// <param name="targetFolderType">対象フォルダ種別</param>
        /// <returns>対象フォルダパス</returns>
        internal string GetFolderPathFromType(FolderType targetFolderType)
        {
            //仮想フォルダ
            if (this.IsVirtualFolder(targetFolderType))
            {
                // Virtual folder types return null without consulting the managed set.
                return null;
            }
            //カスタムフォルダかサブフォルダの場合
            if (targetFolderType == FolderType.CustomFolder
                || targetFolderType == FolderType.SubFolder)
            {
                // Custom and sub folder types also return null; only the remaining fixed types are
                // resolved here.
                return null;
            }
            Folder[] folders;
            // The first managed folder whose type matches supplies the path, in the order
            // GetFolders returns. Null means no managed folder of that type exists.
            lock (PCFolderRootSync)
            {
                folders = GetFolders();
                foreach (Folder folder in folders)
                {
                    if (folder.MyFolderType == targetFolderType)
                    {
                        return folder.TargetPath;
                    }
                }
            }
            return null;
        }
        #endregion

        #region 管理対象となっているフォルダを全て取得する
        /// <summary>
        /// 管理対象となっているフォルダを全て取得する。
        /// </summary>
        /// <returns>管理フォルダ群</returns>
        internal Folder[] GetFolders()
        {
            // The values are copied into a new list while the lock is held, so callers get an
            // array they can iterate while other threads register or remove folders. A null root
            // yields an empty array, never null.
            List<Folder> workFolders = new List<Folder>();
            lock (PCFolderRootSync)
            {
                if (myPCFolderRoot != null)
                {
                    workFolders.AddRange(myPCFolderRoot.Values);
                }
            }
            return workFolders.ToArray();
        }
        #endregion

        #region IDで管理フォルダを指定する場合
        /// <summary>
        /// IDで管理フォルダを指定する場合。
        /// </summary>
        /// <param name="idString">IDString</param>
        /// <returns>管理フォルダ</returns>
        internal Folder GetFolder(string idString)
        {
            Folder folder = null;
            // Null or empty IDs return null. Otherwise the ID is first tried as a key of
            // myPCFolderRoot, which SetManagedFolder fills by TargetPath. On a miss,
            // GetFolderFromPath is tried next; it ignores case and also matches offline paths.
            if (!string.IsNullOrEmpty(idString))
            {
                lock (PCFolderRootSync)
                {
                    myPCFolderRoot.TryGetValue(idString, out folder);
                }

                if (folder == null)
                {
                    //一時レコード一覧対応
                    folder = GetFolderFromPath(idString);
                }
            }
            return folder;
        }
        #endregion

        #region フォルダ種別で管理フォルダを指定する場合
        /// <summary>
        /// フォルダ種別で管理フォルダを指定する場合。
        /// </summary>
        /// <param name="folderType">ＦＯフォルダ種別</param>
        /// <returns>管理フォルダ</returns>
        internal Folder GetFolderFromType(FolderType folderType)
        {
            //PathDesignation以外の設定フォルダ
            if (folderType == FolderType.CustomFolder
                || folderType == FolderType.SubFolder)
            {
                // Custom and sub folder types are never resolved by type and return null.
                return null;
            }
            // There is no outer lock here: GetFolders locks only while copying, and the loop runs
            // over that copy. Unlike GetFolderPathFromType, virtual folder types are not filtered
            // out before the search.
            Folder[] folders = GetFolders();
            foreach (Folder folder in folders)
            {
                if (folder.MyFolderType == folderType)
                {
                    return folder;
                }
            }
            return null;
        }
        #endregion

        #region パスで管理フォルダを指定する場合。
        /// <summary>
        /// パスで管理フォルダを指定する場合。
        /// </summary>
        /// <param name="targetPath">フォルダパス</param>
        /// <returns>管理フォルダ</returns>
        internal Folder GetFolderFromPath(string targetPath)
        {
            //パス
            Folder folder = null;
            if (!String.IsNullOrEmpty(targetPath))
            {
                // Both sides pass through FolderPathPlastic and ToUpper before comparing, so
                // differences in letter case do not matter. A folder matches on either its
                // TargetPath or its OfflinePath, and the first match in GetFolders order wins. A
                // null or empty argument returns null.
                string targetPathPlastic = FolderDesignFacade.FolderPathPlastic(targetPath).ToUpper();
                Folder[] opFolders = GetFolders();

                string checkPath1, checkPath2;
                foreach (Folder opFolder in opFolders)
                {
                    checkPath1 = FolderDesignFacade.FolderPathPlastic(opFolder.TargetPath).ToUpper();
                    checkPath2 = FolderDesignFacade.FolderPathPlastic(opFolder.OfflinePath).ToUpper();

                    if (targetPathPlastic == checkPath1 || targetPathPlastic == checkPath2)
                    {
                        folder = opFolder;
                        break;
                    }
                }
            }
            return folder;
        }
        #endregion

        #region フォルダのUNCパスからFolderの内容を取得する
        /// <summary>
        /// フォルダのUNCパスからFolderの内容を取得する。
        /// </summary>
        /// <param name="targetPath">対象パス</param>
        /// <returns>指定されたパスに一致するフォルダ情報</returns>
        internal Folder GetFolderFromUNCPath(string targetPath)
        {
            if (string.IsNullOrEmpty(targetPath))
            {
                return null;
            }

            Folder folder = null;
            try
            {
                // The argument and each folder's online and offline paths are all expanded by
                // GetUNCPath. A path on a mapped drive and the share path it maps to therefore
                // compare equal, and the comparison ignores case.
                string uncPath = GetUNCPath(targetPath);
                Folder[] opFolders = GetFolders();

                string checkPath1, checkPath2;
                foreach (Folder opFolder in opFolders)
                {
                    checkPath1 = GetUNCPath(opFolder.TargetPath);
                    checkPath2 = GetUNCPath(opFolder.OfflinePath);
                    if (string.Compare(uncPath, checkPath1, true) == 0 || string.Compare(uncPath, checkPath2, true) == 0)
                    {
                        folder = opFolder;
                        break;
                    }
                }
            }
            catch (Exception)
            {
                // Any exception ends the search. folder is assigned only just before the break, so
                // the method then returns null.
                Logging.Error(CLASSNAME, "GetFolderFromUNCPath", ResultCode.DSS_PARAMNULL.ToString());
            }
            return folder;
        }

        /// <summary>
        /// フォルダのUNCパスを取得する
        /// </summary>
        /// <param name="NetworkPath">対象パス</param>
        /// <returns>対象パスのUNCパス。UNCパスでない場合はそのまま。</returns>
        internal string GetUNCPath(string NetworkPath)
        {
            string uncPath = NetworkPath;
            try
            {
                // PathIsNetworkPath and WNetGetConnection are Windows API calls. For a network
                // path, the first two characters are taken as the local name, for example "Z:",
                // and WNetGetConnection writes that name's remote name into a buffer of 1024
                // characters.
                if (PathIsNetworkPath(uncPath) == true)
                {
                    string prefix = NetworkPath.Substring(0, 2);
                    StringBuilder sb = new StringBuilder(1024);
                    int size = 1024;
                    WNetGetConnection(prefix, sb, ref size);
                    // An empty buffer means no remote name was written, and the path is kept as
                    // given. Otherwise the rest of the path after its first three characters is
                    // appended. For example, "Z:\Work\Inbox" with Z: mapped to "\\host\share"
                    // becomes "\\host\share\Work\Inbox".
                    if (sb.Length != 0)
                    {
                        sb.Append(Path.DirectorySeparatorChar);
                        sb.Append(NetworkPath.Remove(0, 3));
                        uncPath = sb.ToString();
                    }
                }
            }
            catch (Exception)
            {
                // Errors are only logged, and the path goes on in whatever form it had reached.
                Logging.Error(CLASSNAME, "GetFolderFromPath_UNC", ResultCode.DSS_PARAMNULL.ToString());
            }

            //プラスチックして戻すよ。
            uncPath = FolderDesignFacade.FolderPathPlastic(uncPath);

            // Every result, converted or not, has passed through FolderPathPlastic, so both sides
            // of the comparisons in GetFolderFromUNCPath are in the same form.
            return uncPath;
        }
        #endregion

        #region 時間でリファレンス作成も振り分けも行うメソッド
        /// <summary>
        /// フォルダ参照の設定と振り分けルールでの振り分けを行う
        /// </summary>
        /// <param name="folderRef">対象フォルダリファレンス</param>
        /// <param name="filePath">対象ファイルパス</param>
        /// <returns>該当するフォルダ</returns>
        internal Folder GetFolderAutoJudge(FolderReference folderRef, string filePath)
        {
            // Fails only when both inputs are missing; a reference alone or a file path alone is
            // enough to search.
            if (folderRef == null && (filePath == null || filePath.Length == 0))
            {
                Logging.Error(CLASSNAME, "GetFolderAutoJudge", ResultCode.DSS_PARAMNULL.ToString());
                return null;
            }
            Folder folder = null;
            // For a file path, its parent directory is used, so "C:\Work\a.wav" gives "C:\Work". A
            // null path gives an empty string, which skips the directory branch.
            string dir = filePath != null ? Path.GetDirectoryName(filePath) : "";
            // A complete reference wins: its IDString is looked up even when filePath is also
            // given. A reference without TargetPath or IDString falls through to the file's
            // directory.
            if (folderRef != null && folderRef.TargetPath != null && folderRef.IDString != null)
            {
                folder = GetFolder(folderRef.IDString);
            }
            else if (dir.Length > 0)
            {
                folder = GetFolder(dir);
            }
            return folder;
        }
        #endregion

        #region 管理下に置かれたフォルダの登録/取得
        /// <summary>
        /// 管理下に置かれたフォルダの登録
        /// </summary>
        /// <param name="folder">管理下に置かれるフォルダ</param>
        /// <returns>処理結果</returns>
        internal ResultCode SetManagedFolder(Folder folder)
        {
            if (folder == null)
            {
                return ResultCode.DSS_PARAMNULL;
            }
            // The result stays SUCCESS unless the update inside the lock throws.
            ResultCode result = ResultCode.SUCCESS;

            lock (PCFolderRootSync)
            {
                try
                {
                    // When the TargetPath is already managed, Terminate is called on the stored
                    // Folder before the new one takes its key, so the dictionary keeps one Folder
                    // per TargetPath. Any exception is logged and returned as FO_SET_FOLDER_ERROR.
                    if (myPCFolderRoot.ContainsKey(folder.TargetPath))
                    {
                        myPCFolderRoot[folder.TargetPath].Terminate();
                    }
                    myPCFolderRoot[folder.TargetPath] = folder;
                }
                catch (Exception ex)
                {
                    Logging.Error(CLASSNAME, "SetManagedFolder", string.Empty, ex);
                    result = ResultCode.FO_SET_FOLDER_ERROR;
                }
            }

            return result;
        }

        /// <summary>
        /// フォルダを管理対象からはずす
        /// </summary>
        /// <param name="folder">管理対象をはずすフォルダ</param>
        /// <returns>処理結果</returns>
        internal ResultCode RemoveManagedFolder(Folder folder)
        {
            if (folder == null)
            {
                return ResultCode.DSS_PARAMNULL;
            }
            ResultCode result = ResultCode.SUCCESS;

            lock (PCFolderRootSync)
            {
                try
                {
                    // The entry is found by the argument's TargetPath, not by object identity. The
                    // Folder that is terminated and removed is whatever is stored under that path.
                    // An unknown path is not an error and returns SUCCESS.
                    if (myPCFolderRoot.ContainsKey(folder.TargetPath))
                    {
                        myPCFolderRoot[folder.TargetPath].Terminate();
                        myPCFolderRoot.Remove(folder.TargetPath);
                    }
                }
                catch (Exception ex)
                {
                    Logging.Error(CLASSNAME, "RemoveManagedFolder", string.Empty, ex);
                    result = ResultCode.FO_SET_FOLDER_ERROR;
                }
            }

            return result;
        }
        #endregion

        #region セットされているフォルダ名が既に存在するかチェック
        /// <summary>
        /// セットされているフォルダ名が既に存在するかチェック
        /// </summary>
        /// <param name="checkFolderName">チェックするフォルダ名</param>
        /// <returns>true→存在する</returns>
        internal bool ExistsFolderNameInManagementFolder(string checkFolderName)
        {
            // The check runs against the configured folder list from folderDesignFacade, not the
            // live managed set. The name comparison itself is done by NameAndPathCheck.
            FolderManageInfo[] folders = folderDesignFacade.GetAllFolders();
            return DSS.UtilityLib.NameAndPathCheck.ExistsFolderNameInManagementFolder(checkFolderName, folders);
        }
        #endregion

        #region 管理フォルダに含まれているかチェックする
        /// <summary>
        /// 管理フォルダに含まれているかチェックする
        /// </summary>
        /// <param name="targetPath">チェックするパス</param>
        /// <returns>true:含まれている false:含まれていない</returns>
        internal bool IsContainedInManagementFolder(string targetPath)
        {
            if (string.IsNullOrEmpty(targetPath))
            {
                return false;
            }

            FolderManageInfo[] folders = folderDesignFacade.GetAllFolders();
            // TrimEnd(null) strips trailing white space only. The path is then lowercased and
            // compared, as a leading substring, with each lowercased configured folder path.
            targetPath = targetPath.TrimEnd(null).ToLower();

            bool flg = false;
            foreach (FolderManageInfo folder in folders)
            {
                // Folders with no path and SubFolder entries are skipped. The first configured
                // folder whose path begins the target returns true; for example, target
                // "C:\Data\Inbox\Old" with folder "C:\Data\Inbox" gives true. A null or empty
                // target returns false.
                if (!string.IsNullOrEmpty(folder.FolderPath) && folder.InnerType != FolderType.SubFolder)
                {
                    //どちらかを前方文字列として含んでいれば、配下フォルダ
                    //パスが完全に一致してもtrue
                    if (targetPath.IndexOf(folder.FolderPath.ToLower()) == 0)
                    {
                        flg = true;
                        break;
                    }
                }
            }
            return flg;
        }
        #endregion

        #region ＦＯ管理下フォルダのパスかどうか
        /// <summary>
        /// ＦＯ管理下フォルダのパスかどうか
        /// </summary>
        /// <param name="targetPath">対象パス</param>
        /// <returns>true  ＦＯ管理下フォルダのパスである
        /// false それ以外</returns>
        internal bool ExistsInFileOperationFolder(string targetPath)
        {
            if (string.IsNullOrEmpty(targetPath))
            {
                return false;
            }
            // Only the argument is passed through FolderPathPlastic. Each TargetPath is compared
            // as stored, ignoring case, and only an exact match counts; unlike GetFolderFromPath,
            // offline paths are not checked.
            targetPath = FolderDesignFacade.FolderPathPlastic(targetPath);
            bool flg = false;
            Folder[] folders = GetFolders();
            foreach (Folder folder in folders)
            {
                if (string.Compare(targetPath, folder.TargetPath, true) == 0)
                {
                    flg = true;
                    break;
                }
            }
            return flg;
        }
        #endregion

        #region 設定フォルダの包含関係をチェック
        /// <summary>
        /// 設定フォルダの包含関係をチェック
        /// </summary>
        /// <param name="targetPath">対象のフォルダパス</param>
        /// <returns>処理結果 true：包含関係である　false：包含関係なし</returns>
        internal bool IsOverlapPath(string targetPath)
        {
            bool flg = false;
            lock (PCFolderRootSync)
            {
                Folder[] folders = GetFolders();
                // Delegates to NameAndPathCheck.IsOverlapPath with the managed folders and the
                // offline base path read from the options. The second argument is passed as an
                // empty string, and the call is made while PCFolderRootSync is held.
                flg = DSS.UtilityLib.NameAndPathCheck.IsOverlapPath(targetPath, string.Empty, folders, PathFromOption(DictationModuleOfflineBasePath));
            }

            return flg;
        }
        #endregion

        #region ドラッグドロップ可能なエフェクトを取得/t:strDropPath
        /// <summary>
        /// ドラッグドロップ可能なエフェクトを取得
        /// </summary>
        /// <param name="srcPath">ソースパス</param>
        /// <param name="destPath">コピー先</param>
        /// <param name="option">修飾キーの状態(0以外でコピーと移動を入れ替える)</param>
        /// <remarks>
        /// ・自動操作は、Recordingトレイ、Dictationフォルダ、Dictationメール送信済み、Dictation.FTP 送信済み、
        /// TranscriptionModuleの終了フォルダ、Transcriptionデバイス、Transcriptionアプリケーションフォルダ、商キャビン「送信済み文書」への移動のみ可能
        /// ・コピーは、異なるデバイス間およびデバイスとPC間でのドラッグドロップのみ可能
        /// </remarks>
        /// <returns>ドラッグドロップ効果DragDropEffectsを返す</returns>
        internal DragDropEffects GetDropEffects(string srcPath, string destPath, uint option)
        {
            //ソースは「見つからない」場合があるので、判断はDestPathに対して行う。

            bool isSrcFolder = false;

            //srcPathが不正でもVPNモードでの判定を行う為に、不正かどうかの判定はしない。
            if (IsDeviceFolder(srcPath) && RemoteSession.IsVpnMode)
            {
                // In VPN mode a device path is checked through ClientDeviceDirectory instead of
                // the local file system, because the source may only exist on the client.
                isSrcFolder = ClientDeviceDirectory.Exists(srcPath);
            }
            else
            {
                isSrcFolder = Directory.Exists(srcPath);
            }

            string wkSrcPath = null;
            //フォルダかどうか。
            if (isSrcFolder)
            {
                wkSrcPath = srcPath;
            }
            else
            {
                // A source that is not an existing folder, including a missing one, is reduced to
                // its parent directory for the device and managed-folder checks below.
                wkSrcPath = Path.GetDirectoryName(srcPath);
            }

            string wkDestPath = null;
            //出力先が管理フォルダかどうか。
            Folder wkDestFolder = GetFolder(destPath);
            if (wkDestFolder != null)
            {
                // destPath itself is used when it is a managed folder. Otherwise its parent
                // directory is used, so dropping onto a file inside a managed folder resolves to
                // that folder.
                wkDestPath = destPath;
            }
            else
            {
                wkDestPath = Path.GetDirectoryName(destPath);
            }
            Folder wkFolder = GetFolder(wkDestPath);

            if (wkFolder != null)
            {
                // In the transcription module, an offline destination folder refuses every drop.
                if (!wkFolder.OnlineStatus && this.MyModuleType == ModuleType.TranscriptionModule)
                {
                    return DragDropEffects.None;
                }

                // Drops into the listed folder types always return Move. This return comes before
                // the modifier-key swap at the end, so option has no effect on them.
                switch (wkFolder.MyFolderType)
                {
                    //手動操作できるフォルダ
                    case FolderType.RecordingTray:
                    case FolderType.DictationInbox:
                    case FolderType.DictationEmail:
                    case FolderType.DictationFTP:
                    case FolderType.Finished:
                    case FolderType.RecycleBox:
                    case FolderType.DocumentEMail:
                    case FolderType.DocumentFTP:
                    case FolderType.SentItem:
                        return DragDropEffects.Move;
                }
            }

            bool isSrcDevice = IsDeviceFolder(wkSrcPath);
            bool isDestDevice = IsDeviceFolder(wkDestPath);
            //VPNモードでのPC→デバイスは不可
            if (!isSrcDevice && isDestDevice && RemoteSession.IsVpnMode)
            {
                // In VPN mode, a drop from a PC path onto a device is refused before any copy or
                // move rule is applied.
                return DragDropEffects.None;
            }
            // The remaining rules run in this order. When neither side is a device and either
            // directory is not exactly a managed folder path, the result is Copy. Device to PC, PC
            // to device, and device to device on different drives are also Copy. Anything else is
            // Move, such as two managed PC folders or two folders on one device drive. For
            // example, device folders "E:\Folder\A" and "F:\Folder\B" have different drives, so
            // the result is Copy.
            DragDropEffects result = DragDropEffects.Copy;
            //移動元移動先とも管理フォルダ外の場合はコピー
            if ((!isSrcDevice && !isDestDevice && !ExistsInFileOperationFolder(wkSrcPath))
                || (!isSrcDevice && !isDestDevice && !ExistsInFileOperationFolder(wkDestPath)))
            {
                result = DragDropEffects.Copy;
            }
            //デバイス→フォルダ→コピー。
            //デバイス→デバイス異機種間→コピー
            //フォルダ間の場合は移動。

            else if (isSrcDevice && !isDestDevice ||
                    !isSrcDevice && isDestDevice ||
                    isSrcDevice && isDestDevice && Path2.GetDrivePath(wkSrcPath).ToLower() !=
                     Path2.GetDrivePath(wkDestPath).ToLower())
            {
                result = DragDropEffects.Copy;
            }
            else
            {
                result = DragDropEffects.Move;
            }

            // A non-zero option swaps Copy and Move. For example, a Move between two managed PC
            // folders becomes Copy, and a Copy from a device becomes Move.
            if (option != 0)
            {
                if (result == DragDropEffects.Copy)
                {
                    result = DragDropEffects.Move;
                }
                else if (result == DragDropEffects.Move)
                {
                    result = DragDropEffects.Copy;
                }
            }

            return result;
        }
        #endregion

        #region ターゲットパスの配下にフォルダがあるか調べる
        /// <summary>
        /// ターゲットパスの配下にフォルダがあるか調べる「すぐ下は含まない」
        /// </summary>
        /// <param name="targetPath">チェック対象のフォルダ</param>
        /// <param name="underFoldersList">配下のフォルダのリスト</param>
        internal void GetContainedUnderTargetFolder(string targetPath, out List<string> underFoldersList)
        {
            // This overload passes rightUnder as false, so every managed folder equal to
            // targetPath or below it is listed.
            GetContainedUnderTargetFolder(targetPath, false, out underFoldersList);
        }

        /// <summary>
        /// ターゲットパスの配下にフォルダがあるか調べる
        /// </summary>
        /// <param name="targetPath">チェック対象のフォルダ</param>
        /// <param name="rightUnder">すぐ下は含む　（フォルダ配下のフォルダ一覧（ボタン名への名前変更）で使用）</param>
        /// <param name="underFoldersList">配下のフォルダのリスト</param>
        internal void GetContainedUnderTargetFolder(string targetPath, bool rightUnder, out List<string> underFoldersList)
        {
            // underFoldersList stays null when nothing matches, and callers test for null rather
            // than for an empty list.
            underFoldersList = null;
            string fldTP = "";
            // targetPath and each folder path are normalised with FolderPathPlastic using the true
            // flag, so both are compared in the same form. The whole scan runs while
            // PCFolderRootSync is held.
            targetPath = FolderDesignFacade.FolderPathPlastic(targetPath, true);//最後に\は付かない
            lock (PCFolderRootSync)
            {
                Folder[] folders = GetFolders();

                foreach (Folder folder in folders)
                {
                    bool containsFlg = false;
                    string folderTP = FolderDesignFacade.FolderPathPlastic(folder.TargetPath, true);
                    // A folder matches when its normalised path equals targetPath ignoring case,
                    // or when its first targetPath.Length characters do. Folder paths shorter than
                    // targetPath never match.
                    if (folderTP.Length == targetPath.Length)
                    {
                        if (folderTP.ToLower() == targetPath.ToLower())
                        {
                            containsFlg = true;
                        }
                    }
                    else if (folderTP.Length > targetPath.Length)
                    {
                        string cutPath = folderTP.Substring(0, targetPath.Length);
                        if (cutPath.ToLower() == targetPath.ToLower())
                        {
                            containsFlg = true;
                        }
                    }

                    if (containsFlg)
                    {
                        // With rightUnder, a longer path is kept only when the part after
                        // targetPath, with trailing separators trimmed, splits into at most one
                        // segment. A path equal to targetPath is always kept. The list stores each
                        // folder's original TargetPath, not the normalised form.
                        if (rightUnder)
                        {
                            bool hitFlg = false;
                            if (targetPath.Length < folderTP.Length)
                            {
                                fldTP = folderTP.Remove(0, targetPath.Length).TrimEnd(Path.DirectorySeparatorChar);
                                string[] paths = fldTP.Split(Path.DirectorySeparatorChar);
                                hitFlg = (paths == null || !(paths.Length > 1));
                            }
                            else
                            {
                                hitFlg = true;
                            }

                            if (hitFlg)
                            {
                                if (underFoldersList == null)
                                {
                                    underFoldersList = new List<string>();
                                }
                                underFoldersList.Add(folder.TargetPath);
                            }
                        }
                        else
                        {
                            if (underFoldersList == null)
                            {
                                underFoldersList = new List<string>();
                            }
                            underFoldersList.Add(folder.TargetPath);
                        }
                    }
                }
            }
        }

        #endregion

        #region ターゲットパスに含まれる、もしくは配下にあるディクテーションが含まれているかチェックする
        /// <summary>
        /// ターゲットパスに含まれる、もしくは配下にあるディクテーションが含まれているかチェックする
        /// </summary>
        /// <param name="folderPath">チェック対象のフォルダ</param>
        /// <param name="dictationList">含まれているディクテーションのリスト</param>
        /// <returns>処理結果 ResultCode.SUCCESS：正常終了</returns>
        private ResultCode GetDictationInContainedUnderTargetFolder(string folderPath, out List<DictationReference> dictationList)
        {
            // The list is created before any check, so it is non-null on every return, including
            // DSS_PARAMNULL.
            dictationList = new List<DictationReference>();
            if (string.IsNullOrEmpty(folderPath))
            {
                return ResultCode.DSS_PARAMNULL;
            }

            List<string> targetPathsList;
            // Uses the overload without rightUnder, so folders at any depth below folderPath are
            // searched, and folderPath itself is included when it is managed. A null list means no
            // managed folder is there, and the result is an empty list with SUCCESS.
            GetContainedUnderTargetFolder(folderPath, out targetPathsList);
            if (targetPathsList == null)
            {
                return ResultCode.SUCCESS;
            }

            //フォルダパスでforeach
            foreach (string path in targetPathsList)
            {
                Folder folder = GetFolder(path);
                if (folder != null)
                {
                    // Only folders whose TargetType is Dictation contribute. Each folder's
                    // WorkItems are read while its own workItemSync lock is held, giving one
                    // DictationReference per entry.
                    if (folder.TargetType == FoldersTargetFile.Dictation)
                    {
                        lock (folder.workItemSync)
                        {
                            foreach (KeyValuePair<string, WorkItemProperties> item in folder.WorkItems)
                            {
                                DictationReference dictRef = new DictationReference(item.Value);
                                dictationList.Add(dictRef);
                            }
                        }
                    }
                }
            }
            return ResultCode.SUCCESS;
        }
        #endregion

        #region 自動バックアップに関するフォルダのリファレンスを作る為のコンバータ

        /// <summary>
        /// 自動バックアップに関するフォルダのリファレンスを作る為のコンバータ。
        /// </summary>
        /// <param name="srcCfgFolder">参照元のフォルダの内容</param>
        /// <param name="destFolder">参照先のフォルダ内容</param>
        internal void GetAutoBackupInfoFromOptioin(CfgFdFolder srcCfgFolder, FolderReference destFolder)
        {
            // The configured uiType is mapped to its base inner type, and IsSupported decides
            // whether auto backup applies to this module and folder type. When it does not,
            // AutoBackup is set to null rather than left with an older value.
            FolderType wkInnerType = folderDesignFacade.GetBaseInnerType(
                srcCfgFolder.uiType, true);
            if (FolderAttributes.IsSupported.AutoBackup(this.MyModuleType, wkInnerType) != SupportKind.NotSupported)
            {
                //ロック
                destFolder.AutoBackup = new AutoBackup();
                // A zero flag means disabled and any other value enabled. Locked is true when
                // either the group or the user string differs from "", so a null string also
                // counts as set.
                destFolder.AutoBackup.Enabled = (srcCfgFolder.uiBuckup != 0);
                destFolder.AutoBackup.Locked = srcCfgFolder.strBuckupGroup != "" ||
                                               srcCfgFolder.strBuckupUser != "";
            }
            else
            {
                destFolder.AutoBackup = null;
            }
        }
        #endregion

        #region 自動クリーニングのリファレンスを作る為のコンバータ

        /// <summary>
        /// 自動クリーニングのリファレンスを作る為のコンバータ。
        /// </summary>
        /// <param name="srcCfgFolder">参照元のフォルダの内容</param>
        /// <param name="destFolder">参照先のフォルダ内容</param>
        internal void GetAutoCleaningInfoFromOptioin(CfgFdFolder srcCfgFolder, FolderReference destFolder)
        {
            // Same support test as the other converters. An unsupported type leaves AutoCleaning
            // null.
            FolderType wkInnerType = folderDesignFacade.GetBaseInnerType(
                srcCfgFolder.uiType, true);

            if (FolderAttributes.IsSupported.AutoCleaning(this.MyModuleType, wkInnerType) != SupportKind.NotSupported)
            {
                //ロック
                destFolder.AutoCleaning = new AutoCleaning();
                destFolder.AutoCleaning.Enabled = srcCfgFolder.uiCleaning != 0;
                destFolder.AutoCleaning.Locked = srcCfgFolder.strCleaningGroup != "" ||
                                               srcCfgFolder.strCleaningUser != "";
                // uiCleaningOption 1 selects Move, and any other value selects Delete. For the
                // unit, 1 means days, 2 means weeks and any other value months, so a period of 3
                // with unit 2 means three weeks.
                destFolder.AutoCleaning.Option =
                    (srcCfgFolder.uiCleaningOption == 1u) ? AutoCleaning.Options.Move : AutoCleaning.Options.Delete;
                destFolder.AutoCleaning.Condition = new Conditions();
                destFolder.AutoCleaning.Condition.Period = srcCfgFolder.uiCleaningPeriod;
                destFolder.AutoCleaning.Condition.Unit =
                    (srcCfgFolder.uiCleaningUnit == 1u) ? Conditions.Units.Day : ((srcCfgFolder.uiCleaningUnit == 2u) ? Conditions.Units.Week : Conditions.Units.Month);
            }
            else
            {
                destFolder.AutoCleaning = null;
            }
        }
        #endregion

        #region 自動フォーマット変換のリファレンスを作る為のコンバータ

        /// <summary>
        /// 自動フォーマット変換のリファレンスを作る為のコンバータ。
        /// </summary>
        /// <param name="srcCfgFolder">参照元のフォルダの内容</param>
        /// <param name="destFolder">参照先のフォルダ内容</param>
        internal void GetAutoConversionInfoFromOptioin(CfgFdFolder srcCfgFolder, FolderReference destFolder)
        {
            FolderType wkInnerType = folderDesignFacade.GetBaseInnerType(
                srcCfgFolder.uiType, true);
            // Same support test as the other converters. An unsupported type leaves AutoConversion
            // null.
            if (FolderAttributes.IsSupported.AutoConversion(this.MyModuleType, wkInnerType) != SupportKind.NotSupported)
            {
                //ロック
                destFolder.AutoConversion = new AutoConversion();
                destFolder.AutoConversion.Enabled = (srcCfgFolder.uiFormatConversion != 0);
                destFolder.AutoConversion.Locked = srcCfgFolder.strFormatConversionGroup != "" ||
                                                   srcCfgFolder.strFormatConversionUser != "";
                // The stored number is cast through int to AudioFormat and passed to
                // AudioUtilities.ValidateAudioFormat before it is kept.
                destFolder.AutoConversion.Format =
                    AudioUtilities.ValidateAudioFormat((AudioFormat)(int)srcCfgFolder.uiFormatConversionAudioFormat);
                // A non-zero flag marks that the original file is to be deleted after conversion.
                destFolder.AutoConversion.OriginalDeletion = (srcCfgFolder.uiFormatConversionOriginalDeletion != 0);
            }
            else
            {
                destFolder.AutoConversion = null;
            }
        }
        #endregion

        #region 自動ダウンロードのリファレンスを作る為のコンバータ

        /// <summary>
        /// 自動ダウンロードのリファレンスを作る為のコンバータ。
        /// </summary>
        /// <param name="srcCfgFolder">参照元のフォルダの内容</param>
        /// <param name="destFolder">参照先のフォルダ内容</param>
        internal void GetAutoDownloadInfoFromOptioin(CfgFdFolder srcCfgFolder, FolderReference destFolder)
        {
            FolderType wkInnerType = folderDesignFacade.GetBaseInnerType(
                srcCfgFolder.uiType, true);

            // Same support test as the other converters, with the same Enabled and Locked mapping.
            // An unsupported type leaves AutoDownload null.
            if (FolderAttributes.IsSupported.AutoDownload(this.MyModuleType, wkInnerType) != SupportKind.NotSupported)
            {
                //ロック
                destFolder.AutoDownload = new AutoDownload();
                destFolder.AutoDownload.Enabled = (srcCfgFolder.uiAutoDownload != 0);
                destFolder.AutoDownload.Locked = srcCfgFolder.strAutoDownloadGroup != "" ||
                                                 srcCfgFolder.strAutoDownloadUser != "";
            }
            else
            {
                destFolder.AutoDownload = null;
            }
        }
        #endregion

        #region 自動暗号化のリファレンスを作る為のコンバータ

        /// <summary>
        /// 自動暗号化のリファレンスを作る為のコンバータ。
        /// </summary>
        /// <param name="srcCfgFolder">参照元のフォルダの内容</param>
        /// <param name="destFolder">参照先のフォルダ内容</param>
        internal void GetAutoEncryptionInfoFromOptioin(CfgFdFolder srcCfgFolder, FolderReference destFolder)
        {
            FolderType wkInnerType = folderDesignFacade.GetBaseInnerType(
                srcCfgFolder.uiType, true);
            // Same support test and mapping, here for automatic encryption. An unsupported type
            // leaves AutoEncryption null.
            if (FolderAttributes.IsSupported.AutoEncryption(this.MyModuleType, wkInnerType) != SupportKind.NotSupported)
            {
                //ロック
                destFolder.AutoEncryption = new AutoEncryption();
                destFolder.AutoEncryption.Enabled = (srcCfgFolder.uiEncryption != 0);
                destFolder.AutoEncryption.Locked = srcCfgFolder.strEncryptionGroup != "" ||
                                                   srcCfgFolder.strEncryptionUser != "";
            }
            else
            {
                destFolder.AutoEncryption = null;
            }
        }
        #endregion

        #region 自動消去のリファレンスを作る為のコンバータ

        /// <summary>
        /// 自動消去のリファレンスを作る為のコンバータ。
        /// </summary>
        /// <param name="srcCfgFolder">参照元のフォルダの内容</param>
        /// <param name="destFolder">参照先のフォルダ内容</param>
        internal void GetAutoPurgeInfoFromOptioin(CfgFdFolder srcCfgFolder, FolderReference destFolder)
        {
            FolderType wkInnerType = folderDesignFacade.GetBaseInnerType(
                srcCfgFolder.uiType, true);

            // Same support test and mapping, here for automatic purge. An unsupported type leaves
            // AutoPurge null.
            if (FolderAttributes.IsSupported.AutoPurge(this.MyModuleType, wkInnerType) != SupportKind.NotSupported)
            {
                //ロック
                destFolder.AutoPurge = new AutoPurge();
                destFolder.AutoPurge.Enabled = (srcCfgFolder.uiPurge != 0);
                destFolder.AutoPurge.Locked = srcCfgFolder.strPurgeGroup != "" ||
                                              srcCfgFolder.strPurgeUser != "";
                destFolder.AutoPurge.Condition = new Conditions();
                destFolder.AutoPurge.Condition.Period = srcCfgFolder.uiPurgePeriod;
                // The purge unit uses the same mapping as cleaning: 1 means days, 2 weeks, and
                // anything else months. So a period of 30 with unit 0 is read as 30 months.
                destFolder.AutoPurge.Condition.Unit =
                    (srcCfgFolder.uiPurgeUnit == 1u) ? Conditions.Units.Day : ((srcCfgFolder.uiPurgeUnit == 2u) ? Conditions.Units.Week : Conditions.Units.Month);
            }
            else
            {
                destFolder.AutoPurge = null;
            }
        }
        #endregion

        #region 自動メール送信のリファレンスを作る為のコンバータ

        /// <summary>
        /// 自動メール送信のリファレンスを作る為のコンバータ。
        /// </summary>
        /// <param name="srcCfgFolder">参照元のフォルダの内容</param>
        /// <param name="destFolder">参照先のフォルダ内容</param>
        internal void GetAutoSubmitForEMailInfoFromOptioin(CfgFdFolder srcCfgFolder, FolderReference destFolder)
        {
            FolderType wkInnerType = folderDesignFacade.GetBaseInnerType(
                srcCfgFolder.uiType, true);

            // Besides support, the stored mail block clsAutoMail must exist. Without it, the
            // property is set to null as for an unsupported feature.
            if (FolderAttributes.IsSupported.AutoSubmitForEMail(this.MyModuleType, wkInnerType) != SupportKind.NotSupported
                && srcCfgFolder.clsAutoMail != null)
            {
                //ロック
                destFolder.AutoSubmitForEMail = new AutoSubmitForEMail();
                destFolder.AutoSubmitForEMail.Enabled = (srcCfgFolder.clsAutoMail.uiEnable != 0);
                destFolder.AutoSubmitForEMail.Locked = srcCfgFolder.clsAutoMail.strGroup != "" ||
                                                       srcCfgFolder.clsAutoMail.strUser != "";
                destFolder.AutoSubmitForEMail.Prompt = (srcCfgFolder.clsAutoMail.uiMailPrompt != 0);
                EMailAddressList toList;
                // The To, Cc and Bcc arrays are each converted separately by
                // FileOperationUtilities.ConvertEMailAddressFromOption into address lists.
                FileOperationUtilities.ConvertEMailAddressFromOption(srcCfgFolder.clsAutoMail.arrToList, out toList);
                EMailAddressList ccList;
                FileOperationUtilities.ConvertEMailAddressFromOption(srcCfgFolder.clsAutoMail.arrCcList, out ccList);
                EMailAddressList bccList;
                FileOperationUtilities.ConvertEMailAddressFromOption(srcCfgFolder.clsAutoMail.arrBccList, out bccList);

                uint wkProfileID = srcCfgFolder.clsAutoMail.uiMailProfile;
                // The profile name is looked up by ID through the option manager. If no profile
                // comes back, the name stays empty while the ID is still stored.
                CfgMfEmailProfile emailProfile = null;
                ((IOptionManager)MyOptionmanager).GetCfgMfEmailProfile(wkProfileID, out emailProfile);

                string wkProfileName = "";
                if (emailProfile != null)
                {
                    wkProfileName = emailProfile.strProfileName;
                }


                // Subject and body come straight from the stored block, and the remaining two
                // arguments are fixed as "" and Guid.Empty.
                destFolder.AutoSubmitForEMail.EMailData =
                    new EMailData(wkProfileID, wkProfileName, toList, ccList, bccList, "",
                                      srcCfgFolder.clsAutoMail.strMailSubject, srcCfgFolder.clsAutoMail.strMailBody, Guid.Empty);


            }
            else
            {
                destFolder.AutoSubmitForEMail = null;
            }
        }
        #endregion

        #region 自動My Dictionary メール送信のリファレンスを作る為のコンバータ

        /// <summary>
        /// 自動My Dictionary メール送信のリファレンスを作る為のコンバータ。
        /// </summary>
        /// <param name="srcCfgFolder">参照元のフォルダの内容</param>
        /// <param name="destFolder">参照先のフォルダ内容</param>
        internal void GetAutoSubmitForEMailAlternativeInfoFromOptioin(CfgFdFolder srcCfgFolder, FolderReference destFolder)
        {
            FolderType wkInnerType = folderDesignFacade.GetBaseInnerType(
                srcCfgFolder.uiType, true);
            // Same as the email converter, but it reads clsAlternativeAutoMail and fills
            // AutoSubmitForEMailAlternative, which uses the same AutoSubmitForEMail type. A
            // missing block also yields null.
            if (FolderAttributes.IsSupported.AutoSubmitForEMailAlternative(this.MyModuleType, wkInnerType) != SupportKind.NotSupported
                && srcCfgFolder.clsAlternativeAutoMail != null)
            {
                //ロック
                destFolder.AutoSubmitForEMailAlternative = new AutoSubmitForEMail();
                destFolder.AutoSubmitForEMailAlternative.Enabled = (srcCfgFolder.clsAlternativeAutoMail.uiEnable != 0);
                destFolder.AutoSubmitForEMailAlternative.Locked = srcCfgFolder.clsAlternativeAutoMail.strGroup != "" ||
                                                                  srcCfgFolder.clsAlternativeAutoMail.strUser != "";
                destFolder.AutoSubmitForEMailAlternative.Prompt = (srcCfgFolder.clsAlternativeAutoMail.uiMailPrompt != 0);
                EMailAddressList toList;
                FileOperationUtilities.ConvertEMailAddressFromOption(srcCfgFolder.clsAlternativeAutoMail.arrToList, out toList);
                EMailAddressList ccList;
                FileOperationUtilities.ConvertEMailAddressFromOption(srcCfgFolder.clsAlternativeAutoMail.arrCcList, out ccList);
                EMailAddressList bccList;
                FileOperationUtilities.ConvertEMailAddressFromOption(srcCfgFolder.clsAlternativeAutoMail.arrBccList, out bccList);

                uint wkProfileID = srcCfgFolder.clsAlternativeAutoMail.uiMailProfile;
                // As in the main email converter, a missing profile leaves the name empty while
                // keeping the stored ID.
                CfgMfEmailProfile emailProfile = null;
                ((IOptionManager)MyOptionmanager).GetCfgMfEmailProfile(wkProfileID, out emailProfile);

                string wkProfileName = "";
                if (emailProfile != null)
                {
                    wkProfileName = emailProfile.strProfileName;
                }

                destFolder.AutoSubmitForEMailAlternative.EMailData =
                    new EMailData(wkProfileID ,wkProfileName, toList, ccList, bccList, "",
                                      srcCfgFolder.clsAlternativeAutoMail.strMailSubject, srcCfgFolder.clsAlternativeAutoMail.strMailBody, Guid.Empty);
            }
            else
            {
                destFolder.AutoSubmitForEMailAlternative = null;
            }
        }
        #endregion

        #endregion
    }
    #endregion
}

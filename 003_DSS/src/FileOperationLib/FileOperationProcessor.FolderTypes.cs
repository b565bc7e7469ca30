/*
 * Keeps the managed PC folders, their work items and the option settings in step with changes on
 * disk. It also maps folder types between the internal FolderType enum and the option manager's
 * uint codes. The two watcher handlers either re-scan a folder or rebuild a renamed subfolder tree
 * under its new path, then send delete and add notices through SyncNotify. The extension helpers
 * turn semicolon lists into upper-case dotted entries, give them to every matching folder and
 * merge them into the option receive list. Changes to the shared folder list are made while
 * PCFolderRootSync is held.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

using DSS;
using DSS.DictationLib;
using DSS.FolderLib;
using DSS.DictationXMLLib;
using OptionManagement;
using DSS.FileOperationLib.Log;
using Define = DSS.FileOperationLib;

namespace DSS.FileOperationLib
{
    internal partial class FileOperationProcessor
    {
        //-----------------------------
        // フォルダの内容を更新
        //-----------------------------
        /// <summary>
        /// フォルダの内容を更新する
        /// ただし、FileOperationのRefreshFolder開始前に呼ぶようにし、ローカルフォルダのみ呼び出す
        /// </summary>
        /// <remarks>FileOperation.FileSystemWatcherからのみ呼び出す事</remarks>
        /// <param name="folderPath">フォルダパス</param>
        /// <returns>処理の結果</returns>
        internal ResultCode RefreshFolderFromFolderWatcher(string folderPath)
        {
            // A null or empty path returns INVALID_ARGUMENT before the cursor is touched, so this
            // exit needs no cursor reset and sends no notice.
            if (string.IsNullOrEmpty(folderPath))
            {
                return ResultCode.INVALID_ARGUMENT;
            }
            // RefreshFolder_Register fills this list with the folders it registers and the next
            // one with those it removes. Both stay empty when the plain RefreshFolder branch runs,
            // so that branch sends no notices here.
            List<FolderReference> folderList = new List<FolderReference>();
            List<FolderReference> deletedFolderList = new List<FolderReference>();
            // Stays UNEXPECTED_ERROR if any step in the try throws, because the catch below only
            // logs.
            ResultCode result = ResultCode.UNEXPECTED_ERROR;
            //------------
            // カーソルを砂時計にする
            //------------
            Cursor oldCursor = Cursor.Current;
            // The old cursor is restored after the try/catch. Because the catch takes every
            // exception, the restore runs on success and on failure alike.
            Cursor.Current = Cursors.WaitCursor;

            FolderReference sender;
            Folder refreshFolder;

            try
            {
                sender = null;
                // GetFolder returns null for a path that is not among the managed folders, and
                // that null selects the parent branch below.
                refreshFolder = GetFolder(folderPath);

                // Example: a watcher event for C:\Work\New, which is not registered, refreshes
                // C:\Work and lets RefreshFolder_Register add New to folderList. A registered
                // custom folder C:\Work is refreshed on its own.
                if (refreshFolder != null)
                {
                    // 対象フォルダが登録済みの場合

                    if (refreshFolder.MyFolderType == Define.FolderType.SubFolder)
                    {
                        // 親のフォルダ

                        FileOperation.Instance.Processor.CreateFolderReference(out sender, Path.GetDirectoryName(folderPath));
                        // A SubFolder is refreshed through its parent directory, so siblings that
                        // appeared or vanished are registered or removed in the same pass. This
                        // call fills both lists in place, and they are read after the catch.
                        result = FileOperation.Instance.Processor.RefreshFolder_Register(
                                            sender, folderList, deletedFolderList, null);
                    }
                    else
                    {
                        // 対象のフォルダのみ

                        FileOperation.Instance.Processor.CreateFolderReference(out sender, folderPath);
                        // Only this folder's contents are re-read. No folders are registered or
                        // removed here, so both lists stay empty.
                        result = FileOperation.Instance.Processor.RefreshFolder(sender, null);
                    }
                }
                else
                {
                    // 登録されていない場合は親

                    FileOperation.Instance.Processor.CreateFolderReference(out sender, Path.GetDirectoryName(folderPath));
                    // An unregistered path is treated like a new child of its parent directory, so
                    // the parent is refreshed with registration.
                    result = FileOperation.Instance.Processor.RefreshFolder_Register(sender, folderList, deletedFolderList, null);
                }
            }
            catch (Exception e)
            {
                // The error is only logged. The method still restores the cursor and sends notices
                // for whatever the lists hold at this point, which may be a partial result.
                Logging.Error(CLASSNAME, "RefreshFolderFromFolderWatcher", string.Empty, e);
            }

            //------------
            // カーソルを元に戻す
            //------------
            Cursor.Current = oldCursor;

            // リフレッシュ処理を行ったフォルダからの呼び出しなので、FileOperationのRefreshFolder終了後に
            // 通知は行う必要がない。
            SyncNotify notify = new SyncNotify();
            // Deletions are announced before additions, and each only when its list is non-empty.
            // AddFolderNotice takes no list, so the added folders themselves are not passed to it.
            if (deletedFolderList.Count > 0)
            {
                notify.DeleteFolderNotice(deletedFolderList);
            }
            if (folderList.Count > 0)
            {
                notify.AddFolderNotice();
            }

            return result;
        }
        /// <summary>
        /// フォルダ名を変更する
        /// </summary>
        /// <remarks>FileOperation.FileSystemWatcherからのみ呼び出す事</remarks>
        /// <param name="oldFolderPath">オプション上の旧フォルダパス</param>
        /// <param name="newFolderPath">New folder path on the Option manager</param>
        /// <returns></returns>
        internal ResultCode RenameFolderFromFolderWatcher(string oldFolderPath, string newFolderPath)
        {
            // Both the old and the new option-side path must be non-empty.
            if (string.IsNullOrEmpty(oldFolderPath)
                || string.IsNullOrEmpty(newFolderPath))
            {
                return ResultCode.INVALID_ARGUMENT;
            }

            // The renamed folder must already be managed under its old path. Otherwise
            // FOLDER_IS_NOT_EXIST is returned and nothing on disk or in the options changes.
            Folder oldFolder = GetFolder(oldFolderPath);
            if (oldFolder == null)
            {
                return ResultCode.FOLDER_IS_NOT_EXIST;
            }

            // Only subfolders are moved to the new path by the code below. Any other managed type
            // is re-read under its old path and the refresh result is returned, with no option
            // change and no SyncNotify notice.
            if (oldFolder.MyFolderType != Define.FolderType.SubFolder)
            {
                // Subfolder以外のcustom folderはリフレッシュのみ

                FolderReference refreshSender = null;
                FileOperation.Instance.Processor.CreateFolderReference(out refreshSender, oldFolderPath);
                return FileOperation.Instance.Processor.RefreshFolder(refreshSender, null);
            }

            //--------------------------------
            // パスの変更
            //--------------------------------
            List<string> changedFolderPaths = null;      //{新,旧}対象フォルダパス
            // Stays NORMAL unless the option change or the folder rebuild below throws.
            ResultCode result = ResultCode.NORMAL;

            // 変更対象フォルダパスの取得
            GetContainedUnderTargetFolder(oldFolderPath, out changedFolderPaths);
            // The loop below rebases each entry by cutting oldFolderPath off the folder's
            // TargetPath, so every entry must start with that prefix. An empty or null list
            // returns here, before any change on disk or in the options.
            if (changedFolderPaths == null || changedFolderPaths.Count == 0)
            {
                return ResultCode.FOLDER_IS_NOT_EXIST;
            }

            // Offlineフォルダを更新する
            if (!String.IsNullOrEmpty(oldFolder.OfflinePath)
                && Directory.Exists(oldFolder.OfflinePath))
            {
                try
                {
                    // The offline copy stays in its own parent directory and takes only the leaf
                    // name of newFolderPath.
                    DirectoryInfo info = new DirectoryInfo(oldFolder.OfflinePath);

                    string offlinePathNew = Path2.Combine(Path.GetDirectoryName(oldFolder.OfflinePath), Path.GetFileName(newFolderPath));

                    //大文字小文字の違いでのリネーム(フォルダ名重複なしの場合のみ大文字小文字の違いでのリネーム可能)
                    if (string.Compare(newFolderPath, oldFolderPath, true) == 0)
                    {
                        //一度別名を付けてからオリジナルのリネーム
                        info.MoveTo(Path.Combine(Path.GetDirectoryName(offlinePathNew), Path.GetRandomFileName()));
                        // A case-insensitive match of the full paths means only letter case
                        // changed, as in Sub to SUB. The folder was first moved to a random
                        // sibling name above, and DirectoryInfo.MoveTo updates info to that
                        // location. This second call therefore moves the temporary folder to the
                        // final name, which a direct move onto the same directory would not do.
                        info.MoveTo(offlinePathNew);
                    }
                    else
                    {
                        // The ordinary case is a single move to the new leaf name beside the old
                        // one.
                        info.MoveTo(offlinePathNew);
                    }
                }
                catch (Exception e)
                {
                    // A failed offline move is logged and the rename goes on. The PC-side folders
                    // and the option path are still updated.
                    Logging.Error(CLASSNAME, "RenameFolderFromFolderWatcher", "Move Offline Folder", e);
                }
            }

            // PC側のフォルダの参照を取得する。
            FolderReference sender = null;
            // The reference is taken from the old folder before anything changes, so the delete
            // notice at the end names the folder under its old path.
            GetPCFolderReference(out sender, oldFolder, true);

            try
            {
                // フォルダパスを新しいパスに変更する。
                using (OptionUsing menter = new OptionUsing())
                {
                    // The option type is looked up by the old path, so this lookup must run before
                    // ChangeFolderPath stores the new path. OptionUsing is disposed when the block
                    // ends, even if ChangeFolderPath throws.
                    uint targetType = folderDesignFacade.FindFolderType(oldFolderPath);
                    folderDesignFacade.ChangeFolderPath(targetType, newFolderPath, false, true);
                }

                //登録解除
                oldFolder.Terminate();

                // 対象フォルダ以下を再帰
                SubFoldersFolderWatch(oldFolderPath, true);

                // リンク先のパスを更新
                bool err = false; // Error flag
                // Items linked to files under the old path are repointed to the new path. The
                // error flags from this call and the next one do not affect result.
                UpdateLinkedItemTargetPath(oldFolderPath, newFolderPath, true, out err);

                // Update Dictation Record files' original location
                bool err1 = false; // Error flag
                UpdateOriginalLocation(oldFolderPath, newFolderPath, true, out err1);

                // 変更対象フォルダパスを更新
                bool isNetworkFolder = DSS.FolderLib.Folder.IsNetworkFolder(newFolderPath);
                // Each listed managed folder is torn down and rebuilt as a new Folder object
                // rather than having its path edited. Because of the prefix rebasing below, this
                // covers the renamed folder and any folder beneath it.
                foreach (string folderPath in changedFolderPaths)
                {
                    // A path that is no longer managed is logged and skipped, and the rest of the
                    // list is still processed.
                    oldFolder = GetFolder(folderPath);
                    if (oldFolder == null)
                    {
                        Logging.Error(CLASSNAME, "RenameFolderFromFolderWatcher", "Get source folder:" + folderPath);
                        continue;    // これは致命的なエラーではないので次に行く。
                    }

                    //監視を終了
                    oldFolder.Terminate();

                    // 新しくFolderを作りなおす
                    lock (PCFolderRootSync)
                    {
                        // The path is rebased by swapping the old prefix. With old C:\Work\Sub,
                        // new C:\Work\Sub2 and TargetPath C:\Work\Sub\Inner, the remainder \Inner
                        // gives C:\Work\Sub2\Inner.
                        string newFolderPath2 = newFolderPath + oldFolder.TargetPath.Substring(oldFolderPath.Length);
                        Folder newFolder = null;
                        // The new folder copies its target type, folder type, parent and extension
                        // list from the old one. Only its path differs.
                        MakePCFolderObject(
                            newFolderPath2, oldFolder.TargetType, oldFolder.MyFolderType,
                            oldFolder.ParentFolder, oldFolder.Extentions, true, out newFolder);

                        // WorkItemの設定を引き継ぐ。
                        // なお、newFolderのworkItems==nullなので、SetWorkItemLinkとGetFolderReferenceを
                        // 使って引き継ぐ事はできない。

                        lock (oldFolder.workItemSync)
                        {
                            // workItemSync is taken while PCFolderRootSync is already held. Code
                            // elsewhere that took the two locks in the opposite order could
                            // deadlock against this. A null WorkItems on the old folder leaves
                            // newFolder.WorkItems null as well.
                            if (oldFolder.WorkItems != null)
                            {
                                // The same WorkItemProperties instances move into a fresh
                                // dictionary, and only their FolderPath changes.
                                newFolder.WorkItems = new Dictionary<string, WorkItemProperties>();
                                foreach (KeyValuePair<string, WorkItemProperties> twowayPair in oldFolder.WorkItems)
                                {
                                    // WorkItemのfolder pathをnewFolderのPath(oldFolderの旧PathからoldFolderの新Pathに更新した値)に更新する
                                    twowayPair.Value.FolderPath = newFolder.TargetPath;

                                    // Folder pathの未更新を避けるためにoffline file側の.mngを更新
                                    if (!isNetworkFolder)
                                    {
                                        // Only for folders that are not network folders, the
                                        // item's manage file is rewritten so that it carries the
                                        // new folder path. Lock and Unlock bracket the load,
                                        // validate and save.
                                        DictationXML dicxml = new DictationXML(twowayPair.Value.FilePath);
                                        dicxml.Lock();
                                        try
                                        {
                                        // The manage file is saved only when it loads; Unlock is
                                        // still called either way, and also when Save throws.
                                        if (dicxml.LoadFromManageFile())
                                        {
                                            // The FolderPath already set on the item is copied
                                            // into the XML before validation and saving.
                                            dicxml.FolderPath = twowayPair.Value.FolderPath;
                                            dicxml.ValidateDictationXML("RenameFolderFromFolderWatcher");
                                            dicxml.Save(twowayPair.Value);
                                        }
                                        }
                                        finally
                                        {
                                        dicxml.Unlock();
                                        }
                                    }
                                    // The key is computed after FolderPath was updated, so it
                                    // comes from the item's new state. A later item with the same
                                    // key overwrites an earlier one.
                                    newFolder.WorkItems[twowayPair.Value.GetHashKey()] = twowayPair.Value;
                                }
                            }
                        }

                        // 旧フォルダを管理リストから削除
                        RemoveManagedFolder(oldFolder);
                        // 管理リストに登録
                        SetManagedFolder(newFolder);
                        // WorkItemListForTranscriptionistsの書き換え
                        UpdateVoiceFolderPath(newFolder);
                    }// lock
                }// foreach
            }
            catch (Exception e)
            {
                // An exception here stops the remaining folders in the list from being rebuilt and
                // sets UNEXPECTED_ERROR. The notices below are still sent.
                Logging.Error(CLASSNAME, "RenameFolderFromFolderWatcher", string.Empty, e);
                result = ResultCode.UNEXPECTED_ERROR;
            }

            SyncNotify notify = new SyncNotify();

            //------------
            // 削除してから登録しないと、派生クラスで同じパスが重複してしまう。
            //------------
            if (sender != null)
            {
                // Sent only when GetPCFolderReference produced a reference. The add notice below
                // is sent either way.
                List<FolderReference> senders = new List<FolderReference>();
                senders.Add(sender);
                notify.DeleteFolderNotice(senders);
            }
            notify.AddFolderNotice();

            return result;
        }

       #region - Support exntentions -

        /// <summary>ディクテーションの対応拡張子リストを取得する
        /// </summary>
        /// <param name="additionalExtensyons">追加拡張子文字列(区切り ;</param>
        /// <param name="extentionList">拡張子リストを格納･出力する</param>
        internal static void GetSupportDictationExt(string additionalExtensyons, out ArrayList extentionList)
        {
            // Always assigned, so callers get a list even when nothing is configured. Null or
            // empty input yields the defaults alone.
            extentionList = new ArrayList();

            string[] addExt = null;

            // ディクテーションの追加拡張子無し？
            if (additionalExtensyons != null
                && additionalExtensyons != "")
            {
                // 追加拡張子を解析する
                addExt = additionalExtensyons.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                // Each entry is normalized to upper case with a leading dot, e.g. "*.wav" or "wav"
                // both become ".WAV". Empty entries, as from "wav;" or ";;", are dropped by the
                // split.
                for (int i = 0; i < addExt.Length; i++)
                {
                    addExt[i] = addExt[i].TrimStart(new char[] { '*' });	//先頭の * を削除
                    if (addExt[i][0] != '.')					            //'.'で始まっているかをチェック
                    {
                        addExt[i] = addExt[i].Insert(0, ".");	            //'.'で始まってない場合は追加する
                    }
                    addExt[i] = addExt[i].ToUpper();                        //大文字へ変換
                }
            }

            // 解析結果を代入
            if (addExt != null)
            {
                // User entries come first, in their input order, and may repeat each other. Only
                // the defaults are checked for presence before being appended.
                extentionList = new ArrayList(addExt);
            }
            else
            {
                extentionList = new ArrayList();
            }
            for (int i = 0; i < DEFAULT_SUPPORT_EXT.Length; i++)
            {
                // ArrayList.Contains compares strings by value and with case, so a user entry
                // matches a default only when both have the same upper-case spelling.
                if (!extentionList.Contains(DEFAULT_SUPPORT_EXT[i]))
                {
                    extentionList.Add(DEFAULT_SUPPORT_EXT[i]);
                }
            }
        }
        /// <summary>対象拡張子を二種類用意 Ext:フォルダ監視で対象とする　OEM*.:画面表示対象とする
        /// </summary>
        /// <param name="extensyons">拡張子文字列(区切り ;</param>
        /// <param name="extentionList">拡張子リストを格納･出力する</param>
        internal static void GetSupportDocumentExt(string extensyons, out ArrayList extentionList)
        {
            // Null or empty input returns an empty list. Unlike the dictation list, no default
            // extensions are added.
            extentionList = new ArrayList();

            if (extensyons == null || extensyons == "")
            {
                return;
            }

            // ドキュメント拡張子解析＆ドライバ拡張子を設定画面表示用に追加
            String[] aExt = extensyons.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < aExt.Length; i++)
            {
                aExt[i] = aExt[i].TrimStart(new char[] { '*' });	//先頭の * を削除
                // Empty entries between separators were dropped by the split, as in the dictation parser.
                if (aExt[i][0] != '.')					            //'.'で始まっているかをチェック
                {
                    aExt[i] = aExt[i].Insert(0, ".");	            //'.'で始まってない場合は追加する
                }
                aExt[i] = aExt[i].ToUpper();                        //大文字へ変換
            }

            // ドライバ拡張子リスト作成
            // 「.」の直後に「$」を付加した拡張子リストを作成
            System.Collections.Generic.List<String> addAExt = new System.Collections.Generic.List<String>();
            // Each entry gets a driver variant with $ after the dot. For example, doc;txt yields
            // .DOC, .TXT, .$DOC, .$TXT in that order: all plain entries first, then their
            // variants.
            for (int i = 0; i < aExt.Length; i++)
            {
                String tmp = aExt[i].Clone() as String;
                tmp = tmp.Insert(1, "$");	//ドライバ拡張子は".OEM$"ではなく".$OEM"の形式
                addAExt.Add(tmp);
            }

            if (aExt != null)
            {
                extentionList = new ArrayList(aExt);
            }
            if (addAExt != null)
            {
                extentionList.AddRange(addAExt);
            }
        }
        /// <summary>拡張子リストを取得（オプションウインドウ編集中のデータを使用 キャンセルデータを上書き防止
        /// </summary>
        /// <param name="foldersTarget">ディクテーションかドキュメントか</param>
        /// <param name="extentionList">拡張子を格納･出力する</param>
        /// <returns>tureなら正常 それ以外は失敗</returns>
        internal bool GetSupportExtensions(FoldersTargetFile foldersTarget, out ArrayList extentionList)
        {
            // Assigned first so the caller gets an empty list, not null, when a settings read
            // fails and false is returned.
            extentionList = new ArrayList();

            // 種類で分岐
            if (foldersTarget == FoldersTargetFile.Dictation)
            {
                // ディクテーションの場合

                // フォルダ設定を取得
                UsrOtherSettings usrOtherSettings;
                // A non-NORMAL result or null settings returns false. Otherwise the stored
                // additional-format string is parsed.
                if (MyOptionmanager.GetUsrOtherSettings(out usrOtherSettings) != Return.NORMAL || null == usrOtherSettings)
                {
                    return false;
                }

                // 取得したデータから取得
                GetSupportDictationExt(usrOtherSettings.strAdditionalFormat, out extentionList);
            }
            else
            {
                // ドキュメントの場合

                // ドキュメントトレイの設定から取得する
                CfgFdFolder folderSettings;
                // The document tray's option type depends on the module. The dictation module
                // reads CfgDocumentTray, and any other module reads CfgDocumentTray2.
                uint folderType = (MyModuleType == ModuleType.DictationModule)
                                      ? (uint)FolderTypeDefine.CfgDocumentTray
                                      : (uint)FolderTypeDefine.CfgDocumentTray2;
                if (((IOptionManager)MyOptionmanager).GetCfgFdFolder(folderType, false, out folderSettings) != Return.NORMAL || null == folderSettings)
                {
                    return false;
                }

                // The result holds both the plain form and the $ driver form of each document
                // extension.
                GetSupportDocumentExt(folderSettings.strSupprotDocumentType, out extentionList);
            }

            return true;
        }
        /// <summary>拡張子リストを設定
        /// </summary>
        /// <param name="extentionList">拡張子リスト</param>
        /// <returns>tureなら正常 それ以外は失敗</returns>
        internal bool SetSupportDictationExt(List<string> extentionList)
        {
            // Builds the semicolon string saved as strAdditionalFormat. Entries found in
            // DEFAULT_SUPPORT_EXT are left out, and the rest are upper-cased and lose their
            // leading dot. For example, .abc and .Xyz, neither a default, give ABC;XYZ, which
            // GetSupportDictationExt parses back to .ABC and .XYZ.
            string addStr = string.Empty;
            for (int i = 0; i < extentionList.Count; i++)
            {
                string type = extentionList[i].ToUpper();			// 大文字へ変換
                // Array.IndexOf matches exactly, so an entry counts as a default only if its
                // upper-cased form equals the stored default string.
                if (Array.IndexOf(DEFAULT_SUPPORT_EXT, type) < 0)	// 基本拡張子に含まれるか
                {
                    if (addStr != string.Empty)
                    {
                        addStr += ";";
                    }
                    addStr += type.TrimStart(new char[] { '.' });	// 追加拡張子を設定
                }
            }
            // Optionに保存
            UsrOtherSettings usrOtherSettings = null;
            // The whole settings object is read, its additional-format string is replaced, and the
            // object is written back.
            MyOptionmanager.GetUsrOtherSettings(out usrOtherSettings);
            usrOtherSettings.strAdditionalFormat = addStr;
            MyOptionmanager.SetUsrOtherSettings(usrOtherSettings);

            // foldersに保存
            ArrayList al = new ArrayList(extentionList);
            // Every dictation folder gets the same ArrayList instance, copied once from the input,
            // so any later change to that instance shows in all of them.
            lock (PCFolderRootSync)
            {
                Folder[] folders = GetFolders();
                foreach (Folder folder in folders)
                {
                    // Folders whose TargetType is not Dictation keep their own extension list.
                    if (folder.TargetType == FoldersTargetFile.Dictation)
                    {
                        folder.Extentions = al;
                    }
                }
            }

            // オプションの音声受信拡張子リスト更新
            CfgWfReceive cfgWfReceive = null;
            ((IOptionManager)MyOptionmanager).GetCfgWfReceive(out cfgWfReceive);
            // If the receive settings or their list cannot be read, this is logged and the method
            // still returns true, because the format string and the folders are already updated.
            if (cfgWfReceive == null || cfgWfReceive.cntReceivedDocumentExtensionList == null)
            {
                Logging.Error(CLASSNAME, "SetSupportDictationExt", "cfgWfReceiveの取得に失敗");
            }
            else
            {
                ArrayList orgOpenList = cfgWfReceive.cntReceivedDocumentExtensionList;

                // リストチェック用
                List<string> orgExtList = new List<string>();
                // The names already in the receive list, plus WMAMP3, form the set that new names
                // are checked against. The check is case-sensitive on names that are upper-cased
                // below.
                foreach (CfgWfExtension item in orgOpenList)
                {
                    orgExtList.Add(item.strName);
                }
                // WMAMP3は追加対象外とする
                orgExtList.Add("WMAMP3");

                // This copy keeps every existing entry with its enable flag. New entries are only
                // appended.
                ArrayList openList = new ArrayList(orgOpenList);
                List<string> addList = new List<string>(extentionList);
                foreach (string ext in addList)
                {
                    // Converts to the receive list's form, upper case without a dot, so .abc
                    // becomes ABC. Names starting with $, DRA in any letter case, and names
                    // already present are not added.
                    string wkExt = ext.ToUpper().TrimStart(new char[] { '.' });
                    if (!wkExt.StartsWith("$") && string.Compare(wkExt, "DRA", true) != 0 && !orgExtList.Contains(wkExt))
                    {
                        CfgWfExtension newItem = new CfgWfExtension();
                        newItem.strName = wkExt;
                        // New entries start enabled.
                        newItem.uiEnable = 1;
                        openList.Add(newItem);
                    }
                }

                cfgWfReceive.cntReceivedDocumentExtensionList = openList;

                // A failed save is logged and does not change the return value.
                if (MyOptionmanager.SetCfgWfReceive(cfgWfReceive) != Return.NORMAL)
                {
                    Logging.Error(CLASSNAME, "SetSupportDictationExt", "cfgWfReceiveの保存に失敗");
                }
            }

            return true;
        }
        /// <summary>ドキュメント受信対象拡張子更新（オプションcfgFolder[FOLDER_TYPE_DOCUMENT_TRAY]から取得したExt＆オプションcfgWflceceiveを元に更新）
        /// </summary>
        /// <returns></returns>
        internal bool UpdateSupportDocumentExt()
        {
            // ユーザ拡張子取得
            ArrayList supportDocument = new ArrayList();
            // The return value is not checked. If the settings read fails the list is empty, so
            // document folders receive an empty extension list, and in the dictation module the
            // receive list below ends up empty.
            this.GetSupportExtensions(FoldersTargetFile.Document, out supportDocument);

            // 受信ファイルも同じ拡張子を指定する
            DSS.FolderLib.Folder[] folders;
            lock (PCFolderRootSync)
            {
                folders = GetFolders();
                foreach (DSS.FolderLib.Folder folder in folders)
                {
                    if (folder.TargetType == FoldersTargetFile.Document)
                    {
                        // All document folders share this one list instance, which includes the $
                        // driver variants.
                        folder.Extentions = supportDocument;
                    }
                }
            }

            //-----------------------
            // オプションの受信拡張子リストを更新
            //-----------------------
            if (MyModuleType == ModuleType.DictationModule)
            {
                // Only the dictation module keeps the received-document extension list in step
                // with the document extensions.
                CfgWfReceive cfgWfReceive = null;
                ((IOptionManager)MyOptionmanager).GetCfgWfReceive(out cfgWfReceive);
                if (cfgWfReceive != null)
                {
                    // 現在のオプション拡張子一覧
                    ArrayList CurrentOption = cfgWfReceive.cntReceivedDocumentExtensionList;

                    // ユーザ拡張子取得
                    List<string> supportDocumentFiltered = new List<string>();

                    foreach (string ext in supportDocument)
                    {
                        // Driver variants such as .$DOC are dropped and dots are trimmed, so .DOC
                        // and .$DOC give just DOC. The length check keeps a one-character entry
                        // out of Substring, and such an entry is dropped as well.
                        if (ext.Length >= 2 && ext.Substring(0, 2) != ".$")	// ドライバ拡張子除外*.$XXX
                        {
                            supportDocumentFiltered.Add(ext.Trim(new char[] { '.' }).ToUpper());
                        }
                    }

                    // ユーザ定義のオプションを上書く。
                    ArrayList newCurrentOption = new ArrayList();
                    // Rebuilds the list. An existing entry survives only if its upper-cased name
                    // is still supported, and it keeps its position and enable flag. Each name is
                    // matched once, so a second entry with the same name is dropped. Example:
                    // current DOC and PDF with supported .DOC, .TXT, .$DOC, .$TXT keeps DOC, drops
                    // PDF and appends TXT.
                    foreach (CfgWfExtension item in CurrentOption)
                    {
                        string extension = item.strName.ToUpper();
                        if (supportDocumentFiltered.Contains(extension))
                        {
                            supportDocumentFiltered.Remove(extension);
                            newCurrentOption.Add(item);
                        }
                    }

                    // オプション一覧に存在しない拡張子を追加する
                    foreach (string ext in supportDocumentFiltered)
                    {
                        // Supported names not matched above are appended as enabled entries, in
                        // the order they appear in the extension list.
                        CfgWfExtension item = new CfgWfExtension();
                        item.uiEnable = 1;
                        item.strName = ext;
                        newCurrentOption.Add(item);
                    }

                    cfgWfReceive.cntReceivedDocumentExtensionList = newCurrentOption;
                    MyOptionmanager.SetCfgWfReceive(cfgWfReceive);
                }

            }

            return true;
        }

#endregion

#region Utilities

        /// <summary>仮想フォルダか
        /// </summary>
        /// <param name="folderType">フォルダの種類</param>
        /// <returns>仮想フォルダならtrue</returns>
        internal static bool IsVirtualFolder(uint folderType)
        {
            // A type at or above OPTIONMNG_FOLDER_TYPE_CUSTOM is never virtual. Among the lower
            // codes, only the tray and outbox codes listed below are virtual.
            if (OPTIONMNG_FOLDER_TYPE_CUSTOM <= folderType)
                return false;

            switch (folderType)
            {
                case (uint)FolderTypeDefine.CfgFolderDictationTray:
                case (uint)FolderTypeDefine.CfgFolderDownloadTray:
                case (uint)FolderTypeDefine.CfgFolderOutboxSent:
                case (uint)FolderTypeDefine.CfgDocumentTray:
                case (uint)FolderTypeDefine.CfgFolderDictationTray2:
                case (uint)FolderTypeDefine.CfgFolderDownloadTray2:
                case (uint)FolderTypeDefine.CfgFolderOutboxSent2:
                case (uint)FolderTypeDefine.CfgFolderTranscriptionistTray2:
                case (uint)FolderTypeDefine.CfgDocumentTray2:
                case (uint)FolderTypeDefine.CfgDocumentOutbox:
                    return true;

                default:
                    break;
            }
            return false;
        }

        /// <summary>仮想フォルダか
        /// </summary>
        /// <param name="folderType">フォルダの種類</param>
        /// <returns>仮想フォルダならtrue</returns>
        internal bool IsVirtualFolder(Define.FolderType folderType)
        {
            // The enum value is first converted with ConvertFolderTypes, which depends on
            // MyModuleType, so the answer can differ between modules. A type with no code in the
            // active module is checked as OPTIONMNG_FOLDER_TYPE_INVALID.
            return IsVirtualFolder(ConvertFolderTypes(folderType));
        }

        /// <summary>ドキュメントファイルフォルダか
        /// </summary>
        /// <param name="folder">フォルダ</param>
        /// <returns>ドキュメントファイルフォルダならtrue</returns>
        internal bool IsDocumentFolder(Folder folder)
        {
            // The five fixed document types answer directly. Custom folders and subfolders have no
            // fixed role, so they are judged through their path. Every other type gives false.
            if (folder.MyFolderType == Define.FolderType.DocumentTray ||
                folder.MyFolderType == Define.FolderType.DocumentOutBox ||
                folder.MyFolderType == Define.FolderType.DocumentEMail ||
                folder.MyFolderType == Define.FolderType.DocumentFTP ||
                folder.MyFolderType == Define.FolderType.MyDocument
            )
            {
                return true;
            }
            if (folder.MyFolderType == Define.FolderType.CustomFolder ||
                folder.MyFolderType == Define.FolderType.SubFolder
            )
            {
                return IsDocumentFolder(folder.TargetPath);
            }

            return false;
        }

        /// <summary>ドキュメントファイルフォルダか
        /// </summary>
        /// <param name="folderPath">フォルダパス</param>
        /// <returns>ドキュメントファイルフォルダならtrue</returns>
        internal bool IsDocumentFolder(string folderPath)
        {
            if (folderPath == null)
            {
                return false;
            }

            // The path is resolved to a base option folder type and then to the internal enum.
            // Only the five document types give true.
            uint type = folderDesignFacade.GetBaseFolderType(folderPath, false);
            Define.FolderType innerType = folderDesignFacade.GetInnerFolderType(type);

            switch (innerType)
            {
                case Define.FolderType.DocumentTray:
                case Define.FolderType.DocumentOutBox:
                case Define.FolderType.DocumentEMail:
                case Define.FolderType.DocumentFTP:
                case Define.FolderType.MyDocument:
                    return true;

                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// Null gives false. FolderA to FolderG, CustomFolder and DictationInbox give true, and any
        /// other type gives false.
        /// </summary>
        internal bool IsTranscriptionTrayFolder(Folder folder)
        {
            if (folder == null)
            {
                return false;
            }

            Define.FolderType type = folder.MyFolderType;

            if (type == Define.FolderType.SubFolder)
            {
                // A subfolder is judged by the type of the parent that GetSubfoldersParent
                // returns. When no parent is found, the type stays SubFolder and the result is
                // false.
                Folder parent = FileOperationUtilities.GetSubfoldersParent(folder, true);
                if (parent != null)
                {
                    type = parent.MyFolderType;
                }
            }

            bool isTranscriptionTrayFolder = false;
            switch (type)
            {
                case Define.FolderType.FolderA:
                case Define.FolderType.FolderB:
                case Define.FolderType.FolderC:
                case Define.FolderType.FolderD:
                case Define.FolderType.FolderE:
                case Define.FolderType.FolderF:
                case Define.FolderType.FolderG:
                case Define.FolderType.CustomFolder:
                case Define.FolderType.DictationInbox:
                    isTranscriptionTrayFolder = true;
                    break;

                default:
                    break;
            }
            return isTranscriptionTrayFolder;
        }

        /// <summary>パス変更できるフォルダか
        /// </summary>
        /// <param name="folderType">フォルダタイプ</param>
        /// <returns>フォルダパスを変更できるならtrue</returns>
        private bool IsPathChangeableFolder(Define.FolderType folderType)
        {
            bool ret = false;

            // Virtual types allow a path change only for DownloadTray, DictationOutBox and
            // DocumentOutBox. Every non-virtual type allows it. Whether a type is virtual depends
            // on the module, through ConvertFolderTypes.
            if (IsVirtualFolder(folderType))
            {
                // 仮想フォルダはPC変更可能な場合のみ変更を認める
                switch (folderType)
                {
                    case Define.FolderType.DownloadTray:
                    case Define.FolderType.DictationOutBox:
                    case Define.FolderType.DocumentOutBox:
                        ret = true;
                        break;

                    default:
                        break;
                }
            }
            else
            {
                // 通常フォルダは常に変更を認める
                ret = true;
            }

            return ret;
        }

        // 録音アプリケーション側のフォルダタイプを音声ファイルサーバ側のフォルダタイプに変換します。
        internal uint ConvertFolderTypes(Define.FolderType targetFolderType)
        {
            // PCRoot maps to 0 in either module, the same value that ConvertFolderTypes(uint) maps
            // back to PCRoot.
            if (targetFolderType == Define.FolderType.PCRoot)
            {
                return 0;
            }

            // The dictation module uses the base codes, and the other module uses the codes ending
            // in 2 and the document outbox codes. A type missing from the active module's switch,
            // such as RecordingTray outside the dictation module, returns
            // OPTIONMNG_FOLDER_TYPE_INVALID.
            if (MyModuleType == ModuleType.DictationModule)
            {
                // ディクテーションの場合
                switch (targetFolderType)
                {
                    case Define.FolderType.DictationTray:
                        return (uint)FolderTypeDefine.CfgFolderDictationTray;

                    case Define.FolderType.DownloadTray:
                        return (uint)FolderTypeDefine.CfgFolderDownloadTray;

                    case Define.FolderType.FolderA:
                        return (uint)FolderTypeDefine.CfgFolderFolderA;

                    case Define.FolderType.FolderB:
                        return (uint)FolderTypeDefine.CfgFolderFolderB;

                    case Define.FolderType.FolderC:
                        return (uint)FolderTypeDefine.CfgFolderFolderC;

                    case Define.FolderType.FolderD:
                        return (uint)FolderTypeDefine.CfgFolderFolderD;

                    case Define.FolderType.FolderE:
                        return (uint)FolderTypeDefine.CfgFolderFolderE;

                    case Define.FolderType.FolderF:
                        return (uint)FolderTypeDefine.CfgFolderFolderF;

                    case Define.FolderType.FolderG:
                        return (uint)FolderTypeDefine.CfgFolderFolderG;

                    case Define.FolderType.RecordingTray:
                        return (uint)FolderTypeDefine.CfgFolderRecordingTray;

                    case Define.FolderType.DictationOutBox:
                        return (uint)FolderTypeDefine.CfgFolderOutboxSent;

                    case Define.FolderType.DictationEmail:
                        return (uint)FolderTypeDefine.CfgFolderOutboxEmail;

                    case Define.FolderType.DictationFTP:
                        return (uint)FolderTypeDefine.CfgFolderOutboxFTP;

                    // In this module SentItem is the dictation outbox log. In the other module
                    // that log is Forwarded, and SentItem is the document outbox log.
                    case Define.FolderType.SentItem:
                        return (uint)FolderTypeDefine.CfgFolderOutboxLog;

                    case Define.FolderType.Finished:
                        return (uint)FolderTypeDefine.CfgFolderFinishedFiles;

                    case Define.FolderType.Backup:
                        // In the dictation module Backup maps to FILE_ATTRIBUTE_DIRECTORY, which has
                        // the value of CfgFolderBackup (16), so the reverse mapping reads it as Backup.
                        return FILE_ATTRIBUTE_DIRECTORY;

                    case Define.FolderType.RecycleBox:
                        return (uint)FolderTypeDefine.CfgFolderReceivedFiles;

                    case Define.FolderType.DocumentTray:
                        return (uint)FolderTypeDefine.CfgDocumentTray;

                    case Define.FolderType.MyDocument:
                        return (uint)FolderTypeDefine.CfgMyDocument;

                    default:
                        break;
                }
            }
            else
            {
                // ワープロの場合
                switch (targetFolderType)
                {
                    case Define.FolderType.DictationTray:
                        return (uint)FolderTypeDefine.CfgFolderDictationTray2;

                    case Define.FolderType.DownloadTray:
                        return (uint)FolderTypeDefine.CfgFolderDownloadTray2;

                    case Define.FolderType.FolderA:
                        return (uint)FolderTypeDefine.CfgFolderFolderA2;

                    case Define.FolderType.FolderB:
                        return (uint)FolderTypeDefine.CfgFolderFolderB2;

                    case Define.FolderType.FolderC:
                        return (uint)FolderTypeDefine.CfgFolderFolderC2;

                    case Define.FolderType.FolderD:
                        return (uint)FolderTypeDefine.CfgFolderFolderD2;

                    case Define.FolderType.FolderE:
                        return (uint)FolderTypeDefine.CfgFolderFolderE2;

                    case Define.FolderType.FolderF:
                        return (uint)FolderTypeDefine.CfgFolderFolderF2;

                    case Define.FolderType.FolderG:
                        return (uint)FolderTypeDefine.CfgFolderFolderG2;

                    case Define.FolderType.DictationInbox:
                        return (uint)FolderTypeDefine.CfgFolderDictationInbox2;

                    case Define.FolderType.DictationOutBox:
                        return (uint)FolderTypeDefine.CfgFolderOutboxSent2;

                    case Define.FolderType.DictationEmail:
                        return (uint)FolderTypeDefine.CfgFolderOutboxEmail2;

                    case Define.FolderType.DictationFTP:
                        return (uint)FolderTypeDefine.CfgFolderOutboxFTP2;

                    case Define.FolderType.Forwarded:
                        return (uint)FolderTypeDefine.CfgFolderOutboxLog2;

                    case Define.FolderType.Finished:
                        return (uint)FolderTypeDefine.CfgFolderFinishedFiles2;

                    case Define.FolderType.Backup:
                        return (uint)FolderTypeDefine.CfgFolderBackup2;

                    case Define.FolderType.RecycleBox:
                        return (uint)FolderTypeDefine.CfgFolderRecycleBox2;

                    case Define.FolderType.TranscriptionistTray:
                        return (uint)FolderTypeDefine.CfgFolderTranscriptionistTray2;

                    case Define.FolderType.DocumentTray:
                        return (uint)FolderTypeDefine.CfgDocumentTray2;

                    case Define.FolderType.MyDocument:
                        return (uint)FolderTypeDefine.CfgMyDocument2;

                    case Define.FolderType.DocumentOutBox:
                        return (uint)FolderTypeDefine.CfgDocumentOutbox;

                    case Define.FolderType.DocumentEMail:
                        return (uint)FolderTypeDefine.CfgDocumentEMail;

                    case Define.FolderType.DocumentFTP:
                        return (uint)FolderTypeDefine.CfgDocumentFTP;

                    case Define.FolderType.SentItem:
                        return (uint)FolderTypeDefine.CfgDocumentOutboxLog;

                    default:
                        break;
                }
            }
            // Reached for any type with no code in the active module, for example DocumentOutBox
            // in the dictation module.
            return OPTIONMNG_FOLDER_TYPE_INVALID;
        }

        // 音声ファイルサーバ側のフォルダタイプを録音アプリケーション側のフォルダタイプに変換します。
        internal Define.FolderType ConvertFolderTypes(uint targetFolderType)
        {
            // Inverse of the overload above for the same module. A code of 0 gives PCRoot.
            if (targetFolderType == 0)
            {
                return Define.FolderType.PCRoot;
            }

            // Custom codes are not in the fixed tables. folderDesignFacade resolves them, and
            // CustomFolder is returned only when no facade is set.
            if (OPTIONMNG_FOLDER_TYPE_CUSTOM <= targetFolderType)
            {
                if (folderDesignFacade != null)
                {
                    return folderDesignFacade.GetInnerFolderType(targetFolderType);
                }
                return Define.FolderType.CustomFolder;
            }

            // Fixed codes are read through the active module's table. Any code not listed there
            // gives Unknown.
            if (MyModuleType == ModuleType.DictationModule)
            {
                // ディクテーションの場合
                switch (targetFolderType)
                {
                    case (uint)FolderTypeDefine.CfgFolderDictationTray:
                        return Define.FolderType.DictationTray;

                    case (uint)FolderTypeDefine.CfgFolderDownloadTray:
                        return Define.FolderType.DownloadTray;

                    case (uint)FolderTypeDefine.CfgFolderFolderA:
                        return Define.FolderType.FolderA;

                    case (uint)FolderTypeDefine.CfgFolderFolderB:
                        return Define.FolderType.FolderB;

                    case (uint)FolderTypeDefine.CfgFolderFolderC:
                        return Define.FolderType.FolderC;

                    case (uint)FolderTypeDefine.CfgFolderFolderD:
                        return Define.FolderType.FolderD;

                    case (uint)FolderTypeDefine.CfgFolderFolderE:
                        return Define.FolderType.FolderE;

                    case (uint)FolderTypeDefine.CfgFolderFolderF:
                        return Define.FolderType.FolderF;

                    case (uint)FolderTypeDefine.CfgFolderFolderG:
                        return Define.FolderType.FolderG;

                    case (uint)FolderTypeDefine.CfgFolderRecordingTray:
                        return Define.FolderType.RecordingTray;

                    case (uint)FolderTypeDefine.CfgFolderOutboxSent:
                        return Define.FolderType.DictationOutBox;

                    case (uint)FolderTypeDefine.CfgFolderOutboxEmail:
                        return Define.FolderType.DictationEmail;

                    case (uint)FolderTypeDefine.CfgFolderOutboxFTP:
                        return Define.FolderType.DictationFTP;

                    case (uint)FolderTypeDefine.CfgFolderOutboxLog:
                        return Define.FolderType.SentItem;

                    case (uint)FolderTypeDefine.CfgFolderFinishedFiles:
                        return Define.FolderType.Finished;

                    case (uint)FolderTypeDefine.CfgFolderBackup:
                        return Define.FolderType.Backup;

                    case (uint)FolderTypeDefine.CfgFolderReceivedFiles:
                        return Define.FolderType.RecycleBox;

                    case (uint)FolderTypeDefine.CfgDocumentTray:
                        return Define.FolderType.DocumentTray;

                    case (uint)FolderTypeDefine.CfgMyDocument:
                        return Define.FolderType.MyDocument;

                    default:
                        break;
                }
            }
            else
            {
                // ワープロの場合
                switch (targetFolderType)
                {
                    case (uint)FolderTypeDefine.CfgFolderDictationTray2:
                        return Define.FolderType.DictationTray;

                    case (uint)FolderTypeDefine.CfgFolderDownloadTray2:
                        return Define.FolderType.DownloadTray;

                    case (uint)FolderTypeDefine.CfgFolderFolderA2:
                        return Define.FolderType.FolderA;

                    case (uint)FolderTypeDefine.CfgFolderFolderB2:
                        return Define.FolderType.FolderB;

                    case (uint)FolderTypeDefine.CfgFolderFolderC2:
                        return Define.FolderType.FolderC;

                    case (uint)FolderTypeDefine.CfgFolderFolderD2:
                        return Define.FolderType.FolderD;

                    case (uint)FolderTypeDefine.CfgFolderFolderE2:
                        return Define.FolderType.FolderE;

                    case (uint)FolderTypeDefine.CfgFolderFolderF2:
                        return Define.FolderType.FolderF;

                    case (uint)FolderTypeDefine.CfgFolderFolderG2:
                        return Define.FolderType.FolderG;

                    case (uint)FolderTypeDefine.CfgFolderDictationInbox2:
                        return Define.FolderType.DictationInbox;

                    case (uint)FolderTypeDefine.CfgFolderOutboxSent2:
                        return Define.FolderType.DictationOutBox;

                    case (uint)FolderTypeDefine.CfgFolderOutboxEmail2:
                        return Define.FolderType.DictationEmail;

                    case (uint)FolderTypeDefine.CfgFolderOutboxFTP2:
                        return Define.FolderType.DictationFTP;

                    case (uint)FolderTypeDefine.CfgFolderOutboxLog2:
                        return Define.FolderType.Forwarded;

                    case (uint)FolderTypeDefine.CfgFolderFinishedFiles2:
                        return Define.FolderType.Finished;

                    case (uint)FolderTypeDefine.CfgFolderBackup2:
                        return Define.FolderType.Backup;

                    case (uint)FolderTypeDefine.CfgFolderRecycleBox2:
                        return Define.FolderType.RecycleBox;

                    case (uint)FolderTypeDefine.CfgFolderTranscriptionistTray2:
                        return Define.FolderType.TranscriptionistTray;

                    case (uint)FolderTypeDefine.CfgDocumentTray2:
                        return Define.FolderType.DocumentTray;

                    case (uint)FolderTypeDefine.CfgMyDocument2:
                        return Define.FolderType.MyDocument;

                    case (uint)FolderTypeDefine.CfgDocumentOutbox:
                        return Define.FolderType.DocumentOutBox;

                    case (uint)FolderTypeDefine.CfgDocumentEMail:
                        return Define.FolderType.DocumentEMail;

                    case (uint)FolderTypeDefine.CfgDocumentFTP:
                        return Define.FolderType.DocumentFTP;

                    case (uint)FolderTypeDefine.CfgDocumentOutboxLog:
                        return Define.FolderType.SentItem;

                    default:
                        break;
                }
            }
            return Define.FolderType.Unknown;
        }

        /// <summary>
        /// Converts an option-side path with Alias2Dir. Null stays null, and if the conversion
        /// reports failure the input is returned unchanged. The method reaches its option manager
        /// through FileOperation.Instance, so that processor must exist before this static method
        /// is called.
        /// </summary>
        internal static string PathFromOption(string path)
        {
            if (path == null)
            {
                return null;
            }
            string newPath = path;
            if (!FileOperation.Instance.Processor.MyOptionmanager.Alias2Dir(path, out newPath))
            {
                // Reset here because the out argument may have been overwritten even when
                // Alias2Dir returns false.
                newPath = path;
            }
            return newPath;
        }

        /// <summary>
        /// Converts in the opposite direction to PathFromOption, using Dir2Alias, with the same
        /// null handling and the same fallback to the input.
        /// </summary>
        internal static string PathToOption(string path)
        {
            if (path == null)
            {
                return null;
            }
            string newPath = path;
            if (!FileOperation.Instance.Processor.MyOptionmanager.Dir2Alias(path, out newPath))
            {
                newPath = path;
            }
            return newPath;
        }

        /// <summary>
        /// Looks for entries whose key cannot be added to a table. Virtual folders are keyed by
        /// their type number as text, and the others by their path after PathFromOption. A repeated
        /// key or a null key throws on Add and is logged and collected, while the first entry
        /// stays. With eraseInvalidValue the collected entries are removed from cfgFolderList in
        /// place. The key table is discarded when the method returns.
        /// </summary>
        internal static void CheckOptionFolderPath(ArrayList cfgFolderList, bool eraseInvalidValue)
        {
            if (cfgFolderList == null)
            {
                return;
            }

            ArrayList invalidFolderList = null;
            Dictionary<string, CfgFdFolder> folderTablePath = new Dictionary<string, CfgFdFolder>();

            //パスが無効な情報をエラーリストに入れる
            foreach (CfgFdFolder folderSettings in cfgFolderList)
            {
                try
                {
                    string path = "";
                    if (IsVirtualFolder(folderSettings.uiType))
                    {
                        // Virtual folders are keyed by their type number as text, so two entries
                        // of the same virtual type collide.
                        path = folderSettings.uiType.ToString();
                    }
                    else
                    {
                        path = PathFromOption(folderSettings.strPath);
                    }
                    folderTablePath.Add(path, folderSettings);
                }
                catch (Exception e)
                {
                    Logging.Error(CLASSNAME, "CheckOptionFolderPath", string.Empty, e);
                    if (invalidFolderList == null)
                    {
                        invalidFolderList = new ArrayList();
                    }
                    invalidFolderList.Add(folderSettings);
                }
            }
            //無効なパスをエラーリストを使って削除する
            if (invalidFolderList != null)
            {
                if (eraseInvalidValue)
                {
                    foreach (CfgFdFolder folderSettings in invalidFolderList)
                    {
                        foreach (CfgFdFolder item in cfgFolderList)
                        {
                            if (item == folderSettings)
                            {
                                // The inner loop stops right after Remove, because an ArrayList
                                // enumerator throws if it is advanced after the list changes.
                                // Entries are matched by reference, and each pass starts a fresh
                                // enumeration.
                                cfgFolderList.Remove(item);
                                break;//for
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a table from option folder type to settings. A null list leaves folderTable null.
        /// Otherwise the first entry for each uiType is kept, and later duplicates are logged and,
        /// with eraseInvalidValue, removed from cfgFolderList. Example: entries A and B both with
        /// uiType 5 give a table holding A, and B is dropped from the list when erasing.
        /// </summary>
        internal static void MakeOptionFolderSearchTableFromType(
            ArrayList cfgFolderList,
            bool eraseInvalidValue,
            out Dictionary<uint, CfgFdFolder> folderTable)
        {
            ArrayList invalidFolderList = null;
            folderTable = null;
            if (cfgFolderList == null)
            {
                return;
            }

            folderTable = new Dictionary<uint, CfgFdFolder>();
            //キーが無効な情報をエラーリストに入れる
            foreach (CfgFdFolder folderSettings in cfgFolderList)
            {
                try
                {
                    folderTable.Add(folderSettings.uiType, folderSettings);
                }
                catch (Exception e)
                {
                    Logging.Error(CLASSNAME, "MakeOptionFolderSearchTableFromType", string.Empty, e);
                    if (invalidFolderList == null)
                    {
                        invalidFolderList = new ArrayList();
                    }
                    invalidFolderList.Add(folderSettings);
                }
            }
            //無効なキーをエラーリストを使って削除する
            if (invalidFolderList != null)
            {
                if (eraseInvalidValue)
                {
                    foreach (CfgFdFolder folderSettings in invalidFolderList)
                    {
                        foreach (CfgFdFolder item in cfgFolderList)
                        {
                            if (item == folderSettings)
                            {
                                cfgFolderList.Remove(item);
                                break;//for
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a table from directory path, after PathFromOption, to settings. A null list is
        /// logged as INVALID_ARGUMENT and leaves folderTable null. Entries with a null or empty
        /// strPath are skipped: they are neither keyed nor removed. Duplicate keys keep the first
        /// entry, and with eraseInvalidValue the later ones are removed from cfgFolderList. The
        /// default string comparer is case-sensitive, so paths that differ only in case become
        /// separate keys.
        /// </summary>
        internal static void MakeOptionFolderSearchTableFromPath(
            ArrayList cfgFolderList,
            bool eraseInvalidValue,
            out Dictionary<string, CfgFdFolder> folderTable)
        {
            ArrayList invalidFolderList = null;
            folderTable = null;
            if (cfgFolderList == null)
            {
                Logging.Error(CLASSNAME, "MakeOptionFolderSearchTableFromPath", ResultCode.INVALID_ARGUMENT.ToString());
                return;
            }

            folderTable = new Dictionary<string, CfgFdFolder>();
            //キーが無効な情報をエラーリストに入れる
            foreach (CfgFdFolder folderSettings in cfgFolderList)
            {
                if (!string.IsNullOrEmpty(folderSettings.strPath))
                {
                    try
                    {
                        folderTable.Add(PathFromOption(folderSettings.strPath), folderSettings);
                    }
                    catch (Exception e)
                    {
                        Logging.Error(CLASSNAME, "MakeOptionFolderSearchTableFromPath", string.Empty, e);
                        if (invalidFolderList == null)
                        {
                            invalidFolderList = new ArrayList();
                        }
                        invalidFolderList.Add(folderSettings);
                    }
                }
            }
            //無効なキーをエラーリストを使って削除する
            if (invalidFolderList != null)
            {
                if (eraseInvalidValue)
                {
                    foreach (CfgFdFolder folderSettings in invalidFolderList)
                    {
                        foreach (CfgFdFolder item in cfgFolderList)
                        {
                            if (item == folderSettings)
                            {
                                cfgFolderList.Remove(item);
                                break;//for
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps an option type to its base type, converts that to the internal enum, and classifies
        /// the result with the enum overload.
        /// </summary>
        internal FoldersTargetFile GetFoldersTargetFileType(uint targetType)
        {
            uint baseType = folderDesignFacade.GetBaseFolderType(targetType, false);
            Define.FolderType innerType = folderDesignFacade.GetInnerFolderType(baseType);
            return GetFoldersTargetFileType(innerType);
        }

        /// <summary>
        /// Anything not listed defaults to Dictation. The five document types give Document and
        /// Unknown gives Unknown. SentItem gives Document only in TranscriptionModule, in line with
        /// ConvertFolderTypes, which maps SentItem to the document outbox log outside the dictation
        /// module.
        /// </summary>
        internal FoldersTargetFile GetFoldersTargetFileType(Define.FolderType folderType)
        {
            FoldersTargetFile foldersTarget = FoldersTargetFile.Dictation;
            switch (folderType)
            {
                case Define.FolderType.DocumentTray:
                case Define.FolderType.MyDocument:
                case Define.FolderType.DocumentOutBox:
                case Define.FolderType.DocumentEMail:
                case Define.FolderType.DocumentFTP:
                    foldersTarget = FoldersTargetFile.Document;
                    break;

                case Define.FolderType.SentItem:
                    if (MyModuleType == Define.ModuleType.TranscriptionModule)
                    {
                        foldersTarget = FoldersTargetFile.Document;
                    }
                    break;

                case Define.FolderType.Unknown:
                    foldersTarget = FoldersTargetFile.Unknown;
                    break;
            }

            return foldersTarget;
        }

        internal FoldersTargetFile GetFoldersTargetFileType(string folderPath)
        {
            // Resolves the path straight to the internal enum of its base folder and classifies it
            // with the overload above.
            Define.FolderType outerType = folderDesignFacade.GetBaseInnerType(folderPath, false);
            return GetFoldersTargetFileType(outerType);
        }

        /// <summary> Get path of the Finished folder belongs Workitem </summary>
        /// <param name="workItem">workItem</param>
        /// <param name="dirPath">directory path for storing files</param>
        /// <returns></returns>
        internal ResultCode GetFinishedFolder(WorkItemProperties workItem, out string dirPath)
        {
            // Uses the work item's current FolderPath as the folder to start from, so workItem
            // must not be null.
            return GetFinishedFolder(workItem, workItem.FolderPath, out dirPath);
        }
#endregion

    }
}

/*
 * Registers, relocates, unregisters and deletes watched PC folders in the processor's managed
 * folder structure, and keeps the option-management folder design (folderDesignFacade) in step
 * with it. AddFolder checks a path and calls RegisterNewFolder. RegisterNewFolder can add a design
 * entry, builds a Folder object, loads its work items, adds it to the structure and recurses into
 * the subfolders listed in the design. DeleteFolder suspends and unregisters descendants through
 * SubFoldersFolderWatch and UnregistSubFolders, deletes the directory on disk, then clears the
 * design entry, links and the folder object. UpdateSubFoldersTargetPath rebuilds descendants at a
 * new location and rewrites their work-item XML. Every add to or removal from the structure
 * happens while holding PCFolderRootSync.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using DSS.FolderLib;
using DSS.DictationLib;
using DSS.FileOperationLib.Log;
using DSS.PlayerLib;

namespace DSS.FileOperationLib
{
    /// <summary>
    /// ファイル操作処理クラス
    /// </summary>
    internal partial class FileOperationProcessor
    {
        /// <summary>
        /// 同期操作用オブジェクト
        /// </summary>
        internal object PCFolderRootSync = new object();

        /// <summary>
        /// オプション管理I/F
        /// </summary>
        private FolderDesignFacade folderDesignFacade;

        /// <summary>
        /// フォルダ登録
        /// </summary>
        /// <param name="parentFolderRef">親フォルダ情報</param>
        /// <param name="makedFolderType">作成するフォルダの種別(特殊、カスタム、サブ)</param>
        /// <param name="folderDispName">フォルダ表示名</param>
        /// <param name="folderPath">フォルダパス</param>
        /// <param name="registOption">オプション管理情報への登録：true</param>
        /// <param name="registSubFolder">サブフォルダの情報も含める：true</param>
        /// <returns>処理結果</returns>
        internal ResultCode RegisterNewFolder(FolderReference parentFolderRef, FolderType makedFolderType, string folderDispName, string folderPath, bool registOption, bool registSubFolder)
        {
            //パラメータチェック
            if (parentFolderRef == null || folderDispName == null || folderPath == null)
            {
                // Any null among the three reference arguments is refused before anything is
                // logged or looked up; makedFolderType and the two flags are value types and need
                // no check.
                Logging.Error(CLASSNAME, "RegisterNewFolder", ResultCode.InvalidArgument.ToString());
                return ResultCode.InvalidArgument;
            }

            //引数ログ
            Logging.Info(CLASSNAME, "RegisterNewFolder", Logging.Args(Logging.Str(parentFolderRef.TargetPath), makedFolderType.ToString(),
                folderDispName, folderPath, registOption));

            // parentFolder is the parent's design entry, makeFolder the Folder object built here,
            // and sourceFolder the parent's live Folder object; sourceFolder stays null when the
            // parent is a virtual folder.
            FolderManageInfo parentFolder = null;
            Folder makeFolder = null;
            Folder sourceFolder = null;

            //カスタムフォルダならば親フォルダを取得しておく
            if (IsVirtualFolder(parentFolderRef.FolderType) == false)
            {
                // Only a non-virtual parent has a Folder object in the structure; it is passed to
                // MakePCFolderObject and LoadAllWorkItems as the new folder's parent.
                sourceFolder = GetFolder(parentFolderRef.IDString);
                if (sourceFolder == null)
                {
                    Logging.Error(CLASSNAME, "RegisterNewFolder", "Get source folder:" + Logging.Str(parentFolderRef.TargetPath));
                    // A non-virtual parent that is missing from the structure ends the call here,
                    // before the design is read or changed.
                    return ResultCode.GetParentFolderObjectFail;
                }

            }

            // 親フォルダのオプション管理情報を取得する
            if ((parentFolderRef.FolderType == FolderType.CustomFolder) || (parentFolderRef.FolderType == FolderType.SubFolder))
            {
                // Custom folders and subfolders are looked up in the design by their ID string;
                // any other parent is looked up by its FolderType alone.
                parentFolder = folderDesignFacade.GetFolder(parentFolderRef.IDString);
            }
            else
            {
                parentFolder = folderDesignFacade.GetFolder(parentFolderRef.FolderType);
            }

            //親フォルダがなければ失敗する
            if (parentFolder == null)
            {
                Logging.Error(CLASSNAME, "RegisterNewFolder", "GetCfgFdFolder");
                return ResultCode.GetFolderSettingInfoFail;
            }

            /// 対象とするファイルの種類.
            FoldersTargetFile targetType = FoldersTargetFile.Unknown;
            // The file kind follows the parent entry's InnerType: MyDocument or DocumentTray gives
            // Document, and every other type gives Dictation. For example, a folder added under
            // DocumentTray is scanned for document files.
            if ((parentFolder.InnerType == FolderType.MyDocument) || (parentFolder.InnerType == FolderType.DocumentTray))
            {
                targetType = FoldersTargetFile.Document;
            }
            else
            {
                targetType = FoldersTargetFile.Dictation;
            }

            //対象ファイルから拡張子リストを取得する
            ArrayList extentions;
            // The extension list for targetType is used twice below, to build the Folder object
            // and to load its work items. If it can't be read, the call returns
            // GetParentFolderObjectFail before the design is touched.
            if (this.GetSupportExtensions(targetType, out extentions) == false)
            {
                Logging.Error(CLASSNAME, "RegisterNewFolder", "GetSupportExtensions");
                return ResultCode.GetParentFolderObjectFail;
            }

            // registedMng is the design entry of the folder being registered; its SubFolders list
            // drives the recursive registration further down.
            FolderManageInfo registedMng = null;

            //オプション管理情報に登録する場合
            using (OptionUsing option = new OptionUsing())
            {
                // With registOption true, a new design entry is added under the parent's folder
                // type and read back by the inner ID that AddFolder returns. With false, the
                // folder must already be in the design and is found by its path, as in the
                // recursive calls for subfolders.
                if (registOption)
                {
                    //管理情報の内部ID
                    uint innerID = OPTIONMNG_FOLDER_TYPE_INVALID;

                    // innerID starts at OPTIONMNG_FOLDER_TYPE_INVALID and is replaced through the
                    // out parameter; the next lookup uses whatever value comes back.
                    this.folderDesignFacade.AddFolder(out innerID, parentFolder.FolderType, folderPath, folderDispName, registSubFolder);

                    //登録したフォルダの情報を取得する
                    registedMng = folderDesignFacade.GetFolder(innerID);
                }
                else
                {
                    //オプション管理情報から未登録フォルダの情報を取得する
                    registedMng = folderDesignFacade.GetFolder(folderPath);
                }
            }

            //オプション管理情報もしくは追加分のフォルダの情報が取得できない場合
            if (registedMng == null)
            {
                // No Folder object exists yet at this point, so there is no watch to resume before
                // returning.
                Logging.Error(CLASSNAME, "RegisterNewFolder", "No FolderInfo");
                return ResultCode.GetFolderSettingInfoFail;
            }

            // フォルダオブジェクトのインスタンスを生成し管理構造に登録する
            if (MakePCFolderObject(folderPath, targetType, makedFolderType, sourceFolder, extentions, true, out makeFolder) == false)
            {
                // MakePCFolderObject returns makeFolder through its out parameter. On failure the
                // method returns before the try block, so SuspendWatch and ResumeWatch are never
                // called on a null object.
                Logging.Error(CLASSNAME, "RegisterNewFolder", "MakePCFolderObject");
                return ResultCode.GetParentFolderObjectFail;
            }

            // 監視の開始とフォルダ状態の更新
            // フォルダが変更された WorkItem 情報の追加
            bool result = true;
            // Watching stays suspended while work items are loaded, the folder is added and its
            // subfolders are registered. The finally block resumes it on every exit, including an
            // exception from a recursive call.
            makeFolder.SuspendWatch();
            try
            {

            // LoadAllWorkItems reads the folder's existing files with the same targetType and
            // extensions. Any result other than Success sets result to false, and the folder is
            // never added to the structure.
            if (this.LoadAllWorkItems(makeFolder, sourceFolder,targetType,extentions) == ResultCode.Success)
            {
                // The parent check and SetManagedFolder happen under one PCFolderRootSync lock.
                // UnregistSubFolders and DeleteFolder remove folders under the same lock, so they
                // cannot remove the parent between the check and the insert.
                lock (this.PCFolderRootSync)
                {
                    // サブフォルダの場合は直属の親フォルダが存在するか確認する。
                    if ((makedFolderType == FolderType.SubFolder) && (this.GetFolder(parentFolderRef.IDString) == null))
                    {
                        //フォルダ構造から直属の親フォルダが取得できない場合は管理フォルダに登録しない
                        result = false;
                    }

                    // result can only be false here when a subfolder's direct parent has left the
                    // structure; a custom folder skips that check.
                    if (result)
                    {
                        // フォルダオブジェクトを管理構造に登録する
                        this.SetManagedFolder(makeFolder);
                    }
                }
            }
            else
            {
                // When the work-item load fails, subfolders are not registered either, and the
                // method returns RegistFolderFailError.
                result = false;
            }

            //フォルダ登録に成功した場合
            if (result)
            {
                //サブフォルダを登録する場合
                if (registSubFolder && (registedMng.SubFolders.Count > 0))
                {
                    // A reference to the folder just registered becomes the parent reference for
                    // every child, so each child's own parent check under the lock finds this
                    // folder.
                    FolderReference makeFolderRef = null;

                    this.CreateFolderReference(out makeFolderRef, makeFolder);

                    //下層フォルダまで再帰的に登録する
                    foreach (uint subFolderId in registedMng.SubFolders)
                    {
                        // Subfolder IDs come from this folder's design entry, and IDs that no
                        // longer resolve to an entry are skipped.
                        FolderManageInfo subFolder = folderDesignFacade.GetFolder(subFolderId);

                        if (subFolder != null)
                        {
                            // Each child is registered as a SubFolder with registOption false,
                            // because its entry is already in the design, and with the same
                            // registSubFolder flag, so the recursion walks the whole design tree.
                            // A child's result code does not change this folder's result.
                            this.RegisterNewFolder(makeFolderRef, FolderType.SubFolder, subFolder.FolderName, subFolder.FolderPath,
                                false, registSubFolder);
                        }
                    }
                }

            }

            }
            finally
            {
            // This folder's watch restarts only after all its descendants have been registered by
            // the recursive calls.
            makeFolder.ResumeWatch();
            }
            //処理結果
            if (result == false)
            {
                // Any failure after the Folder object was built is reported as
                // RegistFolderFailError, whichever step failed.
                return ResultCode.RegistFolderFailError;
            }
            else
            {
                return ResultCode.Success;
            }
        }

        #region FolderWatch
        /// <summary>
        /// 配下フォルダの監視停止および再開
        /// </summary>
        /// <param name="targetFolderPath">対象フォルダのパス</param>
        /// <param name="suspend">監視停止:true 監視再開:false</param>
        internal void SubFoldersFolderWatch(string targetFolderPath, bool suspend)
        {
            //対象フォルダ配下のフォルダパス
            List<string> underTargetList = null;

            // オブジェクト変数初期化
            Folder folder = null;

            // 対象フォルダ配下のフォルダパス取得
            GetContainedUnderTargetFolder(targetFolderPath, out underTargetList);
            // GetContainedUnderTargetFolder fills the list with path keys under the target; it can
            // include the target itself, as the comparison below shows. A null or empty list means
            // there is nothing to do.
            if ((underTargetList != null) && (0 < underTargetList.Count))
            {
                lock (this.PCFolderRootSync)
                {
                    foreach (string folderKey in underTargetList)
                    {
                        // The comparison is case-insensitive through ToUpper, so the target itself
                        // is skipped whatever its casing and only descendants are acted on. For
                        // example, with target "C:\Work", the key "c:\work" is skipped and
                        // "C:\Work\Sub" is handled.
                        if (targetFolderPath.ToUpper().CompareTo(folderKey.ToUpper()) != 0)
                        {
                            //取得した下層フォルダのオプション情報に対応するフォルダオブジェクトを参照
                            folder = GetFolder(folderKey);
                            if (folder != null)
                            {
                                // DeleteFolder calls this with true before it unregisters
                                // descendants. If the delete on disk fails, it calls it again with
                                // false after re-entering the subfolders.
                                if (suspend)
                                {
                                    //監視停止
                                    folder.SuspendWatch();
                                }
                                else
                                {
                                    //監視再開
                                    folder.ResumeWatch();
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region UpdateTargetPath
        /// <summary>
        /// 配下フォルダの監視対象移動
        /// </summary>
        /// <param name="oldFolderPath">対象フォルダの旧パス</param>
        /// <param name="newFolderPath">対象フォルダの新パス</param>
        /// <param name="changed">変更された配下のフォルダがあった場合、true</param>
        /// <returns>処理結果</returns>
        internal ResultCode UpdateSubFoldersTargetPath(string oldFolderPath, string newFolderPath, out bool changed)
        {
            // changed is set before validation so the out parameter is assigned on every return,
            // including InvalidArgument.
            changed = false;

            //パラメータチェック
            if (string.IsNullOrEmpty(oldFolderPath) || string.IsNullOrEmpty(newFolderPath))
            {
                Logging.Error(CLASSNAME, "UpdateSubFoldersTargetPath", ResultCode.InvalidArgument.ToString());
                return ResultCode.InvalidArgument;
            }

            //引数ログ
            Logging.Info(CLASSNAME, "UpdateSubFoldersTargetPath", Logging.Args(oldFolderPath, newFolderPath));

            //配下フォルダーパスリスト
            List<string> underTargetList = null;

            // オブジェクト変数初期化
            Folder oldFolder = null;
            // These variables are reused on each pass through the loop; newFolder is reset to null
            // before each MakePCFolderObject call.
            string newMakeFolderPath = "";
            Folder newFolder = null;

            // 移動対象フォルダ配下のフォルダパス取得
            this.GetContainedUnderTargetFolder(oldFolderPath, out underTargetList);
            // The list is built from oldFolderPath, meaning the folders still registered at the
            // old location. The moved folder itself is skipped by the case-insensitive comparison
            // below, so only its descendants are rebuilt.
            if ((underTargetList != null) && (0 < underTargetList.Count))
            {
                foreach (string folderKey in underTargetList)
                {
                    if (oldFolderPath.ToUpper().CompareTo(folderKey.ToUpper()) != 0)
                    {
                        //取得した下層フォルダのオプション情報に対応するフォルダオブジェクトを参照
                        oldFolder = GetFolder(folderKey);
                        // A key with no Folder object is logged and skipped; the loop goes on, and
                        // the method still returns Success.
                        if (oldFolder == null)
                        {
                            Logging.Error(CLASSNAME, "UpdateSubFoldersTargetPath", "Get source folder:" + folderKey);
                        }
                        else
                        {
                            // フォルダ監視を終了し、
                            // フォルダ情報管理用テーブルリストから終了したフォルダ操作を削除
                            oldFolder.Terminate();
                            // Terminate ends the old object's watching before any replacement
                            // exists; changed becomes true as soon as one descendant is handled.
                            changed = true;

                            lock (this.PCFolderRootSync)
                            {
                                if ((newFolderPath == null || newFolderPath == ""))
                                {
                                    this.RemoveManagedFolder(oldFolder);
                                    oldFolder = null;
                                    continue;
                                }

                                // 新しい場所でのフォルダパス
                                newMakeFolderPath = newFolderPath + oldFolder.TargetPath.Substring(oldFolderPath.Length);

                                // フォルダオブジェクトを生成し、管理構造へ登録する
                                newFolder = null;
                                // The new path keeps the part of the old path after oldFolderPath.
                                // With oldFolderPath "D:\A", newFolderPath "E:\B" and a descendant
                                // at "D:\A\X\Y", Substring(4) gives "\X\Y", so the new object is
                                // made at "E:\B\X\Y". Target type, folder type, parent and
                                // extensions are copied from the old object.
                                MakePCFolderObject(newMakeFolderPath,
                                    oldFolder.TargetType,
                                    oldFolder.MyFolderType,
                                    oldFolder.ParentFolder,
                                    oldFolder.Extentions,
                                    true,
                                    out newFolder);

                                // The old object's workItemSync is taken inside PCFolderRootSync,
                                // so the lock order here is the root lock first, then the folder's
                                // work items.
                                lock (oldFolder.workItemSync)
                                {
                                    // WorkItem ハッシュと WorkItem XML ファイル更新
                                    if (oldFolder.WorkItems != null)
                                    {
                                        // The new object gets a fresh dictionary. Each existing
                                        // WorkItemProperties instance moves into it after its
                                        // FolderPath is set to the new location.
                                        newFolder.WorkItems = new Dictionary<string, WorkItemProperties>();
                                        foreach(KeyValuePair<string, WorkItemProperties> pair in oldFolder.WorkItems)
                                        {
                                            pair.Value.FolderPath = newFolder.TargetPath;
                                            // Each work item's management XML is locked, reloaded,
                                            // given the new folder path, validated and saved. If
                                            // LoadFromManageFile returns false, the file is left
                                            // as it is, but the item is still added to the new
                                            // dictionary.
                                            DictationXMLLib.DictationXML xml = new DictationXMLLib.DictationXML(pair.Value.FilePath);
                                            xml.Lock();
                                            try
                                            {
                                            if (xml.LoadFromManageFile())
                                            {
                                                xml.FolderPath = pair.Value.FolderPath;
                                                xml.ValidateDictationXML("UpdateSubFoldersTargetPath");
                                                xml.Save(pair.Value);
                                            }
                                            }
                                            finally
                                            {
                                            // Unlock sits in finally, so an exception while
                                            // loading or saving does not leave the XML locked.
                                            xml.Unlock();
                                            }

                                            // The key is computed by GetHashKey after FolderPath
                                            // was changed above.
                                            newFolder.WorkItems[pair.Value.GetHashKey()] = pair.Value;
                                        }
                                    }
                                }

                                // The old object is swapped out and the new one put in while the
                                // root lock is still held. UpdateVoiceFolderPath then points voice
                                // files at the new object's path.
                                this.RemoveManagedFolder(oldFolder);
                                this.SetManagedFolder(newFolder);

                                //VoiceFileの参照先フォルダを移動したパスに変更
                                this.UpdateVoiceFolderPath(newFolder);
                            }
                        }
                    }
                }
            }

            // Success is returned even when some descendants had no Folder object; callers use
            // changed to learn whether anything was moved.
            return ResultCode.Success;
        }
        #endregion

        #region UnregistSubFolders
        /// <summary>
        /// 下層フォルダ登録解除関数
        /// </summary>
        /// <param name="targetFolder">対象フォルダフォルダパス</param>
        /// <param name="afterOptionSetting">true の場合 オプション設定変更時の追加または削除による処理</param>
        /// <returns>処理結果</returns>
        internal ResultCode UnregistSubFolders(string targetFolder, bool afterOptionSetting)
        {
            // This overload uses unregTarget false, so the target itself stays registered, and
            // linkDelete true, so link paths in the work-item XML are cleared.
            return this.UnregistSubFolders(targetFolder, false, true, afterOptionSetting);
        }

        /// <summary>
        /// 下層フォルダ登録解除関数
        /// </summary>
        /// <param name="targetFolder">対象フォルダフォルダパス</param>
        /// <param name="unregTarget">削除対象を含めて登録解除する際は true</param>
        /// <param name="linkDelete">DictationXMLのリンクパスに空文字をセットする場合true</param>
        /// <param name="afterOptionSetting">true の場合 オプション設定変更時の追加または削除による処理</param>
        /// <returns>処理結果</returns>
        internal ResultCode UnregistSubFolders(string targetFolder, bool unregTarget, bool linkDelete, bool afterOptionSetting)
        {
            // Passing null for terminateList makes each unregistered folder terminated rather than
            // suspended.
            return this.UnregistSubFolders(targetFolder, unregTarget, linkDelete, afterOptionSetting, null);
        }

        /// <summary>
        /// 下層フォルダ登録解除関数
        /// </summary>
        /// <param name="targetFolder">対象フォルダフォルダパス</param>
        /// <param name="unregTarget">削除対象を含めて登録解除する際は true</param>
        /// <param name="linkDelete">DictationXMLのリンクパスに空文字をセットする場合true</param>
        /// <param name="afterOptionSetting">true の場合 オプション設定変更時の追加または削除による処理</param>
        /// <param name="terminateList">監視を終了したフォルダリスト、監視中なら中断したフォルダリスト nullのとき終了</param>
        /// <returns>処理結果</returns>
        internal ResultCode UnregistSubFolders(string targetFolder, bool unregTarget, bool linkDelete, bool afterOptionSetting, List<Folder> terminateList)
        {
            // exceptPath is passed as an empty string.
            return this.UnregistSubFolders(targetFolder, unregTarget, linkDelete, afterOptionSetting, terminateList, "");
        }

        /// <summary>
        /// 下層フォルダ登録解除関数
        /// </summary>
        /// <param name="targetFolder">対象フォルダフォルダパス</param>
        /// <param name="unregTarget">削除対象を含めて登録解除する際は true</param>
        /// <param name="linkDelete">DictationXMLのリンクパスに空文字をセットする場合true</param>
        /// <param name="afterOptionSetting">true の場合 オプション設定変更時の追加または削除による処理</param>
        /// <param name="terminateList">監視を終了したフォルダリスト、監視中なら中断したフォルダリスト nullのとき終了</param>
        /// <param name="exceptPath">オプション管理情報からフォルダを削除しないフォルダパス</param>
        /// <returns>処理結果</returns>
        internal ResultCode UnregistSubFolders(string targetFolder, bool unregTarget, bool linkDelete, bool afterOptionSetting, List<Folder> terminateList, string exceptPath)
        {
            //パラメータチェック
            if (targetFolder == null)
            {
                // Only a null target is refused; an empty string is passed on to
                // GetContainedUnderTargetFolder.
                Logging.Error(CLASSNAME, "UnregistSubFolders", ResultCode.InvalidArgument.ToString());
                return ResultCode.InvalidArgument;
            }

            //引数ログ
            Logging.Info(CLASSNAME, "UnregistSubFolders", Logging.Args(targetFolder));

            //配下フォルダーパスリスト
            List<string> underTargetList = null;

            // オブジェクト変数初期化
            Folder folder = null;

            // 対象フォルダ配下のフォルダパス取得
            this.GetContainedUnderTargetFolder(targetFolder, out underTargetList);
            if ((underTargetList != null) && (0 < underTargetList.Count))
            {
                foreach (string folderKey in underTargetList)
                {
                    // With unregTarget true every key is handled, the target included. Otherwise
                    // the target is skipped by a case-insensitive match, and only descendants are
                    // unregistered.
                    if (unregTarget || (folderKey.ToUpper().CompareTo(targetFolder.ToUpper()) != 0))
                    {
                        //取得した下層フォルダのオプション情報に対応するフォルダオブジェクトを参照
                        folder = GetFolder(folderKey);
                        if (folder == null)
                        {
                            Logging.Error(CLASSNAME, "UnregistSubFolders", "Get source folder:" + folderKey);
                        }
                        else
                        {
                            // フォルダ監視を終了し、
                            // フォルダ情報管理用テーブルリストから終了したフォルダ操作を削除
                            if (terminateList != null)
                            {
                                // When the caller passes a list, folders are only suspended and
                                // added to it for the caller to deal with. With no list, each
                                // folder is terminated at once.
                                folder.SuspendWatch();
                                terminateList.Add(folder);
                            }
                            else
                            {
                                folder.Terminate();
                            }

                            // Link clearing, removal from the structure and the design cleanup run
                            // under PCFolderRootSync, one folder at a time.
                            lock (this.PCFolderRootSync)
                            {
                                if (linkDelete)
                                {
                                    // WorkItem ファイルのリンクを削除
                                    if (folder.WorkItems != null)
                                    {
                                        foreach (KeyValuePair<string, WorkItemProperties> pair in folder.WorkItems)
                                        {
                                            // Only work items with a non-empty LinkFilePath are
                                            // rewritten. If LoadFromManageFile fails, that XML
                                            // file is left unchanged.
                                            if (!string.IsNullOrEmpty(pair.Value.LinkFilePath))
                                            {
                                                DictationXMLLib.DictationXML xml = new DictationXMLLib.DictationXML(pair.Value.FilePath);
                                                xml.Lock();
                                                try
                                                {
                                                if (xml.LoadFromManageFile())
                                                {
                                                    xml.LinkFilePath = string.Empty;
                                                    xml.ValidateDictationXML("UnregistSubFolders");
                                                    xml.Save(pair.Value);
                                                }
                                                }
                                                finally
                                                {
                                                // Unlock is in finally, so a failing validate or
                                                // save does not leave the XML locked.
                                                xml.Unlock();
                                                }
                                            }
                                        }
                                    }
                                }

                                // フォルダオブジェクトを管理構造から削除する
                                this.RemoveManagedFolder(folder);

                                //オプション設定変更時でない場合
                                if (!afterOptionSetting)
                                {
                                    //オプション管理情報から下層フォルダの情報を削除する
                                    if (exceptPath != "" && folderKey != exceptPath)
                                    {
                                        this.folderDesignFacade.RemoveFolder(folderKey, false);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Lookup failures for single folders are only logged; once the argument check passes,
            // the result is always Success.
            return ResultCode.Success;
        }
        #endregion

        #region DeleteFolder
        /// <summary>
        /// フォルダ削除関数
        /// </summary>
        /// <param name="targetFolderRef">対象フォルダ削除ID</param>
        /// <param name="afterOptionSetting">true の場合 オプション設定変更時の追加または削除による処理</param>
        /// <param name="commandSpec">処理委譲先のリモーティングコマンド集で自身の実装に依存するものを返す</param>
        /// <returns>処理結果</returns>
        internal ResultCode DeleteFolder(FolderReference targetFolderRef, bool afterOptionSetting, out CommandSpecification commandSpec)
        {
            // 非同期で委譲する場合に必要になるが現状は同期です。
            commandSpec = new CommandSpecification(true, AsyncCommand.Unknown);

            //パラメータチェック
            if (targetFolderRef == null)
            {
                Logging.Error(CLASSNAME, "DeleteFolder", ResultCode.InvalidArgument.ToString());
                return ResultCode.InvalidArgument;
            }

            //削除できるのはカスタムフォルダまたはサブフォルダのみ
            if ((targetFolderRef.FolderType != FolderType.CustomFolder) && (targetFolderRef.FolderType != FolderType.SubFolder))
            {
                // Only custom folders and subfolders can be deleted. Any other type is refused
                // with GetFolderSettingInfoFail before anything is logged or looked up.
                Logging.Error(CLASSNAME, "DeleteFolder", ResultCode.GetFolderSettingInfoFail.ToString());
                return ResultCode.GetFolderSettingInfoFail;
            }

            //引数ログ
            Logging.Info(CLASSNAME, "DeleteFolder", Logging.Args(Logging.Str(targetFolderRef.TargetPath), afterOptionSetting));

            // 削除対象フォルダのフォルダオブジェクト
            Folder deleteFolder = null;

            //フォルダパス取得用
            deleteFolder = GetFolder(targetFolderRef.IDString);
            // The live Folder object supplies the TargetPath and OfflinePath used below; without
            // it nothing is deleted.
            if (deleteFolder == null)
            {
                Logging.Error(CLASSNAME, "DeleteFolder", "Get source folder:" + Logging.Str(targetFolderRef.TargetPath));
                return ResultCode.GetFolderSettingInfoFail;
            }

            //フォルダ削除可否チェック
            if (this.CanDeleted(targetFolderRef) == false)
            {
                // This check and those above run before the cursor changes, so these early returns
                // leave the cursor as it was.
                Logging.Error(CLASSNAME, "DeleteFolder", "Can't Deleted");
                return ResultCode.ErrorDictationFolderDeleting;
            }

            // The previous cursor is saved here and restored before every later return, including
            // the offline, delete-failure and design-removal paths.
            Cursor preCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            // フォルダオフラインチェック
            if (!UtilityLib.FolderAccessChecker.GetInstance().IsOnline(deleteFolder.TargetPath))
            {
                // A path that FolderAccessChecker reports as offline is refused with
                // ErrorNetworkPath before any folder is suspended or unregistered.
                Cursor.Current = preCursor;
                Logging.Error(CLASSNAME, "DeleteFolder", "Offline");
                return ResultCode.ErrorNetworkPath;
            }

            //リンク変更吹き出し対象を取得しておく
            List<DictationReference> linkRefs;
            // The transcription-tray dictations tied to this folder's ID are collected now, while
            // the folder and its links still exist. They are notified with NotifyType.Delete at
            // the end.
            this.GetDictationOfTranscriptionTray(targetFolderRef.IDString, out linkRefs);



            #region フォルダオブジェクトをビューから非表示
            // Descendant watches are suspended first. Descendants are then unregistered with
            // unregTarget and linkDelete false and no terminateList, so each is terminated. Voice
            // files under the path are closed in all players before the directory is deleted.
            SubFoldersFolderWatch(deleteFolder.TargetPath, true);

            //配下フォルダを登録解除する
            UnregistSubFolders(targetFolderRef.IDString, false, false, afterOptionSetting);

            //音声ファイルをクローズする
            Player.CloseDictationWithAllPlayer(deleteFolder.TargetPath);

            #endregion

            lock (this.PCFolderRootSync)
            {
                #region フォルダとオプション情報削除
                //存在するなら
                try
                {
                    // The folder's own watch is suspended before the delete. A directory that no
                    // longer exists on disk is not an error, and the method goes on to clear the
                    // design and links.
                    deleteFolder.SuspendWatch();

                    //物理フォルダ削除
                    //win32-api を使用する関数では NTFS ファイルシステム上の最大パス長は 32,767 文字と記載されているが現在の API では NTFSのネイティブサポート上は255で制限されてしまう。
                    if (Directory.Exists(deleteFolder.TargetPath))
                    {
                        // Directory.Delete with true removes all files and subdirectories; any
                        // exception it throws goes to the catch below.
                        Directory.Delete(deleteFolder.TargetPath, true);
                    }
                }
                catch (Exception e)
                {
                    // On failure, the folder's own watch is resumed and its subfolders are
                    // re-entered by folder type through EntryFoldersToPCFolderRoot. The design
                    // entry and the folder object stay in place, and the method returns
                    // FolderDeleteFail.
                    Logging.Error(CLASSNAME, "DeleteFolder", string.Empty, e);
                    deleteFolder.ResumeWatch();

                    // The subfolders unregistered above are entered again from the folder design.
                    foreach (FolderManageInfo sub in this.folderDesignFacade.GetSubFolders(this.folderDesignFacade.GetFolder(targetFolderRef.IDString).FolderType))
                    {
                        EntryFoldersToPCFolderRoot(sub.FolderType);
                    }

                    //配下フォルダを監視再開
                    SubFoldersFolderWatch(deleteFolder.TargetPath, false);
                    Cursor.Current = preCursor;
                    return ResultCode.FolderDeleteFail;
                }

                // This runs only after the delete on disk succeeded, and it receives the folder's
                // OfflinePath.
                DeleteUnusedOfflineSubFolders(deleteFolder.OfflinePath);

                // 設定変更時に呼ばれた場合にはスキップ
                if (!afterOptionSetting)
                {
                    // オプション管理情報から削除
                    using (OptionUsing option = new OptionUsing())
                    {
                        // If this removal fails, the method returns GetParentFolderObjectFail
                        // while the folder object is still in the managed structure.
                        if (this.folderDesignFacade.RemoveFolder(targetFolderRef.IDString, false) != ResultCode.Success)
                        {
                            Cursor.Current = preCursor;
                            Logging.Error(CLASSNAME, "DeleteFolder", "RemoveCfgFdFolder");
                            return ResultCode.GetParentFolderObjectFail;
                        }
                    }
                }
                #endregion

                // フォルダオブジェクトを管理構造から削除する
                this.RemoveManagedFolder(deleteFolder);

                // Voice files linking into this folder get an empty target. linkChanged reports
                // whether any link changed, and backed below does the same for restored originals.
                bool linkChanged = false;
                //リンクを持つ音声ファイルを参照先が無くなるので、クリアする
                this.UpdateLinkedItemTargetPath(targetFolderRef.IDString, string.Empty, true, out linkChanged);


                //フォルダを移動したことに伴ってオリジナルがなくなった音声ファイルを元に戻す
                bool backed = false;
                // Voice files whose original location was this folder are restored. Either flag
                // being true triggers ChangedItemNotice below.
                this.UpdateOriginalLocation(targetFolderRef.IDString, string.Empty, true, out backed);


                // オプション設定変更時に呼ばれた場合にはスキップ
                if (!afterOptionSetting)
                {
                    //フォルダツリーの更新を通知
                    List<FolderReference> deleteRefs = new List<FolderReference>();
                    deleteRefs.Add(targetFolderRef);

                    // Outside option-setting changes, the deleted reference is announced as a
                    // one-element list, and the access-check folders are updated afterwards.
                    SyncNotify syncNotify = new SyncNotify();
                    syncNotify.DeleteFolderNotice(deleteRefs);

                    //リンク情報が更新された場合
                    if (linkChanged || backed)
                    {
                        syncNotify.ChangedItemNotice();
                    }

                    //アクセスチェック対象フォルダとポーリングスレッド再開の指示を行う.
                    UpdateAccessCheckFolder();
                }
            }

            #region フォルダオブジェクト削除
            // フォルダ削除処理の終了：フォルダオブジェクトのリソースを開放する
            if (deleteFolder != null)
            {
                // Terminate runs outside the root lock, after the object has left the structure.
                // deleteFolder cannot be null here, because a null lookup returned earlier.
                deleteFolder.Terminate();
            }
            #endregion

            // The tray references collected before deletion are notified only after the folder and
            // its links are gone.
            NotifyTranscriptionTray(linkRefs, NotifyType.Delete);

            Cursor.Current = preCursor;
            return ResultCode.Success;
        }
        #endregion

        #region AddFolder
        /// <summary>
        /// フォルダ追加
        /// </summary>
        /// <param name="parentFolderRef">親フォルダ情報</param>
        /// <param name="folderPath">パス</param>
        /// <param name="afterOptionSetting">true の場合 オプション設定変更時の追加または削除による処理</param>
        /// <param name="commandSpec">処理委譲先のリモーティングコマンド集で自身の実装に依存するものを返す</param>
        /// <returns>処理結果</returns>
        internal ResultCode AddFolder(FolderReference parentFolderRef, string folderPath, bool afterOptionSetting, out CommandSpecification commandSpec)
        {
            // 非同期で委譲する場合に必要になるが現状は同期です。
            commandSpec = new CommandSpecification(true, AsyncCommand.Unknown);

            //パラメータチェック
            if (parentFolderRef == null || folderPath == null)
            {
                Logging.Error(CLASSNAME, "AddFolder", ResultCode.InvalidArgument.ToString());
                return ResultCode.InvalidArgument;
            }

            //カスタム追加不可のフォルダには追加できない
            if (this.folderDesignFacade.IsEnableCustomFolder(parentFolderRef.FolderType) == false)
            {
                // A parent whose type does not allow custom folders is refused before its
                // arguments are logged.
                Logging.Error(CLASSNAME, "AddFolder", ResultCode.GetFolderSettingInfoFail.ToString());
                return ResultCode.GetFolderSettingInfoFail;
            }

            //引数ログ
            Logging.Info(CLASSNAME, "AddFolder", Logging.Args(Logging.Str(parentFolderRef.TargetPath), folderPath));

            // The path is passed through FolderPathPlastic. Its result is what the length, overlap
            // and name checks see and what gets registered.
            folderPath = FolderDesignFacade.FolderPathPlastic(folderPath);
            // フォルダパス文字数超え
            if (UtilityLib.NameAndPathCheck.IsFolderPathTooLong(folderPath))
            {
                Logging.Error(CLASSNAME, "AddFolder", ResultCode.FolderPathTooLong.ToString());
                return ResultCode.FolderPathTooLong;
            }

            //重複登録エラー
            if (this.IsOverlapPath(folderPath))
            {
                // After this check, the display name is taken from the last path element. For a
                // drive root such as "D:\", GetFileName is empty, so the root is used with
                // separators trimmed, giving "D".
                Logging.Error(CLASSNAME, "AddFolder", ResultCode.FolderPathOverlap.ToString());
                return ResultCode.FolderPathOverlap;
            }

            //パスからフォルダ名称を取得する
            string folderName = Path.GetFileName(folderPath);
            //フォルダ名称が未取得なら
            if (string.IsNullOrEmpty(folderName))
            {
                //ルートフォルダを表示名とする
                folderName = Path.GetPathRoot(folderPath).TrimEnd(Path.DirectorySeparatorChar, Path.VolumeSeparatorChar);
            }

            //フォルダ名重複チェック
            if (afterOptionSetting == false)
            {
                //管理対象に同じ名称のフォルダが存在する場合
                if (this.ExistsFolderNameInManagementFolder(folderName))
                {
                    // The name check is skipped when the call comes from an option-setting change.
                    Logging.Error(CLASSNAME, "AddFolder", ResultCode.FolderNameOverlap.ToString());
                    return ResultCode.FolderNameOverlap;
                }
            }

            //カーソルを待機状態にする
            Cursor preCursor = Cursor.Current;
            // RegisterNewFolder is called as a CustomFolder with registOption set to
            // !afterOptionSetting and registSubFolder true. So with afterOptionSetting true, the
            // folder must already be in the design, where it is found by its path.
            Cursor.Current = Cursors.WaitCursor;

            //フォルダ追加のパラメータチェック後、フォルダ登録通知を行い、下層フォルダ登録関数を呼び出す
            ResultCode result = this.RegisterNewFolder(parentFolderRef, FolderType.CustomFolder, folderName, folderPath, !afterOptionSetting, true);
            //フォルダ登録処理が成功した場合
            if (result == ResultCode.Success)
            {
                //アクセスチェック対象フォルダとポーリングスレッド再開の指示を行う.
                UpdateAccessCheckFolder();

                //オプション設定変更の動作に伴わない場合
                if (!afterOptionSetting)
                {
                    // One AddFolderNotice covers the folder and everything registered beneath it.
                    SyncNotify syncNotify = new SyncNotify();
                    //配下のデータも通知するのでサブフォルダの登録は改めては不要
                    syncNotify.AddFolderNotice();
                }

                // 設定対象外の投入口フォルダを追加した場合にはDictationXMLの変更をトレイに通知しない
                FolderManageInfo newFolderMng = this.folderDesignFacade.GetFolder(folderPath);
                // The tray is told about link changes only when the new folder's design entry has
                // a Folder whose uiEnabled is above zero. Here linkRefs is collected by path,
                // while DeleteFolder collects it by ID string.
                if ((newFolderMng != null) && (newFolderMng.Folder != null) && (newFolderMng.Folder.uiEnabled > 0))
                {

                    //リンク変更吹き出しの通知
                    List<DictationReference> linkRefs = new List<DictationReference>();
                    this.GetDictationOfTranscriptionTray(folderPath, out linkRefs);
                    NotifyTranscriptionTray(linkRefs, FileOperationProcessor.NotifyType.Add);
                }
            }

            Cursor.Current = preCursor;
            // A failed registration returns RegisterNewFolder's code unchanged, with no
            // access-check update or notifications.
            return result;
        } 
        #endregion
    }
}

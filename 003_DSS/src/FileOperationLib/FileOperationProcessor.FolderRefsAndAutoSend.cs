/*
 * Builds FolderReference objects from folder option records, folder paths or folder type IDs
 * through folderDesignFacade, turns full paths into option-relative or virtual display paths, and
 * assigns numeric folder IDs, using a notified-name table and a running counter for device folders
 * the facade does not track. The auto-send part reads a folder's FTP or e-mail options, tests the
 * main profile and then an enabled alternative through the shared TransferOperationExec instance,
 * and may ask the user to choose or confirm. GetFolderAutoSendOutFolderType picks the channel,
 * GetSendReservationInfofromFolderAutoSend builds the Delivery, and ReservationSendOutBox moves an
 * item into the outbox under two nested locks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using OptionManagement;

using DSS.CommonGUILib;
using DSS.DictationLib;
using DSS.FolderLib;
using DSS.GUIResourceLib;
using DSS.FileOperationLib.Log;
using System.Media;
using TransferOperation = DSS.TransferOperationLib;

namespace DSS.FileOperationLib
{
    internal partial class FileOperationProcessor
    {
        #region Other SubRoutines

        /// <summary>
        /// オプション情報よりFolderReference を生成
        /// </summary>
        /// <param name="folderRef">[out] FolderReference</param>
        /// <param name="cfgFolder">CfgFdFolder(in)</param>
        /// <returns>0:ok</returns>
        /// <returns>-99999:生成に失敗</returns>
        /// <returns>-99998:生成失敗序務データの整合性不正：folder.TargetPath is empty or null.</returns>
        /// <returns>-99997:生成失敗不正なデータ：folderRef is null.</returns>
        /// <Method>成功した場合のみ、folderRef パラメータに、参照が格納されて返る。</Method>
        internal ResultCode CreateFolderReference(out FolderReference folderRef, CfgFdFolder cfgFolder)
        {
            // The out parameter is cleared first so that every early return and every failure
            // leaves the caller with null; a reference is handed back only together with OK.
            folderRef = null;
            // A missing option record is logged and rejected before the try block, so it is
            // reported as ErrUnexpected rather than the ErrGeneral used for exceptions below.
            if (cfgFolder == null)
            {
                Logging.Error(CLASSNAME, "CreateFolderReference", ResultCode.ErrUnexpected.ToString());
                return ResultCode.ErrUnexpected;
            }
            // Stays ErrGeneral if anything inside the try block throws; only reaching the end of
            // the block turns it into OK.
            ResultCode resultCode = ResultCode.ErrGeneral;
            try
            {
                // フォルダタイプを取得する
                FolderType type = this.folderDesignFacade.GetInnerFolderType(cfgFolder.uiType);
                // フォルダ参照を生成する
                if (IsVirtualFolder(cfgFolder.uiType))
                {
                    // 受信、受信済み、送信、送信済みフォルダの場合
                    if (IsPathChangeableFolder(type))
                    {
                        // デバイスフォルダでもパスを持つフォルダの場合
                        string path = this.folderDesignFacade.PathFromOption(cfgFolder.strPath);// DSSPath形式に変更
                        // Virtual folders whose location can be changed keep a path, converted
                        // from the option's stored form by PathFromOption, alongside their inner
                        // type.
                        folderRef = new FolderReference(path, type);
                    }
                    else
                    {
                        // Other virtual folders are identified by their inner type alone and carry
                        // no path.
                        folderRef = new FolderReference(type);
                    }
                }
                else
                {
                    // フォルダの場合
                    string path = this.folderDesignFacade.PathFromOption(cfgFolder.strPath);// DSSPath形式に変更
                    // Ordinary folders get the converted path, the inner type and the raw option
                    // uiType as an integer ID, the same value GetFolderID later returns for custom
                    // and sub folders.
                    folderRef = new FolderReference(path, type, (int)cfgFolder.uiType);
                }
                // 自動暗号化、所有者ID等のフォルダ属性情報をコピーする
                CopyFolderDataFromOption(cfgFolder, folderRef);
                // XMLタグ要素の種類をコピーする
                folderRef.TypeInXML = (uint)((cfgFolder.uiType >= 4000u
                                           &&
                                              cfgFolder.uiType < 10000u)
                               ? (int)cfgFolder.uiType    // カスタムフォルダ
                               : 0); // スタンダートフォルダ
                // OK is set only after the attribute copy and the XML type assignment have both
                // finished; uiType 4005 gives TypeInXML 4005, while uiType 10 or 10000 gives 0.
                resultCode = ResultCode.OK;
            }
            catch (Exception e)
            {
                // The exception is logged and swallowed; the caller sees ErrGeneral, and folderRef
                // may already hold a partly filled reference at this point.
                Logging.Error(CLASSNAME, "CreateFolderReference", string.Empty, e);
            }
            return resultCode;
        }

        /// <summary>
        /// フォルダオブジェクト(一部の原本フォルダに対する論理フォルダ(表示フォルダ))よりFolderReference を生成
        /// </summary>
        /// <param name="folderRef">[out] FolderReference</param>
        /// <param name="folder">フォルダオブジェクト(in)</param>
        /// <returns>0:ok</returns>
        /// <returns>-99999:生成に失敗</returns>
        /// <returns>-99998:生成失敗序務データの整合性不正：folder.TargetPath is empty or null.</returns>
        /// <returns>-99997:生成失敗不正なデータ：folderRef is null.</returns>
        /// <Method>成功した場合のみ、folderRef パラメータに、参照が格納されて返る。</Method>
        internal ResultCode CreateFolderReference(out FolderReference folderRef, Folder folder)
        {
            // Cleared before the null check so the out parameter is assigned on the early return
            // too.
            folderRef = null;
            if (folder == null)
            {
                // Unlike the option-record overload, a null folder is returned as ErrUnexpected
                // without being logged.
                return ResultCode.ErrUnexpected;
            }
            // Only the folder's TargetPath is used, so the result is the same as building the
            // reference straight from that path.
            return CreateFolderReference(out folderRef, folder.TargetPath);
        }

        /// <summary>
        /// フォルダパスよりFolderReference を生成
        /// </summary>
        /// <param name="folderRef">[out] FolderReference</param>
        /// <param name="folderPath">フォルダパス(in)</param>
        /// <returns>0:ok</returns>
        /// <returns>-99999:生成に失敗</returns>
        /// <returns>-99998:生成失敗序務データの整合性不正：folder.TargetPath is empty or null.</returns>
        /// <returns>-99997:生成失敗不正なデータ：folderRef is null.</returns>
        /// <Method>成功した場合のみ、folderRef パラメータに、参照が格納されて返る。</Method>
        internal ResultCode CreateFolderReference(out FolderReference folderRef, string folderPath)
        {
            // A path known to the facade yields management info whose FolderType is the numeric ID
            // understood by the uint overload.
            FolderManageInfo info = this.folderDesignFacade.GetFolder(folderPath);
            ResultCode resultCode = ResultCode.ErrGeneral;
            // Cleared after the lookup but before any branch, so a failed lookup always hands back
            // null.
            folderRef = null;
            if (info != null)
            {
                // Delegates to the type-ID overload, which also copies option attributes, folder
                // name and XML type.
                resultCode = CreateFolderReference(out folderRef, info.FolderType);
            }
            else
            {
                // デバイスフォルダでかつ、接続されていないデバイスの配下
                if (IsDeviceFolder(folderPath))
                {
                    // Fallback for device folders the facade does not know, such as those under a
                    // device that is not connected; the folder object found by path supplies the
                    // type.
                    Folder folder = GetFolder(folderPath);
                    if (folder != null)
                    {
                        // GetFolderID takes its device-drive branch here and may register a new
                        // generated ID for the folder's last path segment.
                        int IDint = GetFolderID(folder.TargetPath);

                        // The reference is built from the given path, the folder's own type and
                        // the generated ID; no option attributes are copied in this branch.
                        folderRef = new FolderReference(folderPath, folder.MyFolderType, IDint, true);
                        resultCode = ResultCode.OK;
                    }
                }
            }
            // ErrGeneral is returned when the path is neither known to the facade nor resolvable
            // as a device folder.
            return resultCode;
        }

        /// <summary>
        /// フォルダタイプよりFolderReference を生成
        /// </summary>
        /// <param name="folderRef">[out] FolderReference</param>
        /// <param name="type">フォルダタイプ (in)</param>
        /// <returns>0:ok</returns>
        /// <returns>-99999:生成に失敗</returns>
        /// <returns>-99998:生成失敗序務データの整合性不正：folder.TargetPath is empty or null.</returns>
        /// <returns>-99997:生成失敗不正なデータ：folderRef is null.</returns>
        /// <Method>成功した場合のみ、folderRef パラメータに、参照が格納されて返る。</Method>
        internal ResultCode CreateFolderReference(out FolderReference folderRef, uint type)
        {
            // Cleared up front so a type ID the facade does not know returns ErrGeneral with null.
            folderRef = null;
            ResultCode resultCode = ResultCode.ErrGeneral;
            try
            {
                // info.FolderType is the numeric ID and info.InnerType the FolderType enum; both
                // are used below in the same way as uiType and the inner type in the option-record
                // overload.
                FolderManageInfo info = this.folderDesignFacade.GetFolder(type);
                if (info != null)
                {
                    // フォルダ参照を生成する
                    if (IsVirtualFolder(info.FolderType))
                    {
                        // 受信、受信済み、送信、送信済みフォルダの場合
                        if (IsPathChangeableFolder(info.InnerType))
                        {
                            // デバイスフォルダでもパスを持つフォルダの場合
                            folderRef = new FolderReference(info.FolderPath, info.InnerType);
                        }
                        else
                        {
                            // 倉庫フォルダ、辞書フォルダの場合
                            folderRef = new FolderReference(info.InnerType);
                        }
                    }
                    else
                    {
                        // フォルダの場合
                        folderRef = new FolderReference(info.FolderPath, info.InnerType, (int)info.FolderType);
                    }
                    // オプション情報取得
                    CfgFdFolder cfgFolder = info.Folder;
                    // Some folders carry no option record of their own; the first option record
                    // found under this ID is used instead so that attributes can still be copied.
                    if (cfgFolder == null)
                    {
                        //所有者IDの無いフォルダの可能性があるので次の階層を調べる。
                        FolderManageInfo tmpinfo = this.folderDesignFacade.GetFirstOptionInfo(info.FolderType);
                        if (tmpinfo != null)
                        {
                            // If no option record is found at either level, cfgFolder stays null
                            // when it is passed to CopyFolderDataFromOption.
                            cfgFolder = tmpinfo.Folder;
                        }
                    }

                    // 自動暗号化、所有者ID等のフォルダ属性情報をコピーする
                    CopyFolderDataFromOption(cfgFolder, folderRef);

                    // The display name comes from the management info, not from the option record.
                    folderRef.TargetName.NameIs = info.FolderName;
                    if (folderRef.AutoEncryption != null)
                    {
                        // The encryption and ownership flags from the management info overwrite
                        // whatever CopyFolderDataFromOption set, so the management attribute wins
                        // when the two differ.
                        folderRef.AutoEncryption.Enabled = info.Attribute.Encryption;
                    }
                    if (folderRef.Ownership != null)
                    {
                        folderRef.Ownership.Enabled = info.Attribute.Ownership;
                    }
                    // XMLタグ要素の種類をコピーする
                    if (info.Folder != null)
                    {
                        // The condition tests info.Folder, so here cfgFolder is the folder's own
                        // record; a record borrowed from a child never yields a custom XML type
                        // and falls to the else branch.
                        folderRef.TypeInXML = (uint)((cfgFolder.uiType >= 4000u
                                                   &&
                                                   cfgFolder.uiType < 10000u)
                                                   ? (int)cfgFolder.uiType    // カスタムフォルダ
                                                   : 0); // スタンダードフォルダ
                    }
                    else
                    {
                        // 子のオプションを見つけられなかったとき。
                        folderRef.TypeInXML = 0;    // スタンダードフォルダ
                    }
                    // OK only when the facade knew the type ID and no step threw; an unknown ID
                    // returns ErrGeneral without logging.
                    resultCode = ResultCode.OK;
                }
            }
            catch (Exception e)
            {
                Logging.Error(CLASSNAME, "CreateFolderReference", string.Empty, e);
            }
            return resultCode;
        }

        /// <summary>
        /// フォルダ参照より、フォルダ選択画面用フォルダパスを生成する
        /// </summary>
        /// <param name="folderRef"></param>
        /// <returns></returns>
        internal string GetSelectFolderPath(FolderReference folderRef)
        {
            // A null reference or a reference without a TargetPath produces an empty string rather
            // than an error.
            if (folderRef == null || folderRef.TargetPath == null)
            {
                return string.Empty;
            }
            // Forwards the path text to the string overload, which performs the facade lookup.
            return GetSelectFolderPath(folderRef.TargetPath.PathIs);
        }

        /// <summary>
        /// フォルダパスより、フォルダ選択画面用フォルダパスを生成する
        /// </summary>
        /// <param name="folderPath"></param>
        /// <returns></returns>
        internal string GetSelectFolderPath(string folderPath)
        {
            // Null and empty paths return an empty string without a facade lookup.
            if (string.IsNullOrEmpty(folderPath))
            {
                return string.Empty;
            }
            string path = string.Empty;
            // Paths the facade does not know also yield an empty string; only a known folder is
            // converted to its selection-screen path.
            FolderManageInfo info = this.folderDesignFacade.GetFolder(folderPath);
            if (info != null)
            {
                path = this.folderDesignFacade.GetSelectFolderPath(info);
            }
            return path;
        }

        /// <summary>
        /// Returns -1 for a null path, the folder's numeric type ID for known custom or sub
        /// folders, 0 for other known folders and for unknown paths off any device drive, and
        /// otherwise an ID generated per device and final folder name.
        /// </summary>
        internal int GetFolderID(string folderPath)
        {
            int iTunesItemID = -1;
            if (folderPath == null)
            {
                return iTunesItemID;
            }

            // From here on the result is 0 unless a branch below finds a specific ID.
            iTunesItemID = 0;

            FolderManageInfo info = this.folderDesignFacade.GetFolder(folderPath);
            if (info != null)
            {
                // Only custom and sub folders have a numeric ID worth reporting; other known
                // folder kinds keep 0.
                if (info.InnerType == FolderType.CustomFolder || info.InnerType == FolderType.SubFolder)
                {
                    // マネージメント情報更新順序テーブルに書いている通常フォルダの場合には、パスIDを返す。
                    iTunesItemID = (int)info.FolderType;
                }
            }
            else
            {
                // フォルダスキャン対象外フォルダかもしれないので調べます。
                int deviceManagingID = 0;
                // Drive letters are compared in upper case on both sides, so "e:" and "E:" match.
                string drive = Path2.GetDrivePath(folderPath).ToUpper();
                // The first device with a matching drive wins; a device whose managementDeviceID
                // is 0 can never be matched, because 0 also means not found.
                foreach (KeyValuePair<string, FileOperationDeviceInfo> aDevice in myDeviceInfo)
                {
                    for (int j = 0; j < aDevice.Value.driveList.Count; j++)
                    {
                        string driveLetter = Path2.GetDrivePath(aDevice.Value.driveList[j]).ToUpper();
                        if (drive.CompareTo(driveLetter) == 0)
                        {
                            deviceManagingID = aDevice.Value.managementDeviceID;
                            break;
                        }
                    }
                    // Stops the outer loop as soon as the inner loop has found a device.
                    if (deviceManagingID != 0)
                    {
                        break;
                    }
                }
                // A path on no connected device drive is treated as an unknown folder and gets 0.
                if (deviceManagingID == 0)
                {
                    // 知らないフォルダ
                    return 0;
                }
                else
                {
                    // Example: for "E:\A\B\" on device 3, the trailing separator is dropped to
                    // give "E:\A\B", the last segment is "\B", and the lookup key becomes "3\b".
                    string testStr = folderPath;
                    // 末尾の\\を除く
                    if (testStr[testStr.Length - 1] == '\\')
                    {
                        // Without this, LastIndexOf would find the trailing separator and the
                        // segment would be just "\".
                        testStr = testStr.Remove(testStr.Length - 1);
                    }
                    // Only the last segment is kept, so two folders with the same final name on
                    // the same device share one key and therefore one ID.
                    string subPath = testStr.Substring(testStr.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
                    string AddStr = deviceManagingID.ToString() + subPath;
                    // Keys are lowercased, so names differing only in case share an ID; a key
                    // already in the table returns its stored ID through the out argument.
                    if (!noticeFolderHelper.IsNofitiedIDString(AddStr.ToLower(), out iTunesItemID))
                    {
                        // Takes the shared counter's current value and then increments it, so each
                        // new key gets a distinct ID in order of first sight.
                        iTunesItemID = deviceFolderId++;
                        // 通知済み名前テーブルに、この名前を登録
                        noticeFolderHelper.AddNotifiedFolderIDs(AddStr.ToLower(), iTunesItemID);
                    }
                }
            }
            // For device folders the ID stays stable for the life of the notified-name table,
            // because later calls with the same key reuse it.
            return iTunesItemID;
        }

        /// <summary>
        /// 口述ファイル参照よりフォルダ種別とネットワークかどうかの状態を返す
        /// </summary>
        /// <param name="dictation">DictationReference(in)</param>
        /// <param name="folderType">FolderType(out)</param>
        /// <param name="isNetwork">ネットワークフォルダならtrue(out)</param>
        /// <param name="isOnline">オンライン利用可状態でならtrue(out)</param>
        /// <returns>結果コード</returns>
        internal ResultCode GetFolderStatus(DictationReference dictation,
            out FolderType folderType, out bool isNetwork, out bool isOnline)
        {
            // These defaults are what the caller sees on every failure path: unknown type, not a
            // network folder and online.
            folderType = FolderType.Unknown;
            isNetwork = false;
            isOnline = true;
            if (dictation == null)
            {
                // A null dictation is ErrUnexpected, while a dictation with no folder path is
                // reported separately as ErrData.
                return ResultCode.ErrUnexpected;
            }
            if (string.IsNullOrEmpty(dictation.FolderPath))
            {
                return ResultCode.ErrData;
            }
            // A folder path that GetFolder cannot resolve ends as ErrAccessDenied with the default
            // outputs.
            Folder folder = GetFolder(dictation.FolderPath);
            // ローカルフォルダ
            ResultCode ret = ResultCode.ErrAccessDenied;
            if (folder != null)
            {
                folderType = folder.MyFolderType;
                // Network status is decided from the folder's target path, online status from the
                // folder object itself.
                isNetwork = Folder.IsNetworkFolder(folder.TargetPath);
                isOnline = folder.OnlineStatus;
                ret = ResultCode.OK;
            }
            return ret;
        }

        /// <summary>
        /// フォルダ名のルールが変更されたかチェックする
        /// </summary>
        /// <param name="folderPath">Folder path</param>
        /// <returns>true:変更された false:変更されていない</returns>
        internal bool CheckChangeFolderAttribute(string folderPath)
        {
            // An empty path is reported as unchanged without touching the facade.
            if (string.IsNullOrEmpty(folderPath))
            {
                return false;
            }

            bool isChanged = false;
            try
            {
                bool enctyption = false;
                bool ownership = false;

                // The facade's current record supplies the previous flags; a folder it does not
                // know is taken as having both flags off.
                FolderManageInfo oldInfo = folderDesignFacade.GetFolder(folderPath);
                if (oldInfo != null)
                {
                    enctyption = oldInfo.Attribute.Encryption;
                    ownership = oldInfo.Attribute.Ownership;
                }

                // The second lookup passes true and is compared with the first; if it finds
                // nothing, the result is unchanged.
                FolderManageInfo newInfo = folderDesignFacade.GetFolder(folderPath, true);
                if (newInfo != null)
                {
                    // Example: no previous record (both flags off) and a new record with
                    // encryption on counts as changed.
                    if (newInfo.Attribute.Encryption != enctyption ||
                        newInfo.Attribute.Ownership != ownership)
                    {
                        isChanged = true;
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception is logged and the method reports no change.
                Logging.Error(CLASSNAME, "CheckChangeFolderAttribute", string.Empty, e);
            }
            return isChanged;
        }

        /// <summary>
        /// フルパスのオプションの中でのフォルダ名を返す
        /// 例："c:\\ccfolder_xxx\\test.txt" => 相対パス:"しゃべったファイル\\test.txt"
        /// </summary>
        /// <param name="path">フルパス (in)</param>
        /// <returns>相対パス(出力)</returns>
        internal string ConvertFolderPathToName(string path)
        {
            // Null or empty input is returned as it is, so the caller gets back exactly what it
            // passed.
            if (string.IsNullOrEmpty(path))
            {
                return path;
            }

            string relativePath = path;
            try
            {
                // 存在しないフォルダの可能性もあるので、デフォルト値で折る
                FolderManageInfo parentInfo = folderDesignFacade.GetBaseFolder(path, true);
                if (parentInfo == null)
                {
                    return path;
                }
                string parentPath = parentInfo.FolderPath;
                if (string.IsNullOrEmpty(parentPath))
                {
                    return path;
                }
                // Example: base path "D:\Root" (7 characters) named "Work" with input
                // "D:\Root\a\b.wav" gives "Work" + "\a\b.wav". The input must start with the base
                // path; a shorter input throws here and the catch block returns the full path.
                relativePath = parentInfo.FolderName + path.Substring(parentPath.Length);
            }
            catch (Exception e)
            {
                Logging.Error(CLASSNAME, "ConvertFolderPathToName", string.Empty, e);
            }

            return relativePath;
        }

        /// <summary>
        /// 対照表を取得する
        /// Key = 絶対パス(小文字)
        /// Value = 親フォルダを孫とした相対パス
        /// </summary>
        /// <returns>対照表</returns>
        internal Dictionary<string, string> GetFolderPathToNameTable()
        {
            // Builds the same mapping as ConvertFolderPathToName, but for every folder the facade
            // knows and keyed by lowercased converted path.
            FolderManageInfo[] allFolders = folderDesignFacade.GetAllFolders();
            Dictionary<string, string> convertTable = new Dictionary<string, string>();
            foreach (FolderManageInfo info in allFolders)
            {
                if (string.IsNullOrEmpty(info.FolderPath))
                {
                    // Folders without a path, such as type-only virtual folders, have no entry.
                    continue;
                }
                string path = folderDesignFacade.PathFromOption(info.FolderPath);
                FolderManageInfo parentInfo = folderDesignFacade.GetBaseFolder(info.FolderType, true);
                if (parentInfo == null)
                {
                    continue;
                }
                string parentPath = parentInfo.FolderPath;
                if (string.IsNullOrEmpty(parentPath))
                {
                    continue;
                }
                try
                {
                    // Example: base "D:\Root" named "Work" with folder path "D:\Root\a" maps
                    // "d:\root\a" to "Work\a".
                    string relativePath = parentInfo.FolderName + path.Substring(parentPath.Length);
                    // Dictionary.Add throws on a duplicate key; the catch block logs it and the
                    // first entry for that path is kept.
                    convertTable.Add(path.ToLower(), relativePath);
                }
                catch (Exception e)
                {
                    Logging.Error(CLASSNAME, "GetFolderPathToNameTable", string.Empty, e);
                }
            }
            // Folders whose base folder could not be found are missing from the table, so callers
            // must handle lookups that miss.
            return convertTable;
        }

        /// <summary>
        /// フルパスから、メディアデータを保存しているパスを返す
        /// </summary>
        /// <param name="fullPath">「親フォルダ名\子フォルダ名\...\最末端フォルダ名\lastFile.ext」形式(in)</param>
        /// <param name="virtualPath">「倉庫フォルダ\乾坤丸x\DSS\録音データ3\lastFile」形式(out)</param>
        /// <returns>0:ok
        /// -99998:ファイルパスが不正
        /// -99997:その他の異常</returns>
        internal ResultCode GetVirtualPathFromFullPath(string fullPath, out string virtualPath)
        {
            // Cleared first so that failures leave an empty string; it is assigned only once the
            // walk succeeds.
            virtualPath = string.Empty;
            ResultCode resultCode = ResultCode.ErrData;
            if (!string.IsNullOrEmpty(fullPath))
            {
                try
                {
                    string tempVirtualPath = string.Empty;
                    // The walk starts at the directory containing the file and climbs through
                    // ParentType until the facade returns null.
                    FolderManageInfo folderInfo = folderDesignFacade.GetFolder((System.IO.Path.GetDirectoryName(fullPath)));
                    while (folderInfo != null)
                    {
                        // Each name is inserted at the front, so the topmost ancestor ends up
                        // first: folder "Sub" with parent "Top" gives "Top\Sub\".
                        tempVirtualPath = tempVirtualPath.Insert(0, folderInfo.FolderName + System.IO.Path.DirectorySeparatorChar);
                        folderInfo = folderDesignFacade.GetFolder(folderInfo.ParentType);
                    }
                    // Example: "C:\d\f.wav" in folder "Sub" under "Top" gives "Top\Sub\f.wav"; a
                    // directory unknown to the facade gives just "f.wav".
                    virtualPath = Path2.Combine(tempVirtualPath, System.IO.Path.GetFileName(fullPath));
                    resultCode = ResultCode.OK;
                }
                catch (Exception e)
                {
                    Logging.Error(CLASSNAME, "GetVirtualPathFromFullPath", string.Empty, e);
                }
            }
            return resultCode;
        }

        internal ResultCode SetRefreshFolderEventArgs(ref RefreshFolderEventArgs args, Folder folder)
        {
            // Null args or folder is ErrUnexpected and a missing facade is ErrGeneral, both
            // checked before any work.
            if (args == null || folder == null)
                return ResultCode.ErrUnexpected;//予想の不正

            if (folderDesignFacade == null)
                return ResultCode.ErrGeneral;

            ResultCode ret = ResultCode.ErrGeneral;
            try
            {
                //----------------------------
                //相対パスの取得
                //----------------------------
                string relativePath = string.Empty;
                // Climbs from the folder through its parents and stops at the first dictation,
                // download or document tray, which is not itself included in the name.
                FolderManageInfo NextInfo = folderDesignFacade.GetFolder(folder.TargetPath);
                while (NextInfo != null)
                {
                    if (NextInfo.InnerType == FolderType.DictationTray
                        || NextInfo.InnerType == FolderType.DownloadTray
                        || NextInfo.InnerType == FolderType.DocumentTray)
                    {
                        break;
                    }
                    string str = string.Format("{0}{1}", System.IO.Path.DirectorySeparatorChar, NextInfo.FolderName);
                    // Segments are prepended with a leading separator, so tray > A > B becomes
                    // "\A\B"; a folder the facade does not know gives an empty name.
                    relativePath = relativePath.Insert(0, str);
                    NextInfo = folderDesignFacade.GetFolder(NextInfo.ParentType);
                }
                //----------------------------
                //リフレッシュ通知に指定する引数を設定する
                //----------------------------
                args.displayName = relativePath;
                // The result code of this call is not checked, so OK can be returned while
                // args.folderRef is still null.
                this.CreateFolderReference(out args.folderRef, folder);

                ret = ResultCode.OK;
            }
            catch (Exception e)
            {
                Logging.Error(CLASSNAME, "ConvertFolderPathToName", string.Empty, e);
            }

            return ret;
        }

        /// <summary>
        /// Makes a real connection attempt with the named FTP profile through the shared
        /// TransferOperationExec instance; only the Successful result counts as usable.
        /// </summary>
        internal bool IsUploadChkFTP(string profile)
        {
            bool ret = false;

            TransferOperation.TransferResult result;
            TransferOperation.TransferOperationExec myFileOperation = TransferOperation.TransferOperationExec.myInstance;

            result = myFileOperation.ConnectFTP(profile);

            // FTPに接続できたかしょうかチェック
            if (result == TransferOperation.TransferResult.Successful)
            {
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Same check as IsUploadChkFTP but through Connect, which is used here for e-mail
        /// profiles.
        /// </summary>
        internal bool IsSendChkEMail(string profile)
        {
            bool ret = false;

            TransferOperation.TransferResult result;
            TransferOperation.TransferOperationExec myFileOperation = TransferOperation.TransferOperationExec.myInstance;

            result = myFileOperation.Connect(profile);

            // Emailに接続できたかしょうかチェック
            if (result == TransferOperation.TransferResult.Successful)
            {
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Asks the shared transfer instance to start an automatic send run; every result other
        /// than Successful returns false.
        /// </summary>
        internal bool SendRequestTransferOperation()
        {
            bool ret = false;

            TransferOperation.TransferResult result;
            TransferOperation.TransferOperationExec myFileOperation = TransferOperation.TransferOperationExec.myInstance;

            result = myFileOperation.StartTransferOperation(TransferOperation.TransferMode.Send, TransferOperation.SendReceiveOption.Auto);

            if (result == TransferOperation.TransferResult.Successful)
            {
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Same request as SendRequestTransferOperation with an extra true argument passed to
        /// StartTransferOperation.
        /// </summary>
        internal bool SendRequestTransferOperationForTmDictation()
        {
            bool ret = false;

            TransferOperation.TransferResult result;
            TransferOperation.TransferOperationExec myFileOperation = TransferOperation.TransferOperationExec.myInstance;

            result = myFileOperation.StartTransferOperation(TransferOperation.TransferMode.Send, TransferOperation.SendReceiveOption.Auto, true);

            if (result == TransferOperation.TransferResult.Successful)
            {
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// 送信箱の送信間隔が"自動の"送信間隔が"5分以内" かどうかチェックする
        /// </summary>
        /// <param name="なし"></param>
        /// <returns>true:送信箱の送信間隔が"５分以内"の場合 false:以外の場合</returns>
        internal bool IsOutBoxAutoSend()
        {
            // The send-receive options are read fresh on each call, so option changes take effect
            // immediately.
            bool ret = false;
            CfgMfSendReceive cfg = null;

            ((IOptionManager)MyOptionmanager).GetCfgMfSendReceive(out cfg);
            // True only when both option values are 1; any other value of either one counts as not
            // auto-sending.
            if (1u == cfg.uiSendIntervalAutomaticallySend &&
                1u == cfg.uiSendIntervalSendFunction)
            {
                ret = true;
            }

            return ret;
        }

        //------------------------------------------
        // オプション情報をFTPData、EMailDataに変換して返すメソッド群
        //------------------------------------------
        /// <summary>
        /// カスタムフォルダ設定のFTP情報をFTP送信用格納クラスに格納して返す
        /// </summary>
        /// <param name="ftpOption">カスタムフォルダ設定のFTP設定</param>
        /// <returns>FTP送信用格納クラス</returns>
        /// <remarks>nullが返る場合は、CfgMfFTPProfileの取得に失敗した時</remarks>
        internal FTPData GetFTPDataFromAutoFTPOption(CfgFdFolderFtp ftpOption)
        {
            // Stays null when the FTP profile named by uiFTPProfile cannot be loaded from the
            // option manager.
            FTPData ftpData = null;

            CfgMfFTPProfile cfgMfFTPProfile = null;
            Return result = ((IOptionManager)MyOptionmanager).GetCfgMfFTPProfile(ftpOption.uiFTPProfile, out cfgMfFTPProfile);
            if (result == Return.OK)
            {
                // The returned data is filled by CfgMfFTPProfile2FTPData from the folder's FTP
                // profile list.
                ftpData = CfgMfFTPProfile2FTPData(cfgMfFTPProfile.strProfileName, ftpOption, MyOptionmanager);
            }

            return ftpData;
        }

        /// <summary>
        /// カスタムフォルダ設定のEMail情報をEMail送信用格納クラスに格納して返す
        /// </summary>
        /// <param name="mailOption">カスタムフォルダ設定のEMail設定</param>
        /// <returns>EMail送信用格納クラス</returns>
        /// <remarks>nullが返る場合は、CfgMfEmailProfileの取得に失敗した時</remarks>
        internal EMailData GetEMailDataFromAutoMailOption(CfgFdFolderMail mailOption)
        {
            // Stays null when the mail profile named by uiMailProfile cannot be loaded.
            EMailData emailData = null;

            CfgMfEmailProfile cfgMfEmailProfile = null;
            Return result = ((IOptionManager)MyOptionmanager).GetCfgMfEmailProfile(mailOption.uiMailProfile, out cfgMfEmailProfile);
            if (OptionManagement.Return.OK == result)
            {
                // The profile name from the loaded record and the folder's mail settings are
                // combined into one EMailData.
                emailData = FileOperationProcessor.CfgMfEmailProfile2EMailData(cfgMfEmailProfile.strProfileName, mailOption);
            }
            return emailData;
        }


        //------------------------------------------
        // 受信通知を行うメソッド群
        //------------------------------------------
        internal void ExecuteNotifcation()
        {
            // 通信サーバに口述記録を受信した旨を通知する
            try
            {
                //自動受信を監視しているサーバーへの起動通知
                SyncNotify syncnotify = new SyncNotify();
                // The change notice is sent before the receive options are read, so it goes out
                // whatever the notification settings are.
                syncnotify.ChangedItemNotice();
                CfgWfReceive cfg = null;
                ((IOptionManager)MyOptionmanager).GetCfgWfReceive(out cfg);

                // 受信通知
                if (1 == cfg.uiNotification)
                {
                    // 受信音
                    if (1 == cfg.uiNotificationSound)
                    {
                        string fileName = null;
                        // The configured sound file is stored as an alias and must be turned into
                        // a real file path before it can be checked.
                        MyOptionmanager.Alias2Dir(cfg.strNotificationSoundFile, out fileName);

                        if (File.Exists(fileName))
                        {
                            SoundPlayer sp = new SoundPlayer(fileName);
                            // SoundPlayer.Play loads and plays the sound asynchronously, so the
                            // caller does not wait for it.
                            sp.Play();
                        }
                        else
                        {
                            // A missing sound file is only logged as a warning; the popup step
                            // below still runs.
                            Logging.Warn(CLASSNAME, "ExecuteNotifcation", "受信音が設定されていない", cfg.strNotificationSoundFile);
                        }
                    }
                    if (1 == cfg.uiNotificationPopup)
                    {
                        PopupDialog popupDialog = new PopupDialog();
                        popupDialog.ImageIcon = GUIResourceLib.Accessor.GetImage("DM_TM_Icon_NotificationWindow_32");
                        popupDialog.SetText(GUIResourceLib.Glossary.GetString(1111), 10f, false);
                        popupDialog.TimerEnable = false;
                        // ShowDialog is modal, so this method does not return until the user
                        // closes the popup.
                        popupDialog.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from any step, including a failed options read, are logged twice and
                // never reach the caller.
                Logging.Error(CLASSNAME, "ExecuteNotifcation", "Exception error");
                Logging.Error(CLASSNAME, "ExecuteNotifcation", "Exception", ex);
            }
        }

        internal string ShowSelectProfileDlg(string strMain, string strSub)
        {
            string strProfile = null;

            // Identical names, including two nulls, return at once without showing a dialog.
            if (strMain == strSub)
            {
                // どっちも同じ場合は無条件に先頭を返す
                return strMain;
            }

            GeneralSelectDialog radioButtonSelect = new GeneralSelectDialog();
            radioButtonSelect.MainRadioButtonText = strMain;
            radioButtonSelect.SubRadioButtonText = strSub;
            // TopMost keeps the choice dialog above other windows, since it can appear during a
            // background send.
            radioButtonSelect.TopMost = true;
            // A cancelled dialog returns null, which callers treat as no profile chosen.
            if (DialogResult.OK == radioButtonSelect.ShowDialog())
            {
                if (GeneralSelectDialog.SelectType.Main == radioButtonSelect.SelectButton)
                {
                    strProfile = strMain;
                }
                else
                {
                    strProfile = strSub;
                }
            }
            else
            {
                strProfile = null;
            }

            return strProfile;
        }

        internal FTPData ShowSelectProfileDlg(FTPData main, FTPData sub)
        {
            FTPData selectFTPData = null;

            // The chosen name is mapped back to one of the two objects by comparing Profile
            // strings.
            string selectProfile = ShowSelectProfileDlg(main.Profile, sub.Profile);

            // When both profiles have the same name, the string overload returns it without asking
            // and main wins here.
            if (main.Profile == selectProfile)
            {
                selectFTPData = main;
            }
            else if (sub.Profile == selectProfile)
            {
                selectFTPData = sub;
            }
            // A cancelled choice returns null, which matches neither object unless one of them has
            // a null Profile.
            return selectFTPData;
        }

        internal EMailData ShowSelectProfileDlg(EMailData main, EMailData sub)
        {
            EMailData selectEMailData = null;

            // Works like the FTP overload: the chosen name is matched back to the main or
            // alternative object.
            string selectProfile = ShowSelectProfileDlg(main.Profile, sub.Profile);

            if (main.Profile == selectProfile)
            {
                selectEMailData = main;
            }
            else if (sub.Profile == selectProfile)
            {
                selectEMailData = sub;
            }
            // Null when the user cancelled or the chosen name matches neither profile.
            return selectEMailData;
        }

        //確認ダイアログ表示
        internal bool ShowAutoSendPromptDlg()
        {
            // The message text comes from the glossary; the title is left empty.
            string strMessage = Glossary.GetString(2982); 
            string strTitle = "";

            DialogResult result = MessageBoxOfTopMost.ShowMessageBox(strMessage, strTitle, 
                                                                MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

            // Only OK counts as consent; closing the box or Cancel gives false and the caller
            // drops the send.
            return DialogResult.OK == result;
        }

        //------------------------------------------
        // オプション情報からヴァリュー クラスへの変換を行うメソッド群
        //------------------------------------------
        /// <summary>
        /// FTPプロファイルリストに、カスタムフォルダ設定で指定された、FTPプロファイル名で紐付けられたプロファイルの値の設定を行い返す
        /// </summary>
        /// <param name="ftpProfileName">プロファイル名</param>
        /// <param name="cfgFTP">カスタムフォルダ設定</param>
        /// <param name="objMyOptionManager">オプションマネージャ</param>
        /// <returns>値を格納したFTPData</returns>
        internal static FTPData CfgMfFTPProfile2FTPData(string ftpProfileName, CfgFdFolderFtp cfgFTP, OptionManager objMyOptionManager)
        {
            // Only Profiles is filled, from the folder's FTP profile list converted through the
            // option manager; the other fields keep their defaults.
            FTPData data = new FTPData();

            //プロファイル設定をFTPData.Profilesに転記
            FTPProfileList ftpProfiles;
            FileOperationUtilities.ConvertFTPProfileFromOption(cfgFTP.arrFTPProfileList, out ftpProfiles, objMyOptionManager);
            data.Profiles = ftpProfiles;

            return data;
        }

        /// <summary>
        /// カスタムフォルダ設定からFTP情報を取得して返す
        /// </summary>
        /// <param name="cfgFolder">カスタムフォルダ設定</param>
        /// <returns>設定がNGだった場合はnull, それ以外はFTPData</returns>
        internal FTPData CfgFdFolder2FTPData(CfgFdFolder cfgFolder)
        {
            FTPData ftpData = null;
            FTPData mainFTPData = null;
            FTPData subFTPData = null;
            bool promptEnable = false;

            // A folder without auto-FTP settings returns null without any connection attempt.
            if (null != cfgFolder.clsAutoFTP)
            {
                // 1.メインFTP設定取得
                mainFTPData = GetFTPDataFromAutoFTPOption(cfgFolder.clsAutoFTP);

                // 2.1.メインFTPでデバイス接続できる場合
                if (null != mainFTPData && IsUploadChkFTP(mainFTPData.Profile))
                {
                    // Example: main profile reachable means the alternative is never loaded and
                    // only uiFTPPrompt of the main settings decides whether the user is asked.
                    ftpData = mainFTPData;
                    // 自動送信メイン確認
                    promptEnable = 1 == cfgFolder.clsAutoFTP.uiFTPPrompt ? true : false;
                }
                // 2.2.2.代替FTP有効の場合
                else if (null != cfgFolder.clsAlternativeAutoFTP &&
                   1u == cfgFolder.clsAlternativeAutoFTP.uiEnable)
                {
                    // 3.代替FTP設定取得
                    subFTPData = GetFTPDataFromAutoFTPOption(cfgFolder.clsAlternativeAutoFTP);

                    // 4.2.1.代替FTPでデバイス接続できる → 代替FTPで送信
                    if (null != subFTPData && IsUploadChkFTP(subFTPData.Profile))
                    {
                        // A reachable alternative is used with the alternative's own prompt flag.
                        ftpData = subFTPData;
                        // 自動送信代替確認
                        promptEnable = 1 == cfgFolder.clsAlternativeAutoFTP.uiFTPPrompt ? true : false;
                    }
                    // 4.2.2.メインFTP接続済み
                    else if (null != mainFTPData && null != subFTPData)
                    {
                        // ダイアログ表示
                        // メイン・代替共に有りだが接続が出来なかった場合
                        ftpData = ShowSelectProfileDlg(mainFTPData, subFTPData);

                        // A cancelled choice leaves ftpData null, which falls into the else branch
                        // and takes the alternative's prompt flag.
                        if (ftpData == mainFTPData)
                        {
                            // 自動送信メイン確認
                            promptEnable = 1 == cfgFolder.clsAutoFTP.uiFTPPrompt ? true : false;
                        }
                        else
                        {
                            // 自動送信代替確認
                            promptEnable = 1 == cfgFolder.clsAlternativeAutoFTP.uiFTPPrompt ? true : false;
                        }
                    }
                }
                else
                {
                    //2.2.1.代替FTP無効の場合、1で取得した値で無条件に送信
                    ftpData = mainFTPData;
                }

                //プロンプト処理
                if (promptEnable && false == ShowAutoSendPromptDlg())
                {
                    // キャンセルが選択された -> 送信しない
                    ftpData = null;
                }
            }
            return ftpData;
        }


        /// <summary>
        /// メールアドレスリストに、カスタムフォルダ設定で指定された、メールプロファイル名で紐付けられたプロファイルの値の設定を行い返す
        /// </summary>
        /// <param name="eMailType">メールアドレスの種別</param>
        /// <param name="cfgEMail">カスタムフォルダ設定</param>
        private static EMailAddressList CfgMfEmailProfile2EMailAddress(EMailType eMailType, CfgFdFolderMail cfgEMail)
        {
            // An address type outside To, Cc and Bcc returns this empty list.
            EMailAddressList eMailAddresses = new EMailAddressList();

            //Toプロファイル
            string strAddress = "";
            switch (eMailType)
            {
                case EMailType.eTo:
                    strAddress = cfgEMail.strMailTo;
                    break;
                case EMailType.eCc:
                    strAddress = cfgEMail.strMailCc;
                    break;
                case EMailType.eBcc:
                    strAddress = cfgEMail.strMailBcc;
                    break;
                default:
                    return eMailAddresses;
            }
            //カンマ区切りの文字列を配切与する
            eMailAddresses.SplitString(',', strAddress);

            return eMailAddresses;
        }

        /// <summary>
        /// カスタムフォルダ設定で指定された、メールプロファイル名で紐付けられたプロファイルの値の設定を行い返す
        /// </summary>
        /// <param name="cfgEMail">カスタムフォルダ設定</param>
        /// <returns>値を格納したEMailData。値にnullを含む場合もある</returns>
        internal static EMailData CfgMfEmailProfile2EMailData(String proFileName, CfgFdFolderMail cfgEMail)
        {
            // Each call builds a fresh object, so changes by one caller do not reach another.
            EMailData data = new EMailData();

            //「転記元で変換しようとすると、Value型とオプションクラスの依存関係が発生するので、こっちで来しとく
            data.Profile = proFileName;
            data.ProfileID = cfgEMail.uiMailProfile;
            data.Subject = cfgEMail.strMailSubject;
            data.Body = cfgEMail.strMailBody;

            // All three address lists start empty and are replaced only when the option has
            // entries, so To, Cc and Bcc are never null here.
            data.To = new EMailAddressList();
            data.Cc = new EMailAddressList();
            data.Bcc = new EMailAddressList();

            //Toプロファイル
            if (0 != cfgEMail.arrToList.Count)
            {
                EMailAddressList eMailAddresses = null;
                FileOperationUtilities.ConvertEMailAddressFromOption(cfgEMail.arrToList, out eMailAddresses);
                data.To = eMailAddresses;
            }
            //Ccプロファイル
            if (0 != cfgEMail.arrCcList.Count)
            {
                EMailAddressList eMailAddresses = null;
                FileOperationUtilities.ConvertEMailAddressFromOption(cfgEMail.arrCcList, out eMailAddresses);
                data.Cc = eMailAddresses;
            }
            //Bccプロファイル
            if (0 != cfgEMail.arrBccList.Count)
            {
                EMailAddressList eMailAddresses = null;
                FileOperationUtilities.ConvertEMailAddressFromOption(cfgEMail.arrBccList, out eMailAddresses);
                data.Bcc = eMailAddresses;
            }

            // メールのGUIDを生成する
            data.Guid = Guid.NewGuid();
            // 差出人アドレスには、カスタムフォルダ設定のメールプロファイルの、ユーザー名を使用する。
            data.From = cfgEMail.strUser;

            return data;
        }

        /// <summary>
        /// カスタムフォルダ設定からメール情報を取得して返す
        /// </summary>
        /// <param name="cfgFolder">カスタムフォルダ設定</param>
        /// <returns>設定がNGだった場合はnull, それ以外はEMailData</returns>
        internal EMailData CfgFdFolder2EMailData(CfgFdFolder cfgFolder)
        {
            EMailData emailData = null;
            EMailData mainEMailData = null;
            EMailData subEMailData = null;
            bool promptEnable = false;

            // Same decision tree as CfgFdFolder2FTPData: main profile if reachable, then an
            // enabled alternative, then a user choice, then the optional confirmation prompt.
            if (null != cfgFolder.clsAutoMail)
            {
                // 1.メインメール設定取得
                mainEMailData = GetEMailDataFromAutoMailOption(cfgFolder.clsAutoMail);

                // 2.1.メインメールでデバイス接続できる場合
                if (null != mainEMailData && IsSendChkEMail(mainEMailData.Profile))
                {
                    // Main profile reachable: the alternative is never loaded and the main prompt
                    // flag applies.
                    emailData = mainEMailData;
                    // 自動送信メイン確認
                    promptEnable = 1 == cfgFolder.clsAutoMail.uiMailPrompt ? true : false;
                }
                // 2.2.2.代替メール有効の場合
                else if (null != cfgFolder.clsAlternativeAutoMail &&
                    1u == cfgFolder.clsAlternativeAutoMail.uiEnable)
                {
                    // 3.代替メール設定取得
                    subEMailData = GetEMailDataFromAutoMailOption(cfgFolder.clsAlternativeAutoMail);
                    // 4.2.1.代替メールでデバイス接続できる → 代替メールで送信
                    if (null != subEMailData && IsSendChkEMail(subEMailData.Profile))
                    {
                        // Alternative reachable after the main failed: its own prompt flag
                        // applies.
                        emailData = subEMailData;
                        // 自動送信代替確認
                        promptEnable = 1 == cfgFolder.clsAlternativeAutoMail.uiMailPrompt ? true : false;
                    }
                    // 4.2.2.メインメール接続済み
                    else if (null != mainEMailData && null != subEMailData)
                    {
                        // ダイアログ表示
                        // メイン・代替共に有りだが接続が出来なかった場合
                        emailData = ShowSelectProfileDlg(mainEMailData, subEMailData);

                        // A cancelled choice leaves emailData null and takes the alternative's
                        // prompt flag in the else branch.
                        if (emailData == mainEMailData)
                        {
                            // 自動送信メイン確認
                            promptEnable = 1 == cfgFolder.clsAutoMail.uiMailPrompt ? true : false;
                        }
                        else
                        {
                            // 自動送信代替確認
                            promptEnable = 1 == cfgFolder.clsAlternativeAutoMail.uiMailPrompt ? true : false;
                        }
                    }
                }
                else
                {
                    //2.2.1.代替メール無効の場合、1で取得した値で無条件に送信
                    emailData = mainEMailData;
                }

                //プロンプト処理
                if (promptEnable && false == ShowAutoSendPromptDlg())
                {
                    // キャンセルが選択された -> 送信しない
                    emailData = null;
                }
            }
            // Null means no auto-mail settings, no usable profile, a cancelled choice or a
            // declined prompt.
            return emailData;
        }

        internal FolderType GetFolderAutoSendOutFolderType(FolderReference srcFolderReference)
        {
            // Unknown tells the caller that this folder does not auto-send.
            FolderType folderType = FolderType.Unknown;

            if (null == srcFolderReference)
            {
                return folderType;
            }
            FolderReference folderRef = null;
            // The reference is rebuilt from the source's IDString, so the folder's current options
            // are read rather than those in the passed reference.
            CreateFolderReference(out folderRef, srcFolderReference.IDString);
            if (null == folderRef)
            {
                return folderType;
            }
            // 自動送信の場合の出力を決める処理
            if (folderRef.AutoSubmitForFTP != null &&
                folderRef.AutoSubmitForFTP.Enabled)
            {
                folderType = FolderType.DictationFTP;
            }
            else if (folderRef.AutoSubmitForEMail != null &&
                folderRef.AutoSubmitForEMail.Enabled)
            {
                folderType = FolderType.DictationEmail;
            }

            return folderType;
        }

        internal Delivery GetSendReservationInfofromFolderAutoSend(FolderReference srcFolderReference, FolderType outFolder)
        {
            // The folder is looked up by the source reference's IDString.
            Folder folder = GetFolder(srcFolderReference.IDString);
            if (null == folder)
            {
                return null;
            }
            Delivery dv = new Delivery();
            // The delivery is stamped with the local time at which it is built.
            dv.DelivDate = System.DateTime.Now;
            dv.SourceFolderPath = folder.TargetPath;


            FolderManageInfo FolderInfo = folderDesignFacade.GetFolder(folder.TargetPath);
            // A folder known to the facade but without its own option record falls back to the
            // base folder found by path.
            if (null != FolderInfo && null == FolderInfo.Folder)
            {
                //所有者IDの無いフォルダの可能性があるので次の階層を調べる。
                FolderInfo = folderDesignFacade.GetBaseFolder(folder.TargetPath, true);
            }
            // Without option data there is nothing to send, so no delivery is built.
            if (null == FolderInfo || null == FolderInfo.Folder)
            {
                return null;
            }

            if (FolderType.DictationFTP == outFolder)
            {
                // This may open FTP connections and show the choice and confirmation dialogs; a
                // null result means no usable profile or the user cancelled.
                dv.FTP = CfgFdFolder2FTPData(FolderInfo.Folder);
                if (null == dv.FTP)
                {   //FTPProfile取得なし
                    dv = null;
                }
            }
            else if (FolderType.DictationEmail == outFolder)
            {
                // May attempt mail connections and show dialogs in the same way as the FTP branch.
                dv.EMail = CfgFdFolder2EMailData(FolderInfo.Folder);
                if (null == dv.EMail)
                {   //EMAILProfile取得なし
                    dv = null;
                }
            }
            else
            {
                //サポートしない
                dv = null;
            }

            return dv;
        }

        internal bool ChangeSendReservationInfofromFolderAutoSend(FolderReference srcFolderReference, FolderType outFolder, ref List<DictationReference> dictationList)
        {
            // The delivery is built once, so profile checks and any dialogs happen once for the
            // whole list.
            Delivery delivery = this.GetSendReservationInfofromFolderAutoSend(srcFolderReference, outFolder);
            if (null == delivery)
            {
                //どこの誰オブジェクトが、下層のオブジェクト条件を知ってるの？
                return false;
            }
            // Every dictation in the list is given the same Delivery instance, so a later change
            // to it is seen by all of them.
            foreach (DictationReference dictation in dictationList)
            {
                //情報の更新
                dictation.SendReservationInfo = delivery;
            }

            // False only when no delivery could be built; an empty list still returns true.
            return true;
        }

        /// <summary>
        /// 送信箱へ口述ファイルを予約済みの状態で送る
        /// </summary>
        /// <returns>0:ok
        /// -99999:キャンセル
        /// -99998:引数不正
        /// その他:処理失敗</returns>
        /// <param name="parentFolder">処理対象があるフォルダ</param>
        /// <param name="dictationRef">処理対象の案件</param>
        /// <param name="outBoxFolderType">出力先(送信箱)フォルダ</param>
        /// <param name="newItem">[out] 処理後の案件状態</param>
        internal ResultCode ReservationSendOutBox(Folder parentFolder, WorkItemProperties dictationRef, FolderType outBoxFolderType, out WorkItemProperties newItem)
        {
            // Starts at OK so that a run with no name collision goes straight to the copy step.
            ResultCode resultCode = ResultCode.OK;
            Folder outFolder = null;

            // The name may change below through a rename or through the actual output path of the
            // copy.
            string fileName = dictationRef.FileName;
            // Pre-assigned so the out parameter is set on every early return.
            newItem = new WorkItemProperties();

            if (parentFolder == null)
            {
                Logging.Error(CLASSNAME, "ReservationSendOutBox", ResultCode.ErrNotSelected.ToString());
                return ResultCode.ErrNotSelected;
            }

            string idString = null;
            // Only dictation and document items carry an IDString; any other item type ends with
            // ErrNotSelected.
            DictationReference ditem = dictationRef as DictationReference;
            if (ditem != null)
            {
                idString = ditem.IDString;
            }
            else
            {
                DocumentReference docItem = dictationRef as DocumentReference;
                if (docItem != null)
                {
                    idString = docItem.IDString;
                }
            }
            if (String.IsNullOrEmpty(idString))
            {
                resultCode = ResultCode.ErrNotSelected;
                Logging.Error(CLASSNAME, "ReservationSendOutBox", resultCode.ToString());
                return resultCode;
            }
            //-------------
            // Same proc as cut_and_paste
            //-------------
            bool isOverwrite = false;
            // バージョンアップ作業で、DLTM11C部品を使わない手続きに変換しています。
            // 上位層と下位層を呼び出すタイミングのルールは、バージョンアップで変わっていませんが、　
            // 間に1枚クラスを挟んでいた子会社の部品のCutMethodで、Folderをいきなりロックし、呼ぶという
            // 処理になっていました。　CopyMethodは、挟むクラスでロックしてます。この時点で何が違うのかピンと来ませんが
            // 秒間多数回のフォルダ更新通知を上位層で受け取って、
            // 下位の上の関数がフォルダをロックしないで入った時に、差分ができることが考えられます。　
            // どっちが先か決まっているか、決まりをつけなければいけないロックなので、
            // 上位層の部品で、CutMethodと合わせて他の口述記録by関数で上位のロックを取る実装はありえませんでした。
            // 納品部品までは（たぶん）できるだけ修正を行わず、下位のフォルダは送信箱固定なので、
            // DLTM11cからcopyToの下位の関数を使いまわして、送信箱ロック状態で、実行しています。子会社部品を信じます。
            lock (PCFolderRootSync)
            {
                // The root lock is taken before the source folder's item lock; any code that takes
                // both must take them in this order, or two threads can deadlock.
                lock (parentFolder.workItemSync)
                {
                    try
                    {
                        // File watching on the source folder is paused while files change and is
                        // always resumed in the finally block.
                        parentFolder.SuspendWatch();

                        // 出力先 = 対象ファイルが存在するフォルダ
                        outFolder = GetFolderFromType(outBoxFolderType);
                        // Collision check: a file with the same name already in the outbox leads
                        // to a cancel, rename or overwrite choice.
                        string checkFilePath = Path2.Combine(outFolder.TargetPath, dictationRef.FileName);
                        isOverwrite = File.Exists(checkFilePath);
                        if (isOverwrite)
                        {
                            // リネーム(上書き防止)
                            string resolvedName;
                            FileOperationUtilities.ResolveFileAction action
                                = FileOperationUtilities.GetResolveFileName(checkFilePath, out resolvedName, true);
                            // Cancel turns into ResultCode.Cancel, which skips the copy and the
                            // move below.
                            if (action == FileOperationUtilities.ResolveFileAction.No)
                            {
                                // キャンセル
                                resultCode = ResultCode.Cancel;
                            }
                            else if (action == FileOperationUtilities.ResolveFileAction.Rename)
                            {
                                // リネームした
                                fileName = Path.GetFileName(resolvedName);
                            }
                            else if (action == FileOperationUtilities.ResolveFileAction.Overwrite)
                            {
                                // 上書きを選択
                                // 削除が必要な実体を表す情報を探して削除しておく
                                foreach (KeyValuePair<string, WorkItemProperties> kv in outFolder.WorkItems)
                                {
                                    // The first outbox entry matching the name without regard to
                                    // case has its file set deleted so that the copy can take its
                                    // place.
                                    if (string.Compare(kv.Value.FileName, fileName, true) == 0)
                                    {
                                        // 削除対象発見
                                        resultCode = FileOperationUtilities.DeleteItemFileSet(kv.Value);
                                        // A failed delete is only logged, but resultCode keeps the
                                        // failure, so the copy and move below are skipped.
                                        if (resultCode != ResultCode.OK)
                                        {
                                            Logging.Info(CLASSNAME, "ReservationSendOutBox", string.Format("上書き先のファイル{0}が削除できなかった", kv.Value.FileName));
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                        WorkItemProperties tmpItem = null;
                        WorkItemProperties outItem = null;

                        if (resultCode == ResultCode.OK)
                        {
                            // 出力先フォルダのフォルダ情報を作る。(DLTM11Cと同じ関数を使用)
                            FolderReference out_folderRef = null;
                            // The outbox folder's reference is built through the same path-based
                            // overload used elsewhere in this class.
                            this.CreateFolderReference(out out_folderRef, outFolder);

                            // DLTM11Cを経由せず、直接呼び出す
                            FileCopyAutoConvert copyOper = new FileCopyAutoConvert(out_folderRef, dictationRef);
                            // The first argument is false; tmpItem becomes the item returned to
                            // the caller and outItem is not used further here.
                            resultCode = copyOper.Execute(false, out tmpItem, out outItem);
                            // 該当口述記録があるかどうか確かめる
                            // ここが異常終了したら切り貼りしない
                            // 念のためひとつ前に取った保存先ファイル名を取得。
                            // ここに戻したい口述記録が入っていると馬鹿な確認が出るが問題なし。　
                            fileName = Path.GetFileName(copyOper.OutputPath);
                        }
                        if (resultCode == ResultCode.OK)
                        {
                            bool dummy;
                            // This runs with the path of the file finally written in the outbox.
                            UpdateLinkedItemTargetFile(dictationRef, Path2.Combine(outFolder.TargetPath, fileName), out dummy);
                            // The source entry is removed only after a successful copy, which
                            // makes the whole sequence a move.
                            parentFolder.DeleteItem(dictationRef, Folder.EventType.Innner);
                            newItem = tmpItem;
                            FileOperation.Instance.Processor.OperationLog.ItemMoved(dictationRef, parentFolder, outFolder);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logging.Error(CLASSNAME, "ReservationSendOutBox", string.Empty, ex);
                        // Any exception turns into ErrException; the finally block still resumes
                        // watching.
                        resultCode = ResultCode.ErrException;
                    }
                    finally
                    {
                        parentFolder.ResumeWatch();
                    }
                }
            }

            // 送信予約情報リストに登録する
            if (resultCode == ResultCode.OK)
            {
                // Runs after both locks are released and only on success, recording the
                // reservation against the outbox file and whether it replaced an existing one.
                resultCode = FileOperationUtilities.ChangeSendReservationInfo(dictationRef, outFolder, fileName, isOverwrite);
                //変更した値を読み直す。
                newItem = GetWorkItemPropertiesFromCache(outFolder, newItem.FilePath);
            }

            return resultCode;
        }

        #endregion
    }
}

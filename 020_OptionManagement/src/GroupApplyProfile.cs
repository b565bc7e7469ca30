/*
 * Copies chosen settings from a source OptionManager into a destination OptionManager, steered by
 * a Hashtable whose string keys are dotted paths such as Folder.1001.Name.Name or
 * WORKFLOW.General.X. Exec runs six stages in a fixed order: folders, workflow, e-mail/FTP,
 * devices, software update and management. It stops at the first stage that returns false. Most
 * stages find the sections named in the table, read that configuration object from both managers,
 * call ApplyMerge on the destination object with the key table left after ExtractionTable strips
 * the section prefix, and store the result. The folder stage also copies single fields by folder
 * type and adds or removes user folders. The device stage then lines up each device's primary
 * author and worktype IDs with the workflow ID lists and clears folder worktype names that are no
 * longer flagged for transfer.
 */
using System;

namespace OptionManagement
{
    /// <summary>
    /// 一括適用処理クラス
    /// </summary>
    public static class GroupApplyProfile
    {
        /// <summary>
        /// 通知種別「作成者ID」
        /// </summary>
        private const string cstrAuthorElementType = "7";

        /// <summary>
        /// 通知種別「ワークタイプID」
        /// </summary>
        private const string cstrWorktypeElementType = "8";

        /// <summary>
        /// 一括適用処理を実行する。
        /// </summary>
        /// <param name="clsDstOptMgr">一括マージ実行前のオプション管理オブジェクト</param>
        /// <param name="clsSrcOptMgr">一括マージ処理に使うオプション管理オブジェクト</param>
        /// <param name="tblGroupApply">一括マージ対象データ</param>
        /// <returns>処理結果　TRUE：OK　FALSE：ＮＧ</returns>
        public static bool Exec(OptionManager clsDstOptMgr, OptionManager clsSrcOptMgr, System.Collections.Hashtable tblGroupApply)
        {
            // Both managers must be non-null. tblGroupApply is not checked here, so a null table
            // throws in Folder when its keys are enumerated.
            if (clsDstOptMgr == null)
            {
                return false;
            }

            if (clsSrcOptMgr == null)
            {
                return false;
            }

            // Each stage writes its results into clsDstOptMgr as it goes, so a false from a later
            // stage leaves earlier changes in place. Of the six stages, only Folder has a path
            // that returns false; the others return true once they finish.
            if (!Folder(clsDstOptMgr, clsSrcOptMgr, tblGroupApply))
            {
                return false;

            }
            // Workflow, EmailFTP, Update and Management touch only sections whose keys appear in
            // tblGroupApply. A table with no WORKFLOW keys, for example, leaves every workflow
            // setting as it was.
            if (!Workflow(clsDstOptMgr, clsSrcOptMgr, tblGroupApply))
            {
                return false;

            }
            if (!EmailFTP(clsDstOptMgr, clsSrcOptMgr, tblGroupApply))
            {
                return false;

            }

            // Device runs after Workflow, so the author and worktype ID lists it reads from the
            // destination already include any WORKFLOW.Author or WORKFLOW.Worktype merge stored by
            // Workflow.
            if (!Device(clsDstOptMgr, clsSrcOptMgr, tblGroupApply))
            {
                return false;

            }
            if (!Update(clsDstOptMgr, clsSrcOptMgr, tblGroupApply))
            {
                return false;

            }
            if (!Management(clsDstOptMgr, clsSrcOptMgr, tblGroupApply))
            {
                return false;

            }

            // Reached only when every stage returned true.
            return true;
        }

        /// <summary>
        /// フォルダプロパティ項目を一括適用をする
        /// </summary>
        /// <param name="xnDst">対象ＤＳＳライブラリ</param>
        /// <param name="xnSrc">一括適用者のＤＳＳライブラリ</param>
        /// <param name="tblGroupApply">一括適用設定</param>
        /// <returns>処理結果 true:OK、false:NG</returns>
        private static bool Folder(OptionManager xnDst, OptionManager xnSrc, System.Collections.Hashtable tblGroupApply)
        {
            foreach (string key in tblGroupApply.Keys)
            {
                string strValue = (string)key;
            }

            // FolderPropaty runs before FolderStructure. It stores the destination list with
            // SetCfgFdFolders, including entries it created for source folder types the
            // destination lacked. FolderStructure then reads that stored list back when it decides
            // which folders to remove or add.
            if (!FolderPropaty(xnDst, xnSrc, tblGroupApply))
            {
                // A false from any of the three folder sub-steps ends Folder at once, and Exec
                // then skips every later stage.
                return false;
            }
            if (!FolderStructure(xnDst, xnSrc, tblGroupApply))
            {
                return false;
            }
            if (!FolderButton(xnDst, xnSrc, tblGroupApply))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// フォルダ一括適用
        /// </summary>
        /// <param name="xnDst">適用先</param>
        /// <param name="xnSrc">適用元</param>
        /// <param name="tblGroupApply">設定</param>
        /// <returns>処理結果</returns>
        private static bool FolderStructure(OptionManager xnDst, OptionManager xnSrc, System.Collections.Hashtable tblGroupApply)
        {
            // Works in two passes over the folder lists of both managers. The first pass removes
            // destination folders that no active source folder covers; the second adds source
            // folders that have no matching destination folder. A source folder counts as active
            // only when uiApplytothemembers is above zero. Both passes ignore folders whose uiType
            // is below 1000. The result is true unless one of the four list fetches yields null.
            System.Collections.ArrayList aryUserFolderList = null;
            System.Collections.ArrayList aryDefFolderList = null;

            // Source entries are the folders to keep or add; destination entries are the
            // candidates for removal.
            xnSrc.GetCfgFdFolderList(out aryUserFolderList);
            // A null list from either manager ends the method with false before any folder is
            // removed.
            if (aryUserFolderList == null)
            {
                return false;
            }

            xnDst.GetCfgFdFolderList(out aryDefFolderList);
            if (aryDefFolderList == null)
            {
                return false;
            }

            // グループポリシーで作成されていないフォルダを削除
            foreach (CfgFdFolder cfgFdFolderDefault in aryDefFolderList)
            {
                // blExist starts true and is cleared when an active source folder has the same
                // path. So true here means the destination folder has no active counterpart in the
                // source.
                string strPath = cfgFdFolderDefault.strPath;
                bool blExist = true;
                foreach (CfgFdFolder cfgFdFolderUser in aryUserFolderList)
                {
                    // string.Compare is called with ignoreCase true, so a destination path
                    // c:\data\a matches a source path C:\DATA\A. The match counts only if that
                    // source folder's uiApplytothemembers is 1 or more.
                    if (string.Compare(strPath, cfgFdFolderUser.strPath, true) == 0 && cfgFdFolderUser.uiApplytothemembers > 0)
                    {
                        blExist = false;
                        break;
                    }
                }
                // グループポリシーにないものは削除
                if (blExist)
                {
                    // Only types 1000 and above whose parent is 1 or 201 are removed. Lower types
                    // are never removed here, even when they are missing from the policy.
                    if (cfgFdFolderDefault.uiType >= 1000)
                    {
                        if (cfgFdFolderDefault.uiParent == 1 || cfgFdFolderDefault.uiParent == 201)
                        {
                            xnDst.RemoveCfgFdFolder(cfgFdFolderDefault);
                        }
                    }
                }
            }

            // グループポリシーからフォルダを作成
            xnSrc.GetCfgFdFolderList(out aryUserFolderList);
            // Both lists are fetched again after the removal pass, so the second pass compares
            // against the destination as it stands after the RemoveCfgFdFolder calls. A null from
            // either fetch still returns false, even though removals may already have been made.
            if (aryUserFolderList == null)
            {
                return false;
            }

            xnDst.GetCfgFdFolderList(out aryDefFolderList);
            if (aryDefFolderList == null)
            {
                return false;
            }

            // The second pass ignores uiApplytothemembers until the final test, so even inactive
            // source folders are compared against the destination first.
            foreach (CfgFdFolder cfgFdFolderUser in aryUserFolderList)
            {
                // uiTypeUsr starts at the source folder's own type. It is the first type number
                // tried when a free slot is searched for below.
                uint uiTypeUsr = cfgFdFolderUser.uiType; ;
                string strPathUsr = cfgFdFolderUser.strPath;
                // blNotExist stays true only if no destination folder matches under any of the
                // four tests below. The first test that matches ends the inner loop.
                bool blNotExist = true;
                foreach (CfgFdFolder cfgFdFolderDef in aryDefFolderList)
                {
                    // 一括適用パス指定がユーザフォルダ指定パスと一致する場合
                    if (string.Compare(strPathUsr, cfgFdFolderDef.strPath, true) == 0)
                    {
                        // The exact path test uses the same case-insensitive comparison as the
                        // removal pass.
                        blNotExist = false;
                        break;
                    }
                    // 一括適用パス指定がユーザフォルダ指定パス上位にある場合の判定追加
                    if (!string.IsNullOrEmpty(strPathUsr) && cfgFdFolderDef.strPath.ToUpper().Contains(strPathUsr.ToUpper()))
                    {
                        // The containment tests are plain substring checks on upper-cased paths,
                        // so a match anywhere counts, not only a leading one. Example: source
                        // C:\Data matches destination c:\data\sub. The empty-string guard matters
                        // because every string contains the empty string, so an empty source path
                        // would otherwise match every destination folder.
                        blNotExist = false;
                        break;
                    }
                    // 一括適用パス指定がユーザフォルダ指定パス配下にある場合の判定追加
                    if (!string.IsNullOrEmpty(cfgFdFolderDef.strPath) && strPathUsr.ToUpper().Contains(cfgFdFolderDef.strPath.ToUpper()))
                    {
                        // This mirror test catches a destination path that lies inside the source
                        // path. An empty destination path is skipped for the same reason as above.
                        blNotExist = false;
                        break;
                    }
                    // 同じ名称で、デフォルトで存在するものは判断しない
                    if (cfgFdFolderUser.strName == cfgFdFolderDef.strName && cfgFdFolderDef.uiType >= 1000)
                    {
                        // Equal names count as a match only when the destination folder's type is
                        // 1000 or more. The name comparison uses ==, so it is ordinal and
                        // case-sensitive.
                        blNotExist = false;
                        break;
                    }
                }

                // A source folder is added only when it matched nothing, is active and has type
                // 1000 or more, so lower-numbered source folders are never added here.
                if (blNotExist && cfgFdFolderUser.uiApplytothemembers > 0 && cfgFdFolderUser.uiType >= 1000)
                {
                    // タグの割り当て
                    for (; uiTypeUsr < 10000; uiTypeUsr++)
                    {
                        // Searches upward from the source type for the first number the
                        // destination does not use, testing each one with GetCfgFdFolder. Example:
                        // source type 1002, with 1002 and 1003 already taken in the destination,
                        // gives 1004. If every number up to 9999 is taken, the loop ends with
                        // uiTypeUsr at 10000. A source type of 10000 or more skips the loop and
                        // keeps its own number.
                        CfgFdFolder cfgFdFolderDef = null;
                        xnDst.GetCfgFdFolder(uiTypeUsr, out cfgFdFolderDef);
                        if (cfgFdFolderDef == null)
                        {
                            break;
                        }
                    }

                    CfgFdFolder cfgFdFolderDef1 = null;
                    xnDst.CreateCfgFdFolder(out cfgFdFolderDef1);
                    cfgFdFolderDef1 = cfgFdFolderUser;
                    // The entry added carries the free type number found above, while every other
                    // field keeps the source folder's values.
                    cfgFdFolderDef1.uiType = uiTypeUsr;
                    xnDst.AddCfgFdFolder(cfgFdFolderDef1);
                }
            }

            // Returns true once both passes finish, whether or not any folder was removed or
            // added.
            return true;
        }

        /// <summary>
        /// フォルダー設定画面
        /// フォルダ一括適用
        /// </summary>
        /// <param name="xnDst">対象ＤＳＳライブラリ</param>
        /// <param name="xnSrc">一括適用者のＤＳＳライブラリ</param>
        /// <param name="tblGroupApply">一括適用設定</param>
        /// <returns>処理結果</returns>
        private static bool FolderButton(OptionManager xnDst, OptionManager xnSrc, System.Collections.Hashtable tblGroupApply)
        {
            // ExtractionTable strips the "Folder.Base." prefix, so a key Folder.Base.X becomes X
            // in hstType. With no such keys the table is empty, and the method returns true
            // without reading either design object.
            System.Collections.Hashtable hstType = ExtractionTable("Folder.Base", tblGroupApply);
            if (0 < hstType.Count)
            {
                CfgFdFolderDesign cfgFdFolderDesign = null;
                CfgFdFolderDesign cfgFdFolderDesignDef = null;
                xnSrc.GetCfgFdFolderDesign(out cfgFdFolderDesign);
                // A null design from either manager returns false, which stops Folder and then
                // Exec.
                if (cfgFdFolderDesign == null)
                {
                    return false;
                }

                xnDst.GetCfgFdFolderDesign(out cfgFdFolderDesignDef);
                if (cfgFdFolderDesignDef == null)
                {
                    return false;
                }

                // The destination design absorbs the source design under the stripped key table,
                // and the merged destination object is stored back.
                cfgFdFolderDesignDef.ApplyMerge(cfgFdFolderDesign, hstType);
                xnDst.SetCfgFdFolderDesign(cfgFdFolderDesignDef);
            }

            return true;
        }

        /// <summary>
        /// フォルダーのプロパティ項目を一括適用する
        /// </summary>
        /// <param name="xnDst">対象ＤＳＳライブラリ</param>
        /// <param name="xnSrc">一括適用者のＤＳＳライブラリ</param>
        /// <param name="tblGroupApply">一括適用設定</param>
        /// <returns>処理結果 true:OK、false:NG</returns>
        private static bool FolderPropaty(OptionManager xnDst, OptionManager xnSrc, System.Collections.Hashtable tblGroupApply)
        {
            // Pairs each source folder with the first destination folder of the same uiType,
            // creating one when none exists, then copies fields one by one according to which keys
            // are present in tblGroupApply. Keys take the form Folder.<type>.<setting>.<part>.
            // Only presence is tested, so a key's value never matters. The whole destination list,
            // new entries included, is written back in one SetCfgFdFolders call at the end.
            System.Collections.ArrayList arySrcFolder = null;
            xnSrc.GetCfgFdFolderList(out arySrcFolder);
            if (arySrcFolder == null)
            {
                return false;
            }

            System.Collections.ArrayList aryDstFolder = null;
            xnDst.GetCfgFdFolderList(out aryDstFolder);
            if (aryDstFolder == null)
            {
                return false;
            }

            // Walks the source list by index, so each source folder is handled exactly once, even
            // when aryDstFolder grows during the loop.
            for (int iIndex = 0; iIndex < arySrcFolder.Count; iIndex++)
            {
                CfgFdFolder cfgFdFolder = (CfgFdFolder)arySrcFolder[iIndex];
                uint uiType = cfgFdFolder.uiType;
                // strTypeKey is the decimal type number, for example 1001, which becomes the
                // second part of every key built below, as in Folder.1001.Path.Path.
                string strTypeKey = uiType.ToString();

                // タイプで対象フォルダを見つける
                CfgFdFolder cfgFdFolderTo = null;
                // Destination entries are matched by type alone, never by path or name. If the
                // destination holds two entries of the same type, only the first is updated.
                foreach (CfgFdFolder cfgFdFolder2 in aryDstFolder)
                {
                    if (cfgFdFolder2.uiType == uiType)
                    {
                        cfgFdFolderTo = cfgFdFolder2;
                        break;
                    }
                }

                // 存在しない場合は作成する
                if (cfgFdFolderTo == null)
                {
                    // A new destination entry gets only its uiType here; every other field keeps
                    // what CreateCfgFdFolder gave it unless a key below copies it. It is appended
                    // to aryDstFolder, so a later source folder of the same type finds it, and the
                    // final SetCfgFdFolders saves it.
                    xnDst.CreateCfgFdFolder(out cfgFdFolderTo);
                    cfgFdFolderTo.uiType = uiType;
                    aryDstFolder.Add(cfgFdFolderTo);
                }

                // tblOptions1 refers to the same table as tblGroupApply; nothing is copied.
                System.Collections.Hashtable tblOptions1 = tblGroupApply;
                // 有効化
                if (ApplyCheck(tblOptions1, string.Format("Folder.{0}.Enabled.Enabled", strTypeKey)))
                {
                    // Every setting below follows one pattern. The value key copies the value. The
                    // Locked key copies the group string and, when that copied group is non-empty,
                    // also copies the value. So Folder.5.Enabled.Locked on its own still transfers
                    // uiEnabled when the source group is set, and transfers only an empty group
                    // when it is not.
                    cfgFdFolderTo.uiEnabled = cfgFdFolder.uiEnabled;
                }
                if (ApplyCheck(tblOptions1, string.Format("Folder.{0}.Enabled.Locked", strTypeKey)))
                {
                    cfgFdFolderTo.strEnabledGroup = cfgFdFolder.strEnabledGroup;
                    // ユーザーで有効化の場合は、ロックのみ有効化
                    if (!string.IsNullOrEmpty(cfgFdFolderTo.strEnabledGroup))
                    {
                        cfgFdFolderTo.uiEnabled = cfgFdFolder.uiEnabled;
                    }
                }

                // フォルダ名称
                if (ApplyCheck(tblOptions1, string.Format("Folder.{0}.Name.Name", strTypeKey)))
                {
                    cfgFdFolderTo.strName = cfgFdFolder.strName;
                }
                if (ApplyCheck(tblOptions1, string.Format("Folder.{0}.Name.Locked", strTypeKey)))
                {
                    cfgFdFolderTo.strNameGroup = cfgFdFolder.strNameGroup;
                    // ユーザーで有効化の場合は、ロックのみ有効化
                    if (!string.IsNullOrEmpty(cfgFdFolderTo.strNameGroup))
                    {
                        cfgFdFolderTo.strName = cfgFdFolder.strName;
                    }
                }

                // フォルダ名同期
                if (ApplyCheck(tblOptions1, string.Format("Folder.{0}.SyncFolderName.Enabled", strTypeKey)))
                {
                    cfgFdFolderTo.uiSyncFolderName = cfgFdFolder.uiSyncFolderName;
                }
                if (ApplyCheck(tblOptions1, string.Format("Folder.{0}.SyncFolderName.Locked", strTypeKey)))
                {
                    cfgFdFolderTo.strSyncFolderNameGroup = cfgFdFolder.strSyncFolderNameGroup;
                    // ユーザーで有効化の場合は、ロックのみ有効化
                    if (!string.IsNullOrEmpty(cfgFdFolderTo.strSyncFolderNameGroup))
                    {
                        cfgFdFolderTo.uiSyncFolderName = cfgFdFolder.uiSyncFolderName;
                    }
                }

                // フォルダパス
                if (ApplyCheck(tblOptions1, string.Format("Folder.{0}.Path.Path", strTypeKey)))
                {
                    cfgFdFolderTo.strPath = cfgFdFolder.strPath;
                }
                if (ApplyCheck(tblOptions1, string.Format("Folder.{0}.Path.Locked", strTypeKey)))
                {
                    cfgFdFolderTo.strPathGroup = cfgFdFolder.strPathGroup;

                    // ユーザーで有効化の場合は、ロックのみ有効化
                    if (!string.IsNullOrEmpty(cfgFdFolderTo.strPathGroup))
                    {
                        cfgFdFolderTo.strPath = cfgFdFolder.strPath;
                    }
                }

                // 暗号化
                if (ApplyCheck(tblOptions1, string.Format("Folder.{0}.Encryption.Enabled", strTypeKey)))
                {
                    cfgFdFolderTo.uiEncryption = cfgFdFolder.uiEncryption;
                }
                if (ApplyCheck(tblOptions1, string.Format("Folder.{0}.Encryption.Locked", strTypeKey)))
                {
                    cfgFdFolderTo.strEncryptionGroup = cfgFdFolder.strEncryptionGroup;
                    // ユーザーで有効化の場合は、ロックのみ有効化
                    if (!string.IsNullOrEmpty(cfgFdFolderTo.strEncryptionGroup))
                    {
                        cfgFdFolderTo.uiEncryption = cfgFdFolder.uiEncryption;
                    }
                }

                // 暗号化パスワード
                if (ApplyCheck(tblOptions1, string.Format("Folder.{0}.Password.Password", strTypeKey)))
                {
                    cfgFdFolderTo.strPassword = cfgFdFolder.strPassword;
                }
                if (ApplyCheck(tblOptions1, string.Format("Folder.{0}.Password.Locked", strTypeKey)))
                {
                    cfgFdFolderTo.strPasswordGroup = cfgFdFolder.strPasswordGroup;
                    // ユーザーで有効化の場合は、ロックのみ有効化
                    if (!string.IsNullOrEmpty(cfgFdFolderTo.strPasswordGroup))
                    {
                        cfgFdFolderTo.strPassword = cfgFdFolder.strPassword;
                    }
                }

                // 暗号化形式
                if (ApplyCheck(tblOptions1, string.Format("Folder.{0}.EncryptionFormat.EncryptionFormat", strTypeKey)))
                {
                    cfgFdFolderTo.uiEncryptionFormat = cfgFdFolder.uiEncryptionFormat;
                }
                if (ApplyCheck(tblOptions1, string.Format("Folder.{0}.EncryptionFormat.Locked", strTypeKey)))
                {
                    cfgFdFolderTo.strEncryptionFormatGroup = cfgFdFolder.strEncryptionFormatGroup;
                    // ユーザーで有効化の場合は、ロックのみ有効化
                    if (!string.IsNullOrEmpty(cfgFdFolderTo.strEncryptionFormatGroup))
                    {
                        cfgFdFolderTo.uiEncryptionFormat = cfgFdFolder.uiEncryptionFormat;
                    }
                }

                // 所有権
                if (ApplyCheck(tblOptions1, string.Format("Folder.{0}.Ownership.Enabled", strTypeKey)))
                {
                    cfgFdFolderTo.uiOwnership = cfgFdFolder.uiOwnership;
                }
                if (ApplyCheck(tblOptions1, string.Format("Folder.{0}.Ownership.Locked", strTypeKey)))
                {
                    cfgFdFolderTo.strOwnershipGroup = cfgFdFolder.strOwnershipGroup;
                    // ユーザーで有効化の場合は、ロックのみ有効化
                    if (!string.IsNullOrEmpty(cfgFdFolderTo.strOwnershipGroup))
                    {
                        cfgFdFolderTo.uiOwnership = cfgFdFolder.uiOwnership;
                    }
                }

                // 自動ダウンロード
                if (ApplyCheck(tblOptions1, string.Format("Folder.{0}.AutoDownload.Enabled", strTypeKey)))
                {
                    cfgFdFolderTo.uiAutoDownload = cfgFdFolder.uiAutoDownload;
                }
                if (ApplyCheck(tblOptions1, string.Format("Folder.{0}.AutoDownload.Locked", strTypeKey)))
                {
                    cfgFdFolderTo.strAutoDownloadGroup = cfgFdFolder.strAutoDownloadGroup;
                    // ユーザーで有効化の場合は、ロックのみ有効化
                    if (!string.IsNullOrEmpty(cfgFdFolderTo.strAutoDownloadGroup))
                    {
                        cfgFdFolderTo.uiAutoDownload = cfgFdFolder.uiAutoDownload;
                    }
                }

                // フォーマット自動変換
                if (ApplyCheck(tblOptions1, string.Format("Folder.{0}.FormatConversion.Enabled", strTypeKey)))
                {
                    cfgFdFolderTo.uiFormatConversion = cfgFdFolder.uiFormatConversion;
                }
                if (ApplyCheck(tblOptions1, string.Format("Folder.{0}.FormatConversion.Format", strTypeKey)))
                {
                    // Format and OriginalDeletion have their own keys but no group of their own.
                    // The single FormatConversion group covers them, and its Locked step copies
                    // all three values when the group is non-empty.
                    cfgFdFolderTo.uiFormatConversionAudioFormat = cfgFdFolder.uiFormatConversionAudioFormat;
                }
                if (ApplyCheck(tblOptions1, string.Format("Folder.{0}.FormatConversion.OriginalDeletion", strTypeKey)))
                {
                    cfgFdFolderTo.uiFormatConversionOriginalDeletion = cfgFdFolder.uiFormatConversionOriginalDeletion;
                }
                if (ApplyCheck(tblOptions1, string.Format("Folder.{0}.FormatConversion.Locked", strTypeKey)))
                {
                    cfgFdFolderTo.strFormatConversionGroup = cfgFdFolder.strFormatConversionGroup;
                    // ユーザーで有効化の場合は、ロックのみ有効化
                    if (!string.IsNullOrEmpty(cfgFdFolderTo.strFormatConversionGroup))
                    {
                        cfgFdFolderTo.uiFormatConversion = cfgFdFolder.uiFormatConversion;
                        cfgFdFolderTo.uiFormatConversionAudioFormat = cfgFdFolder.uiFormatConversionAudioFormat;
                        cfgFdFolderTo.uiFormatConversionOriginalDeletion = cfgFdFolder.uiFormatConversionOriginalDeletion;
                    }
                }

                // バックアップ
                if (ApplyCheck(tblOptions1, string.Format("Folder.{0}.Backup.Enabled", strTypeKey)))
                {
                    cfgFdFolderTo.uiBuckup = cfgFdFolder.uiBuckup;
                }
                if (ApplyCheck(tblOptions1, string.Format("Folder.{0}.Backup.Locked", strTypeKey)))
                {
                    cfgFdFolderTo.strBuckupGroup = cfgFdFolder.strBuckupGroup;
                    if (!string.IsNullOrEmpty(cfgFdFolderTo.strBuckupGroup))
                    {
                        cfgFdFolderTo.uiBuckup = cfgFdFolder.uiBuckup;
                    }
                }

                // ファイル消去
                if (ApplyCheck(tblOptions1, string.Format("Folder.{0}.Cleaning.Enabled", strTypeKey)))
                {
                    cfgFdFolderTo.uiCleaning = cfgFdFolder.uiCleaning;
                }
                if (ApplyCheck(tblOptions1, string.Format("Folder.{0}.Cleaning.Period", strTypeKey)))
                {
                    // Period and unit are always copied together, whichever of the two keys is
                    // present, so a copied period is never left paired with the destination's old
                    // unit.
                    cfgFdFolderTo.uiCleaningPeriod = cfgFdFolder.uiCleaningPeriod;
                    cfgFdFolderTo.uiCleaningUnit = cfgFdFolder.uiCleaningUnit;
                }
                if (ApplyCheck(tblOptions1, string.Format("Folder.{0}.Cleaning.Unit", strTypeKey)))
                {
                    cfgFdFolderTo.uiCleaningUnit = cfgFdFolder.uiCleaningUnit;
                    cfgFdFolderTo.uiCleaningPeriod = cfgFdFolder.uiCleaningPeriod;
                }
                if (ApplyCheck(tblOptions1, string.Format("Folder.{0}.Cleaning.Option", strTypeKey)))
                {
                    cfgFdFolderTo.uiCleaningOption = cfgFdFolder.uiCleaningOption;
                }
                if (ApplyCheck(tblOptions1, string.Format("Folder.{0}.Cleaning.Locked", strTypeKey)))
                {
                    cfgFdFolderTo.strCleaningGroup = cfgFdFolder.strCleaningGroup;
                    if (!string.IsNullOrEmpty(cfgFdFolderTo.strCleaningGroup))
                    {
                        // A non-empty cleaning group copies all four cleaning fields, including
                        // the option value that otherwise has its own key.
                        cfgFdFolderTo.uiCleaning = cfgFdFolder.uiCleaning;
                        cfgFdFolderTo.uiCleaningPeriod = cfgFdFolder.uiCleaningPeriod;
                        cfgFdFolderTo.uiCleaningUnit = cfgFdFolder.uiCleaningUnit;
                        cfgFdFolderTo.uiCleaningOption = cfgFdFolder.uiCleaningOption;
                    }
                }

                // 削除済みファイルの消去
                if (ApplyCheck(tblOptions1, string.Format("Folder.{0}.Purge.Enabled", strTypeKey)))
                {
                    cfgFdFolderTo.uiPurge = cfgFdFolder.uiPurge;
                }
                if (ApplyCheck(tblOptions1, string.Format("Folder.{0}.Purge.Period", strTypeKey)))
                {
                    // Purge period and unit follow the same pairing rule as the cleaning ones.
                    cfgFdFolderTo.uiPurgePeriod = cfgFdFolder.uiPurgePeriod;
                    cfgFdFolderTo.uiPurgeUnit = cfgFdFolder.uiPurgeUnit;
                }
                if (ApplyCheck(tblOptions1, string.Format("Folder.{0}.Purge.Unit", strTypeKey)))
                {
                    cfgFdFolderTo.uiPurgeUnit = cfgFdFolder.uiPurgeUnit;
                    cfgFdFolderTo.uiPurgePeriod = cfgFdFolder.uiPurgePeriod;
                }
                if (ApplyCheck(tblOptions1, string.Format("Folder.{0}.Purge.Locked", strTypeKey)))
                {
                    cfgFdFolderTo.strPurgeGroup = cfgFdFolder.strPurgeGroup;
                    if (!string.IsNullOrEmpty(cfgFdFolderTo.strPurgeGroup))
                    {
                        cfgFdFolderTo.uiPurge = cfgFdFolder.uiPurge;
                        cfgFdFolderTo.uiPurgePeriod = cfgFdFolder.uiPurgePeriod;
                        cfgFdFolderTo.uiPurgeUnit = cfgFdFolder.uiPurgeUnit;
                    }
                }

                // ドキュメントタイプ
                string strKey = string.Format("Folder.{0}.DocumentType.DocumentType", strTypeKey);
                // Unlike the other settings, the supported document types pass through
                // OptionMergeList.DocumentTypes for every source folder, with the key, both
                // current strings and the table. That call decides the merged value, and the
                // Locked step below can still overwrite it with the source string.
                cfgFdFolderTo.strSupprotDocumentType = OptionMergeList.DocumentTypes(strKey, cfgFdFolderTo.strSupprotDocumentType, cfgFdFolder.strSupprotDocumentType, tblOptions1);
                if (ApplyCheck(tblOptions1, string.Format("Folder.{0}.DocumentType.Locked", strTypeKey)))
                {
                    cfgFdFolderTo.strSupprotDocumentTypeGroup = cfgFdFolder.strSupprotDocumentTypeGroup;
                    if (!string.IsNullOrEmpty(cfgFdFolderTo.strSupprotDocumentTypeGroup))
                    {
                        cfgFdFolderTo.strSupprotDocumentType = cfgFdFolder.strSupprotDocumentType;
                    }
                }

                // 通知
                if (ApplyCheck(tblOptions1, string.Format("Folder.{0}.Notification.Enabled", strTypeKey)))
                {
                    // Notification has only Enabled and Locked keys, so its single value is all
                    // this method copies for it.
                    cfgFdFolderTo.uiNotifiacation = cfgFdFolder.uiNotifiacation;
                }
                if (ApplyCheck(tblOptions1, string.Format("Folder.{0}.Notification.Locked", strTypeKey)))
                {
                    cfgFdFolderTo.strNotifiacationGroup = cfgFdFolder.strNotifiacationGroup;
                    if (!string.IsNullOrEmpty(cfgFdFolderTo.strNotifiacationGroup))
                    {
                        cfgFdFolderTo.uiNotifiacation = cfgFdFolder.uiNotifiacation;
                    }
                }
            }

            // The list is stored once, after every source folder has been processed, and the
            // method then reports true.
            xnDst.SetCfgFdFolders(aryDstFolder);
            return true;
        }

        /// <summary>
        /// フォルダグループポリシー一括適用マージ処理
        /// </summary>
        /// <param name="aryUserFoldr">更新前フォルダ情報</param>
        /// <param name="aryDefaultFoldr">グループポリシーフォルダ情報</param>
        /// <returns>マージ後の配列</returns>
        public static System.Collections.ArrayList FolderGroupApplyMerge(System.Collections.ArrayList aryUserFoldr, System.Collections.ArrayList aryDefaultFoldr)
        {
            // Builds a new list in the order of aryDefaultFoldr and includes a folder type only
            // when aryUserFoldr also holds that type. Default folders with no user match are left
            // out, and user-only types never appear. For each matched pair the user entry is kept
            // when its uiApplytothemembers is exactly 1; otherwise the default entry is kept.
            // Example: defaults of types 1, 2 and 1001, with users of type 1 (flag 0) and type
            // 1001 (flag 1), give [default 1, user 1001]. Neither input list is changed, and the
            // entries are shared rather than copied.
            System.Collections.ArrayList aryFoldr = new System.Collections.ArrayList();

            foreach (CfgFdFolder cfgFdFolder in aryDefaultFoldr)
            {
                uint uiType = cfgFdFolder.uiType;

                // タイプが合致したフォルダを見つける
                CfgFdFolder cfgFdFolderTo = null;
                foreach (CfgFdFolder cfgFdFolderTarget in aryUserFoldr)
                {
                    if (cfgFdFolderTarget.uiType == uiType)
                    {
                        cfgFdFolderTo = cfgFdFolderTarget;
                        break;
                    }
                }

                if (cfgFdFolderTo != null)
                {
                    // フォルダが作成されている場合
                    if (cfgFdFolderTo.uiApplytothemembers == 1)
                    {
                        // ユーザーフォルダグループポリシーで適用された場合は、ユーザーフォルダの情報を採用する
                        aryFoldr.Add(cfgFdFolderTo);
                    }
                    else
                    {
                        // ユーザーフォルダグループポリシーで適用されない場合は、デフォルトフォルダの情報を採用する
                        aryFoldr.Add(cfgFdFolder);
                    }
                }
            }

            return aryFoldr;
        }

        /// <summary>
        /// Key指定の地が存在するか判定する
        /// </summary>
        /// <param name="tbl">Hashtable</param>
        /// <param name="strKey">項目のキー</param>
        /// <returns>true:グループポリシーあり、false:グループポリシーなし</returns>
        public static bool ApplyCheck(System.Collections.Hashtable tbl, string strKey)
        {
            // Only key presence counts, so a key mapped to null or to any other value still
            // returns true. Hashtable compares string keys ordinally and case-sensitively, so
            // folder.3.name.name does not match Folder.3.Name.Name.
            bool blCheck = tbl.ContainsKey(strKey);
            return blCheck;
        }

        /// <summary>
        /// keyで文字列を判定して、合致したデータを返却。
        /// </summary>
        /// <param name="key">キー</param>
        /// <param name="countTab">取得したいドット区切りの数</param>
        /// <param name="tblOriginal">オリジナルテーブル</param>
        /// <returns>指定したキーにヒットしたデータ</returns>
        private static string[] ExtractionKey(string key, int countTab, System.Collections.Hashtable tblOriginal)
        {
            // Collects the distinct leading parts of every key that starts with key, cut to
            // countTab dot-separated parts. Example: key WORKFLOW with countTab 2, and table keys
            // WORKFLOW.General.A.B, WORKFLOW.General.C and WORKFLOW.Logging.X, give
            // [WORKFLOW.General, WORKFLOW.Logging]. The order follows Hashtable enumeration, which
            // is not defined.
            System.Collections.Generic.List<string> keyList = new System.Collections.Generic.List<string>();

            foreach (System.Collections.DictionaryEntry dictionaryEntry in tblOriginal)
            {
                string strKey = (string)dictionaryEntry.Key;
                // The start test is IndexOf(key) == 0, a plain string prefix check that does not
                // require a dot right after key.
                if (strKey.IndexOf(key) == 0)
                {
                    // Each matching key must have at least countTab parts, because strVals is
                    // indexed up to countTab - 1 with no length check. A countTab above 3 behaves
                    // like 3, and 0 or less yields the empty string.
                    string[] strVals = strKey.Split('.');
                    string strTemp = string.Empty;
                    if (countTab >= 1)
                    {
                        strTemp = strVals[0];
                    }

                    if (countTab >= 2)
                    {
                        strTemp = strTemp + '.' + strVals[1];
                    }

                    if (countTab >= 3)
                    {
                        strTemp = strTemp + '.' + strVals[2];
                    }

                    // Each truncated key is kept once, so a caller's loop handles a section only
                    // once, however many keys that section has.
                    if (!keyList.Contains(strTemp))
                    {
                        keyList.Add(strTemp);
                    }
                }
            }

            return keyList.ToArray();
        }

        /// <summary>
        /// テーブルからキーに該当するキーマッチテーブルを取得
        /// </summary>
        /// <param name="key">キー</param>
        /// <param name="tblOriginal">オリジナルテーブル</param>
        /// <returns>結果テーブル</returns>
        public static System.Collections.Hashtable ExtractionTable(string key, System.Collections.Hashtable tblOriginal)
        {
            // Returns a new table holding every entry whose key starts with key plus a dot, with
            // that prefix removed and the value kept. Example: key WORKFLOW.General with entry
            // WORKFLOW.General.Sound.Level = v gives Sound.Level = v, while WORKFLOW.GeneralX.Y is
            // not taken because the dot is part of the prefix. Distinct keys stay distinct after
            // the same prefix is removed, so Add never meets a duplicate. Every key in tblOriginal
            // must be a string, because each one is cast before it is tested.
            System.Collections.Hashtable tblResult = new System.Collections.Hashtable();

            foreach (System.Collections.DictionaryEntry dictionaryEntry in tblOriginal)
            {
                string strKeyTarget = key + ".";
                string strKeyTbl = (string)dictionaryEntry.Key;
                if (strKeyTbl.IndexOf(strKeyTarget) == 0)
                {
                    string strVal = strKeyTbl.Substring(strKeyTarget.Length);
                    tblResult.Add(strVal, dictionaryEntry.Value);
                }
            }

            return tblResult;
        }

        /// <summary>
        /// キーの名里にあるデバイス名取得
        /// </summary>
        /// <param name="strKey">通知先種別のキー</param>
        /// <returns>デバイス名</returns>
        private static string GetDeviceName(string strKey)
        {
            // Returns the second dot-separated part, so DEVICE.DevA.7 gives DevA. A key with fewer
            // than two parts throws IndexOutOfRangeException.
            string str = strKey;
            string[] splitStr = str.Split('.');

            return splitStr[1];
        }

        /// <summary>
        /// キーの名里にある通知先種別取得
        /// </summary>
        /// <param name="strKey">通知先種別のキー</param>
        /// <returns>通知先種別</returns>
        private static string GetElementType(string strKey)
        {
            // Returns the third part, so DEVICE.DevA.7 gives 7, which is then used as the key into
            // a device's hstElementList. A key with fewer than three parts throws
            // IndexOutOfRangeException.
            string str = strKey;
            string[] splitStr = str.Split('.');

            return splitStr[2];
        }

        /// <summary>
        /// 指定したキーにあるデバイス名からデバイスを取得する
        /// </summary>
        /// <param name="manager">インスタンス</param>
        /// <param name="strKey">デバイス名</param>
        /// <returns>デバイス</returns>
        private static CfgDvDevice GetCfgDvDevice(OptionManager manager, string strKey)
        {
            // Looks the device up by the name part of the key. The return code of GetCfgDvDevice
            // is not checked, so the caller receives whatever the out parameter holds.
            string deviceName = GetDeviceName(strKey);
            CfgDvDevice cfgDvDevice = null;
            manager.GetCfgDvDevice(deviceName, out cfgDvDevice);

            return cfgDvDevice;
        }

        /// <summary>
        /// ワークフローの一括適用
        /// </summary>
        /// <param name="xnDst">対象DSSライブラリ</param>
        /// <param name="xnSrc">一括適用者のDSSライブラリ</param>
        /// <param name="tblGroupApply">一括適用資設定</param>
        /// <returns>処理結果 true:OK、false:NG</returns>
        private static bool Workflow(OptionManager xnDst, OptionManager xnSrc, System.Collections.Hashtable tblGroupApply)
        {
            // Finds each distinct WORKFLOW.<section> in the table. For every section name in the
            // chain below, it reads that configuration from both managers, merges the source into
            // the destination using the section's stripped key table, and stores the result.
            // Sections not named below are ignored, the order follows ExtractionKey's output, and
            // the method always returns true.
            string[] list = ExtractionKey("WORKFLOW", 2, tblGroupApply);

            // Each section block uses its own three variables, which are set only when that
            // section's key is present.
            CfgWfGeneral cfgWfGeneral = null;
            CfgWfGeneral cfgWfGeneralDef = null;
            System.Collections.Hashtable hashWfGeneral = null;

            CfgWfDownload cfgWfDownload = null;
            CfgWfDownload cfgWfDownloadDef = null;
            System.Collections.Hashtable hashWfDownload = null;

            CfgWfImport cfgWfImport = null;
            CfgWfImport cfgWfImportDef = null;
            System.Collections.Hashtable hashWfImport = null;

            CfgWfRouting cfgWfRouting = null;
            CfgWfRouting cfgWfRoutingDef = null;
            System.Collections.Hashtable hashWfRouting = null;

            CfgWfAuthor cfgWfAuthor = null;
            CfgWfAuthor cfgWfAuthorDef = null;
            System.Collections.Hashtable hashWfAuthor = null;

            CfgWfWorktype cfgWfWorktype = null;
            CfgWfWorktype cfgWfWorktypeDef = null;
            System.Collections.Hashtable hashWfWorktype = null;

            CfgWfDirectRecording cfgWfDirectRecording = null;
            CfgWfDirectRecording cfgWfDirectRecordingDef = null;
            System.Collections.Hashtable hashWfDirectRecording = null;

            CfgWfHandsFreeRecording cfgWfHandsFreeRecording = null;
            CfgWfHandsFreeRecording cfgWfHandsFreeRecordingDef = null;
            System.Collections.Hashtable hashWfHandsFreeRecording = null;

            CfgWfVoiceRecognition cfgWfVoiceRecognition = null;
            CfgWfVoiceRecognition cfgWfVoiceRecognitionDef = null;
            System.Collections.Hashtable hashWfVoiceRecognition = null;

            CfgWfReceive cfgWfReceive = null;
            CfgWfReceive cfgWfReceiveDef = null;
            System.Collections.Hashtable hashWfReceive = null;

            CfgWfAutoCollection cfgWfAutoCollection = null;
            CfgWfAutoCollection cfgWfAutoCollectionDef = null;
            System.Collections.Hashtable hashWfAutoCollection = null;

            CfgWfLogging cfgWfLogging = null;
            CfgWfLogging cfgWfLoggingDef = null;
            System.Collections.Hashtable hashWfLogging = null;

            CfgWfNotification cfgWfNotification = null;
            CfgWfNotification cfgWfNotificationDef = null;
            System.Collections.Hashtable hashWfNotification = null;

            CfgWfTransctiption cfgWfTransctiption = null;
            CfgWfTransctiption cfgWfTransctiptionDef = null;
            System.Collections.Hashtable hashWfTransctiption = null;

            foreach (string strKey in list)
            {
                if (strKey == "WORKFLOW.General")
                {
                    // Every branch takes the same four steps: strip the section prefix, get the
                    // destination object, get the source object, then merge into the destination
                    // and save it. The objects from the Get calls are used directly, so both
                    // managers must supply every section named in the table.
                    hashWfGeneral = ExtractionTable(strKey, tblGroupApply);
                    xnDst.GetCfgWfGeneral(out cfgWfGeneralDef);
                    xnSrc.GetCfgWfGeneral(out cfgWfGeneral);
                    cfgWfGeneralDef.ApplyMerge(cfgWfGeneral, hashWfGeneral);
                    xnDst.SetCfgWfGeneral(cfgWfGeneralDef);
                }
                else if (strKey == "WORKFLOW.Download")
                {
                    hashWfDownload = ExtractionTable(strKey, tblGroupApply);
                    xnDst.GetCfgWfDownload(out cfgWfDownloadDef);
                    xnSrc.GetCfgWfDownload(out cfgWfDownload);
                    cfgWfDownloadDef.ApplyMerge(cfgWfDownload, hashWfDownload);
                    xnDst.SetCfgWfDownload(cfgWfDownloadDef);
                }
                else if (strKey == "WORKFLOW.Import")
                {
                    hashWfImport = ExtractionTable(strKey, tblGroupApply);
                    xnDst.GetCfgWfImport(out cfgWfImportDef);
                    xnSrc.GetCfgWfImport(out cfgWfImport);
                    cfgWfImportDef.ApplyMerge(cfgWfImport, hashWfImport);
                    xnDst.SetCfgWfImport(cfgWfImportDef);
                }
                else if (strKey == "WORKFLOW.AutoClassification")
                {
                    // Keys under WORKFLOW.AutoClassification are merged into the routing
                    // configuration.
                    hashWfRouting = ExtractionTable(strKey, tblGroupApply);
                    xnDst.GetCfgWfRouting(out cfgWfRoutingDef);
                    xnSrc.GetCfgWfRouting(out cfgWfRouting);
                    cfgWfRoutingDef.ApplyMerge(cfgWfRouting, hashWfRouting);
                    xnDst.SetCfgWfRouting(cfgWfRoutingDef);
                }
                else if (strKey == "WORKFLOW.Author")
                {
                    hashWfAuthor = ExtractionTable(strKey, tblGroupApply);
                    xnDst.GetCfgWfAuthor(out cfgWfAuthorDef);
                    xnSrc.GetCfgWfAuthor(out cfgWfAuthor);
                    cfgWfAuthorDef.ApplyMerge(cfgWfAuthor, hashWfAuthor);
                    xnDst.SetCfgWfAuthor(cfgWfAuthorDef);
                }
                else if (strKey == "WORKFLOW.Worktype")
                {
                    hashWfWorktype = ExtractionTable(strKey, tblGroupApply);
                    xnDst.GetCfgWfWorktype(out cfgWfWorktypeDef);
                    xnSrc.GetCfgWfWorktype(out cfgWfWorktype);
                    cfgWfWorktypeDef.ApplyMerge(cfgWfWorktype, hashWfWorktype);
                    xnDst.SetCfgWfWorktype(cfgWfWorktypeDef);
                }
                else if (strKey == "WORKFLOW.DirectRecording")
                {
                    hashWfDirectRecording = ExtractionTable(strKey, tblGroupApply);
                    xnDst.GetCfgWfDirectRecording(out cfgWfDirectRecordingDef);
                    xnSrc.GetCfgWfDirectRecording(out cfgWfDirectRecording);
                    cfgWfDirectRecordingDef.ApplyMerge(cfgWfDirectRecording, hashWfDirectRecording);
                    xnDst.SetCfgWfDirectRecording(cfgWfDirectRecordingDef);
                }
                else if (strKey == "WORKFLOW.HandsFreeRecording")
                {
                    hashWfHandsFreeRecording = ExtractionTable(strKey, tblGroupApply);
                    xnDst.GetCfgWfHandsFreeRecording(out cfgWfHandsFreeRecordingDef);
                    xnSrc.GetCfgWfHandsFreeRecording(out cfgWfHandsFreeRecording);
                    cfgWfHandsFreeRecordingDef.ApplyMerge(cfgWfHandsFreeRecording, hashWfHandsFreeRecording);
                    xnDst.SetCfgWfHandsFreeRecording(cfgWfHandsFreeRecordingDef);
                }
                else if (strKey == "WORKFLOW.VoiceRecognition")
                {
                    hashWfVoiceRecognition = ExtractionTable(strKey, tblGroupApply);
                    xnDst.GetCfgWfVoiceRecognition(out cfgWfVoiceRecognitionDef);
                    xnSrc.GetCfgWfVoiceRecognition(out cfgWfVoiceRecognition);
                    cfgWfVoiceRecognitionDef.ApplyMerge(cfgWfVoiceRecognition, hashWfVoiceRecognition);
                    xnDst.SetCfgWfVoiceRecognition(cfgWfVoiceRecognitionDef);
                }
                else if (strKey == "WORKFLOW.Receive")
                {
                    hashWfReceive = ExtractionTable(strKey, tblGroupApply);
                    xnDst.GetCfgWfReceive(out cfgWfReceiveDef);
                    xnSrc.GetCfgWfReceive(out cfgWfReceive);
                    cfgWfReceiveDef.ApplyMerge(cfgWfReceive, hashWfReceive);
                    xnDst.SetCfgWfReceive(cfgWfReceiveDef);
                }
                else if (strKey == "WORKFLOW.AutoCollection")
                {
                    hashWfAutoCollection = ExtractionTable(strKey, tblGroupApply);
                    xnDst.GetCfgWfAutoCollection(out cfgWfAutoCollectionDef);
                    xnSrc.GetCfgWfAutoCollection(out cfgWfAutoCollection);
                    cfgWfAutoCollectionDef.ApplyMerge(cfgWfAutoCollection, hashWfAutoCollection);
                    xnDst.SetCfgWfAutoCollection(cfgWfAutoCollectionDef);
                }
                else if (strKey == "WORKFLOW.Logging")
                {
                    hashWfLogging = ExtractionTable(strKey, tblGroupApply);
                    xnDst.GetCfgWfLogging(out cfgWfLoggingDef);
                    xnSrc.GetCfgWfLogging(out cfgWfLogging);
                    cfgWfLoggingDef.ApplyMerge(cfgWfLogging, hashWfLogging);
                    xnDst.SetCfgWfLogging(cfgWfLoggingDef);
                }
                else if (strKey == "WORKFLOW.Notification")
                {
                    hashWfNotification = ExtractionTable(strKey, tblGroupApply);
                    xnDst.GetCfgWfNotification(out cfgWfNotificationDef);
                    xnSrc.GetCfgWfNotification(out cfgWfNotification);
                    cfgWfNotificationDef.ApplyMerge(cfgWfNotification, hashWfNotification);
                    xnDst.SetCfgWfNotification(cfgWfNotificationDef);
                }
                else if (strKey == "WORKFLOW.Transcription")
                {
                    hashWfTransctiption = ExtractionTable(strKey, tblGroupApply);
                    xnDst.GetCfgWfTransctiption(out cfgWfTransctiptionDef);
                    xnSrc.GetCfgWfTransctiption(out cfgWfTransctiption);
                    cfgWfTransctiptionDef.ApplyMerge(cfgWfTransctiption, hashWfTransctiption);
                    xnDst.SetCfgWfTransctiption(cfgWfTransctiptionDef);
                }
            }

            return true;
        }

        /// <summary>
        /// EMAIL設定の一括適用
        /// </summary>
        /// <param name="xnDst">対象DSSライブラリ</param>
        /// <param name="xnSrc">一括適用者のDSSライブラリ</param>
        /// <param name="tblGroupApply">一括適用資設定</param>
        /// <returns>処理結果 true:OK、false:NG</returns>
        private static bool EmailFTP(OptionManager xnDst, OptionManager xnSrc, System.Collections.Hashtable tblGroupApply)
        {
            // Applies the same section-by-section merge as Workflow for the EmailFTP prefix,
            // covering EMail, SendReceive and Proxy. Any other EmailFTP section is ignored, and
            // the method always returns true.
            string[] list = ExtractionKey("EmailFTP", 2, tblGroupApply);

            CfgMfEmail cfgMfEmail = null;
            CfgMfEmail cfgMfEmailDef = null;
            System.Collections.Hashtable hashMfEmail = null;

            CfgMfSendReceive cfgMfSendReceive = null;
            CfgMfSendReceive cfgMfSendReceiveDef = null;
            System.Collections.Hashtable hashMfSendReceive = null;

            CfgMfProxy cfgMfProxy = null;
            CfgMfProxy cfgMfProxyDef = null;
            System.Collections.Hashtable hashMfProxy = null;

            foreach (string strKey in list)
            {
                // Section names are compared with ==, so only EmailFTP.EMail with a capital M
                // reaches the e-mail configuration.
                if (strKey == "EmailFTP.EMail")
                {
                    hashMfEmail = ExtractionTable(strKey, tblGroupApply);
                    xnDst.GetCfgMfEmail(out cfgMfEmailDef);
                    xnSrc.GetCfgMfEmail(out cfgMfEmail);
                    cfgMfEmailDef.ApplyMerge(cfgMfEmail, hashMfEmail);
                    xnDst.SetCfgMfEmail(cfgMfEmailDef);
                }
                else if (strKey == "EmailFTP.SendReceive")
                {
                    hashMfSendReceive = ExtractionTable(strKey, tblGroupApply);
                    xnDst.GetCfgMfSendReceive(out cfgMfSendReceiveDef);
                    xnSrc.GetCfgMfSendReceive(out cfgMfSendReceive);
                    cfgMfSendReceiveDef.ApplyMerge(cfgMfSendReceive, hashMfSendReceive);
                    xnDst.SetCfgMfSendReceive(cfgMfSendReceiveDef);
                }
                else if (strKey == "EmailFTP.Proxy")
                {
                    hashMfProxy = ExtractionTable(strKey, tblGroupApply);
                    xnDst.GetCfgMfProxy(out cfgMfProxyDef);
                    xnSrc.GetCfgMfProxy(out cfgMfProxy);
                    cfgMfProxyDef.ApplyMerge(cfgMfProxy, hashMfProxy);
                    xnDst.SetCfgMfProxy(cfgMfProxyDef);
                }
            }

            return true;
        }

        /// <summary>
        /// デバイスの一括適用
        /// </summary>
        /// <param name="xnDst">対象DSSライブラリ</param>
        /// <param name="xnSrc">一括適用者のDSSライブラリ</param>
        /// <param name="tblGroupApply">一括適用資設定</param>
        /// <returns>処理結果 true:OK、false:NG</returns>
        private static bool Device(OptionManager xnDst, OptionManager xnSrc, System.Collections.Hashtable tblGroupApply)
        {
            // Keys here take the form DEVICE.<device name>.<element type>.<setting>. The outer
            // loop handles each device name once and the inner loop each element type of that
            // device. Example: DEVICE.DevA.7.X and DEVICE.DevA.8.Y lead to one device, DevA, with
            // element types 7 and 8, each merged with its own stripped table.
            System.Collections.Hashtable hashTarget;
            string[] list = ExtractionKey("DEVICE", 2, tblGroupApply);

            CfgDvDevice cfgDvDeviceSrc;
            CfgDvDevice cfgDvDevice;
            foreach (string strKey in list)
            {
                // Both devices are fetched by the same name and used directly, so every device
                // named in the table must exist in both managers.
                cfgDvDeviceSrc = GetCfgDvDevice(xnSrc, strKey);
                cfgDvDevice = GetCfgDvDevice(xnDst, strKey);
                System.Collections.Hashtable currentHashElement = cfgDvDeviceSrc.hstElementList;
                System.Collections.Hashtable dstHashElement = cfgDvDevice.hstElementList;
                string[] elementList = ExtractionKey(strKey, 3, tblGroupApply);
                foreach (string elementKey in elementList)
                {
                    string strElementType = GetElementType(elementKey);
                    // Each element is looked up in its device's hstElementList by the type string.
                    // The destination element then absorbs the source element under the table left
                    // after stripping DEVICE.<name>.<type>.
                    CfgElementBase currentElementBase = (CfgElementBase)currentHashElement[strElementType];
                    CfgElementBase dstElementBase = (CfgElementBase)dstHashElement[strElementType];

                    hashTarget = ExtractionTable(elementKey, tblGroupApply);
                    dstElementBase.ApplyMerge(currentElementBase, hashTarget);

                    // The element goes back under the same key, and the device is written once,
                    // after all of its element types have been merged.
                    dstHashElement[strElementType] = dstElementBase;
                }

                cfgDvDevice.hstElementList = dstHashElement;
                xnDst.SetCfgDvDevice(cfgDvDevice);
            }

            // PrimaryIDのマージ
            MergePrimaryID(xnDst, xnSrc, tblGroupApply);

            // 存在しないワークタイプのフォルダ情報を削除
            RemoveExtraDeviceFolderWorktype(xnDst);

            // The two follow-up calls above run even when the table has no DEVICE keys, and their
            // order matters. MergePrimaryID can set uiTransferToDevice to 1 on the chosen worktype
            // ID, and RemoveExtraDeviceFolderWorktype keeps only worktype names whose flag is 1.
            // Swapping them would clear a folder's worktype that is about to be flagged.
            return true;
        }

        /// <summary>
        /// グループポリシー：デバイス・作成者ID/ワークタイプID
        /// 資料の作成者IDとワークタイプIDのプライマリIDをマージする
        /// </summary>
        /// <param name="xnDst">対象ＤＳＳライブラリ</param>
        /// <param name="xnSrc">一括適用者のＤＳＳライブラリ</param>
        /// <param name="tblGroupApply">一括適用設定</param>
        private static void MergePrimaryID(OptionManager xnDst, OptionManager xnSrc, System.Collections.Hashtable tblGroupApply)
        {
            // For every destination device with an author-list or worktype-list element, copies
            // the source device's primary author ID and primary worktype ID. Each copy happens
            // only when the destination's current primary is found in its workflow ID list with
            // uiTransferToDevice 0. If the device list cannot be read, nothing changes.
            System.Collections.Generic.List<string> deviceNameList;
            if (!GetAuthorWorktypeDeviceNameList(xnDst, out deviceNameList))
            {
                return;
            }

            foreach (string deviceName in deviceNameList)
            {
                // The Is...Transfer checks return false only in that one case. Every failed lookup
                // makes them return true, which skips the copy for that device.
                if (!IsDefautAuthorIDTransfer(xnDst, deviceName))
                {
                    ReflectDefautGroupAuthorID(xnDst, xnSrc, deviceName);
                }

                if (!IsDefaultWorktypeIDTransfer(xnDst, deviceName))
                {
                    ReflectDefautGroupWorktypeID(xnDst, xnSrc, deviceName);
                }
            }
        }

        /// <summary>
        /// グループポリシー：作成者ID/ワークタイプIDを持つデバイス名リストを作成する
        /// </summary>
        /// <param name="xnDst">対象ＤＳＳライブラリ</param>
        /// <param name="deviceNameList">作成者ID/ワークタイプID対応するデバイス名のリスト</param>
        /// <returns>処理結果</returns>
        private static bool GetAuthorWorktypeDeviceNameList(OptionManager xnDst, out System.Collections.Generic.List<string> deviceNameList)
        {
            // Returns false only when the device list cannot be read. Otherwise it returns true
            // with the names, in device-list order, of the devices that hold at least one
            // author-list or worktype-list element; the list may be empty.
            deviceNameList = new System.Collections.Generic.List<string>();
            System.Collections.ArrayList deviceList;
            // Any return code other than RET_OK counts as a failed read.
            if (xnDst.GetCfgDvDeviceList(out deviceList) != Return.RET_OK)
            {
                return false;
            }

            foreach (CfgDvDevice device in deviceList)
            {
                System.Collections.Hashtable hashElementList = device.hstElementList;
                System.Collections.ICollection keyElementCollection = hashElementList.Values;
                bool isExist = false;
                // A device qualifies if either element is present. The later steps skip the
                // "7" or "8" element that the device lacks.
                foreach (object element in keyElementCollection)
                {
                    // The is test checks the runtime type, so subclasses of these element types
                    // also qualify a device.
                    if (element is CfgDvElmtAdmAuthorList || element is CfgDvElmtAdmWorktypeList)
                    {
                        isExist = true;
                        break;
                    }
                }

                if (isExist)
                {
                    deviceNameList.Add(device.strName);
                }
            }

            return true;
        }

        /// <summary>
        /// グループポリシー：デフォルトの作成者IDがデバイスExtの参照ボタンでデバイスに転送されているかを判定
        /// </summary>
        /// <param name="xnDst">作成者IDの情報</param>
        /// <param name="deviceName">デバイス名</param>
        /// <returns>true:作成者IDが転送、false：作成者IDが未転送</returns>
        private static bool IsDefautAuthorIDTransfer(OptionManager xnDst, string deviceName)
        {
            // Returns false only when the device's author element exists and the destination
            // author ID list holds an entry whose strId equals its primary author with
            // uiTransferToDevice 0. Example: primary A with a list entry A flagged 0 gives false;
            // A flagged 1, or no entry A at all, gives true. Every failed lookup also gives true.
            CfgDvDevice device;
            if (xnDst.GetCfgDvDevice(deviceName, out device) != Return.RET_OK)
            {
                return true;
            }

            System.Collections.Hashtable elementList = device.hstElementList;
            CfgDvElmtAdmAuthorList authorElement = (CfgDvElmtAdmAuthorList)elementList[cstrAuthorElementType];
            if (authorElement == null)
            {
                return true;
            }
            CfgWfAuthor wfAuthor;
            if (xnDst.GetCfgWfAuthor(out wfAuthor) != Return.RET_OK)
            {
                return true;
            }

            foreach (CfgWfAuthorID id in wfAuthor.arrAuthorIDList)
            {
                if (id.strId == authorElement.strAuthorListPrimaryAuthor && id.uiTransferToDevice == 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// グループポリシー：作成者IDのデフォルトを反映する
        /// </summary>
        /// <param name="xnDst">対象ＤＳＳライブラリ</param>
        /// <param name="xnSrc">一括適用者のＤＳＳライブラリ</param>
        /// <param name="deviceName">デバイス名</param>
        private static void ReflectDefautGroupAuthorID(OptionManager xnDst, OptionManager xnSrc, string deviceName)
        {
            // Overwrites the destination device's primary author with the one from the same-named
            // source device, saves the device, and then makes sure that ID is flagged for transfer
            // in the destination author list. A failed lookup of either device returns before
            // anything is saved.
            CfgDvDevice device;
            if (xnDst.GetCfgDvDevice(deviceName, out device) != Return.RET_OK)
            {
                return;
            }

            System.Collections.Hashtable dstElementList = device.hstElementList;
            // The destination element is present here, because IsDefautAuthorIDTransfer returns
            // false only after finding it. The source element is read from the source device under
            // the same key.
            CfgDvElmtAdmAuthorList cfgDstElementAdmAuthorList = (CfgDvElmtAdmAuthorList)dstElementList[cstrAuthorElementType];

            CfgDvDevice cfgSrcDevice;
            if (xnSrc.GetCfgDvDevice(deviceName, out cfgSrcDevice) != Return.RET_OK)
            {
                return;
            }

            System.Collections.Hashtable srcElementList = cfgSrcDevice.hstElementList;
            CfgDvElmtAdmAuthorList cfgSrcElementAdmAuthorList = (CfgDvElmtAdmAuthorList)srcElementList[cstrAuthorElementType];
            cfgDstElementAdmAuthorList.strAuthorListPrimaryAuthor = cfgSrcElementAdmAuthorList.strAuthorListPrimaryAuthor;

            device.hstElementList = dstElementList;
            // The device is stored before the workflow list is updated, and the primary value
            // passed on is the one just copied from the source.
            xnDst.SetCfgDvDevice(device);

            // 作成者IDの転送先デバイス情報を作成する
            UpdateWorkflowAuthorInfo(xnDst, xnSrc, cfgDstElementAdmAuthorList.strAuthorListPrimaryAuthor);
        }

        /// <summary>
        /// グループポリシー：作成者IDのデフォルト情報を作製する
        /// </summary>
        /// <param name="xnDst">対象ＤＳＳライブラリ</param>
        /// <param name="xnSrc">一括適用者のＤＳＳライブラリ</param>
        /// <param name="transferId">デフォルトの作成者ID</param>
        private static void UpdateWorkflowAuthorInfo(OptionManager xnDst, OptionManager xnSrc, string transferId)
        {
            // If the destination author list already holds transferId, that entry's
            // uiTransferToDevice is set to 1. Otherwise the entry is taken from the source list
            // and merged in by MergeAuthorListItems. In both cases the list is stored with
            // SetCfgWfAuthor, unless a Get call fails first.
            CfgWfAuthor wfAuthorDst;
            if (xnDst.GetCfgWfAuthor(out wfAuthorDst) != Return.RET_OK)
            {
                return;
            }

            System.Collections.ArrayList arrAuthorIDDst = wfAuthorDst.arrAuthorIDList;

            // 更新情報
            int count = 0;
            // count ends at the index of the first match, or at the list length when nothing
            // matches. Example: three entries with a match at index 1 leave count at 1; with no
            // match it is 3; an empty list gives 0, which also leads to the merge.
            foreach (CfgWfAuthorID info in arrAuthorIDDst)
            {
                if (info.strId == transferId)
                {
                    // The flag is set on the entry object inside arrAuthorIDDst, and that same
                    // list is saved at the end.
                    info.uiTransferToDevice = 1;
                    wfAuthorDst.arrAuthorIDList = arrAuthorIDDst;
                    break;
                }

                count++;
            }

            // リストの追加
            if (count >= arrAuthorIDDst.Count)
            {
                CfgWfAuthor wfAuthorSrc;
                // The source list is read only when the ID is missing from the destination. A
                // failed read returns before anything is saved, leaving the destination list as it
                // was.
                if (xnSrc.GetCfgWfAuthor(out wfAuthorSrc) != Return.RET_OK)
                {
                    return;
                }

                System.Collections.ArrayList arrAuthorIDSrc = wfAuthorSrc.arrAuthorIDList;
                // targetItem starts as a new empty entry and is replaced by the first source entry
                // whose strId equals transferId.
                CfgWfAuthorID targetItem = new CfgWfAuthorID();
                foreach (CfgWfAuthorID item in arrAuthorIDSrc)
                {
                    if (item.strId == transferId)
                    {
                        targetItem = item;
                        break;
                    }
                }

                if (targetItem != null)
                {
                    // The merged list replaces arrAuthorIDDst and is the list saved below.
                    arrAuthorIDDst = MergeAuthorListItems(targetItem, wfAuthorSrc, wfAuthorDst);
                }
            }

            // 情報の登録
            wfAuthorDst.arrAuthorIDList = arrAuthorIDDst;
            xnDst.SetCfgWfAuthor(wfAuthorDst);
        }

        /// <summary>
        /// グループポリシー：転送設定ボタンでの作成者データのマージ
        /// </summary>
        /// <param name="targetItem">リスト末尾へ持ってくるもの</param>
        /// <param name="wfSrc">転送設定で一括適用設定で付与する設定情報</param>
        /// <param name="wfDst">転送設定で上書きされる前の設定情報</param>
        /// <returns>マージ結果</returns>
        private static System.Collections.ArrayList MergeAuthorListItems(CfgWfAuthorID targetItem, CfgWfAuthor wfSrc, CfgWfAuthor wfDst)
        {
            // Builds the new list in source order. The target entry, and every source ID also
            // present in the destination, come first, using the destination's own entry for the
            // latter. Remaining destination entries are then appended while the list is shorter
            // than OptionMergeList.GetListMax(wfDst). Source IDs missing from the destination,
            // other than the target, are not added. Example: source [A, B, T], destination [B, C,
            // D], target T and a maximum of 4 give [B, T, C, D]; with a maximum of 3, D is
            // dropped.
            System.Collections.ArrayList mergedIdList = new System.Collections.ArrayList();

            // マージ元とマージ先のリストから重複を除きマージ元順序を優先してリスト化
            System.Collections.ArrayList srcIdList = wfSrc.arrAuthorIDList;
            // dstIdList refers to wfDst.arrAuthorIDList itself, so the Remove calls below take
            // entries out of that list. The caller replaces it with the returned list afterwards.
            System.Collections.ArrayList dstIdList = wfDst.arrAuthorIDList;
            int listMax = OptionMergeList.GetListMax(wfDst);

            foreach (CfgWfAuthorID id in srcIdList)
            {
                if (id != null)
                {
                    if (id.strId == targetItem.strId)
                    {
                        // 一括適用で付与する設定情報はリストに加える
                        mergedIdList.Add(id);
                        dstIdList.Remove(id);
                    }
                    else
                    {
                        CfgWfAuthorID resultdst = FindAuthorItem(dstIdList, id);
                        if (resultdst != null)
                        {
                            mergedIdList.Add(resultdst);
                            dstIdList.Remove(resultdst);
                        }
                    }
                }
            }

            // マージ後のリストの数が仕様上の設定最大件数になるまで、マージ後のリストに加える
            foreach (CfgWfAuthorID id in dstIdList)
            {
                // The maximum limits only this filling step. The first phase can already reach or
                // pass it, and then no destination-only entry is kept.
                if (mergedIdList.Count >= listMax)
                {
                    break;
                }

                if (id != null)
                {
                    mergedIdList.Add(id);
                }
            }

            return mergedIdList;
        }

        /// <summary>
        /// グループポリシー：転送設定ボタンでの作成者データを検索
        /// </summary>
        /// <param name="idList">データのあるリスト</param>
        /// <param name="idItem">検索要素</param>
        /// <returns>検索結果</returns>
        private static CfgWfAuthorID FindAuthorItem(System.Collections.ArrayList idList, CfgWfAuthorID idItem)
        {
            // Returns the first entry whose strId equals idItem.strId under ordinal,
            // case-sensitive string equality, or null when none does.
            foreach (CfgWfAuthorID item in idList)
            {
                if (item.strId == idItem.strId)
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// グループポリシー：デフォルトのワークタイプIDがデバイスExtの参照ボタンでデバイスに転送されているかを判定
        /// </summary>
        /// <param name="xnDst">作成者IDの情報</param>
        /// <param name="deviceName">デバイス名</param>
        /// <returns>true:作成者IDが転送、false：作成者IDが未転送</returns>
        private static bool IsDefaultWorktypeIDTransfer(OptionManager xnDst, string deviceName)
        {
            // Applies the same test as IsDefautAuthorIDTransfer to the worktype element and the
            // destination worktype ID list. It returns false only for a matching entry with
            // uiTransferToDevice 0, and true on every failed lookup.
            CfgDvDevice device;
            if (xnDst.GetCfgDvDevice(deviceName, out device) != Return.RET_OK)
            {
                return true;
            }

            System.Collections.Hashtable elementList = device.hstElementList;
            CfgDvElmtAdmWorktypeList worktypeElement = (CfgDvElmtAdmWorktypeList)elementList[cstrWorktypeElementType];
            if (worktypeElement == null)
            {
                return true;
            }
            CfgWfWorktype wfWorktype;
            if (xnDst.GetCfgWfWorktype(out wfWorktype) != Return.RET_OK)
            {
                return true;
            }

            foreach (CfgWfWorktypeID id in wfWorktype.arrWorktypeIDList)
            {
                if (id.strId == worktypeElement.strWorktypeListPrimaryWorktype && id.uiTransferToDevice == 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// グループポリシー：ワークタイプIDのデフォルトを反映する
        /// </summary>
        /// <param name="xnDst">対象ＤＳＳライブラリ</param>
        /// <param name="xnSrc">一括適用者のＤＳＳライブラリ</param>
        /// <param name="deviceName">デバイス名</param>
        private static void ReflectDefautGroupWorktypeID(OptionManager xnDst, OptionManager xnSrc, string deviceName)
        {
            // Mirrors ReflectDefautGroupAuthorID for the primary worktype. The destination element
            // is present because IsDefaultWorktypeIDTransfer returned false for this device.
            CfgDvDevice cfgDstDevice;
            if (xnDst.GetCfgDvDevice(deviceName, out cfgDstDevice) != Return.RET_OK)
            {
                return;
            }

            System.Collections.Hashtable dstElementList = cfgDstDevice.hstElementList;
            CfgDvElmtAdmWorktypeList cfgDstElementAdmWorktypeList = (CfgDvElmtAdmWorktypeList)dstElementList[cstrWorktypeElementType];

            CfgDvDevice cfgSrcDevice;
            if (xnSrc.GetCfgDvDevice(deviceName, out cfgSrcDevice) != Return.RET_OK)
            {
                return;
            }

            System.Collections.Hashtable srcElementList = cfgSrcDevice.hstElementList;
            CfgDvElmtAdmWorktypeList cfgSrcElementAdmWorktypeList = (CfgDvElmtAdmWorktypeList)srcElementList[cstrWorktypeElementType];
            cfgDstElementAdmWorktypeList.strWorktypeListPrimaryWorktype = cfgSrcElementAdmWorktypeList.strWorktypeListPrimaryWorktype;

            cfgDstDevice.hstElementList = dstElementList;
            xnDst.SetCfgDvDevice(cfgDstDevice);

            // ワークタイプIDの転送先デバイス情報を作成する
            UpdateWorkflowWorktypeInfo(xnDst, xnSrc, cfgDstElementAdmWorktypeList.strWorktypeListPrimaryWorktype);
        }

        /// <summary>
        /// グループポリシー：ワークタイプIDのデフォルト情報を作製する
        /// </summary>
        /// <param name="xnDst">対象ＤＳＳライブラリ</param>
        /// <param name="xnSrc">一括適用者のＤＳＳライブラリ</param>
        /// <param name="transferId">デフォルトのワークタイプID</param>
        private static void UpdateWorkflowWorktypeInfo(OptionManager xnDst, OptionManager xnSrc, string transferId)
        {
            // Flags transferId for transfer if the destination worktype list has it; otherwise it
            // merges the source entry in through MergeWorktypeListItems. It then saves the list,
            // and count works as in UpdateWorkflowAuthorInfo.
            CfgWfWorktype wfWorktypeDst;
            if (xnDst.GetCfgWfWorktype(out wfWorktypeDst) != Return.RET_OK)
            {
                return;
            }

            System.Collections.ArrayList arrWorktypeIDDst = wfWorktypeDst.arrWorktypeIDList;

            // 更新情報
            int count = 0;
            foreach (CfgWfWorktypeID info in arrWorktypeIDDst)
            {
                if (info.strId == transferId)
                {
                    // Setting this flag to 1 also puts the ID into the name list that
                    // RemoveExtraDeviceFolderWorktype builds later in Device.
                    info.uiTransferToDevice = 1;
                    wfWorktypeDst.arrWorktypeIDList = arrWorktypeIDDst;
                    break;
                }

                count++;
            }

            // リストの追加
            if (count >= arrWorktypeIDDst.Count)
            {
                CfgWfWorktype cfgWfWorktypeSrc;
                // A failed read of the source worktype list returns before anything is saved.
                if (xnSrc.GetCfgWfWorktype(out cfgWfWorktypeSrc) != Return.RET_OK)
                {
                    return;
                }

                System.Collections.ArrayList arrWorktypeIDSrc = cfgWfWorktypeSrc.arrWorktypeIDList;
                CfgWfWorktypeID targetItem = new CfgWfWorktypeID();
                foreach (CfgWfWorktypeID item in arrWorktypeIDSrc)
                {
                    if (item.strId == transferId)
                    {
                        targetItem = item;
                        break;
                    }
                }

                if (targetItem != null)
                {
                    arrWorktypeIDDst = MergeWorktypeListItems(targetItem, cfgWfWorktypeSrc, wfWorktypeDst);
                }
            }

            // 情報の登録
            wfWorktypeDst.arrWorktypeIDList = arrWorktypeIDDst;
            xnDst.SetCfgWfWorktype(wfWorktypeDst);
        }

        /// <summary>
        /// グループポリシー：転送設定ボタンでのワークタイプデータのマージ
        /// </summary>
        /// <param name="targetItem">リスト末尾へ持ってくるもの</param>
        /// <param name="wfSrc">転送設定で一括適用設定で付与する設定情報</param>
        /// <param name="wfDst">転送設定で上書きされる前の設定情報</param>
        /// <returns>マージ結果</returns>
        private static System.Collections.ArrayList MergeWorktypeListItems(CfgWfWorktypeID targetItem, CfgWfWorktype wfSrc, CfgWfWorktype wfDst)
        {
            // Follows the same ordering and limit rules as MergeAuthorListItems for worktype IDs.
            // The Remove calls change wfDst.arrWorktypeIDList in place.
            System.Collections.ArrayList mergedIdList = new System.Collections.ArrayList();

            // マージ元とマージ先のリストから重複を除きマージ元順序を優先してリスト化
            System.Collections.ArrayList srcIdList = wfSrc.arrWorktypeIDList;
            System.Collections.ArrayList dstIdList = wfDst.arrWorktypeIDList;
            int listMax = OptionMergeList.GetListMax(wfDst);

            foreach (CfgWfWorktypeID id in srcIdList)
            {
                if (id != null)
                {
                    if (id.strId == targetItem.strId)
                    {
                        // 一括適用で付与する設定情報はリストに加える
                        mergedIdList.Add(id);
                        dstIdList.Remove(id);
                    }
                    else
                    {
                        CfgWfWorktypeID resultdst = FindWorktypeItem(dstIdList, id);
                        if (resultdst != null)
                        {
                            mergedIdList.Add(resultdst);
                            dstIdList.Remove(resultdst);
                        }
                    }
                }
            }

            // マージ後のリストの数が仕様上の設定最大件数になるまで、マージ後のリストに加える
            foreach (CfgWfWorktypeID id in dstIdList)
            {
                if (mergedIdList.Count >= listMax)
                {
                    break;
                }

                if (id != null)
                {
                    mergedIdList.Add(id);
                }
            }

            return mergedIdList;
        }

        /// <summary>
        /// グループポリシー：転送設定ボタンでのワークタイプデータを検索
        /// </summary>
        /// <param name="idList">データのあるリスト</param>
        /// <param name="idItem">検索要素</param>
        /// <returns>検索結果</returns>
        private static CfgWfWorktypeID FindWorktypeItem(System.Collections.ArrayList idList, CfgWfWorktypeID idItem)
        {
            // Returns the first entry with the same strId under ordinal comparison, or null.
            foreach (CfgWfWorktypeID item in idList)
            {
                if (item.strId == idItem.strId)
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// グループポリシー：デバイスフォルダ・ワークタイプ情報で存在しないワークタイプの情報を削除する
        /// </summary>
        /// <param name="xnDst">対象ＤＳＳライブラリ</param>
        private static void RemoveExtraDeviceFolderWorktype(OptionManager xnDst)
        {
            // Clears the worktype name of each device folder whose name is not an ID flagged for
            // transfer in the destination worktype list, and saves each device it visits. Example:
            // flagged IDs [W1, W2] with folders named W1, W9 and an empty name keep W1, set W9 to
            // empty and skip the empty one. A failed device lookup ends the whole pass, leaving
            // later devices untouched.
            System.Collections.Generic.List<string> worktypeNameList;
            if (!CreateWorktypeNameList(xnDst, out worktypeNameList))
            {
                return;
            }

            System.Collections.Generic.List<string> deviceNameList;
            if (!GetFolderDeviceNameList(xnDst, out deviceNameList))
            {
                return;
            }

            foreach (string deviceName in deviceNameList)
            {
                CfgDvDevice cfgDvDevice;
                Return eRet = xnDst.GetCfgDvDevice(deviceName, out cfgDvDevice);
                if (eRet != Return.RET_OK)
                {
                    return;
                }

                System.Collections.Hashtable dstElementList = cfgDvDevice.hstElementList;
                // The folder element is read under a fixed key and used directly, so every device
                // from GetFolderDeviceNameList is expected to keep it there.
                CfgDvElmtAdmFolder cfgDstElementAdmFolder = (CfgDvElmtAdmFolder)dstElementList["9"];

                System.Collections.ArrayList arrFolderList = cfgDstElementAdmFolder.arrFolderList;
                foreach (CfgDvFolder cfgDvFolder in arrFolderList)
                {
                    if (cfgDvFolder.strWorkTypeName == string.Empty)
                    {
                        continue;
                    }

                    // List<string>.Contains compares ordinally and case-sensitively, so a folder
                    // named w1 does not match a flagged ID W1.
                    if (!worktypeNameList.Contains(cfgDvFolder.strWorkTypeName))
                    {
                        cfgDvFolder.strWorkTypeName = string.Empty;
                    }
                }

                // The folders are changed in place, and the list, element table and device are
                // assigned back before SetCfgDvDevice stores the device.
                cfgDstElementAdmFolder.arrFolderList = arrFolderList;
                cfgDvDevice.hstElementList = dstElementList;
                xnDst.SetCfgDvDevice(cfgDvDevice);
            }
        }

        /// <summary>
        /// グループポリシー：デバイスフォルダ・ワークタイプ情報の整合判定：ワークタイプ名称リストを作成する
        /// </summary>
        /// <param name="xnDst">対象ＤＳＳライブラリ</param>
        /// <param name="worktypeIdList">ワークタイプ名称リスト</param>
        /// <returns>処理結果</returns>
        private static bool CreateWorktypeNameList(OptionManager xnDst, out System.Collections.Generic.List<string> worktypeIdList)
        {
            // Returns false only when the worktype configuration cannot be read. Otherwise the
            // list holds the strId of each non-null entry flagged 1, in list order, and may be
            // empty.
            worktypeIdList = new System.Collections.Generic.List<string>();
            CfgWfWorktype wfWorktype;
            if (xnDst.GetCfgWfWorktype(out wfWorktype) != Return.RET_OK)
            {
                return false;
            }

            foreach (CfgWfWorktypeID id in wfWorktype.arrWorktypeIDList)
            {
                if (id != null)
                {
                    // Default 分は削除されないため、条件から除く
                    if (id.uiTransferToDevice == 1)
                    {
                        worktypeIdList.Add(id.strId);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// グループポリシー：デバイスフォルダ・ワークタイプ情報の整合判定：フォルダを持つデバイス名リストを作成する
        /// </summary>
        /// <param name="xnDst">対象ＤＳＳライブラリ</param>
        /// <param name="deviceNameList">フォルダを持つデバイス名リスト</param>
        /// <returns>処理結果</returns>
        private static bool GetFolderDeviceNameList(OptionManager xnDst, out System.Collections.Generic.List<string> deviceNameList)
        {
            // Performs the same scan as GetAuthorWorktypeDeviceNameList, but a device qualifies
            // when any of its elements is a CfgDvElmtAdmFolder.
            deviceNameList = new System.Collections.Generic.List<string>();
            System.Collections.ArrayList deviceList;
            if (xnDst.GetCfgDvDeviceList(out deviceList) != Return.RET_OK)
            {
                return false;
            }

            foreach (CfgDvDevice device in deviceList)
            {
                System.Collections.Hashtable hashElementList = device.hstElementList;
                System.Collections.ICollection keyElementCollection = hashElementList.Values;

                bool isExist = false;
                foreach (object element in keyElementCollection)
                {
                    if (element is CfgDvElmtAdmFolder)
                    {
                        isExist = true;
                        break;
                    }
                }

                if (isExist)
                {
                    deviceNameList.Add(device.strName);
                }
            }

            return true;
        }

        /// <summary>
        /// ソフトウェア更新の一括適用
        /// </summary>
        /// <param name="xnDst">対象DSSライブラリ</param>
        /// <param name="xnSrc">一括適用者のDSSライブラリ</param>
        /// <param name="tblGroupApply">一括適用資設定</param>
        /// <returns>処理結果 true:OK、false:NG</returns>
        private static bool Update(OptionManager xnDst, OptionManager xnSrc, System.Collections.Hashtable tblGroupApply)
        {
            // Applies the section merge of Workflow to the UPDATE prefix, covering
            // DictationModule, TranscriptionModule and DeviceFirmware. Unknown sections are
            // ignored, and the result is always true.
            string[] list = ExtractionKey("UPDATE", 2, tblGroupApply);

            CfgUdDictationModule cfgUdDictationModule = null;
            CfgUdDictationModule cfgUdDictationModuleDef = null;
            System.Collections.Hashtable hashUdDictationModule = null;

            CfgUdTranscriptionModule cfgUdTranscriptionModule = null;
            CfgUdTranscriptionModule cfgUdTranscriptionModuleDef = null;
            System.Collections.Hashtable hashUdTranscriptionModule = null;

            CfgUdDeviceFirmware cfgUdDeviceFirmware = null;
            CfgUdDeviceFirmware cfgUdDeviceFirmwareDef = null;
            System.Collections.Hashtable hashUdDeviceFirmware = null;

            foreach (string strKey in list)
            {
                if (strKey == "UPDATE.DictationModule")
                {
                    hashUdDictationModule = ExtractionTable(strKey, tblGroupApply);
                    xnDst.GetCfgUdDictationModule(out cfgUdDictationModuleDef);
                    xnSrc.GetCfgUdDictationModule(out cfgUdDictationModule);
                    cfgUdDictationModuleDef.ApplyMerge(cfgUdDictationModule, hashUdDictationModule);
                    xnDst.SetCfgUdDictationModule(cfgUdDictationModuleDef);
                }
                else if (strKey == "UPDATE.TranscriptionModule")
                {
                    hashUdTranscriptionModule = ExtractionTable(strKey, tblGroupApply);
                    xnDst.GetCfgUdTranscriptionModule(out cfgUdTranscriptionModuleDef);
                    xnSrc.GetCfgUdTranscriptionModule(out cfgUdTranscriptionModule);
                    cfgUdTranscriptionModuleDef.ApplyMerge(cfgUdTranscriptionModule, hashUdTranscriptionModule);
                    xnDst.SetCfgUdTranscriptionModule(cfgUdTranscriptionModuleDef);
                }
                else if (strKey == "UPDATE.DeviceFirmware")
                {
                    hashUdDeviceFirmware = ExtractionTable(strKey, tblGroupApply);
                    xnDst.GetCfgUdDeviceFirmware(out cfgUdDeviceFirmwareDef);
                    xnSrc.GetCfgUdDeviceFirmware(out cfgUdDeviceFirmware);
                    cfgUdDeviceFirmwareDef.ApplyMerge(cfgUdDeviceFirmware, hashUdDeviceFirmware);
                    xnDst.SetCfgUdDeviceFirmware(cfgUdDeviceFirmwareDef);
                }
            }

            return true;
        }

        /// <summary>
        /// 管理機能の一括適用
        /// </summary>
        /// <param name="xnDst">対象DSSライブラリ</param>
        /// <param name="xnSrc">一括適用者のDSSライブラリ</param>
        /// <param name="tblGroupApply">一括適用資設定</param>
        /// <returns>処理結果 true:OK、false:NG</returns>
        private static bool Management(OptionManager xnDst, OptionManager xnSrc, System.Collections.Hashtable tblGroupApply)
        {
            // Applies the section merge of Workflow to the MANAGEMENT prefix. Keys under
            // MANAGEMENT.DeviceSettings are merged into the permission configuration. Unknown
            // sections are ignored, and the result is always true.
            string[] list = ExtractionKey("MANAGEMENT", 2, tblGroupApply);

            CfgMnPermission cfgMnPermission = null;
            CfgMnPermission cfgMnPermissionDef = null;
            System.Collections.Hashtable hashMnPermission = null;

            CfgMnLogging cfgMnLogging = null;
            CfgMnLogging cfgMnLoggingDef = null;
            System.Collections.Hashtable hashMnLogging = null;

            CfgMnSoftwareUpdate cfgMnSoftwareUpdate = null;
            CfgMnSoftwareUpdate cfgMnSoftwareUpdateDef = null;
            System.Collections.Hashtable hashMnSoftwareUpdate = null;

            CfgMnFirmwareUpdate cfgMnFirmwareUpdate = null;
            CfgMnFirmwareUpdate cfgMnFirmwareUpdateDef = null;
            System.Collections.Hashtable hashMnFirmwareUpdate = null;

            CfgMnDeviceDetector cfgMnDeviceDetector = null;
            CfgMnDeviceDetector cfgMnDeviceDetectorDef = null;
            System.Collections.Hashtable hashMnDeviceDetector = null;

            CfgMnWorkgroup cfgMnWorkgroup = null;
            CfgMnWorkgroup cfgMnWorkgroupDef = null;
            System.Collections.Hashtable hashMnWorkgroup = null;

            CfgMnViewableOptions cfgMnViewableOptions = null;
            CfgMnViewableOptions cfgMnViewableOptionsDef = null;
            System.Collections.Hashtable hashMnViewableOptions = null;

            foreach (string strKey in list)
            {
                if (strKey == "MANAGEMENT.DeviceSettings")
                {
                    hashMnPermission = ExtractionTable(strKey, tblGroupApply);
                    xnDst.GetCfgMnPermission(out cfgMnPermissionDef);
                    xnSrc.GetCfgMnPermission(out cfgMnPermission);
                    cfgMnPermissionDef.ApplyMerge(cfgMnPermission, hashMnPermission);
                    xnDst.SetCfgMnPermission(cfgMnPermissionDef);
                }
                else if (strKey == "MANAGEMENT.Logging")
                {
                    hashMnLogging = ExtractionTable(strKey, tblGroupApply);
                    xnDst.GetCfgMnLogging(out cfgMnLoggingDef);
                    xnSrc.GetCfgMnLogging(out cfgMnLogging);
                    cfgMnLoggingDef.ApplyMerge(cfgMnLogging, hashMnLogging);
                    xnDst.SetCfgMnLogging(cfgMnLoggingDef);
                }
                else if (strKey == "MANAGEMENT.SoftwareUpdate")
                {
                    hashMnSoftwareUpdate = ExtractionTable(strKey, tblGroupApply);
                    xnDst.GetCfgMnSoftwareUpdate(out cfgMnSoftwareUpdateDef);
                    xnSrc.GetCfgMnSoftwareUpdate(out cfgMnSoftwareUpdate);
                    cfgMnSoftwareUpdateDef.ApplyMerge(cfgMnSoftwareUpdate, hashMnSoftwareUpdate);
                    xnDst.SetCfgMnSoftwareUpdate(cfgMnSoftwareUpdateDef);
                }
                else if (strKey == "MANAGEMENT.FirmwareUpdate")
                {
                    hashMnFirmwareUpdate = ExtractionTable(strKey, tblGroupApply);
                    xnDst.GetCfgMnFirmwareUpdate(out cfgMnFirmwareUpdateDef);
                    xnSrc.GetCfgMnFirmwareUpdate(out cfgMnFirmwareUpdate);
                    cfgMnFirmwareUpdateDef.ApplyMerge(cfgMnFirmwareUpdate, hashMnFirmwareUpdate);
                    xnDst.SetCfgMnFirmwareUpdate(cfgMnFirmwareUpdateDef);
                }
                else if (strKey == "MANAGEMENT.DeviceDetector")
                {
                    hashMnDeviceDetector = ExtractionTable(strKey, tblGroupApply);
                    xnDst.GetCfgMnDeviceDetector(out cfgMnDeviceDetectorDef);
                    xnSrc.GetCfgMnDeviceDetector(out cfgMnDeviceDetector);
                    cfgMnDeviceDetectorDef.ApplyMerge(cfgMnDeviceDetector, hashMnDeviceDetector);
                    xnDst.SetCfgMnDeviceDetector(cfgMnDeviceDetectorDef);
                }
                else if (strKey == "MANAGEMENT.Workgroup")
                {
                    hashMnWorkgroup = ExtractionTable(strKey, tblGroupApply);
                    xnDst.GetCfgMnWorkgroup(out cfgMnWorkgroupDef);
                    xnSrc.GetCfgMnWorkgroup(out cfgMnWorkgroup);
                    cfgMnWorkgroupDef.ApplyMerge(cfgMnWorkgroup, hashMnWorkgroup);
                    xnDst.SetCfgMnWorkgroup(cfgMnWorkgroupDef);
                }
                else if (strKey == "MANAGEMENT.ViewableOptions")
                {
                    hashMnViewableOptions = ExtractionTable(strKey, tblGroupApply);
                    xnDst.GetCfgMnViewableOptions(out cfgMnViewableOptionsDef);
                    xnSrc.GetCfgMnViewableOptions(out cfgMnViewableOptions);
                    cfgMnViewableOptionsDef.ApplyMerge(cfgMnViewableOptions, hashMnViewableOptions);
                    xnDst.SetCfgMnViewableOptions(cfgMnViewableOptionsDef);
                }
            }

            return true;
        }

        /// <summary>
        /// 値が設定されているか判定する
        /// </summary>
        /// <param name="str">文字列</param>
        /// <returns>true:値が存在する</returns>
        private static bool IsGroup(string str)
        {
            // Returns true for any non-empty string, including one made only of spaces; null and
            // the empty string give false.
            return !string.IsNullOrEmpty(str);
        }
    }
}

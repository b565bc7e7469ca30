/*
 * Merges list-valued settings from a source configuration element into a destination element of
 * the same runtime type, steered by a Hashtable of selected keys. GetList and SetList map each
 * supported element type to its list field. GetKey turns each list entry into a comparison string,
 * which FindObject and RemoveItem match on. ExecList and DocumentTypes run the generic
 * MergeListItems, and ExecDeviceJobData runs the ID-aware MergeListJobDataArray on two lists.
 * ExecBasicFolder and ExecDeviceFolder instead copy per-folder fields by index. Merged results are
 * trimmed to GetListMax where the cap is positive, then written back with SetList.
 */
using System;
using System.Collections.Generic;
using System.Text;
using OptionXML;
using System.Collections;

using DSS.DSSLogger;

namespace OptionManagement
{
    // =========================================================
    /// <summary>
    /// リスト情報管理クラス
    /// </summary>
    /// <remarks>
    /// リストとは、"+="マークが付いている項目となっています。
    /// このリンクのリストに含まれる項目は、基本情報なので、ハードコードにしてしまいました。
    /// 
    /// ※ありえない話ですが……セキュリティの中にリストを含めていないので、ここは処理しません。
    /// </remarks>
    public static class OptionMergeList
    {
        /// <summary>
        /// Gives the merged-list cap for each element type. Callers trim only when the cap is
        /// positive, so int.MinValue means no limit, and int.MaxValue never cuts anything either.
        /// Any type not listed falls through to int.MinValue. Example: a CfgWfAuthor merge that
        /// yields 12 entries keeps the first 10.
        /// </summary>
        public static int GetListMax(CfgElementBase o)
        {
            if (o is CfgWfAuthor)
            {
                return 10;
            }
            else if (o is CfgDvElmtAdmFolder)
            {
                return int.MinValue;
            }
            else if (o is CfgWfRouting)
            {
                return int.MaxValue;
            }
            else if (o is CfgWfWorktype)
            {
                return 10;
            }
            else if (o is CfgWfReceive)
            {
                return int.MaxValue;
            }
            else if (o is CfgWfAutoCollection)
            {
                return int.MaxValue;
            }
            else if (o is CfgWfTransctiption)
            {
                return int.MaxValue;
            }
            else if (o is CfgMnDeviceDetector)
            {
                return int.MaxValue;
            }
            else if (o is CfgDvElmtBasic)
            {
                return int.MinValue; // 制限は無い
            }
            else if (o is CfgDvElmtTmpJobData)
            {
                return 10;
            }
            return int.MinValue;
        }

        /// <summary>
        /// Returns a shallow ArrayList clone of the element's list field. The merge can then add
        /// and remove entries without altering the stored list until SetList assigns the result.
        /// The entries themselves stay shared with the element, so changing an entry's fields
        /// changes the element too. Any other type gets a new empty list, CfgDvElmtTmpJobData
        /// included, whose lists ExecDeviceJobData reads directly.
        /// </summary>
        private static ArrayList GetList(CfgElementBase o)
        {
            if (o is CfgWfAuthor)
            {
                CfgWfAuthor d = (CfgWfAuthor)o;
                return (ArrayList)d.arrAuthorIDList.Clone(); 
            }
            else if (o is CfgDvElmtAdmFolder)
            {
                CfgDvElmtAdmFolder d = (CfgDvElmtAdmFolder)o;
                return (ArrayList)d.arrFolderList.Clone();
            }
            else if (o is CfgWfRouting)
            {
                CfgWfRouting d = (CfgWfRouting)o;
                return (ArrayList)d.cntRule.Clone();
            }
            else if (o is CfgWfWorktype)
            {
                CfgWfWorktype d = (CfgWfWorktype)o;
                return (ArrayList)d.arrWorktypeIDList.Clone();
            }
            else if (o is CfgWfReceive)
            {
                CfgWfReceive d = (CfgWfReceive)o;
                return (ArrayList)d.cntReceivedDocumentExtensionList.Clone();
            }
            else if (o is CfgWfAutoCollection)
            {
                CfgWfAutoCollection d = (CfgWfAutoCollection)o;
                return (ArrayList)d.cntAutomaticCollectionRuleList.Clone();
            }
            else if (o is CfgWfTransctiption)
            {
                CfgWfTransctiption d = (CfgWfTransctiption)o;
                return (ArrayList)d.cntOpenWordProcessorTemplateList.Clone();
            }
            else if (o is CfgMnDeviceDetector)
            {
                CfgMnDeviceDetector d = (CfgMnDeviceDetector)o;
                return (ArrayList)d.cntAppilcation.Clone();
            }
            else if (o is CfgDvElmtBasic)
            {
                CfgDvElmtBasic d = (CfgDvElmtBasic)o;
                return (ArrayList)d.arrFolderList.Clone();
            }
            return new ArrayList();
        }

        /// <summary>
        /// Assigns the list to the same field GetList reads for each type. For any other type the
        /// call does nothing, and callers still report success.
        /// </summary>
        private static void SetList(CfgElementBase o, ArrayList arr)
        {
            if (o is CfgWfAuthor)
            {
                CfgWfAuthor d = (CfgWfAuthor)o;
                d.arrAuthorIDList = arr;
            }
            else if (o is CfgDvElmtAdmFolder)
            {
                CfgDvElmtAdmFolder d = (CfgDvElmtAdmFolder)o;
                d.arrFolderList = arr;
            }
            else if (o is CfgWfRouting)
            {
                CfgWfRouting d = (CfgWfRouting)o;
                d.cntRule = arr;
            }
            else if (o is CfgWfWorktype)
            {
                CfgWfWorktype d = (CfgWfWorktype)o;
                d.arrWorktypeIDList = arr;
            }
            else if (o is CfgWfReceive)
            {
                CfgWfReceive d = (CfgWfReceive)o;
                d.cntReceivedDocumentExtensionList = arr;
            }
            else if (o is CfgWfAutoCollection)
            {
                CfgWfAutoCollection d = (CfgWfAutoCollection)o;
                d.cntAutomaticCollectionRuleList = arr;
            }
            else if (o is CfgWfTransctiption)
            {
                CfgWfTransctiption d = (CfgWfTransctiption)o;
                d.cntOpenWordProcessorTemplateList = arr;
            }
            else if (o is CfgMnDeviceDetector)
            {
                CfgMnDeviceDetector d = (CfgMnDeviceDetector)o;
                d.cntAppilcation = arr;
            }
            else if (o is CfgDvElmtBasic)
            {
                CfgDvElmtBasic d = (CfgDvElmtBasic)o;
                d.arrFolderList = arr;
            }
        }

        
        /// <summary>
        /// Builds the comparison key for one list entry from its identifying field. Routing rules
        /// key on their author, and templates key on author and work type joined by a slash; e.g.
        /// author A1 with work type W2 gives A1/W2. Plain strings are their own key, which lets
        /// DocumentTypes reuse the same merge. Unrecognised entries all get string.Empty, so they
        /// match one another in FindObject.
        /// </summary>
        private static string GetKey(object item)
        {
            if (item is CfgWfAuthorID)
            {
                CfgWfAuthorID i = (CfgWfAuthorID)item;
                return i.strId;
            }
            else if (item is CfgWfRule)
            {
                CfgWfRule r = (CfgWfRule)item;
                return r.strAuthor;
            }
            else if (item is CfgWfWorktypeID)
            {
                CfgWfWorktypeID w = (CfgWfWorktypeID)item;
                return w.strId;
            }
            else if (item is CfgWfExtension)
            {
                CfgWfExtension i = (CfgWfExtension)item;
                return i.strName;
            }
            else if (item is CfgWfTemplate)
            {
                CfgWfTemplate t = (CfgWfTemplate)item;
                return t.strAuthor + "/" + t.strWorkType;
            }
            else if (item is CfgMnApplication)
            {
                CfgMnApplication m = (CfgMnApplication)item;
                return m.uiName.ToString();
            }
            else if (item is CfgDvId)
            {
                CfgDvId d = (CfgDvId)item;
                return d.strId;
            }
            else if (item is string)
            {
                return (string)item;
            }
            return string.Empty;
        }

        /// <summary>
        /// Removes only the first entry FindObject returns, so other entries sharing the key
        /// remain. A missing key leaves the list unchanged.
        /// </summary>
        private static void RemoveItem(ArrayList Items, string key)
        {
            object remove_item = FindObject(Items, key);
            if (remove_item != null)
            {
                Items.Remove(remove_item);
            }
        }

        /// <summary>
        /// Scans linearly, comparing the GetKey of each entry with the key by ordinal string
        /// equality. It returns the first match, or null when none exists.
        /// </summary>
        private static object FindObject(ArrayList Items, string key)
        {
            foreach (object item in Items)
            {
                string item_key = GetKey(item);
                if (item_key == key)
                {
                    return item;
                }
            }
            return null;
        }

        private static ArrayList GetDocumentTypeList(string Items)
        {
            // Split keeps empty segments, so a;;b becomes three entries, the middle one empty.
            string[] Array = Items.Split(';');
            return new ArrayList(Array);
        }

        private static string GetDocumentTypeString(ArrayList Items)
        {
            // A separator is written only once the builder holds text, so empty entries at the
            // front vanish; e.g. entries empty and b join to b.
            StringBuilder builder = new StringBuilder();
            foreach (string item in Items)
            {
                if (0 < builder.Length)
                {
                    builder.Append(';');
                }
                builder.Append(item);
            }
            return builder.ToString();
        }

        /// <summary>
        /// ドキュメント送信の宛先専用（;区切り）
        /// </summary>
        /// <param name="orgdstItems"></param>
        /// <param name="orgsrcItems"></param>
        /// <returns></returns>
        public static string DocumentTypes(string BaseKey, string orgdstItems, string orgsrcItems, System.Collections.Hashtable orgKey)
        {
            // Both strings become lists of plain strings, so the generic merge keys each entry by
            // its own text. Unlike ExecList, no length cap is applied.
            ArrayList dstItems = GetDocumentTypeList(orgdstItems);
            ArrayList srcItems = GetDocumentTypeList(orgsrcItems);
            ArrayList mergeItems = MergeListItems(BaseKey, dstItems, srcItems, orgKey);

            return GetDocumentTypeString(mergeItems);
        }

        /// <summary>
        /// リスト情報をマージする
        /// </summary>
        /// <param name="BaseKey">共有</param>
        /// <param name="orgdstItems">起点リスト</param>
        /// <param name="orgsrcItems">マージ側リスト</param>
        /// <param name="orgKey">チェックボックスのキー（うまいやり方が分からなかった……）</param>
        /// <returns></returns>
        private static ArrayList MergeListItems(string BaseKey, ArrayList orgdstItems, ArrayList orgsrcItems, System.Collections.Hashtable orgKey)
        {
            // 比較用リストを作成
            System.Collections.Hashtable itemKey = GroupApplyProfile.ExtractionTable(BaseKey, orgKey);

            // 新しいリストの作成
            System.Collections.ArrayList newItems= new ArrayList();

            // (1)起点リストから要らない要素を削除
            foreach (System.Collections.DictionaryEntry item in itemKey)
            {
                // Step one takes out of the destination every key in the extracted table that the
                // source list does not contain; Contains compares the key string with the source
                // entries themselves. Example with table x true, y false, source x y z and
                // destination z w y: nothing is removed here. The next loop takes x, drops y and
                // takes the destination's z, and w is appended last, giving x z w.
                string key = (string)item.Key;
                bool value = (bool)item.Value;
           
                // 起点リストには存在していたが、比較先(マージ側)に存在しない場合は削除処理。
                if (orgsrcItems.Contains(key) == false)
                {
                    RemoveItem(orgdstItems, key);
                }
            }

            // 起点(マージ先) マージ側に存在する使用ポリシーを比較して反映させる
            foreach (object item in orgsrcItems)
            {
                //コピーもとの値
                string item_key = GetKey(item);
                // コピー元(マージ側)に存在している
                if (itemKey.ContainsKey(item_key) == true)
                {
                    // A listed source entry is taken only when its flag is true. Its destination
                    // counterpart is removed in both cases, so a false flag keeps the key out of
                    // the result altogether.
                    bool isMargeItem = (bool)itemKey[item_key];
                    if (isMargeItem == true)
                    {
                        // 先頭に追加する(くどいしようだけど問題無し)
                        newItems.Add(item);
                    }
                    //移動先から消す
                    RemoveItem(orgdstItems, item_key);
                } 
                else
                {
                    // マージ側にしか登録されていない物は先頭に加える
                    object findItem = FindObject(orgdstItems, item_key);
                    // Source entries absent from the table contribute only if the destination has
                    // an entry with the same key. The destination's object is then taken, keeping
                    // its own values but following the source order. Source-only entries of this
                    // kind are dropped.
                    if (findItem != null)
                    {
                        // オリジナルの選択状態を保持して先頭に適応
                        newItems.Add(findItem);
                        RemoveItem(orgdstItems, item_key);
                    }
                }
            }

            // 起点側の未設定対象を比較リストに追加する
            foreach (object item in orgdstItems)
            {
                // Destination entries that no source key matched keep their relative order after
                // all the source-ordered entries.
                newItems.Add(item);
            }
           
            return newItems;
        }

        public static bool ExecList(string BaseKey, CfgElementBase oDst, CfgElementBase oSrc, System.Collections.Hashtable masterKey)
        {
            // 型が違っていればエラー
            if (oDst.GetType() != oSrc.GetType())
            {
                // Both elements must be of exactly the same runtime type; otherwise nothing is
                // changed and false is returned.
                return false;
            }

            ArrayList srcItems = GetList(oSrc);
            ArrayList dstItems = GetList(oDst);

            // The merge works on the clones from GetList, so the destination's stored list is only
            // replaced at SetList.
            ArrayList margeItems = MergeListItems(BaseKey, dstItems, srcItems, masterKey);
            // 最大数調整（先頭からコピーしていく）
            int maxcount = GetListMax(oDst);
            // Only a positive cap below the merged count trims, keeping entries from the front;
            // e.g. cap 10 with 14 entries keeps the first 10, while int.MinValue never trims.
            if (0 < maxcount && maxcount < margeItems.Count)
            {
                margeItems = margeItems.GetRange(0, maxcount);
            }

            // コピー先の物に
            SetList(oDst, margeItems);
            return true;

        }

        /// <summary>
        /// ローカルハードディスク用
        /// </summary>
        /// <param name="oDst"></param>
        /// <param name="oSrc"></param>
        /// <param name="masterKey"></param>
        /// <returns></returns>
        public static bool ExecBasicFolder(CfgElementBase oDst, CfgElementBase oSrc, System.Collections.Hashtable masterKey)
        {
            // 型が違っていればエラー
            if (oDst.GetType() != oSrc.GetType())
            {
                return false;
            }

            ArrayList srcItems = GetList(oSrc);
            ArrayList dstItems = GetList(oDst);

            // フォルダ名をコピーしていく
            for (EDvDrive folderIndex = EDvDrive.FolderA; folderIndex < EDvDrive.MaxCount; folderIndex++)
            {
                // Folders are walked by index from FolderA to FolderG, that is 0 to 6, and the
                // loop stops at the end of the source list. The destination must hold a folder at
                // each index reached, or the indexer throws.
                if (srcItems.Count <= (int)folderIndex)
                {
                    break;
                }
                // These casts require every visited entry in both lists to be a CfgDvFolderBasic.
                CfgDvFolderBasic dstFolder = (CfgDvFolderBasic)dstItems[(int)folderIndex];
                CfgDvFolderBasic srcFolder = (CfgDvFolderBasic)srcItems[(int)folderIndex];

                string foldername = folderIndex.ToString();
                // A folder is copied only when its enum name, such as FolderC, is a key in
                // masterKey; the key's bool value is not read. Copying the name also sets its
                // transfer flag to 1, since Convert.ToUInt32(true) is 1.
                if (masterKey.ContainsKey(foldername) == true)
                {
                    dstFolder.strFolderName = srcFolder.strFolderName;
                    dstFolder.uiFolderNameTransferValue = System.Convert.ToUInt32(true);
                }
            }
            // 変更後のリスト情報
            SetList(oDst, dstItems);
            // The result reflects only the type check. Folders without a masterKey entry keep
            // their destination values, and the edited folder objects are the ones held by the
            // list SetList stored.
            return true;
        }

        /// <summary>
        /// デバイスフォルダ用
        /// </summary>
        /// <param name="oDst"></param>
        /// <param name="oSrc"></param>
        /// <param name="masterKey"></param>
        /// <returns></returns>
        public static bool ExecDeviceFolder(CfgElementBase oDst, CfgElementBase oSrc, System.Collections.Hashtable masterKey)
        {
            // 型が違っていればエラー
            if (oDst.GetType() != oSrc.GetType())
            {
                return false;
            }

            ArrayList srcItems = GetList(oSrc);
            ArrayList dstItems = GetList(oDst);

            // フォルダ名をコピーしていく
            for(EDvDrive folderIndex = EDvDrive.FolderA;  folderIndex <EDvDrive.MaxCount; folderIndex++)
            {
                // Unlike ExecBasicFolder there is no length check, so both lists must hold at
                // least seven CfgDvFolder entries, one per EDvDrive index below MaxCount.
                CfgDvFolder dstFolder = (CfgDvFolder)dstItems[(int)folderIndex];
                CfgDvFolder srcFolder = (CfgDvFolder)srcItems[(int)folderIndex];
               
                // ロックの対象の場合はチェック入ってなくても転送
                bool lock_list = false;
                // Keys are the folder's enum name followed by a property name, because
                // concatenating an enum uses its name; e.g. FolderB with LockThePropties gives
                // FolderBLockThePropties.
                string lock_prop = folderIndex.ToString() + EDVFolderProperties.LockThePropties;
                // When the lock key is selected and the source folder names a group, lock_list
                // forces every following property block to copy, even if that block's own key is
                // absent. strGroup must be non-null whenever the lock key is present.
                if (masterKey.ContainsKey(lock_prop) == true && 0 < srcFolder.strGroup.Length)
                {
                    lock_list = true;
                }

                //　有効・無効チェック
                string foldername = folderIndex.ToString() + EDVFolderProperties.Enabled;
                // Each block copies one source value and sets the matching transfer flag to 1 when
                // its own key is selected or the folder is locked.
                if (masterKey.ContainsKey(foldername) == true || lock_list == true)
                {
                    dstFolder.uiEnable = srcFolder.uiEnable;
                    dstFolder.uiEnableTransferValue = System.Convert.ToUInt32(true);
                }

                // フォルダ名
                foldername = folderIndex.ToString() + EDVFolderProperties.FolderName;
                if (masterKey.ContainsKey(foldername) == true || lock_list == true)
                {
                    dstFolder.strFolderName = srcFolder.strFolderName;
                    dstFolder.uiFolderNameTransferValue = System.Convert.ToUInt32(true);
                }
                // 作成文書タイプ
                foldername = folderIndex.ToString() + EDVFolderProperties.WorkType;
                if (masterKey.ContainsKey(foldername) == true || lock_list == true)
                {
                    dstFolder.strWorkTypeName = srcFolder.strWorkTypeName;
                    dstFolder.uiWorkTypeNameTransferValue = System.Convert.ToUInt32(true);
                }
                // 自動ロック（マスタ設定スキームが無い）
                foldername = folderIndex.ToString() + EDVFolderProperties.AutoLock;
                if (masterKey.ContainsKey(foldername) == true || lock_list == true)
                {
                    dstFolder.uiAutoLock = srcFolder.uiAutoLock;
                    dstFolder.uiAutoLockTransferValue = System.Convert.ToUInt32(true);
                }
                // 暗号化使用有無
                foldername = folderIndex.ToString() + EDVFolderProperties.Encryption;
                if (masterKey.ContainsKey(foldername) == true || lock_list == true)
                {
                    dstFolder.uiEncryption = srcFolder.uiEncryption;
                    dstFolder.uiEncryptionTransferValue = System.Convert.ToUInt32(true);
                }
                // 暗号化方式
                foldername = folderIndex.ToString() + EDVFolderProperties.EncryptionType;
                if (masterKey.ContainsKey(foldername) == true || lock_list == true)
                {
                    dstFolder.uiEncryption = srcFolder.uiEncryption;
                    dstFolder.uiEncryptionTransferValue = System.Convert.ToUInt32(true);
                }
                // パスワード
                foldername = folderIndex.ToString() + EDVFolderProperties.Password;
                if (masterKey.ContainsKey(foldername) == true || lock_list == true)
                {
                    dstFolder.strPassword = srcFolder.strPassword;
                    dstFolder.uiPasswordTransferValue = System.Convert.ToUInt32(true);
                }
                // ロック設定
                foldername = folderIndex.ToString() + EDVFolderProperties.LockThePropties;
                // Group and user follow only the lock key itself. They are therefore copied even
                // when the source group is empty and lock_list stayed false.
                if (masterKey.ContainsKey(foldername) == true)
                {
                    dstFolder.strGroup = srcFolder.strGroup;
                    dstFolder.strUser = srcFolder.strUser;
                    dstFolder.uiTransferLock = System.Convert.ToUInt32(true);
                }
            }
            // The edited folder objects are shared with the original list of oDst, and SetList
            // stores the cloned list that holds them.
            SetList(oDst, dstItems);
           
            return true;
        }

        private static ArrayList GetRangeArrayList(int ListMax, ArrayList Items)
        {
            ArrayList margeItems;
            // Uses the same front-keeping rule as ExecList. A positive ListMax below the count
            // yields a range over the first ListMax entries, and anything else returns the list
            // itself; e.g. ListMax 10 with 4 entries returns all 4.
            if (0 < ListMax && ListMax < Items.Count)
            {
                margeItems = Items.GetRange(0, ListMax);
            }
            else
            {
                margeItems= Items;
            }
            return margeItems;
        }

        // デバイスジェドメイン
        public static bool ExecDeviceJobData(CfgElementBase oDst, CfgElementBase oSrc, System.Collections.Hashtable masterKey)
        {
            // 型が違っていればエラー
            if (oDst.GetType() != oSrc.GetType())
            {
                // After the type check both elements are cast to CfgDvElmtTmpJobData, so only that
                // type may be passed. The author and work-type ID lists are merged separately,
                // using the enum names Author and WorkType as key prefixes into masterKey. Each
                // result is capped by GetListMax, which is 10 for this type.
                return false;
            }
            // 作成者のマスタ
            ArrayList margeItems = MergeListJobDataArray(OptionMergeList.DeviceJobDataType.Author.ToString(), 
                ((CfgDvElmtTmpJobData)oDst).arrAuthorIdList.Clone() as ArrayList,
                ((CfgDvElmtTmpJobData)oSrc).arrAuthorIdList.Clone() as ArrayList, 
                masterKey);
            ((CfgDvElmtTmpJobData)oDst).arrAuthorIdList = GetRangeArrayList(GetListMax(oDst), margeItems);
            
            // ワーク（ドキュメント）タイプのマスタ
            ArrayList margeItemsDocType = MergeListJobDataArray(OptionMergeList.DeviceJobDataType.WorkType.ToString(),
               ((CfgDvElmtTmpJobData)oDst).arrWorkTypeIdList.Clone() as ArrayList,
               ((CfgDvElmtTmpJobData)oSrc).arrWorkTypeIdList.Clone() as ArrayList,
               masterKey );
            ((CfgDvElmtTmpJobData)oDst).arrWorkTypeIdList = GetRangeArrayList(GetListMax(oDst), margeItemsDocType);
            
            return true;
        }

        /// <summary>
        /// 作成者マージ（優先順位を考慮）
        /// </summary>
        /// <param name="basekey"></param>
        /// <param name="orgdstItems"></param>
        /// <param name="orgsrcItems"></param>
        /// <param name="masterKey"></param>
        /// <returns></returns>
        private static ArrayList MergeListJobDataArray(string basekey,
            ArrayList orgdstItems, ArrayList orgsrcItems,
            Hashtable masterKey)
        {
            // mergeしたArrayListを返します。
            ArrayList newItems= new ArrayList();

            // 周りのItemsからID有効なアイテムを探す
            string idselect = string.Empty;
            // The first pass looks at source entries whose prefixed key, such as Author/DEF, is in
            // masterKey, and finds one whose uiIdEnable is 1. The last such entry wins, and its ID
            // goes into idselect.
            foreach (object item in orgsrcItems)
            {
                string item_key = GetKey(item);
                string tbl_key = basekey + "/" + item_key;
                if (masterKey.ContainsKey(tbl_key) == true)
                {
                    // Entries of these lists must be CfgDvId, or this cast throws.
                    CfgDvId itemid = (CfgDvId)item;
                    if ((uint)1 == itemid.uiIdEnable)
                    {
                        idselect = itemid.strId;
                    }
                }
            }

            // (1)起点リストから要らない要素を削除
            //            <item id=" ABC " id_enable=" 0 " />
            //　           <item id=" DEF " id_enable=" 1 " />
            //            <item id=" GHI " id_enable=" 0 " />

            foreach (System.Collections.DictionaryEntry item in masterKey)
            {
                // 比較先
                string key = (string)item.Key;
                // Every masterKey value must be a bool, including values under other prefixes, or
                // this cast throws.
                bool value = (bool)item.Value;

                // The second pass handles every masterKey entry marked false whose key starts with
                // the basekey and a slash. The prefix is stripped and the remaining ID is removed
                // from the destination; e.g. Author/ABC false removes the destination entry ABC.
                // Keys with other prefixes are skipped.
                if (value == false)
                {
                    string enekey = basekey + "/";
                    int len = enekey.Length;
                    int level = key.IndexOf(enekey);
                    if (level == 0)
                    {
                        // 優先順位１のキーを取り出す（バカ文字）
                        string targetKey = key.Substring(len);
                        RemoveItem(orgdstItems, targetKey);
                    }
                    continue;
                }
            }

            // 起点(マージ先) マージ側に存在する使用ポリシーを比較して反映させる
            foreach (object item in orgsrcItems)
            {
                //コピーもとの値
                string item_key = GetKey(item);
                // The third pass takes source entries whose prefixed key is in masterKey from the
                // source whatever their bool value, and drops their destination copy.
                string tbl_key = basekey + "/" + item_key;

                // コピー元(マージ側)に存在している
                if (masterKey.ContainsKey(tbl_key) == true)
                {
                    newItems.Add(item);
                    //移動先から消す
                    RemoveItem(orgdstItems, item_key);
                }
                else
                {
                    // マージ側にしか登録されていない物は先頭に加える
                    object findItem = FindObject(orgdstItems, item_key);
                    // Unselected source entries contribute only through a matching destination
                    // entry, whose object is taken. If some selected source entry was enabled,
                    // that destination entry is switched off so the enabled ID comes from the
                    // source. Example: masterKey Author/DEF true, source ABC(0) DEF(1) and
                    // destination GHI(1) ABC(0) give ABC(0), DEF(1), GHI(0).
                    if (findItem != null)
                    {
                        if (string.IsNullOrEmpty(idselect) == false)
                        {
                            // いずれかの設定で id_enable = ("1")が有効だったら
                            // 新しく追加したほうのすべてのエントリを
                            CfgDvId itemid = (CfgDvId)findItem;
                            // The cloned list shares its entry objects, so this change is also
                            // seen through the original list of the destination element.
                            itemid.uiIdEnable = Convert.ToUInt32(false);
                        }
                        
                        // オリジナルの選択状態を保持して先頭に適応
                        newItems.Add(findItem);
                        RemoveItem(orgdstItems, item_key);
                    }
                }
            }

            // Destination entries that no source key matched are appended last in their own order,
            // and are also switched off when idselect is set.
            foreach (object item in orgdstItems)
            {
                if (string.IsNullOrEmpty(idselect) == false)
                {
                    // いずれかの設定で id_enable = ("1")が有効だったら
                    // 新しく追加したほうのすべてのエントリを
                    CfgDvId itemid = (CfgDvId)item;
                    itemid.uiIdEnable = Convert.ToUInt32(false);
                }
                newItems.Add(item);
            }

            return newItems;
        }

        /// <summary>
        /// デバイスジョブ情報臨時配列
        /// </summary>
        private enum DeviceJobDataType
        {
            /// <summary>
            /// The names of these members, not their numbers, are the basekey prefixes
            /// MergeListJobDataArray looks for in masterKey.
            /// </summary>
            Author = 0,
            WorkType,
        }

        /// <summary>
        /// デバイスフォルダのフォルダ転送項目
        /// </summary>
        private enum EDVFolderProperties
        {
            /// <summary>
            /// Member names are appended to a folder name to form the masterKey keys
            /// ExecDeviceFolder checks.
            /// </summary>
            Enabled = 0, 
            FolderName,
            WorkType,
            AutoLock,
            Encryption,
            EncryptionType,
            Password,
            LockThePropties,
            MaxCount
        }

        private enum EDvDrive
        {
            /// <summary>
            /// Values 0 to 6 double as list indices, and the names double as key text; MaxCount,
            /// which is 7, bounds both folder loops.
            /// </summary>
            FolderA = 0,
            FolderB,
            FolderC,
            FolderD,
            FolderE,
            FolderF,
            FolderG,
            MaxCount
        }

    }
    // ====================================================================
}

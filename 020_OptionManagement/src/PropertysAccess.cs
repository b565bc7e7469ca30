/*
 * Copies public properties from one object to another by reflection, reading and writing each by
 * name through InvokeMember. Copy transfers every property of the destination type. Merge
 * transfers only properties whose name is a key of tbl and whose mapped string is a key of
 * masterKey. In both, properties whose names end in TransferValue or TransferLock are not read
 * from the source; the destination's own flag is raised from 0 to 1 instead.
 */
using System;
using OptionXML;
using System.Collections;

using DSS.DSSLogger;

namespace OptionManagement
{
    /// <summary>
    /// プロパティ管理クラス
    /// </summary>
    internal static class PropertysAccess
    {
        /// <summary>
        /// Walks every public property of the destination's type. Each one must be readable on oSrc
        /// and writable on oDst, because unlike Merge no CanRead or CanWrite check is made here.
        /// </summary>
        public static void Copy(object oDst, object oSrc)
        {
            try
            {
                //------------
                // プロパティを転送
                Type t = oDst.GetType();
                System.Reflection.PropertyInfo[] props = t.GetProperties();

                foreach (System.Reflection.PropertyInfo p in props)
                {
                    // Flag properties ending in TransferValue or TransferLock are not read from
                    // oSrc; the destination's own flag is raised instead.
                    if (MergeNameOrTransferLockName(p.Name) == true)
                    {
                        MergeFolderTransfer(t, p.Name, oDst);
                    }
                    else
                    {
                        MergeDefaultItem(t, p.Name, oDst, oSrc);
                    }
                }
            }
            catch (Exception Err)
            {
                throw;
            }
        }

        /// <summary>
        /// 転送項目
        /// </summary>
        /// <param name="oDst"></param>
        /// <param name="oSrc"></param>
        /// <param name="masterKey"></param>
        /// <param name="tbl"></param>
        /// <returns></returns>
        public static bool Merge(
            object oDst, object oSrc,
            System.Collections.Hashtable masterKey, System.Collections.Hashtable tbl)
        {
            try
            {
                //------------
                // プロパティを転送
                Type t = oDst.GetType();
                System.Reflection.PropertyInfo[] props = t.GetProperties();

                DebugFunc(props, tbl);

                foreach (System.Reflection.PropertyInfo p in props)
                {
                    string DebugMessage;
                    // CheckProperty gates each property, and skipped ones are left as they are on
                    // oDst.
                    bool IsMerge = CheckProperty(p, masterKey, tbl, out DebugMessage);
                    if (IsMerge == false)
                    {
                        if (string.IsNullOrEmpty(DebugMessage) == false)
                        {
                        }
                        continue;
                    }

                    if (MergeNameOrTransferLockName(p.Name) == true)
                    {
                        MergeFolderTransfer(t, p.Name, oDst);
                    }
                    else
                    {
                        MergeDefaultItem(t, p.Name, oDst, oSrc);
                    }
                }
            }
            catch (Exception Err)
            {
                throw;
            }
            return true;
        }

        /// <summary>
        /// プロパティの反映可否判定
        /// </summary>
        /// <param name="p"></param>
        /// <param name="masterKey"></param>
        /// <param name="tbl"></param>
        /// <param name="debugMessage"></param>
        /// <returns></returns>
        private static bool CheckProperty(System.Reflection.PropertyInfo p,
            System.Collections.Hashtable masterKey,
            System.Collections.Hashtable tbl,
            out string debugMessage)
        {
            // A property passes only if it is readable and writable, its name is a key of tbl, and
            // the string tbl maps it to is a key of masterKey. The tbl values must be strings or
            // the cast throws. Example: if tbl maps Name to K1, Name is copied only when masterKey
            // contains K1.
            if (p.CanWrite == false || p.CanRead == false)
            {
                debugMessage = "Set/Getどちらかが存在しないプロパティは除外";
                return false;
            }

            if (tbl.ContainsKey(p.Name) == false)
            {
                //除外は出力しない
                debugMessage = "転送対象外のプロパティ";
                return false;
            }


            // 関数キーを取り出す
            string value = (string)tbl[p.Name];

            if (masterKey.ContainsKey(value) == false)
            {
                // 変更してなければスルー
                debugMessage = "変更していない";
                return false;
            }

            // 選択した物のみ処理
            debugMessage = "更新対象です！";
            return true;
        }

        /// <summary>
        /// フォルダ用の転送が必要なプロパティ種別
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private static bool MergeNameOrTransferLockName(string str)
        {
            return IsTransferValueName(str) || IsTransferLockName(str);
        }

        private static bool IsTransferValueName(string str)
        {
            return IsLastString(str, "TransferValue");
        }

        private static bool IsTransferLockName(string str)
        {
            return IsLastString(str, "TransferLock");
        }

        private static bool IsLastString(string targetString, string searchKey)
        {
            int level = targetString.LastIndexOf(searchKey);
            if (level == -1)
            {
                return false;
            }
            // Returns true only when the last occurrence starts exactly at the length minus the
            // suffix length. For uiEnableTransferValue that is 21 minus 13, which is 8, where
            // TransferValue begins.
            if (targetString.Length - searchKey.Length == level)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// XMLの属性：TransferLockにはフォルダのみの為、
        /// ValueNameのみProperty一致で進んでくるのでマージの対象外になります。
        /// </summary>
        /// <param name="t"></param>
        /// <param name="FunctionName"></param>
        /// <param name="oDst"></param>
        private static void MergeFolderTransfer(Type t, string FunctionName, object oDst)
        {
            // FolderのTransferValueのみ、TransferLockも同じ物と見なすので
            // ValueNameのみ対象とする。
            object value = t.InvokeMember(FunctionName, System.Reflection.BindingFlags.GetProperty, null, oDst, null);
            // Reads the destination's flag and sets it to 1 when its text is 0. Any other value is
            // left alone, and oSrc is not consulted.
            if (value.ToString() == "0")
            {
                t.InvokeMember(FunctionName, System.Reflection.BindingFlags.SetProperty, null, oDst, new object[] { Convert.ToUInt32(true) });
            }
            // Mergeの場合のみ 0の場合は同じ扱いにしてしまおう 
            // 通常コピーの場合はFolder以下のProperty数分上書きされるから
        }

        /// <summary>
        /// Reads the property from oSrc and writes the value unchanged to oDst through the
        /// destination type t, so oSrc must be an instance of that type.
        /// </summary>
        private static void MergeDefaultItem(Type t, string FunctionName, object oDst, object oSrc)
        {
            // 転送
            t.InvokeMember(FunctionName, System.Reflection.BindingFlags.SetProperty, null, oDst, new object[] { t.InvokeMember(FunctionName, System.Reflection.BindingFlags.GetProperty, null, oSrc, null) });
        }

        private static bool DebugFunc1(System.Reflection.PropertyInfo[] props, string SearchKey)
        {
            foreach (System.Reflection.PropertyInfo p in props)
            {
                if (p.Name == SearchKey)
                {
                    return true;
                }
            }
            return false;
        }

        private static void DebugFunc(System.Reflection.PropertyInfo[] props, System.Collections.Hashtable tbl)
        {
        }
    }
    // ====================================================================
}

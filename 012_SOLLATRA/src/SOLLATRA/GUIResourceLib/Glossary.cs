/*
 * Wraps one glossary library instance held in a static field. Initialize creates that instance for
 * a location and a language and returns the library's status as a GlossaryResult; the other
 * methods forward to it. Text lookups by numeric ID go through GetString, which turns escaped line
 * breaks into real newlines, and the Replace variants post-process its result. The language-list
 * and name/ID methods use the field directly, so Initialize must run first.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using DSS.GUIResourceLib.Properties;

namespace DSS.GUIResourceLib
{
    public class Glossary
    {
        /// <summary>
        /// Shared by all callers; each call to Initialize replaces it.
        /// </summary>
        private static GlossaryLibrary.IGlossaryApi glossary;

        public Glossary() { }

        /// <summary>
        /// glossaryLibray.dll の結果定数
        /// </summary>
        public enum GlossaryResult
        {
            /// <summary>成功</summary>
            Success = 0,
            /// <summary>LOCのフォルダ名・が空</summary>
            LocNameEmpty = 1 ,
            /// <summary>default が 言語フォルダ内に 存在しない</summary>
            DefaultLangNotFound = 2,
            /// <summary>Add が 言語フォルダ内に 存在しない</summary>
            AddLangNotFound = 3,
            /// <summary>EN_US LOC が存在しない</summary>
            EnuLocNotFound = 4,
            /// <summary>KeepDLL  ファイルなし/読込み エラー</summary>
            DllReadError = 5,
            /// <summary>glossaryの整合性確認失敗</summary>
            ProtectionError = 6
        }

        /// <summary>
        /// 名前で参照する glossary ID
        /// </summary>
        public enum ID
        {
            /// <summary>アプリケーション名</summary>
            ApplicationName = 1038,
            /// <summary>ロックされたファイルの削除確認 ({0}: ファイル名)</summary>
            CanDeleteUnsaved = 3620
        }
        public static GlossaryResult Initialize(string loc, string lang)
        {
            glossary = new GlossaryLibrary.VelvodorDataKeep();
            if (glossary == null)
            {
               return GlossaryResult.DllReadError;
            }
            // The library's integer status is cast straight to the enum, so 0 maps to Success and
            // 5 maps to DllReadError.
            return (GlossaryResult)glossary.VelvodorCreateGlossInstance(loc, lang);
        }

        public static string GetString(int id)
        {
            // Before Initialize runs, every lookup returns an empty string rather than null.
            if (glossary == null)
            {
                return "";
            }
            string str = glossary.GetDataString(id);

            //改行コードを置換
            {
                // Works on literal backslash sequences in the glossary text. The \r\n form is
                // replaced first; otherwise the next step would convert only its \n part and leave
                // a literal \r behind.
                str = str.Replace("\\r\\n", Environment.NewLine);
            }
            {
                str = str.Replace("\\n", Environment.NewLine);
            }

            return str;
        }

        public static string GetStringReplace(int id)
        {
            string str = GetString(id);
            // Relies on GetString returning "" when uninitialized. Every '&' is removed, so "Save
            // &As" becomes "Save As".
            if (str.IndexOf('&') == -1)
            { return str; }

            //&を削除
            string retStr = str.Replace("&", "");
            return retStr;
        }

        public static string GetStringReplaceLF(int id)
        {
            // Returns GetString's result unchanged: the newlines it produced are kept, and
            // ampersands stay in place.
            string str = GetString(id);

            //改行コードを保持
            string retStr = str;
            return retStr;
        }

        /// <summary>
        /// 言語リストを取得する
        /// </summary>
        /// <returns></returns>
        public static List<LanguageXML> GetLanguageList()
        {
            // Copies each library entry into this assembly's LanguageXML, mapping SortOrder onto
            // SortOder. An empty library list gives an empty result.
            List<LanguageXML> list = new List<LanguageXML>();

            //言語情報を取得する
            List<GlossaryLibrary.LanguageXML> lng = glossary.GetLanguageList();

            //格納
            foreach (GlossaryLibrary.LanguageXML xML in lng)
            {
                LanguageXML work = new LanguageXML();
                work.ID = xML.ID;
                work.Name = xML.Name;
                work.SortOder = xML.SortOrder;

                list.Add(work);
            }
            return list;
        }

        /// <summary>
        /// 言語名から、言語IDに変換
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string ChangeNametoID(string name)
        {
            return glossary.ChangeNametoID(name); 
        }

        /// <summary>
        /// 言語IDから、言語名に変換
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string ChangeIDtoName(string id)
        {
            return glossary.ChangeIDtoName(id); 
        }

        public static string GetInitLanguage()
        {
            return glossary.GetInitLanguage();
        }
    }
}

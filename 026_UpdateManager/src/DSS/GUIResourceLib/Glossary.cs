/*
 * Wraps one static glossary object from GlossaryLibrary that maps numeric string IDs to localized
 * text and converts between language names and IDs. Initialize must run first to create that
 * object for a location and language, and the other methods all read it. GetString turns escaped
 * line-break sequences into real newlines, and GetStringReplace and GetStringReplaceLF build on
 * GetString. The language list is copied into this library's own LanguageXML type, so callers need
 * not use GlossaryLibrary types.
 */
using System.Collections.Generic;

namespace DSS.GUIResourceLib
{
    public class Glossary
    {
        /// <summary>
        /// Shared by all callers. It stays null until Initialize runs and is replaced by each later
        /// Initialize call.
        /// </summary>
        private static GlossaryLibrary.api glossary = null;

        ///<summary>
        /// Glossary API result
        /// </summary>
        public enum GlossaryResult
        {
            /// <summary>
            /// Implicitly numbered from 0, so Success is 0. Only DllReadError is returned directly
            /// in this class; other values reach callers only through the result of
            /// OlyCreateGlossInstance.
            /// </summary>
            Success,
            LocNameEmpty,
            DefaultLangNotFound,
            AddLangNotFound,
            EnuLocNotFound,
            DllReadError,
        }

        public Glossary()
        {
        }

        /// <summary>
        /// Creates the glossary instance
        /// </summary>
        /// <param name="loc"></param>
        /// <param name="lang"></param>
        /// <returns></returns>
        public static GlossaryResult Initialize(string loc, string lang)
        {
            glossary = new GlossaryLibrary.OlyDataKeep();
            if (glossary == null)
            {
                return GlossaryResult.DllReadError;
            }
            return glossary.OlyCreateGlossInstance(loc, lang);
        }

        ///<param name="id"></param>
        public static string GetString(int id)
        {
            if (glossary == null)
            {
                // Before Initialize, every ID yields an empty string instead of an exception.
                return "";
            }
            string buf = glossary.GetDataString(id);
            // The stored text holds literal backslash sequences. The backslash-r backslash-n pair
            // is replaced first, because otherwise the next line would turn its trailing
            // backslash-n into a newline and leave a stray backslash-r. Example: A backslash-r
            // backslash-n B becomes A, newline, B.
            buf = buf.Replace("\\r\\n", System.Environment.NewLine);
            buf = buf.Replace("\\n", System.Environment.NewLine);
            return buf;
        }

        /// <summary>
        /// Returns the string without '&amp;'
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetStringReplace(int id)
        {
            string buf = GetString(id);

            // Removes every ampersand, so &Yes becomes Yes. Text without one is returned as it is.
            if (buf.IndexOf('&') == -1)
            {
                return buf;
            }
            else
            {
                string newString = buf.Replace("&", "");
                return newString;
            }
        }

        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetStringReplaceLF(int id)
        {
            string buf = GetString(id);
            return buf;
        }

        ///<returns></returns>
        public static List<DSS.GUIResourceLib.LanguageXML> GetLanguageList()
        {
            List<DSS.GUIResourceLib.LanguageXML> language = new List<LanguageXML>();
            // Unlike GetString, this has no null check, so this method and the ones below need
            // Initialize to have run.
            List<GlossaryLibrary.LanguageXML> langLibrary = glossary.GetLanguageList();
            LanguageXML info;
            foreach (GlossaryLibrary.LanguageXML l in langLibrary)
            {
                info = new LanguageXML();
                info.ID = l.ID;
                info.Name = l.Name;
                info.SortOder = l.SortOrder;
                language.Add(info);
            }
            return language;
        }

        ///<param name="name"></param>
        ///<returns></returns>
        public static string ChangeNametoID(string name)
        {
            return glossary.ChangeNametoID(name);
        }

        ///<param name="id"></param>
        ///<returns></returns>
        public static string ChangeIDtoName(string id)
        {
            return glossary.ChangeIDtoName(id);
        }

        ///<returns></returns>
        public static string GetInitLanguage()
        {
            return glossary.GetInitLanguage();
        }

    }
}

/*
 * Holds a key-to-text table loaded from a tab-separated file and serves lookups from it by integer
 * ID. SetData needs _Lang set first, as the derived class does before calling it, then stores each
 * line's first field as key and the rest as value. GetData looks up the decimal text of an ID.
 * _Error carries the last failure message of either call, and the constructor also fills a table
 * keyed by language ID.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

namespace GlossaryLibrary
{
    public class VelvodorDataSource
    {
        /// <summary>
        /// Reset to empty at the start of SetData and GetData, and set to a message when they fail.
        /// </summary>
        internal string _Error;
        /// <summary>
        /// Keys are strings, so lookups must use exactly the text of the file's first field.
        /// </summary>
        private Hashtable _GlossaryHt = new Hashtable();
        private Hashtable _EncodeHt = new Hashtable();
        internal string _Lang = string.Empty;

        // public constructor
        public VelvodorDataSource()
        {
            CreEncodeTable();
        }

        private void CreEncodeTable()
        {
            _EncodeHt.Add("ENU", 1252);
            _EncodeHt.Add("JPN", 932);
            _EncodeHt.Add("CHT", 950);
            _EncodeHt.Add("CHS", 936);
            _EncodeHt.Add("KOR", 949);
            _EncodeHt.Add("FRA", 1252);
            _EncodeHt.Add("DEU", 1252);
            _EncodeHt.Add("ITA", 1252);
            _EncodeHt.Add("ESP", 1252);
            _EncodeHt.Add("RUS", 1251);
            _EncodeHt.Add("UKR", 1251);
            _EncodeHt.Add("ELL", 1253);
            _EncodeHt.Add("HRV", 1250);
            _EncodeHt.Add("SRB", 1250);
            _EncodeHt.Add("CSY", 1250);
            _EncodeHt.Add("SKY", 1250);
            _EncodeHt.Add("SLV", 1250);
            _EncodeHt.Add("HUN", 1250);
            _EncodeHt.Add("PLK", 1250);
            _EncodeHt.Add("DAN", 1252);
            _EncodeHt.Add("NLD", 1252);
            _EncodeHt.Add("FIN", 1252);
            _EncodeHt.Add("PTG", 1252);
            _EncodeHt.Add("NOR", 1252);
            _EncodeHt.Add("SVE", 1252);
            _EncodeHt.Add("TRK", 1254);
            _EncodeHt.Add("ETI", 1257);
            _EncodeHt.Add("LVI", 1257);
            _EncodeHt.Add("LTH", 1257);
        }

        protected bool SetData(string strFile)
        {
            _Error = "";
            if (string.IsNullOrEmpty(_Lang))
            {
                return false;
            }

            string line = null;
            try
            {
                // The path-only StreamReader constructor reads UTF-8 and switches to another
                // Unicode encoding only if the file starts with a byte order mark.
                using (var sr = new StreamReader(strFile))
                {
                    while ((line = sr.ReadLine()) != null)
                    {
                        String[] strWords = line.Split('\t');
                        string value = null;
                        if (strWords.Length > 2)
                        {
                            value = string.Join("\t", strWords, 1, strWords.Length - 1);
                        }
                        else if (strWords.Length < 2)
                        {
                            // A line without a tab, including an empty line, stops the load with
                            // false; lines read before it stay in the table.
                            return false;
                        }
                        else
                        {
                            value = strWords[1];
                        }
                        // Hashtable.Add throws on a key already present, from this file or an
                        // earlier load, and only IOException is caught below.
                        _GlossaryHt.Add(strWords[0], value);
                    }
                    return true;
                }
            }
            catch (IOException ex)
            {
                _Error = ex.Message;
                return false;
            }
        }

        protected string GetData(int nId)
        {
            _Error = "";
            // An ID of 42 is looked up as "42", so a file key written as 042 would not match.
            if (!_GlossaryHt.ContainsKey(nId.ToString()))
            {
                _Error = "Not found Key.";
                return "";
            }
            return ((string)(_GlossaryHt[nId.ToString()]));
        }
    }
}

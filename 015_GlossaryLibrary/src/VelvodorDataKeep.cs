/*
 * Loads localized strings for a chosen language from .loc files under an i18n folder beside the
 * executable, and lists the languages installed there. VelvodorDataKeep resolves the executable
 * path once into strPath. VelvodorCreateGlossInstance then sets the inherited _Lang, loads
 * <folder>\i18n\<lang>\<name>.loc through the base SetData, and falls back to ENU with a status
 * code saying why. GetDataString reads loaded entries back by integer ID. The language list is
 * built lazily from each i18n subfolder's LanguageProfile.xml, sorted by SortOrder, and serves the
 * name and ID conversions.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace GlossaryLibrary
{
    /// <summary>
    /// Contract implemented by VelvodorDataKeep and re-declared by VelvodorDataEscCodeCnv, so calls
    /// made through the interface reach the unescaping GetDataString.
    /// </summary>
    public interface IGlossaryApi
    {
        /// <returns>VelvodorDataKeep.GlossaryResult.Success: Success, VelvodorDataKeep.GlossaryResult.LocNameEmpty: Loc File Name is Empty, VelvodorDataKeep.GlossaryResult.DefaultLangNotFound: Loc File of Default Language is Not found </returns>
        VelvodorDataKeep.GlossaryResult VelvodorCreateGlossInstance(string strLocFile, string strLang);

        /// <returns>VelvodorDataKeep.GlossaryResult.Success: Success, VelvodorDataKeep.GlossaryResult.LocNameEmpty: Loc File Name is Empty, VelvodorDataKeep.GlossaryResult.DefaultLangNotFound: Loc File of Default Language is Not found </returns>
        VelvodorDataKeep.GlossaryResult VelvodorCreateGlossInstance(string strLocFile);

        /// <summary>
        /// Returns the entry stored under the decimal text of nId, or an empty string when no
        /// loaded file had that key.
        /// </summary>
        string GetDataString(int nId);

        /// <summary>
        /// Built on first use and cached, so later changes to the i18n folder are not picked up.
        /// </summary>
        List<LanguageXML> GetLanguageList();

        /// <summary>
        /// Linear search of the cached list; IDs are unique there, names need not be, so the first
        /// matching name wins.
        /// </summary>
        string ChangeNametoID(string name);

        string ChangeIDtoName(string id);

        /// <returns>Language-ID</returns>
        string ChangeOSIDtoLangID(string osID);

        /// <returns>Language-ID</returns>
        string GetInitLanguage();
    }

    /// <summary>
    /// AutoDual exposes the public members to COM through a generated dual interface, so changing
    /// the set or order of public members changes that interface's layout.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class VelvodorDataKeep: VelvodorDataSource, IGlossaryApi
    {
        /// <summary>
        /// Orders languages by ascending SortOrder; List.Sort is not stable, so entries with equal
        /// SortOrder may come out in any order.
        /// </summary>
        public class LanguageComparer : IComparer<LanguageXML>
        {
            public int Compare(LanguageXML x, LanguageXML y)
            {
                if (x.SortOrder > y.SortOrder) return 1;
                if (x.SortOrder < y.SortOrder) return -1;
                if (x.SortOrder == y.SortOrder) return 0;
                else return 0;
            }
        }
        /// <summary>
        /// Status codes of VelvodorCreateGlossInstance; Success means the requested language itself
        /// loaded, not a fallback.
        /// </summary>
        public enum GlossaryResult
        {
            Success = 0x0000, LocNameEmpty = 0x0001, DefaultLangNotFound = 0x0002, AddLangNotFound = 0x0003, EnuLocNotFound = 0x0004,
            False = 0x0005
        }

        /// <summary>
        /// Null until CreateLanguageXMLList runs; each public lookup tests for null to build it
        /// lazily.
        /// </summary>
        private List<LanguageXML> languageXmlList = null;
        /// <summary>
        /// Full executable path set once by GetLocFilePath; only its folder is used to locate i18n.
        /// </summary>
        private string strPath = string.Empty;
        /// <summary>
        /// Language actually loaded by the last VelvodorCreateGlossInstance call, ENU after any
        /// fallback; read by GetInitLanguage.
        /// </summary>
        public string strSelectLang = "";

        public VelvodorDataKeep()
        {
        }

        /// <summary>
        /// Accepts a parsed profile only when it is non-null and its ID is not yet listed, so the
        /// first folder enumerated with a given ID wins.
        /// </summary>
        private bool CheckXmlData(LanguageXML xmlData, List<LanguageXML> list)
        {
            if (xmlData == null)
            {
                return false;
            }
            foreach (LanguageXML check in list)
            {
                if (check.ID == xmlData.ID)
                {
                    return false;
                }
            }
            return true;
        }

        public GlossaryResult VelvodorCreateGlossInstance(string strLocFile, string strLang)
        {

            GlossaryResult status = GlossaryResult.Success;
            
            // Keeps the caller's language because _Lang is overwritten by the ENU fallback before
            // the DefaultLanguage check needs the original value.
            string temp = strLang;

            // The path is resolved before the file name is checked, so a failed path lookup
            // returns EnuLocNotFound even for an empty name.
            if (strPath == string.Empty)
            {
                if (!GetLocFilePath())
                {
                    return GlossaryResult.EnuLocNotFound;
                }
            }
            if (string.IsNullOrEmpty(strLocFile))
            {
                return GlossaryResult.LocNameEmpty;
            }
            //初期値
            if (string.IsNullOrEmpty(strLang))
            {
                 // With no language given the first attempt is already ENU, so if it fails there
                 // is no retry and the result is EnuLocNotFound.
                 _Lang = "ENU";
            }
            else
            {
                 _Lang = strLang;
            }

            bool BCreIns = SetLocFile(strLocFile);
            if (BCreIns == true)
            {
                strSelectLang = _Lang;
                return GlossaryResult.Success;
            }

            //ENUに変更
            if (_Lang != "ENU")
            {
                // Retries the same file name under the ENU folder.
                _Lang = "ENU";
                BCreIns = SetLocFile(strLocFile);
            }
            // Set even when both loads failed, so GetInitLanguage reports ENU after any fallback.
            strSelectLang = _Lang;
            if (BCreIns == true )
            {
                //ENUに設定した際、入力言語を確認するためにDefaultLanguageを確認しておく
                string strDefLang = "";
                // Only reached after a non-ENU request fell back to ENU successfully, so temp is
                // never null here.
                string strCurrPath = Path.GetDirectoryName(strPath);
                strCurrPath += "\\i18n\\DefaultLanguage.xml";

                //DefaultLanguage.xmlファイルが無ければNG
                if (!File.Exists(strCurrPath))
                {
                    return GlossaryResult.DefaultLangNotFound;
                }
                //DefaultLanguage.xmlファイル読み込み、ローカライズされている言語を確認する
                FileStream fs = new FileStream(strCurrPath, FileMode.Open, FileAccess.Read);
                XmlTextReader reader = new XmlTextReader(fs);
                reader.XmlResolver = null;

                // Each DefaultLanguage element overwrites strDefLang, so only the text of the last
                // one is kept.
                while (reader.Read())
                {
                    reader.MoveToContent();
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        if (reader.LocalName.Equals("DefaultLanguage"))
                        {
                            strDefLang = reader.ReadString();
                        }
                    }
                }
                reader.Close();
                fs.Close();
                //要求する言語にローカライズされていない場合は、Add言語が存在するかチェック
                if (strDefLang.Contains(temp))
                {
                    // Substring test: a requested JPN found anywhere in that text gives
                    // DefaultLangNotFound; a language absent from it gives AddLangNotFound.
                    status = GlossaryResult.DefaultLangNotFound;
                }
                else
                {
                    status = GlossaryResult.AddLangNotFound;
                }
            }
            else
            {
                //ENUロケールファイルが無ければNG
                status = GlossaryResult.EnuLocNotFound;
            }
            return status;
        }

        public GlossaryResult VelvodorCreateGlossInstance(string strLocFile)
        {
            // A null language is treated as ENU by the overload above.
            return VelvodorCreateGlossInstance(strLocFile, null);
        }
        public string GetDataString(int nId)
        {
            return GetData(nId);
        }

        public List<LanguageXML> GetLanguageList()
        {
            if (languageXmlList == null)
            {
                CreateLanguageXMLList();
            }
            return languageXmlList;
        }
        public string ChangeNametoID(string name)
        {
            if (languageXmlList == null)
            {
                CreateLanguageXMLList();
            }
            foreach (LanguageXML item in languageXmlList)
            {
                if (item.Name == name)
                {
                    return item.ID;
                }
            }
            return "";
        }
        public string ChangeIDtoName(string id)
        {
            if (languageXmlList == null)
            {
                CreateLanguageXMLList();
            }
            foreach (LanguageXML item in languageXmlList)
            {
                if (item.ID == id)
                {
                    return item.Name;
                }
            }
            return "";
        }
        /// <summary>
        /// Maps an OS language ID to an installed three-character ID: an exact match is returned as
        /// is, otherwise the first installed ID sharing the first two characters, e.g. osID ENG
        /// with installed ENU and JPN gives ENU; with no match osID comes back unchanged.
        /// </summary>
        public string ChangeOSIDtoLangID(string osID)
        {
            if (languageXmlList == null)
            {
                bool b = CreateLanguageXMLList();
                if (b == false)
                {
                    // If the list cannot be built, the OS ID is passed back unchanged.
                    return osID;
                }
            }
            List<string> strlist = new List<string>();
            foreach (LanguageXML item in languageXmlList)
            {
                // Only three-character IDs take part in matching.
                if (item.ID.Length == 3)
                {
                    strlist.Add(item.ID);
                }
            }
            if (strlist.Contains(osID))
            {
                foreach (string str in strlist)
                {
                    if (osID.CompareTo(str) == 0)
                    {
                        return str;
                    }
                }
            }
            else
            {
                foreach (string str in strlist)
                {
                    if (osID.Substring(0, 2).CompareTo(str.Substring(0, 2)) == 0)
                    {
                        return str;
                    }
                }
            }
            return osID;
        }

        private bool GetLocFilePath()
        {
            // An empty strPath means not yet resolved; once set it is reused.
            if (strPath != "")
            {
                return true;
            }
            // Uses the first command-line argument as the executable path, and falls back to
            // Application.ExecutablePath when that argument's folder does not exist. Only the folder
            // part is ever used.
            strPath = Environment.GetCommandLineArgs()[0];
            if (Directory.Exists(Path.GetDirectoryName(strPath)))
            {
                return true;
            }

            strPath = Application.ExecutablePath;
            if (Directory.Exists(Path.GetDirectoryName(strPath)))
            {
                return true;
            }

	     return false;
        }

        /// <summary>
        /// Builds the .loc path from the current _Lang, e.g. strLocFile Main with _Lang JPN gives
        /// &lt;exe folder&gt;\i18n\JPN\Main.loc.
        /// </summary>
        private bool SetLocFile(string strLocFile)
        {
            if ((strPath == "") && !GetLocFilePath())
            {
                return false;
            }

            //Local File Path
            StringBuilder sbPath = new StringBuilder(Path.GetDirectoryName(strPath));
            sbPath.Append("\\i18n\\");
            sbPath.Append(_Lang);
            sbPath.Append("\\");
            sbPath.Append(strLocFile);
            sbPath.Append(".loc");

            // True only when the file exists and SetData read every line.
            return (File.Exists(sbPath.ToString()) && SetData(sbPath.ToString()));
        }

        /// <summary>
        /// Scans every i18n subfolder holding LanguageProfile.xml, keeps one entry per ID, and
        /// sorts the result by SortOrder.
        /// </summary>
        private bool CreateLanguageXMLList()
        {
            if (languageXmlList != null)
            {
                return true;
            }
            languageXmlList = new List<LanguageXML>();
            //Check Path
            if ((strPath == string.Empty) && !GetLocFilePath())
            {
                return false;
            }
            
            string strCurrPath = Path.GetDirectoryName(strPath);
            strCurrPath += "\\i18n";
            // Directory.GetDirectories throws when the i18n folder does not exist.
            string[] dirs = Directory.GetDirectories(strCurrPath);
            LanguageXML xmlData = new LanguageXML();
            foreach (string str in dirs)
            {
                if (Directory.Exists(str) && File.Exists(str + "\\LanguageProfile.xml"))
                {
                    string xmlPath = str + "\\LanguageProfile.xml";
                    FileStream fs = new FileStream(xmlPath, FileMode.Open, FileAccess.Read);
                    System.Xml.XmlTextReader reder = new System.Xml.XmlTextReader(fs);
                    reder.XmlResolver = null;
                    // Later ID, Name or SortOrder elements overwrite earlier ones; SortOrder must
                    // parse as an integer or Int32.Parse throws.
                    while (reder.Read())
                    {
                        reder.MoveToContent();
                        if (reder.NodeType == System.Xml.XmlNodeType.Element)
                        {
                            if(reder.LocalName.Equals("ID"))
                            {
                                xmlData.ID = reder.ReadString();
                                continue;
                            }
                            if (reder.LocalName.Equals("Name"))
                            {
                                xmlData.Name = reder.ReadString();
                                continue;
                            }
                            if (reder.LocalName.Equals("SortOrder"))
                            {
                                xmlData.SortOrder = Int32.Parse(reder.ReadString());
                                continue;
                            }
                        }
                    }
                    reder.Close();
                    fs.Close();
                    if (CheckXmlData(xmlData, languageXmlList))
                    {
                        languageXmlList.Add(xmlData);
                    }
                }
                // A fresh object per folder keeps an accepted entry from being overwritten by the
                // next folder's values.
                xmlData = new LanguageXML();
            }

            /*ソート*/
            if (languageXmlList != null)
            {
                LanguageComparer comp = new LanguageComparer();      //大小比較をするクラス(IComparer)のインスタンス
                languageXmlList.Sort(comp);     //表示順で並べ替え
            }

            return true;
        }

        /// <summary>
        /// Before any successful create call this returns ENU.
        /// </summary>
        public string GetInitLanguage()
        {
            if (strSelectLang != "")
            {
                return strSelectLang;
            }

            return "ENU";
        }
    }

    /// <summary>
    /// Re-listing IGlossaryApi maps the interface's GetDataString to the method below; a call
    /// through a VelvodorDataKeep-typed reference still returns the raw text.
    /// </summary>
    public class VelvodorDataEscCodeCnv : VelvodorDataKeep, IGlossaryApi
    {
        public VelvodorDataEscCodeCnv()
        {
        }

        public string GetDataString(int nId)
        {
            string strval = this.GetData(nId);

            // Regex.Unescape turns escape sequences in the stored text into characters, e.g. a
            // backslash followed by n becomes a newline; it throws on an unrecognized escape.
            return System.Text.RegularExpressions.Regex.Unescape(strval);
        }
    }

    /// <summary>
    /// One language profile; ID and Name stay empty and SortOrder stays 0 for elements missing from
    /// the profile.
    /// </summary>
    public class LanguageXML
    {
        private string id;
        private string name;
        private int sortOrder;

        public LanguageXML()
        {
            this.id = string.Empty;
            this.name = string.Empty;
            this.sortOrder = 0;
        }

        public string ID
        {
            get { return this.id; }
            set { this.id = value; }
        }
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }
        public int SortOrder
        {
            get { return this.sortOrder; }
            set { this.sortOrder = value; }
        }
    }
}

/*
 * Gives string properties for the Dictation element under /RootFolder and for its group and fixed
 * attributes, over an XmlDocument. Each property reads through getValue and writes through
 * setValue of XmlData.
 */
using System.Xml;

namespace OptionManagement
{
    // 環境設定

    //'音声フォルダトップ
    public class CfgFdRootFolder : XmlData
    {
        const string strDictationXPath = "/RootFolder/Dictation";
        const string strDictationGroupXPath = "/RootFolder/Dictation/@group";
        const string strDictationUserXPath = "/RootFolder/Dictation/@fixed";

        public string strDictation { get { return getValue(strDictationXPath); } set { setValue(strDictationXPath, value.ToString()); } }
        public string strDictationGroup { get { return getValue(strDictationGroupXPath); } set { setValue(strDictationGroupXPath, value); } }
        public string strDictationUser { get { return getValue(strDictationUserXPath); } set { setValue(strDictationUserXPath, value); } }

        public CfgFdRootFolder(XmlDocument xmlDoc) : base(xmlDoc) { }
    }
}

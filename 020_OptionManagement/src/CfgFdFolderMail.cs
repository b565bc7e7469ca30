/*
 * Holds a folder's mail settings: enable flag, group and user names, default profile number,
 * To/Cc/Bcc strings, subject, body and a send-timing value. The To, Cc and Bcc strings are kept in
 * step with three ArrayLists. Assigning a list through arrToList, arrCcList or arrBccList stores
 * it and rebuilds the matching string with CombineMailAddress. uiEnable, strGroup and strUser are
 * marked XmlAttribute for XmlSerializer, while the other public read/write properties serialize as
 * elements.
 */
using System.Text;
using System.Collections;

namespace OptionManagement
{
    /// <summary>
    /// CfgFdFolderMail の概要の説明です
    /// </summary>
    /// <remarks>フォルダ設計：　メール情報定義を格納する処理</remarks>
    public class CfgFdFolderMail
    {
        /// <summary>
        /// 取得:Mail使用可能 or Mail使用不可能を取得
        /// 設定:Mail使用可能 or Mail使用不可能を設定
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public uint uiEnable
        {
            get { return _uiEnable; }
            set { _uiEnable = value; }
        }

        /// <summary>
        /// 取得:Mail使用グループ名を取得
        /// 設定:Mail使用グループ名を設定
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public string strGroup
        {
            get { return _strGroup; }
            set { _strGroup = value; }
        }

        /// <summary>
        /// 取得:Mail使用ユーザ名を取得
        /// 設定:Mail使用ユーザ名を設定
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public string strUser
        {
            get { return _strUser; }
            set { _strUser = value; }
        }


        /// <summary>
        /// 取得:デフォルトのMailProfile取得
        /// 設定:デフォルトのMailProfile設定
        /// </summary>
        public uint uiMailProfile
        {
            get { return _uiMailProfile; }
            set { _uiMailProfile = value; }
        }

        /// <summary>
        /// 取得:デフォルトのMailProfile取得
        /// 設定:デフォルトのMailProfile設定
        /// :Xmlでシリアライズする都合上、プロファイルリストを、Xmlシリアライズできるプロパティを用意する
        /// </summary>
        private string strMailProfile
        {
            get { return _strMailProfile; }
            set { _strMailProfile = value; }
        }

        /// <summary>
        /// 取得:To
        /// 設定:To
        /// </summary>
        public string strMailTo
        {
            // Written either directly by this setter or rebuilt by the arrToList setter; whichever
            // runs last wins, and the list is never updated from the string.
            get { return _strMailTo; }
            set { _strMailTo = value; }
        }

        /// <summary>
        /// 取得:Cc
        /// 設定:Cc
        /// </summary>
        public string strMailCc
        {
            get { return _strMailCc; }
            set { _strMailCc = value; }
        }

        /// <summary>
        /// 取得:Bcc
        /// 設定:Bcc
        /// </summary>
        public string strMailBcc
        {
            get { return _strMailBcc; }
            set { _strMailBcc = value; }
        }

        /// <summary>
        /// 取得:Subject
        /// 設定:Subject
        /// </summary>
        public string strMailSubject
        {
            get { return _strMailSubject; }
            set { _strMailSubject = value; }
        }

        /// <summary>
        /// 取得:Body
        /// 設定:Body
        /// </summary>
        public string strMailBody
        {
            get { return _strMailBody; }
            set { _strMailBody = value; }
        }

        /// <summary>
        /// 取得:メールを送信するタイミング
        /// 設定:メールを送信するタイミング
        /// </summary>
        public uint uiMailPrompt
        {
            get { return _uiMailPrompt; }
            set { _uiMailPrompt = value; }
        }

        /// <summary>
        /// 取得:To
        /// 設定:To
        /// </summary>
        public System.Collections.ArrayList arrToList
        {
            get { return _arrToList; }
            set
            {
                // Only assignment rebuilds strMailTo. Adding to or removing from the list obtained
                // through the getter leaves strMailTo unchanged until a list is assigned again. A
                // null list is stored as null and gives strMailTo an empty string.
                _arrToList = value;
                this.strMailTo = this.CombineMailAddress(_arrToList);
            }
        }

        /// <summary>
        /// 取得:Cc
        /// 設定:Cc
        /// </summary>
        public System.Collections.ArrayList arrCcList
        {
            get { return _arrCcList; }
            set
            {
                _arrCcList = value;
                // Same rule as arrToList: assigning rebuilds strMailCc, but changes made inside
                // the existing list do not.
                this.strMailCc = this.CombineMailAddress(_arrCcList);
            }
        }

        /// <summary>
        /// 取得:Bcc
        /// 設定:Bcc
        /// </summary>
        public System.Collections.ArrayList arrBccList
        {
            get { return _arrBccList; }
            set
            {
                _arrBccList = value;
                // Same rule for Bcc: the string follows the list only at assignment.
                this.strMailBcc = this.CombineMailAddress(_arrBccList);
            }
        }

        /// <summary>
        /// 受け取ったArrayList(CfgWfMailAddressInfo型を格納していると想定)をのデータをCombineする
        /// </summary>
        /// <param name="arrMailInfoList"></param>
        /// <returns></returns>
        internal string CombineMailAddress(System.Collections.ArrayList arrMailInfoList)
        {
            // Builds name(address) entries joined by semicolons, with none after the last. Two
            // entries give Name1(addr1);Name2(addr2), one entry gives Name1(addr1), and a null or
            // empty list gives an empty string.
            string strMailAdress = string.Empty;

            System.Text.StringBuilder strbldMailAdress = new StringBuilder();
            uint idx = 0;

            if (arrMailInfoList != null)
            {
                // The foreach variable is typed, so each element is cast to CfgWfMailAddressInfo
                // and an element of any other type throws InvalidCastException.
                foreach (CfgWfMailAddressInfo wfMailObj in arrMailInfoList)
                {
                    strbldMailAdress = strbldMailAdress.Append(wfMailObj.strName);
                    strbldMailAdress = strbldMailAdress.Append("(");
                    strbldMailAdress = strbldMailAdress.Append(wfMailObj.strEmailAddress);
                    strbldMailAdress = strbldMailAdress.Append(")");
                    // idx counts entries written so far, and the separator is skipped only when
                    // idx equals Count - 1, the last index. For a list of 3, separators follow idx
                    // 0 and 1 but not 2.
                    if (arrMailInfoList.Count - 1 != idx)
                    {
                        strbldMailAdress = strbldMailAdress.Append(";");
                    }
                    idx++;
                }
            }

            strMailAdress = strbldMailAdress.ToString();
            return strMailAdress;
        }

        private uint _uiEnable = 0;
        private string _strGroup;
        private string _strUser;
        private uint _uiMailProfile = 0;
        private string _strMailProfile;
        private string _strMailTo;
        private string _strMailCc;
        private string _strMailBcc;
        private string _strMailSubject;
        private string _strMailBody;
        private uint _uiMailPrompt = 0;

        /// <summary>
        /// These start as empty lists while the mail strings start as null; a string is only set
        /// from a list when one of the list setters runs.
        /// </summary>
        private ArrayList _arrToList = new ArrayList(); // Toリスト
        private ArrayList _arrCcList = new ArrayList(); // Ｃｃリスト
        private ArrayList _arrBccList = new ArrayList(); // Ｂｃｃリスト
    }
}

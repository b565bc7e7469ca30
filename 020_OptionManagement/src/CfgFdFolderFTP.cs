/*
 * Holds a folder's FTP settings as plain fields behind get/set properties, shaped for
 * XmlSerializer: uiEnable, strGroup and strUser carry XmlAttribute and so serialize as attributes.
 * The only logic is in the arrFTPProfileList setter, which derives the default profile number
 * uiFTPProfile from the first entry of the list it is given.
 */
using System.Collections;

namespace OptionManagement
{
    /// <summary>
    /// CfgFdFolderFtp の概要の説明です
    /// </summary>
    /// <remarks>フォルダ設計：　FTP情報定義を格納する処理</remarks>
    public class CfgFdFolderFtp
    {
        /// <summary>
        /// XmlAttribute makes XmlSerializer write uiEnable as an attribute of the enclosing element
        /// rather than as a child element.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        /// <summary>
        /// 取得:FTP使用可能 or FTP使用不可能を取得
        /// 設定:FTP使用可能 or FTP使用不可能を設定
        /// </summary>
        public uint uiEnable
        {
            get { return _uiEnable; }
            set { _uiEnable = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        /// <summary>
        /// 取得:FTP使用グループ名を取得
        /// 設定:FTP使用グループ名を設定
        /// </summary>
        public string strGroup
        {
            get { return _strGroup; }
            set { _strGroup = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        /// <summary>
        /// 取得:FTP使用ユーザ名を取得
        /// 設定:FTP使用ユーザ名を設定
        /// </summary>
        public string strUser
        {
            get { return _strUser; }
            set { _strUser = value; }
        }


        /// <summary>
        /// 取得:デフォルトのFTPProfile取得
        /// 設定:デフォルトのFTPProfile設定
        /// </summary>
        public uint uiFTPProfile
        {
            // Can be set on its own, and keeps whatever was last written until arrFTPProfileList
            // is assigned again, which overwrites it.
            get { return _uiFTPProfile; }
            set { _uiFTPProfile = value; }
        }

        /// <summary>
        /// 取得:デフォルトのFTPProfile取得
        /// 設定:デフォルトのFTPProfile設定
        /// :Xmlでシリアライズする都合上、プロファイルリストを、Xmlシリアライズできるプロパティを用意する
        /// </summary>
        private string strFTPProfile
        {
            get { return _strFTPProfile; }
            set { _strFTPProfile = value; }
        }

        /// <summary>
        /// 取得:FTP送信時にプロンプト表示するかどうか
        /// 設定:FTP送信時にプロンプト表示するかどうか
        /// </summary>
        public uint uiFTPPrompt
        {
            get { return _uiFTPPrompt; }
            set { _uiFTPPrompt = value; }
        }

        /// <summary>
        /// 取得:FTP用プロファイルリスト
        /// 設定:FTP用プロファイルリスト
        /// </summary>
        public System.Collections.ArrayList arrFTPProfileList
        {
            set
            {
                // The list is stored first and uiFTPProfile is then recomputed. It takes the
                // uiProfile of element 0 when that element is a CfgWfFTPInfo. It becomes 0 for a
                // null list, an empty list, a null first element, or a first element of another
                // type. Example: a first item that is a CfgWfFTPInfo with uiProfile 3 sets
                // uiFTPProfile to 3, and later items are never looked at.
                _arrFTPProfileList = value;
                if (_arrFTPProfileList != null)
                {
                    if (_arrFTPProfileList.Count > 0)
                    {
                        if (_arrFTPProfileList[0] != null)
                        {
                            CfgWfFTPInfo cfgFtpInfo = _arrFTPProfileList[0] as CfgWfFTPInfo;
                            if (cfgFtpInfo != null)
                            {
                                this._uiFTPProfile = cfgFtpInfo.uiProfile;
                            }
                            else
                            {
                                this._uiFTPProfile = 0;
                            }
                        }
                        else
                        {
                            this._uiFTPProfile = 0;
                        }
                    }
                    else
                    {
                        this._uiFTPProfile = 0;
                    }
                }
                else
                {
                    this._uiFTPProfile = 0;
                }
            }
            get { return _arrFTPProfileList; }
        }

        private uint _uiEnable = 0;
        private string _strGroup;
        private string _strUser;
        private uint _uiFTPProfile = 0;
        private string _strFTPProfile;
        private uint _uiFTPPrompt = 0;

        /// <summary>
        /// Initialised here rather than through the setter, so a new instance starts with an empty
        /// list and uiFTPProfile 0 without the recompute running.
        /// </summary>
        private ArrayList _arrFTPProfileList = new ArrayList(); // FTPプロファイルリスト
    }
}

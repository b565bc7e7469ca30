/*
 * Decides whether a shared custom configuration file should replace the local one. It copies the
 * file only when its last-write time is newer, to the second, than the apply date kept in the
 * registry, and stores that write time as the new apply date after the copy. Separately, profile,
 * preference and related data files are moved from the local application-data folder into a
 * roaming folder, and leftovers in the old folder are removed once the roaming copy exists. Login
 * IDs are kept in step between the author and transcriptionist identifiers of the cache manager.
 * Profiles whose file name equals their own enabled login ID are protected from deletion.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Xml;
using Microsoft.Win32;
using OptionXML;
using DSS.DSSLogger;
using System.Security.Principal;


namespace OptionManagement
{
    /// <summary>
    /// プロファイル管理基底クラス
    /// </summary>
    public partial class OptionManager : IOptionManager
    {
        #region パブリック以外メソッド

        /// <summary>
        /// 共通設定_カスタム共有設計の反映
        /// </summary>
        /// <param name="strConfigFilePath">使用するカスタム設定ファイルのパス</param>
        /// <returns>true：適用した、false：適用なし</returns>
        private bool SelectCustomConfigFile(string strConfigFilePath)
        {
            // ロギング	LM_TRACE＿開始
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSelectCustomConfigFile, cstrInfoMethodStart);

            // The outer try turns any exception from the registry calls into a false result with a
            // fatal log, so the caller only ever sees applied or not applied.
            try
            {
                // ファイルの存在を確認する※存在しなければ適用なしと判断できるため
                if (!System.IO.File.Exists(GetCustomConfigFilePath()))
                {
                    // ロギング	LM_INFO								// ファイルが存在しない
                    iDssLog_.Info(cstrClassNameOptionManager, cstrMethodNameSelectCustomConfigFile, cstrErrorFileNotExists);
                    // A missing custom file is the normal nothing-to-apply case, so it is logged
                    // at info level rather than as an error.
                    return false;
                }

                // システムを呼出して、ファイルの最終更新日時を取得する
                DateTime dtmLastWriteTime = System.IO.File.GetLastWriteTime(GetCustomConfigFilePath());

                // レジストリキーをオープンする
                RegistryKey objRegCong;
                // Only the two standalone management types have a place for the apply date: the
                // individual type uses HKEY_CURRENT_USER and the all-user type uses
                // HKEY_LOCAL_MACHINE. Every other type is treated as not applicable and returns
                // false.
                if (this._emSystemManagementType == SystemManagementType.StandaloneSystemIndividual)
                {
                    // CreateSubKey opens the key if it exists or creates it, so the first run for
                    // a user still gets a writable key.
                    objRegCong = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(cstrRegKeyDSSPlayerCustomConfig);
                }
                else if (_emSystemManagementType == SystemManagementType.StandaloneSystemAllUser)
                {
                    // Creating or writing a key under HKEY_LOCAL_MACHINE generally needs elevated
                    // rights; when it is refused, the exception lands in the outer catch and the
                    // method returns false.
                    objRegCong = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(cstrRegKeyDSSPlayerCustomConfig);
                }
                else
                {
                    // ロギング	LM_ERROR 								// レジストリが見つからない
                    iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSelectCustomConfigFile, cstrErrorNotFoundRegistry);
                    return false;
                }
                // Without a key there is nowhere to record the apply date, so the file is not
                // applied.
                if (objRegCong == null)
                {
                    return false;
                }

                // 適用日時を取得する
                object regdata = objRegCong.GetValue(cstrRegValApplyDate);
                // With no stored apply date the file has never been applied, so the date
                // comparison is skipped and the copy goes ahead.
                if (regdata != null)
                {
                    // A stored value that cannot be parsed becomes tick 0 (year 1), which is
                    // earlier than any real file time, so the file is applied again.
                    DateTime dtmCustomConfigApplyDate = CnvStrToDtByCustomConfigApplyDate(regdata.ToString());
                    // 2日時を比較する　※適用日が更地側の場合は、適用なしとなる
                    if (!CompareCustomConfigApplyDate(dtmCustomConfigApplyDate, dtmLastWriteTime))
                    {
                        // Example: a stored apply date of 10:00:05 and a file written at
                        // 10:00:05.700 compare equal at second precision, so nothing is copied. A
                        // file written at 10:00:06 is copied.
                        return false;
                    }
                }

                // 2.2 スタンドアロン(システム全体使用)の場合チェックする
                if (_emSystemManagementType == SystemManagementType.StandaloneSystemAllUser)
                {
                    // The administrator check is made only for the all-user type and only after
                    // the date test, so an already-applied file returns false without any rights
                    // check.
                    if (!CheckAuthority())
                    {
                        // ロギング	LM_ERROR 　								// システムチェック関数失敗
                        iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSelectCustomConfigFile, cstrErrorFailedCheckAuthority);
                        return false;
                    }
                }

                // ファイルをコピーする
                try
                {
                    // The copy overwrites whatever is at strConfigFilePath. The registry date is
                    // written only after the copy succeeds, so a failed copy leaves the old date
                    // and the file still counts as new on the next call.
                    System.IO.File.Copy(GetCustomConfigFilePath(), strConfigFilePath, true);
                }
                catch (Exception)
                {
                    // ロギング	LM_FATAL  FILE I/O エラー								// カスタム設定をコピーできなかった
                    iDssLog_.Fatal(cstrClassNameOptionManager, cstrMethodNameSelectCustomConfigFile, cstrFatalFileCopy);
                    return false;
                }

                // 適用日を更新する
                String strConfigApplyDate = CnvDtToStrByCustomConfigApplyDate(dtmLastWriteTime);

                // レジストリキーに記して更新する
                objRegCong.SetValue(cstrRegValApplyDate, strConfigApplyDate, RegistryValueKind.String);


                // Once the date is stored the key is closed, and this manager switches to the
                // copied file: _emUseConfigFile marks the custom source and strProfileName_ points
                // at strConfigFilePath.
                objRegCong.Close();
                _emUseConfigFile = UseConfigFile.Custom;		// 利用するプロファイル＝共通設定内サーバー設定
                strProfileName_ = strConfigFilePath;
                // ロギング	LM_TRACE＿終了
                iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSelectCustomConfigFile, cstrInfoMethodEnd);
                return true;
            }
            catch (Exception)
            {
                // ロギング	LM_FATAL ＿REGISTRY_ACCESS							// レジストリアクセスエラー	
                iDssLog_.Fatal(cstrClassNameOptionManager, cstrMethodNameSelectCustomConfigFile, cstrFatalRegistry);
                return false;
            }
        }

        /// <summary>
        /// システムチェック関数
        /// </summary>
        /// <returns>Administratorsグループに所属していればtrueを返す</returns>
        private bool CheckAuthority()
        {
            // Any failure while reading the current Windows identity counts as not being an
            // administrator.
            try
            {
                WindowsIdentity objCurrentUser = WindowsIdentity.GetCurrent();					// 現在のユーザ情報を取得する。
                WindowsPrincipal objCurrentPrincipal = new WindowsPrincipal(objCurrentUser);	// 現在のユーザを取得する。
                // IsInRole tests the current process token against the built-in Administrators
                // group.
                return objCurrentPrincipal.IsInRole(WindowsBuiltInRole.Administrator);			// ユーザがAdmnistratorsに属しているか判定する。
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 文字列から日時型へ変換
        /// </summary>
        /// <param name="strSrc">適用日時文字列</param>
        /// <returns>日時型</returns>
        private DateTime CnvStrToDtByCustomConfigApplyDate(string strSrc)
        {
            try
            {
                // ParseExact with a null provider uses the current culture, so the stored string
                // must follow the same cstrCnvFormat pattern that
                // CnvDtToStrByCustomConfigApplyDate writes.
                return DateTime.ParseExact(strSrc, cstrCnvFormat, null);
            }
            catch (Exception)
            {
                // The fallback of tick 0, the first day of year 1, makes any parse failure look
                // like a very old apply date.
                return DateTime.FromBinary(0);
            }
        }

        /// <summary>
        /// 日時型から文字型に変換
        /// </summary>
        /// <param name="dtSrc">変換する日時</param>
        /// <returns>適用日時文字列</returns>
        private String CnvDtToStrByCustomConfigApplyDate(DateTime dtSrc)
        {
            try
            {
                // The apply date is written in cstrCnvFormat, the pattern the parser expects, so a
                // stored value round-trips through CnvStrToDtByCustomConfigApplyDate.
                return dtSrc.ToString(cstrCnvFormat);
            }
            catch (Exception)
            {
                // An empty string stored in the registry later fails to parse and falls back to
                // tick 0, which causes the file to be applied again.
                return string.Empty;
            }
        }

        /// <summary>
        /// 日時を秒単位で比較する
        /// </summary>
        /// <param name="dtSrc">比較元</param>
        /// <param name="dtDst">比較先</param>
        /// <returns>1：比較元が後、-1：比較元が前、0：同じ</returns>
        private int CompareDateTime(DateTime dtSrc, DateTime dtDst)
        {
            // Fields are compared from year down to second, so milliseconds and sub-second ticks
            // are ignored and DateTimeKind is not considered. For example, 10:00:05.900 against
            // 10:00:05.100 on the same day returns 0.
            if (dtSrc.Year > dtDst.Year)
            {
                return 1;
            }
            else if (dtSrc.Year < dtDst.Year)
            {
                return -1;
            }
            if (dtSrc.Month > dtDst.Month)
            {
                return 1;
            }
            else if (dtSrc.Month < dtDst.Month)
            {
                return -1;
            }
            if (dtSrc.Day > dtDst.Day)
            {
                return 1;
            }
            else if (dtSrc.Day < dtDst.Day)
            {
                return -1;
            }
            if (dtSrc.Hour > dtDst.Hour)
            {
                return 1;
            }
            else if (dtSrc.Hour < dtDst.Hour)
            {
                return -1;
            }
            if (dtSrc.Minute > dtDst.Minute)
            {
                return 1;
            }
            else if (dtSrc.Minute < dtDst.Minute)
            {
                return -1;
            }
            if (dtSrc.Second > dtDst.Second)
            {
                return 1;
            }
            else if (dtSrc.Second < dtDst.Second)
            {
                return -1;
            }
            // All six fields are equal, so the two values fall in the same second.
            return 0;
        }

        /// <summary>
        /// 日時を比較する
        /// </summary>
        /// <param name="dtSrc">適用日時</param>
        /// <param name="dtDst">ファイルの最終更新日時</param>
        /// <returns>trueは、適用する対象である、falseは適用しないである</returns>
        private bool CompareCustomConfigApplyDate(DateTime dtSrc,DateTime dtDst)
        {
            try
            {
                // A result of 0 or 1 means the stored apply date is at or after the file's write
                // time, so the file counts as already applied. Only a strictly earlier apply date
                // returns true.
                if (CompareDateTime(dtSrc,dtDst) >= 0)
                {
                    return false;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// フォルダ属性フィアル作成
        /// </summary>
        /// <param name="clsFolder"> CfgFdFolder </param>
        /// <returns>true：成功、false：失敗</returns>
        private bool SetFolderAttribute(CfgFdFolder clsFolder)
        {
            // パス未設定の場合はすぐ終了する
            if (string.IsNullOrEmpty(clsFolder.strPath))
            {
                // A folder with no path is treated as success, and no file is written.
                return true;
            }


            // TM and notification modules skip the attribute file entirely and still return true.
            if (this.emSysMode_ != ModuleType.typeTM && emSysMode_ != ModuleType.typeNotification)
            {   // TM,通知サーバ以外のモジュールの場合はフォルダ属性ファイル生成処理を行う
                // タグリーダーの作成
                StringBuilder objFileTemplate = new StringBuilder(cstrFolderAttribureTop);
                // 情報を入れる
                if (clsFolder.uiEncryption == 1)
                {
                    // Only a value of exactly 1 adds a tag; any other value leaves that tag out.
                    objFileTemplate.Append(cstrTagEncryption);
                }
                
                if (clsFolder.uiOwnership == 1)
                {
                    objFileTemplate.Append(cstrTagOwnership);
                }
                // The text is the top constant, then the optional encryption and ownership tags in
                // that order, then the bottom constant. Together these must form well-formed XML
                // for LoadXml.
                objFileTemplate.Append(cstrFolderAttribureBottom);

                // フォルダ属性ファイル名
                string strFolderAttriPath;

                // Path情報
                if (!this.Alias2Dir(clsFolder.strPath, out strFolderAttriPath))
                {
                    // When Alias2Dir cannot resolve the path, it is used as given, so a plain
                    // directory path passes through unchanged.
                    strFolderAttriPath = clsFolder.strPath;
                }
                
                string strFullPath = Path.Combine(strFolderAttriPath, cstrFolderAttriFile);

                // XmlDocument に読みなおす
                XmlDocument xmlFolderet = new XmlDocument();
                // LoadXml throws on malformed text, and this method does not catch it, so the
                // exception reaches the caller.
                xmlFolderet.LoadXml(objFileTemplate.ToString());

                // フォルダ属性をセーブする
                OptionXml objUserProfile = new OptionXml(strFullPath);
                // The document is saved as cstrFolderAttriFile inside the resolved folder. A false
                // from FileSave is the only failure this method reports.
                if (!objUserProfile.FileSave(xmlFolderet))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// オーソリ情報を初期化する
        /// </summary>
        /// <remarks>Init():Get():プロファイル生成;Set():プロファイルD書き込み</remarks>
        /// <returns>true：成功、false：失敗</returns>
        private bool InitIdentifierData()
        {
            // ロギング	LM_INFO									// 処理開始	
            iDssLog_.Info(cstrClassNameOptionManager, cstrMethodNameInitIdentifierData, cstrInfoMethodStart);

            // DM/TMで有効なオーソリ識別情報を取得/設定して、以下の属性にデフォルト値を設定するする。
            if (this.emSysMode_ == ModuleType.typeDM)
            {
                CfgIdAuthorIdentifier cfgIdAuthorIdentifier;
                // The author identifier is read, three fields are changed and it is written back,
                // so its other stored fields keep their values.
                if (GetCfgIdAuthorIdentifier(out cfgIdAuthorIdentifier) != Return.retSuccess)
                {
                    // ロギング	LM_ERROR								// 失敗
                    iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameInitIdentifierData, cstrErrorFailedGetCfgIdAuthorIdentifier);
                    return false;
                }
                cfgIdAuthorIdentifier.uiType = 1;	// LoginID

                // Win ログイン中のユーザを設定する
                cfgIdAuthorIdentifier.strLoginID = System.Environment.UserName;

                // DMプロセス起動は、ユーザーログインと連動されているため、プロセス起動されたのと同時に、LoginIDはセットする
                cfgIdAuthorIdentifier.uiEnable = 1;

                if (SetCfgIdAuthorIdentifier(cfgIdAuthorIdentifier) != Return.retSuccess)
                {
                    // ロギング	LM_ERROR								// 失敗
                    iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameInitIdentifierData, cstrErrorFailedSetCfgIdAuthorIdentifier);
                    return false;
                }
            }
            else if (this.emSysMode_ == ModuleType.typeTM)
            {
                CfgIdTranscriptionistIdentifier cfgIdTranscriptionistIdentifier;
                // For the TM module the transcriptionist identifier goes through the same read,
                // modify and write sequence.
                if (GetCfgIdTranscriptionistIdentifier(out cfgIdTranscriptionistIdentifier) != Return.retSuccess)
                {
                    // ロギング	LM_ERROR								// 失敗
                    iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameInitIdentifierData, cstrErrorFailedGetCfgIdTranscriptionistIdentifier);
                    return false;
                }
                cfgIdTranscriptionistIdentifier.uiType = 1;	// LoginID

                // Win ログイン中のユーザを設定する
                cfgIdTranscriptionistIdentifier.strLoginID = System.Environment.UserName;

                // DM同様、Winユーザーログインで起動されるので、起動時に優先する
                cfgIdTranscriptionistIdentifier.uiEnable = 1;

                if (SetCfgIdTranscriptionistIdentifier(cfgIdTranscriptionistIdentifier) != Return.retSuccess)
                {
                    // ロギング	LM_ERROR								// 失敗
                    iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameInitIdentifierData, cstrErrorFailedSetCfgIdTranscriptionistIdentifier);
                    return false;
                }
            }
            // ロギング	LM_INFO									// 処理終了
            iDssLog_.Info(cstrClassNameOptionManager, cstrMethodNameInitIdentifierData, cstrInfoMethodEnd);
            // Modules other than DM and TM change nothing and still return true.
            return true;
        }

        /// <summary>
        /// 指定ノードの内容と属性値をコピー元からコピー先へ写す
        /// </summary>
        /// <param name="strTarget">対象ノードのXPath</param>
        /// <param name="xdDst">コピー先</param>
        /// <param name="xdSrc">コピー元</param>
        /// <returns>true：成功、false：対象ノードなし</returns>
        private bool CopyConfigData(string strTarget, ref XmlDocument xdDst, ref XmlDocument xdSrc)
        {
            // strTarget is an XPath evaluated against each document, and the first match in each
            // is used. If either document lacks the node, false is returned and xdDst is left
            // untouched.
            XmlNode nodeDst = xdDst.SelectSingleNode(strTarget);
            XmlNode nodeSrc = xdSrc.SelectSingleNode(strTarget);
            // When both nodes exist, the destination's children are replaced wholesale by the
            // source's inner XML before the attributes are handled.
            if (nodeDst == null || nodeSrc == null)
            {
                return false;
            }

            // 子要素を置き換える
            nodeDst.InnerXml = nodeSrc.InnerXml;

            // コピー先に存在する属性のみ値を置き換える
            foreach (XmlAttribute attrSrc in nodeSrc.Attributes)
            {
                // Attributes are matched by qualified name. A source attribute with no counterpart
                // on the destination is not added, and destination-only attributes keep their
                // values. For example, source a="1" b="2" copied onto destination a="0" c="9"
                // gives a="1" c="9".
                XmlAttribute attrDst = nodeDst.Attributes[attrSrc.Name];
                if (attrDst != null)
                {
                    attrDst.Value = attrSrc.Value;
                }
            }
            // Neither ref parameter is reassigned; only the content of xdDst changes.
            return true;
        }

        /// <summary>
        /// インストール時に指定されるプロファイル格納パスを取得
        /// </summary>
        /// <param name="subFolderName">プロファイル以下サブフォルダ名</param>
        /// <returns>「\\」で終わるプロファイル格納パス</returns>
        public static string GetMinozaProfileBasePath(string subFolderName)
        {
            // The Roaming AppData folder is used, so the profile follows a roaming user. Example:
            // "Sub" gives "<Roaming>\Minoza\Sub\".
            string SpecialFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string basePath = Path.Combine(SpecialFolderPath, "Minoza");
            // A null or empty subFolderName yields the base folder itself, for example
            // "<Roaming>\Minoza\".
            if (!String.IsNullOrEmpty(subFolderName))
            {
                basePath = Path.Combine(basePath, subFolderName);
            }
            // フォルダパス設定は、「\\」の終端が基本
            if (!basePath.EndsWith("\\"))
            {
                // Path.Combine does not add a trailing separator, so one is appended here to keep
                // the documented promise that the result ends with a backslash.
                basePath += "\\"; 
            }

            return basePath;
        }
        
        /// <summary>
        /// プロファイル格納場所を変更（Roaming化）
        /// Vistaに対応して、Profileファイルの格納場所をRoamingフォルダに移動する。
        /// Roamingルール：HKCU\Software以下のレジストリ情報と、LocalApplicationData以下のファイル群を
        /// ApplicationData以下に移動する。
        /// 対象となるのは、EoData、Profile、カスタム共有設定を格納しているフォルダならびにレジストリ情報となる
        /// Profileの格納場所は、移動し、もとのプロファイル格納場所はパスのみ残している状況である
        /// </summary>
        /// <returns>true：成功、false：失敗</returns>
        /// <remarks>ロードプロファイル時(Open)に参照して移動処理を行う</remarks>
        private bool MoveProfileForRoaming()
        {
            // システム区分を取得
            SystemManagementType sysType = SystemManagementType.None;
            // If the system type cannot be read, nothing is moved and false is returned.
            if (!this.GetSystemManagementType(out sysType))
            {
                return false;
            }

            // 移動するのは単独環境（全ユーザ以外）、WG環境のみとする
            if (sysType == SystemManagementType.StandaloneSystemIndividual || sysType == SystemManagementType.WorkgroupSystem)
            {
                // Roaming後のフォルダ
                string strDstPath = GetMinozaProfileBasePath(cstrProfileLocationFolderName);

                // 旧の指定フォルダ
                string strOldLocation = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + cstrApplicationPath;
                // The login file name is the Windows user name plus cstrExtension, so each user on
                // the machine has a separate profile file.
                string strLogin = Environment.UserName + cstrExtension;

                // This OptionXml is built with an empty path only to read its backup and error
                // extension names.
                OptionXml xml = new OptionXml("");

                try 
                {
                    // 移動先フォルダを確実に作成しておく
                    if (!Directory.Exists(strDstPath))
                    {
                        // The roaming folder is created first so that the marker check below and
                        // every move have a target directory.
                        Directory.CreateDirectory(strDstPath);
                    }

                    // Roaming配下にProfileフォルダが存在しなければ、初めての処理として扱う
                    string strCheckMoveFile = Path.Combine(strDstPath, strLogin);
                    // The user's profile file in the roaming folder marks the migration as done.
                    // Without it, each listed file is moved; with it, any copies still in the old
                    // folder are deleted.
                    if (!File.Exists(strCheckMoveFile))
                    {   // 場所移動可能なファイルのみ対象となる

                        // Profileファイルをコピー（一連の)
                        this.MoveFileForRoaming(strOldLocation, strDstPath, strLogin);
                        // The per-file results are ignored. Each helper logs its own failure, and
                        // the remaining calls still run.
                        this.MoveFileForRoaming(strOldLocation, strDstPath, strLogin + cstrExtRepo);
                        this.MoveFileForRoaming(strOldLocation, strDstPath, strLogin + xml.strBackupExtension);
                        this.MoveFileForRoaming(strOldLocation, strDstPath, strLogin + xml.strErrorExtension);
                        this.MoveFileForRoaming(strOldLocation, strDstPath, strLogin + xml.strErrorExtension2);

                        // Prefernceファイルをコピー（一連の)
                        this.MoveFileForRoaming(strOldLocation, strDstPath, cstrPreferenceFile);
                        this.MoveFileForRoaming(strOldLocation, strDstPath, cstrPreferenceFile + xml.strBackupExtension);
                        this.MoveFileForRoaming(strOldLocation, strDstPath, cstrPreferenceFile + xml.strErrorExtension);
                        this.MoveFileForRoaming(strOldLocation, strDstPath, cstrPreferenceFile + xml.strErrorExtension2);

                        // Notificationファイル
                        this.MoveFileForRoaming(strOldLocation, strDstPath, "Notification.dat");

                        // mailrecv.xml
                        this.MoveFileForRoaming(strOldLocation, strDstPath, "mailrecv.xml");

                        // ftpidx.xml
                        this.MoveFileForRoaming(strOldLocation, strDstPath, "ftpidx.xml");
                    }
                    else
                    {   // Roaming化対応後のファイルが存在する場合
                        // ファイルを削除する
                        // Profileファイルの削除
                        this.DeleteFileForRoaming(strOldLocation, strLogin);
                        
                        // 録音履歴ファイル
                        this.DeleteFileForRoaming(strOldLocation, strLogin + cstrExtRepo);

                        // バックアップファイルやエラーファイル 削除
                        this.DeleteFileForRoaming(strOldLocation, strLogin + xml.strBackupExtension);
                        this.DeleteFileForRoaming(strOldLocation, strLogin + xml.strErrorExtension);
                        this.DeleteFileForRoaming(strOldLocation, strLogin + xml.strErrorExtension2);

                        // Preferenceファイルの削除
                        this.DeleteFileForRoaming(strOldLocation, cstrPreferenceFile);
                        
                        // バックアップファイルやエラーファイル 削除
                        this.DeleteFileForRoaming(strOldLocation, cstrPreferenceFile + xml.strBackupExtension);
                        this.DeleteFileForRoaming(strOldLocation, cstrPreferenceFile + xml.strErrorExtension);
                        this.DeleteFileForRoaming(strOldLocation, cstrPreferenceFile + xml.strErrorExtension2);

                        // Notificationファイルの削除
                        this.DeleteFileForRoaming(strOldLocation, "Notification.dat");

                        // mailrecv.xml(ユーザ専用アーカイブ)
                        this.DeleteFileForRoaming(strOldLocation, "mailrecv.xml");

                        // ftpidx.xml(ユーザ専用アーカイブ)
                        this.DeleteFileForRoaming(strOldLocation, "ftpidx.xml");
                    }
                }
                catch (Exception e)
                {
                    // Exceptions thrown outside the helpers, such as from directory creation, are
                    // logged here and make the method return false.
                    iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameMoveProfileForRoaming, string.Empty, e);
                    return false;
                }
            }

            // System types other than individual standalone and workgroup reach this point
            // untouched and report success.
            return true;
        }

        /// <summary>
        /// 該当するファイルを移動する
        /// </summary>
        /// <param name="srcPath">移動元(StringとSpecialFolderのフォームを加味する)</param>
        /// <param name="dstPath">移動先</param>
        /// <param name="targetFile">移動対象となるファイル名(拡張子含む)</param>
        /// <returns>true：成功、false：失敗</returns>
        private bool MoveFileForRoaming(string srcPath, string dstPath, string targetFile)
        {
            // A null or empty argument returns false without touching the disk.
            if (string.IsNullOrEmpty(srcPath) || string.IsNullOrEmpty(dstPath) || string.IsNullOrEmpty(targetFile))
            {
                return false;
            }
            string srcFilePath = System.IO.Path.Combine(srcPath, targetFile);
            string dstFilePath = System.IO.Path.Combine(dstPath, targetFile);

            // There are three cases. If the destination is missing and the source exists, the file
            // is moved. If both exist, the source is deleted and the roaming copy is kept. If the
            // source is missing, nothing happens and true is returned.
            if (!System.IO.File.Exists(dstFilePath) && System.IO.File.Exists(srcFilePath))
            {
                try
                {
                    // File.Move throws when the destination already exists, so a file created
                    // between the check and the move is caught, logged and returns false.
                    System.IO.File.Move(srcFilePath, dstFilePath);
                    iDssLog_.Info(cstrClassNameOptionManager, cstrMethodNameMoveFileForRoaming,
                        "Roaming用に移動:{0}", dstFilePath);
                }
                catch (Exception e)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat("ProfileのRoaming用移動に失敗 Src:{0} Dst:{1}", srcPath, dstPath);
                    iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameMoveFileForRoaming, sb.ToString(), e);
                    return false;
                }
            }
            else if (System.IO.File.Exists(srcFilePath)) 
            {   // Roaming用の移動先が存在し、移動元が存在する場合は、削除する
                try
                {
                    // The roaming copy wins, and the old file is removed without its contents
                    // being compared.
                    System.IO.File.Delete(srcFilePath);
                }
                catch (Exception e)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat("旧設定ファイルの削除(移動なし)に失敗:{0}", srcFilePath);
                    iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameMoveFileForRoaming, sb.ToString(), e);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Roaming用の移動対象が存在する場合は、旧設定ファイルを削除する
        /// </summary>
        /// <param name="targetPath">移動元(StringとSpecialFolderのフォームを加味する)</param>
        /// <param name="targetFile">移動対象となるファイル名(拡張子含む)</param>
        /// <returns>true：削除した、false：ファイルなしまたは失敗</returns>
        private bool DeleteFileForRoaming(string targetPath, string targetFile)
        {
            // Empty arguments return false, the same result as a missing file, so the return value
            // does not tell these cases apart.
            if (string.IsNullOrEmpty(targetPath) || string.IsNullOrEmpty(targetFile))
            {
                return false;
            }
            string targetFilePath = System.IO.Path.Combine(targetPath, targetFile);

            if (System.IO.File.Exists(targetFilePath))
            {   // ファイルが存在する場合は削除
                try
                {
                    System.IO.File.Delete(targetFilePath);
                    iDssLog_.Info(cstrClassNameOptionManager, cstrMethodNameDeleteFileForRoaming,
                                        "旧設定ファイルを削除:{0}", targetFilePath);
                }
                catch (Exception e)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat("旧設定ファイルの削除に失敗:{0}", targetFilePath);
                    iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameDeleteFileForRoaming, sb.ToString(), e);
                    return false;
                }
                return true;
            }
            // A missing file returns false without any log entry.
            return false;
        }

        #endregion

        #region パブリックメソッド

        /// <summary>
        /// キャッシュ側のLoginIDを、もう一方のオーソリ識別情報にも反映する
        /// </summary>
        /// <param name="BaseProfile">基準となるプロファイル種別</param>
        /// <param name="cacheCfgIdIdentifier">キャッシュ側の基準オーソリ識別情報</param>
        public void MergeLoginID(ProfileType BaseProfile, out CfgIdIdentifier cacheCfgIdIdentifier)
        {
            // The out value starts as null and stays null for ProfileType values other than Author
            // and Transcriptionist.
            cacheCfgIdIdentifier = null;
            if (BaseProfile == ProfileType.Author)
            {
                CfgIdAuthorIdentifier cacheAuthor = null;
                // The base identifier is read from cacheOptionManager_ and compared with this
                // manager's own identifier of the same kind.
                cacheOptionManager_.GetCfgIdAuthorIdentifier(out cacheAuthor);
                if (cacheAuthor.uiEnable == (uint)Enable.UiOn)
                {
                    CfgIdAuthorIdentifier currentAuthor = null;
                    GetCfgIdAuthorIdentifier(out currentAuthor);
                    // The comparison is ordinal and case-sensitive, so a change in letter case
                    // alone counts as a new login ID.
                    if (currentAuthor.strLoginID != cacheAuthor.strLoginID)
                    {
                        // LoginIDが変更されたので、Transcriptionist側にも反映する
                        CfgIdTranscriptionistIdentifier cacheTranscriptionist = null;
                        cacheOptionManager_.GetCfgIdTranscriptionistIdentifier(out cacheTranscriptionist);
                        // The other identifier is updated only when it is enabled as well; a
                        // disabled one keeps its own login ID.
                        if (cacheTranscriptionist.uiEnable == (uint)Enable.UiOn)
                        {
                            cacheTranscriptionist.strLoginID = cacheAuthor.strLoginID;
                            cacheOptionManager_.SetCfgIdTranscriptionistIdentifier(cacheTranscriptionist);
                        }
                    }
                }
                // The cache author identifier is handed back whether or not anything was
                // propagated.
                cacheCfgIdIdentifier = cacheAuthor;
                return;
            }

            if (BaseProfile == ProfileType.Transcriptionist)
            {
                CfgIdTranscriptionistIdentifier cacheTranscriptionist = null;
                cacheOptionManager_.GetCfgIdTranscriptionistIdentifier(out cacheTranscriptionist);
                if (cacheTranscriptionist.uiEnable == (uint)Enable.UiOn)
                {
                    CfgIdTranscriptionistIdentifier currentTranscriptionist = null;
                    GetCfgIdTranscriptionistIdentifier(out currentTranscriptionist);
                    // This mirrors the Author branch with the roles swapped: a changed
                    // transcriptionist login ID is copied into an enabled cache author identifier.
                    if (currentTranscriptionist.strLoginID != cacheTranscriptionist.strLoginID)
                    {
                        // LoginIDが変更されたので、Author側にも反映する
                        CfgIdAuthorIdentifier cacheAuthor = null;
                        cacheOptionManager_.GetCfgIdAuthorIdentifier(out cacheAuthor);
                        if (cacheAuthor.uiEnable == (uint)Enable.UiOn)
                        {
                            cacheAuthor.strLoginID = cacheTranscriptionist.strLoginID;
                            cacheOptionManager_.SetCfgIdAuthorIdentifier(cacheAuthor);
                        }
                    }
                }
                cacheCfgIdIdentifier = cacheTranscriptionist;
            }
        }

        /// <summary>
        /// プロファイル名が変更されていれば、変更前のプロファイルを削除する
        /// </summary>
        public void OldApply()
        {
            // The comparison ignores case, so a rename that differs only in letter case does not
            // delete the old file.
            if (!string.IsNullOrEmpty(strOldProfileName) && string.Compare(strProfileName, strOldProfileName, true) != 0)
            {
                try
                {
                    // strOldProfileName_ is cleared only when Delete returns without throwing, so
                    // after an exception the old name is still held and the next call tries again.
                    FileUtilities.Delete(strOldProfileName);
                    strOldProfileName_ = string.Empty;
                }
                catch (Exception e)
                {
                    iDssLog_.Error(cstrClassNameOptionManager, "OldApply", "Exception", e);
                    // The exception is logged and rethrown unchanged, so the caller sees the
                    // original error.
                    throw;
                }
            }
        }

        #endregion

        #region プロファイル共通関数

        /// <summary>
        /// プロファイルを削除する
        /// 通常プロファイルの場合は、自プロファイルも削除不可とする
        /// </summary>
        /// <param name="strPath">プロファイルパス</param>
        /// <returns>true：削除した、false：削除しなかった</returns>
        public static bool DeleteFile(string strPath)
        {
            // The check opens the profile in up to two temporary OptionManager instances, so it
            // has to be done before the file is removed.
            if (IsNormalUserProfile(strPath))
            {
                // 通常プロファイルであるので、プロファイル削除を不可とする
                return false;
            }

            // The result comes straight from FileUtilities.Delete.
            return FileUtilities.Delete(strPath);
        }

        /// <summary>
        /// 通常プロファイルかのチェック
        /// </summary>
        /// <param name="strPath">プロファイルパス</param>
        /// <returns>true：通常プロファイル</returns>
        private static bool IsNormalUserProfile(string strPath)
        {
            // プロファイルパスなので、ファイル名のみを取得する
            string profilename = Path.GetFileNameWithoutExtension(strPath);

            if (IsNormalUserProfileAuthor(profilename))
            {
                return true;
            }
            
            // The transcriptionist test runs only when the author test was false.
            if (IsNormalUserProfileTranscriptionist(profilename))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 自分専用プロファイル（共通プロファイルでなく、プロセスにより開かれているプロファイル名であり、
        /// かつAuthorプロファイルでLoginID情報が同一)
        /// </summary>
        /// <param name="profilename">プロファイル名</param>
        /// <returns>true：自分専用プロファイル</returns>
        private static bool IsNormalUserProfileAuthor(string profilename)
        {
            // 通常プロファイルかどうか。falseは通常プロファイルでないである
            bool isNomalProfile = false;

            // プロファイル名よりオブジェクトを作成する
            OptionManager optionManager = new OptionManager();
            // A separate manager is prepared and initialized as a user-level Author profile named
            // profilename, so the check does not touch the caller's own state.
            optionManager.PrepareOdSystemInfo();
            Return ret = optionManager.Initialize(UserManagementCategory.User, UserType.Author, profilename);
            // If initialization fails, the profile does not count as a normal profile, and
            // DeleteFile may then delete it.
            if (ret == Return.retSuccess)
            {
                // プロファイルから、オーソリ情報を取得
                CfgIdAuthorIdentifier configAuthor = null;
                optionManager.GetCfgIdAuthorIdentifier(out configAuthor);

                // 使用している場合
                if (configAuthor.uiEnable == (uint)Enable.UiOn)
                {
                    // プロファイル名と、LoginID情報が同一であれば、自分専用プロファイルである
                    if (String.Compare(configAuthor.strLoginID, profilename, true) == 0)
                    {
                        // Both conditions hold: the identifier is enabled and its login ID equals
                        // the profile name, ignoring case.
                        isNomalProfile = true;
                    }
                }
            }

            // ここで通常プロファイルと、判断した場合は、プロファイル削除は、拒否する
            return isNomalProfile;
        }

        /// <summary>
        /// 自分専用プロファイル（共通プロファイルでなく、プロセスにより開かれているプロファイル名であり、
        /// かつTransprictionistプロファイルでLoginID情報が同一)
        /// </summary>
        /// <param name="profilename">プロファイル名</param>
        /// <returns>true：自分専用プロファイル</returns>
        private static bool IsNormalUserProfileTranscriptionist(string profilename)
        {
            // 通常プロファイルかどうか。falseは通常プロファイルでないである
            bool isNomalProfile = false;

            // プロファイル名よりオブジェクトを作成する
            OptionManager optionManager = new OptionManager();
            optionManager.PrepareOdSystemInfo();
            // The same test is repeated with UserType.Transcriptionist and the transcriptionist
            // identifier.
            Return ret = optionManager.Initialize(UserManagementCategory.User, UserType.Transcriptionist, profilename);
            if (ret == Return.retSuccess)
            {   
                // プロファイルから、オーソリ情報を取得
                CfgIdTranscriptionistIdentifier configTranscriptionist = null;
                optionManager.GetCfgIdTranscriptionistIdentifier(out configTranscriptionist);

                // 使用している場合
                if (configTranscriptionist.uiEnable == (uint)Enable.UiOn)
                {
                    // プロファイル名と、LoginID情報が同一であれば、自分専用プロファイルである
                    if (String.Compare(configTranscriptionist.strLoginID, profilename, true) == 0)
                    {
                        isNomalProfile = true;
                    }
                }
            }
            // ここで通常プロファイルと、判断した場合は、プロファイル削除は、拒否する
            return isNomalProfile;
        }

        /// <summary>
        /// プロファイル格納場所のエラー情報（RoamingCheck時にエラーとなったもの）
        /// </summary>
        private static OpenProfileStatusCode _openUserProfileStatus = OpenProfileStatusCode.SUCCESS;

        /// <summary>
        /// プロファイル格納場所のエラー情報（RoamingCheck時にエラーとなったプロファイル情報格納場所）
        /// </summary>
        private static string _strProfileErrorPath = null;

        /// <summary>
        /// プロファイル格納場所のエラー情報（プロファイル格納場所確認時のロック用オブジェクト
        /// </summary>
        private static object ProfileStatusSync = new object();

        /// <summary>
        /// プロファイル格納場所のエラー情報（RoamingCheck時にエラーとなったもの）
        /// </summary>
        private static OpenProfileStatusCode _openUserPreferenceStatus = OpenProfileStatusCode.SUCCESS;
        /// <summary>
        /// プロファイル格納場所のエラー情報（RoamingCheck時にエラーとなったプロファイル格納場所）
        /// </summary>
        private static string _strPreferenceErrorPath = null;
        /// <summary>
        /// プロファイル格納場所のエラー情報（プロファイル格納場所確認時のロック用オブジェクト
        /// </summary>
        private static object PreferenceStatusSync = new object();

        /// <summary>
        /// OptionManagerEventHandler委譲
        /// </summary>
        [Serializable]
        public delegate void DataChangeEventHandler(Object sender, OptionManagerEventArgs e);

        #endregion
    }
}

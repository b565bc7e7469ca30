/*
 * Extends OptionManager with operations that change settings and persist them. Profile adds,
 * removes and sets call the base-class method on the in-memory profile and then save the whole
 * odProfileData document to strProfileName_. Only after a successful save do they raise
 * OptionManagerEvent with the before and after objects. User window setters replace a node in
 * odAppliData and save it to strUserFileName, with no event. SetSystemInfo writes registry values.
 * Terminate reconciles the local profile with the repository copy in workgroup mode and always
 * drops the loaded documents, so setters needing them fail until the manager is initialized again.
 */
#region codes

#region Comment

//UTF-8対策

#endregion

#region using

using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Microsoft.Win32;
using OptionXML;

#endregion using




namespace OptionManagement
{
    /// <summary>
    /// オプション管理クラス
    /// </summary>
    public partial class OptionManager : IOptionManager
    {
        #region 読み込み

        //----------------------------------------------------------------------
        // 通常項目
        //****************メール****************
        /// <summary>
        /// メールプロファイルを登録。
        /// </summary>
        /// <param name="clsObj">登録するデータ</param>
        /// <returns>リターン値</returns>
        public Return AddCfgMfEmailProfile(CfgMfEmailProfile clsObj)
        {
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameAddCfgMfEmailProfile, cstrInfoMethodStart);

            // 基底クラスのメソッドを呼び出す
            Return retRet = base.AddCfgMfEmailProfile(clsObj);

            // Only retError counts as failure here. Any other result from the base call goes on to
            // the save, so a non-error, non-success result is still saved, announced by event and
            // returned as retSuccess.
            if (retRet == Return.retError) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameAddCfgMfEmailProfile, cstrErrorFailedAddCfgMfEmailProfile);
                return Return.retError;
            } else {
                // XmlDocumentに保存
                OptionXml clsOptionXml = new OptionXml(strProfileName_);

                // The whole profile document is rewritten, not just the new entry. If the save
                // fails, the entry stays in memory but no event is raised, so listeners and the
                // file both miss it while this instance still holds it.
                if (!clsOptionXml.FileSave(odProfileData.XML)) {
                    iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameAddCfgMfEmailProfile, cstrErrorFailedFileSave);
                    return Return.retError;
                }
            }

            // オプションマネージャ変更イベント送出
            if (OptionManagerEvent != null) {
                // Events are built only after the file is saved. Adds use operation 2 and removals
                // use 3. Data type 2 is shared by the e-mail profile add and remove, 3 by the FTP
                // ones, and 1 by folder removal.
                OptionManagerEventArgs optionManagerEventArgs = new OptionManagerEventArgs();

                optionManagerEventArgs.uiOperation = 2;
                optionManagerEventArgs.uiDataType = 2;
                optionManagerEventArgs.clsPreObj = null;                    // 変更前：存在しない
                optionManagerEventArgs.clsPostObj = clsObj;            // 変更後：追加したデータ

                // Handlers run synchronously on the caller's thread before this method returns. An
                // exception from a handler escapes uncaught, after the file has already been
                // saved.
                OptionManagerEvent(this, optionManagerEventArgs);
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameAddCfgMfEmailProfile, cstrInfoMethodEnd);
            return Return.retSuccess;
        }

        /// <summary>
        /// FTPプロファイルを登録。
        /// </summary>
        /// <param name="clsObj">登録するデータ</param>
        /// <returns>リターン値</returns>
        public Return AddCfgMfFTPProfile(CfgMfFTPProfile clsObj)
        {
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameAddCfgMfFTPProfile, cstrInfoMethodStart);

            // 基底クラスのメソッドを呼び出す
            Return retRet = base.AddCfgMfFTPProfile(clsObj);

            // Same rule as the e-mail add: only retError stops the save.
            if (retRet == Return.retError) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameAddCfgMfFTPProfile, cstrErrorFailedAddCfgMfFTPProfile);
                return Return.retError;
            } else {
                // XmlDocumentに保存
                OptionXml clsOptionXml = new OptionXml(strProfileName_);

                if (!clsOptionXml.FileSave(odProfileData.XML)) {
                    iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameAddCfgMfFTPProfile, cstrErrorFailedFileSave);
                    return Return.retError;
                }
            }

            // オプションマネージャ変更イベント送出
            if (OptionManagerEvent != null) {
                OptionManagerEventArgs optionManagerEventArgs = new OptionManagerEventArgs();

                optionManagerEventArgs.uiOperation = 2;
                optionManagerEventArgs.uiDataType = 3;
                optionManagerEventArgs.clsPreObj = null;                    // 変更前：存在しない
                optionManagerEventArgs.clsPostObj = clsObj;            // 変更後：追加したデータ

                OptionManagerEvent(this, optionManagerEventArgs);
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameAddCfgMfFTPProfile, cstrInfoMethodEnd);
            return Return.retSuccess;
        }

        /// <summary>
        /// フォルダを削除。
        /// </summary>
        /// <param name="clsObj">削除するフォルダデータ</param>
        /// <returns>リターン値</returns>
        public Return RemoveCfgFdFolder(CfgFdFolder clsObj)
        {
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameRemoveCfgFdFolder, cstrInfoMethodStart);

            // 基底クラスのメソッドを呼び出す
            Return retRet = base.RemoveCfgFdFolder(clsObj);

            // Folder removal is stricter than the profile methods. Any result other than
            // retSuccess stops before the save and is passed back unchanged rather than mapped to
            // retError.
            if (retRet != Return.retSuccess) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameRemoveCfgFdFolder, cstrErrorFailedRemoveCfgFdFolder);
                return retRet;
            } else {
                // XmlDocumentに保存
                OptionXml clsOptionXml = new OptionXml(strProfileName_);

                if (!clsOptionXml.FileSave(odProfileData.XML)) {
                    iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameRemoveCfgFdFolder, cstrErrorFailedFileSave);
                    return Return.retError;
                }
            }

            // オプションマネージャ変更イベント送出
            if (OptionManagerEvent != null) {
                OptionManagerEventArgs optionManagerEventArgs = new OptionManagerEventArgs();

                optionManagerEventArgs.uiOperation = 3;
                optionManagerEventArgs.uiDataType = 1;
                // The argument itself is reported as the removed folder, because nothing is read
                // from the profile before removal.
                optionManagerEventArgs.clsPreObj = clsObj;            // 変更前：削除したデータ
                optionManagerEventArgs.clsPostObj = null;                    // 変更後：存在しない

                OptionManagerEvent(this, optionManagerEventArgs);
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameRemoveCfgFdFolder, cstrInfoMethodEnd);

            return Return.retSuccess;
        }

        /// <summary>
        /// プロファイル登録情報「イメール」削除。
        /// </summary>
        /// <param name="uiId">イメールID</param>
        /// <returns>リターン値</returns>
        public Return RemoveCfgMfEmailProfile(UInt32 uiId)
        {
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameRemoveCfgMfEmailProfile, cstrInfoMethodStart);

            // メールプロファイル情報を取得(イベント送出用)
            CfgMfEmailProfile clsPreCfgMfEmailProfile;
            // The profile is read before removal because the event needs the removed data, which
            // can no longer be fetched afterwards. Only retError aborts, so another non-success
            // result continues with whatever the out parameter was set to.
            Return retRet = GetCfgMfEmailProfile(uiId, out clsPreCfgMfEmailProfile);
            if (retRet == Return.retError) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameRemoveCfgMfEmailProfile, cstrErrorFailedGetCfgMfEmailProfile);
                return Return.retError;
            }

            // 基底クラスのメソッドを呼び出す
            retRet = base.RemoveCfgMfEmailProfile(uiId);

            if (retRet == Return.retError) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameRemoveCfgMfEmailProfile, cstrErrorFailedRemoveCfgMfEmailProfile);
                return Return.retError;
            } else {
                // XmlDocumentに保存
                OptionXml clsOptionXml = new OptionXml(strProfileName_);

                if (!clsOptionXml.FileSave(odProfileData.XML)) {
                    iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameRemoveCfgMfEmailProfile, cstrErrorFailedFileSave);
                    return Return.retError;
                }
            }

            // オプションマネージャ変更イベント送出
            if (OptionManagerEvent != null) {
                OptionManagerEventArgs optionManagerEventArgs = new OptionManagerEventArgs();

                optionManagerEventArgs.uiOperation = 3;
                optionManagerEventArgs.uiDataType = 2;
                optionManagerEventArgs.clsPreObj = clsPreCfgMfEmailProfile;   // 変更前：削除したデータ
                optionManagerEventArgs.clsPostObj = null;                    // 変更後：存在しない

                OptionManagerEvent(this, optionManagerEventArgs);
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameRemoveCfgMfEmailProfile, cstrInfoMethodEnd);

            return Return.retSuccess;
        }

        /// <summary>
        /// プロファイル登録情報「FTP」削除。
        /// </summary>
        /// <param name="uiId">FTPID</param>
        /// <returns>リターン値</returns>
        public Return RemoveCfgMfFTPProfile(UInt32 uiId)
        {
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameRemoveCfgMfFTPProfile, cstrInfoMethodStart);

            // FTPプロファイル情報を取得(イベント送出用)
            CfgMfFTPProfile clsPreCfgMfFTPProfile;
            Return retRet = GetCfgMfFTPProfile(uiId, out clsPreCfgMfFTPProfile);
            // Unlike the e-mail removal, any non-success lookup result is returned as it is. An
            // FTP profile that cannot be read is therefore never removed, and the save and event
            // are skipped.
            if (retRet != Return.retSuccess) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameRemoveCfgMfFTPProfile, cstrErrorFailedGetCfgMfFTPProfile);
                return retRet;
            }

            // 基底クラスのメソッドを呼び出す
            retRet = base.RemoveCfgMfFTPProfile(uiId);

            if (retRet == Return.retError) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameRemoveCfgMfFTPProfile, cstrErrorFailedRemoveCfgMfFTPProfile);
                return Return.retError;
            } else {
                // XmlDocumentに保存
                OptionXml clsOptionXml = new OptionXml(strProfileName_);

                if (!clsOptionXml.FileSave(odProfileData.XML)) {
                    iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameRemoveCfgMfFTPProfile, cstrErrorFailedFileSave);
                    return Return.retError;
                }
            }

            // オプションマネージャ変更イベント送出
            if (OptionManagerEvent != null) {
                OptionManagerEventArgs optionManagerEventArgs = new OptionManagerEventArgs();

                optionManagerEventArgs.uiOperation = 3;
                optionManagerEventArgs.uiDataType = 3;
                optionManagerEventArgs.clsPreObj = clsPreCfgMfFTPProfile;     // 変更前：削除したデータ
                optionManagerEventArgs.clsPostObj = null;                    // 変更後：存在しない

                OptionManagerEvent(this, optionManagerEventArgs);
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameRemoveCfgMfFTPProfile, cstrInfoMethodEnd);

            return Return.retSuccess;
        }

        #endregion

        #region 書き込み

        //****************アプリケーション状態****************
        /// <summary>
        /// アプリケーション状態情報を設定。
        /// </summary>
        /// <param name="clsObj">アプリケーション状態情報</param>
        /// <returns>リターン値</returns>
        public Return SetCfgApplicationStatus(CfgApplicationStatus clsObj)
        {
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgApplicationStatus, cstrInfoMethodStart);

            // 基底クラスのメソッドを呼び出す
            Return retRet = base.SetCfgApplicationStatus(clsObj);

            // Application status changes are saved but never announced through OptionManagerEvent,
            // unlike profile additions and removals.
            if (retRet == Return.retError) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgApplicationStatus, cstrErrorFailedSetCfgMnLogging);
                return Return.retError;
            } else {
                // XmlDocumentに保存
                OptionXml clsOptionXml = new OptionXml(strProfileName_);

                if (!clsOptionXml.FileSave(odProfileData.XML)) {
                    iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgApplicationStatus, cstrErrorFailedFileSave);
                    return Return.retError;
                }
            }
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgApplicationStatus, cstrInfoMethodEnd);
            return Return.retSuccess;
        }

        /// <summary>
        /// アプリケーション状態情報をクリア。
        /// </summary>
        /// <returns>リターン値</returns>
        public Return ClearCfgApplicationStatus()
        {
            iDssLog_.Debug(cstrClassNameOptionManager, "ClearCfgApplicationStatus", cstrInfoMethodStart);

            // 基底クラスのメソッドを呼び出す
            Return retRet = base.ClearCfgApplicationStatus();

            // Clearing follows the same path as setting: only retError blocks the save, and no
            // event is raised.
            if (retRet == Return.retError) {
                iDssLog_.Error(cstrClassNameOptionManager, "ClearCfgApplicationStatus", "ClearCfgApplicationStatus is failed");
                return Return.retError;
            } else {
                // XmlDocumentに保存
                OptionXml clsOptionXml = new OptionXml(strProfileName_);

                if (!clsOptionXml.FileSave(odProfileData.XML)) {
                    iDssLog_.Error(cstrClassNameOptionManager, "ClearCfgApplicationStatus", cstrErrorFailedFileSave);
                    return Return.retError;
                }
            }
            iDssLog_.Debug(cstrClassNameOptionManager, "ClearCfgApplicationStatus", cstrInfoMethodEnd);
            return Return.retSuccess;
        }

        //****************形態****************
        //----------------------------------------------------------------------
        // ユーザ固有項目
        /// <summary>
        /// メイン画面の設定情報「設定情報」を保存。
        /// </summary>
        /// <param name="clsObj">メイン画面の設定情報</param>
        /// <returns>取得結果を返す</returns>
        public Return SetUsrWcMainWindow(UsrWcMainWindow clsObj)
        {
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetUsrWcMainWindow, cstrInfoMethodStart);

            // Terminate sets odAppliData to null, so this guard turns a call after it into
            // retError instead of a null dereference.
            if (odAppliData == null) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetUsrWcMainWindow, cstrErrorNullodAppliData);
                return Return.retError;
            }

            // XPath式作成
            StringBuilder sbXPath = new StringBuilder();
            // The format placeholder gets 1 when uiModelType is 1 and 2 for every other value, so
            // model types 0, 2 and 3 all produce the same XPath.
            sbXPath.AppendFormat(strUsrMainWindowXPath, ((uiModelType == 1) ? 1 : 2));

            // The replacement is created by odAppliData's own document so it can be inserted
            // there. It carries the element name of the node it replaces.
            XmlNode objNewNode = odAppliData.XML.CreateElement("main_window");
            // Only the inner XML of clsObj's first child is copied, so attributes on that child
            // are dropped. clsObj.XML must have a first child, or this line throws.
            objNewNode.InnerXml = clsObj.XML.FirstChild.InnerXml;

            // 見つかったNodeを新しいNodeに置換
            bool bReplaceRet = odAppliData.replaceXmlNode(sbXPath.ToString(), objNewNode);
            // A failed replacement returns before the save, so the user file is not written by
            // this call.
            if (!bReplaceRet) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetUsrWcMainWindow, cstrErrorFailedreplaceXmlNode);
                return Return.retError;
            }
            // XmlDocumentに保存
            OptionXml objOptionXml = new OptionXml(strUserFileName);

            // Window settings go to the per-user file strUserFileName, not to the profile, and the
            // entire odAppliData document is written.
            if (!objOptionXml.FileSave(odAppliData.XML)) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetUsrWcMainWindow, cstrErrorFailedFileSave);
                return Return.retError;
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetUsrWcMainWindow, cstrInfoMethodEnd);
            return Return.retSuccess;
        }

        /// <summary>
        /// 音声編集バーの設定情報「設定情報」を保存。
        /// </summary>
        /// <param name="clsObj">音声編集バーの設定情報</param>
        /// <returns>取得結果を返す</returns>
        public Return SetUsrWcTranscribeBar(UsrWcTranscribeBar clsObj)
        {
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetUsrWcTranscribeBar, cstrInfoMethodStart);

            if (odAppliData == null) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetUsrWcTranscribeBar, cstrErrorNullodAppliData);
                return Return.retError;
            }

            // XPath式作成
            StringBuilder sbXPath = new StringBuilder();
            // Same sequence as SetUsrWcMainWindow with a transcribe_bar node: model type 1 selects
            // index 1, any other selects 2, and the node is replaced before the user file is
            // saved.
            sbXPath.AppendFormat(strUsrTranscribeBarXPath, ((uiModelType == 1) ? 1 : 2));

            XmlNode objNewNode = odAppliData.XML.CreateElement("transcribe_bar");
            objNewNode.InnerXml = clsObj.XML.FirstChild.InnerXml;

            // 見つかったNodeを新しいNodeに置換
            bool bReplaceRet = odAppliData.replaceXmlNode(sbXPath.ToString(), objNewNode);
            if (!bReplaceRet) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetUsrWcTranscribeBar, cstrErrorFailedreplaceXmlNode);
                return Return.retError;
            }

            // XmlDocumentに保存
            OptionXml objOptionXml = new OptionXml(strUserFileName);

            if (!objOptionXml.FileSave(odAppliData.XML)) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetUsrWcTranscribeBar, cstrErrorFailedFileSave);
                return Return.retError;
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetUsrWcTranscribeBar, cstrInfoMethodEnd);
            return Return.retSuccess;
        }

        /// <summary>
        /// 再生操作の設定情報「設定情報」を保存。
        /// </summary>
        /// <param name="clsObj">再生操作の設定情報</param>
        /// <returns>取得結果を返す</returns>
        public Return SetUsrWcPlaybackControlWindow(UsrWcPlaybackControlWindow clsObj)
        {
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetUsrWcPlaybackControlWindow, cstrInfoMethodStart);

            if (odAppliData == null) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetUsrWcPlaybackControlWindow, cstrErrorNullodAppliData);
                return Return.retError;
            }

            // XPath式作成
            StringBuilder sbXPath = new StringBuilder();
            sbXPath.AppendFormat(strUsrPlaybackControlWindowXPath, ((uiModelType == 1) ? 1 : 2));

            // The new element is named playback_control_window and takes over only the inner XML
            // of clsObj's first child.
            XmlNode objNewNode = odAppliData.XML.CreateElement("playback_control_window");
            objNewNode.InnerXml = clsObj.XML.FirstChild.InnerXml;

            // 見つかったNodeを新しいNodeに置換
            bool bReplaceRet = odAppliData.replaceXmlNode(sbXPath.ToString(), objNewNode);
            if (!bReplaceRet) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetUsrWcPlaybackControlWindow, cstrErrorFailedreplaceXmlNode);
                return Return.retError;
            }

            // XmlDocumentに保存
            OptionXml objOptionXml = new OptionXml(strUserFileName);

            if (!objOptionXml.FileSave(odAppliData.XML)) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetUsrWcPlaybackControlWindow, cstrErrorFailedFileSave);
                return Return.retError;
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetUsrWcPlaybackControlWindow, cstrInfoMethodEnd);
            return Return.retSuccess;
        }

        /// <summary>
        /// 録音操作設定情報「設定情報」を保存。
        /// </summary>
        /// <param name="clsObj">録音操作設定情報</param>
        /// <returns>取得結果を返す</returns>
        public Return SetUsrWcDirectrecordingWindow(UsrWcDirectrecordingWindow clsObj)
        {
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetUsrWcDirectrecordingWindow, cstrInfoMethodStart);

            if (odAppliData == null) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetUsrWcDirectrecordingWindow, cstrErrorNullodAppliData);
                return Return.retError;
            }

            // XPath式作成
            StringBuilder sbXPath = new StringBuilder();
            // As in the other window setters, index 1 is used only when uiModelType is 1.
            sbXPath.AppendFormat(strUsrDirectrecordingWindowXPath, ((uiModelType == 1) ? 1 : 2));

            XmlNode objNewNode = odAppliData.XML.CreateElement("directrecording_window");
            objNewNode.InnerXml = clsObj.XML.FirstChild.InnerXml;

            // 見つかったNodeを新しいNodeに置換
            bool bReplaceRet = odAppliData.replaceXmlNode(sbXPath.ToString(), objNewNode);
            if (!bReplaceRet) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetUsrWcDirectrecordingWindow, cstrErrorFailedreplaceXmlNode);
                return Return.retError;
            }

            // XmlDocumentに保存
            OptionXml objOptionXml = new OptionXml(strUserFileName);

            if (!objOptionXml.FileSave(odAppliData.XML)) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetUsrWcDirectrecordingWindow, cstrErrorFailedFileSave);
                return Return.retError;
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetUsrWcDirectrecordingWindow, cstrInfoMethodEnd);
            return Return.retSuccess;
        }

        /// <summary>
        /// その他の設定関係設定情報「設定情報」を保存。
        /// </summary>
        /// <param name="clsObj">その他の設定関係設定情報</param>
        /// <returns>取得結果を返す</returns>
        public Return SetUsrOtherSettings(UsrOtherSettings clsObj)
        {
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetUsrOtherSettings, cstrInfoMethodStart);

            if (odAppliData == null) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetUsrOtherSettings, cstrErrorNullodAppliData);
                return Return.retError;
            }

            // XPath式作成
            StringBuilder sbXPath = new StringBuilder();
            sbXPath.AppendFormat(strUsrOtherSettingsXPath, ((uiModelType == 1) ? 1 : 2));

            // other_settings is rebuilt from clsObj's first child. A replace or save failure
            // returns retError, with the same odAppliData guard as above.
            XmlNode objNewNode = odAppliData.XML.CreateElement("other_settings");
            objNewNode.InnerXml = clsObj.XML.FirstChild.InnerXml;

            // 見つかったNodeを新しいNodeに置換
            bool bReplaceRet = odAppliData.replaceXmlNode(sbXPath.ToString(), objNewNode);
            if (!bReplaceRet) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetUsrOtherSettings, cstrErrorFailedreplaceXmlNode);
                return Return.retError;
            }

            // XmlDocumentに保存
            OptionXml objOptionXml = new OptionXml(strUserFileName);
            if (!objOptionXml.FileSave(odAppliData.XML)) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetUsrOtherSettings, cstrErrorFailedFileSave);
                return Return.retError;
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetUsrOtherSettings, cstrInfoMethodEnd);
            return Return.retSuccess;
        }

        //****************システム情報****************
        /// <summary>
        /// システム情報を保存。
        /// </summary>
        /// <param name="clsObj">システム情報</param>
        /// <returns>取得結果を返す</returns>
        public Return SetSystemInfo(OdSystemInfo clsObj)
        {
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetSystemInfo, cstrInfoMethodStart);
            // The object is cached before any registry write, so the in-memory system info changes
            // even when a key is missing or a write throws and retError is returned.
            _odSystemInfo = clsObj;

            try {
                // 書き込みレジストリキー（SubKey）取得
                RegistryKey objRegKey;
                // In module type typeMT only the repository path is written, under a LocalMachine
                // key that must already exist. OpenSubKey returns null for a missing key, which
                // becomes retError.
                if (emSysMode_ == ModuleType.typeMT) {
                    objRegKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(cstrRegKeySCPRepository, true);
                    if (objRegKey == null) {
                        return Return.retError;
                    }
                    // 値情報を保存
                    objRegKey.SetValue(cstrRegValPath, clsObj.strRepository);
                } else {
                    // 配布Playerリポジトリ保存
                    RegistryKey objPro = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(cstrRegKeyDSSPlayerProInstallRepository, true);
                    // This LocalMachine key is optional. When it is absent, the repository path is
                    // not written there and the method continues.
                    if (objPro != null) {
                        objPro.SetValue(cstrRegValPath, clsObj.strRepository);
                    }

                    // The CurrentUser key, by contrast, is required, and the OLE value is stored
                    // as a DWORD. Returning from here or from the typeMT branch skips the end log.
                    objRegKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(cstrRegKeyDSSOLE, true);
                    if (objRegKey == null) {
                        return Return.retError;
                    }
                    // 値情報を保存
                    objRegKey.SetValue(cstrRegValOLEType, clsObj.uiOLE, RegistryValueKind.DWord);
                }

                iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetSystemInfo, cstrInfoMethodEnd);
                return Return.retSuccess;
            } catch (Exception) {
                // Any exception, such as lacking write access to LocalMachine, is logged as fatal
                // and reported as retError. Values already written stay in the registry.
                iDssLog_.Fatal(cstrClassNameOptionManager, cstrMethodNameSetSystemInfo, cstrFatalSetSystemInfo);
                return Return.retError;
            }
        }

        #endregion

        #region 解放

        /// <summary>
        /// オプションマネージャの状態を解放。
        /// </summary>
        /// <returns>リターン値</returns>
        public Return Terminate()
        {
            iDssLog_.Info(cstrClassNameOptionManager, cstrMethodNameTerminate, cstrInfoMethodStart);
            // The finally block below sets the profile, application, default and repository-local
            // data to null on every exit. This includes error returns and modes that skip the
            // workgroup branch, so setters such as SetUsrWcMainWindow return retError afterwards
            // until the manager is initialized again.
            try {
                // Reconciliation with the repository runs only for a module other than typeMT,
                // when _bNotification is false, under a workgroup system. Otherwise only the
                // cleanup runs.
                if (emSysMode_ != ModuleType.typeMT &&
                    _bNotification == false &&
                    _emSystemManagementType == SystemManagementType.WorkgroupSystem) {
                    // Reset to retSuccess so the retNoFile and retErrParam checks below react only
                    // to a state set during the path lookup.
                    _emInitializeState = Return.retSuccess;
                    string strPath;
                    // The lookup is for the current Windows user. Even on failure, strPath may
                    // carry a path, which the recovery branches below use.
                    if (!GetRepositoryConfigFilePath(Environment.UserName, out strPath)) {
                        // A lookup failure with retNoFile and a non-empty path means the
                        // repository file is absent. The local profile is copied there, a snapshot
                        // is taken beside the profile under cstrExtRepo, and the method returns
                        // without merging.
                        if (Return.retNoFile == _emInitializeState) {
                            //リポジトリフォルダが無くなっている場合、設定ファイルをコピー
                            if (!String.IsNullOrEmpty(strPath)) {
                                try {
                                    // The first copy does not overwrite, so it throws if a file
                                    // already exists at strPath. An exception from either copy is
                                    // logged as fatal and returns retError.
                                    File.Copy(strProfileName_, strPath);
                                    // The snapshot copy overwrites any earlier one, so it mirrors
                                    // the repository file just created.
                                    File.Copy(strPath, strProfileName_ + cstrExtRepo, true);
                                    iDssLog_.Info(cstrClassNameOptionManager, cstrMethodNameTerminate, cstrInfoMethodEnd);
                                    return Return.retSuccess;
                                } catch (Exception) {
                                    iDssLog_.Fatal(cstrClassNameOptionManager, cstrMethodNameTerminate, cstrFatalFileCopy);
                                    return Return.retError;
                                }
                            }
                        }
                        //リポジトリからのロード時にエラーが発生した場合
                        //リポジトリから所有者/作者のプロパティだけ上書きする
                        //エラーが出ると、再起動を繰り返すだけなので。。。
                        if (Return.retErrParam == _emInitializeState) {
                            // xmlProfile is loaded from the repository path strPath, and
                            // xmlRepository from the local profile strProfileName_. Only
                            // xmlProfile is saved afterwards, back to strPath.
                            if (!String.IsNullOrEmpty(strPath)) {
                                XmlDocument xmlProfile = new XmlDocument();
                                XmlDocument xmlRepository = new XmlDocument();
                                OptionXml objOptionXmlOtherSave = new OptionXml(strPath);
                                OptionXml objOptionXmlRepositorySave = new OptionXml(strProfileName_);
                                // Both files must load before any property is copied; a load
                                // failure returns retError and leaves the repository untouched.
                                if (!objOptionXmlOtherSave.FileLoad(out xmlProfile) || !objOptionXmlRepositorySave.FileLoad(out xmlRepository)) {
                                    iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameTerminate, cstrErrorFailedFileLoad);
                                    return Return.retError;
                                } else {
                                    string strAuthorXPath;
                                    string strSubnodeName;
                                    // typeDM copies the Author property and the AuthorInformation
                                    // subtree. Every other module reaching here (typeMT is
                                    // excluded above) copies the Transcriptionist property and
                                    // TranscriptionInformation.
                                    if (emSysMode_ == ModuleType.typeDM) {
                                        strAuthorXPath = "/Profile/IdInformation/Property/Author";
                                        strSubnodeName = "/Profile/AuthorInformation";
                                    } else {
                                        strAuthorXPath = "/Profile/IdInformation/Property/Transcriptionist";
                                        strSubnodeName = "/Profile/TranscriptionInformation";
                                    }
                                    //所有者
                                    if (!CopyConfigData(strAuthorXPath, ref xmlProfile, ref xmlRepository)) {
                                        iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameTerminate, cstrErrorFailedFileLoad);
                                        return Return.retError;
                                    }
                                    //作者情報
                                    if (!CopyConfigData(strSubnodeName, ref xmlProfile, ref xmlRepository)) {
                                        iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameTerminate, cstrErrorFailedFileLoad);
                                        return Return.retError;
                                    }
                                    //リポジトリへ上書き保存を行う
                                    if (!objOptionXmlOtherSave.FileSave(xmlProfile)) {
                                        iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameTerminate, cstrErrorFailedFileLoad);
                                        return Return.retError;
                                    }
                                    try {
                                        // The snapshot refresh is best effort: a copy failure is
                                        // logged as fatal, but the method still returns
                                        // retSuccess.
                                        File.Copy(strPath, strProfileName_ + cstrExtRepo, true);
                                    } catch (Exception) {
                                        iDssLog_.Fatal(cstrClassNameOptionManager, cstrMethodNameTerminate, cstrFatalFileCopy);
                                    }
                                    iDssLog_.Info(cstrClassNameOptionManager, cstrMethodNameTerminate, cstrInfoMethodEnd);
                                    // This recovery path clears the cached system info itself
                                    // because it returns before the final clear.
                                    _odSystemInfo = null;
                                    return Return.retSuccess;
                                }
                            }
                        }
                        // Reached when the lookup fails for any other reason, or for retNoFile or
                        // retErrParam when no path was returned.
                        iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameTerminate, cstrErrorFailedGetRepositoryConfigFilePath);
                        return Return.retError;
                    }

                    XmlDocument objRepositoryDocument = new XmlDocument();
                    XmlDocument objPresentDocument = new XmlDocument();
                    XmlDocument objManagementSnapshot = new XmlDocument();

                    OptionXml objOptionXmlRepositoryLoad = new OptionXml(strPath);
                    OptionXml objOptionXmlPresentLoad = new OptionXml(strProfileName_);
                    // The third document is the snapshot kept beside the local profile under the
                    // cstrExtRepo suffix, written by the copies in this method. It is passed to
                    // the merge together with the present profile and the repository file.
                    OptionXml objOptionXmlManagement = new OptionXml(strProfileName_ + cstrExtRepo);
                    bool bLoadRepo = objOptionXmlRepositoryLoad.FileLoad(out objRepositoryDocument);
                    bool bLoadPresent = objOptionXmlPresentLoad.FileLoad(out objPresentDocument);
                    bool bLoadManagement = objOptionXmlManagement.FileLoad(out objManagementSnapshot);

                    // All three files must load. A missing snapshot fails this step just as a
                    // missing repository or profile does.
                    if (!bLoadRepo || !bLoadPresent || !bLoadManagement) {
                        iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameTerminate, cstrErrorFailedFileLoad);
                        return Return.retError;
                    }

                    bool bChanged = false;
                    try {
                        // The merge works on the three documents by reference and reports through
                        // bChanged whether anything changed. Malformed data can make it throw,
                        // which is caught below and mapped to retError.
                        if (!MergeTerminateProfile(ref objPresentDocument, ref objRepositoryDocument, ref objManagementSnapshot, out bChanged)) {
                            iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameTerminate, cstrErrorFailedMergeTerminateProfile);
                            return Return.retError;
                        }
                    } catch (Exception ex) {
                        //例を挙げると、端末でiniファイルが正しいものではなかった場合。
                        iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameTerminate, "XMLの終了時マージに失敗した", ex);
                        return Return.retError;
                    }
                    // When no change is reported, no file is written and the snapshot is left as
                    // it is.
                    if (bChanged) {
                        if (!objOptionXmlRepositoryLoad.FileSave(objRepositoryDocument)) {
                            iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameTerminate, cstrErrorFailedFileSave);
                            _odSystemInfo = null;
                            return Return.retError;
                        }

                        // The merged repository document is written to both the repository and the
                        // local profile, so they end up identical. If the first save succeeds and
                        // this one fails, the repository already holds the merged data while the
                        // local file does not.
                        if (!objOptionXmlPresentLoad.FileSave(objRepositoryDocument)) {
                            iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameTerminate, cstrErrorFailedFileSave);
                            _odSystemInfo = null;
                            return Return.retError;
                        }
                        try {
                            // The snapshot is then refreshed from the repository file just saved.
                            // A copy failure is only logged, and the method still returns
                            // retSuccess.
                            File.Copy(strPath, strProfileName_ + cstrExtRepo, true);
                        } catch (Exception) {
                            iDssLog_.Fatal(cstrClassNameOptionManager, cstrMethodNameTerminate, cstrFatalFileCopy);
                        }
                    }
                }
            } finally {
                // Profileプロパティ情報
                odProfileData = null;
                // Applicationプロパティ情報
                odAppliData = null;
                // Defaultプロパティ情報
                odDefaultData = null;
                // RepositoryLocalプロパティ情報
                odRepoLocalData = null;
            }

            iDssLog_.Info(cstrClassNameOptionManager, cstrMethodNameTerminate, cstrInfoMethodEnd);

            // _odSystemInfo is cleared on this success path after the finally block has already
            // dropped the loaded documents.
            _odSystemInfo = null;
            return Return.retSuccess;
        }

        #endregion

        #region その他

        #region アライアス名 変換

        /// <summary>
        /// アライアス名からフォルダ名に変換
        /// </summary>
        /// <param name="strAliasPath">アライアス名</param>
        /// <param name="strDirPath">フォルダ名</param>
        /// <returns>true:成功、false:失敗</returns>
        public bool Alias2Dir(string strAliasPath, out string strDirPath)
        {
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameAlias2Dir, cstrInfoMethodStart);

            // The out value starts empty, so every false return leaves strDirPath as an empty
            // string.
            strDirPath = string.Empty;

            // Without an alias table no conversion is possible, so false is returned before the
            // path is inspected.
            if (_hstAliasToFolder == null) {
                return false;
            }

            string strTmpAlias = string.Empty;
            // The first key found anywhere in strAliasPath wins, in Hashtable enumeration order,
            // and the loop stops there.
            foreach (DictionaryEntry de in _hstAliasToFolder) {
                if (strAliasPath.Contains(de.Key.ToString())) {
                    strTmpAlias = de.Key.ToString();
                    strDirPath = de.Value.ToString();
                    break;
                }
            }

            // A key that maps to an empty folder is treated the same as no match.
            if (strDirPath == string.Empty) {
                return false;
            }

            // Text beyond the alias length is appended after a single backslash, with its own
            // leading backslashes stripped. For example, alias [AppDataFolder] mapped to C:\Data
            // with input [AppDataFolder]\\sub\a.txt gives C:\Data\sub\a.txt. Input equal to the
            // alias returns C:\Data unchanged.
            if (strAliasPath.Length > strTmpAlias.Length) {
                if (false == strDirPath.EndsWith(@"\")) {
                    strDirPath = strDirPath + @"\";
                }
                strDirPath = strDirPath + Regex.Replace(strAliasPath.Substring(strTmpAlias.Length), @"^\\+", string.Empty);
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameAlias2Dir, cstrInfoMethodEnd);
            return true;
        }

        /// <summary>
        /// フォルダ名からアライアス名に変換
        /// </summary>
        /// <param name="strDirPath">フォルダ名</param>
        /// <param name="strAliasPath">アライアス名</param>
        /// <returns>true:成功、false:失敗</returns>
        public bool Dir2Alias(string strDirPath, out string strAliasPath)
        {
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameDir2Alias, cstrInfoMethodStart);
            // Like Alias2Dir, every false return leaves an empty string in the out parameter.
            strAliasPath = string.Empty;
            if (_hstAliasToFolder == null) {
                return false;
            }

            string strTmpDir = string.Empty;
            int lMaxLength = 0;
            foreach (DictionaryEntry de in _hstAliasToFolder) {
                // The first folder value contained in strDirPath, in Hashtable enumeration order,
                // supplies the alias and ends the search.
                if (strDirPath.Contains(de.Value.ToString()) && lMaxLength < de.Value.ToString().Length) {
                    lMaxLength = de.Value.ToString().Length;
                    strTmpDir = de.Value.ToString();
                    strAliasPath = de.Key.ToString();
                    break;
                }
            }

            if (strAliasPath == string.Empty) {
                return false;
            }

            // Only an exact [CommonAppDataFolder] alias is rewritten, and only on an all-user
            // standalone system. The swap happens before the path remainder is added.
            if (_emSystemManagementType == SystemManagementType.StandaloneSystemAllUser &&
                strAliasPath.CompareTo("[CommonAppDataFolder]") == 0) {
                strAliasPath = "[AppDataFolder]";
            }

            if (strDirPath.Length > strTmpDir.Length) {
                char cTrim = '\\';
                // The remainder after the folder's length has slashes turned into backslashes and
                // leading backslashes removed, then is appended with no separator. For example,
                // folder C:\Data mapped to [CommonAppDataFolder] with input C:\Data/x/y.xml gives
                // [CommonAppDataFolder]x\y.xml, or [AppDataFolder]x\y.xml on an all-user
                // standalone system.
                string strTmpPath = strDirPath.Substring(strTmpDir.Length).Replace('/', cTrim);
                for (; strTmpPath.Length > 0 && strTmpPath[0] == cTrim; strTmpPath = strTmpPath.Substring(1))
                    ;
                strAliasPath = strAliasPath + strTmpPath;
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameDir2Alias, cstrInfoMethodEnd);
            return true;
        }

        #endregion

        /// <summary>
        /// ルーティングルールのメールアドレスが正しいかどうか。
        /// </summary>
        /// <returns>メールアドレスが 2 個以上連続して入力されていなければtrue</returns>
        public bool AppropriateRoutingRuleMailAddress()
        {
            // The check applies only to module type typeTM. Every other module is reported as
            // valid without reading any rule.
            if (emSysMode_ != ModuleType.typeTM) {
                return true;
            }
            CfgWfAuthorRule clsCfgWfAuthorRule = null;
            // The returned status is not consulted. A null rule object or a null rule list is
            // reported as invalid.
            GetCfgWfAuthorRule(out clsCfgWfAuthorRule);
            if (clsCfgWfAuthorRule == null || clsCfgWfAuthorRule.cntAuthorRuleList == null) {
                return false;
            }
            // The To, Cc and Bcc lists are checked in that order for every rule, and the first
            // invalid list ends the whole check with false. Null lists are skipped.
            foreach (CfgWfAuthorRuleDetail cfgWfAuthorRuleDetail in clsCfgWfAuthorRule.cntAuthorRuleList) {
                if (cfgWfAuthorRuleDetail.arrMailToReceiver != null) {
                    if (!CheckMailAddressInfoList(cfgWfAuthorRuleDetail.arrMailToReceiver)) {
                        return false;
                    }
                }
                if (cfgWfAuthorRuleDetail.arrMailCcReceiver != null) {
                    if (!CheckMailAddressInfoList(cfgWfAuthorRuleDetail.arrMailCcReceiver)) {
                        return false;
                    }
                }
                if (cfgWfAuthorRuleDetail.arrMailBccReceiver != null) {
                    if (!CheckMailAddressInfoList(cfgWfAuthorRuleDetail.arrMailBccReceiver)) {
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// ルーティングルールのメールアドレスが正しいかどうか。
        /// </summary>
        /// <param name="arrMailAddressInfo"> マスタファイルから取られたメールアドレスリスト</param>
        /// <returns>メールアドレスが 2 個以上連続して入力されていなければtrue</returns>
        private bool CheckMailAddressInfoList(ArrayList arrMailAddressInfo)
        {
            if (arrMailAddressInfo == null) {
                return true;
            }
            foreach (CfgWfMailAddressInfo cfgWfMailAddressInfo in arrMailAddressInfo) {
                string mailAddress = cfgWfMailAddressInfo.strEmailAddress;
                // Any comma in an address rejects the list, so an entry holding two addresses such
                // as a,b returns false. Each item must be a CfgWfMailAddressInfo with a non-null
                // address, or the cast or IndexOf throws.
                int indexOf = mailAddress.IndexOf(",");
                if (indexOf != -1) {
                    return false;
                }
            }
            return true;
        }
        #endregion

        /// <summary>
        ///　システム初期化。
        /// </summary>
        /// <param name="emUserCategory">登録対象ユーザカテゴリ</param>
        /// <param name="emUserType">登録対象ユーザタイプ</param>
        /// <param name="strProfileName">ProfileNameXML</param>
        /// <returns>初期化処理結果</returns>
        public Return Initialize(UserManagementCategory emUserCategory, UserType emUserType, string strProfileName)
        {
            iDssLog_.Info(cstrClassNameOptionManager, cstrMethodNameInitialize, cstrInfoMethodStart);

            // This overload always sets an existing profile kind and module type typeMT first,
            // whatever the arguments describe.
            _emProfileKind = ProfileKind.Existing;
            emSysMode_ = ModuleType.typeMT;

            if (!CreateOdSystemInfo()) {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameInitialize, cstrErrorFailedCreateOdSystemInfo);
                return Return.retError;
            }

            // Only an empty string is replaced by the default path. String.Compare ranks null
            // below the empty string, so a null name is passed on unchanged.
            if (String.Compare(strProfileName, String.Empty) == 0)
                strProfileName = GetDefaultConfigFilePath();

            iDssLog_.Info(cstrClassNameOptionManager, cstrMethodNameInitialize, cstrInfoMethodEnd);

            // The end log is written before delegating, so it does not show whether the uint-based
            // overload succeeds. The UserType is passed as its numeric value.
            return Initialize(emUserCategory, (uint)emUserType, strProfileName);
        }
    }
}
#endregion codes

/*
 * Loads, caches and saves the option profile. Initialize runs a fixed sequence: build system info,
 * then (except for MT) move roaming profiles, apply the default config and user config files, then
 * the default preference and user preference files. Unless the caller is the notification service,
 * it then writes the config, local repository and preference files back. Last, it builds the
 * folder alias table. CreateCache hands out a shared CacheOptionManager holding detached copies of
 * the profile and default data. ApplyCache copies the edited profile back into odProfileData,
 * saves it, and replays the cache's queued change events. The Set* methods call the base setter
 * and then save the whole profile file; the folder and workflow setters also raise a change event.
 */
namespace OptionManagement
{
    #region "using"
    using System.Security.Principal;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;
    using OptionXML;
    using DataType = OptionManagement.OptionManagerEventArgs.ChangeDataType;
    using OperationType = OptionManagement.OptionManagerEventArgs.ChangeOperation;
    #endregion

    /// <summary>
    /// OptionManager クラス
    /// </summary>
    public partial class OptionManager : IOptionManager
    {
        #region "Methods"

        #region "Method:Initialize"
        // ■2010.10.13 OptionManagerのインターフェース更新対応 Start
        public Return Initialize(ModuleType emModelType)
        {
            // The user management category is reset to User at the start of every call, before the
            // module type is examined, so a repeated Initialize always starts from that category.
            iDssLog_.Info(cstrClassNameOptionManager, cstrMethodNameInitialize, cstrInfoMethodStart);

            //2010.08.16 DSS3.0Track Start ユーザ管理カテゴリの切り替え対応：緊急対応
            _emUserManagementCategory = UserManagementCategory.User;
            //2010.08.16 DSS3.0Track End ユーザ管理カテゴリの切り替え対応：緊急対応

            if (emModelType == ModuleType.typeNotification) //通知サービス
            {
                // The notification service runs internally as TM. emSysMode_ becomes typeTM and
                // uiModelType_ is fixed at 2, while _bNotification keeps the real caller so the
                // write-back steps further down can be skipped.
                emSysMode_ = ModuleType.typeTM; //内部処理用
                uiModelType_ = 2u; //内部処理用
                _bNotification = true;
            }
            else
            {
                emSysMode_ = emModelType;
                // Any other module keeps its own enum value both as the system mode and, cast to
                // uint, as the numeric model type.
                uiModelType_ = (uint)emModelType;
            }

            // System info is built for every module type, MT included. A failure here returns
            // retError before any profile, config or preference file is touched.
            if (!CreateOdSystemInfo())
            {
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameInitialize,
                    cstrErrorFailedCreateOdSystemInfo);
                return Return.retError;
            }

            //MTの場合はプロファイル・デフォルトプロファイル・コンフィグ・デフォルトコンフィグ・
            //設定ファイル・デフォルト設定ファイルは
            //アクセスしないようにする
            if (emModelType == ModuleType.typeMT)
            {
                // The MT path ends here with success, so none of the file loads, write-backs or
                // the folder alias table below run for MT.
                iDssLog_.Info(cstrClassNameOptionManager, cstrMethodNameInitialize, cstrInfoMethodEnd);
                return Return.retSuccess;
            }

            // Runs before any config or preference file is applied. Nothing here checks an outcome
            // of this call, so the sequence always continues to the default config step.
            MoveProfileForRoaming();

            //2010.08.16 DSS3.0Track Start デフォルトコンフィグ、デフォルト設定ファイルからロードの処理追加
            //デフォルトコンフィグファイルからロードの処理追加
            if (!ApplyDefaultConfigFile())
            {
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameInitialize,
                    cstrErrorFailedApplyDefaultConfigFile);
                // A failed default config load returns retError before _emInitializeState and
                // _emUseConfigFile are preset below, so those fields keep whatever values they
                // had.
                return Return.retError;
            }
            //2010.08.16 DSS3.0Track End デフォルトコンフィグ、デフォルト設定ファイルからロードの処理追加

            (_emInitializeState) = Return.retError;
            // Both fields are preset just before ApplyConfigFile: _emInitializeState to retError
            // and _emUseConfigFile to None. They keep these values whenever that call does not
            // assign them.
            _emUseConfigFile = UseConfigFile.None;
            //コンフィグファイルからロードする
            if (!ApplyConfigFile())
            {
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameInitialize,
                    cstrErrorFailedApplyConfigFile);
                // Unlike the other failure paths, this returns the field and not a literal. The
                // result is retError unless ApplyConfigFile stored a different value in
                // _emInitializeState before failing.
                return _emInitializeState;
            }

            //2010.08.16 DSS3.0Track Start デフォルトコンフィグ、デフォルト設定ファイルからロードの処理追加
            //デフォルト設定ファイルから読み込み処理追加
            if (!ApplyDefaultPreferenceFile())
            {
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameInitialize,
                    cstrErrorFailedDefaultApplyPreferenceFile);
                // The default preference file is applied after both config files and before the
                // user preference file; a failure ends Initialize with retError.
                return Return.retError;
            }
            //2010.08.16 DSS3.0Track End デフォルトコンフィグ、デフォルト設定ファイルからロードの処理追加

            //設定ファイルファイルからロードする
            if (!ApplyPreferenceFile())
            {
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameInitialize,
                    cstrErrorFailedApplyPreferenceFile);
                // A failed user preference load returns retError before any write-back, so no file
                // has been rewritten by this call at that point.
                return Return.retError;
            }

            // The three write-backs run only for non-notification callers, in a fixed order:
            // config file, local repository path, then preference file. Each failure returns
            // retError at once, so a failed config write skips the other two. The notification
            // service only reads.
            if (!_bNotification)
            {
                //コンフィグファイルに書き込む
                if (!UpdateConfigFile())
                {
                    // error log
                    iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameInitialize,
                        cstrErrorFailedUpdateConfigFile);
                    return Return.retError;
                }
                //ローカルリポジトリパスを更新する
                if (!UpdateRepoLocalFile())
                {
                    // error log
                    iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameInitialize,
                        "UpdateRepoLocal failed");
                    // This failure path logs a literal message text instead of a named message
                    // field, but otherwise behaves like the other steps.
                    return Return.retError;
                }
                //設定ファイルに書き込む
                if (!UpdatePreferenceFile())
                {
                    // error log
                    iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameInitialize,
                        cstrErrorFailedUpdatePreferenceFile);
                    return Return.retError;
                }
            }


            // フォルダ詳細情報のエイリアステーブルを生成
            if (!CreateFolderAliasTable())
            {
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameInitialize,
                    cstrErrorCreateFolderAliasTable);
                // The alias table is built last, after every load and any write-back. It runs for
                // notification callers too, and is skipped only on the MT path that returned
                // earlier.
                return Return.retError;
            }

            iDssLog_.Info(cstrClassNameOptionManager, cstrMethodNameInitialize, cstrInfoMethodEnd);
            // Success means every step for the module type ran: only system info for MT, all but
            // the three writes for notification, and the full sequence for the rest.
            return Return.retSuccess;
        }
        // ■2010.10.13 OptionManagerのインターフェース更新対応 End
        #endregion

        #region "Method:CreateCache"
        /// <summary>
        /// CreateCache メソッド
        /// </summary>
        public Return CreateCache(out CacheOptionManager clsObj)
        {
            // One CacheOptionManager is shared by all calls and handed back through clsObj, so
            // callers edit a working copy of the profile rather than odProfileData directly.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameCreateCache, cstrInfoMethodStart);

            if (cacheOptionManager_ == null)
            {
                // The cache is created only when absent. Later calls reuse the same instance and
                // reload its profile, default data and mode below.
                cacheOptionManager_ = new CacheOptionManager();
            }

            // Without a loaded profile there is nothing to copy. clsObj is set to null and
            // retError returned, but the cache instance created above is kept.
            if (odProfileData == null)
            {
                clsObj = null;
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameCreateCache,
                    cstrErrorNullodProfileData);
                return Return.retError;
            }

            // Cloning and then reparsing OuterXml into a new XmlDocument gives the cache a
            // document with no link to odProfileData.XML. Edits in the cache stay out of the live
            // profile until ApplyCache copies them back.
            XmlNode xNode = odProfileData.XML.Clone();
            if (xNode == null)
            {
                clsObj = null;
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameCreateCache,
                    cstrErrorNullxNode);
                return Return.retError;
            }

            XmlDocument xDoc = new XmlDocument();
            xDoc.LoadXml(xNode.OuterXml);

            //プロファイルの参照
            cacheOptionManager_.odProfile = xDoc;
            // The default data gets its own detached copy in the same clone-and-reparse way, so
            // nothing done through the cache reaches odDefaultData.
            XmlDocument odDefaultData_local = new XmlDocument();
            odDefaultData_local.LoadXml(odDefaultData.XML.Clone().OuterXml);
            cacheOptionManager_.SetOdDefaultData(odDefaultData_local);
            // Initialize runs after both documents are set and receives the values Initialize
            // chose above. For the notification service that means model type 2 and system mode
            // typeTM.
            cacheOptionManager_.Initialize(uiModelType_, emSysMode_);
            // clsObj and cacheOptionManager_ are the same object, which is how ApplyCache later
            // sees the edits and events the caller made through clsObj.
            clsObj = cacheOptionManager_;

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameCreateCache, cstrInfoMethodEnd);
            return Return.retSuccess;
        }
        #endregion

        #region "Method:ApplyCache"
        /// <summary>
        /// ApplyCache メソッド
        /// </summary>
        public Return ApplyCache()
        {
            // Commits the working copy in order: replace the live profile, save it to the profile
            // file, raise the queued events, apply folder attribute changes, then clear the queue.
            // An early return skips every later step.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameApplyCache, cstrInfoMethodStart);

            // Calling this without a prior CreateCache, or after DeleteCache cleared the field,
            // returns retError and changes nothing.
            if (cacheOptionManager_ == null)
            {
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameApplyCache,
                    cstrErrorNullcacheOptionManager);
                return Return.retError;
            }

            // A cache whose profile document is null also returns retError, before odProfileData
            // is touched.
            XmlDocument xDocCache = cacheOptionManager_.odProfile;
            if (xDocCache == null)
            {
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameApplyCache,
                    cstrErrorNullxDocCache);
                return Return.retError;
            }

            // The live profile receives a clone, not the cache's own document, so further edits
            // through the cache do not leak into odProfileData before the next ApplyCache.
            odProfileData.XML = (XmlDocument)xDocCache.Clone();
            OptionXml odOptionXml = new OptionXml(strProfileName_);
            // If the save fails, retError is returned after odProfileData.XML has already been
            // replaced. No events are raised or cleared, so they remain queued for a later
            // ApplyCache.
            if (!odOptionXml.FileSave(odProfileData.XML))
            {
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameApplyCache,
                    cstrErrorFailedFileSave);
                return Return.retError;
            }

            //イベント発生
            foreach (OptionManagerEventArgs eventResult in cacheOptionManager_.arrEvent)
            {
                // Every queued event is passed to the handler in queue order, but only when a
                // handler is attached. With no handler the events are not raised, yet they are
                // still cleared at the end.
                if (eventHandler_ != null)
                {
                    //プロファイルの値が変更されたことを通知する
                    eventHandler_(this, eventResult);
                }
            }

            //カスタムフォルダの属性変更
            //FolderTypeチェック1/3
            FolderType folderType;
            // A second pass over the same events, after all notifications went out, handles folder
            // attributes. Only folder events whose operation is not DEL and that carry a post
            // object qualify; other data types are ignored.
            foreach (OptionManagerEventArgs eventResult in cacheOptionManager_.arrEvent)
            {
                // Set時は属性変更
                if (eventResult.uiDataType == (uint)DataType.typeCfgFdFolder
                    && eventResult.uiOperation != (uint)OperationType.typeDEL
                    && eventResult.clsPostObj != null)
                {
                    // 親が該当フォルダかどうか
                    GetParentOfCustomFolder((CfgFdFolder)eventResult.clsPostObj, out folderType);

                    // The range tests rely on the numeric order of FolderType members, so adding a
                    // member inside either range changes which folders qualify. Qualifying parents
                    // are RootFolder through DesignationSearch, DM_RootFolder through
                    // DM_DesignationSearch, a DM dictation tray only for folder uiType 1000 or
                    // more, and both download trays. For example, under DM_DictationTray a folder
                    // with uiType 5 is skipped and one with uiType 1000 proceeds.
                    if (((int)folderType >= (int)FolderType.RootFolder
                        && (int)folderType <= (int)FolderType.DesignationSearch)
                        || ((int)folderType >= (int)FolderType.DM_RootFolder
                        && (int)folderType <= (int)FolderType.DM_DesignationSearch)
                        || (folderType == FolderType.DM_DictationTray
                        && ((CfgFdFolder)eventResult.clsPostObj).uiType >= 1000)
                        || folderType == FolderType.DM_DownloadTray
                        || folderType == FolderType.TM_DownloadTray)
                    {
                        // root folder, 2nd level custom folder,
                        // designation search result, per author root, dictation tray
                        // download tray(TM/DM)

                        // 属性変更をする
                        if (CheckAccessFolderAttribute((CfgFdFolder)eventResult.clsPostObj))
                        {
                            // A failed attribute change is only logged, under the SetCfgFdFolder
                            // method name. It does not stop the loop or change the result.
                            if (!SetFolderAttribute((CfgFdFolder)eventResult.clsPostObj))
                            {
                                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgFdFolder,
                                    cstrErrorFailedSetFolderAttribute);
                            }
                        }
                    }
                }
            }

            // The queue is cleared only on this success path, so each event is raised once per
            // successful apply.
            cacheOptionManager_.ClearEvent();

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameApplyCache, cstrInfoMethodEnd);
            // retSuccess is returned even when some folder attribute changes failed, since those
            // failures are only logged.
            return Return.retSuccess;
        }
        #endregion

        #region "Method:DeleteCache"
        /// <summary>
        /// DeleteCache メソッド
        /// </summary>
        public void DeleteCache()
        {
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameDeleteCache, cstrInfoMethodStart);

            // Releases the cache's profile data and drops the reference, so the next CreateCache
            // builds a new instance. cacheOptionManager_ is used without a null check here, so
            // CreateCache must have run first.
            cacheOptionManager_.DelOdProfileData();
            cacheOptionManager_ = null;

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameDeleteCache, cstrInfoMethodEnd);
        }
        #endregion

        #region "Method:GetUsrWcMainWindow"
        /// <summary>
        /// GetUsrWcMainWindow メソッド
        /// </summary>
        public Return GetUsrWcMainWindow(out UsrWcMainWindow clsObj)
        {
            // The four window getters and GetUsrOtherSettings share one pattern. Each formats an
            // XPath with index 1 when uiModelType is 1 and 2 otherwise, fetches that node from
            // odAppliData, and wraps a detached copy of it in a new settings object.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameGetUsrWcMainWindow, cstrInfoMethodStart);

            if (odAppliData == null)
            {
                clsObj = null;
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameGetUsrWcMainWindow,
                    cstrErrorNullodAppliData);
                return Return.retError;
            }

            StringBuilder stBuilder = new StringBuilder();
            // Example: uiModelType 1 fills the placeholder with 1; uiModelType 2, and any other
            // value such as 0 or 3, fills it with 2.
            stBuilder.AppendFormat(strUsrMainWindowXPath,
                (uiModelType == 1u) ? 1 : 2);

            // If no node matches the formatted path, clsObj is set to null and retError is
            // returned.
            XmlNode xNode = odAppliData.getXmlNode(stBuilder.ToString());
            if (xNode == null)
            {
                clsObj = null;
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameGetUsrWcMainWindow,
                    cstrErrorNullxNode);
                return Return.retError;
            }

            XmlDocument xDoc = new XmlDocument();
            // Reparsing OuterXml detaches the node from odAppliData, so changes made through
            // clsObj do not alter the application data held here. Only the main window wrapper
            // also receives the model type, cast to ModuleType.
            xDoc.LoadXml(xNode.OuterXml);

            //メインウィンドウの参照
            clsObj = new UsrWcMainWindow(xDoc, (ModuleType)uiModelType);

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameGetUsrWcMainWindow, cstrInfoMethodEnd);
            return Return.retSuccess;
        }
        #endregion

        #region "Method:GetUsrWcTranscribeBar"
        /// <summary>
        /// GetUsrWcTranscribeBar メソッド
        /// </summary>
        public Return GetUsrWcTranscribeBar(out UsrWcTranscribeBar clsObj)
        {
            // Follows the GetUsrWcMainWindow steps with the transcribe bar path. The wrapper is
            // built from the XML alone, without the model type.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameGetUsrWcTranscribeBar, cstrInfoMethodStart);

            if (odAppliData == null)
            {
                clsObj = null;
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameGetUsrWcTranscribeBar,
                    cstrErrorNullodAppliData);
                return Return.retError;
            }

            StringBuilder stBuilder = new StringBuilder();
            // The index rule is the same: 1 for model type 1, 2 for every other value.
            stBuilder.AppendFormat(strUsrTranscribeBarXPath,
                (uiModelType == 1u) ? 1 : 2);

            XmlNode xNode = odAppliData.getXmlNode(stBuilder.ToString());
            if (xNode == null)
            {
                clsObj = null;
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameGetUsrWcTranscribeBar,
                    cstrErrorNullxNode);
                return Return.retError;
            }

            XmlDocument xDoc = new XmlDocument();
            // The transcribe bar gets a standalone document, so its edits stay separate from
            // odAppliData.
            xDoc.LoadXml(xNode.OuterXml);

            //トランスクライブバーの参照
            clsObj = new UsrWcTranscribeBar(xDoc);

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameGetUsrWcTranscribeBar, cstrInfoMethodEnd);
            return Return.retSuccess;
        }
        #endregion

        #region "Method:GetUsrWcPlaybackControlWindow"
        /// <summary>
        /// GetUsrWcPlaybackControlWindow メソッド
        /// </summary>
        public Return GetUsrWcPlaybackControlWindow(out UsrWcPlaybackControlWindow clsObj)
        {
            // Follows the same steps with the playback control window path. A null odAppliData or
            // a missing node gives clsObj null and retError.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameGetUsrWcPlaybackControlWindow, cstrInfoMethodStart);

            if (odAppliData == null)
            {
                clsObj = null;
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameGetUsrWcPlaybackControlWindow,
                    cstrErrorNullodAppliData);
                return Return.retError;
            }

            StringBuilder stBuilder = new StringBuilder();
            // Model type 1 selects index 1; anything else selects index 2.
            stBuilder.AppendFormat(strUsrPlaybackControlWindowXPath,
                (uiModelType == 1u) ? 1 : 2);

            XmlNode xNode = odAppliData.getXmlNode(stBuilder.ToString());
            if (xNode == null)
            {
                clsObj = null;
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameGetUsrWcPlaybackControlWindow,
                    cstrErrorNullxNode);
                return Return.retError;
            }

            XmlDocument xDoc = new XmlDocument();
            // The copy is detached before wrapping, so the playback window object cannot change
            // odAppliData through this document.
            xDoc.LoadXml(xNode.OuterXml);

            //再生コントロールウィンドウの参照
            clsObj = new UsrWcPlaybackControlWindow(xDoc);

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameGetUsrWcPlaybackControlWindow, cstrInfoMethodEnd);
            return Return.retSuccess;
        }
        #endregion

        #region "Method:GetUsrWcDirectrecordingWindow"
        /// <summary>
        /// GetUsrWcDirectrecordingWindow メソッド
        /// </summary>
        public Return GetUsrWcDirectrecordingWindow(out UsrWcDirectrecordingWindow clsObj)
        {
            // Follows the same steps with the direct recording window path, building the wrapper
            // without the model type.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameGetUsrWcDirectrecordingWindow, cstrInfoMethodStart);

            if (odAppliData == null)
            {
                clsObj = null;
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameGetUsrWcDirectrecordingWindow,
                    cstrErrorNullodAppliData);
                return Return.retError;
            }

            StringBuilder stBuilder = new StringBuilder();
            // As above, index 1 only for model type 1 and index 2 otherwise.
            stBuilder.AppendFormat(strUsrDirectrecordingWindowXPath,
                (uiModelType == 1u) ? 1 : 2);

            XmlNode xNode = odAppliData.getXmlNode(stBuilder.ToString());
            if (xNode == null)
            {
                clsObj = null;
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameGetUsrWcDirectrecordingWindow,
                    cstrErrorNullxNode);
                return Return.retError;
            }

            XmlDocument xDoc = new XmlDocument();
            // The reparsed document is independent of odAppliData, so the window object owns its
            // XML.
            xDoc.LoadXml(xNode.OuterXml);

            clsObj = new UsrWcDirectrecordingWindow(xDoc);

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameGetUsrWcDirectrecordingWindow, cstrInfoMethodEnd);
            return Return.retSuccess;
        }
        #endregion

        #region "Method:GetUsrOtherSettings"
        /// <summary>
        /// GetUsrOtherSettings メソッド
        /// </summary>
        public Return GetUsrOtherSettings(out UsrOtherSettings clsObj)
        {
            // Follows the same steps with the other settings path. A null odAppliData or a missing
            // node gives clsObj null and retError.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameGetUsrOtherSettings, cstrInfoMethodStart);

            if (odAppliData == null)
            {
                clsObj = null;
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameGetUsrOtherSettings,
                    cstrErrorNullodAppliData);
                return Return.retError;
            }

            StringBuilder stBuilder = new StringBuilder();
            // Index 1 for model type 1, index 2 for any other model type.
            stBuilder.AppendFormat(strUsrOtherSettingsXPath,
                (uiModelType == 1u) ? 1 : 2);

            XmlNode xNode = odAppliData.getXmlNode(stBuilder.ToString());
            if (xNode == null)
            {
                clsObj = null;
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameGetUsrOtherSettings,
                    cstrErrorNullxNode);
                return Return.retError;
            }

            XmlDocument xDoc = new XmlDocument();
            // The settings object receives a standalone copy of the matched node.
            xDoc.LoadXml(xNode.OuterXml);

            //その他の設定の参照
            clsObj = new UsrOtherSettings(xDoc);

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameGetUsrOtherSettings, cstrInfoMethodEnd);
            return Return.retSuccess;
        }
        #endregion

        #region "Method:GetSystemInfo"
        /// <summary>
        /// GetSystemInfo メソッド
        /// </summary>
        public Return GetSystemInfo(out OdSystemInfo clsObj)
        {
            // Returns _odSystemInfo as held, without building a new object. The call fails with
            // clsObj null whenever that field is null.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameGetSystemInfo, cstrInfoMethodStart);

            if (_odSystemInfo == null)
            {
                clsObj = null;
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameGetSystemInfo,
                    cstrErrorNullodSystemInfo);
                return Return.retError;
            }

            //システム情報の参照
            clsObj = _odSystemInfo;

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameGetSystemInfo, cstrInfoMethodEnd);
            return Return.retSuccess;
        }
        #endregion

        #region "Method:SetCfgIdAuthorIdentifier"
        /// <summary>
        /// SetCfgIdAuthorIdentifier メソッド
        /// </summary>
        public new Return SetCfgIdAuthorIdentifier(CfgIdAuthorIdentifier clsObj)
        {
            // The Set* methods below hide the base setters with new rather than override them. A
            // call through a base-typed reference runs only the base setter and skips the file
            // save done here. Each calls the base setter of the same name and then saves the whole
            // odProfileData.XML document to the file named by strProfileName_.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgIdAuthorIdentifier, cstrInfoMethodStart);

            Return res = base.SetCfgIdAuthorIdentifier(clsObj);
            if (res == Return.retError)
            {
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgIdAuthorIdentifier,
                    cstrErrorFailedSetCfgIdAuthorIdentifier);
                return Return.retError;
            }

            // The save runs only after the base setter succeeded. If the save fails, retError is
            // returned although the base change already took effect, so the profile in memory and
            // the file can differ until the next successful save.
            OptionXml odOptionXml = new OptionXml(strProfileName_);
            if (!odOptionXml.FileSave(odProfileData.XML))
            {
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgIdAuthorIdentifier,
                    cstrErrorFailedFileSave);
                return Return.retError;
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgIdAuthorIdentifier, cstrInfoMethodEnd);
            return Return.retSuccess;
        }
        #endregion

        #region "Method:SetCfgIdTranscriptionistIdentifier"
        /// <summary>
        /// SetCfgIdTranscriptionistIdentifier メソッド
        /// </summary>
        public new Return SetCfgIdTranscriptionistIdentifier(CfgIdTranscriptionistIdentifier clsObj)
        {
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgIdTranscriptionistIdentifier,
                cstrInfoMethodStart);

            // A base failure returns at once, before any file is written.
            Return res = base.SetCfgIdTranscriptionistIdentifier(clsObj);
            if (res == Return.retError)
            {
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgIdTranscriptionistIdentifier,
                    cstrErrorFailedSetCfgIdTranscriptionistIdentifier);
                return Return.retError;
            }

            // The whole profile document is written, not just the transcriptionist part, so other
            // unsaved profile changes go to the file as well.
            OptionXml odOptionXml = new OptionXml(strProfileName_);
            if (!odOptionXml.FileSave(odProfileData.XML))
            {
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgIdTranscriptionistIdentifier,
                    cstrErrorFailedFileSave);
                return Return.retError;
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgIdTranscriptionistIdentifier,
                cstrInfoMethodEnd);
            return Return.retSuccess;
        }
        #endregion

        #region "Method:SetCfgMnLogging"
        /// <summary>
        /// SetCfgMnLogging メソッド
        /// </summary>
        public new Return SetCfgMnLogging(CfgMnLogging clsObj)
        {
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgMnLogging, cstrInfoMethodStart);

            // The base setter runs first; only its retError result stops the call, so any other
            // return value counts as success.
            Return res = base.SetCfgMnLogging(clsObj);
            if (res == Return.retError)
            {
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgMnLogging,
                    cstrErrorFailedSetCfgMnLogging);
                return Return.retError;
            }

            // A new OptionXml is built for each save from the same profile name, so every setter
            // writes to the same file.
            OptionXml odOptionXml = new OptionXml(strProfileName_);
            if (!odOptionXml.FileSave(odProfileData.XML))
            {
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgMnLogging,
                    cstrErrorFailedFileSave);
                return Return.retError;
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgMnLogging, cstrInfoMethodEnd);
            return Return.retSuccess;
        }
        #endregion

        #region "Method:SetCfgMnSoftwareUpdate"
        public new Return SetCfgMnSoftwareUpdate(CfgMnSoftwareUpdate clsObj)
        {
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgMnSoftwareUpdate, cstrInfoMethodStart);

            // Same order as the other setters: base setter, then full profile save, with retError
            // from either step ending the call.
            Return res = base.SetCfgMnSoftwareUpdate(clsObj);
            if (res == Return.retError)
            {
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgMnSoftwareUpdate,
                    cstrErrorFailedSetCfgMnSoftwareUpdate);
                return Return.retError;
            }

            // Like every setter here, this raises no change event; only SetCfgFdFolder and
            // SetCfgWfGeneral notify the handler.
            OptionXml odOptionXml = new OptionXml(strProfileName_);
            if (!odOptionXml.FileSave(odProfileData.XML))
            {
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgMnSoftwareUpdate,
                    cstrErrorFailedFileSave);
                return Return.retError;
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgMnSoftwareUpdate, cstrInfoMethodEnd);
            return Return.retSuccess;
        }
        #endregion

        #region "Method:SetCfgMnFirmwareUpdate"
        /// <summary>
        /// SetCfgMnFirmwareUpdate メソッド
        /// </summary>
        public new Return SetCfgMnFirmwareUpdate(CfgMnFirmwareUpdate clsObj)
        {
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgMnFirmwareUpdate, cstrInfoMethodStart);

            // The base setter runs first; its failure skips the save.
            Return res = base.SetCfgMnFirmwareUpdate(clsObj);
            if (res == Return.retError)
            {
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgMnFirmwareUpdate,
                    cstrErrorFailedSetCfgMnFirmwareUpdate);
                return Return.retError;
            }

            // The full profile document is written to the file named by strProfileName_.
            OptionXml odOptionXml = new OptionXml(strProfileName_);
            if (!odOptionXml.FileSave(odProfileData.XML))
            {
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgMnFirmwareUpdate,
                    cstrErrorFailedFileSave);
                return Return.retError;
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgMnFirmwareUpdate, cstrInfoMethodEnd);
            return Return.retSuccess;
        }
        #endregion

        #region "Method:SetCfgMnDeviceDetector"
        /// <summary>
        /// SetCfgMnDeviceDetector メソッド
        /// </summary>
        public new Return SetCfgMnDeviceDetector(CfgMnDeviceDetector clsObj)
        {
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgMnDeviceDetector, cstrInfoMethodStart);

            // Base update first, then the profile file save; either failure returns retError.
            Return res = base.SetCfgMnDeviceDetector(clsObj);
            if (res == Return.retError)
            {
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgMnDeviceDetector,
                    cstrErrorFailedSetCfgMnDeviceDetector);
                return Return.retError;
            }

            // The save covers the whole profile document, so earlier unsaved profile changes are
            // written together with this one.
            OptionXml odOptionXml = new OptionXml(strProfileName_);
            if (!odOptionXml.FileSave(odProfileData.XML))
            {
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgMnDeviceDetector,
                    cstrErrorFailedFileSave);
                return Return.retError;
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgMnDeviceDetector, cstrInfoMethodEnd);
            return Return.retSuccess;
        }
        #endregion

        #region "Method:SetCfgMnPermission"
        /// <summary>
        /// SetCfgMnPermission メソッド
        /// </summary>
        public new Return SetCfgMnPermission(CfgMnPermission clsObj)
        {
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgMnPermission, cstrInfoMethodStart);

            // A base failure returns retError without touching the file.
            Return res = base.SetCfgMnPermission(clsObj);
            if (res == Return.retError)
            {
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgMnPermission,
                    cstrErrorFailedSetCfgMnPermission);
                return Return.retError;
            }

            // The save runs only after the base setter succeeded.
            OptionXml odOptionXml = new OptionXml(strProfileName_);
            if (!odOptionXml.FileSave(odProfileData.XML))
            {
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgMnPermission,
                    cstrErrorFailedFileSave);
                return Return.retError;
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgMnPermission, cstrInfoMethodEnd);
            return Return.retSuccess;
        }
        #endregion

        #region "Method:SetCfgMnWorkgroup"
        public new Return SetCfgMnWorkgroup(CfgMnWorkgroup clsObj)
        {
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgMnWorkgroup, cstrInfoMethodStart);

            // Same base-then-save order, with no change event raised.
            Return res = base.SetCfgMnWorkgroup(clsObj);
            if (res == Return.retError)
            {
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgMnWorkgroup,
                    cstrErrorFailedSetCfgMnWorkgroup);
                return Return.retError;
            }

            // The profile document passed to the save is read through OdProfileData here.
            OptionXml odOptionXml = new OptionXml(strProfileName_);
            if (!odOptionXml.FileSave(OdProfileData.XML))
            {
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgMnWorkgroup,
                    cstrErrorFailedFileSave);
                return Return.retError;
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgMnWorkgroup, cstrInfoMethodEnd);
            return Return.retSuccess;
        }
        #endregion

        #region "Method:SetCfgMnViewableOptions"
        public new Return SetCfgMnViewableOptions(CfgMnViewableOptions clsObj)
        {
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgMnViewableOptions, cstrInfoMethodStart);

            // The base setter's retError ends the call before the save.
            Return res = base.SetCfgMnViewableOptions(clsObj);
            if (res == Return.retError)
            {
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgMnViewableOptions,
                    cstrErrorFailedSetCfgMnWorkgroup);
                return Return.retError;
            }

            // The document to save is again read through OdProfileData.
            OptionXml odOptionXml = new OptionXml(strProfileName_);
            if (!odOptionXml.FileSave(OdProfileData.XML))
            {
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgMnViewableOptions,
                    cstrErrorFailedFileSave);
                return Return.retError;
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgMnViewableOptions, cstrInfoMethodEnd);
            return Return.retSuccess;
        }
        #endregion

        #region "Method:SetCfgFdFolderDesign"
        public new Return SetCfgFdFolderDesign(CfgFdFolderDesign clsObj)
        {
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgFdFolderDesign, cstrInfoMethodStart);

            // Base setter first; its retError skips the save.
            Return res = base.SetCfgFdFolderDesign(clsObj);
            if (res == Return.retError)
            {
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgFdFolderDesign,
                    cstrErrorFailedSetCfgFdFolderDesign);
                return Return.retError;
            }

            // The whole profile is rewritten after the folder design change.
            OptionXml odOptionXml = new OptionXml(strProfileName_);
            if (!odOptionXml.FileSave(odProfileData.XML))
            {
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgFdFolderDesign,
                    cstrErrorFailedFileSave);
                return Return.retError;
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgFdFolderDesign, cstrInfoMethodEnd);
            return Return.retSuccess;
        }
        #endregion

        #region "Method:setCfgFdRootFolder"
        public new Return SetCfgFdRootFolder(CfgFdRootFolder clsObj)
        {
            iDssLog_.Debug(cstrClassNameOptionManager, "SetCfgFdRootFolder", cstrInfoMethodStart);

            // The log and error texts here are literal strings, not named message fields.
            Return res = base.SetCfgFdRootFolder(clsObj);
            if (res == Return.retError)
            {
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, "SetCfgFdRootFolder",
                    "SetCfgFdRootFolder is failed");
                return Return.retError;
            }

            // The profile is saved only after the base root folder update succeeded.
            OptionXml odOptionXml = new OptionXml(strProfileName_);
            if (!odOptionXml.FileSave(odProfileData.XML))
            {
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, "SetCfgFdRootFolder",
                    cstrErrorFailedFileSave);
                return Return.retError;
            }

            iDssLog_.Debug(cstrClassNameOptionManager, "SetCfgFdRootFolder", cstrInfoMethodEnd);
            return Return.retSuccess;
        }
        #endregion

        #region "Method:ReplacePersonalFolder2RootFolder_All"
        public Return ReplacePersonalFolder2RootFolder_All(bool compulsory)
        {
            iDssLog_.Debug(cstrClassNameOptionManager, "ReplacePersonalFolder2RootFolder_All", cstrInfoMethodStart);

            // Unlike the other wrappers, this calls an overload that takes odProfileData by ref,
            // so that overload may replace the profile object before it is saved below. The
            // compulsory flag is passed through unchanged.
            Return res = ReplacePersonalFolder2RootFolder_All(ref odProfileData, compulsory);
            if (res == Return.retError)
            {
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, "ReplacePersonalFolder2RootFolder_All",
                    "ReplacePersonalFolder2RootFolder_All is failed");
                return Return.retError;
            }

            // The save uses odProfileData as it stands after the ref call, so a replaced profile
            // object is the one written.
            OptionXml odOptionXml = new OptionXml(strProfileName_);
            if (!odOptionXml.FileSave(odProfileData.XML))
            {
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, "ReplacePersonalFolder2RootFolder_All",
                    cstrErrorFailedFileSave);
                return Return.retError;
            }

            iDssLog_.Debug(cstrClassNameOptionManager, "ReplacePersonalFolder2RootFolder_All", cstrInfoMethodEnd);
            return Return.retSuccess;
        }
        #endregion

        #region "Method:ReplaceRootFolder2PersonalFolder_All"
        public new Return ReplaceRootFolder2PersonalFolder_All()
        {
            iDssLog_.Debug(cstrClassNameOptionManager, "ReplaceRootFolder2PersonalFolder_All", cstrInfoMethodStart);

            // The base replacement runs first; a retError result skips the save.
            Return res = base.ReplaceRootFolder2PersonalFolder_All();
            if (res == Return.retError)
            {
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, "ReplaceRootFolder2PersonalFolder_All",
                    "ReplaceRootFolder2PersonalFolder_All is failed");
                return Return.retError;
            }

            // The whole profile is written after the replacement.
            OptionXml odOptionXml = new OptionXml(strProfileName_);
            if (!odOptionXml.FileSave(odProfileData.XML))
            {
                // error log
                iDssLog_.Error(cstrClassNameOptionManager, "ReplaceRootFolder2PersonalFolder_All",
                    cstrErrorFailedFileSave);
                return Return.retError;
            }

            iDssLog_.Debug(cstrClassNameOptionManager, "ReplaceRootFolder2PersonalFolder_All", cstrInfoMethodEnd);
            return Return.retSuccess;
        }
        #endregion

        #region "Method:SetCfgFdFolder"
        /// <summary>
        /// SetCfgFdFolder メソッド
        /// </summary>
        public new Return SetCfgFdFolder(CfgFdFolder clsObj)
        {
            // The one-argument form always asks for the folder attribute change by passing true.
            return SetCfgFdFolder(clsObj, true);
        }
        /// <summary>
        /// SetCfgFdFolder メソッド
        /// </summary>
        /// <remarks>2010.08.16 DSS3.0Track カスタムフォルダの属性変更対応：エラーハンドリング改修対応</remarks>
        public Return SetCfgFdFolder(CfgFdFolder clsObj, bool blnSaveAttribute)
        {
            // The order matters. The current folder is read before the base setter overwrites it,
            // so the event below can carry both the old and the new state.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgFdFolder, cstrInfoMethodStart);

            CfgFdFolder odPreFolder;
            //変更前オブジェクトの取得
            Return res = GetCfgFdFolder(clsObj.uiType, out odPreFolder);
            // If the current folder for clsObj.uiType cannot be read, the call returns retError
            // and nothing is changed or saved.
            if (res == Return.retError)
            {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgFdFolder,
                    cstrErrorFailedGetCfgFdFolder);
                return Return.retError;
            }


            // blnSaveAttributeの判定で処理判断
            // false:DelDirectoryで呼び出された場合(属性変更処理が必要でない場合)

            res = base.SetCfgFdFolder(clsObj);
            // A base failure returns retError after the old folder was read but before any
            // attribute change or save.
            if (res == Return.retError)
            {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgFdFolder,
                    cstrErrorFailedSetCfgFdFolder);
                return Return.retError;
            }

            // The attribute change needs CheckAccessFolderAttribute to accept the folder and
            // blnSaveAttribute to be true. Its failure is only logged and the save still follows.
            // Unlike ApplyCache, no parent folder type filter applies here.
            if (CheckAccessFolderAttribute(clsObj))
            {
                if (blnSaveAttribute)
                {
                    if (!SetFolderAttribute(clsObj))
                    {
                        iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgFdFolder,
                        cstrErrorFailedSetFolderAttribute);
                    }
                }
            }

            // The profile is saved after the attribute step, whether or not that step ran or
            // succeeded.
            OptionXml odOptionXml = new OptionXml(strProfileName_);
            if (!odOptionXml.FileSave(odProfileData.XML))
            {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgFdFolder,
                    cstrErrorFailedFileSave);
                return Return.retError;
            }

            // One SET event carrying the folder before and after the change is raised only after a
            // successful save and only with a handler attached. Every earlier failure returns
            // without an event.
            if (eventHandler_ != null)
            {
                //プロファイルの値が変更されたことを通知する
                OptionManagerEventArgs clsEvent = new OptionManagerEventArgs();
                clsEvent.uiOperation = (uint)OperationType.typeSET;
                clsEvent.uiDataType = (uint)DataType.typeCfgFdFolder;
                clsEvent.clsPreObj = odPreFolder;
                clsEvent.clsPostObj = clsObj;

                eventHandler_(this, clsEvent);
            }

            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgFdFolder, cstrInfoMethodEnd);
            return Return.retSuccess;
        }
        #endregion

        #region "Method:SetCfgWfGeneral"
        /// <summary>
        /// SetCfgWfGeneral メソッド
        /// </summary>
        /// <remarks>2010.08.16 DSS3.0Track 無音挿入タグの検出対応</remarks>
        public new Return SetCfgWfGeneral(CfgWfGeneral clsObj)
        {
            // Same shape as SetCfgFdFolder without the attribute step. The general workflow
            // settings are read first so the event can carry them as the pre object.
            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgWfGeneral, cstrInfoMethodStart);

            CfgWfGeneral odPreGeneral;
            //変更前オブジェクトの取得
            Return res = GetCfgWfGeneral(out odPreGeneral);
            // If the current settings cannot be read, the call returns retError before anything is
            // changed.
            if (res == Return.retError)
            {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgWfGeneral,
                    cstrErrorFailedGetCfgWfGeneral);
                return Return.retError;
            }

            // The base setter runs only after the old settings were captured; its failure returns
            // retError without a save.
            res = base.SetCfgWfGeneral(clsObj);
            if (res == Return.retError)
            {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgWfGeneral,
                    cstrErrorFailedSetCfgWfGeneral);
                return Return.retError;
            }

            // The whole profile is saved before any handler is told about the change.
            OptionXml odOptionXml = new OptionXml(strProfileName_);
            if (!odOptionXml.FileSave(odProfileData.XML))
            {
                iDssLog_.Error(cstrClassNameOptionManager, cstrMethodNameSetCfgWfGeneral,
                    cstrErrorFailedFileSave);
                return Return.retError;
            }

            // The event is raised only after a successful save and only when a handler is
            // attached, with the old settings as the pre object and clsObj as the post object.
            if (eventHandler_ != null)
            {
                //プロファイルの値が変更されたことを通知する
                OptionManagerEventArgs clsEvent = new OptionManagerEventArgs();
                clsEvent.uiOperation = (uint)OperationType.typeSET;
                clsEvent.uiDataType = (uint)DataType.typeCfgWfGeneral;
                clsEvent.clsPreObj = odPreGeneral;
                clsEvent.clsPostObj = clsObj;

                eventHandler_(this, clsEvent);
            }


            iDssLog_.Debug(cstrClassNameOptionManager, cstrMethodNameSetCfgWfGeneral, cstrInfoMethodEnd);
            // retSuccess here means the base update and the save both succeeded; whether a handler
            // was called does not affect it.
            return Return.retSuccess;
        }
        #endregion
        #endregion
    }
}

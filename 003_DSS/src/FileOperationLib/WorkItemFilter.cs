/*
 * Decides whether a work item passes a set of column filters built from a user-defined list view
 * setting. Initialize looks up known column keys in the setting's cntItems, builds a typed filter
 * for each one found, and keeps it only when its FilterType is not NoFilter, also raising
 * enableFilter. IsFiltering then runs each kept filter against the matching work item property in
 * a fixed order, returning false at the first rejection and true when all pass or none were kept.
 * The folder type stored at initialization picks which delivery record the receiver and sent-date
 * checks read, and folderPathToNameTable maps directories to display names for the
 * original-location check.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DSS.DictationLib;
using DSS.FolderLib;
using DSS.DssFormat ;

namespace DSS.FileOperationLib
{
    /// <summary>
    /// 指定された条件に一致するワークアイテムかどうかを判定する機能を提供します。
    /// </summary>
    internal sealed class WorkItemFilter
    {
        /// <summary>
        /// このクラスの名前を示します。
        /// </summary>
        private const string className = "WorkItemFilter";
        /// <summary>
        /// キーとなる列名を示します。
        /// </summary>
        private const string keyLocationStatus = "location_status";
        /// <summary>
        /// Initialize reads column settings from cntItems by these exact strings, so changing the
        /// text of a key changes which setting, if any, a filter is built from.
        /// </summary>
        private const string keyIconStatus = "Icon Status";
        private const string keyVoiceRecognition = "voice_recognition";
        private const string keyPriortyLevel = "priority_level";
        private const string keyPriorty = "priority";
        private const string keyEncrypted = "encrypted";
        private const string keyInstructionComment = "instruction_comment";
        private const string keyLocked = "locked";
        private const string keyFileName = "file_name";
        private const string keyJobNumber = "job_number";
        private const string keyOriginalLocation = "original_location";
        private const string keyDepartment = "Department";
        private const string keyAuthor = "author";
        private const string keyWorkType = "work_type";
        private const string keyCreatedDate = "created";
        private const string keyCompletedDate = "completed";
        private const string keyDownloadedDate = "downloaded";
        private const string keyDeletedDate = "deleted_date";
        private const string keyBackupedDate = "backuped_date";
        private const string keyTranscriptionist = "transcriptionist";
        private const string keyTargeted = "targeted";
        private const string keyTranscriptionStart = "transcription_started";
        private const string keyTranscriptionCompleted = "transcription_completed";
        private const string keyProcessStatus = "process_status";
        private const string keyComment = "comment";
        private const string keyLength = "length";
        private const string keyFileSize = "file_size";
        /// <summary>
        /// Formatted with a 1-based index in Initialize: loop index 0 gives label_of_option_item1
        /// and index 9 gives label_of_option_item10, matching optionItemIdFilter slots 0 to 9.
        /// </summary>
        private const string keyOptionItem_Format = "label_of_option_item{0}";
        private const string keyDocument = "document";
        private const string keyDictation = "dictation";
        private const string keyFileFormat = "file_format";
        private const string keyAudioFormat = "audio_format";
        private const string keySender = "sender";
        private const string keyReceiver = "receiver";
        private const string keySentDate = "sent_date";
        private const string keyReceivedDate = "received_date";
        private const string keyForwardedDate = "forworded";
        private const string keyLocation = "location";
        private const string keyDssLicense = "dss_license";

        /// <summary>
        /// Each filter field stays null unless Initialize found its key and the built filter's
        /// FilterType was not NoFilter; IsFiltering skips every null filter, so an unset column
        /// never rejects an item.
        /// </summary>
        private WorkItemNumericFilter priortyLevelFilter;
        private WorkItemPriorityFilter priortyFilter;
        private WorkItemBooleanFilter lockedFilter;
        private WorkItemBooleanFilter encryptedFilter;
        private WorkItemBooleanFilter instructionCommentFilter;
        private WorkItemTextFilter2 fileNameFilter;
        private WorkItemTextFilter2 authorFilter;
        private WorkItemTextFilter2 workTypeFilter;
        private WorkItemDateTimeFilter createdDateFilter;
        private WorkItemDateTimeFilter completedDateFilter;
        private WorkItemDateTimeFilter downloadedDateFilter;
        private WorkItemDateTimeFilter deletedDateFilter;
        private WorkItemDateTimeFilter backupedDateFilter;
        private WorkItemTextFilter2 transcriptionistFilter;
        private WorkItemDateTimeFilter targetedDateFilter;
        private WorkItemDateTimeFilter transcriptionStartDateFilter;
        private WorkItemDateTimeFilter transcriptionCompletedDateFilter;
        private WorkItemProcessStatusFilter processStatusFilter;
        private WorkItemTextFilter2 commentFilter;
        private WorkItemNumericFilter lengthFilter;
        private WorkItemNumericFilter fileSizeFilter;
        private WorkItemDateTimeFilter forwardedDateFilter;

        private WorkItemBooleanFilter locationStatusFilter;
        private WorkItemTextFilter2 documentFilter;
        private WorkItemTextFilter2 folderFilter;
        private WorkItemTextFilter2 extensionFilter;
        private WorkItemAudioFormatFilter audioFormatFilter;
        private WorkItemTextFilter2 originalFolderFilter;
        /// <summary>
        /// Receiver and sender use WorkItemTextFilter rather than WorkItemTextFilter2, and are
        /// tested against each recipient display name or profile name of a delivery record instead
        /// of one work item property.
        /// </summary>
        private WorkItemTextFilter receiverFilter;
        private WorkItemDateTimeFilter sentDateFilter;
        private WorkItemLicenseFilter licenseFilter;
        private WorkItemTextFilter senderFilter;
        private WorkItemDateTimeFilter receivedDateFilter;
        private WorkItemNumericFilter jobNumberFilter;

        /// <summary>
        /// Set only by Initialize after its null and empty guard passes; IsFiltering reads it to
        /// choose between SendReservationInfo and LastSentInfo for the receiver and sent-date
        /// checks.
        /// </summary>
        private FolderType folderType;
        /// <summary>
        /// Becomes true as soon as any filter is kept and is never cleared here; while false,
        /// IsFiltering accepts every non-null work item without running any check.
        /// </summary>
        private bool enableFilter;

        /// <summary>
        /// Slot i holds the filter for option item i+1 and is compared with the Id of the i-th
        /// entry of the work item's OptionItemData; a null slot means that option position is not
        /// checked.
        /// </summary>
        private WorkItemTextFilter2[] optionItemIdFilter = new WorkItemTextFilter2[10];

        /// <summary>
        /// Keys are expected as lowercased directory paths, because GetOriginalLocationFolderName
        /// lowercases the directory before looking it up; the three-argument constructor replaces
        /// this empty table with the caller's dictionary object.
        /// </summary>
        private Dictionary<string, string> folderPathToNameTable = new Dictionary<string, string>();

        /// <summary>
        /// WorkItemFilter クラスの新しいインスタンスを初期化します。
        /// </summary>
        internal WorkItemFilter()
        {
        }

        /// <summary>
        /// WorkItemFilter クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="opt">項目名とフィルタの関係を取得するためのユーザ定義リスト</param>
        internal WorkItemFilter(OptionManagement.UsrWcMainWindowListView opt)
        {
            // FolderType.Unknown is not one of the outgoing folder cases in IsFiltering, so
            // receiver and sent-date checks built by this constructor read LastSentInfo.
            this.Initialize(opt, FolderType.Unknown);
        }

        /// <summary>
        /// WorkItemFilter クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="opt">項目名とフィルタの関係を取得するためのユーザ定義リスト</param>
        internal WorkItemFilter(OptionManagement.UsrWcMainWindowListView opt, FolderType type)
        {
            // The folder type given here decides which delivery record the receiver and sent-date
            // filters examine later.
            this.Initialize(opt, type);
        }

        internal WorkItemFilter(OptionManagement.UsrWcMainWindowListView opt, FolderType type, Dictionary<string, string> folderPathToNameTable)
        {
            // Stored before Initialize so the name table is in place even when Initialize returns
            // early for an empty setting.
            this.folderPathToNameTable = folderPathToNameTable;

            this.Initialize(opt, type);
        }

        /// <summary>
        /// WorkItemFilter クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="opt">項目名とフィルタの関係を取得するためのユーザ定義リスト</param>
        internal void Initialize(OptionManagement.UsrWcMainWindowListView opt, FolderType type)
        {
            // An absent or empty setting leaves every filter null, enableFilter false and
            // folderType at its default, so IsFiltering later accepts any non-null work item.
            if (opt == null || opt.cntItems == null || opt.cntItems.Count == 0)
            {
                return;
            }

            // Stored only once the guard has passed; nothing else in the class changes it
            // afterwards.
            folderType = type;

            // An exception while building any filter jumps to the catch below, so the remaining
            // keys are not read while filters already kept, and enableFilter, stay set.
            try
            {
                if (opt.cntItems.ContainsKey(keyPriortyLevel))
                {
                    // Every column follows the same pattern: cast the cntItems entry to
                    // UsrWcMainWindowListItem, build the typed filter from it, and keep the filter
                    // only when its FilterType is not NoFilter; an entry of another type makes the
                    // cast throw, which the catch logs.
                    WorkItemNumericFilter tmpfilter
                        = new WorkItemNumericFilter((OptionManagement.UsrWcMainWindowListItem)opt.cntItems[keyPriortyLevel]);

                    if (tmpfilter.FilterType != FILTER_TYPE.NoFilter)
                    {
                        this.priortyLevelFilter = tmpfilter;
                        this.enableFilter = true;
                    }
                }
                // Priority is a separate filter from priority level; IsFiltering feeds it
                // PriorityStatus while the level filter gets the numeric PriorityLevel.
                if (opt.cntItems.ContainsKey(keyPriorty))
                {
                    WorkItemPriorityFilter tmpfilter
                        = new WorkItemPriorityFilter((OptionManagement.UsrWcMainWindowListItem)opt.cntItems[keyPriorty]);

                    if (tmpfilter.FilterType != FILTER_TYPE.NoFilter)
                    {
                        this.priortyFilter = tmpfilter;
                        this.enableFilter = true;
                    }
                }
                // Locked, encrypted and instruction comment are boolean filters; IsFiltering hands
                // them a true or false derived from the work item.
                if (opt.cntItems.ContainsKey(keyLocked))
                {
                    WorkItemBooleanFilter tmpfilter
                        = new WorkItemBooleanFilter((OptionManagement.UsrWcMainWindowListItem)opt.cntItems[keyLocked]);

                    if (tmpfilter.FilterType != FILTER_TYPE.NoFilter)
                    {
                        this.lockedFilter = tmpfilter;
                        this.enableFilter = true;
                    }
                }
                if (opt.cntItems.ContainsKey(keyEncrypted))
                {
                    WorkItemBooleanFilter tmpfilter
                        = new WorkItemBooleanFilter((OptionManagement.UsrWcMainWindowListItem)opt.cntItems[keyEncrypted]);

                    if (tmpfilter.FilterType != FILTER_TYPE.NoFilter)
                    {
                        this.encryptedFilter = tmpfilter;
                        this.enableFilter = true;
                    }
                }
                if (opt.cntItems.ContainsKey(keyInstructionComment))
                {
                    WorkItemBooleanFilter tmpfilter
                        = new WorkItemBooleanFilter((OptionManagement.UsrWcMainWindowListItem)opt.cntItems[keyInstructionComment]);

                    if (tmpfilter.FilterType != FILTER_TYPE.NoFilter)
                    {
                        this.instructionCommentFilter = tmpfilter;
                        this.enableFilter = true;
                    }
                }
                // File name, author and work type use WorkItemTextFilter2 and are later compared
                // with FileName, AuthorID and WorkTypeID respectively.
                if (opt.cntItems.ContainsKey(keyFileName))
                {
                    WorkItemTextFilter2 tmpfilter
                        = new WorkItemTextFilter2((OptionManagement.UsrWcMainWindowListItem)opt.cntItems[keyFileName]);

                    if (tmpfilter.FilterType != FILTER_TYPE.NoFilter)
                    {
                        this.fileNameFilter = tmpfilter;
                        this.enableFilter = true;
                    }
                }
                if (opt.cntItems.ContainsKey(keyAuthor))
                {
                    WorkItemTextFilter2 tmpfilter
                        = new WorkItemTextFilter2((OptionManagement.UsrWcMainWindowListItem)opt.cntItems[keyAuthor]);

                    if (tmpfilter.FilterType != FILTER_TYPE.NoFilter)
                    {
                        this.authorFilter = tmpfilter;
                        this.enableFilter = true;
                    }
                }
                if (opt.cntItems.ContainsKey(keyWorkType))
                {
                    WorkItemTextFilter2 tmpfilter
                        = new WorkItemTextFilter2((OptionManagement.UsrWcMainWindowListItem)opt.cntItems[keyWorkType]);

                    if (tmpfilter.FilterType != FILTER_TYPE.NoFilter)
                    {
                        this.workTypeFilter = tmpfilter;
                        this.enableFilter = true;
                    }
                }
                // The date columns below each become a WorkItemDateTimeFilter that IsFiltering
                // applies to one date property of the work item.
                if (opt.cntItems.ContainsKey(keyCreatedDate))
                {
                    WorkItemDateTimeFilter tmpfilter
                        = new WorkItemDateTimeFilter((OptionManagement.UsrWcMainWindowListItem)opt.cntItems[keyCreatedDate]);

                    if (tmpfilter.FilterType != FILTER_TYPE.NoFilter)
                    {
                        this.createdDateFilter = tmpfilter;
                        this.enableFilter = true;
                    }
                }
                if (opt.cntItems.ContainsKey(keyCompletedDate))
                {
                    WorkItemDateTimeFilter tmpfilter
                        = new WorkItemDateTimeFilter((OptionManagement.UsrWcMainWindowListItem)opt.cntItems[keyCompletedDate]);

                    if (tmpfilter.FilterType != FILTER_TYPE.NoFilter)
                    {
                        this.completedDateFilter = tmpfilter;
                        this.enableFilter = true;
                    }
                }
                if (opt.cntItems.ContainsKey(keyDownloadedDate))
                {
                    WorkItemDateTimeFilter tmpfilter
                        = new WorkItemDateTimeFilter((OptionManagement.UsrWcMainWindowListItem)opt.cntItems[keyDownloadedDate]);

                    if (tmpfilter.FilterType != FILTER_TYPE.NoFilter)
                    {
                        this.downloadedDateFilter = tmpfilter;
                        this.enableFilter = true;
                    }
                }
                if (opt.cntItems.ContainsKey(keyDeletedDate))
                {
                    WorkItemDateTimeFilter tmpfilter
                        = new WorkItemDateTimeFilter((OptionManagement.UsrWcMainWindowListItem)opt.cntItems[keyDeletedDate]);

                    if (tmpfilter.FilterType != FILTER_TYPE.NoFilter)
                    {
                        this.deletedDateFilter = tmpfilter;
                        this.enableFilter = true;
                    }
                }
                if (opt.cntItems.ContainsKey(keyBackupedDate))
                {
                    WorkItemDateTimeFilter tmpfilter
                        = new WorkItemDateTimeFilter((OptionManagement.UsrWcMainWindowListItem)opt.cntItems[keyBackupedDate]);

                    if (tmpfilter.FilterType != FILTER_TYPE.NoFilter)
                    {
                        this.backupedDateFilter = tmpfilter;
                        this.enableFilter = true;
                    }
                }
                // Later compared with the transcriptionist's UserName, or with an empty string
                // when the work item has no transcriptionist.
                if (opt.cntItems.ContainsKey(keyTranscriptionist))
                {
                    WorkItemTextFilter2 tmpfilter
                        = new WorkItemTextFilter2((OptionManagement.UsrWcMainWindowListItem)opt.cntItems[keyTranscriptionist]);

                    if (tmpfilter.FilterType != FILTER_TYPE.NoFilter)
                    {
                        this.transcriptionistFilter = tmpfilter;
                        this.enableFilter = true;
                    }
                }
                if (opt.cntItems.ContainsKey(keyTargeted))
                {
                    WorkItemDateTimeFilter tmpfilter
                        = new WorkItemDateTimeFilter((OptionManagement.UsrWcMainWindowListItem)opt.cntItems[keyTargeted]);

                    if (tmpfilter.FilterType != FILTER_TYPE.NoFilter)
                    {
                        this.targetedDateFilter = tmpfilter;
                        this.enableFilter = true;
                    }
                }
                if (opt.cntItems.ContainsKey(keyTranscriptionStart))
                {
                    WorkItemDateTimeFilter tmpfilter
                        = new WorkItemDateTimeFilter((OptionManagement.UsrWcMainWindowListItem)opt.cntItems[keyTranscriptionStart]);

                    if (tmpfilter.FilterType != FILTER_TYPE.NoFilter)
                    {
                        this.transcriptionStartDateFilter = tmpfilter;
                        this.enableFilter = true;
                    }
                }
                if (opt.cntItems.ContainsKey(keyTranscriptionCompleted))
                {
                    WorkItemDateTimeFilter tmpfilter
                        = new WorkItemDateTimeFilter((OptionManagement.UsrWcMainWindowListItem)opt.cntItems[keyTranscriptionCompleted]);

                    if (tmpfilter.FilterType != FILTER_TYPE.NoFilter)
                    {
                        this.transcriptionCompletedDateFilter = tmpfilter;
                        this.enableFilter = true;
                    }
                }
                // The process status filter is the only one here that IsFiltering feeds two
                // values, DictationProcess and DictationStatus.
                if (opt.cntItems.ContainsKey(keyProcessStatus))
                {
                    WorkItemProcessStatusFilter tmpfilter
                        = new WorkItemProcessStatusFilter((OptionManagement.UsrWcMainWindowListItem)opt.cntItems[keyProcessStatus]);

                    if (tmpfilter.FilterType != FILTER_TYPE.NoFilter)
                    {
                        this.processStatusFilter = tmpfilter;
                        this.enableFilter = true;
                    }
                }
                if (opt.cntItems.ContainsKey(keyComment))
                {
                    WorkItemTextFilter2 tmpfilter
                        = new WorkItemTextFilter2((OptionManagement.UsrWcMainWindowListItem)opt.cntItems[keyComment]);

                    if (tmpfilter.FilterType != FILTER_TYPE.NoFilter)
                    {
                        this.commentFilter = tmpfilter;
                        this.enableFilter = true;
                    }
                }
                // The length filter is applied to RecordingTime divided by 1000, not to the raw
                // value, so its configured bounds use that scaled unit.
                if (opt.cntItems.ContainsKey(keyLength))
                {
                    WorkItemNumericFilter tmpfilter
                        = new WorkItemNumericFilter((OptionManagement.UsrWcMainWindowListItem)opt.cntItems[keyLength]);

                    if (tmpfilter.FilterType != FILTER_TYPE.NoFilter)
                    {
                        this.lengthFilter = tmpfilter;
                        this.enableFilter = true;
                    }
                }
                if (opt.cntItems.ContainsKey(keyFileSize))
                {
                    WorkItemNumericFilter tmpfilter
                        = new WorkItemNumericFilter((OptionManagement.UsrWcMainWindowListItem)opt.cntItems[keyFileSize]);

                    if (tmpfilter.FilterType != FILTER_TYPE.NoFilter)
                    {
                        this.fileSizeFilter = tmpfilter;
                        this.enableFilter = true;
                    }
                }
                // Ten option item columns are looked up; a key missing from cntItems, or a setting
                // with NoFilter, leaves that slot null.
                for (int i = 0; i < 10; i++)
                {
                    string key = string.Format(keyOptionItem_Format, i + 1);

                    if (opt.cntItems.ContainsKey(key))
                    {
                        WorkItemTextFilter2 tmpfilter
                            = new WorkItemTextFilter2((OptionManagement.UsrWcMainWindowListItem)opt.cntItems[key]);

                        if (tmpfilter.FilterType != FILTER_TYPE.NoFilter)
                        {
                            this.optionItemIdFilter[i] = tmpfilter;
                            this.enableFilter = true;
                        }
                    }
                }
                // The forwarded date key string is used exactly as declared above, so the setting
                // must carry the same spelling for this filter to be built.
                if (opt.cntItems.ContainsKey(keyForwardedDate))
                {
                    WorkItemDateTimeFilter tmpfilter
                        = new WorkItemDateTimeFilter((OptionManagement.UsrWcMainWindowListItem)opt.cntItems[keyForwardedDate]);

                    if (tmpfilter.FilterType != FILTER_TYPE.NoFilter)
                    {
                        this.forwardedDateFilter = tmpfilter;
                        this.enableFilter = true;
                    }
                }
                // Built as a boolean filter; IsFiltering feeds it whether Location equals
                // LocationStatus.HasFile.
                if (opt.cntItems.ContainsKey(keyLocationStatus))
                {
                    WorkItemBooleanFilter tmpfilter
                        = new WorkItemBooleanFilter((OptionManagement.UsrWcMainWindowListItem)opt.cntItems[keyLocationStatus]);

                    if (tmpfilter.FilterType != FILTER_TYPE.NoFilter)
                    {
                        this.locationStatusFilter = tmpfilter;
                        this.enableFilter = true;
                    }
                }
                // The document filter is applied to the file name part of VRWorkDoc, or of
                // LinkFilePath when VRWorkDoc is null or empty.
                if (opt.cntItems.ContainsKey(keyDocument))
                {
                    WorkItemTextFilter2 tmpfilter
                        = new WorkItemTextFilter2((OptionManagement.UsrWcMainWindowListItem)opt.cntItems[keyDocument]);

                    if (tmpfilter.FilterType != FILTER_TYPE.NoFilter)
                    {
                        this.documentFilter = tmpfilter;
                        this.enableFilter = true;
                    }
                }
                // The dictation column drives folderFilter, which IsFiltering applies to the work
                // item's FolderPath as a whole.
                if (opt.cntItems.ContainsKey(keyDictation))
                {
                    WorkItemTextFilter2 tmpfilter
                        = new WorkItemTextFilter2((OptionManagement.UsrWcMainWindowListItem)opt.cntItems[keyDictation]);

                    if (tmpfilter.FilterType != FILTER_TYPE.NoFilter)
                    {
                        this.folderFilter = tmpfilter;
                        this.enableFilter = true;
                    }
                }
                // The file format column drives extensionFilter, which IsFiltering applies to the
                // file name's extension without its leading dot.
                if (opt.cntItems.ContainsKey(keyFileFormat))
                {
                    WorkItemTextFilter2 tmpfilter
                        = new WorkItemTextFilter2((OptionManagement.UsrWcMainWindowListItem)opt.cntItems[keyFileFormat]);

                    if (tmpfilter.FilterType != FILTER_TYPE.NoFilter)
                    {
                        this.extensionFilter = tmpfilter;
                        this.enableFilter = true;
                    }
                }
                // The audio format filter is later given both FileFormat and QualityDetail.
                if (opt.cntItems.ContainsKey(keyAudioFormat))
                {
                    WorkItemAudioFormatFilter tmpfilter
                        = new WorkItemAudioFormatFilter((OptionManagement.UsrWcMainWindowListItem)opt.cntItems[keyAudioFormat]);

                    if (tmpfilter.FilterType != FILTER_TYPE.NoFilter)
                    {
                        this.audioFormatFilter = tmpfilter;
                        this.enableFilter = true;
                    }
                }
                // The original location filter is later given a display name looked up from
                // folderPathToNameTable, or the raw path when no entry matches.
                if (opt.cntItems.ContainsKey(keyOriginalLocation))
                {
                    WorkItemTextFilter2 tmpfilter
                        = new WorkItemTextFilter2((OptionManagement.UsrWcMainWindowListItem)opt.cntItems[keyOriginalLocation]);

                    if (tmpfilter.FilterType != FILTER_TYPE.NoFilter)
                    {
                        this.originalFolderFilter = tmpfilter;
                        this.enableFilter = true;
                    }
                }

                // The receiver filter is later tested against every email recipient or FTP profile
                // name of the selected delivery record.
                if (opt.cntItems.ContainsKey(keyReceiver))
                {
                    WorkItemTextFilter tmpfilter
                        = new WorkItemTextFilter((OptionManagement.UsrWcMainWindowListItem)opt.cntItems[keyReceiver]);

                    if (tmpfilter.FilterType != FILTER_TYPE.NoFilter)
                    {
                        receiverFilter = tmpfilter;
                        enableFilter = true;
                    }
                }

                // The sent date filter reads DelivDate from the same delivery record the receiver
                // check would select.
                if (opt.cntItems.ContainsKey(keySentDate))
                {
                    WorkItemDateTimeFilter tmpfilter
                        = new WorkItemDateTimeFilter((OptionManagement.UsrWcMainWindowListItem)opt.cntItems[keySentDate]);

                    if (tmpfilter.FilterType != FILTER_TYPE.NoFilter)
                    {
                        sentDateFilter = tmpfilter;
                        enableFilter = true;
                    }
                }

                // The license filter is later applied to the work item's LicenseID.
                if (opt.cntItems.ContainsKey(keyDssLicense))
                {
                    WorkItemLicenseFilter tmpfilter
                        = new WorkItemLicenseFilter((OptionManagement.UsrWcMainWindowListItem)opt.cntItems[keyDssLicense]);

                    if (tmpfilter.FilterType != FILTER_TYPE.NoFilter)
                    {
                        licenseFilter = tmpfilter;
                        enableFilter = true;
                    }
                }
                // The sender filter reads ReceiveInfo, independent of folder type.
                if (opt.cntItems.ContainsKey(keySender))
                {
                    WorkItemTextFilter tmpfilter
                        = new WorkItemTextFilter((OptionManagement.UsrWcMainWindowListItem)opt.cntItems[keySender]);

                    if (tmpfilter.FilterType != FILTER_TYPE.NoFilter)
                    {
                        senderFilter = tmpfilter;
                        enableFilter = true;
                    }
                }

                // The received date filter also reads ReceiveInfo and rejects items that have
                // none.
                if (opt.cntItems.ContainsKey(keyReceivedDate))
                {
                    WorkItemDateTimeFilter tmpfilter
                        = new WorkItemDateTimeFilter((OptionManagement.UsrWcMainWindowListItem)opt.cntItems[keyReceivedDate]);

                    if (tmpfilter.FilterType != FILTER_TYPE.NoFilter)
                    {
                        receivedDateFilter = tmpfilter;
                        enableFilter = true;
                    }
                }

                // The job number filter is numeric and later applied to JobNumber.
                if (opt.cntItems.ContainsKey(keyJobNumber))
                {
                    WorkItemNumericFilter tmpfilter
                        = new WorkItemNumericFilter((OptionManagement.UsrWcMainWindowListItem)opt.cntItems[keyJobNumber]);

                    if (tmpfilter.FilterType != FILTER_TYPE.NoFilter)
                    {
                        jobNumberFilter = tmpfilter;
                        enableFilter = true;
                    }
                }

            }
            catch (Exception ex)
            {
                // Logs and swallows the error, so construction still completes and the object
                // keeps whatever filters were built before the failure.
                DSS.FileOperationLib.Log.Logging.Error(className, "Initialize", string.Empty, ex);
            }
        }


        /// <summary>
        /// 指定されたワークアイテムが定義されたフィルタに一致するかどうかを判定します。
        /// </summary>
        /// <param name="workitem">判定するファイルのワークアイテム</param>
        /// <returns>ワークアイテムが定義したフィルタに一致したらtrueを返します。一致しなければfalseを返します。</returns>
        internal bool IsFiltering(WorkItemProperties workitem)
        {

            #region 引数チェック

            // 引数の妥当性のチェックを行います。

            if (workitem == null)
            {
                // A null item is rejected before the enableFilter test, so it fails even when no
                // filter is set.
                return false;
            }

            #endregion

            #region フィルタ環境設定が一つも設定されていなければ判定する必要がない

            // With no filter kept, every non-null item passes.
            if (!this.enableFilter)
            {
                return true;
            }

            #endregion

            #region 優先順位の判定

            // Checks below run in a fixed order and return at the first rejection, so the result
            // is the logical AND of all kept filters and later filters are not evaluated once one
            // fails.
            if (this.priortyLevelFilter != null)
            {
                if (!this.priortyLevelFilter.IsFiltering(workitem.PriorityLevel))
                {
                    return false;
                }
            }
            if (this.priortyFilter != null)
            {
                if (!this.priortyFilter.IsFiltering(workitem.PriorityStatus))
                {
                    return false;
                }
            }

            #endregion

            #region ロックの状態

            if (this.lockedFilter != null)
            {
                if (!this.lockedFilter.IsFiltering(workitem.IsLocked))
                {
                    return false;
                }
            }

            #endregion

            #region 暗号化のかかり加減

            if (this.encryptedFilter != null)
            {
                if (!this.encryptedFilter.IsFiltering(workitem.IsEncrypted))
                {
                    return false;
                }
            }

            #endregion

            #region 指示コメントの有無

            if (this.instructionCommentFilter != null)
            {
                // Any name other than the empty string counts as having an instruction comment; a
                // null name also compares unequal to "" and so is fed to the filter as true.
                if (!this.instructionCommentFilter.IsFiltering(workitem.InstructionCommentName != "" ? true : false))
                {
                    return false;
                }
            }

            #endregion

            #region ファイル名

            if (this.fileNameFilter != null)
            {
                if (!this.fileNameFilter.IsFiltering(workitem.FileName))
                {
                    return false;
                }
            }

            #endregion

            #region 作成者

            if (this.authorFilter != null)
            {
                if (!this.authorFilter.IsFiltering(workitem.AuthorID))
                {
                    return false;
                }
            }

            #endregion

            #region 業務種別

            if (this.workTypeFilter != null)
            {
                if (!this.workTypeFilter.IsFiltering(workitem.WorkTypeID))
                {
                    return false;
                }
            }

            #endregion

            #region 作成日時

            if (this.createdDateFilter != null)
            {
                if (!this.createdDateFilter.IsFiltering(workitem.CreatedDate))
                {
                    return false;
                }
            }

            #endregion

            #region 完了日時

            if (this.completedDateFilter != null)
            {
                if (!this.completedDateFilter.IsFiltering(workitem.CompletedDate))
                {
                    return false;
                }
            }
            // Download, deletion and backup dates share this region with the completed date and
            // follow the same reject-on-mismatch rule.
            if (this.downloadedDateFilter != null)
            {
                if (!this.downloadedDateFilter.IsFiltering(workitem.DownloadDate))
                {
                    return false;
                }
            }
            if (this.deletedDateFilter != null)
            {
                if (!this.deletedDateFilter.IsFiltering(workitem.DeletedDate))
                {
                    return false;
                }
            }
            if (this.backupedDateFilter != null)
            {
                if (!this.backupedDateFilter.IsFiltering(workitem.BackupDate))
                {
                    return false;
                }
            }

            #endregion

            #region 担当者

            if (this.transcriptionistFilter != null)
            {
                // A missing transcriptionist is tested as an empty string, so whether unassigned
                // items pass depends on how the text filter treats empty text.
                if (workitem.Transcriptionist == null)
                {
                    if (!this.transcriptionistFilter.IsFiltering(""))
                    {
                        return false;
                    }
                }
                else if (!this.transcriptionistFilter.IsFiltering(workitem.Transcriptionist.UserName))
                {
                    return false;
                }

            }

            #endregion

            #region 担当開始日時

            if (this.transcriptionStartDateFilter != null)
            {
                if (!this.transcriptionStartDateFilter.IsFiltering(workitem.TranscriptionStartedDate))
                {
                    return false;
                }
            }

            #endregion

            #region 担当完了日時

            if (this.transcriptionCompletedDateFilter != null)
            {
                if (!this.transcriptionCompletedDateFilter.IsFiltering(workitem.TranscriptionCompletedDate))
                {
                    return false;
                }
            }

            #endregion

            #region 状態

            if (this.processStatusFilter != null)
            {
                // Process and status are judged together in one call rather than as two separate
                // filters.
                if (!this.processStatusFilter.IsFiltering(workitem.DictationProcess, workitem.DictationStatus))
                {
                    return false;
                }
            }

            #endregion

            #region コメント

            if (this.commentFilter != null)
            {
                if (!this.commentFilter.IsFiltering(workitem.Notes))
                {
                    return false;
                }
            }

            #endregion

            #region 時間

            if (this.lengthFilter != null)
            {
                // Divides RecordingTime by 1000 before comparing; for example a value of 90000 is
                // checked as 90.
                if (!this.lengthFilter.IsFiltering(workitem.RecordingTime / 1000))
                {
                    return false;
                }
            }

            #endregion

            #region ワークアイテムのファイルサイズ

            if (this.fileSizeFilter != null)
            {
                if (!this.fileSizeFilter.IsFiltering(workitem.FileSize))
                {
                    return false;
                }
            }

            #endregion

            #region オプションアイテム

            // Option items are matched by position: the i-th item's Id is checked by slot i. When
            // OptionItemData is null this whole block is skipped, so option filters do not reject
            // such an item.
            if (workitem.OptionItemData != null)
            {
                DssOptionItem[] items = workitem.OptionItemData.ToArray();

                for (int i = 0; i < items.Length; i++)
                {
                    if (this.optionItemIdFilter[i] != null)
                    {
                        if (!this.optionItemIdFilter[i].IsFiltering(items[i].Id))
                        {
                            return false;
                        }
                    }
                }
            }

            #endregion

            #region 転送日時

            if (this.forwardedDateFilter != null)
            {
                if (!this.forwardedDateFilter.IsFiltering(workitem.ForwardDate))
                {
                    return false;
                }
            }

            #endregion

            #region ファイル文書の有無

            if (this.locationStatusFilter != null)
            {
                // Fed true only when Location is exactly HasFile; every other location value is
                // fed as false.
                if (!this.locationStatusFilter.IsFiltering(workitem.Location == LocationStatus.HasFile ? true : false))
                {
                    return false;
                }
            }

            #endregion

            #region ファイル文書名

            if (this.documentFilter != null)
            {
                // VRWorkDoc is preferred; when it is null or empty LinkFilePath is used instead.
                string path = workitem.VRWorkDoc;

                if( string.IsNullOrEmpty( workitem.VRWorkDoc ) )
                {
                    // This should be used with WorkTypeAssignment workItems for example,
                    // because those items don't have VRWorkDoc attribute, they use LinkFilePath.
                    path = workitem.LinkFilePath;
                }

                // When both sources are null the empty string is tested; otherwise only the file
                // name is compared, for example C:\work\letter.doc is tested as letter.doc.
                if (path == null)
                {
                    if (!this.documentFilter.IsFiltering(""))
                    {
                        return false;
                    }
                }
                else if (!this.documentFilter.IsFiltering(System.IO.Path.GetFileName(path)))
                {
                    return false;
                }
            }

            #endregion

            #region 格納フォルダ名

            if (this.folderFilter != null)
            {
                // Compared with the full FolderPath, not with a folder display name.
                if (!this.folderFilter.IsFiltering(workitem.FolderPath))
                {
                    return false;
                }
            }

            #endregion

            #region 拡張子

            if (this.extensionFilter != null)
            {
                // Path.GetExtension keeps the leading dot, so a file name ending .dss gives .dss,
                // trimmed here to dss so the filter compares bare extensions; a name without an
                // extension gives an empty string.
                string ext = Path.GetExtension(workitem.FileName);
                ext = ext.TrimStart(new char[] { '.' });

                if (!this.extensionFilter.IsFiltering(ext))
                {
                    return false;
                }
            }

            #endregion

            #region フォーマットの詳細

            if (this.audioFormatFilter != null)
            {
                // Both the format and its quality detail are passed so the filter can match on
                // their combination.
                if (!this.audioFormatFilter.IsFiltering(workitem.FileFormat, workitem.QualityDetail))
                {
                    return false;
                }
            }

            #endregion

            #region 元のフォルダ名

            if (this.originalFolderFilter != null)
            {
                // The filter sees the display name from folderPathToNameTable when the directory
                // is registered, otherwise the original path itself.
                string name = GetOriginalLocationFolderName(workitem.OriginalLocation);

                if (!this.originalFolderFilter.IsFiltering(name))
                {
                    return false;
                }
            }

            #endregion

            #region 送り先

            if (this.receiverFilter != null)
            {
                Delivery dv = null;

                // Items in the outgoing folder types listed here are judged by their reserved
                // send, SendReservationInfo; every other folder type, Unknown included, uses
                // LastSentInfo.
                switch (this.folderType)
                {
                    case FolderType.DictationOutBox:
                    case FolderType.DictationEmail:
                    case FolderType.DictationFTP:
                    case FolderType.DocumentOutBox:
                    case FolderType.DocumentEMail:
                    case FolderType.DocumentFTP:
                        dv = workitem.SendReservationInfo;
                        break;
                    default:
                        dv = workitem.LastSentInfo;
                        break;
                }

                // Starts false and becomes true at the first matching recipient; it stays false
                // when there is no delivery record, so such items are rejected.
                bool exists = false;

                // The email branch takes precedence: when EMail is non-null the FTP profiles are
                // not examined even if FTP data is also present.
                if ((dv != null) && (dv.EMail != null))
                {
                    if (dv.EMail.To != null)
                    {
                        foreach (EMailAddress addr in dv.EMail.To)
                        {
                            if (this.receiverFilter.IsFiltering(addr.DispName))
                            {
                                exists = true;
                                break;
                            }
                        }
                    }

                    // Cc is searched only when no To address matched, and Bcc only when neither To
                    // nor Cc matched; a match in any one list is enough.
                    if (!exists)
                    {
                        if (dv.EMail.Cc != null)
                        {
                            foreach (EMailAddress addr in dv.EMail.Cc)
                            {
                                if (this.receiverFilter.IsFiltering(addr.DispName))
                                {
                                    exists = true;
                                    break;
                                }
                            }
                        }
                    }

                    if (!exists)
                    {
                        if (dv.EMail.Bcc != null)
                        {
                            foreach (EMailAddress addr in dv.EMail.Bcc)
                            {
                                if (this.receiverFilter.IsFiltering(addr.DispName))
                                {
                                    exists = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                else if ((dv != null) && (dv.FTP != null))
                {
                    // For FTP deliveries the item passes when any profile name matches.
                    foreach (FTPProfile profile in dv.FTP.Profiles)
                    {
                        if (this.receiverFilter.IsFiltering(profile.Name))
                        {
                            exists = true;
                            break;
                        }
                    }
                }

                // No delivery record, no email or FTP data, or no matching name all end here and
                // reject the item.
                if (!exists)
                {
                    return false;
                }
            }

            #endregion

            #region 送信日時

            if (this.sentDateFilter != null)
            {
                Delivery dv = null;

                // Uses the same folder type rule as the receiver check, so both filters look at
                // the same delivery record.
                switch (this.folderType)
                {
                    case FolderType.DictationOutBox:
                    case FolderType.DictationEmail:
                    case FolderType.DictationFTP:
                    case FolderType.DocumentOutBox:
                    case FolderType.DocumentEMail:
                    case FolderType.DocumentFTP:
                        dv = workitem.SendReservationInfo;
                        break;
                    default:
                        dv = workitem.LastSentInfo;
                        break;
                }

                // A missing delivery record rejects the item before any date is compared.
                if (dv == null || !this.sentDateFilter.IsFiltering(dv.DelivDate))
                {
                    return false;
                }
            }

            #endregion

            #region ライセンス

            if (this.licenseFilter != null)
            {
                // Applied directly to LicenseID.
                if (!this.licenseFilter.IsFiltering(workitem.LicenseID))
                {
                    return false;
                }
            }

            #endregion

            #region 送信者

            if (this.senderFilter != null)
            {
                // The sender comes from ReceiveInfo: the email From address when email data
                // exists, otherwise the FTP profile.
                Delivery dv = workitem.ReceiveInfo;

                bool exists = false;

                if ((dv != null) && (dv.EMail != null))
                {
                    // A null From address leaves exists false, so the item is rejected without
                    // consulting the filter.
                    if ((dv.EMail.From != null) && (this.senderFilter.IsFiltering(dv.EMail.From)))
                    {
                        exists = true;
                    }
                }
                else if ((dv != null) && (dv.FTP != null))
                {
                    if (this.senderFilter.IsFiltering(dv.FTP.Profile))
                    {
                        exists = true;
                    }
                }

                // No receive record, or no email or FTP data in it, also rejects the item.
                if (!exists)
                {
                    return false;
                }
            }

            #endregion

            #region 受信日時

            if (this.receivedDateFilter != null)
            {
                Delivery dv = workitem.ReceiveInfo;

                // As with the sent date, a missing receive record rejects the item outright.
                if (dv == null || !this.receivedDateFilter.IsFiltering(dv.DelivDate))
                {
                    return false;
                }
            }

            #endregion

            #region ジョブ番号

            if (this.jobNumberFilter != null)
            {
                // Applied directly to JobNumber.
                if (!this.jobNumberFilter.IsFiltering(workitem.JobNumber))
                {
                    return false;
                }
            }

            #endregion

            // Reached only when every kept filter accepted the item.
            return true;
        }

        /// <summary>
        /// パスのフォルダに対応する名前を取得します。見つからなければパスをそのまま返します。
        /// </summary>
        /// <param name="path">パス</param>
        /// <returns>フォルダ名</returns>
        private string GetOriginalLocationFolderName(string path)
        {
            // Null or empty input is returned unchanged, so the original location filter sees that
            // same null or empty value.
            if (string.IsNullOrEmpty(path))
            {
                return path;
            }

            // The lookup key is the lowercased directory part of the path; for example
            // C:\Dict\Inbox\a.dss gives c:\dict\inbox, so table keys must be stored in that
            // lowercased form to match.
            string key = System.IO.Path.GetDirectoryName( path ).ToLower();

            // Defaults to the full path, file name included, so an unregistered directory is
            // filtered by the whole path rather than by a folder name.
            string name = path;

            if( folderPathToNameTable.ContainsKey( key ))
            {
                name = folderPathToNameTable[ key ];
            }
            
            return name;
        }
    }
}

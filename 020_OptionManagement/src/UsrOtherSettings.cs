/*
 * Exposes the other_settings section of an XML document as typed properties, most tied to one
 * XPath constant and accessed through inherited getValue, getUintValue and setValue. Numbers are
 * stored as decimal text, enums as their uint value, and timestamps in one fixed pattern. Mail
 * recipient lists and the FTP profile list are repeated child elements. Their setters rewrite
 * those elements, then update a companion value: a semicolon-joined To, Cc or Bcc string, or the
 * selected FTP profile id. List getters build new objects on each read, so edits to a returned
 * list persist only once it is assigned back.
 */
using System;
using System.Collections;
using System.Xml;

namespace OptionManagement
{
    /// <summary>
    /// その他の設定管理クラス
    /// </summary>
    public class UsrOtherSettings : XmlData
    {
        #region 定数

        private const string strGridlinesXPath = "/other_settings/gridlines/@enabled";
        private const string strFilterXPath = "/other_settings/filter/@enabled";
        private const string strInlineEditXPath = "/other_settings/inline_edit/@enabled";
        private const string strNoiseCancellationXPath = "/other_settings/noise_cancellation/@value";
        private const string strVolumeXPath = "/other_settings/volume/@value";
        private const string strSpeedXPath = "/other_settings/speed/@value";
        private const string strInstructionCommentModeXPath = "/other_settings/instruction_comment_mode/@enabled";
        private const string strSentEmailProfileXPath = "/other_settings/sent_email_profile/@value";
        private const string strSendReceiveXPath = "/other_settings/send_receive/@value";
        private const string strHotKeyXPath = "/other_settings/hot_key/@enabled";
        private const string strIconSizeXPath = "/other_settings/icon_size/@value";
        private const string strConvertFormatXPath = "/other_settings/convert_format/@value";
        private const string strAdditionalFormatXPath = "/other_settings/additional_format/@value";
        /// <summary>
        /// These four paths have no attribute step, so the last-directory values are held as the
        /// text content of the elements themselves.
        /// </summary>
        private const string strLastDirectoriesImportFromXPath = "/other_settings/last_directories/import_from";
        private const string strLastDirectoriesImportForXPath = "/other_settings/last_directories/import_for";
        private const string strLastDirectoriesExportXPath = "/other_settings/last_directories/export";
        private const string strLastDirectoriesConvertXPath = "/other_settings/last_directories/convert";
        private const string strAudioChannelXPath = "/other_settings/audio_channel/@value";
        private const string strTranscribeTypeXPath = "/other_settings/transcribe_type/@value";
        private const string strExportOriginalDeleteXPath = "/other_settings/export_original_delete/@value";
        private const string strToneXPath = "/other_settings/tone/@value";
        private const string strTimeScaleXPath = "/other_settings/time_scale/@value";
        private const string strJoinFileFormatXPath = "/other_settings/join_file_format/@value";
        private const string strSelectSpeakerXPath = "/other_settings/select_speaker/@value";
        private const string strImportDialogFileTypeXPath = "/other_settings/import_dialog/file_type/@value";
        private const string strImportDialogDefaultSettingXPath = "/other_settings/import_dialog/default_setting/@value";
        private const string strExportDialogDeleteOptionXPath = "/other_settings/export_dialog/delete_option/@value";
        private const string strExportDialogDefaultSettingXPath = "/other_settings/export_dialog/default_setting/@value";
        private const string strExportDialogDefaultPathXPath = "/other_settings/export_dialog/default_path/@value";
        private const string strSplitDialogDisplayRangeXPath = "/other_settings/split_dialog/display_range/@value";
        private const string strSplitDialogFileTypeXPath = "/other_settings/split_dialog/file_type/@value";
        private const string strInputPasswordDialogDefaultSettingXPath = "/other_settings/input_password_dialog/default_setting/@value";
        private const string strChangeStatusDialogStatusXPath = "/other_settings/change_status_dialog/status_type/@value";
        private const string strToolbarCustomizeDialogToolbarTypeXPath = "/other_settings/toolbar_customize_dialog/toolbar_type/@value";
        private const string strColumnCustomizeDialogFolderTypeXPath = "/other_settings/column_customize_dialog/folder_type/@value";
        private const string strSelectMicrophoneXPath = "/other_settings/select_microphone/@value";
        private const string strEditJobDataDialogAutoPlayXPath = "/other_settings/edit_job_data_dialog/auto_play/@value";
        private const string strEditJobDataDialogBarCodeScanXPath = "/other_settings/edit_job_data_dialog/bar_code_scan/@value";
        private const string strEditJobDataDialogUseTransponderXPath = "/other_settings/edit_job_data_dialog/use_transponder/@value";
        private const string strLastUpdateCheckDictationModuleXPath = "/other_settings/last_update_check/dictation_module/@value";
        private const string strLastUpdateCheckDeviceFirmwareXPath = "/other_settings/last_update_check/device_firmware/@value";
        private const string strLastUpdateCheckTranscriptionModuleXPath = "/other_settings/last_update_check/transcription_module/@value";
        private const string strEditJobDataAuthorXPath = "/other_settings/edit_job_data/author/@value";
        private const string strEditJobDataWorkTypeXPath = "/other_settings/edit_job_data/work_type/@value";

        /// <summary>
        /// Most email-sending settings are element text. The tolist, cclist and bcclist elements
        /// instead hold repeated mailaddressinfo children, which GetMailAddressList reads and
        /// SetMailAddressList rewrites.
        /// </summary>
        private const string strSendViaEmailProfileXPath = "/other_settings/send_via_email/profile";
        private const string strSendViaEmailToXPath = "/other_settings/send_via_email/to";
        private const string strSendViaEmailToListXPath = "/other_settings/send_via_email/tolist";
        private const string strSendViaEmailCcXPath = "/other_settings/send_via_email/cc";
        private const string strSendViaEmailCcListXPath = "/other_settings/send_via_email/cclist";
        private const string strSendViaEmailBccXPath = "/other_settings/send_via_email/bcc";
        private const string strSendViaEmailBccListXPath = "/other_settings/send_via_email/bcclist";
        private const string strSendViaEmailSubjectXPath = "/other_settings/send_via_email/subject";
        private const string strSendViaEmailBodyXPath = "/other_settings/send_via_email/body";

        private const string strSendViaFtpProfileXPath = "/other_settings/send_via_ftp/profile";
        /// <summary>
        /// List element whose ftpinfo children are read by GetFTPProfileList and rewritten by
        /// SetFTPProfileList. The profile element above holds the selected id, which the list
        /// setter updates.
        /// </summary>
        private const string strSendViaFtpPrpfileListXPath = "/other_settings/send_via_ftp/profilelist";

        private const string strMicrophoneSensitivityXPath = "/other_settings/microphone_sensitivity/@value";

        /// <summary>
        /// Two attributes on the same audio_capture element: format stores an AudioFormat as its
        /// uint value, and folder stores a plain uint.
        /// </summary>
        private const string strAudioCaptureFormatXPath = "/other_settings/audio_capture/@format";
        private const string strAudioCaptureFolderXPath = "/other_settings/audio_capture/@folder";

        private const string strLastSelectFolderXPath = "/other_settings/last_select/@folder";
        private const string strLastSelectFileXPath = "/other_settings/last_select/@file";

        /// <summary>
        /// Written with a leading slash, which the list accessors strip with Substring(1) to get
        /// the bare tag name. Appended to a list path this gives, for example,
        /// /other_settings/send_via_email/tolist/mailaddressinfo, and SetMailAddressList creates
        /// elements with the same name.
        /// </summary>
        private const string strMailAddressInfoXPath = "/mailaddressinfo";
        /// <summary>
        /// Relative attribute paths, evaluated against each mailaddressinfo entry node rather than
        /// the document root.
        /// </summary>
        private const string strMailAddressInfoNameXPath = "@name";
        private const string strMailAddressInfoEMailAddressXPath = "@emailaddress";
        private const string strMailAddressInfoEntryIDXPath = "@entryid";
        private const string strMailAddressInfoNotesIDXPath = "@notesid";
        private const string strMailAddressInfoNotesAddressBookXPath = "@notesaddressbook";
        private const string strMailAddressInfoTypeXPath = "@type";

        /// <summary>
        /// Same leading-slash convention as the mail entry tag: Substring(1) gives the ftpinfo
        /// element name used both when reading and when creating entries.
        /// </summary>
        private const string strFTPInfoXPath = "/ftpinfo";
        private const string strFTPInfoNameXPath = "@name";
        private const string strFTPInfoAddrsesXPath = "@address";
        private const string strFTPInfoProfileXPath = "@profile";

        /// <summary>
        /// Bare attribute names passed to SetAttribute when entries are written. Each must equal
        /// the matching @-prefixed read path minus its @, or a written value would not be found
        /// again on reading.
        /// </summary>
        private const string strName = "name";
        private const string strEMailAddress = "emailaddress";
        private const string strEntryId = "entryid";
        private const string strNotesId = "notesid";
        private const string strNotesAddressBook = "notesaddressbook";
        private const string strType = "type";
        private const string strProfileId = "profileid";
        private const string strAddress = "address";
        private const string strProfile = "profile";

        /// <summary>
        /// Pattern for the last-update-check timestamps. The quoted slash, space and colons are
        /// literal, so the separators do not follow the current culture, and HH gives a 24-hour
        /// clock with whole seconds as the finest unit.
        /// </summary>
        private const string cstrCnvFormat = "yyyy'/'MM'/'dd' 'HH':'mm':'ss";
        #endregion
        #region プロパティ
        /// <summary>
        /// Like the other uint settings here, the value is held as decimal text. Reads go through
        /// the inherited getUintValue, which decides what a missing or non-numeric attribute
        /// yields.
        /// </summary>
        public uint uiGridlines
        {
            get
            {
                return getUintValue(strGridlinesXPath);
            }
            set
            {
                setValue(strGridlinesXPath, value.ToString());
            }
        }

        public uint uiFilter
        {
            get
            {
                return getUintValue(strFilterXPath);
            }
            set
            {
                setValue(strFilterXPath, value.ToString());
            }
        }

        public uint uiInlineEdit
        {
            get
            {
                return getUintValue(strInlineEditXPath);
            }
            set
            {
                setValue(strInlineEditXPath, value.ToString());
            }
        }

        public uint uiNoiseCancellation
        {
            get
            {
                return getUintValue(strNoiseCancellationXPath);
            }
            set
            {
                setValue(strNoiseCancellationXPath, value.ToString());
            }
        }

        public uint uiVolume
        {
            get
            {
                return getUintValue(strVolumeXPath);
            }
            set
            {
                setValue(strVolumeXPath, value.ToString());
            }
        }

        public uint uiSpeed
        {
            get
            {
                return getUintValue(strSpeedXPath);
            }
            set
            {
                setValue(strSpeedXPath, value.ToString());
            }
        }

        public uint uiInstructionCommentMode
        {
            get
            {
                return getUintValue(strInstructionCommentModeXPath);
            }
            set
            {
                setValue(strInstructionCommentModeXPath, value.ToString());
            }
        }

        public uint uiSentEmailProfile
        {
            get
            {
                return getUintValue(strSentEmailProfileXPath);
            }
            set
            {
                setValue(strSentEmailProfileXPath, value.ToString());
            }
        }

        public uint uiSendReceive
        {
            get
            {
                return getUintValue(strSendReceiveXPath);
            }
            set
            {
                setValue(strSendReceiveXPath, value.ToString());
            }
        }

        public uint uiHotKey
        {
            get
            {
                return getUintValue(strHotKeyXPath);
            }
            set
            {
                setValue(strHotKeyXPath, value.ToString());
            }
        }

        public uint uiIconSize
        {
            get
            {
                return getUintValue(strIconSizeXPath);
            }
            set
            {
                setValue(strIconSizeXPath, value.ToString());
            }
        }

        /// <summary>
        /// The getter returns an empty string and the setter discards its value. The stored
        /// conversion format is reached only through emConvertFormat.
        /// </summary>
        [System.Obsolete("この値は使用しないでください。emConvertFormatを使用してください。")]
        public string strConvertFormat
        {
            get
            {
                return string.Empty;
            }
            set
            {
            }
        }
        /// <summary>
        /// 変換ファイルの形式
        /// </summary>
        public AudioFormat emConvertFormat
        {
            // Parses the stored text as uint and casts it to AudioFormat. Missing, empty, negative
            // or non-numeric text gives AudioFormat.None, while any parsable number is cast even
            // if no enum member has that value.
            get
            {
                uint uiTemp = (uint)AudioFormat.None;
                if (!uint.TryParse(getValue(strConvertFormatXPath), out uiTemp))
                {
                    return AudioFormat.None;
                }
                return (AudioFormat)uiTemp;
            }
            set
            {
                // Stores the enum as its number, not its name, so the getter's uint parse can read
                // it back.
                uint uiTemp = (uint)value;
                setValue(strConvertFormatXPath, uiTemp.ToString());
            }
        }
        /// <summary>
        /// その他の形式
        /// </summary>
        public string strAdditionalFormat
        {
            get
            {
                return getValue(strAdditionalFormatXPath);
            }
            set
            {
                setValue(strAdditionalFormatXPath, value);
            }

        }

        /// <summary>
        /// String settings such as this one are stored verbatim as element or attribute text, with
        /// no conversion or validation on either side.
        /// </summary>
        public string strLastDirectoriesImportFrom
        {
            get
            {
                return getValue(strLastDirectoriesImportFromXPath);
            }
            set
            {
                setValue(strLastDirectoriesImportFromXPath, value);
            }
        }

        public string strLastDirectoriesImportFor
        {
            get
            {
                return getValue(strLastDirectoriesImportForXPath);
            }
            set
            {
                setValue(strLastDirectoriesImportForXPath, value);
            }
        }

        public string strLastDirectoriesExport
        {
            get
            {
                return getValue(strLastDirectoriesExportXPath);
            }
            set
            {
                setValue(strLastDirectoriesExportXPath, value);
            }
        }

        public string strLastDirectoriesConvert
        {
            get
            {
                return getValue(strLastDirectoriesConvertXPath);
            }
            set
            {
                setValue(strLastDirectoriesConvertXPath, value);
            }
        }

        public uint uiAudioChannel
        {
            get
            {
                return getUintValue(strAudioChannelXPath);
            }
            set
            {
                setValue(strAudioChannelXPath, value.ToString());
            }
        }

        public uint uiTranscribeType
        {
            get
            {
                return getUintValue(strTranscribeTypeXPath);
            }
            set
            {
                setValue(strTranscribeTypeXPath, value.ToString());
            }
        }

        public uint uiExportOriginalDelete
        {
            get
            {
                return getUintValue(strExportOriginalDeleteXPath);
            }
            set
            {
                setValue(strExportOriginalDeleteXPath, value.ToString());
            }
        }

        public uint uiTone
        {
            get
            {
                return getUintValue(strToneXPath);
            }
            set
            {
                setValue(strToneXPath, value.ToString());
            }
        }

        public uint uiTimeScale
        {
            get
            {
                return getUintValue(strTimeScaleXPath);
            }
            set
            {
                setValue(strTimeScaleXPath, value.ToString());
            }
        }

        public uint uiJoinFileFormat
        {
            get
            {
                return getUintValue(strJoinFileFormatXPath);
            }
            set
            {
                setValue(strJoinFileFormatXPath, value.ToString());
            }
        }

        public uint uiSelectSpeaker
        {
            get
            {
                return getUintValue(strSelectSpeakerXPath);
            }
            set
            {
                setValue(strSelectSpeakerXPath, value.ToString());
            }
        }

        public string strImportDialogFileType
        {
            get
            {
                return getValue(strImportDialogFileTypeXPath);
            }
            set
            {
                setValue(strImportDialogFileTypeXPath, value);
            }
        }

        public uint uiImportDialogDefaultSetting
        {
            get
            {
                return getUintValue(strImportDialogDefaultSettingXPath);
            }
            set
            {
                setValue(strImportDialogDefaultSettingXPath, value.ToString());
            }
        }

        public uint uiExportDialogDeleteOption
        {
            get
            {
                return getUintValue(strExportDialogDeleteOptionXPath);
            }
            set
            {
                setValue(strExportDialogDeleteOptionXPath, value.ToString());
            }
        }

        public uint uiExportDialogDefaultSetting
        {
            get
            {
                return getUintValue(strExportDialogDefaultSettingXPath);
            }
            set
            {
                setValue(strExportDialogDefaultSettingXPath, value.ToString());
            }
        }

        /// <summary>
        /// Calling ToString on a string returns the same text, so this stores value as given; value
        /// must not be null.
        /// </summary>
        public string strExportDialogDefaultPath
        {
            get
            {
                return getValue(strExportDialogDefaultPathXPath);
            }
            set
            {
                setValue(strExportDialogDefaultPathXPath, value.ToString());
            }
        }

        public uint uiSplitDialogDisplayRange
        {
            get
            {
                return getUintValue(strSplitDialogDisplayRangeXPath);
            }
            set
            {
                setValue(strSplitDialogDisplayRangeXPath, value.ToString());
            }
        }

        /// <summary>
        /// Same parse-and-cast pattern as emConvertFormat, applied to the split dialog's file_type
        /// attribute.
        /// </summary>
        public AudioFormat emSplitDialogFileType
        {
            get
            {
                uint uiTemp = (uint)AudioFormat.None;
                if (!uint.TryParse(getValue(strSplitDialogFileTypeXPath), out uiTemp))
                {
                    return AudioFormat.None;
                }
                return (AudioFormat)uiTemp;
            }
            set
            {
                uint uiTemp = (uint)value;
                setValue(strSplitDialogFileTypeXPath, uiTemp.ToString());
            }
        }

        public uint uiInputPasswordDialogDefaultSetting
        {
            get
            {
                return getUintValue(strInputPasswordDialogDefaultSettingXPath);
            }
            set
            {
                setValue(strInputPasswordDialogDefaultSettingXPath, value.ToString());
            }
        }

        public uint uiChangeStatusDialogStatusType
        {
            get
            {
                return getUintValue(strChangeStatusDialogStatusXPath);
            }
            set
            {
                setValue(strChangeStatusDialogStatusXPath, value.ToString());
            }
        }

        public uint uiToolbarCustomizeDialogToolbarType
        {
            get
            {
                return getUintValue(strToolbarCustomizeDialogToolbarTypeXPath);
            }
            set
            {
                setValue(strToolbarCustomizeDialogToolbarTypeXPath, value.ToString());
            }
        }

        /// <summary>
        /// フォルダの種類
        /// </summary>
        public FolderType emColumnCustomizeDialogFolderType
        {
            // Missing or unparsable text gives FolderType.None. Other numbers are cast without
            // checking that they name a member.
            get
            {
                uint uiTemp = (uint)FolderType.None;
                if (!uint.TryParse(getValue(strColumnCustomizeDialogFolderTypeXPath), out uiTemp))
                {
                    return FolderType.None;
                }
                return (FolderType)uiTemp;
            }
            set
            {
                uint uiTemp = (uint)value;
                setValue(strColumnCustomizeDialogFolderTypeXPath, uiTemp.ToString());
            }
        }

        public uint uiSelectMicrophone
        {
            get
            {
                return getUintValue(strSelectMicrophoneXPath);
            }
            set
            {
                setValue(strSelectMicrophoneXPath, value.ToString());
            }
        }

        public uint uiEditJobDataDialogAutoPlay
        {
            get
            {
                return getUintValue(strEditJobDataDialogAutoPlayXPath);
            }
            set
            {
                setValue(strEditJobDataDialogAutoPlayXPath, value.ToString());
            }
        }

        public uint uiEditJobDataDialogBarCodeScan
        {
            get
            {
                return getUintValue(strEditJobDataDialogBarCodeScanXPath);
            }
            set
            {
                setValue(strEditJobDataDialogBarCodeScanXPath, value.ToString());
            }
        }

        public uint uiEditJobDataDialogUseTransponder
        {
            get
            {
                return getUintValue(strEditJobDataDialogUseTransponderXPath);
            }
            set
            {
                setValue(strEditJobDataDialogUseTransponderXPath, value.ToString());
            }
        }

        /// <summary>
        /// Timestamps round-trip through CnvDtToStr and CnvStrToDt. Text that ParseExact rejects,
        /// including empty text, reads back as DateTime.MinValue instead of throwing.
        /// </summary>
        public DateTime dtLastUpdateCheckDictationModule
        {
            get
            {
                return CnvStrToDt(getValue(strLastUpdateCheckDictationModuleXPath));
            }
            // Only whole seconds are kept in the stored text, so any fractional second of the
            // assigned value is lost on the round trip.
            set
            {
                setValue(strLastUpdateCheckDictationModuleXPath, CnvDtToStr(value));
            }
        }

        public DateTime dtLastUpdateCheckDeviceFirmware
        {
            get
            {
                return CnvStrToDt(getValue(strLastUpdateCheckDeviceFirmwareXPath));
            }
            set
            {
                setValue(strLastUpdateCheckDeviceFirmwareXPath, CnvDtToStr(value));
            }
        }

        public DateTime dtLastUpdateCheckTranscriptionModule
        {
            get
            {
                return CnvStrToDt(getValue(strLastUpdateCheckTranscriptionModuleXPath));
            }
            set
            {
                setValue(strLastUpdateCheckTranscriptionModuleXPath, CnvDtToStr(value));
            }
        }

        public string strEditJobDataAuthor
        {
            get
            {
                return getValue(strEditJobDataAuthorXPath);
            }
            set
            {
                setValue(strEditJobDataAuthorXPath, value.ToString());
            }
        }

        public string strEditJobDataWorkType
        {
            get
            {
                return getValue(strEditJobDataWorkTypeXPath);
            }
            set
            {
                setValue(strEditJobDataWorkTypeXPath, value.ToString());
            }
        }

        /// <summary>
        /// メール送信設定・送信プロファイル
        /// </summary>
        public uint uiSendViaEmailProfile
        {
            get
            {
                return getUintValue(strSendViaEmailProfileXPath);
            }
            set
            {
                setValue(strSendViaEmailProfileXPath, value.ToString());
            }
        }

        /// <summary>
        /// メール送信設定・送信先
        /// </summary>
        public string strSendViaEmailTo
        {
            get
            {
                return getValue(strSendViaEmailToXPath);
            }
            set
            {
                setValue(strSendViaEmailToXPath, value.ToString());
            }
        }

        /// <summary>
        /// Each read builds a new list of new CfgWfMailAddressInfo objects from the document.
        /// Changing the returned list or its items alters nothing stored until the list is assigned
        /// back.
        /// </summary>
        public ArrayList arrSendViaEmailToList
        {
            get
            {
                ArrayList _arrTemp = null;
                // Joining the list path and the bare tag gives
                // /other_settings/send_via_email/tolist/mailaddressinfo, which selects every entry
                // element under tolist.
                string strMailAddressListXPath = strSendViaEmailToListXPath + "/" + strMailAddressInfoXPath.Substring(1);
                GetMailAddressList(strMailAddressListXPath, out _arrTemp);

                return _arrTemp;
            }
            set
            {
                // Passes the list element path itself, not the entry path, because
                // SetMailAddressList replaces that element's contents.
                SetMailAddressList(strSendViaEmailToListXPath, value);

                // Rebuilds the plain To text from the entries as Name(address) joined by
                // semicolons, so two entries N1/e1 and N2/e2 give N1(e1);N2(e2). The loop
                // enumerates value directly, so value must not be null.
                System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
                foreach (CfgWfMailAddressInfo address in value)
                {
                    list.Add(string.Format("{0}({1})", address.strName, address.strEmailAddress));
                }
                // Writing through the strSendViaEmailTo property keeps the summary text in step
                // with the tolist entries just stored.
                strSendViaEmailTo = string.Join(";", list.ToArray());
            }
        }

        /// <summary>
        /// メール送信設定・送信先
        /// </summary>
        public string strSendViaEmailCc
        {
            get
            {
                return getValue(strSendViaEmailCcXPath);
            }
            set
            {
                setValue(strSendViaEmailCcXPath, value.ToString());
            }
        }

        /// <summary>
        /// Cc counterpart of arrSendViaEmailToList: the same read-path construction under cclist,
        /// and the same summary rebuild into strSendViaEmailCc.
        /// </summary>
        public ArrayList arrSendViaEmailCcList
        {
            get
            {
                ArrayList _arrTemp;
                string strMailAddressListXPath = strSendViaEmailCcListXPath + "/" + strMailAddressInfoXPath.Substring(1);
                GetMailAddressList(strMailAddressListXPath, out _arrTemp);

                return _arrTemp;
            }
            set
            {
                SetMailAddressList(strSendViaEmailCcListXPath, value);

                System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
                foreach (CfgWfMailAddressInfo address in value)
                {
                    list.Add(string.Format("{0}({1})", address.strName, address.strEmailAddress));
                }
                strSendViaEmailCc = string.Join(";", list.ToArray());
            }
        }

        /// <summary>
        /// メール送信設定・送信先
        /// </summary>
        public string strSendViaEmailBcc
        {
            get
            {
                return getValue(strSendViaEmailBccXPath);
            }
            set
            {
                setValue(strSendViaEmailBccXPath, value.ToString());
            }
        }

        /// <summary>
        /// Bcc counterpart, using bcclist for the entries and strSendViaEmailBcc for the summary
        /// text.
        /// </summary>
        public ArrayList arrSendViaEmailBccList
        {
            get
            {
                ArrayList _arrTemp;
                string strMailAddressListXPath = strSendViaEmailBccListXPath + "/" + strMailAddressInfoXPath.Substring(1);
                GetMailAddressList(strMailAddressListXPath, out _arrTemp);

                return _arrTemp;
            }
            set
            {
                SetMailAddressList(strSendViaEmailBccListXPath, value);

                System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
                foreach (CfgWfMailAddressInfo address in value)
                {
                    list.Add(string.Format("{0}({1})", address.strName, address.strEmailAddress));
                }
                strSendViaEmailBcc = string.Join(";", list.ToArray());
            }
        }

        /// <summary>
        /// メール送信設定・件名
        /// </summary>
        public string strSendViaEmailSubject
        {
            get
            {
                return getValue(strSendViaEmailSubjectXPath);
            }
            set
            {
                setValue(strSendViaEmailSubjectXPath, value.ToString());
            }
        }

        /// <summary>
        /// メール送信設定・本文
        /// </summary>
        public string strSendViaEmailBody
        {
            get
            {
                return getValue(strSendViaEmailBodyXPath);
            }
            set
            {
                setValue(strSendViaEmailBodyXPath, value.ToString());
            }
        }

        /// <summary>
        /// FTP送信設定・プロファイル
        /// </summary>
        public uint uiSendViaFtpProfile
        {
            get
            {
                return getUintValue(strSendViaFtpProfileXPath);
            }
            set
            {
                setValue(strSendViaFtpProfileXPath, value.ToString());
            }
        }

        /// <summary>
        /// Returns new CfgWfFTPInfo objects built from the ftpinfo children of profilelist on every
        /// read.
        /// </summary>
        public ArrayList arrSendViaFtpProfileList
        {
            get
            {
                ArrayList _arrTemp = null;
                string strFTPProfileListPath = strSendViaFtpPrpfileListXPath + "/" + strFTPInfoXPath.Substring(1);

                GetFTPProfileList(strFTPProfileListPath, out _arrTemp);
                return _arrTemp;
            }
            set
            {
                // The stored entries are replaced first, then the selected profile id is derived
                // from the new list.
                SetFTPProfileList(strSendViaFtpPrpfileListXPath, value);

                // 現在選択のプロファイルIDを設定（先頭のプロファイルIDを設定）
                uint uiProfile = 0;
                // The first entry's profile becomes the selected one, and an empty list resets the
                // selection to 0. For example, entries with profiles 3 and 5 leave
                // uiSendViaFtpProfile at 3. Because value is read for Count and by index, it must
                // not be null.
                if (value.Count > 0)
                {
                    uiProfile = ((CfgWfFTPInfo)value[0]).uiProfile;
                }
                uiSendViaFtpProfile = uiProfile;
            }
        }

        /// <summary>
        /// マイク感度値
        /// </summary>
        public uint uiMicrophoneSensitivity
        {
            get
            {
                return getUintValue(strMicrophoneSensitivityXPath);
            }
            set
            {
                setValue(strMicrophoneSensitivityXPath, value.ToString());
            }
        }

        /// <summary>
        /// 録音フォーマット
        /// </summary>
        public AudioFormat emAudioCaptureFormat
        {
            get
            {
                uint uiTemp = (uint)AudioFormat.None;
                if (!uint.TryParse(getValue(strAudioCaptureFormatXPath), out uiTemp))
                {
                    return AudioFormat.None;
                }
                return (AudioFormat)uiTemp;
            }
            set
            {
                uint uiTemp = (uint)value;
                setValue(strAudioCaptureFormatXPath, uiTemp.ToString());
            }
        }

        /// <summary>
        /// インデックスを使ったJobへの録音セーブ先フォルダ
        /// </summary>
        public uint uiAudioCaptureFolder
        {
            // Holds a numeric folder index as decimal text, not a path.
            get
            {
                return getUintValue(strAudioCaptureFolderXPath);
            }
            set
            {
                setValue(strAudioCaptureFolderXPath, value.ToString());
            }
        }

        /// <summary>
        /// フォルダ以下のデータを開いた際中に使われたフォルダのインデックス
        /// </summary>
        public uint uiLastSelectFolder
        {
            get
            {
                return getUintValue(strLastSelectFolderXPath);
            }
            set
            {
                setValue(strLastSelectFolderXPath, value.ToString());
            }
        }

        /// <summary>
        /// 直近に開いたJobのファイル名
        /// </summary>
        public string strLastSelectFile
        {
            get
            {
                return getValue(strLastSelectFileXPath);
            }
            set
            {
                setValue(strLastSelectFileXPath, value.ToString());
            }
        }
        #endregion
        #region Function

        /// <summary>
        /// Parses text in cstrCnvFormat, with a null provider meaning the current culture for
        /// anything the quoted literals do not fix. Any failure, including empty or null text,
        /// yields DateTime.FromBinary(0), which equals DateTime.MinValue.
        /// </summary>
        private DateTime CnvStrToDt(string strSrc)
        {
            try
            {
                DateTime dtReturn = DateTime.ParseExact(strSrc, cstrCnvFormat, null);

                return dtReturn;
            }
            catch (System.Exception)
            {
                return System.DateTime.FromBinary(0);
            }
        }

        /// <summary>
        /// Formats with the same pattern that CnvStrToDt parses, so written values read back. If
        /// formatting throws, an empty string is stored instead, and that later reads back as
        /// DateTime.MinValue.
        /// </summary>
        private string CnvDtToStr(DateTime dtSrc)
        {
            try
            {
                string strDstr = dtSrc.ToString(cstrCnvFormat);

                return strDstr;
            }
            catch (System.Exception)
            {
                return System.String.Empty;
            }
        }

        /// <summary>
        /// Fills a new ArrayList with one CfgWfMailAddressInfo for each node the inherited
        /// getXmlNodes returns. The out list is created before any check, so a null or empty path
        /// still hands back an empty, non-null list.
        /// </summary>
        internal void GetMailAddressList(string strMailAddressListXPath, out System.Collections.ArrayList arrMailAddressList)
        {
            arrMailAddressList = new System.Collections.ArrayList();
            if (string.IsNullOrEmpty(strMailAddressListXPath))
            {
                return;
            }

            System.Xml.XmlNodeList xnl = getXmlNodes(strMailAddressListXPath);
            foreach (System.Xml.XmlNode xnTemp in xnl)
            {
                CfgWfMailAddressInfo objTemp = new CfgWfMailAddressInfo();

                // Each attribute is optional. A missing one leaves that field at whatever a new
                // CfgWfMailAddressInfo holds.
                System.Xml.XmlNode xnTmp = xnTemp.SelectSingleNode("@name");
                if (xnTmp != null)
                {
                    objTemp.strName = xnTmp.InnerText;
                }
                // The remaining attributes use the relative @ paths from the constants, so each is
                // looked up under the current entry node, not the document root.
                System.Xml.XmlNode xnTmp2 = xnTemp.SelectSingleNode(strMailAddressInfoEMailAddressXPath);
                if (xnTmp2 != null)
                {
                    objTemp.strEmailAddress = xnTmp2.InnerText;
                }
                System.Xml.XmlNode xnTmp3 = xnTemp.SelectSingleNode(strMailAddressInfoEntryIDXPath);
                if (xnTmp3 != null)
                {
                    objTemp.strEntryId = xnTmp3.InnerText;
                }
                System.Xml.XmlNode xnTmp4 = xnTemp.SelectSingleNode(strMailAddressInfoNotesIDXPath);
                if (xnTmp4 != null)
                {
                    objTemp.strNotesId = xnTmp4.InnerText;
                }
                System.Xml.XmlNode xnTmp5 = xnTemp.SelectSingleNode(strMailAddressInfoNotesAddressBookXPath);
                if (xnTmp5 != null)
                {
                    objTemp.strNotesAddressBook = xnTmp5.InnerText;
                }
                System.Xml.XmlNode xnTmp6 = xnTemp.SelectSingleNode(strMailAddressInfoTypeXPath);
                if (xnTmp6 != null)
                {
                    objTemp.strType = xnTmp6.InnerText;
                }
                // プロファイル
                System.Xml.XmlNode xnTmp7 = xnTemp.SelectSingleNode("@" + strProfile);
                // A missing profile attribute leaves uiProfile untouched. Present but unparsable
                // text sets it to 0, because uint.TryParse writes 0 to its out value on failure.
                if (xnTmp7 != null)
                {
                    uint uiTemp = 0;
                    uint.TryParse(xnTmp7.InnerText, out uiTemp);
                    objTemp.uiProfile = uiTemp;
                }

                arrMailAddressList.Add(objTemp);
            }
        }

        /// <summary>
        /// Replaces the entries under the list node at the given path with one mailaddressinfo
        /// element per list item. If the list is null or no node matches the path, the document is
        /// left unchanged.
        /// </summary>
        internal void SetMailAddressList(string strMailAddressListXPath, System.Collections.ArrayList arrMailAddressList)
        {
            if (string.IsNullOrEmpty(strMailAddressInfoXPath))
            {
                return;
            }
            if (arrMailAddressList == null)
            {
                return;
            }

            System.Xml.XmlNode xnSrcOrg = getXmlNode(strMailAddressListXPath);
            if (xnSrcOrg == null)
            {
                return;
            }
            // XmlNode.RemoveAll drops every existing child and also any attributes on the list
            // element itself before the new entries are appended.
            xnSrcOrg.RemoveAll();
            string strTag = strMailAddressInfoXPath.Substring(1);

            foreach (CfgWfMailAddressInfo org in arrMailAddressList)
            {
                // The new element must be owned by the same document as xnSrcOrg, since
                // AppendChild rejects a node created by another document.
                System.Xml.XmlElement newElem = XML.CreateElement(strTag);

                // All seven attributes are written on every entry, so GetMailAddressList fills
                // each field when it reads the entry back. uiProfile is stored as decimal text.
                newElem.SetAttribute(strName, org.strName);
                newElem.SetAttribute(strEMailAddress, org.strEmailAddress);
                newElem.SetAttribute(strEntryId, org.strEntryId);
                newElem.SetAttribute(strNotesId, org.strNotesId);
                newElem.SetAttribute(strNotesAddressBook, org.strNotesAddressBook);
                newElem.SetAttribute(strType, org.strType);
                // プロファイル
                newElem.SetAttribute(strProfile, org.uiProfile.ToString());

                xnSrcOrg.AppendChild(newElem);
            }
        }

        /// <summary>
        /// Builds one CfgWfFTPInfo for each node the path selects, reading the name, address and
        /// profile attributes. The out list is created first, so an early return still hands back
        /// an empty list.
        /// </summary>
        internal void GetFTPProfileList(string strFTPProfileListXPath, out System.Collections.ArrayList arrFTPProfileList)
        {
            arrFTPProfileList = new System.Collections.ArrayList();
            if (string.IsNullOrEmpty(strFTPInfoAddrsesXPath))
            {
                return;
            }

            System.Xml.XmlNodeList xnl = getXmlNodes(strFTPProfileListXPath);
            foreach (System.Xml.XmlNode xnTemp in xnl)
            {
                CfgWfFTPInfo objTemp = new CfgWfFTPInfo();

                System.Xml.XmlNode xnTmp = xnTemp.SelectSingleNode("@name");
                if (xnTmp != null)
                {
                    objTemp.strName = xnTmp.InnerText;
                }
                System.Xml.XmlNode xnTmp2 = xnTemp.SelectSingleNode(strFTPInfoAddrsesXPath);
                if (xnTmp2 != null)
                {
                    objTemp.strAddress = xnTmp2.InnerText;
                }
                System.Xml.XmlNode xnTmp3 = xnTemp.SelectSingleNode(strFTPInfoProfileXPath);
                // Profile text that fails to parse becomes 0, and a missing attribute leaves the
                // object's default.
                if (xnTmp3 != null)
                {
                    uint uiTemp = 0;
                    uint.TryParse(xnTmp3.InnerText, out uiTemp);
                    objTemp.uiProfile = uiTemp;
                }

                arrFTPProfileList.Add(objTemp);
            }
        }

        /// <summary>
        /// Rewrites the children of the profilelist node as ftpinfo elements carrying name, address
        /// and profile attributes. A null or empty path, a null list or a missing node leaves the
        /// document unchanged.
        /// </summary>
        internal void SetFTPProfileList(string strFTPProfileListXPath, System.Collections.ArrayList arrFTPProfileList)
        {
            if (string.IsNullOrEmpty(strFTPProfileListXPath))
            {
                return;
            }
            if (arrFTPProfileList == null)
            {
                return;
            }

            System.Xml.XmlNode xnSrcOrg = getXmlNode(strFTPProfileListXPath);
            if (xnSrcOrg == null)
            {
                return;
            }
            removeChild(ref xnSrcOrg);

            string strTag = strFTPInfoXPath.Substring(1);

            foreach (CfgWfFTPInfo org in arrFTPProfileList)
            {
                // As with mail entries, the tag comes from Substring(1), so it matches the ftpinfo
                // name that GetFTPProfileList selects.
                System.Xml.XmlElement newElem = XML.CreateElement(strTag);

                newElem.SetAttribute(strName, org.strName);
                newElem.SetAttribute(strAddress, org.strAddress);
                newElem.SetAttribute(strProfile, org.uiProfile.ToString());

                xnSrcOrg.AppendChild(newElem);
            }
        }
        #endregion

        /// <summary>
        /// Hands the settings document to the base class. Every property above reaches the document
        /// only through the inherited helpers.
        /// </summary>
        public UsrOtherSettings(XmlDocument xmlDoc)
            : base(xmlDoc)
        {
        }
    }
}

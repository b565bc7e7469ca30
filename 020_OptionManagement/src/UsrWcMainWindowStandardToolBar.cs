/*
 * Exposes the attributes of one standard-toolbar XML node as uint properties, reading through
 * getUintValue and writing the decimal text of a value through setValue, both inherited from
 * XmlRefData. Every XPath is relative, with no leading slash, so it resolves against the node
 * handed to the constructor rather than the document root. The toolbar node carries an enabled
 * attribute and a position child with x and y. Each button is an element under items that holds
 * both an enabled and an order attribute, and each of those has its own property. This class keeps
 * no state beyond what the base class holds.
 */
using System.Xml;

namespace OptionManagement {
    /// <summary>
    /// ユーザ設定WcMain_Windows標準ツールバーの管理XMLデータを編集するクラスです。
    /// </summary>
    public class UsrWcMainWindowStandardToolBar : XmlRefData {
        /// <summary>
        /// 標準ツールバーの有効・無効にアクセスするXPath。
        /// </summary>
        private const string strEnabledXPath
                = @"@enabled";

        /// <summary>
        /// 標準ツールバーのカーソル位置XにアクセスするXPath。
        /// </summary>
        private const string strPositionXXPath
            = @"position/@x";

        /// <summary>
        /// 標準ツールバーのカーソル位置YにアクセスするXPath。
        /// </summary>
        private const string strPositionYXPath
            = @"position/@y";

        /// <summary>
        /// 確定編集ボタン有効のXパス。
        /// </summary>
        private const string strNewDictXPath
            = @"items/new_dictasion/@enabled";

        /// <summary>
        /// 確定編集ボタンの順序パス。
        /// </summary>
        private const string strNewDictOrderXPath
            = @"items/new_dictasion/@order";

        /// <summary>
        /// 再編集ボタン有効のXパス。
        /// </summary>
        private const string strEditDictXPath
            = @"items/edit_dictasion/@enabled";

        /// <summary>
        /// 再編集ボタンの順序パス。
        /// </summary>
        private const string strEditDictOrderXPath
            = @"items/edit_dictasion/@order";

        /// <summary>
        /// 文字起こしボタン有効のXパス。
        /// </summary>
        private const string strConvertDictasionXPath
            = @"items/convert_dictasion/@enabled";

        /// <summary>
        /// 文字起こしボタンの順序パス。
        /// </summary>
        private const string strConvertDictasionOrderXPath
            = @"items/convert_dictasion/@order";

        /// <summary>
        /// VR再変換ボタン有効のXパス。
        /// </summary>
        private const string strStartVoiceRecognitionXPath
            = @"items/start_voice_recognition/@enabled";

        /// <summary>
        /// VR再変換ボタンの順序パス。
        /// </summary>
        private const string strStartVoiceRecognitionOrderXPath
            = @"items/start_voice_recognition/@order";

        /// <summary>
        /// インポートボタン有効のXパス。
        /// </summary>
        private const string strImportDictasionXPath
            = @"items/import_dictasion/@enabled";

        /// <summary>
        /// インポートボタンの順序パス。
        /// </summary>
        private const string strImportDictasionOrderXPath
            = @"items/import_dictasion/@order";

        /// <summary>
        /// エクスポートボタン有効のXパス。
        /// </summary>
        private const string strExportDictasionXPath
            = @"items/export_dictasion/@enabled";

        /// <summary>
        /// エクスポートボタンの順序パス。
        /// </summary>
        private const string strExportDictasionOrderXPath
            = @"items/export_dictasion/@order";

        /// <summary>
        /// 分割ボタン有効のXパス。
        /// </summary>
        private const string strSplitXPath
            = @"items/split/@enabled";

        /// <summary>
        /// 分割ボタンの順序パス。
        /// </summary>
        private const string strSplitOrderXPath
            = @"items/split/@order";

        /// <summary>
        /// 結合ボタン有効のXパス。
        /// </summary>
        private const string strJoinXPath
            = @"items/join/@enabled";

        /// <summary>
        /// 結合ボタンの順序パス。
        /// </summary>
        private const string strJoinOrderXPath
            = @"items/join/@order";

        /// <summary>
        /// 暗号化ボタン有効のXパス。
        /// </summary>
        private const string strEncryptXPath
            = @"items/encrypt/@enabled";

        /// <summary>
        /// 暗号化ボタンの順序パス。
        /// </summary>
        private const string strEncryptOrderXPath
            = @"items/encrypt/@order";

        /// <summary>
        /// 復号ボタン有効のXパス。
        /// </summary>
        private const string strDecryptXPath
            = @"items/decrypt/@enabled";

        /// <summary>
        /// 復号ボタンの順序パス。
        /// </summary>
        private const string strDecryptOrderXPath
            = @"items/decrypt/@order";

        /// <summary>
        /// インデックスマーク挿入ボタン有効のXパス。
        /// </summary>
        private const string strInsertIndexMarkXPath
            = @"items/insert_index_mark/@enabled";

        /// <summary>
        /// インデックスマーク挿入ボタンの順序パス。
        /// </summary>
        private const string strInsertIndexMarkOrderXPath
            = @"items/insert_index_mark/@order";

        /// <summary>
        /// インデックスマーク消去ボタン有効のXパス。
        /// </summary>
        private const string strDeleteIndexMarkXPath
            = @"items/delete_index_mark/@enabled";

        /// <summary>
        /// インデックスマーク消去ボタンの順序パス。
        /// </summary>
        private const string strDeleteIndexMarkOrderXPath
            = @"items/delete_index_mark/@order";

        /// <summary>
        /// インデックスマーク一覧ボタン有効のXパス。
        /// </summary>
        private const string strViewAllIndexMarkXPath
            = @"items/view_all_index_mark/@enabled";

        /// <summary>
        /// インデックスマーク一覧ボタンの順序パス。
        /// </summary>
        private const string strViewAllIndexMarkOrderXPath
            = @"items/view_all_index_mark/@order";

        /// <summary>
        /// ファイルステータス変更ボタン有効のXパス。
        /// </summary>
        private const string strChangeStatusXPath
            = @"items/change_status/@enabled";

        /// <summary>
        /// ファイルステータス変更ボタンの順序パス。
        /// </summary>
        private const string strChangeStatusOrderXPath
            = @"items/change_status/@order";

        /// <summary>
        /// 最新の情報に更新ボタン有効のXパス。
        /// </summary>
        private const string strRefreshXPath
            = @"items/refresh/@enabled";

        /// <summary>
        /// 最新の情報に更新ボタンの順序パス。
        /// </summary>
        private const string strRefreshOrderXPath
            = @"items/refresh/@order";

        /// <summary>
        /// 再生コントロールウィンドウに切替ボタン有効のXパス。
        /// </summary>
        private const string strSwitchToPlaybackControlWindowXPath
            = @"items/switch_to_playback_control_window/@enabled";

        /// <summary>
        /// 再生コントロールウィンドウに切替ボタンの順序パス。
        /// </summary>
        private const string strSwitchToPlaybackControlWindowOrderXPath
            = @"items/switch_to_playback_control_window/@order";

        /// <summary>
        /// ホットキー管理画面に切替ボタン有効のXパス。
        /// </summary>
        private const string strHotKeysXPath
            = @"items/hot_keys/@enabled";

        /// <summary>
        /// ホットキー管理画面に切替ボタンの順序パス。
        /// </summary>
        private const string strHotKeysOrderXPath
            = @"items/hot_keys/@order";

        /// <summary>
        /// 話者辞書選択ボタン有効のXパス。
        /// </summary>
        private const string strSelectSpeakerXPath
            = @"items/select_speaker/@enabled";

        /// <summary>
        /// 話者辞書選択ボタンの順序パス。
        /// </summary>
        private const string strSelectSpeakerOrderXPath
            = @"items/select_speaker/@order";

        /// <summary>
        /// 総当りボタン有効のXパス。
        /// </summary>
        private const string strIntroScanXPath
            = @"items/intro_scan/@enabled";

        /// <summary>
        /// 総当りボタンの順序パス。
        /// </summary>
        private const string strIntroScanOrderXPath
            = @"items/intro_scan/@order";

        /// <summary>
        /// ジョブデータ編集ボタン有効のXパス。
        /// </summary>
        private const string strEditJobDataXPath
            = @"items/edit_job_data/@enabled";

        /// <summary>
        /// ジョブデータ編集ボタンの順序パス。
        /// </summary>
        private const string strEditJobDataOrderXPath
            = @"items/edit_job_data/@order";

        /// <summary>
        /// タイプ録開始ボタン有効のXパス。
        /// </summary>
        private const string strStartTranscriptionXPath
            = @"items/start_transcription/@enabled";

        /// <summary>
        /// タイプ録開始ボタンの順序パス。
        /// </summary>
        private const string strStartTranscriptionOrderXPath
            = @"items/start_transcription/@order";

        /// <summary>
        /// 録音開始ボタン有効のXパス。
        /// </summary>
        private const string strStartAudioCaptureXPath
            = @"items/start_audio_capture/@enabled";

        /// <summary>
        /// 録音開始ボタンの順序パス。
        /// </summary>
        private const string strStartAudioCaptureOrderXPath
            = @"items/start_audio_capture/@order";

        /// <summary>
        /// フットスイッチ設定ボタン有効のXパス。
        /// </summary>
        private const string strFootSwitchSettingsXPath
            = @"items/foot_switch_settings/@enabled";

        /// <summary>
        /// フットスイッチ設定ボタンの順序パス。
        /// </summary>
        private const string strFootSwitchSettingsOrderXPath
            = @"items/foot_switch_settings/@order";
        /// <summary>
        /// OpenDocumentボタン有効のXパス。
        /// </summary>
        private const string strOpenDocumentXPath
            = @"items/open_document/@enabled";

        /// <summary>
        /// OpenDocumentボタンの順序パス。
        /// </summary>
        private const string strOpenDocumentOrderXPath
            = @"items/open_document/@order";

        /// <summary>
        /// AssociateWithDocumentボタン有効のXパス。
        /// </summary>
        private const string strAssociateWithDocumentXPath
            = @"items/associate_with_document/@enabled";

        /// <summary>
        /// AssociateWithDocumentボタンの順序パス。
        /// </summary>
        private const string strAssociateWithDocumentOrderXPath
            = @"items/associate_with_document/@order";

        /// <summary>
        /// RemoveAssociationWithDocumentボタン有効のXパス。
        /// </summary>
        private const string strRemoveAssociationWithDocumentXPath
            = @"items/remove_association_with_document/@enabled";

        /// <summary>
        /// RemoveAssociationWithDocumentボタンの順序パス。
        /// </summary>
        private const string strRemoveAssociationWithDocumentOrderXPath
            = @"items/remove_association_with_document/@order";

        /// <summary>
        /// 標準ツールバーの有効、無効。
        /// </summary>
        public uint uiEnabled {
            // Resolves to the enabled attribute on the toolbar node itself, since @enabled has no
            // element step in front of it.
            get { return getUintValue(strEnabledXPath); }
            // uint.ToString() writes plain decimal digits, so setting 1 stores the text "1"; a
            // uint cannot be negative, so the stored text always lies between "0" and
            // "4294967295".
            set { setValue(strEnabledXPath, value.ToString()); }
        }

        /// <summary>
        /// 標準ツールバーのカーソル位置X。
        /// </summary>
        public uint uiPositionX {
            // Reads the x attribute of the position child element of the toolbar node.
            get { return getUintValue(strPositionXXPath); }
            // X and Y are separate attributes, so moving the toolbar takes two setter calls, one
            // for each coordinate.
            set { setValue(strPositionXXPath, value.ToString()); }
        }

        /// <summary>
        /// 標準ツールバーのカーソル位置Y。
        /// </summary>
        public uint uiPositionY {
            // Reads the y attribute of the same position element that uiPositionX uses.
            get { return getUintValue(strPositionYXPath); }
            set { setValue(strPositionYXPath, value.ToString()); }
        }

        /// <summary>
        /// 確定編集ボタン有効。
        /// </summary>
        public uint uiNewDictasion {
            // Property and constant names differ from element names here: uiNewDictasion reads
            // items/new_dictasion through strNewDictXPath, so search by the XPath text when
            // tracing a setting in the XML.
            get { return getUintValue(strNewDictXPath); }
            set { setValue(strNewDictXPath, value.ToString()); }
        }

        /// <summary>
        /// 確定編集ボタンの順序。
        /// </summary>
        public uint uiNewDictasionOrder {
            // Reads @order on the same items/new_dictasion element whose enabled flag
            // uiNewDictasion holds; the flag and the order for one button always come from one
            // element.
            get { return getUintValue(strNewDictOrderXPath); }
            set { setValue(strNewDictOrderXPath, value.ToString()); }
        }

        /// <summary>
        /// 再編集ボタン有効。
        /// </summary>
        public uint uiEditDictasion {
            // Reads @enabled on items/edit_dictasion, paired with uiEditDictasionOrder on the same
            // element.
            get { return getUintValue(strEditDictXPath); }
            set { setValue(strEditDictXPath, value.ToString()); }
        }

        /// <summary>
        /// 再編集ボタンの順序。
        /// </summary>
        public uint uiEditDictasionOrder {
            // Reads @order on items/edit_dictasion.
            get { return getUintValue(strEditDictOrderXPath); }
            set { setValue(strEditDictOrderXPath, value.ToString()); }
        }

        /// <summary>
        /// 文字起こしボタン有効。
        /// </summary>
        public uint uiConvertDictasion {
            // Reads @enabled on items/convert_dictasion; the property name follows the constant,
            // not the element.
            get { return getUintValue(strConvertDictasionXPath); }
            set { setValue(strConvertDictasionXPath, value.ToString()); }
        }

        /// <summary>
        /// 文字起こしボタンの順序。
        /// </summary>
        public uint uiConvertDictasionOrder {
            // Reads @order on items/convert_dictasion, the element shared with uiConvertDictasion.
            get { return getUintValue(strConvertDictasionOrderXPath); }
            set { setValue(strConvertDictasionOrderXPath, value.ToString()); }
        }

        /// <summary>
        /// VR再変換ボタン有効。
        /// </summary>
        public uint uiStartVoiceRecognition {
            // Reads @enabled on items/start_voice_recognition.
            get { return getUintValue(strStartVoiceRecognitionXPath); }
            set { setValue(strStartVoiceRecognitionXPath, value.ToString()); }
        }

        /// <summary>
        /// VR再変換ボタンの順序。
        /// </summary>
        public uint uiStartVoiceRecognitionOrder {
            // Reads @order on items/start_voice_recognition; writing 4 stores the text "4" on that
            // element.
            get { return getUintValue(strStartVoiceRecognitionOrderXPath); }
            set { setValue(strStartVoiceRecognitionOrderXPath, value.ToString()); }
        }

        /// <summary>
        /// インポートボタン有効。
        /// </summary>
        public uint uiImportDictasion {
            // Reads @enabled on items/import_dictasion.
            get { return getUintValue(strImportDictasionXPath); }
            set { setValue(strImportDictasionXPath, value.ToString()); }
        }

        /// <summary>
        /// インポートボタンの順序。
        /// </summary>
        public uint uiImportDictasionOrder {
            // Reads @order on items/import_dictasion.
            get { return getUintValue(strImportDictasionOrderXPath); }
            set { setValue(strImportDictasionOrderXPath, value.ToString()); }
        }

        /// <summary>
        /// エクスポートボタン有効。
        /// </summary>
        public uint uiExportDictasion {
            // Reads @enabled on items/export_dictasion.
            get { return getUintValue(strExportDictasionXPath); }
            set { setValue(strExportDictasionXPath, value.ToString()); }
        }

        /// <summary>
        /// エクスポートボタンの順序。
        /// </summary>
        public uint uiExportDictasionOrder {
            // Reads @order on items/export_dictasion.
            get { return getUintValue(strExportDictasionOrderXPath); }
            set { setValue(strExportDictasionOrderXPath, value.ToString()); }
        }

        /// <summary>
        /// 分割ボタン有効。
        /// </summary>
        public uint uiSplit {
            // Reads @enabled on items/split, paired with uiSplitOrder.
            get { return getUintValue(strSplitXPath); }
            set { setValue(strSplitXPath, value.ToString()); }
        }

        /// <summary>
        /// 分割ボタンの順序。
        /// </summary>
        public uint uiSplitOrder {
            // Reads @order on items/split.
            get { return getUintValue(strSplitOrderXPath); }
            set { setValue(strSplitOrderXPath, value.ToString()); }
        }

        /// <summary>
        /// 結合ボタン有効。
        /// </summary>
        public uint uiJoin {
            // Reads @enabled on items/join.
            get { return getUintValue(strJoinXPath); }
            set { setValue(strJoinXPath, value.ToString()); }
        }

        /// <summary>
        /// 結合ボタンの順序。
        /// </summary>
        public uint uiJoinOrder {
            // Reads @order on items/join.
            get { return getUintValue(strJoinOrderXPath); }
            set { setValue(strJoinOrderXPath, value.ToString()); }
        }

        /// <summary>
        /// 暗号化ボタン有効。
        /// </summary>
        public uint uiEncrypt {
            // Reads @enabled on items/encrypt; this is only the button setting in the XML node and
            // is not tied to any encryption code in this class.
            get { return getUintValue(strEncryptXPath); }
            set { setValue(strEncryptXPath, value.ToString()); }
        }

        /// <summary>
        /// 暗号化ボタンの順序。
        /// </summary>
        public uint uiEncryptOrder {
            // Reads @order on items/encrypt.
            get { return getUintValue(strEncryptOrderXPath); }
            set { setValue(strEncryptOrderXPath, value.ToString()); }
        }

        /// <summary>
        /// 復号ボタン有効。
        /// </summary>
        public uint uiDecrypt {
            // Reads @enabled on items/decrypt.
            get { return getUintValue(strDecryptXPath); }
            set { setValue(strDecryptXPath, value.ToString()); }
        }

        /// <summary>
        /// 復号ボタンの順序。
        /// </summary>
        public uint uiDecryptOrder {
            // Reads @order on items/decrypt.
            get { return getUintValue(strDecryptOrderXPath); }
            set { setValue(strDecryptOrderXPath, value.ToString()); }
        }

        /// <summary>
        /// インデックスマーク挿入ボタン有効。
        /// </summary>
        public uint uiInsertIndexMark {
            // Reads @enabled on items/insert_index_mark; inserting, deleting and listing index
            // marks each have their own element and their own pair of properties.
            get { return getUintValue(strInsertIndexMarkXPath); }
            set { setValue(strInsertIndexMarkXPath, value.ToString()); }
        }

        /// <summary>
        /// インデックスマーク挿入ボタンの順序。
        /// </summary>
        public uint uiInsertIndexMarkOrder {
            // Reads @order on items/insert_index_mark.
            get { return getUintValue(strInsertIndexMarkOrderXPath); }
            set { setValue(strInsertIndexMarkOrderXPath, value.ToString()); }
        }

        /// <summary>
        /// インデックスマーク消去ボタン有効。
        /// </summary>
        public uint uiDeleteIndexMark {
            // Reads @enabled on items/delete_index_mark.
            get { return getUintValue(strDeleteIndexMarkXPath); }
            set { setValue(strDeleteIndexMarkXPath, value.ToString()); }
        }

        /// <summary>
        /// インデックスマーク消去ボタンの順序。
        /// </summary>
        public uint uiDeleteIndexMarkOrder {
            // Reads @order on items/delete_index_mark.
            get { return getUintValue(strDeleteIndexMarkOrderXPath); }
            set { setValue(strDeleteIndexMarkOrderXPath, value.ToString()); }
        }

        /// <summary>
        /// インデックスマーク一覧ボタン有効。
        /// </summary>
        public uint uiViewAllIndexMark {
            // Reads @enabled on items/view_all_index_mark.
            get { return getUintValue(strViewAllIndexMarkXPath); }
            set { setValue(strViewAllIndexMarkXPath, value.ToString()); }
        }

        /// <summary>
        /// インデックスマーク一覧ボタンの順序。
        /// </summary>
        public uint uiViewAllIndexMarkOrder {
            // Reads @order on items/view_all_index_mark.
            get { return getUintValue(strViewAllIndexMarkOrderXPath); }
            set { setValue(strViewAllIndexMarkOrderXPath, value.ToString()); }
        }

        /// <summary>
        /// ファイルステータス変更ボタン有効。
        /// </summary>
        public uint uiChangeStatus {
            // Reads @enabled on items/change_status.
            get { return getUintValue(strChangeStatusXPath); }
            set { setValue(strChangeStatusXPath, value.ToString()); }
        }

        /// <summary>
        /// ファイルステータス変更ボタンの順序。
        /// </summary>
        public uint uiChangeStatusOrder {
            // Reads @order on items/change_status.
            get { return getUintValue(strChangeStatusOrderXPath); }
            set { setValue(strChangeStatusOrderXPath, value.ToString()); }
        }

        /// <summary>
        /// 最新の情報に更新ボタン有効。
        /// </summary>
        public uint uiRefresh {
            // Reads @enabled on items/refresh.
            get { return getUintValue(strRefreshXPath); }
            set { setValue(strRefreshXPath, value.ToString()); }
        }

        /// <summary>
        /// 最新の情報に更新ボタンの順序。
        /// </summary>
        public uint uiRefreshOrder {
            // Reads @order on items/refresh.
            get { return getUintValue(strRefreshOrderXPath); }
            set { setValue(strRefreshOrderXPath, value.ToString()); }
        }

        /// <summary>
        /// 再生コントロールウィンドウに切替ボタン有効。
        /// </summary>
        public uint uiSwitchToPlaybackControlWindow {
            // Reads @enabled on items/switch_to_playback_control_window.
            get { return getUintValue(strSwitchToPlaybackControlWindowXPath); }
            set { setValue(strSwitchToPlaybackControlWindowXPath, value.ToString()); }
        }

        /// <summary>
        /// 再生コントロールウィンドウに切替ボタンの順序。
        /// </summary>
        public uint uiSwitchToPlaybackControlWindowOrder {
            // Reads @order on items/switch_to_playback_control_window; the constant name repeats
            // the element name with an Order suffix, as every pair in this class does.
            get { return getUintValue(strSwitchToPlaybackControlWindowOrderXPath); }
            set { setValue(strSwitchToPlaybackControlWindowOrderXPath, value.ToString()); }
        }

        /// <summary>
        /// ホットキー管理画面に切替ボタン有効。
        /// </summary>
        public uint uiHotKeys {
            // Reads @enabled on items/hot_keys.
            get { return getUintValue(strHotKeysXPath); }
            set { setValue(strHotKeysXPath, value.ToString()); }
        }

        /// <summary>
        /// ホットキー管理画面に切替ボタンの順序。
        /// </summary>
        public uint uiHotKeysOrder {
            // Reads @order on items/hot_keys.
            get { return getUintValue(strHotKeysOrderXPath); }
            set { setValue(strHotKeysOrderXPath, value.ToString()); }
        }

        /// <summary>
        /// 話者選択ボタン有効。
        /// </summary>
        public uint uiSelectSpeaker {
            // Reads @enabled on items/select_speaker through strSelectSpeakerXPath.
            get { return getUintValue(strSelectSpeakerXPath); }
            set { setValue(strSelectSpeakerXPath, value.ToString()); }
        }

        /// <summary>
        /// 話者選択ボタンの順序。
        /// </summary>
        public uint uiSelectSpeakerOrder {
            // Reads @order on items/select_speaker.
            get { return getUintValue(strSelectSpeakerOrderXPath); }
            set { setValue(strSelectSpeakerOrderXPath, value.ToString()); }
        }

        /// <summary>
        /// 総当りボタン有効。
        /// </summary>
        public uint uiIntroScan {
            // Reads @enabled on items/intro_scan; the element name, not the doc comment,
            // determines which attribute is read.
            get { return getUintValue(strIntroScanXPath); }
            set { setValue(strIntroScanXPath, value.ToString()); }
        }

        /// <summary>
        /// 総当りボタンの順序。
        /// </summary>
        public uint uiIntroScanOrder {
            // Reads @order on items/intro_scan.
            get { return getUintValue(strIntroScanOrderXPath); }
            set { setValue(strIntroScanOrderXPath, value.ToString()); }
        }

        /// <summary>
        /// ジョブデータ編集ボタン有効。
        /// </summary>
        public uint uiEditJobData {
            // Reads @enabled on items/edit_job_data.
            get { return getUintValue(strEditJobDataXPath); }
            set { setValue(strEditJobDataXPath, value.ToString()); }
        }

        /// <summary>
        /// ジョブデータ編集ボタンの順序。
        /// </summary>
        public uint uiEditJobDataOrder {
            // Reads @order on items/edit_job_data.
            get { return getUintValue(strEditJobDataOrderXPath); }
            set { setValue(strEditJobDataOrderXPath, value.ToString()); }
        }

        /// <summary>
        /// タイプ録開始ボタン有効。
        /// </summary>
        public uint uiStartTranscription {
            // Reads @enabled on items/start_transcription.
            get { return getUintValue(strStartTranscriptionXPath); }
            set { setValue(strStartTranscriptionXPath, value.ToString()); }
        }

        /// <summary>
        /// タイプ録開始ボタンの順序。
        /// </summary>
        public uint uiStartTranscriptionOrder {
            // Reads @order on items/start_transcription.
            get { return getUintValue(strStartTranscriptionOrderXPath); }
            set { setValue(strStartTranscriptionOrderXPath, value.ToString()); }
        }

        /// <summary>
        /// 録音開始ボタン有効。
        /// </summary>
        public uint uiStartAudioCapture {
            // Reads @enabled on items/start_audio_capture.
            get { return getUintValue(strStartAudioCaptureXPath); }
            set { setValue(strStartAudioCaptureXPath, value.ToString()); }
        }

        /// <summary>
        /// 録音開始ボタンの順序。
        /// </summary>
        public uint uiStartAudioCaptureOrder {
            // Reads @order on items/start_audio_capture.
            get { return getUintValue(strStartAudioCaptureOrderXPath); }
            set { setValue(strStartAudioCaptureOrderXPath, value.ToString()); }
        }

        /// <summary>
        /// フットスイッチ設定ボタン有効。
        /// </summary>
        public uint uiFootSwitchSettings {
            // Reads @enabled on items/foot_switch_settings.
            get { return getUintValue(strFootSwitchSettingsXPath); }
            set { setValue(strFootSwitchSettingsXPath, value.ToString()); }
        }

        /// <summary>
        /// フットスイッチ設定ボタンの順序。
        /// </summary>
        public uint uiFootSwitchSettingsOrder {
            // Reads @order on items/foot_switch_settings.
            get { return getUintValue(strFootSwitchSettingsOrderXPath); }
            set { setValue(strFootSwitchSettingsOrderXPath, value.ToString()); }
        }

        /// <summary>
        /// OpenDocumentボタン有効。
        /// </summary>
        public uint uiOpenDocument {
            // Reads @enabled on items/open_document; this and the two document-association buttons
            // below follow the same enabled-and-order pattern as the rest of the items.
            get { return getUintValue(strOpenDocumentXPath); }
            set { setValue(strOpenDocumentXPath, value.ToString()); }
        }

        /// <summary>
        /// OpenDocumentボタンの順序。
        /// </summary>
        public uint uiOpenDocumentOrder {
            // Reads @order on items/open_document.
            get { return getUintValue(strOpenDocumentOrderXPath); }
            set { setValue(strOpenDocumentOrderXPath, value.ToString()); }
        }

        /// <summary>
        /// AssociateWithDocumentボタン有効。
        /// </summary>
        public uint uiAssociateWithDocument {
            // Reads @enabled on items/associate_with_document.
            get { return getUintValue(strAssociateWithDocumentXPath); }
            set { setValue(strAssociateWithDocumentXPath, value.ToString()); }
        }

        /// <summary>
        /// AssociateWithDocumentボタンの順序。
        /// </summary>
        public uint uiAssociateWithDocumentOrder {
            // Reads @order on items/associate_with_document.
            get { return getUintValue(strAssociateWithDocumentOrderXPath); }
            set { setValue(strAssociateWithDocumentOrderXPath, value.ToString()); }
        }

        /// <summary>
        /// RemoveAssociationWithDocumentボタン有効。
        /// </summary>
        public uint uiRemoveAssociationWithDocument {
            // Reads @enabled on items/remove_association_with_document; adding a new button means
            // adding both XPath constants and both properties in this same form.
            get { return getUintValue(strRemoveAssociationWithDocumentXPath); }
            set { setValue(strRemoveAssociationWithDocumentXPath, value.ToString()); }
        }

        /// <summary>
        /// RemoveAssociationWithDocumentボタンの順序。
        /// </summary>
        public uint uiRemoveAssociationWithDocumentOrder {
            // Reads @order on items/remove_association_with_document, the last pair in the class.
            get { return getUintValue(strRemoveAssociationWithDocumentOrderXPath); }
            set { setValue(strRemoveAssociationWithDocumentOrderXPath, value.ToString()); }
        }

        /// <summary>
        /// UsrWcMainWindowStandardToolBarクラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="xmlNode">管理XMLデータのノード全体。</param>
        public UsrWcMainWindowStandardToolBar(XmlNode xmlNode)
            : base(xmlNode) { }
    }
}

/*
 * Exposes settings of the transcribe bar XML document as uint properties: the window position, a
 * button count, an enabled flag and an order for each bar item, and one value for the change
 * status dialog. The XPaths are absolute under /transcribe_bar, so the class works on the whole
 * XmlDocument passed to its XmlData base rather than on one node. Reads go through getUintValue
 * and writes store the decimal text of the value through setValue. There is no local parsing or
 * int.MaxValue fallback here, unlike UsrWcPlaybackControlWindow.
 */
using System.Xml;

namespace OptionManagement {
    /// <summary>
    /// ユーザ設定WcTranscribeBarの管理XMLデータを編集するクラスです。
    /// </summary>
    public class UsrWcTranscribeBar : XmlData {
        /// <summary>
        /// ウィンドウのカーソル位置XにアクセスするXPath。
        /// </summary>
        private const string strPositionXXPath
            = @"/transcribe_bar/position/@x";

        /// <summary>
        /// ウィンドウのカーソル位置YにアクセスするXPath。
        /// </summary>
        private const string strPositionYXPath
            = @"/transcribe_bar/position/@y";

        /// <summary>
        /// ボタンの表示個数にアクセスするXPath。
        /// </summary>
        private const string strNumberOfRightButtonXPath
            = @"/transcribe_bar/number_of_right_button/@value";

        /// <summary>
        /// ボリュ－ムバ－の有効・無効にアクセスするXpath
        /// </summary>
        private const string strVolumeXPath
            = @"/transcribe_bar/volume/@enabled";
        /// <summary>
        /// ボリュームの順序にアクセスするXpath。
        /// </summary>
        private const string strVolumeOrderXPath
            = @"/transcribe_bar/volume/@order";

        /// <summary>
        /// スピートバーの有効・無効にアクセスするXpath
        /// </summary>
        private const string strSpeedXPath
            = @"/transcribe_bar/speed/@enabled";
        /// <summary>
        /// スピートの順序にアクセスするXpath。
        /// </summary>
        private const string strSpeedOrderXPath
            = @"/transcribe_bar/speed/@order";

        /// <summary>
        /// ノイズキャンセルの有効・無効にアクセスするXpath
        /// </summary>
        private const string strNoiseCancelXPath
            = @"/transcribe_bar/noise_cancel/@enabled";
        /// <summary>
        /// ノイズキャンセルの順序にアクセスするXpath。
        /// </summary>
        private const string strNoiseCancelOrderXPath
            = @"/transcribe_bar/noise_cancel/@order";

        /// <summary>
        /// トーンバー有効のXpath。
        /// </summary>
        private const string strToneXPath
            = @"/transcribe_bar/tone/@enabled";
        /// <summary>
        /// トーンバーの順序にアクセスするXpath。
        /// </summary>
        private const string strToneOrderXPath
            = @"/transcribe_bar/tone/@order";

        /// <summary>
        /// テープ情報の有効・無効にアクセスするXpath
        /// </summary>
        private const string strPropertiesXPath
            = @"/transcribe_bar/properties/@enabled";
        /// <summary>
        /// テープ情報の順序にアクセスするXpath。
        /// </summary>
        private const string strPropertiesOrderXPath
            = @"/transcribe_bar/properties/@order";

        /// <summary>
        /// チャンネルボタンの有効・無効にアクセスするXpath
        /// </summary>
        private const string strSelectChannelXPath
            = @"/transcribe_bar/select_channel/@enabled";
        /// <summary>
        /// チャンネルボタンの順序にアクセスするXpath。
        /// </summary>
        private const string strSelectChannelOrderXPath
            = @"/transcribe_bar/select_channel/@order";

        /// <summary>
        /// インデックスマーク挿入・消去の有効・無効にアクセスするXpath
        /// </summary>
        private const string strAddDeleteIndexMarkXPath
            = @"/transcribe_bar/add_delete_index_mark/@enabled";
        /// <summary>
        /// インデックスマーク挿入・消去の順序にアクセスするXpath。
        /// </summary>
        private const string strAddDeleteIndexMarkOrderXPath
            = @"/transcribe_bar/add_delete_index_mark/@order";

        /// <summary>
        /// ファストファワド・フオワドの有効・無効にアクセスするXpath
        /// </summary>
        private const string strSwitchBetweenTrancribeAndPlaybackXPath
            = @"/transcribe_bar/switch_between_trancribe_and_playback/@enabled";
        /// <summary>
        /// ファストファワド・フオワドの順序にアクセスするXpath。
        /// </summary>
        private const string strSwitchBetweenTrancribeAndPlaybackOrderXPath
            = @"/transcribe_bar/switch_between_trancribe_and_playback/@order";

        /// <summary>
        /// Microphone入力に切り替えの有効・無効にアクセスするXpath
        /// </summary>
        private const string strChangeMicrophoneDeviceXPath
            = @"/transcribe_bar/change_microphone_device/@enabled";
        /// <summary>
        /// Microphone入力に切り替えの順序にアクセスするXpath。
        /// </summary>
        private const string strChangeMicrophoneDeviceOrderXPath
            = @"/transcribe_bar/change_microphone_device/@order";

        /// <summary>
        /// ファイルステータス変更ダイアログの次のファイルを文字起こしにアクセスするXpath。
        /// </summary>
        private const string strChangeStatusDialogTranscribeNextFileXPath
            = @"/transcribe_bar/change_status_dialog/transcribe_next_file/@value";

        /// <summary>
        /// ウィンドウのカーソル位置Xを取得、設定します。
        /// </summary>
        public uint uiPositionX {
            // Reads /transcribe_bar/position/@x from the document root, so if the root element has
            // another name the path finds no node.
            get { return getUintValue(strPositionXXPath); }
            set { setValue(strPositionXXPath, value.ToString()); }
        }
        /// <summary>
        /// ウィンドウのカーソル位置Yを取得、設定します。
        /// </summary>
        public uint uiPositionY {
            // Reads y from the same position element that uiPositionX uses.
            get { return getUintValue(strPositionYXPath); }
            set { setValue(strPositionYXPath, value.ToString()); }
        }

        /// <summary>
        /// ボタンの表示個数を取得、設定します。
        /// </summary>
        public uint uiNumberOfRightButton {
            // Unlike the item entries, this reads a value attribute rather than enabled or order.
            get { return getUintValue(strNumberOfRightButtonXPath); }
            set { setValue(strNumberOfRightButtonXPath, value.ToString()); }
        }
        /// <summary>
        /// ボリュームバーの有効、無効。
        /// </summary>
        public uint uiVolume {
            // Each bar item, starting with volume, is one element carrying both @enabled and
            // @order, and each attribute is read by its own property.
            get { return getUintValue(strVolumeXPath); }
            set { setValue(strVolumeXPath, value.ToString()); }
        }
        /// <summary>
        /// ボリュームの順序。
        /// </summary>
        public uint uiVolumeOrder {
            // Reads @order on the volume element that uiVolume also uses.
            get { return getUintValue(strVolumeOrderXPath); }
            set { setValue(strVolumeOrderXPath, value.ToString()); }
        }

        /// <summary>
        /// スピードバーの有効、無効。
        /// </summary>
        public uint uiSpeed {
            // Reads @enabled on the speed element.
            get { return getUintValue(strSpeedXPath); }
            set { setValue(strSpeedXPath, value.ToString()); }
        }
        /// <summary>
        /// スピードの順序。
        /// </summary>
        public uint uiSpeedOrder {
            // Reads @order on the speed element.
            get { return getUintValue(strSpeedOrderXPath); }
            set { setValue(strSpeedOrderXPath, value.ToString()); }
        }

        /// <summary>
        /// ノイズキャンセルの有効、無効。
        /// </summary>
        public uint uiNoiseCancel {
            // Reads @enabled on the noise_cancel element.
            get { return getUintValue(strNoiseCancelXPath); }
            set { setValue(strNoiseCancelXPath, value.ToString()); }
        }
        /// <summary>
        /// ノイズキャンセルの順序。
        /// </summary>
        public uint uiNoiseCancelOrder {
            // Reads @order on the noise_cancel element.
            get { return getUintValue(strNoiseCancelOrderXPath); }
            set { setValue(strNoiseCancelOrderXPath, value.ToString()); }
        }

        /// <summary>
        /// トーンバーの有効、無効。
        /// </summary>
        public uint uiTone {
            // Reads @enabled on the tone element.
            get { return getUintValue(strToneXPath); }
            set { setValue(strToneXPath, value.ToString()); }
        }
        /// <summary>
        /// トーンバーの順序。
        /// </summary>
        public uint uiToneOrder {
            // Reads @order on the tone element.
            get { return getUintValue(strToneOrderXPath); }
            set { setValue(strToneOrderXPath, value.ToString()); }
        }

        /// <summary>
        /// テープ情報の有効、無効。
        /// </summary>
        public uint uiProperties {
            // Reads @enabled on the properties element.
            get { return getUintValue(strPropertiesXPath); }
            set { setValue(strPropertiesXPath, value.ToString()); }
        }
        /// <summary>
        /// テープ情報の順序。
        /// </summary>
        public uint uiPropertiesOrder {
            // Reads @order on the properties element.
            get { return getUintValue(strPropertiesOrderXPath); }
            set { setValue(strPropertiesOrderXPath, value.ToString()); }
        }

        /// <summary>
        /// チャンネルボタンの有効、無効。
        /// </summary>
        public uint uiSelectChannel {
            // Reads @enabled on the select_channel element.
            get { return getUintValue(strSelectChannelXPath); }
            set { setValue(strSelectChannelXPath, value.ToString()); }
        }
        /// <summary>
        /// チャンネルボタンの順序
        /// </summary>
        public uint uiSelectChannelOrder {
            // Reads @order on the select_channel element.
            get { return getUintValue(strSelectChannelOrderXPath); }
            set { setValue(strSelectChannelOrderXPath, value.ToString()); }
        }

        /// <summary>
        /// インデックスマーク挿入・消去の有効、無効。
        /// </summary>
        public uint uiAddDeleteIndexMark {
            // One element, add_delete_index_mark, holds both insert and delete, so a single flag
            // and a single order cover both actions.
            get { return getUintValue(strAddDeleteIndexMarkXPath); }
            set { setValue(strAddDeleteIndexMarkXPath, value.ToString()); }
        }
        /// <summary>
        /// インデックスマーク挿入・消去の順序。
        /// </summary>
        public uint uiAddDeleteIndexMarkOrder {
            // Reads @order on add_delete_index_mark.
            get { return getUintValue(strAddDeleteIndexMarkOrderXPath); }
            set { setValue(strAddDeleteIndexMarkOrderXPath, value.ToString()); }
        }

        /// <summary>
        /// ファストファワド・フオワド文字起こしと再生音声の切り替えの有効、無効。
        /// </summary>
        public uint uiSwitchBetweenTrancribeAndPlayback {
            // The element name in the XPath is spelled switch_between_trancribe_and_playback and
            // must match the XML exactly for the lookup to find it.
            get { return getUintValue(strSwitchBetweenTrancribeAndPlaybackXPath); }
            set { setValue(strSwitchBetweenTrancribeAndPlaybackXPath, value.ToString()); }
        }
        /// <summary>
        /// ファストファワド・フオワド文字起こしと再生音声の切り替えの順序。
        /// </summary>
        public uint uiSwitchBetweenTrancribeAndPlaybackOrder {
            // Reads @order on that same switch_between_trancribe_and_playback element.
            get { return getUintValue(strSwitchBetweenTrancribeAndPlaybackOrderXPath); }
            set {
                // This setter is written as a block but behaves like the one-line setters.
                setValue(strSwitchBetweenTrancribeAndPlaybackOrderXPath, value.ToString());
            }
        }

        /// <summary>
        /// Microphone入力に切り替えの有効、無効。
        /// </summary>
        public uint uiChangeMicrophoneDevice {
            // Reads @enabled on the change_microphone_device element.
            get { return getUintValue(strChangeMicrophoneDeviceXPath); }
            set { setValue(strChangeMicrophoneDeviceXPath, value.ToString()); }
        }
        /// <summary>
        /// Microphone入力に切り替えの順序。
        /// </summary>
        public uint uiChangeMicrophoneDeviceOrder {
            // Reads @order on the change_microphone_device element.
            get { return getUintValue(strChangeMicrophoneDeviceOrderXPath); }
            set { setValue(strChangeMicrophoneDeviceOrderXPath, value.ToString()); }
        }

        /// <summary>
        /// ファイルステータス変更ダイアログの次のファイルを文字起こしを取得、設定します。
        /// 「次のファイルを文字起こし」状態で文字起こし開始する場合はtrue、
        /// 「次のファイルを〜しない」状態で文字起こし開始する場合はfalseです。
        /// </summary>
        public uint uiChangeStatusDialogTranscribeNextFile {
            get {
                // The doc comment speaks of true and false, but the value is a uint read from the
                // value attribute of change_status_dialog/transcribe_next_file, one level deeper
                // than the other items.
                return getUintValue(strChangeStatusDialogTranscribeNextFileXPath);
            }
            set {
                // Stores decimal text, so writing 1 or 0 stores "1" or "0".
                setValue(strChangeStatusDialogTranscribeNextFileXPath, value.ToString());
            }
        }

        /// <summary>
        /// UsrWcTranscribeBarクラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="xmlDoc">管理XMLデータの全体。</param>
        public UsrWcTranscribeBar(XmlDocument xmlDoc)
            : base(xmlDoc) { }
    }
}

namespace DSS.GUIResourceLib.Properties {
    internal partial class Resources {
        internal static string ROCK {
            get {
                return ResourceManager.GetString("ROCK", resourceCulture);
            }
        }
        internal static string ROUTING {
            get {
                return ResourceManager.GetString("ROUTING", resourceCulture);
            }
        }
        internal static string ROUTING_OF_DOWNLOAD {
            get {
                return ResourceManager.GetString("ROUTING_OF_DOWNLOAD", resourceCulture);
            }
        }
        internal static string RULE_SETTING_AUTHOR {
            get {
                return ResourceManager.GetString("RULE_SETTING_AUTHOR", resourceCulture);
            }
        }
        internal static string RULE_SETTING_DESTINATION {
            get {
                return ResourceManager.GetString("RULE_SETTING_DESTINATION", resourceCulture);
            }
        }
        internal static string RULE_SETTING_DIALOG {
            get {
                return ResourceManager.GetString("RULE_SETTING_DIALOG", resourceCulture);
            }
        }
        internal static global::System.Drawing.Bitmap Sample_Synchronize_CloseButton {
            get {
                object obj = ResourceManager.GetObject("Sample_Synchronize_CloseButton", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Sart {
            get {
                object obj = ResourceManager.GetObject("Sart", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Sart_Active {
            get {
                object obj = ResourceManager.GetObject("Sart_Active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static string SATURDAY {
            get {
                return ResourceManager.GetString("SATURDAY", resourceCulture);
            }
        }
        internal static string SAVE_FOLDER {
            get {
                return ResourceManager.GetString("SAVE_FOLDER", resourceCulture);
            }
        }
        internal static string SCHEDULE {
            get {
                return ResourceManager.GetString("SCHEDULE", resourceCulture);
            }
        }
        internal static System.Drawing.Icon security {
            get {
                object obj = ResourceManager.GetObject("security", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        internal static System.Drawing.Icon security_forcus {
            get {
                object obj = ResourceManager.GetObject("security_forcus", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        internal static string SEEK_BAR {
            get {
                return ResourceManager.GetString("SEEK_BAR", resourceCulture);
            }
        }
        internal static string SELECT_CHANNEL {
            get {
                return ResourceManager.GetString("SELECT_CHANNEL", resourceCulture);
            }
        }
        internal static string SELECT_DEVICE_MODE {
            get {
                return ResourceManager.GetString("SELECT_DEVICE_MODE", resourceCulture);
            }
        }
        internal static string SELECT_FILE {
            get {
                return ResourceManager.GetString("SELECT_FILE", resourceCulture);
            }
        }
        internal static string SELECT_FTP_PROFILE_TITLE {
            get {
                return ResourceManager.GetString("SELECT_FTP_PROFILE_TITLE", resourceCulture);
            }
        }
        internal static string SELECT_MICROPHONE {
            get {
                return ResourceManager.GetString("SELECT_MICROPHONE", resourceCulture);
            }
        }
        internal static string SELECT_THE_EXTENSION {
            get {
                return ResourceManager.GetString("SELECT_THE_EXTENSION", resourceCulture);
            }
        }
        internal static string SELECT_THE_EXTENSION_TM {
            get {
                return ResourceManager.GetString("SELECT_THE_EXTENSION_TM", resourceCulture);
            }
        }
        internal static string SELECT_THE_RECORDING {
            get {
                return ResourceManager.GetString("SELECT_THE_RECORDING", resourceCulture);
            }
        }
        internal static string SELECTION_EXPLANATION {
            get {
                return ResourceManager.GetString("SELECTION_EXPLANATION", resourceCulture);
            }
        }
        internal static string SELECTION_OF_OPERATION {
            get {
                return ResourceManager.GetString("SELECTION_OF_OPERATION", resourceCulture);
            }
        }
        internal static global::System.Drawing.Bitmap SelectMic {
            get {
                object obj = ResourceManager.GetObject("SelectMic", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap SelectSpeaker {
            get {
                object obj = ResourceManager.GetObject("SelectSpeaker", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static string SEND_EMAIL_DESTINATIONS {
            get {
                return ResourceManager.GetString("SEND_EMAIL_DESTINATIONS", resourceCulture);
            }
        }
        internal static string SEND_FILE {
            get {
                return ResourceManager.GetString("SEND_FILE", resourceCulture);
            }
        }
        internal static global::System.Drawing.Bitmap send_ftp {
            get {
                object obj = ResourceManager.GetObject("send_ftp", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static string SEND_FTP_TITLE {
            get {
                return ResourceManager.GetString("SEND_FTP_TITLE", resourceCulture);
            }
        }
        internal static string SEND_INTERVAL {
            get {
                return ResourceManager.GetString("SEND_INTERVAL", resourceCulture);
            }
        }
        internal static string SEND_INTERVALS {
            get {
                return ResourceManager.GetString("SEND_INTERVALS", resourceCulture);
            }
        }
        internal static string SEND_RECEIVE {
            get {
                return ResourceManager.GetString("SEND_RECEIVE", resourceCulture);
            }
        }
        internal static string SEND_RECEIVE_AUTO_MATICALLY {
            get {
                return ResourceManager.GetString("SEND_RECEIVE_AUTO_MATICALLY", resourceCulture);
            }
        }
        internal static string SEND_RECEIVE_CONFIRMATION_PASSWORD {
            get {
                return ResourceManager.GetString("SEND_RECEIVE_CONFIRMATION_PASSWORD", resourceCulture);
            }
        }
        internal static string SEND_RECEIVE_DEFAULT_PASSWORD {
            get {
                return ResourceManager.GetString("SEND_RECEIVE_DEFAULT_PASSWORD", resourceCulture);
            }
        }
        internal static string SEND_RECEIVE_ENCRY_DECRY {
            get {
                return ResourceManager.GetString("SEND_RECEIVE_ENCRY_DECRY", resourceCulture);
            }
        }
        internal static string SEND_RECEIVE_INTERVAL {
            get {
                return ResourceManager.GetString("SEND_RECEIVE_INTERVAL", resourceCulture);
            }
        }
        internal static string SEND_RECEIVE_MINUTE {
            get {
                return ResourceManager.GetString("SEND_RECEIVE_MINUTE", resourceCulture);
            }
        }
        internal static string SEND_RECEIVE_ONLY_DICTATIONS {
            get {
                return ResourceManager.GetString("SEND_RECEIVE_ONLY_DICTATIONS", resourceCulture);
            }
        }
        internal static string SEND_RECEIVE_PACKAGE {
            get {
                return ResourceManager.GetString("SEND_RECEIVE_PACKAGE", resourceCulture);
            }
        }
        internal static string SEND_RECEIVE_SEND_DICTATION {
            get {
                return ResourceManager.GetString("SEND_RECEIVE_SEND_DICTATION", resourceCulture);
            }
        }
        internal static string SEND_RECEIVE_SENDUNENRYPTED {
            get {
                return ResourceManager.GetString("SEND_RECEIVE_SENDUNENRYPTED", resourceCulture);
            }
        }
        internal static string SEND_RECEIVE_TRANSMISSION {
            get {
                return ResourceManager.GetString("SEND_RECEIVE_TRANSMISSION", resourceCulture);
            }
        }
        internal static string SEND_TRANSCRIBBE {
            get {
                return ResourceManager.GetString("SEND_TRANSCRIBBE", resourceCulture);
            }
        }
        internal static string SEND_UNENCRYPTED {
            get {
                return ResourceManager.GetString("SEND_UNENCRYPTED", resourceCulture);
            }
        }
        internal static string SEND_VIA_EMAIL {
            get {
                return ResourceManager.GetString("SEND_VIA_EMAIL", resourceCulture);
            }
        }
        internal static string SEND_VIA_FTP {
            get {
                return ResourceManager.GetString("SEND_VIA_FTP", resourceCulture);
            }
        }
        internal static global::System.Drawing.Bitmap SendAndReceive {
            get {
                object obj = ResourceManager.GetObject("SendAndReceive", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static string SENDER {
            get {
                return ResourceManager.GetString("SENDER", resourceCulture);
            }
        }
        internal static string SENDING {
            get {
                return ResourceManager.GetString("SENDING", resourceCulture);
            }
        }
        internal static string SENT_DATE {
            get {
                return ResourceManager.GetString("SENT_DATE", resourceCulture);
            }
        }
        internal static string SENT_ITEMS {
            get {
                return ResourceManager.GetString("SENT_ITEMS", resourceCulture);
            }
        }
        internal static System.Drawing.Icon SentItems {
            get {
                object obj = ResourceManager.GetObject("SentItems", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        internal static string SERIAL_ID {
            get {
                return ResourceManager.GetString("SERIAL_ID", resourceCulture);
            }
        }
        internal static string SET_EMAIL_BCC {
            get {
                return ResourceManager.GetString("SET_EMAIL_BCC", resourceCulture);
            }
        }
        internal static string SET_EMAIL_CC {
            get {
                return ResourceManager.GetString("SET_EMAIL_CC", resourceCulture);
            }
        }
        internal static string SET_EMAIL_NOTE {
            get {
                return ResourceManager.GetString("SET_EMAIL_NOTE", resourceCulture);
            }
        }
        internal static string SET_EMAIL_SUBJECT {
            get {
                return ResourceManager.GetString("SET_EMAIL_SUBJECT", resourceCulture);
            }
        }
        internal static string SET_EMAIL_TO {
            get {
                return ResourceManager.GetString("SET_EMAIL_TO", resourceCulture);
            }
        }
        internal static string SET_NOTIFICATION {
            get {
                return ResourceManager.GetString("SET_NOTIFICATION", resourceCulture);
            }
        }
        internal static string SET_THE_PASSWORD {
            get {
                return ResourceManager.GetString("SET_THE_PASSWORD", resourceCulture);
            }
        }
        internal static global::System.Drawing.Bitmap Setting_Disable {
            get {
                object obj = ResourceManager.GetObject("Setting_Disable", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Setting_Dwn {
            get {
                object obj = ResourceManager.GetObject("Setting_Dwn", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Setting_Dwn_Active {
            get {
                object obj = ResourceManager.GetObject("Setting_Dwn_Active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Setting_Hi {
            get {
                object obj = ResourceManager.GetObject("Setting_Hi", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Setting_Hi_Active {
            get {
                object obj = ResourceManager.GetObject("Setting_Hi_Active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Setting_Normal {
            get {
                object obj = ResourceManager.GetObject("Setting_Normal", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Setting_Normal_Active {
            get {
                object obj = ResourceManager.GetObject("Setting_Normal_Active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static string SETTINGS {
            get {
                return ResourceManager.GetString("SETTINGS", resourceCulture);
            }
        }
        internal static string SHIFT {
            get {
                return ResourceManager.GetString("SHIFT", resourceCulture);
            }
        }
        internal static string SHORT_PRESS {
            get {
                return ResourceManager.GetString("SHORT_PRESS", resourceCulture);
            }
        }
        internal static string SHQ_MODE {
            get {
                return ResourceManager.GetString("SHQ_MODE", resourceCulture);
            }
        }
        internal static string SIZE {
            get {
                return ResourceManager.GetString("SIZE", resourceCulture);
            }
        }
        internal static global::System.Drawing.Bitmap Size_Long_button {
            get {
                object obj = ResourceManager.GetObject("Size_Long_button", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Size_Long_button_Active {
            get {
                object obj = ResourceManager.GetObject("Size_Long_button_Active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static string SIZE_ON_DISK {
            get {
                return ResourceManager.GetString("SIZE_ON_DISK", resourceCulture);
            }
        }
        internal static global::System.Drawing.Bitmap Size_Shotr_button {
            get {
                object obj = ResourceManager.GetObject("Size_Shotr_button", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Size_Shotr_button_Active {
            get {
                object obj = ResourceManager.GetObject("Size_Shotr_button_Active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static string SKIP {
            get {
                return ResourceManager.GetString("SKIP", resourceCulture);
            }
        }
        internal static string SKIP_INTERVAL {
            get {
                return ResourceManager.GetString("SKIP_INTERVAL", resourceCulture);
            }
        }
        internal static string SLEEP_MODE {
            get {
                return ResourceManager.GetString("SLEEP_MODE", resourceCulture);
            }
        }
        internal static string SLOW {
            get {
                return ResourceManager.GetString("SLOW", resourceCulture);
            }
        }
        internal static string SLOW_SPEED {
            get {
                return ResourceManager.GetString("SLOW_SPEED", resourceCulture);
            }
        }
        internal static string SMALL_HIGH {
            get {
                return ResourceManager.GetString("SMALL_HIGH", resourceCulture);
            }
        }
        internal static string SMALL_LOW {
            get {
                return ResourceManager.GetString("SMALL_LOW", resourceCulture);
            }
        }
        internal static string SMALL_MIDDLE {
            get {
                return ResourceManager.GetString("SMALL_MIDDLE", resourceCulture);
            }
        }
        internal static string SOUND {
            get {
                return ResourceManager.GetString("SOUND", resourceCulture);
            }
        }
        internal static string SOUND_FILE {
            get {
                return ResourceManager.GetString("SOUND_FILE", resourceCulture);
            }
        }
        internal static string SOUND_NOTIFICATION {
            get {
                return ResourceManager.GetString("SOUND_NOTIFICATION", resourceCulture);
            }
        }
        internal static string SOUND_ONLY {
            get {
                return ResourceManager.GetString("SOUND_ONLY", resourceCulture);
            }
        }
        internal static string SP {
            get {
                return ResourceManager.GetString("SP", resourceCulture);
            }
        }
        internal static string SP_MODE {
            get {
                return ResourceManager.GetString("SP_MODE", resourceCulture);
            }
        }
        internal static string SPECIFIC_FOLDER {
            get {
                return ResourceManager.GetString("SPECIFIC_FOLDER", resourceCulture);
            }
        }
        internal static global::System.Drawing.Bitmap Speed {
            get {
                object obj = ResourceManager.GetObject("Speed", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Speed_Active {
            get {
                object obj = ResourceManager.GetObject("Speed_Active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Speed_Active_1_ {
            get {
                object obj = ResourceManager.GetObject("Speed_Active_1_", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Speed_Active_Active {
            get {
                object obj = ResourceManager.GetObject("Speed_Active_Active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static string SPEED_CONTROL {
            get {
                return ResourceManager.GetString("SPEED_CONTROL", resourceCulture);
            }
        }
        internal static global::System.Drawing.Bitmap Speed_Control_Back {
            get {
                object obj = ResourceManager.GetObject("Speed_Control_Back", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Speed_Control_Back_Active {
            get {
                object obj = ResourceManager.GetObject("Speed_Control_Back_Active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Speed_Down {
            get {
                object obj = ResourceManager.GetObject("Speed_Down", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Speed_Down_Active {
            get {
                object obj = ResourceManager.GetObject("Speed_Down_Active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static string SPEED_MODE {
            get {
                return ResourceManager.GetString("SPEED_MODE", resourceCulture);
            }
        }
        internal static global::System.Drawing.Bitmap Speed_OV {
            get {
                object obj = ResourceManager.GetObject("Speed_OV", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Speed_OV_Active {
            get {
                object obj = ResourceManager.GetObject("Speed_OV_Active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Spk_Left {
            get {
                object obj = ResourceManager.GetObject("Spk_Left", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Spk_Left_Active {
            get {
                object obj = ResourceManager.GetObject("Spk_Left_Active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Spk_Left_Down {
            get {
                object obj = ResourceManager.GetObject("Spk_Left_Down", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Spk_Left_Down_Active {
            get {
                object obj = ResourceManager.GetObject("Spk_Left_Down_Active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Spk_Left_OV {
            get {
                object obj = ResourceManager.GetObject("Spk_Left_OV", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Spk_Left_OV_Active {
            get {
                object obj = ResourceManager.GetObject("Spk_Left_OV_Active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Spk_Mono {
            get {
                object obj = ResourceManager.GetObject("Spk_Mono", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Spk_Mono_Active {
            get {
                object obj = ResourceManager.GetObject("Spk_Mono_Active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Spk_Mono_Down {
            get {
                object obj = ResourceManager.GetObject("Spk_Mono_Down", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Spk_Mono_Down_Active {
            get {
                object obj = ResourceManager.GetObject("Spk_Mono_Down_Active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Spk_Mono_OV {
            get {
                object obj = ResourceManager.GetObject("Spk_Mono_OV", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Spk_Mono_OV_Active {
            get {
                object obj = ResourceManager.GetObject("Spk_Mono_OV_Active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Spk_Right {
            get {
                object obj = ResourceManager.GetObject("Spk_Right", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Spk_Right_Active {
            get {
                object obj = ResourceManager.GetObject("Spk_Right_Active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Spk_Right_Down {
            get {
                object obj = ResourceManager.GetObject("Spk_Right_Down", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Spk_Right_Down_Active {
            get {
                object obj = ResourceManager.GetObject("Spk_Right_Down_Active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Spk_Right_OV {
            get {
                object obj = ResourceManager.GetObject("Spk_Right_OV", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Spk_Right_OV_Active {
            get {
                object obj = ResourceManager.GetObject("Spk_Right_OV_Active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Spk_Ste {
            get {
                object obj = ResourceManager.GetObject("Spk_Ste", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Spk_Ste_Active {
            get {
                object obj = ResourceManager.GetObject("Spk_Ste_Active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Spk_Ste_Active_1_ {
            get {
                object obj = ResourceManager.GetObject("Spk_Ste_Active_1_", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Spk_Ste_Active_Active {
            get {
                object obj = ResourceManager.GetObject("Spk_Ste_Active_Active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Spk_Ste_Customize {
            get {
                object obj = ResourceManager.GetObject("Spk_Ste_Customize", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Spk_Ste_OV {
            get {
                object obj = ResourceManager.GetObject("Spk_Ste_OV", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Spk_Ste_OV_Active {
            get {
                object obj = ResourceManager.GetObject("Spk_Ste_OV_Active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static string SPLIT_DISPLAY {
            get {
                return ResourceManager.GetString("SPLIT_DISPLAY", resourceCulture);
            }
        }
        internal static string SPLIT_FIRST_HALF {
            get {
                return ResourceManager.GetString("SPLIT_FIRST_HALF", resourceCulture);
            }
        }
        internal static string SPLIT_INPUT_FILE_NAME {
            get {
                return ResourceManager.GetString("SPLIT_INPUT_FILE_NAME", resourceCulture);
            }
        }
        internal static string SPLIT_LAST_HALF {
            get {
                return ResourceManager.GetString("SPLIT_LAST_HALF", resourceCulture);
            }
        }
        internal static string SPLIT_MESSAGE {
            get {
                return ResourceManager.GetString("SPLIT_MESSAGE", resourceCulture);
            }
        }
        internal static string SPLIT_OUTPUT_FILE_NAME {
            get {
                return ResourceManager.GetString("SPLIT_OUTPUT_FILE_NAME", resourceCulture);
            }
        }
        internal static string SPLIT_POSITION {
            get {
                return ResourceManager.GetString("SPLIT_POSITION", resourceCulture);
            }
        }
        internal static string SPLIT_TITLE {
            get {
                return ResourceManager.GetString("SPLIT_TITLE", resourceCulture);
            }
        }
        internal static global::System.Drawing.Bitmap Sprit {
            get {
                object obj = ResourceManager.GetObject("Sprit", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static string SRS_3D {
            get {
                return ResourceManager.GetString("SRS_3D", resourceCulture);
            }
        }
        internal static string SSP_MODE {
            get {
                return ResourceManager.GetString("SSP_MODE", resourceCulture);
            }
        }
        internal static string STAND_ALONE {
            get {
                return ResourceManager.GetString("STAND_ALONE", resourceCulture);
            }
        }
        internal static string START_DIRET_RECORDING {
            get {
                return ResourceManager.GetString("START_DIRET_RECORDING", resourceCulture);
            }
        }
        internal static global::System.Drawing.Bitmap Start_Off {
            get {
                object obj = ResourceManager.GetObject("Start_Off", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Start_Off_Active {
            get {
                object obj = ResourceManager.GetObject("Start_Off_Active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Start_On {
            get {
                object obj = ResourceManager.GetObject("Start_On", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Start_On_Active {
            get {
                object obj = ResourceManager.GetObject("Start_On_Active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static string START_OPTION {
            get {
                return ResourceManager.GetString("START_OPTION", resourceCulture);
            }
        }
        internal static global::System.Drawing.Bitmap Start_Ov {
            get {
                object obj = ResourceManager.GetObject("Start_Ov", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Start_Ov_Active {
            get {
                object obj = ResourceManager.GetObject("Start_Ov_Active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static string START_PARTIAL_ERASE {
            get {
                return ResourceManager.GetString("START_PARTIAL_ERASE", resourceCulture);
            }
        }
        internal static string START_TIME {
            get {
                return ResourceManager.GetString("START_TIME", resourceCulture);
            }
        }
        internal static global::System.Drawing.Bitmap StartPartialErase {
            get {
                object obj = ResourceManager.GetObject("StartPartialErase", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap StartTranscription {
            get {
                object obj = ResourceManager.GetObject("StartTranscription", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap StartVoiceRecognision {
            get {
                object obj = ResourceManager.GetObject("StartVoiceRecognision", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Icon StatName1 {
            get {
                object obj = ResourceManager.GetObject("StatName1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        internal static System.Drawing.Icon StatName2 {
            get {
                object obj = ResourceManager.GetObject("StatName2", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        internal static System.Drawing.Icon StatName3 {
            get {
                object obj = ResourceManager.GetObject("StatName3", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        internal static System.Drawing.Icon StatName4 {
            get {
                object obj = ResourceManager.GetObject("StatName4", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        internal static System.Drawing.Icon StatName5 {
            get {
                object obj = ResourceManager.GetObject("StatName5", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        internal static string STATUS {
            get {
                return ResourceManager.GetString("STATUS", resourceCulture);
            }
        }
        internal static System.Drawing.Bitmap status_anim {
            get {
                object obj = ResourceManager.GetObject("status_anim", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static string STATUS_BAR_DEFAULT {
            get {
                return ResourceManager.GetString("STATUS_BAR_DEFAULT", resourceCulture);
            }
        }
        internal static string STATUS_BAR_INTRO_CONVERTING {
            get {
                return ResourceManager.GetString("STATUS_BAR_INTRO_CONVERTING", resourceCulture);
            }
        }
        internal static string STATUS_BAR_INTRO_COPYING {
            get {
                return ResourceManager.GetString("STATUS_BAR_INTRO_COPYING", resourceCulture);
            }
        }
        internal static string STATUS_BAR_INTRO_DELETING {
            get {
                return ResourceManager.GetString("STATUS_BAR_INTRO_DELETING", resourceCulture);
            }
        }
        internal static string STATUS_BAR_INTRO_DOWNLOAD {
            get {
                return ResourceManager.GetString("STATUS_BAR_INTRO_DOWNLOAD", resourceCulture);
            }
        }
        internal static string STATUS_BAR_INTRO_MOVING {
            get {
                return ResourceManager.GetString("STATUS_BAR_INTRO_MOVING", resourceCulture);
            }
        }
        internal static string STATUS_BAR_INTRO_SCAN {
            get {
                return ResourceManager.GetString("STATUS_BAR_INTRO_SCAN", resourceCulture);
            }
        }
        internal static string STATUS_BAR_INTRO_UPLOAD {
            get {
                return ResourceManager.GetString("STATUS_BAR_INTRO_UPLOAD", resourceCulture);
            }
        }
        internal static string STATUS_BAR_PLAYING {
            get {
                return ResourceManager.GetString("STATUS_BAR_PLAYING", resourceCulture);
            }
        }
        internal static global::System.Drawing.Bitmap Status_Off_Dwn {
            get {
                object obj = ResourceManager.GetObject("Status_Off_Dwn", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Status_Off_Dwn_Active {
            get {
                object obj = ResourceManager.GetObject("Status_Off_Dwn_Active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Status_Off_Hi {
            get {
                object obj = ResourceManager.GetObject("Status_Off_Hi", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Status_Off_Hi_Active {
            get {
                object obj = ResourceManager.GetObject("Status_Off_Hi_Active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        internal static global::System.Drawing.Bitmap Status_Off_Normal {
            get {
                object obj = ResourceManager.GetObject("Status_Off_Normal", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}

namespace DSS.GUIResourceLib.Properties {
    internal partial class Resources {

        internal static global::System.Drawing.Bitmap FF_On_Active {
            get {
                object obj = ResourceManager.GetObject("FF_On_Active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap FF_On_Active1 {
            get {
                object obj = ResourceManager.GetObject("FF_On_Active1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap FF_On1 {
            get {
                object obj = ResourceManager.GetObject("FF_On1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap FF_Ov {
            get {
                object obj = ResourceManager.GetObject("FF_Ov", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap FF_Ov_Active {
            get {
                object obj = ResourceManager.GetObject("FF_Ov_Active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap FF_Ov_Active1 {
            get {
                object obj = ResourceManager.GetObject("FF_Ov_Active1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap FF_Ov1 {
            get {
                object obj = ResourceManager.GetObject("FF_Ov1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string FF_PEDAL {
            get {
                return ResourceManager.GetString("FF_PEDAL", resourceCulture);
            }
        }
        
        internal static string FF_STRING {
            get {
                return ResourceManager.GetString("FF_STRING", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap FF1 {
            get {
                object obj = ResourceManager.GetObject("FF1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string FILE_FORMAT {
            get {
                return ResourceManager.GetString("FILE_FORMAT", resourceCulture);
            }
        }
        
        internal static string FILE_LENGTH {
            get {
                return ResourceManager.GetString("FILE_LENGTH", resourceCulture);
            }
        }
        
        internal static string FILE_NAME {
            get {
                return ResourceManager.GetString("FILE_NAME", resourceCulture);
            }
        }
        
        internal static string FILE_ONLY {
            get {
                return ResourceManager.GetString("FILE_ONLY", resourceCulture);
            }
        }
        
        internal static string FILE_REPEAT {
            get {
                return ResourceManager.GetString("FILE_REPEAT", resourceCulture);
            }
        }
        
        internal static string FILE_SIZE {
            get {
                return ResourceManager.GetString("FILE_SIZE", resourceCulture);
            }
        }
        
        internal static string FILEMENU_EDIT_DICTATION {
            get {
                return ResourceManager.GetString("FILEMENU_EDIT_DICTATION", resourceCulture);
            }
        }
        
        internal static string FILEMENU_NEW_DICTATION {
            get {
                return ResourceManager.GetString("FILEMENU_NEW_DICTATION", resourceCulture);
            }
        }
        
        internal static string FILENAME_FORMAT_DIALOG {
            get {
                return ResourceManager.GetString("FILENAME_FORMAT_DIALOG", resourceCulture);
            }
        }
        
        internal static string FILENAME_FORMAT_INFORMATION {
            get {
                return ResourceManager.GetString("FILENAME_FORMAT_INFORMATION", resourceCulture);
            }
        }
        
        internal static string FILENAME_FORMAT_ITEMS_COMPLATED {
            get {
                return ResourceManager.GetString("FILENAME_FORMAT_ITEMS_COMPLATED", resourceCulture);
            }
        }
        
        internal static string FILENAME_FORMAT_ITEMS_CREATED {
            get {
                return ResourceManager.GetString("FILENAME_FORMAT_ITEMS_CREATED", resourceCulture);
            }
        }
        
        internal static string FILENAME_FORMAT_ITEMS_JOB_NO {
            get {
                return ResourceManager.GetString("FILENAME_FORMAT_ITEMS_JOB_NO", resourceCulture);
            }
        }
        
        internal static string FILENAME_FORMAT_MOVEDOWN {
            get {
                return ResourceManager.GetString("FILENAME_FORMAT_MOVEDOWN", resourceCulture);
            }
        }
        
        internal static string FILENAME_FORMAT_MOVEUP {
            get {
                return ResourceManager.GetString("FILENAME_FORMAT_MOVEUP", resourceCulture);
            }
        }
        
        internal static string FILENAME_FORMAT_OPTION {
            get {
                return ResourceManager.GetString("FILENAME_FORMAT_OPTION", resourceCulture);
            }
        }
        
        internal static string FILENAME_FORMAT_OPTION_INFORMATION {
            get {
                return ResourceManager.GetString("FILENAME_FORMAT_OPTION_INFORMATION", resourceCulture);
            }
        }
        
        internal static string FILENAME_FORMAT_PREVIEW {
            get {
                return ResourceManager.GetString("FILENAME_FORMAT_PREVIEW", resourceCulture);
            }
        }
        
        internal static string FILENAME_FORMAT_SEPARATOR {
            get {
                return ResourceManager.GetString("FILENAME_FORMAT_SEPARATOR", resourceCulture);
            }
        }
        
        internal static string FILENAME_FORMAT_SEPARATOR_HYPHEN {
            get {
                return ResourceManager.GetString("FILENAME_FORMAT_SEPARATOR_HYPHEN", resourceCulture);
            }
        }
        
        internal static string FILENAME_FORMAT_SEPARATOR_PERIOD {
            get {
                return ResourceManager.GetString("FILENAME_FORMAT_SEPARATOR_PERIOD", resourceCulture);
            }
        }
        
        internal static string FILENAME_FORMAT_SEPARATOR_SPACE {
            get {
                return ResourceManager.GetString("FILENAME_FORMAT_SEPARATOR_SPACE", resourceCulture);
            }
        }
        
        internal static string FILENAME_FORMAT_SEPARATOR_UNDERSCORE {
            get {
                return ResourceManager.GetString("FILENAME_FORMAT_SEPARATOR_UNDERSCORE", resourceCulture);
            }
        }
        
        internal static string FILTER_ENABLED {
            get {
                return ResourceManager.GetString("FILTER_ENABLED", resourceCulture);
            }
        }
        
        internal static string FILTER_FIGURE_BELOW {
            get {
                return ResourceManager.GetString("FILTER_FIGURE_BELOW", resourceCulture);
            }
        }
        
        internal static string FILTER_FIGURE_MORE {
            get {
                return ResourceManager.GetString("FILTER_FIGURE_MORE", resourceCulture);
            }
        }
        
        internal static string FILTER_FIGURE_RANGE {
            get {
                return ResourceManager.GetString("FILTER_FIGURE_RANGE", resourceCulture);
            }
        }
        
        internal static string FILTER_OPTION_DIALOG {
            get {
                return ResourceManager.GetString("FILTER_OPTION_DIALOG", resourceCulture);
            }
        }
        
        internal static string FILTER_SPECIFIED_DATE {
            get {
                return ResourceManager.GetString("FILTER_SPECIFIED_DATE", resourceCulture);
            }
        }
        
        internal static string FILTER_SPECIFIED_DATE_FORMER {
            get {
                return ResourceManager.GetString("FILTER_SPECIFIED_DATE_FORMER", resourceCulture);
            }
        }
        
        internal static string FILTER_SPECIFIED_DATE_RANGE {
            get {
                return ResourceManager.GetString("FILTER_SPECIFIED_DATE_RANGE", resourceCulture);
            }
        }
        
        internal static string FILTER_SPECIFIED_DATE_SINCE {
            get {
                return ResourceManager.GetString("FILTER_SPECIFIED_DATE_SINCE", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap FilterOnOff {
            get {
                object obj = ResourceManager.GetObject("FilterOnOff", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string FINISH {
            get {
                return ResourceManager.GetString("FINISH", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Icon Finished {
            get {
                object obj = ResourceManager.GetObject("Finished", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static string FLAT {
            get {
                return ResourceManager.GetString("FLAT", resourceCulture);
            }
        }
        
        internal static string FOCUS {
            get {
                return ResourceManager.GetString("FOCUS", resourceCulture);
            }
        }
        
        internal static string FOLDER {
            get {
                return ResourceManager.GetString("FOLDER", resourceCulture);
            }
        }
        
        internal static string FOLDER_A {
            get {
                return ResourceManager.GetString("FOLDER_A", resourceCulture);
            }
        }
        
        internal static string FOLDER_B {
            get {
                return ResourceManager.GetString("FOLDER_B", resourceCulture);
            }
        }
        
        internal static string FOLDER_C {
            get {
                return ResourceManager.GetString("FOLDER_C", resourceCulture);
            }
        }
        
        internal static string FOLDER_D {
            get {
                return ResourceManager.GetString("FOLDER_D", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Icon Folder_D_CLS {
            get {
                object obj = ResourceManager.GetObject("Folder_D_CLS", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon folder_d_open {
            get {
                object obj = ResourceManager.GetObject("folder_d_open", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon Folder_D_OPEN_NET {
            get {
                object obj = ResourceManager.GetObject("Folder_D_OPEN_NET", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon folder_d1 {
            get {
                object obj = ResourceManager.GetObject("folder_d1", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static string FOLDER_DESIGN {
            get {
                return ResourceManager.GetString("FOLDER_DESIGN", resourceCulture);
            }
        }
        
        internal static string FOLDER_E {
            get {
                return ResourceManager.GetString("FOLDER_E", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Icon Folder_E_CLS {
            get {
                object obj = ResourceManager.GetObject("Folder_E_CLS", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon folder_e_open {
            get {
                object obj = ResourceManager.GetObject("folder_e_open", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon Folder_E_OPEN_NET {
            get {
                object obj = ResourceManager.GetObject("Folder_E_OPEN_NET", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon folder_e1 {
            get {
                object obj = ResourceManager.GetObject("folder_e1", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static string FOLDER_F {
            get {
                return ResourceManager.GetString("FOLDER_F", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Icon Folder_F_CLS {
            get {
                object obj = ResourceManager.GetObject("Folder_F_CLS", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon folder_f_open {
            get {
                object obj = ResourceManager.GetObject("folder_f_open", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon Folder_F_OPEN_NET {
            get {
                object obj = ResourceManager.GetObject("Folder_F_OPEN_NET", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon folder_f1 {
            get {
                object obj = ResourceManager.GetObject("folder_f1", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static string FOLDER_G {
            get {
                return ResourceManager.GetString("FOLDER_G", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Icon Folder_G_CLS {
            get {
                object obj = ResourceManager.GetObject("Folder_G_CLS", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon folder_g_open {
            get {
                object obj = ResourceManager.GetObject("folder_g_open", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon Folder_G_OPEN_NET {
            get {
                object obj = ResourceManager.GetObject("Folder_G_OPEN_NET", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon folder_g1 {
            get {
                object obj = ResourceManager.GetObject("folder_g1", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon folder_m {
            get {
                object obj = ResourceManager.GetObject("folder_m", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static string FOLDER_MY_DOCUMENT {
            get {
                return ResourceManager.GetString("FOLDER_MY_DOCUMENT", resourceCulture);
            }
        }
        
        internal static string FOLDER_NAME {
            get {
                return ResourceManager.GetString("FOLDER_NAME", resourceCulture);
            }
        }
        
        internal static string FOLDER_OUTBOX {
            get {
                return ResourceManager.GetString("FOLDER_OUTBOX", resourceCulture);
            }
        }
        
        internal static string FOLDER_PROPERTY {
            get {
                return ResourceManager.GetString("FOLDER_PROPERTY", resourceCulture);
            }
        }
        
        internal static string FOLDER_PROPERTY_SETTING {
            get {
                return ResourceManager.GetString("FOLDER_PROPERTY_SETTING", resourceCulture);
            }
        }
        
        internal static string FOLDER_REPEAT {
            get {
                return ResourceManager.GetString("FOLDER_REPEAT", resourceCulture);
            }
        }
        
        internal static string FOLDER_ROUTED {
            get {
                return ResourceManager.GetString("FOLDER_ROUTED", resourceCulture);
            }
        }
        
        internal static string FOLDER_TREE {
            get {
                return ResourceManager.GetString("FOLDER_TREE", resourceCulture);
            }
        }
        
        internal static string FOLDER_VOICE_FOLDER {
            get {
                return ResourceManager.GetString("FOLDER_VOICE_FOLDER", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Icon FolderA_CLS {
            get {
                object obj = ResourceManager.GetObject("FolderA_CLS", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon FolderA_OPEN {
            get {
                object obj = ResourceManager.GetObject("FolderA_OPEN", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon FolderC_OPEN {
            get {
                object obj = ResourceManager.GetObject("FolderC_OPEN", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap FolderSettings {
            get {
                object obj = ResourceManager.GetObject("FolderSettings", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon FolderSettings1 {
            get {
                object obj = ResourceManager.GetObject("FolderSettings1", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static string FOLLOWING_OPTIONS {
            get {
                return ResourceManager.GetString("FOLLOWING_OPTIONS", resourceCulture);
            }
        }
        
        internal static string FOOT_REDAL_EXPLANATION {
            get {
                return ResourceManager.GetString("FOOT_REDAL_EXPLANATION", resourceCulture);
            }
        }
        
        internal static string FOOT_REDAL_SETTING {
            get {
                return ResourceManager.GetString("FOOT_REDAL_SETTING", resourceCulture);
            }
        }
        
        internal static string FOOT_SWITCH_SETTINGS {
            get {
                return ResourceManager.GetString("FOOT_SWITCH_SETTINGS", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Icon footswitch {
            get {
                object obj = ResourceManager.GetObject("footswitch", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap FootSwitchSettings {
            get {
                object obj = ResourceManager.GetObject("FootSwitchSettings", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static string FORMAT {
            get {
                return ResourceManager.GetString("FORMAT", resourceCulture);
            }
        }
        
        internal static string FORMAT_CONVERSION {
            get {
                return ResourceManager.GetString("FORMAT_CONVERSION", resourceCulture);
            }
        }
        
        internal static string FORWARD_SKIP {
            get {
                return ResourceManager.GetString("FORWARD_SKIP", resourceCulture);
            }
        }
        
        internal static string FORWORDED {
            get {
                return ResourceManager.GetString("FORWORDED", resourceCulture);
            }
        }
        
        internal static string FORWORDED_DICTATIONS {
            get {
                return ResourceManager.GetString("FORWORDED_DICTATIONS", resourceCulture);
            }
        }
        
        internal static string FOWARD {
            get {
                return ResourceManager.GetString("FOWARD", resourceCulture);
            }
        }
        
        internal static string FRIDAY {
            get {
                return ResourceManager.GetString("FRIDAY", resourceCulture);
            }
        }
        
        internal static string FROM_DATE {
            get {
                return ResourceManager.GetString("FROM_DATE", resourceCulture);
            }
        }
        
        internal static string FROM_VALUE {
            get {
                return ResourceManager.GetString("FROM_VALUE", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Icon FTP {
            get {
                object obj = ResourceManager.GetObject("FTP", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static string FTP_FTP_DETAIL {
            get {
                return ResourceManager.GetString("FTP_FTP_DETAIL", resourceCulture);
            }
        }
        
        internal static string FTP_FTP_PROFILE {
            get {
                return ResourceManager.GetString("FTP_FTP_PROFILE", resourceCulture);
            }
        }
        
        internal static string FTP_PROFILE_SETTINGS_TITLE {
            get {
                return ResourceManager.GetString("FTP_PROFILE_SETTINGS_TITLE", resourceCulture);
            }
        }
        
        internal static string FTP_SETTINGS_AFTER_DOWNLOADING {
            get {
                return ResourceManager.GetString("FTP_SETTINGS_AFTER_DOWNLOADING", resourceCulture);
            }
        }
        
        internal static string FTP_SETTINGS_DICTATION {
            get {
                return ResourceManager.GetString("FTP_SETTINGS_DICTATION", resourceCulture);
            }
        }
        
        internal static string FTP_SETTINGS_DIRECTRY {
            get {
                return ResourceManager.GetString("FTP_SETTINGS_DIRECTRY", resourceCulture);
            }
        }
        
        internal static string FTP_SETTINGS_DOCUMENT {
            get {
                return ResourceManager.GetString("FTP_SETTINGS_DOCUMENT", resourceCulture);
            }
        }
        
        internal static string FTP_SETTINGS_LOGIN_ID {
            get {
                return ResourceManager.GetString("FTP_SETTINGS_LOGIN_ID", resourceCulture);
            }
        }
        
        internal static string FTP_SETTINGS_LOGIN_INFORMATION {
            get {
                return ResourceManager.GetString("FTP_SETTINGS_LOGIN_INFORMATION", resourceCulture);
            }
        }
        
        internal static string FTP_SETTINGS_PASSIVE {
            get {
                return ResourceManager.GetString("FTP_SETTINGS_PASSIVE", resourceCulture);
            }
        }
        
        internal static string FTP_SETTINGS_PORT {
            get {
                return ResourceManager.GetString("FTP_SETTINGS_PORT", resourceCulture);
            }
        }
        
        internal static string FTP_SETTINGS_SERVER {
            get {
                return ResourceManager.GetString("FTP_SETTINGS_SERVER", resourceCulture);
            }
        }
        
        internal static string FTP_SETTINGS_SSL {
            get {
                return ResourceManager.GetString("FTP_SETTINGS_SSL", resourceCulture);
            }
        }
        
        internal static string FTP_SETTINGS_TITLE {
            get {
                return ResourceManager.GetString("FTP_SETTINGS_TITLE", resourceCulture);
            }
        }
        
        internal static string FULL {
            get {
                return ResourceManager.GetString("FULL", resourceCulture);
            }
        }
        
        internal static string FUNCTION {
            get {
                return ResourceManager.GetString("FUNCTION", resourceCulture);
            }
        }
        
        internal static string GENERAL {
            get {
                return ResourceManager.GetString("GENERAL", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap Grip {
            get {
                object obj = ResourceManager.GetObject("Grip", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Grip_Active {
            get {
                object obj = ResourceManager.GetObject("Grip_Active", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string GROUPWISE_DIALOG_NAME {
            get {
                return ResourceManager.GetString("GROUPWISE_DIALOG_NAME", resourceCulture);
            }
        }
        
        internal static string GROUPWISE_SUBJECT {
            get {
                return ResourceManager.GetString("GROUPWISE_SUBJECT", resourceCulture);
            }
        }
        
        internal static string GROUPWIZE_ADDRESS {
            get {
                return ResourceManager.GetString("GROUPWIZE_ADDRESS", resourceCulture);
            }
        }
        
        internal static string GUIDANCE_ON_OFF {
            get {
                return ResourceManager.GetString("GUIDANCE_ON_OFF", resourceCulture);
            }
        }
        
        internal static string GUN_MIC {
            get {
                return ResourceManager.GetString("GUN_MIC", resourceCulture);
            }
        }
        
        internal static string H1 {
            get {
                return ResourceManager.GetString("H1", resourceCulture);
            }
        }
        
        internal static string H12 {
            get {
                return ResourceManager.GetString("H12", resourceCulture);
            }
        }
        
        internal static string H2 {
            get {
                return ResourceManager.GetString("H2", resourceCulture);
            }
        }
        
        internal static string H24 {
            get {
                return ResourceManager.GetString("H24", resourceCulture);
            }
        }
        
        internal static string HANDS_FRED_EXPLANATION {
            get {
                return ResourceManager.GetString("HANDS_FRED_EXPLANATION", resourceCulture);
            }
        }
        
        internal static string HANDS_FREE {
            get {
                return ResourceManager.GetString("HANDS_FREE", resourceCulture);
            }
        }
        
        internal static string HANDS_FREE_SETTING {
            get {
                return ResourceManager.GetString("HANDS_FREE_SETTING", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap HideBottom {
            get {
                object obj = ResourceManager.GetObject("HideBottom", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap HideLeft {
            get {
                object obj = ResourceManager.GetObject("HideLeft", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap HideRight {
            get {
                object obj = ResourceManager.GetObject("HideRight", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap HideTop {
            get {
                object obj = ResourceManager.GetObject("HideTop", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap HotkeysOnOFF {
            get {
                object obj = ResourceManager.GetObject("HotkeysOnOFF", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string HOUR1 {
            get {
                return ResourceManager.GetString("HOUR1", resourceCulture);
            }
        }
        
        internal static string HOURS {
            get {
                return ResourceManager.GetString("HOURS", resourceCulture);
            }
        }
        
        internal static string HQ {
            get {
                return ResourceManager.GetString("HQ", resourceCulture);
            }
        }
        
        internal static string HQ_MODE {
            get {
                return ResourceManager.GetString("HQ_MODE", resourceCulture);
            }
        }
        
        internal static string HZ250 {
            get {
                return ResourceManager.GetString("HZ250", resourceCulture);
            }
        }
        
        internal static string HZ60 {
            get {
                return ResourceManager.GetString("HZ60", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Icon ico00001 {
            get {
                object obj = ResourceManager.GetObject("ico00001", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon ico00005 {
            get {
                object obj = ResourceManager.GetObject("ico00005", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon ico00006 {
            get {
                object obj = ResourceManager.GetObject("ico00006", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon ico00007 {
            get {
                object obj = ResourceManager.GetObject("ico00007", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon Icon_DCP {
            get {
                object obj = ResourceManager.GetObject("Icon_DCP", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon Icon_DCP1 {
            get {
                object obj = ResourceManager.GetObject("Icon_DCP1", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon Icon_DCT {
            get {
                object obj = ResourceManager.GetObject("Icon_DCT", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon Icon_DCT1 {
            get {
                object obj = ResourceManager.GetObject("Icon_DCT1", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon Icon_DD4 {
            get {
                object obj = ResourceManager.GetObject("Icon_DD4", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon Icon_DD41 {
            get {
                object obj = ResourceManager.GetObject("Icon_DD41", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon Icon_DM {
            get {
                object obj = ResourceManager.GetObject("Icon_DM", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon Icon_DM1 {
            get {
                object obj = ResourceManager.GetObject("Icon_DM1", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon Icon_DS2 {
            get {
                object obj = ResourceManager.GetObject("Icon_DS2", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon Icon_DS21 {
            get {
                object obj = ResourceManager.GetObject("Icon_DS21", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon Icon_DSS {
            get {
                object obj = ResourceManager.GetObject("Icon_DSS", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon Icon_DSS1 {
            get {
                object obj = ResourceManager.GetObject("Icon_DSS1", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon Icon_LM {
            get {
                object obj = ResourceManager.GetObject("Icon_LM", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon Icon_LM1 {
            get {
                object obj = ResourceManager.GetObject("Icon_LM1", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon Icon_MM {
            get {
                object obj = ResourceManager.GetObject("Icon_MM", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon Icon_MM1 {
            get {
                object obj = ResourceManager.GetObject("Icon_MM1", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon Icon_ProR5 {
            get {
                object obj = ResourceManager.GetObject("Icon_ProR5", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon Icon_ProR51 {
            get {
                object obj = ResourceManager.GetObject("Icon_ProR51", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon Icon_SCP {
            get {
                object obj = ResourceManager.GetObject("Icon_SCP", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon Icon_SCP1 {
            get {
                object obj = ResourceManager.GetObject("Icon_SCP1", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static string ICON_STATUS {
            get {
                return ResourceManager.GetString("ICON_STATUS", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Icon Icon_TM {
            get {
                object obj = ResourceManager.GetObject("Icon_TM", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon Icon_TM1 {
            get {
                object obj = ResourceManager.GetObject("Icon_TM1", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon icon3 {
            get {
                object obj = ResourceManager.GetObject("icon3", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon icon5 {
            get {
                object obj = ResourceManager.GetObject("icon5", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static global::System.Drawing.Icon icon7 {
            get {
                object obj = ResourceManager.GetObject("icon7", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static string IDEA {
            get {
                return ResourceManager.GetString("IDEA", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Icon idr_main {
            get {
                object obj = ResourceManager.GetObject("idr_main", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static string IDS_ADDFOLDER_ERROR {
            get {
                return ResourceManager.GetString("IDS_ADDFOLDER_ERROR", resourceCulture);
            }
        }
        
        internal static string IMAP_POP_MAIL {
            get {
                return ResourceManager.GetString("IMAP_POP_MAIL", resourceCulture);
            }
        }
        
        internal static string IMAP_SUBJECT {
            get {
                return ResourceManager.GetString("IMAP_SUBJECT", resourceCulture);
            }
        }
        
        internal static string IMPORT {
            get {
                return ResourceManager.GetString("IMPORT", resourceCulture);
            }
        }
        
        internal static string IMPORT_FOLDER_TITLE {
            get {
                return ResourceManager.GetString("IMPORT_FOLDER_TITLE", resourceCulture);
            }
        }
        
        internal static string IMPORTANT {
            get {
                return ResourceManager.GetString("IMPORTANT", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap ImportDictation {
            get {
                object obj = ResourceManager.GetObject("ImportDictation", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

    }
}

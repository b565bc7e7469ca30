namespace DSS.GUIResourceLib.Properties {
    internal partial class Resources {
        internal static string USE_A_RULE {
            get {
                return ResourceManager.GetString("USE_A_RULE", resourceCulture);
            }
        }
        internal static string USE_NOISE_CANCELLATION {
            get {
                return ResourceManager.GetString("USE_NOISE_CANCELLATION", resourceCulture);
            }
        }
        internal static string USE_TRANSPONDER {
            get {
                return ResourceManager.GetString("USE_TRANSPONDER", resourceCulture);
            }
        }
        internal static string USED_FOR_DICTATION {
            get {
                return ResourceManager.GetString("USED_FOR_DICTATION", resourceCulture);
            }
        }
        internal static string USER {
            get {
                return ResourceManager.GetString("USER", resourceCulture);
            }
        }
        internal static System.Drawing.Bitmap User_customize {
            get {
                object obj = ResourceManager.GetObject("User_customize", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap User_customize_Active {
            get {
                object obj = ResourceManager.GetObject("User_customize_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap User_customize_Down {
            get {
                object obj = ResourceManager.GetObject("User_customize_Down", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap User_customize_Down_Active {
            get {
                object obj = ResourceManager.GetObject("User_customize_Down_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap User_customize_Dwn {
            get {
                object obj = ResourceManager.GetObject("User_customize_Dwn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap User_customize_Dwn_Active {
            get {
                object obj = ResourceManager.GetObject("User_customize_Dwn_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap User_customize_Hi {
            get {
                object obj = ResourceManager.GetObject("User_customize_Hi", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap User_customize_Hi_Active {
            get {
                object obj = ResourceManager.GetObject("User_customize_Hi_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap User_customize_Normal {
            get {
                object obj = ResourceManager.GetObject("User_customize_Normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap User_customize_Normal_Active {
            get {
                object obj = ResourceManager.GetObject("User_customize_Normal_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap User_customize_OV {
            get {
                object obj = ResourceManager.GetObject("User_customize_OV", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap User_customize_OV_Active {
            get {
                object obj = ResourceManager.GetObject("User_customize_OV_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static string USER_PC_SETTINGS {
            get {
                return ResourceManager.GetString("USER_PC_SETTINGS", resourceCulture);
            }
        }
        internal static string USER_SETTINGS {
            get {
                return ResourceManager.GetString("USER_SETTINGS", resourceCulture);
            }
        }
        internal static string USERSETTING_ALWAYS {
            get {
                return ResourceManager.GetString("USERSETTING_ALWAYS", resourceCulture);
            }
        }
        internal static string USERSETTING_DISPLAY_MODE {
            get {
                return ResourceManager.GetString("USERSETTING_DISPLAY_MODE", resourceCulture);
            }
        }
        internal static string USERSETTING_GENERAL_DICTATION_COLOR {
            get {
                return ResourceManager.GetString("USERSETTING_GENERAL_DICTATION_COLOR", resourceCulture);
            }
        }
        internal static string USERSETTING_GENERAL_HIGH_PRIORITY {
            get {
                return ResourceManager.GetString("USERSETTING_GENERAL_HIGH_PRIORITY", resourceCulture);
            }
        }
        internal static string USERSETTING_GENERAL_LANGUAGE_SELECTION {
            get {
                return ResourceManager.GetString("USERSETTING_GENERAL_LANGUAGE_SELECTION", resourceCulture);
            }
        }
        internal static string USERSETTING_GENERAL_LANGUAGE_SELECTION_INFORMATION {
            get {
                return ResourceManager.GetString("USERSETTING_GENERAL_LANGUAGE_SELECTION_INFORMATION", resourceCulture);
            }
        }
        internal static string USERSETTING_KEYBOARD {
            get {
                return ResourceManager.GetString("USERSETTING_KEYBOARD", resourceCulture);
            }
        }
        internal static string USERSETTING_KEYBOARD_ASSIGN {
            get {
                return ResourceManager.GetString("USERSETTING_KEYBOARD_ASSIGN", resourceCulture);
            }
        }
        internal static string USERSETTING_KEYBOARD_CATEGORY {
            get {
                return ResourceManager.GetString("USERSETTING_KEYBOARD_CATEGORY", resourceCulture);
            }
        }
        internal static string USERSETTING_KEYBOARD_CHANGE_SAVEING_FOLDER {
            get {
                return ResourceManager.GetString("USERSETTING_KEYBOARD_CHANGE_SAVEING_FOLDER", resourceCulture);
            }
        }
        internal static string USERSETTING_KEYBOARD_CONFERENCE_DICTATION {
            get {
                return ResourceManager.GetString("USERSETTING_KEYBOARD_CONFERENCE_DICTATION", resourceCulture);
            }
        }
        internal static string USERSETTING_KEYBOARD_CURRENT_KEY {
            get {
                return ResourceManager.GetString("USERSETTING_KEYBOARD_CURRENT_KEY", resourceCulture);
            }
        }
        internal static string USERSETTING_KEYBOARD_DETAIL_DESCRIPTION {
            get {
                return ResourceManager.GetString("USERSETTING_KEYBOARD_DETAIL_DESCRIPTION", resourceCulture);
            }
        }
        internal static string USERSETTING_KEYBOARD_DICTATION_INSTRUCTION {
            get {
                return ResourceManager.GetString("USERSETTING_KEYBOARD_DICTATION_INSTRUCTION", resourceCulture);
            }
        }
        internal static string USERSETTING_KEYBOARD_DIRECT_RECORDING {
            get {
                return ResourceManager.GetString("USERSETTING_KEYBOARD_DIRECT_RECORDING", resourceCulture);
            }
        }
        internal static string USERSETTING_KEYBOARD_FINISH_DICTATION {
            get {
                return ResourceManager.GetString("USERSETTING_KEYBOARD_FINISH_DICTATION", resourceCulture);
            }
        }
        internal static string USERSETTING_KEYBOARD_FINISHED_DICTATION {
            get {
                return ResourceManager.GetString("USERSETTING_KEYBOARD_FINISHED_DICTATION", resourceCulture);
            }
        }
        internal static string USERSETTING_KEYBOARD_HIGH_NORMAL {
            get {
                return ResourceManager.GetString("USERSETTING_KEYBOARD_HIGH_NORMAL", resourceCulture);
            }
        }
        internal static string USERSETTING_KEYBOARD_INFORMATION {
            get {
                return ResourceManager.GetString("USERSETTING_KEYBOARD_INFORMATION", resourceCulture);
            }
        }
        internal static string USERSETTING_KEYBOARD_INSERT_OVERWRITE {
            get {
                return ResourceManager.GetString("USERSETTING_KEYBOARD_INSERT_OVERWRITE", resourceCulture);
            }
        }
        internal static string USERSETTING_KEYBOARD_JUMP_TO_END {
            get {
                return ResourceManager.GetString("USERSETTING_KEYBOARD_JUMP_TO_END", resourceCulture);
            }
        }
        internal static string USERSETTING_KEYBOARD_JUMP_TO_TOP {
            get {
                return ResourceManager.GetString("USERSETTING_KEYBOARD_JUMP_TO_TOP", resourceCulture);
            }
        }
        internal static string USERSETTING_KEYBOARD_NEW_KEY {
            get {
                return ResourceManager.GetString("USERSETTING_KEYBOARD_NEW_KEY", resourceCulture);
            }
        }
        internal static string USERSETTING_KEYBOARD_NOISE_CANCELLATION_LEVEL_DOWN {
            get {
                return ResourceManager.GetString("USERSETTING_KEYBOARD_NOISE_CANCELLATION_LEVEL_DOWN", resourceCulture);
            }
        }
        internal static string USERSETTING_KEYBOARD_NOISE_CANCELLATION_LEVEL_UP {
            get {
                return ResourceManager.GetString("USERSETTING_KEYBOARD_NOISE_CANCELLATION_LEVEL_UP", resourceCulture);
            }
        }
        internal static string USERSETTING_KEYBOARD_OVERWRITE_MESSAGE {
            get {
                return ResourceManager.GetString("USERSETTING_KEYBOARD_OVERWRITE_MESSAGE", resourceCulture);
            }
        }
        internal static string USERSETTING_KEYBOARD_PENDING_DICTATION {
            get {
                return ResourceManager.GetString("USERSETTING_KEYBOARD_PENDING_DICTATION", resourceCulture);
            }
        }
        internal static string USERSETTING_KEYBOARD_PLAY_STOP {
            get {
                return ResourceManager.GetString("USERSETTING_KEYBOARD_PLAY_STOP", resourceCulture);
            }
        }
        internal static string USERSETTING_KEYBOARD_RECORD {
            get {
                return ResourceManager.GetString("USERSETTING_KEYBOARD_RECORD", resourceCulture);
            }
        }
        internal static string USERSETTING_KEYBOARD_RECORD_VERBAL_COMMENT {
            get {
                return ResourceManager.GetString("USERSETTING_KEYBOARD_RECORD_VERBAL_COMMENT", resourceCulture);
            }
        }
        internal static string USERSETTING_KEYBOARD_REMOVE_MESSAGE {
            get {
                return ResourceManager.GetString("USERSETTING_KEYBOARD_REMOVE_MESSAGE", resourceCulture);
            }
        }
        internal static string USERSETTING_KEYBOARD_RESET_MESSAGE {
            get {
                return ResourceManager.GetString("USERSETTING_KEYBOARD_RESET_MESSAGE", resourceCulture);
            }
        }
        internal static string USERSETTING_KEYBOARD_SPEED_DOWN {
            get {
                return ResourceManager.GetString("USERSETTING_KEYBOARD_SPEED_DOWN", resourceCulture);
            }
        }
        internal static string USERSETTING_KEYBOARD_SPEED_UP {
            get {
                return ResourceManager.GetString("USERSETTING_KEYBOARD_SPEED_UP", resourceCulture);
            }
        }
        internal static string USERSETTING_KEYBOARD_STOP {
            get {
                return ResourceManager.GetString("USERSETTING_KEYBOARD_STOP", resourceCulture);
            }
        }
        internal static string USERSETTING_KEYBOARD_TONE_DOWN {
            get {
                return ResourceManager.GetString("USERSETTING_KEYBOARD_TONE_DOWN", resourceCulture);
            }
        }
        internal static string USERSETTING_KEYBOARD_TONE_UP {
            get {
                return ResourceManager.GetString("USERSETTING_KEYBOARD_TONE_UP", resourceCulture);
            }
        }
        internal static string USERSETTING_KEYBOARD_VOLUME_DOWN {
            get {
                return ResourceManager.GetString("USERSETTING_KEYBOARD_VOLUME_DOWN", resourceCulture);
            }
        }
        internal static string USERSETTING_KEYBOARD_VOLUME_UP {
            get {
                return ResourceManager.GetString("USERSETTING_KEYBOARD_VOLUME_UP", resourceCulture);
            }
        }
        internal static string USERSETTING_PLAYBACK_AUTOBACK_SPACE {
            get {
                return ResourceManager.GetString("USERSETTING_PLAYBACK_AUTOBACK_SPACE", resourceCulture);
            }
        }
        internal static string USERSETTING_PLAYBACK_CONTROL {
            get {
                return ResourceManager.GetString("USERSETTING_PLAYBACK_CONTROL", resourceCulture);
            }
        }
        internal static string USERSETTING_PLAYBACK_CONTROL_INDICATION {
            get {
                return ResourceManager.GetString("USERSETTING_PLAYBACK_CONTROL_INDICATION", resourceCulture);
            }
        }
        internal static string USERSETTING_PLAYBACK_CONTROL_INDICATION_INFORMATION {
            get {
                return ResourceManager.GetString("USERSETTING_PLAYBACK_CONTROL_INDICATION_INFORMATION", resourceCulture);
            }
        }
        internal static string USERSETTING_PLAYBACK_LEVEL {
            get {
                return ResourceManager.GetString("USERSETTING_PLAYBACK_LEVEL", resourceCulture);
            }
        }
        internal static string USERSETTING_PLAYBACK_NOISE {
            get {
                return ResourceManager.GetString("USERSETTING_PLAYBACK_NOISE", resourceCulture);
            }
        }
        internal static string USERSETTING_PLAYBACK_SECOND {
            get {
                return ResourceManager.GetString("USERSETTING_PLAYBACK_SECOND", resourceCulture);
            }
        }
        internal static string USERSETTING_PLAYBACK_WINDING_SPEED {
            get {
                return ResourceManager.GetString("USERSETTING_PLAYBACK_WINDING_SPEED", resourceCulture);
            }
        }
        internal static string USERSETTING_TRANSCRIBE_ALWAYS {
            get {
                return ResourceManager.GetString("USERSETTING_TRANSCRIBE_ALWAYS", resourceCulture);
            }
        }
        internal static string USERSETTING_TRANSCRIBE_BAR {
            get {
                return ResourceManager.GetString("USERSETTING_TRANSCRIBE_BAR", resourceCulture);
            }
        }
        internal static string USERSETTING_TRANSCRIBE_CUSTOMIZATION {
            get {
                return ResourceManager.GetString("USERSETTING_TRANSCRIBE_CUSTOMIZATION", resourceCulture);
            }
        }
        internal static string USERSETTING_TRANSCRIBE_DISPLAY_LENGTH {
            get {
                return ResourceManager.GetString("USERSETTING_TRANSCRIBE_DISPLAY_LENGTH", resourceCulture);
            }
        }
        internal static string USERSETTING_TRANSCRIBE_DISPLYA_REMAIN {
            get {
                return ResourceManager.GetString("USERSETTING_TRANSCRIBE_DISPLYA_REMAIN", resourceCulture);
            }
        }
        internal static string USERSETTING_TRANSCRIBE_LENGTH_REMAIN {
            get {
                return ResourceManager.GetString("USERSETTING_TRANSCRIBE_LENGTH_REMAIN", resourceCulture);
            }
        }
        internal static string USERSETTING_TRANSCRIBE_STANDARD_VIEW {
            get {
                return ResourceManager.GetString("USERSETTING_TRANSCRIBE_STANDARD_VIEW", resourceCulture);
            }
        }
        internal static string VALIDATE_THE_CERTIFICATION {
            get {
                return ResourceManager.GetString("VALIDATE_THE_CERTIFICATION", resourceCulture);
            }
        }
        internal static string VALUE {
            get {
                return ResourceManager.GetString("VALUE", resourceCulture);
            }
        }
        internal static string VCVA {
            get {
                return ResourceManager.GetString("VCVA", resourceCulture);
            }
        }
        internal static string VCVA_LEVEL {
            get {
                return ResourceManager.GetString("VCVA_LEVEL", resourceCulture);
            }
        }
        internal static string VCVA_MODE {
            get {
                return ResourceManager.GetString("VCVA_MODE", resourceCulture);
            }
        }
        internal static string VERBAL_COMMENT {
            get {
                return ResourceManager.GetString("VERBAL_COMMENT", resourceCulture);
            }
        }
        internal static System.Drawing.Bitmap Verbal_Disable {
            get {
                object obj = ResourceManager.GetObject("Verbal_Disable", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap View_All_Index_Mark {
            get {
                object obj = ResourceManager.GetObject("View_All_Index_Mark", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static string VIEWMENU_SWITCH_PLAYBACK {
            get {
                return ResourceManager.GetString("VIEWMENU_SWITCH_PLAYBACK", resourceCulture);
            }
        }
        internal static string VOICE_COMMENT {
            get {
                return ResourceManager.GetString("VOICE_COMMENT", resourceCulture);
            }
        }
        internal static string VOICE_FILTER {
            get {
                return ResourceManager.GetString("VOICE_FILTER", resourceCulture);
            }
        }
        internal static string VOICE_RECOGNITION {
            get {
                return ResourceManager.GetString("VOICE_RECOGNITION", resourceCulture);
            }
        }
        internal static System.Drawing.Bitmap Volume {
            get {
                object obj = ResourceManager.GetObject("Volume", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Volume_Active {
            get {
                object obj = ResourceManager.GetObject("Volume_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Volume_Active_1_ {
            get {
                object obj = ResourceManager.GetObject("Volume_Active_1_", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Volume_Active_Active {
            get {
                object obj = ResourceManager.GetObject("Volume_Active_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Volume_Area {
            get {
                object obj = ResourceManager.GetObject("Volume_Area", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Volume_Area_Active {
            get {
                object obj = ResourceManager.GetObject("Volume_Area_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Volume_Controler {
            get {
                object obj = ResourceManager.GetObject("Volume_Controler", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Volume_Controler_Active {
            get {
                object obj = ResourceManager.GetObject("Volume_Controler_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Volume_Down {
            get {
                object obj = ResourceManager.GetObject("Volume_Down", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Volume_Down_Active {
            get {
                object obj = ResourceManager.GetObject("Volume_Down_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static string VOLUME_LEVEL {
            get {
                return ResourceManager.GetString("VOLUME_LEVEL", resourceCulture);
            }
        }
        internal static System.Drawing.Bitmap Volume_Level_Off {
            get {
                object obj = ResourceManager.GetObject("Volume_Level_Off", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Volume_Level_Off_Active {
            get {
                object obj = ResourceManager.GetObject("Volume_Level_Off_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Volume_Level_On {
            get {
                object obj = ResourceManager.GetObject("Volume_Level_On", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Volume_Level_On_Active {
            get {
                object obj = ResourceManager.GetObject("Volume_Level_On_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Volume_Level_Shadow {
            get {
                object obj = ResourceManager.GetObject("Volume_Level_Shadow", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Volume_Level_Shadow_Active {
            get {
                object obj = ResourceManager.GetObject("Volume_Level_Shadow_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Volume_Off {
            get {
                object obj = ResourceManager.GetObject("Volume_Off", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Volume_Off_Active {
            get {
                object obj = ResourceManager.GetObject("Volume_Off_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Volume_On {
            get {
                object obj = ResourceManager.GetObject("Volume_On", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Volume_On_Active {
            get {
                object obj = ResourceManager.GetObject("Volume_On_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Volume_OV {
            get {
                object obj = ResourceManager.GetObject("Volume_OV", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Volume_OV_Active {
            get {
                object obj = ResourceManager.GetObject("Volume_OV_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static string WAITING {
            get {
                return ResourceManager.GetString("WAITING", resourceCulture);
            }
        }
        internal static string WARNING {
            get {
                return ResourceManager.GetString("WARNING", resourceCulture);
            }
        }
        internal static string WARNING_MESSAGE {
            get {
                return ResourceManager.GetString("WARNING_MESSAGE", resourceCulture);
            }
        }
        internal static string WAV {
            get {
                return ResourceManager.GetString("WAV", resourceCulture);
            }
        }
        internal static string WEDNESDAY {
            get {
                return ResourceManager.GetString("WEDNESDAY", resourceCulture);
            }
        }
        internal static string WHEN_VALIDATED_DEVICE {
            get {
                return ResourceManager.GetString("WHEN_VALIDATED_DEVICE", resourceCulture);
            }
        }
        internal static string WHEN_VALIDATED_PUK {
            get {
                return ResourceManager.GetString("WHEN_VALIDATED_PUK", resourceCulture);
            }
        }
        internal static string WIDE {
            get {
                return ResourceManager.GetString("WIDE", resourceCulture);
            }
        }
        internal static System.Drawing.Bitmap Window {
            get {
                object obj = ResourceManager.GetObject("Window", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Window_Active {
            get {
                object obj = ResourceManager.GetObject("Window_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Window_Customize {
            get {
                object obj = ResourceManager.GetObject("Window_Customize", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Window_Down {
            get {
                object obj = ResourceManager.GetObject("Window_Down", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Window_Down_Active {
            get {
                object obj = ResourceManager.GetObject("Window_Down_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Window_OV {
            get {
                object obj = ResourceManager.GetObject("Window_OV", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Window_OV_Active {
            get {
                object obj = ResourceManager.GetObject("Window_OV_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Icon wma {
            get {
                object obj = ResourceManager.GetObject("wma", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        internal static string WMA_STRING {
            get {
                return ResourceManager.GetString("WMA_STRING", resourceCulture);
            }
        }
        internal static string WOPEN_WORD_PROCESSOR {
            get {
                return ResourceManager.GetString("WOPEN_WORD_PROCESSOR", resourceCulture);
            }
        }
        internal static string WORK_FLOW {
            get {
                return ResourceManager.GetString("WORK_FLOW", resourceCulture);
            }
        }
        internal static string WORK_FLOW_SETTINGS {
            get {
                return ResourceManager.GetString("WORK_FLOW_SETTINGS", resourceCulture);
            }
        }
        internal static string WORK_TYPE {
            get {
                return ResourceManager.GetString("WORK_TYPE", resourceCulture);
            }
        }
        internal static string WORK_TYPE_ID {
            get {
                return ResourceManager.GetString("WORK_TYPE_ID", resourceCulture);
            }
        }
        internal static string WORK_TYPE_ID_LIST {
            get {
                return ResourceManager.GetString("WORK_TYPE_ID_LIST", resourceCulture);
            }
        }
        internal static string WORKTYPE {
            get {
                return ResourceManager.GetString("WORKTYPE", resourceCulture);
            }
        }
        internal static string WOW {
            get {
                return ResourceManager.GetString("WOW", resourceCulture);
            }
        }
        internal static string XQ {
            get {
                return ResourceManager.GetString("XQ", resourceCulture);
            }
        }
        internal static string YMD {
            get {
                return ResourceManager.GetString("YMD", resourceCulture);
            }
        }
        internal static string ZERO_DB {
            get {
                return ResourceManager.GetString("ZERO_DB", resourceCulture);
            }
        }
    }
}

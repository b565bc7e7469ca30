namespace DSS.GUIResourceLib.Properties {
    internal partial class Resources {
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap IO_Ov_Write_Normal {
            get {
                object obj = ResourceManager.GetObject("IO_Ov_Write_Normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap IO_Ov_Write_Normal_Active {
            get {
                object obj = ResourceManager.GetObject("IO_Ov_Write_Normal_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap IO_Ov_Write_Off {
            get {
                object obj = ResourceManager.GetObject("IO_Ov_Write_Off", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap IO_Ov_Write_Off_Active {
            get {
                object obj = ResourceManager.GetObject("IO_Ov_Write_Off_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JAPANESE {
            get {
                return ResourceManager.GetString("JAPANESE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JAZZ {
            get {
                return ResourceManager.GetString("JAZZ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOB_DATA {
            get {
                return ResourceManager.GetString("JOB_DATA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOB_DATA_DIALOG {
            get {
                return ResourceManager.GetString("JOB_DATA_DIALOG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOB_DATA_GROUP {
            get {
                return ResourceManager.GetString("JOB_DATA_GROUP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOB_DATA_INFORMATION {
            get {
                return ResourceManager.GetString("JOB_DATA_INFORMATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOB_DATA_INPUT_METHOD {
            get {
                return ResourceManager.GetString("JOB_DATA_INPUT_METHOD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOB_DATA_ITEM_AND_DEFAULT {
            get {
                return ResourceManager.GetString("JOB_DATA_ITEM_AND_DEFAULT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOB_DATA_LIST {
            get {
                return ResourceManager.GetString("JOB_DATA_LIST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOB_DATA_NAME {
            get {
                return ResourceManager.GetString("JOB_DATA_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOB_DATA_NAME_INFORMATION {
            get {
                return ResourceManager.GetString("JOB_DATA_NAME_INFORMATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOB_DATA_OPTIONAL {
            get {
                return ResourceManager.GetString("JOB_DATA_OPTIONAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOB_DATA_SELECT {
            get {
                return ResourceManager.GetString("JOB_DATA_SELECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOB_DATA_SETTINGS {
            get {
                return ResourceManager.GetString("JOB_DATA_SETTINGS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOB_DATA_SETTINGS_BEGIN {
            get {
                return ResourceManager.GetString("JOB_DATA_SETTINGS_BEGIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOB_DATA_SETTINGS_BLANK {
            get {
                return ResourceManager.GetString("JOB_DATA_SETTINGS_BLANK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOB_DATA_SETTINGS_BUNDLE_SCAN {
            get {
                return ResourceManager.GetString("JOB_DATA_SETTINGS_BUNDLE_SCAN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOB_DATA_SETTINGS_DEFAULT {
            get {
                return ResourceManager.GetString("JOB_DATA_SETTINGS_DEFAULT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOB_DATA_SETTINGS_DEFAULT_MESSAGE {
            get {
                return ResourceManager.GetString("JOB_DATA_SETTINGS_DEFAULT_MESSAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOB_DATA_SETTINGS_DEFAULT_VALUE {
            get {
                return ResourceManager.GetString("JOB_DATA_SETTINGS_DEFAULT_VALUE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOB_DATA_SETTINGS_END {
            get {
                return ResourceManager.GetString("JOB_DATA_SETTINGS_END", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOB_DATA_SETTINGS_INDIVIDUAL_SCAN {
            get {
                return ResourceManager.GetString("JOB_DATA_SETTINGS_INDIVIDUAL_SCAN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOB_DATA_SETTINGS_INITIAL_VALUE {
            get {
                return ResourceManager.GetString("JOB_DATA_SETTINGS_INITIAL_VALUE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOB_DATA_SETTINGS_INPUT_OPTION {
            get {
                return ResourceManager.GetString("JOB_DATA_SETTINGS_INPUT_OPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOB_DATA_SETTINGS_ITEM_NAME {
            get {
                return ResourceManager.GetString("JOB_DATA_SETTINGS_ITEM_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOB_DATA_SETTINGS_LAST_INPUT {
            get {
                return ResourceManager.GetString("JOB_DATA_SETTINGS_LAST_INPUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOB_DATA_SETTINGS_OPTION {
            get {
                return ResourceManager.GetString("JOB_DATA_SETTINGS_OPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOB_DATA_SETTINGS_OPTION_INFORMATION {
            get {
                return ResourceManager.GetString("JOB_DATA_SETTINGS_OPTION_INFORMATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOB_DATA_SETTINGS_OPTION_ITEM {
            get {
                return ResourceManager.GetString("JOB_DATA_SETTINGS_OPTION_ITEM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOB_DATA_SETTINGS_OPTION_ITEM_MESSAGE {
            get {
                return ResourceManager.GetString("JOB_DATA_SETTINGS_OPTION_ITEM_MESSAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOB_DATA_SETTINGS_OPTION_MESSAGE {
            get {
                return ResourceManager.GetString("JOB_DATA_SETTINGS_OPTION_MESSAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOB_DATA_SETTINGS_TOP_INFORMAITON {
            get {
                return ResourceManager.GetString("JOB_DATA_SETTINGS_TOP_INFORMAITON", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOB_DATA_SETTINGS_TOP_NEXT {
            get {
                return ResourceManager.GetString("JOB_DATA_SETTINGS_TOP_NEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOB_DATA_SETTINGS_WELCOME {
            get {
                return ResourceManager.GetString("JOB_DATA_SETTINGS_WELCOME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOB_DATA_SHOW_MESSAGE {
            get {
                return ResourceManager.GetString("JOB_DATA_SHOW_MESSAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOB_HISTORY {
            get {
                return ResourceManager.GetString("JOB_HISTORY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOB_HISTORY_VIEW {
            get {
                return ResourceManager.GetString("JOB_HISTORY_VIEW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOB_NUMBER {
            get {
                return ResourceManager.GetString("JOB_NUMBER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Join {
            get {
                object obj = ResourceManager.GetObject("Join", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOIN_LIST_FILE_TYPE {
            get {
                return ResourceManager.GetString("JOIN_LIST_FILE_TYPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOIN_LIST_USER_ID {
            get {
                return ResourceManager.GetString("JOIN_LIST_USER_ID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOIN_MESSAGE1 {
            get {
                return ResourceManager.GetString("JOIN_MESSAGE1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOIN_MESSAGE2 {
            get {
                return ResourceManager.GetString("JOIN_MESSAGE2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string JOIN_TITLE {
            get {
                return ResourceManager.GetString("JOIN_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string KBPS {
            get {
                return ResourceManager.GetString("KBPS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Keep {
            get {
                object obj = ResourceManager.GetObject("Keep", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string KEEP_VISIBLE {
            get {
                return ResourceManager.GetString("KEEP_VISIBLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap KEY_Ctrl {
            get {
                object obj = ResourceManager.GetObject("KEY_Ctrl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap KEY_Shift {
            get {
                object obj = ResourceManager.GetObject("KEY_Shift", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap KeyboardSettings {
            get {
                object obj = ResourceManager.GetObject("KeyboardSettings", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string KHZ {
            get {
                return ResourceManager.GetString("KHZ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string KHZ1 {
            get {
                return ResourceManager.GetString("KHZ1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string KHZ12 {
            get {
                return ResourceManager.GetString("KHZ12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string KHZ4 {
            get {
                return ResourceManager.GetString("KHZ4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LABEL_OF_OPTION_ITEM {
            get {
                return ResourceManager.GetString("LABEL_OF_OPTION_ITEM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LANGUAGE {
            get {
                return ResourceManager.GetString("LANGUAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LANGUAGE_ENGLISH {
            get {
                return ResourceManager.GetString("LANGUAGE_ENGLISH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LANGUAGE_FRENCH {
            get {
                return ResourceManager.GetString("LANGUAGE_FRENCH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LANGUAGE_GERMAN {
            get {
                return ResourceManager.GetString("LANGUAGE_GERMAN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LANGUAGE_ITALIAN {
            get {
                return ResourceManager.GetString("LANGUAGE_ITALIAN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LANGUAGE_RUSSIAN {
            get {
                return ResourceManager.GetString("LANGUAGE_RUSSIAN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LANGUAGE_SPANISH {
            get {
                return ResourceManager.GetString("LANGUAGE_SPANISH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LAST_MODIFIED {
            get {
                return ResourceManager.GetString("LAST_MODIFIED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LECTURE {
            get {
                return ResourceManager.GetString("LECTURE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LED_MODE {
            get {
                return ResourceManager.GetString("LED_MODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LENGTH {
            get {
                return ResourceManager.GetString("LENGTH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Level_Back {
            get {
                object obj = ResourceManager.GetObject("Level_Back", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Level_Controler {
            get {
                object obj = ResourceManager.GetObject("Level_Controler", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LEVEL_METER {
            get {
                return ResourceManager.GetString("LEVEL_METER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Level_Noize_off {
            get {
                object obj = ResourceManager.GetObject("Level_Noize_off", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Level_Noize_off_Active {
            get {
                object obj = ResourceManager.GetObject("Level_Noize_off_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Level_Noize_on {
            get {
                object obj = ResourceManager.GetObject("Level_Noize_on", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Level_Noize_on_Active {
            get {
                object obj = ResourceManager.GetObject("Level_Noize_on_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Level_Speed_off {
            get {
                object obj = ResourceManager.GetObject("Level_Speed_off", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Level_Speed_off_Active {
            get {
                object obj = ResourceManager.GetObject("Level_Speed_off_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Level_Speed_on {
            get {
                object obj = ResourceManager.GetObject("Level_Speed_on", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Level_Speed_on_Active {
            get {
                object obj = ResourceManager.GetObject("Level_Speed_on_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Level_Speed_Tone_on {
            get {
                object obj = ResourceManager.GetObject("Level_Speed_Tone_on", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Level_Speed_Tone_on_Active {
            get {
                object obj = ResourceManager.GetObject("Level_Speed_Tone_on_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Level_Tone_Bass {
            get {
                object obj = ResourceManager.GetObject("Level_Tone_Bass", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Level_Tone_Bass_Active {
            get {
                object obj = ResourceManager.GetObject("Level_Tone_Bass_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Level_Tone_off {
            get {
                object obj = ResourceManager.GetObject("Level_Tone_off", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Level_Tone_off_Active {
            get {
                object obj = ResourceManager.GetObject("Level_Tone_off_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Level_Tone_Tre {
            get {
                object obj = ResourceManager.GetObject("Level_Tone_Tre", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Level_Tone_Tre_Active {
            get {
                object obj = ResourceManager.GetObject("Level_Tone_Tre_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Level_Volume_off {
            get {
                object obj = ResourceManager.GetObject("Level_Volume_off", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Level_Volume_off_Active {
            get {
                object obj = ResourceManager.GetObject("Level_Volume_off_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Level_Volume_on {
            get {
                object obj = ResourceManager.GetObject("Level_Volume_on", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Level_Volume_on_Active {
            get {
                object obj = ResourceManager.GetObject("Level_Volume_on_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LICENSE_MESSAGE {
            get {
                return ResourceManager.GetString("LICENSE_MESSAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LIGHT {
            get {
                return ResourceManager.GetString("LIGHT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LIST_DOWNLOADED {
            get {
                return ResourceManager.GetString("LIST_DOWNLOADED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LIST_RECORDING_LENGTH {
            get {
                return ResourceManager.GetString("LIST_RECORDING_LENGTH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LISTEN {
            get {
                return ResourceManager.GetString("LISTEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LISTEN_PEDAL {
            get {
                return ResourceManager.GetString("LISTEN_PEDAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LOAD {
            get {
                return ResourceManager.GetString("LOAD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LOCATION {
            get {
                return ResourceManager.GetString("LOCATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Lock {
            get {
                object obj = ResourceManager.GetObject("Lock", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LOCKED {
            get {
                return ResourceManager.GetString("LOCKED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Locked1 {
            get {
                object obj = ResourceManager.GetObject("Locked1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap LoggingOn {
            get {
                object obj = ResourceManager.GetObject("LoggingOn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LOTUSNOTES_DIALOG_NAME {
            get {
                return ResourceManager.GetString("LOTUSNOTES_DIALOG_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LOTUSNOTES_SUBJECT {
            get {
                return ResourceManager.GetString("LOTUSNOTES_SUBJECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LOWCUT_FILTER {
            get {
                return ResourceManager.GetString("LOWCUT_FILTER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LP {
            get {
                return ResourceManager.GetString("LP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LP_MODE {
            get {
                return ResourceManager.GetString("LP_MODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MAIL_PREVIEW {
            get {
                return ResourceManager.GetString("MAIL_PREVIEW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MAKE_A_RULE_TO_MOVE_FINISHED {
            get {
                return ResourceManager.GetString("MAKE_A_RULE_TO_MOVE_FINISHED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MAPI {
            get {
                return ResourceManager.GetString("MAPI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MAPI_ADDRESS_ALL_ADDRESS {
            get {
                return ResourceManager.GetString("MAPI_ADDRESS_ALL_ADDRESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MAPI_ADDRESS_BCC {
            get {
                return ResourceManager.GetString("MAPI_ADDRESS_BCC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MAPI_ADDRESS_CC {
            get {
                return ResourceManager.GetString("MAPI_ADDRESS_CC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MAPI_ADDRESS_DETILES {
            get {
                return ResourceManager.GetString("MAPI_ADDRESS_DETILES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MAPI_ADDRESS_DIALOGNAME {
            get {
                return ResourceManager.GetString("MAPI_ADDRESS_DIALOGNAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MAPI_ADDRESS_DISPLAY_NAME {
            get {
                return ResourceManager.GetString("MAPI_ADDRESS_DISPLAY_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MAPI_ADDRESS_INPUT_SELECT {
            get {
                return ResourceManager.GetString("MAPI_ADDRESS_INPUT_SELECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MAPI_ADDRESS_TO {
            get {
                return ResourceManager.GetString("MAPI_ADDRESS_TO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MAPI_SELECT_SERVICE {
            get {
                return ResourceManager.GetString("MAPI_SELECT_SERVICE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MAPI_SERVICE_PROVIDER {
            get {
                return ResourceManager.GetString("MAPI_SERVICE_PROVIDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MAPI_SUBJECT {
            get {
                return ResourceManager.GetString("MAPI_SUBJECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MARK_THE_JOB_AS {
            get {
                return ResourceManager.GetString("MARK_THE_JOB_AS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MAX {
            get {
                return ResourceManager.GetString("MAX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MDY {
            get {
                return ResourceManager.GetString("MDY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MEETING {
            get {
                return ResourceManager.GetString("MEETING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MEMO {
            get {
                return ResourceManager.GetString("MEMO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MEMORY_BAR {
            get {
                return ResourceManager.GetString("MEMORY_BAR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_ABOUT_DICTATION_MODULE {
            get {
                return ResourceManager.GetString("MENU_ABOUT_DICTATION_MODULE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_ADD_FOLDER {
            get {
                return ResourceManager.GetString("MENU_ADD_FOLDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_ASSOCIATE_WITH_DOCUMENT {
            get {
                return ResourceManager.GetString("MENU_ASSOCIATE_WITH_DOCUMENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_CHANGE_STATUS {
            get {
                return ResourceManager.GetString("MENU_CHANGE_STATUS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_CHANNEL {
            get {
                return ResourceManager.GetString("MENU_CHANNEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_CHECK_FOR_UPDATES {
            get {
                return ResourceManager.GetString("MENU_CHECK_FOR_UPDATES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_COLUMNS_TO_DISPLAY {
            get {
                return ResourceManager.GetString("MENU_COLUMNS_TO_DISPLAY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_CONTENTS {
            get {
                return ResourceManager.GetString("MENU_CONTENTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_CONVERT_DICTATION {
            get {
                return ResourceManager.GetString("MENU_CONVERT_DICTATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_COPY {
            get {
                return ResourceManager.GetString("MENU_COPY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_COPY_TO_FOLDER {
            get {
                return ResourceManager.GetString("MENU_COPY_TO_FOLDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_CUSTOMIZE {
            get {
                return ResourceManager.GetString("MENU_CUSTOMIZE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_CUT {
            get {
                return ResourceManager.GetString("MENU_CUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_DECRYPT {
            get {
                return ResourceManager.GetString("MENU_DECRYPT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_DELETE {
            get {
                return ResourceManager.GetString("MENU_DELETE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_DELETE_INDEX_MARK {
            get {
                return ResourceManager.GetString("MENU_DELETE_INDEX_MARK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_DEVICE {
            get {
                return ResourceManager.GetString("MENU_DEVICE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_DEVICE_FIRMWARE {
            get {
                return ResourceManager.GetString("MENU_DEVICE_FIRMWARE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_DICTATION_INSTRUCTION_COMMENT_MODE {
            get {
                return ResourceManager.GetString("MENU_DICTATION_INSTRUCTION_COMMENT_MODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_DICTATION_MODULE {
            get {
                return ResourceManager.GetString("MENU_DICTATION_MODULE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_DOWN {
            get {
                return ResourceManager.GetString("MENU_DOWN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_DOWNLOAD_ALL {
            get {
                return ResourceManager.GetString("MENU_DOWNLOAD_ALL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_DOWNLOAD_FOLDER_A {
            get {
                return ResourceManager.GetString("MENU_DOWNLOAD_FOLDER_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_DOWNLOAD_FOLDER_B {
            get {
                return ResourceManager.GetString("MENU_DOWNLOAD_FOLDER_B", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_DOWNLOAD_FOLDER_C {
            get {
                return ResourceManager.GetString("MENU_DOWNLOAD_FOLDER_C", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_DOWNLOAD_FOLDER_D {
            get {
                return ResourceManager.GetString("MENU_DOWNLOAD_FOLDER_D", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_DOWNLOAD_FOLDER_E {
            get {
                return ResourceManager.GetString("MENU_DOWNLOAD_FOLDER_E", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_DOWNLOAD_FOLDER_F {
            get {
                return ResourceManager.GetString("MENU_DOWNLOAD_FOLDER_F", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_DOWNLOAD_FOLDER_G {
            get {
                return ResourceManager.GetString("MENU_DOWNLOAD_FOLDER_G", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_DOWNLOAD_SELECTED_FILES {
            get {
                return ResourceManager.GetString("MENU_DOWNLOAD_SELECTED_FILES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_EDIT {
            get {
                return ResourceManager.GetString("MENU_EDIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_EMAIL_FTP {
            get {
                return ResourceManager.GetString("MENU_EMAIL_FTP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_EMBEDDED {
            get {
                return ResourceManager.GetString("MENU_EMBEDDED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_ENCRYPT {
            get {
                return ResourceManager.GetString("MENU_ENCRYPT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_EXIT {
            get {
                return ResourceManager.GetString("MENU_EXIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_EXPORT_DICTATION {
            get {
                return ResourceManager.GetString("MENU_EXPORT_DICTATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_FAST_FORWARD {
            get {
                return ResourceManager.GetString("MENU_FAST_FORWARD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_FILE {
            get {
                return ResourceManager.GetString("MENU_FILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_FILTER_ON_OFF {
            get {
                return ResourceManager.GetString("MENU_FILTER_ON_OFF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_FOLDER_NAVIGATION {
            get {
                return ResourceManager.GetString("MENU_FOLDER_NAVIGATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_FOLDER_SETTINGS {
            get {
                return ResourceManager.GetString("MENU_FOLDER_SETTINGS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_FOOT_SWITCH_SETTINGS {
            get {
                return ResourceManager.GetString("MENU_FOOT_SWITCH_SETTINGS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_GRIDLINES {
            get {
                return ResourceManager.GetString("MENU_GRIDLINES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_HELP {
            get {
                return ResourceManager.GetString("MENU_HELP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_HOTKEYS_ON_OFF {
            get {
                return ResourceManager.GetString("MENU_HOTKEYS_ON_OFF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_IMPORT_DICTATION {
            get {
                return ResourceManager.GetString("MENU_IMPORT_DICTATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_INFORMATION_WINDOW {
            get {
                return ResourceManager.GetString("MENU_INFORMATION_WINDOW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_INLINE_EDIT {
            get {
                return ResourceManager.GetString("MENU_INLINE_EDIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_INSERT_INDEX_MARK {
            get {
                return ResourceManager.GetString("MENU_INSERT_INDEX_MARK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_INTRO_SCAN {
            get {
                return ResourceManager.GetString("MENU_INTRO_SCAN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_JOIN {
            get {
                return ResourceManager.GetString("MENU_JOIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_KEYBOARD_SETTINGS {
            get {
                return ResourceManager.GetString("MENU_KEYBOARD_SETTINGS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MENU_LEFT {
            get {
                return ResourceManager.GetString("MENU_LEFT", resourceCulture);
            }
        }
    }
}

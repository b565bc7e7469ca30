namespace DSS.GUIResourceLib.Properties {
    internal partial class Resources {
        
        internal static string CLICK_FORMAT {
            get {
                return ResourceManager.GetString("CLICK_FORMAT", resourceCulture);
            }
        }
        
        internal static string CLICK_FORMAT1 {
            get {
                return ResourceManager.GetString("CLICK_FORMAT1", resourceCulture);
            }
        }

        internal static string CLICK_SETTINGS {
            get {
                return ResourceManager.GetString("CLICK_SETTINGS", resourceCulture);
            }
        }

        internal static string CLOCK_FORMAT {
            get {
                return ResourceManager.GetString("CLOCK_FORMAT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Close {
            get {
                object obj = ResourceManager.GetObject("Close", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Close_Active {
            get {
                object obj = ResourceManager.GetObject("Close_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Close_Active1 {
            get {
                object obj = ResourceManager.GetObject("Close_Active1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Close_Disable {
            get {
                object obj = ResourceManager.GetObject("Close_Disable", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Close_Down {
            get {
                object obj = ResourceManager.GetObject("Close_Down", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Close_Down_Active {
            get {
                object obj = ResourceManager.GetObject("Close_Down_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Close_OV {
            get {
                object obj = ResourceManager.GetObject("Close_OV", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Close_OV_Active {
            get {
                object obj = ResourceManager.GetObject("Close_OV_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Close1 {
            get {
                object obj = ResourceManager.GetObject("Close1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string COLUMN_CUSTOMIZE_CLEAR {
            get {
                return ResourceManager.GetString("COLUMN_CUSTOMIZE_CLEAR", resourceCulture);
            }
        }
        
        internal static string COLUMN_CUSTOMIZE_FOLDER_TYPE {
            get {
                return ResourceManager.GetString("COLUMN_CUSTOMIZE_FOLDER_TYPE", resourceCulture);
            }
        }
        
        internal static string COLUMN_CUSTOMIZE_NOT_DISPLAY {
            get {
                return ResourceManager.GetString("COLUMN_CUSTOMIZE_NOT_DISPLAY", resourceCulture);
            }
        }
        
        internal static string COLUMN_CUSTOMIZE_SHOW {
            get {
                return ResourceManager.GetString("COLUMN_CUSTOMIZE_SHOW", resourceCulture);
            }
        }
        
        internal static string COMMENT {
            get {
                return ResourceManager.GetString("COMMENT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Comment_Area {
            get {
                object obj = ResourceManager.GetObject("Comment_Area", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Comment_Area_Active {
            get {
                object obj = ResourceManager.GetObject("Comment_Area_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string COMPANY_NAME {
            get {
                return ResourceManager.GetString("COMPANY_NAME", resourceCulture);
            }
        }
        
        internal static string COMPLETE_DELETION {
            get {
                return ResourceManager.GetString("COMPLETE_DELETION", resourceCulture);
            }
        }
        
        internal static string COMPLETED {
            get {
                return ResourceManager.GetString("COMPLETED", resourceCulture);
            }
        }
        
        internal static string CONDITION {
            get {
                return ResourceManager.GetString("CONDITION", resourceCulture);
            }
        }
        
        internal static string CONFERENCE {
            get {
                return ResourceManager.GetString("CONFERENCE", resourceCulture);
            }
        }
        
        internal static string CONFIDENTIAL {
            get {
                return ResourceManager.GetString("CONFIDENTIAL", resourceCulture);
            }
        }
        
        internal static string CONFIGURE_DISPLAY {
            get {
                return ResourceManager.GetString("CONFIGURE_DISPLAY", resourceCulture);
            }
        }
        
        internal static string CONFIGURE_NOTIFICATION_AUTO_CLOSING {
            get {
                return ResourceManager.GetString("CONFIGURE_NOTIFICATION_AUTO_CLOSING", resourceCulture);
            }
        }
        
        internal static string CONFIGURE_NOTIFICATION_AUTO_CLOSING_TIME {
            get {
                return ResourceManager.GetString("CONFIGURE_NOTIFICATION_AUTO_CLOSING_TIME", resourceCulture);
            }
        }
        
        internal static string CONFIGURE_NOTIFICATION_DIALOG {
            get {
                return ResourceManager.GetString("CONFIGURE_NOTIFICATION_DIALOG", resourceCulture);
            }
        }
        
        internal static string CONFIGURE_NOTIFICATION_INFORMATION {
            get {
                return ResourceManager.GetString("CONFIGURE_NOTIFICATION_INFORMATION", resourceCulture);
            }
        }
        
        internal static string CONFIGURE_NOTIFICATION_SELECT_ITEMS {
            get {
                return ResourceManager.GetString("CONFIGURE_NOTIFICATION_SELECT_ITEMS", resourceCulture);
            }
        }
        
        internal static string CONFIGURE_NOTIFICATION_SHOW_ITEM_LIST {
            get {
                return ResourceManager.GetString("CONFIGURE_NOTIFICATION_SHOW_ITEM_LIST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Contents {
            get {
                object obj = ResourceManager.GetObject("Contents", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string CONTINUOUS {
            get {
                return ResourceManager.GetString("CONTINUOUS", resourceCulture);
            }
        }
        
        internal static string CONTRAST {
            get {
                return ResourceManager.GetString("CONTRAST", resourceCulture);
            }
        }
        
        internal static string CONVERSATION {
            get {
                return ResourceManager.GetString("CONVERSATION", resourceCulture);
            }
        }
        
        internal static string CONVERT_DICTATION {
            get {
                return ResourceManager.GetString("CONVERT_DICTATION", resourceCulture);
            }
        }

        internal static string CONVERT_DICTATION_AUTO_CONVERTING {
            get {
                return ResourceManager.GetString("CONVERT_DICTATION_AUTO_CONVERTING", resourceCulture);
            }
        }
        
        internal static string CONVERT_DICTATION_DELETE_ORIGINAL_FILE {
            get {
                return ResourceManager.GetString("CONVERT_DICTATION_DELETE_ORIGINAL_FILE", resourceCulture);
            }
        }
        
        internal static string CONVERT_DICTATION_ENABLE_AUTO_CONVERTING {
            get {
                return ResourceManager.GetString("CONVERT_DICTATION_ENABLE_AUTO_CONVERTING", resourceCulture);
            }
        }
        
        internal static string CONVERT_DICTATION_INFORMATION {
            get {
                return ResourceManager.GetString("CONVERT_DICTATION_INFORMATION", resourceCulture);
            }
        }
        
        internal static string CONVERT_DICTATION_SELECT_AUDIO_FORMAT {
            get {
                return ResourceManager.GetString("CONVERT_DICTATION_SELECT_AUDIO_FORMAT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ConvertDictation {
            get {
                object obj = ResourceManager.GetObject("ConvertDictation", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Copy {
            get {
                object obj = ResourceManager.GetObject("Copy", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap CopyToFolder {
            get {
                object obj = ResourceManager.GetObject("CopyToFolder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string COUNT_DOWN {
            get {
                return ResourceManager.GetString("COUNT_DOWN", resourceCulture);
            }
        }
        
        internal static string COUNT_UP {
            get {
                return ResourceManager.GetString("COUNT_UP", resourceCulture);
            }
        }
        
        internal static string CRADLE_CHANGE {
            get {
                return ResourceManager.GetString("CRADLE_CHANGE", resourceCulture);
            }
        }
        
        internal static string CREATE_NEW_FOLDER_DIALOGNAME {
            get {
                return ResourceManager.GetString("CREATE_NEW_FOLDER_DIALOGNAME", resourceCulture);
            }
        }
        
        internal static string CREATED {
            get {
                return ResourceManager.GetString("CREATED", resourceCulture);
            }
        }
        
        internal static string CRETE_MODIFY {
            get {
                return ResourceManager.GetString("CRETE_MODIFY", resourceCulture);
            }
        }
        
        internal static string CTRL {
            get {
                return ResourceManager.GetString("CTRL", resourceCulture);
            }
        }
        
        internal static string CUSTOM {
            get {
                return ResourceManager.GetString("CUSTOM", resourceCulture);
            }
        }
        
        internal static string CUSTOMIZE {
            get {
                return ResourceManager.GetString("CUSTOMIZE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Cut {
            get {
                object obj = ResourceManager.GetObject("Cut", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string DARK {
            get {
                return ResourceManager.GetString("DARK", resourceCulture);
            }
        }
        
        internal static string DATE {
            get {
                return ResourceManager.GetString("DATE", resourceCulture);
            }
        }
        
        internal static string DATE_AND_TIME {
            get {
                return ResourceManager.GetString("DATE_AND_TIME", resourceCulture);
            }
        }
        
        internal static string DATE_FORMAT {
            get {
                return ResourceManager.GetString("DATE_FORMAT", resourceCulture);
            }
        }
        
        internal static string DAYS {
            get {
                return ResourceManager.GetString("DAYS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DD4_16 {
            get {
                object obj = ResourceManager.GetObject("DD4_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DD4_256b {
            get {
                object obj = ResourceManager.GetObject("DD4_256b", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DD4_32 {
            get {
                object obj = ResourceManager.GetObject("DD4_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Decrypt {
            get {
                object obj = ResourceManager.GetObject("Decrypt", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string DECRYPT_DETAIL {
            get {
                return ResourceManager.GetString("DECRYPT_DETAIL", resourceCulture);
            }
        }
        
        internal static string DECRYPT_SUBJECT {
            get {
                return ResourceManager.GetString("DECRYPT_SUBJECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Default_image {
            get {
                object obj = ResourceManager.GetObject("Default.image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string DELETE {
            get {
                return ResourceManager.GetString("DELETE", resourceCulture);
            }
        }
        
        internal static string DELETE_COMPLETELY {
            get {
                return ResourceManager.GetString("DELETE_COMPLETELY", resourceCulture);
            }
        }
        
        internal static string DELETE_DATE {
            get {
                return ResourceManager.GetString("DELETE_DATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Delete_Index_Mark {
            get {
                object obj = ResourceManager.GetObject("Delete_Index_Mark", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string DELETE_INSTRUCTION_COMMENT {
            get {
                return ResourceManager.GetString("DELETE_INSTRUCTION_COMMENT", resourceCulture);
            }
        }
        
        internal static string DELETE_LOCKED {
            get {
                return ResourceManager.GetString("DELETE_LOCKED", resourceCulture);
            }
        }
        
        internal static string DELETE_MESSAGE {
            get {
                return ResourceManager.GetString("DELETE_MESSAGE", resourceCulture);
            }
        }
        
        internal static string DELETE_OPTION {
            get {
                return ResourceManager.GetString("DELETE_OPTION", resourceCulture);
            }
        }
        
        internal static string DELETE_SELECTED_RULE {
            get {
                return ResourceManager.GetString("DELETE_SELECTED_RULE", resourceCulture);
            }
        }
        
        internal static string DELETE_SUBJECT {
            get {
                return ResourceManager.GetString("DELETE_SUBJECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Delete1 {
            get {
                object obj = ResourceManager.GetObject("Delete1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string DEPARTMENT {
            get {
                return ResourceManager.GetString("DEPARTMENT", resourceCulture);
            }
        }
        
        internal static string DESC_ACCESSED_TIME {
            get {
                return ResourceManager.GetString("DESC_ACCESSED_TIME", resourceCulture);
            }
        }
        
        internal static string DESC_ADIO_FOMAT {
            get {
                return ResourceManager.GetString("DESC_ADIO_FOMAT", resourceCulture);
            }
        }
        
        internal static string DESC_AUTHOR {
            get {
                return ResourceManager.GetString("DESC_AUTHOR", resourceCulture);
            }
        }
        
        internal static string DESC_AUTO_DOWNLOAD {
            get {
                return ResourceManager.GetString("DESC_AUTO_DOWNLOAD", resourceCulture);
            }
        }
        
        internal static string DESC_AUTO_LOCK {
            get {
                return ResourceManager.GetString("DESC_AUTO_LOCK", resourceCulture);
            }
        }
        
        internal static string DESC_BACK_DATE {
            get {
                return ResourceManager.GetString("DESC_BACK_DATE", resourceCulture);
            }
        }
        
        internal static string DESC_BCC {
            get {
                return ResourceManager.GetString("DESC_BCC", resourceCulture);
            }
        }

        internal static string DESC_BODY {
            get {
                return ResourceManager.GetString("DESC_BODY", resourceCulture);
            }
        }
        
        internal static string DESC_BUCKUP {
            get {
                return ResourceManager.GetString("DESC_BUCKUP", resourceCulture);
            }
        }
        
        internal static string DESC_CC {
            get {
                return ResourceManager.GetString("DESC_CC", resourceCulture);
            }
        }
        
        internal static string DESC_CLEAN {
            get {
                return ResourceManager.GetString("DESC_CLEAN", resourceCulture);
            }
        }
        
        internal static string DESC_COMMENT {
            get {
                return ResourceManager.GetString("DESC_COMMENT", resourceCulture);
            }
        }
        
        internal static string DESC_COMPLETED {
            get {
                return ResourceManager.GetString("DESC_COMPLETED", resourceCulture);
            }
        }
        
        internal static string DESC_CONDTION_ADJUST {
            get {
                return ResourceManager.GetString("DESC_CONDTION_ADJUST", resourceCulture);
            }
        }
        
        internal static string DESC_CONTAINS {
            get {
                return ResourceManager.GetString("DESC_CONTAINS", resourceCulture);
            }
        }
        
        internal static string DESC_CREATED {
            get {
                return ResourceManager.GetString("DESC_CREATED", resourceCulture);
            }
        }
        
        internal static string DESC_CREATED_FOLDER {
            get {
                return ResourceManager.GetString("DESC_CREATED_FOLDER", resourceCulture);
            }
        }
        
        internal static string DESC_CREATED_TIME {
            get {
                return ResourceManager.GetString("DESC_CREATED_TIME", resourceCulture);
            }
        }
        
        internal static string DESC_DELETE_DATE {
            get {
                return ResourceManager.GetString("DESC_DELETE_DATE", resourceCulture);
            }
        }
        
        internal static string DESC_DOCUMENT {
            get {
                return ResourceManager.GetString("DESC_DOCUMENT", resourceCulture);
            }
        }
        
        internal static string DESC_DOWNLOAD {
            get {
                return ResourceManager.GetString("DESC_DOWNLOAD", resourceCulture);
            }
        }
        
        internal static string DESC_DSS_LICENSE {
            get {
                return ResourceManager.GetString("DESC_DSS_LICENSE", resourceCulture);
            }
        }
        
        internal static string DESC_ENABLE_ADJUDESC_ENABLE_ADJUST {
            get {
                return ResourceManager.GetString("DESC_ENABLE_ADJUDESC_ENABLE_ADJUST", resourceCulture);
            }
        }

        internal static string DESC_ENABLE_E_MAIL {
            get {
                return ResourceManager.GetString("DESC_ENABLE_E_MAIL", resourceCulture);
            }
        }
        
        internal static string DESC_ENABLE_FODLER {
            get {
                return ResourceManager.GetString("DESC_ENABLE_FODLER", resourceCulture);
            }
        }
        
        internal static string DESC_ENABLE_FOLDER_NOT_TREE_VIEW {
            get {
                return ResourceManager.GetString("DESC_ENABLE_FOLDER_NOT_TREE_VIEW", resourceCulture);
            }
        }
        
        internal static string DESC_ENABLE_FORMAT {
            get {
                return ResourceManager.GetString("DESC_ENABLE_FORMAT", resourceCulture);
            }
        }
        
        internal static string DESC_ENABLE_FTP {
            get {
                return ResourceManager.GetString("DESC_ENABLE_FTP", resourceCulture);
            }
        }
        
        internal static string DESC_ENABLE_PURGE {
            get {
                return ResourceManager.GetString("DESC_ENABLE_PURGE", resourceCulture);
            }
        }
        
        internal static string DESC_ENCRYPTED {
            get {
                return ResourceManager.GetString("DESC_ENCRYPTED", resourceCulture);
            }
        }
        
        internal static string DESC_ENCRYPTION {
            get {
                return ResourceManager.GetString("DESC_ENCRYPTION", resourceCulture);
            }
        }
        
        internal static string DESC_ENCRYPTION_FOLDER {
            get {
                return ResourceManager.GetString("DESC_ENCRYPTION_FOLDER", resourceCulture);
            }
        }
        
        internal static string DESC_FILE_FORMAT {
            get {
                return ResourceManager.GetString("DESC_FILE_FORMAT", resourceCulture);
            }
        }
        
        internal static string DESC_FILE_NAME {
            get {
                return ResourceManager.GetString("DESC_FILE_NAME", resourceCulture);
            }
        }
        
        internal static string DESC_FILE_SIZE {
            get {
                return ResourceManager.GetString("DESC_FILE_SIZE", resourceCulture);
            }
        }
        
        internal static string DESC_FOLDER_NAME {
            get {
                return ResourceManager.GetString("DESC_FOLDER_NAME", resourceCulture);
            }
        }
        
        internal static string DESC_FORMAT_CONVERSION {
            get {
                return ResourceManager.GetString("DESC_FORMAT_CONVERSION", resourceCulture);
            }
        }
        
        internal static string DESC_INSTRUCTION_COMMENT {
            get {
                return ResourceManager.GetString("DESC_INSTRUCTION_COMMENT", resourceCulture);
            }
        }
        
        internal static string DESC_LABEL_OF_OPTION_ITEM {
            get {
                return ResourceManager.GetString("DESC_LABEL_OF_OPTION_ITEM", resourceCulture);
            }
        }
        
        internal static string DESC_LENGTH {
            get {
                return ResourceManager.GetString("DESC_LENGTH", resourceCulture);
            }
        }
        
        internal static string DESC_LOCATION {
            get {
                return ResourceManager.GetString("DESC_LOCATION", resourceCulture);
            }
        }
        
        internal static string DESC_LOCKED {
            get {
                return ResourceManager.GetString("DESC_LOCKED", resourceCulture);
            }
        }
        
        internal static string DESC_NAME {
            get {
                return ResourceManager.GetString("DESC_NAME", resourceCulture);
            }
        }
        
        internal static string DESC_NAME_OF_WORKTYPE {
            get {
                return ResourceManager.GetString("DESC_NAME_OF_WORKTYPE", resourceCulture);
            }
        }
        
        internal static string DESC_NOTIFICATION {
            get {
                return ResourceManager.GetString("DESC_NOTIFICATION", resourceCulture);
            }
        }
        
        internal static string DESC_OPTIDESC_OPTION {
            get {
                return ResourceManager.GetString("DESC_OPTIDESC_OPTION", resourceCulture);
            }
        }
        
        internal static string DESC_ORIGINAL_DELETION {
            get {
                return ResourceManager.GetString("DESC_ORIGINAL_DELETION", resourceCulture);
            }
        }
        
        internal static string DESC_OWNER_SHIP {
            get {
                return ResourceManager.GetString("DESC_OWNER_SHIP", resourceCulture);
            }
        }
        
        internal static string DESC_PASSWORD {
            get {
                return ResourceManager.GetString("DESC_PASSWORD", resourceCulture);
            }
        }
        
        internal static string DESC_PATH {
            get {
                return ResourceManager.GetString("DESC_PATH", resourceCulture);
            }
        }
        
        internal static string DESC_PROCESS_STATUS {
            get {
                return ResourceManager.GetString("DESC_PROCESS_STATUS", resourceCulture);
            }
        }
        
        internal static string DESC_PROFILE_E_MAIL {
            get {
                return ResourceManager.GetString("DESC_PROFILE_E_MAIL", resourceCulture);
            }
        }
        
        internal static string DESC_PROFILE_FTP {
            get {
                return ResourceManager.GetString("DESC_PROFILE_FTP", resourceCulture);
            }
        }
        
        internal static string DESC_PROMPT_E_MAIL {
            get {
                return ResourceManager.GetString("DESC_PROMPT_E_MAIL", resourceCulture);
            }
        }
        
        internal static string DESC_PROMPT_FTP {
            get {
                return ResourceManager.GetString("DESC_PROMPT_FTP", resourceCulture);
            }
        }
        
        internal static string DESC_PROPERTY {
            get {
                return ResourceManager.GetString("DESC_PROPERTY", resourceCulture);
            }
        }
        
        internal static string DESC_PROPERTY_LEVEL {
            get {
                return ResourceManager.GetString("DESC_PROPERTY_LEVEL", resourceCulture);
            }
        }
        
        internal static string DESC_PURGE {
            get {
                return ResourceManager.GetString("DESC_PURGE", resourceCulture);
            }
        }
        
        internal static string DESC_RECEIVER {
            get {
                return ResourceManager.GetString("DESC_RECEIVER", resourceCulture);
            }
        }
        
        internal static string DESC_RECIEVED_DATE {
            get {
                return ResourceManager.GetString("DESC_RECIEVED_DATE", resourceCulture);
            }
        }
        
        internal static string DESC_SENDER {
            get {
                return ResourceManager.GetString("DESC_SENDER", resourceCulture);
            }
        }
        
        internal static string DESC_SENT_DATE {
            get {
                return ResourceManager.GetString("DESC_SENT_DATE", resourceCulture);
            }
        }
        
        internal static string DESC_SIZE_FOLDER {
            get {
                return ResourceManager.GetString("DESC_SIZE_FOLDER", resourceCulture);
            }
        }
        
        internal static string DESC_SIZE_ON_DISK_FOLDER {
            get {
                return ResourceManager.GetString("DESC_SIZE_ON_DISK_FOLDER", resourceCulture);
            }
        }
        
        internal static string DESC_SUBJECT {
            get {
                return ResourceManager.GetString("DESC_SUBJECT", resourceCulture);
            }
        }
        
        internal static string DESC_SUBMIT_FOR_E_MAIL {
            get {
                return ResourceManager.GetString("DESC_SUBMIT_FOR_E_MAIL", resourceCulture);
            }
        }
        
        internal static string DESC_SUBMIT_FOR_FTP {
            get {
                return ResourceManager.GetString("DESC_SUBMIT_FOR_FTP", resourceCulture);
            }
        }
        
        internal static string DESC_SUPPORT_DOCUMENT_TYPE {
            get {
                return ResourceManager.GetString("DESC_SUPPORT_DOCUMENT_TYPE", resourceCulture);
            }
        }
        
        internal static string DESC_TO {
            get {
                return ResourceManager.GetString("DESC_TO", resourceCulture);
            }
        }
        
        internal static string DESC_TRAGETED {
            get {
                return ResourceManager.GetString("DESC_TRAGETED", resourceCulture);
            }
        }
        
        internal static string DESC_TRANSCRIPTION_COMPLETED {
            get {
                return ResourceManager.GetString("DESC_TRANSCRIPTION_COMPLETED", resourceCulture);
            }
        }
        
        internal static string DESC_TRANSCRIPTION_STARTED {
            get {
                return ResourceManager.GetString("DESC_TRANSCRIPTION_STARTED", resourceCulture);
            }
        }
        
        internal static string DESC_TRANSCRIPTIONIST {
            get {
                return ResourceManager.GetString("DESC_TRANSCRIPTIONIST", resourceCulture);
            }
        }
        
        internal static string DESC_UPDATED_TIME {
            get {
                return ResourceManager.GetString("DESC_UPDATED_TIME", resourceCulture);
            }
        }
        
        internal static string DESC_USERD_FOR_DICTATION {
            get {
                return ResourceManager.GetString("DESC_USERD_FOR_DICTATION", resourceCulture);
            }
        }
        
        internal static string DESC_WORK_TYPE {
            get {
                return ResourceManager.GetString("DESC_WORK_TYPE", resourceCulture);
            }
        }
        
        internal static string DESC_WORK_TYPE_SETTING {
            get {
                return ResourceManager.GetString("DESC_WORK_TYPE_SETTING", resourceCulture);
            }
        }
        
        internal static string DESCTRIPTION {
            get {
                return ResourceManager.GetString("DESCTRIPTION", resourceCulture);
            }
        }
        
        internal static string DESTINATION1 {
            get {
                return ResourceManager.GetString("DESTINATION1", resourceCulture);
            }
        }
        
        internal static string DETAIL_SETTINGS_CONNECTION {
            get {
                return ResourceManager.GetString("DETAIL_SETTINGS_CONNECTION", resourceCulture);
            }
        }
        
        internal static string DETAIL_SETTINGS_DELIVERY {
            get {
                return ResourceManager.GetString("DETAIL_SETTINGS_DELIVERY", resourceCulture);
            }
        }
        
        internal static string DETAIL_SETTINGS_DIALUP_CONNECTION {
            get {
                return ResourceManager.GetString("DETAIL_SETTINGS_DIALUP_CONNECTION", resourceCulture);
            }
        }
        
        internal static string DETAIL_SETTINGS_Dialup_Setting {
            get {
                return ResourceManager.GetString("DETAIL_SETTINGS_Dialup_Setting", resourceCulture);
            }
        }
        
        internal static string DETAIL_SETTINGS_LEAVE_A_COPY {
            get {
                return ResourceManager.GetString("DETAIL_SETTINGS_LEAVE_A_COPY", resourceCulture);
            }
        }
        
        internal static string DETAIL_SETTINGS_LOGON_TO {
            get {
                return ResourceManager.GetString("DETAIL_SETTINGS_LOGON_TO", resourceCulture);
            }
        }
        
        internal static string DETAIL_SETTINGS_LOGON_USING {
            get {
                return ResourceManager.GetString("DETAIL_SETTINGS_LOGON_USING", resourceCulture);
            }
        }
        
        internal static string DETAIL_SETTINGS_OUTGOING_SERVER {
            get {
                return ResourceManager.GetString("DETAIL_SETTINGS_OUTGOING_SERVER", resourceCulture);
            }
        }
        
        internal static string DETAIL_SETTINGS_POP_PORT {
            get {
                return ResourceManager.GetString("DETAIL_SETTINGS_POP_PORT", resourceCulture);
            }
        }
        
        internal static string DETAIL_SETTINGS_PORT_SETTINGS {
            get {
                return ResourceManager.GetString("DETAIL_SETTINGS_PORT_SETTINGS", resourceCulture);
            }
        }
        
        internal static string DETAIL_SETTINGS_SMTP_PORT {
            get {
                return ResourceManager.GetString("DETAIL_SETTINGS_SMTP_PORT", resourceCulture);
            }
        }
        
        internal static string DETAIL_SETTINGS_SMTP_REQUIRES {
            get {
                return ResourceManager.GetString("DETAIL_SETTINGS_SMTP_REQUIRES", resourceCulture);
            }
        }
        
        internal static string DETAIL_SETTINGS_USE_SAME {
            get {
                return ResourceManager.GetString("DETAIL_SETTINGS_USE_SAME", resourceCulture);
            }
        }
        
        internal static string DEVICE_ADVANCED_GENERAL_ALARM {
            get {
                return ResourceManager.GetString("DEVICE_ADVANCED_GENERAL_ALARM", resourceCulture);
            }
        }
        
        internal static string DEVICE_ADVANCED_GENERAL_PRE_END {
            get {
                return ResourceManager.GetString("DEVICE_ADVANCED_GENERAL_PRE_END", resourceCulture);
            }
        }
        
        internal static string DEVICE_ADVANCED_GENERAL_SPLACH {
            get {
                return ResourceManager.GetString("DEVICE_ADVANCED_GENERAL_SPLACH", resourceCulture);
            }
        }
        
        internal static string DEVICE_ADVANCED_GENERAL_TIME_OF_DAY {
            get {
                return ResourceManager.GetString("DEVICE_ADVANCED_GENERAL_TIME_OF_DAY", resourceCulture);
            }
        }
        
        internal static string DEVICE_ALARM_PLAYBACK {
            get {
                return ResourceManager.GetString("DEVICE_ALARM_PLAYBACK", resourceCulture);
            }
        }
        
        internal static string DEVICE_BASIC {
            get {
                return ResourceManager.GetString("DEVICE_BASIC", resourceCulture);
            }
        }
        
        internal static string DEVICE_BUTTON_A {
            get {
                return ResourceManager.GetString("DEVICE_BUTTON_A", resourceCulture);
            }
        }
        
        internal static string DEVICE_BUTTON_B {
            get {
                return ResourceManager.GetString("DEVICE_BUTTON_B", resourceCulture);
            }
        }
        
        internal static string DEVICE_BUTTON_C {
            get {
                return ResourceManager.GetString("DEVICE_BUTTON_C", resourceCulture);
            }
        }
        
        internal static string DEVICE_BUTTON_DISABLE {
            get {
                return ResourceManager.GetString("DEVICE_BUTTON_DISABLE", resourceCulture);
            }
        }
        
        internal static string DEVICE_BUTTON_EOL {
            get {
                return ResourceManager.GetString("DEVICE_BUTTON_EOL", resourceCulture);
            }
        }
        
        internal static string DEVICE_BUTTON_FUNCTION {
            get {
                return ResourceManager.GetString("DEVICE_BUTTON_FUNCTION", resourceCulture);
            }
        }
        
        internal static string DEVICE_BUTTON_FUNCTION_BUTTON {
            get {
                return ResourceManager.GetString("DEVICE_BUTTON_FUNCTION_BUTTON", resourceCulture);
            }
        }
        
        internal static string DEVICE_BUTTON_FUNCTION1 {
            get {
                return ResourceManager.GetString("DEVICE_BUTTON_FUNCTION1", resourceCulture);
            }
        }
        
        internal static string DEVICE_BUTTON_FUNCTION2 {
            get {
                return ResourceManager.GetString("DEVICE_BUTTON_FUNCTION2", resourceCulture);
            }
        }
        
        internal static string DEVICE_BUTTON_FUNCTION3 {
            get {
                return ResourceManager.GetString("DEVICE_BUTTON_FUNCTION3", resourceCulture);
            }
        }
    }
}

namespace DSS.GUIResourceLib.Properties {
    internal partial class Resources {
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_Template_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_Template_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TimerRecording_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TimerRecording_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TM_ApplicationIcon_16 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TM_ApplicationIcon_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TM_ApplicationIcon_256 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TM_ApplicationIcon_256", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TM_ApplicationIcon_32 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TM_ApplicationIcon_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TranscribeBar_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TranscribeBar_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_Transcription_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_Transcription_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TranscriptionistTray_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TranscriptionistTray_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TransparentGrip_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TransparentGrip_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_UpArrow1_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_UpArrow1_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_UpArrow2_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_UpArrow2_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_Updates_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_Updates_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_UpgradeToPlus_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_UpgradeToPlus_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_UpgradeToPlus_32 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_UpgradeToPlus_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_Upload_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_Upload_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_UserSettings_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_UserSettings_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_Voice_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_Voice_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_VoiceGuidance_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_VoiceGuidance_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_VoiceRecognition_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_VoiceRecognition_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_WorkflowSettings_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_WorkflowSettings_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_WorktypeList_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_WorktypeList_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_Worning_32 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_Worning_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Import {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Import", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Keyboad {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Keyboad", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Load {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Load", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Notification {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Notification", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_PCLink {
            get {
                object obj = ResourceManager.GetObject("DM_TM_PCLink", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_PedalCustomization {
            get {
                object obj = ResourceManager.GetObject("DM_TM_PedalCustomization", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_PlaybackControl {
            get {
                object obj = ResourceManager.GetObject("DM_TM_PlaybackControl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Recording {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Recording", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Reset {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Reset", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Security {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Security", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_StandAlone {
            get {
                object obj = ResourceManager.GetObject("DM_TM_StandAlone", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_System {
            get {
                object obj = ResourceManager.GetObject("DM_TM_System", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_TranscribeBar {
            get {
                object obj = ResourceManager.GetObject("DM_TM_TranscribeBar", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Transcription {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Transcription", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Upload {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Upload", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_UserSettings {
            get {
                object obj = ResourceManager.GetObject("DM_TM_UserSettings", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_VoiceRecognition {
            get {
                object obj = ResourceManager.GetObject("DM_TM_VoiceRecognition", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_WorkflowSettings {
            get {
                object obj = ResourceManager.GetObject("DM_TM_WorkflowSettings", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_WorktypeList {
            get {
                object obj = ResourceManager.GetObject("DM_TM_WorktypeList", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DMY {
            get {
                return ResourceManager.GetString("DMY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DO_NOT_DISPLAY {
            get {
                return ResourceManager.GetString("DO_NOT_DISPLAY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon doc {
            get {
                object obj = ResourceManager.GetObject("doc", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DOCUMENT {
            get {
                return ResourceManager.GetString("DOCUMENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DOCUMENT_LIST {
            get {
                return ResourceManager.GetString("DOCUMENT_LIST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DOCUMENT_LIST_VIEW {
            get {
                return ResourceManager.GetString("DOCUMENT_LIST_VIEW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DOCUMENT_PREVIEW {
            get {
                return ResourceManager.GetString("DOCUMENT_PREVIEW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DOCUMENT_TRAY {
            get {
                return ResourceManager.GetString("DOCUMENT_TRAY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon DocumentTray {
            get {
                object obj = ResourceManager.GetObject("DocumentTray", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DONT_FORGET {
            get {
                return ResourceManager.GetString("DONT_FORGET", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DOWNLOAD {
            get {
                return ResourceManager.GetString("DOWNLOAD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DOWNLOAD_ALL {
            get {
                return ResourceManager.GetString("DOWNLOAD_ALL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DOWNLOAD_ALL_DICTATION {
            get {
                return ResourceManager.GetString("DOWNLOAD_ALL_DICTATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DOWNLOAD_ALL_DICTATIONS {
            get {
                return ResourceManager.GetString("DOWNLOAD_ALL_DICTATIONS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DOWNLOAD_FOLDER {
            get {
                return ResourceManager.GetString("DOWNLOAD_FOLDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Download_Selected_Files {
            get {
                object obj = ResourceManager.GetObject("Download_Selected_Files", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon DownLoad1 {
            get {
                object obj = ResourceManager.GetObject("DownLoad1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon DR_1000 {
            get {
                object obj = ResourceManager.GetObject("DR_1000", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon DR_2000 {
            get {
                object obj = ResourceManager.GetObject("DR_2000", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DR1000 {
            get {
                object obj = ResourceManager.GetObject("DR1000", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DR1000Btn {
            get {
                object obj = ResourceManager.GetObject("DR1000Btn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DR1000BtnMask {
            get {
                object obj = ResourceManager.GetObject("DR1000BtnMask", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DR1000BtnPress {
            get {
                object obj = ResourceManager.GetObject("DR1000BtnPress", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DR2000 {
            get {
                object obj = ResourceManager.GetObject("DR2000", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DR2000Btn {
            get {
                object obj = ResourceManager.GetObject("DR2000Btn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DR2000BtnMask {
            get {
                object obj = ResourceManager.GetObject("DR2000BtnMask", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DR2000BtnPress {
            get {
                object obj = ResourceManager.GetObject("DR2000BtnPress", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DS_5000 {
            get {
                return ResourceManager.GetString("DS_5000", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DS2 {
            get {
                return ResourceManager.GetString("DS2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon DS4000 {
            get {
                object obj = ResourceManager.GetObject("DS4000", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon DS5000 {
            get {
                object obj = ResourceManager.GetObject("DS5000", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon dss {
            get {
                object obj = ResourceManager.GetObject("dss", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DSS_LICENSE {
            get {
                return ResourceManager.GetString("DSS_LICENSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DSS1 {
            get {
                return ResourceManager.GetString("DSS1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon dsx_reco {
            get {
                object obj = ResourceManager.GetObject("dsx_reco", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon E_mail {
            get {
                object obj = ResourceManager.GetObject("E_mail", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EDIT_COMMENT {
            get {
                return ResourceManager.GetString("EDIT_COMMENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EDIT_ITEM {
            get {
                return ResourceManager.GetString("EDIT_ITEM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EDIT_JOB_DATA {
            get {
                return ResourceManager.GetString("EDIT_JOB_DATA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap EditDictation {
            get {
                object obj = ResourceManager.GetObject("EditDictation", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap EditJobData {
            get {
                object obj = ResourceManager.GetObject("EditJobData", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap EditSelection_type4 {
            get {
                object obj = ResourceManager.GetObject("EditSelection_type4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EMAIL {
            get {
                return ResourceManager.GetString("EMAIL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EMAIL_ATTACHMENT {
            get {
                return ResourceManager.GetString("EMAIL_ATTACHMENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EMAIL_ATTACHMENT_CHECK {
            get {
                return ResourceManager.GetString("EMAIL_ATTACHMENT_CHECK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EMAIL_ATTACHMENT_DETATIL1 {
            get {
                return ResourceManager.GetString("EMAIL_ATTACHMENT_DETATIL1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EMAIL_ATTACHMENT_DETATIL2 {
            get {
                return ResourceManager.GetString("EMAIL_ATTACHMENT_DETATIL2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EMAIL_AUTO_PROFILE {
            get {
                return ResourceManager.GetString("EMAIL_AUTO_PROFILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EMAIL_AUTO_PROFILE_CHECK {
            get {
                return ResourceManager.GetString("EMAIL_AUTO_PROFILE_CHECK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EMAIL_AUTO_PROFILE_CHECK_LABEL {
            get {
                return ResourceManager.GetString("EMAIL_AUTO_PROFILE_CHECK_LABEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EMAIL_AUTO_PROFILE_DETATIL1 {
            get {
                return ResourceManager.GetString("EMAIL_AUTO_PROFILE_DETATIL1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EMAIL_AUTO_PROFILE_DETATIL2 {
            get {
                return ResourceManager.GetString("EMAIL_AUTO_PROFILE_DETATIL2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EMAIL_DEFAULT_PROFILE {
            get {
                return ResourceManager.GetString("EMAIL_DEFAULT_PROFILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EMAIL_EMAIL_DICTATION {
            get {
                return ResourceManager.GetString("EMAIL_EMAIL_DICTATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EMAIL_GROUP_AUTO_PROFILE {
            get {
                return ResourceManager.GetString("EMAIL_GROUP_AUTO_PROFILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EMAIL_KBYTE {
            get {
                return ResourceManager.GetString("EMAIL_KBYTE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EMAIL_LIMITATION_SIZE {
            get {
                return ResourceManager.GetString("EMAIL_LIMITATION_SIZE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EMAIL_NETWORK_DRIVE {
            get {
                return ResourceManager.GetString("EMAIL_NETWORK_DRIVE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EMAIL_SETTINGS_DIALOGNAME {
            get {
                return ResourceManager.GetString("EMAIL_SETTINGS_DIALOGNAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EMAIL_SETTINGS_IMAP {
            get {
                return ResourceManager.GetString("EMAIL_SETTINGS_IMAP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EMAIL_SETTINGS_IMAP_EXPLAIN {
            get {
                return ResourceManager.GetString("EMAIL_SETTINGS_IMAP_EXPLAIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EMAIL_SETTINGS_INTERNET {
            get {
                return ResourceManager.GetString("EMAIL_SETTINGS_INTERNET", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EMAIL_SETTINGS_INTERNET_EXPLAIN {
            get {
                return ResourceManager.GetString("EMAIL_SETTINGS_INTERNET_EXPLAIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EMAIL_SETTINGS_INTERNET2 {
            get {
                return ResourceManager.GetString("EMAIL_SETTINGS_INTERNET2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EMAIL_SETTINGS_MAPI {
            get {
                return ResourceManager.GetString("EMAIL_SETTINGS_MAPI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EMAIL_SETTINGS_MAPI_EXPLAIN {
            get {
                return ResourceManager.GetString("EMAIL_SETTINGS_MAPI_EXPLAIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EMAIL_SETTINGS_NOTES_EXPLAIN {
            get {
                return ResourceManager.GetString("EMAIL_SETTINGS_NOTES_EXPLAIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EMAIL_SETTINGS_NOVELL {
            get {
                return ResourceManager.GetString("EMAIL_SETTINGS_NOVELL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EMAIL_SETTINGS_NOVELL_EXPLAIN {
            get {
                return ResourceManager.GetString("EMAIL_SETTINGS_NOVELL_EXPLAIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EMAIL_SETTINGS_OUTLOOK {
            get {
                return ResourceManager.GetString("EMAIL_SETTINGS_OUTLOOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EMAIL_SETTINGS_OUTLOOK_EXPLAIN {
            get {
                return ResourceManager.GetString("EMAIL_SETTINGS_OUTLOOK_EXPLAIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EMAIL_SETTINGS_SUBJECT {
            get {
                return ResourceManager.GetString("EMAIL_SETTINGS_SUBJECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EMPTY_TRASH_BOX {
            get {
                return ResourceManager.GetString("EMPTY_TRASH_BOX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon enable {
            get {
                object obj = ResourceManager.GetObject("enable", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string ENABLE_BEEP_SOUND {
            get {
                return ResourceManager.GetString("ENABLE_BEEP_SOUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string ENABLE_BUTTON_CLICK_SUPPRESSION {
            get {
                return ResourceManager.GetString("ENABLE_BUTTON_CLICK_SUPPRESSION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string ENABLE_NOTIFICATION {
            get {
                return ResourceManager.GetString("ENABLE_NOTIFICATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string ENABLE_TO_MAKE {
            get {
                return ResourceManager.GetString("ENABLE_TO_MAKE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string ENABLE_TO_MAKE_A_RULE {
            get {
                return ResourceManager.GetString("ENABLE_TO_MAKE_A_RULE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string ENABLE_TO_SET_SO {
            get {
                return ResourceManager.GetString("ENABLE_TO_SET_SO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string ENABLED {
            get {
                return ResourceManager.GetString("ENABLED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Encrypt {
            get {
                object obj = ResourceManager.GetObject("Encrypt", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string ENCRYPT_CONFIRM {
            get {
                return ResourceManager.GetString("ENCRYPT_CONFIRM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string ENCRYPT_DATAIL {
            get {
                return ResourceManager.GetString("ENCRYPT_DATAIL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string ENCRYPT_DEFAULT {
            get {
                return ResourceManager.GetString("ENCRYPT_DEFAULT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string ENCRYPT_PASSWORD {
            get {
                return ResourceManager.GetString("ENCRYPT_PASSWORD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string ENCRYPT_SUBJECT {
            get {
                return ResourceManager.GetString("ENCRYPT_SUBJECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string ENCRYPT_WORNING_FIRST {
            get {
                return ResourceManager.GetString("ENCRYPT_WORNING_FIRST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string ENCRYPT_WORNING_SECOND {
            get {
                return ResourceManager.GetString("ENCRYPT_WORNING_SECOND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string ENCRYPTED {
            get {
                return ResourceManager.GetString("ENCRYPTED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string ENCRYPTION {
            get {
                return ResourceManager.GetString("ENCRYPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap End {
            get {
                object obj = ResourceManager.GetObject("End", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap End_Active {
            get {
                object obj = ResourceManager.GetObject("End_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap End_Off {
            get {
                object obj = ResourceManager.GetObject("End_Off", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap End_Off_Active {
            get {
                object obj = ResourceManager.GetObject("End_Off_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap End_On {
            get {
                object obj = ResourceManager.GetObject("End_On", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap End_On_Active {
            get {
                object obj = ResourceManager.GetObject("End_On_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap End_Ov {
            get {
                object obj = ResourceManager.GetObject("End_Ov", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap End_Ov_Active {
            get {
                object obj = ResourceManager.GetObject("End_Ov_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string ENTIRE_FILE {
            get {
                return ResourceManager.GetString("ENTIRE_FILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EQUAL_DATE {
            get {
                return ResourceManager.GetString("EQUAL_DATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EQUALIZER {
            get {
                return ResourceManager.GetString("EQUALIZER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string ERROR {
            get {
                return ResourceManager.GetString("ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EUPHONY {
            get {
                return ResourceManager.GetString("EUPHONY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EVERY_DAY {
            get {
                return ResourceManager.GetString("EVERY_DAY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EXAMPLE_FILE_NAME {
            get {
                return ResourceManager.GetString("EXAMPLE_FILE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EXAMPLE_FILENAME {
            get {
                return ResourceManager.GetString("EXAMPLE_FILENAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EXCECUTE_PARTIAL_ERASE {
            get {
                return ResourceManager.GetString("EXCECUTE_PARTIAL_ERASE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ExcecutePartialErase {
            get {
                object obj = ResourceManager.GetObject("ExcecutePartialErase", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EXPORT {
            get {
                return ResourceManager.GetString("EXPORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ExportDictation {
            get {
                object obj = ResourceManager.GetObject("ExportDictation", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string EXTERNAL_MICROPHONE {
            get {
                return ResourceManager.GetString("EXTERNAL_MICROPHONE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string FAILED {
            get {
                return ResourceManager.GetString("FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string FAST {
            get {
                return ResourceManager.GetString("FAST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string FAST_SPEED {
            get {
                return ResourceManager.GetString("FAST_SPEED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FF {
            get {
                object obj = ResourceManager.GetObject("FF", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FF_Active {
            get {
                object obj = ResourceManager.GetObject("FF_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FF_Active1 {
            get {
                object obj = ResourceManager.GetObject("FF_Active1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FF_Off {
            get {
                object obj = ResourceManager.GetObject("FF_Off", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FF_Off_Active {
            get {
                object obj = ResourceManager.GetObject("FF_Off_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FF_Off_Active1 {
            get {
                object obj = ResourceManager.GetObject("FF_Off_Active1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FF_Off1 {
            get {
                object obj = ResourceManager.GetObject("FF_Off1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FF_On {
            get {
                object obj = ResourceManager.GetObject("FF_On", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}

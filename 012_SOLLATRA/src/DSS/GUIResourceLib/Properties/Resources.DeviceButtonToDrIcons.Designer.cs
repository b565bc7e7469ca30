namespace DSS.GUIResourceLib.Properties {
    internal partial class Resources {
        
        internal static string DEVICE_BUTTON_INDEX {
            get {
                return ResourceManager.GetString("DEVICE_BUTTON_INDEX", resourceCulture);
            }
        }
        
        internal static string DEVICE_BUTTON_MIC_SENSITIVITY {
            get {
                return ResourceManager.GetString("DEVICE_BUTTON_MIC_SENSITIVITY", resourceCulture);
            }
        }
        
        internal static string DEVICE_BUTTON_MODE {
            get {
                return ResourceManager.GetString("DEVICE_BUTTON_MODE", resourceCulture);
            }
        }
        
        internal static string DEVICE_BUTTON_NEW_MODE {
            get {
                return ResourceManager.GetString("DEVICE_BUTTON_NEW_MODE", resourceCulture);
            }
        }
        
        internal static string DEVICE_BUTTON_REC {
            get {
                return ResourceManager.GetString("DEVICE_BUTTON_REC", resourceCulture);
            }
        }
        
        internal static string DEVICE_BUTTON_REC_MODE {
            get {
                return ResourceManager.GetString("DEVICE_BUTTON_REC_MODE", resourceCulture);
            }
        }
        
        internal static string DEVICE_BUTTON_REV {
            get {
                return ResourceManager.GetString("DEVICE_BUTTON_REV", resourceCulture);
            }
        }
        
        internal static string DEVICE_BUTTON_SLIDE_BUTTON {
            get {
                return ResourceManager.GetString("DEVICE_BUTTON_SLIDE_BUTTON", resourceCulture);
            }
        }
        
        internal static string DEVICE_BUTTON_STOP_MODE {
            get {
                return ResourceManager.GetString("DEVICE_BUTTON_STOP_MODE", resourceCulture);
            }
        }
        
        internal static string DEVICE_BUTTON_TYPE_A {
            get {
                return ResourceManager.GetString("DEVICE_BUTTON_TYPE_A", resourceCulture);
            }
        }
        
        internal static string DEVICE_BUTTON_TYPE_B {
            get {
                return ResourceManager.GetString("DEVICE_BUTTON_TYPE_B", resourceCulture);
            }
        }
        
        internal static string DEVICE_BUTTON_TYPE_C {
            get {
                return ResourceManager.GetString("DEVICE_BUTTON_TYPE_C", resourceCulture);
            }
        }
        
        internal static string DEVICE_BUTTON_TYPE_D {
            get {
                return ResourceManager.GetString("DEVICE_BUTTON_TYPE_D", resourceCulture);
            }
        }
        
        internal static string DEVICE_BUTTON_VERBAL {
            get {
                return ResourceManager.GetString("DEVICE_BUTTON_VERBAL", resourceCulture);
            }
        }
        
        internal static string DEVICE_DICTATION_APPEND {
            get {
                return ResourceManager.GetString("DEVICE_DICTATION_APPEND", resourceCulture);
            }
        }
        
        internal static string DEVICE_DICTATION_CLASSIC_DSS {
            get {
                return ResourceManager.GetString("DEVICE_DICTATION_CLASSIC_DSS", resourceCulture);
            }
        }
        
        internal static string DEVICE_DICTATION_DSS_MODE {
            get {
                return ResourceManager.GetString("DEVICE_DICTATION_DSS_MODE", resourceCulture);
            }
        }
        
        internal static string DEVICE_DICTATION_DSS_PRO {
            get {
                return ResourceManager.GetString("DEVICE_DICTATION_DSS_PRO", resourceCulture);
            }
        }
        
        internal static string DEVICE_DICTATION_INSERT {
            get {
                return ResourceManager.GetString("DEVICE_DICTATION_INSERT", resourceCulture);
            }
        }
        
        internal static string DEVICE_DICTATION_OVERWRITE {
            get {
                return ResourceManager.GetString("DEVICE_DICTATION_OVERWRITE", resourceCulture);
            }
        }
        
        internal static string DEVICE_DIRECTREC_APP {
            get {
                return ResourceManager.GetString("DEVICE_DIRECTREC_APP", resourceCulture);
            }
        }
        
        internal static string DEVICE_EXCEL {
            get {
                return ResourceManager.GetString("DEVICE_EXCEL", resourceCulture);
            }
        }
        
        internal static string DEVICE_FUNCTION_ASSIGN {
            get {
                return ResourceManager.GetString("DEVICE_FUNCTION_ASSIGN", resourceCulture);
            }
        }
        
        internal static string DEVICE_FUNCTION_COMMAND {
            get {
                return ResourceManager.GetString("DEVICE_FUNCTION_COMMAND", resourceCulture);
            }
        }
        
        internal static string DEVICE_FUNCTION_DIRECT_RECORDING_WINDOW {
            get {
                return ResourceManager.GetString("DEVICE_FUNCTION_DIRECT_RECORDING_WINDOW", resourceCulture);
            }
        }
        
        internal static string DEVICE_FUNCTION_INFORMATION {
            get {
                return ResourceManager.GetString("DEVICE_FUNCTION_INFORMATION", resourceCulture);
            }
        }
        
        internal static string DEVICE_FUNCTION_INSERT {
            get {
                return ResourceManager.GetString("DEVICE_FUNCTION_INSERT", resourceCulture);
            }
        }
        
        internal static string DEVICE_FUNCTION_MAIN_WINDOW {
            get {
                return ResourceManager.GetString("DEVICE_FUNCTION_MAIN_WINDOW", resourceCulture);
            }
        }
        
        internal static string DEVICE_GLOBAL {
            get {
                return ResourceManager.GetString("DEVICE_GLOBAL", resourceCulture);
            }
        }
        
        internal static string DEVICE_JOBDATA_INFORAMITON {
            get {
                return ResourceManager.GetString("DEVICE_JOBDATA_INFORAMITON", resourceCulture);
            }
        }
        
        internal static string DEVICE_MANAGER {
            get {
                return ResourceManager.GetString("DEVICE_MANAGER", resourceCulture);
            }
        }
        
        internal static string DEVICE_MENU {
            get {
                return ResourceManager.GetString("DEVICE_MENU", resourceCulture);
            }
        }
        
        internal static string DEVICE_MUSIC {
            get {
                return ResourceManager.GetString("DEVICE_MUSIC", resourceCulture);
            }
        }
        
        internal static string DEVICE_OPTION_ITEM_CURRENT_SETTING {
            get {
                return ResourceManager.GetString("DEVICE_OPTION_ITEM_CURRENT_SETTING", resourceCulture);
            }
        }
        
        internal static string DEVICE_OPTION_ITEM_INFORMATION {
            get {
                return ResourceManager.GetString("DEVICE_OPTION_ITEM_INFORMATION", resourceCulture);
            }
        }
        
        internal static string DEVICE_OPTION_ITEM_SETTING {
            get {
                return ResourceManager.GetString("DEVICE_OPTION_ITEM_SETTING", resourceCulture);
            }
        }
        
        internal static string DEVICE_PC_LINK {
            get {
                return ResourceManager.GetString("DEVICE_PC_LINK", resourceCulture);
            }
        }
        
        internal static string DEVICE_SECURITY {
            get {
                return ResourceManager.GetString("DEVICE_SECURITY", resourceCulture);
            }
        }
        
        internal static string DEVICE_SECURITY_LOCK {
            get {
                return ResourceManager.GetString("DEVICE_SECURITY_LOCK", resourceCulture);
            }
        }
        
        internal static string DEVICE_SELECTION_TITLE_NOMAL {
            get {
                return ResourceManager.GetString("DEVICE_SELECTION_TITLE_NOMAL", resourceCulture);
            }
        }
        
        internal static string DEVICE_SETTINGS {
            get {
                return ResourceManager.GetString("DEVICE_SETTINGS", resourceCulture);
            }
        }
        
        internal static string DEVICE_TEMPLATE {
            get {
                return ResourceManager.GetString("DEVICE_TEMPLATE", resourceCulture);
            }
        }
        
        internal static string DEVICE_TIMER_RECORDING {
            get {
                return ResourceManager.GetString("DEVICE_TIMER_RECORDING", resourceCulture);
            }
        }
        
        internal static string DEVICE_VOICE {
            get {
                return ResourceManager.GetString("DEVICE_VOICE", resourceCulture);
            }
        }
        
        internal static string DEVICE_VOICE_GUIDANCE {
            get {
                return ResourceManager.GetString("DEVICE_VOICE_GUIDANCE", resourceCulture);
            }
        }
        
        internal static string DEVICE_WINWORD {
            get {
                return ResourceManager.GetString("DEVICE_WINWORD", resourceCulture);
            }
        }
        
        internal static System.Drawing.Icon DeviceSetting {
            get {
                object obj = ResourceManager.GetObject("DeviceSetting", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DeviceSettings {
            get {
                object obj = ResourceManager.GetObject("DeviceSettings", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Icon DevManager {
            get {
                object obj = ResourceManager.GetObject("DevManager", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static string DIALOG_DETAIL1 {
            get {
                return ResourceManager.GetString("DIALOG_DETAIL1", resourceCulture);
            }
        }
        
        internal static string DIALOG_DETAIL2 {
            get {
                return ResourceManager.GetString("DIALOG_DETAIL2", resourceCulture);
            }
        }
        
        internal static string DIALOG_NOTIFICATION {
            get {
                return ResourceManager.GetString("DIALOG_NOTIFICATION", resourceCulture);
            }
        }
        
        internal static string DICT {
            get {
                return ResourceManager.GetString("DICT", resourceCulture);
            }
        }
        
        internal static string DICTATION {
            get {
                return ResourceManager.GetString("DICTATION", resourceCulture);
            }
        }
        
        internal static string DICTATION_ALL_FILES {
            get {
                return ResourceManager.GetString("DICTATION_ALL_FILES", resourceCulture);
            }
        }
        
        internal static string DICTATION_DOWNLOAD_FILE {
            get {
                return ResourceManager.GetString("DICTATION_DOWNLOAD_FILE", resourceCulture);
            }
        }
        
        internal static string DICTATION_EOL_FILES {
            get {
                return ResourceManager.GetString("DICTATION_EOL_FILES", resourceCulture);
            }
        }
        
        internal static string DICTATION_FIRMWARE {
            get {
                return ResourceManager.GetString("DICTATION_FIRMWARE", resourceCulture);
            }
        }
        
        internal static string DICTATION_LIST {
            get {
                return ResourceManager.GetString("DICTATION_LIST", resourceCulture);
            }
        }
        
        internal static string DICTATION_MODULE {
            get {
                return ResourceManager.GetString("DICTATION_MODULE", resourceCulture);
            }
        }
        
        internal static string DICTATION_MODULE_COPYRIGHT {
            get {
                return ResourceManager.GetString("DICTATION_MODULE_COPYRIGHT", resourceCulture);
            }
        }
        
        internal static string DICTATION_MODULE_NAME {
            get {
                return ResourceManager.GetString("DICTATION_MODULE_NAME", resourceCulture);
            }
        }
        
        internal static string DICTATION_MODULE_UPDATE {
            get {
                return ResourceManager.GetString("DICTATION_MODULE_UPDATE", resourceCulture);
            }
        }
        
        internal static string DICTATION_MODULE_VERSION {
            get {
                return ResourceManager.GetString("DICTATION_MODULE_VERSION", resourceCulture);
            }
        }
        
        internal static string DICTATION_SOURCE {
            get {
                return ResourceManager.GetString("DICTATION_SOURCE", resourceCulture);
            }
        }
        
        internal static string DICTATION_TREE {
            get {
                return ResourceManager.GetString("DICTATION_TREE", resourceCulture);
            }
        }
        
        internal static string DICTATION_WILL_CHANGE {
            get {
                return ResourceManager.GetString("DICTATION_WILL_CHANGE", resourceCulture);
            }
        }
        
        internal static System.Drawing.Icon DictationFolder {
            get {
                object obj = ResourceManager.GetObject("DictationFolder", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon disable {
            get {
                object obj = ResourceManager.GetObject("disable", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon DisabledFolder {
            get {
                object obj = ResourceManager.GetObject("DisabledFolder", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static string DISPLAY {
            get {
                return ResourceManager.GetString("DISPLAY", resourceCulture);
            }
        }
        
        internal static string DISPLAY_AUTHOR_ID {
            get {
                return ResourceManager.GetString("DISPLAY_AUTHOR_ID", resourceCulture);
            }
        }
        
        internal static string DISPLAY_CONFIRMATION {
            get {
                return ResourceManager.GetString("DISPLAY_CONFIRMATION", resourceCulture);
            }
        }
        
        internal static string DISPLAY_ITEM_AT_RECORDING {
            get {
                return ResourceManager.GetString("DISPLAY_ITEM_AT_RECORDING", resourceCulture);
            }
        }
        
        internal static string DISPLAY_ITEM_AT_STOP_PLAY {
            get {
                return ResourceManager.GetString("DISPLAY_ITEM_AT_STOP_PLAY", resourceCulture);
            }
        }
        
        internal static string DISPLAY_WORK_TYPE_ID {
            get {
                return ResourceManager.GetString("DISPLAY_WORK_TYPE_ID", resourceCulture);
            }
        }
        
        internal static System.Drawing.Icon Division {
            get {
                object obj = ResourceManager.GetObject("Division", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon DM_2 {
            get {
                object obj = ResourceManager.GetObject("DM_2", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_Opening {
            get {
                object obj = ResourceManager.GetObject("DM_Opening", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Advanced {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Advanced", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_AuthorList {
            get {
                object obj = ResourceManager.GetObject("DM_TM_AuthorList", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_BackToOriginalPage {
            get {
                object obj = ResourceManager.GetObject("DM_TM_BackToOriginalPage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Button {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Button", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_ButtonFunction {
            get {
                object obj = ResourceManager.GetObject("DM_TM_ButtonFunction", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Dictation {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Dictation", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_DirectRecording {
            get {
                object obj = ResourceManager.GetObject("DM_TM_DirectRecording", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Display {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Display", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Download {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Download", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Folder {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Folder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_General {
            get {
                object obj = ResourceManager.GetObject("DM_TM_General", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_GroupKey {
            get {
                object obj = ResourceManager.GetObject("DM_TM_GroupKey", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_HandsFree {
            get {
                object obj = ResourceManager.GetObject("DM_TM_HandsFree", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_AddressBook_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_AddressBook_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_AddressBook_32 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_AddressBook_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_Advanced_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_Advanced_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_AlarmPlayback_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_AlarmPlayback_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_AlphabetOrder_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_AlphabetOrder_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_ApplicationControl_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_ApplicationControl_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_AudioClass_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_AudioClass_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_AuthorList_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_AuthorList_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_AuthorRule_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_AuthorRule_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_AuthorTray_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_AuthorTray_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_AutoCollection_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_AutoCollection_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_BackupFolder_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_BackupFolder_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_BackupFolderNetwork_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_BackupFolderNetwork_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_Basic_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_Basic_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_Button_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_Button_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_ButtonFunction_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_ButtonFunction_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_CloseCustomFolder_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_CloseCustomFolder_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_CloseCustomFolderNetwork_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_CloseCustomFolderNetwork_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_CloseFolderA_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_CloseFolderA_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_CloseFolderANetwork_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_CloseFolderANetwork_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_CloseFolderB_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_CloseFolderB_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_CloseFolderBNetwork_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_CloseFolderBNetwork_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_CloseFolderC_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_CloseFolderC_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_CloseFolderCNetwork_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_CloseFolderCNetwork_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_CloseFolderD_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_CloseFolderD_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_CloseFolderDNetwork_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_CloseFolderDNetwork_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_CloseFolderE_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_CloseFolderE_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_CloseFolderENetwork_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_CloseFolderENetwork_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_CloseFolderF_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_CloseFolderF_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_CloseFolderFNetwork_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_CloseFolderFNetwork_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_CloseFolderG_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_CloseFolderG_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_CloseFolderGNetwork_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_CloseFolderGNetwork_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_Customize_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_Customize_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_DeleteProcess_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_DeleteProcess_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_DeviceFirmware_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_DeviceFirmware_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_DeviceManager_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_DeviceManager_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_Dictation_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_Dictation_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_DictationTray_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_DictationTray_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_DirectrecApp_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_DirectrecApp_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_DirectRecording_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_DirectRecording_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_DisabledFolder_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_DisabledFolder_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_Display_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_Display_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_DM_ApplicationIcon_16 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_DM_ApplicationIcon_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_DM_ApplicationIcon_256 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_DM_ApplicationIcon_256", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_DM_ApplicationIcon_32 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_DM_ApplicationIcon_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_DMTM054_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_DMTM054_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_DocumentPreview_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_DocumentPreview_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_DocumentTray_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_DocumentTray_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_DocumentTrayNetwork_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_DocumentTrayNetwork_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_DocumentView_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_DocumentView_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_DownArrow1_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_DownArrow1_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_DownArrow2_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_DownArrow2_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_Download_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_Download_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_DownloadTray_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_DownloadTray_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_DR_1000_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_DR_1000_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DM_TM_Icon_DR_2000_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_DR_2000_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}

namespace DSS.GUIResourceLib.Properties {
    using System;
    
    
    /// <summary>
    ///   厳重に型指定されたリソース クラスです。文字列の検索などを行います。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、ResGen を
    // 実行し直すか、または VS プロジェクトをビルドし直します。
    internal partial class Resources {
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap MM_Tree_Worktype {
            get {
                object obj = ResourceManager.GetObject("MM_Tree_Worktype", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap MM_Tree_WorktypeListFolder {
            get {
                object obj = ResourceManager.GetObject("MM_Tree_WorktypeListFolder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap MM_Typist {
            get {
                object obj = ResourceManager.GetObject("MM_Typist", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap MM_TypistGroup {
            get {
                object obj = ResourceManager.GetObject("MM_TypistGroup", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap MM_Typists {
            get {
                object obj = ResourceManager.GetObject("MM_Typists", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap MM_Update_Application {
            get {
                object obj = ResourceManager.GetObject("MM_Update_Application", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap MM_Update_Firmware {
            get {
                object obj = ResourceManager.GetObject("MM_Update_Firmware", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap MM_Users {
            get {
                object obj = ResourceManager.GetObject("MM_Users", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap MM_WindingDownArrow {
            get {
                object obj = ResourceManager.GetObject("MM_WindingDownArrow", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap MM_WindingLeftArrow {
            get {
                object obj = ResourceManager.GetObject("MM_WindingLeftArrow", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap MM_WindingRightArrow {
            get {
                object obj = ResourceManager.GetObject("MM_WindingRightArrow", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap MM_WindingUpArrow {
            get {
                object obj = ResourceManager.GetObject("MM_WindingUpArrow", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap MM_Workflow_Department {
            get {
                object obj = ResourceManager.GetObject("MM_Workflow_Department", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap MM_Workflow_Routing {
            get {
                object obj = ResourceManager.GetObject("MM_Workflow_Routing", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap MM_Workflow_Users {
            get {
                object obj = ResourceManager.GetObject("MM_Workflow_Users", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap MM_Workflow_Worktype {
            get {
                object obj = ResourceManager.GetObject("MM_Workflow_Worktype", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap MM_Worktype {
            get {
                object obj = ResourceManager.GetObject("MM_Worktype", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap MM_WorktypeFolder {
            get {
                object obj = ResourceManager.GetObject("MM_WorktypeFolder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap MM_WorktypeList {
            get {
                object obj = ResourceManager.GetObject("MM_WorktypeList", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string MODIFY {
            get {
                return ResourceManager.GetString("MODIFY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string MON_FRI {
            get {
                return ResourceManager.GetString("MON_FRI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string MON_SAT {
            get {
                return ResourceManager.GetString("MON_SAT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string MONDAY {
            get {
                return ResourceManager.GetString("MONDAY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string MONO {
            get {
                return ResourceManager.GetString("MONO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string MONORAL {
            get {
                return ResourceManager.GetString("MONORAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string MOVE_THE_FINISHED {
            get {
                return ResourceManager.GetString("MOVE_THE_FINISHED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string MOVE_TO_ARCHIVE {
            get {
                return ResourceManager.GetString("MOVE_TO_ARCHIVE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap MoveToFolder {
            get {
                object obj = ResourceManager.GetObject("MoveToFolder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string NATURAL {
            get {
                return ResourceManager.GetString("NATURAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string NEW {
            get {
                return ResourceManager.GetString("NEW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string NEW_CONTACT {
            get {
                return ResourceManager.GetString("NEW_CONTACT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string NEW_CONTACT_DISPLAY_NAME {
            get {
                return ResourceManager.GetString("NEW_CONTACT_DISPLAY_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string NEW_DICTATION {
            get {
                return ResourceManager.GetString("NEW_DICTATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap NewDictation {
            get {
                object obj = ResourceManager.GetObject("NewDictation", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap NewFolder {
            get {
                object obj = ResourceManager.GetObject("NewFolder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Icon のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Icon NewFolder1 {
            get {
                object obj = ResourceManager.GetObject("NewFolder1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string NISE_CANCEL_MODE {
            get {
                return ResourceManager.GetString("NISE_CANCEL_MODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string NOFITY_NEW_DICTATION {
            get {
                return ResourceManager.GetString("NOFITY_NEW_DICTATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string NOISE_CONTROL {
            get {
                return ResourceManager.GetString("NOISE_CONTROL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap Noize {
            get {
                object obj = ResourceManager.GetObject("Noize", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap Noize_Active {
            get {
                object obj = ResourceManager.GetObject("Noize_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap Noize_Active_1_ {
            get {
                object obj = ResourceManager.GetObject("Noize_Active_1_", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap Noize_Active_Active {
            get {
                object obj = ResourceManager.GetObject("Noize_Active_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap Noize_Control_Back {
            get {
                object obj = ResourceManager.GetObject("Noize_Control_Back", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap Noize_Control_Back_Active {
            get {
                object obj = ResourceManager.GetObject("Noize_Control_Back_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap Noize_Down {
            get {
                object obj = ResourceManager.GetObject("Noize_Down", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap Noize_Down_Active {
            get {
                object obj = ResourceManager.GetObject("Noize_Down_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap Noize_OV {
            get {
                object obj = ResourceManager.GetObject("Noize_OV", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap Noize_OV_Active {
            get {
                object obj = ResourceManager.GetObject("Noize_OV_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Icon のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Icon none {
            get {
                object obj = ResourceManager.GetObject("none", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string NORMAL {
            get {
                return ResourceManager.GetString("NORMAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string NOTES {
            get {
                return ResourceManager.GetString("NOTES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string NOTES_ADDRESS_DIALOG_NAME {
            get {
                return ResourceManager.GetString("NOTES_ADDRESS_DIALOG_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string NOTIFICATION {
            get {
                return ResourceManager.GetString("NOTIFICATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string NOTIFICATION_TEST {
            get {
                return ResourceManager.GetString("NOTIFICATION_TEST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string NOTIFY_HIGHT_PRIORITY {
            get {
                return ResourceManager.GetString("NOTIFY_HIGHT_PRIORITY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string NOTIFY_NEW_DICTATION {
            get {
                return ResourceManager.GetString("NOTIFY_NEW_DICTATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OFF {
            get {
                return ResourceManager.GetString("OFF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap MinozaDeviceSpeaker {
            get {
                object obj = ResourceManager.GetObject("MinozaDeviceSpeaker", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string ON {
            get {
                return ResourceManager.GetString("ON", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string ONLY_DICTATION {
            get {
                return ResourceManager.GetString("ONLY_DICTATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string ONLY_ONCE {
            get {
                return ResourceManager.GetString("ONLY_ONCE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPEN_DOCUMENT {
            get {
                return ResourceManager.GetString("OPEN_DOCUMENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPEN_SPECIFIED {
            get {
                return ResourceManager.GetString("OPEN_SPECIFIED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPEN_WORD_PROCCESOR_USING {
            get {
                return ResourceManager.GetString("OPEN_WORD_PROCCESOR_USING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPEN_WORD_RROCESSOR_IN {
            get {
                return ResourceManager.GetString("OPEN_WORD_RROCESSOR_IN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION {
            get {
                return ResourceManager.GetString("OPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_ALL_PAGE {
            get {
                return ResourceManager.GetString("OPTION_ALL_PAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_ITEM {
            get {
                return ResourceManager.GetString("OPTION_ITEM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_ITEM_1 {
            get {
                return ResourceManager.GetString("OPTION_ITEM_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_ITEM_10 {
            get {
                return ResourceManager.GetString("OPTION_ITEM_10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_ITEM_2 {
            get {
                return ResourceManager.GetString("OPTION_ITEM_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_ITEM_3 {
            get {
                return ResourceManager.GetString("OPTION_ITEM_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_ITEM_4 {
            get {
                return ResourceManager.GetString("OPTION_ITEM_4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_ITEM_5 {
            get {
                return ResourceManager.GetString("OPTION_ITEM_5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_ITEM_6 {
            get {
                return ResourceManager.GetString("OPTION_ITEM_6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_ITEM_7 {
            get {
                return ResourceManager.GetString("OPTION_ITEM_7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_ITEM_8 {
            get {
                return ResourceManager.GetString("OPTION_ITEM_8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_ITEM_9 {
            get {
                return ResourceManager.GetString("OPTION_ITEM_9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_ITEM_ADD {
            get {
                return ResourceManager.GetString("OPTION_ITEM_ADD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_ITEM_BACK {
            get {
                return ResourceManager.GetString("OPTION_ITEM_BACK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_ITEM_BARCODE_ALLOTTED {
            get {
                return ResourceManager.GetString("OPTION_ITEM_BARCODE_ALLOTTED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_ITEM_BARCODE_ALLOTTED_INFORMAITON {
            get {
                return ResourceManager.GetString("OPTION_ITEM_BARCODE_ALLOTTED_INFORMAITON", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_ITEM_BARCODE_INFORMATION {
            get {
                return ResourceManager.GetString("OPTION_ITEM_BARCODE_INFORMATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_ITEM_BARCODE_INPUT {
            get {
                return ResourceManager.GetString("OPTION_ITEM_BARCODE_INPUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_ITEM_BARCODE_INPUT_INFORMATION {
            get {
                return ResourceManager.GetString("OPTION_ITEM_BARCODE_INPUT_INFORMATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_ITEM_BARCODE_TITLE {
            get {
                return ResourceManager.GetString("OPTION_ITEM_BARCODE_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_ITEM_BUTTON_INFORMAITON {
            get {
                return ResourceManager.GetString("OPTION_ITEM_BUTTON_INFORMAITON", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_ITEM_BUTTON_SETTING {
            get {
                return ResourceManager.GetString("OPTION_ITEM_BUTTON_SETTING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_ITEM_BUTTON_TITLE {
            get {
                return ResourceManager.GetString("OPTION_ITEM_BUTTON_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_ITEM_DEFAULT {
            get {
                return ResourceManager.GetString("OPTION_ITEM_DEFAULT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_ITEM_INPUT_BARCODE {
            get {
                return ResourceManager.GetString("OPTION_ITEM_INPUT_BARCODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_ITEM_INPUT_BARCODE_INFORMTION {
            get {
                return ResourceManager.GetString("OPTION_ITEM_INPUT_BARCODE_INFORMTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_ITEM_INPUT_BUTTON_INFORMAITON {
            get {
                return ResourceManager.GetString("OPTION_ITEM_INPUT_BUTTON_INFORMAITON", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_ITEM_INPUT_INFORMATION {
            get {
                return ResourceManager.GetString("OPTION_ITEM_INPUT_INFORMATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_ITEM_INPUT_NONE {
            get {
                return ResourceManager.GetString("OPTION_ITEM_INPUT_NONE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_ITEM_INPUT_NONE_INFORMATION {
            get {
                return ResourceManager.GetString("OPTION_ITEM_INPUT_NONE_INFORMATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_ITEM_INPUT_TITLE {
            get {
                return ResourceManager.GetString("OPTION_ITEM_INPUT_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_ITEM_LABEL {
            get {
                return ResourceManager.GetString("OPTION_ITEM_LABEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_ITEM_LABEL_INFORMATION {
            get {
                return ResourceManager.GetString("OPTION_ITEM_LABEL_INFORMATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_ITEM_LABEL_INPUT {
            get {
                return ResourceManager.GetString("OPTION_ITEM_LABEL_INPUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_ITEM_LABEL_SETTING {
            get {
                return ResourceManager.GetString("OPTION_ITEM_LABEL_SETTING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_ITEM_LABEL_TITLE {
            get {
                return ResourceManager.GetString("OPTION_ITEM_LABEL_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_ITEM_NEXT {
            get {
                return ResourceManager.GetString("OPTION_ITEM_NEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_ITEM_REMOVE {
            get {
                return ResourceManager.GetString("OPTION_ITEM_REMOVE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_ITEM_REMOVE_ALL {
            get {
                return ResourceManager.GetString("OPTION_ITEM_REMOVE_ALL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_ITEM_SETTING_WIZARD {
            get {
                return ResourceManager.GetString("OPTION_ITEM_SETTING_WIZARD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_ITEM_START {
            get {
                return ResourceManager.GetString("OPTION_ITEM_START", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_ITEM_TOP_INFORMAITON {
            get {
                return ResourceManager.GetString("OPTION_ITEM_TOP_INFORMAITON", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_ITEM_WELCOME {
            get {
                return ResourceManager.GetString("OPTION_ITEM_WELCOME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_ONLY_THIS_PAGE {
            get {
                return ResourceManager.GetString("OPTION_ONLY_THIS_PAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_PROP {
            get {
                return ResourceManager.GetString("OPTION_PROP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OPTION_SETTINGS {
            get {
                return ResourceManager.GetString("OPTION_SETTINGS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap OptionItem_WizardTop {
            get {
                object obj = ResourceManager.GetObject("OptionItem_WizardTop", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap Options {
            get {
                object obj = ResourceManager.GetObject("Options", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string ORIGINAL_DELETION {
            get {
                return ResourceManager.GetString("ORIGINAL_DELETION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string ORIGINAL_LOCATION {
            get {
                return ResourceManager.GetString("ORIGINAL_LOCATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OTHERS {
            get {
                return ResourceManager.GetString("OTHERS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Icon のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Icon outbox {
            get {
                object obj = ResourceManager.GetObject("outbox", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Icon のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Icon outbox1 {
            get {
                object obj = ResourceManager.GetObject("outbox1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OVERDUW_TRANSCRIPTION {
            get {
                return ResourceManager.GetString("OVERDUW_TRANSCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string OWNERSHIP {
            get {
                return ResourceManager.GetString("OWNERSHIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap Panel_Back {
            get {
                object obj = ResourceManager.GetObject("Panel_Back", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap Panel_Back_Active {
            get {
                object obj = ResourceManager.GetObject("Panel_Back_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap Panel_Back2 {
            get {
                object obj = ResourceManager.GetObject("Panel_Back2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap Panel_Back2_Active {
            get {
                object obj = ResourceManager.GetObject("Panel_Back2_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap partition {
            get {
                object obj = ResourceManager.GetObject("partition", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap Paste {
            get {
                object obj = ResourceManager.GetObject("Paste", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string PATH {
            get {
                return ResourceManager.GetString("PATH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string PATTERN {
            get {
                return ResourceManager.GetString("PATTERN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap PB_Inst_comment_Disable {
            get {
                object obj = ResourceManager.GetObject("PB_Inst_comment_Disable", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap PB_Inst_comment_Disable_Active {
            get {
                object obj = ResourceManager.GetObject("PB_Inst_comment_Disable_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap PB_Inst_comment_Off_Down {
            get {
                object obj = ResourceManager.GetObject("PB_Inst_comment_Off_Down", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap PB_Inst_comment_Off_Down_Active {
            get {
                object obj = ResourceManager.GetObject("PB_Inst_comment_Off_Down_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap PB_Inst_comment_Off_Normal {
            get {
                object obj = ResourceManager.GetObject("PB_Inst_comment_Off_Normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap PB_Inst_comment_Off_Normal_Active {
            get {
                object obj = ResourceManager.GetObject("PB_Inst_comment_Off_Normal_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap PB_Inst_comment_Off_Ov {
            get {
                object obj = ResourceManager.GetObject("PB_Inst_comment_Off_Ov", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap PB_Inst_comment_Off_Ov_Active {
            get {
                object obj = ResourceManager.GetObject("PB_Inst_comment_Off_Ov_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap PB_Inst_comment_On_Normal {
            get {
                object obj = ResourceManager.GetObject("PB_Inst_comment_On_Normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap PB_Inst_comment_On_Normal_Active {
            get {
                object obj = ResourceManager.GetObject("PB_Inst_comment_On_Normal_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap PB_Inst_comment_On_Ov {
            get {
                object obj = ResourceManager.GetObject("PB_Inst_comment_On_Ov", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap PB_Inst_comment_On_Ov_Active {
            get {
                object obj = ResourceManager.GetObject("PB_Inst_comment_On_Ov_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap PBInst_comment_On_Down {
            get {
                object obj = ResourceManager.GetObject("PBInst_comment_On_Down", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap PBInst_comment_On_Down_Active {
            get {
                object obj = ResourceManager.GetObject("PBInst_comment_On_Down_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string PCM {
            get {
                return ResourceManager.GetString("PCM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap PCSpeaker {
            get {
                object obj = ResourceManager.GetObject("PCSpeaker", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string PEDAL_CUSTOMIZE {
            get {
                return ResourceManager.GetString("PEDAL_CUSTOMIZE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string PENDING {
            get {
                return ResourceManager.GetString("PENDING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string PIN_CODE_IS_NEEDED_TO_SET {
            get {
                return ResourceManager.GetString("PIN_CODE_IS_NEEDED_TO_SET", resourceCulture);
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string PINC_CODE {
            get {
                return ResourceManager.GetString("PINC_CODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap Play {
            get {
                object obj = ResourceManager.GetObject("Play", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap Play_Active {
            get {
                object obj = ResourceManager.GetObject("Play_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap Play_Active1 {
            get {
                object obj = ResourceManager.GetObject("Play_Active1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string PLAY_AUTOMATICALLY_WHEN {
            get {
                return ResourceManager.GetString("PLAY_AUTOMATICALLY_WHEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap play_btn {
            get {
                object obj = ResourceManager.GetObject("play_btn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap Play_btn_Disable {
            get {
                object obj = ResourceManager.GetObject("Play_btn_Disable", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string PLAY_MODE {
            get {
                return ResourceManager.GetString("PLAY_MODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap Play_Off {
            get {
                object obj = ResourceManager.GetObject("Play_Off", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap Play_Off_Active {
            get {
                object obj = ResourceManager.GetObject("Play_Off_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap Play_Off_Active1 {
            get {
                object obj = ResourceManager.GetObject("Play_Off_Active1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap Play_Off1 {
            get {
                object obj = ResourceManager.GetObject("Play_Off1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap Play_On {
            get {
                object obj = ResourceManager.GetObject("Play_On", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap Play_On_Active {
            get {
                object obj = ResourceManager.GetObject("Play_On_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap Play_On_Active1 {
            get {
                object obj = ResourceManager.GetObject("Play_On_Active1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap Play_On1 {
            get {
                object obj = ResourceManager.GetObject("Play_On1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap Play_Ov {
            get {
                object obj = ResourceManager.GetObject("Play_Ov", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap Play_Ov_Active {
            get {
                object obj = ResourceManager.GetObject("Play_Ov_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap Play_Ov_Active1 {
            get {
                object obj = ResourceManager.GetObject("Play_Ov_Active1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap Play_Ov1 {
            get {
                object obj = ResourceManager.GetObject("Play_Ov1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   文字列型 (System.String) のローカライズされたリソースを検索します。
        /// </summary>
        internal static string PLAY_PAUSE {
            get {
                return ResourceManager.GetString("PLAY_PAUSE", resourceCulture);
            }
        }
    }
}

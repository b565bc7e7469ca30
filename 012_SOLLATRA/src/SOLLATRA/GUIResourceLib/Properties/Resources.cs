namespace DSS.GUIResourceLib.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class Resources {
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Play_Position {
            // Returns null when no resource named "Play_Position" exists for the culture or its
            // fallbacks, so callers that assign this straight to a control's Image get no picture
            // rather than an exception.
            get {
                // The key must match the resource name in the .resx exactly. A property rename
                // alone leaves this lookup pointing at the old key, so the two have to change
                // together.
                object obj = ResourceManager.GetObject("Play_Position", resourceCulture);
                // The cast throws InvalidCastException if the stored resource is not a Bitmap, for
                // example if it is replaced with an icon. A null from a missing resource passes
                // the cast unchanged.
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Play_Position_Active {
            get {
                // Paired with Play_Position. The two keys differ only by the "_Active" suffix, so
                // both entries must exist for the pair to be complete.
                object obj = ResourceManager.GetObject("Play_Position_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Play1 {
            get {
                // The trailing "1" makes this a separate resource from any "Play" entry. The name
                // is looked up literally, so this key must keep its digit.
                object obj = ResourceManager.GetObject("Play1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string PLAYBAC_KTIME {
            get {
                // This lookup uses the key exactly as written, underscore placement included, so
                // the .resx entry must be spelled the same way or the property returns null.
                return ResourceManager.GetString("PLAYBAC_KTIME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string PLAYBACK {
            get {
                // GetString returns null for a missing key and throws InvalidOperationException if
                // the entry exists but is not a string. Callers that concatenate or measure this
                // text should expect null.
                return ResourceManager.GetString("PLAYBACK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string PLAYBACK_TIME_COUNT_MODE {
            get {
                // When resourceCulture is null, the lookup uses the current UI culture and falls
                // back through parent cultures to the neutral resources.
                return ResourceManager.GetString("PLAYBACK_TIME_COUNT_MODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string PLUS_10DB {
            get {
                // Only the label text comes from resources. Any gain value that goes with this
                // label is not read from here.
                return ResourceManager.GetString("PLUS_10DB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string POMPT_FOR_JOB {
            get {
                // The key is spelled exactly as the property name. Correcting the spelling in only
                // one place, here or in the .resx, breaks the lookup.
                return ResourceManager.GetString("POMPT_FOR_JOB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string POP {
            get {
                return ResourceManager.GetString("POP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string POP_SMTP_ADDRESS_ADDRESS_BOOPOP_SMTP_ADDRESS_ADDRESS_BOOK {
            get {
                // The key repeats its prefix, and the .resx entry has to carry the identical long
                // name or this returns null.
                return ResourceManager.GetString("POP_SMTP_ADDRESS_ADDRESS_BOOPOP_SMTP_ADDRESS_ADDRESS_BOOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string POP_SMTP_ADDRESS_BCC {
            get {
                // The POP_SMTP_ADDRESS_* strings form one family for the address dialog. Each is
                // looked up independently, so a missing translation falls back per key, not per
                // dialog.
                return ResourceManager.GetString("POP_SMTP_ADDRESS_BCC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string POP_SMTP_ADDRESS_CC {
            get {
                return ResourceManager.GetString("POP_SMTP_ADDRESS_CC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string POP_SMTP_ADDRESS_DIALOG_NAME {
            get {
                // This caption and the other POP_SMTP_ADDRESS_* labels resolve through the same
                // culture, so they stay in one language unless a satellite assembly lacks some
                // keys.
                return ResourceManager.GetString("POP_SMTP_ADDRESS_DIALOG_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string POP_SMTP_ADDRESS_EMAIL_ADDRESS {
            get {
                return ResourceManager.GetString("POP_SMTP_ADDRESS_EMAIL_ADDRESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string POP_SMTP_ADDRESS_MESSAGERECIPIENTS {
            get {
                return ResourceManager.GetString("POP_SMTP_ADDRESS_MESSAGERECIPIENTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string POP_SMTP_ADDRESS_NEW_CONTACT {
            get {
                return ResourceManager.GetString("POP_SMTP_ADDRESS_NEW_CONTACT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string POP_SMTP_ADDRESS_TO {
            get {
                return ResourceManager.GetString("POP_SMTP_ADDRESS_TO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string POP_UP {
            get {
                return ResourceManager.GetString("POP_UP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string POPSMTP_SETTINGS_ACCOUNT_NAME {
            get {
                // The POPSMTP_SETTINGS_* keys are a separate family from POP_SMTP_ADDRESS_* and
                // differ by the missing underscore. Moving a string between the families means
                // changing the key, not just the text.
                return ResourceManager.GetString("POPSMTP_SETTINGS_ACCOUNT_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string POPSMTP_SETTINGS_DIALOGNAME {
            get {
                // Returns null if the entry is absent. Assigning null to a form's Text leaves an
                // empty caption rather than failing.
                return ResourceManager.GetString("POPSMTP_SETTINGS_DIALOGNAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string POPSMTP_SETTINGS_LOGON_INFORMATION {
            get {
                return ResourceManager.GetString("POPSMTP_SETTINGS_LOGON_INFORMATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string POPSMTP_SETTINGS_MORE_SETTING {
            get {
                return ResourceManager.GetString("POPSMTP_SETTINGS_MORE_SETTING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string POPSMTP_SETTINGS_POP_MAIL {
            get {
                return ResourceManager.GetString("POPSMTP_SETTINGS_POP_MAIL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string POPSMTP_SETTINGS_PROFILE_NAME {
            get {
                return ResourceManager.GetString("POPSMTP_SETTINGS_PROFILE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string POPSMTP_SETTINGS_SERVER_INFORMATION {
            get {
                return ResourceManager.GetString("POPSMTP_SETTINGS_SERVER_INFORMATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string POPSMTP_SETTINGS_SMTP_MAIL {
            get {
                return ResourceManager.GetString("POPSMTP_SETTINGS_SMTP_MAIL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string POPSMTP_SETTINGS_SUBJECT {
            get {
                return ResourceManager.GetString("POPSMTP_SETTINGS_SUBJECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string POPSMTP_SETTINGS_USER_INFORMATION {
            get {
                return ResourceManager.GetString("POPSMTP_SETTINGS_USER_INFORMATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string POWER {
            get {
                // This is a plain string lookup with no caching here. Each read goes back to the
                // ResourceManager, which keeps the loaded resource sets itself.
                return ResourceManager.GetString("POWER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string PRIORITY {
            get {
                return ResourceManager.GetString("PRIORITY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string PRIORITY_LEVEL {
            get {
                // The value is a label only. The priority levels themselves are not defined in
                // this class.
                return ResourceManager.GetString("PRIORITY_LEVEL", resourceCulture);
            }
        }
        
        /// <summary>
        /// Bitmap for the normal-priority state. This property and the Priority_* properties below
        /// follow the same lookup-and-cast pattern as the documented members. The _Active, _Dwn and
        /// _Hi suffixes name separate .resx entries, all of which must exist.
        /// </summary>
        internal static System.Drawing.Bitmap Priority_Normal {
            get {
                object obj = ResourceManager.GetObject("Priority_Normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Priority_Normal_Active {
            get {
                // The "_Active" variant is a distinct key. Deleting it from the .resx makes only
                // this property return null while Priority_Normal keeps working.
                object obj = ResourceManager.GetObject("Priority_Normal_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Priority_Normal_Dwn {
            get {
                // The key is spelled "Dwn", and the resource must be named the same way.
                object obj = ResourceManager.GetObject("Priority_Normal_Dwn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Priority_Normal_Dwn_Active {
            get {
                object obj = ResourceManager.GetObject("Priority_Normal_Dwn_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Priority_Normal_Hi {
            get {
                object obj = ResourceManager.GetObject("Priority_Normal_Hi", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Priority_Normal_Hi_Active {
            get {
                object obj = ResourceManager.GetObject("Priority_Normal_Hi_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Priority_Off {
            // Priority_Off and Priority_Off1 are separate keys. Both are looked up literally, and
            // neither falls back to the other when it is missing.
            get {
                object obj = ResourceManager.GetObject("Priority_Off", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Priority_Off_Active {
            get {
                object obj = ResourceManager.GetObject("Priority_Off_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Priority_Off_Active1 {
            // The numbered "_Active1" variant is independent of "_Active". Removing one does not
            // affect the other.
            get {
                object obj = ResourceManager.GetObject("Priority_Off_Active1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Priority_Off1 {
            get {
                object obj = ResourceManager.GetObject("Priority_Off1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Priority_On {
            // The On, On_Active, On_Dwn, On_Hi and numbered variants each map to their own entry.
            // The state-to-image choice is made by callers, not here.
            get {
                object obj = ResourceManager.GetObject("Priority_On", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Priority_On_Active {
            get {
                object obj = ResourceManager.GetObject("Priority_On_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Priority_On_Active1 {
            get {
                object obj = ResourceManager.GetObject("Priority_On_Active1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Priority_On_Dwn {
            get {
                object obj = ResourceManager.GetObject("Priority_On_Dwn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Priority_On_Dwn_Active {
            get {
                object obj = ResourceManager.GetObject("Priority_On_Dwn_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Priority_On_Hi {
            get {
                object obj = ResourceManager.GetObject("Priority_On_Hi", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Priority_On_Hi_Active {
            get {
                object obj = ResourceManager.GetObject("Priority_On_Hi_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Priority_On1 {
            get {
                object obj = ResourceManager.GetObject("Priority_On1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string PRIVATE {
            get {
                // This string lookup is the same pattern as the others, and a missing key yields
                // null.
                return ResourceManager.GetString("PRIVATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap PRO_Opening {
            get {
                // Cast to Bitmap. If this resource is replaced with an animated or non-bitmap
                // image type, the cast must change with it.
                object obj = ResourceManager.GetObject("PRO_Opening", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string PROCESS_INFORMATION {
            get {
                return ResourceManager.GetString("PROCESS_INFORMATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string PROFILE {
            get {
                return ResourceManager.GetString("PROFILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string PROFILE_DOCUMENT_FILES_FOLDER {
            get {
                return ResourceManager.GetString("PROFILE_DOCUMENT_FILES_FOLDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string PROFILE_NAME {
            get {
                return ResourceManager.GetString("PROFILE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string PROGRESS_STATUS {
            get {
                return ResourceManager.GetString("PROGRESS_STATUS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string PROMPT {
            get {
                return ResourceManager.GetString("PROMPT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string PROMPT_FOR_DATA {
            get {
                // PROMPT_FOR_DATA and PROMT_FOR_DATA_EVERY_TIME are different keys despite the
                // similar text. Each resolves only its own entry.
                return ResourceManager.GetString("PROMPT_FOR_DATA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string PROMPT_FOR_SELECTIONG {
            // The key ends in "SELECTIONG" and is matched literally against the .resx.
            get {
                return ResourceManager.GetString("PROMPT_FOR_SELECTIONG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string PROMPT_SELECTION {
            get {
                return ResourceManager.GetString("PROMPT_SELECTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string PROMT_FOR_DATA_EVERY_TIME {
            get {
                return ResourceManager.GetString("PROMT_FOR_DATA_EVERY_TIME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string PROPERTIES {
            get {
                return ResourceManager.GetString("PROPERTIES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string PROPERTY {
            get {
                return ResourceManager.GetString("PROPERTY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string PROPERTY_VIEW {
            get {
                return ResourceManager.GetString("PROPERTY_VIEW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string PROXY {
            get {
                // The PROXY_* radio-button labels are separate entries. A culture that lacks one
                // shows the neutral text for that button only.
                return ResourceManager.GetString("PROXY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string PROXY_DONT_USE_RBT {
            get {
                return ResourceManager.GetString("PROXY_DONT_USE_RBT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string PROXY_INTERNET_RBT {
            get {
                return ResourceManager.GetString("PROXY_INTERNET_RBT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string PROXY_SETTINGS {
            get {
                return ResourceManager.GetString("PROXY_SETTINGS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string PROXY_SUBJECT {
            get {
                return ResourceManager.GetString("PROXY_SUBJECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string PROXY_USE_THIS_RBT {
            get {
                return ResourceManager.GetString("PROXY_USE_THIS_RBT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string PURGE {
            get {
                // A text label only. No purge behavior is defined by this property.
                return ResourceManager.GetString("PURGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string PURGE_CONDITION {
            get {
                return ResourceManager.GetString("PURGE_CONDITION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string PURGE_ENABLE {
            get {
                return ResourceManager.GetString("PURGE_ENABLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string PURGE_INFORMATION {
            get {
                return ResourceManager.GetString("PURGE_INFORMATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string PURGE_SETTING_DIALOG {
            get {
                return ResourceManager.GetString("PURGE_SETTING_DIALOG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string QP {
            get {
                // The key is just "QP". Its text is whatever the resource file holds, and the
                // property adds no meaning to it.
                return ResourceManager.GetString("QP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string QP_MODE {
            get {
                return ResourceManager.GetString("QP_MODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string RANDOM_MODE {
            get {
                return ResourceManager.GetString("RANDOM_MODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string RANGE {
            get {
                return ResourceManager.GetString("RANGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string READY_DATE_AND_TIME {
            get {
                return ResourceManager.GetString("READY_DATE_AND_TIME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap REC {
            get {
                // REC, REC_Active and REC_Active1 are three independent images. Callers switching
                // between them must handle null for any one that is missing.
                object obj = ResourceManager.GetObject("REC", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap REC_Active {
            get {
                object obj = ResourceManager.GetObject("REC_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap REC_Active1 {
            get {
                object obj = ResourceManager.GetObject("REC_Active1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string REC_DATE {
            get {
                // REC_DATE and REC_DATE_TIME are separate keys, so changing the wording of one
                // does not change the other.
                return ResourceManager.GetString("REC_DATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string REC_DATE_TIME {
            get {
                return ResourceManager.GetString("REC_DATE_TIME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap REC_Dwn {
            get {
                object obj = ResourceManager.GetObject("REC_Dwn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap REC_Dwn_Active {
            get {
                object obj = ResourceManager.GetObject("REC_Dwn_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap REC_Dwn_Active1 {
            get {
                object obj = ResourceManager.GetObject("REC_Dwn_Active1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Rec_leve_meter_Off {
            get {
                // The key is spelled "Rec_leve_meter" without the final "l", while the
                // "Rec_level_back" entries below include it. Each must match its own .resx name
                // exactly.
                object obj = ResourceManager.GetObject("Rec_leve_meter_Off", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Rec_leve_meter_Off_Active {
            get {
                object obj = ResourceManager.GetObject("Rec_leve_meter_Off_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Rec_leve_meter_On {
            get {
                object obj = ResourceManager.GetObject("Rec_leve_meter_On", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Rec_leve_meter_On_Active {
            get {
                object obj = ResourceManager.GetObject("Rec_leve_meter_On_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Rec_level_back_Active {
            get {
                // Note the casing: "Rec_level" here versus "REC" elsewhere. Default
                // ResourceManager lookups are case-sensitive unless IgnoreCase is set on the
                // manager.
                object obj = ResourceManager.GetObject("Rec_level_back_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Rec_level_back2 {
            get {
                object obj = ResourceManager.GetObject("Rec_level_back2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Rec_level_back2_Active {
            get {
                object obj = ResourceManager.GetObject("Rec_level_back2_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap REC_Off {
            get {
                // The Off, On and Ov sets each come in plain, _Active, _Active1 and numbered
                // forms. Every key must be present for all states to have an image.
                object obj = ResourceManager.GetObject("REC_Off", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap REC_Off_Active {
            get {
                object obj = ResourceManager.GetObject("REC_Off_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap REC_Off_Active1 {
            get {
                object obj = ResourceManager.GetObject("REC_Off_Active1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap REC_Off1 {
            get {
                object obj = ResourceManager.GetObject("REC_Off1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap REC_On {
            get {
                object obj = ResourceManager.GetObject("REC_On", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap REC_On_Active {
            get {
                object obj = ResourceManager.GetObject("REC_On_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap REC_On_Active1 {
            get {
                object obj = ResourceManager.GetObject("REC_On_Active1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap REC_On1 {
            get {
                object obj = ResourceManager.GetObject("REC_On1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap REC_Ov {
            get {
                object obj = ResourceManager.GetObject("REC_Ov", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap REC_Ov_Active {
            get {
                object obj = ResourceManager.GetObject("REC_Ov_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap REC_Ov_Active1 {
            get {
                object obj = ResourceManager.GetObject("REC_Ov_Active1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap REC_Ov1 {
            get {
                object obj = ResourceManager.GetObject("REC_Ov1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string REC_STOP {
            get {
                // This string lookup uses the same culture as the button images above, so label
                // and images stay consistent only if both are localized together.
                return ResourceManager.GetString("REC_STOP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string REC_TIME {
            get {
                return ResourceManager.GetString("REC_TIME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon Rec_Tray {
            // Cast to Icon, not Bitmap, because a tray icon needs an Icon. Storing a bitmap under
            // this key makes the cast throw InvalidCastException.
            get {
                // The key "Rec_Tray" differs from the string RECORDING_TRAY. The icon and its
                // tooltip text are separate entries.
                object obj = ResourceManager.GetObject("Rec_Tray", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap REC1 {
            get {
                // REC1 is distinct from REC and is looked up by its literal name.
                object obj = ResourceManager.GetObject("REC1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string RECEIVE_DATE {
            get {
                return ResourceManager.GetString("RECEIVE_DATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string RECEIVE_INTERVAL {
            get {
                // RECEIVE_INTERVAL and RECEIVE_INTERVALS are two entries. Using the wrong one
                // still compiles but shows different text.
                return ResourceManager.GetString("RECEIVE_INTERVAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string RECEIVE_INTERVALS {
            get {
                return ResourceManager.GetString("RECEIVE_INTERVALS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string RECEIVER {
            get {
                return ResourceManager.GetString("RECEIVER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string RECIEVE_DOCUMENT {
            get {
                // The key is spelled "RECIEVE" and must stay matched to the .resx entry.
                return ResourceManager.GetString("RECIEVE_DOCUMENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap RecorderMicrophon {
            get {
                object obj = ResourceManager.GetObject("RecorderMicrophon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap RecorderSpeaker {
            get {
                object obj = ResourceManager.GetObject("RecorderSpeaker", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string RECORDING {
            get {
                return ResourceManager.GetString("RECORDING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string RECORDING_FORAMT_TITLE {
            get {
                // The key is spelled "FORAMT", unlike RECORDING_FORMAT below. The two are separate
                // lookups.
                return ResourceManager.GetString("RECORDING_FORAMT_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string RECORDING_FORMAT {
            get {
                return ResourceManager.GetString("RECORDING_FORMAT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string RECORDING_FORMAT_INFORAMTION {
            get {
                return ResourceManager.GetString("RECORDING_FORMAT_INFORAMTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string RECORDING_MODE {
            get {
                return ResourceManager.GetString("RECORDING_MODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string RECORDING_TIME {
            get {
                return ResourceManager.GetString("RECORDING_TIME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string RECORDING_TRAY {
            get {
                return ResourceManager.GetString("RECORDING_TRAY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap RecS {
            get {
                // RecS and its variants use mixed casing in their keys. The lookup needs the exact
                // case.
                object obj = ResourceManager.GetObject("RecS", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap RecS_Active {
            get {
                object obj = ResourceManager.GetObject("RecS_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap RecS_On {
            get {
                object obj = ResourceManager.GetObject("RecS_On", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap RecS_On_Active {
            get {
                object obj = ResourceManager.GetObject("RecS_On_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap RecS_Ov {
            get {
                object obj = ResourceManager.GetObject("RecS_Ov", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap RecS_Ov_Active {
            get {
                object obj = ResourceManager.GetObject("RecS_Ov_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string REDO {
            get {
                return ResourceManager.GetString("REDO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Refresh {
            get {
                object obj = ResourceManager.GetObject("Refresh", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string REFRESH_CHECK {
            get {
                return ResourceManager.GetString("REFRESH_CHECK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string REFRESH_FLODERS {
            get {
                return ResourceManager.GetString("REFRESH_FLODERS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string REFRESH_INTERVAL {
            get {
                return ResourceManager.GetString("REFRESH_INTERVAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string REMAIND_DICTATIONS {
            get {
                return ResourceManager.GetString("REMAIND_DICTATIONS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string REMAINNING_RECORDING {
            get {
                return ResourceManager.GetString("REMAINNING_RECORDING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon RemDrv {
            get {
                // Cast to Icon, so the resource must be an .ico entry. A missing entry yields
                // null, which leaves a form or tree node without an icon.
                object obj = ResourceManager.GetObject("RemDrv", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string REMINDER {
            get {
                return ResourceManager.GetString("REMINDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string REMOVE_A_LOCK {
            get {
                return ResourceManager.GetString("REMOVE_A_LOCK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap RemoveFolder {
            get {
                // RemoveFolder is a Bitmap while RemoveFolder1 below is an Icon. The two keys hold
                // different resource types, and swapping them makes both casts throw.
                object obj = ResourceManager.GetObject("RemoveFolder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon RemoveFolder1 {
            get {
                // Must stay an Icon entry to satisfy this cast.
                object obj = ResourceManager.GetObject("RemoveFolder1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string RENAME {
            get {
                return ResourceManager.GetString("RENAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string RENAME_DOWNLOAD {
            get {
                return ResourceManager.GetString("RENAME_DOWNLOAD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string RENAME_RECEIVED {
            get {
                return ResourceManager.GetString("RENAME_RECEIVED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap RenameFolder {
            get {
                object obj = ResourceManager.GetObject("RenameFolder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon RenameFolder1 {
            get {
                // Same split as RemoveFolder: the "1" key holds the icon form and the plain key
                // holds the bitmap.
                object obj = ResourceManager.GetObject("RenameFolder1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string REPORT {
            get {
                return ResourceManager.GetString("REPORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string RESET {
            get {
                return ResourceManager.GetString("RESET", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string RESET_ALL {
            get {
                return ResourceManager.GetString("RESET_ALL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string RESOLVE_FILENAME {
            get {
                return ResourceManager.GetString("RESOLVE_FILENAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string RESOLVE_SURMMERY {
            get {
                // The key is spelled "SURMMERY" and is matched literally.
                return ResourceManager.GetString("RESOLVE_SURMMERY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string RESTOR_ALL_DICTATIONS {
            get {
                // The key begins "RESTOR_", which is different from the RESTORE key below, and
                // each returns its own text.
                return ResourceManager.GetString("RESTOR_ALL_DICTATIONS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string RESTORE {
            get {
                return ResourceManager.GetString("RESTORE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string RETURN {
            get {
                return ResourceManager.GetString("RETURN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string REV_PLAY {
            get {
                // A label only. Reverse playback itself is not implemented in this class.
                return ResourceManager.GetString("REV_PLAY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Rew {
            get {
                object obj = ResourceManager.GetObject("Rew", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Rew_Active {
            get {
                object obj = ResourceManager.GetObject("Rew_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Rew_Active1 {
            get {
                object obj = ResourceManager.GetObject("Rew_Active1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Rew_off {
            get {
                // The casing varies within the Rew family: "Rew_off" and "Rew_off_Active" use
                // lowercase, while "Rew_Off_Active1" and "Rew_Off1" use uppercase. Each property
                // must keep the exact case of its own .resx name.
                object obj = ResourceManager.GetObject("Rew_off", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Rew_off_Active {
            get {
                object obj = ResourceManager.GetObject("Rew_off_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Rew_Off_Active1 {
            get {
                // Capital "Off" here, unlike Rew_off_Active above. Matching either way is only
                // safe if the ResourceManager ignores case.
                object obj = ResourceManager.GetObject("Rew_Off_Active1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Rew_Off1 {
            get {
                object obj = ResourceManager.GetObject("Rew_Off1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Rew_On {
            get {
                object obj = ResourceManager.GetObject("Rew_On", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Rew_On_Active {
            get {
                object obj = ResourceManager.GetObject("Rew_On_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Rew_On_Active1 {
            get {
                object obj = ResourceManager.GetObject("Rew_On_Active1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Rew_On1 {
            get {
                object obj = ResourceManager.GetObject("Rew_On1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Rew_Ov {
            get {
                // The Ov variants follow the same plain, _Active, _Active1 and numbered scheme as
                // REC_Ov.
                object obj = ResourceManager.GetObject("Rew_Ov", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Rew_Ov_Active {
            get {
                object obj = ResourceManager.GetObject("Rew_Ov_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Rew_Ov_Active1 {
            get {
                object obj = ResourceManager.GetObject("Rew_Ov_Active1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Rew_Ov1 {
            get {
                object obj = ResourceManager.GetObject("Rew_Ov1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string REW_REDAL {
            get {
                // The key is spelled "REDAL" and is looked up as written.
                return ResourceManager.GetString("REW_REDAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string REW_STRING {
            get {
                return ResourceManager.GetString("REW_STRING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Rew1 {
            get {
                // Rew1 is distinct from Rew and is resolved by its literal name.
                object obj = ResourceManager.GetObject("Rew1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string RNAME_IMPORTED_FILES {
            get {
                // The key begins "RNAME" rather than "RENAME", so it is not part of the RENAME_*
                // entries above.
                return ResourceManager.GetString("RNAME_IMPORTED_FILES", resourceCulture);
            }
        }
    }
}

namespace DSS.GUIResourceLib.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal partial class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((object.ReferenceEquals(resourceMan, null)))
                {
                    var temp = new global::System.Resources.ResourceManager("SOLLATRA.GUIResourceLib.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }
        internal static string ABOUT_DICTATION_MODULE_TITLE
        {
            get
            {
                return ResourceManager.GetString("ABOUT_DICTATION_MODULE_TITLE", resourceCulture);
            }
        }

        internal static string ABOUT_TRANSCRIPTION_MODULE_TITLE
        {
            get
            {
                return ResourceManager.GetString("ABOUT_TRANSCRIPTION_MODULE_TITLE", resourceCulture);
            }
        }

        internal static string ACTION_CONDITION_1_MONTH
        {
            get
            {
                return ResourceManager.GetString("ACTION_CONDITION_1_MONTH", resourceCulture);
            }
        }

        internal static string ACTION_CONDITION_1_WEEK
        {
            get
            {
                return ResourceManager.GetString("ACTION_CONDITION_1_WEEK", resourceCulture);
            }
        }

        internal static string ACTIVATE_THIS_OPTION
        {
            get
            {
                return ResourceManager.GetString("ACTIVATE_THIS_OPTION", resourceCulture);
            }
        }

        internal static string ACTIVATE_THIS_OPTION1
        {
            get
            {
                return ResourceManager.GetString("ACTIVATE_THIS_OPTION1", resourceCulture);
            }
        }

        internal static string ACTIVATE_VCVA
        {
            get
            {
                return ResourceManager.GetString("ACTIVATE_VCVA", resourceCulture);
            }
        }

        internal static string ADD_INDEX_MARK
        {
            get
            {
                return ResourceManager.GetString("ADD_INDEX_MARK", resourceCulture);
            }
        }

        internal static string ADD_REMOVE
        {
            get
            {
                return ResourceManager.GetString("ADD_REMOVE", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap AddFolder
        {
            get
            {
                object obj = ResourceManager.GetObject("AddFolder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Icon AddFolder1
        {
            get
            {
                object obj = ResourceManager.GetObject("AddFolder1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static string ADJUST_TIME
        {
            get
            {
                return ResourceManager.GetString("ADJUST_TIME", resourceCulture);
            }
        }

        internal static string ADVANCED
        {
            get
            {
                return ResourceManager.GetString("ADVANCED", resourceCulture);
            }
        }

        internal static string AFTER_DATE
        {
            get
            {
                return ResourceManager.GetString("AFTER_DATE", resourceCulture);
            }
        }

        internal static string AFTER_DOWNLOADING
        {
            get
            {
                return ResourceManager.GetString("AFTER_DOWNLOADING", resourceCulture);
            }
        }

        internal static string AFTER_IMPORTING_FILES
        {
            get
            {
                return ResourceManager.GetString("AFTER_IMPORTING_FILES", resourceCulture);
            }
        }

        internal static string ALARM_ON_OFF
        {
            get
            {
                return ResourceManager.GetString("ALARM_ON_OFF", resourceCulture);
            }
        }

        internal static string ALARM_SETTING_NO
        {
            get
            {
                return ResourceManager.GetString("ALARM_SETTING_NO", resourceCulture);
            }
        }

        internal static string ALARM_SOUND
        {
            get
            {
                return ResourceManager.GetString("ALARM_SOUND", resourceCulture);
            }
        }

        internal static string ALL
        {
            get
            {
                return ResourceManager.GetString("ALL", resourceCulture);
            }
        }

        internal static string ALL_REPEAT
        {
            get
            {
                return ResourceManager.GetString("ALL_REPEAT", resourceCulture);
            }
        }

        internal static string ALL1
        {
            get
            {
                return ResourceManager.GetString("ALL1", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Animation_FileCopy
        {
            get
            {
                object obj = ResourceManager.GetObject("Animation_FileCopy", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Animation_FileDelete
        {
            get
            {
                object obj = ResourceManager.GetObject("Animation_FileDelete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Animation_FileMove
        {
            get
            {
                object obj = ResourceManager.GetObject("Animation_FileMove", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Animation_Join
        {
            get
            {
                object obj = ResourceManager.GetObject("Animation_Join", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Animation_Split
        {
            get
            {
                object obj = ResourceManager.GetObject("Animation_Split", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string APPLICATION
        {
            get
            {
                return ResourceManager.GetString("APPLICATION", resourceCulture);
            }
        }

        internal static string APPLICATION_CONTROL
        {
            get
            {
                return ResourceManager.GetString("APPLICATION_CONTROL", resourceCulture);
            }
        }

        internal static string APPLICATION_CONTROL_ALWAYS_EXPLANATION
        {
            get
            {
                return ResourceManager.GetString("APPLICATION_CONTROL_ALWAYS_EXPLANATION", resourceCulture);
            }
        }

        internal static string APPLICATION_CONTROL_ALWAYS_ITEM
        {
            get
            {
                return ResourceManager.GetString("APPLICATION_CONTROL_ALWAYS_ITEM", resourceCulture);
            }
        }

        internal static string APPLICATION_CONTROL_EXPLANATION
        {
            get
            {
                return ResourceManager.GetString("APPLICATION_CONTROL_EXPLANATION", resourceCulture);
            }
        }

        internal static string APPLICATION_CONTROL_PRIORITY_EXPLANATION
        {
            get
            {
                return ResourceManager.GetString("APPLICATION_CONTROL_PRIORITY_EXPLANATION", resourceCulture);
            }
        }

        internal static string APPLICATION_CONTROL_PRIORITY_ITEM
        {
            get
            {
                return ResourceManager.GetString("APPLICATION_CONTROL_PRIORITY_ITEM", resourceCulture);
            }
        }

        internal static string APPLICATION_CONTROL_PROPERLY_EXPLANATION
        {
            get
            {
                return ResourceManager.GetString("APPLICATION_CONTROL_PROPERLY_EXPLANATION", resourceCulture);
            }
        }

        internal static string APPLICATION_CONTROL_PROPERLY_ITEM
        {
            get
            {
                return ResourceManager.GetString("APPLICATION_CONTROL_PROPERLY_ITEM", resourceCulture);
            }
        }

        internal static string APPLY
        {
            get
            {
                return ResourceManager.GetString("APPLY", resourceCulture);
            }
        }

        internal static string ARCHIVE
        {
            get
            {
                return ResourceManager.GetString("ARCHIVE", resourceCulture);
            }
        }

        internal static string ARCHIVING
        {
            get
            {
                return ResourceManager.GetString("ARCHIVING", resourceCulture);
            }
        }

        internal static string ASP
        {
            get
            {
                return ResourceManager.GetString("ASP", resourceCulture);
            }
        }

        internal static string ATIVATE_AUTOMATIC_COLLECTION
        {
            get
            {
                return ResourceManager.GetString("ATIVATE_AUTOMATIC_COLLECTION", resourceCulture);
            }
        }

        internal static string ATTRIBUTE
        {
            get
            {
                return ResourceManager.GetString("ATTRIBUTE", resourceCulture);
            }
        }

        internal static string AUDIO_CAPTURE
        {
            get
            {
                return ResourceManager.GetString("AUDIO_CAPTURE", resourceCulture);
            }
        }

        internal static string AUDIO_FORMAT
        {
            get
            {
                return ResourceManager.GetString("AUDIO_FORMAT", resourceCulture);
            }
        }

        internal static string AUDIO_FORMAT_WAV_16_PCM_MONO
        {
            get
            {
                return ResourceManager.GetString("AUDIO_FORMAT_WAV_16_PCM_MONO", resourceCulture);
            }
        }

        internal static string AUDIO_FORMAT_WAV_16_PCM_STEREO
        {
            get
            {
                return ResourceManager.GetString("AUDIO_FORMAT_WAV_16_PCM_STEREO", resourceCulture);
            }
        }

        internal static string AUDIO_FORMAT_WAV_24_PCM_MONO
        {
            get
            {
                return ResourceManager.GetString("AUDIO_FORMAT_WAV_24_PCM_MONO", resourceCulture);
            }
        }

        internal static string AUDIO_FORMAT_WAV_24_PCM_STEREO
        {
            get
            {
                return ResourceManager.GetString("AUDIO_FORMAT_WAV_24_PCM_STEREO", resourceCulture);
            }
        }

        internal static string AUDIO_FORMAT1
        {
            get
            {
                return ResourceManager.GetString("AUDIO_FORMAT1", resourceCulture);
            }
        }

        internal static string AUTHOR
        {
            get
            {
                return ResourceManager.GetString("AUTHOR", resourceCulture);
            }
        }

        internal static string AUTHOR_GROUP
        {
            get
            {
                return ResourceManager.GetString("AUTHOR_GROUP", resourceCulture);
            }
        }

        internal static string AUTHOR_ID
        {
            get
            {
                return ResourceManager.GetString("AUTHOR_ID", resourceCulture);
            }
        }

        internal static string AUTHOR_ID_LIST
        {
            get
            {
                return ResourceManager.GetString("AUTHOR_ID_LIST", resourceCulture);
            }
        }

        internal static string AUTHOR_LIST
        {
            get
            {
                return ResourceManager.GetString("AUTHOR_LIST", resourceCulture);
            }
        }

        internal static string AUTHOR_LIST_MESSAGE
        {
            get
            {
                return ResourceManager.GetString("AUTHOR_LIST_MESSAGE", resourceCulture);
            }
        }

        internal static string AUTHOR_LIST_SELECT
        {
            get
            {
                return ResourceManager.GetString("AUTHOR_LIST_SELECT", resourceCulture);
            }
        }

        internal static string AUTHOR_LIST_SHOW
        {
            get
            {
                return ResourceManager.GetString("AUTHOR_LIST_SHOW", resourceCulture);
            }
        }

        internal static string AUTHOR_PROPERTY
        {
            get
            {
                return ResourceManager.GetString("AUTHOR_PROPERTY", resourceCulture);
            }
        }

        internal static string AUTHOR_RULE
        {
            get
            {
                return ResourceManager.GetString("AUTHOR_RULE", resourceCulture);
            }
        }

        internal static string AUTHOR_RULE_AUTOMATIC
        {
            get
            {
                return ResourceManager.GetString("AUTHOR_RULE_AUTOMATIC", resourceCulture);
            }
        }

        internal static string AUTHOR_RULE_AUTOMATIC_MESSAGE
        {
            get
            {
                return ResourceManager.GetString("AUTHOR_RULE_AUTOMATIC_MESSAGE", resourceCulture);
            }
        }

        internal static string AUTHOR_RULE_DESTINATION
        {
            get
            {
                return ResourceManager.GetString("AUTHOR_RULE_DESTINATION", resourceCulture);
            }
        }

        internal static string AUTHOR_RULE_DESTINATION_FOLDER
        {
            get
            {
                return ResourceManager.GetString("AUTHOR_RULE_DESTINATION_FOLDER", resourceCulture);
            }
        }

        internal static string AUTHOR_RULE_DESTINATION_MESSAGE
        {
            get
            {
                return ResourceManager.GetString("AUTHOR_RULE_DESTINATION_MESSAGE", resourceCulture);
            }
        }

        internal static string AUTHOR_RULE_DICTATION_SENDER
        {
            get
            {
                return ResourceManager.GetString("AUTHOR_RULE_DICTATION_SENDER", resourceCulture);
            }
        }

        internal static string AUTHOR_RULE_DOCUMENT_TEMPLATE
        {
            get
            {
                return ResourceManager.GetString("AUTHOR_RULE_DOCUMENT_TEMPLATE", resourceCulture);
            }
        }

        internal static string AUTHOR_RULE_FOR
        {
            get
            {
                return ResourceManager.GetString("AUTHOR_RULE_FOR", resourceCulture);
            }
        }

        internal static string AUTHOR_RULE_FTP
        {
            get
            {
                return ResourceManager.GetString("AUTHOR_RULE_FTP", resourceCulture);
            }
        }

        internal static string AUTHOR_RULE_SEND_TO_ALTERNATE
        {
            get
            {
                return ResourceManager.GetString("AUTHOR_RULE_SEND_TO_ALTERNATE", resourceCulture);
            }
        }

        internal static string AUTHOR_RULE_SEND_TO_DICTATION
        {
            get
            {
                return ResourceManager.GetString("AUTHOR_RULE_SEND_TO_DICTATION", resourceCulture);
            }
        }

        internal static string AUTHOR_RULE_SPECIFY
        {
            get
            {
                return ResourceManager.GetString("AUTHOR_RULE_SPECIFY", resourceCulture);
            }
        }

        internal static string AUTHOR_RULE_USE_AUTOMATIC
        {
            get
            {
                return ResourceManager.GetString("AUTHOR_RULE_USE_AUTOMATIC", resourceCulture);
            }
        }

        internal static string AUTO
        {
            get
            {
                return ResourceManager.GetString("AUTO", resourceCulture);
            }
        }

        internal static string AUTO_COLLECTION
        {
            get
            {
                return ResourceManager.GetString("AUTO_COLLECTION", resourceCulture);
            }
        }

        internal static string AUTO_DOWNLOAD
        {
            get
            {
                return ResourceManager.GetString("AUTO_DOWNLOAD", resourceCulture);
            }
        }

        internal static string AUTO_DOWNLOAD_OPTION
        {
            get
            {
                return ResourceManager.GetString("AUTO_DOWNLOAD_OPTION", resourceCulture);
            }
        }

        internal static string AUTO_SEND
        {
            get
            {
                return ResourceManager.GetString("AUTO_SEND", resourceCulture);
            }
        }

        internal static string AUTOLOCK
        {
            get
            {
                return ResourceManager.GetString("AUTOLOCK", resourceCulture);
            }
        }

        internal static string AUTOMATIC_COLLECTION
        {
            get
            {
                return ResourceManager.GetString("AUTOMATIC_COLLECTION", resourceCulture);
            }
        }

        internal static string AUTOMATIC_RENAME
        {
            get
            {
                return ResourceManager.GetString("AUTOMATIC_RENAME", resourceCulture);
            }
        }

        internal static string AUTOMATICALLY_RECEIVE
        {
            get
            {
                return ResourceManager.GetString("AUTOMATICALLY_RECEIVE", resourceCulture);
            }
        }

        internal static string AUTOMATICALLY_SEND
        {
            get
            {
                return ResourceManager.GetString("AUTOMATICALLY_SEND", resourceCulture);
            }
        }

        internal static string AUTOMATICALLY_UPDATE
        {
            get
            {
                return ResourceManager.GetString("AUTOMATICALLY_UPDATE", resourceCulture);
            }
        }

        internal static string AVANCED_DOWNLOAD
        {
            get
            {
                return ResourceManager.GetString("AVANCED_DOWNLOAD", resourceCulture);
            }
        }

        internal static string BACK_LIGHT
        {
            get
            {
                return ResourceManager.GetString("BACK_LIGHT", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Back_Panel
        {
            get
            {
                object obj = ResourceManager.GetObject("Back_Panel", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Back_Panel_Active
        {
            get
            {
                object obj = ResourceManager.GetObject("Back_Panel_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string BACK_SKIP
        {
            get
            {
                return ResourceManager.GetString("BACK_SKIP", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap BackImage
        {
            get
            {
                object obj = ResourceManager.GetObject("BackImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap BackImage_Active
        {
            get
            {
                object obj = ResourceManager.GetObject("BackImage_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap BackPanel_1_Volume
        {
            get
            {
                object obj = ResourceManager.GetObject("BackPanel_1_Volume", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap BackPanel_1_Volume_Active
        {
            get
            {
                object obj = ResourceManager.GetObject("BackPanel_1_Volume_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap BackPanel_2_Speed
        {
            get
            {
                object obj = ResourceManager.GetObject("BackPanel_2_Speed", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap BackPanel_2_Speed_Active
        {
            get
            {
                object obj = ResourceManager.GetObject("BackPanel_2_Speed_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap BackPanel_3_Noize
        {
            get
            {
                object obj = ResourceManager.GetObject("BackPanel_3_Noize", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap BackPanel_3_Noize_Active
        {
            get
            {
                object obj = ResourceManager.GetObject("BackPanel_3_Noize_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap BackPanel_4_Tone
        {
            get
            {
                object obj = ResourceManager.GetObject("BackPanel_4_Tone", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap BackPanel_4_Tone_Active
        {
            get
            {
                object obj = ResourceManager.GetObject("BackPanel_4_Tone_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap BackPanel_L_1_Volume
        {
            get
            {
                object obj = ResourceManager.GetObject("BackPanel_L_1_Volume", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap BackPanel_L_1_Volume_Active
        {
            get
            {
                object obj = ResourceManager.GetObject("BackPanel_L_1_Volume_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap BackPanel_L_2_Speed
        {
            get
            {
                object obj = ResourceManager.GetObject("BackPanel_L_2_Speed", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap BackPanel_L_2_Speed_Active
        {
            get
            {
                object obj = ResourceManager.GetObject("BackPanel_L_2_Speed_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap BackPanel_L_3_Noize
        {
            get
            {
                object obj = ResourceManager.GetObject("BackPanel_L_3_Noize", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap BackPanel_L_3_Noize_Active
        {
            get
            {
                object obj = ResourceManager.GetObject("BackPanel_L_3_Noize_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap BackPanel_L_4_Tone
        {
            get
            {
                object obj = ResourceManager.GetObject("BackPanel_L_4_Tone", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap BackPanel_L_4_Tone_Active
        {
            get
            {
                object obj = ResourceManager.GetObject("BackPanel_L_4_Tone_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string BACKUP
        {
            get
            {
                return ResourceManager.GetString("BACKUP", resourceCulture);
            }
        }

        internal static string BACKUP_DATE
        {
            get
            {
                return ResourceManager.GetString("BACKUP_DATE", resourceCulture);
            }
        }

        internal static System.Drawing.Icon BackupFolderCloseU
        {
            get
            {
                object obj = ResourceManager.GetObject("BackupFolderCloseU", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Icon BackupFolderOpenU
        {
            get
            {
                object obj = ResourceManager.GetObject("BackupFolderOpenU", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Icon BackupTray
        {
            get
            {
                object obj = ResourceManager.GetObject("BackupTray", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static string BEEP_SOUND
        {
            get
            {
                return ResourceManager.GetString("BEEP_SOUND", resourceCulture);
            }
        }

        internal static string BEFORE_DATE
        {
            get
            {
                return ResourceManager.GetString("BEFORE_DATE", resourceCulture);
            }
        }

        internal static string BELOW_VALUE
        {
            get
            {
                return ResourceManager.GetString("BELOW_VALUE", resourceCulture);
            }
        }

        internal static string BETWEEN_DATE
        {
            get
            {
                return ResourceManager.GetString("BETWEEN_DATE", resourceCulture);
            }
        }

        internal static string BETWEEN_INDEX_MARKS
        {
            get
            {
                return ResourceManager.GetString("BETWEEN_INDEX_MARKS", resourceCulture);
            }
        }

        internal static string BETWEEN_VALUE
        {
            get
            {
                return ResourceManager.GetString("BETWEEN_VALUE", resourceCulture);
            }
        }

        internal static string BEYOND_VALUE
        {
            get
            {
                return ResourceManager.GetString("BEYOND_VALUE", resourceCulture);
            }
        }

        internal static System.Drawing.Icon Bind
        {
            get
            {
                object obj = ResourceManager.GetObject("Bind", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static string BIT
        {
            get
            {
                return ResourceManager.GetString("BIT", resourceCulture);
            }
        }

        internal static System.Drawing.Icon Blank
        {
            get
            {
                object obj = ResourceManager.GetObject("Blank", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static string BODY
        {
            get
            {
                return ResourceManager.GetString("BODY", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Btn_Down_Normal
        {
            get
            {
                object obj = ResourceManager.GetObject("Btn_Down_Normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Btn_Down_Normal_Active
        {
            get
            {
                object obj = ResourceManager.GetObject("Btn_Down_Normal_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Btn_Down_On
        {
            get
            {
                object obj = ResourceManager.GetObject("Btn_Down_On", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Btn_Down_On_Active
        {
            get
            {
                object obj = ResourceManager.GetObject("Btn_Down_On_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Btn_Down_Ov
        {
            get
            {
                object obj = ResourceManager.GetObject("Btn_Down_Ov", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Btn_Up_Normal
        {
            get
            {
                object obj = ResourceManager.GetObject("Btn_Up_Normal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Btn_Up_Normal_Active
        {
            get
            {
                object obj = ResourceManager.GetObject("Btn_Up_Normal_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Btn_Up_On
        {
            get
            {
                object obj = ResourceManager.GetObject("Btn_Up_On", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Btn_Up_On_Active
        {
            get
            {
                object obj = ResourceManager.GetObject("Btn_Up_On_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Btn_Up_Ov
        {
            get
            {
                object obj = ResourceManager.GetObject("Btn_Up_Ov", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Button
        {
            get
            {
                object obj = ResourceManager.GetObject("Button", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Button_Active
        {
            get
            {
                object obj = ResourceManager.GetObject("Button_Active", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string BUTTON_CLOSE
        {
            get
            {
                return ResourceManager.GetString("BUTTON_CLOSE", resourceCulture);
            }
        }

        internal static string BUTTON_FINISH
        {
            get
            {
                return ResourceManager.GetString("BUTTON_FINISH", resourceCulture);
            }
        }

        internal static string BUTTON_LABEL
        {
            get
            {
                return ResourceManager.GetString("BUTTON_LABEL", resourceCulture);
            }
        }

        internal static string BUTTON_SELECT
        {
            get
            {
                return ResourceManager.GetString("BUTTON_SELECT", resourceCulture);
            }
        }

        internal static string CANCEL
        {
            get
            {
                return ResourceManager.GetString("CANCEL", resourceCulture);
            }
        }

        internal static string CANGE_THE_SLIDE
        {
            get
            {
                return ResourceManager.GetString("CANGE_THE_SLIDE", resourceCulture);
            }
        }

        internal static string CARD_SELECT_MICROSD
        {
            get
            {
                return ResourceManager.GetString("CARD_SELECT_MICROSD", resourceCulture);
            }
        }

        internal static string CARD_SELECT_SD
        {
            get
            {
                return ResourceManager.GetString("CARD_SELECT_SD", resourceCulture);
            }
        }

        internal static string CAUTION
        {
            get
            {
                return ResourceManager.GetString("CAUTION", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Change_Device_Mode
        {
            get
            {
                object obj = ResourceManager.GetObject("Change_Device_Mode", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string CHANGE_DEVICE_MODE_STRING
        {
            get
            {
                return ResourceManager.GetString("CHANGE_DEVICE_MODE_STRING", resourceCulture);
            }
        }

        internal static string CHANGE_MICROPHONE
        {
            get
            {
                return ResourceManager.GetString("CHANGE_MICROPHONE", resourceCulture);
            }
        }

        internal static string CHANGE_PASSWORD
        {
            get
            {
                return ResourceManager.GetString("CHANGE_PASSWORD", resourceCulture);
            }
        }

        internal static string CHANGE_PASSWORD_CONFIRM
        {
            get
            {
                return ResourceManager.GetString("CHANGE_PASSWORD_CONFIRM", resourceCulture);
            }
        }

        internal static string CHANGE_PASSWORD_NEW
        {
            get
            {
                return ResourceManager.GetString("CHANGE_PASSWORD_NEW", resourceCulture);
            }
        }

        internal static string CHANGE_PASSWORD_OLD
        {
            get
            {
                return ResourceManager.GetString("CHANGE_PASSWORD_OLD", resourceCulture);
            }
        }

        internal static string CHANGE_STATUS_CANCEL_JOB
        {
            get
            {
                return ResourceManager.GetString("CHANGE_STATUS_CANCEL_JOB", resourceCulture);
            }
        }

        internal static string CHANGE_STATUS_FINISHED
        {
            get
            {
                return ResourceManager.GetString("CHANGE_STATUS_FINISHED", resourceCulture);
            }
        }

        internal static string CHANGE_STATUS_PENDING
        {
            get
            {
                return ResourceManager.GetString("CHANGE_STATUS_PENDING", resourceCulture);
            }
        }

        internal static string CHANGE_THE_PROFILE
        {
            get
            {
                return ResourceManager.GetString("CHANGE_THE_PROFILE", resourceCulture);
            }
        }

        internal static System.Drawing.Icon ChangeDeviceMode
        {
            get
            {
                object obj = ResourceManager.GetObject("ChangeDeviceMode", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Bitmap ChangeStatus
        {
            get
            {
                object obj = ResourceManager.GetObject("ChangeStatus", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ChannelLeft
        {
            get
            {
                object obj = ResourceManager.GetObject("ChannelLeft", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ChannelMono
        {
            get
            {
                object obj = ResourceManager.GetObject("ChannelMono", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ChannelNormal
        {
            get
            {
                object obj = ResourceManager.GetObject("ChannelNormal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ChannelRight
        {
            get
            {
                object obj = ResourceManager.GetObject("ChannelRight", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string CHECK_FOR_UPDATES
        {
            get
            {
                return ResourceManager.GetString("CHECK_FOR_UPDATES", resourceCulture);
            }
        }

        internal static string CHECK_INTERVAL
        {
            get
            {
                return ResourceManager.GetString("CHECK_INTERVAL", resourceCulture);
            }
        }

        internal static string CHECK_NOW
        {
            get
            {
                return ResourceManager.GetString("CHECK_NOW", resourceCulture);
            }
        }

        internal static string CHOOSE_THE_PROFILE
        {
            get
            {
                return ResourceManager.GetString("CHOOSE_THE_PROFILE", resourceCulture);
            }
        }

        internal static string CLEAN
        {
            get
            {
                return ResourceManager.GetString("CLEAN", resourceCulture);
            }
        }

        internal static string CLEANING_CONDITION
        {
            get
            {
                return ResourceManager.GetString("CLEANING_CONDITION", resourceCulture);
            }
        }

        internal static string CLEANING_ENABLE
        {
            get
            {
                return ResourceManager.GetString("CLEANING_ENABLE", resourceCulture);
            }
        }

        internal static string CLEANING_INFORMATION
        {
            get
            {
                return ResourceManager.GetString("CLEANING_INFORMATION", resourceCulture);
            }
        }

        internal static string CLEANING_OPTION
        {
            get
            {
                return ResourceManager.GetString("CLEANING_OPTION", resourceCulture);
            }
        }

        internal static string CLEANING_OPTION_COMPLATE_DELETE
        {
            get
            {
                return ResourceManager.GetString("CLEANING_OPTION_COMPLATE_DELETE", resourceCulture);
            }
        }

        internal static string CLEANING_OPTION_TRASHBOX
        {
            get
            {
                return ResourceManager.GetString("CLEANING_OPTION_TRASHBOX", resourceCulture);
            }
        }

        internal static string CLEANING_SETTING_DIALOG
        {
            get
            {
                return ResourceManager.GetString("CLEANING_SETTING_DIALOG", resourceCulture);
            }
        }
    }
}

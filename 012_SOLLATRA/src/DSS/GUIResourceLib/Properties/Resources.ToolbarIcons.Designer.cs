namespace DSS.GUIResourceLib.Properties {
    internal partial class Resources {

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_AddFolder_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_AddFolder_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_AddIndex_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_AddIndex_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_AddIndex_32 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_AddIndex_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_AssociateDocument_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_AssociateDocument_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_AssociateDocument_32 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_AssociateDocument_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_ChangeMedia_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_ChangeMedia_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_ChangeStatus_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_ChangeStatus_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_ChangeStatus_32 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_ChangeStatus_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_ConvertFileFormat_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_ConvertFileFormat_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_ConvertFileFormat_32 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_ConvertFileFormat_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_CopyToFolder_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_CopyToFolder_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_CopyToFolder_32 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_CopyToFolder_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_Copy_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_Copy_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_Copy_32 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_Copy_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_Cut_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_Cut_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_Cut_32 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_Cut_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_Decrypt_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_Decrypt_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_Decrypt_32 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_Decrypt_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_DeleteIndex_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_DeleteIndex_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_DeleteIndex_32 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_DeleteIndex_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_Delete_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_Delete_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_Delete_32 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_Delete_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_DeviceSettings_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_DeviceSettings_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_DeviceSpeaker_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_DeviceSpeaker_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_DownladAll_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_DownladAll_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_EditDictation_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_EditDictation_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_EditDictation_32 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_EditDictation_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_EditJobData_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_EditJobData_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_EditJobData_32 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_EditJobData_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_Encrypt_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_Encrypt_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_Encrypt_32 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_Encrypt_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_Export_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_Export_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_Export_32 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_Export_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_FolderSettings_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_FolderSettings_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_Import_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_Import_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_Import_32 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_Import_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_IntroScan_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_IntroScan_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_IntroScan_32 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_IntroScan_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_Join_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_Join_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_Join_32 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_Join_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_MoveToFolder_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_MoveToFolder_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_MoveToFolder_32 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_MoveToFolder_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_NewDictation_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_NewDictation_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_NewDictation_32 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_NewDictation_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_NewFolder_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_NewFolder_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_OpenDocumet_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_OpenDocumet_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_OpenDocumet_32 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_OpenDocumet_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_OptionSettings_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_OptionSettings_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_PCSpeaker_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_PCSpeaker_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_Paste_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_Paste_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_Paste_32 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_Paste_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_Refresh_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_Refresh_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_Refresh_32 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_Refresh_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_RemoveAssosiation_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_RemoveAssosiation_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_RemoveAssosiation_32 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_RemoveAssosiation_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_RemoveFolder_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_RemoveFolder_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_RenameFolder_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_RenameFolder_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_SendReceive_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_SendReceive_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_SendReceive_32 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_SendReceive_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_Split_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_Split_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_Split_32 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_Split_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_StartVoiceRecognition_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_StartVoiceRecognition_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_StartVoiceRecognition_32 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_StartVoiceRecognition_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_SubmitEmail_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_SubmitEmail_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_SubmitEmail_32 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_SubmitEmail_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_SubmitFTP_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_SubmitFTP_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_SubmitFTP_32 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_SubmitFTP_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_SyncDateTime_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_SyncDateTime_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_Upload_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_Upload_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_ViewIndex_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_ViewIndex_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_ViewIndex_32 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_ViewIndex_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_ViewPlaybackWindow_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_ViewPlaybackWindow_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DM_TM_Icon_TB_ViewPlaybackWindow_32 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_TB_ViewPlaybackWindow_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}

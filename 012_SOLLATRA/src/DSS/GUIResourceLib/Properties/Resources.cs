/*
 * Exposes a fixed set of images stored as named entries in the assembly's resources, one static
 * read-only property per entry, each typed as System.Drawing.Bitmap. Every getter does the same
 * two steps: it asks ResourceManager for the object filed under a string key equal to its own
 * name, passing resourceCulture, and casts the result to Bitmap. ResourceManager and
 * resourceCulture belong to another part of this partial class and are the only state the getters
 * share. No getter depends on another, so they can be read in any order and as often as needed,
 * and each read repeats the lookup.
 */
namespace DSS.GUIResourceLib.Properties {
    
    
    /// <summary>
    ///   指定类型化的资源类，用于查找本地化的字符串等。
    /// </summary>
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    internal partial class Resources {
        
        /// <summary>
        /// All getters read only static members, so callers use Resources.DM_TM_Icon_DS_5000_22
        /// with no instance. The string literal passed to GetObject decides which entry comes back,
        /// not the property name. A property renamed on its own keeps working, but the literal must
        /// match the entry's name in the resource file character for character.
        /// </summary>
        internal static global::System.Drawing.Bitmap DM_TM_Icon_DS_5000_22 {
            get {
                // GetObject searches the resources for resourceCulture and falls back through
                // parent cultures to the neutral resources; if resourceCulture is null, it starts
                // from the current thread's UI culture. When the resource sets it reaches hold no
                // entry by this name, it returns null instead of throwing, and that null flows on
                // to the cast below.
                object obj = ResourceManager.GetObject("DM_TM_Icon_DS_5000_22", resourceCulture);
                // This is a reference cast, not a conversion. A null from the lookup passes
                // through as a null Bitmap, so callers of a missing entry get null and fail only
                // when they use it. An entry stored as another type, such as a string or an Icon,
                // makes this line throw InvalidCastException on every read.
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The DSSFile entries come as four keys that differ only in their numeric suffix: 128, 22,
        /// 256 and 32. Each is looked up on its own, so reading one never falls back to a sibling.
        /// If the 128 entry is absent, this getter returns null even when the 22 entry exists.
        /// </summary>
        internal static global::System.Drawing.Bitmap DM_TM_Icon_DSSFile_128 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_DSSFile_128", resourceCulture);
                // The Bitmap goes straight to the caller and this class keeps no reference to it,
                // so nothing here disposes it. Whether two reads yield the same object is left to
                // ResourceManager.
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_DSSFile_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_DSSFile_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_DSSFile_256 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_DSSFile_256", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The suffixes run 128, 22, 256, 32 because the properties are ordered as text, where 128
        /// comes before 22. The layout says nothing about the values themselves.
        /// </summary>
        internal static global::System.Drawing.Bitmap DM_TM_Icon_DSSFile_32 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_DSSFile_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The DSSPro set repeats the four DSSFile suffixes. No code here builds key names from
        /// parts or lists the keys at run time. A further variant therefore needs both its own
        /// resource entry and its own property with the matching literal before any caller can
        /// reach it.
        /// </summary>
        internal static global::System.Drawing.Bitmap DM_TM_Icon_DSSPro_128 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_DSSPro_128", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_DSSPro_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_DSSPro_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_DSSPro_256 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_DSSPro_256", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_DSSPro_32 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_DSSPro_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The key keeps the underscore between E and mail that the property name shows, and it is
        /// a distinct string from Email. E_mailFolder and E_mailFTP below follow this spelling,
        /// while EmailFTPError further down does not, so each must be written exactly as it stands.
        /// </summary>
        internal static global::System.Drawing.Bitmap DM_TM_Icon_E_mail_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_E_mail_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_E_mailFolder_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_E_mailFolder_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_E_mailFTP_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_E_mailFTP_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_EachItem_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_EachItem_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// This is one of the few keys with no numeric suffix. The lookup treats the whole name as
        /// one opaque string, so this entry has no link to any suffixed entry, and adding one later
        /// gives a separate entry rather than a variant of this one.
        /// </summary>
        internal static global::System.Drawing.Bitmap DM_TM_Icon_Edit_Stop {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_Edit_Stop", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// This entry is a separate key from E_mailFTP_22 two properties earlier, and nothing links
        /// the two. A caller that shows the error image in place of the normal one has to read each
        /// property by its own name.
        /// </summary>
        internal static global::System.Drawing.Bitmap DM_TM_Icon_EmailFTPError_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_EmailFTPError_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// To the lookup, Encrypted1 and Encrypted2 are two unrelated keys, with the digit part of
        /// the name. This class picks neither over the other, so the caller chooses which image
        /// fits its state.
        /// </summary>
        internal static global::System.Drawing.Bitmap DM_TM_Icon_Encrypted1_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_Encrypted1_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_Encrypted2_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_Encrypted2_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Keys ending in HdrItem, here and for InstructionComment, Locked, Priority and
        /// PriorityLevel, are fetched exactly like the rest. The ending is only part of the string
        /// and gets no special handling in these getters.
        /// </summary>
        internal static global::System.Drawing.Bitmap DM_TM_Icon_EncryptedHdrItem_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_EncryptedHdrItem_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// FileType has only 22 and 32 keys, fewer than the DSSFile and DSSPro families. A caller
        /// must pick a property that exists, since no method here takes the suffix as an argument.
        /// </summary>
        internal static global::System.Drawing.Bitmap DM_TM_Icon_FileType_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_FileType_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_FileType_32 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_FileType_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The four filter images form two off/on pairs numbered 1 and 2. Each getter returns one
        /// fixed entry, so any switching between an on and an off image happens in the caller,
        /// which reads two properties and decides between them.
        /// </summary>
        internal static global::System.Drawing.Bitmap DM_TM_Icon_FilterOff1_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_FilterOff1_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_FilterOff2_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_FilterOff2_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_FilterOn1_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_FilterOn1_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_FilterOn2_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_FilterOn2_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// FinishiedFolder here, like Keyboad, PropertiyView, RecicleBox and Rocked further down,
        /// is spelled the same in the property and the literal. The entry in the resource file must
        /// carry the same spelling for the lookup to succeed. Changing the spelling in one place
        /// without the others makes the getter return null.
        /// </summary>
        internal static global::System.Drawing.Bitmap DM_TM_Icon_FinishiedFolder_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_FinishiedFolder_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// A Network key pairs with a plain key of the same stem, here FinishiedFolder. The two are
        /// looked up independently, so a missing Network entry does not fall back to the plain
        /// image; the getter simply yields null.
        /// </summary>
        internal static global::System.Drawing.Bitmap DM_TM_Icon_FinishiedFolderNetwork_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_FinishiedFolderNetwork_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Folder has a plain entry and seven lettered entries, A through G, none with a Network
        /// companion. OpenFolder further down uses the same seven letters, each with a Network
        /// companion, but has no plain key.
        /// </summary>
        internal static global::System.Drawing.Bitmap DM_TM_Icon_Folder_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_Folder_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Each letter has its own property. The class offers no indexer or method that takes the
        /// letter, so code that maps a letter to an image must list these properties itself.
        /// </summary>
        internal static global::System.Drawing.Bitmap DM_TM_Icon_FolderA_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_FolderA_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_FolderB_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_FolderB_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_FolderC_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_FolderC_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_FolderD_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_FolderD_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_FolderE_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_FolderE_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_FolderF_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_FolderF_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// G ends the lettered range in both the Folder and OpenFolder families, so a letter beyond
        /// it has no property here.
        /// </summary>
        internal static global::System.Drawing.Bitmap DM_TM_Icon_FolderG_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_FolderG_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_FootSwitchConnection_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_FootSwitchConnection_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_Forworded_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_Forworded_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// This companion's key ends in Netword, not Network as in the other companions. Any code
        /// that finds or builds companion names by the Network ending will miss this entry, so it
        /// has to be referred to by this exact name.
        /// </summary>
        internal static global::System.Drawing.Bitmap DM_TM_Icon_ForwordedNetword_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_ForwordedNetword_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_FTP_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_FTP_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_FTPFolder_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_FTPFolder_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_General_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_General_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_Global_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_Global_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// GotoMain is offered with both 22 and 32 suffixes, as are FileType, Outgoing and
        /// Pro_ApplicationIcon, besides the four-suffix DSSFile and DSSPro sets. Most other stems
        /// here exist under one suffix only.
        /// </summary>
        internal static global::System.Drawing.Bitmap DM_TM_Icon_GotoMain_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_GotoMain_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_GotoMain_32 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_GotoMain_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_GroupKey_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_GroupKey_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_HandsFree_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_HandsFree_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_HistoryJob_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_HistoryJob_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_Import_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_Import_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// This key ends in 16, while its outbox counterpart, OutboxFolder_22 further down, ends in
        /// 22. They are separate entries, and nothing here keeps their suffixes in step.
        /// </summary>
        internal static global::System.Drawing.Bitmap DM_TM_Icon_InboxFolder_16 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_InboxFolder_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The 32 entry is spelled Incoming, while the 22 entry below is spelled Incomming. These
        /// are distinct keys, so a caller switching between the two variants must use both property
        /// names exactly as written.
        /// </summary>
        internal static global::System.Drawing.Bitmap DM_TM_Icon_Incoming_32 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_Incoming_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_Incomming_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_Incomming_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_InlineEditOff_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_InlineEditOff_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_InlineEditOn_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_InlineEditOn_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_InstructionComment_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_InstructionComment_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_InstructionCommentHdrItem_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_InstructionCommentHdrItem_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_ItemCustomization_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_ItemCustomization_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_JobData_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_JobData_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_Keyboad_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_Keyboad_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// LeftArrow and RightArrow sit far apart because the properties are ordered by key name
        /// without regard to case, not grouped by meaning. A new entry placed anywhere still works,
        /// since each getter stands alone, but keeping that order helps in finding keys.
        /// </summary>
        internal static global::System.Drawing.Bitmap DM_TM_Icon_LeftArrow_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_LeftArrow_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_Load_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_Load_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_Lock_32 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_Lock_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_LockedHdrItem_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_LockedHdrItem_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_MailPreView_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_MailPreView_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_Menu_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_Menu_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// This key starts in lower case. With ResourceManager's default case-sensitive matching, a
        /// literal written as MicroSD would find nothing and the getter would return null.
        /// </summary>
        internal static global::System.Drawing.Bitmap DM_TM_Icon_microSD_16 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_microSD_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_Music_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_Music_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_MyDocument_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_MyDocument_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_MyDocumentNetwork_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_MyDocumentNetwork_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_Notification_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_Notification_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_NotificationWindow_32 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_NotificationWindow_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_OffLineMode_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_OffLineMode_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// OpenCustomFolder and its Network companion stand apart from the lettered OpenFolder keys
        /// that follow. The custom folder has no lettered variant, and no plain OpenFolder key
        /// matches the plain Folder key above.
        /// </summary>
        internal static global::System.Drawing.Bitmap DM_TM_Icon_OpenCustomFolder_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_OpenCustomFolder_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_OpenCustomFolderNetwork_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_OpenCustomFolderNetwork_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Each lettered OpenFolder entry is followed by its Network companion, giving fourteen
        /// getters for A to G. A letter added to one family needs its own entries and properties in
        /// the other families if callers expect them to line up.
        /// </summary>
        internal static global::System.Drawing.Bitmap DM_TM_Icon_OpenFolderA_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_OpenFolderA_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_OpenFolderANetwork_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_OpenFolderANetwork_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_OpenFolderB_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_OpenFolderB_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_OpenFolderBNetwork_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_OpenFolderBNetwork_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_OpenFolderC_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_OpenFolderC_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_OpenFolderCNetwork_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_OpenFolderCNetwork_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_OpenFolderD_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_OpenFolderD_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_OpenFolderDNetwork_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_OpenFolderDNetwork_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_OpenFolderE_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_OpenFolderE_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_OpenFolderENetwork_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_OpenFolderENetwork_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_OpenFolderF_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_OpenFolderF_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_OpenFolderFNetwork_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_OpenFolderFNetwork_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_OpenFolderG_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_OpenFolderG_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_OpenFolderGNetwork_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_OpenFolderGNetwork_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_OutboxFolder_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_OutboxFolder_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Outgoing keeps one spelling across its 22 and 32 keys, so its two variants are read by
        /// names that differ only in the suffix, unlike the Incoming pair above.
        /// </summary>
        internal static global::System.Drawing.Bitmap DM_TM_Icon_Outgoing_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_Outgoing_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_Outgoing_32 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_Outgoing_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_OwnerShip_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_OwnerShip_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_PCLink_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_PCLink_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_PedalCustomization_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_PedalCustomization_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Playback1 and Playback2 are separate keys, and PlaybackControl is a third one that only
        /// shares the stem. GetObject never matches on a prefix, so each entry must be named in
        /// full.
        /// </summary>
        internal static global::System.Drawing.Bitmap DM_TM_Icon_Playback1_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_Playback1_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_Playback2_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_Playback2_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_PlaybackControl_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_PlaybackControl_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_PriorityHdrItem_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_PriorityHdrItem_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_PriorityHigh_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_PriorityHigh_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_PriorityLevelHdrItem_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_PriorityLevelHdrItem_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Although the key contains ApplicationIcon, the getter returns a Bitmap, and the cast
        /// throws if the stored entry is an Icon. Where a System.Drawing.Icon object is required,
        /// the caller has to convert this Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap DM_TM_Icon_Pro_ApplicationIcon_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_Pro_ApplicationIcon_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_Pro_ApplicationIcon_32 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_Pro_ApplicationIcon_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The five Process entries (Archive, Export, Recording, Transcription and
        /// VoiceRecognition) are independent lookups. ProcessRecording is also a different key from
        /// Recording_22 and RecordingTray_22 further down, and reading one never yields another.
        /// </summary>
        internal static global::System.Drawing.Bitmap DM_TM_Icon_ProcessArchive_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_ProcessArchive_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_ProcessExport_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_ProcessExport_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_ProcessRecording_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_ProcessRecording_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_ProcessTranscription_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_ProcessTranscription_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_ProcessVoiceRecognition_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_ProcessVoiceRecognition_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_PropertiyView_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_PropertiyView_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_Proxy_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_Proxy_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_Receive_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_Receive_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_RecicleBox_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_RecicleBox_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_RecicleBoxNetwork_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_RecicleBoxNetwork_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_Recording_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_Recording_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_RecordingTray_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_RecordingTray_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_Reset_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_Reset_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_RightArrow_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_RightArrow_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_Rocked_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_Rocked_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_Routing_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_Routing_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The 16 suffix appears only on this key, microSD_16 and InboxFolder_16. For these stems,
        /// no property offers the same image under another suffix.
        /// </summary>
        internal static global::System.Drawing.Bitmap DM_TM_Icon_SD_16 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_SD_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_Security_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_Security_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DM_TM_Icon_SendingProcess_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_SendingProcess_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// SendReceive_22 and Receive_22 are distinct keys. If this entry is missing, the getter
        /// returns null rather than falling back to Receive_22.
        /// </summary>
        internal static global::System.Drawing.Bitmap DM_TM_Icon_SendReceive_22 {
            get {
                object obj = ResourceManager.GetObject("DM_TM_Icon_SendReceive_22", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}

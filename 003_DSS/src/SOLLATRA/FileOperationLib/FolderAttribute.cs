/*
 * Holds a folder's encryption and ownership flags and decides whether a folder takes them from a
 * parent attribute or from its own stored values. The static ModuleType and IsR4Compatible
 * settings are shared by every instance and choose which rule UseParentAttribute applies, so they
 * need to be set before the Encryption and Ownership getters are read. When the parent is itself a
 * FolderAttribute, a getter that defers to it runs the same decision one level up.
 */
namespace DSS.FileOperationLib
{
    class FolderAttribute : IFolderAttribute
    {
        /// <summary>
        /// Static, so one value applies to every instance in the process.
        /// </summary>
        private static ModuleType moduleType;
        private IFolderAttribute parent = null;
        private FolderType folderType = FolderType.InFolder;
        private bool exist = false;
        private bool encryption = false;
        private bool ownership = false;

        /// <summary>
        /// A process-wide switch. It changes the inheritance rule, and it makes a folder without an
        /// attribute file read false for both flags.
        /// </summary>
        private static bool isR4Compatible = false;

        public static bool IsR4Compatible
        {
            get
            {
                return isR4Compatible;
            }
            set
            {
                isR4Compatible = value;
            }
        }

        /// <summary>モジュールタイプ</summary>
        public static ModuleType ModuleType
        {
            get
            {
                return moduleType;
            }
            set
            {
                moduleType = value;
            }
        }

        public FolderAttribute()
        {
        }

        public FolderAttribute(IFolderAttribute parent)
        {
            this.parent = parent;
        }

        #region IFolderAttribute メンバ

        /// <summary>
        /// Shallow copy: the parent reference is shared rather than cloned, so the copy still
        /// inherits from the same parent object.
        /// </summary>
        public IFolderAttribute Clone()
        {
            FolderAttribute attribute = new FolderAttribute();
            attribute.parent = parent;
            attribute.folderType = folderType;
            attribute.exist = exist;
            attribute.encryption = encryption;
            attribute.ownership = ownership;
            return attribute;
        }

        public IFolderAttribute Parent
        {
            get
            {
                return parent;
            }
            set
            {
                parent = value;
            }
        }

        public FolderType FolderType
        {
            get
            {
                return folderType;
            }
            set
            {
                folderType = value;
            }
        }

        /// <summary>暗号化フォルダであるか</summary>
        public bool Encryption
        {
            get
            {
                bool encryption = false;
                // Order matters. Inheritance from the parent is checked first. Next comes the
                // IsR4Compatible case where no attribute file exists, which reads false. Only then
                // is the stored value used.
                if (UseParentAttribute())
                {
                    encryption = parent.Encryption;
                }
                else if (IsR4Compatible && !exist)
                {
                    encryption = false;
                }
                else
                {
                    encryption = this.encryption;
                }
                return encryption;
            }
            set
            {
                encryption = value;
            }
        }

        /// <summary>所有者フォルダであるか</summary>
        public bool Ownership
        {
            get
            {
                bool ownership = false;
                // Same three-step decision as Encryption, applied to the ownership flag.
                if (UseParentAttribute())
                {
                    ownership = parent.Ownership;
                }
                else if (IsR4Compatible && !exist)
                {
                    ownership = false;
                }
                else
                {
                    ownership = this.ownership;
                }
                return ownership;
            }
            set
            {
                ownership = value;
            }
        }

        /// <summary>
        /// Records whether this folder has its own attribute file. When IsR4Compatible is off, a
        /// missing file makes the folder defer to its parent.
        /// </summary>
        public bool AttributeFileExist
        {
            get
            {
                return exist;
            }
            set
            {
                exist = value;
            }
        }

        private bool UseParentAttribute()
        {
            bool ret = false;
            // With IsR4Compatible set, the rule depends on the module. For Bhv, a sub folder with
            // a parent always inherits. For other modules, the folder inherits only when the
            // parent reports encryption or ownership; for example, a parent with Encryption true
            // makes both getters here read from it.
            if (IsR4Compatible)
            {
                if (ModuleType == ModuleType.Bhv)
                {
                    if (parent != null && folderType == FolderType.SubFolder)
                    {
                        ret = true;
                    }
                }
                else
                {
                    // Reading parent.Encryption and parent.Ownership here can itself walk further
                    // up the parent chain.
                    if (parent != null && (parent.Encryption || parent.Ownership))
                    {
                        ret = true;
                    }
                }
            }
            else
            {
                // When IsR4Compatible is off, a folder without its own attribute file inherits
                // from its parent. A folder with a file uses its own flags even when a parent
                // exists.
                if (parent != null && !exist)
                {
                    ret = true;
                }
            }
            return ret;
        }

        #endregion
    }
}

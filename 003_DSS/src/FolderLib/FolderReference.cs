/*
 * Models a folder as a fixed type plus a set of attribute objects (auto download, conversion,
 * e-mail and FTP submission with alternatives, backup, cleaning, purge, encryption, ownership,
 * notification and others), each a replaceable reference that may be null. FolderBase deep-copies
 * those attributes through CopyFrom, where a missing source attribute gets a fresh default only
 * for custom and sub folders. FolderReference adds identity: an IDString taken from the path, and
 * a FolderID drawn from a process-wide counter or given by the caller for sub folders, custom
 * folders and device roots. Its constructors must set the path before the key is read, because
 * GetHashKey reads TargetPath.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Threading;

using Microsoft.Win32;

using System.Security.Principal;

using DSS.FileOperationLib;
using DSS.FileOperationLib.Log;
using DSS.DictationLib;
using DSS.FileOperationLib.FolderAttributes;
using FolderAttributes = DSS.FileOperationLib.FolderAttributes;
namespace DSS.FolderLib
{
    /// <summary>
    /// Its type is fixed at construction, while every attribute is a public settable reference; all
    /// start null except Enabled, so readers must check for null.
    /// </summary>
    public class FolderBase
    {
        protected readonly FolderType myFolderType;


        /// <summary>
        /// The only attribute created by a field initialiser, so Enabled is non-null after every
        /// constructor until a caller sets it to null.
        /// </summary>
        protected FolderAttributes.EnableStatus enabled = new FolderAttributes.EnableStatus();
        protected FolderAttributes.AutoDownload autoDownload;
        protected FolderAttributes.AutoConversion autoConversion;
        protected FolderAttributes.AutoSubmitForEMail autoSubmitForEMail;
        /// <summary>
        /// A second e-mail submission setting of the same type as the main one; CopyFrom copies or
        /// defaults it on its own.
        /// </summary>
        protected FolderAttributes.AutoSubmitForEMail autoSubmitForEMailAlternative;
        protected FolderAttributes.AutoSubmitForFTP autoSubmitForFTP;
        protected FolderAttributes.AutoSubmitForFTP autoSubmitForFTPAlternative;
        protected FolderAttributes.AutoBackup autoBackup;
        protected FolderAttributes.AutoCleaning autoCleaning;
        protected FolderAttributes.AutoPurge autoPurge;

        // folder name for target
        protected FolderAttributes.Name targetName;
        /// <summary>
        /// Neither CopyFrom nor the copy constructors carry this over, so a copied folder starts
        /// with a null SyncFolderName.
        /// </summary>
        protected FolderAttributes.SyncFolderName syncFolderName;

        // folder path for target
        protected FolderAttributes.Path targetPath;
        /// <summary>
        /// AutoEncryption, Password, Ownership, SupprotDocumentType and Notification follow the
        /// same copy-or-default rule in CopyFrom as the auto options; EncryptionFormat alone does
        /// not.
        /// </summary>
        protected FolderAttributes.AutoEncryption autoEncryption;
        protected FolderAttributes.Password password;
        protected FolderAttributes.EncryptionFormat encryptionFormat;
        protected FolderAttributes.Ownership ownership;
        protected FolderAttributes.SupprotDocumentType supprotDocumentType;
        protected FolderAttributes.Notification notification;

        /// <summary>
        /// Contents, sizes and the creation date are only written through internal setters and are
        /// not copied, so a copy starts at 0 and DateTime.MinValue.
        /// </summary>
        protected long contents = 0;
        protected long size = 0;
        protected long sizeOnDisk = 0;
        protected DateTime created = DateTime.MinValue;
        protected int jobNo = 0;

        /// <summary>
        /// Has no setter; only the constructors write it, and the copy constructor takes the
        /// source's value without probing the path again.
        /// </summary>
        protected bool isNetwork = false;

        /// <summary>
        /// Lock state, WorkTypeID and AutoLock are also left out by the copy constructors, so a
        /// copied folder starts unlocked with both attributes null.
        /// </summary>
        protected bool locked = false;

        protected FolderAttributes.WorkTypeID workTypeID;

        protected FolderAttributes.AutoLock autoLock;

        protected DateTime forwarded = DateTime.MinValue;

        #region Constructor
        /// <summary>
        /// Leaves TargetPath null, so the folder counts as local and IsOnline returns true.
        /// </summary>
        internal FolderBase(FolderType folderType)
        {
            this.myFolderType = folderType;
        }
        internal FolderBase(
            string targetPath,
            FolderType folderType)
        {
            // The path is stored before the network check below, and the FolderReference
            // constructors read it right after this runs to build IDString.
            this.targetPath = new FolderAttributes.Path();
            this.targetPath.PathIs = targetPath;
            this.myFolderType = folderType;

            // Trays, device and PC roots and undefined folders are never checked for a network
            // path, so IsNetworkFolder stays false for them.
            switch ( folderType )
            {
            case FolderType.DictationTray:
            case FolderType.TranscriptionistTray:
            case FolderType.DocumentTray:
            case FolderType.DeviceManager:
            case FolderType.DeviceRoot:
            case FolderType.PCRoot:
            case FolderType.NotDefined:
                break;

            default:
                // Runs once at construction, so IsNetworkFolder is not updated if TargetPath is
                // replaced later.
                this.isNetwork = Folder.IsNetworkFolder(targetPath);
                break;
            }

        }
        /// <summary>
        /// The source's type is taken first because CopyFrom decides defaults from this folder's
        /// own type; a null source throws NullReferenceException on that first line.
        /// </summary>
        public FolderBase(FolderBase srcFolderBase)
        {
            this.myFolderType = srcFolderBase.FolderType;
            this.CopyFrom(srcFolderBase);

            // CopyFrom copies neither the name nor the path, so they are deep-copied here when
            // present.
            if ( srcFolderBase.TargetName != null ) this.targetName = new FolderAttributes.Name(srcFolderBase.TargetName);
            if ( srcFolderBase.TargetPath != null ) this.targetPath = new FolderAttributes.Path(srcFolderBase.TargetPath);
            this.isNetwork = srcFolderBase.IsNetworkFolder;
        }
        /// <summary>
        /// The folder's path is its key. This throws if TargetPath or its PathIs is null, for
        /// example after the single-argument constructor.
        /// </summary>
        internal string GetHashKey()
        {
            return this.TargetPath.PathIs.ToString();
        }
        #endregion
        #region Properties
        #region public
        /// <summary>
        /// フォルダの種別を返す読み込み専用プロパティ
        /// </summary>
        public FolderType FolderType
        {
            get
            {
                return this.myFolderType;
            }
        }
        public FolderAttributes.EnableStatus Enabled
        {
            get { return this.enabled; }
            // A null set here is allowed; CopyFrom then treats such a source as lacking the
            // attribute.
            set { this.enabled = value; }
        }

        /// <summary>
        /// 自動ダウンロードオプション
        /// </summary>
        public FolderAttributes.AutoDownload AutoDownload
        {
            get { return this.autoDownload; }
            set { this.autoDownload = value; }
        }

        /// <summary>
        /// 自動コンバートオプション
        /// </summary>
        public FolderAttributes.AutoConversion AutoConversion
        {
            get { return this.autoConversion; }
            set { this.autoConversion = value; }
        }

        public FolderAttributes.AutoSubmitForEMail AutoSubmitForEMail
        {
            get { return this.autoSubmitForEMail; }
            set { this.autoSubmitForEMail = value; }
        }

        public FolderAttributes.AutoSubmitForEMail AutoSubmitForEMailAlternative
        {
            get { return this.autoSubmitForEMailAlternative; }
            set { this.autoSubmitForEMailAlternative = value; }
        }

        public FolderAttributes.AutoSubmitForFTP AutoSubmitForFTP
        {
            get { return this.autoSubmitForFTP; }
            set { this.autoSubmitForFTP = value; }
        }

        public FolderAttributes.AutoSubmitForFTP AutoSubmitForFTPAlternative
        {
            get { return this.autoSubmitForFTPAlternative; }
            set { this.autoSubmitForFTPAlternative = value; }
        }

        /// <summary>
        /// 自動バックアップオプション
        /// </summary>
        public FolderAttributes.AutoBackup AutoBackup
        {
            get { return this.autoBackup; }
            set { this.autoBackup = value; }
        }

        /// <summary>
        /// 自動クリーニングオプション
        /// </summary>
        public FolderAttributes.AutoCleaning AutoCleaning
        {
            get { return this.autoCleaning; }
            set { this.autoCleaning = value; }
        }

        public FolderAttributes.AutoPurge AutoPurge
        {
            get { return this.autoPurge; }
            set { this.autoPurge = value; }
        }

        public FolderAttributes.Name TargetName
        {
            get { return this.targetName; }
            set { this.targetName = value; }
        }
        public FolderAttributes.SyncFolderName SyncFolderName
        {
            get { return this.syncFolderName; }
            set { this.syncFolderName = value; }
        }

        /// <summary>
        /// Setting a new Path changes GetHashKey's result at once, but FolderReference's IDString
        /// keeps the old key until UpdateIDString runs.
        /// </summary>
        public FolderAttributes.Path TargetPath
        {
            get { return this.targetPath; }
            set { this.targetPath = value; }
        }

        public FolderAttributes.AutoEncryption AutoEncryption
        {
            get { return this.autoEncryption; }
            set { this.autoEncryption = value; }
        }

        public FolderAttributes.Password Password
        {
            get { return this.password; }
            set { this.password = value; }
        }


        public FolderAttributes.EncryptionFormat EncryptionFormat
        {
            get { return this.encryptionFormat; }
            set { this.encryptionFormat = value; }
        }

        public FolderAttributes.Ownership Ownership
        {
            get { return this.ownership; }
            set { this.ownership = value; }
        }

        public FolderAttributes.SupprotDocumentType SupprotDocumentType
        {
            get { return this.supprotDocumentType; }
            set { this.supprotDocumentType = value; }
        }

        public FolderAttributes.Notification Notification
        {
            get { return this.notification; }
            set { this.notification = value; }
        }

        /// <summary>
        /// Size, SizeOnDisk, CratedDate and Contents can be set only from inside this assembly.
        /// </summary>
        public long Size
        {
            get { return this.size; }
            internal set { this.size = value; }
        }
        public long SizeOnDisk
        {
            get { return this.sizeOnDisk; }
            internal set { this.sizeOnDisk = value; }
        }
        public DateTime CratedDate
        {
            get { return this.created; }
            internal set { this.created = value; }
        }
        /// <summary>
        /// Holds the constructor's answer or, for copies, the source's.
        /// </summary>
        public bool IsNetworkFolder
        {
            get { return this.isNetwork; }
        }
        public bool IsOnline
        {
            get
            {
                // Local folders, and folders without a path, always count as online; only network
                // folders are probed.
                if (isNetwork == false || TargetPath == null || TargetPath.PathIs == null)
                    return true;

                // Called on every read of IsOnline for a network folder; the answer is not cached
                // here.
                return Folder.IsOnline(TargetPath.PathIs);
            }
        }

        /// <summary>
        /// Returns true for every folder.
        /// </summary>
        public bool IsManaged
        {
            get
            {
                return true;
            }
        }
        public long Contents
        {
            get { return this.contents; }
            internal set { this.contents = value; }
        }

        public bool Locked
        {
            get { return this.locked; }
            set { this.locked = value; }
        }

        public FolderAttributes.WorkTypeID WorkTypeID
        {
            get { return this.workTypeID; }
            set { this.workTypeID = value; }
        }

        public FolderAttributes.AutoLock AutoLock
        {
            get { return this.autoLock; }
            set { this.autoLock = value; }
        }
        #endregion
        #endregion

        #region Methods
        /// <summary>
        /// Deep-copies each attribute the source has. When the source lacks one, custom folders and
        /// sub folders get a fresh default, and other types keep their current value, which may be
        /// null. Name, path, sizes, lock state, work type and auto lock are not copied.
        /// </summary>
        public void CopyFrom(FolderBase srcFolderBase)
        {
            // Which branch runs depends on this folder's type, not the source's. For example,
            // copying a source whose Enabled is null into a CustomFolder gives a new default
            // EnableStatus, while a DictationTray keeps its existing object, which after
            // construction is the one from the field initialiser.
            if (srcFolderBase.Enabled != null) this.enabled = new FolderAttributes.EnableStatus(srcFolderBase.Enabled);
            else if (this.myFolderType == FolderType.CustomFolder || this.myFolderType == FolderType.SubFolder)
            {
                this.enabled = new FolderAttributes.EnableStatus();
            }

            if (srcFolderBase.AutoDownload != null) this.autoDownload = new FolderAttributes.AutoDownload(srcFolderBase.AutoDownload);
            else if (this.myFolderType == FolderType.CustomFolder || this.myFolderType == FolderType.SubFolder)
            {
                this.autoDownload = new FolderAttributes.AutoDownload();
            }

            if (srcFolderBase.AutoConversion != null) this.autoConversion = new FolderAttributes.AutoConversion(srcFolderBase.AutoConversion);
            else if (this.myFolderType == FolderType.CustomFolder || this.myFolderType == FolderType.SubFolder)
            {
                this.autoConversion = new FolderAttributes.AutoConversion();
            }

            if (srcFolderBase.AutoSubmitForEMail != null)
            {
                this.autoSubmitForEMail = new FolderAttributes.AutoSubmitForEMail(srcFolderBase.AutoSubmitForEMail);
            }
            else if (this.myFolderType == FolderType.CustomFolder || this.myFolderType == FolderType.SubFolder)
            {
                this.autoSubmitForEMail = new FolderAttributes.AutoSubmitForEMail();
                // Defaults also create the nested data object, so later code can read EMailData
                // without a null check.
                this.autoSubmitForEMail.EMailData = new EMailData();
            }
            
            if (srcFolderBase.AutoSubmitForEMailAlternative != null) this.autoSubmitForEMailAlternative = new FolderAttributes.AutoSubmitForEMail(srcFolderBase.AutoSubmitForEMailAlternative);
            else if (this.myFolderType == FolderType.CustomFolder || this.myFolderType == FolderType.SubFolder)
            {
                this.autoSubmitForEMailAlternative = new FolderAttributes.AutoSubmitForEMail();
                this.autoSubmitForEMailAlternative.EMailData = new EMailData();
            }
            
            if (srcFolderBase.AutoSubmitForFTP != null)
            {
                this.autoSubmitForFTP = new FolderAttributes.AutoSubmitForFTP(srcFolderBase.AutoSubmitForFTP);
            }
            else if (this.myFolderType == FolderType.CustomFolder || this.myFolderType == FolderType.SubFolder)
            {
                this.autoSubmitForFTP = new FolderAttributes.AutoSubmitForFTP();
                // FTP defaults likewise come with an empty FTPData, for both the main and the
                // alternative setting.
                this.autoSubmitForFTP.FTPData = new FTPData();
            }
            
            if (srcFolderBase.AutoSubmitForFTPAlternative != null) this.autoSubmitForFTPAlternative = new FolderAttributes.AutoSubmitForFTP(srcFolderBase.AutoSubmitForFTPAlternative);
            else if (this.myFolderType == FolderType.CustomFolder || this.myFolderType == FolderType.SubFolder)
            {
                this.autoSubmitForFTPAlternative = new FolderAttributes.AutoSubmitForFTP();
                this.autoSubmitForFTPAlternative.FTPData = new FTPData();
            }
            // Backup defaults get no nested object, unlike submission, cleaning and purge.
            if (srcFolderBase.AutoBackup != null) this.autoBackup = new FolderAttributes.AutoBackup(srcFolderBase.AutoBackup);
            else if (this.myFolderType == FolderType.CustomFolder || this.myFolderType == FolderType.SubFolder)
            {
                this.autoBackup = new FolderAttributes.AutoBackup();
            }
            if (srcFolderBase.AutoCleaning != null)
            {
                this.autoCleaning = new FolderAttributes.AutoCleaning(srcFolderBase.AutoCleaning);
            }
            else if (this.myFolderType == FolderType.CustomFolder || this.myFolderType == FolderType.SubFolder)
            {
                this.autoCleaning = new FolderAttributes.AutoCleaning();
                // Cleaning and purge defaults also get an empty Conditions object.
                this.autoCleaning.Condition = new Conditions();
            }

            if (srcFolderBase.AutoPurge != null)
            {
                this.autoPurge = new FolderAttributes.AutoPurge(srcFolderBase.AutoPurge);
            }
            else if (this.myFolderType == FolderType.CustomFolder || this.myFolderType == FolderType.SubFolder)
            {
                this.autoPurge = new FolderAttributes.AutoPurge();
                this.autoPurge.Condition = new Conditions();
            }
            if (srcFolderBase.AutoEncryption != null) this.autoEncryption = new FolderAttributes.AutoEncryption(srcFolderBase.AutoEncryption);
            else if (this.myFolderType == FolderType.CustomFolder || this.myFolderType == FolderType.SubFolder)
            {
                this.autoEncryption = new FolderAttributes.AutoEncryption();
            }
            // There is no default branch here: when the source lacks EncryptionFormat, even custom
            // and sub folders keep their current value, which is null on a freshly built folder.
            if (srcFolderBase.EncryptionFormat != null) this.encryptionFormat = new FolderAttributes.EncryptionFormat(srcFolderBase.EncryptionFormat);
            if (srcFolderBase.Password != null) this.password = new FolderAttributes.Password(srcFolderBase.Password);
            else if (this.myFolderType == FolderType.CustomFolder || this.myFolderType == FolderType.SubFolder)
            {
                this.password = new FolderAttributes.Password();
            }
            if (srcFolderBase.Ownership != null) this.ownership = new FolderAttributes.Ownership(srcFolderBase.Ownership);
            else if (this.myFolderType == FolderType.CustomFolder || this.myFolderType == FolderType.SubFolder)
            {
                this.ownership = new FolderAttributes.Ownership();
            }

            if (srcFolderBase.SupprotDocumentType != null) this.supprotDocumentType = new FolderAttributes.SupprotDocumentType(srcFolderBase.SupprotDocumentType);
            else if (this.myFolderType == FolderType.CustomFolder || this.myFolderType == FolderType.SubFolder)
            {
                this.supprotDocumentType = new FolderAttributes.SupprotDocumentType();
            }
            if (srcFolderBase.Notification != null) this.notification = new FolderAttributes.Notification(srcFolderBase.Notification);
            else if (this.myFolderType == FolderType.CustomFolder || this.myFolderType == FolderType.SubFolder)
            {
                this.notification = new FolderAttributes.Notification();
            }
        }
        #endregion
    }
    /// <summary>
    /// Has no fields, so an instance stores nothing about which attributes changed.
    /// </summary>
    public class ChangedFolderProperties
    {
        /// <summary>
        /// Values run 0 to 11 in the same order as the attribute blocks in CopyFrom, leaving out
        /// the alternative submissions, password and encryption format.
        /// </summary>
        public enum ChangeItemKinds
        {
            Enabled = 0,
            AutoDownload = 1,
            AutoConversion = 2,
            AutoSubmitForEMail = 3,
            AutoSubmitForFTP = 4,
            AutoBackup = 5,
            AutoCleaning = 6,
            AutoPurge = 7,

            AutoEncryption = 8,
            Ownership = 9,
            SupprotDocumentType = 10,
            Notification = 11
        }

        /// <summary>
        /// Both methods have empty bodies; calling them records nothing.
        /// </summary>
        public void AddChangeItemKinds(ChangeItemKinds addKind)
        {
        }
        public void RemoveChangeItemKinds(ChangeItemKinds addKind)
        {
        }
    }


    /// <summary>
    /// Adds identity to FolderBase: IDString, the path key, and FolderID, a number that only sub
    /// folders, custom folders and device roots receive unless a constructor is told otherwise.
    /// </summary>
    public class FolderReference : FolderBase
    {
        /// <summary>
        /// Null until assigned through SubFolders; no constructor here creates a list.
        /// </summary>
        protected List<FolderReference> subFolders = null;
 
        // This internal member is used to create unique reference IDs.
        private static int lastFolderID = 0;

        /// <summary>
        /// Stays 0 for folder types that get no ID. Allocated IDs come from lastFolderID, which is
        /// shared by all instances in the process and starts at 0, so the first allocated ID is 1.
        /// </summary>
        private readonly int objectID;
        /// <summary>
        /// Null after the type-only constructor, which sets no path.
        /// </summary>
        private string idString;
        /// <summary>
        /// Plain storage behind TypeInXML; neither copy constructor carries it over, so copies read
        /// 0.
        /// </summary>
        private uint uiTypeInXML = 0;

        #region Constructor
        /// <summary>
        /// With no path, IDString stays null and FolderID 0, and UpdateIDString would throw.
        /// </summary>
        internal FolderReference(
            FolderType folderType)
            : base(folderType)
        {
        }
        /// <summary>
        /// Qualifying types always draw a fresh ID here. For example, building a SubFolder, a
        /// DictationTray and a CustomFolder in turn from a fresh counter gives FolderIDs 1, 0 and
        /// 2, since the tray uses no number.
        /// </summary>
        internal FolderReference(
            string targetPath,
            FolderType folderType)
            : base(targetPath, folderType)
        {
            this.idString = this.GetHashKey();

            // Only sub folders, custom folders and device roots get a FolderID; every other type
            // keeps 0.
            if ( this.FolderType == FolderType.SubFolder || 
                 this.FolderType == FolderType.CustomFolder ||
                 this.FolderType == FolderType.DeviceRoot )
            {
                int newID = 0;
                // The counter wraps back to 1 instead of overflowing, so after Int32.MaxValue
                // allocations IDs repeat. The check and the increment are separate steps, so two
                // threads at the limit can both pass the check.
                if ( lastFolderID != Int32.MaxValue )
                {
                    // Increment returns the new value, so with lastFolderID at 41 this folder gets
                    // 42 and the counter is left at 42.
                    newID = Interlocked.Increment(ref lastFolderID);
                }
                else
                {
                    Interlocked.Exchange(ref lastFolderID, 1);
                    newID = 1;
                }
                this.objectID = newID;
            }
        }
        /// <summary>
        /// The given ID does not advance the counter, so a later allocated ID can equal it; other
        /// types ignore folderID and keep 0.
        /// </summary>
        internal FolderReference(
            string targetPath,
            FolderType folderType,
            int folderID)
            : base(targetPath, folderType)
        {
            this.idString = this.GetHashKey();

            // Unlike the other overloads, a negative folderID is stored here as is, without
            // allocating a new ID.
            if ( this.FolderType == FolderType.SubFolder || 
                 this.FolderType == FolderType.CustomFolder ||
                 this.FolderType == FolderType.DeviceRoot )
            {
                this.objectID = folderID;
            }
        }

        /// <summary>
        /// For example, a DictationTray with folderID -1 and useFolderID true draws the next
        /// counter value, with folderID 5 it keeps 5, and with useFolderID false it keeps 0.
        /// </summary>
        internal FolderReference(
            string targetPath,
            FolderType folderType,
            int folderID,
            bool useFolderID)
            : base(targetPath, folderType)
        {
            this.idString = this.GetHashKey();

            // useFolderID extends ID assignment to any folder type; other types keep FolderID at
            // 0.
            if ( useFolderID || 
                 this.FolderType == FolderType.SubFolder || 
                 this.FolderType == FolderType.CustomFolder ||
                 this.FolderType == FolderType.DeviceRoot )
            {
                // A negative folderID means "allocate a fresh one" from the shared counter; zero
                // and positive values are kept as given.
                if ( folderID < 0 )
                {
                    int newID = 0;
                    if ( lastFolderID != Int32.MaxValue )
                    {
                        newID = Interlocked.Increment(ref lastFolderID);
                    }
                    else
                    {
                        Interlocked.Exchange(ref lastFolderID, 1);
                        newID = 1;
                    }
                    folderID = newID;
                }
                this.objectID = folderID;
            }
        }

        internal void UpdateIDString()
        {
            // Call this after TargetPath changes. Otherwise IDString keeps the old path key.
            this.idString = this.GetHashKey();
        }

        /// <summary>
        /// The base copy constructor runs first and copies attributes, name, path and network flag;
        /// the identity fields below are then taken over.
        /// </summary>
        public FolderReference(FolderReference srcFolderReference)
            : base(srcFolderReference)
        {
            // The copy keeps the source's FolderID and IDString, so the copy and the source cannot
            // be told apart by either one.
            this.idString = srcFolderReference.IDString;
            this.objectID = srcFolderReference.FolderID;
            // The sub folder list is shared with the source, not copied; adding to one list
            // changes both.
            this.subFolders = srcFolderReference.SubFolders;
        }
        /// <summary>
        /// Builds a copy at a new path: the type is the given folderType, not the source's, the
        /// network flag is worked out again for targetPath, and the copy starts with no sub folder
        /// list.
        /// </summary>
        public FolderReference(
            string targetPath,
            FolderType folderType,
            int folderID,
            FolderReference srcFolderReference)
            : base(targetPath, folderType)
        {
            // CopyFrom skips the name and path, so the name is copied separately. The path comes
            // from targetPath, not from the source.
            this.CopyFrom(srcFolderReference);
            if ( srcFolderReference.TargetName != null ) this.targetName = new FolderAttributes.Name(srcFolderReference.TargetName);
            // Computed after the path is set, so IDString reflects the new targetPath, not the
            // source's.
            this.idString = this.GetHashKey();

            // Zero or positive IDs are kept as given; types outside this test keep FolderID 0
            // whatever folderID is.
            if ( this.FolderType == FolderType.SubFolder || 
                 this.FolderType == FolderType.CustomFolder ||
                 this.FolderType == FolderType.DeviceRoot )
            {
                // Same allocation rule as above: a negative folderID draws the next value from the
                // shared counter.
                if ( folderID < 0 )
                {
                    int newID = 0;
                    if ( lastFolderID != Int32.MaxValue )
                    {
                        newID = Interlocked.Increment(ref lastFolderID);
                    }
                    else
                    {
                        Interlocked.Exchange(ref lastFolderID, 1);
                        newID = 1;
                    }
                    folderID = newID;
                }
                this.objectID = folderID;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// The path key taken at construction or at the last UpdateIDString, so it can differ from
        /// the current TargetPath.
        /// </summary>
        public string IDString
        {
            get { return this.idString; }
        }

        /// <summary>
        /// This property uniquely identifies a FolderReference.
        /// </summary>
        public int FolderID
        {
            get { return this.objectID; }
        }
        /// <summary>
        /// Returns the stored list itself, not a copy, and may be null.
        /// </summary>
        public List<FolderReference> SubFolders
        {
            get { return this.subFolders; }
            set { this.subFolders = value; }
        }

        public uint TypeInXML
        {
            get { return this.uiTypeInXML; }
            set { this.uiTypeInXML = value; }
        }
        #endregion
    }
}

/*
 * Shared vocabulary of the file-operation library: a command contract with its status, folder,
 * target, system and module kinds, error records, event delegate shapes, and copy-progress and
 * folder-attribute contracts. Several enums add alias members set to an existing value. An alias
 * and its target compare equal and cannot be told apart at run time, and which of the names
 * Enum.ToString prints for such a value is not defined.
 */
using System.Windows.Forms;
using DSS.DictationLib;
using DSS.DeviceOperation;

using DSS.FolderXMLLib;

namespace DSS.FileOperationLib
{
  /// <summary>
  /// Commands report outcomes as ResultCode values rather than by throwing, and expose their
  /// progress through Status.
  /// </summary>
  internal interface IFoCommand
  {
    ResultCode Start();
    ResultCode Cancel();
    FoCommandStatus Status { get;}
  }
  
  public enum FolderType
  {
    Unknown,
    PCRoot,            
    DeviceManager,
    DeviceRoot,      
    DictationTray,
    DownloadTray,
    FolderA,
    FolderB,
    FolderC,
    FolderD,
    FolderE,
    FolderF,
    FolderG,
    CustomFolder,
    SubFolder,
    RecordingTray,
    DictationInbox,
    DictationOutBox,
    DictationEmail,
    DictationFTP,
    Forwarded,
    Finished,
    Backup,
    RecycleBox,
    TranscriptionistTray,
    DocumentTray,
    MyDocument,
    DocumentOutBox,
    DocumentEMail,
    DocumentFTP,
    SentItem,
    // other spellings of the callers (SOLLATRA FolderManageInfo/FolderAttribute, FolderLib)
    InFolder = Unknown,
    NotDefined = Unknown
  }

  /// <summary>
  /// Numbered from 0, so Unprocessing is 0, Processing 1, Completed 2, Canceled 3 and Error 4; a
  /// default-initialized field therefore reads as Unprocessing, the same value as Created.
  /// </summary>
  internal enum FoCommandStatus
  {
    Unprocessing=0,
    Processing,
    Completed,
    Canceled,
    Error,
    // other spelling of the callers: a command that is made and not started
    Created = Unprocessing
  }

  public enum FoldersTargetFile
  {
    Unknown,
    Dictation,
    Document,
    // other spellings of the callers
    Voice = Dictation,
    Contents = Document
  }

  /// <summary>
  /// Implicit numbering gives None 0 through Specified 7.
  /// </summary>
  internal enum WorkItemFilterType
  {
    None,
    Before,
    After,
    Between,
    MoreThan,
    LessThan,
    Selected,
    Specified
  }

  /// <summary>
  /// Standalone is an alias of StandaloneSystem; both are 0.
  /// </summary>
  public enum SystemType
  {
    StandaloneSystem,
    WorkgroupSystem,
    CentralSystem,
    Standalone = StandaloneSystem
  }

  public enum LoadItemTarget
  {
    All,
    Online,
    Offline,
    // other spelling of the callers
    Both = All
  }

  public enum ModuleType
  {
    DictationModule,
    TranscriptionModule,
    // other spellings of the callers for the same two modules
    DSSPlayerModule = DictationModule,
    DSSPlayerPro = DictationModule,
    DMModule = DictationModule,
    DM_GUI = DictationModule,
    RecordingModule = DictationModule,
    Recorder = DictationModule,
    Dictation4 = DictationModule,
    // the module that receives documents back (FileOperationProcessor.ReceiveFile, beside TranscriptionModule)
    DocumentModule = DictationModule,
    DigitalScopePro = TranscriptionModule,
    TMModule = TranscriptionModule,
    TRANSCRIPTION = TranscriptionModule,
    // kinds no module of this suite runs as: compared against, never set
    ClientPC,
    ServerPC,
    SCMModule,
    Bhv
  }

  /// <summary>
  /// Value type, so assigning it or adding it to a collection copies the reference field, the code
  /// and the folder name together.
  /// </summary>
  public struct ERROR_DICTATION {
    public DictationReference dictation;
    public ResultCode code;
    public string strFolderName;
  }

  public struct ERROR_DOCUMENT {
    public DocumentReference document;
    public ResultCode code;
  }

  public delegate void UpdateProgressEventHandler( object sender, UpdateProgressEventArgs e );

  public delegate void RequestDownloadSelectionEventHandler( object sender, RequestDownloadSelectionEventArgs e );

  public delegate void RequestEditJobDataEventHandler( object sender, RequestEditJobDataEventArgs e );
  /// <summary>
  /// Values 0 to 3 in declaration order; SizeChagne keeps its spelling as it stands, and callers
  /// must use that spelling.
  /// </summary>
  public enum FolderStatusChangedType
  {
    AllChange,
    SizeChagne,
    DeleteFolder,
    AddFolder
  }
  public delegate void FolderStatusChangedEventHandler( object sender, FolderStatusChangedEventArgs e );

  public delegate void ItemStatusChangedEventHandler( object sender, ItemStatusChangedEventArgs e );

  public delegate void SyncCommandErrorEventHandler( object sender, SyncCommandErrorEventArgs e);

  public delegate void RefreshFolderEventHandler(object sender, RefreshFolderEventArgs e);

  public delegate void EditJobDataShowEventHandler(object sender, EditJobDataShowEventArgs e);
  internal interface IFileCopyCallback 
  {
    string From{get; set; }
    string To{get; set; }
    /// <summary>
    /// Receives byte counts, while CallbackPercentage receives a single progress number; both hand
    /// a bool back to the code running the copy.
    /// </summary>
    bool CallbackSize( long copySize, long totalSize ); 
    bool CallbackPercentage( int progress );
  }
  internal interface IFolderAttribute 
  {
    bool Encryption { get; }
    bool Ownership { get; }
    IFolderAttribute Clone();
    IFolderAttribute Parent { get; set; }
    FolderType FolderType { get; set; }
    bool AttributeFileExist { get; set; }
  }
  /// <summary>
  /// IsCancelProc and ProcessCanceler have the same signature but are distinct delegate types, so
  /// one is not assignable to the other without wrapping, for example new
  /// ProcessCanceler(isCancel).
  /// </summary>
  internal delegate bool IsCancelProc();
  public delegate bool ProcessCanceler();

  internal enum SendReceiveMethod
  {
    Unknown,
    EMail,
    FTP
  };
}

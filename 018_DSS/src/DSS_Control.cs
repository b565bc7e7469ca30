/*
 * Defines the shared vocabulary of a dictation system: enums for job processes and statuses,
 * encoding formats, result codes, item locations, user commands and update options, plus
 * serializable data holders for users, edit history, reply encryption and deliveries by e-mail or
 * FTP. Many enums carry alias members that equal a core member's number, so different spellings of
 * the same state compare equal. Extra values in several enums sit in a separate numeric band. A
 * Delivery holds either an EMailData or an FTPData. Each of those keeps its recipients or profiles
 * in a CollectionBase list, whose entries are parsed from separator-joined strings and written
 * back to them. The copy constructors of the data classes rebuild these lists item by item.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace DSS
{
    #region list of enum types -- since 2008.03.24
	/// <summary>
	///     process of dictation job
	/// </summary>
	public enum DictationProcess
	{
		/// <summary>
		///     No process.
		/// </summary>
		Unknown		= -1,
		/// <summary>
		///     recording by dictation device
		/// </summary>
		Recording,
		/// <summary>
		///     playback
		/// </summary>
		Playback,
		/// <summary>
		///     file export
		/// </summary>
		Export,
		/// <summary>
		///     transcription
		/// </summary>
		Transcription,
		/// <summary>
		///     voice recognition by ADSocket
		/// </summary>
		VoiceRecognition,
		/// <summary>
		///     archiving ( migration from server DB to archiving DB )
		/// </summary>
		Archiving,
        /// <summary>
        /// Sending
        /// </summary>
        Sending,
        /// <summary>
        /// Delete
        /// </summary>
        Delete,
		// other spellings of the 003 callers for the values above
		NONE = Unknown,
		/// <summary>
		/// Alias members share the number of the member they name, so DictationProcess.Dictate ==
		/// DictationProcess.Recording, both 0. Enum.ToString and Enum.GetName on such a value may
		/// return any of its names, so compare values rather than name strings. Enum.Parse accepts
		/// every alias.
		/// </summary>
		_UNDEFINED = Unknown,
		Undefined = Unknown,
		RECORDING = Recording,
		Record = Recording,
		Dictate = Recording,
		PLAYBACK = Playback,
		EXPORT = Export,
		TRANSCRIPTION = Transcription,
		Transcribe = Transcription,
		TranscriptionProcess = Transcription,
		BeingTyped = Transcription,
		VOICERECOGNITION = VoiceRecognition,
		Recognition = VoiceRecognition,
		VR = VoiceRecognition,
		ARCHIVING = Archiving,
		SENDING = Sending,
		DELETE = Delete,
		DeleteProcess = Delete,
		// further states the 003 callers name (numbered apart from the ones above)
		Finished = 100,
		/// <summary>
		/// These states start at 100, so they can never equal the core values -1 to 7. Completed is
		/// the same number as Finished, 100. Each state here has an explicit number, so a new one
		/// needs a free value rather than shifting the others.
		/// </summary>
		Completed = Finished,
		In = 101,
		Ready = 102,
		Work = 103,
		Save = 104,
		Error = 105,
		Deleted = 106,
		Sent = 107,
		SENT_COMP = Sent,
		Pending = 108,
		NotStarted = Pending,
		Edit = 109,
		New = 110,
		Close = 111,
		Close_SecM = 112,
		Stop = 113,
		Stop_SecM = 114,
		Check = 115,
		DownloadWait = 116,
		TRANSCRIBED_FOR_AWAITING_TRANSMISSION = 117,
		DOWNLOADED_FROM_RECOGNITION = 118,
		IN_QUEUE_ORDERED_RECOGNITION = 119,
		SENT_FOR_RECOGNITION = 120,
		RECOGNIZED = 121,
		BEFORE = 122,
		All = 123,
		/// <summary>
		/// Unread can refer to None before None is declared, because C# resolves enum member
		/// references regardless of order, so Unread is 135. No name in this enum takes 124 or 134,
		/// and casting either gives a value that Enum.IsDefined reports as undefined.
		/// </summary>
		Unread = None,	// a file the converters just wrote: its header (process Unprocessed) reads back as None
		Transfered = 125,
		RecycleBoxSaved = 126,
		DSSMOTOPROCESS_READY_FOR_MAIN_DICTATION = 127,
		BackupCompleted = 128,
		Cancelling = 129,
		DELETED_FROM_RECYCLE_BOX = 130,
		RECYCLE = 131,
		AfterImported = 132,
		Lifting = 133,
		/// <summary>
		/// None is 135, and E_None, NotAssigned, Empty and Unread all equal it. A switch can
		/// therefore carry only one of these names, because a second case label with the same value
		/// does not compile.
		/// </summary>
		None = 135,
		E_None = None,
		NotAssigned = None,
		Empty = None,
	};

	/// <summary>
	///     status of dictation job
	/// </summary>
	public enum DictationStatus
	{
		/// <summary>
		///     Unknown
		/// </summary>
		Unknown		= -1,

		/// <summary>
		///     Pending
		/// </summary>
		Pending,
		/// <summary>
		///     Inprogress
		/// </summary>
		Inprogress,
		/// <summary>
		///     Interrupted
		/// </summary>
		Interrupted,
		/// <summary>
		///     Finished
		/// </summary>
		Finished,
		/// <summary>
		///     Waiting
		/// </summary>
		Waiting,
        /// <summary>
        ///     failure
        /// </summary>
        Failed,
		// other spellings of the 003 callers for the values above
		NONE = Unknown,
		/// <summary>
		/// As in DictationProcess, each alias equals a core status: Unknown -1, Pending 0,
		/// Inprogress 1, Interrupted 2, Finished 3, Waiting 4, Failed 5.
		/// </summary>
		UNKNOWN = Unknown,
		_UNDEFINED = Unknown,
		PENDING = Pending,
		NotStarted = Pending,
		Unprocessed = Pending,
		/// <summary>
		/// Nine spellings resolve to Inprogress (1), including CheckedOut and InUse, so any test
		/// for Inprogress also matches a job stored under either of those names.
		/// </summary>
		INPROGRESS = Inprogress,
		InProgress = Inprogress,
		Processing = Inprogress,
		Transcribing = Inprogress,
		WorkOnProcessing = Inprogress,
		E_Editing = Inprogress,
		InUse = Inprogress,
		CheckedOut = Inprogress,
		ExameInProgress = Inprogress,
		INTERRUPTED = Interrupted,
		Midway = Interrupted,
		Aborted = Interrupted,
		FINISHED = Finished,
		COMPLETED = Finished,
		COMPLETE = Finished,
		Complete = Finished,
		Done = Finished,
		TranscriptionCompleted = Finished,
		Final = Finished,
		WAITING = Waiting,
		Wait = Waiting,
		Standby = Waiting,
		FAILED = Failed,
		ERROR = Failed,
		// further states the 003 callers name (numbered apart from the ones above)
		New = 100,
		/// <summary>
		/// This band is numbered with explicit values from New = 100 upward, so inserting a status
		/// means picking a free number, and the numbers of the other statuses do not move.
		/// </summary>
		NonInspection = 101,
		InspectionOK = 102,
		InspectionPause = 103,
		InTray = 104,
		Normal = 105,
		Sending = 106,
		Prepared = 107,
		RECEIVED = 108,
		PreEdit = 109,
		Transfered = 110,
		RECORDED = 111,
		/// <summary>
		/// Recoreded and RecordingFile are the same value as RECORDED, 111, so the explicit
		/// numbering resumes at 112 with CommandInputted.
		/// </summary>
		Recoreded = RECORDED,
		RecordingFile = RECORDED,
		CommandInputted = 112,
		SendingIntray = 113,
		All = 114,
		SpeechRecognized = 115,
		Dictate = 116,
		Secret = 117,
		Encrypted = 118,
		Clear = 119,
		ClearEncrypt = 120,
		Indicate = 121,
		WorkingFile = 122,
		Uploaded = 123,
		Sent = 124,
		ERROR_SEND = 125,
		NotRequired = 126,
		NotAssigned = 127,
		Stay = 128,
		Deleted = 129,
		NOT_READY = 130,
		CheckScript = 131,
		RUNABLE = 132,
		Check = 133,
		RecDataInputed = 134,
		Copied = 135,
		/// <summary>
		/// None is 137 and Copied is 135, so 136 has no name; casting 136 gives a DictationStatus
		/// value that Enum.IsDefined reports as undefined.
		/// </summary>
		None = 137,
    };
#endregion // list of enum types

#region codec
    /// <summary>
    /// Sound data format
    /// </summary>
    public enum EncodeFormat
    {
        /// <summary>
        /// Long Play
        /// </summary>
        LP = 0,
        /// <summary>
        /// Standard Play
        /// </summary>
        SP = 1,
        /// <summary>
        /// Quick Play
        /// </summary>
        QP = 2
    };
#endregion

    #region list of class -- since 2013.02.05
    /// <summary>
    /// the consolidation of error code
    /// </summary>
    public enum ResultCode
    {
        /// <summary>
        /// success
        /// </summary>
        Success = 0,
        /// <summary>
        /// yes
        /// </summary>
        True = Success, 
        /// <summary>
        /// no
        /// </summary>
        False = 1, 

        #region Common
        /// <summary>
        /// Common Error
        /// </summary>
        Error = -100000,
        /// <summary>
        /// Cancel
        /// </summary>
        ErrorCancel = Error + 1,
        /// <summary>
        /// not valid parameter is found
        /// </summary>
        ErrorInvalidArgument = ErrorCancel + 1,
        /// <summary>
        /// parameter is null
        /// </summary>
        ErrorArgumentIsNull = ErrorInvalidArgument + 1,
        /// <summary>
        /// no data
        /// </summary>
        ErrorNoData = ErrorArgumentIsNull + 1,
        /// <summary>
        /// not specified
        /// </summary>
        ErrorNotSpecified = ErrorNoData + 1,
        /// <summary>
        /// not found
        /// </summary>
        ErrorNoFound = ErrorNotSpecified + 1,
        /// <summary>
        /// addition has limited
        /// </summary>
        ErrorAdditionalLimit = ErrorNoFound + 1,
        /// <summary>
        /// it cannot execute now
        /// </summary>
        ErrorExecutionRestriction = ErrorAdditionalLimit + 1,
        /// <summary>
        /// Key is null
        /// </summary>
        ErrorEncrypt = ErrorExecutionRestriction + 1,
        #endregion
        #region File
        /// <summary>
        /// File read/write operation error
        /// </summary>
        ErrorFileIO = ErrorEncrypt + 1,
        /// <summary>
        /// In access
        /// </summary>
        ErrorFileAccess = ErrorFileIO + 1,
        /// <summary>
        /// full path es usually more than 256 characters
        /// </summary>
        ErrorFilePathLength = ErrorFileAccess + 1,
        /// <summary>
        /// failure in opening file
        /// </summary>
        ErrorFileOpen = ErrorFilePathLength + 1,
        /// <summary>
        /// no file
        /// </summary>
        ErrorFileNotFound = ErrorFileOpen + 1,
        /// <summary>
        /// it is not open the file except read-only mode
        /// </summary>
        ErrorFileNotOpen = ErrorFileNotFound + 1,
        /// <summary>
        /// not open the file with read-only mode
        /// </summary>
        ErrorFileReadOnly = ErrorFileNotOpen + 1,
        /// <summary>
        /// It is with write-protect
        /// </summary>
        ErrorFileLocked = ErrorFileReadOnly + 1,
        /// <summary>
        /// there is not enough space on the disk
        /// </summary>
        ErrorFreeDiskSpace = ErrorFileLocked + 1,
        /// <summary>
        /// perhaps the wrong key is set
        /// </summary>
        ErrorDecryptionFailure= ErrorFreeDiskSpace + 1,
        /// <summary>
        /// needs key
        /// </summary>
        ErrorPasswordNecessary = ErrorDecryptionFailure + 1,
        /// <summary>
        /// it is failed for the encrypt/decrypt processing of multimedia file with the CryptAPI
        /// </summary>
        ErrorCryptAPI = ErrorPasswordNecessary + 1,
        /// <summary>
        /// there is the file of a past save file name
        /// </summary>
        ErrorOverData = ErrorCryptAPI + 1,
		#endregion
		#region Audio
		/// <summary>
		///     Audio Recorder error default
		/// </summary>
		ErrorAudio = ErrorOverData + 1,

		/// <summary>
		///     Connect timeout
		/// </summary>
		ErrorTimeout = ErrorAudio + 1,

		/// <summary>
		///     License error
		/// </summary>
		ErrorLicense = ErrorTimeout + 1,

		/// <summary>
		///     not found device (may be device not connected to computer )
		/// </summary>
		ErrorNoDevice = ErrorLicense + 1,

		/// <summary>
		///     failure in getting param from device
		/// </summary>
		ErrorGetAnyData = ErrorNoDevice + 1,
		/// <summary>
		///     failure in setting param to device
		/// </summary>
		ErrorSetAnyData = ErrorGetAnyData + 1,
		/// <summary>
		///     try Encode now so that it is not in REC mode now
		/// </summary>
		ErrorNoAudioMode = ErrorSetAnyData + 1,
        /// <summary>
        /// between the starting point and the number of samples of the fetch for sound
        /// phrase that matches the pattern can not be found up to.
        /// </summary>
        ErrorUntilMatch = ErrorNoAudioMode + 1,
        /// <summary>
        /// Silent period length between the starting point and the number of samples of the fetch for sound
        /// without finding no silence period length when the phrase that match the pattern
        /// will not found until the number of samples from end of the point acquisition
        /// </summary>
        ErrorNoMatch = ErrorUntilMatch + 1,
        /// <summary>
        /// Failure in sending something to remote (BACQUEUE::Flush)
        /// </summary>
        ErrorFlush = ErrorNoMatch + 1,
        /// <summary>
        /// selected mode is not supported on current environment
        /// </summary>
        ErrorNoSupport = ErrorFlush + 1,
        /// <summary>
        /// Mode change started, but not ready to operate encode/decode(streaming in progress)
        /// </summary>
        ErrorModeChanging = ErrorNoSupport + 1,
        /// <summary>
        /// still ongoing synchronous command and asynchronous command may not be executed
        /// </summary>
        ErrorAsyncCommand = ErrorModeChanging + 1,
		#endregion
		#region Directory
		/// <summary>
		///     failure in access to directory
		/// </summary>
		ErrorDirectoryAccess = ErrorAsyncCommand + 1,
		/// <summary>
		///     failure in open directory because is not found directory
		/// </summary>
		ErrorDirectoryNotFound = ErrorDirectoryAccess + 1,
		/// <summary>
		///     directory name total length of zero, or a length greater than 259 characters
		/// </summary>
		ErrorDirectoryNameLength = ErrorDirectoryNotFound + 1,
		/// <summary>
		///     directory is already registered
		/// </summary>
		ErrorDirectoryIsRegisterd = ErrorDirectoryNameLength + 1,
		/// <summary>
		///     display name is already registered
		/// </summary>
		ErrorDisplayNameIsRegisterd = ErrorDirectoryIsRegisterd + 1,
		/// <summary>
		///     is not a local machine node name
		/// </summary>
		ErrorTargetIsNotLocalMachine = ErrorDisplayNameIsRegisterd + 1,
		/// <summary>
		///     Passed language setting is not correct
		/// </summary>
		ErrorInvalidLangSetting = ErrorTargetIsNotLocalMachine + 1,
        /// <summary>
        /// Error for Usage of an object which has already been deleted
        /// </summary>
        ErrorDisposed = ErrorInvalidLangSetting + 1,
        #endregion
        #region Status of jobs and records
        /// <summary>
        /// Record is in Playback.
        /// for Message : Cannot changed the transcription status of the dictation to "transcription in progress", because transcription is being opened.
        /// </summary>
        ErrorStatusTranscriptionInProgress = ErrorDisposed + 1,
        /// <summary>
        /// Record is pending for Transcription
        /// for Message : Cannot changed the transcription status of the dictation to "transcription pending", because transcription is being opened.
        /// </summary>
        ErrorStatusTranscriptionPending = ErrorStatusTranscriptionInProgress + 1,
        /// <summary>
        /// Record is completed Transcription
        /// for Message : Cannot changed the transcription status of the dictation to "transcription completed", because transcription is being opened.
        /// </summary>
        ErrorStatusTranscriptionFinished = ErrorStatusTranscriptionPending + 1,
        /// <summary>
        /// Voice-Recognition status is in progress
        /// for Message : Cannot changed the voice-recognition status of the dictation to "voice-recognition in progress", because voice-recognition is being opened.
        /// </summary>
        ErrorStatusVoiceRecognitionInProgress = ErrorStatusTranscriptionFinished + 1,
        /// <summary>
        /// Voice-Recognition status is pending
        /// for Message : Cannot changed the voice-recognition status of the dictation to "voice-recognition pending", because voice-recognition is being opened.
        /// </summary>
        ErrorStatusVoiceRecognitionPending = ErrorStatusVoiceRecognitionInProgress + 1,
        /// <summary>
        /// Voice-Recognition status is completed
        /// for Message : Cannot changed the voice-recognition status of the dictation to "voice-recognition completed", because voice-recognition is being opened.
        /// </summary>
        ErrorStatusVoiceRecognitionFinished = ErrorStatusVoiceRecognitionPending + 1,
        /// <summary>
        /// Voice-Recognition status is waiting to transfer from DSRecMix -> AcceptOnDemand
        /// in progress voice recognition. Please wait a seconds.
        /// </summary>
        ErrorStatusVoiceRecognitionWaiting = ErrorStatusVoiceRecognitionFinished + 1,
        #endregion

        /// <summary>
        /// The chain of +1 steps runs from Error = -100000 through every region above.
        /// ErrorStatusVoiceRecognitionWaiting is -99950, this member is -99949 and
        /// ErrorDownloadFileFromDevice is -99942. Every error is negative, while Success (and its
        /// alias True) is 0 and False is 1, so a sign test separates failures from the two
        /// non-error results. Inserting a member anywhere in the chain renumbers all later members,
        /// so new codes belong at the end.
        /// </summary>
        ErrorFileAnotherProcessUsing = ErrorStatusVoiceRecognitionWaiting + 1,
        ErrorFileNameIsRegisterd = ErrorFileAnotherProcessUsing + 1,
        ErrorFolderPathLength = ErrorFileNameIsRegisterd + 1,
        /// <summary>
        /// ErrorDeviceNotFound (-99946) is a different number from ErrorNoDevice (-99974), so a
        /// check for one code does not catch the other.
        /// </summary>
        ErrorDeviceNotFound = ErrorFolderPathLength + 1,
        ErrorRestoreOriginalFolderNotFound = ErrorDeviceNotFound + 1,
        ErrorMovingFile = ErrorRestoreOriginalFolderNotFound + 1,
        ErrorCantDeleteFile = ErrorMovingFile + 1,
        ErrorDownloadFileFromDevice = ErrorCantDeleteFile + 1,
    }
    #endregion

    #region list of class -- since 2017.02.22 for EMail
    /// <summary>
    /// Where a dictation item lives. LocalItem 0 and NetworkItem 1 are the core values and the
    /// aliases equal them. The further places take -1 and 2 to 6, so Unknown is the only negative
    /// value.
    /// </summary>
    public enum LocationStatus
    {
        LocalItem = 0, NetworkItem = 1,
        // other spellings of the 003 callers for the values above
        Local = LocalItem, Network = NetworkItem, NETWORK = NetworkItem, OnNetwork = NetworkItem,
        // further places the 003 callers name, numbered apart
        Unknown = -1, HasFile = 2, Online = 3, ReservationOffline = 4, Server = 5, ServerExInfo = 6
    }

	/// <summary>
	/// Commands a user can invoke on dictation items. After EditDictation = 0, the core commands
	/// have no explicit numbers, so each takes the previous value plus one: Convert is 10,
	/// MoveToFolder 14 and StartTranscription 19. Inserting a command among them renumbers every
	/// later command and its aliases.
	/// </summary>
	public enum MainCommand
	{
		EditDictation = 0,
		VoiceRecognition,
		Delete,
		Split,
		Properties,
		EditJobData,
		NewIndexMark,
		DeleteIndexMark,
		ViewAllIndexMark,
		Join,
		Convert,
		Export,
		Encrypt,
		Decrypt,
		MoveToFolder,
		CopyToFolder,
		SendDictationManually,
		UploadSelectedFiles,
		ChangeStatus,
		StartTranscription,

		// other spellings of the 003 FileOperationLib callers for the commands above
		Move = MoveToFolder,
		/// <summary>
		/// Each alias copies a core command's value, so Move, MOVE_FILE and MoveToFolder are all
		/// 14, and a switch can list only one of them as a case label.
		/// </summary>
		JobInfo = EditJobData,
		DNS = VoiceRecognition,
		SplitDictation = Split,
		Send = SendDictationManually,
		E_Edit = EditDictation,
		Edit = EditDictation,
		COPY_FILE = CopyToFolder,
		MOVE_FILE = MoveToFolder,
		EditStart = EditDictation,
		CONVERT = Convert,
		// further commands they name, numbered apart
		Cancel = 100,
		/// <summary>
		/// The further commands run from Cancel = 100 to ImportDictationFile = 133 with no gaps.
		/// They stay clear of the implicit 0 to 19 range unless that range grows to reach 100.
		/// </summary>
		HandleOverWork = 101,
		FileOpen = 102,
		Rename = 103,
		Memorandum = 104,
		Waves = 105,
		ChangingValidationSettings = 106,
		Browse = 107,
		Resume = 108,
		UnJoin = 109,
		RelocateTypistProfile = 110,
		Reproduce = 111,
		Correction = 112,
		OpenItem = 113,
		ReturnItem = 114,
		PlaybackVolume = 115,
		PlaybackMarker = 116,
		PlaybackAddMarker = 117,
		PlaybackClearMarker = 118,
		PlaybackInstruction = 119,
		PlaybackInfoGet = 120,
		PlaybackAddUndifinedToSet = 121,
		PlaybackCommandPanel = 122,
		PlaybackStartFastForward = 123,
		PlaybackStopFastForward = 124,
		PlaybackStartRewind = 125,
		PlaybackStopRewind = 126,
		AddPlaybackFileToMarkerSetFolder = 127,
		PlaybackSetCheckedOut = 128,
		RecognitionSetToRedictation = 129,
		TranscriptionSetCheckedOut = 130,
		PASTE = 131,
		BACKUP_FILE = 132,
		ImportDictationFile = 133,
	}
    #endregion

    /// <summary>
    /// Pairs a host name with a user name; EditJobHistory keeps one as its Editor. Both fields stay
    /// null until set through the two-argument constructor or the properties.
    /// </summary>
    [Serializable]
    public class UserInfo
    {
        #region private
        private string hostName;
        private string userName;
        #endregion

        public UserInfo()
        {
        }
        public UserInfo(string hostName, string userName)
        {
            this.hostName = hostName;
            this.userName = userName;
        }

        public string HostName
        {
            get { return this.hostName; }
            set { this.hostName = value; }
        }
        public string UserName
        {
            get { return this.userName; }
            set { this.userName = value; }
        }
    }

    /// <summary>
    /// One entry of a job's edit history: what happened (Kind), its broad category (Category), who
    /// did it (Editor), when (EditDate), and the values before and after. Because the class is
    /// marked Serializable, runtime formatters write its private fields by name, so renaming or
    /// retyping them changes the serialized form.
    /// </summary>
    [Serializable]
    public class EditJobHistory
    {
        #region private
        private JobKind jobKind;
        private HistoryKind category;
        private UserInfo editor;
        /// <summary>
        /// Starts at DateTime.MinValue, so an entry whose date was never set can be recognized by
        /// comparing EditDate with DateTime.MinValue.
        /// </summary>
        private DateTime editDate = DateTime.MinValue;
        /// <summary>
        /// The before, after and additional values are typed as object, so one entry type can hold
        /// any kind of change. Readers must know which runtime type was stored for a given Kind to
        /// cast it back.
        /// </summary>
        private object originalValue;
        private object afterValue;
        private object additionalValue;
        #endregion

        public EditJobHistory()
        {
        }

        #region edit job kind
        /// <summary>
        /// kind of edit jobs
        /// </summary>
        public enum JobKind
        {
            Unknown = 0,

            /// <summary>
            /// Kinds are grouped in numeric bands: 1100s for dictation lifecycle events, 1200s for
            /// transcription, 1300 for exported transcriptions, 1400s for voice recognition, 1500s
            /// for comments and 2000s for edited job properties. Unknown = 0 is the Kind of a
            /// freshly constructed entry, since jobKind has no initializer.
            /// </summary>
            DictationWasCreated = 1100,
            DictationWasPended = 1101,
            DictationWasCompleted = 1102,
            DictationWasDownloaded = 1103,
            DictationWasImported = 1104,
            DictationWasExported = 1105,
            DictationWasReviewed = 1106,
            DictationReviewWasPended = 1107,
            DictationReviewWasCompleted = 1108,
            DictationWasArchived = 1109,
            DictatonReadyForTyping = 1110,
            DictationWasSent = 1111,
            DictationWasTransferred = 1112,
            DictationWasReceived = 1113,
            DictationWasMovedToRecycleBox = 1114,
            DictatoinWasRestoredFromRecycleBox = 1115,

            TranscriptionistsWasAssigned = 1200,
            TypistDownloadedDictationForTranscription = 1201,
            TranscriptionWasStarted = 1202,
            TranscriptionWasPended = 1203,
            TranscriptionWasFinished = 1204,
            TranscriptionWasRejected = 1205,
            TranscriptionWasExported = 1206,

            ExportedTranscriptionWasFinished = 1300,

            VoiceRecognitionWasStarted = 1400,
            VoiceRecognitionWasPended = 1401,
            VoiceRecognitionWasFinished = 1402,

            CommentsWasAdded = 1500,
            CommentsWasChanged = 1501,

            PriorityWasChanged = 2000,
            PriorityLevelWasChanged = 2001,
            WriteProtectionWasChanged = 2002,
            ProcessStatusWasChanged = 2003,
            AuthorWasChanged = 2004,
            TranscriptionistsWasChanged = 2005,
            WorktypeWasChanged = 2006,
            OptionItemWasChanged = 2007,

            // other spellings of the 003 callers (DictationXML) for the kinds above
            None = Unknown,
            /// <summary>
            /// These aliases reuse the property-change numbers in the 2000s, so NewAuthorID ==
            /// AuthorWasChanged, both 2004.
            /// </summary>
            NewPriority = PriorityWasChanged,
            NewPriorityLevel = PriorityLevelWasChanged,
            NewProcessStatus = ProcessStatusWasChanged,
            NewAuthorID = AuthorWasChanged,
            NewTypistID = TranscriptionistsWasChanged,
            NewOptionItem = OptionItemWasChanged,
            // further kinds the 003 callers name, numbered apart
            NewLicenseID = 3000,
            /// <summary>
            /// Kinds with no core counterpart sit at 3000 and above, outside every band used above;
            /// To, Cc and Bcc take 3100 to 3102.
            /// </summary>
            NewVoiceRecognition = 3001,
            To = 3100,
            Cc = 3101,
            Bcc = 3102,

            // other spellings of the 003 FileOperationLib callers
            JobCreated = DictationWasCreated, CreateFile = DictationWasCreated,
            /// <summary>
            /// Several operation names collapse to one kind. The four delete spellings and
            /// MoveToTrash_OverTime all equal DictationWasMovedToRecycleBox (1114), so an entry
            /// recorded under any of them holds the same number.
            /// </summary>
            DELETE = DictationWasMovedToRecycleBox, DELETE_1 = DictationWasMovedToRecycleBox,
            Deleted = DictationWasMovedToRecycleBox, DICTATION_DELETED = DictationWasMovedToRecycleBox,
            MoveToTrash_OverTime = DictationWasMovedToRecycleBox,
            RECYCLE_RESTORE = DictatoinWasRestoredFromRecycleBox,
            ImportInWorkPC = DictationWasImported, GetFile = DictationWasDownloaded, MailReceive = DictationWasReceived,
            /// <summary>
            /// MOVE is an alias of DictationWasTransferred (1112), the same value as Transfer.
            /// </summary>
            Send = DictationWasSent, Transfer = DictationWasTransferred, MOVE = DictationWasTransferred,
            TranscriptionStart = TranscriptionWasStarted, TransPaused = TranscriptionWasPended, TransCompleted = TranscriptionWasFinished,
            Dictation_Start = VoiceRecognitionWasStarted, SpeechRecognition = VoiceRecognitionWasStarted,
            Dictation_End = VoiceRecognitionWasFinished, AbstractingFinished = VoiceRecognitionWasFinished,
            JobNote = CommentsWasChanged, JobPcAuthorID = AuthorWasChanged, JobPcPriorityLevel = PriorityLevelWasChanged,
            JobPcProcessStatus = ProcessStatusWasChanged, DictationProcess = ProcessStatusWasChanged,
            JobPriorityStatus = PriorityWasChanged, JobWorktype = WorktypeWasChanged, JobWorktypeItem = OptionItemWasChanged,
            LockItem = WriteProtectionWasChanged,
            // further kinds they name, numbered apart
            Dictation_Start_Failed = 3200, DICTATION_LOCATION = 3201, New = 3202, NewAndClose = 3203, NewAndEnd = 3204,
            /// <summary>
            /// These kinds form their own band at 3200 to 3206, so none of them equals a kind in
            /// the 3000 to 3102 range.
            /// </summary>
            EditAndClose = 3205, EditAndEnd = 3206,
        };
        #endregion

        #region edit history kind
        /// <summary>
        /// kind of edit history
        /// </summary>
        public enum HistoryKind
        {
            /// <summary>
            /// Unknown 0 is the Category of a new entry. ProcessChanged 1 and PropertyChanged 2 are
            /// the only other values, and every alias maps to one of the three.
            /// </summary>
            Unknown = 0,
            ProcessChanged = 1,
            PropertyChanged = 2,
            None = Unknown,	// DictationXML での呼び名
            // 003 FileOperationLib での呼び名: 項目の編集は PropertyChanged、それ以外の操作は ProcessChanged
            Normal = PropertyChanged, Edit = PropertyChanged, EditedFile = PropertyChanged, EditingHistory = PropertyChanged,
            /// <summary>
            /// Delete, Import and Speech all equal ProcessChanged (1), so a category test for
            /// ProcessChanged matches every one of these spellings.
            /// </summary>
            Operation = ProcessChanged, ACTION = ProcessChanged, COMMAND = ProcessChanged, SYSTEM = ProcessChanged,
            System = ProcessChanged, Delete = ProcessChanged, Dictation = ProcessChanged, Import = ProcessChanged,
            Speech = ProcessChanged, AutoDictation = ProcessChanged, ROUTING = ProcessChanged, LINKED = ProcessChanged,
            Other = ProcessChanged, CommitOnly = ProcessChanged,
        };
        #endregion

        #region  public property
        public JobKind Kind
        {
            get { return this.jobKind; }
            set { this.jobKind = value; }
        }
        public HistoryKind Category
        {
            get { return this.category; }
            set { this.category = value; }
        }
        public UserInfo Editor
        {
            get { return this.editor; }
            set { this.editor = value; }
        }
        public DateTime EditDate
        {
            get { return this.editDate; }
            set { this.editDate = value; }
        }
        public object OriginalValue
        {
            get { return this.originalValue; }
            set { this.originalValue = value; }
        }
        public object AfterValue
        {
            get { return this.afterValue; }
            set { this.afterValue = value; }
        }
        /// <summary>
        /// additional
        /// </summary>
        public object AdditionalValue
        {
            get { return this.additionalValue; }
            set { this.additionalValue = value; }
        }
        #endregion
    }

	/// <summary>
	/// Pairs where a reply gets encrypted with the password to use. With the parameterless
	/// constructor these are NoUse (0) and null; the two-argument constructor stores both values as
	/// given, with no checks.
	/// </summary>
	[Serializable]
	public class ReplyEncryption
	{
		public enum EncryptionPlace
		{
			/// <summary>
			/// NoUse, Routing and Folder are 0, 1 and 2 by declaration order. The extra places
			/// begin at User = 10, so a member added after Folder would take 3 and stay clear of
			/// them.
			/// </summary>
			NoUse,
			Routing,
			Folder,
			NoEncrypt = NoUse,	// TransferOperationExec での呼び名
			Invalid = NoUse,	// DictationXML での呼び名 (管理ファイルの 0/1/2)
			Robust = Routing,
			Secret = Folder,
			ReplyAndBack = Routing,	// 003 FileOperationLib での呼び名
			System = Folder,
			User = 10,
			WordFile = 11,
			SAVE = 12,
			OTHER = 13,
		};
		#region private
		EncryptionPlace encryptionType;
		string password;
		#endregion

		public ReplyEncryption()
		{
		}

		public ReplyEncryption(EncryptionPlace routingEncryption, string routingPassword)
		{
			encryptionType = routingEncryption;
			password = routingPassword;
		}

		public EncryptionPlace EncryptionType
		{
			get{ return this.encryptionType; }
			set{ this.encryptionType = value; }
		}

		public string Password
		{
			get{ return this.password; }
			set{ this.password = value; }
		}
	}

    /// <summary>
    /// Exception in sending email.
    /// </summary>
    [Serializable()]
    public class EMailException : Exception
    {
        #region constructor
        /// <summary>
        /// Each constructor only forwards to the matching Exception constructor, so Message and
        /// InnerException behave exactly as in Exception.
        /// </summary>
        public EMailException()
            : base()
        {
        }
        /// <summary>
        /// Initializes a new instance of the EMailException class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public EMailException(string message)
            : base(message)
        {
        }
        /// <summary>
        /// Initializes a new instance of the EMailException class with a specified error
        /// message and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public EMailException(string message, Exception innerException)
            : base(message, innerException)
        {

        }
        #endregion
    }

    /// <summary>
    /// One e-mail recipient: display name and address, plus an ID, address path, entry ID, address
    /// type and profile ID. Set parses a "Name (address)" string into DispName and Address, and Get
    /// rebuilds such a string. The equality operators compare only part of the fields.
    /// </summary>
    [Serializable()]
    public class EMailAddress
    {
        #region variables
        private string _dispName;
        private string _address;
        private uint _id;
        private string _addressPath;
        private byte[] _entryID;
        private string _type;
        private uint _uiProfileId;
        #endregion

        #region Constructor
        public EMailAddress()
	    {

	    }

        /// <summary>
        /// Copies every property of src, which must not be null. EntryID is a byte array, so the
        /// copy shares the same array object, and a change to its bytes shows in both instances.
        /// </summary>
        public EMailAddress(EMailAddress src)
        {
            this.DispName = src.DispName;
            this.Address = src.Address;
            this.ID = src.ID;
            this.AddressPath = src.AddressPath;
            this.AddressType = src.AddressType;
            this.EntryID = src.EntryID;
            this.ProfileID = src.ProfileID;
        }
	    #endregion

        #region EMailAddress public method
        /// <summary>
        /// Splits on '(' and treats the last piece as the address. "Ann (a@x)" gives the pieces
        /// "Ann " and "a@x)"; the address becomes "a@x", and DispName is everything before the last
        /// '(', which is "Ann " with its space. Without a '(' both fields take the whole string, so
        /// "b@y" is both DispName and Address. A null str throws NullReferenceException at Split.
        /// </summary>
        public void Set(String str)
        {
            String[] list = str.Split(new char[] { '(' });
            if (list.Length > 1)
            {
                // Trailing white space is dropped first, so "Ann (a@x) " still ends in ')' for the
                // next line to strip. TrimEnd(')') removes every trailing ')', so "x))" becomes
                // "x".
                String buf = list[list.Length - 1].TrimEnd();
                Address = buf.TrimEnd(new char[] { ')' });
                // Using LastIndexOf matches taking the last split piece: with "A (B) (c@d)" the
                // address is "c@d" and DispName is "A (B) ". For "(a@x)" DispName becomes the
                // empty string.
                DispName = str.Substring(0, str.LastIndexOf('('));
            }
            else
            {
                Address = str;
                DispName = str;
            }
        }
        /// <summary>
        /// Writes "DispName(Address)" with no space added; Set("Ann (a@x)") followed by Get()
        /// returns "Ann (a@x)" only because DispName kept its space. With a null or empty DispName
        /// it returns Address alone. After Set("b@y") it returns "b@y(b@y)", which Set parses back
        /// to the same two fields.
        /// </summary>
        public String Get()
        {
            if(DispName != null && DispName.Length > 0)
                return String.Format("{0}({1})", DispName, Address);
            return Address;
        }
        #endregion
        /// <summary>
        /// Returns DispName, which is null on a new instance and equals the whole input after Set
        /// on text without a '('.
        /// </summary>
        public override string ToString()
        {
            return this.DispName;
        }
        #region standard oparator
        /// <summary>
        /// Compares only DispName, Address, ID and AddressPath. EntryID, AddressType and ProfileID
        /// are ignored, so two recipients that differ only in those fields are equal. Both operands
        /// must be non-null, because their properties are read directly. Equals is not overridden,
        /// so List.Contains and IndexOf on EMailAddressList still compare references.
        /// </summary>
        public static bool operator == (EMailAddress a, EMailAddress b)
        {
            if(a.DispName != b.DispName)
                return false;

            if(a.Address != b.Address)
                return false;

            if(a.ID != b.ID)
                return false;

            if(a.AddressPath != b.AddressPath)
                return false;

            return true;
        }
        public static bool operator != (EMailAddress a, EMailAddress b)
        {
            return !(a == b);
        }
        #endregion

        #region property
        public string DispName
        {
            get
            {
                return _dispName;
            }
            set
            {
                _dispName = value;
            }
        }
        public string Address
        {
            get
            {
                return _address;
            }
            set
            {
                _address = value;
            }
        }

        public UInt32 ID
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        public string AddressPath
        {
            get
            {
                return _addressPath;
            }
            set
            {
                _addressPath = value;
            }
        }
        public Byte[] EntryID
        {
            get
            {
                return _entryID;
            }
            set
            {
                _entryID = value;
            }
        }
        public string AddressType
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }
        public UInt32 ProfileID
        {
            get
            {
                return _uiProfileId;
            }
            set
            {
                _uiProfileId = value;
            }
        }
        #endregion
    };

    /// <summary>
    /// A CollectionBase list of EMailAddress items, parsed from strings and joined back into them.
    /// The separator char (';' by default) is used by AddressCSV, NameCSV and Serialize.
    /// GetReceiverName always joins with ',' and SaveXML always with ';'.
    /// </summary>
    [Serializable()]
    public class EMailAddressList : System.Collections.CollectionBase
    {
        #region variables
        private Char _spritChar = ';';
        #endregion

        #region EMailAddressList public method
        /// <summary>
        /// Builds one address per non-empty string, each parsed by EMailAddress.Set. A null array
        /// gives an empty list; a null element throws NullReferenceException at str.Length.
        /// </summary>
        public EMailAddressList(String[] src)
	    {
	        if (src == null)
                return;
            foreach(string str in src)
            {
	            // Empty strings are dropped, so a trailing ';' in split input adds no blank
	            // recipient.
	            if(str.Length == 0)
	                continue;
                EMailAddress buf = new EMailAddress();
                buf.Set(str);
	            Add(buf);
            }
	    }

        /// <summary>
        /// Same parsing as the array constructor, for a List&lt;string&gt;: null gives an empty
        /// list and empty strings are skipped.
        /// </summary>
        public EMailAddressList(List<string> src)
        {
            if (src == null)
                return;
            foreach (string str in src)
            {
                if (str.Length == 0)
                    continue;
                EMailAddress buf = new EMailAddress();
                buf.Set(str);
                Add(buf);
            }
        }

        /// <summary>
        /// Deep copy: each address is rebuilt through the EMailAddress copy constructor, so the two
        /// lists change independently, apart from their shared EntryID arrays. A null source gives
        /// an empty list with the default ';' separator, which is how EMailData ends up with empty
        /// lists in place of null ones.
        /// </summary>
        public EMailAddressList(EMailAddressList srclist)
        {
            if (srclist == null)
                return;

            foreach(EMailAddress addr in srclist)
            {
	            EMailAddress buf = new EMailAddress(addr);
	            Add(buf);
            }
	        this.SpritChar = srclist.SpritChar;
        }

        public EMailAddressList()
        {
        }

        public EMailAddressList(char sprit)
        {
            _spritChar = sprit;
        }

        /// <summary>
        /// Returns the index of the new item as IList.Add reports it. No parsing or duplicate check
        /// is done, so the same address can appear twice.
        /// </summary>
        public Int32 Add(EMailAddress mailaddrs)
        {
            return List.Add(mailaddrs);
        }
        /// <summary>
        /// Takes each string verbatim as both Address and DispName, without Set's parsing and
        /// without skipping empty strings, so "Ann (a@x)" stays whole in both fields. A null array
        /// throws when the foreach starts.
        /// </summary>
        public void AddRange(String[] src)
        {
            foreach(string str in src)
            {
                EMailAddress addr = new EMailAddress();
                addr.Address = str;
                addr.DispName = str;
                this.Add(addr);
            }
        }

        /// <summary>
        /// Joins Address values with the separator: for "a@x" and "b@y" with ';' it returns
        /// "a@x;b@y". An empty list gives "".
        /// </summary>
        public String AddressCSV()
        {
            String str = "";
		    foreach(EMailAddress addr in this)
		    {
                // The first address is appended bare and each later one after _spritChar, which
                // keeps the separator off the front of the result.
                if((str.Length > 0))
                {
                    str += _spritChar;
                }
                str += addr.Address;
		    }
            return str;
        }

        /// <summary>
        /// Same joining as AddressCSV, but over DispName.
        /// </summary>
        public String NameCSV()
        {
            String str = "";
		    foreach(EMailAddress addr in this)
		    {
                if ((str.Length > 0))
                {
                    str += _spritChar;
                }
                str += addr.DispName;
		    }
            return str;
        }

        /// <summary>
        /// Joins display names with a fixed ',' whatever SpritChar holds; EMailData.GetReceiverName
        /// builds its summary from this.
        /// </summary>
        public string GetReceiverName()
        {
            String str = "";
            foreach(EMailAddress addr in this)
            {
                if((str.Length > 0))
                {
                    str += ',';
                }
                str += addr.DispName;
            }
            return str;
        }
        /// <summary>
        /// Joins the Get() forms with SpritChar: the entries Ann/a@x and b@y/b@y give "Ann
        /// (a@x);b@y(b@y)" with ';'. With a separator other than ';' or '\n', neither SplitString
        /// overload splits this result back apart.
        /// </summary>
        public String Serialize()
        {
            String str = "";
		    foreach(EMailAddress addr in this)
		    {
                if((str.Length > 0))
                {
                    str += _spritChar;
                }
                str += addr.Get();
		    }
            return str;
        }
		/// <summary>
		/// Like Serialize, but always uses ';', so the static SplitString splits its output at the
		/// same boundaries whatever SpritChar is, provided no name or address contains ';'.
		/// </summary>
		public String SaveXML()
		{
			String str = "";
			foreach(EMailAddress addr in this)
			{
				if(str.Length>0)
                    str += ';';
				str += addr.Get();
			}
			return str;
		}
		/// <summary>
		/// Returns a new List&lt;string&gt; of Address values in list order; changing it leaves
		/// this list untouched.
		/// </summary>
		public List<string> Address()
        {
			List<String> strlist = new List<string>();
            foreach(EMailAddress addr in this)
            {
				strlist.Add(addr.Address);
            }
            return strlist;
        }

        /// <summary>
        /// Typed indexer over the CollectionBase storage: get casts the item back to EMailAddress,
        /// and an index outside 0 to Count-1 throws ArgumentOutOfRangeException.
        /// </summary>
        public EMailAddress this[int index]
        {
            get
            {
                return (EMailAddress)this.List[index];
            }
            set
            {
                this.List[index] = value;
            }
        }
        #region public method
        /// <summary>
        /// Appends the parsed entries to whatever the list already holds. It splits on ';' and '\n'
        /// whatever spritChar is, and stores spritChar only as the separator for later joining. A
        /// null address throws NullReferenceException.
        /// </summary>
        public void SplitString(Char spritChar, String address)
        {
            string[] list = address.Split(new char[] { ';', '\n'});
            foreach(string str in list)
            {
	            if(str.Length == 0)
	                continue;
	            EMailAddress addr = new EMailAddress();
	            addr.Set(str);
                this.Add(addr);
            }
	        SpritChar = spritChar;
        }
        #endregion
        #region property
        /// <summary>
        /// Separator used by AddressCSV, NameCSV and Serialize; the copy constructor carries it
        /// over to the new list.
        /// </summary>
        public Char SpritChar
        {
            get
            {
                return _spritChar;
            }
            set
            {
                this._spritChar = value;
            }
        }
        #endregion // property
        #endregion // EMailAddressList public method

        /// <summary>
        /// Splits on ';' only and hands the pieces to the array constructor, so empty pieces are
        /// dropped and each piece is parsed by Set: "Ann (a@x);b@y;" gives two entries. The new
        /// list keeps the default ';' separator. A null string throws NullReferenceException.
        /// </summary>
        public static EMailAddressList SplitString(string address)
        {
            return new EMailAddressList(address.Split(new char[] { ';' }));
        }
    };


    /// <summary>
    /// Everything needed for one e-mail: profile ID and name, To, Cc and Bcc lists, sender,
    /// subject, body and a Guid. Each non-default constructor gives the object its own recipient
    /// lists; the parameterless one leaves all three null.
    /// </summary>
    [Serializable()]
    public class EMailData
    {
        #region variables
        private UInt32 profileID;
        private string profile;
        private EMailAddressList to;
        private EMailAddressList cc;
        private EMailAddressList bcc;
        private string from;
        private string subject;
        private string body;
        private Guid guid;
        #endregion

        #region Constructor
        public EMailData()
	    {

	    }

        /// <summary>
        /// src must be non-null. Its lists are deep-copied through the EMailAddressList copy
        /// constructor, and a null list in src becomes an empty list here.
        /// </summary>
        public EMailData(EMailData src)
        {
            this.profileID = src.ProfileID;
            this.profile = src.Profile;
            this.to = new EMailAddressList(src.To);
            this.cc = new EMailAddressList(src.Cc);
            this.bcc = new EMailAddressList(src.Bcc);
            this.from = src.From;
            this.subject = src.Subject;
            this.body = src.Body;
            this.guid = src.Guid;
        }

        /// <summary>
        /// The passed lists are copied rather than kept, so later changes to the caller's lists
        /// don't reach this message; null lists become empty lists.
        /// </summary>
        public EMailData(uint profileID, string profile, 
            EMailAddressList to, 
            EMailAddressList cc, 
            EMailAddressList bcc, 
            string from, 
            string subject, 
            string body,
            Guid guid)
        {
            this.profileID = profileID;
            this.profile = profile;
            this.to = new EMailAddressList(to);
            this.cc = new EMailAddressList(cc);
            this.bcc = new EMailAddressList(bcc);
            this.from = from;
            this.subject = subject;
            this.body = body;
            this.guid = guid;
        }

        /// <summary>
        /// Recipient strings are parsed by EMailAddress.Set, so "Ann (a@x)" becomes DispName "Ann "
        /// and Address "a@x". Null lists become empty lists and empty strings are skipped.
        /// </summary>
        public EMailData(uint profileID, string profile,
            List<string> to,
            List<string> cc,
            List<string> bcc,
            string from,
            string subject,
            string body,
            Guid guid)
        {
            this.profileID = profileID;
            this.profile = profile;
            this.to = new EMailAddressList(to);
            this.cc = new EMailAddressList(cc);
            this.bcc = new EMailAddressList(bcc);
            this.from = from;
            this.subject = subject;
            this.body = body;
            this.guid = guid;
        }
	    #endregion

        #region property
        public uint ProfileID
        {
            get { return this.profileID; }
            set { this.profileID = value; }
        }

        public string Profile
        {
            get { return this.profile; }
            set { this.profile = value; }
        }

        public EMailAddressList To
        {
            get {return this.to; }
            set { this.to = value; }
        }

        public EMailAddressList Cc
        {
	        get {return this.cc; }
	        set { this.cc = value; }
        }

        public EMailAddressList Bcc
        {
	        get {return this.bcc; }
	        set { this.bcc = value; }
        }

        public string From
        {
            get { return this.from; }
            set { this.from = value; }
        }

        public string Subject
        {
            get { return this.subject;}
            set { this.subject = value; }
        }

        public string Body
        {
            get { return this.body; }
            set { this.body = value; }
        }

        public Guid Guid
        {
            get { return this.guid; }
            set { this.guid = value; }
        }
        #endregion

        /// <summary>
        /// Builds a one-line recipient summary from display names. With To names Ann and Bob and Cc
        /// name Cy it returns "To:Ann,Bob;Cc:Cy". A null list, or one whose names join to "", adds
        /// nothing, so a message with only Cc gives "Cc:Cy".
        /// </summary>
        public string GetReceiverName()
        {
            string str = "";
            if(To != null)
            {
                string strto = To.GetReceiverName();
                if(strto.Length > 0)
                    str += ("To:" + strto);
            }
            if(Cc != null)
            {
                string strcc = Cc.GetReceiverName();
                if(strcc.Length > 0)
                {
                    // This check keeps ';' from leading the result when nothing came from To.
                    if(str.Length > 0)
                        str += ';';
                    str += ("Cc:" + strcc);
                }
            }
            if(Bcc != null)
            {
                string strbcc = Bcc.GetReceiverName();
                if(strbcc.Length > 0)
                {
                    if(str.Length > 0)
                        str += ';';
                    str += ("Bcc:" + strbcc);
                }
            }
            return str;
        }
    };
    #region FTPProfile
    /// <summary>
    /// One FTP destination, identified by Name and ID, with a separate Address. Set and Get touch
    /// only Name, and equality compares Name and ID.
    /// </summary>
    [Serializable()]
    public class FTPProfile
    {
        #region variables
        private string _name;
        private UInt32 _id;
        private string _address;
        #endregion

        #region Constructor

        public FTPProfile()
        {
        }

        public FTPProfile(uint id, string name)
        {
            Name = name;
            ID = id;
        }

        /// <summary>
        /// Copies Name and ID only, so Address on the copy starts null. src must be non-null.
        /// </summary>
        public FTPProfile(FTPProfile src)
        {
            Name = src.Name;
            ID = src.ID;
        }
        #endregion // Constructor

        #region FTPProfile public method
        /// <summary>
        /// Only Name changes; ID keeps its value, which is 0 on a new profile.
        /// </summary>
        public void Set(String str)
        {
            Name = str;
        }
        public String Get()
        {
            return Name;
        }
        #endregion // FTPProfile public method
        public override string ToString()
        {
            return this.Name;
        }
        #region standard oparator
        /// <summary>
        /// Two profiles are equal when both Name and ID match; Address is ignored. Both operands
        /// must be non-null. Equals is not overridden, so list lookups still compare references.
        /// </summary>
        public static bool operator ==(FTPProfile a, FTPProfile b)
        {
            if (a.Name != b.Name)
                return false;

            if (a.ID != b.ID)
                return false;

            return true;
        }
        public static bool operator !=(FTPProfile a, FTPProfile b)
        {
            return !(a == b);
        }
        #endregion

        #region property
        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        public UInt32 ID
        {
            get { return this._id; }
            set { this._id = value; }
        }

        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }
        #endregion
    };
    #endregion // FTPProfile

    #region FTPProfileList
    /// <summary>
    /// A CollectionBase list of FTPProfile items shaped like EMailAddressList. Each string is taken
    /// whole as a profile name, because FTPProfile.Set only stores Name.
    /// </summary>
    [Serializable()]
    public class FTPProfileList : System.Collections.CollectionBase
    {
        #region variables
        private Char _spritChar = ';';
        #endregion // variables

        #region Constructor

        public FTPProfileList()
        {
        }

        public FTPProfileList(char sprit)
        {
            _spritChar = sprit;
        }

        /// <summary>
        /// Single-name form: a null or empty name gives an empty list; otherwise the list holds one
        /// profile with ID 0.
        /// </summary>
        public FTPProfileList(string name)
        {
            if (String.IsNullOrEmpty(name))
                return;
            FTPProfile buf = new FTPProfile();
            buf.Set(name);
            Add(buf);
        }

        /// <summary>
        /// One profile per non-empty string. A null array gives an empty list, and a null element
        /// throws NullReferenceException.
        /// </summary>
        public FTPProfileList(string[] src)
        {
            if (src == null)
                return;
            foreach (string str in src)
            {
                if (str.Length == 0)
                    continue;
                FTPProfile buf = new FTPProfile();
                buf.Set(str);
                Add(buf);
            }
        }

        public FTPProfileList(List<string> src)
        {
            if (src == null)
                return;
            foreach (string str in src)
            {
                if (str.Length == 0)
                    continue;
                FTPProfile buf = new FTPProfile();
                buf.Set(str);
                Add(buf);
            }
        }

        /// <summary>
        /// Deep copy through the FTPProfile copy constructor, so names and IDs carry over but every
        /// Address starts null. A null source gives an empty list with separator ';'.
        /// </summary>
        public FTPProfileList(FTPProfileList srclist)
        {
            if (srclist == null)
                return;

            foreach (FTPProfile profile in srclist)
            {
                FTPProfile buf = new FTPProfile(profile);
                Add(buf);
            }
            this.SpritChar = srclist.SpritChar;
        }
        #endregion // Constructor

        #region FTPProfileList public method
        public Int32 Add(FTPProfile profile)
        {
            return List.Add(profile);
        }
        public void AddRange(String[] src)
        {
            foreach (string str in src)
            {
                FTPProfile profile = new FTPProfile();
                profile.Name = str;
                this.Add(profile);
            }
        }

        /// <summary>
        /// Joins profile Name values, not Address values, so it returns the same text as NameCSV:
        /// "up" and "down" with ';' give "up;down" from both.
        /// </summary>
        public String AddressCSV()
        {
            String str = "";
            foreach (FTPProfile profile in this)
            {
                if ((str.Length > 0))
                {
                    str += _spritChar;
                }
                str += profile.Name;
            }
            return str;
        }

        public String NameCSV()
        {
            String str = "";
            foreach (FTPProfile profile in this)
            {
                if ((str.Length > 0))
                {
                    str += _spritChar;
                }
                str += profile.Name;
            }
            return str;
        }

        /// <summary>
        /// Joins the Get() results, which are names, with SpritChar; with the default separator
        /// this matches NameCSV and SaveXML.
        /// </summary>
        public String Serialize()
        {
            String str = "";
            foreach (FTPProfile profile in this)
            {
                if ((str.Length > 0))
                {
                    str += _spritChar;
                }
                str += profile.Get();
            }
            return str;
        }
        /// <summary>
        /// Always joins with ';' whatever SpritChar holds, so the static SplitString splits this
        /// output back into the same names.
        /// </summary>
        public String SaveXML()
        {
            String str = "";
            foreach (FTPProfile profile in this)
            {
                if (str.Length > 0)
                    str += ';';
                str += profile.Get();
            }
            return str;
        }
        public List<string> Names()
        {
            List<String> strlist = new List<string>();
            foreach (FTPProfile profile in this)
            {
                strlist.Add(profile.Name);
            }
            return strlist;
        }

        public FTPProfile this[int index]
        {
            get
            {
                return (FTPProfile)this.List[index];
            }
            set
            {
                this.List[index] = value;
            }
        }
        #endregion // FTPProfileList public method

        #region public method
        /// <summary>
        /// Appends to the existing entries. It splits on ';' and '\n' regardless of spritChar,
        /// which is stored only for later joining.
        /// </summary>
        public void SplitString(Char spritChar, String profiles)
        {
            string[] list = profiles.Split(new char[] { ';', '\n' });
            foreach (string str in list)
            {
                if (str.Length == 0)
                    continue;
                FTPProfile profile = new FTPProfile();
                profile.Set(str);
                this.Add(profile);
            }
            SpritChar = spritChar;
        }
        #endregion // public method
        #region property
        public Char SpritChar
        {
            get
            {
                return _spritChar;
            }
            set
            {
                this._spritChar = value;
            }
        }
        #endregion // property

        /// <summary>
        /// Splits on ';' only and skips empty pieces, so "up;;down" gives two profiles, both with
        /// ID 0.
        /// </summary>
        public static FTPProfileList SplitString(string profiles)
        {
            return new FTPProfileList(profiles.Split(new char[] { ';' }));
        }
    };
    #endregion // FTPProfileList

    #region FTPData
    /// <summary>
    /// FTP delivery settings held as a list of profiles. ProfileID and Profile read and write
    /// Profiles[0], and they create a one-item list when there is no first profile.
    /// </summary>
    [Serializable()]
    public class FTPData
    {
        #region variables
        /// <summary>
        /// Initialized here, so a parameterless FTPData has an empty, non-null list, and the (uint,
        /// string) constructor can add to it directly.
        /// </summary>
        private FTPProfileList profiles = new FTPProfileList();
        #endregion

        #region Constructor
        public FTPData()
	    {
	    }

        /// <summary>
        /// src must be non-null. Its profiles are copied by the FTPProfileList copy constructor, so
        /// Address values are not carried over, and a null src.Profiles gives an empty list.
        /// </summary>
        public FTPData(FTPData src)
        {
            Profiles = new FTPProfileList(src.Profiles);
        }

        public FTPData(uint profileID, string profile)
        {
            Profiles.Add(new FTPProfile(profileID, profile));
        }
	    #endregion

        #region property
        /// <summary>
        /// Returns Profiles[0].ID, or 0 when the list is null or empty; no other profile is read.
        /// </summary>
        public UInt32 ProfileID
        {
            get
            {
                if (Profiles != null && Profiles.Count > 0)
                    return Profiles[0].ID;
                return 0;
            }
            // On a null or empty list, this replaces the list with a new one holding a single
            // profile with this ID and a null name. Example: on a new FTPData, ProfileID = 5
            // followed by Profile = "up" leaves one profile named up with ID 5.
            set
            {
                if (Profiles != null && Profiles.Count > 0)
                    Profiles[0].ID = value;
                else
                {
                    Profiles = new FTPProfileList();
                    Profiles.Add(new FTPProfile(value, null));
                }
            }
        }

        /// <summary>
        /// Returns Profiles[0].Name, or null when there is no first profile. Setting on a null or
        /// empty list creates one profile with ID 0 and this name.
        /// </summary>
        public string Profile
        {
            get
            {
                if (Profiles != null && Profiles.Count > 0)
                    return Profiles[0].Name;
                return null;
            }
            set
            {
                if (Profiles != null && Profiles.Count > 0)
                    Profiles[0].Name = value;
                else
                {
                    Profiles = new FTPProfileList();
                    Profiles.Add(new FTPProfile(0, value));
                }
            }
        }

        public FTPProfileList Profiles
        {
            get { return profiles; }
            set { profiles = value; }
        }
        #endregion
    };

    /// <summary>
    /// One delivery of dictation files: e-mail or FTP settings, a date, the folder the files come
    /// from and a failure flag.
    /// </summary>
    [Serializable()]
    public class Delivery
    {
        #region variables
        private EMailData emailData;
        private FTPData ftpData;
        private DateTime delivDate;
        private string sourceFolderPath;
        /// <summary>
        /// False until a caller sets Failed; no code in this class sets it.
        /// </summary>
        private bool failed;
        #endregion


        #region Constructor
        public Delivery()
	    {
	    }

        /// <summary>
        /// Stores both settings as given, so this constructor can leave both EMail and FTP
        /// non-null. The objects are kept, not copied, so the caller's later changes show here.
        /// </summary>
        public Delivery(EMailData emailData, FTPData ftpData, DateTime delivDate, string sourceFolderPath)
        {
            this.emailData = emailData;
            this.ftpData = ftpData;
            this.delivDate = delivDate;
            this.sourceFolderPath = sourceFolderPath;
        }
	    #endregion

        #region property
        public EMailData EMail
        {
            get { return emailData; }
            // Assigning a non-null EMailData clears FTP, so after the assignment at most one
            // transport is set. Assigning null clears EMail only and leaves FTP as it was.
            set { if(null != (emailData = value)) ftpData = null; }
        }

        public FTPData FTP
        {
            get { return ftpData; }
            // Mirror of EMail: a non-null FTPData clears EMail, while assigning null clears only
            // FTP.
            set { if(null != (ftpData = value)) emailData = null; }
        }

        public DateTime DelivDate
        {
            get { return delivDate; }
            set { delivDate = value; }
        }

        public string SourceFolderPath
        {
            get { return sourceFolderPath; }
            set { sourceFolderPath = value; }
        }

        public bool Failed
        {
            get { return failed; }
            set { failed = value; }
        }

        #endregion // property
    }
    #endregion //Delivery

	/// <summary>
	/// OnlySet is 1 and AllSet is 2 by declaration order. No member is 0, so default(UpdateOption),
	/// such as an unset field, matches neither name.
	/// </summary>
	public enum UpdateOption
	{
		OnlySet = 1,
		AllSet
	};
}

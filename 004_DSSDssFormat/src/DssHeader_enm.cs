namespace DSS.DssFormat
{
    /// <summary>
    /// Recorder ID
    /// </summary>
    public enum DssLicenseID
    {
        /// <summary>
        /// Unknown is 0, so a default-valued field reads as Unknown.
        /// </summary>
        Unknown,
        Olympus,
        Philips,
        Grundig,

        // other spellings of the 003 callers: the suite maker's own licence id, and licence kinds numbered apart
        MINOZA = 1,
        Normal = 1,
        DS1 = 101, DS2 = 102, DS3 = 103, DSS = 104,
        DESKTOP = 111, LIGHT = 112, PRO = 113, TEST = 114,
        LicenseFree = 120,
    }

    /// <summary>
    /// Object word of header
    /// </summary>
    public enum DssObjectWord
    {
        Unknown,
        Dictation,
        VoiceMessage,

        // other spellings of the 003 callers
        None = Unknown,
        A = 101,
    }

    /// <summary>
    /// Process word of header
    /// </summary>
    public enum DssProcessWord
    {
        None,
        Recording,
        Playback,
        Transcription,
        Recognition,
        Archive,

        // other spellings of the 003 callers
        Unprocessed = None, PROCESS_UNREAD = None,
        RecorderSending = 101, Sending = 102, Erasing = 103,
    }

    /// <summary>
    /// Status word of header
    /// </summary>
    public enum DssStatusWord
    {
        None,
        Pending,
        Inprogress,
        Interrupted,
        Finished,

        // other spellings of the 003 callers, numbered apart
        Link = 101, ProofreadingWait = 102, ProofreadingOver = 103, ProofreadingEnd = 104,
        WorkingFile = 105, Copied = 106, STATUS_ARRIVED_CFPROCESSED = 107,
    }

    /// <summary>
    /// Quality of audio
    /// </summary>
    public enum DssQuality
    {
        /// <summary>
        /// Gaps are deliberate: DSS qualities use 1 to 6 and WMA qualities start at 101, so the
        /// numeric value also tells the codec family.
        /// </summary>
        Unknown,
        
        /// <summary>
        /// Each _SCVA value directly follows its plain quality, e.g. SP 1 and SP_SCVA 2.
        /// </summary>
        SP      = 1,
        SP_SCVA = 2,
        LP      = 3,
        LP_SCVA = 4,
        QP      = 5,
        QP_SCVA = 6,

        WmaLP   = 101,
        WmaSP   = 102,
        WmaHQ   = 103,
        WmaXQ   = 104,
        WmaSLP  = 105,
        WmaSSP  = 106,
        WmaSHQ  = 107,
        WmaSXQ  = 108,

        // other spellings of the 003 callers for the values above
        Standard = SP,
        DS2_SP   = SP,
        DS2_LP   = LP,
        High     = QP,
        // further qualities the 003 callers name (DS2 and DSS Pro modes), numbered apart
        StandardSP         = 201,
        HighQulity_LP      = 202,
        HighQuality_QP     = 203,
        MonoHighQuality_LP = 204,
        MonoHighQuality_QP = 205,
        Chmode             = 206,
        DSS_QP_P12         = 211,
        DSS_QP_P21         = 212,
        DSS_QP_P24         = 213,
        DSS_QP_SP12        = 214,
        DSS_QP_SP21        = 215,
        DSS_QP_SP24        = 216,
        DSS_PCC            = 217,
        DSS_PCC_SP         = 218,
    }

    /// <summary>
    /// Priority status of header
    /// </summary>
    public enum DssPriorityStatus
    {
        Normal,
        High,

        // other spellings of the 003 callers
        NORMAL = Normal, None = Normal,
        HIGH = High, Priority = High, URGENT = High, Before = High,
    }

    /// <summary>
    /// File status of header
    /// </summary>
    public enum DssStatus
    {
        None,
        AuthorDownload,
        TypistDownload,
        RemoteDictation,
        AuthorImport,
        TypistImport,
        Send
    }

    /// <summary>
    /// File attribute
    /// </summary>
    public enum DssAttributeFlag
    {
        WriteEnable,
        ReadOnly,

        // other spellings of the 003 callers
        None = WriteEnable, Normal = WriteEnable, Unlocked = WriteEnable, UNLOCKED = WriteEnable, NoLock = WriteEnable,
        Locked = ReadOnly, LOCKED = ReadOnly, Lock = ReadOnly, READONLY = ReadOnly, MSAttrROFlag = ReadOnly,
    }

    /// <summary>
    /// Encrypt status
    /// </summary>
    public enum DssEncryptStatus
    {
        NotEncrypted,
        Encrypt,

        // other spellings of the 003 callers
        NONE = NotEncrypted, OFF = NotEncrypted,
        Encrypted = Encrypt, ON = Encrypt,
    }

    /// <summary>
    /// File format
    /// </summary>
    public enum DssFileFormat
    {
        Unknown,

        Dss,
        DssPro,
        WmaDss,
        WmaDRM,
        Wma,
        Mp3,
        Wav,

        /// <summary>
        /// Audio is not a file type read from a header; it is used only for audio conversion.
        /// </summary>
        Audio,          // for audio converting function,

        // other spellings of the 003 callers for the formats above
        None = Unknown, NONE = Unknown, UNKNOWN = Unknown, NON = Unknown, NoData = Unknown,
        DSS = Dss, SP = Dss, LP = Dss,
        DS2 = DssPro, Ds2 = DssPro, DSS_PRO = DssPro, Pro = DssPro,
        WMA = Wma, MP3 = Mp3, WAV = Wav, WAVE = Wav, PCM = Wav,
        // further formats the 003 callers name, numbered apart
        DS2_Protected = 101, PROTECTED_DS2 = DS2_Protected, DS2_SonyDPTRecorder = 102, PROTECTED_WAVE = 103,
        WMA_EX = 104, Stereo_32 = 105, Mono_32 = 106, DS1 = 107, ITC = 108, IMBKG = 109, IMD = 110,
        EarthWorks = 111, DCT = 112, TEXT = 113, DUP = 114,
    }

    /// <summary>
    /// Result codes from DssHeader
    /// </summary>
    public enum DssHeaderResult
    {
        /// <summary>
        /// Success must stay 0 and the order must stay fixed, since native result codes map to
        /// these members by position.
        /// </summary>
        Success,
        ErrorFail,
        ErrorInvalidAudio,
        ErrorInvalidParam,
        ErrorFileNotFound,
        ErrorFileBroken,
        ErrorFileOpenFailed,
        ErrorWriteFault,
        ErrorReadFault,
        ErrorReadOnly,
        ErrorLockedFile,
        ErrorNoDiskSpace,
        ErrorFileIO,
        ErrorNoHeader,
        ErrorNoOptionalHeader,
        ErrorOtherLicenseHeader,
        ErrorNoData,
        ErrorHeaderParam,
        ErrorNotInserted,
        ErrorNotDeleted,
        ErrorBufferOver,
        ErrorHasDRMWma,
        ErrorInvalidWmafile,
        ErrorNotSupport,
        ErrorEncrypted,
        ErrorDecrypt,
        ErrorInvalidPassword,
        ErrorMemAlloc,

        // other spellings of the 003 callers for the results above
        SUCCESS = Success, E_SUCCESS = Success, OK = Success, DSS_SUCCESS = Success, E_SYNC_SUCCESS = Success, NONE = Success,
        DSS_FAILED = ErrorFail, INVALID_PASSWORD = ErrorInvalidPassword, E_INVALID_API_USE = ErrorInvalidParam,
        FileOpenFailed = ErrorFileOpenFailed, CannotReadWrite = ErrorFileIO, InvalidHeaderFormat = ErrorNoHeader,
        InvalidIDLength = ErrorHeaderParam,
        // further results the 003 callers name, numbered apart
        ErrorProtect = 101, HandleNotCreated = 102, SetHandleFailure = 103, GetHandleFailure = 104,
        InternalFileAccessFailure = 105, E_FAIL_BECAUSE_FINISHED_WHAT_END = 106, E_FAIL_BECAUSE_FINISHED_WHAT_AOLUS2_END = 107,
        E_FAIL_BECAUSE_NOT_PROCESSING_WHAT_AOLUS2_END = 108, E_FAIL_BECAUSE_INVALID_INDEXMARK = 109,
    }
}

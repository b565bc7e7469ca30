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
        Grundig
    }

    /// <summary>
    /// Object word of header
    /// </summary>
    public enum DssObjectWord
    {
        Unknown,
        Dictation,
        VoiceMessage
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
        Archive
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
        Finished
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
    }

    /// <summary>
    /// Priority status of header
    /// </summary>
    public enum DssPriorityStatus
    {
        Normal,
        High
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
    }

    /// <summary>
    /// Encrypt status
    /// </summary>
    public enum DssEncryptStatus
    {
        NotEncrypted,
        Encrypt,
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
        Audio,          // for audio converting function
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
    }
}

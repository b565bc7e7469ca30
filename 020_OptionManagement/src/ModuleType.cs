namespace OptionManagement
{
    /// <summary>
    /// Codes 1 to 4 name the module. There is no zero member.
    /// </summary>
    public enum ModuleType
    {
        typeDM = 0x0001,	// DM
        typeTM = 0x0002,	// TM
        typeMT = 0x0003,	// MT
        typeNotification = 0x0004,	// Notification
        // the callers' spellings of the same modules
        DictationModule = typeDM,
        Dictation = typeDM,
        ModuleTypeDicatation = typeDM,
        DMModule = typeDM,
        DictWnd = typeDM,
        TranscriptionModule = typeTM,
        Transcription = typeTM,
        TRANSCRIPTION = typeTM,
        TMModule = typeTM,
        SCMModule = typeMT,
        DSSPlayerPro = typeDM,	// TransferOperationPath (DM)
        DigitalScopePro = typeTM	// TransferOperationPath (TM)
    }
}

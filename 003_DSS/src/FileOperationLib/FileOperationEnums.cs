using System.Windows.Forms;

namespace DSS.FileOperationLib
{
    /// <summary>
    /// Xe\Ɏgpڑԕ\񋓌^
    /// </summary>
    public enum DSSLicenseIDCheck
    {
        /// <summary>
        /// None
        /// </summary>
        None,
        /// <summary>
        /// ݻ襲Ă
        /// </summary>
        NoCheck = None,
        /// <summary>
        /// ݻްq[̈q`FbNꂽ
        /// </summary>
        MinozaOnly,
    }

    /// <summary>
    /// hbOh}ŐLLəԂ񋓌^B
    /// </summary>
    public enum CopyEffect
    {
        /// <summary>Ȃ</summary>
        EFFECT_COPY,
        /// <summary>ړ</summary>
        EFFECT_MOVE,
        /// <summary>s</summary>
        EFFECT_NONE,
    }

    /// <summary>
    /// IXLҊǒɔs񓯊^Rǂ񋓌^
    /// </summary>
    public enum AsyncCommand
    {
        /// <summary>ݒ|</summary>
        Unknown,
        // other spelling of the callers
        NONE = Unknown,
        /// <summary>dictation.xml폜</summary>
        DeleteDictation,
        /// <summary>worktype.xml폜</summary>
        DeleteDocument,
        /// <summary>tH_폜</summary>
        DeleteFolder,
        /// <summary>t@Capitain̎捞</summary>
        ImportFile,
        ExportDictationFile,
        ExportDocumentFile,
        /// <summary>\t</summary>
        PasteFile,
        /// <summary>hDh.</summary>
        FileDrop,
        /// <summary>@bMR[h̎work\MEֈړ</summary>
        UploadToDevice,
        /// <summary>@bMCL@bMȲڰĂtH_oowork\M擾</summary>
        DownloadFromDevice,
        /// <summary>؂肵work\Mꗗgw擾</summary>
        DownloadFilesFromDevice,
        /// <summary>work\MꗗŁAݒłƃAEgN擾</summary>
        AutoDownloadFromDevice,
        /// <summary>^Äie</summary>
        DoEncryptDictationFile,
        DoEncryptDocumentFile,
        /// <summary>^Ä</summary>
        DoDecryptDictationFile,
        DoDecryptDocumentFile,
        /// <summary>^R</summary>
        JoinDictation,
        /// <summary>^R</summary>
        SplitDictation,
        /// <summary>^</summary>
        ConvertDictation,
        /// <summary>F؎s</summary>
        StartDNS,
		StartDNSforTraining,
		/// <summary>Lڑԕ</summary>
		RestorationNetwokStatus,
    }

    /// <summary>
    /// IXLҊǒɔIXǂ񋓌^
    /// </summary>
    public enum DeviceFolderChangedOption
    {
        /// <summary>ݒ</summary>
        Unknown,
        /// <summary>t@CǉB</summary>
        ADD_FILE,
        /// <summary>t@C폜B</summary>
        REMOVE_FILE,
        /// <summary>t@CύX</summary>
        CHANGE_FILE,
    }

    /// <summary>
    /// IXŕω錿}NConst^
    /// </summary>
    internal enum ChangeFolderAttribute
    {
        /// <summary>None</summary>
        None,
        /// <summary>L</summary>
        Enabled,
        /// <summary>Í</summary>
        Encryption,
        /// <summary>Ȱ</summary>
        Password,
        /// <summary>LL</summary>
        Ownership,
        SupportDocument,
        /// <summary>ٰ۰Ģ</summary>
        AutoDownload,
        /// <summary>`F</summary>
        FormatConversion,
        /// <summary>[</summary>
        EMail,
        /// <summary>\[</summary>
        EMailAlternative,
        /// <summary>FTP</summary>
        FTP,
        /// <summary>֕\FTP</summary>
        FTPAlternative,
        /// <summary>E</summary>
        Notification,
        /// <summary>ޯ_</summary>
        Backup,
        Cleaning,
        /// <summary>Pr[g</summary>
        Purge,
        /// <summary>tH_̌Q</summary>
        SyncFolderName,
		/// <summary>Í`</summary>
		EncryptionFormat,
    }

    /// <summary>
    /// IXŎsꂽ폜ʂ񋓌^B
    /// </summary>
    internal enum CleanResult
    {
		/// <summary>폜</summary>
		Success,			// 폜
		/// <summary>폜s</summary>
		Fail,				// 폜s(eCvEG[EftHggĂȂƂ)
		/// <summary>ݻձ</summary>
		AccessFailed,		// ݻձsF؎s
    }
 }

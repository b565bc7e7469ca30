using DSS.UpdateManagerLibrary;


namespace UpdateManager
{
    /// <summary>
    /// Management mode
    /// </summary>
    public enum ManagementMode : int
    {
        /// <summary>
        /// Values are set explicitly. SCP jumps to 10, so the range is not contiguous and must not
        /// be treated as an index.
        /// </summary>
        IndividualSettings = 0, // Individual settings
        AllUserSettings = 1, // All User Settings
        SCP = 10, // SCP
    }

    /// <summary>
    /// Proxy setting
    /// </summary>
    public enum Proxy : int
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 matches no named member.
        /// </summary>
        InternatExplorer = 1, // Utilizing Internet Explorer Proxy settings
        NotProxy = 2, // Not using Proxy 
        SprcifiedProxy = 3, // Proxy
    }

    /// <summary>
    ///Source of the profile 
    /// </summary>
    public enum ProfileSource : int
    {
        /// <summary>
        /// Error is 0, so an uninitialised ProfileSource reads as Error.
        /// </summary>
        Error = 0,
        DSSPrayerProDM = 1,
        DSSPrayerProTM = 2,
        DSSPrayerStdDM = 3,
        DSSPrayerStdTM = 4,
    }

    /// <summary>
    /// Download 
    /// </summary>
    /// <param name="info"></param>
    /// <param name="language"></param>
    /// <param name="descriptionFilePath"></param>
    /// <param name="styleSheetFilePath"></param>
    /// <returns></returns>
    public delegate bool DownloadConfimEventHandler(ModuleInformation info, string language, string descriptionFilePath, string styleSheetFilePath);

    /// <param name="isSoftware"></param>
    /// <param name="autoCheck"></param>
    public delegate void DownloadNothingEventHandler(bool isSoftware, bool autoCheck);

    /// <param name="hash"></param>
    public delegate void ModuleDeletedEventHandler(string hash);
}

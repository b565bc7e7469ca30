namespace DSS.UtilityLib
{
    /// <summary>
    /// AppEnvironment.GetFolderPath のフォルダ。MinozaShared 以外は CSIDL の値そのもの。
    /// </summary>
    public enum SpecialFolderEx
    {
        AppData = 0x001A,
        LocalAppData = 0x001C,
        CommonAppData = 0x0023,
        ProgramFiles = 0x0026,
        ProgramFilesCommon = 0x002B,
        ProgramFilesCommonX86 = 0x002C,
        CommonDocuments = 0x002E,

        /// <summary>
        /// Common Files\Minoza Shared (CSIDL ではない)
        /// </summary>
        MinozaShared = 0x10000
    }
}

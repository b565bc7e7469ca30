namespace DSS.UtilityLib
{
    /// <summary>
    /// OpenFileMapping / MapViewOfFile のアクセス権。
    /// </summary>
    public enum FILEMAPPING_ACCESS : uint
    {
        COPY = 0x0001,
        WRITE = 0x0002,
        READ = 0x0004,
        ALL_ACCESS = 0x000F001F
    }
}

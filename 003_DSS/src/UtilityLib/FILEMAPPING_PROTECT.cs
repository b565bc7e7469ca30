/*
 * Page protection passed as flProtect to Win32.CreateFileMapping: read-only, read-write or
 * copy-on-write.
 */
namespace DSS.UtilityLib
{
    /// <summary>
    /// CreateFileMapping のページ保護。
    /// </summary>
    public enum FILEMAPPING_PROTECT : uint
    {
        PAGE_READONLY = 0x02,
        PAGE_READWRITE = 0x04,
        PAGE_WRITECOPY = 0x08
    }
}

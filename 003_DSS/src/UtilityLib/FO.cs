/*
 * Operation codes for SHFILEOPSTRUCT.wFunc; exactly one is chosen per call.
 */
namespace DSS.UtilityLib
{
    /// <summary>
    /// SHFileOperation の操作。
    /// </summary>
    public enum FO : uint
    {
        MOVE = 0x0001,
        COPY = 0x0002,
        DELETE = 0x0003,
        RENAME = 0x0004
    }
}

/*
 * Platform ids as a uint enum, matching the DWORD dwPlatformId field.
 */
namespace DSS.UtilityLib
{
    /// <summary>
    /// OSVERSIONINFOEX.dwPlatformId の値。
    /// </summary>
    public enum VER_PLATFORM : uint
    {
        WIN32s = 0,
        WIN32_WINDOWS = 1,
        WIN32_NT = 2
    }
}

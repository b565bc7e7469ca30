/*
 * Index values passed to Win32.GetSystemMetrics.
 */
namespace DSS.UtilityLib
{
    /// <summary>
    /// GetSystemMetrics の番号。
    /// </summary>
    public static class SystemMetrics
    {
        public const int SM_SERVERR2 = 89;
        public const int SM_REMOTESESSION = 0x1000;
    }
}

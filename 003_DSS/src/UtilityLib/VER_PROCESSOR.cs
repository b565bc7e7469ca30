/*
 * Values of SYSTEM_INFO.wProcessorArchitecture; UNKNOWN is the all-ones ushort.
 */
namespace DSS.UtilityLib
{
    /// <summary>
    /// SYSTEM_INFO.wProcessorArchitecture の値。
    /// </summary>
    public enum VER_PROCESSOR : ushort
    {
        INTEL = 0,
        IA64 = 6,
        AMD64 = 9,
        UNKNOWN = 0xFFFF
    }
}

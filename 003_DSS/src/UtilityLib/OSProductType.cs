/*
 * Byte values of OSVERSIONINFOEX.wProductType, typed as byte to match that field.
 */
namespace DSS.UtilityLib
{
    /// <summary>
    /// OSVERSIONINFOEX.wProductType の値。
    /// </summary>
    public enum OSProductType : byte
    {
        Workstation = 1,
        DomainController = 2,
        Server = 3
    }
}

/*
 * Packs the OS kind, the service pack level and 64-bit-ness into one int.
 */
using System;

namespace DSS.UtilityLib
{
    /// <summary>
    /// OS のバージョン。下位 8 ビットが種類、SPn は 8 ビット目から、x64 はフラグ。
    /// 例 OSVersion.WindowsXP | OSVersion.SP2 | OSVersion.x64
    /// </summary>
    [Flags]
    public enum OSVersion
    {
        Unknown = 0,
        Windows31 = 1,
        Windows95 = 2,
        Windows95OSR2 = 3,
        Windows95OSR25 = 4,
        Windows98 = 5,
        Windows98SE = 6,
        WindowsMe = 7,
        WindowsNT3 = 8,
        WindowsNT4 = 9,
        Windows2000 = 10,
        WindowsXP = 11,
        WindowsServer2003 = 12,
        WindowsServer2003R2 = 13,
        WindowsVista = 14,
        WindowsServerLonghorn = 15,

        /// <summary>
        /// The SP values start at bit 8. For example, WindowsXP | SP2 is 11 + 512; (value &gt;&gt;
        /// 8) &amp; 0xFF gives 2.
        /// </summary>
        SP1 = 1 << 8,
        SP2 = 2 << 8,
        SP3 = 3 << 8,
        SP4 = 4 << 8,
        SP5 = 5 << 8,
        SP6 = 6 << 8,
        SP7 = 7 << 8,
        SP8 = 8 << 8,

        /// <summary>
        /// Bit 16 sits above both fields: WindowsXP | SP2 | x64 is 66059, and value &amp; 0xFF is
        /// still 11.
        /// </summary>
        x64 = 1 << 16
    }
}

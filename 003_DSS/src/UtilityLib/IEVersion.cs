/*
 * Packs a browser version and a service pack level into one int.
 */
using System;

namespace DSS.UtilityLib
{
    /// <summary>
    /// Internet Explorer のバージョン。下位 8 ビットが版、SPn は 8 ビット目から。
    /// 例 IEVersion.InternetExplorer6 | IEVersion.SP1
    /// </summary>
    [Flags]
    public enum IEVersion
    {
        Unknown = 0,
        InternetExplorer3_pre = 1,
        InternetExplorer4 = 2,
        InternetExplorer401 = 3,
        InternetExplorer5 = 4,
        InternetExplorer501 = 5,
        InternetExplorer55 = 6,
        InternetExplorer6 = 7,
        InternetExplorer7 = 8,
        InternetExplorer7_later = 9,

        /// <summary>
        /// The SP values start at bit 8, so they never overlap the versions 0 to 9. For example,
        /// InternetExplorer6 | SP1 is 7 + 256 = 263, and masking with 0xFF gives back 7.
        /// </summary>
        SP1 = 1 << 8,
        SP2 = 2 << 8,
        SP3 = 3 << 8,
        SP4 = 4 << 8
    }
}

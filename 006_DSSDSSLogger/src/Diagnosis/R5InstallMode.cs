using System;

namespace DSS.DSSLogger.Diagnosis
{
    /// <summary>
    /// HKLM ...\Install\InstallMode: 0 standalone, 1 workgroup; anything else is invalid.
    /// </summary>
    public enum R5InstallMode
    {
        R5_STANDALONE = 0,
        R5_WORKGROUP = 1,
        R5_INVALID,
    }
}

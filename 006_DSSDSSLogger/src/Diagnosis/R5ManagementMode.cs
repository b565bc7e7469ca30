using System;

namespace DSS.DSSLogger.Diagnosis
{
    /// <summary>
    /// HKLM ...\Install\ConfigManagementMode: 0 individual, 1 all users, 10 repository; anything
    /// else is invalid.
    /// </summary>
    public enum R5ManagementMode
    {
        R5_INDIVIDUAL = 0,
        R5_ALLUSERS = 1,
        R5_REPOSITORY = 10,
        R5_INVALID,
    }
}

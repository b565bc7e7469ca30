/*
 * Selects one of two registry roots: current user or local machine.
 */
using System;

namespace DSS.DSSLogger.Diagnosis
{
    public enum RegType
    {
        HKEY_CURRENT_USER = 2,
        HKEY_LOCAL_MACHINE = 3
    }
}

/*
 * Bit flags for DM and TM; R5_DMTM sets both (1 | 2 = 3).
 */
using System;

namespace DSS.DSSLogger.Diagnosis
{
    [Flags]
    public enum R5Module
    {
        R5_NONE    = 0,
        R5_DM      = 1 << 0,
        R5_TM      = 1 << 1,
        R5_DMTM    = R5_DM | R5_TM,
    }
}
